/*
 * Defines the export settings for each record type. Base1ExportOptions holds a SQL filter, an id
 * field name and an attachment flag. BaseExportOptions adds default details and characteristics,
 * and each record-type class adds its nested Import object. HasSql treats the default filter 1=2,
 * which matches no rows, as no filter at all. Project, Enquiry, File and Contract clear
 * WithAttachments in their constructors, while Archive keeps it at "true".
 */
using BelteRel.Solution.Classic.DataImport.PrileLix.Data;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class Base1ExportOptions
    {
        /// <summary>
        /// WHERE 1=2 selects no rows, so a fresh instance reports HasSql false until a real filter
        /// is assigned.
        /// </summary>
        public string SqlWhere = "1=2";
        public string IdField = "DSN";
        /// <summary>
        /// Kept as text and turned into a bool by FFUtil.StringToBool only inside HasAttachment.
        /// </summary>
        public string WithAttachments = "true";

        public bool HasSql
        {
            get
            {
                if (string.IsNullOrEmpty(SqlWhere))
                {
                    return false;
                }
                // Compared after FFUtil.KillBlanks, so any spelling that reduces to 1=2 counts as
                // no filter, the same as an empty one.
                if (FFUtil.KillBlanks(SqlWhere) == "1=2")
                {
                    return false;
                }
                return true;
            }
        }

        public bool HasAttachment
        {
            get
            {
                // A record type without a usable filter never reports attachments, whatever
                // WithAttachments holds.
                if (!HasSql)
                {
                    return false;
                }

                return FFUtil.StringToBool(WithAttachments);
            }
        }
    }


    /// <summary>
    /// Exportoptions mit WithCharacteristics
    /// </summary>
    public class BaseExportOptions : Base1ExportOptions
    {
        /// <summary>
        /// WithCharacteristics and the default detail and characteristic sets are what this class
        /// adds. ArchiveExportOptions derives from Base1ExportOptions directly and so has none of
        /// them.
        /// </summary>
        public string WithCharacteristics = "true";

        public Details DefaultDetails = new Details();
        public Characteristics DefaultCharacteristics = new Characteristics();
    }





    /// <summary>
    /// Globale Exportoptionen
    /// </summary>
    public class GlobalOptions
    {
        public bool OnlyForBrochure = false;
        public bool SaveXmlInZip = false;
    }





    /// <summary>
    /// Export Options für Ak["Activity"]
    /// </summary>
    public class ActivityExportOptions : BaseExportOptions
    {

        public ActivityImportOptions Import = new ActivityImportOptions();
    }


    /// <summary>
    /// Export Options für Ak["Address"]
    /// </summary>
    public class AddressExportOptions : BaseExportOptions
    {

        public AddressImportOptions Import = new AddressImportOptions();
    }


    /// <summary>
    /// Export Options für Ak["Estate"] (wie auch Ak["Estates"]!)
    /// </summary>
    public class EstateExportOptions : BaseExportOptions
    {

        public EstateImportOptions Import = new EstateImportOptions();
    }


    /// <summary>
    /// Export Options für Ak["Project"]
    /// </summary>
    public class ProjectExportOptions : BaseExportOptions
    {

        public ProjectImportOptions Import = new ProjectImportOptions();

        public ProjectExportOptions()
            : base()
        {

            // Replaces the inherited "true", so HasAttachment for this type depends on how
            // FFUtil.StringToBool handles null. The Enquiry, File and Contract constructors do the
            // same.
            WithAttachments = null;
        }
    }


    /// <summary>
    /// Export Options für Ak["Enquiry"]
    /// </summary>
    public class EnquiryExportOptions : BaseExportOptions
    {

        public EnquiryImportOptions Import = new EnquiryImportOptions();

        public EnquiryExportOptions()
            : base()
        {

            WithAttachments = null;
        }
    }


    public class FileExportOptions : BaseExportOptions
    {

        public FileImportOptions Import = new FileImportOptions();

        public FileExportOptions()
            : base()
        {

            WithAttachments = null;
        }
    }

    /// <summary>
    /// Export Options für Ak["Contract"]
    /// </summary>
    public class ContractExportOptions : BaseExportOptions
    {
        public ContractImportOptions Import = new ContractImportOptions();

        public ContractExportOptions()
            : base()
        {
            WithAttachments = null;
        }
    }


    /// <summary>
    /// Export Options für Ak["Archive"]
    /// </summary>
    public class ArchiveExportOptions : Base1ExportOptions
    {

        public ArchiveImportOptions Import = new ArchiveImportOptions();

        /// <summary>
        /// Restates the inherited "true", so archives report attachments whenever their filter is
        /// usable.
        /// </summary>
        public ArchiveExportOptions()
        {

            WithAttachments = "true";
        }
    }


}

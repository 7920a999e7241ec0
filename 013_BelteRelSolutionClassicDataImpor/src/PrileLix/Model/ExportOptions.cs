/*
 * Holds one export option object per record type plus global settings, and is read and written as
 * XML through its GenericXmlFile base. Each record-type option carries a nested Import object.
 * MakeImportOptions gathers some of these into an ImportOptions, and HasAttachments asks selected
 * record types whether attachments belong to the export.
 */
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

using BelteRel.Solution.Classic.DataImport.PrileLix.Data;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class ExportOptions : GenericXmlFile<ExportOptions>
    {
        /// <summary>
        /// Setzt die Feldnamen für id-Felder für Kompatibilität mit FF5-Importfunktion "StdImport".
        /// </summary>
        public void SetStdIdFields()
        {
            // Sets both the export id field and the matching import id field, but only for
            // addresses and estates; every other record type keeps its defaults.
            Address.IdField = "Kennung";
            Address.Import.IdField = "Extra";

            Estate.IdField = "Kennung";
            Estate.Import.IdField = "Kollege_Kennung";
        }

        public ImportOptions MakeImportOptions()
        {
            // Only the Import objects of activities, addresses, enquiries, estates and projects
            // are carried over; the Contract, File and Archive imports are not set here.
            ImportOptions imp = new ImportOptions();
            imp.Activity = Activity.Import;
            imp.Address = Address.Import;
            imp.Enquiry = Enquiry.Import;
            imp.Estate = Estate.Import;
            imp.Project = Project.Import;
            return imp;
        }

        public bool HasAttachments
        {
            get
            {
                // Enquiry, Project, Contract and File are not consulted. A record type counts only
                // when it has a usable SQL filter and its WithAttachments flag converts to true.
                if (Activity.HasAttachment)
                {
                    return true;
                }

                if (Address.HasAttachment)
                {
                    return true;
                }

                if (Estate.HasAttachment)
                {
                    return true;
                }

                if (Archive.HasAttachment)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The XmlIgnore attribute keeps it out of XML serialization, so a loaded file never
        /// carries it.
        /// </summary>
        [XmlIgnore]
        public string Zipfilename = null;

        public GlobalOptions GlobalOptions = new GlobalOptions();

	    public ActivityExportOptions Activity = new ActivityExportOptions();
        public AddressExportOptions Address = new AddressExportOptions();
		public EnquiryExportOptions Enquiry = new EnquiryExportOptions();
        public EstateExportOptions Estate = new EstateExportOptions();
        public ProjectExportOptions Project = new ProjectExportOptions();
		public ContractExportOptions Contract = new ContractExportOptions();
        public FileExportOptions File = new FileExportOptions();
        public ArchiveExportOptions Archive = new ArchiveExportOptions();
    }
}

/*
 * Holds the import settings for each entity type. Every type gets its own options object with an
 * id field name and an id prefix, and estates add a folder prefix.
 */
namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class BaseImportOptions
    {
        /// <summary>
        /// Defaults to the DSN column as the identifying field.
        /// </summary>
        public string IdField = "DSN";
        public string IdPrefix = ""; // z.B. "S-". Für Ansprechpartner "K-"
    }

    public class ActivityImportOptions : BaseImportOptions
    {
    }

    public class AddressImportOptions : BaseImportOptions
    {
    }

    public class EstateImportOptions : BaseImportOptions
    {
        /// <summary>
        /// Only estates carry this extra prefix, and it starts empty.
        /// </summary>
        public string FolderPrefix = "";
    }

    public class ProjectImportOptions : BaseImportOptions
    {
    }

    public class EnquiryImportOptions : BaseImportOptions
    {
    }

    public class FileImportOptions : BaseImportOptions
    {
    }

    public class ContractImportOptions : BaseImportOptions
    {
    }

    public class ArchiveImportOptions : BaseImportOptions
    {
    }

    /// <summary>
    /// Every slot is created up front, so reading for example Estate.IdField gives "DSN" even when
    /// nothing was configured.
    /// </summary>
    public class ImportOptions
    {
        public ActivityImportOptions Activity = new ActivityImportOptions();
        public AddressImportOptions Address = new AddressImportOptions();
        public EnquiryImportOptions Enquiry = new EnquiryImportOptions();
        public EstateImportOptions Estate = new EstateImportOptions();
        public ProjectImportOptions Project = new ProjectImportOptions();
        public FileImportOptions File = new FileImportOptions();
        public ContractImportOptions Contract = new ContractImportOptions();
        public ArchiveImportOptions Archive = new ArchiveImportOptions();
    }
}

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    using System.Xml.Serialization;

    /// <summary>
    /// The root of the import file. It holds the agency, the options and one list per item kind.
    /// Every list starts empty and is never null.
    /// </summary>
    public class FFImport : GenericXmlFile<FFImport>
    {
        /// <summary>
        /// Die Infos über einen Makler
        /// </summary>
        public Agency Agency = new Agency();

        /// <summary>
        /// Die Importoptionen
        /// </summary>
        public ImportOptions ImportOptions = new ImportOptions();

        /// <summary>
        /// Die Liste der Aktivitäten, die importiert werden sollen
        /// </summary>
        public Activities Activities = new Activities();

        /// <summary>
        /// Die Liste der Adressen, die importiert werden sollen
        /// </summary>
        public Addresses Addresses = new Addresses();

        /// <summary>
        /// Die Liste der Objektanfragen, die importiert werden sollen
        /// </summary>
        public Enquiries Enquiries = new Enquiries();

        /// <summary>
        /// Die Liste der Immobilien, die importiert werden sollen.
        /// </summary>
        public Estates Estates = new Estates();

        /// <summary>
        /// Die Liste der Projekte, die importiert werden sollen
        /// </summary>
        public Projects Projects = new Projects();

        /// <summary>
        /// Die Liste der Verträge, die importiert werden sollen
        /// </summary>
        public Contracts Contracts = new Contracts();

        /// <summary>
        /// Die Liste der Akten, die importiert werden sollen.
        /// </summary>
        public Files Files = new Files();

        /// <summary>
        /// Die Liste der Archiv-Dokumente, die importiert werden sollen.
        /// </summary>
        public Archives Archives = new Archives();

        /// <summary>
        /// Warnungen + Fehlermeldungen. Startet mit "***".
        /// </summary>
        [XmlIgnore]
        public static string WARNING = "***** WARNING";
    }
}

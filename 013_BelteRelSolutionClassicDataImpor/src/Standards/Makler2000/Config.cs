/*
 * Holds the settings for an import from a source database and exposes them as properties for a
 * PropertyGrid. Category, DisplayName and Description set how each property is grouped and
 * labelled, and the number prefixes in the category names keep the groups in that order, since the
 * grid sorts categories alphabetically. Most properties just read and write a backing field.
 * ImportMKM and DokumentActivityType also resolve the chosen name to a DSN through oDev and store
 * it in a companion property, so setting the name fills the DSN as well. The mapping collections
 * are created with the object, except MainAreaFieldMapping, which stays null until assigned.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    public class Config : BelteRel.Solution.Classic.Library.Settings
    {
        /// <summary>
        /// _connectionType has no initializer, so a new Config starts with SQL, the first member.
        /// </summary>
        public enum ConMode
        {
            SQL,
            Access
        }

        /// <summary>
        /// The Category text is the group title the grid shows; the leading number decides where
        /// the group appears.
        /// </summary>
        private const string  mc_sCat_Settings = "1. Einstellungen";
        private const string mc_sCat_Database = "2. Makler2000Datenbankverbindung";
        private const string mc_sCat_ImportSettings = "3. Importoptionen";
        private const string mc_sCat_Mapping = "4. Mappings";
        private const string mc_sCat_MappingAddress = "5. Mapping Adressen";
		
        #region -- private Felder --
		
        private ConMode _connectionType;
        /// <summary>
        /// Batch size, 100 by default; the setter stores any value as given, including 0 or
        /// negative numbers.
        /// </summary>
        private int _importItemCount = 100;
        private string _makler2000DocumtenFolder = string.Empty;
        private string _makler2000PictureFolder = string.Empty;
        private string _importMKM = string.Empty;
        private string _datasource = string.Empty;
        private string _database = string.Empty;
        private string _user = string.Empty;
        private string _pass = string.Empty;
        /// <summary>
        /// Written by the ImportMKM setter from the chosen name, or set directly through
        /// ImportMKMDSN.
        /// </summary>
        private string _importMKMDSN = string.Empty;
        /// <summary>
        /// Each of these bool options, like the AutoCreate flags below, starts as false until it is
        /// switched on.
        /// </summary>
        private bool _adresses;
        private bool _estates;
        private bool _estatesPictures;
        private bool _activities;
        private bool _enquiries;
        private bool _documents;
        private bool _documentAttechments;
        /// <summary>
        /// new DateTime() equals DateTime.MinValue, so both bounds start at the smallest possible
        /// DateTime until they are set.
        /// </summary>
        private DateTime m_dDateFrom = new DateTime();
        private DateTime m_dDateTo = new DateTime();
        private bool _autoCreateMkm;
        private bool _autoCreateGeolage;
        /// <summary>
        /// The mapping collections here are created with the object, so their getters return an
        /// instance unless a setter assigns null; _mainAreaFieldMapping has no initializer and
        /// starts as null.
        /// </summary>
        ActivityTypeMappings _activityTypeMapping = new ActivityTypeMappings();
        /// <summary>
        /// Starts as null, unlike the string fields above, which start as string.Empty.
        /// </summary>
        string _dokumentActivityType;
        string _dokumentActivityTypeDsn;
        EmskTypeMappings _emskTypeMapping = new EmskTypeMappings();
        EstateTypeMappings _estateTypeMappings = new EstateTypeMappings();
        DetailFieldMappings _detailFieldMapping = new DetailFieldMappings();
        MainAreaMappings _mainAreaFieldMapping;
        MkmBenMappings _benNameMkmMapping = new MkmBenMappings();
        MkmAdrTypMappings _adrTypMkmMapping = new MkmAdrTypMappings();
        MkmBrancheMappings _brancheMkmMapping = new MkmBrancheMappings();
        MkmFunktionMappings _funktionMkmMapping = new MkmFunktionMappings();
        MkmGruppeMappings _gruppeMkmMapping = new MkmGruppeMappings();
        MkmKndKzMappings _kndKzMkmMapping = new MkmKndKzMappings();
        MkmQuelleMappings _quelleMkmMapping = new MkmQuelleMappings();
        MkmStatusMappings _statusMkmMapping = new MkmStatusMappings();

        #endregion
		
        #region -- public Eigenschaften --
		
        [Category(mc_sCat_Settings)]
        [DisplayName("Verbindungstyp")]
        [Description("Die Datenquelle der Laglerdaten. Bei SQL = SQL Server, bei Access = Access Datei")]
        public ConMode ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; }
        }

        [Category(mc_sCat_Settings)]
		[DisplayName("Anzahl Importdatensätze")]
		[Description("Die Anzahl der in einem Rutsch zu importierenden Datensätze. "
			+ "Verhindert das übermäßige Verwenden des Arbeitsspeichers und lässt "
			+ "Teildaten zum Import zu. "
			+ "Default liegt bei 100. Für insgesamt 1.000 Datensätze wird 10 mal á "
			+ "100 Datensätze importiert.")]
		public int ImportItemCount
		{
			get {return _importItemCount;}
			set {_importItemCount = value;}
		}

        [Category(mc_sCat_Settings)]
        [DisplayName("Dokumentenordner")]
        [Description("Ordern für Dokumente in Makler2000.")]
        public string Makler2000DocumtenFolder
        {
            get { return _makler2000DocumtenFolder; }
            set { _makler2000DocumtenFolder = value; }
        }

        [Category(mc_sCat_Settings)]
        [DisplayName("Bilderordner")]
        [Description("Ordern für Bilder in Makle2000.")]
        public string Makler2000PictureFolder
        {
            get { return _makler2000PictureFolder; }
            set { _makler2000PictureFolder = value; }
        }

		[Category(mc_sCat_Settings)]
		[DisplayName("Importmerkmal")]
		[Description("Das Merkmal, welches auf alle importierten Daten gesetzt "
			+ "werden soll.")]
		[TypeConverter(typeof( BelteRel.Solution.Classic.Library.Settings.GetFFMKM))]
		public string ImportMKM
		{
			get {return _importMKM;}
			set 
            {
                _importMKM = value;
                // Only the exact empty string skips the lookup. Any other value, including null,
                // is passed to oDev.MKM_FindDsnByName, and its result replaces _importMKMDSN. An
                // empty name leaves the stored DSN as it was.
                if (value != string.Empty)
                {
                    _importMKMDSN = BelteRel.Solution.Classic.Common.Core.oDev.MKM_FindDsnByName(value);
                }
                
            }
		}

        /// <summary>
        /// Datasource, Database, User and Pass form the connection group in the grid and are stored
        /// exactly as entered; per the descriptions, Database only matters for the SQL connection
        /// type.
        /// </summary>
        [Category(mc_sCat_Database)]
        [DisplayName("Datenquelle")]
        [Description("Die Datenquelle der Makler2000daten. Bei SQL = Name des SQL Servers samt Instanzbezeichnung, bei Access = Access Datei")]
        public string Datasource
        {
            get { return _datasource; }
            set { _datasource = value; }
        }

        [Category(mc_sCat_Database)]
        [DisplayName("Datenbank")]
        [Description("Bei Access nicht relevant. Bei SQL wird hier der Datenbankname benötigt.")]
        public string Database
        {
            get { return _database; }
            set { _database = value; }
        }

        [Category(mc_sCat_Database)]
        [DisplayName("Benutzer")]
        [Description("Benutzernahme zum Zugriff auf die Datenbank")]
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        [Category(mc_sCat_Database)]
        [DisplayName("Passwort")]
        [Description("Passwort für den eingetragenen Benutzer zum zugriff auf die Datenbank")]
        public string Pass
        {
            get { return _pass; }
            set { _pass = value; }
        }

        /// <summary>
        /// Hidden from the grid by Browsable(false). The ImportMKM setter writes it, and assigning
        /// it directly does not change ImportMKM.
        /// </summary>
        [Browsable(false)]
        public string ImportMKMDSN
        {
            get { return _importMKMDSN; }
            set { _importMKMDSN = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Adressen")]
        [Description("Sollen Adressen aus Makler2000 nach BelteRel importiert werden?")]
        public bool Adresses
        {
            get { return _adresses; }
            set { _adresses = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Objekte")]
        [Description("Sollen Objekte aus Makler2000 nach BelteRel importiert werden?")]
        public bool Estates
        {
            get { return _estates; }
            set { _estates = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Objektbilder")]
        [Description("Sollen Objektebilder aus Makler2000 nach BelteRel importiert werden?")]
        public bool EstatesPictures
        {
            get { return _estatesPictures; }
            set { _estatesPictures = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Aktivitäten")]
        [Description("Sollen Aktivitäten aus Makler2000 nach BelteRel importiert werden?")]
        public bool Activities
        {
            get { return _activities; }
            set { _activities = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Anfragen")]
        [Description("Sollen Anfragen aus Makler2000 nach BelteRel importiert werden?")]
        public bool Enquiries
        {
            get { return _enquiries; }
            set { _enquiries = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Dokumente")]
        [Description("Sollen Dokumente aus Makler2000 nach BelteRel importiert werden?")]
        public bool Documents
        {
            get { return _documents; }
            set { _documents = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Dokumentenanhänge")]
        [Description("Sollen Dokumentenanhänge aus Makler2000 nach BelteRel importiert werden?")]
        public bool DocumentAttechments
        {
            get { return _documentAttechments; }
            set { _documentAttechments = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Datum von")]
        [Description("Alle Daten, die sich ab diesem Zeitpunkt geändert haben, werden importiert")]
        public DateTime DateFrom
        {
            get { return m_dDateFrom; }
            set { m_dDateFrom = value; }
        }

        [Category(mc_sCat_ImportSettings)]
        [DisplayName("Datum bis")]
        [Description("Alle Daten, die sich bis zu Zeitpunkt geändert haben, werden importiert")]
        public DateTime DateTo
        {
            get { return m_dDateTo; }
            set { m_dDateTo = value; }
        }

        [Category(mc_sCat_Mapping)]
        [DisplayName("Merkmale automatisch anlegen")]
        [Description("Hiermit können die Merkmale automatische angelegt werden.")]
        public bool AutoCreateMkm
        {
            get { return _autoCreateMkm; }
            set { _autoCreateMkm = value; }
        }

        [Category(mc_sCat_Mapping)]
        [DisplayName("Geolage automatisch anlegen")]
        [Description("Hiermit können die Geolagen automatische angelegt werden.")]
        public bool AutoCreateGeolage
        {
            get { return _autoCreateGeolage; }
            set { _autoCreateGeolage = value; }
        }

        #region -- Mappings --

        /// <summary>
        /// These mapping getters hand out the stored collection instances, so edits made through a
        /// getter change this Config directly.
        /// </summary>
        [Category(mc_sCat_Mapping)]
        [DisplayName("Aktivitätenarten")]
        [Description("Hier werden die Quellen und Ziele der Aktivitätenarten definiert.")]
        public ActivityTypeMappings ActivityTypeMapping
        {
            get { return _activityTypeMapping; }
            set { _activityTypeMapping = value; }
        }
        [Category(mc_sCat_Mapping)]
        [DisplayName("Dokumenten-Aktivitätenart")]
        [Description("Dokumenten-Aktivitätenart")]
        [TypeConverter(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFAktivitaetenarten))]
        public string DokumentActivityType
        {
            get { return _dokumentActivityType; }
            set 
            { 
                _dokumentActivityType = value;
                // Unlike ImportMKM, this setter uses IsNullOrEmpty, so both null and empty skip
                // oDev.AKTART_FindDsnByName and leave DokumentActivityTypeDsn unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    _dokumentActivityTypeDsn = BelteRel.Solution.Classic.Common.Core.oDev.AKTART_FindDsnByName(value);
                }
            }
        }

        /// <summary>
        /// Has no Category, so the grid lists it under its default Misc group. ReadOnly(true)
        /// blocks editing there, while the public setter still allows assignment from code.
        /// </summary>
        [Description("DSN der Dokumenten-Aktivitätenart")]
        [System.ComponentModel.ReadOnly(true)]
        public string DokumentActivityTypeDsn
        {
            get { return _dokumentActivityTypeDsn; }
            set { _dokumentActivityTypeDsn = value; }
        }

        [Category(mc_sCat_Mapping)]
        [DisplayName("Eingabehilfen")]
        [Description("Hier werden die Quellen und Ziele der Eingabehilfen definiert.")]
        public EmskTypeMappings EmskTypeMapping
        {
            get { return _emskTypeMapping; }
            set { _emskTypeMapping = value; }
        }

        [Category(mc_sCat_Mapping)]
        [DisplayName("Objektarten")]
        [Description("Hier werden die Quellen und Ziele der Objektarten definiert.")]
        public EstateTypeMappings EstateTypeMapping
        {
            get { return _estateTypeMappings; }
            set { _estateTypeMappings = value; }
        }
        [Category(mc_sCat_Mapping)]
        [DisplayName("Detailfelder")]
        [Description("Hier werden die Quellen und Ziele der Detailfelder definiert.")]
        public DetailFieldMappings DetailFieldMapping
        {
            get { return _detailFieldMapping; }
            set { _detailFieldMapping = value; }
        }

        [Category(mc_sCat_Mapping)]
        [DisplayName("Hauptflächen Mapping")]
        [Description("Hier werden die Quellfeldarten für die einzelnen Objektarten definiert.")]
        public MainAreaMappings MainAreaFieldMapping
        {
            // Returns null until a MainAreaMappings instance is assigned, since the backing field
            // has no initializer.
            get { return _mainAreaFieldMapping; }
            set { _mainAreaFieldMapping = value; }
        }
        #endregion

        #region -- Mapping Adressen --
 
        /// <summary>
        /// Uses the general mapping category, so unlike the other characteristic mappings in this
        /// region it appears in group 4 rather than group 5.
        /// </summary>
        [Category(mc_sCat_Mapping)]
        [DisplayName("Benutzer Merkmale")]
        [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
        public MkmBenMappings BenNameMkmMappings
        {
            get { return _benNameMkmMapping; }
            set { _benNameMkmMapping = value; }
        }

        /// <summary>
        /// The characteristic mappings in this region share the same description text, so only the
        /// DisplayName tells them apart in the grid.
        /// </summary>
        [Category(mc_sCat_MappingAddress)]
        [DisplayName("Merkmale AdressTyp")]
        [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
        public MkmAdrTypMappings AdrTypMkmMappings
        {
            get { return _adrTypMkmMapping; }
            set { _adrTypMkmMapping = value; }
        }

        [Category(mc_sCat_MappingAddress)]
        [DisplayName("Merkmale Branche")]
        [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
        public MkmBrancheMappings BrancheMkmMappings
        {
            get { return _brancheMkmMapping; }
            set { _brancheMkmMapping = value; }
        }

        [Category(mc_sCat_MappingAddress)]
        [DisplayName("Merkmale Funktion")]
        [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
        public MkmFunktionMappings FunktionMkmMappings
        {
            get { return _funktionMkmMapping; }
            set { _funktionMkmMapping = value; }
        }

        [Category(mc_sCat_MappingAddress)]
        [DisplayName("Merkmale Gruppe")]
        [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
        public MkmGruppeMappings GruppeMkmMappings
        {
            get { return _gruppeMkmMapping; }
            set { _gruppeMkmMapping = value; }
        }

        [Category(mc_sCat_MappingAddress)]
        [DisplayName("Merkmale Kundekennzeichen")]
        [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
        public MkmKndKzMappings KndKzMkmMappings
        {
            get { return _kndKzMkmMapping; }
            set { _kndKzMkmMapping = value; }
        }

        [Category(mc_sCat_MappingAddress)]
        [DisplayName("Merkmale Quelle")]
        [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
        public MkmQuelleMappings QuelleMkmMapping
        {
            get { return _quelleMkmMapping; }
            set { _quelleMkmMapping = value; }
        }

        [Category(mc_sCat_MappingAddress)]
        [DisplayName("Merkmale Status")]
        [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
        public MkmStatusMappings StatusMkmMappings
        {
            get { return _statusMkmMapping; }
            set { _statusMkmMapping = value; }
        }
        
        #endregion

        #endregion
    }
}

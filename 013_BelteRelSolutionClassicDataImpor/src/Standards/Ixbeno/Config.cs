/*
 * Holds the import settings for one source database as an object shown in a property grid:
 * System.ComponentModel attributes give each property a German display name, a description and a
 * numbered category, and Browsable(false) hides the bookkeeping members. The settings cover the
 * connection, the batch size, document and picture folders, a marker set on imported data, a
 * change-date window, one import switch per entity kind, value mapping collections and last-import
 * timestamps. Setting ImportMKM also looks up the marker's DSN and stores it in ImportMKMDSN. Six
 * hidden CurrentItems helpers are created with each instance, and each CurrentItems constructor
 * calls Connectivity.GetConnection, so constructing a Config makes that call six times.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using BelteRel.Solution.Classic.Common;
using static BelteRel.Solution.Classic.Common.Core;
using BelteRel.Solution.Classic.DataImport.Standards.Makler2000;
using BelteRel.Solution.Classic.Library;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    /// <summary>
    /// Derives from Settings; every property is a plain field-backed get/set, and ImportMKM is the
    /// only setter that does more than store the value.
    /// </summary>
    public class Config : Settings
    {
        /// <summary>
        /// Kind of source database; SQL has the value 0, which is the default of an enum field, so
        /// a new Config uses SQL until ConnectionType is changed.
        /// </summary>
        public enum ConMode
        {
            SQL = 0,
            Access = 1,
        }

        #region Private Members

            /// <summary>
            /// The connection parts start as string.Empty rather than null, so reading them before
            /// anything is assigned yields empty strings and the grid shows blank entries.
            /// </summary>
            private string _datasource = string.Empty;
            private string _database = string.Empty;
            private string _user = string.Empty;
            private string _pass = string.Empty;

            /// <summary>
            /// Not initialised, so it holds ConMode.SQL, the enum member with value 0.
            /// </summary>
            private ConMode _connectionType;
            /// <summary>
            /// Default batch size of 100 records per import pass; the setter below stores any int,
            /// including zero or negative numbers, without a range check.
            /// </summary>
            private int _importItemCount = 100;

            /// <summary>
            /// All six import switches are bool fields without an initialiser, so every one starts
            /// as false.
            /// </summary>
            private bool _adresses;
            private bool _estates;
            private bool _activities;
            private bool _enquiries;
            private bool _pictures;
            private bool _attachments;

            /// <summary>
            /// Folder paths start empty and are stored as entered; no existence or format check
            /// happens in this class.
            /// </summary>
            private string _ixbenoDocumtenFolder = string.Empty;
            private string _ixbenoDocumtenFolderDoc = string.Empty;
            private string _ixbenoPictureFolder = string.Empty;
            /// <summary>
            /// _importMKM holds the marker name shown in the grid and _importMKMDSN the DSN found
            /// for it; the ImportMKM setter keeps the two in step for non-empty names.
            /// </summary>
            private string _importMKM = string.Empty;
            private string _importMKMDSN = string.Empty;
            /// <summary>
            /// new DateTime() equals DateTime.MinValue, so both ends of the change-date window
            /// start at the smallest possible date.
            /// </summary>
            private DateTime m_dDateFrom = new DateTime();
            private DateTime m_dDateTo = new DateTime();

            #region Mapping Daten

            /// <summary>
            /// Every mapping collection is created when the Config is constructed, so its getter
            /// returns an instance rather than null unless a setter later assigns null.
            /// </summary>
            private ActivityTypeMappings _activityTypeMapping =
                new ActivityTypeMappings();

            private AreaFieldTypeMappings _areaFieldTypeMapping =
                new AreaFieldTypeMappings();

            private PriceFieldTypeMappings _priceFieldTypeMapping =
                new PriceFieldTypeMappings();

            private ReasonFieldTypeMappings _reasonFieldTypeMapping =
                new ReasonFieldTypeMappings();

            private GeolageFieldTypeMappings _geolageFieldTypeMapping =
                new GeolageFieldTypeMappings();

            private ObjektartFieldTypeMappings _objektartFieldTypeMapping =
                new ObjektartFieldTypeMappings();

            private ExtrasFieldTypeMappings _extrasFieldTypeMapping =
                new ExtrasFieldTypeMappings();

            private InfrastrukturFieldTypeMappings _infrastrukturFieldTypeMapping =
                new InfrastrukturFieldTypeMappings();

            private OrteFieldTypeMappings _orteFieldTypeMapping =
                new OrteFieldTypeMappings();

            private MkmStatusMappings _statusMkmMapping =
                new MkmStatusMappings();

            private MkmBKZMappings _bkzMkmMapping =
                new MkmBKZMappings();

            private LageStrukturFieldTypeMappings _lageStrukturFieldTypeMapping =
                new LageStrukturFieldTypeMappings();

            #endregion

            #region Current* Daten

            /// <summary>
            /// One mapping helper per entity kind: addresses, estates, activities, enquiries, blobs
            /// and notices. Each initialiser runs the CurrentItems constructor, which requests a
            /// connection from Connectivity.GetConnection, so every Config instance holds six
            /// separate connection objects.
            /// </summary>
            private CurrentItems _currentAddresses = new CurrentItems();
            private CurrentItems _currentEstates = new CurrentItems();
            private CurrentItems _currentActivities = new CurrentItems();
            private CurrentItems _currentEnquireies = new CurrentItems();
            private CurrentItems _currentBlobs = new CurrentItems();
            private CurrentItems _currentNotices = new CurrentItems();

            #endregion

            /// <summary>
            /// Last-import timestamps have no initialiser and therefore start at DateTime.MinValue
            /// until something assigns them.
            /// </summary>
            private DateTime _lastAddressImport;
            private DateTime _lastActivityImport;
            private DateTime _lastNoticeImport;
            private DateTime _lastEnquiryImport;
            private DateTime _lastPropertyImport;

            /// <summary>
            /// Category shared by DateFrom and DateTo. The property grid sorts categories by name,
            /// so the prefix 1.2 lists the date window after the category starting with 1. and
            /// before the one starting with 2.
            /// </summary>
            private const string mc_sCat_ImportSettings = "1.2 Importoptionen";
        #endregion

        #region Class Stuff
            #region Private

            #endregion

            #region Public

            #region Connectiontype
            /// <summary>
            /// The descriptions of Datasource and Database depend on this choice: with SQL,
            /// Datasource names the server and instance and Database the database name; with
            /// Access, Datasource is the file and Database is described as not relevant.
            /// </summary>
            [DisplayName("Verbindungstyp")]
            [Description("Die Datenquelle der Laglerdaten. Bei SQL = SQL Server, bei Access = Access Datei")]
            [Category("1. Einstellungen")]
            public ConMode ConnectionType
            {
                get { return this._connectionType; }
                set { this._connectionType = value; }
            }
            #endregion

            #region Import Counter
            /// <summary>
            /// Example given in the description: 1,000 records at the default of 100 are imported
            /// in 10 passes of 100 each, which limits how much is held in memory per pass.
            /// </summary>
            [Category("1. Einstellungen")]
            [Description("Die Anzahl der in einem Rutsch zu importierenden Datensätze. Verhindert das übermäßige Verwenden des Arbeitsspeichers und lässt Teildaten zum Import zu. Default liegt bei 100. Für insgesamt 1.000 Datensätze wird 10 mal á 100 Datensätze importiert.")]
            [DisplayName("Anzahl Importdatensätze")]
            public int ImportItemCount
            {
                get { return this._importItemCount; }
                set { this._importItemCount = value; }
            }
            #endregion

            #region Dokumeten Ordner
            /// <summary>
            /// Two separate folders are kept, one for documents in general and one for Word
            /// documents; both are plain strings with no path handling here.
            /// </summary>
            [DisplayName("Dokumentenordner")]
            [Category("1. Einstellungen")]
            [Description("Ordern für Dokumente in Ixbeno.")]
            public string IxbenoDocumtenFolder
            {
                get { return this._ixbenoDocumtenFolder; }
                set { this._ixbenoDocumtenFolder = value; }
            }
            [Description("Ordern für Word-Dokumente in Ixbeno.")]
            [Category("1. Einstellungen")]
            [DisplayName("Dokumentenordner Word")]
            public string IxbenoDocumtenFolderDoc
            {
                get { return this._ixbenoDocumtenFolderDoc; }
                set { this._ixbenoDocumtenFolderDoc = value; }
            }

            #endregion

            #region Picture Folder
            /// <summary>
            /// Picture folder; like the document folders it starts as an empty string and is stored
            /// exactly as assigned.
            /// </summary>
            [Description("Ordern für Bilder in Ixbeno.")]
            [DisplayName("Bilderordner")]
            [Category("1. Einstellungen")]
            public string IxbenoPictureFolder
            {
                get { return this._ixbenoPictureFolder; }
                set { this._ixbenoPictureFolder = value; }
            }
            #endregion

            #region Importmerkmal

            /// <summary>
            /// The grid converts this value through Settings.GetFFMKM; the setter then resolves the
            /// chosen name to a DSN.
            /// </summary>
            [Category("1. Einstellungen")]
            [TypeConverterAttribute(typeof(BelteRel.Solution.Classic.Library.Settings.GetFFMKM))]
            [DisplayName("Importmerkmal")]
            [Description("Das Merkmal, welches auf alle importierten Daten gesetzt werden soll.")]
            public string ImportMKM
            {
                get { return _importMKM; }
                set
                {
                    this._importMKM = value;
                    // Only a non-empty name triggers oDev.MKM_FindDsnByName and overwrites
                    // ImportMKMDSN. Assigning string.Empty leaves ImportMKMDSN at its previous
                    // value, while null is not equal to string.Empty and is therefore passed on to
                    // the lookup.
                    if (value != string.Empty)
                    {
                        this._importMKMDSN = BelteRel.Solution.Classic.Common.Core.oDev.MKM_FindDsnByName(value);
                    }
                    
                }
            }

            #endregion

            #region Von/An Datum

            /// <summary>
            /// Lower end of the change-date window; at its DateTime.MinValue default no date lies
            /// before it.
            /// </summary>
            [Description("Alle Daten, die sich ab diesem Zeitpunkt geändert haben, werden importiert")]
            [DisplayName("Datum von")]
            [Category(mc_sCat_ImportSettings)]
            public DateTime DateFrom
            {
                get { return m_dDateFrom; }
                set { m_dDateFrom = value; }
            }

            /// <summary>
            /// Upper end of the window; it also defaults to DateTime.MinValue, so in an unset
            /// Config both ends are equal.
            /// </summary>
            [DisplayName("Datum bis")]
            [Description("Alle Daten, die sich bis zu Zeitpunkt geändert haben, werden importiert")]
            [Category(mc_sCat_ImportSettings)]
            public DateTime DateTo
            {
                get { return m_dDateTo; }
                set { m_dDateTo = value; }
            }

            #endregion
        #region Properties

            #region Connection Settings

            /// <summary>
            /// Connection settings, category 2; all four are stored as entered, with no validation
            /// against ConnectionType.
            /// </summary>
            [Category("2. Laglerdatenbankverbindung")]
            [DisplayName("Datenquelle")]
            [Description("Die Datenquelle der Laglerdaten. Bei SQL = Name des SQL Servers samt Instanzbezeichnung, bei Access = Access Datei")]
            public string Datasource
            {
                get { return this._datasource; }
                set { this._datasource = value; }
            }

            /// <summary>
            /// Only meaningful for SQL according to the description; with Access it may stay empty.
            /// </summary>
            [Description("Bei Access nicht relevant. Bei SQL wird hier der Datenbankname benötigt.")]
            [DisplayName("Datenbank")]
            [Category("2. Laglerdatenbankverbindung")]
            public string Database
            {
                get { return this._database; }
                set { this._database = value; }
            }

            [Category("2. Laglerdatenbankverbindung")]
            [Description("Benutzernahme zum Zugriff auf die Datenbank")]
            [DisplayName("Benutzer")]
            public string User
            {
                get { return this._user; }
                set { this._user = value; }
            }

            [DisplayName("Passwort")]
            [Description("Passwort für den eingetragenen Benutzer zum zugriff auf die Datenbank")]
            [Category("2. Laglerdatenbankverbindung")]
            public string Pass
            {
                get { return this._pass; }
                set { this._pass = value; }
            }
            #endregion

            /// <summary>
            /// Hidden from the grid and normally filled by the ImportMKM setter. Its own setter
            /// bypasses the lookup, and a later assignment of a non-empty name to ImportMKM
            /// overwrites what was set here, so the order of the two assignments decides which
            /// value remains.
            /// </summary>
            [Browsable(false)]
            public string ImportMKMDSN
            {
                get { return this._importMKMDSN; }
                set { this._importMKMDSN = value; }
            }

            #region Import Options

            /// <summary>
            /// Import switches in category 3, one per entity kind; they all start as false and are
            /// plain flags with no dependency between them in this class.
            /// </summary>
            [Category("3. Importoptionen")]
            [DisplayName("Adressen")]
            [Description("Sollen Adressen aus Ixbeno nach BelteRel importiert werden?")]
            public bool Adresses
            {
                get { return this._adresses; }
                set { this._adresses = value; }
            }

            [DisplayName("Objekte")]
            [Description("Sollen Objekte aus Ixbeno nach BelteRel importiert werden?")]
            [Category("3. Importoptionen")]
            public bool Estates
            {
                get { return this._estates; }
                set { this._estates = value; }
            }

            [Category("3. Importoptionen")]
            [Description("Sollen Aktivitäten aus Ixbeno nach BelteRel importiert werden?")]
            [DisplayName("Aktivitäten")]
            public bool Activities
            {
                get { return this._activities; }
                set { this._activities = value; }
            }

            [Description("Sollen Anfragen aus Ixbeno nach BelteRel importiert werden?")]
            [Category("3. Importoptionen")]
            [DisplayName("Anfragen")]
            public bool Enquiries
            {
                get { return this._enquiries; }
                set { this._enquiries = value; }
            }

            [Description("Sollen Bilder aus Ixbeno nach BelteRel importiert werden?")]
            [Category("3. Importoptionen")]
            [DisplayName("Bilder importieren")]
            public bool Pictures
            {
                get { return this._pictures; }
                set { this._pictures = value; }
            }

            [Category("3. Importoptionen")]
            [DisplayName("Anhänge")]
            [Description("Sollen Anhänge aus Ixbeno nach BelteRel importiert werden?")]
            public bool Attachments
            {
                get { return this._attachments; }
                set { this._attachments = value; }
            }
            #endregion

            #region Mappings
            /// <summary>
            /// Mapping collections in category 4. Each getter returns the stored instance itself,
            /// so changes made to it through the grid or through code are kept in the Config
            /// without calling the setter.
            /// </summary>
            [Description("Hier werden die Quellen und Ziele der Aktivitätenarten definiert.")]
            [Category("4. Mappings")]
            [DisplayName("Aktivitätenarten")]
            public ActivityTypeMappings ActivityTypeMapping
            {
                get { return this._activityTypeMapping; }
                set { this._activityTypeMapping = value; }
            }

            [Category("4. Mappings")]
            [Description("Hier werden die Quellen und Ziele der Flächenarten definiert.")]
            [DisplayName("Flächenarten")]
            public AreaFieldTypeMappings AreaFieldTypeMappings
            {
                get { return this._areaFieldTypeMapping; }
                set { this._areaFieldTypeMapping = value; }
            }

            /// <summary>
            /// Browsable(false) hides this collection from the grid despite its category and
            /// display name, so it can only be changed through code.
            /// </summary>
            [Category("4. Mappings")]
            [Description("Hier werden die Quellen und Ziele der Preisarten definiert.")]
            [Browsable(false)]
            [DisplayName("Preisarten")]
            public PriceFieldTypeMappings PriceFieldTypeMappings
            {
                get { return this._priceFieldTypeMapping; }
                set { this._priceFieldTypeMapping = value; }
            }

            [Category("4. Mappings")]
            [Description("Hier werden die Quellen und Ziele der Zwecke definiert.")]
            [DisplayName("Zweck")]
            public ReasonFieldTypeMappings ReasonFieldTypeMappings
            {
                get { return this._reasonFieldTypeMapping; }
                set { this._reasonFieldTypeMapping = value; }
            }

            [Description("Hier werden die Quellen und Ziele der Geolagen definiert.")]
            [Category("4. Mappings")]
            [DisplayName("Geolagen")]
            public GeolageFieldTypeMappings GeolageFieldTypeMappings
            {
                get { return this._geolageFieldTypeMapping; }
                set { this._geolageFieldTypeMapping = value; }
            }

            [Category("4. Mappings")]
            [Description("Hier werden die Quellen und Ziele der Objektart definiert.")]
            [DisplayName("Objektart")]
            public ObjektartFieldTypeMappings ObjektartFieldTypeMappings
            {
                get { return this._objektartFieldTypeMapping; }
                set { this._objektartFieldTypeMapping = value; }
            }

            [Description("Hier werden die Quellen und Ziele der Extras definiert.")]
            [Category("4. Mappings")]
            [DisplayName("Extras")]
            public ExtrasFieldTypeMappings ExtrasFieldTypeMappings
            {
                get { return this._extrasFieldTypeMapping; }
                set { this._extrasFieldTypeMapping = value; }
            }

            [Category("4. Mappings")]
            [Description("Hier werden die Quellen und Ziele der Infrastruktur definiert.")]
            [DisplayName("Infrastruktur")]
            public InfrastrukturFieldTypeMappings InfrastrukturFieldTypeMappings
            {
                get { return this._infrastrukturFieldTypeMapping; }
                set { this._infrastrukturFieldTypeMapping = value; }
            }

            [Category("4. Mappings")]
            [Description("Hier werden die Quellen und Ziele der Orte definiert.")]
            [DisplayName("Orte")]
            public OrteFieldTypeMappings OrteFieldTypeMappings
            {
                get { return this._orteFieldTypeMapping; }
                set { this._orteFieldTypeMapping = value; }
            }

            [Description("Hier werden die Quellen und Ziele des Status als Merkmal definiert.")]
            [Category("4. Mappings")]
            [DisplayName("Merkmale Status")]
            public MkmStatusMappings StatusMkmMappings
            {
                get { return this._statusMkmMapping; }
                set { this._statusMkmMapping = value; }
            }

            [Description("Hier werden die Quellen und Ziele des BKZ als Merkmal definiert.")]
            [Category("4. Mappings")]
            [DisplayName("Merkmale BKZ")]
            public MkmBKZMappings bkzMkmMappings
            {
                get { return this._bkzMkmMapping; }
                set { this._bkzMkmMapping = value; }
            }

            [Description("Hier werden die Quellen und Ziele der Orte definiert.")]
            [DisplayName("Lagestruktur")]
            [Category("4. Mappings")]
            public LageStrukturFieldTypeMappings LageStrukturFieldTypeMappings
            {
                get { return this._lageStrukturFieldTypeMapping; }
                set { this._lageStrukturFieldTypeMapping = value; }
            }
            #endregion

            #region Timetravel
            /// <summary>
            /// Last-import timestamps in category 5, one per entity kind. They start at
            /// DateTime.MinValue, and no member of this class updates them.
            /// </summary>
            [Description("Datum des letzten Imports für Adressen.")]
            [DisplayName("Letzter Adressenimport")]
            [Category("5. Zeiteinschränkung")]
            public DateTime LastAddressImport
            {
                get { return this._lastAddressImport; }
                set { this._lastAddressImport = value; }
            }

            [Category("5. Zeiteinschränkung")]
            [DisplayName("Letzter Kontakteimport")]
            [Description("Datum des letzten Imports für Kontakte.")]
            public DateTime LastActivityImport
            {
                get { return this._lastActivityImport; }
                set { this._lastActivityImport = value; }
            }

            [Description("Datum des letzten Imports für Notizen.")]
            [Category("5. Zeiteinschränkung")]
            [DisplayName("Letzter Notizenimport")]
            public DateTime LastNoticeImport
            {
                get { return this._lastNoticeImport; }
                set { this._lastNoticeImport = value; }
            }

            [Description("Datum des letzten Imports für Anfragen.")]
            [DisplayName("Letzter Anfragenimport")]
            [Category("5. Zeiteinschränkung")]
            public DateTime LastEnquiryImport
            {
                get { return this._lastEnquiryImport; }
                set { this._lastEnquiryImport = value; }
            }

            [Description("Datum des letzten Imports für Objekte.")]
            [Category("5. Zeiteinschränkung")]
            [DisplayName("Letzter Objekteimport")]
            public DateTime LastPropertyImport
            {
                get { return this._lastPropertyImport; }
                set { this._lastPropertyImport = value; }
            }
            #endregion

            /// <summary>
            /// Hidden ID-mapping helpers, one per entity kind. Each instance has its own connection
            /// and its own CurrentTable, so the six can scope their queries to different Tabelle
            /// values of the shared mapping table.
            /// </summary>
            [Browsable(false)]
            public CurrentItems CurrentAddresses
            {
                get
                {
                    return this._currentAddresses;
                }
                set { this._currentAddresses = value; }
            }

            [Browsable(false)]
            public CurrentItems CurrentEstates
            {
                get { return this._currentEstates; }
                set { this._currentEstates = value; }
            }

            [Browsable(false)]
            public CurrentItems CurrentActivities
            {
                get { return this._currentActivities; }
                set { this._currentActivities = value; }
            }

            [Browsable(false)]
            public CurrentItems CurrentEnquireies
            {
                get
                {
                    return this._currentEnquireies;
                }
                set { this._currentEnquireies = value; }
            }

            [Browsable(false)]
            public CurrentItems CurrentBlobs
            {
                get { return this._currentBlobs; }
                set { this._currentBlobs = value; }
            }

            [Browsable(false)]
            public CurrentItems CurrentNotices
            {
                get { return this._currentNotices; }
                set { this._currentNotices = value; }
            }
            #endregion

            #endregion
        #endregion
    }
}

/*
 * Holds the start-up settings the tool reads from config.xml: the BelteRel path, the connector
 * user, the password source and the database connection, plus the title and version.
 * MainController creates it and points it at the file. It fills it through LoadDefalutValues only
 * when the file is missing, saves it, then replaces it with the instance loaded from the file.
 * ConnectByDeveloper picks the initialisation mode, and UseConnectionStringToBelteRel decides
 * whether the connector password comes from Pass or from the database.
 */
using BelteRel.Solution.Classic.Library;
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace AdresslinkFieldTransformer.Configuration
{
    public class StartUpConfig : Settings
    {
        #region Variables

        private string _titel = string.Empty;
        private string _version = string.Empty;
        private string _ffPfad;
        /// <summary>
        /// Derived from FFPfad and Titel only in LoadDefalutValues; changing FFPfad later does not
        /// update it.
        /// </summary>
        private string _toolFFPfad;
        /// <summary>
        /// Login name passed to the connector; when the password is read from the database it is
        /// also matched against ben.login_name.
        /// </summary>
        private string _user;
        /// <summary>
        /// Used as the connector password only when UseConnectionStringToBelteRel is false.
        /// </summary>
        private string _pass;
        /// <summary>
        /// SQL Server connection string that MainController.GetPasswordFromUser opens to read the
        /// user's password.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// True selects developer initialisation; false selects connector initialisation with
        /// FFPfad, User and a password.
        /// </summary>
        private bool _connectByDeveloper;
        /// <summary>
        /// When true, the connector password is read from the BelteRel database through
        /// ConnectionString instead of taking Pass.
        /// </summary>
        private bool _useConnectionStringToBelteRel;
        #endregion

        #region Properties

        [Category("Einstellungen - Intern")]
        [DisplayName("Titel")]
        [Description("Der Titel des Programmes, wird bei Initialisierung automatisch gesetzt!")]
        public string Titel
        {
            get { return _titel; }
            set { _titel = value; }
        }

        [DisplayName("Version")]
        [Description("Die Version des Programmes, wird bei Initialisierung automatisch gesetzt!")]
        [Category("Einstellungen - Intern")]
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        [Category("Einstellungen - Intern")]
        [Description("Der Pfad in welchem BelteRel liegt. Ist eine Initialisierung über die Connector.dll relisiert bitte einen UNC Pfad eintragen.")]
        [DisplayName("Pfad des Verzeichniss")]
        public string FFPfad
        {
            get { return _ffPfad; }
            set { _ffPfad = value; }
        }

        [Category("Einstellungen - Intern")]
        [DisplayName("Pfad des Tools im FF Verzeichniss")]
        [Description("Der Pfad in welcher das Tool Ressourcen, Konfigurationen und sonstige Dateien hinterlegt die zentral genutzt werden sollen.")]
        public string ToolFFPfad
        {
            get { return _toolFFPfad; }
            set { _toolFFPfad = value; }
        }

        [DisplayName("Benutzer")]
        [Description("Falls eine Initialisierung über die Connector.dll relisiert wird hier den gewünschten BelteRel Benutzer eintragen.")]
        [Category("Einstellungen - Intern")]
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        [DisplayName("Benutzer")]
        [Category("Einstellungen - Intern")]
        [Description("Falls eine Initialisierung über die Connector.dll relisiert wird hier das Passwort des gewünschten BelteRel Benutzer eintragen.")]
        public string Pass
        {
            get { return _pass; }
            set { _pass = value; }
        }

        [Description("Die Einstellung der Datenbankverbindung zur BelteRel Datenbank kann hier eingetragen werden.")]
        [DisplayName("Datenbankverbindung")]
        [Category("Einstellungen - Intern")]
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        [Description("Die Einstellung der Datenbankverbindung zur BelteRel Datenbank kann hier eingetragen werden.")]
        [DisplayName("Datenbankverbindung")]
        [Category("Einstellungen - Intern")]
        public bool ConnectByDeveloper
        {
            get { return _connectByDeveloper; }
            set { _connectByDeveloper = value; }
        }

        [Category("Einstellungen - Intern")]
        [DisplayName("Datenbankverbindung")]
        [Description("Die Einstellung der Datenbankverbindung zur BelteRel Datenbank kann hier eingetragen werden.")]
        public bool UseConnectionStringToBelteRel
        {
            get { return _useConnectionStringToBelteRel; }
            set { _useConnectionStringToBelteRel = value; }
        }

        #endregion

        #region Constructors

        #endregion

        #region Methods

        /// <summary>
        /// Overwrites every setting with its default. Titel is set before ToolFFPfad because the
        /// tool path is built from it, so swapping those lines would put an empty or stale title
        /// into the path.
        /// </summary>
        public void LoadDefalutValues()
        {

            this.Version = Application.ProductVersion;
            this.Titel = Application.ProductName;
            this.FFPfad = @"C:\Programme\BelteRel\";
            // With the default path and a product name "Tool" this gives
            // C:\Programme\BelteRel\System\Controls\Tool\.
            this.ToolFFPfad = FFPfad + @"System\Controls\" + Titel + @"\";
            this.User = "ffadmin";
            this.Pass = "C";
            this.ConnectionString = "Data Source=localhost;Initial Catalog=BelteRel;Integrated Security=SSPI;";
            // With these defaults the tool starts in developer mode, so the database password
            // lookup runs only once the file is edited to use the connector.
            this.ConnectByDeveloper = true;
            this.UseConnectionStringToBelteRel = true;
        }
        #endregion
    }
}

/*
 * Imports rows from an Excel sheet, or from a DataTable the caller supplies, into the CRM's
 * objects (OBJ) or activities (AKT). For each row it finds the matching record by its identifying
 * detail values and creates the record through recordsets when it is missing and AddNew is set. It
 * also writes some details straight to that record and adds an Estate or Activity with its Details
 * to the FFImport model in _ffImport, which StartImport later passes to cImporter. Callers without
 * a form call InitSetting, then Main, then StartImport or SaveImportObjectToXMLFile; with
 * interactive set, ShowMainForm runs the same steps from the MainForm buttons. Each row passes
 * through a check method, which sets _currentDSN and _currentNew, before SetDetails,
 * GetTitleFromSetting or SetACLToCurrentAKT read them. Progress, messages and status lines go out
 * through events and, when enabled, to the main form and a Progress window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using BelteRel.Solution.Classic.Common.Database;
using BelteRel.Solution.Classic.DataImport.Config;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using BelteRel.Solution.Classic.DataImport.Forms;
using BelteRel.Solution.Classic.Interop;
using BelteRel.Solution.Classic.Library;
using BelteRel.Solution.Classic.UserInterface.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.VisualBasic;
using Application = System.Windows.Forms.Application;
using DataTable = System.Data.DataTable;
using MessageBox = System.Windows.Forms.MessageBox;
using MappingField = BelteRel.Solution.Classic.DataImport.Config.MappingField;
using File = System.IO.File;

namespace BelteRel.Solution.Classic.DataImport.Engine
{
    /// <summary>
    ///     Der FFImport-Controller
    /// </summary>
    public class Controller
    {
        /// <summary>
        /// DSN of the record matched or created for the row being processed; an empty value means
        /// the row has no target and is skipped. CheckOBJ, CheckAKT and CheckAD set it, and
        /// SetDetails, GetTitleFromSetting and SetACLToCurrentAKT read it, so a check must run
        /// first for each row.
        /// </summary>
        private string _currentDSN = string.Empty;
        private DataTable _SourceTable;
        /// <summary>
        /// Captured once at construction. InformationToUser puts its string form into the subject
        /// it searches for, so every call from one Controller instance lands in the same
        /// information activity.
        /// </summary>
        private DateTime _initDate = DateTime.Now;
        /// <summary>
        /// Lookup query template built by PrepareIdentificationSQLStatement before an object
        /// import; CheckOBJ copies it and fills the ##Value## or ##Value_&lt;name&gt;##
        /// placeholders for each row.
        /// </summary>
        private string _generalSQL = string.Empty;
        /// <summary>
        /// True only while the current row's record has just been created by CheckOBJ or CheckAKT;
        /// the OnlyNew and SetTitleNew settings test it.
        /// </summary>
        private bool _currentNew;
        /// <summary>
        /// Model that collects one Estate or Activity per imported row; this class only adds to its
        /// lists, so a second Main call on the same instance appends to the entries already there.
        /// </summary>
        private BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport _ffImport;
        private ImportSettings _importSettings;
        private MainForm _mainForm;
        private bool _interactive;
        private Encoding _currentEncoding;
        /// <summary>
        /// Connection used by the SqlDataAdapter in CheckOBJ; the other queries go through the
        /// Common.Core recordset helpers instead.
        /// </summary>
        private SqlConnection _con;
        private LogFile _StatusLogger;
        /// <summary>
        /// Set by CheckConfigInfos; start_Click refuses to import while it is false.
        /// </summary>
        private bool _configIsOK;
        /// <summary>
        /// Sheet and file chosen at start-up (from arguments or the form's file dialog);
        /// loadConfig_Click copies them onto freshly loaded settings so the chosen workbook carries
        /// over to the new configuration.
        /// </summary>
        private string _excelSheet;
        private string _excelFile;
        private bool _showProgressFrm;
        private Progress _progressFrm;
        private string _statusLogPath = string.Empty;
        /// <summary>
        /// When true, ImportObjects imports only the rows selected by the source table's
        /// DefaultView filter, in its sort order.
        /// </summary>
        private bool _useSourceTableFilter;
        private string _defaultConfigFile = string.Empty;

        /// <summary>
        ///     Konstruktor
        /// </summary>
        public Controller()
        {
            //Datenbankverbindung aufbauen.
            try
            {
                // The connection is requested before anything else, and any failure propagates out
                // of the constructor, so the instance is never created when it fails.
                _con = Connectivity.GetConnection();
            }
            catch (Exception ext)
            {
                throw ext;
            }

            _interactive = false;
            _showProgressFrm = false;
            // The system ANSI code page on .NET Framework; SaveImportObjectToXMLFile writes the
            // model with this encoding unless a caller replaces it through CurrentEncoding.
            _currentEncoding = Encoding.Default;
            _ffImport = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport();
        }

        /// <summary>
        ///     Konstruktor
        /// </summary>
        /// <param name="interactive">
        ///     Angabe um die interaktive Form anzuzeigen. Wenn diese Angabe gemacht wird, darf das BelteRel CRM nicht initialisiert
        ///     sein.
        /// </param>
        public Controller(bool interactive)
        {
            //Datenbankverbindung aufbauen.
            try
            {
                _con = Connectivity.GetConnection();
            }
            catch (Exception ext)
            {
                throw ext;
            }

            _interactive = interactive;
            _showProgressFrm = false;
            _currentEncoding = Encoding.Default;
            _ffImport = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport();
        }

        /// <summary>
        ///     Konstruktor
        /// </summary>
        /// <param name="interactive">
        ///     Angabe um die interaktive Form anzuzeigen. Wenn diese Angabe gemacht wird, darf das BelteRel CRM nicht initialisiert
        ///     sein.
        /// </param>
        /// <param name="showProgressFrm">Angabe zum Anzeigen des Progress-Fensters.</param>
        public Controller(bool interactive, bool showProgressFrm)
        {
            //Datenbankverbindung aufbauen.
            try
            {
                _con = Connectivity.GetConnection();
            }
            catch (Exception ext)
            {
                throw ext;
            }

            _interactive = interactive;
            _showProgressFrm = showProgressFrm;
            _currentEncoding = Encoding.Default;
            _ffImport = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport();
        }

        /// <summary>
        ///     Konstruktor mit Aufrufparametern (Name=Wert).
        /// </summary>
        /// <param name="args">Parameter</param>
        public Controller(string[] args) : this()
        {
            // Chains to the parameterless constructor, so the connection and defaults exist before
            // the arguments override them. Each argument is matched by a case-insensitive prefix
            // on its trimmed text and split at '='. For example "excelfile = C:\a.xls" matches
            // EXCELFILE, splits into "excelfile " and " C:\a.xls", and stores "C:\a.xls". A value
            // that itself contains '=' splits into more than two parts and is ignored.
            string[] parr = null;
            try
            {
                foreach (string arg in args)
                {
                    // Interactive and ShowProgressForm are tested with independent ifs, while
                    // ExcelFile, ExcelSheet and ConfigFile form an else-if chain; an argument is
                    // tested against every prefix, and one whose name merely starts with a known
                    // name (for example "ExcelFileX=...") is still taken.
                    if (arg.Trim().ToUpper().StartsWith("Interactive".ToUpper()))
                    {
                        parr = arg.Split('=');
                        if (parr.Length == 2)
                        {
                            // Only the exact value "1" after trimming switches the flag on;
                            // "true", "yes" or "0" all leave it false.
                            _interactive = parr[1].Trim() == "1";
                        }
                    }
                    if (arg.Trim().ToUpper().StartsWith("ShowProgressForm".ToUpper()))
                    {
                        parr = arg.Split('=');
                        if (parr.Length == 2)
                        {
                            _showProgressFrm = parr[1].Trim() == "1";
                        }
                    }
                    if (arg.Trim().ToUpper().StartsWith("ExcelFile".ToUpper()))
                    {
                        parr = arg.Split('=');
                        if (parr.Length == 2)
                        {
                            _excelFile = parr[1].Trim();
                        }
                    }
                    else if (arg.Trim().ToUpper().StartsWith("ExcelSheet".ToUpper()))
                    {
                        parr = arg.Split('=');
                        if (parr.Length == 2)
                        {
                            _excelSheet = parr[1].Trim();
                        }
                    }
                    else if (arg.Trim().ToUpper().StartsWith("ConfigFile".ToUpper()))
                    {
                        parr = arg.Split('=');
                        if (parr.Length == 2)
                        {
                            _defaultConfigFile = parr[1].Trim();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the arguments, including a null args array reaching
                // the foreach, is rethrown wrapped with this message.
                throw new Exception("Fehler beim Auslesen der Parameter", ex);
            }
        }

        #region ### Ereignissteuerung ###

        #region Messagebox

        /// <summary>
        ///     Ereignis beim Versenden einer Messagebox
        /// </summary>
        public event Event_MessageSend Event_MessageSend;

        #endregion

        #region Statusbox

        /// <summary>
        ///     Ereignis beim schreiben der Statusmeldung
        /// </summary>
        public event Event_StatusLog Event_StatusLog;

        #endregion

        #region Progressbar

        /// <summary>
        ///     Ereignis beim Initialisieren der Progressbar
        /// </summary>
        public event Event_ProgressbarInit Event_ProgressbarInit;

        /// <summary>
        ///     Ereignis beim Werten einer Progressbar
        /// </summary>
        public event Event_ProgressbarValueChanged Event_ProgressbarValueChanged;

        /// <summary>
        ///     Ereignis beim Zurücksetzen der Progressbar
        /// </summary>
        public event Event_ProgressbarDone Event_ProgressbarDone;

        #endregion

        /// <summary>
        ///     Ereignis beim abschliessen der Verarbeitung
        /// </summary>
        public event Event_DataEditingFinished Event_DataEditingFinished;

        /// <summary>
        ///     Ereignis beim laden der Formular
        /// </summary>
        public event Event_MainFormLoaded Event_MainFormLoaded;

        /// <summary>
        ///     Ereignis beim schliessen des Verfahrens
        /// </summary>
        public event Event_CloseClick Event_CloseClick;

        /// <summary>
        ///     Ereignis beim aktualiseren des Hauptformular
        /// </summary>
        public event Event_RefreshForm Event_RefreshForm;

        #endregion

        #region ### Properties ###

        /// <summary>
        ///     Eigenschaft zum setzen des Statuslogpfades
        /// </summary>
        public string StatusLogPath
        {
            set { _statusLogPath = value; }
            get { return _statusLogPath; }
        }

        /// <summary>
        ///     Eigenschaft für den StatusLogger
        /// </summary>
        public LogFile StatusLogger
        {
            // Replaced by InitStatusLogger when status logging is enabled; the StatusLog method
            // itself only raises Event_StatusLog and does not write through this logger.
            set { _StatusLogger = value; }
            get { return _StatusLogger; }
        }

        /// <summary>
        ///     Werte übernehmen, welche momentan der Quelltabelle übergben sind.
        /// </summary>
        public bool UseSourceTableFilter
        {
            get { return _useSourceTableFilter; }
            set { _useSourceTableFilter = value; }
        }

        /// <summary>
        ///     Eigenschaft der Import Form
        /// </summary>
        public MainForm MainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }

        /// <summary>
        ///     Quelltabelle
        /// </summary>
        public DataTable SourceTable
        {
            get { return _SourceTable; }
            set { _SourceTable = value; }
        }

        /// <summary>
        ///     PrileLixObject
        /// </summary>
        public BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport FfImport
        {
            get { return _ffImport; }
            set { _ffImport = value; }
        }

        /// <summary>
        ///     Importeinstellungen
        /// </summary>
        public ImportSettings ImportSettings
        {
            get { return _importSettings; }
            set { _importSettings = value; }
        }

        /// <summary>
        ///     CurrentEncoding
        /// </summary>
        public Encoding CurrentEncoding
        {
            get { return _currentEncoding; }
            set { _currentEncoding = value; }
        }

        /// <summary>
        ///     Angabe zum Anzeigen des Progress-Fensters.
        /// </summary>
        public bool ShowProgressFrm
        {
            get { return _showProgressFrm; }
            set { _showProgressFrm = value; }
        }

        /// <summary>
        ///     Eigenschaft der Progress Form
        /// </summary>
        public Progress ProgressFrm
        {
            get { return _progressFrm; }
            set { _progressFrm = value; }
        }

        private bool m_bDoEvents;

        /// <summary>
        ///     DoEvents
        /// </summary>
        public bool DoEvents
        {
            get { return m_bDoEvents; }
            set { m_bDoEvents = value; }
        }

        #endregion

        // #################################################################################################################################################
        // static DATEN-Import-Funktionen

        #region ### allgemeine Hilfsfunktionen ###

        #region ### allgemeine Hilfsfunktionen ###

        /// <summary>
        ///     Initialisiert die MainForm
        /// </summary>
        public void ShowMainForm()
        {
            // Both conditions are hard preconditions: a valid session token and a controller built
            // as interactive; otherwise no form is created at all.
            if (!Common.Core.TokenIsValid)
            {
                throw new Exception("BelteRel wurde nicht initialisiert. Form kann nicht gestartet werden.");
            }

            if (!_interactive)
            {
                throw new Exception(
                    "Der Datenimporter wurde nicht Interaktiv initialisiert. Die Form darf daher nicht angezeigt werden.");
            }

            #region Eventhandling of the MainForm

            //Eventhandling of the MainForm
            Application.EnableVisualStyles();
            // The form is created fresh on each call and every button and grid layout event is
            // wired to a private handler here, so the whole interactive import runs inside these
            // handlers on the UI thread.
            _mainForm = new MainForm();
            _mainForm.Load += mainForm_Load;
            _mainForm.config.Click += config_Click;
            _mainForm.start.Click += start_Click;
            _mainForm.exit.Click += exit_Click;
            _mainForm.loadKonfig.Click += loadConfig_Click;
            _mainForm.fieldMapping.InitializeLayout += fieldMapping_InitializeLayout;
            _mainForm.titleMapping.InitializeLayout += titleMapping_InitializeLayout;
            // Application.Run blocks until the form closes, so ShowMainForm returns only after the
            // user has finished or cancelled.
            Application.Run(_mainForm);

            #endregion
        }

        /// <summary>
        ///     Startet den Importiervorgang
        /// </summary>
        public void Main()
        {
            // Only "OBJ" and "AKT" do any work; any other DestTable value imports nothing yet
            // still logs the completion message. The check and detail steps already write to the
            // database, while the collected model is handed on only by StartImport.
            switch (_importSettings.DestTable)
            {
                    #region OBJ

                case "OBJ":
                    LogMessage("Lese Objekte ein...");
                    ImportObjects();
                    break;

                    #endregion

                    #region AKT

                case "AKT":
                    LogMessage("Lese Aktivitäten ein...");
                    ImportActivities();
                    break;

                    #endregion
            }
            LogMessage("Importdatei fertig gestellt...");
        }

        /// <summary>
        ///     Speichert das importObjekt in eine XML Datei.
        /// </summary>
        /// <param name="path"></param>
        public void SaveImportObjectToXMLFile(string path)
        {
            // EncodingDefault is set on the generic type itself, so the chosen encoding stays in
            // effect for later saves of this model type as well.
            GenericXmlFile<BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport>.EncodingDefault =
                _currentEncoding;
            GenericXmlFile<BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport>.SaveXml(_ffImport, path);
        }

        /// <summary>
        ///     Ruft die Importroutine auf mit der angabe des Speicherkonto
        /// </summary>
        /// <param name="savePath"></param>
        public void StartImport(string savePath)
        {
            // The importer is initialised with the current login name and password from
            // Common.Core; if initialisation or import throws anything, the whole sequence is
            // repeated once with the password passed through chiffre. An exception in that second
            // attempt is not caught and leaves the method before DoDone.
            cImporter Importer = new cImporter();
            string userPw = BelteRel.Solution.Classic.Common.Core.CurrentUserPassWord;
            Infragistics.Win.UltraWinEditors.UltraTextEditor argDatabaseConnection = null;

            try
            {
                Importer.DoInit(Common.Core.GetPath(""),
                                BelteRel.Solution.Classic.Common.Core.CurrentUserLoginName, userPw, false,
                                ref argDatabaseConnection);
                Importer.DoImport(savePath);
            }
            catch
            {
                // Second attempt with the transformed password; if chiffre rejects the input it
                // returns an empty string, which is then passed as the password.
                userPw = chiffre(userPw, 123456);
                Importer.DoInit(Common.Core.GetPath(""),
                                BelteRel.Solution.Classic.Common.Core.CurrentUserLoginName, userPw,
                                false, ref argDatabaseConnection);
                Importer.DoImport(savePath);
            }

            // Reached after either the first or the retried attempt succeeds; DoDone is called
            // with false in both paths.
            Importer.DoDone(false);
            LogMessage("Import durchgeführt...");
        }

        /// <summary>
        ///     Ruft die Importroutine mit der Standard-Importdatei auf
        /// </summary>
        public void StartImport()
        {
            // The status text and a form refresh come first so an interactive user sees the
            // message before the blocking import starts.
            LogMessage("Daten werden importiert...");
            RefreshForm();

            cImporter Importer = new cImporter();
            string userPw = BelteRel.Solution.Classic.Common.Core.CurrentUserPassWord;
            Infragistics.Win.UltraWinEditors.UltraTextEditor argDatabaseConnection = null;
            try
            {
                Importer.DoInit(Common.Core.GetPath(""),
                                BelteRel.Solution.Classic.Common.Core.CurrentUserLoginName, userPw, false,
                                ref argDatabaseConnection);
                // The in-memory model is passed by reference together with the fixed
                // DefaultXMLImport.xml path under the program's Import folder.
                Importer.DoImport(ref _ffImport, Common.Core.GetPath("\\Import\\DefaultXMLImport.xml"));
            }
            catch
            {
                // Same single retry with the transformed password as in the overload that takes a
                // save path.
                userPw = chiffre(userPw, 123456);
                Importer.DoInit(Common.Core.GetPath(""),
                                BelteRel.Solution.Classic.Common.Core.CurrentUserLoginName, userPw,
                                false, ref argDatabaseConnection);
                Importer.DoImport(ref _ffImport, Common.Core.GetPath("\\Import\\DefaultXMLImport.xml"));
            }

            Importer.DoDone(false);
            LogMessage("Import durchgeführt...");
        }

        /// <summary>
        ///     Ruft die Initalisierungserfahre auf.
        /// </summary>
        /// <param name="setting"></param>
        public void InitSetting(ref ImportSettings setting)
        {
            // Stores the caller's settings object itself (the ref parameter is never reassigned)
            // and loads the whole configured sheet into _SourceTable, replacing any earlier source
            // table.
            _importSettings = setting;
            _SourceTable = Connectivity.GetDataTableFromExcelSheet(_importSettings.ExcelFile,
                                                                   _importSettings.ExcelSheet);
        }

        /// <summary>
        ///     Ruft die Initalisierungserfahre auf mit einem Where Statement für die Ausgabe der Excel_Tabelle
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="where"></param>
        public void InitSetting(ref ImportSettings setting, string where)
        {
            // Same as the plain overload, but the where text is handed to Connectivity so only the
            // matching sheet rows are loaded.
            _importSettings = setting;
            _SourceTable = Connectivity.GetDataTableFromExcelSheet(_importSettings.ExcelFile,
                                                                   _importSettings.ExcelSheet, where);
        }

        /// <summary>
        ///     Übernimmt die Einstellungen und die übergebene Quelltabelle.
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="dt"></param>
        public void InitSetting(ref ImportSettings setting, System.Data.DataTable dt)
        {
            // Takes the table as given without reading Excel, so the caller controls which rows
            // and columns exist.
            _importSettings = setting;
            _SourceTable = dt;
        }

        /// <summary>
        ///     Führt den Importvorgang für Aktivitäten aus.
        /// </summary>
        public void ImportActivities()
        {
            // Builds one Activity per row that resolves to an AKT record. The progress count
            // advances before any skip, so rows skipped by OnlyNew or with no DSN still move the
            // bar.
            int count = 0;
            ProgressBarInit(this._SourceTable.Rows.Count);

            BelteRel.Solution.Classic.DataImport.PrileLix.Model.Activity _activity = null;
            foreach (DataRow row in this._SourceTable.Rows)
            {
                count++;
                ProgressBarSetValue(count);

                // Reset before CheckAKT because CheckAKT only ever sets the flag to true, on
                // creation.
                _currentNew = false;
                CheckAKT(row);
                if (_importSettings.OnlyNew)
                {
                    if (_currentNew == false)
                    {
                        continue;
                    }
                }
                // Empty when no activity matched and AddNew is off; such rows produce no Activity.
                if (_currentDSN != string.Empty)
                {
                    _activity = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Activity();
                    _ffImport.Activities.Add(_activity);
                    // SetDetails runs after CheckAKT because option and address fields are written
                    // straight to the record named by _currentDSN.
                    _activity.Details = SetDetails(row);
                    _activity.ActivityCategory = _importSettings.DestEMSK;
                    _activity.Id.ActivityCategoryId = _importSettings.DestEMSKDSN;

                    string ff = "          " + row[_importSettings.ExcelIdentCol].ToString().Trim();
                    // The record DSN is used as FF id, external id and DSN alike.
                    _activity.Id.FF = _currentDSN;
                    _activity.Id.Extern = _currentDSN;
                    _activity.Id.Dsn = _currentDSN;

                    // Links the activity to an object when the configured link column exists: the
                    // cell value is looked up in the object details of field FfAktToObjColDSN, and
                    // an empty result leaves Estate empty.
                    if (_importSettings.ExcelAktToObjCol != string.Empty &&
                        row.Table.Columns.Contains(_importSettings.ExcelAktToObjCol))
                    {
                        _activity.Id.Estate = GetEstateDsnByID(row[_importSettings.ExcelAktToObjCol].ToString());
                        if (_activity.Id.Estate != string.Empty && _importSettings.SetAKTRightsFromOBJ)
                        {
                            // Copies the object's ACL onto the activity only when a linked object
                            // was found and SetAKTRightsFromOBJ is on.
                            SetACLToCurrentAKT(_activity.Id.Estate);
                        }
                    }

                    // Default "not done"; overwritten a few lines below by the Erledigt value read
                    // back from the stored record.
                    _activity.Done = "0";

                    string subject;
                    if (_importSettings.UpdateTitle)
                    {
                        // The subject is set only when the composed title is non-empty, so an
                        // empty title never blanks an existing subject.
                        subject = GetTitleFromSetting(row, "AKT");
                        if (subject != string.Empty)
                        {
                            _activity.Subject = subject;
                        }
                    }

                    // The note is copied only when the configured column exists and the setting is
                    // non-empty; the text is trimmed.
                    if (row.Table.Columns.Contains(_importSettings.Notiz) && _importSettings.Notiz != string.Empty)
                    {
                        _activity.Notice = row[_importSettings.Notiz].ToString().Trim();
                    }

                    _activity.ActivityType = _importSettings.DestAKTART;
                    _activity.Id.ActivityTypeId = _importSettings.DestAKTARTDSN;

                    // Re-reads the stored AKT row, which CheckAKT guarantees exists when
                    // _currentDSN is non-empty, to copy its Vorlage value as an extra detail and
                    // its Erledigt state.
                    string sql = "Select * from AKT where dsn = '" + _currentDSN + "'";
                    ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);

                    BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail _vorlage =
                        new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
                    _vorlage.Name = "Vorlage";
                    _vorlage.Value = rs.Fields["Vorlage"].Value.ToString();
                    _activity.Details.Add(_vorlage);
                    _activity.Done = rs.Fields["Erledigt"].Value.ToString();

                    // Attaches files only when file import is enabled, a source folder is set and
                    // at least one subfolder column is configured.
                    if (_importSettings.DateienImportieren == true && _importSettings.QuellPfad != string.Empty &&
                        _importSettings.UnterordnerListe.Count > 0)
                    {
                        string toSrc = string.Empty;
                        foreach (ExcelFileimportSubfolderList f in _importSettings.UnterordnerListe)
                        {
                            // The folder name is the values of the subfolder columns joined by
                            // single spaces, e.g. QuellPfad "D:\Docs" with values "4711" and
                            // "Meier" gives "D:\Docs\4711 Meier\".
                            toSrc += row[f.Source] + " ";
                        }
                        if (toSrc.Length > 0)
                        {
                            // Removes the trailing space left by the loop above.
                            toSrc = toSrc.Substring(0, toSrc.Length - 1);
                        }
                        string path = _importSettings.QuellPfad + "\\" + toSrc + "\\";
                        string[] files;
                        // Directory.GetFiles throws when the folder does not exist, and that
                        // exception leaves ImportActivities.
                        files = Directory.GetFiles(path);
                        foreach (string F in files)
                        {
                            // True means "not yet attached"; it turns false when any existing blob
                            // of the activity has the same file name or the same full path,
                            // compared case-insensitively.
                            bool DateiGefunden = true;
                            // Takes the text from the last backslash on and strips the backslash,
                            // e.g. "D:\Docs\4711 Meier\a.pdf" gives "a.pdf".
                            string shortname = F.Substring(F.LastIndexOf("\\"));
                            shortname = shortname.Replace("\\", "");
                            ADODB.Recordset Blobinfos =
                                BelteRel.Solution.Classic.Common.Core.oFFBlob.GetBlobInfos(_currentDSN);
                            // Walks the blob recordset by RecordCount and MoveNext, comparing each
                            // stored source file name.
                            for (int i = 0; i < Blobinfos.RecordCount; i++)
                            {
                                if (Blobinfos.Fields["strSourceFileName"].Value.ToString().ToUpper() ==
                                    shortname.ToUpper() ||
                                    Blobinfos.Fields["strSourceFileName"].Value.ToString().ToUpper() == F.ToUpper())
                                {
                                    DateiGefunden = false;
                                }
                                Blobinfos.MoveNext();
                            }
                            if (DateiGefunden)
                            {
                                // Only files without a matching blob are added; the setting
                                // decides whether they are stored as links.
                                Common.Core.oDev.AKT_Blob_Add(_currentDSN, F, _importSettings.AlsVerknuepfungImportieren,
                                                              false);
                            }
                        }
                    }


                    // Dates and characteristics are imported only when TerminImport is on; the
                    // date columns are copied only when present.
                    if (_importSettings.TerminImport)
                    {
                        if (row.Table.Columns.Contains(_importSettings.StartDatum))
                        {
                            _activity.Date = row[_importSettings.StartDatum].ToString();
                        }


                        if (row.Table.Columns.Contains(_importSettings.EndDatum))
                        {
                            _activity.DateTo = row[_importSettings.EndDatum].ToString();
                        }

                        // Every characteristic listed in the settings is added by name to each
                        // activity.
                        foreach (BelteRelCharacteristicFields field in _importSettings.BelteRelCharacteristics)
                        {
                            _activity.Characteristics.Add(new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Characteristic(field.Merkmal));
                        }

                        // For each configured Excel characteristic column present in the row, the
                        // characteristic named by the cell is looked up and created for AKT in
                        // MerkmalsOrdner when missing; it is then added to the activity by name.
                        foreach (ExcelCharacteristicFields field in _importSettings.ExcelCharacteristics)
                        {
                            if (row.Table.Columns.Contains(field.Source))
                            {
                                string MKMname = row[field.Source].ToString();
                                string MKMDSN = Common.Core.oDev.MKM_FindDsnByName(MKMname);
                                if (MKMDSN == string.Empty)
                                {
                                    MKMDSN = Common.Core.oDev.MKM_Create(MKMname, "", "", "AKT",
                                                                         _importSettings.MerkmalsOrdner);
                                }
                                _activity.Characteristics.Add(new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Characteristic(MKMname));
                            }
                        }
                    }
                }
            }
            // Resets the bars once all rows are done; it is not reached if a row throws.
            ProgressBarDone();
        }


        #endregion

        #region ### Aktivitätenimport ###

        /// <summary>
        ///     Gibt die Objektdsn von der Objekt FF-ID aus.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetEstateDsnByID(string id)
        {
            // Finds an object whose detail of field FfAktToObjColDSN equals the given id, with
            // apostrophes doubled, so "O'Neil" is searched as 'O''Neil'. With several matches the
            // first record's DSN is returned; with none, an empty string.
            string sql = string.Empty;
            sql = "Select OBJ.DSN From OBJ inner join OBJdet on OBJ.dsn = OBJdet.OBJ_dsn where OBJdet.fldart_dsn = '" +
                  _importSettings.FfAktToObjColDSN + "' and OBJdet.eingabe = '" + ("" + id).Replace("'", "''") + "'";
            ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);
            if (rs.RecordCount > 0)
            {
                return rs.Fields["DSN"].Value.ToString();
            }
            return "";
        }

        /// <summary>
        ///     Setzt die Rechte der Objekte für die zu erstellenden Aktivitäten.
        /// </summary>
        private void SetACLToCurrentAKT(string estateID)
        {
            string toACL = string.Empty;
            // Reads the ACL of the object whose column named by ImportOptions.Estate.IdField
            // equals the passed value.
            string sql = "Select obj.acl from obj where " + _ffImport.ImportOptions.Estate.IdField + " = '" +
                         estateID + "'";
            ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);
            // The ACL is copied only when exactly one object matches; it is written onto the
            // activity in _currentDSN, so this must run after CheckAKT for the same row.
            if (rs.RecordCount == 1)
            {
                sql = "Select * from AKT where dsn = '" + _currentDSN + "'";
                ADODB.Recordset aktrs = Common.Core.oDevBase.FF_GetRecordset(sql);
                aktrs.Fields["ACL"].Value = rs.Fields["ACL"].Value.ToString();
                Common.Core.oDevBase.FF_UpdateRecordset(aktrs);
            }
        }

        #endregion

        #region ### Überprüfen der BelteRel Elemente (alt)###

        /// <summary>
        ///     Prüft ob ein Aktivität vorhanden ist. Wenn nicht, wird sie angelegt.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public string CheckAKT(DataRow row)
        {
            string sql = "select * from akt where " + _ffImport.ImportOptions.Activity.IdField + " = '" +
                         row[_importSettings.ExcelIdentCol].ToString() + "'";

            // An activity matches when one of its aktdet rows has field FFIdentColDSN and an
            // Eingabe equal to the row's identifier; this query replaces the one built just above.
            sql = "Select AKT.* From AKT inner join aktdet on akt.dsn = aktdet.akt_dsn where aktdet.fldart_dsn = '" +
                  _importSettings.FFIdentColDSN + "' and aktdet.eingabe = '" +
                  row[_importSettings.ExcelIdentCol].ToString().Replace("'", "''") + "'";
            ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);

            // Creates the activity only when nothing matched and AddNew is set; the new row
            // becomes the current record of rs, which the DSN read below relies on.
            if (rs.RecordCount == 0 && _importSettings.AddNew == true)
            {
                // The DSN is a new GUID in braces, e.g. "{3f2504e0-4f89-11d3-9a0c-0305e82c3301}".
                rs.AddNew("DSN", "{" + Guid.NewGuid() + "}");

                rs.Fields["STICHWORT1"].Value =
                    row[_importSettings.ExcelIdentCol].ToString();

                // Right-aligns the identifier into 10 characters by padding with ten spaces and
                // keeping the last ten: "123" becomes seven spaces plus "123", and "ABCDEFGHIJKL"
                // keeps only "CDEFGHIJKL".
                string Kennung = "          " + row[_importSettings.ExcelIdentCol].ToString();
                rs.Fields["Kennung"].Value = Kennung.Substring(Kennung.Length - 10);

                // The activity type is mandatory; without it the method throws before the new row
                // is saved.
                if (_importSettings.DestAKTARTDSN == string.Empty)
                {
                    throw new Exception("Aktivitätenart nicht definiert.");
                }
                rs.Fields["ART_DSN"].Value = _importSettings.DestAKTARTDSN;
                // The input template is set only when one is configured.
                if (_importSettings.DestEMSKDSN != string.Empty)
                {
                    rs.Fields["EMSK_DSN"].Value = _importSettings.DestEMSKDSN;
                }
                rs.Fields["Datum"].Value = DateTime.Now; // default date
                rs.Fields["Datum_bis"].Value = DateTime.Now; // default date
                // The ACL comes from the current user's rights template, see
                // GetDefaultACLFromUser.
                rs.Fields["ACL"].Value = GetDefaultACLFromUser(Common.Core.CurrentUserDSN); // default acl
                Common.Core.oFF.UpdateRecordset(rs);

                // The condition 1 = 2 returns no rows, giving an empty aktdet recordset with the
                // right columns to append the identification detail to.
                sql = "Select aktdet.* from akt inner join aktdet on akt.dsn = aktdet.akt_dsn where 1 = 2";
                ADODB.Recordset rs2 = Common.Core.oDevBase.FF_GetRecordset(sql);
                rs2.AddNew("DSN", "{" + Guid.NewGuid() + "}");
                rs2.Fields["AKT_DSN"].Value = rs.Fields["DSN"].Value.ToString();
                rs2.Fields["FLDART_DSN"].Value = _importSettings.FFIdentColDSN;

                // Eingabe keeps at most 254 characters and VON_STR/BIS_STR at most 50, e.g. a
                // 300-character id stores its first 254 in Eingabe and its first 50 in both range
                // fields.
                string strEintrag = row[_importSettings.ExcelIdentCol].ToString();
                if (strEintrag.Length > 254)
                {
                    strEintrag = strEintrag.Substring(0, 254);
                }

                rs2.Fields["Eingabe"].Value = strEintrag;

                if (strEintrag.Length > 50)
                {
                    strEintrag = strEintrag.Substring(0, 50);
                }

                rs2.Fields["VON_STR"].Value = strEintrag;
                rs2.Fields["BIS_STR"].Value = strEintrag;
                Common.Core.oDevBase.FF_UpdateRecordset(rs2);

                // Marks the row as new so OnlyNew lets it through in ImportActivities.
                _currentNew = true;
            }

            // No match and no creation leaves an empty DSN; otherwise the DSN of the current
            // record is used, which is the first match or the row just added.
            if (rs.RecordCount == 0 && _importSettings.AddNew == false)
            {
                _currentDSN = string.Empty;
            }
            else
            {
                _currentDSN = rs.Fields["DSN"].Value.ToString();
            }

            return _currentDSN;
        }

        /// <summary>
        ///     Wird in dieser Version nicht unterstützt.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public string CheckAD(DataRow row)
        {
            // The DSN is cleared before the exception so no stale target remains from a previous
            // row.
            _currentDSN = string.Empty;
            throw new Exception("CheckAD wird nicht unterstützt.\r\nDie Version ist nicht kompatibel.");
        }

        #endregion

        #region ### Weitere Hilfsfuntkionen ###

        /// <summary>
        ///     Ermittelt die Berechtigung anhand der Gruppe aus der Zeile und des aktuellen Benutzers.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string GetACLFromRow(DataRow row)
        {
            // Builds an ACL from the group named in the row's group column: with exactly one
            // matching group the result is "G<group DSN>R,U<current user DSN>X", e.g.
            // "G{A}R,U{B}X"; otherwise it is empty.
            string toACL = string.Empty;
            if (row.Table.Columns.Contains("Hudson Office"))
            {
                string sql = "select dsn from Gruppen where Gruppenname = '" +
                             row["Hudson Office"].ToString().Replace("'", "''") + "'";
                ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);
                if (rs.RecordCount == 1)
                {
                    toACL = "G" + rs.Fields["DSN"].Value.ToString() + "R,U" +
                            Common.Core.oFF.CurrentUserRS().Fields["DSN"].Value.ToString() + "X";
                }
            }
            return toACL;
        }

        /// <summary>
        ///     Ruft die Benutzerzugriffsschablonen ab.
        /// </summary>
        /// <param name="userDsn"></param>
        /// <returns></returns>
        private string GetDefaultACLFromUser(string userDsn)
        {
            string toACL = string.Empty;
            // Reads the rights-template text of the given user.
            ADODB.Recordset users = Common.Core.oDevBase.FF_GetRecordset("Select rechteschablonen from ben where dsn = '" + userDsn + "'");
            string rst = users.Fields["rechteschablonen"].Value.ToString();
            string[] rstarr;
            // The text is split at carriage returns and used only when it has exactly seven parts;
            // the fourth part, without line feeds, must contain '|', and the text after the first
            // '|' is returned. For example a fourth line "RAU|G{1}R" gives "G{1}R"; any other
            // shape gives an empty string.
            rstarr = rst.Split(System.Convert.ToChar("\r"));
            if (rstarr.Length == 7)
            {
                string rau = rstarr[3].ToString().Replace("\n", "");
                if (rau.IndexOf("|") > -1)
                {
                    toACL = rau.Substring(rau.IndexOf("|") + 1);
                }
            }
            return toACL; //RAU
        }

        /// <summary>
        ///     Besorgt die Benutzer MKM, welcher zum Festnetz gehört.
        /// </summary>
        /// <param name="objDsn"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private string GetBenMKMFromADLinkInObj(string objDsn, string fieldName)
        {
            string userMkmDsn = String.Empty;
            DevBase oDB = Common.Core.oDevBase;
            #region SQL-Statement
            // Follows the object's detail of the named field to the linked address, from there to
            // the user with that address, and on to the characteristic whose Benutzer equals that
            // user's login name.
            string sql =
                "Select mkm.dsn " +
                "from obj " +
                "inner join objdet on obj.dsn = objdet.obj_Dsn " +
                "inner join ad on objdet.link_dsn = ad.dsn " +
                "inner join ben on ad.dsn = ben.ad_dsn " +
                "inner join mkm on ben.login_name = mkm.benutzer " +
                "where obj.dsn = '" + objDsn + "' and objdet.fldart_dsn = '" + Common.Core.oDev.FldArt_FindDsnByName(fieldName) + "'";

            #endregion

            ADODB.Recordset rs = oDB.FF_GetRecordset(sql);
            // A DSN is returned only when the chain yields exactly one row; none or several give
            // an empty string.
            if (rs.RecordCount == 1)
            {
                userMkmDsn = rs.Fields["dsn"].Value.ToString();
            }
            return userMkmDsn;
        }

        /// <summary>
        ///     Bestimmt die Dsn des Festnetzes anhand des Festnetzmerkmales
        /// </summary>
        /// <param name="masterDbId"></param>
        /// <returns></returns>
        private string GetEstateDsnFromMasterDBID(string masterDbId)
        {
            // Same lookup as GetEstateDsnByID, but the detail field is resolved by the name
            // "MasterDB-ID" instead of taken from the settings.
            string sql =
                "Select obj.dsn from obj inner join objdet on obj.dsn = objdet.obj_dsn where objdet.fldart_dsn = '" +
                Common.Core.oDev.FldArt_FindDsnByName("MasterDB-ID") + "' and objdet.eingabe = '" +
                ("" + masterDbId).Replace("'", "''") + "'";
            ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);
            if (rs.RecordCount > 0)
            {
                return rs.Fields["DSN"].Value.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        ///     Bestimmt die DSN des Benutzers welcher im Benutzerstammsatz hinterlegt ist.
        /// </summary>
        /// <param name="mkmDsn"></param>
        /// <returns></returns>
        private string GetUserDsnByDefaultMKM(string mkmDsn)
        {
            string userDsn = "";
            // Reverse of the characteristic join: finds the user whose login name is stored as
            // Benutzer on the given characteristic, and reads the DSN of the first row without
            // checking the count.
            ADODB.Recordset rs =
                Common.Core.oDevBase.FF_GetRecordset(
                    "Select ben.dsn from ben inner join mkm on ben.login_name = mkm.benutzer where mkm.dsn = '" + mkmDsn + "'");
            userDsn = rs.Fields["DSN"].Value.ToString();
            return userDsn;
        }

        /// <summary>
        ///     Erstellt einen Infoaktivität anhand der Vorlage.
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="objDsn"></param>
        /// <param name="mkmDsn"></param>
        private void CreateInformationAKT(string subject, string objDsn, string mkmDsn)
        {
            // Creates an activity from the InfoAKTDSN template with the given subject and linked
            // to objDsn; all dates are set to now.
            string newakt = Common.Core.oDev.AKT_Create(_importSettings.InfoAKTDSN, subject, string.Empty, false,
                                                        System.DateTime.Now,
                                                        System.DateTime.Now, System.DateTime.Now, System.DateTime.Now,
                                                        String.Empty, String.Empty, String.Empty, String.Empty,
                                                        String.Empty,
                                                        objDsn, String.Empty, String.Empty, String.Empty, String.Empty,
                                                        String.Empty, String.Empty);
            ADODB.Recordset rs1 = Common.Core.oDev.AKT_FindByDSN(newakt);
            // The ACL is the default template of the user who owns the given characteristic, not
            // of the importing user.
            rs1.Fields["ACL"].Value = GetDefaultACLFromUser(GetUserDsnByDefaultMKM(mkmDsn));
            Common.Core.oDev.AKT_Update(rs1);

            // Removes every characteristic already attached to the new activity so that only
            // mkmDsn remains after the Add below.
            ADODB.Recordset rsMkmsinAkt =
                Common.Core.oDevBase.FF_GetRecordset("select aktmkm.* from akt inner join aktmkm on akt.dsn = aktmkm.link_dsn where akt.dsn = '" + newakt + "'");
            // The count is taken before deleting, and each pass deletes the current row and moves
            // on; the deletions are saved together by FF_UpdateRecordset.
            int cnt1 = rsMkmsinAkt.RecordCount;
            for (int i = 0; i < cnt1; i++)
            {
                rsMkmsinAkt.Delete(ADODB.AffectEnum.adAffectCurrent);
                rsMkmsinAkt.MoveNext();
            }
            Common.Core.oDevBase.FF_UpdateRecordset(rsMkmsinAkt);

            Common.Core.oDev.AKT_Merkmal_Add(newakt, mkmDsn);
        }

        /// <summary>
        ///     Hier geht der Import los.
        /// </summary>
        public void ImportObjects()
        {
            // Public entry for the object import; SourceTable must already be set, e.g. through
            // InitSetting.
            StatusLog(System.DateTime.Now.ToString());
            StatusLog("####################################################################");

            // With the filter flag, DataTable.Select applies the default view's RowFilter and
            // Sort, so the rows and their order match what the view shows; without it every row is
            // used in table order.
            if (UseSourceTableFilter)
            {
                StatusLog("Importiere Objekte via Filter:\r\n" + SourceTable.DefaultView.RowFilter +
                          "\r\nmit der Sortierung:\r\n" + SourceTable.DefaultView.Sort);
                ImportObjects(SourceTable.Select(SourceTable.DefaultView.RowFilter, SourceTable.DefaultView.Sort));
            }
            else
            {
                StatusLog("Importiere Objekte ohne Filter.");
                ImportObjects(SourceTable.Rows);
            }


            StatusLog("####################################################################");
            StatusLog(System.DateTime.Now.ToString());
        }

        /// <summary>
        /// Array overload used for filtered imports; the per-row work is the same as in the
        /// collection overload.
        /// </summary>
        private void ImportObjects(DataRow[] dataRows)
        {
            int count = 0;
            ProgressBarInit(dataRows.Length);
            // Must run before the loop because CheckOBJ fills in the template it builds.
            PrepareIdentificationSQLStatement();
            StatusLog("Verarbeite jede Zeile.");
            foreach (DataRow row in dataRows)
            {
                count++;
                // Any exception from a row propagates and ends the whole import; rows already
                // processed stay written.
                this.ImportObject(row, count);
            }
            ProgressBarDone();
        }

        private void ImportObject(DataRow row, int i)
        {
            try
            {
                BelteRel.Solution.Classic.DataImport.PrileLix.Model.Estate estate = null;
                // The bar advances for every row, including rows skipped below.
                ProgressBarSetValue(i);
                StatusLog("");
                // Rows with an empty identifier cell are skipped without any status line.
                if (row[this._importSettings.ExcelIdentCol].ToString() != string.Empty)
                {
                    // Reset before CheckOBJ because only creation sets the flag.
                    _currentNew = false;
                    StatusLog("Prüfe auf Vorhandenes Objekt.");
                    CheckOBJ(row);

                    // With OnlyNew, objects that already existed are left untouched.
                    if (_importSettings.OnlyNew && _currentNew == false)
                    {
                        StatusLog("Objekt wird ignoriert, da es bereits vorhanden ist und 'nur neu' aktiv ist.");
                        return;
                    }
                    // Empty when no object matched and AddNew is off, or when the lookup query
                    // failed in CheckOBJ.
                    if (_currentDSN != string.Empty)
                    {
                        StatusLog("Objekt ist neu und wurde neu erstellt.");

                        estate = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Estate();
                        _ffImport.Estates.Add(estate);
                        StatusLog("Details werden gesetzt.");
                        estate.Details = this.SetDetails(row);

                        StatusLog("Preiskorrekturen werden durchgeführt.");

                        Detail detail = null;
                        // Price comes from the "Kaufpreis" detail and then from "Miete"; with both
                        // present, Miete wins because it is assigned last, e.g. Kaufpreis "250000"
                        // and Miete "900" give "900".
                        detail = estate.Details.FindItem("Kaufpreis");
                        if (detail != null)
                        {
                            estate.Price = detail.Value;
                        }

                        detail = estate.Details.FindItem("Miete");
                        if (detail != null)
                        {
                            estate.Price = detail.Value;
                        }

                        StatusLog("Eingabehilfe wird gesetzt: " + _importSettings.DestEMSK);
                        // The input template from the settings; it can be replaced below when
                        // GetDefaultEMSKFromEstate is set.
                        estate.Id.EstateCategoryId = _importSettings.DestEMSKDSN;
                        estate.EstateCategory = _importSettings.DestEMSK;

                        string subject;
                        if (_importSettings.UpdateTitle)
                        {
                            subject = this.GetTitleFromSetting(row, "OBJ");
                            // With SetTitleNew the title is set only for newly created objects;
                            // otherwise it is set whenever the composed title is non-empty.
                            if (_importSettings.SetTitleNew == true)
                            {
                                if (this._currentNew && subject != string.Empty)
                                {
                                    StatusLog("Intern wird gesetzt: " + subject);
                                    estate.Title = subject;
                                }
                            }
                            else
                            {
                                if (subject != string.Empty)
                                {
                                    StatusLog("Intern wird gesetzt: " + subject);
                                    estate.Title = subject;
                                }
                            }
                        }

                        // Kennung as shown in the status log: the identifier right-aligned as in
                        // CheckOBJ, or "#" with AutoKennung.
                        string strKennung = "          " + row[this._importSettings.ExcelIdentCol].ToString().Trim();
                        if (_importSettings.AutoKennung)
                        {
                            strKennung = "#";
                        }

                        StatusLog("Automatische Kennung wird vergeben: " + strKennung);

                        estate.Id.FF = this._currentDSN;
                        estate.Id.Extern = this._currentDSN;
                        estate.Id.Dsn = this._currentDSN;

                        // Takes the template from the stored object instead: its EMSK_DSN and,
                        // when that template exists, its name.
                        if (_importSettings.GetDefaultEMSKFromEstate == true)
                        {
                            StatusLog("Eingabehilfe aus dem Objekt wird ermittelt.");
                            ADODB.Recordset rsObj = Common.Core.oDev.OBJ_FindByDSN(estate.Id.Dsn);
                            if (rsObj.RecordCount > 0)
                            {
                                string strEmskDsn = rsObj.Fields["EMSK_DSN"].Value.ToString();
                                estate.Id.EstateCategoryId = strEmskDsn;
                                rsObj = Common.Core.oDev.EMSK_FindByDSN(strEmskDsn);
                                if (rsObj.RecordCount > 0)
                                {
                                    string strEmsk = rsObj.Fields["Name"].Value.ToString();
                                    estate.EstateCategory = strEmsk;
                                }
                            }
                        }

                        StatusLog("Erwerbsart wird gesetzt.");
                        // The acquisition type follows the template name by case-sensitive
                        // substring: "Kauf" gives "0", else "Miete" gives "1", else "2". A name
                        // such as "Kaufhaus Miete" gives "0" because Kauf is tested first.
                        if (estate.EstateCategory.IndexOf("Kauf") > -1)
                        {
                            estate.EstateType = "0";
                        }
                        else if (estate.EstateCategory.IndexOf("Miete") > -1)
                        {
                            estate.EstateType = "1";
                        }
                        else
                        {
                            estate.EstateType = "2";
                        }
                        StatusLog(estate.EstateType);

                        StatusLog("Langtexte werden gesetzt.");
                        // Each long text is copied, trimmed, only when its setting is non-empty
                        // and names a column of the row.
                        if (row.Table.Columns.Contains(_importSettings.TextAusstattung) &&
                            _importSettings.TextAusstattung != string.Empty)
                        {
                            estate.Description.Equipment = row[_importSettings.TextAusstattung].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextBebaubarkeit) &&
                            _importSettings.TextBebaubarkeit != string.Empty)
                        {
                            estate.Description.Development = row[_importSettings.TextBebaubarkeit].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextErschliessung) &&
                            _importSettings.TextErschliessung != string.Empty)
                        {
                            estate.Description.DevelopmentPotential = row[_importSettings.TextErschliessung].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextExtra1) &&
                            _importSettings.TextExtra1 != string.Empty)
                        {
                            estate.Description.Extra1 = row[_importSettings.TextExtra1].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextExtra2) &&
                            _importSettings.TextExtra2 != string.Empty)
                        {
                            estate.Description.Extra2 = row[_importSettings.TextExtra2].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextExtra3) &&
                            _importSettings.TextExtra3 != string.Empty)
                        {
                            estate.Description.Extra3 = row[_importSettings.TextExtra3].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextExtra4) &&
                            _importSettings.TextExtra4 != string.Empty)
                        {
                            estate.Description.Extra4 = row[_importSettings.TextExtra4].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextFrei) &&
                            _importSettings.TextFrei != string.Empty)
                        {
                            estate.Description.Free = row[_importSettings.TextFrei].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextLage) &&
                            _importSettings.TextLage != string.Empty)
                        {
                            estate.Description.Situation = row[_importSettings.TextLage].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.TextObjekt) &&
                            _importSettings.TextObjekt != string.Empty)
                        {
                            estate.Description.Estate = row[_importSettings.TextObjekt].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.Notiz) && _importSettings.Notiz != string.Empty)
                        {
                            estate.Notice = row[_importSettings.Notiz].ToString().Trim();
                        }

                        if (row.Table.Columns.Contains(_importSettings.Abteilung) &&
                            _importSettings.Abteilung != string.Empty)
                        {
                            estate.Department = row[_importSettings.Abteilung].ToString().Trim();
                        }

                        StatusLog("Verarbeitung des aktuellen Objektes abgeschlossen.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the row is rethrown with a generic message and the original
                // exception as inner exception.
                throw new Exception("Fehler beim Importieren des Objektes ...", ex);
            }
        }

        private void ImportObjects(DataRowCollection dataRows)
        {
            int count = 0;
            ProgressBarInit(dataRows.Count);
            // The template is rebuilt for every import call, so changed key-field settings take
            // effect on the next run.
            PrepareIdentificationSQLStatement();
            StatusLog("Verarbeite jede Zeile.");
            foreach (DataRow row in dataRows)
            {
                count++;
                ImportObject(row, count);
            }
            ProgressBarDone();
        }

        private void PrepareIdentificationSQLStatement()
        {
            string sql = "";

            try
            {
                StatusLog("Bereite SQL Satetment vor.");
                // Default template: an object matches when one of its details of field
                // FFIdentColDSN has an Eingabe equal to the single ##Value## placeholder.
                sql = "Select OBJ.dsn From OBJ inner join OBJdet on OBJ.dsn = OBJdet.OBJ_dsn where OBJdet.fldart_dsn = '" +
                      _importSettings.FFIdentColDSN + "' and OBJdet.eingabe = '##Value##'";

                // With key fields, the lookup compares several detail fields at once instead of
                // the single identification field.
                if (_importSettings.PrimaryKeyFields.Count > 0)
                {
                    string MaxDataCast = string.Empty;
                    string WhereField = string.Empty;
                    string FieldDSNs = string.Empty;
                    foreach (PrimaryKeyField field in _importSettings.PrimaryKeyFields)
                    {
                        // For fields "PLZ" ({P}) and "Nr" ({N}) the loop builds "MAX(CASE WHEN
                        // OBJDET.Fldart_DSN = '{P}' THEN OBJDET.EINGABE END) AS [PLZ], ..." for
                        // each, the list "'{P}','{N}'," and "Data.[PLZ] = '##Value_PLZ##' AND
                        // Data.[Nr] = '##Value_Nr##' AND ".
                        MaxDataCast +=
                            "MAX(CASE WHEN OBJDET.Fldart_DSN = '" + field.FieldDSN +
                            "' THEN OBJDET.EINGABE END) AS [" + field.Name + "], ";
                        FieldDSNs += "'" + field.FieldDSN + "',";
                        WhereField += "Data.[" + field.Name + "] = '##Value_" + field.Name + "##' AND ";
                    }

                    // Trims the trailing ", " (2 characters), " AND " (5) and "," (1) left by the
                    // loop.
                    MaxDataCast = MaxDataCast.Substring(0, MaxDataCast.Length - 2) + " ";
                    WhereField = WhereField.Substring(0, WhereField.Length - 5) + " ";
                    FieldDSNs = FieldDSNs.Substring(0, FieldDSNs.Length - 1);

                    // The inner query turns each object's detail rows into one row with a column
                    // per key field, and the outer query keeps an object only when every key field
                    // equals the row's value; an object missing one of the fields has NULL there
                    // and never matches.
                    sql = "";
                    sql += "select dsn from ( ";
                    sql += "select ";
                    sql += "obj.dsn, ";
                    sql += MaxDataCast;
                    sql += "From obj ";
                    sql += "inner join objdet on obj.dsn = objdet.obj_dsn ";
                    sql += "where ";
                    sql += "objdet.fldart_dsn in (";
                    sql += FieldDSNs;
                    sql += ") ";
                    sql += "group by obj.dsn ";
                    sql += ") as Data ";
                    sql += "where ";
                    sql += WhereField;
                }

                this._generalSQL = sql;
                this.StatusLog(this._generalSQL);
            }
            catch (Exception ext)
            {
                // The partly built statement is included in the message to show how far the
                // construction got.
                throw new Exception(string.Format("Fehler beim Vorbereiten des SQL Statements.\r\n{0}", sql), ext);
            }
        }

        #endregion

        #region ### Überprüfen der BelteRel Elemente (neu)###

        /// <summary>
        ///     Prüft ob ein Objekt vorhanden ist. Wenn nicht, wird es angelegt.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public string CheckOBJ(DataRow row)
        {
            string sql =
                "select * from OBJ where " + _ffImport.ImportOptions.Estate.IdField + " = '" +
                row[_importSettings.ExcelIdentCol].ToString() + "'";

            string ff = "          " + row[_importSettings.ExcelIdentCol].ToString();
            ff = ff.Substring(ff.Length - 10);

            sql =
                "Select OBJ.* From OBJ inner join OBJdet on OBJ.dsn = OBJdet.OBJ_dsn where OBJdet.fldart_dsn = '" +
                _importSettings.FFIdentColDSN + "' and OBJdet.eingabe = '" +
                row[_importSettings.ExcelIdentCol].ToString() + "'";

            // The earlier assignments are replaced by the prepared template, so
            // PrepareIdentificationSQLStatement must have run in this import.
            sql = _generalSQL;
            if (_importSettings.PrimaryKeyFields.Count > 0)
            {
                foreach (PrimaryKeyField sf in _importSettings.PrimaryKeyFields)
                {
                    // Each ##Value_<name>## is replaced by the row's value from that key field's
                    // Source column with apostrophes doubled, e.g. "O'Neil" becomes "O''Neil".
                    sql = sql.Replace("##Value_" + sf.Name + "##", row[sf.Source].ToString().Replace("'", "''"));
                }
            }
            else
            {
                // Without key fields the single placeholder takes the identifier column's value,
                // apostrophes doubled.
                sql = sql.Replace("##Value##", row[_importSettings.ExcelIdentCol].ToString().Replace("'", "''"));
            }

            StatusLog("SQL für die Objektermittlung:\r\n" + sql);

            DataTable dtFound = new DataTable();
            // The lookup runs through the SqlConnection from the constructor, not through the
            // recordset helpers.
            SqlDataAdapter oDA = new SqlDataAdapter(sql, _con);
            try
            {
                // On a query error the message is shown, the DSN cleared and an empty string
                // returned, so the caller skips the row.
                oDA.Fill(dtFound);
            }
            catch (Exception ext)
            {
                this.LogMessage(ext.Message);
                _currentDSN = string.Empty;
                return String.Empty;
            }
            StatusLog("Es wurden: " + dtFound.Rows.Count.ToString() + " Objekt(e) ermittelt.");

            // Creates the object when nothing matched and AddNew is set.
            if (dtFound.Rows.Count == 0 && _importSettings.AddNew == true)
            {
                StatusLog("Objekt wird mit Standardwerten aus BelteRel CRM neu angelegt.");
                // The condition 1 = 2 yields an empty OBJ recordset used only to add the new row.
                ADODB.Recordset obj = Common.Core.oDevBase.FF_GetRecordset("Select * from obj where 1 = 2");
                // New DSN as an upper-case GUID in braces.
                obj.AddNew("DSN", "{" + Guid.NewGuid().ToString().ToUpper() + "}");
                if (_importSettings.IdStichwort == true)
                {
                    obj.Fields["Stichwort"].Value = row[_importSettings.ExcelIdentCol].ToString();
                }
                // EART is set from the settings for every new object.
                obj.Fields["EART"].Value = _importSettings.EArt;

                ff = "          " + row[_importSettings.ExcelIdentCol].ToString();
                // With AutoKennung the Kennung is read from KENNUNG_OBJ in table STD; otherwise
                // the identifier is right-aligned into ten characters as in CheckAKT.
                if (_importSettings.AutoKennung)
                {
                    ff = Common.Core.oDevBase.FF_GetRecordset("Select KENNUNG_OBJ From STD").Fields["KENNUNG_OBJ"].Value.ToString();
                    obj.Fields["Kennung"].Value = ff;
                }
                else
                {
                    obj.Fields["Kennung"].Value = ff.Substring(ff.Length - 10);
                }

                if (_importSettings.DestEMSKDSN != string.Empty)
                {
                    obj.Fields["EMSK_DSN"].Value = _importSettings.DestEMSKDSN;
                }
                // Saved before reloading by DSN, so the DATEI value used below comes from the
                // stored record.
                Common.Core.oDevBase.FF_UpdateRecordset(obj);

                obj = Common.Core.oDev.OBJ_FindByDSN(obj.Fields["DSN"].Value.ToString());
                // DATEI becomes "<value>\<value>" with all spaces removed, e.g. " AB 12 " gives
                // "AB12\AB12", and that relative folder under \pic.obj\ is created when missing,
                // including the intermediate folder.
                obj.Fields["DATEI"].Value = obj.Fields["DATEI"].Value.ToString().Trim().Replace(" ", "") + "\\" +
                                            obj.Fields["DATEI"].Value.ToString().Trim().Replace(" ", "");
                string folderPath = Common.Core.GetPath("\\pic.obj\\" + obj.Fields["DATEI"].Value.ToString().Trim().Replace(" ", ""));
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                // Default ACL of the importing user, saved together with the new DATEI value.
                obj.Fields["ACL"].Value = GetDefaultACLFromUser(Common.Core.CurrentUserDSN); // default acl
                Common.Core.oDevBase.FF_UpdateRecordset(obj);


                StatusLog("Identifizierungsdetails werden dem neuen Objekt hinzugefügt.");

                sql = "Select objdet.* from obj inner join objdet on obj.dsn = objdet.obj_dsn where 1 = 2";
                ADODB.Recordset objdet = Common.Core.oDevBase.FF_GetRecordset(sql);
                // Without key fields one identification detail for FFIdentColDSN is added; with
                // key fields one detail per non-empty key value, so empty key cells leave no
                // detail.
                if (_importSettings.PrimaryKeyFields.Count == 0)
                {
                    objdet.AddNew("DSN", "{" + Guid.NewGuid().ToString().ToUpper() + "}");
                    objdet.Fields["OBJ_DSN"].Value = obj.Fields["DSN"].Value.ToString();
                    objdet.Fields["FLDART_DSN"].Value = _importSettings.FFIdentColDSN;

                    string firstString = row[_importSettings.ExcelIdentCol].ToString();
                    StatusLog(_importSettings.FFIdentCol + " = " + firstString);
                    // The same 254/50 character limits for Eingabe and the range fields as in
                    // CheckAKT.
                    if (firstString.Length > 254)
                    {
                        firstString = firstString.Substring(0, 254);
                    }

                    objdet.Fields["Eingabe"].Value = firstString;

                    if (firstString.Length > 50)
                    {
                        firstString = firstString.Substring(0, 50);
                    }
                    objdet.Fields["VON_STR"].Value = firstString;
                    objdet.Fields["BIS_STR"].Value = firstString;
                }
                else
                {
                    foreach (PrimaryKeyField sf in _importSettings.PrimaryKeyFields)
                    {
                        if (row[sf.Source].ToString() != string.Empty)
                        {
                            objdet.AddNew("DSN", "{" + Guid.NewGuid().ToString().ToUpper() + "}");
                            objdet.Fields["OBJ_DSN"].Value = obj.Fields["DSN"].Value.ToString();
                            objdet.Fields["FLDART_DSN"].Value = sf.FieldDSN;

                            string firstString = row[sf.Source].ToString();
                            StatusLog(sf.Source + " = " + firstString);
                            if (firstString.Length > 254)
                            {
                                firstString = firstString.Substring(0, 254);
                            }

                            objdet.Fields["Eingabe"].Value = firstString;

                            if (firstString.Length > 50)
                            {
                                firstString = firstString.Substring(0, 50);
                            }
                            objdet.Fields["VON_STR"].Value = firstString;
                            objdet.Fields["BIS_STR"].Value = firstString;
                        }
                    }
                }
                // All added detail rows are saved in one update.
                Common.Core.oDevBase.FF_UpdateRecordset(objdet);

                // The new DSN is returned directly; the found/not-found branch below is not
                // reached for created objects.
                _currentNew = true;
                _currentDSN = obj.Fields["DSN"].Value.ToString();
                StatusLog("Neues Objekt hat die DSN: " + _currentDSN);
                return _currentDSN;
            }
            if (dtFound.Rows.Count == 0 && _importSettings.AddNew == false)
            {
                _currentDSN = string.Empty;
                StatusLog("Kein Objekt gefunden. Wird auch nicht neu angelegt.");
            }
            else
            {
                // The first match is used; its DSN is upper-cased and wrapped in braces so it has
                // the same "{...}" form as the DSNs created above.
                _currentDSN = "{" + dtFound.Rows[0]["DSN"].ToString().ToUpper() + "}";
                StatusLog("Objekt gefunden und hat die DSN: " + _currentDSN);
            }

            return _currentDSN;
        }

        #endregion

        #region Setzt die DETAILS

        /// <summary>
        ///     Hier werden die Details, welche importiert werden, in ein Array geschrieben
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public BelteRel.Solution.Classic.DataImport.PrileLix.Model.Details SetDetails(DataRow row)
        {
            // Builds the detail list for one row from the mapping fields. Option and address
            // fields whose target is found are written straight to the record in _currentDSN and
            // left out of the list; number, currency and date fields are reformatted, and a value
            // that fails to parse is dropped entirely.
            bool setting = true;
            string theValue = string.Empty;
            string toDetail = string.Empty;
            BelteRel.Solution.Classic.DataImport.PrileLix.Model.Details arrReturn = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Details();
            foreach (MappingField mappingField in _importSettings.MappingFields)
            {
                // Reset for each mapping field; false means "do not add to the returned list".
                setting = true;
                try
                {
                    BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail detail = null;

                    // Mappings whose source column is missing from the row are skipped without a
                    // message.
                    if (row.Table.Columns.IndexOf(mappingField.Source) != -1)
                    {
                        theValue = row[mappingField.Source].ToString();

                        // Empty cells are skipped, so an import never clears an existing value
                        // through this list.
                        if (theValue != string.Empty)
                        {
                            detail = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
                            if (mappingField.IsOption == true)
                            {
                                // Looks up the option of the target field whose text equals the
                                // cell value; with AddOption a missing option is created with the
                                // next free Wert.
                                string comboBoxOption = Common.Core.oDev.FldArtOp_FindDsnByName(
                                            mappingField.DestinationDSN, theValue);
                                if (mappingField.AddOption == true && comboBoxOption == string.Empty)
                                {
                                    comboBoxOption = Common.Core.oDev.FldArtOp_Create(
                                        theValue, mappingField.DestinationDSN,
                                        this.GetNextOptionWert(mappingField.DestinationDSN).ToString(), "");
                                }
                                if (comboBoxOption != string.Empty)
                                {
                                    setting = false;
                                    // Any DestTable other than "OBJ" is treated as an activity
                                    // here.
                                    if (this._importSettings.DestTable == "OBJ")
                                    {
                                        Common.Core.oDev.OBJ_Detail_SetOptionDSN(this._currentDSN, mappingField.DestinationDSN,
                                                                                    comboBoxOption, "");
                                        Common.Core.oDev.OBJ_Detail_Set(this._currentDSN, mappingField.DestinationDSN,
                                                                           theValue, "", "");
                                    }
                                    else
                                    {
                                        Common.Core.oDev.AKT_Detail_SetOptionDSN(this._currentDSN, mappingField.DestinationDSN,
                                                                                    comboBoxOption, "");
                                        Common.Core.oDev.AKT_Detail_Set(this._currentDSN, mappingField.DestinationDSN, theValue,
                                                                           "", "");
                                    }
                                }
                            }

                            // Address and option handling are separate checks, so a mapping marked
                            // as both runs both.
                            if (mappingField.IsAddress)
                            {
                                // The cell is taken as an e-mail address, and the link is set only
                                // when exactly one address has it.
                                string sql =
                                    "select dsn, idx_firma, idx_name, ort from ad where email = '" + theValue.Replace("'", "''") + "'";
                                ADODB.Recordset theAD = Common.Core.oDevBase.FF_GetRecordset(sql);
                                if (theAD.RecordCount == 1)
                                {
                                    // Caption is "name firm place" joined by spaces, e.g. "Meier
                                    // Muster Bern".
                                    string ADCaption = theAD.Fields["idx_name"].Value.ToString() + " " +
                                                       theAD.Fields["idx_firma"].Value.ToString() + " " +
                                                       theAD.Fields["ort"].Value.ToString();

                                    if (this._importSettings.DestTable == "OBJ")
                                    {
                                        Common.Core.oDev.OBJ_Detail_Set(this._currentDSN, mappingField.DestinationDSN,
                                                                           ADCaption, "", theAD.Fields["DSN"].Value.ToString());
                                    }

                                    if (this._importSettings.DestTable == "AKT")
                                    {
                                        Common.Core.oDev.AKT_Detail_Set(this._currentDSN, mappingField.DestinationDSN,
                                                                           ADCaption, "", theAD.Fields["DSN"].Value.ToString());
                                    }
                                    theValue = ADCaption;
                                    setting = false;
                                }
                            }

                            if (mappingField.IsNumber == true)
                            {
                                try
                                {
                                    theValue = System.Convert.ToDouble(theValue).ToString(mappingField.Format);
                                }
                                catch
                                {
                                    // An unparseable number is dropped rather than stored as an
                                    // empty value.
                                    theValue = "";
                                    setting = false;
                                }
                            }

                            if (mappingField.IsCurrency == true)
                            {
                                try
                                {
                                    theValue = System.Convert.ToDouble(theValue).ToString(mappingField.Format);
                                }
                                catch
                                {
                                    theValue = "";
                                    setting = false;
                                }
                            }

                            if (mappingField.IsDate == true)
                            {
                                try
                                {
                                    if (mappingField.Format == string.Empty)
                                    {
                                        // Without a Format the date is stored as the current
                                        // culture's short date.
                                        theValue = System.Convert.ToDateTime(theValue).ToShortDateString();
                                    }
                                    else
                                    {
                                        theValue = Convert.ToDateTime(theValue).ToString(mappingField.Format);
                                    }
                                }
                                catch
                                {
                                    theValue = "";
                                    setting = false;
                                }
                            }

                            if (setting)
                            {
                                detail.Name = mappingField.Destination;
                                // Removes \x0002 characters and then maps the text through code
                                // page 1252 with clearChars.
                                detail.Value = clearChars(theValue.Replace("\x0002", ""));
                                StatusLog("Detail: '" + detail.Name + "' mit dem Inhalt: '" + detail.Value +
                                          "' wird gesetzt.");
                                arrReturn.Add(detail);
                            }

                            // Notifies through the information activity when the mapping asks for
                            // it.
                            if (mappingField.InformationToUser == true)
                            {
                                this.InformationToUser(row[_importSettings.ExcelIdentCol].ToString(),
                                                       detail.Name, detail.Value);
                            }
                        }
                    }
                }
                catch (Exception exa)
                {
                    // A failure in one mapping field is shown in a message box and the loop
                    // continues with the next field.
                    MessageBox.Show(exa.Message);
                }
            }

            // Without key fields the identifier is always added as a detail under FFIdentCol,
            // trimmed.
            if (_importSettings.PrimaryKeyFields.Count == 0)
            {
                BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail ffRef = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
                arrReturn.Add(ffRef);
                ffRef.Name = _importSettings.FFIdentCol;
                ffRef.Value = row[_importSettings.ExcelIdentCol].ToString().Trim();
            }

            // With IdStichwort the identifier is also added as a Stichwort detail.
            if (_importSettings.IdStichwort == true)
            {
                BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail ffRef = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
                arrReturn.Add(ffRef);
                ffRef.Name = "Stichwort";
                ffRef.Value = row[_importSettings.ExcelIdentCol].ToString().Trim();
            }

            return arrReturn;
        }

        /// <summary>
        ///     Ersetzt Zeichen, die in der Codepage 1252 nicht darstellbar sind.
        /// </summary>
        /// <param name="text">Der zu ersetzende Text</param>
        /// <returns>Den ersetzten Text</returns>
        public string clearChars(string text)
        {
            // Round-trips the text through Windows-1252: characters that code page cannot hold are
            // replaced by the encoding's fallback during Encoding.Convert, and the bytes are
            // decoded back, so the result contains only characters representable in 1252.
            byte[] srcArr = Encoding.Unicode.GetBytes(text);
            byte[] wResArr = Encoding.Convert(Encoding.Unicode, Encoding.GetEncoding(1252), srcArr);

            char[] result = new char[Encoding.GetEncoding(1252).GetCharCount(wResArr, 0, wResArr.Length)];
            Encoding.GetEncoding(1252).GetChars(wResArr, 0, wResArr.Length, result, 0);
            string resText = new string(result);

            return resText;
        }

        #endregion

        #region setzt die INFORMATIONTOUSER

        /// <summary>
        ///     Setzt die Informationstouser
        /// </summary>
        /// <param name="masterDbId"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        private void InformationToUser(string masterDbId, string fieldName, string fieldValue)
        {
            string sql;
            string sInformation = string.Empty;
            string infoText = string.Empty;

            // Header for the note of a newly created information activity; it is not used when the
            // activity already exists.
            infoText = "BelteRel-ID:\tFeldname:\tNeuer Wert\r\n-----------------------------------------------------------------";

            // The activity is found by its subject, which contains this instance's start time, so
            // all calls of one run share one activity.
            sql =
                "select * from akt where subject = 'Importinformation vom: " +
                this._initDate.ToString() + "'";
            ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);
            if (rs.RecordCount == 1)
            {
                sInformation = rs.Fields["DSN"].Value.ToString();
            }

            // Created from the InfoAKTDSN template when none exists yet, then re-read so its Notiz
            // field can be appended to.
            if (rs.RecordCount == 0)
            {
                sInformation = Common.Core.oDev.AKT_Create(this._importSettings.InfoAKTDSN,
                                                      "Importinformation vom: " + this._initDate.ToString(),
                                                      infoText, false, System.DateTime.Now, System.DateTime.Now,
                                                      System.DateTime.Now, System.DateTime.Now, "", "", "", "", "", "", "",
                                                      "", "", "", "", "");
                rs = Common.Core.oDev.AKT_FindByDSN(sInformation);
            }

            // Appends one tab-separated line, e.g. "\r\n4711\tPreis\t250000".
            rs.Fields["Notiz"].Value = rs.Fields["Notiz"].Value + "\r\n" + masterDbId +
                                       "\t" + fieldName + "\t" + fieldValue;
            Common.Core.oDevBase.FF_UpdateRecordset(rs);

            // Adds the current user's characteristic to the activity on every call.
            Common.Core.oDev.AKT_Merkmal_Add(rs.Fields["DSN"].Value.ToString(),
                                        Common.Core.oDev.MKM_FindDSN("Benutzer = '" + Common.Core.CurrentUserLoginName + "'", ""));
        }

        #endregion

        #region Optionen hinzufügen

        /// <summary>
        ///     Holt den nächsten zu vergebenden Feldartoptionswert.
        /// </summary>
        /// <param name="fldDsn"></param>
        /// <returns></returns>
        private int GetNextOptionWert(string fldDsn)
        {
            // Reads only the row with the highest Wert of the field's options.
            string sql = "select Top 1 * from fldartop where fldart_dsn = '" + fldDsn + "' order by Wert desc";
            ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);
            // The next value is at least 10000: a highest Wert of "10005" gives 10006, "500" gives
            // 10000.
            int theValue = 10000;
            if (rs.EOF == false)
            {
                do
                {
                    int thisInt = 0;
                    try
                    {
                        // Parsed as a 16-bit integer; text that does not parse or exceeds 32767
                        // leaves 0, which yields 10000.
                        thisInt = System.Convert.ToInt16(rs.Fields["Wert"].Value.ToString().Trim());
                    }
                    catch (Exception)
                    {
                    }
                    if (thisInt >= theValue)
                    {
                        theValue = thisInt + 1;
                    }
                    rs.MoveNext();
                } while (rs.EOF == false);
            }
            return theValue;
        }

        #endregion

        #region Titelzusammensetztung

        /// <summary>
        ///     Titelzusammensetzung nach den Settings
        /// </summary>
        /// <param name="row"></param>
        /// <param name="sourceTable"></param>
        /// <returns></returns>
        private string GetTitleFromSetting(DataRow row, string sourceTable)
        {
            // Builds the title from the configured title fields in order, joining them with spaces
            // and trimming the result.
            string subject = string.Empty;
            if (_importSettings.TitleFields.Count != 0)
            {
                int i = -1;
                ArrayList alRef = new ArrayList();
                foreach (TitleField titleField in _importSettings.TitleFields)
                {
                    i++;
                    alRef.Add(string.Empty);
                    // Takes the row value of the mapping whose destination is the title field;
                    // when several mappings target it, the last one with an existing column wins.
                    foreach (MappingField mapField in _importSettings.MappingFields)
                    {
                        if (mapField.DestinationDSN == titleField.FieldDSN && row.Table.Columns.Contains(mapField.Source))
                        {
                            alRef[i] = row[mapField.Source].ToString();
                        }
                    }
                    // When the row gives nothing, the stored detail of the current record is used,
                    // e.g. for OBJ it queries OBJdet joined on OBJdet.OBJ_dsn.
                    if (alRef[i].ToString() == string.Empty)
                    {
                        string sql = "select " + sourceTable + "det.eingabe from " + sourceTable + " inner join " + sourceTable +
                                     "det on " + sourceTable + ".dsn = " + sourceTable + "det." + sourceTable + "_dsn where " +
                                     sourceTable + "det.Fldart_dsn = '" + titleField.FieldDSN + "' AND " + sourceTable +
                                     ".dsn = '" + this._currentDSN + "'";
                        ADODB.Recordset rs = Common.Core.oDevBase.FF_GetRecordset(sql);
                        if (rs.RecordCount > 0)
                        {
                            alRef[i] = rs.Fields["EINGABE"].Value.ToString();
                        }
                    }
                }
                // Empty parts keep their place, so parts "A", "" and "C" give " A  C" and, after
                // Trim, "A  C" with two inner spaces.
                foreach (string par in alRef)
                {
                    subject += " " + par;
                }
            }
            return subject.Trim();
        }

        #endregion
        #endregion

        #region ### Excel-Meldungen ###

        /// <summary>
        ///     Holt die Feldnamen der Excel_Tabelle
        /// </summary>
        /// <param name="excelFilePath"></param>
        /// <param name="excelTable"></param>
        /// <returns></returns>
        public string[] GetExcelColumns(string excelFilePath, string excelTable)
        {
            // Loads the whole sheet only to read its column names, in the sheet's column order.
            System.Data.DataTable dt = Connectivity.GetDataTableFromExcelSheet(excelFilePath, excelTable);
            string[] sRef = new string[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                sRef[i] = dt.Columns[i].ColumnName;
            }
            return sRef;
        }

        public void GetExcelSheet(string excelFileName)
        {
            // Shows the sheet chooser modally; mainForm_Load then reads the chosen sheet from
            // ExcelCols.excelTable.
            string[] sRef = GetExcelSheetNames(excelFileName);
            System.Windows.Forms.Form exs = new ExcelSheets(sRef);
            exs.ShowDialog();
        }

        /// <summary>
        ///     Holt die Tabellennamen
        /// </summary>
        /// <param name="excelFile"></param>
        /// <returns></returns>
        private string[] GetExcelSheetNames(string excelFile)
        {
            System.Data.OleDb.OleDbConnection objConn = null;
            System.Data.DataTable dt = null;
            try
            {
                // Connection String.
                String connString =
                    "Provider=Microsoft.Jet.OLEDB.4.0;" +
                    "Data Source=" + excelFile + ";" +
                    "Extended Properties=Excel 8.0;";

                // Create connection object by using the preceding connection string.
                objConn = new System.Data.OleDb.OleDbConnection(connString);

                // Open connection with the database.


                objConn.Open();

                // Get the data table containg the schema.

                dt = objConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);

                // Any failure, as well as a missing schema table, returns null instead of
                // throwing.
                if (dt == null)
                {
                    return null;
                }

                String[] excelSheets = new String[dt.Rows.Count];
                int i = 0;

                // Add the sheet name to the string array.

                foreach (DataRow row in dt.Rows)
                {
                    // Each TABLE_NAME from the table schema is returned in schema order.
                    excelSheets[i] = row["TABLE_NAME"].ToString();
                    i++;
                }

                return excelSheets;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Clean up.
                if (objConn != null)
                {
                    // The connection and schema table are released on every path, including the
                    // early returns.
                    objConn.Close();
                    objConn.Dispose();
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }

        /// PUBLIC METODEN

        /// <summary>
        ///     Gibt die Path der Standardkonfigurationsdatei zurück.
        /// </summary>
        /// <returns></returns>
        public string GetDefaultConfigFilePath()
        {
            // Shared default configuration; mainForm_Load copies it to the per-user file before
            // loading it.
            return Common.Core.GetPath("\\Import\\ImportDefaultConfig.xml");
        }

        /// <summary>
        ///     Gibt die Path der Temporären Konfigurationsdatei zurück.
        /// </summary>
        /// <returns></returns>
        public string GetTempConfigFilePath()
        {
            return Common.Core.GetPath("\\Import\\" +
                   Common.Core.oFF.CurrentUserRS().Fields["login_name"].Value.
                       ToString() + "_importConfig.xml");
        }

        /// <summary>
        ///     Prüft ob die die Excelspalte vorhanden ist.
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public bool ExcelColExists(string col)
        {
            // Depends on _SourceTable having been loaded through InitSetting.
            return _SourceTable.Columns.Contains(col);
        }

        #region S E C U R I T Y

        /// <summary>
        ///     Gibt die Anmeldedaten für die Datenbank
        /// </summary>
        /// <param name="a"></param>
        /// <param name="maschnr"></param>
        /// <returns></returns>
        private string chiffre(string a, Int32 maschnr)
        {
            // Returns the transformed text used by the StartImport retry, or an empty string when
            // the input is rejected.
            string result = default(string);
            Int32 i = default(Int32);
            Int32 k = default(Int32);
            Int32 s = default(Int32);
            Int32 ab = default(Int32);
            string sByte = "CYß2S7ÖFK49M-61EBÜ5XWUL3HORIDJ8TZ0NPQVAÄG";
            string sZeich = "LA3ÖKSJ57DH2ßF9*GQÄP%W84+EURZT6MNBÜYVCX?!";

            // The shift offset is maschnr modulo the length of sZeich, made non-negative.
            i = Convert.ToInt32(Math.Abs(maschnr % sZeich.Length));

            result = "";
            k = 0;

            // Input shorter than two characters is rejected.
            if (a.Length < 2)
            {
                return "";
            }

            // Every character except the last is mapped: its position in sZeich, minus its 1-based
            // index and the shift, is wrapped into 1..Length by adding the length, and that
            // position in sByte gives the output character. A running sum k adds each character's
            // code plus three times its index; Convert.ToByte throws for characters above code
            // 255.
            for (s = 1; s <= a.Length - 1; s++)
            {
                k = k + Convert.ToByte(a[s - 1]) + (3 * s);

                ab = sZeich.IndexOf(a[s - 1]) - s - i;
                while (ab <= 0)
                {
                    ab = ab + sZeich.Length;
                }

                result = result + sByte[ab - 1];
            }

            // The sum reduced modulo the table length selects a position in sByte that the input's
            // last character must match; otherwise the result is discarded.
            k = k % sZeich.Length + 1;

            if (a[a.Length - 1] != sByte[k - 1])
            {
                return "";
            }

            return result;
        }

        #endregion

        #endregion

        #region #### Progressbar ####

        /// <summary>
        ///     Initialisiert die MainFormProgressbar
        /// </summary>
        public void ProgressBarInit(Int32 max)
        {
            // Every progress target gets the maximum: the event, the main form bar when
            // interactive, and a new Progress window when enabled.
            StatusLog("Initialisiere Progressbar: " + max.ToString());
            if (Event_ProgressbarInit != null)
            {
                Event_ProgressbarInit(max);
            }

            if (_interactive == true)
            {
                _mainForm.pBar.Value = 0;
                _mainForm.pBar.Maximum = max;
                _mainForm.pBar.Refresh();
            }

            // A new Progress window is created on every initialisation; its title depends on
            // DestTable, so _importSettings must be set.
            if (_showProgressFrm == true)
            {
                _progressFrm = new Progress();
                _progressFrm.Caption = "Import Prozess";
                if (_importSettings.DestTable == "OBJ")
                {
                    _progressFrm.Title1 = "Objekte Import ...";
                }
                else if (_importSettings.DestTable == "AKT")
                {
                    _progressFrm.Title1 = "Aktivitäten Import ...";
                }

                _progressFrm.VisibleProgress1 = true;
                _progressFrm.VisibleTitle1 = true;
                _progressFrm.Progress1Minimum = 0;
                _progressFrm.Progress1Maximum = max;
                _progressFrm.Progress1Value = 0;
                _progressFrm.Show();
            }
        }

        /// <summary>
        ///     Werte die MainFormProgressbar
        /// </summary>
        public void ProgressBarSetValue(Int32 i)
        {
            // The Progress window is updated only if ProgressBarInit created it earlier in this
            // run.
            if (Event_ProgressbarValueChanged != null)
            {
                Event_ProgressbarValueChanged(i);
            }

            if (_interactive == true)
            {
                _mainForm.pBar.Value = i;
                _mainForm.pBar.Refresh();
            }

            if (_showProgressFrm == true)
            {
                _progressFrm.Progress1Value = i;
            }
        }

        /// <summary>
        ///     Setzt die MainFormProgressbar wieder auf StandardWerte zurück
        /// </summary>
        public void ProgressBarDone()
        {
            // Resets all targets to zero and hides the Progress window instead of disposing it.
            StatusLog("Progressbar wird zurückgesetzt.");
            if (Event_ProgressbarDone != null)
            {
                Event_ProgressbarDone();
            }

            if (_interactive == true)
            {
                _mainForm.pBar.Value = 0;
                _mainForm.pBar.Maximum = 0;
                _mainForm.pBar.Refresh();
            }

            if (_showProgressFrm == true)
            {
                _progressFrm.Progress1Value = 0;
                _progressFrm.Progress1Maximum = 0;
                _progressFrm.Hide();
            }
        }

        #endregion

        #region #### Messagebox ####

        /// <summary>
        ///     Initialisiert die MainFormMessagebox
        /// </summary>
        /// <param name="msg"></param>
        private void LogMessage(string msg)
        {
            // Messages go to the status log first, then to subscribers, then to the main form's
            // info text.
            StatusLog(msg);
            if (Event_MessageSend != null)
            {
                Event_MessageSend(msg);
            }

            if (_interactive == true)
            {
                _mainForm.infoText.Text = msg;
                _mainForm.infoText.Refresh();
            }
        }

        #endregion

        #region #### StatusLogging ####

        /// <summary>
        ///     Gibt eine Statusmeldung über das Ereignis weiter
        /// </summary>
        /// <param name="msg"></param>
        private void StatusLog(string msg)
        {
            // Without settings or with UseStatusLog off, lines are dropped; otherwise the only
            // output is the Event_StatusLog event.
            if (this._importSettings == null || this._importSettings.UseStatusLog == false)
            {
                return;
            }

            if (Event_StatusLog != null)
            {
                Event_StatusLog(msg);
            }
        }

        #endregion

        #region #### Sonstiges ####

        /// <summary>
        /// Close the Form
        /// </summary>
        private void CloseForm()
        {
            // Only interactive controllers own a form to close.
            if (_interactive == true)
            {
                _mainForm.Close();
            }
        }

        /// <summary>
        /// Reloads the form.
        /// </summary>
        public void RefreshForm()
        {

            // Subscribers are notified first, then the form repaints when interactive.
            if (Event_RefreshForm != null)
            {
                Event_RefreshForm();
            }

            if (_interactive == true)
            {
                _mainForm.Refresh();
            }
        }

        /// <summary>
        ///     Prüft ob die Konfiguration korrekt ausgetüllt wurde.
        /// </summary>
        public void CheckConfigInfos()
        {
            // Updates labels of the main form, so it works only for interactive controllers and
            // needs _SourceTable loaded for the column check below.
            if (_interactive == false)
            {
                throw new Exception("This function is allowed to be used with Interactive = true.");
            }

            // Starts as valid; each missing item below turns its label red and clears the flag.
            this._configIsOK = true;

            if (this._importSettings.ExcelFile.ToString() != string.Empty)
            {
                this._mainForm.excelFile.Text = "Exceldatei: " + this._importSettings.ExcelFile;
                this._mainForm.excelFile.Appearance.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                this._configIsOK = false;
                this._mainForm.excelFile.Text = "Exceldatei: Nicht eingetragen!";
                this._mainForm.excelFile.Appearance.ForeColor = System.Drawing.Color.Red;
            }

            if (this._importSettings.ExcelSheet.ToString() != string.Empty)
            {
                this._mainForm.excelSheet.Text = "Exceltabelle: " + this._importSettings.ExcelSheet;
                this._mainForm.excelSheet.Appearance.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                this._configIsOK = false;
                this._mainForm.excelSheet.Text = "Exceltabelle: Nicht eingetragen!";
                this._mainForm.excelSheet.Appearance.ForeColor = System.Drawing.Color.Red;
            }

            if (this._importSettings.MappingFields.Count > 0)
            {
                this._mainForm.mappingSet.Text = "Mapping: " + this._importSettings.MappingFields.Count.ToString() + " Felder";
                this._mainForm.mappingSet.Appearance.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                this._configIsOK = false;
                this._mainForm.mappingSet.Text = "Mapping: Keine Felder!";
                this._mainForm.mappingSet.Appearance.ForeColor = System.Drawing.Color.Red;
            }

            // Either a key-field list or a single identification field satisfies this check; the
            // list takes precedence in the label.
            if (this._importSettings.PrimaryKeyFields.Count > 0)
            {
                this._mainForm.identCol.Text = "FF ID Feld: Liste mit " + this._importSettings.PrimaryKeyFields.Count.ToString() + " Einträgen";
                this._mainForm.identCol.Appearance.ForeColor = System.Drawing.Color.Black;
            }
            else if (this._importSettings.FFIdentColDSN.ToString() != string.Empty)
            {
                this._mainForm.identCol.Text = "FF ID Feld: " + this._importSettings.FFIdentCol;
                this._mainForm.identCol.Appearance.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                this._configIsOK = false;
                this._mainForm.identCol.Text = "FF ID Feld: Nicht eingetragen!";
                this._mainForm.identCol.Appearance.ForeColor = System.Drawing.Color.Red;
            }

            if (this._importSettings.DestTable.ToString() != string.Empty)
            {
                this._mainForm.table.Text = "Tabelle: " + this._importSettings.DestTable;
                this._mainForm.table.Appearance.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                this._configIsOK = false;
                this._mainForm.table.Text = "Tabelle: Nicht eingetragen!";
                this._mainForm.table.Appearance.ForeColor = System.Drawing.Color.Red;
            }

            // Shows each mapping as a source/target pair in the grid.
            System.Collections.Generic.List<ExcelBelteRelField> belteRelFieldList = new System.Collections.Generic.List<ExcelBelteRelField>();
            foreach(MappingField m in this._importSettings.MappingFields)
            {
                belteRelFieldList.Add(new ExcelBelteRelField(m.Source, m.Destination));
            }
            this._mainForm.fieldMapping.DataSource = belteRelFieldList;
            // Mapping rows whose Excel column does not exist in the source table are shown white
            // on red.
            foreach (UltraGridRow row in this._mainForm.fieldMapping.Rows)
            {
                row.Appearance.BackColor = System.Drawing.Color.White;
                row.Appearance.ForeColor = System.Drawing.Color.Black;
                if (!ExcelColExists(row.Cells["Excel"].Value.ToString()))
                {
                    row.Appearance.ForeColor = System.Drawing.Color.White;
                    row.Appearance.BackColor = System.Drawing.Color.FromArgb(198, 30, 20);
                }
            }

            System.Collections.Generic.List<BelteRelTitleField> titleFieldList = new System.Collections.Generic.List<BelteRelTitleField>();
            foreach (TitleField t in this._importSettings.TitleFields)
            {
                titleFieldList.Add(new BelteRelTitleField(t.Field));
            }
            this._mainForm.titleMapping.DataSource = titleFieldList;
        }

        /// <summary>
        /// Initializes the StatusLogger
        /// </summary>
        /// <param name="statusLogPath">The path of the LogPath</param>
        public void InitStatusLogger(string statusLogPath)
        {
            // With status logging off, nothing is validated or created and only a message is
            // shown.
            if (this._importSettings.UseStatusLog == false)
            {
                LogMessage("StatusLog ist deaktiviert.");
                return;
            }

            if (string.IsNullOrEmpty(statusLogPath) == true)
            {
                throw new System.NullReferenceException("The value of the statusLogPath is empty.");
            }

            // Only the root of the path is tested, e.g. "C:\logs\import.log" checks "C:\".
            string directoryRoot = System.IO.Directory.GetDirectoryRoot(statusLogPath);
            if (System.IO.Directory.Exists(directoryRoot) == false)
            {
                throw new System.IO.DirectoryNotFoundException("The directory:\r\n" + directoryRoot + "\r\ndoes not exist.");
            }

            this._statusLogPath = statusLogPath;
            this.StatusLogger = new LogFile(this._statusLogPath);
        }

        #region EVENTS for the Buttons of the main form

        /// <summary>
        ///     Zeigt die Konfigurationsbearbeitungsform
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void config_Click(object sender, EventArgs e)
        {
            // The settings are edited in place and the labels and grids are refreshed afterwards.
            this._importSettings.Edit();
            this.CheckConfigInfos();
        }

        /// <summary>
        ///     Beendet die Hauptform
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exit_Click(object sender, EventArgs e)
        {
            // Subscribers are notified before the form closes.
            if (Event_CloseClick != null)
            {
                Event_CloseClick();
            }
            this.CloseForm();
        }

        /// <summary>
        ///     Lädt eine Konfigurationsdatei
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loadConfig_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // A name that does not exist yet may be entered; a chosen name without ".xml" gets it
            // appended, e.g. "C:\cfg\mine" becomes "C:\cfg\mine.xml", and a cancelled dialog
            // leaves an empty name and loads nothing.
            dlg.CheckFileExists = false;
            dlg.CheckPathExists = true;
            dlg.AddExtension = false;
            dlg.Filter = "XML Dateien (*.xml)|*.xml";
            dlg.ShowDialog();

            this._importSettings.Name = "Datenimport";
            this._importSettings.XmlFile = dlg.FileName;
            if (this._importSettings.XmlFile != string.Empty &&
                (this._importSettings.XmlFile.Length < 4 ||
                 this._importSettings.XmlFile.Substring(this._importSettings.XmlFile.Length - 4).ToUpper() != ".XML"))
            {
                this._importSettings.XmlFile = this._importSettings.XmlFile + ".xml";
            }
            if (this._importSettings.XmlFile != string.Empty)
            {
                // The loaded settings replace the current object; the workbook and sheet chosen at
                // start-up are put back, and InitSetting reloads the sheet.
                this._importSettings = this._importSettings.Load() as ImportSettings;
                this._importSettings.ExcelFile = this._excelFile;
                this._importSettings.ExcelSheet = this._excelSheet;
                this.InitSetting(ref this._importSettings);
            }
            this.CheckConfigInfos();
        }

        /// <summary>
        ///     Startet den Importvorgang
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void start_Click(object sender, EventArgs e)
        {
            this._mainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // The import starts only when CheckConfigInfos found a complete configuration.
            if (_configIsOK == true)
            {
                try
                {
                    // Only DirectoryNotFoundException is handled here, with a message and an early
                    // return.
                    this.InitStatusLogger(this.StatusLogPath);
                }
                catch (System.IO.DirectoryNotFoundException)
                {
                    MessageBox.Show("Ordner für die StatusLogDatei nicht vorhanden.");
                    return;
                }
                // When the identification column is missing from the sheet, nothing is imported
                // and no message is shown.
                if (this.ExcelColExists(this._importSettings.ExcelIdentCol) == true)
                {
                    // Main only fills the model and writes the checked records; the
                    // Event_DataEditingFinished subscribers run next, then the form closes.
                    this.Main();
                    if (Event_DataEditingFinished != null)
                    {
                        Event_DataEditingFinished();
                    }

                    this.CloseForm();
                }
            }
            else
            {
                MessageBox.Show(
                    "Die Eingaben der Konfigurationsdatei sind nicht vollständig.", "Datenimport",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            this._mainForm.Cursor = System.Windows.Forms.Cursors.Default;
        }

        #endregion

        #region EVENTS of the main form

        /// <summary>
        /// mainform_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mainForm_Load(object sender, EventArgs e)
        {
            this._mainForm.toolAndVersion.Text = "BelteRel-Datenimport\r\nVersion: " + Application.ProductVersion;

            // The import starts by choosing an .xls workbook; cancelling closes the form.
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.AddExtension = false;
            dlg.Filter = "Excel Dateien (*.xls)|*.xls";
            dlg.Multiselect = false;
            dlg.ShowDialog();
            if (dlg.FileName != String.Empty)
            {
                this._excelFile = dlg.FileName;
                this.GetExcelSheet(dlg.FileName);
                if (ExcelCols.excelTable != string.Empty)
                {
                    // New settings are built from the sheet's column names; when the shared
                    // default configuration exists, it is copied over the per-user file and loaded
                    // from there, so the shared file is never the settings' XmlFile.
                    _importSettings = new ImportSettings(GetExcelColumns(dlg.FileName, ExcelCols.excelTable));
                    // Standardkonfiguration als Benutzerkopie laden, falls vorhanden.
                    string defaultPath = this.GetDefaultConfigFilePath();
                    if (File.Exists(defaultPath) == true)
                    {
                        string newPath = GetTempConfigFilePath();
                        File.Copy(defaultPath, newPath, true);
                        _importSettings.XmlFile = newPath;
                        this._importSettings = this._importSettings.Load() as ImportSettings;
                    }
                    // Sheet and workbook are set after loading so the user's choice overrides
                    // values from the configuration file.
                    this._importSettings.ExcelSheet = ExcelCols.excelTable;
                    this._excelSheet = this._importSettings.ExcelSheet;
                    this._importSettings.ExcelFile = dlg.FileName;
                    this.InitSetting(ref this._importSettings);
                    this.CheckConfigInfos();
                    if (Event_MainFormLoaded != null)
                    {
                        Event_MainFormLoaded();
                    }
                }
                else
                {
                    // No sheet chosen closes the form without creating settings.
                    _mainForm.Close();
                }
            }
            else
            {
                _mainForm.Close();
            }
        }

        private void fieldMapping_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Widths are applied only once the grid has a band.
            if (this._mainForm.fieldMapping.DisplayLayout.Bands.Count > 0)
            {
                this._mainForm.fieldMapping.DisplayLayout.Bands[0].Columns["Excel"].Width = 190;
                this._mainForm.fieldMapping.DisplayLayout.Bands[0].Columns["BelteRel"].Width = 190;
            }
        }

        private void titleMapping_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Same guard as for the field mapping grid.
            if (this._mainForm.titleMapping.DisplayLayout.Bands.Count > 0)
            {
                this._mainForm.titleMapping.DisplayLayout.Bands[0].Columns["BelteRel"].Width = 115;
            }
        }

        #endregion

        #endregion
    }
}

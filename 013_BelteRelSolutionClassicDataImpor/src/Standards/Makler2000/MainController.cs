/*
 * Imports data from a source database, reached through an SQL or an Access connection, into the
 * target system. Init opens the source connection first and, only if that works, loads the lookup
 * lists: address features, activity types, input helps, estate types, detail criteria, users and,
 * if enabled, geographic areas. These go into static Source* classes and Config mappings, and Init
 * then creates the shared import Controller. Import must follow a successful Init: it lets the
 * user rebuild ID mapping tables, runs each importer enabled in Config in a fixed order, and calls
 * StartImport once at the end. Every status message goes to a log file and to subscribers, and the
 * importers' progress and refresh events are passed on through this class's own events.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ADODB;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Database;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.Standards.Makler2000;
using BelteRel.Solution.Classic.Library;

using Infragistics.Win.UltraWinGrid;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Holds the source connection, the Config and the ConfigCurrentItems that every importer
    /// receives; callers subscribe to the events, then call Init and afterwards Import.
    /// </summary>
    public class MainController
    {
        #region Definitionen
        /// <summary>
        /// Receives every message passed to Raise_ImportClass_SetInformationMessage, whether or not
        /// a UI subscriber is attached.
        /// </summary>
        private LogFile _log;
        /// <summary>
        /// Assigned only in Init after the source connection initialised; Import hands it to every
        /// importer and calls StartImport on it at the end.
        /// </summary>
        private Controller _importController;
        /// <summary>
        /// Assigned only in the Access branch of InitSourceDBConnection.
        /// </summary>
        private Access _accessCon;
        /// <summary>
        /// Assigned only in the SQL branch of InitSourceDBConnection; the default branch returns it
        /// as it currently stands.
        /// </summary>
        private SQL _sqlCon;
        /// <summary>
        /// The source connection behind every query and every importer; after a failed Init it is a
        /// bare BaseConnection whose init state is false, which makes Import stop early.
        /// </summary>
        private BaseConnection _con;
        /// <summary>
        /// Supplies the connection settings, the flags checked in InitConfigurations and Import,
        /// and the mapping tables filled while loading lookups.
        /// </summary>
        private Config _cfg;
        /// <summary>
        /// Shared with each importer; InitItemMappings sets the table code and the progress hook on
        /// five of its collections.
        /// </summary>
        private ConfigCurrentItems _confCurrentItems;
        #endregion Definitionen

        #region Delegates

        /// <summary>
        /// Raised by InitItemMappings and passed on from each importer; subscribers receive the
        /// maximum count and the step length.
        /// </summary>
        public event ProgressBarInit ProgressBarInit;
        public event ProgressBarValueAdd ProgressBarValueAdd;
        public event ProgressBarDispose ProgressBarDispose;
        /// <summary>
        /// Receives each status line prefixed with the same timestamp that is written to the log
        /// file.
        /// </summary>
        public event SetInformationMessage SetInformationMessage;
        /// <summary>
        /// Never raised by this class on its own; it only passes on the importers' RefreshForm
        /// events.
        /// </summary>
        public event RefreshForm RefreshForm;

        #endregion

        #region Konstruktor
        /// <summary>
        /// Stores the configuration objects and creates the log file object at toolPath plus
        /// "\LogFile.txt"; no connection is opened here, so Init has to run before Import.
        /// </summary>
        public MainController(Config config, ConfigCurrentItems cfgCurrentItems, string toolPath)
        {
            this.Cfg = config;
            this.ConfCurrentItems = cfgCurrentItems;
            _log = new LogFile(toolPath + @"\LogFile.txt", 5 * 1024, 5);
        }
        #endregion Konstruktor

        #region Properties
        public Controller ImportController
        {
            get { return this._importController; }
            set { this._importController = value; }
        }
        public Access AccessCon
        {
            get { return this._accessCon; }
            set { this._accessCon = value; }
        }
        public SQL SqlCon
        {
            get { return this._sqlCon; }
            set { this._sqlCon = value; }
        }
        public BaseConnection Con
        {
            get { return this._con; }
            set { this._con = value; }
        }
        public Config Cfg
        {
            get { return this._cfg; }
            set { this._cfg = value; }
        }
        public ConfigCurrentItems ConfCurrentItems
        {
            get { return this._confCurrentItems; }
            set { this._confCurrentItems = value; }
        }
        #endregion Properties

        #region Methoden
        /// <summary>
        /// Opens the source database and, only if that worked, loads the lookup configurations and
        /// creates the import controller; a connection exception is caught and turned into a false
        /// init state instead of reaching the caller.
        /// </summary>
        public void Init()
        {
            this.Raise_ImportClass_SetInformationMessage("Starte initialisierung der Laglerdatenbank.");
            try
            {
                // InitSourceDBConnection rethrows connection errors, so a failure jumps straight
                // to the catch below and SetInitState(true) is skipped.
                this.Con = this.InitSourceDBConnection();
                this.Con.SetInitState(true);
            }
            catch
            {
                // Keeps Con non-null so Import can read its init state and stop with a message;
                // the catch is also reached when the returned connection is null, because the
                // SetInitState call above then throws.
                this.Con = new BaseConnection();
                this.Con.SetInitState(false);
            }
            if (this.Con.GetInitState() == true)
            {
                this.Raise_ImportClass_SetInformationMessage("Initialisierung der Laglerdatenbank erfolgreich.");

                this.Raise_ImportClass_SetInformationMessage("Initialisiere Konfigurationen.");
                // Needs the open Con, since every lookup list is read through it.
                this.InitConfigurations();
                this.Raise_ImportClass_SetInformationMessage("Initialisierung der Konfigurationen abgeschlossen.");

                // Created only on success, so after a failed connection ImportController keeps its
                // previous value and Import never reaches it because of its init-state check.
                this.ImportController = new Controller(false);
                // Sets the estate folder prefix in the controller's import options before any
                // importer receives the controller.
                this.ImportController.FfImport.ImportOptions.Estate.FolderPrefix = "Kennung";
            }
        }

        /// <summary>
        /// Reads each lookup table of the source and copies it into a static Source* class: an
        /// array of display texts in row order and a dictionary from text to number. Each section
        /// has its own try/catch, so a failing table logs a message and the rest still run. The
        /// array is assigned only after its loop, so after an error it keeps its previous value,
        /// while the dictionary may already hold some rows of the new read.
        /// </summary>
        private void InitConfigurations()
        {
            string sql = string.Empty;
            DataTable dt = null;
            string[] listData = null;
            int i;

            #region Adressmerkmale

            #region Adressart

            // The seven address-feature sections share one pattern: query SADR plus the type,
            // collect InfoText, optionally create a target feature in an Import/ group, and record
            // InfoText to Nr.
            try
            {
                // For "TYP" this gives "Select Nr,InfoText from SADRTYP".
                sql = this.GetSqlByMkmType("TYP");
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (this.Cfg.AutoCreateMkm == true)
                    {
                        // Runs before the dictionary check, so a text repeated in the table
                        // reaches CreateMkm twice; CreateMkm does nothing when the name already
                        // exists.
                        this.CreateMkm("Import/Adresstyp", listData[i]);
                    }

                    // The Source* classes are static and outlive this call, so the check keeps a
                    // second Init, or a text that occurs twice, from adding the same key again;
                    // the first Nr wins. Example: rows (1,"Kunde") and (4,"Kunde") leave "Kunde"
                    // mapped to "1", while the array still lists "Kunde" twice.
                    if (!SourceAdrTyp.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceAdrTyp.FieldTypeIds.Add(listData[i], dt.Rows[i]["Nr"].ToString());
                    }
                }
                // Assigned only after every row was handled, so an error inside the loop leaves
                // the previous array in place.
                SourceAdrTyp.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale AdressTyp:\r\n" + err.Message);
            }

            # endregion
            #region Adressbranche
            try
            {
                // Reads SADRBRANCHE; created features go to the Import/Branche group and the texts
                // fill SourceBranche.
                sql = this.GetSqlByMkmType("BRANCHE");
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (this.Cfg.AutoCreateMkm == true)
                    {
                        this.CreateMkm("Import/Branche", listData[i]);
                    }

                    if (!SourceBranche.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceBranche.FieldTypeIds.Add(listData[i], dt.Rows[i]["Nr"].ToString());
                    }
                }
                SourceBranche.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale AdressTyp:\r\n" + err.Message);
            }

            # endregion
            #region Adressfunktion

            try
            {
                // Reads SADRFUNKTION; created features go to Import/Funktion and the texts fill
                // SourceFunktion.
                sql = this.GetSqlByMkmType("FUNKTION");
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (this.Cfg.AutoCreateMkm == true)
                    {
                        this.CreateMkm("Import/Funktion", listData[i]);
                    }

                    if (!SourceFunktion.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceFunktion.FieldTypeIds.Add(listData[i], dt.Rows[i]["Nr"].ToString());
                    }
                }
                SourceFunktion.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale Funktion:\r\n" + err.Message);
            }
            # endregion
            #region Adressgruppe
            try
            {
                // Reads SADRGRUPPEN; created features go to Import/Gruppe and the texts fill
                // SourceGruppe.
                sql = this.GetSqlByMkmType("GRUPPEN");
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (this.Cfg.AutoCreateMkm == true)
                    {
                        this.CreateMkm("Import/Gruppe", listData[i]);
                    }

                    if (!SourceGruppe.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceGruppe.FieldTypeIds.Add(listData[i], dt.Rows[i]["Nr"].ToString());
                    }
                }
                SourceGruppe.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale Gruppe:\r\n" + err.Message);
            }
            # endregion
            #region KundenKennzeichen
            try
            {
                // Reads SADRKZ; created features go to Import/Kundenkennzeichen and the texts fill
                // SourceKndKz.
                sql = this.GetSqlByMkmType("KZ");
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (this.Cfg.AutoCreateMkm == true)
                    {
                        this.CreateMkm("Import/Kundenkennzeichen", listData[i]);
                    }

                    if (!SourceKndKz.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceKndKz.FieldTypeIds.Add(listData[i], dt.Rows[i]["Nr"].ToString());
                    }
                }
                SourceKndKz.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale Kundenkennzeichen:\r\n" + err.Message);
            }
            # endregion
            #region Quelle

            try
            {
                // Reads SADRQUELLE; created features go to Import/Quelle and the texts fill
                // SourceQuelle.
                sql = this.GetSqlByMkmType("QUELLE");
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (this.Cfg.AutoCreateMkm == true)
                    {
                        this.CreateMkm("Import/Quelle", listData[i]);
                    }

                    if (!SourceQuelle.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceQuelle.FieldTypeIds.Add(listData[i], dt.Rows[i]["Nr"].ToString());
                    }
                }
                SourceQuelle.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale Quelle:\r\n" + err.Message);
            }
            # endregion
            #region Status
            try
            {
                // Reads SADRSTATUS; created features go to Import/Status and the texts fill
                // SourceStatus.
                sql = this.GetSqlByMkmType("STATUS");
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (this.Cfg.AutoCreateMkm == true)
                    {
                        this.CreateMkm("Import/Status", listData[i]);
                    }

                    if (!SourceStatus.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceStatus.FieldTypeIds.Add(listData[i], dt.Rows[i]["Nr"].ToString());
                    }
                }
                SourceStatus.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale Status:\r\n" + err.Message);
            }
            # endregion

            #endregion

            #region Aktivitätenarten
            // Activity types differ from the address features: no target features are created, and
            // every row, a repeated text included, is also passed to Cfg.ActivityTypeMapping.
            try
            {
                sql = "";
                // Lists only activity types that at least one row of aktivitaeten refers to,
                // ordered by number.
                sql += this.GetAktivitätenartenSql();
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (!SourceActivityTypes.ActivityTypeIds.ContainsKey(listData[i]))
                    {
                        // The column is written NR here and Nr in the address sections; DataRow
                        // lookup by column name ignores case, so both reach the same column.
                        SourceActivityTypes.ActivityTypeIds.Add(listData[i], dt.Rows[i]["NR"].ToString());
                    }

                    // Receives the number first and the text second, the reverse order of the
                    // ActivityTypeIds entry above.
                    this.Cfg.ActivityTypeMapping.AddItemToHashTable(dt.Rows[i]["NR"].ToString(), listData[i]);
                }
                SourceActivityTypes.ActivityTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Aktivitätenarten:\r\n" + err.Message);
            }
            #endregion Aktivitätenarten
            #region Eingabehilfen
            try
            {
                sql = "";
                // Input helps come from SIMMOART, every row ordered by number; the pairs are also
                // passed to Cfg.EmskTypeMapping.
                sql += this.GetEsmkSql();
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["InfoText"].ToString();
                    if (!SourceEsmkTypes.EsmkTypesIds.ContainsKey(listData[i]))
                    {
                        SourceEsmkTypes.EsmkTypesIds.Add(listData[i], dt.Rows[i]["NR"].ToString());
                    }

                    this.Cfg.EmskTypeMapping.AddItemToHashTable(dt.Rows[i]["NR"].ToString(), listData[i]);
                }
                SourceEsmkTypes.EsmkTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Eingabehilfen:\r\n" + err.Message);
            }
            # endregion

            #region Objektarten
            try
            {
                sql = "";
                sql += this.GetObjektartenSql();
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Estate types take their display text from Bezeichnung instead of InfoText.
                    listData[i] = dt.Rows[i]["Bezeichnung"].ToString();
                    if (!SourceEstateTypes.EstateTypesIds.ContainsKey(listData[i]))
                    {
                        SourceEstateTypes.EstateTypesIds.Add(listData[i], dt.Rows[i]["NR"].ToString());
                    }

                    // Every row is passed to Cfg.EstateTypeMapping, a text that occurs twice
                    // included.
                    this.Cfg.EstateTypeMapping.AddItemToHashTable(dt.Rows[i]["NR"].ToString(), listData[i]);
                }
                SourceEstateTypes.EstateTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Objektarten:\r\n" + err.Message);
            }
            # endregion

            #region Detailfelder (Objektkriterien)

            try
            {
                // Detail criteria use the Kriterium text as key, are limited by GetSobKrits to
                // criteria in use, and fill no Cfg mapping.
                sql = this.GetSobKrits();
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    listData[i] = dt.Rows[i]["Kriterium"].ToString();
                    if (!SourceKrits.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceKrits.FieldTypeIds.Add(listData[i], dt.Rows[i]["Nr"].ToString());
                    }
                }
                SourceKrits.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Detailfelder:\r\n" + err.Message);
            }

            #endregion

            #region Benutzer
            try
            {
                sql = this.GetBenutzerSql();
                this.Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);
                dt = this.Con.GetDataTable(sql);
                this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                listData = new string[dt.Rows.Count];
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // The display text is first name, one space, last name, so a row with an empty
                    // first name yields a text that starts with a space; the number comes from
                    // BeNr.
                    listData[i] = dt.Rows[i]["Vorname"].ToString() + " " + dt.Rows[i]["Nachname"].ToString();
                    if (this.Cfg.AutoCreateMkm == true)
                    {
                        // Long user names are cut to 20 characters in CreateMkm as well, so two
                        // names sharing their first 18 characters end up as one feature.
                        CreateMkm("Import/Benutzer", listData[i]);
                    }

                    if (!SourceBenName.FieldTypeIds.ContainsKey(listData[i]))
                    {
                        SourceBenName.FieldTypeIds.Add(listData[i], dt.Rows[i]["BeNr"].ToString());
                    }
                }
                SourceBenName.FieldTypes = listData;
            }
            catch (Exception err)
            {
                this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Benutzer Merkmale:\r\n" + err.Message);
            }

            #endregion

            #region Geolagen

            // Geographic areas are handled only when AutoCreateGeolage is set: every area number
            // found in estates or enquiries that is not yet a value of the target's Geolage field
            // type is created. One try/catch covers the whole region, so an error stops all
            // remaining areas.
            if (this.Cfg.AutoCreateGeolage == true)
            {
                try
                {
                    // Reads the existing Geolage values from the target through Connectivity, not
                    // from the source Con; this table then also records in memory what has been
                    // created during this run.
                    DataTable dtFldartBase = Connectivity.GetDataTable(GetSqlGealageFF());
                    string sourceDsn = string.Empty;
                    // The key of the field type is looked up by name once and used for every value
                    // created below.
                    sourceDsn = Core.oDev.FldArt_FindDsnByName("Geolage");
                    sql = GetSqlGeolageObjekte();
                    this.Raise_ImportClass_SetInformationMessage("Ermittle Geolage Objekt Daten:\r\n" + sql);
                    dt = this.Con.GetDataTable(sql);
                    this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                    foreach (DataRow dr in dt.Rows)
                    {
                        string tmpGeolageNr = string.Empty;
                        string tmpGeolageName = string.Empty;

                        tmpGeolageNr = dr["gebietsnr"].ToString();
                        tmpGeolageName = dr["gebietstext"].ToString();
                        // Doubling single quotes keeps the DataTable filter valid, e.g. number
                        // 12'A gives the filter wert ='12''A'.
                        if (dtFldartBase.Select(" wert ='" + tmpGeolageNr.Replace("'", "''") + "'").Length < 1)
                        {
                            Core.oDev.FldArtOp_Create(tmpGeolageName, sourceDsn, tmpGeolageNr, "");
                            // Adding the created value to the local table keeps a later row with
                            // the same number from being created again; the grouped query can
                            // return one number twice when it comes with two texts.
                            DataRow drNeu = dtFldartBase.NewRow();
                            drNeu["fldart_dsn"] = sourceDsn;
                            drNeu["wert"] = tmpGeolageNr;
                            drNeu["bezeichnung"] = tmpGeolageName;
                            dtFldartBase.Rows.Add(drNeu);
                        }
                    }

                    sql = GetSqlGeolageAnfragen();
                    this.Raise_ImportClass_SetInformationMessage("Ermittle Geolage Anfrage Daten:\r\n" + sql);
                    dt = this.Con.GetDataTable(sql);
                    this.Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                    foreach (DataRow dr in dt.Rows)
                    {
                        char[] splitZeichen = { '\\' };
                        // In enquiries one field can hold several areas separated by backslashes,
                        // and numbers and texts are paired by position, e.g. "12\15" with
                        // "Nord\Süd" creates 12 with Nord and 15 with Süd.
                        string[] tmpGeolageNr = dr["gebietsnr"].ToString().Split(splitZeichen);
                        string[] tmpGeolageName = dr["gebietstext"].ToString().Split(splitZeichen);
                        for (int j = 0; j < tmpGeolageNr.Length; j++)
                        {
                            // Skips empty parts, such as the one after the trailing backslash in
                            // "12\".
                            if (!string.IsNullOrEmpty(tmpGeolageNr[j]))
                            {
                                int tmpTasQueryCount = 0;
                                tmpTasQueryCount = dtFldartBase.Select(" wert ='" + tmpGeolageNr[j].Replace("'", "''") + "'").Length;
                                if (tmpTasQueryCount < 1)
                                {
                                    Core.oDev.FldArtOp_Create(tmpGeolageName[j], sourceDsn, tmpGeolageNr[j], "");
                                    DataRow drNeu = dtFldartBase.NewRow();
                                    drNeu["fldart_dsn"] = sourceDsn;
                                    drNeu["wert"] = tmpGeolageNr[j];
                                    drNeu["bezeichnung"] = tmpGeolageName[j];
                                    dtFldartBase.Rows.Add(drNeu);
                                }
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    this.Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Geolagen:\r\n" + err.Message);
                }
            }
            #endregion

        }

        /// <summary>
        /// Creates a target feature for an imported text unless one with that name exists. The name
        /// gets the prefix "I:" and is cut to 20 characters, so a 25-character text becomes "I:"
        /// plus its first 18 characters; texts that agree in those 18 characters share one feature,
        /// and the later call finds it and does nothing.
        /// </summary>
        public void CreateMkm(string mkmTyp, string mkmName)
        {
            string mkmNameTemp = "I:" + mkmName;
            if (mkmNameTemp.Length > 20)
            {
                mkmNameTemp = mkmNameTemp.Substring(0, 20);
            }
            if (string.IsNullOrEmpty(Core.oDev.MKM_FindDsnByName(mkmNameTemp)))
            {

                // Passes two empty strings, a fixed comma list of area codes, and the Import/
                // group that the calling section chose.
                Core.oDev.MKM_Create(mkmNameTemp, "", "", "AD,AKT,ANF,OBJ,Details,Projekte", mkmTyp);
            }
        }

        /// <summary>
        /// Builds the connection object for the mode set in Config, stores it in SqlCon or
        /// AccessCon and returns it; exceptions are rethrown as they are so that Init can catch
        /// them.
        /// </summary>
        internal BaseConnection InitSourceDBConnection()
        {
            try
            {
                switch (this.Cfg.ConnectionType)
                {
                    case Config.ConMode.SQL:
                        this.SqlCon = new SQL();
                        this.SqlCon.DataSource = this.Cfg.Datasource;
                        this.SqlCon.Database = this.Cfg.Database;
                        this.SqlCon.User = this.Cfg.User;
                        this.SqlCon.Password = this.Cfg.Pass;
                        this.SqlCon.InitConnection(1000000);
                        return this.SqlCon;
                    case Config.ConMode.Access:
                        this.AccessCon = new Access();
                        // Access connections get only the data source and credentials, no database
                        // name.
                        this.AccessCon.DataSource = this.Cfg.Datasource;
                        this.AccessCon.User = this.Cfg.User;
                        this.AccessCon.Password = this.Cfg.Pass;
                        this.AccessCon.InitConnection();
                        return this.AccessCon;
                    // Any other mode returns SqlCon as it currently stands and opens nothing.
                    default:
                        return this.SqlCon;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks whether the target already has the X_M2000_IDMapping table, then, for addresses,
        /// estates, enquiries, activities and documents, reads the source keys and asks the user,
        /// one entity at a time, whether that mapping is rebuilt.
        /// </summary>
        private void InitItemMappings()
        {
            DataTable dt = null;
            System.Data.SqlClient.SqlConnection sqlConn = Connectivity.GetConnection();
            System.Data.SqlClient.SqlCommand sqlComm = new System.Data.SqlClient.SqlCommand();

            string sql = string.Empty;
            // Returns exactly one row holding 1 or 0, so Rows[0] below exists whenever the query
            // succeeds.
            sql = @"select case when exists((select * from information_schema.tables where table_name = 'X_M2000_IDMapping')) then 1 else 0 end";

            sqlComm.CommandText = sql;
            sqlComm.CommandType = CommandType.Text;

            System.Data.SqlClient.SqlDataAdapter sqlAdap = new System.Data.SqlClient.SqlDataAdapter(sqlComm.CommandText, sqlConn);

            dt = new DataTable();
            try
            {
                sqlAdap.Fill(dt);
            }
            catch (Exception err)
            {
                throw err;
            }
  
            bool fullImport = false;

            // A missing table (0) or an empty value sets fullImport, which every
            // EstablishIDMappingTable call below receives.
            if (string.IsNullOrEmpty(dt.Rows[0][0].ToString()) || dt.Rows[0][0].ToString() == "0")
            {
                fullImport = true;
            }
            
            #region  --- Adressmapping ---
            // Each of the five blocks keeps this order: load the key columns, size the progress
            // bar to the row count with step 1, route the collection's ProceedStep to the progress
            // event, set its table code, then ask the user.
            this.Raise_ImportClass_SetInformationMessage("Lese Adressmapping ein...");
            dt = this.Con.GetDataTable("Select AdrNr, DcGUID, AdrFil FROM ADRESSEN");
            this.Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            this.ConfCurrentItems.CurrentAddresses.ProceedStep += new ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
            this.ConfCurrentItems.CurrentAddresses.CurrentTable = "AD";
            // The dialog blocks until answered; on No the existing mapping is left as it is, but
            // the progress bar is still disposed below.
            if (MessageBox.Show("Soll das Adressmapping aktualisiert werden?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.ConfCurrentItems.CurrentAddresses.EstablishIDMappingTable(dt, fullImport);
            }
            this.Raise_ImportClass_SetInformationMessage("Adressmapping eingelesen...");

            this.Raise_ImportClass_ProgressBarDispose();
            #endregion Adressmapping

            #region --- Objektmapping ---
            this.Raise_ImportClass_SetInformationMessage("Lese Objektmapping ein...");
            // Estates use ObAdrNr and ObFil instead of AdrNr and AdrFil.
            dt = this.Con.GetDataTable("Select ObAdrNr,DcGUID, ObFil FROM OADRESSEN");
            this.Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            this.ConfCurrentItems.CurrentEstates.ProceedStep += new ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
            this.ConfCurrentItems.CurrentEstates.CurrentTable = "OBJ";
            if (MessageBox.Show("Soll das Objektmapping aktuallisiert werden?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.ConfCurrentItems.CurrentEstates.EstablishIDMappingTable(dt, fullImport);
            }
            this.Raise_ImportClass_SetInformationMessage("Objektmapping eingelesen...");
            this.Raise_ImportClass_ProgressBarDispose();
            #endregion Objektmapping

            #region --- Anfragenmapping ---
            this.Raise_ImportClass_SetInformationMessage("Lese Anfragenmapping ein...");
            // Enquiries read the same key columns as addresses, from AdrAnforder.
            dt = this.Con.GetDataTable("Select AdrNr,DcGUID, AdrFil FROM AdrAnforder");
            this.Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            this.ConfCurrentItems.CurrentEnquireies.ProceedStep += new ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
            this.ConfCurrentItems.CurrentEnquireies.CurrentTable = "ANF";
            if (MessageBox.Show("Soll das Anfragenmapping aktuallisiert werden?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.ConfCurrentItems.CurrentEnquireies.EstablishIDMappingTable(dt, fullImport);
            }
            this.Raise_ImportClass_SetInformationMessage("Anfragenmapping eingelesen...");
            this.Raise_ImportClass_ProgressBarDispose();
            #endregion Anfragenmapping

            #region --- Aktivitätenmapping ---
            this.Raise_ImportClass_SetInformationMessage("Lese Aktivitätenmapping ein...");
            // Activities, and the documents below, also read ObFil, which addresses and enquiries
            // do not.
            dt = this.Con.GetDataTable("Select AdrNr,DcGUID, AdrFil, ObFil FROM AKTIVITAETEN");
            this.Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            this.ConfCurrentItems.CurrentActivities.ProceedStep += new ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
            this.ConfCurrentItems.CurrentActivities.CurrentTable = "AKT";
            if (MessageBox.Show("Soll das Aktivitätenmapping aktuallisiert werden?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.ConfCurrentItems.CurrentActivities.EstablishIDMappingTable(dt, fullImport);
            }
            this.Raise_ImportClass_SetInformationMessage("Aktivitätenmapping eingelesen...");
            this.Raise_ImportClass_ProgressBarDispose();
            #endregion Aktivitätenmapping

            #region --- Dokumentenmapping ---
            this.Raise_ImportClass_SetInformationMessage("Lese Aktivitätenmapping ein...");
            dt = this.Con.GetDataTable("Select AdrNr, DcGUID, AdrFil, ObFil FROM DOKUMENTE");
            this.Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            this.ConfCurrentItems.CurrentDocuments.ProceedStep += new ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
            // Documents are registered under the table code "DOC".
            this.ConfCurrentItems.CurrentDocuments.CurrentTable = "DOC";
            if (MessageBox.Show("Soll das Dokumentenmapping aktuallisiert werden?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.ConfCurrentItems.CurrentDocuments.EstablishIDMappingTable(dt, fullImport);
            }
            this.Raise_ImportClass_SetInformationMessage("Dokumentenmapping eingelesen...");
            this.Raise_ImportClass_ProgressBarDispose();
            #endregion Dokumentenmapping
        }

        /// <summary>
        /// Runs the whole import after a successful Init: ID mappings first, then each enabled
        /// importer, then a single start of the controller.
        /// </summary>
        public void Import()
        {
            // Both checks print the same message; the first covers Import called without Init, the
            // second an Init whose connection failed.
            if (this.Con == null)
            {
                this.Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }
            if (this.Con.GetInitState() == false)
            {
                this.Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }

            this.Raise_ImportClass_SetInformationMessage("##########################");
            this.Raise_ImportClass_SetInformationMessage("#Importvorgang gestartet.#");
            this.Raise_ImportClass_SetInformationMessage("##########################");

            // Runs before any importer, so every importer works with the mappings chosen in the
            // dialogs.
            InitItemMappings();

            #region Adressen
            // Each enabled importer gets the same controller, config, current-item collections and
            // source connection, and its progress, refresh and message events are passed on
            // through this class's events, so the caller subscribes only once.
            if (this.Cfg.Adresses == true)
            {
                this.Raise_ImportClass_SetInformationMessage("Verarbeite Adressen.");

                ImportAdresses importAdresses = new ImportAdresses(this.ImportController, this.Cfg, this.ConfCurrentItems, this.Con);
                importAdresses.ProgressBarDispose += new Class_ProgressBarDispose(this.Raise_ImportClass_ProgressBarDispose);
                importAdresses.ProgressBarInit += new Class_ProgressBarInit(this.Raise_ImportClass_ProgressBarInit);
                importAdresses.ProgressBarValueAdd += new Class_ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
                importAdresses.RefreshForm += new Class_RefreshForm(this.Raise_ImportClass_RefreshForm);
                importAdresses.SetInformationMessage += new Class_SetInformationMessage(this.Raise_ImportClass_SetInformationMessage);
                importAdresses.Import();
                this.Raise_ImportClass_SetInformationMessage("Verarbeitung der Adressen beendet.");
            }
            #endregion Adressen

            #region Anfragen
            
            // Because the blocks run in sequence (addresses, enquiries, estates, pictures,
            // activities, documents), each importer starts only after the enabled ones above it
            // have returned.
            if (this.Cfg.Enquiries == true)
            {
                this.Raise_ImportClass_SetInformationMessage("Verarbeite Anfragen.");

                ImportEnquiries ie = new ImportEnquiries(this.ImportController, this.Cfg, this.ConfCurrentItems, this.Con);
                ie.ProgressBarDispose += new Class_ProgressBarDispose(this.Raise_ImportClass_ProgressBarDispose);
                ie.ProgressBarInit += new Class_ProgressBarInit(this.Raise_ImportClass_ProgressBarInit);
                ie.ProgressBarValueAdd += new Class_ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
                ie.RefreshForm += new Class_RefreshForm(this.Raise_ImportClass_RefreshForm);
                ie.SetInformationMessage += new Class_SetInformationMessage(this.Raise_ImportClass_SetInformationMessage);
                ie.Import();

                this.Raise_ImportClass_SetInformationMessage("Verarbeitung der Anfragen beendet.");
            }

            #endregion Anfragen

            #region Objekte
            if (this.Cfg.Estates == true)
            {
                this.Raise_ImportClass_SetInformationMessage("Verarbeite Objekte.");

                ImportEstates ie = new ImportEstates(this.ImportController, this.Cfg, this.ConfCurrentItems, this.Con);
                ie.ProgressBarDispose += new Class_ProgressBarDispose(this.Raise_ImportClass_ProgressBarDispose);
                ie.ProgressBarInit += new Class_ProgressBarInit(this.Raise_ImportClass_ProgressBarInit);
                ie.ProgressBarValueAdd += new Class_ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
                ie.RefreshForm += new Class_RefreshForm(this.Raise_ImportClass_RefreshForm);
                ie.SetInformationMessage += new Class_SetInformationMessage(this.Raise_ImportClass_SetInformationMessage);
                ie.Import();

                this.Raise_ImportClass_SetInformationMessage("Verarbeitung der Objekte beendet.");

            }
            #endregion Objekte

            #region Objekt-Bilder
            // Pictures have their own flag, so they can run in a pass where the estates block is
            // switched off.
            if (this.Cfg.EstatesPictures == true)
            {
                this.Raise_ImportClass_SetInformationMessage("Verarbeite Objektbilder.");

                ImportPictures ip = new ImportPictures(this.ImportController, this.Cfg, this.ConfCurrentItems, this.Con);
                ip.ProgressBarDispose += new Class_ProgressBarDispose(this.Raise_ImportClass_ProgressBarDispose);
                ip.ProgressBarInit += new Class_ProgressBarInit(this.Raise_ImportClass_ProgressBarInit);
                ip.ProgressBarValueAdd += new Class_ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
                ip.RefreshForm += new Class_RefreshForm(this.Raise_ImportClass_RefreshForm);
                ip.SetInformationMessage += new Class_SetInformationMessage(this.Raise_ImportClass_SetInformationMessage);
                ip.Import();

                this.Raise_ImportClass_SetInformationMessage("Verarbeitung der Objektbilder beendet.");

            }
            
            
            #endregion Objekt-Bilder

            #region Aktivitäten
            if (this.Cfg.Activities == true)
            {
                this.Raise_ImportClass_SetInformationMessage("Verarbeite Aktivitäten.");

                ImportActivities ia = new ImportActivities(this.ImportController, this.Cfg, this.ConfCurrentItems, this.Con);
                ia.ProgressBarDispose += new Class_ProgressBarDispose(this.Raise_ImportClass_ProgressBarDispose);
                ia.ProgressBarInit += new Class_ProgressBarInit(this.Raise_ImportClass_ProgressBarInit);
                ia.ProgressBarValueAdd += new Class_ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
                ia.RefreshForm += new Class_RefreshForm(this.Raise_ImportClass_RefreshForm);
                ia.SetInformationMessage += new Class_SetInformationMessage(this.Raise_ImportClass_SetInformationMessage);
                ia.Import();

                this.Raise_ImportClass_SetInformationMessage("Verarbeitung der Aktivitäten beendet.");
            }
            #endregion Aktivitäten

            #region Dokumente
            if (this.Cfg.Documents == true)
            {
                this.Raise_ImportClass_SetInformationMessage("Verarbeite Dokumente.");

                ImportDocuments id = new ImportDocuments(this.ImportController, this.Cfg, this.ConfCurrentItems, this.Con);
                id.ProgressBarDispose += new Class_ProgressBarDispose(this.Raise_ImportClass_ProgressBarDispose);
                id.ProgressBarInit += new Class_ProgressBarInit(this.Raise_ImportClass_ProgressBarInit);
                id.ProgressBarValueAdd += new Class_ProgressBarValueAdd(this.Raise_ImportClass_ProgressBarValueAdd);
                id.RefreshForm += new Class_RefreshForm(this.Raise_ImportClass_RefreshForm);
                id.SetInformationMessage += new Class_SetInformationMessage(this.Raise_ImportClass_SetInformationMessage);
                id.Import();

                this.Raise_ImportClass_SetInformationMessage("Verarbeitung der Dokumente beendet.");
            }
            #endregion Dokumente




            // Called once after all importers, also when no import flag is set.
            this.ImportController.StartImport();

            this.Raise_ImportClass_SetInformationMessage("##########################");
            this.Raise_ImportClass_SetInformationMessage("#Importvorgang beendet.###");
            this.Raise_ImportClass_SetInformationMessage("##########################");
        }

        #region SQL-Ermittlung


        /// <summary>
        /// Appends the type to SADR, e.g. "KZ" gives "Select Nr,InfoText from SADRKZ"; the argument
        /// is inserted unquoted, and every call in this class passes a fixed literal.
        /// </summary>
        internal string GetSqlByMkmType(string mkmType)
        {
            string sql = "";
            sql += "Select Nr,InfoText from SADR" + mkmType;
            return sql;
        }

        private string GetAktivitätenartenSql()
        {
            string sql = string.Empty;
            // Selects every column, so the caller can read both NR and InfoText from the result.
            sql = "Select * from sAKTIV";
            sql += " where nr in(select aktionsnummer from aktivitaeten) order by nr";
            return sql;
        }

        /// <summary>
        /// Selects criteria whose number is referenced by kzkriterium in adranfkrit or in okrit,
        /// sorted by the Kriterium text.
        /// </summary>
        private string GetSobKrits()
        {
            string sql = string.Empty;
            sql = "Select * from SOBKRITS";
            sql += " where nr in (select adranfkrit.kzkriterium from adranfkrit)"
                 + " or nr in (select okrit.kzkriterium from okrit)"
                 + " order by kriterium";
            return sql;
        }

        private string GetEsmkSql()
        {
            string sql = string.Empty;
            // Selects every row of SIMMOART, with no filter on use, ordered by number.
            sql = "Select * from SIMMOART order by nr";
            return sql;
        }

        private string GetObjektartenSql()
        {
            string sql = string.Empty;
            // Selects every row of SKATEGORIEN, ordered by number; the caller reads NR and
            // Bezeichnung.
            sql = "select * from SKATEGORIEN order by nr";
            return sql;
        }

        private string GetSqlGeolageObjekte()
        {
            string sql = string.Empty;
            // Grouping by both columns returns each distinct number-text pair once, so one number
            // with two texts appears twice.
            sql = "select gebietsnr,gebietstext from OADRESSEN ";
            sql += " group by gebietsnr,gebietstext";
            sql += " order by gebietsnr";
            return sql;
        }

        private string GetSqlGeolageAnfragen()
        {
            string sql = string.Empty;
            // Not grouped; repeated rows are filtered later by the lookup in dtFldartBase.
            sql = "select gebietsnr,gebietstext from AdrAnforder ";
            return sql;
        }

        private string GetSqlGealageFF()
        {
            string sql = string.Empty;
            // Reads the target's existing Geolage values; the inner join returns no rows while the
            // field type has no values, and the empty table still has the three columns that
            // NewRow fills.
            sql = "select fldart_dsn,wert,bezeichnung from fldart";
            sql += " inner join fldartop on fldartop.fldart_dsn = fldart.dsn";
            sql += " where fldart.kürzel = 'Geolage'";
            sql += " order by wert";
            return sql;
        }

        private string GetBenutzerSql()
        {
            string sql = string.Empty;
            // Selects every user ordered by BeNr; the caller reads Vorname, Nachname and BeNr.
            sql = "Select * from BENUTZER order by benr";
            return sql;
        }
        #endregion SQL-Ermittlung

        #region Events

        /// <summary>
        /// Writes one timestamped line to the log even without a subscriber, then passes the same
        /// text on; DateTime.Now is read once, so both copies carry the same time, formatted by the
        /// current culture.
        /// </summary>
        private void Raise_ImportClass_SetInformationMessage(string msg)
        {
            DateTime currentTime = DateTime.Now;
            _log.Write(currentTime + ": " + msg);
            if (this.SetInformationMessage != null)
            {
                this.SetInformationMessage(currentTime + ": " + msg);
            }
        }
        /// <summary>
        /// Only used as the handler for the importers' RefreshForm events.
        /// </summary>
        private void Raise_ImportClass_RefreshForm()
        {
            if (this.RefreshForm != null)
            {
                this.RefreshForm();
            }
        }
        /// <summary>
        /// Used by the importers and by the current-item collections during InitItemMappings.
        /// </summary>
        private void Raise_ImportClass_ProgressBarValueAdd()
        {
            if (this.ProgressBarValueAdd != null)
            {
                this.ProgressBarValueAdd();
            }
        }
        /// <summary>
        /// Called directly by InitItemMappings with the row count and step 1, and by the importers
        /// with their own values.
        /// </summary>
        private void Raise_ImportClass_ProgressBarInit(int maximum, int stepLength)
        {
            if (this.ProgressBarInit != null)
            {
                this.ProgressBarInit(maximum, stepLength);
            }
        }
        /// <summary>
        /// Called after each mapping block and by the importers.
        /// </summary>
        private void Raise_ImportClass_ProgressBarDispose()
        {
            if (this.ProgressBarDispose != null)
            {
                this.ProgressBarDispose();
            }
        }
        #endregion Events
        #endregion Methoden
    }
}

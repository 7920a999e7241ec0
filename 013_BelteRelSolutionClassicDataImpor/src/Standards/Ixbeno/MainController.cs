/*
 * Imports data from a source database, reached over SQL Server or Access, into the CRM, and relays
 * progress and status text to whoever subscribes to its events. Init opens the source connection.
 * Only if that works does it load every key table into static lookups and into the config's hash
 * tables, and create the engine controller. FillConfigWithFreshMapping rebuilds the config's
 * mapping lists from the same queries. CreateMkmInBelteRel and CreateFieldsInBelteRel then fill in
 * the CRM-side names and DSNs of those mappings, creating whatever is missing. Import and
 * ImportKeyword first rebuild the ID mapping tables, then pass the shared controller, config and
 * connection to per-entity importers in a fixed order.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.Library;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.Interop;

using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    /// <summary>
    /// Coordinates the import from the source database into the CRM. The expected order is Init,
    /// then FillConfigWithFreshMapping or CreateMkmInBelteRel and CreateFieldsInBelteRel, then Import.
    /// </summary>
    public class MainController
    {
        #region EventHandler
        /// <summary>
        /// These events are raised only through the Raise_ImportClass_* helpers at the end of the
        /// class. The same helpers are attached to every importer's events, so one subscriber here
        /// receives progress from all importers without subscribing to them directly.
        /// </summary>
        public event ProgressBarInit ProgressBarInit;
        public event ProgressBarValueAdd ProgressBarValueAdd;
        public event ProgressBarDispose ProgressBarDispose;
        /// <summary>
        /// Receives every status text with a timestamp prefix. The same text is also written to the
        /// log file, whether or not anyone has subscribed.
        /// </summary>
        public event SetInformationMessage SetInformationMessage;
        public event RefreshForm RefreshForm;
        #endregion

        #region Variables

        /// <summary>
        /// Created in the constructor and written by every status message, so it must exist before
        /// any other member runs.
        /// </summary>
        private BelteRel.Solution.Classic.Library.LogFile _log;

        /// <summary>
        /// Stays null until Init succeeds. It is assigned on the same branch where Con reports a
        /// true init state, so the guarded import methods reach it only after that branch has run.
        /// </summary>
        private BelteRel.Solution.Classic.DataImport.Engine.Controller _importController = null;
        /// <summary>
        /// Set by InitSourceDBConnection when the configured mode is Access. It is assigned before
        /// InitConnection runs, so it keeps the object even when opening fails.
        /// </summary>
        private Access _accessCon;
        /// <summary>
        /// Set by InitSourceDBConnection when the configured mode is SQL. The default branch of
        /// that switch also returns this field as it stands.
        /// </summary>
        private SQL _sqlCon;
        /// <summary>
        /// Null before Init runs. After Init it holds either the connection that was opened or a
        /// placeholder BaseConnection flagged as not initialised.
        /// </summary>
        private BaseConnection _con = null;
        /// <summary>
        /// Holds the connection settings, the category flags, every mapping list and the import
        /// timestamps. The fill and create methods change it in place. Import saves it after each
        /// finished category.
        /// </summary>
        private Config _cfg = null;
        #endregion

        #region Properties

        /// <summary>
        /// A controller assigned through this setter does not get the FolderPrefix that Init sets
        /// on a controller it creates.
        /// </summary>
        public BelteRel.Solution.Classic.DataImport.Engine.Controller ImportController
        {
            get { return _importController; }
            set { _importController = value; }
        }
        public Access AccessCon
        {
            get { return _accessCon; }
            set { _accessCon = value; }
        }
        public SQL SqlCon
        {
            get { return _sqlCon; }
            set { _sqlCon = value; }
        }
        /// <summary>
        /// The public import methods test this property twice: for null, which means Init never
        /// ran, and for GetInitState, which covers a failed Init.
        /// </summary>
        public BaseConnection Con
        {
            get { return _con; }
            set { _con = value; }
        }
        public Config Cfg
        {
            get { return this._cfg; }
            set { this._cfg = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The constructor never touches the source database. The log file path is built by plain
        /// concatenation, so a toolPath of C:\Tool gives C:\Tool\LogFile.txt.
        /// </summary>
        public MainController(Config config, string toolPath)
        {                        
            Cfg = config;
            _log = new BelteRel.Solution.Classic.Library.LogFile(toolPath + "\\LogFile.txt", 5120, 5);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initiales verarbeiten
        /// </summary>
        public void Init()
        {
            // The connection is opened first because InitConfigurations runs every lookup query
            // through Con. The lookups are loaded only once that connection is usable.
            Raise_ImportClass_SetInformationMessage("Starte initialisierung der Laglerdatenbank.");

            // Any exception from InitSourceDBConnection lands in the catch below. So does a
            // failure of SetInitState when no connection object was returned. The exception itself
            // is discarded.
            try
            {
                Con = InitSourceDBConnection();
                Con.SetInitState(true);
            }
            catch
            {
                // The placeholder makes sure Con is never null once Init has run. Later methods
                // therefore reach the GetInitState check and report that the connection is not
                // initialised, instead of failing.
                Con = new BaseConnection();
                Con.SetInitState(false);
            }
            
            // On failure nothing beyond the start message is reported, and ImportController keeps
            // whatever value it had before.
            if (Con.GetInitState())
            {
                Raise_ImportClass_SetInformationMessage("Initialisierung der Laglerdatenbank erfolgreich."); 
                Raise_ImportClass_SetInformationMessage("Initialisiere Konfigurationen.");
                // A failing category inside InitConfigurations reports its own error and does not
                // stop the others, so reaching the next message does not mean every lookup loaded.
                InitConfigurations();
                Raise_ImportClass_SetInformationMessage("Initialisierung der Konfigurationen abgeschlossen.");
                // Each successful Init replaces the previous controller with a new one.
                ImportController = new BelteRel.Solution.Classic.DataImport.Engine.Controller(false);
                // This prefix is set on the new controller only. It has to be set again if another
                // controller is swapped in.
                ImportController.FfImport.ImportOptions.Estate.FolderPrefix = "Kennung";
                
            }
        }
        /// <summary>
        /// Neumapping mit Nachladen aller Werte
        /// </summary>
        public void FillConfigWithFreshMapping()
        {
            // Both guards send the same message. Null means Init never ran. A false init state
            // means Init ran but the connection failed.
            if (Con == null)
            {
                Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }

            if (!Con.GetInitState())
            {
                Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }

            //Aktivitätenarten

            string sql = string.Empty;
            // The queries are the same ones InitConfigurations uses. Here, though, columns are
            // read by position, so the column order in each Get*Sql method has to stay as it is.
            sql = GetAktivitätenartenSql();

            // There is no try block. If a query throws, the exception leaves this method, and the
            // categories refreshed before it keep their new lists. The failing category still has
            // its old list, because Clear runs only after the query has returned.
            DataTable dt = Con.GetDataTable(sql);
            Cfg.ActivityTypeMapping.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                // Column 0 is the key (SCHL_NR) and column 1 the name (BEZEICHNUNG). Only the
                // source side is filled here; the CRM-side values stay empty until the create
                // methods or other code set them.
                ActivityTypeMapping m = new ActivityTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.ActivityTypeMapping.Add(m);
            }

            //Flächenarten

            sql = GetFlächenartenSql();

            // The area query lists only keys that spec rows actually reference, so an unused area
            // type never gets a mapping.
            dt = Con.GetDataTable(sql);
            Cfg.AreaFieldTypeMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                AreaFieldTypeMapping m = new AreaFieldTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.AreaFieldTypeMappings.Add(m);
            }

            //Zweck

            sql = GetZweckSql();

            // The purpose keys come from both the enquiry and the estate tables. Each key appears
            // once, because the query filters with IN.
            dt = Con.GetDataTable(sql);
            Cfg.ReasonFieldTypeMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                ReasonFieldTypeMapping m = new ReasonFieldTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.ReasonFieldTypeMappings.Add(m);
            }
            //Geolagen
            sql = GetGeolagenSql();

            // CreateFieldsInBelteRel attaches these mappings to the field art named Bereiche, not
            // to the one named Geolage.
            dt = Con.GetDataTable(sql);
            Cfg.GeolageFieldTypeMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                GeolageFieldTypeMapping m = new GeolageFieldTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.GeolageFieldTypeMappings.Add(m);
            }

            //Objektarten
            sql = GetObjektartenSql();

            // Like the activity types, these mappings get no CRM-side values from the create
            // methods in this class.
            dt = Con.GetDataTable(sql);
            Cfg.ObjektartFieldTypeMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                ObjektartFieldTypeMapping m = new ObjektartFieldTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.ObjektartFieldTypeMappings.Add(m);
            }

            //Status
            sql = GetStatusSql();

            // Status rows carry three columns: 0 is the status code, 1 the source table name and 2
            // the description. One code used in two tables therefore produces two mappings that
            // differ in IxbenoFieldSource.
            dt = Con.GetDataTable(sql);
            Cfg.StatusMkmMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                MkmStatusMapping m = new MkmStatusMapping();
                // The description becomes the name. CreateMkmInBelteRel builds the CRM name from
                // this value together with IxbenoFieldSource.
                m.IxbenoFieldName = dr[2].ToString();
                m.IxbenoFieldSource = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.StatusMkmMappings.Add(m);
            }

            //BKZ
            sql = GetBKZSql();

            // The BKZ query returns a single column, so these mappings get a name only and no ID.
            // The raw value serves as both.
            dt = Con.GetDataTable(sql);
            Cfg.bkzMkmMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                MkmBKZMapping m = new MkmBKZMapping();
                m.IxbenoFieldName = dr[0].ToString();
                Cfg.bkzMkmMappings.Add(m);
            }



            //Extras
            sql = GetExtrasSql();

            // The Extras mappings feed the option field art named Extras in
            // CreateFieldsInBelteRel. Their list order decides the option sort numbers given to
            // newly created options.
            dt = Con.GetDataTable(sql);
            Cfg.ExtrasFieldTypeMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                ExtrasFieldTypeMapping m = new ExtrasFieldTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.ExtrasFieldTypeMappings.Add(m);
            }


            //Infrastruktur
            sql = GetInfrastrukturSql();

            // These feed the field art named Infrastruktur.
            dt = Con.GetDataTable(sql);
            Cfg.InfrastrukturFieldTypeMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                InfrastrukturFieldTypeMapping m = new InfrastrukturFieldTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.InfrastrukturFieldTypeMappings.Add(m);
            }

            //Orte
            sql = GetOrteSql();

            // CreateFieldsInBelteRel attaches these mappings to the field art named Geolage.
            dt = Con.GetDataTable(sql);
            Cfg.OrteFieldTypeMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                OrteFieldTypeMapping m = new OrteFieldTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.OrteFieldTypeMappings.Add(m);
            }

            //Lagestruktur
            sql = GetLagestrukturSql();

            // This query sorts by key, not by name, so this list is in key order. That order sets
            // the sort numbers of Lagestruktur options created later.
            dt = Con.GetDataTable(sql);
            Cfg.LageStrukturFieldTypeMappings.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                LageStrukturFieldTypeMapping m = new LageStrukturFieldTypeMapping();
                m.IxbenoFieldName = dr[1].ToString();
                m.IxbenoFieldID = dr[0].ToString();
                Cfg.LageStrukturFieldTypeMappings.Add(m);
            }

            
            
        }
        /// <summary>
        /// erstellt die benötigten Merkmale in BelteRel falls noch nicht vorhanden
        /// </summary>
        public void CreateMkmInBelteRel()
        {
            // This method does not use Con, so it can run on a loaded config without a source
            // connection. It does not save Cfg either, so the DSNs it assigns stay in memory until
            // the caller saves.
            string DSN = string.Empty;

            // A Mkm counts as existing when its stored DSN resolves to a name. When the lookup
            // returns an empty string, the Mkm is created and its new DSN stored back, so a second
            // run creates nothing.
            foreach (MkmStatusMapping m in Cfg.StatusMkmMappings)
            {
                DSN = Core.oDev.MKM_NameByDSN(m.BelteRelMkmDSN);
                if (DSN == string.Empty)
                {
                    // Every occurrence of STA_ and _STD is removed from the source table name. For
                    // example, source STA_ADR_STD with name Aktiv gives "ADR: Aktiv".
                    m.BelteRelMkmName = m.IxbenoFieldSource.Replace("STA_", "").Replace("_STD", "") + ": " + m.IxbenoFieldName;
                    // Names are cut to 20 characters. For example, "INT: Interessent aktuell" (24
                    // characters) becomes "INT: Interessent akt". Two long names with the same
                    // first 20 characters end up with the same text.
                    if (m.BelteRelMkmName.Length > 20)
                    {
                        m.BelteRelMkmName = m.BelteRelMkmName.Substring(0, 20);
                    }
                    // The last argument puts status Mkm under IxbenoImport/Status, separate from
                    // the BKZ ones. An exception here stops the loop, and mappings handled before
                    // it keep their new DSNs only in memory.
                    m.BelteRelMkmDSN = Core.oDev.MKM_Create(m.BelteRelMkmName, "", "Automatisch angelegtes Merkmal durch Ixbeno Importer", "AD,OBJ,ANF,AKT", "IxbenoImport/Status");
                }
                
            }

            // The same check-then-create rule applies to BKZ mappings: a DSN that resolves to a
            // name is left alone.
            foreach (MkmBKZMapping m in Cfg.bkzMkmMappings)
            {
                DSN = Core.oDev.MKM_NameByDSN(m.BelteRelMkmDSN);
                if (DSN == string.Empty)
                {
                    // The prefix "BKZ: " uses 5 of the 20 characters. A 16-character value such as
                    // ABCDEFGHIJKLMNOP loses its last letter: "BKZ: ABCDEFGHIJKLMNO".
                    m.BelteRelMkmName = "BKZ: " + m.IxbenoFieldName;
                    if (m.BelteRelMkmName.Length > 20)
                    {
                        m.BelteRelMkmName = m.BelteRelMkmName.Substring(0, 20);
                    }
                    // BKZ Mkm are filed under IxbenoImport/BKZ. The same AD,OBJ,ANF,AKT list is
                    // used as for status. It repeats the table codes that InitItemMappings assigns
                    // to CurrentTable.
                    m.BelteRelMkmDSN = Core.oDev.MKM_Create(m.BelteRelMkmName, "", "Automatisch angelegtes Merkmal durch Ixbeno Importer", "AD,OBJ,ANF,AKT", "IxbenoImport/BKZ");
                }

            }
        }
        /// <summary>
        /// erstellt die benötigten Felder in BelteRel falls noch nicht vorhanden
        /// </summary>
        public void CreateFieldsInBelteRel()
        {
            // These three values and orderNR are reused by each field art block below. Each block
            // sets them again before use.
            string fieldArtName = string.Empty;
            string fieldArtDSN = string.Empty;
            string fieldArtType = string.Empty;
            // Reset to 0 for each option field art, so in every field art the first mapping gets
            // sort value 10001.
            long orderNR = 0;

            //EMSK_die die Felder rein kommen sollen
            ADODB.Recordset rsEMSK = Core.oDev.EMSK_FindByName("Eigene_Felder");

            // Everything below depends on the input mask named Eigene_Felder. If the lookup
            // returns no row, the method stops after a message, and no mapping gets CRM field
            // data.
            if (rsEMSK.EOF)
            {
                Raise_ImportClass_SetInformationMessage("Die Eingabehilfe \"Eigene_Felder\" konnte nicht gefunden werden, Vorgang wird abgebrochen!");
                return;
            }
            else
            {
                // This is a substring test, so any group text containing Import counts as
                // assigned. For example, Verwaltung becomes "Verwaltung,Import", and an empty
                // value becomes "Import".
                if (!rsEMSK.Fields["Gruppen"].Value.ToString().Contains("Import"))
                {
                    if (rsEMSK.Fields["Gruppen"].Value.ToString() == string.Empty)
                    {
                        rsEMSK.Fields["Gruppen"].Value = "Import";
                    }
                    else {
                        rsEMSK.Fields["Gruppen"].Value = rsEMSK.Fields["Gruppen"].Value.ToString() + ",Import";
                    }
                     
                    //EMSK war schon vorhanden, aber noch nicht der Gruppe "Import" zugewiesen, da Gruppensturktur evtl. erst spaeter angelegt wurde
                   Core.oDev.EMSK_Update(rsEMSK);
                }
                // The mask DSN is read once. Every containment check and every add below uses it.
                string DSNEMSK = rsEMSK.Fields["DSN"].Value.ToString();
            
                // Extras
                fieldArtName = "Extras";
                // Each field art goes through the same steps: look it up by name, create it with
                // its own IMP type code if missing, make sure it is in the mask, then set up its
                // options.
                fieldArtDSN = Core.oDev.FldArt_FindDsnByName(fieldArtName);
                fieldArtType = "IMP_001";
                orderNR = 0;

                if (fieldArtDSN == string.Empty)
                {
                    // The group passed last is Import, which matches the group the mask was given
                    // above.
                    fieldArtDSN = Core.oDev.FldArt_Create(fieldArtName, DevApplication.ENUM_FLDARTTYP.FLDARTTYP_OPTION, fieldArtType, "", "", "automatisch angelegte Feldart bei Ixbeno Import", "OBJ,ANF", "", "Import");
                }
                // This check also runs for a field art that already existed, so a rerun adds an
                // existing field art that is not yet in the mask.
                if (!Core.oDev.EMSK_ContainsFldArt(DSNEMSK, fieldArtDSN))
                {
                    Core.oDev.EMSK_AddFldArt(DSNEMSK, fieldArtDSN, false, 0, "", "");
                }

                // orderNR counts every mapping, not just new options. The third mapping therefore
                // gets "10003" even if the first two options already existed. Options that already
                // exist keep their sort value, because it is passed only to FldArtOp_Create.
                foreach (ExtrasFieldTypeMapping m in Cfg.ExtrasFieldTypeMappings)
                {
                    //die schlüssel der Feldart

                    orderNR = orderNR + 1;

                    m.BelteRelFieldName = fieldArtName;
                    m.BelteRelFieldDSN = fieldArtDSN;
                    // Options are matched by name within this field art. A name that changes in
                    // the source leads to a new option, not to a rename of the old one.
                    m.BelteRelFieldOptionName = m.IxbenoFieldName;
                    m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(fieldArtDSN, m.BelteRelFieldOptionName);

                    // An empty DSN from the lookup means the option does not exist yet. The
                    // created option's DSN is stored on the mapping, so the importers can use it.
                    if (m.BelteRelFieldOptionDSN == string.Empty)
                    {
                        m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_Create(m.BelteRelFieldOptionName, fieldArtDSN, (10000 + orderNR).ToString(), "");
                    }
                }

                //Bereiche
                fieldArtName = "Bereiche";
                // The Bereiche field art takes its options from GeolageFieldTypeMappings.
                fieldArtDSN = Core.oDev.FldArt_FindDsnByName(fieldArtName);
                fieldArtType = "IMP_005";
                orderNR = 0;

                if (fieldArtDSN == string.Empty)
                {
                    fieldArtDSN = Core.oDev.FldArt_Create(fieldArtName, DevApplication.ENUM_FLDARTTYP.FLDARTTYP_OPTION, fieldArtType, "", "", "automatisch angelegte Feldart bei Ixbeno Import", "OBJ,ANF", "", "Import");
                }
                if (!Core.oDev.EMSK_ContainsFldArt(DSNEMSK, fieldArtDSN))
                {
                    Core.oDev.EMSK_AddFldArt(DSNEMSK, fieldArtDSN, false, 0, "", "");
                }

                // Same steps as Extras: each mapping gets the Bereiche name and DSN, and new
                // options are numbered from 10001 upward in list order.
                foreach (GeolageFieldTypeMapping m in Cfg.GeolageFieldTypeMappings)
                {
                    //die schlüssel der Feldart

                    orderNR = orderNR + 1;

                    m.BelteRelFieldName = fieldArtName;
                    m.BelteRelFieldDSN = fieldArtDSN;
                    m.BelteRelFieldOptionName = m.IxbenoFieldName;
                    m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(fieldArtDSN, m.BelteRelFieldOptionName);

                    if (m.BelteRelFieldOptionDSN == string.Empty)
                    {
                        m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_Create(m.BelteRelFieldOptionName, fieldArtDSN, (10000 + orderNR).ToString(), "");
                    }
                }

                //Infrastruktur
                fieldArtName = "Infrastruktur";
                // The Infrastruktur field art, type code IMP_010, takes its options from
                // InfrastrukturFieldTypeMappings.
                fieldArtDSN = Core.oDev.FldArt_FindDsnByName(fieldArtName);
                fieldArtType = "IMP_010";
                orderNR = 0;

                if (fieldArtDSN == string.Empty)
                {
                    fieldArtDSN = Core.oDev.FldArt_Create(fieldArtName, DevApplication.ENUM_FLDARTTYP.FLDARTTYP_OPTION, fieldArtType, "", "", "automatisch angelegte Feldart bei Ixbeno Import", "OBJ,ANF", "", "Import");
                }
                if (!Core.oDev.EMSK_ContainsFldArt(DSNEMSK, fieldArtDSN))
                {
                    Core.oDev.EMSK_AddFldArt(DSNEMSK, fieldArtDSN, false, 0, "", "");
                }

                foreach (InfrastrukturFieldTypeMapping m in Cfg.InfrastrukturFieldTypeMappings)
                {
                    //die schlüssel der Feldart

                    orderNR = orderNR + 1;

                    m.BelteRelFieldName = fieldArtName;
                    m.BelteRelFieldDSN = fieldArtDSN;
                    m.BelteRelFieldOptionName = m.IxbenoFieldName;
                    m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(fieldArtDSN, m.BelteRelFieldOptionName);

                    if (m.BelteRelFieldOptionDSN == string.Empty)
                    {
                        m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_Create(m.BelteRelFieldOptionName, fieldArtDSN, (10000 + orderNR).ToString(), "");
                    }
                }

                //Lagestruktur
                fieldArtName = "Lagestruktur";
                // The options for Lagestruktur come from a list ordered by key, so their sort
                // values follow key order, not name order.
                fieldArtDSN = Core.oDev.FldArt_FindDsnByName(fieldArtName);
                fieldArtType = "IMP_015";
                orderNR = 0;

                if (fieldArtDSN == string.Empty)
                {
                    fieldArtDSN = Core.oDev.FldArt_Create(fieldArtName, DevApplication.ENUM_FLDARTTYP.FLDARTTYP_OPTION, fieldArtType, "", "", "automatisch angelegte Feldart bei Ixbeno Import", "OBJ,ANF", "", "Import");
                }
                if (!Core.oDev.EMSK_ContainsFldArt(DSNEMSK, fieldArtDSN))
                {
                    Core.oDev.EMSK_AddFldArt(DSNEMSK, fieldArtDSN, false, 0, "", "");
                }

                foreach (LageStrukturFieldTypeMapping m in Cfg.LageStrukturFieldTypeMappings)
                {
                    //die schlüssel der Feldart

                    orderNR = orderNR + 1;

                    m.BelteRelFieldName = fieldArtName;
                    m.BelteRelFieldDSN = fieldArtDSN;
                    m.BelteRelFieldOptionName = m.IxbenoFieldName;
                    m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(fieldArtDSN, m.BelteRelFieldOptionName);

                    if (m.BelteRelFieldOptionDSN == string.Empty)
                    {
                        m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_Create(m.BelteRelFieldOptionName, fieldArtDSN, (10000 + orderNR).ToString(), "");
                    }
                }

                //Geolage
                fieldArtName = "Geolage";
                // The field art named Geolage takes its options from OrteFieldTypeMappings.
                fieldArtDSN = Core.oDev.FldArt_FindDsnByName(fieldArtName);
                fieldArtType = "IMP_020";
                orderNR = 0;

                if (fieldArtDSN == string.Empty)
                {
                    fieldArtDSN = Core.oDev.FldArt_Create(fieldArtName, DevApplication.ENUM_FLDARTTYP.FLDARTTYP_OPTION, fieldArtType, "", "", "automatisch angelegte Feldart bei Ixbeno Import", "OBJ,ANF", "", "Import");
                }
                if (!Core.oDev.EMSK_ContainsFldArt(DSNEMSK, fieldArtDSN))
                {
                    Core.oDev.EMSK_AddFldArt(DSNEMSK, fieldArtDSN, false, 0, "", "");
                }

                foreach (OrteFieldTypeMapping m in Cfg.OrteFieldTypeMappings)
                {
                    //die schlüssel der Feldart

                    orderNR = orderNR + 1;

                    m.BelteRelFieldName = fieldArtName;
                    m.BelteRelFieldDSN = fieldArtDSN;
                    m.BelteRelFieldOptionName = m.IxbenoFieldName;      
                    m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(fieldArtDSN, m.BelteRelFieldOptionName);

                    if (m.BelteRelFieldOptionDSN == string.Empty)
                    {
                        m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_Create(m.BelteRelFieldOptionName, fieldArtDSN, (10000 + orderNR).ToString(), "");
                    }
                }


               

                //Zweck
                fieldArtName = "Zweck";
                // The Zweck field art, type code IMP_025, takes its options from
                // ReasonFieldTypeMappings.
                fieldArtDSN = Core.oDev.FldArt_FindDsnByName(fieldArtName);
                fieldArtType = "IMP_025";
                orderNR = 0;

                if (fieldArtDSN == string.Empty)
                {
                    fieldArtDSN = Core.oDev.FldArt_Create(fieldArtName, DevApplication.ENUM_FLDARTTYP.FLDARTTYP_OPTION, fieldArtType, "", "", "automatisch angelegte Feldart bei Ixbeno Import", "OBJ,ANF", "", "Import");
                }
                if (!Core.oDev.EMSK_ContainsFldArt(DSNEMSK, fieldArtDSN))
                {
                    Core.oDev.EMSK_AddFldArt(DSNEMSK, fieldArtDSN, false, 0, "", "");
                }

                foreach (ReasonFieldTypeMapping m in Cfg.ReasonFieldTypeMappings)
                {
                    //die schlüssel der Feldart

                    orderNR = orderNR + 1;

                    m.BelteRelFieldName = fieldArtName;
                    m.BelteRelFieldDSN = fieldArtDSN;
                    m.BelteRelFieldOptionName = m.IxbenoFieldName;
                    m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_FindDsnByName(fieldArtDSN, m.BelteRelFieldOptionName);

                    if (m.BelteRelFieldOptionDSN == string.Empty)
                    {
                        m.BelteRelFieldOptionDSN = Core.oDev.FldArtOp_Create(m.BelteRelFieldOptionName, fieldArtDSN, (10000 + orderNR).ToString(), "");
                    }
                }

                //Erster Kontakt
                fieldArtName = "erster Kontakt";
                // This is a date field art (FLDARTTYP_DATUM). It has no options and no mapping
                // list, so orderNR is not reset. The block only makes sure the field art exists
                // and is in the mask.
                fieldArtDSN = Core.oDev.FldArt_FindDsnByName(fieldArtName);
                fieldArtType = "IMP_030";


                if (fieldArtDSN == string.Empty)
                {
                    fieldArtDSN = Core.oDev.FldArt_Create(fieldArtName, DevApplication.ENUM_FLDARTTYP.FLDARTTYP_DATUM, fieldArtType, "", "", "automatisch angelegte Feldart bei Ixbeno Import", "OBJ,ANF", "", "Import");
                }
                if (!Core.oDev.EMSK_ContainsFldArt(DSNEMSK, fieldArtDSN))
                {
                    Core.oDev.EMSK_AddFldArt(DSNEMSK, fieldArtDSN, false, 0, "", "");
                }

               
                //Letzter Kontakt
                fieldArtName = "letzter Kontakt";
                // Same as erster Kontakt: a date field art with type code IMP_035. It is only
                // ensured to exist and be in the mask. Cfg is not saved by this method.
                fieldArtDSN = Core.oDev.FldArt_FindDsnByName(fieldArtName);
                fieldArtType = "IMP_035";


                if (fieldArtDSN == string.Empty)
                {
                    fieldArtDSN = Core.oDev.FldArt_Create(fieldArtName, DevApplication.ENUM_FLDARTTYP.FLDARTTYP_DATUM, fieldArtType, "", "", "automatisch angelegte Feldart bei Ixbeno Import", "OBJ,ANF", "", "Import");
                }
                if (!Core.oDev.EMSK_ContainsFldArt(DSNEMSK, fieldArtDSN))
                {
                    Core.oDev.EMSK_AddFldArt(DSNEMSK, fieldArtDSN, false, 0, "", "");
                }


               

            }
        }
        /// <summary>
        /// verarbeitet das Importieren der benötigten Merkmale in FF (falls nötig)
        /// </summary>
        public void AddMkmToFF()
        {
            // Same two guards as the other source-reading methods, with the same message for both.
            if (Con == null)
            {
                Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }

            if (!Con.GetInitState())
            {
                Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }

            // This banner is the same one Import shows, but only SetMkm runs here. No records are
            // imported, and InitItemMappings is not called.
            Raise_ImportClass_SetInformationMessage("##########################");
            Raise_ImportClass_SetInformationMessage("#Importvorgang gestartet.#");
            Raise_ImportClass_SetInformationMessage("##########################");
            // Only addresses, enquiries and estates are handled, in that order, each only when its
            // Cfg flag is set.
            if (Cfg.Adresses)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Adressmerkmale.");

                // A new importer is created for each category and shares the controller, Cfg and
                // Con. Its events are connected before SetMkm is called, so its progress and
                // messages reach this class's subscribers.
                ImportAdresses Importer = new ImportAdresses(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                Importer.SetMkm();

                Raise_ImportClass_SetInformationMessage("Verarbeitung der Adressmerkmale beendet.");
            }
            if (Cfg.Enquiries)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Anfragemerkmale.");

                // The enquiry importer is connected the same way before its SetMkm call.
                ImportEnquiries Importer = new ImportEnquiries(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                Importer.SetMkm();
                

                Raise_ImportClass_SetInformationMessage("Verarbeitung der Anfragemerkmale beendet.");
            }
            if (Cfg.Estates)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Objektmerkmale.");

                // The estate importer follows the same pattern. There is no try block, so an
                // exception from SetMkm ends the method and skips its closing message.
                ImportEstates Importer = new ImportEstates(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                Importer.SetMkm();

                Raise_ImportClass_SetInformationMessage("Verarbeitung der Objektmerkmale beendet.");
            }
        }
        #region Mappinginitialisierung 
        /// <summary>
        /// Called at the start of Import and ImportKeyword. For each of five entities it reads the
        /// ID columns from the source and prepares the matching Cfg mapping object. It then asks
        /// the user whether to rebuild that mapping table.
        /// </summary>
        private void InitItemMappings()
        {
            DataTable dt = null;
            // This connection goes to the CRM's SQL Server database, not to the source database in
            // Con.
            System.Data.SqlClient.SqlConnection ffCon = BelteRel.Solution.Classic.Common.Database.Connectivity.GetConnection();

            // The command only holds the query text. The adapter is built from the text and the
            // connection, so the command object itself is never executed.
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();

            // The probe always returns one row with 1 if the X_Ixbeno_IDMapping table exists and 0
            // if it does not.
            string cmdtxt = "select case when exists((select * from information_schema.tables where table_name = 'X_Ixbeno_IDMapping')) then 1 else 0 end";
            cmd.CommandText = cmdtxt;
            cmd.CommandType = CommandType.Text;
            // SqlDataAdapter.Fill opens the connection if it is closed and closes it again
            // afterwards, so ffCon is never opened explicitly here.
            System.Data.SqlClient.SqlDataAdapter adapt = new System.Data.SqlClient.SqlDataAdapter(cmd.CommandText, ffCon);

            dt = new DataTable();
            try
            {
                // A failing probe is rethrown. Import and ImportKeyword then stop before any
                // entity is processed.
                adapt.Fill(dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            bool Neu = false;
            // "Neu" is true when the X_Ixbeno_IDMapping table does not yet exist in the CRM
            // database. An empty result is treated the same as 0. The flag is passed on to every
            // EstablishIDMappingTable call in this method.
            if (string.IsNullOrEmpty(dt.Rows[0][0].ToString()) || dt.Rows[0][0].ToString() == "0")
            {
                Neu = true;
            }
            #region Adresse
            Raise_ImportClass_SetInformationMessage("Lese Adressmapping ein...");
            // Addresses, estates and enquiries pass GRUPPE, ID_NR and LFDNR. Activities and notes
            // alias their columns to ID_NR and LFDNR, so the mapping objects always see the same
            // two ID column names.
            dt = Con.GetDataTable("Select GRUPPE, ID_NR, LFDNR FROM STA_ADR_STD");
            // The bar's maximum is the row count, with step 1. ProceedStep is routed to
            // ProgressBarValueAdd, so the mapping object's steps move this bar.
            Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            // The CRM connection and table code are set whether or not the user agrees to a
            // rebuild below.
            Cfg.CurrentAddresses.SetBelteRelConnection();
            Cfg.CurrentAddresses.ProceedStep += Raise_ImportClass_ProgressBarValueAdd;
            // The table code passed here is AD. The other entities use OBJ, ANF, AKT and DOC,
            // matching the codes used when creating Mkm.
            Cfg.CurrentAddresses.CurrentTable = "AD";
            // The modal prompt blocks the run until it is answered. Answering No skips
            // EstablishIDMappingTable completely, even when Neu is true. The bar is disposed
            // either way.
            if (System.Windows.Forms.MessageBox.Show("Soll das Adressmapping aktuallisiert werden?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Cfg.CurrentAddresses.EstablishIDMappingTable(dt, Neu);
            }


            Raise_ImportClass_SetInformationMessage("Adressmapping eingelesen...");
            Raise_ImportClass_ProgressBarDispose();
            #endregion
            #region Objekt
            Raise_ImportClass_SetInformationMessage("Lese Objektmapping ein...");
            // Estate IDs come from STA_OBJ_STD and are handled like addresses, with table code
            // OBJ.
            dt = Con.GetDataTable("Select GRUPPE, ID_NR, LFDNR FROM STA_OBJ_STD");
            Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            Cfg.CurrentEstates.SetBelteRelConnection();
            Cfg.CurrentEstates.ProceedStep += Raise_ImportClass_ProgressBarValueAdd;
            Cfg.CurrentEstates.CurrentTable = "OBJ";
            if (System.Windows.Forms.MessageBox.Show("Soll das Objektmapping aktuallisiert werden?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Cfg.CurrentEstates.EstablishIDMappingTable(dt, Neu);
            }

           
            Raise_ImportClass_SetInformationMessage("Objektmapping eingelesen...");
            Raise_ImportClass_ProgressBarDispose();
            #endregion
            #region Anfrage
            Raise_ImportClass_SetInformationMessage("Lese Anfragenmapping ein...");
            // Enquiry IDs come from STA_INT_STD and go to CurrentEnquireies, with table code ANF.
            dt = Con.GetDataTable("Select GRUPPE, ID_NR, LFDNR FROM STA_INT_STD");
            Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            Cfg.CurrentEnquireies.SetBelteRelConnection();
            Cfg.CurrentEnquireies.ProceedStep += Raise_ImportClass_ProgressBarValueAdd;
            Cfg.CurrentEnquireies.CurrentTable = "ANF";
            if (System.Windows.Forms.MessageBox.Show("Soll das Anfragenmapping aktuallisiert werden?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Cfg.CurrentEnquireies.EstablishIDMappingTable(dt, Neu);
            }

            Raise_ImportClass_SetInformationMessage("Anfragenmapping eingelesen...");
            Raise_ImportClass_ProgressBarDispose();
            #endregion
            #region Aktivität
            Raise_ImportClass_SetInformationMessage("Lese Aktivitätenmapping ein...");
            // Activity IDs come from KON_KONTAKTE. The aliases turn KONTAKT_ID_NR and
            // KONTAKT_LFDNR into ID_NR and LFDNR. There is no GRUPPE column.
            dt = Con.GetDataTable("Select KONTAKT_ID_NR AS ID_NR, KONTAKT_LFDNR AS LFDNR FROM KON_KONTAKTE");
            Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            Cfg.CurrentActivities.SetBelteRelConnection();
            Cfg.CurrentActivities.ProceedStep += Raise_ImportClass_ProgressBarValueAdd;
            Cfg.CurrentActivities.CurrentTable = "AKT";
            if (System.Windows.Forms.MessageBox.Show("Soll das Aktivitätenmapping aktuallisiert werden?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Cfg.CurrentActivities.EstablishIDMappingTable(dt, Neu);
            }

            Raise_ImportClass_SetInformationMessage("Aktivitätenmapping eingelesen...");
            Raise_ImportClass_ProgressBarDispose();
            #endregion
            #region Notiz
            Raise_ImportClass_SetInformationMessage("Lese Notizenmapping ein...");
            // Note IDs come from VTX_NOTIZEN with the same aliasing. The table code is DOC, which
            // is not one of the codes passed to MKM_Create.
            dt = Con.GetDataTable("Select NOTIZ_ID_NR AS ID_NR, NOTIZ_LFDNR AS LFDNR FROM VTX_NOTIZEN");
            Raise_ImportClass_ProgressBarInit(dt.Rows.Count, 1);
            Cfg.CurrentNotices.SetBelteRelConnection();
            Cfg.CurrentNotices.ProceedStep += Raise_ImportClass_ProgressBarValueAdd;
            Cfg.CurrentNotices.CurrentTable = "DOC";
            if (System.Windows.Forms.MessageBox.Show("Soll das Notizenmapping aktuallisiert werden?", System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Cfg.CurrentNotices.EstablishIDMappingTable(dt, Neu);
            }

            Raise_ImportClass_SetInformationMessage("Notizenmapping eingelesen...");
            Raise_ImportClass_ProgressBarDispose();
            #endregion
        }

        #endregion
        /// <summary>
        /// Runs from Init once the connection works. Each of the eleven categories has its own try
        /// block, so a failing query only logs its error and the rest still load. It fills static
        /// name-to-key dictionaries and name arrays, and the Cfg hash tables keyed by SCHL_NR.
        /// </summary>
        private void InitConfigurations()
        {
            string sql = "";
            DataTable dt = null;


            //Aktivitätenarten
            try
            {
                string[] arr;
                int index;

                sql = "";
                sql += GetAktivitätenartenSql();

                // The full SQL text is logged before each query. The line breaks built into each
                // Get*Sql string appear in this message.
                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                // The array has one slot per row and is assigned to the static class only after
                // the loop finishes. An exception partway through leaves the old array but a
                // partly updated dictionary.
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    // DataRow lookup by column name is case-insensitive, so Bezeichnung finds the
                    // BEZEICHNUNG column of the activity query.
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    // The dictionary is never cleared here. On duplicate names the first key wins:
                    // if keys 12 and 40 are both named Büro, the dictionary keeps Büro→12. The
                    // array still holds Büro twice, and the hash table gets both rows. On a repeat
                    // Init, old entries stay.
                    if (!(SourceActivityTypes.ActivityTypeIds.ContainsKey(arr[index])))
                    {
                        SourceActivityTypes.ActivityTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    // The Cfg hash table is keyed by SCHL_NR, so it receives every row, including
                    // rows whose names are duplicates.
                    Cfg.ActivityTypeMapping.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceActivityTypes.ActivityTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Aktivitätenarten:\r\n" + ex.Message);
            }

            //Flächenarten
            try
            {
                string[] arr;
                int index;

                sql = GetFlächenartenSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                // The area types are loaded the same way as activity types: a name array in query
                // order, a name-to-key dictionary where the first key wins, and every row in the
                // Cfg hash table.
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    if (!(SourceAreaFieldTypes.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceAreaFieldTypes.FieldTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    Cfg.AreaFieldTypeMappings.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceAreaFieldTypes.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Flächenarten:\r\n" + ex.Message);
            }

            //Zweck
            try
            {
                string[] arr;
                int index;

                sql = GetZweckSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    if (!(SourceReasonFieldTypes.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceReasonFieldTypes.FieldTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    Cfg.ReasonFieldTypeMappings.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceReasonFieldTypes.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren des Zwecks:\r\n" + ex.Message);
            }

            //Geolage
            try
            {
                string[] arr;
                int index;

                sql = GetGeolagenSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    if (!(SourceGeolageFieldTypes.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceGeolageFieldTypes.FieldTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    Cfg.GeolageFieldTypeMappings.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceGeolageFieldTypes.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Geolagen:\r\n" + ex.Message);
            }

            //Objektarten
            try
            {
                string[] arr;
                int index;

                sql = GetObjektartenSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    if (!(SourceObjektartFieldTypes.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceObjektartFieldTypes.FieldTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    Cfg.ObjektartFieldTypeMappings.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceObjektartFieldTypes.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Objektarten:\r\n" + ex.Message);
            }

            //Status
            try
            {
                string[] arr;
                int index;

                sql = GetStatusSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    // For status, the code is both key and value, and no Cfg hash table is filled.
                    // A code found in two source tables appears twice in the array but once in the
                    // dictionary.
                    arr[index] = dt.Rows[index]["Status"].ToString();
                    if (!(SourceStatus.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceStatus.FieldTypeIds.Add(arr[index], arr[index]);
                    }
                }
                SourceStatus.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale Status:\r\n" + ex.Message);
            }

            //BKZ
            try
            {
                string[] arr;
                int index;

                sql = GetBKZSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    // BKZ values come from the alias Wert. As with status, the value is its own
                    // key and Cfg gets no hash table entries.
                    arr[index] = dt.Rows[index]["Wert"].ToString();
                    if (!(SourceBKZ.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceBKZ.FieldTypeIds.Add(arr[index], arr[index]);
                    }
                }
                SourceBKZ.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Merkmale BKZ:\r\n" + ex.Message);
            }

            //Extras
            try
            {
                string[] arr;
                int index;

                sql = GetExtrasSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    if (!(SourceExtrasFieldTypes.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceExtrasFieldTypes.FieldTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    Cfg.ExtrasFieldTypeMappings.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceExtrasFieldTypes.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Extras:\r\n" + ex.Message);
            }

            //Infrastruktur
            try
            {
                string[] arr;
                int index;

                sql = GetInfrastrukturSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    if (!(SourceInfrastrukturFieldTypes.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceInfrastrukturFieldTypes.FieldTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    Cfg.InfrastrukturFieldTypeMappings.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceInfrastrukturFieldTypes.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Infrastruktur:\r\n" + ex.Message);
            }

            //Orte
            try
            {
                string[] arr;
                int index;

                sql = GetOrteSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    if (!(SourceOrteFieldTypes.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceOrteFieldTypes.FieldTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    Cfg.OrteFieldTypeMappings.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceOrteFieldTypes.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Orte:\r\n" + ex.Message);
            }

            //Lagestruktur
            try
            {
                string[] arr;
                int index;

                sql = GetLagestrukturSql();

                Raise_ImportClass_SetInformationMessage("Ermittle Daten:\r\n" + sql);

                dt = Con.GetDataTable(sql);
                Raise_ImportClass_SetInformationMessage("Daten ermittelt. Zeilen: " + dt.Rows.Count.ToString());
                arr = new string[dt.Rows.Count];

                for (index = 0; index < dt.Rows.Count; index++)
                {
                    // Because the Lagestruktur query is ordered by key, this array is in key
                    // order, unlike the other categories.
                    arr[index] = dt.Rows[index]["Bezeichnung"].ToString();
                    if (!(SourceLageStrukturFieldTypes.FieldTypeIds.ContainsKey(arr[index])))
                    {
                        SourceLageStrukturFieldTypes.FieldTypeIds.Add(arr[index], dt.Rows[index]["SCHL_NR"].ToString());
                    }

                    Cfg.LageStrukturFieldTypeMappings.AddItemToHashTable(dt.Rows[index]["SCHL_NR"].ToString(), arr[index]);

                }
                SourceLageStrukturFieldTypes.FieldTypes = arr;
            }
            catch (Exception ex)
            {
                Raise_ImportClass_SetInformationMessage("Fehler beim Initialisieren der Lagestruktur:\r\n" + ex.Message);
            }

         

        }

        #region SqlStatements

        /// <summary>
        /// Unlike the other lookups, this query returns every activity type, not only those the
        /// data uses. DISTINCT removes repeated key/name pairs.
        /// </summary>
        internal string GetAktivitätenartenSql()
        {
            string sql = "";
            sql += "SELECT DISTINCT SCHL_NR, BEZEICHNUNG FROM STR_KONT_ARTEN Order By BEZEICHNUNG";



            return sql;
        }

        /// <summary>
        /// Returns each key in STR_SCHL_Felder that is referenced by any of the four EH_n_FL_ART
        /// columns of STA_INT_SPEZ or the five of STA_OBJ_SPEZ. The IN filters list each key once,
        /// however many rows use it.
        /// </summary>
        internal string GetFlächenartenSql()
        {
            string sql = "";
            sql += "Select SCHL_NR, Bezeichnung from STR_SCHL_Felder \r\n";
            sql += "where SCHL_NR in ( \r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_INT_SPEZ \r\n";
            sql += "inner join STR_SCHL_Felder on STA_INT_SPEZ.EH_1_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_SPEZ.EH_2_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_SPEZ.EH_3_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_SPEZ.EH_4_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") OR SCHL_NR in ( \r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_OBJ_SPEZ \r\n";
            sql += "inner join STR_SCHL_Felder on STA_OBJ_SPEZ.EH_1_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.EH_2_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.EH_3_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.EH_4_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.EH_5_FL_ART = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "order by Bezeichnung \r\n";


            return sql;
        }

        /// <summary>
        /// Collects purpose keys referenced by the four Zweck_SL columns of STA_INT_STD or the
        /// eight Eignung_Zweck_SL columns of STA_OBJ_SPEZ. It keeps the key-then-name column order
        /// that FillConfigWithFreshMapping relies on.
        /// </summary>
        internal string GetZweckSql()
        {
            string sql = "";
            sql += "select SCHL_NR, Bezeichnung from STR_SCHL_Felder \r\n";
            sql += "where SCHL_NR in ( \r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_INT_STD \r\n";
            sql += "inner join str_schl_felder on STA_INT_STD.Zweck_SL_1 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Zweck_SL_2 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Zweck_SL_3 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Zweck_SL_4 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") or SCHL_NR in ( \r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_OBJ_SPEZ \r\n";
            sql += "inner join STR_SCHL_Felder on STA_OBJ_SPEZ.Eignung_Zweck_SL_1 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.Eignung_Zweck_SL_2 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.Eignung_Zweck_SL_3 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.Eignung_Zweck_SL_4 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.Eignung_Zweck_SL_5 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.Eignung_Zweck_SL_6 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.Eignung_Zweck_SL_7 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_SPEZ.Eignung_Zweck_SL_8 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "order by Bezeichnung \r\n";


            return sql;
        }

        /// <summary>
        /// Collects geolocation keys from the ten OBJ_GEOLAGE_SL columns of STA_INT_STD and the two
        /// OBJ_LAGEGEOSL columns of STA_OBJ_STD, ordered by name.
        /// </summary>
        internal string GetGeolagenSql()
        {
            string sql = "";

            sql += "Select SCHL_NR, BEZEICHNUNG from STR_SCHL_Felder \r\n";
            sql += "where SCHL_NR in ( \r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_INT_STD \r\n";
            sql += "inner join STR_SCHL_Felder \r\n";
            sql += "on STA_INT_STD.OBJ_GEOLAGE_SL_1 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_2 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_3 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_4 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_5 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_6 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_7 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_8 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_9 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJ_GEOLAGE_SL_10 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") or SCHL_NR in  (\r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_OBJ_STD \r\n";
            sql += "inner join STR_SCHL_Felder \r\n";
            sql += "on STA_OBJ_STD.OBJ_LAGEGEOSL_1 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.OBJ_LAGEGEOSL_2 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "order by BEZEICHNUNG \r\n";

            return sql;
        }

        /// <summary>
        /// Object types come from STR_OBJ_ARTEN, not STR_SCHL_Felder. They are referenced by ten
        /// OBJEKT_ART_SL columns on enquiries and the single OBJ_ARTSL column on estates.
        /// </summary>
        internal string GetObjektartenSql()
        {
            string sql = "";

            sql += "Select SCHL_NR, BEZEICHNUNG from STR_OBJ_ARTEN \r\n";
            sql += "where SCHL_NR in ( \r\n";
            sql += "select STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "FROM STA_INT_STD \r\n";
            sql += "inner join STR_OBJ_ARTEN \r\n";
            sql += "on STA_INT_STD.OBJEKT_ART_SL_1 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_2 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_3 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_4 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_5 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_6 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_7 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_8 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_9 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_ART_SL_10 = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "OR SCHL_NR in ( \r\n";
            sql += "select STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += "FROM STA_OBJ_STD \r\n";
            sql += "inner join STR_OBJ_ARTEN on STA_OBJ_STD.OBJ_ARTSL = STR_OBJ_ARTEN.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "order by BEZEICHNUNG \r\n";

            return sql;
        }

        /// <summary>
        /// Three selects joined by UNION, one per source table. Each is limited to the
        /// MAS_COMB_WERTE rows describing that table's STATUS field. A status code without such a
        /// row is dropped by the inner join. The column order matches the positional reads in
        /// FillConfigWithFreshMapping.
        /// </summary>
        internal string GetStatusSql()
        {
            string sql = "";

            sql = "";
            sql += "Select DISTINCT [Status],DB_TABLENAME, MAS_COMB_WERTE.BESCHREIBUNG  from STA_ADR_STD INNER JOIN MAS_COMB_WERTE ON MAS_COMB_WERTE.CODE = STA_ADR_STD.STATUS \r\n";
            sql += "WHERE MAS_COMB_WERTE.DB_TABLENAME = 'STA_ADR_STD' AND DB_FELDNAME = 'STATUS' \r\n";
            sql += "UNION \r\n";
            sql += "Select DISTINCT [Status],DB_TABLENAME, MAS_COMB_WERTE.BESCHREIBUNG  from STA_INT_STD INNER JOIN MAS_COMB_WERTE ON MAS_COMB_WERTE.CODE = STA_INT_STD.STATUS \r\n";
            sql += "WHERE MAS_COMB_WERTE.DB_TABLENAME = 'STA_INT_STD' AND DB_FELDNAME = 'STATUS' \r\n";
            sql += "UNION \r\n";
            sql += "Select DISTINCT [Status],DB_TABLENAME , MAS_COMB_WERTE.BESCHREIBUNG  from STA_OBJ_STD INNER JOIN MAS_COMB_WERTE ON MAS_COMB_WERTE.CODE = STA_OBJ_STD.STATUS \r\n";
            sql += "WHERE MAS_COMB_WERTE.DB_TABLENAME = 'STA_OBJ_STD' AND DB_FELDNAME = 'STATUS' \r\n";
            return sql;
        }

        /// <summary>
        /// Groups BKZ in each of the three tables, and UNION removes values repeated across tables.
        /// NULL and empty values are filtered only after the union. The single column is aliased to
        /// Wert, which InitConfigurations reads by name.
        /// </summary>
        internal string GetBKZSql()
        {
            string sql = "";

            sql += "Select BKZ as [Wert] from \r\n";
            sql += "( \r\n";
            sql += "Select BKZ from STA_ADR_STD \r\n";
            sql += "group by BKZ \r\n";
            sql += "UNION \r\n";
            sql += "Select BKZ from STA_INT_STD \r\n";
            sql += "group by BKZ \r\n";
            sql += "UNION \r\n";
            sql += "Select BKZ from STA_OBJ_STD \r\n";
            sql += "group by BKZ \r\n";
            sql += ") as t1 \r\n";
            sql += "where BKZ is not null and BKZ <> '' \r\n";

            return sql;
        }

        /// <summary>
        /// Extras keys come from five Extras_SL columns on enquiries and eight EXTRA_SL columns on
        /// estates. The lowercase column names still match Bezeichnung in InitConfigurations,
        /// because DataRow lookup ignores case.
        /// </summary>
        internal string GetExtrasSql()
        {
            string sql = "";

            sql += "Select schl_nr, bezeichnung from str_schl_felder \r\n";
            sql += "where schl_nr in ( \r\n";
            sql += "select str_schl_felder.schl_nr \r\n";
            sql += "FROM STA_INT_STD \r\n";
            sql += "inner join str_schl_felder \r\n";
            sql += "on STA_INT_STD.Extras_SL_1 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Extras_SL_2 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Extras_SL_3 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Extras_SL_4 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Extras_SL_5 = str_schl_felder.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "OR schl_nr in ( \r\n";
            sql += "select str_schl_felder.schl_nr \r\n";
            sql += "FROM STA_OBJ_STD \r\n";
            sql += "inner join str_schl_felder \r\n";
            sql += "on STA_OBJ_STD.EXTRA_SL1 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.EXTRA_SL2 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.EXTRA_SL3 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.EXTRA_SL4 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.EXTRA_SL5 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.EXTRA_SL6 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.EXTRA_SL7 = str_schl_felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.EXTRA_SL8 = str_schl_felder.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "order by Bezeichnung \r\n";
            return sql;
        }

        /// <summary>
        /// Infrastructure keys come from the five Infra_Struktur columns on enquiries and the five
        /// OBJ_INFRASTRUKSL columns on estates.
        /// </summary>
        internal string GetInfrastrukturSql()
        {
            string sql = "";

            sql += "Select SCHL_NR, Bezeichnung from STR_SCHL_Felder \r\n";
            sql += "where SCHL_NR in ( \r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_INT_STD \r\n";
            sql += "inner join STR_SCHL_Felder \r\n";
            sql += "on STA_INT_STD.Infra_Struktur1 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Infra_Struktur2 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Infra_Struktur3 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Infra_Struktur4 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.Infra_Struktur5 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "OR SCHL_NR in ( \r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_OBJ_STD \r\n";
            sql += "inner join STR_SCHL_Felder \r\n";
            sql += "on STA_OBJ_STD.OBJ_INFRASTRUKSL_1 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.OBJ_INFRASTRUKSL_2 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.OBJ_INFRASTRUKSL_3 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.OBJ_INFRASTRUKSL_4 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.OBJ_INFRASTRUKSL_5 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "order by Bezeichnung \r\n";
            return sql;
        }

        /// <summary>
        /// Places come from STR_Orte. They are referenced by ten OBJEKT_Ort_SL columns on enquiries
        /// and the single OBJ_ORTSL column on estates.
        /// </summary>
        internal string GetOrteSql()
        {
            string sql = "";

            sql += "Select SCHL_NR, BEZEICHNUNG from STR_Orte \r\n";
            sql += "where SCHL_NR in ( \r\n";
            sql += "select STR_Orte.SCHL_NR \r\n";
            sql += "FROM STA_INT_STD \r\n";
            sql += "inner join STR_Orte \r\n";
            sql += "on STA_INT_STD.OBJEKT_Ort_SL_1 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_2 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_3 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_4 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_5 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_6 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_7 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_8 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_9 = STR_Orte.SCHL_NR \r\n";
            sql += "OR STA_INT_STD.OBJEKT_Ort_SL_10 = STR_Orte.SCHL_NR \r\n";
            sql += ") or SCHL_NR in  (\r\n";
            sql += "select STR_Orte.SCHL_NR \r\n";
            sql += "FROM STA_OBJ_STD \r\n";
            sql += "inner join STR_Orte \r\n";
            sql += "on STA_OBJ_STD.OBJ_ORTSL = STR_Orte.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "order by BEZEICHNUNG \r\n";

            return sql;
        }

        /// <summary>
        /// Uses only STA_OBJ_STD, through its two OBJ_LAGESTRUKSL columns. It is the one lookup
        /// sorted by key rather than by name.
        /// </summary>
        internal string GetLagestrukturSql()
        {
            string sql = "";

            sql += "Select SCHL_NR, Bezeichnung from STR_SCHL_Felder \r\n";
            sql += "where SCHL_NR in ( \r\n";
            sql += "select STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "FROM STA_OBJ_STD \r\n";
            sql += "inner join STR_SCHL_Felder \r\n";
            sql += "on STA_OBJ_STD.OBJ_LAGESTRUKSL_1 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += "OR STA_OBJ_STD.OBJ_LAGESTRUKSL_2 = STR_SCHL_Felder.SCHL_NR \r\n";
            sql += ") \r\n";
            sql += "order by schl_nr \r\n";

            return sql;

        }

        #endregion
        #region Importfunktioen
        /// <summary>
        /// Performs an address-only update. It rebuilds the ID mappings with the same prompts as
        /// Import, then calls the address importer with Import(true). It does not run SetMkm, does
        /// not stamp LastAddressImport and does not save Cfg.
        /// </summary>
        public void ImportKeyword()
        {
            if (Con == null)
            {
                Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }

            if (!Con.GetInitState())
            {
                Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }
            Raise_ImportClass_SetInformationMessage("##########################");
            Raise_ImportClass_SetInformationMessage("#Update        gestartet.#");
            Raise_ImportClass_SetInformationMessage("##########################");
            // An exception from the existence probe inside InitItemMappings leaves this method
            // before any address is touched.
            InitItemMappings();

            
            if (Cfg.Adresses)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Adressen.");

                ImportAdresses Importer = new ImportAdresses(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              
                // What the true argument changes is decided inside ImportAdresses. Here it only
                // separates this path from Import's call with no argument.
                Importer.Import(true);
 
 
            }
        }
        /// <summary>
        /// Hauptfunktion zum importieren von Daten
        /// </summary>
        public void Import()
        {
            // The timestamp is taken once, before anything runs, so every Last*Import value is the
            // start of the whole run. For example, if a run starts at 10:00 and estates finish at
            // 11:05, the estate stamp is still 10:00.
            DateTime jetzt = DateTime.Now;

            if (Con == null)
            {
                Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }

            if (!Con.GetInitState())
            {
                Raise_ImportClass_SetInformationMessage("Ixbeno Datenbankverbindung wurde nicht initialisiert.");
                return;
            }

            Raise_ImportClass_SetInformationMessage("##########################");
            Raise_ImportClass_SetInformationMessage("#Importvorgang gestartet.#");
            Raise_ImportClass_SetInformationMessage("##########################");
            // The ID mapping tables are prepared, or confirmed by the user, before any importer
            // runs.
            InitItemMappings();

            // Categories run in a fixed order: addresses, enquiries, estates, activities,
            // attachments, pictures. There is no try block, so an exception ends the run and skips
            // the later categories and the closing banner.
            if (Cfg.Adresses)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Adressen.");

                ImportAdresses Importer = new ImportAdresses(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                // For addresses, enquiries and estates, records are imported first and SetMkm runs
                // after that, using the same importer instance.
                Importer.Import();

                Importer.SetMkm();

                Raise_ImportClass_SetInformationMessage("Verarbeitung der Adressen beendet.");
                Cfg.LastAddressImport = jetzt;
                // Cfg is saved after each stamped category, so a failure in a later category keeps
                // the timestamps already written.
                Cfg.Save();
            }
            if (Cfg.Enquiries)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Anfragen.");

                ImportEnquiries Importer = new ImportEnquiries(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                Importer.Import();

                Importer.SetMkm();

                Raise_ImportClass_SetInformationMessage("Verarbeitung der Anfragen beendet.");
                Cfg.LastEnquiryImport = jetzt;
                Cfg.Save();
            }
            if (Cfg.Estates)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Objekte.");

                ImportEstates Importer = new ImportEstates(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                Importer.Import();

                Importer.SetMkm();
                
                Raise_ImportClass_SetInformationMessage("Verarbeitung der Objekte beendet.");
                Cfg.LastPropertyImport = jetzt;
                Cfg.Save();
            }
            // Activities get no SetMkm call. Their finish sets both LastActivityImport and
            // LastNoticeImport to the run's start time.
            if (Cfg.Activities)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Aktivitäten.");

                ImportActivities Importer = new ImportActivities(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                Importer.Import();

                Raise_ImportClass_SetInformationMessage("Verarbeitung der Aktivitäten beendet.");
                Cfg.LastActivityImport = jetzt;
                Cfg.LastNoticeImport = jetzt;
                Cfg.Save();
            }
            // Attachments and pictures set no timestamp and do not save Cfg.
            if (Cfg.Attachments)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Anhänge.");

                ImportDocuments Importer = new ImportDocuments(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                Importer.Import();

                Raise_ImportClass_SetInformationMessage("Verarbeitung der Anhänge beendet.");
            }
            if (Cfg.Pictures)
            {
                Raise_ImportClass_SetInformationMessage("Verarbeite Bilder.");

                ImportPictures Importer = new ImportPictures(ImportController, Cfg, Con);

                Importer.ProgressBarDispose += Raise_ImportClass_ProgressBarDispose;
                Importer.ProgressBarInit += Raise_ImportClass_ProgressBarInit;
                Importer.ProgressBarValueAdd += Raise_ImportClass_ProgressBarValueAdd;
                Importer.RefreshForm += Raise_ImportClass_RefreshForm;
                Importer.SetInformationMessage += Raise_ImportClass_SetInformationMessage;              

                Importer.Import();

                Raise_ImportClass_SetInformationMessage("Verarbeitung der Bilder beendet.");
            }
            Raise_ImportClass_SetInformationMessage("##########################");
            Raise_ImportClass_SetInformationMessage("#Importvorgang beendet.###");
            Raise_ImportClass_SetInformationMessage("##########################");
        }
        #endregion
        #region Methoden von import.cs
        /// <summary>
        /// Initialisiert  Verbindung zu SourceDatenbank
        /// </summary>
        /// <returns>Status der Verbindung</returns>
        internal BaseConnection InitSourceDBConnection()
        {
            // The source connection is built from Cfg's connection settings, according to
            // ConnectionType. The catch only rethrows, so Init's catch receives the original
            // exception.
            try
            {
                switch(Cfg.ConnectionType)
                {
                    case Config.ConMode.SQL:
                        // SqlCon is assigned before InitConnection, so the property still holds
                        // this object if opening throws.
                        SqlCon = new SQL();
                        SqlCon.DataSource = Cfg.Datasource;
                        SqlCon.Database = Cfg.Database;
                        SqlCon.User = Cfg.User;
                        SqlCon.Password = Cfg.Pass;
                        SqlCon.InitConnection(1000000);
                        return SqlCon;
                    case Config.ConMode.Access:
                        // The Access branch sets no Database value. The data source alone
                        // identifies the file.
                        AccessCon = new Access();
                        AccessCon.DataSource = Cfg.Datasource;
                        AccessCon.User = Cfg.User;
                        AccessCon.Password = Cfg.Pass;
                        AccessCon.InitConnection();
                        return AccessCon;
                    default:
                         // For any other mode, the current SqlCon field is returned unchanged,
                         // whatever it held before.
                         return SqlCon;
                }
                
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        
        
        #endregion
        #region Rasiedfunktionen

        /// <summary>
        /// The timestamp is taken once, so the log line and the event text are identical. DateTime
        /// is turned into text with the current culture's default format.
        /// </summary>
        private void Raise_ImportClass_SetInformationMessage(string msg)
        {

            DateTime jetzt = DateTime.Now;
            _log.Write( jetzt + ": " + msg);
            if (SetInformationMessage != null)
            {
                SetInformationMessage(jetzt + ": " + msg);
            }
        }
        /// <summary>
        /// Each raise helper checks for subscribers first, so raising an event nobody listens to
        /// does nothing. The helpers are also attached as handlers to importer events, so their
        /// signatures must match those delegate types.
        /// </summary>
        private void Raise_ImportClass_RefreshForm()
        {
            if (RefreshForm != null)
            {
                RefreshForm();
            }
        }
        private void Raise_ImportClass_ProgressBarValueAdd()
        {
            if (ProgressBarValueAdd != null)
            {
                ProgressBarValueAdd();
            }
        }
        /// <summary>
        /// Both values are passed through unchanged. InitItemMappings passes the row count of the
        /// current source table with a step length of 1.
        /// </summary>
        private void Raise_ImportClass_ProgressBarInit(int maximum, int stepLength)
        {
            if (ProgressBarInit != null)
            {
                ProgressBarInit(maximum, stepLength);
            }
        }
        /// <summary>
        /// InitItemMappings calls this after each entity, even when the user declined the rebuild.
        /// </summary>
        private void Raise_ImportClass_ProgressBarDispose()
        {
            if (ProgressBarDispose != null)
            {
                ProgressBarDispose();
            }
        }
        #endregion
    }
}

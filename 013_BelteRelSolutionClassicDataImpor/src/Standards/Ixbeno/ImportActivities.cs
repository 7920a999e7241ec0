/*
 * Turns Ixbeno contact records and note records into activities for the shared import batch.
 * Import loads both source tables in LoadImportData, then ImportData walks the contacts and then
 * the notes. For each row it resolves a DSN, the activity type and the linked address and estate,
 * and adds the activity to ImpController.FfImport. The base class's CheckItemCountReady writes and
 * resets that batch every ImportItemCount rows and once more after each pass. Progress and
 * messages go out through the base class events.
 */
using System;
using System.Linq;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using System.Data;
using Microsoft.VisualBasic;
using System.Windows.Forms;


namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    public class ImportActivities : ImportClass
    {
        #region Property-Var

        /// <summary>
        /// Both tables hold the full source data between LoadImportData and ImportData, which
        /// expects both to be filled.
        /// </summary>
        private DataTable _kontakte;
        private DataTable _vtx_notizen;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ImportClass class.
        /// </summary>
        public ImportActivities(Controller controller, Config cfg, BaseConnection connection)
            : base(controller, cfg, connection)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets the Kontakte.
        /// </summary>
        public DataTable Kontakte
        {
            get { return _kontakte; }
            set { _kontakte = value; }
        }

        /// <summary>
        /// Gets/Sets the VTX_Notizen.
        /// </summary>
        public DataTable VTX_Notizen
        {
            get { return _vtx_notizen; }
            set { _vtx_notizen = value; }
        }
        #endregion



        #region Methods Private
        public override void Import()
        {
            // Loading must run first, since ImportData reads the tables it fills.
            LoadImportData();
            ImportData();
        }

        internal override void LoadImportData()
        {
            string sSql = string.Empty;

            sSql = "Select * from [KON_KONTAKTE]";

            Kontakte = Connection.GetDataTable(sSql);

            sSql = "Select * from [VTX_Notizen]";

            VTX_Notizen = Connection.GetDataTable(sSql);
        }

        internal override void ImportData()
        {
            string imported_dsn = string.Empty;

            Activity omoAct;

            int intDbCounter = 1;

            // The progress bar advances one step per ImportItemCount rows; ImportItemCount must be
            // non-zero, since the modulo checks below would throw.
            Event_ProgressBarInit(Kontakte.Rows.Count, ImpConfig.ImportItemCount);
            foreach (DataRow kontakt in Kontakte.Rows)
            {
                // Lets the Windows Forms UI process pending messages during the long loop.
                Application.DoEvents();

                if (intDbCounter % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                try
                {
                    // The flush check runs before the current row is added, so with
                    // ImportItemCount 100 the first batch, written at row 100, holds rows 1 to 99,
                    // and later batches hold 100 rows each; errors are only reported and the loop
                    // continues.
                    CheckItemCountReady(intDbCounter);
                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }

                #region Pendenzen
                omoAct = new Activity();
                // Looks up a DSN already known for this contact by KONTAKT_ID_NR and KONTAKT_LFDNR
                // with an empty group; a hit keeps the same identifier, otherwise a new upper-case
                // GUID is used.
                imported_dsn = ImpConfig.CurrentActivities.GetItemDSNByIds(
                    kontakt["KONTAKT_ID_NR"].ToString(),
                    kontakt["KONTAKT_LFDNR"].ToString(),
                    "");

                if (imported_dsn != string.Empty)
                {
                    omoAct.Id.Dsn = imported_dsn;
                }
                else
                {
                    omoAct.Id.Dsn = Guid.NewGuid().ToString().ToUpper();
                }

                // Maps the Ixbeno Kontakt_Art to the BelteRel activity type, whose DSN and name
                // are set below and whose Ixbeno name prefixes the subject.
                ActivityTypeMapping act = ImpConfig.ActivityTypeMapping.GetActivityTypeByIxbenoId(kontakt["Kontakt_Art"].ToString());

                // The DSN also serves as the FF id and the external id.
                omoAct.Id.FF = omoAct.Id.Dsn;
                omoAct.Id.Extern = omoAct.Id.Dsn;
                omoAct.Id.ActivityTypeId = act.BelteRelFieldDSN;
                omoAct.ActivityType = act.BelteRelFieldName;

                omoAct.Date = (kontakt["KONTAKT_DATUM"].ToString());
                omoAct.Amount = kontakt["KOSTEN_VERBUCHUNG"].ToString();
                omoAct.Resubmissiondate = kontakt["WIEDERVORLAGEDATUM"].ToString();
                omoAct.Subject = (act.IxbenoFieldName + " - " + kontakt["Bemerkung"].ToString());

                omoAct.Done = "1";
                // Finds the address keys linked to the contact's INT record; SqlValue doubles
                // quotes in each value.
                string Sql = "Select Gruppe_ADR, ID_NR_ADR, LFDNR_ADR From STA_INT_STD Where ID_NR = '" + SqlValue(kontakt["INT_ID_NR"].ToString()) + "' AND LFDNR = '" + SqlValue(kontakt["INT_LFDNR"].ToString()) + "' AND GRUPPE = '" + SqlValue(kontakt["INT_GRUPPE"].ToString()) + "'";

                DataTable oDt = Connection.GetDataTable(Sql);

                // Only the first matching row is used; with no match, the activity keeps no
                // address.
                if (oDt.Rows.Count > 0)
                {
                    omoAct.Id.Address = ImpConfig.CurrentAddresses.GetItemDSNByIds(
                    oDt.Rows[0]["ID_NR_ADR"].ToString(),
                    oDt.Rows[0]["LFDNR_ADR"].ToString(),
                    oDt.Rows[0]["Gruppe_ADR"].ToString());
                }
                

                omoAct.Id.Estate = ImpConfig.CurrentEstates.GetItemDSNByIds(
                    kontakt["OBJ_ID_NR"].ToString(),
                    kontakt["OBJ_LFDNR"].ToString(),
                    kontakt["OBJ_GRUPPE"].ToString());

                // Tags the activity with the import characteristic; only contact activities get
                // it, and notes do not.
                omoAct.Characteristics.Add(new Characteristic(ImpConfig.ImportMKM));

                ImpController.FfImport.Activities.Add(omoAct);

                intDbCounter++;
                #endregion

            }

            // Passing ImportItemCount always satisfies the modulo test, so the remaining partial
            // batch is written after the pass.
            try
            {
                CheckItemCountReady(ImpConfig.ImportItemCount);
            }
            catch (Exception ex)
            {
                Event_SetInformationMessage(ex.Message);
            }

            Event_ProgressBarDispose();
            // The counter and progress bar restart for the note pass.
            intDbCounter = 1;
            Event_ProgressBarInit(VTX_Notizen.Rows.Count, ImpConfig.ImportItemCount);

            foreach (DataRow vtx_Notiz in VTX_Notizen.Rows)
            {

                Application.DoEvents();

                if (intDbCounter % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                try
                {
                    CheckItemCountReady(intDbCounter);
                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }

                #region Pendenzen
                omoAct = new Activity();


                // Note DSNs come from CurrentNotices, keyed by NOTIZ_ID_NR and NOTIZ_LFDNR.
                imported_dsn = ImpConfig.CurrentNotices.GetItemDSNByIds(
                    vtx_Notiz["NOTIZ_ID_NR"].ToString(),
                    vtx_Notiz["NOTIZ_LFDNR"].ToString(),
                    "");

                if (imported_dsn != string.Empty)
                {
                    omoAct.Id.Dsn = imported_dsn;
                }
                else
                {
                    omoAct.Id.Dsn = Guid.NewGuid().ToString().ToUpper();
                }

                omoAct.Id.FF = omoAct.Id.Dsn;
                omoAct.Id.Extern = omoAct.Id.Dsn;
                // Every note becomes an Aktennotiz activity, with the note date used as both date
                // and resubmission date and the note text as its notice.
                omoAct.Id.ActivityTypeId = ImpConfig.ActivityTypeMapping.GetActivityTypeByBelteRelName("Aktennotiz").BelteRelFieldDSN;
                omoAct.ActivityType = "Aktennotiz";
                omoAct.Date = (vtx_Notiz["Notiz_DATUM"].ToString());
                omoAct.Resubmissiondate = vtx_Notiz["Notiz_DATUM"].ToString();
                omoAct.Subject = (vtx_Notiz["Notiz_Betreff"].ToString());
                omoAct.Notice = vtx_Notiz["Notiz_Text"].ToString();


                omoAct.Done = "1";

                // Same address resolution as in the contact pass.
                string Sql = "Select Gruppe_ADR, ID_NR_ADR, LFDNR_ADR From STA_INT_STD Where ID_NR = '" + SqlValue(vtx_Notiz["INT_ID_NR"].ToString()) + "' AND LFDNR = '" + SqlValue(vtx_Notiz["INT_LFDNR"].ToString()) + "' AND GRUPPE = '" + SqlValue(vtx_Notiz["INT_GRUPPE"].ToString()) + "'";

                DataTable oDt = Connection.GetDataTable(Sql);

                if (oDt.Rows.Count > 0)
                {
                    omoAct.Id.Address = ImpConfig.CurrentAddresses.GetItemDSNByIds(
                    oDt.Rows[0]["ID_NR_ADR"].ToString(),
                    oDt.Rows[0]["LFDNR_ADR"].ToString(),
                    oDt.Rows[0]["Gruppe_ADR"].ToString());
                }



                omoAct.Id.Estate = ImpConfig.CurrentEstates.GetItemDSNByIds(
                    vtx_Notiz["OBJ_ID_NR"].ToString(),
                    vtx_Notiz["OBJ_LFDNR"].ToString(),
                    vtx_Notiz["OBJ_GRUPPE"].ToString());

                ImpController.FfImport.Activities.Add(omoAct);

                intDbCounter++;

                #endregion

                Application.DoEvents();
            }

            // Writes the last note batch.
            try
            {
                CheckItemCountReady(ImpConfig.ImportItemCount);
            }
            catch (Exception ex)
            {
                Event_SetInformationMessage(ex.Message);
            }

            Event_ProgressBarDispose();
        }
        #endregion
        #region Methods Public

        #endregion

        #region Methods Private




        /// <summary>
        /// Returns Aktennotiz whatever source is passed.
        /// </summary>
        private string GetMapping(string source)
        {
            return "Aktennotiz";
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. a'b becomes
        /// a''b.
        /// </summary>
        private static string SqlValue(string value)
        {
            return value.Replace("'", "''");
        }
        #endregion

        #region Methods Public

        #endregion
    }
}

/*
 * Reads activities from a Makler2000 "Aktivitaeten" table and turns each row into an Activity,
 * which it adds to the controller's shared import document. It first fetches only the DcGUID keys,
 * then reloads each full row by its key, so one query runs per activity. Each activity reuses the
 * DSN from an earlier import when one is found, and otherwise gets a new uppercase GUID. Types and
 * characteristics are mapped through ImpConfig, and the progress bar advances once every
 * ImportItemCount rows.
 */
using BelteRel.Solution.Classic.DataImport.PrileLix.Data;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using System.Data;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    public class ImportActivities : ImportClass
    {
        /// <summary>
        /// Holds only the DcGUID column; full rows are fetched one at a time in ImportData.
        /// </summary>
        private DataTable _dtAkt;

        public ImportActivities(Controller controller, Config cfg, ConfigCurrentItems cfgCurrentItems, BelteRel.Solution.Classic.Connectors.BaseConnection connection)
            : base(controller, cfg, cfgCurrentItems, connection)
        { }

        public DataTable DtAkt
        {
            get
            {
                return _dtAkt;
            }
            set
            {
                _dtAkt = value;
            }
        }

        /// <summary>
        /// The order matters: ImportData iterates the table that LoadImportData fills.
        /// </summary>
        public override void Import()
        {
            LoadImportData();
            ImportData();
        }

        internal override void LoadImportData()
        {
            string cmd = string.Empty;
            cmd = "Select DcGUID FROM Aktivitaeten";
            DtAkt = Connection.GetDataTable(cmd);
        }
        internal override void ImportData()
        {
            string currDsn = string.Empty;
            Activity ffAct;
            int i = 1;
            // With 250 rows and a step of 100, the bar advances when i is 100 and 200, since i
            // starts at 1.
            Event_ProgressBarInit(DtAkt.Rows.Count, ImpConfig.ImportItemCount);
            DataRow item = null;
            DataTable dtCurrentItem = null;
            foreach (DataRow row in DtAkt.Rows)
            {
                // Single quotes in the key are doubled so they cannot end the SQL string literal.
                dtCurrentItem = Connection.GetDataTable("Select * from Aktivitaeten where dcGUID = '" + row["DcGUID"].ToString().Replace("'", "''") + "'");
                item = dtCurrentItem.Rows[0];
                Application.DoEvents();
                if (i % ImpConfig.ImportItemCount == 0)
                {
                    Event_ProgressBarValueAdd();
                }

                try
                {
                    // Exceptions from the count check are shown as a message, and the row is still
                    // imported.
                    this.CheckItemCountReady(i);
                }
                catch (System.Exception ex)
                {
                    Event_SetInformationMessage(ex.Message);
                }
                ffAct = new Activity();

                // Looks up by address number, GUID and branch. An empty result means the row was
                // not imported before, so a new uppercase GUID is used. The same value then serves
                // as FF and Extern id.
                currDsn = ConfCurrentItems.CurrentActivities.GetItemADDsnByIds(item["adrnr"].ToString(), item["dcGuid"].ToString(), item["AdrFil"].ToString());

                if (currDsn != string.Empty)
                {
                    ffAct.Id.Dsn = currDsn;
                }
                else
                {
                    ffAct.Id.Dsn = System.Guid.NewGuid().ToString().ToUpper();
                }

                // The activity type is chosen from the Makler2000 action number.
                ActivityTypeMapping at = ImpConfig.ActivityTypeMapping.GetActivityTypeByMakler2000Id(item["aktionsnummer"].ToString());
                ffAct.Id.FF = ffAct.Id.Dsn;
                ffAct.Id.Extern = ffAct.Id.Dsn;
                ffAct.Id.ActivityTypeId = at.BelteRelFieldDSN;
                ffAct.ActivityType = at.BelteRelFieldName;
                ffAct.Date = item["Datum"].ToString();
                // Both dates come from the same column (DataRow name lookup ignores case), so
                // start and end are always equal.
                ffAct.DateTo = item["datum"].ToString();

                ffAct.Resubmissiondate = item["dcChangeDate"].ToString();

                ffAct.Amount = item["Kosten"].ToString();
                // Every imported activity is marked as done.
                ffAct.Done = "1";

                ffAct.Id.Address = ConfCurrentItems.CurrentAddresses.GetItemAdDsnByAdNr(item["adrnr"].ToString(), item["adrFil"].ToString());
                ffAct.Id.Estate = ConfCurrentItems.CurrentEstates.GetItemObjDsnByObAdrNr(item["Obadrnr"].ToString(), item["ObFil"].ToString());

                ffAct.Notice = item["AktText"].ToString();

                ffAct.Characteristics = new Characteristics();
                // Adds two characteristics: the one mapped from the user number BeNr, and the
                // configured import marker.
                ffAct.Characteristics.Add(ImpConfig.BenNameMkmMappings.GetMkmByMakler2000Id(item["BeNr"].ToString()).BelteRelMkmName);
                ffAct.Characteristics.Add(ImpConfig.ImportMKM);

                ffAct.Touch = item["dcChangeDate"].ToString();
                Detail detail;
                detail = new Detail();
                detail.Name = "Angelegt";
                detail.Value = item["dcCreateDate"].ToString();
                ffAct.Details.Add(detail);

                detail = new Detail();
                detail.Name = "NEU_BEN_DSN";
                // The current user's DSN is lowercased with its braces stripped, then reused below
                // as the changer as well as the creator.
                detail.Value = Core.CurrentUserDSN.ToLower().Replace("{", "").Replace("}", "");
                ffAct.Details.Add(detail);

                string userDsn = detail.Value;
                detail = new Detail();
                detail.Name = "ÄN_BEN_DSN";
                detail.Value = userDsn;
                ffAct.Details.Add(detail);

                detail = new Detail();
                detail.Name = "Kennung";
                // Kennung is built from the running counter, so it depends on the row order
                // returned by the key query.
                detail.Value = MakeFFId(i.ToString());
                ffAct.Details.Add(detail);

                ImpController.FfImport.Activities.Add(ffAct);
                i = i + 1;
                if (DoEvents) { Application.DoEvents(); }
            }
            try
            {
                // A final check runs after the loop with the step size itself; its messages are
                // shown the same way, and then the progress bar is disposed.
                this.CheckItemCountReady(ImpConfig.ImportItemCount);
            }
            catch (System.Exception ex)
            {
                Event_SetInformationMessage(ex.Message);
            }
            Event_ProgressBarDispose();
        }
    }
}

/*
 * Turns each row of the source table DOKUMENTE into an Activity and adds it to
 * ImpController.FfImport.Activities. Import first loads the list of DcGUIDs, filtered by
 * AddWherePeriod, then walks them in ImportData. For each GUID the full row is read again. The
 * activity reuses a mapped DSN or gets a new GUID, is linked to its address and estate through
 * ConfCurrentItems, and gets its file attached when the file exists and the option is on. Progress
 * is initialised with the row count, advanced every ImportItemCount rows and disposed at the end.
 */
using System;
using System.IO;
using System.Security;

using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Database;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.Library;
using BelteRel.Solution.Classic.UserInterface;

using BelteRel.Solution.Classic.DataImport.Forms;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    public class ImportDocuments : ImportClass
    {
        /// <summary>
        /// Holds only the DcGUID column. ImportData needs it to be non-null, so LoadImportData must
        /// run first.
        /// </summary>
        private System.Data.DataTable _dtDocs = null;
        public ImportDocuments(Controller controller, Config cfg, ConfigCurrentItems cfgCurrentItems, BaseConnection connection) : base(controller, cfg, cfgCurrentItems, connection) { }

        public System.Data.DataTable DtDocs
        {
            get { return _dtDocs; }
            set { _dtDocs = value; }
        }

        /// <summary>
        /// The order matters, because ImportData reads DtDocs, which LoadImportData fills.
        /// </summary>
        public override void Import()
        {
            this.LoadImportData();
            this.ImportData();
        }

        internal override void LoadImportData()
        {
            string strSQL = string.Empty;
            strSQL = "Select DcGUID FROM DOKUMENTE";
            // nur ausgewähltes Laufzeit importieren
            strSQL = AddWherePeriod(strSQL);
            // Only the GUIDs are loaded here; each full row is fetched one by one in ImportData.
            this.DtDocs = this.Connection.GetDataTable(strSQL);
        }

        internal override void ImportData()
        {
            string fFile = string.Empty;
            string fKeyword = string.Empty;
            string fRelPath = string.Empty;

            Activity objActivity;
            Detail objFFDetail;
            int lCount = 1;

            // Sets up the progress bar from the number of documents and the step size
            // ImportItemCount.
            this.Event_ProgressBarInit(this.DtDocs.Rows.Count, this.ImpConfig.ImportItemCount);

            string dCurrentDSN = string.Empty;
            System.Data.DataTable dtDocument = null;
            System.Data.DataRow drDocument = null;

            foreach (System.Data.DataRow dr in this.DtDocs.Rows)
            {
                System.Windows.Forms.Application.DoEvents();

                // If the GUID no longer matches a row, Rows[0] throws and ends the import.
                dtDocument = this.Connection.GetDataTable("Select * from Dokumente where dcguid = '" + dr["DcGUID"].ToString().Replace("'", "''") + "'");
                drDocument = dtDocument.Rows[0];

                // Advances progress once every ImportItemCount rows; with 50, that is at rows 50,
                // 100 and so on. ImportItemCount must not be zero, or the modulo throws.
                if (lCount % ImpConfig.ImportItemCount == 0)
                {
                    this.Event_ProgressBarValueAdd();
                }

                try
                {
                    this.CheckItemCountReady(lCount);
                }
                catch (Exception ex)
                {
                    // A failure from CheckItemCountReady only shows a message; the loop goes on
                    // with the row.
                    this.Event_SetInformationMessage(ex.Message);
                }

                // Neues Activity-Objekt initialisieren und mit Werten befüllen
                objActivity = new Activity();
                objActivity.ActivityType = this.ImpConfig.DokumentActivityType;
                objActivity.Id.ActivityTypeId = this.ImpConfig.DokumentActivityTypeDsn;

                // Prüfen, ob Datensatz schon exisitert in Index.
                // -Falls ja, verwende vorhandene BelteRel DSN um Update anzustoßen.
                // -Falls nein. Generiere neue DSN.
                dCurrentDSN = this.ConfCurrentItems.CurrentDocuments.GetItemADDsnByIds(drDocument["adrnr"].ToString(), drDocument["dcGuid"].ToString(), drDocument["AdrFil"].ToString());
                // An empty result means no existing mapping was found.
                if (dCurrentDSN != string.Empty)
                {
                    objActivity.Id.Dsn = dCurrentDSN;
                }
                else
                {
                    // New DSNs are upper case, while mapped DSNs keep whatever case the lookup
                    // returns.
                    objActivity.Id.Dsn = System.Guid.NewGuid().ToString().ToUpper();
                }
                // FF and Extern both get the same value as the DSN.
                objActivity.Id.FF = objActivity.Id.Dsn;
                objActivity.Id.Extern = objActivity.Id.Dsn;

                // Links the activity to its address by AdrNr and AdrFil, and to its estate by
                // ObAdrNr and ObFil.
                objActivity.Id.Address = this.ConfCurrentItems.CurrentAddresses.GetItemAdDsnByAdNr(drDocument["AdrNr"].ToString(), drDocument["AdrFil"].ToString());

                objActivity.Id.Estate = this.ConfCurrentItems.CurrentEstates.GetItemObjDsnByObAdrNr(drDocument["ObAdrNr"].ToString(), drDocument["ObFil"].ToString());

                objActivity.Notice = drDocument["Beschreibung"].ToString();
                fFile = drDocument["Datei"].ToString();
                fRelPath = drDocument["RELPATH"].ToString();
                objActivity.Keyword2 = fFile;

                // Joins folder, relative path and file name with backslashes. Example: "D:\Docs",
                // "A\B" and "x.pdf" give "D:\Docs\A\B\x.pdf".
                fKeyword = ImpConfig.Makler2000DocumtenFolder + "\\" + fRelPath + "\\" + fFile;

                // A missing file, or the option being off, just skips the attachment; Keyword2
                // still holds the file name.
                if (System.IO.File.Exists(fKeyword) && ImpConfig.DocumentAttechments)
                {
                    objActivity.Attachments.Add(fKeyword);
                }

                objActivity.Characteristics.Add(this.ImpConfig.ImportMKM);
                objActivity.Touch = drDocument["dcChangeDate"].ToString();
                // Date and DateTo both take the creation date, so the activity spans a single
                // moment.
                objActivity.Date = drDocument["dcCreateDate"].ToString();
                objActivity.DateTo = drDocument["dcCreateDate"].ToString();

                objFFDetail = new Detail();
                objFFDetail.Name = "Angelegt";
                objFFDetail.Value = drDocument["dcCreateDate"].ToString();
                objActivity.Details.Add(objFFDetail);

                objFFDetail = new Detail();
                objFFDetail.Name = "NEU_BEN_DSN";
                // Lower-cases the current user's DSN and strips its braces, so "{AB-12}" becomes
                // "ab-12". The same value is written as creator and as last editor.
                objFFDetail.Value = Core.CurrentUserDSN.ToLower().Replace("{", "").Replace("}", "");
                objActivity.Details.Add(objFFDetail);

                objFFDetail = new Detail();
                objFFDetail.Name = "ÄN_BEN_DSN";
                objFFDetail.Value = Core.CurrentUserDSN.ToLower().Replace("{", "").Replace("}", "");
                objActivity.Details.Add(objFFDetail);

                ImpController.FfImport.Activities.Add(objActivity);

                lCount = lCount + 1;

                // A second, optional pump of the message queue, controlled by DoEvents.
                if (this.DoEvents)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            try
            {
                // Called once more after the loop, with the step size as count, so a final check
                // runs even when the row count is not a multiple of it.
                this.CheckItemCountReady(this.ImpConfig.ImportItemCount);
            }
            catch (Exception ex)
            {
                this.Event_SetInformationMessage(ex.Message);
            }

            this.Event_ProgressBarDispose();
        }
    }
}

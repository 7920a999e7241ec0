/*
 * Shared base for the Makler2000 import steps. It holds the controller, the configuration, the
 * current-item lookups and the source connection, and offers Import, LoadImportData and ImportData
 * as virtual hooks for subclasses such as ImportPictures. Helpers build SQL date filters,
 * fixed-width ids and range Detail records. Callers pass a running counter to CheckItemCountReady.
 * Every ImportItemCount items, it sends the FFImport batch gathered on the controller through
 * cImporter, adds the activity attachments and replaces the batch with a new one. Progress and
 * status messages leave through events, and each one is raised only when it has a handler.
 */
using System;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Connectors;

using FFMD = BelteRel.Solution.Classic.DataImport.PrileLix.Data;
using FF = BelteRel.Solution.Classic.DataImport.PrileLix;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{ 
    public class ImportClass
    {

		/// <summary>
		/// UI hooks. Each is raised through its Event_ helper below, never directly.
		/// </summary>
		public event Class_ProgressBarInit ProgressBarInit;
		public event Class_ProgressBarValueAdd ProgressBarValueAdd;
		public event Class_ProgressBarDispose ProgressBarDispose;
		public event Class_SetInformationMessage SetInformationMessage;
		public event Class_RefreshForm RefreshForm;

        /// <summary>
        /// When true, ImportPictures calls Application.DoEvents a second time after each row. The
        /// four-argument constructor sets it to false.
        /// </summary>
        private bool m_bDoEvents;

        private BelteRel.Solution.Classic.DataImport.Engine.Controller _impController;
        private BelteRel.Solution.Classic.DataImport.Standards.Makler2000.Config _impConfig;
        private BelteRel.Solution.Classic.DataImport.Standards.Makler2000.ConfigCurrentItems _confCurrentItems;
        private BaseConnection _connection;

        public ImportClass(BelteRel.Solution.Classic.DataImport.Engine.Controller controller, BelteRel.Solution.Classic.DataImport.Standards.Makler2000.Config cfg, BelteRel.Solution.Classic.DataImport.Standards.Makler2000.ConfigCurrentItems cfgCurrentItems, BaseConnection con)
        {
            this.ImpController = controller;
            this.ImpConfig = cfg;
            this.ConfCurrentItems = cfgCurrentItems;
            this.Connection = con;
            this.DoEvents = false;
        }

        /// <summary>
        /// Same as the constructor above, but the caller chooses DoEvents.
        /// </summary>
        public ImportClass(BelteRel.Solution.Classic.DataImport.Engine.Controller controller, BelteRel.Solution.Classic.DataImport.Standards.Makler2000.Config cfg, BelteRel.Solution.Classic.DataImport.Standards.Makler2000.ConfigCurrentItems cfgCurrentItems, BaseConnection con, bool bDoEvents)
        {
            this.ImpController = controller;
            this.ImpConfig = cfg;
            this.ConfCurrentItems = cfgCurrentItems;
            this.Connection = con;
            this.DoEvents = bDoEvents;
        }

        public bool DoEvents
        {
            get { return m_bDoEvents; }
            set { m_bDoEvents = value; }
        }

        public BelteRel.Solution.Classic.DataImport.Engine.Controller ImpController
        {
            get { return _impController; }
            set { _impController = value; }
        }

        public BelteRel.Solution.Classic.DataImport.Standards.Makler2000.Config ImpConfig
        {
            get { return _impConfig; }
            set { _impConfig = value; }
        }

        public BelteRel.Solution.Classic.DataImport.Standards.Makler2000.ConfigCurrentItems ConfCurrentItems
        {
            get { return _confCurrentItems; }
            set { _confCurrentItems = value; }
        }

        public BaseConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        /// <summary>
        /// Subclasses override this to run LoadImportData and then ImportData, as ImportPictures
        /// does.
        /// </summary>
        public virtual void Import()
        {
            
        }

        internal virtual void LoadImportData()
        {
            
        }

        internal string AddWherePeriod(string sSqlQuery)
        {
            return this.AddWherePeriod(sSqlQuery, string.Empty);
        }

        /// <summary>
        /// Appends a DcChangeDate range filter from ImpConfig.DateFrom and DateTo. A date equal to
        /// default(DateTime) counts as unset and adds no condition. WHERE is added only if the
        /// query contains none, compared without regard to case. Example: "SELECT * FROM T;" with
        /// table "T" and only DateFrom set gives "SELECT * FROM T WHERE [T].[DcChangeDate] &gt;=
        /// 'dd-MM-yyyy'". An empty query comes back unchanged.
        /// </summary>
        internal string AddWherePeriod(string sSqlQuery, string sTableName)
        {
            string sTmp = string.Empty;
            DateTime dtmp = new DateTime();

            if (sSqlQuery.Trim() != string.Empty)
            {
                if (sTableName != string.Empty)
                    sTableName = string.Format("[{0}].", sTableName);
                // The semicolon is removed so the filter can be appended after the statement. It
                // is removed only when the trimmed query ends with one.
                if (sSqlQuery.Trim().EndsWith(";"))
                    sSqlQuery = sSqlQuery.Trim().TrimEnd(';');
                if (sSqlQuery.ToUpper().IndexOf("WHERE") == -1)
                    sTmp += " WHERE ";

                if (this.ImpConfig.DateFrom != dtmp)
                {
                    // AND is needed except right after a WHERE added here, including when the
                    // query already had its own WHERE.
                    if (sTmp.ToUpper().Trim() != "WHERE")
                        sTmp += " AND ";
                    sTmp += string.Format("{0}[DcChangeDate] >= '{1}'", sTableName, this.ImpConfig.DateFrom.ToString("dd-MM-yyyy"));
                }

                if (this.ImpConfig.DateTo != dtmp)
                {
                    if (sTmp.ToUpper().Trim() != "WHERE")
                        sTmp += " AND ";
                    sTmp += string.Format("{0}[DcChangeDate] <= '{1}'", sTableName, this.ImpConfig.DateTo.ToString("dd-MM-yyyy"));
                }
            }
            // A lone WHERE with no dates set is dropped, so the query comes back as it was.
            sTmp = sTmp.Trim() == "WHERE" ? string.Empty : sTmp;
            return sSqlQuery + sTmp;
        }

        internal virtual void ImportData()
        {
            
        }

        /// <summary>
        /// Runs only when currentCounter is a multiple of ImportItemCount. With a count of 100 it
        /// fires at 0, 100, 200 and so on. An ImportItemCount of zero throws DivideByZeroException
        /// in the modulo.
        /// </summary>
        public void CheckItemCountReady(int currentCounter)
        {
            if (currentCounter % this.ImpConfig.ImportItemCount == 0)
            {
                try
                {
                    this.Event_SetInformationMessage("Verarbeite Datenpaket...");

                    BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport ffImport = this.ImpController.FfImport;
                    FF.cImporter impFF = new PrileLix.cImporter();
                    Infragistics.Win.UltraWinEditors.UltraTextEditor lblInfo = null;

                    // The order matters: DoInit gets the application path, the login name and the
                    // password passed through Common.Utils.chiffre with 123456; DoImport writes
                    // the batch using DataImport.xml; DoDone closes. Afterwards each attachment
                    // path of each activity is added as a blob to that activity, with its DSN
                    // wrapped in braces.
                    impFF.DoInit(Common.Core.GetPath(""), Common.Core.CurrentUserLoginName, Common.Utils.chiffre(Common.Core.CurrentUserPassWord, 123456), false, ref lblInfo);
                    impFF.DoImport(ref ffImport, Common.Core.GetPath("\\Import\\DataImport.xml"));
                    impFF.DoDone(false);

                    //Pictures
                    foreach (var itAct in ffImport.Activities)
                        foreach (var itAtt in itAct.Attachments)
                            Common.Core.oDev.AKT_Blob_Add("{" + itAct.Id.Dsn + "}", itAtt.Path, false, false);

                    this.Event_SetInformationMessage("Datenpaket verarbeitet!!!");
                }
                catch (Exception ex)
                {
                    // A failure is only reported as a message. The batch is still replaced below,
                    // so its items are not tried again.
                    this.Event_SetInformationMessage("Fehler beim Schreiben nach BelteRel.\r\n" + ex.ToString());
                }

                // A new batch replaces the old one whether or not it succeeded. The id options are
                // reset to DSN, and estates get the Kennung folder prefix, so later batches match
                // items the same way.
                this.ImpController.FfImport = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.FFImport();
                this.ImpController.FfImport.ImportOptions.Address.IdField = "DSN";
                this.ImpController.FfImport.ImportOptions.Activity.IdField = "DSN";
                this.ImpController.FfImport.ImportOptions.Estate.IdField = "DSN";
                this.ImpController.FfImport.ImportOptions.Enquiry.IdField = "DSN";
                this.ImpController.FfImport.ImportOptions.Estate.FolderPrefix = "Kennung";
            }
        }

        /// <summary>
        /// Pads id on the left with ten spaces, keeps the last nine characters and puts M in front,
        /// which always gives ten characters. Example: "123" gives "M      123", with six spaces. A
        /// longer id keeps only its last nine characters.
        /// </summary>
        public string MakeFFId(string id)
        {
            string sTmpFFId = "          " + id;
            if (sTmpFFId.Length > 9)
                sTmpFFId = sTmpFFId.Substring(sTmpFFId.Length - 9);

            return "M" + sTmpFFId;
        }

        /// <summary>
        /// Same scheme, with id and obfil joined by a hyphen. Example: "12" and "3" give "M
        /// 12-3".
        /// </summary>
        public string MakeFFId(string id, string obfil)
        {
            string sTmpFFId = "          " + id + "-" + obfil;
            if (sTmpFFId.Length > 9)
                sTmpFFId = sTmpFFId.Substring(sTmpFFId.Length - 9);

            return "M" + sTmpFFId;
        }

        /// <summary>
        /// Defaults: empty FLDART DSNs and a quantifier of "5".
        /// </summary>
        public BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail GetDetialField(string von, string bis, string eingabe, string fieldName, string must, bool overwrite)
        {
            return GetDetialField(von, bis, eingabe, fieldName, must, overwrite, "", "", "5");
        }

        /// <summary>
        /// An empty string or "0" counts as an absent value. If all three values are absent, a
        /// blank Detail with no name is returned. Only bis gives "bis X" from 0. Only von gives "ab
        /// X" up to 999999999999. Both give "X bis Y". Neither bound uses eingabe as both ends.
        /// Numbers that fail to parse become 0. Example: von "50" and bis "" give Value "ab 50",
        /// Von_Num 50 and Bis_Num 999999999999.
        /// </summary>
        public BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail GetDetialField(string von, string bis, string eingabe, string fieldName, string must, bool overwrite, string fldart_dsn, string fldartop_dsn, string weigth)
        {
            BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail xmlDet = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
            double von_num = 0, bis_num = 0;
            double.TryParse(von, out von_num);
            double.TryParse(bis, out bis_num);

            if (von == string.Empty || von == "0")
                if (bis == string.Empty || bis == "0")
                    if (eingabe == string.Empty || eingabe == "0")
                        return xmlDet; //Keine Werte übergeben

            xmlDet.Name = fieldName;
            xmlDet.FLDART_DSN = fldart_dsn;
            xmlDet.FLDARTOP_DSN = fldartop_dsn;
            xmlDet.Must = must;
            xmlDet.Overwrite = overwrite;
            xmlDet.Quantifier = weigth;

            if (von == string.Empty || von == "0")
                if (bis != string.Empty && bis != "0")
                {
                    //bis
                    xmlDet.Value = "bis " + bis;
                    xmlDet.Von_Num = 0;
                    xmlDet.Von_Str = "0";
                    xmlDet.Bis_Num = bis_num;
                    xmlDet.Bis_Str = bis;
                    return xmlDet;
                }

            if (von != string.Empty && von != "0")
                if (bis == string.Empty || bis == "0")
                {
                    //ab 
                    xmlDet.Value = "ab " + von;
                    xmlDet.Von_Num = von_num;
                    xmlDet.Von_Str = von;
                    xmlDet.Bis_Num = 999999999999;
                    xmlDet.Bis_Str = "999999999999";
                    return xmlDet;
                }

            if (von != string.Empty && von != "0" && bis != string.Empty && bis != "0")
            {
                xmlDet.Value = von + " bis " + bis;
                xmlDet.Von_Num = von_num;
                xmlDet.Von_Str = von;
                xmlDet.Bis_Num = bis_num;
                xmlDet.Bis_Str = bis;
            }
            else
            {
                // Reached when neither bound is set but eingabe is. Its parsed number, or 0 if it
                // is not numeric, becomes both bounds.
                double.TryParse(eingabe, out von_num);
                xmlDet.Value = eingabe;
                xmlDet.Von_Num = von_num;
                xmlDet.Von_Str = eingabe;
                xmlDet.Bis_Num = von_num;
                xmlDet.Bis_Str = eingabe;
            }

            return xmlDet;
        }

        /// <summary>
        /// Matches names exactly, with case. When nothing matches it returns a new empty Detail
        /// instead of null, so callers can read the result without a null check.
        /// </summary>
        public BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail GetDetailItemByName(BelteRel.Solution.Classic.DataImport.PrileLix.Model.Details dets, string detName)
        {
            foreach(BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail dt in dets)
                if (dt.Name == detName)
                    return dt;

            return new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Detail();
        }

        /// <summary>
        /// Each Event_ helper checks for a handler before raising its event, so the import also
        /// runs with no UI attached.
        /// </summary>
        public void Event_SetInformationMessage(string msg)
        {
            if (this.SetInformationMessage != null)
                this.SetInformationMessage(msg);
        }

        public void Event_ProgressBarInit(int maximum, int stepLength)
        {
            if (this.ProgressBarInit != null)
                this.ProgressBarInit(maximum, stepLength);
        }

        public void Event_ProgressBarValueAdd()
        {
            if (this.ProgressBarValueAdd != null)
                this.ProgressBarValueAdd();
        }

        public void Event_ProgressBarDispose()
        {
            if (this.ProgressBarDispose != null)
                this.ProgressBarDispose();
        }

        public void Event_RefreshForm()
        {
            if (this.RefreshForm != null)
                this.RefreshForm();
        }

    }

}

using System;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
    /// <summary>
    /// Base for the Ixbeno import steps: holds the controller, config and source connection,
    /// flushes the collected batch every ImportItemCount records and raises progress events that
    /// have no effect when nobody subscribes.
    /// </summary>
    public class ImportClass
    {
        #region "Event-Deklaration"
        public event ProgressBarInit ProgressBarInit;
        public event ProgressBarValueAdd ProgressBarValueAdd;
        public event ProgressBarDispose ProgressBarDispose;
        public event SetInformationMessage SetInformationMessage;
        public event RefreshForm RefreshForm;
        #endregion

        #region Property-Var

        private Controller _impController;
        private Config _impConfig;
        private BaseConnection _connection;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ImportClass class.
        /// </summary>
        public ImportClass(Controller controller, Config cfg, BaseConnection con)
        {
            ImpController = controller;
            ImpConfig = cfg;

            Connection = con;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets the ImpController.
        /// </summary>
        public Controller ImpController
        {
            get { return _impController; }
            set { _impController = value; }
        }

        /// <summary>
        /// Gets/Sets the ImpConfig.
        /// </summary>
        public Config ImpConfig
        {
            get { return _impConfig; }
            set { _impConfig = value; }
        }

        /// <summary>
        /// Gets/Sets the Connection.
        /// </summary>
        public BaseConnection Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }
        #endregion
        #region virtual Methods

        /// <summary>
        /// Empty hook. Subclasses run LoadImportData and then ImportData, so the source tables are
        /// filled before they are read.
        /// </summary>
        public virtual void Import()
        {

        }

        internal virtual void LoadImportData()
        {

        }

        internal virtual void ImportData()
        {

        }
        #endregion


        #region "Allgemeine Subs und Funktionen"
        /// <summary>
        /// Überprüft den Item-Counter mit der eingestellten Configder zu importierenden Datensätze und schreibt nach System
        /// </summary>
        /// <param name="currentCounter"></param>
        public void CheckItemCountReady(int currentCounter)
        {
            // Only multiples of ImportItemCount trigger a write. With ImportItemCount 100,
            // counters 100, 200 and 300 flush. A value of 0 throws DivideByZeroException. Callers
            // pass ImportItemCount itself after their loop so the last partial batch is also
            // written.
            if (currentCounter % ImpConfig.ImportItemCount == 0)
            {

                // A failed write is reported as a message and not rethrown. The batch is still
                // replaced below, so the records it held are not retried.
                try
                {
                    Event_SetInformationMessage("Verarbeite Datenpaket...");

                    FFImport oFFImport = ImpController.FfImport;
                    cImporter oImporter = new cImporter();

                    UltraTextEditor uteProtocol = null;
                    // The protocol editor is passed as null by ref. The password goes through
                    // Utils.chiffre with a fixed key before DoInit receives it.
                    oImporter.DoInit(Core.GetPath(""), Core.CurrentUserLoginName, Utils.chiffre(Core.CurrentUserPassWord, 123456), false, ref uteProtocol);
                    oImporter.DoImport(ref oFFImport, Core.GetPath("\\Import\\DataImport.xml"));
                    oImporter.DoDone(false);
                    Event_SetInformationMessage("Datenpaket verarbeitet!!!");
                }
                catch (Exception ex)
                {
                    Event_SetInformationMessage("Fehler beim Schreiben nach BelteRel.\r\n" + ex.ToString());
                }

                // A fresh FFImport is created after every flush, even a failed one, so each batch
                // holds only the records added since the last write. The options must be set again
                // each time because they belong to the new instance.
                ImpController.FfImport = new FFImport();
                // All record kinds are matched on DSN. Estates also get the folder prefix
                // "Kennung".
                ImpController.FfImport.ImportOptions.Address.IdField = "DSN";
                ImpController.FfImport.ImportOptions.Activity.IdField = "DSN";
                ImpController.FfImport.ImportOptions.Estate.IdField = "DSN";
                ImpController.FfImport.ImportOptions.Enquiry.IdField = "DSN";
                ImpController.FfImport.ImportOptions.Estate.FolderPrefix = "Kennung";
            }
        }

        /// <summary>
        /// Gibt ein Detail-Feld zurück, mit Bereichs- oder Gleichheitsfunktion.
        /// </summary>
        /// <param name="von">Wert-Feld startenc (von oder >=)(kann auch leer sein wenn eingabe befüllt ist)</param>
        /// <param name="bis">Wert-Feld enden (bis oder <=) (kann auch leer sein wenn eingabe befüllt ist)</param>
        /// <param name="eingabe">Eingabe = (wird nur zurückgegeben wennn von-bis befüllt ist)</param>
        /// <param name="fieldName"> "Name in Anfrage"</param>
        /// <param name="must">mast-Feld für datenbank-felder</param>
        /// <param name="overwrite">1/0</param>
        /// <returns></returns>
        public Detail GetDetialField(string von, string bis, string eingabe, string fieldName, string must, bool overwrite, string weigth)
        {
            // Passes empty dialog-type fields and the given weight on to the full overload.
            return GetDetialField(von, bis, eingabe, fieldName, must, overwrite, "", "", weigth);
        }

        /// <summary>
        /// Gibt ein Detail-Feld zurück, mit Bereichs- oder Gleichheitsfunktion.
        /// </summary>
        /// <param name="von">Wert-Feld startenc (von oder >=)(kann auch leer sein wenn eingabe befüllt ist)</param>
        /// <param name="bis">Wert-Feld enden (bis oder <=) (kann auch leer sein wenn eingabe befüllt ist)</param>
        /// <param name="eingabe">Eingabe = (wird nur zurückgegeben wennn von-bis befüllt ist)</param>
        /// <param name="fieldName"> "Name in Anfrage"</param>
        /// <param name="must">mast-Feld für datenbank-felder</param>
        /// <param name="overwrite">1/0</param>
        /// <returns></returns>
        public Detail GetDetialField(string von, string bis, string eingabe, string fieldName, string must, bool overwrite)
        {
            // The default weight is "5".
            return GetDetialField(von, bis, eingabe, fieldName, must, overwrite, "", "", "5");
        }

        /// <summary>
        /// Gibt ein Detail-Feld zurück, mit Bereichs- oder Gleichheitsfunktion.
        /// </summary>
        /// <param name="von">Wert-Feld startenc (von oder >=)(kann auch leer sein wenn eingabe befüllt ist)</param>
        /// <param name="bis">Wert-Feld enden (bis oder <=) (kann auch leer sein wenn eingabe befüllt ist)</param>
        /// <param name="eingabe">Eingabe = (wird nur zurückgegeben wennn von-bis befüllt ist)</param>
        /// <param name="fieldName"> "Name in Anfrage"</param>
        /// <param name="must">mast-Feld für datenbank-felder</param>
        /// <param name="overwrite">1/0</param>
        /// <param name="fldart_dsn"></param>
        /// <param name="fldartop_dsn"></param>
        /// <returns></returns>
        public Detail GetDetialField(string von, string bis, string eingabe, string fieldName, string must, bool overwrite, string fldart_dsn, string fldartop_dsn, string weigth)
        {
            // Builds a range or single-value detail. Empty or "0" counts as unset for von, bis and
            // eingabe. Text that does not parse as a number gives 0 in the numeric fields.
            Detail oDetail = new Detail();
            double doubleValue = 0;

            double doubleValueEnd = 0;
            double.TryParse(von, out doubleValue);
            double.TryParse(bis, out doubleValueEnd);

            // If all three inputs are unset, the result is a default Detail with no name or
            // values.
            if ((von == string.Empty || von == "0") && ((bis == string.Empty || bis == "0")) && (eingabe == string.Empty || eingabe == "0"))
            {
                //gibt ein detail-objekt mit inital-wert zurück, da in den übergebenen werten keine exportierbaren stecken.
                return oDetail;
            }
            else
            {
                //setzt den namen (in anfrage angezeigt)
                oDetail.Name = fieldName;

                //fsetzt felder für dialogtyp
                oDetail.FLDART_DSN = fldart_dsn;
                oDetail.FLDARTOP_DSN = fldartop_dsn;

                //setzt das must für datenbankfelder
                oDetail.Must = must;

                //überschreiben in anfrage?
                oDetail.Overwrite = overwrite;

                oDetail.Quantifier = weigth;
                // Only bis is set, so the lower bound becomes 0. For example, bis "500" gives
                // Value "bis 500" with range 0..500.
                if ((von == string.Empty || von == "0") && ((bis != string.Empty && bis != "0")))
                {
                    //detailfeld von-feld leer und bis gesetz -> 
                    oDetail.Value = "bis " + bis;
                    oDetail.Von_Num = 0;
                    oDetail.Von_Str = "0";
                    oDetail.Bis_Num = doubleValueEnd;
                    oDetail.Bis_Str = bis;
                }
                else if ((von != string.Empty && von != "0") && ((bis == string.Empty || bis == "0")))
                {
                    //detailfeld von gesetzt und bis-feld ist leer -> 
                    oDetail.Value = "ab " + von;
                    oDetail.Von_Num = doubleValue;
                    oDetail.Von_Str = von;
                    oDetail.Bis_Num = 999999999999;
                    oDetail.Bis_Str = "999999999999";
                }
                else if ((von != string.Empty && von != "0") && (bis != string.Empty && bis != "0"))
                {
                    //detailfeld beide werte sind gesetzt -> 
                    oDetail.Value = von + " bis " + bis;
                    oDetail.Von_Num = doubleValue;
                    oDetail.Von_Str = von;
                    oDetail.Bis_Num = doubleValueEnd;
                    oDetail.Bis_Str = bis;
                }
                else
                {
                    //detailfeld beide werte sind leer ABER die eingabe ist gesetzt -> 
                    double.TryParse(eingabe, out doubleValue);

                    oDetail.Value = eingabe;
                    oDetail.Von_Num = doubleValue;
                    oDetail.Von_Str = eingabe;
                    oDetail.Bis_Num = doubleValue;
                    oDetail.Bis_Str = eingabe;
                }
            }
            return oDetail;
        }

        /// <summary>
        /// Setzt die Importparameter
        /// </summary>
        /// <param name="sSqlQuery"></param>
        /// <returns></returns>
        internal string AddWherePeriod(string sSqlQuery)
        {
            return AddWherePeriod(sSqlQuery, string.Empty);
        }

        /// <summary>
        /// Appends a DcChangeDate filter for ImpConfig.DateFrom and DateTo to the query, skipping
        /// any bound left at default(DateTime). An empty or blank query is returned unchanged.
        /// </summary>
        internal string AddWherePeriod(string sSqlQuery, string sTableName)
        {
            string sWherePeriod = String.Empty;
            DateTime DefaultDate = new DateTime();

            if (sSqlQuery.Trim() != string.Empty)
            {
                if (sTableName != string.Empty)
                {
                    // The table name is bracketed and given a trailing dot, so the column becomes
                    // [T].[DcChangeDate].
                    sTableName = String.Format("[{0}].", sTableName);
                }

                //das letzte Zeichen ';' muss entfernt werden
                if (sSqlQuery.Trim().EndsWith(";")) { sSqlQuery = sSqlQuery.Trim().TrimEnd(';'); }

                //soll der String um Where erweitert werden wenn er noch nicht Where beinhaltet.
                if (sSqlQuery.ToUpper().IndexOf("WHERE") == -1)
                {
                    sWherePeriod += " WHERE ";
                }

                if (ImpConfig.DateFrom != DefaultDate)
                {
                    // Right after the WHERE that was just added, no AND goes in. Once a condition
                    // follows it, the next one is joined with AND.
                    if (sWherePeriod.ToUpper().Trim() != "WHERE")
                    {
                        sWherePeriod += " AND ";
                    }

                    // Dates are written as MM-dd-yyyy literals. For example, 5 March 2020 becomes
                    // '03-05-2020'.
                    sWherePeriod += String.Format("{0}[DcChangeDate] >= '{1}'", sTableName, ImpConfig.DateFrom.ToString("MM-dd-yyyy"));
                }

                if (ImpConfig.DateTo != DefaultDate)
                {
                    if (sWherePeriod.ToUpper().Trim() != "WHERE")
                    {
                        sWherePeriod += " AND ";
                    }

                    sWherePeriod += String.Format("{0}[DcChangeDate] <= '{1}'", sTableName, ImpConfig.DateTo.ToString("MM-dd-yyyy"));
                }
            }

            return sSqlQuery + (sWherePeriod.ToUpper().Trim() == "WHERE" ? string.Empty : sWherePeriod);
        }
        #endregion


        #region Event-Methoden

        public void Event_SetInformationMessage(string msg)
        {
            if (this.SetInformationMessage != null) this.SetInformationMessage(msg);
        }
        public void Event_ProgressBarInit(int maximum, int stepLength)
        {
            if (this.ProgressBarInit != null) this.ProgressBarInit(maximum, stepLength);
        }
        public void Event_ProgressBarValueAdd()
        {
            if (this.ProgressBarValueAdd != null) this.ProgressBarValueAdd();
        }
        public void Event_ProgressBarDispose()
        {
            if (this.ProgressBarDispose != null) this.ProgressBarDispose();
        }

        public void Event_RefreshForm()
        {
            if (this.RefreshForm != null) this.RefreshForm();
        }
        #endregion
    }
}

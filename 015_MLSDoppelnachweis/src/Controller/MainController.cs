/*
 * Runs the program from its first command-line argument. /SEL removes selection entries that the
 * MLS web service flags for the entry's object and contact, /CONF opens the configuration editor
 * and then tests the credentials against the service, and /T does both. /EMAIL=address asks the
 * service which objects belong to that address and shows the matching local objects in the F_OBJ
 * pane. Before any service call, Core is initialised and config.xml from the program's control
 * folder is loaded into _config, because the service URL and credentials come from it. E-mail
 * addresses are sent to the service as lowercase MD5 hex hashes, and many outcomes end the process
 * directly through Environment.Exit.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using MLSDoppelnachweis.Configuration;

namespace MLSDoppelnachweis.Controller
{
    using BelteRel.Solution.Classic.Common;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Der Hauptcontroller der Applikation.
    /// </summary>
    class MainController
    {
        #region Fields

        /// <summary>
        /// LoadConfiguration replaces this instance wholesale. Every web call reads its URL and
        /// credentials through Config.
        /// </summary>
        private MainConfig _config = new MainConfig();

        private string _progname = string.Empty;
        private string _progver = string.Empty;
        /// <summary>
        /// A single progress window is reused by both selection handlers through
        /// AktualisiereStatusFenster.
        /// </summary>
        private readonly StatusForm _statusform = new StatusForm();

        #endregion

        #region Properties

        public MainConfig Config
        {
            get { return _config; }
            set { _config = value; }
        }

        #endregion

        #region Public Functions

        internal void Run(string[] args)
        {
            // The assembly name becomes the caption of every message box shown by this class.
            var assembly = Assembly.GetExecutingAssembly().GetName();
            _progver = assembly.Version.ToString();
            _progname = assembly.Name;

            // Only the first argument is considered. A recognised command returns silently, and
            // anything else, including no arguments, falls through to the warning.
            if (args != null && args.Length > 0 && this.ExecuteCommand(args[0]))
                return;

            MessageBox.Show("Programm kann nicht ohne gültige Parameter gestartet werden.", _progname, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Führt einen Command aus.
        /// </summary>
        /// <param name="arg">Befehl, der ausgeführt werden soll.</param>
        /// <returns>True, wenn der Command ausgeführt werden konnte, bzw. dass er unterstützt wird, ansonsten False.</returns>
        private bool ExecuteCommand(string arg)
        {
            // Null becomes empty, which matches no key and fails the /EMAIL= prefix test, so the
            // method returns false.
            arg = arg ?? string.Empty;

            // Keys are upper case and are matched against the upper-cased argument, so /sel and
            // /Sel both reach /SEL. /T runs the editor before the selection check.
            var commandHandler = new Dictionary<string, Action>()
            {
                { "/SEL", PruefeSelektion },
                { "/CONF", EditConfig },
                { "/T", () => { EditConfig(); PruefeSelektion(); } }
            };

            var command = arg.ToUpper();
            if (commandHandler.ContainsKey(command))
            {
                commandHandler[command]();
                return true;
            }
            else if (arg.StartsWith("/EMAIL="))
            {
                var mail = arg.Substring("/EMAIL=".Length);
                this.pruefeMDNW(mail);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Konfiguration laden
        /// </summary>
        /// <param name="configFile"></param>
        private void LoadConfiguration(string configFile)
        {
            _config = new MainConfig();
            _config.XmlFile = configFile;
            // The 'as' cast leaves _config null if Load returns anything that is not a MainConfig.
            _config = _config.Load() as MainConfig;
        }

        /// <summary>
        /// Maskiert einen Wert für die Verwendung in einem SQL-String-Literal.
        /// </summary>
        /// <param name="value">Zu maskierender Wert.</param>
        /// <returns>Maskierter Wert.</returns>
        private static string EscapeSql(string value)
        {
            // Each single quote is doubled, e.g. O'Neil becomes O''Neil, so the value stays inside
            // one quoted SQL literal. Null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Führt eine Suche im MLSDoppelgänger-Netz nach der gesuchten EMail Adresse aus.
        /// </summary>
        /// <param name="eMail">EMail Adresse, die in den Webservice-Methoden übergeben wird.</param>
        private void pruefeMDNW(string eMail)
        {
            // Core is initialised and the configuration loaded only after the address passes
            // validation. An invalid address just shows the warning below.
            if (this.IsValidEmail(eMail))
            {
                Core.InitDeveloper();
                var cfgPath = Core.GetPath(@"\System\Controls\MLSDoppelnachweis");
                // Unlike the /SEL and /CONF paths, this path does not create the configuration
                // folder.
                LoadConfiguration(cfgPath + @"\config.xml");

                var strObjDsns = this.getMLSObjDSNsFromEMail(eMail);
                // The reply counts as containing objects only when it is longer than 30
                // characters. An empty reply from a failed request, or a short one, takes the
                // not-found branch and ends the process.
                if (strObjDsns.Length > 30)
                {
                    //Nachweise vorhanden. alle OBJ Dsns ermitteln
                    var quotedDsns = new List<string>();
                    foreach (var dsn in strObjDsns.Split(','))
                    {
                        // Items arrive single-quoted, because getMLSObjDSNsFromEMail turns double
                        // quotes into single ones. Each item is trimmed, unquoted, escaped and
                        // quoted again, e.g. " 'a1'" becomes 'a1'.
                        quotedDsns.Add("'" + EscapeSql(dsn.Trim().Trim('\'')) + "'");
                    }

                    // Maps the MLS DSNs returned by the service to local OBJ DSNs through
                    // mlsobject rows whose estateDsn equals OBJ.DSN.
                    string strSql = "select dsn from OBJ  left join mlsobject on MlsObject.estateDsn = OBJ.DSN WHERE mlsDsn in(" + string.Join(",", quotedDsns) + ")";
                    ADODB.Recordset recObjDsns = Core.oDevBase.FF_GetRecordset(strSql);
                    // If no local object matches, the process ends after the message, so the loop
                    // below sees at least one row.
                    if (recObjDsns.EOF)
                    {
                        System.Windows.Forms.MessageBox.Show("Zu dieser E-Mail Adresse wurden keine Objekte gefunden.\n\r" + eMail, _progname, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        System.Environment.Exit(0);
                    }

                    List<string> lvon = new List<string>();
                    while (!recObjDsns.EOF)
                    {
                        // Builds a quoted list such as 'x','y' for the pane filter.
                        lvon.Add(string.Format("'{0}'", recObjDsns.Fields["dsn"].Value.ToString()));
                        recObjDsns.MoveNext();
                    }

                    var filter = " dsn in (" + string.Join(",", lvon) + ")";

                    // The filter text " dsn in (...)" is handed to the F_OBJ pane's Find before
                    // the pane is shown.
                    Core.oFF.Panes("F_OBJ").Find(filter);
                    Core.oFF.Panes("F_OBJ").Show();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Zu dieser E-Mail Adresse wurden keine Objekte gefunden.\n\r" + eMail, _progname, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    System.Environment.Exit(0);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Ungültige E-Mail Adresse!\n\r" + eMail, _progname, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Ruft mit der aktuellen E-Mail Adresse die Webservice Methode auf und gibt eine Liste der MLS-Objekt-DSNs zurück.
        /// </summary>
        /// <param name="eMail">gesuchte E-Mail Adresse</param>
        /// <returns>Liste der MLS-Objekt-DSNs</returns>
        private string getMLSObjDSNsFromEMail(string eMail)
        {
            string retval = "";

            MD5 md5 = new MD5CryptoServiceProvider();

            string strEMailHash;
            // The address is lowercased before hashing, so letter case does not change the hash.
            byte[] bTemp = Encoding.Default.GetBytes(eMail.ToLower());
            strEMailHash = BitConverter.ToString(md5.ComputeHash(bTemp)).Replace("-", "");
            strEMailHash = strEMailHash.ToLower();

            // The hash is sent as the last path segment of a GET request to the configured host.
            string sURL = "http://" + this.Config.urlWebService + "/mls/api/util/estatesByProspect/" + strEMailHash;

            string retData = GetServerResponse2(sURL);
            // GetServerResponse2 returns an empty string on any WebException, so a failed request
            // ends up here as "nothing found" rather than as an error.
            if (retData.Length == 0)
            {
                return "";
            }

            //get estateDsn
            string[] sTemp = retData.Split(':');

            // The reply is split at every colon and the third piece is used. For
            // {"k":1,"v":["a","b"]}, that piece is ["a","b"]}, and the replacements turn it into
            // 'a','b'. Fewer than three pieces is treated as an unexpected reply.
            if (sTemp.Length >= 3)
            {
                try
                {
                    retval = sTemp[2].Replace("[", "").Replace("]", "").Replace("}", "").Replace("\"", "'");
                }
                catch
                {
                    throw new Exception("unerwartete Antwort vom Webservice erhalten");
                }
            }
            else
            {
                throw new Exception("unerwartete Antwort vom Webservice erhalten");
            }

            return retval;
        }

        /// <summary>
        /// Prüft die übergebene E-Mail Adresse auf Gültigkeit.
        /// </summary>
        /// <param name="eMail">E-Mail Adresse.</param>
        /// <returns>True, wenn die E-Mail eine gültige Adresse hat, ansonsten False.</returns>
        private bool IsValidEmail(string eMail)
        {
            Regex rgx = new Regex("^[-!#$%&'*+/0-9=?A-Z^_a-z{|}~](\\.?[-!#$%&'*+/0-9=?A-Z^_a-z{|}~])*@[a-zA-Z](-?[a-zA-Z0-9])*(\\.[a-zA-Z](-?[a-zA-Z0-9])*)+$");
            bool result = rgx.IsMatch(eMail);
            return result;
        }

        /// <summary>
        /// Prüft die Selektion.
        /// </summary>
        private void PruefeSelektion()
        {
            int count = 0;

            Core.InitDeveloper();
            var cfgPath = Core.GetPath(@"\System\Controls\MLSDoppelnachweis");

            // The configuration folder is created if missing before config.xml is loaded from it.
            if (!System.IO.Directory.Exists(cfgPath))
            {
                System.IO.Directory.CreateDirectory(cfgPath);
            }

            this.LoadConfiguration(cfgPath + @"\config.xml");

            // The command works only on the F_ISR pane. Any other active pane ends the process
            // without a message.
            if (Core.oFF.ActivePaneName() != "F_ISR")
            {
                Environment.Exit(0);
            }

            // Answering No also ends the process without further output.
            if (MessageBox.Show("Sollen doppelte Nachweise im MLS Netzwerk automatisch aus dem Selektionsergebnis entfernt werden?", _progname, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                Environment.Exit(0);
            }

            // fen_isNetControl chooses between the row-based handler V1 and the command-based
            // handler V2. Both return the number of entries removed.
            if (Core.oFF.Panes("F_ISR").fen_isNetControl)
                count = HandleSelectionV2();
            else
                count = HandleSelectionV1();

            if (count > 0)
            {
                MessageBox.Show("Es wurden " + count + " Einträge aus dem Selektionsergebnis entfernt.", _progname, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Es wurden keine doppelten Nachweise im MLS Netzwerk gefunden.", _progname, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Verarbeitung V1.
        /// </summary>
        /// <returns>Anzahl der gelöschten Einträge.</returns>
        private int HandleSelectionV1()
        {
            int count = 0;
            // List rows are 1-based. The loop condition rereads MaxRows on each pass because
            // deletions shrink it.
            if (Core.oFF.Panes("F_ISR").List.MaxRows > 0)
            {
                _statusform.Show();
                for (int i = 1; i <= Core.oFF.Panes("F_ISR").List.MaxRows; i++)
                {
                    Core.oFF.Panes("F_ISR").List.Row = i;

                    // Row and Col select the cell that Text then reads. Column 12 supplies the
                    // object DSN and column 14 the contact DSN.
                    Core.oFF.Panes("F_ISR").List.Col = 12;
                    string Lis_Main_ObjDSN = Core.oFF.Panes("F_ISR").List.Text;

                    Core.oFF.Panes("F_ISR").List.Col = 14;
                    string Lis_Main_AdDSN = Core.oFF.Panes("F_ISR").List.Text;

                    if (this.PruefeNachweis(Lis_Main_ObjDSN, Lis_Main_AdDSN))
                    {
                        Core.oFF.Panes("F_ISR").List.Action = 5;  // Delete Current Row
                        // After a deletion, MaxRows is lowered and i is stepped back, so the next
                        // pass reads the row that moved up into position i. For example, deleting
                        // row 3 of 5 leaves 4 rows and row 3 is checked again.
                        Core.oFF.Panes("F_ISR").List.MaxRows = Core.oFF.Panes("F_ISR").List.MaxRows - 1;
                        i--;
                        count++;
                    }

                    // A fixed object and contact pair is also removed. It is compared upper-cased
                    // and with braces, unlike V2, which compares it without braces.
                    if (Lis_Main_ObjDSN.ToUpper() == "{3EC86239-46AB-08A9-DC63-8EBDE3814240}" && Lis_Main_AdDSN.ToUpper() == "{60EF49CD-7752-53D9-CEFB-65DE104256A1}")
                    {
                        Core.oFF.Panes("F_ISR").List.Action = 5;  // Delete Current Row
                        Core.oFF.Panes("F_ISR").List.MaxRows = Core.oFF.Panes("F_ISR").List.MaxRows - 1;
                        i--;
                        count++;
                    }

                    // The current row count serves as the maximum, so the bar's scale shrinks as
                    // rows are removed.
                    AktualisiereStatusFenster(Core.oFF.Panes("F_ISR").List.MaxRows, i);
                }
            }

            return count;
        }

        /// <summary>
        /// Verarbeitung V2.
        /// </summary>
        /// <returns>Anzahl der gelöschten Einträge.</returns>
        private int HandleSelectionV2()
        {
            int count = 0;

            // The pane returns all entries as one string, with entries separated by '|' and each
            // entry written as entryDsn,contactDsn,objectDsn.
            string resultEntries = Core.oFF.Panes("F_ISR").ExecuteCommandWithResult("Get_Lis_Main_Entries_AD_OBJ", String.Empty);

            string[] entries = resultEntries.Split('|');

            var currentExpose = 1;

            var total = entries.Length;

            if (total > 0)
                _statusform.Show();
            else
                Environment.Exit(0);

            foreach (string entry in entries)
            {
                string[] data = entry.Split(',');

                // Entries without exactly three fields are skipped but still advance the progress
                // bar.
                if (data.Length == 3)
                {
                    string lisMainEntryDsn = data[0];
                    string adDsn = data[1];
                    string objDsn = data[2];

                    // Entries are deleted by their own DSN through a pane command, so later
                    // entries keep their positions, unlike V1's row deletion.
                    if (this.PruefeNachweis(objDsn, adDsn))
                    {
                        Core.oFF.Panes("F_ISR").ExecuteCommandWithParam("Del_Lis_Main_Entry", lisMainEntryDsn);
                        count++;
                    }

                    // This is the same fixed pair as in V1, matched here without braces.
                    if (objDsn.ToUpper() == "3EC86239-46AB-08A9-DC63-8EBDE3814240" && adDsn.ToUpper() == "60EF49CD-7752-53D9-CEFB-65DE104256A1")
                    {
                        Core.oFF.Panes("F_ISR").ExecuteCommandWithParam("Del_Lis_Main_Entry", lisMainEntryDsn);
                        count++;
                    }
                }

                AktualisiereStatusFenster(total, currentExpose);
                currentExpose++;
            }

            return count;
        }

        /// <summary>
        /// Prüft einen Nachweis. Bestimmt, ob eine Mail zurückgehalten wird oder nicht.
        /// </summary>
        /// <param name="strObjDSN">DNS des OBJ.</param>
        /// <param name="strAdDSN">DNS des AD.</param>
        /// <returns>Gibt true wenn diese Mail zurückgehalten werden soll ansonsten false.</returns>
        private bool PruefeNachweis(string strObjDSN, string strAdDSN)
        {
            //Hole alle MLSDsns zu diesem OBJ.DSN

            string strSql = "SELECT MlsObject.mlsDsn ";
            // The WHERE on OBJ.DSN means rows come back only where an OBJ row with that DSN has a
            // linked MlsObject row.
            strSql = strSql + "FROM OBJ ";
            strSql = strSql + "right OUTER JOIN ";
            strSql = strSql + "MlsObject ON MlsObject.estateDsn = OBJ.DSN ";
            strSql = strSql + "WHERE (OBJ.DSN = '" + EscapeSql(strObjDSN) + "')";

            var rec = Core.oDevBase.FF_GetRecordset(strSql);

            // An object with no linked MLS record is kept without calling the service.
            if (rec.RecordCount == 0)
            {
                //Es ist nicht im MLS
                return false;
            }

            //Es ist ein MLS Objekt

            string strMlsDsn = rec.Fields["mlsDsn"].Value.ToString();

            // Builds .../mls/api/estates/{mlsDsn}/prospects from the first record's mlsDsn.
            var sURL = "http://" + this.Config.urlWebService + "/mls/api/estates/";
            sURL = sURL + strMlsDsn + "/prospects";

            var retData = String.Empty;
            try
            {
                // A contact with no usable e-mail address is kept without calling the service.
                var strEMails = this.GetEmailHashs(strAdDSN);
                if (strEMails == "")
                {
                    return false;
                }

                // strEMails already holds the hashes joined by quote, comma, quote, so one pair of
                // surrounding quotes makes a JSON array, e.g. ["h1","h2"].
                string strPostData = "{\"doubleConfirmationRequest\":[{\"email\":[\"" + strEMails + "\"], \"dsn\":\"" + strAdDSN + "\"} ]}";

                retData = GetServerResponse(strPostData, sURL);

                var strCode = string.Empty;
                var sTemp = retData.Split(':');
                if (sTemp.Length > 2)
                {
                    if (sTemp[2].Length > 2)
                    {
                        // The last three characters of the third colon-separated piece are cut
                        // off. For the piece "3}]}", this gives "3", a nonzero code, so the entry
                        // is removed. A code of "0" keeps the entry.
                        strCode = sTemp[2].Substring(0, sTemp[2].Length - 3);
                        try
                        {
                            // A number outside 0 to 100 leaves the try and reaches the final
                            // return false. A non-number is rethrown as the unexpected-reply
                            // exception and handled below.
                            if (Int32.Parse(strCode) >= 0 && Int32.Parse(strCode) <= 100)
                            {
                                //Es wurde ein Kontakt gefunden
                                return (strCode == "0") ? false : true;
                            }
                        }
                        catch
                        {
                            throw new Exception("unerwartete Antwort vom Webservice erhalten");
                        }
                    }
                    else
                    {
                        throw new Exception("unerwartete Antwort vom Webservice erhalten");
                    }
                }
                else
                {
                    throw new Exception("unerwartete Antwort vom Webservice erhalten");
                }
            }
            catch (Exception ex)
            {
                // Every exception from the request path ends up here, including WebExceptions from
                // GetServerResponse. A message containing "(204)" keeps the entry.
                if (ex.Message.Contains("(204)"))
                {
                    return false;
                }
                else
                {
                    string strError = "Bei der Anfrage an den Webservice ist ein Fehler aufgetreten:\r\n";
                    strError = strError + "------------\r\n";
                    strError = strError + ex.Message + "\r\n";
                    strError = strError + "------------\r\n";
                    strError = strError + "Bitte versuchen Sie es zu einem späteren Zeitpunkt erneut\r\n";
                    strError = strError + "oder kontaktieren Sie den Support.\r\n";
                    strError = strError + "Weitere Informationen finden Sie im Errorlog.";

                    string strErrorLog = DateTime.Now + " - Es ist ein Fehler aufgetreten: \r\n\r\n";
                    strErrorLog = strErrorLog + "Message:\t" + ex.Message + "\r\n";
                    strErrorLog = strErrorLog + "Source:\t" + ex.Source + "\r\n";
                    strErrorLog = strErrorLog + "Details:" + "\r\n";
                    // For the unexpected-reply message, the raw service reply is logged instead of
                    // the stack trace. retData is still empty if the failure happened before the
                    // reply was read.
                    if (ex.Message == "unerwartete Antwort vom Webservice erhalten")
                    {
                        strErrorLog = strErrorLog + "Webservice Antwort: " + retData + "\r\n";
                    }
                    else
                    {
                        strErrorLog = strErrorLog + ex.StackTrace + "\r\n";
                    }
                    // The log is written to the program's control folder. The process then ends
                    // after the message box, so a single failing entry stops the whole run.
                    File.AppendAllText(Core.GetPath(@"\System\Controls\MLSDoppelnachweis\") + "error.log", strErrorLog);

                    System.Windows.Forms.MessageBox.Show(strError, _progname, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    System.Environment.Exit(0);
                }
            }

            return false;
        }

        /// <summary>
        /// Führt einen Callback an einen Webserver aus.
        /// </summary>
        /// <param name="postData">Post-Daten als Json String.</param>
        /// <param name="sURL">URL des Webservices.</param>
        /// <returns>Ein JSON String wenn der Webservice erfolgreich antwortet ansonsten einen leeren String.</returns>
        private string GetServerResponse(string postData, string sURL)
        {
            // Braces are removed from the whole URL, so a braced DSN in the path, such as {A-B},
            // is sent as A-B.
            sURL = sURL.Replace("{", "").Replace("}", "");

            HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(sURL);

            webReq.Credentials = new NetworkCredential(this.Config.Username, this.Config.Password);
            webReq.ContentType = "application/json";
            webReq.Method = "POST";

            byte[] tmp = Encoding.UTF8.GetBytes(postData);
            // ContentLength is the UTF-8 byte count rather than the character count, so non-ASCII
            // JSON is sized correctly.
            webReq.ContentLength = tmp.Length;

            Stream requestStream = webReq.GetRequestStream();
            requestStream.Write(tmp, 0, tmp.Length);
            requestStream.Close();

            // Unlike GetServerResponse2, errors are not caught here. GetResponse throws a
            // WebException for error statuses, and PruefeNachweis handles it.
            HttpWebResponse webResp = (HttpWebResponse)webReq.GetResponse();

            var responseStream = new StreamReader(webResp.GetResponseStream());
            var response = responseStream.ReadToEnd();

            return response;
        }

        /// <summary>
        /// Führt einen Callback an einen Webserver aus.
        /// </summary>
        /// <param name="sURL">URL des Webservices.</param>
        /// <returns>Ein JSON String wenn der Webservice erfolgreich antwortet ansonsten einen leeren String.</returns>
        private string GetServerResponse2(string sURL)
        {
            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(sURL);
            String results = "";
            myReq.Credentials = new NetworkCredential(this.Config.Username, this.Config.Password);
            try
            {
                HttpWebResponse HttpWResp = (HttpWebResponse)myReq.GetResponse();
                StreamReader myreader = new StreamReader(HttpWResp.GetResponseStream(), Encoding.UTF8);

                results = myreader.ReadToEnd();
                HttpWResp.Close();
                myreader.Close();
                return results;
            }
            catch (WebException)
            {
                // Any WebException, whether an error status or a connection failure, becomes an
                // empty string. The caller then treats this as no objects found.
                return "";
            }
        }

        /// <summary>
        /// Gibt alle MD5-Hashs eines Gesprächsteilnehmers zurück.
        /// </summary>
        /// <param name="strAdDSN">DSN des Gesprächsteilnehmers.</param>
        /// <returns></returns>
        private string GetEmailHashs(string strAdDSN)
        {
            string strSQL = "select email,weitemail from ad where Dsn = '" + EscapeSql(strAdDSN) + "'";
            ADODB.Recordset rec = Core.oDevBase.FF_GetRecordset(strSQL);
            // An unknown contact yields an empty string, which PruefeNachweis treats as "keep the
            // entry".
            if (rec.EOF)
            {
                return "";
            }

            //Es wurde ein Gesprächsteilnehmer gefunden
            string strEmail = rec.Fields["email"].Value.ToString();
            string strWeitMail = rec.Fields["weitemail"].Value.ToString();

            string sRet = "";
            string[] sTemp;

            byte[] bTemp;
            MD5 md5 = new MD5CryptoServiceProvider();

            // IndexOf > 0 requires an '@' after at least one character, so a value that is empty,
            // lacks '@' or starts with it is skipped.
            if (strEmail.IndexOf("@") > 0)
            {
                bTemp = md5.ComputeHash(Encoding.Default.GetBytes(strEmail.ToLower()));
                sRet = BitConverter.ToString(bTemp);
            }
            if (strWeitMail.IndexOf("@") > 0)
            {
                // Splitting on each character of NewLine separately leaves empty pieces between CR
                // and LF. Those pieces have no '@' and are skipped.
                sTemp = strWeitMail.Split(Environment.NewLine.ToCharArray());
                for (long i = 0; i < sTemp.Length; i++)
                {
                    if (sTemp[i].IndexOf("@") > 0)
                    {
                        bTemp = md5.ComputeHash(Encoding.Default.GetBytes(sTemp[i].ToLower()));
                        // Hashes are joined with quote, comma, quote, so two addresses give
                        // h1","h2 and PruefeNachweis only needs to add the outer quotes.
                        sRet = sRet != "" ? sRet + "\",\"" + BitConverter.ToString(bTemp) : BitConverter.ToString(bTemp);
                    }
                }
            }

            // Dashes are removed only now, and the text is lowercased, so each hash ends up as 32
            // lowercase hex characters while the quote-comma separators remain.
            sRet = sRet.Replace("-", "");
            sRet = sRet.ToLower();
            return sRet;
        }

        /// <summary>
        /// Zeit das Konfigurationsfenster an.
        /// </summary>
        private void EditConfig()
        {
            Core.InitDeveloper();
            string CfgPath = Core.GetPath(@"\System\Controls\MLSDoppelnachweis");

            if (!System.IO.Directory.Exists(CfgPath))
            {
                System.IO.Directory.CreateDirectory(CfgPath);
            }

            this.LoadConfiguration(CfgPath + @"\config.xml");

            this._config.Name = _progname;
            // After the editor closes, CheckAuth tests the resulting URL and credentials against
            // the service.
            this._config.Edit();

            this.CheckAuth();
        }

        /// <summary>
        /// Prüft die Authentifizierung.
        /// </summary>
        private void CheckAuth()
        {
            // Sends an empty POST to the estates endpoint only to see whether the server answers
            // and accepts the credentials. A successful response is ignored.
            var webRequest = WebRequest.Create("http://" + this.Config.urlWebService + "/mls/api/estates/");

            webRequest.Credentials = new NetworkCredential(this.Config.Username, this.Config.Password);
            webRequest.ContentType = "application/json";
            webRequest.Method = "Post";

            var postData = "";
            var buffer = Encoding.UTF8.GetBytes(postData);

            webRequest.ContentLength = buffer.Length;

            try
            {
                var streamWriter = webRequest.GetRequestStream();
                streamWriter.Write(buffer, 0, buffer.Length);
                streamWriter.Close();

                webRequest.GetResponse();
            }
            catch (WebException ex)
            {
                var message = ex.Message.ToString();

                // Failures are told apart by the status code text in the exception message.
                if (message.IndexOf("(401)") > 0)
                {
                    if (MessageBox.Show("Die angegebenen Zugangsdaten sind nicht korrekt! \n\rWollen Sie diese jetzt korrigieren?", _progname, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        // Answering Yes reopens the editor, which runs CheckAuth again, so this
                        // repeats until the check passes or the user answers No.
                        this.EditConfig();
                    }
                }
                else if (message.IndexOf("(404)") > 0)
                {
                    if (MessageBox.Show("Der angegebene Server ist nicht korrekt! \n\rWollen Sie diesen jetzt korrigieren?", _progname, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        this.EditConfig();
                    }
                }
                else if (ex.InnerException != null)
                {
                    if (MessageBox.Show("Der angegebene Server/Port ist nicht korrekt! \n\rWollen Sie diesen jetzt korrigieren?", _progname, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        this.EditConfig();
                    }
                }
            }
        }

        /// <summary>
        /// Aktualisiert den Fortschritt.
        /// </summary>
        /// <param name="iMaxRows">gesamt count</param>
        /// <param name="iCounter">aktueller count</param>
        private void AktualisiereStatusFenster(int iMaxRows, int iCounter)
        {
            // Maximum is set before Value because a ProgressBar rejects a Value above its current
            // Maximum. DoEvents lets the window repaint while the loop keeps the UI thread busy.
            _statusform.progressBar.Maximum = iMaxRows;
            _statusform.progressBar.Value = iCounter;

            _statusform.Show();
            System.Windows.Forms.Application.DoEvents();
        }

        #endregion
    }
}

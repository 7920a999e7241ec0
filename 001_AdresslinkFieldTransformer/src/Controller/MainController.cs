/*
 * Runs the tool: it reads or creates config.xml, starts BelteRel in developer or connector mode,
 * then shows the main form after checking the field that the 'contact' custom mapping points to.
 * testField fills the form's check list and stores that field's DSN in FieldDSN. The Convert
 * button opens a progress window listing each distinct entry of the field with the address text it
 * maps to, kept in RSuser. The start button there switches the field's type, rewrites or deletes
 * each entry, exports both lists to Excel and files a note activity.
 */
using System;
using BelteRel.Solution.Classic.Common;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AdresslinkFieldTransformer.Configuration;
using AdresslinkFieldTransformer.UI;
using ADODB;
using static BelteRel.Solution.Classic.Common.Typs;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using AdresslinkFieldTransformer.Data;
using System.Data.SqlClient;

namespace AdresslinkFieldTransformer.Controller
{
    /// <summary>
    /// Drives the tool: it loads the settings, starts BelteRel, checks the contact field and runs
    /// the conversion and its report.
    /// </summary>
    public class MainController
    {
        /// <summary>
        /// Grouped entries loaded by convertAPToAdresslinkField; doConvert filters this same
        /// recordset once per object entry, so it must stay open between the two calls.
        /// </summary>
        private Recordset _rsUser;
        private StartUpConfig _startUpConfig = new StartUpConfig();
        private mainForm _mainForm = new mainForm();
        private transformationUI _progress = new transformationUI();
        /// <summary>
        /// Set by testField only when the 'contact' mapping row exists; a failed check keeps the
        /// earlier value.
        /// </summary>
        private string _fieldDsn = string.Empty;
        /// <summary>
        /// Filled once in Run and passed with every GetRecordset and UpdateRecordset call.
        /// </summary>
        private string _dbPass = string.Empty;
        /// <summary>
        /// Startet Applikation, lädt Startupsettings und initialisiert BelteRelenvironment
        /// </summary>
        /// <param name="args">Startparamter des Programmes</param>
        public void InitTool(string[] args)
        {
            // The config file sits next to the executable and is read before any BelteRel call,
            // since the initialisation mode depends on it.
            string sConfigfile = Application.StartupPath + "\\config.xml";
            LoadStartUpConfiguration(sConfigfile);

            // Choose the BelteRel initialisation mode. The connector path needs the path, the user
            // and a password.
            if (StartUpConfig.ConnectByDeveloper)
            {
                Core.InitDeveloper("YOUR_CONNECTION_KEY");
            }
            else
            {
                Core.InitConnector(StartUpConfig.FFPfad, StartUpConfig.User, GetPasswordFromUser(), "YOUR_CONNECTION_KEY");
            }

            // Core must be initialised before Run, because Run queries the database at once.
            this.Run(args);
        }

        /// <summary>
        /// Returns the connector password. With UseConnectionStringToBelteRel set, it is read from
        /// ben for the configured User; otherwise Pass is returned. A query that finds no row or
        /// more than one row yields an empty string, not an error.
        /// </summary>
        private string GetPasswordFromUser()
        {
            string result = string.Empty;

            if (StartUpConfig.UseConnectionStringToBelteRel)
            {
                SqlConnection conni = new SqlConnection(StartUpConfig.ConnectionString);

                if (conni.State != System.Data.ConnectionState.Open)
                {
                    conni.Open();
                }
                SqlDataAdapter da = new SqlDataAdapter("Select paßword from ben where login_name = @loginName", conni);
                // A null User is sent as an empty login name.
                da.SelectCommand.Parameters.AddWithValue("@loginName", StartUpConfig.User ?? string.Empty);
                System.Data.DataTable dt = new System.Data.DataTable();
                try
                {
                    da.Fill(dt);
                }
                catch (Exception exp)
                {
                    throw exp;
                }

                if (dt.Rows.Count == 1)
                {
                    result = dt.Rows[0][0].ToString();
                }
            }
            else
            {
                result = StartUpConfig.Pass;
            }
            return result;
        }

        internal string getFFPathForConnector()
        {
            string result = "";
            return result;
        }

        internal string getUserForConnector()
        {
            string result = "";
            return result;
        }

        internal string getPassForConnector()
        {
            string result = "";
            return result;
        }

        #region Properties

        public StartUpConfig StartUpConfig
        {
            get { return _startUpConfig; }
            set { _startUpConfig = value; }
        }

        public mainForm MainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }

        public transformationUI Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        public Recordset RSuser
        {
            get { return _rsUser; }
            set { _rsUser = value; }
        }

        public string FieldDSN
        {
            get { return _fieldDsn; }
            set { _fieldDsn = value; }
        }

        public string DBPass
        {
            get { return _dbPass; }
            set { _dbPass = value; }
        }

        #endregion Properties

        #region Methods


        /// <summary>
        /// Lädt die Startupkonfiguration oder legt eine neue an, sollte keine vorhanden sein
        /// </summary>
        /// <param name="configFile">Dateilokation der Konfiguration.</param>
        private void LoadStartUpConfiguration(String configFile)
        {
            this.StartUpConfig = new StartUpConfig();
            this.StartUpConfig.XmlFile = configFile;

            // The folder holding the file is created if absent, so saving the defaults has
            // somewhere to write.
            DirectoryInfo diBasePath = Directory.GetParent(configFile);

            if (!Directory.Exists(diBasePath.ToString()))
            {
                Directory.CreateDirectory(diBasePath.ToString());
            }

            // Defaults are saved only when no file exists, so an edited config.xml is never
            // overwritten.
            if (!File.Exists(configFile))
            {
                this.StartUpConfig.LoadDefalutValues();
                this.StartUpConfig.Save();
            }

            // Load's result becomes the active settings; the 'as' cast yields null if it is not a
            // StartUpConfig.
            this.StartUpConfig = this.StartUpConfig.Load() as StartUpConfig;

        }

        /// <summary>
        /// Methode welche das Tool ausführt
        /// </summary>
        /// <param name="args">Startargumente beim Ausführen</param>
        internal void Run(string[] args)
        {
            // DBPass must be set before testField, whose queries use it, and the events are wired
            // before the message loop starts. Application.Run blocks until the main form closes.
            this.DBPass = Core.GetPass();
            this.InitEvents();
            this.testField();
            Application.Run(this.MainForm);
        }

        /// <summary>
        /// Strips whole CRLF pairs from both ends, then any remaining surrounding white space.
        /// Example: "\r\n\r\nFeld fehlt" loses two pairs and returns "Feld fehlt". testField relies
        /// on this to drop the separator that prefixes its first message.
        /// </summary>
        internal string cleanText(string sText)
        {
            while (sText.StartsWith("\r\n"))
            {
                sText = sText.Substring(2);
            }

            while (sText.EndsWith("\r\n"))
            {
                sText = sText.Substring(0, sText.Length - 2);
            }

            return sText.Trim();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal: a'b becomes a''b.
        /// Null passes through, and concatenating null adds nothing.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Checks the field behind the 'contact' custom mapping in four steps shown on the form:
        /// the mapping exists, the field exists, the field is active and it has type Adresslink.
        /// Each failing step appends a message that starts with a blank line. The messages are then
        /// trimmed and, if nothing failed, replaced by a success note. bConvert becomes visible
        /// only when the field exists but has another type.
        /// </summary>
        internal void testField()
        {
            // Resetting first matters because the check reruns from the Test button and after the
            // progress window closes; without it, icons and texts from the previous run would
            // stay.
            this.cleanAllControls();
            string aorgInish = string.Empty;

            this.MainForm.lHinweis.Text = aorgInish;

            string sSQL = "Select FLDART.DSN, FLDART.Kürzel from CustomMapping INNER JOIN FLDART on CustomMapping.LINK_DSN = FLDART.DSN where CustomMapping.Name = 'contact'";
            Recordset rs = Core.oFF.GetRecordset(sSQL, DBPass);
            // EOF right after the query means the mapping row is missing.
            if (rs.EOF == false)
            {
                this.FieldDSN = rs.Fields["DSN"].Value.ToString();

                string sFieldDsn = rs.Fields["DSN"].Value.ToString();
                string sFieldKennung = rs.Fields["Kürzel"].Value.ToString();

                this.MainForm.txtCM.Text = sFieldKennung;
                this.MainForm.bCM.Image = this.MainForm.imageList1.Images["check"];

                // Covers a mapping row that exists but carries an empty DSN.
                if (sFieldDsn != string.Empty)
                {
                    sSQL = "Select * from FLDART where DSN = '" + SqlEscape(sFieldDsn) + "'";
                    rs = Core.oFF.GetRecordset(sSQL, DBPass);
                    if (rs.EOF == false)
                    {
                        // Aktiv is unboxed as byte, so the column must arrive as a byte value; any
                        // other boxed type throws InvalidCastException.
                        FldArtTyp eFeldTyp = (FldArtTyp)rs.Fields["Typ"].Value;
                        int isAktiv = (byte)rs.Fields["Aktiv"].Value;
                        this.MainForm.txtFeldgefunden.Text = "Ja";
                        this.MainForm.bFeldgefunden.Image = this.MainForm.imageList1.Images["check"];

                        // Only the value 1 counts as active; 0 or any other byte is reported as
                        // inactive.
                        if (isAktiv == 1)
                        {
                            this.MainForm.txtFeldStatus.Text = "Aktiv";
                            this.MainForm.bFeldStatus.Image = this.MainForm.imageList1.Images["check"];
                        }
                        else
                        {
                            this.MainForm.txtFeldStatus.Text = "Inaktiv";
                            this.MainForm.bFeldStatus.Image = this.MainForm.imageList1.Images["error"];
                            aorgInish = aorgInish + "\r\n\r\nDas ausgewählte Ansprechpartnerfeld \""
                                                  + sFieldKennung + "\" ist nicht Aktiv. Bitte wählen Sie im CustomMapping ein anderes Feld oder stellen dieses unter \"Administration\" im Menüpunkt \"Feldarten\" auf Aktiv.";
                        }

                        this.MainForm.txtFeldTyp.Text = eFeldTyp.ToString();
                        // Only this branch reveals bConvert, so conversion is offered just for an
                        // existing field of the wrong type; an inactive field of the right type
                        // gets no button.
                        if (eFeldTyp == FldArtTyp.Adresslink)
                        {
                            this.MainForm.bFeldTyp.Image = this.MainForm.imageList1.Images["check"];
                        }
                        else
                        {
                            this.MainForm.bFeldTyp.Image = this.MainForm.imageList1.Images["error"];
                            aorgInish = aorgInish + "\r\n\r\nIhr gewähltes \"Ansprechpartnerfeld\" ist nicht vom Typ Adresslink. Dies ist allerdings für die neue IS24 REST Übertragung notwendig. Dieses Tool kann Sie bei der Umstellung unterstützen, nutzen Sie dazu den Button unterhalb.";

                            this.MainForm.bConvert.Visible = true;
                        }

                    }
                    else
                    {
                        this.MainForm.bFeldgefunden.Image = this.MainForm.imageList1.Images["error"];
                        aorgInish = aorgInish + "\r\n\r\nDas imm CustomMaping angegebene Feld für den Ansprechpartner konnte nicht gefunden werden."
                                              + " Bitte gehen Sie in den Bereich \"Administration\" und öffnen dort den \"CustomMapping Configurator\" in der Ribbon Bar.\r\nIm sich öffnenden Tool suchen Sie in der Spalte \"Bezeichnung in der Tabelle\" nach dem Eintrag \"contract\" und fügen in der Spalte \"BELTEREL Name\" das entsprechende von Ihnen genutzte Feld für den Ansprechpartner ein.";
                    }
                }
                else
                {
                    this.MainForm.bFeldgefunden.Image = this.MainForm.imageList1.Images["error"];
                    aorgInish = aorgInish + "\r\n\r\nDas imm CustomMaping angegebene Feld für den Ansprechpartner konnte nicht gefunden werden."
                                          + " Bitte gehen Sie in den Bereich \"Administration\" und öffnen dort den \"CustomMapping Configurator\" in der Ribbon Bar.\r\nIm sich öffnenden Tool suchen Sie in der Spalte \"Bezeichnung in der Tabelle\" nach dem Eintrag \"contract\" und fügen in der Spalte \"BELTEREL Name\" das entsprechende von Ihnen genutzte Feld für den Ansprechpartner ein.";
                }
            }
            else
            {
                this.MainForm.bCM.Image = this.MainForm.imageList1.Images["error"];
                aorgInish = aorgInish + "\r\n\r\nIm CustomMaping wurde kein korrektes Feld für den Ansprechpartner angegeben."
                                      + " Bitte gehen Sie in den Bereich \"Administration\" und öffnen dort den \"CustomMapping Configurator\" in der Ribbon Bar.\r\nIm sich öffnenden Tool suchen Sie in der Spalte \"Bezeichnung in der Tabelle\" nach dem Eintrag \"contract\" und fügen in der Spalte \"BELTEREL Name\" das entsprechende von Ihnen genutzte Feld für den Ansprechpartner ein.";
            }

            // Removes the leading blank lines of the first message; an empty result means every
            // check passed.
            aorgInish = this.cleanText(aorgInish);
            if (aorgInish == string.Empty)
            {
                aorgInish = "Alle Tests sind erfolgreich durchlaufen worden. Ihr System ist mit dem korrekten Ansprechpartnerfeld ausgerüstet.";
            }

            this.MainForm.lHinweis.Text = this.cleanText(aorgInish);
        }

        private void cleanAllControls()
        {
            this.MainForm.bConvert.Visible = false;

            this.MainForm.lHinweis.Text = string.Empty;

            this.MainForm.txtCM.Text = string.Empty;
            this.MainForm.txtFeldgefunden.Text = string.Empty;
            this.MainForm.txtFeldStatus.Text = string.Empty;
            this.MainForm.txtFeldTyp.Text = string.Empty;

            this.MainForm.bCM.Image = null;
            this.MainForm.bFeldgefunden.Image = null;
            this.MainForm.bFeldStatus.Image = null;
            this.MainForm.bFeldTyp.Image = null;
        }

        /// <summary>
        /// Opens a new progress window and lists each distinct entry of the field together with the
        /// address text it will become. The grouped result stays in RSuser for doConvert. The start
        /// button is enabled only when at least one entry exists.
        /// </summary>
        private void convertAPToAdresslinkField(string fieldDsn)
        {
            string sSQL = string.Empty;

            List<user> lUsers = new List<user>();

            // A new window per click means its handlers are attached to this instance only, so
            // reopening the window does not make doConvert run twice.
            this.Progress = new transformationUI();
            // The error group is made visible, but its row gets zero absolute height, which keeps
            // it hidden until doConvert records a deleted entry.
            this.Progress.gError.Visible = true;
            this.Progress.tlp.RowStyles[this.Progress.tlp.RowCount - 1].SizeType = SizeType.Absolute;
            this.Progress.tlp.RowStyles[this.Progress.tlp.RowCount - 1].Height = 0;
            this.Progress.FormClosed += new FormClosedEventHandler(this.progress_FormClosed);
            this.Progress.bStartConvert.Click += new EventHandler(this.bStartConvert_Click);

            // Maximum stays 0 here; doConvert sets it to the number of entries before stepping.
            this.Progress.ultraProgressBar1.Maximum = 0;
            this.Progress.ultraProgressBar1.Minimum = 0;
            this.Progress.ultraProgressBar1.Step = 1;

            this.Progress.lStatus.Text = "Laden der verschiedenen eingetragenen Benutzer ...";
            this.Progress.Show(this.MainForm);
            this.Progress.Refresh();

            user uUser;
            //Laden der eingetragenen Benutzer
            sSQL = string.Empty;
            // Groups the field's entries by their text and by the user and address that text
            // matches. Eingabe_neu is built from the firm, then either salutation and name alone
            // (when there is no firm) or ', ' plus them. Then ', ' plus postcode and town is added
            // when both the name part and the place part are non-empty. Example: firm A,
            // salutation Herr, name B, town C and no postcode give 'A, Herr B, C'. Entries that
            // match no user come back without AD_DSN.
            sSQL += @"SELECT eingabe,
       ben.ad_dsn,
       ben.Name,
       Count(objdet.dsn)                        AS [Anzahl],
       Isnull(ad.firma, '') + ( CASE Isnull(ad.firma, '')
                                  WHEN '' THEN Isnull(ad.anredekurz, '') + ' '
                                               + Isnull(ad.name, '')
                                  ELSE ', '
                                       + Ltrim(Rtrim(Isnull(ad.anredekurz, '') +
                                       ' ' +
                                       Isnull(ad.name, '')))
                                END ) + ( CASE
                                            WHEN Isnull(ad.firma, '')
                                                 + Isnull(ad.anredekurz, '')
                                                 + Isnull(ad.name, '') <> ''
                                                 AND Isnull(ad.land_plz, '') +
                                                     Isnull(
                                                     ad.ort, '') <> '' THEN
       ', '
       + Rtrim(Ltrim(Isnull(ad.land_plz, '') + ' '
       + Isnull(ad.ort, '') ))
       ELSE ''
                                          END ) AS [Eingabe_neu]
FROM   objdet
       LEFT OUTER JOIN ben
                    ON objdet.eingabe = ben.name
       LEFT OUTER JOIN ad
                    ON ben.ad_dsn = ad.dsn
WHERE  objdet.fldart_dsn = '" + SqlEscape(fieldDsn) + @"'
GROUP  BY objdet.eingabe,
          ben.ad_dsn,
          ben.name,
          ad.firma,
          ad.anredekurz,
          ad.name,
          ad.land_plz,
          ad.ort ";

            this.RSuser = Core.oFF.GetRecordset(sSQL, DBPass);
            // When the field has no entries, nothing is listed and the start button is not
            // enabled.
            if (this.RSuser.EOF == false)
            {
                while (this.RSuser.EOF == false)
                {
                    uUser = new user();
                    uUser.AdDsn = this.RSuser.Fields["AD_DSN"].Value.ToString();
                    uUser.NewEntry = this.RSuser.Fields["Eingabe_neu"].Value.ToString();
                    uUser.OldEntry = this.RSuser.Fields["Eingabe"].Value.ToString();
                    uUser.UserName = this.RSuser.Fields["Name"].Value.ToString();

                    lUsers.Add(uUser);
                    this.RSuser.MoveNext();
                }

                // Rewinds RSuser after the copy; doConvert later positions it through Filter.
                this.RSuser.MoveFirst();
                this.Progress.ultraGrid1.DataSource = lUsers;
                this.Progress.Refresh();

                this.Progress.bStartConvert.Enabled = true;
            }
        }

        /// <summary>
        /// Switches the field's type, then walks every entry of the field together with its object.
        /// An entry whose text matches a listed user with an address gets the composed text, with
        /// the address DSN as its link. Any other entry is deleted and recorded as an ErrorEntry.
        /// Finally both lists are exported to Excel in the temp folder and passed to
        /// createReminderAKT.
        /// </summary>
        private void doConvert()
        {
            string sSQL = string.Empty;
            Recordset rs, rs2;

            bool deleted = false;
            ErrorEntry entry;
            List<ErrorEntry> lEntries = new List<ErrorEntry>();
            this.Progress.ultraGrid2.DataSource = lEntries;

            this.Progress.lStatus.Text = "Wechsel des Feldes auf Typ Adresslink ...";
            this.Progress.Refresh();

            sSQL = "Select * from FLDART where DSN = '" + SqlEscape(this.FieldDSN) + "'";
            rs = Core.oFF.GetRecordset(sSQL, DBPass);
            rs.Fields["Typ"].Value = 7;
            Core.oFF.UpdateRecordset(rs, DBPass);

            sSQL = "Select OBJ.Kennung, OBJ.Intern, OBJ.Aktiv, OBJ.FARCHIV, OBJDET.Eingabe, OBJDET.DSN ";
            sSQL += @"from OBJ INNER JOIN OBJDET ON OBJ.DSN = OBJDET.OBJ_DSN where FLDART_DSN = '" + SqlEscape(this.FieldDSN) + "'";
            rs = Core.oFF.GetRecordset(sSQL, DBPass);
            // The progress bar advances one step per entry, so its maximum is the entry count.
            this.Progress.ultraProgressBar1.Maximum = rs.RecordCount;
            this.Progress.lStatus.Text = "Datensätze bearbeiten ...";
            this.Progress.Refresh();
            while (rs.EOF == false)
            {
                this.Progress.ultraProgressBar1.PerformStep();
                this.Progress.Refresh();

                deleted = false;
                // Each entry is reread as its own recordset so it can be changed or deleted and
                // then saved on its own.
                sSQL = "Select * from OBJDET where DSN = '" + SqlEscape(rs.Fields["DSN"].Value.ToString()) + "'";
                rs2 = Core.oFF.GetRecordset(sSQL, DBPass);

                // The filter leaves RSuser on the first row with the same text, or at EOF when
                // none matches; quotes are doubled as in the SQL text.
                this.RSuser.Filter = "Eingabe = '" + SqlEscape(rs.Fields["Eingabe"].Value.ToString()) + "'";
                if (this.RSuser.EOF == false)
                {
                    // An empty AD_DSN means the text matched no user with an address, so there is
                    // nothing to link to.
                    if (this.RSuser.Fields["AD_DSN"].Value.ToString() != string.Empty)
                    {
                        rs2.Fields["Eingabe"].Value = this.RSuser.Fields["Eingabe_neu"].Value.ToString();
                        rs2.Fields["LINK_DSN"].Value = this.RSuser.Fields["AD_DSN"].Value.ToString();
                    }
                    else
                    {
                        rs2.Delete();
                        deleted = true;
                    }
                }
                else
                {
                    rs2.Delete();
                    deleted = true;
                }

                // Each deletion adds a report row built from the outer recordset, which still
                // holds the object's data, and resizes the error row to half the window's height.
                if (deleted == true)
                {
                    entry = new ErrorEntry();
                    entry.Aktiv = int.Parse(rs.Fields["Aktiv"].Value.ToString());
                    entry.AlterBetreuer = rs.Fields["Eingabe"].Value.ToString();
                    entry.Archiv = int.Parse(rs.Fields["FArchiv"].Value.ToString());
                    entry.ObjIntern = rs.Fields["Intern"].Value.ToString();
                    entry.ObjKennung = rs.Fields["Kennung"].Value.ToString();
                    lEntries.Add(entry);

                    this.Progress.ultraGrid2.Refresh();
                    this.Progress.ultraGrid2.SetDataBinding(lEntries, "");
                    this.Progress.gError.Visible = true;
                    this.Progress.tlp.RowStyles[this.Progress.tlp.RowCount - 1].SizeType = SizeType.Percent;
                    this.Progress.tlp.RowStyles[this.Progress.tlp.RowCount - 1].Height = 50;
                }

                // Saves either the update or the deletion, so it runs for every entry.
                Core.oFF.UpdateRecordset(rs2, DBPass);
                rs.MoveNext();
            }

            // Fixed names in the temp folder; older files are removed first so that an empty list
            // does not leave a previous run's file behind.
            string sExcelUsers = Core.oFFUtil.GetTempPath() + "FoundUsers.xls";
            string sExcelErrors = Core.oFFUtil.GetTempPath() + "FoundErrors.xls";

            if (File.Exists(sExcelUsers))
            {
                File.Delete(sExcelUsers);
            }

            if (File.Exists(sExcelErrors))
            {
                File.Delete(sExcelErrors);
            }

            // The user count comes from the list that convertAPToAdresslinkField bound to the
            // first grid.
            List<user> usersList = (List<user>)this.Progress.ultraGrid1.DataSource;
            // Each list is exported only when it has rows.
            if (usersList.Count > 0)
            {
                this.Progress.ultraGridExcelExporter1.Export(this.Progress.ultraGrid1, sExcelUsers);
            }

            if (lEntries.Count > 0)
            {
                this.Progress.ultraGridExcelExporter1.Export(this.Progress.ultraGrid2, sExcelErrors);
            }


            this.createReminderAKT(usersList.Count, lEntries.Count, sExcelUsers, sExcelErrors);
        }

        /// <summary>
        /// Reports the run as an activity of the type mapped to 'note'. The title comes from the
        /// error count, the body from both counts, and both Excel files are attached before the
        /// activity is shown. Without that mapping, only a run with errors is reported, by a
        /// message and a dialog for saving the error file. Example: 3 users and 0 errors give the
        /// title 'Umwandlung ohne Fehler durchgelaufen', with the user text, a blank line and the
        /// success sentence as the body.
        /// </summary>
        private void createReminderAKT(int userCount, int errorCount, string sExcelFileUser, string sExcelFileErrors)
        {
            string sSQL = "Select * from CustomMapping inner join AKTIVITÄTENARTEN on CustomMapping.LINK_DSN = AKTIVITÄTENARTEN.DSN where CustomMapping.Name = 'note'";
            Recordset mappingInfo = Core.oFF.GetRecordset(sSQL, DBPass);
            string sAktArtDSN = string.Empty;
            if (mappingInfo.EOF == false)
            {
                sAktArtDSN = mappingInfo.Fields["LINK_DSN"].Value.ToString();
            }

            if (sAktArtDSN != string.Empty)
            {
                string sTitel = string.Empty;
                string sInhalt = string.Empty;

                if (errorCount > 0)
                {
                    sTitel = errorCount + " Fehler während der Umwandlung gefunden.";
                }
                else
                {
                    sTitel = "Umwandlung ohne Fehler durchgelaufen";
                }

                if (userCount > 0)
                {
                    sInhalt = sInhalt + "Es wurden " + userCount + @" Benutzereintragungen gefunden welche konvertiert werden mussten. Weitere Details entnehmen Sie bitte der anhängenden Datei FoundUsers.xls";
                }

                if (errorCount > 0)
                {
                    // The blank-line separator is added only when the user text comes before it.
                    if (sInhalt != string.Empty)
                    {
                        sInhalt = sInhalt + "\r\n\r\nBei der Übertragung sind " + errorCount + @" Fehler aufgetreten. Die entsprechenden Eintragungen konnten nicht konvertiert werden. Für weitere Informationen beachten Sie bitte die anhängende Datei FoundErros.xls";
                    }
                    else
                    {
                        sInhalt = sInhalt + "Bei der Übertragung sind " + errorCount + @" Fehler aufgetreten. Die entsprechenden Eintragungen konnten nicht konvertiert werden. Für weitere Informationen beachten Sie bitte die anhängende Datei FoundErros.xls";
                    }
                }
                else
                {
                    if (sInhalt != string.Empty)
                    {
                        sInhalt = sInhalt + "\r\n\r\nKonvertierung ohne Fehler durchgeführt!";
                    }
                    else
                    {
                        sInhalt = sInhalt + "Konvertierung ohne Fehler durchgeführt!";
                    }
                }

                string newAKTDSN = Core.oDev.AKT_Create(sAktArtDSN, "Umwandlung Ansprechpartner Feld: " + sTitel, sInhalt, false, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now, "", "", "", "", "", "", "", "", "", "", "", "");
                Core.oDev.AKT_Blob_Add(newAKTDSN, sExcelFileUser, false, false);
                Core.oDev.AKT_Blob_Add(newAKTDSN, sExcelFileErrors, false, false);
                Core.oDev.AKT_ShowDSN(newAKTDSN);
            }
            else
            {
                if (errorCount > 0)
                {
                    MessageBox.Show("Bei Ihrer Umwandlung sind Fehler aufgetreten. Leider konnte bei Ihnen keine zugewiesene Aktivitätenart zu einer Notiz gefunden werden, so dass keine Fehleraktivität angelegt werden kann.\r\nBitte speichern Sie daher das Error Log separat im nächsten Dialog.",
                                    "BELTEREL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    
                    // On OK the error file is copied to the chosen path, overwriting any file
                    // there, and the temp copy is removed; on cancel it stays in the temp folder.
                    SaveFileDialog sFD = new SaveFileDialog();
                    sFD.Filter = "Excel Datei (*.xls)|*.xls";
                    sFD.FileName = "FoundError.xls";
                    if (sFD.ShowDialog() == DialogResult.OK)
                    {
                        string sNConfig = sFD.FileName;
                        File.Copy(sExcelFileErrors, sNConfig, true);
                        File.Delete(sExcelFileErrors);
                    }
                }
            }
        }

        /// <summary>
        /// Called once from Run; calling it again would attach each handler a second time.
        /// </summary>
        private void InitEvents()
        {
            this.MainForm.bTest.Click += new EventHandler(this.bTest_Click);
            this.MainForm.bConvert.Click += new EventHandler(this.bConvert_Click);
        }

        /// <summary>
        /// Convert Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bConvert_Click(object sender, EventArgs e)
        {
            this.convertAPToAdresslinkField(this.FieldDSN);
        }

        /// <summary>
        /// Test Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bTest_Click(object sender, EventArgs e)
        {
            this.testField();
        }

        /// <summary>
        /// Rerunning the check after the window closes shows the field's new type on the main form.
        /// </summary>
        private void progress_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.testField();
        }

        private void bStartConvert_Click(object sender, EventArgs e)
        {
            this.doConvert();
        }
        #endregion Methods

    }
}

/*
 * Converts the rows of a source address table into Model.Address objects and adds them to the
 * controller's FfImport.Addresses. A birthday greeting activity is also added to
 * FfImport.Activities when a row has a parseable birth date. Import calls LoadImportData first,
 * which fills Adr (address rows joined with user name and number) and Ansp, and then ImportData,
 * which walks every Adr row. Each row reuses the id already known to
 * ConfCurrentItems.CurrentAddresses or gets a new uppercase GUID. Names and salutations are built
 * according to the adrformat column, phone strings are split by ParseTelString, and code columns
 * become characteristic names through the ImpConfig mappings.
 */
using System;
using System.Data;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.DataImport.Engine;
using Model = BelteRel.Solution.Classic.DataImport.PrileLix.Model;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Import step for address rows; the controller, configuration, current-item lookup and source
    /// connection all come from the base class.
    /// </summary>
    public class ImportAdresses : ImportClass
    {
        #region attributes
        /// <summary>
        /// Result of the address query in LoadImportData; ImportData reads its rows, so it must be
        /// filled before ImportData runs.
        /// </summary>
        private DataTable _adr;
        /// <summary>
        /// Result of the contact-person query in LoadImportData.
        /// </summary>
        private DataTable _ansp;
        #endregion

        public ImportAdresses(Controller  controller, Config cfg, ConfigCurrentItems cfgCurrentItems, BaseConnection connection) : base(controller,cfg,cfgCurrentItems,connection) { }

        #region properties
        public DataTable Adr
        {
            get { return _adr; }
            set { _adr = value; }
        }
        public DataTable Ansp
        {
            get { return _ansp; }
            set { _ansp = value; }
        }

        #endregion

        #region methods

        internal override void LoadImportData()
        {
            string sqlstr = string.Empty;
            // The left outer join keeps addresses that have no matching user; for those rows the
            // user columns and the BENBENR alias are DBNull, and ToString on DBNull yields an
            // empty string for the later mapping lookups.
            sqlstr = "Select adressen.*, benutzer.vorname, benutzer.nachname, benutzer.BeNr as BENBENR " +
                " from [ADRESSEN] left outer join benutzer on adressen.benr = benutzer.benr";
            this.Adr = this.Connection.GetDataTable(sqlstr);

            sqlstr = "Select * from [ADRANSPRECH]";
            this.Ansp = this.Connection.GetDataTable(sqlstr);
        }


        public override void Import()
        {
            // Loading must come first because ImportData iterates this.Adr directly.
            this.LoadImportData();
            this.ImportData();

        }

        /// <summary>
        /// Builds one Address per Adr row in row order, advancing the progress bar and reporting
        /// item-count messages along the way, and disposes the progress bar when all rows are done.
        /// </summary>
        internal override void ImportData()
        {
            Model.Address adr;
            string  bndel = string.Empty;
            string ap = string.Empty;
            string de = string.Empty;
            string git = string.Empty;
            string gwr = string.Empty;
            string glgm = string.Empty;
            string ff2name = string.Empty;
            string tit1 = string.Empty;
            string tit2 = string.Empty;
            string email = string.Empty;
            string name2 = string.Empty;

            // Looked up once before the loop; an empty result means no birthday activities are
            // created for any row.
            string actid = BelteRel.Solution.Classic.Common.Core.oDev.AKTART_FindDsnByName("Gruß (Geburtstag) senden");
            string ff2id = string.Empty;
            int count = 1;
            this.Event_ProgressBarInit(this.Adr.Rows.Count,this.ImpConfig.ImportItemCount);

            foreach (DataRow r in this.Adr.Rows)
            {
                // The progress bar advances once per ImportItemCount rows, e.g. with
                // ImportItemCount 50 it steps at rows 50, 100, 150 and so on.
                if (count % this.ImpConfig.ImportItemCount == 0)
                {
                    this.Event_ProgressBarValueAdd();
                }
                try
                {
                    // Any exception from the count check is shown as an information message and
                    // the row is still imported.
                    this.CheckItemCountReady(count);
                }
                catch (Exception ex) { this.Event_SetInformationMessage(ex.Message); }

                adr = new Model.Address();
                // An empty result means the pair of adrnr and dcGuid is not yet known, so a new id
                // is generated.
                ff2id = ConfCurrentItems.CurrentAddresses.GetItemADDsnByIds(r["adrnr"].ToString(), r["dcGuid"].ToString());
                if (ff2id != string.Empty)
                {
                    adr.Id.Dsn = ff2id;
                }
                else
                {
                    adr.Id.Dsn = System.Guid.NewGuid().ToString().ToUpper();
                }
                // Dsn, FF and Extern all carry the same value; the birthday activity below links
                // to the address through Id.FF.
                adr.Id.FF = adr.Id.Dsn;
                adr.Id.Extern = adr.Id.Dsn;

                // Formats 1 and 3 to 7 are treated as one or two persons, format 2 as a company;
                // any other value leaves name, company and salutation unset.
                switch (r["adrformat"].ToString())
                {
                    case "1":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                        // tit1 and tit2 are declared outside the loop, so they are cleared here to
                        // drop the previous row's values.
                        tit1 = string.Empty;
                        tit2 = string.Empty;

                        if (!string.IsNullOrEmpty(r["anredek1"].ToString()))
                        {
                            adr.Salutation = r["anredek1"].ToString();
                            adr.ShortSalutation = r["anredek1"].ToString().Replace("Herrn", "Herr");
                        }
                        // The second salutation is only appended when the first exists, e.g.
                        // anredek1 "Herrn" and anredek2 "Frau" give Salutation "Herrn und Frau"
                        // and ShortSalutation "Herr + Frau".
                        if (!string.IsNullOrEmpty(r["anredek2"].ToString()))
                        {
                            if (!string.IsNullOrEmpty(adr.Salutation))
                            {
                                adr.Salutation = adr.Salutation + " und " + r["anredek2"].ToString();
                                adr.ShortSalutation = adr.ShortSalutation + " + " + r["anredek2"].ToString().Replace("Herrn", "Herr");
                            }

                        }

                        // tit1 builds the first name line from Titel1, Name2 and Name1, and tit2
                        // the second from Titel2, Name4 and Name3; e.g. "Dr.", "Hans", "Meier"
                        // become "Dr. " then "Dr. Hans" then "Dr. Hans Meier".
                        if (!string.IsNullOrEmpty(r["Titel1"].ToString()))
                        {
                            tit1 = r["Titel1"].ToString() + " ";
                        }
                        if (!string.IsNullOrEmpty(r["Titel2"].ToString()))
                        {
                            tit2 = r["Titel2"].ToString() + " ";
                        }


                        if (!string.IsNullOrEmpty(r["Name2"].ToString()))
                        {
                            tit1 = tit1 + r["Name2"].ToString();
                        }
                        if (!string.IsNullOrEmpty(r["Name4"].ToString()))
                        {
                            tit2 = tit2 + r["Name4"].ToString();
                        }
                        if (!string.IsNullOrEmpty(r["Name1"].ToString()))
                        {
                            if (!string.IsNullOrEmpty(tit1))
                            {
                                tit1 = tit1 + " ";
                            }
                            tit1 = tit1 + r["Name1"].ToString();
                            adr.Lastname = r["Name1"].ToString();
                        }
                        if (!string.IsNullOrEmpty(r["Name3"].ToString()))
                        {
                            if (!string.IsNullOrEmpty(tit2))
                            {
                                tit2 = tit2 + " ";
                            }
                            tit2 = tit2 + r["Name3"].ToString();
                            adr.Lastname2 = r["Name3"].ToString();
                        }

                        // Name becomes line one, CRLF, line two; when only the second line has
                        // text it becomes the whole Name.
                        if (!string.IsNullOrEmpty(tit1))
                        {
                            adr.Name = tit1;
                        }
                        if (!string.IsNullOrEmpty(adr.Name))
                        {
                            if (!string.IsNullOrEmpty(tit2))
                            {
                                adr.Name = adr.Name + "\r\n" + tit2;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(tit2))
                            {
                                adr.Name = tit2;
                            }
                        }
                        break;
                    case "2":
                        // anredek2 is used as salutation unless both anredek1 and anredek2 equal
                        // "Firma", in which case no salutation is set; anredek1 itself is never
                        // copied in this format.
                        if (r["anredek1"].ToString() == "Firma")
                        {
                            if (r["anredek2"].ToString() != "Firma")
                            {
                                adr.Salutation = r["anredek2"].ToString();
                                adr.ShortSalutation = r["anredek2"].ToString().Replace("Herrn", "Herr");
                            }
                        }
                        else
                        {
                            adr.Salutation = r["anredek2"].ToString();
                            adr.ShortSalutation = r["anredek2"].ToString().Replace("Herrn", "Herr");
                        }
                        // CompanySearchname keeps only Name1, while Company gets Name2 appended
                        // after a space and Name3 on a new line; Name2 and Name3 are dropped when
                        // Name1 is empty.
                        if (!string.IsNullOrEmpty(r["Name1"].ToString()))
                        {
                            adr.Company = r["Name1"].ToString();
                            adr.CompanySearchname = r["Name1"].ToString();
                        }
                        if (!string.IsNullOrEmpty(r["Name2"].ToString()))
                        {
                            if (!string.IsNullOrEmpty(adr.Company))
                            {
                                adr.Company = adr.Company + " " + r["Name2"].ToString();
                            }
                        }
                        if (!string.IsNullOrEmpty(r["Name3"].ToString()))
                        {
                            if (!string.IsNullOrEmpty(adr.Company))
                            {
                                adr.Company = adr.Company + "\r\n" + r["Name3"].ToString();
                            }
                        }
                        // Name4 holds the contact name; its last space-separated word becomes
                        // Lastname, e.g. "Hans Peter Meier" yields the substring " Meier", trimmed
                        // to "Meier". Without a space Lastname stays unset.
                        if (!string.IsNullOrEmpty(r["Name4"].ToString()))
                        {
                            adr.Name = r["Name4"].ToString();
                            if (adr.Name.IndexOf(" ") > -1)
                            {
                                adr.Lastname = (adr.Name.Substring(adr.Name.LastIndexOf(" ")));
                                adr.Lastname = adr.Lastname.TrimStart(null);
                            }
                        }
                        break;
                    default:
                        break;
                }

                adr.LetterSalutation = r["Anredelang"].ToString();
                adr.Keyword = r["UserKey"].ToString();

                adr.Street = r["Strasse"].ToString();
                adr.Zipcode = r["PLZ"].ToString();
                adr.City = r["Ort"].ToString();

                adr.PostofficeBox = r["Postfach"].ToString();
                adr.PostofficeBoxZipCode = r["PLZPostfach"].ToString();

                // Only the code "D" is expanded; any other country value is copied unchanged.
                if (r["Land"].ToString() == "D")
                {
                    adr.Country = "Deutschland";
                }
                else { adr.Country = r["Land"].ToString(); }

                if (!string.IsNullOrEmpty(r["email"].ToString()))
                {
                    email = r["email"].ToString().Replace(";", ",");
                    adr.Emails.Add(email);
                }
                // The blank check uses the trimmed text but the untrimmed value is stored.
                if (!string.IsNullOrEmpty(r["http"].ToString().Trim()))
                {
                    adr.Homepage = r["http"].ToString();
                }

                adr.BankCodenumber = r["Bankkonto"].ToString();
                adr.BankName = r["Bankinstitut"].ToString();

                adr.Touch = r["dcChangeDate"].ToString();

                //ErsterKontakt
                Model.Detail det = new Detail();
                // The first-contact value is kept as a detail named "Angelegt", while the
                // last-contact value goes into Keyword2.
                det.Name = "Angelegt";
                det.Value = r["ErsterKontakt"].ToString();
                adr.Details.Add(det);

                adr.Keyword2 = r["LetzterKontakt"].ToString();

                det = new Detail();
                det.Name = "NEU_BEN_DSN";
                // The current user's DSN is lowercased with braces removed, e.g. "{AB-12}" becomes
                // "ab-12"; the same value is stored for both creator and modifier details.
                det.Value = BelteRel.Solution.Classic.Common.Core.CurrentUserDSN.ToLower().Replace("{", "").Replace("}", "");
                adr.Details.Add(det);

                det = new Detail();
                det.Name = "ÄN_BEN_DSN";
                det.Value = BelteRel.Solution.Classic.Common.Core.CurrentUserDSN.ToLower().Replace("{", "").Replace("}", "");
                adr.Details.Add(det);

                det = new Detail();
                det.Name = "Kennung";
                // Kennung holds the MakeFFId result for the trimmed AdrNr.
                det.Value = this.MakeFFId(r["AdrNr"].ToString().Trim());
                adr.Details.Add(det);

                if (!string.IsNullOrEmpty(r["Geburtsdatum"].ToString().Trim()))
                {
                    try
                    {
                        // A birth date that DateTime.Parse rejects under the current culture is
                        // skipped silently, and no detail is added for it.
                        DateTime bdt = DateTime.Parse(r["Geburtsdatum"].ToString());
                        det = new Detail();
                        det.Type = "persönliche Daten/Profin";
                        det.Name = "Geburtsdatum";
                        det.Value = bdt.ToShortDateString();
                        adr.Details.Add(det);
                    }
                    catch { ;}

                    // The date is parsed again here, so an unparseable date also drops the
                    // activity, and any other exception while building it is swallowed too.
                    if (!string.IsNullOrEmpty(actid)) //nur wenn belterel aktivität gruß zum geburtstag exisitert
                    {
                        try
                        {
                            DateTime bdt = DateTime.Parse(r["Geburtsdatum"].ToString());

                            //Aktivität erzeugen (und zuweisen)
                            Model.Activity actgb = new Activity();
                            actgb.Id.Dsn = System.Guid.NewGuid().ToString().ToUpper();
                            actgb.Id.FF = actgb.Id.Dsn;
                            actgb.Id.Extern = actgb.Id.Dsn;
                            actgb.Id.ActivityTypeId = actid;
                            actgb.ActivityType = "Gruß (Geburtstag) senden";
                            actgb.ActivityCategory = "Gruß (Geburtstag) senden";

                            // Date and DateTo both hold the original birth date in the short date
                            // format of the current culture.
                            actgb.Date = bdt.ToShortDateString();
                            actgb.DateTo = bdt.ToShortDateString();
                            // The follow-up is seven days before the birthday in the current
                            // year. The next year is used when the birthday has already passed
                            // this year. For example, 20.03.1980 gives "13.3." plus the chosen year.
                            if (bdt.Month > DateTime.Now.Month || (bdt.Month == DateTime.Now.Month && bdt.Day >= DateTime.Now.Day))
                            {
                                // In the custom format "d.M.yyyy" the dots are literal, so the
                                // result does not depend on culture; a 29 February birth date
                                // moved by AddYears into a non-leap year becomes 28 February
                                // before the seven days are subtracted.
                                actgb.Resubmissiondate = bdt.AddYears(DateTime.Now.Year - bdt.Year).AddDays(-7).ToString("d.M.yyyy");
                            }
                            else
                            {
                                actgb.Resubmissiondate = bdt.AddYears(DateTime.Now.Year + 1 - bdt.Year).AddDays(-7).ToString("d.M.yyyy");
                            }
                            // Links the activity to the address through the id assigned above.
                            actgb.Id.Address = adr.Id.FF;
                            actgb.Done = "0";

                            // The activity gets the characteristic mapped from the row's user
                            // number (BENBENR).
                            bndel = this.ImpConfig.BenNameMkmMappings.GetMkmByMakler2000Id(r["BENBENR"].ToString()).BelteRelMkmName;

                            actgb.Characteristics.Add(bndel);

                            this.ImpController.FfImport.Activities.Add(actgb);
                        }
                        catch { ;}
                    }
                }

                string text = string.Empty;
                // Notice starts with Notiz, followed by TKZ1 to TKZ5 except values "N" and then
                // TZusatz1 and TZusatz2, each ending in CRLF; Notiz gets no separator, e.g. Notiz
                // "abc" and TKZ1 "X" give "abcX\r\n".
                adr.Notice = r["Notiz"].ToString();
                for (int i = 1; i < 6; i++)
                {
                    text = r["TKZ" + i.ToString()].ToString();
                    if (!string.IsNullOrEmpty(text) && text != "N")
                    {
                        adr.Notice = adr.Notice + text + "\r\n";
                    }
                }
                for (int i = 1; i < 3; i++)
                {
                    text = r["TZusatz" + i.ToString()].ToString();
                    if (!string.IsNullOrEmpty(text))
                    {
                        adr.Notice = adr.Notice + text + "\r\n";
                    }
                }

                adr.PhoneNumbers = new PhoneNumbers();

                //faxzus = 2.Faxnr.
                if (!string.IsNullOrEmpty(r["fax"].ToString()))
                {
                    // The main fax number wins; faxzus is used only when fax is empty, and leading
                    // white space is trimmed in both cases.
                    adr.PhoneNumbers.Telefax = r["fax"].ToString().TrimStart(null);
                }
                else if (!string.IsNullOrEmpty(r["faxzus"].ToString()))
                {
                    adr.PhoneNumbers.Telefax = r["faxzus"].ToString().TrimStart(null);
                }
                else if (!string.IsNullOrEmpty(r["faxzus"].ToString()))
                {
                    if (!string.IsNullOrEmpty(adr.Notice))
                    {
                        adr.Notice = adr.Notice + "\r\nFaxZusatz:" + r["faxzus"].ToString().TrimStart(null);
                    }
                    else
                    {
                        adr.Notice = adr.Notice + "FaxZusatz:" + r["faxzus"].ToString().TrimStart(null);
                    }
                }

                // These variables are declared outside the loop, so they are cleared before each
                // row's values are read.
                ap = string.Empty;
                de = string.Empty;
                git = string.Empty;
                gwr = string.Empty;
                glgm = string.Empty;
                name2 = string.Empty;

                ap = r["TelefonP"].ToString();
                de = r["TelefonPZus"].ToString();
                git = r["TelefonG"].ToString();
                gwr = r["TelefonGZus"].ToString();
                glgm = r["TelMobil"].ToString();
                ff2name = r["TelMobilZus"].ToString();
                // A missing telZusatz column throws inside the indexer; the catch leaves name2
                // empty so the row is still imported.
                try { name2 = r["telZusatz"].ToString(); }
                catch { ;}

                // The first four entries always take the same positions: business, an empty
                // placeholder, mobile, then private; each uses its supplement column when the main
                // one is empty, or an empty entry when both are empty.
                if (!string.IsNullOrEmpty(git))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(git));
                }
                else if (!string.IsNullOrEmpty(gwr))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(gwr));
                }
                else
                {
                    adr.PhoneNumbers.Add(string.Empty, string.Empty, string.Empty);
                }

                // This position is always empty.
                adr.PhoneNumbers.Add(string.Empty, string.Empty, string.Empty);

                if (!string.IsNullOrEmpty(glgm))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(glgm));
                }
                else if (!string.IsNullOrEmpty(ff2name))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(ff2name));
                }
                else
                {
                    adr.PhoneNumbers.Add(string.Empty, string.Empty, string.Empty);
                }

                if (!string.IsNullOrEmpty(ap))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(ap));
                }
                else if (!string.IsNullOrEmpty(de))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(de));
                }
                else
                {
                    adr.PhoneNumbers.Add(string.Empty, string.Empty, string.Empty);
                }

                // The extra telZusatz number, when present, follows the four fixed positions.
                if (!string.IsNullOrEmpty(name2))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(name2));
                }

                // A supplement is appended at the end only when its main number filled the fixed
                // position; otherwise it is already there. E.g. TelefonG "0221/1" and TelefonGZus
                // "0221/2" put "0221/2" after the fixed entries.
                if (!string.IsNullOrEmpty(git) && !string.IsNullOrEmpty(gwr))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(gwr));
                }
                if (!string.IsNullOrEmpty(ap) && !string.IsNullOrEmpty(de))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(de));
                }
                if (!string.IsNullOrEmpty(glgm) && !string.IsNullOrEmpty(ff2name))
                {
                    adr.PhoneNumbers.Add(this.ParseTelString(ff2name));
                }

                //Standardkennzeichnung anfügen
                adr.Characteristics = new Characteristics();
                // The configured import characteristic is always the first one.
                adr.Characteristics.Add(this.ImpConfig.ImportMKM);

                //Kennzeichen Einteilung in Kennzeichenliste übernehmen
                string k = string.Empty;
                string karr = string.Empty;
                // AdrTyp may hold several codes separated by backslashes, e.g. "A\B" gives "A" and
                // "B"; empty parts from doubled separators are skipped.
                karr = r["AdrTyp"].ToString();
                if (!string.IsNullOrEmpty(karr))
                {
                    char[] cp = new char[] { Convert.ToChar(@"\") };
                    string[] parr = karr.Split(cp);
                    for (int i = 0; i < parr.Length; i++)
                    {
                        k = string.Empty;
                        k = parr[i];
                        if (!string.IsNullOrEmpty(k))
                        {
                            bndel = this.ImpConfig.AdrTypMkmMappings.GetMkmByMakler2000Id(k).BelteRelMkmName;

                            if (!string.IsNullOrEmpty(bndel))
                            {
                                adr.Characteristics.Add(bndel);
                            }
                        }
                    }
                }
                // Branche, Funktion, Gruppe, Kundenkennzeichen, Status and Quelle each hold one
                // code, mapped through its own mapping; an empty mapped name is not added.
                karr = r["Branche"].ToString();
                if (!string.IsNullOrEmpty(karr))
                {
                    bndel = this.ImpConfig.BrancheMkmMappings.GetMkmByMakler2000Id(karr).BelteRelMkmName;
                    if (!string.IsNullOrEmpty(bndel))
                    {
                        adr.Characteristics.Add(bndel);
                    }
                }
                karr = r["Funktion"].ToString();
                if (!string.IsNullOrEmpty(karr))
                {
                    bndel = this.ImpConfig.FunktionMkmMappings.GetMkmByMakler2000Id(karr).BelteRelMkmName;
                    if (!string.IsNullOrEmpty(bndel))
                    {
                        adr.Characteristics.Add(bndel);
                    }
                }
                karr = r["Gruppe"].ToString();
                if (!string.IsNullOrEmpty(karr))
                {
                    bndel = this.ImpConfig.GruppeMkmMappings.GetMkmByMakler2000Id(karr).BelteRelMkmName;
                    if (!string.IsNullOrEmpty(bndel))
                    {
                        adr.Characteristics.Add(bndel);
                    }
                }
                karr = r["Kundenkennzeichen"].ToString();
                if (!string.IsNullOrEmpty(karr))
                {
                    bndel = this.ImpConfig.KndKzMkmMappings.GetMkmByMakler2000Id(karr).BelteRelMkmName;
                    if (!string.IsNullOrEmpty(bndel))
                    {
                        adr.Characteristics.Add(bndel);
                    }
                }
                karr = r["Status"].ToString();
                if (!string.IsNullOrEmpty(karr))
                {
                    bndel = this.ImpConfig.StatusMkmMappings.GetMkmByMakler2000Id(karr).BelteRelMkmName;
                    if (!string.IsNullOrEmpty(bndel))
                    {
                        adr.Characteristics.Add(bndel);
                    }
                }
                karr = r["Quelle"].ToString();
                if (!string.IsNullOrEmpty(karr))
                {
                    bndel = this.ImpConfig.QuelleMkmMapping.GetMkmByMakler2000Id(karr).BelteRelMkmName;
                    if (!string.IsNullOrEmpty(bndel))
                    {
                        adr.Characteristics.Add(bndel);
                    }
                }

                // The user characteristic is added without the empty check used for the other
                // mappings.
                bndel = this.ImpConfig.BenNameMkmMappings.GetMkmByMakler2000Id(r["BENBENR"].ToString()).BelteRelMkmName;
                adr.Characteristics.Add(bndel);

                this.ImpController.FfImport.Addresses.Add(adr);

                count++;

                // Lets the Windows Forms message loop run between rows so the progress display
                // stays responsive.
                if (this.DoEvents)
                {
                    Application.DoEvents();
                }
            }
            this.Event_ProgressBarDispose();

            try
            {
                // A final count check with ImportItemCount after all rows; its exception is
                // reported as a message.
                this.CheckItemCountReady(this.ImpConfig.ImportItemCount);
            }
            catch (Exception ex) { this.Event_SetInformationMessage(ex.Message); }
        }


        /// <summary>
        /// The first separator found, checked in the order "/", "-", then space, splits the number;
        /// the first part becomes Pre and all later parts are joined into Main without separator,
        /// e.g. "0221-123-45" gives Pre "0221" and Main "12345". With no separator the whole string
        /// becomes Main, and an empty input returns an empty PhoneNumber.
        /// </summary>
        private Model.PhoneNumber ParseTelString(string number)
        {
            PhoneNumber ret = new PhoneNumber();

            if (!string.IsNullOrEmpty(number))
            {
                if (number.Contains("/"))
                {
                    char[] cc = new char[] { Convert.ToChar("/") };
                    string[] parr = number.Split(cc);
                    for (int i = 0; i < parr.Length; i++)
                    {
                        if (i == 0)
                        {
                            // Only the prefix is trimmed; "0221 / 12345" gives Pre "0221" and Main
                            // " 12345".
                            ret.Pre = parr[i].TrimStart(null).TrimEnd(null);   // Vorwahlnr;
                        }
                        else
                        {
                            ret.Main += parr[i];   // Tel Durchwahl;
                        }

                        
                    }
                }
                else if (number.Contains("-"))
                {
                    char[] cc = new char[] { Convert.ToChar("-") };
                    string[] parr = number.Split(cc);
                    for (int i = 0; i < parr.Length; i++)
                    {
                        if (i == 0)
                        {
                            ret.Pre = parr[i].TrimStart(null).TrimEnd(null);   // Vorwahlnr;
                        }
                        else
                        {
                            ret.Main += parr[i];   // Tel Durchwahl;
                        }
                    }
                }
                else if (number.Contains(" "))
                {
                    char[] cc = new char[] { Convert.ToChar(@" ") };
                    string[] parr = number.Split(cc);
                    for (int i = 0; i < parr.Length; i++)
                    {
                        if (i == 0)
                        {
                            // Only in the space case are parentheses removed from the prefix, e.g.
                            // "(0221) 123 45" gives Pre "0221" and Main "12345".
                            ret.Pre = parr[i].Replace("(", "").Replace(")", "").Trim();   // Vorwahlnr;
                        }
                        else
                        {
                            ret.Main += parr[i];// Tel Durchwahl;
                        }
                    }
                }
                else
                {
                    ret.Main = number;
                }
            }
            return ret;
        }

        #endregion



    }
}

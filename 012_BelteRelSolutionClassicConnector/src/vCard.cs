/*
 * Converts between address records and vCard text in both directions. ConvertAdTovCard reads one
 * address and its phone numbers, builds version 2.1 vCard text into FileStream and saves it as a
 * .vcf in the temp folder, returning the path. ConvertvCardToAd reads File into FileStream and
 * maps each recognised line onto a new Address, collecting phone numbers in the importer's
 * PhoneNumberGrid. It then serialises the importer to XML, starts the import and returns the new
 * DSN in braces. Every constructor creates the importer with DSN as the address id field, and
 * nothing in this class resets the importer between conversions.
 */
using System;
using System.Linq;
using System.Text;

namespace BelteRel.Solution.Classic.Connectors
{
    using System.IO;

    public class vCard
    {        
        #region Fields

        /// <summary>
        /// Shared by FillAdModelWithValues, which fills its PhoneNumberGrid line by line, and by
        /// ParseStreamToAd, which copies those numbers out and adds the address.
        /// </summary>
        private BelteRel.Solution.Classic.Common.Model.Collections.FFImport _importer;

        private string _file = string.Empty;
        private string _adDsn = string.Empty;       
        /// <summary>
        /// Holds the vCard text of the last conversion in either direction; each conversion
        /// replaces it rather than appending to it.
        /// </summary>
        private string _fileStream = String.Empty;
        /// <summary>
        /// Set when AdDsn is empty or the text does not start with BEGIN:VCARD.
        /// </summary>
        private string _error = string.Empty;

        #endregion

        #region Constructor

        public vCard()
        {
            _importer = new BelteRel.Solution.Classic.Common.Model.Collections.FFImport();
            _importer.ImportOptions.Address.IdField = "DSN";
        }

        public vCard(string file)
        {
            _file = file;
            _importer = new BelteRel.Solution.Classic.Common.Model.Collections.FFImport();
            _importer.ImportOptions.Address.IdField = "DSN";
        }

        /// <summary>
        /// Sets AdDsn for an export through ConvertAdTovCard; File stays empty.
        /// </summary>
        public vCard(bool ff, string adDsn)
        {
            _adDsn = adDsn;
            _importer = new BelteRel.Solution.Classic.Common.Model.Collections.FFImport();
            _importer.ImportOptions.Address.IdField = "DSN";
        }

        #endregion Constructor

        #region Properties

        public string File
        {
            get { return _file; }
            set { _file = value; }
        }

        public string AdDsn
        {
            get { return _adDsn; }
            set { _adDsn = value; }
        }

        public string FileStream
        {
            get { return _fileStream; }
            set { _fileStream = value; }
        }

        public BelteRel.Solution.Classic.Common.Model.Collections.FFImport Importer
        {
            get { return _importer; }
        }

        public string Error
        {
            get { return _error; }
        }

        #endregion Properties

        #region Methods
        
        #region Allgemeine Funktion
        public string ConvertAdTovCard()
        {
            if( this.AdDsn == string.Empty)
            {
                _error = "Keine Adressdsn angegeben.";
                return string.Empty;
            }

            string rueckgabe = string.Empty;
            rueckgabe = ParseAdToStream(this.AdDsn); //Einlesen der Ad in den Speicher
            return rueckgabe;
        }

        public string ConvertvCardToAd()
        {
            // A missing file returns empty without setting Error, while an invalid vCard also
            // returns empty but does set it.
            if (System.IO.File.Exists(this.File))
            {
                ReadFileStream();
                string uida = ParseStreamToAd(FileStream);
                return uida;
            }
            else
                return string.Empty;
        }

        internal void ReadFileStream()
        {
            // Encoding.Default applies only when the file has no byte order mark, since this
            // StreamReader constructor still detects one; the whole file is read at once.
            StreamReader r = new StreamReader(this.File, System.Text.Encoding.Default);
            this.FileStream = r.ReadToEnd();
        }

        internal void WriteFileStream()
        {
            // append is false, so the file is replaced with the current FileStream text.
            StreamWriter w = new StreamWriter(this.File, false, System.Text.Encoding.Default);
            w.Write(this.FileStream);
            w.Close();
        }
        #endregion Allgemeine Funktion

        #region Funktionen Convert

        /// <summary>
        /// Konvertiert BelteRel Adresse zu Speicher
        /// </summary>
        /// <param name="adDsn"> Adressedsn einer Person</param>
        internal string ParseAdToStream(string adDsn)
        {
            string rueckgabe = string.Empty;
            ADODB.Recordset rs = Common.Core.oDev.AD_FindByDSN(adDsn);
            BelteRel.Solution.Classic.Common.Model.Collections.FFPhoneNumberGrid pn = new BelteRel.Solution.Classic.Common.Model.Collections.FFPhoneNumberGrid();
            // The phone grid is filled from the same DSN and supplies the TEL lines below.
            pn.ParseFFAd(adDsn);

            this.FileStream = string.Empty;
            this.FileStream = this.FileStream + "BEGIN:VCARD\r\n";
            this.FileStream = this.FileStream + "VERSION:2.1\r\n";

            string title = string.Empty;
            // title becomes the given-name part of N. It is empty when Name is empty, the whole
            // trimmed Name when IDX_NAME is empty, and otherwise Name with IDX_NAME cut out.
            // Example: Name "A B" and IDX_NAME "B" give title "A".
            if (rs.Fields["Name"].Value.ToString() == string.Empty)            
                title = "";
            else if (rs.Fields["IDX_NAME"].Value.ToString() == string.Empty)
                title = rs.Fields["Name"].Value.ToString().Trim();
            else
                title = rs.Fields["Name"].Value.ToString().Replace(rs.Fields["IDX_NAME"].Value.ToString(),"").Trim();
            // vCard N order is family;given;additional;prefix;suffix, so IDX_NAME is the family
            // name, Anrede is the prefix and the additional name stays empty.
            // FillAdModelWithValues reads the prefix back from the fourth component.
            this.FileStream = this.FileStream + "N:" + rs.Fields["IDX_NAME"].Value.ToString() +
                ";" + title +
                ";;" +
                rs.Fields["Anrede"].Value.ToString() + ";\r\n";
            this.FileStream = this.FileStream + "FN:" + rs.Fields["NAME"].Value.ToString() + "\r\n";
            this.FileStream = this.FileStream + "NICKNAME:" + rs.Fields["Stichwort"].Value.ToString() + "\r\n";
            string company = rs.Fields["Firma"].Value.ToString();
            // A line break inside the company would end the ORG line early, so it is flattened to
            // a space.
            company = company.Replace(Environment.NewLine, " ");
            this.FileStream = this.FileStream + "ORG:" + company + "\r\n";
            this.FileStream = this.FileStream + "TITLE:\r\n";
            // Phone lines are written only for non-empty numbers, each as area code and number run
            // together; the fax line further down is always written.
            if(pn.BueroNumber != string.Empty)            
                this.FileStream = this.FileStream + "TEL;WORK;VOICE:" + pn.BureoAreaCode + pn.BueroNumber + "\r\n";            
            if(pn.Buero2Number != string.Empty)
                this.FileStream = this.FileStream + "TEL;WORK;VOICE:" + pn.Buero2AreaCode + pn.Buero2Number + "\r\n";
            if(pn.PrivatNumber != string.Empty)            
                this.FileStream = this.FileStream + "TEL;HOME;VOICE:" + pn.PrivatAreaCode + pn.PrivatNumber + "\r\n";
            if(pn.Privat2Number != string.Empty)            
                this.FileStream = this.FileStream + "TEL;HOME:" + pn.Privat2AreaCode + pn.Privat2Number + "\r\n";
            if(pn.MobilNumber != string.Empty)            
                this.FileStream = this.FileStream + "TEL;CELL;VOICE:" + pn.MobilAreaCode + pn.MobilNumber + "\r\n";
            if(pn.CarNumber != string.Empty)            
                this.FileStream = this.FileStream + "TEL;CAR;VOICE:" + pn.CarAreaCode + pn.CarNumber + "\r\n";
            if(pn.PagerNumber != string.Empty)            
                this.FileStream = this.FileStream + "TEL;PAGER;VOICE:" + pn.PagerAreaCode + pn.PagerNumber + "\r\n";
            this.FileStream = this.FileStream + "TEL;WORK;FAX:" + rs.Fields["Fax"].Value.ToString() + "\r\n";
            
            // After the leading empty PO box, the components are Ort, Strasse, Ort, an empty
            // region, LAND_PLZ and Land. These match indexes 2, 3, 5 and 6, which
            // FillAdModelWithValues reads as street, city, zip and country.
            this.FileStream = this.FileStream + "ADR;WORK:;" + 
                rs.Fields["Ort"].Value.ToString() + ";" +
                rs.Fields["Strasse"].Value.ToString() + ";" +
                rs.Fields["Ort"].Value.ToString() + ";;" +
                rs.Fields["LAND_PLZ"].Value.ToString() + ";" +
                rs.Fields["Land"].Value.ToString() + "\r\n";
            this.FileStream = this.FileStream + "URL;WORK:" + rs.Fields["internet"].Value.ToString() + "\r\n";
            this.FileStream = this.FileStream + "EMAIL;PREF;INTERNET:" + rs.Fields["email"].Value.ToString() + "\r\n";
            this.FileStream = this.FileStream + "END:VCARD\r\n";
                        

            //Build Filesystem
            string fileName = rs.Fields["IDX_Firma"].Value.ToString() + " " + rs.Fields["Name"].Value.ToString();
            // Characters Windows does not allow in file names become spaces and double quotes are
            // dropped, so File.Create gets a valid name; an existing file with that name is
            // overwritten.
            fileName = fileName.Replace("\r\n", " ").Replace("*", " ").Replace("/", " ").Replace("\\", " ").Replace(":", " ").Replace("?", " ").Replace("\"", "").Replace("<", " ").Replace(">", " ").Replace("|", " ").Trim();
            rueckgabe = Common.Core.oFFUtil.GetTempPath() + @"\" + fileName + ".vcf";
            FileStream f = System.IO.File.Create(rueckgabe);
            StreamWriter w = new StreamWriter(f, System.Text.Encoding.Default);
            w.Write(this.FileStream);
            w.Close();
            f.Close();

            return rueckgabe;
        }

        /// <summary>
        /// Konvertiert Speicher zu BelteRel Adresse
        /// </summary>
        /// <param name="stream">Stream der vCard</param>
        internal string ParseStreamToAd(string stream)
        {
            // An empty stream returns empty without setting Error.
            if (stream == string.Empty)
                return string.Empty;

            // Splitting on both CRLF and LF with RemoveEmptyEntries accepts either line ending and
            // drops blank lines, so items[0] is the first non-blank line.
            string[] newLine = { "\r\n" , "\n"};
            BelteRel.Solution.Classic.DataImport.PrileLix.Model.Address ad = new BelteRel.Solution.Classic.DataImport.PrileLix.Model.Address();
            // Each import gets a fresh GUID as DSN and external id; the same value, upper-cased
            // and in braces, is the return value.
            ad.Id.Dsn = Guid.NewGuid().ToString();
            ad.Id.Extern = ad.Id.Dsn;
            string[] items = stream.Split(newLine, StringSplitOptions.RemoveEmptyEntries);
            if (items[0].ToUpper() != "BEGIN:VCARD")
            {
                this._error = "Datei ist keine gültige vCard";
                return string.Empty;
            }

            for (int i = 0; i <= items.GetUpperBound(0); i++)
            {
                // The key is everything up to and including the first colon, for example
                // TEL;WORK;VOICE: for a work phone. A line without a colon gives IndexOf -1, so
                // Substring(0, 0) yields an empty key and the line is skipped.
                FillAdModelWithValues(items[i].Substring(0,items[i].IndexOf(":")+1), items[i].ToString(), ref ad);
            }

            // Numbers are taken from the grid after all lines are parsed and added in a fixed
            // order: office, secretary, mobile, private, second office, second private, car,
            // pager.
            ad.PhoneNumbers.Add(this._importer.PhoneNumberGrid.BureoAreaCode, this._importer.PhoneNumberGrid.BueroNumber, this._importer.PhoneNumberGrid.BueroDescription);
            ad.PhoneNumbers.Add(this._importer.PhoneNumberGrid.SecretaryAreaCode, this._importer.PhoneNumberGrid.SecretaryNumber, this._importer.PhoneNumberGrid.SecretaryDescription);
            ad.PhoneNumbers.Add(this._importer.PhoneNumberGrid.MobilAreaCode, this._importer.PhoneNumberGrid.MobilNumber, this._importer.PhoneNumberGrid.MobilDescription);
            ad.PhoneNumbers.Add(this._importer.PhoneNumberGrid.PrivatAreaCode, this._importer.PhoneNumberGrid.PrivatNumber, this._importer.PhoneNumberGrid.PrivatDescription);
            ad.PhoneNumbers.Add(this._importer.PhoneNumberGrid.Buero2AreaCode, this._importer.PhoneNumberGrid.Buero2Number, this._importer.PhoneNumberGrid.BueroDescription);
            ad.PhoneNumbers.Add(this._importer.PhoneNumberGrid.Privat2AreaCode, this._importer.PhoneNumberGrid.Privat2Number, this._importer.PhoneNumberGrid.Privat2Description);
            ad.PhoneNumbers.Add(this._importer.PhoneNumberGrid.CarAreaCode, this._importer.PhoneNumberGrid.CarNumber, this._importer.PhoneNumberGrid.CarDescription);
            ad.PhoneNumbers.Add(this._importer.PhoneNumberGrid.PagerAreaCode, this._importer.PhoneNumberGrid.PagerNumber, this._importer.PhoneNumberGrid.PagerDescription);

            // The address must be in the importer before ImportGeneratetXMLFile runs, because that
            // method serialises the whole importer.
            this._importer.Addresses.Add(ad);
            this.ImportGeneratetXMLFile();
            return "{" + ad.Id.Dsn.ToUpper() + "}";
        }

        internal void FillAdModelWithValues(string item, string line, ref BelteRel.Solution.Classic.DataImport.PrileLix.Model.Address ad)
        {
            // Any exception from one line, such as a component index beyond what the line holds,
            // is swallowed. Values assigned before it stay on ad, and the caller moves on to the
            // next line.
            try
            {
                string aux;
                string[] text;
                string title = string.Empty;
                string amt = string.Empty;
                if (item == string.Empty)
                    return;

                // Replace strips the key wherever it occurs, not only at the start, and the rest
                // is split on semicolons into the components indexed below.
                line = line.Replace(item, "");
                text = line.Split(';');
                // Keys are compared upper-cased, so tel;work: matches like TEL;WORK:. Keys
                // carrying other parameters, such as TYPE=, fall to default and are ignored.
                switch (item.ToUpper())
                {
                    case "N;LANGUAGE=DE:":
                        ad.Lastname = text[0];
                        ad.Name = (text[1] + " " + text[0]).Trim();
                        break;
                    
                        
                    case "N:":
                        // Exactly two components are read as family;given. Otherwise at least four
                        // are needed, because text[3] is the prefix; with three, reading text[3]
                        // throws after Lastname is already set.
                        if( text.GetUpperBound(0) == 1)
                        {
                            ad.Lastname = text[0];
                            ad.Name = (text[1] + " " + text[0]).Trim();
                        }
                        else
                        {
                            ad.Lastname = text[0];
                            // ShortSalutation keeps the prefix as given, before Firma, Doktor or
                            // Professor are rewritten below.
                            ad.ShortSalutation = text[3];
                            if (text[3] == "Herr")
                            {
                                title = "Herrn";
                                ad.LetterSalutation = "Sehr geehrter Herr " + ad.Lastname + ",";
                            }
                            else if (text[3] == "Firma")
                            {
                                title = string.Empty;
                                text[3] = string.Empty;
                                ad.LetterSalutation = "Sehr geehrte Damen und Herren,";
                            }
                            else if (text[3] == "Doktor" || text[3] == "Professor")
                            {
                                // Example: N:Doe;Jo;;Doktor gives salutation Herrn, the letter
                                // line "Sehr geehrter Herr Doktor Doe," and the Name "Doktor Jo
                                // Doe".
                                title = "Herrn";
                                amt = text[3];
                                text[3] = "Herr";
                                ad.LetterSalutation = "Sehr geehrter Herr " + amt + " " + ad.Lastname + ",";
                            }
                            else
                            {
                                title = text[3];
                                ad.LetterSalutation = (title == "Frau" ? "Sehr geehrte " : "Sehr geehrter ") + title + " " + ad.Lastname + ",";
                            }
                            ad.Salutation = title;
                            // amt is empty except for Doktor and Professor; in those cases (amt +
                            // " ").TrimStart() places it, with one trailing space, before the
                            // given and additional names. Example: N:Doe;Jo;;Herr; gives Name "Jo
                            // Doe".
                            ad.Name = ((amt + " ").TrimStart() + (text[1] + " " + text[2]).Trim() + " " + text[0]).Trim();
                        }
                        break;

                    case "ORG:":
                        // With three or more components and a non-empty second one, the first two
                        // are joined with a space. "A;B", with only two components, keeps just
                        // "A". CompanySearchname is always the first component.
                        if (text.GetUpperBound(0) > 1)
                        {
                            if (text[1] != string.Empty)
                                ad.Company = (text[0] + " " + text[1]).Trim();
                            else
                                ad.Company = text[0];
                        }
                        else
                            ad.Company = text[0];
                        ad.CompanySearchname = text[0];
                        break;

                    case "ADR;HOME:":                    
                    case "ADR;HOME;PREF:":
                    case "ADR;HOME;CHARSET=WINDOWS-1252:":
                    case "ADR;HOME;PREF;CHARSET=WINDOWS-1252:":
                        // A home address is not mapped to address fields: street, zip, city and
                        // country go into Notice, and a later home line replaces an earlier one.
                        aux = "Privatadresse: ";
                        aux = aux + text[2] + " " + text[5] + " " + text[3];
                        aux = aux + " " + text[6];
                        ad.Notice = aux;
                        break;

                    case "ADR:":                    
                    case "ADR;WORK:":
                    case "ADR;WORK;PREF:":
                    case "ADR;WORK;CHARSET=WINDOWS-1252:":
                    case "ADR;WORK;PREF;CHARSET=WINDOWS-1252:":
                        // Needs seven components; the indexes match the ADR;WORK line that
                        // ParseAdToStream writes.
                        ad.Street = text[2];
                        ad.Zipcode = text[5];
                        ad.City = text[3];
                        ad.Country = text[6];
                        break;

                    case "URL;WORK:":
                    case "URL:":
                        // URL, email, nickname and fax keep the whole remainder, semicolons
                        // included, rather than just the first component.
                        ad.Homepage = line;
                        break;

                    case "EMAIL;PREF;INTERNET:":
                    case "EMAIL;INTERNET:":
                    case "EMAIL:":
                        // Each email line adds another entry.
                        ad.Emails.Add(line);
                        break;

                    case "NICKNAME:":
                        ad.Keyword = line;
                        break;

                    case "TEL;WORK;FAX:":
                    case "TEL;FAX:":
                        ad.PhoneNumbers.Telefax = line;
                        break;

                    case "TEL;CELL;VOICE:":
                    case "TEL;CELL:":
                        this._importer.PhoneNumberGrid.ParseTelToMobil(line);
                        break;

                    case "TEL;WORK;VOICE:":
                    case "TEL;PREF;WORK:":
                    case "TEL;WORK:":
                        // The first work number fills the office slot; every later one is passed
                        // to ParseTelToBuero2.
                        if (this._importer.PhoneNumberGrid.BueroNumber == string.Empty)
                            this._importer.PhoneNumberGrid.ParseTelToBuero(line);
                        else
                            this._importer.PhoneNumberGrid.ParseTelToBuero2(line);                        
                        break;

                    case "TEL;HOME;VOICE:":                    
                        this._importer.PhoneNumberGrid.ParseTelToPrivat(line);
                        break;

                    case "TEL;HOME:":
                        this._importer.PhoneNumberGrid.ParseTelToPrivat2(line);
                        break;

                    case "TEL;CAR;VOICE:":
                        this._importer.PhoneNumberGrid.ParseTelToCar(line);
                        break;

                    case "TEL;PAGER;VOICE:":
                        this._importer.PhoneNumberGrid.ParseTelToPager(line);
                        break;

                    default:
                        break;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Erstellt benötigtes XML-File für den BelteRel.Import.Client und startet den Import
        /// </summary>
        internal void ImportGeneratetXMLFile()
        {
            // GetTempFileName creates an empty .tmp file, and ChangeExtension only changes the
            // path string, so the XML is written to a separate .xml path beside it.
            string xmlFile = Path.GetTempFileName();
            xmlFile = Path.ChangeExtension(xmlFile, ".xml");
            // EncodingDefault is a static setting of the generic type, so it also applies to every
            // later SaveXml for FFImport.
            BelteRel.Solution.Classic.DataImport.PrileLix.GenericXmlFile<BelteRel.Solution.Classic.Common.Model.Collections.FFImport>.EncodingDefault = System.Text.Encoding.Default;
            BelteRel.Solution.Classic.DataImport.PrileLix.GenericXmlFile<BelteRel.Solution.Classic.Common.Model.Collections.FFImport>.SaveXml(this.Importer, xmlFile);
            string user = string.Empty;
            string password = string.Empty;
            string pass = Common.Core.GetPass();
            // StartImport runs with the login_name and Passwort of the first BEN row whose chef
            // column is '1'.
            ADODB.Recordset rs = Common.Core.oFF.GetRecordset("Select TOP 1 * from BEN where chef = '1'", pass);
            user = rs.Fields["login_name"].Value.ToString();
            password = rs.Fields["Passwort"].Value.ToString();
            this._importer.StartImport(xmlFile, user, password);
        }
        #endregion Funktionen Convert

        #endregion Methods
    }
}

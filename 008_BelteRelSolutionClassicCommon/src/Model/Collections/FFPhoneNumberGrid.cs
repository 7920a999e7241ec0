/*
 * Holds eight phone slots, each an area code, a number and a description: office, secretary,
 * mobile, private, second office, second private, car and pager. The constructor loads landline
 * prefixes from POSTPLZ, a fixed mobile prefix list and the home country code from STD.
 * ParseTelString uses all three to split a raw number, and the ParseTelTo methods store the split
 * result in one slot. ParseFFAd and ParseFFTelefon fill the slots from a tab-separated,
 * line-per-slot text. GetFFPhoneString writes the slots back in the same row order. The Vorwahlen
 * recordset stays open as a shared cursor that each parse rewinds and moves.
 */
using System;
using ADODB;

namespace BelteRel.Solution.Classic.Common.Model.Collections
{
    #region Class FFPhoneNumberGrid
    /// <summary>
    /// Row order 0..7 in the stored text is office, secretary, mobile, private, second office,
    /// second private, car, pager, and the parse and write methods all rely on it.
    /// </summary>
    public class FFPhoneNumberGrid
    {
        #region Public Members

        public FFPhoneNumberGrid()
        {
            // Only distinct, non-null prefixes that begin with '+' are loaded, because
            // ParseTelString turns every number into '+' form before matching. The recordset is
            // kept for the object's lifetime and searched on every parse.
            Vorwahlen = Core.oDevBase.FF_GetRecordset("Select Distinct Vorwahl from POSTPLZ where Vorwahl is not null and left(Vorwahl, 1) = '+'");
            // Entries are written as "+country(area)". The parentheses are stripped before
            // matching, and this list is tried only after no POSTPLZ prefix matched.
            HandyVorwahlen = new string[27] { "+49(170)", "+49(171)", "+49(172)", "+49(173)", "+49(174)", "+49(175)", "+49(176)", "+49(177)", "+49(178)", "+49(179)", "+49(160)", "+49(161)", "+49(162)", "+49(163)", "+49(164)", "+49(165)", "+49(166)", "+49(151)", "+41(79)", "+41(76)", "+41(78)", "+41(77)", "+43(664)", "+43(676)", "+43(699)", "+43(650)", "+43(660)" };
            ADODB.Recordset rs;
            rs = Core.oDevBase.FF_GetRecordset("Select * from STD");
            // Only the first STD row is read.
            string Land = rs.Fields["Land"].Value.ToString();
            // The match ignores case, so "a", "A" and "aut" all give +43 and "ch" gives +41. Any
            // other value, including an empty one, falls back to +49.
            switch (Land.ToUpper())
            {
                case "AUT":
                case "A":
                    CountryAreaCode = "+43";
                    break;
                case "CHE":
                case "CH":
                    CountryAreaCode = "+41";
                    break;
                default:
                    CountryAreaCode = "+49";
                    break;
            }
        }

        /// <summary>
        /// Replaces the single leading zero of a national number in ParseTelString; set only by the
        /// constructor.
        /// </summary>
        private string _countryAreaCode = string.Empty;
        private string CountryAreaCode
        {
            get { return _countryAreaCode; }
            set { _countryAreaCode = value; }
        }

        private string[] _handyVorwahlen;
        public string[] HandyVorwahlen
        {
            get { return _handyVorwahlen; }
            set { _handyVorwahlen = value; }
        }

        /// <summary>
        /// Shared cursor over the loaded prefixes. Each ParseTelString call moves it to the first
        /// row and then forward, so its position after a call is not meaningful.
        /// </summary>
        private ADODB.Recordset _vorwahlen;
        private ADODB.Recordset Vorwahlen
        {
            get { return _vorwahlen; }
            set { _vorwahlen = value; }
        }

        private string _bueroAreaCode = string.Empty;
        /// <summary>
        /// Office area code, row 0 of the stored text, paired with BueroNumber and
        /// BueroDescription.
        /// </summary>
        public string BureoAreaCode
        {
            get { return _bueroAreaCode; }
            set { _bueroAreaCode = value; }
        }

        private string _bueroNumber = string.Empty;
        public string BueroNumber
        {
            get { return _bueroNumber; }
            set { _bueroNumber = value; }
        }

        private string _bueroDescription = string.Empty;
        public string BueroDescription
        {
            get { return _bueroDescription; }
            set { _bueroDescription = value; }
        }

        private string _secretaryAreaCode = string.Empty;
        /// <summary>
        /// Secretary slot, row 1.
        /// </summary>
        public string SecretaryAreaCode
        {
            get { return _secretaryAreaCode; }
            set { _secretaryAreaCode = value; }
        }

        private string _secretaryNumber = string.Empty;
        public string SecretaryNumber
        {
            get { return _secretaryNumber; }
            set { _secretaryNumber = value; }
        }

        private string _secretaryDescription = string.Empty;
        public string SecretaryDescription
        {
            get { return _secretaryDescription; }
            set { _secretaryDescription = value; }
        }

        private string _mobilAreaCode = string.Empty;
        /// <summary>
        /// Mobile slot, row 2; ParseTelToMobil fills it by the same parse as the others, not only
        /// from the mobile list.
        /// </summary>
        public string MobilAreaCode
        {
            get { return _mobilAreaCode; }
            set { _mobilAreaCode = value; }
        }

        private string _mobilNumber = string.Empty;
        public string MobilNumber
        {
            get { return _mobilNumber; }
            set { _mobilNumber = value; }
        }
        private string _mobilDescription = string.Empty;
        public string MobilDescription
        {
            get { return _mobilDescription; }
            set { _mobilDescription = value; }
        }
        private string _privatAreaCode = string.Empty;
        /// <summary>
        /// Private slot, row 3.
        /// </summary>
        public string PrivatAreaCode
        {
            get { return _privatAreaCode; }
            set { _privatAreaCode = value; }
        }

        private string _privatNumber = string.Empty;
        public string PrivatNumber
        {
            get { return _privatNumber; }
            set { _privatNumber = value; }
        }

        private string _privatDescription = string.Empty;
        public string PrivatDescription
        {
            get { return _privatDescription; }
            set { _privatDescription = value; }
        }

        private string _buero2AreaCode = string.Empty;
        /// <summary>
        /// Second office slot, row 4.
        /// </summary>
        public string Buero2AreaCode
        {
            get { return _buero2AreaCode; }
            set { _buero2AreaCode = value; }
        }

        private string _buero2Number = string.Empty;
        public string Buero2Number
        {
            get { return _buero2Number; }
            set { _buero2Number = value; }
        }

        private string _buero2Description = string.Empty;
        public string Buero2Description
        {
            get { return _buero2Description; }
            set { _buero2Description = value; }
        }

        private string _privat2AreaCode = string.Empty;
        /// <summary>
        /// Second private slot, row 5.
        /// </summary>
        public string Privat2AreaCode
        {
            get { return _privat2AreaCode; }
            set { _privat2AreaCode = value; }
        }

        private string _privat2Number = string.Empty;
        public string Privat2Number
        {
            get { return _privat2Number; }
            set { _privat2Number = value; }
        }

        private string _privat2Description = string.Empty;
        public string Privat2Description
        {
            get { return _privat2Description; }
            set { _privat2Description = value; }
        }

        private string _carAreaCode = string.Empty;
        /// <summary>
        /// Car slot, row 6.
        /// </summary>
        public string CarAreaCode
        {
            get { return _carAreaCode; }
            set { _carAreaCode = value; }
        }

        private string _carNumber = string.Empty;
        public string CarNumber
        {
            get { return _carNumber; }
            set { _carNumber = value; }
        }

        private string _carDescription = string.Empty;
        public string CarDescription
        {
            get { return _carDescription; }
            set { _carDescription = value; }
        }

        private string _pagerAreaCode = string.Empty;
        /// <summary>
        /// Pager slot, row 7.
        /// </summary>
        public string PagerAreaCode
        {
            get { return _pagerAreaCode; }
            set { _pagerAreaCode = value; }
        }

        private string _pagerNumber = string.Empty;
        public string PagerNumber
        {
            get { return _pagerNumber; }
            set { _pagerNumber = value; }
        }

        private string _pagerDescription = string.Empty;
        public string PagerDescription
        {
            get { return _pagerDescription; }
            set { _pagerDescription = value; }
        }


        public void ParseTelToBuero(string phone)
        {
            // Same as the two-argument form with an empty description; the same pattern holds for
            // every ParseTelTo pair below.
            ParseTelToBuero(phone, string.Empty);
        }

        /// <summary>
        /// All three fields are overwritten even when parsing fails. A number with fewer than five
        /// usable characters leaves the locals empty, so the slot ends up cleared, and any old
        /// description is replaced.
        /// </summary>
        public void ParseTelToBuero(string phone, string description)
        {
            string areaCode = string.Empty;
            string number = string.Empty;
            ParseTelString(phone, ref areaCode, ref number);
            BureoAreaCode = areaCode;
            BueroNumber = number;
            BueroDescription = description;
        }

        public void ParseTelToSecretary(string phone)
        {
            ParseTelToSecretary(phone, string.Empty);
        }

        public void ParseTelToSecretary(string phone, string description)
        {
            string areaCode = string.Empty;
            string number = string.Empty;
            // Like ParseTelToBuero, the locals start empty, so an unparsable number clears the
            // area code and number.
            ParseTelString(phone, ref areaCode, ref number);
            SecretaryAreaCode = areaCode;
            SecretaryNumber = number;
            SecretaryDescription = description;
        }

        public void ParseTelToMobil(string phone)
        {
            ParseTelToMobil(phone, string.Empty);
        }

        public void ParseTelToMobil(string phone, string description)
        {
            string areaCode = string.Empty;
            string number = string.Empty;
            // The mobile slot gets whatever ParseTelString finds, which may be a landline prefix
            // from POSTPLZ.
            ParseTelString(phone, ref areaCode, ref number);
            MobilAreaCode = areaCode;
            MobilNumber = number;
            MobilDescription = description;
        }

        public void ParseTelToPrivat(string phone)
        {
            ParseTelToPrivat(phone, string.Empty);
        }

        public void ParseTelToPrivat(string phone, string description)
        {
            string areaCode = string.Empty;
            string number = string.Empty;
            // The three-field pattern is shared with ParseTelToBuero; only the target slot
            // differs.
            ParseTelString(phone, ref areaCode, ref number);
            PrivatAreaCode = areaCode;
            PrivatNumber = number;
            PrivatDescription = description;
        }

        public void ParseTelToBuero2(string phone)
        {
            ParseTelToBuero2(phone, string.Empty);
        }

        public void ParseTelToBuero2(string phone, string description)
        {
            string areaCode = string.Empty;
            string number = string.Empty;
            ParseTelString(phone, ref areaCode, ref number);
            Buero2AreaCode = areaCode;
            Buero2Number = number;
            Buero2Description = description;
        }

        public void ParseTelToPrivat2(string phone)
        {
            ParseTelToPrivat2(phone, string.Empty);
        }

        public void ParseTelToPrivat2(string phone, string description)
        {
            string areaCode = string.Empty;
            string number = string.Empty;
            ParseTelString(phone, ref areaCode, ref number);
            Privat2AreaCode = areaCode;
            Privat2Number = number;
            Privat2Description = description;
        }

        public void ParseTelToCar(string phone)
        {
            ParseTelToCar(phone, string.Empty);
        }

        public void ParseTelToCar(string phone, string description)
        {
            string areaCode = string.Empty;
            string number = string.Empty;
            ParseTelString(phone, ref areaCode, ref number);
            CarAreaCode = areaCode;
            CarNumber = number;
            CarDescription = description;
        }

        public void ParseTelToPager(string phone)
        {
            ParseTelToPager(phone, string.Empty);
        }

        public void ParseTelToPager(string phone, string description)
        {
            string areaCode = string.Empty;
            string number = string.Empty;
            ParseTelString(phone, ref areaCode, ref number);
            PagerAreaCode = areaCode;
            PagerNumber = number;
            PagerDescription = description;
        }

        /// <summary>
        /// Normalizes the number to '+' form, then looks for the first prefix that starts it, first
        /// in POSTPLZ and then in the mobile list. areaCode gets the prefix as stored, with
        /// parentheses, and number gets the rest. Example with country code +49 and a stored
        /// "+49(30)": "030 1234" becomes "+49301234", matches "+4930", and yields areaCode
        /// "+49(30)" and number "1234".
        /// </summary>
        public void ParseTelString(string phone, ref string areaCode, ref string number)
        {
            string SonderZeichen = string.Empty;
            // Only a leading '+' survives; a '+' further in is passed to NurZahlen with the rest.
            if (phone.Length > 0)
            {
                if (phone.Substring(0, 1) == "+")
                    SonderZeichen = "+";
            }
            phone = SonderZeichen + Core.oFFUtil.NurZahlen(phone);
            // On fewer than five characters areaCode and number stay as the caller passed them in.
            if ((phone == string.Empty) || (phone.Length < 5))
                return;

            // An international "00" prefix becomes '+': "0041791234" becomes "+41791234".
            if (phone.Substring(0, 2) == "00")
            {
                phone = @"+" + phone.Substring(2);
            }
            else if (phone.Substring(0, 1) == "0")
            {
                // A national leading zero is swapped for the country code: "0301234" becomes
                // "+49301234" under +49.
                phone = CountryAreaCode + phone.Substring(1);
            }

            string tmp = string.Empty;
            // Rewinds the shared cursor, since an earlier call may have left it at the end; on an
            // empty recordset the loop below does not run.
            if (!(Vorwahlen.BOF && Vorwahlen.EOF))
                Vorwahlen.MoveFirst();
            while (!Vorwahlen.EOF)
            {
                tmp = Vorwahlen.Fields["Vorwahl"].Value.ToString().Replace("(", "").Replace(")", "");

                // Match only at position 0. The first matching row in recordset order wins, so a
                // shorter prefix met earlier beats a longer one further on.
                if (phone.IndexOf(tmp) == 0)
                {
                    areaCode = Vorwahlen.Fields["Vorwahl"].Value.ToString();
                    // Dropping areaCode.Length - 2 characters works because the stored prefix
                    // carries two parentheses that the normalized number lacks. "+49(30)" has
                    // length 7 and its stripped form "+4930" has length 5, so Substring(5) starts
                    // right after the prefix. This relies on each prefix having exactly one pair
                    // of parentheses.
                    number = phone.Substring(areaCode.Length - 2);
                    return;
                }
                Vorwahlen.MoveNext();
            }
            ////// Handy

            for (int i = 0; i <= HandyVorwahlen.GetUpperBound(0); i++)
            {
                // The same stripping and prefix test as for POSTPLZ, over the fixed mobile list in
                // array order.
                tmp = HandyVorwahlen[i].Replace("(", "").Replace(")", "");

                if (phone.IndexOf(tmp) == 0)
                {
                    areaCode = HandyVorwahlen[i];
                    // Same length rule: "+49(170)" has length 8, so "+491701234567" yields number
                    // "1234567".
                    number = phone.Substring(areaCode.Length - 2);
                    return;
                }
            }
            // No prefix matched: number receives the whole normalized string, '+' and country code
            // included, and areaCode keeps the caller's value.
            number = phone;
        }

        /// <summary>
        /// Same parse as the three-argument form, but it reports through mobile whether the prefix
        /// came from the mobile list.
        /// </summary>
        public void ParseTelString(string phone, ref string areaCode, ref string number, ref bool mobile)
        {
            string SonderZeichen = string.Empty;
            if (phone.Length > 0)
            {
                if (phone.Substring(0, 1) == "+")
                    SonderZeichen = "+";
            }
            phone = SonderZeichen + Core.oFFUtil.NurZahlen(phone);
            if ((phone == string.Empty) || (phone.Length < 5))
                return;

            if (phone.Substring(0, 2) == "00")
            {
                phone = @"+" + phone.Substring(2);
            }
            else if (phone.Substring(0, 1) == "0")
            {
                phone = CountryAreaCode + phone.Substring(1);
            }

            string tmp = string.Empty;
            // Unlike the other overload, this one walks RecordCount rows; MoveFirst is skipped on
            // an empty recordset.
            if (!(Vorwahlen.BOF && Vorwahlen.EOF))
                Vorwahlen.MoveFirst();
            for (int i = 1; i <= Vorwahlen.RecordCount; i++)
            {
                tmp = Vorwahlen.Fields["Vorwahl"].Value.ToString().Replace("(", "").Replace(")", "");

                if (phone.IndexOf(tmp) == 0)
                {
                    areaCode = Vorwahlen.Fields["Vorwahl"].Value.ToString();
                    number = phone.Substring(areaCode.Length - 2);
                    return;
                }
                Vorwahlen.MoveNext();
            }
            ////// Handy

            for (int i = 0; i <= HandyVorwahlen.GetUpperBound(0); i++)
            {
                tmp = HandyVorwahlen[i].Replace("(", "").Replace(")", "");

                if (phone.IndexOf(tmp) == 0)
                {
                    areaCode = HandyVorwahlen[i];
                    number = phone.Substring(areaCode.Length - 2);
                    // mobile is only ever set to true here and never reset, so the caller must
                    // pass it in as false.
                    mobile = true;
                    return;
                }
            }
            // No match leaves mobile as passed in.
            number = phone;
        }

        /// <summary>
        /// Liest die gespeicherten Telefonnummern eines Kontakts aus Belterel ein.
        /// </summary>
        /// <param name="adDsn">DSN eines Kontakts aus Belterel</param>
        public void ParseFFAd(string adDsn)
        {
            // Clearing first means slots absent from the stored text end up empty rather than
            // keeping earlier values.
            this.CleanPropertys();
            ADODB.Recordset rs = Core.oDev.AD_FindByDSN(adDsn);
            // An unknown DSN returns with all slots already cleared.
            if (rs.EOF) return;

            string kontakt = rs.Fields["Telefon"].Value.ToString();
            if (kontakt == string.Empty) return;

            // Removing carriage returns lets both CRLF and LF text split on line feeds alone.
            kontakt = kontakt.Replace("\r", "");

            string[] splitZeile = kontakt.Split('\n');
            string[] split;
            // The bound stops before the last split element. For text as GetFFPhoneString writes
            // it, ending in a line break, that element is the empty remainder, so all eight rows
            // are read. A final row without a trailing break is not read.
            for (int zeile = 0; zeile < splitZeile.GetUpperBound(0); zeile++)
            {
                split = splitZeile[zeile].Split('\t');
                // Lines without a tab are skipped, leaving that slot empty from CleanPropertys.
                if (split.Length > 1)
                {
                    // The line index alone picks the slot, so an empty or missing line shifts
                    // nothing. Lines past index 7 fall to default and are ignored.
                    switch (zeile)
                    {
                        #region Buero1
                        case 0:
                            // Two fields set area code and number; a third field, if present, sets
                            // the description. "+49(30)\t1234" fills the office area code and
                            // number and leaves the description empty.
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.BureoAreaCode = split[0];
                                this.BueroNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.BueroDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Secretary
                        case 1:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.SecretaryAreaCode = split[0];
                                this.SecretaryNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.SecretaryDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Mobile
                        case 2:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.MobilAreaCode = split[0];
                                this.MobilNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.MobilDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Privat
                        case 3:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.PrivatAreaCode = split[0];
                                this.PrivatNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.PrivatDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Büro 2
                        case 4:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.Buero2AreaCode = split[0];
                                this.Buero2Number = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.Buero2Description = split[2];
                            }
                            break;
                        #endregion
                        #region Privat 2
                        case 5:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.Privat2AreaCode = split[0];
                                this.Privat2Number = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.Privat2Description = split[2];
                            }
                            break;
                        #endregion
                        #region Car
                        case 6:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.CarAreaCode = split[0];
                                this.CarNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.CarDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Pager
                        case 7:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.PagerAreaCode = split[0];
                                this.PagerNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.PagerDescription = split[2];
                            }
                            break;
                        #endregion
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The same row-to-slot parsing as ParseFFAd, but on given text and without clearing first.
        /// Slots for rows that are skipped keep whatever they held before.
        /// </summary>
        public void ParseFFTelefon(string telefon)
        {
            // Empty text changes nothing.
            if (telefon == string.Empty) return;
            telefon = telefon.Replace("\r", "");
            string[] splitZeile = telefon.Split('\n');
            string[] split;
            // The same bound as in ParseFFAd: the element after the last line break is not read.
            for (int zeile = 0; zeile < splitZeile.GetUpperBound(0); zeile++)
            {
                split = splitZeile[zeile].Split('\t');
                if (split.Length > 1)
                {
                    switch (zeile)
                    {
                        #region Buero1
                        case 0:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.BureoAreaCode = split[0];
                                this.BueroNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.BueroDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Secretary
                        case 1:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.SecretaryAreaCode = split[0];
                                this.SecretaryNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.SecretaryDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Mobile
                        case 2:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.MobilAreaCode = split[0];
                                this.MobilNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.MobilDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Privat
                        case 3:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.PrivatAreaCode = split[0];
                                this.PrivatNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.PrivatDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Büro 2
                        case 4:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.Buero2AreaCode = split[0];
                                this.Buero2Number = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.Buero2Description = split[2];
                            }
                            break;
                        #endregion
                        #region Privat 2
                        case 5:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.Privat2AreaCode = split[0];
                                this.Privat2Number = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.Privat2Description = split[2];
                            }
                            break;
                        #endregion
                        #region Car
                        case 6:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.CarAreaCode = split[0];
                                this.CarNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.CarDescription = split[2];
                            }
                            break;
                        #endregion
                        #region Pager
                        case 7:
                            if (split.GetUpperBound(0) > 0)
                            {
                                this.PagerAreaCode = split[0];
                                this.PagerNumber = split[1];
                            }
                            if (split.GetUpperBound(0) > 1)
                            {
                                this.PagerDescription = split[2];
                            }
                            break;
                        #endregion
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Liefert einen FF-konformen String für das Telefon.
        /// </summary>
        /// <returns></returns>
        public string GetFFPhoneString()
        {
            // Writes exactly eight lines in row order 0..7, each "area\tnumber\tdescription"
            // ending in CRLF, matching what ParseFFAd and ParseFFTelefon read back. With only the
            // office set to "+49(30)" and "1234", the result is "+49(30)\t1234\t\r\n" followed by
            // seven "\t\t\r\n" lines.
            string result = string.Empty;

            result = result + BureoAreaCode + "\t" + BueroNumber + "\t" + BueroDescription + "\r\n";
            result = result + SecretaryAreaCode + "\t" + SecretaryNumber + "\t" + SecretaryDescription + "\r\n";
            result = result + MobilAreaCode + "\t" + MobilNumber + "\t" + MobilDescription + "\r\n";
            result = result + PrivatAreaCode + "\t" + PrivatNumber + "\t" + PrivatDescription + "\r\n";
            result = result + Buero2AreaCode + "\t" + Buero2Number + "\t" + Buero2Description + "\r\n";
            result = result + Privat2AreaCode + "\t" + Privat2Number + "\t" + Privat2Description + "\r\n";
            result = result + CarAreaCode + "\t" + CarNumber + "\t" + CarDescription + "\r\n";
            result = result + PagerAreaCode + "\t" + PagerNumber + "\t" + PagerDescription + "\r\n";

            return result;
        }

        /// <summary>
        /// Resets all 24 slot fields to empty. The country code, the mobile list and the Vorwahlen
        /// recordset are left as loaded.
        /// </summary>
        public void CleanPropertys()
        {
            this.Buero2AreaCode = string.Empty;
            this.Buero2Description = string.Empty;
            this.Buero2Number = string.Empty;
            this.BueroDescription = string.Empty;
            this.BueroNumber = string.Empty;
            this.BureoAreaCode = string.Empty;
            this.CarAreaCode = string.Empty;
            this.CarDescription = string.Empty;
            this.CarNumber = string.Empty;
            this.MobilAreaCode = string.Empty;
            this.MobilDescription = string.Empty;
            this.MobilNumber = string.Empty;
            this.PagerAreaCode = string.Empty;
            this.PagerDescription = string.Empty;
            this.PagerNumber = string.Empty;
            this.Privat2AreaCode = string.Empty;
            this.Privat2Description = string.Empty;
            this.Privat2Number = string.Empty;
            this.PrivatAreaCode = string.Empty;
            this.PrivatDescription = string.Empty;
            this.PrivatNumber = string.Empty;
            this.SecretaryAreaCode = string.Empty;
            this.SecretaryDescription = string.Empty;
            this.SecretaryNumber = string.Empty;
        }

        #endregion
    }
	#endregion
}

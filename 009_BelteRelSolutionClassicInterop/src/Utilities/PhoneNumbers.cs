/*
 * Parses a multi-line phone list, one number per line, into an array of PhoneNumber slots indexed
 * by PhoneType, and writes the slots back out as text. There are two parse paths. The plain path
 * sends each line through AddNumber, which folds the country and area code into the prefix as
 * "+country(area)" via ConvertToCanonicalPrefixFormat. The FT path uses AddNumberFT, which keeps
 * the country code in its own field via GetCanonicalPrefixFormat and ExtractNumberFT. Both
 * canonicalisers fill in local numbers from the standard country set at construction, mapped
 * through GetStandardCountryCode, and recognise international codes by testing leading digit runs
 * against InternationalPhonePrefix. The three string methods each render the same array in their
 * own layout.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BelteRel.Solution.Classic.Interop.Utilities
{
    public class PhoneNumbers
    {
        #region Members

        /// <summary>
        /// Slot i holds the number for PhoneType i, and a null slot means no number. When a string
        /// constructor throws before the array is resized, this stays a zero-length array.
        /// </summary>
        private PhoneNumber[] _items;
        /// <summary>
        /// Getter and setter hand out and replace the same array instance. A shorter array assigned
        /// here makes the index-based methods throw for the higher PhoneType values.
        /// </summary>
        public PhoneNumber[] Items
        {
            set 
            { 
                _items = value; 
            }
            get 
            { 
                return _items; 
            }
        }

        /// <summary>
        /// Country name or code that GetStandardCountryCode turns into a dialing code whenever a
        /// number carries no international prefix of its own.
        /// </summary>
        private string _stdCountry;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty container with eight null slots, one per PhoneType, to be filled later
        /// through AddNumber.
        /// </summary>
        public PhoneNumbers(string stdCountry)
        {
            _stdCountry = stdCountry;
            // insert empty items 
            _items = new PhoneNumber[0];
            _items = new PhoneNumber[8];
        }

        /// <summary>
        /// Parses a newline-separated string with AddNumber. Any exception is swallowed, so the
        /// object keeps whatever slots were filled before the failure.
        /// </summary>
        public PhoneNumbers(string belterelNumberString, string stdCountry)
        {
            try
            {
                // set standard country
                _stdCountry = stdCountry;
                // insert empty items 
                _items = new PhoneNumber[0];
                // process string
                string phoneText = belterelNumberString.Replace("\r", "");
                // Drops one trailing newline so that it does not produce an extra empty line,
                // which AddNumber would store as an item with empty fields.
                if (phoneText.EndsWith("\n"))
                    phoneText = phoneText.Substring(0, phoneText.Length - 1);
                String[] phones = phoneText.Split('\n');
                // Eight is the number of PhoneType values; with more lines the array gets one
                // slot per line. Casting an index above seven to PhoneType is
                // allowed and simply yields an unnamed value.
                if (phones.Length > 8)
                    _items = new PhoneNumber[phones.Length];
                else
                    _items = new PhoneNumber[8];
                
                for (int i = 0; i < phones.Length; i++)
                {
                    // Line position decides the type: the first line becomes Office, the second
                    // OfficeSecretary, and so on.
                    AddNumber(phones[i], (PhoneType)i);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as the two-argument constructor but parses each line with AddNumberFT. The bFT flag
        /// only selects this overload, and exceptions are swallowed in the same way.
        /// </summary>
        public PhoneNumbers(string belterelNumberString, string stdCountry, bool bFT)
        {
            try
            {
                // set standard country
                _stdCountry = stdCountry;
                // insert empty items 
                _items = new PhoneNumber[0];
                // process string
                String[] phones = belterelNumberString.Replace("\r", "").Split('\n');
                // With more than eight lines, the array gets one slot beyond the line count.
                if (phones.Length > 8)
                    _items = new PhoneNumber[phones.Length + 1];
                else
                    _items = new PhoneNumber[8];

                // Line i goes into slot i. An empty line, such as the one after a trailing
                // newline, ends up as a null slot.
                for (int i = 0; i < phones.Length; i++)
                {
                    AddNumberFT(phones[i], (PhoneType)i);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region ToString Methods

        /// <summary>
        /// Writes every slot as one line of "prefix TAB number TAB description" followed by CRLF.
        /// Empty fields still emit their tabs, and a null slot emits a blank line, so line n of the
        /// output always matches PhoneType n. Example: prefix "+49(711)", number "1234" and no
        /// description give "+49(711)\t1234\t\r\n".
        /// </summary>
        public override string ToString()
        {
            string outstring = "";
            for (int i = 0; i < _items.Length; i++)
            {
                if (_items[i] != null)
                {
                    if (_items[i].Prefix != null && _items[i].Prefix != "")
                        outstring = outstring + _items[i].Prefix + "\t";
                    else
                        outstring = outstring + "\t";
                    if (_items[i].Number != null && _items[i].Number != "")
                        outstring = outstring + _items[i].Number + "\t";
                    else
                        outstring = outstring + "\t";
                    if (_items[i].Description != null && _items[i].Description != "")
                        outstring = outstring + _items[i].Description;
                    if (outstring != null && outstring != "")
                        outstring = outstring + "\r\n";
                }
                else
                {
                    outstring = outstring + "\r\n";
                }
            }
            return outstring;
        }

        /// <summary>
        /// Joins the non-empty fields of each slot with spaces, one slot per line. Slots with
        /// nothing to show are skipped, so unlike ToString the line positions no longer match
        /// PhoneType.
        /// </summary>
        public string ToPhoneNoteString()
        {
            string outstring = "";
            for (int i = 0; i < _items.Length; i++)
            {
                string temp = "";
                if (_items[i] != null)
                {
                    if (_items[i].Prefix != null && _items[i].Prefix != "")
                        temp = temp + _items[i].Prefix + " ";
                    if (_items[i].Number != null && _items[i].Number != "")
                        temp = temp + _items[i].Number + " ";
                    if (_items[i].Description != null && _items[i].Description != "")
                        temp = temp + _items[i].Description;
                }
                if (temp != "")
                    outstring = outstring + temp + "\r\n";
            }
            // Trim removes the final CRLF and any trailing space left by the last slot.
            return outstring.Trim();
        }

        /// <summary>
        /// Renders the FT layout "countrycode (prefix) TAB number TAB description" for each
        /// non-null slot, with CRLF between entries. Example: "+49", "711", "1234", "Fax" gives
        /// "+49 (711)\t1234\tFax".
        /// </summary>
        public string ToPhoneNoteStringFT()
        {
            string outstring = String.Empty;
            try
            {
                foreach (PhoneNumber phone in _items)
                {
                    if (phone != null)
                    {
                        // The separator is written before every entry except the first, so no
                        // leading line break appears.
                        if (outstring != String.Empty)
                            outstring += "\r\n";

                        outstring += phone.CountryCode;
                        // The space before the parenthesis is written only when a country code
                        // exists. A missing prefix appends "()" directly after the country code.
                        if (!String.IsNullOrEmpty(phone.Prefix))
                            outstring += (!String.IsNullOrEmpty(phone.CountryCode) ? " " : "") + String.Format("({0})", phone.Prefix);
                        else
                            outstring += "()";

                        if (phone.Number != String.Empty)
                            outstring += "\t" + phone.Number;
                        else
                            outstring += "\t";
                        if (!String.IsNullOrEmpty(phone.Description))
                            outstring += "\t" + phone.Description + "\r\n";
                        else
                            outstring += "\t";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with a German message, and the original exception is
                // kept as the inner exception.
                throw new Exception("Fehler beim Generieren des Telefonnummern Strings", ex);
            }
            return outstring;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// adds a number to its corresponding slot in the internal array
        /// </summary>
        /// <param name="numberString">a single number in the belterel string format</param>
        /// <param name="index">the index of this number in the belterel string</param>
        public void AddNumberFT(string numberString, PhoneType index)
        {
            // The object is built field by field. It is replaced by null when the line carries no
            // usable digits, so blank lines clear their slot.
            PhoneNumber number = new PhoneNumber();

            try
            {
                // Surrounding tabs and spaces are trimmed first, so a line indented with tabs does
                // not yield an empty first field.
                numberString = numberString.Trim('\t', ' ');
                List<string> tmp = new List<String>(numberString.Split('\t'));
                // Spaces act as separators only when the line has no tab at all. The first
                // space-separated piece becomes the prefix candidate and every later piece is
                // merged into the number.
                if (tmp.Count == 1 && numberString.IndexOf(' ') != -1)
                {
                    tmp = new List<string>(numberString.Split(' '));
                    if (tmp.Count > 2)
                    {
                        // The i--, i++ pair leaves i at 2. Each pass therefore appends the digits
                        // of tmp[2] to tmp[1] and removes tmp[2], until only two items remain.
                        // Example: "0711 123 45" becomes ["0711", "12345"].
                        for (int i = 2; i <= tmp.Count; i--, i++)
                        {
                            if (i == tmp.Count)
                                break;
                            tmp[1] += ExtractNumber(tmp[i]);
                            tmp.RemoveAt(i);
                        }
                    }
                }
                if (tmp.Count > 0)
                {
                    // A leading "+..." item without parentheses is taken verbatim as the country
                    // code and removed, which shifts the rest forward. Otherwise the country code
                    // is derived from the first item, and that item stays as the prefix candidate.
                    // Example with standard country "D": "0711" yields "+49".
                    if (tmp[0].StartsWith("+") && tmp[0].IndexOf("(") == -1 && tmp[0].IndexOf(")") == -1)
                    {
                        number.CountryCode = tmp[0];
                        tmp.RemoveAt(0);
                    }
                    else
                        number.CountryCode = GetCanonicalPrefixFormat(tmp[0]);
                    // After trimming, an empty or "()" first item means there is nothing to store,
                    // and the else branch nulls the slot.
                    tmp[0] = tmp[0].Trim('\t', ' ');
                    if (tmp[0] != "" && tmp[0] != "()")
                    {
                        if (number.CountryCode == "()")
                            number.CountryCode = "";
                        // The item count picks the layout: one item is the number alone, two are
                        // prefix and number, three add a verbatim description. ExtractNumberFT
                        // discards everything up to "(" on an item starting with "+", so
                        // "+49(711)" becomes prefix "711".
                        if (tmp.Count == 1)
                        {
                            number.Prefix = "";
                            number.Number = ExtractNumberFT(tmp[0]);
                            number.Description = "";
                        }
                        else if (tmp.Count == 2)
                        {
                            number.Prefix = ExtractNumberFT(tmp[0]);
                            number.Number = ExtractNumberFT(tmp[1]);
                            number.Description = "";

                        }
                        else if (tmp.Count == 3)
                        {
                            number.Prefix = ExtractNumberFT(tmp[0]);
                            number.Number = ExtractNumberFT(tmp[1]);
                            number.Description = tmp[2];
                        }
                        // exception if prefix contains a part of the number
                        if (number.Prefix.Length > 5)
                        {
                            // A prefix of more than five digits keeps its first four, and the rest
                            // moves in front of the number. Example: "0711123" and "45" give
                            // prefix "0711" and number "12345", and the zero is then trimmed to
                            // "711".
                            number.Number = number.Prefix.Substring(4) + number.Number;
                            number.Prefix = number.Prefix.Substring(0, 4);
                        }
                        // A number of more than five digits with no prefix gives up its first four
                        // digits as the prefix. Example: "07111234" becomes prefix "0711" and
                        // number "1234", then "711" after the zero trim.
                        if (number.Number != "" && number.Prefix == "" && number.Number.Length > 5)
                        {
                            number.Prefix = number.Number.Substring(0, 4);
                            number.Number = number.Number.Substring(4);
                        }
                        // Leading zeros go because the country code is stored separately, so the
                        // national trunk zero would be redundant.
                        if (number.Prefix.StartsWith("0"))
                            number.Prefix = number.Prefix.TrimStart('0');
                    }
                    else
                    {
                        number = null;
                    }

                }
                else
                {
                    number = null;
                }
                // The slot is overwritten even with null. An index past the array length throws,
                // and that exception is wrapped below.
                _items[(int)index] = number;
            }
            catch (Exception ex)
            {
                // The message embeds the trimmed input line, and the cause is kept as the inner
                // exception.
                throw new Exception(String.Format("Fehler beim Hinzufügen der Telefonnummer '{0}'", numberString), ex);
            }
        }

        /// <summary>
        /// adds a number to its corresponding slot in the internal array
        /// </summary>
        /// <param name="numberString">a single number in the belterel string format</param>
        /// <param name="index">the index of this number in the belterel string</param>
        public void AddNumber(string numberString, PhoneType index)
        {
            // Tabs split fields; without a tab, hyphen and slash do, so "0711/1234-Fax" gives prefix,
            // number and description.
            string[] tmp = numberString.Split('\t');
            if (tmp.Length == 1)
                tmp = numberString.Split('\t', '-', '/');

            int row;

            PhoneNumber number = new PhoneNumber();

            // A line of four pieces with an empty first piece, as produced by a leading tab, is
            // read one position further. Example: "\t0711\t1234\tFax" takes the prefix from piece
            // 1.
            if (tmp.Length == 4 && tmp[0].Trim() == "")
                row = 1;
            else
                row = 0;

            // The prefix gets the country code folded in. With standard country "D", "0711"
            // becomes "+49(711)".
            if (tmp.Length >= 1)
                number.Prefix = ConvertToCanonicalPrefixFormat(tmp[row]);
            else
                number.Prefix = "";

            // Only digits are kept for the number, so "12 34" is stored as "1234".
            if (tmp.Length >= 2)
                number.Number = ExtractNumber(tmp[row + 1]);
            else
                number.Number = "";

            if (tmp.Length >= 3)
                number.Description = tmp[row + 2];
            else
                number.Description = "";

            // Unlike AddNumberFT, this never stores null. An empty line produces an item whose
            // three fields are all empty strings.
            _items[(int)index] = number;
        }

        /// <summary>
        /// adds a PhoneNumber to its corresponding slot in the internal array
        /// </summary>
        /// <param name="phone">a PhoneNumber object</param>
        /// <param name="index">the index of this number in the belterel string</param>
        public void AddNumber(PhoneNumber phone, PhoneType index)
        {
            // Stores the given reference as is, and null clears the slot. The index must lie
            // within the array.
            _items[(int)index] = phone;
        }

        /// <summary>
        /// returns a phonenumber at a specific index
        /// </summary>
        /// <param name="type">the type of the number which you want to extract</param>
        /// <returns>a phone number object</returns>
        public PhoneNumber GetPhoneNumberItem(PhoneType type)
        {
            // Returns null for an empty slot and throws for an index past the array length.
            return _items[(int)type];
        }
        #endregion

        #region private methods

        /// <summary>
        /// Returns only the "+countrycode" part of a prefix, or an empty string when none can be
        /// recognised. AddNumberFT uses it to fill PhoneNumber.CountryCode.
        /// </summary>
        private string GetCanonicalPrefixFormat(string value)
        {
            // The trimmed input is kept as the fallback returned when any step throws.
            string result = value.Trim();
            try
            {
                // A leading "0" marks a national number. A leading "00" marks an international
                // one, whose code follows the two zeros.
                if (value.StartsWith("0"))
                {
                    // is internal number
                    value = ExtractNumber(value);
                    if (value.Length >= 1)
                    {
                        // When the second digit is not zero, the number is national and the
                        // standard country's code is used: "0711" gives "+49" for country "D".
                        if (value.Substring(1, 1) != "0")
                        {
                            // is internal number
                            value = "+" + GetStandardCountryCode(_stdCountry);
                        }
                        else if (value.Length >= 6 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(2, 4))))
                        {
                            // Codes are tried longest first, four digits down to one. Example:
                            // "0041 44" has the digits "004144", and "4144" and "414" are
                            // undefined, so "41" matches and gives "+41".
                            value = "+" + value.Substring(2, 4);
                        }
                        else if (value.Length >= 5 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(2, 3))))
                        {
                            value = "+" + value.Substring(2, 3);
                        }
                        else if (value.Length >= 4 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(2, 2))))
                        {
                            value = "+" + value.Substring(2, 2);
                        }
                        else if (value.Length >= 3 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(2, 1))))
                        {
                            value = "+" + value.Substring(2, 1);
                        }
                        else
                        {
                            value = "";
                        }
                    }
                }
                else if (value.StartsWith("+"))
                {
                    // Same longest-first search, directly after the plus sign: "+41 44" has the
                    // digits "4144", and the code resolves to "+41".
                    value = ExtractNumber(value);
                    if (value.Length >= 4 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(0, 4))))
                    {
                        value = "+" + value.Substring(0, 4);
                    }
                    else if (value.Length >= 3 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(0, 3))))
                    {
                        value = "+" + value.Substring(0, 3);
                    }
                    else if (value.Length >= 2 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(0, 2))))
                    {
                        value = "+" + value.Substring(0, 2);
                    }
                    else if (value.Length >= 1 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(0, 1))))
                    {
                        value = "+" + value.Substring(0, 1);
                    }
                    else
                    {
                        value = String.Empty;
                    }
                }
                else
                {
                    // Input without a leading 0 or + gets the standard country's code if it holds
                    // any digit at all. Text without digits, such as "()", returns an empty
                    // string.
                    if (ExtractNumber(value).Equals(String.Empty))
                    {
                        value = "";
                    }
                    else
                    {
                        value = "+" + GetStandardCountryCode(_stdCountry);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse or substring failure returns the trimmed original instead of a country
                // code.
                return result;
            }
            return value;
        }


        /// <summary>
        /// Rewrites a prefix into "+country(area)" form, using the same branching as
        /// GetCanonicalPrefixFormat but keeping the remaining digits in parentheses. AddNumber uses
        /// it for the prefix field.
        /// </summary>
        private string ConvertToCanonicalPrefixFormat(string value)
        {
            string result = value;
            try
            {
                if (value.StartsWith("0"))
                {
                    // is internal number
                    value = ExtractNumber(value);
                    if (value.Length >= 1)
                    {
                        // When the second digit is not zero, the trunk zero is dropped and the
                        // standard code added: "0711" becomes "+49(711)" for country "D".
                        if (value.Substring(1, 1) != "0")
                        {
                            // is internal number
                            value = "+" + GetStandardCountryCode(_stdCountry) + "(" + value.Substring(1) + ")";
                        }
                        else if (value.Length >= 6 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(2, 4))))
                        {
                            // Longest code first. Example: "0041 441234" has the digits
                            // "0041441234", and "4144" and "414" fail, so "41" matches and the
                            // result is "+41(441234)".
                            value = "+" + value.Substring(2, 4) + "(" + value.Substring(6) + ")";
                        }
                        else if (value.Length >= 5 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(2, 3))))
                        {
                            value = "+" + value.Substring(2, 3) + "(" + value.Substring(5) + ")";
                        }
                        else if (value.Length >= 4 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(2, 2))))
                        {
                            value = "+" + value.Substring(2, 2) + "(" + value.Substring(4) + ")";
                        }
                        else if (value.Length >= 3 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(2, 1))))
                        {
                            value = "+" + value.Substring(2, 1) + "(" + value.Substring(3) + ")";
                        }
                        else
                        {
                            // When no known code follows "00", all the digits are only wrapped:
                            // "00999" becomes "(00999)".
                            value = "(" + value + ")";
                        }
                    }
                }
                else if (value.StartsWith("+"))
                {
                    value = ExtractNumber(value);
                    // Checking four digits before one matters because several codes start with 1.
                    // Example: "+12461234" gives "+1246(1234)", while a one-digit check first
                    // would have matched 1 instead.
                    if (value.Length >= 4 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(0, 4))))
                    {
                        value = "+" + value.Substring(0, 4) + "(" + value.Substring(4) + ")";
                    }
                    else if (value.Length >= 3 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(0, 3))))
                    {
                        value = "+" + value.Substring(0, 3) + "(" + value.Substring(3) + ")";
                    }
                    else if (value.Length >= 2 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(0, 2))))
                    {
                        value = "+" + value.Substring(0, 2) + "(" + value.Substring(2) + ")";
                    }
                    else if (value.Length >= 1 && Enum.IsDefined(typeof(InternationalPhonePrefix), Int32.Parse(value.Substring(0, 1))))
                    {
                        value = "+" + value.Substring(0, 1) + "(" + value.Substring(1) + ")";
                    }
                    else
                    {
                        // When no code is known, the digits without the plus are wrapped: "+999"
                        // becomes "(999)".
                        value = "(" + value + ")";
                    }
                }
                else
                {
                    // A bare area code such as "711" becomes "+49(711)" for country "D". Input
                    // without digits returns an empty string.
                    if (ExtractNumber(value).Equals(String.Empty))
                    {
                        value = "";
                    }
                    else
                    {
                        value = "+" + GetStandardCountryCode(_stdCountry) + "(" + value + ")";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure returns the input unchanged. This includes a lone "0", where the
                // second-character check runs past the end of the string.
                return result;
            }
            return value;
        }

        /// <summary>
        /// Removes every non-digit character. Example: "+49 (711) 12-34" becomes "497111234".
        /// </summary>
        public static string ExtractNumber(string text)
        {
            string result = Regex.Replace(text, @"\D", "");
            return result;
        }

        /// <summary>
        /// Like ExtractNumber, but an input starting with "+" first loses everything up to and
        /// including "(", and the ")" is also removed. As a result the country code is not merged
        /// into the digits.
        /// </summary>
        public static string ExtractNumberFT(string text)
        {
            string result;
            try
            {
                text = text.Trim();
                if (text.StartsWith("+"))
                {
                    // For "+49 (711)" the pattern removes "+49 (", and the next step removes ")",
                    // leaving "711". Without "(" nothing is removed here, and all the digits
                    // survive, the country code included.
                    text = Regex.Replace(text, ".*?\\(", "");
                    text = Regex.Replace(text, @"\)", "");
                }
                result = Regex.Replace(text, @"\D", "");
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Fehler beim Extrahieren der Nummer aus dem String '{0}'", text), ex);
            }
            return result.Trim();
        }
        
        /// <summary>
        /// Maps a country name or abbreviation, in German or English and case-insensitively via
        /// ToUpper, to its dialing code as a string. Example: "ch" gives "41". An empty or unknown
        /// value falls back to "49".
        /// </summary>
        public string GetStandardCountryCode(string code)
        {
            string result = code.ToUpper();
            if (result != "")
            {
                if (result == "D" || result == "DEU" || result == "DEUTSCHLAND" || result == "GERMANY")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Deutschland).ToString();
                else if (result == "CH" || result == "CHE" || result == "SCHWEIZ" || result == "SWITZERLAND")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Schweiz).ToString();
                else if (result == "A" || result == "ÖSTERREICH" || result == "AUSTRIA")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Oesterreich).ToString();
                else if (result == "NL" || result == "NIEDERLANDE" || result == "NETHERLANDS")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Niederlande).ToString();
                else if (result == "I" || result == "ITALIEN" || result == "ITALY")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Italien).ToString();
                else if (result == "F" || result == "FRANKREICH" || result == "FRANCE")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Frankreich).ToString();
                else if (result == "P" || result == "PORTUGAL")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Portugal).ToString();
                else if (result == "GB" || result == "GROßBRITANIEN" || result == "ENGLAND" || result == "GRAIT BRITAIN" || result == "UNITED KINGDOM" || result == "UK")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.GroßbritannienNordirland).ToString();
                else if (result == "USA" || result == "AMERIKA" || result == "UNITED STATES" || result == "UNITED STATES OF AMERICA")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.VereinigteStaaten).ToString();
                else if (result == "B" || result == "BELGIEN" || result == "BELGIUM")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Belgien).ToString();
                else if (result == "CAN" || result == "KANADA" || result == "CANADA")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Kanada).ToString();
                else if (result == "E" || result == "SPANIEN" || result == "ESPANA" || result == "SPAIN")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Spanien).ToString();
                else if (result == "GR" || result == "GRIECHENLAND" || result == "GREECE")
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Griechenland).ToString();
                else
                    return ((int)PhoneNumbers.InternationalPhonePrefix.Deutschland).ToString();
            }
            else
                return ((int)PhoneNumbers.InternationalPhonePrefix.Deutschland).ToString();
        }

        /// <summary>
        /// Dialing codes, which the canonicalisers test with Enum.IsDefined against digit runs of
        /// one to four characters. IsDefined compares only the numeric value, so entries that share
        /// a value, such as Kanada and VereinigteStaaten at 1, are recognised alike.
        /// </summary>
        public enum InternationalPhonePrefix
        {
            Aegypten = 20,
            AmerikanischeJungferninseln = 134,
            Andorra = 376,
            AnguillaAntiguaBarbuda = 126,
            Argentinien = 54,
            Aethiopien = 25,
            Australien = 61,
            Bahamas = 124,
            Bahrain = 973,
            Bangladesch = 880,
            Barbados = 1246,
            Belgien = 32,
            Belize = 501,
            Bermudas = 1441,
            Bhutan = 975,
            Bolivien = 591,
            BosnienHerzegowina = 387,
            Botswana = 267,
            Brasilien = 55,
            BritischeJungferninseln = 128,
            Brunei = 673,
            Bulgarien = 359,
            Caymaninseln = 1345,
            Chile = 56,
            VRChina = 86,
            CostaRica = 506,
            Daenemark = 45,
            Deutschland = 49,
            Dominica = 1767,
            DominikanischeRepublik = 1809,
            Ecuador = 593,
            ElSalvador = 503,
            Elfenbeinküste = 22,
            Estland = 372,
            Faeroeer = 298,
            Fidschi = 679,
            Finnland = 358,
            Frankreich = 33,
            FranzösischGuayana = 594,
            FranzoesischPolynesien = 689,
            Georgien = 995,
            Grenada = 1473,
            Griechenland = 30,
            Grönland = 249,
            GroßbritannienNordirland = 44,
            Guadeloupe = 590,
            Guatemala = 502,
            Haiti = 509,
            Honduras = 504,
            Hongkong = 852,
            Indien = 91,
            Indonesien = 62,
            Irak = 964,
            Iran = 98,
            Irland = 353,
            Island = 354,
            Israel = 972,
            Italien = 39,
            Jamaika = 1876,
            Japan = 81,
            Jemen = 96,
            Jordanien = 962,
            Kambodscha = 855,
            Kanada = 1,
            Kenia = 254,
            Kroatien = 385,
            Kuba = 53,
            Laos = 856,
            Lettland = 371,
            Libanon = 961,
            Lybien = 218,
            Liechtenstein = 423,
            Litauen = 370,
            Luxemburg = 352,
            Macao = 853,
            Malaysia = 60,
            Malediven = 960,
            Malta = 356,
            Marokko = 212,
            Martinique = 596,
            Mauretanien = 222,
            Mauritius = 230,
            Mexiko = 52,
            Moldawien = 373,
            Montenegro = 38,
            Monaco = 377,
            Mosambik = 258,
            Myanmar = 95,
            Nepal = 977,
            Neuseeland = 64,
            Nicaragua = 505,
            Niederlande = 31,
            NiederlaendischeAntillen = 599,
            Norwegen = 47,
            Oesterreich = 43,
            Pakistan = 92,
            Peru = 51,
            Philippinen = 63,
            Polen = 48,
            Portugal = 351,
            PuertoRico = 1787,
            Reunion = 262,
            Rumänien = 40,
            SaudiArabien = 966,
            Schweden = 46,
            Schweiz = 41,
            Senegal = 221,
            Serbien = 381,
            Seychellen = 248,
            Singapur = 65,
            Slowenien = 386,
            Suedkorea = 82,
            Spanien = 34,
            SriLanka = 94,
            Südafrika = 27,
            Taiwan = 886,
            Tansania = 255,
            Thailand = 66,
            Tonga = 676,
            TrinidadTobago = 1868,
            Tschechien = 420,
            Tunesien = 216,
            Türkei = 90,
            Ukraine = 380,
            Ungarn = 36,
            Venezuela = 58,
            VereinigteArabischeEmirate = 971,
            VereinigteStaaten = 1,
            Vietnam = 84,
            Zimbabwe = 263,
            Zypern = 357,
            Nordzypern = 90
        }

        /// <summary>
        /// Slot indices 0 to 7 into the item array. The string constructors cast each line's
        /// position to this type, so the line order of the input defines which type a number gets.
        /// </summary>
        public enum PhoneType
        {
            Office = 0,
            OfficeSecretary,
            CellPhone,
            Home,
            Office2,
            Home2,
            CarPhone,
            Pager
        }
        #endregion
    }
}

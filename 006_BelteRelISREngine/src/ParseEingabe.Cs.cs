using BelteRel.Common.Structs;
using BelteRel.ISR.Common.Enums;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
namespace BelteRel.ISR.Engine
{
    /// <summary>
    /// Parses one input for one field type. Call ParseAndFill or ParseInput once per instance; the
    /// results are read from VonNum, BisNum, VonStr and BisStr. RootNode supplies the settings, the
    /// translations and the database connection.
    /// </summary>
    public class ParseEingabe : IDisposable
    {
        #region :[Regions]:
        #region :{Constants and Enums}:
        /// <summary>
        /// The mac margin of a double.
        /// </summary>
        private const double MAX_DOUBLE = 1.0E+100;
        #endregion

        #region :{Fields}:
        /// <summary>
        /// All numeric ranges with von and bis are Each stored in von_num and in bis_num. 
        /// For all others the Eingabe is stored in sEingabeAusdrVonNum and sEingabeAusdrBisNum.
        /// </summary>
        private double _vonNum = 0;

        /// <summary>
        /// All numeric ranges with von and bis are Each stored in von_num and in bis_num. 
        /// For all others the Eingabe is stored in sEingabeAusdrVonNum and sEingabeAusdrBisNum.
        /// </summary>
        private double _bisNum = 0;

        /// <summary>
        /// The root node.
        /// </summary>
        private dynamic _rootNode;

        /// <summary>
        /// Whether this instance has been disposed.
        /// </summary>
        private bool _isDisposed;
        #endregion  
       
        #region :{Properties}:
        /// <summary>
        /// Gets the root node.
        /// </summary>
        /// <value>The root node.</value>
        private dynamic RootNode
        {
            get
            {
                return _rootNode;
            }
        }
        /// <summary>
        /// Gets the DBCON.
        /// </summary>
        /// <value>The DBCON.</value>
        public SqlConnection DbCon
        {
            get
            {
                return RootNode.AllocateConnection();
            }
        }

        /// <summary>
        /// Gets the currency.
        /// </summary>
        /// <value>The currency.</value>
        public string Currency
        {
            get
            {

                return RootNode.Settings.Currency.ToUpper();
            }
        }

        /// <summary>
        /// Gets or sets the currency factor.
        /// </summary>
        /// <value>The currency factor.</value>
        public double CurrencyFactor
        {
            get { return _currencyFactor; }
            set { _currencyFactor = value; }
        }

        /// <summary>
        /// Gets or sets the bis STR.
        /// </summary>
        /// <value>The bis STR.</value>
        public string BisStr
        {
            get { return _bisStr; }
            private set { _bisStr = value; }
        }

        /// <summary>
        /// Gets the von STR.
        /// </summary>
        /// <value>The von STR.</value>
        public string VonStr
        {
            get { return _vonStr; }
            private set { _vonStr = value; }
        }

        /// <summary>
        /// Gets the bis num.
        /// </summary>
        /// <value>The bis num.</value>
        public double BisNum
        {
            get { return _bisNum; }
            private set { _bisNum = value; }
        }

        /// <summary>
        /// Gets the von num.
        /// </summary>
        /// <value>The von num.</value>
        public double VonNum
        {
            get { return _vonNum; }
            private set { _vonNum = value; }
        }

        /// <summary>
        /// Gets the type of the feld.
        /// </summary>
        /// <value>The type of the feld.</value>
        public ISRFeldartType FeldTyp
        {
            get { return _feldTyp; }
            private set { _feldTyp = value; }
        }

        /// <summary>
        /// Gets the eingabe.
        /// </summary>
        /// <value>The eingabe.</value>
        public String Eingabe
        {
            get { return _eingabe; }
            private set { _eingabe = value; }
        }
        #endregion
        #endregion
        /// <summary>
        /// The input value. sEingabe may be different from value due to automatic input conversion.
        /// </summary>
        private string _eingabe = string.Empty;

        /// <summary>
        /// The feld type.
        /// </summary>
        private ISRFeldartType _feldTyp = ISRFeldartType.Undefined;
        private string _vonStr = string.Empty;

        /// <summary>
        /// The bis string.
        /// </summary>
        private string _bisStr = string.Empty;

        /// <summary>
        /// The currency factor.
        /// </summary>
        private double _currencyFactor = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParseEingabe" /> class.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        /// <param name="eingabe">The value.</param>
        /// <param name="feldTyp">The feld type.</param>
        /// <param name="vonNum">The von num.</param>
        /// <param name="bisNum">The bis num.</param>
        /// <param name="vonStr">The von STR.</param>
        /// <param name="bisStr">The bis string.</param>
        public ParseEingabe(dynamic rootNode, string eingabe, ISRFeldartType feldTyp, double vonNum, double bisNum, string vonStr, string bisStr)
        {
            _rootNode = rootNode;
            // The comment is cut off before upper-casing and trimming, so the keyword checks below
            // only ever see upper-case text without surrounding blanks.
            _eingabe = RemoveComment(eingabe, RootNode.Settings.Country).ToUpper().Trim();
            _feldTyp = feldTyp;
            _vonNum = vonNum;
            _bisNum = bisNum;
            _vonStr = vonStr;
            _bisStr = bisStr;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParseEingabe" /> class.
        /// </summary>
        /// <param name="eingabe">The value.</param>
        /// <param name="feldTyp">The feld type.</param>
        public ParseEingabe( dynamic rootNode,string eingabe, ISRFeldartType feldTyp)
        {
            _rootNode = rootNode;
            _eingabe = RemoveComment(eingabe, RootNode.Settings.Country).ToUpper().Trim();
            _feldTyp = feldTyp;
        }
        /// <summary>
        /// Start the Parse input strings.
        /// </summary>
        /// <returns>Structure with several parsing values</returns>
        public FFParseData ParseInput()
        {
            double vonNum = 0;
            double bisNum = 0;
            string eingabe = ParseAndFill();
            vonNum = VonNum;
            bisNum = BisNum;
            return new FFParseData(eingabe, VonStr, BisStr, vonNum, bisNum);
        }
        // ''' <summary>
        // ''' Hauptroutine, die die Eingabe in sEingabeAusdrVonNum und sEingabeAusdrBisNum zerlegt
        // ''' </summary>
        public String ParseAndFill()
        {
            String value = Eingabe;
            // Text fields fall through both branches, so the input comes back unchanged and the
            // von/bis values stay as the constructor set them.
            if (FeldTyp == ISRFeldartType.YesNo || FeldTyp == ISRFeldartType.List || FeldTyp == ISRFeldartType.Language || FeldTyp == ISRFeldartType.Country || FeldTyp == ISRFeldartType.ListMulti || FeldTyp == ISRFeldartType.ListRank)
            {
                value = ParseAndFillNotNumericFieldTypes();
            }
            else if (FeldTyp != ISRFeldartType.Text)
            {
                value = ParseAndFillNumericFieldTypes();
            }
            return value;
        }
        /// <summary>
        /// Private routine for Numeric, Date, Credit or Interval parsing.
        /// </summary>
        /// <returns>The cleaned value</returns>
        private String ParseAndFillNumericFieldTypes()
        {
            String value = ParseAndFillCurrencyFieldTypes(Eingabe);
            int pos = value.IndexOf(" ");
            // Without a space the first character is taken as the keyword. That lets
            // single-character operators such as ">" or "<" match. Two-character keywords like
            // ">=" only match when a space follows them.
            pos = pos <= 0 ? Math.Min(1, value.Length) : pos;
            bool isVonBis = false;
            bool isIntervalso = false;
            switch (value.Substring(0, pos))
            {
                case "VON":
                case "AB":
                case "GR":
                case ">=":
                case ">":
                case "GRÖßER":
                case "FROM":
                    VonStr = value.Substring(pos).Trim();
                    isVonBis = true;
                    break;
                case "BIS":
                case "-":
                case "<":
                case "<=":
                case "KL":
                case "KLEINER":
                case "TO":
                    BisStr = value.Substring(pos).Trim();
                    isVonBis = true;
                    break;
                default:
                    isIntervalso = true;
                    //look for "BIS" or " ' ' " (interval for numeric / date fields)
                    int bisPos = 0;
                    // textLen is the length of the separator word without its two blanks: 3 for
                    // BIS, 2 for TO, 1 for "-". For example, "100 BIS 200" gives bisPos = 3 and
                    // textLen = 3. VonStr is then "100" and BisStr is Substring(3 + 2 + 3) =
                    // "200".
                    int textLen = GetTextLen(value, out bisPos);
                    // Zero means no separator was found. The whole input is treated as a single
                    // value, not as a range.
                    if (bisPos == 0)
                    {
                        bisPos = value.Length + 1;
                        isIntervalso = false;
                        VonStr = value;
                        BisStr = string.Empty;
                    }
                    else if (bisPos > 0)
                    {
                        VonStr = value.Substring(0, bisPos);
                        BisStr = value.Substring(bisPos + 2 + textLen);
                    }
                    break;
            }
            if (isIntervalso)
                isVonBis = true;

            if (FeldTyp == ISRFeldartType.Date)
            {
                VonNum = GetGermanDateSerial(VonStr);
                if (isVonBis)
                {
                    // An open range with a lower date ("AB 1.1.2000"), or "*" as the upper end,
                    // gets 31.12.2070 as its upper date. "BIS x" keeps its own upper date because
                    // VonStr is empty there.
                    if (!isIntervalso || BisStr.Equals("*"))
                    {
                        if (!string.IsNullOrEmpty(VonStr))
                            BisStr = "31.12.2070";
                    }
                    BisNum = GetGermanDateSerial(BisStr);
                }
            }
            else
            {
                // A factor word on one side applies to both sides when the other side has none.
                // For example, "100 BIS 200 T" gives 100000 to 200000.
                var vonNumFaktor = ParseZahlFaktor(VonStr);
                var teVonNumFaktor = vonNumFaktor;
                var bisNumFaktor = ParseZahlFaktor(BisStr);
                if (vonNumFaktor == 1) vonNumFaktor = bisNumFaktor;
                if (bisNumFaktor == 1) bisNumFaktor = vonNumFaktor;
                VonNum = GetDoubleValueFromString(VonStr) * vonNumFaktor;
                BisNum = GetDoubleValueFromString(BisStr) * bisNumFaktor;
                // If borrowing the factor pushed the lower end above the upper end, the lower end
                // goes back to its own factor. For example, "500 BIS 2 T" gives 500000 > 2000, so
                // VonNum becomes 500.
                if (VonNum > BisNum)
                {
                    VonNum = GetDoubleValueFromString(VonStr) * teVonNumFaktor;
                }
                // A range with an empty or zero upper end is open upward. For example, "AB 100"
                // gives 100 to 1E100.
                if (isVonBis && BisNum == 0)
                    BisNum = MAX_DOUBLE;
            }
            // Abgesichert gegen Über-als-Unendlich-Werten...
            double vonNum = VonNum < MAX_DOUBLE ? VonNum : MAX_DOUBLE;
            double bisNum = BisNum < MAX_DOUBLE ? BisNum : MAX_DOUBLE;
            if (bisNum == 0)
            {
                bisNum = vonNum;
            }
            // The currency factor is applied here, after the range is built. Both results are
            // capped so that MAX_DOUBLE stays the open-end marker even when the factor is above 1.
            VonNum = (VonNum * CurrencyFactor) < MAX_DOUBLE ? (VonNum * CurrencyFactor) : MAX_DOUBLE;
            BisNum = (BisNum * CurrencyFactor) < MAX_DOUBLE ? (BisNum * CurrencyFactor) : MAX_DOUBLE;
            if (FeldTyp == ISRFeldartType.Date)
            {
                // Dates are never negative after this point.
                VonNum = VonNum > 0 ? VonNum : 0;
                BisNum = BisNum > 0 ? BisNum : 0;
            }

            // A single value becomes an exact range. For example, "100" gives 100 to 100, and
            // BisStr mirrors VonStr.
            if (BisNum == 0) BisNum = VonNum;
            if (String.IsNullOrEmpty(BisStr)) BisStr = VonStr;
            return value;
        }
        /// <summary>
        /// Private routine for all non numeric field types YesNo, List and Language parsing.
        /// </summary>
        /// <returns>The cleaned value</returns>
        private String ParseAndFillNotNumericFieldTypes()
        {
            string value = Eingabe;
            switch (FeldTyp)
            {
                case ISRFeldartType.YesNo:
                    if (GetDoubleValueFromString(value) == 1)
                        value = "J";
                    BisStr = string.Empty;
                    // "1" was mapped to "J" above. A first letter of J, X, V, Y, O or S means yes.
                    // Anything else, including "0", means no.
                    if (value.Length > 0 && "JXVYOS".Contains(value.Substring(0, 1).ToUpper()))
                    {
                        VonNum = 1;
                        BisNum = 1;
                        VonStr = "Ja";
                    }
                    else
                    {
                        VonNum = 0;
                        BisNum = 0;
                        VonStr = "Nein";
                    }
                    break;
                case ISRFeldartType.List:
                case ISRFeldartType.Language:
                case ISRFeldartType.Country:
                    //only for compatibility to old systems!
                    VonNum = 0;
                    BisNum = 0;
                    VonStr = value;
                    BisStr = value;
                    break;
                case ISRFeldartType.ListMulti:
                case ISRFeldartType.ListRank:
                    VonNum = 0;
                    BisNum = 0;

                    //look for "BIS" or "'" (interval for numeric / date fields)
                    int bisPos = 0;
                    int textLen = GetTextLen(value, out bisPos);
                    // Uses the same separators as numeric ranges. For example, "A BIS C" gives
                    // VonStr "A" and BisStr "C". Without a separator, both ends hold the whole
                    // input.
                    if (bisPos > 0)
                    {
                        VonStr = value.Substring(0, bisPos);
                        BisStr = value.Substring(bisPos + textLen + 2);
                    }
                    else
                    {
                        VonStr = value;
                        BisStr = value;
                    }
                    break;
            }
            return value;
        }
        /// <summary>
        /// Private routine to fill currency specific fields
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The cleaned value</returns>
        private String ParseAndFillCurrencyFieldTypes(String value)
        {
            // Only Credit fields carry a currency. Currency is upper-cased, so it compares with
            // the upper-cased input.
            if (ISRFeldartType.Credit == FeldTyp)
            {
                if (value.StartsWith(Currency))// check if it starts with DB's currency
                {
                    // Drops the currency code and the character after it. For example, "<code>
                    // 100" becomes "100".
                    if (Currency.Length > 0)
                        value = value.Substring(Currency.Length + 1).Trim();
                }
                else //otherwise convert input to DB's currency
                {
                    int pos = value.IndexOf(" ");
                    bool isError = false;
                    string cur = string.Empty;
                    // The first word is only taken as a currency code when a space follows it.
                    // With no space, pos is -1 and Substring(0) leaves the value unchanged. An
                    // unknown code also leaves the text unchanged and CurrencyFactor at 1.
                    if (pos > 0)
                    {
                        cur = value.Substring(0, pos);
                        if (!cur.Equals(Currency))
                        {
                            double factor = 0;
                            if (GetCurrencyFactor(cur, out factor))
                            {
                                // CurrencyFactor is the reciprocal of the stored rate. For
                                // example, a rate of 0.8 gives 1.25, so 100 becomes 125.
                                CurrencyFactor = 1 / factor; // this converts from input currency to DB's currency
                            }
                            else
                            {
                                isError = true;
                            }
                        }
                    }
                    if (!isError)
                        value = value.Substring(pos + 1);
                }
            }
            return value;
        }

        /// <summary>
        /// Private routine for searching an interval text (ab 100 bis 200) or (über 200 - 230) within a text
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="posBis">The position of 'Bis'.</param>
        /// <returns>length of interval text</returns>
        private int GetTextLen(String value, out int posBis)
        {
            int len = 0;
            // The separators are tried in this order and the first hit wins. The surrounding
            // blanks are required, so a sign in "-5" or the dashes in "1-2-2000" are not read as
            // separators.
            posBis = value.IndexOf(" BIS ");
            if (posBis > 0)
            {
                len = 3;
            }
            else
            {
                posBis = value.IndexOf(" TO ");
                if (posBis > 0)
                {
                    len = 2;
                }
                else
                {
                    posBis = value.IndexOf(" - ");
                    if (posBis > 0)
                    {
                        len = 1;
                    }
                }
            }
            // -1 from IndexOf is mapped to 0, and callers treat 0 as "not found".
            if (posBis < 0) posBis = 0;
            return len;
        }

        /// <summary>
        /// Private routine for 
        /// </summary>
        /// <param name="currency">The curreny.</param>
        /// <param name="currencyFactor">The currency factor.</param>
        /// <returns>True if currency was found. Otherwise false</returns>
        private bool GetCurrencyFactor(string currency, out double currencyFactor)
        {
            using (var cmd = new SqlCommand("SELECT ENTSPRECHEN FROM DEV WHERE KÜRZEL = @p1"))
            {
                cmd.Connection = DbCon;
                cmd.Parameters.AddWithValue("p1", currency);
                object result = cmd.ExecuteScalar();
                // ExecuteScalar gives null when no row matches and DBNull when the column is null.
                // The unboxing cast below needs the column to arrive as a double (SQL float).
                if (result == DBNull.Value || result == null)
                {
                    currencyFactor = 0;
                    return false;
                }
                currencyFactor = (double)result;
                return true;
            }
        }

        /// <summary>
        /// Private routine for 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Numeric value of substring</returns>
        private double GetDoubleValueFromString(string value)
        {
            // The first character is never checked, so a sign or a symbol there is kept for
            // TryParse. The text is cut at the first character outside the number set. For
            // example, "200 T" becomes "200 ", which parses to 200. Anything that does not parse
            // yields 0.
            for (int i = 1; i <= value.Length - 1; i++)
            {
                if (!"-+'., 1234567890".Contains(value.Substring(i, 1)))
                {
                    value = value.Substring(0, i);
                    break;
                }
            }
            double returnValue = 0;
            if (!(double.TryParse(value, out returnValue)))
            {
                return 0; // value was not number
            }
            else
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Private routine to remove comments from an input string. Starts comments with character "'" (apostroph)
        /// </summary>
        /// <param name="value">The value to search for comments.</param>
        /// <param name="country">The country.</param>
        /// <returns>Cleaned string without comments</returns>
        private string RemoveComment(string value, string country)
        {
            // Everything from the first apostrophe on is dropped. For example, "100 'note" becomes
            // "100 ". A leading apostrophe is kept because pos must be above 0. Country must not
            // be null.
            if (!string.IsNullOrEmpty(value) && !country.ToUpper().Equals("CHE"))
            {//note in Switzerland bankleitzhal starts with 'XXXXX
                int pos = value.IndexOf("'");
                if (pos > 0)
                {
                    value = value.Substring(0, pos);
                }
            }
            return value;
        }


        /// <summary>
        /// Private routine to get a german date value
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Primative date value</returns>
        private double GetGermanDateSerial(string value)
        {
            double returnValue = 0;
            if (!string.IsNullOrEmpty(value))
            {
                value = value.ToUpper().Trim();
                //check reltive date value like "+23"
                if (value.StartsWith("+") || value.StartsWith("-"))
                {
                    returnValue = (DateTime.Today.ToOADate() + GetDoubleValueFromString(value));
                    returnValue = returnValue < 100 ? 100 : returnValue;
                    returnValue = returnValue > 50000 ? 50000 : returnValue;
                    returnValue = DateTime.FromOADate(returnValue).Ticks;
                }
                // check absolute date values
                else
                {
                    //substitute different notations for time with regular stubs ':'
                    value = value.Replace("+", ":").Replace("-", " ");

                    DateTime dateResult;
                    if (DateTime.TryParse(value, out dateResult))
                    {
                        returnValue = dateResult.Ticks;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Private routine to find out if text contains million,  thousand and returns factor accordingly.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>factor as found in text</returns>
        private double ParseZahlFaktor(string value)
        {
            double returnvalue = 1;
            if (!string.IsNullOrEmpty(value))
            {
                // The translated abbreviations are tested with Contains, and only the first hit
                // counts. MRD is tested before M so that a billion value is not read as a million.
                if (value.Contains(RootNode.TranslateString("MRD%@%Abkürzung für Milliarden"))) //MRD = Milliarden
                {
                    returnvalue = 1E9;
                }
                else if (value.Contains(RootNode.TranslateString("T%@%Abkürzung für Tausend"))) //T = tausend
                {
                    returnvalue = 1E3;
                }
                else if (value.Contains(RootNode.TranslateString("M%@%Abkürzung für Millionen")))//M = Millionen
                {
                    returnvalue = 1E6;
                }
            }
            return returnvalue;
        }
        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the reference to the root node is released. The flag is set on every call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _rootNode = null;
                }
            }
            _isDisposed = true;
        }

        #endregion
    }
}

/*
 * Holds a phone number as three text parts: a dialling prefix, the local number and a free-text
 * description. It converts between those parts and a single string. The string constructor splits
 * its input into the three parts and passes the first one through ConvertToCanonicalPrefixFormat.
 * That method rewrites a national or international prefix as a plus sign, a country code and the
 * area code in parentheses. ToPhoneNoteString writes the parts back tab-separated, the layout the
 * constructor tries first, while ToString and FullNumber join them with spaces.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace BelteRel.Solution.Classic.Interop.Utilities 
{
 
    /// <summary>
    /// The properties are plain settable strings with no checks; only the string constructor
    /// normalises the prefix.
    /// </summary>
    public class PhoneNumber
	{

    #region Constants & Enumerations

    /// <summary>
    /// Matches a plus sign with one to four digits, an optional space and an optional bracketed
    /// group of up to five digits. Then come digit runs, each ended by a dash, dot or space, and a
    /// final run of at least two digits, as in "+12 (34)567-89".
    /// </summary>
    public const string rgxPHONE_INTL = @"(?:\+\d{1,4} ?(?:\(\d{0,5}\))?(?:\d+[-. ])*\d{2,})";
		
    #endregion

    #region Private Fields
	
    private string _countrycode;
    private string _prefix;
    private string _number;
    private string _description;

    #endregion 

    #region Public Properties
		 
    public string Description {
        get {
            return _description;
        }
			
        set {
            _description = value;
        }
    }
    /// <summary>
    /// Trimming drops the joining space when either part is null or empty, so two missing parts
    /// give an empty string.
    /// </summary>
    public string FullNumber {
        get {
            return (Prefix + " " + Number).Trim();
        }
    }
    public string CountryCode {
        get {
            return _countrycode;
        }
			
        set {
            _countrycode = value;
        }
    }
    public string Prefix {
        get {
            return _prefix;
        }
			
        set {
            _prefix = value;
        }
    }
    public string Number {
        get {
            return _number;
        }
			
        set {
            _number = value;
        }
    }
    #endregion
	
    #region Public Methods	

    public PhoneNumber() {
			
    }

    public PhoneNumber(string strNumberString) {
        // Tabs are tried first; only when no tab is present are dashes and slashes also used as
        // separators.
        string[] splitPhone = strNumberString.Split('\t');
        if (splitPhone.Length == 1) {
            splitPhone = strNumberString.Split(new char[] {
                '\t',
                '-',
                '/'
            });
        }
        int iStart;
        // A leading tab, as in "\t030\t1234\tHome", gives four pieces with an empty first one, so
        // reading starts one slot later.
        if ((splitPhone.Length == 4 & splitPhone[0].Trim() == string.Empty)) {
            iStart = 1;
        }
        else {
            iStart = 0;
        }
				
        if (splitPhone.Length >= 1) {
            Prefix = ConvertToCanonicalPrefixFormat(splitPhone[iStart]);
        }
        else {
            Prefix = "";
        }
				
        if (splitPhone.Length >= 2) {
            // Without a tab, dashes and slashes separate the fields, so in "030/123-45" only "123"
            // reaches the number and "45" becomes the description.
            Number = PhoneNumbers.ExtractNumber(splitPhone[iStart + 1]);
        }
        else {
            Number = "";
        }
				
        if (splitPhone.Length >= 3) {
            Description = splitPhone[(iStart + 2)];
        }
        else {
            Description = "";
        }
    }

    private string ConvertToCanonicalPrefixFormat(string value) {
        string sReturnValue;
        // The helper is built for DEU, and the code its GetStandardCountryCode returns is placed
        // in front of prefixes that carry no international part.
        PhoneNumbers oUtil = new PhoneNumbers("DEU");
        string sOld = value;
        try {
            // A single leading zero marks a national area code, so extracted digits "030" give
            // "+", the standard code and "(30)". A double zero marks an international code, which
            // is tried as four, three, two and then one digit after "00". The longest code defined
            // in InternationalPhonePrefix wins, and the rest goes in parentheses.
            if (value.StartsWith("0")) {
                value = PhoneNumbers.ExtractNumber(value);
                if(value.Length >= 1 && string.Compare(value.Substring(1,1), "0") != 0) {
                    value = "+" + oUtil.GetStandardCountryCode("") + "(" + value.Substring(1) + ")";
                }
                else if (value.Length >= 6 && System.Enum.IsDefined(typeof(PhoneNumbers.InternationalPhonePrefix), Conversions.ToInteger(value.Substring(2, 4)))) {
                    value = "+" + value.Substring(2, 4) + "(" + value.Substring(6) + ")";
                }
                else if (value.Length >= 5 && System.Enum.IsDefined(typeof(PhoneNumbers.InternationalPhonePrefix), Conversions.ToInteger(value.Substring(2, 3)))) {
                    value = "+" + value.Substring(2, 3) + "(" + value.Substring(5) + ")";
                }
                else if (value.Length >= 4 && System.Enum.IsDefined(typeof(PhoneNumbers.InternationalPhonePrefix), Conversions.ToInteger(value.Substring(2, 2)))) {
                    value = "+" + value.Substring(2, 2) + "(" + value.Substring(4) + ")";
                }
                else if (value.Length >= 3 && System.Enum.IsDefined(typeof(PhoneNumbers.InternationalPhonePrefix), Conversions.ToInteger(value.Substring(2, 1)))) {
                    value = "+" + value.Substring(2, 1) + "(" + value.Substring(3) + ")";
                }
                else {
                    // The input is neither a national area code nor a known international code, so
                    // the digits are kept in brackets without a plus.
                    value = "(" + value + ")";
                }
            }
            else if (value.StartsWith("+")) {
                // The prefix is already international, so the same longest-first lookup runs on
                // the extracted digits, with no "00" to skip.
                value = PhoneNumbers.ExtractNumber(value);
                if (value.Length >= 4 && System.Enum.IsDefined(typeof(PhoneNumbers.InternationalPhonePrefix), Conversions.ToInteger(value.Substring(0, 4)))) {
                    value = "+" + value.Substring(0, 4) + "(" + value.Substring(4) + ")";
                }
                else if (value.Length >= 3 && System.Enum.IsDefined(typeof(PhoneNumbers.InternationalPhonePrefix), Conversions.ToInteger(value.Substring(0, 3)))) {
                    value = "+" + value.Substring(0, 3) + "(" + value.Substring(3) + ")";
                }
                else if (value.Length >= 2 && System.Enum.IsDefined(typeof(PhoneNumbers.InternationalPhonePrefix), Conversions.ToInteger(value.Substring(0, 2)))) {
                    value = "+" + value.Substring(0, 2) + "(" + value.Substring(2) + ")";
                }
                else if (value.Length >= 1 && System.Enum.IsDefined(typeof(PhoneNumbers.InternationalPhonePrefix), Conversions.ToInteger(value.Substring(0, 1)))) {
                    value = "+" + value.Substring(0, 1) + "(" + value.Substring(1) + ")";
                }
                else {
                    value = "(" + value + ")";
                }
            }
            else {
                // check if no prefix defined
                if (PhoneNumbers.ExtractNumber(value).Equals(string.Empty)) {
                    value = "";
                }
                else {
                    // Any other non-empty prefix is treated as an area code without its trunk zero
                    // and gets the standard country code; the text as given, not the extracted
                    // digits, goes inside the parentheses.
                    value = "+" + oUtil.GetStandardCountryCode("") + "(" + value + ")";
                }
            }
            return value;
        }
        catch (Exception) {
            // Any exception, such as Conversions.ToInteger rejecting non-digit text or Substring
            // reaching past the end, returns the prefix exactly as it was passed in.
            sReturnValue = sOld;
        }
			
        return sReturnValue;
    }
		
    /// <summary>
    /// Each empty part still leaves one space, so the number "1234" with no prefix and no
    /// description gives " 1234 ".
    /// </summary>
    public override string ToString() {
        string strReturn = "";
        if (((Prefix != null) && Prefix != "")) {
            strReturn = (strReturn + (Prefix + " "));
        }
        else {
            strReturn = (strReturn + " ");
        }
        if (((Number != null) && Number != "")) {
            strReturn = (strReturn + (Number + " "));
        }
        else {
            strReturn = (strReturn + " ");
        }
        if (((Description != null) && Description != "")) {
            strReturn = (strReturn + Description);
        }
			
        return strReturn;
    }

    /// <summary>
    /// Empty parts still leave their tab, so the text always holds at least two tabs and the line
    /// break at the end is always added.
    /// </summary>
    public string ToPhoneNoteString() {
        string strReturn = "";
        if (((Prefix != null) && Prefix != "")) {
            strReturn = (strReturn + (Prefix + "\t"));
        }
        else {
            strReturn = (strReturn + "\t");
        }
        if (((Number != null) && Number != "")) {
            strReturn = (strReturn + (Number + "\t"));
        }
        else {
            strReturn = (strReturn + "\t");
        }
        if (((Description != null) && Description != "")) {
            strReturn = (strReturn + Description);
        }
        if (((strReturn != null) && strReturn != "")) {
            strReturn = (strReturn + "\r\n");
        }
        return strReturn;
    }
    #endregion
    }
}

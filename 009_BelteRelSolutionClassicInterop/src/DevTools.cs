/*
 * Wraps the late-bound tools object of a BelteRel Application so callers get typed methods that
 * return strings. Each public method fetches the object through Get_oTools, which raises an error
 * when the application has none. It then packs its arguments into an object array and invokes the
 * member of the same name through the Visual Basic late binder. Afterwards every argument the
 * binder reports as passed back by reference is converted to its declared type and written back,
 * and the result is converted to string. oApplication must be set before any method is called.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace BelteRel.Solution.Classic.Interop
{
    public class DevTools
    {
        /// <summary>
        /// Nothing here assigns this field; if it is still null, every method fails with a
        /// NullReferenceException inside Get_oTools.
        /// </summary>
        public BelteRel.Solution.Classic.Interop.Application oApplication;
        public DevTools()
        {
        }
        private object Get_oTools()
        {
            object oTools = RuntimeHelpers.GetObjectValue(this.oApplication.Get_oTools());
            // -2147221504 is the Visual Basic vbObjectError base; Err().Raise throws, so a null
            // tools object never reaches the return.
            if (oTools == null)
            {
                Information.Err().Raise(-2147221504, "DevTools.Get_oTools", BelteRel.Classic.LanguagePack.TranslateStringUnicode("BelteRel.Application-Interface 'oTools' wurde nicht initialisiert."), (object)null, (object)null);
            }
            return oTools;
        }
        public string StrList_DeleteFirst(ref string varBuffer, string strDelim = "|")
        {
            object oTools = this.Get_oTools();
            string methodName = "StrList_DeleteFirst";
            object[] args = new object[2];
            args[0] = varBuffer;
            args[1] = strDelim;
            // Setting every flag asks the late binder to pass all arguments by reference; it
            // clears the flag for any argument whose remote parameter is not ByRef.
            bool[] copyBack = new bool[2];
            copyBack[0] = true;
            copyBack[1] = true;
            // LateGet finds the member by name on the runtime type of oTools, so a misspelled name
            // or a wrong argument count shows up only as an exception at run time.
            object result = NewLateBinding.LateGet(oTools, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack);
            if (copyBack[0])
            {
                // varBuffer is ref, so this write-back is what carries the remote change to the
                // caller's variable.
                varBuffer = Conversions.ToString(args[0]);
            }
            if (copyBack[1])
            {
                strDelim = Conversions.ToString(args[1]);
            }
            return Conversions.ToString(result);
        }
        public string FormatCurrencyFF(double dblWert, string strCurrency = "", long lngPos = 1L)
        {
            object oTools = this.Get_oTools();
            string methodName = "FormatCurrencyFF";
            object[] args = new object[3];
            args[0] = dblWert;
            args[1] = strCurrency;
            args[2] = lngPos;
            bool[] copyBack = new bool[3];
            copyBack[0] = true;
            copyBack[1] = true;
            copyBack[2] = true;
            object result = NewLateBinding.LateGet(oTools, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack);
            if (copyBack[0])
            {
                dblWert = Conversions.ToDouble(args[0]);
            }
            if (copyBack[1])
            {
                strCurrency = Conversions.ToString(args[1]);
            }
            if (copyBack[2])
            {
                lngPos = Conversions.ToLong(args[2]);
            }
            return Conversions.ToString(result);
        }
        /// <summary>
        /// The defaults -1 and -2 are forwarded unchanged and only the remote FormatNumber gives
        /// them meaning, so editing a default changes the output for every caller that omits that
        /// argument.
        /// </summary>
        public string FormatNumber(double dblNumber, long NumDigitsAfterDecimal = -1L, long IncludeLeadingDigit = -2L, long UseParensForNegativeNumbers = -2L, long GroupDigits = -2L)
        {
            object oTools = this.Get_oTools();
            string methodName = "FormatNumber";
            object[] args = new object[5];
            args[0] = dblNumber;
            args[1] = NumDigitsAfterDecimal;
            args[2] = IncludeLeadingDigit;
            args[3] = UseParensForNegativeNumbers;
            args[4] = GroupDigits;
            bool[] copyBack = new bool[5];
            copyBack[0] = true;
            copyBack[1] = true;
            copyBack[2] = true;
            copyBack[3] = true;
            copyBack[4] = true;
            object result = NewLateBinding.LateGet(oTools, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack);
            if (copyBack[0])
            {
                dblNumber = Conversions.ToDouble(args[0]);
            }
            if (copyBack[1])
            {
                NumDigitsAfterDecimal = Conversions.ToLong(args[1]);
            }
            if (copyBack[2])
            {
                IncludeLeadingDigit = Conversions.ToLong(args[2]);
            }
            if (copyBack[3])
            {
                UseParensForNegativeNumbers = Conversions.ToLong(args[3]);
            }
            if (copyBack[4])
            {
                GroupDigits = Conversions.ToLong(args[4]);
            }
            return Conversions.ToString(result);
        }
        /// <summary>
        /// rs and strSQL are both forwarded without checks, null included; the remote method
        /// decides which one it reads from.
        /// </summary>
        public string ReplacePlatzhalter(string strText, ADODB.Recordset rs, string strSQL, bool blnHtml = false, string strDefault = "")
        {
            object oTools = this.Get_oTools();
            string methodName = "ReplacePlatzhalter";
            object[] args = new object[5];
            args[0] = strText;
            args[1] = rs;
            args[2] = strSQL;
            args[3] = blnHtml;
            args[4] = strDefault;
            bool[] copyBack = new bool[5];
            copyBack[0] = true;
            copyBack[1] = true;
            copyBack[2] = true;
            copyBack[3] = true;
            copyBack[4] = true;
            object result = NewLateBinding.LateGet(oTools, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack);
            if (copyBack[0])
            {
                strText = Conversions.ToString(args[0]);
            }
            if (copyBack[1])
            {
                // This is a direct cast rather than a Conversions call: a returned object of
                // another type throws InvalidCastException, while null stays null.
                rs = (ADODB.Recordset)args[1];
            }
            if (copyBack[2])
            {
                strSQL = Conversions.ToString(args[2]);
            }
            if (copyBack[3])
            {
                blnHtml = Conversions.ToBoolean(args[3]);
            }
            if (copyBack[4])
            {
                strDefault = Conversions.ToString(args[4]);
            }
            return Conversions.ToString(result);
        }
        /// <summary>
        /// Mirrors ReplacePlatzhalter argument for argument and differs only in the remote member
        /// name and in the first argument.
        /// </summary>
        public string GetSinglePlatzhalter(string strPlatzhalter, ADODB.Recordset rs, string strSQL, bool blnHtml = false, string strDefault = "")
        {
            object oTools = this.Get_oTools();
            string methodName = "GetSinglePlatzhalter";
            object[] args = new object[5];
            args[0] = strPlatzhalter;
            args[1] = rs;
            args[2] = strSQL;
            args[3] = blnHtml;
            args[4] = strDefault;
            bool[] copyBack = new bool[5];
            copyBack[0] = true;
            copyBack[1] = true;
            copyBack[2] = true;
            copyBack[3] = true;
            copyBack[4] = true;
            object result = NewLateBinding.LateGet(oTools, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack);
            if (copyBack[0])
            {
                strPlatzhalter = Conversions.ToString(args[0]);
            }
            if (copyBack[1])
            {
                rs = (ADODB.Recordset)args[1];
            }
            if (copyBack[2])
            {
                strSQL = Conversions.ToString(args[2]);
            }
            if (copyBack[3])
            {
                blnHtml = Conversions.ToBoolean(args[3]);
            }
            if (copyBack[4])
            {
                strDefault = Conversions.ToString(args[4]);
            }
            return Conversions.ToString(result);
        }
    }
}

/*
 * Forwards Det_SetValue to the application's late-bound base object and returns the remote result
 * as a Boolean. Get_oBase is public here, unlike its counterparts; it fetches the object on every
 * call and raises an error when the object is null. Det_SetValue then packs six strings, invokes
 * the member by name and writes back any arguments the binder returns by reference. oApplication
 * must be assigned first.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace BelteRel.Solution.Classic.Interop
{
    public class FFBase
    {
        public BelteRel.Solution.Classic.Interop.Application oApplication;
        public FFBase()
        {
        }
        public object Get_oBase()
        {
            object oBase = RuntimeHelpers.GetObjectValue(this.oApplication.Get_oBase());
            if (oBase == null)
            {
                // The source name passed to Raise reads FFApplication, so error handlers see that
                // name rather than FFBase.
                Information.Err().Raise(-2147221504, "FFApplication.Get_oBase", "BelteRel.Application-Interface 'Base' wurde nicht initialisiert.", (object)null, (object)null);
            }
            return oBase;
        }
        public bool Det_SetValue(string strTable, string strTableDsn, string strFldArtDsn, string strValue, string strAcl = "", string strLinkDsn = "")
        {
            object oBase = this.Get_oBase();
            string methodName = "Det_SetValue";
            object[] args = new object[6];
            args[0] = strTable;
            args[1] = strTableDsn;
            args[2] = strFldArtDsn;
            args[3] = strValue;
            args[4] = strAcl;
            args[5] = strLinkDsn;
            bool[] copyBack = new bool[6];
            copyBack[0] = true;
            copyBack[1] = true;
            copyBack[2] = true;
            copyBack[3] = true;
            copyBack[4] = true;
            copyBack[5] = true;
            object result = NewLateBinding.LateGet(oBase, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack);
            if (copyBack[0])
            {
                strTable = Conversions.ToString(args[0]);
            }
            if (copyBack[1])
            {
                strTableDsn = Conversions.ToString(args[1]);
            }
            if (copyBack[2])
            {
                strFldArtDsn = Conversions.ToString(args[2]);
            }
            if (copyBack[3])
            {
                strValue = Conversions.ToString(args[3]);
            }
            if (copyBack[4])
            {
                strAcl = Conversions.ToString(args[4]);
            }
            if (copyBack[5])
            {
                strLinkDsn = Conversions.ToString(args[5]);
            }
            // Conversions.ToBoolean applies Visual Basic rules, so a numeric result is true when
            // nonzero, and a string result must read True or False or be numeric, otherwise it
            // throws InvalidCastException.
            return Conversions.ToBoolean(result);
        }
    }
}

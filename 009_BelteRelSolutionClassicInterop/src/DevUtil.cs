/*
 * Exposes the application's late-bound util object through a typed NurZahlen call. Get_oUtil
 * fetches the object and raises an error if it is null, and the call then goes through the Visual
 * Basic late binder by name. oApplication must be set first.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace BelteRel.Solution.Classic.Interop
{
    public class DevUtil
    {
        public BelteRel.Solution.Classic.Interop.Application oApplication;
        public DevUtil()
        {
        }
        private object Get_oUtil()
        {
            object oUtil = RuntimeHelpers.GetObjectValue(this.oApplication.Get_oUtil());
            if (oUtil == null)
            {
                // Unlike DevTools, this message is not passed through the language pack.
                Information.Err().Raise(-2147221504, "DevUtil.Get_oUtil", "BelteRel.Application-Interface 'oUtil' wurde nicht initialisiert.", (object)null, (object)null);
            }
            return oUtil;
        }
        public string NurZahlen(string nr)
        {
            object oUtil = this.Get_oUtil();
            string methodName = "NurZahlen";
            object[] args = new object[1];
            args[0] = nr;
            bool[] copyBack = new bool[1];
            copyBack[0] = true;
            object result = NewLateBinding.LateGet(oUtil, (Type)null, methodName, args, (string[])null, (Type[])null, copyBack);
            if (copyBack[0])
            {
                // nr is a by-value parameter, so this write-back only changes the local copy.
                nr = Conversions.ToString(args[0]);
            }
            return Conversions.ToString(result);
        }
    }
}

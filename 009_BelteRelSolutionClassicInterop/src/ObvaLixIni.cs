/*
 * Reads, writes, checks and deletes settings by section and key through the late-bound ini object
 * of the assigned application, in either a global or a per-user scope. Each method fetches that
 * object through Get_oDbIni, which raises an error when it is null, and converts results with the
 * Visual Basic runtime.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
    public class ObvaLixIni
    {
        public Application oApplication;

        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions)((int)System.Runtime.CompilerServices.MethodImplOptions.NoInlining | (int)System.Runtime.CompilerServices.MethodImplOptions.NoOptimization))]
        public dynamic Get_oDbIni()
        {
            dynamic DbIni = (object)oApplication.Get_oDbIni();

            if ((DbIni is null))
            {
            // Err.Raise throws here, so no method below calls into a null object.
            Information.Err().Raise(-2147221504, "ObvaLixIni.Get_oDbIni", BelteRel.Classic.LanguagePack.TranslateStringUnicode("BelteRel.Application-Interface 'DbIni' wurde nicht initialisiert."));
            }

            return DbIni;
        }

        public string GetStr(string strSection, string strKey, string strDefault = "", IniTypeEnum IniType = IniTypeEnum.IT_GLOBAL)
        {
            return Conversions.ToString(Get_oDbIni().GetStr(strSection, strKey, strDefault, IniType));
        }

        public void WriteStr(string strSection, string strKey, string strValue, IniTypeEnum IniType = IniTypeEnum.IT_GLOBAL)
        {
            Get_oDbIni().WriteStr(strSection, strKey, strValue, IniType);
        }

        public bool Exists(string strSection, string strKey, IniTypeEnum IniType = IniTypeEnum.IT_GLOBAL)
        {
            // The late-bound result goes through Conversions.ToBoolean, so any value convertible
            // to a boolean is accepted.
            return Conversions.ToBoolean(Get_oDbIni().Exists(strSection, strKey, IniType));
        }

        public void Delete(string strSection, string strKey, IniTypeEnum IniType = IniTypeEnum.IT_GLOBAL)
        {
            Get_oDbIni().Delete(strSection, strKey, IniType);
        }

        /// <summary>
        /// IT_GLOBAL is 0 and the default scope for every method in this class.
        /// </summary>
        public enum IniTypeEnum
        {
            IT_GLOBAL,
            IT_USER
        }
    }
}

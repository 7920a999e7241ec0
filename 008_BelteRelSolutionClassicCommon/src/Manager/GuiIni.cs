/*
 * Saves and restores form geometry and small values in two stores: the current user's GUI ini file
 * through oFFUtil, and ini storage reached through oObvaLixIni with an IniType. Each setter pairs
 * with a getter that reads the same key format: Name_Height and Name_Width entries, one
 * left|top|width|height| string, or newline-joined strings. Getters fall back to the form's
 * current size, to centering, to 0 or to an empty collection when nothing is stored.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Interop;

namespace BelteRel.Solution.Classic.Common.Manager
{
    /// <summary>
    /// Stores window sizes and values in the current user's GUI ini file, or in database ini
    /// storage through oObvaLixIni.
    /// </summary>
    public static class GuiIni
    {
        public static void SetFormSize(Form oForm, string sSection)
        {
            string strIniFile = Benutzer.CurrentUserGUIFilename();
            Core.oFFUtil.IniWrite(sSection, oForm.Name + "_Height", oForm.Height.ToString(), strIniFile);
            Core.oFFUtil.IniWrite(sSection, oForm.Name + "_Width", oForm.Width.ToString(), strIniFile);
        }

        public static void GetFormSize(Form oForm, string sSection)
        {
            string strIniFile = Benutzer.CurrentUserGUIFilename();
            // The form's current size is the default, so a missing key leaves it unchanged; a
            // non-numeric entry makes int.Parse throw to the caller.
            int lngHeight = int.Parse(Core.oFFUtil.IniGet(sSection, oForm.Name + "_Height", oForm.Height.ToString(), strIniFile));
            int lngWidth = int.Parse(Core.oFFUtil.IniGet(sSection, oForm.Name + "_Width", oForm.Width.ToString(), strIniFile));

            oForm.Height = lngHeight;
            oForm.Width = lngWidth;
        }

        public static int GetIntToGuiIni(string sSection, string sKey)
        {
            // Any failure, including a bad number, yields 0, the same value as a missing key.
            try 
            {
                string strIniFile = Benutzer.CurrentUserGUIFilename();
                return int.Parse(Core.oFFUtil.IniGet(sSection, sKey, "0", strIniFile));
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static void SetIntToGuiIni(string sSection, string sKey, int iValue)
        {
            // Errors are swallowed, so callers cannot tell whether the value was stored.
            try 
            {
                string strIniFile = Benutzer.CurrentUserGUIFilename();
                Core.oFFUtil.IniWrite(sSection, sKey, iValue.ToString(), strIniFile);
            }
            catch (Exception)
            {
            }
        }

        public static bool GetFormSizeDbIni(string strSection, string strKey, Form oForm, ObvaLixIni.IniTypeEnum IniType)
        {
            bool retValue;
            string strValue = Core.oObvaLixIni.GetStr(strSection, strKey, "", IniType);
            // With nothing stored the form is centered, and false tells the caller that no size
            // was applied.
            if (string.IsNullOrEmpty(strValue))
            {
                oForm.StartPosition = FormStartPosition.CenterScreen;
                return false;
            }

            oForm.StartPosition = FormStartPosition.Manual;
            try
            {
                // Expects the format from SetFormSizeDbIni, e.g. 10|20|800|600| for left 10, top
                // 20, width 800, height 600; the empty piece after the last bar is ignored, and
                // fewer than four numbers throws into the catch.
                var result = strValue.Split('|');
                oForm.Bounds = new System.Drawing.Rectangle(int.Parse(result[0]), int.Parse(result[1]), int.Parse(result[2]), int.Parse(result[3]));
                // Pulls the form back onto its screen's working area: a left or top edge past the
                // far side resets to 0, and a size larger than the area is cut to it.
                var screenArea = Screen.FromControl(oForm).WorkingArea;
                if (oForm.Left > screenArea.Right)
                    oForm.Left = 0;
                if (oForm.Top > screenArea.Bottom)
                    oForm.Top = 0;
                if (oForm.Width > screenArea.Width)
                    oForm.Width = screenArea.Width;
                if (oForm.Height > screenArea.Height)
                    oForm.Height = screenArea.Height;
                retValue = true;
            }
            catch
            {
                // On a parse failure the bounds stay unchanged, but StartPosition remains Manual.
                retValue = false;
            }
            return retValue;
        }

        public static void SetFormSizeDbIni(string strSection, string strKey, Form oForm, ObvaLixIni.IniTypeEnum IniType)
        {
            var formSize = new StringBuilder();
            formSize.Append(oForm.Left);
            formSize.Append('|');
            formSize.Append(oForm.Top);
            formSize.Append('|');
            formSize.Append(oForm.Width);
            formSize.Append('|');
            formSize.Append(oForm.Height);
            // The trailing bar is part of the stored format that GetFormSizeDbIni reads.
            formSize.Append('|');

            Core.oObvaLixIni.WriteStr(strSection, strKey, formSize.ToString(), IniType);
        }

        public static void SetStringCollectionDbIni(string strSection, string strKey, AutoCompleteStringCollection stringCollection, ObvaLixIni.IniTypeEnum IniType)
        {
            var values = new StringBuilder();
            foreach (string value in stringCollection)
            {
                // Values are joined with newlines and no trailing one; an empty collection stores
                // an empty string, which reads back as an empty collection, and a value containing
                // a newline comes back split.
                if (values.Length == 0)
                {
                    values.Append(value);
                }
                else
                {
                    values.Append('\n' + value);
                }
            }
            Core.oObvaLixIni.WriteStr(strSection, strKey, values.ToString(), IniType);
        }

        public static AutoCompleteStringCollection GetStringCollectionDbIni(string strSection, string strKey, ObvaLixIni.IniTypeEnum IniType)
        {
            var retValue = new AutoCompleteStringCollection();
            string strValue = Core.oObvaLixIni.GetStr(strSection, strKey, "", IniType);
            if (string.IsNullOrEmpty(strValue)) return retValue;

            var result = strValue.Split('\n');
            foreach (string value in result)
            {
                retValue.Add(value);
            }
            return retValue;
        }
    }
}

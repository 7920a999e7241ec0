using System;
using Microsoft.Win32;

namespace BelteRel.UserOcxBridge.Interop
{
    /// <summary>
    /// The registry entries that make a registered .NET class an ActiveX control for the host:
    /// HKEY_CLASSES_ROOT\CLSID\{guid} with the keys Control, MiscStatus and Version.
    /// </summary>
    internal static class ComRegistration
    {
        // OLEMISC_RECOMPOSEONRESIZE | OLEMISC_INSIDEOUT | OLEMISC_ACTIVATEWHENVISIBLE | OLEMISC_SETCLIENTSITEFIRST
        private const int MiscStatus = 131457;

        private static string ClassKey(Type t)
        {
            return @"CLSID\" + t.GUID.ToString("B");
        }

        internal static void RegisterControl(Type t)
        {
            using (RegistryKey classKey = Registry.ClassesRoot.CreateSubKey(ClassKey(t)))
            {
                classKey.CreateSubKey("Control").Close();
                using (RegistryKey miscKey = classKey.CreateSubKey("MiscStatus"))
                    miscKey.SetValue("", MiscStatus.ToString());
                using (RegistryKey versionKey = classKey.CreateSubKey("Version"))
                {
                    Version version = t.Assembly.GetName().Version;
                    versionKey.SetValue("", version.Major + "." + version.Minor);
                }
            }
        }

        internal static void UnregisterControl(Type t)
        {
            Registry.ClassesRoot.DeleteSubKeyTree(ClassKey(t), false);
        }
    }
}

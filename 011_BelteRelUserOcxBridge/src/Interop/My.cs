/*
 * Holds one InteropToolbox for the assembly. The static constructor creates it before My is first
 * used, and the readonly field means every caller receives that same instance.
 */
namespace BelteRel.UserOcxBridge.Interop
{
    internal static class My
    {
        private static readonly Microsoft.InteropFormTools.InteropToolbox Toolbox;

        static My()
        {
            My.Toolbox = new Microsoft.InteropFormTools.InteropToolbox();
        }

        public static Microsoft.InteropFormTools.InteropToolbox InteropToolbox
        {
            get
            {
                return My.Toolbox;
            }
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelteRel.UserOcxBridge.Interop
{
    /// <summary>
    /// Helpers of the interop user control: colours as OLE integers, focus and validation of hosted children.
    /// </summary>
    internal static class ActiveXControlHelpers
    {
        internal static int GetOleColorFromColor(Color color)
        {
            return ColorTranslator.ToOle(color);
        }

        internal static Color GetColorFromOleColor(int oleColor)
        {
            return ColorTranslator.FromOle(oleColor);
        }

        /// <summary>
        /// An access key (Alt + letter) of a hosted child lets the host take the focus first; it goes back to the control.
        /// </summary>
        internal static void HandleFocus(UserControl control)
        {
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
                control.Focus();
        }

        /// <summary>
        /// The handler runs when the control or any of its children loses the focus.
        /// </summary>
        internal static void WireUpHandlers(Control control, EventHandler validationHandler)
        {
            if (control == null)
                return;

            control.LostFocus += validationHandler;
            foreach (Control child in control.Controls)
                WireUpHandlers(child, validationHandler);
        }
    }
}

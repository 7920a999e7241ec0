/*
 * Carries a control index and its text; only this assembly can create it, and handlers may replace
 * Text but not ControlIndex.
 */
using System;

namespace BelteRel.UserOcxBridge.EvArgs
{
    [Obsolete("SetText Methode wird nicht unterstützt")]
    public class FFGetSetTextEventArgs : EventArgs
    {
        internal FFGetSetTextEventArgs(int controlIndex, string text = "")
        {
            this.ControlIndex = controlIndex;
            this.Text = text;
        }

        public int ControlIndex { get; private set; }

        public string Text { get; set; }
    }
}

/*
 * Carries a selected index to handlers, which may change it; it defaults to -1 when omitted.
 */
using System;

namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFTabEventArgs : EventArgs
    {
        internal FFTabEventArgs(int selectedItemIndex = -1)
        {
            SelectedIndex = selectedItemIndex;

        }
        public int SelectedIndex { get; set; }
    }
}

/*
 * Carries a new mode, cast straight from a short, so a value such as 7 arrives as an unnamed
 * HModusType.
 */
using BelteRel.UserOcxBridge.Enums;
using System;

namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFHModusEventArgs : EventArgs
    {
        internal FFHModusEventArgs(short newMode)
        {
            this.NewMode = (HModusType)newMode;
        }

        public HModusType NewMode { get; private set; }
    }
}

using System;

using BelteRel.ISR.Common.Enums;

namespace BelteRel.ISR.MainModule.Event.Args
{
    /// <summary>
    /// Carries the view kind before and after a change.
    /// </summary>
    public class ISRViewKindChangedEventArgs : EventArgs
    {
        internal ISRViewKindChangedEventArgs(ISRViewKind oldValue, ISRViewKind newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
        public ISRViewKind OldValue { get; private set; }
        public ISRViewKind NewValue { get; private set; }
    }
}

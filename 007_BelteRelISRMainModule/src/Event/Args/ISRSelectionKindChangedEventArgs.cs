/*
 * Event data for a change of selection kind, carrying the kind before and after the change; only
 * code in the same assembly can create it.
 */
using System;

using BelteRel.ISR.Common.Enums;

namespace BelteRel.ISR.MainModule.Event.Args
{
    public class ISRSelectionKindChangedEventArgs : EventArgs
    {
        internal ISRSelectionKindChangedEventArgs(ISRSelectionKind oldValue, ISRSelectionKind newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
        public ISRSelectionKind OldValue { get; private set; }
        public ISRSelectionKind NewValue { get; private set; }
    }
}

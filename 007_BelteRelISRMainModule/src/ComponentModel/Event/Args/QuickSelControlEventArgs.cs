/*
 * Event data that carries one IQuickSelControl, set once in the constructor and read-only to
 * handlers afterwards.
 */
using System;
using BelteRel.ISR.MainModule.ComponentModel.Interfaces;

namespace BelteRel.ISR.MainModule.ComponentModel.Event.Args {
    public class QuickSelControlEventArgs : EventArgs {
        public QuickSelControlEventArgs(IQuickSelControl quickSelControl) {
            QuickSelControl = quickSelControl;
        }

        public IQuickSelControl QuickSelControl { get; private set; }
    }
}

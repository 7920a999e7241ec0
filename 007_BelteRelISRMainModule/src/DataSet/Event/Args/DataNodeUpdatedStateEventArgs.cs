/*
 * Event data carrying the update state reported for a data node, fixed once at construction.
 */
using System;
using BelteRel.ISR.MainModule.DataSet.Enums;

namespace BelteRel.ISR.MainModule.DataSet.Event.Args
{
    public class DataNodeUpdatedStateEventArgs : EventArgs
    {
        internal DataNodeUpdatedStateEventArgs(DataNodeUpdatedState updatedState)
        {
            UpdatedState = updatedState;
        }

        public DataNodeUpdatedState UpdatedState { get; private set; }
    }
}

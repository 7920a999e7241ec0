/*
 * Event argument classes that each carry one value, set in the constructor and read-only
 * afterwards: a new update state, a new initializer state, or a data range.
 */
using System;
using BelteRel.Common.Enums;
using BelteRel.Common.RangeManagement.Interfaces;

namespace BelteRel.Common.EvArgs
{
    public class FFUpdateStateEventArgs : EventArgs
    {
        public FFUpdateStateEventArgs(FFUpdateState updateState)
        {
            UpdateState = updateState;
        }

        public FFUpdateState UpdateState { get; private set; }
    }

    public class FFInitStateEventArgs : EventArgs
    {
        public FFInitStateEventArgs(FFInitializerState initState)
        {
            InitState = initState;
        }

        public FFInitializerState InitState { get; private set; }
    }

    public class FFDataRangeEventArgs : EventArgs
    {
        public FFDataRangeEventArgs(IDataRange dataRange)
        {
            DataRange = dataRange;
        }

        /// <summary>
        /// Stored as given; the constructor does not check for null.
        /// </summary>
        public IDataRange DataRange { get; private set; }
    }
}

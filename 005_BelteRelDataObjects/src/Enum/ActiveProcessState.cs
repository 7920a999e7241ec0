/*
 * States of an active process; Initialised is zero and the others count upward from it.
 */
using System;

namespace BelteRel.DataObjects.Enum
{
    public enum ActiveProcessState
    {
        Initialised = 0,
        Started,
        Stopped,
        Processed
    }
}

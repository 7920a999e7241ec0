/*
 * Tooltip controls are initialised with the root node and zero or more extra arguments.
 */
using System;

namespace BelteRel.ISR.MainModule.Interfaces
{
    public interface IISRToolTipControl
    {
        void Init(ISRRootNode root, params Object[] prms);
    }
}

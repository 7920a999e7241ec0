/*
 * Contract for one sub-area of the main control. Initialize takes the main control and root node,
 * which are the same types that MainControl and Root return. ReadyForAutoExecute and
 * UpdateSelectionOptions let the area take part in running a selection.
 */
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule.DataSet;
using System;

namespace BelteRel.ISR.MainModule.Interfaces
{
    public interface IISRSubArea
    {
        void Initialize(IISRMainControl mainControl, ISRRootNode root);
        IISRMainControl MainControl { get; }
        ISRRootNode Root { get; }
        ISRAreaControlType AreaType { get; }
        Boolean ReadyForAutoExecute();
        void UpdateSelectionOptions(ISRSelektionOptions options);
        void OnFFActivated();
    }
}

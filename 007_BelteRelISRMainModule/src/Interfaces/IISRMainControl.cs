/*
 * Main control that exposes the ISRRootNode, returns sub-areas by ISRAreaControlType and runs the
 * selection. As an IWin32Window it can own dialogs.
 */
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.DataSet;

namespace BelteRel.ISR.MainModule.Interfaces
{
    public interface IISRMainControl : System.Windows.Forms.IWin32Window
    {
        ISRRootNode Root { get; }
        IISRSubArea GetArea(ISRAreaControlType areaType);
        void ExecuteSelection(bool forceUpdate, bool checkAutoExecuteFlag);
    }
}

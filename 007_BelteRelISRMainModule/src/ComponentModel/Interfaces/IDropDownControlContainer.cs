/*
 * Exposes a DevExpress drop-down control together with a DevExpress menu manager.
 */
using DevExpress.Utils.Menu;

namespace BelteRel.ISR.MainModule.ComponentModel.Interfaces
{
    public interface IDropDownControlContainer
    {
        IDXDropDownControl DropDownControl { get; }
        IDXMenuManager DropDownMenuManager { get; }
    }
}

/*
 * Declares Click and DblClick with fixed dispatch IDs 1 and 2, so COM clients bind these events by
 * those numbers.
 */
using System.Runtime.InteropServices;


namespace BelteRel.UserOcxBridge.Interfaces
{
    public interface IInteropUserControlEvents
    {
        [DispId(1)]
        void Click();

        [DispId(2)]
        void DblClick();

    }
}

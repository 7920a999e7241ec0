/*
 * A tab selection index as a short, implemented over delegates by FFTabAdapter.
 */
namespace BelteRel.UserOcxBridge.Interfaces
{
    public interface IFFTabAdapter
    {
        short SelectedItem { get; set; }
    }
}

/*
 * One text value picked by a fixed index, implemented by FFTextAdapter.
 */
namespace BelteRel.UserOcxBridge.Interfaces
{
    public interface IFFTextAdapter
    {
        int Index { get; }
        string Text { get; set; }
    }
}

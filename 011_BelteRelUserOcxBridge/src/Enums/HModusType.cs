/*
 * Names the modes that FFHModusEventArgs casts from a short.
 */
namespace BelteRel.UserOcxBridge.Enums
{
    public enum HModusType
    {
        Normal = 0,
        Neu = 1,
        Edit = 2,
        Refresh = 3,
        Search = 4
    }
}

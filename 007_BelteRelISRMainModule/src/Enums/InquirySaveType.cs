/*
 * Ways to save an inquiry; None is first and so the default.
 */
namespace BelteRel.ISR.MainModule.Enums
{
    public enum InquirySaveType
    {
        None,
        Auto,
        OverrideCurrent,
        AsNew,
        WithNewContact
    }
}

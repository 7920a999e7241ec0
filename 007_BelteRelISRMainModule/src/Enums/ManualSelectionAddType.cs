/*
 * Outcomes for adding a manual selection; Cancel is the default value.
 */
namespace BelteRel.ISR.MainModule.Enums
{
    public enum ManualSelectionAddType
    {
        Cancel,
        Add,
        Replace
    }
}

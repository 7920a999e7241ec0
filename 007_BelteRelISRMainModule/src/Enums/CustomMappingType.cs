/*
 * Kinds of custom mapping; None is first and so the default value.
 */
namespace BelteRel.ISR.MainModule.Enums
{
    public enum CustomMappingType
    {
        None,
        ACTIVITYTYPE,
        FIELDTYPE,
        CHARACTERISTIC
    }
}

/*
 * Change states a data node can be marked with; New is the default.
 */
namespace BelteRel.ISR.MainModule.DataSet.Enums
{
    public enum DataNodeUpdatedState
    {
        New,
        Updated,
        Deleted
    }
}

/*
 * Non-generic base for objects that expose a DSDataNode they refer to.
 */
namespace BelteRel.ISR.MainModule.DataSet.Interfaces
{
    public interface IDSDataNodeRef
    {
        DSDataNode DataNode { get; }
    }
}

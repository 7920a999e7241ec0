/*
 * Generic IDSDataNodeRef whose DataNode is typed as T, which derives from DSDataNode.
 */
using BelteRel.ISR.MainModule.DataSet.Interfaces;

namespace BelteRel.ISR.MainModule.DataSet.Generic
{
    public interface IDSDataNodeRef<T> : IDSDataNodeRef
        where T : DSDataNode
    {
        T DataNode { get; }
    }
}

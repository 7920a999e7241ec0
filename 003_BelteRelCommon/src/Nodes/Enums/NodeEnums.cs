using System;

namespace BelteRel.Common.Nodes.Enums
{
    /// <summary>
    /// IsEqual: exactly the type; IsAssignable: the type, its subclasses and implementers.
    /// </summary>
    public enum MatchOptionsType { IsEqual, IsAssignable }

    [Flags]
    public enum NodeStateType { None = 0, Root = 1 }

    public static class NodeStateTypeExtensions
    {
        public static bool IsSet(this NodeStateType state, NodeStateType flag)
        {
            return (state & flag) == flag;
        }
    }

    public enum LinkStateType { None }

    /// <summary>
    /// The live data of a node and its one backup slot.
    /// </summary>
    public enum FFNodeVersionState { CurrentVersion, Snapshot1 }

    public enum InnerDataKind { Undefined }
}

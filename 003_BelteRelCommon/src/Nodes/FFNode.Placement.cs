using System;
using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.Nodes.Interfaces;

namespace BelteRel.Common.Nodes
{
    public abstract partial class FFNode
    {
        /// <summary>
        /// Nodes order by their NodeID.
        /// </summary>
        public int CompareTo(INode other)
        {
            return other == null ? 1 : NodeID.CompareTo(other.NodeID);
        }

        /// <summary>
        /// Takes the node out of its parent's children.
        /// </summary>
        public void Remove()
        {
            DataManager.RemoveChild(ParentNodeID, NodeID);
        }

        void INode.SetParent(INode parent)
        {
            DataManager.SetParentId(NodeID, parent.NodeID);
        }

        void INode.SetLinkState(LinkStateType state)
        {
            DataManager.SetLinkState(NodeID, state);
        }
    }
}

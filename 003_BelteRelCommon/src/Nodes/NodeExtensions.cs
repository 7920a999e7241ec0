using System;
using BelteRel.Common.Nodes.Interfaces;

namespace BelteRel.Common.Nodes
{
    public static class NodeExtensions
    {
        /// <summary>
        /// The node registered under this id, or null.
        /// </summary>
        public static T GetNode<T>(this Guid nodeId) where T : INode
        {
            return FFNode.GetNode<T>(nodeId);
        }
    }
}

/*
 * Builds the registry entry for one node class as an RgsNode.
 */
using System;

namespace BelteRel.Common.Nodes.Reflection
{
    public static partial class NodesRegistry
    {
        private static RgsNode createNodeClassRegistryInfo(Type nodeType)
        {
            return new RgsNode(nodeType);
        }
    }
}

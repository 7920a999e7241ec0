/*
 * Registry entry for a node type; its constructor stores nothing.
 */
using System;

namespace BelteRel.Common.Nodes.Reflection
{
    public class RgsNode
    {
        internal RgsNode(Type nodeType)
        {
        }
    }
}

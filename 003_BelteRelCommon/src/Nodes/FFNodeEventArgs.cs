using System;
using BelteRel.Common.Nodes.Interfaces;

namespace BelteRel.Common.Nodes
{
    /// <summary>
    /// EventArgumente für clientseitige nodebezogene Ereignisse
    /// </summary>
    public class FFNodeEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the node that the event refers to.
        /// </summary>
        public FFNodeEventArgs(INode node)
        {
            Node = node;
        }

        public INode Node { get; private set; }
    }
}

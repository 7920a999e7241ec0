using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.Common.Nodes.Enums;

namespace BelteRel.Common.Nodes
{
	/// <summary>
	/// FFRoot ist die Wurzel des von Nodes aufgespannten pseudogerichteten Graphs.
	/// </summary>
	public class FFRoot : FFNode
    {
        /// <summary>
        /// Root of the node graph; it adds nothing to FFNode.
        /// </summary>
        public FFRoot() : base()
        {
        }
    }
}

/*
 * Links a registered RgsNode to one reflected property; an internal constructor fixes both.
 */
using System.Reflection;

namespace BelteRel.Common.Nodes.Reflection
{
    public class RgsMember
    {
        internal RgsMember(RgsNode node, PropertyInfo propInfo)
        {
            Node = node;
            PropInfo = propInfo;

        }
        public RgsNode Node { get; private set; }
        public PropertyInfo PropInfo { get; private set; }
        public int DataIndex { get; private set; }
    }
}

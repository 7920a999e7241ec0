/*
 * Keeps geo nodes in a flat list, linked to each other by parent ids, and answers hierarchy
 * queries on that list. GetParentsAndChilds walks up the ParentId chain using linear lookups. It
 * then calls recursiveAddChilds to descend depth-first, matching children by ParentId. A separate
 * reset clears each node's FilterHit flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode
{
    internal class GpcGeoList : List<GpcGeoNode>
    {
        /// <summary>
        /// Returned as-is by GeoNodesDict, so callers share and change this same dictionary
        /// instance.
        /// </summary>
        private Dictionary<string, Guid> _nodesDict = new Dictionary<string, Guid>();

        public GpcGeoList(string rootCaption)
        {
            // The root is created with a reference to this list, and GeoRoot is assigned only
            // here.
            GeoRoot = new GpcGeoNode(this, rootCaption);
        }

        public Dictionary<string, Guid> GeoNodesDict
        {
            get { return _nodesDict; }
        }

        public GpcGeoNode GeoRoot
        {
            get;
            private set;
        }

        private void recursiveAddChilds(GpcGeoNode parent, List<GpcGeoNode> results, string extFilter)
        {
            // The IndexOf check keeps each node only once, because GetParentsAndChilds may already
            // have added the start node.
            if (results.IndexOf(parent) == -1)
                results.Add(parent);

            GpcGeoNode[] childs = null;
            if (string.IsNullOrEmpty(extFilter) || (parent.Caption ?? "").ToLower().Contains(extFilter.ToLower()))
                childs = this.AsParallel().Where(s => s.ParentId == parent.Id).Select(a => a).ToArray();
            else
                childs = this.AsParallel().Where(s => s.ParentId == parent.Id).Select(a => a).ToArray();
            
            if (childs != null)
            {
                foreach (GpcGeoNode node in childs)
                {
                    // The root has no parent id either, so it is among its own children.
                    if (node == parent) continue;
                    if (results.IndexOf(node) == -1)
                        results.Add(node);
                    // Recursing into each child before moving on gives depth-first order, so a
                    // child's whole subtree comes before its next sibling.
                    recursiveAddChilds(node, results, extFilter);
                }
            }
        }

        /// <summary>
        /// Result order: the node (unless includeNode is false), then its ancestors from nearest
        /// parent upward, then descendants depth-first.
        /// </summary>
        public GpcGeoNode[] GetParentsAndChilds(GpcGeoNode node, bool includeNode = true, string extFilter = "")
        {
            List<GpcGeoNode> results = new List<GpcGeoNode>();
            if (includeNode) results.Add(node);

            GpcGeoNode runNode = node;
            while (runNode != null)
            {
                // A Guid.Empty ParentId marks the top of the chain. For example, C→B→A, where A
                // has an empty ParentId, yields [C, B, A].
                if (runNode.ParentId == Guid.Empty) break;

                // A parent id with no matching node also ends the loop, because runNode becomes
                // null.
                runNode = this.FirstOrDefault(a => a.Id == runNode.ParentId);
                if (runNode != null)
                {
                    results.Add(runNode);
                }
            }

            // add childs
            recursiveAddChilds(node, results, extFilter);
            // When includeNode is false, recursiveAddChilds still appended the node after its
            // ancestors, so it is removed here.
            if (!includeNode) results.Remove(node);

            return results.ToArray();
        }

        public void ResetFilterHitStates()
        {
            foreach (GpcGeoNode node in this)
                node.FilterHit = false;
        }

    }
}

/*
 * Execute creates the selection engine on first use with the root's connection callbacks and
 * clears the children. It turns each engine result into an ISRSelectionNode carrying one
 * ISRSelectionDetailNode per rating detail. The child add and remove hooks keep the binding list
 * and both counts in step with the tree, so every path that adds or removes children updates the
 * views. This covers Execute and the manual merge alike. SelectionEngineInWork is true for the
 * duration of a run.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BelteRel.Common.Messaging;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.ISR.Engine;

namespace BelteRel.ISR.MainModule.Selection
{
    /// <summary>
    /// The hits of the last selection run as ISRSelectionNode children, with the counts and the
    /// binding list the result views show. The engine is kept, so a run without FullRefresh
    /// rates the records it read before.
    /// </summary>
    public class ISRSelectionList : ISRBaseNode
    {
        /// <summary>
        /// This mirrors the children and is changed only by OnAfterChildAdd and
        /// OnAfterChildRemoved.
        /// </summary>
        private readonly BindingList<ISRSelectionNode> _selektionNodes = new BindingList<ISRSelectionNode>();
        /// <summary>
        /// The engine is created on the first Execute and reused for every later run, so its
        /// LogMessage handler is attached only once.
        /// </summary>
        private ISRSelectionEngine _engine;

        /// <summary>
        /// Replaces the children with the engine's results for these options. Hits rated from
        /// KurzAb on are preset with the short exposé, from LangAb on with the long one.
        /// </summary>
        public void Execute(ISRSelektionOptions options)
        {
            var root = Root();
            if (_engine == null)
            {
                // The root's AllocateConnection and ReleaseConnection are handed over as
                // callbacks, and the root itself is the third argument.
                _engine = new ISRSelectionEngine(root.AllocateConnection, root.ReleaseConnection, root);
                // Engine messages go through this node's Log, which forwards to the root.
                _engine.LogMessage += (sender, e) => Log(e.LogMessage);
            }

            // The flag is set before the update bracket and reset in finally, so it returns to
            // false even if the engine throws.
            SelectionEngineInWork = true;
            BeginUpdate();
            try
            {
                // Each removal fires OnAfterChildRemoved, which empties the binding list and
                // zeroes the counts before the new hits arrive.
                DeleteChilds();
                foreach (var result in _engine.Execute(options))
                {
                    var node = new ISRSelectionNode();
                    node.InquiryDSN = result.InquiryDSN;
                    node.EstateDSN = result.EstateDSN;
                    node.AddressDSN = result.AddressDSN;
                    node.TotalRating = result.SelectionRating;
                    node.RatingDescription = result.RatingDescription;
                    node.Document = root.DocumentList.GetByDocumentType(documentType(result.SelectionRating, options));
                    // AddChild triggers OnAfterChildAdd, which appends the node to the binding
                    // list and recounts.
                    AddChild(node);

                    foreach (var detail in result.Details)
                    {
                        var detailNode = new ISRSelectionDetailNode();
                        detailNode.InquiryDetDSN = detail.InquiryDetDSN;
                        detailNode.EstateDetDSN = detail.EstateDetDSN;
                        detailNode.FieldTypeDSN = detail.FieldTypeDSN;
                        detailNode.InqDetFieldTypeOpDSN = detail.InquiryDetFieldTypeOpDSN;
                        detailNode.EstDetFieldTypeOpDSN = detail.EstateDetFieldTypeOpDSN;
                        detailNode.DetailIntregatedIntoRating = detail.IntegratedIntoTotalResult;
                        detailNode.RunningRatingValue = detail.RunningRating;
                        detailNode.PartialRatingValue = detail.PartialRating;
                        detailNode.BestPartialRating = detail.BestPartialRating;
                        // Details are children of the hit node, not of this list, so they never
                        // reach the binding list or the counts.
                        node.AddChild(detailNode);
                    }
                }
            }
            finally
            {
                EndUpdate();
                SelectionEngineInWork = false;
            }
            // This is logged after the bracket closes, using the count the add hooks left.
            Log(FFLogMsgType.Debug, "ISRSelectionList.Execute: {0} Treffer", SelectionNodesCount);
        }

        /// <summary>
        /// LangAb is checked first, so it wins when both thresholds are met, and a threshold of 0
        /// or less is off. Example: with LangAb 80 and KurzAb 60, rating 85 gives LangExpose, 70
        /// gives KurzExpose and 50 gives Nothing. With LangAb 0, rating 85 gives KurzExpose.
        /// </summary>
        private static ISRDocumentType documentType(int rating, ISRSelektionOptions options)
        {
            if (options.LangAb > 0 && rating >= options.LangAb) return ISRDocumentType.LangExpose;
            if (options.KurzAb > 0 && rating >= options.KurzAb) return ISRDocumentType.KurzExpose;
            return ISRDocumentType.Nothing;
        }

        protected override void OnAfterChildAdd(INode child)
        {
            base.OnAfterChildAdd(child);
            // Every child of this list must be an ISRSelectionNode, or this cast throws.
            _selektionNodes.Add((ISRSelectionNode)child);
            // ChildsCount is read after the add, so it already includes the new child.
            SelectionNodesCount = ChildsCount;
            UpdateDoOfferCount();
        }

        protected override void OnAfterChildRemoved(INode child)
        {
            base.OnAfterChildRemoved(child);
            // Remove drops the same node instance that OnAfterChildAdd appended.
            _selektionNodes.Remove((ISRSelectionNode)child);
            SelectionNodesCount = ChildsCount;
            UpdateDoOfferCount();
        }

        internal void UpdateDoOfferCount()
        {
            // This counts the hits flagged DoOffer in the binding list. It is internal so it can
            // be called after a node's DoOffer changes, which neither hook here catches.
            SelectionDoOfferCount = _selektionNodes.Count(a => a.DoOffer);
        }

        /// <summary>
        /// The children in tree order, the list the result views bind to.
        /// </summary>
        public BindingList<ISRSelectionNode> SelektionNodes
        {
            get { return _selektionNodes; }
        }

        public int SelectionNodesCount
        {
            get { return GetValue(() => SelectionNodesCount); }
            // Set only by the add and remove hooks.
            private set { SetValue(() => SelectionNodesCount, value); }
        }

        public int SelectionDoOfferCount
        {
            get { return GetValue(() => SelectionDoOfferCount); }
            private set { SetValue(() => SelectionDoOfferCount, value); }
        }

        public bool SelectionEngineInWork
        {
            get { return GetValue(() => SelectionEngineInWork); }
            // Set only by Execute, around the engine run.
            private set { SetValue(() => SelectionEngineInWork, value); }
        }

        public string HfcFindTitleSingle
        {
            get { return GetValue(() => HfcFindTitleSingle); }
            set { SetValue(() => HfcFindTitleSingle, value); }
        }

        public string HfcFindTitleMulti
        {
            get { return GetValue(() => HfcFindTitleMulti); }
            set { SetValue(() => HfcFindTitleMulti, value); }
        }

        public string HfcOfferTitle
        {
            get { return GetValue(() => HfcOfferTitle); }
            set { SetValue(() => HfcOfferTitle, value); }
        }

        public new ISRSelectionNode[] Childs()
        {
            // Reads the typed children from the data manager by NodeID, hiding the base Childs.
            return DataManager.GetChilds<ISRSelectionNode>(NodeID);
        }
    }
}

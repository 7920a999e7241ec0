/*
 * Holds one node's stored state as settable properties: its type, its id, its owner and parent
 * ids, and its node and link states. It also holds the child and link id arrays, inner data, an
 * open edit count, the initializer state and the focus flag. It keeps the delegates behind each
 * node event. CreateBackup produces a separate INodeData, and RestoreFrom takes state back from
 * such a backup.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

using BelteRel.Common.Nodes.DataManager;
using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Enums;


namespace BelteRel.Common.Nodes.Interfaces
{
    public interface INodeData
    {
        Type NodeType { get; set; }

        Guid NodeId { get; set; }

        NodeStateType NodeState { get; set; }

        Guid OwnerId { get; set; }

        Guid ParentId { get; set; }

        LinkStateType LinkState { get; set; }

        int InnerDataCount { get; set; }

        InnerNodeData[] InnerData { get; set; }

        /// <summary>
        /// The child list has its own settable count beside the array, so code that changes
        /// ChildIds must keep ChildIdsCount in step itself.
        /// </summary>
        Guid[] ChildIds { get; set; }
        int ChildIdsCount { get; set; }

        Guid[] LinkIds { get; set; }

        int OpenBeginEdits { get; set; }

        FFInitializerState InitializerState { get; set; }

        bool Focused { get; set; }

        /// <summary>
        /// Handlers are kept as delegate properties rather than events, so the data object, not the
        /// node, holds each subscriber list.
        /// </summary>
        EventHandler<FFUpdateStateEventArgs> UpdateStateChangedHandler { get; set; }
        PropertyChangedEventHandler PropertyChangedHandler { get; set; }
        EventHandler<FFInitStateEventArgs> InitStateChangedHandler { get; set; }
        EventHandler<EventArgs> InitializedHandler { get; set; }

        
        EventHandler<FFNodeEventArgs> FocusedChildChangedHandler { get; set; }
        EventHandler<FFNodeEventArgs> ChildNodeAddedHandler { get; set; }
        EventHandler<FFNodeEventArgs> ChildNodeRemovedHandler { get; set; }

        INodeData CreateBackup();

        void RestoreFrom(INodeData backupData);
    }
}

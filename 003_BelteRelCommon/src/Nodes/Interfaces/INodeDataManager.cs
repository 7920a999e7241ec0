/*
 * Maps node Guids to their INodeData and INode objects and offers most INode operations again with
 * an explicit node id. These cover navigation, child and link id bookkeeping, ownership and
 * linking, type searches, property access, backups and event wiring. Most queries come in pairs,
 * one returning a Guid and one returning the INode for it. Generic variants return a requested
 * INode subtype. Nodes and data are fetched per FFNodeVersionState, which defaults to
 * CurrentVersion, and DeleteBackup takes the same version type.
 */
using System;
using System.Linq.Expressions;

using BelteRel.Common.Interfaces;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes.Enums;

namespace BelteRel.Common.Nodes.Interfaces
{
    public interface INodeDataManager: IFFInitializer
    {
        void Initialize();

        /// <summary>
        /// Each navigation step has an Id form and a node form, so a caller can walk the tree by
        /// Guid without resolving every node on the way.
        /// </summary>
        Guid GetRootId(Guid nodeId);
        INode GetRoot(Guid nodeId);

        Guid GetParentId(Guid nodeId);
        INode GetParent(Guid nodeId);

        Guid GetFirstChildId(Guid nodeId);
        INode GetFirstChild(Guid nodeId);

        INode GetLastChild(Guid nodeId);
        Guid GetLastChildId(Guid nodeId);

        INode GetPrevSibling(Guid nodeId);
        Guid GetPrevSiblingId(Guid nodeId);

        INode GetNextSibling(Guid nodeId);
        Guid GetNextSiblingId(Guid nodeId);

        Guid[] GetChildIds(Guid nodeId);
        INode[] GetChilds(Guid nodeId);
        /// <summary>
        /// The Type overload and the generic overload both narrow the result to children of one
        /// node type.
        /// </summary>
        INode[] GetChilds(Guid nodeId, Type childType);
        T[] GetChilds<T>(Guid nodeId) where T : INode;
        void SetChildIds(Guid nodeId, Guid[] childIds);
        int GetChildIdsCount(Guid nodeId);

        int GetLevel(Guid nodeId);

        INode GetFocusedChild(Guid nodeId);
        T GetFocusedChild<T>(Guid nodeId) where T : INode;
        

        /// <summary>
        /// These setters take the node being changed first and the related id second, unlike
        /// AddChild and RemoveChild, which return or act through the parent's id.
        /// </summary>
        void SetParentId(Guid curId, Guid parentId);
        void SetOwnerId(Guid curId, Guid ownerId);
        void AddChildId(Guid curId, Guid childId);
        void RemoveChildId(Guid curId, Guid childId);

        void AddLinkId(Guid curId, Guid linkId);
        void RemoveLinkId(Guid curId, Guid linkId);

        void ChangeNodeId(Guid curId, Guid newId);

        Guid GetBaseNodeId(Guid nodeId);
        INode GetBaseNode(Guid nodeId);
        Guid GetOwnerId(Guid nodeId);
        INode GetOwner(Guid nodeId);
        INode CreateLink(Guid nodeId, Guid ownerId, Guid parentId, bool autoAddChilds);
        void LinkNodeTo(Guid nodeId, Guid ownerId, bool autoAddChilds);

        NodeStateType GetNodeState(Guid nodeId);
        void SetNodeState(Guid nodeId, NodeStateType value);

        LinkStateType GetLinkState(Guid nodeId);
        void SetLinkState(Guid nodeId, LinkStateType value);

        object GetValue(Guid nodeId, string propertyName);
        TResult GetValue<TResult>(Guid nodeId, Expression<Func<TResult>> propertySelector);
        bool SetValue(Guid nodeId, string propertyName, object value, bool compareValue);
        bool SetValue<T>(Guid nodeId, Expression<Func<T>> propertySelector, object value, bool compareValue);

        void SetInitState(Guid nodeId, FFInitializerState newState);
        FFInitializerState GetInitState(Guid nodeId);
        


        /// <summary>
        /// Every Find member takes the starting id and a target Type; FindFirst and FindNext add a
        /// recursive flag, and FindParent and FindOwner do not.
        /// </summary>
        Guid FindFirstId(Guid id, Type targetType, bool recursive, MatchOptionsType matchOptions);
        INode FindFirst(Guid id, Type targetType, bool recursive, MatchOptionsType matchOptions);

        Guid FindNextId(Guid id, Type targetType, bool recursive, MatchOptionsType matchOptions);
        INode FindNext(Guid id, Type targetType, bool recursive, MatchOptionsType matchOptions);

        Guid FindParentId(Guid id, Type parentType, MatchOptionsType matchOptions);
        INode FindParent(Guid id, Type parentType, MatchOptionsType matchOptions);

        Guid FindOwnerId(Guid id, Type ownerType, MatchOptionsType matchOptions);
        INode FindOwner(Guid id, Type ownerType, MatchOptionsType matchOptions);

        /// <summary>
        /// CreateBackup and RestoreFromBackup take only the node id, while DeleteBackup also names
        /// the FFNodeVersionState to remove.
        /// </summary>
        void CreateBackup(Guid nodeId);
        void RestoreFromBackup(Guid nodeId);
        void DeleteBackup(Guid nodeId, FFNodeVersionState version);

        int AddChild(Guid nodeId, Guid childId);
        void RemoveChild(Guid nodeId, Guid childId);
        void DeleteChilds(Guid nodeId);
        void Delete(Guid nodeId);

        /// <summary>
        /// The version parameter defaults to FFNodeVersionState.CurrentVersion, so plain calls
        /// return the current node and other versions must be asked for explicitly.
        /// </summary>
        INode GetNode(Guid nodeId, FFNodeVersionState version = FFNodeVersionState.CurrentVersion);
        T GetNode<T>(Guid nodeId, FFNodeVersionState version = FFNodeVersionState.CurrentVersion) where T : INode;
        INode[] GetNodes(Guid[] nodeIds, Type nodeType, FFNodeVersionState version = FFNodeVersionState.CurrentVersion);
        T[] GetNodes<T>(Guid[] nodeIds, FFNodeVersionState version = FFNodeVersionState.CurrentVersion) where T : INode;

        INodeData GetData(Guid nodeId, FFNodeVersionState version = FFNodeVersionState.CurrentVersion);

        Guid GenerateID();
        void Add(INode node);

        /// <summary>
        /// GetPropertyName turns a selector such as () =&gt; Width into a name string of the kind
        /// the string overloads of GetValue, SetValue and NotifyPropertyChanged take.
        /// </summary>
        string GetPropertyName<T>(Expression<Func<T>> propertySelector) ;
        /// <summary>
        /// ValueIsEqual answers, for one node and property name, the same question the compareValue
        /// flag of SetValue asks before writing.
        /// </summary>
        bool ValueIsEqual(Guid nodeId, string propertyName, object value);


        
        /// <summary>
        /// Each node event has an Add and Remove pair keyed by the node's Guid, matching the
        /// handler delegate properties stored on INodeData.
        /// </summary>
        void AddUpdateChangedHandler(Guid nodeId, EventHandler<FFUpdateStateEventArgs> handler);
        void RemoveUpdateChangedHandler(Guid nodeId, EventHandler<FFUpdateStateEventArgs> handler);

        int GetOpenUpdatesCount(Guid nodeId);
        FFUpdateState GetCurrentUpdateState(Guid nodeId);
        /// <summary>
        /// BeginUpdate and EndUpdate act per node, and GetOpenUpdatesCount reports how many updates
        /// are open for that node.
        /// </summary>
        void BeginUpdate(Guid nodeId);
        void EndUpdate(Guid nodeId);
        void SetFocus(Guid nodeId);
        void AddPropertyChangedHandler(Guid nodeId, System.ComponentModel.PropertyChangedEventHandler handler);
        void RemovePropertyChangedHandler(Guid nodeId, System.ComponentModel.PropertyChangedEventHandler handler);

        
        void NotifyPropertyChanged<T>(Guid nodeId, Expression<Func<T>> propertySelector);
        void NotifyPropertyChanged(Guid nodeId, string propertyName);

        void AddInitStateChangedHandler(Guid nodeId, EventHandler<FFInitStateEventArgs> handler);
        void RemoveInitStateChangedHandler(Guid nodeId, EventHandler<FFInitStateEventArgs> handler);

        void AddInitializedHandler(Guid nodeId, EventHandler<EventArgs> handler);
        void RemoveInitializedHandler(Guid nodeId, EventHandler<EventArgs> handler);

        /// <summary>
        /// These Notify calls take the parent's id and the affected child's id, which the
        /// FFNodeEventArgs events on INode then report.
        /// </summary>
        void NotifyChildNodeAdded(Guid nodeId, Guid childId);
        void NotifyChildNodeRemoved(Guid nodeId, Guid childId);
        void AddChildNodeAddedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler);
        void RemoveChildNodeAddedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler);
        void AddChildNodeRemovedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler);
        void RemoveChildNodeRemovedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler);
        
        void NotifyFocusedChildChanged(Guid nodeId, Guid childId);
        void AddFocusedChildChangedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler);
        void RemoveFocusedChildChangedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler);

    }
}

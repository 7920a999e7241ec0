/*
 * FFNode is a tree node whose state lives outside the object. Hierarchy queries, searches,
 * property values, init and update state, and most event subscriptions are forwarded to an
 * INodeDataManager from NodesRegistry, keyed by the node's NodeID Guid. The instance itself holds
 * only its Id, a cached manager reference, the four batch events, the IsDeleted flag and Selected.
 * Construction runs INode.Initialize, which picks an Id, registers the node with the manager and
 * moves its init state through InProgress to Initialized. CreateNode may then rekey the node
 * through SetNodeID, and equality and hashing follow NodeID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using BelteRel.Common.Enums;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Interfaces;
using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.Common.Nodes.Reflection;

namespace BelteRel.Common.Nodes
{
    #region FFNode

    public abstract partial class FFNode : INode, IComparable<INode>, IFFInitializer, INotifyPropertyChanged, IFFUpdateController, IEquatable<INode>
    {
        #region Static

        /// <summary>
        /// Raised in the constructor and lowered in the finalizer, so it counts instances built and
        /// not yet finalized, not the nodes the manager holds.
        /// </summary>
        public static int NodesCount { get; private set; } = 0;

        /// <summary>
        /// Activator.CreateInstance runs the parameterless constructor, which already registers the
        /// node under a freshly generated Id. A non-empty nodeId then replaces that Id. nodeType
        /// needs a public parameterless constructor and must implement INode, or the call or the
        /// cast throws.
        /// </summary>
        public static BelteRel.Common.Nodes.Interfaces.INode CreateNode(Type nodeType, Guid nodeId)
        {
            var node = (INode)Activator.CreateInstance(nodeType);

            // Hole DataManager:
            var dataManager = NodesRegistry.GetDataManager();

            // Wenn eine Id übergeben wird setze diese:
            if (nodeId != Guid.Empty)
            {
                // Passing Guid.Empty skips this step, so the generated Id stays; SetNodeID also
                // ignores an Id equal to the current one.
                node.SetNodeID(nodeId);
            }

            // Liefer das Ergebnis:
            return node;
        }


        public static T CreateNode<T>(Guid nodeId) where T : BelteRel.Common.Nodes.Interfaces.INode
        {
            // The result is typed INode, so it is cast through object to the type argument T.
            return (T)((object)CreateNode(typeof(T), nodeId));
        }

        //
        //    GetNode
        //
        public static BelteRel.Common.Nodes.Interfaces.INode GetNode(Guid nodeId)
        {
            // Always reads the current version of the node; which instance comes back for a given
            // Id is decided by the manager.
            return NodesRegistry.GetDataManager().GetNode(nodeId, FFNodeVersionState.CurrentVersion);
        }

        public static T GetNode<T>(Guid nodeId) where T : BelteRel.Common.Nodes.Interfaces.INode
        {
            return NodesRegistry.GetDataManager().GetNode<T>(nodeId, FFNodeVersionState.CurrentVersion);
        }

        public static BelteRel.Common.Nodes.Interfaces.INode GetSnapshot(Guid nodeId)
        {
            throw (new Exception());
        }

        #endregion

        #region Verwaltung

        /// <summary>
        /// Forwards only nodeId to the manager's CreateBackup.
        /// </summary>
        public static void CreateSnapshot(Guid nodeId, FFNodeVersionState targetVersion, bool doOverwrite)
        {
            var dataManager = NodesRegistry.GetDataManager();
            dataManager.CreateBackup(nodeId);
        }

        private void DeleteSnapshot(Guid nodeId, FFNodeVersionState targetVersion)
        {
            var dataManager = NodesRegistry.GetDataManager();
            // Unlike the backup call above, the delete passes the target version on to the
            // manager.
            dataManager.DeleteBackup(nodeId, targetVersion);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Key for every DataManager call in this class; it is written only by Initialize and
        /// SetNodeID, and SetNodeID also tells the manager about the change.
        /// </summary>
        public Guid NodeID { get; private set; }

        /// <summary>
        /// Gibt die Node-Id des Vaterknotens dieses Knotens zurück.
        /// </summary>
        public Guid ParentNodeID
        {
            get
            {
                // Not cached: each read asks the manager, so it reflects moves made through any
                // other reference to this Id.
                return DataManager.GetParentId(NodeID);
            }

        }

        /// <summary>
        /// Gibt die Anzahl der zu diesem Knoten gehörenden Kindknoten zurück.
        /// </summary>
        public int ChildsCount
        {
            get
            {
                // The count comes from the manager's child-Id list for this node at the moment of
                // the read.
                return DataManager.GetChildIdsCount(NodeID);
            }

            private set
            {
                // The property name is resolved from the lambda, and the value is stored through
                // the manager with value comparison on.
                SetValue(() => ChildsCount, value);
            }
        }

        /// <summary>
        /// Delegates to the virtual GetNodeState, which answers None unless a subclass overrides
        /// it.
        /// </summary>
        public NodeStateType NodeState { get { return GetNodeState(); } }

        public LinkStateType LinkState
        {
            get
            {
                // Reads the current-version data record from the manager on every access; nothing
                // is cached here.
                return DataManager.GetData(NodeID, FFNodeVersionState.CurrentVersion).LinkState;
            }
        }

        public int Level
        {
            get
            {
                return DataManager.GetLevel(NodeID);
            }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate only pass the Id on; the manager keeps the open count exposed
        /// by OpenUpdatesCount and the state exposed by CurrentUpdateState.
        /// </summary>
        public virtual void BeginUpdate()
        {
            DataManager.BeginUpdate(NodeID);
        }
        public virtual void EndUpdate()
        {
            DataManager.EndUpdate(NodeID);
        }

        public int OpenUpdatesCount
        {
            get
            {
                // OpenBeginEdits from the current-version record; it is read-only here and changed
                // only through the manager.
                return DataManager.GetData(NodeID, FFNodeVersionState.CurrentVersion).OpenBeginEdits;
            }

        }

        public FFUpdateState CurrentUpdateState
        {
            get
            {
                return DataManager.GetCurrentUpdateState(NodeID);
            }

        }

        #endregion

        #region INode

        #region Hierarchie

        /// <summary>
        /// Each navigation method passes NodeID to the manager and returns its answer. The explicit
        /// INode versions further down make the same calls themselves, so a change here must be
        /// repeated there.
        /// </summary>
        public INode Root()
        {
            return DataManager.GetRoot(NodeID);
        }

        /// <summary>
        /// Overriding Parent does not change what callers through INode get, because INode.Parent
        /// calls the manager directly rather than this method.
        /// </summary>
        public virtual INode Parent()
        {
            // Liefere den Vaterknoten
            return DataManager.GetParent(NodeID);
        }

        public INode FirstChild()
        {
            return DataManager.GetFirstChild(NodeID);
        }

        public INode LastChild()
        {
            return DataManager.GetLastChild(NodeID);
        }

        public INode NextSibling()
        {
            return DataManager.GetNextSibling(NodeID);
        }

        public INode PrevSibling()
        {
            return DataManager.GetPrevSibling(NodeID);
        }

        public INode[] Childs()
        {
            return DataManager.GetChilds(NodeID);
        }

        #endregion

        #region Verhältnis zu anderen Nodes

        public INode BaseNode()
        {
            return DataManager.GetBaseNode(NodeID);
        }

        public INode Owner()
        {
            return DataManager.GetOwner(NodeID);
        }

        # endregion

        #region Suchen

        /// <summary>
        /// Forwards type, recursion flag and match options unchanged; the default option is
        /// IsEqual.
        /// </summary>
        public INode FindFirst(Type targetType, bool recursive = false, BelteRel.Common.Nodes.Enums.MatchOptionsType options = BelteRel.Common.Nodes.Enums.MatchOptionsType.IsEqual)
        {
            return DataManager.FindFirst(NodeID, targetType, recursive, options);
        }

        public INode FindNext(Type targetType = null, bool recursive = false, BelteRel.Common.Nodes.Enums.MatchOptionsType options = BelteRel.Common.Nodes.Enums.MatchOptionsType.IsEqual)
        {
            // A null targetType falls back to this node's runtime type. For example, FindNext() on
            // an instance of a subclass X searches for the next X.
            return DataManager.FindNext(NodeID, targetType ?? GetType(), recursive, options);
        }

        /// <summary>
        /// Lets FindNext(true) compile, since the overload above takes a Type first. It always
        /// searches for this node's runtime type.
        /// </summary>
        public INode FindNext(bool recursive, MatchOptionsType options = MatchOptionsType.IsEqual)
        {
            return DataManager.FindNext(NodeID, GetType(), recursive, options);
        }

        public T FindFirst<T>(bool recursive = false, MatchOptionsType options = MatchOptionsType.IsEqual) where T : INode
        {
            // The manager's result is cast to T, so a node of another type makes the cast throw
            // InvalidCastException.
            return (T)DataManager.FindFirst(NodeID, typeof(T), recursive, options);
        }

        public T FindNext<T>(bool recursive = false, MatchOptionsType options = MatchOptionsType.IsEqual) where T : INode
        {
            return (T)DataManager.FindNext(NodeID, typeof(T), recursive, options);
        }

        public INode FindParent(Type parentType, MatchOptionsType options = MatchOptionsType.IsEqual)
        {
            // Parent search; FindOwner below does the same over the owner relation that LinkTo and
            // CreateLink set up.
            return DataManager.FindParent(NodeID, parentType, options);
        }

        public T FindParent<T>(MatchOptionsType options = MatchOptionsType.IsEqual) where T : INode
        {
            return (T)DataManager.FindParent(NodeID, typeof(T), options);
        }

        public INode FindOwner(Type ownerType, MatchOptionsType options = MatchOptionsType.IsEqual)
        {
            return DataManager.FindOwner(NodeID, ownerType, options);
        }

        public T FindOwner<T>(MatchOptionsType options = MatchOptionsType.IsEqual) where T : INode
        {
            return (T)DataManager.FindOwner(NodeID, typeof(T), options);
        }

        #endregion

        # region Verwalten

        public virtual int AddChild(INode child)
        {
            // child must not be null, since its NodeID is read before the call. The int returned
            // is the manager's result, passed through.
            return DataManager.AddChild(NodeID, child.NodeID);
        }


        /// <summary>
        /// BeforeBatchChildDelete fires first, then the manager deletes the children.
        /// AfterBatchChildDelete sits in finally, so it fires even when the notify or the delete
        /// throws. The catch rethrows the exception unchanged.
        /// </summary>
        public virtual void DeleteChilds()
        {
            try
            {
                notifyBeforeBatchChildDelete();
                DataManager.DeleteChilds(NodeID);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                notifyAfterBatchChildDelete();
            }
        }

        #endregion

        #endregion

        #region Methods

        protected void NotifyChildNodeAdded(INode childNode)
        {
        }

        protected void NotifyChildNodeRemoved(INode childNode)
        {
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            // Notification goes through the manager, which holds the PropertyChanged handlers
            // registered under this NodeID by the event accessor below.
            this.DataManager.NotifyPropertyChanged(NodeID, propertyName);
        }
        protected void NotifyPropertyChanged<T>(Expression<Func<T>> propertySelector)
        {
            // Same as the string overload, but the manager resolves the property name from the
            // expression.
            this.DataManager.NotifyPropertyChanged(NodeID, propertySelector);
        }

        public void notifyBeforeBatchChildDelete()
        {
            // The handler is copied to a local before the null check, so a concurrent unsubscribe
            // between the check and the call cannot leave a null delegate. The three methods below
            // follow the same pattern.
            var handler = _beforeBatchChildDelete;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void notifyAfterBatchChildDelete()
        {
            var handler = _afterBatchChildDelete;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void notifyBeforeBatchChildAdd()
        {
            var handler = _beforeBatchChildAdd;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void notifyAfterBatchChildAdd()
        {
            var handler = _afterBatchChildAdd;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Backed by a field on this instance rather than by the manager, so other objects holding
        /// the same Id do not share the flag.
        /// </summary>
        [Obsolete("Event ChildDeleted verwenden")]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            protected internal set { _isDeleted = value; }
        }

        #endregion
        
        #region Konstruktor/Destruktor

        /// <summary>
        /// Because the constructor registers the node, every instance, including one made by
        /// CreateNode, first enters the manager under a fresh Id.
        /// </summary>
        public FFNode()
        {
            // Generiere eindeutige Id:
            ((INode)this).Initialize(NodesRegistry.GetDataManager().GenerateID());

            NodesCount++;
        }

        ~FFNode()
        {
            // Runs on the finalizer thread when the instance is collected, not when the node is
            // deleted from the manager.
            NodesCount--;
        }

        #endregion

        #region Fields

        //
        //    Membervariablen
        //
        private bool _isDeleted = false;

        /// <summary>
        /// Filled lazily by the DataManager getter and then kept for the life of the instance.
        /// </summary>
        private INodeDataManager _dataManager = null;

        /// <summary>
        /// The first access fetches the manager from NodesRegistry and keeps it, so a later
        /// registry change is not seen by this node.
        /// </summary>
        protected INodeDataManager DataManager
        {
            get
            {
                if (_dataManager == null)
                    _dataManager = NodesRegistry.GetDataManager();

                return _dataManager;
            }
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Property values live in the manager under NodeID, not in fields, so subclasses build
        /// their properties on these helpers.
        /// </summary>
        protected object GetValue(string propertyName)
        {
            return DataManager.GetValue(NodeID, propertyName);
        }

        protected TResult GetValue<TResult>(Expression<Func<TResult>> propertySelector)
        {
            return DataManager.GetValue(NodeID, propertySelector);
        }

        protected bool SetValue(string propertyName, object value, bool compareValue = true)
        {
            return DataManager.SetValue(NodeID, propertyName, value, compareValue);
        }

        /// <summary>
        /// Resolves the name here and uses the string overload. The explicit
        /// INode.SetValue&lt;T&gt; instead hands the expression itself to the manager.
        /// </summary>
        protected bool SetValue<T>(Expression<Func<T>> propertySelector, object value, bool compareValue = true)
        {
            var propName = DataManager.GetPropertyName(propertySelector);
            return DataManager.SetValue(NodeID, propName, value, compareValue);
        }

        #endregion

        #region Overridables

        /// <summary>
        /// Empty hooks for subclasses; OnAdd, OnDelete and the child hooks are reached through the
        /// explicit INode methods further down.
        /// </summary>
        protected internal virtual void OnInitialized()
        {

        }

        protected internal virtual void OnAdd()
        {

        }

        protected internal virtual void OnDelete()
        {
        }

        protected internal virtual void OnAfterChildAdd(INode child)
        {

        }

        protected internal virtual void OnAfterChildRemoved(INode child)
        {

        }

        /// <summary>
        /// Called by SetNodeID after NodeID and the manager have both switched to newId.
        /// </summary>
        protected virtual void OnSetNodeId(Guid oldId, Guid newId)
        {

        }

        protected void SetLinkState(BelteRel.Common.Nodes.Enums.LinkStateType value)
        {

        }

        /// <summary>
        /// Backs the NodeState property; the default answer is None.
        /// </summary>
        protected virtual NodeStateType GetNodeState()
        {
            return NodeStateType.None;
        }

        /// <summary>
        /// The decision is handed to the root, which receives this node as its parent argument.
        /// With no root, the node's own runtime type is used.
        /// </summary>
        protected virtual Type GetLinkType(INode parent, INode owner)
        {
            var root = Root();
            if (root != null)
            {
                return root.GetLinkType(this, owner);
            }

            return GetType();
        }

        protected virtual bool DeleteLinkOnOwnerRemoved()
        {
            // The default answer is true for every subclass that does not override it.
            return true;
        }

        #endregion

        #region Verwaltung

        public void Delete()
        {
            // Removes the node's data from the manager by Id; this object itself stays alive until
            // it is collected.
            DataManager.Delete(NodeID);
        }

        public void LinkTo(INode owner, bool autoAddChilds = false)
        {
            // owner must not be null, since only its NodeID is passed on.
            DataManager.LinkNodeTo(NodeID, owner.NodeID, autoAddChilds);
        }

        public INode CreateLink(INode owner, INode parent, bool autoAddChilds = false)
        {
            // Returns the node the manager creates for the link; owner and parent must both be
            // non-null.
            return (DataManager.CreateLink(NodeID, owner.NodeID,
                 parent.NodeID, autoAddChilds));
        }

        #endregion

        #region INode

        #region Hierarchie

        INode INode.Root()
        {
            return DataManager.GetRoot(NodeID);
        }

        INode INode.Parent()
        {
            // Liefere den Vaterknoten
            return DataManager.GetParent(NodeID);
        }

        INode INode.FirstChild()
        {
            return DataManager.GetFirstChild(NodeID);
        }

        INode INode.LastChild()
        {
            return DataManager.GetLastChild(NodeID);
        }

        INode INode.NextSibling()
        {
            return DataManager.GetNextSibling(NodeID);
        }

        INode INode.PrevSibling()
        {
            return DataManager.GetPrevSibling(NodeID);
        }

        INode[] INode.Childs()
        {
            return DataManager.GetChilds(NodeID);
        }


        #endregion

        #region Verhältnis zu anderen Nodes

        INode INode.BaseNode()
        {
            return DataManager.GetBaseNode(NodeID);
        }

        INode INode.Owner()
        {
            return DataManager.GetOwner(NodeID);
        }

        #endregion

        # region Verwalten

        void INode.DeleteChilds()
        {
            DeleteChilds();
        }

        /// <summary>
        /// An empty Id or the current Id is ignored. Otherwise NodeID is set first, the manager
        /// rekeys from oldId, and only then does the OnSetNodeId hook run.
        /// </summary>
        void INode.SetNodeID(Guid id)
        {
            if (id != Guid.Empty && id != NodeID)
            {
                var oldId = NodeID;
                NodeID = id;

                // Both Ids are passed, because data and handlers are stored under the old key
                // until the manager moves them.
                DataManager.ChangeNodeId(oldId, NodeID);

                OnSetNodeId(oldId, id);
            }
        }

        #endregion

        #region Data

        object INode.GetValue(string propertyName)
        {
            return DataManager.GetValue(NodeID, propertyName);
        }

        TResult INode.GetValue<TResult>(Expression<Func<TResult>> propertySelector)
        {
            return DataManager.GetValue(NodeID, propertySelector);
        }

        bool INode.SetValue(string propertyName, object value, bool compareValue)
        {
            return DataManager.SetValue(NodeID, propertyName, value, compareValue);
        }

        bool INode.SetValue<T>(Expression<Func<T>> propertySelector, object value, bool compareValue)
        {
            // Passes the expression through to the manager, unlike the protected SetValue<T>,
            // which resolves the name itself first.
            return DataManager.SetValue(NodeID, propertySelector, value, compareValue);
        }

        #endregion
        
        #region IEquatable<INode>

        public bool Equals(INode other)
        {
            if (other == null) return false;
            // Identity is the Id alone. Two different instances, or instances of different types,
            // with the same NodeID are equal here.
            return NodeID == other.NodeID;
        }

        #endregion
        public override bool Equals(object obj)
        {
            // Stricter than Equals(INode): the runtime types must match. For example, an X and a Y
            // sharing an Id are equal as INode but not as object.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            return Equals(obj as INode);
        }
        public override int GetHashCode()
        {
            // Matches both Equals methods. Since SetNodeID changes NodeID, rekeying a node while
            // it sits in a hash-based collection changes its hash.
            return NodeID.GetHashCode();
        }

        /// <summary>
        /// An empty nodeId makes the manager generate one. The node is added to the manager before
        /// any init state is set, because the state is stored under its Id.
        /// </summary>
        void INode.Initialize(Guid nodeId)
        {
            try
            {
                // Wenn nodeId Empty ist: lasse die ID generieren:
                NodeID = nodeId != Guid.Empty ? nodeId : DataManager.GenerateID();

                // Setze die neue ID ins System ein:
                DataManager.Add(this);

                // Both states are set at once, so the node reaches Initialized as soon as the call
                // returns.
                DataManager.SetInitState(NodeID, FFInitializerState.InProgress);
                DataManager.SetInitState(NodeID, FFInitializerState.Initialized);
            }
            catch (Exception e)
            {
                // Records the failure under whatever Id was assigned, then lets the exception
                // continue to the caller.
                DataManager.SetInitState(NodeID, FFInitializerState.Failed);
                throw e;
            }
        }

        Type INode.GetLinkType(INode parent, INode owner)
        {
            return GetLinkType(parent, owner);
        }


        bool INode.DeleteLinkOnOwnerRemoved()
        {
            return DeleteLinkOnOwnerRemoved();
        }

        void INode.OnDelete()
        {
            OnDelete();
        }

        void INode.OnAdd()
        {
            OnAdd();
        }

        void INode.OnAfterChildAdd(INode child)
        {
            OnAfterChildAdd(child);
        }

        void INode.OnAfterChildRemoved(INode child)
        {
            OnAfterChildRemoved(child);
        }

        void INode.NotifyOnPropertyChanged(string propertyName)
        {
            // Same route as the protected NotifyPropertyChanged, exposed for callers that hold the
            // node as INode.
            this.DataManager.NotifyPropertyChanged(NodeID, propertyName);
        }

        void INode.NotifyOnAdd()
        {
            // Runs the same OnAdd hook as INode.OnAdd.
            OnAdd();
        }

        #endregion

        public FFInitializerState InitializationState
        {

            get
            {
                // The state is kept by the manager per Id, together with the InitStateChanged and
                // Initialized handlers below.
                return DataManager.GetInitState(NodeID);
            }

            protected set
            {
                DataManager.SetInitState(NodeID, value);
            }



        }

        public event EventHandler<FFInitStateEventArgs> InitStateChanged
        {


            // Handlers for this event and the five manager-backed events below are stored by the
            // manager under the current NodeID rather than in this object.
            add
            {
                DataManager.AddInitStateChangedHandler(NodeID, value);
            }
            remove
            {
                DataManager.RemoveInitStateChangedHandler(NodeID, value);
            }
        }

        public event EventHandler<EventArgs> Initialized
        {

            add
            {
                DataManager.AddInitializedHandler(NodeID, value);
            }
            remove
            {
                DataManager.RemoveInitializedHandler(NodeID, value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {

            add
            {
                DataManager.AddPropertyChangedHandler(NodeID, value);
            }
            remove
            {
                DataManager.RemovePropertyChangedHandler(NodeID, value);
            }
        }

        public event EventHandler<FFNodeEventArgs> ChildNodeAdded
        {

            add
            {
                DataManager.AddChildNodeAddedHandler(NodeID, value);
            }
            remove
            {
                DataManager.RemoveChildNodeAddedHandler(NodeID, value);
            }
        }

        public event EventHandler<FFNodeEventArgs> ChildNodeRemoved
        {

            add
            {
                DataManager.AddChildNodeRemovedHandler(NodeID, value);
            }
            remove
            {
                DataManager.RemoveChildNodeRemovedHandler(NodeID, value);
            }
        }

        public event EventHandler<FFUpdateStateEventArgs> UpdateStateChanged
        {

            add
            {
                DataManager.AddUpdateChangedHandler(NodeID, value);
            }
            remove
            {
                DataManager.RemoveUpdateChangedHandler(NodeID, value);
            }
        }

        /// <summary>
        /// Unlike the events above, the four batch events are kept in fields on this instance, so
        /// another object for the same Id does not see them.
        /// </summary>
        private EventHandler<EventArgs> _beforeBatchChildDelete;
        public event EventHandler<EventArgs> BeforeBatchChildDelete
        {
            // Lock-free subscribe: combine with the current delegate and swap it in only if the
            // field is unchanged; otherwise retry with the newer value, so concurrent subscribers
            // are not lost.
            add
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> currentHandler = this._beforeBatchChildDelete;
                do
                {
                    handler = currentHandler;
                    EventHandler<EventArgs> handler2 = (EventHandler<EventArgs>)System.Delegate.Combine(handler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._beforeBatchChildDelete, handler2, handler);
                }
                while ((object)currentHandler != (object)handler);
            }
            // Same retry loop with Delegate.Remove; removing a handler that is not subscribed
            // leaves the list unchanged.
            remove
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> currentHandler = this._beforeBatchChildDelete;
                do
                {
                    handler = currentHandler;
                    EventHandler<EventArgs> handler2 = (EventHandler<EventArgs>)System.Delegate.Remove(handler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._beforeBatchChildDelete, handler2, handler);
                }
                while ((object)currentHandler != (object)handler);
            }
        }


        private EventHandler<EventArgs> _afterBatchChildDelete;
        /// <summary>
        /// Raised by the finally block of DeleteChilds, after the manager call, whether or not it
        /// succeeded.
        /// </summary>
        public event EventHandler<EventArgs> AfterBatchChildDelete
        {
            add
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> currentHandler = this._afterBatchChildDelete;
                do
                {
                    handler = currentHandler;
                    EventHandler<EventArgs> handler2 = (EventHandler<EventArgs>)System.Delegate.Combine(handler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._afterBatchChildDelete, handler2, handler);
                }
                while ((object)currentHandler != (object)handler);
            }
            remove
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> currentHandler = this._afterBatchChildDelete;
                do
                {
                    handler = currentHandler;
                    EventHandler<EventArgs> handler2 = (EventHandler<EventArgs>)System.Delegate.Remove(handler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._afterBatchChildDelete, handler2, handler);
                }
                while ((object)currentHandler != (object)handler);
            }
        }


        private EventHandler<EventArgs> _beforeBatchChildAdd;
        /// <summary>
        /// Same field-backed, compare-and-swap pattern as the delete events; it is raised through
        /// notifyBeforeBatchChildAdd.
        /// </summary>
        public event EventHandler<EventArgs> BeforeBatchChildAdd
        {
            add
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> currentHandler = this._beforeBatchChildAdd;
                do
                {
                    handler = currentHandler;
                    EventHandler<EventArgs> handler2 = (EventHandler<EventArgs>)System.Delegate.Combine(handler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._beforeBatchChildAdd, handler2, handler);
                }
                while ((object)currentHandler != (object)handler);
            }
            remove
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> currentHandler = this._beforeBatchChildAdd;
                do
                {
                    handler = currentHandler;
                    EventHandler<EventArgs> handler2 = (EventHandler<EventArgs>)System.Delegate.Remove(handler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._beforeBatchChildAdd, handler2, handler);
                }
                while ((object)currentHandler != (object)handler);
            }
        }

        private EventHandler<EventArgs> _afterBatchChildAdd;
        public event EventHandler<EventArgs> AfterBatchChildAdd
        {
            add
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> currentHandler = this._afterBatchChildAdd;
                do
                {
                    handler = currentHandler;
                    EventHandler<EventArgs> handler2 = (EventHandler<EventArgs>)System.Delegate.Combine(handler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._afterBatchChildAdd, handler2, handler);
                }
                while ((object)currentHandler != (object)handler);
            }
            remove
            {
                EventHandler<EventArgs> handler;
                EventHandler<EventArgs> currentHandler = this._afterBatchChildAdd;
                do
                {
                    handler = currentHandler;
                    EventHandler<EventArgs> handler2 = (EventHandler<EventArgs>)System.Delegate.Remove(handler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<EventHandler<EventArgs>>(ref this._afterBatchChildAdd, handler2, handler);
                }
                while ((object)currentHandler != (object)handler);
            }
        }

        public static readonly List<FFNode> TMPNodes = new List<FFNode>();
        /// <summary>
        /// A plain field-backed flag on this instance; unlike Focused, it is not stored in the
        /// manager.
        /// </summary>
        public bool Selected { get; set; }


        //
        // Focus
        //
        public bool Focused
        {
            get
            {
                // Read from the manager's current-version record, so focus set through another
                // reference to this Id is visible here.
                return DataManager.GetData(NodeID, FFNodeVersionState.CurrentVersion).Focused;
            }
            private set
            {
                DataManager.SetFocus(NodeID);
            }
        }

        public INode GetFocusedChild()
        {
            return DataManager.GetFocusedChild(NodeID);
        }

        public T GetFocusedChild<T>() where T : INode
        {
            // Typed variant; the manager picks the focused child and returns it as T.
            return DataManager.GetFocusedChild<T>(NodeID);
        }

        public event EventHandler<FFNodeEventArgs> FocusedChildChanged
        {
            add
            {
                DataManager.AddFocusedChildChangedHandler(NodeID, value);
            }
            remove
            {
                DataManager.RemoveFocusedChildChangedHandler(NodeID, value);
            }
        }

        public void SetFocus()
        {
            // Focus is kept by the manager, which also holds the FocusedChildChanged subscriptions
            // registered above.
            DataManager.SetFocus(NodeID);
        }
    }

    #endregion
}

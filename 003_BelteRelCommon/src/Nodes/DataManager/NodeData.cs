/*
 * Holds per-node state: type, id, state, owner, parent, link state, child and link ids, a list of
 * named inner values, counters and the event handler delegates a node exposes. InnerNodeData is a
 * read-only name/kind/value entry. NodeData bundles it with the rest and implements INodeData,
 * whose Clone, CreateBackup and RestoreFrom copy the same thirteen values between instances.
 * Because NodeData is a struct, a plain assignment copies its fields, but the arrays and delegates
 * it refers to stay shared.
 */
using System;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes.Enums;


namespace BelteRel.Common.Nodes.DataManager
{
    /// <summary>
    /// One named value of a node, tagged with an InnerDataKind; only the constructor sets the
    /// fields, and they are exposed read-only.
    /// </summary>
    public struct InnerNodeData
    {
        /// <summary>
        /// False in default(InnerNodeData) and in zero-filled array slots, and true only after the
        /// three-argument constructor ran; IsValid reports it, which tells real entries from empty
        /// ones.
        /// </summary>
        private bool _isValidInitialized;
        private String _propertyName;        
        private InnerDataKind _dataKind;
        private Object _value;


        /// <summary>
        /// Im Konstruktor wird das Flag _isValidInitialized gesetzt.
        /// </summary>
        public InnerNodeData(String propertyName, InnerDataKind dataKind, Object value)
        {
            _propertyName = propertyName;
            _dataKind = dataKind;
            _value = value;
            _isValidInitialized = true;
        }


        public bool IsValid { get { return _isValidInitialized; } }

        public String PropertyName { get { return _propertyName; } }
        public InnerDataKind DataKind { get { return _dataKind; } }
        public Object Value { get { return _value; } }

    }


    /// <summary>
    /// Mutable value type behind INodeData. ParentId and LinkState can only be reached through the
    /// interface, while the other values have public properties.
    /// </summary>
    struct NodeData:INodeData
    {
        private Type _nodeType;
        private Guid _id;
        private NodeStateType _nodeState;
        private Guid _ownerId;
        private Guid _parentId;
        private LinkStateType _linkState;
        /// <summary>
        /// InnerDataCount and ChildIdsCount are stored separately from the lengths of InnerData and
        /// ChildIds; nothing in this struct derives one from the other.
        /// </summary>
        private int _innerDataCount;
        private InnerNodeData[] _innerData;
        private int _childIdsCount;
        private Guid[] _childIds;
        private Guid[] _linkIds;
        private int _openbeginEdits;
        private FFInitializerState _initializerState;
        /// <summary>
        /// Clone, CreateBackup and RestoreFrom do not copy these handler delegates or
        /// OpenBeginEdits, so a copy starts with null handlers and zero open edits.
        /// </summary>
        private EventHandler<FFUpdateStateEventArgs> _updateStateChangedHandler;
        private System.ComponentModel.PropertyChangedEventHandler _propertyChangedHandler;
        private EventHandler<FFInitStateEventArgs> _initStateChangedHandler;
        private EventHandler<EventArgs> _initializedHandler;
        private EventHandler<FFNodeEventArgs> _focusedChildChangedHandler;
        private EventHandler<FFNodeEventArgs> _childNodeAddedHandler;
        private EventHandler<FFNodeEventArgs> _childNodeRemovedHandler;


        public Type NodeType { get => _nodeType; set => _nodeType = value; }
        public Guid NodeId { get => _id; set => _id = value; }
        public NodeStateType NodeState { get => _nodeState; set => _nodeState = value; }
        public Guid OwnerId { get => _ownerId; set => _ownerId = value; }
        Guid INodeData.ParentId { get => _parentId; set => _parentId = value; }
        LinkStateType INodeData.LinkState { get => _linkState; set => _linkState = value; }

        public int InnerDataCount { get => _innerDataCount; set => _innerDataCount = value; }

        /// <summary>
        /// Um das Property herum werden jetzt null und ZeroArrays abgefangen
        /// bzw. Getter und Setter komplett definiert.
        /// </summary>
        public InnerNodeData[] InnerData
        {
            // Returns a new empty array when nothing was stored, so callers and the copy methods
            // can use Clone or Length without a null check. Otherwise the stored array itself is
            // returned, so writing into its elements changes this struct's data.
            get
            {
                if (_innerData == null)
                {
                    return new InnerNodeData[0];
                }
                else
                {
                    return _innerData;
                }
            }

            set
            {
                _innerData = value;
            }
        }

        public int ChildIdsCount { get => _childIdsCount; set => _childIdsCount = value; }

        /// <summary>
        /// Um das Property herum werden jetzt null und ZeroArrays abgefangen
        /// bzw. Getter und Setter komplett definiert.
        /// </summary>
        public Guid[] ChildIds
        {
            // Same null-to-empty rule as InnerData: an unset array reads as a new Guid[0].
            get
            {
                if (_childIds != null)
                {
                    return _childIds;
                }
                else
                {
                    return new Guid[0];
                }
            }

            set
            {
                _childIds = value;
            }
        }

        /// <summary>
        /// Unlike ChildIds and InnerData, LinkIds has no null guard and reads as null until it is
        /// set.
        /// </summary>
        public Guid[] LinkIds { get => _linkIds; set => _linkIds = value; }
        public int OpenBeginEdits { get => _openbeginEdits; set => _openbeginEdits = value; }
        public bool Focused { get; set; }

        public FFInitializerState InitializerState { get => _initializerState; set => _initializerState = value; }

        public EventHandler<FFUpdateStateEventArgs> UpdateStateChangedHandler
        {
            get
            {
                return _updateStateChangedHandler;
            }

            set
            {
                _updateStateChangedHandler = value;
            }
        }

        public System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler
        {
            get
            {
                return _propertyChangedHandler;
            }

            set
            {
                _propertyChangedHandler = value;
            }
        }

        public EventHandler<FFInitStateEventArgs> InitStateChangedHandler
        {
            get
            {
                return _initStateChangedHandler;
            }

            set
            {
                _initStateChangedHandler = value;
            }
        }

        public EventHandler<EventArgs> InitializedHandler
        {
            get
            {
                return _initializedHandler;
            }

            set
            {
                _initializedHandler = value;
            }
        }

        public EventHandler<FFNodeEventArgs> FocusedChildChangedHandler
        {
            get
            {
                return _focusedChildChangedHandler;
            }

            set
            {
                _focusedChildChangedHandler = value;
            }
        }

        public EventHandler<FFNodeEventArgs> ChildNodeAddedHandler
        {
            get
            {
                return _childNodeAddedHandler;
            }

            set
            {
                _childNodeAddedHandler = value;
            }
        }

        public EventHandler<FFNodeEventArgs> ChildNodeRemovedHandler
        {
            get
            {
                return _childNodeRemovedHandler;
            }

            set
            {
                _childNodeRemovedHandler = value;
            }
        }

        /// <summary>
        /// Returns a boxed NodeData with the same thirteen values. InnerData becomes a new array of
        /// copied entries, but each entry's Value object is shared, and ChildIds and LinkIds are
        /// the same arrays as in the original.
        /// </summary>
        public object Clone()
        {
            // The new struct is boxed once into this interface variable, so the assignments below
            // write into that box, which is what gets returned; the variable also makes the
            // explicit ParentId and LinkState setters callable.
            INodeData nodeData = new NodeData();

            nodeData.ChildIds       = ChildIds;
            nodeData.ChildIdsCount  = ChildIdsCount;
            nodeData.Focused        = Focused;
            nodeData.InitializerState = InitializerState;
            nodeData.InnerData      = (InnerNodeData[])InnerData.Clone();
            nodeData.InnerDataCount = InnerDataCount;
            nodeData.LinkIds        = LinkIds;
            // The source side reads the fields because ParentId and LinkState have no public
            // accessor on the struct itself.
            nodeData.LinkState      = _linkState;
            nodeData.NodeId         = NodeId;
            nodeData.NodeState      = NodeState;
            nodeData.NodeType       = NodeType;
            nodeData.OwnerId        = OwnerId;
            nodeData.ParentId       = _parentId;

            return nodeData;
        }
        
        /// <summary>
        /// Produces the same copy as Clone, typed as INodeData, for later use with RestoreFrom.
        /// </summary>
        INodeData INodeData.CreateBackup()
        {
            INodeData nodeData = new NodeData();
            nodeData.ChildIds = ChildIds;
            nodeData.ChildIdsCount = ChildIdsCount;
            nodeData.Focused = Focused;
            nodeData.InitializerState = InitializerState;
            nodeData.InnerData = (InnerNodeData[])InnerData.Clone();
            nodeData.InnerDataCount = InnerDataCount;
            nodeData.LinkIds = LinkIds;
            nodeData.LinkState = _linkState;
            nodeData.NodeId = NodeId;
            nodeData.NodeState = NodeState;
            nodeData.NodeType = NodeType;
            nodeData.OwnerId = OwnerId;
            nodeData.ParentId = _parentId;

            return nodeData;
        }

        /// <summary>
        /// Overwrites the thirteen values with those of backupData and leaves the handlers and
        /// OpenBeginEdits unchanged. A NodeData local cast to INodeData for this call is boxed
        /// first, so only that boxed copy is restored.
        /// </summary>
        void INodeData.RestoreFrom(INodeData backupData)
        {
            this.ChildIds = backupData.ChildIds;
            this.ChildIdsCount = backupData.ChildIdsCount;
            this.Focused = backupData.Focused;
            this.InitializerState = backupData.InitializerState;
            // The inner data array is copied again, so later element writes in the backup's array
            // do not reach this instance; ChildIds and LinkIds stay shared with the backup.
            this.InnerData = (InnerNodeData[])backupData.InnerData.Clone();
            this.InnerDataCount = backupData.InnerDataCount;
            this.LinkIds = backupData.LinkIds;
            this._linkState = backupData.LinkState;
            this.NodeId = backupData.NodeId;
            this.NodeState = backupData.NodeState;
            this.NodeType = backupData.NodeType;
            this.OwnerId = backupData.OwnerId;
            this._parentId = backupData.ParentId;
        }        
    }
}

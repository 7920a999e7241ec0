/*
 * Declares the contract for a node in a Guid-addressed tree. A node can reach its root, parent,
 * children and siblings, has an owner and a base node, and can be linked under another owner.
 * Nodes can be ordered and compared for equality against other nodes. They read and write
 * properties by name or by selector expression, and raise property-change events. They also raise
 * child-added, child-removed, focused-child and update-state events.
 */
using System;
using System.Linq.Expressions;

using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Interfaces;

namespace BelteRel.Common.Nodes.Interfaces
{
    /// <summary>
    /// Implementations must supply both an ordering (CompareTo) and an equality test (Equals)
    /// between nodes, since both IComparable&lt;INode&gt; and IEquatable&lt;INode&gt; are
    /// inherited.
    /// </summary>
    public interface INode : IComparable<INode>, IFFInitializer, System.ComponentModel.INotifyPropertyChanged, IFFUpdateController, IEquatable<INode>
    {
        Guid NodeID { get; }
        Guid ParentNodeID { get; }
        NodeStateType NodeState { get; }
        LinkStateType LinkState { get; }
        int Level { get; }

        bool Selected { get; set; }
        bool Focused { get; }
        INode Root();

        INode Parent();

        INode FirstChild();

        INode LastChild();

        INode NextSibling();

        INode PrevSibling();

        INode[] Childs();
        int ChildsCount { get; }

        INode BaseNode();

        INode Owner();

        int AddChild(INode child);
        void Remove();
        void Delete();
        void DeleteChilds();

        void SetFocus();

        void OnAdd();


        void OnDelete();

        void OnAfterChildAdd(INode child);

        void OnAfterChildRemoved(INode child);

        object GetValue(string propertyName);
        /// <summary>
        /// The expression overloads take a property selector lambda such as () =&gt; Name instead
        /// of a name string, so a renamed property stays in step with its callers.
        /// </summary>
        T GetValue<T>(Expression<Func<T>> propertySelector);


        /// <summary>
        /// Attempts to set the specified property's getter to the specified value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">New value.</param>
        /// <param name="compareValue">Indicate whether the new value compare to actual value before set.</param>
        /// <returns>
        /// True if the value was set successfully, otherwise false.
        /// </returns>
        bool SetValue(string propertyName, object value, bool compareValue);
        bool SetValue<T>(Expression<Func<T>> propertySelector, object value, bool compareValue);

        void Initialize(Guid nodeId);


        void SetParent(INode parent);

        void SetLinkState(LinkStateType state);

        void SetNodeID(Guid nodeId);
        /// <summary>
        /// Each search comes as a Type overload and a generic overload constrained to INode;
        /// FindFirst and FindNext also take a recursive flag, while FindParent and FindOwner take
        /// only the match options.
        /// </summary>
        INode FindParent(Type parentType, MatchOptionsType matchOptions);
        T FindParent<T>(MatchOptionsType matchOptions) where T : INode;
        INode FindFirst(Type childType, bool recursive, MatchOptionsType matchOptions);

        T FindFirst<T>(bool recursive, MatchOptionsType matchOptions) where T : INode;
        INode FindNext(bool recursive, MatchOptionsType matchOptions);

        T FindNext<T>(bool recursive, MatchOptionsType matchOptions) where T : INode;
        INode FindOwner(Type ownerType, MatchOptionsType matchOptions);
        T FindOwner<T>(MatchOptionsType matchOptions) where T : INode;


        /// <summary>
        /// Owner and parent are passed separately, so the new link's parent need not be its owner.
        /// </summary>
        INode CreateLink(INode owner, INode parent, bool autoAddChilds);

        bool DeleteLinkOnOwnerRemoved();

        void LinkTo(INode owner, bool autoAddChilds);

        Type GetLinkType(INode parent, INode owner);

        void NotifyOnPropertyChanged(string propertyName);

        void NotifyOnAdd();

        event EventHandler<FFUpdateStateEventArgs> UpdateStateChanged;

        event EventHandler<FFNodeEventArgs> FocusedChildChanged;
        event EventHandler<FFNodeEventArgs> ChildNodeAdded;
        event EventHandler<FFNodeEventArgs> ChildNodeRemoved;

        INode GetFocusedChild();
        T GetFocusedChild<T>() where T : INode;
    }
}

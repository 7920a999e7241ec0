/*
 * Keeps a tree of nodes in two dictionaries keyed by node id and version state. One dictionary
 * holds the node objects; the other holds their data records: parent, owner, child list, property
 * values, flags and event handlers. Add registers a node and builds its record, AddChildId and
 * AddChild link it under a parent, and Delete removes a node together with its subtree,
 * depth-first. Nearly every member goes through GetData for the current version, so most expect
 * the id to be registered already. CreateBackup and RestoreFromBackup keep one Snapshot1 copy per
 * node, and nested edit and update calls share one counter that signals Frozen and Free.
 */
using BelteRel.Common.Nodes.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using BelteRel.Common.EvArgs;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel.Design;
using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.Enums;
using BelteRel.Common.Interfaces;
using BelteRel.Common.Tools;

namespace BelteRel.Common.Nodes.DataManager
{
	public sealed class DefaultNodeDataManager : INodeDataManager, IFFInitializer
	{
		/// <summary>
		/// Node objects by (id, version). Add fills the CurrentVersion entry, and Delete,
		/// DeleteBackup and ChangeNodeId remove entries. CreateBackup stores no node under
		/// Snapshot1.
		/// </summary>
		Dictionary<Tuple<Guid, FFNodeVersionState>, INode> _nodesDict = new Dictionary<Tuple<Guid, FFNodeVersionState>, INode>();

		/// <summary>
		/// Data records by the same (id, version) keys. Add creates the CurrentVersion record and
		/// CreateBackup adds the Snapshot1 record. GetData looks records up here, and a missing key
		/// gives null.
		/// </summary>
		Dictionary<Tuple<Guid, FFNodeVersionState>, INodeData> _dataDict = new Dictionary<Tuple<Guid, FFNodeVersionState>, INodeData>();

		// Methoden anstatt wie in _dataDict und _nodesDict einem direkten Zugriff schützen mit einem Tuple den Zugriff auf einen Eintrag im Dictionary, um den Zugriff
		// eventuell noch durch lock Konstrukt bei Multi-User Ablauf zu ergänzen
		Tuple<Guid, FFNodeVersionState> createDictKey(Guid id, FFNodeVersionState versionState)
		{
			// Tuple equality compares its items by value, so a freshly built key finds an entry
			// stored under an equal key built earlier.
			return new Tuple<Guid, FFNodeVersionState>(id, versionState);
		}

		/// <summary>
		/// Replaces any existing Snapshot1 copy of the node with a fresh copy produced by the
		/// current data's CreateBackup. A node with no current data raises
		/// InvalidOperationException.
		/// </summary>
		void INodeDataManager.CreateBackup(Guid nodeId)
		{
			Tuple<Guid, FFNodeVersionState> newBakDictKey = createDictKey(nodeId, FFNodeVersionState.Snapshot1);
			Tuple<Guid, FFNodeVersionState> curVersionDictKey = createDictKey(nodeId, FFNodeVersionState.CurrentVersion);

			if (_dataDict.ContainsKey(curVersionDictKey))
			{
				// The presence check covers only _dataDict, so this lookup also needs the node to
				// be in _nodesDict, or the indexer throws KeyNotFoundException.
				INode tmpNodeValue = _nodesDict[curVersionDictKey];
				INodeData tmpDataValue = _dataDict[curVersionDictKey];

				// Dictionary.Add throws on a key that already exists, so the old snapshot has to
				// be removed before the new one is stored.
				if (_dataDict.ContainsKey(newBakDictKey))
				{
					_dataDict.Remove(newBakDictKey);
					_nodesDict.Remove(newBakDictKey);
				}

				// The copy goes into _dataDict only. GetNode for Snapshot1 therefore returns null
				// after a backup.
				INodeData newData = tmpDataValue.CreateBackup();

				_dataDict.Add(newBakDictKey, newData);
			}
			else
			{
				throw new InvalidOperationException("BackupNode unknown nodeId");
			}
		}

		/// <summary>
		/// Copies the Snapshot1 data back into the current data object and discards the snapshot.
		/// Without a snapshot nothing happens. Without current data an InvalidOperationException is
		/// raised.
		/// </summary>
		void INodeDataManager.RestoreFromBackup(Guid nodeId)
		{
			Tuple<Guid, FFNodeVersionState> serchedBakDictKey = createDictKey(nodeId, FFNodeVersionState.Snapshot1);
			Tuple<Guid, FFNodeVersionState> curVersionDictKey = createDictKey(nodeId, FFNodeVersionState.CurrentVersion);

			if (!_dataDict.ContainsKey(curVersionDictKey))
			{
				throw new InvalidOperationException("INodeDataManager.RestoreFromBackup unknown nodeId");
			}

			INodeData tmpCurDataValue = _dataDict[curVersionDictKey];
			INodeData tmpBakDataValue = null;

			if (_dataDict.ContainsKey(serchedBakDictKey))
			{
				tmpBakDataValue = _dataDict[serchedBakDictKey];
				// RestoreFrom changes the current object in place, so references to it that other
				// code holds see the restored values.
				tmpCurDataValue.RestoreFrom(tmpBakDataValue);

				// alten Schnappschuss löschen
				_dataDict.Remove(serchedBakDictKey);

				// die Version, die in den Schnappschuss zurück sichert anstatt ersetzt, entfernen und Sie als
				// aktuelle Version neu eintragen
				_dataDict.Remove(curVersionDictKey);
				// The same object is stored again under the same key, so the entry keeps its
				// identity.
				_dataDict.Add(curVersionDictKey, tmpCurDataValue);

				// The restore can change any property, so a PropertyChanged is raised for every
				// valid inner entry. Unlike the other notifications, the sender is the manager
				// rather than the node.
				PropertyChangedEventHandler eventHndlr = tmpCurDataValue.PropertyChangedHandler;

				if (eventHndlr != null)
				{
					// Walks the whole InnerData array, including slots past InnerDataCount.
					// IsValid decides which slots produce an event.
					foreach (InnerNodeData curInnerData in tmpCurDataValue.InnerData)
					{
						if (curInnerData.IsValid)
						{
							eventHndlr(this, new PropertyChangedEventArgs(curInnerData.PropertyName));
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes the entry for any version of the node from both dictionaries. A key that is
		/// missing is a no-op.
		/// </summary>
		void INodeDataManager.DeleteBackup(Guid nodeId, FFNodeVersionState targetVersion)
		{
			Tuple<Guid, FFNodeVersionState> serchedBakDictKey = createDictKey(nodeId, targetVersion);

			if (_dataDict.ContainsKey(serchedBakDictKey))
			{
				_dataDict.Remove(serchedBakDictKey);
				_nodesDict.Remove(serchedBakDictKey);
			}
		}

		/// <summary>
		/// The manager needs no setup of its own. It raises InitStateChanged with Initialized and
		/// then Initialized, in that order, to subscribers that are attached.
		/// </summary>
		void INodeDataManager.Initialize()
		{
			EventHandler<FFInitStateEventArgs> stateChangedHandler = InitStateChanged;

			if (stateChangedHandler != null)
			{
				stateChangedHandler(this, new FFInitStateEventArgs(FFInitializerState.Initialized));
			}

			EventHandler<EventArgs> initializedHandler = Initialized;

			if (initializedHandler != null)
			{
				initializedHandler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Fixed value; it is not tied to whether Initialize has run.
		/// </summary>
		public FFInitializerState InitializationState => FFInitializerState.Initialized;

		public event EventHandler<FFInitStateEventArgs> InitStateChanged;

		public event EventHandler<EventArgs> Initialized;

		#region helper methods

		/// <summary>
		/// IsEqual needs the exact same type. IsAssignable also accepts subclasses and
		/// implementers, so a node of a type derived from targetType matches. Any other option
		/// throws.
		/// </summary>
		private bool matchType(Type existingType, Type targetType, MatchOptionsType matchOptions)
		{
			switch (matchOptions)
			{
				case MatchOptionsType.IsEqual:
					return existingType == targetType;

				case MatchOptionsType.IsAssignable:
					return targetType.IsAssignableFrom(existingType);

				default:
					throw new InvalidOperationException(string.Concat("Unknown MatchOptionsType ", matchOptions));
			}
		}

		/// <summary>
		/// Grows the array when the next add would not fit. lastItemIndex is count-1. Example:
		/// Length 4, count 4 gives lastItemIndex 3, and 4 &lt;= 4, so the array grows; with count
		/// 2, 4 &lt;= 2 is false and the array stays. A count of 0 (index -1) always asks for
		/// growth. The array must not be null.
		/// </summary>
		private void checkAndResizeArrayForAddItem<T>(ref T[] array, int lastItemIndex)
		{
			if ((array.Length <= lastItemIndex + 1) || (lastItemIndex == -1))
			{
				// The step size comes from ArrayTools based on the current length. When it yields
				// no region, the array is left as is and the caller writes into the existing
				// capacity.
				ArraySizeRegion sizeRegion = ArrayTools.GetSizeRegion(array.Length);

				if (sizeRegion != null)
				{
					// Array.Resize allocates a new array and copies into it, so the caller must
					// store the ref result back into its owner.
					Array.Resize<T>(ref array, array.Length + sizeRegion.Step);
				}
			}
		}

		/// <summary>
		/// Shifts the items after toRemoveIndex one slot left and clears the old last slot.
		/// Example: [a,b,c,d], lastItemIndex 3, toRemoveIndex 1 gives [a,c,d,default]. The array is
		/// changed in place and its length stays the same.
		/// </summary>
		private void removeItemFromArray<T>(ref T[] array, int lastItemIndex, int toRemoveIndex)
		{
			for (int i = toRemoveIndex; i + 1 <= lastItemIndex; i++)
			{
				array[i] = array[i + 1];
			}

			array[lastItemIndex] = default(T);
		}

		/// <summary>
		/// Null-aware equality: two nulls are equal, one null is unequal, otherwise the first
		/// value's Equals decides.
		/// </summary>
		private bool valuesAreEqual(object v1, object v2)
		{
			if ((v1 != null) && (v2 != null))
			{
				return v1.Equals(v2);
			}
			else
			{
				return (v1 == null) && (v2 == null);
			}
		}

		/// <summary>
		/// Raises the node's UpdateStateChanged handlers with the node as sender. The node must
		/// have current data, because the handler read is not null-checked.
		/// </summary>
		private void notifyUpdateChangedEvent(Guid nodeId, FFUpdateState updateState)
		{
			EventHandler<FFUpdateStateEventArgs> evtHandler = null;
			INode curNode = null;
			INodeData nd = null;

			nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			curNode = GetNode(nodeId);
			evtHandler = GetData(nodeId, FFNodeVersionState.CurrentVersion).UpdateStateChangedHandler;

			if (evtHandler != null)
			{
				evtHandler(curNode, new FFUpdateStateEventArgs(updateState));
			}
		}

		/// <summary>
		/// Raises PropertyChanged with the node as sender. An unknown node or one with no handler
		/// raises nothing.
		/// </summary>
		private void notifyPropertyChangedEvent(Guid nodeId, string propertyName)
		{
			PropertyChangedEventHandler evtHandler = null;
			INode curNode = null;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			curNode = GetNode(nodeId);
			evtHandler = (nd != null) ? nd.PropertyChangedHandler : null;

			if (evtHandler != null)
			{
				evtHandler(curNode, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		/// <summary>
		/// Climbs ParentId links until it reaches a record with the Root flag and returns that
		/// record's id. If the chain ends at an id with no data before a Root is found, the result
		/// is Guid.Empty. The start node itself counts when it has the Root flag.
		/// </summary>
		public Guid GetRootId(Guid nodeId)
		{
			Guid resGuid = Guid.Empty;
			INodeData curNode = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			while ((curNode != null) && (resGuid == Guid.Empty))
			{
				if (curNode.NodeState.IsSet(NodeStateType.Root))
				{
					resGuid = curNode.NodeId;
					curNode = null;
				}
				else
				{
					curNode = GetData(curNode.ParentId, FFNodeVersionState.CurrentVersion);
				}
			}

			return resGuid;
		}

		public INode GetRoot(Guid nodeId)
		{
			Guid rootId = GetRootId(nodeId);

			if (rootId != Guid.Empty)
			{
				return GetNode(rootId);
			}

			return null;
		}

		/// <summary>
		/// Unknown nodes give Guid.Empty, the same value as a node without a parent.
		/// </summary>
		public Guid GetParentId(Guid nodeId)
		{
			INodeData curNode = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (curNode != null)
			{
				return curNode.ParentId;
			}

			return Guid.Empty;
		}

		public INode GetParent(Guid nodeId)
		{
			Guid parentId = GetParentId(nodeId);

			if (parentId != Guid.Empty)
			{
				return GetNode(parentId);
			}

			return null;
		}

		public INode GetFirstChild(Guid nodeId)
		{
			Guid firstChildId = GetFirstChildId(nodeId);

			if (firstChildId != Guid.Empty)
			{
				return GetNode(firstChildId);
			}

			return null;
		}

		/// <summary>
		/// The node must have current data. The check uses the array length, so it reads slot 0
		/// whenever the array is non-empty, regardless of ChildIdsCount.
		/// </summary>
		public Guid GetFirstChildId(Guid nodeId)
		{
			INodeData nodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if ((nodeData.ChildIds != null) && (nodeData.ChildIds.Length > 0))
			{
				return nodeData.ChildIds[0];
			}

			return Guid.Empty;
		}

		/// <summary>
		/// Uses ChildIdsCount, because slots past the count are spare capacity. Example: count 3 in
		/// an array of 8 returns ChildIds[2].
		/// </summary>
		public Guid GetLastChildId(Guid nodeId)
		{
			INodeData nodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if ((nodeData.ChildIds != null) && (nodeData.ChildIdsCount > 0))
			{
				return nodeData.ChildIds[nodeData.ChildIdsCount - 1];
			}

			return Guid.Empty;
		}

		public INode GetLastChild(Guid nodeId)
		{
			Guid lastChildId = GetLastChildId(nodeId);

			if (lastChildId != Guid.Empty)
			{
				return GetNode(lastChildId);
			}

			return null;
		}

		/// <summary>
		/// Looks the node up in its parent's child list and returns the entry before it. A first
		/// child, a node without a parent, or one missing from the list gives Guid.Empty. The node
		/// itself must have current data.
		/// </summary>
		public Guid GetPrevSiblingId(Guid nodeId)
		{
			Guid ret = Guid.Empty;
			INodeData curNodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			INodeData curParentData = GetData(curNodeData.ParentId, FFNodeVersionState.CurrentVersion);

			if ((curParentData != null) && (curParentData.NodeId != Guid.Empty))
			{
				for (int i = 0; i < curParentData.ChildIdsCount; i++)
				{
					if ((curParentData.ChildIds[i] == nodeId) && (i > 0))
					{
						ret = curParentData.ChildIds[i - 1];
						break;
					}
				}
			}

			return ret;
		}

		public INode GetPrevSibling(Guid nodeId)
		{
			Guid prevSiblingId = GetPrevSiblingId(nodeId);

			if (prevSiblingId != Guid.Empty)
			{
				return GetNode(prevSiblingId);
			}
			return null;
		}

		public Guid GetNextSiblingId(Guid nodeId)
		{
			Guid ret = Guid.Empty;
			INodeData curNodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			INodeData curParentData = GetData(curNodeData.ParentId, FFNodeVersionState.CurrentVersion);

			if ((curParentData != null) && (curParentData.NodeId != Guid.Empty))
			{
				for (int i = 0; i < curParentData.ChildIdsCount; i++)
				{
					// The bound is the array length, not ChildIdsCount. For the last counted
					// child, the next slot of the spare capacity is returned when the array is
					// longer than the count.
					if ((curParentData.ChildIds[i] == nodeId) && (curParentData.ChildIds.Length > i + 1))
					{
						ret = curParentData.ChildIds[i + 1];
						break;
					}
				}
			}

			return ret;
		}

		public INode GetNextSibling(Guid nodeId)
		{
			Guid nextSiblindId = GetNextSiblingId(nodeId);

			if (nextSiblindId != Guid.Empty)
			{
				return GetNode(nextSiblindId);
			}

			return null;
		}

		/// <summary>
		/// Follows OwnerId links to the topmost owner and returns it. A node without an owner gives
		/// Guid.Empty rather than its own id. Every node in the chain must have current data.
		/// </summary>
		public Guid GetBaseNodeId(Guid nodeId)
		{
			Guid resGuid = Guid.Empty;
			INodeData curNodePos = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			while (curNodePos.OwnerId != Guid.Empty)
			{
				resGuid = curNodePos.OwnerId;
				curNodePos = GetData(curNodePos.OwnerId, FFNodeVersionState.CurrentVersion);
			}

			return resGuid;
		}

		public INode GetBaseNode(Guid nodeId)
		{
			Guid id = GetBaseNodeId(nodeId);

			if (id != Guid.Empty)
			{
				return GetNode(id);
			}

			return null;
		}

		/// <summary>
		/// Requires current data. A node without an owner returns Guid.Empty.
		/// </summary>
		public Guid GetOwnerId(Guid nodeId)
		{
			INodeData nodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			return nodeData.OwnerId;
		}

		public INode GetOwner(Guid nodeId)
		{
			Guid id = GetOwnerId(nodeId);

			if (id != Guid.Empty)
			{
				return GetNode(id);
			}

			return null;
		}

		/// <summary>
		/// Copies only the first ChildIdsCount ids, leaving out the spare capacity. Example: count
		/// 3 in an array of 8 yields 3 ids. An unknown node yields an empty array.
		/// </summary>
		public Guid[] GetChildIds(Guid nodeId)
		{
			Guid[] resList = new Guid[0];
			INodeData nodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nodeData != null)
			{
				resList = new Guid[GetData(nodeId, FFNodeVersionState.CurrentVersion).ChildIdsCount];
				int i = 0;

				foreach (Guid childID in GetData(nodeId, FFNodeVersionState.CurrentVersion).ChildIds)
				{
					if (i >= resList.Length)
					{
						break;
					}

					resList[i] = childID;
					i++;
				}
			}

			return resList;
		}

		/// <summary>
		/// typeof(INode) is passed as the type, so GetNodes builds its reflection list of INode.
		/// </summary>
		public INode[] GetChilds(Guid nodeId)
		{
			return GetNodes(GetChildIds(nodeId), typeof(INode), FFNodeVersionState.CurrentVersion);
		}

		public INode[] GetChilds(Guid nodeId, Type childType)
		{
			return GetNodes(GetChildIds(nodeId), childType, FFNodeVersionState.CurrentVersion);
		}

		public T[] GetChilds<T>(Guid nodeId) where T : INode
		{
			return GetNodes<T>(GetChildIds(nodeId), FFNodeVersionState.CurrentVersion);
		}

		public int GetChildIdsCount(Guid nodeId)
		{
			INodeData nodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			return nodeData.ChildIdsCount;
		}

		/// <summary>
		/// Counts ParentId steps up to a node without a parent, using recursion. Example: root 0,
		/// its child 1, a grandchild 2. Every ancestor must have current data.
		/// </summary>
		public int GetLevel(Guid nodeId)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd.ParentId != Guid.Empty)
			{
				return (GetLevel(nd.ParentId) + 1);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Looks up the property by name in the node's inner entries. A missing name, or an entry
		/// that is not valid, gives null. The first GetData result is used before it is
		/// null-checked, so the node must be registered.
		/// </summary>
		public object GetValue(Guid nodeId, string propertyName)
		{
			InnerNodeData ind = new InnerNodeData();

			if (GetData(nodeId, FFNodeVersionState.CurrentVersion).InnerData != null)
			{
				INodeData curData = GetData(nodeId, FFNodeVersionState.CurrentVersion);

				if (curData != null)
				{
					ind = curData.InnerData.FirstOrDefault(a => a.PropertyName == propertyName);
				}
			}

			if (!ind.IsValid)
			{
				return null;
			}

			return ind.Value;
		}

		/// <summary>
		/// Takes the property name from a member lambda: () =&gt; Title looks up "Title". Bodies
		/// that are not a member access throw. A missing value gives default(TResult). The cast
		/// unboxes, so a stored value type must match TResult exactly.
		/// </summary>
		public TResult GetValue<TResult>(Guid nodeId, Expression<Func<TResult>> propertySelector)
		{
			MemberExpression memberExpr = propertySelector.Body as MemberExpression;

			if (memberExpr == null)
			{
				throw new NullReferenceException("GetValue MemberExpression is null");
			}

			InnerNodeData ind = new InnerNodeData();
			INodeData ndata = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if ((ndata != null) && (ndata.InnerData != null))
			{
				InnerNodeData[] data = GetData(nodeId, FFNodeVersionState.CurrentVersion).InnerData;
				ind = data.FirstOrDefault(a => a.PropertyName == memberExpr.Member.Name);
			}

			if (!ind.IsValid)
			{
				return default(TResult);
			}

			return (TResult)ind.Value;
		}

		/// <summary>
		/// Unknown nodes read as None instead of throwing, unlike most other getters.
		/// </summary>
		public NodeStateType GetNodeState(Guid nodeId)
		{
			INodeData nodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nodeData == null)
			{
				return NodeStateType.None;
			}
			else
			{
				return nodeData.NodeState;
			}
		}

		public LinkStateType GetLinkState(Guid nodeId)
		{
			INodeData nodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nodeData == null)
			{
				return LinkStateType.None;
			}
			else
			{
				return nodeData.LinkState;
			}
		}

		/// <summary>
		/// Updates or appends the named entry in the node's inner data and raises PropertyChanged
		/// when anything changed. With compareValue false every call counts as a change. With true,
		/// an equal value leaves the entry alone and returns false. An unknown node returns false
		/// and raises no event.
		/// </summary>
		public bool SetValue(Guid nodeId, string propertyName, object value, bool compareValue)
		{
			bool dataChanged = false;
			object oldValue = null;
			INodeData nd = null;
			int propName_nodeData_Index = -1;

			nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd != null)
			{
				// Only the first InnerDataCount slots are searched; the slots after them are spare
				// capacity.
				for (int i = 0; i < nd.InnerDataCount; i++)
				{
					if (nd.InnerData[i].PropertyName.Equals(propertyName))
					{
						propName_nodeData_Index = i;
						break;
					}
				}

				if (propName_nodeData_Index > -1)
				{
					oldValue = nd.InnerData[propName_nodeData_Index].Value;

					if ((!(compareValue)) || (!(valuesAreEqual(oldValue, value))))
					{
						dataChanged = true;
						// The entry is replaced as a whole, keeping the DataKind it had and
						// storing the new value.
						nd.InnerData[propName_nodeData_Index] = new InnerNodeData(propertyName, nd.InnerData[propName_nodeData_Index].DataKind, value);
					}
				}
				else
				{
					dataChanged = true;
					InnerNodeData[] curInnerNodeDataArr = nd.InnerData;
					// Passes count-1 so the helper can check whether slot InnerDataCount exists.
					// If it had to grow, the new array differs in length and is written back to
					// the record before the append.
					checkAndResizeArrayForAddItem(ref curInnerNodeDataArr, nd.InnerDataCount - 1);

					if (curInnerNodeDataArr.Length != nd.InnerData.Length)
					{
						nd.InnerData = curInnerNodeDataArr;
					}

					// A new property starts with DataKind Undefined and is placed right after the
					// last used slot.
					nd.InnerData[nd.InnerDataCount] = new InnerNodeData(propertyName, InnerDataKind.Undefined, value);
					nd.InnerDataCount++;
				}
			}

			if (dataChanged)
			{
				notifyPropertyChangedEvent(nd.NodeId, propertyName);
			}

			return dataChanged;
		}

		/// <summary>
		/// Maps a member lambda to its name and hands off to the string overload. Bodies that are
		/// not a member access throw.
		/// </summary>
		public bool SetValue<T>(Guid nodeId, Expression<Func<T>> propertySelector, object value, bool compareValue)
		{
			MemberExpression memberExpr = propertySelector.Body as MemberExpression;

			if (memberExpr == null)
			{
				throw new NullReferenceException("SetValue MemberExpression is null");
			}

			return SetValue(nodeId, memberExpr.Member.Name, value, compareValue);
		}

		public void SetNodeState(Guid nodeId, NodeStateType nodeState)
		{
			// The cast requires the NodeData class that Add creates. Other INodeData
			// implementations throw InvalidCastException. No event is raised.
			NodeData nodeData = (NodeData)GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nodeData.NodeState = nodeState;
		}

		public void SetLinkState(Guid nodeId, LinkStateType value)
		{
			INodeData nodeData = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nodeData != null)
			{
				nodeData.LinkState = value;
			}
		}

		/// <summary>
		/// Changes only the child's own link. The parent's child list is not updated here.
		/// </summary>
		public void SetParentId(Guid curId, Guid parentId)
		{
			INodeData curNodeData = GetData(curId, FFNodeVersionState.CurrentVersion);
			curNodeData.ParentId = parentId;
		}

		public void SetOwnerId(Guid curId, Guid ownerId)
		{
			INodeData curNodeData = GetData(curId, FFNodeVersionState.CurrentVersion);
			curNodeData.OwnerId = ownerId;
		}

		/// <summary>
		/// Appends childId to the parent's list, raises "ChildsCount" on the parent, and points the
		/// child's ParentId at the parent. It then runs the parent's OnAfterChildAdd and
		/// ChildNodeAdded handlers, and finally the child's NotifyOnAdd. Both ids must be
		/// registered. The child is not removed from any earlier parent's list.
		/// </summary>
		public void AddChildId(Guid curId, Guid childId)
		{
			INodeData curNodeData = GetData(curId, FFNodeVersionState.CurrentVersion);
			Guid[] data = curNodeData.ChildIds;
			// Same grow-and-write-back scheme as SetValue: the array is written back to the record
			// only if the helper replaced it.
			checkAndResizeArrayForAddItem(ref data, curNodeData.ChildIdsCount - 1);

			if (data.Length != curNodeData.ChildIds.Length)
			{
				curNodeData.ChildIds = data;
			}

			curNodeData.ChildIds[curNodeData.ChildIdsCount] = childId;
			curNodeData.ChildIdsCount++;

			notifyPropertyChangedEvent(curId, "ChildsCount");

			INodeData childData = GetData(childId, FFNodeVersionState.CurrentVersion);
			childData.ParentId = curId;

			INode childNode = GetNode(childId);
			((INodeDataManager)this).NotifyChildNodeAdded(curId, childId);
			childNode.NotifyOnAdd();
		}

		public void RemoveChildId(Guid curId, Guid childId)
		{
			throw new NotImplementedException();
		}

		public void SetChildIds(Guid nodeId, Guid[] childIds)
		{
			throw new NotSupportedException();
		}

		public void AddLinkId(Guid curId, Guid linkId)
		{
			throw new NotImplementedException();
		}

		public void RemoveLinkId(Guid curId, Guid linkId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Moves a node to a new id. It rewrites the id in the parent's child list, the ParentId of
		/// each child, and the record's own NodeId, then moves both current-version entries to the
		/// new key. Snapshot1 entries under the old id are dropped, not moved.
		/// </summary>
		public void ChangeNodeId(Guid curId, Guid newId)
		{
			int i;
			INodeData nodeData = GetData(curId, FFNodeVersionState.CurrentVersion);
			INodeData parentNodeData = GetData(nodeData.ParentId, FFNodeVersionState.CurrentVersion);

			if (parentNodeData != null)
			{
				for (i = 0; i < parentNodeData.ChildIdsCount; i++)
				{
					if (parentNodeData.ChildIds[i] == curId)
					{
						parentNodeData.ChildIds[i] = newId;
					}
				}
			}

			for (i = 0; i < nodeData.ChildIdsCount; i++)
			{
				INodeData childData = GetData(nodeData.ChildIds[i], FFNodeVersionState.CurrentVersion);
				childData.ParentId = newId;
			}

			nodeData.NodeId = newId;
			INodeData serachedData = _dataDict[new Tuple<Guid, FFNodeVersionState>(curId, FFNodeVersionState.CurrentVersion)];
			INode serachedNode = _nodesDict[new Tuple<Guid, FFNodeVersionState>(curId, FFNodeVersionState.CurrentVersion)];
			// Adding under the new key before removing the old one means an id that is already in
			// use throws before anything is removed. The parent, children and NodeId have already
			// been rewritten by then.
			_dataDict.Add(new Tuple<Guid, FFNodeVersionState>(newId, FFNodeVersionState.CurrentVersion), serachedData);
			_nodesDict.Add(new Tuple<Guid, FFNodeVersionState>(newId, FFNodeVersionState.CurrentVersion), serachedNode);
			_dataDict.Remove(new Tuple<Guid, FFNodeVersionState>(curId, FFNodeVersionState.CurrentVersion));
			_nodesDict.Remove(new Tuple<Guid, FFNodeVersionState>(curId, FFNodeVersionState.CurrentVersion));

			if (_dataDict.ContainsKey(new Tuple<Guid, FFNodeVersionState>(curId, FFNodeVersionState.Snapshot1)))
			{
				_dataDict.Remove(new Tuple<Guid, FFNodeVersionState>(curId, FFNodeVersionState.Snapshot1));
			}

			if (_nodesDict.ContainsKey(new Tuple<Guid, FFNodeVersionState>(curId, FFNodeVersionState.Snapshot1)))
			{
				_nodesDict.Remove(new Tuple<Guid, FFNodeVersionState>(curId, FFNodeVersionState.Snapshot1));
			}
		}

		public void RemoveChild(Guid nodeId, Guid childId)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Searches only direct children for the first whose recorded NodeType matches. Recursive
		/// search throws NotSupportedException. Ids with no current data, such as spare slots, are
		/// skipped, and no match gives Guid.Empty.
		/// </summary>
		public Guid FindFirstId(Guid nodeId, Type targetType, bool recursive, MatchOptionsType matchOptions)
		{
			Guid resGuid = Guid.Empty;

			if (recursive)
			{
				throw new NotSupportedException();
			}

			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd != null)
			{
				INodeData tmpNodeData;

				// The whole array is walked, including capacity past ChildIdsCount. A null array
				// is treated as empty.
				foreach (Guid childID in (nd.ChildIds ?? new Guid[0]))
				{
					tmpNodeData = GetData(childID, FFNodeVersionState.CurrentVersion);

					if ((tmpNodeData != null) &&
						(matchType(tmpNodeData.NodeType, targetType, matchOptions)))
					{
						resGuid = tmpNodeData.NodeId;
						break;
					}
				}
			}

			return resGuid;
		}

		/// <summary>
		/// A miss returns null rather than looking up Guid.Empty.
		/// </summary>
		public INode FindFirst(Guid nodeId, Type targetType, bool recursive, MatchOptionsType matchOptions)
		{
			Guid id = FindFirstId(nodeId, targetType, recursive, matchOptions);

			if (id != Guid.Empty)
			{
				return GetNode(id);
			}

			return null;
		}

		public Guid FindNextId(Guid nodeId, Type targetType, bool recursive, MatchOptionsType matchOptions)
		{
			throw new NotSupportedException();
		}

		public INode FindNext(Guid nodeId, Type targetType, bool recursive, MatchOptionsType matchOptions)
		{
			return GetNode(FindNextId(nodeId, targetType, recursive, matchOptions));
		}

		/// <summary>
		/// Starts with the parent, so the node itself is never a match even when its type fits. It
		/// climbs until a type matches or a parent has no data.
		/// </summary>
		public Guid FindParentId(Guid nodeId, Type parentType, MatchOptionsType matchOptions)
		{
			Guid ret = Guid.Empty;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			while ((ret == Guid.Empty) && (nd != null))
			{
				nd = GetData(nd.ParentId, FFNodeVersionState.CurrentVersion);

				if ((nd != null) &&
					(matchType(nd.NodeType, parentType, matchOptions)))
				{
					ret = nd.NodeId;
				}
			}

			return ret;
		}

		/// <summary>
		/// On a miss the Guid.Empty result is passed to GetNode like any other id.
		/// </summary>
		public INode FindParent(Guid nodeId, Type parentType, MatchOptionsType matchOptions)
		{
			return GetNode(FindParentId(nodeId, parentType, matchOptions));
		}

		/// <summary>
		/// Same climb as FindParentId, but along OwnerId links. The start node is not tested.
		/// </summary>
		public Guid FindOwnerId(Guid nodeId, Type ownerType, MatchOptionsType matchOptions)
		{
			Guid ret = Guid.Empty;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			while ((ret == Guid.Empty) && (nd != null))
			{
				nd = GetData(nd.OwnerId, FFNodeVersionState.CurrentVersion);

				if ((nd != null) &&
					(matchType(nd.NodeType, ownerType, matchOptions)))
				{
					ret = nd.NodeId;
				}
			}

			return ret;
		}

		public INode FindOwner(Guid nodeId, Type ownerType, MatchOptionsType matchOptions)
		{
			return GetNode(FindOwnerId(nodeId, ownerType, matchOptions));
		}

		/// <summary>
		/// Increments the nesting counter. The Frozen event fires only on the 0→1 step, so nested
		/// calls notify once. Example: Begin, Begin, End, End gives one Frozen and one Free. The
		/// counter is shared with BeginUpdate and EndUpdate.
		/// </summary>
		public void BeginEdit(Guid nodeId)
		{
			INodeData nd = null;
			nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.OpenBeginEdits++;
			EventHandler<FFUpdateStateEventArgs> evtHandler = null;
			INode curNode = null;
			bool notifyChange = false;

			if (nd.OpenBeginEdits == 1)
			{
				curNode = GetNode(nodeId);
				evtHandler = nd.UpdateStateChangedHandler;
				notifyChange = evtHandler != null;
			}

			if (notifyChange)
			{
				evtHandler(curNode, new FFUpdateStateEventArgs(FFUpdateState.Frozen));
			}
		}

		/// <summary>
		/// Decrements the counter, never below zero. Only the 1→0 step raises Free. An extra
		/// EndEdit at zero does nothing.
		/// </summary>
		public void EndEdit(Guid nodeId)
		{
			EventHandler<FFUpdateStateEventArgs> evtHandler = null;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			INode curNode = null;
			bool notifyChange = false;

			nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd.OpenBeginEdits > 0)
			{
				nd.OpenBeginEdits--;

				if (nd.OpenBeginEdits == 0)
				{
					notifyChange = true;
				}
			}

			if (notifyChange)
			{
				curNode = GetNode(nodeId);
				evtHandler = nd.UpdateStateChangedHandler;
				notifyChange = evtHandler != null;

				if (notifyChange)
				{
					evtHandler(curNode, new FFUpdateStateEventArgs(FFUpdateState.Free));
				}
			}
		}

		/// <summary>
		/// Returns the position of the new child in the list: the count after the append, minus
		/// one. Example: two existing children give index 2. nd is the same record AddChildId
		/// updates, so it sees the new count.
		/// </summary>
		public int AddChild(Guid nodeId, Guid childId)
		{
			int ret = 0;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			AddChildId(nodeId, childId);

			ret = nd.ChildIdsCount - 1;
			return ret;
		}

		/// <summary>
		/// Deleting a child removes its id from this list and lowers ChildIdsCount, so always
		/// deleting slot 0 ends when the list is empty.
		/// </summary>
		public void DeleteChilds(Guid nodeId)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd.NodeId != Guid.Empty)
			{
				while (nd.ChildIdsCount > 0)
				{
					Delete(nd.ChildIds[0]);
				}
			}
		}

		/// <summary>
		/// Removes a node and its subtree. Children are deleted first, depth-first. Then the node's
		/// OnDelete runs, the parent is told, the current and snapshot entries are dropped, the id
		/// is compacted out of the parent's list, and the parent's OnAfterChildRemoved runs. The
		/// node must have current data.
		/// </summary>
		public void Delete(Guid nodeId)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd.NodeId != Guid.Empty)
			{
				// The parent node is fetched before any removal, so the final callback still has
				// it.
				INode parentNode = GetNode(nd.ParentId);

				//delete childs of node
				while (nd.ChildIdsCount > 0)
				{
					Delete(nd.ChildIds[0]);
				}

				// Reached only after the loop above has emptied the child list; each recursive
				// call compacts the list.
				INode curNode = GetNode(nodeId);
				curNode.OnDelete();

				// vom Parent über das Entfernen des ChildNodes informieren
				if (nd.ParentId != Guid.Empty)
				{
					((INodeDataManager)this).NotifyChildNodeRemoved(nd.ParentId, nodeId);
				}

				// The parent is notified before this point. NotifyChildNodeRemoved raises its
				// handler only while the child is still registered, so these removals have to come
				// after it.
				if (_dataDict.ContainsKey(createDictKey(nodeId, FFNodeVersionState.CurrentVersion)))
				{
					_dataDict.Remove(createDictKey(nodeId, FFNodeVersionState.CurrentVersion));
				}

				if (_nodesDict.ContainsKey(createDictKey(nodeId, FFNodeVersionState.CurrentVersion)))
				{
					_nodesDict.Remove(createDictKey(nodeId, FFNodeVersionState.CurrentVersion));
				}

				if (_dataDict.ContainsKey(createDictKey(nodeId, FFNodeVersionState.Snapshot1)))
				{
					_dataDict.Remove(createDictKey(nodeId, FFNodeVersionState.Snapshot1));
				}

				if (_nodesDict.ContainsKey(createDictKey(nodeId, FFNodeVersionState.Snapshot1)))
				{
					_nodesDict.Remove(createDictKey(nodeId, FFNodeVersionState.Snapshot1));
				}

				//remove child-id in parent nodes child-list
				INodeData parentData = GetData(nd.ParentId, FFNodeVersionState.CurrentVersion);

				if ((parentData != null) && (parentData.NodeId != Guid.Empty))
				{
					int index = -1;

					for (int i = 0; i < parentData.ChildIdsCount; i++)
					{
						if (parentData.ChildIds[i] == nodeId)
						{
							index = i;
							break;
						}
					}

					if (index > -1)
					{
						Guid[] temp = parentData.ChildIds;
						// The ref stays the same array object, because nothing is resized. The
						// shift therefore acts directly on the parent's stored ChildIds.
						removeItemFromArray(ref temp, parentData.ChildIdsCount - 1, index);
						parentData.ChildIdsCount--;
					}
				}

				if ((curNode != null) && (parentNode != null))
				{
					parentNode.OnAfterChildRemoved(curNode);
				}
			}
		}

		/// <summary>
		/// An id or version with no entry gives null. Snapshot1 never has a node entry, because
		/// CreateBackup stores data only.
		/// </summary>
		public INode GetNode(Guid nodeId, FFNodeVersionState targetVersion = FFNodeVersionState.CurrentVersion)
		{
			INode ret = null;

			Tuple<Guid, FFNodeVersionState> searchKey = createDictKey(nodeId, targetVersion);

			if (!(_nodesDict.TryGetValue(searchKey, out ret)))
			{
				return null;
			}

			return ret;
		}

		/// <summary>
		/// A miss gives a null cast to T. A node of another type throws InvalidCastException.
		/// </summary>
		public T GetNode<T>(Guid nodeId, FFNodeVersionState targetVersion) where T : INode
		{
			return (T)GetNode(nodeId, targetVersion);
		}

		/// <summary>
		/// With a type, results are collected in a List of that type built by reflection. Its
		/// non-generic Add throws ArgumentException for a node not of that type, so a mismatch
		/// fails instead of being filtered. Missing ids contribute null entries in both branches.
		/// </summary>
		public INode[] GetNodes(Guid[] nodeIds, Type nodeType, FFNodeVersionState targetVersion)
		{
			if (nodeType == null)
			{
				List<INode> retValues = new List<INode>();

				foreach (Guid curId in nodeIds)
				{
					retValues.Add(GetNode(curId, targetVersion));
				}

				return retValues.ToArray();
			}
			else
			{
				Type constructedListType = typeof(List<>).MakeGenericType(nodeType);
				var retValues = (System.Collections.IList)Activator.CreateInstance(constructedListType);

				foreach (Guid curId in nodeIds)
				{
					retValues.Add(GetNode(curId, targetVersion));
				}

				INode[] result = new INode[retValues.Count];
				retValues.CopyTo(result, 0);
				return result;
			}
		}

		/// <summary>
		/// Keeps the order and length of nodeIds. Missing ids give null entries.
		/// </summary>
		public T[] GetNodes<T>(Guid[] nodeIds, FFNodeVersionState targetVersion) where T : INode
		{
			List<T> retValues = new List<T>();

			foreach (Guid curId in nodeIds)
			{
				retValues.Add(GetNode<T>(curId, targetVersion));
			}

			return retValues.ToArray();
		}

		/// <summary>
		/// Every data lookup in the manager goes through here. A missing key gives null rather than
		/// throwing.
		/// </summary>
		public INodeData GetData(Guid nodeId, FFNodeVersionState targetVersion = FFNodeVersionState.CurrentVersion)
		{
			INodeData ret = null;

			Tuple<Guid, FFNodeVersionState> searchKey = createDictKey(nodeId, targetVersion);

			if (!(_dataDict.TryGetValue(searchKey, out ret)))
			{
				return null;
			}

			return ret;
		}

		public Guid GenerateID()
		{
			return Guid.NewGuid();
		}

		/// <summary>
		/// Registers a node under its own NodeID for the current version. Dictionary.Add throws for
		/// an id that is already present. The record copies the node's runtime type, id and state
		/// and starts with no parent or children.
		/// </summary>
		public void Add(INode node)
		{
			// The data key is reserved with null first. The filled record then replaces it through
			// the indexer.
			_dataDict.Add(createDictKey(node.NodeID, FFNodeVersionState.CurrentVersion), null);
			_nodesDict.Add(createDictKey(node.NodeID, FFNodeVersionState.CurrentVersion), node);

			NodeData nd = new NodeData();
			nd.NodeType = node.GetType();
			nd.NodeId = node.NodeID;
			nd.NodeState = node.NodeState;
			_dataDict[createDictKey(node.NodeID, FFNodeVersionState.CurrentVersion)] = nd;
		}

		#region INodeDataManager implementation

		public void LinkNodeTo(Guid nodeId, Guid ownerId, bool autoAddChilds)
		{
			throw new NotImplementedException("link support is not Implemented");
		}

		INode INodeDataManager.CreateLink(Guid nodeId, Guid ownerId, Guid parentId, bool autoAddChilds)
		{
			throw new NotImplementedException("link support is not Implemented");
		}

		/// <summary>
		/// Same null-aware rule as valuesAreEqual. A missing property reads as null, so it equals a
		/// null value.
		/// </summary>
		bool INodeDataManager.ValueIsEqual(Guid nodeId, string propertyName, object value)
		{
			object oldValue = GetValue(nodeId, propertyName);

			if ((value != null) && (oldValue != null))
			{
				return oldValue.Equals(value);
			}
			else
			{
				return (value == null) && (oldValue == null);
			}
		}

		/// <summary>
		/// Returns the member name of a lambda such as () =&gt; Title. The body must be a member
		/// access; other bodies throw.
		/// </summary>
		string INodeDataManager.GetPropertyName<T>(Expression<Func<T>> propertySelector)
		{
			MemberExpression memberExpr = propertySelector.Body as MemberExpression;
			return memberExpr.Member.Name;
		}

		/// <summary>
		/// Handlers are stored per node in its data record, so they are lost when the record is
		/// removed.
		/// </summary>
		void INodeDataManager.AddUpdateChangedHandler(Guid nodeId, EventHandler<FFUpdateStateEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.UpdateStateChangedHandler = (EventHandler<FFUpdateStateEventArgs>)Delegate.Combine(nd.UpdateStateChangedHandler, handler);
		}

		void INodeDataManager.RemoveUpdateChangedHandler(Guid nodeId, EventHandler<FFUpdateStateEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.UpdateStateChangedHandler = (EventHandler<FFUpdateStateEventArgs>)Delegate.Remove(nd.UpdateStateChangedHandler, handler);
		}

		int INodeDataManager.GetOpenUpdatesCount(Guid nodeId)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			return nd.OpenBeginEdits;
		}

		/// <summary>
		/// A nonzero nesting counter, whether from BeginEdit or BeginUpdate, reports Frozen.
		/// </summary>
		FFUpdateState INodeDataManager.GetCurrentUpdateState(Guid nodeId)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd.OpenBeginEdits != 0)
			{
				return FFUpdateState.Frozen;
			}
			else
			{
				return FFUpdateState.Free;
			}
		}

		/// <summary>
		/// Same counter and rule as BeginEdit: only the 0→1 step raises Frozen.
		/// </summary>
		void INodeDataManager.BeginUpdate(Guid nodeId)
		{
			bool notifyChanged = false;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.OpenBeginEdits += 1;
			notifyChanged = nd.OpenBeginEdits == 1;

			if (notifyChanged)
			{
				notifyUpdateChangedEvent(nodeId, FFUpdateState.Frozen);
			}
		}

		/// <summary>
		/// Only the 1→0 step raises Free. Calls at zero do nothing.
		/// </summary>
		void INodeDataManager.EndUpdate(Guid nodeId)
		{
			bool notifyChanged = false;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd.OpenBeginEdits > 0)
			{
				nd.OpenBeginEdits -= 1;
				notifyChanged = nd.OpenBeginEdits == 0;
			}

			if (notifyChanged)
			{
				notifyUpdateChangedEvent(nodeId, FFUpdateState.Free);
			}
		}

		void INodeDataManager.AddPropertyChangedHandler(Guid nodeId, PropertyChangedEventHandler handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd != null)
			{
				nd.PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(nd.PropertyChangedHandler, handler);
			}
		}

		void INodeDataManager.RemovePropertyChangedHandler(Guid nodeId, PropertyChangedEventHandler handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd != null)
			{
				nd.PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(nd.PropertyChangedHandler, handler);
			}
		}

		/// <summary>
		/// Raises the node's PropertyChanged handler with the node as sender. The node must have
		/// current data, because the handler read is not null-checked.
		/// </summary>
		void INodeDataManager.NotifyPropertyChanged(Guid nodeId, string propertyName)
		{
			PropertyChangedEventHandler evtHandler = null;
			INode curNode = null;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			curNode = GetNode(nodeId, FFNodeVersionState.CurrentVersion);
			evtHandler = GetData(nodeId, FFNodeVersionState.CurrentVersion).PropertyChangedHandler;

			if (evtHandler != null)
			{
				evtHandler(curNode, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Same as the string overload, with the name taken from a member lambda such as () =&gt;
		/// Title.
		/// </summary>
		void INodeDataManager.NotifyPropertyChanged<T>(Guid nodeId, Expression<Func<T>> propertySelector)
		{
			MemberExpression memberExpr = propertySelector.Body as MemberExpression;
			string propertyName = memberExpr.Member.Name;

			PropertyChangedEventHandler evtHandler = null;
			INode curNode = null;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			curNode = GetNode(nodeId, FFNodeVersionState.CurrentVersion);
			evtHandler = GetData(nodeId, FFNodeVersionState.CurrentVersion).PropertyChangedHandler;

			if (evtHandler != null)
			{
				evtHandler(curNode, new PropertyChangedEventArgs(propertyName));
			}
		}

		void INodeDataManager.AddInitStateChangedHandler(Guid nodeId, EventHandler<FFInitStateEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.InitStateChangedHandler = (EventHandler<FFInitStateEventArgs>)Delegate.Combine(nd.InitStateChangedHandler, handler);
		}

		void INodeDataManager.RemoveInitStateChangedHandler(Guid nodeId, EventHandler<FFInitStateEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.InitStateChangedHandler = (EventHandler<FFInitStateEventArgs>)Delegate.Remove(nd.InitStateChangedHandler, handler);
		}

		void INodeDataManager.AddInitializedHandler(Guid nodeId, EventHandler<EventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.InitializedHandler = (EventHandler<EventArgs>)Delegate.Combine(nd.InitializedHandler, handler);
		}

		void INodeDataManager.RemoveInitializedHandler(Guid nodeId, EventHandler<EventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.InitializedHandler = (EventHandler<EventArgs>)Delegate.Remove(nd.InitializedHandler, handler);
		}

		/// <summary>
		/// Events fire only when the state actually changes. A repeated state leaves curNode null
		/// and skips both handlers. The Initialized handler runs only for the Initialized state,
		/// after InitStateChanged.
		/// </summary>
		void INodeDataManager.SetInitState(Guid nodeId, FFInitializerState initState)
		{
			EventHandler<FFInitStateEventArgs> stateHandler = null;
			EventHandler<EventArgs> initedHandler = null;
			INode curNode = null;
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd.InitializerState != initState)
			{
				nd.InitializerState = initState;

				curNode = GetNode(nodeId, FFNodeVersionState.CurrentVersion);
				stateHandler = nd.InitStateChangedHandler;
				initedHandler = nd.InitializedHandler;
			}

			if (curNode != null)
			{
				if (stateHandler != null)
				{
					stateHandler(curNode, new FFInitStateEventArgs(initState));
				}

				if ((initState == FFInitializerState.Initialized) && (initedHandler != null))
				{
					initedHandler(curNode, EventArgs.Empty);
				}
			}
		}

		FFInitializerState INodeDataManager.GetInitState(Guid nodeId)
		{
			return GetData(nodeId, FFNodeVersionState.CurrentVersion).InitializerState;
		}

		void INodeDataManager.AddChildNodeAddedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.ChildNodeAddedHandler = (EventHandler<FFNodeEventArgs>)Delegate.Combine(nd.ChildNodeAddedHandler, handler);
		}

		void INodeDataManager.RemoveChildNodeAddedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.ChildNodeAddedHandler = (EventHandler<FFNodeEventArgs>)Delegate.Remove(nd.ChildNodeAddedHandler, handler);
		}

		/// <summary>
		/// Runs the parent's OnAfterChildAdd first, when both nodes exist, and then the
		/// ChildNodeAdded handlers, with the parent as sender.
		/// </summary>
		void INodeDataManager.NotifyChildNodeAdded(Guid nodeId, Guid childId)
		{
			EventHandler<FFNodeEventArgs> nChildAddedHandler = null;
			INode curNode = null;
			INode childNode = null;

			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			curNode = GetNode(nodeId, FFNodeVersionState.CurrentVersion);
			childNode = GetNode(childId, FFNodeVersionState.CurrentVersion);
			nChildAddedHandler = GetData(nodeId, FFNodeVersionState.CurrentVersion).ChildNodeAddedHandler;

			if ((curNode != null) && (childNode != null))
			{
				curNode.OnAfterChildAdd(childNode);
			}

			if (nChildAddedHandler != null)
			{
				nChildAddedHandler(curNode, new FFNodeEventArgs(childNode));
			}
		}

		void INodeDataManager.AddChildNodeRemovedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.ChildNodeRemovedHandler = (EventHandler<FFNodeEventArgs>)Delegate.Combine(nd.ChildNodeRemovedHandler, handler);
		}

		void INodeDataManager.RemoveChildNodeRemovedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.ChildNodeRemovedHandler = (EventHandler<FFNodeEventArgs>)Delegate.Remove(nd.ChildNodeRemovedHandler, handler);
		}

		/// <summary>
		/// The handler runs only while the child node is still registered. Delete therefore calls
		/// this before it drops the child's entries.
		/// </summary>
		void INodeDataManager.NotifyChildNodeRemoved(Guid nodeId, Guid childId)
		{
			EventHandler<FFNodeEventArgs> nChildRemovedHandler = null;
			INode curNode = null;
			INode childNode = null;

			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			curNode = GetNode(nodeId, FFNodeVersionState.CurrentVersion);
			childNode = GetNode(childId, FFNodeVersionState.CurrentVersion);

			if (childNode != null)
			{
				nChildRemovedHandler = GetData(nodeId, FFNodeVersionState.CurrentVersion).ChildNodeRemovedHandler;
			}

			if (nChildRemovedHandler != null)
			{
				nChildRemovedHandler(curNode, new FFNodeEventArgs(childNode));
			}
		}

		void INodeDataManager.AddFocusedChildChangedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.FocusedChildChangedHandler = (EventHandler<FFNodeEventArgs>)Delegate.Combine(nd.FocusedChildChangedHandler, handler);
		}

		void INodeDataManager.RemoveFocusedChildChangedHandler(Guid nodeId, EventHandler<FFNodeEventArgs> handler)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			nd.FocusedChildChangedHandler = (EventHandler<FFNodeEventArgs>)Delegate.Remove(nd.FocusedChildChangedHandler, handler);
		}

		/// <summary>
		/// Raises FocusedChildChanged on the parent, with the parent as sender and the child in the
		/// args.
		/// </summary>
		void INodeDataManager.NotifyFocusedChildChanged(Guid nodeId, Guid childId)
		{
			EventHandler<FFNodeEventArgs> focusedChildChangedHandler = null;
			INode curNode = null;
			INode childNode = null;

			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);
			curNode = GetNode(nodeId, FFNodeVersionState.CurrentVersion);
			childNode = GetNode(childId, FFNodeVersionState.CurrentVersion);
			focusedChildChangedHandler = GetData(nodeId, FFNodeVersionState.CurrentVersion).FocusedChildChangedHandler;

			if (focusedChildChangedHandler != null)
			{
				focusedChildChangedHandler(curNode, new FFNodeEventArgs(childNode));
			}
		}

		/// <summary>
		/// Makes the node the only focused child of its parent. Siblings that were focused are
		/// cleared, each with a "Focused" change event. Then the node is marked, its own change is
		/// raised, and the parent's FocusedChildChanged fires. A node that is already focused, or
		/// has no parent, is left as is.
		/// </summary>
		void INodeDataManager.SetFocus(Guid nodeId)
		{
			INodeData nd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			if (nd != null)
			{
				if ((!(nd.Focused)) && (nd.ParentId != Guid.Empty))
				{
					INodeData parentNd = GetData(nd.ParentId, FFNodeVersionState.CurrentVersion);

					for (int i = 0; i < parentNd.ChildIdsCount; i++)
					{
						Guid curChildId = parentNd.ChildIds[i];
						INodeData curChildNd = GetData(curChildId, FFNodeVersionState.CurrentVersion);

						if ((curChildNd.Focused))
						{
							curChildNd.Focused = false;
							((INodeDataManager)this).NotifyPropertyChanged(curChildId, "Focused");
						}
					}

					nd.Focused = true;
					((INodeDataManager)this).NotifyPropertyChanged(nodeId, "Focused");
					((INodeDataManager)this).NotifyFocusedChildChanged(nd.ParentId, nodeId);
				}
			}
		}

		/// <summary>
		/// Returns the first counted child marked Focused, or null when none is. Every child must
		/// have current data.
		/// </summary>
		INode INodeDataManager.GetFocusedChild(Guid nodeId)
		{
			INode ret = null;

			INodeData parentNd = GetData(nodeId, FFNodeVersionState.CurrentVersion);

			for (int i = 0; i < parentNd.ChildIdsCount; i++)
			{
				Guid curChildId = parentNd.ChildIds[i];
				INodeData curChildNd = GetData(curChildId, FFNodeVersionState.CurrentVersion);

				if ((curChildNd.Focused))
				{
					ret = GetNode(parentNd.ChildIds[i]);
					break;
				}
			}

			return ret;
		}

		T INodeDataManager.GetFocusedChild<T>(Guid nodeId)
		{
			// Casts the result; no focused child gives null, and a focused child of another type
			// throws InvalidCastException.
			return (T)((INodeDataManager)this).GetFocusedChild(nodeId);
		}

		#endregion
	}
}

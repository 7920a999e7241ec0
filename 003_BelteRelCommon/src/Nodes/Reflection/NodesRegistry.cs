/*
 * Keeps one RgsNode per node type, built by createNodeClassRegistryInfo on first request and
 * cached in a dictionary guarded by _registryLock, together with a shared INodeDataManager.
 * GetNodeInfo and RegisterNode both add a missing entry under the lock. Reset replaces the cache,
 * the lock and the data manager with new instances, which discards every earlier registration.
 */
using System;
using System.Collections.Generic;
using BelteRel.Common.Nodes.DataManager;
using BelteRel.Common.Nodes.Interfaces;

namespace BelteRel.Common.Nodes.Reflection
{
    public static partial class NodesRegistry
    {
        private static Object _registryLock = new Object();

        private static INodeDataManager _dataManager = new DefaultNodeDataManager();
        private static Dictionary<Type, RgsNode> _regDataNodes = new Dictionary<Type, RgsNode>();

        public static INodeDataManager GetDataManager()
        {
            return _dataManager;
        }

        public static void Reset()
        {
            _registryLock = new Object();
            _regDataNodes = new Dictionary<Type, RgsNode>();
            _dataManager = new DefaultNodeDataManager();
        }


        public static RgsNode GetNodeInfo(Type nodeType)
        {
            RgsNode returnValue = null;
            lock (_registryLock)
            {
                if (!_regDataNodes.ContainsKey(nodeType))
                {
                    returnValue = createNodeClassRegistryInfo(nodeType);
                    _regDataNodes.Add(nodeType, returnValue);
                }                
                // returnValue stays null only when the type was already cached, and then the
                // stored entry is returned.
                return (returnValue == null) ? _regDataNodes[nodeType] : returnValue;
            }
        }
        
        public static void RegisterNode(Type nodeType)
        {
            lock (_registryLock)
            {
                if (!_regDataNodes.ContainsKey(nodeType))
                {
                    _regDataNodes.Add(nodeType, createNodeClassRegistryInfo(nodeType));
                }
            }
        }
    }
}

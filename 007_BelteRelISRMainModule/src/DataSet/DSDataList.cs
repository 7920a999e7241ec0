/*
 * Base for list nodes that load, cache and refresh data nodes of one type from a DAO. When the
 * list is added, OnAdd builds a throwaway node of the type named by GetDataNodeType to learn its
 * DAO and record type. GetDataNode finds a node by ID or, on request, fetches the record inside a
 * DAO transaction, attaches a new node, loads it, and removes it again if read rights are missing.
 * RefreshData either walks the DAO's whole table or re-reads only the present children, as
 * FullTableRefresh decides, always between BeginUpdate and EndUpdate.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects;
using BelteRel.ISR.MainModule.Properties;
using FFNode = BelteRel.Common.Nodes.FFNode;

namespace BelteRel.ISR.MainModule.DataSet
{
    public abstract class DSDataList : DSBaseNode
    {
        /// <summary>
        /// Names the concrete node class this list holds; Activator must be able to create it with
        /// no arguments, since OnAdd and GetDataNode construct it that way.
        /// </summary>
        protected internal abstract Type GetDataNodeType();

        /// <summary>
        /// True makes RefreshData read every record from the DAO and add missing nodes; false makes
        /// it re-read only the children already present.
        /// </summary>
        protected internal abstract bool FullTableRefresh();

        protected override void OnAdd()
        {
            base.OnAdd();
            // This node is never attached; it only reports which DAO and record type the list
            // works with, and DataSet must already be reachable here.
            var tmpDataNode = (DSDataNode)Activator.CreateInstance(GetDataNodeType());
            DaoInstance = tmpDataNode.GetDaoInstance(DataSet.DaoFactory);
            DataObjectType = tmpDataNode.GetDataObjectType();
        }

        protected IDao DaoInstance { get; private set; }

        protected Type DataObjectType { get; private set; }

        /// <summary>
        /// Returns the node registered under dataNodeDsn, reading the record only when none exists
        /// and autoLoad is set. Guid.Empty yields a freshly constructed, unsaved record. Null comes
        /// back when the DAO finds nothing, when read rights are denied, or when autoLoad is false
        /// and no node is registered.
        /// </summary>
        protected internal virtual DSDataNode GetDataNode(Guid dataNodeDsn, bool autoLoad = true, bool update = false)
        {
            var dsNode = (DSDataNode)FFNode.GetNode(dataNodeDsn);
            // With update set, the existing node is deleted and looked up again, so a reload
            // happens only if that second lookup comes back empty.
            if (update && dsNode != null)
            {
                dsNode.Delete();
                dsNode = (DSDataNode) FFNode.GetNode(dataNodeDsn);
            }
            if (dsNode == null)
            {
                if (autoLoad)
                {
                    BeginUpdate();
                    try
                    {
                        dsNode = (DSDataNode)Activator.CreateInstance(GetDataNodeType());
                        var tmpType = dsNode.GetDataObjectType();
                        var tmpDao = dsNode.GetDaoInstance(DataSet.DaoFactory);
                        IPrimaryKey pkDataObject = null;
                        var transactionId = DataSet.DaoFactory.BeginTransaction();
                        try
                        {
                            if (dataNodeDsn != Guid.Empty)
                                pkDataObject = tmpDao.GetById(dataNodeDsn);
                            else
                                pkDataObject = (IPrimaryKey)Activator.CreateInstance(tmpType);
                            DataSet.DaoFactory.CommitTransaction(transactionId);
                        }
                        catch (Exception)
                        {
                            // On failure the transaction is rolled back and the exception passes
                            // on before any node has been attached.
                            DataSet.DaoFactory.RollbackTransaction(transactionId);
                            throw;
                        }
                        if (pkDataObject == null)
                            return null;
                        // A record with a non-empty DSN gets it as node ID before AddChild, then
                        // is loaded and checked for read rights; a record with an empty DSN is
                        // attached and loaded without the rights check or detail refresh.
                        if (pkDataObject.DSN != Guid.Empty)
                        {
                            dsNode.SetNodeID(pkDataObject.DSN);
                            AddChild(dsNode);
                            dsNode.LoadFromDataObject(pkDataObject);
                            if (!dsNode.IsAuthorized(BelteRel.Common.Enums.FFAuthorizationType.ReadData))
                            {
                                dsNode.Delete();
                                dsNode = null;
                            }
                            else
                            {
                                dsNode.RefreshDetails();
                            }
                        }
                        else
                        {
                            AddChild(dsNode);
                            dsNode.LoadFromDataObject(pkDataObject);
                        }
                    }
                    finally
                    {
                        EndUpdate();
                    }
                }
            }
            return dsNode;
        }

        protected internal override void RefreshData()
        {
            BeginUpdate();
            try
            {
                DSDataNode dsNode;
                if (FullTableRefresh())
                {
                    var tid = DataSet.DaoFactory.BeginTransaction();
                    try
                    {
                        foreach (var pkDataObject in DaoInstance.GetAll())
                        {
                            // With autoLoad false this is a pure lookup, so no extra DAO read or
                            // transaction starts per record.
                            dsNode = GetDataNode(pkDataObject.DSN, false, false);
                            if (dsNode == null)
                            {
                                dsNode = (DSDataNode)FFNode.CreateNode(GetDataNodeType(), pkDataObject.DSN);
                                AddChild(dsNode);
                            }
                            dsNode.LoadFromDataObject(pkDataObject);
                            // The rights check is skipped when the RunWithoutBelteRel setting is on.
                            if (!Properties.Settings.Default.RunWithoutBelteRel && !dsNode.IsAuthorized(BelteRel.Common.Enums.FFAuthorizationType.ReadData))
                                dsNode.Delete();
                        }
                    }
                    finally
                    {
                        DataSet.DaoFactory.CommitTransaction(tid);
                    }
                }
                else
                {
                    // A child whose record the DAO does not return is left as it was; the others
                    // are reloaded, marked stored when their DSN is non-empty, and then refresh
                    // their own data and details.
                    foreach (var dataNode in Childs())
                    {
                        var pkDataObject = DaoInstance.GetById(dataNode.NodeID);
                        if (pkDataObject != null)
                        {
                            dataNode.LoadFromDataObject(pkDataObject);
                            dataNode.IsStored = pkDataObject.DSN != Guid.Empty;
                            dataNode.RefreshData();
                            dataNode.RefreshDetails();
                        }
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        #region wrappers

        public new DSDataNode FirstChild()
        {
            return (DSDataNode)base.FirstChild();
        }
        public new DSDataNode LastChild()
        {
            return (DSDataNode)base.LastChild();
        }
        public new DSDataList NextSibling()
        {
            return (DSDataList)base.NextSibling();
        }

        public new DSDataList PrevSibling()
        {
            return (DSDataList)base.PrevSibling();
        }

        /// <summary>
        /// Sizes the array from the base child count, then fills it by following the sibling chain
        /// from FirstChild, so both views must agree on the number of children.
        /// </summary>
        public new DSDataNode[] Childs()
        {
            var tmpRes = new DSDataNode[base.Childs().Count()];
            var i = 0;
            var child = FirstChild();
            while (child != null)
            {
                tmpRes[i] = child;
                i++;
                child = child.NextSibling();
            }
            return tmpRes;
        }

        #endregion
    }
}

using System;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects;
using BelteRel.ISR.MainModule.DataSet.Enums;
using BelteRel.ISR.MainModule.DataSet.Event.Args;

namespace BelteRel.ISR.MainModule.DataSet
{
    /// <summary>
    /// A node that mirrors one record: it is loaded from and saved to its data object through the
    /// DAO the subclass names, and keyed by the record's DSN.
    /// </summary>
    public abstract class DSDataNode : ISRBaseNode
    {
        protected internal abstract Type GetDataNodeListType();

        protected internal abstract Type GetDataObjectType();

        protected internal abstract IDao GetDaoInstance(DaoFactory daoFactory);

        /// <summary>
        /// A data object with a DSN comes from the database, so the node counts as stored.
        /// </summary>
        protected internal virtual void LoadFromDataObject(IPrimaryKey dataObject)
        {
            IsStored = dataObject.DSN != Guid.Empty;
        }

        protected internal abstract void SaveToDataObject(IPrimaryKey dataObject);

        protected internal virtual bool IsAuthorized(FFAuthorizationType authType)
        {
            return true;
        }

        /// <summary>
        /// Writes the node into its record, inserting it when no row has the node's id yet. The
        /// record is filled before the transaction begins: filling ends an update of the node,
        /// whose listeners may read through the DAOs.
        /// </summary>
        public virtual void Save()
        {
            var daoFactory = DataSet.DaoFactory;
            var dao = GetDaoInstance(daoFactory);
            var state = IsStored ? DataNodeUpdatedState.Updated : DataNodeUpdatedState.New;
            var dataObject = dao.GetById(NodeID);
            SaveToDataObject(dataObject);
            var transactionId = daoFactory.BeginTransaction();
            try
            {
                dao.Save(dataObject);
            }
            catch
            {
                daoFactory.RollbackTransaction(transactionId);
                throw;
            }
            daoFactory.CommitTransaction(transactionId);
            IsStored = true;
            NotifySaved(state);
        }

        protected internal virtual void RefreshData()
        {
            var temp = DataRefreshed;
            if (temp != null)
                temp(this, EventArgs.Empty);
        }

        protected internal virtual void RefreshDetails()
        {
        }

        protected internal virtual void ResetDeletedChildsStates()
        {
        }

        protected internal virtual void DataNodeUpdated(DataNodeUpdatedState state)
        {
        }

        protected internal void NotifySaved(DataNodeUpdatedState state)
        {
            DataNodeUpdated(state);
            var temp = DataSaved;
            if (temp != null)
                temp(this, new DataNodeUpdatedStateEventArgs(state));
        }

        public void SetNodeID(Guid nodeId)
        {
            ((INode)this).SetNodeID(nodeId);
        }

        public bool IsStored
        {
            get { return GetValue(() => IsStored); }
            internal set { SetValue(() => IsStored, value); }
        }

        public new DSDataNode NextSibling()
        {
            return base.NextSibling() as DSDataNode;
        }

        public new DSDataNode PrevSibling()
        {
            return base.PrevSibling() as DSDataNode;
        }

        public ISRDataSet DataSet
        {
            get { return Root().DataSet; }
        }

        public DSDataList DataList
        {
            get { return FindParent<DSDataList>(MatchOptionsType.IsAssignable); }
        }

        public event EventHandler<EventArgs> DataRefreshed;

        public event EventHandler<DataNodeUpdatedStateEventArgs> DataSaved;
    }
}

using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using BelteRel.Common.Data;
using BelteRel.Common.Nodes;
using BelteRel.DataObjects;


namespace BelteRel.ISR.MainModule.DataSet.Priorities
{
    /// <summary>
    /// Summary description for DSPriority.
    /// </summary>
    public class DSPriority : DSDataNode
    {
        #region Properties

        /// <summary>
        /// ist vorbelegt
        /// </summary>
        public bool IsDefault
        {
            get { return GetValue<bool>(() => IsDefault); }
            internal set { SetValue(() => IsDefault, value); }
        }

        public string PriorityCaption
        {
            get { return GetValue<string>(() => PriorityCaption); }
            internal set { SetValue(() => PriorityCaption, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// returns the type of the containing DataNodeList instance
        /// </summary>
        protected internal override Type GetDataNodeListType()
        {
            return typeof(DSPriorityList);
        }

        /// <summary>Returns the type of the collected data object.</summary>
        protected internal override Type GetDataObjectType()
        {
            // Null because priorities are not backed by a data object of their own.
            return null;
        }

        /// <summary>Returns an instance of the ADao object that is used to load data from it.</summary>
        protected internal override BelteRel.DAL.Dao.IDao GetDaoInstance(DAL.DaoFactory daoFactory)
        {
            return null;
        }


        protected internal override void LoadFromDataObject(IPrimaryKey dataObject)
        {
        }

        protected internal override void SaveToDataObject(IPrimaryKey dataObject)
        {
        }
        #endregion
    }
}

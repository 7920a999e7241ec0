using System;
using BelteRel.Common;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects;
using System.Data.SqlClient;
using BelteRel.Common.Data;
using System.Data;


namespace BelteRel.ISR.MainModule.DataSet.ActivityStates
{
	/// <summary>
	/// Holds one activity state. DSActivityStateList fills it directly from its own query, so no
	/// data object type and no DAO are returned below.
	/// </summary>
	public class DSActivityState : DSDataNode
	{
		/// <summary>
		/// Wert des Aktivitätenstatus.
		/// </summary>
		public int ActivityStateValue { get; set; }

		/// <summary>
		/// Bezeichnung des Aktivitätenstatus.
		/// </summary>
		public string ActivityStateCaption { get; set; }

		protected internal override Type GetDataNodeListType()
		{
			return typeof(DSActivityStateList);
		}

		protected internal override Type GetDataObjectType()
		{
			return null;
		}

		/// <summary>
		/// Returns null, so there is no DAO through which this node could be loaded or saved.
		/// </summary>
		protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
		{
			return null;
		}

		protected internal override void LoadFromDataObject(IPrimaryKey dataObject)
		{
			// Nothing to do here (implementation will never be called).
			throw new NotImplementedException();
		}

		protected internal override void SaveToDataObject(IPrimaryKey dataObject)
		{
			// Nothing to do here (implementation will never be called).
			throw new NotImplementedException();
		}
	}
}

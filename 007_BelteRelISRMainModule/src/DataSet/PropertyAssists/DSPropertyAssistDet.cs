/*
 * Holds one detail row of a property assist. On load it copies four fields from PropertyAssistDet
 * into read-only properties, and it resolves its field-type node from the stored DSN whenever
 * asked. Saving it back throws.
 */
using System;
using BelteRel.Common;
using BelteRel.Common.Nodes;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;

namespace BelteRel.ISR.MainModule.DataSet.PropertyAssists
{
	public class DSPropertyAssistDet : DSSubDataNode<DSPropertyAssistList, DSPropertyAssist, PropertyAssistDet>
	{
		protected internal override void LoadFromDataObject(PropertyAssistDet dtaObj)
		{
			this.FieldTypeDSN = dtaObj.FieldTypeDsn;

			this.MandatoryField = dtaObj.MandatoryField;

			this.FieldTypeOPFilter = dtaObj.FieldTypeOPFilter;

			this.QuickSelEnabled = dtaObj.QuickSelEnabled;
		}
		protected internal override void SaveToDataObject(PropertyAssistDet dtaObj)
		{
			throw new NotSupportedException();
		}


		public bool MandatoryField { get; private set; }


		public Guid FieldTypeDSN { get; private set; }


		public string FieldTypeOPFilter { get; private set; }


		public bool QuickSelEnabled { get; private set; }

		/// <summary>
		/// Looked up on every read from FieldTypeDSN and never cached, so it returns whatever node
		/// is registered under that DSN at the time.
		/// </summary>
		public DSFieldType FieldType
		{
			get { return FFNode.GetNode<DSFieldType>(this.FieldTypeDSN); }
		}

		protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
		{
			return daoFactory.GetPropertyAssistDetDao();
		}
	}
}

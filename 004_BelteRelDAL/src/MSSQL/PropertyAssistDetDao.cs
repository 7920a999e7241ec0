/*
 * Reads EMSKDet rows, which link an EMSK entry to FLDART field types, and maps them onto
 * PropertyAssistDet objects. The details can be listed for one EMSK key in field type sort order,
 * or only those enabled for quick selection. Both lists go through the base class GetByCommand.
 * Every write path throws, and so does every member of the untyped IDao interface.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DataObjects;
using BelteRel.DataObjects.CRM;
using System.Collections.Generic;

namespace BelteRel.DAL.MSSQL
{
	internal class PropertyAssistDetDao : GenericDetDao<PropertyAssistDet>, IPropertyAssistDetDao
	{
		internal PropertyAssistDetDao(TransactionManager transactionManager)
			: base(transactionManager)
		{

		}

		internal override string GetTableName()
		{
			return "EMSKDet";
		}

		internal override DbCommand GetCommandForGetById(Guid dsn)
		{
			SqlCommand cmd = new SqlCommand("SELECT * FROM EMSKDet WHERE dsn=@DSN");
			cmd.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
			cmd.Parameters["DSN"].Value = dsn;
			return cmd;
		}

		internal override DbCommand GetCommandForGetAll()
		{
            SqlCommand cmd = new SqlCommand("select * from EMSKDet order by dsn");
            return cmd;
		}

		/// <summary>
		/// DSN and FieldTypeDsn are set through the Det base type, and the EMSK-specific columns
		/// are set on the derived type. EMSK_DSN is the key of the parent EMSK row.
		/// </summary>
		internal override PropertyAssistDet MapToDataObject(DataRow row, PropertyAssistDet dataObject)
		{
			((Det)dataObject).DSN = DataMapper.MapToGuid(row["DSN"]);
			((Det)dataObject).FieldTypeDsn = DataMapper.MapToGuid(row["FLDART_DSN"]);
			dataObject.PropertyAssistDSN = DataMapper.MapToGuid(row["EMSK_DSN"]);
			dataObject.MandatoryField = DataMapper.MapToBool(row["PFLICHTFELD"]);
			dataObject.Backcolor = DataMapper.MapToInt(row["BACKCOLOR"]);
			dataObject.FieldTypeOPFilter = DataMapper.MapToString(row["FLDARTOP_FILTER"]);
			dataObject.DefaultACL = DataMapper.MapToString(row["DEFAULT_ACL"]);
			dataObject.QuickSelEnabled = DataMapper.MapToBool(row["QUICKSEL_ENABLED"]);

			return dataObject;
		}

		internal override void MapToDatabase(PropertyAssistDet dataObject, DataRow row)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Both Save overloads throw NotSupportedException, so details cannot be stored through
		/// this class.
		/// </summary>
		public override PropertyAssistDet Save(PropertyAssistDet entity)
		{
			throw new System.NotSupportedException();
		}

		public override System.Collections.Generic.List<PropertyAssistDet> Save(System.Collections.Generic.List<PropertyAssistDet> entities)
		{
			throw new System.NotSupportedException();
		}

        /// <summary>
        /// The inner join drops any detail whose FLDART_DSN has no field type. Rows are sorted by
        /// FLDART.SORTIERUNG, which is a string column, so the order is textual: for example, "10"
        /// sorts before "9".
        /// </summary>
        public List<PropertyAssistDet> GetAllDetailsByIdOrderedByFieldTypeSortOrder(Guid propertyAssistDSN)
        {
            var sqlCmd = new SqlCommand();
            sqlCmd.CommandText = @"select EMSKDet.*
  from EMSKDet
  inner join FLDART
    on FLDART.DSN = EMSKDet.FLDART_DSN
 where EMSKDet.EMSK_DSN = @p1
 order by FLDART.SORTIERUNG";
            sqlCmd.Parameters.AddWithValue("p1", propertyAssistDSN);
            return GetByCommand(sqlCmd);
        }

        /// <summary>
        /// The untyped IDao members are implemented explicitly and throw. Callers must use the
        /// typed methods through the class or its own interface.
        /// </summary>
        IPrimaryKey IDao.GetById(System.Guid dsn)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        System.Collections.Generic.List<BelteRel.DataObjects.IPrimaryKey> IDao.GetAll()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        System.Collections.Generic.List<BelteRel.DataObjects.IPrimaryKey> IDao.GetByCommand(System.Data.Common.DbCommand dbCommand)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        IPrimaryKey IDao.Save(IPrimaryKey entity)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        System.Collections.Generic.List<BelteRel.DataObjects.IPrimaryKey> IDao.Save(System.Collections.Generic.List<BelteRel.DataObjects.IPrimaryKey> entities)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        void IDao.Delete(System.Collections.Generic.List<BelteRel.DataObjects.IPrimaryKey> entities)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        void IDao.Delete(IPrimaryKey entity)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// The join to emsk on emsk.DSN matches the same rows as filtering on emskdet.emsk_dsn
        /// directly. QUICKSEL_ENABLED is compared with the string '1', and the result has no ORDER
        /// BY, so its order is not fixed.
        /// </summary>
        public List<PropertyAssistDet> GetDetByPropertyAssistDSNAndWithQuickSelEnabled(Guid propertyAssistDSN)
        {
            string strSel = @"select emskdet.*
  from emsk
  inner join emskdet
    on emskdet.QUICKSEL_ENABLED = '1'
   and emskdet.emsk_dsn = emsk.dsn
 where emsk.DSN = @emskdsn ";
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = strSel;
            cmd.Parameters.AddWithValue("emskdsn", propertyAssistDSN);

            return this.GetByCommand(cmd);

        }
	}
}

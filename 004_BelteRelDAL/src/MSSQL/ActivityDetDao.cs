/*
 * Maps rows of the AKTDET table to and from ActivityDet objects for a generic detail-record base
 * class that loads, saves and deletes them. The base class calls the overridden table-name,
 * command and mapping methods, and this class adds a query by activity key and field-type key.
 * Save wraps the base save in one transaction on the shared transaction manager, so an exception
 * anywhere in the list rolls that transaction back before it is rethrown.
 */
using System;
using System.Collections.Generic;
using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using System.Data.Common;
using System.Data.SqlClient;
using BelteRel.DAL.MSSQL.Generics;
using System.Data;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// Dao class for ActivityDet object
    /// </summary>
    internal class ActivityDetDao : GenericDetDao<ActivityDet>, IActivityDetDao
    {
        internal ActivityDetDao(TransactionManager transactionManager) : base(transactionManager) { }

        #region IGenericDao<ActivityDet> Members

        internal override string GetTableName()
        {
            return "AKTDET";
        }

        /// <summary>
        /// The key goes in through a typed parameter, not into the SQL text, and the base class
        /// runs the returned command.
        /// </summary>
        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand cmd = new SqlCommand("SELECT * FROM AKTDET WHERE dsn=@DSN");
            cmd.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            cmd.Parameters["DSN"].Value = dsn;

            return cmd;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills the passed object from one AKTDET row and returns that same instance;
        /// von_str/bis_str feed FromInput/ToInput and von_num/bis_num feed FromNumber/ToNumber.
        /// </summary>
        internal override ActivityDet MapToDataObject(DataRow row, ActivityDet dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.ActivityDSN = DataMapper.MapToGuid(row["AKT_Dsn"]);
            dataObject.FieldTypeDsn = DataMapper.MapToGuid(row["Fldart_Dsn"]);
            dataObject.FieldTypeOptionDsn = DataMapper.MapToGuid(row["Fldartop_DSN"]);
            dataObject.FromInput = DataMapper.MapToString(row["von_str"]);
            dataObject.ToInput = DataMapper.MapToString(row["bis_str"]);
            dataObject.FromNumber = DataMapper.MapToDouble(row["von_num"]);
            dataObject.ToNumber = DataMapper.MapToDouble(row["bis_num"]);
            dataObject.Input = DataMapper.MapToString(row["Eingabe"]);
            dataObject.LinkDsn = DataMapper.MapToGuid(row["LINK_DSN"]);

            return dataObject;
        }

        internal override void MapToDatabase(ActivityDet dataObject, DataRow row)
        {
            // The key column is written only when it differs from the object's key. An object with
            // Guid.Empty first gets a new Guid, and that Guid goes into both the object and the
            // row. Example: the row holds key X and the object holds Empty, so they differ, a new
            // G is created and both end up with G. When the keys are equal, the key column stays
            // untouched.
            Guid dsn = DataMapper.MapToGuid(row["Dsn"]);
            if (!dsn.Equals(dataObject.DSN))
            {
                if (dataObject.DSN == Guid.Empty)
                {
                    dataObject.DSN = Guid.NewGuid();
                }
                row["Dsn"] = DataMapper.Map(dataObject.DSN);
            }

            row["AKT_Dsn"] = DataMapper.Map(dataObject.ActivityDSN);
            row["Fldart_Dsn"] = DataMapper.Map(dataObject.FieldTypeDsn);
            row["Fldartop_DSN"] = DataMapper.Map(dataObject.FieldTypeOptionDsn);
            // The three text columns go through the Map overload that takes DataLength._254, while
            // the Guid and number columns use the plain overload.
            row["Eingabe"] = DataMapper.Map(dataObject.Input, DataLength._254);
            row["von_str"] = DataMapper.Map(dataObject.FromInput, DataLength._254);
            row["bis_str"] = DataMapper.Map(dataObject.ToInput, DataLength._254);
            row["von_num"] = DataMapper.Map(dataObject.FromNumber);
            row["bis_num"] = DataMapper.Map(dataObject.ToNumber);
            row["LINK_DSN"] = DataMapper.Map(dataObject.LinkDsn);
        }

        #endregion

        #region IActivityDetDao Members

        /// <summary>
        /// Returns every detail row for one activity and one field type, ordered by DSN, each
        /// mapped into a new ActivityDet. If nothing matches, the list is empty rather than null.
        /// </summary>
        public List<ActivityDet> GetDetByFieldTypeDsn(Guid aktivityDsn, Guid fieldTypeDsn)
        {
            List<ActivityDet> list = new List<ActivityDet>();

            SqlCommand cmd = new System.Data.SqlClient.SqlCommand("SELECT * FROM AKTDET WHERE AKT_DSN=@aktDsn AND Fldart_Dsn=@feldartDsn Order By DSN");
            cmd.Parameters.Add("aktDsn", SqlDbType.UniqueIdentifier);
            cmd.Parameters["aktDsn"].Value = aktivityDsn;
            cmd.Parameters.Add("feldartDsn", SqlDbType.UniqueIdentifier);
            cmd.Parameters["feldartDsn"].Value = fieldTypeDsn;

            // The query runs through the same transaction manager as the rest of this DAO.
            DataTable dtblCustomer = DataManager.FillDataTable(cmd, _transactionManager);

            foreach (DataRow row in dtblCustomer.Rows)
            {
                if (dtblCustomer.Rows.Count > 0)
                {
                    ActivityDet dataObject = new ActivityDet();
                    dataObject = MapToDataObject(row, dataObject);

                    list.Add(dataObject);
                }
            }

            return list;
        }
        #endregion

        /// <summary>
        /// The transaction id is kept so that the commit or rollback targets the transaction begun
        /// here.
        /// </summary>
        public override List<ActivityDet> Save(List<ActivityDet> dets)
        {
            List<ActivityDet> list;

            int transactionId = this._transactionManager.BeginTransaction();
            try
            {
                list = base.Save(dets);

                this._transactionManager.CommitTransaction(transactionId);
            }
            catch (Exception)
            {
                this._transactionManager.RollbackTransaction(transactionId);
                // A bare throw rethrows the original exception with its stack trace once the
                // rollback is done.
                throw;
            }

            return list;
        }

        /// <summary>
        /// Unlike Save, this opens no transaction of its own, and exceptions from the base delete
        /// reach the caller unchanged.
        /// </summary>
        public override void Delete(List<ActivityDet> dets)
        {
            try
            {
                base.Delete(dets);
            }
            catch
            {
                throw;
            }
        }
    }
}

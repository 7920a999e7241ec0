/*
 * Reads and writes inquiry detail rows in ANFDET through GenericDetDao overrides. MapToDataObject
 * and MapToDatabase are the two directions of the column mapping, and MapToDatabase also assigns a
 * key to a detail that has none. Save opens its own transaction around the inherited save. It
 * commits only when that save returns and rolls back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    internal class InquiryDetDao : GenericDetDao<InquiryDet>, IInquiryDetDao
    {
        internal InquiryDetDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }
        internal override string GetTableName()
        {
            return "ANFDET";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand command = new SqlCommand("SELECT * FROM ANFDET WHERE dsn=@DSN");
            command.Parameters.Add("DSN", System.Data.SqlDbType.UniqueIdentifier);
            command.Parameters["DSN"].Value = dsn;
            return command;
        }

        internal override global::System.Data.Common.DbCommand GetCommandForGetAll()
        {
 	        throw new NotImplementedException();
        }

        internal override InquiryDet MapToDataObject(System.Data.DataRow row, InquiryDet dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.InquiryDsn = DataMapper.MapToGuid(row["Anf_Dsn"]);
            dataObject.FieldTypeDsn = DataMapper.MapToGuid(row["Fldart_Dsn"]);
            dataObject.FieldTypeOptionDsn = DataMapper.MapToGuid(row["Fldartop_DSN"]);
            dataObject.FromNumber = DataMapper.MapToDouble(row["von_num"]);
            dataObject.ToNumber = DataMapper.MapToDouble(row["bis_num"]);
            dataObject.Input = DataMapper.MapToString(row["Eingabe"]);
            dataObject.FromInput = DataMapper.MapToString(row["von_str"]);
            dataObject.ToInput = DataMapper.MapToString(row["bis_str"]);
            dataObject.LinkDsn = DataMapper.MapToGuid(row["LINK_DSN"]);
            dataObject.IsMustField = DataMapper.MapToBool(row["Muß"]);
            dataObject.Quantifier = DataMapper.MapToInt(row["Gewichtung"]);
            dataObject.ACL = DataMapper.MapToString(row["ACL"]);

            return dataObject;
        }

        internal override void MapToDatabase(InquiryDet dataObject, System.Data.DataRow row)
        {
            // The key is rewritten only when the row and the object disagree; a matching key is
            // left alone. If the object has no key yet (Guid.Empty), a new Guid is generated and
            // stored on the object itself. The caller's instance then carries the key that goes
            // into the row.
            Guid dsn = DataMapper.MapToGuid(row["Dsn"]);
            if (!dsn.Equals(dataObject.DSN))
            {
                if (dataObject.DSN == Guid.Empty)
                {
                    dataObject.DSN = Guid.NewGuid();
                }

                row["Dsn"] = DataMapper.Map(dataObject.DSN);
            }
            
            row["ANF_DSN"] = DataMapper.Map(dataObject.InquiryDsn);
            row["Fldart_Dsn"] = DataMapper.Map(dataObject.FieldTypeDsn);
            row["Fldartop_DSN"] = DataMapper.Map(dataObject.FieldTypeOptionDsn);
            // The three text inputs pass a length argument of 254 to DataMapper.Map, while the ACL
            // column is mapped without one.
            row["Eingabe"] = DataMapper.Map(dataObject.Input, 254);
            row["von_str"] = DataMapper.Map(dataObject.FromInput, 254);
            row["bis_str"] = DataMapper.Map(dataObject.ToInput, 254);
            row["von_num"] = DataMapper.Map(dataObject.FromNumber);
            row["bis_num"] = DataMapper.Map(dataObject.ToNumber);
            row["Muß"] = DataMapper.Map(dataObject.IsMustField);
            row["Gewichtung"] = DataMapper.Map(dataObject.Quantifier);
            row["ACL"] = DataMapper.Map(dataObject.ACL);
        }

        #region IGenericDetDao<InquiryDet> Members

        public override List<InquiryDet> Save(List<InquiryDet> dets)
        {
            List<InquiryDet> inquiryDetList;

            // BeginTransaction returns an id, which must be passed back to CommitTransaction or
            // RollbackTransaction to close that same transaction.
            int transactionId =_transactionManager.BeginTransaction();
            try
            {
                inquiryDetList = base.Save(dets);
                _transactionManager.CommitTransaction(transactionId);
            }
            catch (Exception)
            {
                // Any exception from the inherited save rolls the transaction back. The bare throw
                // then rethrows the original exception with its stack trace intact.
                _transactionManager.RollbackTransaction(transactionId);
                throw;

            }
            return inquiryDetList;
        }

        public override void Delete(List<InquiryDet> dets)
        {
            try
            {
                // Unlike Save, no transaction is opened here, and exceptions from the inherited
                // delete reach the caller unchanged.
                base.Delete(dets);
            }
            catch
            {
                throw;
            }
        }

        public override List<InquiryDet> GetAll()
        {
 	        throw new NotImplementedException();
        }

        #endregion
    }
}

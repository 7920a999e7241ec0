/*
 * Maps rows of the ANFMKM table, each pairing a characteristic (MKM_DSN) with a linked record
 * (LINK_DSN), to and from InquiryCharacteristic objects. The GenericDao overrides supply the table
 * name, the by-DSN and get-all commands and both mapping directions. GetByInquiryDSN selects all
 * rows linked to one inquiry.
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
    internal class InquiryCharacteristicDao : GenericDao<InquiryCharacteristic>, IInquiryCharacteristicDao
    {
        internal InquiryCharacteristicDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }
        internal override string GetTableName()
        {
            return "ANFMKM";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            string sql = "SELECT * FROM anfmkm WHERE dsn=@ANFMKMDSN";
            SqlCommand command = new SqlCommand(sql);
            // AddWithValue infers the SQL type from the Guid value, which gives uniqueidentifier.
            command.Parameters.AddWithValue("ANFMKMDSN", dsn);
            return command;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            string sql = "SELECT * FROM anfmkm ORDER BY dsn";
            return new SqlCommand(sql);
        }

        /// <summary>
        ///  Map a row to a data object
        /// </summary>
        internal override InquiryCharacteristic MapToDataObject(System.Data.DataRow row, InquiryCharacteristic dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.CharacteristicDSN = DataMapper.MapToGuid(row["MKM_DSN"]);
            dataObject.LinkDSN = DataMapper.MapToGuid(row["LINK_DSN"]);
            return dataObject;
        }

        /// <summary>
        /// Writes back exactly the three columns that MapToDataObject reads, so a read followed by
        /// a write keeps every mapped value.
        /// </summary>
        internal override void MapToDatabase(InquiryCharacteristic dataObject, System.Data.DataRow row)
        {
            row["DSN"] = DataMapper.Map(dataObject.DSN);
            row["MKM_DSN"] = DataMapper.Map(dataObject.CharacteristicDSN);
            row["LINK_DSN"] = DataMapper.Map(dataObject.LinkDSN);
        }



        #region IInquiryCharacteristicDao Members

        /// <summary>
        /// Explicit interface implementation: it can be called only through an
        /// IInquiryCharacteristicDao reference. It matches rows whose LINK_DSN equals the inquiry's
        /// DSN. The query has no ORDER BY, so row order is left to the server, and the command is
        /// handed to the inherited GetByCommand.
        /// </summary>
        List<InquiryCharacteristic> IInquiryCharacteristicDao.GetByInquiryDSN(Guid inquiryDSN)
        {
            string sql = "SELECT * FROM anfmkm WHERE link_dsn=@anfdsn";
            SqlCommand command = new SqlCommand(sql);
            command.Parameters.AddWithValue("anfdsn", inquiryDSN);

            return this.GetByCommand(command);
        }

        #endregion
    }
}

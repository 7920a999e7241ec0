/*
 * Maps the ANF inquiry table to Inquiry objects in both directions through GenericDao overrides.
 * Reading covers every column listed in MapToDataObject, while writing covers a smaller set.
 * Fields outside that set are taken from the row on read but never put back by this class.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DAL.MSSQL
{
    internal class InquiryDao : GenericDao<Inquiry>, IInquiryDao
    {
        internal InquiryDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }
        internal override string GetTableName()
        {
            return "ANF";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            string sql = "SELECT * FROM anf WHERE dsn=@ANFDSN";
            SqlCommand command = new SqlCommand(sql);
            command.Parameters.AddWithValue("ANFDSN", dsn);
            return command;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // Sorted by the KENNUNG identifier first and dsn second, so inquiries sharing an
            // identifier still come back in a fixed order.
            string sql = "SELECT * FROM anf ORDER BY kennung,dsn";
            return new SqlCommand(sql);
        }

        /// <summary>
        ///  Map a row to a data object
        /// </summary>
        internal override Inquiry MapToDataObject(System.Data.DataRow row, Inquiry dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.Identifier = DataMapper.MapToString(row["KENNUNG"]);
            dataObject.Active = DataMapper.MapToBool(row["AKTIV"]);
            dataObject.AddressDSN = DataMapper.MapToGuid(row["AD_DSN"]);
            dataObject.CreationDate = DataMapper.MapToDateTime(row["ANGELEGT"]);
            dataObject.Modified = DataMapper.MapToDateTime(row["TOUCH"]);
            dataObject.Department = DataMapper.MapToInt(row["ABTEILUNG"]);
            dataObject.ManualSelection = DataMapper.MapToString(row["MANUELL"]);
            dataObject.Notice = DataMapper.MapToString(row["NOTIZ"]);
            dataObject.Priority = DataMapper.MapToInt(row["PRIORITÄT"]);
            dataObject.ProspectHeadline = DataMapper.MapToString(row["PROSPECTHEADLINE"]);
            // The integer EART value is cast straight to TradeType. A C# enum cast accepts any
            // int, so a stored value with no named member still yields a TradeType instead of an
            // error.
            dataObject.TradeType = (TradeType)DataMapper.MapToInt(row["EART"]);
            dataObject.Transfer = DataMapper.MapToBool(row["TRANSFER"]);
            dataObject.ACL = DataMapper.MapToString(row["ACL"]);
            dataObject.OwnerDSN = DataMapper.MapToGuid(row["NEU_BEN_DSN"]);
            dataObject.Modifier_DSN = DataMapper.MapToGuid(row["ÄN_BEN_DSN"]);
            dataObject.PropertyAssistDSN = DataMapper.MapToGuid(row["EMSK_DSN"]);

            return dataObject;
        }

        /// <summary>
        /// MANUELL, NOTIZ, PROSPECTHEADLINE and TRANSFER are read but not written here, so whatever
        /// the row already holds in those columns stays. Unlike InquiryDetDao, the DSN is copied as
        /// it is and no new key is generated.
        /// </summary>
        internal override void MapToDatabase(Inquiry dataObject, System.Data.DataRow row)
        {
            row["DSN"] = DataMapper.Map(dataObject.DSN);
            row["Kennung"] = DataMapper.Map(dataObject.Identifier);
            row["Angelegt"] = DataMapper.Map(dataObject.CreationDate);
            row["NEU_BEN_DSN"] = DataMapper.Map(dataObject.OwnerDSN);
            row["ÄN_Ben_DSN"] = DataMapper.Map(dataObject.Modifier_DSN);
            row["Touch"] = DataMapper.Map(dataObject.Modified);
            row["AKTIV"] = DataMapper.Map(dataObject.Active);
            // The enum is stored as its underlying int, the reverse of the cast in
            // MapToDataObject.
            row["EART"] = DataMapper.Map((int)dataObject.TradeType);
            row["ACL"] = DataMapper.Map(dataObject.ACL);
            row["AD_DSN"] = DataMapper.Map(dataObject.AddressDSN);
            row["EMSK_DSN"] = DataMapper.Map(dataObject.PropertyAssistDSN);
            row["ABTEILUNG"] = DataMapper.Map(dataObject.Department);
            row["PRIORITÄT"] = DataMapper.Map(dataObject.Priority);
        }
    }
}

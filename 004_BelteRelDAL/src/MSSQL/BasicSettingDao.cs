/*
 * Reads basic settings from the STD table for the generic DAO base class. Only the key, the two MM
 * file columns and Firma1Internet are mapped into BasicSetting. Both the by-key and the full query
 * sort by dsn.
 */
using System;
using BelteRel.DataObjects.CRM;
using BelteRel.DAL.MSSQL.Generics;
using BelteRel.DAL.Dao;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.MSSQL
{
    /// <summary>
    /// Dao class for BasicSetting object
    /// </summary>
    internal class BasicSettingDao : GenericDao<BasicSetting>, IBasicSettingDao
    {
        internal BasicSettingDao(TransactionManager transactionManager) : base(transactionManager) { }

        #region IGenericDao<BasicSetting> Members

        internal override string GetTableName()
        {
            return "STD";
        }

        internal override DbCommand GetCommandForGetById(Guid dsn)
        {
            SqlCommand cmd = new SqlCommand("SELECT * FROM STD WHERE dsn=@DSN Order By dsn");
            cmd.Parameters.Add("DSN", SqlDbType.UniqueIdentifier);
            cmd.Parameters["DSN"].Value = dsn;

            return cmd;
        }

        internal override DbCommand GetCommandForGetAll()
        {
            // Ordering by dsn means a caller that takes the first row gets the setting with the
            // lowest key.
            SqlCommand cmd = new SqlCommand("SELECT * FROM std Order By dsn");

            return cmd;
        }

        /// <summary>
        /// Only these four columns are copied, and any further columns returned by SELECT * are not
        /// read.
        /// </summary>
        internal override BasicSetting MapToDataObject(DataRow row, BasicSetting dataObject)
        {
            dataObject.DSN = DataMapper.MapToGuid(row["DSN"]);
            dataObject.MMFileLong = DataMapper.MapToString(row["MMDateiLang"]);
            dataObject.MMFileShort = DataMapper.MapToString(row["MMDateiKurz"]);
            dataObject.Office1Internet = DataMapper.MapToString(row["Firma1Internet"]);

            return dataObject;
        }

        internal override void MapToDatabase(BasicSetting dataObject, DataRow row)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

/*
 * Reads detail rows for one parent record from a detail table joined to FLDART, sorted by
 * FLDART.SORTIERUNG. The parent key column is derived from the table name, and the brochure
 * variant keeps only FLDART entries with Expose=1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using BelteRel.DAL.Dao;
using BelteRel.DAL.MSSQL.ObvaLix;
using BelteRel.DataObjects.CRM;

namespace BelteRel.DAL.MSSQL.Generics
{

	/// <summary>
	/// The constraint T : Det, new() lets the class create and map one instance per result row.
	/// </summary>
	internal abstract class GenericDetDao<T> : GenericDao<T>
        where T : Det, new()
	{
        protected GenericDetDao(TransactionManager transactionManager)
            : base(transactionManager)
        {
        }

		public List<T> GetAllDetailsById(Guid dsn, Guid currentUserDsn)
		{
			List<T> results = new List<T>();

			string tableName = this.GetTableName();
			string _sql;
			// The filter column is the upper-cased table name with every "DET" removed, followed
			// by "_Dsn". For example, a table named ObjDet gives OBJ_Dsn.
			_sql = "SELECT * FROM " + tableName + " INNER JOIN FLDART ON FLDART.DSN = " + tableName + ".Fldart_Dsn WHERE ("
					+ tableName + "."
					+ tableName.ToUpper().Replace("DET", "") + "_Dsn = @varDsn) ORDER BY FLDART.SORTIERUNG";

            SqlCommand cmd = new SqlCommand(_sql);

			cmd.Parameters.Add("varDsn", SqlDbType.UniqueIdentifier);
			cmd.Parameters["varDsn"].Value = dsn;

			DataTable table = DataManager.FillDataTable(cmd, _transactionManager);

			foreach (DataRow row in table.Rows)
			{
				if (table.Rows.Count > 0)
				{
					T itemT = new T();
					itemT = this.MapToDataObject(row, itemT);
					results.Add(itemT);
				}
			}
			return results;
		}

        /// <summary>
        /// This query matches GetAllDetailsById except that it keeps only field types flagged
        /// Expose=1.
        /// </summary>
        public List<T> GetAllBrochureDetailsById(Guid dsn, Guid currentUserDsn)
        {
            List<T> results = new List<T>();

            string tableName = this.GetTableName();
            string sql = "SELECT * FROM " + tableName + " INNER JOIN FLDART ON FLDART.DSN = " + tableName + ".Fldart_Dsn WHERE ("
                    + tableName + "."
                    + tableName.ToUpper().Replace("DET", "") + "_Dsn = @varDsn) AND FLDART.Expose=1 ORDER BY FLDART.SORTIERUNG";

            SqlCommand command = new SqlCommand(sql);

            command.Parameters.Add("varDsn", SqlDbType.UniqueIdentifier);
            command.Parameters["varDsn"].Value = dsn;

            DataTable table = DataManager.FillDataTable(command, _transactionManager);

            foreach (DataRow row in table.Rows)
            {
                if (table.Rows.Count > 0)
                {
                    T itemT = new T();
                    itemT = this.MapToDataObject(row, itemT);
                    results.Add(itemT);
                }
            }
            return results;
        }
    }
}

/*
 * Runs SqlClient commands on connections lent by a TransactionManager. The methods that take a
 * manager borrow an open connection from it, point the command at that connection, attach the
 * manager's transaction through SetTransaction, and give the connection back in finally through
 * CloseConnection, even when the command fails. Reads fill a new DataTable through a
 * SqlDataAdapter, and writes let a SqlCommandBuilder generate insert and update commands from a
 * select. Table schemas come from a query that returns no rows and are cached by upper-cased name,
 * and GetEmptyTable hands out clones of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using BelteRel.DataObjects;
using System.Diagnostics;
using System.Data.Common;

namespace BelteRel.DAL.MSSQL.ObvaLix
{
    public static class DataManager
    {
        /// <summary>
        /// Keys are upper-cased, so "objdet" and "OBJDET" share one entry. Entries are never
        /// removed, and the static dictionary is shared across threads, hence the lock on each
        /// access.
        /// </summary>
        private static readonly Dictionary<string, DataTable> _TableStructureCache = new Dictionary<string, DataTable>();

        /// <summary>
        /// Use this method to get a table schema.
        /// </summary>
        /// <param name="tableName">The table to get.</param>
        /// <param name="transactionManager">The transaction manager.</param>
        /// <returns></returns>
        private static DataTable GetDataTable(string tableName, TransactionManager transactionManager)
        {
            DataTable dt = null;
            // The lock covers only the dictionary, not the query, so two threads missing the same
            // name may both query; the later write replaces the earlier entry.
            lock (_TableStructureCache)
                _TableStructureCache.TryGetValue(tableName.ToUpper(), out dt);
            if (dt == null)
            {
                // WHERE 1=2 matches no rows, so the filled table carries only the column
                // structure.
                string fldSQL = "SELECT * FROM " + QuoteTableName(tableName) + " WHERE 1=2";
                System.Data.SqlClient.SqlCommand command = new SqlCommand(fldSQL);
                dt = FillDataTable(command, transactionManager);
                lock (_TableStructureCache)
                    _TableStructureCache[tableName.ToUpper()] = dt;

            }
            return dt;
        }

        /// <summary>
        /// Quotes each dot-separated part on its own, so "dbo.OBJDET" becomes "[dbo].[OBJDET]";
        /// QuoteIdentifier also doubles any closing bracket inside a part.
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            SqlCommandBuilder quoter = new SqlCommandBuilder();
            string[] parts = tableName.Split('.');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = quoter.QuoteIdentifier(parts[i]);
            return string.Join(".", parts);
        }

        /// <summary>
        /// Gets the empty table.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="transactionManager">The transaction manager.</param>
        /// <returns>the table with its structure, but no content</returns>
        public static DataTable GetEmptyTable(string tableName, TransactionManager transactionManager)
        {

            // Clone copies the columns without rows, so callers can add rows without touching the
            // cached schema. TableName keeps the name as given, which InsertDataTable later reads.
            DataTable dt = DataManager.GetDataTable(tableName, transactionManager).Clone();
            dt.TableName = tableName;
            return dt;
        }

        /// <summary>
        /// The new row is not added to the table. NULLs in Int32, Byte and Double columns become
        /// zero; columns of other types keep their default or NULL.
        /// </summary>
        public static DataRow NewRowAndInit(DataTable dataTable)
        {

            DataRow row = dataTable.NewRow();
            foreach (DataColumn col in dataTable.Columns)
            {
                switch (col.DataType.ToString())
                {
                    case "System.Int32":
                    case "System.Byte":
                        if (row[col.ColumnName] == DBNull.Value) row[col.ColumnName] = 0;
                        break;
                    case "System.Double":
                        if (row[col.ColumnName] == DBNull.Value) row[col.ColumnName] = 0.0;
                        break;
                }
            }
            return row;
        }

        public static DataTable FillDataTable(System.Data.SqlClient.SqlCommand selectCommand, TransactionManager transactionManager)
        {
            DataTable dummyDataTable = new DataTable();

            SqlConnection connection = transactionManager.GetOpenConnection();

            try
            {
               
                selectCommand.Connection = connection;

                // SetTransaction returns the command to use, so its result replaces the local
                // reference before the adapter is built.
                selectCommand = transactionManager.SetTransaction(selectCommand);
                // Debug.WriteLine is compiled in only when DEBUG is defined, so release builds do
                // not log the SQL.
                Debug.WriteLine(selectCommand.CommandText);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                dataAdapter.Fill(dummyDataTable);
            }
            finally
            {
               
                transactionManager.CloseConnection(connection);
            }

            return dummyDataTable;
        }
        /// <summary>
        /// Uses a connection the caller owns, neither opens nor closes it, and attaches no
        /// transaction; if the connection is not open, the command never runs and an empty table
        /// comes back.
        /// </summary>
        public static DataTable FillDataTable(System.Data.SqlClient.SqlCommand selectCommand,SqlConnection  openConnection)
        {
            DataTable dummyDataTable = new DataTable();

            if (openConnection.State == ConnectionState.Open)
            {
                selectCommand.Connection = openConnection;
                Debug.WriteLine(selectCommand.CommandText);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                dataAdapter.Fill(dummyDataTable);
            }
            return dummyDataTable;
        }
        /// <summary>
        /// Fills the DataRow
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        public static DataRow FillDataRow(System.Data.SqlClient.SqlCommand command, TransactionManager transactionManager)
        {
         
           DataTable table = FillDataTable(command, transactionManager);
            // Null when nothing matches, otherwise only the first row, which stays attached to its
            // table.
            if (table.Rows.Count == 0)
                return null;
            return table.Rows[0];
        }

        /// <summary>
        /// The select command only describes the target table: SqlCommandBuilder derives the insert
        /// and update statements from it, which needs a primary key or unique column among the
        /// selected columns. Added rows become inserts and Modified rows updates.
        /// </summary>
        public static void UpdateRow(DataTable dataTable, System.Data.SqlClient.SqlCommand selectCommand, TransactionManager transactionManager)
        {
            SqlConnection connection = transactionManager.GetOpenConnection();
            try
            {
                selectCommand.Connection = connection;

 
                selectCommand = transactionManager.SetTransaction(selectCommand);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand);
                SqlCommandBuilder builder = new SqlCommandBuilder(dataAdapter);
                // Each generated command gets the transaction as well, since SqlClient will not
                // run a command without it on a connection that has a pending local transaction.
                dataAdapter.UpdateCommand = transactionManager.SetTransaction(builder.GetUpdateCommand());
                SqlCommand cmd=transactionManager.SetTransaction(builder.GetInsertCommand());
                dataAdapter.InsertCommand = cmd;
                dataAdapter.Update(dataTable);
               
            }
            finally
            {
                
                transactionManager.CloseConnection(connection);
            }

        }

        /// <summary>
        /// Inserts the data table.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        /// <param name="transactionManager">The transaction manager.</param>
        public static void InsertDataTable(DataTable dataTable, TransactionManager transactionManager)
        {
            // Nothing to insert, so it returns before borrowing a connection.
            if (dataTable == null || dataTable.Rows.Count == 0)
                return;


            SqlConnection connection = transactionManager.GetOpenConnection();
            try
            {
                // The table's own TableName picks the target, so the table should come from
                // GetEmptyTable or carry the correct name.
                string fldSQL = "SELECT * FROM " + QuoteTableName(dataTable.TableName) + " WHERE 1=2";
                SqlDataAdapter adp = new SqlDataAdapter(fldSQL, connection);
                adp.SelectCommand = transactionManager.SetTransaction(adp.SelectCommand);
                SqlCommandBuilder builder = new SqlCommandBuilder(adp);
               
                adp.UpdateCommand = transactionManager.SetTransaction(builder.GetUpdateCommand());
                adp.InsertCommand = transactionManager.SetTransaction(builder.GetInsertCommand());
                adp.Update(dataTable);
            }
            finally
            {
               
                transactionManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="transactionManager">The transaction manager.</param>
        /// <returns></returns>
        public static int ExecuteNonQuery(SqlCommand command, TransactionManager transactionManager)
        {

            SqlConnection connection = transactionManager.GetOpenConnection();
            try
            {
                command.Connection = connection;

                command = transactionManager.SetTransaction(command);
                return command.ExecuteNonQuery();
            }
            finally
            {
               
                transactionManager.CloseConnection(connection);
            }
        }

        public static object ExecuteScalar(SqlCommand command,TransactionManager transactionManager)
        {

            SqlConnection connection = transactionManager.GetOpenConnection();
            try
            {
                command.Connection = connection;

                command = transactionManager.SetTransaction(command);
                // Returns the first column of the first row, null when no row comes back and
                // DBNull when that value is NULL.
                return command.ExecuteScalar();
            }
            finally
            {
               
                transactionManager.CloseConnection(connection);
            }
        }

    }
}

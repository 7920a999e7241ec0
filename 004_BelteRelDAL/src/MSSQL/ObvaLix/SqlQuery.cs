/*
 * Lets callers build a parameterised SQL statement in a SqlQueryCommand and run it on the
 * connection and transaction of the shared TransactionManager. GetCommand hands out an empty
 * command, and the caller then sets its text and parameters. GetDataTable binds the wrapped
 * SqlCommand to an open connection, enlists it through SetTransaction, fills a DataTable and
 * closes the connection again.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BelteRel.DAL.Dao;

namespace BelteRel.DAL.MSSQL.ObvaLix
{
    internal class SqlQuery : ISqlQuery
    {
        #region Fields

        protected TransactionManager _transactionManager;

        #endregion

        #region Konstruktor

        internal SqlQuery(TransactionManager transactionManager)
        {
            _transactionManager = transactionManager;
        }

        #endregion

        #region ISqlQuery

        /// <summary>
        /// Gibt das SQL-Command Object zur erstllung und ausführen einer SQL abfrage zurück
        /// </summary>
        /// <returns>Erstellte Sql-Command Object</returns>
        public SqlQueryCommand GetCommand()
        {
            return new SqlQueryCommand();
        }

        /// <summary>
        /// Führt eine Datenbankabfrage aus und gibt das Ergebnis als DataTable zurück
        /// </summary>
        /// <param name="sqlQueryCommand">SqlQueryCommand-Objekt mit der Sql und den benötigten Parameter</param>
        /// <returns>Datatabelle mit den Ergebniss der SQl-Abfrage</returns>
        public DataTable GetDataTable(SqlQueryCommand sqlQueryCommand)
        {
            DataTable table = new DataTable();
            SqlConnection connection = _transactionManager.GetOpenConnection();
            try
            {
                // The connection is set before SetTransaction. The command it returns replaces the
                // wrapped one, so later runs of the same SqlQueryCommand use that command.
                sqlQueryCommand._Command.Connection = connection;
                sqlQueryCommand._Command = _transactionManager.SetTransaction(sqlQueryCommand._Command);
                SqlDataAdapter sqlDAdapter = new SqlDataAdapter(sqlQueryCommand._Command);
                sqlDAdapter.Fill(table);
            }
            finally
            {
                // Runs even when Fill throws, so the connection obtained above is handed back to
                // CloseConnection in every case.
                _transactionManager.CloseConnection(connection);
            }
            return table;
        }

        #endregion
    }

    /// <summary>
    /// Wraps one SqlCommand so callers outside this assembly can set text and parameters without
    /// access to the SqlCommand itself.
    /// </summary>
    public class SqlQueryCommand
    {
        #region Properties

        public string CommandText
        {
            get { return _Command.CommandText; }
            set { _Command.CommandText = value; }
        }

        #endregion

        #region Methods

        public void Clear()
        {
            // Resets both text and parameters so the same object can be reused for a new query.
            CommandText = "";
            _Command.Parameters.Clear();
        }

        public void CommandTextAdd(string text)
        {
            // Joins with one space. For example, "SELECT *" followed by "FROM obj" gives "SELECT *
            // FROM obj". Starting from empty text, the result begins with a space.
            CommandText = CommandText + " " + text;
        }

        public void ParametersAdd(string parameterName, object value)
        {
            // AddWithValue infers the SQL type from the runtime type of value; use the typed
            // overloads when the column type must be fixed.
            _Command.Parameters.AddWithValue(parameterName, value);
        }

        public void ParametersAdd(string parameterName, SqlDbType sqlDbType, object value)
        {
            _Command.Parameters.Add(parameterName, sqlDbType);
            _Command.Parameters[parameterName].Value = value;
        }

        public void ParametersAdd(string parameterName, SqlDbType sqlDbType, int size, object value)
        {
            // size sets the parameter's maximum length, as in the NVarChar(50) parameters used by
            // the DAOs.
            _Command.Parameters.Add(parameterName, sqlDbType, size);
            _Command.Parameters[parameterName].Value = value;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Internal so GetDataTable can attach the connection and transaction; each SqlQueryCommand
        /// starts with its own new SqlCommand.
        /// </summary>
        internal SqlCommand _Command = new SqlCommand();

        #endregion
    }
}

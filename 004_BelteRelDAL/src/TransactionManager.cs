/*
 * Holds one SqlConnection and one SqlTransaction for nested transaction scopes that are tracked by
 * a counter. BeginTransaction opens the connection and transaction only at the outermost level and
 * returns a number that the matching Commit or Rollback call must pass back, so scopes close
 * innermost first. A rollback in any inner scope sets a flag that turns the final outer commit
 * into a rollback. Data access code gets the shared connection through GetOpenConnection, attaches
 * the transaction with SetTransaction and hands it back to CloseConnection. CloseConnection keeps
 * that connection open while a transaction is active.
 */
using System;
using System.Data.SqlClient;

namespace BelteRel.DAL
{
    public class TransactionManager
    {
        #region private Members

        private readonly string _SqlConnectionString;
        private SqlConnection _Connection;
        private SqlTransaction _Transaction;
        /// <summary>
        /// Nesting depth: 0 means no open transaction, and each BeginTransaction adds one.
        /// </summary>
        private int _TransactionCounter;
        /// <summary>
        /// Set by any inner rollback and cleared only when a new outermost transaction begins.
        /// </summary>
        private bool _HasRollback;

        #endregion

        private readonly Guid _CurrentUserDSN;

        internal Guid CurrentUserDSN
        {
            get { return _CurrentUserDSN; }
        }

        internal TransactionManager(string belteRelPath)
        {
            _SqlConnectionString = MSSQL.ObvaLix.BelteRelDatabase.MakeConnetionString(belteRelPath);
            _CurrentUserDSN = Guid.Empty;
        }

        internal TransactionManager(string belteRelPath, Guid currentUserDsn)
        {
            _SqlConnectionString = MSSQL.ObvaLix.BelteRelDatabase.MakeConnetionString(belteRelPath);
            _CurrentUserDSN = currentUserDsn;
        }

        #region methodes
        public int BeginTransaction()
        {
            // Only the outermost call opens a connection and starts a transaction. For example,
            // Begin returns 1, a nested Begin returns 2, and both share one transaction.
            if (_TransactionCounter == 0)
            {
                _Connection = new SqlConnection(_SqlConnectionString);
                _Connection.Open();
                _Transaction = _Connection.BeginTransaction();
                _HasRollback = false;
            }
            _TransactionCounter++;
            return _TransactionCounter;
        }

        public void CommitTransaction(int transactionNumber)
        {
            // The number must match the current depth. For example, with depth 2, Commit(1)
            // throws, and Commit(2) must come first.
            if (transactionNumber != _TransactionCounter)
            {
                throw new Exception("Invalid Transaction number.");
            }

            _TransactionCounter--;
            if (_TransactionCounter < 0)
            {
                throw new Exception("CommitTransaction without BeginTransaction");
            }

            if (_TransactionCounter == 0)
            {
                // For example, Begin gives 1, Begin gives 2, and Rollback(2) sets the flag.
                // Commit(1) then rolls the whole transaction back instead of committing.
                if (_HasRollback)
                    _Transaction.Rollback();
                else
                    _Transaction.Commit();
                if (_Connection != null && _Connection.State != System.Data.ConnectionState.Closed)
                    _Connection.Close();
                _Transaction = null;
                _Connection = null;
            }
        }

        public void RollbackTransaction(int transactionNumber)
        {
            if (transactionNumber != _TransactionCounter)
            {
                throw new Exception("Invalid Transaction number.");
            }

            _TransactionCounter--;

            if (_TransactionCounter < 0)
            {
                throw new Exception("RollbackTransaction without BeginTransaction");
            }
            _HasRollback = true;
            // An inner rollback only lowers the depth and sets the flag. The real rollback happens
            // when the outermost scope closes.
            if (_TransactionCounter == 0)
            {
                _Transaction.Rollback();
                if (_Connection != null && _Connection.State != System.Data.ConnectionState.Closed)
                    _Connection.Close();
                _Transaction = null;
                _Connection = null;
            }
        }

        internal bool HasTransaction()
        {
            return _TransactionCounter > 0;
        }

        internal int GetCurrentTransactionNumber()
        {
            return _TransactionCounter;
        }

        /// <summary>
        /// Reuses the stored connection if it is open. Otherwise it opens a new one and stores it,
        /// so later calls and CloseConnection see the same instance.
        /// </summary>
        internal SqlConnection GetOpenConnection()
        {
            if (_Connection != null)
            {
                if (_Connection.State == System.Data.ConnectionState.Open)
                    return _Connection;
            }
            _Connection = new SqlConnection(_SqlConnectionString);
            _Connection.Open();
            return _Connection;
        }

        internal void CloseConnection(SqlConnection connection)
        {
            // The shared connection is left open while a transaction is active, so later commands
            // can still use the transaction. Any other connection is closed.
            if (_TransactionCounter > 0 && connection.Equals(_Connection))
            {
            }
            else
            {
                if (connection != null && connection.State != System.Data.ConnectionState.Closed)
                    connection.Close();
            }
        }

        internal SqlCommand SetTransaction(SqlCommand command)
        {
            // With no open transaction, the command is returned unchanged and runs on its own.
            if (_Transaction != null) command.Transaction = _Transaction;
            return command;
        }

        #endregion
    }
}

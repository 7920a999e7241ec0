/*
 * Carries a remote read request with a table name and a DSN parsed as a GUID; the handler fills in
 * RemoteReadResult.
 */
using System;

namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFRemoteReadEventArgs : EventArgs
    {
        internal FFRemoteReadEventArgs(string tableName, string dsn)
        {
            this.TableName = tableName;
            // An empty DSN becomes Guid.Empty; any other text must be a valid GUID, and a null DSN
            // reaches the Guid constructor and throws.
            this.Dsn = dsn != string.Empty ? new Guid(dsn) : Guid.Empty;
        }

        public Guid Dsn { get; private set; }

        public string TableName { get; private set; }

        public string RemoteReadResult { get; set; }
    }
}

/*
 * Connects to an Access file through Jet OLE DB and fills tables from SQL text; InitConnection
 * must run first, since GetDataTable uses the connection it stores.
 */
using System.Data;
using System.Data.OleDb;

namespace BelteRel.Solution.Classic.Connectors
{
    /// <summary>
    /// Source database in an Access file (.mdb, DataSource) through the Jet provider.
    /// </summary>
    public class Access : BaseConnection
    {
        private OleDbConnection _con;

        public OleDbConnection Connection
        {
            get { return _con; }
        }

        public override bool InitConnection()
        {
            string con = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DataSource;
            con += ";User ID=" + User;
            con += ";Password=" + Password;
            _con = new OleDbConnection(con);
            // Open throws when the file cannot be opened, so a failure surfaces as an exception
            // rather than as false.
            _con.Open();
            return _con.State == ConnectionState.Open;
        }

        public override DataTable GetDataTable(string sql)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(sql, this.Connection);
            DataTable table = new DataTable();
            // Fill leaves an already open connection open, so it can serve later queries.
            da.Fill(table);
            return table;
        }
    }
}

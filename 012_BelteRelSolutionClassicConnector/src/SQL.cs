using System.Data;
using System.Data.SqlClient;

namespace BelteRel.Solution.Classic.Connectors
{
    /// <summary>
    /// Source database on a SQL Server: DataSource is the server, Database the catalog.
    /// </summary>
    public class SQL : BaseConnection
    {
        private SqlConnection _con;

        public SqlConnection Connection
        {
            get { return _con; }
        }

        /// <summary>
        /// The timeout is the connection timeout in seconds; the connection stays open for later queries.
        /// </summary>
        public bool InitConnection(int timeout)
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = DataSource;
            csb.InitialCatalog = Database;
            csb.UserID = User;
            csb.Password = Password;
            csb.ConnectTimeout = timeout;
            _con = new SqlConnection(csb.ConnectionString);
            _con.Open();
            return _con.State == ConnectionState.Open;
        }

        public override DataTable GetDataTable(string sql)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, this.Connection);
            da.SelectCommand.CommandTimeout = CommandTimeout;
            DataTable table = new DataTable();
            da.Fill(table);
            return table;
        }
    }
}

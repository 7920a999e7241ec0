/*
 * Opens an ODBC connection from DataSource, Database and optional credentials, then fills
 * DataTables from queries and pushes DataTable changes back. Both data methods use the stored
 * connection, so InitConnection has to run first.
 */
using System.Xml.Serialization;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

namespace BelteRel.Solution.Classic.Connectors
{
    public class Odbc : BaseConnection
    {
        #region Fields

        private OdbcConnection _con;

        #endregion Fields
         
        #region Constructor

        public Odbc() { }

        #endregion Constructor

        #region Properties

        public OdbcConnection Connection
        {
            get { return _con; }
        }

        #endregion Properties

        #region Methods

        public override bool InitConnection()
        {
            int timeout = 0;
            return InitConnection(timeout);
        }

        public bool InitConnection(int timeout)
        {
            OdbcConnectionStringBuilder csb = new OdbcConnectionStringBuilder();
            // DataSource goes in under the DBQ key and Database under Dsn, so Database names a
            // configured data source.
            csb.Add("DBQ", DataSource);
            csb.Add("Dsn", Database);
            // Credentials are added only when they are not empty, so empty values leave those keys
            // out of the connection string entirely.
            if (User != string.Empty)
                csb.Add("User ID", User);
            if (Password != string.Empty)
                csb.Add("Password", Password);
            _con = new OdbcConnection(csb.ConnectionString);
            
            _con.Open();
            if (_con.State == System.Data.ConnectionState.Open)
                return true;
            else
                return false;
        }

        public override DataTable GetDataTable(string sql)
        {
            OdbcDataAdapter da = new OdbcDataAdapter(sql, this.Connection);
            DataTable table = new DataTable();
            da.Fill(table);
            return table;
        }

        public void SaveDataTable(string sql, DataTable dt)
        {
            OdbcDataAdapter da = new OdbcDataAdapter(sql, this.Connection);
            // Creating the command builder on the adapter lets Update generate the insert, update
            // and delete statements from sql.
            OdbcCommandBuilder cb = new OdbcCommandBuilder(da);
            da.Update(dt);
        }

        #endregion Methods
    }
}

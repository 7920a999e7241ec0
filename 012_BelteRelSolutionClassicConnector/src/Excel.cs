/*
 * Connects to an Excel workbook through the Jet 4.0 OLE DB provider, reads query results into a
 * DataTable and writes a changed DataTable back. InitConnection must succeed before GetDataTable
 * or SaveDataTable, because both pass the connection it stores to a new OleDbDataAdapter.
 */
using System.Xml.Serialization;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

namespace BelteRel.Solution.Classic.Connectors
{
    public class Excel : BaseConnection
    {
        #region Fields

        private OleDbConnection _con;

        #endregion Fields
         
        #region Constructor

        public Excel() { }

        #endregion Constructor

        #region Properties

        public OleDbConnection Connection
        {
            get { return _con; }
        }

        #endregion Properties

        #region Methods

        public override bool InitConnection()
        {
            string con = string.Empty;
            // DataSource is the workbook path, and Extended Properties Excel 8.0 selects the Excel
            // 97–2003 file format.
            con += "Provider=Microsoft.Jet.OLEDB.4.0;";           
            con += "Data Source=" + DataSource;            
            con += ";User ID=" + User;
            con += ";Password=" + Password;
            con += ";Extended Properties=Excel 8.0";
            _con = new OleDbConnection(con);
            // Open throws on failure, so false comes back only if the state is not Open after a
            // successful call.
            _con.Open();
            return _con.State == ConnectionState.Open;
        }

        /// <summary>
        /// InitConnection must have run first, since Connection is null before that.
        /// </summary>
        public override DataTable GetDataTable(string sql)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(sql, this.Connection);
            DataTable table = new DataTable();
            da.Fill(table);
            return table;
        }

        public void SaveDataTable(string sql, DataTable dt)
        {
            OleDbDataAdapter da = new OleDbDataAdapter(sql, this.Connection);
            // The command builder attaches to the adapter and generates the insert, update and
            // delete commands from sql; without it, Update fails on any changed row.
            OleDbCommandBuilder cb = new OleDbCommandBuilder(da);
            da.Update(dt);
        }

        #endregion Methods
    }
}

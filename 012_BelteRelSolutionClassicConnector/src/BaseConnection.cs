/*
 * Defines the shared settings and default behaviour for the database connectors. Derived
 * connectors read DataSource, Database, User and Password when they build their connection
 * strings, and they override InitConnection and GetDataTable. The base versions connect to
 * nothing: they return false and an empty table. The init-state flag is kept apart from any real
 * connection.
 */
using System.Xml.Serialization;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;

namespace BelteRel.Solution.Classic.Connectors
{
    public class BaseConnection
    {
        #region Fields

        /// <summary>
        /// Changes only through SetInitState. The InitConnection overrides in Excel and Odbc never
        /// touch it, so callers must keep it in step themselves.
        /// </summary>
        private bool _initState;

        private string _dataSource;
        private string _database;
        private string _user;
        private string _password;
        /// <summary>
        /// Both timeouts default to 100000 and are plain stored values; setting them changes
        /// nothing else in this class.
        /// </summary>
        private int _connectionTimout = 100000;
        private int _commandTimeout = 100000;

        #endregion Fields

        #region Constructor

        public BaseConnection() { }

        #endregion Constructor

        #region Properties

        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        public string Database
        {
            get { return _database; }
            set { _database = value; }
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public int ConnectionTimout
        {
            get { return _connectionTimout; }
            set { _connectionTimout = value; }
        }

        public int CommandTimeout
        {
            get { return _commandTimeout; }
            set { _commandTimeout = value; }
        }

        #endregion Properties

        #region Methods

        public virtual bool InitConnection() 
        {
            return false;
        }

        public virtual DataTable GetDataTable(string sql)
        {
            return new DataTable();
        }
        
        public void SetInitState(bool initState)
        {
            _initState = initState;
        }

        public bool GetInitState()
        {
            return _initState;
        }

        #endregion Methods
    }
}

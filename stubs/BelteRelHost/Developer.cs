// Stand-in for the host's developer object FFDeveloper.Application and its base and tools objects:
// attached to a running host (BelteRel_SetApplication) or logged in as a connector.
using System.Runtime.InteropServices;
using ADODB;

namespace BelteRelHost
{
    [ProgId("FFDeveloper.Application")]
    public partial class Developer
    {
        private object application;

        /// <summary>0 none, 1 attached to the application, 2 connector (009 DevApplication.enumInitType).</summary>
        public int BelteRel_InitType => Host.InitType;
        public object BelteRel_Application => application;
        public string BelteRel_Folder => Host.Root;
        public Base oBase => new Base();
        public Tools oTools => new Tools();
        public Util oUtil => new Util();
        public DbIni oDbIni => new DbIni();
        public Blob oBlob => new Blob();

        public void BelteRel_SetApplication(object application)
        {
            this.application = application;
            Host.InitType = 1;
        }

        /// <summary>Logs in on the database of the given root folder as a user of BEN; the password is taken as given (008 checks it first).</summary>
        public void BelteRel_InitConnector(string path, string user, string password)
        {
            Host.Root = path.TrimEnd('\\', '/');
            Host.InitType = 0;
            if (Host.GetRecordset("SELECT DSN FROM BEN WHERE LOGIN_NAME = @p0", user).RecordCount != 1) return;
            Host.User = user;
            Host.InitType = 2;
            application = new Application();
        }
    }

    public partial class Base
    {
        public Recordset FF_GetRecordset(string sql) => Host.GetRecordset(sql);
        public void FF_UpdateRecordset(Recordset recordset) => Host.UpdateRecordset(recordset);
    }

    /// <summary>The developer tools; the jobs so far only fetch them.</summary>
    public partial class Tools { }
}

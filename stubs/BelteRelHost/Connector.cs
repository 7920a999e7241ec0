// Stand-in for the host members that the connectors (012) call: an activity by DSN, a recordset with the
// database password; ApplicationStarter uses the host's database access.
using System.Runtime.CompilerServices;
using ADODB;

[assembly: InternalsVisibleTo("ApplicationStarter")]

namespace BelteRelHost
{
    public partial class Application
    {
        /// <summary>The host checks the password against the database login; the stand-in's login is the one of SQL.INI.</summary>
        public Recordset GetRecordset(string sql, object password) => Host.GetRecordset(sql);
    }

    public partial class Developer
    {
        public Recordset AKT_FindByDSN(string dsn) => Host.GetRecordset("SELECT * FROM AKT WHERE DSN = @p0", dsn);
    }
}

/*
 * Pairs building a SqlQueryCommand with running one to get a DataTable.
 */
using System.Data;
using BelteRel.DAL.MSSQL.ObvaLix;

namespace BelteRel.DAL.Dao
{
    public interface ISqlQuery
    {
        SqlQueryCommand GetCommand();

        DataTable GetDataTable(SqlQueryCommand sqlQueryCommand);
    }
}

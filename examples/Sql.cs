// The examples' own reads of the CRM database, through 008's connection, with the values as parameters.
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BelteRel.Solution.Classic.Common.Database;

namespace Examples
{
    static class Sql
    {
        /// <summary>The first column of the rows the SQL reads, with the values as @p0, @p1 ...</summary>
        public static object[] Read(string sql, params object[] values)
        {
            var command = new SqlCommand(sql, Connectivity.GetConnection());
            command.Parameters.AddRange(values.Select((value, i) => new SqlParameter("@p" + i, value)).ToArray());
            using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                return reader.Cast<IDataRecord>().Select(record => record[0]).ToArray();
        }
    }
}

using System;
using System.Data.SqlClient;
using System.IO;
using BelteRel.Solution.Classic.Interop;

namespace BelteRel.Tests
{
    /// <summary>The SQL Server stand-in that .ci/run starts (README: "SQL Server stand-in").</summary>
    internal static class TestDatabase
    {
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("BELTEREL_SQL_CONNECTION")
            ?? "Data Source=127.0.0.1,14330;Initial Catalog=BelteRel;User ID=sa;Password=BelteRel";

        /// <summary>
        /// A new root folder whose SQL\SQL.INI points at ConnectionString: section LOGIN with SERVERNAME,
        /// DATABASENAME, LOGINNAME and PASSWORD, the password encrypted by CodingStringBelteRel.CryptString,
        /// lines ending in CR LF.
        /// </summary>
        public static string MakeRoot()
        {
            var connection = new SqlConnectionStringBuilder(ConnectionString);
            string root = Path.Combine(Path.GetTempPath(), "BelteRelRoot" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "SQL"));
            File.WriteAllText(Path.Combine(root, "SQL", "SQL.INI"), "[LOGIN]\r\nSERVERNAME=" + connection.DataSource
                + "\r\nDATABASENAME=" + connection.InitialCatalog + "\r\nLOGINNAME=" + connection.UserID
                + "\r\nPASSWORD=" + CodingStringBelteRel.CryptString(connection.Password) + "\r\n");
            return root;
        }
    }
}

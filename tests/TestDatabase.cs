using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BelteRel.Solution.Classic.Interop;

// Windows (WinForms under Mono) and the host stand-in's state are one per process: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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

        /// <summary>
        /// The root folder of the host stand-in, which reads BELTEREL_ROOT and the [Host] section of its BelteRelHost.ini once per
        /// process, so all test classes share it: a MakeRoot() whose user "tests" (a row of BEN) is logged in. A class adds the
        /// sections it needs to BelteRelHost.ini, and logs in as a user of its own through 008's connector where it needs one.
        /// </summary>
        public static readonly string HostRoot = StartHost();

        private static string StartHost()
        {
            string root = MakeRoot();
            Insert("BEN", "Login_Name", "tests");
            File.WriteAllText(Path.Combine(root, "BelteRelHost.ini"), "[Host]\r\nUser=tests\r\n");
            // What 008's connector login checks in the root folder.
            File.WriteAllText(Path.Combine(root, "BelteRel.exe"), "");
            File.Copy(Path.Combine(root, "SQL", "SQL.INI"), Path.Combine(root, "SQL", "sql.ini"));
            Environment.SetEnvironmentVariable("BELTEREL_ROOT", root);
            return root;
        }

        /// <summary>Runs the SQL with the values as @p0, @p1 ...</summary>
        public static void Execute(string sql, params object[] values) => ExecuteIn(null, sql, values);

        /// <summary>Runs the SQL in that database of the server (null: the CRM's), with the values as @p0, @p1 ...</summary>
        public static void ExecuteIn(string database, string sql, params object[] values)
        {
            using (var connection = new SqlConnection(database == null ? ConnectionString : new SqlConnectionStringBuilder(ConnectionString) { InitialCatalog = database }.ConnectionString))
            {
                connection.Open();
                var command = new SqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The rows the SQL selects, with the values as @p0, @p1 ...</summary>
        public static DataRow[] Rows(string sql, params object[] values)
        {
            var rows = new DataTable();
            using (var adapter = new SqlDataAdapter(sql, ConnectionString))
            {
                for (int i = 0; i < values.Length; i++) adapter.SelectCommand.Parameters.AddWithValue("p" + i, values[i]);
                adapter.Fill(rows);
            }
            return rows.Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>A new row with a new DSN and the values of the columns.</summary>
        public static Guid Insert(string table, string columns, params object[] values)
        {
            var dsn = Guid.NewGuid();
            Execute("INSERT INTO " + table + " (DSN, " + columns + ") VALUES (@p" + string.Join(", @p", Enumerable.Range(0, values.Length + 1)) + ")", new object[] { dsn }.Concat(values).ToArray());
            return dsn;
        }
    }
}

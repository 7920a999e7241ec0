using System;

namespace BelteRel.Tests
{
    /// <summary>The SQL Server stand-in that .ci/run starts (README: "SQL Server stand-in").</summary>
    internal static class TestDatabase
    {
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("BELTEREL_SQL_CONNECTION")
            ?? "Data Source=127.0.0.1,14330;Initial Catalog=BelteRel;User ID=sa;Password=BelteRel";
    }
}

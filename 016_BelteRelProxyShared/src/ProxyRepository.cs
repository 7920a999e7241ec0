/*
 * Loads and stores ProxySettings as a text value in the Ini table of a SQL Server database, under
 * the fixed section Proxy and key Configuration. A row is either global (Type 0) or tied to one
 * user DSN (Type 1 plus BEN_DSN), and GetType derives the type from whether the DSN Guid is empty.
 * GetSettings prefers the user row, falls back to the global row and parses the text with
 * ProxySettings.ParseString. SetSettings serializes with ProxySettings.ToString and replaces the
 * matching rows by deleting and then inserting inside one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BelteRel.Proxy.Shared
{
    public class ProxyRepository
    {
        public const string DbSection = "Proxy";
        public const string DbKey = "Configuration";
        
        private readonly string _connectionString;

        public ProxyRepository(string connectionString)
        {
            // Null and whitespace-only strings are both rejected, and the trimmed string is the
            // one stored.
            connectionString = (connectionString ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentNullException("connectionString");
            }
            _connectionString = connectionString;
        }

        public ProxySettings GetSettings(Guid? userDsn = null)
        {
            var proxySettings = string.Empty;
            // A null DSN and Guid.Empty behave the same and go straight to the global lookup.
            if (userDsn.GetValueOrDefault() != Guid.Empty)
            {
                proxySettings = GetIniValue(DbSection, DbKey, userDsn.GetValueOrDefault());
            }
            // Also reached when a user row exists but its value is empty, so an empty user entry
            // falls back to the global settings.
            if (string.IsNullOrEmpty(proxySettings))
            {
                proxySettings = GetIniValue(DbSection, DbKey);
            }
            // If neither row exists, the empty string parses to defaults: mode None, empty
            // address, port 0, and ask for credentials.
            return ProxySettings.ParseString(proxySettings);
        }

        public void SetSettings(ProxySettings settings, Guid? userDsn = null)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            SetIniValue(DbSection, DbKey, settings.ToString(), userDsn);
        }

        private string GetIniValue(string section, string key, Guid? userDsn = null)
        {
            if (section.Equals(string.Empty) || key.Equals(string.Empty))
            {
                return string.Empty;
            }

            var sql = "SELECT * FROM Ini WHERE Type=@Type AND Section=@Section AND [Key]=@Key";
            // The DSN filter is added only for a non-empty Guid, so the global lookup selects Type
            // 0 rows regardless of their BEN_DSN.
            if (userDsn.GetValueOrDefault() != Guid.Empty)
            {
                sql += " AND BEN_DSN=@Bendsn";
            }
            // If several rows match, the newest TOUCH comes first and only that row's value is
            // read.
            sql += " ORDER BY TOUCH DESC";

            using (var conn = new SqlConnection(_connectionString))
            {
                conn.Open();

                var cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add("Bendsn", SqlDbType.UniqueIdentifier).Value = userDsn.GetValueOrDefault();
                cmd.Parameters.Add("Section", SqlDbType.NVarChar, 50).Value = section;
                cmd.Parameters.Add("Key", SqlDbType.NVarChar, 50).Value = key;
                cmd.Parameters.Add("Type", SqlDbType.Int).Value = GetType(userDsn.GetValueOrDefault());

                using (var reader = cmd.ExecuteReader())
                {
                    if (!reader.HasRows)
                    {
                        return string.Empty;
                    }
                    reader.Read();
                    // The value column is read by name; a DBNull value becomes an empty string
                    // through ToString.
                    return reader["value"].ToString();
                }
            }
        }

        private int GetType(Guid id)
        {
            // Maps Guid.Empty to 0 (global) and any other Guid to 1 (per user).
            return id == Guid.Empty ? 0 : 1;
        }

        private void SetIniValue(string section, string key, string value, Guid? userDsn = null)
        {
            if (section.Equals(string.Empty) || key.Equals(string.Empty))
            {
                return;
            }
            // Null becomes empty, and surrounding whitespace is dropped before storing.
            value = (value ?? string.Empty).Trim();

            using (var conn = new SqlConnection(_connectionString))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    // Deleting first makes the later insert a replacement, leaving one row per
                    // section, key and scope.
                    var deleteCmdText = "DELETE Ini WHERE Type=@Type AND Section=@Section AND [Key]=@Key";
                    if (userDsn.GetValueOrDefault() != Guid.Empty)
                    {
                        deleteCmdText += " AND Ben_Dsn=@BenDsn";
                    }

                    var cmd = new SqlCommand(deleteCmdText, conn, transaction);
                    cmd.Parameters.Add("Bendsn", SqlDbType.UniqueIdentifier).Value = userDsn.GetValueOrDefault();
                    cmd.Parameters.Add("Section", SqlDbType.NVarChar, 50).Value = section;
                    cmd.Parameters.Add("Key", SqlDbType.NVarChar, 50).Value = key;
                    cmd.Parameters.Add("Type", SqlDbType.Int).Value = GetType(userDsn.GetValueOrDefault());
                    cmd.ExecuteNonQuery();

                    if (value == string.Empty)
                    {
                        return;
                    }

                    var insertCmdText = "INSERT INTO INI (Type, Section, [Key], BEN_DSN, TOUCH, Value) VALUES (@Type, @Section, @Key, @Bendsn, @Touch, @Value)";
                    // The same command and its parameters are reused, so Type, Section, Key and
                    // Bendsn carry over and only Touch and Value are added. Touch records the
                    // local time, so the newest row sorts first in GetIniValue.
                    cmd.CommandText = insertCmdText;
                    cmd.Parameters.Add("Touch", SqlDbType.DateTime).Value = DateTime.Now;
                    cmd.Parameters.Add("Value", SqlDbType.NText).Value = value;
                    cmd.ExecuteNonQuery();
                    // Committing makes the delete and the insert take effect together.
                    transaction.Commit();
                }
            }
        }
    }
}

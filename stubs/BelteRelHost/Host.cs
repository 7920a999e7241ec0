// Stand-in for the host application: what one running host holds for the whole process (root
// folder, logged-in user, active pane, panes), its ini files and its database access.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using ADODB;
using BelteRel.Solution.Classic.Interop;

namespace BelteRelHost
{
    /// <summary>
    /// Each ProgId lookup makes a new object, so the host's state lives here. The root folder is the
    /// environment variable BELTEREL_ROOT; &lt;root&gt;\BelteRelHost.ini gives [Host] User (login name of
    /// the logged-in user) and ActivePane, and per pane [&lt;pane&gt;] Row1, Row2 ... (the cells of its
    /// list rows, split by ';'). The database is the one of &lt;root&gt;\SQL\SQL.INI.
    /// </summary>
    internal static partial class Host
    {
        internal static string Root = (Environment.GetEnvironmentVariable("BELTEREL_ROOT") ?? "").TrimEnd('\\', '/');
        internal static string User = IniGet("Host", "User", "", SettingsFile);
        internal static string ActivePane = IniGet("Host", "ActivePane", "", SettingsFile);
        internal static int InitType;
        internal static readonly Dictionary<string, Pane> Panes = new Dictionary<string, Pane>(StringComparer.OrdinalIgnoreCase);

        internal static string SettingsFile => Root + @"\BelteRelHost.ini";

        internal static Pane Pane(string name)
        {
            if (!Panes.ContainsKey(name)) Panes[name] = new Pane(name);
            return Panes[name];
        }

        /// <summary>A key of an ini file as Windows reads it: section and key without case, the default when missing.</summary>
        internal static string IniGet(string section, string key, string defaultValue, string file)
        {
            string path = MapPath(file);
            if (!File.Exists(path)) return defaultValue;
            string[] lines = File.ReadAllLines(path);
            int line = FindKey(lines, section, key, out _);
            return line < 0 ? defaultValue : lines[line].Substring(lines[line].IndexOf('=') + 1).Trim();
        }

        internal static void IniWrite(string section, string key, string value, string file)
        {
            string path = MapPath(file);
            var lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            int line = FindKey(lines, section, key, out int sectionEnd);
            if (line >= 0) lines[line] = key + "=" + value;
            else
            {
                if (sectionEnd < 0) { lines.Add("[" + section + "]"); sectionEnd = lines.Count; }
                lines.Insert(sectionEnd, key + "=" + value);
            }
            File.WriteAllLines(path, lines);
        }

        // The line of the key (-1 if none) and the line after the section's last one (-1 if no such section).
        private static int FindKey(IList<string> lines, string section, string key, out int sectionEnd)
        {
            string current = null;
            sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) current = line.Substring(1, line.Length - 2).Trim();
                if (!Same(current, section)) continue;
                if (line.IndexOf('=') > 0 && Same(line.Substring(0, line.IndexOf('=')).Trim(), key)) return i;
                sectionEnd = i + 1;
            }
            return -1;
        }

        internal static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>A path as the callers write it for Windows (backslashes, any case) on this file system.</summary>
        internal static string MapPath(string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            string parent = Path.GetDirectoryName(path), name = Path.GetFileName(path);
            if (File.Exists(path) || Directory.Exists(path) || string.IsNullOrEmpty(parent)) return path;
            parent = MapPath(parent);
            if (Directory.Exists(parent))
                foreach (string entry in Directory.GetFileSystemEntries(parent))
                    if (Same(Path.GetFileName(entry), name)) return entry;
            return Path.Combine(parent, name);
        }

        private static SqlConnection Connect()
        {
            string ini = Root + @"\SQL\SQL.INI";
            var connection = new SqlConnection(new SqlConnectionStringBuilder
            {
                DataSource = IniGet("LOGIN", "SERVERNAME", "", ini),
                InitialCatalog = IniGet("LOGIN", "DATABASENAME", "", ini),
                UserID = IniGet("LOGIN", "LOGINNAME", "", ini),
                Password = CodingStringBelteRel.DeCryptString(IniGet("LOGIN", "PASSWORD", "", ini))
            }.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>The rows of the SQL (values as @p0, @p1 ...); GUIDs come as "{...}" strings, as ADO gives them.</summary>
        internal static Recordset GetRecordset(string sql, params object[] values)
        {
            var filled = new DataTable();
            using (SqlConnection connection = Connect())
            using (var adapter = new SqlDataAdapter(sql, connection))
            {
                for (int i = 0; i < values.Length; i++) adapter.SelectCommand.Parameters.AddWithValue("@p" + i, values[i]);
                adapter.Fill(filled);
            }
            DataTable table = filled.Clone();
            foreach (DataColumn column in table.Columns)
                if (column.DataType == typeof(Guid)) column.DataType = typeof(string);
            foreach (DataRow row in filled.Rows)
                table.Rows.Add(row.ItemArray.Select(value => value is Guid guid ? guid.ToString("B").ToUpperInvariant() : value).ToArray());
            table.AcceptChanges();
            table.ExtendedProperties["Sql"] = sql;
            table.ExtendedProperties["Values"] = values;
            return new RecordsetClass(table);
        }

        /// <summary>Writes the rows added, changed and deleted in a recordset back to the table of its SQL (with its values).</summary>
        internal static void UpdateRecordset(Recordset recordset)
        {
            DataTable table = ((RecordsetClass)recordset).Table;
            using (SqlConnection connection = Connect())
            using (var adapter = new SqlDataAdapter((string)table.ExtendedProperties["Sql"], connection))
            using (new SqlCommandBuilder(adapter))
            {
                var values = (object[])table.ExtendedProperties["Values"] ?? new object[0];
                for (int i = 0; i < values.Length; i++) adapter.SelectCommand.Parameters.AddWithValue("@p" + i, values[i]);
                adapter.RowUpdating += (sender, e) =>
                {
                    foreach (SqlParameter parameter in e.Command.Parameters)
                        if (parameter.SqlDbType == SqlDbType.UniqueIdentifier && parameter.Value is string text) parameter.Value = new Guid(text);
                };
                adapter.Update(table);
            }
        }
    }
}

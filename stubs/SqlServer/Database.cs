// SQL Server stand-in: the SQLite database file, its catalog of names, and the execution of
// translated statements for one session.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    sealed class ColumnInfo
    {
        public string Name;
        public string Type;
        public bool IsKey;
    }

    /// <summary>Tables and columns of the database, found by their folded names.</summary>
    sealed class Catalog
    {
        readonly Dictionary<string, string> _names = new Dictionary<string, string>();
        readonly Dictionary<string, List<ColumnInfo>> _tables = new Dictionary<string, List<ColumnInfo>>();

        public string Canonical(string name) => _names.TryGetValue(TSql.Fold(name), out var canonical) ? canonical : null;

        public ColumnInfo Column(string table, string column)
        {
            if (table == null || column == null || !_tables.TryGetValue(TSql.Fold(table), out var columns)) return null;
            string folded = TSql.Fold(column);
            return columns.FirstOrDefault(c => TSql.Fold(c.Name) == folded);
        }

        public static Catalog Read(SqliteConnection connection, SqliteTransaction transaction)
        {
            var catalog = new Catalog();
            var tables = new List<string>();
            using (var cmd = connection.CreateCommand())
            {
                cmd.Transaction = transaction;
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) tables.Add(reader.GetString(0));
            }
            foreach (var table in tables)
            {
                var columns = new List<ColumnInfo>();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    cmd.CommandText = "PRAGMA table_info([" + table + "])";
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                            columns.Add(new ColumnInfo { Name = reader.GetString(1), Type = reader.GetString(2), IsKey = reader.GetInt64(5) > 0 });
                }
                catalog._tables[TSql.Fold(table)] = columns;
                catalog._names[TSql.Fold(table)] = table;
                foreach (var column in columns) catalog._names.TryAdd(TSql.Fold(column.Name), column.Name);
            }
            return catalog;
        }
    }

    sealed class Database
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly ConcurrentDictionary<string, Regex> LikePatterns = new ConcurrentDictionary<string, Regex>();

        readonly string _path;
        public volatile Catalog Catalog;

        public Database(string path, string schemaFile)
        {
            _path = path;
            bool isNew = !File.Exists(path);
            using (var connection = Open())
            {
                Catalog = Catalog.Read(connection, null);
                if (isNew && schemaFile != null)
                {
                    using (var session = new Executor(this))
                        session.Run(File.ReadAllText(schemaFile), new Dictionary<string, object>(), _ => { });
                }
            }
        }

        public SqliteConnection Open()
        {
            var connection = new SqliteConnection("Data Source=" + _path + ";Default Timeout=30");
            connection.Open();
            connection.CreateCollation("CI", (a, b) => string.CompareOrdinal(FoldValue(a), FoldValue(b)));
            connection.CreateFunction("like", (string pattern, string value) =>
                pattern != null && value != null && LikePattern(pattern).IsMatch(TSql.Fold(value)));
            // getdate gives the local time as text in DateFormat, and newid gives an upper-case
            // text GUID, where SQL Server returns datetime and uniqueidentifier values.
            connection.CreateFunction("getdate", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture), false);
            connection.CreateFunction("left", (string text, long length) => text?.Substring(0, (int)Math.Min(text.Length, length)));
            connection.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "PRAGMA journal_mode=WAL";
                cmd.ExecuteNonQuery();
            }
            return connection;
        }

        /// <summary>Values compare as on a case-insensitive server; a GUID in braces equals the bare one.</summary>
        static string FoldValue(string value)
        {
            if (value.Length == 38 && value[0] == '{' && value[37] == '}') value = value.Substring(1, 36);
            return TSql.Fold(value);
        }

        static Regex LikePattern(string pattern) => LikePatterns.GetOrAdd(pattern, p =>
        {
            var regex = new System.Text.StringBuilder("^");
            p = TSql.Fold(p);
            for (int i = 0; i < p.Length; i++)
            {
                char c = p[i];
                if (c == '%') regex.Append(".*");
                else if (c == '_') regex.Append('.');
                else if (c == '[' && p.IndexOf(']', i) > i)
                {
                    int end = p.IndexOf(']', i);
                    regex.Append(p, i, end - i + 1);
                    i = end;
                }
                else regex.Append(Regex.Escape(c.ToString()));
            }
            return new Regex(regex.Append('$').ToString(), RegexOptions.Singleline);
        });

        public void Refresh(SqliteConnection connection, SqliteTransaction transaction) => Catalog = Catalog.Read(connection, transaction);
    }

    sealed class SqlError : Exception
    {
        public readonly int Number;

        public SqlError(int number, string message) : base(message)
        {
            Number = number;
        }
    }

    /// <summary>What one statement gave: a result set, a row count, or neither.</summary>
    sealed class Outcome
    {
        public List<ResultColumn> Columns;
        public List<object[]> Rows;
        public byte Command;
        public long? Count;
    }

    /// <summary>One session's connection, transaction and SET options.</summary>
    sealed class Executor : IDisposable
    {
        readonly Database _database;
        readonly SqliteConnection _connection;
        readonly List<string> _globalTempTables = new List<string>();
        public SqliteTransaction Transaction;
        public bool FmtOnly;
        public bool Browse;

        public Executor(Database database)
        {
            _database = database;
            _connection = database.Open();
        }

        /// <summary>
        /// A second Begin keeps the open transaction, so one Commit or Rollback ends it all. SQL
        /// Server instead counts nested BEGIN TRANSACTIONs and commits only at the outermost
        /// COMMIT.
        /// </summary>
        public void Begin() => Transaction = Transaction ?? _connection.BeginTransaction();

        public void Commit()
        {
            Transaction?.Commit();
            Transaction = null;
        }

        public void Rollback()
        {
            Transaction?.Rollback();
            Transaction = null;
        }

        public void Reset()
        {
            Rollback();
            FmtOnly = false;
            Browse = false;
        }

        public void Run(string batch, Dictionary<string, object> parameters, Action<Outcome> emit)
        {
            var values = parameters.ToDictionary(p => TSql.Fold(p.Key.TrimStart('@')), p => ToSqlite(p.Value));
            foreach (var tokens in TSql.Split(TSql.Tokenize(batch)))
            {
                var statement = TSql.Translate(tokens, _database.Catalog, name => values.TryGetValue(name, out var v) && v is string);
                // An exception leaves the loop, so no statement after a failing one runs. SQL
                // Server goes on with the batch after statement-level errors such as a duplicate
                // key.
                try
                {
                    emit(Execute(statement, values));
                }
                catch (SqliteException e)
                {
                    throw new SqlError(ErrorNumber(e.Message), e.Message);
                }
            }
        }

        /// <summary>
        /// Only four SQLite messages map to SQL Server error numbers. Any other failure gives
        /// 50000, where SQL Server reports its own specific number.
        /// </summary>
        static int ErrorNumber(string message)
        {
            if (message.Contains("no such table")) return 208;
            if (message.Contains("no such column")) return 207;
            if (message.Contains("UNIQUE constraint")) return 2627;
            if (message.Contains("syntax error")) return 102;
            return 50000;
        }

        Outcome Execute(Statement statement, Dictionary<string, object> values)
        {
            switch (statement.Kind)
            {
                case StatementKind.SetOption:
                    if (statement.Option == "FMTONLY") FmtOnly = statement.OptionOn;
                    if (statement.Option == "NO_BROWSETABLE") Browse = statement.OptionOn;
                    return new Outcome();
                case StatementKind.SelectInto:
                    return FmtOnly ? new Outcome() : SelectInto(statement, values);
            }
            if (FmtOnly && statement.Kind != StatementKind.Select) return new Outcome();

            var outcome = new Outcome { Command = CommandCode(statement.Kind) };
            using (var cmd = Command(statement.Sql, values))
            using (var reader = cmd.ExecuteReader())
            {
                if (reader.FieldCount > 0)
                {
                    outcome.Rows = new List<object[]>();
                    var schema = reader.GetSchemaTable();
                    while (!FmtOnly && reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        outcome.Rows.Add(row);
                    }
                    outcome.Columns = Enumerable.Range(0, reader.FieldCount).Select(i => Describe(reader, schema.Rows[i], outcome.Rows, i)).ToList();
                    outcome.Count = outcome.Rows.Count;
                }
                else if (statement.Kind != StatementKind.Ddl && statement.Kind != StatementKind.Other)
                {
                    outcome.Count = reader.RecordsAffected;
                }
            }
            if (statement.Kind == StatementKind.Ddl)
            {
                _database.Refresh(_connection, Transaction);
                _globalTempTables.RemoveAll(t => _database.Catalog.Canonical(t) == null);
            }
            return outcome;
        }

        /// <summary>SELECT ... INTO creates the table with the selected columns' types, then fills it.</summary>
        Outcome SelectInto(Statement statement, Dictionary<string, object> values)
        {
            var columns = new List<string>();
            using (var cmd = Command(statement.Sql, values))
            using (var reader = cmd.ExecuteReader())
            {
                var schema = reader.GetSchemaTable();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // A result column that does not read a table column straight gets no declared
                    // type here, where SQL Server derives the new column's type from the
                    // expression.
                    string type = BaseColumn(schema.Rows[i])?.Type ?? "";
                    columns.Add("[" + reader.GetName(i) + "] " + type + (TSql.IsTextType(type.Split('(')[0]) ? " COLLATE CI" : ""));
                }
            }
            string target = "[" + statement.Target + "]";
            using (var cmd = Command("CREATE TABLE " + target + " (" + string.Join(", ", columns) + ")", values))
                cmd.ExecuteNonQuery();
            if (statement.Target.StartsWith("##")) _globalTempTables.Add(statement.Target);
            _database.Refresh(_connection, Transaction);
            using (var cmd = Command("INSERT INTO " + target + " " + statement.Sql, values))
                return new Outcome { Command = Tds.CommandSelect, Count = cmd.ExecuteNonQuery() };
        }

        SqliteCommand Command(string sql, Dictionary<string, object> values)
        {
            var cmd = _connection.CreateCommand();
            cmd.Transaction = Transaction;
            cmd.CommandText = sql;
            foreach (var value in values) cmd.Parameters.AddWithValue("@" + value.Key, value.Value);
            return cmd;
        }

        static byte CommandCode(StatementKind kind)
        {
            switch (kind)
            {
                case StatementKind.Select: return Tds.CommandSelect;
                case StatementKind.Insert: return Tds.CommandInsert;
                case StatementKind.Update: return Tds.CommandUpdate;
                case StatementKind.Delete: return Tds.CommandDelete;
                default: return 0;
            }
        }

        /// <summary>The table column that a result column reads, from the reader's schema row.</summary>
        ColumnInfo BaseColumn(DataRow schema) =>
            _database.Catalog.Column(schema["BaseTableName"] as string, schema["BaseColumnName"] as string);

        ResultColumn Describe(SqliteDataReader reader, DataRow schema, List<object[]> rows, int i)
        {
            var column = BaseColumn(schema);
            string type = column?.Type;
            if (type == null)
            {
                try { type = reader.GetDataTypeName(i); } catch (InvalidOperationException) { }
            }
            var result = ResultColumn.For(reader.GetName(i), type, rows.Select(r => r[i]));
            if (column != null)
            {
                result.BaseTable = _database.Catalog.Canonical((string)schema["BaseTableName"]);
                result.BaseColumn = column.Name;
                result.IsKey = column.IsKey;
            }
            return result;
        }

        public static object ToSqlite(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case Guid g: return g.ToString("D").ToUpperInvariant();
                case DateTime d: return d.ToString(Database.DateFormat, CultureInfo.InvariantCulture);
                case bool b: return b ? 1L : 0L;
                case decimal m: return (double)m;
                case float f: return (double)f;
                case byte _: case short _: case int _: return Convert.ToInt64(value);
                default: return value;
            }
        }

        public void Dispose()
        {
            try
            {
                Rollback();
                foreach (var table in _globalTempTables)
                    using (var cmd = Command("DROP TABLE IF EXISTS [" + table + "]", new Dictionary<string, object>()))
                        cmd.ExecuteNonQuery();
                if (_globalTempTables.Count > 0) _database.Refresh(_connection, null);
            }
            finally
            {
                _connection.Dispose();
            }
        }
    }
}

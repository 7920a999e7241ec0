// Stand-in for the host application: the members that the library jobs of 008 and 009 call
// beyond the programs' ones (standard record, commands, add-in parameters, database-held ini,
// document store, address lookup, number formatting, Util helpers), over the state in Host.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using ADODB;
using Microsoft.VisualBasic;

namespace BelteRelHost
{
    internal static partial class Host
    {
        internal static readonly Dictionary<string, Command> CommandList = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Runs the SQL (values as @p0, @p1 ...; GUIDs may come as "{...}" strings).</summary>
        internal static void Execute(string sql, params object[] values)
        {
            using (SqlConnection connection = Connect())
            using (var command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>A new DSN as the host writes one ("{...}" in capitals).</summary>
        internal static string NewDsn() => Guid.NewGuid().ToString("B").ToUpperInvariant();

        /// <summary>The DSN of the first row the SQL selects; "" if there is none.</summary>
        internal static string FindDsn(string sql, params object[] values)
        {
            Recordset found = GetRecordset(sql, values);
            return found.EOF ? "" : (string)found.Fields["DSN"].Value;
        }

        internal static Recordset CurrentUserRS() => GetRecordset("SELECT * FROM BEN WHERE LOGIN_NAME = @p0", User);
        internal static Guid CurrentUserDsn => new Guid((string)CurrentUserRS().Fields["DSN"].Value);

        /// <summary>A new row of the table with the values of the columns, through a recordset as the host writes one.</summary>
        internal static void Insert(string table, string[] columns, object[] values)
        {
            Recordset records = GetRecordset("SELECT * FROM " + table + " WHERE 1 = 2");
            records.AddNew(columns, values);
            UpdateRecordset(records);
        }

        /// <summary>A row of BLOB for the file, linked to the record: its name and content, or for a link (type 7) only its path.</summary>
        internal static void SaveBlob(string path, string linkDsn, long type, string blobDsn, bool sendAsAttachment, string linkTable = null)
        {
            var file = new FileInfo(MapPath(path));
            Execute("INSERT INTO BLOB (DSN, Blob, dtmFileDate, strSourceFilename, lngSize, lngTyp, mail_attachment, uidLINK_DSN, strLinkTable) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                blobDsn, type == 7 ? null : File.ReadAllBytes(file.FullName), file.LastWriteTime, type == 7 ? path : file.Name, (int)file.Length, (int)type, sendAsAttachment, linkDsn, linkTable);
        }

        internal static bool HasSection(string section, string file)
        {
            string path = MapPath(file);
            FindKey(File.Exists(path) ? File.ReadAllLines(path) : new string[0], section, "", out int sectionEnd);
            return sectionEnd >= 0;
        }
    }

    public partial class Application
    {
        public Recordset STDRS() => Host.GetRecordset("SELECT * FROM STD");
        public Commands Commands() => new Commands();
        public Command Commands(string name) => new Commands()[name];

        /// <summary>The add-in of that name; it is assigned when BelteRelHost.ini has a section [AddIn &lt;name&gt;].</summary>
        public AddIn AddInConsumer(string name) => new AddIn(name);
    }

    /// <summary>The host's menu commands: known by name once asked for, unchecked at first; executing one prints it.</summary>
    public partial class Commands
    {
        public Command this[string name]
        {
            get
            {
                if (!Host.CommandList.ContainsKey(name)) Host.CommandList[name] = new Command { Text = name };
                return Host.CommandList[name];
            }
        }

        public void Execute(object name) => Console.WriteLine("Execute: " + name);
        public void Execute(object name, object parameter) => Console.WriteLine("Execute: " + name + " " + parameter);
    }

    public partial class Command
    {
        public bool Checked { get; set; }
        public string Text { get; set; }
    }

    /// <summary>An add-in's parameters: keys Param1, Param2 ... of its section in BelteRelHost.ini.</summary>
    public partial class AddIn
    {
        private readonly string section;

        internal AddIn(string name) { section = "AddIn " + name; }

        public bool IsAssigned => Host.HasSection(section, Host.SettingsFile);

        [System.Runtime.CompilerServices.IndexerName("AddInParamValue")]
        public string this[int index]
        {
            get { return Host.IniGet(section, "Param" + index, "", Host.SettingsFile); }
            set { Host.IniWrite(section, "Param" + index, value, Host.SettingsFile); }
        }
    }

    public partial class Util
    {
        public string NewGUID() => Host.NewDsn();
        public string NurZahlen(string text) => new string((text ?? "").Where(char.IsDigit).ToArray());

        /// <summary>The number in a text as the user types it ("1.234,50 EUR"), written so that Double.Parse reads it here.</summary>
        public string My_Val(string text)
        {
            text = text ?? "";
            if (text.Contains(",")) text = text.Replace(".", "").Replace(",", ".");
            return Conversion.Val(text.Replace(" ", "")).ToString();
        }
    }

    /// <summary>The database-held ini: table INI, type 0 global (BEN_DSN empty), type 1 the logged-in user's.</summary>
    public partial class DbIni
    {
        private static object[] Key(string section, string key, object type) =>
            new object[] { Convert.ToInt32(type), section, key, Convert.ToInt32(type) == 1 ? Host.CurrentUserDsn : Guid.Empty };

        private const string Where = " FROM INI WHERE Type = @p0 AND Section = @p1 AND [Key] = @p2 AND BEN_DSN = @p3";

        public string GetStr(string section, string key, string defaultValue, object type)
        {
            Recordset rows = Host.GetRecordset("SELECT Value" + Where + " ORDER BY TOUCH DESC", Key(section, key, type));
            return rows.EOF ? defaultValue : Convert.ToString(rows.Fields["Value"].Value);
        }

        public void WriteStr(string section, string key, string value, object type)
        {
            Delete(section, key, type);
            Host.Execute("INSERT INTO INI (Type, Section, [Key], BEN_DSN, TOUCH, Value) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", Key(section, key, type).Concat(new object[] { DateTime.Now, value }).ToArray());
        }

        public bool Exists(string section, string key, object type) => !Host.GetRecordset("SELECT Value" + Where, Key(section, key, type)).EOF;
        public void Delete(string section, string key, object type) => Host.Execute("DELETE" + Where, Key(section, key, type));
    }

    /// <summary>
    /// The document store, table BLOB: a file is stored with its name and content; a link (type 7)
    /// keeps only the full path of the file.
    /// </summary>
    public partial class Blob
    {
        public void SaveBlobFile(ref string path, ref string linkDsn, ref long type, ref string blobDsn, ref bool sendAsAttachment)
        {
            if (string.IsNullOrEmpty(blobDsn)) blobDsn = Host.NewDsn();
            Host.SaveBlob(path, linkDsn, type, blobDsn, sendAsAttachment);
        }

        public Recordset GetBlobInfos(string linkDsn) =>
            Host.GetRecordset("SELECT DSN, dtmFileDate, strSourceFilename, lngSize, lngTyp, mail_attachment, uidLINK_DSN, strLinkTable FROM BLOB WHERE uidLINK_DSN = @p0 ORDER BY dtmFileDate", linkDsn);

        public string GetSourceFilename(string blobDsn)
        {
            Recordset rows = Host.GetRecordset("SELECT strSourceFilename FROM BLOB WHERE DSN = @p0", blobDsn);
            return rows.EOF ? "" : Convert.ToString(rows.Fields["strSourceFilename"].Value);
        }
    }

    public partial class Developer
    {
        public Recordset AD_FindByDSN(string dsn) => Host.GetRecordset("SELECT * FROM AD WHERE DSN = @p0", dsn);
    }

    /// <summary>Numbers formatted as Visual Basic's FormatNumber does (tristates -1 yes, 0 no, -2 the system's).</summary>
    public partial class Tools
    {
        public string FormatNumber(double value, long digitsAfterDecimal, long includeLeadingDigit, long useParensForNegativeNumbers, long groupDigits) =>
            Strings.FormatNumber(value, (int)digitsAfterDecimal, (TriState)includeLeadingDigit, (TriState)useParensForNegativeNumbers, (TriState)groupDigits);

        /// <summary>An amount with two decimals and the currency (empty: STD's WÄHRUNG), behind it at position 1, in front at 0.</summary>
        public string FormatCurrencyFF(double value, string currency, long position)
        {
            if (currency == "") currency = Convert.ToString(Host.GetRecordset("SELECT WÄHRUNG FROM STD").Fields["WÄHRUNG"].Value);
            string amount = FormatNumber(value, 2, -1, 0, -1);
            return (position == 0 ? currency + " " + amount : amount + " " + currency).Trim();
        }
    }
}

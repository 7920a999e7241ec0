// Stand-in for the host application as 007's ISR pane and 003's adapters reach it: BelteRel.Application
// lets a late-bound caller read a method without parameters as a property, as the host's COM object does
// (OleApplication.CurrentUserRS, OleApplication.Folder), and checks the logged-in user's access to a record;
// FFDeveloper.Application shows an address in its pane; clacastdc10.cDBUtil makes the identifier of a new record;
// a pane holds the .NET control that the host loaded into it (F_ISR: 007's ISRMainControl) and hands it commands;
// the developer object shows an estate in pane F_OBJ (OBJ_ShowDSN, the ISR pane's jump to a hit);
// a pane gives the DSNs of its list (007's manual selection from F_AD / F_OBJ).
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ADODB;

namespace BelteRelHost
{
    public partial class Application : DynamicObject
    {
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            MethodInfo method = GetType().GetMethod(binder.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, new Type[0], null);
            result = method?.Invoke(this, null);
            return method != null;
        }

        /// <summary>
        /// Whether the logged-in user may reach a record of this owner and ACL: an empty ACL, the user's own record,
        /// or an ACL naming the user (U{dsn}), all users (G{1}) or a group whose members hold the user (G{dsn}).
        /// The kind of access is not told apart.
        /// </summary>
        public bool CurrentUser_is_berechtigt2(string ownerDsn, string acl, object authorizationType, string info)
        {
            string user = Host.CurrentUserDsn.ToString();
            if (string.IsNullOrEmpty(acl) || Host.Same(new Guid(ownerDsn).ToString(), user)) return true;
            acl = acl.ToUpperInvariant();
            if (acl.Contains("U{" + user.ToUpperInvariant() + "}") || acl.Contains("G{1}")) return true;
            Recordset groups = Host.GetRecordset("SELECT DSN FROM GRUPPEN WHERE Mitglieder LIKE @p0", "%" + user + "%");
            for (groups.MoveFirst(); !groups.EOF; groups.MoveNext())
                if (acl.Contains("G{" + new Guid((string)groups.Fields["DSN"].Value).ToString().ToUpperInvariant() + "}")) return true;
            return false;
        }

        /// <summary>A setting of the logged-in user: the user's rows of the database-held ini (DbIni type 1).</summary>
        public string CurrentUser_GetValue(string section, string key, string defaultValue) => new DbIni().GetStr(section, key, defaultValue, 1);

        public bool CurrentUser_is_berechtigt2(string ownerDsn, string acl, object authorizationType) => CurrentUser_is_berechtigt2(ownerDsn, acl, authorizationType, "");
    }

    public partial class Developer
    {
        /// <summary>The address pane finds and shows the address.</summary>
        public void AD_ShowDSN(string dsn)
        {
            Host.Pane("F_AD").FindDsn(dsn);
            Host.Pane("F_AD").Show();
        }

        /// <summary>The estate pane finds and shows the estate.</summary>
        public void OBJ_ShowDSN(string dsn)
        {
            Host.Pane("F_OBJ").FindDsn(dsn);
            Host.Pane("F_OBJ").Show();
        }
    }

    public partial class PaneControl
    {
        /// <summary>The .NET control loaded into the pane; null: none.</summary>
        public object NetControl { get; set; }

        public void ExecuteCommandWithParam(string command, string parameter) => ((dynamic)NetControl).ExecuteCommandWithParam(command, parameter);
        public string ExecuteCommandWithResult(string command, string parameter) => ((dynamic)NetControl).ExecuteCommandWithResult(command, parameter);
    }

    [ProgId("clacastdc10.cDBUtil")]
    public class cDBUtil
    {
        /// <summary>
        /// The identifier (KENNUNG) of a new record of the table after the pattern, whose run of '#' is the
        /// next number after the highest one the table holds in that form ("A-####" gives "A-0001", then
        /// "A-0002"); a pattern without '#' is the identifier itself. The connection is the host's own.
        /// </summary>
        public string mdb_make_kennung(string oleConnectionString, Recordset rs, string kennung, string tableName)
        {
            Match digits = Regex.Match(kennung ?? "", "#+");
            if (!digits.Success) return kennung;
            var form = new Regex("^" + Regex.Escape(kennung.Substring(0, digits.Index)) + "(\\d{" + digits.Length + "})" + Regex.Escape(kennung.Substring(digits.Index + digits.Length)) + "$");
            Recordset records = Host.GetRecordset("SELECT KENNUNG FROM " + tableName + " WHERE KENNUNG IS NOT NULL");
            int highest = 0;
            for (records.MoveFirst(); !records.EOF; records.MoveNext())
            {
                Match match = form.Match(Convert.ToString(records.Fields["KENNUNG"].Value));
                if (match.Success) highest = Math.Max(highest, int.Parse(match.Groups[1].Value));
            }
            return kennung.Substring(0, digits.Index) + (highest + 1).ToString(new string('0', digits.Length)) + kennung.Substring(digits.Index + digits.Length);
        }
    }

    public partial class Pane
    {
        /// <summary>
        /// The DSNs of the list's rows (their first cell), joined by '|'. The rows here carry no marks, so the
        /// criteria ONLYMARKT (1) gives every row as ALL (0) does.
        /// </summary>
        public string GetLisMainDsnPipeList(object criteria)
        {
            PaneList list = Controls("LIS_MAIN");
            var dsns = new List<string>();
            list.Col = 1;
            for (list.Row = 1; list.Row <= list.MaxRows; list.Row++)
                if (list.Text != "") dsns.Add(list.Text);
            return string.Join("|", dsns);
        }
    }
}

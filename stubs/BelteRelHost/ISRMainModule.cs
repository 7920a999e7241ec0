// Stand-in for the host application as 007's ISR pane and 003's adapters reach it: BelteRel.Application
// lets a late-bound caller read a method without parameters as a property, as the host's COM object does
// (OleApplication.CurrentUserRS, OleApplication.Folder), and checks the logged-in user's access to a record;
// FFDeveloper.Application shows an address in its pane; clacastdc10.cDBUtil makes the identifier of a new record.
using System;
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
}

// Stand-in for the host's program System\ApplicationStarter.exe, job FFImport as 008 FFImport.StartImport
// starts it: FFImport,"IMPORT" "<xml file>" "<root folder>" "<login>" "<password>". It writes the
// addresses of the import file into table AD of the root folder's database, logged in as a user of BEN.
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using BelteRel.Solution.Classic.Common.Model;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;

namespace BelteRelHost
{
    static class ApplicationStarter
    {
        static int Main(string[] args)
        {
            if (args.Length < 5 || args[0] != "FFImport,IMPORT") return 1;
            Host.Root = args[2].TrimEnd('\\', '/');
            if (Host.GetRecordset("SELECT DSN FROM BEN WHERE LOGIN_NAME = @p0", args[3]).RecordCount == 0) return 2;
            // The columns of an address are those its model names by ObvaLix; mails and phones as the import writes them.
            var columns = typeof(Address).GetFields().Select(f => (field: f.Name, column: f.GetCustomAttribute<ObvaLixAttribute>()?.DbField))
                .Where(c => c.column != null).ToList();
            foreach (XElement address in XDocument.Load(Host.MapPath(args[1])).Root.Element("Addresses").Elements("Address"))
            {
                var values = columns.Select(c => (c.column, value: (object)(string)address.Element(c.field))).Where(c => c.value != null).ToList();
                var mails = address.Element("Emails")?.Elements("Email").Select(e => e.Value).ToList();
                var phones = address.Element("PhoneNumbers")?.Elements().Select(p => p.Attribute("AreaCode")?.Value + "\t" + p.Attribute("Number")?.Value + "\t" + p.Attribute("Comment")?.Value);
                values.Add(("Email", mails?.FirstOrDefault()));
                values.Add(("WeitEmail", mails?.Count > 1 ? string.Join("\r\n", mails.Skip(1)) : null));
                values.Add(("Telefon", phones == null ? null : string.Concat(phones.Select(p => p + "\r\n"))));
                values.Add(("DSN", new Guid((string)address.Element("Id").Element("Dsn")).ToString("B").ToUpperInvariant()));
                Host.Insert("AD", values.Select(v => v.column).ToArray(), values.Select(v => v.value).ToArray());
            }
            return 0;
        }
    }
}

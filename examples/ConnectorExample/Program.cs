// Example of the connectors (012): runs their jobs on the host stand-in, one line of output per job.
// Arguments: the root folder (BELTEREL_ROOT: SQL\SQL.INI, BelteRelHost.ini with the user,
// System\ApplicationStarter.exe), an ODBC data source and a table of it with a key, the DSN of an
// activity, the DSN of an address, a vCard file.
using System;
using System.Data;
using System.IO;
using System.Linq;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;

namespace ConnectorExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            Core.InitDeveloper();

            // ODBC: the table read, its text values in capitals saved and read again.
            var odbc = new Odbc { Database = args[1], User = "", Password = "" };
            odbc.InitConnection();
            string select = "SELECT * FROM " + args[2];
            DataTable table = odbc.GetDataTable(select);
            foreach (DataRow row in table.Rows)
                foreach (DataColumn column in table.Columns)
                    if (row[column] is string text) row[column] = text.ToUpper();
            odbc.SaveDataTable(select, table);
            Console.WriteLine("Odbc " + args[1] + ": " + string.Join(" | ", odbc.GetDataTable(select).Rows.Cast<DataRow>().Select(r => string.Join(", ", r.ItemArray))));

            // SQL: the CRM database of SQL.INI as a source database.
            var sql = new SQL { DataSource = Core.GetDBServerName(), Database = Core.GetDBDatabaseName(), User = Core.GetDBUser(), Password = Core.GetPass() };
            sql.InitConnection(30);
            Console.WriteLine("SQL " + sql.Database + ": " + sql.GetDataTable("SELECT COUNT(*) FROM AD").Rows[0][0] + " addresses");

            // iCal: an invitation for the activity, and the invitation read back.
            var ical = new iCal();
            string invitation = ical.CreateIcalFromAkt(args[3], Core.oFF.CurrentUserRS().Fields["Email"].Value.ToString());
            ical.FileStreamRead = File.ReadAllText(invitation);
            Console.WriteLine("iCal " + invitation + ": " + ical.GetTypeFromStreamRead() + " " + ical.GetUIDFromStreamRead() + " at " + ical.GetTextFromStream("DTSTART:", ical.FileStreamRead));

            // vCard: the address written as a vCard file, and a vCard file imported as an address.
            string card = new vCard(true, args[4]).ConvertAdTovCard();
            Console.WriteLine("vCard " + card + ": " + File.ReadAllLines(card).Length + " lines");
            var import = new vCard(args[5]);
            string address = import.ConvertvCardToAd();
            Console.WriteLine(address == "" ? "vCard " + args[5] + ": nothing imported"
                : "vCard " + args[5] + " imported as address " + address + " " + import.Importer.Addresses[0].Name + ": " + Core.oDev.AD_FindByDSN(address).RecordCount + " row in AD");
        }
    }
}

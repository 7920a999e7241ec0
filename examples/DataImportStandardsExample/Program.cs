// Example of 013's Ixbeno and Makler2000 imports, doing their caller's part: the Config loaded from
// its file, the MainController made with the tool folder (the config's folder, which gets LogFile.txt),
// Init(), for Ixbeno the setup helpers the config asks for, then Import(). The import asks whether
// each id mapping is to be refreshed: the example answers Yes and prints the question; it prints the
// import's error messages (its log, LogFile.txt, has all). Afterwards it prints, per CRM table, the
// source records in the id mapping table, how many of them the CRM holds and how many records it
// holds in all. Runs as the host's developer session (BELTEREL_ROOT), whose root folder needs the
// folder Import.
// Arguments: Ixbeno or Makler2000, the Config file (saved again by the import), optionally a SQL
// script that is run on the source database first (the SQL Server stand-in makes it empty).
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Database;
using static Examples.Sql;
using Ixbeno = BelteRel.Solution.Classic.DataImport.Standards.Ixbeno;
using Makler2000 = BelteRel.Solution.Classic.DataImport.Standards.Makler2000;

namespace DataImportStandardsExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            Core.InitDeveloper();
            string tool = Path.GetDirectoryName(Path.GetFullPath(args[1]));
            Application.Idle += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.DialogResult == DialogResult.None).ToList())
                {
                    Console.WriteLine(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) + " Ja");
                    box.DialogResult = DialogResult.Yes;
                }
            };
            string mapping;
            if (args[0] == "Ixbeno")
            {
                var cfg = (Ixbeno.Config)new Ixbeno.Config { XmlFile = args[1] }.Load();
                RunScript(args, cfg.Datasource, cfg.Database, cfg.User, cfg.Pass);
                var controller = new Ixbeno.MainController(cfg, tool);
                controller.SetInformationMessage += PrintError;
                controller.Init();
                // A config without mappings takes the source's code lists; characteristics and field types the CRM lacks are made.
                if (cfg.ActivityTypeMapping.Count == 0) controller.FillConfigWithFreshMapping();
                controller.CreateMkmInBelteRel();
                controller.CreateFieldsInBelteRel();
                controller.Import();
                mapping = "X_Ixbeno_IDMapping";
            }
            else
            {
                var cfg = (Makler2000.Config)new Makler2000.Config { XmlFile = args[1] }.Load();
                RunScript(args, cfg.Datasource, cfg.Database, cfg.User, cfg.Pass);
                var controller = new Makler2000.MainController(cfg, new Makler2000.ConfigCurrentItems(), tool);
                controller.SetInformationMessage += PrintError;
                controller.Init();
                controller.Import();
                mapping = "X_M2000_IDMapping";
            }

            foreach (var (kind, table) in new[] { ("AD", "AD"), ("ANF", "ANF"), ("OBJ", "OBJ"), ("AKT", "AKT"), ("DOC", "AKT") })
                Console.WriteLine(kind + ": " + Read("SELECT COUNT(*) FROM " + mapping + " WHERE Tabelle = @p0", kind)[0] + " in " + mapping + ", "
                    + Read("SELECT COUNT(*) FROM " + table + " WHERE DSN IN (SELECT DSN FROM " + mapping + " WHERE Tabelle = @p0)", kind)[0] + " in " + table
                    + " (of " + Connectivity.GetDataTable("SELECT COUNT(*) FROM " + table).Rows[0][0] + ")");
        }

        static void PrintError(string message)
        {
            if (message.Contains("Fehler")) Console.WriteLine(message);
        }

        static void RunScript(string[] args, string server, string database, string user, string password)
        {
            if (args.Length < 3) return;
            using (var connection = new SqlConnection(new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = database, UserID = user, Password = password }.ConnectionString))
            {
                connection.Open();
                new SqlCommand(File.ReadAllText(args[2]), connection).ExecuteNonQuery();
            }
        }
    }
}

/*
 * The tests run the Ixbeno and Makler2000 import controllers end to end against the shared test
 * database and read back what they wrote. The static constructor seeds the CRM rows that the
 * imports map onto: activity types, EMSK rows, FLDART field types with options, and MKM
 * characteristics. Settings copies an example Config.xml into a new temp folder and points it at
 * the test server and at a source database. Source builds each source database only once per run.
 * RunIxbeno and RunMakler2000 call the controller steps in order inside Run, which collects every
 * information message. Record, Characteristics, Details, Name and Count then query the results
 * through the id-mapping tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using Xunit;
using static BelteRel.Tests.TestDatabase;
using Ixbeno = BelteRel.Solution.Classic.DataImport.Standards.Ixbeno;
using Makler2000 = BelteRel.Solution.Classic.DataImport.Standards.Makler2000;

namespace BelteRel.Tests
{
    /// <summary>
    /// 013's Ixbeno and Makler2000 imports through their MainControllers, as examples/DataImportStandardsExample calls them,
    /// with its settings and source databases (a database of their own on the SQL Server stand-in) and files; in a developer
    /// session of user "tests" (TestDatabase.HostRoot). The CRM names they map to are the example's.
    /// </summary>
    public class DataImportStandardsTests
    {
        /// <summary>
        /// Data is the Standards folder beside the test binaries, with one subfolder per import
        /// holding Quelle.sql, Config.xml and the attachment. Tag is the first 8 hex characters of
        /// a new GUID, so each test run gets its own source database names on the server.
        /// </summary>
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Standards"), Tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Static, so all tests of the class share it; Made.Add returns false for a database
        /// already built, and Source then skips the script.
        /// </summary>
        private static readonly HashSet<string> Made = new HashSet<string>();

        /// <summary>
        /// Runs once before the first test. Insert returns the new row's Guid, which the FLDARTOP
        /// rows below use as their FLDART_DSN.
        /// </summary>
        static DataImportStandardsTests()
        {
            // The XML import logs in only as an administrator.
            Execute("UPDATE BEN SET CHEF = 1 WHERE Login_Name = 'tests'");
            // These are the activity type names the imports' mappings refer to; the assertions
            // look them up through Art_Dsn.
            foreach (string type in new[] { "Telefonat", "Besichtigung", "Aktennotiz", "Dokument", "Gruß (Geburtstag) senden" }) Insert("Aktivitätenarten", "Name, aktiv", type, 1);
            Insert("EMSK", "NAME, AKTIV", "Eigene_Felder", 1);
            foreach (string emsk in new[] { "Haus Kauf", "Haus Miete" }) Insert("EMSK", "NAME, OBJEKT, AKTIV", emsk, 1, 1);
            Insert("EMSK", "NAME, INTERESSENT, AKTIV", "Haus Suche", 1, 1);
            // Objektart gets TYP 0 and two options, with the WERT values 1 and 2; the
            // fresh-mapping test shows only the option a source record uses being mapped.
            Guid estateType = Insert("FLDART", "Kürzel, TYP, AKTIV", "Objektart", 0, 1);
            Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG, WERT", estateType, "Einfamilienhaus", "1");
            Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG, WERT", estateType, "Wohnung", "2");
            // Each tuple gives a field name and its TYP, inserted as active.
            foreach (var (field, type) in new[] { ("Kaufpreis", 1), ("Zimmer", 2), ("Wohnfläche", 2), ("Bürofläche", 2), ("Baujahr", 2), ("Geolage", 0) }) Insert("FLDART", "Kürzel, TYP, AKTIV", field, type, 1);
            // The imports tag every record with one of these characteristics, as the
            // Characteristics assertions show.
            foreach (string characteristic in new[] { "Ixbeno Import", "M2000 Import" }) Insert("MKM", "Merkmal, AKTIV", characteristic, 1);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test opens its own session.
        /// </summary>
        public DataImportStandardsTests()
        {
            // Fixes the culture, so number and date text handled by the imports does not depend on
            // the machine running the tests.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // The session is on HostRoot as user "tests" with an empty password; the static
            // constructor has made that user CHEF = 1.
            Core.InitConnector(HostRoot, "tests", "");
            Core.InitDeveloper();
            // CreateDirectory does nothing if the folder exists, so repeated test instances are
            // harmless.
            Directory.CreateDirectory(Core.GetPath(@"\Import"));
        }

        /// <summary>The source database of that name, made from the example's script; the attachment it lists is a file of the example.</summary>
        private static string Source(string name)
        {
            // The name plus Tag gives, for example, "Ixbeno" followed by eight hex characters.
            string database = name + Tag;
            if (Made.Add(database))
            {
                // The script runs only the first time a name is asked for; later calls return the
                // same database, so a test that changes source rows affects the later tests of
                // this run.
                ExecuteIn(database, File.ReadAllText(Path.Combine(Data, name, "Quelle.sql")));
                // Only the Ixbeno source gets every contact's Dokumente set to the full path of
                // the example's Anlage.txt, with forward slashes turned into backslashes. That
                // file is the third BLOB the viewing assertion expects.
                if (name == "Ixbeno") ExecuteIn(database, "UPDATE KON_KONTAKTE SET Dokumente = @p0", Path.Combine(Data, name, "Anlage.txt").Replace('/', '\\'));
            }
            return database;
        }

        /// <summary>A new folder for the tool (its LogFile.txt) and the settings.</summary>
        private static string Tool() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Standards" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>The example's settings as a file of their own, on the source database and with the example's folders.</summary>
        private static string Settings(string name)
        {
            // Tool makes a new folder, so each call gets its own settings file and its own
            // LogFile.txt.
            string file = Path.Combine(Tool(), "Config.xml");
            // Three replacements are made. The example's server address becomes the test server's
            // DataSource. The Database element's source name becomes the tagged database, which
            // Source creates if needed. The example's relative folder becomes Data, so paths in
            // the settings reach the copied example files.
            File.WriteAllText(file, File.ReadAllText(Path.Combine(Data, name, "Config.xml"))
                .Replace("127.0.0.1,14330", new SqlConnectionStringBuilder(ConnectionString).DataSource).Replace("<Database>" + name, "<Database>" + Source(name))
                .Replace(@".\examples\DataImportStandardsExample", Data));
            return file;
        }

        /// <summary>Runs the import, answering its questions (refresh the id mapping?) with Yes; what it reports.</summary>
        private static List<string> Run(Action<Ixbeno.SetInformationMessage> subscribe, Action import)
        {
            // The handler is attached before the import runs, so messages from every step land in
            // the list.
            var messages = new List<string>();
            subscribe(messages.Add);
            // The import runs inside Dialogs.Answer, with a handler that sets a box's DialogResult
            // to Yes.
            Dialogs.Answer(import, box => box.DialogResult = DialogResult.Yes);
            return messages;
        }

        private static List<string> RunIxbeno(string file)
        {
            // Load's result is cast back to Ixbeno.Config. The settings file's folder, the one
            // Tool made, is passed to the controller.
            var config = (Ixbeno.Config)new Ixbeno.Config { XmlFile = file }.Load();
            var controller = new Ixbeno.MainController(config, Path.GetDirectoryName(file));
            return Run(m => controller.SetInformationMessage += m, () =>
            {
                // The order matters. Init comes first; when the source database is unreachable,
                // the last test shows the steps after it reporting an uninitialised connection.
                // Characteristics and field types are created before Import, which uses them.
                controller.Init();
                controller.CreateMkmInBelteRel();
                controller.CreateFieldsInBelteRel();
                controller.Import();
            });
        }

        private static List<string> RunMakler2000(string file)
        {
            // A fresh ConfigCurrentItems goes in with the loaded settings.
            var controller = new Makler2000.MainController((Makler2000.Config)new Makler2000.Config { XmlFile = file }.Load(), new Makler2000.ConfigCurrentItems(), Path.GetDirectoryName(file));
            // Run takes an Ixbeno.SetInformationMessage. m.Invoke turns it into a method group
            // that converts to the Makler2000 event's own delegate type.
            return Run(m => controller.SetInformationMessage += m.Invoke, () =>
            {
                controller.Init();
                controller.Import();
            });
        }

        /// <summary>The CRM record of the table that the id mapping gives the source record (its condition on the mapping, m).</summary>
        private static DataRow Record(string mapping, string kind, string table, string source, params object[] values)
            => Rows("SELECT t.* FROM " + table + " t INNER JOIN " + mapping + " m ON m.DSN = t.DSN WHERE m.Tabelle = @p" + values.Length + " AND " + source, values.Append(kind).ToArray()).Single();

        /// <summary>
        /// The link table's name is the record table plus "MKM", for example AD gives ADMKM.
        /// Ordering by Merkmal lets the tests compare fixed arrays.
        /// </summary>
        private static string[] Characteristics(string table, object dsn) =>
            Rows("SELECT Merkmal FROM MKM INNER JOIN " + table + "MKM ON " + table + "MKM.MKM_DSN = MKM.DSN WHERE LINK_DSN = @p0 ORDER BY Merkmal", dsn).Select(r => (string)r[0]).ToArray();

        /// <summary>The record's details as "field=input" (an option: its name); other classes' field types may add some.</summary>
        private static ISet<string> Details(string table, object dsn) =>
            Set(Rows("SELECT Kürzel, Eingabe FROM " + table + "DET d INNER JOIN FLDART f ON f.DSN = d.FLDART_DSN WHERE " + table + "_DSN = @p0", dsn).Select(r => r[0] + "=" + r[1]).ToArray());

        private static ISet<string> Set(params string[] items) => new HashSet<string>(items);

        /// <summary>
        /// Single throws unless exactly one row has that DSN.
        /// </summary>
        private static string Name(string table, object dsn) => (string)Rows("SELECT Name FROM " + table + " WHERE DSN = @p0", dsn).Single()[0];

        /// <summary>
        /// COUNT(*) is converted with Convert.ToInt64, whatever numeric type the provider returns.
        /// </summary>
        private static long Count(string table) => Convert.ToInt64(Rows("SELECT COUNT(*) FROM " + table).Single()[0]);

        [Fact]
        public void IxbenoImportWritesEachStepIntoTheCrmAndASecondRunUpdatesTheMappedRecords()
        {
            // Settings also creates the tagged source database if no earlier test did.
            string file = Settings("Ixbeno");

            List<string> messages = RunIxbeno(file);

            // The imports report failures in German, so any message containing "Fehler" fails the
            // test.
            Assert.DoesNotContain(messages, m => m.Contains("Fehler"));
            // Documents are written to AKT, but the mapping's Tabelle column still holds "DOC".
            // Record appends the kind as the last parameter: with one id value, "m.ID_Nr = @p0"
            // takes the id and Tabelle is compared with @p1.
            Func<string, string, DataRow> record = (kind, id) => Record("X_Ixbeno_IDMapping", kind, kind == "DOC" ? "AKT" : kind, "m.ID_Nr = @p0", id);
            // Each call fails unless the mapping yields exactly one CRM row for that source id and
            // kind.
            DataRow huber = record("AD", "A0000001"), berg = record("AD", "A0000002"), enquiry = record("ANF", "I0000001"), estate = record("OBJ", "O0000001"),
                viewing = record("AKT", "K0000042"), note = record("DOC", "N0000001");
            Assert.Equal(("Hans Huber", "Hauptstr. 1", "Herrn", "Sehr geehrter Herr Huber,"), (huber["Name"], huber["Straße"], huber["Anrede"], huber["Briefanrede"]));
            // Only the end is checked, so the Notiz text may carry more text before the sections
            // taken from the source.
            Assert.EndsWith("Aktuelles:\r\n\r\nSucht ab Sommer\r\n\r\nBemerkung:\r\n\r\nZahlt bar", (string)huber["Notiz"]);
            // The contact person's address goes to the company's record.
            Assert.Equal(("Berg Bau GmbH", "Seeweg 2", "Neu-Ulm", "carl@berg.example"), (berg["Firma"], berg["Straße"], berg["Ort"], berg["Email"]));
            // Status and flag values come in as prefixed characteristics, next to the import's own
            // characteristic, sorted by name.
            Assert.Equal(new[] { "ADR: Kunde aktiv", "BKZ: VIP", "INT: Suche aktiv", "Ixbeno Import" }, Characteristics("AD", huber["DSN"]));
            Assert.Equal(("Haus Suche", huber["DSN"]), (Name("EMSK", enquiry["EMSK_DSN"]), enquiry["AD_DSN"]));
            // Superset only requires these details to be among the record's details.
            Assert.Superset(Set("Bereiche=Stadtrand", "Bürofläche=ab 50", "Extras=Balkon", "Geolage=Ulm", "Infrastruktur=Schule", "Objektart=Einfamilienhaus", "Wohnfläche=ab 120", "Zimmer=ab 4", "Zweck=Wohnen"),
                Details("ANF", enquiry["DSN"]));
            Assert.Equal(new[] { "BKZ: VIP", "INT: Suche aktiv", "Ixbeno Import" }, Characteristics("ANF", enquiry["DSN"]));
            Assert.Equal(("Haus am See", "3-0001", "Haus Kauf"), (estate["Intern"], estate["Stichwort"], Name("EMSK", estate["EMSK_DSN"])));
            Assert.Superset(Set("Baujahr=1990", "Bereiche=Stadtrand", "Bürofläche=30", "Extras=Garten", "Geolage=Ulm", "Infrastruktur=Schule", "Lagestruktur=Ruhig", "Objektart=Einfamilienhaus", "Wohnfläche=140", "Zimmer=5", "Zweck=Gewerbe"),
                Details("OBJ", estate["DSN"]));
            Assert.Equal(new[] { "Ixbeno Import", "OBJ: Verkauf läuft" }, Characteristics("OBJ", estate["DSN"]));
            // The contact's address is the one of its enquiry.
            Assert.Equal(("Besichtigung - Erste Besichtigung", "Besichtigung", huber["DSN"], estate["DSN"]), (viewing["Subject"], Name("Aktivitätenarten", viewing["Art_Dsn"]), viewing["Ad_Dsn"], viewing["Obj_Dsn"]));
            Assert.Equal(("Rückruf", "Bitte zurückrufen", "Aktennotiz"), (note["Subject"], note["Notiz"], Name("Aktivitätenarten", note["Art_Dsn"])));
            // The viewing gets three BLOB rows, in filename order; Anlage.txt is the file Source
            // wrote into the contacts.
            Assert.Equal(new[] { "00000000042.PDF", "42.doc", "Anlage.txt" }, Rows("SELECT strSourceFilename FROM BLOB WHERE uidLINK_DSN = @p0 ORDER BY strSourceFilename", viewing["DSN"]).Select(r => r[0]));
            // Kennung is trimmed before it names the picture folder and file.
            string kennung = ((string)estate["Kennung"]).Trim();
            Assert.Equal("Foto\n", File.ReadAllText(Path.Combine(HostRoot, "Pic.OBJ", kennung, kennung + "-Lang1#Ansicht.jpg")));

            // Changing one source field shows whether the second run updates the mapped address.
            ExecuteIn(Source("Ixbeno"), "UPDATE STA_ADR_STD SET ORT = 'Ulm-Söflingen' WHERE ID_NR = 'A0000001'");
            // ToArray takes the counts now, before the second run. The Select in the final
            // assertion is lazy and counts after it.
            var counts = new[] { "AD", "ANF", "OBJ", "AKT", "BLOB", "ADMKM", "MKM", "FLDART", "FLDARTOP", "X_Ixbeno_IDMapping" }.Select(Count).ToArray();
            RunIxbeno(file);

            Assert.Equal("Ulm-Söflingen", record("AD", "A0000001")["Ort"]);
            // Equal counts show that the second run added no record, characteristic, field type,
            // option or mapping row; it updated what the mapping already knew.
            Assert.Equal(counts, new[] { "AD", "ANF", "OBJ", "AKT", "BLOB", "ADMKM", "MKM", "FLDART", "FLDARTOP", "X_Ixbeno_IDMapping" }.Select(Count));
        }

        [Fact]
        public void Makler2000ImportWritesEachStepIntoTheCrmAndASecondRunUpdatesTheMappedRecords()
        {
            // The Makler2000 source database is shared with the other tests of this run, so the
            // photo row inserted here stays for them.
            string file = Settings("Makler2000");
            // A photo of an estate that is not imported stays out of the folder of the one before it.
            ExecuteIn(Source("Makler2000"), "INSERT INTO OBILDER VALUES (999, 0, 'fassade.jpg', 'Fremd', 2)");

            List<string> messages = RunMakler2000(file);

            Assert.DoesNotContain(messages, m => m.Contains("Fehler"));
            // The Makler2000 mapping keys on DcGUID instead of ID_Nr; DOC is again read from AKT.
            Func<string, string, DataRow> record = (kind, guid) => Record("X_M2000_IDMapping", kind, kind == "DOC" ? "AKT" : kind, "m.DcGUID = @p0", guid);
            DataRow schmid = record("AD", "A1000000000000000000000000000101"), alpen = record("AD", "A1000000000000000000000000000102"), enquiry = record("ANF", "B1000000000000000000000000000101"),
                estate = record("OBJ", "C1000000000000000000000000000201"), viewing = record("AKT", "D1000000000000000000000000000301"), document = record("DOC", "E1000000000000000000000000000401");
            Assert.Equal(("Dr. Peter Schmid", "Herrn", "München"), (schmid["Name"], schmid["Anrede"], schmid["Ort"]));
            Assert.Equal(("Alpen Immobilien", "Karl Alpen"), (alpen["Firma"], alpen["Name"]));
            // Lookups become characteristics "I:<text>" in the group of their kind.
            Assert.Equal(new[] { "I:Aktiv", "I:Kunde", "I:Max Muster", "M2000 Import" }, Characteristics("AD", schmid["DSN"]));
            // The group name shows which lookup kind the characteristic came from.
            Assert.Equal("Import/Adresstyp", Rows("SELECT GRUPPE FROM MKM WHERE Merkmal = 'I:Kunde'").Single()[0]);
            // The address's only activity without an estate is the birthday greeting type, seeded
            // in the static constructor.
            Assert.Equal("Gruß (Geburtstag) senden", Name("Aktivitätenarten", Rows("SELECT Art_Dsn FROM AKT WHERE Ad_Dsn = @p0 AND Obj_Dsn IS NULL", schmid["DSN"]).Single()[0]));
            Assert.Equal(("Haus Suche", schmid["DSN"], "Sucht Altbau\r\nruhig"), (Name("EMSK", enquiry["EMSK_DSN"]), enquiry["AD_DSN"], enquiry["NOTIZ"]));
            // The areas of the enquiry are made options of Geolage, numbered as in the source.
            Assert.Superset(Set("Geolage=Bogenhausen", "Geolage=Schwabing", "Objektart=Wohnung", "Wohnfläche=80 bis 120", "Zimmer=3"), Details("ANF", enquiry["DSN"]));
            Assert.Equal("11", Rows("SELECT WERT FROM FLDARTOP WHERE BEZEICHNUNG = 'Schwabing'").Single()[0]);
            // Datei is the estate's picture folder and name joined with a backslash; the same
            // M201-0 names the photo folder below.
            Assert.Equal(("Leopoldstr. 10, 80802 München (W-201)", @"M201-0\M201-0", "Haus Kauf", alpen["DSN"]), (estate["Intern"], estate["Datei"], Name("EMSK", estate["EMSK_DSN"]), estate["AD_ANBIETER_DSN"]));
            Assert.Superset(Set("Baujahr=1905", "Objektart=Wohnung", "Wohnfläche=95"), Details("OBJ", estate["DSN"]));
            Assert.Equal("Foto\n", File.ReadAllText(Path.Combine(HostRoot, "Pic.OBJ", "M201-0", "M201-0-Lang1#Fassade_fassade.jpg")));
            // Only the estate's own photo is in its folder.
            Assert.Single(Directory.GetFiles(Path.Combine(HostRoot, "Pic.OBJ", "M201-0")));
            Assert.Equal(("Besichtigung", "Besichtigung mit Herrn Schmid", schmid["DSN"], estate["DSN"]), (Name("Aktivitätenarten", viewing["Art_Dsn"]), viewing["Notiz"], viewing["Ad_Dsn"], viewing["Obj_Dsn"]));
            Assert.Equal(("Dokument", "Expose.txt", "Expose.txt"), (Name("Aktivitätenarten", document["Art_Dsn"]), document["Stichwort2"], Rows("SELECT strSourceFilename FROM BLOB WHERE uidLINK_DSN = @p0", document["DSN"]).Single()[0]));

            ExecuteIn(Source("Makler2000"), "UPDATE ADRESSEN SET Ort = 'München-Au' WHERE AdrNr = 101");
            // This run's counts cover the records and the mapping only.
            var counts = new[] { "AD", "ANF", "OBJ", "X_M2000_IDMapping" }.Select(Count).ToArray();
            RunMakler2000(file);

            Assert.Equal("München-Au", record("AD", "A1000000000000000000000000000101")["Ort"]);
            Assert.Equal(counts, new[] { "AD", "ANF", "OBJ", "X_M2000_IDMapping" }.Select(Count));
        }

        [Fact]
        public void FreshMappingTakesTheCodesThatTheSourceRecordsUse()
        {
            // The settings are built in code and carry only the server and the source database.
            var config = new Ixbeno.Config { Datasource = new SqlConnectionStringBuilder(ConnectionString).DataSource, Database = Source("Ixbeno") };
            var controller = new Ixbeno.MainController(config, Tool());

            // Init must come before FillConfigWithFreshMapping.
            controller.Init();
            controller.FillConfigWithFreshMapping();

            // The expected order is the order the mapping returns, 20 before 10, and it is checked
            // as is.
            Assert.Equal(new[] { "20 Besichtigung", "10 Telefonat" }, config.ActivityTypeMapping.Select(m => m.IxbenoFieldID + " " + m.IxbenoFieldName));
            // Codes that no record uses (Wohnung, Neu-Ulm) are left out.
            Assert.Equal(new[] { "1 Einfamilienhaus" }, config.ObjektartFieldTypeMappings.Select(m => m.IxbenoFieldID + " " + m.IxbenoFieldName));
            Assert.Equal(new[] { "70 Ulm" }, config.OrteFieldTypeMappings.Select(m => m.IxbenoFieldID + " " + m.IxbenoFieldName));
            Assert.Equal(new[] { "201 Gewerbe", "200 Wohnen" }, config.ReasonFieldTypeMappings.Select(m => m.IxbenoFieldID + " " + m.IxbenoFieldName));
            // The status mappings are sorted before comparing, so their order is not checked.
            Assert.Equal(new[] { "A STA_ADR_STD Kunde aktiv", "I STA_INT_STD Suche aktiv", "V STA_OBJ_STD Verkauf läuft" },
                config.StatusMkmMappings.Select(m => m.IxbenoFieldID + " " + m.IxbenoFieldSource + " " + m.IxbenoFieldName).OrderBy(m => m));
            Assert.Equal(new[] { "VIP" }, config.bkzMkmMappings.Select(m => m.IxbenoFieldName));
        }

        [Fact]
        public void WithoutItsSourceDatabaseTheImportIsNotInitialisedAndRunsNoStep()
        {
            // A source database on LocalDB, which Mono's SqlClient does not reach: the connection fails.
            var ixbeno = new Ixbeno.MainController(new Ixbeno.Config { Datasource = @"(localdb)\MSSQLLocalDB" }, Tool());
            // Both controllers get fresh tool folders and default settings apart from the server.
            var makler2000 = new Makler2000.MainController(new Makler2000.Config { Datasource = @"(localdb)\MSSQLLocalDB" }, new Makler2000.ConfigCurrentItems(), Tool());

            List<string> messages = Run(m => ixbeno.SetInformationMessage += m, () => { ixbeno.Init(); ixbeno.Import(); });
            messages.AddRange(Run(m => makler2000.SetInformationMessage += m.Invoke, () => { makler2000.Init(); makler2000.Import(); }));

            // Exactly two messages across both runs end with this text; the Makler2000 controller
            // reports the same wording.
            Assert.Equal(2, messages.Count(m => m.EndsWith("Ixbeno Datenbankverbindung wurde nicht initialisiert.")));
        }
    }
}

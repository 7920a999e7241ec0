/*
 * Runs the Excel import's Controller in the host's developer session on sheets built in memory,
 * then checks the records it writes to the database and the import file it produces. The static
 * fields create, once per class, the field types, an estate input help and two activity types, all
 * named with a "DI" prefix. The Import helper runs InitSetting, Main and then either StartImport
 * or SaveImportObjectToXMLFile inside Dialogs.Answer, where any message box fails the test, and
 * then loads the XML back as an FFImport. Each test uses fresh ids from Id, and Records finds its
 * rows through the DI Importnr details. Other tests edit, save and reload settings through the
 * property grid, and start the program's entry point.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.DataImport.Config;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.Forms;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using static BelteRel.Tests.TestDatabase;
using Xunit;
using File = System.IO.File;

namespace BelteRel.Tests
{
    /// <summary>
    /// 013's Excel import, its settings and its start in a developer session of the host stand-in (TestDatabase.HostRoot). The
    /// sheet comes as a DataTable, as InitSetting takes it where no OLE DB provider reads the .xls (Mono has none).
    /// </summary>
    public class DataImportTests
    {
        /// <summary>
        /// These initializers run before the static constructor body. The format "0.0" on the area
        /// field is why a cell of 85.25 comes out as 85.3 and a cell of 40 as 40.0.
        /// </summary>
        private static readonly Guid Ident = TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV", "DI Importnr", 3, 1),
            Area = TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV, FORMATIERUNG", "DI Wohnfläche", 2, 1, "0.0"),
            Heating = TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV", "DI Heizung", 0, 1),
            Manager = TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV", "DI Verwalter", 7, 1),
            House = TestDatabase.Insert("EMSK", "NAME, OBJEKT, AKTIV", "DI Haus Kauf", 1, 1),
            Visit = TestDatabase.Insert("Aktivitätenarten", "Name, aktiv", "DI Besichtigung", 1),
            Info = TestDatabase.Insert("Aktivitätenarten", "Name, aktiv", "DI Importinfo", 1);

        static DataImportTests()
        {
            // With the format DD.MM.YYYY, a cell of 2024-03-01 comes out as 01.03.2024.
            TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV, FORMATIERUNG", "DI Bezugsfrei", 5, 1, "DD.MM.YYYY");
            // The XML import logs in only as an administrator.
            TestDatabase.Execute("UPDATE BEN SET CHEF = 1 WHERE Login_Name = 'tests'");
        }

        /// <summary>Each test as the host's developer session of user "tests" (other classes log in as users of their own).</summary>
        public DataImportTests()
        {
            // Sets the culture so that culture-dependent parsing and formatting of cells such as
            // 85.5 use a dot as the decimal separator.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Back to "tests" after a class that logged in as its own user; "tests" has no password.
            Core.InitConnector(TestDatabase.HostRoot, "tests", "");
            Core.InitDeveloper();
            // StartImport runs write their import file to DefaultXMLImport.xml in this folder, so
            // the folder must exist first.
            Directory.CreateDirectory(Core.GetPath(@"\Import"));
        }

        /// <summary>Settings for the table: rows identified by column Nr as field DI Importnr, new records allowed, the columns mapped to the fields.</summary>
        private static ImportSettings Settings(string table, params (string column, string field)[] map)
        {
            // These are the sheet columns the settings know of; the property grid offers exactly
            // these for ExcelIdentCol.
            var settings = new ImportSettings(new[] { "Nr", "Fläche", "Bezug", "Heizung", "Verwalter" })
            {
                // DestEMSK and DestAKTART name the input help and the activity type created in the
                // static fields.
                DestTable = table, ExcelIdentCol = "Nr", FFIdentCol = "DI Importnr", AddNew = true, DestEMSK = "DI Haus Kauf", DestAKTART = "DI Besichtigung"
            };
            // AddOption is set on each mapping; for the selection field, the test expects an
            // unknown cell value to become a new FLDARTOP row.
            foreach (var (column, field) in map) settings.MappingFields.Add(new MappingField { Source = column, Destination = field, AddOption = true });
            return settings;
        }

        /// <summary>A sheet of text cells, as the Excel driver reads one with IMEX=1.</summary>
        private static DataTable Sheet(string columns, params string[][] rows)
        {
            // Columns.Add with a name alone makes string columns, and each string[] row fills them
            // in order.
            var sheet = new DataTable("Tabelle1$");
            foreach (string column in columns.Split(',')) sheet.Columns.Add(column);
            foreach (string[] row in rows) sheet.Rows.Add(row);
            return sheet;
        }

        /// <summary>
        /// The import as the Excel tool runs it once the sheet is read (with the form if given); the import file it builds. With
        /// start, the XML import takes the file, as the Excel tool's caller starts it. A message box (a field that failed) fails the test.
        /// </summary>
        private static FFImport Import(ImportSettings settings, DataTable sheet, bool start = false, MainForm form = null)
        {
            // The Controller flag is true only when a form is given.
            var controller = new Controller(form != null) { MainForm = form };
            // With start, the file goes to the fixed Import path that StartImport is given no path
            // for; otherwise it goes to a fresh temp file.
            string file = start ? Core.GetPath(@"\Import\DefaultXMLImport.xml") : Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            string message = null;
            // Every controller step runs inside Answer, so a message box from any step is recorded
            // and closed with OK, and the job goes on to the Assert.Null below.
            Dialogs.Answer(() =>
            {
                // InitSetting takes settings by ref; any object it puts in place stays inside this
                // helper, while the caller keeps its own instance for the next call.
                controller.InitSetting(ref settings, sheet);
                if (form != null) controller.CheckConfigInfos();
                controller.Main();
                if (start) controller.StartImport();
                else controller.SaveImportObjectToXMLFile(file);
            }, box => { message = Dialogs.MessageText(box); box.DialogResult = DialogResult.OK; });
            Assert.Null(message);
            // The file is loaded in both modes, so in start mode the test relies on the import
            // file being at the Import path.
            return GenericXmlFile<FFImport>.LoadXml(file);
        }

        /// <summary>The estates or activities that carry the id in field DI Importnr.</summary>
        private static DataRow[] Records(string table, string id) =>
            Rows("SELECT " + table + ".* FROM " + table + " INNER JOIN " + table + "DET ON " + table + ".DSN = " + table + "DET." + table + "_DSN WHERE FLDART_DSN = @p0 AND Eingabe = @p1", Ident, id);

        /// <summary>The record's detail of the field.</summary>
        private static DataRow Detail(string table, object dsn, Guid field) =>
            Rows("SELECT * FROM " + table + "DET WHERE " + table + "_DSN = @p0 AND FLDART_DSN = @p1", dsn, field).Single();

        /// <summary>
        /// Gives "E" followed by 8 hex digits of a new GUID, unique enough to find one test's
        /// records by their DI Importnr detail.
        /// </summary>
        private static string Id() => "E" + Guid.NewGuid().ToString("N").Substring(0, 8);

        [Fact]
        public void SheetRowsBecomeEstatesWithTheirDetailsAnInfoActivityAndAnImportFileThatIsImported()
        {
            string id = Id();
            ImportSettings settings = Settings("OBJ", ("Fläche", "DI Wohnfläche"));
            // Marks the mapping for the info activity of type DI Importinfo, whose note the test
            // checks below.
            settings.MappingFields[0].InformationToUser = true;
            settings.InfoAKT = "DI Importinfo";
            var form = new MainForm();

            FFImport import = Import(settings, Sheet("Nr,Fläche", new[] { id, "85.5" }), true, form);

            DataRow estate = Records("OBJ", id).Single();
            // Kennung is expected with a leading space before the id, and the estate gets the
            // input help's DSN.
            Assert.Equal((" " + id, House), ((string)estate["Kennung"], (Guid)estate["EMSK_DSN"]));
            Estate imported = import.Estates.Single();
            Assert.Equal(((Guid)estate["DSN"], "DI Haus Kauf", "0"), (new Guid(imported.Id.Dsn), imported.EstateCategory, imported.EstateType));
            Assert.Equal(("85.5", id), (imported.Details.Find("DI Wohnfläche"), imported.Details.Find("DI Importnr")));
            // The XML import wrote the mapped detail.
            Assert.Equal(85.5, Detail("OBJ", estate["DSN"], Area)["von_num"]);
            // The info activity is found by its type and by the id inside its note, using LIKE
            // with % on both sides.
            DataRow info = Rows("SELECT * FROM AKT WHERE Art_Dsn = @p0 AND Notiz LIKE @p1", Info, "%" + id + "%").Single();
            Assert.StartsWith("Importinformation vom: ", (string)info["Subject"]);
            // The note ends with one line of id, field name and value, separated by tabs.
            Assert.EndsWith("\r\n" + id + "\tDI Wohnfläche\t85.5", (string)info["Notiz"]);
            // With a form, the ident label, the mapping grid and the status text show what was
            // imported.
            Assert.Equal(("FF ID Feld: DI Importnr", "Fläche", "Import durchgeführt..."), (form.identCol.Text, form.fieldMapping.Rows.Single().Cells["Excel"].Value, form.infoText.Text));
        }

        [Fact]
        public void TheTitleIsMadeOfTheTitleFieldsAndSkipsAMappedColumnThatTheSheetLacks()
        {
            ImportSettings settings = Settings("OBJ", ("Fläche", "DI Wohnfläche"), ("Heizung", "DI Heizung"));
            settings.UpdateTitle = true;
            settings.TitleFields.Add(new TitleField { Field = "DI Wohnfläche" });
            settings.TitleFields.Add(new TitleField { Field = "DI Heizung" });

            // The sheet has no Heizung column, so DI Heizung adds nothing to the title, and the
            // title is the area alone, with no separator.
            FFImport import = Import(settings, Sheet("Nr,Fläche", new[] { Id(), "85.5" }));

            Assert.Equal("85.5", import.Estates.Single().Title);
        }

        [Fact]
        public void SheetRowsBecomeActivitiesOfTheTypeWithTheirDetails()
        {
            string id = Id();

            FFImport import = Import(Settings("AKT", ("Fläche", "DI Wohnfläche")), Sheet("Nr,Fläche", new[] { id, "40" }), true);

            DataRow activity = Records("AKT", id).Single();
            // For activities, the id is expected in Stichwort1 and the type DSN in Art_Dsn.
            Assert.Equal((id, Visit), ((string)activity["Stichwort1"], (Guid)activity["Art_Dsn"]));
            Activity imported = import.Activities.Single();
            Assert.Equal(((Guid)activity["DSN"], "DI Besichtigung", "40.0"), (new Guid(imported.Id.Dsn), imported.ActivityType, imported.Details.Find("DI Wohnfläche")));
            Assert.Equal(40.0, Detail("AKT", activity["DSN"], Area)["von_num"]);
        }

        [Fact]
        public void MappedCellsTakeTheFormatOfTheirFieldOptionsAndAddressesGoStraightToTheRecord()
        {
            // A second row with the unparsable area "viel" and empty cells runs alongside the full
            // row.
            string id = Id(), other = Id(), email = id + "@example.com";
            // The address whose Email matches the Verwalter cell is the record the manager detail
            // is expected to link to.
            Guid address = TestDatabase.Insert("AD", "Email, IDX_Name, IDX_Firma, Ort", email, "Huber", "Haus GmbH", "Bonn");
            ImportSettings settings = Settings("OBJ", ("Fläche", "DI Wohnfläche"), ("Bezug", "DI Bezugsfrei"), ("Heizung", "DI Heizung"), ("Verwalter", "DI Verwalter"));

            FFImport import = Import(settings, Sheet("Nr,Fläche,Bezug,Heizung,Verwalter", new[] { id, "85.25", "2024-03-01", "Gas " + id, email }, new[] { other, "viel", "", "", "" }));

            Details details = import.Estates[0].Details, unparsable = import.Estates[1].Details;
            // The area is rounded by its format and the date reformatted. The selection and
            // address fields are expected to be absent from the file's details, while the checks
            // below find them in the database.
            Assert.Equal(("85.3", "01.03.2024", null, null), (details.Find("DI Wohnfläche"), details.Find("DI Bezugsfrei"), details.Find("DI Heizung"), details.Find("DI Verwalter")));
            // A cell that cannot be read as a number leaves out the area detail of its row.
            Assert.Null(unparsable.Find("DI Wohnfläche"));
            object estate = Records("OBJ", id).Single()["DSN"];
            DataRow option = Rows("SELECT * FROM FLDARTOP WHERE FLDART_DSN = @p0 AND BEZEICHNUNG = @p1", Heating, "Gas " + id).Single();
            // The selection detail points to the new FLDARTOP row and keeps the cell text in
            // Eingabe.
            Assert.Equal((option["DSN"], "Gas " + id), (Detail("OBJ", estate, Heating)["FLDARTOP_DSN"], Detail("OBJ", estate, Heating)["Eingabe"]));
            // Eingabe of the address detail joins IDX_Name, IDX_Firma and Ort with spaces.
            Assert.Equal(((object)address, "Huber Haus GmbH Bonn"), (Detail("OBJ", estate, Manager)["LINK_DSN"], Detail("OBJ", estate, Manager)["Eingabe"]));
        }

        [Fact]
        public void ExistingRecordsAreFoundByTheIdentColumnAndNewOnesMadeOnlyAsAllowed()
        {
            string known = Id(), unknown = Id(), activity = Id(), newActivity = Id();
            // An estate and an activity that already carry a DI Importnr detail stand for records
            // that existing sheet rows can match.
            Guid estate = TestDatabase.Insert("OBJ", "Kennung", known);
            TestDatabase.Insert("OBJDET", "OBJ_DSN, FLDART_DSN, Eingabe", estate, Ident, known);
            Guid existing = TestDatabase.Insert("AKT", "Subject", "vorhanden");
            TestDatabase.Insert("AKTDET", "AKT_DSN, FLDART_DSN, Eingabe", existing, Ident, activity);
            ImportSettings settings = Settings("OBJ");
            settings.AddNew = false;

            // With AddNew off, only the known row yields an estate, and it is the existing one.
            FFImport found = Import(settings, Sheet("Nr", new[] { known }, new[] { unknown }));
            // OnlyNew turns the result around: only the unknown row yields an estate, a new
            // record.
            settings.AddNew = settings.OnlyNew = true;
            FFImport onlyNew = Import(settings, Sheet("Nr", new[] { known }, new[] { unknown }));
            settings.DestTable = "AKT";
            // The same settings object, switched to AKT, keeps AddNew and OnlyNew from the lines
            // above.
            FFImport onlyNewActivities = Import(settings, Sheet("Nr", new[] { newActivity }, new[] { activity }));
            // With key fields, a record is found when all of their values match.
            TestDatabase.Insert("OBJDET", "OBJ_DSN, FLDART_DSN, Eingabe", estate, Area, "12");
            settings = Settings("OBJ");
            settings.PrimaryKeyFields.Add(new PrimaryKeyField { Name = "DI Importnr", Source = "Nr" });
            settings.PrimaryKeyFields.Add(new PrimaryKeyField { Name = "DI Wohnfläche", Source = "Fläche" });
            settings.AddNew = false;
            // Only the row with area 12 matches the existing estate on both keys; with AddNew off,
            // the row with 13 yields nothing.
            FFImport byKeys = Import(settings, Sheet("Nr,Fläche", new[] { known, "13" }, new[] { known, "12" }));

            Assert.Equal(estate, new Guid(found.Estates.Single().Id.Dsn));
            Assert.Equal(Records("OBJ", unknown).Single()["DSN"], new Guid(onlyNew.Estates.Single().Id.Dsn));
            Assert.Equal(Records("AKT", newActivity).Single()["DSN"], new Guid(onlyNewActivities.Activities.Single().Id.Dsn));
            Assert.Equal(estate, new Guid(byKeys.Estates.Single().Id.Dsn));
        }

        [Fact]
        public void SettingsAreEditedWithTheDatabasesChoicesSavedAndLoaded()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            ImportSettings settings = Settings("OBJ", ("Fläche", "DI Wohnfläche"));
            settings.XmlFile = file;
            settings.Name = "Datenimport";
            string[] inputHelps = null, columns = null;

            // Edit shows a dialog with a PropertyGrid. The answer reads the standard values
            // offered for two properties, changes DestTable through its descriptor and accepts;
            // the Load below shows that the change reached the XML file.
            Dialogs.Answer(settings.Edit, dialog =>
            {
                object edited = dialog.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(edited);
                inputHelps = properties["DestEMSK"].Converter.GetStandardValues().Cast<string>().ToArray();
                columns = properties["ExcelIdentCol"].Converter.GetStandardValues().Cast<string>().ToArray();
                properties["DestTable"].SetValue(edited, "AKT");
                dialog.AcceptButton.PerformClick();
            });
            var loaded = (ImportSettings)new ImportSettings { XmlFile = file }.Load();

            Assert.Contains("DI Haus Kauf", inputHelps);
            Assert.Equal(new[] { "Nr", "Fläche", "Bezug", "Heizung", "Verwalter" }, columns);
            // The saved settings hold the input help as its DSN in braces, upper-cased.
            Assert.Equal(("AKT", House.ToString("B").ToUpper(), "Nr"), (loaded.DestTable, loaded.DestEMSKDSN, loaded.ExcelIdentCol));
            MappingField field = loaded.MappingFields.Single();
            // Loading resolves the mapping's field DSN, marks it as a number with the field's
            // format, and names it "source -> destination".
            Assert.Equal((Area.ToString("B").ToUpper(), true, "0.0", "Fläche -> DI Wohnfläche"), (field.DestinationDSN, field.IsNumber, field.Format, field.Name));
        }

        [Fact]
        public void TheProgramShowsTheMainFormWhichAsksForTheExcelFile()
        {
            var entry = typeof(Controller).Assembly.EntryPoint;
            MainForm form = null;

            // The answer takes the single open MainForm and cancels the dialog that asks for the
            // file.
            Dialogs.Answer(() => entry.Invoke(null, new object[] { new[] { "Interactive=1" } }), dialog =>
            {
                form = Application.OpenForms.OfType<MainForm>().Single();
                dialog.DialogResult = DialogResult.Cancel;
            });

            // Without a file the form closes again.
            Assert.StartsWith("BelteRel-Datenimport\r\nVersion: ", form.toolAndVersion.Text);
            Assert.False(form.Visible);
            // Calling the entry point through reflection wraps the program's exception in
            // TargetInvocationException.
            var notInteractive = Assert.Throws<System.Reflection.TargetInvocationException>(() => entry.Invoke(null, new object[] { new string[0] }));
            Assert.StartsWith("Der Datenimporter wurde nicht Interaktiv initialisiert.", notInteractive.InnerException.Message);
            // With no user logged in to the host the program ends after the host's wait (60 s).
            var user = typeof(BelteRelHost.Application).Assembly.GetType("BelteRelHost.Host").GetField("User", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object loggedIn = user.GetValue(null);
            // The private static User field of the host is cleared for this call only; the finally
            // block restores it so that later tests keep their logged-in session.
            user.SetValue(null, "");
            try { entry.Invoke(null, new object[] { new[] { "Interactive=1" } }); }
            finally { user.SetValue(null, loggedIn); }
        }
    }
}

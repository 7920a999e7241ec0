using System;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Connectors;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>
    /// The connectors (012) on the host stand-in and the SQL Server stand-in; ODBC through unixODBC and
    /// the SQLite ODBC driver (Debian libsqliteodbc) with a data source in an odbc.ini of the test.
    /// </summary>
    public class ConnectorTests
    {
        /// <summary>
        /// Runs once, before the first test of the class. The mail address set here for the current
        /// login is the one the iCal test expects as ORGANIZER.
        /// </summary>
        static ConnectorTests()
        {
            // The value is discarded; reading a static member of TestDatabase makes its static
            // initialization run before Core.InitDeveloper.
            _ = TestDatabase.HostRoot;
            Core.InitDeveloper();
            TestDatabase.Execute("UPDATE BEN SET Email = 'makler@example.com', CHEF = 1 WHERE Login_Name = @p0", Core.CurrentUserLoginName);
            // The WHERE NOT EXISTS adds a STD row only when the table is empty, so an already
            // filled STD table is left as it is.
            TestDatabase.Execute("INSERT INTO STD (DSN, Land) SELECT @p0, 'D' WHERE NOT EXISTS (SELECT * FROM STD)", Guid.NewGuid());
            // Unlike the STD insert, this one is unconditional, so each run adds one more POSTPLZ
            // row pairing zip 70173 with the prefix +49(711).
            TestDatabase.Execute("INSERT INTO POSTPLZ (DSN, PLZ, Vorwahl) VALUES (@p0, '70173', '+49(711)')", Guid.NewGuid());
            Directory.CreateDirectory(Core.GetPath(@"\System"));
            // The overwrite flag keeps File.Copy from throwing when the starter is already in the
            // system folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationStarter.exe"), Core.GetPath(@"\System\ApplicationStarter.exe"), true);
            // The starter finds the host stand-in and the libraries here.
            Environment.SetEnvironmentVariable("MONO_PATH", AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Writes the card text to a .vcf file and runs ConvertvCardToAd on it, then returns the
        /// vCard so the caller can read its Importer or its Error.
        /// </summary>
        private static vCard Import(string card)
        {
            // The GUID file name keeps the cards of different tests apart in the shared temp
            // folder.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".vcf");
            File.WriteAllText(file, card);
            var vcard = new vCard(file);
            vcard.ConvertvCardToAd();
            return vcard;
        }

        [Fact]
        public void OdbcReadsAndSavesATableOfItsDataSource()
        {
            // Each run gets a folder of its own, so makler.db starts empty and the CREATE TABLE
            // below cannot hit an existing table.
            string folder = Path.Combine(Path.GetTempPath(), "Odbc" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "odbc.ini"), "[Makler]\nDriver=SQLite3\nDatabase=" + Path.Combine(folder, "makler.db") + "\n");
            // Points the ODBC driver manager at the odbc.ini written above; it must be set before
            // InitConnection opens the data source.
            Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(folder, "odbc.ini"));
            // Database carries the data source name "Makler" from the odbc.ini section, and
            // DataSource carries the file path.
            var odbc = new Odbc { DataSource = Path.Combine(folder, "makler.db"), Database = "Makler", User = "", Password = "" };

            Assert.True(odbc.InitConnection());
            new OdbcCommand("CREATE TABLE Kunden (Nr INTEGER PRIMARY KEY, Name TEXT); INSERT INTO Kunden VALUES (1, 'Abel');", odbc.Connection).ExecuteNonQuery();
            DataTable table = odbc.GetDataTable("SELECT * FROM Kunden");
            // One changed row and one added row, so SaveDataTable with the same SELECT has to
            // write both an update and an insert; the assert re-reads the table ordered by Nr to
            // check both.
            table.Rows[0]["Name"] = "Abel & Co";
            table.Rows.Add(2, "Berg");
            odbc.SaveDataTable("SELECT * FROM Kunden", table);

            Assert.Equal(new[] { "Abel & Co", "Berg" }, odbc.GetDataTable("SELECT Name FROM Kunden ORDER BY Nr").Rows.Cast<DataRow>().Select(r => (string)r[0]));
        }

        [Fact]
        public void SqlReadsATableOfASqlServerDatabase()
        {
            // Splits the test connection string so that server, catalog, user and password can be
            // passed to SQL one by one.
            var server = new SqlConnectionStringBuilder(TestDatabase.ConnectionString);
            var address = TestDatabase.Insert("AD", "Name", "Quelle SQL");
            var sql = new SQL { DataSource = server.DataSource, Database = server.InitialCatalog, User = server.UserID, Password = server.Password };

            Assert.True(sql.InitConnection(1000000));
            // Calls GetDataTable through the BaseConnection type, to check that the call works
            // through the base class.
            BaseConnection connection = sql;
            Assert.Equal("Quelle SQL", connection.GetDataTable("SELECT Name FROM AD WHERE DSN = '" + address + "'").Rows[0]["Name"]);
        }

        [Fact]
        public void CreateIcalFromAktWritesAnInvitationThatReadsBack()
        {
            var akt = TestDatabase.Insert("AKT", "Subject, Ort, Datum, Datum_bis, Vorlage", "Besichtigung", "Seestraße 1", new DateTime(2026, 3, 5, 9, 7, 0), new DateTime(2026, 3, 5, 10, 0, 0), new DateTime(2026, 3, 4));
            // Format "B" gives the GUID in braces; upper-cased, it is the form CreateIcalFromAkt
            // takes and the one GetUIDFromStreamRead gives back.
            string dsn = akt.ToString("B").ToUpper();

            // The attendees are comma-separated; in the expected text the last one comes right
            // before ORGANIZER.
            string file = new iCal().CreateIcalFromAkt(dsn, "a@example.com,b@example.com");

            var text = File.ReadAllText(file, System.Text.Encoding.Default);
            // DTSTART and DTEND are compared with the local times converted to UTC by Utc, not
            // with the stored local times.
            Assert.Contains("ATTENDEE;ROLE=REQ-PARTICIPANT;RSVP=TRUE:MAILTO:b@example.com\r\nORGANIZER:MAILTO:makler@example.com\r\nDTSTART:" + Utc(9, 7) + "\r\nDTEND:" + Utc(10, 0) + "\r\n", text);
            var read = new iCal { FileStreamRead = text };
            Assert.Equal(iCal.Method.Request, read.GetTypeFromStreamRead());
            Assert.Equal(dsn, read.GetUIDFromStreamRead());
            Assert.Equal("Seestraße 1", read.GetTextFromStream("LOCATION:", text));
            // An empty DSN gives an empty string instead of a file path.
            Assert.Equal("", new iCal().CreateIcalFromAkt(""));
            // An activity without Ort and Vorlage still gets a file with the start time.
            var withoutReminder = TestDatabase.Insert("AKT", "Subject, Datum, Datum_bis", "Anruf", new DateTime(2026, 3, 5, 9, 7, 0), new DateTime(2026, 3, 5, 10, 0, 0));
            Assert.Contains("DTSTART:" + Utc(9, 7), File.ReadAllText(new iCal().CreateIcalFromAkt(withoutReminder.ToString("B").ToUpper(), "a@example.com"), System.Text.Encoding.Default));
        }

        /// <summary>
        /// Treats the hour and minute on the test day as local time and formats the result as an
        /// iCal UTC stamp; for example, at an offset of +1 hour, 9:07 local gives T080700Z.
        /// </summary>
        private static string Utc(int hour, int minute) => new DateTime(2026, 3, 5, hour, minute, 0).ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'");

        [Fact]
        public void AnInvitationIsReadLineByLine()
        {
            // Mixes \n and \r\n line ends, has a lower-case "method:" line, and has two METHOD
            // lines. The expected result is Reply even though METHOD:publish comes first.
            var reply = new iCal { FileStreamRead = "BEGIN:VCALENDAR\nmethod:x\nMETHOD:publish\nMETHOD:reply\nSUMMARY:Besichtigung\r\n am See\nUID:1\r\nUID:2" };
            Assert.Equal(iCal.Method.Reply, reply.GetTypeFromStreamRead());
            // A folded line keeps only its first part; the first line with the entry counts.
            Assert.Equal("Besichtigung", reply.GetTextFromStreamRead("SUMMARY:"));
            // Of the two UID lines, the first one counts.
            Assert.Equal("1", reply.GetUIDFromStreamRead());
            Assert.Equal("", reply.GetTextFromStreamRead("LOCATION:"));
            // An entry whose name only ends in METHOD is not read as METHOD.
            Assert.Equal(iCal.Method.Unknown, new iCal { FileStreamRead = "X-METHOD:REQUEST" }.GetTypeFromStreamRead());
        }

        [Fact]
        public void VCardWritesAnAddressAsAVCardFile()
        {
            // Telefon holds rows of prefix, number and a trailing tab, each row ended by \r\n; the
            // second row is empty.
            var address = TestDatabase.Insert("AD", "Name, IDX_NAME, Anrede, Firma, IDX_Firma, Stichwort, Straße, Ort, LAND_PLZ, Land, Internet, Email, Fax, Telefon",
                "Hans Muster", "Muster", "Herr", "Muster Bau", "Muster Bau", "Kunde", "Seestraße 1", "Stuttgart", "70173", "D", "www.muster.de", "hm@example.com", "0711 99",
                "+49(711)\t123456\t\r\n\t\t\r\n+49(171)\t555\t\r\n");

            string file = new vCard(true, address.ToString("B")).ConvertAdTovCard();

            // The expected card skips the empty phone row, turns the first row into WORK VOICE and
            // the third into CELL, and joins prefix and number with no space; Fax becomes WORK
            // FAX. In ADR the city appears in the second field as well.
            Assert.Equal("BEGIN:VCARD\r\nVERSION:2.1\r\nN:Muster;Hans;;Herr;\r\nFN:Hans Muster\r\nNICKNAME:Kunde\r\nORG:Muster Bau\r\nTITLE:\r\nTEL;WORK;VOICE:+49(711)123456\r\n"
                + "TEL;CELL;VOICE:+49(171)555\r\nTEL;WORK;FAX:0711 99\r\nADR;WORK:;Stuttgart;Seestraße 1;Stuttgart;;70173;D\r\nURL;WORK:www.muster.de\r\nEMAIL;PREF;INTERNET:hm@example.com\r\nEND:VCARD\r\n",
                File.ReadAllText(file, System.Text.Encoding.Default));
            // The file name is made of the company and the name.
            Assert.EndsWith("Muster Bau Hans Muster.vcf", file);
            var noFamilyName = TestDatabase.Insert("AD", "Name, IDX_NAME", "Hans Muster", "");
            // With IDX_NAME empty, N has an empty family name and the full name in the given-name
            // field.
            Assert.Contains("\r\nN:;Hans Muster;;;\r\n", File.ReadAllText(new vCard(true, noFamilyName.ToString("B")).ConvertAdTovCard(), System.Text.Encoding.Default));
        }

        [Fact]
        public void ConvertvCardToAdImportsTheAddressThroughTheHost()
        {
            var vcard = Import("BEGIN:VCARD\r\nN:Muster;Hans;;Herr;\r\nORG:Muster Bau\r\nTEL;WORK;VOICE:0711 123456\r\nADR;WORK:;;Seestraße 1;Stuttgart;;70173;D\r\nEMAIL;INTERNET:hm@example.com\r\nEND:VCARD\r\n");

            // The Id of the imported address holds the DSN of the record that the host created.
            string dsn = vcard.Importer.Addresses[0].Id.Dsn;
            var row = Core.oDev.AD_FindByDSN(dsn);
            Assert.Equal(("Hans Muster", "Sehr geehrter Herr Muster,", "Seestraße 1", "70173", "hm@example.com"),
                (row.Fields["Name"].Value, row.Fields["Briefanrede"].Value, row.Fields["Straße"].Value, row.Fields["LAND_PLZ"].Value, row.Fields["Email"].Value));
            // "0711 123456" is stored as prefix +49(711) and number 123456 in the same
            // tab-separated row form, followed by an empty second row.
            Assert.StartsWith("+49(711)\t123456\t\r\n\t\t\r\n", (string)row.Fields["Telefon"].Value);
            // A file that does not exist gives an empty string.
            Assert.Equal("", new vCard(Path.Combine(Path.GetTempPath(), "fehlt.vcf")).ConvertvCardToAd());
        }

        [Fact]
        public void AVCardIsReadLabelByLabel()
        {
            // Uses \n line ends, "Doktor" in the prefix field of N, an ORG of three parts, both a
            // HOME and a WORK address, a CHARSET parameter, and a folded NICKNAME line.
            var address = Import("BEGIN:VCARD\nN:Muster;Hans;;Doktor\nORG:Muster;Bau;GmbH\nADR;HOME:;;Gartenweg 2;Esslingen;;73728;D\n"
                + "ADR;WORK;CHARSET=WINDOWS-1252:;;Seestraße 1;Stuttgart;;70173;D\nURL:www.muster.de\nNICKNAME:Kun\n de\nEND:VCARD").Importer.Addresses[0];

            Assert.Equal(("Doktor Hans Muster", "Doktor", "Herrn", "Sehr geehrter Herr Doktor Muster,"), (address.Name, address.ShortSalutation, address.Salutation, address.LetterSalutation));
            // The company is made of the first two ORG parts, and the search name is the first
            // part alone.
            Assert.Equal(("Muster Bau", "Muster"), (address.Company, address.CompanySearchname));
            Assert.Equal(("Seestraße 1", "Stuttgart", "70173", "D"), (address.Street, address.City, address.Zipcode, address.Country));
            // A folded line keeps only its first part.
            Assert.Equal(("Privatadresse: Gartenweg 2 73728 Esslingen D", "www.muster.de", "Kun"), (address.Notice, address.Homepage, address.Keyword));
            var familyAndGiven = Import("BEGIN:VCARD\nN:Muster;Hans\nEND:VCARD").Importer.Addresses[0];
            // With only family and given name, Name joins them and Salutation stays null.
            Assert.Equal(("Muster", "Hans Muster", null), (familyAndGiven.Lastname, familyAndGiven.Name, familyAndGiven.Salutation));
            // A prefix of "Frau" switches the letter salutation to the feminine form.
            Assert.Equal("Sehr geehrte Frau Muster,", Import("BEGIN:VCARD\nN:Muster;Anna;;Frau\nEND:VCARD").Importer.Addresses[0].LetterSalutation);
            // Text that does not begin with BEGIN:VCARD sets Error.
            Assert.Equal("Datei ist keine gültige vCard", Import("N:Muster\n").Error);
        }

        [Fact]
        public void AVCardSortsItsPhoneNumbersByType()
        {
            var vcard = Import("BEGIN:VCARD\nTEL;WORK;VOICE:0711 1\nTEL;WORK:0711 2\nTEL;CELL:0171 3\nTEL;HOME;VOICE:0711 4\nTEL;HOME:0711 5\n"
                + "TEL;CAR;VOICE:0711 6\nTEL;PAGER;VOICE:0711 7\nTEL;FAX:0711 8\nTEL;VIDEO:0711 9\nEND:VCARD");

            var phones = vcard.Importer.Addresses[0].PhoneNumbers;
            // The numbers land in eight slots by type: WORK VOICE in the first, WORK in the fifth,
            // CELL in the third, HOME VOICE in the fourth, HOME in the sixth, CAR in the seventh
            // and PAGER in the eighth; the second slot stays empty. VIDEO is in none of them.
            Assert.Equal(new[] { "1", "", "3", "4", "2", "5", "6", "7" }, phones.Select(p => p.Main));
            // A leading area code becomes the prefix: "0711" gives +49(711) and "0171" gives
            // +49(171).
            Assert.Equal(new[] { "+49(711)", "", "+49(171)", "+49(711)", "+49(711)", "+49(711)", "+49(711)", "+49(711)" }, phones.Select(p => p.Pre));
            // The fax number is kept whole, without being split into prefix and number.
            Assert.Equal("0711 8", phones.Telefax);
        }
    }
}

/*
 * Exercises the shared library the way an add-in calls it, against the test database and the host
 * root folder. The static constructor seeds one user per run with an address, characteristics and
 * a group, plus eight field types whose index is also their TYP, and pane rows in the host ini.
 * Most tests first call Developer, which logs in by connector and then opens a developer session
 * in invariant culture. They then read and write records through the library and check the results
 * in the database or in files. Each test makes its own records with fresh DSNs or Kennungen.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Database;
using BelteRel.Solution.Classic.Common.DatabaseTables;
using BelteRel.Solution.Classic.Common.Manager;
using BelteRel.Solution.Classic.Common.Model.Collections;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.Interop;
using Xunit;
using static BelteRel.Solution.Classic.Common.Typs;
using static BelteRel.Tests.TestDatabase;
using Blob = BelteRel.Solution.Classic.Common.Manager.Blob;
using MainTable = BelteRel.Solution.Classic.Common.DatabaseTables.MainTable;

namespace BelteRel.Tests
{
    /// <summary>
    /// 008's jobs as a library caller runs them, through the host stand-in. On the host's root folder,
    /// logged in as a user of their own.
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// A random user name per run keeps the profile folder, the own characteristic and the
        /// field type names apart from rows left by earlier runs.
        /// </summary>
        internal static readonly string Root, User = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
        internal const string Password = "-NVQ9D1E"; // Utils.chiffre("PASSWORT6", 123456), the stored password
        internal static readonly Guid UserDsn, Ad, Ad2, Important, Own, Group;
        /// <summary>
        /// The index of each name is used as its FLDART TYP in the static constructor, and User is
        /// appended to make the Kürzel unique.
        /// </summary>
        private static readonly string[] FieldTypes = { "Objektart", "Kaufpreis", "Zimmer", "Lage", "Balkon", "Bezugsfrei", "Ort", "Verwalter" };
        private static readonly Guid[] FieldTypeDsns;

        static CommonTests()
        {
            Root = TestDatabase.HostRoot;
            Directory.CreateDirectory(Path.Combine(Root, "Profiles", User));
            // Telefon holds one row per line as "area<TAB>number<TAB>description"; the second row
            // is empty, and the phone grid tests read these slots.
            Ad = Insert("AD", "Firma, Name, Straße, LAND_PLZ, Ort, Telefon", "Demo GmbH", "Meier", "Hauptstr. 1", "80331", "München", "+49(89)\t123456\tBüro\r\n\t\t\r\n+49(171)\t9876543\t\r\n");
            Ad2 = Insert("AD", "Name", "Huber");
            Important = Insert("MKM", "Merkmal", "Wichtig");
            Own = Insert("MKM", "Merkmal, BENUTZER", "Eigene", User);
            // CHEF 1 makes the user an admin; STD_MKM1 is the standard characteristic added by
            // CurrentUserMKMAddSTD; AD_DSN ties the user to Ad for the by-address characteristics.
            UserDsn = Insert("BEN", "Login_Name, PAßWORT, CHEF, PROFILE, STD_MKM1, AD_DSN", User, "PASSWORT6", 1, User, Important, Ad);
            // The group lists the user as "U" plus the braced DSN, which is how CurrentUserGroups
            // finds it.
            Group = Insert("Gruppen", "Mitglieder", "U" + UserDsn.ToString("B"));
            // The currency that price fields put in front of their value, as in "EUR 1,234.50".
            Execute("UPDATE STD SET WÄHRUNG = 'EUR'");
            // A known area code, which lets ParseTelString split "089 / 123456" into "+49(89)" and
            // the number.
            Insert("POSTPLZ", "Vorwahl", "+49(89)");
            // Type 5 gets a date format and types 0 to 2 get "#,##0.00"; all others have no
            // format.
            FieldTypeDsns = FieldTypes.Select((name, type) => Insert("FLDART", "Kürzel, TYP, FORMATIERUNG", name + User, type, type == 5 ? "DD.MM.YYYY" : type < 3 ? "#,##0.00" : "")).ToArray();
            Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG, WERT", FieldTypeDsns[0], "Wohnung", "1");
            File.AppendAllText(Path.Combine(Root, "BelteRelHost.ini"), "[F_AD]\r\nRow1=" + Ad.ToString("B") + "\r\nRow2=" + Ad2.ToString("B") + "\r\n[AddIn Demo]\r\nParam1=Altbau\r\n");
        }

        /// <summary>A developer session of the user, after a connector login that makes it the host's user; numbers formatted invariantly.</summary>
        internal static void Developer()
        {
            // With invariant culture, numbers come out with "." for decimals and "," for
            // thousands, as the assertions expect.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // The connector login has to come first; InitDeveloper then runs as this user, as
            // DeveloperSessionTakesTheLoggedInUser shows.
            Assert.True(Core.InitConnector(Root, User, Password));
            Assert.True(Core.InitDeveloper());
        }

        /// <summary>
        /// Records are addressed by their braced, upper-case DSN.
        /// </summary>
        private static string Dsn(Guid dsn) => dsn.ToString("B").ToUpper();
        private static string New(string table, string columns, params object[] values) => Dsn(Insert(table, columns, values));
        private static string Kennung() => "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// The first column of each row, as strings.
        /// </summary>
        private static string[] Column(string sql, params object[] values) => Rows(sql, values).Select(row => row[0].ToString()).ToArray();

        [Fact]
        public void ApplicationSessionReadsTheDatabaseSettingsOfTheRootFolder()
        {
            Developer();
            // The developer session is ended before Init opens an application session from the
            // root folder's settings.
            Core.Done();

            Assert.True(Core.Init("<ACCESS_TOKEN>"));

            var connection = new System.Data.SqlClient.SqlConnectionStringBuilder(ConnectionString);
            Assert.Equal(Root, Core.GetPath(""));
            Assert.Equal(Root + @"\System", Core.GetPath(@"\System"));
            Assert.Equal((connection.DataSource, connection.InitialCatalog, connection.UserID, connection.Password), (Core.GetDBServerName(), Core.GetDBDatabaseName(), Core.GetDBUser(), Core.GetPass()));
            Assert.Equal(User, Core.oFF.CurrentUserRS().Fields["Login_Name"].Value);
            // An application session opens no developer session, so accessing oDev throws.
            Assert.Equal("oDev nicht initialisiert!", Assert.Throws<Exception>(() => Core.oDev).Message);
        }

        [Fact]
        public void DeveloperSessionTakesTheLoggedInUser()
        {
            Developer();

            Assert.Equal((User, Dsn(UserDsn), "PASSWORT6"), (Core.CurrentUserLoginName, Core.CurrentUserDSN, Core.CurrentUserPassWord));
            Assert.Equal(DevApplication.enumInitType.INITTYPE_APPLICATION, Core.oDev.BelteRel_InitType);
        }

        [Fact]
        public void ConnectorSessionLogsInWithTheEncodedPasswordInAnyCase()
        {
            // The lower-cased encoded password is accepted, and CurrentUserPassWord keeps it
            // exactly as given.
            Assert.True(Core.InitConnector(Root, User, Password.ToLower()));

            Assert.Equal((User, Dsn(UserDsn), Password.ToLower()), (Core.CurrentUserLoginName, Core.CurrentUserDSN, Core.CurrentUserPassWord));
            Assert.Equal(DevApplication.enumInitType.INITTYPE_CONNECTOR, Core.oDev.BelteRel_InitType);
            Assert.Equal(Root, Core.oDev.BelteRel_Folder);
        }

        [Fact]
        public void ConnectorRefusesAnIncompleteRootFolderAnUnknownUserAndAWrongPassword()
        {
            // Refused returns the message of the exception that InitConnector throws.
            string Refused(string root, string user, string password) => Assert.Throws<Exception>(() => Core.InitConnector(root, user, password)).Message;
            string bare = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            // The folder checks run in order (folder exists, BelteRel.exe is present, SQL folder
            // is present), so each step adds the next missing piece.
            Assert.StartsWith("The BelteRel root folder does not exist.", Refused(bare, User, Password));
            Directory.CreateDirectory(bare);
            Assert.Contains("There is no BelteRel.exe existing.", Refused(bare, User, Password));
            File.WriteAllText(Path.Combine(bare, "BelteRel.exe"), "");
            Assert.Contains("There is not SQL folder existing.", Refused(bare, User, Password));
            Assert.Equal("Benutzer ist nicht vorhanden.\r\nBEN 'niemand'", Refused(Root, "niemand", Password));
            // The plain password is refused; the connector compares the encoded form.
            Assert.Equal("Passwort stimmt nicht mit dem Passwort in der Datenbank überein.", Refused(Root, User, "PASSWORT6"));
        }

        [Fact]
        public void ConnectivityWritesAndReadsTheDatabaseOfTheIniFile()
        {
            Developer();
            string obj = Dsn(Guid.NewGuid());

            Assert.Equal(1, Connectivity.ExecuteQuery("INSERT INTO OBJ (DSN, Kennung) VALUES (@Dsn, @Kennung)", new Hashtable { ["Dsn"] = obj, ["Kennung"] = "C 1" }));
            // The table read here is changed and written back by SaveDataTable with the same
            // select.
            DataTable table = Connectivity.GetDataTable("SELECT * FROM OBJ WHERE DSN = '" + obj + "'");
            table.Rows[0]["Intern"] = "Altbau";
            Connectivity.SaveDataTable("SELECT * FROM OBJ WHERE DSN = '" + obj + "'", table);

            Assert.Equal("Altbau", Connectivity.GetDataRowFieldValue("Intern", "SELECT Intern FROM OBJ WHERE DSN = '" + obj + "'"));
            Assert.Equal("C 1", Connectivity.ExecuteScalar("SELECT Kennung FROM OBJ WHERE DSN = '" + obj + "'"));
            // A query with no rows gives null, not an empty row.
            Assert.Null(Connectivity.GetDataRow("SELECT * FROM OBJ WHERE 1 = 2"));
            var set = new DataSet();
            Connectivity.FillDataSet(set, "Obj", "SELECT Kennung FROM OBJ WHERE DSN = '" + obj + "'");
            Assert.Equal("C 1", set.Tables["Obj"].Rows[0]["Kennung"]);
        }

        [Fact]
        public void AclStatementFindsWhatTheUserOrTheUsersGroupsMayRead()
        {
            Developer();
            string kennung = Kennung();
            // All five records share one Kennung: no ACL, the user's group, the user, archived,
            // and (next line) another user's ACL.
            Guid open = Insert("OBJ", "Kennung, FArchiv", kennung, 0), ofGroup = Insert("OBJ", "Kennung, FArchiv, ACL", kennung, 0, "G" + Dsn(Group)),
                ofUser = Insert("OBJ", "Kennung, FArchiv, ACL", kennung, 0, "U" + Dsn(UserDsn)), archived = Insert("OBJ", "Kennung, FArchiv", kennung, 1);
            Insert("OBJ", "Kennung, FArchiv, ACL", kennung, 0, "U" + Dsn(Guid.NewGuid()));
            string[] Found() => Column("SELECT DSN FROM OBJ WHERE " + Search.GetSQLStatementWithACL(Typs.MainTable.OBJ, "Kennung = '" + kennung + "'")).OrderBy(dsn => dsn).ToArray();

            // Only the open record and the two readable by ACL are found; the archived one and the
            // one for another user are not.
            Assert.Equal(new[] { open, ofGroup, ofUser }.Select(dsn => dsn.ToString()).OrderBy(dsn => dsn), Found());
            // With the archive command checked, archived records are included; it is unchecked in
            // finally so other tests see the default.
            Core.oFF.Commands("FCMDUSEARCHIV").Checked = true;
            try { Assert.Contains(archived.ToString(), Found()); }
            finally { Core.oFF.Commands("FCMDUSEARCHIV").Checked = false; }
            // For the archive table the ACL filter is on AKT and has no archive condition.
            string archive = Search.GetSQLStatementWithACL(Typs.MainTable.ARCHIV, "");
            Assert.StartsWith("((AKT.ACL IS Null OR", archive);
            Assert.DoesNotContain("fArchiv", archive);
        }

        [Fact]
        public void PaneDsnsListsTheRowsOfThePanesList()
        {
            Developer();

            // The DSNs of the F_AD rows in the host ini, quoted and joined with commas; both
            // addresses are found by the pane's statement.
            Assert.Equal("'" + Ad.ToString("B") + "','" + Ad2.ToString("B") + "'", Panes.DSNs(Pane.F_AD));
            Assert.Equal(2, Connectivity.GetDataTable(Search.GetSQLStatementWithWhereFromPane(Pane.F_AD, "SELECT DSN FROM AD", "DSN")).Rows.Count);
            // A pane without rows gives an empty list and an empty statement.
            Assert.Equal("", Panes.DSNs(Pane.F_PROJEKTE));
            Assert.Equal("", Search.GetSQLStatementWithWhereFromPane(Pane.F_PROJEKTE, "SELECT DSN FROM PROJEKTE", "DSN"));
        }

        /// <summary>
        /// Reads the stored Eingabe of the field type at that index for obj, looked up by Kürzel.
        /// </summary>
        private static string Detail(string obj, int type) => (string)DetailTable.Get(Typs.MainTable.OBJ, obj, FldArtIdentifier.Kürzel, FieldTypes[type] + User).Rows[0]["Eingabe"];

        [Fact]
        public void DetailSaveStoresEachFieldTypeAndGetReadsItBack()
        {
            Developer();
            string obj = New("OBJ", "Kennung", "D 1");
            // One input per field type index: options, price, number, text, yes/no, date, place
            // and an address DSN.
            string[] inputs = { "Wohnung", "1.234,5", "3,5", "  Südhang  ", "yes", "2026-12-24", "80331 München", Dsn(Ad) };

            for (int type = 0; type < inputs.Length; type++) DetailTable.Save(Typs.MainTable.OBJ, obj, FieldTypes[type] + User, inputs[type]);

            // Traced: "1.234,5" on the price field becomes "EUR 1,234.50"; "3,5" becomes "3.50";
            // spaces are trimmed; "yes" becomes "Ja"; the date uses "DD.MM.YYYY"; an address DSN
            // is stored as its caption.
            Assert.Equal(new[] { "Wohnung", "EUR 1,234.50", "3.50", "Südhang", "Ja", "24.12.2026", "80331 München", "Demo GmbH, Meier, 80331 München" }, Enumerable.Range(0, 8).Select(type => Detail(obj, type)));
            DataRow date = DetailTable.Get(Typs.MainTable.OBJ, obj, FldArtIdentifier.DSN, FieldTypeDsns[5].ToString()).Rows[0];
            // The date field also stores the day as an OLE automation date in von_num, and
            // Gewichtung is 5.
            Assert.Equal((new DateTime(2026, 12, 24).ToOADate(), 5), (date["von_num"], date["Gewichtung"]));
        }

        [Fact]
        public void DetailSaveUpdatesTheFieldTypesRowDeletesItOnEmptyInputAndAddsMissingOptionsWhenAsked()
        {
            Developer();
            string obj = New("OBJ", "Kennung", "D 2");

            DetailTable.Save(Typs.MainTable.OBJ, obj, FieldTypes[3] + User, "Nordhang");
            // A second save replaces the value in the same row instead of adding a row.
            DetailTable.Save(Typs.MainTable.OBJ, obj, FieldTypes[3] + User, "Südhang");
            Assert.Equal("Südhang", Detail(obj, 3));
            Assert.Single(DetailTable.Get(Typs.MainTable.OBJ, obj, FldArtIdentifier.Kürzel, FieldTypes[3] + User).Rows);
            // Saving empty input deletes the row.
            DetailTable.Save(Typs.MainTable.OBJ, obj, FieldTypes[3] + User, "");
            Assert.Empty(DetailTable.Get(Typs.MainTable.OBJ, obj, FldArtIdentifier.Kürzel, FieldTypes[3] + User).Rows);

            // Here the option is found by Kürzel; the final true adds the missing option "Villa"
            // to FLDARTOP with WERT "Bitte ändern".
            DetailTable.Save(Typs.MainTable.OBJ, obj, "", FldArtIdentifier.Kürzel, FieldTypes[0] + User, null, "Villa", "", true);
            Assert.Equal("Villa", Detail(obj, 0));
            Assert.Equal("Bitte ändern", Rows("SELECT WERT FROM FLDARTOP WHERE BEZEICHNUNG = 'Villa' AND FLDART_DSN = @p0", FieldTypeDsns[0])[0][0]);
        }

        [Fact]
        public void DetailSaveFastTakesTheFieldTypeFromTheCaller()
        {
            Developer();
            string obj = New("OBJ", "Kennung", "D 3");

            // SaveFast formats with the given type and format, so "4" becomes "4.0" whatever the
            // field type stores.
            Assert.True(DetailTable.SaveFast(Typs.MainTable.OBJ, obj, "", Dsn(FieldTypeDsns[2]), "4", FldArtTyp.NumberField, null, "0.0", "G{1}R", false, ""));

            Assert.Equal("4.0", Detail(obj, 2));
            // Without a field type DSN, nothing is saved and the reason is returned in message.
            Assert.False(DetailTable.SaveFast(Typs.MainTable.OBJ, obj, "", "", "4", FldArtTyp.NumberField, null, "", "", false, "", true, out string message));
            Assert.Equal("FldArtDSN nicht angegeben!", message);
        }

        [Fact]
        public void DetailGetSearchesTheParentRecordsWhenAskedTo()
        {
            Developer();
            string parent = New("OBJ", "Kennung", "P 1"), child = New("OBJ", "Kennung, OBJ_DSN", "P 2", parent);
            DetailTable.Save(Typs.MainTable.OBJ, parent, FieldTypes[3] + User, "Seeblick");

            // The child has no value of its own; only with the last argument true is the parent's
            // value found.
            Assert.Empty(DetailTable.Get(Typs.MainTable.OBJ, child, FldArtIdentifier.Kürzel, FieldTypes[3] + User, false).Rows);
            Assert.Equal("Seeblick", DetailTable.Get(Typs.MainTable.OBJ, child, FldArtIdentifier.Kürzel, FieldTypes[3] + User, true).Rows[0]["Eingabe"]);
            // An unknown Kürzel gives null rather than an empty table.
            Assert.Null(DetailTable.Get(Typs.MainTable.OBJ, child, FldArtIdentifier.Kürzel, "gibt es nicht"));
        }

        [Fact]
        public void FormatFieldFormatsByFieldType()
        {
            Developer();

            Assert.Equal("Wohnung", DetailTable.FormatField(FldArtTyp.OptionsField, " Wohnung ", ""));
            Assert.Equal("EUR 1,234.50", DetailTable.FormatField(FldArtTyp.PriceField, "1.234,5", "#,##0.00"));
            // Without a format the comma is read as the decimal mark, so "1234,5" becomes
            // "1234.5".
            Assert.Equal("1234.5", DetailTable.FormatField(FldArtTyp.NumberField, "1234,5", ""));
            // "True" gives "Ja", and any other text gives "Nein".
            Assert.Equal(("Ja", "Nein"), (DetailTable.FormatField(FldArtTyp.YesNo, "True", ""), DetailTable.FormatField(FldArtTyp.YesNo, "vielleicht", "")));
            Assert.Equal("24.12.2026 18:30:00", DetailTable.FormatField(FldArtTyp.DateField, "2026-12-24 18:30", "DD.MM.YYYY HH:MM:SS"));
            // An unreadable date gives 01.01.90 in the requested format.
            Assert.Equal("01.01.90", DetailTable.FormatField(FldArtTyp.DateField, "kein Datum", "DD.MM.YY"));
            // With no format, the date is written in the current culture's short form, here
            // invariant.
            Assert.Equal(new DateTime(2026, 12, 24).ToShortDateString(), DetailTable.FormatField(FldArtTyp.DateField, "2026-12-24 18:30", ""));
        }

        [Fact]
        public void MainTableSavesAColumnAndCaptionsTheLinkedRecords()
        {
            Developer();
            string obj = New("OBJ", "Kennung, Intern", "M 1", "Altbau");

            MainTable.Save(Typs.MainTable.OBJ, obj, "Intern", "Neubau");
            // An OBJ caption is Kennung and Intern; after Intern is set to null, only the Kennung
            // is left.
            Assert.Equal("M 1 Neubau", MainTable.GetLinkCaption(Typs.MainTable.OBJ, obj));
            MainTable.Save(Typs.MainTable.OBJ, obj, "Intern", null);
            Assert.Equal("M 1", MainTable.GetLinkCaption(Typs.MainTable.OBJ, obj));

            Assert.Equal("Demo GmbH, Meier, 80331 München", MainTable.GetLinkCaption(Typs.MainTable.AD, Dsn(Ad)));
            // With true, the address caption has one line per part, and each phone row is joined
            // with " - ".
            Assert.StartsWith("Demo GmbH\r\nMeier\r\nHauptstr. 1\r\n80331 München\r\n+49(89) - 123456 - Büro\r\n", MainTable.GetLinkCaption(Typs.MainTable.AD, Dsn(Ad), true));
            Assert.Equal("Huber", MainTable.GetLinkCaption(Typs.MainTable.AD, Dsn(Ad2)));
            Assert.Equal("archiviert oder keine Leseberechtigung", MainTable.GetLinkCaption(Typs.MainTable.AKT, Dsn(Guid.NewGuid())));
            // An OBJ DSN looked up as ANF, or an empty DSN, gives an empty caption.
            Assert.Equal(("", ""), (MainTable.GetLinkCaption(Typs.MainTable.ANF, obj), MainTable.GetLinkCaption(Typs.MainTable.AD, "")));
        }

        [Fact]
        public void MerkmaleLinksCharacteristicsDirectlyAndByTheAddressOfTheirUser()
        {
            Developer();
            string akt = New("AKT", "Kennung", "K 1");
            string[] Linked() => Column("SELECT Merkmal FROM AKTMKM INNER JOIN MKM ON MKM.DSN = AKTMKM.MKM_DSN WHERE LINK_DSN = @p0 ORDER BY Merkmal", akt);

            Merkmale.Add(Typs.MainTable.AKT, akt, Dsn(Important));
            // Adding the same characteristic twice links it only once.
            Merkmale.Add(Typs.MainTable.AKT, akt, Dsn(Important));
            // AddByAD links "Eigene", the characteristic owned by the user whose address is Ad;
            // DelByAD removes that link again.
            Merkmale.AddByAD(Typs.MainTable.AKT, akt, Dsn(Ad));
            Assert.Equal(new[] { "Eigene", "Wichtig" }, Linked());
            Merkmale.Del(Typs.MainTable.AKT, akt, Dsn(Important));
            Assert.Equal(new[] { "Eigene" }, Linked());
            Merkmale.DelByAD(Typs.MainTable.AKT, akt, Dsn(Ad));
            Assert.Empty(Linked());
        }

        [Fact]
        public void BenutzerTellsTheUsersRightsCharacteristicsGroupsAndGuiIniFile()
        {
            Developer();
            string akt = New("AKT", "Kennung", "K 2");

            // Links the user's STD_MKM1 characteristic, Important, to the activity.
            Benutzer.CurrentUserMKMAddSTD(Typs.MainTable.AKT, akt);

            Assert.True(Benutzer.CurrentUserIsAdmin);
            // The characteristic owned by the user (BENUTZER = User), not the standard one.
            Assert.Equal(Dsn(Own), Benutzer.CurrentUserMKMGet());
            Assert.Equal(new[] { Important.ToString() }, Column("SELECT MKM_DSN FROM AKTMKM WHERE LINK_DSN = @p0", akt));
            Assert.Equal(new[] { "G" + Dsn(Group), "G{1}R" }, Benutzer.CurrentUserGroups());
            // GUI.INI lies in the user's folder under Profiles in the root.
            Assert.Equal(Root + @"\Profiles\" + User + @"\GUI.INI", Benutzer.CurrentUserGUIFilename());
        }

        [Fact]
        public void ConfigurationLooksUpFieldTypesActivityTypesAndCharacteristics()
        {
            Developer();
            Guid visit = Insert("Aktivitätenarten", "Name", "Besichtigung");

            Assert.Equal(FieldTypeDsns[1].ToString(), Configuration.GetFldArtDSN(FldArtIdentifier.Kürzel, FieldTypes[1] + User));
            Assert.Equal(FieldTypeDsns[1].ToString(), Configuration.GetFldArtDSN(FldArtIdentifier.DSN, FieldTypeDsns[1].ToString()));
            // Unknown identifiers give null.
            Assert.Null(Configuration.GetFldArtDSN(FldArtIdentifier.Kürzel, "gibt es nicht"));
            Assert.Equal(visit.ToString(), Configuration.GetAktArtDSN(AktArtIdentifier.DSN, visit.ToString()));
            Assert.Equal("Besichtigung", Configuration.GetAktName(visit.ToString()));
            Assert.Equal(Important.ToString(), Configuration.GetMkmDSN(MKmIdentifier.DSN, Important.ToString()));
            Assert.Equal("Wichtig", Configuration.GetMkmName(Important.ToString()));
        }

        [Fact]
        public void BlobWritesTheStoredFilesOfARecordByType()
        {
            Developer();
            string akt = Dsn(Guid.NewGuid()), folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, linked = Path.Combine(folder, "Link.txt");
            File.WriteAllText(linked, "");
            byte[] content = Encoding.UTF8.GetBytes("Expose Altbau");
            // lngSize is 6, so only the first six bytes, "Expose", are written out.
            Guid expose = Insert("BLOB", "Blob, strSourceFilename, lngSize, lngTyp, uidLINK_DSN, dtmFileDate", content, "Expose.txt", 6, 6, akt, DateTime.Now);
            // A type 3 file is written with ".tif" appended to its name.
            Insert("BLOB", "Blob, strSourceFilename, lngSize, lngTyp, uidLINK_DSN", content, "Scan", content.Length, 3, akt);
            // Type 7 rows only name a file path; the row whose file exists appears in the result,
            // and the one whose file is missing does not.
            Insert("BLOB", "strSourceFilename, lngTyp, uidLINK_DSN", linked, 7, akt);
            Insert("BLOB", "strSourceFilename, lngTyp, uidLINK_DSN", linked + "x", 7, akt);
            // The type 1 file is not written by SaveBlobFiles.
            Insert("BLOB", "Blob, strSourceFilename, lngSize, lngTyp, uidLINK_DSN", content, "Brief.doc", content.Length, 1, akt);

            var files = Blob.SaveBlobFiles(folder, akt);

            Assert.Equal(new[] { "Expose.txt", "Link.txt", "Scan.tif" }, files.Cast<string>().Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal("Expose", File.ReadAllText(Path.Combine(folder, "Expose.txt")));
            // With a name the file is saved under it; without one it is saved under its stored
            // file name.
            Assert.Equal(Path.Combine(folder, "Kopie.txt"), Blob.SaveBlobFile(folder, "Kopie.txt", expose.ToString()));
            Assert.Equal(Path.Combine(folder, "Expose.txt"), Blob.SaveBlobFile(folder, expose.ToString()));
            // A folder that does not exist gives an empty result.
            Assert.Empty(Blob.SaveBlobFiles(folder + "x", akt));
        }

        [Fact]
        public void BlobSavesAContainerOfDsnsAsRowsetXml()
        {
            Developer();
            string akt = Dsn(Guid.NewGuid());

            // The DSN list is stored as one BLOB row linked to akt, typed 6, with the table name
            // in strLinkTable.
            Blob.SaveContainer(Typs.MainTable.OBJ, "Auswahl", "'{1}','{2}'", akt);

            DataRow row = Rows("SELECT * FROM BLOB WHERE uidLINK_DSN = @p0", akt).Single();
            Assert.Equal(("Auswahl.BelteRelContainer", 6, "OBJ"), (row["strSourceFilename"], row["lngTyp"], row["strLinkTable"]));
            string xml = Encoding.UTF8.GetString((byte[])row["Blob"]);
            Assert.StartsWith("<xml xmlns:s='uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882'", xml);
            // lngSize equals the length of the XML text, and each DSN gets one z:row with the
            // table's pane name.
            Assert.Equal(xml.Length, row["lngSize"]);
            Assert.Contains("\r\n<z:row PANENAME='F_OBJ' DSN='{1}'/>", xml);
            Assert.Contains("<z:row PANENAME='F_OBJ' DSN='{2}'/>", xml);
        }

        [Fact]
        public void GuiIniKeepsFormSizesInTheUsersGuiIniOrTheDatabase()
        {
            Developer();
            using (var form = new Form { Name = "F" + Guid.NewGuid().ToString("N"), Width = 640, Height = 480 })
            {
                // SetFormSize and GetFormSize use the user's GUI.INI; the DbIni methods store in
                // the database by type.
                GuiIni.SetFormSize(form, "Fenster");
                GuiIni.SetIntToGuiIni("Fenster", "Spalten", 4);
                // Before anything is saved to the database, nothing is found and the form is set
                // to start centred instead.
                Assert.False(GuiIni.GetFormSizeDbIni("Fenster", form.Name, form, ObvaLixIni.IniTypeEnum.IT_USER));
                Assert.Equal(FormStartPosition.CenterScreen, form.StartPosition);
                GuiIni.SetFormSizeDbIni("Fenster", form.Name, form, ObvaLixIni.IniTypeEnum.IT_USER);
                GuiIni.SetStringCollectionDbIni("Suche", form.Name, new AutoCompleteStringCollection { "Seeblick", "Altbau" }, ObvaLixIni.IniTypeEnum.IT_GLOBAL);
                form.Width = form.Height = 100;

                GuiIni.GetFormSize(form, "Fenster");
                Assert.Equal((640, 480), (form.Width, form.Height));
                // A missing key gives 0.
                Assert.Equal((4, 0), (GuiIni.GetIntToGuiIni("Fenster", "Spalten"), GuiIni.GetIntToGuiIni("Fenster", "fehlt")));
                form.Width = form.Height = 100;
                Assert.True(GuiIni.GetFormSizeDbIni("Fenster", form.Name, form, ObvaLixIni.IniTypeEnum.IT_USER));
                Assert.Equal((640, 480), (form.Width, form.Height));
                // The size was saved for the user type only, so a global lookup finds nothing.
                Assert.False(GuiIni.GetFormSizeDbIni("Fenster", form.Name, form, ObvaLixIni.IniTypeEnum.IT_GLOBAL));
                Assert.Equal(new[] { "Seeblick", "Altbau" }, GuiIni.GetStringCollectionDbIni("Suche", form.Name, ObvaLixIni.IniTypeEnum.IT_GLOBAL).Cast<string>());
            }
        }

        [Fact]
        public void GenericXmlFileSavesAndLoadsInItsEncoding()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // The name contains an umlaut, so it only comes back correctly if saving and loading
            // use the same encoding.
            var import = new FFImport(false);
            import.Agency.Name = "Immobilien Müller";

            GenericXmlFile<FFImport>.SaveXml(import, file);

            Assert.Equal("Immobilien Müller", FFImport.LoadXml(file).Agency.Name);
            // vCard's import sets the encoding for the process; iso-8859-1 until then.
            Encoding encoding = GenericXmlFile<FFImport>.EncodingDefault;
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"" + encoding.WebName + "\"?>", File.ReadAllText(file, encoding));
            // A missing file loads as an import with no agency name instead of throwing.
            Assert.Null(FFImport.LoadXml(file + "x").Agency.Name);
        }

        [Fact]
        public void FFPhoneNumberGridReadsTheAddressesNumbersIntoTheirSlots()
        {
            Developer();
            var grid = new FFPhoneNumberGrid();

            // The rows of Ad's Telefon fill the slots in order: office, an empty secretary row,
            // then mobile.
            grid.ParseFFAd(Dsn(Ad));

            Assert.Equal(("+49(89)", "123456", "Büro"), (grid.BureoAreaCode, grid.BueroNumber, grid.BueroDescription));
            Assert.Equal(("", "+49(171)", "9876543"), (grid.SecretaryNumber, grid.MobilAreaCode, grid.MobilNumber));
            // Writing back gives the three rows plus five empty ones, eight rows in all.
            Assert.Equal("+49(89)\t123456\tBüro\r\n\t\t\r\n+49(171)\t9876543\t\r\n" + string.Concat(Enumerable.Repeat("\t\t\r\n", 5)), grid.GetFFPhoneString());
        }

        [Fact]
        public void FFPhoneNumberGridSplitsNumbersByTheKnownAreaCodes()
        {
            Developer();
            var grid = new FFPhoneNumberGrid();
            string Split(string phone) { string area = "-", number = "-"; grid.ParseTelString(phone, ref area, ref number); return area + " " + number; }

            // The leading "0" becomes "+49" and the known area code is split off.
            Assert.Equal("+49(89) 123456", Split("089 / 123456"));
            Assert.Equal("+49(171) 9876543", Split("0049 171 9876543"));
            // "30" is not a known area code, so the area stays "-" and the whole number comes back
            // with "+49" in front.
            Assert.Equal("- +4930123456", Split("030 123456"));
            // A number this short leaves both values as passed in.
            Assert.Equal("- -", Split("0123"));
            string mobileArea = "", mobileNumber = "";
            bool mobile = false;
            // This overload also reports through mobile that "171" is a mobile area code.
            grid.ParseTelString("+49 171 9876543", ref mobileArea, ref mobileNumber, ref mobile);
            Assert.Equal(("+49(171)", "9876543", true), (mobileArea, mobileNumber, mobile));
        }
    }
}

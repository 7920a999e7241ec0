// Example of the common library (008) and the host wrappers (009) it hands out: runs through the
// host application the jobs that no program of the project reaches, one line of output per job.
// Arguments: the root folder of the host and the logged-in user's connector password.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Database;
using static Examples.Sql;
using BelteRel.Solution.Classic.Common.DatabaseTables;
using MainTable = BelteRel.Solution.Classic.Common.DatabaseTables.MainTable;
using BelteRel.Solution.Classic.Common.Manager;
using BelteRel.Solution.Classic.Common.Model.Collections;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.Interop;
using static BelteRel.Solution.Classic.Common.Typs;
using Blob = BelteRel.Solution.Classic.Common.Manager.Blob;

namespace CommonExample
{
    /// <summary>
    /// Main runs every job in one sequence, and later jobs read the rows, DSNs and files that
    /// earlier jobs create, so the order of the steps matters.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The "B" format gives 38 characters, 32 upper-case hex digits in five hyphenated groups
        /// inside braces; several calls below trim the braces off again.
        /// </summary>
        static string NewDsn() => Guid.NewGuid().ToString("B").ToUpper();

        static void Main(string[] args)
        {
            // Both arguments are required; with fewer than two, indexing args throws
            // IndexOutOfRangeException before anything runs.
            string root = args[0], password = args[1];

            // Application session: the host's root folder and user; the library's own SQL writes the example's data.
            Core.Init("<ACCESS_TOKEN>");
            // The login name read from the current user's record is reused as a SQL parameter, for
            // the ACL search and for the connector login at the end.
            string login = Core.oFF.CurrentUserRS().Fields["Login_Name"].Value.ToString();
            // A fresh DSN for each record the example inserts, so repeated runs add new rows
            // instead of reusing earlier keys.
            string obj = NewDsn(), obj2 = NewDsn(), akt = NewDsn(), group = NewDsn(), important = NewDsn(), own = NewDsn(), visit = NewDsn();
            // The pane's list is split on commas and stripped of single quotes, so 'x','y' yields
            // x and y. addresses[0] serves as the address throughout; an empty list leaves it as
            // an empty string.
            string[] addresses = Panes.DSNs(Pane.F_AD).Split(',').Select(dsn => dsn.Trim('\'')).ToArray();
            // The keys match the @-parameter names of the batch below without the @ sign.
            var values = new Hashtable { ["Obj"] = obj, ["Obj2"] = obj2, ["Akt"] = akt, ["Group"] = group, ["Important"] = important, ["Own"] = own, ["Visit"] = visit, ["Login"] = login, ["User"] = Core.oFF.CurrentUserRS().Fields["DSN"].Value, ["Ad"] = addresses[0] };
            // OBJ 1's ACL names the group with a G prefix, and the group lists the current user
            // with a U prefix, which links the user to OBJ 1 for the ACL search later. The postal
            // code row reuses the Visit DSN as its key, and the user's standard characteristic
            // becomes Wichtig.
            int written = Connectivity.ExecuteQuery("INSERT INTO OBJ (DSN, Kennung, Intern, FArchiv, ACL) VALUES (@Obj, 'OBJ 1', 'Altbau', 0, 'G' + @Group);"
                + "INSERT INTO OBJ (DSN, Kennung, FArchiv, ACL) VALUES (@Obj2, 'OBJ 2', 0, 'U{00000000-0000-0000-0000-000000000001}');"
                + "INSERT INTO AKT (DSN, Kennung, Subject) VALUES (@Akt, 'AKT 1', 'Besichtigung');"
                + "INSERT INTO Gruppen (DSN, GruppenName, Mitglieder) VALUES (@Group, 'Vertrieb', 'U' + @User);"
                + "INSERT INTO MKM (DSN, Merkmal) VALUES (@Important, 'Wichtig');"
                + "INSERT INTO MKM (DSN, Merkmal, BENUTZER) VALUES (@Own, 'Eigene', @Login);"
                + "INSERT INTO Aktivitätenarten (DSN, Name) VALUES (@Visit, 'Besichtigung');"
                + "INSERT INTO POSTPLZ (DSN, PLZ, Vorwahl) VALUES (@Visit, '80331', '+49(89)');"
                + "UPDATE BEN SET CHEF = 1, PROFILE = 'demo', STD_MKM1 = @Important, AD_DSN = @Ad WHERE Login_Name = @Login;"
                + "UPDATE STD SET WÄHRUNG = 'EUR', LAND = 'D'", values);
            // The index of each name becomes its TYP value, from Objektart as 0 to Verwalter as 7.
            string[] types = { "Objektart", "Kaufpreis", "Zimmer", "Lage", "Balkon", "Bezugsfrei", "Ort", "Verwalter" };
            // Each entry is {new DSN, short name, type number}, read back by position below.
            var fieldTypes = types.Select((name, type) => new object[] { NewDsn(), name, type }).ToList();
            // Type 5 (Bezugsfrei) gets a date format, types 0 to 2 (Objektart, Kaufpreis, Zimmer)
            // a number format, and the rest an empty one.
            foreach (object[] fieldType in fieldTypes)
                Connectivity.ExecuteQuery("INSERT INTO FLDART (DSN, Kürzel, TYP, FORMATIERUNG) VALUES (@Dsn, @Name, @Typ, @Format)",
                    new Hashtable { ["Dsn"] = fieldType[0], ["Name"] = fieldType[1], ["Typ"] = fieldType[2], ["Format"] = (int)fieldType[2] == 5 ? "DD.MM.YYYY" : (int)fieldType[2] < 3 ? "#,##0.00" : "" });
            // Adds one option, Wohnung with value 1, to the first field type, Objektart.
            Connectivity.ExecuteQuery("INSERT INTO FLDARTOP (DSN, FLDART_DSN, BEZEICHNUNG, WERT) VALUES (@Dsn, @FieldType, 'Wohnung', '1')", new Hashtable { ["Dsn"] = NewDsn(), ["FieldType"] = fieldTypes[0][0] });
            Console.WriteLine("Application session: user " + login + " in " + Core.GetPath("") + ", database " + Core.GetDBDatabaseName() + " on " + Core.GetDBServerName() + " as " + Core.GetDBUser()
                + "; " + written + " rows written through Connectivity");

            // Connectivity's reads; SaveDataTable writes a changed row back.
            DataTable table = Connectivity.GetDataTable("SELECT * FROM OBJ WHERE DSN = " + Connectivity.MakeSqlDsnString(obj.Trim('{', '}')));
            // Rows[0] assumes the select found OBJ 1; with no row, DataRowCollection throws
            // IndexOutOfRangeException.
            table.Rows[0]["Stichwort"] = "Seeblick";
            // SaveDataTable gets a select for the same row, this time with the DSN in braces, to
            // write the changed Stichwort back.
            Connectivity.SaveDataTable("SELECT * FROM OBJ WHERE DSN = '" + obj + "'", table);
            var dataSet = new DataSet();
            // The table is named Fldart in the DataSet and is looked up by that name in the output
            // below.
            Connectivity.FillDataSet(dataSet, "Fldart", "SELECT Kürzel FROM FLDART ORDER BY TYP");
            // Stichwort is read back after the save, so Seeblick in the output shows that the
            // write reached the database.
            Console.WriteLine("Connectivity: OBJ 1 Stichwort " + Connectivity.GetDataRowFieldValue("Stichwort", "SELECT Stichwort FROM OBJ WHERE DSN = '" + obj + "'")
                + ", " + Connectivity.ExecuteScalar("SELECT COUNT(*) FROM MKM") + " characteristics, " + dataSet.Tables["Fldart"].Rows.Count + " field types; first by type "
                + Connectivity.GetDataRow("SELECT TOP 1 Kürzel FROM FLDART ORDER BY TYP")["Kürzel"]);

            // Developer session: the user's groups decide the ACL; the host's archive command widens it.
            Core.InitDeveloper();
            // Built after InitDeveloper, so the ACL reflects the developer session's user and
            // groups.
            string acl = Search.GetSQLStatementWithACL(Typs.MainTable.OBJ, "Kennung LIKE 'OBJ%'");
            // The archive command is switched on only around the second call and back off right
            // after, so later code sees it unchecked.
            Core.oFF.Commands("FCMDUSEARCHIV").Checked = true;
            string archive = Search.GetSQLStatementWithACL(Typs.MainTable.OBJ, "");
            Core.oFF.Commands("FCMDUSEARCHIV").Checked = false;
            // Substring keeps the text before the first " AND"; if there is none, IndexOf returns
            // -1 and Substring(0, -1) throws ArgumentOutOfRangeException.
            Console.WriteLine("Developer session: user " + Core.CurrentUserLoginName + " " + Core.CurrentUserDSN + "; ACL " + acl + " finds "
                + string.Join(", ", Connectivity.GetDataTable("SELECT Kennung FROM OBJ WHERE " + acl).Rows.Cast<DataRow>().Select(row => row["Kennung"]))
                + "; with archive: " + archive.Substring(0, archive.IndexOf(" AND")));

            // A pane's listed DSNs, and SQL narrowed to them.
            Console.WriteLine("Pane F_AD lists " + Panes.DSNs(Pane.F_AD) + "; " + Connectivity.GetDataTable(Search.GetSQLStatementWithWhereFromPane(Pane.F_AD, "SELECT DSN, Name FROM AD", "DSN")).Rows.Count + " of them in AD");

            // Detail fields of each field type on OBJ 1: saved, formatted, read back.
            string[] inputs = { "Wohnung", "1.234,5", "3,5", "  Südhang  ", "ja", "2026-12-24", "80331 München", addresses[0] };
            // types and inputs are paired by index and both hold eight entries; for example,
            // Kaufpreis gets "1.234,5" and Zimmer "3,5".
            for (int i = 0; i < types.Length; i++) DetailTable.Save(Typs.MainTable.OBJ, obj, types[i], inputs[i]);
            // Zimmer is written again through SaveFast, with its field type DSN looked up by short
            // name, the number type and the format 0.0.
            DetailTable.SaveFast(Typs.MainTable.OBJ, obj, "", Configuration.GetFldArtDSN(FldArtIdentifier.Kürzel, "Zimmer"), "4", FldArtTyp.NumberField, null, "0.0", "", false, "");
            // Reads each type's first detail row back and prints its Eingabe column; a type
            // without a row throws at Rows[0].
            Console.WriteLine("Detail fields: " + string.Join("; ", types.Select(type => type + " = " + DetailTable.Get(Typs.MainTable.OBJ, obj, FldArtIdentifier.Kürzel, type).Rows[0]["Eingabe"])));
            // Runs FormatField once per FldArtTyp value. Dates get a date input with DD.MM.YY,
            // YesNo gets Yes, and every other type gets " 1234,5 " with #,##0.00.
            Console.WriteLine("Formatted: " + string.Join("; ", Enum.GetValues(typeof(FldArtTyp)).Cast<FldArtTyp>().Select(type => type + " " + DetailTable.FormatField(type, type == FldArtTyp.DateField ? "2026-12-24" : type == FldArtTyp.YesNo ? "Yes" : " 1234,5 ", type == FldArtTyp.DateField ? "DD.MM.YY" : "#,##0.00"))));

            // Main-table records: a column saved, link captions.
            MainTable.Save(Typs.MainTable.OBJ, obj, "Intern", "Altbau saniert");
            // The last caption is requested with the third argument true and can span lines; its
            // line breaks are replaced so it prints on one line.
            Console.WriteLine("Main table: OBJ " + MainTable.GetLinkCaption(Typs.MainTable.OBJ, obj) + "; AKT " + MainTable.GetLinkCaption(Typs.MainTable.AKT, akt)
                + "; AD " + MainTable.GetLinkCaption(Typs.MainTable.AD, addresses[0]) + " / " + MainTable.GetLinkCaption(Typs.MainTable.AD, addresses[0], true).Replace("\r\n", " | ").Replace("\n", " "));

            // Characteristics on OBJ 1, directly and by the address of their user.
            Func<string> characteristics = () => string.Join(", ", Read("SELECT Merkmal FROM OBJMKM INNER JOIN MKM ON MKM.DSN = OBJMKM.MKM_DSN WHERE LINK_DSN = @p0 ORDER BY Merkmal", obj));
            // The characteristics list is read after the adds and again after each removal, so the
            // output shows the effect of Add, Del and DelByAD in turn.
            Merkmale.Add(Typs.MainTable.OBJ, obj, important);
            Merkmale.AddByAD(Typs.MainTable.OBJ, obj, addresses[0]);
            string both = characteristics();
            Merkmale.Del(Typs.MainTable.OBJ, obj, important);
            string left = characteristics();
            Merkmale.DelByAD(Typs.MainTable.OBJ, obj, addresses[0]);
            // characteristics() is queried a second time for the printed value when the list is
            // not empty.
            Console.WriteLine("Characteristics on OBJ 1: added " + both + "; after Del " + left + "; after DelByAD " + (characteristics() == "" ? "none" : characteristics()));

            // The user: admin flag, own and standard characteristics, groups, GUI ini file.
            Benutzer.CurrentUserMKMAddSTD(Typs.MainTable.AKT, akt);
            // The braces are trimmed from the DSN that CurrentUserMKMGet returns before the name
            // lookup, and the count checks AKTMKM for AKT 1 after CurrentUserMKMAddSTD.
            Console.WriteLine("User: admin " + Benutzer.CurrentUserIsAdmin + ", own characteristic " + Configuration.GetMkmName(Benutzer.CurrentUserMKMGet().Trim('{', '}')) + ", standard characteristic on AKT 1: "
                + Read("SELECT COUNT(*) FROM AKTMKM WHERE LINK_DSN = @p0", akt)[0] + ", groups " + string.Join(" ", Benutzer.CurrentUserGroups()) + ", GUI ini " + Benutzer.CurrentUserGUIFilename());

            // Configuration lookups.
            Console.WriteLine("Configuration: field type Kaufpreis " + Configuration.GetFldArtDSN(FldArtIdentifier.Kürzel, "Kaufpreis") + " (by DSN " + Configuration.GetFldArtDSN(FldArtIdentifier.DSN, ((string)fieldTypes[1][0]).Trim('{', '}'))
                + "), activity type " + Configuration.GetAktName(Configuration.GetAktArtDSN(AktArtIdentifier.DSN, visit).Trim('{', '}')) + ", characteristic " + Configuration.GetMkmName(Configuration.GetMkmDSN(MKmIdentifier.DSN, important).Trim('{', '}')));

            // Blobs: a file stored through the host, exported again; a container of the pane's DSNs.
            string folder = Path.Combine(Path.GetTempPath(), "CommonExample" + Guid.NewGuid().ToString("N"));
            // A new temp folder named with a GUID keeps the files of separate runs apart.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Expose.txt"), "Exposé Altbau");
            // Stores Expose.txt as an attachment blob of OBJ 1, and the next steps export the
            // object's blobs into out.
            Core.oFFBlob.SaveBlobFile(Path.Combine(folder, "Expose.txt"), obj, (long)FFBlob.BLOB_TYPE.BlobAttachment);
            Directory.CreateDirectory(Path.Combine(folder, "out"));
            // exported[0] in the output assumes at least one file came back.
            var exported = Blob.SaveBlobFiles(Path.Combine(folder, "out"), obj);
            // Saves the pane's DSN list as a container named Auswahl on AKT 1, which GetBlobInfos
            // then reads back for AKT 1.
            Blob.SaveContainer(Typs.MainTable.AD, "Auswahl", Panes.DSNs(Pane.F_AD), akt);
            ADODB.Recordset container = Core.oFFBlob.GetBlobInfos(akt);
            // Only the recordset's current row, the first after the query, is exported.
            string containerFile = Blob.SaveBlobFile(Path.Combine(folder, "out"), container.Fields["DSN"].Value.ToString());
            Console.WriteLine("Blobs: exported " + string.Join(", ", exported.Cast<string>().Select(Path.GetFileName)) + " ('" + File.ReadAllText(exported[0]) + "'); container "
                + Core.oFFBlob.GetSourceFilename(container.Fields["DSN"].Value.ToString()) + " on AKT 1, exported as " + Path.GetFileName(containerFile) + " (" + new FileInfo(containerFile).Length + " bytes)");

            // GUI settings: in the user's GUI.INI and in the database-held ini.
            Directory.CreateDirectory(Path.GetDirectoryName(Benutzer.CurrentUserGUIFilename().Replace('\\', '/')));
            // The form starts at 640x480, and its size is saved to the GUI ini file and to the
            // database ini. Before each read it is shrunk to 100x100, so the printed sizes come
            // from the stores and not from the form.
            using (var form = new Form { Name = "Demo", Width = 640, Height = 480, Left = 10, Top = 20 })
            {
                GuiIni.SetFormSize(form, "Fenster");
                GuiIni.SetIntToGuiIni("Fenster", "Spalten", 4);
                GuiIni.SetFormSizeDbIni("Fenster", "Demo", form, ObvaLixIni.IniTypeEnum.IT_USER);
                GuiIni.SetStringCollectionDbIni("Suche", "Zuletzt", new AutoCompleteStringCollection { "Seeblick", "Altbau" }, ObvaLixIni.IniTypeEnum.IT_GLOBAL);
                form.Width = form.Height = 100;
                GuiIni.GetFormSize(form, "Fenster");
                string size = form.Width + "x" + form.Height;
                // Shrunk again so the database read is not masked by the size the file read just
                // set.
                form.Width = form.Height = 100;
                bool fromDb = GuiIni.GetFormSizeDbIni("Fenster", "Demo", form, ObvaLixIni.IniTypeEnum.IT_USER);
                Console.WriteLine("GUI ini: size " + size + ", columns " + GuiIni.GetIntToGuiIni("Fenster", "Spalten") + "; database ini: " + fromDb + " " + form.Width + "x" + form.Height
                    + ", last searches " + string.Join(", ", GuiIni.GetStringCollectionDbIni("Suche", "Zuletzt", ObvaLixIni.IniTypeEnum.IT_GLOBAL).Cast<string>()));
            }

            // An import file written and read again, then handed to the host's import starter.
            string xml = Path.Combine(folder, "import.xml");
            // The import object is written to XML, handed to StartImport, and loaded back from the
            // file to print its agency name.
            var import = new FFImport();
            import.Agency.Name = "Immobilien Demo";
            GenericXmlFile<FFImport>.SaveXml(import, xml);
            import.StartImport(xml);
            // The printed starter path is built here from the root argument, not taken from
            // StartImport.
            Console.WriteLine("Import file: agency " + FFImport.LoadXml(xml).Agency.Name + ", started " + root + @"\System\ApplicationStarter.exe");

            // Phone numbers: the address's stored list, a number split by the known area codes.
            var phones = import.PhoneNumberGrid;
            // Fills the office and mobile fields printed below from the first address.
            phones.ParseFFAd(addresses[0]);
            string area = "", number = "";
            bool mobile = false;
            // Two overloads: this one splits into area code and number, and the one below also
            // sets mobile by reference.
            phones.ParseTelString("089 / 123456", ref area, ref number);
            string mobileArea = "", mobileNumber = "";
            phones.ParseTelString("0171 9876543", ref mobileArea, ref mobileNumber, ref mobile);
            Console.WriteLine("Phone numbers: office " + phones.BureoAreaCode + " " + phones.BueroNumber + " (" + phones.BueroDescription + "), mobile " + phones.MobilAreaCode + " " + phones.MobilNumber
                + "; 089 / 123456 -> " + area + " " + number + "; 0171 9876543 -> " + mobileArea + " " + mobileNumber + (mobile ? " (mobile)" : ""));

            // 009's wrappers as a library caller reaches them through Core: commands, add-in parameters, the database-held ini, tools.
            Core.oFF.Commands().Execute("Refresh");
            // Init selects the add-in parameter set Demo; index 2 is set here, and indexes 1 and 2
            // are printed below.
            Core.oFFAddIn.Init("Demo");
            Core.oFFAddIn[2] = "Seeblick";
            // Write, Exists and Delete run in that order, and the output calls Exists again, so
            // the two printed flags show the value before and after Delete.
            Core.oObvaLixIni.WriteStr("Demo", "Zuletzt", "OBJ 1");
            bool exists = Core.oObvaLixIni.Exists("Demo", "Zuletzt");
            Core.oObvaLixIni.Delete("Demo", "Zuletzt");
            Console.WriteLine("Interop: command " + Core.oFF.Commands("FCMDUSEARCHIV").Text + " checked " + Core.oFF.Commands("FCMDUSEARCHIV").Checked + "; add-in Demo parameters " + Core.oFFAddIn[1] + ", " + Core.oFFAddIn[2]
                + "; database ini value existed " + exists + ", after delete " + Core.oObvaLixIni.Exists("Demo", "Zuletzt") + "; " + Core.oDevTools.FormatNumber(1234.5, 2) + ", " + Core.oDevTools.FormatCurrencyFF(1234.5));

            // Connector session: root folder and user checked before the login.
            string refused;
            // The password with an x appended is tried first; the exception message, or "accepted"
            // if none is thrown, is kept for the output.
            try { Core.InitConnector(root, login, password + "x"); refused = "accepted"; }
            catch (Exception e) { refused = e.Message; }
            // The correct login runs last, so CurrentUserLoginName, CurrentUserDSN and GetPath
            // print the values of this connector session.
            Console.WriteLine("Connector session: " + Core.InitConnector(root, login, password) + ", user " + Core.CurrentUserLoginName + " " + Core.CurrentUserDSN + ", folder " + Core.GetPath("")
                + "; wrong password: " + refused);
        }
    }
}

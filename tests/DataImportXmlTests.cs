/*
 * The tests build FFImport models in code, save them as XML (or as a zip when there are
 * attachments) and run cImporter on a root folder made for this class. They then check the rows it
 * wrote and its log files. The static constructor adds a CHEF user and a non-CHEF user with the
 * same password, plus field types, an option, an EMSK row, a characteristic and an activity type.
 * Every name carries Tag, so rows of other runs are not matched. Import calls DoInit, DoImport and
 * DoDone in that order. Row reads a table row by DSN, and Text reads the .log, .err, .warn and
 * .notfound files beside the import file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using ICSharpCode.SharpZipLib.Zip;
using Infragistics.Win.UltraWinEditors;
using Xunit;
using static BelteRel.Tests.TestDatabase;
using File = System.IO.File;

namespace BelteRel.Tests
{
    /// <summary>
    /// 013's XML import (PrileLix.cImporter) on a root folder of its own (TestDatabase.MakeRoot): FFImport files built
    /// with the model, imported by a user with Chef=1 who gives the password the tests log in with.
    /// </summary>
    public class DataImportXmlTests
    {
        /// <summary>
        /// Root is made once for the class. Tag is 6 hex characters, so User is "x" plus Tag, the
        /// CHEF login the imports run as by default.
        /// </summary>
        private static readonly string Root = MakeRoot(), Tag = Guid.NewGuid().ToString("N").Substring(0, 6), User = "x" + Tag;
        /// <summary>
        /// These Guids are kept to compare against the foreign keys the importer writes.
        /// </summary>
        private static readonly Guid Rooms, Important, Viewing;

        static DataImportXmlTests()
        {
            // The two users differ only in CHEF, so the login test can show that the right
            // password alone is not enough.
            Insert("BEN", "Login_Name, Name, PAßWORT, CHEF", User, User, "PASSWORT6", 1);
            Insert("BEN", "Login_Name, Name, PAßWORT, CHEF", "n" + Tag, "n" + Tag, "PASSWORT6", 0);
            // Zimmer is a TYP 2 field; numeric inputs like "3" show up in von_num as 3.0.
            Rooms = Insert("FLDART", "Kürzel, TYP", "Zimmer" + Tag, 2);
            // The inner Insert creates Objektart (TYP 0) first, and its Guid becomes the option's
            // FLDART_DSN.
            Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG", Insert("FLDART", "Kürzel, TYP", "Objektart" + Tag, 0), "Wohnung");
            Insert("FLDART", "Kürzel, TYP", "Hobby" + Tag, 3);
            // This EMSK row is the first argument to the address's Details.Set call and the target
            // of the "Private" mapping.
            Insert("EMSK", "NAME", "Privat" + Tag);
            Important = Insert("MKM", "Merkmal", "Wichtig" + Tag);
            Viewing = Insert("Aktivitätenarten", "Name", "Besichtigung" + Tag);
        }

        /// <summary>The entity with a new GUID as its Id.Extern and Id.Dsn (the default IdField is DSN).</summary>
        private static T New<T>(T entity)
        {
            // Reflection reads a public field named Id. A type without one makes GetField return
            // null, and the cast line throws.
            var id = (Id)typeof(T).GetField("Id").GetValue(entity);
            // Extern and Dsn get the same upper-case GUID text; Row later parses it back with new
            // Guid.
            id.Extern = id.Dsn = Guid.NewGuid().ToString().ToUpper();
            return entity;
        }

        /// <summary>
        /// Saves the file as name.xml in a new folder (with attachments: name.zip holding name.xml and them) and imports
        /// it; returns the path without extension, the name of the log files.
        /// </summary>
        private static string Import(FFImport ffImport, string name, string user = null, string password = CommonTests.Password, params (string Name, string Text)[] attachments)
        {
            // Each import gets its own new folder under Root, so log files of different imports
            // never share a folder.
            string file = Path.Combine(Root, "in" + Guid.NewGuid().ToString("N"), name + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            GenericXmlFile<FFImport>.SaveXml(ffImport, file);
            if (attachments.Length > 0)
            {
                using (var zip = new ZipOutputStream(File.Create(Path.ChangeExtension(file, ".zip"))) { NameTransform = null }) // entry names as given, folder\name
                    foreach (var (entry, text) in attachments.Prepend((name + ".xml", File.ReadAllText(file, GenericXmlFile<FFImport>.EncodingDefault))))
                    {
                        zip.PutNextEntry(new ZipEntry(entry));
                        byte[] bytes = GenericXmlFile<FFImport>.EncodingDefault.GetBytes(text);
                        zip.Write(bytes, 0, bytes.Length);
                    }
                // Only the zip remains, and it is what the importer gets.
                File.Delete(file);
                file = Path.ChangeExtension(file, ".zip");
            }
            var importer = new cImporter();
            UltraTextEditor info = null;
            importer.DoInit(Root, user ?? User, password, false, ref info);
            // The finally block makes DoDone run even when DoImport throws, before the exception
            // reaches Assert.Throws.
            try { importer.DoImport(file); }
            finally { importer.DoDone(false); }
            // Passing null strips the extension: a file named Daten_1.xml in its in-folder becomes
            // Daten_1 in that folder, and the tests add ".log" or ".err".
            return Path.ChangeExtension(file, null);
        }

        /// <summary>
        /// Single throws unless the DSN matches exactly one row.
        /// </summary>
        private static DataRow Row(string table, string dsn) => Rows("SELECT * FROM " + table + " WHERE DSN = @p0", new Guid(dsn)).Single();

        /// <summary>
        /// A log file that was never written reads as empty text.
        /// </summary>
        private static string Text(string file) => File.Exists(file) ? File.ReadAllText(file, GenericXmlFile<FFImport>.EncodingDefault) : "";

        [Fact]
        public void AnFFImportFileBecomesRowsOfTheTables()
        {
            var ffImport = new FFImport();
            var address = New(new Address { Name = "Anna Berg", Company = "Berg GmbH", City = "Ulm" });
            address.Emails.Add("anna@example.com");
            // Prefix and number both go into the address; the assertion below expects them in
            // Telefon separated and ended by tabs.
            address.PhoneNumbers.Add("+49(731)", "12345");
            address.Details.Set("Privat" + Tag, "Hobby" + Tag, "Segeln", 0);
            address.Characteristics.Add("Wichtig" + Tag);
            var project = New(new Project { Title = "Neubau Süd" });
            var estate = New(new Estate { Title = "Altbau", TradeType = "BUY" });
            // The estate's AddressProspect ends up as AD_ANBIETER_DSN.
            estate.Id.AddressProspect = address.Id.Extern;
            estate.Details.Add("Zimmer" + Tag, "3");
            estate.Details.Add("Objektart" + Tag, "Wohnung");
            estate.Characteristics.Add("Wichtig" + Tag);
            // Trade types map to EART: BUY gives 0 on the estate, and RENT gives 1 on the enquiry.
            var enquiry = New(new Enquiry { Title = "Sucht Wohnung", TradeType = "RENT" });
            enquiry.Id.Address = address.Id.Extern;
            enquiry.Details.Add("Zimmer" + Tag, "2");
            var activity = New(new Activity { Subject = "Besichtigung", ActivityType = "Besichtigung" + Tag, Date = "2024-05-02 10:00" });
            (activity.Id.Address, activity.Id.Estate, activity.Id.Project) = (address.Id.Extern, estate.Id.Extern, project.Id.Extern);
            activity.Characteristics.Add("Wichtig" + Tag);
            var contract = New(new Contract { ContractNumber = "V-17", Notice = "Mietvertrag" });
            // This activity names no ActivityType, only the type's Guid as text, and still gets
            // Viewing as Art_Dsn.
            var byTypeId = New(new Activity { Subject = "Anruf" });
            byTypeId.Id.ActivityTypeId = Viewing.ToString();
            var (first, second) = (New(new Address { Name = "Kai Zorn" }), New(new Address { Name = "Lea Zorn" }));
            // Two addresses with the same prefix must still get different Kennung values.
            first.Id.Prefix = second.Id.Prefix = "zq";
            ffImport.Addresses.Add(address);
            ffImport.Projects.Add(project);
            ffImport.Estates.Add(estate);
            ffImport.Enquiries.Add(enquiry);
            ffImport.Addresses.AddRange(new[] { first, second });
            ffImport.Activities.AddRange(new[] { activity, byTypeId });
            ffImport.Contracts.Add(contract);

            string log = Import(ffImport, "Daten_1");

            Guid ad = new Guid(address.Id.Dsn), obj = new Guid(estate.Id.Dsn);
            DataRow row = Row("AD", address.Id.Dsn);
            // Telefon joins the prefix and the number with tab characters.
            Assert.Equal(("Anna Berg", "Berg", "Berg GmbH", "Ulm", "anna@example.com", "+49(731)\t12345\t"), (row["Name"], row["IDX_NAME"], row["Firma"], row["Ort"], row["Email"], row["Telefon"]));
            Assert.Equal("Segeln", Rows("SELECT Eingabe FROM DetailsDET JOIN Details ON Details.DSN = Details_DSN WHERE AD_DSN = @p0", ad).Single()[0]);
            row = Row("OBJ", estate.Id.Dsn);
            Assert.Equal(("Altbau", ad, 0), (row["Intern"], row["AD_ANBIETER_DSN"], row["EART"]));
            // The numeric detail "3" gets von_num 3.0 and no option. The option detail "Wohnung"
            // gets von_num 0 and an FLDARTOP_DSN. Ordering by Eingabe puts "3" first.
            Assert.Equal(new[] { ("3", 3.0, true), ("Wohnung", 0.0, false) }, Rows("SELECT Eingabe, von_num, FLDARTOP_DSN FROM OBJDET WHERE OBJ_DSN = @p0 ORDER BY Eingabe", obj).Select(r => ((string)r[0], (double)r[1], r.IsNull(2))));
            row = Row("ANF", enquiry.Id.Dsn);
            Assert.Equal(("Sucht Wohnung", ad, 1), (row["MANUELL"], row["AD_DSN"], row["EART"]));
            Assert.Equal(2.0, Rows("SELECT von_num FROM ANFDET WHERE ANF_DSN = @p0 AND FLDART_DSN = @p1", new Guid(enquiry.Id.Dsn), Rooms).Single()[0]);
            Assert.Equal("Neubau Süd", Row("PROJEKTE", project.Id.Dsn)["Bezeichnung"]);
            row = Row("AKT", activity.Id.Dsn);
            Assert.Equal(("Besichtigung", Viewing, ad, obj, new Guid(project.Id.Dsn), new DateTime(2024, 5, 2, 10, 0, 0)), (row["Subject"], row["Art_Dsn"], row["AD_DSN"], row["OBJ_DSN"], row["Projekte_Dsn"], row["datum"]));
            Assert.Equal(Viewing, Row("AKT", byTypeId.Id.Dsn)["Art_Dsn"]);
            Assert.NotEqual(Row("AD", first.Id.Dsn)["Kennung"], Row("AD", second.Id.Dsn)["Kennung"]);
            row = Row("Verträge", contract.Id.Dsn);
            Assert.Equal(("V-17", "Mietvertrag"), (row["Vertragsnummer"], row["Notiz"]));
            foreach (var (table, dsn) in new[] { ("ADMKM", ad), ("OBJMKM", obj), ("AKTMKM", new Guid(activity.Id.Dsn)) })
                Assert.Single(Rows("SELECT * FROM " + table + " WHERE LINK_DSN = @p0 AND MKM_DSN = @p1", dsn, Important));
            Assert.Contains("~~~New Address", Text(log + ".log"));
            // Text returns "" both for an empty .err file and for a missing one.
            Assert.Equal("", Text(log + ".err"));
        }

        [Fact]
        public void AZipBringsTheAttachmentsAlong()
        {
            var ffImport = new FFImport();
            var address = New(new Address { Name = "Carl Dorn", PicturePath = "dorn.jpg" });
            var estate = New(new Estate { Title = "Villa" });
            estate.Attachments.Add("Bild", "Garten", "garten.jpg");
            var activity = New(new Activity { Subject = "Exposé" });
            activity.Attachments.Add(new Attachment { Title = "Exposé.pdf", Path = "expose.pdf", Marked = "true" });
            ffImport.Addresses.Add(address);
            ffImport.Estates.Add(estate);
            ffImport.Activities.Add(activity);

            // The address picture sits under _AddressAttachments and the estate picture under
            // _EstateAttachments. The activity's file sits at the zip's top level.
            Import(ffImport, "Anhang_1", attachments: new[] { (@"_AddressAttachments\dorn.jpg", "Foto"), (@"_EstateAttachments\garten.jpg", "Garten"), ("expose.pdf", "PDF") });

            // The address picture becomes a BLOB linked to AD with the file's content, and with no
            // source filename or mail flag.
            Assert.Equal(("AD", 8, "Foto", DBNull.Value, DBNull.Value), Blob(address.Id.Dsn));
            // The activity's attachment keeps its title as source filename, and Marked "true"
            // becomes mail_attachment true.
            Assert.Equal(("AKT", 6, "PDF", "Exposé.pdf", true), Blob(activity.Id.Dsn));
            // The estate picture is written as a file, named from the estate's Datei, the
            // attachment's type and title, and the file's extension.
            Assert.Equal("Garten", Text(Path.Combine(Root, "pic.obj", Row("OBJ", estate.Id.Dsn)["Datei"] + "-Bild#Garten.jpg")));
        }

        private static (object, object, string, object, object) Blob(string link)
        {
            // The BLOB content is decoded with the same encoding used to write the zip entries.
            DataRow row = Rows("SELECT * FROM BLOB WHERE uidLINK_DSN = @p0", new Guid(link)).Single();
            return (row["strLinkTable"], row["lngTyp"], GenericXmlFile<FFImport>.EncodingDefault.GetString((byte[])row["Blob"]), row["strSourceFilename"], row["mail_attachment"]);
        }

        [Fact]
        public void ARecordFoundByItsIdIsUpdatedNotAddedAgain()
        {
            var ffImport = new FFImport();
            // Estates are matched on Kollege_Kennung instead of DSN, so this estate gets no New
            // and is found by its Extern id.
            ffImport.ImportOptions.Estate.IdField = "Kollege_Kennung";
            var address = New(new Address { Name = "Eva Frei" });
            var estate = new Estate { Title = "Scheune" };
            estate.Id.Extern = "K-" + Tag;
            estate.Details.Add("Zimmer" + Tag, "3");
            ffImport.Addresses.Add(address);
            ffImport.Estates.Add(estate);
            Import(ffImport, "Wieder_1");
            // The Kennung of the first import is kept, to show that the second run updates the row
            // instead of replacing it.
            object kennung = Rows("SELECT Kennung FROM OBJ WHERE KOLLEGE_KENNUNG = @p0", estate.Id.Extern).Single()[0];

            (address.Name, estate.Title, estate.Details[0].Value) = ("Eva Frei-Berg", "Scheune saniert", "4");
            // The same model is imported again with changed values; the new activity refers to the
            // estate by its Extern id.
            var activity = New(new Activity { Subject = "Umbau" });
            activity.Id.Estate = estate.Id.Extern;
            ffImport.Activities.Add(activity);
            Import(ffImport, "Wieder_2");

            Assert.Equal("Eva Frei-Berg", Row("AD", address.Id.Dsn)["Name"]);
            DataRow obj = Rows("SELECT * FROM OBJ WHERE KOLLEGE_KENNUNG = @p0", estate.Id.Extern).Single();
            // The same Kennung and a single row with that KOLLEGE_KENNUNG show the estate was
            // updated in place.
            Assert.Equal(("Scheune saniert", kennung), (obj["Intern"], obj["Kennung"]));
            // The detail's value "4" replaced "3" instead of adding a second row.
            Assert.Equal(4.0, Rows("SELECT von_num FROM OBJDET WHERE OBJ_DSN = @p0", obj["DSN"]).Single()[0]);
            // The activity's link resolves through Kollege_Kennung to the existing estate.
            Assert.Equal(obj["DSN"], Row("AKT", activity.Id.Dsn)["OBJ_DSN"]);
        }

        [Fact]
        public void TheMapFilesOfTheImportFolderMapExternalNames()
        {
            // The map files belong in Root's import folder.
            Directory.CreateDirectory(Path.Combine(Root, "import"));
            FFMapping.SaveXml(new FFMapping
            {
                FieldMapping = { new Map("Rooms", "Etagen"), new Map("Town", "Ort") },
                CharacteristicMapping = { new Map("VIP", "Wichtig" + Tag) },
                InputAidsMapping = { new Map("Private", "Privat" + Tag) },
                ActivityTypesMapping = { new Map("Viewing", "Besichtigung" + Tag) },
            }, Path.Combine(Root, "import", "xmlFFImport.map"));
            // The map of the import's name (the file name up to its first '_') wins over xmlFFImport.map.
            FFMapping.SaveXml(new FFMapping { FieldMapping = { new Map("Rooms", "Zimmer" + Tag) } }, Path.Combine(Root, "import", "Partner.map"));
            // The model uses only external names: Town, Rooms, Private, VIP and Viewing.
            var ffImport = new FFImport();
            var address = New(new Address { Name = "Gerd Hahn" });
            address.Details.Add("Town", "Ulm");
            address.Details.Add(new Detail { Type = "Private", Name = "Rooms", Value = "5" });
            address.Characteristics.Add("VIP");
            var activity = New(new Activity { Subject = "Termin", ActivityType = "Viewing" });
            ffImport.Addresses.Add(address);
            ffImport.Activities.Add(activity);

            // The file name Partner_1 selects Partner.map. There Rooms maps to Zimmer plus Tag,
            // while xmlFFImport.map would have given Etagen.
            Import(ffImport, "Partner_1");

            Guid ad = new Guid(address.Id.Dsn);
            Assert.Equal("Ulm", Row("AD", address.Id.Dsn)["Ort"]);
            // Because of Partner.map, Rooms lands on the Zimmer field with value 5.0.
            Assert.Equal((Rooms, 5.0), Rows("SELECT FLDART_DSN, von_num FROM DetailsDET JOIN Details ON Details.DSN = Details_DSN WHERE AD_DSN = @p0", ad).Select(r => ((Guid)r[0], (double)r[1])).Single());
            Assert.Single(Rows("SELECT * FROM ADMKM WHERE LINK_DSN = @p0 AND MKM_DSN = @p1", ad, Important));
            Assert.Equal(Viewing, Row("AKT", activity.Id.Dsn)["Art_Dsn"]);
        }

        [Fact]
        public void OnlyAChefWithTheRightPasswordMayImport()
        {
            // Each case has one wrong credential: a non-CHEF user with the right password, then
            // the CHEF user with a wrong password.
            foreach (var (user, password, reason) in new[] { ("n" + Tag, CommonTests.Password, "keine Admin-Rechte"), (User, "FALSCH", "Falsches Kennwort") })
            {
                // The password is part of the file name, giving LoginFALSCH.err for the second
                // case, so each case finds only its own error log.
                var error = Assert.Throws<Exception>(() => Import(new FFImport(), "Login" + password, user, password));
                // The reason is in the message two InnerExceptions down.
                Assert.Contains(reason, error.InnerException.InnerException.Message);
                // Import returns nothing when it throws, so the error log is searched for in all
                // folders under Root.
                Assert.Contains(reason, Text(Directory.GetFiles(Root, "Login" + password + ".err", SearchOption.AllDirectories).Single()));
            }
        }

        [Fact]
        public void WhatCannotBeImportedGoesToTheErrorWarningAndNotFoundLogs()
        {
            var ffImport = new FFImport();
            // No New here, so the address has no Id and goes to the error log.
            ffImport.Addresses.Add(new Address { Name = "Ohne Id" });
            var estate = New(new Estate { Title = "Doppelt" });
            estate.Characteristics.Add("Unbekannt" + Tag);
            ffImport.Estates.Add(estate);
            // The same estate object added twice is a duplicate in the file, which the importer
            // warns about.
            ffImport.Estates.Add(estate);

            string log = Import(ffImport, "Fehler_1");

            Assert.Contains("No ID in Address found", Text(log + ".err"));
            Assert.Contains("ist mehrfach in der Importdatei vorhanden", Text(log + ".warn"));
            // Names the importer cannot find are logged to .notfound as the kind, the name and a
            // bar.
            Assert.Contains("Characteristic|Unbekannt" + Tag + "|", Text(log + ".notfound"));
        }
    }
}

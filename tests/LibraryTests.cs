/*
 * Runs the library's Tools, ImageImport and SettingsWithFieldMapping against a developer session
 * whose files sit below TestDatabase.HostRoot. Picture tests each create a fresh estate with its
 * own folder under pic.obj and compare the file names found there. Mapping tests insert field and
 * input-help rows with unique names, then read the messages CheckMap builds line by line. Because
 * every test makes its own rows and folders, the tests can share one database and root.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using ADODB;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Library;
using BelteRel.Solution.Classic.Library.Tools;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>010's Tools, ImageImport and SettingsWithFieldMapping in a developer session of the host stand-in (TestDatabase.HostRoot).</summary>
    public class LibraryTests
    {
        /// <summary>
        /// Picture and Other have different contents, so a replaced picture can be recognised by
        /// its file name suffix "foto" or "neu".
        /// </summary>
        private static readonly string Root = TestDatabase.HostRoot, Picture = Root + @"\Import\foto.jpg", Other = Root + @"\Import\neu.jpg";

        /// <summary>
        /// The static constructor runs once for the class, before any test. It creates the two
        /// import files and starts the developer session that all tests rely on.
        /// </summary>
        static LibraryTests()
        {
            Directory.CreateDirectory(Path.Combine(Root, "Import"));
            File.WriteAllText(Path.Combine(Root, "Import", "foto.jpg"), "foto");
            File.WriteAllText(Path.Combine(Root, "Import", "neu.jpg"), "neu");
            Core.InitDeveloper();
        }

        /// <summary>A new estate with its folder pic.obj\&lt;code&gt;, where its pictures go with the prefix &lt;code&gt;; its DSN.</summary>
        private static string Estate(out string code)
        {
            // The code is "T" plus 9 hex digits, 10 characters in all. Its folder is created
            // before the estate row, so imports find the target folder.
            code = "T" + Guid.NewGuid().ToString("N").Substring(0, 9);
            Directory.CreateDirectory(Path.Combine(Root, "pic.obj", code));
            return TestDatabase.Insert("OBJ", "Kennung, Datei", code, code + @"\" + code).ToString("B");
        }

        /// <summary>
        /// File names are sorted with the default culture comparer, under which "-Lang1#" falls
        /// between "-kurz#" and "-online1#". The expected arrays rely on that order.
        /// </summary>
        private static string[] Pictures(string code) => Directory.GetFiles(Path.Combine(Root, "pic.obj", code)).Select(Path.GetFileName).OrderBy(name => name).ToArray();

        [Fact]
        public void GetAddressDetailFieldValueJoinsNameCompanyAndTown()
        {
            var address = TestDatabase.Insert("AD", "IDX_NAME, IDX_Firma, Ort", "Meier", "", "Bonn");

            // The empty company adds no extra space between name and town, and an empty DSN yields
            // an empty string rather than an error.
            Assert.Equal("Meier Bonn", new Tools().GetAddressDetailFieldValue(address.ToString("B")));
            Assert.Equal("", new Tools().GetAddressDetailFieldValue(""));
        }

        [Fact]
        public void ChangeKennungInEstateWithDateiSetsThePaddedCodeAndTheFileAndMakesTheFolders()
        {
            // The code is "N" plus 5 hex digits, 6 characters. The KENNUNG assertion below expects
            // it left-padded with four spaces to 10 characters.
            string code = "N" + Guid.NewGuid().ToString("N").Substring(0, 5);
            // The recordset is passed by ref, so the method writes KENNUNG and DATEI into this
            // same record.
            Recordset estate = Core.oDevBase.FF_GetRecordset("SELECT * FROM OBJ WHERE DSN = '" + TestDatabase.Insert("OBJ", "Kennung", "") + "'");

            new Tools().ChangeKennungInEstateWithDatei(ref estate, code);

            Assert.Equal("    " + code, estate.Fields["KENNUNG"].Value);
            Assert.Equal(code + @"\" + code, estate.Fields["DATEI"].Value);
            // Both the picture folder and the exposes folder are created for the new code.
            Assert.True(Directory.Exists(Path.Combine(Root, "pic.obj", code)) && Directory.Exists(Path.Combine(Root, "exposes", code)));
        }

        [Fact]
        public void DoImportImageCopiesThePictureUnderTheNameOfItsType()
        {
            string estate = Estate(out string code);

            // Each value of ImageImport.Type is imported once. Every import must report success.
            foreach (ImageImport.Type type in Enum.GetValues(typeof(ImageImport.Type)))
                Assert.True(ImageImport.DoImportImage(Picture, estate, type));

            // Names follow code + "-" + type tag + "#" + original name. Long, intern and online
            // get index 1; kurz and doc carry no index.
            Assert.Equal(new[] { "-doc#", "-intern1#", "-kurz#", "-Lang1#", "-online1#" }.Select(name => code + name + "foto.jpg"), Pictures(code));
        }

        [Fact]
        public void ASingleTypesPictureIsReplacedOnlyWhenDeletingFirst()
        {
            string estate = Estate(out string code);
            foreach (ImageImport.Type type in Enum.GetValues(typeof(ImageImport.Type)))
                ImageImport.DoImportImage(Picture, estate, type);

            // Short and Document hold a single picture. A second import is refused with a message
            // naming the existing prefix, and it succeeds once the delete-first flag is true.
            foreach (var type in new[] { ImageImport.Type.Short, ImageImport.Type.Document })
            {
                var refused = Assert.Throws<Exception>(() => ImageImport.DoImportImage(Other, estate, type));
                Assert.Contains("'" + code + (type == ImageImport.Type.Short ? "-kurz#'" : "-doc#'"), refused.Message);
                Assert.True(ImageImport.DoImportImage(Other, estate, type, true));
            }
            // Only the two single types now show "neu"; the numbered types kept the first picture.
            Assert.Equal(new[] { "-doc#neu", "-intern1#foto", "-kurz#neu", "-Lang1#foto", "-online1#foto" }.Select(name => code + name + ".jpg"), Pictures(code));
        }

        [Fact]
        public void ANumberedTypeTakesTheNextFreeIndexOrTheGivenPositionWhichIsReplacedOnlyWhenDeletingFirst()
        {
            string estate = Estate(out string code);
            // The first Long import takes index 1 and the second is placed at position 5. The
            // third, without a position, takes 6, one past the highest index, not the free gap at
            // 2.
            ImageImport.DoImportImage(Picture, estate, ImageImport.Type.Long);
            ImageImport.DoImportImage(Picture, estate, ImageImport.Type.Long, 5, false);
            ImageImport.DoImportImage(Picture, estate, ImageImport.Type.Long, true);

            // Position 5 is taken, so importing there without deleting throws. With the delete
            // flag the picture is replaced.
            Assert.Throws<Exception>(() => ImageImport.DoImportImage(Other, estate, ImageImport.Type.Long, 5, false));
            ImageImport.DoImportImage(Other, estate, ImageImport.Type.Long, 5, true);
            Assert.Equal(new[] { code + "-Lang1#foto.jpg", code + "-Lang5#neu.jpg", code + "-Lang6#foto.jpg" }, Pictures(code));
        }

        [Fact]
        public void DoImportImageRefusesAMissingFileAndAnUnknownEstate()
        {
            // A missing source file raises FileNotFoundException. A random DSN that matches no
            // estate raises a plain Exception with the shown message.
            Assert.Throws<FileNotFoundException>(() => ImageImport.DoImportImage(Root + @"\Import\fehlt.jpg", Estate(out _), ImageImport.Type.Long));
            Assert.Equal("Objekt wurde in belterel nicht gefunden", Assert.Throws<Exception>(() => ImageImport.DoImportImage(Picture, Guid.NewGuid().ToString("B"), ImageImport.Type.Long)).Message);
        }

        /// <summary>
        /// The params array is read in pairs, source then target, so it needs an even length.
        /// </summary>
        private static SettingsWithFieldMapping Mapping(string inputHelp, params string[] sourceAndTarget)
        {
            var settings = new SettingsWithFieldMapping { TargetEMSK = inputHelp };
            for (int i = 0; i < sourceAndTarget.Length; i += 2) settings.Map.Add(new MappingField { Source = sourceAndTarget[i], Target = sourceAndTarget[i + 1] });
            return settings;
        }

        /// <summary>
        /// The table has the one column and no rows; CheckMap is only given the column names to
        /// check against.
        /// </summary>
        private static DataTable Source(string column)
        {
            var source = new DataTable();
            source.Columns.Add(column);
            return source;
        }

        /// <summary>
        /// Empty entries are kept, so an empty line in the messages would show up in the
        /// comparison.
        /// </summary>
        private static string[] Lines(string messages) => messages.Split(new[] { "\r\n" }, StringSplitOptions.None);

        /// <summary>
        /// Eight hex digits keep names apart from rows left in the shared database by other runs.
        /// </summary>
        private static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        [Fact]
        public void CheckMapFillsTheTargetsOfAValidMapping()
        {
            string inputHelp = Unique("Wohnung"), target = Unique("Wohnfläche");
            var field = TestDatabase.Insert("FLDART", "Kürzel, TYP, FORMATIERUNG", target, 2, "#,##0.00 m²");
            // The input help links the field with ACL "G{Makler}", which CheckMap must copy into
            // the mapping.
            TestDatabase.Insert("EMSKDet", "EMSK_DSN, FLDART_DSN, DEFAULT_ACL", TestDatabase.Insert("EMSK", "NAME", inputHelp), field, "G{Makler}");
            var settings = Mapping(inputHelp, "Fläche", target);
            string messages = "";

            Assert.True(settings.CheckMap(Source("Fläche"), ref messages));

            Assert.Equal(new[] { "Prüfung der Einstellungen", "OK: Eingabehilfe [" + inputHelp + "] in Ziel vorhanden", "OK: Feld [Fläche] in Quelle vorhanden", "OK: BelteRel-Feld [" + target + "] in Ziel vorhanden" }, Lines(messages));
            var mapped = settings.Map.Single();
            // The target DSN comes back braced and in upper case. Format and type come from the
            // field row, and the ACL from the input help detail.
            Assert.Equal((field.ToString("B").ToUpperInvariant(), "#,##0.00 m²", 2, "G{Makler}"), (mapped.TargetDSN, mapped.TargetFormat, mapped.TargetType, mapped.TargetACL));
        }

        [Fact]
        public void CheckMapReportsEachFailedCheckAndGoesOn()
        {
            string twice = Unique("Preis"), single = Unique("Zimmer");
            TestDatabase.Insert("FLDART", "Kürzel, TYP", twice, 1);
            TestDatabase.Insert("FLDART", "Kürzel, TYP", twice, 1);
            TestDatabase.Insert("FLDART", "Kürzel, TYP, FORMATIERUNG", single, 2, "0");
            // There are three mappings: a target that exists twice, a source column the table
            // lacks, and an unknown target.
            var settings = Mapping("Keine", "Preis", twice, "Zimmer", single, "Preis", "Unbekannt");
            string messages = "";

            Assert.False(settings.CheckMap(Source("Preis"), ref messages));

            // Every check is run and reported, one source line and one target line per mapping
            // after the input help line. One failure makes the result false without stopping the
            // later checks.
            Assert.Equal(new[] { "Prüfung der Einstellungen", "FEHLER: Eingabehilfe [Keine] in Ziel nicht vorhanden", "OK: Feld [Preis] in Quelle vorhanden", "FEHLER: BelteRel Feld [" + twice + "] in Ziel 2 mal  vorhanden",
                "FEHLER: Feld [Zimmer] in Quelle nicht vorhanden", "OK: BelteRel-Feld [" + single + "] in Ziel vorhanden", "OK: Feld [Preis] in Quelle vorhanden", "FEHLER: BelteRel-Feld [Unbekannt] in Ziel nicht vorhanden" },
                Lines(messages));
            // The second mapping still gets its format "0", but its ACL is empty because the input
            // help "Keine" was not found.
            Assert.Equal(("0", ""), (settings.Map[1].TargetFormat, settings.Map[1].TargetACL));
        }

        [Fact]
        public void CheckMapWithoutInputHelpGivesTheFieldsNoAcl()
        {
            string target = Unique("Etage");
            TestDatabase.Insert("FLDART", "Kürzel, TYP", target, 2);
            var settings = Mapping("", "Etage", target);
            settings.Map[0].TargetACL = "vorher";
            string messages = "";

            Assert.True(settings.CheckMap(Source("Etage"), ref messages));

            // An empty input help is reported as not set rather than as an error, and the check
            // still passes.
            Assert.StartsWith("Prüfung der Einstellungen\r\nOK: Eingabehilfe wurde nicht festgelegt", messages);
            // Without an input help CheckMap leaves TargetACL as it was.
            Assert.Equal("vorher", settings.Map[0].TargetACL);
        }
    }
}

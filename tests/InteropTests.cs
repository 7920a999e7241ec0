/*
 * Checks the interop wrappers in two groups. The first group needs no host: string encryption and
 * the phone number parsers. The second group reaches Core's command, add-in, INI, blob and
 * formatting objects; each of those tests calls CommonTests.Developer before touching Core.
 * Host-dependent tests use fresh GUIDs for keys, links and file names, so runs do not see each
 * other's rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Interop;
using BelteRel.Solution.Classic.Interop.Utilities;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>The wrappers without the host, then those a library caller reaches through 008's Core (host stand-in, see CommonTests).</summary>
    public class InteropTests
    {
        [Fact]
        public void CryptStringIsUndoneByDeCryptStringWithTheSameKey()
        {
            var secret = "Geheim 123!";

            var crypted = CodingStringBelteRel.CryptString(secret);

            Assert.NotEqual(secret, crypted);
            Assert.Equal(secret, CodingStringBelteRel.DeCryptString(crypted));
            // A round trip with an explicit key (4711) also restores the text, so encryption and
            // decryption must agree on the key.
            Assert.Equal(secret, CodingStringBelteRel.DeCryptString(CodingStringBelteRel.CryptString(secret, 4711), 4711));
            // Decrypting text made with the default key under key 4711 must not give the original,
            // which shows the key changes the result.
            Assert.NotEqual(secret, CodingStringBelteRel.DeCryptString(crypted, 4711));
        }

        [Fact]
        public void PhoneNumbersReadsEachLineIntoTheSlotOfItsType()
        {
            // Lines are split on CRLF and fill the slots in order: Office, then OfficeSecretary
            // (the empty line), then CellPhone. Each line holds prefix, number and description
            // separated by tabs. With country "CH", "0711" loses its leading zero and becomes
            // "+41(711)", while "0043 1" carries its own country and becomes "+43(1)".
            var phones = new PhoneNumbers("0711\t123456\tBüro\r\n\r\n0043 1\t555\tHandy", "CH");

            var office = phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.Office);
            Assert.Equal("+41(711)", office.Prefix);
            Assert.Equal("123456", office.Number);
            Assert.Equal("Büro", office.Description);
            Assert.Equal("+43(1)", phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.CellPhone).Prefix);
            // An empty line still creates an item, with an empty prefix, whereas a slot with no
            // line at all stays null.
            Assert.Equal("", phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.OfficeSecretary).Prefix);
            Assert.Null(phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.Home));

            // The empty second item is written back as two tabs. Slots without an item come out as
            // bare line breaks, so the text always has the full run of line ends.
            Assert.Equal("+41(711)\t123456\tBüro\r\n\t\t\r\n+43(1)\t555\tHandy\r\n\r\n\r\n\r\n\r\n\r\n", phones.ToString());
            // The note form skips the empty item, joins fields with spaces and has no trailing
            // line break.
            Assert.Equal("+41(711) 123456 Büro\r\n+43(1) 555 Handy", phones.ToPhoneNoteString());
            // Parsing the written text again yields 8 items, so ToString and the constructor
            // round-trip the slot layout.
            Assert.Equal(8, new PhoneNumbers(phones.ToString(), "CH").Items.Length);
            // A dash inside the number is dropped: "123-456" is stored as "123456".
            Assert.Equal("123456", new PhoneNumbers("0711\t123-456\tBüro", "CH").GetPhoneNumberItem(PhoneNumbers.PhoneType.Office).Number);
        }

        [Fact]
        public void PhoneNumbersFTSplitsCountryPrefixAndNumber()
        {
            // The FT variant, chosen by the third argument, splits off the country code. "+49
            // (0711)" becomes country "+49" and prefix "711". A line with no tab, "07111234567",
            // is still split into prefix "711" and number "1234567". Lines here end in a bare LF.
            var phones = new PhoneNumbers("+49 (0711)\t12345\tFax\n07111234567", "DEU", true);

            var first = phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.Office);
            Assert.Equal("+49", first.CountryCode);
            Assert.Equal("711", first.Prefix);
            Assert.Equal("12345", first.Number);
            var second = phones.GetPhoneNumberItem(PhoneNumbers.PhoneType.OfficeSecretary);
            Assert.Equal("+49", second.CountryCode);
            Assert.Equal("711", second.Prefix);
            Assert.Equal("1234567", second.Number);
            // The FT note keeps the empty description of the second item as a trailing tab, and
            // puts a blank line between the two items.
            Assert.Equal("+49 (711)\t12345\tFax\r\n\r\n+49 (711)\t1234567\t", phones.ToPhoneNoteStringFT());
        }

        [Fact]
        public void PhoneNumberUsesGermanyWithoutACountry()
        {
            // Without a country the single-number parser assumes +49. Slashes separate the fields
            // here just as tabs do.
            var phone = new PhoneNumber("030/1234/Zentrale");

            Assert.Equal("+49(30)", phone.Prefix);
            Assert.Equal("1234", phone.Number);
            Assert.Equal("Zentrale", phone.Description);
            Assert.Equal("+49(30) 1234 Zentrale", phone.ToString());
            // A prefix without a leading zero, "123", is taken over as it stands.
            Assert.Equal("+49(123)", new PhoneNumber("123\t45").Prefix);
        }

        [Fact]
        public void CommandsAreExecutedByNameAndKeepTheirState()
        {
            CommonTests.Developer();
            // Dialogs.Output captures what the command execution prints; the executed command
            // reports its name and argument.
            string output = Dialogs.Output(() => Core.oFF.Commands().Execute("Refresh", "F_OBJ"));

            // Each Commands("FCMDTEST") lookup must return the same state, because the values set
            // here are read back through new lookups.
            Core.oFF.Commands("FCMDTEST").Checked = true;
            Core.oFF.Commands("FCMDTEST").Text = "Test";

            Assert.Equal("Execute: Refresh F_OBJ", output.Trim());
            Assert.Equal((true, "Test"), (Core.oFF.Commands("FCMDTEST").Checked, Core.oFF.Commands("FCMDTEST").Text));
        }

        [Fact]
        public void AddInParametersAreReadAndWrittenByNumber()
        {
            CommonTests.Developer();

            Core.oFFAddIn.Init("Demo");
            Core.oFFAddIn[2] = "Seeblick";

            // After Init, parameter 1 already holds a value, parameter 2 shows the written value,
            // and parameter 3, which was never set, reads as an empty string.
            Assert.Equal(("Altbau", "Seeblick", ""), (Core.oFFAddIn[1], Core.oFFAddIn[2], Core.oFFAddIn[3]));
            // Initialising an unknown add-in throws a plain Exception whose message names that
            // add-in.
            Assert.Equal("Fehler beim Initialisieren der Addin-Schnittstelle für das Addin Unbekannt", Assert.Throws<Exception>(() => Core.oFFAddIn.Init("Unbekannt")).Message);
        }

        [Fact]
        public void DatabaseIniKeepsGlobalAndUserValuesApart()
        {
            CommonTests.Developer();
            string key = Guid.NewGuid().ToString("N");

            // The global value and the user value live under the same section and key. The second
            // user write replaces the first, while the global value is left alone.
            Core.oObvaLixIni.WriteStr("Test", key, "global");
            Core.oObvaLixIni.WriteStr("Test", key, "user", ObvaLixIni.IniTypeEnum.IT_USER);
            Core.oObvaLixIni.WriteStr("Test", key, "user 2", ObvaLixIni.IniTypeEnum.IT_USER);
            Assert.Equal(("global", "user 2"), (Core.oObvaLixIni.GetStr("Test", key), Core.oObvaLixIni.GetStr("Test", key, "", ObvaLixIni.IniTypeEnum.IT_USER)));

            // Deleting with IT_USER removes only the user value, and a later read of the user
            // value falls back to the given default.
            Core.oObvaLixIni.Delete("Test", key, ObvaLixIni.IniTypeEnum.IT_USER);
            Assert.Equal((true, false), (Core.oObvaLixIni.Exists("Test", key), Core.oObvaLixIni.Exists("Test", key, ObvaLixIni.IniTypeEnum.IT_USER)));
            Assert.Equal("fehlt", Core.oObvaLixIni.GetStr("Test", key, "fehlt", ObvaLixIni.IniTypeEnum.IT_USER));
        }

        [Fact]
        public void BlobStoresAFileOrALinkToItOnARecord()
        {
            CommonTests.Developer();
            string link = Guid.NewGuid().ToString("B"), file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "Exposé");

            // The same file is stored twice under one link, once as an attachment and once as a
            // link to the file.
            Core.oFFBlob.SaveBlobFile(file, link, (long)FFBlob.BLOB_TYPE.BlobAttachment);
            Core.oFFBlob.SaveBlobFile(file, link, (long)FFBlob.BLOB_TYPE.BlobAttachmentLink);

            var stored = new List<(object, object, object)>();
            // The infos are read as a recordset, walking with MoveNext until EOF. Each row's DSN
            // must resolve back to the same source file name.
            for (var infos = Core.oFFBlob.GetBlobInfos(link); !infos.EOF; infos.MoveNext())
            {
                stored.Add((infos.Fields["strSourceFilename"].Value, infos.Fields["lngTyp"].Value, infos.Fields["lngSize"].Value));
                Assert.Equal(infos.Fields["strSourceFilename"].Value, Core.oFFBlob.GetSourceFilename((string)infos.Fields["DSN"].Value));
            }
            // Sorted by type, the attachment (6) keeps only the file name and the link (7) keeps
            // the full path. Both report size 7, because "Exposé" is 6 characters but 7 bytes in
            // UTF-8.
            Assert.Equal(new List<(object, object, object)> { (Path.GetFileName(file), 6, 7), (file, 7, 7) }, stored.OrderBy(blob => blob.Item2));
        }

        [Fact]
        public void DevToolsFormatNumbersAndAmounts()
        {
            CommonTests.Developer();

            // Two decimals with thousands grouping: 1234.5 becomes "1,234.50".
            Assert.Equal("1,234.50", Core.oDevTools.FormatNumber(1234.5, 2));
            // With these extra arguments the negative value is shown in parentheses, without
            // grouping and with one decimal.
            Assert.Equal("(1234.5)", Core.oDevTools.FormatNumber(-1234.5, 1, -1, -1, 0));
            Assert.Equal("1,234.50 EUR", Core.oDevTools.FormatCurrencyFF(1234.5));
            // A given currency "CHF" with 0 as last argument puts the currency before the amount,
            // where the default puts "EUR" after it.
            Assert.Equal("CHF 0.50", Core.oDevTools.FormatCurrencyFF(0.5, "CHF", 0));
        }
    }
}

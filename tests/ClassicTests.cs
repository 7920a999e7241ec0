/*
 * Checks the language pack's lookups against the host ini, whose [Language] section the static
 * constructor fills with four translations; a text without an entry comes back unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelteRel.Classic;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>002's LanguagePack through the host stand-in (TestDatabase.HostRoot), whose language has a few translations.</summary>
    public class ClassicTests
    {
        /// <summary>
        /// Runs once before the tests; the section is appended so that earlier contents of the ini
        /// stay in place.
        /// </summary>
        static ClassicTests()
        {
            File.AppendAllText(Path.Combine(TestDatabase.HostRoot, "BelteRelHost.ini"), "[Language]\r\nSpeichern=Save\r\nAbbrechen=Cancel\r\nWohnfläche=Living space\r\nWichtig=Important\r\n");
        }

        /// <summary>
        /// A Button subclass, used to show that TranslateControls leaves derived control types
        /// untranslated.
        /// </summary>
        private class OwnButton : Button { }

        [Fact]
        public void TranslateStringUnicodeGivesTheHostsTranslationOrTheTextAsGiven()
        {
            Assert.Equal("Save", LanguagePack.TranslateStringUnicode("Speichern"));
            Assert.Equal("Notiz", LanguagePack.TranslateStringUnicode("Notiz"));
        }

        [Fact]
        public void TranslateContentGivesTheHostsTranslationOfAFieldTypesValue()
        {
            Assert.Equal("Living space", LanguagePack.TranslateContent(LanguagePack.eContentTableTypes.TB_FLDART, "Wohnfläche", LanguagePack.eContentFieldname.FN_KÜRZEL));
        }

        [Fact]
        public void TranslateValueGivesTheHostsTranslationOfAGuiValue()
        {
            Assert.Equal("Important", LanguagePack.TranslateValue(LanguagePack.eGUITableType.GT_CHARACTERISTICS, "Wichtig"));
        }

        [Fact]
        public void TranslateControlsTranslatesTheFormAndTheKnownControlTypesThroughItsContainers()
        {
            var label = new Label { Text = "Speichern" };
            var checkBox = new CheckBox { Text = "Wichtig" };
            var page = new TabPage { Text = "Wichtig", Controls = { checkBox } };
            var button = new Button { Text = "Abbrechen" };
            var group = new GroupBox { Text = "Wichtig", Controls = { button } };
            var textBox = new TextBox { Text = "Speichern" };
            var ownButton = new OwnButton { Text = "Abbrechen" };
            using (var form = new Form { Text = "Speichern", Controls = { new Panel { Controls = { label } }, new TabControl { Controls = { page } }, group, textBox, ownButton } })
            {
                LanguagePack.TranslateControls(form);

                // The form, the nested label, the tab page and its check box, and the group box
                // and its button all get translated through their containers.
                Assert.Equal(new[] { "Save", "Save", "Important", "Important", "Important", "Cancel" }, new Control[] { form, label, page, checkBox, group, button }.Select(c => c.Text));
                // Text boxes hold input, so their text stays as it is.
                Assert.Equal("Speichern", textBox.Text);
                Assert.Equal("Abbrechen", ownButton.Text);
            }
        }
    }
}

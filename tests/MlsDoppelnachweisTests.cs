/*
 * Drives the MLSDoppelnachweis controller through reflection for each command-line argument.
 * Message boxes and settings dialogs are answered automatically, printed output is captured, and
 * the texts seen are returned. The static setup runs once: it links two of three estates to MLS
 * ids, writes the config file, and appends three list rows for pane F_ISR to the host INI. Tests
 * then check the messages, the output lines for pane F_OBJ, or the rows left in the F_ISR list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelteRel.Solution.Classic.Common;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>
    /// 015's jobs through its MainController, with the host stand-in (root folder TestDatabase.HostRoot),
    /// the SQL Server stand-in and the MLS service stand-in on BELTEREL_MLS with stubs/MlsService/mls.json.
    /// </summary>
    public class MlsDoppelnachweisTests
    {
        /// <summary>
        /// The two MLS ids are tied to ObjInMls and ObjInMls2 in MlsObject; ObjNotInMls has no such
        /// link.
        /// </summary>
        private const string Estate1 = "5b1f0c2e-7a41-4d6b-9c3e-1f2a3b4c5d61", Estate2 = "8e2d4f6a-1c3b-4e5d-8f70-2a3b4c5d6e72";
        private static readonly string Root = TestDatabase.HostRoot;
        private static readonly string ConfigFile = Path.Combine(Root, "System", "Controls", "MLSDoppelnachweis", "config.xml");
        private static readonly Guid ObjInMls = TestDatabase.Insert("OBJ", "Kennung", "MLS 1"), ObjInMls2 = TestDatabase.Insert("OBJ", "Kennung", "MLS 2"), ObjNotInMls = TestDatabase.Insert("OBJ", "Kennung", "Eigen");
        /// <summary>
        /// The second address has an additional email field filled as well.
        /// </summary>
        private static readonly Guid Anna = TestDatabase.Insert("AD", "Email", "Anna.Abel@example.com"), Carl = TestDatabase.Insert("AD", "Email, WeitEmail", "carl@example.com", "c2@example.com");

        static MlsDoppelnachweisTests()
        {
            TestDatabase.Execute("INSERT INTO MlsObject (estateDsn, mlsDsn) VALUES (@p0, @p1), (@p2, @p3)", ObjInMls, new Guid(Estate1), ObjInMls2, new Guid(Estate2));
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            WriteConfig("geheim");
            // Each row has 11 semicolons before the estate DSN, then two more before the address
            // DSN. This puts the address in the 14th column, which the SEL test reads.
            string Row(Guid obj, Guid ad) => ";;;;;;;;;;;" + obj.ToString("B") + ";;" + ad.ToString("B");
            File.AppendAllText(Path.Combine(Root, "BelteRelHost.ini"), "[F_ISR]\r\nRow1=" + Row(ObjInMls, Carl)
                + "\r\nRow2=" + Row(ObjInMls, Anna) + "\r\nRow3=" + Row(ObjNotInMls, Anna) + "\r\n");
        }

        /// <summary>
        /// The service URL comes from BELTEREL_MLS when that variable is set, otherwise from the
        /// fixed default.
        /// </summary>
        private static void WriteConfig(string password) => File.WriteAllText(ConfigFile, "<MainConfig><urlWebService>"
            + (Environment.GetEnvironmentVariable("BELTEREL_MLS") ?? "127.0.0.1:14380") + "</urlWebService><Username>makler</Username><Password>" + password + "</Password></MainConfig>");

        /// <summary>
        /// Thrown from the dialog handler to end a run early. It reaches Run wrapped in
        /// TargetInvocationException, because the controller is called through Invoke.
        /// </summary>
        private class Stop : Exception { }

        /// <summary>
        /// Runs MLSDoppelnachweis with the argument under Xvfb and returns what it printed and the texts of
        /// its message boxes. Each box is answered Yes or OK, a settings dialog gets the next password of
        /// the list; where the program would end after a box, the run stops there.
        /// </summary>
        internal static (string output, List<string> messages) Run(string arg, string stopAt = null, params string[] passwords)
        {
            var messages = new List<string>();
            var edits = new Queue<string>(passwords);
            void Answer(Form form)
            {
                var grid = form.Controls.OfType<PropertyGrid>().FirstOrDefault();
                if (grid != null)
                {
                    // A form with a PropertyGrid is taken as the settings dialog. Its Password
                    // property is set from the queue, so more dialogs than passwords make Dequeue
                    // throw.
                    TypeDescriptor.GetProperties(grid.SelectedObject)["Password"].SetValue(grid.SelectedObject, edits.Dequeue());
                    form.DialogResult = DialogResult.OK;
                    return;
                }
                var text = Dialogs.MessageText(form);
                messages.Add(text);
                // Texts ending in "?" are questions and get Yes; all other boxes get OK.
                form.DialogResult = text.EndsWith("?") ? DialogResult.Yes : DialogResult.OK;
                if (stopAt != null && text.Contains(stopAt)) throw new Stop();
            }
            string output = Dialogs.Output(() =>
            {
                try
                {
                    var controller = Type.GetType("MLSDoppelnachweis.Controller.MainController, MLSDoppelnachweis");
                    // Both the constructor and the Run method are non-public. A null argument is
                    // passed as an empty args array.
                    Dialogs.Answer(() => controller.GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Activator.CreateInstance(controller, true), new object[] { arg == null ? new string[0] : new[] { arg } }), Answer);
                }
                catch (TargetInvocationException e) when (e.InnerException is Stop) { }
            });
            return (output, messages);
        }

        [Fact]
        public void EmailShowsTheEstatesThatTheServiceKnowsForTheAddressInPaneFOBJ()
        {
            // The address differs in case from the stored one, yet the lookup finds it.
            var run = Run("/EMAIL=Anna.Abel@Example.com");

            Assert.Empty(run.messages);
            Assert.Contains("F_OBJ Find:  dsn in (", run.output);
            string shown = run.output.Split('\n').Single(line => line.StartsWith("F_OBJ Show: "));
            // Estate DSNs appear braced and in upper case on the Show line.
            Assert.Contains(ObjInMls.ToString("B").ToUpper(), shown);
            Assert.Contains(ObjInMls2.ToString("B").ToUpper(), shown);
            Assert.DoesNotContain(ObjNotInMls.ToString("B").ToUpper(), shown);
        }

        [Fact]
        public void EmailSaysSoWhenTheAddressIsInvalidOrNotKnown()
        {
            // The message puts "\n\r" between the text and the address.
            Assert.Equal(new[] { "Ungültige E-Mail Adresse!\n\rkein.at.example.com" }, Run("/EMAIL=kein.at.example.com").messages);

            // The run stops at this box, and no F_OBJ output is printed afterwards.
            var unknown = Run("/EMAIL=niemand@example.com", "keine Objekte gefunden");

            Assert.Equal(new[] { "Zu dieser E-Mail Adresse wurden keine Objekte gefunden.\n\rniemand@example.com" }, unknown.messages);
            Assert.DoesNotContain("F_OBJ", unknown.output);
        }

        [Fact]
        public void SelRemovesTheMlsDoublesFromTheListOfPaneFISR()
        {
            Core.InitDeveloper();
            // The pane is shown before the run, so its list holds the three INI rows that SEL
            // works on.
            Core.oFF.Panes("F_ISR").Show();
            var list = Core.oFF.Panes("F_ISR").List;

            var run = Run("/SEL");

            Assert.Equal("Es wurden 1 Einträge aus dem Selektionsergebnis entfernt.", run.messages.Last());
            Assert.Equal(2, list.MaxRows);
            // Column 14 holds the address DSN of each remaining row.
            var left = Enumerable.Range(1, 2).Select(row => { list.Row = row; list.Col = 14; return list.Text; });
            Assert.Equal(new[] { Carl.ToString("B"), Anna.ToString("B") }, left);
        }

        [Fact]
        public void ConfEditsTheConfigUntilTheServiceTakesTheCredentials()
        {
            try
            {
                // The first password is rejected. The question that follows is answered Yes, and a
                // second dialog gets the correct password, which ends up in the file.
                var run = Run("/CONF", null, "falsch", "geheim");

                Assert.Equal(new[] { "Die angegebenen Zugangsdaten sind nicht korrekt! \n\rWollen Sie diese jetzt korrigieren?" }, run.messages);
                Assert.Contains("<Password>geheim</Password>", File.ReadAllText(ConfigFile));
            }
            finally
            {
                // The config is restored even if an assertion fails, because the other tests need
                // the correct password.
                WriteConfig("geheim");
            }
        }

        [Fact]
        public void TEditsTheConfigAndThenChecksTheSelection()
        {
            Core.InitDeveloper();
            Core.oFF.Panes("F_ISR").Show();

            // The run is stopped at the question about the selection, so only that box is
            // recorded.
            var run = Run("/T", "Selektionsergebnis", "geheim");

            Assert.Equal(new[] { "Sollen doppelte Nachweise im MLS Netzwerk automatisch aus dem Selektionsergebnis entfernt werden?" }, run.messages);
        }

        [Fact]
        public void WithoutAValidArgumentItWarns()
        {
            const string warning = "Programm kann nicht ohne gültige Parameter gestartet werden.";

            Assert.Equal(new[] { warning }, Run(null).messages);
            Assert.Equal(new[] { warning }, Run("/X").messages);
        }
    }
}

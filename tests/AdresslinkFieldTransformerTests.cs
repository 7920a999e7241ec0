/*
 * Drives the conversion tool end to end through its real MainController against the test database.
 * The static fields and constructor seed an address, a text field type, a note activity type, an
 * estate and two users. Seed resets the field, the mappings and the estate's entries before each
 * test. Run then starts InitTool and waits until the main form is visible before running the
 * test's action and closing the forms. Dialogs shown meanwhile are answered automatically. Tests
 * check form texts, grids, database rows and the output that Dialogs.Output captures.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AdresslinkFieldTransformer.Controller;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>
    /// 001's jobs through its MainController as Program starts it, with the host stand-in (TestDatabase.HostRoot)
    /// and the SQL Server stand-in: the field mapped as 'contact' holds user names on estates.
    /// </summary>
    public class AdresslinkFieldTransformerTests
    {
        /// <summary>
        /// The address of the 'Adresslink Meier' user; its caption "Demo GmbH, Herr Meier, 80331
        /// München" is what a conversion writes into entries.
        /// </summary>
        private static readonly Guid Address = TestDatabase.Insert("AD", "Firma, Anredekurz, Name, LAND_PLZ, Ort", "Demo GmbH", "Herr", "Meier", "80331", "München");
        /// <summary>
        /// Field is created with TYP 3 and AKTIV 1, which the start check shows as "TextField" and
        /// "Aktiv"; NoteType becomes the activity type mapped as 'note'.
        /// </summary>
        private static readonly Guid Field = TestDatabase.Insert("FLDART", "Kürzel, TYP, AKTIV", "Ansprechpartner", 3, 1), NoteType = TestDatabase.Insert("Aktivitätenarten", "Name", "Notiz");
        /// <summary>
        /// The single OBJ record that every seeded entry belongs to.
        /// </summary>
        private static readonly Guid Estate = TestDatabase.Insert("OBJ", "Kennung, Intern, Aktiv, FArchiv", "AL-1", "Altbau", 1, 0);

        /// <summary>
        /// Runs once before the first test, so the entries "Adresslink Meier", "Adresslink Ohne"
        /// and "Niemand" stand for a user with an address, a user without one, and no user at all.
        /// </summary>
        static AdresslinkFieldTransformerTests()
        {
            // Users left by earlier runs are removed first, so each user name matches only one BEN
            // row.
            TestDatabase.Execute("DELETE FROM BEN WHERE Name LIKE 'Adresslink %'");
            TestDatabase.Insert("BEN", "Login_Name, Name, AD_DSN", "adresslink", "Adresslink Meier", Address);
            TestDatabase.Insert("BEN", "Login_Name, Name", "ohneadresse", "Adresslink Ohne");
            // HostRoot is read and discarded, so whatever its getter prepares happens here, before
            // any test starts the program.
            _ = TestDatabase.HostRoot;
        }

        /// <summary>The field of type text, active, mapped as 'contact'; the activity type mapped as 'note'; its entries on the estate.</summary>
        private static void Seed(params string[] entries)
        {
            // Tests change TYP and AKTIV, and after a conversion the field shows as Adresslink, so
            // each Seed restores an active text field.
            TestDatabase.Execute("UPDATE FLDART SET TYP = 3, AKTIV = 1 WHERE DSN = @p0", Field);
            // Both mappings are deleted and re-added, so each name has exactly one row and a
            // mapping removed by an earlier test comes back.
            TestDatabase.Execute("DELETE FROM CustomMapping WHERE Name IN ('contact', 'note')");
            TestDatabase.Insert("CustomMapping", "Name, LINK_DSN", "contact", Field);
            TestDatabase.Insert("CustomMapping", "Name, LINK_DSN", "note", NoteType);
            // Old entries of the field are cleared; with no arguments the field is left with no
            // entries.
            TestDatabase.Execute("DELETE FROM OBJDET WHERE FLDART_DSN = @p0", Field);
            foreach (string entry in entries) TestDatabase.Insert("OBJDET", "OBJ_DSN, FLDART_DSN, Eingabe", Estate, Field, entry);
        }

        /// <summary>
        /// Starts the program (InitTool) under Xvfb; when its main form is up, act runs on the controller and
        /// the forms close. Message boxes are answered OK and listed; the save dialog saves as saveAs, or is cancelled without it.
        /// </summary>
        private static (string output, List<string> messages) Run(Action<MainController> act, string saveAs = null)
        {
            var messages = new List<string>();
            var controller = new MainController();
            Exception failure = null;
            bool acted = false;
            // Dialogs.Answer hands each dialog that InitTool shows to this method; a form holding
            // a combo box whose text ends in ".xls" is taken for the save dialog.
            void Answer(Form form)
            {
                var name = Controls(form).OfType<ComboBox>().FirstOrDefault(box => box.Text.EndsWith(".xls"));
                if (name != null)
                {
                    // The name is set before the click; with saveAs null the dialog is cancelled
                    // rather than accepted.
                    name.Text = saveAs;
                    ((Button)(saveAs == null ? form.CancelButton : form.AcceptButton)).PerformClick();
                    return;
                }
                // Any other form counts as a message box: its text is recorded in the order shown,
                // and the form closes with OK.
                messages.Add(Dialogs.MessageText(form));
                form.DialogResult = DialogResult.OK;
            }
            // Application.Idle fires many times; acted makes the action run once, and waiting for
            // a visible main form lets InitTool finish its start checks first.
            EventHandler start = (sender, e) =>
            {
                if (acted || !controller.MainForm.Visible) return;
                acted = true;
                // The exception is kept instead of thrown so that the forms still close and
                // InitTool returns; it is rethrown after the run.
                try { act(controller); }
                catch (Exception exception) { failure = exception; }
                controller.Progress.Close();
                controller.MainForm.Close();
            };
            // The handler is removed in the finally block, so a later test's Run never fires this
            // test's action.
            Application.Idle += start;
            string output;
            // InitTool runs inside Dialogs.Answer, which answers its dialogs, inside
            // Dialogs.Output, whose captured output Run returns.
            try { output = Dialogs.Output(() => Dialogs.Answer(() => controller.InitTool(new string[0]), Answer)); }
            finally { Application.Idle -= start; }
            if (failure != null) throw new Exception("The action failed", failure);
            return (output, messages);
        }

        /// <summary>
        /// Walks the whole control tree depth first, parents before children, so a combo box is
        /// found however deeply the dialog nests it.
        /// </summary>
        private static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        /// <summary>
        /// The four status boxes in a fixed order (mapped field, found, status, type), which the
        /// tests compare as arrays.
        /// </summary>
        private static string[] States(MainController c) => new[] { c.MainForm.txtCM.Text, c.MainForm.txtFeldgefunden.Text, c.MainForm.txtFeldStatus.Text, c.MainForm.txtFeldTyp.Text };

        /// <summary>
        /// With an active text field mapped as 'contact', every check passes but the type is wrong,
        /// so the conversion is offered with a hint.
        /// </summary>
        [Fact]
        public void StartChecksTheContactFieldAndOffersTheConversion()
        {
            Seed();
            string[] states = null;
            bool offered = false;
            string hint = null;

            Run(c => { states = States(c); offered = c.MainForm.bConvert.Visible; hint = c.MainForm.lHinweis.Text; });

            Assert.Equal(new[] { "Ansprechpartner", "Ja", "Aktiv", "TextField" }, states);
            Assert.True(offered);
            Assert.StartsWith("Ihr gewähltes \"Ansprechpartnerfeld\" ist nicht vom Typ Adresslink.", hint);
        }

        [Fact]
        public void TestButtonShowsTheStateOfEachCheck()
        {
            Seed();
            var seen = new List<string>();
            // Check changes the field in the database, clicks the test button and records the
            // states, whether conversion is offered, and the hint's first sentence.
            void Check(MainController c, string sql)
            {
                TestDatabase.Execute(sql, Field);
                c.MainForm.bTest.PerformClick();
                seen.Add(string.Join("|", States(c)) + "|" + c.MainForm.bConvert.Visible + "|" + c.MainForm.lHinweis.Text.Split('.')[0]);
            }

            Run(c =>
            {
                // The changes add up: type 7 shows as Adresslink so nothing is offered; the next
                // step keeps type 7 and only deactivates; removing the mapping then empties all
                // four boxes.
                Check(c, "UPDATE FLDART SET TYP = 7 WHERE DSN = @p0");
                Check(c, "UPDATE FLDART SET AKTIV = 0 WHERE DSN = @p0");
                Check(c, "DELETE FROM CustomMapping WHERE LINK_DSN = @p0");
            });

            Assert.Equal(new[]
            {
                "Ansprechpartner|Ja|Aktiv|Adresslink|False|Alle Tests sind erfolgreich durchlaufen worden",
                "Ansprechpartner|Ja|Inaktiv|Adresslink|False|Das ausgewählte Ansprechpartnerfeld \"Ansprechpartner\" ist nicht Aktiv",
                "||||False|Im CustomMaping wurde kein korrektes Feld für den Ansprechpartner angegeben",
            }, seen);
        }

        [Fact]
        public void ConvertLoadsTheUsersOfTheFieldWithTheirAddressTexts()
        {
            // The duplicate "Adresslink Meier" entry yields one grid row. "Niemand" matches no
            // user, so its user, DSN and address cells stay empty.
            Seed("Adresslink Meier", "Adresslink Meier", "Niemand");
            List<string> users = null;
            bool startable = false;

            Run(c =>
            {
                c.MainForm.bConvert.PerformClick();
                users = c.Progress.ultraGrid1.Rows.Select(r => string.Join("|", r.Cells.Select(cell => cell.Value))).ToList();
                startable = c.Progress.bStartConvert.Enabled;
            });

            // TrimEnd drops trailing whitespace from the joined cells, and the rows are sorted
            // because the grid's order is not asserted.
            Assert.Equal(new[] { "Adresslink Meier|Adresslink Meier|" + Address.ToString("B").ToUpper() + "|Demo GmbH, Herr Meier, 80331 München", "Niemand|||" }, users.Select(u => u.TrimEnd()).OrderBy(u => u));
            Assert.True(startable);
        }

        [Fact]
        public void StartConvertLinksTheEntriesToTheUsersAddressesAndReportsInAnActivity()
        {
            // Only "Adresslink Meier" has a user with an address; the other two entries should end
            // up in the error grid.
            Seed("Adresslink Meier", "Adresslink Ohne", "Niemand");
            string shownType = null;
            List<string> errors = null;

            var run = Run(c =>
            {
                c.MainForm.bConvert.PerformClick();
                c.Progress.bStartConvert.PerformClick();
                errors = c.Progress.ultraGrid2.Rows.Select(r => (string)r.Cells["AlterBetreuer"].Value).ToList();
                c.Progress.Close();
                shownType = c.MainForm.txtFeldTyp.Text;
            });

            Assert.Equal("Adresslink", shownType);
            // Afterwards only the Meier entry remains under the field, its text replaced by the
            // address caption and linked to the address.
            Assert.Equal(new[] { "Demo GmbH, Herr Meier, 80331 München|" + Address }, Rows("SELECT Eingabe, LINK_DSN FROM OBJDET WHERE FLDART_DSN = @p0", Field));
            Assert.Equal(new[] { "Adresslink Ohne", "Niemand" }, errors.OrderBy(e => e));
            Assert.Contains("Niemand", File.ReadAllText(Path.Combine(Path.GetTempPath(), "FoundErrors.xls")));
            Assert.Empty(run.messages);
            // The new activity's DSN is read from the output line "F_AKT Show: …"; Substring(12)
            // skips that 12-character prefix.
            string shown = run.output.Split('\n').Single(line => line.StartsWith("F_AKT Show: ")).Substring(12).Trim();
            Assert.Equal(new[] { "FoundErrors.xls", "FoundUsers.xls" }, Rows("SELECT strSourceFilename FROM BLOB WHERE uidLINK_DSN = @p0 ORDER BY strSourceFilename", shown));
            // The activity has the mapped note type, and its subject counts the two failed
            // entries.
            Assert.Equal(new[] { NoteType + "|Umwandlung Ansprechpartner Feld: 2 Fehler während der Umwandlung gefunden." }, Rows("SELECT Art_Dsn, Subject FROM AKT WHERE DSN = @p0", shown));
        }

        [Fact]
        public void WithoutANoteMappingTheErrorsAreOfferedForSaving()
        {
            // The target file exists beforehand, so the save dialog asks whether to overwrite it,
            // and that question becomes the second message.
            string saveAs = Path.Combine(TestDatabase.HostRoot, "Fehler.xls");
            File.WriteAllText(saveAs, "alt");
            Func<string, (string output, List<string> messages)> convert = name =>
            {
                Seed("Niemand");
                TestDatabase.Execute("DELETE FROM CustomMapping WHERE Name = 'note'");
                return Run(c => { c.MainForm.bConvert.PerformClick(); c.Progress.bStartConvert.PerformClick(); }, name);
            };

            // First run: the save dialog is cancelled, and the error file is still in the temp
            // folder.
            convert(null);
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "FoundErrors.xls")));
            // Second run: the dialog saves under saveAs, and afterwards the temp copy is gone.
            var run = convert(saveAs);

            Assert.StartsWith("Bei Ihrer Umwandlung sind Fehler aufgetreten.", run.messages[0]);
            // The save dialog asks before it overwrites the earlier file.
            Assert.Contains("Fehler.xls\" already exists", run.messages[1]);
            Assert.Contains("Niemand", File.ReadAllText(saveAs));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "FoundErrors.xls")));
            // No 'note' mapping exists, so no activity is shown.
            Assert.DoesNotContain("F_AKT", run.output);
        }

        private static List<string> Rows(string sql, params object[] values)
        {
            var rows = new List<string>();
            using (var connection = new SqlConnection(TestDatabase.ConnectionString))
            {
                connection.Open();
                var command = new SqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("p" + i, values[i]);
                using (SqlDataReader reader = command.ExecuteReader())
                    while (reader.Read()) rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
            }
            return rows;
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelteRel.ISR.MainModule.Controls;
using BelteRel.ISR.Common.Enums;
using BelteRel.Solution.Classic.Interop.InterfaceBelteRel.controls;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>007's ISR pane on an estate (its prospects) and its manual selection, as the host runs them (ISRPaneTests.Open).</summary>
    public class ISRPaneEstateTests
    {
        /// <summary>An inquiry (priority 0, as the prospects' default filter takes) with its estates; returns (address, inquiry, estate in range).</summary>
        private static (Guid address, Guid inquiry, Guid estate) Prospect(string name)
        {
            var records = ISRPaneTests.InquiryAndEstates(name);
            TestDatabase.Execute("UPDATE ANF SET PRIORITÄT = 0 WHERE DSN = @p0", records.inquiry);
            return records;
        }

        [Fact]
        public void TheHostOpensThePaneOnAnEstateAndFindsItsProspects()
        {
            var (address, _, estate) = Prospect("Berg");
            // A second prospect, so that ticking one differs from ticking all.
            Prospect("Adler");
            TestDatabase.Execute("UPDATE OBJ SET Kennung = 'B-1', Intern = 'Villa' WHERE DSN = @p0", estate);
            string entries = null, caption = null;
            string output = ISRPaneTests.Open(Guid.Empty, Guid.Empty, estate, (control, pane) =>
            {
                Assert.Equal((short)SelectionType.SelectionEstate, control.SelectionKind());
                var left = Assert.IsType<EstateLeftArea>(control.GetArea(ISRAreaControlType.LeftArea));
                caption = left.Controls.Find("lbEstateCaption", true).Single().Text;
                // The estate has no provider: its line stays hidden.
                Assert.False(left.Controls.Find("pncProvider", true).Single().Visible);
                Assert.IsType<EstateClientArea>(control.GetArea(ISRAreaControlType.MainArea));
                pane.ExecuteCommandWithParam("ExecuteSelection;True", "");
                entries = pane.ExecuteCommandWithResult("Get_Lis_Main_Entries_AD_OBJ", "");

                var grid = ISRPaneClientTests.Find<DataGridView>(ISRPaneClientTests.Main(control));
                int anbieten = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Anbieten").Index;
                ISRPaneClientTests.ClickAt(grid, anbieten, 0);
                Assert.Contains("1 ausgewählt", ISRPaneClientTests.Headers(ISRPaneClientTests.Main(control)));
                Assert.Equal(new[] { new Guid(control.GetAdDSN(0)) }, control.Root.Selection.SelektionNodes.Where(n => n.DoOffer).Select(n => n.AddressDSN));
                ISRPaneClientTests.ClickAt(grid, anbieten, -1);
                Assert.Contains(control.GetMaxRows + " ausgewählt", ISRPaneClientTests.Headers(ISRPaneClientTests.Main(control)));
                ISRPaneClientTests.AssertOnlyTheHeaderOfEignungTurnsTheSort(control, "colInvisibleTotalRating");
            });
            Assert.Contains("Caption: Passende Interessenten für Immobilie B-1 finden", output);
            Assert.Equal("B-1 - Villa", caption);
            Assert.Contains("," + address + "," + estate + "|", entries);
        }

        /// <summary>
        /// The search term "%" (no text filter; a term is first made an identifier by the host's cDBUtil, which the
        /// adapter then hands to Marshal.ReleaseComObject, refused under Mono) offers the contacts the user may see
        /// and that are not archived; the two ticked are added to the estate's prospects.
        /// </summary>
        [Fact]
        public void ContactsFoundBySearchAreAddedToAnEstatesProspects()
        {
            var (address, _, estate) = Prospect("Cramer");
            string name = "Z" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var found = new[] { "a", "b" }.Select(n => TestDatabase.Insert("AD", "Name, FARCHIV", name + n, 0)).ToList();
            TestDatabase.Insert("AD", "Name, FARCHIV", name + "c", 1);
            TestDatabase.Insert("AD", "Name, FARCHIV, ACL", name + "d", 0, "U" + Guid.NewGuid().ToString("B"));
            string[] offered = null;
            string entries = null;
            ISRPaneTests.Open(Guid.Empty, Guid.Empty, estate, (control, pane) =>
            {
                pane.ExecuteCommandWithParam("ExecuteSelection;True", "");
                AddBySearch(pane, "ISR_ADD_CONTACT_BY_SEARCH", "%", dialog =>
                {
                    if (dialog.Controls.OfType<CheckedListBox>().SingleOrDefault() is CheckedListBox list)
                    {
                        offered = list.Items.Cast<string>().Where(item => item.StartsWith(name)).ToArray();
                        for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, offered.Contains(list.Items[i]));
                    }
                    dialog.Controls.OfType<Button>().First(b => b.Text == "OK" || b.Text == "Hinzufügen").PerformClick();
                });
                entries = pane.ExecuteCommandWithResult("Get_Lis_Main_Entries_AD_OBJ", "");
            });
            Assert.Equal(new[] { name + "a", name + "b" }, offered);
            foreach (var dsn in found.Prepend(address))
                Assert.Contains("," + dsn + "," + estate + "|", entries);
        }

        /// <summary>The estates of the host's estate list replace the inquiry's hits when the user answers "Ersetzen".</summary>
        [Fact]
        public void EstatesOfTheHostsListReplaceAnInquirysHits()
        {
            var (address, inquiry, estate) = ISRPaneTests.InquiryAndEstates("Dietz");
            var listed = new[] { 1, 2 }.Select(_ => TestDatabase.Insert("OBJ", "PRIORITÄT, EART, AKTIV, FARCHIV", 0, 1, 1, 0)).ToList();
            File.AppendAllText(Path.Combine(TestDatabase.HostRoot, "BelteRelHost.ini"), "[F_OBJ]\r\n" + string.Concat(listed.Select((dsn, i) => "Row" + (i + 1) + "=" + dsn.ToString("B") + ";x\r\n")));
            string entries = null;
            ISRPaneTests.Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                pane.ExecuteCommandWithParam("ExecuteSelection;True", "");
                Dialogs.Answer(() => pane.ExecuteCommandWithParam("ISR_ADD_ESTATE_BY_LIST", ""),
                    dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == "Ersetzen").PerformClick());
                entries = pane.ExecuteCommandWithResult("Get_Lis_Main_Entries_AD_OBJ", "");
            });
            Assert.Equal(listed.Select(dsn => "," + address + "," + dsn), entries.TrimEnd('|').Split('|').Select(entry => entry.Substring(entry.IndexOf(','))));
        }

        /// <summary>
        /// Sends the command, types the term into the search dialog and clicks OK (the dialog presets Cancel, which
        /// Dialogs.Answer takes for answered; a second turn cancels it), then answers the dialogs that follow.
        /// </summary>
        private static void AddBySearch(BelteRelHost.PaneControl pane, string command, string term, Action<Form> answer)
        {
            bool typed = false;
            Thread thread = Thread.CurrentThread;
            EventHandler search = (s, e) =>
            {
                if (Thread.CurrentThread == thread && Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.GetType().Name == "ISRManualSelectionSearchTermInputString") is Form form)
                {
                    if (typed) { form.DialogResult = DialogResult.Cancel; return; }
                    typed = true;
                    form.Controls.OfType<TextBox>().Single().Text = term;
                    form.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                }
            };
            Application.Idle += search;
            try { Dialogs.Answer(() => pane.ExecuteCommandWithParam(command, ""), answer); }
            finally { Application.Idle -= search; }
        }
    }
}

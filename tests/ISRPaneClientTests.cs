/*
 * Each test seeds records through TestDatabase and InquiryAndEstates, then opens the ISR pane
 * through ISRPaneTests.Open, which hands the callback the main control and the host pane. Inside
 * the callback the tests act two ways: through host commands on the pane, and through grid, mosaic
 * and map controls whose protected handlers Raise invokes. They check the results against the
 * control's row API (GetMaxRows, GetObjDSN, GetAdDSN …), the header texts and
 * Root.Selection.SelektionNodes. Find, Main, Headers and ClickAt are internal so that
 * ISRPaneEstateTests can drive its own grid with them. AssertOnlyTheHeaderOfEignungTurnsTheSort is
 * internal for the same reason.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelteRel.Common.ComponentModel;
using BelteRel.DataObjects.Enum;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.Controls;
using BelteRel.ISR.MainModule.Controls.Tooltip;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using BelteRel.ISR.MainModule.Selection;
using BelteRel.Proxy.Shared;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Interop.InterfaceBelteRel.controls;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using WebStandIn;
using Xunit;
using static BelteRel.Tests.ISRPaneTests;

namespace BelteRel.Tests
{
    /// <summary>
    /// The client side of 007's ISR pane as the host and examples/ISRMainModuleExample run it (ISRPaneTests.Open): finding
    /// and showing the estates, the views, marking offers with the host's row API, the host's list commands, 015's /SEL
    /// on the pane, the hover analysis and the jump to a record.
    /// </summary>
    public class ISRPaneClientTests
    {
        /// <summary>
        /// First takes the first match in the order All yields the area's controls, and it throws
        /// when the area holds none of that type.
        /// </summary>
        internal static T Find<T>(object area) => All((Control)area).OfType<T>().First();
        /// <summary>
        /// The main area is swapped by the view commands, so tests call this again after each swap
        /// instead of keeping an older result.
        /// </summary>
        internal static Control Main(ISRMainControl control) => (Control)control.GetArea(ISRAreaControlType.MainArea);
        /// <summary>
        /// Takes the first child's text of each header in order; the tests read index 0 as the
        /// "ausgewählt" count and index 1 as the "Immobilien gefunden" count.
        /// </summary>
        internal static string[] Headers(Control area) => All(area).OfType<HeaderInfoTextControl>().Select(h => h.Controls[0].Text).ToArray();

        /// <summary>The table's cell of the estate's row in the column with this caption: (grid, column, row).</summary>
        private static (DataGridView grid, int column, int row) Cell(ISRMainControl control, Guid estate, string caption)
        {
            // Cell looks the row up by the control's row API and uses that same index as the
            // grid's row, so the two are taken to share row order.
            var grid = Find<DataGridView>(Main(control));
            // Single throws when the estate has no row or more than one, which fails the calling
            // test at once.
            int row = Enumerable.Range(0, control.GetMaxRows).Single(r => new Guid(control.GetObjDSN(r)) == estate);
            return (grid, grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == caption).Index, row);
        }

        /// <summary>Clicks the grid with the mouse on the cell (row -1: the column header): a cell becomes the current one and takes the click, then the grid's Click follows.</summary>
        internal static void ClickAt(DataGridView grid, int column, int row)
        {
            // Row -1 skips choosing a current cell and the content click, because a header has
            // neither.
            if (row >= 0)
            {
                // The cell becomes current before the content click is raised, so handlers that
                // read CurrentCell see the clicked cell.
                grid.CurrentCell = grid[column, row];
                Raise(grid, "OnCellContentClick", new DataGridViewCellEventArgs(column, row));
            }
            // For row -1, GetCellDisplayRectangle returns the column header's rectangle.
            Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            // OnClick receives no coordinates, so the cursor is moved to the cell's centre; a
            // Click handler can only locate the click through Cursor.Position.
            Cursor.Position = grid.PointToScreen(new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            Raise(grid, "OnClick", EventArgs.Empty);
        }

        /// <summary>A click on a rating cell leaves the sort by rating (descending) as it is; one on the header turns it.</summary>
        internal static void AssertOnlyTheHeaderOfEignungTurnsTheSort(ISRMainControl control, string ratingColumn)
        {
            var grid = Find<DataGridView>(Main(control));
            // The visible "Eignung" column is clicked, but the sort is read from the hidden rating
            // GridColumn, a private field that Field fetches by name.
            int eignung = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Eignung").Index;
            var rating = ISRPaneInquiryTests.Field<GridColumn>(Main(control), ratingColumn);
            // A body cell in row 0 must leave the descending sort alone; only the header click at
            // row -1 turns it to ascending.
            ClickAt(grid, eignung, 0);
            Assert.Equal(ColumnSortOrder.Descending, rating.SortOrder);
            ClickAt(grid, eignung, -1);
            Assert.Equal(ColumnSortOrder.Ascending, rating.SortOrder);
        }

        /// <summary>
        /// Opens on an address alone: both the inquiry and estate arguments are Guid.Empty, so the
        /// pane makes an unstored inquiry for that address.
        /// </summary>
        [Fact]
        public void AnAddressAloneGetsANewInquiryWhoseEstatesTheFindButtonShows()
        {
            var (address, _, estate) = InquiryAndEstates("Brandt");
            // The price field type comes from the first of the estate's OBJDET rows, so the
            // criterion set below lies on a field that estate carries.
            Guid price = (Guid)TestDatabase.Rows("SELECT FLDART_DSN FROM OBJDET WHERE OBJ_DSN = @p0", estate)[0][0];
            Open(address, Guid.Empty, Guid.Empty, (control, pane) =>
            {
                Assert.Equal((short)SelectionType.SelectionContactWithoutInq, control.SelectionKind());
                var inquiry = control.Root.DataSet.Inquiries.GetDataNode(control.Root.CurrentInquiryDsn);
                Assert.Equal((address, false), (inquiry.AddressDSN, inquiry.IsStored));
                // Sets the range both as numbers and as input text, 200000 to 300000, with "BIS"
                // joining the text form.
                var det = FFRegistry.Get<IDSInquiryTools>().GetDet(inquiry, control.Root.DataSet.FieldTypes.GetDataNode(price), true);
                (det.FromNumber, det.ToNumber, det.FromInput, det.ToInput, det.Input) = (200000, 300000, "200000", "300000", "200000 BIS 300000");
                inquiry.TradeType = TradeType.Rent;

                // The execute button runs the selection; afterwards the estate must appear with
                // the address, and the grid must hold one row per hit.
                All(control).OfType<SimpleButton>().Single(b => b.Name == "btExecute").PerformClick();

                Assert.Contains(control.Root.Selection.SelektionNodes, n => n.EstateDSN == estate && n.AddressDSN == address);
                Assert.Equal(control.GetMaxRows, Find<DataGridView>(Main(control)).RowCount);
            });
        }

        [Fact]
        public void TheViewCommandsAndTheHostsViewSetterSwapTheMainAreaAndReuseACachedOne()
        {
            var (address, inquiry, _) = InquiryAndEstates("Conrad");
            Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                // Kept so the final assertion can check that switching back to the list reuses
                // this very instance.
                var table = Main(control);
                pane.ExecuteCommandWithParam("ISR_VIEW_MOSAIC", "");
                Assert.IsType<InquiryClientMosaicArea>(Main(control));
                pane.ExecuteCommandWithParam("ISR_VIEW_DETAILS", "");
                Assert.IsType<InquiryClientDetailArea>(Main(control));
                Assert.Equal(control.GetMaxRows + " Immobilien gefunden", Headers(Main(control))[1]);

                // Setting the view through the host's property, not a command, must also swap the
                // area and report the view through SelectionApiList.
                control.CurrentViewKind = (int)CurrentView.List;

                Assert.Same(table, Main(control));
                Assert.Equal((int)CurrentView.List, control.SelectionApiList.CurrentView);
            });
        }

        [Fact]
        public void TheMapMarksEachEstateWithCoordinatesAndTakesTheProxyOfTheSettings()
        {
            var (address, inquiry, estate) = InquiryAndEstates("Dorn");
            // Only this estate gets coordinates, so it should be the only hit with a marker.
            TestDatabase.Execute("UPDATE OBJ SET Latitude = 50.9, Longitude = 6.9 WHERE DSN = @p0", estate);
            var settings = new ProxyRepository(TestDatabase.ConnectionString);
            using (var proxy = new LocalWeb(0))
                try
                {
                    // The proxy settings are stored in the database and point a manual proxy at
                    // the local server's port; the finally block resets them to System so later
                    // tests don't inherit them.
                    settings.SetSettings(new ProxySettings { ProxyMode = ProxyMode.Manual, ProxyAddress = "127.0.0.1", ProxyPort = proxy.Port });
                    Open(address, inquiry, Guid.Empty, (control, pane) =>
                    {
                        pane.ExecuteCommandWithParam("ISR_VIEW_MAP", "");

                        // Each marker's Tag carries its selection node; intersecting with the
                        // pane's hits shows that, among the hits, exactly this estate is marked.
                        var markers = Find<GMapControl>(Main(control)).Overlays.SelectMany(o => o.Markers).Select(m => ((ISRSelectionNode)m.Tag).EstateDSN);
                        Assert.Equal(new[] { estate }, markers.Intersect(control.Root.Selection.SelektionNodes.Select(n => n.EstateDSN)));
                        Assert.NotNull(GMapProvider.WebProxy);
                    });
                    // Checked after the pane has closed: the last request the local server logged
                    // came through it as a proxy.
                    Assert.Equal("proxy GET http://www.belterel.example/", proxy.Requests.Last());
                }
                finally { settings.SetSettings(new ProxySettings { ProxyMode = ProxyMode.System }); }
        }

        [Fact]
        public void HitsMarkedForOffersCountInTheHeaderAndReachTheHostThroughTheRowApiAndSelectionApiList()
        {
            var (address, inquiry, estate) = InquiryAndEstates("Ernst");
            // A third hit, so that ticking all differs from ticking two.
            TestDatabase.Insert("OBJ", "PRIORITÄT, EART, AKTIV, FARCHIV", 0, 1, 1, 0);
            Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                pane.ExecuteCommandWithParam("ISR_VIEW_MOSAIC", "");
                // Ticks the estate in the mosaic view first, so the list must show that tick
                // alongside the one made there.
                Find<CheckEdit>(All(Main(control)).OfType<MosaicViewItemControl>().Single(m => m.DataSource.EstateDSN == estate)).Checked = true;
                control.CurrentViewKind = (int)CurrentView.List;
                var (grid, anbieten, row) = Cell(control, estate, "Anbieten");
                // The click on the cell reaches the grid's Click too, which toggles all only on the column header.
                ClickAt(grid, anbieten, row == 0 ? 1 : 0);

                Assert.Equal(new[] { "2 ausgewählt", control.GetMaxRows + " Immobilien gefunden" }, Headers(Main(control)));
                // With hits marked, the host's pre-command hook returns false for sending offers.
                Assert.False(control.BeforeExecuteCommand("ISR", "ISR_OFFER_SEND"));
                Assert.Equal((address, inquiry, inquiry, "Kurzexposé"), (new Guid(control.GetAdDSN(row)), new Guid(control.GetAnfDSN(row)), new Guid(control.GetMainDSN(row)), control.GetDocumentType(row)));
                Assert.Equal(control.Root.Selection.SelektionNodes.Single(n => n.EstateDSN == estate).TotalRating, control.GetRating(row));
                // InitDeveloper prepares Core.oFF, whose pane list is the host's view of the same
                // selection.
                Core.InitDeveloper();
                var list = Core.oFF.Panes("F_ISR").FFSelectionApiList;
                Assert.Equal((control.GetMaxRows, SelectionType.SelectionInquiry, inquiry, false), (list.Count, list.SelectionType, list.CurrentInquiryDsn, list.BookActOnShortOffer));
                Assert.True(list.ContainsByEstateDSN(estate));
                // The header click marks every row, so the count then equals GetMaxRows.
                ClickAt(grid, anbieten, -1);
                Assert.Equal(control.GetMaxRows + " ausgewählt", Headers(Main(control))[0]);
                AssertOnlyTheHeaderOfEignungTurnsTheSort(control, "colInqInvisibleTotalRating");
            });
        }

        [Fact]
        public void TheHostListsTheEntriesAndDeletesOneFromTheSelectionAndItsTable()
        {
            var (address, inquiry, estate) = InquiryAndEstates("Fuchs");
            Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                int rows = control.GetMaxRows;
                // Each entry ends with ",address,estate" and the entries are joined by "|"; Single
                // fails unless exactly one entry pairs this address and estate.
                string entry = pane.ExecuteCommandWithResult("Get_Lis_Main_Entries_AD_OBJ", "").Split('|').Single(e => e.EndsWith("," + address + "," + estate));

                // The first comma-separated field of the entry is the key that the delete command
                // takes.
                pane.ExecuteCommandWithParam("Del_Lis_Main_Entry", entry.Split(',')[0]);

                Assert.DoesNotContain(entry, pane.ExecuteCommandWithResult("Get_Lis_Main_Entries_AD_OBJ", ""));
                // Both the row API and the grid must shrink by one, and the header count must
                // follow.
                Assert.Equal((rows - 1, rows - 1), (control.GetMaxRows, Find<DataGridView>(Main(control)).RowCount));
                Assert.Equal(rows - 1 + " Immobilien gefunden", Headers(Main(control))[1]);
            });
        }

        [Fact]
        public void SelRemovesTheMlsDoublesFromThePanesSelection()
        {
            var (address, inquiry, estate) = InquiryAndEstates("Gerber");
            // Gives the contact an email and registers the estate as an MLS object, so that /SEL
            // finds it as a double.
            TestDatabase.Execute("UPDATE AD SET Email = 'anna.abel@example.com' WHERE DSN = @p0", address);
            TestDatabase.Execute("INSERT INTO MlsObject (estateDsn, mlsDsn) VALUES (@p0, @p1)", estate, new Guid("5b1f0c2e-7a41-4d6b-9c3e-1f2a3b4c5d61"));
            Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                // /SEL works on the shown pane, so the host pane is shown before it runs.
                new BelteRelHost.Application().Panes("F_ISR").Show();
                int rows = control.GetMaxRows;

                var run = MlsDoppelnachweisTests.Run("/SEL");

                // The message names how many entries were removed, and the row count drops by
                // exactly that one.
                Assert.Equal("Es wurden 1 Einträge aus dem Selektionsergebnis entfernt.", run.messages.Last());
                Assert.Equal(rows - 1, control.GetMaxRows);
                Assert.DoesNotContain(control.Root.Selection.SelektionNodes, n => n.EstateDSN == estate);
            });
        }

        [Fact]
        public void HoveringTheRatingShowsItsAnalysisAndADoubleClickOnTheEstateOpensIt()
        {
            var (address, inquiry, estate) = InquiryAndEstates("Haas");
            string output = Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                var (grid, column, row) = Cell(control, estate, "Eignung");
                Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
                // The pointer itself stands there too, so that its own moves don't leave the cell.
                Cursor.Position = grid.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
                SelectionAnalysis analysis = null;
                // The analysis appears after a delay, so the test polls up to 30 times with 100 ms
                // pauses, about three seconds in total; DoEvents lets timers and painting run in
                // between.
                for (int i = 0; i < 30 && analysis?.Visible != true; i++)
                {
                    Raise(grid, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, cell.X + 5, cell.Y + 5, 0));
                    Thread.Sleep(100);
                    Application.DoEvents();
                    analysis = All(control).OfType<SelectionAnalysis>().SingleOrDefault();
                }
                // If the analysis never appeared, analysis is still null here and the test fails
                // with an exception.
                Assert.True(analysis.Visible);
                // The first label reads "Bewertung: " followed by the row's rating and the node's
                // rating description in parentheses.
                Assert.Equal("Bewertung: " + control.GetRating(row) + " (" + control.Root.Selection.SelektionNodes.Single(n => n.EstateDSN == estate).RatingDescription + ")", All(analysis).OfType<LabelControl>().First().Text);
                // The first non-empty text in the analysis table's first row must be the price
                // criterion set by InquiryAndEstates.
                Assert.Equal("Kaufpreis", All(analysis).OfType<DataGridView>().Single().Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue).OfType<string>().First(s => s != ""));

                int objekt = grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Objekt").Index;
                // The cursor is set five pixels inside the "Objekt" cell because OnDoubleClick
                // carries no position either.
                Cursor.Position = grid.PointToScreen(Point.Add(grid.GetCellDisplayRectangle(objekt, row, false).Location, new Size(5, 5)));
                Raise(grid, "OnDoubleClick", EventArgs.Empty);
            });
            // Open returns the host's output; the jump to the estate appears there with its Guid
            // in braces and upper case.
            Assert.Contains("F_OBJ FindDsn: " + estate.ToString("B").ToUpper(), output);
        }
    }
}

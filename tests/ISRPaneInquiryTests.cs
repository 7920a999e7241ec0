/*
 * The tests open the pane on an inquiry and reach the private controls of its left area through
 * Field. They raise protected handlers with Raise and invoke non-public DevExpress members through
 * reflection, as a user's clicks would. Each test then checks the in-memory inquiry details
 * (SelectionInquiry.Childs()), the host's entry list or the ANF and ANFDET rows. The static
 * constructor makes sure the three field types these tests name exist before any test runs. Field
 * is internal because ISRPaneClientTests reads its hidden rating columns with it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.ComponentModel.Controls.Base;
using BelteRel.ISR.MainModule.ComponentModel.Interfaces;
using BelteRel.DataObjects.Enum;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using Xunit;

using static BelteRel.Tests.ISRPaneTests;
using static BelteRel.Tests.ISRMainModuleUiTests;

namespace BelteRel.Tests
{
    /// <summary>
    /// The inquiry panel (InquiryLeftArea) of 007's ISR pane opened on an inquiry as the host does (ISRPaneTests.Open):
    /// its criteria, estate types, places and post codes, the options dialog and the host's save commands.
    /// </summary>
    public class ISRPaneInquiryTests
    {
        /// <summary>The post code field type the settings name when no mapping overrides it.</summary>
        private static readonly Guid PostCode = new Guid("10009967-3606-9922-0028-00001B3B30F6");

        /// <summary>The estate type field type the settings name when no preference or mapping overrides it.</summary>
        private static readonly Guid EstateType = new Guid("A829CAD6-44FF-43C5-9C08-4118E49F4D73");

        /// <summary>The geo field type the settings name when no mapping overrides it.</summary>
        private static readonly Guid Geo = new Guid("D50BD7A2-716B-481B-A3C1-A5D51D30E9A1");

        /// <summary>
        /// Runs once, before the first test of this class; the NOT EXISTS guard keeps repeated runs
        /// against the same database from inserting duplicate FLDART rows.
        /// </summary>
        static ISRPaneInquiryTests()
        {
            foreach (var (dsn, type) in new[] { (Geo, 0), (EstateType, 0), (PostCode, 6) })
                TestDatabase.Execute("INSERT INTO FLDART (DSN, TYP, AKTIV, SELEKTION, SELEKTIONSRELEVANT) SELECT @p0, @p1, 1, 1, 1 WHERE NOT EXISTS (SELECT * FROM FLDART WHERE DSN = @p0)", dsn, type);
        }

        /// <summary>
        /// GetField with NonPublic does not return private fields declared on a base class, so the
        /// loop climbs BaseType until it finds a type that declares the name.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            // If no type in the chain has the field, the climb passes object to a null type, and
            // the next GetField call throws; a field of another type makes the cast throw.
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null) type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The host's list ends each entry with "|", so empty pieces are dropped; an empty list
        /// gives an empty array.
        /// </summary>
        private static string[] Entries(BelteRelHost.PaneControl pane) => pane.ExecuteCommandWithResult("Get_Lis_Main_Entries_AD_OBJ", "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

        [Fact]
        public void ThePriceSliderAndItsWeightingChangeTheCriterionOfTheStoredInquiryAndTheSelectionRunsAgain()
        {
            var (address, inquiry, estate) = ISRPaneTests.InquiryAndEstates("Schieber");
            ISRPaneTests.Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                var left = control.GetArea(ISRAreaControlType.LeftArea);
                // The inquiry from InquiryAndEstates has one range criterion, the price, so its
                // left area shows exactly one range control.
                var quickSel = Field<XtraScrollableControl>(left, "sccQuickSelControls").Controls.OfType<QuickSelTrackRangeControl>().Single();
                var det = ((IQuickSelControl)quickSel).InquiryDet;
                Assert.Equal("Kaufpreis in " + control.Root.Settings.Currency, Field<LabelControl>(quickSel, "lbTitle").Text);
                var weighting = Field<WeightingControl>(quickSel, "_dropDownControl");
                var loading = Field<TrackBarControl>(weighting, "tbcLoading");
                // Setting the weighting's track bar writes straight through to the criterion's
                // Quantifier, with no confirmation step.
                loading.EditValue = (int)ISRWeightType.Ja;
                Assert.Equal((int)ISRWeightType.Ja, det.Quantifier);

                // The upper thumb dragged to the end: no upper limit.
                var slider = Field<FFRangeTrackBarControl>(quickSel, "rtbValue");
                // Keeps the lower thumb and moves the upper one to Properties.Maximum, the end of
                // the track.
                slider.EditValue = new TrackBarRange(((TrackBarRange)slider.EditValue).Minimum, slider.Properties.Maximum);
                // The value is committed to the criterion only on mouse-up; after it, the upper
                // limit becomes 1E+100, meaning no limit, while 200000 stays the lower limit.
                Raise(slider, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal((200000d, 1E+100), (det.FromNumber, det.ToNumber));
                // Once the criterion changes, the execute button reads "Aktualisieren", and the
                // entries are re-selected, still with the estate.
                Assert.Equal("Aktualisieren", Field<SimpleButton>(left, "btExecute").Text);
                Assert.Contains(Entries(pane), entry => entry.EndsWith("," + estate));

                // The right third of the weighting image: must, neutral; the left third: must not.
                loading.EditValue = 3;
                // An x of 10000 lies past any realistic panel width and so always lands in the
                // right third.
                Raise(Field<PanelControl>(weighting, "pncOptionalMust"), "OnClick", new MouseEventArgs(MouseButtons.Left, 1, 10000, 0, 0));
                Assert.Equal(((int)ISRWeightType.Normal, (int)ISRWeightType.Normal, true), ((int)loading.EditValue, det.Quantifier, det.IsMustField));
                Raise(Field<PanelControl>(weighting, "pncOptionalMust"), "OnClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(((int)ISRWeightType.Never, true), (det.Quantifier, det.IsMustField));
            });
        }

        [Fact]
        public void AnEstateTypeFromTheDropDownAndTheExtendedViewBecomeTheInquirysEstateTypes()
        {
            var (address, inquiry, _) = ISRPaneTests.InquiryAndEstates("Objektart");
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // Option captions and keys carry the run's tag, so each run gets its own options, and
            // the assist's filter on "H" plus the tag picks only them.
            Guid option(string caption, string key) => TestDatabase.Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG, WERT", EstateType, caption + tag, key);
            var house = option("Haus", "H" + tag + "+");
            // The key of the terraced house extends the house key, and the extended view shows it
            // as the first child under Haus.
            var terraced = option("Reihenhaus", "H" + tag + "+R+");
            option("Villa", "H" + tag + "+V+");
            var assist = Assist(tag);
            ISRPaneTests.Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                var left = control.GetArea(ISRAreaControlType.LeftArea);
                void click(string caption) => ClickEstateType(left, caption);
                // The menu item's caption is the option's caption followed by " Miete"; choosing
                // it sets renting, the assist, and the house as the inquiry's estate type.
                click("Haus" + tag + " Miete");
                var dsInquiry = control.Root.SelectionInquiry;
                Assert.Equal((TradeType.Rent, assist), (dsInquiry.TradeType, dsInquiry.PropertyAssistDSN));
                Assert.Equal(house, dsInquiry.Childs().Single(d => d.FieldTypeDSN == EstateType).FieldTypeOptionDSN);
                Assert.Equal("Aktualisieren", Field<SimpleButton>(left, "btExecute").Text);

                Dialogs.Answer(() => click("Erweiterte Ansicht"), form =>
                {
                    var tree = Field<ISRTreeList>(form, "treeFieldTypeOptions");
                    if (tree.Nodes.Count == 0) return;
                    // Reihenhaus instead of Haus, for sale.
                    Field<RadioGroup>(form, "radioGroupVendingType").SelectedIndex = 0;
                    // ToggleCheck is the tree's private check toggle, invoked here so the change
                    // runs through the tree's own check handling.
                    typeof(TreeList).GetMethod("ToggleCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { tree.Nodes.FirstNode.Nodes.FirstNode });
                    Field<SimpleButton>(form, "btOk").PerformClick();
                });
                Assert.Equal(TradeType.Purchase, dsInquiry.TradeType);
                Assert.Equal(terraced, dsInquiry.Childs().Single(d => d.FieldTypeDSN == EstateType).FieldTypeOptionDSN);
            });
        }

        [Fact]
        public void TheExtendedViewStoresTheEstateTypesOfEveryTopLevelRowAsTicked()
        {
            var (address, inquiry, _) = ISRPaneTests.InquiryAndEstates("Oberstufe");
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var house = TestDatabase.Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG, WERT", EstateType, "Haus" + tag, "H" + tag + "+");
            TestDatabase.Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG, WERT", EstateType, "Bungalow" + tag, "H" + tag + "B");
            Assist(tag);
            ISRPaneTests.Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                var left = control.GetArea(ISRAreaControlType.LeftArea);
                // The drop-down takes both top-level types; in the extended view only the first is ticked.
                ClickEstateType(left, "Haus" + tag + " Miete");
                Dialogs.Answer(() => ClickEstateType(left, "Erweiterte Ansicht"), form =>
                {
                    var tree = Field<ISRTreeList>(form, "treeFieldTypeOptions");
                    if (tree.Nodes.Count == 0) return;
                    // Toggles the first top-level row and confirms; the stored option must then be
                    // that row's house alone.
                    typeof(TreeList).GetMethod("ToggleCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { tree.Nodes.FirstNode });
                    Field<SimpleButton>(form, "btOk").PerformClick();
                });
                Assert.Equal(house, control.Root.SelectionInquiry.Childs().Single(d => d.FieldTypeDSN == EstateType).FieldTypeOptionDSN);
            });
        }

        /// <summary>An input help for renting, the most wanted, whose estate types are the options with a key from H and the tag on.</summary>
        private static Guid Assist(string tag)
        {
            // Inserts the assist as active and for prospects; the trade type value inserted here
            // is the one that makes this assist a renting assist.
            var assist = TestDatabase.Insert("EMSK", "NAME, EART, AKTIV, INTERESSENT", "Haus" + tag, 2, true, true);
            // The detail's SQL filter restricts the assist's estate types to options whose WERT
            // starts with H and the tag.
            TestDatabase.Insert("EMSKDet", "EMSK_DSN, FLDART_DSN, FLDARTOP_FILTER", assist, EstateType, "FLDARTOP.WERT LIKE 'H" + tag + "%'");
            // A preference row named with the tag holds the assist's DSN as its value.
            TestDatabase.Insert("PREFERENCE", "NAME, Value", "MostWantedPropertyAssistAnf" + tag, assist.ToString());
            return assist;
        }

        /// <summary>Clicks the item of the left area's estate type menu that has this caption.</summary>
        private static void ClickEstateType(object left, string caption)
        {
            // Reads the popup menu's private link list, then each link's non-public Item property,
            // because BarItemLink doesn't expose its item publicly.
            var items = Field<System.Collections.Generic.List<BarItemLink>>(Field<PopupMenu>(left, "pmenEstateTypes"), "_links")
                .Select(link => (BarItem)typeof(BarItemLink).GetProperty("Item", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(link));
            // OnItemClick is invoked on the single item with the caption; Single throws if the
            // menu has no such item or several.
            typeof(BarItem).GetMethod("OnItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(items.Single(i => i.Caption == caption), null);
        }

        [Fact]
        public void APlaceChosenInTheGeoDialogAndAPostCodeRangeTypedWithEnterBecomeTheInquirysPositions()
        {
            var (address, inquiry, estate) = ISRPaneTests.InquiryAndEstates("Ort");
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var place = TestDatabase.Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG, WERT", Geo, "Ort" + tag, "O" + tag + "+");
            // A second estate gets a Geo detail on the new place with weighting 5, so a search for
            // that place should rate it above the first estate.
            var there = TestDatabase.Insert("OBJ", "PRIORITÄT, EART, AKTIV, FARCHIV", 0, 1, 1, 0);
            TestDatabase.Insert("OBJDET", "OBJ_DSN, FLDART_DSN, FLDARTOP_DSN, EINGABE, GEWICHTUNG", there, Geo, place, "Ort" + tag, 5);
            ISRPaneTests.Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                var left = control.GetArea(ISRAreaControlType.LeftArea);
                var text = Field<TextEdit>(left, "txtGeoPostCode");
                var positions = Field<PanelControl>(left, "pncSelectedGeoGF");
                // The field takes focus first, as it would when a user types into it.
                text.Focus();
                // A letter opens the place dialog filtered by it; "O" also hits the tree's root "Geolagen".
                Dialogs.Answer(() => text.Text = "O", form =>
                {
                    var tree = form.Controls[0].Controls.OfType<ISRTreeList>().Single();
                    // Nodes flattens the tree; each node's caption is read from its data record
                    // through TypeDescriptor, since the records' type isn't known here.
                    var node = Nodes(tree.Nodes).FirstOrDefault(n => TypeDescriptor.GetProperties(tree.GetDataRecordByNode(n))["Caption"].GetValue(tree.GetDataRecordByNode(n)).Equals("Ort" + tag));
                    var ok = form.Controls[1].Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK);
                    // The filter runs on a worker thread.
                    if (node == null || !ok.Enabled) return;
                    // Checks the place and confirms with OK, which closes the dialog with
                    // DialogResult.OK.
                    typeof(TreeList).GetMethod("ToggleCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { node });
                    ok.PerformClick();
                });
                // Processes the messages left after the dialog closed, so the place's position
                // control is in the panel before the checks.
                Application.DoEvents();
                var geo = Assert.IsType<GeoPositionControl>(positions.Controls.Cast<Control>().Single());
                Assert.Equal(place, control.Root.SelectionInquiry.Childs().Single(d => d.FieldTypeDSN == Geo).FieldTypeOptionDSN);
                pane.ExecuteCommandWithParam("ExecuteSelection;True", "");
                // The chosen place is searched: the estate there rates above the one elsewhere.
                var rating = control.Root.Selection.SelektionNodes.ToDictionary(n => n.EstateDSN, n => n.TotalRating);
                Assert.True(rating[there] > rating[estate]);
                // The override save writes the place into ANFDET, and the query checks there is
                // exactly one Geo row for the inquiry.
                pane.ExecuteCommandWithParam("ISR_INQUIRY_SAVE_OVERRIDE", "");
                Assert.Equal(place, Assert.Single(TestDatabase.Rows("SELECT FLDARTOP_DSN FROM ANFDET WHERE ANF_DSN = @p0 AND FLDART_DSN = @p1", inquiry, Geo))[0]);

                // Removing the position drops the Geo detail from the inquiry.
                Raise(Field<PanelControl>(geo, "pncRemove"), "OnClick", EventArgs.Empty);
                Assert.DoesNotContain(control.Root.SelectionInquiry.Childs(), d => d.FieldTypeDSN == Geo);
                // Digits and a dash make the input a post code range, not a place search, so no
                // dialog opens.
                text.Text = "80000 - 81999";
                // Enter commits the range: the inquiry gains a post code detail from 80000 to
                // 81999, and a zip position replaces the geo one.
                Raise(text, "OnKeyPress", new KeyPressEventArgs('\r'));
                var det = control.Root.SelectionInquiry.Childs().Single(d => d.FieldTypeDSN == PostCode);
                Assert.Equal((80000d, 81999d), (det.FromNumber, det.ToNumber));
                Assert.IsType<ZipPositionControl>(positions.Controls.Cast<Control>().Single());
            });
        }

        [Fact]
        public void TheOptionsDialogSetsTheThresholdsAndTheSelectionRunsAgain()
        {
            var (address, inquiry, estate) = ISRPaneTests.InquiryAndEstates("Optionen");
            ISRPaneTests.Open(address, inquiry, Guid.Empty, (control, pane) =>
            {
                pane.ExecuteCommandWithParam("ExecuteSelection;True", "");
                // Counts the entries before the threshold changes, so the later check can show the
                // list shrank.
                int before = Entries(pane).Length;
                Dialogs.Answer(() => pane.ExecuteCommandWithParam("ISR_OPTIONS", ""), form =>
                {
                    // The typed 100 is stored as Settings.InListFrom once OK is clicked.
                    Field<TextEdit>(form, "txtInListFrom").Text = "100";
                    Field<SimpleButton>(form, "btOk").PerformClick();
                });
                Assert.Equal(100, control.Root.Settings.InListFrom);
                // The estate above the price range is rated below 100 and leaves the list.
                Assert.Contains(Entries(pane), entry => entry.EndsWith("," + estate));
                Assert.True(Entries(pane).Length < before);
                // Every remaining row has a rating of 100 or more.
                Assert.All(Enumerable.Range(0, control.GetMaxRows), row => Assert.True(control.GetRating(row) >= 100));
            });
        }

        [Fact]
        public void AnOfferForAnInquiryWithoutContactIsHeldAndTheInquirySavedWithANewContactThenAsANewInquiry()
        {
            var (_, inquiry, _) = ISRPaneTests.InquiryAndEstates("Ohne");
            // Removes the inquiry's contact so that the pane opens on an inquiry with no address.
            TestDatabase.Execute("UPDATE ANF SET AD_DSN = NULL WHERE DSN = @p0", inquiry);
            string box = null;
            Guid copy = Guid.Empty;
            string output = ISRPaneTests.Open(Guid.Empty, inquiry, Guid.Empty, (control, pane) =>
            {
                // Sending an offer shows a message box; its text is captured before it is closed,
                // and Dialogs.Answer reports that a dialog was answered.
                Assert.True(Dialogs.Answer(() => control.BeforeExecuteCommand("ISR", "ISR_OFFER_SEND"), form => { box = Dialogs.MessageText(form); form.Close(); }));
                // The hits offer to the new contact.
                Assert.Equal(new[] { control.Root.CurrentAddressDsn }, Enumerable.Range(0, control.GetMaxRows).Select(row => new Guid(control.GetAdDSN(row))).Distinct());
                // Saving as a new inquiry makes the copy current, so its DSN is read right after.
                pane.ExecuteCommandWithParam("ISR_INQUIRY_SAVE_NEW_INQUIRY", "");
                copy = control.Root.CurrentInquiryDsn;
            });
            Assert.Contains("nicht mit einer Adresse verknüpft", box);
            // After the pane closes, the original inquiry is linked to the new contact, and the
            // host was told to show that contact.
            var contact = (Guid)Assert.Single(TestDatabase.Rows("SELECT AD_DSN FROM ANF WHERE DSN = @p0", inquiry))["AD_DSN"];
            Assert.Contains("F_AD Show: " + contact.ToString("B").ToUpperInvariant(), output);
            // The copy must be a separate ANF row with the same contact, an identifier of "A-" and
            // four digits, and exactly one detail row.
            var row = Assert.Single(TestDatabase.Rows("SELECT * FROM ANF WHERE DSN = @p0 AND DSN <> @p1", copy, inquiry));
            Assert.Equal(contact, (Guid)row["AD_DSN"]);
            Assert.Matches("^A-[0-9]{4}$", (string)row["KENNUNG"]);
            Assert.Single(TestDatabase.Rows("SELECT * FROM ANFDET WHERE ANF_DSN = @p0", copy));
        }
    }
}

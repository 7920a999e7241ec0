/*
 * Builds estates, inquiries, addresses and field types in the test database, then drives an
 * ISRRootNode through selection, saving, area lookup, manual picks and input parsing, checking the
 * results against database rows and the root's selection nodes. The static constructor makes sure
 * there is an STD settings row and fills it before any test of the class runs. NewRoot then
 * applies the user division and empties the node registry, so each test works on a root of its
 * own. Each instance draws a random priority, and the selection filters on that one value, so it
 * picks up this test's records rather than those of other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BelteRel.Common.ComponentModel;
using BelteRel.Common.Nodes.Reflection;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule;
using BelteRel.ISR.MainModule.Controls;
using BelteRel.ISR.MainModule.Controls.Internal;
using BelteRel.ISR.MainModule.Enums;
using BelteRel.ISR.MainModule.Interfaces;
using BelteRel.ISR.MainModule.ManualSelection;
using BelteRel.Solution.Classic.Interop.InterfaceBelteRel.controls;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>
    /// 007's core as ISRMainControl joins it: an ISRRootNode on the host stand-in's root folder (SQL\SQL.INI), its data set,
    /// settings and selection list on the SQL Server stand-in.
    /// </summary>
    public class ISRMainModuleTests
    {
        /// <summary>Only this test's estates and inquiries have this priority.</summary>
        private readonly int _prio = new Random().Next(1000, int.MaxValue);

        static ISRMainModuleTests()
        {
            // The value is discarded; only the read matters, and it happens before the STD
            // statements run.
            _ = TestDatabase.HostRoot;
            // A row is inserted only when STD is empty, so the UPDATE below always has a row to
            // set and later runs on the same database add none.
            TestDatabase.Execute("INSERT INTO STD (DSN) SELECT @p0 WHERE NOT EXISTS (SELECT * FROM STD)", Guid.NewGuid());
            // The thresholds 1, 100 and 150 decide the documents in the selection test. 'A-####'
            // and 'K-####' are the identifier patterns that the save test matches for a copied
            // inquiry and for a new contact. The priority and division lists go in as parameters.
            TestDatabase.Execute("UPDATE STD SET LISTE_AB = 1, KURZ_AB = 100, LANG_AB = 150, KURZEXPOSESBUCHEN = 0, KENNUNG_ANF = 'A-####', KENNUNG_AD = 'K-####', "
                + "WÄHRUNG = 'EUR', PRIORITAET = @p0, Abteilungen = @p1", "Normal\t1\r\nHoch\t0", "Verkauf,1");
        }

        /// <summary>The STD settings above; the settings read the division of whichever user is logged in.</summary>
        internal static void UseSettings() => TestDatabase.Execute("UPDATE BEN SET ABTEILUNGS_NR = 0 WHERE ABTEILUNGS_NR IS NULL");

        /// <summary>A root as ISRMainControl's FFInit makes one, after emptying the node registry.</summary>
        internal static ISRRootNode NewRoot()
        {
            // This runs first so that the division is set when the new root reads its settings.
            UseSettings();
            NodesRegistry.Reset();
            return new ISRRootNode(null, new SynchronizationContext(), TestDatabase.HostRoot);
        }

        /// <summary>
        /// Each call inserts a new field type, so no two tests share one, and the save test gets
        /// two distinct ones by calling it twice.
        /// </summary>
        private static Guid Money() => TestDatabase.Insert("FLDART", "TYP, SELEKTIONSRELEVANT, AKTIV", (int)ISRFeldartType.Money, true, true);

        private Guid Inquiry(Guid address, Guid fieldType, string input, int weight)
        {
            // The inquiry gets this instance's priority, which is what lets the single-priority
            // selection window find it; the returned DSN is the inquiry's, not the detail's.
            var inquiry = TestDatabase.Insert("ANF", "AD_DSN, PRIORITÄT, EART, AKTIV, FARCHIV", address, _prio, 1, true, 0);
            TestDatabase.Insert("ANFDET", "ANF_DSN, FLDART_DSN, EINGABE, GEWICHTUNG, Muß", inquiry, fieldType, input, weight, false);
            return inquiry;
        }

        /// <summary>
        /// One estate priced 250 meets three price inquiries to different degrees; an estate
        /// selection must rate each prospect, pick its document and keep its details.
        /// </summary>
        [Fact]
        public void TheProspectsOfAnEstateFillTheSelectionWithTheirRatingsAndOfferDocuments()
        {
            var price = Money();
            var estate = TestDatabase.Insert("OBJ", "PRIORITÄT, EART, AKTIV, FARCHIV", _prio, 1, 1, 0);
            TestDatabase.Insert("OBJDET", "OBJ_DSN, FLDART_DSN, EINGABE, GEWICHTUNG", estate, price, "250", 5);
            var address = TestDatabase.Insert("AD", "Name", "Kunde");
            // 250 meets 'AB 200' and lies inside '200 BIS 300' but outside '100 BIS 200', with
            // weights 1, 5 and 2.
            var plus = Inquiry(address, price, "AB 200", 1);
            var neutral = Inquiry(TestDatabase.Insert("AD", "Name", "Kundin"), price, "200 BIS 300", 5);
            var deviating = Inquiry(TestDatabase.Insert("AD", "Name", "Interessent"), price, "100 BIS 200", 2);

            var root = NewRoot();
            root.CurrentEstateDsn = estate;
            // The kind is worked out from the DSN set just before it, here the estate, and
            // PrepareSelection follows; the tests always take these steps in this order.
            root.AutoCalculateSelectionKind();
            root.PrepareSelection();
            Assert.Equal((short)SelectionType.SelectionEstate, (short)root.SelectionKind);
            // PrioMin and PrioMax both equal _prio, so only this test's inquiries are searched;
            // the three thresholds are read back from the STD row written above.
            root.ExecuteSelection(new ISRSelektionOptions { SelectionEstateDsn = estate, PrioMin = _prio, PrioMax = _prio, FullRefresh = true,
                ListeAb = root.Settings.InListFrom, KurzAb = root.Settings.ShortOfferFrom, LangAb = root.Settings.LongOfferFrom });

            // The nodes are keyed by inquiry, so the checks do not depend on the order of the
            // selection, and ToDictionary would throw if one inquiry yielded two nodes.
            var nodes = root.Selection.SelektionNodes.ToDictionary(n => n.InquiryDSN);
            Assert.Equal(3, root.Selection.SelectionNodesCount);
            // Worked against the STD thresholds: 405 is at least 150 and gets a long exposé, 100
            // reaches the short threshold of 100 exactly, and 75 is below both, so it gets no
            // document.
            Assert.Equal((405, ISRDocumentType.LangExpose, 5), (nodes[plus].TotalRating, nodes[plus].Document.DocumentType, (int)nodes[plus].Ability));
            Assert.Equal((100, ISRDocumentType.KurzExpose), (nodes[neutral].TotalRating, nodes[neutral].Document.DocumentType));
            Assert.Equal((75, ISRDocumentType.Nothing), (nodes[deviating].TotalRating, nodes[deviating].Document.DocumentType));
            Assert.Equal((address, estate, "Kunde"), (nodes[plus].AddressDSN, nodes[plus].EstateDSN, nodes[plus].AddressNode.Name));
            Assert.Equal(price, Assert.Single(nodes[plus].Details).FieldTypeDSN);

            // Setting the flag on one node is enough for the selection's offer count to follow,
            // without running the selection again.
            nodes[neutral].DoOffer = true;
            Assert.Equal(1, root.Selection.SelectionDoOfferCount);
        }

        [Fact]
        public void SavingAnInquiryWritesItsDetailsAndDropsTheRemovedOnes()
        {
            var price = Money();
            var rooms = Money();
            var address = TestDatabase.Insert("AD", "Name", "Kunde");
            var inquiry = Inquiry(address, price, "100 BIS 200", 5);
            // A second detail on another field type, which the save below must delete.
            TestDatabase.Insert("ANFDET", "ANF_DSN, FLDART_DSN, EINGABE, von_num, bis_num, GEWICHTUNG", inquiry, rooms, "3", 3, 3, 5);

            var root = NewRoot();
            root.CurrentInquiryDsn = inquiry;
            root.AutoCalculateSelectionKind();
            root.PrepareSelection();
            var dsInquiry = root.SelectionInquiry;
            dsInquiry.GetInquiryDet(price).Input = "150 BIS 250";
            var removed = dsInquiry.GetInquiryDet(rooms);
            // The detail is both flagged for database deletion and removed from the data set
            // before saving.
            removed.MarkForDBDelete = true;
            removed.Delete();
            // An Auto save writes into the existing inquiry, so ANFDET must afterwards hold only
            // the edited price row.
            new InquirySaveController(root, InquirySaveType.Auto, null).save();

            var det = Assert.Single(TestDatabase.Rows("SELECT * FROM ANFDET WHERE ANF_DSN = @p0", inquiry));
            Assert.Equal((price, "150 BIS 250"), ((Guid)det["FLDART_DSN"], (string)det["EINGABE"]));

            // AsNew stores a copy under a new DSN with a fresh A- identifier and moves
            // CurrentInquiryDsn to it, while the original keeps its single detail.
            new InquirySaveController(root, InquirySaveType.AsNew, null).save();
            Assert.NotEqual(inquiry, root.CurrentInquiryDsn);
            var copy = Assert.Single(TestDatabase.Rows("SELECT * FROM ANF WHERE DSN = @p0", root.CurrentInquiryDsn));
            Assert.Equal(address, (Guid)copy["AD_DSN"]);
            Assert.Matches("^A-[0-9]{4}$", (string)copy["KENNUNG"]);
            Assert.Equal("150 BIS 250", (string)Assert.Single(TestDatabase.Rows("SELECT * FROM ANFDET WHERE ANF_DSN = @p0", root.CurrentInquiryDsn))["EINGABE"]);
            Assert.Single(TestDatabase.Rows("SELECT * FROM ANFDET WHERE ANF_DSN = @p0", inquiry));

            // Before an offer, an inquiry without a stored address is saved with a new contact, which the host then shows.
            string shown = Dialogs.Output(() => new InquirySaveController(root, InquirySaveType.WithNewContact, null).save());
            var contact = (Guid)Assert.Single(TestDatabase.Rows("SELECT * FROM ANF WHERE DSN = @p0", root.CurrentInquiryDsn))["AD_DSN"];
            Assert.Equal((contact, true), (root.CurrentAddressDsn, root.OfferingEnabled));
            // The host prints a shown record's DSN in braces and upper case, which is what
            // ToString("B").ToUpperInvariant() produces.
            Assert.Contains("F_AD Show: " + contact.ToString("B").ToUpperInvariant(), shown);
            Assert.Matches("^K-[0-9]{4}$", (string)Assert.Single(TestDatabase.Rows("SELECT * FROM AD WHERE DSN = @p0", contact))["KENNUNG"]);
        }

        [Fact]
        public void EachSelectionKindAndViewHasItsAreas()
        {
            var root = NewRoot();
            var manager = FFRegistry.Get<IISRSubAreaManager>();
            // The local function reads root.ViewKind at each call, so changing the view in the
            // loop below changes the area it returns.
            Type area(ISRAreaControlType type, ISRSelectionKind kind) => manager.GetAreaType(type, kind, root.ViewKind);

            Assert.Equal((typeof(EstateLeftArea), typeof(EstateClientArea)), (area(ISRAreaControlType.LeftArea, ISRSelectionKind.Estate), area(ISRAreaControlType.MainArea, ISRSelectionKind.Estate)));
            // Both the left area of an inquiry selection and the main area of an address selection
            // are inquiry areas.
            Assert.Equal((typeof(InquiryLeftArea), typeof(InquiryClientArea)), (area(ISRAreaControlType.LeftArea, ISRSelectionKind.Inquiry), area(ISRAreaControlType.MainArea, ISRSelectionKind.Address)));
            // The host sets its CurrentView number (ISRMainControl.CurrentViewKind).
            var views = new Dictionary<CurrentView, Type> { [CurrentView.Detail] = typeof(InquiryClientDetailArea), [CurrentView.Mosaic] = typeof(InquiryClientMosaicArea), [CurrentView.Map] = typeof(InquiryClientMapArea) };
            foreach (var view in views)
            {
                // The two enums are converted through their numbers, so this mapping holds only
                // while CurrentView and ISRViewKind keep matching values.
                root.ViewKind = (ISRViewKind)(int)view.Key;
                Assert.Equal(view.Value, area(ISRAreaControlType.MainArea, ISRSelectionKind.NoSelection));
            }
            // The kind No has no main area, so the lookup returns null.
            Assert.Null(area(ISRAreaControlType.MainArea, ISRSelectionKind.No));
        }

        [Fact]
        public void RecordsPickedByHandJoinTheSelectionOnce()
        {
            var estate = TestDatabase.Insert("OBJ", "PRIORITÄT, EART, AKTIV, FARCHIV", _prio, 1, 1, 0);
            Guid a = TestDatabase.Insert("AD", "Name", "A"), b = TestDatabase.Insert("AD", "Name", "B"), c = TestDatabase.Insert("AD", "Name", "C");
            var root = NewRoot();
            root.CurrentEstateDsn = estate;
            var merge = new ManualSelectionMerge(null, root);

            merge.AddRecordsToSelection(new List<Guid> { a, b });
            // b comes in a second time and is not added again, so the selection holds a, b and c
            // in the order they were first added.
            merge.AddRecordsToSelection(new List<Guid> { b, c });
            Assert.Equal(new[] { a, b, c }, root.Selection.Childs().Select(n => n.AddressDSN));
            Assert.All(root.Selection.Childs(), n => Assert.Equal(estate, n.EstateDSN));

            // Replacing drops every earlier pick, leaving c as the only node.
            merge.ReplaceSelection(new List<Guid> { c });
            Assert.Equal(c, Assert.Single(root.Selection.SelektionNodes).AddressDSN);
        }

        [Fact]
        public void TheEnginesInputParserReadsFactorWordsAndCurrenciesThroughTheRoot()
        {
            TestDatabase.Insert("DEV", "KÜRZEL, ENTSPRECHEN", "CHF", 0.5);
            // Both the currency and the factor word T go through the root; the expected 200000
            // comes from 'CHF 100 T' with CHF stored at 0.5.
            using (var parser = new ParseEingabe(NewRoot(), "CHF 100 T", ISRFeldartType.Money))
                Assert.Equal(200000, parser.ParseInput().FromNumber);
        }
    }
}

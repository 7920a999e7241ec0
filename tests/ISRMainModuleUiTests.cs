/*
 * Opens the geo dialog on a prepared inquiry inside a real modal loop and answers it from idle
 * turns through Dialogs.Answer. The static constructor makes sure the geo field type exists. The
 * test adds four places and an inquiry detail that already points at one of them. Nodes flattens
 * the tree and Caption reads each node's record, so the answer can find places by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelteRel.ISR.MainModule;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace BelteRel.Tests
{
    /// <summary>
    /// 007's dialogs under Xvfb on an ISRRootNode as ISRMainModuleTests makes one (with its STD settings), answered with Dialogs.
    /// </summary>
    public class ISRMainModuleUiTests
    {
        /// <summary>The geo field type the settings name when no mapping overrides it.</summary>
        private static readonly Guid Geo = new Guid("D50BD7A2-716B-481B-A3C1-A5D51D30E9A1");

        static ISRMainModuleUiTests()
        {
            // The insert is skipped once the row exists, so the fixed DSN is added only once per
            // database.
            TestDatabase.Execute("INSERT INTO FLDART (DSN, TYP, AKTIV, SELEKTION, SELEKTIONSRELEVANT) SELECT @p0, 0, 1, 1, 1 WHERE NOT EXISTS (SELECT * FROM FLDART WHERE DSN = @p0)", Geo);
        }

        [Fact]
        public void TheGeoDialogReturnsTheCheckedPlacesAndItsFilterAndDropsTheUncheckedOnes()
        {
            // Six hex characters added to captions and keys keep this run's places apart from rows
            // that earlier runs left in the same table.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // A place's key (WERT) continues its parent's key.
            Guid option(string caption, string key) => TestDatabase.Insert("FLDARTOP", "FLDART_DSN, BEZEICHNUNG, WERT", Geo, caption + tag, key);
            option("Bayern", "B" + tag + "+");
            var munich = option("München", "B" + tag + "+M+");
            var hesse = option("Hessen", "H" + tag + "+");
            option("Sachsen", "S" + tag + "+");
            var inquiry = TestDatabase.Insert("ANF", "AD_DSN, EART, AKTIV, FARCHIV", TestDatabase.Insert("AD", "Name", "Kunde"), 1, true, 0);
            TestDatabase.Insert("ANFDET", "ANF_DSN, FLDART_DSN, FLDARTOP_DSN, EINGABE, GEWICHTUNG", inquiry, Geo, hesse, "Hessen", 5);

            var root = ISRMainModuleTests.NewRoot();
            root.CurrentInquiryDsn = inquiry;
            root.AutoCalculateSelectionKind();
            root.PrepareSelection();
            // The second argument is the starting filter; 'chen' plus the tag ends München's
            // caption and no other.
            var form = new ISRGeoForm(root.SelectionInquiry, "chen" + tag);

            Assert.Equal(DialogResult.OK, Dialogs.Answer(() => form.ShowDialog(), dialog =>
            {
                var tree = dialog.Controls[0].Controls.OfType<ISRTreeList>().Single();
                var ok = dialog.Controls[1].Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK);
                var nodes = Nodes(tree.Nodes).ToDictionary(n => Caption(tree, n));
                // The filter runs on a worker thread: it leaves the hit, its parents and the checked places.
                if (!ok.Enabled || nodes.ContainsKey("Sachsen" + tag)) return;
                Assert.Equal(CheckState.Checked, nodes["Hessen" + tag].CheckState);
                // ToggleCheck is not public, so it is invoked by reflection: München becomes
                // checked and the already checked Hessen becomes unchecked.
                foreach (var place in new[] { "München", "Hessen" })
                    typeof(TreeList).GetMethod("ToggleCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { nodes[place + tag] });
                ok.PerformClick();
            }));

            Assert.Equal("chen" + tag, form.GetFilter());
            Assert.Equal(munich, Assert.Single(form.GetCheckedFieldTypeOptions()).NodeID);
            // Unchecking Hessen removes the inquiry's geo detail from the data set.
            Assert.DoesNotContain(root.SelectionInquiry.Childs(), det => det.FieldTypeDSN == Geo);
        }

        /// <summary>
        /// Depth-first: each node comes before its descendants.
        /// </summary>
        internal static IEnumerable<TreeListNode> Nodes(TreeListNodes nodes) => nodes.SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

        private static string Caption(TreeList tree, TreeListNode node)
        {
            object record = tree.GetDataRecordByNode(node);
            return (string)TypeDescriptor.GetProperties(record)["Caption"].GetValue(record);
        }
    }
}

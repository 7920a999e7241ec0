/*
 * Dialog that lets the user pick, for one inquiry, a trade type, one property assist and a tree of
 * field type options with tri-state checks and per-option weightings, then writes the choice back
 * to that inquiry. Loading fills the property assist grid, restores the inquiry's current assist
 * and trade type, and builds the option tree for that assist; picking another assist rebuilds the
 * tree. Each tree row is backed by a FieldTypeOptionNode that carries its own Checked value and
 * inquiry detail, and SetTreeListNodeCheckState keeps these in step with the row's visible check
 * box. The OK handler then walks the node tree, reusing or obtaining details for checked options
 * and deleting them for the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using BelteRel.Common.ComponentModel;
using BelteRel.Common.Nodes;
using BelteRel.DataObjects.Enum;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.DataSet;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.DataSet.Interfaces;
using BelteRel.ISR.MainModule.DataSet.PropertyAssists;
using BelteRel.ISR.MainModule.Properties;

namespace BelteRel.ISR.MainModule.Forms
{
    public class ISREstateTypeForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Root of the inquiry's data, the source of the data set, settings, language pack and
        /// selection used throughout the form.
        /// </summary>
        private ISRRootNode _root;
        /// <summary>
        /// The inquiry being edited; its trade type and property assist are written back only in
        /// btOk_Click, while detail records can already be deleted by the check-state helpers.
        /// </summary>
        private DSInquiry _inquiry;
        /// <summary>
        /// Property assist whose options fill the tree; null until Load restores one or the user
        /// picks a grid row, and while null the tree stays empty and OK keeps the inquiry's assist.
        /// </summary>
        private DSPropertyAssist _selectedPropertyAssist = null;
        /// <summary>
        /// Trade type chosen in the radio group; it keeps its default value unless Load restores it
        /// or the user changes the selection, and OK always writes it to the inquiry.
        /// </summary>
        private TradeType _tradeType;

        /// <summary>
        /// components owns the two image collections, so Dispose releases them with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btOk;
        private DevExpress.XtraEditors.SimpleButton btCancel;
        private DevExpress.XtraEditors.PanelControl pncTop;
        private DevExpress.XtraEditors.PanelControl pncEmsk;
        private DevExpress.XtraEditors.PanelControl pnlEstateTypes;
        private DevExpress.XtraGrid.GridControl gcEmsk;
        private DevExpress.XtraGrid.Views.Grid.GridView gvEmsk;
        private DevExpress.XtraGrid.Columns.GridColumn colPropAssistChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricEmsk;
        private DevExpress.XtraGrid.Columns.GridColumn colPropAssistCaption;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit rpItemPopupContainerEdit;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerWeighting;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private ISRTreeList treeFieldTypeOptions;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeColDescription;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeColPopUp;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit ItemPopupContainerEditWeightning;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeColWeightning;
        private DevExpress.Utils.ImageCollection imageCollectionWeightningImages;
        private DevExpress.XtraEditors.RadioGroup radioGroupVendingType;
        private DevExpress.Utils.ImageCollection imageCollectionRadioButtons;

        /// <summary>
        /// Details of the inquiry whose field type is the default estate type, gathered afresh on
        /// each OK; an entry is removed when a checked option already has a matching detail, and a
        /// node whose detail is listed here is not given a new one.
        /// </summary>
        List<DSInquiryDet> _unusedDets = new List<DSInquiryDet>();

        /// <summary>
        /// Rows of the property assist grid; every item keeps a reference to this list so that
        /// checking one can uncheck the others.
        /// </summary>
        BindingList<PropertyAssistGridItem> _propAssistList = new BindingList<PropertyAssistGridItem>();
        /// <summary>
        /// Flat list of every option node built for the current tree, without the invisible root;
        /// the counting helpers and InitNodeChecking read it, so it must be rebuilt together with
        /// the tree.
        /// </summary>
        List<FieldTypeOptionNode> _fieldTypeOptionsList = new List<FieldTypeOptionNode>();

        /// <summary>
        /// Weighting editor shown in the popup; it edits whichever detail it was last given and is
        /// disposed when the form closes.
        /// </summary>
        WeightingControl _cntWeigth = new WeightingControl();

        /// <summary>
        /// Kind of an option node as computed by FieldTypeOptionNode.NodeType: Root for top-level
        /// options, Cathegory for deeper options with children, Leaf for deeper options without.
        /// </summary>
        protected enum NodeType
        {
            Root, Cathegory, Leaf
        }

        /// <summary>
        /// The inquiry must not be null, since its root is read at once; binding the grid to the
        /// list here makes later Clear and Add calls show up in the grid.
        /// </summary>
        public ISREstateTypeForm(DSInquiry inquiry)
        {
            this.InitializeComponent();
            this._root = inquiry.Root();
            this._inquiry = inquiry;

            this._root.FFApplication.LanguagePack.TranslateControls(this);

            this.gcEmsk.DataSource = this._propAssistList;
        }

        /// <summary>
        /// Restores the inquiry's state only if it already has a property assist; otherwise nothing
        /// is checked in the grid and the tree stays empty until the user picks a row.
        /// </summary>
        private void ISREstateTypeForm_Load(object sender, EventArgs e)
        {
            this._root.FFApplication.LanguagePack.TranslateControls(this);

            this.rebuildPropAssistsPanel();

            if (this._inquiry != null && this._inquiry.PropertyAssist != null)
            {
                // Radio order is Purchase 0, Rent 1, PurchaseRent 2, the inverse of the mapping in
                // radioGroupVendingType_SelectedIndexChanged.
                switch (this._inquiry.TradeType)
                {
                    case TradeType.Purchase:
                        this.radioGroupVendingType.SelectedIndex = 0;
                        break;
                    case TradeType.PurchaseRent:
                        this.radioGroupVendingType.SelectedIndex = 2;
                        break;
                    case TradeType.Rent:
                        this.radioGroupVendingType.SelectedIndex = 1;
                        break;
                }

                // Set directly as well, so the field matches even when the index did not change
                // and no change event fired.
                _tradeType = this._inquiry.TradeType;

                // Must be set before rebuildFieldTypePanel, because CreateFieldTypeOptionNode
                // reuses existing details only when this equals the inquiry's own assist.
                this._selectedPropertyAssist = this._inquiry.PropertyAssist;

                foreach (PropertyAssistGridItem item in this._propAssistList)
                {
                    // Matches by Name rather than by reference; setting Checked true on the match
                    // unchecks any other item.
                    if (this._selectedPropertyAssist.Name == item.PropertyAssist.Name)
                    {
                        item.Checked = true;
                        // The grid is sorted by caption, so the list index is turned into a row
                        // handle before focusing.
                        this.gvEmsk.FocusedRowHandle = gvEmsk.GetRowHandle(_propAssistList.IndexOf(item));
                        break;
                    }
                }

                this.rebuildFieldTypePanel();

                // Splits the two panels evenly, as the Resize handler also does.
                this.splitContainerControl1.SplitterPosition = this.splitContainerControl1.Width / 2;
            }
        }

        /// <summary>
        /// Fires when a grid check box changes; closing the editor and updating the row first
        /// pushes the new value into the bound item's Checked before it is read. Unchecking is
        /// ignored here, and the item's setter refuses it anyway while no other row is checked.
        /// </summary>
        private void ricEmsk_EditValueChanged(object sender, EventArgs e)
        {
            this.gvEmsk.CloseEditor();
            this.gvEmsk.UpdateCurrentRow();

            PropertyAssistGridItem selectedItem = (PropertyAssistGridItem)this.gvEmsk.GetFocusedRow();

            if (selectedItem != null && selectedItem.Checked)
            {
                this._selectedPropertyAssist = selectedItem.PropertyAssist;

                rebuildFieldTypePanel();
            }
        }

        #region EMSK

        /// <summary>
        /// Fills the grid with every property assist that is active, flagged for inquiries and has
        /// an empty MergeTargets; BeginUpdate and EndUpdate keep the grid from redrawing per row.
        /// </summary>
        private void rebuildPropAssistsPanel()
        {
            this.gcEmsk.BeginUpdate();

            try
            {
                this._propAssistList.Clear();

                IEnumerable<DSPropertyAssist> list = this._root.DataSet.PropertyAssists.Childs().Where(a => { return a.ActiveState && a.Inquiry && string.IsNullOrEmpty(a.MergeTargets); });

                foreach (DSPropertyAssist propAssist in list)
                {
                    // Each item gets the shared list so its Checked setter can keep a single row
                    // checked.
                    this._propAssistList.Add(new PropertyAssistGridItem(this._propAssistList, propAssist));
                }
            }
            finally
            {
                this.gcEmsk.EndUpdate();
            }
        }

        #endregion

        #region ObjektArten

        /// <summary>
        /// Rebuilds the option tree from scratch for the selected assist; with no assist, or no
        /// filtered options, the tree is left empty and no check states are set.
        /// </summary>
        private void rebuildFieldTypePanel()
        {
            this.treeFieldTypeOptions.BeginUpdate();

            try
            {
                this._fieldTypeOptionsList.Clear();

                this.treeFieldTypeOptions.ClearNodes();

                if (this._selectedPropertyAssist != null)
                {
                    // Invisible root with no option; its children become the top-level rows, and
                    // because it is not created through CreateFieldTypeOptionNode it is not in
                    // _fieldTypeOptionsList.
                    FieldTypeOptionNode root = new FieldTypeOptionNode(null, null, null);

                    // Options of the default estate field type, filtered for the selected assist;
                    // their order decides the tree shape built below.
                    DSFieldTypeOption[] fieldTypeOptions = this._root.DataSet.GetFilteredFieldTypeOptions(this._root.Settings.DefaultEstateTypeDSN.GetNode<DSFieldType>(), this._selectedPropertyAssist);

                    if (fieldTypeOptions.Length > 0)
                    {
                        FieldTypeOptionNode tmpNode = null;
                        FieldTypeOptionNode parentNode = null;

                        // Nesting follows value prefixes: each option goes under the nearest node
                        // on the previous option's ancestor chain, that option included, whose
                        // Value is a proper prefix of its own, or under the root if none is. For
                        // values 01, 0101, 0102, 02 in that order, 0101 goes under 01, 0102 goes
                        // under 01 after 0101 fails, and 02 reaches the root. Because only that
                        // chain is searched, a parent must come before its descendants.
                        foreach (DSFieldTypeOption fto in fieldTypeOptions)
                        {
                            if (tmpNode == null)
                            {
                                tmpNode = this.CreateFieldTypeOptionNode(root, fto);
                            }
                            else
                            {
                                parentNode = tmpNode;

                                while (parentNode != null)
                                {
                                    if (parentNode.FieldTypeOption == null)
                                    {
                                        // root is parentNode

                                        tmpNode = this.CreateFieldTypeOptionNode(root, fto);
                                        break;
                                    }
                                    else
                                    {
                                        // Null values count as empty, so an option with an empty
                                        // Value accepts any longer value as a child, while an
                                        // option with an empty Value itself can only land at the
                                        // root.
                                        string str1 = !string.IsNullOrEmpty(fto.Value) ? fto.Value : string.Empty;
                                        string str2 = !string.IsNullOrEmpty(parentNode.FieldTypeOption.Value) ? parentNode.FieldTypeOption.Value : string.Empty;

                                        if (str1.Length > str2.Length && str1.Substring(0, str2.Length) == str2)
                                        {
                                            tmpNode = this.CreateFieldTypeOptionNode(parentNode, fto);
                                            break;
                                        }
                                    }

                                    parentNode = parentNode.ParentNode;
                                }
                            }
                        }

                        // The tree reads its rows through the nodes' IVirtualTreeListData members,
                        // starting from the invisible root.
                        this.treeFieldTypeOptions.DataSource = root;
                        this.treeFieldTypeOptions.ExpandAll();

                        // Check states are applied only after binding, since they are set on
                        // TreeListNodes and read back from their data records.
                        InitNodeChecking(this.treeFieldTypeOptions.Nodes);
                    }
                }
            }
            finally
            {
                this.treeFieldTypeOptions.EndUpdate();
            }
        }

        /// <summary>
        /// Links an option to the inquiry's existing detail for it only when the tree shows the
        /// inquiry's own assist; for any other assist every node starts without a detail. A node
        /// whose detail differs from its field type default starts with Checked true, otherwise
        /// Checked stays null.
        /// </summary>
        private FieldTypeOptionNode CreateFieldTypeOptionNode(FieldTypeOptionNode parentNode, DSFieldTypeOption fieldTypeOption)
        {
            DSInquiryDet det = this._selectedPropertyAssist == this._inquiry.PropertyAssist
                ? this._inquiry.Childs().FirstOrDefault(a => { return a.FieldTypeOptionDSN == fieldTypeOption.FieldTypOptionDSN; })
                : null;

            FieldTypeOptionNode node = new FieldTypeOptionNode(parentNode, fieldTypeOption, det);

            this._fieldTypeOptionsList.Add(node);

            if (!node.IsInquiryDetEqualToDefault())
            {
                node.Checked = true;
            }

            return node;
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs when OK is pressed, before the dialog closes with its OK result. The changes are
        /// bracketed by the selection's BeginUpdate and EndUpdate, the latter in a finally so it
        /// runs even if a step throws.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            this._root.Selection.BeginUpdate();

            try
            {
                this._inquiry.TradeType = this._tradeType;

                // With no assist picked, the inquiry keeps its previous PropertyAssistDSN.
                if (this._selectedPropertyAssist != null)
                {
                    this._inquiry.PropertyAssistDSN = this._selectedPropertyAssist.NodeID;
                }

                // Without tree rows the inquiry's details are left as they are.
                if (this.treeFieldTypeOptions.Nodes.Count > 0)
                {
                    // Rebuilt on every press, so a repeated OK does not see entries from an
                    // earlier one.
                    this._unusedDets.Clear();

                    foreach (DSInquiryDet det in this._inquiry.Childs())
                    {
                        if (det.FieldTypeDSN == this._root.Settings.DefaultEstateTypeDSN)
                        {
                            this._unusedDets.Add(det);
                        }
                    }

                    // The walk starts at the data record of each top-level row.
                    foreach (TreeListNode topNode in this.treeFieldTypeOptions.Nodes)
                    {
                        this.AddCheckedFieldTypeOptionsToInquiry((FieldTypeOptionNode) this.treeFieldTypeOptions.GetDataRecordByNode(topNode));
                    }
                }
            }
            finally
            {
                this._root.Selection.EndUpdate();
            }
        }

        /// <summary>
        /// Handles one node, then all its descendants whatever the node's own state. A checked node
        /// whose detail is not yet among the inquiry's children either keeps an existing child with
        /// the same option or gets a detail through IDSInquiryTools filled from the node's
        /// in-memory detail. A node whose Checked is false or null has any detail found for its
        /// option marked for deletion and deleted.
        /// </summary>
        private void AddCheckedFieldTypeOptionsToInquiry(FieldTypeOptionNode node)
        {
            if (node != null)

            {
                // Only true passes; null, the indeterminate state, falls through to the deletion
                // branch like false.
                if (node.Checked.HasValue && node.Checked.GetValueOrDefault() && node.Checked != null)

                {
                    // A null detail, or one already among the inquiry's children, needs no work
                    // here.
                    if (node.InquiryDet != null && !this._inquiry.Childs().Contains(node.InquiryDet))

                    {
                        DSInquiryDet childDet = this._inquiry.Childs().FirstOrDefault(a => { return a.FieldTypeOptionDSN == node.FieldTypeOption.NodeID; });

                        if (childDet == null)

                        {
                            DSInquiryDet det = null;

                            if (!this._unusedDets.Contains(node.InquiryDet))

                            {
                                // The second call, with the flag set, is made only when the first
                                // returns null.
                                det = FFRegistry.Get<IDSInquiryTools>().GetDet(this._inquiry, node.FieldTypeOption, false);

                                if (det == null)

                                {
                                    det = FFRegistry.Get<IDSInquiryTools>().GetDet(this._inquiry, node.FieldTypeOption, true);
                                }

                                // Must flag and weighting come from the node's own detail, which
                                // may have been edited in the weighting popup or created with
                                // defaults.
                                det.IsMustField = node.InquiryDet.IsMustField;

                                det.Quantifier = node.InquiryDet.Quantifier;

                                det.FieldTypeOptionDSN = node.FieldTypeOption.NodeID;

                                // Input holds the trimmed description; ToInput and FromInput hold
                                // it in upper case.
                                det.Input = node.FieldTypeOption.Description.Trim();
                                det.ToInput = node.FieldTypeOption.Description.Trim().ToUpper();
                                det.FromInput = node.FieldTypeOption.Description.Trim().ToUpper();

                                // The node and the weighting control now both point at the detail
                                // obtained for the inquiry.
                                node.InquiryDet = det;

                                this._cntWeigth.InquiryDet = node.InquiryDet;
                            }
                        }

                        else

                        {
                            // The existing detail is kept, so it is taken off the unused list.
                            this._unusedDets.Remove(childDet);
                        }
                    }
                }

                else

                {
                    DSFieldTypeOption fieldTypeOption = node.FieldTypeOption;

                    // Looked up without the flag set, so nothing new is obtained for an option
                    // that is being dropped.
                    DSInquiryDet det = FFRegistry.Get<IDSInquiryTools>().GetDet(this._inquiry, fieldTypeOption, false);

                    if (det != null)

                    {
                        det.MarkForDBDelete = true;

                        det.Delete();
                    }
                }
            }

            foreach (FieldTypeOptionNode child in node.ChildNodes)
            {
                this.AddCheckedFieldTypeOptionsToInquiry(child);
            }
        }

        /// <summary>
        /// Builds a new detail holding the field type defaults, so IsInquiryDetEqualToDefault
        /// returns true for it. Quantifier is Loading plus one, the same rule that comparison uses:
        /// a field type with Loading 2 gives Quantifier 3. The option's parent must resolve to a
        /// field type of the data set, since the result is used without a null test.
        /// </summary>
        private DSInquiryDet CreateInquiryDetByFieldTypeDefault(FieldTypeOptionNode fieldTypeOpNodeItem)
        {
            DSInquiryDet inqDet = new DSInquiryDet();

            DSFieldType fieldType = this._root.DataSet.FieldTypes.Childs().FirstOrDefault(a => { return a.FieldTypeDSN == fieldTypeOpNodeItem.FieldTypeOption.Parent().FieldTypeDSN; });

            inqDet.FieldTypeDSN = fieldType.FieldTypeDSN;
            inqDet.FieldTypeOptionDSN = fieldTypeOpNodeItem.FieldTypeOption.NodeID;
            inqDet.IsMustField = fieldType.Must;
            inqDet.Quantifier = fieldType.Loading + 1;

            inqDet.Input = fieldTypeOpNodeItem.FieldTypeOptionDescription.Trim();
            inqDet.FromInput = fieldTypeOpNodeItem.FieldTypeOptionDescription.Trim().ToUpper();
            inqDet.ToInput = fieldTypeOpNodeItem.FieldTypeOptionDescription.Trim().ToUpper();

            return inqDet;
        }

        /// <summary>
        /// Moves focus with the mouse, so the weighting button, shown only for the focused row,
        /// follows the cursor, and the popup's CloseUp handler works on the hovered row.
        /// </summary>
        private void treeFieldTypeOptions_MouseMove(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hi = this.treeFieldTypeOptions.CalcHitInfo(new Point(e.X, e.Y));

            this.treeFieldTypeOptions.FocusedNode = hi.Node;

            this.treeFieldTypeOptions.Refresh();
        }

        /// <summary>
        /// Rows can never be collapsed, so every option stays visible after ExpandAll.
        /// </summary>
        private void treeFieldTypeOptions_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            e.CanCollapse = false;
        }

        /// <summary>
        /// Options whose detail has Quantifier 8 are drawn struck through.
        /// </summary>
        private void treeFieldTypeOptions_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            FieldTypeOptionNode node = (FieldTypeOptionNode) this.treeFieldTypeOptions.GetDataRecordByNode(e.Node);

            if (node != null && node.MustNot)
            {
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Strikeout);
            }
        }

        #region CheckNodes

        /// <summary>
        /// Sets the initial check states from the details, recursing through the tree; its tests
        /// read counts over all options, not per branch. When no detail differs from default and at
        /// most one is part of a selection, top-level options are checked and deeper ones
        /// indeterminate, so a single untouched category shows as fully chosen. Otherwise options
        /// whose detail differs or is part of a selection are checked and the rest unchecked.
        /// </summary>
        private void InitNodeChecking(TreeListNodes nodes)
        {
            if (nodes != null && nodes.Count > 0)
            {
                foreach (TreeListNode node in nodes)
                {
                    FieldTypeOptionNode opNode = (FieldTypeOptionNode) this.treeFieldTypeOptions.GetDataRecordByNode(node);

                    if (node.Level == 0)
                    {
                        // Top-level options without children, or with siblings, start unchecked;
                        // the parent test never holds at this level because top-level rows have no
                        // parent row.
                        if (!node.HasChildren || nodes.Count > 1 || node.ParentNode != null && node.ParentNode.CheckState == CheckState.Unchecked)
                        {
                            this.SetTreeListNodeCheckState(node, CheckState.Unchecked);

                            // With several top-level options, their children are not visited at
                            // all when no detail differs from default, or when some differ but
                            // none is part of a selection.
                            if (this.GetFieldTypeOptionsCountByLevel(0) > 1)
                            {
                                if (this.GetFieldTypeOptionsInquiryDetNotEqualToDefaultCount() == 0)
                                {
                                    // alle Felder sind gleich
                                    continue;
                                }
                                else
                                {
                                    if (this.GetFieldTypeOptionsCountWhichArePartOfSelection() == 0)
                                    {
                                        // alle Felder sind nicht gleich, aber kein Feld ist Teil der Selektion
                                        continue;
                                    }
                                }
                            }

                            this.InitNodeChecking(node.Nodes);
                            continue;
                        }
                    }

                    if (this.GetFieldTypeOptionsInquiryDetNotEqualToDefaultCount() > 0 || this.GetFieldTypeOptionsCountWhichArePartOfSelection() > 1)
                    {
                        if (!opNode.IsInquiryDetEqualToDefault() || opNode.IsInquiryDetPartOfSelection)
                        {
                            this.SetTreeListNodeCheckState(node, CheckState.Checked);
                        }
                        else
                        {
                            this.SetTreeListNodeCheckState(node, CheckState.Unchecked);
                        }
                    }
                    else
                    {
                        // The invisible root has no option, so this test picks out top-level
                        // options.
                        if (opNode.ParentNode.FieldTypeOption == null)
                        {
                            this.SetTreeListNodeCheckState(node, CheckState.Checked);
                        }
                        else
                        {
                            this.SetTreeListNodeCheckState(node, CheckState.Indeterminate);
                        }
                    }

                    this.InitNodeChecking(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Sets a row's visible state and keeps the node's data in step. Checked sets Checked true
        /// and supplies a default detail if none exists; Unchecked sets false and drops the detail
        /// of leaves only. Indeterminate changes the data only for a detail that differs from
        /// default and is not part of a selection, setting Checked to null and dropping a leaf's
        /// detail; otherwise Checked keeps its previous value.
        /// </summary>
        private void SetTreeListNodeCheckState(TreeListNode node, CheckState state)
        {
            node.CheckState = state;

            FieldTypeOptionNode opNode = (FieldTypeOptionNode) this.treeFieldTypeOptions.GetDataRecordByNode(node);

            switch (state)
            {
                case CheckState.Checked:

                    opNode.Checked = true;

                    if (opNode.InquiryDet == null)
                    {
                        opNode.InquiryDet = this.CreateInquiryDetByFieldTypeDefault(opNode);
                    }

                    break;

                case CheckState.Indeterminate:

                    if (!opNode.IsInquiryDetPartOfSelection && !opNode.IsInquiryDetEqualToDefault())
                    {
                        opNode.Checked = null;

                        if (opNode.NodeType == NodeType.Leaf)
                        {
                            // Dropping a detail marks it for database deletion, deletes it and
                            // clears the node's reference, so a later check creates a fresh
                            // default detail.
                            opNode.InquiryDet.MarkForDBDelete = true;
                            opNode.InquiryDet.Delete();
                            opNode.InquiryDet = null;
                        }
                    }

                    break;

                case CheckState.Unchecked:

                    opNode.Checked = false;

                    if (opNode.NodeType == NodeType.Leaf && opNode.InquiryDet != null)
                    {
                        opNode.InquiryDet.MarkForDBDelete = true;
                        opNode.InquiryDet.Delete();
                        opNode.InquiryDet = null;
                    }

                    break;
            }
        }

        /// <summary>
        /// Applies a state to every row outside the given node's subtree: top-level rows always
        /// change, deeper rows only if not checked, and the walk skips the given node and does not
        /// descend into rows that end up checked. Used with Unchecked, it clears other choices
        /// while checked deeper rows keep their state and subtree.
        /// </summary>
        private void SetParentNodeChecked(TreeListNodes nodes, TreeListNode node, CheckState state)
        {
            foreach (TreeListNode n in nodes)
            {
                if (n.Equals(node) == false)
                {
                    if (n.Level == 0 || n.CheckState != CheckState.Checked)
                    {
                        this.SetTreeListNodeCheckState(n, state);
                    }

                    if (n.HasChildren)
                    {
                        if (n.CheckState != CheckState.Checked)
                        {
                            this.SetParentNodeChecked(n.Nodes, node, state);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same walk without an excluded node: top-level rows always take the state, while
        /// deeper checked rows keep theirs together with their whole subtree.
        /// </summary>
        private void SetChildrenNodeCheckStateWhenNotChecked(TreeListNodes nodes, CheckState state)
        {
            foreach (TreeListNode n in nodes)
            {
                if (n.Level == 0 || n.CheckState != CheckState.Checked)
                {
                    this.SetTreeListNodeCheckState(n, state);
                }

                if (n.HasChildren)
                {
                    if (n.CheckState != CheckState.Checked)
                    {
                        this.SetChildrenNodeCheckStateWhenNotChecked(n.Nodes, state);
                    }
                }
            }
        }

        /// <summary>
        /// Sets every row of this level unconditionally, then applies the not-checked rule below
        /// each row that did not end up checked.
        /// </summary>
        private void SetChildrenNodeCheckState(TreeListNodes nodes, CheckState state)
        {
            foreach (TreeListNode n in nodes)
            {
                this.SetTreeListNodeCheckState(n, state);

                if (n.HasChildren)
                {
                    if (n.CheckState != CheckState.Checked)
                    {
                        this.SetChildrenNodeCheckStateWhenNotChecked(n.Nodes, state);
                    }
                }
            }
        }

        /// <summary>
        /// Marks a subtree as implied by its checked parent: each row with no detail, or with a
        /// default detail that is not among the inquiry's children, is shown indeterminate and
        /// loses that detail. Rows whose detail differs from default or already belongs to the
        /// inquiry keep their state, and every level is visited.
        /// </summary>
        private void SetRoodNodesAndAllChildrenCheckStateIndeterminate(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                FieldTypeOptionNode nodeData = (FieldTypeOptionNode) this.treeFieldTypeOptions.GetDataRecordByNode(node);

                bool nodeDataEquals = nodeData.IsInquiryDetEqualToDefault();
                bool inqDetExists = this._inquiry.Childs().Contains(nodeData.InquiryDet);

                if (nodeData.InquiryDet == null || (nodeDataEquals && !inqDetExists))
                {
                    this.SetTreeListNodeCheckState(node, CheckState.Indeterminate);

                    if (nodeData.InquiryDet != null)
                    {
                        nodeData.InquiryDet.MarkForDBDelete = true;
                        nodeData.InquiryDet.Delete();
                        nodeData.InquiryDet = null;
                    }
                }

                if (node.HasChildren)
                {
                    this.SetRoodNodesAndAllChildrenCheckStateIndeterminate(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Used when a single leaf is chosen: every other top-level row, every not-checked row and
        /// the leaf's own parent become unchecked, and the walk descends into every row that is not
        /// checked, so checked deeper rows other than that parent keep their state and subtree.
        /// </summary>
        private void SetCheckStateOfAllNodesExceptOneLeafNode(TreeListNodes nodes, TreeListNode leafNode)
        {
            foreach (TreeListNode node in nodes)
            {
                if (!node.Equals(leafNode))
                {
                    if (node.Level == 0 || node.CheckState != CheckState.Checked || node.Equals(leafNode.ParentNode))
                    {
                        this.SetTreeListNodeCheckState(node, CheckState.Unchecked);
                    }

                    if (node.HasChildren)
                    {
                        if (node.CheckState != CheckState.Checked)
                        {
                            this.SetCheckStateOfAllNodesExceptOneLeafNode(node.Nodes, leafNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts direct children whose visible state is checked; a row without children gives 0.
        /// </summary>
        private int GetCheckedChildNodesCount(TreeListNode node)
        {
            int count = 0;

            if (node.HasChildren)
            {
                foreach (TreeListNode n in node.Nodes)
                {
                    if (n.CheckState == CheckState.Checked)
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        #endregion

        #region Treelist Events

        /// <summary>
        /// Replaces the tree's own toggling: every branch sets e.State itself, so a click always
        /// goes between checked and unchecked and never to indeterminate, and related rows are
        /// updated to match. Rows fall into categories (deeper with children), top-level rows and
        /// leaves (deeper without children). EndUpdate and RefreshDataSource in the finally repaint
        /// the rows and recompute cell values such as the weighting text.
        /// </summary>
        private void treeFieldTypeOptions_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            this.treeFieldTypeOptions.BeginUpdate();

            try
            {
                if (e.Node.Level > 0 && e.Node.HasChildren)
                {
                    // Checking a category makes its not-checked descendants indeterminate and
                    // clears other rows as SetParentNodeChecked does, so a category replaces
                    // earlier choices elsewhere.
                    if (e.Node.CheckState != CheckState.Checked)
                    {
                        e.State = CheckState.Checked;
                        this.SetTreeListNodeCheckState(e.Node, CheckState.Checked);

                        this.SetChildrenNodeCheckStateWhenNotChecked(e.Node.Nodes, CheckState.Indeterminate);
                        this.SetParentNodeChecked(this.treeFieldTypeOptions.Nodes, e.Node, CheckState.Unchecked);
                    }
                    else
                    {
                        e.State = CheckState.Unchecked;
                        this.SetTreeListNodeCheckState(e.Node, CheckState.Unchecked);
                        this.SetChildrenNodeCheckStateWhenNotChecked(e.Node.Nodes, CheckState.Unchecked);
                    }
                }
                else if (e.Node.Level == 0)
                {
                    // Checking a top-level row leaves other top-level rows as they are; its
                    // descendants become indeterminate unless they carry their own non-default
                    // detail or one already in the inquiry.
                    if (e.Node.CheckState != CheckState.Checked)
                    {
                        e.State = CheckState.Checked;
                        this.SetTreeListNodeCheckState(e.Node, CheckState.Checked);

                        this.SetRoodNodesAndAllChildrenCheckStateIndeterminate(e.Node.Nodes);
                    }
                    else
                    {
                        e.State = CheckState.Unchecked;
                        this.SetTreeListNodeCheckState(e.Node, CheckState.Unchecked);

                        this.SetChildrenNodeCheckStateWhenNotChecked(e.Node.Nodes, CheckState.Unchecked);
                    }
                }
                else if (!e.Node.HasChildren)
                {
                    // Checking a leaf clears other choices but keeps its checked siblings; if
                    // every sibling is then checked and none has a non-default detail or is part
                    // of a selection, the parent is checked and its children shown indeterminate
                    // instead. With three default leaves of which two are checked, checking the
                    // third collapses them into the parent.
                    if (e.Node.CheckState != CheckState.Checked)
                    {
                        e.State = CheckState.Checked;
                        this.SetTreeListNodeCheckState(e.Node, CheckState.Checked);

                        this.SetCheckStateOfAllNodesExceptOneLeafNode(this.treeFieldTypeOptions.Nodes, e.Node);
                        FieldTypeOptionNode parentNodeData = (FieldTypeOptionNode) this.treeFieldTypeOptions.GetDataRecordByNode(e.Node.ParentNode);

                        if (parentNodeData != null && parentNodeData.CheckedChildsCount == parentNodeData.ChildCount && parentNodeData.InquiryDetNotEqualToDefaultChildsCount == 0 && parentNodeData.InquiryDetPartOfSelectionChildsCount == 0)
                        {
                            this.SetTreeListNodeCheckState(e.Node.ParentNode, CheckState.Checked);
                            this.SetChildrenNodeCheckState(e.Node.ParentNode.Nodes, CheckState.Indeterminate);
                        }
                    }
                    else
                    {
                        // Unchecking a leaf returns its parent to checked when no option below
                        // that parent, at any depth, is part of a selection or differs from
                        // default; with several children they become indeterminate, with one child
                        // the leaf stays unchecked.
                        e.State = CheckState.Unchecked;

                        this.SetTreeListNodeCheckState(e.Node, CheckState.Unchecked);

                        FieldTypeOptionNode parentNodeData = (FieldTypeOptionNode) this.treeFieldTypeOptions.GetDataRecordByNode(e.Node.ParentNode);

                        // The unchecked leaf has just lost its detail, so it no longer adds to
                        // either count.
                        if (this.GetChildFieldTypeOptionsCountWhichArePartOfSelection(parentNodeData.ChildNodes) == 0 && this.GetChildFieldTypeOptionsInquiryDetNotEqualToDefaultCount(parentNodeData.ChildNodes) == 0)
                        {
                            if (e.Node.ParentNode.Nodes.Count > 1)
                            {
                                this.SetTreeListNodeCheckState(e.Node.ParentNode, CheckState.Checked);
                                this.SetRoodNodesAndAllChildrenCheckStateIndeterminate(e.Node.ParentNode.Nodes);
                            }
                            else if (e.Node.ParentNode.Nodes.Count == 1)
                            {
                                this.SetTreeListNodeCheckState(e.Node.ParentNode, CheckState.Checked);
                                e.State = CheckState.Unchecked;
                            }
                        }
                    }
                }
            }
            finally
            {
                this.treeFieldTypeOptions.EndUpdate();
                this.treeFieldTypeOptions.RefreshDataSource();
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Keeps the two panels at half the width each, since the splitter itself is fixed.
        /// </summary>
        private void ISREstateTypeForm_Resize(object sender, EventArgs e)
        {
            this.splitContainerControl1.SplitterPosition = this.splitContainerControl1.Width / 2;
        }

        /// <summary>
        /// Clicking a row selects its assist only when it is not checked yet, so clicking the
        /// current row keeps the tree's check states. The row handle is mapped to a list index
        /// because the grid sorts by caption.
        /// </summary>
        private void gvEmsk_RowClick(object sender, RowClickEventArgs e)
        {
            PropertyAssistGridItem item = this._propAssistList.ElementAt(this.gvEmsk.GetDataSourceRowIndex(e.RowHandle));

            if (item != null)
            {
                if (item.Checked == false)
                {
                    item.Checked = true;
                    this._selectedPropertyAssist = item.PropertyAssist;
                    this.rebuildFieldTypePanel();
                }
            }
        }

        #region Gewichtung

        /// <summary>
        /// Before the weighting popup opens, the first selected row gets a default detail if it has
        /// none, and the weighting control is bound to that detail, sized and placed in the popup
        /// container. With no selected row the popup opens without rebinding the control.
        /// </summary>
        private void ItemPopupContainerEditWeightning_QueryPopUp(object sender, CancelEventArgs e)
        {
            if (this.treeFieldTypeOptions.Selection.Count > 0)
            {
                FieldTypeOptionNode node = (FieldTypeOptionNode) treeFieldTypeOptions.GetDataRecordByNode(this.treeFieldTypeOptions.Selection[0]);

                if (node.InquiryDet == null)
                {
                    node.InquiryDet = this.CreateInquiryDetByFieldTypeDefault(node);
                }

                this._cntWeigth.InquiryDet = node.InquiryDet;

                this._cntWeigth.Dock = DockStyle.Fill;

                this.popupContainerWeighting.Size = WeightingControl.PopupContainerSize;

                popupContainerWeighting.Controls.Add(_cntWeigth);
            }
        }

        /// <summary>
        /// After the popup closes, a focused row whose detail no longer matches its field type
        /// default is checked and other choices are cleared as for a chosen leaf; the refresh shows
        /// the new weighting text and state image.
        /// </summary>
        private void ItemPopupContainerEditWeightning_CloseUp(object sender, CloseUpEventArgs e)
        {
            FieldTypeOptionNode node = (FieldTypeOptionNode) treeFieldTypeOptions.GetDataRecordByNode(this.treeFieldTypeOptions.FocusedNode);

            if (!node.IsInquiryDetEqualToDefault())
            {
                this.SetTreeListNodeCheckState(this.treeFieldTypeOptions.FocusedNode, CheckState.Checked);
                this.SetCheckStateOfAllNodesExceptOneLeafNode(this.treeFieldTypeOptions.Nodes, this.treeFieldTypeOptions.FocusedNode);
            }

            this.treeFieldTypeOptions.RefreshDataSource();
        }

        #endregion

        /// <summary>
        /// Draws the node check boxes with the module's own images, the grayed picture standing for
        /// indeterminate.
        /// </summary>
        private void treeFieldTypeOptions_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            CheckObjectInfoArgs args = (CheckObjectInfoArgs) e.ObjectArgs;
            args.CheckStyle = CheckStyles.UserDefined;
            args.PictureChecked = Resources.checkbox_checked;
            args.PictureUnchecked = Resources.checkbox_unchecked;
            args.PictureGrayed = Resources.checkbox_intermediate;
        }

        /// <summary>
        /// Picks the row's weighting icon from the detail's Quantifier: no detail or 0 shows none,
        /// 8 shows image 0, other values above 5 show image 2, values below 5 show image 1, and
        /// exactly 5 shows none. For example 3 gives image 1 and 7 gives image 2.
        /// </summary>
        private void treeFieldTypeOptions_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            FieldTypeOptionNode fToNode = (FieldTypeOptionNode) this.treeFieldTypeOptions.GetDataRecordByNode(e.Node);

            if (fToNode.InquiryDet != null && fToNode.InquiryDet.Quantifier != 0)
            {
                if (fToNode.InquiryDet.Quantifier > 5)
                {
                    if (fToNode.InquiryDet.Quantifier == 8)
                    {
                        e.Node.StateImageIndex = 0;
                    }
                    else
                    {
                        e.Node.StateImageIndex = 2;
                    }
                }
                else
                {
                    if (fToNode.InquiryDet.Quantifier < 5)
                    {
                        e.Node.StateImageIndex = 1;
                    }
                    else
                    {
                        e.Node.StateImageIndex = -1;
                    }
                }
            }
            else
            {
                e.Node.StateImageIndex = -1;
            }
        }

        /// <summary>
        /// Maps radio positions back to trade types; an index outside 0 to 2, such as -1 for no
        /// selection, leaves _tradeType unchanged.
        /// </summary>
        private void radioGroupVendingType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.radioGroupVendingType.SelectedIndex)
            {
                case 0:
                    this._tradeType = TradeType.Purchase;
                    break;
                case 1:
                    this._tradeType = TradeType.Rent;
                    break;
                case 2:
                    this._tradeType = TradeType.PurchaseRent;
                    break;
            }
        }

        #region FieldTypeOptionsGFunctions

        /// <summary>
        /// Counts, across the whole tree except the invisible root, options whose detail is part of
        /// a selection; like the helpers below it reads node data, not visible check states.
        /// </summary>
        private int GetFieldTypeOptionsCountWhichArePartOfSelection()
        {
            return this._fieldTypeOptionsList.Count(a => { return a.IsInquiryDetPartOfSelection; });
        }

        /// <summary>
        /// An option without a detail counts as equal to default, so it is not counted.
        /// </summary>
        private int GetFieldTypeOptionsInquiryDetNotEqualToDefaultCount()
        {
            return this._fieldTypeOptionsList.Count(a => { return !a.IsInquiryDetEqualToDefault(); });
        }

        private List<FieldTypeOptionNode> GetFieldTypeOptionsByLevel(int level)
        {
            List<FieldTypeOptionNode> list = new List<FieldTypeOptionNode>();

            list.AddRange(this._fieldTypeOptionsList.Where(a => { return a.Level == level; }));

            return list;
        }

        /// <summary>
        /// Maps the check state onto the nodes' Checked: true for Checked, null for Indeterminate,
        /// false for Unchecked.
        /// </summary>
        private List<FieldTypeOptionNode> GetFieldTypeOptionsByLevelAndCheckState(int level, CheckState state)
        {
            List<FieldTypeOptionNode> list = new List<FieldTypeOptionNode>();

            switch (state)
            {
                case CheckState.Checked:
                    list.AddRange(this._fieldTypeOptionsList.Where(a => { return a.Level == level && a.Checked != null && a.Checked.Value; }));
                    break;

                case CheckState.Indeterminate:
                    list.AddRange(this._fieldTypeOptionsList.Where(a => { return a.Level == level && !a.Checked.HasValue; }));
                    break;

                case CheckState.Unchecked:
                    list.AddRange(this._fieldTypeOptionsList.Where(a => { return a.Level == level && a.Checked != null && !a.Checked.Value; }));
                    break;
            }

            return list;
        }

        private int GetFieldTypeOptionsCountByLevel(int level)
        {
            return this._fieldTypeOptionsList.Count(a => { return a.Level == level; });
        }

        /// <summary>
        /// Same mapping as the list variant, returning only the count.
        /// </summary>
        private int GetFieldTypeOptionsCountByLevelAndCheckState(int level, CheckState state)
        {
            int count = 0;

            switch (state)
            {
                case CheckState.Checked:
                    count = this._fieldTypeOptionsList.Count(a => { return a.Level == level && a.Checked != null && a.Checked.Value; });
                    break;

                case CheckState.Indeterminate:
                    count = this._fieldTypeOptionsList.Count(a => { return a.Level == level && !a.Checked.HasValue; });
                    break;

                case CheckState.Unchecked:
                    count = this._fieldTypeOptionsList.Count(a => { return a.Level == level && a.Checked != null && !a.Checked.Value; });
                    break;
            }

            return count;
        }

        /// <summary>
        /// Max throws InvalidOperationException on an empty list, that is, before any options have
        /// been built or when the last build found none.
        /// </summary>
        private int GetFieldTypeOptionsMaxLevel()
        {
            return this._fieldTypeOptionsList.Max(a => { return a.Level; });
        }

        /// <summary>
        /// Counts the given nodes and all their descendants whose detail is part of a selection;
        /// null or empty input gives 0.
        /// </summary>
        private int GetChildFieldTypeOptionsCountWhichArePartOfSelection(List<FieldTypeOptionNode> list)
        {
            int count = 0;

            if (list != null && list.Count > 0)
            {
                count = list.Count(a => { return a.IsInquiryDetPartOfSelection; });

                foreach (FieldTypeOptionNode node in list)
                {
                    if (node.ChildCount > 0)
                    {
                        count += this.GetChildFieldTypeOptionsCountWhichArePartOfSelection(node.ChildNodes);
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Same recursive walk, counting details that differ from their field type default.
        /// </summary>
        private int GetChildFieldTypeOptionsInquiryDetNotEqualToDefaultCount(List<FieldTypeOptionNode> list)
        {
            int count = 0;

            if (list != null && list.Count > 0)
            {
                count = list.Count(a => { return !a.IsInquiryDetEqualToDefault(); });

                foreach (FieldTypeOptionNode node in list)
                {
                    if (node.ChildCount > 0)
                    {
                        count += this.GetChildFieldTypeOptionsInquiryDetNotEqualToDefaultCount(node.ChildNodes);
                    }
                }
            }

            return count;
        }

        #endregion

        #region Node

        /// <summary>
        /// Data record behind each tree row, exposed to the tree through IVirtualTreeListData,
        /// which only reads from it. It holds the option, the inquiry detail being edited for it
        /// and a tri-state Checked that mirrors the row's check box.
        /// </summary>
        private class FieldTypeOptionNode : TreeList.IVirtualTreeListData
        {
            /// <summary>
            /// Untyped child list handed to the tree; _childNodes holds the same nodes typed, and
            /// the constructor appends to both so they stay aligned.
            /// </summary>
            protected ArrayList _childrenCore = new ArrayList();

            private List<FieldTypeOptionNode> _childNodes = new List<FieldTypeOptionNode>();

            /// <summary>
            /// Taken from the option; stays null for the invisible root, which has no option.
            /// </summary>
            private ISRRootNode _root;

            private bool? _checked = null;

            #region Properties

            /// <summary>
            /// True when the node has a detail and that detail has a parent; the form calls this
            /// being part of a selection.
            /// </summary>
            public bool IsInquiryDetPartOfSelection
            {
                get
                {
                    if (this.InquiryDet == null)
                    {
                        return false;
                    }
                    else
                    {
                        return this.InquiryDet.Parent() != null;
                    }
                }
            }

            /// <summary>
            /// Options directly under the invisible root count as Root whether or not they have
            /// children, so a childless top-level option is never a Leaf and keeps its detail when
            /// unchecked.
            /// </summary>
            public NodeType NodeType
            {
                get
                {
                    if (this.ParentNode == null || this.ParentNode.ParentNode == null)
                    {
                        return NodeType.Root;
                    }
                    else if (this.ChildCount > 0)
                    {
                        return NodeType.Cathegory;
                    }
                    else
                    {
                        return NodeType.Leaf;
                    }
                }
            }

            /// <summary>
            /// Depth below the invisible root, 0 for top-level options and for the root itself; a
            /// child of a top-level option has Level 1 and its child Level 2.
            /// </summary>
            public int Level
            {
                get
                {
                    if (this.ParentNode == null || this.ParentNode.ParentNode == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return this.ParentNode.Level + 1;
                    }
                }
            }

            public int InquiryDetNotEqualToDefaultChildsCount
            {
                get { return this._childNodes.Count(a => { return !a.IsInquiryDetEqualToDefault(); }); }
            }

            public int InquiryDetPartOfSelectionChildsCount
            {
                get { return this._childNodes.Count(a => { return a.IsInquiryDetPartOfSelection; }); }
            }

            public int IndeterminateChildsCount
            {
                get { return this._childNodes.Count(a => { return !a.Checked.HasValue; }); }
            }

            public int UncheckedChildsCount
            {
                get { return this._childNodes.Count(a => { return a.Checked != null && !a.Checked.Value; }); }
            }

            public int CheckedChildsCount
            {
                get { return this._childNodes.Count(a => { return a.Checked != null && a.Checked.Value; }); }
            }

            public int ChildCount
            {
                get { return this._childNodes.Count; }
            }

            public FieldTypeOptionNode ParentNode { get; set; }

            public DSInquiryDet InquiryDet { get; set; }

            public DSFieldTypeOption FieldTypeOption { get; private set; }

            public string FieldTypeOptionDescription
            {
                get
                {
                    return this.FieldTypeOption.Description;
                }
            }

            /// <summary>
            /// Empty unless the detail's Quantifier differs from the field type default and is
            /// neither 0 nor 8; the caption then comes from the root's weight list, with the
            /// Quantifier cast to ISRWeightType.
            /// </summary>
            public string WeightningDescription
            {
                get
                {
                    string s = string.Empty;

                    if (this.InquiryDet != null && this.InquiryDet.Quantifier != 8 && this.InquiryDet.Quantifier != 0 && !this.IsInquiryDetEqualToDefault())
                    {
                        s = this._root.WeightList.GetByWeightType((ISRWeightType) this.InquiryDet.Quantifier).Caption;
                    }

                    return s;
                }
            }

            /// <summary>
            /// True for checked, false for unchecked, null for indeterminate; a new node starts at
            /// null.
            /// </summary>
            public bool? Checked
            {
                get
                {
                    return this._checked;
                }
                set
                {
                    this._checked = value;
                }
            }

            /// <summary>
            /// Quantifier 8 gets its own handling throughout: struck-through text, state image 0
            /// and no weighting caption.
            /// </summary>
            public bool MustNot
            {
                get
                {
                    return this.InquiryDet != null && this.InquiryDet.Quantifier == 8;
                }
            }

            public List<FieldTypeOptionNode> ChildNodes
            {
                get { return this._childNodes; }
            }

            #endregion

            /// <summary>
            /// A null parent makes the invisible root; any other parent gets the new node appended
            /// to both its child lists, so creation order is display order.
            /// </summary>
            public FieldTypeOptionNode(FieldTypeOptionNode parentNode, DSFieldTypeOption fieldTypeOption, DSInquiryDet inquiryDet)
            {
                this.ParentNode = parentNode;
                this.FieldTypeOption = fieldTypeOption;

                if (fieldTypeOption != null)
                {
                    this._root = fieldTypeOption.Root();
                }

                this.InquiryDet = inquiryDet;

                if (this.ParentNode != null)
                {
                    this.ParentNode._childrenCore.Add(this);
                    this.ParentNode.ChildNodes.Add(this);
                }
            }

            /// <summary>
            /// True when there is no detail or its field type cannot be found; otherwise true only
            /// when the must flag matches and Quantifier equals Loading plus one. With Loading 2
            /// and Must false, a detail with Quantifier 3 and no must flag is default, and raising
            /// Quantifier to 4 makes it differ.
            /// </summary>
            public bool IsInquiryDetEqualToDefault()
            {
                bool equals = true;

                if (this.InquiryDet != null)
                {
                    DSFieldType fieldType = this._root.DataSet.FieldTypes.Childs().FirstOrDefault(a => { return a.FieldTypeDSN == this.InquiryDet.FieldTypeDSN; });

                    if (fieldType != null)
                    {
                        equals = fieldType.Must == this.InquiryDet.IsMustField && fieldType.Loading + 1 == this.InquiryDet.Quantifier;
                    }
                }

                return equals;
            }

            #region IVirtualTreeListData Member (ReadOnly)

            /// <summary>
            /// The tree asks each node for its children; the invisible root's list gives the
            /// top-level rows.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
            {
                info.Children = this._childrenCore;
            }

            /// <summary>
            /// Only the description and weighting columns get values; the popup button column gets
            /// none.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
            {
                if (info.Column.FieldName.Equals("FieldTypeOptionDescription"))
                {
                    info.CellData = this.FieldTypeOptionDescription;
                }
                else if (info.Column.FieldName.Equals("WeightningDescription"))
                {
                    info.CellData = this.WeightningDescription;
                }
            }

            /// <summary>
            /// Edits never come back through the tree; the weighting popup changes the detail
            /// directly.
            /// </summary>
            void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
            {
                // nop
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Grid row that behaves like a radio button across the shared list: checking one item
        /// unchecks every other, and unchecking is refused while no other item is checked.
        /// </summary>
        private class PropertyAssistGridItem : INotifyPropertyChanged
        {
            private BindingList<PropertyAssistGridItem> _gridItemsList;
            private bool _checked;

            public event PropertyChangedEventHandler PropertyChanged;

            public bool Checked
            {
                get
                {
                    return this._checked;
                }
                set
                {
                    // Setting the current value again does nothing and raises no event.
                    if (value != this._checked)
                    {
                        if (value == true)
                        {
                            this._checked = value;
                            // The change event fires before the others are cleared; each cleared
                            // item's own setter then sees this one checked and so accepts being
                            // unchecked.
                            this.notifPropertyChanged("Checked");

                            foreach (PropertyAssistGridItem item in this._gridItemsList)
                            {
                                if (!item.Equals(this) && item.Checked)
                                {
                                    item.Checked = false;
                                }
                            }
                        }
                        else
                        {
                            bool nomoreChecked = true;

                            foreach (PropertyAssistGridItem item in this._gridItemsList)
                            {
                                if (!item.Equals(this) && item.Checked)
                                {
                                    nomoreChecked = false;
                                }
                            }

                            // Unchecking the only checked row leaves it checked without an event,
                            // so once a row is checked one always stays checked.
                            if (!nomoreChecked)
                            {
                                this._checked = false;
                                this.notifPropertyChanged("Checked");
                            }
                        }
                    }
                }
            }

            public DSPropertyAssist PropertyAssist { get; private set; }

            public PropertyAssistGridItem(BindingList<PropertyAssistGridItem> gridItemsList, DSPropertyAssist propertyAssist)
            {
                this._gridItemsList = gridItemsList;
                this.PropertyAssist = propertyAssist;
            }

            /// <summary>
            /// Copies the handler first so a handler removed between the test and the call is not
            /// invoked as null.
            /// </summary>
            private void notifPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = this.PropertyChanged;

                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Empties the form's lists and disposes the weighting control when the dialog closes.
        /// </summary>
        private void ISREstateTypeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this._unusedDets != null)
            {
                this._unusedDets.Clear();
            }

            if (this._propAssistList != null)
            {
                this._propAssistList.Clear();
            }

            if (this._fieldTypeOptionsList != null)
            {
                this._fieldTypeOptionsList.Clear();
            }

            if (this._cntWeigth != null)
            {
                this._cntWeigth.Dispose();
            }
        }

        /// <summary>
        /// Disposing the components container also releases the image collections it owns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout: OK and Cancel set the dialog result and serve as accept and cancel
        /// buttons, the grid is sorted by caption with a radio-style check column, the tree shows
        /// check boxes that allow an indeterminate state and a popup button only on the focused
        /// row, and the form's event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ISREstateTypeForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btOk = new DevExpress.XtraEditors.SimpleButton();
            this.btCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pncTop = new DevExpress.XtraEditors.PanelControl();
            this.radioGroupVendingType = new DevExpress.XtraEditors.RadioGroup();
            this.imageCollectionRadioButtons = new DevExpress.Utils.ImageCollection(this.components);
            this.popupContainerWeighting = new DevExpress.XtraEditors.PopupContainerControl();
            this.pncEmsk = new DevExpress.XtraEditors.PanelControl();
            this.gcEmsk = new DevExpress.XtraGrid.GridControl();
            this.gvEmsk = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPropAssistChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ricEmsk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colPropAssistCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pnlEstateTypes = new DevExpress.XtraEditors.PanelControl();
            this.treeFieldTypeOptions = new BelteRel.ISR.MainModule.ComponentModel.Controls.ISRTreeList();
            this.treeColDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeColWeightning = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeColPopUp = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ItemPopupContainerEditWeightning = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.imageCollectionWeightningImages = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpItemPopupContainerEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).BeginInit();
            this.pncTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupVendingType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionRadioButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerWeighting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncEmsk)).BeginInit();
            this.pncEmsk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcEmsk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEmsk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricEmsk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEstateTypes)).BeginInit();
            this.pnlEstateTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeFieldTypeOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemPopupContainerEditWeightning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionWeightningImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpItemPopupContainerEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btOk);
            this.panelControl1.Controls.Add(this.btCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 498);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(5);
            this.panelControl1.Size = new System.Drawing.Size(792, 39);
            this.panelControl1.TabIndex = 1;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btOk.Appearance.Options.UseFont = true;
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(533, 6);
            this.btOk.Name = "btOk";
            this.btOk.Padding = new System.Windows.Forms.Padding(5);
            this.btOk.Size = new System.Drawing.Size(120, 25);
            this.btOk.TabIndex = 3;
            this.btOk.Text = "Übernehmen";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btCancel.Appearance.Options.UseFont = true;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(660, 6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Padding = new System.Windows.Forms.Padding(5);
            this.btCancel.Size = new System.Drawing.Size(120, 25);
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "Abbrechen";
            // 
            // pncTop
            // 
            this.pncTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncTop.Controls.Add(this.radioGroupVendingType);
            this.pncTop.Controls.Add(this.popupContainerWeighting);
            this.pncTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncTop.Location = new System.Drawing.Point(0, 0);
            this.pncTop.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncTop.Name = "pncTop";
            this.pncTop.Size = new System.Drawing.Size(792, 41);
            this.pncTop.TabIndex = 2;
            // 
            // radioGroupVendingType
            // 
            this.radioGroupVendingType.Location = new System.Drawing.Point(12, 12);
            this.radioGroupVendingType.Name = "radioGroupVendingType";
            this.radioGroupVendingType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupVendingType.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupVendingType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupVendingType.Properties.HtmlImages = this.imageCollectionRadioButtons;
            this.radioGroupVendingType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Kauf"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Miete"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Kauf/Miete")});
            this.radioGroupVendingType.Size = new System.Drawing.Size(291, 23);
            this.radioGroupVendingType.TabIndex = 14;
            this.radioGroupVendingType.SelectedIndexChanged += new System.EventHandler(this.radioGroupVendingType_SelectedIndexChanged);
            // 
            // imageCollectionRadioButtons
            // 
            this.imageCollectionRadioButtons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionRadioButtons.ImageStream")));
            this.imageCollectionRadioButtons.Images.SetKeyName(0, "radio_button_not_selected.png");
            this.imageCollectionRadioButtons.Images.SetKeyName(1, "radio_button_selected.png");
            // 
            // popupContainerWeighting
            // 
            this.popupContainerWeighting.AutoSize = true;
            this.popupContainerWeighting.Location = new System.Drawing.Point(724, 12);
            this.popupContainerWeighting.Name = "popupContainerWeighting";
            this.popupContainerWeighting.Size = new System.Drawing.Size(56, 23);
            this.popupContainerWeighting.TabIndex = 13;
            // 
            // pncEmsk
            // 
            this.pncEmsk.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncEmsk.Controls.Add(this.gcEmsk);
            this.pncEmsk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pncEmsk.Location = new System.Drawing.Point(0, 0);
            this.pncEmsk.Name = "pncEmsk";
            this.pncEmsk.Size = new System.Drawing.Size(250, 451);
            this.pncEmsk.TabIndex = 4;
            // 
            // gcEmsk
            // 
            this.gcEmsk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcEmsk.Location = new System.Drawing.Point(0, 0);
            this.gcEmsk.MainView = this.gvEmsk;
            this.gcEmsk.Name = "gcEmsk";
            this.gcEmsk.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricEmsk});
            this.gcEmsk.Size = new System.Drawing.Size(250, 451);
            this.gcEmsk.TabIndex = 1;
            this.gcEmsk.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvEmsk});
            // 
            // gvEmsk
            // 
            this.gvEmsk.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPropAssistChecked,
            this.colPropAssistCaption});
            this.gvEmsk.GridControl = this.gcEmsk;
            this.gvEmsk.Name = "gvEmsk";
            this.gvEmsk.OptionsCustomization.AllowFilter = false;
            this.gvEmsk.OptionsCustomization.AllowGroup = false;
            this.gvEmsk.OptionsMenu.EnableColumnMenu = false;
            this.gvEmsk.OptionsMenu.EnableFooterMenu = false;
            this.gvEmsk.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvEmsk.OptionsView.ShowColumnHeaders = false;
            this.gvEmsk.OptionsView.ShowGroupPanel = false;
            this.gvEmsk.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvEmsk.OptionsView.ShowIndicator = false;
            this.gvEmsk.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvEmsk.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPropAssistCaption, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvEmsk.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gvEmsk_RowClick);
            // 
            // colPropAssistChecked
            // 
            this.colPropAssistChecked.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.colPropAssistChecked.AppearanceCell.Options.UseFont = true;
            this.colPropAssistChecked.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colPropAssistChecked.AppearanceHeader.Options.UseFont = true;
            this.colPropAssistChecked.Caption = "Markiert";
            this.colPropAssistChecked.ColumnEdit = this.ricEmsk;
            this.colPropAssistChecked.FieldName = "Checked";
            this.colPropAssistChecked.Name = "colPropAssistChecked";
            this.colPropAssistChecked.OptionsColumn.AllowMove = false;
            this.colPropAssistChecked.OptionsColumn.AllowShowHide = false;
            this.colPropAssistChecked.OptionsColumn.AllowSize = false;
            this.colPropAssistChecked.OptionsColumn.FixedWidth = true;
            this.colPropAssistChecked.OptionsColumn.ShowCaption = false;
            this.colPropAssistChecked.Visible = true;
            this.colPropAssistChecked.VisibleIndex = 0;
            this.colPropAssistChecked.Width = 20;
            // 
            // ricEmsk
            // 
            this.ricEmsk.AutoHeight = false;
            this.ricEmsk.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.ricEmsk.ImageIndexChecked = 1;
            this.ricEmsk.ImageIndexUnchecked = 0;
            this.ricEmsk.Images = this.imageCollectionRadioButtons;
            this.ricEmsk.Name = "ricEmsk";
            this.ricEmsk.RadioGroupIndex = 1;
            this.ricEmsk.EditValueChanged += new System.EventHandler(this.ricEmsk_EditValueChanged);
            // 
            // colPropAssistCaption
            // 
            this.colPropAssistCaption.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.colPropAssistCaption.AppearanceCell.Options.UseFont = true;
            this.colPropAssistCaption.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colPropAssistCaption.AppearanceHeader.Options.UseFont = true;
            this.colPropAssistCaption.Caption = "Bezeichnung";
            this.colPropAssistCaption.FieldName = "PropertyAssist.Name";
            this.colPropAssistCaption.Name = "colPropAssistCaption";
            this.colPropAssistCaption.OptionsColumn.AllowEdit = false;
            this.colPropAssistCaption.OptionsColumn.ReadOnly = true;
            this.colPropAssistCaption.Visible = true;
            this.colPropAssistCaption.VisibleIndex = 1;
            this.colPropAssistCaption.Width = 199;
            // 
            // pnlEstateTypes
            // 
            this.pnlEstateTypes.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlEstateTypes.Controls.Add(this.treeFieldTypeOptions);
            this.pnlEstateTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEstateTypes.Location = new System.Drawing.Point(0, 0);
            this.pnlEstateTypes.Name = "pnlEstateTypes";
            this.pnlEstateTypes.Size = new System.Drawing.Size(513, 451);
            this.pnlEstateTypes.TabIndex = 5;
            // 
            // treeFieldTypeOptions
            // 
            this.treeFieldTypeOptions.Appearance.EvenRow.BackColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.EvenRow.BorderColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.EvenRow.Options.UseBackColor = true;
            this.treeFieldTypeOptions.Appearance.EvenRow.Options.UseBorderColor = true;
            this.treeFieldTypeOptions.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.FocusedCell.BorderColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeFieldTypeOptions.Appearance.FocusedCell.Options.UseBorderColor = true;
            this.treeFieldTypeOptions.Appearance.FocusedRow.BackColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.FocusedRow.BorderColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeFieldTypeOptions.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.treeFieldTypeOptions.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.HideSelectionRow.BorderColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeFieldTypeOptions.Appearance.HideSelectionRow.Options.UseBorderColor = true;
            this.treeFieldTypeOptions.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.OddRow.BorderColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.OddRow.Options.UseBackColor = true;
            this.treeFieldTypeOptions.Appearance.OddRow.Options.UseBorderColor = true;
            this.treeFieldTypeOptions.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.Row.BorderColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.Row.Options.UseBackColor = true;
            this.treeFieldTypeOptions.Appearance.Row.Options.UseBorderColor = true;
            this.treeFieldTypeOptions.Appearance.SelectedRow.BackColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.SelectedRow.BorderColor = System.Drawing.Color.White;
            this.treeFieldTypeOptions.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeFieldTypeOptions.Appearance.SelectedRow.Options.UseBorderColor = true;
            this.treeFieldTypeOptions.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeColDescription,
            this.treeColWeightning,
            this.treeColPopUp});
            this.treeFieldTypeOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFieldTypeOptions.Location = new System.Drawing.Point(0, 0);
            this.treeFieldTypeOptions.Name = "treeFieldTypeOptions";
            this.treeFieldTypeOptions.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.treeFieldTypeOptions.OptionsView.ShowButtons = false;
            this.treeFieldTypeOptions.OptionsView.ShowCheckBoxes = true;
            this.treeFieldTypeOptions.OptionsView.ShowColumns = false;
            this.treeFieldTypeOptions.OptionsView.ShowHorzLines = false;
            this.treeFieldTypeOptions.OptionsView.ShowIndicator = false;
            this.treeFieldTypeOptions.OptionsView.ShowVertLines = false;
            this.treeFieldTypeOptions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ItemPopupContainerEditWeightning});
            this.treeFieldTypeOptions.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            this.treeFieldTypeOptions.Size = new System.Drawing.Size(513, 451);
            this.treeFieldTypeOptions.StateImageList = this.imageCollectionWeightningImages;
            this.treeFieldTypeOptions.TabIndex = 0;
            this.treeFieldTypeOptions.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeFieldTypeOptions_GetStateImage);
            this.treeFieldTypeOptions.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeFieldTypeOptions_NodeCellStyle);
            this.treeFieldTypeOptions.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.treeFieldTypeOptions_BeforeCollapse);
            this.treeFieldTypeOptions.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeFieldTypeOptions_BeforeCheckNode);
            this.treeFieldTypeOptions.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.treeFieldTypeOptions_CustomDrawNodeCheckBox);
            this.treeFieldTypeOptions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeFieldTypeOptions_MouseMove);
            // 
            // treeColDescription
            // 
            this.treeColDescription.Caption = "treeColDescription";
            this.treeColDescription.FieldName = "FieldTypeOptionDescription";
            this.treeColDescription.MinWidth = 46;
            this.treeColDescription.Name = "treeColDescription";
            this.treeColDescription.OptionsColumn.AllowEdit = false;
            this.treeColDescription.OptionsColumn.AllowMove = false;
            this.treeColDescription.OptionsColumn.AllowSort = false;
            this.treeColDescription.Visible = true;
            this.treeColDescription.VisibleIndex = 0;
            this.treeColDescription.Width = 471;
            // 
            // treeColWeightning
            // 
            this.treeColWeightning.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.treeColWeightning.AppearanceCell.BorderColor = System.Drawing.Color.White;
            this.treeColWeightning.AppearanceCell.Options.UseBackColor = true;
            this.treeColWeightning.AppearanceCell.Options.UseBorderColor = true;
            this.treeColWeightning.AppearanceCell.Options.UseTextOptions = true;
            this.treeColWeightning.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.treeColWeightning.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.treeColWeightning.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.treeColWeightning.Caption = "treeColWeightning";
            this.treeColWeightning.FieldName = "WeightningDescription";
            this.treeColWeightning.MinWidth = 60;
            this.treeColWeightning.Name = "treeColWeightning";
            this.treeColWeightning.OptionsColumn.AllowEdit = false;
            this.treeColWeightning.OptionsColumn.AllowMove = false;
            this.treeColWeightning.OptionsColumn.AllowSort = false;
            this.treeColWeightning.OptionsColumn.FixedWidth = true;
            this.treeColWeightning.Visible = true;
            this.treeColWeightning.VisibleIndex = 1;
            this.treeColWeightning.Width = 90;
            // 
            // treeColPopUp
            // 
            this.treeColPopUp.Caption = "treeColPopUp";
            this.treeColPopUp.ColumnEdit = this.ItemPopupContainerEditWeightning;
            this.treeColPopUp.FieldName = "treeColPopUp";
            this.treeColPopUp.Name = "treeColPopUp";
            this.treeColPopUp.OptionsColumn.AllowMove = false;
            this.treeColPopUp.OptionsColumn.AllowSize = false;
            this.treeColPopUp.OptionsColumn.AllowSort = false;
            this.treeColPopUp.OptionsColumn.FixedWidth = true;
            this.treeColPopUp.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            this.treeColPopUp.Visible = true;
            this.treeColPopUp.VisibleIndex = 2;
            this.treeColPopUp.Width = 24;
            // 
            // ItemPopupContainerEditWeightning
            // 
            this.ItemPopupContainerEditWeightning.Appearance.BackColor = System.Drawing.Color.White;
            this.ItemPopupContainerEditWeightning.Appearance.BorderColor = System.Drawing.Color.White;
            this.ItemPopupContainerEditWeightning.Appearance.Options.UseBackColor = true;
            this.ItemPopupContainerEditWeightning.Appearance.Options.UseBorderColor = true;
            this.ItemPopupContainerEditWeightning.AppearanceDropDown.BackColor = System.Drawing.Color.White;
            this.ItemPopupContainerEditWeightning.AppearanceDropDown.BorderColor = System.Drawing.Color.White;
            this.ItemPopupContainerEditWeightning.AppearanceDropDown.Options.UseBackColor = true;
            this.ItemPopupContainerEditWeightning.AppearanceDropDown.Options.UseBorderColor = true;
            this.ItemPopupContainerEditWeightning.AppearanceFocused.BackColor = System.Drawing.Color.White;
            this.ItemPopupContainerEditWeightning.AppearanceFocused.BorderColor = System.Drawing.Color.White;
            this.ItemPopupContainerEditWeightning.AppearanceFocused.ForeColor = System.Drawing.Color.Transparent;
            this.ItemPopupContainerEditWeightning.AppearanceFocused.Options.UseBackColor = true;
            this.ItemPopupContainerEditWeightning.AppearanceFocused.Options.UseBorderColor = true;
            this.ItemPopupContainerEditWeightning.AppearanceFocused.Options.UseForeColor = true;
            this.ItemPopupContainerEditWeightning.AppearanceReadOnly.BackColor = System.Drawing.Color.White;
            this.ItemPopupContainerEditWeightning.AppearanceReadOnly.BorderColor = System.Drawing.Color.White;
            this.ItemPopupContainerEditWeightning.AppearanceReadOnly.Options.UseBackColor = true;
            this.ItemPopupContainerEditWeightning.AppearanceReadOnly.Options.UseBorderColor = true;
            this.ItemPopupContainerEditWeightning.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.White;
            serializableAppearanceObject1.BorderColor = System.Drawing.Color.White;
            serializableAppearanceObject1.ForeColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject1.Options.UseBorderColor = true;
            serializableAppearanceObject1.Options.UseForeColor = true;
            this.ItemPopupContainerEditWeightning.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::BelteRel.ISR.MainModule.Properties.Resources.zahnrad_14x12px, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, false)});
            this.ItemPopupContainerEditWeightning.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.ItemPopupContainerEditWeightning.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.ItemPopupContainerEditWeightning.Name = "ItemPopupContainerEditWeightning";
            this.ItemPopupContainerEditWeightning.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.NoBorder;
            this.ItemPopupContainerEditWeightning.PopupControl = this.popupContainerWeighting;
            this.ItemPopupContainerEditWeightning.PopupSizeable = false;
            this.ItemPopupContainerEditWeightning.ShowPopupCloseButton = false;
            this.ItemPopupContainerEditWeightning.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.ItemPopupContainerEditWeightning_QueryPopUp);
            this.ItemPopupContainerEditWeightning.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.ItemPopupContainerEditWeightning_CloseUp);
            // 
            // imageCollectionWeightningImages
            // 
            this.imageCollectionWeightningImages.ImageSize = new System.Drawing.Size(13, 13);
            this.imageCollectionWeightningImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionWeightningImages.ImageStream")));
            this.imageCollectionWeightningImages.Images.SetKeyName(0, "darf_nicht.png");
            this.imageCollectionWeightningImages.Images.SetKeyName(1, "gewichtung_hoch.png");
            this.imageCollectionWeightningImages.Images.SetKeyName(2, "gewichtung_niedrig.png");
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // rpItemPopupContainerEdit
            // 
            this.rpItemPopupContainerEdit.AutoHeight = false;
            this.rpItemPopupContainerEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.rpItemPopupContainerEdit.Name = "rpItemPopupContainerEdit";
            this.rpItemPopupContainerEdit.PopupFormMinSize = new System.Drawing.Size(90, 100);
            this.rpItemPopupContainerEdit.PopupFormSize = new System.Drawing.Size(900, 1000);
            this.rpItemPopupContainerEdit.ShowPopupCloseButton = false;
            this.rpItemPopupContainerEdit.UsePopupControlMinSize = true;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl1.IsSplitterFixed = true;
            this.splitContainerControl1.Location = new System.Drawing.Point(12, 43);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.pncEmsk);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.pnlEstateTypes);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(768, 451);
            this.splitContainerControl1.SplitterPosition = 250;
            this.splitContainerControl1.TabIndex = 14;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ISREstateTypeForm
            // 
            this.AcceptButton = this.btOk;
            this.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(792, 537);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.pncTop);
            this.Controls.Add(this.panelControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ISREstateTypeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Objektarten wählen";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ISREstateTypeForm_FormClosed);
            this.Load += new System.EventHandler(this.ISREstateTypeForm_Load);
            this.Resize += new System.EventHandler(this.ISREstateTypeForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).EndInit();
            this.pncTop.ResumeLayout(false);
            this.pncTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupVendingType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionRadioButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerWeighting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncEmsk)).EndInit();
            this.pncEmsk.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcEmsk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEmsk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricEmsk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEstateTypes)).EndInit();
            this.pnlEstateTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeFieldTypeOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemPopupContainerEditWeightning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionWeightningImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpItemPopupContainerEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

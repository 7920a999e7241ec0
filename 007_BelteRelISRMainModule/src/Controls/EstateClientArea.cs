/*
 * A grid view of the selection's result nodes. It shows one row per node of
 * Root.Selection.SelektionNodes, with two header counters for the node count and the DoOffer
 * count. The Load handler binds the grid and lookup, translates captions and subscribes to Root
 * events; the Disposed handler unsubscribes the same handlers. While the selection reports the
 * Frozen update state, the grid and both counters are held in BeginUpdate. Mouse handlers share
 * the hot-tracked row handle, which drives the hover colour in RowCellStyle and the cursor. Header
 * clicks either toggle DoOffer on every node or flip the sort on the hidden TotalRating column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BelteRel.ISR.MainModule.Controls.Base;
using BelteRel.ISR.MainModule.Selection;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Classic;

namespace BelteRel.ISR.MainModule.Controls
{
    /// <summary>
    /// Selektionstreffer Ansicht
    /// </summary>
    internal partial class EstateClientArea : ClientAreaBaseControl
    {
        /// <summary>
        /// Decides what the next click on the Anbieten header does: true sets DoOffer on every
        /// node, false clears it. Only header clicks flip it, so per-row checkbox edits leave it
        /// unchanged.
        /// </summary>
        bool _checkAll = true;

        private System.ComponentModel.BindingList<DataSet.Inquiries.DSInquiry> _inquiries = new System.ComponentModel.BindingList<DataSet.Inquiries.DSInquiry>();

        /// <summary>
        /// Handle of the row under the mouse; Int32.MinValue means no row, and it fails the &gt;= 0
        /// test in HotTrackRow.
        /// </summary>
        private int hotTrackRow = Int32.MinValue;

        /// <summary>
        /// Constructor
        /// </summary>
        public EstateClientArea()
        {
            this.InitializeComponent();

            // The debug log memo in Panel2 is shown only when a debugger is attached; otherwise
            // the splitter shows the grid panel alone.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                this.splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            }
        }

        #region Events
        private void EstateClientArea_Load(object sender, EventArgs e)
        {

            Root.LogMessage += new EventHandler<BelteRel.Common.Messaging.FFLogMsgEventArgs>(Root_LogMessage);
            Root.Selection.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Selection_PropertyChanged);

            this.Disposed += new EventHandler(EstateClientArea_Disposed);

            // Rows are ISRSelectionNode objects; getSelectionNodeByRow, the double-click handler
            // and the mouse-move handler all cast GetRow results to that type.
            this.gcMain.DataSource = Root.Selection.SelektionNodes;
            this.gcMain.AllowRestoreSelectionAndFocusedRow = DevExpress.Utils.DefaultBoolean.False;
            this.rpsLueOfferType.DataSource = Root.DocumentList.Childs();

            this.headerInfoCount.TitleSingle = Root.TranslateString("Interessent gefunden");
            this.headerInfoCount.TitleMultiple = Root.TranslateString("Interessenten gefunden");
            // The binding keeps the header value in step with the selection;
            // Selection_PropertyChanged also writes the same value directly.
            this.headerInfoCount.DataBindings.Add("Value", Root.Selection, "SelectionNodesCount");

            this.headerInfoDoOffer.DataBindings.Add("Value", Root.Selection, "SelectionDoOfferCount");
            // Translates the German titles set in the designer, rather than fixed strings as for
            // headerInfoCount.
            this.headerInfoDoOffer.TitleSingle = Root.TranslateString(this.headerInfoDoOffer.TitleSingle);
            this.headerInfoDoOffer.TitleMultiple = Root.TranslateString(this.headerInfoDoOffer.TitleMultiple);

            Root.Selection.UpdateStateChanged += new EventHandler<FFUpdateStateEventArgs>(this.Selection_UpdateStateChanged);

            if (Root.FFApplication != null)
            {
                Root.FFApplication.LanguagePack.TranslateControls(this);
            }

            // Set after TranslateControls so that this caption is the one left in place.
            rpsLueOfferType.Columns[0].Caption = Root.TranslateString("Bezeichnung");

            // Tootip
            toolTipControl.Init(this.Root);
            // Makes the tooltip control a SelectionAnalysis; the cast in
            // toolTipControl_GetActiveObjectInfo depends on this type.
            toolTipControl.ToolTipType = typeof(Tooltip.SelectionAnalysis);
        }

        /// <summary>
        /// Frozen starts an update on the grid and both counters; any other state ends it. The
        /// calls only stay balanced if the selection raises a non-frozen state after each Frozen.
        /// </summary>
        private void Selection_UpdateStateChanged(object sender, FFUpdateStateEventArgs e)
        {
            if (e.UpdateState == BelteRel.Common.Enums.FFUpdateState.Frozen)
            {
                this.gcMain.BeginUpdate();
                this.headerInfoDoOffer.BeginUpdate();
                this.headerInfoCount.BeginUpdate();
            }
            else
            {
                this.gcMain.EndUpdate();
                this.headerInfoDoOffer.EndUpdate();
                this.headerInfoCount.EndUpdate();
            }
        }

        void Root_LogMessage(object sender, BelteRel.Common.Messaging.FFLogMsgEventArgs e)
        {
            // Prepends the newest message, so the latest entry is always on top. Example: with "A"
            // already shown, a new message "B" gives "B", a newline, then "A".
            meDebugLog.Text = BelteRel.Common.Messaging.FFLogMessage.BuildDefaultOutput(e.LogMessage, "|") + Environment.NewLine + meDebugLog.Text;
        }

        void Selection_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Counts are ignored while the selection engine is working, which avoids a header
            // refresh for every intermediate change.
            if (!Root.Selection.SelectionEngineInWork)
            {
                if (e.PropertyName == "SelectionNodesCount" || e.PropertyName == "SelectionDoOfferCount")
                {
                    // Both counters are refreshed whichever of the two properties changed.
                    headerInfoCount.Value = Root.Selection.SelectionNodesCount.ToString();
                    headerInfoDoOffer.Value = Root.Selection.SelectionDoOfferCount.ToString();
                }
            }
        }

        private void gcMain_Click(object sender, EventArgs e)
        {
            // Click carries no coordinates, so the current mouse position is converted to grid
            // client coordinates for the hit test.
            Point MousePos = gcMain.PointToClient(Control.MousePosition);
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo _HitInfo;
            _HitInfo = gvMain.CalcHitInfo(MousePos);
            if (_HitInfo.InColumn && _HitInfo.Column == colAnbieten)
            {
                // The try/finally guarantees EndUpdate runs even if setting DoOffer throws.
                Root.Selection.BeginUpdate();

                try
                {

                    // Example: the first click sets every DoOffer to true and shows image 1
                    // (checkbox_checked) in the header; the next click clears them all and shows
                    // image 0.
                    if (_checkAll)
                    {
                        foreach (ISR.MainModule.Selection.ISRSelectionNode node in Root.Selection.Childs())
                        {
                            node.DoOffer = true;
                        }
                        _checkAll = false;
                        colAnbieten.ImageIndex = 1;
                    }
                    else
                    {
                        foreach (ISR.MainModule.Selection.ISRSelectionNode node in Root.Selection.Childs())
                        {
                            node.DoOffer = false;
                        }
                        _checkAll = true;
                        colAnbieten.ImageIndex = 0;
                    }
                }
                finally
                {
                    Root.Selection.EndUpdate();
                }
            }
            else if (_HitInfo.InColumn && _HitInfo.Column == colEignung)
            {
                // The Eignung column shows images, so sorting goes through the hidden TotalRating
                // column instead.
                gvMain.BeginSort();
                try
                {
                    DevExpress.Data.ColumnSortOrder ord = gvMain.Columns[colInvisibleTotalRating.AbsoluteIndex].SortOrder;
                    // Clearing first drops any other sort column, leaving TotalRating as the only
                    // sort key.
                    gvMain.ClearSorting();
                    // Descending is chosen when the order was Ascending or None; otherwise
                    // Ascending. The designer starts it Descending, so the first click sorts
                    // ascending.
                    if (ord == DevExpress.Data.ColumnSortOrder.Ascending || ord == DevExpress.Data.ColumnSortOrder.None)
                    {
                        gvMain.Columns[colInvisibleTotalRating.AbsoluteIndex].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                    }
                    else
                    {
                        gvMain.Columns[colInvisibleTotalRating.AbsoluteIndex].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    }
                }
                finally
                {
                    gvMain.EndSort();
                }
            }
        }

        private void rpsLueOfferTypeAndrpsDoOffer_EditValueChanged(object sender, EventArgs e)
        {
            // Closing the editor and updating the row commits the checkbox or lookup value at
            // once, rather than when focus leaves the row.
            gvMain.CloseEditor();
            gvMain.UpdateCurrentRow();
        }

        /// <summary>
        /// A double-click on an Interessent cell opens that node's address by its AddressDSN.
        /// Nothing happens when no FFApplication is set.
        /// </summary>
        private void gvMain_DoubleClick(object sender, EventArgs e)
        {
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            Point pt = view.GridControl.PointToClient(MousePosition);
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(pt);

            if (info.InRow || info.InRowCell)
            {
                if (colInteressent == info.Column)
                {
                    ISR.MainModule.Selection.ISRSelectionNode node = (ISR.MainModule.Selection.ISRSelectionNode)this.gvMain.GetRow(info.RowHandle);
                    if (Root.FFApplication != null)
                    {
                        Root.FFApplication.ADShowDSN(node.AddressDSN);
                    }

                }
            }

        }

        #endregion

        private void headerInfoDoOffer_Load(object sender, EventArgs e)
        {

        }
        #region HotTrack

        private int HotTrackRow
        {
            get { return hotTrackRow; }
            // Both the old and the new row are repainted, so RowCellStyle can remove the old
            // highlight and paint the new one.
            set
            {
                if (hotTrackRow != value)
                {
                    int prevHotTrackRow = hotTrackRow;
                    hotTrackRow = value;
                    gvMain.RefreshRow(prevHotTrackRow);
                    gvMain.RefreshRow(hotTrackRow);
                    // Sets the hand cursor for any real row. gv_Hover_MouseMove then overrides the
                    // cursor right after setting this property.
                    if (hotTrackRow >= 0)
                        gcMain.Cursor = Cursors.Hand;
                    else
                        gcMain.Cursor = Cursors.Default;
                }
            }
        }
        #endregion

        public void UpdateContactTypes()
        {
            System.ComponentModel.BindingList<ISR.MainModule.Selection.ISRSelectionNode> Nodes = gcMain.DataSource as System.ComponentModel.BindingList<ISR.MainModule.Selection.ISRSelectionNode>;
            foreach (ISR.MainModule.Selection.ISRSelectionNode node in Nodes)
            {
                string ct = node.AddressNode.PreferredContactTypeCaption;
            }
        }


        #region Event-Handler 
        /// <summary>
        /// Hovering a row cell focuses its node and hot-tracks the row. Leaving all rows resets the
        /// hot row to the Int32.MinValue sentinel.
        /// </summary>
        private void gv_Hover_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = gv.CalcHitInfo(new Point(e.X, e.Y));
            if (info.InRowCell)
            {
                if (info != null && info.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
                {
                    ISR.MainModule.Selection.ISRSelectionNode node = (ISR.MainModule.Selection.ISRSelectionNode)this.gvMain.GetRow(info.RowHandle);
                    node.SetFocus();
                }

                HotTrackRow = info.RowHandle;
                // The hand cursor is kept only over Interessent cells, which is the column that
                // reacts to a double-click.
                if (info != null && info.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell && info.Column == this.colInteressent)
                    gcMain.Cursor = Cursors.Hand;
                else
                    gcMain.Cursor = Cursors.Default;
            }
            else
            {
                HotTrackRow = Int32.MinValue;
                // Over the column buttons of the Anbieten and Exposétyp columns, the mouse event
                // is marked handled so the grid skips its default processing.
                if (info != null && info.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.ColumnButton)
                {
                    if (info.Column == colAnbieten || info.Column == this.colOffertenArt)
                        ((DevExpress.Utils.DXMouseEventArgs)e).Handled = true;
                }
            }
        }

        // Handler for hightlighting of Rows
        private void gv_Hover_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // Only the hot-tracked row gets the hover colour from the application settings.
            if (e.RowHandle == HotTrackRow)
                e.Appearance.BackColor = Properties.Settings.Default.GridViewHoverColor;
        }

        private void gvMain_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Removes every entry, walking from the end so that removals do not shift the items
            // still to visit. The grid's context menu is therefore shown empty.
            for (int icntMenu = e.Menu.Items.Count - 1; icntMenu >= 0; icntMenu--)
            {
                DevExpress.Utils.Menu.DXMenuItem dxm = e.Menu.Items[icntMenu];
                e.Menu.Items.Remove(dxm);
            }
        }
        #endregion

        #region Tooltip functions
        /// <summary>
        /// A tooltip appears only over Eignung cells, placed 30 pixels below the hit point.
        /// CalcTooltipLocation then adjusts the position using the grid size and the view kind.
        /// </summary>
        private void toolTipControl_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is DevExpress.XtraGrid.GridControl)
            {
                DevExpress.XtraGrid.GridControl grid = (DevExpress.XtraGrid.GridControl)e.SelectedControl;

                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = this.gvMain.CalcHitInfo(e.ControlMousePosition);

                if (info.InRowCell)
                {
                    if (info.Column == this.colEignung)
                    {
                        Point toolTipLocation = new Point(info.HitPoint.X, info.HitPoint.Y + 30);

                        toolTipControl.ToolTipControlParent = e.SelectedControl;

                        Tooltip.SelectionAnalysis selInfo = (Tooltip.SelectionAnalysis)toolTipControl.ToolTipControl;
                        toolTipControl.ToolTipControl.Tag = "";

                        ToolTipUserControl.CalcTooltipLocation(ref toolTipLocation, toolTipControl.ToolTipControl.Size, gcMain.Height, gcMain.Width, Root.ViewKind);
                        toolTipControl.ToolTipControl.Location = toolTipLocation;

                        // An info object with empty texts is assigned in the SelectionAnalysis
                        // branch.
                        e.Info = new DevExpress.Utils.ToolTipControlInfo("", "");

                    }
                    else
                    {
                        // abbruch - kein valider tooltip
                        // hier wird dann das anzuzeigenden Tooltip über Tag gesteuert,
                        // sprich wann und welcher angezeigt werden soll.
                        // um schnellen Tooltipwechsel zu verhindern, wird ein FallBack gesetzt.
                        toolTipControl.ToolTipControl.Hide();
                        toolTipControl.ToolTipControl.Tag = "Hide";
                    }

                }
                else
                    toolTipControl.ToolTipControl.Hide();
            }
        }
        #endregion



        /// <summary>
        /// Removes the handlers added in EstateClientArea_Load. Delegates with the same target and
        /// method compare equal, so new instances detach the originals.
        /// </summary>
        private void EstateClientArea_Disposed(object sender, EventArgs e)
        {
            Root.LogMessage -= new EventHandler<BelteRel.Common.Messaging.FFLogMsgEventArgs>(Root_LogMessage);
            Root.Selection.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Selection_PropertyChanged);
            Root.Selection.UpdateStateChanged -= new EventHandler<FFUpdateStateEventArgs>(this.Selection_UpdateStateChanged);

            this.Disposed -= new EventHandler(EstateClientArea_Disposed);
        }


        /// <summary>
        /// Maps a grid row handle to its node; a null row from GetRow casts to null.
        /// </summary>
        public override ISR.MainModule.Selection.ISRSelectionNode getSelectionNodeByRow(int iRow)
        {
            return (ISR.MainModule.Selection.ISRSelectionNode)this.gvMain.GetRow(iRow);
        }
    }
}

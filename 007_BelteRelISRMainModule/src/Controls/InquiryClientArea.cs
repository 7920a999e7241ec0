/*
 * Shows the nodes of Root.Selection in a DevExpress grid, with two header counters bound to the
 * found and to-offer counts. Load binds the grid and counters and subscribes handlers to events on
 * Root and Root.Selection; Disposed removes the same handlers. Mouse and click handlers on the
 * grid give row hover highlighting, an all-or-nothing toggle of DoOffer from the Anbieten header,
 * a flip of the rating sort from the Eignung header, a rating tooltip, and opening an estate on
 * double-click. ShowDataGrid and ShowEmptyDataPanel swap the grid for a placeholder control in the
 * same panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Messaging;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.Controls.Base;
using BelteRel.ISR.MainModule.Event.Args;
using BelteRel.ISR.MainModule.Forms;
using BelteRel.ISR.MainModule.Selection;
using BelteRel.UserOcxBridge.Interfaces;

namespace BelteRel.ISR.MainModule.Controls
{
	/// <summary>
	/// Root comes from the base control and is first used in Load, not in the constructor, so it
	/// must be ready by the time the control loads.
	/// </summary>
	internal class InquiryClientArea : ClientAreaBaseControl
	{
		#region Membervariables

		/// <summary>
		/// Created in Load or in ShowEmptyDataPanel and then reused; ShowDataGrid only removes it
		/// from the panel, so the same instance can be added again later.
		/// </summary>
		InquiryClientEmptyDataControl _cntEmptyData;
		/// <summary>
		/// Int32.MinValue means no row is hovered; HotTrackRow compares new values against this
		/// before repainting.
		/// </summary>
		private int _hotTrackRow = Int32.MinValue;
		/// <summary>
		/// True means the next click on the Anbieten header sets DoOffer on every node;
		/// enableAllOffer and disableAllOffer flip it, and unchecking a single cell resets it to
		/// true.
		/// </summary>
		private bool _checkAll = true;

		#endregion Membervariables

		#region Konstruktor

		public InquiryClientArea()
		{
			InitializeComponent();
			// Without a debugger only Panel1 is shown, which hides the debug log and the test
			// buttons in Panel2.
			if (false == System.Diagnostics.Debugger.IsAttached)
			{
				this.spcMain.PanelVisibility = SplitPanelVisibility.Panel1;
			}
			this.Disposed += new EventHandler(InquiryClientArea_Disposed);
		}

		/// <summary>
		/// Removes exactly the handlers Load adds; a new delegate for the same target and method
		/// compares equal, so the removal matches. Any subscription added in Load needs a matching
		/// removal here.
		/// </summary>
		void InquiryClientArea_Disposed(object sender, EventArgs e)
		{
			Root.SelectionKindChanged -= new EventHandler<ISRSelectionKindChangedEventArgs>(Root_SelectionKindChanged);
            Root.SelectionChanged -= new EventHandler<ISRSelectionChangedEventArgs>(root_SelectionChanged);

			Root.Selection.UpdateStateChanged -= new EventHandler<FFUpdateStateEventArgs>(selection_UpdateStateChanged);
			Root.Selection.PropertyChanged -= new PropertyChangedEventHandler(Selection_PropertyChanged);
			Root.Selection.ChildNodeAdded -= new EventHandler<FFNodeEventArgs>(Selection_ChildNodeAdded);
			Root.Selection.ChildNodeRemoved -= new EventHandler<FFNodeEventArgs>(Selection_ChildNodeRemoved);

			Root.LogMessage -= new EventHandler<FFLogMsgEventArgs>(Root_LogMessage);
			Root.AfterExecuteSelection -= new EventHandler<EventArgs>(root_AfterExecuteSelection);
			Root.AfterSelectionChanged -= new EventHandler<EventArgs>(root_AfterSelectionChanged);
		}

		private void InquiryClientArea_Load(object sender, EventArgs e)
		{
			// Test
			Root.LogMessage += new EventHandler<FFLogMsgEventArgs>(Root_LogMessage);

			// Anzahl Ergebnisse aktualisieren (FindInfoControl)
			Root.Selection.PropertyChanged += new PropertyChangedEventHandler(Selection_PropertyChanged);
			Root.Selection.ChildNodeAdded += new EventHandler<FFNodeEventArgs>(Selection_ChildNodeAdded);
			Root.Selection.ChildNodeRemoved += new EventHandler<FFNodeEventArgs>(Selection_ChildNodeRemoved);
			Root.Selection.UpdateStateChanged += new EventHandler<FFUpdateStateEventArgs>(selection_UpdateStateChanged);

			// Infocontrol für Anzahl der gefundenen Immos
			hfcFind.DataBindings.Add("Value", Root.Selection, "SelectionNodesCount");
			// The found counter follows SelectionNodesCount through data binding; the single and
			// plural titles let it word one result differently from several.
			hfcFind.TitleSingle = Root.TranslateString("Immobilie gefunden");
			hfcFind.TitleMultiple = Root.TranslateString("Immobilien gefunden");

			// Infocontrol für Anzahl der markierten Immos
			hfcOffer.DataBindings.Add("Value", Root.Selection, "SelectionDoOfferCount");
			// The offer counter's titles are translated from their designer values rather than
			// from fixed strings.
			hfcOffer.TitleSingle = Root.TranslateString(hfcOffer.TitleSingle);
			hfcOffer.TitleMultiple = Root.TranslateString(hfcOffer.TitleMultiple);

			// Datenquelle Comboboxen
			this.rpsLueDoOffer2.DataSource = Root.DocumentList.Childs();
			// Turning off restore of selection and focused row keeps the grid from refocusing an
			// old row after the node list changes.
			this.gcMain.DataSource = Root.Selection.SelektionNodes;
			gcMain.AllowRestoreSelectionAndFocusedRow = DefaultBoolean.False;

			// Fensterinhalt übersetzen
			Root.FFApplication?.LanguagePack.TranslateControls(this);

			// ToolTips
			toolTipControl.Init(Root);
			toolTipControl.ToolTipType = typeof(Tooltip.SelectionAnalysis);
			// For this selection kind the grid and header panel are hidden and the placeholder
			// fills the panel; Selection_ChildNodeAdded switches back to the grid once a node
			// arrives.
			if (Root.SelectionKind == ISRSelectionKind.ZweifelObjekt)
			{
				gcMain.Visible = false;
				pncTop.Visible = false;
				_cntEmptyData = new InquiryClientEmptyDataControl(Root);
				spcMain.Panel1.Controls.Add(_cntEmptyData);
				_cntEmptyData.Dock = DockStyle.Fill;
			}

			// Anzeige des Modultyps
			Root.SelectionKindChanged += new EventHandler<ISRSelectionKindChangedEventArgs>(Root_SelectionKindChanged);

            Root.SelectionChanged += new EventHandler<ISRSelectionChangedEventArgs>(root_SelectionChanged);

			Root.AfterExecuteSelection += new EventHandler<EventArgs>(root_AfterExecuteSelection);
			Root.AfterSelectionChanged += new EventHandler<EventArgs>(root_AfterSelectionChanged);
		}

		private void Selection_ChildNodeRemoved(object sender, FFNodeEventArgs e)
		{
			// empty
		}

		private void Selection_ChildNodeAdded(object sender, FFNodeEventArgs e)
		{
			// Any added node brings the grid back, even if the placeholder is not currently shown;
			// ShowDataGrid then just makes the grid visible.
			ShowDataGrid();
		}

		private void Root_SelectionKindChanged(object sender, ISRSelectionKindChangedEventArgs e)
		{
			switch (e.NewValue)
			{
				case ISRSelectionKind.Default:
					break;
			}
		}

		private void selection_UpdateStateChanged(object sender, FFUpdateStateEventArgs e)
		{
			// Frozen suspends painting of the grid and both counters, and any other state resumes
			// it, so each Frozen must later be followed by a non-Frozen state or the grid stays
			// frozen.
			if (e.UpdateState == BelteRel.Common.Enums.FFUpdateState.Frozen)
			{
				gcMain.BeginUpdate();
				hfcFind.BeginUpdate();
				hfcOffer.BeginUpdate();
			}
			else
			{
				gcMain.EndUpdate();
				hfcFind.EndUpdate();
				hfcOffer.EndUpdate();
			}
		}

		private void Root_LogMessage(object sender, FFLogMsgEventArgs e)
		{
			// Each message is put in front of the existing text, so the newest entry is on top and
			// the memo keeps growing.
			meDebugLog.Text = String.Concat(e.LogMessage.BuildDefaultOutput("|"), System.Environment.NewLine, meDebugLog.Text);
		}

        private void root_SelectionChanged(object sender, ISRSelectionChangedEventArgs e)
		{
		}

		private void root_AfterSelectionChanged(object sender, EventArgs e)
		{
			// empty
		}

		private void root_AfterExecuteSelection(object sender, EventArgs e)
		{
			// After a selection runs, the grid scrolls back to its first row.
			gvMain.TopRowIndex = 0;
		}

		private void Selection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		private void root_DebugMessage(object sender, ISRTestTextEventArgs e)
		{
			// Writes only while a debugger is attached, newest entry first.
			if (System.Diagnostics.Debugger.IsAttached)
			{
				meDebugLog.Text = e.Message + Environment.NewLine + meDebugLog.Text;
			}
		}

		private void btSimFFActive_Click(object sender, EventArgs e)
		{
			// Assumes this control sits in a Panel whose parent is an ISRMainControl; any other
			// nesting makes the casts throw InvalidCastException.
			Panel parent1 = (Panel)this.Parent;
			ISRMainControl parent2 = (ISRMainControl)parent1.Parent;

			((IFFUserOcx)parent2).Form_Activate();
		}

		private void rpsLueOfferTypeAndrpsCeDoOffer_EditValueChanged(object sender, EventArgs e)
		{
			// Closing the editor and updating the row writes the edited value into the node before
			// it is read. The lookup editor's changes also come through here; its sender is not a
			// CheckEdit, so the cast throws, the catch swallows it, and only the commit happens.
			gvMain.CloseEditor();
			gvMain.UpdateCurrentRow();
			try
			{
				// Unchecking one row sets the header icon back to unchecked and _checkAll back to
				// true, so the next header click selects all rows again.
				if (false == ((CheckEdit)sender).Checked)
				{
					colAnbieten.ImageIndex = 0;
					_checkAll = true;
				}
			}
			catch
			{
				// man braucht die exception hier nicht an erfassung weiterleiten,
				// da das System im unterschrankt umbedingt funktinieren muss.
				// dies kann passieren falls die DB nicht mehr bereit ist ...
			}
		}

		#endregion Konstruktor

		/// <summary>
		/// FullRefresh asks for the ratings to be recalculated; the remaining values are copied
		/// from Root's current DSNs and settings. The division numbers are written only when a
		/// division object is set, otherwise they keep whatever value the options already had.
		/// </summary>
		protected override void UpdateSelectionOptions(ISRSelektionOptions options)
		{
			// Ratings neu berechnen
			options.FullRefresh = true;

			options.SelectionEstateDsn = Root.CurrentEstateDsn;
			options.SelectionInquiryDsn = Root.CurrentInquiryDsn;
            options.SelectionAddressDsn = Root.CurrentAddressDsn;

			options.PrioMin = Root.Settings.EstateMinPriority;
			options.PrioMax = Root.Settings.EstateMaxPriority;
			options.ListeAb = Root.Settings.InListFrom;
			options.KurzAb = Root.Settings.ShortOfferFrom;
			options.LangAb = Root.Settings.LongOfferFrom;
			options.AktiveAnfragen = Root.Settings.ActiveInquiries;
			options.AktiveObjekte = Root.Settings.ActiveEstates;
			options.AlgAnfragen = Root.Settings.Allgemein;
			options.Insertion = Root.Settings.Insertion;
			options.ZweifelObjekt = Root.Settings.Zweifel;

			if (Root.Settings.DivisionEstate != null)
				options.AbteilungsNrObjekte = Root.Settings.DivisionEstate.DivisionNo;

			if (Root.Settings.DivisionInquiry != null)
				options.AbteilungsNrAnfragen = Root.Settings.DivisionInquiry.DivisionNo;
		}

		/// <summary>
		/// Zeigt die DevExpress - GridControl an und versteckt ggf. die InquiryClientEmptyDataControl
		/// </summary>
		public void ShowDataGrid()
		{
			// Finds the placeholder by exact type, so a subclass would not match; -1 means none is
			// present and nothing is removed. The removed control is not disposed.
			int iExpressControl = -1;
			for (int i = 0; i < spcMain.Panel1.Controls.Count; i++)
			{
				Control con = spcMain.Panel1.Controls[i];
				if (con.GetType() == typeof(InquiryClientEmptyDataControl))
				{
					iExpressControl = i;
					break;
				}
			}

			if (iExpressControl > -1)
			{
				spcMain.Panel1.Controls.RemoveAt(iExpressControl);
			}

			this.pncTop.Visible = true;
			this.gcMain.Visible = true;
		}

		/// <summary>
		/// versteckt die DevExpress - GridControl und zeigt die InquiryClientEmptyDataControl an 
		/// </summary>
		public void ShowEmptyDataPanel()
		{
			// Reuses one placeholder instance, and the type check stops repeated calls from adding
			// it twice; if it is already present, the grid's visibility is left as it is.
			if (_cntEmptyData == null)
			{
				_cntEmptyData = new InquiryClientEmptyDataControl(Root);
			}

			Boolean exists = false;

			foreach (Control ct in spcMain.Panel1.Controls)
			{
				if (ct.GetType() == typeof(InquiryClientEmptyDataControl))
				{
					exists = true;
					break;
				}
			}
			if (exists == false)
			{
				this.pncTop.Visible = false;
				this.gcMain.Visible = false;
				spcMain.Panel1.Controls.Add(_cntEmptyData);
				_cntEmptyData.Dock = DockStyle.Fill;
			}
		}

		private void gcMain_Click(object sender, EventArgs e)
		{
			// The hit test uses the mouse position at click time, converted into grid coordinates.
			Point pt = gcMain.PointToClient(Control.MousePosition);
			GridHitInfo info = this.gvMain.CalcHitInfo(pt);
			if (info.InColumn && info.Column == colAnbieten)
			{
				// BeginUpdate and EndUpdate bracket the bulk DoOffer change, and the finally makes
				// EndUpdate run even if a node setter throws.
				Root.Selection.BeginUpdate();
				try
				{
					if (this._checkAll)
						enableAllOffer();
					else
						disableAllOffer();
				}
				finally
				{
					Root.Selection.EndUpdate();
				}
			}
			if (info.InColumn && info.Column == colEignung)
			{
				gvMain.BeginSort();
				try
				{
					// Sorting goes through the hidden TotalRating column. All sorting is cleared,
					// then the order flips: None or Ascending becomes Descending, and Descending
					// becomes Ascending. With the designer's initial Descending, the first click
					// gives Ascending.
					ColumnSortOrder sortOrder = this.gvMain.Columns[colInqInvisibleTotalRating.AbsoluteIndex].SortOrder;
					this.gvMain.ClearSorting();
					if (sortOrder == ColumnSortOrder.None || sortOrder == ColumnSortOrder.Ascending)
						this.gvMain.Columns[colInqInvisibleTotalRating.AbsoluteIndex].SortOrder = ColumnSortOrder.Descending;
					else
						this.gvMain.Columns[colInqInvisibleTotalRating.AbsoluteIndex].SortOrder = ColumnSortOrder.Ascending;
				}
				finally
				{
					gvMain.EndSort();
				}
			}
		}

		private void enableAllOffer()
		{
			// When the column is read-only nothing changes, including _checkAll and the header
			// icon; disableAllOffer has no such check.
			if (this.colAnbieten.OptionsColumn.ReadOnly == false)
			{
				foreach (ISRSelectionNode node in Root.Selection.Childs())
					node.DoOffer = true;

				this._checkAll = false;
				this.colAnbieten.ImageIndex = 1;
			}
		}

		private void disableAllOffer()
		{
			// Clears DoOffer on every child node and resets the header to its unchecked image
			// (index 0 in imc13_13).
			foreach (ISRSelectionNode node in Root.Selection.Childs())
				node.DoOffer = false;

			this._checkAll = true;
			this.colAnbieten.ImageIndex = 0;
		}
		
		private int HotTrackRow
		{
			get { return _hotTrackRow; }
			set
			{
				// Both the old and the new row are repainted, so the old row loses its hover
				// colour and the new one gains it. Example: moving from row 2 to row 5 refreshes 2
				// and then 5.
				if (_hotTrackRow != value)
				{
					Int32 lastRow = _hotTrackRow;
					_hotTrackRow = value;

					gvMain.RefreshRow(lastRow);
					gvMain.RefreshRow(_hotTrackRow);
					if (_hotTrackRow >= 0)
						gcMain.Cursor = Cursors.Hand;
					else
						gcMain.Cursor = Cursors.Default;
				}
			}
		}


		private void gv_Hover_MouseMove(object sender, MouseEventArgs e)
		{
			GridView view = sender as GridView;
			GridHitInfo hitInfo = view.CalcHitInfo(new Point(e.X, e.Y));
			// Outside any row cell the hover is cleared; over the Anbieten or OffertenArt headers
			// the event is marked handled.
			if (hitInfo.InRowCell == false)
			{
				HotTrackRow = Int32.MinValue;
				if (hitInfo != null)
					if ((hitInfo.HitTest == GridHitTest.Column) && ((hitInfo.Column == colAnbieten || hitInfo.Column == colOffertenArt)))
						(e as DevExpress.Utils.DXMouseEventArgs).Handled = true;
					else
						return;
			}
			else
			{
				if (hitInfo != null)
					if (hitInfo.HitTest == GridHitTest.RowCell)
					{
						// Hovering over a cell moves focus to that row's node.
						ISRSelectionNode node = (ISRSelectionNode)gvMain.GetRow(hitInfo.RowHandle);
						node.SetFocus();
					}
				HotTrackRow = hitInfo.RowHandle;
				// This overrides the cursor the HotTrackRow setter chose, so the hand appears only
				// over the Objekt column, the column that opens on double-click.
				if ((hitInfo != null) && (hitInfo.HitTest == GridHitTest.RowCell) && (hitInfo.Column == colObjekt))
					gcMain.Cursor = Cursors.Hand;
				else
					gcMain.Cursor = Cursors.Default;
			}
		}

		private void gv_Hover_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			// Every cell of the hovered row gets the configured hover background; other rows keep
			// their normal appearance.
			if (e.RowHandle == HotTrackRow)
				e.Appearance.BackColor = Properties.Settings.Default.GridViewHoverColor;
			else
				return;
		}

		private void gv_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
		{
			// Runs backwards so each removal does not shift items not yet visited, and the grid's
			// context menu ends up empty.
			for (int i = e.Menu.Items.Count - 1; i >= 0; i--)
			{
				DevExpress.Utils.Menu.DXMenuItem item = e.Menu.Items[i];
				e.Menu.Items.Remove(item);
			}
		}

		#region ToolTip

		private void toolTipControl_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			if (e.SelectedControl is DevExpress.XtraGrid.GridControl)
			{
				GridControl grid = (GridControl)e.SelectedControl;
				GridHitInfo info = gvMain.CalcHitInfo(e.ControlMousePosition);
				if (info.InRow || info.InRowCell)
				{
					// Only Eignung cells show the rating tooltip; other cells hide it and set the
					// Tag to "Hide".
					if (info.Column == colEignung)
					{
						// The tooltip starts 30 pixels below the hit point, and
						// CalcTooltipLocation then adjusts it by reference using the grid's size
						// and Root.ViewKind.
						Point pt = new Point(info.HitPoint.X, info.HitPoint.Y + 30);

						// Uses the grid's great-grandparent when all three ancestors exist, so the
						// tooltip can extend past the grid's own bounds; otherwise it uses the
						// grid itself.
						toolTipControl.ToolTipControlParent = (e.SelectedControl.Parent != null && e.SelectedControl.Parent.Parent != null && e.SelectedControl.Parent.Parent.Parent != null) ? e.SelectedControl.Parent.Parent.Parent : e.SelectedControl;
						toolTipControl.ToolTipControl.BringToFront();

						Tooltip.SelectionAnalysis tooltipControl = (Tooltip.SelectionAnalysis)toolTipControl.ToolTipControl;

						toolTipControl.ToolTipControl.Tag = "";

						ToolTipUserControl.CalcTooltipLocation(ref pt, toolTipControl.ToolTipControl.Size, gcMain.Height, gcMain.Width, Root.ViewKind);

						toolTipControl.ToolTipControl.Location = pt;
						// An empty ToolTipControlInfo is assigned while the user control shows the
						// content itself.
						e.Info = new ToolTipControlInfo("", "");
					}
					else
					{
						toolTipControl.ToolTipControl.Hide();
						toolTipControl.ToolTipControl.Tag = "Hide";
					}
				}
				else
					toolTipControl.ToolTipControl.Hide();
			}
		}

		#endregion ToolTip

		private void gvMain_DoubleClick(object sender, EventArgs e)
		{
			GridView view = (GridView)sender;
			Point pt = view.GridControl.PointToClient(Control.MousePosition);
			GridHitInfo info = view.CalcHitInfo(pt);
			if (info.InRow || info.InRowCell)
			{
				// A double-click on the Objekt column opens the row's estate by its EstateDSN; if
				// FFApplication is null, nothing happens.
				if (colObjekt == info.Column)
				{
					ISRSelectionNode node = (ISRSelectionNode)gvMain.GetRow(info.RowHandle);
					Root.FFApplication?.ObjShowDSN(node.EstateDSN);
				}
			}
		}

		private void btT1_Click(object sender, EventArgs e)
		{
			// Test button: deletes the last selection node, and does nothing when the selection is
			// empty; btT2 does the same for the first node.
			INode last = Root.Selection.LastChild();
			if (last != null)
				last.Delete();
		}

		private void btT2_Click(object sender, EventArgs e)
		{
			INode first = Root.Selection.FirstChild();
			if (first != null)
				first.Delete();
		}

		private void bt3_Click(object sender, EventArgs e)
		{
			// Test button: shows a debug form for the current SelectionInquiry.
			DebugInquiryDetsForm frm = new DebugInquiryDetsForm(this.Root.SelectionInquiry);
			frm.Show();
		}

		private void simpleButton1_Click(object sender, EventArgs e)
		{
			if (Root.SelectionAddress != null && Root.SelectionAddress.IsStored)
				MessageBox.Show("hahaha");
		}

        private void hfcOffer_Load(object sender, EventArgs e)
        {

        }

		public override BelteRel.ISR.MainModule.Selection.ISRSelectionNode getSelectionNodeByRow(int iRow)
		{
			// Converts a grid row handle to its node; a handle with no row cannot be cast to a
			// node.
			return (ISRSelectionNode)this.gvMain.GetRow(iRow);
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private SplitContainerControl spcMain;
		private GroupControl groupControl2;
		private MemoEdit meDebugLog;
		private GroupControl groupControl1;
		private PanelControl pncTop;
		private HeaderInfoTextControl hfcOffer;
		private HeaderInfoTextControl hfcFind;
		private SimpleButton btSimFFActive;
		private ImageCollection imc13_13;
		private ImageCollection imcAbility;
		private SimpleButton btLoad;
		private SimpleButton btSave;
		private GridControl gcMain;
		private GridView gvMain;
		private GridColumn colObjekt;
		private GridColumn colOrt;
		private GridColumn colAnbieten;
		private RepositoryItemCheckEdit rpsCeDoOffer;
		private GridColumn colEignung;
		private RepositoryItemPictureEdit repositoryItemPictureEdit1;
		private GridColumn colOffertenArt;
		private RepositoryItemLookUpEdit rpsLueDoOffer2;
		private GridColumn colAngeboten;
		private GridColumn colKontaktart;
		private GridColumn colInqInvisibleTotalRating;
		private GridColumn colEstateType;
		private GridColumn colPrice;
		private ToolTipUserControl toolTipControl;
		private SimpleButton btT1;
		private SimpleButton btT2;
		private SimpleButton bt3;
		private SimpleButton simpleButton1;
		private PanelControl panelControl1;

		protected override void Dispose(bool disposing)
		{
			// Disposes only the designer components container here; base.Dispose disposes the
			// child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// gvMain starts sorted descending by TotalRating, and gcMain_Click flips this order.
		/// Eignung shows AbilityImage but sorts by TotalRating. In imc13_13, index 0 is unchecked
		/// and 1 is checked, which matches the ImageIndex values used in code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			GridLevelNode gridLevelNode1 = new GridLevelNode();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(InquiryClientArea));
			SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
			this.spcMain = new SplitContainerControl();
			this.gcMain = new GridControl();
			this.gvMain = new GridView();
			this.colObjekt = new GridColumn();
			this.colOrt = new GridColumn();
			this.colAnbieten = new GridColumn();
			this.rpsCeDoOffer = new RepositoryItemCheckEdit();
			this.imc13_13 = new ImageCollection(this.components);
			this.colEignung = new GridColumn();
			this.repositoryItemPictureEdit1 = new RepositoryItemPictureEdit();
			this.colOffertenArt = new GridColumn();
			this.rpsLueDoOffer2 = new RepositoryItemLookUpEdit();
			this.colAngeboten = new GridColumn();
			this.colKontaktart = new GridColumn();
			this.colEstateType = new GridColumn();
			this.colPrice = new GridColumn();
			this.colInqInvisibleTotalRating = new GridColumn();
			this.toolTipControl = new ToolTipUserControl();
			this.pncTop = new PanelControl();
			this.panelControl1 = new PanelControl();
			this.hfcOffer = new HeaderInfoTextControl();
			this.hfcFind = new HeaderInfoTextControl();
			this.groupControl2 = new GroupControl();
			this.meDebugLog = new MemoEdit();
			this.groupControl1 = new GroupControl();
			this.simpleButton1 = new SimpleButton();
			this.bt3 = new SimpleButton();
			this.btT2 = new SimpleButton();
			this.btT1 = new SimpleButton();
			this.btLoad = new SimpleButton();
			this.btSave = new SimpleButton();
			this.btSimFFActive = new SimpleButton();
			this.imcAbility = new ImageCollection(this.components);
			((ISupportInitialize)(this.spcMain)).BeginInit();
			this.spcMain.SuspendLayout();
			((ISupportInitialize)(this.gcMain)).BeginInit();
			((ISupportInitialize)(this.gvMain)).BeginInit();
			((ISupportInitialize)(this.rpsCeDoOffer)).BeginInit();
			((ISupportInitialize)(this.imc13_13)).BeginInit();
			((ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
			((ISupportInitialize)(this.rpsLueDoOffer2)).BeginInit();
			((ISupportInitialize)(this.pncTop)).BeginInit();
			this.pncTop.SuspendLayout();
			((ISupportInitialize)(this.panelControl1)).BeginInit();
			((ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((ISupportInitialize)(this.meDebugLog.Properties)).BeginInit();
			((ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((ISupportInitialize)(this.imcAbility)).BeginInit();
			this.SuspendLayout();
			// 
			// spcMain
			// 
			this.spcMain.Dock = DockStyle.Fill;
			this.spcMain.Location = new Point(0, 0);
			this.spcMain.Name = "spcMain";
			this.spcMain.Panel1.Controls.Add(this.gcMain);
			this.spcMain.Panel1.Controls.Add(this.pncTop);
			this.spcMain.Panel1.Text = "pnlClient";
			this.spcMain.Panel2.Controls.Add(this.groupControl2);
			this.spcMain.Panel2.Controls.Add(this.groupControl1);
			this.spcMain.Panel2.Text = "pnlDebug";
			this.spcMain.Size = new Size(1082, 507);
			this.spcMain.SplitterPosition = 922;
			this.spcMain.TabIndex = 0;
			this.spcMain.Text = "spcMain";
			// 
			// gcMain
			// 
			this.gcMain.Dock = DockStyle.Fill;
			gridLevelNode1.RelationName = "Level1";
			this.gcMain.LevelTree.Nodes.AddRange(new GridLevelNode[] { gridLevelNode1 });
			this.gcMain.Location = new Point(0, 43);
			this.gcMain.MainView = this.gvMain;
			this.gcMain.Name = "gcMain";
			this.gcMain.RepositoryItems.AddRange(new RepositoryItem[] {
				this.rpsCeDoOffer,
				this.repositoryItemPictureEdit1,
				this.rpsLueDoOffer2});
			this.gcMain.Size = new Size(922, 464);
			this.gcMain.TabIndex = 4;
			this.gcMain.ToolTipController = this.toolTipControl;
			this.gcMain.ViewCollection.AddRange(new BaseView[] { this.gvMain });
			this.gcMain.Click += new EventHandler(this.gcMain_Click);
			// 
			// gvMain
			// 
			this.gvMain.BorderStyle = BorderStyles.NoBorder;
			this.gvMain.ColumnPanelRowHeight = 40;
			this.gvMain.Columns.AddRange(new GridColumn[] {
				this.colObjekt,
				this.colOrt,
				this.colAnbieten,
				this.colEignung,
				this.colOffertenArt,
				this.colAngeboten,
				this.colKontaktart,
				this.colEstateType,
				this.colPrice,
				this.colInqInvisibleTotalRating});
			this.gvMain.FixedLineWidth = 12;
			this.gvMain.GridControl = this.gcMain;
			this.gvMain.Images = this.imc13_13;
			this.gvMain.Name = "gvMain";
			this.gvMain.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
			this.gvMain.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
			this.gvMain.OptionsBehavior.AllowFixedGroups = DefaultBoolean.False;
			this.gvMain.OptionsBehavior.CacheValuesOnRowUpdating = CacheRowValuesMode.Disabled;
			this.gvMain.OptionsCustomization.AllowFilter = false;
			this.gvMain.OptionsCustomization.AllowGroup = false;
			this.gvMain.OptionsCustomization.AllowQuickHideColumns = false;
			this.gvMain.OptionsDetail.AllowZoomDetail = false;
			this.gvMain.OptionsDetail.EnableMasterViewMode = false;
			this.gvMain.OptionsDetail.ShowDetailTabs = false;
			this.gvMain.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gvMain.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gvMain.OptionsView.ShowGroupPanel = false;
			this.gvMain.OptionsView.ShowIndicator = false;
			this.gvMain.OptionsView.ShowVerticalLines = DefaultBoolean.False;
			this.gvMain.RowHeight = 40;
			this.gvMain.SortInfo.AddRange(new GridColumnSortInfo[] {
				new GridColumnSortInfo(this.colInqInvisibleTotalRating, ColumnSortOrder.Descending)});
			this.gvMain.RowCellStyle += new RowCellStyleEventHandler(this.gv_Hover_RowCellStyle);
			this.gvMain.PopupMenuShowing += new PopupMenuShowingEventHandler(this.gv_PopupMenuShowing);
			this.gvMain.MouseMove += new MouseEventHandler(this.gv_Hover_MouseMove);
			this.gvMain.DoubleClick += new EventHandler(this.gvMain_DoubleClick);
			// 
			// colObjekt
			// 
			this.colObjekt.AppearanceCell.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.colObjekt.AppearanceCell.Options.UseFont = true;
			this.colObjekt.AppearanceHeader.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.colObjekt.AppearanceHeader.Options.UseFont = true;
			this.colObjekt.Caption = "Objekt";
			this.colObjekt.FieldName = "EstateNode.IDTitleCaption";
			this.colObjekt.Name = "colObjekt";
			this.colObjekt.OptionsColumn.AllowEdit = false;
			this.colObjekt.Visible = true;
			this.colObjekt.VisibleIndex = 1;
			this.colObjekt.Width = 103;
			// 
			// colOrt
			// 
			this.colOrt.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colOrt.AppearanceCell.Options.UseFont = true;
			this.colOrt.AppearanceHeader.Font = new Font("Segoe UI", 9F);
			this.colOrt.AppearanceHeader.Options.UseFont = true;
			this.colOrt.Caption = "Ort";
			this.colOrt.FieldName = "EstateNode.CountryPlaceCaption";
			this.colOrt.Name = "colOrt";
			this.colOrt.OptionsColumn.AllowEdit = false;
			this.colOrt.Visible = true;
			this.colOrt.VisibleIndex = 2;
			this.colOrt.Width = 92;
			// 
			// colAnbieten
			// 
			this.colAnbieten.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colAnbieten.AppearanceCell.Options.UseFont = true;
			this.colAnbieten.AppearanceHeader.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.colAnbieten.AppearanceHeader.Options.UseFont = true;
			this.colAnbieten.Caption = "Anbieten";
			this.colAnbieten.ColumnEdit = this.rpsCeDoOffer;
			this.colAnbieten.FieldName = "DoOffer";
			this.colAnbieten.ImageIndex = 0;
			this.colAnbieten.Name = "colAnbieten";
			this.colAnbieten.OptionsColumn.AllowSize = false;
			this.colAnbieten.OptionsColumn.AllowSort = DefaultBoolean.False;
			this.colAnbieten.OptionsColumn.FixedWidth = true;
			this.colAnbieten.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
			this.colAnbieten.ShowUnboundExpressionMenu = true;
			this.colAnbieten.Visible = true;
			this.colAnbieten.VisibleIndex = 0;
			this.colAnbieten.Width = 80;
			// 
			// rpsCeDoOffer
			// 
			this.rpsCeDoOffer.AutoHeight = false;
			this.rpsCeDoOffer.CheckStyle = CheckStyles.UserDefined;
			this.rpsCeDoOffer.ImageIndexChecked = 1;
			this.rpsCeDoOffer.ImageIndexUnchecked = 0;
			this.rpsCeDoOffer.Images = this.imc13_13;
			this.rpsCeDoOffer.Name = "rpsCeDoOffer";
			this.rpsCeDoOffer.EditValueChanged += new EventHandler(this.rpsLueOfferTypeAndrpsCeDoOffer_EditValueChanged);
			// 
			// imc13_13
			// 
			this.imc13_13.ImageSize = new Size(13, 13);
			this.imc13_13.ImageStream = ((ImageCollectionStreamer)(resources.GetObject("imc13_13.ImageStream")));
			this.imc13_13.Images.SetKeyName(0, "checkbox_unchecked.png");
			this.imc13_13.Images.SetKeyName(1, "checkbox_checked.png");
			// 
			// colEignung
			// 
			this.colEignung.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colEignung.AppearanceCell.Options.UseFont = true;
			this.colEignung.AppearanceHeader.Font = new Font("Segoe UI", 9F);
			this.colEignung.AppearanceHeader.Options.UseFont = true;
			this.colEignung.Caption = "Eignung";
			this.colEignung.ColumnEdit = this.repositoryItemPictureEdit1;
			this.colEignung.FieldName = "AbilityImage";
			this.colEignung.FieldNameSortGroup = "TotalRating";
			this.colEignung.Name = "colEignung";
			this.colEignung.OptionsColumn.AllowSize = false;
			this.colEignung.OptionsColumn.FixedWidth = true;
			this.colEignung.Visible = true;
			this.colEignung.VisibleIndex = 3;
			this.colEignung.Width = 80;
			// 
			// repositoryItemPictureEdit1
			// 
			this.repositoryItemPictureEdit1.AllowHtmlDraw = DefaultBoolean.True;
			this.repositoryItemPictureEdit1.Appearance.Image = ((Image)(resources.GetObject("repositoryItemPictureEdit1.Appearance.Image")));
			this.repositoryItemPictureEdit1.Appearance.Options.UseImage = true;
			this.repositoryItemPictureEdit1.InitialImage = ((Image)(resources.GetObject("repositoryItemPictureEdit1.InitialImage")));
			this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
			this.repositoryItemPictureEdit1.PictureAlignment = ContentAlignment.MiddleLeft;
			this.repositoryItemPictureEdit1.PictureStoreMode = PictureStoreMode.Image;
			this.repositoryItemPictureEdit1.ReadOnly = true;
			// 
			// colOffertenArt
			// 
			this.colOffertenArt.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colOffertenArt.AppearanceCell.Options.UseFont = true;
			this.colOffertenArt.AppearanceHeader.Font = new Font("Segoe UI", 9F);
			this.colOffertenArt.AppearanceHeader.Options.UseFont = true;
			this.colOffertenArt.Caption = "Exposétyp";
			this.colOffertenArt.ColumnEdit = this.rpsLueDoOffer2;
			this.colOffertenArt.FieldName = "Document";
			this.colOffertenArt.MaxWidth = 120;
			this.colOffertenArt.MinWidth = 100;
			this.colOffertenArt.Name = "colOffertenArt";
			this.colOffertenArt.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
			this.colOffertenArt.Visible = true;
			this.colOffertenArt.VisibleIndex = 4;
			this.colOffertenArt.Width = 120;
			// 
			// rpsLueDoOffer2
			// 
			this.rpsLueDoOffer2.AutoHeight = false;
			serializableAppearanceObject1.BackColor = Color.FromArgb(246, 246, 246);
			serializableAppearanceObject1.Options.UseBackColor = true;
			this.rpsLueDoOffer2.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo, "", 10, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new KeyShortcut(Keys.None), serializableAppearanceObject1, "", null, null, true)});
			this.rpsLueDoOffer2.Columns.AddRange(new LookUpColumnInfo[] {
				new LookUpColumnInfo("Caption", "Bezeichnung")});
			this.rpsLueDoOffer2.DisplayMember = "Caption";
			this.rpsLueDoOffer2.LookAndFeel.Style = LookAndFeelStyle.UltraFlat;
			this.rpsLueDoOffer2.LookAndFeel.UseDefaultLookAndFeel = false;
			this.rpsLueDoOffer2.Name = "rpsLueDoOffer2";
			this.rpsLueDoOffer2.NullText = "-";
			this.rpsLueDoOffer2.PopupBorderStyle = PopupBorderStyles.Simple;
			this.rpsLueDoOffer2.PopupFormMinSize = new Size(50, 10);
			this.rpsLueDoOffer2.PopupResizeMode = ResizeMode.FrameResize;
			this.rpsLueDoOffer2.PopupSizeable = false;
			this.rpsLueDoOffer2.ShowFooter = false;
			this.rpsLueDoOffer2.ShowHeader = false;
			this.rpsLueDoOffer2.EditValueChanged += new EventHandler(this.rpsLueOfferTypeAndrpsCeDoOffer_EditValueChanged);
			// 
			// colAngeboten
			// 
			this.colAngeboten.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colAngeboten.AppearanceCell.Options.UseFont = true;
			this.colAngeboten.AppearanceHeader.Font = new Font("Segoe UI", 9F);
			this.colAngeboten.AppearanceHeader.Options.UseFont = true;
			this.colAngeboten.Caption = "Bereits angeboten?";
			this.colAngeboten.FieldName = "AheadOffered";
			this.colAngeboten.Name = "colAngeboten";
			this.colAngeboten.OptionsColumn.AllowEdit = false;
			this.colAngeboten.OptionsColumn.FixedWidth = true;
			this.colAngeboten.Visible = true;
			this.colAngeboten.VisibleIndex = 5;
			this.colAngeboten.Width = 145;
			// 
			// colKontaktart
			// 
			this.colKontaktart.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colKontaktart.AppearanceCell.Options.UseFont = true;
			this.colKontaktart.AppearanceHeader.Font = new Font("Segoe UI", 9F);
			this.colKontaktart.AppearanceHeader.Options.UseFont = true;
			this.colKontaktart.Caption = "Bevorzugte Kontaktart";
			this.colKontaktart.FieldName = "AddressNode.PreferredContactTypeCaption";
			this.colKontaktart.Name = "colKontaktart";
			this.colKontaktart.OptionsColumn.AllowEdit = false;
			this.colKontaktart.OptionsColumn.FixedWidth = true;
			this.colKontaktart.Width = 80;
			// 
			// colEstateType
			// 
			this.colEstateType.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colEstateType.AppearanceCell.Options.UseFont = true;
			this.colEstateType.AppearanceHeader.Font = new Font("Segoe UI", 9F);
			this.colEstateType.AppearanceHeader.Options.UseFont = true;
			this.colEstateType.Caption = "Objektart";
			this.colEstateType.Name = "colEstateType";
			this.colEstateType.Width = 55;
			// 
			// colPrice
			// 
			this.colPrice.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colPrice.AppearanceCell.Options.UseFont = true;
			this.colPrice.AppearanceHeader.Font = new Font("Segoe UI", 9F);
			this.colPrice.AppearanceHeader.Options.UseFont = true;
			this.colPrice.Caption = "Preis";
			this.colPrice.Name = "colPrice";
			this.colPrice.Width = 70;
			// 
			// colInqInvisibleTotalRating
			// 
			this.colInqInvisibleTotalRating.AppearanceCell.Font = new Font("Segoe UI", 9F);
			this.colInqInvisibleTotalRating.AppearanceCell.Options.UseFont = true;
			this.colInqInvisibleTotalRating.AppearanceHeader.Font = new Font("Segoe UI", 9F);
			this.colInqInvisibleTotalRating.AppearanceHeader.Options.UseFont = true;
			this.colInqInvisibleTotalRating.Caption = "gridColumn1";
			this.colInqInvisibleTotalRating.FieldName = "TotalRating";
			this.colInqInvisibleTotalRating.Name = "colInqInvisibleTotalRating";
			this.colInqInvisibleTotalRating.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// toolTipControl
			// 
			this.toolTipControl.ToolTipControlParent = null;
			this.toolTipControl.ToolTipType = null;
			this.toolTipControl.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipControl_GetActiveObjectInfo);
			// 
			// pncTop
			// 
			this.pncTop.Appearance.BackColor = SystemColors.ScrollBar;
			this.pncTop.Appearance.Options.UseBackColor = true;
			this.pncTop.BorderStyle = BorderStyles.NoBorder;
			this.pncTop.Controls.Add(this.panelControl1);
			this.pncTop.Controls.Add(this.hfcOffer);
			this.pncTop.Controls.Add(this.hfcFind);
			this.pncTop.Dock = DockStyle.Top;
			this.pncTop.Location = new Point(0, 0);
			this.pncTop.LookAndFeel.Style = LookAndFeelStyle.Flat;
			this.pncTop.LookAndFeel.UseDefaultLookAndFeel = false;
			this.pncTop.Name = "pncTop";
			this.pncTop.Size = new Size(922, 43);
			this.pncTop.TabIndex = 0;
			// 
			// panelControl1
			// 
			this.panelControl1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.panelControl1.BorderStyle = BorderStyles.NoBorder;
			this.panelControl1.Location = new Point(723, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new Size(240, 43);
			this.panelControl1.TabIndex = 2;
			// 
			// hfcOffer
			// 
			this.hfcOffer.Anchor = AnchorStyles.Top;
			this.hfcOffer.Appearance.BackColor = SystemColors.ScrollBar;
			this.hfcOffer.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.hfcOffer.Appearance.Options.UseBackColor = true;
			this.hfcOffer.Appearance.Options.UseFont = true;
			this.hfcOffer.Location = new Point(413, 0);
			this.hfcOffer.Margin = new Padding(3, 4, 3, 4);
			this.hfcOffer.Name = "hfcOffer";
			this.hfcOffer.Padding = new Padding(0, 3, 0, 0);
			this.hfcOffer.Size = new Size(250, 40);
			this.hfcOffer.TabIndex = 1;
			this.hfcOffer.TitleMultiple = "ausgewählt";
			this.hfcOffer.TitleSingle = "ausgewählt";
			this.hfcOffer.Value = "0";
			this.hfcOffer.Load += new EventHandler(this.hfcOffer_Load);
			// 
			// hfcFind
			// 
			this.hfcFind.Anchor = AnchorStyles.Top;
			this.hfcFind.Appearance.BackColor = SystemColors.ScrollBar;
			this.hfcFind.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.hfcFind.Appearance.Options.UseBackColor = true;
			this.hfcFind.Appearance.Options.UseFont = true;
			this.hfcFind.Location = new Point(161, 0);
			this.hfcFind.Margin = new Padding(3, 4, 3, 4);
			this.hfcFind.Name = "hfcFind";
			this.hfcFind.Padding = new Padding(0, 3, 0, 0);
			this.hfcFind.Size = new Size(250, 40);
			this.hfcFind.TabIndex = 0;
			this.hfcFind.TitleMultiple = "Immobilien gefunden";
			this.hfcFind.TitleSingle = "Immobilie gefunden";
			this.hfcFind.Value = "0";
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.meDebugLog);
			this.groupControl2.Dock = DockStyle.Fill;
			this.groupControl2.Location = new Point(0, 0);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new Size(155, 407);
			this.groupControl2.TabIndex = 1;
			this.groupControl2.Text = "Debug Protokoll";
			// 
			// meDebugLog
			// 
			this.meDebugLog.Dock = DockStyle.Fill;
			this.meDebugLog.Location = new Point(2, 21);
			this.meDebugLog.Name = "meDebugLog";
			this.meDebugLog.Size = new Size(151, 384);
			this.meDebugLog.TabIndex = 0;
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.simpleButton1);
			this.groupControl1.Controls.Add(this.bt3);
			this.groupControl1.Controls.Add(this.btT2);
			this.groupControl1.Controls.Add(this.btT1);
			this.groupControl1.Controls.Add(this.btLoad);
			this.groupControl1.Controls.Add(this.btSave);
			this.groupControl1.Controls.Add(this.btSimFFActive);
			this.groupControl1.Dock = DockStyle.Bottom;
			this.groupControl1.Location = new Point(0, 407);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new Size(155, 100);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = "sonstiges";
			// 
			// simpleButton1
			// 
			this.simpleButton1.Location = new Point(166, 43);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new Size(48, 23);
			this.simpleButton1.TabIndex = 6;
			this.simpleButton1.Text = "T4";
			this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
			// 
			// bt3
			// 
			this.bt3.Location = new Point(113, 43);
			this.bt3.Name = "bt3";
			this.bt3.Size = new Size(48, 23);
			this.bt3.TabIndex = 5;
			this.bt3.Text = "T3";
			this.bt3.Click += new EventHandler(this.bt3_Click);
			// 
			// btT2
			// 
			this.btT2.Location = new Point(59, 43);
			this.btT2.Name = "btT2";
			this.btT2.Size = new Size(48, 23);
			this.btT2.TabIndex = 4;
			this.btT2.Text = "T2";
			this.btT2.Click += new EventHandler(this.btT2_Click);
			// 
			// btT1
			// 
			this.btT1.Location = new Point(5, 43);
			this.btT1.Name = "btT1";
			this.btT1.Size = new Size(48, 23);
			this.btT1.TabIndex = 3;
			this.btT1.Text = "T1";
			this.btT1.Click += new EventHandler(this.btT1_Click);
			// 
			// btLoad
			// 
			this.btLoad.Location = new Point(113, 72);
			this.btLoad.Name = "btLoad";
			this.btLoad.Size = new Size(48, 23);
			this.btLoad.TabIndex = 2;
			this.btLoad.Text = "Load";
			// 
			// btSave
			// 
			this.btSave.Location = new Point(59, 72);
			this.btSave.Name = "btSave";
			this.btSave.Size = new Size(48, 23);
			this.btSave.TabIndex = 1;
			this.btSave.Text = "Save";
			// 
			// btSimFFActive
			// 
			this.btSimFFActive.Location = new Point(5, 72);
			this.btSimFFActive.Name = "btSimFFActive";
			this.btSimFFActive.Size = new Size(48, 23);
			this.btSimFFActive.TabIndex = 0;
			this.btSimFFActive.Text = "FFAct";
			this.btSimFFActive.ToolTip = "simuliere FFActive (Control im Vordergrund von BelteRel)";
			this.btSimFFActive.Click += new EventHandler(this.btSimFFActive_Click);
			// 
			// imcAbility
			// 
			this.imcAbility.ImageSize = new Size(61, 13);
			this.imcAbility.ImageStream = ((ImageCollectionStreamer)(resources.GetObject("imcAbility.ImageStream")));
			this.imcAbility.Images.SetKeyName(0, "0_Sterne_61x13px.png");
			this.imcAbility.Images.SetKeyName(1, "1_Sterne_61x13px.png");
			this.imcAbility.Images.SetKeyName(2, "2_Sterne_61x13px.png");
			this.imcAbility.Images.SetKeyName(3, "3_Sterne_61x13px.png");
			this.imcAbility.Images.SetKeyName(4, "4_Sterne_61x13px.png");
			this.imcAbility.Images.SetKeyName(5, "5_Sterne_61x13px.png");
			// 
			// InquiryClientArea
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.Controls.Add(this.spcMain);
			this.Margin = new Padding(3, 4, 3, 4);
			this.Name = "InquiryClientArea";
			this.Size = new Size(1082, 507);
			this.Load += new EventHandler(this.InquiryClientArea_Load);
			((ISupportInitialize)(this.spcMain)).EndInit();
			this.spcMain.ResumeLayout(false);
			((ISupportInitialize)(this.gcMain)).EndInit();
			((ISupportInitialize)(this.gvMain)).EndInit();
			((ISupportInitialize)(this.rpsCeDoOffer)).EndInit();
			((ISupportInitialize)(this.imc13_13)).EndInit();
			((ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
			((ISupportInitialize)(this.rpsLueDoOffer2)).EndInit();
			((ISupportInitialize)(this.pncTop)).EndInit();
			this.pncTop.ResumeLayout(false);
			((ISupportInitialize)(this.panelControl1)).EndInit();
			((ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((ISupportInitialize)(this.meDebugLog.Properties)).EndInit();
			((ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((ISupportInitialize)(this.imcAbility)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Component Designer generated code

	}
}

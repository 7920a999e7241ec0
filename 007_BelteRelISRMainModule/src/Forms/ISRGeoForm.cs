/*
 * Lets the user check geo options in a tree that a GpcGeoController fills and filters. The
 * constructor checks the options used by the inquiry's geo details. Each edit of the filter box
 * reruns the controller's filter. While a filter runs, OK is disabled and further edits wait. When
 * the filter ends, the tree's check boxes are refreshed from the geo nodes and any pending filter
 * runs. OK deletes the geo details whose option is no longer checked.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;

namespace BelteRel.ISR.MainModule.Forms
{
    /// <summary>
    /// Dialog to pick places and districts (the options of the geo field type) for an inquiry.
    /// The tree starts with the inquiry's geo options checked and filtered by the given text.
    /// OK removes the geo details whose option is no longer checked; the caller takes the checked
    /// options and the filter.
    /// </summary>
    public class ISRGeoForm : XtraForm
    {
        private readonly ISRRootNode _root;
        private readonly DSInquiry _inquiry;
        /// <summary>
        /// Initialize binds the controller to treeGeo and passes it the synchronization context of
        /// the thread that built the form.
        /// </summary>
        private readonly GpcGeoController _geoController = new GpcGeoController();
        /// <summary>
        /// True between InWorkStarted and InWorkFinished; _filterPending records that the text
        /// changed during that time.
        /// </summary>
        private bool _inWork;
        private bool _filterPending;
        /// <summary>
        /// Created on first use by the cell style handler from the current cell font, then reused
        /// for every later bold cell.
        /// </summary>
        private Font _boldFont;

        public ISRGeoForm(DSInquiry inquiry, string filter)
        {
            InitializeComponent();

            _inquiry = inquiry;
            _root = inquiry.Root();

            _geoController.InWorkStarted += geoController_InWorkStarted;
            _geoController.InWorkFinished += geoController_InWorkFinished;
            _geoController.Initialize(treeGeo, _root, SynchronizationContext.Current);
            // Details without an option are skipped, so only existing options get checked.
            _geoController.SetChecked(geoDets().Select(a => a.FieldTypeOption).Where(a => a != null).ToArray());

            // The handler is attached after the text is set, so the initial text starts no filter
            // here; ISRGeoForm_Shown applies it.
            txtFilter.Text = filter ?? string.Empty;
            txtFilter.EditValueChanged += (s, e) => applyFilter();

            _root.FFApplication.LanguagePack.TranslateControls(this);
        }

        public string GetFilter()
        {
            return txtFilter.Text;
        }

        public DSFieldTypeOption[] GetCheckedFieldTypeOptions()
        {
            return _geoController.GetCheckedFieldTypeOptions();
        }

        private DSInquiryDet[] geoDets()
        {
            // Geo details are the children whose field type DSN equals the geo field type DSN from
            // the settings.
            return _inquiry.Childs().Where(a => a.FieldTypeDSN == _root.Settings.GeoFieldTypeDSN).ToArray();
        }

        /// <summary>
        /// The controller filters on a worker thread; a change made meanwhile is applied when it
        /// has finished.
        /// </summary>
        private void applyFilter()
        {
            if (_inWork)
            {
                _filterPending = true;
                return;
            }

            // Whitespace-only text clears the filter; any other text is sent trimmed, so " Nord "
            // filters on "Nord".
            if (txtFilter.Text.Trim() == string.Empty)
                _geoController.ClearFilter();
            else
                _geoController.SetFilter(txtFilter.Text.Trim());
        }

        /// <summary>
        /// The checked options can be read only when no filter runs, so OK waits for it.
        /// </summary>
        private void geoController_InWorkStarted(object sender, EventArgs e)
        {
            _inWork = true;
            btOk.Enabled = false;
        }

        /// <summary>
        /// The tree is rebound after each filter, so its check boxes are set again from the geo
        /// nodes.
        /// </summary>
        private void geoController_InWorkFinished(object sender, EventArgs e)
        {
            _inWork = false;
            btOk.Enabled = true;
            syncCheckStates(treeGeo.Nodes);

            if (_filterPending)
            {
                _filterPending = false;
                // Several edits during one run lead to a single applyFilter call, which uses the
                // current text.
                applyFilter();
            }
        }

        private void syncCheckStates(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                // The recursion reaches every level, so nested nodes get their state too.
                node.CheckState = ((GpcGeoNode)treeGeo.GetDataRecordByNode(node)).Checked ? CheckState.Checked : CheckState.Unchecked;
                syncCheckStates(node.Nodes);
            }
        }

        private void ISRGeoForm_Shown(object sender, EventArgs e)
        {
            // An empty start filter leaves the tree as Initialize built it.
            if (txtFilter.Text.Trim() != string.Empty)
                applyFilter();
            txtFilter.Focus();
        }

        /// <summary>
        /// The root "Geolagen" carries no option and cannot be checked.
        /// </summary>
        private void treeGeo_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            GpcGeoNode geoNode = (GpcGeoNode)treeGeo.GetDataRecordByNode(e.Node);
            // Forcing the state before it is written back keeps the root's Checked flag false as
            // well.
            if (geoNode.IsRoot)
                e.State = CheckState.Unchecked;
            // Storing the choice on the geo node keeps it through the rebinding after each filter,
            // when syncCheckStates reads it back.
            geoNode.Checked = e.State == CheckState.Checked;
        }

        private void treeGeo_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Nodes that match the filter are drawn in bold.
            if (((GpcGeoNode)treeGeo.GetDataRecordByNode(e.Node)).FilterHit)
                e.Appearance.Font = _boldFont ?? (_boldFont = new Font(e.Appearance.Font, FontStyle.Bold));
        }

        /// <summary>
        /// btOk carries DialogResult.OK, so the dialog closes with OK after this handler runs.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            DSFieldTypeOption[] checkedOptions = GetCheckedFieldTypeOptions();
            // Only removals happen here. For example, with details for options A and B and only A
            // checked, B's detail is marked and deleted.
            foreach (DSInquiryDet det in geoDets().Where(a => !checkedOptions.Any(o => o.NodeID == a.FieldTypeOptionDSN)))
            {
                det.MarkForDBDelete = true;
                det.Delete();
            }
        }

        #region Designer

        private System.ComponentModel.IContainer components;
        private GpcGeoPostCodeControl gpcGeoPostCode;
        private TextEdit txtFilter;
        private ISRTreeList treeGeo;
        private TreeListColumn colCaption;
        private DevExpress.Utils.ImageCollection imcTreeIcons;
        private PanelControl pncButtons;
        private SimpleButton btOk;
        private SimpleButton btCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gpcGeoPostCode = new GpcGeoPostCodeControl();
            this.txtFilter = new TextEdit();
            this.treeGeo = new ISRTreeList();
            this.colCaption = new TreeListColumn();
            this.imcTreeIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.pncButtons = new PanelControl();
            this.btOk = new SimpleButton();
            this.btCancel = new SimpleButton();
            this.gpcGeoPostCode.SuspendLayout();
            this.pncButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpcGeoPostCode
            // 
            this.gpcGeoPostCode.Controls.Add(this.treeGeo);
            this.gpcGeoPostCode.Controls.Add(this.txtFilter);
            this.gpcGeoPostCode.Dock = DockStyle.Fill;
            this.gpcGeoPostCode.Location = new Point(0, 0);
            this.gpcGeoPostCode.Name = "gpcGeoPostCode";
            this.gpcGeoPostCode.Padding = new Padding(8);
            this.gpcGeoPostCode.Size = new Size(360, 400);
            this.gpcGeoPostCode.TabIndex = 0;
            // 
            // txtFilter
            // 
            this.txtFilter.Dock = DockStyle.Top;
            this.txtFilter.Location = new Point(8, 8);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new Size(344, 20);
            this.txtFilter.TabIndex = 0;
            // 
            // treeGeo
            // 
            this.treeGeo.Columns.AddRange(new TreeListColumn[] { this.colCaption });
            this.treeGeo.Dock = DockStyle.Fill;
            this.treeGeo.Location = new Point(8, 28);
            this.treeGeo.Name = "treeGeo";
            this.treeGeo.OptionsView.ShowCheckBoxes = true;
            this.treeGeo.OptionsView.ShowColumns = false;
            this.treeGeo.OptionsView.ShowIndicator = false;
            this.treeGeo.Size = new Size(344, 364);
            this.treeGeo.StateImageList = this.imcTreeIcons;
            this.treeGeo.TabIndex = 1;
            this.treeGeo.BeforeCheckNode += new CheckNodeEventHandler(this.treeGeo_BeforeCheckNode);
            this.treeGeo.NodeCellStyle += new GetCustomNodeCellStyleEventHandler(this.treeGeo_NodeCellStyle);
            // 
            // colCaption
            // 
            this.colCaption.FieldName = "Caption";
            this.colCaption.Name = "colCaption";
            this.colCaption.OptionsColumn.AllowEdit = false;
            this.colCaption.Visible = true;
            this.colCaption.VisibleIndex = 0;
            // 
            // imcTreeIcons
            // 
            this.imcTreeIcons.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.earth_location_16_16, "earth_location_16_16", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), (int)GpcTreeListIconSet.Globe);
            // 
            // pncButtons
            // 
            this.pncButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncButtons.Controls.Add(this.btOk);
            this.pncButtons.Controls.Add(this.btCancel);
            this.pncButtons.Dock = DockStyle.Bottom;
            this.pncButtons.Location = new Point(0, 400);
            this.pncButtons.Name = "pncButtons";
            this.pncButtons.Size = new Size(360, 40);
            this.pncButtons.TabIndex = 1;
            // 
            // btOk
            // 
            this.btOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Location = new Point(196, 8);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(73, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "OK";
            this.btOk.Click += new EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(275, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(73, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Abbrechen";
            // 
            // ISRGeoForm
            // 
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(360, 440);
            this.Controls.Add(this.gpcGeoPostCode);
            this.Controls.Add(this.pncButtons);
            this.MinimizeBox = false;
            this.Name = "ISRGeoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Orte und Reviere wählen";
            this.Shown += new EventHandler(this.ISRGeoForm_Shown);
            this.gpcGeoPostCode.ResumeLayout(false);
            this.pncButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

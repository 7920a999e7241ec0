/*
 * A modal dialog that reads a search term and passes it, together with two check box filters, to a
 * shared ManualSelectionRecordSearcher. It closes with OK only when that search finds at least one
 * record. ShowManualSelectionSearchTermDialog creates the form, shows it modally and returns its
 * result. The constructor copies the searcher's current flags into the check boxes and adapts the
 * captions to the root node's selection kind. The check box handlers write each change straight
 * back to the searcher, so a changed flag stays on the searcher even if the dialog is cancelled.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using BelteRel.Common.Classic;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.ManualSelection;

namespace BelteRel.ISR.MainModule.Forms
{
    internal class ISRManualSelectionSearchTermInputString : XtraForm
    {
        #region Properties

        private ISRRootNode _rootNode = null;
        public ISRRootNode RootNode { get { return _rootNode; } }
        internal ManualSelectionRecordSearcher SelectionRecordSearcher { get { return _selectionRecordSearcher; } }
        private ManualSelectionRecordSearcher _selectionRecordSearcher = null;

        #endregion

        #region Constructors

        /// <summary>
        /// With a parent the dialog is owned by that window and hidden from the taskbar; without
        /// one it gets its own taskbar entry. The result is read before the using block disposes
        /// the form.
        /// </summary>
        internal static DialogResult ShowManualSelectionSearchTermDialog(IWin32Window parent, ISRRootNode rootNode, ManualSelectionRecordSearcher manualSelectionRecordSearcher)
        {
            using (ISRManualSelectionSearchTermInputString frm = new ISRManualSelectionSearchTermInputString(rootNode, manualSelectionRecordSearcher))
            {
                if (parent != null)
                {
                    frm.ShowInTaskbar = false;
                    frm.ShowDialog(parent);
                }
                else
                {
                    frm.ShowInTaskbar = true;
                    frm.ShowDialog();
                }

                return frm.DialogResult;
            }
        }

        internal ISRManualSelectionSearchTermInputString(ISRRootNode root, ManualSelectionRecordSearcher manualSelectionRecordSearcher)
        {
            this._rootNode = root;
            this._selectionRecordSearcher = manualSelectionRecordSearcher;

            InitializeComponent();

            // Cancel is the default, so every way of closing other than a successful search
            // reports Cancel.
            this.DialogResult = DialogResult.Cancel;

            // The CheckedChanged handlers are wired in InitializeComponent, so setting Checked
            // here can fire them. They then write the same value back to the searcher.
            this.chkShowOnlyActive.Checked = this.SelectionRecordSearcher.ShowOnlyActiveEstates;
            this.chkShowAlsoArchived.Checked = this.SelectionRecordSearcher.ShowAlsoArchived;

            // Selection kinds that are not listed keep the designer's placeholder title and label
            // text. For Request the "only active" box is hidden and the archived box moves to its
            // place.
            switch (this.RootNode.SelectionKind)
            {
                case ISRSelectionKind.Request:
                    this.Text = "Interessenten suchen";
                    this.lblText.Text = RootNode.TranslateString("Bitte geben Sie einen entsprechenden Suchbegriff ein, um weitere Interessenten zu finden.") + Environment.NewLine + RootNode.TranslateString("Es können Firma, Name, Kennung, Straße, Ort und PLZ gesucht werden.");

                    this.chkShowOnlyActive.Visible = false;
                    this.chkShowAlsoArchived.Left = chkShowOnlyActive.Left;
                    this.chkShowAlsoArchived.Text = "Archivierte Interessenten mit einbeziehen";

                    break;

                case ISRSelectionKind.Estate_Type_A:
                case ISRSelectionKind.Estate_Type_B:
                case ISRSelectionKind.Estate_Type_C:
                    this.Text = "Immobilien suchen";
                    this.lblText.Text = RootNode.TranslateString("Bitte geben Sie einen entsprechenden Suchbegriff ein, um weitere Immobilien zu finden.") + Environment.NewLine + RootNode.TranslateString("Es können Kennung, Bezeichnung (intern) und Kollege Kennung gesucht werden.");

                    this.chkShowAlsoArchived.Text = "Archivierte Immobilien mit einbeziehen";
                    break;
            }

            // Translation runs last, after every caption for the selection kind has been set.
            FFLanguagePackAdapter lng = RootNode.FFApplication.LanguagePack;
            lng.TranslateControls(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The text goes to the searcher unchanged, including an empty string. A count of zero or
        /// less shows a message and keeps the dialog open, so the user can try another term.
        /// </summary>
        private void Search()
        {
            SelectionRecordSearcher.SearchTerm = this.txtEdit.Text;

            int count = SelectionRecordSearcher.SearchForRecords();
            if (count > 0)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                this.RootNode.showMessageBox("Manuelle Selektion", "Keine Datensätze gefunden");
            }
        }

        #endregion

        #region Events

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Search();
        }

        private void chkShowOnlyActive_CheckedChanged(object sender, EventArgs e)
        {
            this.SelectionRecordSearcher.ShowOnlyActiveEstates = ((CheckEdit)sender).Checked;
        }

        private void chkShowAlsoArchived_CheckedChanged(object sender, EventArgs e)
        {
            this.SelectionRecordSearcher.ShowAlsoArchived = ((CheckEdit)sender).Checked;
        }

        private void ISRManualSelectionSearchTermInputString_Shown(object sender, EventArgs e)
        {
            this.txtEdit.Focus();
        }

        /// <summary>
        /// The form sets a CancelButton but no AcceptButton, so this handler is what makes Return
        /// in the text box run the same search as OK.
        /// </summary>
        private void txtEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.Search();
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private LabelControl lblText;
        private TextEdit txtEdit;
        /// <summary>
        /// DialogResult Cancel together with the form's CancelButton lets both this button and
        /// Escape close the dialog with Cancel.
        /// </summary>
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        private CheckEdit chkShowOnlyActive;
        private CheckEdit chkShowAlsoArchived;
        /// <summary>
        /// Image indices 0, 1 and 2 hold the unchecked, checked and intermediate images, matching
        /// each check box's ImageIndexUnchecked, ImageIndexChecked and ImageIndexGrayed.
        /// </summary>
        private DevExpress.Utils.ImageCollection imageCollectionCheckBox;
        private PanelControl panelControl1;
        private LabelControl labelControl1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ISRManualSelectionSearchTermInputString));
            this.lblText = new LabelControl();
            this.txtEdit = new TextEdit();
            this.btnCancel = new SimpleButton();
            this.btnOk = new SimpleButton();
            this.chkShowOnlyActive = new CheckEdit();
            this.imageCollectionCheckBox = new DevExpress.Utils.ImageCollection(this.components);
            this.chkShowAlsoArchived = new CheckEdit();
            this.panelControl1 = new PanelControl();
            this.labelControl1 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.txtEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOnlyActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAlsoArchived.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblText.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblText.Location = new System.Drawing.Point(14, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(505, 57);
            this.lblText.TabIndex = 3;
            this.lblText.Text = "Text";
            // 
            // txtEdit
            // 
            this.txtEdit.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtEdit.Location = new System.Drawing.Point(58, 82);
            this.txtEdit.Name = "txtEdit";
            this.txtEdit.Size = new System.Drawing.Size(461, 20);
            this.txtEdit.TabIndex = 4;
            this.txtEdit.KeyDown += new KeyEventHandler(this.txtEdit_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(445, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Abbrechen";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(366, 146);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(73, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // chkShowOnlyActive
            // 
            this.chkShowOnlyActive.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.chkShowOnlyActive.Location = new System.Drawing.Point(56, 108);
            this.chkShowOnlyActive.Name = "chkShowOnlyActive";
            this.chkShowOnlyActive.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.chkShowOnlyActive.Properties.Appearance.Options.UseBackColor = true;
            this.chkShowOnlyActive.Properties.Caption = "Nur aktive Immobilien anzeigen";
            this.chkShowOnlyActive.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.chkShowOnlyActive.Properties.ImageIndexChecked = 1;
            this.chkShowOnlyActive.Properties.ImageIndexGrayed = 2;
            this.chkShowOnlyActive.Properties.ImageIndexUnchecked = 0;
            this.chkShowOnlyActive.Properties.Images = this.imageCollectionCheckBox;
            this.chkShowOnlyActive.Size = new System.Drawing.Size(197, 18);
            this.chkShowOnlyActive.TabIndex = 7;
            this.chkShowOnlyActive.CheckedChanged += new EventHandler(this.chkShowOnlyActive_CheckedChanged);
            // 
            // imageCollectionCheckBox
            // 
            this.imageCollectionCheckBox.ImageSize = new System.Drawing.Size(13, 13);
            this.imageCollectionCheckBox.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionCheckBox.ImageStream")));
            this.imageCollectionCheckBox.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_unchecked, "checkbox_unchecked", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 0);
            this.imageCollectionCheckBox.Images.SetKeyName(0, "checkbox_unchecked");
            this.imageCollectionCheckBox.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_checked, "checkbox_checked", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 1);
            this.imageCollectionCheckBox.Images.SetKeyName(1, "checkbox_checked");
            this.imageCollectionCheckBox.InsertImage(global::BelteRel.ISR.MainModule.Properties.Resources.checkbox_intermediate, "checkbox_intermediate", typeof(global::BelteRel.ISR.MainModule.Properties.Resources), 2);
            this.imageCollectionCheckBox.Images.SetKeyName(2, "checkbox_intermediate");
            // 
            // chkShowAlsoArchived
            // 
            this.chkShowAlsoArchived.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.chkShowAlsoArchived.Location = new System.Drawing.Point(259, 108);
            this.chkShowAlsoArchived.Name = "chkShowAlsoArchived";
            this.chkShowAlsoArchived.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.chkShowAlsoArchived.Properties.Appearance.Options.UseBackColor = true;
            this.chkShowAlsoArchived.Properties.Caption = "Archivierte Interessenten mit einbeziehen";
            this.chkShowAlsoArchived.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.chkShowAlsoArchived.Properties.ImageIndexChecked = 1;
            this.chkShowAlsoArchived.Properties.ImageIndexGrayed = 2;
            this.chkShowAlsoArchived.Properties.ImageIndexUnchecked = 0;
            this.chkShowAlsoArchived.Properties.Images = this.imageCollectionCheckBox;
            this.chkShowAlsoArchived.Size = new System.Drawing.Size(259, 18);
            this.chkShowAlsoArchived.TabIndex = 8;
            this.chkShowAlsoArchived.CheckedChanged += new EventHandler(this.chkShowAlsoArchived_CheckedChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.chkShowAlsoArchived);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.chkShowOnlyActive);
            this.panelControl1.Controls.Add(this.lblText);
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(530, 133);
            this.panelControl1.TabIndex = 9;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(14, 85);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(29, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "Suche";
            // 
            // ISRManualSelectionSearchTermInputString
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(531, 180);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtEdit);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ISRManualSelectionSearchTermInputString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ISRManualSelectionSearchTermInputString";
            this.Shown += new EventHandler(this.ISRManualSelectionSearchTermInputString_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.txtEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOnlyActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAlsoArchived.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

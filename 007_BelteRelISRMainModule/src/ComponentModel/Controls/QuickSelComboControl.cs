/*
 * Offers the child options of the inquiry detail's field type in a lookup editor and writes the
 * picked option back into that detail. OnInitialized fills the option list and preselects the
 * option matching the stored Input, while LoadFrom restores a selection from the detail's stored
 * texts. A change in the editor first saves into InquiryDet, then notifies listeners through the
 * base class.
 */
using DevExpress.XtraEditors;
using BelteRel.ISR.Common;
using BelteRel.ISR.MainModule.ComponentModel.Controls.Base;
using BelteRel.ISR.MainModule.DataSet;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Inquiries;
using BelteRel.ISR.MainModule.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    public class QuickSelComboControl : QuickSelBaseControl
    {
        
        #region Fields

        private System.ComponentModel.IContainer components;
        private LookUpEdit lueOption;
        protected internal DropDownButton ddbWeightingControl;
        private LabelControl lbCaption;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private PanelControl pncCaption;

        /// <summary>
        /// Options offered by the lookup, filled from the field type's children in OnInitialized
        /// and searched by description in LoadFrom.
        /// </summary>
        private List<DSFieldTypeOption> _fieldTypeOptions = new List<DSFieldTypeOption>();
        #endregion

        #region c'tors

        public QuickSelComboControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Events

        private void QuickSelComboControl_Load(object sender, EventArgs e)
        {
            lueOption.Properties.DataSource = this._fieldTypeOptions;
            this.lueOption.EditValueChanged += lueOption_EditValueChanged;
            lueOption.Properties.PopupFormMinSize = new Size(150, 20);
        }

        private void lueOption_EditValueChanged(object sender, EventArgs e)
        {
            // Saving comes before notifying, so listeners read the already updated detail.
            this.SaveTo(InquiryDet);
            this.NotifyQuickSelValueChanged();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the description into Input, upper-cased into both FromInput and ToInput, plus the
        /// option's NodeID. For example, "Red" gives Input "Red" and FromInput = ToInput = "RED".
        /// With no selection, only the base fields are written and the earlier option values stay.
        /// </summary>
        protected override void SaveTo(DSInquiryDet inquiryDet)
        {
            base.SaveTo(inquiryDet);
            // The lookup sets no ValueMember, so its edit value is the option object itself.
            var option = (DSFieldTypeOption)lueOption.EditValue;
            if (option != null)
            {
                inquiryDet.Input = option.Description;
                inquiryDet.FromInput = option.Description.ToUpper();
                inquiryDet.ToInput = option.Description.ToUpper();
                inquiryDet.FieldTypeOptionDSN = option.NodeID;
            }
        }

        protected override void LoadFrom(DSInquiryDet inquiryDet)
        {
            base.LoadFrom(inquiryDet);
            // Matching ignores case because SaveTo stored upper-cased text: "RED" still finds
            // "Red". Options with an empty description are skipped. FromInput is tried first, then
            // ToInput, then Input.
            var item = this._fieldTypeOptions.FirstOrDefault(a => !string.IsNullOrEmpty(a.Description) && a.Description.Equals(inquiryDet.FromInput, StringComparison.InvariantCultureIgnoreCase));
            if (item == null)
                item = this._fieldTypeOptions.FirstOrDefault(a => !string.IsNullOrEmpty(a.Description) && a.Description.Equals(inquiryDet.ToInput, StringComparison.InvariantCultureIgnoreCase));
            if (item == null)
                item = this._fieldTypeOptions.FirstOrDefault(a => !string.IsNullOrEmpty(a.Description) && a.Description.Equals(inquiryDet.Input, StringComparison.InvariantCultureIgnoreCase));

            // If nothing matched, item is null and the editor shows its NullText "-".
            lueOption.EditValue = item;
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();

            //init datasource
            DSFieldTypeOption selectedFieldType = null;
            // Every child is cast to DSFieldTypeOption; a child of another type throws
            // InvalidCastException.
            foreach (var child in InquiryDet.FieldType.Childs())
            {
                DSFieldTypeOption fieldTypeOption = (DSFieldTypeOption)child;
                this._fieldTypeOptions.Add(fieldTypeOption);
            }

            // The first option whose description equals Input, ignoring case, is preselected.
            foreach (var fieldTypeOption in this._fieldTypeOptions)
                if (fieldTypeOption.Description.Equals(InquiryDet.Input, StringComparison.InvariantCultureIgnoreCase))
                {
                    selectedFieldType = fieldTypeOption;
                    break;
                }

            if (selectedFieldType != null)
                lueOption.EditValue = selectedFieldType;

            this.lueOption.EditValueChanged += lueOption_EditValueChanged;
        }
        #endregion

        #region IDispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The lookup is docked at the top of the fill panel and shows only the Description column,
        /// without header or footer.
        /// </summary>
        private void InitializeComponent()
        {
            this.lueOption = new DevExpress.XtraEditors.LookUpEdit();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.ddbWeightingControl = new DevExpress.XtraEditors.DropDownButton();
            this.pncCaption = new DevExpress.XtraEditors.PanelControl();
            this.lbCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.lueOption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ddbRemoveControl
            // 
            this.ddbRemoveControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.ddbRemoveControl.Appearance.ForeColor = System.Drawing.Color.Black;
            this.ddbRemoveControl.Appearance.Options.UseBackColor = true;
            this.ddbRemoveControl.Appearance.Options.UseBorderColor = true;
            this.ddbRemoveControl.Appearance.Options.UseForeColor = true;
            this.ddbRemoveControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ddbRemoveControl.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // ddbWeighting
            // 
            this.ddbWeighting.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.ddbWeighting.Appearance.ForeColor = System.Drawing.Color.Black;
            this.ddbWeighting.Appearance.Options.UseBackColor = true;
            this.ddbWeighting.Appearance.Options.UseBorderColor = true;
            this.ddbWeighting.Appearance.Options.UseForeColor = true;
            this.ddbWeighting.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ddbWeighting.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // lueOption
            // 
            this.lueOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lueOption.Location = new System.Drawing.Point(0, 5);
            this.lueOption.Name = "lueOption";
            this.lueOption.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.lueOption.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
            this.lueOption.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueOption.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", 200, "Bezeichnung")});
            this.lueOption.Properties.DisplayMember = "Description";
            this.lueOption.Properties.NullText = "-";
            this.lueOption.Properties.PopupFormMinSize = new System.Drawing.Size(150, 20);
            this.lueOption.Properties.ShowFooter = false;
            this.lueOption.Properties.ShowHeader = false;
            this.lueOption.Size = new System.Drawing.Size(1923, 20);
            this.lueOption.TabIndex = 1;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.AutoSize = true;
            this.panelControl2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.ddbWeightingControl);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl2.Location = new System.Drawing.Point(47, 0);
            this.panelControl2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelControl2.Size = new System.Drawing.Size(22, 22);
            this.panelControl2.TabIndex = 14;
            // 
            // ddbWeightingControl
            // 
            this.ddbWeightingControl.AllowFocus = false;
            this.ddbWeightingControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ddbWeightingControl.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.ddbWeightingControl.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this.ddbWeightingControl.Appearance.ForeColor = System.Drawing.Color.Black;
            this.ddbWeightingControl.Appearance.Options.UseBackColor = true;
            this.ddbWeightingControl.Appearance.Options.UseBorderColor = true;
            this.ddbWeightingControl.Appearance.Options.UseForeColor = true;
            this.ddbWeightingControl.AutoWidthInLayoutControl = true;
            this.ddbWeightingControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ddbWeightingControl.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.ddbWeightingControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.ddbWeightingControl.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
            this.ddbWeightingControl.Image = Resources.zahnrad_14x12px;
            this.ddbWeightingControl.ImageIndex = 0;
            this.ddbWeightingControl.Location = new System.Drawing.Point(0, 2);
            this.ddbWeightingControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ddbWeightingControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ddbWeightingControl.Margin = new System.Windows.Forms.Padding(5);
            this.ddbWeightingControl.Name = "ddbWeightingControl";
            this.ddbWeightingControl.Size = new System.Drawing.Size(22, 20);
            this.ddbWeightingControl.TabIndex = 14;
            // 
            // pncCaption
            // 
            this.pncCaption.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pncCaption.Appearance.Options.UseBackColor = true;
            this.pncCaption.AutoSize = true;
            this.pncCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pncCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncCaption.Dock = System.Windows.Forms.DockStyle.Left;
            this.pncCaption.Location = new System.Drawing.Point(0, 0);
            this.pncCaption.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncCaption.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncCaption.Name = "pncCaption";
            this.pncCaption.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pncCaption.Size = new System.Drawing.Size(47, 22);
            this.pncCaption.TabIndex = 12;
            // 
            // lbCaption
            // 
            this.lbCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCaption.Appearance.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lbCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbCaption.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbCaption.Location = new System.Drawing.Point(0, 2);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(47, 13);
            this.lbCaption.TabIndex = 1;
            this.lbCaption.Text = "[Caption]";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lueOption);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 22);
            this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.panelControl1.Size = new System.Drawing.Size(1928, 80);
            this.panelControl1.TabIndex = 13;
            // 
            // QuickSelComboControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "QuickSelComboControl";
            this.Size = new System.Drawing.Size(1928, 102);
            this.Load += new System.EventHandler(this.QuickSelComboControl_Load);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.lueOption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pncCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Windows.Forms;
using BelteRel.Common;
using BelteRel.Common.RangeManagement;
using BelteRel.Common.RangeManagement.Interfaces;
using BelteRel.Common.ComponentModel;
using BelteRel.Common.EvArgs;
using BelteRel.Common.Structs;
using BelteRel.ISR.MainModule.ComponentModel.Controls.Base;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.Utils.Registrator;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Internal;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Paint;
using DevExpress.XtraEditors.Frames;
using DevExpress.XtraEditors.Repository;


namespace BelteRel.ISR.MainModule.ComponentModel.Controls.Base
{
    public class QuickSelTrackRangeControl : QuickSelBaseControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbInquiryDetValue = new DevExpress.XtraEditors.LabelControl();
            this.rtbValue = new BelteRel.ISR.MainModule.ComponentModel.Controls.FFRangeTrackBarControl();
            this.lbValue = new DevExpress.XtraEditors.LabelControl();
            this.txtToValue = new DevExpress.XtraEditors.TextEdit();
            this.txtFromValue = new DevExpress.XtraEditors.TextEdit();
            this.lbFromCaption = new DevExpress.XtraEditors.LabelControl();
            this.lbToCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.ddbWeightingControl = new DevExpress.XtraEditors.DropDownButton();
            this.pncCaption = new DevExpress.XtraEditors.PanelControl();
            this.lbCaption = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rtbValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncCaption)).BeginInit();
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
            this.ddbRemoveControl.Margin = new System.Windows.Forms.Padding(4);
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
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.panel1);
            this.panelControl1.Controls.Add(this.rtbValue);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.LookAndFeel.SkinName = "VS2010";
            this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Location = new System.Drawing.Point(0, 40);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1618, 62);
            this.panelControl1.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.Controls.Add(this.lbInquiryDetValue);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1618, 38);
            this.panel1.TabIndex = 4;
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            // 
            // lbInquiryDetValue
            // 
            this.lbInquiryDetValue.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbInquiryDetValue.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbInquiryDetValue.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbInquiryDetValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbInquiryDetValue.Location = new System.Drawing.Point(1544, 0);
            this.lbInquiryDetValue.Name = "lbInquiryDetValue";
            this.lbInquiryDetValue.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lbInquiryDetValue.Size = new System.Drawing.Size(74, 13);
            this.lbInquiryDetValue.TabIndex = 5;
            this.lbInquiryDetValue.Text = "[StoredValue]";
            this.lbInquiryDetValue.Visible = false;
            this.lbInquiryDetValue.Click += new System.EventHandler(this.lbInquiryDetValue_Click);
            this.lbInquiryDetValue.MouseEnter += new System.EventHandler(this.lbInquiryDetValue_MouseEnter);
            this.lbInquiryDetValue.MouseLeave += new System.EventHandler(this.lbInquiryDetValue_MouseLeave);
            // 
            // rtbValue
            // 
            this.rtbValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbValue.EditValue = new DevExpress.XtraEditors.Repository.TrackBarRange(0, 0);
            this.rtbValue.InnerRange = null;
            this.rtbValue.Location = new System.Drawing.Point(0, 0);
            this.rtbValue.Name = "rtbValue";
            this.rtbValue.OuterRange = null;
            this.rtbValue.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rtbValue.Properties.Appearance.Options.UseBackColor = true;
            this.rtbValue.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rtbValue.Properties.HighlightSelectedRange = false;
            this.rtbValue.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.rtbValue.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.rtbValue.Properties.LookAndFeel.SkinName = "Seven";
            this.rtbValue.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rtbValue.Properties.Maximum = 1;
            this.rtbValue.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.rtbValue.Size = new System.Drawing.Size(1618, 62);
            this.rtbValue.TabIndex = 3;
            this.rtbValue.Click += new System.EventHandler(this.rtbValue_Click);
            // 
            // lbValue
            // 
            this.lbValue.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbValue.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbValue.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lbValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbValue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbValue.Location = new System.Drawing.Point(0, 22);
            this.lbValue.Name = "lbValue";
            this.lbValue.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lbValue.Size = new System.Drawing.Size(1618, 18);
            this.lbValue.TabIndex = 4;
            this.lbValue.Text = "0";
            this.lbValue.Click += new System.EventHandler(this.lbValue_Click);
            // 
            // txtToValue
            // 
            this.txtToValue.Location = new System.Drawing.Point(113, 25);
            this.txtToValue.Name = "txtToValue";
            this.txtToValue.Properties.Mask.EditMask = "d";
            this.txtToValue.Size = new System.Drawing.Size(57, 20);
            this.txtToValue.TabIndex = 6;
            this.txtToValue.Visible = false;
            this.txtToValue.Leave += new System.EventHandler(this.txtValue_Leave);
            this.txtToValue.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtToValue_PreviewKeyDown);
            // 
            // txtFromValue
            // 
            this.txtFromValue.Location = new System.Drawing.Point(29, 25);
            this.txtFromValue.Name = "txtFromValue";
            this.txtFromValue.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFromValue.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFromValue.Properties.Mask.EditMask = "d";
            this.txtFromValue.Size = new System.Drawing.Size(57, 20);
            this.txtFromValue.TabIndex = 5;
            this.txtFromValue.Visible = false;
            // 
            // lbFromCaption
            // 
            this.lbFromCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFromCaption.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbFromCaption.Location = new System.Drawing.Point(6, 28);
            this.lbFromCaption.Name = "lbFromCaption";
            this.lbFromCaption.Size = new System.Drawing.Size(19, 13);
            this.lbFromCaption.TabIndex = 9;
            this.lbFromCaption.Text = "von";
            this.lbFromCaption.Visible = false;
            // 
            // lbToCaption
            // 
            this.lbToCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbToCaption.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbToCaption.Location = new System.Drawing.Point(94, 28);
            this.lbToCaption.Name = "lbToCaption";
            this.lbToCaption.Size = new System.Drawing.Size(15, 13);
            this.lbToCaption.TabIndex = 10;
            this.lbToCaption.Text = "bis";
            this.lbToCaption.Visible = false;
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
            this.panelControl2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.panelControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl2.Location = new System.Drawing.Point(47, 0);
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
            this.ddbWeightingControl.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this.ddbWeightingControl.Image = global::BelteRel.ISR.MainModule.Properties.Resources.zahnrad_14x12px;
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
            this.pncCaption.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncCaption.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncCaption.Location = new System.Drawing.Point(0, 0);
            this.pncCaption.Name = "pncCaption";
            this.pncCaption.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pncCaption.Size = new System.Drawing.Size(47, 22);
            this.pncCaption.TabIndex = 12;
            // 
            // lbCaption
            // 
            this.lbCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCaption.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lbCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lbCaption.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbCaption.Location = new System.Drawing.Point(0, 2);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(47, 13);
            this.lbCaption.TabIndex = 1;
            this.lbCaption.Text = "[Caption]";
            // 
            // QuickSelTrackRangeControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbToCaption);
            this.Controls.Add(this.lbFromCaption);
            this.Controls.Add(this.txtFromValue);
            this.Controls.Add(this.txtToValue);
            this.Controls.Add(this.lbValue);
            this.Controls.Add(this.panelControl1);
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "QuickSelTrackRangeControl";
            this.Size = new System.Drawing.Size(1618, 102);
            this.Click += new System.EventHandler(this.QuickSelTrackRangeControl_Click);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.lbValue, 0);
            this.Controls.SetChildIndex(this.txtToValue, 0);
            this.Controls.SetChildIndex(this.txtFromValue, 0);
            this.Controls.SetChildIndex(this.lbFromCaption, 0);
            this.Controls.SetChildIndex(this.lbToCaption, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rtbValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rtbValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtToValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFromValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pncCaption)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl lbValue;
        private FFRangeTrackBarControl rtbValue;
        private DevExpress.XtraEditors.TextEdit txtToValue;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.LabelControl lbInquiryDetValue;
        private DevExpress.XtraEditors.TextEdit txtFromValue;
        private DevExpress.XtraEditors.LabelControl lbFromCaption;
        private DevExpress.XtraEditors.LabelControl lbToCaption;
        private DevExpress.XtraEditors.PanelControl pncCaption;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        protected internal DevExpress.XtraEditors.DropDownButton ddbWeightingControl;
        private DevExpress.XtraEditors.LabelControl lbCaption;

        public QuickSelTrackRangeControl()
            :
            base()
        {
            InitializeComponent();

            rtbValue.InnerRangeChanged += new EventHandler<EventArgs>(this.rtbValue_InnerRangeChanged);
            rtbValue.InnerRangeChange +=new EventHandler<FFDataRangeEventArgs>(rtbValue_InnerRangeChange);
            this.txtFromValue.TextChanged += new EventHandler(this.txtValue_TextChanged);
            this.txtFromValue.KeyDown += new KeyEventHandler(txtFromValue_KeyDown);
            this.Click += new EventHandler(QuickSelTrackRangeControl_Click);
            this.txtToValue.TextChanged += new EventHandler(this.txtValue_TextChanged);
            this.txtToValue.KeyDown += new KeyEventHandler(txtToValue_KeyDown);
        }      

        private void txtFromValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.txtToValue.Focus();
            }
        }

        private void txtToValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (this.txtToValue.Visible == true)
                {
                    this.txtToValue.Visible = false;
                    this.txtFromValue.Visible = false;
                    this.lbFromCaption.Visible = false;
                    this.lbToCaption.Visible = false;
                    this.lbValue.Visible = true;
                }         
            }
        }
        
        #region Methods

        bool readDataFromControls()
        {
            bool tdatachanged = false;
            IDataRange trange = rtbValue.InnerRange;
            ISubRangeList trangelist = rtbValue.OuterRange;

            Convert.ToDouble(trange.Minimum);
            double tmaxv = Convert.ToDouble(trange.Maximum);

            Convert.ToDouble(trangelist.Minimum);
            double tlistmax = Convert.ToDouble(trangelist.Maximum);


            if (InquiryDet.FromNumber != Convert.ToDouble(trange.Minimum))
                tdatachanged = true;

            InquiryDet.FromNumber = Convert.ToDouble(trange.Minimum);

            if ((tlistmax > tmaxv) && (tmaxv > 0))
            {
                if (InquiryDet.ToNumber != Convert.ToDouble(trange.Maximum))
                    tdatachanged = true;

                InquiryDet.ToNumber = Convert.ToDouble(trange.Maximum);
            }
            else
            {
                if (InquiryDet.ToNumber != 1E+100)
                    tdatachanged = true;

                InquiryDet.ToNumber = 1E+100;
            }

            if (InquiryDet.FromNumber != 0)
                InquiryDet.FromInput = InquiryDet.FormatValue(Convert.ToDouble(trange.Minimum), false, false);
            else
                InquiryDet.FromInput = null;

            if (InquiryDet.ToNumber != 1E+100)
                InquiryDet.ToInput = InquiryDet.FormatValue(Convert.ToDouble(trange.Maximum), false, false);
            else
                InquiryDet.ToInput = InquiryDet.FromInput;

            InquiryDet.Input = InquiryDet.FormatInput().Trim();

            return tdatachanged;
        }

        void updateValueLabel()
        {
            IDataRange trange = rtbValue.InnerRange;
            this.updateValueLabel(trange);
        }
        
        void updateValueLabel(IDataRange range)
        {
             if (range == null) return;

            double from = 0;

            StringBuilder tText = new StringBuilder();

            bool currencyField = InquiryDet.FieldType.Type == BelteRel.DataObjects.Enum.FieldTypeType.Currency;
            if (currencyField)
                tText.Append(InquiryDet.Root().Settings.Currency + " ");

            if (range.Minimum == null)
                from = 0;
            else
                from = Convert.ToDouble(range.Minimum);

            if (from.Equals(range.Maximum))
            {
                tText.Append(from.ToString());
                this.lbValue.Text = tText.ToString();
            }
            else
            {
                string tfrom;
                string tTmpText;

                tfrom = InquiryDet.FormatValue(Convert.ToDouble(range.Minimum), true, false);

                string tto;

                if ((range.MaximumIsSet == false) || (Convert.ToDouble(range.Maximum) == double.MaxValue))
                {
                    tto = Root.TranslateString("unbegrenzt");
                }
                else
                {
                    tto = InquiryDet.FormatValue(Convert.ToDouble(range.Maximum),true,false);
                }
                                
                if ((range.Minimum == null || range.Minimum.Equals(0.0)) && (range.MaximumIsSet))
                {
                    tfrom = "";

                    if ((!range.Maximum.Equals(rtbValue.OuterRange.Maximum)) || (!range.Maximum.Equals(0.0)))
                        tto = Root.TranslateString("bis") + " " + tto;
                }

                if (string.IsNullOrEmpty(tfrom))
                {
                    tTmpText = tto;
                }
                else
                {
                    tTmpText = tfrom + " - " + tto;
                }

                this.lbValue.Text = tTmpText;
            }
        }

        void updateStoredValueLabel()
        {
            if (InquiryDet.IsStored == true)
            {
                string Val = InquiryDet.FormatShortInput(InquiryDet.StoredFromNumber, InquiryDet.StoredToNumber);
                this.lbInquiryDetValue.Text = Root.TranslateString("Vorgabe") + ": " + Val;
                this.lbInquiryDetValue.Visible = rtbValue.IsEditValueChanged;
            }
        }

        void updateFromTextBox(IDataRange range = null)
        {
            this.txtFromValue.TextChanged -= new EventHandler(this.txtValue_TextChanged);
            try
            {
                if (range != null)
                {
                    if (range.Minimum == null || Convert.ToDouble(range.Minimum) == 0)
                    {
                        this.txtFromValue.Text = "";
                    }
                    else
                    {
                        this.txtFromValue.Text = range.Minimum.ToString();
                    }
                }
                else
                {
                    if (InquiryDet.FromNumber == 0)
                        this.txtFromValue.Text = "";
                    else
                        this.txtFromValue.Text = InquiryDet.FromNumber.ToString();
                }
            }
            finally
            {
                this.txtFromValue.TextChanged += new EventHandler(this.txtValue_TextChanged);
            }
        }

        void updateToTextBox(IDataRange range = null)
        {
            this.txtToValue.TextChanged -= new EventHandler(this.txtValue_TextChanged);
            try
            {
                if (range != null)
                {
                    if (range.Maximum == null
                        || Convert.ToDouble(range.Maximum) == 1E+100
                        || Convert.ToDouble(range.Maximum) == double.MaxValue
                        || ((range.Input == string.Empty) && (this.txtToValue.Text.Trim() == string.Empty))
                        )
                    {
                        this.txtToValue.Text = "";
                    }
                    else
                    {
                        this.txtToValue.Text = range.Maximum.ToString();
                    }
                }
                else
                {
                    if (InquiryDet.ToNumber == 1E+100)
                        this.txtToValue.Text = "";
                    else
                        this.txtToValue.Text = InquiryDet.ToNumber.ToString();
                }
            }
            finally
            {
                this.txtToValue.TextChanged += new EventHandler(this.txtValue_TextChanged);
            }
        }

        #endregion
        void rtbValue_InnerRangeChange(object sender, FFDataRangeEventArgs e)
        {
            this.updateValueLabel(e.DataRange);
            this.updateFromTextBox(e.DataRange);
            this.updateToTextBox(e.DataRange);
        }

        void rtbValue_InnerRangeChanged(object sender, EventArgs e)
        {
            bool tdatachanged = readDataFromControls();
            this.updateFromTextBox();
            this.updateToTextBox();
            this.updateValueLabel();
            this.updateStoredValueLabel();

            if (tdatachanged)
                this.NotifyQuickSelValueChanged();
        }

        void txtValue_TextChanged(object sender, EventArgs e)
        {
            string tParseText = string.Empty;

            if (txtFromValue.Text == string.Empty && (txtToValue.Text == string.Empty || txtToValue.Text == "0"))
            {
                tParseText = "ab 0";
            }
            else
            {
                if (txtToValue.Text == string.Empty || txtToValue.Text == "0")
                {
                    tParseText = "ab " + txtFromValue.Text;
                }

                if (txtFromValue.Text == string.Empty || txtFromValue.Text == "0")
                {
                    tParseText = "bis " + txtToValue.Text;
                }

                if (String.IsNullOrEmpty(tParseText))
                {
                    tParseText = txtFromValue.Text + " - " + txtToValue.Text;
                }
            }

            FFParseData tParsedData;
            using (BelteRel.ISR.Engine.ParseEingabe tParseEinagbe = new BelteRel.ISR.Engine.ParseEingabe(Root, tParseText, (BelteRel.ISR.Common.Enums.ISRFeldartType)InquiryDet.FieldType.Type))
                tParsedData = tParseEinagbe.ParseInput();

            if ((tParsedData.FromNumber >= 0) && (tParsedData.ToNumber >= tParsedData.FromNumber))
            {
                InquiryDet.FromNumber = tParsedData.FromNumber;
                InquiryDet.ToNumber = tParsedData.ToNumber;
                InquiryDet.FromInput = InquiryDet.FormatValue(InquiryDet.FromNumber, true, false);
                InquiryDet.ToInput = InquiryDet.FormatValue(InquiryDet.ToNumber, true, false);
                InquiryDet.Input = InquiryDet.FormatInput();

                IDataRange newRange = new DataRange(InquiryDet.FromNumber, InquiryDet.ToNumber, "");
                ISubRangeList list = FFRegistry.Get<IRangeManagement>().FindSubRangeList(newRange);

                this.rtbValue.OuterRange = list;
                this.rtbValue.SetInnerRange(newRange, false);
                this.updateValueLabel();
                this.updateStoredValueLabel();
            }
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();

            InquiryDet.DataRefreshed += new EventHandler<EventArgs>(this.InquiryDet_DataRefreshed);
            InquiryDet.DataSaved += new EventHandler<BelteRel.ISR.MainModule.DataSet.Event.Args.DataNodeUpdatedStateEventArgs>(this.InquiryDet_DataSaved);

            this.lbInquiryDetValue.Visible = false;

            if (InquiryDet.FromNumber > InquiryDet.ToNumber)
                InquiryDet.ToNumber = InquiryDet.FromNumber;

            // Check if values have been initialized
            bool tEDIsNew = InquiryDet.FromNumber == 0 && InquiryDet.ToNumber == 0 && string.IsNullOrEmpty(InquiryDet.FromInput) && string.IsNullOrEmpty(InquiryDet.ToInput);

            if (tEDIsNew)
            {
                InquiryDet.ToNumber = 1E+100;
                InquiryDet.FromInput = InquiryDet.FormatValue(0, false, false);
                InquiryDet.ToInput = InquiryDet.FormatValue(0, false, false);
                InquiryDet.Input = InquiryDet.FormatInput();

                InquiryDet.StoredFromNumber = InquiryDet.FromNumber;
                InquiryDet.StoredToNumber = InquiryDet.ToNumber;
                InquiryDet.StoredFromInput = InquiryDet.FromInput;
                InquiryDet.StoredToInput = InquiryDet.ToInput;
                InquiryDet.StoredInput = InquiryDet.Input;
            }

            if ((InquiryDet.FromNumber != 0) || (InquiryDet.ToNumber != 0))
            {
                if (InquiryDet.ToNumber != 1E+100)
                {
                    rtbValue.OuterRange = FFRegistry.Get<IRangeManagement>().FindSubRangeList(InquiryDet.ToNumber);
                }
                else
                {
                    if (InquiryDet.FromNumber > 0)
                    {
                        rtbValue.OuterRange = FFRegistry.Get<IRangeManagement>().FindSubRangeList(InquiryDet.FromNumber);
                    }
                    else
                    {
                        rtbValue.OuterRange = FFRegistry.Get<IRangeManagement>().FindSubRangeList(InquiryDet.FieldType.EstateDetFromMax);
                    }
                }
            }
            else
            {
                rtbValue.OuterRange = FFRegistry.Get<IRangeManagement>().FindSubRangeList(InquiryDet.FieldType.EstateDetFromMax);
            }

            if (rtbValue.OuterRange == null)
                rtbValue.OuterRange = FFRegistry.Get<IRangeManagement>().FindSubRangeList(InquiryDet.FieldType.EstateDetFromMax);

            if (rtbValue.OuterRange == null)
            {
                Root.showMessageBox("Fehler beim auflösen des Wertebereichs",
                                    "Der eingegebene Wert der Anfrage konnte keinem Wertebereich zugeordnet werden.");
                return;
            }

            rtbValue.InnerRange = new DataRange(InquiryDet.FromNumber, InquiryDet.ToNumber, "");
        }

        void InquiryDet_DataSaved(object sender, BelteRel.ISR.MainModule.DataSet.Event.Args.DataNodeUpdatedStateEventArgs e)
        {
            if (e.UpdatedState != BelteRel.ISR.MainModule.DataSet.Enums.DataNodeUpdatedState.Deleted)
            {
                InquiryDet.DataRefreshed -= new EventHandler<EventArgs>(this.InquiryDet_DataRefreshed);
                InquiryDet.DataSaved -= new EventHandler<BelteRel.ISR.MainModule.DataSet.Event.Args.DataNodeUpdatedStateEventArgs>(this.InquiryDet_DataSaved);

                this.OnInitialized();
            }
        }

        void InquiryDet_DataRefreshed(object sender, EventArgs e)
        {
            InquiryDet.DataRefreshed -= new EventHandler<EventArgs>(this.InquiryDet_DataRefreshed);
            InquiryDet.DataSaved -= new EventHandler<BelteRel.ISR.MainModule.DataSet.Event.Args.DataNodeUpdatedStateEventArgs>(this.InquiryDet_DataSaved);

            this.OnInitialized();
        }

        private void lbInquiryDetValue_Click(object sender, EventArgs e)
        {
            if (this.txtToValue.Visible == true)
            {
                this.txtToValue.Visible = false;
                this.txtFromValue.Visible = false;
                this.lbFromCaption.Visible = false;
                this.lbToCaption.Visible = false;
                this.lbValue.Visible = true;
            }          
        }

        private void lbInquiryDetValue_MouseEnter(object sender, EventArgs e)
        {
            
        }

        private void lbInquiryDetValue_MouseLeave(object sender, EventArgs e)
        {
           
        }     

        private void txtToValue_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if ((e.Shift == false) && (e.KeyCode == Keys.Tab))
            {
                if (this.txtToValue.Visible == true)
                {
                    this.txtToValue.Visible = false;
                    this.txtFromValue.Visible = false;
                    this.lbFromCaption.Visible = false;
                    this.lbToCaption.Visible = false;
                    this.lbValue.Visible = true;
                }          
            }
        }

        private void panel1_Click(object sender, EventArgs e)
        {
            if (this.txtToValue.Visible == true)
            {
                this.txtToValue.Visible = false;
                this.txtFromValue.Visible = false;
                this.lbFromCaption.Visible = false;
                this.lbToCaption.Visible = false;
                this.lbValue.Visible = true;
            }
        }

        private void lbValue_Click(object sender, EventArgs e)
        {            
            this.lbValue.Visible = false;
            updateFromTextBox();
            updateToTextBox();

            this.txtToValue.Visible = true;
            this.txtFromValue.Visible = true;
            this.lbFromCaption.Visible = true;
            this.lbToCaption.Visible = true;
            this.txtFromValue.Focus();                      
        }

        private void QuickSelTrackRangeControl_Click(object sender, EventArgs e)
        {
            if (this.txtToValue.Visible == true)
            {
                this.txtToValue.Visible = false;
                this.txtFromValue.Visible = false;
                this.lbFromCaption.Visible = false;
                this.lbToCaption.Visible = false;
                this.lbValue.Visible = true;
            }
        }      

        private void rtbValue_Click(object sender, EventArgs e)
        {
            if (this.txtToValue.Visible == true)
            {
                this.txtToValue.Visible = false;
                this.txtFromValue.Visible = false;
                this.lbFromCaption.Visible = false;
                this.lbToCaption.Visible = false;
                this.lbValue.Visible = true;
            }
        }

        private void txtValue_Leave(object sender, EventArgs e)
        {
            
        }          
    }
}

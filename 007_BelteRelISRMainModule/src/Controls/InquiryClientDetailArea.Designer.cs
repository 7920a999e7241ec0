namespace BelteRel.ISR.MainModule.Controls
{
    partial class InquiryClientDetailArea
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
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pncTop = new DevExpress.XtraEditors.PanelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.hfcOffer = new BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl();
            this.hfcFind = new BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl();
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).BeginInit();
            this.pncTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Location = new System.Drawing.Point(80, 32);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(55, 23);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Details";
            // 
            // pncTop
            // 
            this.pncTop.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.pncTop.Appearance.Options.UseBackColor = true;
            this.pncTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncTop.Controls.Add(this.panelControl1);
            this.pncTop.Controls.Add(this.hfcOffer);
            this.pncTop.Controls.Add(this.hfcFind);
            this.pncTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncTop.Location = new System.Drawing.Point(0, 0);
            this.pncTop.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncTop.Name = "pncTop";
            this.pncTop.Size = new System.Drawing.Size(963, 43);
            this.pncTop.TabIndex = 1;
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Location = new System.Drawing.Point(723, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(240, 43);
            this.panelControl1.TabIndex = 2;
            // 
            // hfcOffer
            // 
            this.hfcOffer.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hfcOffer.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.hfcOffer.Appearance.Options.UseFont = true;
            this.hfcOffer.Location = new System.Drawing.Point(413, 0);
            this.hfcOffer.Name = "hfcOffer";
            this.hfcOffer.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.hfcOffer.Size = new System.Drawing.Size(250, 40);
            this.hfcOffer.TabIndex = 1;
            this.hfcOffer.TitleMultiple = "ausgewählt";
            this.hfcOffer.TitleSingle = "ausgewählt";
            this.hfcOffer.Value = "0";
            this.hfcOffer.Load += new System.EventHandler(this.hfcOffer_Load);
            // 
            // hfcFind
            // 
            this.hfcFind.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hfcFind.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.hfcFind.Appearance.Options.UseFont = true;
            this.hfcFind.Location = new System.Drawing.Point(161, 0);
            this.hfcFind.Name = "hfcFind";
            this.hfcFind.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.hfcFind.Size = new System.Drawing.Size(250, 40);
            this.hfcFind.TabIndex = 0;
            this.hfcFind.TitleMultiple = "Immobilien gefunden";
            this.hfcFind.TitleSingle = "Immobilie gefunden";
            this.hfcFind.Value = "0";
            // 
            // InquiryClientDetailArea
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pncTop);
            this.Controls.Add(this.labelControl1);
            this.Name = "InquiryClientDetailArea";
            this.Size = new System.Drawing.Size(963, 507);
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).EndInit();
            this.pncTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl pncTop;
        private ComponentModel.Controls.HeaderInfoTextControl hfcOffer;
        private ComponentModel.Controls.HeaderInfoTextControl hfcFind;
        private DevExpress.XtraEditors.PanelControl panelControl1;
    }
}

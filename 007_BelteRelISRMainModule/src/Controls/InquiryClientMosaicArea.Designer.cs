namespace BelteRel.ISR.MainModule.Controls
{
    partial class InquiryClientMosaicArea
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.cntScroll = new DevExpress.XtraEditors.XtraScrollableControl();
            this.pnlFlowLayout = new MyFlowLayoutPanel();
            this.pncTop = new DevExpress.XtraEditors.PanelControl();
            this.hfcOffer = new BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl();
            this.hfcFind = new BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl();
            this.pcPlaceholder = new DevExpress.XtraEditors.PanelControl();
            this.process1 = new System.Diagnostics.Process();
            this.toolTipControl = new BelteRel.ISR.MainModule.Controls.Base.ToolTipUserControl();
            this.cntScroll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).BeginInit();
            this.pncTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcPlaceholder)).BeginInit();
            this.SuspendLayout();
            // 
            // cntScroll
            // 
            this.cntScroll.Appearance.BackColor = System.Drawing.Color.White;
            this.cntScroll.Appearance.Options.UseBackColor = true;
            this.cntScroll.Controls.Add(this.pnlFlowLayout);
            this.cntScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cntScroll.Location = new System.Drawing.Point(0, 43);
            this.cntScroll.Name = "cntScroll";
            this.cntScroll.Size = new System.Drawing.Size(963, 464);
            this.cntScroll.TabIndex = 3;
            this.cntScroll.Resize += new System.EventHandler(this.cntScroll_Resize);
            // 
            // pnlFlowLayout
            // 
            this.pnlFlowLayout.BackColor = System.Drawing.Color.Transparent;
            this.pnlFlowLayout.Location = new System.Drawing.Point(42, 23);
            this.pnlFlowLayout.Name = "pnlFlowLayout";
            this.pnlFlowLayout.Size = new System.Drawing.Size(200, 100);
            this.pnlFlowLayout.TabIndex = 0;
            this.pnlFlowLayout.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.pnlFlowLayout_ControlRemoved);
            // 
            // pncTop
            // 
            this.pncTop.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.pncTop.Appearance.Options.UseBackColor = true;
            this.pncTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncTop.Controls.Add(this.hfcOffer);
            this.pncTop.Controls.Add(this.hfcFind);
            this.pncTop.Controls.Add(this.pcPlaceholder);
            this.pncTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncTop.Location = new System.Drawing.Point(0, 0);
            this.pncTop.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncTop.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncTop.Name = "pncTop";
            this.pncTop.Size = new System.Drawing.Size(963, 43);
            this.pncTop.TabIndex = 2;
            // 
            // hfcOffer
            // 
            this.hfcOffer.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hfcOffer.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.hfcOffer.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.hfcOffer.Appearance.Options.UseBackColor = true;
            this.hfcOffer.Appearance.Options.UseFont = true;
            this.hfcOffer.Location = new System.Drawing.Point(413, 0);
            this.hfcOffer.Name = "hfcOffer";
            this.hfcOffer.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.hfcOffer.Size = new System.Drawing.Size(250, 40);
            this.hfcOffer.TabIndex = 1;
            this.hfcOffer.TitleMultiple = "ausgewählt";
            this.hfcOffer.TitleSingle = "ausgewählt";
            this.hfcOffer.Value = "0";
            // 
            // hfcFind
            // 
            this.hfcFind.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hfcFind.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.hfcFind.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.hfcFind.Appearance.Options.UseBackColor = true;
            this.hfcFind.Appearance.Options.UseFont = true;
            this.hfcFind.Location = new System.Drawing.Point(161, 0);
            this.hfcFind.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.hfcFind.Name = "hfcFind";
            this.hfcFind.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.hfcFind.Size = new System.Drawing.Size(250, 40);
            this.hfcFind.TabIndex = 0;
            this.hfcFind.TitleMultiple = "Immobilien gefunden";
            this.hfcFind.TitleSingle = "Immobilie gefunden";
            this.hfcFind.Value = "0";
            // 
            // pcPlaceholder
            // 
            this.pcPlaceholder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pcPlaceholder.Appearance.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.pcPlaceholder.Appearance.Options.UseBackColor = true;
            this.pcPlaceholder.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcPlaceholder.Location = new System.Drawing.Point(723, 0);
            this.pcPlaceholder.Name = "pcPlaceholder";
            this.pcPlaceholder.Size = new System.Drawing.Size(240, 43);
            this.pcPlaceholder.TabIndex = 2;
            // 
            // process1
            // 
            this.process1.StartInfo.Domain = "";
            this.process1.StartInfo.LoadUserProfile = false;
            this.process1.StartInfo.Password = null;
            this.process1.StartInfo.StandardErrorEncoding = null;
            this.process1.StartInfo.StandardOutputEncoding = null;
            this.process1.StartInfo.UserName = "";
            this.process1.SynchronizingObject = this;
            // 
            // toolTipControl
            // 
            this.toolTipControl.ToolTipControlParent = null;
            this.toolTipControl.ToolTipType = null;
            this.toolTipControl.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipControl_GetActiveObjectInfo);
            // 
            // InquiryClientMosaicArea
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cntScroll);
            this.Controls.Add(this.pncTop);
            this.Name = "InquiryClientMosaicArea";
            this.Size = new System.Drawing.Size(963, 507);
            this.Load += new System.EventHandler(this.InquiryClientMosaicArea_Load);
            this.cntScroll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).EndInit();
            this.pncTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcPlaceholder)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl pncTop;
        private BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl hfcOffer;
        private BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl hfcFind;
        private DevExpress.XtraEditors.XtraScrollableControl cntScroll;
        private BelteRel.ISR.MainModule.Controls.Base.ToolTipUserControl toolTipControl;
        private MyFlowLayoutPanel pnlFlowLayout;
        private System.Diagnostics.Process process1;
        private DevExpress.XtraEditors.PanelControl pcPlaceholder;
    }
}

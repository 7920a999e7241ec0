namespace BelteRel.ISR.MainModule.ComponentModel.Controls {
    partial class WeightingControl {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.pncOptionalMust = new DevExpress.XtraEditors.PanelControl();
            this.lbOptionalMustCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.lbLoading = new DevExpress.XtraEditors.LabelControl();
            this.lblCaption = new DevExpress.XtraEditors.LabelControl();
            this.tbcLoading = new DevExpress.XtraEditors.TrackBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncOptionalMust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbcLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbcLoading.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.pncOptionalMust);
            this.panelControl1.Controls.Add(this.lbOptionalMustCaption);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 76);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(250, 38);
            this.panelControl1.TabIndex = 5;
            // 
            // pncOptionalMust
            // 
            this.pncOptionalMust.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncOptionalMust.Location = new System.Drawing.Point(5, 9);
            this.pncOptionalMust.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.pncOptionalMust.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncOptionalMust.Name = "pncOptionalMust";
            this.pncOptionalMust.Size = new System.Drawing.Size(60, 22);
            this.pncOptionalMust.TabIndex = 2;
            this.pncOptionalMust.Click += new System.EventHandler(this.pncOptionalMust_Click);
            // 
            // lbOptionalMustCaption
            // 
            this.lbOptionalMustCaption.Location = new System.Drawing.Point(71, 13);
            this.lbOptionalMustCaption.Name = "lbOptionalMustCaption";
            this.lbOptionalMustCaption.Size = new System.Drawing.Size(133, 13);
            this.lbOptionalMustCaption.TabIndex = 1;
            this.lbOptionalMustCaption.Text = "Diese Eigenschaft kann sein";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.lbLoading);
            this.panelControl2.Controls.Add(this.lblCaption);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.panelControl2.Size = new System.Drawing.Size(250, 27);
            this.panelControl2.TabIndex = 7;
            // 
            // lbLoading
            // 
            this.lbLoading.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbLoading.Location = new System.Drawing.Point(210, 2);
            this.lbLoading.Name = "lbLoading";
            this.lbLoading.Size = new System.Drawing.Size(33, 13);
            this.lbLoading.TabIndex = 3;
            this.lbLoading.Text = "Normal";
            // 
            // lblCaption
            // 
            this.lblCaption.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCaption.Location = new System.Drawing.Point(7, 2);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(56, 13);
            this.lblCaption.TabIndex = 2;
            this.lblCaption.Text = "Gewichtung";
            // 
            // tbcLoading
            // 
            this.tbcLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcLoading.EditValue = 3;
            this.tbcLoading.Location = new System.Drawing.Point(0, 27);
            this.tbcLoading.Name = "tbcLoading";
            this.tbcLoading.Properties.HighlightSelectedRange = false;
            this.tbcLoading.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.tbcLoading.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tbcLoading.Properties.LargeChange = 7;
            this.tbcLoading.Properties.Maximum = 7;
            this.tbcLoading.Properties.Minimum = 1;
            this.tbcLoading.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tbcLoading.Size = new System.Drawing.Size(250, 49);
            this.tbcLoading.TabIndex = 8;
            this.tbcLoading.Value = 3;
            // 
            // WeightingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbcLoading);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.Name = "WeightingControl";
            this.Size = new System.Drawing.Size(250, 114);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncOptionalMust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbcLoading.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbcLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl lbOptionalMustCaption;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl lbLoading;
        private DevExpress.XtraEditors.LabelControl lblCaption;
        private DevExpress.XtraEditors.PanelControl pncOptionalMust;
        private DevExpress.XtraEditors.TrackBarControl tbcLoading;

    }
}

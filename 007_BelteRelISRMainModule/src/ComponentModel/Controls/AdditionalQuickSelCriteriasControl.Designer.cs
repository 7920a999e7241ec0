namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    partial class AdditionalQuickSelCriteriasControl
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
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.pncTop = new DevExpress.XtraEditors.PanelControl();
            this.lbFurtherSearchCiterias = new DevExpress.XtraEditors.LabelControl();
            this.cntSrc = new DevExpress.XtraEditors.XtraScrollableControl();
            this.pnlFlowLayout = new BelteRel.ISR.MainModule.Controls.MyFlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).BeginInit();
            this.pncTop.SuspendLayout();
            this.cntSrc.SuspendLayout();
            this.SuspendLayout();
            // 
            // pncTop
            // 
            this.pncTop.Controls.Add(this.lbFurtherSearchCiterias);
            this.pncTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pncTop.Location = new System.Drawing.Point(0, 0);
            this.pncTop.Name = "pncTop";
            this.pncTop.Size = new System.Drawing.Size(717, 63);
            this.pncTop.TabIndex = 3;
            // 
            // lbFurtherSearchCiterias
            // 
            this.lbFurtherSearchCiterias.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFurtherSearchCiterias.Location = new System.Drawing.Point(26, 19);
            this.lbFurtherSearchCiterias.Name = "lbFurtherSearchCiterias";
            this.lbFurtherSearchCiterias.Size = new System.Drawing.Size(150, 21);
            this.lbFurtherSearchCiterias.TabIndex = 1;
            this.lbFurtherSearchCiterias.Text = "Weitere Suchkriterien";
            // 
            // cntSrc
            // 
            this.cntSrc.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            this.cntSrc.Appearance.Options.UseBackColor = true;
            this.cntSrc.Controls.Add(this.pnlFlowLayout);
            this.cntSrc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cntSrc.Location = new System.Drawing.Point(0, 63);
            this.cntSrc.Name = "cntSrc";
            this.cntSrc.Size = new System.Drawing.Size(717, 222);
            this.cntSrc.TabIndex = 4;
            this.cntSrc.Resize += new System.EventHandler(this.cntSrc_Resize);
            // 
            // pnlFlowLayout
            // 
            this.pnlFlowLayout.BackColor = System.Drawing.Color.Transparent;
            this.pnlFlowLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFlowLayout.Location = new System.Drawing.Point(0, 0);
            this.pnlFlowLayout.MinimumSize = new System.Drawing.Size(250, 100);
            this.pnlFlowLayout.Name = "pnlFlowLayout";
            this.pnlFlowLayout.Size = new System.Drawing.Size(717, 100);
            this.pnlFlowLayout.TabIndex = 1;
            // 
            // AdditionalQuickSelCriteriasControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cntSrc);
            this.Controls.Add(this.pncTop);
            this.Name = "AdditionalQuickSelCriteriasControl";
            this.Size = new System.Drawing.Size(717, 285);
            ((System.ComponentModel.ISupportInitialize)(this.pncTop)).EndInit();
            this.pncTop.ResumeLayout(false);
            this.pncTop.PerformLayout();
            this.cntSrc.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl pncTop;
        private DevExpress.XtraEditors.LabelControl lbFurtherSearchCiterias;
        private DevExpress.XtraEditors.XtraScrollableControl cntSrc;
        private BelteRel.ISR.MainModule.Controls.MyFlowLayoutPanel pnlFlowLayout;
    }
}

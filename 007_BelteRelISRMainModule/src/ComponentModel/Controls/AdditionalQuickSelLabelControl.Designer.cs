namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    partial class AdditionalQuickSelLabelControl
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
            this.lbInfo = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // lbInfo
            // 
            this.lbInfo.Location = new System.Drawing.Point(3, 3);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(45, 13);
            this.lbInfo.TabIndex = 0;
            this.lbInfo.Text = "[Caption]";
            this.lbInfo.Click += new System.EventHandler(this.lbInfo_Click);
            this.lbInfo.MouseEnter += new System.EventHandler(this.lbInfo_MouseEnter);
            this.lbInfo.MouseLeave += new System.EventHandler(this.lbInfo_MouseLeave);
            // 
            // AdditionalQuickSelLabelControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbInfo);
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AdditionalQuickSelLabelControl";
            this.Size = new System.Drawing.Size(177, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lbInfo;
    }
}

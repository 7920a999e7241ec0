namespace BelteRel.ISR.MainModule.ComponentModel.Controls.Base
{
    partial class PositionBaseControl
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

        private void InitializeComponent()
        {
            this.pncEdit = new DevExpress.XtraEditors.PanelControl();
            this.pncGreyBar = new DevExpress.XtraEditors.PanelControl();
            this.ddbWeightingControl = new DevExpress.XtraEditors.DropDownButton();
            this.pncRemove = new DevExpress.XtraEditors.PanelControl();
            this.lbCaption = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pncEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncGreyBar)).BeginInit();
            this.pncGreyBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pncRemove)).BeginInit();
            this.SuspendLayout();
            // 
            // pncEdit
            // 
            this.pncEdit.Appearance.BackColor = System.Drawing.Color.White;
            this.pncEdit.Appearance.Options.UseBackColor = true;
            this.pncEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncEdit.Dock = System.Windows.Forms.DockStyle.Right;
            this.pncEdit.Location = new System.Drawing.Point(196, 2);
            this.pncEdit.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncEdit.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncEdit.Name = "pncEdit";
            this.pncEdit.Size = new System.Drawing.Size(32, 25);
            this.pncEdit.TabIndex = 18;
            this.pncEdit.Click += new System.EventHandler(this.pncEdit_Click);
            // 
            // pncGreyBar
            // 
            this.pncGreyBar.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(137)))), ((int)(((byte)(142)))));
            this.pncGreyBar.Appearance.Options.UseBackColor = true;
            this.pncGreyBar.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncGreyBar.Controls.Add(this.ddbWeightingControl);
            this.pncGreyBar.Controls.Add(this.pncRemove);
            this.pncGreyBar.Controls.Add(this.lbCaption);
            this.pncGreyBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pncGreyBar.Location = new System.Drawing.Point(4, 2);
            this.pncGreyBar.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncGreyBar.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncGreyBar.Name = "pncGreyBar";
            this.pncGreyBar.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.pncGreyBar.Size = new System.Drawing.Size(192, 25);
            this.pncGreyBar.TabIndex = 21;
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
            this.ddbWeightingControl.Image = Properties.Resources.zahnrad_weiss;
            this.ddbWeightingControl.ImageIndex = 0;
            this.ddbWeightingControl.Location = new System.Drawing.Point(0, 1);
            this.ddbWeightingControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.ddbWeightingControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ddbWeightingControl.Margin = new System.Windows.Forms.Padding(5);
            this.ddbWeightingControl.Name = "ddbWeightingControl";
            this.ddbWeightingControl.Size = new System.Drawing.Size(22, 23);
            this.ddbWeightingControl.TabIndex = 16;
            // 
            // pncRemove
            // 
            this.pncRemove.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pncRemove.ContentImage = Properties.Resources.entfernen_weiss;
            this.pncRemove.Dock = System.Windows.Forms.DockStyle.Right;
            this.pncRemove.Location = new System.Drawing.Point(172, 1);
            this.pncRemove.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pncRemove.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pncRemove.Name = "pncRemove";
            this.pncRemove.Size = new System.Drawing.Size(20, 23);
            this.pncRemove.TabIndex = 20;
            this.pncRemove.Click += new System.EventHandler(this.pncRemove_Click);
            // 
            // lbCaption
            // 
            this.lbCaption.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCaption.Appearance.ForeColor = System.Drawing.Color.White;
            this.lbCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbCaption.Location = new System.Drawing.Point(24, 5);
            this.lbCaption.Name = "lbCaption";
            this.lbCaption.Size = new System.Drawing.Size(139, 13);
            this.lbCaption.TabIndex = 18;
            this.lbCaption.Text = "[Caption]";
            // 
            // PositionBaseControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pncGreyBar);
            this.Controls.Add(this.pncEdit);
            this.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.Name = "PositionBaseControl";
            this.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.Size = new System.Drawing.Size(228, 29);
            this.Load += new System.EventHandler(this.positionBaseControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pncEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pncGreyBar)).EndInit();
            this.pncGreyBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pncRemove)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.PanelControl pncEdit;
        private DevExpress.XtraEditors.PanelControl pncGreyBar;
        private DevExpress.XtraEditors.PanelControl pncRemove;
        private DevExpress.XtraEditors.LabelControl lbCaption;
        protected internal DevExpress.XtraEditors.DropDownButton ddbWeightingControl;
    }
}

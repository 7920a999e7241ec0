namespace BelteRel.Solution.Classic.DataImport.Forms
{
    partial class ExcelSheets
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcelSheets));
            this.cancel = new Infragistics.Win.Misc.UltraButton();
            this.ok = new Infragistics.Win.Misc.UltraButton();
            this.sheets = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(93, 39);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 1;
            this.cancel.Text = "Abbrechen";
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(12, 39);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 0;
            this.ok.Text = "OK";
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // sheets
            // 
            this.sheets.FormattingEnabled = true;
            this.sheets.Location = new System.Drawing.Point(12, 12);
            this.sheets.Name = "sheets";
            this.sheets.Size = new System.Drawing.Size(156, 21);
            this.sheets.TabIndex = 2;
            // 
            // ExcelSheets
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(177, 73);
            this.Controls.Add(this.sheets);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExcelSheets";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tabellen";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraButton cancel;
        private Infragistics.Win.Misc.UltraButton ok;
        private System.Windows.Forms.ComboBox sheets;
    }
}

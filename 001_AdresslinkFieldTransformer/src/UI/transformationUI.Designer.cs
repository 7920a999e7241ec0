namespace AdresslinkFieldTransformer.UI
{
    partial class transformationUI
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlp = new System.Windows.Forms.TableLayoutPanel();
            this.lStatus = new System.Windows.Forms.Label();
            this.ultraProgressBar1 = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.bStartConvert = new System.Windows.Forms.Button();
            this.gError = new System.Windows.Forms.GroupBox();
            this.ultraGrid2 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter(this.components);
            this.tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.gError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).BeginInit();
            this.SuspendLayout();
            // 
            // tlp
            // 
            this.tlp.ColumnCount = 1;
            this.tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp.Controls.Add(this.lStatus, 0, 0);
            this.tlp.Controls.Add(this.ultraProgressBar1, 0, 1);
            this.tlp.Controls.Add(this.ultraGrid1, 0, 2);
            this.tlp.Controls.Add(this.bStartConvert, 0, 3);
            this.tlp.Controls.Add(this.gError, 0, 4);
            this.tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp.Location = new System.Drawing.Point(0, 0);
            this.tlp.Name = "tlp";
            this.tlp.RowCount = 5;
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp.Size = new System.Drawing.Size(584, 441);
            this.tlp.TabIndex = 0;
            // 
            // lStatus
            // 
            this.lStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lStatus.Name = "lStatus";
            this.lStatus.TabIndex = 0;
            this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ultraProgressBar1
            // 
            this.ultraProgressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraProgressBar1.Name = "ultraProgressBar1";
            this.ultraProgressBar1.TabIndex = 1;
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.TabIndex = 2;
            // 
            // bStartConvert
            // 
            this.bStartConvert.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.bStartConvert.Enabled = false;
            this.bStartConvert.Name = "bStartConvert";
            this.bStartConvert.Size = new System.Drawing.Size(160, 23);
            this.bStartConvert.TabIndex = 3;
            this.bStartConvert.Text = "Umwandlung starten";
            // 
            // gError
            // 
            this.gError.Controls.Add(this.ultraGrid2);
            this.gError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gError.Name = "gError";
            this.gError.TabIndex = 4;
            this.gError.TabStop = false;
            this.gError.Text = "Nicht umgewandelte Einträge";
            // 
            // ultraGrid2
            // 
            this.ultraGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid2.Name = "ultraGrid2";
            this.ultraGrid2.TabIndex = 0;
            // 
            // transformationUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 441);
            this.Controls.Add(this.tlp);
            this.Name = "transformationUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Umwandlung Ansprechpartner Feld";
            this.tlp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.gError.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TableLayoutPanel tlp;
        public System.Windows.Forms.Label lStatus;
        public Infragistics.Win.UltraWinProgressBar.UltraProgressBar ultraProgressBar1;
        public Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        public System.Windows.Forms.Button bStartConvert;
        public System.Windows.Forms.GroupBox gError;
        public Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid2;
        public Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;
    }
}

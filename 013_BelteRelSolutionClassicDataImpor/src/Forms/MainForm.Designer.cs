namespace BelteRel.Solution.Classic.DataImport.Forms
{
    partial class MainForm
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
            this.toolAndVersion = new Infragistics.Win.Misc.UltraLabel();
            this.excelFile = new Infragistics.Win.Misc.UltraLabel();
            this.excelSheet = new Infragistics.Win.Misc.UltraLabel();
            this.mappingSet = new Infragistics.Win.Misc.UltraLabel();
            this.identCol = new Infragistics.Win.Misc.UltraLabel();
            this.table = new Infragistics.Win.Misc.UltraLabel();
            this.fieldMapping = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.titleMapping = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.infoText = new Infragistics.Win.Misc.UltraLabel();
            this.pBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.loadKonfig = new Infragistics.Win.Misc.UltraButton();
            this.config = new Infragistics.Win.Misc.UltraButton();
            this.start = new Infragistics.Win.Misc.UltraButton();
            this.exit = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.fieldMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.titleMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // toolAndVersion
            // 
            this.toolAndVersion.Location = new System.Drawing.Point(12, 9);
            this.toolAndVersion.Name = "toolAndVersion";
            this.toolAndVersion.Size = new System.Drawing.Size(520, 30);
            this.toolAndVersion.TabIndex = 0;
            // 
            // excelFile
            // 
            this.excelFile.Location = new System.Drawing.Point(12, 45);
            this.excelFile.Name = "excelFile";
            this.excelFile.Size = new System.Drawing.Size(520, 18);
            this.excelFile.TabIndex = 1;
            this.excelFile.Text = "Exceldatei:";
            // 
            // excelSheet
            // 
            this.excelSheet.Location = new System.Drawing.Point(12, 63);
            this.excelSheet.Name = "excelSheet";
            this.excelSheet.Size = new System.Drawing.Size(520, 18);
            this.excelSheet.TabIndex = 2;
            this.excelSheet.Text = "Exceltabelle:";
            // 
            // mappingSet
            // 
            this.mappingSet.Location = new System.Drawing.Point(12, 81);
            this.mappingSet.Name = "mappingSet";
            this.mappingSet.Size = new System.Drawing.Size(520, 18);
            this.mappingSet.TabIndex = 3;
            this.mappingSet.Text = "Mapping:";
            // 
            // identCol
            // 
            this.identCol.Location = new System.Drawing.Point(12, 99);
            this.identCol.Name = "identCol";
            this.identCol.Size = new System.Drawing.Size(520, 18);
            this.identCol.TabIndex = 4;
            this.identCol.Text = "FF ID Feld:";
            // 
            // table
            // 
            this.table.Location = new System.Drawing.Point(12, 117);
            this.table.Name = "table";
            this.table.Size = new System.Drawing.Size(520, 18);
            this.table.TabIndex = 5;
            this.table.Text = "Tabelle:";
            // 
            // fieldMapping
            // 
            this.fieldMapping.Location = new System.Drawing.Point(12, 141);
            this.fieldMapping.Name = "fieldMapping";
            this.fieldMapping.Size = new System.Drawing.Size(400, 220);
            this.fieldMapping.TabIndex = 6;
            // 
            // titleMapping
            // 
            this.titleMapping.Location = new System.Drawing.Point(418, 141);
            this.titleMapping.Name = "titleMapping";
            this.titleMapping.Size = new System.Drawing.Size(140, 220);
            this.titleMapping.TabIndex = 7;
            // 
            // infoText
            // 
            this.infoText.Location = new System.Drawing.Point(12, 367);
            this.infoText.Name = "infoText";
            this.infoText.Size = new System.Drawing.Size(546, 18);
            this.infoText.TabIndex = 8;
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(12, 388);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(546, 20);
            this.pBar.TabIndex = 9;
            // 
            // loadKonfig
            // 
            this.loadKonfig.Location = new System.Drawing.Point(12, 414);
            this.loadKonfig.Name = "loadKonfig";
            this.loadKonfig.Size = new System.Drawing.Size(130, 23);
            this.loadKonfig.TabIndex = 10;
            this.loadKonfig.Text = "Konfiguration laden";
            // 
            // config
            // 
            this.config.Location = new System.Drawing.Point(148, 414);
            this.config.Name = "config";
            this.config.Size = new System.Drawing.Size(130, 23);
            this.config.TabIndex = 11;
            this.config.Text = "Konfiguration";
            // 
            // start
            // 
            this.start.Location = new System.Drawing.Point(347, 414);
            this.start.Name = "start";
            this.start.Size = new System.Drawing.Size(100, 23);
            this.start.TabIndex = 12;
            this.start.Text = "Start";
            // 
            // exit
            // 
            this.exit.Location = new System.Drawing.Point(458, 414);
            this.exit.Name = "exit";
            this.exit.Size = new System.Drawing.Size(100, 23);
            this.exit.TabIndex = 13;
            this.exit.Text = "Beenden";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 449);
            this.Controls.Add(this.toolAndVersion);
            this.Controls.Add(this.excelFile);
            this.Controls.Add(this.excelSheet);
            this.Controls.Add(this.mappingSet);
            this.Controls.Add(this.identCol);
            this.Controls.Add(this.table);
            this.Controls.Add(this.fieldMapping);
            this.Controls.Add(this.titleMapping);
            this.Controls.Add(this.infoText);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.loadKonfig);
            this.Controls.Add(this.config);
            this.Controls.Add(this.start);
            this.Controls.Add(this.exit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BelteRel-Datenimport";
            ((System.ComponentModel.ISupportInitialize)(this.fieldMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.titleMapping)).EndInit();
            this.ResumeLayout(false);
        }

        public Infragistics.Win.Misc.UltraLabel toolAndVersion;
        public Infragistics.Win.Misc.UltraLabel excelFile;
        public Infragistics.Win.Misc.UltraLabel excelSheet;
        public Infragistics.Win.Misc.UltraLabel mappingSet;
        public Infragistics.Win.Misc.UltraLabel identCol;
        public Infragistics.Win.Misc.UltraLabel table;
        public Infragistics.Win.UltraWinGrid.UltraGrid fieldMapping;
        public Infragistics.Win.UltraWinGrid.UltraGrid titleMapping;
        public Infragistics.Win.Misc.UltraLabel infoText;
        public Infragistics.Win.UltraWinProgressBar.UltraProgressBar pBar;
        public Infragistics.Win.Misc.UltraButton loadKonfig;
        public Infragistics.Win.Misc.UltraButton config;
        public Infragistics.Win.Misc.UltraButton start;
        public Infragistics.Win.Misc.UltraButton exit;
    }
}

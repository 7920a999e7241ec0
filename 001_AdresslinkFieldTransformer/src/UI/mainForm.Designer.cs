namespace AdresslinkFieldTransformer.UI
{
    partial class mainForm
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
            this.bCM = new System.Windows.Forms.Button();
            this.txtCM = new System.Windows.Forms.TextBox();
            this.bFeldgefunden = new System.Windows.Forms.Button();
            this.txtFeldgefunden = new System.Windows.Forms.TextBox();
            this.bFeldStatus = new System.Windows.Forms.Button();
            this.txtFeldStatus = new System.Windows.Forms.TextBox();
            this.bFeldTyp = new System.Windows.Forms.Button();
            this.txtFeldTyp = new System.Windows.Forms.TextBox();
            this.lHinweis = new System.Windows.Forms.Label();
            this.bTest = new System.Windows.Forms.Button();
            this.bConvert = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // bCM
            // 
            this.bCM.Location = new System.Drawing.Point(12, 12);
            this.bCM.Name = "bCM";
            this.bCM.Size = new System.Drawing.Size(160, 23);
            this.bCM.TabIndex = 0;
            this.bCM.Text = "CustomMapping";
            this.bCM.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // txtCM
            // 
            this.txtCM.Location = new System.Drawing.Point(180, 13);
            this.txtCM.Name = "txtCM";
            this.txtCM.ReadOnly = true;
            this.txtCM.Size = new System.Drawing.Size(268, 20);
            this.txtCM.TabIndex = 1;
            // 
            // bFeldgefunden
            // 
            this.bFeldgefunden.Location = new System.Drawing.Point(12, 41);
            this.bFeldgefunden.Name = "bFeldgefunden";
            this.bFeldgefunden.Size = new System.Drawing.Size(160, 23);
            this.bFeldgefunden.TabIndex = 2;
            this.bFeldgefunden.Text = "Feld gefunden";
            this.bFeldgefunden.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // txtFeldgefunden
            // 
            this.txtFeldgefunden.Location = new System.Drawing.Point(180, 42);
            this.txtFeldgefunden.Name = "txtFeldgefunden";
            this.txtFeldgefunden.ReadOnly = true;
            this.txtFeldgefunden.Size = new System.Drawing.Size(268, 20);
            this.txtFeldgefunden.TabIndex = 3;
            // 
            // bFeldStatus
            // 
            this.bFeldStatus.Location = new System.Drawing.Point(12, 70);
            this.bFeldStatus.Name = "bFeldStatus";
            this.bFeldStatus.Size = new System.Drawing.Size(160, 23);
            this.bFeldStatus.TabIndex = 4;
            this.bFeldStatus.Text = "Feldstatus";
            this.bFeldStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // txtFeldStatus
            // 
            this.txtFeldStatus.Location = new System.Drawing.Point(180, 71);
            this.txtFeldStatus.Name = "txtFeldStatus";
            this.txtFeldStatus.ReadOnly = true;
            this.txtFeldStatus.Size = new System.Drawing.Size(268, 20);
            this.txtFeldStatus.TabIndex = 5;
            // 
            // bFeldTyp
            // 
            this.bFeldTyp.Location = new System.Drawing.Point(12, 99);
            this.bFeldTyp.Name = "bFeldTyp";
            this.bFeldTyp.Size = new System.Drawing.Size(160, 23);
            this.bFeldTyp.TabIndex = 6;
            this.bFeldTyp.Text = "Feldtyp";
            this.bFeldTyp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            // 
            // txtFeldTyp
            // 
            this.txtFeldTyp.Location = new System.Drawing.Point(180, 100);
            this.txtFeldTyp.Name = "txtFeldTyp";
            this.txtFeldTyp.ReadOnly = true;
            this.txtFeldTyp.Size = new System.Drawing.Size(268, 20);
            this.txtFeldTyp.TabIndex = 7;
            // 
            // lHinweis
            // 
            this.lHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lHinweis.Location = new System.Drawing.Point(12, 131);
            this.lHinweis.Name = "lHinweis";
            this.lHinweis.Size = new System.Drawing.Size(436, 145);
            this.lHinweis.TabIndex = 8;
            // 
            // bTest
            // 
            this.bTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bTest.Location = new System.Drawing.Point(12, 285);
            this.bTest.Name = "bTest";
            this.bTest.Size = new System.Drawing.Size(160, 23);
            this.bTest.TabIndex = 9;
            this.bTest.Text = "Erneut testen";
            // 
            // bConvert
            // 
            this.bConvert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bConvert.Location = new System.Drawing.Point(180, 285);
            this.bConvert.Name = "bConvert";
            this.bConvert.Size = new System.Drawing.Size(268, 23);
            this.bConvert.TabIndex = 10;
            this.bConvert.Text = "Feld in Adresslink umwandeln";
            this.bConvert.Visible = false;
            // 
            // imageList1
            // 
            // Blank 16x16 placeholders: the original images are not in the repository.
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.Images.Add("check", new System.Drawing.Bitmap(16, 16));
            this.imageList1.Images.Add("error", new System.Drawing.Bitmap(16, 16));
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 320);
            this.Controls.Add(this.bCM);
            this.Controls.Add(this.txtCM);
            this.Controls.Add(this.bFeldgefunden);
            this.Controls.Add(this.txtFeldgefunden);
            this.Controls.Add(this.bFeldStatus);
            this.Controls.Add(this.txtFeldStatus);
            this.Controls.Add(this.bFeldTyp);
            this.Controls.Add(this.txtFeldTyp);
            this.Controls.Add(this.lHinweis);
            this.Controls.Add(this.bTest);
            this.Controls.Add(this.bConvert);
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AdresslinkFieldTransformer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button bCM;
        public System.Windows.Forms.TextBox txtCM;
        public System.Windows.Forms.Button bFeldgefunden;
        public System.Windows.Forms.TextBox txtFeldgefunden;
        public System.Windows.Forms.Button bFeldStatus;
        public System.Windows.Forms.TextBox txtFeldStatus;
        public System.Windows.Forms.Button bFeldTyp;
        public System.Windows.Forms.TextBox txtFeldTyp;
        public System.Windows.Forms.Label lHinweis;
        public System.Windows.Forms.Button bTest;
        public System.Windows.Forms.Button bConvert;
        public System.Windows.Forms.ImageList imageList1;
    }
}

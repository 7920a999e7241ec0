namespace BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight
{
    partial class LightVariant2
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
            this.lRed = new System.Windows.Forms.Label();
            this.lYellow = new System.Windows.Forms.Label();
            this.lGreen = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lightVariant11 = new BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight.LightVariant1();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lRed
            // 
            this.lRed.AutoSize = true;
            this.lRed.BackColor = System.Drawing.Color.Red;
            this.lRed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lRed.Location = new System.Drawing.Point(3, 3);
            this.lRed.Margin = new System.Windows.Forms.Padding(0);
            this.lRed.Name = "lRed";
            this.lRed.Size = new System.Drawing.Size(44, 29);
            this.lRed.TabIndex = 0;
            // 
            // lYellow
            // 
            this.lYellow.AutoSize = true;
            this.lYellow.BackColor = System.Drawing.Color.Yellow;
            this.lYellow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lYellow.Location = new System.Drawing.Point(3, 35);
            this.lYellow.Margin = new System.Windows.Forms.Padding(0);
            this.lYellow.Name = "lYellow";
            this.lYellow.Size = new System.Drawing.Size(44, 29);
            this.lYellow.TabIndex = 1;
            // 
            // lGreen
            // 
            this.lGreen.AutoSize = true;
            this.lGreen.BackColor = System.Drawing.Color.Green;
            this.lGreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lGreen.Location = new System.Drawing.Point(3, 67);
            this.lGreen.Margin = new System.Windows.Forms.Padding(0);
            this.lGreen.Name = "lGreen";
            this.lGreen.Size = new System.Drawing.Size(44, 32);
            this.lGreen.TabIndex = 2;
            this.lGreen.Text = "tetet";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblInfo, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lightVariant11, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(56, 158);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.Location = new System.Drawing.Point(3, 108);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(50, 50);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "label1";
            // 
            // lightVariant11
            // 
            this.lightVariant11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lightVariant11.LightStatus = BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight.LightBase.LStatus.Red;
            this.lightVariant11.Location = new System.Drawing.Point(3, 3);
            this.lightVariant11.Name = "lightVariant11";
            this.lightVariant11.Size = new System.Drawing.Size(50, 102);
            this.lightVariant11.TabIndex = 2;
            // 
            // LightVariant2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LightVariant2";
            this.Size = new System.Drawing.Size(56, 158);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lRed;
        private System.Windows.Forms.Label lYellow;
        private System.Windows.Forms.Label lGreen;
        private System.Windows.Forms.Label lblInfo;
        private LightVariant1 lightVariant11;
    }
}

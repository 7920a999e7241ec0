namespace BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight
{
    partial class LightVariant1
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
            this.tlpLight = new System.Windows.Forms.TableLayoutPanel();
            this.lRed = new System.Windows.Forms.Label();
            this.lYellow = new System.Windows.Forms.Label();
            this.lGreen = new System.Windows.Forms.Label();
            this.tlpLight.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpLight
            // 
            this.tlpLight.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tlpLight.ColumnCount = 1;
            this.tlpLight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLight.Controls.Add(this.lRed, 0, 0);
            this.tlpLight.Controls.Add(this.lYellow, 0, 1);
            this.tlpLight.Controls.Add(this.lGreen, 0, 2);
            this.tlpLight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLight.Location = new System.Drawing.Point(0, 0);
            this.tlpLight.Name = "tlpLight";
            this.tlpLight.RowCount = 3;
            this.tlpLight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpLight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpLight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpLight.Size = new System.Drawing.Size(56, 83);
            this.tlpLight.TabIndex = 0;
            // 
            // lRed
            // 
            this.lRed.AutoSize = true;
            this.lRed.BackColor = System.Drawing.Color.Red;
            this.lRed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lRed.Location = new System.Drawing.Point(3, 3);
            this.lRed.Margin = new System.Windows.Forms.Padding(0);
            this.lRed.Name = "lRed";
            this.lRed.Size = new System.Drawing.Size(50, 23);
            this.lRed.TabIndex = 0;
            // 
            // lYellow
            // 
            this.lYellow.AutoSize = true;
            this.lYellow.BackColor = System.Drawing.Color.Yellow;
            this.lYellow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lYellow.Location = new System.Drawing.Point(3, 29);
            this.lYellow.Margin = new System.Windows.Forms.Padding(0);
            this.lYellow.Name = "lYellow";
            this.lYellow.Size = new System.Drawing.Size(50, 23);
            this.lYellow.TabIndex = 1;
            // 
            // lGreen
            // 
            this.lGreen.AutoSize = true;
            this.lGreen.BackColor = System.Drawing.Color.Green;
            this.lGreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lGreen.Location = new System.Drawing.Point(3, 55);
            this.lGreen.Margin = new System.Windows.Forms.Padding(0);
            this.lGreen.Name = "lGreen";
            this.lGreen.Size = new System.Drawing.Size(50, 25);
            this.lGreen.TabIndex = 2;
            // 
            // LightVariant1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpLight);
            this.Name = "LightVariant1";
            this.Size = new System.Drawing.Size(56, 83);
            this.tlpLight.ResumeLayout(false);
            this.tlpLight.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TableLayoutPanel tlpLight;
        private System.Windows.Forms.Label lRed;
        private System.Windows.Forms.Label lYellow;
        private System.Windows.Forms.Label lGreen;





    }
}

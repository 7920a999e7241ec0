/*
 * Draws a horizontal three-cell traffic light from red, yellow and green labels in a table layout,
 * and switches it by showing at most one of them. setLights sets label visibility for the
 * requested status and records that status in the inherited LightStatus. The designer code fixes
 * the cell order and sizes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight
{
    public class LightVariant3 : LightBase
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lYellow;
        private System.Windows.Forms.Label lGreen;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lRed;

        public LightVariant3()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each known status shows only its own label, and Out hides all three. Any other value
        /// returns without touching the labels or LightStatus.
        /// </summary>
        public void setLights(BelteRel.Solution.Classic.UserInterface.Controls.TrafficLight.LightBase.LStatus status)
        {
            switch (status)
            {
                case TrafficLight.LightBase.LStatus.Red:
                    this.lRed.Visible = true;
                    this.lYellow.Visible = false;
                    this.lGreen.Visible = false;
                    this.LightStatus = TrafficLight.LightBase.LStatus.Red;
                    break;
                case TrafficLight.LightBase.LStatus.Yellow:
                    this.lRed.Visible = false;
                    this.lYellow.Visible = true;
                    this.lGreen.Visible = false;
                    this.LightStatus = TrafficLight.LightBase.LStatus.Yellow;
                    break;
                case TrafficLight.LightBase.LStatus.Green:
                    this.lRed.Visible = false;
                    this.lYellow.Visible = false;
                    this.lGreen.Visible = true;
                    this.LightStatus = TrafficLight.LightBase.LStatus.Green;
                    break;
                case TrafficLight.LightBase.LStatus.Out:
                    this.lRed.Visible = false;
                    this.lYellow.Visible = false;
                    this.lGreen.Visible = false;
                    this.LightStatus = TrafficLight.LightBase.LStatus.Out;
                    break;
                default: return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Three columns of 33.33 percent each hold red, yellow and green at columns 0, 1 and 2.
        /// Each label fills its cell with no margin.
        /// </summary>
        private void InitializeComponent()
        {
            this.lYellow = new System.Windows.Forms.Label();
            this.lGreen = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lRed = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lYellow
            // 
            this.lYellow.AutoSize = true;
            this.lYellow.BackColor = System.Drawing.Color.Yellow;
            this.lYellow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lYellow.Location = new System.Drawing.Point(35, 3);
            this.lYellow.Margin = new System.Windows.Forms.Padding(0);
            this.lYellow.Name = "lYellow";
            this.lYellow.Size = new System.Drawing.Size(29, 25);
            this.lYellow.TabIndex = 1;
            // 
            // lGreen
            // 
            this.lGreen.AutoSize = true;
            this.lGreen.BackColor = System.Drawing.Color.Green;
            this.lGreen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lGreen.Location = new System.Drawing.Point(67, 3);
            this.lGreen.Margin = new System.Windows.Forms.Padding(0);
            this.lGreen.Name = "lGreen";
            this.lGreen.Size = new System.Drawing.Size(30, 25);
            this.lGreen.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.OutsetDouble;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.lYellow, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lGreen, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lRed, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(100, 31);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // lRed
            // 
            this.lRed.AutoSize = true;
            this.lRed.BackColor = System.Drawing.Color.Red;
            this.lRed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lRed.Location = new System.Drawing.Point(3, 3);
            this.lRed.Margin = new System.Windows.Forms.Padding(0);
            this.lRed.Name = "lRed";
            this.lRed.Size = new System.Drawing.Size(29, 25);
            this.lRed.TabIndex = 3;
            // 
            // LightVariant3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LightVariant3";
            this.Size = new System.Drawing.Size(100, 31);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

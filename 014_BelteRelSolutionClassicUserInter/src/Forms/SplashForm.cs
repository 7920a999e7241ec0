/*
 * Borderless, topmost start screen with four centred text lines stacked above a strip for a
 * picture; the second constructor fills the lines in order.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    /// <summary>
    /// Start screen of Splash: four lines of text; pictureBox1 is the place of the waiting animation
    /// (a blank placeholder).
    /// </summary>
    public class SplashForm : Form
    {
        public PictureBox pictureBox1;
        public Label label1, label2, label3, label4;

        public SplashForm()
        {
            pictureBox1 = new PictureBox { Dock = DockStyle.Bottom, Height = 32, Name = "pictureBox1" };
            Controls.Add(pictureBox1);
            // The labels are added bottom line first, because top docking is applied starting from
            // the last control added; label1, added last, therefore ends up at the top.
            foreach (string name in new[] { "label4", "label3", "label2", "label1" })
                Controls.Add(new Label { Dock = DockStyle.Top, Height = 40, Name = name, TextAlign = ContentAlignment.MiddleCenter });
            // The labels are fetched back from Controls by Name, so these names must stay in step
            // with the strings in the loop above.
            label1 = (Label)Controls["label1"];
            label2 = (Label)Controls["label2"];
            label3 = (Label)Controls["label3"];
            label4 = (Label)Controls["label4"];
            label1.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            ClientSize = new Size(400, 200);
            FormBorderStyle = FormBorderStyle.None;
            BackColor = Color.White;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
        }

        public SplashForm(string caption1, string caption2, string caption3, string caption4) : this()
        {
            label1.Text = caption1;
            label2.Text = caption2;
            label3.Text = caption3;
            label4.Text = caption4;
        }
    }
}

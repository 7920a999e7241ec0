/*
 * Progress window built from top-docked parts. From top to bottom they are an image, a title and
 * bar for the first task, a title and bar for the second, and a button row with Abbrechen. Callers
 * set the texts and bar values through the setter methods. UserAbort is only set by the button;
 * this class never reads or resets it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    /// <summary>
    /// Window of Progress: an image, two titles each with a bar (0 to 100), and Abbrechen, which
    /// sets UserAbort. The parts stack from the top, so hidden parts leave no gap.
    /// </summary>
    public class ProgressForm : Form
    {
        public PictureBox PictureBox;
        public Label LabelTitle1, LabelTitle2;
        public Panel PanelProgress1, PanelProgress2;
        public ProgressBar ProgressBar1, ProgressBar2;

        public bool UserAbort { get; set; }

        public ProgressForm()
        {
            Button abort = new Button { Text = "Abbrechen", Dock = DockStyle.Right, Width = 90 };
            abort.Click += (s, e) => UserAbort = true;
            Panel buttons = new Panel { Dock = DockStyle.Top, Height = 30, Padding = new Padding(3) };
            buttons.Controls.Add(abort);
            ProgressBar1 = new ProgressBar { Dock = DockStyle.Fill, Name = "ProgressBar1" };
            ProgressBar2 = new ProgressBar { Dock = DockStyle.Fill, Name = "ProgressBar2" };
            PanelProgress1 = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(6, 3, 6, 3), Name = "PanelProgress1" };
            PanelProgress2 = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(6, 3, 6, 3), Name = "PanelProgress2" };
            PanelProgress1.Controls.Add(ProgressBar1);
            PanelProgress2.Controls.Add(ProgressBar2);
            LabelTitle1 = new Label { Dock = DockStyle.Top, Height = 24, Padding = new Padding(6, 6, 6, 0), Name = "LabelTitle1" };
            LabelTitle2 = new Label { Dock = DockStyle.Top, Height = 24, Padding = new Padding(6, 6, 6, 0), Name = "LabelTitle2" };
            PictureBox = new PictureBox { Dock = DockStyle.Top, Height = 60, SizeMode = PictureBoxSizeMode.Zoom, Name = "PictureBox" };
            // Top-docked controls are placed starting from the last one in the collection, so
            // listing them bottom-up puts PictureBox at the top and the button row under the
            // second bar.
            Controls.AddRange(new Control[] { buttons, PanelProgress2, LabelTitle2, PanelProgress1, LabelTitle1, PictureBox });
            ClientSize = new Size(400, 214);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Without a control box the window has no close button, so Abbrechen is the only way
            // the user can signal a stop.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void SetCaption(string text) { Text = text; }
        public void SetTitle1(string text) { LabelTitle1.Text = text; }
        public void SetTitle2(string text) { LabelTitle2.Text = text; }
        /// <summary>
        /// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum to Maximum, which
        /// keep their defaults of 0 and 100, so values passed here must lie in that range.
        /// </summary>
        public void SetProgress1Value(int value) { ProgressBar1.Value = value; }
        public void SetProgress2Value(int value) { ProgressBar2.Value = value; }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    /// <summary>
    /// Window of Debug.Print: the printed lines, newest first.
    /// </summary>
    public class DebugForm : Form
    {
        public TextBox txtText;

        /// <summary>
        /// Set when the user has closed the window.
        /// </summary>
        public bool IsClosed { get; private set; }

        public DebugForm()
        {
            txtText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Name = "txtText" };
            Controls.Add(txtText);
            FormClosed += (s, e) => IsClosed = true;
            Text = "Debug";
            ClientSize = new Size(600, 300);
        }
    }
}

/*
 * Fixed-size modal question dialog: a label for the question, a text box for the answer, and OK
 * and Abbrechen buttons whose DialogResult closes the form with that result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    /// <summary>
    /// Dialog of InputBox.Show: the question, a text box for the answer, OK and Abbrechen.
    /// </summary>
    public class InputBoxForm : Form
    {
        public Label txtAsk;
        public TextBox txtReturn;

        public InputBoxForm()
        {
            txtAsk = new Label { Location = new Point(12, 9), Size = new Size(360, 40), Name = "txtAsk" };
            txtReturn = new TextBox { Location = new Point(12, 55), Size = new Size(360, 20), Name = "txtReturn" };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 85) };
            Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(297, 85) };
            Controls.AddRange(new Control[] { txtAsk, txtReturn, ok, cancel });
            // Enter presses OK and Escape presses Abbrechen, so the dialog can be answered or
            // cancelled from the keyboard alone.
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(384, 118);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With the fixed border, having no maximize, minimize or taskbar entry keeps the
            // dialog at its set size.
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}

/*
 * Modal dialog for proxy credentials with translated texts: a user name box and a masked password
 * box, read back through the Username and Password properties after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BelteRel.Proxy.Shared
{
    /// <summary>
    /// Asks the user for the proxy's user name and password.
    /// </summary>
    public class ProxyAuthUi : Form
    {
        private readonly TextBox _username = new TextBox { Location = new Point(120, 44), Width = 200 };
        /// <summary>
        /// UseSystemPasswordChar shows the system mask character instead of the typed text; Text
        /// still returns what was typed.
        /// </summary>
        private readonly TextBox _password = new TextBox { Location = new Point(120, 74), Width = 200, UseSystemPasswordChar = true };

        public ProxyAuthUi()
        {
            var ok = new Button { Text = Translations.ProxyOK, DialogResult = DialogResult.OK, Location = new Point(164, 110) };
            var cancel = new Button { Text = Translations.ProxyCancel, DialogResult = DialogResult.Cancel, Location = new Point(245, 110) };

            Text = Translations.ProxyAuthUiTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(340, 146);
            // Enter confirms with OK and Escape cancels, and each button's DialogResult closes the
            // dialog with that result.
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[]
            {
                new Label { Text = Translations.ProxyAuthentication, Location = new Point(12, 12), AutoSize = true },
                new Label { Text = Translations.ProxyUsername, Location = new Point(12, 47), AutoSize = true },
                _username,
                new Label { Text = Translations.ProxyPassword, Location = new Point(12, 77), AutoSize = true },
                _password,
                ok,
                cancel
            });
        }

        /// <summary>
        /// Read-only; it returns the box's current text, which is an empty string if nothing was
        /// typed.
        /// </summary>
        public string Username
        {
            get { return _username.Text; }
        }

        public string Password
        {
            get { return _password.Text; }
        }
    }
}

/*
 * Keeps at most one SplashForm open through static state. Startup code can show it with up to four
 * caption lines, change single lines, and close it. Every show or message call ends with Update,
 * so the form paints at once even while the caller keeps the UI thread busy.
 */
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms {
    /// <summary>
    /// Mit den Unterfunktionen SplashShow() zum Setzen des Logos und SplashFree()
    /// zum Entfernen
    /// </summary>
    public static class Splash {

        /// <summary>
        /// Null whenever no splash is open; each method checks it before touching the form.
        /// </summary>
        private static SplashForm _oSplash = null;
        private static bool _showAnimWaiting;
        public static bool ShowAnimWaiting {
            set {
                // Applied at once when a splash is shown. The stored value is applied again by the
                // next SplashShow.
                _showAnimWaiting = value;
                if (_oSplash != null) {
                    _oSplash.pictureBox1.Visible = value;
                }
            }
            get { return _showAnimWaiting; }
        }

        //Diese Methode zeigt den Startbildschirm an!
        public static void SplashShow() {
            SplashShow("", "", "", "");
        }

        public static void SplashShow(string caption1)
        {
            SplashShow(caption1, "", "", "");
        }

        public static void SplashShow(string caption1, string caption2) {
            SplashShow(caption1, caption2, "", "");
        }

        public static void SplashShow(string caption1, string caption2, string caption3)
        {
            SplashShow(caption1, caption2, caption3, "");
        }

        /// <summary>
        /// An open splash is closed first, so each call produces a fresh form with the stored
        /// animation flag applied.
        /// </summary>
        public static void SplashShow(string caption1, string caption2, string caption3, string caption4) {
            if (_oSplash != null) {
                SplashFree();
            }

            _oSplash = new SplashForm(caption1, caption2, caption3, caption4);
            _oSplash.pictureBox1.Visible = _showAnimWaiting;
            _oSplash.Show();
            _oSplash.Update();
        }

        /// <summary>
        /// Does nothing when no splash is open. Otherwise it hides and closes the form and clears
        /// the reference, so the next call builds a new one.
        /// </summary>
        public static void SplashFree() {
            if (_oSplash != null) {
                _oSplash.Hide();
                _oSplash.Close();
                _oSplash = null;
            }
        }

        /// <summary>
        /// Creates a blank splash if none is open, without applying ShowAnimWaiting. Positions 1 to
        /// 4 pick a label; any other number changes no text but still repaints.
        /// </summary>
        public static void SplashShowMsg(int intPos, string strText) {
            if (_oSplash == null) {
                _oSplash = new SplashForm();
                _oSplash.Show();
                _oSplash.Update();
            }
            switch (intPos) {
                case 1:
                    _oSplash.label1.Text = strText;
                    break;
                case 2:
                    _oSplash.label2.Text = strText;
                    break;
                case 3:
                    _oSplash.label3.Text = strText;
                    break;
                case 4:
                    _oSplash.label4.Text = strText;
                    break;
            }
            _oSplash.Update();
        }
    }
}

/*
 * Drives a ProgressForm that shows up to two titles, two progress bars and an image while work
 * runs. Init or Reset set the visibility flags and values, and Show applies the flags and shrinks
 * the form to its visible parts; the flags have no effect until the next Show. Each setter skips
 * unchanged values, marshals to the form's thread with Invoke when needed, and ends in DoEvents so
 * the form repaints. On the Invoke path, while the worker thread runs, a user abort hides the
 * form, aborts that thread and throws ProgressUserAbortException to unwind the caller.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    /// <summary>
    /// Thrown by ThreadCheckUserAbort so that the caller's work stops when the user cancels.
    /// </summary>
    class ProgressUserAbortException : Exception
    {
        public ProgressUserAbortException() : base("Abbruch durch den Benutzer.")
        {
            
        }
    }

    public class Progress
    {
        /// <summary>
        /// One form per instance, reused across Show and Hide; the getters read its controls
        /// directly.
        /// </summary>
        ProgressForm _Form = new ProgressForm();
        Thread _Thread;
        /// <summary>
        /// Full form height, captured on the first DoShow. Each later Show subtracts the hidden
        /// parts from this base.
        /// </summary>
        int _FormHeight;

        /// <summary>
        /// Visibility flags, set by Init and Reset and read only by DoShow; changing them on a
        /// visible form has no effect until the next Show.
        /// </summary>
        public bool VisibleProgress1;
        public bool VisibleTitle1 = true;

        public bool VisibleTitle2;
        public bool VisibleProgress2;

        public bool VisibleImage;

        /// <summary>
        /// Range used to scale Progress1Value; the bar's own value is treated as a percentage.
        /// </summary>
        public double Progress1Minimum;
        public double Progress1Maximum = 100D;

        public double Progress2Minimum;
        public double Progress2Maximum = 100D;

        /// <summary>
        /// Initialisiert eine neue Instanz der Progress-Klasse.
        /// </summary>
        public Progress()
        {
            // The default caption is the product name. The thread is only created here, not
            // started.
            Caption = Application.ProductName;

            _Thread = new Thread(ThreadDoWork);
            // A background thread does not keep the process alive after the foreground threads
            // end.
            _Thread.IsBackground = true;
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der Progress-Klasse
        /// und setzt die Captionzeile auf den mit dem Parameter
        /// angegeben Wert.
        /// </summary>
        public Progress(string caption) : this()
        {
            Caption = caption;
        }

        /// <summary>
        /// Ruft die Captionzeile ab oder legt diese fest.
        /// </summary>
        /// <returns>Captionzeile als String-Wert</returns>
        public string Caption
        {
            get { return _Form.Text; }
            set { SetCaption(value); }
        }

        private void SetCaption(string text)
        {
            // Returns early when the text is unchanged, which also skips the abort check and the
            // repaint; the other setters follow the same pattern.
            if (_Form.Text == text) return;
            if (_Form.InvokeRequired)
            {
                // An abort is detected only on this cross-thread path, and it throws before the
                // caption is changed.
                ThreadCheckUserAbort();
                _Form.Invoke(new SetTextDelegate(_Form.SetCaption), text);
            }
            else
            {
                _Form.Text = text;
            }

            DoEvents();
        }

        /// <summary>
        /// Ruft die Beschreibung der Progressanzeige 1 ab oder legt diese fest.
        /// </summary>
        /// <returns>Beschreibung als String-Wert</returns>
        public string Title1
        {
            get { return _Form.LabelTitle1.Text; }
            set { SetTitle1(value); }
        }

        private void SetTitle1(string text)
        {
            if (_Form.LabelTitle1.Text == text) return;
            if (_Form.InvokeRequired)
            {
                ThreadCheckUserAbort();
                _Form.Invoke(new SetTextDelegate(_Form.SetTitle1), text);
            }
            else
            {
                _Form.LabelTitle1.Text = text;
            }

            DoEvents();
        }

        /// <summary>
        /// Ruft die Beschreibung der Fortschrittsanzeige 2 ab oder legt diese fest.
        /// </summary>
        /// <returns>Beschreibung als String-Wert</returns>
        public string Title2
        {
            get { return _Form.LabelTitle2.Text; }
            set { SetTitle2(value); }
        }

        private void SetTitle2(string text)
        {
            if (_Form.LabelTitle2.Text == text) return;
            if (_Form.InvokeRequired)
            {
                ThreadCheckUserAbort();
                _Form.Invoke(new SetTextDelegate(_Form.SetTitle2), text);
            }
            else
            {
                _Form.LabelTitle2.Text = text;
            }

            DoEvents();
        }

        /// <summary>
        /// Ruft den Wert der Progressanzeige 1 ab oder legt diesen fest.
        /// </summary>
        /// <returns>Wert als Double-Wert</returns>
        public double Progress1Value
        {
            get { return _Form.ProgressBar1.Value * (Progress1Maximum - Progress1Minimum) / 100; }
            set { SetProgress1Value(value); }
        }

        private void SetProgress1Value(double value)
        {
            // Scales value to a percentage of the range and caps it at 100. With Progress1Maximum
            // 200 and Progress1Minimum 0, a value of 50 gives 25 and a value of 300 gives 100. The
            // getter reverses the scaling: 25 * 200 / 100 = 50.
            int newValue = Math.Min(100, (int)(value * 100 / (Progress1Maximum - Progress1Minimum)));

            if (_Form.ProgressBar1.Value == newValue) return;
            if (_Form.InvokeRequired)
            {
                ThreadCheckUserAbort();
                _Form.Invoke(new SetIntDelegate(_Form.SetProgress1Value), newValue);
            }
            else
            {
                _Form.ProgressBar1.Value = newValue;
            }

            DoEvents();
        }

        /// <summary>
        /// Ruft den Wert der Fortschrittsanzeige 2 ab oder legt diesen fest.
        /// </summary>
        /// <returns>Wert als Double-Wert</returns>
        public double Progress2Value
        {
            get { return _Form.ProgressBar2.Value * (Progress2Maximum - Progress2Minimum) / 100; }
            set { SetProgress2Value(value); }
        }

        private void SetProgress2Value(double value)
        {
            // Same scaling as SetProgress1Value, against the Progress2 range.
            int newValue = Math.Min(100, (int)(value * 100 / (Progress2Maximum - Progress2Minimum)));

            if (_Form.ProgressBar2.Value == newValue) return;
            if (_Form.InvokeRequired)
            {
                ThreadCheckUserAbort();
                _Form.Invoke(new SetIntDelegate(_Form.SetProgress2Value), newValue);
            }
            else
            {
                _Form.ProgressBar2.Value = newValue;
            }

            DoEvents();
        }

        /// <summary>
        /// Ruft das Image oder legt es neu fest.
        /// </summary>
        /// <returns>Bild als Image-Wert</returns>
        public System.Drawing.Image Image
        {
            get { return _Form.PictureBox.Image; }
            set { _Form.PictureBox.Image = value; }
        }

        /// <summary>
        /// Ruft die breite des Fensters ab oder legt diese fest.
        /// </summary>
        /// <returns>Wert als Integer-Wert</returns>
        public int FormWidth
        {
            get { return _Form.Width; }
            set { _Form.Width = value; }
        }

        /// <summary>
        /// Ermittelt, ob der Benutzer den Vorgang abgebrochen hat.
        /// </summary>
        public bool IsUserAbort()
        {
            return _Form.UserAbort;
        }

        /// <summary>
        /// Ermittelt, ob das Fortschrittsfenster zurzeit sichtbar ist.
        /// </summary>
        public bool IsFormVisible()
        {
            return _Form.Visible;
        }

        /// <summary>
        /// Lässt das Fortschrittsfenster die Anwendung updaten.
        /// </summary>
        private void DoEvents()
        {
            // Does nothing while the form is hidden, so setters called before Show only change the
            // controls. Off the form's thread it first checks for an abort, then runs Refresh
            // through Invoke. Application.DoEvents then processes the calling thread's message
            // queue.
            if (_Form.Visible)
            {
                if (_Form.InvokeRequired)
                {
                    ThreadCheckUserAbort();
                }
                if (_Form.InvokeRequired)
                {
                    MethodInvoker mi = new MethodInvoker(_Form.Refresh);
                    _Form.PictureBox.Invoke(mi);
                }
                else
                {
                    _Form.Refresh();
                }
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Setzt den gesamten Inhalt des Fortschrittsfensters zurück.
        /// </summary>
        public void Reset()
        {
            // Unlike the field defaults, Reset hides Title1 too. The values are set after the
            // ranges, so both bars are scaled against 0..100.
            VisibleProgress1 = false;
            VisibleProgress2 = false;
            VisibleTitle1 = false;
            VisibleTitle2 = false;
            VisibleImage = false;

            Progress1Minimum = 0d;
            Progress1Maximum = 100d;
            Progress1Value = 0d;

            Progress2Minimum = 0d;
            Progress2Maximum = 100d;
            Progress2Value = 0d;
        }

        /// <summary>
        /// Zeigt das Fortschrittsfenster mit den mitgegebenen Parametern an.
        /// </summary>
        public void Init(string title1, bool visibleProgress1, string title2,
            bool visibleProgress2, bool visibleImage)
        {
            // Reset runs first, so both bars return to 0 and both ranges to 0..100 before the new
            // titles are set.
            Reset();

            Title1 = title1;
            // A null title hides its label; an empty string keeps the label visible but blank.
            if (title1 == null) VisibleTitle1 = false;
            else VisibleTitle1 = true;
            VisibleProgress1 = visibleProgress1;

            Title2 = title2;
            if (title2 == null) VisibleTitle2 = false;
            else VisibleTitle2 = true;
            VisibleProgress2 = visibleProgress2;

            VisibleImage = visibleImage;
        }

        public void Init(string title1, bool visibleProgress1, bool visibleImage)
        {
            Init(title1, visibleProgress1, null, false, visibleImage);
        }

        public void Init(string title1, string title2, bool visibleImage)
        {
            Init(title1, false, title2, false, visibleImage);
        }

        public void Init(string title1, bool visibleProgress1)
        {
            Init(title1, visibleProgress1, null, false, false);
        }

        public void Init(string title1)
        {
            Init(title1, false, null, false, false);
        }

        /// <summary>
        /// Runs on _Thread with the Progress passed to Start. It shows the form from that thread
        /// and processes events until the form is hidden, switching the caption to an abort notice
        /// once the user cancels.
        /// </summary>
        private static void ThreadDoWork(object data)
        {
            Progress p = data as Progress;
            p.DoShow();

            while (p.IsFormVisible())
            {
                if (p.IsUserAbort())
                {
                    string newCaption = "Vorgang wird abgebrochen!";

                    if (newCaption != p.Caption)
                    {
                        p.Caption = newCaption;
                    }
                }

                p.DoEvents();
            }
        }

        private void ThreadStart()
        {
            ThreadStop();

            _Thread.Start(this);
        }

        private void ThreadStop()
        {
            // Hiding goes through Invoke when the form belongs to another thread. The hidden form
            // ends the ThreadDoWork loop, and Abort then stops the thread.
            if (_Thread.IsAlive)
            {
                if (_Form.InvokeRequired)
                {
                    MethodInvoker mi = new MethodInvoker(_Form.Hide);
                    _Form.Invoke(mi);
                }
                else
                {
                    _Form.Hide();
                }

                _Thread.Abort();
            }
        }

        private void ThreadCheckUserAbort()
        {
            // Both conditions are needed: without a running worker thread, the abort flag alone
            // does not throw here.
            if (_Thread.IsAlive && _Form.UserAbort)
            {
                ThreadStop();

                throw new ProgressUserAbortException();
            }
        }

        /// <summary>
        /// Zeigt das vorher eingestellte Fortschrittsfenster an.
        /// </summary>
        public void Show()
        {
            DoShow();
        }

        private void DoShow()
        {
            // The abort flag is cleared on every Show, so an earlier cancel does not carry over.
            _Form.UserAbort = false;
            _Form.Show();

            // Taken only once, while every part still has its designed size. Later Shows reuse it,
            // so repeated shrinking does not compound.
            if (_FormHeight == 0) _FormHeight = _Form.Height;

            _Form.LabelTitle1.Visible = VisibleTitle1;
            _Form.PanelProgress1.Visible = VisibleProgress1;


            _Form.LabelTitle2.Visible = VisibleTitle2;
            _Form.PanelProgress2.Visible = VisibleProgress2;

            _Form.PictureBox.Visible = VisibleImage;

            int tmp = _FormHeight;
            if (!VisibleTitle1) tmp -= _Form.LabelTitle1.Height;
            if (!VisibleProgress1) tmp -= _Form.PanelProgress1.Height;

            if (!VisibleTitle2) tmp -= _Form.LabelTitle2.Height;
            if (!VisibleProgress2) tmp -= _Form.PanelProgress2.Height;

            if (!VisibleImage) tmp -= _Form.PictureBox.Height;

            // Example: with a base of 200 and only an 80-high image hidden, the form becomes 120
            // high.
            _Form.Height = tmp;

            DoEvents();
        }

        /// <summary>
        /// Blendet die Progressanzeige wieder aus
        /// </summary>
        public void Hide()
        {
            // Hides the form without resetting values or flags, so a later Show restores the same
            // layout.
            _Form.Hide();
        }

        private delegate void SetIntDelegate(int intValue);
        private delegate void SetTextDelegate(string text);
    }
}

/*
 * A nested, counted busy indicator whose form runs on its own background UI thread. StartProgress
 * raises a depth counter. On the first call it creates the progress form and a thread running a
 * message loop for it, then makes the form visible, centred over the main area or on the screen.
 * StopProgress lowers the depth; at zero it waits until 250 ms have passed since the first start,
 * then hides the form. Suspend and Resume hide and reshow the form without touching the depth. All
 * state is static and guarded by _mngLock. Work on the form is posted with BeginInvoke, and some
 * calls poll until it finishes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.Forms;

namespace BelteRel.ISR.MainModule
{
    internal static class ISRProgressInfoManager
    {
        #region Variables

        /// <summary>
        /// Created once, when _workerThread is still null, and reused by later starts. After that
        /// it belongs to the worker thread.
        /// </summary>
        static BelteRel.ISR.MainModule.Forms.ISRProgressForm _frmProgress = null;
        static object _mngLock = new object();
        /// <summary>
        /// Nesting depth: each StartProgress adds one and each StopProgress takes one away, clamped
        /// at zero.
        /// </summary>
        static int _currentDeep = 0;
        static Thread _workerThread = null;
        static SynchronizationContext _mainSyncContext = null;
        /// <summary>
        /// Time of the start that raised the depth from 0 to 1. StopProgress uses it for the
        /// minimum display time.
        /// </summary>
        static DateTime _lastStartStamp;

        #endregion

        #region Methods

        public static void InitProgressInfoManager(SynchronizationContext mainSyncContext)
        {
            if (mainSyncContext == null)
                throw new ArgumentNullException("mainSyncContext");

            _mainSyncContext = mainSyncContext;
            _currentDeep = 0;
            _workerThread = null;
            _frmProgress = null;
        }

        /// <summary>
        /// Point.Empty means no position was calculated, so the form is centred on screen instead.
        /// Exceptions from posting in that branch are swallowed.
        /// </summary>
        static void makeVisibleAndUpdateLocation(Point targetLocation)
        {
            if (targetLocation != Point.Empty)
            {
                _frmProgress.BeginInvoke((System.Action)delegate
                    {
                        _frmProgress.Location = targetLocation;
                        _frmProgress.Visible = true;
                        _frmProgress.TopMost = true;
                    });
            }
            else      
            {
                _frmProgress.StartPosition = FormStartPosition.CenterScreen;
                try
                {
                    _frmProgress.BeginInvoke((System.Action)delegate
                    {
                    _frmProgress.TopMost = true;
                    _frmProgress.Visible = true;
                    });
                }
                catch { }
            }
        }

        static void makeVisible()
        {
            _frmProgress.Visible = true;
        }

        static void makeInvisible()
        {
            _frmProgress.Visible = false;
        }

        public static void StartProgress(Interfaces.IISRMainControl mainControl)
        {
            StartProgress((BelteRel.ISRMainControl)mainControl);
        }

        public static void StartProgress(BelteRel.ISRMainControl mainControl)
        {

            if (mainControl == null)
                throw new ArgumentNullException("mainControl");

            // When called off the main control's thread, the method reposts itself to that thread
            // and returns at once. The form may therefore not be visible yet when the caller
            // continues.
            if (mainControl.InvokeRequired)
            {
                Action<ISRMainControl> act = new System.Action<ISRMainControl>(StartProgress);
                mainControl.BeginInvoke(act, mainControl);
                return;
            }

            lock (_mngLock)
            {
                Control main = (Control)mainControl.GetArea(ISRAreaControlType.MainArea);
                Point targetLocation = Point.Empty;
                if (main != null && mainControl.IsLoaded)
                {
                    
                    // Centres the form over the combined widths and the control height. Example:
                    // control 1000 wide, main area 800, form 200 gives (1000+800)/2 - 100 = 800;
                    // control height 600 and form height 100 give 300 - 50 = 250. The point is
                    // then converted to screen coordinates.
                    int calculated_width = (((BelteRel.ISRMainControl)mainControl).Width + main.Width) / 2 - _frmProgress.Width / 2;
                    int calculated_height = ((BelteRel.ISRMainControl)mainControl).Height / 2 - _frmProgress.Height / 2;
                    Point point = new Point(calculated_width, calculated_height);
                    targetLocation = mainControl.PointToScreen(point);
                }

                _currentDeep++;

                if (_currentDeep == 1)
                    _lastStartStamp = DateTime.Now;

                if (_currentDeep >= 1)
                {
                    // The form's start properties are set before its thread starts, so no
                    // marshalling is needed yet. Application.Run gives the form its own message
                    // loop. IsBackground keeps that thread from holding the process open.
                    if (_workerThread == null)
                    {
                        _frmProgress = new ISRProgressForm();
                        
                        if (main != null && mainControl.IsLoaded)
                        {
                            _frmProgress.StartPosition = FormStartPosition.Manual;
                            _frmProgress.Location = targetLocation;
                            _frmProgress.TopMost = true;
                        }
                        else
                        {
                            _frmProgress.StartPosition = FormStartPosition.CenterScreen;
                            _frmProgress.TopMost = true;
                        }

                        _workerThread = new Thread(new ThreadStart(
                            () =>
                            {
                                ApplicationContext context = new ApplicationContext(_frmProgress);
                                Application.Run(_frmProgress);
                            }));

                        _workerThread.IsBackground = true;
                        _workerThread.Start();
                    }

                    if (_frmProgress != null)
                    {
                        // Polls every 5 ms, while still holding the lock, until the posted call
                        // has run. The caller therefore returns only after the show request was
                        // handled.
                        if (_frmProgress.InvokeRequired)
                        {
                            Action<Point> act = new System.Action<Point>(makeVisibleAndUpdateLocation);
                            IAsyncResult res = _frmProgress.BeginInvoke(act, targetLocation);

                            while (!res.IsCompleted)
                            {
                                Thread.Sleep(5);
                            }
                        }
                        else
                        {
                            makeVisibleAndUpdateLocation(targetLocation);
                        }
                    }
                }
            }
        }

        public static void StopProgress()
        {
            lock (_mngLock)
            {
                // Extra StopProgress calls cannot push the depth below zero, so the next
                // StartProgress again counts as the first level.
                _currentDeep--;

                if (_currentDeep < 0)
                    _currentDeep = 0;

                if (_currentDeep == 0)
                {
                    // Minimum display time. Example: a stop 100 ms after the first start sleeps
                    // about 150 ms before hiding. The loop re-checks the clock until the 250 ms
                    // have passed.
                    while (_lastStartStamp.AddMilliseconds(250.0d) > DateTime.Now)
                    {
                        // Warteschleife da 250msPuffer angesagt wurde

                        DateTime nowStamp = DateTime.Now;
                        TimeSpan diff = new TimeSpan(_lastStartStamp.AddMilliseconds(250.0d).Ticks - nowStamp.Ticks);

                        if (diff.Milliseconds > 0)
                            Thread.Sleep(diff.Milliseconds);
                    }

                    if (_frmProgress != null)
                    {
                        if (_frmProgress.InvokeRequired)
                        {
                            // The hide runs on the form's thread, and this thread blocks until it
                            // has completed.
                            IAsyncResult res = _frmProgress.BeginInvoke(new System.Action(
                                delegate()
                                {
                                    _frmProgress.Visible = false;
                                }));

                            while (!res.IsCompleted)
                            {
                                Thread.Sleep(5);
                            }
                        }
                        else
                        {
                            makeInvisible();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the form temporarily without changing the depth. The 1 ms sleep yields briefly; it
        /// does not wait for the posted call to finish.
        /// </summary>
        public static void Suspend()
        {
            lock (_mngLock)
            {
                if (_frmProgress != null)
                {
                    if (_frmProgress.InvokeRequired)
                    {
                        _frmProgress.BeginInvoke(new System.Action(makeInvisible));
                        Thread.Sleep(1);
                    }
                    else
                    {
                        makeInvisible();
                    }
                }
            }
        }

        public static void Resume()
        {
            lock (_mngLock)
            {
                // The form reappears only while at least one StartProgress is still open.
                if (_frmProgress != null && _currentDeep > 0)
                {
                    if (_frmProgress.InvokeRequired)
                    {
                        _frmProgress.BeginInvoke(new System.Action(makeVisible));
                        Thread.Sleep(1);
                    }
                    else
                    {
                        makeVisible();
                    }
                }
            }
        }

        #endregion
    }
}

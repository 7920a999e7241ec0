// Stand-in for the DevExpress.Utils tooltip types that 007 calls and subclasses: ToolTipController
// watches its client controls' mouse moves, asks GetActiveObjectInfo and shows a WinForms ToolTip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public interface IToolTipControlClient
    {
        ToolTipControlInfo GetObjectInfo(Point point);
        bool ShowToolTips { get; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object @object, string text)
        {
            Object = @object;
            Text = text;
        }

        /// <summary>
        /// Object and Text are internal here, so only this assembly can read them; in DevExpress
        /// both are public properties that can also be set.
        /// </summary>
        internal object Object { get; }
        internal string Text { get; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, ToolTipControlInfo info, Point position)
        {
            SelectedControl = control;
            Info = info;
            ControlMousePosition = position;
        }

        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipController : Component
    {
        private readonly Dictionary<Control, IToolTipControlClient> _clients = new Dictionary<Control, IToolTipControlClient>();
        /// <summary>
        /// The initial delay is fixed at 500 ms here, whereas DevExpress's ToolTipController lets
        /// it be changed through its InitialDelay property.
        /// </summary>
        private readonly Timer _initialTimer = new Timer { Interval = 500 };
        private readonly ToolTip _toolTip = new ToolTip();
        private Control _activeControl;
        private object _activeObject;
        private ToolTipControlInfo _activeInfo;
        private Point _activePosition;

        public ToolTipController()
        {
            _initialTimer.Tick += (s, e) =>
            {
                _initialTimer.Stop();
                OnInitialTimerTick(s, e);
            };
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        internal void AddClientControl(Control control) => AddClientControl(control, null);

        public void AddClientControl(Control control, IToolTipControlClient client)
        {
            if (control == null || _clients.ContainsKey(control)) return;
            _clients[control] = client;
            control.MouseMove += ClientMouseMove;
            control.MouseLeave += ClientMouseLeave;
        }

        public void RemoveClientControl(Control control)
        {
            if (control == null || !_clients.Remove(control)) return;
            control.MouseMove -= ClientMouseMove;
            control.MouseLeave -= ClientMouseLeave;
            if (control == _activeControl) Deactivate();
        }

        /// <summary>Starts the initial delay for the new object.</summary>
        protected virtual void ActiveObjectChanged(Control prevControl, object prevObject)
        {
            _toolTip.Hide(prevControl ?? _activeControl);
            _initialTimer.Stop();
            if (_activeInfo != null) _initialTimer.Start();
        }

        protected virtual void OnInitialTimerTick(object sender, EventArgs e)
        {
            if (_activeControl != null && !string.IsNullOrEmpty(_activeInfo?.Text))
                _toolTip.Show(_activeInfo.Text, _activeControl, _activePosition.X + 12, _activePosition.Y + 18);
        }

        protected virtual void HideToolWindow()
        {
            _initialTimer.Stop();
            if (_activeControl != null) _toolTip.Hide(_activeControl);
        }

        private void ClientMouseMove(object sender, MouseEventArgs e)
        {
            var control = (Control)sender;
            _clients.TryGetValue(control, out IToolTipControlClient client);
            ToolTipControlInfo info = client != null && client.ShowToolTips ? client.GetObjectInfo(e.Location) : null;
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, info, e.Location);
            GetActiveObjectInfo?.Invoke(this, args);
            _activePosition = e.Location;
            if (args.Info == null)
            {
                if (_activeInfo != null) Deactivate();
                return;
            }
            if (control == _activeControl && _activeInfo != null && Equals(args.Info.Object, _activeObject)) return;
            Control prevControl = _activeControl;
            object prevObject = _activeObject;
            _activeControl = control;
            _activeObject = args.Info.Object;
            _activeInfo = args.Info;
            ActiveObjectChanged(prevControl, prevObject);
        }

        private void ClientMouseLeave(object sender, EventArgs e)
        {
            if (_activeInfo != null) Deactivate();
        }

        private void Deactivate()
        {
            HideToolWindow();
            _initialTimer.Stop();
            _activeInfo = null;
            _activeObject = null;
            _activeControl = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _initialTimer.Dispose();
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

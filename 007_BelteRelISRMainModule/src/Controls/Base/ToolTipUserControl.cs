/*
 * Tooltip controller that shows a custom WinForms control built from a configured type, plus a
 * static helper that places a tooltip next to the mouse inside a panel. ToolTipType and Init must
 * be set before ToolTipControl is first read, because that getter creates the type and passes the
 * stored root to it. The created control stays cached until it is disposed; the dispose handler
 * then clears the cache so the next read builds a new one. Showing and hiding update IsHidden so
 * that it follows the control's visibility.
 */
using System;
using BelteRel.ISR.MainModule.Interfaces;
using System.Drawing;
using System.ComponentModel.Design;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Windows.Forms;
using WinForms = System.Windows.Forms;
using BelteRel.ISR.Common.Enums;

namespace BelteRel.ISR.MainModule.Controls.Base
{
    public class ToolTipUserControl : ToolTipController
    {

        private Type _toolTipType;
        private WinForms.Control _toolTipControl;
        private ISRRootNode _root;
        public bool IsHidden;
        public ToolTipUserControl()
        {

        }
        public void Init(ISRRootNode rootNode)
        {
            _root = rootNode;
        }

        public WinForms.Control ToolTipControl
        {
            get
            {
                if (_toolTipControl == null)
                {
                    // If no type was set, IsAssignableFrom(null) returns false, so reading the
                    // property throws the same exception as for a type that does not implement
                    // IISRToolTipControl.
                    if (!typeof(IISRToolTipControl).IsAssignableFrom(_toolTipType))
                    {
                        throw new Exception("Vererbungsfehler");
                    }
                    // The type needs a public parameterless constructor and must derive from
                    // Control for this cast to succeed.
                    _toolTipControl = (WinForms.Control)Activator.CreateInstance(_toolTipType);
                    _toolTipControl.Disposed += new EventHandler(_toolTipControl_Disposed);
                    ((IISRToolTipControl)_toolTipControl).Init(_root);
                }
                return _toolTipControl;
            }
        }

        public WinForms.Control ToolTipControlParent
        {
            get
            {
                // Unlike ToolTipControl, this getter never creates the control; it returns null
                // until the control exists.
                if (_toolTipControl == null)
                {
                    return null;
                }
                else
                {
                    return _toolTipControl.Parent;
                }
            }
            set
            {

                // A null value is ignored, and so is any assignment made before ToolTipControl has
                // been read, so the parent has to be set after the control exists.
                if (value != null && _toolTipControl != null)
                {
                    _toolTipControl.Parent = value;
                }
            }
        }

        public void Show()
        {
            // Uses the field directly, so ToolTipControl must have been read before this is
            // called.
            _toolTipControl.Show();
			IsHidden = false;
        }

        protected override void OnInitialTimerTick(object sender, EventArgs e)
        {
            // The base handler is not called. The custom control is shown on the initial timer
            // tick unless its Tag is the string "Hide".
            if (_toolTipControl != null && (string)_toolTipControl.Tag != "Hide")
            {
                _toolTipControl.Show();
                IsHidden = false;
            }
        }

        protected override void HideToolWindow()
        {
            // The base window is hidden, and IsHidden set, only when a custom control exists.
            if (_toolTipControl != null)
            {
                _toolTipControl.Hide();
                base.HideToolWindow();
                IsHidden = true;
            }
        }

        protected override void ActiveObjectChanged(WinForms.Control prevControl, object prevObject)
        {
            base.ActiveObjectChanged((WinForms.Control)prevControl, prevObject);

        }

        public Type ToolTipType
        {
            get
            {
                return _toolTipType;
            }
            set
            {
                // Null or the current type is ignored, so once set the type cannot be cleared.
                // Changing it does not replace a control that is already cached.
                if (value != _toolTipType)
                {
                    if (value != null)
                    {
                        _toolTipType = value;
                    }
                }
            }
        }

        private void _toolTipControl_Disposed(object sender, EventArgs e)
        {
            _toolTipControl = null;
        }

        /// <summary>
        /// Changes the ref point in place. Horizontally, with a panel 800 wide and a tooltip 300
        /// wide, mouse X 600 overflows (900 &gt; 800), so X becomes 300, or 275 for Map. Mouse X
        /// 100 becomes 110, or 130 for Map. When the tooltip fits on neither side of the mouse, X
        /// becomes width/2 - 150; for a width of 300 that is 0.
        /// </summary>
        public static void CalcTooltipLocation(ref Point MousePosition, Size pTooltipSize, int pPanelHeight, int pPanelWidth, ISRViewKind ViewKind = ISRViewKind.Standard)
        {
            int BeginMoveFromX = 150;
            int DistanceY = 20;

            if (MousePosition.X + pTooltipSize.Width > pPanelWidth)
            {
                //ist man gegen den rechten Rand gefahren, dann bewege die Tooltip andersrum die Maus.
                if (MousePosition.X - pTooltipSize.Width < 0)
                {
                    MousePosition.X = (pTooltipSize.Width / 2) - BeginMoveFromX;
                }
                else
                {
                    MousePosition.X = MousePosition.X - pTooltipSize.Width;
                    if (ViewKind == ISRViewKind.Map)
                        MousePosition.X = MousePosition.X - 25;
                }
            }
            else
            {
                //bewege die Tooltip einige Pixel rechts von der Maus
                MousePosition.X = MousePosition.X + 10;
                if (ViewKind == ISRViewKind.Map)
                {
                    MousePosition.X = MousePosition.X + 20;
                }
            }

            // The tooltip goes above the mouse when it would come within 20 pixels of the bottom.
            // Standard example: panel 400, tooltip 200, Y 220, and 420 > 380, so Y becomes -30.
            // Because oldY 220 is at most 240, it is reset to 190; the Control kind would keep 220
            // instead. ControlFlying gets no such correction.
            if (MousePosition.Y + pTooltipSize.Height > pPanelHeight - DistanceY)
            {
                
                if (ViewKind == ISRViewKind.Map)
                {
                    MousePosition.Y = MousePosition.Y - (pTooltipSize.Height - 150);
                }
                else
                {
                    int oldY = MousePosition.Y;
                    MousePosition.Y = MousePosition.Y - (pTooltipSize.Height + 50);
                    if (ViewKind == ISRViewKind.Control)
                    {
                        //ToolTip nicht richtig zu sehen, wenn man den Mauszeiger zu nah hat
                        if (oldY <= pTooltipSize.Height + 40)
                        {
                            MousePosition.Y = oldY;
                        }
                    }
                    else if (ViewKind == ISRViewKind.Standard)
                    {
                        if (oldY <= pTooltipSize.Height + 40)
                        {
                            MousePosition.Y = oldY - 30;
                        }
                    }

                }
            }
            else
            {
                // When the tooltip fits below, Control and Standard move it 20 down, while
                // ControlFlying and Map move it 30 up. Other kinds leave Y unchanged.
                switch(ViewKind)
                {
                    case ISRViewKind.Control:
                        MousePosition.Y = MousePosition.Y + 20;
                        break;
                    case ISRViewKind.ControlFlying:
                        MousePosition.Y = MousePosition.Y - 30;
                        break;
                    case ISRViewKind.Standard:
                        MousePosition.Y = MousePosition.Y + 20;
                        break;
                    case ISRViewKind.Map:
                        MousePosition.Y = MousePosition.Y - 30;
                        break;
                }
               
            }

            // Only negative coordinates are clamped to 0; nothing keeps the tooltip from running
            // past the right or bottom edge.
            if (MousePosition.X < 0)
                MousePosition.X = 0;

            if (MousePosition.Y < 0)
                MousePosition.Y = 0;
        }
    }
}

/*
 * Acts as a popup menu whose horizontal position, when a drop-down button is assigned, is shifted
 * so the popup's center lines up with the button's width; with no button it uses the base
 * position.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Point = System.Drawing.Point;

using LocationInfo = DevExpress.XtraBars.ViewInfo.LocationInfo;
namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    public class PopupMenuDescendant : PopupMenu
    {
        private DevExpress.XtraEditors.DropDownButton _DropDownButton;
        private System.ComponentModel.IContainer components = null;

        public DevExpress.XtraEditors.DropDownButton DropDownButton
        {
            get { return _DropDownButton; }
            set
            {
                _DropDownButton = value;
            }
        }

        public PopupMenuDescendant(System.ComponentModel.IContainer container)
            : base(container)
        {

        }

        public PopupMenuDescendant()
            : base()
        {

        }

        public PopupMenuDescendant(BarManager manager)
            : base(manager)
        {

        }


        protected override void ShowDXDropDownControlCore(System.Windows.Forms.Control control, Point pos)
        {
            base.ShowDXDropDownControlCore(control, pos);
        }

        /// <summary>
        /// Moves the base X by half the gap between button and popup widths, keeping Y; e.g. button
        /// 120 and popup 80 give diff 20, a shift right by 20, while a popup wider than its button
        /// gives a negative, leftward shift.
        /// </summary>
        protected override LocationInfo CalcLocationInfo(Point p)
        {
            LocationInfo result = base.CalcLocationInfo(p);
            // Without a button, the base location is returned unchanged.
            if (DropDownButton == null)
                return result;

            DevExpress.XtraBars.IPopup iPopup = base.SubControl;
            int width = iPopup.PopupForm.Width;
            int diff = (DropDownButton.Width - width) / 2;
            return new LocationInfo(new Point(result.Location.X + diff, result.Location.Y));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}

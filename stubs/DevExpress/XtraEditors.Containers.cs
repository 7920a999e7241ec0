// Stand-in for the DevExpress.XtraEditors container, label and button controls that 007 calls,
// each thin over the WinForms control that does the same work (Panel, GroupBox, SplitContainer,
// Label, Button, CheckBox); appearance settings are applied as WinForms colors and fonts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Each control keeps DevExpress property names while its WinForms base does the work, and
    /// builds its Appearance only on first access. The argument and item types in the Controls
    /// namespace keep only the values the calling code reads back.
    /// </summary>
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum DropDownArrowStyle { Default, SplitButton, Show, Hide }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    /// <summary>What an editor's StyleController can be (LayoutControl).</summary>
    public interface IStyleController
    {
    }

    public class XtraUserControl : UserControl
    {
        private AppearanceObject _appearance;

        public AppearanceObject Appearance => _appearance ?? (_appearance = AppearanceObject.For(this));
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class XtraForm : Form
    {
        private AppearanceObject _appearance;

        public AppearanceObject Appearance => _appearance ?? (_appearance = AppearanceObject.For(this));
    }

    public class XtraScrollableControl : ScrollableControl
    {
        private AppearanceObject _appearance;

        public XtraScrollableControl()
        {
            AutoScroll = true;
        }

        public AppearanceObject Appearance => _appearance ?? (_appearance = AppearanceObject.For(this));
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private AppearanceObject _appearance;
        private BorderStyles _borderStyle = BorderStyles.Default;
        private Image _contentImage;
        private ContentAlignment _contentImageAlignment = ContentAlignment.MiddleCenter;

        public PanelControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public AppearanceObject Appearance => _appearance ?? (_appearance = AppearanceObject.For(this));
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>
        /// Every value other than NoBorder gives the same single-line border here, while DevExpress
        /// draws Flat, Style3D, Office2003 and the other styles differently.
        /// </summary>
        public new BorderStyles BorderStyle
        {
            get => _borderStyle;
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public Image ContentImage
        {
            get => _contentImage;
            set { _contentImage = value; Invalidate(); }
        }

        public ContentAlignment ContentImageAlignment
        {
            get => _contentImageAlignment;
            set { _contentImageAlignment = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_contentImage == null) return;
            Size size = _contentImage.Size;
            Rectangle client = ClientRectangle;
            int align = (int)_contentImageAlignment;
            int x = (align & 0x111) != 0 ? 0 : (align & 0x222) != 0 ? (client.Width - size.Width) / 2 : client.Width - size.Width;
            int y = (align & 0x7) != 0 ? 0 : (align & 0x70) != 0 ? (client.Height - size.Height) / 2 : client.Height - size.Height;
            e.Graphics.DrawImage(_contentImage, new Rectangle(new Point(x, y), size));
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        private AppearanceObject _appearance;

        public AppearanceObject Appearance => _appearance ?? (_appearance = AppearanceObject.For(this));

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class SplitContainerControl : SplitContainer
    {
        private int _splitterPosition;
        private SplitPanelVisibility _panelVisibility;

        public SplitContainerControl()
        {
            SplitterMoved += (s, e) => _splitterPosition = SplitterDistance;
        }

        /// <summary>Width of Panel1; kept within the current size.</summary>
        public int SplitterPosition
        {
            get => SplitterDistance;
            set
            {
                _splitterPosition = value;
                ApplySplitterPosition();
            }
        }

        public SplitPanelVisibility PanelVisibility
        {
            get => _panelVisibility;
            set
            {
                _panelVisibility = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_splitterPosition > 0) ApplySplitterPosition();
        }

        private void ApplySplitterPosition()
        {
            int max = Width - Panel2MinSize - SplitterWidth;
            int value = Math.Max(Panel1MinSize, Math.Min(_splitterPosition, max));
            if (value >= Panel1MinSize && value <= max && value != SplitterDistance)
                SplitterDistance = value;
        }
    }

    public class SplitterControl : Splitter
    {
    }

    /// <summary>Container for the control that a RepositoryItemPopupContainerEdit drops down.</summary>
    public class PopupContainerControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class LabelControl : Label
    {
        private AppearanceObject _appearance;
        private LabelAutoSizeMode _autoSizeMode = LabelAutoSizeMode.Default;
        private string _toolTip;

        public LabelControl()
        {
            AutoSize = true;
        }

        public AppearanceObject Appearance
        {
            get
            {
                if (_appearance == null)
                {
                    _appearance = AppearanceObject.For(this);
                    _appearance.Changed += (s, e) =>
                    {
                        TextAlign = _appearance.TextOptions.ToContentAlignment();
                        UpdateHeight();
                    };
                }
                return _appearance;
            }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get => _autoSizeMode;
            set
            {
                _autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                UpdateHeight();
            }
        }

        public string ToolTip
        {
            get => _toolTip;
            set { _toolTip = value; ToolTips.Set(this, value); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateHeight();
        }

        /// <summary>Vertical auto size: the height follows the wrapped text at the current width.</summary>
        private void UpdateHeight()
        {
            if (_autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            Size text = TextRenderer.MeasureText(Text, Font, new Size(Width - Padding.Horizontal, int.MaxValue), TextFormatFlags.WordBreak);
            int height = Math.Max(MinimumSize.Height, text.Height + Padding.Vertical);
            if (MaximumSize.Height > 0) height = Math.Min(height, MaximumSize.Height);
            if (height != Height) Height = height;
        }
    }

    public class SimpleButton : Button
    {
        private AppearanceObject _appearance;
        private string _toolTip;

        public AppearanceObject Appearance => _appearance ?? (_appearance = AppearanceObject.For(this));
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public string ToolTip
        {
            get => _toolTip;
            set { _toolTip = value; ToolTips.Set(this, value); }
        }
    }

    public class CheckButton : CheckBox
    {
        private AppearanceObject _appearance;

        public CheckButton()
        {
            base.Appearance = System.Windows.Forms.Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        public new AppearanceObject Appearance => _appearance ?? (_appearance = AppearanceObject.For(this));
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    /// <summary>
    /// Button that opens its DropDownControl (a PopupMenu or PopupControlContainer) below itself:
    /// from the arrow part, or from the whole button when the arrow is hidden.
    /// </summary>
    public class DropDownButton : Button
    {
        private const int ArrowWidth = 16;
        private AppearanceObject _appearance;
        private DropDownArrowStyle _dropDownArrowStyle;
        private string _toolTip, _toolTipTitle;
        private bool _opensDropDown;

        public AppearanceObject Appearance => _appearance ?? (_appearance = AppearanceObject.For(this));
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public bool AllowFocus
        {
            get => GetStyle(ControlStyles.Selectable);
            set => SetStyle(ControlStyles.Selectable, value);
        }
        /// <summary>
        /// AllowHtmlTextInToolTip, AutoWidthInLayoutControl and ButtonStyle are only stored and
        /// change nothing here, whereas in DevExpress they govern tool tip markup, the width inside
        /// a LayoutControl and the button border.
        /// </summary>
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public BorderStyles ButtonStyle { get; set; }
        public IDXDropDownControl DropDownControl { get; set; }
        public IDXMenuManager MenuManager { get; set; }

        public DropDownArrowStyle DropDownArrowStyle
        {
            get => _dropDownArrowStyle;
            set { _dropDownArrowStyle = value; Invalidate(); }
        }

        public string ToolTip
        {
            get => _toolTip;
            set { _toolTip = value; ToolTips.Set(this, value, _toolTipTitle); }
        }

        public string ToolTipTitle
        {
            get => _toolTipTitle;
            set { _toolTipTitle = value; ToolTips.Set(this, _toolTip, value); }
        }

        private bool ArrowShown => _dropDownArrowStyle != DropDownArrowStyle.Hide;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _opensDropDown = DropDownControl != null && e.Button == MouseButtons.Left && (!ArrowShown || e.X >= Width - ArrowWidth);
            base.OnMouseUp(e);
            _opensDropDown = false;
        }

        /// <summary>A click on the arrow (or anywhere, when it is hidden) opens the drop-down instead of raising Click.</summary>
        protected override void OnClick(EventArgs e)
        {
            if (_opensDropDown)
                ShowDropDown();
            else
                base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ArrowShown) return;
            int x = Width - ArrowWidth / 2 - 4, y = Height / 2 - 1;
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                e.Graphics.FillPolygon(brush, new[] { new Point(x, y), new Point(x + 8, y), new Point(x + 4, y + 4) });
        }

        /// <summary>
        /// Only a PopupMenu or PopupControlContainer opens; any other IDXDropDownControl is ignored
        /// here, while DevExpress calls that control's own Show.
        /// </summary>
        private void ShowDropDown()
        {
            Point below = new Point(0, Height);
            if (DropDownControl is PopupMenu menu)
                menu.ShowFrom(this, below);
            else if (DropDownControl is PopupControlContainer container)
                container.ShowFrom(this, below);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, Default }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Plus, Minus, Delete, OK, Undo, Redo, Search, Clear }
    public enum CheckStyles { Standard, Radio, UserDefined }
    public enum PopupBorderStyles { Default, Simple, Flat, Style3D, NoBorder }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum PictureStoreMode { Default, Image, ByteArray }
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum StyleIndeterminate { Grayed, Unchecked, Inactive }
    public enum ResizeMode { Default, LiveResize, FrameResize }

    public class EditorButton
    {
        /// <summary>
        /// Both constructors drop their arguments, so the button keeps no Kind, Caption, Image,
        /// Shortcut or other setting, unlike DevExpress, where they become its properties.
        /// </summary>
        public EditorButton(ButtonPredefines kind)
        {
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, object superTip, bool enableImageTransparency)
        {
        }
    }

    public class LookUpColumnInfo
    {
        /// <summary>
        /// fieldName is dropped and only Caption is kept; the wider constructors also drop width,
        /// format, visibility, alignment and sort order, which DevExpress stores on the column.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption)
        {
            Caption = caption;
        }

        public LookUpColumnInfo(string fieldName, int width, string caption) : this(fieldName, caption)
        {
        }

        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString,
            bool visible, HorzAlignment alignment, DevExpress.Data.ColumnSortOrder sortOrder)
            : this(fieldName, width, caption)
        {
        }

        public string Caption { get; set; }
    }

    public class RadioGroupItem
    {
        /// <summary>
        /// value is dropped, so the item has no Value as it does in DevExpress; only Description is
        /// kept.
        /// </summary>
        public RadioGroupItem(object value, string description)
        {
            Description = description;
        }

        internal string Description { get; }
    }

    public class CloseUpEventArgs : EventArgs
    {
        /// <summary>
        /// Carries no Value or AcceptValue, which DevExpress gives close-up handlers to read and
        /// change.
        /// </summary>
        internal CloseUpEventArgs() { }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
}

// Namespaces that 007 only imports; each needs a type to exist.
namespace DevExpress.XtraEditors.Customization { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.DXErrorProvider.Customization { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.Drawing { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.Frames { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.Internal { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.Paint { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.Popup { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.ViewInfo { internal static class NamespaceAnchor { } }

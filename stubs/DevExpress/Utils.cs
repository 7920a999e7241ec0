// Stand-in for DevExpress.Utils, .Utils.Menu, .Utils.Drawing, .LookAndFeel, .Data and .Skins:
// the appearance, option, image and menu types that 007 calls, kept as plain data that the
// WinForms-based controls of this assembly apply.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>The designer-filled collections: AddRange adds each item in turn.</summary>
    public class DXCollection<T> : Collection<T>
    {
        public void AddRange(T[] items)
        {
            foreach (T item in items) Add(item);
        }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private readonly AppearanceObject _owner;
        private HorzAlignment _hAlignment;
        private VertAlignment _vAlignment;
        private WordWrap _wordWrap;

        internal TextOptions(AppearanceObject owner) { _owner = owner; }

        public HorzAlignment HAlignment { get => _hAlignment; set { _hAlignment = value; _owner.OnChanged(); } }
        public VertAlignment VAlignment { get => _vAlignment; set { _vAlignment = value; _owner.OnChanged(); } }
        public WordWrap WordWrap { get => _wordWrap; set { _wordWrap = value; _owner.OnChanged(); } }
        public Trimming Trimming { get; set; }

        internal ContentAlignment ToContentAlignment()
        {
            int row = _vAlignment == VertAlignment.Center ? 1 : _vAlignment == VertAlignment.Bottom ? 2 : 0;
            int col = _hAlignment == HorzAlignment.Center ? 1 : _hAlignment == HorzAlignment.Far ? 2 : 0;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    /// <summary>Colors, font and text options; a control applies them through Changed.</summary>
    public class AppearanceObject
    {
        private Color _backColor, _backColor2, _borderColor, _foreColor;
        private Font _font;
        private Image _image;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions(this);
        }

        internal event EventHandler Changed;

        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }
        public Color BackColor { get => _backColor; set { _backColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color BackColor2 { get => _backColor2; set { _backColor2 = value; OnChanged(); } }
        public Color BorderColor { get => _borderColor; set { _borderColor = value; Options.UseBorderColor = true; OnChanged(); } }
        public Color ForeColor { get => _foreColor; set { _foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Font Font { get => _font ?? Control.DefaultFont; set { _font = value; Options.UseFont = true; OnChanged(); } }
        public Image Image { get => _image; set { _image = value; Options.UseImage = true; OnChanged(); } }

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>Copies what WinForms can show onto the control.</summary>
        internal void ApplyTo(Control control)
        {
            try
            {
                if (!_backColor.IsEmpty) control.BackColor = _backColor;
            }
            catch (ArgumentException)
            {
                // The control does not support a transparent back color.
            }
            if (!_foreColor.IsEmpty) control.ForeColor = _foreColor;
            if (_font != null) control.Font = _font;
        }

        internal void ApplyTo(DataGridViewCellStyle style)
        {
            if (!_backColor.IsEmpty) style.BackColor = _backColor;
            if (!_foreColor.IsEmpty) style.ForeColor = _foreColor;
            if (_font != null) style.Font = _font;
        }

        /// <summary>Creates an appearance that is applied to the control whenever it changes.</summary>
        internal static AppearanceObject For(Control control)
        {
            var appearance = new AppearanceObject();
            appearance.Changed += (s, e) => appearance.ApplyTo(control);
            return appearance;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        internal DXMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
        public bool Handled { get; set; }
    }

    /// <summary>The designer's serialized image strip (a DevExpress format); kept, not decoded.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
    }

    public class ImageCollectionImages
    {
        private readonly List<Image> _images = new List<Image>();

        internal Image this[int index] => index >= 0 && index < _images.Count ? _images[index] : null;

        /// <summary>Image names are not needed; images are looked up by index.</summary>
        public void SetKeyName(int index, string name) { }

        internal void Insert(int index, Image image) => _images.Insert(Math.Max(0, Math.Min(index, _images.Count)), image);
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();

        public ImageCollectionStreamer ImageStream { get; set; }

        public void InsertImage(Image image, string name, Type resourceType, int index) => Images.Insert(index, image);

        internal Image GetImage(int index) => Images[index];

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Shared WinForms tooltip for the ToolTip properties of the editors.</summary>
    internal static class ToolTips
    {
        private static readonly ToolTip _toolTip = new ToolTip();

        /// <summary>Sets a control's tooltip; a title goes on the first line.</summary>
        internal static void Set(Control control, string text, string title = null) =>
            _toolTip.SetToolTip(control, string.IsNullOrEmpty(title) ? text : title + Environment.NewLine + text);
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>Marker for menu managers (BarManager); the editors only store it.</summary>
    public interface IDXMenuManager
    {
    }

    /// <summary>Marker for what a DropDownButton can open (PopupMenu, PopupControlContainer).</summary>
    public interface IDXDropDownControl
    {
    }

    public class DXMenuItem
    {
        internal DXMenuItem() { }
    }

    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
    }

    /// <summary>Context menu offered to PopupMenuShowing; the stand-in has no default items to show.</summary>
    public class DXPopupMenu : DXMenuItem
    {
        internal DXPopupMenu() { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Check box drawing arguments of TreeList.CustomDrawNodeCheckBox.</summary>
    public class CheckObjectInfoArgs
    {
        public DevExpress.XtraEditors.Controls.CheckStyles CheckStyle { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public Image PictureGrayed { get; set; }
    }
}

// Namespaces that 007 only imports; each needs a type to exist.
namespace DevExpress.Utils.Controls { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Paint { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Registrator { internal static class NamespaceAnchor { } }
namespace DevExpress.Skins { internal static class NamespaceAnchor { } }

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    /// <summary>Skin settings; kept only, since WinForms draws with the system style.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; } = "";
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum CacheRowValuesMode { CacheAll, Disabled }
}

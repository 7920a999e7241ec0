// Stand-in for DevExpress.XtraEditors.Repository and .Mask: the editor settings ("Properties" of
// an editor, or the in-place editor of a grid or tree column) that 007 sets; an editor re-reads
// them when PropertiesChanged fires.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public enum ScrollThumbStyle { Bar, ArrowDownRight }

    public struct TrackBarRange
    {
        public TrackBarRange(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public int Minimum { get; set; }
        public int Maximum { get; set; }
    }

    public class RepositoryItem : Component, ISupportInitialize
    {
        private AppearanceObject _appearance;
        private BorderStyles _borderStyle = BorderStyles.Default;

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public AppearanceObject Appearance
        {
            get
            {
                if (_appearance == null)
                {
                    _appearance = new AppearanceObject();
                    _appearance.Changed += (s, e) => OnPropertiesChanged();
                }
                return _appearance;
            }
        }

        public BorderStyles BorderStyle
        {
            get => _borderStyle;
            set { _borderStyle = value; OnPropertiesChanged(); }
        }

        /// <summary>Raised by the in-place editors of grid and tree columns.</summary>
        public event EventHandler EditValueChanged;

        internal event EventHandler PropertiesChanged;

        internal bool HasAppearance => _appearance != null;

        private protected void OnPropertiesChanged() => PropertiesChanged?.Invoke(this, EventArgs.Empty);

        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
        public string NullText { get; set; } = "";
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }

    public class EditorButtonCollection : DXCollection<EditorButton>
    {
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public BorderStyles ButtonsStyle { get; set; }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        private AppearanceObject _appearanceDropDown;

        public AppearanceObject AppearanceDropDown => _appearanceDropDown ?? (_appearanceDropDown = new AppearanceObject());
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool PopupSizeable { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; } = true;
        public event CloseUpEventHandler CloseUp;
        public event CancelEventHandler QueryPopUp;

        internal bool RaiseQueryPopUp(object sender)
        {
            var e = new CancelEventArgs();
            QueryPopUp?.Invoke(sender, e);
            return !e.Cancel;
        }

        internal void RaiseCloseUp(object sender) => CloseUp?.Invoke(sender, new CloseUpEventArgs());
    }

    public class LookUpColumnInfoCollection : DXCollection<LookUpColumnInfo>
    {
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        private object _dataSource;
        private string _displayMember = "";

        public DefaultBoolean AllowNullInput { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public ResizeMode PopupResizeMode { get; set; }
        public bool ShowFooter { get; set; } = true;
        public bool ShowHeader { get; set; } = true;

        public object DataSource
        {
            get => _dataSource;
            set { _dataSource = value; OnPropertiesChanged(); }
        }

        public string DisplayMember
        {
            get => _displayMember;
            set { _displayMember = value ?? ""; OnPropertiesChanged(); }
        }

        /// <summary>The data source as a list that WinForms binding accepts.</summary>
        internal IList DataList =>
            _dataSource is IList list ? list
            : _dataSource is IListSource source ? source.GetList()
            : _dataSource is IEnumerable items ? ToArrayList(items)
            : null;

        /// <summary>Display text of a list item: the DisplayMember property, else ToString().</summary>
        internal string GetDisplayText(object item)
        {
            if (item == null) return NullText;
            if (string.IsNullOrEmpty(_displayMember)) return item.ToString();
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(_displayMember, true);
            return Convert.ToString(property != null ? property.GetValue(item) : item);
        }

        private static ArrayList ToArrayList(IEnumerable items)
        {
            var list = new ArrayList();
            foreach (object item in items) list.Add(item);
            return list;
        }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        private AppearanceObject _appearanceFocused, _appearanceReadOnly;

        public AppearanceObject AppearanceFocused => _appearanceFocused ?? (_appearanceFocused = new AppearanceObject());
        public AppearanceObject AppearanceReadOnly => _appearanceReadOnly ?? (_appearanceReadOnly = new AppearanceObject());
        public PopupContainerControl PopupControl { get; set; }
        public Size PopupFormSize { get; set; }
        public bool UsePopupControlMinSize { get; set; }
    }

    /// <summary>
    /// ImageComboBox settings here add nothing to the popup base and have no Items list, unlike
    /// DevExpress, whose image combo box holds ImageComboBoxItem entries that map values to images
    /// and texts.
    /// </summary>
    public class RepositoryItemImageComboBox : RepositoryItemPopupBase
    {
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption = "";
        private CheckStyles _checkStyle;
        private object _images;
        private int _imageIndexChecked = -1, _imageIndexUnchecked = -1, _imageIndexGrayed = -1;

        public bool AutoWidth { get; set; }
        public object HtmlImages { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;

        public string Caption
        {
            get => _caption;
            set { _caption = value ?? ""; OnPropertiesChanged(); }
        }

        public CheckStyles CheckStyle
        {
            get => _checkStyle;
            set { _checkStyle = value; OnPropertiesChanged(); }
        }

        /// <summary>An ImageCollection (or ImageList) holding the user-defined check images.</summary>
        public object Images
        {
            get => _images;
            set { _images = value; OnPropertiesChanged(); }
        }

        public int ImageIndexChecked { get => _imageIndexChecked; set { _imageIndexChecked = value; OnPropertiesChanged(); } }
        public int ImageIndexUnchecked { get => _imageIndexUnchecked; set { _imageIndexUnchecked = value; OnPropertiesChanged(); } }
        public int ImageIndexGrayed { get => _imageIndexGrayed; set { _imageIndexGrayed = value; OnPropertiesChanged(); } }

        /// <summary>The user-defined image for a state, or null for the standard check box.</summary>
        internal Image GetCheckImage(CheckState state)
        {
            if (_checkStyle != CheckStyles.UserDefined) return null;
            // NullStyle is stored but never read, so the caller alone picks the state: the grid
            // paints a null value as Unchecked. DevExpress decides how a null value looks from
            // NullStyle.
            int index = state == CheckState.Checked ? _imageIndexChecked : state == CheckState.Unchecked ? _imageIndexUnchecked : _imageIndexGrayed;
            if (index < 0) return null;
            if (_images is ImageCollection collection) return collection.GetImage(index);
            if (_images is ImageList list && index < list.Images.Count) return list.Images[index];
            return null;
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode _sizeMode;

        public DefaultBoolean AllowHtmlDraw { get; set; }
        public Image InitialImage { get; set; }
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public PictureStoreMode PictureStoreMode { get; set; }
        public string NullText { get; set; } = "";
        public InterpolationMode PictureInterpolationMode { get; set; }
        public bool ShowMenu { get; set; } = true;

        public PictureSizeMode SizeMode
        {
            get => _sizeMode;
            set { _sizeMode = value; OnPropertiesChanged(); }
        }
    }

    public class RadioGroupItemCollection : DXCollection<RadioGroupItem>
    {
        internal event EventHandler Changed;

        protected override void InsertItem(int index, RadioGroupItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            Items.Changed += (s, e) => OnPropertiesChanged();
        }

        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public object HtmlImages { get; set; }
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        private AppearanceObject _labelAppearance;
        private int _minimum, _maximum = 10, _largeChange = 5;
        private TickStyle _tickStyle = TickStyle.BottomRight;

        public bool HighlightSelectedRange { get; set; } = true;
        public AppearanceObject LabelAppearance => _labelAppearance ?? (_labelAppearance = new AppearanceObject());

        public int Minimum { get => _minimum; set { _minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get => _maximum; set { _maximum = value; OnPropertiesChanged(); } }
        public int LargeChange { get => _largeChange; set { _largeChange = value; OnPropertiesChanged(); } }
        public TickStyle TickStyle { get => _tickStyle; set { _tickStyle = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        private Orientation _orientation = Orientation.Horizontal;

        public bool AllowFocused { get; set; } = true;
        public bool AllowMouseWheel { get; set; } = true;
        public int Middle { get; set; }
        public ScrollThumbStyle ScrollThumbStyle { get; set; }

        public Orientation Orientation
        {
            get => _orientation;
            set { _orientation = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemRangeTrackBar : RepositoryItemTrackBar
    {
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Simple, Regular, RegEx, Numeric, DateTime, DateTimeAdvancingCaret, Custom }

    public class MaskProperties
    {
        public string EditMask { get; set; } = "";
        public MaskType MaskType { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;

        /// <summary>Whether the text may stand in the editor; an empty text always may.</summary>
        internal bool Accepts(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            switch (MaskType)
            {
                case MaskType.RegEx:
                    return Regex.IsMatch(text, "^(?:" + EditMask + ")$");
                // Any text that parses as a decimal passes, whatever EditMask says. DevExpress
                // limits the digits and the format by EditMask.
                case MaskType.Numeric:
                    return text == "-" || decimal.TryParse(text, out _);
                // Simple, Regular, DateTime and the other mask types accept any text here, unlike
                // DevExpress, which restricts typing to the mask.
                default:
                    return true;
            }
        }

        /// <summary>The edit value for a text: a decimal for numeric masks, else the text.</summary>
        internal object Parse(string text)
        {
            if (MaskType != MaskType.Numeric) return text;
            return decimal.TryParse(text, out decimal value) ? (object)value : null;
        }
    }
}

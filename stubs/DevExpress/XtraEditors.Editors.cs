// Stand-in for the DevExpress.XtraEditors editors that 007 calls (TextEdit, MemoEdit, CheckEdit,
// LookUpEdit, PictureEdit, RadioGroup, TrackBarControl, ZoomTrackBarControl, RangeTrackBarControl),
// thin over TextBox, CheckBox, ComboBox, PictureBox, RadioButton and TrackBar.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Each editor keeps its settings in a Properties repository item, and that item's
    /// PropertiesChanged event re-applies them to the WinForms base control. Most editors raise
    /// EditValueChanged both when code sets EditValue and when the user changes the value.
    /// </summary>
    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit _properties;
        private object _editValue;
        private string _acceptedText = "";
        private bool _settingText;
        private string _toolTip;

        public TextEdit() : this(new RepositoryItemTextEdit()) { }

        internal TextEdit(RepositoryItemTextEdit properties)
        {
            _properties = properties;
            _properties.PropertiesChanged += (s, e) => ApplyProperties();
        }

        public RepositoryItemTextEdit Properties => _properties;
        /// <summary>
        /// Only stored here; in DevExpress an assigned style controller supplies the editor's
        /// appearance and border.
        /// </summary>
        public IStyleController StyleController { get; set; }
        public IDXMenuManager MenuManager { get; set; }

        public object EditValue
        {
            get => _editValue;
            set
            {
                if (Equals(value, _editValue)) return;
                _editValue = value;
                SetTextSilently(Convert.ToString(value));
                OnEditValueChanged();
            }
        }

        public string ToolTip
        {
            get => _toolTip;
            set { _toolTip = value; ToolTips.Set(this, value); }
        }

        public event EventHandler EditValueChanged;

        private void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Typed text becomes the edit value; text the mask rejects is taken back.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!_settingText)
            {
                if (!_properties.Mask.Accepts(Text))
                {
                    SetTextSilently(_acceptedText);
                    SelectionStart = Text.Length;
                    return;
                }
                _acceptedText = Text;
                _editValue = _properties.Mask.Parse(Text);
                OnEditValueChanged();
            }
            base.OnTextChanged(e);
        }

        private void SetTextSilently(string text)
        {
            _settingText = true;
            try
            {
                Text = text ?? "";
                _acceptedText = Text;
            }
            finally
            {
                _settingText = false;
            }
        }

        private void ApplyProperties()
        {
            if (_properties.HasAppearance)
            {
                _properties.Appearance.ApplyTo(this);
                HorzAlignment h = _properties.Appearance.TextOptions.HAlignment;
                TextAlign = h == HorzAlignment.Center ? HorizontalAlignment.Center : h == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
            BorderStyle = _properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new RepositoryItemMemoEdit())
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit();
            Properties.PropertiesChanged += (s, e) =>
            {
                Text = Properties.Caption;
                if (Properties.HasAppearance) Properties.Appearance.ApplyTo(this);
                Invalidate();
            };
        }

        public RepositoryItemCheckEdit Properties { get; }
        public IStyleController StyleController { get; set; }

        /// <summary>
        /// This is always the bool Checked here, and the setter turns null or DBNull into false.
        /// DevExpress maps the check states through Properties.ValueChecked, ValueUnchecked and
        /// ValueGrayed, where null is the grayed value by default.
        /// </summary>
        public object EditValue
        {
            get => Checked;
            set => Checked = value is bool b ? b : value != null && value != DBNull.Value && Convert.ToBoolean(value);
        }

        public event EventHandler EditValueChanged;

        private void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            OnEditValueChanged();
        }

        /// <summary>User-defined check style: the image of the state replaces the check box.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Image image = Properties.GetCheckImage(CheckState);
            if (image == null)
            {
                base.OnPaint(e);
                return;
            }
            e.Graphics.Clear(BackColor.A == 255 ? BackColor : Parent?.BackColor ?? SystemColors.Control);
            e.Graphics.DrawImage(image, 0, (Height - image.Height) / 2, image.Width, image.Height);
            var textBounds = new Rectangle(image.Width + 3, 0, Math.Max(0, Width - image.Width - 3), Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    /// <summary>Drop-down list of Properties.DataSource showing DisplayMember; EditValue is the item.</summary>
    public class LookUpEdit : ComboBox
    {
        private object _editValue;
        private bool _updating;

        public LookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemLookUpEdit();
            Properties.PropertiesChanged += (s, e) => Rebind();
        }

        public RepositoryItemLookUpEdit Properties { get; }
        public IStyleController StyleController { get; set; }
        /// <summary>
        /// Read-only here, whereas DevExpress also lets ItemIndex be set to select a row.
        /// </summary>
        public int ItemIndex => SelectedIndex;

        public object EditValue
        {
            get => _editValue;
            set
            {
                if (Equals(value, _editValue)) return;
                _editValue = value;
                SelectEditValue();
                OnEditValueChanged();
            }
        }

        public event EventHandler EditValueChanged;

        private void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (_updating || SelectedIndex < 0 || Equals(SelectedItem, _editValue)) return;
            _editValue = SelectedItem;
            OnEditValueChanged();
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            _updating = true;
            try
            {
                base.OnBindingContextChanged(e);
            }
            finally
            {
                _updating = false;
            }
            SelectEditValue();
        }

        private void Rebind()
        {
            IList list = Properties.DataList;
            if (ReferenceEquals(list, DataSource) && DisplayMember == Properties.DisplayMember) return;
            _updating = true;
            try
            {
                DataSource = null;
                DisplayMember = Properties.DisplayMember;
                DataSource = list;
            }
            finally
            {
                _updating = false;
            }
            SelectEditValue();
        }

        private void SelectEditValue()
        {
            int index = -1;
            for (int i = 0; i < Items.Count; i++)
            {
                if (Equals(Items[i], _editValue))
                {
                    index = i;
                    break;
                }
            }
            _updating = true;
            try
            {
                if (SelectedIndex != index) SelectedIndex = index;
            }
            finally
            {
                _updating = false;
            }
        }
    }

    public class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            Properties = new RepositoryItemPictureEdit();
            Properties.PropertiesChanged += (s, e) =>
            {
                switch (Properties.SizeMode)
                {
                    case PictureSizeMode.Stretch: SizeMode = PictureBoxSizeMode.StretchImage; break;
                    // Squeeze also enlarges small images here, whereas DevExpress only shrinks
                    // images larger than the box. StretchHorizontal and StretchVertical fall to
                    // the default and are centred unscaled instead of stretched along one axis.
                    case PictureSizeMode.Zoom:
                    case PictureSizeMode.Squeeze: SizeMode = PictureBoxSizeMode.Zoom; break;
                    default: SizeMode = PictureBoxSizeMode.CenterImage; break;
                }
                BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            };
        }

        public RepositoryItemPictureEdit Properties { get; }
    }

    /// <summary>One RadioButton per item, side by side when wider than high, else stacked.</summary>
    public class RadioGroup : Panel
    {
        private int _selectedIndex = -1;
        private bool _building;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup();
            Properties.PropertiesChanged += (s, e) => Build();
        }

        public RepositoryItemRadioGroup Properties { get; }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (value == _selectedIndex) return;
                _selectedIndex = value;
                _building = true;
                for (int i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == value;
                _building = false;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedIndexChanged;

        private void Build()
        {
            if (Properties.HasAppearance) Properties.Appearance.ApplyTo(this);
            BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            if (Controls.Count == Properties.Items.Count) return;
            _building = true;
            Controls.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                var button = new RadioButton { Text = Properties.Items[i].Description, Checked = i == _selectedIndex, AutoSize = false };
                button.CheckedChanged += (s, e) =>
                {
                    if (!_building && button.Checked) SelectedIndex = index;
                };
                Controls.Add(button);
            }
            _building = false;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int count = Controls.Count;
            if (count == 0) return;
            Rectangle area = DisplayRectangle;
            bool horizontal = area.Width > area.Height;
            for (int i = 0; i < count; i++)
            {
                Controls[i].Bounds = horizontal
                    ? new Rectangle(area.X + area.Width * i / count, area.Y, area.Width / count, area.Height)
                    : new Rectangle(area.X, area.Y + area.Height * i / count, area.Width, area.Height / count);
            }
        }
    }

    public class TrackBarControl : TrackBar
    {
        private int _value;

        public TrackBarControl() : this(new RepositoryItemTrackBar()) { }

        internal TrackBarControl(RepositoryItemTrackBar properties)
        {
            PropertiesCore = properties;
            properties.PropertiesChanged += (s, e) => ApplyProperties();
            ApplyProperties();
        }

        public RepositoryItemTrackBar Properties => PropertiesCore;

        /// <summary>The value as a boxed int.</summary>
        public object EditValue
        {
            get => Value;
            set
            {
                _value = Convert.ToInt32(value);
                base.Value = Math.Max(Minimum, Math.Min(Maximum, _value));
            }
        }

        public new int Value
        {
            get => base.Value;
            set => EditValue = value;
        }

        public event EventHandler EditValueChanged;

        internal RepositoryItemTrackBar PropertiesCore { get; }

        private void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        protected override void OnValueChanged(EventArgs e)
        {
            _value = base.Value;
            base.OnValueChanged(e);
            OnEditValueChanged();
        }

        private protected virtual void ApplyProperties()
        {
            RepositoryItemTrackBar p = PropertiesCore;
            int keep = _value;
            SetRange(p.Minimum, Math.Max(p.Minimum, p.Maximum));
            LargeChange = Math.Max(1, p.LargeChange);
            TickStyle = p.TickStyle;
            if (p.HasAppearance) p.Appearance.ApplyTo(this);
            base.Value = Math.Max(Minimum, Math.Min(Maximum, keep));
        }
    }

    public class ZoomTrackBarControl : TrackBarControl
    {
        public ZoomTrackBarControl() : base(new RepositoryItemZoomTrackBar()) { }

        public new RepositoryItemZoomTrackBar Properties => (RepositoryItemZoomTrackBar)PropertiesCore;

        private protected override void ApplyProperties()
        {
            Orientation = ((RepositoryItemZoomTrackBar)PropertiesCore).Orientation;
            base.ApplyProperties();
        }
    }

    /// <summary>Track bar with two thumbs; EditValue is the TrackBarRange between them.</summary>
    public class RangeTrackBarControl : Control, System.ComponentModel.ISupportInitialize
    {
        private const int ThumbWidth = 10;
        private TrackBarRange _range;
        private int _dragThumb = -1;

        public RangeTrackBarControl()
        {
            Properties = new RepositoryItemRangeTrackBar();
            Properties.PropertiesChanged += (s, e) =>
            {
                if (Properties.HasAppearance) Properties.Appearance.ApplyTo(this);
                EditValue = _range;
                Invalidate();
            };
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Size = new Size(200, 45);
        }

        public RepositoryItemRangeTrackBar Properties { get; }

        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }

        /// <summary>A TrackBarRange, kept inside Minimum..Maximum.</summary>
        public object EditValue
        {
            get => _range;
            set
            {
                var range = value is TrackBarRange r ? r : default(TrackBarRange);
                int min = Properties.Minimum, max = Math.Max(Properties.Minimum, Properties.Maximum);
                int low = Math.Max(min, Math.Min(max, range.Minimum));
                int high = Math.Max(low, Math.Min(max, range.Maximum));
                range = new TrackBarRange(low, high);
                if (range.Minimum == _range.Minimum && range.Maximum == _range.Maximum) return;
                _range = range;
                Invalidate();
                OnEditValueChanged();
            }
        }

        public event EventHandler EditValueChanged;

        protected virtual void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Height / 2;
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, ThumbWidth / 2, y - 2, Math.Max(0, Width - ThumbWidth), 4);
            int low = PositionOf(_range.Minimum), high = PositionOf(_range.Maximum);
            e.Graphics.FillRectangle(SystemBrushes.Highlight, low, y - 2, high - low, 4);
            foreach (int x in new[] { low, high })
            {
                var thumb = new Rectangle(x - ThumbWidth / 2, y - 9, ThumbWidth, 18);
                e.Graphics.FillRectangle(Enabled ? SystemBrushes.ControlLightLight : SystemBrushes.Control, thumb);
                e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, thumb);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int low = PositionOf(_range.Minimum), high = PositionOf(_range.Maximum);
                _dragThumb = Math.Abs(e.X - low) <= Math.Abs(e.X - high) && !(low == high && e.X > high) ? 0 : 1;
                MoveThumb(e.X);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_dragThumb >= 0) MoveThumb(e.X);
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _dragThumb = -1;
            base.OnMouseUp(e);
        }

        private void MoveThumb(int x)
        {
            int value = ValueAt(x);
            EditValue = _dragThumb == 0
                ? new TrackBarRange(Math.Min(value, _range.Maximum), _range.Maximum)
                : new TrackBarRange(_range.Minimum, Math.Max(value, _range.Minimum));
        }

        private int PositionOf(int value)
        {
            int span = Math.Max(1, Properties.Maximum - Properties.Minimum);
            return ThumbWidth / 2 + (Width - ThumbWidth) * (value - Properties.Minimum) / span;
        }

        private int ValueAt(int x)
        {
            int span = Math.Max(1, Properties.Maximum - Properties.Minimum);
            double fraction = (double)(x - ThumbWidth / 2) / Math.Max(1, Width - ThumbWidth);
            return Properties.Minimum + (int)Math.Round(Math.Max(0, Math.Min(1, fraction)) * span);
        }
    }
}

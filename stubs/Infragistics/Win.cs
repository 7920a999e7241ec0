// Stand-in for the Infragistics controls (Infragistics.Win): the appearance class and the enums the
// project sets. An Appearance given to a control colours it through WinForms, also when changed later.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum Alpha { Default, Transparent }
    public enum TextTrimming { Default, Word, EllipsisWord, WordWithLineLimit }
    public enum UIElementBorderStyle { Default, None }
    public enum EmbeddableElementDisplayStyle { Default, Office2003 }

    public class FontData
    {
        public string UnderlineAsString { get; set; }
    }

    public class Appearance
    {
        private Color _foreColor, _backColor;
        private Cursor _cursor;
        internal event EventHandler Changed;

        public Color ForeColor { get { return _foreColor; } set { _foreColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor { get { return _backColor; } set { _backColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Cursor Cursor { get { return _cursor; } set { _cursor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor2 { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor3DBase { get; set; }
        public Color ForeColorDisabled { get; set; }
        public FontData FontData { get; } = new FontData();
        public TextTrimming TextTrimming { get; set; }
        public string TextVAlignAsString { get; set; }
        /// <summary>An Image, or an index into the owner's image list.</summary>
        public object Image { get; set; }

        /// <summary>Colours the control now and whenever this appearance changes.</summary>
        internal static Appearance Attach(Control control, Appearance appearance)
        {
            EventHandler apply = (s, e) =>
            {
                if (!appearance.ForeColor.IsEmpty) control.ForeColor = appearance.ForeColor;
                if (!appearance.BackColor.IsEmpty) control.BackColor = appearance.BackColor;
                if (appearance.Cursor != null) control.Cursor = appearance.Cursor;
            };
            appearance.Changed += apply;
            apply(appearance, EventArgs.Empty);
            return appearance;
        }
    }
}

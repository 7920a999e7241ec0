// Stand-in for the Infragistics controls (Infragistics.Win.Misc, .UltraWinEditors, .FormattedLinkLabel,
// .UltraWinProgressBar): buttons, labels, group box, text editor, link label and progress bar, thin over
// the WinForms controls of the same kind.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxExpansionIndicator { Default, Near }
    public enum GroupBoxHeaderClickAction { Default, None }
    public enum GroupBoxViewStyle { Default, Office2003 }

    public class UltraButton : Button
    {
    }

    public class UltraLabel : Label
    {
        private Appearance _appearance;
        public Appearance Appearance { get { return _appearance ?? (_appearance = Appearance.Attach(this, new Appearance())); } set { _appearance = Appearance.Attach(this, value); } }
    }

    /// <summary>A group box whose header is its Text; it always shows its content.</summary>
    public class UltraExpandableGroupBox : GroupBox, ISupportInitialize
    {
        private Appearance _appearance, _headerAppearance;
        public Appearance Appearance { get { return _appearance; } set { _appearance = Appearance.Attach(this, value); } }
        public Appearance HeaderAppearance { get { return _headerAppearance; } set { _headerAppearance = Appearance.Attach(this, value); } }
        public Appearance ContentAreaAppearance { get; set; }
        public Appearance HeaderCollapsedAppearance { get; set; }
        public Appearance HeaderExpandedAppearance { get; set; }
        public Appearance HeaderHotTrackingAppearance { get; set; }
        /// <summary>
        /// ExpandedSize, ExpansionIndicator, HeaderClickAction, ShowFocus and ViewStyle are only
        /// stored in this stub, and clicking the header never collapses the box, unlike
        /// Infragistics.
        /// </summary>
        public Size ExpandedSize { get; set; }
        public GroupBoxExpansionIndicator ExpansionIndicator { get; set; }
        public GroupBoxHeaderClickAction HeaderClickAction { get; set; }
        public bool ShowFocus { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraExpandableGroupBoxPanel : Panel
    {
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        private Appearance _appearance;
        public Appearance Appearance { get { return _appearance; } set { _appearance = Appearance.Attach(this, value); } }
        /// <summary>
        /// Only stored, and drawing ignores it in this stub.
        /// </summary>
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public ScrollBars Scrollbars { get { return ScrollBars; } set { ScrollBars = value; } }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>Shows its Value as the label's text.</summary>
    public class UltraFormattedLinkLabel : Label
    {
        private Appearance _appearance;
        public Appearance Appearance { get { return _appearance; } set { _appearance = Appearance.Attach(this, value); } }
        public Appearance ActiveLinkAppearance { get; set; }
        public Appearance HotTrackLinkAppearance { get; set; }
        public Appearance LinkAppearance { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public new Size Padding { get { return new Size(base.Padding.Left, base.Padding.Top); } set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); } }
        /// <summary>
        /// Markup in Value is not parsed here, so it shows as literal text with no formatting or
        /// links, unlike Infragistics.
        /// </summary>
        public string Value { get { return Text; } set { Text = value; } }
        public bool WrapText { get { return !AutoEllipsis; } set { AutoEllipsis = !value; } }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    /// <summary>Minimum, Maximum, Step, Value, PerformStep and Refresh as a WinForms ProgressBar has them.</summary>
    public class UltraProgressBar : ProgressBar
    {
    }
}

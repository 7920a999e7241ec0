// Stand-in for DevExpress.XtraNavBar and DevExpress.XtraLayout (with .Utils): the navigation bar
// and layout control types that 007 calls, thin over a WinForms Panel that places the group
// containers and the layout items' controls and captions itself.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraNavBar
{
    /// <summary>
    /// Lays out plain WinForms panels in place of the DevExpress controls. NavBarControl stacks
    /// each group's optional 22-pixel caption above the group's container, computing the same
    /// offsets in OnLayout and OnPaint. LayoutControl walks Root's items recursively, offsetting
    /// nested groups, creating one caption Label per captioned item and placing the item's control
    /// after it.
    /// </summary>
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }

    public class NavBarGroupControlContainer : Panel
    {
    }

    public class NavBarGroup : Component
    {
        public string Caption { get; set; } = "";
        public string Name { get; set; }
        public NavBarGroupControlContainer ControlContainer { get; set; }
        public int GroupClientHeight { get; set; }
        public NavBarGroupStyle GroupStyle { get; set; }
        public bool NavigationPaneVisible { get; set; } = true;
    }

    public class NavBarGroupCollection : DXCollection<NavBarGroup>
    {
    }

    public class OptionsNavPane
    {
        public int ExpandedWidth { get; set; }
    }

    /// <summary>Shows the groups one below another: caption (if any), then the group's container.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        private const int CaptionHeight = 22;

        public NavBarControl()
        {
            AutoScroll = true;
        }

        public NavBarGroup ActiveGroup { get; set; }
        public NavBarGroupCollection Groups { get; } = new NavBarGroupCollection();
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int y = AutoScrollPosition.Y;
            foreach (NavBarGroup group in Groups)
            {
                if (group.Caption.Length > 0) y += CaptionHeight;
                if (group.ControlContainer == null) continue;
                int height = group.GroupClientHeight > 0 ? group.GroupClientHeight : group.ControlContainer.Height;
                group.ControlContainer.Bounds = new Rectangle(0, y, ClientSize.Width, height);
                y += height;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = AutoScrollPosition.Y;
            foreach (NavBarGroup group in Groups)
            {
                if (group.Caption.Length > 0)
                {
                    var bounds = new Rectangle(0, y, ClientSize.Width, CaptionHeight);
                    e.Graphics.FillRectangle(SystemBrushes.ControlDark, bounds);
                    TextRenderer.DrawText(e.Graphics, group.Caption, Font, bounds, SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                    y += CaptionHeight;
                }
                y += group.GroupClientHeight > 0 ? group.GroupClientHeight : group.ControlContainer?.Height ?? 0;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
}

// Namespaces that 007 only imports; each needs a type to exist.
namespace DevExpress.XtraLayout.Customization { internal static class NamespaceAnchor { } }

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        private LayoutVisibility _visibility;

        public string Name { get; set; }
        public string Text { get; set; } = "";
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public bool TextVisible { get; set; } = true;
        public LayoutVisibility Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                OnVisibilityChanged();
            }
        }

        internal virtual void OnVisibilityChanged() { }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Size TextSize { get; set; }
        public int TextToControlDistance { get; set; } = 5;

        internal Label Caption { get; set; }

        internal override void OnVisibilityChanged()
        {
            // Only Never hides an item in this stub. In DevExpress, OnlyInCustomization items are
            // also hidden outside customization mode, but here they stay visible.
            bool visible = Visibility != LayoutVisibility.Never;
            if (Control != null) Control.Visible = visible;
            if (Caption != null) Caption.Visible = visible;
        }
    }

    public class LayoutItemCollection : DXCollection<BaseLayoutItem>
    {
    }

    /// <summary>
    /// This stub never draws a group's frame or caption, whatever GroupBordersVisible holds.
    /// DevExpress shows both for a group whose borders are visible.
    /// </summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public LayoutItemCollection Items { get; } = new LayoutItemCollection();
    }

    /// <summary>Places each item's control at the item's bounds, after a caption label.</summary>
    public class LayoutControl : Panel, IStyleController, ISupportInitialize
    {
        private const int Indent = 2;
        private LayoutControlGroup _root;

        public LayoutControlGroup Root
        {
            get => _root;
            set { _root = value; PerformLayout(); }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_root != null) Arrange(_root, _root.Location);
        }

        private void Arrange(LayoutControlGroup group, Point origin)
        {
            foreach (BaseLayoutItem item in group.Items)
            {
                var at = new Point(origin.X + item.Location.X + Indent, origin.Y + item.Location.Y + Indent);
                if (item is LayoutControlGroup inner)
                {
                    Arrange(inner, at);
                    continue;
                }
                if (!(item is LayoutControlItem controlItem) || controlItem.Control == null) continue;
                bool visible = controlItem.Visibility != LayoutVisibility.Never;
                int textWidth = 0;
                if (controlItem.TextVisible && controlItem.Text.Length > 0)
                {
                    if (controlItem.Caption == null)
                    {
                        controlItem.Caption = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
                        Controls.Add(controlItem.Caption);
                    }
                    textWidth = controlItem.TextSize.Width > 0 ? controlItem.TextSize.Width : TextRenderer.MeasureText(controlItem.Text, Font).Width;
                    controlItem.Caption.Text = controlItem.Text;
                    controlItem.Caption.Bounds = new Rectangle(at.X, at.Y, textWidth, item.Size.Height);
                    controlItem.Caption.Visible = visible;
                    textWidth += controlItem.TextToControlDistance;
                }
                controlItem.Control.Visible = visible;
                controlItem.Control.Bounds = new Rectangle(at.X + textWidth, at.Y + 2, Math.Max(0, item.Size.Width - textWidth - Indent), Math.Max(0, item.Size.Height - 4));
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

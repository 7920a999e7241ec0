// Stand-in for DevExpress.XtraBars (with .ViewInfo and .Ribbon): the bar manager, bar items,
// PopupMenu (shown as a ContextMenuStrip), PopupControlContainer (shown in a ToolStripDropDown) and
// the backstage view that 007 calls. Bars themselves are kept but not drawn; 007's are hidden.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.ViewInfo;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    [Flags]
    public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public class ItemClickEventArgs : EventArgs
    {
        internal ItemClickEventArgs(BarItem item) { Item = item; }

        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        internal BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
    }

    public class BarItem : Component
    {
        public string Caption { get; set; } = "";
        public int Id { get; set; }
        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public BarItemLinkCollection Links { get; } = new BarItemLinkCollection();
        public event ItemClickEventHandler ItemClick;

        internal void OnItemClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarSubItem : BarItem
    {
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public class BarCollection : DXCollection<Bar>
    {
    }

    public class BarItemCollection : DXCollection<BarItem>
    {
    }

    /// <summary>Edge area for docked bars; takes no room, since no bar of 007 is shown.</summary>
    public class BarDockControl : Control
    {
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) height = 0;
            if (Dock == DockStyle.Left || Dock == DockStyle.Right) width = 0;
            base.SetBoundsCore(x, y, width, height, specified);
        }
    }

    public class BarManager : Component, IDXMenuManager, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        public BarCollection Bars { get; } = new BarCollection();
        public Collection<BarDockControl> DockControls { get; } = new Collection<BarDockControl>();
        public BarItemCollection Items { get; } = new BarItemCollection();
        /// <summary>
        /// Form is only stored here and nothing is placed on it, whereas DevExpress's BarManager
        /// docks its bar dock controls on that form and shows its bars there.
        /// </summary>
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public interface IPopup
    {
        Control PopupForm { get; }
    }

    /// <summary>Menu of bar item links, shown as a ContextMenuStrip.</summary>
    public class PopupMenu : Component, IDXDropDownControl, ISupportInitialize
    {
        private readonly List<BarItemLink> _links = new List<BarItemLink>();
        private MenuPopup _popup;

        public PopupMenu() { }

        public PopupMenu(IContainer container)
        {
            container?.Add(this);
        }

        public PopupMenu(BarManager manager)
        {
            Manager = manager;
        }

        public BarManager Manager { get; set; }
        public string Name { get; set; }

        /// <summary>The open (or last opened) menu window.</summary>
        protected IPopup SubControl => _popup;

        public BarItemLink AddItem(BarItem item)
        {
            var link = new BarItemLink(item);
            item.Links.Add(link);
            _links.Add(link);
            return link;
        }

        /// <summary>Screen position of the menu for the given screen point.</summary>
        protected virtual LocationInfo CalcLocationInfo(Point p) => new LocationInfo(p);

        /// <summary>Opens the menu at pos, relative to control.</summary>
        protected virtual void ShowDXDropDownControlCore(Control control, Point pos)
        {
            var strip = new ContextMenuStrip();
            foreach (BarItemLink link in _links)
            {
                if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                BarItemLink current = link;
                strip.Items.Add(link.Item.Caption, null, (s, e) => current.Item.OnItemClick());
            }
            strip.Closed += (s, e) => strip.BeginInvoke(new Action(strip.Dispose));
            strip.Size = strip.GetPreferredSize(Size.Empty);
            _popup = new MenuPopup(strip);
            LocationInfo location = CalcLocationInfo(control.PointToScreen(pos));
            strip.Show(location.Location);
        }

        internal void ShowFrom(Control control, Point pos) => ShowDXDropDownControlCore(control, pos);

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        private sealed class MenuPopup : IPopup
        {
            public MenuPopup(Control form) { PopupForm = form; }
            public Control PopupForm { get; }
        }
    }

    /// <summary>Control that a DropDownButton drops down; CloseUp fires when it closes.</summary>
    public class PopupControlContainer : UserControl, IDXDropDownControl
    {
        private ToolStripDropDown _dropDown;
        private ToolStripControlHost _host;

        public event EventHandler CloseUp;

        internal void ShowFrom(Control control, Point pos)
        {
            if (_dropDown == null)
            {
                _host = new ToolStripControlHost(this) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
                _dropDown = new ToolStripDropDown { Padding = Padding.Empty };
                _dropDown.Items.Add(_host);
                _dropDown.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            }
            _host.Size = Size;
            _dropDown.Show(control, pos);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _dropDown?.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars.ViewInfo
{
    public class LocationInfo
    {
        public LocationInfo(Point location) { Location = location; }
        public Point Location { get; }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonControlColorScheme { Default, Yellow, Blue, Green, Orange, DarkBlue, Teal, Purple, Red }

    public class BackstageViewItem : Component
    {
        public string Caption { get; set; } = "";
        public string Name { get; set; }
    }

    public class BackstageViewTabItem : BackstageViewItem
    {
        public Control ContentControl { get; set; }
        public bool Selected { get; set; }
    }

    public class BackstageViewButtonItem : BackstageViewItem
    {
    }

    public class BackstageViewItemSeparator : BackstageViewItem
    {
    }

    public class BackstageViewClientControl : Panel
    {
    }

    public class BackstageViewItemCollection : Collection<BackstageViewItem>
    {
        internal event EventHandler Changed;

        protected override void InsertItem(int index, BackstageViewItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Tab items as buttons in a left column; the selected tab's content fills the rest.</summary>
    public class BackstageViewControl : Control
    {
        private const int MenuWidth = 150;
        private readonly FlowLayoutPanel _menu = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false };
        private BackstageViewTabItem _selectedTab;

        public BackstageViewControl()
        {
            Controls.Add(_menu);
            Items.Changed += (s, e) =>
            {
                if (IsHandleCreated) BuildMenu();
            };
        }

        public RibbonControlColorScheme ColorScheme { get; set; }
        public BackstageViewItemCollection Items { get; } = new BackstageViewItemCollection();

        public BackstageViewTabItem SelectedTab
        {
            get => _selectedTab;
            set
            {
                _selectedTab = value;
                foreach (BackstageViewItem item in Items)
                {
                    if (item is BackstageViewTabItem tab) tab.Selected = tab == value;
                }
                PerformLayout();
            }
        }

        public int SelectedTabIndex
        {
            get => _selectedTab == null ? -1 : Items.IndexOf(_selectedTab);
            set => SelectedTab = value >= 0 && value < Items.Count ? Items[value] as BackstageViewTabItem : null;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            _menu.Bounds = new Rectangle(0, 0, MenuWidth, Height);
            foreach (BackstageViewItem item in Items)
            {
                if (!(item is BackstageViewTabItem tab) || tab.ContentControl == null) continue;
                tab.ContentControl.Visible = tab == _selectedTab;
                if (tab == _selectedTab)
                    tab.ContentControl.Bounds = new Rectangle(MenuWidth, 0, Math.Max(0, Width - MenuWidth), Height);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BuildMenu();
        }

        private void BuildMenu()
        {
            _menu.Controls.Clear();
            foreach (BackstageViewItem item in Items)
            {
                if (item is BackstageViewItemSeparator)
                {
                    _menu.Controls.Add(new Label { Height = 2, Width = MenuWidth - 8, BorderStyle = BorderStyle.Fixed3D });
                    continue;
                }
                // A BackstageViewButtonItem becomes a button that does nothing when clicked,
                // whereas in DevExpress clicking it raises the item's ItemClick event.
                var button = new Button { Text = item.Caption, Width = MenuWidth - 8, FlatStyle = FlatStyle.Flat };
                if (item is BackstageViewTabItem tab) button.Click += (s, e) => SelectedTab = tab;
                _menu.Controls.Add(button);
            }
        }
    }
}

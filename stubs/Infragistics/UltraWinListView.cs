// Stand-in for the Infragistics controls (Infragistics.Win.UltraWinListView): UltraListView shows its items
// and the sub-item columns visible in the details view, thin over a WinForms ListView in details view.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { Details }
    /// <summary>
    /// There is no Ascending member in this stub. Sort orders only descending, and setting None
    /// leaves the current order as it is.
    /// </summary>
    public enum Sorting { None, Descending }

    public class UltraListViewItemSettings
    {
        private readonly ListView _list;
        internal UltraListViewItemSettings(ListView list) { _list = list; }
        public DefaultableBoolean AllowEdit { get { return _list.LabelEdit ? DefaultableBoolean.True : DefaultableBoolean.False; } set { _list.LabelEdit = value == DefaultableBoolean.True; } }
        public bool SubItemsVisibleInToolTipByDefault { get; set; }
    }

    public class UltraListViewDetailsViewSettings
    {
        private readonly ListView _list;
        internal UltraListViewDetailsViewSettings(ListView list) { _list = list; }
        public bool FullRowSelect { get { return _list.FullRowSelect; } set { _list.FullRowSelect = value; } }
        public bool SubItemColumnsVisibleByDefault { get; set; } = true;
    }

    public class UltraListViewTilesViewSettings
    {
        public bool SubItemsVisibleByDefault { get; set; }
    }

    public class UltraListViewMainColumn
    {
        private readonly UltraListView _owner;
        internal readonly ColumnHeader Header = new ColumnHeader();
        private Sorting _sorting;
        internal UltraListViewMainColumn(UltraListView owner) { _owner = owner; }
        public string Key { get; set; }
        public string Text { get { return Header.Text; } set { Header.Text = value; } }
        public int Width { get { return Header.Width; } set { Header.Width = value; } }
        /// <summary>Sorts the items by their value.</summary>
        public Sorting Sorting { get { return _sorting; } set { _sorting = value; _owner.Sort(); } }
    }

    public class UltraListViewSubItemColumn
    {
        private readonly UltraListView _owner;
        private DefaultableBoolean _visibleInDetailsView;
        internal readonly ColumnHeader Header = new ColumnHeader();
        internal UltraListViewSubItemColumn(UltraListView owner, string key) { _owner = owner; Key = key; Header.Text = key; }
        public string Key { get; }
        public int Width { get { return Header.Width; } set { Header.Width = value; } }
        public DefaultableBoolean VisibleInDetailsView { get { return _visibleInDetailsView; } set { _visibleInDetailsView = value; _owner.ShowColumns(); } }
        public DefaultableBoolean VisibleInTilesView { get; set; }
        public DefaultableBoolean VisibleInToolTip { get; set; }
        internal bool Visible => VisibleInDetailsView == DefaultableBoolean.Default ? _owner.ViewSettingsDetails.SubItemColumnsVisibleByDefault : VisibleInDetailsView == DefaultableBoolean.True;
    }

    public class UltraListViewSubItemColumnsCollection : List<UltraListViewSubItemColumn>
    {
        private readonly UltraListView _owner;
        internal UltraListViewSubItemColumnsCollection(UltraListView owner) { _owner = owner; }
        public UltraListViewSubItemColumn Add(string key)
        {
            UltraListViewSubItemColumn column = new UltraListViewSubItemColumn(_owner, key);
            Add(column);
            _owner.ShowColumns();
            return column;
        }
        public UltraListViewSubItemColumn this[string key] => this.First(c => c.Key == key);
    }

    public class UltraListViewSubItem
    {
        private readonly UltraListViewItem _item;
        private object _value;
        internal UltraListViewSubItem(UltraListViewItem item, UltraListViewSubItemColumn column) { _item = item; Column = column; }
        internal UltraListViewSubItemColumn Column { get; }
        public object Value { get { return _value; } set { _value = value; _item.Show(); } }
    }

    public class UltraListViewSubItemsCollection
    {
        private readonly UltraListViewItem _item;
        private readonly Dictionary<string, UltraListViewSubItem> _subItems = new Dictionary<string, UltraListViewSubItem>();
        internal UltraListViewSubItemsCollection(UltraListViewItem item) { _item = item; }
        public UltraListViewSubItem this[string key]
        {
            get
            {
                UltraListViewSubItem subItem;
                if (!_subItems.TryGetValue(key, out subItem))
                    _subItems[key] = subItem = new UltraListViewSubItem(_item, _item.Owner.SubItemColumns[key]);
                return subItem;
            }
        }
        internal string Text(UltraListViewSubItemColumn column) => _subItems.TryGetValue(column.Key, out var s) ? Convert.ToString(s.Value) : "";
    }

    public class UltraListViewItem
    {
        internal readonly ListViewItem ViewItem = new ListViewItem();
        internal UltraListViewItem(UltraListView owner, string key, object value)
        {
            Owner = owner; Key = key; Value = value; SubItems = new UltraListViewSubItemsCollection(this);
            ViewItem.Tag = this;
            Show();
        }
        internal UltraListView Owner { get; }
        public string Key { get; }
        public object Value { get; }
        /// <summary>
        /// Never applied to the list view row in this stub, so it does not colour the item.
        /// </summary>
        public Appearance Appearance { get; } = new Appearance();
        public UltraListViewSubItemsCollection SubItems { get; }

        /// <summary>Writes the value and the sub-items of the visible columns into the list view row.</summary>
        internal void Show()
        {
            ViewItem.SubItems.Clear();
            ViewItem.Text = Convert.ToString(Value);
            foreach (UltraListViewSubItemColumn column in Owner.SubItemColumns.Where(c => c.Visible))
                ViewItem.SubItems.Add(SubItems.Text(column));
            ViewItem.ToolTipText = string.Join("\n", Owner.SubItemColumns.Where(c => c.VisibleInToolTip == DefaultableBoolean.True || (c.VisibleInToolTip == DefaultableBoolean.Default && Owner.ItemSettings.SubItemsVisibleInToolTipByDefault))
                .Select(c => c.Key + ": " + SubItems.Text(c)));
        }
    }

    public class UltraListViewItemsCollection : List<UltraListViewItem>
    {
        private readonly UltraListView _owner;
        internal UltraListViewItemsCollection(UltraListView owner) { _owner = owner; }
        public UltraListViewItem Add(string key, object value)
        {
            UltraListViewItem item = new UltraListViewItem(_owner, key, value);
            Add(item);
            _owner.List.Items.Add(item.ViewItem);
            return item;
        }
        public new void Clear()
        {
            base.Clear();
            _owner.List.Items.Clear();
        }
    }

    public class ItemDoubleClickEventArgs : EventArgs
    {
        public ItemDoubleClickEventArgs(UltraListViewItem item) { Item = item; }
        public UltraListViewItem Item { get; }
    }

    public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);

    public class UltraListView : Control, ISupportInitialize
    {
        internal readonly ListView List = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, ShowItemToolTips = true, HideSelection = false };

        public UltraListView()
        {
            ItemSettings = new UltraListViewItemSettings(List);
            ViewSettingsDetails = new UltraListViewDetailsViewSettings(List);
            MainColumn = new UltraListViewMainColumn(this);
            SubItemColumns = new UltraListViewSubItemColumnsCollection(this);
            Items = new UltraListViewItemsCollection(this);
            Controls.Add(List);
            List.Columns.Add(MainColumn.Header);
            List.DoubleClick += (s, e) =>
            {
                if (List.SelectedItems.Count > 0) ItemDoubleClick?.Invoke(this, new ItemDoubleClickEventArgs((UltraListViewItem)List.SelectedItems[0].Tag));
            };
        }

        public event ItemDoubleClickEventHandler ItemDoubleClick;
        /// <summary>
        /// Only stored: the list always shows the details view, and neither ViewSettingsTiles nor
        /// VisibleInTilesView has any effect here, unlike Infragistics.
        /// </summary>
        public UltraListViewStyle View { get; set; }
        public UltraListViewItemSettings ItemSettings { get; }
        public UltraListViewDetailsViewSettings ViewSettingsDetails { get; }
        public UltraListViewTilesViewSettings ViewSettingsTiles { get; } = new UltraListViewTilesViewSettings();
        public UltraListViewMainColumn MainColumn { get; }
        public UltraListViewSubItemColumnsCollection SubItemColumns { get; }
        /// <summary>In the order the list view shows them (after a sort, sorted).</summary>
        public UltraListViewItemsCollection Items { get; }

        internal void ShowColumns()
        {
            while (List.Columns.Count > 1) List.Columns.RemoveAt(1);
            foreach (UltraListViewSubItemColumn column in SubItemColumns.Where(c => c.Visible)) List.Columns.Add(column.Header);
            foreach (UltraListViewItem item in Items) item.Show();
        }

        internal void Sort()
        {
            if (MainColumn.Sorting == Sorting.None) return;
            Items.Sort((a, b) => Comparer<object>.Default.Compare(b.Value, a.Value));
            List.Items.Clear();
            List.Items.AddRange(Items.Select(i => i.ViewItem).ToArray());
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

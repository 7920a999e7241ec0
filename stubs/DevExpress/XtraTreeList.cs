// Stand-in for DevExpress.XtraTreeList (with .Nodes and .Columns): a TreeList drawn by itself on a
// scrollable WinForms control. Nodes come from a virtual data source (TreeList.IVirtualTreeListData)
// or from a list with KeyFieldName/ParentFieldName; check boxes, state images, node styles and
// popup-container cells raise the events 007 subscribes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Draws a tree by hand on a scrollable control. Nodes are built from a virtual data object's
    /// child lists, or from a flat list linked by key and parent fields. They are flattened into
    /// the expanded rows and painted one fixed-height row at a time: indent, expand box, check box,
    /// state image, then the column cells, with the later columns anchored to the right. Setting
    /// the data source or the field names rebuilds the nodes, RefreshDataSource carries check,
    /// expand and image state over by record, and BeginUpdate/EndUpdate defer the row rebuild.
    /// Clicks are mapped to rows and columns with the same geometry as painting, and toggle
    /// expansion or checks or open a popup container.
    /// </summary>
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public class VirtualTreeGetChildNodesInfo
    {
        internal VirtualTreeGetChildNodesInfo() { }
        public IList Children { get; set; }
    }

    public class VirtualTreeGetCellValueInfo
    {
        internal VirtualTreeGetCellValueInfo(TreeListColumn column) { Column = column; }
        public TreeListColumn Column { get; }
        public object CellData { get; set; }
    }

    /// <summary>Argument of VirtualTreeSetCellValue; never raised, since no tree cell of 007 is editable.</summary>
    public class VirtualTreeSetCellValueInfo
    {
        internal VirtualTreeSetCellValueInfo() { }
    }

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }

    public class CheckNodeEventArgs : NodeEventArgs
    {
        internal CheckNodeEventArgs(TreeListNode node, CheckState state) : base(node) { State = state; }
        public CheckState State { get; set; }
    }

    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        internal BeforeCollapseEventArgs(TreeListNode node) : base(node) { }
        public bool CanCollapse { get; set; } = true;
    }

    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public class GetStateImageEventArgs : NodeEventArgs
    {
        internal GetStateImageEventArgs(TreeListNode node) : base(node) { }
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        internal GetCustomNodeCellStyleEventArgs(TreeListNode node, AppearanceObject appearance) : base(node) { Appearance = appearance; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class CustomDrawNodeCheckBoxEventArgs : NodeEventArgs
    {
        internal CustomDrawNodeCheckBoxEventArgs(TreeListNode node, CheckObjectInfoArgs objectArgs) : base(node) { ObjectArgs = objectArgs; }
        public CheckObjectInfoArgs ObjectArgs { get; }
    }

    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListNode node, TreeListColumn column)
        {
            Node = node;
            Column = column;
        }

        public TreeListNode Node { get; }
        internal TreeListColumn Column { get; }
    }

    /// <summary>
    /// Only the BackColor of Row and FocusedRow is read by this stub. The other appearances have no
    /// effect, whereas DevExpress applies them to the rows or cells they name (the even and odd
    /// ones when its view options enable them).
    /// </summary>
    public class TreeListAppearanceCollection
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    public class TreeListOptionsBehavior
    {
        /// <summary>
        /// Never read here: a click only flips between Checked and Unchecked. In DevExpress, with
        /// this set, a click also passes through the indeterminate state.
        /// </summary>
        public bool AllowIndeterminateCheckState { get; set; }
    }

    public class TreeListOptionsView
    {
        public bool ShowButtons { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        /// <summary>
        /// Stored only: this stub draws no indicator column. DevExpress shows one left of the rows
        /// when this is true.
        /// </summary>
        public bool ShowIndicator { get; set; } = true;
        /// <summary>
        /// Stored only: no vertical lines are drawn between cells here, unlike DevExpress, which
        /// draws them when this is true.
        /// </summary>
        public bool ShowVertLines { get; set; } = true;
    }

    /// <summary>The selected nodes: the focused node, since the stand-in selects one node.</summary>
    public class TreeListMultiSelection
    {
        private readonly TreeList _treeList;

        internal TreeListMultiSelection(TreeList treeList) { _treeList = treeList; }

        public int Count => _treeList.FocusedNode != null ? 1 : 0;
        public TreeListNode this[int index] => index == 0 ? _treeList.FocusedNode : null;
    }

    public class TreeList : ScrollableControl, ISupportInitialize
    {
        private const int Indent = 18, BoxSize = 14;
        private readonly List<TreeListNode> _visibleNodes = new List<TreeListNode>();
        private object _dataSource;
        private string _keyFieldName = "ID", _parentFieldName = "ParentID";
        private TreeListNode _focusedNode;
        private int _updateCount;
        private ToolStripDropDown _popup;

        /// <summary>Data object whose children, cells and cell edits the virtual tree reads.</summary>
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            Selection = new TreeListMultiSelection(this);
            AutoScroll = true;
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public DevExpress.XtraGrid.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraGrid.RepositoryItemCollection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public object StateImageList { get; set; }
        public TreeListNodes Nodes { get; }
        public TreeListMultiSelection Selection { get; }

        public event GetStateImageEventHandler GetStateImage;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;

        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                LoadNodes(false);
            }
        }

        public string KeyFieldName
        {
            get => _keyFieldName;
            set
            {
                _keyFieldName = value ?? "";
                if (!(_dataSource is IVirtualTreeListData)) LoadNodes(false);
            }
        }

        public string ParentFieldName
        {
            get => _parentFieldName;
            set
            {
                _parentFieldName = value ?? "";
                if (!(_dataSource is IVirtualTreeListData)) LoadNodes(false);
            }
        }

        public TreeListNode FocusedNode
        {
            get => _focusedNode;
            set
            {
                if (_focusedNode == value) return;
                _focusedNode = value;
                Invalidate();
            }
        }

        private int RowHeight => Math.Max(18, Font.Height + 6);
        private int HeaderHeight => OptionsView.ShowColumns ? RowHeight : 0;

        public void BeginUpdate() => _updateCount++;

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            if (_updateCount == 0) UpdateRows();
        }

        public void ClearNodes()
        {
            Nodes.Clear();
            _focusedNode = null;
            UpdateRows();
        }

        /// <summary>Reloads the nodes; records seen before keep their check, expand and image state.</summary>
        public void RefreshDataSource() => LoadNodes(true);

        public void ExpandAll() => SetExpanded(Nodes, true);

        public void CollapseAll() => SetExpanded(Nodes, false);

        public object GetDataRecordByNode(TreeListNode node) => node?.Record;

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            int row = (pt.Y - AutoScrollPosition.Y - HeaderHeight) / RowHeight;
            if (pt.Y < HeaderHeight || row < 0 || row >= _visibleNodes.Count) return new TreeListHitInfo(null, null);
            TreeListNode node = _visibleNodes[row];
            return new TreeListHitInfo(node, ColumnBounds(node).FirstOrDefault(c => c.Value.Left <= pt.X && pt.X < c.Value.Right).Key);
        }

        internal void NodeChanged(bool structure)
        {
            if (structure) UpdateRows();
            else if (_updateCount == 0) Invalidate();
        }

        /// <summary>Asks BeforeCollapse; false when a handler forbids collapsing.</summary>
        internal bool CanCollapse(TreeListNode node)
        {
            var e = new BeforeCollapseEventArgs(node);
            BeforeCollapse?.Invoke(this, e);
            return e.CanCollapse;
        }

        private void LoadNodes(bool keepStates)
        {
            var states = new Dictionary<object, TreeListNode>();
            if (keepStates) Collect(Nodes, states);
            object focused = _focusedNode?.Record;
            Nodes.Clear();
            _focusedNode = null;
            if (_dataSource is IVirtualTreeListData root)
            {
                AddVirtualChildren(Nodes, root, states);
            }
            else if (_dataSource != null)
            {
                IList list = _dataSource is IListSource source ? source.GetList() : _dataSource as IList;
                if (list != null) AddBoundRecords(list, states);
            }
            if (focused != null) _focusedNode = FindNode(Nodes, focused);
            UpdateRows();
        }

        private void AddVirtualChildren(TreeListNodes nodes, IVirtualTreeListData data, Dictionary<object, TreeListNode> states)
        {
            var info = new VirtualTreeGetChildNodesInfo();
            data.VirtualTreeGetChildNodes(info);
            if (info.Children == null) return;
            foreach (object child in info.Children)
            {
                TreeListNode node = nodes.AddRecord(child, states);
                if (child is IVirtualTreeListData childData) AddVirtualChildren(node.Nodes, childData, states);
            }
        }

        private void AddBoundRecords(IList list, Dictionary<object, TreeListNode> states)
        {
            var byKey = new Dictionary<object, TreeListNode>();
            var parents = new List<KeyValuePair<TreeListNode, object>>();
            foreach (object record in list)
            {
                var node = new TreeListNode(this, record);
                node.CopyState(record, states);
                object key = ReadField(record, _keyFieldName);
                if (key != null && !byKey.ContainsKey(key)) byKey[key] = node;
                parents.Add(new KeyValuePair<TreeListNode, object>(node, ReadField(record, _parentFieldName)));
            }
            foreach (KeyValuePair<TreeListNode, object> pair in parents)
            {
                TreeListNode parent = pair.Value != null && byKey.TryGetValue(pair.Value, out TreeListNode found) && found != pair.Key ? found : null;
                (parent?.Nodes ?? Nodes).Add(pair.Key);
            }
        }

        private static object ReadField(object record, string field)
        {
            if (record == null || string.IsNullOrEmpty(field)) return null;
            return TypeDescriptor.GetProperties(record).Find(field, true)?.GetValue(record);
        }

        private static void Collect(TreeListNodes nodes, Dictionary<object, TreeListNode> states)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Record != null && !states.ContainsKey(node.Record)) states[node.Record] = node;
                Collect(node.Nodes, states);
            }
        }

        private static TreeListNode FindNode(TreeListNodes nodes, object record)
        {
            foreach (TreeListNode node in nodes)
            {
                if (Equals(node.Record, record)) return node;
                TreeListNode found = FindNode(node.Nodes, record);
                if (found != null) return found;
            }
            return null;
        }

        private void SetExpanded(TreeListNodes nodes, bool expanded)
        {
            BeginUpdate();
            foreach (TreeListNode node in nodes)
            {
                node.Expanded = expanded;
                SetExpanded(node.Nodes, expanded);
            }
            EndUpdate();
        }

        private void UpdateRows()
        {
            if (_updateCount > 0) return;
            _visibleNodes.Clear();
            AddVisible(Nodes);
            AutoScrollMinSize = new Size(0, HeaderHeight + _visibleNodes.Count * RowHeight);
            Invalidate();
        }

        private void AddVisible(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                _visibleNodes.Add(node);
                if (node.Expanded) AddVisible(node.Nodes);
            }
        }

        private IEnumerable<TreeListColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        /// <summary>Cell bounds of the visible columns in a node's row; the first column takes the rest.</summary>
        private List<KeyValuePair<TreeListColumn, Rectangle>> ColumnBounds(TreeListNode node)
        {
            var result = new List<KeyValuePair<TreeListColumn, Rectangle>>();
            List<TreeListColumn> columns = VisibleColumns.ToList();
            int top = node == null ? 0 : HeaderHeight + _visibleNodes.IndexOf(node) * RowHeight + AutoScrollPosition.Y;
            int right = ClientSize.Width;
            for (int i = columns.Count - 1; i >= 1; i--)
            {
                int width = Math.Max(columns[i].MinWidth, columns[i].Width);
                result.Insert(0, new KeyValuePair<TreeListColumn, Rectangle>(columns[i], new Rectangle(right - width, top, width, RowHeight)));
                right -= width;
            }
            int left = node == null ? 0 : ContentLeft(node);
            if (columns.Count > 0) result.Insert(0, new KeyValuePair<TreeListColumn, Rectangle>(columns[0], new Rectangle(left, top, Math.Max(0, right - left), RowHeight)));
            return result;
        }

        private int ContentLeft(TreeListNode node)
        {
            int x = node.Level * Indent + (OptionsView.ShowButtons ? Indent : 4);
            if (OptionsView.ShowCheckBoxes) x += BoxSize + 4;
            if (StateImage(node.StateImageIndex) != null) x += StateImage(node.StateImageIndex).Width + 2;
            return x;
        }

        private Image StateImage(int index)
        {
            if (index < 0) return null;
            if (StateImageList is ImageCollection collection) return collection.GetImage(index);
            return StateImageList is ImageList list && index < list.Images.Count ? list.Images[index] : null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_updateCount > 0) return;
            Graphics g = e.Graphics;
            int height = RowHeight;
            for (int row = 0; row < _visibleNodes.Count; row++)
            {
                int top = HeaderHeight + row * height + AutoScrollPosition.Y;
                if (top + height < 0 || top > ClientSize.Height) continue;
                PaintNode(g, _visibleNodes[row], top, height);
            }
            if (HeaderHeight > 0)
            {
                foreach (KeyValuePair<TreeListColumn, Rectangle> cell in ColumnBounds(null))
                {
                    var bounds = new Rectangle(cell.Value.X, 0, cell.Value.Width, HeaderHeight);
                    g.FillRectangle(SystemBrushes.Control, bounds);
                    g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(g, cell.Key.Caption, Font, bounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }

        private void PaintNode(Graphics g, TreeListNode node, int top, int height)
        {
            bool focused = node == _focusedNode;
            AppearanceObject rowAppearance = focused ? Appearance.FocusedRow : Appearance.Row;
            Color back = !rowAppearance.BackColor.IsEmpty ? rowAppearance.BackColor : focused ? SystemColors.Highlight : BackColor;
            using (var brush = new SolidBrush(back)) g.FillRectangle(brush, 0, top, ClientSize.Width, height);
            int x = node.Level * Indent;
            if (OptionsView.ShowButtons && node.HasChildren)
            {
                var box = new Rectangle(x + (Indent - 9) / 2, top + (height - 9) / 2, 8, 8);
                g.DrawRectangle(SystemPens.ControlDarkDark, box);
                g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                if (!node.Expanded) g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }
            x += OptionsView.ShowButtons ? Indent : 4;
            if (OptionsView.ShowCheckBoxes)
            {
                PaintCheckBox(g, node, new Rectangle(x, top + (height - BoxSize) / 2, BoxSize, BoxSize));
                x += BoxSize + 4;
            }
            GetStateImage?.Invoke(this, new GetStateImageEventArgs(node));
            Image stateImage = StateImage(node.StateImageIndex);
            if (stateImage != null) g.DrawImage(stateImage, x, top + (height - stateImage.Height) / 2, stateImage.Width, stateImage.Height);
            foreach (KeyValuePair<TreeListColumn, Rectangle> cell in ColumnBounds(node))
            {
                var appearance = new AppearanceObject { Font = Font };
                NodeCellStyle?.Invoke(this, new GetCustomNodeCellStyleEventArgs(node, appearance));
                Color fore = !appearance.ForeColor.IsEmpty ? appearance.ForeColor : focused && rowAppearance.BackColor.IsEmpty ? SystemColors.HighlightText : ForeColor;
                TextOptions options = cell.Key.AppearanceCell.TextOptions;
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis
                    | (options.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : options.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
                TextRenderer.DrawText(g, Convert.ToString(GetCellValue(node, cell.Key)), appearance.Font, cell.Value, fore, flags);
                if (cell.Key.ColumnEdit is RepositoryItemPopupBase && ShowsButton(cell.Key, focused))
                    ControlPaint.DrawComboButton(g, ButtonBounds(cell.Value), ButtonState.Normal);
            }
            if (!VisibleColumns.Any())
            {
                object text = ReadField(node.Record, "Caption") ?? node.Record;
                var bounds = new Rectangle(ContentLeft(node), top, Math.Max(0, ClientSize.Width - ContentLeft(node)), height);
                TextRenderer.DrawText(g, Convert.ToString(text), Font, bounds, focused && rowAppearance.BackColor.IsEmpty ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            if (OptionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlLight, 0, top + height - 1, ClientSize.Width, top + height - 1);
        }

        private void PaintCheckBox(Graphics g, TreeListNode node, Rectangle box)
        {
            var args = new CheckObjectInfoArgs();
            CustomDrawNodeCheckBox?.Invoke(this, new CustomDrawNodeCheckBoxEventArgs(node, args));
            Image image = args.CheckStyle != CheckStyles.UserDefined ? null
                : node.CheckState == CheckState.Checked ? args.PictureChecked
                : node.CheckState == CheckState.Unchecked ? args.PictureUnchecked : args.PictureGrayed;
            if (image != null)
                g.DrawImage(image, box.X + (box.Width - image.Width) / 2, box.Y + (box.Height - image.Height) / 2, image.Width, image.Height);
            else
                ControlPaint.DrawCheckBox(g, box, node.CheckState == CheckState.Checked ? ButtonState.Checked : node.CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal);
        }

        private bool ShowsButton(TreeListColumn column, bool focused)
        {
            ShowButtonModeEnum mode = column.ShowButtonMode != ShowButtonModeEnum.Default ? column.ShowButtonMode : ShowButtonMode;
            // Every mode except ShowAlways, including ShowForFocusedCell and ShowOnlyInEditor,
            // shows the button in each popup cell of the focused row. DevExpress limits these
            // modes to the focused cell or to an open editor.
            return mode == ShowButtonModeEnum.ShowAlways || focused;
        }

        private static Rectangle ButtonBounds(Rectangle cell) =>
            new Rectangle(cell.Right - Math.Min(cell.Width, 18), cell.Y + 1, Math.Min(cell.Width, 18), cell.Height - 2);

        private object GetCellValue(TreeListNode node, TreeListColumn column)
        {
            if (node.Record is IVirtualTreeListData data)
            {
                var info = new VirtualTreeGetCellValueInfo(column);
                data.VirtualTreeGetCellValue(info);
                return info.CellData;
            }
            return node.Record == null ? null : ReadField(node.Record, column.FieldName);
        }

        /// <summary>
        /// Only single left clicks are handled, and no keys are. DevExpress also expands a node on
        /// double click by default and moves focus with the arrow keys.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            TreeListNode node = hit.Node;
            if (node == null || e.Button != MouseButtons.Left) return;
            FocusedNode = node;
            int x = node.Level * Indent;
            if (OptionsView.ShowButtons && node.HasChildren && e.X >= x && e.X < x + Indent)
            {
                node.Expanded = !node.Expanded;
                return;
            }
            x += OptionsView.ShowButtons ? Indent : 4;
            if (OptionsView.ShowCheckBoxes && e.X >= x && e.X < x + BoxSize + 4)
            {
                ToggleCheck(node);
                return;
            }
            if (hit.Column?.ColumnEdit is RepositoryItemPopupContainerEdit popupEdit)
            {
                Rectangle cell = ColumnBounds(node).First(c => c.Key == hit.Column).Value;
                if (ButtonBounds(cell).Contains(e.Location)) ShowPopup(popupEdit, cell);
            }
        }

        private void ToggleCheck(TreeListNode node)
        {
            CheckState next = node.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            var e = new CheckNodeEventArgs(node, next);
            BeforeCheckNode?.Invoke(this, e);
            node.CheckState = e.State;
            Invalidate();
        }

        /// <summary>Drops down the edit's PopupControl under the cell; QueryPopUp may cancel, CloseUp follows.</summary>
        private void ShowPopup(RepositoryItemPopupContainerEdit edit, Rectangle cell)
        {
            if (!edit.RaiseQueryPopUp(this) || edit.PopupControl == null) return;
            _popup?.Dispose();
            Control content = edit.PopupControl;
            var host = new ToolStripControlHost(content) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty, Size = content.Size };
            _popup = new ToolStripDropDown { Padding = Padding.Empty };
            _popup.Items.Add(host);
            _popup.Closed += (s, e) =>
            {
                edit.RaiseCloseUp(this);
                Invalidate();
            };
            _popup.Show(this, new Point(cell.Left, cell.Bottom));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _popup?.Dispose();
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();
        private readonly TreeList _treeList;
        private readonly TreeListNode _owner;

        internal TreeListNodes(TreeList treeList, TreeListNode owner)
        {
            _treeList = treeList;
            _owner = owner;
        }

        public int Count => _nodes.Count;
        public TreeListNode FirstNode => _nodes.Count > 0 ? _nodes[0] : null;

        public IEnumerator<TreeListNode> GetEnumerator() => _nodes.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal TreeListNode AddRecord(object record, Dictionary<object, TreeListNode> states)
        {
            var node = new TreeListNode(_treeList, record);
            node.CopyState(record, states);
            Add(node);
            return node;
        }

        internal void Add(TreeListNode node)
        {
            node.ParentNode = _owner;
            node.Owner = this;
            _nodes.Add(node);
        }

        internal void Clear() => _nodes.Clear();

        internal TreeListNode After(TreeListNode node)
        {
            int index = _nodes.IndexOf(node);
            return index >= 0 && index + 1 < _nodes.Count ? _nodes[index + 1] : null;
        }
    }

    public class TreeListNode
    {
        private readonly TreeList _treeList;
        private CheckState _checkState;
        private bool _expanded;
        private int _stateImageIndex = -1;

        internal TreeListNode(TreeList treeList, object record)
        {
            _treeList = treeList;
            Record = record;
            Nodes = new TreeListNodes(treeList, this);
        }

        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public bool HasChildren => Nodes.Count > 0;
        public TreeListNode FirstNode => Nodes.FirstNode;
        public TreeListNode NextNode => Owner?.After(this);
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;

        public CheckState CheckState
        {
            get => _checkState;
            set
            {
                _checkState = value;
                _treeList.NodeChanged(false);
            }
        }

        public bool Expanded
        {
            get => _expanded;
            set
            {
                if (_expanded == value || (!value && !_treeList.CanCollapse(this))) return;
                _expanded = value;
                _treeList.NodeChanged(true);
            }
        }

        public int StateImageIndex
        {
            get => _stateImageIndex;
            set => _stateImageIndex = value;
        }

        internal object Record { get; }
        internal TreeListNodes Owner { get; set; }

        internal void CopyState(object record, Dictionary<object, TreeListNode> states)
        {
            if (record == null || !states.TryGetValue(record, out TreeListNode old)) return;
            _checkState = old._checkState;
            _expanded = old._expanded;
            _stateImageIndex = old._stateImageIndex;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// None of these flags is read: this stub never edits, moves, resizes or sorts columns.
    /// DevExpress lets the user do each of these when its flag is true.
    /// </summary>
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool FixedWidth { get; set; }
    }

    public class TreeListColumn
    {
        private bool _visible;
        private int _visibleIndex = -1;

        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public RepositoryItem ColumnEdit { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        public bool Visible
        {
            get => _visible;
            set => _visible = value;
        }

        public int VisibleIndex
        {
            get => _visible ? _visibleIndex : -1;
            set
            {
                _visibleIndex = value;
                _visible = value >= 0;
            }
        }
    }

    public class TreeListColumnCollection : DXCollection<TreeListColumn>
    {
    }
}

// Stand-in for DevExpress.XtraGrid (with .Columns, .Views.Base, .Views.Grid, .Views.Grid.ViewInfo):
// GridControl + GridView show the rows of the DataSource in the visible columns, thin over a
// DataGridView in virtual mode (field names may be property paths such as "EstateNode.Caption").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelNodeCollection : DXCollection<GridLevelNode>
    {
    }

    public class RepositoryItemCollection : DXCollection<RepositoryItem>
    {
    }

    public class ViewCollection : DXCollection<BaseView>
    {
    }

    /// <summary>Hosts the DataGridView that its MainView (a GridView) fills and drives.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        private BaseView _mainView;
        private object _dataSource;
        private ToolTipController _toolTipController;
        private int _updateCount;

        public GridControl()
        {
            Grid = new DataGridView { Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false };
            Controls.Add(Grid);
            Grid.Click += (s, e) => OnClick(e);
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            Grid.MouseMove += (s, e) => OnMouseMove(Translate(e));
            Grid.MouseDown += (s, e) => OnMouseDown(Translate(e));
            Grid.MouseUp += (s, e) => OnMouseUp(Translate(e));
            Grid.MouseLeave += (s, e) => OnMouseLeave(e);
        }

        public DefaultBoolean AllowRestoreSelectionAndFocusedRow { get; set; }
        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ViewCollection ViewCollection { get; } = new ViewCollection();

        public BaseView MainView
        {
            get => _mainView;
            set
            {
                _mainView = value;
                if (value != null) value.GridControl = this;
            }
        }

        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                (MainView as GridView)?.SetDataSource(value);
            }
        }

        public ToolTipController ToolTipController
        {
            get => _toolTipController;
            set
            {
                _toolTipController?.RemoveClientControl(this);
                _toolTipController = value;
                _toolTipController?.AddClientControl(this);
            }
        }

        internal DataGridView Grid { get; }
        internal bool IsUpdateLocked => _updateCount > 0;

        public void BeginUpdate() => _updateCount++;

        public void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0) (MainView as GridView)?.RefreshData();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            (MainView as GridView)?.Build();
        }

        private MouseEventArgs Translate(MouseEventArgs e)
        {
            Point p = PointToClient(Grid.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    public class GridColumn
    {
        private bool _visible;
        private int _visibleIndex = -1;
        private int _imageIndex = -1;
        private ColumnSortOrder _sortOrder;

        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string FieldNameSortGroup { get; set; } = "";
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool ShowUnboundExpressionMenu { get; set; }
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;

        public bool Visible
        {
            get => _visible;
            set { _visible = value; View?.ColumnsChanged(); }
        }

        public int VisibleIndex
        {
            get => _visible ? _visibleIndex : -1;
            set
            {
                _visibleIndex = value;
                _visible = value >= 0;
                View?.ColumnsChanged();
            }
        }

        public int ImageIndex
        {
            get => _imageIndex;
            set { _imageIndex = value; View?.InvalidateHeaders(); }
        }

        public ColumnSortOrder SortOrder
        {
            get => _sortOrder;
            set
            {
                _sortOrder = value;
                View?.SortChanged(this);
            }
        }

        internal GridView View { get; set; }
        internal string SortFieldName => string.IsNullOrEmpty(FieldNameSortGroup) ? FieldName : FieldNameSortGroup;
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        internal GridColumn Column { get; }
        internal ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection
    {
        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (GridColumnSortInfo info in sortInfos) info.Column.SortOrder = info.SortOrder;
        }
    }

    public class GridColumnCollection : DXCollection<GridColumn>
    {
        private readonly GridView _view;

        internal GridColumnCollection(GridView view) { _view = view; }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = _view;
            _view.ColumnsChanged();
            if (item.SortOrder != ColumnSortOrder.None) _view.SortChanged(item);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => _gridControl;
            set
            {
                if (_gridControl == value) return;
                _gridControl = value;
                OnGridControlChanged();
            }
        }

        internal virtual void OnGridControlChanged() { }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

// Namespaces that 007 only imports; each needs a type to exist.
namespace DevExpress.XtraGrid.Views.Layout { internal static class NamespaceAnchor { } }

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnButton, RowIndicator, RowCell, Row, EmptyRow }

    public class GridHitInfo
    {
        internal GridHitInfo(Point hitPoint, GridHitTest hitTest, int rowHandle, GridColumn column)
        {
            HitPoint = hitPoint;
            HitTest = hitTest;
            RowHandle = rowHandle;
            Column = column;
        }

        public Point HitPoint { get; }
        public GridHitTest HitTest { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public bool InColumn => HitTest == GridHitTest.Column;
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InRow => HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.Row;
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject FixedLine { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowFixedGroups { get; set; }
        public CacheRowValuesMode CacheValuesOnRowUpdating { get; set; }
        public bool Editable { get; set; } = true;
    }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool AllowZoomDetail { get; set; } = true;
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        internal RowCellStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowClickEventArgs : DXMouseEventArgs
    {
        internal RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(DXPopupMenu menu) { Menu = menu; }

        public DXPopupMenu Menu { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>Drives the host GridControl's DataGridView: columns, row order, values, events.</summary>
    public class GridView : BaseView
    {
        internal const int InvalidRowHandle = int.MinValue;

        private readonly List<GridColumn> _sortColumns = new List<GridColumn>();
        private List<int> _rowOrder = new List<int>();
        private IList _rows;
        private int _sortLock;
        private bool _built;
        private BorderStyles _borderStyle = BorderStyles.Default;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection();
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int FixedLineWidth { get; set; }
        public int RowHeight { get; set; } = -1;
        public object Images { get; set; }

        public BorderStyles BorderStyle
        {
            get => _borderStyle;
            set { _borderStyle = value; Build(); }
        }

        public int FocusedRowHandle
        {
            get => Grid?.CurrentCell?.RowIndex ?? InvalidRowHandle;
            set
            {
                DataGridView grid = Grid;
                if (grid == null || value < 0 || value >= grid.RowCount || grid.ColumnCount == 0) return;
                DataGridViewColumn first = grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
                if (first != null) grid.CurrentCell = grid[first.Index, value];
            }
        }

        public int TopRowIndex
        {
            get => Grid?.FirstDisplayedScrollingRowIndex ?? 0;
            set
            {
                if (Grid != null && value >= 0 && value < Grid.RowCount) Grid.FirstDisplayedScrollingRowIndex = value;
            }
        }

        public event RowCellStyleEventHandler RowCellStyle;
        public event RowClickEventHandler RowClick;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event MouseEventHandler MouseMove;
        public event EventHandler DoubleClick;

        private DataGridView Grid => GridControl?.Grid;

        public GridHitInfo CalcHitInfo(Point pt)
        {
            DataGridView grid = Grid;
            if (grid == null) return new GridHitInfo(pt, GridHitTest.None, InvalidRowHandle, null);
            Point p = grid.PointToClient(GridControl.PointToScreen(pt));
            DataGridView.HitTestInfo info = grid.HitTest(p.X, p.Y);
            GridColumn column = info.ColumnIndex >= 0 ? grid.Columns[info.ColumnIndex].Tag as GridColumn : null;
            switch (info.Type)
            {
                case DataGridViewHitTestType.Cell: return new GridHitInfo(pt, GridHitTest.RowCell, info.RowIndex, column);
                case DataGridViewHitTestType.ColumnHeader: return new GridHitInfo(pt, GridHitTest.Column, InvalidRowHandle, column);
                case DataGridViewHitTestType.TopLeftHeader: return new GridHitInfo(pt, GridHitTest.ColumnButton, InvalidRowHandle, null);
                case DataGridViewHitTestType.RowHeader: return new GridHitInfo(pt, GridHitTest.RowIndicator, info.RowIndex, null);
                default: return new GridHitInfo(pt, GridHitTest.EmptyRow, InvalidRowHandle, null);
            }
        }

        public object GetRow(int rowHandle)
        {
            int index = GetDataSourceRowIndex(rowHandle);
            return index >= 0 ? _rows[index] : null;
        }

        public object GetFocusedRow() => GetRow(FocusedRowHandle);

        public int GetDataSourceRowIndex(int rowHandle) =>
            _rows != null && rowHandle >= 0 && rowHandle < _rowOrder.Count ? _rowOrder[rowHandle] : -1;

        public int GetRowHandle(int dataSourceIndex)
        {
            int handle = _rowOrder.IndexOf(dataSourceIndex);
            return handle >= 0 ? handle : InvalidRowHandle;
        }

        public void RefreshRow(int rowHandle)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.InvalidateRow(rowHandle);
        }

        public void CloseEditor() => Grid?.EndEdit();

        public void UpdateCurrentRow() => Grid?.Invalidate();

        public void BeginSort() => _sortLock++;

        public void EndSort()
        {
            if (_sortLock > 0 && --_sortLock == 0) RefreshData();
        }

        public void ClearSorting()
        {
            BeginSort();
            foreach (GridColumn column in _sortColumns.ToList()) column.SortOrder = ColumnSortOrder.None;
            EndSort();
        }

        internal override void OnGridControlChanged()
        {
            DataGridView grid = Grid;
            if (grid == null) return;
            grid.CellValueNeeded += (s, e) => e.Value = FormatValue(e.ColumnIndex, GetCellValue(e.RowIndex, e.ColumnIndex));
            grid.CellValuePushed += (s, e) => PushValue(e.RowIndex, e.ColumnIndex, e.Value);
            grid.CellFormatting += OnCellFormatting;
            grid.CellPainting += OnCellPainting;
            grid.CellMouseClick += OnCellMouseClick;
            grid.CellContentClick += (s, e) =>
            {
                // A check box takes effect at once, not when the current cell changes.
                if (e.RowIndex < 0 || !(grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) || grid.Columns[e.ColumnIndex].ReadOnly) return;
                if (grid.IsCurrentCellInEditMode) grid.EndEdit();
                else PushValue(e.RowIndex, e.ColumnIndex, !(GetCellValue(e.RowIndex, e.ColumnIndex) is bool b && b));
            };
            grid.DataError += (s, e) => e.ThrowException = false;
            grid.MouseMove += (s, e) => MouseMove?.Invoke(this, new DXMouseEventArgs(e));
            grid.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
            grid.MouseUp += OnMouseUp;
            grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            if (GridControl.DataSource != null) SetDataSource(GridControl.DataSource);
        }

        internal void SetDataSource(object dataSource)
        {
            if (_rows is IBindingList old) old.ListChanged -= OnListChanged;
            _rows = dataSource is IListSource source ? source.GetList() : dataSource as IList;
            if (_rows is IBindingList list) list.ListChanged += OnListChanged;
            RefreshData();
        }

        internal void InvalidateHeaders()
        {
            DataGridView grid = Grid;
            if (grid != null && grid.ColumnHeadersVisible) grid.Invalidate(new Rectangle(0, 0, grid.Width, grid.ColumnHeadersHeight));
        }

        internal void ColumnsChanged()
        {
            if (_built) Build();
        }

        internal void SortChanged(GridColumn column)
        {
            _sortColumns.Remove(column);
            if (column.SortOrder != ColumnSortOrder.None) _sortColumns.Add(column);
            if (_sortLock == 0) RefreshData();
        }

        /// <summary>Creates the DataGridView columns and applies the view options.</summary>
        internal void Build()
        {
            DataGridView grid = Grid;
            if (grid == null || !GridControl.IsHandleCreated) return;
            _built = true;
            grid.Columns.Clear();
            // Only the visible columns are built. Grouping, filtering and master-detail levels are
            // not implemented, so ShowGroupPanel, OptionsCustomization, OptionsDetail and
            // LevelTree are never read. DevExpress shows a group panel by default.
            foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                DataGridViewColumn gridColumn =
                    column.ColumnEdit is RepositoryItemCheckEdit ? new DataGridViewCheckBoxColumn()
                    : column.ColumnEdit is RepositoryItemPictureEdit ? new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Normal, DefaultCellStyle = { NullValue = null } }
                    : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                gridColumn.Tag = column;
                gridColumn.Name = column.Name;
                gridColumn.HeaderText = column.OptionsColumn.ShowCaption ? column.Caption : "";
                gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                gridColumn.ReadOnly = !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly || column.ColumnEdit?.ReadOnly == true;
                gridColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                int width = column.MaxWidth > 0 ? Math.Min(column.Width, column.MaxWidth) : column.Width;
                gridColumn.Width = Math.Max(gridColumn.MinimumWidth, width);
                gridColumn.FillWeight = Math.Max(1, width);
                bool fixedWidth = column.OptionsColumn.FixedWidth || !column.OptionsColumn.AllowSize;
                gridColumn.AutoSizeMode = fixedWidth ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill;
                gridColumn.Resizable = fixedWidth ? DataGridViewTriState.False : DataGridViewTriState.True;
                column.AppearanceCell.ApplyTo(gridColumn.DefaultCellStyle);
                column.AppearanceHeader.ApplyTo(gridColumn.HeaderCell.Style);
                grid.Columns.Add(gridColumn);
            }
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            bool horizontal = OptionsView.ShowHorizontalLines != DefaultBoolean.False, vertical = OptionsView.ShowVerticalLines != DefaultBoolean.False;
            grid.CellBorderStyle = horizontal && vertical ? DataGridViewCellBorderStyle.Single
                : horizontal ? DataGridViewCellBorderStyle.SingleHorizontal
                : vertical ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            grid.BorderStyle = _borderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            grid.ReadOnly = !OptionsBehavior.Editable;
            grid.BackgroundColor = Appearance.Empty.BackColor.IsEmpty ? SystemColors.Window : Appearance.Empty.BackColor;
            Appearance.Row.ApplyTo(grid.DefaultCellStyle);
            if (!OptionsSelection.EnableAppearanceFocusedRow)
            {
                grid.DefaultCellStyle.SelectionBackColor = grid.DefaultCellStyle.BackColor.IsEmpty ? SystemColors.Window : grid.DefaultCellStyle.BackColor;
                grid.DefaultCellStyle.SelectionForeColor = grid.DefaultCellStyle.ForeColor.IsEmpty ? SystemColors.ControlText : grid.DefaultCellStyle.ForeColor;
            }
            else if (!Appearance.FocusedRow.BackColor.IsEmpty)
            {
                grid.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
            }
            if (RowHeight > 0) grid.RowTemplate.Height = RowHeight;
            if (ColumnPanelRowHeight > 0)
            {
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                grid.ColumnHeadersHeight = ColumnPanelRowHeight;
            }
            RefreshData();
        }

        /// <summary>Re-reads the data source: row order by the sort columns, row count, repaint.</summary>
        internal void RefreshData()
        {
            DataGridView grid = Grid;
            if (grid != null && grid.InvokeRequired)
            {
                grid.BeginInvoke(new Action(RefreshData));
                return;
            }
            int count = _rows?.Count ?? 0;
            IEnumerable<int> order = Enumerable.Range(0, count);
            IOrderedEnumerable<int> sorted = null;
            foreach (GridColumn column in _sortColumns)
            {
                GridColumn key = column;
                Func<int, object> value = i => GetValue(_rows[i], key.SortFieldName);
                bool descending = column.SortOrder == ColumnSortOrder.Descending;
                sorted = sorted == null
                    ? (descending ? order.OrderByDescending(value, ValueComparer.Instance) : order.OrderBy(value, ValueComparer.Instance))
                    : (descending ? sorted.ThenByDescending(value, ValueComparer.Instance) : sorted.ThenBy(value, ValueComparer.Instance));
            }
            _rowOrder = (sorted ?? order).ToList();
            if (grid == null || !_built || GridControl.IsUpdateLocked) return;
            if (grid.RowCount != count)
            {
                grid.RowCount = 0;
                grid.RowCount = count;
            }
            foreach (DataGridViewColumn gridColumn in grid.Columns)
            {
                var column = (GridColumn)gridColumn.Tag;
                gridColumn.HeaderCell.SortGlyphDirection = !_sortColumns.Contains(column) ? SortOrder.None
                    : column.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.Ascending;
            }
            grid.Invalidate();
        }

        private object GetCellValue(int rowHandle, int columnIndex)
        {
            object row = GetRow(rowHandle);
            return row == null ? null : GetValue(row, ((GridColumn)Grid.Columns[columnIndex].Tag).FieldName);
        }

        /// <summary>
        /// Text cells get the raw value, and the column editor's DisplayFormat and mask are not
        /// applied. DevExpress formats a cell's text through its editor's DisplayFormat.
        /// </summary>
        private object FormatValue(int columnIndex, object value)
        {
            var column = (GridColumn)Grid.Columns[columnIndex].Tag;
            if (column.ColumnEdit is RepositoryItemLookUpEdit lookUp) return lookUp.GetDisplayText(value);
            if (column.ColumnEdit is RepositoryItemCheckEdit) return value is bool b && b;
            if (column.ColumnEdit is RepositoryItemPictureEdit) return value as Image;
            return value;
        }

        /// <summary>Reads a property path ("A.B.C") from a row object.</summary>
        private static object GetValue(object row, string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            object value = row;
            foreach (string part in path.Split('.'))
            {
                if (value == null) return null;
                PropertyDescriptor property = TypeDescriptor.GetProperties(value).Find(part, false);
                if (property == null) return null;
                value = property.GetValue(value);
            }
            return value;
        }

        private void SetValue(object row, string path, object value)
        {
            int dot = path.LastIndexOf('.');
            object owner = dot < 0 ? row : GetValue(row, path.Substring(0, dot));
            PropertyDescriptor property = owner == null ? null : TypeDescriptor.GetProperties(owner).Find(path.Substring(dot + 1), false);
            if (property == null || property.IsReadOnly) return;
            property.SetValue(owner, value);
        }

        /// <summary>Writes an edited cell value to the row and raises the column editor's EditValueChanged.</summary>
        private void PushValue(int rowHandle, int columnIndex, object value)
        {
            // An EditValueChanged handler that closes the editor ends the same edit again: the value is posted once.
            if (_pushing) return;
            _pushing = true;
            try { PostValue(rowHandle, columnIndex, value); }
            finally { _pushing = false; }
        }

        private bool _pushing;

        private void PostValue(int rowHandle, int columnIndex, object value)
        {
            var column = (GridColumn)Grid.Columns[columnIndex].Tag;
            object row = GetRow(rowHandle);
            if (row == null) return;
            SetValue(row, column.FieldName, value);
            if (column.ColumnEdit is RepositoryItemCheckEdit checkEdit)
                checkEdit.RaiseEditValueChanged(new CheckEdit { Checked = value is bool b && b });
            else
                column.ColumnEdit?.RaiseEditValueChanged(this);
            RefreshRow(rowHandle);
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The handler receives only the row handle and a fresh appearance for each cell. The
            // args carry no Column or CellValue, which DevExpress supplies so handlers can style
            // cell by cell.
            if (RowCellStyle == null || e.RowIndex < 0) return;
            var appearance = new AppearanceObject();
            RowCellStyle(this, new RowCellStyleEventArgs(e.RowIndex, appearance));
            appearance.ApplyTo(e.CellStyle);
            if (!appearance.BackColor.IsEmpty && !OptionsSelection.EnableAppearanceFocusedRow) e.CellStyle.SelectionBackColor = appearance.BackColor;
        }

        /// <summary>Header images (ImageIndex from Images) and user-defined check images.</summary>
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0) return;
            var column = (GridColumn)Grid.Columns[e.ColumnIndex].Tag;
            Image image = null;
            if (e.RowIndex < 0 && column.ImageIndex >= 0)
                image = (Images as ImageCollection)?.GetImage(column.ImageIndex) ?? (Images is ImageList list && column.ImageIndex < list.Images.Count ? list.Images[column.ImageIndex] : null);
            else if (e.RowIndex >= 0 && column.ColumnEdit is RepositoryItemCheckEdit checkEdit)
                image = checkEdit.GetCheckImage(e.Value is bool b && b ? CheckState.Checked : CheckState.Unchecked);
            if (image == null) return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground & ~DataGridViewPaintParts.ContentBackground);
            int x = e.RowIndex < 0 ? e.CellBounds.X + 4 : e.CellBounds.X + (e.CellBounds.Width - image.Width) / 2;
            e.Graphics.DrawImage(image, x, e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2, image.Width, image.Height);
            if (e.RowIndex < 0 && column.OptionsColumn.ShowCaption)
            {
                var text = new Rectangle(x + image.Width + 2, e.CellBounds.Y, Math.Max(0, e.CellBounds.Right - x - image.Width - 2), e.CellBounds.Height);
                TextRenderer.DrawText(e.Graphics, column.Caption, e.CellStyle.Font, text, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.Handled = true;
        }

        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            RowClick?.Invoke(this, new RowClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta), e.RowIndex));
            var column = e.ColumnIndex >= 0 ? (GridColumn)Grid.Columns[e.ColumnIndex].Tag : null;
            // A left click on an editable lookup cell opens a plain menu of display texts. The
            // chosen list item itself becomes the cell value, and QueryPopUp and CloseUp are not
            // raised. DevExpress opens the editor's dropdown with its Columns, header and footer,
            // and stores the ValueMember field, or the item when ValueMember is empty.
            if (e.Button == MouseButtons.Left && column?.ColumnEdit is RepositoryItemLookUpEdit lookUp && !Grid.Columns[e.ColumnIndex].ReadOnly)
                ShowLookUp(lookUp, column, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>Lets the user pick a lookup value from a menu under the cell.</summary>
        private void ShowLookUp(RepositoryItemLookUpEdit lookUp, GridColumn column, int rowHandle, int columnIndex)
        {
            IList items = lookUp.DataList;
            if (items == null || items.Count == 0) return;
            var menu = new ContextMenuStrip();
            foreach (object item in items)
            {
                object value = item;
                menu.Items.Add(lookUp.GetDisplayText(item), null, (s, e) =>
                {
                    object row = GetRow(rowHandle);
                    if (row == null) return;
                    SetValue(row, column.FieldName, value);
                    lookUp.RaiseEditValueChanged(this);
                    RefreshRow(rowHandle);
                });
            }
            menu.Closed += (s, e) => menu.BeginInvoke(new Action(menu.Dispose));
            Rectangle cell = Grid.GetCellDisplayRectangle(columnIndex, rowHandle, false);
            menu.Show(Grid, new Point(cell.Left, cell.Bottom));
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // A right mouse-up anywhere on the grid raises PopupMenuShowing with a new, empty
            // menu, and that menu is then dropped without being shown. DevExpress shows e.Menu
            // after the handlers have run.
            if (e.Button == MouseButtons.Right) PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(new DXPopupMenu()));
        }

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var column = (GridColumn)Grid.Columns[e.ColumnIndex].Tag;
            // Each left click on a header replaces the whole sort with this one column, and Shift
            // and Ctrl are ignored. DevExpress adds the column to the existing sort on Shift+click
            // and removes its sort on Ctrl+click.
            if (e.Button != MouseButtons.Left || column.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            ColumnSortOrder order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            BeginSort();
            ClearSorting();
            column.SortOrder = order;
            EndSort();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && _sortColumns.Count == 0 && Grid != null && !Grid.InvokeRequired)
            {
                int handle = GetRowHandle(e.NewIndex);
                if (handle >= 0) RefreshRow(handle);
                return;
            }
            RefreshData();
        }

        private sealed class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
                if (x is IComparable comparable && x.GetType() == y.GetType()) return comparable.CompareTo(y);
                return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
            }
        }
    }
}

// Stand-in for the Infragistics controls (Infragistics.Win.UltraWinGrid and .ExcelExport): UltraGrid shows
// the rows and cells of its data source (a list, a list source such as a DataTable, or else the object as
// one row), thin over a WinForms DataGridView in virtual mode; cell values are read and written through
// the items' property descriptors. The Excel exporter writes the grid's shown rows as tab-separated text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }

    /// <summary>
    /// Carries no layout in this stub, unlike the Infragistics event data, so handlers reach it
    /// through the grid's DisplayLayout.
    /// </summary>
    public class InitializeLayoutEventArgs : EventArgs
    {
    }

    public class UltraGridColumn
    {
        internal readonly DataGridViewColumn ViewColumn;
        internal UltraGridColumn(PropertyDescriptor property)
        {
            Property = property;
            ViewColumn = property.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
            ViewColumn.Name = property.Name;
            ViewColumn.HeaderText = property.DisplayName;
            ViewColumn.ReadOnly = property.IsReadOnly;
        }
        internal PropertyDescriptor Property { get; }
        public string Key => Property.Name;
        public int Width { get { return ViewColumn.Width; } set { ViewColumn.Width = value; } }
    }

    public class ColumnsCollection : KeyedCollection<string, UltraGridColumn>
    {
        protected override string GetKeyForItem(UltraGridColumn item) => item.Key;
    }

    public class UltraGridBand
    {
        public ColumnsCollection Columns { get; } = new ColumnsCollection();
    }

    public class UltraGridLayout
    {
        public List<UltraGridBand> Bands { get; } = new List<UltraGridBand>();
    }

    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        /// <summary>
        /// Never read when painting in this stub, so a cell's appearance does not colour it.
        /// CellFormatting applies only the row's Appearance.
        /// </summary>
        public Appearance Appearance { get; } = new Appearance();

        /// <summary>The item's property; a value set is converted to the property's type (0 to false).</summary>
        public object Value
        {
            get { return Column.Property.GetValue(Row.ListObject); }
            set
            {
                Type type = Nullable.GetUnderlyingType(Column.Property.PropertyType) ?? Column.Property.PropertyType;
                if (value != null && value != DBNull.Value && !type.IsInstanceOfType(value))
                    value = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type);
                Column.Property.SetValue(Row.ListObject, value);
                Row.Grid.View.InvalidateRow(Row.Index);
            }
        }
    }

    public class CellsCollection : ReadOnlyCollection<UltraGridCell>
    {
        internal CellsCollection(IList<UltraGridCell> cells) : base(cells) { }
        public UltraGridCell this[string key] => this.First(c => c.Column.Key == key);
    }

    public class UltraGridRow
    {
        private bool _hidden;
        internal UltraGridRow(UltraGrid grid, int index)
        {
            Grid = grid; Index = index;
            Cells = new CellsCollection(grid.DisplayLayout.Bands[0].Columns.Select(c => new UltraGridCell(this, c)).ToList());
            Appearance.Changed += (s, e) => grid.View.InvalidateRow(index);
        }
        internal UltraGrid Grid { get; }
        public int Index { get; }
        public object ListObject => Grid.List[Index];
        public CellsCollection Cells { get; }
        public Appearance Appearance { get; } = new Appearance();

        public bool Hidden
        {
            get { return _hidden; }
            set
            {
                _hidden = value;
                if (Grid.View.CurrentCell != null && Grid.View.CurrentCell.RowIndex == Index) Grid.View.CurrentCell = null;
                Grid.View.Rows[Index].Visible = !value;
            }
        }
    }

    public class UltraGrid : Control, ISupportInitialize
    {
        internal readonly DataGridView View = new DataGridView { Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        internal IList List = new object[0];
        private object _dataSource;
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();

        public UltraGrid()
        {
            Controls.Add(View);
            View.CellValueNeeded += (s, e) => e.Value = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            View.CellValuePushed += (s, e) =>
            {
                UltraGridCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
                cell.Value = e.Value;
                // Raised only once the edited value is pushed into the item, not on each keystroke
                // of an edit as in Infragistics.
                CellChange?.Invoke(this, new CellEventArgs(cell));
            };
            View.CurrentCellDirtyStateChanged += (s, e) => { if (View.CurrentCell is DataGridViewCheckBoxCell) View.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            View.CellFormatting += (s, e) =>
            {
                if (e.RowIndex < 0 || e.RowIndex >= _rows.Count) return;
                Appearance appearance = _rows[e.RowIndex].Appearance;
                if (!appearance.BackColor.IsEmpty) e.CellStyle.BackColor = appearance.BackColor;
                if (!appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = appearance.ForeColor;
            };
        }

        public event CellEventHandler CellChange;
        public event InitializeLayoutEventHandler InitializeLayout;
        public UltraGridLayout DisplayLayout { get; } = new UltraGridLayout();

        public object DataSource { get { return _dataSource; } set { SetDataBinding(value, ""); } }

        /// <summary>The rows of the data source; rows added to a list since it was bound show after Refresh.</summary>
        public List<UltraGridRow> Rows { get { Sync(); return _rows; } }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            _dataSource = dataSource;
            object list = ListBindingHelper.GetList(dataSource, dataMember);
            List = list as IList ?? (list == null ? new object[0] : new[] { list });
            UltraGridBand band = new UltraGridBand();
            Type itemType = List.GetType().GetProperty("Item", new[] { typeof(int) })?.PropertyType;
            if (itemType == null || itemType == typeof(object)) itemType = List.Count > 0 ? List[0].GetType() : typeof(object);
            foreach (PropertyDescriptor property in List is ITypedList typed ? typed.GetItemProperties(null) : TypeDescriptor.GetProperties(itemType))
                band.Columns.Add(new UltraGridColumn(property));
            DisplayLayout.Bands.Clear();
            DisplayLayout.Bands.Add(band);
            _rows.Clear();
            View.RowCount = 0;
            View.Columns.Clear();
            View.Columns.AddRange(band.Columns.Select(c => c.ViewColumn).ToArray());
            Sync();
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs());
        }

        public override void Refresh()
        {
            Sync();
            View.Invalidate();
            base.Refresh();
        }

        private void Sync()
        {
            if (_rows.Count == List.Count) return;
            _rows.RemoveRange(Math.Min(_rows.Count, List.Count), Math.Max(0, _rows.Count - List.Count));
            while (_rows.Count < List.Count) _rows.Add(new UltraGridRow(this, _rows.Count));
            View.RowCount = _rows.Count;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter() { }
        public UltraGridExcelExporter(IContainer container) { container.Add(this); }

        /// <summary>Writes a header line of column keys and one line per shown row, tab-separated, UTF-8.</summary>
        public void Export(UltraGrid grid, string fileName)
        {
            // Returns nothing and writes plain text, not a workbook, whereas the Infragistics
            // exporter builds an Excel workbook.
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join("\t", grid.DisplayLayout.Bands.SelectMany(b => b.Columns).Select(c => c.Key)));
            foreach (UltraGridRow row in grid.Rows.Where(r => !r.Hidden))
                text.AppendLine(string.Join("\t", row.Cells.Select(c => Convert.ToString(c.Value))));
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
        }
    }
}

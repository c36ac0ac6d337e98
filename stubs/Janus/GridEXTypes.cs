// Stands in for the Janus GridEX control: its enums, event types, tables, columns, rows and collections.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// Mimics the grid's object model on top of the grid's DataGridView columns. Each GridEXColumn
    /// keeps its own settings, and every change runs Apply, which updates the DataGridView column.
    /// When the editor kind changes, Apply replaces that column with a checkbox, combo box or text
    /// box column and keeps its width and display order. Through GridEXCollection callbacks,
    /// format-condition changes repaint the grid, and group or sort-key changes call its MarkDirty.
    /// Rows point at DataRows, and cells read and write the DataRow directly. They give null and
    /// ignore writes once the row is deleted or detached. Value lists map stored values to display
    /// texts for combo columns and group captions.
    /// </summary>
    public enum VisualStyle { Standard, Office2007 }
    public enum InheritableBoolean { True, False }
    public enum BorderStyle { Flat, None }
    public enum TextAlignment { Near, Center, Right }
    public enum SelectableCells { SingleColumn }
    public enum CellToolTip { Cell }
    public enum EditType { TextBox, NoEdit, CheckBox, Combo }
    public enum FilterEditType { Combo, CheckBox }
    public enum ConditionOperator { Equal, NotEqual }
    public enum TriState { Empty, True, False }
    public enum ColumnOwnerDrawnMode { None, CustomDrawn }
    public enum RowType { Record, GroupHeader }
    public enum SortOrder { Ascending, Descending }

    public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);
    public delegate void DrawGridAreaEventHandler(object sender, DrawGridAreaEventArgs e);

    public class ColumnActionEventArgs : EventArgs
    {
        public ColumnActionEventArgs(GridEXColumn column) { Column = column; }
        public GridEXColumn Column { get; }
    }

    public class DrawGridAreaEventArgs : EventArgs
    {
        readonly Action paintBackground;
        internal DrawGridAreaEventArgs(Graphics g, Rectangle bounds, Font font, Brush foreBrush, StringFormat format,
            GridEXRow row, GridEXColumn column, Action paintBackground)
        {
            Graphics = g; Bounds = bounds; Font = font; ForeBrush = foreBrush; StringFormat = format;
            Row = row; Column = column; this.paintBackground = paintBackground;
        }
        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public Font Font { get; }
        public Brush ForeBrush { get; }
        public StringFormat StringFormat { get; }
        public GridEXRow Row { get; }
        public GridEXColumn Column { get; }
        public bool Handled { get; set; }
        public void PaintBackground() => paintBackground();
    }

    /// <summary>A collection that tells its owner about every change.</summary>
    public class GridEXCollection<T> : Collection<T>
    {
        readonly Action changed;
        internal GridEXCollection(Action changed) { this.changed = changed; }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); changed(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
        protected override void ClearItems() { base.ClearItems(); changed(); }
    }

    public class GridEXTable
    {
        internal GridEXTable(GridEX grid)
        {
            Grid = grid;
            Columns = new GridEXColumnCollection(this);
            FormatConditions = new GridEXCollection<GridEXFormatCondition>(grid.Invalidate);
            Groups = new GridEXCollection<GridEXGroup>(grid.MarkDirty);
            SortKeys = new GridEXCollection<GridEXSortKey>(grid.MarkDirty);
        }
        internal GridEX Grid { get; }
        public GridEXColumnCollection Columns { get; }
        public GridEXCollection<GridEXFormatCondition> FormatConditions { get; }
        public GridEXCollection<GridEXGroup> Groups { get; }
        public GridEXCollection<GridEXSortKey> SortKeys { get; }
    }

    public class GridEXColumnCollection : Collection<GridEXColumn>
    {
        readonly GridEXTable table;
        internal GridEXColumnCollection(GridEXTable table) { this.table = table; }
        public GridEXColumn this[string key] => this.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
        public bool Contains(string key) => this[key] != null;
        protected override void InsertItem(int index, GridEXColumn item) { base.InsertItem(index, item); item.Table = table; item.Apply(); }
        protected override void RemoveItem(int index)
        {
            var c = this[index];
            base.RemoveItem(index);
            if (c.dc != null) table.Grid.Columns.Remove(c.dc);
            c.dc = null; c.Table = null;
        }
        protected override void ClearItems() { base.ClearItems(); table.Grid.Columns.Clear(); }
    }

    public class GridEXColumn
    {
        internal DataGridViewColumn dc;
        string caption, formatString;
        bool visible = true, allowSize = true;
        EditType editType;
        TextAlignment textAlignment;
        Image headerImage;
        ColumnOwnerDrawnMode ownerDrawnMode;

        internal GridEXColumn(string key, string caption, Type dataType)
        {
            Key = key; this.caption = caption; DataType = dataType;
            ValueList = new GridEXValueListItemCollection(this);
        }
        internal GridEXTable Table { get; set; }
        internal Type DataType { get; }
        public string Key { get; }
        public int Index => Table?.Columns.IndexOf(this) ?? -1;
        public string Caption { get => caption; set { caption = value; Apply(); } }
        public int Width
        {
            get => dc?.Width ?? 0;
            set { if (dc == null) return; dc.Width = Math.Max(dc.MinimumWidth, value); if (dc.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) dc.FillWeight = dc.Width; }
        }
        public int Position { get => dc?.DisplayIndex ?? -1; set { if (dc != null) dc.DisplayIndex = value; } }
        public bool Visible { get => visible; set { visible = value; Apply(); } }
        public EditType EditType { get => editType; set { editType = value; Apply(); } }
        public FilterEditType FilterEditType { get; set; }
        public bool AllowSize { get => allowSize; set { allowSize = value; Apply(); } }
        public bool HasValueList { get; set; }
        public GridEXValueListItemCollection ValueList { get; }
        public object DefaultValue { get; set; }
        public Image HeaderImage { get => headerImage; set { headerImage = value; Table?.Grid.Invalidate(); } }
        public string FormatString { get => formatString; set { formatString = value; Apply(); } }
        public TextAlignment TextAlignment { get => textAlignment; set { textAlignment = value; Apply(); } }
        public ColumnOwnerDrawnMode OwnerDrawnMode { get => ownerDrawnMode; set { ownerDrawnMode = value; Table?.Grid.Invalidate(); } }
        public object CheckBoxTrueValue { get; set; }
        public object CheckBoxFalseValue { get; set; }
        public object CheckBoxNullValue { get; set; }
        public bool Selectable { get; set; }
        public SelectableCells SelectableCells { get; set; }

        internal bool IsCheckBox => editType == EditType.CheckBox || (editType != EditType.Combo && DataType == typeof(bool));

        /// <summary>Makes the grid column match this column; a new kind of editor needs a new grid column.</summary>
        internal void Apply()
        {
            var g = Table?.Grid;
            if (g == null) return;
            bool combo = editType == EditType.Combo && !IsCheckBox;
            Type kind = IsCheckBox ? typeof(DataGridViewCheckBoxColumn) : combo ? typeof(DataGridViewComboBoxColumn) : typeof(DataGridViewTextBoxColumn);
            if (dc == null || dc.GetType() != kind)
            {
                var n = (DataGridViewColumn)Activator.CreateInstance(kind);
                n.Name = Key; n.Tag = this; n.SortMode = DataGridViewColumnSortMode.Programmatic;
                if (n is DataGridViewComboBoxColumn cb) cb.DisplayStyleForCurrentCellOnly = true;
                if (dc == null) g.Columns.Insert(Index, n);
                else
                {
                    int i = dc.Index, p = dc.DisplayIndex;
                    n.Width = dc.Width;
                    g.Columns.RemoveAt(i);
                    g.Columns.Insert(i, n);
                    n.DisplayIndex = p;
                }
                dc = n;
            }
            dc.HeaderText = caption;
            dc.Visible = visible;
            dc.ReadOnly = editType == EditType.NoEdit || g.ReadOnly;
            dc.Resizable = allowSize ? DataGridViewTriState.True : DataGridViewTriState.False;
            dc.DefaultCellStyle.Format = formatString ?? "";
            dc.DefaultCellStyle.Alignment = textAlignment == TextAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
                : textAlignment == TextAlignment.Right ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
            bool fill = g.ColumnAutoResize && allowSize;
            if (fill) dc.FillWeight = Math.Max(1, dc.Width);
            dc.AutoSizeMode = fill ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
            if (dc is DataGridViewComboBoxColumn box)
            {
                box.Items.Clear();
                foreach (var item in ValueList) box.Items.Add(item.Text ?? "");
            }
        }
    }

    public class GridEXValueListItem
    {
        public GridEXValueListItem(object value, string text) { Value = value; Text = text; }
        public object Value { get; }
        public string Text { get; }
        public override string ToString() => Text;
    }

    public class GridEXValueListItemCollection : Collection<GridEXValueListItem>
    {
        readonly GridEXColumn column;
        internal GridEXValueListItemCollection(GridEXColumn column) { this.column = column; }
        protected override void InsertItem(int index, GridEXValueListItem item) { base.InsertItem(index, item); column.Apply(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); column.Apply(); }
        protected override void ClearItems() { base.ClearItems(); column.Apply(); }
        public bool Contains(object value) => this.Any(i => GridEX.Same(value, i.Value));
        public void Sort()
        {
            var sorted = this.OrderBy(i => i.Text ?? "", StringComparer.CurrentCulture).ToList();
            Items.Clear();
            foreach (var i in sorted) Items.Add(i);
            column.Apply();
        }
        internal string TextOf(object value) => this.FirstOrDefault(i => GridEX.Same(value, i.Value))?.Text;
        internal GridEXValueListItem ItemOf(object text) => this.FirstOrDefault(i => Equals(i.Text ?? "", text ?? ""));
    }

    public class GridEXFormatStyle
    {
        public Color ForeColor { get; set; }
        public TriState FontBold { get; set; }
        public TriState FontStrikeout { get; set; }
    }

    public class GridEXFormatCondition
    {
        public GridEXFormatCondition() { }
        public GridEXFormatCondition(GridEXColumn column, ConditionOperator conditionOperator, object value1)
        {
            Column = column; ConditionOperator = conditionOperator; Value1 = value1;
        }
        public GridEXColumn Column { get; set; }
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }
        public GridEXFormatStyle FormatStyle { get; } = new GridEXFormatStyle();
        internal bool Matches(DataRow row)
        {
            if (Column == null || !row.Table.Columns.Contains(Column.Key)) return false;
            return GridEX.Same(row[Column.Key], Value1) == (ConditionOperator == ConditionOperator.Equal);
        }
    }

    public class GridEXGroup
    {
        public GridEXGroup(GridEXColumn column) { Column = column; }
        public GridEXColumn Column { get; }
    }

    public class GridEXSortKey
    {
        public GridEXSortKey(GridEXColumn column, SortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridEXColumn Column { get; }
        public SortOrder SortOrder { get; }
    }

    /// <summary>A record (pointing at its DataRow, so it outlives other rows' deletion) or a group header.</summary>
    public class GridEXRow
    {
        internal GridEXRow(DataRow row, RowType type) { DataRow = row; RowType = type; Cells = new GridEXCellCollection(this); }
        public DataRow DataRow { get; }
        public RowType RowType { get; }
        public GridEXCellCollection Cells { get; }
        internal int Level, Count;
        internal GridEXColumn GroupColumn;
        internal object GroupValue;
        internal object[] Keys;
        internal bool Live => DataRow != null && (DataRow.RowState & (DataRowState.Deleted | DataRowState.Detached)) == 0;
        internal string GroupCaption => GroupColumn.Caption + ": " + (GroupColumn.ValueList.TextOf(GroupValue) ?? GroupValue?.ToString()) + " (" + Count + ")";
        public void Delete() { if (Live) DataRow.Delete(); }
    }

    public class GridEXCellCollection
    {
        readonly GridEXRow row;
        internal GridEXCellCollection(GridEXRow row) { this.row = row; }
        public GridEXCell this[string key] => new GridEXCell(row, key);
    }

    public class GridEXCell
    {
        readonly GridEXRow row;
        readonly string key;
        internal GridEXCell(GridEXRow row, string key) { this.row = row; this.key = key; }
        public object Value
        {
            get => row.Live ? row.DataRow[key] : null;
            set { if (row.Live) row.DataRow[key] = value ?? DBNull.Value; }
        }
    }

    public class GridEXSelectedItem
    {
        readonly GridEXRow row;
        internal GridEXSelectedItem(GridEXRow row) { this.row = row; }
        public RowType RowType => row.RowType;
        public GridEXRow GetRow() => row;
    }

    public class GridEXSelectedItemCollection : ReadOnlyCollection<GridEXSelectedItem>
    {
        readonly GridEX grid;
        internal GridEXSelectedItemCollection(GridEX grid, IList<GridEXSelectedItem> items) : base(items) { this.grid = grid; }
        /// <summary>Selects the row at this position.</summary>
        public void Add(int position) { grid.Rows[position].Selected = true; grid.selectedItems = null; }
    }
}

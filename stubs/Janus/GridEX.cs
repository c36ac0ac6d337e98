// Stands in for the Janus GridEX control: a DataGridView in virtual mode over a bound DataView, with group rows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    using GridEXSortOrder = global::Janus.Windows.GridEX.SortOrder;

    public class GridEX : DataGridView
    {
        object dataSource;
        string dataMember = "";
        DataView view;
        GridEXTable root;
        List<GridEXRow> rows = new List<GridEXRow>();
        internal GridEXSelectedItemCollection selectedItems;
        Dictionary<DataRow, GridEXRow> records = new Dictionary<DataRow, GridEXRow>();
        string[] keyColumns = new string[0];
        bool dirty, pending, pushing, building, columnAutoResize;
        readonly Dictionary<(Font, FontStyle), Font> fonts = new Dictionary<(Font, FontStyle), Font>();
        static readonly IComparer<object> Order = Comparer<object>.Create(Compare);

        public GridEX()
        {
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            RowHeadersVisible = false;
            BackgroundColor = SystemColors.Window;
            CellValueNeeded += OnValueNeeded;
            CellValuePushed += OnValuePushed;
            CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (IsCurrentCellDirty && (CurrentCell is DataGridViewCheckBoxCell || CurrentCell is DataGridViewComboBoxCell))
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            // Mono toggles a check box without reporting the cell dirty, so the click commits it too.
            CellContentClick += (s, e) => { if (CurrentCell is DataGridViewCheckBoxCell) CommitEdit(DataGridViewDataErrorContexts.Commit); };
            SelectionChanged += (s, e) => selectedItems = null;
            CellBeginEdit += (s, e) => e.Cancel = RowAt(e.RowIndex)?.Live != true;
            CellFormatting += OnFormatting;
            CellPainting += OnPainting;
            RowPostPaint += OnRowPostPaint;
            ColumnHeaderMouseClick += OnHeaderClick;
            DataError += (s, e) => e.ThrowException = false;
            KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Delete && AllowDelete == InheritableBoolean.True && !IsCurrentCellInEditMode) { Delete(); e.Handled = true; }
            };
        }

        /// <summary>Raised as soon as the user changed a cell (a check box on click), after the DataRow was written.</summary>
        public new event ColumnActionEventHandler CellValueChanged;
        /// <summary>Raised for each cell of a column whose OwnerDrawnMode is CustomDrawn.</summary>
        public event DrawGridAreaEventHandler DrawGridArea;
        /// <summary>Raised by Delete() before the selected records go; Cancel keeps them.</summary>
        public event CancelEventHandler DeletingRecords;

        /// <summary>A DataView, DataTable or DataSet (with DataMember naming the table, else its first table).</summary>
        public new object DataSource { get => dataSource; set { dataSource = value; Bind(); } }
        public new string DataMember { get => dataMember; set { dataMember = value ?? ""; Bind(); } }
        public GridEXTable RootTable => root;
        public List<GridEXTable> Tables => root == null ? new List<GridEXTable>() : new List<GridEXTable> { root };

        public bool AllowCardSizing { get; set; }
        public bool AllowColumnDrag { get => AllowUserToOrderColumns; set => AllowUserToOrderColumns = value; }
        public InheritableBoolean AllowEdit
        {
            get => ReadOnly ? InheritableBoolean.False : InheritableBoolean.True;
            set { ReadOnly = value == InheritableBoolean.False; if (root != null) foreach (var c in root.Columns) c.Apply(); }
        }
        /// <summary>Lets the Delete key call Delete(); off by default.</summary>
        public InheritableBoolean AllowDelete { get; set; } = InheritableBoolean.False;
        public new global::Janus.Windows.GridEX.BorderStyle BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyle.None : BorderStyle.Flat;
            set => base.BorderStyle = value == BorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }
        /// <summary>
        /// GroupByBoxVisible is only stored here; this stub never shows a group-by box, unlike
        /// Janus GridEX, which shows one when the property is true.
        /// </summary>
        public bool GroupByBoxVisible { get; set; }
        public InheritableBoolean RowHeaders { get => RowHeadersVisible ? InheritableBoolean.True : InheritableBoolean.False; set => RowHeadersVisible = value == InheritableBoolean.True; }
        /// <summary>
        /// VisualStyle is only stored here and changes nothing on screen in this stub, whereas
        /// Janus GridEX redraws itself in the chosen style.
        /// </summary>
        public VisualStyle VisualStyle { get; set; }
        public CellToolTip CellToolTip { get; set; }
        /// <summary>Resizable columns share the width left by the fixed ones.</summary>
        public bool ColumnAutoResize
        {
            get => columnAutoResize;
            set { columnAutoResize = value; if (root != null) foreach (var c in root.Columns) c.Apply(); }
        }

        /// <summary>Rows in display order: group headers followed by their records.</summary>
        public new int RowCount { get { Sync(); return rows.Count; } }
        public GridEXRow GetRow(int position) { Sync(); return rows[position]; }
        /// <summary>All records (no group headers) in display order.</summary>
        public GridEXRow[] GetRows() { Sync(); return rows.Where(r => r.RowType == RowType.Record).ToArray(); }
        public int Row { get { Sync(); return CurrentCell?.RowIndex ?? -1; } }
        public new GridEXRow CurrentRow => RowAt(Row);
        /// <summary>Selected rows in display order; kept until the selection changes.</summary>
        public GridEXSelectedItemCollection SelectedItems
        {
            get
            {
                Sync();
                return selectedItems ?? (selectedItems = new GridEXSelectedItemCollection(this, SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                    .Where(i => i < rows.Count).OrderBy(i => i).Select(i => new GridEXSelectedItem(rows[i])).ToList()));
            }
        }

        public void RetrieveStructure() => RetrieveStructure(false);
        /// <summary>
        /// The all argument is ignored in this stub, and only the bound table becomes the root
        /// table; Janus GridEX can retrieve child tables as well.
        /// </summary>
        public void RetrieveStructure(bool all)
        {
            EndEdit();
            root = new GridEXTable(this);
            rows = new List<GridEXRow>();
            Rows.Clear();
            Columns.Clear();
            if (view != null)
                foreach (DataColumn c in view.Table.Columns) root.Columns.Add(new GridEXColumn(c.ColumnName, c.Caption, c.DataType));
            Rebuild();
        }

        public void Refetch() => Rebuild();
        public override void Refresh() { Sync(); base.Refresh(); }

        /// <summary>Commits the cell being edited into its DataRow.</summary>
        public void UpdateData()
        {
            if (pushing) return;
            if (IsCurrentCellDirty) CommitEdit(DataGridViewDataErrorContexts.Commit);
            EndEdit();
        }

        public void AutoSizeColumns()
        {
            Sync();
            foreach (DataGridViewColumn c in Columns)
            {
                if (!c.Visible) continue;
                int header = TextRenderer.MeasureText(c.HeaderText, ColumnHeadersDefaultCellStyle.Font ?? Font).Width + 24;
                c.Width = Math.Max(header, c.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCellsExceptHeader, true));
                if (c.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) c.FillWeight = c.Width;
            }
        }

        public void MoveFirst()
        {
            Sync();
            var c = Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).OrderBy(x => x.DisplayIndex).FirstOrDefault();
            if (c != null && rows.Count > 0) CurrentCell = this[c.Index, 0];
        }

        /// <summary>Deletes the selected records from the bound table.</summary>
        public void Delete()
        {
            var doomed = SelectedItems.Where(i => i.RowType == RowType.Record).Select(i => i.GetRow()).ToList();
            if (doomed.Count == 0) return;
            var e = new CancelEventArgs();
            DeletingRecords?.Invoke(this, e);
            if (e.Cancel) return;
            foreach (var r in doomed) r.Delete();
            Sync();
        }

        internal static bool Same(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull;
            if (b == null || b is DBNull) return false;
            if (a.Equals(b)) return true;
            try { return a.Equals(Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture)); }
            catch (Exception) { return false; }
        }

        static int Compare(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb ? 0 : na ? -1 : 1;
            if (a.GetType() == b.GetType() && a is IComparable c) return c.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        GridEXRow RowAt(int i) => i >= 0 && i < rows.Count ? rows[i] : null;
        GridEXColumn ColumnAt(int i) => i >= 0 && i < Columns.Count ? Columns[i].Tag as GridEXColumn : null;

        void Bind()
        {
            DataView v = dataSource as DataView ?? (dataSource as DataTable)?.DefaultView;
            if (dataSource is DataSet ds && ds.Tables.Count > 0)
                v = (dataMember != "" && ds.Tables.Contains(dataMember) ? ds.Tables[dataMember] : ds.Tables[0]).DefaultView;
            if (view != null) view.ListChanged -= OnListChanged;
            bool sameTable = v != null && view != null && v.Table == view.Table;
            view = v;
            if (view != null) view.ListChanged += OnListChanged;
            if (view != null && (!sameTable || root == null || root.Columns.Count == 0)) RetrieveStructure();
            else Rebuild();
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            var t = e.ListChangedType;
            if (t == ListChangedType.PropertyDescriptorAdded || t == ListChangedType.PropertyDescriptorChanged || t == ListChangedType.PropertyDescriptorDeleted) return;
            // A changed value only moves its row when it is one the grid sorts or groups by.
            if (t == ListChangedType.ItemChanged && !KeysChanged(e.NewIndex)) { if (IsHandleCreated) Invalidate(); return; }
            MarkDirty();
        }

        bool KeysChanged(int i)
        {
            if (i < 0 || i >= view.Count || !records.TryGetValue(view[i].Row, out var r)) return true;
            for (int k = 0; k < keyColumns.Length; k++)
                if (!Equals(r.Keys[k], r.DataRow[keyColumns[k]])) return true;
            return false;
        }

        /// <summary>Rebuilds the rows soon (once per burst of changes); readers of rows rebuild at once.</summary>
        internal void MarkDirty()
        {
            dirty = true;
            if (!IsHandleCreated || pending) return;
            pending = true;
            BeginInvoke((Action)(() => { pending = false; Sync(); }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (view != null) view.ListChanged -= OnListChanged;
                foreach (var f in fonts.Values) f.Dispose();
                fonts.Clear();
            }
            base.Dispose(disposing);
        }

        void Sync() { if (dirty && !building && !pushing) Rebuild(); }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _ = BindingContext;  // Mono makes it on first use and then ends the edit in progress
            Sync();
        }

        void Rebuild()
        {
            if (building || pushing) return;
            try { EndEdit(); } catch (Exception) { }
            building = true;
            try { Fill(); } finally { building = false; }
        }

        void Fill()
        {
            dirty = false;
            var current = CurrentCell == null ? null : RowAt(CurrentCell.RowIndex)?.DataRow;
            int currentColumn = CurrentCell?.ColumnIndex ?? -1;
            var selected = new HashSet<DataRow>(SelectedRows.Cast<DataGridViewRow>().Select(r => RowAt(r.Index)?.DataRow).Where(r => r != null));
            rows = Build();
            try { CurrentCell = null; } catch (Exception) { }
            Rows.Clear();  // Mono removes rows one by one when RowCount shrinks
            if (Columns.Count > 0 && rows.Count > 0) base.RowCount = rows.Count;
            int at = current == null ? -1 : rows.FindIndex(r => r.DataRow == current);
            if (at >= 0 && currentColumn >= 0 && Columns[currentColumn].Visible)
                try { CurrentCell = this[currentColumn, at]; } catch (Exception) { }
            ClearSelection();
            if (selected.Count > 0)
                for (int i = 0; i < rows.Count; i++)
                    if (rows[i].DataRow != null && selected.Contains(rows[i].DataRow)) Rows[i].Selected = true;
            foreach (DataGridViewColumn c in Columns)
            {
                var k = root?.SortKeys.FirstOrDefault(s => s.Column?.dc == c);
                c.HeaderCell.SortGlyphDirection = k == null ? System.Windows.Forms.SortOrder.None
                    : k.SortOrder == GridEXSortOrder.Ascending ? System.Windows.Forms.SortOrder.Ascending : System.Windows.Forms.SortOrder.Descending;
            }
            selectedItems = null;
            Invalidate();
        }

        /// <summary>The view's rows ordered by group columns, then sort keys; a header row starts each group.</summary>
        List<GridEXRow> Build()
        {
            var list = new List<GridEXRow>();
            records = new Dictionary<DataRow, GridEXRow>();
            keyColumns = new string[0];
            if (view == null) return list;
            IEnumerable<DataRow> data = view.Cast<DataRowView>().Select(v => v.Row).ToList();
            var groups = root?.Groups.Where(g => g.Column != null).Select(g => g.Column.Key).ToList() ?? new List<string>();
            var keys = groups.Select(c => (c, false)).Concat(root?.SortKeys.Where(k => k.Column != null)
                .Select(k => (k.Column.Key, k.SortOrder == GridEXSortOrder.Descending)) ?? Enumerable.Empty<(string, bool)>()).ToList();
            keyColumns = keys.Select(k => k.Item1).ToArray();
            IOrderedEnumerable<DataRow> ordered = null;
            foreach ((string key, bool descending) in keys)
            {
                Func<DataRow, object> f = r => r[key];
                ordered = ordered == null ? (descending ? data.OrderByDescending(f, Order) : data.OrderBy(f, Order))
                    : (descending ? ordered.ThenByDescending(f, Order) : ordered.ThenBy(f, Order));
            }
            var open = new GridEXRow[groups.Count];
            foreach (var r in (IEnumerable<DataRow>)ordered ?? data)
            {
                int level = 0;
                while (level < groups.Count && open[level] != null && Equals(open[level].GroupValue, r[groups[level]])) level++;
                for (int i = level; i < groups.Count; i++)
                {
                    open[i] = new GridEXRow(null, RowType.GroupHeader) { Level = i, GroupColumn = root.Columns[groups[i]], GroupValue = r[groups[i]] };
                    list.Add(open[i]);
                }
                foreach (var h in open) h.Count++;
                var record = new GridEXRow(r, RowType.Record) { Keys = keyColumns.Select(k => r[k]).ToArray() };
                records[r] = record;
                list.Add(record);
            }
            return list;
        }

        void OnValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            var r = RowAt(e.RowIndex);
            var c = ColumnAt(e.ColumnIndex);
            if (r == null || c == null || !r.Live) return;
            object v = r.DataRow[c.Key];
            if (c.IsCheckBox) e.Value = Same(v, c.CheckBoxTrueValue ?? true);
            else if (c.ValueList.Count > 0) e.Value = c.ValueList.TextOf(v) ?? (v is DBNull ? null : v);
            else e.Value = v;
        }

        void OnValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var r = RowAt(e.RowIndex);
            var c = ColumnAt(e.ColumnIndex);
            if (r == null || c == null || !r.Live) return;
            object v = e.Value;
            if (c.IsCheckBox)
                v = (v is CheckState s ? s == CheckState.Checked : Convert.ToBoolean(v ?? false)) ? c.CheckBoxTrueValue ?? true : c.CheckBoxFalseValue ?? false;
            else if (c.ValueList.Count > 0)
            {
                var item = c.ValueList.ItemOf(v);
                if (item == null) return;  // only list entries go into the row
                v = item.Value;
            }
            if (v is string text && text == "" && c.DataType != typeof(string)) v = null;
            if (Same(r.DataRow[c.Key], v ?? DBNull.Value)) return;
            pushing = true;
            try
            {
                r.DataRow[c.Key] = v ?? DBNull.Value;
                CellValueChanged?.Invoke(this, new ColumnActionEventArgs(c));
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message); }
            finally { pushing = false; }
        }

        Font Styled(Font font, TriState state, FontStyle bit)
        {
            if (state == TriState.Empty) return font;
            var style = state == TriState.True ? font.Style | bit : font.Style & ~bit;
            if (style == font.Style) return font;
            if (!fonts.TryGetValue((font, style), out var f)) fonts[(font, style)] = f = new Font(font, style);
            return f;
        }

        void OnFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var r = RowAt(e.RowIndex);
            if (root == null || r == null || !r.Live) return;
            foreach (var f in root.FormatConditions)
            {
                if (!f.Matches(r.DataRow)) continue;
                var s = f.FormatStyle;
                if (!s.ForeColor.IsEmpty) e.CellStyle.ForeColor = s.ForeColor;
                var font = e.CellStyle.Font ?? Font;
                e.CellStyle.Font = Styled(Styled(font, s.FontBold, FontStyle.Bold), s.FontStrikeout, FontStyle.Strikeout);
            }
        }

        void OnPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (c == null) return;
            if (e.RowIndex < 0 && c.HeaderImage != null)
            {
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
                var b = e.CellBounds;
                int size = Math.Min(16, b.Height - 4);
                var image = new Rectangle(b.X + 3, b.Y + (b.Height - size) / 2, size, size);
                e.Graphics.DrawImage(c.HeaderImage, image);
                TextRenderer.DrawText(e.Graphics, c.Caption, e.CellStyle.Font, Rectangle.FromLTRB(image.Right + 3, b.Top, b.Right - 2, b.Bottom),
                    e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                e.Handled = true;
                return;
            }
            var r = RowAt(e.RowIndex);
            if (r == null || !r.Live) return;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            if (c.OwnerDrawnMode != ColumnOwnerDrawnMode.CustomDrawn)
            {
                // Mono's text drawing leaves a font's strike-out away, so the line is drawn here.
                if (e.CellStyle.Font == null || !e.CellStyle.Font.Strikeout || c.IsCheckBox) return;
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                var b = e.CellBounds;
                int w = Math.Min(b.Width - 6, TextRenderer.MeasureText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, b.Size, TextFormatFlags.NoPadding).Width);
                var a = e.CellStyle.Alignment.ToString();
                int x = a.EndsWith("Center") ? b.X + (b.Width - w) / 2 : a.EndsWith("Right") ? b.Right - 3 - w : b.X + 3;
                using (var pen = new Pen(selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor))
                    e.Graphics.DrawLine(pen, x, b.Y + b.Height / 2, x + w, b.Y + b.Height / 2);
                e.Handled = true;
                return;
            }
            var align = c.TextAlignment == TextAlignment.Center ? StringAlignment.Center : c.TextAlignment == TextAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
            using (var brush = new SolidBrush(selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor))
            using (var format = new StringFormat { Alignment = align, LineAlignment = StringAlignment.Center })
            {
                var a = new DrawGridAreaEventArgs(e.Graphics, e.CellBounds, e.CellStyle.Font ?? Font, brush, format, r, c,
                    () => { using (var back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor)) e.Graphics.FillRectangle(back, e.CellBounds); });
                DrawGridArea?.Invoke(this, a);
                if (!a.Handled) return;
                e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
                e.Handled = true;
            }
        }

        void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var r = RowAt(e.RowIndex);
            if (r == null || r.RowType != RowType.GroupHeader) return;
            int x = e.RowBounds.X + (RowHeadersVisible ? RowHeadersWidth : 0);
            var b = new Rectangle(x, e.RowBounds.Y, Math.Max(0, ClientSize.Width - x), e.RowBounds.Height - 1);
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            using (var brush = new SolidBrush(selected ? DefaultCellStyle.SelectionBackColor : SystemColors.ControlLight))
                e.Graphics.FillRectangle(brush, b);
            e.Graphics.DrawLine(SystemPens.ControlDark, b.Left, b.Bottom, b.Right, b.Bottom);
            b.X += 4 + 16 * r.Level;
            TextRenderer.DrawText(e.Graphics, r.GroupCaption, Styled(Font, TriState.True, FontStyle.Bold), b,
                selected ? DefaultCellStyle.SelectionForeColor : SystemColors.ControlText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var c = ColumnAt(e.ColumnIndex);
            if (root == null || c == null || e.Button != MouseButtons.Left) return;
            bool descending = root.SortKeys.Count > 0 && root.SortKeys[0].Column == c && root.SortKeys[0].SortOrder == GridEXSortOrder.Ascending;
            root.SortKeys.Clear();
            root.SortKeys.Add(new GridEXSortKey(c, descending ? GridEXSortOrder.Descending : GridEXSortOrder.Ascending));
            Sync();
        }
    }

    /// <summary>Prints a GridEX: visible columns in display order, group headers and records, page by page.</summary>
    public class GridEXPrintDocument : PrintDocument
    {
        int next;
        public GridEX GridEX { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e) { base.OnBeginPrint(e); next = 0; }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            var g = GridEX;
            var b = e.MarginBounds;
            var columns = g.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            float scale = Math.Min(1f, b.Width / (float)Math.Max(1, columns.Sum(c => c.Width)));
            float height = g.Font.GetHeight(e.Graphics) + 4, y = b.Top;
            using (var bold = new Font(g.Font, FontStyle.Bold))
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
            {
                void Line(Func<DataGridViewColumn, object> text, Font font)
                {
                    float x = b.Left;
                    foreach (var c in columns)
                    {
                        object v = text(c);
                        string s = v is bool f ? (f ? "X" : "") : v is CheckState cs ? (cs == CheckState.Checked ? "X" : "") : v?.ToString();
                        e.Graphics.DrawString(s ?? "", font, Brushes.Black, new RectangleF(x, y, c.Width * scale, height), format);
                        x += c.Width * scale;
                    }
                    y += height;
                }
                Line(c => c.HeaderText, bold);
                e.Graphics.DrawLine(Pens.Black, b.Left, y, b.Right, y);
                for (; next < g.RowCount && y + height <= b.Bottom; next++)
                {
                    var r = g.GetRow(next);
                    if (r.RowType == RowType.GroupHeader) { e.Graphics.DrawString(r.GroupCaption, bold, Brushes.Black, b.Left, y); y += height; }
                    else Line(c => g[c.Index, next].FormattedValue, g.Font);
                }
            }
            e.HasMorePages = next < g.RowCount;
        }
    }
}

/*
 * A WinForms user control that puts a Janus GridEX under a command bar and a title panel, and
 * hands grid actions to the host mostly through events. The host calls SetDataset to bind a
 * DataSet, and filtering, column choice, printing, CSV export and clipboard copy then all read
 * that DS and the grid's RootTable columns, so most of them return early while nothing is bound.
 * Reloading is left to the host: the requery command and a new max-records choice only raise
 * AfterRequery or MaxRecordsChanged. Deletes go through the grid's DeletingRecords event, where
 * AllowDelete, the CustomDeleteConfirm handler and a Yes/No box decide in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using GridBool = Janus.Windows.GridEX.InheritableBoolean;
using UIBool = Janus.Windows.UI.InheritableBoolean;
using CommandType = Janus.Windows.UI.CommandBars.CommandType;

namespace VALSANO.GridMain
{
    /// <summary>
    /// A bound grid with a title area, a max-records selector and a command bar. The host gives it a DataSet
    /// and works on the inner grid GRD directly.
    /// </summary>
    public class KSGridMain : UserControl, ISupportsEdit
    {
        public delegate void ProgressChangeEventHandler(int PercentDone, string Status);
        public delegate void StatusChangeEventHandler(string Status, bool bWaitCursor);
        public delegate void MaxRecordsChangedEventHandler();
        public delegate void AfterRequeryEventHandler();
        public delegate void CustomDeleteConfirmEventHandler(ref DialogResult Result);
        public delegate void ShowPopUpEventHandler();

        /// <summary>
        /// Raised by CSVExport only: 0 with the options dialog's caption at the start and 100 with
        /// an empty text in the finally block, so it comes even after an error.
        /// </summary>
        public event ProgressChangeEventHandler ProgressChange;
        /// <summary>
        /// Print raises it with the preparing text and bWaitCursor true, then with an empty text
        /// and false when the print document ends.
        /// </summary>
        public event StatusChangeEventHandler StatusChange;
        /// <summary>The user picked another max-records value; the host loads again.</summary>
        public event MaxRecordsChangedEventHandler MaxRecordsChanged;
        /// <summary>The requery command was used; the host loads the data again.</summary>
        public event AfterRequeryEventHandler AfterRequery;
        /// <summary>Before rows are deleted; a handler that sets Yes or No replaces the built-in question.</summary>
        public event CustomDeleteConfirmEventHandler CustomDeleteConfirm;
        /// <summary>Right click on the grid; the host shows its context menu.</summary>
        public event ShowPopUpEventHandler ShowPopUp;
        /// <summary>The grid got the focus and reports itself as the target of the Edit menu.</summary>
        public event UpdateEditMenuEventHandler UpdateEditMenu;

        /// <summary>
        /// Public so the host can set columns, formats and handlers itself; the control only adds
        /// its DeletingRecords, MouseUp and Enter handlers.
        /// </summary>
        public GridEX GRD;
        public UICommandBar ToolBar1;
        public UICommand cmdFilter;

        /// <summary>
        /// Caption of the column dialog, the export options dialog, the delete question and the
        /// error box.
        /// </summary>
        public string DialogTitle = "VALSANO-Grid";
        public bool AllowAddNew { get; set; }
        public bool AllowCopy { get; set; }
        public bool AllowExport { get; set; }
        public bool AllowPrint { get; set; }
        public bool SelectionToolbarVisible { get; set; }
        public string IniFilename { get; set; }
        public OdbcConnection ODBCConn { get; set; }
        public OleDbConnection OLEDBConn { get; set; }
        public SqlConnection SQLConn { get; set; }

        /// <summary>The set last given to SetDataset; null after ClearGrid.</summary>
        public DataSet DS { get; private set; }

        /// <summary>
        /// Supplies the command texts and images by key, the max-records label text and the
        /// DeleteQuestion text with its {0} count placeholder.
        /// </summary>
        private readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(KSGridMain));
        private Panel pnlTitle;
        private Label lblTitle, lblTitle2, lblTitle3, lblMaxRecords;
        private ComboBox cboMaxRecords;
        /// <summary>
        /// Parallel to cboMaxRecords.Items: the value at an index is the row count of the entry at
        /// that index, with 0 for the All entry.
        /// </summary>
        private List<int> MaxRecordChoices = new List<int>();
        private int m_MaxRecords;
        /// <summary>
        /// bFillingMaxRecords is true while the MaxRecords setter refills the combo, so the
        /// selection changes that causes raise no MaxRecordsChanged.
        /// </summary>
        private bool m_TitleVisible, m_MaxRecordsVisible, bFillingMaxRecords;

        public KSGridMain()
        {
            GRD = new GridEX { Dock = DockStyle.Fill, AllowEdit = GridBool.False };
            GRD.DeletingRecords += GRD_DeletingRecords;
            GRD.MouseUp += GRD_MouseUp;
            // Passing itself lets the host send Edit menu commands such as Copy to this control
            // while the grid has the focus.
            GRD.Enter += (s, e) => UpdateEditMenu?.Invoke(this);

            ToolBar1 = new UICommandBar { Dock = DockStyle.Top };
            foreach (var key in new[] { "cmdRequery", "Separator5", "cmdEditRecord", "cmdNewRecord", "cmdEditGrid", "cmdDeleteRecord",
                "Separator2", "cmdFilter", "cmdColumns", "cmdPrint", "cmdExport" })
            {
                // Keys starting with Separator become separators; every other key is a command
                // that ToolBar1_CommandClick dispatches by the same key.
                var c = new UICommand(key, "", key.StartsWith("Separator") ? CommandType.Separator : CommandType.Command);
                // Text, image and other properties come from resource entries named after the key.
                resources.ApplyResources(c, key);
                ToolBar1.Commands.Add(c);
            }
            cmdFilter = ToolBar1.Commands["cmdFilter"];
            // Hidden until the host shows it; its Checked state mirrors whether the first table's
            // view has a row filter.
            cmdFilter.Visible = UIBool.False;
            ToolBar1.CommandClick += ToolBar1_CommandClick;

            lblTitle = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Font.FontFamily, 10f, FontStyle.Bold) };
            lblTitle2 = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(12, 0, 0, 0) };
            lblTitle3 = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(12, 0, 0, 0) };
            lblMaxRecords = new Label { AutoSize = true, Dock = DockStyle.Right, TextAlign = ContentAlignment.MiddleRight };
            resources.ApplyResources(lblMaxRecords, "lblMaxRecords");
            cboMaxRecords = new ComboBox { Dock = DockStyle.Right, Width = 80, DropDownStyle = ComboBoxStyle.DropDownList };
            cboMaxRecords.SelectedIndexChanged += cboMaxRecords_SelectedIndexChanged;
            pnlTitle = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(4, 2, 4, 2) };
            // Docking lays out the last added control first, so cboMaxRecords ends at the right
            // edge with its label to its left, and the left labels read Title, Title2, Title3 from
            // the left.
            pnlTitle.Controls.AddRange(new Control[] { lblTitle3, lblTitle2, lblTitle, lblMaxRecords, cboMaxRecords });

            // GRD is added first, so it is docked last and fills what remains below the title
            // panel and then the toolbar.
            Controls.AddRange(new Control[] { GRD, ToolBar1, pnlTitle });
            Size = new Size(400, 300);
            // Fills the max-records combo with All selected; both visibility flags are still
            // false, so ArrangeTitle hides the whole title panel.
            MaxRecords = 0;
            TitleVisible = false;
        }

        public string Title { get => lblTitle.Text; set => lblTitle.Text = value; }
        public string Title2 { get => lblTitle2.Text; set => lblTitle2.Text = value; }
        public string Title3 { get => lblTitle3.Text; set => lblTitle3.Text = value; }
        public bool TitleVisible { get => m_TitleVisible; set { m_TitleVisible = value; ArrangeTitle(); } }
        public bool MaxRecordsVisible { get => m_MaxRecordsVisible; set { m_MaxRecordsVisible = value; ArrangeTitle(); } }

        public bool AllowEdit
        {
            get => GRD.AllowEdit == GridBool.True;
            set => GRD.AllowEdit = value ? GridBool.True : GridBool.False;
        }

        /// <summary>Without it no rows can be deleted, also not by GRD.Delete().</summary>
        public bool AllowDelete
        {
            get => GRD.AllowDelete == GridBool.True;
            set => GRD.AllowDelete = value ? GridBool.True : GridBool.False;
        }

        /// <summary>Rows to load; 0 = all.</summary>
        public int MaxRecords
        {
            get => m_MaxRecords;
            set
            {
                // The value is kept as given; a negative one is stored but shows All in the combo.
                m_MaxRecords = value;
                var list = new List<int> { 100, 500, 1000, 5000, 10000, 50000 };
                // Example: 2000 is added and sorted into 100, 500, 1000, 2000, 5000, 10000, 50000;
                // 0 is appended after sorting so All is always the last entry, and a value already
                // listed is not added twice.
                if (value > 0 && !list.Contains(value))
                    list.Add(value);
                list.Sort();
                list.Add(0);
                MaxRecordChoices = list;
                bFillingMaxRecords = true;
                cboMaxRecords.Items.Clear();
                foreach (int n in list)
                    cboMaxRecords.Items.Add(n == 0 ? Properties.Resources.MaxRecordsAll : n.ToString());
                // For 2000 this selects index 3; for 0 or a negative value, IndexOf(0) picks the
                // last entry.
                cboMaxRecords.SelectedIndex = list.IndexOf(Math.Max(0, value));
                bFillingMaxRecords = false;
            }
        }

        private void ArrangeTitle()
        {
            // Only visibility changes; the panel stays shown while either part is on.
            lblTitle.Visible = lblTitle2.Visible = lblTitle3.Visible = m_TitleVisible;
            lblMaxRecords.Visible = cboMaxRecords.Visible = m_MaxRecordsVisible;
            pnlTitle.Visible = m_TitleVisible || m_MaxRecordsVisible;
        }

        private void cboMaxRecords_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the changes made by the MaxRecords setter and any moment with no selection.
            if (bFillingMaxRecords || cboMaxRecords.SelectedIndex < 0)
                return;
            // Writes the field directly, not through MaxRecords, so the list keeps its entries and
            // the choice causes no refill.
            m_MaxRecords = MaxRecordChoices[cboMaxRecords.SelectedIndex];
            MaxRecordsChanged?.Invoke();
        }

        /// <summary>Shows the first table of the set; the columns exist when this returns.</summary>
        public void SetDataset(DataSet ds)
        {
            DS = ds;
            GRD.DataSource = null;  // a new structure even when the same table comes again
            GRD.DataSource = ds;
            if (ds == null)
                GRD.RetrieveStructure();
            // Keeps the filter button in step with a set that arrives with a RowFilter already on
            // its first table's default view.
            cmdFilter.Checked = ds != null && ds.Tables.Count > 0 && ds.Tables[0].DefaultView.RowFilter != "" ? UIBool.True : UIBool.False;
        }

        public void SetSelectable()
        {
            // Without a bound structure there are no columns to change.
            if (GRD.RootTable == null)
                return;
            foreach (GridEXColumn c in GRD.RootTable.Columns)
            {
                c.Selectable = true;
                c.SelectableCells = SelectableCells.SingleColumn;
            }
        }

        public void ClearGrid() => SetDataset(null);

        /// <summary>
        /// Does nothing while no structure exists.
        /// </summary>
        public void ClearGroups() => GRD.RootTable?.Groups.Clear();

        /// <summary>Groups the rows by the column at this index of the table.</summary>
        public void GroupByColumn(int ColumnIndex) => GRD.RootTable.Groups.Add(new GridEXGroup(GRD.RootTable.Columns[ColumnIndex]));

        public void SelectAll() => GRD.SelectAll();

        public void InvertSelection()
        {
            foreach (DataGridViewRow r in GRD.Rows)
                r.Selected = !r.Selected;
        }

        /// <summary>Lets the user choose the visible columns.</summary>
        public void ShowFieldListDialog()
        {
            if (GRD.RootTable == null)
                return;
            using (var f = new Form { Text = DialogTitle, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(260, 320),
                MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.SizableToolWindow })
            {
                var lb = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
                var ok = new Button { Text = Properties.Resources.OK, Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                // Items are added in column order, so item i stands for Columns[i] when the checks
                // are read back.
                foreach (GridEXColumn c in GRD.RootTable.Columns)
                    lb.Items.Add(c.Caption, c.Visible);
                f.Controls.AddRange(new Control[] { lb, ok });
                f.AcceptButton = ok;
                // Closing or cancelling the dialog leaves every column as it was.
                if (f.ShowDialog(FindForm()) != DialogResult.OK)
                    return;
                for (int i = 0; i < lb.Items.Count; i++)
                    GRD.RootTable.Columns[i].Visible = lb.GetItemChecked(i);
            }
        }

        /// <summary>Shows the grid as it is (visible columns, groups, order) in a print preview, from which it prints.</summary>
        public void Print()
        {
            // Does nothing unless AllowPrint is set and a structure exists.
            if (!AllowPrint || GRD.RootTable == null)
                return;
            StatusChange?.Invoke(Properties.Resources.StatusPreparePrinting, true);
            using (var doc = new GridEXPrintDocument { GridEX = GRD, DocumentName = Title })
            using (var dlg = new PrintPreviewDialog { Document = doc, Size = new Size(800, 600) })
            {
                // The wait status set above is cleared only by this handler, when the document
                // ends printing.
                doc.EndPrint += (s, e) => StatusChange?.Invoke("", false);
                dlg.ShowDialog(FindForm());
            }
        }

        /// <summary>Writes rows and columns chosen in frmCSVExportOptions to a delimited text file.</summary>
        public void CSVExport()
        {
            // Needs AllowExport and a bound set with a table; GRD.RootTable is then read for the
            // column list.
            if (!AllowExport || DS == null || DS.Tables.Count == 0)
                return;
            var t = DS.Tables[0];
            using (var f = new frmCSVExportOptions())
            {
                f.DialogTitle = DialogTitle;
                foreach (GridEXColumn c in GRD.RootTable.Columns)
                    f.LBColumns.Items.Add(c.Caption, c.Visible);
                // The dialog's bOK, not its DialogResult, tells whether the user confirmed.
                f.ShowDialog(FindForm());
                if (!f.bOK)
                    return;
                string file;
                using (var sfd = new SaveFileDialog { Title = f.Text, Filter = "CSV (*.csv)|*.csv|Text (*.txt)|*.txt|*.*|*.*", DefaultExt = "csv" })
                {
                    if (sfd.ShowDialog(FindForm()) != DialogResult.OK)
                        return;
                    file = sfd.FileName;
                }
                // All takes every table column in table order, Visible takes the grid's visible
                // columns in display order, otherwise each checked list index is a GRD column
                // index whose Key names the table column.
                var columns = f.optColumnsAll.Checked ? t.Columns.Cast<DataColumn>().ToList()
                    : f.optColumnsVisible.Checked ? VisibleColumns()
                    : f.LBColumns.CheckedIndices.Cast<int>().Select(i => t.Columns[GRD.RootTable.Columns[i].Key]).ToList();
                // Selected rows come in display order, visible rows are those GetRows returns, and
                // all rows skip deleted ones, since a deleted DataRow's current values can't be
                // read.
                var rows = f.optRowsSelected.Checked ? SelectedDataRows()
                    : f.optRowsVisible.Checked ? GRD.GetRows().Select(r => r.DataRow)
                    : t.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted);
                // The DOS entry writes the OEM code page of the current culture.
                var enc = f.bASCII ? Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.OEMCodePage) : f.Encoding;
                ProgressChange?.Invoke(0, f.Text);
                try
                {
                    // The file is overwritten, not appended; the chosen culture sets the decimal
                    // and date formats of non-text values.
                    using (var w = new StreamWriter(file, false, enc))
                        WriteCSV(w, columns, rows, f.Delimiter, f.chkQuotes.Checked, f.chkFieldnames.Checked,
                            f.chkInvariantCulture.Checked ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture);
                }
                catch (Exception ex)
                {
                    // A write error is shown to the user and not rethrown; a partly written file
                    // can remain.
                    modGlobal.ErrMsgBox(ex.Message, DialogTitle);
                }
                finally
                {
                    ProgressChange?.Invoke(100, "");
                }
            }
        }

        /// <summary>One line per row; with Quotes, text values are put in double quotes (inner ones doubled).</summary>
        internal static void WriteCSV(TextWriter w, IList<DataColumn> Columns, IEnumerable<DataRow> Rows, string Delimiter,
            bool Quotes, bool FieldNames, CultureInfo Culture)
        {
            // Only string values are quoted, so numbers, dates and DBNull go through
            // Convert.ToString with the culture and DBNull gives an empty field. Example: with
            // Quotes, He said "hi" becomes "He said ""hi""", and 1234.5 under a German culture
            // becomes 1234,5; column names are strings, so the header is quoted too.
            string Field(object v) => v is string s && Quotes ? "\"" + s.Replace("\"", "\"\"") + "\"" : Convert.ToString(v, Culture);
            if (FieldNames)
                w.WriteLine(string.Join(Delimiter, Columns.Select(c => Field(c.ColumnName))));
            // Rows is enumerated once, here, so a lazy query built in CSVExport runs inside its
            // try block.
            foreach (var r in Rows)
                w.WriteLine(string.Join(Delimiter, Columns.Select(c => Field(r[c]))));
        }

        /// <summary>The DataRows of the selected records, in display order.</summary>
        internal IEnumerable<DataRow> SelectedDataRows() =>
            GRD.SelectedItems.Where(i => i.RowType == RowType.Record).Select(i => i.GetRow().DataRow).ToList();

        /// <summary>
        /// Maps each visible grid column by Key to the column of the first table, ordered by
        /// Position, the order shown; CSVExport and Copy both use it.
        /// </summary>
        private List<DataColumn> VisibleColumns() =>
            GRD.RootTable.Columns.Where(c => c.Visible).OrderBy(c => c.Position).Select(c => DS.Tables[0].Columns[c.Key]).ToList();

        /// <summary>
        /// Needs AllowCopy and a bound set, even one without rows.
        /// </summary>
        public bool CanCopy => AllowCopy && DS != null;

        /// <summary>Copies the selected rows, visible columns with a header line, tab separated.</summary>
        public void Copy()
        {
            if (!CanCopy)
                return;
            var w = new StringWriter();
            // Header line and tab delimiter, without quotes, in the current culture.
            WriteCSV(w, VisibleColumns(), SelectedDataRows(), "\t", false, true, CultureInfo.CurrentCulture);
            Clipboard.SetText(w.ToString());
        }

        private void ToolBar1_CommandClick(object sender, CommandEventArgs e)
        {
            // Keys without a case here, such as cmdNewRecord or cmdEditGrid, do nothing in this
            // handler.
            switch (e.Command.Key)
            {
                case "cmdRequery":
                    AfterRequery?.Invoke();
                    break;
                case "cmdFilter":
                    ToggleFilter();
                    break;
                case "cmdColumns":
                    ShowFieldListDialog();
                    break;
                case "cmdPrint":
                    Print();
                    break;
                case "cmdExport":
                    CSVExport();
                    break;
            }
        }

        /// <summary>Shows only the rows with the current cell's value in its column; used again, shows all rows.</summary>
        private void ToggleFilter()
        {
            // Works on the first table's DefaultView; without a bound table the button does
            // nothing.
            var view = DS?.Tables.Count > 0 ? DS.Tables[0].DefaultView : null;
            if (view == null)
                return;
            var row = GRD.CurrentRow;
            // Any filter, also one the set arrived with, is cleared first instead of being
            // replaced.
            if (view.RowFilter != "")
                view.RowFilter = "";
            else if (row?.DataRow != null)
            {
                // The current cell's column is looked up by its Name in the table, and the value
                // is read from the current row's DataRow.
                var col = view.Table.Columns[GRD.CurrentCell.OwningColumn.Name];
                object v = row.DataRow[col];
                // Brackets allow spaces in the name; backslash and ] are escaped with a backslash,
                // so Unit]Price becomes [Unit\]Price].
                string name = "[" + col.ColumnName.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
                // Strings get doubled single quotes, so O'Brien gives [Name] = 'O''Brien'; dates
                // use #MM/dd/yyyy HH:mm:ss#, other values the invariant culture so decimals keep a
                // point, and DBNull becomes IS NULL.
                view.RowFilter = v == DBNull.Value ? name + " IS NULL"
                    : v is string s ? name + " = '" + s.Replace("'", "''") + "'"
                    : v is DateTime d ? name + " = #" + d.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#"
                    : name + " = " + Convert.ToString(v, CultureInfo.InvariantCulture);
            }
            // Checked is on only while a filter is set.
            cmdFilter.Checked = view.RowFilter != "" ? UIBool.True : UIBool.False;
        }

        private void GRD_DeletingRecords(object sender, CancelEventArgs e)
        {
            // None stays when AllowDelete is off, which cancels the delete without asking.
            var result = DialogResult.None;
            if (AllowDelete)
            {
                // A handler that sets any value other than None skips the message box; only Yes
                // lets the rows go.
                CustomDeleteConfirm?.Invoke(ref result);
                // The {0} in the question text becomes the count of selected items.
                if (result == DialogResult.None)
                    result = MessageBox.Show(FindForm(), resources.GetString("DeleteQuestion").Replace("{0}", GRD.SelectedItems.Count.ToString()),
                        DialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            e.Cancel = result != DialogResult.Yes;
        }

        private void GRD_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            // A right click on a row outside the selection selects that row first.
            var hit = GRD.HitTest(e.X, e.Y);
            // Column and row indexes are negative for headers and empty space, so those clicks
            // change no selection but still raise ShowPopUp.
            if (hit.RowIndex >= 0 && hit.ColumnIndex >= 0 && !GRD.Rows[hit.RowIndex].Selected)
                GRD.CurrentCell = GRD[hit.ColumnIndex, hit.RowIndex];
            ShowPopUp?.Invoke();
        }
    }
}

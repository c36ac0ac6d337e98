/*
 * Lets the user pick an import source, open it through UniversalDB and map each database field to
 * one of its columns. AddDBField has to be called before the form is shown, because OnLoad builds
 * one grid row per ImportFields entry, and all later steps rely on grid row i belonging to
 * ImportFields[i]. Opening a source fills each row's combo with that table's columns and
 * preselects one. OK copies the choices into ImportFields, rejects missing required fields, merges
 * the choices into SavedMapping and rewrites the mapping file.
 */
namespace VALSANO.UniversalDB
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using VALSANO.Common;
    using VALSANO.UniversalDB.Properties;

    /// <summary>
    /// Opens the data to import through UniversalDB and lets the user say which import column
    /// feeds each database field (AddDBField). The mapping is kept in DefaultMappingFilename as
    /// "field TAB column" lines and offered again next time.
    /// </summary>
    public class ImportDialog : Form
    {
        /// <summary>
        /// The Help button passes this to modGlobal.OpenURL.
        /// </summary>
        public string HelpURL = "";
        /// <summary>
        /// OnLoad reads this file only if it exists, and OK rewrites it. A failed write is ignored.
        /// </summary>
        public string DefaultMappingFilename = "";
        /// <summary>
        /// The order of the entries is the order of the grid rows.
        /// </summary>
        public ImportFieldCollection ImportFields { get; } = new ImportFieldCollection();
        /// <summary>The import table (Tables[0]), null until a source was opened.</summary>
        public DataSet DS => this.UDB.DS;

        private readonly UniversalDB UDB = new UniversalDB();
        /// <summary>
        /// Maps a database field name to the import column chosen for it, as read from the mapping
        /// file and updated on OK.
        /// </summary>
        private readonly Dictionary<string, string> SavedMapping = new Dictionary<string, string>();
        /// <summary>
        /// Each item is a pair of display text and open function, so SelectedValue is the function
        /// to call.
        /// </summary>
        private readonly ComboBox cboSource = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 9), Width = 170 };
        private readonly Label lblSource = new Label { Location = new Point(380, 13), AutoSize = true };
        private readonly DataGridView GRD = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, EditMode = DataGridViewEditMode.EditOnEnter
        };

        public ImportDialog()
        {
            this.UDB.ParentForm = this;
            // Refresh repaints the label at once, so status text shows while an open blocks the UI
            // thread. The wait flag is not used here.
            this.UDB.ShowStatus += (s, wait) => { this.lblSource.Text = s; this.lblSource.Refresh(); };
            // The array order is the order of the combo. Each open function returns false when the
            // user cancels or the open fails.
            var sources = new[]
            {
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_CSV, this.UDB.OpenCSV),
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_Excel, this.UDB.OpenExcel),
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_Access, this.UDB.OpenAccess),
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_SQL_Server, this.UDB.OpenSQLServer),
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_WindowsContacts, this.UDB.OpenWindowsContacts),
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_Outlook, this.UDB.OpenOutlook),
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_SharePoint, this.UDB.OpenSharePoint),
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_BulkMailer, this.UDB.OpenBulkMailer3),
                new KeyValuePair<string, Func<bool>>(Resources.ImportSource_Other, this.UDB.OpenDotNetDatalink)
            };
            // Key and Value are the property names of KeyValuePair, so the combo shows the text
            // and returns the delegate.
            this.cboSource.DisplayMember = "Key";
            this.cboSource.ValueMember = "Value";
            this.cboSource.DataSource = sources;
            var cmdOpen = new Button { Text = Resources.Import2, Location = new Point(290, 8), Width = 80 };
            cmdOpen.Click += this.cmdOpen_Click;
            var top = new Panel { Dock = DockStyle.Top, Height = 40 };
            top.Controls.AddRange(new Control[] { new Label { Text = Resources.Import1, Location = new Point(8, 13), AutoSize = true }, this.cboSource, cmdOpen, this.lblSource });

            // Column 0 shows the field, column 1 the chosen import column. Only Cells[1] is read
            // back.
            this.GRD.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Resources.Import3, ReadOnly = true });
            this.GRD.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = Resources.Import4, FlatStyle = FlatStyle.Flat });

            var cmdOK = new Button { Text = Resources.Import8, Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(420, 8), Width = 80 };
            var cmdCancel = new Button { Text = Resources.Import9, Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(506, 8), Width = 80, DialogResult = DialogResult.Cancel };
            var cmdHelp = new Button { Text = Resources.Import7, Location = new Point(8, 8), Width = 80 };
            cmdOK.Click += this.cmdOK_Click;
            cmdHelp.Click += (s, e) => modGlobal.OpenURL(this.HelpURL);
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 40, Width = 594 };
            bottom.Controls.AddRange(new Control[] { cmdHelp, cmdOK, cmdCancel });

            // GRD is added first, so the docked Top and Bottom panels take their edges before it
            // and the grid fills the space between them.
            this.Controls.AddRange(new Control[] { this.GRD, top, bottom });
            this.ClientSize = new Size(594, 420);
            // Enter presses OK. Escape closes the form through cmdCancel's DialogResult, without
            // any handler.
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            // The status text shown until a source is opened.
            this.lblSource.Text = Resources.Import10;
        }

        /// <summary>Offers a database field for mapping; Required ones must get an import column.</summary>
        public void AddDBField(string Fieldname, string Displayname, bool Required)
        {
            // Fields added after the form has loaded get no grid row, because OnLoad builds the
            // rows only once.
            this.ImportFields.Add(Fieldname, Displayname, Required);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Each line is split on tab, and only lines with exactly two parts count, so lines
            // with no tab or with extra tabs are skipped. A field listed twice keeps its last
            // column. For example, "Name\tLastName" maps Name to LastName.
            if (File.Exists(this.DefaultMappingFilename))
                foreach (string[] pair in File.ReadAllLines(this.DefaultMappingFilename).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                    this.SavedMapping[pair[0]] = pair[1];
            // " *" marks a required field. The combo cell stays empty until a source is opened.
            foreach (ImportFieldEntry f in this.ImportFields)
                this.GRD.Rows.Add(f.Displayname + (f.Required ? " *" : ""), "");
        }

        private void cmdOpen_Click(object sender, EventArgs e)
        {
            // Invokes the selected open function. On false the grid keeps its earlier choices.
            if (!((Func<bool>)this.cboSource.SelectedValue)())
                return;
            DataTable t = this.DS.Tables[0];
            // The blank first entry lets a field map to nothing. For columns ID and Name the list
            // becomes "", "ID", "Name".
            string[] columns = new[] { "" }.Concat(t.Columns.Cast<DataColumn>().Select(c => c.ColumnName)).ToArray();
            // The status line shows the database name and the number of rows read.
            this.lblSource.Text = string.Format(Resources.Import11, this.UDB.dbName, t.Rows.Count);
            // The column chosen last time, else one of the same name, else none.
            for (int i = 0; i < this.ImportFields.Count; i++)
            {
                string field = this.ImportFields[i].Fieldname;
                string col;
                // A saved column counts only if the new source still has it. Otherwise a column
                // with the field's name in any case is taken, for example field "email" takes
                // column "EMail". Failing both, the choice is blank.
                if (!this.SavedMapping.TryGetValue(field, out col) || !columns.Contains(col))
                    col = columns.FirstOrDefault(c => string.Equals(c, field, StringComparison.OrdinalIgnoreCase)) ?? "";
                var cell = (DataGridViewComboBoxCell)this.GRD.Rows[i].Cells[1];
                // Items are replaced on every open so they match the current source. They are
                // filled before Value, since a combo cell's value must be one of its items.
                cell.Items.Clear();
                cell.Items.AddRange(columns);
                cell.Value = col;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // OK before any source is open shows a message and keeps the dialog open.
            if (this.DS == null)
            {
                modGlobal.ErrMsgBox(Resources.Import5);
                return;
            }
            // EndEdit commits a combo that is still being edited, so its latest choice is read
            // below.
            this.GRD.EndEdit();
            for (int i = 0; i < this.ImportFields.Count; i++)
                this.ImportFields[i].AssignField(this.GRD.Rows[i].Cells[1].Value.SafeString());
            // Lists by display name the required fields that AssignField left unassigned.
            string[] missing = this.ImportFields.Where(f => f.Required && !f.assigned).Select(f => f.Displayname).ToArray();
            // The dialog stays open so the user can complete the mapping.
            if (missing.Length > 0)
            {
                modGlobal.ErrMsgBox(string.Format(Resources.Import6, string.Join(", ", missing)));
                return;
            }
            // Merging into SavedMapping keeps the lines of fields that this dialog did not offer,
            // so the file can serve several callers.
            foreach (ImportFieldEntry f in this.ImportFields)
                this.SavedMapping[f.Fieldname] = f.AssignedField;
            try
            {
                // Rewrites the whole file, one "field TAB column" line per key.
                File.WriteAllLines(this.DefaultMappingFilename, this.SavedMapping.Select(p => p.Key + "\t" + p.Value));
            }
            catch (Exception)
            {
                // The mapping is only a suggestion for next time; the import goes on without it.
            }
            // Setting DialogResult closes the modal form with OK.
            this.DialogResult = DialogResult.OK;
        }
    }

    /// <summary>The import library as a designer component.</summary>
    public class DBImport : System.ComponentModel.Component
    {
        public string DefaultMappingFilename { get; set; } = "";
    }
}

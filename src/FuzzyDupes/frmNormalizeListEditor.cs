/*
 * Reads the Formats and Replacements tables of the rules file into two grids. On Save, it builds a
 * new DataSet named Normalize from the grid rows and writes it over the file. Loading and saving
 * share XmlPath and the column mapping given by each grid column's DataPropertyName: FillGrid uses
 * that name to pick the table column, and ReadGrid uses it to name the column it creates. A failed
 * load disables Save, so a file that could not be read is never replaced by the empty grids.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VALSANO.Common;

namespace FuzzyDupes
{
    /// <summary>
    /// Editor of the normalization rules in Normalize.xml beside the exe: the formats on the left, the
    /// replacements (in the order they are applied) on the right. Save writes the file back, so the next
    /// search uses the changed rules; Cancel leaves the file alone. The grids are unbound: a DataGridView
    /// bound to a DataTable loses or misplaces new rows under Mono.
    /// </summary>
    public class frmNormalizeListEditor : VALSANO.VisualStyles.VistaWindow
    {
        private IContainer components;

        private Label lblFormats;
        private DataGridView grdFormats;
        private DataGridViewTextBoxColumn colID;
        private DataGridViewTextBoxColumn colFormatName;
        private Label lblReplacements;
        private DataGridView grdReplacements;
        private DataGridViewTextBoxColumn colFormatID;
        private DataGridViewTextBoxColumn colFind;
        private DataGridViewTextBoxColumn colReplace;
        private Janus.Windows.EditControls.UIButton cmdSave;
        private Janus.Windows.EditControls.UIButton cmdCancel;

        public frmNormalizeListEditor()
        {
            this.InitializeComponent();
        }

        private static string XmlPath
        {
            get { return Strings.ApplicationPath() + "Normalize.xml"; }
        }

        private void frmNormalizeListEditor_Load(object sender, EventArgs e)
        {
            try
            {
                using (var ds = new DataSet())
                {
                    // ReadXml infers the tables from the file. A table missing from the file comes
                    // back as null, and FillGrid then leaves that grid empty.
                    ds.ReadXml(XmlPath);
                    FillGrid(grdFormats, ds.Tables["Formats"]);
                    FillGrid(grdReplacements, ds.Tables["Replacements"]);
                }
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
                cmdSave.Enabled = false;
            }
        }

        // Each grid column shows the table column named by its DataPropertyName.
        private static void FillGrid(DataGridView grd, DataTable t)
        {
            if (t == null)
                return;
            foreach (DataRow r in t.Rows)
            {
                // Cells are filled by grid position. A grid column whose name the file lacks gets
                // an empty string instead of failing; for example, a Replacements table without
                // Replace shows an empty last column.
                var values = new object[grd.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    string col = grd.Columns[i].DataPropertyName;
                    values[i] = t.Columns.Contains(col) ? r[col].SafeString() : "";
                }
                grd.Rows.Add(values);
            }
        }

        // Rows with an empty first cell (format ID) are left out.
        private static void ReadGrid(DataGridView grd, DataTable t)
        {
            // The new table's columns follow the grid columns in the same order, so values[i]
            // below lands in grid column i's column and the XML element names are the
            // DataPropertyNames.
            foreach (DataGridViewColumn c in grd.Columns)
                t.Columns.Add(c.DataPropertyName);
            foreach (DataGridViewRow r in grd.Rows)
            {
                // IsNewRow skips the grid's blank entry row. The first cell is ID in the formats
                // grid and FormatID in the replacements grid, so a replacement without a format ID
                // is dropped on save.
                if (r.IsNewRow || r.Cells[0].Value.SafeString().Trim() == "")
                    continue;
                var values = new object[grd.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = r.Cells[i].Value.SafeString();
                // Rows are added in grid order, so the saved replacements keep the order the user
                // sees.
                t.Rows.Add(values);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell that is still being edited; without it, the last typed value
            // would be missing from the written file.
            grdFormats.EndEdit();
            grdReplacements.EndEdit();
            try
            {
                // The DataSet name becomes the root element of the written XML.
                using (var ds = new DataSet("Normalize"))
                {
                    ReadGrid(grdFormats, ds.Tables.Add("Formats"));
                    ReadGrid(grdReplacements, ds.Tables.Add("Replacements"));
                    ds.WriteXml(XmlPath);
                }
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
                // On a write error the dialog stays open with the grids untouched, so the user can
                // retry.
                return;
            }
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNormalizeListEditor));
            this.lblFormats = new System.Windows.Forms.Label();
            this.grdFormats = new System.Windows.Forms.DataGridView();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFormatName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblReplacements = new System.Windows.Forms.Label();
            this.grdReplacements = new System.Windows.Forms.DataGridView();
            this.colFormatID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFind = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReplace = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdSave = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdFormats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReplacements)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFormats
            // 
            resources.ApplyResources(this.lblFormats, "lblFormats");
            this.lblFormats.Name = "lblFormats";
            // 
            // grdFormats
            // 
            this.grdFormats.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colID, this.colFormatName });
            resources.ApplyResources(this.grdFormats, "grdFormats");
            this.grdFormats.Name = "grdFormats";
            this.grdFormats.RowHeadersWidth = 24;
            // 
            // colID
            // 
            this.colID.DataPropertyName = "ID";
            resources.ApplyResources(this.colID, "colID");
            this.colID.Name = "colID";
            // 
            // colFormatName
            // 
            this.colFormatName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFormatName.DataPropertyName = "FormatName";
            resources.ApplyResources(this.colFormatName, "colFormatName");
            this.colFormatName.Name = "colFormatName";
            // 
            // lblReplacements
            // 
            resources.ApplyResources(this.lblReplacements, "lblReplacements");
            this.lblReplacements.Name = "lblReplacements";
            // 
            // grdReplacements
            // 
            this.grdReplacements.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colFormatID, this.colFind, this.colReplace });
            resources.ApplyResources(this.grdReplacements, "grdReplacements");
            this.grdReplacements.Name = "grdReplacements";
            this.grdReplacements.RowHeadersWidth = 24;
            // 
            // colFormatID
            // 
            this.colFormatID.DataPropertyName = "FormatID";
            resources.ApplyResources(this.colFormatID, "colFormatID");
            this.colFormatID.Name = "colFormatID";
            // 
            // colFind
            // 
            this.colFind.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFind.DataPropertyName = "Find";
            resources.ApplyResources(this.colFind, "colFind");
            this.colFind.Name = "colFind";
            // 
            // colReplace
            // 
            this.colReplace.DataPropertyName = "Replace";
            resources.ApplyResources(this.colReplace, "colReplace");
            this.colReplace.Name = "colReplace";
            // 
            // cmdSave
            // 
            resources.ApplyResources(this.cmdSave, "cmdSave");
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // frmNormalizeListEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.lblFormats);
            this.Controls.Add(this.grdFormats);
            this.Controls.Add(this.lblReplacements);
            this.Controls.Add(this.grdReplacements);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdCancel);
            this.MinimizeBox = false;
            this.Name = "frmNormalizeListEditor";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmNormalizeListEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdFormats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReplacements)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

/*
 * Dialog that asks how a deletion list is built: the sort field and direction within each
 * duplicate group, and whether the first or the last record is kept. The caller shows it modally,
 * then reads cboFields, the sort radios and radKeepLastRecord only when bOK is true. Cancel and
 * closing the window leave bOK false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FuzzyDupes
{
    /// <summary>
    /// Options of a deletion or clean list: the sort field and direction within each duplicate group and
    /// which record of the group is kept. The caller sets Text and fills cboFields.
    /// </summary>
    public class frmDeleteListOptions : VALSANO.VisualStyles.VistaWindow
    {
        /// <summary>Set true only by cmdOK_Click.</summary>
        public bool bOK;
        private IContainer components;

        private Janus.Windows.EditControls.UIButton cmdCancel;
        private Janus.Windows.EditControls.UIButton cmdOK;
        private Label lblField;
        public Janus.Windows.EditControls.UIComboBox cboFields;
        private Janus.Windows.EditControls.UIGroupBox grpSort;
        public Janus.Windows.EditControls.UIRadioButton radSortAscending;
        public Janus.Windows.EditControls.UIRadioButton radSortDescending;
        private Janus.Windows.EditControls.UIGroupBox grpKeep;
        private Janus.Windows.EditControls.UIRadioButton radKeepFirstRecord;
        /// <summary>
        /// The keep choice is read from this button alone; the first-record button stays private.
        /// </summary>
        public Janus.Windows.EditControls.UIRadioButton radKeepLastRecord;

        public frmDeleteListOptions()
        {
            this.InitializeComponent();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            bOK = true;
            // Closing a modal form this way still sets its result to Cancel, so callers test bOK
            // rather than the dialog result.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Defaults are ascending sort and keeping the first record.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeleteListOptions));
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.lblField = new System.Windows.Forms.Label();
            this.cboFields = new Janus.Windows.EditControls.UIComboBox();
            this.grpSort = new Janus.Windows.EditControls.UIGroupBox();
            this.radSortAscending = new Janus.Windows.EditControls.UIRadioButton();
            this.radSortDescending = new Janus.Windows.EditControls.UIRadioButton();
            this.grpKeep = new Janus.Windows.EditControls.UIGroupBox();
            this.radKeepFirstRecord = new Janus.Windows.EditControls.UIRadioButton();
            this.radKeepLastRecord = new Janus.Windows.EditControls.UIRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpSort)).BeginInit();
            this.grpSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpKeep)).BeginInit();
            this.grpKeep.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblField
            // 
            resources.ApplyResources(this.lblField, "lblField");
            this.lblField.Name = "lblField";
            // 
            // cboFields
            // 
            this.cboFields.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.cboFields, "cboFields");
            this.cboFields.Name = "cboFields";
            this.cboFields.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // grpSort
            // 
            this.grpSort.Controls.Add(this.radSortAscending);
            this.grpSort.Controls.Add(this.radSortDescending);
            resources.ApplyResources(this.grpSort, "grpSort");
            this.grpSort.Name = "grpSort";
            // 
            // radSortAscending
            // 
            this.radSortAscending.Checked = true;
            resources.ApplyResources(this.radSortAscending, "radSortAscending");
            this.radSortAscending.Name = "radSortAscending";
            this.radSortAscending.TabStop = true;
            this.radSortAscending.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radSortDescending
            // 
            resources.ApplyResources(this.radSortDescending, "radSortDescending");
            this.radSortDescending.Name = "radSortDescending";
            this.radSortDescending.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // grpKeep
            // 
            this.grpKeep.Controls.Add(this.radKeepFirstRecord);
            this.grpKeep.Controls.Add(this.radKeepLastRecord);
            resources.ApplyResources(this.grpKeep, "grpKeep");
            this.grpKeep.Name = "grpKeep";
            // 
            // radKeepFirstRecord
            // 
            this.radKeepFirstRecord.Checked = true;
            resources.ApplyResources(this.radKeepFirstRecord, "radKeepFirstRecord");
            this.radKeepFirstRecord.Name = "radKeepFirstRecord";
            this.radKeepFirstRecord.TabStop = true;
            this.radKeepFirstRecord.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radKeepLastRecord
            // 
            resources.ApplyResources(this.radKeepLastRecord, "radKeepLastRecord");
            this.radKeepLastRecord.Name = "radKeepLastRecord";
            this.radKeepLastRecord.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // frmDeleteListOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.lblField);
            this.Controls.Add(this.cboFields);
            this.Controls.Add(this.grpSort);
            this.Controls.Add(this.grpKeep);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeleteListOptions";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.grpSort)).EndInit();
            this.grpSort.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpKeep)).EndInit();
            this.grpKeep.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

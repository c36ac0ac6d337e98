/*
 * Collects options for a delimited-text export of a grid: which columns and rows to export, the
 * separator, the encoding, quoting, a header row and culture handling. Load fills the separator
 * and encoding lists in a fixed order. The Delimiter and Encoding properties convert between combo
 * indexes and values using that same order. OK runs IsValid and only then sets bOK and closes,
 * while Cancel closes through its DialogResult. Callers assign Delimiter and Encoding after Load
 * and read bOK, the properties and the internal controls once the dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;

namespace VALSANO.GridMain
{
    /// <summary>
    /// Options dialog for a delimited-text export of a grid. The caller reads bOK and the public
    /// properties after the dialog closes.
    /// </summary>
    public class frmCSVExportOptions : VALSANO.VisualStyles.VistaWindow
    {
        /// <summary>
        /// Set to true only by cmdOK_Click after IsValid passes. Cancel and closing the window
        /// leave it false.
        /// </summary>
        public bool bOK;
        private System.ComponentModel.Container components;
        /// <summary>
        /// True only when the second encoding entry ("ASCII (DOS)") is selected.
        /// </summary>
        public bool bASCII
        {
            get { return cboEncoding.SelectedIndex == 1; }
        }
        public Encoding Encoding
        {
            get
            {
                // An index of -1, which the combo has before Load adds its items, falls to the
                // default branch.
                switch (cboEncoding.SelectedIndex)
                {
                    case 0:
                        return Encoding.Default;
                    case 1:
                        return Encoding.Default;
                    case 2:
                        return Encoding.Unicode;
                    default:
                        return Encoding.Default;
                }
            }
            // Matches by EncodingName. Any encoding other than Default, ASCII or Unicode selects
            // the first entry, index 0.
            set
            {
                // Comparing EncodingName rather than the instances lets an equal encoding obtained
                // elsewhere still match. A null value throws here, because its EncodingName is
                // read.
                if (value.EncodingName == Encoding.Default.EncodingName)
                {
                    cboEncoding.SelectedIndex = 0;
                    return;
                }
                if (value.EncodingName == Encoding.ASCII.EncodingName)
                {
                    cboEncoding.SelectedIndex = 1;
                    return;
                }
                if (value.EncodingName == Encoding.Unicode.EncodingName)
                {
                    cboEncoding.SelectedIndex = 2;
                    return;
                }
                cboEncoding.SelectedIndex = 0;
            }
        }

        public string Delimiter
        {
            // Index 4 is the custom choice: its text is returned trimmed, so input of only spaces
            // yields an empty string. With no selection (-1) the result is also empty.
            get
            {
                switch (cboDelimiter.SelectedIndex)
                {
                    case 0:
                        return ",";
                    case 1:
                        return ";";
                    case 2:
                        return "\t";
                    case 3:
                        return "|";
                    case 4:
                        // For example, typed text " # " gives "#".
                        return txtDelimiter.Text.Trim();
                    default:
                        return "";
                }
            }
            // Any value that is not one of the four fixed separators, including the empty string,
            // selects the custom entry and is copied into the text box.
            set
            {

                // Only exact matches pick a fixed entry. For example, ", " (comma plus space) is
                // not ",", so it goes to the custom entry with its space kept in the text box. The
                // getter later trims that space and returns ",".
                switch (value)
                {
                    case ",":
                        cboDelimiter.SelectedIndex = 0;
                        break;
                    case ";":
                        cboDelimiter.SelectedIndex = 1;
                        break;
                    case "\t":
                        cboDelimiter.SelectedIndex = 2;
                        break;
                    case "|":
                        cboDelimiter.SelectedIndex = 3;
                        break;
                    default:
                        cboDelimiter.SelectedIndex = 4;
                        txtDelimiter.Text = value;
                        break;
                }
                
                // The text box is enabled here as well as in the change handler, so its state
                // always follows the index set above.
                txtDelimiter.Enabled = cboDelimiter.SelectedIndex == 4;
            }
        }

        /// <summary>
        /// Caption for the error boxes shown by IsValid.
        /// </summary>
        public string DialogTitle = "VALSANO-Grid"; 

        public frmCSVExportOptions()
        {
            //Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

        }

        internal UIButton cmdOK;
        internal UIButton cmdCancel;
        internal UIGroupBox UiGroupBox1;
        /// <summary>
        /// These three radio buttons choose which columns to export. The designer starts with
        /// optColumnsAll checked, so the column list starts disabled.
        /// </summary>
        internal Janus.Windows.EditControls.UIRadioButton optColumnsVisible;
        internal Janus.Windows.EditControls.UIRadioButton optColumnsAll;
        internal UIGroupBox UiGroupBox2;
        internal Label Label3;
        internal UIComboBox cboEncoding;
        internal Label Label2;
        internal Janus.Windows.GridEX.EditControls.EditBox txtDelimiter;
        internal UIComboBox cboDelimiter;
        internal Label Label1;
        /// <summary>
        /// chkQuotes and chkFieldnames start checked in the designer. No property wraps them or
        /// chkInvariantCulture, so a caller reads their Checked state directly.
        /// </summary>
        internal UICheckBox chkQuotes;
        internal UICheckBox chkFieldnames;
        /// <summary>
        /// The item order must match the index cases in Delimiter and Encoding. Because this fills
        /// the lists and resets the selection, values given through Delimiter or Encoding must be
        /// assigned after Load.
        /// </summary>
        private void frmCSVExportOptions_Load(object sender, System.EventArgs e)
        {
            // Setting index 1 below raises SelectedIndexChanged, whose handler recomputes this
            // flag, so semicolon becomes the default with the text box disabled.
            txtDelimiter.Enabled = false;
            cboDelimiter.Items.Add(Properties.Resources.CSVKomma);
            cboDelimiter.Items.Add(Properties.Resources.CSVSemikolon);
            cboDelimiter.Items.Add(Properties.Resources.CSVTabulator);
            cboDelimiter.Items.Add(Properties.Resources.CSVPipe);
            cboDelimiter.Items.Add(Properties.Resources.CSVOther);
            cboDelimiter.SelectedIndex = 1;
            cboEncoding.Items.Add("ANSI (Standard)");
            cboEncoding.Items.Add("ASCII (DOS)");
            cboEncoding.Items.Add("Unicode");
            cboEncoding.SelectedIndex = 0;
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            // cmdOK has no DialogResult, so the dialog stays open until the input passes.
            if (!IsValid())
                return;

            // Close on a modal form with no DialogResult set ends ShowDialog with Cancel. That is
            // why bOK, not the return value, tells the caller that the input was accepted.
            bOK = true;
            Close();
        }

        /// <summary>
        /// The first failing rule shows its message, focuses the control to fix and stops the
        /// check.
        /// </summary>
        private bool IsValid()
        {
            // Exporting only checked columns needs at least one column checked.
            if (optColumnsChecked.Checked && LBColumns.CheckedItems.Count == 0)
            {
                modGlobal.ErrMsgBox(Properties.Resources.CSVS2, DialogTitle);
                LBColumns.Focus();
                return false;
            }

            // The same Trim as the Delimiter getter is used here, so once OK has passed, the
            // getter cannot return an empty custom separator. For example, "   " fails this check.
            if (cboDelimiter.SelectedIndex == 4 && txtDelimiter.Text.Trim() == "")
            {
                modGlobal.ErrMsgBox(Properties.Resources.CSVS1, DialogTitle);
                txtDelimiter.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// This runs for user changes and for the programmatic index changes in Load and in the
        /// Delimiter setter.
        /// </summary>
        private void cboDelimiter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            txtDelimiter.Enabled = cboDelimiter.SelectedIndex == 4;
        }



        internal UIRadioButton optRowsSelected;
        internal UIRadioButton optRowsAll;

        internal UIGroupBox uiGroupBox3;

        internal UIRadioButton optColumnsChecked;

        /// <summary>
        /// The column list and its buttons are usable only in checked-columns mode.
        /// </summary>
        private void optColumnsChecked_CheckedChanged(object sender, System.EventArgs e)
        {
            LBColumns.Enabled = optColumnsChecked.Checked;
            cmdCheckAll.Enabled = optColumnsChecked.Checked;
            cmdCheckNone.Enabled = optColumnsChecked.Checked;
        }

        private void cmdCheckAll_Click(object sender, System.EventArgs e)
        {
            // Visits every item index from 0 to Count - 1. An empty list does nothing.
            for (int n = 0; n < LBColumns.Items.Count; n += 1)
            {
                LBColumns.SetItemChecked(n, true);
            }
        }

        private void cmdCheckNone_Click(object sender, System.EventArgs e)
        {
            for (int n = 0; n < LBColumns.Items.Count; n += 1)
            {
                LBColumns.SetItemChecked(n, false);
            }
        }

        /// <summary>
        /// Internal, so code outside the form can fill and read the column list. IsValid counts its
        /// CheckedItems. CheckOnClick toggles an item with one click.
        /// </summary>
        internal System.Windows.Forms.CheckedListBox LBColumns;
        private UIButton cmdCheckNone;
        private UIButton cmdCheckAll;
        internal Janus.Windows.EditControls.UIRadioButton optRowsVisible;
        internal UICheckBox chkInvariantCulture;

        /// <summary>
        /// Frees components only on an explicit dispose, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls; text, positions and sizes come from the form's resources through
        /// ApplyResources. cmdOK is the AcceptButton, so Enter goes through cmdOK_Click and its
        /// validation. cmdCancel is the CancelButton with DialogResult Cancel, so Escape closes the
        /// dialog and leaves bOK false. Each BeginInit and SuspendLayout here is matched by EndInit
        /// and ResumeLayout at the end.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCSVExportOptions));
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.UiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.cmdCheckNone = new Janus.Windows.EditControls.UIButton();
            this.cmdCheckAll = new Janus.Windows.EditControls.UIButton();
            this.LBColumns = new System.Windows.Forms.CheckedListBox();
            this.optColumnsChecked = new Janus.Windows.EditControls.UIRadioButton();
            this.optColumnsVisible = new Janus.Windows.EditControls.UIRadioButton();
            this.optColumnsAll = new Janus.Windows.EditControls.UIRadioButton();
            this.UiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.chkInvariantCulture = new Janus.Windows.EditControls.UICheckBox();
            this.cboEncoding = new Janus.Windows.EditControls.UIComboBox();
            this.txtDelimiter = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cboDelimiter = new Janus.Windows.EditControls.UIComboBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.chkQuotes = new Janus.Windows.EditControls.UICheckBox();
            this.chkFieldnames = new Janus.Windows.EditControls.UICheckBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.optRowsVisible = new Janus.Windows.EditControls.UIRadioButton();
            this.optRowsSelected = new Janus.Windows.EditControls.UIRadioButton();
            this.optRowsAll = new Janus.Windows.EditControls.UIRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.UiGroupBox1)).BeginInit();
            this.UiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UiGroupBox2)).BeginInit();
            this.UiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // UiGroupBox1
            // 
            this.UiGroupBox1.Controls.Add(this.cmdCheckNone);
            this.UiGroupBox1.Controls.Add(this.cmdCheckAll);
            this.UiGroupBox1.Controls.Add(this.LBColumns);
            this.UiGroupBox1.Controls.Add(this.optColumnsChecked);
            this.UiGroupBox1.Controls.Add(this.optColumnsVisible);
            this.UiGroupBox1.Controls.Add(this.optColumnsAll);
            resources.ApplyResources(this.UiGroupBox1, "UiGroupBox1");
            this.UiGroupBox1.Name = "UiGroupBox1";
            this.UiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // cmdCheckNone
            // 
            resources.ApplyResources(this.cmdCheckNone, "cmdCheckNone");
            this.cmdCheckNone.Name = "cmdCheckNone";
            this.cmdCheckNone.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdCheckNone.Click += new System.EventHandler(this.cmdCheckNone_Click);
            // 
            // cmdCheckAll
            // 
            resources.ApplyResources(this.cmdCheckAll, "cmdCheckAll");
            this.cmdCheckAll.Name = "cmdCheckAll";
            this.cmdCheckAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdCheckAll.Click += new System.EventHandler(this.cmdCheckAll_Click);
            // 
            // LBColumns
            // 
            this.LBColumns.CheckOnClick = true;
            resources.ApplyResources(this.LBColumns, "LBColumns");
            this.LBColumns.FormattingEnabled = true;
            this.LBColumns.Name = "LBColumns";
            // 
            // optColumnsChecked
            // 
            resources.ApplyResources(this.optColumnsChecked, "optColumnsChecked");
            this.optColumnsChecked.Name = "optColumnsChecked";
            this.optColumnsChecked.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.optColumnsChecked.CheckedChanged += new System.EventHandler(this.optColumnsChecked_CheckedChanged);
            // 
            // optColumnsVisible
            // 
            resources.ApplyResources(this.optColumnsVisible, "optColumnsVisible");
            this.optColumnsVisible.Name = "optColumnsVisible";
            this.optColumnsVisible.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // optColumnsAll
            // 
            resources.ApplyResources(this.optColumnsAll, "optColumnsAll");
            this.optColumnsAll.Checked = true;
            this.optColumnsAll.Name = "optColumnsAll";
            this.optColumnsAll.TabStop = true;
            this.optColumnsAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // UiGroupBox2
            // 
            this.UiGroupBox2.Controls.Add(this.chkInvariantCulture);
            this.UiGroupBox2.Controls.Add(this.cboEncoding);
            this.UiGroupBox2.Controls.Add(this.txtDelimiter);
            this.UiGroupBox2.Controls.Add(this.cboDelimiter);
            this.UiGroupBox2.Controls.Add(this.Label1);
            this.UiGroupBox2.Controls.Add(this.chkQuotes);
            this.UiGroupBox2.Controls.Add(this.chkFieldnames);
            this.UiGroupBox2.Controls.Add(this.Label3);
            this.UiGroupBox2.Controls.Add(this.Label2);
            resources.ApplyResources(this.UiGroupBox2, "UiGroupBox2");
            this.UiGroupBox2.Name = "UiGroupBox2";
            this.UiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // chkInvariantCulture
            // 
            resources.ApplyResources(this.chkInvariantCulture, "chkInvariantCulture");
            this.chkInvariantCulture.Name = "chkInvariantCulture";
            this.chkInvariantCulture.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // cboEncoding
            // 
            this.cboEncoding.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.cboEncoding, "cboEncoding");
            this.cboEncoding.Name = "cboEncoding";
            this.cboEncoding.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // txtDelimiter
            // 
            resources.ApplyResources(this.txtDelimiter, "txtDelimiter");
            this.txtDelimiter.MaxLength = 12;
            this.txtDelimiter.Name = "txtDelimiter";
            this.txtDelimiter.TextAlignment = Janus.Windows.GridEX.TextAlignment.Right;
            this.txtDelimiter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // cboDelimiter
            // 
            this.cboDelimiter.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.cboDelimiter, "cboDelimiter");
            this.cboDelimiter.Name = "cboDelimiter";
            this.cboDelimiter.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cboDelimiter.SelectedIndexChanged += new System.EventHandler(this.cboDelimiter_SelectedIndexChanged);
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.Name = "Label1";
            // 
            // chkQuotes
            // 
            resources.ApplyResources(this.chkQuotes, "chkQuotes");
            this.chkQuotes.Checked = true;
            this.chkQuotes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkQuotes.Name = "chkQuotes";
            this.chkQuotes.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // chkFieldnames
            // 
            resources.ApplyResources(this.chkFieldnames, "chkFieldnames");
            this.chkFieldnames.Checked = true;
            this.chkFieldnames.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFieldnames.Name = "chkFieldnames";
            this.chkFieldnames.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.Name = "Label3";
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Name = "Label2";
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Controls.Add(this.optRowsVisible);
            this.uiGroupBox3.Controls.Add(this.optRowsSelected);
            this.uiGroupBox3.Controls.Add(this.optRowsAll);
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // optRowsVisible
            // 
            resources.ApplyResources(this.optRowsVisible, "optRowsVisible");
            this.optRowsVisible.Name = "optRowsVisible";
            this.optRowsVisible.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // optRowsSelected
            // 
            resources.ApplyResources(this.optRowsSelected, "optRowsSelected");
            this.optRowsSelected.Name = "optRowsSelected";
            this.optRowsSelected.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // optRowsAll
            // 
            resources.ApplyResources(this.optRowsAll, "optRowsAll");
            this.optRowsAll.Checked = true;
            this.optRowsAll.Name = "optRowsAll";
            this.optRowsAll.TabStop = true;
            this.optRowsAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // frmCSVExportOptions
            // 
            this.AcceptButton = this.cmdOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.uiGroupBox3);
            this.Controls.Add(this.UiGroupBox2);
            this.Controls.Add(this.UiGroupBox1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCSVExportOptions";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCSVExportOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.UiGroupBox1)).EndInit();
            this.UiGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UiGroupBox2)).EndInit();
            this.UiGroupBox2.ResumeLayout(false);
            this.UiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }

}

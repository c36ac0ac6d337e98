/*
 * Modal dialog that lets the user pick either the standard option or a file, whose path is typed
 * in or chosen through an open-file dialog. The path box is enabled only while the file option is
 * checked, and it is kept in step on load and on every check change. OK checks the path only when
 * the file option is selected, then sets bOK and closes. Cancel closes through the form's
 * CancelButton and leaves bOK false, so callers should read bOK once the dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace VALSANO.UniversalDB
{
    public class frmSelectWab : VALSANO.VisualStyles.VistaWindow
    {
        private IContainer components;

        internal Janus.Windows.EditControls.UIButton cmdOK;

        internal Janus.Windows.EditControls.UIButton cmdCancel;

        internal Janus.Windows.EditControls.UIRadioButton radStandard;

        internal Janus.Windows.EditControls.UIRadioButton radWabFile;

        internal Janus.Windows.GridEX.EditControls.EditBox txtFilename;

        /// <summary>
        /// Set to true only by cmdOK_Click after validation passes. Closing the dialog any other
        /// way leaves it false.
        /// </summary>
        public bool bOK;

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(VALSANO.UniversalDB.frmSelectWab));
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.radStandard = new Janus.Windows.EditControls.UIRadioButton();
            this.radWabFile = new Janus.Windows.EditControls.UIRadioButton();
            this.txtFilename = new Janus.Windows.GridEX.EditControls.EditBox();
            this.SuspendLayout();
            componentResourceManager.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            componentResourceManager.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            componentResourceManager.ApplyResources(this.radStandard, "radStandard");
            this.radStandard.Checked = true;
            this.radStandard.Name = "radStandard";
            this.radStandard.TabStop = true;
            this.radStandard.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            componentResourceManager.ApplyResources(this.radWabFile, "radWabFile");
            this.radWabFile.Name = "radWabFile";
            this.radWabFile.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.radWabFile.CheckedChanged += new System.EventHandler(this.radWabFile_CheckedChanged);
            this.txtFilename.ButtonStyle = Janus.Windows.GridEX.EditControls.EditButtonStyle.Ellipsis;
            componentResourceManager.ApplyResources(this.txtFilename, "txtFilename");
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtFilename.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.txtFilename.ButtonClick += new System.EventHandler(this.txtFilename_ButtonClick);
            base.AcceptButton = this.cmdOK;
            componentResourceManager.ApplyResources(this, "$this");
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.cmdCancel;
            base.Controls.Add(this.txtFilename);
            base.Controls.Add(this.radWabFile);
            base.Controls.Add(this.radStandard);
            base.Controls.Add(this.cmdOK);
            base.Controls.Add(this.cmdCancel);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSelectWab";
            base.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSelectWab_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public frmSelectWab()
        {
            this.InitializeComponent();
        }

        private void frmSelectWab_Load(object sender, System.EventArgs e)
        {
            this.EnableControls();
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            // With the file option checked, an empty path or a file that does not exist shows an
            // error, puts focus back on the box and keeps the dialog open. The standard option
            // closes with no checks.
            if (this.radWabFile.Checked)
            {
                if (this.txtFilename.Text == "")
                {
                    modGlobal.ErrMsgBox(VALSANO.UniversalDB.Properties.Resources.SelectWab1);
                    this.txtFilename.Focus();
                    return;
                }
                if (!modHelperFunctions.FileExists(this.txtFilename.Text))
                {
                    modGlobal.ErrMsgBox(VALSANO.UniversalDB.Properties.Resources.SelectWab2);
                    this.txtFilename.Focus();
                    return;
                }
            }
            this.bOK = true;
            base.Close();
        }

        private void txtFilename_ButtonClick(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = VALSANO.UniversalDB.Properties.Resources.SelectWab3;
            openFileDialog.Filter = VALSANO.UniversalDB.Properties.Resources.SelectWab4;
            openFileDialog.CheckFileExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.DereferenceLinks = true;
            openFileDialog.FilterIndex = 1;
            openFileDialog.FileName = "";
            // A cancelled dialog leaves the current text as it was. Both branches dispose the
            // dialog.
            if (openFileDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                openFileDialog.Dispose();
            }
            else
            {
                this.txtFilename.Text = openFileDialog.FileName;
                openFileDialog.Dispose();
            }
        }

        private void EnableControls()
        {
            // radStandard starts checked, so the box starts disabled until radWabFile is chosen.
            this.txtFilename.Enabled = this.radWabFile.Checked;
        }

        private void radWabFile_CheckedChanged(object sender, System.EventArgs e)
        {
            this.EnableControls();
        }
    }
}

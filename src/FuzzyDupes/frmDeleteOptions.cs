/*
 * Dialog that asks whether records are deleted in memory only or in the data source itself. The
 * caller reads radDeletePhysical.Checked after a modal show, and only when bOK is true. In-memory
 * deletion is checked at start.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FuzzyDupes
{
    /// <summary>
    /// Where records are deleted: in memory only (the default) or physically in the data source. The caller
    /// disables radDeletePhysical when the source cannot delete.
    /// </summary>
    public class frmDeleteOptions : VALSANO.VisualStyles.VistaWindow
    {
        /// <summary>Set true only by cmdOK_Click.</summary>
        public bool bOK;
        private IContainer components;

        private Janus.Windows.EditControls.UIButton cmdCancel;
        private Janus.Windows.EditControls.UIButton cmdOK;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.EditControls.UIRadioButton radDeleteMemory;
        /// <summary>
        /// The only choice the caller can read; unchecked means in-memory deletion.
        /// </summary>
        public Janus.Windows.EditControls.UIRadioButton radDeletePhysical;

        public frmDeleteOptions()
        {
            this.InitializeComponent();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            bOK = true;
            // Close leaves the modal result at Cancel, so bOK is what tells the caller OK was
            // pressed.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeleteOptions));
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.radDeleteMemory = new Janus.Windows.EditControls.UIRadioButton();
            this.radDeletePhysical = new Janus.Windows.EditControls.UIRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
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
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.radDeleteMemory);
            this.uiGroupBox1.Controls.Add(this.radDeletePhysical);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            // 
            // radDeleteMemory
            // 
            this.radDeleteMemory.Checked = true;
            resources.ApplyResources(this.radDeleteMemory, "radDeleteMemory");
            this.radDeleteMemory.Name = "radDeleteMemory";
            this.radDeleteMemory.TabStop = true;
            this.radDeleteMemory.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radDeletePhysical
            // 
            resources.ApplyResources(this.radDeletePhysical, "radDeletePhysical");
            this.radDeletePhysical.Name = "radDeletePhysical";
            this.radDeletePhysical.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // frmDeleteOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeleteOptions";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

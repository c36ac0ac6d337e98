/*
 * Dialog for a fuzzy merge: which records to bring in, and the match thresholds. The caller reads
 * the public radio buttons and ucThresholds1 after a modal show, when bOK is true. New records
 * only is checked at start, and Help opens the context help for import options.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FuzzyDupes
{
    public class frmFuzzyMergeOptions : VALSANO.VisualStyles.VistaWindow
    {
        /// <summary>Set true only by cmdOK_Click.</summary>
        public bool bOK;
        private IContainer components;

        private Janus.Windows.EditControls.UIButton cmdHelp;
        private Janus.Windows.EditControls.UIButton cmdCancel;
        private Janus.Windows.EditControls.UIButton cmdOK;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        public Janus.Windows.EditControls.UIRadioButton radMergeNew;
        public Janus.Windows.EditControls.UIRadioButton radMergeDupes;
        /// <summary>The caller's "otherwise" case: new records and duplicates.</summary>
        private Janus.Windows.EditControls.UIRadioButton radMergeNewDupes;
        public Janus.Windows.EditControls.UIRadioButton radMergeClean;
        /// <summary>
        /// Public so the caller can read and set both thresholds directly.
        /// </summary>
        public ucThresholds ucThresholds1;

        public frmFuzzyMergeOptions()
        {
            this.InitializeComponent();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            bOK = true;
            // Close leaves the modal result at Cancel; bOK is the accept signal.
            this.Close();
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            modHelp.ShowHelp(FuzzyDupes.modHelp.HelpKeys.CTX_ImportOptions);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Defaults are new records only, a threshold of 90 and a cluster threshold of about 0.667.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFuzzyMergeOptions));
            this.cmdHelp = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.radMergeNew = new Janus.Windows.EditControls.UIRadioButton();
            this.radMergeDupes = new Janus.Windows.EditControls.UIRadioButton();
            this.radMergeNewDupes = new Janus.Windows.EditControls.UIRadioButton();
            this.radMergeClean = new Janus.Windows.EditControls.UIRadioButton();
            this.ucThresholds1 = new FuzzyDupes.ucThresholds();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdHelp
            // 
            resources.ApplyResources(this.cmdHelp, "cmdHelp");
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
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
            this.uiGroupBox1.Controls.Add(this.radMergeNew);
            this.uiGroupBox1.Controls.Add(this.radMergeDupes);
            this.uiGroupBox1.Controls.Add(this.radMergeNewDupes);
            this.uiGroupBox1.Controls.Add(this.radMergeClean);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            // 
            // radMergeNew
            // 
            this.radMergeNew.Checked = true;
            resources.ApplyResources(this.radMergeNew, "radMergeNew");
            this.radMergeNew.Name = "radMergeNew";
            this.radMergeNew.TabStop = true;
            this.radMergeNew.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radMergeDupes
            // 
            resources.ApplyResources(this.radMergeDupes, "radMergeDupes");
            this.radMergeDupes.Name = "radMergeDupes";
            this.radMergeDupes.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radMergeNewDupes
            // 
            resources.ApplyResources(this.radMergeNewDupes, "radMergeNewDupes");
            this.radMergeNewDupes.Name = "radMergeNewDupes";
            this.radMergeNewDupes.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radMergeClean
            // 
            resources.ApplyResources(this.radMergeClean, "radMergeClean");
            this.radMergeClean.Name = "radMergeClean";
            this.radMergeClean.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // ucThresholds1
            // 
            this.ucThresholds1.BackColor = System.Drawing.Color.Transparent;
            this.ucThresholds1.ClusterThreshold = 0.6666666666666666;
            resources.ApplyResources(this.ucThresholds1, "ucThresholds1");
            this.ucThresholds1.Name = "ucThresholds1";
            this.ucThresholds1.Threshold = 90;
            // 
            // frmFuzzyMergeOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.ucThresholds1);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFuzzyMergeOptions";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

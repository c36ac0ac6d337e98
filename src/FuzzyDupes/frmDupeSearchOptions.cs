/*
 * Dialog for a duplicate search: the match and cluster thresholds, and whether only duplicates or
 * all records come back. Both thresholds pass straight through to the embedded ucThresholds
 * control, so the values a caller sets before showing the dialog are what the user sees and edits.
 * After a modal show the caller reads the properties when bOK is true.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FuzzyDupes
{
    public class frmDupeSearchOptions : VALSANO.VisualStyles.VistaWindow
    {
        /// <summary>Set true only by cmdOK_Click.</summary>
        public bool bOK;
        private IContainer components;

        private Janus.Windows.EditControls.UIButton cmdCancel;
        private Janus.Windows.EditControls.UIButton cmdOK;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.EditControls.UIRadioButton radDupesAll;
        private Janus.Windows.EditControls.UIRadioButton radDupesOnly;
        /// <summary>
        /// Holds both threshold values; this form stores no copy of its own.
        /// </summary>
        private ucThresholds ucThresholds1;

        public frmDupeSearchOptions()
        {
            this.InitializeComponent();
        }

        /// <summary>Match threshold in percent.</summary>
        public double Threshold
        {
            get { return ucThresholds1.Threshold; }
            set { ucThresholds1.Threshold = value; }
        }

        /// <summary>Cluster threshold as a fraction.</summary>
        public double ClusterThreshold
        {
            get { return ucThresholds1.ClusterThreshold; }
            set { ucThresholds1.ClusterThreshold = value; }
        }

        /// <summary>
        /// Read-only; radDupesAll gives FuzzyDupesDupesAll, and otherwise FuzzyDupesDupes is
        /// returned.
        /// </summary>
        public KS.FuzzyDupesNet.DupeReturnResults DupeSearchOption
        {
            get { return radDupesAll.Checked ? KS.FuzzyDupesNet.DupeReturnResults.FuzzyDupesDupesAll : KS.FuzzyDupesNet.DupeReturnResults.FuzzyDupesDupes; }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            bOK = true;
            // The modal result stays Cancel after Close, so only bOK marks an accepted dialog.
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
        /// Defaults are a 90 percent threshold, a cluster threshold of about 0.667 and duplicates
        /// only.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDupeSearchOptions));
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.radDupesAll = new Janus.Windows.EditControls.UIRadioButton();
            this.radDupesOnly = new Janus.Windows.EditControls.UIRadioButton();
            this.ucThresholds1 = new FuzzyDupes.ucThresholds();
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
            this.uiGroupBox1.Controls.Add(this.radDupesOnly);
            this.uiGroupBox1.Controls.Add(this.radDupesAll);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            // 
            // radDupesOnly
            // 
            this.radDupesOnly.Checked = true;
            resources.ApplyResources(this.radDupesOnly, "radDupesOnly");
            this.radDupesOnly.Name = "radDupesOnly";
            this.radDupesOnly.TabStop = true;
            this.radDupesOnly.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radDupesAll
            // 
            resources.ApplyResources(this.radDupesAll, "radDupesAll");
            this.radDupesAll.Name = "radDupesAll";
            this.radDupesAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // ucThresholds1
            // 
            this.ucThresholds1.BackColor = System.Drawing.Color.Transparent;
            this.ucThresholds1.ClusterThreshold = 0.6666666666666666;
            resources.ApplyResources(this.ucThresholds1, "ucThresholds1");
            this.ucThresholds1.Name = "ucThresholds1";
            this.ucThresholds1.Threshold = 90;
            // 
            // frmDupeSearchOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.ucThresholds1);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDupeSearchOptions";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

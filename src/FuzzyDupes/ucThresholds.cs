/*
 * Keeps both thresholds in fields and mirrors them in two numeric boxes. The setters store the
 * exact value and display a rounded copy. The ValueChanged handlers copy user edits back into the
 * fields and set the changed flag. bSetting is raised only around the programmatic update in
 * ShowValue, so setter calls never count as edits. The cluster value is stored as a fraction and
 * shown multiplied by 100.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FuzzyDupes
{
    /// <summary>
    /// The match threshold (percent) and the cluster threshold (a fraction, shown in percent). A value the
    /// user did not edit reads back exactly as it was set; DataChanged tells whether the user edited one.
    /// </summary>
    public class ucThresholds : UserControl
    {
        private double pThreshold = 90;
        /// <summary>
        /// Two thirds; its one-decimal box shows it as 66.7.
        /// </summary>
        private double pClusterThreshold = 0.6666666666666666;
        private bool pDataChanged;
        private bool bSetting;

        private Label lblThreshold;
        private Label lblClusterThreshold;
        private NumericUpDown numThreshold;
        private NumericUpDown numClusterThreshold;

        public ucThresholds()
        {
            this.InitializeComponent();
        }

        public double Threshold
        {
            get { return pThreshold; }
            set { pThreshold = value; ShowValue(numThreshold, value); }
        }

        public double ClusterThreshold
        {
            get { return pClusterThreshold; }
            set { pClusterThreshold = value; ShowValue(numClusterThreshold, value * 100); }
        }

        [Browsable(false)]
        public bool DataChanged
        {
            get { return pDataChanged; }
        }

        public void ResetDataChanged()
        {
            pDataChanged = false;
        }

        // Shows the value rounded to the box's decimals, so re-reading the box's text changes nothing.
        private void ShowValue(NumericUpDown num, double value)
        {
            bSetting = true;
            // Clamped to the box's range first, because assigning Value outside Minimum..Maximum
            // throws. For example, ClusterThreshold 0.6666 is shown as 66.66, which rounds to
            // 66.7.
            num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, Math.Round((decimal)value, num.DecimalPlaces)));
            bSetting = false;
        }

        private void numThreshold_ValueChanged(object sender, EventArgs e)
        {
            if (bSetting)
                return;
            pThreshold = (double)numThreshold.Value;
            pDataChanged = true;
        }

        private void numClusterThreshold_ValueChanged(object sender, EventArgs e)
        {
            if (bSetting)
                return;
            // An edit that leaves 66.7 stores 0.667, not the two thirds set earlier; the exact
            // value survives only while the box is untouched.
            pClusterThreshold = (double)numClusterThreshold.Value / 100;
            pDataChanged = true;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucThresholds));
            this.lblThreshold = new System.Windows.Forms.Label();
            this.numThreshold = new System.Windows.Forms.NumericUpDown();
            this.lblClusterThreshold = new System.Windows.Forms.Label();
            this.numClusterThreshold = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClusterThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // lblThreshold
            // 
            resources.ApplyResources(this.lblThreshold, "lblThreshold");
            this.lblThreshold.Name = "lblThreshold";
            // 
            // numThreshold
            // 
            this.numThreshold.DecimalPlaces = 1;
            resources.ApplyResources(this.numThreshold, "numThreshold");
            this.numThreshold.Name = "numThreshold";
            this.numThreshold.Value = new decimal(90);
            this.numThreshold.ValueChanged += new System.EventHandler(this.numThreshold_ValueChanged);
            // 
            // lblClusterThreshold
            // 
            resources.ApplyResources(this.lblClusterThreshold, "lblClusterThreshold");
            this.lblClusterThreshold.Name = "lblClusterThreshold";
            // 
            // numClusterThreshold
            // 
            this.numClusterThreshold.DecimalPlaces = 1;
            resources.ApplyResources(this.numClusterThreshold, "numClusterThreshold");
            this.numClusterThreshold.Name = "numClusterThreshold";
            this.numClusterThreshold.Value = new decimal(66.7);
            this.numClusterThreshold.ValueChanged += new System.EventHandler(this.numClusterThreshold_ValueChanged);
            // 
            // ucThresholds
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.numThreshold);
            this.Controls.Add(this.lblClusterThreshold);
            this.Controls.Add(this.numClusterThreshold);
            this.Name = "ucThresholds";
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClusterThreshold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

/*
 * Shows the number of trial days left, taken from modLicense.DaysLeft, or the expired text when
 * none are left. The setting is written in OnFormClosed, so the ticked box takes effect however
 * the dialog closes. That includes OK, Escape (which also clicks OK) and the title bar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FuzzyDupes
{
    /// <summary>
    /// The trial notice shown at startup to unlicensed users, with the trial days left. "Don't show again"
    /// sets ShowFairSoftwareMsg to 0 (the notice still comes when fewer than 20 days are left).
    /// </summary>
    public class frmStartupText : VALSANO.VisualStyles.VistaWindow
    {
        private IContainer components;

        private Label lblInfo;
        private Label lblDaysLeft;
        private Janus.Windows.EditControls.UICheckBox chkDontShowAgain;
        private Janus.Windows.EditControls.UIButton cmdOK;

        public frmStartupText()
        {
            this.InitializeComponent();
            int days = modLicense.DaysLeft();
            // Zero or a negative count shows the expired text; for example, 5 shows TrialDaysLeft
            // with {0} replaced by 5.
            lblDaysLeft.Text = days > 0 ? Properties.Resources.TrialDaysLeft.Replace("{0}", days.ToString()) : Properties.Resources.TrialExpired;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (chkDontShowAgain.Checked)
                Program.SaveMySetting("ShowFairSoftwareMsg", 0);
            base.OnFormClosed(e);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStartupText));
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblDaysLeft = new System.Windows.Forms.Label();
            this.chkDontShowAgain = new Janus.Windows.EditControls.UICheckBox();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            // 
            // lblDaysLeft
            // 
            resources.ApplyResources(this.lblDaysLeft, "lblDaysLeft");
            this.lblDaysLeft.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblDaysLeft.Name = "lblDaysLeft";
            // 
            // chkDontShowAgain
            // 
            resources.ApplyResources(this.chkDontShowAgain, "chkDontShowAgain");
            this.chkDontShowAgain.Name = "chkDontShowAgain";
            this.chkDontShowAgain.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // frmStartupText
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdOK;
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblDaysLeft);
            this.Controls.Add(this.chkDontShowAgain);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStartupText";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}

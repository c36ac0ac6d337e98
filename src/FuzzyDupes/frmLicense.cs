/*
 * Loads the saved licence name and key into the two boxes when the dialog opens, and writes the
 * trimmed box values back when OK is clicked. The settings are written before the check runs. A
 * rejected key therefore stays saved and appears again the next time the dialog opens.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VALSANO.Common;

namespace FuzzyDupes
{
    /// <summary>
    /// Registration: OK stores the licence name and key and checks them with modLicense.CheckRegistration,
    /// which sets Program.bLicensed. An invalid key keeps the dialog open.
    /// </summary>
    public class frmLicense : VALSANO.VisualStyles.VistaWindow
    {
        private IContainer components;

        private Label lblName;
        private TextBox txtName;
        private Label lblKey;
        private TextBox txtKey;
        private Janus.Windows.EditControls.UIButton cmdCancel;
        private Janus.Windows.EditControls.UIButton cmdOK;

        public frmLicense()
        {
            this.InitializeComponent();
            // Prefills the boxes with the last saved values, so a rejected key can be corrected
            // rather than retyped.
            txtName.Text = Program.GetMySetting("LicenseName", "").SafeString();
            txtKey.Text = Program.GetMySetting("LicenseKey", "").SafeString();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Program.SaveMySetting("LicenseName", txtName.Text.Trim());
            Program.SaveMySetting("LicenseKey", txtKey.Text.Trim());
            modLicense.CheckRegistration();
            // cmdOK has no DialogResult, so this Close is the only way OK ends the dialog. Cancel
            // closes through its DialogResult without writing any setting.
            if (Program.bLicensed)
                this.Close();
            else
                Program.ErrMsgBox(Properties.Resources.LicenseKeyInvalid);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense));
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            // 
            // lblKey
            // 
            resources.ApplyResources(this.lblKey, "lblKey");
            this.lblKey.Name = "lblKey";
            // 
            // txtKey
            // 
            resources.ApplyResources(this.txtKey, "txtKey");
            this.txtKey.Name = "txtKey";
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
            // frmLicense
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

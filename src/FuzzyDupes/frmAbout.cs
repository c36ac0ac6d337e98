/*
 * About box that shows the running assembly's name and version in its title label.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace FuzzyDupes
{
    /// <summary>About box: program name and version of this assembly.</summary>
    public class frmAbout : VALSANO.VisualStyles.VistaWindow
    {
        private IContainer components;

        private Label lblProduct;
        private Label lblDescription;
        private Janus.Windows.EditControls.UIButton cmdOK;

        public frmAbout()
        {
            this.InitializeComponent();
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            // For example, a name followed by a space and the four-part version.
            lblProduct.Text = name.Name + " " + name.Version.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// cmdOK is both the accept and the cancel button, so Enter and Esc each close the box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            resources.ApplyResources(this.lblProduct, "lblProduct");
            this.lblProduct.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Name = "lblProduct";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // frmAbout
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdOK;
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}

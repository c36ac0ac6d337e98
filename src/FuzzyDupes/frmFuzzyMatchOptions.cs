/*
 * Options dialog for fuzzy matching: the caller shows it, then reads the public radio buttons and
 * ucThresholds1 and checks bOK to learn whether OK was pressed. The designer preselects
 * radMatchNegative and sets Threshold to 90 and ClusterThreshold to two thirds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace FuzzyDupes
{
	public class frmFuzzyMatchOptions : VALSANO.VisualStyles.VistaWindow
	{
		
		
		/// <summary>
		/// Only cmdOK_Click sets this to true; Cancel, Escape or closing the window leave it at its
		/// default false.
		/// </summary>
		public bool bOK;
		private IContainer components;

		private Janus.Windows.EditControls.UIButton cmdHelp;
		private Janus.Windows.EditControls.UIButton cmdCancel;
		private Janus.Windows.EditControls.UIButton cmdOK;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
		public Janus.Windows.EditControls.UIRadioButton radMatchAll;
		public Janus.Windows.EditControls.UIRadioButton radMatchPositive;
		public Janus.Windows.EditControls.UIRadioButton radMatchNegative;
		public ucThresholds ucThresholds1;

		public frmFuzzyMatchOptions()
		{
			//This call is required by the Windows Form Designer.
			this.InitializeComponent();
		}
		
		private void cmdOK_Click(System.Object sender, System.EventArgs e)
		{
			// Set before Close so the flag is already true when the caller regains control.
			bOK = true;
			this.Close();
		}

		private void cmdHelp_Click(object sender, System.EventArgs e)
		{
			modHelp.ShowHelp(FuzzyDupes.modHelp.HelpKeys.CTX_RobinsonOptions);
		}


		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// The component container is released only on explicit disposal, not from a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code	
		//Required by the Windows Form Designer
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFuzzyMatchOptions));
            this.cmdHelp = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.radMatchAll = new Janus.Windows.EditControls.UIRadioButton();
            this.radMatchPositive = new Janus.Windows.EditControls.UIRadioButton();
            this.radMatchNegative = new Janus.Windows.EditControls.UIRadioButton();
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
            this.uiGroupBox1.Controls.Add(this.radMatchAll);
            this.uiGroupBox1.Controls.Add(this.radMatchPositive);
            this.uiGroupBox1.Controls.Add(this.radMatchNegative);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            // 
            // radMatchAll
            // 
            resources.ApplyResources(this.radMatchAll, "radMatchAll");
            this.radMatchAll.Name = "radMatchAll";
            this.radMatchAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radMatchPositive
            // 
            resources.ApplyResources(this.radMatchPositive, "radMatchPositive");
            this.radMatchPositive.Name = "radMatchPositive";
            this.radMatchPositive.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radMatchNegative
            // 
            this.radMatchNegative.Checked = true;
            resources.ApplyResources(this.radMatchNegative, "radMatchNegative");
            this.radMatchNegative.Name = "radMatchNegative";
            this.radMatchNegative.TabStop = true;
            this.radMatchNegative.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // ucThresholds1
            // 
            this.ucThresholds1.BackColor = System.Drawing.Color.Transparent;
            this.ucThresholds1.ClusterThreshold = 0.6666666666666666;
            resources.ApplyResources(this.ucThresholds1, "ucThresholds1");
            this.ucThresholds1.Name = "ucThresholds1";
            this.ucThresholds1.Threshold = 90;
            // 
            // frmFuzzyMatchOptions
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
            this.Name = "frmFuzzyMatchOptions";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}

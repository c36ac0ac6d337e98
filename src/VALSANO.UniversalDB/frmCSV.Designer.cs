namespace VALSANO.UniversalDB
{
	partial class frmCSV
	{
		internal Janus.Windows.EditControls.UICheckBox chkSkipFirstLine;
		internal Janus.Windows.EditControls.UICheckBox chkASCII;
		internal System.Windows.Forms.Label Label4;
		internal System.Windows.Forms.Label Label3;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.Label Label1;
		private System.ComponentModel.IContainer components;
		internal Janus.Windows.UI.Dock.UIPanelManager UiPanelManager1;
		internal Janus.Windows.UI.Dock.UIPanel uiPanel0;
		internal Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel0Container;
		internal Janus.Windows.UI.Dock.UIPanel uiPanel1;
		internal Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel1Container;
		internal Janus.Windows.UI.Dock.UIPanel uiPanel2;
		internal Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel2Container;
		internal Janus.Windows.UI.StatusBar.UIStatusBar UiStatusBar1;
		internal System.Windows.Forms.Panel Panel1;
		internal Janus.Windows.EditControls.UIButton cmdCancel;
		internal Janus.Windows.EditControls.UIButton cmdOK;
		internal Janus.Windows.GridEX.GridEX GRD;
		internal Janus.Windows.EditControls.UIButton cmdTestDelimiter;
		internal Janus.Windows.EditControls.UIComboBox cboDezimalMarker;
		internal Janus.Windows.EditControls.UIComboBox cboTextMarker;
		internal Janus.Windows.GridEX.EditControls.EditBox txtDelimiter;
		internal Janus.Windows.EditControls.UIComboBox cboDelimiter;
		internal System.Windows.Forms.Timer Timer1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCSV));
			this.UiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
			this.uiPanel0 = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanel0Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.cmdTestDelimiter = new Janus.Windows.EditControls.UIButton();
			this.chkSkipFirstLine = new Janus.Windows.EditControls.UICheckBox();
			this.cboDezimalMarker = new Janus.Windows.EditControls.UIComboBox();
			this.cboTextMarker = new Janus.Windows.EditControls.UIComboBox();
			this.txtDelimiter = new Janus.Windows.GridEX.EditControls.EditBox();
			this.chkASCII = new Janus.Windows.EditControls.UICheckBox();
			this.cboDelimiter = new Janus.Windows.EditControls.UIComboBox();
			this.Label4 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.uiPanel2 = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanel2Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.Panel1 = new System.Windows.Forms.Panel();
			this.cmdCancel = new Janus.Windows.EditControls.UIButton();
			this.cmdOK = new Janus.Windows.EditControls.UIButton();
			this.uiPanel1 = new Janus.Windows.UI.Dock.UIPanel();
			this.uiPanel1Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.GRD = new Janus.Windows.GridEX.GridEX();
			this.UiStatusBar1 = new Janus.Windows.UI.StatusBar.UIStatusBar();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.UiPanelManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
			this.uiPanel0.SuspendLayout();
			this.uiPanel0Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanel2)).BeginInit();
			this.uiPanel2.SuspendLayout();
			this.uiPanel2Container.SuspendLayout();
			this.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).BeginInit();
			this.uiPanel1.SuspendLayout();
			this.uiPanel1Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GRD)).BeginInit();
			this.SuspendLayout();
			// 
			// UiPanelManager1
			// 
			this.UiPanelManager1.ContainerControl = this;
			this.uiPanel0.Id = new System.Guid("3dd7a2d1-b174-4c4e-95f2-305c8c7483fb");
			this.UiPanelManager1.Panels.Add(this.uiPanel0);
			this.uiPanel2.Id = new System.Guid("c4b02813-020a-4f01-afb8-2d7f9b7b25bb");
			this.UiPanelManager1.Panels.Add(this.uiPanel2);
			this.uiPanel1.Id = new System.Guid("dac062a5-41ba-45a7-ac77-9e5764251f87");
			this.UiPanelManager1.Panels.Add(this.uiPanel1);
			// 
			// Design Time Panel Info:
			// 
			this.UiPanelManager1.BeginPanelInfo();
			this.UiPanelManager1.AddDockPanelInfo(new System.Guid("3dd7a2d1-b174-4c4e-95f2-305c8c7483fb"), Janus.Windows.UI.Dock.PanelDockStyle.Top, new System.Drawing.Size(442, 142), true);
			this.UiPanelManager1.AddDockPanelInfo(new System.Guid("dac062a5-41ba-45a7-ac77-9e5764251f87"), Janus.Windows.UI.Dock.PanelDockStyle.Fill, new System.Drawing.Size(442, 162), true);
			this.UiPanelManager1.AddDockPanelInfo(new System.Guid("c4b02813-020a-4f01-afb8-2d7f9b7b25bb"), Janus.Windows.UI.Dock.PanelDockStyle.Bottom, new System.Drawing.Size(442, 47), true);
			this.UiPanelManager1.AddFloatingPanelInfo(new System.Guid("3dd7a2d1-b174-4c4e-95f2-305c8c7483fb"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.UiPanelManager1.AddFloatingPanelInfo(new System.Guid("c4b02813-020a-4f01-afb8-2d7f9b7b25bb"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.UiPanelManager1.AddFloatingPanelInfo(new System.Guid("dac062a5-41ba-45a7-ac77-9e5764251f87"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.UiPanelManager1.EndPanelInfo();
			// 
			// uiPanel0
			// 
			this.uiPanel0.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel0.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel0.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel0.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel0.InnerContainer = this.uiPanel0Container;
			resources.ApplyResources(this.uiPanel0, "uiPanel0");
			this.uiPanel0.Name = "uiPanel0";
			// 
			// uiPanel0Container
			// 
			this.uiPanel0Container.Controls.Add(this.cmdTestDelimiter);
			this.uiPanel0Container.Controls.Add(this.chkSkipFirstLine);
			this.uiPanel0Container.Controls.Add(this.cboDezimalMarker);
			this.uiPanel0Container.Controls.Add(this.cboTextMarker);
			this.uiPanel0Container.Controls.Add(this.txtDelimiter);
			this.uiPanel0Container.Controls.Add(this.chkASCII);
			this.uiPanel0Container.Controls.Add(this.cboDelimiter);
			this.uiPanel0Container.Controls.Add(this.Label4);
			this.uiPanel0Container.Controls.Add(this.Label3);
			this.uiPanel0Container.Controls.Add(this.Label2);
			this.uiPanel0Container.Controls.Add(this.Label1);
			resources.ApplyResources(this.uiPanel0Container, "uiPanel0Container");
			this.uiPanel0Container.Name = "uiPanel0Container";
			// 
			// cmdTestDelimiter
			// 
			resources.ApplyResources(this.cmdTestDelimiter, "cmdTestDelimiter");
			this.cmdTestDelimiter.Name = "cmdTestDelimiter";
			this.cmdTestDelimiter.VisualStyle = Janus.Windows.UI.VisualStyle.Windows7;
			this.cmdTestDelimiter.Click += new System.EventHandler(this.cmdTestDelimiter_Click);
			// 
			// chkSkipFirstLine
			// 
			resources.ApplyResources(this.chkSkipFirstLine, "chkSkipFirstLine");
			this.chkSkipFirstLine.BackColor = System.Drawing.Color.Transparent;
			this.chkSkipFirstLine.Name = "chkSkipFirstLine";
			this.chkSkipFirstLine.VisualStyle = Janus.Windows.UI.VisualStyle.Windows7;
			// 
			// cboDezimalMarker
			// 
			this.cboDezimalMarker.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.cboDezimalMarker, "cboDezimalMarker");
			this.cboDezimalMarker.Name = "cboDezimalMarker";
			this.cboDezimalMarker.VisualStyle = Janus.Windows.UI.VisualStyle.Windows7;
			// 
			// cboTextMarker
			// 
			this.cboTextMarker.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.cboTextMarker, "cboTextMarker");
			this.cboTextMarker.Name = "cboTextMarker";
			this.cboTextMarker.VisualStyle = Janus.Windows.UI.VisualStyle.Windows7;
			// 
			// txtDelimiter
			// 
			resources.ApplyResources(this.txtDelimiter, "txtDelimiter");
			this.txtDelimiter.Name = "txtDelimiter";
			this.txtDelimiter.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
			this.txtDelimiter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// chkASCII
			// 
			resources.ApplyResources(this.chkASCII, "chkASCII");
			this.chkASCII.BackColor = System.Drawing.Color.Transparent;
			this.chkASCII.Name = "chkASCII";
			this.chkASCII.VisualStyle = Janus.Windows.UI.VisualStyle.Windows7;
			// 
			// cboDelimiter
			// 
			this.cboDelimiter.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.cboDelimiter, "cboDelimiter");
			this.cboDelimiter.Name = "cboDelimiter";
			this.cboDelimiter.VisualStyle = Janus.Windows.UI.VisualStyle.Windows7;
			this.cboDelimiter.SelectedIndexChanged += new System.EventHandler(this.cboDelimiter_SelectedIndexChanged);
			// 
			// Label4
			// 
			resources.ApplyResources(this.Label4, "Label4");
			this.Label4.BackColor = System.Drawing.Color.Transparent;
			this.Label4.Name = "Label4";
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
			// Label1
			// 
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.BackColor = System.Drawing.Color.Transparent;
			this.Label1.Name = "Label1";
			// 
			// uiPanel2
			// 
			this.uiPanel2.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel2.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel2.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel2.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel2.InnerContainer = this.uiPanel2Container;
			resources.ApplyResources(this.uiPanel2, "uiPanel2");
			this.uiPanel2.Name = "uiPanel2";
			// 
			// uiPanel2Container
			// 
			this.uiPanel2Container.Controls.Add(this.Panel1);
			resources.ApplyResources(this.uiPanel2Container, "uiPanel2Container");
			this.uiPanel2Container.Name = "uiPanel2Container";
			// 
			// Panel1
			// 
			this.Panel1.BackColor = System.Drawing.Color.Transparent;
			this.Panel1.Controls.Add(this.cmdCancel);
			this.Panel1.Controls.Add(this.cmdOK);
			resources.ApplyResources(this.Panel1, "Panel1");
			this.Panel1.Name = "Panel1";
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cmdCancel, "cmdCancel");
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Windows7;
			// 
			// cmdOK
			// 
			resources.ApplyResources(this.cmdOK, "cmdOK");
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Windows7;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// uiPanel1
			// 
			this.uiPanel1.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel1.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel1.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel1.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.uiPanel1.InnerContainer = this.uiPanel1Container;
			resources.ApplyResources(this.uiPanel1, "uiPanel1");
			this.uiPanel1.Name = "uiPanel1";
			// 
			// uiPanel1Container
			// 
			this.uiPanel1Container.Controls.Add(this.GRD);
			resources.ApplyResources(this.uiPanel1Container, "uiPanel1Container");
			this.uiPanel1Container.Name = "uiPanel1Container";
			// 
			// GRD
			// 
			this.GRD.AllowCardSizing = false;
			this.GRD.AllowColumnDrag = false;
			this.GRD.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.GRD.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			resources.ApplyResources(this.GRD, "GRD");
			this.GRD.GroupByBoxVisible = false;
			this.GRD.Name = "GRD";
			this.GRD.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			this.GRD.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// UiStatusBar1
			// 
			resources.ApplyResources(this.UiStatusBar1, "UiStatusBar1");
			this.UiStatusBar1.Name = "UiStatusBar1";
			this.UiStatusBar1.PanelsBorderColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Timer1
			// 
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			// 
			// frmCSV
			// 
			this.AcceptButton = this.cmdOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.Controls.Add(this.uiPanel1);
			this.Controls.Add(this.uiPanel2);
			this.Controls.Add(this.uiPanel0);
			this.Controls.Add(this.UiStatusBar1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCSV";
			this.ShowInTaskbar = false;
			this.Activated += new System.EventHandler(this.frmCSV_Activated);
			this.Load += new System.EventHandler(this.frmCSV_Load);
			((System.ComponentModel.ISupportInitialize)(this.UiPanelManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
			this.uiPanel0.ResumeLayout(false);
			this.uiPanel0Container.ResumeLayout(false);
			this.uiPanel0Container.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiPanel2)).EndInit();
			this.uiPanel2.ResumeLayout(false);
			this.uiPanel2Container.ResumeLayout(false);
			this.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).EndInit();
			this.uiPanel1.ResumeLayout(false);
			this.uiPanel1Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GRD)).EndInit();
			this.ResumeLayout(false);
		}
	}
}

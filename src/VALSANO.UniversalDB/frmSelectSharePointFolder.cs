/*
 * Shows a dialog that signs in to a portal server, either with typed user and password or with
 * default credentials, loads its folder list into a checked list and hands back the ticked
 * entries. Load greys the credential fields to match the checkbox. The first activation starts a
 * one-shot timer that places focus and sets the initial status. Get Folders fills the list through
 * a reused SP object. Ticking items, loading folders and SetFolders all end in EnableControls,
 * which keeps the Import button, the Enter key target and the status text in step with how many
 * items are ticked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.Dock;
using Janus.Windows.CalendarCombo;
using VALSANO.VisualStyles;
using VALSANO.UniversalDB;
using VALSANO.UniversalDB.WindowsContacts;

namespace VALSANO.UniversalDB
{
    /// <summary>
    /// Dialog for picking portal folders to import. Callers can prefill the list with SetFolders,
    /// then after closing read bOK and call GetFolders.
    /// </summary>
    public class frmSelectSharePointFolder : VistaWindow
    {
        /// <summary>
        /// The caller sets this before showing the form, and cmdHelp_Click passes it to
        /// modGlobal.OpenURL.
        /// </summary>
        public string HelpURL = "";
        /// <summary>
        /// Only cmdImport sets this. Cancel or closing the window leaves it false.
        /// </summary>
        public bool bOK = false;

        /// <summary>
        /// Makes the focus logic run on the first activation only, not each time the window regains
        /// focus.
        /// </summary>
        bool bActivated = false;
        /// <summary>
        /// Stays null until the first Get Folders click creates it, then lives as long as the form
        /// does.
        /// </summary>
        clsSharePoint SP;

        #region Control Entries
        private UIPanelManager uiPanelManager1;
        private UIPanelGroup uiPanel0;
        private UIPanel uiPanel1;
        private UIPanelInnerContainer uiPanel1Container;
        private UIPanelGroup uiPanel2;
        private UIPanel uiPanel3;
        private UIPanelInnerContainer uiPanel3Container;
        private UIPanel uiPanel4;
        private UIPanelInnerContainer uiPanel4Container;
        private Janus.Windows.UI.StatusBar.UIStatusBar uiStatusBar1;
        private Label label1;
        public EditBox txtSPServer;
        public EditBox txtSPUser;
        public EditBox txtSPPassword;
        private Janus.Windows.EditControls.UIButton cmdGetFolders;
        private Janus.Windows.EditControls.UIButton cmdImport;
        private Janus.Windows.EditControls.UIButton cmdCancel;
        private CheckedListBox ListBox1;
        private Timer timerEnableControls;
        private System.ComponentModel.IContainer components;
        private Label lblSPPassword;
        private Label lblSPUser;
        public Janus.Windows.EditControls.UICheckBox chkDefaultCredentials;
        private Janus.Windows.EditControls.UIButton cmdHelp;
        private Timer timer_activated;
        private UIPanel uiPanel5;
        private UIPanelInnerContainer uiPanel5Container;
        private Janus.Windows.EditControls.UICheckBox chkSaveSettings;
        #endregion

        /// <summary>
        /// Import is not disabled here. It is first adjusted when EnableControls runs from the
        /// first activation tick or from SetFolders.
        /// </summary>
        public frmSelectSharePointFolder()
        {
            InitializeComponent();
        }

        #region Disposing
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns the panel manager and both timers, so disposing it also stops any
            // pending timer tick.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Text and layout come from the form's resources. Besides the controls, this wires the
        /// Load, Activated, ItemCheck, button Click and timer Tick handlers. It sets Enter to Get
        /// Folders and Escape to Cancel, whose DialogResult closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectSharePointFolder));
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel1 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.uiPanel0 = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uiPanel1 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel1Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.chkDefaultCredentials = new Janus.Windows.EditControls.UICheckBox();
            this.txtSPPassword = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtSPUser = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtSPServer = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSPPassword = new System.Windows.Forms.Label();
            this.lblSPUser = new System.Windows.Forms.Label();
            this.uiPanel2 = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.uiPanel3 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel3Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.ListBox1 = new System.Windows.Forms.CheckedListBox();
            this.uiPanel4 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel4Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.cmdHelp = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdImport = new Janus.Windows.EditControls.UIButton();
            this.cmdGetFolders = new Janus.Windows.EditControls.UIButton();
            this.uiPanel5 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel5Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.chkSaveSettings = new Janus.Windows.EditControls.UICheckBox();
            this.uiStatusBar1 = new Janus.Windows.UI.StatusBar.UIStatusBar();
            this.timerEnableControls = new System.Windows.Forms.Timer(this.components);
            this.timer_activated = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
            this.uiPanel0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).BeginInit();
            this.uiPanel1.SuspendLayout();
            this.uiPanel1Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel2)).BeginInit();
            this.uiPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel3)).BeginInit();
            this.uiPanel3.SuspendLayout();
            this.uiPanel3Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel4)).BeginInit();
            this.uiPanel4.SuspendLayout();
            this.uiPanel4Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel5)).BeginInit();
            this.uiPanel5.SuspendLayout();
            this.uiPanel5Container.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanelManager1
            // 
            this.uiPanelManager1.BackColorGradientAutoHideStrip = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(245)))), ((int)(((byte)(243)))));
            this.uiPanelManager1.ContainerControl = this;
            this.uiPanelManager1.DefaultPanelSettings.CaptionVisible = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.CaptionVisible")));
            uiPanel0.Id = new System.Guid("eada5d92-324c-4d31-9646-a99afc7d41b4");
            this.uiPanel0.StaticGroup = true;
            uiPanel1.Id = new System.Guid("6e4ba784-55a8-4694-a233-f3b2b20d8b48");
            this.uiPanel0.Panels.Add(this.uiPanel1);
            uiPanel2.Id = new System.Guid("782ebbd4-618f-4868-8874-e5a08ad55d39");
            this.uiPanel2.StaticGroup = true;
            uiPanel3.Id = new System.Guid("894d856e-c6f6-4de0-b79d-e49153d43735");
            this.uiPanel2.Panels.Add(this.uiPanel3);
            uiPanel4.Id = new System.Guid("96c5405e-0faf-44d4-b773-138600aaa94f");
            this.uiPanel2.Panels.Add(this.uiPanel4);
            this.uiPanel0.Panels.Add(this.uiPanel2);
            uiPanel5.Id = new System.Guid("1d36c6ea-da98-421d-851e-251015faaf22");
            this.uiPanel0.Panels.Add(this.uiPanel5);
            this.uiPanelManager1.Panels.Add(this.uiPanel0);
            // 
            // Design Time Panel Info:
            // 
            this.uiPanelManager1.BeginPanelInfo();
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("eada5d92-324c-4d31-9646-a99afc7d41b4"), ((Janus.Windows.UI.Dock.PanelGroupStyle)(0)), ((Janus.Windows.UI.Dock.PanelDockStyle)(4)), true, new System.Drawing.Size(298, 319), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("6e4ba784-55a8-4694-a233-f3b2b20d8b48"), new System.Guid("eada5d92-324c-4d31-9646-a99afc7d41b4"), 128, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("782ebbd4-618f-4868-8874-e5a08ad55d39"), new System.Guid("eada5d92-324c-4d31-9646-a99afc7d41b4"), ((Janus.Windows.UI.Dock.PanelGroupStyle)(1)), true, 135, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("894d856e-c6f6-4de0-b79d-e49153d43735"), new System.Guid("782ebbd4-618f-4868-8874-e5a08ad55d39"), 198, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("96c5405e-0faf-44d4-b773-138600aaa94f"), new System.Guid("782ebbd4-618f-4868-8874-e5a08ad55d39"), 112, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("1d36c6ea-da98-421d-851e-251015faaf22"), new System.Guid("eada5d92-324c-4d31-9646-a99afc7d41b4"), 32, true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("eada5d92-324c-4d31-9646-a99afc7d41b4"), ((Janus.Windows.UI.Dock.PanelGroupStyle)(0)), true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("6e4ba784-55a8-4694-a233-f3b2b20d8b48"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("782ebbd4-618f-4868-8874-e5a08ad55d39"), ((Janus.Windows.UI.Dock.PanelGroupStyle)(1)), true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("894d856e-c6f6-4de0-b79d-e49153d43735"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("96c5405e-0faf-44d4-b773-138600aaa94f"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("1d36c6ea-da98-421d-851e-251015faaf22"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.EndPanelInfo();
            // 
            // uiPanel0
            // 
            resources.ApplyResources(this.uiPanel0, "uiPanel0");
            this.uiPanel0.Name = "uiPanel0";
            // 
            // uiPanel1
            // 
            this.uiPanel1.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel1.InnerContainer = this.uiPanel1Container;
            resources.ApplyResources(this.uiPanel1, "uiPanel1");
            this.uiPanel1.Name = "uiPanel1";
            // 
            // uiPanel1Container
            // 
            this.uiPanel1Container.Controls.Add(this.chkDefaultCredentials);
            this.uiPanel1Container.Controls.Add(this.txtSPPassword);
            this.uiPanel1Container.Controls.Add(this.txtSPUser);
            this.uiPanel1Container.Controls.Add(this.txtSPServer);
            this.uiPanel1Container.Controls.Add(this.label1);
            this.uiPanel1Container.Controls.Add(this.lblSPPassword);
            this.uiPanel1Container.Controls.Add(this.lblSPUser);
            resources.ApplyResources(this.uiPanel1Container, "uiPanel1Container");
            this.uiPanel1Container.Name = "uiPanel1Container";
            // 
            // chkDefaultCredentials
            // 
            resources.ApplyResources(this.chkDefaultCredentials, "chkDefaultCredentials");
            this.chkDefaultCredentials.BackColor = System.Drawing.Color.Transparent;
            this.chkDefaultCredentials.Checked = true;
            this.chkDefaultCredentials.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDefaultCredentials.Name = "chkDefaultCredentials";
            this.chkDefaultCredentials.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.chkDefaultCredentials.CheckedChanged += new System.EventHandler(this.chkDefaultCredentials_CheckedChanged);
            // 
            // txtSPPassword
            // 
            resources.ApplyResources(this.txtSPPassword, "txtSPPassword");
            this.txtSPPassword.Name = "txtSPPassword";
            this.txtSPPassword.PasswordChar = '*';
            this.txtSPPassword.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSPPassword.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // txtSPUser
            // 
            resources.ApplyResources(this.txtSPUser, "txtSPUser");
            this.txtSPUser.Name = "txtSPUser";
            this.txtSPUser.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSPUser.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // txtSPServer
            // 
            resources.ApplyResources(this.txtSPServer, "txtSPServer");
            this.txtSPServer.Name = "txtSPServer";
            this.txtSPServer.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSPServer.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // lblSPPassword
            // 
            resources.ApplyResources(this.lblSPPassword, "lblSPPassword");
            this.lblSPPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblSPPassword.Name = "lblSPPassword";
            // 
            // lblSPUser
            // 
            resources.ApplyResources(this.lblSPUser, "lblSPUser");
            this.lblSPUser.BackColor = System.Drawing.Color.Transparent;
            this.lblSPUser.Name = "lblSPUser";
            // 
            // uiPanel2
            // 
            this.uiPanel2.GroupStyle = Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles;
            resources.ApplyResources(this.uiPanel2, "uiPanel2");
            this.uiPanel2.Name = "uiPanel2";
            // 
            // uiPanel3
            // 
            this.uiPanel3.InnerContainer = this.uiPanel3Container;
            resources.ApplyResources(this.uiPanel3, "uiPanel3");
            this.uiPanel3.Name = "uiPanel3";
            // 
            // uiPanel3Container
            // 
            this.uiPanel3Container.Controls.Add(this.ListBox1);
            resources.ApplyResources(this.uiPanel3Container, "uiPanel3Container");
            this.uiPanel3Container.Name = "uiPanel3Container";
            // 
            // ListBox1
            // 
            this.ListBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.ListBox1, "ListBox1");
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListBox1_ItemCheck);
            // 
            // uiPanel4
            // 
            this.uiPanel4.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel4.InnerContainer = this.uiPanel4Container;
            resources.ApplyResources(this.uiPanel4, "uiPanel4");
            this.uiPanel4.Name = "uiPanel4";
            // 
            // uiPanel4Container
            // 
            this.uiPanel4Container.Controls.Add(this.cmdHelp);
            this.uiPanel4Container.Controls.Add(this.cmdCancel);
            this.uiPanel4Container.Controls.Add(this.cmdImport);
            this.uiPanel4Container.Controls.Add(this.cmdGetFolders);
            resources.ApplyResources(this.uiPanel4Container, "uiPanel4Container");
            this.uiPanel4Container.Name = "uiPanel4Container";
            // 
            // cmdHelp
            // 
            resources.ApplyResources(this.cmdHelp, "cmdHelp");
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // cmdImport
            // 
            resources.ApplyResources(this.cmdImport, "cmdImport");
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
            // 
            // cmdGetFolders
            // 
            resources.ApplyResources(this.cmdGetFolders, "cmdGetFolders");
            this.cmdGetFolders.Name = "cmdGetFolders";
            this.cmdGetFolders.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.cmdGetFolders.Click += new System.EventHandler(this.cmdGetFolders_Click);
            // 
            // uiPanel5
            // 
            this.uiPanel5.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel5.InnerContainer = this.uiPanel5Container;
            resources.ApplyResources(this.uiPanel5, "uiPanel5");
            this.uiPanel5.Name = "uiPanel5";
            // 
            // uiPanel5Container
            // 
            this.uiPanel5Container.Controls.Add(this.chkSaveSettings);
            resources.ApplyResources(this.uiPanel5Container, "uiPanel5Container");
            this.uiPanel5Container.Name = "uiPanel5Container";
            // 
            // chkSaveSettings
            // 
            resources.ApplyResources(this.chkSaveSettings, "chkSaveSettings");
            this.chkSaveSettings.BackColor = System.Drawing.Color.Transparent;
            this.chkSaveSettings.Checked = true;
            this.chkSaveSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSaveSettings.Name = "chkSaveSettings";
            this.chkSaveSettings.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // uiStatusBar1
            // 
            resources.ApplyResources(this.uiStatusBar1, "uiStatusBar1");
            this.uiStatusBar1.Name = "uiStatusBar1";
            uiStatusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            uiStatusBarPanel1.BorderColor = System.Drawing.Color.Empty;
            resources.ApplyResources(uiStatusBarPanel1, "uiStatusBarPanel1");
            uiStatusBarPanel1.Key = "Status";
            this.uiStatusBar1.Panels.AddRange(new Janus.Windows.UI.StatusBar.UIStatusBarPanel[] {
            uiStatusBarPanel1});
            this.uiStatusBar1.PanelsBorderColor = System.Drawing.SystemColors.ControlDark;
            // 
            // timerEnableControls
            // 
            this.timerEnableControls.Tick += new System.EventHandler(this.timerEnableControls_Tick);
            // 
            // timer_activated
            // 
            this.timer_activated.Tick += new System.EventHandler(this.timer_activated_Tick);
            // 
            // frmSelectSharePointFolder
            // 
            this.AcceptButton = this.cmdGetFolders;
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.uiPanel0);
            this.Controls.Add(this.uiStatusBar1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectSharePointFolder";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmSelectSharePointFolder_Activated);
            this.Load += new System.EventHandler(this.frmSelectSharePointFolder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
            this.uiPanel0.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).EndInit();
            this.uiPanel1.ResumeLayout(false);
            this.uiPanel1Container.ResumeLayout(false);
            this.uiPanel1Container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel2)).EndInit();
            this.uiPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel3)).EndInit();
            this.uiPanel3.ResumeLayout(false);
            this.uiPanel3Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel4)).EndInit();
            this.uiPanel4.ResumeLayout(false);
            this.uiPanel4Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel5)).EndInit();
            this.uiPanel5.ResumeLayout(false);
            this.uiPanel5Container.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void frmSelectSharePointFolder_Activated(object sender, EventArgs e)
        {
            if (bActivated == false)
            {
                bActivated = true;
                // Focus is moved from a timer tick rather than inside Activated, so the form
                // finishes showing first.
                timer_activated.Enabled = true;
            }
        }

        private void timer_activated_Tick(object sender, EventArgs e)
        {
            // Stopped first so the tick runs only once.
            timer_activated.Enabled = false;
            // Any exception from moving focus is swallowed, so the EnableControls call below still
            // runs.
            try
            {
                // The non-short-circuit & evaluates both tests. Focus moves only when a server is
                // filled in and default credentials are off; for example, with a server set and no
                // user, the user box gets focus. Otherwise focus stays where the form put it.
                if (txtSPServer.Text != "" & chkDefaultCredentials.Checked == false)
                {
                    if (txtSPUser.Text == "") {
                        txtSPUser.Focus();
                    } else {
                        txtSPPassword.Focus();
                    }
                }
            }
            catch
            {
            }
            // This first EnableControls call reflects anything SetFolders loaded before the dialog
            // was shown.
            EnableControls();            
        }

        private void cmdGetFolders_Click(object sender, EventArgs e)
        {
            // The same SP object is reused across clicks. All four settings are reassigned each
            // time before ResetWebService.
            if (SP == null) SP = new clsSharePoint();
            SP.SPServer = txtSPServer.Text.Trim();
            SP.SPUser = txtSPUser.Text.Trim();
            // Unlike server and user, the password is not trimmed, so leading and trailing spaces
            // stay part of it.
            SP.SPPassword = txtSPPassword.Text;
            SP.bDefaultCredentials = chkDefaultCredentials.Checked;
            SP.ResetWebService();

            // Cleared before connecting, so a null result leaves the list empty and Import
            // disabled.
            ListBox1.Items.Clear();
            modGlobal.CursorWait();

            uiStatusBar1.Panels["Status"].Text = VALSANO.UniversalDB.Properties.Resources.ImportPortalServerConnecting;
            // Repaints the status text now, before the blocking load.
            uiStatusBar1.Update();              

            // Each returned element is added as is, so its ToString is the text that GetFolders
            // later reports.
            ArrayList Lists = SP.CreateListNodes("105");
            if (Lists != null)
            {
                foreach (object ListData in  Lists)
                {
                    // Every loaded folder starts ticked.
                    ListBox1.Items.Add(ListData,true);
                }
                // The count is checked because setting SelectedIndex to 0 on an empty list would
                // throw.
                if (ListBox1.Items.Count > 0)
                {
                    ListBox1.SelectedIndex = 0;
                }
                // Focus moves to the list only when a list came back. On null it stays on the
                // current control.
                ListBox1.Focus();
            }

            // For example, three loaded folders, all ticked, enable Import, make Enter press it
            // and show the open message. A null result leaves the connect message and Enter on Get
            // Folders.
            EnableControls();
            modGlobal.CursorDefault();
            Update();
        }

        private void cmdImport_Click(object sender, EventArgs e)
        {
            bOK = true;
            // DialogResult is not set here, so callers must check bOK, not the ShowDialog result.
            this.Close();
        }

        /// <summary>
        /// Returns the text of each ticked item, or an empty list when none are ticked.
        /// </summary>
        public ArrayList GetFolders()
        {
            ArrayList Folders = new ArrayList();
            // CheckedItems follows list order, so the result keeps the display order of the ticked
            // entries.
            foreach (object CheckedItem in this.ListBox1.CheckedItems)
            {
                Folders.Add(CheckedItem.ToString());
            }
            return Folders;
        }

        /// <summary>
        /// A null list just clears the items. Entries are stored as strings, all ticked.
        /// </summary>
        public void SetFolders(ArrayList Folders)
        {
            // Any earlier list, whether loaded from the server or set before, is replaced.
            ListBox1.Items.Clear();
            if (Folders != null)
            {
                foreach (object Folder in Folders)
                {
                    // Each entry must be non-null, since ToString is called on it.
                    ListBox1.Items.Add(Folder.ToString(), true);
                }
                if (ListBox1.Items.Count > 0)
                {
                    ListBox1.SelectedIndex = 0;
                }
            }
            // This updates the Import button and status at once, so a caller that preloads two
            // folders opens the dialog with Import ready.
            EnableControls();
        }

        private void frmSelectSharePointFolder_Load(object sender, EventArgs e)
        {
            // Applies the initial checkbox state (checked by default) to the user and password
            // fields.
            chkDefaultCredentials_CheckedChanged(null, null);
        }

        private void ListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so CheckedItems still shows the old
            // count. The timer runs EnableControls after the change.
            timerEnableControls.Enabled = true;
        }

        /// <summary>
        /// Because the timer is stopped before the update, several ItemCheck events within one
        /// interval collapse into a single EnableControls run.
        /// </summary>
        private void timerEnableControls_Tick(object sender, EventArgs e)
        {
            timerEnableControls.Enabled = false;
            EnableControls();
        }

        /// <summary>
        /// Import is enabled and takes Enter only while at least one folder is ticked. The status
        /// reads connect when the list is empty, select when nothing is ticked, and open otherwise.
        /// </summary>
        private void EnableControls()
        {
            // The Enter key follows the Import button: it presses Import once something is ticked
            // and falls back to Get Folders otherwise.
            if (ListBox1.CheckedItems.Count == 0)
            {
                cmdImport.Enabled = false;
                this.AcceptButton = cmdGetFolders;
            }
            else
            {
                cmdImport.Enabled = true;
                this.AcceptButton = cmdImport;
            }

            string Msg;
            // The item count is tested before the ticked count. For example, four items with none
            // ticked give the select-folders message, and an empty list always gives the connect
            // message.
            if (ListBox1.Items.Count == 0)
            {
                Msg = VALSANO.UniversalDB.Properties.Resources.ImportPortalServerConnect;
            }
            else
            {
                if (ListBox1.CheckedItems.Count == 0)
                {
                        Msg = VALSANO.UniversalDB.Properties.Resources.ImportPortalServerSelectFolders;
                }
                else
                {
                        Msg = VALSANO.UniversalDB.Properties.Resources.ImportPortalServerOpen;
                }
            }

            uiStatusBar1.Panels["Status"].Text = Msg;
            uiStatusBar1.Update();      
        }

        /// <summary>
        /// Neither sender nor e is read, which is why Load can call this with nulls. Checked means
        /// default credentials, so the user and password fields and their labels are greyed out.
        /// </summary>
        private void chkDefaultCredentials_CheckedChanged(object sender, EventArgs e)
        {
            bool bValue = chkDefaultCredentials.Checked;
            txtSPUser.Enabled = !bValue;
            lblSPUser.Enabled = !bValue;
            txtSPPassword.Enabled = !bValue;
            lblSPPassword.Enabled = !bValue;
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            // With an empty HelpURL the Help button does nothing.
            if (HelpURL != "")
            {
                modGlobal.OpenURL(HelpURL);
            }
        }

    }
}

using System;
using System.Windows.Forms;
using VALSANO.VisualStyles;
using Janus.Windows.UI.Tab;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.GridEX;

namespace FuzzyDupes
{
    partial class frmProjectWizard : VALSANO.VisualStyles.VistaWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProjectWizard));
            this.TabMain = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.tlpDatabaseConnection = new System.Windows.Forms.TableLayoutPanel();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.tlpDatabase = new System.Windows.Forms.TableLayoutPanel();
            this.lblTable = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cboDataSource = new Janus.Windows.EditControls.UIComboBox();
            this.cmdOpenDatabase = new Janus.Windows.EditControls.UIButton();
            this.label3 = new System.Windows.Forms.Label();
            this.uiButton2 = new Janus.Windows.EditControls.UIButton();
            this.txtConnectionString = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdNext1 = new Janus.Windows.EditControls.UIButton();
            this.lbl64BitInfo = new System.Windows.Forms.Label();
            this.uiTabPage2 = new Janus.Windows.UI.Tab.UITabPage();
            this.tplSpecialFields = new System.Windows.Forms.TableLayoutPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.cboIdentity = new Janus.Windows.EditControls.UIComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmdNext2 = new Janus.Windows.EditControls.UIButton();
            this.uiTabPage3 = new Janus.Windows.UI.Tab.UITabPage();
            this.tlpDupeFields = new System.Windows.Forms.TableLayoutPanel();
            this.GRD = new Janus.Windows.GridEX.GridEX();
            this.cmdNext3 = new Janus.Windows.EditControls.UIButton();
            this.cmdTipsFields = new Janus.Windows.EditControls.UIButton();
            this.uiTabPage5 = new Janus.Windows.UI.Tab.UITabPage();
            this.tlpNormalization = new System.Windows.Forms.TableLayoutPanel();
            this.grdNormalize = new Janus.Windows.GridEX.GridEX();
            this.cmdNext4 = new Janus.Windows.EditControls.UIButton();
            this.uiTabPage4 = new Janus.Windows.UI.Tab.UITabPage();
            this.tlpOptions = new System.Windows.Forms.TableLayoutPanel();
            this.ucThresholds1 = new ucThresholds();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmdTipsThreshold = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdHelp = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.TabMain)).BeginInit();
            this.TabMain.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.tlpDatabaseConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            this.tlpDatabase.SuspendLayout();
            this.uiTabPage2.SuspendLayout();
            this.tplSpecialFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.uiTabPage3.SuspendLayout();
            this.tlpDupeFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GRD)).BeginInit();
            this.uiTabPage5.SuspendLayout();
            this.tlpNormalization.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdNormalize)).BeginInit();
            this.uiTabPage4.SuspendLayout();
            this.tlpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabMain
            // 
            resources.ApplyResources(this.TabMain, "TabMain");
            this.TabMain.Name = "TabMain";
            this.TabMain.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1,
            this.uiTabPage2,
            this.uiTabPage3,
            this.uiTabPage5,
            this.uiTabPage4});
            this.TabMain.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2003;
            this.TabMain.ChangingSelectedTab += new Janus.Windows.UI.Tab.TabCancelEventHandler(this.TabMain_ChangingSelectedTab);
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.tlpDatabaseConnection);
            this.uiTabPage1.Key = "tbDatabase";
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.TabStop = true;
            // 
            // tlpDatabaseConnection
            // 
            this.tlpDatabaseConnection.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tlpDatabaseConnection, "tlpDatabaseConnection");
            this.tlpDatabaseConnection.Controls.Add(this.uiGroupBox3, 0, 0);
            this.tlpDatabaseConnection.Controls.Add(this.cmdNext1, 0, 2);
            this.tlpDatabaseConnection.Controls.Add(this.lbl64BitInfo, 0, 1);
            this.tlpDatabaseConnection.Name = "tlpDatabaseConnection";
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox3.Controls.Add(this.tlpDatabase);
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Name = "uiGroupBox3";
            // 
            // tlpDatabase
            // 
            this.tlpDatabase.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tlpDatabase, "tlpDatabase");
            this.tlpDatabase.Controls.Add(this.lblTable, 1, 5);
            this.tlpDatabase.Controls.Add(this.label1, 0, 0);
            this.tlpDatabase.Controls.Add(this.label4, 0, 5);
            this.tlpDatabase.Controls.Add(this.lblStatus, 1, 4);
            this.tlpDatabase.Controls.Add(this.cboDataSource, 0, 1);
            this.tlpDatabase.Controls.Add(this.cmdOpenDatabase, 2, 1);
            this.tlpDatabase.Controls.Add(this.label3, 0, 4);
            this.tlpDatabase.Controls.Add(this.uiButton2, 3, 1);
            this.tlpDatabase.Controls.Add(this.txtConnectionString, 0, 3);
            this.tlpDatabase.Controls.Add(this.label2, 0, 2);
            this.tlpDatabase.Name = "tlpDatabase";
            // 
            // lblTable
            // 
            resources.ApplyResources(this.lblTable, "lblTable");
            this.lblTable.BackColor = System.Drawing.Color.Transparent;
            this.tlpDatabase.SetColumnSpan(this.lblTable, 3);
            this.lblTable.Name = "lblTable";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.tlpDatabase.SetColumnSpan(this.label1, 2);
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.tlpDatabase.SetColumnSpan(this.lblStatus, 3);
            this.lblStatus.Name = "lblStatus";
            // 
            // cboDataSource
            // 
            resources.ApplyResources(this.cboDataSource, "cboDataSource");
            this.tlpDatabase.SetColumnSpan(this.cboDataSource, 2);
            this.cboDataSource.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboDataSource.MaxDropDownItems = 10;
            this.cboDataSource.Name = "cboDataSource";
            // 
            // cmdOpenDatabase
            // 
            resources.ApplyResources(this.cmdOpenDatabase, "cmdOpenDatabase");
            this.cmdOpenDatabase.Name = "cmdOpenDatabase";
            this.cmdOpenDatabase.Click += new System.EventHandler(this.cmdOpenDatabase_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // uiButton2
            // 
            resources.ApplyResources(this.uiButton2, "uiButton2");
            this.uiButton2.Name = "uiButton2";
            // 
            // txtConnectionString
            // 
            resources.ApplyResources(this.txtConnectionString, "txtConnectionString");
            this.txtConnectionString.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.tlpDatabase.SetColumnSpan(this.txtConnectionString, 4);
            this.txtConnectionString.Name = "txtConnectionString";
            this.txtConnectionString.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.tlpDatabase.SetColumnSpan(this.label2, 4);
            this.label2.Name = "label2";
            // 
            // cmdNext1
            // 
            resources.ApplyResources(this.cmdNext1, "cmdNext1");
            this.cmdNext1.Name = "cmdNext1";
            this.cmdNext1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdNext1.Click += new System.EventHandler(this.cmdNext1_Click);
            // 
            // lbl64BitInfo
            // 
            resources.ApplyResources(this.lbl64BitInfo, "lbl64BitInfo");
            this.lbl64BitInfo.BackColor = System.Drawing.SystemColors.Info;
            this.lbl64BitInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl64BitInfo.Name = "lbl64BitInfo";
            // 
            // uiTabPage2
            // 
            this.uiTabPage2.Controls.Add(this.tplSpecialFields);
            this.uiTabPage2.Key = "tbSpecialFields";
            resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
            this.uiTabPage2.Name = "uiTabPage2";
            this.uiTabPage2.TabStop = true;
            // 
            // tplSpecialFields
            // 
            this.tplSpecialFields.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tplSpecialFields, "tplSpecialFields");
            this.tplSpecialFields.Controls.Add(this.label5, 0, 0);
            this.tplSpecialFields.Controls.Add(this.cboIdentity, 0, 1);
            this.tplSpecialFields.Controls.Add(this.label7, 0, 3);
            this.tplSpecialFields.Controls.Add(this.pictureBox1, 1, 0);
            this.tplSpecialFields.Controls.Add(this.label6, 0, 2);
            this.tplSpecialFields.Controls.Add(this.cmdNext2, 0, 4);
            this.tplSpecialFields.Name = "tplSpecialFields";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // cboIdentity
            // 
            this.tplSpecialFields.SetColumnSpan(this.cboIdentity, 2);
            this.cboIdentity.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.cboIdentity, "cboIdentity");
            this.cboIdentity.Name = "cboIdentity";
            this.cboIdentity.SelectedIndexChanged += new System.EventHandler(this.cboIdentity_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.tplSpecialFields.SetColumnSpan(this.label7, 2);
            this.label7.Name = "label7";
            this.label7.UseMnemonic = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.tplSpecialFields.SetColumnSpan(this.label6, 2);
            this.label6.Name = "label6";
            this.label6.UseMnemonic = false;
            // 
            // cmdNext2
            // 
            resources.ApplyResources(this.cmdNext2, "cmdNext2");
            this.tplSpecialFields.SetColumnSpan(this.cmdNext2, 2);
            this.cmdNext2.Name = "cmdNext2";
            this.cmdNext2.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdNext2.Click += new System.EventHandler(this.cmdNext2_Click);
            // 
            // uiTabPage3
            // 
            this.uiTabPage3.Controls.Add(this.tlpDupeFields);
            this.uiTabPage3.Key = "tbFields";
            resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
            this.uiTabPage3.Name = "uiTabPage3";
            this.uiTabPage3.TabStop = true;
            // 
            // tlpDupeFields
            // 
            this.tlpDupeFields.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tlpDupeFields, "tlpDupeFields");
            this.tlpDupeFields.Controls.Add(this.GRD, 0, 0);
            this.tlpDupeFields.Controls.Add(this.cmdNext3, 1, 1);
            this.tlpDupeFields.Controls.Add(this.cmdTipsFields, 0, 1);
            this.tlpDupeFields.Name = "tlpDupeFields";
            // 
            // GRD
            // 
            this.GRD.ColumnAutoResize = true;
            this.tlpDupeFields.SetColumnSpan(this.GRD, 2);
            resources.ApplyResources(this.GRD, "GRD");
            this.GRD.Name = "GRD";
            this.GRD.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GRD_CellValueChanged);
            // 
            // cmdNext3
            // 
            resources.ApplyResources(this.cmdNext3, "cmdNext3");
            this.cmdNext3.Name = "cmdNext3";
            this.cmdNext3.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdNext3.Click += new System.EventHandler(this.cmdNext3_Click);
            // 
            // cmdTipsFields
            // 
            resources.ApplyResources(this.cmdTipsFields, "cmdTipsFields");
            this.cmdTipsFields.Name = "cmdTipsFields";
            this.cmdTipsFields.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdTipsFields.Click += new System.EventHandler(this.cmdTipsFields_Click);
            // 
            // uiTabPage5
            // 
            this.uiTabPage5.Controls.Add(this.tlpNormalization);
            this.uiTabPage5.Key = "tbNormalize";
            resources.ApplyResources(this.uiTabPage5, "uiTabPage5");
            this.uiTabPage5.Name = "uiTabPage5";
            this.uiTabPage5.TabStop = true;
            // 
            // tlpNormalization
            // 
            this.tlpNormalization.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tlpNormalization, "tlpNormalization");
            this.tlpNormalization.Controls.Add(this.grdNormalize, 0, 0);
            this.tlpNormalization.Controls.Add(this.cmdNext4, 0, 1);
            this.tlpNormalization.Name = "tlpNormalization";
            // 
            // grdNormalize
            // 
            this.grdNormalize.ColumnAutoResize = true;
            resources.ApplyResources(this.grdNormalize, "grdNormalize");
            this.grdNormalize.GroupByBoxVisible = false;
            this.grdNormalize.Name = "grdNormalize";
            this.grdNormalize.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdNormalize_CellValueChanged);
            // 
            // cmdNext4
            // 
            resources.ApplyResources(this.cmdNext4, "cmdNext4");
            this.cmdNext4.Name = "cmdNext4";
            this.cmdNext4.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdNext4.Click += new System.EventHandler(this.cmdNext4_Click);
            // 
            // uiTabPage4
            // 
            this.uiTabPage4.Controls.Add(this.tlpOptions);
            this.uiTabPage4.Key = "tbOptions";
            resources.ApplyResources(this.uiTabPage4, "uiTabPage4");
            this.uiTabPage4.Name = "uiTabPage4";
            this.uiTabPage4.TabStop = true;
            // 
            // tlpOptions
            // 
            this.tlpOptions.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tlpOptions, "tlpOptions");
            this.tlpOptions.Controls.Add(this.ucThresholds1, 0, 0);
            this.tlpOptions.Controls.Add(this.uiGroupBox2, 0, 1);
            this.tlpOptions.Controls.Add(this.cmdTipsThreshold, 1, 1);
            this.tlpOptions.Name = "tlpOptions";
            // 
            // ucThresholds1
            // 
            this.ucThresholds1.BackColor = System.Drawing.Color.Transparent;
            this.ucThresholds1.ClusterThreshold = 0.6666666666666666D;
            this.tlpOptions.SetColumnSpan(this.ucThresholds1, 2);
            resources.ApplyResources(this.ucThresholds1, "ucThresholds1");
            this.ucThresholds1.Name = "ucThresholds1";
            this.ucThresholds1.Threshold = 90;
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox2.Controls.Add(this.label8);
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.FrameStyle = Janus.Windows.EditControls.FrameStyle.Bottom;
            this.tlpOptions.SetColumnSpan(this.uiGroupBox2, 2);
            this.uiGroupBox2.Name = "uiGroupBox2";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cmdTipsThreshold
            // 
            resources.ApplyResources(this.cmdTipsThreshold, "cmdTipsThreshold");
            this.cmdTipsThreshold.Name = "cmdTipsThreshold";
            this.cmdTipsThreshold.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdTipsThreshold.Click += new System.EventHandler(this.cmdTipsThreshold_Click);
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // cmdHelp
            // 
            resources.ApplyResources(this.cmdHelp, "cmdHelp");
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // frmProjectWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.TabMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProjectWizard";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmProjectWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TabMain)).EndInit();
            this.TabMain.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.tlpDatabaseConnection.ResumeLayout(false);
            this.tlpDatabaseConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.tlpDatabase.ResumeLayout(false);
            this.tlpDatabase.PerformLayout();
            this.uiTabPage2.ResumeLayout(false);
            this.tplSpecialFields.ResumeLayout(false);
            this.tplSpecialFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.uiTabPage3.ResumeLayout(false);
            this.tlpDupeFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GRD)).EndInit();
            this.uiTabPage5.ResumeLayout(false);
            this.tlpNormalization.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdNormalize)).EndInit();
            this.uiTabPage4.ResumeLayout(false);
            this.tlpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.UI.Tab.UITab TabMain;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage2;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage3;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage4;
        private Janus.Windows.EditControls.UIButton cmdOK;
        private Janus.Windows.EditControls.UIButton cmdCancel;
        private Janus.Windows.EditControls.UIButton cmdHelp;
        private Janus.Windows.EditControls.UIButton cmdNext1;
        private Janus.Windows.EditControls.UIComboBox cboIdentity;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private Janus.Windows.EditControls.UIButton cmdNext2;
        private Janus.Windows.EditControls.UIButton cmdTipsFields;
        private Janus.Windows.EditControls.UIButton cmdNext3;
        private GridEX GRD;
        private Janus.Windows.EditControls.UIButton cmdTipsThreshold;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private System.Windows.Forms.Label label8;
        private FuzzyDupes.ucThresholds ucThresholds1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage5;
        private Janus.Windows.EditControls.UIButton cmdNext4;
        private GridEX grdNormalize;
        private UIGroupBox uiGroupBox3;
        private Label lblTable;
        private Label lblStatus;
        private Label label4;
        private Label label3;
        private EditBox txtConnectionString;
        private Label label2;
        private UIButton uiButton2;
        private UIButton cmdOpenDatabase;
        private Label label1;
        private UIComboBox cboDataSource;        
        private PictureBox pictureBox1;
        private Label lbl64BitInfo;
        private TableLayoutPanel tlpDatabase;
        private TableLayoutPanel tlpDatabaseConnection;
        private TableLayoutPanel tplSpecialFields;
        private TableLayoutPanel tlpDupeFields;
        private TableLayoutPanel tlpNormalization;
        private TableLayoutPanel tlpOptions;
    }
}

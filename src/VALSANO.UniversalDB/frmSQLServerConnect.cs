/*
 * Dialog that gathers SQL Server connection settings: server, database, authentication mode, user
 * name and password. The server list is filled once, on the first drop-down, by enumerating
 * visible SQL Server instances; the database list is rebuilt on every drop-down by connecting with
 * the current entries and reading the server's database schema. The two authentication radio
 * buttons drive EnableControls, which turns the user and password fields on or off, and Load calls
 * it once so the fields match the designer default of Windows authentication. OK and Test
 * Connection both run IsValid first. Only OK sets bOK to true before closing; Cancel closes with
 * bOK still false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Janus.Windows.EditControls;
using VALSANO.UniversalDB.Properties;
using VALSANO.Common;

namespace VALSANO.UniversalDB
{
    public class frmSQLServerConnect : VALSANO.VisualStyles.VistaWindow
    {
        #region Windows Form Designer generated code

        private const string C_Title = "MS-SQL Server LogOn";
        /// <summary>
        /// The getter of SQLAuth never returns SQLAuth_Unknown, and the setter treats every value
        /// other than SQLAuth_Win, Unknown included, as SQL authentication.
        /// </summary>
        public enum SQLAuthTypes
        {
            SQLAuth_Unknown = 0,
            SQLAuth_Win = 1,
            SQLAuth_SQL = 2
        }
        /// <summary>
        /// Load resets this to false, and only a successful cmdOK_Click sets it to true, so it
        /// tells whether the dialog was accepted.
        /// </summary>
        public bool bOK;
        /// <summary>
        /// Limits the focus logic in the Activated handler to the first activation after the form
        /// opens. Closing clears it so that showing the same instance again repeats that logic.
        /// </summary>
        private bool bActivated;
        private Janus.Windows.EditControls.UIButton cmdHelp;

        public frmSQLServerConnect()
        {

            //This call is required by the Windows Form Designer.
            InitializeComponent();

        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.Container components = null;
        internal Janus.Windows.EditControls.UIButton cmdCancel;
        internal Janus.Windows.EditControls.UIButton cmdOK;
        internal System.Windows.Forms.Label Label1;
        internal Janus.Windows.EditControls.UIComboBox cboServer;
        internal Janus.Windows.EditControls.UIRadioButton optAuthWin;
        internal Janus.Windows.EditControls.UIRadioButton optAuthSQL;
        internal Janus.Windows.GridEX.EditControls.EditBox txtUser;
        internal Janus.Windows.GridEX.EditControls.EditBox txtPassword;
        internal System.Windows.Forms.Label Label4;
        internal Janus.Windows.EditControls.UIButton cmdTestConnection;
        internal System.Windows.Forms.Label lblUser;
        internal System.Windows.Forms.Label lblPassword;
        internal Janus.Windows.EditControls.UIComboBox cboDatabase;
        public string UserName
        {
            get
            {
                return this.txtUser.Text;
            }
            set
            {
                this.txtUser.Text = value;
            }
        }

        public string Password
        {
            get
            {
                return this.txtPassword.Text;
            }
            set
            {
                this.txtPassword.Text = value;
            }
        }

        public string Server
        {
            get
            {
                return this.cboServer.Text;
            }
            set
            {
                this.cboServer.Text = value;
            }
        }

        public string Database
        {
            get
            {
                return this.cboDatabase.Text;
            }
            set
            {
                this.cboDatabase.Text = value;
            }
        }

        /// <summary>
        /// Only optAuthWin is read, so any state where it is unchecked counts as SQL
        /// authentication.
        /// </summary>
        public SQLAuthTypes SQLAuth
        {
            get
            {
                SQLAuthTypes SQLAuth;
                if (this.optAuthWin.Checked)
                {
                    SQLAuth = SQLAuthTypes.SQLAuth_Win;
                }
                else
                {
                    SQLAuth = SQLAuthTypes.SQLAuth_SQL;
                }
                return SQLAuth;
            }
            set
            {
                if (value == SQLAuthTypes.SQLAuth_Win)
                {
                    this.optAuthWin.Checked = true;
                }
                else
                {
                    this.optAuthSQL.Checked = true;
                }
            }
        }

        /// <summary>
        /// Rebuilt from the controls on every read with no validation, using the same timeout of 20
        /// that Test Connection passes. Reading it before OK can therefore give a string with an
        /// empty server or database.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return VALSANO.Common.DatabaseHelpers.GetSQLServerConnectionString(cboServer.Text, cboDatabase.Text, optAuthWin.Checked, txtUser.Text, txtPassword.Text, 20);
            }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSQLServerConnect));
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.Label1 = new System.Windows.Forms.Label();
            this.cboServer = new Janus.Windows.EditControls.UIComboBox();
            this.optAuthWin = new Janus.Windows.EditControls.UIRadioButton();
            this.optAuthSQL = new Janus.Windows.EditControls.UIRadioButton();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cboDatabase = new Janus.Windows.EditControls.UIComboBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.cmdTestConnection = new Janus.Windows.EditControls.UIButton();
            this.cmdHelp = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // cboServer
            // 
            resources.ApplyResources(this.cboServer, "cboServer");
            this.cboServer.Name = "cboServer";
            this.cboServer.Sorted = true;
            this.cboServer.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.cboServer.DroppingDown += new System.ComponentModel.CancelEventHandler(this.cboServer_DroppingDown);
            // 
            // optAuthWin
            // 
            resources.ApplyResources(this.optAuthWin, "optAuthWin");
            this.optAuthWin.Checked = true;
            this.optAuthWin.Name = "optAuthWin";
            this.optAuthWin.TabStop = true;
            this.optAuthWin.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.optAuthWin.CheckedChanged += new System.EventHandler(this.optAuthWin_CheckedChanged);
            // 
            // optAuthSQL
            // 
            resources.ApplyResources(this.optAuthSQL, "optAuthSQL");
            this.optAuthSQL.Name = "optAuthSQL";
            this.optAuthSQL.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.optAuthSQL.CheckedChanged += new System.EventHandler(this.optAuthSQL_CheckedChanged);
            // 
            // lblUser
            // 
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";
            // 
            // txtUser
            // 
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.Name = "txtUser";
            this.txtUser.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtUser.VisualStyle = Janus.Windows.GridEX.VisualStyle.Standard;
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtPassword.VisualStyle = Janus.Windows.GridEX.VisualStyle.Standard;
            // 
            // cboDatabase
            // 
            resources.ApplyResources(this.cboDatabase, "cboDatabase");
            this.cboDatabase.Name = "cboDatabase";
            this.cboDatabase.Sorted = true;
            this.cboDatabase.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.cboDatabase.DroppingDown += new System.ComponentModel.CancelEventHandler(this.cboDatabase_DroppingDown);
            // 
            // Label4
            // 
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // cmdTestConnection
            // 
            resources.ApplyResources(this.cmdTestConnection, "cmdTestConnection");
            this.cmdTestConnection.Name = "cmdTestConnection";
            this.cmdTestConnection.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.cmdTestConnection.Click += new System.EventHandler(this.cmdTestConnection_Click);
            // 
            // cmdHelp
            // 
            resources.ApplyResources(this.cmdHelp, "cmdHelp");
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // frmSQLServerConnect
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdTestConnection);
            this.Controls.Add(this.cboDatabase);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.optAuthSQL);
            this.Controls.Add(this.optAuthWin);
            this.Controls.Add(this.cboServer);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSQLServerConnect";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmSQLServerConnect_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSQLServerConnect_Closing);
            this.Load += new System.EventHandler(this.frmSQLServerConnect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        /// <summary>
        /// Resets the result and syncs the user and password fields with whichever auth option is
        /// checked, Windows by default.
        /// </summary>
        private void frmSQLServerConnect_Load(System.Object sender, System.EventArgs e)
        {
            bOK = false;
            EnableControls();
        }

        private void frmSQLServerConnect_Activated(System.Object sender, System.EventArgs e)
        {
            if (!bActivated)
            {
                bActivated = true;
                try
                {
                    // Either case sends focus to the password: a caller disabled the server box,
                    // or SQL auth is chosen and a server is already filled in. Any exception from
                    // Focus is ignored.
                    if (!this.cboServer.Enabled && this.txtPassword.Enabled)
                    {
                        this.txtPassword.Focus();
                    }
                    if (this.optAuthSQL.Checked && this.cboServer.Text != "")
                    {
                        this.txtPassword.Focus();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The early return makes enumeration, which can be slow, run only once per form. If it
        /// fails before adding anything, Count stays 0 and the next drop-down retries.
        /// </summary>
        private void LoadServers()
        {
            if (this.cboServer.Items.Count > 0)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Display list of SQL Servers
                System.Data.Sql.SqlDataSourceEnumerator dse = System.Data.Sql.SqlDataSourceEnumerator.Instance;
                DataTable dt = dse.GetDataSources();
                string sServer = "";
                string sInstance = "";
                string sName = "";
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    sServer = dr["ServerName"].SafeString();
                    sInstance = dr["InstanceName"].SafeString();
                    // Example: ServerName "HOST" with InstanceName "SQLEXPRESS" gives
                    // "HOST\SQLEXPRESS". An empty instance name, as for a default instance, gives
                    // just "HOST". The Contains check drops duplicate rows.
                    sName = sServer;
                    if (sInstance != "")
                    {
                        sName += "\\" + sInstance;
                    }
                    if (!cboServer.Items.Contains(sName))
                    {
                        cboServer.Items.Add(sName);
                    }
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box so the box does not appear under a
                // wait cursor. The finally block resets it again.
                Cursor.Current = Cursors.Default;
                modGlobal.ErrMsgBox(ex.Message);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Validation here also requires a database, so accepting the dialog needs server, database
        /// and, for SQL auth, a user.
        /// </summary>
        private void cmdOK_Click(System.Object sender, System.EventArgs e)
        {
            if (!IsValid(true, true))
            {
                return;
            }
            bOK = true;
            Close();
        }

        private void optAuthWin_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            EnableControls();
        }

        private void optAuthSQL_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            EnableControls();
        }

        /// <summary>
        /// Switching to Windows auth only disables the user and password fields. Their text is kept
        /// and is still passed to the connection string helpers.
        /// </summary>
        private void EnableControls()
        {
            this.lblUser.Enabled = this.optAuthSQL.Checked;
            this.lblPassword.Enabled = this.optAuthSQL.Checked;
            this.txtUser.Enabled = this.optAuthSQL.Checked;
            this.txtPassword.Enabled = this.optAuthSQL.Checked;
        }

        /// <summary>
        /// Checks run in order: server, then user (SQL auth only), then database (if
        /// CheckDatabase). The first failure returns false and, with ShowMessages, shows a message
        /// and focuses that control. The password is never checked, so an empty password passes.
        /// </summary>
        private bool IsValid(bool CheckDatabase, bool ShowMessages)
        {
            if (cboServer.Text == "")
            {
                if (ShowMessages)
                {
                    modGlobal.ErrMsgBox(Resources.SQLLogOn1);
                    cboServer.Focus();
                }
                return false;
            }
            if (optAuthSQL.Checked && txtUser.Text == "")
            {
                if (ShowMessages)
                {
                    modGlobal.ErrMsgBox(Resources.SQLLogOn2);
                    txtUser.Focus();
                }
                return false;
            }
            if (CheckDatabase && cboDatabase.Text == "")
            {
                if (ShowMessages)
                {
                    modGlobal.ErrMsgBox(Resources.SQLLogOn3);
                    cboDatabase.Focus();
                }
                return false;
            }
            return true;
        }

        private void cmdTestConnection_Click(System.Object sender, System.EventArgs e)
        {
            if (!IsValid(true, true))
            {
                return;
            }
            // The connection is only opened to prove the settings work. The finally block disposes
            // it whether Open succeeds or throws.
            SqlConnection conn = new SqlConnection();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                conn.ConnectionString = Common.DatabaseHelpers.GetSQLServerConnectionString(cboServer.Text, cboDatabase.Text, optAuthWin.Checked, txtUser.Text, txtPassword.Text, 20);
                conn.Open();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                modGlobal.ErrMsgBox(ex.Message);
                // Returning here skips the success message, so the info box appears only when Open
                // did not throw.
                return;
            }
            finally
            {
                conn.Dispose();
            }
            Cursor.Current = Cursors.Default;
            modGlobal.InfoMsgBox(Resources.SQLLogOn4);
        }

        /// <summary>
        /// Fills the server list only when the user opens the drop-down.
        /// </summary>
        private void cboServer_DroppingDown(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            LoadServers();
        }

        private void cboDatabase_DroppingDown(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The database is not required yet, since this list is how it gets chosen. Invalid
            // server or user entries cancel the drop-down.
            if (!IsValid(false, true))
            {
                e.Cancel = true;
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // Cleared on every drop-down so the list reflects the current server and credentials,
            // not an earlier one.
            this.cboDatabase.Items.Clear();
            try
            {
                using SqlConnection conn = new SqlConnection();
                // No InitialCatalog is set, so the connection opens against the login's default
                // database. User and password are set even when IntegratedSecurity is true.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = cboServer.Text;
                builder.IntegratedSecurity = optAuthWin.Checked;
                builder.UserID = txtUser.Text;
                builder.Password = txtPassword.Text;
                builder.ConnectTimeout = 20;
                conn.ConnectionString = builder.ConnectionString;
                conn.Open();
                DataTable dt = new DataTable();
                string sDatabase;
                // The "databases" schema collection returns one row per database, with its name in
                // the database_name column.
                dt = conn.GetSchema("databases");
                foreach (DataRow dr in dt.Rows)
                {
                    // Actual server database
                    sDatabase = dr["database_name"].SafeString();
                    if (sDatabase != "")
                    {
                        // Server databases
                        if (!cboDatabase.Items.Contains(sDatabase))
                        {
                            cboDatabase.Items.Add(sDatabase);
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                modGlobal.ErrMsgBox(ex.Message);
            }
            // After loading, the first entry is selected if nothing was typed. If nothing loaded,
            // because of an error or an empty result, the text is cleared and the drop-down is
            // cancelled.
            if (cboDatabase.Items.Count > 0)
            {
                if (cboDatabase.Text == "")
                {
                    cboDatabase.SelectedIndex = 0;
                }
            }
            else
            {
                cboDatabase.Text = "";
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clearing the flag lets the first-activation focus logic run again if this instance is
        /// shown later.
        /// </summary>
        private void frmSQLServerConnect_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bActivated = false;
        }
    }
}

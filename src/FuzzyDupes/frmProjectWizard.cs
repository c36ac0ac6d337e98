/*
 * Runs the multi-page project wizard dialog, which edits a private clsProject and on OK makes it
 * the new Program.Project. Column names flow from the opened UniversalDB data set into the field
 * grid through FillGrid, from the field grid into the normalization grid through
 * FillGridNormalize, and back from both grids into the project's CollFields in cmdOK_Click. Two
 * DataSets back the two grids. Page changes refresh them in order through
 * TabMain_ChangingSelectedTab, and change flags decide whether OK replaces the current project.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using VALSANO.Common;
using VALSANO.UniversalDB;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.Tab;
using KS.FuzzyDupesNet;

namespace FuzzyDupes
{
    public partial class frmProjectWizard : VALSANO.VisualStyles.VistaWindow
    {

        /// <summary>
        /// Working copy that every page edits; Program.Project is only replaced by it in
        /// cmdOK_Click, so cancelling leaves the current project as it was.
        /// </summary>
        private clsProject pProject;
        /// <summary>
        /// Set by the caller before the form loads: true starts from an empty clsProject, false
        /// clones and shows Program.Project in frmProjectWizard_Load.
        /// </summary>
        public bool NewMode = true;
        /// <summary>
        /// Set just before the form closes from OK, after validation passed, so the caller can tell
        /// OK from Cancel.
        /// </summary>
        public bool bOK = false;
        /// <summary>
        /// Backs the field grid GRD: one row per column of the opened table, keyed by Field, with
        /// Cluster, DSearch, Weight and CompareNull.
        /// </summary>
        private DataSet DSOptions;
        /// <summary>
        /// Backs grdNormalize: one row per field that is clustered or dupe-searched and not
        /// weighted above 2.5, keyed by Field, with Standard and Rule1 to Rule3.
        /// </summary>
        private DataSet DSNormalize;
        /// <summary>
        /// Makes UpdateFields rebuild the grids even when the database and table names are
        /// unchanged; OpenProject resets it.
        /// </summary>
        private bool bTableChanged = false;
        /// <summary>
        /// Any user edit in the wizard; together with NewMode and the threshold control's own flag
        /// it decides in cmdOK_Click whether the project becomes dirty.
        /// </summary>
        public bool bChanged = false;
        /// <summary>
        /// Set when a data source is opened successfully in this dialog and cleared on load, so the
        /// caller can see that the connection changed.
        /// </summary>
        public bool bConnectionChanged = false;
        /// <summary>
        /// Set whenever the identity combo selection changes, including selections that FillGrid
        /// makes while filling it.
        /// </summary>
        public bool bIDChanged = false;
        /// <summary>
        /// Table and database name the grids were last built for; UpdateFields compares them with
        /// the UDB's current names to decide whether a rebuild is needed.
        /// </summary>
        private string LastTableName = "";
        /// <summary>
        /// Empty until a project is opened or the grids are built, so the first UpdateFields after
        /// connecting to a named database always rebuilds.
        /// </summary>
        private string LastDBName = "";

        /// <summary>
        /// The 32-bit hint stays hidden until a source that needs it is selected.
        /// </summary>
        public frmProjectWizard()
        {
            InitializeComponent();
            this.lbl64BitInfo.Visible = false;
            // Wired after InitializeComponent, so it also runs when FillDataSources selects index
            // 0 during load.
            this.cboDataSource.SelectedIndexChanged += new EventHandler(cboDataSource_SelectedIndexChanged);
        }

        /// <summary>
        /// Shows a 32-bit driver hint for the sources that need one, and only when Program.Is64bit
        /// is true; every other source hides it.
        /// </summary>
        private void cboDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early, leaving the hint as it was, while nothing is selected or the item
            // holds something other than a DBFTypes value.
            if (this.cboDataSource.SelectedValue == null) return;
            if (!(this.cboDataSource.SelectedValue is VALSANO.UniversalDB.UniversalDB.DBFTypes)) return;
            switch ((VALSANO.UniversalDB.UniversalDB.DBFTypes)this.cboDataSource.SelectedValue)
            {
                // ODBC and Outlook share the DataSource32BitHint text.
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.ODBC:
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.Outlook:
                    this.lbl64BitInfo.Text = Properties.Resources.DataSource32BitHint;
                    this.lbl64BitInfo.Visible = Program.Is64bit;
                    break;
                // Access, Excel and BulkMailer share the MsJet32BitHint text.
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.Access:
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.Excel:
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.BulkMailer:
                    this.lbl64BitInfo.Text = Properties.Resources.MsJet32BitHint;
                    this.lbl64BitInfo.Visible = Program.Is64bit;
                    break;

                // Other types, e.g. CSV or SQLServer, never show the hint.
                default:
                    this.lbl64BitInfo.Visible = false;
                    break;
            }

        }

        /// <summary>
        /// Builds the form state in a fixed order: the source list and an empty project, then the
        /// empty grid schemas, then, in edit mode, the project itself. InitGrid and
        /// InitGridNormalize must run before OpenProject because FillGrid and FillGridNormalize
        /// write into DSOptions and DSNormalize.
        /// </summary>
        private void frmProjectWizard_Load(object sender, EventArgs e)
        {
            FillDataSources();
            this.pProject = new clsProject();

            InitGrid();
            InitGridNormalize();

            if (NewMode)
            {
                this.Text = Properties.Resources.PWNew;
            }
            else
            {
                // In edit mode the title carries the project file name, and OpenProject replaces
                // the empty project with a clone of Program.Project.
                this.Text = Properties.Resources.PWEdit + " - " + Strings.GetFilename(Program.Project.ProjPath);
                this.OpenProject();
            }


            // The change flags are cleared after OpenProject because filling the identity combo
            // raises cboIdentity_SelectedIndexChanged, which would otherwise mark a freshly loaded
            // project as changed.
            this.EnableControls();
            this.bChanged = false;
            this.bConnectionChanged = false;
            this.pProject.Dirty = false;
            ucThresholds1.ResetDataChanged();

            // A project whose VersionMajor is below 5 starts as changed, so pressing OK marks it
            // dirty and saves it back into Program.Project even without edits.
            if (!NewMode)
            {
                //Automatically change the old formats
                if (Program.Project.VersionMajor < 5)
                {
                    this.bChanged = true;
                }
            }

        }

        /// <summary>
        /// Loads Program.Project into the dialog: clones it, selects its source type, shows its
        /// connection and table, fills both grids from the clone's field settings and copies its
        /// thresholds into the threshold control. If the clone's UDB holds no data set, FillGrid
        /// leaves the field grid empty.
        /// </summary>
        public void OpenProject()
        {
            SetProjectSettings();
            SetDataSource();
            this.txtConnectionString.Text = this.pProject.UDB.dbName;
            this.lblStatus.Text = Properties.Resources.PWConnected + " " + this.pProject.UDB.DBFTypeString;
            this.lblTable.Text = this.pProject.UDB.Tablename;
            FillGrid();
            FillGridNormalize();

            this.ucThresholds1.Threshold = this.pProject.Threshold;
            this.ucThresholds1.ClusterThreshold = this.pProject.ClusterThreshold;

            // Recording the current names means a later UpdateFields skips the rebuild unless
            // another source or table is opened.
            this.LastDBName = this.pProject.UDB.dbName;
            this.LastTableName = this.pProject.UDB.Tablename;

            this.bChanged = false;
            this.bTableChanged = false;
            this.bIDChanged = false;
        }

        #region "DataSources"

        /// <summary>
        /// Each entry pairs a resource text with a DBFTypes value; those values drive
        /// cboDataSource_SelectedIndexChanged and cmdOpenDatabase_Click.
        /// </summary>
        private void FillDataSources()
        {
            this.cboDataSource.Items.Clear();
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_CSV, VALSANO.UniversalDB.UniversalDB.DBFTypes.CSV);
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_Excel, VALSANO.UniversalDB.UniversalDB.DBFTypes.Excel);
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_Access, VALSANO.UniversalDB.UniversalDB.DBFTypes.Access);
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_SQLServer, VALSANO.UniversalDB.UniversalDB.DBFTypes.SQLServer);
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_WindowsContacts, VALSANO.UniversalDB.UniversalDB.DBFTypes.WindowsContacts);
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_Outlook, VALSANO.UniversalDB.UniversalDB.DBFTypes.Outlook);
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_Sharepoint, VALSANO.UniversalDB.UniversalDB.DBFTypes.Sharepoint);
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_BulkMailer, VALSANO.UniversalDB.UniversalDB.DBFTypes.BulkMailer);
            this.cboDataSource.Items.Add(Properties.Resources.PWDDS_ODBC, VALSANO.UniversalDB.UniversalDB.DBFTypes.ODBC);
            // Index 0 makes CSV the default selection for a new project.
            this.cboDataSource.SelectedIndex = 0;
        }

        /// <summary>
        /// Selects the entry whose value matches the project's dbType; if the assignment throws,
        /// the first entry, CSV, is selected instead.
        /// </summary>
        private void SetDataSource()
        {
            try
            {
                this.cboDataSource.SelectedValue = this.pProject.UDB.dbType;
            }
            catch (Exception ex)
            {
                this.cboDataSource.SelectedIndex = 0;
            }
        }

        #endregion
        #region "UI"

        /// <summary>
        /// Any settings held by the previous working copy are discarded here.
        /// </summary>
        private void SetProjectSettings()
        {

            //We're setting our temporary project to our currently selected settings
            this.pProject = Program.Project.Clone(true);

        }

        /// <summary>
        /// Commits the wizard. In edit mode the grids are first rebuilt if the source changed, and
        /// a failed rebuild keeps the dialog open. Pending grid edits are committed, connection and
        /// thresholds copied, each field row written into CollFields, the identity taken from the
        /// combo and the result validated. Program.Project is replaced only when dirty.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (!this.NewMode)
            {
                if (!this.UpdateFields()) return;
            }

            // UpdateData pushes any cell still being edited into its bound DataRow; without it the
            // loop below would miss the last edit.
            this.GRD.UpdateData();
            this.grdNormalize.UpdateData();

            // Connection type and parameters come from the UDB last opened, so the saved project
            // reconnects the same way.
            this.pProject.DBMS = this.pProject.UDB.dbType;
            this.pProject.ConnectionParams = this.pProject.UDB.ConnectionParams;

            this.pProject.Threshold = this.ucThresholds1.Threshold;
            this.pProject.ClusterThreshold = this.ucThresholds1.ClusterThreshold;


            //Store fields'settings in the project settings
            FieldOptions pFieldOptions;
            DataRow rNormalize;
            // Each grid row updates the FieldOptions with the same name or adds a new one;
            // CollFields entries without a grid row are left as they are.
            foreach (DataRow r in DSOptions.Tables[0].Rows)
            {
                pFieldOptions = this.pProject.CollFields.GetItem(r["Field"].SafeString());

                if (pFieldOptions == null)
                {
                    pFieldOptions = new FieldOptions();
                    pFieldOptions.Fieldname = r["Field"].SafeString();
                    this.pProject.CollFields.Add(pFieldOptions);
                }

                pFieldOptions.Cluster = r["Cluster"].SafeBool();
                pFieldOptions.CompareNull = r["CompareNull"].SafeBool();
                pFieldOptions.DSearch = r["DSearch"].SafeBool();
                // A missing weight defaults to 1, the Normal entry.
                pFieldOptions.Weight = r["Weight"].SafeDouble(1);

                // Find works because the normalization table is keyed by Field.
                rNormalize = DSNormalize.Tables[0].Rows.Find(pFieldOptions.Fieldname);
                // A field without a normalization row, because it is neither clustered nor
                // dupe-searched or is weighted 3 or 4, gets standard normalization with rule
                // DEFAULT and empty second and third rules.
                if (rNormalize == null)
                {
                    //this is to ensure both tabs are in sync with each other
                    pFieldOptions.NormalizeStandard = true;
                    pFieldOptions.NormalizeRule1 = "DEFAULT";
                    pFieldOptions.NormalizeRule2 = "";
                    pFieldOptions.NormalizeRule3 = "";
                }
                else
                {
                    pFieldOptions.NormalizeStandard = rNormalize["Standard"].SafeBool();
                    pFieldOptions.NormalizeRule1 = rNormalize["Rule1"].SafeString();
                    pFieldOptions.NormalizeRule2 = rNormalize["Rule2"].SafeString();
                    pFieldOptions.NormalizeRule3 = rNormalize["Rule3"].SafeString();
                }
            }
            // Using Text means the empty first combo entry gives an empty ID.
            this.pProject.ID = this.cboIdentity.Text;

            // Validation runs after the copy because IsValid inspects CollFields rather than the
            // grid; on failure the dialog stays open with the copied values already in pProject.
            if (!IsValid()) return;

            // Example: editing a project and changing only the thresholds gives NewMode false and
            // bChanged false but DataChanged true, so Dirty is true and Program.Project is
            // replaced.
            this.pProject.Dirty = this.NewMode || this.bChanged || this.ucThresholds1.DataChanged;

            // When nothing changed, Program.Project stays as it was, yet bOK still tells the
            // caller that OK was pressed.
            if (this.pProject.Dirty)
            {
                Program.Project = this.pProject;
            }
            this.bOK = true;
            this.Close();
        }

        private void EnableControls()
        {
        }

        /// <summary>
        /// Builds the empty field-settings table and binds it to GRD; RetrieveStructure creates the
        /// grid columns from the table before each gets its caption, width and editor. Field is the
        /// primary key, so Find and Contains can look rows up by column name and Rows.Add rejects a
        /// second row with the same name.
        /// </summary>
        private void InitGrid()
        {
            DSOptions = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add("Field", Type.GetType("System.String"));
            dt.Columns.Add("Cluster", Type.GetType("System.Boolean"));
            dt.Columns.Add("DSearch", Type.GetType("System.Boolean"));
            dt.Columns.Add("Weight", Type.GetType("System.Double"));
            dt.Columns.Add("CompareNull", Type.GetType("System.Boolean"));

            dt.PrimaryKey = new DataColumn[] { dt.Columns["Field"] };
            DSOptions.Tables.Add(dt);

            this.GRD.DataSource = DSOptions.Tables[0].DefaultView;
            this.GRD.RetrieveStructure();
            this.GRD.Refetch();
            this.GRD.GroupByBoxVisible = false;

            this.GRD.CellToolTip = CellToolTip.Cell;

            GridEXColumn COL;
            // Column names are shown but cannot be edited.
            COL = GRD.RootTable.Columns["Field"];
            COL.Caption = Properties.Resources.PW_Column;
            COL.EditType = EditType.NoEdit;

            COL = GRD.RootTable.Columns["Cluster"];
            COL.Width = 60;
            COL.Caption = "Cluster";
            COL.EditType = EditType.CheckBox;
            COL.AllowSize = false;

            COL = GRD.RootTable.Columns["DSearch"];
            COL.Width = 96;
            COL.Caption = Properties.Resources.PW_Dupesearch;
            COL.EditType = EditType.CheckBox;
            COL.AllowSize = false;

            COL = GRD.RootTable.Columns["Weight"];
            COL.Width = 80;
            COL.Caption = Properties.Resources.PW_Weight;
            // Weight is edited through a combo whose stored values are 0 to 4: High 2, Normal 1,
            // Low 0, Identical 3, NotIdentical 4. The 2.5 test in FillGridNormalize separates the
            // first three from the last two.
            this.GRD.RootTable.Columns["Weight"].EditType = EditType.Combo;
            this.GRD.RootTable.Columns["Weight"].HasValueList = true;
            this.GRD.RootTable.Columns["Weight"].ValueList.Add(new GridEXValueListItem(2, Properties.Resources.PW_Weight_High));
            this.GRD.RootTable.Columns["Weight"].ValueList.Add(new GridEXValueListItem(1, Properties.Resources.PW_Weight_Normal));
            this.GRD.RootTable.Columns["Weight"].ValueList.Add(new GridEXValueListItem(0, Properties.Resources.PW_Weight_Low));
            this.GRD.RootTable.Columns["Weight"].ValueList.Add(new GridEXValueListItem(3, Properties.Resources.PW_Weight_Identical));
            this.GRD.RootTable.Columns["Weight"].ValueList.Add(new GridEXValueListItem(4, Properties.Resources.PW_Weight_NotIdentical));
            // New rows default to 1, the Normal entry.
            this.GRD.RootTable.Columns["Weight"].DefaultValue = 1;
            this.GRD.RootTable.Columns["Weight"].AllowSize = false;

            COL = GRD.RootTable.Columns["CompareNull"];
            COL.Width = 90;
            COL.Caption = Properties.Resources.PW_NullCompare;
            COL.EditType = EditType.CheckBox;
            COL.AllowSize = false;

            // Columns are sized to content, then Weight and CompareNull get 8 and 16 extra pixels;
            // a failure of that adjustment is ignored.
            this.GRD.AutoSizeColumns();
            try
            {
                this.GRD.RootTable.Columns["Weight"].Width += 8;
                this.GRD.RootTable.Columns["CompareNull"].Width += 16;
            }
            catch (Exception ex)
            {

            }
            // Auto-resize is set again after the manual widths so the grid still fills its width.
            this.GRD.ColumnAutoResize = true;

            // Rows marked for dupe search are shown in bold.
            GridEXFormatCondition myCnd = new GridEXFormatCondition();
            myCnd.Column = GRD.RootTable.Columns["DSearch"];
            myCnd.ConditionOperator = ConditionOperator.Equal;
            myCnd.Value1 = true;
            myCnd.FormatStyle.FontBold = TriState.True;
            GRD.RootTable.FormatConditions.Add(myCnd);
        }

        /// <summary>
        /// Builds the normalization table and binds it to grdNormalize, with Standard defaulting to
        /// true for new rows. The three rule columns share one kind of combo list: an empty entry
        /// plus every format from Normalize.xml in the application folder except STANDARD, sorted.
        /// </summary>
        private void InitGridNormalize()
        {
            DSNormalize = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add("Field", Type.GetType("System.String"));
            dt.Columns.Add("Standard", Type.GetType("System.Boolean"));
            dt.Columns.Add("Rule1", Type.GetType("System.String"));
            dt.Columns.Add("Rule2", Type.GetType("System.String"));
            dt.Columns.Add("Rule3", Type.GetType("System.String"));

            dt.Columns["Standard"].DefaultValue = true;

            dt.PrimaryKey = new DataColumn[] { dt.Columns["Field"] };
            DSNormalize.Tables.Add(dt);

            this.grdNormalize.DataSource = DSNormalize.Tables[0].DefaultView;
            grdNormalize.RetrieveStructure();
            grdNormalize.Refetch();
            grdNormalize.GroupByBoxVisible = false;

            GridEXColumn COL;
            COL = grdNormalize.RootTable.Columns["Field"];
            COL.Caption = Properties.Resources.PW_Column;
            COL.EditType = EditType.NoEdit;

            COL = grdNormalize.RootTable.Columns["Standard"];
            COL.Width = 60;
            COL.Caption = Properties.Resources.PW_Standard;
            COL.EditType = EditType.CheckBox;
            COL.AllowSize = false;

            //Normalization Rules
            System.Data.DataSet dsRules = new System.Data.DataSet();
            // If the file is missing, or reading it fails after showing an error box, dsRules has
            // no tables and the rule lists hold only the empty entry.
            string sXML = Strings.ApplicationPath(true) + "Normalize.xml";
            if (HelperFunctions.FileExists(sXML))
            {
                try
                {
                    dsRules.ReadXml(sXML);
                }
                catch (Exception ex)
                {
                    FuzzyDupes.Program.ErrMsgBox(ex.Message);
                }
            }


            // Rule1, Rule2 and Rule3 are built identically, which lets FillGridNormalize check
            // saved values against Rule1's list for all three.
            for (int i = 1; i <= 3; i++)
            {
                COL = grdNormalize.RootTable.Columns["Rule" + i.ToString()];
                COL.Width = 100;
                COL.Caption = Properties.Resources.PW_Normalization + " " + i.ToString();
                COL.EditType = EditType.Combo;
                COL.HasValueList = true;
                // The empty item lets a rule be left blank.
                COL.ValueList.Add(new GridEXValueListItem("", ""));
                if (dsRules.Tables.Count > 0)
                {
                    // Each entry stores the format ID as its value and FormatName as its display
                    // text.
                    foreach (DataRow rF in dsRules.Tables["Formats"].Rows)
                    {
                        string ID = rF["ID"].SafeString();
                        string Name = rF["FormatName"].SafeString();
                        if (ID != "STANDARD")
                        {
                            COL.ValueList.Add(new GridEXValueListItem(ID, Name));
                        }
                    }
                }
                COL.ValueList.Sort();
                COL.DefaultValue = 0;
                COL.AllowSize = false;
            }
            // Same pattern as in InitGrid: size to content, widen the three rule columns by 16
            // pixels, ignore failures, then re-enable auto-resize.
            this.grdNormalize.AutoSizeColumns();
            try
            {
                this.grdNormalize.RootTable.Columns["Rule1"].Width += 16;
                this.grdNormalize.RootTable.Columns["Rule2"].Width += 16;
                this.grdNormalize.RootTable.Columns["Rule3"].Width += 16;
            }
            catch (Exception ex)
            {

            }
            this.grdNormalize.ColumnAutoResize = true;
        }

        /// <summary>
        /// Brings the normalization grid in line with the field grid in two passes. The first adds
        /// rows for fields that are clustered or dupe-searched and not weighted above 2.5, taking
        /// saved settings when present; the second removes rows whose field left the field grid or
        /// no longer qualifies. Existing rows are never rewritten, so edits on the normalization
        /// page survive. It always returns true.
        /// </summary>
        private bool FillGridNormalize()
        {
            String sField;
            bool bCluster, bDSearch, bIdentical;

            //Janus doesn't allow Default Value specifications in the valuelist,
            //so we test for validity here
            GridEXValueListItemCollection ruleValues = this.grdNormalize.RootTable.Columns["Rule1"].ValueList;

            FieldOptions mOptions;
            foreach (DataRow drOption in DSOptions.Tables[0].Rows)
            {
                sField = drOption["Field"].SafeString();
                // Only fields without a row yet are added; Contains looks them up by the Field
                // key.
                if (!DSNormalize.Tables[0].Rows.Contains(sField))
                {
                    bCluster = drOption["Cluster"].SafeBool();
                    bDSearch = drOption["DSearch"].SafeBool();
                    // Example: weight 3 or 4 gives true and the field is skipped; weights 0, 1 and
                    // 2 give false. A null weight counts as 1.
                    bIdentical = drOption["Weight"].SafeDouble(1) > 2.5;
                    if (bCluster || bDSearch)
                    {
                        if (!bIdentical)
                        {
                            DataRow drNormalize = DSNormalize.Tables[0].NewRow();
                            drNormalize["Field"] = sField;
                            mOptions = this.pProject.CollFields.GetItem(sField);
                            if (mOptions != null)
                            {
                                drNormalize["Standard"] = mOptions.NormalizeStandard;
                                // A saved rule is copied only if its ID is in the rule list;
                                // otherwise the cell stays DBNull, so IDs that Normalize.xml does
                                // not list are dropped.
                                if (ruleValues.Contains(mOptions.NormalizeRule1.ConvertNull()))
                                    drNormalize["Rule1"] = mOptions.NormalizeRule1.ConvertNull();
                                if (ruleValues.Contains(mOptions.NormalizeRule2.ConvertNull()))
                                    drNormalize["Rule2"] = mOptions.NormalizeRule2.ConvertNull();
                                if (ruleValues.Contains(mOptions.NormalizeRule3.ConvertNull()))
                                    drNormalize["Rule3"] = mOptions.NormalizeRule3.ConvertNull();
                            }
                            else
                            {
                                // A field without saved options starts with standard normalization
                                // and rule DEFAULT.
                                drNormalize["Standard"] = true;
                                drNormalize["Rule1"] = "DEFAULT";
                            }
                            DSNormalize.Tables[0].Rows.Add(drNormalize);
                        }
                    }
                }
            }

            //Remove fields that are now neither dupled not clustered
            {
                // Rows are collected first and removed after the loop, because removing from a
                // DataRowCollection while enumerating it throws.
                System.Collections.ArrayList obsoleteRows = new ArrayList();
                DataRow drOption;
                foreach (DataRow drNormalize in DSNormalize.Tables[0].Rows)
                {
                    sField = drNormalize["Field"].SafeString();
                    drOption = DSOptions.Tables[0].Rows.Find(sField);
                    if (drOption == null)
                    {
                        obsoleteRows.Add(drNormalize);
                    }
                    else
                    {
                        bCluster = drOption["Cluster"].SafeBool();
                        bDSearch = drOption["DSearch"].SafeBool();
                        bIdentical = drOption["Weight"].SafeDouble(1) > 2.5;
                        // Example: a field with Cluster and DSearch both false is removed, and so
                        // is one with Cluster true but weight 4.
                        if ((bCluster == false && bDSearch == false) || bIdentical)
                        {
                            obsoleteRows.Add(drNormalize);
                        }
                    }
                }
                foreach (object o in obsoleteRows)
                {
                    DSNormalize.Tables[0].Rows.Remove((DataRow)o);
                }
                obsoleteRows.Clear();

                return true;
            }
        }

        /// <summary>
        /// Presets applied after an Outlook source opens: each call adds one field with fixed
        /// flags, weight 1 and normalization rule IDs to whatever CollFields already holds. The
        /// project ID and identity combo are set to EntryID so FillGrid can preselect it; only
        /// fields that exist as table columns get grid rows.
        /// </summary>
        private void SetOutlookStandardFields()
        {
            this.pProject.CollFields.Add("Email", true, true, 1, false, true, "EMAIL", "", "");
            this.pProject.CollFields.Add("DisplayName", true, true, 1, false, true, "FULLNAME", "COMPANYBRANCH", "");
            this.pProject.CollFields.Add("Title", false, true, 1, false, true, "TITLE", "", "");
            this.pProject.CollFields.Add("FirstName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("MiddleName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("LastName", true, true, 1, true, true, "LASTNAME", "", "");
            this.pProject.CollFields.Add("HomeTelephoneNumber", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("BusinessTelephoneNumber", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("CompanyName", false, true, 1, false, true, "COMPANYBRANCH", "", "");
            this.pProject.CollFields.Add("Department", false, true, 1, false, true, "", "", "");
            this.pProject.CollFields.Add("OfficeLocation", false, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("HomeAddressPostalCode", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("HomeAddressStreet", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("HomeAddressCity", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("HomeAddressCountry", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("HomeAddressState", false, true, 1, false, true, "STATE", "", "");
            this.pProject.CollFields.Add("BusinessAddressPostalCode", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("BusinessAddressStreet", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("BusinessAddressCity", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("BusinessAddressCountry", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("BusinessAddressState", false, true, 1, false, true, "STATE", "", "");
            this.pProject.ID = "EntryID";
            this.cboIdentity.Text = "EntryID";
        }

        /// <summary>
        /// Same pattern as the Outlook presets with this set's column names, again with EntryID as
        /// identity.
        /// </summary>
        private void SetWabStandardFields()
        {
            this.pProject.CollFields.Add("Email", true, true, 1, false, true, "EMAIL", "", "");
            this.pProject.CollFields.Add("DisplayName", true, true, 1, false, true, "FULLNAME", "COMPANYBRANCH", "");
            this.pProject.CollFields.Add("Title", false, true, 1, false, true, "TITLE", "", "");
            this.pProject.CollFields.Add("FirstName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("SecondName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("LastName", true, true, 1, true, true, "LASTNAME", "", "");
            this.pProject.CollFields.Add("BusinessPhone", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("PrivatePhone", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("CompanyName", false, true, 1, false, true, "COMPANYBRANCH", "", "");
            this.pProject.CollFields.Add("BusinessDepartment", false, true, 1, false, true, "", "", "");
            this.pProject.CollFields.Add("BusinessOffice", false, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("BusinessPostalCode", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("BusinessStreet", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("BusinessCity", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("BusinessCountry", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("BusinessState", false, true, 1, false, true, "STATE", "", "");
            this.pProject.CollFields.Add("PrivatePostalCode", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("PrivateStreet", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("PrivateCity", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("PrivateCountry", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("PrivateState", false, true, 1, false, true, "STATE", "", "");
            this.pProject.ID = "EntryID";
            this.cboIdentity.Text = "EntryID";
        }

        /// <summary>
        /// Presets used after a WindowsContacts source opens; the identity column is FilePath.
        /// </summary>
        private void SetWindowsContactStandardFields()
        {
            this.pProject.CollFields.Add("Email", true, true, 1, false, true, "EMAIL", "", "");
            this.pProject.CollFields.Add("DisplayName", true, true, 1, false, true, "FULLNAME", "COMPANYBRANCH", "");
            this.pProject.CollFields.Add("Title", false, true, 1, false, true, "TITLE", "", "");
            this.pProject.CollFields.Add("FirstName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("MiddleName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("LastName", true, true, 1, true, true, "LASTNAME", "", "");
            this.pProject.CollFields.Add("BusinessTelephoneNumber", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("HomeTelephoneNumber", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("CompanyName", false, true, 1, false, true, "COMPANYBRANCH", "", "");
            this.pProject.CollFields.Add("Department", false, true, 1, false, true, "", "", "");
            this.pProject.CollFields.Add("OfficeLocation", false, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("BusinessAddressPostalCode", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("BusinessAddressStreet", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("BusinessAddressCity", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("BusinessAddressCountry", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("BusinessAddressState", false, true, 1, false, true, "STATE", "", "");
            this.pProject.CollFields.Add("HomeAddressPostalCode", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("HomeAddressStreet", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("HomeAddressCity", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("HomeAddressCountry", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("HomeAddressState", false, true, 1, false, true, "STATE", "", "");
            this.pProject.ID = "FilePath";
            this.cboIdentity.Text = "FilePath";
        }

        /// <summary>
        /// Presets used after a Sharepoint source opens: fewer fields, FirstName and LastName also
        /// list TITLE, and the identity column is ID.
        /// </summary>
        private void SetSharepointFields()
        {
            this.pProject.CollFields.Add("Email", true, true, 1, false, true, "EMAIL", "", "");
            this.pProject.CollFields.Add("DisplayName", true, true, 1, false, true, "FULLNAME", "COMPANYBRANCH", "");
            this.pProject.CollFields.Add("FirstName", false, true, 1, false, true, "FIRSTNAME", "TITLE", "");
            this.pProject.CollFields.Add("LastName", true, true, 1, true, true, "LASTNAME", "TITLE", "");
            this.pProject.CollFields.Add("WorkPhone", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("HomePhone", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("Company", false, true, 1, false, true, "COMPANYBRANCH", "", "");
            this.pProject.CollFields.Add("WorkZip", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("WorkAddress", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("WorkCity", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("WorkCountry", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("WorkState", false, true, 1, false, true, "STATE", "", "");
            this.pProject.ID = "ID";
            this.cboIdentity.Text = "ID";
        }

        /// <summary>
        /// Presets used after a BulkMailer source opens; the identity column is ID.
        /// </summary>
        private void SetBulkMailerFields()
        {
            this.pProject.CollFields.Add("EMail", true, true, 1, false, true, "EMAIL", "", "");
            this.pProject.CollFields.Add("DisplayName", true, true, 1, false, true, "FULLNAME", "", "");
            this.pProject.CollFields.Add("Title", false, true, 1, false, true, "TITLE", "", "");
            this.pProject.CollFields.Add("FirstName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("SecondName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("NickName", false, true, 1, false, true, "FIRSTNAME", "", "");
            this.pProject.CollFields.Add("LastName", true, true, 1, true, true, "LASTNAME", "", "");
            this.pProject.CollFields.Add("Business_Company", false, true, 1, false, true, "COMPANYBRANCH", "", "");
            this.pProject.CollFields.Add("Business_Department", false, true, 1, false, true, "", "", "");
            this.pProject.CollFields.Add("Business_Office", false, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("Business_PostalCode", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("Business_Street", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("Business_City", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("Business_Country", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("Business_State", false, true, 1, false, true, "STATE", "", "");
            this.pProject.CollFields.Add("Business_Phone", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("Private_PostalCode", false, true, 1, false, true, "ZIPCODE", "", "");
            this.pProject.CollFields.Add("Private_Street", true, true, 1, false, true, "STREETADDRESS", "", "");
            this.pProject.CollFields.Add("Private_City", true, true, 1, false, true, "CITY", "", "");
            this.pProject.CollFields.Add("Private_Country", false, true, 1, false, true, "COUNTRY", "", "");
            this.pProject.CollFields.Add("Private_State", false, true, 1, false, true, "STATE", "", "");
            this.pProject.CollFields.Add("Private_Phone", false, true, 1, false, true, "PHONENUMBER", "", "");
            this.pProject.CollFields.Add("Gender", false, true, 1, false, true, "", "", "");
            this.pProject.ID = "ID";
            this.cboIdentity.Text = "ID";
        }

        #endregion
        #region "Ulitlity"

        /// <summary>
        /// Rebuilds the identity combo and the field grid from the first table of the UDB's data
        /// set, taking each field's settings from CollFields or defaults, then decides whether an
        /// identity can be picked. Returns false with the combo holding only its empty entry and
        /// the grid empty when no data set or table is loaded. Example: columns ID, Name and _Line#
        /// with primary key ID give combo entries "", ID, Name and one grid row, Name.
        /// </summary>
        private bool FillGrid()
        {
            FieldOptions pFieldOptions;
            this.cboIdentity.Items.Clear();
            // The empty first entry at index 0 stands for no identity throughout.
            this.cboIdentity.Items.Add("");

            // Clearing these rows leaves DSNormalize alone; FillGridNormalize removes its stale
            // rows later.
            DSOptions.Tables[0].Clear();

            if (this.pProject.UDB.DS == null) return false;
            if (this.pProject.UDB.DS.Tables.Count == 0) return false;

            DataTable dt = this.pProject.UDB.DS.Tables[0];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // _Line# is left out of both the combo and the grid.
                if (dt.Columns[i].ColumnName != "_Line#")
                {
                    this.cboIdentity.Items.Add(dt.Columns[i].ColumnName);
                    if (this.pProject.UDB.PrimaryKeys != null)
                    {
                        bool bIsKey = false;
                        foreach (String key in this.pProject.UDB.PrimaryKeys)
                        {
                            if (key == dt.Columns[i].ColumnName)
                            {
                                bIsKey = true;
                                break;
                            }
                        }
                        // Primary key columns can still be chosen as identity but get no grid row,
                        // so they are never clustered or compared.
                        if (bIsKey) continue;
                    }

                    DataRow dr = DSOptions.Tables[0].NewRow();
                    dr["Field"] = dt.Columns[i].ColumnName;
                    pFieldOptions = this.pProject.CollFields.GetItem(dt.Columns[i].ColumnName);

                    // A column the project has no settings for starts unchecked with weight 1.
                    if (pFieldOptions == null)
                    {
                        dr["Cluster"] = false;
                        dr["DSearch"] = false;
                        dr["Weight"] = 1;
                        dr["CompareNull"] = false;
                    }
                    else
                    {
                        dr["Cluster"] = pFieldOptions.Cluster;
                        dr["DSearch"] = pFieldOptions.DSearch;
                        dr["Weight"] = pFieldOptions.Weight;
                        dr["CompareNull"] = pFieldOptions.CompareNull;
                    }
                    DSOptions.Tables[0].Rows.Add(dr);

                }
            }

            //Fill the IDs
            {
                bool bProvideIDs = true;
                // The listed database and contact sources allow an identity, NONE, CSV and Excel
                // do not, and ODBC allows one unless IsExcelDB says dbName is an Excel database.
                // Types not listed keep the initial true.
                switch (pProject.UDB.dbType)
                {
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.Access:
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.SQLServer:
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.Outlook:
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.BulkMailer:
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.Sharepoint:
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.WindowsContacts:
                        bProvideIDs = true;
                        break;
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.NONE:
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.CSV:
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.Excel:
                        bProvideIDs = false;
                        break;
                    case VALSANO.UniversalDB.UniversalDB.DBFTypes.ODBC:
                        if (VALSANO.UniversalDB.UniversalDB.IsExcelDB(this.pProject.UDB.dbName))
                        {
                            bProvideIDs = false;
                        }
                        else
                        {
                            bProvideIDs = true;
                        }
                        break;
                }

                if (bProvideIDs)
                {
                    this.cboIdentity.Enabled = true;
                    // A saved ID is selected by value; if that throws, the empty entry is used.
                    if (this.pProject.ID != "")
                    {
                        try
                        {
                            this.cboIdentity.SelectedValue = this.pProject.ID;
                        }
                        catch (Exception ex)
                        {
                            this.cboIdentity.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // Without a saved ID the first primary key, if any, is preselected.
                        this.cboIdentity.SelectedIndex = 0;
                        if (this.pProject.UDB.PrimaryKeys != null && this.pProject.UDB.PrimaryKeys.Length > 0)
                        {
                            String sKey = this.pProject.UDB.PrimaryKeys[0];
                            try
                            {
                                this.cboIdentity.SelectedValue = sKey;
                            }
                            catch (Exception ex)
                            {
                                this.cboIdentity.SelectedIndex = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Identity is cleared and locked for sources that do not allow one.
                    this.cboIdentity.SelectedIndex = 0;
                    this.cboIdentity.Enabled = false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds both grids only when the UDB's database or table name differs from the last
        /// build or bTableChanged is set; the rebuild discards field grid edits not yet stored in
        /// CollFields. The names are recorded only after a successful rebuild, so a failed one is
        /// retried next time. Returns false when FillGrid finds no data, and callers then stay on
        /// the current page.
        /// </summary>
        private bool UpdateFields()
        {
            if (this.LastDBName != this.pProject.UDB.dbName || this.LastTableName != this.pProject.UDB.Tablename || this.bTableChanged)
            {
                bool bFilled = FillGrid();
                if (bFilled)
                {
                    bFilled = FillGridNormalize();
                }
                if (bFilled)
                {
                    this.LastDBName = this.pProject.UDB.dbName;
                    this.LastTableName = this.pProject.UDB.Tablename;
                }
                return bFilled;
            }

            return true;
        }
        #endregion
        #region "Events"

        /// <summary>
        /// Moving on from the database page needs an opened source, shown in txtConnectionString,
        /// and a successful grid refresh.
        /// </summary>
        private void cmdNext1_Click(object sender, EventArgs e)
        {
            if (this.txtConnectionString.Text == "")
            {
                Program.ErrMsgBox(Properties.Resources.PW_ConnectMessage);
                return;
            }

            if (!UpdateFields()) return;
            
            // Selecting the page raises TabMain_ChangingSelectedTab, which runs the same checks
            // for the page being left.
            TabMain.TabPages["tbSpecialFields"].Selected = true;
        }

        /// <summary>
        /// Runs before TabMain switches pages, so the key of the still-selected page, the one being
        /// left, decides the checks. Leaving the database page needs a connection and a successful
        /// UpdateFields, otherwise e.Cancel keeps the user there; leaving the fields page commits
        /// GRD edits and resyncs the normalization grid to the new Cluster, DSearch and Weight
        /// values. Other pages switch freely.
        /// </summary>
        private void TabMain_ChangingSelectedTab(object sender, TabCancelEventArgs e)
        {
            if (this.TabMain.SelectedTab == null) return;

            switch (this.TabMain.SelectedTab.Key)
            {
                case "tbDatabase":
                    if (this.txtConnectionString.Text == "")
                    {
                        Program.ErrMsgBox(Properties.Resources.PW_ConnectMessage);
                        e.Cancel = true;
                        return;
                    }

                    if (!UpdateFields())
                    {
                        e.Cancel = true;
                        return;
                    }
                    break;

                case "tbFields":
                    this.GRD.UpdateData();
                    this.FillGridNormalize();
                    break;
            }

        }

        /// <summary>
        /// The Next buttons only select the following page; all checks happen in
        /// TabMain_ChangingSelectedTab.
        /// </summary>
        private void cmdNext2_Click(object sender, EventArgs e)
        {
            TabMain.TabPages["tbFields"].Selected = true;
        }

        private void cmdNext3_Click(object sender, EventArgs e)
        {
            // The normalization page sits between the fields and options pages, following the
            // order of TabMain.TabPages.
            TabMain.TabPages["tbNormalize"].Selected = true;
        }

        private void cmdNext4_Click(object sender, EventArgs e)
        {
            // The options page is last; from there only OK, Cancel or Help remain.
            TabMain.TabPages["tbOptions"].Selected = true;
        }

        /// <summary>
        /// Checks in order that a source is connected, that some field in CollFields is clustered
        /// and that some field is dupe-searched. On the first failure it shows the page to fix and
        /// its message and returns false. Example: a single field with DSearch true and Cluster
        /// false fails with the cluster message.
        /// </summary>
        private bool IsValid()
        {
            if (this.txtConnectionString.Text == "")
            {
                this.TabMain.TabPages["tbDatabase"].Selected = true;
                Program.ErrMsgBox(Properties.Resources.PW_ConnectMessage);
                return false;
            }

            int i;
            bool bHasDupe = false;
            bool bHasCluster = false;

            // A null CollFields leaves both flags false, so validation fails with the cluster
            // message.
            if (this.pProject.CollFields != null)
            {
                for (i = 0; i < this.pProject.CollFields.Count; i++)
                {
                    if (this.pProject.CollFields[i].DSearch) bHasDupe = true;
                    if (this.pProject.CollFields[i].Cluster) bHasCluster = true;
                }
            }

            if (!bHasCluster)
            {
                this.TabMain.TabPages["tbFields"].Selected = true;
                Program.ErrMsgBox(Properties.Resources.PW_ClusterMessage);
                return false;
            }
            if (!bHasDupe)
            {
                this.TabMain.TabPages["tbFields"].Selected = true;
                Program.ErrMsgBox(Properties.Resources.PW_DupeMessage);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Keeps Cluster, DSearch and CompareNull in step: ticking Cluster ticks both others and
        /// clearing it clears both. Any edit, in any column, sets bChanged.
        /// </summary>
        private void GRD_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.Key == "Cluster")
            {
                //Yes, we have to call this explicitly!
                this.GRD.UpdateData();

                // The first UpdateData commits the Cluster edit so the value read below is the new
                // one; the later calls commit the two values set here.
                GridEXRow r = this.GRD.CurrentRow;
                if (r != null)
                {
                    if (r.Cells["Cluster"].Value.SafeBool())
                    {
                        r.Cells["DSearch"].Value = true;
                        r.Cells["CompareNull"].Value = true;
                        this.GRD.UpdateData();
                    }
                    else
                    {
                        r.Cells["DSearch"].Value = false;
                        r.Cells["CompareNull"].Value = false;
                        this.GRD.UpdateData();
                    }
                }

            }
            this.bChanged = true;
        }

        /// <summary>
        /// Any change of the connection text counts as a project change.
        /// </summary>
        private void txtConnectionString_TextChanged(object sender, EventArgs e)
        {
            this.bChanged = true;
        }

        /// <summary>
        /// This also fires for selections made by FillGrid, which is why frmProjectWizard_Load
        /// clears the flags after filling.
        /// </summary>
        private void cboIdentity_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.bChanged = true;
            this.bIDChanged = true;
        }

        /// <summary>
        /// Any normalization edit counts as a change; the cell values themselves are read in
        /// cmdOK_Click.
        /// </summary>
        private void grdNormalize_CellValueChanged(object sender, ColumnActionEventArgs e)
        {
            this.bChanged = true;
        }

        /// <summary>
        /// Opens the chosen source through pProject.UDB, reading one record since the wizard needs
        /// the columns only. ParentForm is set to this form just for the open call. On success the
        /// connection, status and table labels are updated and both change flags set; the grids are
        /// rebuilt later by UpdateFields once the names differ from the last build, so reopening
        /// the same database and table leaves them as they were.
        /// </summary>
        private void cmdOpenDatabase_Click(object sender, EventArgs e)
        {
            bool bOK = false;

            this.pProject.UDB.MaxRecords = 1; //We're reading just one record for exploration purposes
            this.pProject.UDB.ParentForm = this;
            // A type with no case leaves bOK false and changes nothing.
            switch ((VALSANO.UniversalDB.UniversalDB.DBFTypes)this.cboDataSource.SelectedValue)
            {
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.Access:
                    bOK = this.pProject.UDB.OpenAccess();
                    break;
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.SQLServer:
                    bOK = this.pProject.UDB.OpenSQLServer();
                    break;
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.Excel:
                    bOK = this.pProject.UDB.OpenExcel();
                    break;
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.CSV:
                    bOK = this.pProject.UDB.OpenCSV();
                    break;
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.Outlook:
                    bOK = this.pProject.UDB.OpenOutlook();
                    // Presets are added only after a successful open, for Outlook,
                    // WindowsContacts, Sharepoint and BulkMailer.
                    if (bOK) SetOutlookStandardFields();
                    break;
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.WindowsContacts:
                    bOK = this.pProject.UDB.OpenWindowsContacts();
                    if (bOK) SetWindowsContactStandardFields();
                    break;
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.Sharepoint:
                    bOK = this.pProject.UDB.OpenSharePoint();
                    if (bOK) SetSharepointFields();
                    break;
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.BulkMailer:
                    bOK = this.pProject.UDB.OpenBulkMailer3();
                    if (bOK) SetBulkMailerFields();
                    break;
                case VALSANO.UniversalDB.UniversalDB.DBFTypes.ODBC:
                    bOK = this.pProject.UDB.OpenDotNetDatalink();
                    break;

            }
            this.pProject.UDB.ParentForm = null;

            if (bOK)
            {
                this.txtConnectionString.Text = this.pProject.UDB.dbName;
                this.lblStatus.Text = Properties.Resources.PWConnected + " " + this.pProject.UDB.DBFTypeString;
                this.lblTable.Text = this.pProject.UDB.Tablename;
                this.bChanged = true;
                this.bConnectionChanged = true;
            }
        }

        #endregion

        /// <summary>
        /// Opens the general wizard help topic.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            modHelp.ShowHelp(modHelp.HelpKeys.CTX_Wizard);
        }

        /// <summary>
        /// Opens the help topic with tips on choosing fields.
        /// </summary>
        private void cmdTipsFields_Click(object sender, EventArgs e)
        {
            modHelp.ShowHelp(modHelp.HelpKeys.CTX_WizardTips);
        }

        /// <summary>
        /// Opens the help topic for the threshold options.
        /// </summary>
        private void cmdTipsThreshold_Click(object sender, EventArgs e)
        {
            modHelp.ShowHelp(modHelp.HelpKeys.CTX_WizardOptions);
        }

     }

}

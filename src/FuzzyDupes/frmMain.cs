/*
 * Runs the main window of a duplicate-finding tool. The window loads a project's table into a data
 * grid and runs the engine's duplicate search, fuzzy match or fuzzy merge on it. It shows the
 * engine result in a second grid and the delete, clean or match lists built from that result in a
 * third. Menu commands, explorer-bar items and grid events all call handler methods that share
 * Program.Project, the three grids and the ProgramState fields. Each handler ends in
 * EnableControls, which sets command, explorer-bar and tab visibility from those states. Before a
 * long operation, a handler points Project2Cancel at the working project so Esc can stop it, locks
 * the GUI through the progress callbacks, and disposes the engine in a finally block after reading
 * its Canceled flag.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using VALSANO.Common;
using VALSANO.GridMain;
using VALSANO.UniversalDB;
using KS.FuzzyDupesNet;
using VALSANO.VisualStyles;
using Janus.Windows.GridEX;
using System.Collections;
using System.Collections.Generic;

namespace FuzzyDupes
{
    /// <summary>
    /// The constructor passes this form to the visual-style menu handler. The public helpers in the
    /// GUIStyle region read and write style and setting values through Program's settings store, so
    /// the chosen style persists the same way as the window bounds.
    /// </summary>
    public class frmMain : VALSANO.VisualStyles.VistaWindow, VALSANO.VisualStyles.IVisualStyleMenuHandler
    {
        #region "Publics"

        /// <summary>
        /// AskSaveProjekt and mnuProjectSave_Click share this flag. The save handler returns
        /// nothing, so the flag is the only way it can report that its file dialog was cancelled.
        /// </summary>
        static bool SaveCancelFlag = false;

        #endregion

        #region "Privates"

        /// <summary>
        /// Created in the constructor and bound there to the command manager, the main menu and the
        /// GUI-style menu command.
        /// </summary>
        private VALSANO.VisualStyles.VisualStyleMenuHandler m_VisualStyleMenuHandler;
        /// <summary>
        /// Created in Load from the main menu. Entries are added after a successful open or save,
        /// and MainMenu_CommandClick opens the entry the user clicks.
        /// </summary>
        private clsMRU MRU;
        /// <summary>
        /// Starts false, so the first Activated event starts the startup timer. Later activations,
        /// for example after a dialog closes, do nothing.
        /// </summary>
        private bool bActivated = false;        
        /// <summary>
        /// Holds the control that last raised UpdateEditMenu. mnuEditCopy_Click copies from it, and
        /// null means Copy has nothing to act on.
        /// </summary>
        private ISupportsEdit LastEditControl = null;
        /// <summary>
        /// Holds the project that Esc cancels. Each long load sets it first, to Program.Project or
        /// to a temporary full-data clone, so the key reaches the object that is actually working.
        /// </summary>
        private clsProject Project2Cancel = null;        
        /// <summary>
        /// Set by frmMain_KeyDown and cleared at the start of the physical-delete loop in
        /// mnuDeleteChecked_Click. That loop is the only place that reads it.
        /// </summary>
        private bool bEscPressed;
        /// <summary>
        /// Holds the state of the last completed action. UpdateProgramStatus reads it to show or
        /// hide the two result tabs and set their captions. OpenDataGridAll(true) sets it to
        /// DatabaseOpen, which hides both result tabs but leaves ProgramState1 and ProgramState2
        /// unchanged.
        /// </summary>
        public ProgramStates ProgramState = ProgramStates.Uninitialized;
        /// <summary>
        /// Written with ProgramState when a table is freshly opened, and reset to Uninitialized
        /// when no table is loaded.
        /// </summary>
        public ProgramStates ProgramState0 = ProgramStates.Uninitialized;
        /// <summary>
        /// Holds the state of the duplicates tab. Dupe search, fuzzy match and fuzzy merge set it,
        /// and EnableControls uses it to enable the review and delete commands while tab 1 is
        /// selected.
        /// </summary>
        public ProgramStates ProgramState1 = ProgramStates.Uninitialized;
        /// <summary>
        /// Holds the state of the list tab. CleanDubletten, DeleteMemory, MatchAfterImport and the
        /// physical delete in mnuDeleteDupes_Click set it, and EnableControls reads it while tab 2
        /// is selected.
        /// </summary>
        public ProgramStates ProgramState2 = ProgramStates.Uninitialized;
        /// <summary>
        /// Holds the last duplicate-search threshold as a fraction. It stays 0 until the first
        /// search, so the match-factor bar then has the width of the factor itself: f = 0.8 fills
        /// 80 percent. Fuzzy match and fuzzy merge do not change it, so their bars use the last
        /// dupe search's threshold.
        /// </summary>
        private double LastDupeSearchThreshold;

        #endregion

        #region Init
        //--------------------------------------------------------------------------------------
        private bool InitProgramFolders()
        //--------------------------------------------------------------------------------------
        {
            // The result is written to Program.ApplicationRoot and not returned. The return value
            // only reports whether the folder could be prepared.
            string MyDir;
            MyDir = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // Falls back to the program folder when the personal folder is missing. A failed
            // MakeDir returns false and leaves ApplicationRoot unset.
            if (HelperFunctions.DirExists(MyDir))
            {
                // A FuzzyDupes subfolder is created inside the personal folder and used as the
                // root for projects and import mappings.
                MyDir = Strings.BackSlash(MyDir) + "FuzzyDupes";
                if (!Helpers.MakeDir(MyDir))
                    return false;
            }
            else
            {
                MyDir = Strings.ApplicationPath();
            }

            // BackSlash makes the root end with a separator, so callers can append "Projects" or
            // "LastImport.imp" directly without adding one.
            Program.ApplicationRoot = Strings.BackSlash(MyDir);

            return true;
        }

        //--------------------------------------------------------------------------------------
        public frmMain()
        //--------------------------------------------------------------------------------------
        {
            // InitializeComponent must come first, because the command manager, main menu,
            // GUI-style command and status bar used below are created there.
            InitializeComponent();
            SuspendLayout();

            this.m_VisualStyleMenuHandler = new VALSANO.VisualStyles.VisualStyleMenuHandler();
            this.m_VisualStyleMenuHandler.Initialize(this, this.uiCommandManager1, this.MainMenu, this.mnuGUIStyles);

            string hs;
            // A pointer size of 8 bytes means the process runs as 64-bit. For example, a 64-bit
            // process on an eight-core machine shows "64-Bit / 8 Cores" in the BitMode panel.
            if (IntPtr.Size == 8)
                hs = "64-Bit";
            else
                hs = "32-Bit";

            hs = hs + " / " + Environment.ProcessorCount.ToString() + " Cores";
            this.StatusBar1.Panels["BitMode"].Text = hs;

            ResumeLayout();
        }

        //--------------------------------------------------------------------------------------
        private void frmMain_Load(object sender, System.EventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Restores the window from saved settings, configures the three grids and their
            // toolbars, builds the language menu, hooks events, and finishes with EnableControls
            // so the menus match the fact that no project is open yet.
            Text = Program.DialogTitle;

            // MainMaximized is stored as 1 or 0 by FormClosing. When it is set, the saved bounds
            // are not applied at all, and the form opens maximized.
            if (Program.GetMySetting("MainMaximized", 0).SafeBool())
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                // SafeInt falls back to the given default, so a missing or unreadable setting
                // gives a 50,50 window of 800 by 600.
                Left = Program.GetMySetting("MainLeft", 50).SafeInt(50);
                Top = Program.GetMySetting("MainTop", 50).SafeInt(50);
                Width = Program.GetMySetting("MainWidth", 800).SafeInt(800);
                Height = Program.GetMySetting("MainHeight", 600).SafeInt(600);
            }
            // This row limit is the one MaxRecords() reports. A value above 0 makes the search and
            // delete handlers reload an unlimited clone instead of using the grid's data.
            grdDatabase.MaxRecords = Program.GetMySetting("MaxRecords", 1000).SafeInt(1000);
            // Keeps a restored window from becoming too small to use, for example when the stored
            // size is invalid.
            if (Width < 200)
                Width = 200;
            if (Height < 160)
                Height = 160;

            // Must run before ApplicationRoot is used for the Projects folder below. Its result is
            // ignored, so a failed folder creation is not reported here.
            InitProgramFolders();
            // The MRU list attaches to the main menu, where its entries arrive through
            // MainMenu_CommandClick under the key "MRU".
            MRU = new clsMRU(MainMenu);

            grdDatabase.DialogTitle = Program.DialogTitle;
            grdDatabase.TitleVisible = true;
            grdDatabase.Title = Properties.Resources.AllRecords;
            grdDatabase.Title2 = Properties.Resources.NoTableOpen;

            // The data grid hides its own edit, new and delete buttons, so records change only
            // through this form's review and delete commands.
            grdDatabase.ToolBar1.Commands["cmdEditRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDatabase.ToolBar1.Commands["cmdNewRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDatabase.ToolBar1.Commands["cmdEditGrid"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDatabase.ToolBar1.Commands["cmdDeleteRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDatabase.ToolBar1.Commands["Separator2"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDatabase.MaxRecordsVisible = false;

            GRDDupes.DialogTitle = Program.DialogTitle;
            GRDDupes.TitleVisible = true;
            GRDDupes.Title = Properties.Resources.DuplicateRecords;
            GRDDupes.Title2 = "";

            // The duplicates grid is filled from engine results rather than a query, so its
            // requery button is hidden along with the edit commands. Its filter button is switched
            // on below.
            GRDDupes.ToolBar1.Commands["cmdRequery"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            GRDDupes.ToolBar1.Commands["Separator5"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            GRDDupes.ToolBar1.Commands["cmdEditRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            GRDDupes.ToolBar1.Commands["cmdNewRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            GRDDupes.ToolBar1.Commands["cmdEditGrid"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            GRDDupes.ToolBar1.Commands["cmdDeleteRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            GRDDupes.ToolBar1.Commands["Separator2"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            GRDDupes.cmdFilter.Visible = Janus.Windows.UI.InheritableBoolean.True;
            GRDDupes.MaxRecordsVisible = false;

            grdDeleteList.DialogTitle = Program.DialogTitle;
            grdDeleteList.TitleVisible = true;
            grdDeleteList.Title = Properties.Resources.DeletionList;
            grdDeleteList.Title2 = "";

            // The list grid gets the same restricted toolbar as the duplicates grid, because its
            // content is also a computed result.
            grdDeleteList.ToolBar1.Commands["cmdRequery"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDeleteList.ToolBar1.Commands["Separator5"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDeleteList.ToolBar1.Commands["cmdEditRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDeleteList.ToolBar1.Commands["cmdNewRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDeleteList.ToolBar1.Commands["cmdEditGrid"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDeleteList.ToolBar1.Commands["cmdDeleteRecord"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDeleteList.ToolBar1.Commands["Separator2"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            grdDeleteList.MaxRecordsVisible = false;

            // The Projects folder is the starting directory of the open, save and save-as dialogs,
            // so it is created here if needed.
            if (!HelperFunctions.DirExists(Program.ApplicationRoot + "Projects"))
                Helpers.MakeDir(Program.ApplicationRoot + "Projects");

            SetTitle();
            grdDatabase.MaxRecordsVisible = true;

            // The language menu is filled at run time from Program.LanguageSelection. Each
            // command's Key is a language code, and ChangeLanguage saves that code.
            if (!DesignMode)
            {
                Janus.Windows.UI.CommandBars.UICommand wCommand;
                foreach (string s in Program.LanguageSelection.LanguageCodes)
                {
                    wCommand = new Janus.Windows.UI.CommandBars.UICommand(s, Program.LanguageSelection.LanguageNames[s]);
                    mnuLanguage.Commands.Add(wCommand);
                    wCommand.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(cmdLanguage_Click);
                    // Only the first two letters of each code are compared with the current UI
                    // culture, so a regional variant such as de-AT also checks the de entry.
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith(Strings.StrLeft(s, 2)))
                    {
                        wCommand.Checked = Program.JanusBool(true);
                    }
                }
            }
            // The Esc hint stays hidden until ShowProgress starts a cancellable operation.
            StatusBar1.Panels["ESC"].Visible = false;

            ShowStatus();
            StatusBar1.Panels["Progress"].Visible = false;

            // Hooks the current project's database status and progress events, and makes that
            // project the Esc target.
            SetProjectEventHandlers();
            // All three grids report their edit state to the same handler, so the Copy command
            // follows whichever grid raised the event last.
            grdDatabase.UpdateEditMenu += new UpdateEditMenuEventHandler(UpdateEditMenu);
            GRDDupes.UpdateEditMenu += new UpdateEditMenuEventHandler(UpdateEditMenu);
            grdDeleteList.UpdateEditMenu += new UpdateEditMenuEventHandler(UpdateEditMenu);
            // The match-factor column of the duplicates grid is custom drawn by
            // grdDupes_DrawGridArea.
            this.GRDDupes.GRD.DrawGridArea += new DrawGridAreaEventHandler(grdDupes_DrawGridArea);

            // With no project open yet, this disables the project-dependent commands and hides the
            // result tabs.
            EnableControls();
        }

        private void ChangeLanguage(string GUILanguage)
        {
            // The code is saved under GUILanguage. Program presumably reads this setting at
            // startup, which is why a restart is requested.
            Program.SaveMySetting("GUILanguage", GUILanguage);
            // The new language is only saved to settings and takes effect after a restart. Only
            // the check marks change now.
            Program.InfoMsgBox(FuzzyDupes.Properties.Resources.RestartApplication);
            // After the loop, only the command whose Key equals the chosen code is checked.
            foreach (Janus.Windows.UI.CommandBars.UICommand wCommand in mnuLanguage.Commands)
            {
                wCommand.Checked = Program.JanusBool(wCommand.Key == GUILanguage);
            }
        }

        void cmdLanguage_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The sender is one of the UICommands added in Load, and its Key is the language code.
            ChangeLanguage(((Janus.Windows.UI.CommandBars.UICommand)sender).Key);
        }

        /// <summary>
        /// Wird in Activited aufgerufen:
        /// Startmeldungen, evtl. Registrierung
        /// </summary>
        //--------------------------------------------------------------------------------------
        private void frmMain_Activated(System.Object sender, System.EventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // The startup work runs once, on the first activation. The timer delays it until the
            // window is shown.
            if (!bActivated)
            {
                bActivated = true;
                // The designer gives the timer a 250 ms interval, so the startup work runs shortly
                // after the window first appears.
                timer_startup.Enabled = true;
            }
        }

        //--------------------------------------------------------------------------------------
        private void timer_startup_Tick(object sender, EventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Disabling the timer first makes the tick a one-shot, even if the dialog shown below
            // stays open longer than the interval.
            timer_startup.Enabled = false;

            // The registration check runs before Program.bLicensed is read, so the decision below
            // uses the current license status.
            modLicense.CheckRegistration();
            // Hinweis zeigen oder nicht?
            if (!Program.bLicensed)
            {
                bool bShowStartupText = false;

                // Trialversion abgelaufen?
                if (modLicense.DaysLeft() < 20)
                    bShowStartupText = true;
                else
                    bShowStartupText = (Program.GetMySetting("ShowFairSoftwareMsg", 1).SafeInt(1) != 0);

                // With fewer than 20 days left, the text is shown regardless of the setting.
                // Otherwise ShowFairSoftwareMsg decides, and it defaults to 1 (shown). For
                // example, 25 days left and a setting of 0 shows nothing.
                if (bShowStartupText)
                {
                    frmStartupText f1 = new frmStartupText();
                    // Every dialog in this form is registered with VisualStyleManager1 before
                    // ShowDialog, so it takes on the current style.
                    VisualStyleManager1.AddControl(f1, true);
                    f1.ShowDialog(this);
                    f1.Dispose();
                    f1 = null;
                }
            }
        }
        #endregion

        #region Generic Form Stuff

        //--------------------------------------------------------------------------------------
        private int MaxRecords()
        //--------------------------------------------------------------------------------------
        {
            // Returns the data grid's row limit, which is also the value passed to ReopenProject
            // for normal loads. Long operations treat a value above 0 as a reason to reload all
            // rows into a clone.
            return grdDatabase.MaxRecords;
        }

        /// <summary>
        /// The handlers are removed before they are added, so repeated calls do not attach them
        /// twice. The wizard and the search handlers call this again because Program.Project or its
        /// UDB may be a different object by then.
        /// </summary>
        private void SetProjectEventHandlers()
        {
            Program.Project.UDB.ShowStatus -= new UniversalDB.ShowStatusEventHandler(UDB_ShowStatus);
            Program.Project.UDB.ProgressChange -= new UniversalDB.ProgressChangeEventHandler(UDB_ProgressChange);
            Program.Project.UDB.ShowStatus += new UniversalDB.ShowStatusEventHandler(UDB_ShowStatus);
            Program.Project.UDB.ProgressChange += new UniversalDB.ProgressChangeEventHandler(UDB_ProgressChange);
            // A plain rebind also resets the Esc target to the current project, undoing any clone
            // target a search left behind.
            this.Project2Cancel = Program.Project;
        }

        /// <summary>
        /// Forwards database status text to the status bar, with the wait cursor flag passed
        /// through unchanged.
        /// </summary>
        private void UDB_ShowStatus(string S, bool WaitCursor)
        {
            ShowStatus(S, WaitCursor);
        }

        /// <summary>
        /// Forwards database progress to ShowProgress, which locks the GUI until 100 arrives.
        /// </summary>
        private void UDB_ProgressChange(int PercentDone)
        {
            ShowProgress(PercentDone);
        }

        //--------------------------------------------------------------------------------------
        private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // AskSaveProjekt returns false when the user cancels or a needed save dialog is
            // cancelled, and then the close is stopped.
            if (!AskSaveProjekt())
            {
                e.Cancel = true;
                return;
            }

            // Bounds are saved only in the normal state, so a maximized or minimized size does not
            // overwrite the restore size.
            if (WindowState != FormWindowState.Minimized && WindowState != FormWindowState.Maximized)
            {
                // A maximized window keeps the normal-state bounds saved by an earlier close, and
                // the next Load restores from those.
                Program.SaveMySetting("MainLeft", Left);
                Program.SaveMySetting("MainTop", Top);
                Program.SaveMySetting("MainWidth", Width);
                Program.SaveMySetting("MainHeight", Height);
            }
            if (WindowState == FormWindowState.Maximized)
            {
                Program.SaveMySetting("MainMaximized", 1);
            }
            else
            {
                Program.SaveMySetting("MainMaximized", 0);
            }

            // The current row limit is saved, so the next Load starts with the same limit.
            Program.SaveMySetting("MaxRecords", grdDatabase.MaxRecords);
            Hide();
        }


        //--------------------------------------------------------------------------------------
        private bool AskSaveProjekt()
        //--------------------------------------------------------------------------------------
        {
            // Userabfrage ob das aktuelle Projekt gespeichert werden soll   
            return AskSaveProjekt(false);
        }

        //--------------------------------------------------------------------------------------
        private bool AskSaveProjekt(bool bNewMode)
        //--------------------------------------------------------------------------------------
        {
            // Returns true when the caller may go on: the project was clean, saved, or the user
            // chose not to save.
            if (!Program.Project.Dirty)
                return true;

            // A project without a path can only be saved through the Save dialog, so it is handled
            // like a new one.
            bNewMode = (bNewMode || Program.Project.ProjPath == "");

            // The question differs only in wording. A new or unnamed project is saved through the
            // dialog in mnuProjectSave_Click, a named one directly with SaveProject.
            DialogResult answer;
            if (bNewMode)
                answer = Program.QuestionMsgBox(FuzzyDupes.Properties.Resources.QProjectSaveNew);
            else
                answer = Program.QuestionMsgBox(FuzzyDupes.Properties.Resources.QProjectSaveCurrent);

            // mnuProjectSave_Click sets SaveCancelFlag when the user cancels the file dialog.
            // Resetting it first keeps a cancel from an earlier call from leaking into this one.
            SaveCancelFlag = false;

            switch (answer)
            {
                case DialogResult.Yes:
                    if (bNewMode)
                    {
                        mnuProjectSave_Click(null, null);
                        // The result is false when the file dialog was cancelled, so the caller
                        // (for example, form closing) stops.
                        return !SaveCancelFlag;
                    }
                    else
                        return Program.Project.SaveProject();
                // Cancel stops the caller, for example a close or opening another project.
                case DialogResult.Cancel:
                    return false;
                case DialogResult.No:
                    // No discards the changes and lets the caller continue.
                    return true;
            }
            // Any other answer is treated as cancel.
            return false;
        }

        //--------------------------------------------------------------------------------------
        private void ProjektWizzard(bool NewMode)
        //--------------------------------------------------------------------------------------
        {
            // Runs the project wizard in new or edit mode, then reloads the table, clears results
            // and offers to save when the wizard changed the project.
            bool wOK = false;

            // Only new mode asks to save the old project first. Edit mode keeps working on the
            // open project.
            if (NewMode && !AskSaveProjekt())    // Altes Projekt speichern?
                return;

            var wizzard = new frmProjectWizard();
            this.VisualStyleManager1.AddControl(wizzard, true);
            wizzard.NewMode = NewMode;
            wizzard.ShowDialog(this);
            // The dialog's results are copied into locals before Dispose releases the form.
            wOK = wizzard.bOK;
            bool connectionChanged = wizzard.bConnectionChanged;
            bool idchanged = wizzard.bIDChanged;
            wizzard.Dispose();
            wizzard = null;

            // Repaints the main window after the modal dialog closes, before the reload starts.
            Update();
            // Die Verbindung zwischen UDB und Projekt hat sich vielleicht geändert
            SetProjectEventHandlers();

            // Changes from the wizard only take effect after the table is reloaded. When the
            // project is unchanged, the current data is kept.
            if (wOK && Program.Project.UDB.DS != null)
            {
                // Dirty here means the wizard changed settings. The table is reloaded with the
                // current row limit, and the grid is rebuilt with its result states reset.
                if (Program.Project.Dirty)
                {
                    // Makes Esc cancel the reload that follows.
                    this.Project2Cancel = Program.Project;
                    Program.Project.ReopenProject(MaxRecords());
                    OpenDataGridAll(true);
                    Program.Project.SetProjektOpen();
                }
            }

            // Results computed with the old settings no longer match, so both result grids are
            // cleared after the save question.
            if (wOK && Program.Project.Dirty)
            {
                // The return value is ignored: the wizard result stays applied even if the user
                // declines saving.
                AskSaveProjekt(NewMode);
                ResetResults();
            }
            // Updates the title in all cases, because new mode may have produced an unnamed
            // project.
            SetTitle();
        }

        // Permanent DataGrid anzeigen
        //--------------------------------------------------------------------------------------
        private bool OpenDataGridAll(bool ResetSearchResults)
        //--------------------------------------------------------------------------------------
        {
            // With no table loaded, the grid and all program states go back to uninitialized, so
            // no result tab or result command stays enabled.
            if (Program.Project.UDB.DS == null || Program.Project.UDB.DS.Tables.Count < 1)
            {
                grdDatabase.Title2 = FuzzyDupes.Properties.Resources.NoTableOpen;
                StatusBar1.Panels["DB"].Text = " " + FuzzyDupes.Properties.Resources.NoDataSource;
                grdDatabase.Title3 = "";
                grdDatabase.ClearGrid();
                grdDatabase.Enabled = false;
                ProgramState = ProgramStates.Uninitialized;
                ProgramState0 = ProgramStates.Uninitialized;
                ProgramState1 = ProgramStates.Uninitialized;
                ProgramState2 = ProgramStates.Uninitialized;
                EnableControls();
                return false;
            }
            // Shows the loaded table, the database type in the status bar, and the database and
            // table names as grid titles.
            grdDatabase.Enabled = true;
            StatusBar1.Panels["DB"].Text = " " + Program.Project.UDB.DBFTypeString;
            ShowStatus(FuzzyDupes.Properties.Resources.StatusShowData, true);
            // The grid is bound to the project's own DataSet, so requeries replace the data the
            // grid shows.
            grdDatabase.SetDataset(Program.Project.UDB.DS);
            grdDatabase.SetSelectable();
            grdDatabase.ToolBar1.Commands["cmdRequery"].Enabled = Program.JanusBool(true);
            // Switching to the data tab keeps the visible tab consistent with the data that was
            // just loaded.
            tabMain.SelectedIndex = 0;
            grdDatabase.Title = FuzzyDupes.Properties.Resources.AllRecords;
            grdDatabase.Title2 = Program.Project.UDB.dbName;
            grdDatabase.Title3 = Program.Project.UDB.Tablename;

            try
            {
                // The key icon is only decoration. If the grid layout rejects it, that must not
                // stop the table from opening.
                if (Program.Project.ID != "" && grdDatabase.GRD.RootTable != null && grdDatabase.GRD.RootTable.Columns.Contains(Program.Project.ID))
                {
                    var wCol = grdDatabase.GRD.RootTable.Columns[Program.Project.ID];
                    wCol.HeaderImage = imlDupeGrid.Images["icoKey"];
                }
            }
            catch (Exception) { }

            ShowStatus();
            // Marks the project open, which EnableControls reads through IsProjectOpen.
            Program.Project.SetProjektOpen();
            // A requery keeps the current result states. Only a fresh open resets them to
            // DatabaseOpen.
            if (ResetSearchResults)
            {
                ProgramState = ProgramStates.DatabaseOpen;
                ProgramState0 = ProgramStates.DatabaseOpen;
            }
            EnableControls();
            return true;
        }

        #endregion

        #region "Projekt-Menü"

        //--------------------------------------------------------------------------------------
        private void mnuProjectEdit_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            ProjektWizzard(false);
        }

        //--------------------------------------------------------------------------------------
        private void mnuProjectNew_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            ProjektWizzard(true);
        }


        //--------------------------------------------------------------------------------------
        private void mnuProjectClose_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Closes the project, clears the title and both result grids, and rebuilds the data
            // grid. With no table left, OpenDataGridAll resets all states.
            Program.Project.CloseProject();
            SetTitle();
            ResetResults();
            OpenDataGridAll(true);
            EnableControls();
        }

        //--------------------------------------------------------------------------------------
        private bool OpenProject(string ProjectPath)
        //--------------------------------------------------------------------------------------
        {
            // Loads a project file, reloads its table with the current row limit, and shows it. It
            // returns false when the file is missing or loading fails.
            if (!HelperFunctions.FileExists(ProjectPath))
            {
                Program.ErrMsgBox(FuzzyDupes.Properties.Resources.ProjectPathNotFound);
                return false;
            }
            // Reset comes before the new path is set, so nothing from the previous project carries
            // over into the load.
            Program.Project.Reset();
            // The path must be set before OpenProject, which reads the file at ProjPath.
            Program.Project.ProjPath = ProjectPath;
            // The new project becomes the Esc target, so the load below can be cancelled.
            Project2Cancel = Program.Project;
            if (!Program.Project.OpenProject())
                return false;
            // A false from ReopenProject leaves the title and results unchanged and returns false.
            if (Program.Project.ReopenProject(MaxRecords()))
            {
                // The file is added to the recent list only when the table actually opened.
                if (OpenDataGridAll(true))
                    MRU.AddMRUItem(Program.Project.ProjPath);
                SetTitle();
                ResetResults();
                // Projects with a major version below 5 are sent through the wizard so that
                // missing settings are filled in.
                if (Program.Project.VersionMajor < 5)
                {
                    Program.InfoMsgBox(FuzzyDupes.Properties.Resources.UpgradeProjectMsg);
                    ProjektWizzard(false);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        //--------------------------------------------------------------------------------------
        private void mnuProjectOpen_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            string wPath;

            if (!AskSaveProjekt())   // Altes Projekt speichern?
                return;

            // The dialog is disposed on both the cancel path and the success path.
            var openFileDialog_Recent = new OpenFileDialog();
            openFileDialog_Recent.InitialDirectory = Program.ApplicationRoot + "Projects";
            openFileDialog_Recent.Title = FuzzyDupes.Properties.Resources.OpenProject;
            openFileDialog_Recent.Filter = FuzzyDupes.Properties.Resources.FuzzyDupesProject + " (*." + Program.PRJExtension + ")|*." + Program.PRJExtension;
            openFileDialog_Recent.CheckFileExists = true;
            openFileDialog_Recent.Multiselect = false;
            openFileDialog_Recent.DereferenceLinks = true;
            openFileDialog_Recent.FilterIndex = 1;
            openFileDialog_Recent.FileName = "";
            if (openFileDialog_Recent.ShowDialog(this) != DialogResult.OK)
            {
                openFileDialog_Recent.Dispose();
                return;
            }
            wPath = openFileDialog_Recent.FileName;
            openFileDialog_Recent.Dispose();
            // Repaints the main window after the file dialog closes, before the load starts.
            Update();
            OpenProject(wPath);
        }

        //--------------------------------------------------------------------------------------
        private void mnuProjectSaveAs_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Save As always asks for a new file name and saves, even when the project is clean,
            // unlike mnuProjectSave_Click.
            string wFilename;
            var saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Title = FuzzyDupes.Properties.Resources.SaveProjectAs;
            saveFileDialog1.InitialDirectory = Program.ApplicationRoot + "Projects";
            saveFileDialog1.Filter = FuzzyDupes.Properties.Resources.FuzzyDupesProject + " (*." + Program.PRJExtension + ")|*." + Program.PRJExtension;
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.DefaultExt = Program.PRJExtension;
            saveFileDialog1.FileName = "";
            if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
            {
                saveFileDialog1.Dispose();
                return;
            }
            wFilename = saveFileDialog1.FileName;
            saveFileDialog1.Dispose();
            Update();
            // The new path is set before SaveProject, so the project is written to the chosen file
            // and the title and MRU use that name.
            Program.Project.ProjPath = wFilename;
            Program.Project.SaveProject();
            MRU.AddMRUItem(Program.Project.ProjPath);
            SetTitle(); // Titel aktualisieren
            EnableControls();
        }

        //--------------------------------------------------------------------------------------
        private void mnuProjectSave_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Writes a dirty project, asking for a file name only when it has none. After the
            // save, the MRU list, title and commands are updated.
            string wFilename;

            // A clean project is not written again.
            if (!Program.Project.Dirty)
                return;

            // Only an unnamed project asks for a file name. Cancelling that dialog sets
            // SaveCancelFlag for AskSaveProjekt.
            if (Program.Project.ProjPath == "")     // Unbenanntes Projekt
            {
                // The flag is cleared before the dialog opens, so only a cancel in this call sets
                // it.
                SaveCancelFlag = false;
                var saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Title = FuzzyDupes.Properties.Resources.SaveProject;
                saveFileDialog1.InitialDirectory = Program.ApplicationRoot + "Projects";
                saveFileDialog1.Filter = FuzzyDupes.Properties.Resources.FuzzyDupesProject + " (*." + Program.PRJExtension + ")|*." + Program.PRJExtension;
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.DefaultExt = Program.PRJExtension;
                saveFileDialog1.FileName = "";

                if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
                {
                    SaveCancelFlag = true;
                    saveFileDialog1.Dispose();
                    return;
                }
                wFilename = saveFileDialog1.FileName;
                saveFileDialog1.Dispose();
                Update();
                // The chosen name becomes the project path, so SaveProject writes there and later
                // saves go to the same file without asking.
                Program.Project.ProjPath = wFilename;
            }

            Program.Project.SaveProject();
            MRU.AddMRUItem(Program.Project.ProjPath);
            SetTitle(); // Titel aktualisieren
            EnableControls();
        }
        #endregion

        #region Wichtige Event-Handler und Methoden, die von vielen Menü-Events aufgerufen werden

        //--------------------------------------------------------------------------------------
        private KSGridMain CurrentGrid()
        //--------------------------------------------------------------------------------------
        {
            // Used by the print, column, select and export commands so they act on whichever grid
            // is visible.
            KSGridMain retval = null;
            // Tab order is fixed: 0 is the data grid, 1 is duplicates, 2 is the deletion list. Any
            // other index returns null, and callers check for that.
            switch (tabMain.SelectedIndex)
            {
                case 0:
                    retval = grdDatabase;
                    break;
                case 1:
                    retval = GRDDupes;
                    break;
                case 2:
                    retval = grdDeleteList;
                    break;
            }
            return retval;
        }

        //--------------------------------------------------------------------------------------
        private void ResetResults()
        //--------------------------------------------------------------------------------------
        {
            // Suchergebnis löschen
            GRDDupes.ClearGrid();

            // Löschliste löschen
            grdDeleteList.ClearGrid();
        }

        #endregion

        #region "Main Menu Lits Click Event Handler"

        //--------------------------------------------------------------------------------------
        private void MainMenu_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Recent-project entries arrive under the key "MRU", with the file path in TagString.
            // Other commands are handled by their own Click handlers.
            switch (e.Command.Key)
            {
                case "MRU":
                    // OpenProject is called directly, without asking whether to save a dirty
                    // current project.
                    OpenProject(e.Command.TagString);
                    break;
            }
        }
        #endregion

        private void SetTitle()
        {
            // Shows only the program title with no open project, "Unnamed project" text for an
            // open project without a path, and otherwise the file name part of ProjPath.
            if (!Program.Project.IsProjectOpen)
                this.Text = Program.DialogTitle;
            else if (Program.Project.ProjPath == "")
                this.Text = Program.DialogTitle + " - " + FuzzyDupes.Properties.Resources.UnnamedProject;
            else
                this.Text = Program.DialogTitle + " - " + Strings.GetFilename(Program.Project.ProjPath);
        }

        #region "Datei Menü"

        //--------------------------------------------------------------------------------------
        private void mnuExit_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Close raises FormClosing, so exiting through the menu also asks about unsaved
            // changes and saves the window bounds.
            this.Close();
        }
        #endregion

        #region "View-Menü"

        //--------------------------------------------------------------------------------------
        private void mnuPrint_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // CurrentGrid returns null for an unknown tab index, and the command then does
            // nothing. The select, column and export handlers below follow the same pattern.
            var G = CurrentGrid();
            if (G != null)
                G.Print();
        }

        //--------------------------------------------------------------------------------------
        private void mnuSelectColumns_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            var G = CurrentGrid();
            if (G != null)
                G.ShowFieldListDialog();
        }

        //--------------------------------------------------------------------------------------
        private void mnuSelectAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            var G = CurrentGrid();
            if (G != null)
                G.SelectAll();
        }

        //--------------------------------------------------------------------------------------
        private void mnuSelectInvert_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            var G = CurrentGrid();
            if (G != null)
                G.InvertSelection();
        }

        //--------------------------------------------------------------------------------------
        private void mnuExport_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            var G = CurrentGrid();
            if (G != null)
                G.CSVExport();
        }
        #endregion

        #region "Extras-Menü"

        //--------------------------------------------------------------------------------------
        private void mnuOptions_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            Program.ErrMsgBox("Not Implemented");
        }

        #endregion

        #region "Help-Menü"

        //--------------------------------------------------------------------------------------
        private void mnuOnlineHelp_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            Program.OpenURL(FuzzyDupes.Properties.Resources.C_HelpURL);
        }

        //--------------------------------------------------------------------------------------
        private void mnuWebsite_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            Program.OpenURL(FuzzyDupes.Properties.Resources.HomepageURL);
        }

        //--------------------------------------------------------------------------------------
        private void mnuAbout_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            var f1 = new frmAbout();
            VisualStyleManager1.AddControl(f1, true);
            f1.ShowDialog(this);
            f1.Dispose();
            f1 = null;
        }

        #endregion

        #region Allgemeine Hilfsfunktionen (apps-spezifisch)

        /// <summary>
        /// Starts true, matching the enabled state of the controls after load, so the first
        /// EnableGUI(true) is skipped.
        /// </summary>
        private bool LastEnableGUI = true;
        /// <summary>
        ///  Enables/Disables all GUI-Controls except Module-Menu and StatusBar-Cancel-Panel
        /// </summary>
        /// <param name="bEnable"></param>
        //--------------------------------------------------------------------------------------
        public void EnableGUI(bool bEnable)
        //--------------------------------------------------------------------------------------
        {
            // Repeat calls are ignored, so the many progress callbacks do not toggle every control
            // on each tick.
            if (LastEnableGUI == bEnable)
                return;

            LastEnableGUI = bEnable;
            // Only the form's top-level controls are switched. Nested grids and panels follow
            // their parent's enabled state.
            foreach (Control ctl in Controls)
                ctl.Enabled = bEnable;

            // The status bar stays enabled so that progress and the Esc hint remain visible while
            // the rest is locked.
            StatusBar1.Enabled = true;
            // Focus goes back to the form, so key presses such as Esc are still received while the
            // child controls are disabled.
            this.Focus();
        }

        /// <summary>
        /// Starts at -1, so the first reported value, including 0, always updates the bar.
        /// </summary>
        private int LastProgressValue = -1;

        //--------------------------------------------------------------------------------------
        private void ShowProgress(int PercentDone)
        //--------------------------------------------------------------------------------------
        {
            // The one-argument form is used by the database and project progress events, which can
            // be cancelled, so the Esc hint is shown.
            ShowProgress(PercentDone, true);
        }

        //--------------------------------------------------------------------------------------
        private void ShowProgress(int PercentDone, bool CanEscape)
        //--------------------------------------------------------------------------------------
        {
            // Messages are pumped on every call, including repeated values. This keeps the window
            // responsive and lets Esc reach frmMain_KeyDown during long operations.
            Helpers.DoEvents();
            // An unchanged value returns after DoEvents without touching the bar. For example, the
            // sequence 0, 0, 5, 100 redraws at 0, 5 and 100.
            if (PercentDone == LastProgressValue)
                return;

            // After a 100, a second 100 is ignored until some other value arrives. A new operation
            // that starts at 0 is therefore always shown.
            LastProgressValue = PercentDone;
            var wPanel = StatusBar1.Panels["Progress"];
            // 100 is the end signal: it hides the bar, unlocks the GUI, and hides the Esc hint.
            // Every other value locks the GUI.
            if (PercentDone == 100)
            {
                wPanel.Visible = false;
                EnableGUI(true);
                StatusBar1.Panels["ESC"].Visible = false;
                return;
            }
            else
            {
                // Progressbar ist sichtbar
                EnableGUI(false);
                // Each value below 100 locks the GUI. EnableGUI skips repeat calls, so the
                // controls are switched only on the first tick.
                wPanel.Visible = true;
                wPanel.ProgressBarValue = PercentDone;
                if (CanEscape)
                    StatusBar1.Panels["ESC"].Visible = true;
                return;
            }
        }

        //--------------------------------------------------------------------------------------
        public void ShowStatus()
        //--------------------------------------------------------------------------------------
        {
            // Resets the status bar to the Ready text and the default cursor.
            ShowStatus("", true);
        }

        //--------------------------------------------------------------------------------------
        public void ShowStatus(string Status, bool bWaitCursor)
        //--------------------------------------------------------------------------------------
        {
            // An empty status means idle: it shows the Ready text and restores the default cursor
            // whatever bWaitCursor says.
            if (Status == "")
            {
                Status = FuzzyDupes.Properties.Resources.Ready;
                StatusBar1.Panels[0].ImageIndex = -1;
                Program.CursorDefault();
            }
            else
            {
                if (bWaitCursor)
                {
                    Program.CursorWait();
                    // Image 18 of imlMenus, which the status bar uses as its image list, is the
                    // wait icon shown next to busy text.
                    StatusBar1.Panels[0].ImageIndex = 18;
                }
                else
                {
                    Program.CursorDefault();
                    StatusBar1.Panels[0].ImageIndex = -1;
                }
            }
            // The text always lands in the first panel by index, the one keyed "Status" in the
            // designer.
            StatusBar1.Panels[0].Text = " " + Status;
            // The status bar is repainted at once, because callers often start blocking work right
            // after setting the status.
            StatusBar1.Update();
        }

        #endregion

        private void grdDatabase_MaxRecordsChanged()
        {
            // A new row limit from the grid's toolbar reloads the table with that limit and keeps
            // the result states.
            RequeryDatabase();
        }

        private void frmMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The designer sets KeyPreview, so the form sees Esc even while a grid has focus.
            if (e.KeyCode == Keys.Escape)
            {
                // Read by the physical-delete loop in mnuDeleteChecked_Click, which clears it
                // before it starts.
                bEscPressed = true;
                try
                {
                    // Esc cancels whichever project was last set as cancel target, which may be a
                    // full-data clone. Failures while cancelling are ignored.
                    if (Project2Cancel != null)
                        this.Project2Cancel.Cancel();
                }
                catch
                {
                }
            }
        }

        private void mnuNormalDesigner_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The editor is modal and disposed after it closes. Nothing in this form reads back
            // from it.
            var wDialog = new frmNormalizeListEditor();
            this.VisualStyleManager1.AddControl(wDialog, true);
            wDialog.ShowDialog(this);
            wDialog.Dispose();
            wDialog = null;
        }

        #region "Enable/Menu Handling"

        //--------------------------------------------------------------------------------------
        public void EnableControls()
        //--------------------------------------------------------------------------------------
        {
            // HasData follows IsProjectOpen, not whether a table loaded, so project commands stay
            // on for an open project whose table failed to load.
            bool HasData = Program.Project.IsProjectOpen;
            // Each tab's commands depend on that tab's own state (ProgramState1 for duplicates,
            // ProgramState2 for the list). All result commands start disabled and are switched on
            // below.
            bool dsIsDupeReady = (GRDDupes.DS != null);
            bool HasDeleteList = (grdDeleteList.DS != null);
            bool HasDeleteFlag = false;
            bool CanDelete = Program.Project.CanDelete;
            bool HasID = (Program.Project.ID != "");

            if (HasData)
            {
                if (dsIsDupeReady && this.tabMain.SelectedIndex == 1)
                {
                    // Only a duplicate search adds the delete-flag column, so its presence marks a
                    // dupe-search result.
                    if (GRDDupes.DS.Tables.Count > 0)
                        HasDeleteFlag = GRDDupes.DS.Tables[0].Columns.Contains("FuzzyDupesDeleteFlag");
                }
            }

            // The project-level and view commands depend only on whether a project is open, not on
            // the selected tab.
            mnuDupeSearch.Enabled = Program.JanusBool(HasData);
            mnuExport.Enabled = Program.JanusBool(HasData);
            mnuFuzzyMatch.Enabled = Program.JanusBool(HasData);
            mnuFuzzyMerge.Enabled = Program.JanusBool(HasData);
            mnuPrint.Enabled = Program.JanusBool(HasData);
            mnuProjectClose.Enabled = Program.JanusBool(HasData);
            mnuProjectEdit.Enabled = Program.JanusBool(HasData);
            mnuProjectSave.Enabled = Program.JanusBool(HasData);
            mnuProjectSaveAs.Enabled = Program.JanusBool(HasData);
            // Requery is enabled only on the data tab, in the switch below.
            mnuRequeryDatabase.Enabled = Program.JanusBool(false);
            mnuSelectAll.Enabled = Program.JanusBool(HasData);
            mnuSelectColumns.Enabled = Program.JanusBool(HasData);
            mnuSelectInvert.Enabled = Program.JanusBool(HasData);
            mnuUnassign.Enabled = Program.JanusBool(false);
            mnuDeleteRecord.Enabled = Program.JanusBool(false);
            mnuCleanResult.Enabled = Program.JanusBool(false);
            mnuDeleteDupes.Enabled = Program.JanusBool(false);
            mnuDeleteList.Enabled = Program.JanusBool(false);
            mnuDeleteChecked.Enabled = Program.JanusBool(false);
            mnuCheckAll.Enabled = Program.JanusBool(false);
            mnuUncheckAll.Enabled = Program.JanusBool(false);
            mnuNegativeMatch.Enabled = Program.JanusBool(false);
            mnuPositiveMatch.Enabled = Program.JanusBool(false);

            switch (tabMain.SelectedIndex)
            {
                case 0: // Daten
                    mnuRequeryDatabase.Enabled = Program.JanusBool(HasData);
                    break;
                case 1: // Doubletten
                    switch (ProgramState1)
                    {
                        case ProgramStates.DupeSearchDupes:
                            mnuUnassign.Enabled = Program.JanusBool(true);
                            // Deleting a single record needs delete rights and a key column,
                            // because mnuDeleteRecord_Click removes rows from the database by
                            // their ID value.
                            mnuDeleteRecord.Enabled = Program.JanusBool(CanDelete && HasID);
                            mnuCheckAll.Enabled = Program.JanusBool(true);
                            mnuUncheckAll.Enabled = Program.JanusBool(true);
                            mnuDeleteList.Enabled = Program.JanusBool(true);
                            mnuDeleteChecked.Enabled = Program.JanusBool(true);
                            break;
                        case ProgramStates.DupeSearchAll:
                            mnuUnassign.Enabled = Program.JanusBool(true);
                            mnuDeleteRecord.Enabled = Program.JanusBool(CanDelete && HasID);
                            mnuCheckAll.Enabled = Program.JanusBool(true);
                            mnuUncheckAll.Enabled = Program.JanusBool(true);
                            mnuDeleteList.Enabled = Program.JanusBool(true);
                            mnuDeleteChecked.Enabled = Program.JanusBool(true);
                            // Clean list is offered only for DupeSearchAll results. The
                            // DupeSearchDupes case above enables the same commands except this
                            // one.
                            mnuCleanResult.Enabled = Program.JanusBool(true);
                            break;
                        case ProgramStates.MatchAll:
                        case ProgramStates.MatchPositive:
                        case ProgramStates.MatchNegative:
                            mnuDeleteRecord.Enabled = Program.JanusBool(CanDelete && HasID);
                            break;
                        case ProgramStates.MergeAll:
                            mnuDeleteRecord.Enabled = Program.JanusBool(CanDelete && HasID);
                            break;
                        case ProgramStates.MergeClean:
                            mnuDeleteRecord.Enabled = Program.JanusBool(CanDelete && HasID);
                            break;
                        case ProgramStates.MergeDupes:
                            mnuUnassign.Enabled = Program.JanusBool(true);
                            mnuDeleteRecord.Enabled = Program.JanusBool(CanDelete && HasID);
                            // Only merge results limited to duplicates enable the exact positive
                            // and negative match, which MatchAfterImport runs on the merge result.
                            mnuNegativeMatch.Enabled = Program.JanusBool(true);
                            mnuPositiveMatch.Enabled = Program.JanusBool(true);
                            break;
                        case ProgramStates.MergeImport:
                            mnuDeleteRecord.Enabled = Program.JanusBool(CanDelete && HasID);
                            break;
                    }
                    break;
                case 2: // Löschliste
                    switch (ProgramState2)
                    {
                        case ProgramStates.DeleteList:
                            // Deleting from a list is offered only for a delete list. The clean
                            // list, the after-delete states and the match states leave the list
                            // tab read-only.
                            mnuDeleteDupes.Enabled = Program.JanusBool(true);
                            break;
                        case ProgramStates.AfterDeleteMemory:
                            break;
                        case ProgramStates.AfterDeletePhysical:
                            break;
                        case ProgramStates.CleanList:
                            break;
                        case ProgramStates.MatchNegativeAfterMerge:
                            break;
                        case ProgramStates.MatchPositiveAfterMerge:
                            break;
                    }
                    break;
            }
            // Explorer-bar items mirror the enabled state of their menu commands. A group is
            // hidden when none of its items is visible.
            explorerBar1.Groups["grpProject"].Items["ProjectEdit"].Visible = mnuProjectEdit.Enabled == Janus.Windows.UI.InheritableBoolean.True;

            // The search group shows dupe search, fuzzy merge and fuzzy match together whenever a
            // project is open.
            explorerBar1.Groups["grpDupeSearch"].Visible = (HasData);

            explorerBar1.Groups["grpReview"].Items["DeleteRecord"].Visible = (mnuDeleteRecord.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpReview"].Items["Unassign"].Visible = (mnuUnassign.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpReview"].Visible = (explorerBar1.Groups["grpReview"].Items["DeleteRecord"].Visible ||
                                                        explorerBar1.Groups["grpReview"].Items["Unassign"].Visible);

            explorerBar1.Groups["grpDelete"].Items["DeleteChecked"].Visible = (mnuDeleteChecked.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpDelete"].Items["MakeDeleteList"].Visible = (mnuDeleteList.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpDelete"].Items["DeleteFromList"].Visible = (mnuDeleteDupes.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpDelete"].Items["CleanList"].Visible = (mnuCleanResult.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpDelete"].Items["NegativeMatch"].Visible = (mnuNegativeMatch.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpDelete"].Items["PositiveMatch"].Visible = (mnuPositiveMatch.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpDelete"].Visible = (explorerBar1.Groups["grpDelete"].Items["DeleteChecked"].Visible ||
                                                                explorerBar1.Groups["grpDelete"].Items["MakeDeleteList"].Visible ||
                                                                explorerBar1.Groups["grpDelete"].Items["DeleteFromList"].Visible ||
                                                                explorerBar1.Groups["grpDelete"].Items["CleanList"].Visible ||
                                                                explorerBar1.Groups["grpDelete"].Items["NegativeMatch"].Visible ||
                                                                explorerBar1.Groups["grpDelete"].Items["PositiveMatch"].Visible);



            explorerBar1.Groups["grpExport"].Items["Export"].Visible = (mnuExport.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpExport"].Items["Requery"].Visible = (mnuRequeryDatabase.Enabled == Janus.Windows.UI.InheritableBoolean.True);
            explorerBar1.Groups["grpExport"].Visible = (explorerBar1.Groups["grpExport"].Items["Export"].Visible ||
                                                        explorerBar1.Groups["grpExport"].Items["Requery"].Visible);

            // Runs last, so tab visibility reflects the states that the calling handler has just
            // set.
            UpdateProgramStatus();
        }

        /// <summary>
        /// Depending on ProgramState Update Program Status and Visual GUI Interface
        /// </summary>
        //--------------------------------------------------------------------------------------
        public void UpdateProgramStatus()
        //--------------------------------------------------------------------------------------
        {
            // Update of GUI-Status if necessary
            switch (ProgramState)
            {
                // Tab 0 is never hidden here. Tabs 1 and 2 and their captions follow ProgramState
                // alone, so a handler must set ProgramState together with its per-tab state.
                case ProgramStates.Uninitialized:
                    tabMain.TabPages[1].TabVisible = false;
                    tabMain.TabPages[2].TabVisible = false;
                    break;
                case ProgramStates.DatabaseOpen:
                    tabMain.TabPages[1].TabVisible = false;
                    tabMain.TabPages[2].TabVisible = false;
                    break;
                case ProgramStates.DupeSearchAll:
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = false;
                    // The caption of tab 1 names the result kind. For example, it reads
                    // DuplicateRecords after a dupe search and MatchResult after a fuzzy match.
                    tabMain.TabPages[1].Text = FuzzyDupes.Properties.Resources.DuplicateRecords;
                    break;
                case ProgramStates.DupeSearchDupes:
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = false;
                    tabMain.TabPages[1].Text = FuzzyDupes.Properties.Resources.DuplicateRecords;
                    break;
                case ProgramStates.DeleteList:
                    // The list states keep tab 1 visible, so the user can go back to the results
                    // the list came from.
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = true;
                    tabMain.TabPages[2].Text = FuzzyDupes.Properties.Resources.DeletionList;
                    break;
                case ProgramStates.CleanList:
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = true;
                    tabMain.TabPages[2].Text = FuzzyDupes.Properties.Resources.CleanData;
                    break;
                case ProgramStates.MatchAll:
                case ProgramStates.MatchPositive:
                case ProgramStates.MatchNegative:
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = false;
                    tabMain.TabPages[1].Text = FuzzyDupes.Properties.Resources.MatchResult;
                    break;
                case ProgramStates.MergeAll:
                case ProgramStates.MergeClean:
                case ProgramStates.MergeDupes:
                case ProgramStates.MergeImport:
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = false;
                    tabMain.TabPages[1].Text = FuzzyDupes.Properties.Resources.MergeResult;
                    break;
                case ProgramStates.AfterDeleteMemory:
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = true;
                    tabMain.TabPages[2].Text = FuzzyDupes.Properties.Resources.CleanData;
                    break;
                case ProgramStates.AfterDeletePhysical:
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = true;
                    tabMain.TabPages[2].Text = FuzzyDupes.Properties.Resources.DeletionList;
                    break;
                case ProgramStates.MatchNegativeAfterMerge:
                case ProgramStates.MatchPositiveAfterMerge:
                    tabMain.TabPages[1].TabVisible = true;
                    tabMain.TabPages[2].TabVisible = true;
                    tabMain.TabPages[2].Text = FuzzyDupes.Properties.Resources.MatchResult;
                    break;
                // Each ProgramStates value needs a case here. A value without one makes every
                // EnableControls call throw.
                default:
                    throw new Exception("Unknown Program State");
            }
        }
        #endregion

        #region "Review"

        //--------------------------------------------------------------------------------------
        private void mnuUnassign_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            if (GRDDupes.GRD.RootTable == null)
                return;
            // When the grid is grouped, unassigning works on the current group instead of the
            // selection.
            if (GRDDupes.GRD.RootTable.Groups.Count > 0)
            {
                DeleteFromGroup();
                return;
            }

            // The question includes the count of selected rows. For example, three selected rows
            // replace {0} with 3.
            if (GRDDupes.GRD.SelectedItems.Count > 1)
            {
                if (Program.QuestionMsgBox(FuzzyDupes.Properties.Resources.UnassignNRecords.Replace("{0}", GRDDupes.GRD.SelectedItems.Count.ToString())) != DialogResult.Yes)
                    return;
            }
            else
            {
                if (Program.QuestionMsgBox(FuzzyDupes.Properties.Resources.Unassign) != DialogResult.Yes)
                    return;
            }

            ShowStatus(FuzzyDupes.Properties.Resources.Status_Unassign, true);

            // The enumerator returns the DataRows behind the selected grid rows, so the new IDs
            // are written to the data, not only to the display.
            clsGridRowEnumerator MyEnum = new clsGridRowEnumerator();
            MyEnum.InitRead(this.GRDDupes, clsGridRowEnumerator.GridReaderModes.SelectedRows);
            DataRow iRow;
            while (!MyEnum.EOF)
            {
                iRow = MyEnum.Read();
                // Giving each selected row a fresh unique group id takes it out of its duplicate
                // group without removing it from the result.
                iRow["FuzzyDupesID"] = System.Guid.NewGuid().ToString().ToUpper();
            }
            // The grid is refreshed so the changed group IDs appear. The grouping is not rebuilt
            // here.
            this.GRDDupes.GRD.Refresh();

            ShowStatus();
        }


        /// <summary>
        /// Wenn der gegebene Grid eine Gruppierung hat, geben wir die Indices der aktuellen Zeile sortiert zurück.
        /// </summary>
        /// <param name="GRD"></param>
        /// <returns></returns>
        private IntArray GetCurrentGroupIndices(ref KSGridMain GRD)
        {
            // Returns null when the grid is not grouped. Otherwise it walks back from the current
            // row to the group header, then forward to the next header or the end. For example,
            // with a header at 4, records 5 to 7 and a header at 8, current row 6 gives 6, 5, 7.
            if (GRD.GRD.RootTable.Groups.Count == 0)
                return null;

            IntArray retval = new IntArray(10);
            int j = GRD.GRD.Row;
            int startRow = j;      // Position merken

            // Wir suchen den Gruppenbeginn
            for (; !(j <= 0 || GRD.GRD.GetRow(j).RowType == RowType.GroupHeader); j--)
                retval.Add(j);

            // Wir suchen das Gruppenende
            j = startRow + 1;  // Start bei der nächsten Zeile
            // The backward walk stops at row 0 without adding it, and the forward walk starts one
            // row after the starting position.
            if (j >= 0)
            {
                for (; !(j >= GRD.GRD.RowCount || GRD.GRD.GetRow(j).RowType == RowType.GroupHeader); j++)
                    retval.Add(j);
            }
            return retval;
        }

        /// <summary>
        /// Now find all rows in a group for deletion
        /// </summary>
        //--------------------------------------------------------------------------------------
        private void DeleteFromGroup()
        //--------------------------------------------------------------------------------------
        {
            // Unassigns the rows of the current group by deleting them from the result grid after
            // one question. Only the grid changes, not the database.
            if (GRDDupes.GRD.RootTable.Groups.Count < 1)
                return;

            var tGroupPositions = GetCurrentGroupIndices(ref GRDDupes);

            // When the group has a different size, the rows already selected by the user are used
            // as they are.
            if (tGroupPositions != null)
            {
                // Änderung: Wir löschen direkt, wenn eine Gruppe von nur 2 Elementen gefunden wurde
                if (tGroupPositions.Count == 2)
                {
                    foreach (int i in tGroupPositions)
                        GRDDupes.GRD.SelectedItems.Add(i);
                }
            }
            GRDDupes.Refresh();

            // The count in the question is taken after the group rows were added to the selection,
            // so it shows how many rows will be removed.
            if (Program.QuestionMsgBox(FuzzyDupes.Properties.Resources.UnassignNRecords.Replace("{0}", GRDDupes.GRD.SelectedItems.Count.ToString())) != DialogResult.Yes)
                return;

            // Delete is enabled only for this call, so the grid toolbar cannot remove rows
            // otherwise. GRDDupes_CustomDeleteConfirm answers Yes, so the question above is the
            // only prompt.
            GRDDupes.AllowDelete = true;
            // Delete removes the selected rows from the result grid only. The source database is
            // not touched here.
            GRDDupes.GRD.Delete();
            GRDDupes.AllowDelete = false;
        }


        /// <summary>
        /// Mark all but one duplicate for cleaning or for deletion
        /// Loeschliste = true -> Deletion List was chosen
        /// </summary>
        //--------------------------------------------------------------------------------------
        private void CleanDubletten(bool LoeschListe)
        //--------------------------------------------------------------------------------------
        {
            // Lets the user pick a field and sort order, then has the engine mark all but one
            // record per group. The result becomes a delete list or a clean list on tab 2.
            if (GRDDupes.GRD.RootTable == null)
            {
                Program.ErrMsgBox(FuzzyDupes.Properties.Resources.NoDupeSearchResult);
                return;
            }

            var f1 = new frmDeleteListOptions();
            VisualStyleManager1.AddControl(f1, true);
            if (LoeschListe)
                f1.Text = Properties.Resources.CreateDeletionList;
            else
                f1.Text = Properties.Resources.CreateCleanList;

            // These defaults only stand until the dialog returns OK, and a cancel returns before
            // they are used.
            DeleteOrders wDeleteOption = global::KS.FuzzyDupesNet.DeleteOrders.Newer;
            SortOrders wSortOption = global::KS.FuzzyDupesNet.SortOrders.Ascending;
            int iField = -1;
            foreach (GridEXColumn iCol in GRDDupes.GRD.RootTable.Columns)
            {
                // The internal group-id, delete-flag and match-factor columns are left out, so the
                // user can only choose a data column to order by.
                if (iCol.Key != "FuzzyDupesID" && iCol.Key != "FuzzyDupesDeleteFlag" && iCol.Key != "FuzzyMatchFactor")
                    f1.cboFields.Items.Add(iCol.Key);
            }

            // If the result grid is already sorted, that sort is offered as the default. Otherwise
            // the first field with ascending order is preselected.
            if (GRDDupes.GRD.RootTable.SortKeys.Count > 0 && GRDDupes.GRD.RootTable.SortKeys[0].Column.Index < f1.cboFields.Items.Count)
            {
                // SelectedIndex reuses the grid column index directly. It only matches a combo
                // entry when the excluded FuzzyDupes columns come after the data columns in the
                // grid.
                f1.cboFields.SelectedIndex = GRDDupes.GRD.RootTable.SortKeys[0].Column.Index;
                if (GRDDupes.GRD.RootTable.SortKeys[0].SortOrder == Janus.Windows.GridEX.SortOrder.Ascending)
                    f1.radSortAscending.Checked = true;
                else
                    f1.radSortDescending.Checked = true;
            }
            else
            {
                if (f1.cboFields.Items.Count > 0)
                    f1.cboFields.SelectedIndex = 0;
                f1.radSortAscending.Checked = true;
            }

            f1.ShowDialog(this);
            // The dialog's choices are read before Dispose, because the radio buttons and combo
            // box go away with the form.
            bool bOK = f1.bOK;
            if (bOK)
            {
                iField = f1.cboFields.SelectedIndex;
                if (f1.radKeepLastRecord.Checked)
                    wDeleteOption = global::KS.FuzzyDupesNet.DeleteOrders.Older;
                else
                    wDeleteOption = global::KS.FuzzyDupesNet.DeleteOrders.Newer;

                if (f1.radSortAscending.Checked)
                    wSortOption = global::KS.FuzzyDupesNet.SortOrders.Ascending;
                else
                    wSortOption = global::KS.FuzzyDupesNet.SortOrders.Descending;
            }
            f1.Dispose();
            f1 = null;
            if (!bOK)
                return;
            // A SelectedIndex of -1 means no field was chosen, so nothing is built.
            if (iField < 0)
                return;

            Program.CursorWait();
            if (LoeschListe)
                ShowStatus(FuzzyDupes.Properties.Resources.CreateDeletionList + "...", true);
            else
                ShowStatus(FuzzyDupes.Properties.Resources.CreateCleanList + "...", true);

            // Wenn absteigend sortiert, dann Ältere / Neuere entsprechend umkehren
            if (wSortOption == global::KS.FuzzyDupesNet.SortOrders.Descending)
            {
                // For example, keeping the first record with a descending sort passes Older
                // instead of Newer.
                if (wDeleteOption == global::KS.FuzzyDupesNet.DeleteOrders.Newer)
                    wDeleteOption = global::KS.FuzzyDupesNet.DeleteOrders.Older;
                else
                    wDeleteOption = global::KS.FuzzyDupesNet.DeleteOrders.Newer;
            }

            // The list kind only chooses which result the engine returns. The same DeleteDupes
            // call builds both.
            DeleteReturnResults wListe;
            if (LoeschListe)
                wListe = global::KS.FuzzyDupesNet.DeleteReturnResults.FuzzyDupesDeleteListe;
            else
                wListe = global::KS.FuzzyDupesNet.DeleteReturnResults.FuzzyDupesCleanResult;
            DataTable wResult = null;
            var FD = new KS.FuzzyDupesNet.FuzzyDupes();
            // Every engine instance in this form is licensed through LicenseFD before its first
            // use.
            LicenseFD(FD);

            // The GUI stays locked for the engine call, and the finally block unlocks it on
            // success, failure and cancel alike.
            EnableGUI(false);
            bool wCancel = true;
            try
            {
                // Column index Count - 2 is the group-id column, because the delete flag added
                // after the search is the last column. The same index is passed as both the first
                // and the fourth argument.
                wResult = FD.DeleteDupes(GRDDupes.DS.Tables[0], GRDDupes.DS.Tables[0].Columns.Count - 2, iField, GRDDupes.DS.Tables[0].Columns.Count - 2, wDeleteOption, wListe);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    Program.ErrMsgBox(ex.InnerException.Message);
                else
                    Program.ErrMsgBox(ex.Message);
                EnableControls();
                ShowStatus();
                return;
            }
            finally
            {
                if (FD != null)
                {
                    // Canceled is read before Dispose, and it starts as true. Therefore an
                    // exception path, or a null FD, is treated as canceled.
                    wCancel = FD.Canceled;
                    FD.Dispose();
                    FD = null;
                }
                EnableGUI(true);
                Update();
            }

            // A cancelled run or a null result leaves tab 2 unchanged and only refreshes the
            // commands.
            if (wResult != null && !wCancel)
            {
                var wDS = new DataSet();
                // The result table is wrapped in a new DataSet, because the grid takes a DataSet.
                wDS.Tables.Add(wResult);
                grdDeleteList.SetDataset(wDS);
                grdDeleteList.SetSelectable();

                if (LoeschListe)
                {
                    // Setting both states lets UpdateProgramStatus show tab 2 and EnableControls
                    // enable deleting from the list.
                    ProgramState = ProgramStates.DeleteList;
                    ProgramState2 = ProgramStates.DeleteList;
                    grdDeleteList.Title = FuzzyDupes.Properties.Resources.DeletionList;
                    grdDeleteList.Title2 = "";

                }
                else
                {
                    ProgramState = ProgramStates.CleanList;
                    ProgramState2 = ProgramStates.CleanList;
                    grdDeleteList.Title = FuzzyDupes.Properties.Resources.CleanData;
                    grdDeleteList.Title2 = "";
                }
                EnableControls();
                // Tab 2 is selected after the states are set, so the tab-change handler's
                // EnableControls sees the new state.
                this.tabMain.SelectedIndex = 2;
            }
            else
            {
                EnableControls();
            }

            Program.CursorDefault();
            ShowStatus();
        }

        //--------------------------------------------------------------------------------------
        private void mnuDeleteList_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            CleanDubletten(true);
        }

        //--------------------------------------------------------------------------------------
        private void mnuCleanResult_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            CleanDubletten(false);
        }

        /// <summary>
        /// Selektierten Block löschen
        /// </summary>
        //--------------------------------------------------------------------------------------
        private void mnuDeleteRecord_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Needs a key column, because each selected row is deleted in the database by its ID
            // value.
            if (Program.Project.ID == "")
            {
                Program.ErrMsgBox(FuzzyDupes.Properties.Resources.SelectIDMsg);
                return;
            }

            if (Program.QuestionMsgBox(FuzzyDupes.Properties.Resources.QDeleteNRecorde.Replace("{0}", GRDDupes.GRD.SelectedItems.Count.ToString())) != DialogResult.Yes)
                return;

            Update();
            ShowStatus(FuzzyDupes.Properties.Resources.Status_DeletingRecords, true);

            // Rows are collected first, because deleting from the grid while walking SelectedItems
            // would shift the selection.
            var rows = new System.Collections.ArrayList(GRDDupes.GRD.SelectedItems.Count);
            // GetEditBase gives a separate edit connection, which is disposed on the failure path
            // and after the loop.
            var wUDB = Program.Project.GetEditBase();

            if (!wUDB.OpenConnection())
            {
                wUDB.Dispose();
                ShowStatus();
                return;
            }

            for (int i = 0; i <= GRDDupes.GRD.SelectedItems.Count - 1; i++)
            {
                // Only record rows are collected. Group headers that are part of the selection are
                // skipped.
                if (GRDDupes.GRD.SelectedItems[i].RowType == RowType.Record)
                    rows.Add(GRDDupes.GRD.SelectedItems[i].GetRow());
            }

            object keyValue = null;
            // Rows are handled one by one, so a failure on one row does not undo the rows already
            // deleted.
            foreach (GridEXRow Row in rows)
            {
                keyValue = Row.Cells[Program.Project.ID].Value;
                // A row without a key value cannot be deleted in the database. OK skips it, and
                // Cancel stops the remaining rows.
                if (keyValue == null || keyValue.ToString() == "")
                {
                    if (MessageBox.Show(this, FuzzyDupes.Properties.Resources.UnableToDelete, Program.DialogTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        break;
                    continue;
                }

                try
                {
                    // The grid row is removed only after the database confirms the delete, so the
                    // grid never shows a deletion that did not happen.
                    if (wUDB.DeleteRecord(keyValue))
                        Row.Delete();
                }
                catch (Exception ers)
                {
                    if (MessageBox.Show(this, ers.Message, Program.DialogTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        break;
                }
            }
            // The edit connection is released after all rows, whether the loop finished or was
            // stopped.
            rows = null;
            wUDB.Dispose();
            ShowStatus();
        }



        /// <summary>
        /// Alle in DeleteList markierten Datensätze löschen
        /// </summary>
        //--------------------------------------------------------------------------------------
        private void mnuDeleteDupes_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Deletes the rows of the delete list, either only from a cleaned copy of the data or
            // physically from the database, as the user chooses.
            if (!Program.Project.IsProjectOpen)
                return;

            var f1 = new frmDeleteOptions();
            VisualStyleManager1.AddControl(f1, true);
            // Physical delete needs both delete rights and a key column. Without an ID, no
            // database row can be addressed.
            f1.radDeletePhysical.Enabled = (Program.Project.CanDelete && Program.Project.ID != "");
            f1.ShowDialog(this);
            bool bOK = f1.bOK;
            bool bPhysical = false;
            if (bOK)
                bPhysical = f1.radDeletePhysical.Checked;
            f1.Dispose();
            f1 = null;
            if (!bOK)
                return;

            Update();

            // A memory delete leaves the database alone and shows the remaining records as clean
            // data on tab 2.
            if (!bPhysical)  // Execute only Memory Delete
            {
                // The delete list itself is the key table for the negative exact match in
                // DeleteMemory.
                DeleteMemory(grdDeleteList.DS.Tables[0]);
                return;
            }

            // The list size is taken before the delete, so the error count below compares against
            // the full list.
            int listCount = grdDeleteList.DS.Tables[0].Rows.Count;
            if (Program.QuestionMsgBox(FuzzyDupes.Properties.Resources.QDeleteNRecorde.Replace("{0}", listCount.ToString())) != DialogResult.Yes)
                return;

            Update();
            ShowStatus(FuzzyDupes.Properties.Resources.Status_DeletingRecords, true);
            // FuzzyDupes löscht je nach Einstellung physisch Daten in der Datenbank
            // Am besten alle anderen Grids invalidieren, da es sein kann, dass sich Daten ändern
            Program.Project.ProgressChange += new clsProject.ProgressChangeEventHandler(Project_ProgressChange);
            // Records are deleted in the database through the project; the returned count is then
            // compared with the list size to report failures.
            int DeletedCount = Program.Project.DeleteRecords(grdDeleteList.DS.Tables[0]);
            ShowStatus();
            // The handler is detached again so that later project progress events do not drive the
            // status bar twice.
            Program.Project.ProgressChange -= new clsProject.ProgressChangeEventHandler(Project_ProgressChange);
            ShowStatus();
            // After a physical delete, tab 2 keeps the list it was run from under the DeletionList
            // caption, and its delete command is disabled.
            ProgramState = ProgramStates.AfterDeletePhysical;
            ProgramState2 = ProgramStates.AfterDeletePhysical;
            EnableControls();
            string ReportMsg = "";
            // {0} in the resource text is replaced by the count the project returned.
            ReportMsg = FuzzyDupes.Properties.Resources.NRecordsDeleted.Replace("{0}", DeletedCount.ToString());

            int Errors = 0;
            // Any list entry that was not deleted is reported as an error. For example, 10 listed
            // and 8 deleted gives 2.
            Errors = listCount - DeletedCount;
            if (Errors > 0)
                ReportMsg = ReportMsg + "\r\n" + FuzzyDupes.Properties.Resources.NRecordsDeletedErrors.Replace("{0}", Errors.ToString());

            Program.InfoMsgBox(ReportMsg);

            // After a physical delete, the database grid is reloaded, because its rows no longer
            // match the database.
            OpenDataGridAll(true);
            RequeryDatabase();
        }

        /// <summary>
        /// Receives the project's progress during a physical delete. It is attached only for that
        /// call.
        /// </summary>
        private void Project_ProgressChange(int PercentDone)
        {
            ShowProgress(PercentDone);
        }

        //--------------------------------------------------------------------------------------
        private void DeleteMemory(DataTable TDelete)
        //--------------------------------------------------------------------------------------
        {
            // Builds a cleaned copy of the full table without the rows listed in TDelete and shows
            // it on tab 2. The database is not changed.
            int keyColumn;
            keyColumn = -1;
            if (Program.Project.ID != "")
            {
                try
                {
                    // The key ordinal comes from the data grid's table. It is the only key index
                    // passed, so TDelete must hold the key at the same position, as a clone of
                    // that table does.
                    keyColumn = grdDatabase.DS.Tables[0].Columns[Program.Project.ID].Ordinal;
                }
                catch (Exception)
                {
                    Program.ErrMsgBox("IdentityColumn not found in DataTable.");
                    return;
                }
            }
            else
            {
                try
                {
                    // Without a project ID, the internal line-number column identifies rows
                    // instead.
                    keyColumn = grdDatabase.DS.Tables[0].Columns["_Line#"].Ordinal;
                }
                catch (Exception)
                {
                    Program.ErrMsgBox("_Line# column not found in DataTable.");
                    return;
                }
            }

            DataSet wDS;
            // Same rule as the duplicate search: the comparison needs the whole table, so a
            // row-limited or canceled load is replaced by an unlimited clone.
            if ((MaxRecords() > 0) || Program.Project.Canceled)
            {
                // Clone(false) gives a separate project object, so reloading all rows does not
                // replace the data grid's limited table.
                clsProject wProject = Program.Project.Clone(false);
                // Esc now cancels the clone's reload instead of the main project.
                this.Project2Cancel = wProject;
                if (!wProject.ReopenProject(0))
                {
                    Program.ErrMsgBox("Error reopening the Project");
                    return;
                }
                wDS = wProject.UDB.DS;
            }
            else
            {
                wDS = Program.Project.UDB.DS;
                this.Project2Cancel = Program.Project;
            }

            // The status uses the wait cursor, because the engine call below locks the GUI.
            ShowStatus(FuzzyDupes.Properties.Resources.Status_CreateCleanList, true);

            var FD = new KS.FuzzyDupesNet.FuzzyDupes();
            LicenseFD(FD);
            DataTable wResult = null;
            EnableGUI(false);
            bool wCancel = true;
            try
            {
                // Negative exact match returns the full table minus the rows whose key column
                // (index keyColumn) appears in TDelete. That is the cleaned data, and the database
                // is not touched.
                wResult = FD.ExactMatch(wDS.Tables[0], TDelete, keyColumn, global::KS.FuzzyDupesNet.ExactMatchReturnResults.dbResultsNegative);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    Program.ErrMsgBox(ex.InnerException.Message);
                else
                    Program.ErrMsgBox(ex.Message);
                EnableControls();
                ShowStatus();
                return;
            }
            finally
            {
                if (FD != null)
                {
                    wCancel = FD.Canceled;
                    FD.Dispose();
                    FD = null;
                }
                EnableGUI(true);
                Update();
            }

            // A cancelled comparison or no result leaves tab 2 as it was.
            if (wCancel || wResult == null)
            {
                ShowStatus();
                return;
            }

            // The unlimited clone can be large. Dropping the reference and collecting memory frees
            // it before the result grid is built.
            wDS = null;
            GC.Collect();

            ShowStatus(FuzzyDupes.Properties.Resources.StatusShowData, true);
            var wResultDS = new DataSet();
            wResultDS.Tables.Add(wResult);
            // The caption is set here as well as by UpdateProgramStatus, so the tab reads
            // CleanData before EnableControls runs.
            tabMain.TabPages[2].Text = FuzzyDupes.Properties.Resources.CleanData;
            grdDeleteList.SetDataset(wResultDS);
            grdDeleteList.SetSelectable();
            ProgramState = ProgramStates.AfterDeleteMemory;
            ProgramState2 = ProgramStates.AfterDeleteMemory;
            grdDeleteList.Title = FuzzyDupes.Properties.Resources.CleanData;
            grdDeleteList.Title2 = "";

            EnableControls();
            this.tabMain.SelectedIndex = 2;
            ShowStatus();
        }
        #endregion

        #region "Register"

        //--------------------------------------------------------------------------------------
        private void mnuRegister_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // The license dialog is modal and disposed after it closes. Its effect on
            // Program.bLicensed is not read again here.
            var f1 = new frmLicense();
            VisualStyleManager1.AddControl(f1, true);
            f1.ShowDialog(this);
            f1.Dispose();
            f1 = null;
        }
        #endregion

        #region "Dupe-Search-Panel"

        //--------------------------------------------------------------------------------------
        private void GRDDupes_ShowPopUp()
        //--------------------------------------------------------------------------------------
        {
            // The context menu with unassign, delete and check commands is shown over the
            // duplicates grid when that grid asks for it.
            ctxDupes.Show(GRDDupes);
        }

        // Parameter von Fuzzyduplet-Library setzen beim FuzzyDupe-Objectaufruf
        //--------------------------------------------------------------------------------------
        private void LicenseFD(KS.FuzzyDupesNet.FuzzyDupes FD)
        //--------------------------------------------------------------------------------------
        {
            // A null engine is ignored. Callers create the engine and pass it straight here before
            // any search call.
            if (FD != null)
            {
                FD.License("Example-Vendor", "LICENSE-KEY-PLACEHOLDER");
            }
        }

        //--------------------------------------------------------------------------------------
        private double MapWeight(double Weight)
        //--------------------------------------------------------------------------------------
        {
            // Maps the project weight into bands: below 1 gives 0.25, below 2 gives 0.5, below 3
            // gives 0.75, below 4 gives 10, and 4 or more gives -10. For example, a weight of 2.5
            // yields 0.75.
            if (Weight < 1)
                return 0.25;
            else if (Weight < 2)
                return 0.50;
            else if (Weight < 3)
                return 0.75;
            else if (Weight < 4)
                return 10;
            else
                return -10;
        }

        //--------------------------------------------------------------------------------------
        private KS.FuzzyDupesNet.FuzzyDupes GetInitializedFuzzyDupesObject(DataSet DS, DataSet DSImport, VALSANO.UniversalDB.ImportFieldCollection ImportFields)
        //--------------------------------------------------------------------------------------
        {
            // Builds an engine set up for the given table: every column of table 0 gets column
            // options, and columns with project settings also get normalization rules. It returns
            // null if the rules file fails to load.
            var wResult = new KS.FuzzyDupesNet.FuzzyDupes();
            LicenseFD(wResult);

            var NormRule = new NormalizationRules();
            try
            {
                // The normalization rules file is read from the program folder. If it cannot be
                // loaded, the operation is abandoned by returning null, which callers check.
                NormRule.LoadFormats(Strings.ApplicationPath() + "Normalize.xml");
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
                return null;
            }

            // Init all Fields
            VALSANO.UniversalDB.ImportFieldEntry iField = null;
            int wFieldIndex = -1;
            FieldOptions iOpt = null;
            // Each column gets an option entry, so the engine knows all ordinals, including
            // columns it should carry through without comparing them.
            foreach (DataColumn iCol in DS.Tables[0].Columns)
            {
                wFieldIndex = -1;
                // Import indices are looked up only for fuzzy match and merge. A dupe search
                // passes null for both import arguments.
                if (DSImport != null && ImportFields != null)
                {
                    iField = ImportFields.FindFieldname(iCol.ColumnName);
                    // The mapped import column's ordinal is passed along with each database
                    // column. -1 means the column has no counterpart in the import.
                    if (iField != null && iField.AssignedField != "")
                        wFieldIndex = DSImport.Tables[0].Columns[iField.AssignedField].Ordinal;
                }

                // Project field options are matched by column name, so a renamed column falls back
                // to the no-options case below.
                iOpt = Program.Project.CollFields.GetItem(iCol.ColumnName);
                if (iOpt == null)
                {
                    // A column without project options is passed with clustering and search off
                    // and a weight of 0, so it is carried through but not compared.
                    wResult.SetColumnOption(iCol.Ordinal, false, false, 0, false, iCol.ColumnName, wFieldIndex);
                }
                else
                {
                    // MapWeight converts the project weight before it reaches the engine. For
                    // example, a weight of 1.5 is passed as 0.5.
                    wResult.SetColumnOption(iCol.Ordinal, iOpt.Cluster, iOpt.DSearch, MapWeight(iOpt.Weight), iOpt.CompareNull, iOpt.Fieldname, wFieldIndex);
                    // Up to three named rules are combined into one list, next to the standard
                    // normalization flag.
                    wResult.SetNormalizeOption(iCol.Ordinal, iOpt.NormalizeStandard, NormRule.GetNormalizeList(iOpt.NormalizeRule1, iOpt.NormalizeRule2, iOpt.NormalizeRule3));
                }
            }
            return wResult;
        }

        //--------------------------------------------------------------------------------------
        private void mnuDupeSearch_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // These defaults only apply until the options dialog returns, and a cancel returns
            // before they are used.
            double NewThreshold = 90;
            double NewClusterThreshold = 0.6666666666666666666666666666666667;
            global::KS.FuzzyDupesNet.DupeReturnResults Result = global::KS.FuzzyDupesNet.DupeReturnResults.FuzzyDupesDupes;

            if (Program.Project.UDB.DS == null)
            {
                Program.ErrMsgBox(FuzzyDupes.Properties.Resources.NoData);
                return;
            }

            var DSO = new frmDupeSearchOptions();
            VisualStyleManager1.AddControl(DSO, true);
            // The dialog starts from the project's thresholds. The chosen values stay local to
            // this search and are not written back to the project.
            DSO.Threshold = Program.Project.Threshold;
            DSO.ClusterThreshold = Program.Project.ClusterThreshold;
            DSO.ShowDialog(this);
            if (!DSO.bOK)
            {
                DSO.Dispose();
                DSO = null;
                return;
            }
            NewThreshold = DSO.Threshold;
            NewClusterThreshold = DSO.ClusterThreshold;
            // Result decides whether the engine returns only duplicates or all records. The states
            // set after the search depend on it.
            Result = DSO.DupeSearchOption;
            DSO.Dispose();
            DSO = null;
            Update();
            // The dialog works in percent, but the match-factor column holds fractions. For
            // example, 90 is stored as 0.9, and grdDupes_DrawGridArea uses it as the lower end of
            // its bar scale.
            LastDupeSearchThreshold = NewThreshold / 100;

            DataSet wDS = null;

            // Dupesearch in DB execute with 0 and Canceled = False
            // Only Cancel to this operation if the last search was done in Memory (full) 
            if (MaxRecords() > 0 || Program.Project.Canceled)
            {
                clsProject wProject = Program.Project.Clone(false);
                // Esc cancels whichever project is doing the reload, so this must point at the
                // clone before ReopenProject starts.
                Project2Cancel = wProject;
                if (!wProject.ReopenProject(0))
                {
                    if (!wProject.Canceled)
                        Program.ErrMsgBox("Error reopening the Project");
                    return;
                }
                wDS = wProject.UDB.DS;
            }
            else
            {
                wDS = Program.Project.UDB.DS;
                Project2Cancel = Program.Project;
            }

            // Returns null when the normalization rules failed to load. The error was shown
            // already, so the handler just stops.
            KS.FuzzyDupesNet.FuzzyDupes FD = GetInitializedFuzzyDupesObject(wDS, null, null);
            if (FD == null)
                return;

            DataTable TSource = wDS.Tables[0];
            DataTable ResultTable = null;
            // The wait cursor is switched off for the search, and the Esc hint appears once the
            // progress callbacks start.
            ShowStatus(FuzzyDupes.Properties.Resources.Status_DupeSearchRunning, false);
            EnableGUI(false);
            bool wCancel = true;
            // The start time is used for the duration shown in the completion message.
            DateTime wStartTime = DateTime.Now;
            try
            {
                // The threshold is passed in the dialog's percent units. Only
                // LastDupeSearchThreshold keeps the fraction.
                ResultTable = FD.DupeSearch(TSource, NewThreshold, NewClusterThreshold, Result, true, this);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    Program.ErrMsgBox(ex.InnerException.Message);
                else
                    Program.ErrMsgBox(ex.Message);
                EnableControls();
                ShowStatus();
                return;
            }
            finally
            {
                if (FD != null)
                {
                    wCancel = FD.Canceled;
                    FD.Dispose();
                    FD = null;
                }
                EnableGUI(true);
                Update();
            }
            ShowStatus(FuzzyDupes.Properties.Resources.StatusShowData, true);

            // A null result, for example after a cancel, clears nothing and only refreshes the
            // commands.
            if (ResultTable != null)
            {
                // DupeSearch does not return a delete flag. It is added as the last column, which
                // leaves the group id at Columns.Count - 2. Both GroupByColumn below and
                // CleanDubletten rely on that position.
                ResultTable.Columns.Add("FuzzyDupesDeleteFlag", Type.GetType("System.Boolean"));
                // DefaultValue only covers rows added later, so the loop below sets existing rows
                // explicitly and the checkbox never sees DBNull.
                ResultTable.Columns["FuzzyDupesDeleteFlag"].DefaultValue = false;
                // Existing rows are set one by one, so every checkbox starts unchecked.
                foreach (DataRow iRow in ResultTable.Rows)
                {
                    iRow["FuzzyDupesDeleteFlag"] = false;
                }

                var wResultDS = new DataSet();
                wResultDS.Tables.Add(ResultTable);
                Program.CursorWait();
                // The wait cursor covers the grid binding and column setup, which can take a while
                // for large results.
                GRDDupes.SetDataset(wResultDS);

                // Fix Display
                int i;
                // Combo filters let the user filter the results by existing values in any column.
                for (i = 0; i < GRDDupes.GRD.RootTable.Columns.Count; i++)
                {
                    // Result data is read-only except for the delete-flag checkbox, which is
                    // re-enabled for editing below.
                    GRDDupes.GRD.RootTable.Columns[i].EditType = EditType.NoEdit;
                    // Combo filters list the values in each column, so the user can narrow the
                    // results by picking one.
                    GRDDupes.GRD.RootTable.Columns[i].FilterEditType = FilterEditType.Combo;
                }

                try
                {
                    if (Program.Project.ID != "" && GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Contains(Program.Project.ID))
                    {
                        var wCol = GRDDupes.GRD.RootTable.Columns[Program.Project.ID];
                        wCol.HeaderImage = imlDupeGrid.Images["icoKey"];
                    }
                }
                catch (Exception) { }

                // The match factor becomes a centred percentage column, custom drawn as a bar by
                // grdDupes_DrawGridArea.
                if (GRDDupes.GRD.RootTable.Columns.Contains("FuzzyMatchFactor"))
                {
                    var wCol = GRDDupes.GRD.RootTable.Columns["FuzzyMatchFactor"];
                    wCol.FormatString = "p2";
                    wCol.TextAlignment = TextAlignment.Center;
                    wCol.OwnerDrawnMode = ColumnOwnerDrawnMode.CustomDrawn;
                    wCol.Position = 0;
                    wCol.Caption = "Matching";
                    wCol.Width = 72;
                }

                GridEXColumn wDeleteCol;
                wDeleteCol = GRDDupes.GRD.RootTable.Columns["FuzzyDupesDeleteFlag"];
                // Both special columns are moved to position 0, the match factor first and then
                // the delete flag, so the delete checkbox ends up first and the match factor
                // second.
                wDeleteCol.Position = 0;
                wDeleteCol.EditType = EditType.CheckBox;
                wDeleteCol.FilterEditType = FilterEditType.CheckBox;
                // True, false and null values all map to a checkbox state, so a DBNull flag shows
                // as unchecked.
                wDeleteCol.CheckBoxTrueValue = true;
                wDeleteCol.CheckBoxFalseValue = false;
                wDeleteCol.CheckBoxNullValue = false;
                wDeleteCol.Caption = Properties.Resources.Caption_Delete;
                wDeleteCol.Width = 72;
                wDeleteCol.AllowSize = true;
                wDeleteCol.HeaderImage = imlDupeGrid.Images["icoDelete"];


                // Mark (colour red) all deleted ensuing records
                GridEXFormatCondition wCondition = new GridEXFormatCondition(wDeleteCol, ConditionOperator.Equal, true);
                wCondition.FormatStyle.ForeColor = Color.Red;
                // Checked rows are shown in red with no strikeout.
                wCondition.FormatStyle.FontStrikeout = Janus.Windows.GridEX.TriState.False;
                GRDDupes.GRD.RootTable.FormatConditions.Add(wCondition);

                // Editing is switched on for the grid so the delete checkbox can be clicked. The
                // other columns were set to NoEdit above.
                GRDDupes.AllowEdit = true;
                GRDDupes.SetSelectable();
                GRDDupes.Title = Properties.Resources.DuplicateRecords;
                GRDDupes.Title2 = "";
                // Old groups are cleared first, so the group-id grouping does not stack on a
                // grouping from an earlier result.
                GRDDupes.ClearGroups();
                // Groups by the group-id column, which is second from last because the delete flag
                // was appended after the search.
                GRDDupes.GroupByColumn(GRDDupes.GRD.RootTable.Columns.Count - 2);
                GRDDupes.GRD.MoveFirst();
                // Other Result values leave the states unchanged, and the commands then follow the
                // previous result's state.
                switch (Result)
                {
                    case global::KS.FuzzyDupesNet.DupeReturnResults.FuzzyDupesDupesAll:
                        ProgramState = ProgramStates.DupeSearchAll;
                        ProgramState1 = ProgramStates.DupeSearchAll;
                        break;
                    case global::KS.FuzzyDupesNet.DupeReturnResults.FuzzyDupesDupes:
                        ProgramState = ProgramStates.DupeSearchDupes;
                        ProgramState1 = ProgramStates.DupeSearchDupes;
                        break;
                }
                EnableControls();
                // Tab 1 is selected after the states are set, so the new result tab is visible and
                // its commands are current.
                tabMain.SelectedIndex = 1;
                Program.CursorDefault();
            }
            else
            {
                EnableControls();
            }

            ShowStatus();
            // No completion message appears after a cancel, because FD.Canceled is read in the
            // finally block before FD is disposed.
            if (!wCancel)
                Program.InfoMsgBox(string.Format(FuzzyDupes.Properties.Resources.DupeSearchCompleted, Strings.FormatSekunden2hms(DateTime.Now.Subtract(wStartTime).TotalSeconds)));

            // Forces collection of the temporary full-table DataSet now that the result grid has
            // its own copy.
            GC.Collect();
            // A clone may have been used for the search, so the project handlers and the cancel
            // target are rebound to the current project.
            SetProjectEventHandlers();
        }

        // Gestaffelter Fuzzy Match
        //--------------------------------------------------------------------------------------
        private void mnuFuzzyMatch_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Matches an imported file against the full project table, using only the fields the
            // project compares. The positive, negative or combined result is shown on tab 1.
            if (!Program.Project.IsProjectOpen)
                return;

            // Returns to the data tab before the import, so tab 1 is left only after a new result
            // exists.
            tabMain.SelectedIndex = 0;
            DataSet DS = null;
            ImportFieldCollection ImportFields = null;

            var wImportForm = new ImportDialog();
            VisualStyleManager1.AddControl(wImportForm, true);
            wImportForm.HelpURL = modHelp.GetHelpURL(modHelp.HelpKeys.CTX_RobinsonOptions);
            wImportForm.Text = Properties.Resources.FuzzyMatchTitle;
            // The last import mapping is stored in one file in the program root, which fuzzy merge
            // uses too.
            wImportForm.DefaultMappingFilename = Program.ApplicationRoot + "LastImport.imp";


            string wDBColumnHeader;
            bool mustSelect;
            int iIndex = 0;      // Index unter den verwendeten DB-Feldern (GRD)
            // wGRDIndex records which grid column each offered field came from. Only fields used
            // for clustering or duplicate search are offered to be mapped.
            var wGRDIndex = new int[grdDatabase.GRD.RootTable.Columns.Count];
            bool bOK = false;

            for (var i = 0; i < grdDatabase.GRD.RootTable.Columns.Count; i++)
            {
                wDBColumnHeader = grdDatabase.GRD.RootTable.Columns[i].Key;
                mustSelect = false;

                FieldOptions wFieldOption = Program.Project.CollFields.GetItem(wDBColumnHeader);
                if (wFieldOption != null)
                {
                    if (wFieldOption.Cluster || wFieldOption.DSearch)
                        mustSelect = true;
                }
                if (mustSelect)
                {
                    // Each offered field is marked as required, because only compared fields are
                    // offered to the mapping here.
                    wImportForm.AddDBField(wDBColumnHeader, wDBColumnHeader, mustSelect);
                    wGRDIndex[iIndex] = i;
                    iIndex++;
                }
            }
            wImportForm.ShowDialog(this);
            // The import is accepted only with DialogResult OK. Its DataSet and field mapping are
            // copied out before Dispose.
            bOK = (wImportForm.DialogResult == DialogResult.OK);
            if (bOK)
            {
                DS = wImportForm.DS;
                ImportFields = wImportForm.ImportFields;
            }
            wImportForm.Dispose();
            wImportForm = null;

            if (!bOK)
                return;

            // The options dialog starts from the project's thresholds. The user's values are used
            // only for this run.
            double NewThreshold = Program.Project.Threshold;
            double NewClusterThreshold = Program.Project.ClusterThreshold;
            MatchReturnResults Result = global::KS.FuzzyDupesNet.MatchReturnResults.FuzzyMatchNegativeList;

            var wOptions = new frmFuzzyMatchOptions();
            VisualStyleManager1.AddControl(wOptions, true);
            // A negative list, the imported records without a match, is the preselected result.
            wOptions.radMatchNegative.Checked = true;
            wOptions.ucThresholds1.Threshold = NewThreshold;
            wOptions.ucThresholds1.ClusterThreshold = NewClusterThreshold;
            wOptions.ShowDialog(this);
            bOK = wOptions.bOK;
            if (bOK)
            {
                NewThreshold = wOptions.ucThresholds1.Threshold;
                NewClusterThreshold = wOptions.ucThresholds1.ClusterThreshold;
                if (wOptions.radMatchNegative.Checked)
                    Result = global::KS.FuzzyDupesNet.MatchReturnResults.FuzzyMatchNegativeList;
                else if (wOptions.radMatchPositive.Checked)
                    Result = global::KS.FuzzyDupesNet.MatchReturnResults.FuzzyMatchPositiveList;
                else
                    Result = global::KS.FuzzyDupesNet.MatchReturnResults.FuzzyMatchBoth;
            }
            wOptions.Dispose();
            wOptions = null;
            if (!bOK)
                return;

            DataSet wDS = null;

            // FuzzyMatch in DB. Beides 0 -> Bearbeiten > Abbrechen nicht OK
            if ((MaxRecords() > 0) || Program.Project.Canceled)
            {
                clsProject wProject = Program.Project.Clone(false);
                this.Project2Cancel = wProject;
                if (!wProject.ReopenProject(0))
                {
                    Program.ErrMsgBox("Error reopening the Project");
                    return;
                }
                wDS = wProject.UDB.DS;
            }
            else
            {
                wDS = Program.Project.UDB.DS;
                this.Project2Cancel = Program.Project;
            }

            // The import DataSet and its mapping are passed, so each database column carries the
            // ordinal of its import counterpart.
            KS.FuzzyDupesNet.FuzzyDupes FD = GetInitializedFuzzyDupesObject(wDS, DS, ImportFields);
            if (FD == null)
                return;

            DataTable TSource = wDS.Tables[0];
            // The import table is the "new" side of the comparison. The project table, or its full
            // clone, is the source.
            DataTable TNew = DS.Tables[0];
            DataTable ResultTable = null;
            ShowStatus(FuzzyDupes.Properties.Resources.Status_FuzzyMatchRunning, false);

            EnableGUI(false);
            bool wCancel = true;
            DateTime wStartTime = DateTime.Now;
            try
            {
                ResultTable = FD.FuzzyMatch(TSource, TNew, NewThreshold, NewClusterThreshold, Result, true, this);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    Program.ErrMsgBox(ex.InnerException.Message);
                else
                    Program.ErrMsgBox(ex.Message);
                EnableControls();
                ShowStatus();
                return;
            }
            finally
            {
                if (FD != null)
                {
                    wCancel = FD.Canceled;
                    FD.Dispose();
                    FD = null;
                }
                EnableGUI(true);
                Update();
            }

            if (ResultTable != null)
            {
                var wResultDS = new DataSet();
                wResultDS.Tables.Add(ResultTable);
                Program.CursorWait();
                GRDDupes.SetDataset(wResultDS);
                // Match results are read-only. Unlike dupe search, no delete flag column is added.
                GRDDupes.AllowEdit = false;
                GRDDupes.SetSelectable();
                GRDDupes.Title = Properties.Resources.MatchResult;
                GRDDupes.Title2 = "";

                try
                {
                    if (Program.Project.ID != "" && GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Contains(Program.Project.ID))
                    {
                        var wCol = GRDDupes.GRD.RootTable.Columns[Program.Project.ID];
                        wCol.HeaderImage = imlDupeGrid.Images["icoKey"];
                    }
                }
                catch (Exception) { }

                if (GRDDupes.GRD.RootTable.Columns.Contains("FuzzyMatchFactor"))
                {
                    var wCol = GRDDupes.GRD.RootTable.Columns["FuzzyMatchFactor"];
                    wCol.FormatString = "p2";
                    wCol.TextAlignment = TextAlignment.Center;
                    wCol.OwnerDrawnMode = ColumnOwnerDrawnMode.CustomDrawn;
                    wCol.Position = 0;
                    wCol.Caption = "Matching";
                    wCol.Width = 72;
                }

                GRDDupes.ClearGroups();
                GRDDupes.GRD.MoveFirst();
                GridEXFormatCondition wCondition = null;
                if (GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Count > 0)
                {
                    // Previous conditions, such as the red delete-flag rule of a dupe search, are
                    // removed before the new result is styled.
                    GRDDupes.GRD.RootTable.FormatConditions.Clear();
                    wCondition = new GridEXFormatCondition();
                    // Match results flag rows in the last column. In the combined list, rows whose
                    // flag is not 0 are shown in blue.
                    wCondition.Column = GRDDupes.GRD.RootTable.Columns[GRDDupes.GRD.RootTable.Columns.Count - 1];
                    wCondition.ConditionOperator = ConditionOperator.NotEqual;
                    // A row is shown in blue when its last column holds any value other than 0.
                    wCondition.Value1 = 0;
                    wCondition.FormatStyle.ForeColor = Color.Blue;
                }
                switch (Result)
                {
                    case global::KS.FuzzyDupesNet.MatchReturnResults.FuzzyMatchBoth:
                        ProgramState = ProgramStates.MatchAll;
                        ProgramState1 = ProgramStates.MatchAll;
                        // Only the combined result gets the blue rule. The positive and negative
                        // lists show all rows in the default colour.
                        if (GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Count > 0)
                            GRDDupes.GRD.RootTable.FormatConditions.Add(wCondition);
                        break;
                    case global::KS.FuzzyDupesNet.MatchReturnResults.FuzzyMatchNegativeList:
                        ProgramState = ProgramStates.MatchNegative;
                        ProgramState1 = ProgramStates.MatchNegative;
                        break;
                    case global::KS.FuzzyDupesNet.MatchReturnResults.FuzzyMatchPositiveList:
                        ProgramState = ProgramStates.MatchPositive;
                        ProgramState1 = ProgramStates.MatchPositive;
                        break;
                }

                EnableControls();
                tabMain.SelectedIndex = 1;
                Program.CursorDefault();
            }
            else
            {
                EnableControls();
            }

            ShowStatus();
            if (!wCancel)
                Program.InfoMsgBox(string.Format(FuzzyDupes.Properties.Resources.FuzzyMatchCompleted, Strings.FormatSekunden2hms(DateTime.Now.Subtract(wStartTime).TotalSeconds)));

            GC.Collect();
            SetProjectEventHandlers();
        }

        /// <summary>
        /// Import von neuen Daten
        /// </summary>
        //--------------------------------------------------------------------------------------
        private void mnuFuzzyMerge_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Merges an imported file with the full project table. Depending on the option, the
            // result is the new records, the duplicates, a cleaned set, or new and duplicate
            // records, shown on tab 1.
            if (!Program.Project.IsProjectOpen)
                return;

            tabMain.SelectedIndex = 0;
            DataSet DS = null;
            ImportFieldCollection ImportFields = null;

            var wImportForm = new ImportDialog();
            VisualStyleManager1.AddControl(wImportForm, true);
            wImportForm.HelpURL = modHelp.GetHelpURL(modHelp.HelpKeys.CTX_ImportOptions);
            wImportForm.Text = Properties.Resources.FuzzyMergeTitle;
            wImportForm.DefaultMappingFilename = Program.ApplicationRoot + "LastImport.imp";

            string wDBColumnHeader;
            bool mustSelect;
            int iIndex = 0;      // Index unter den verwendeten DB-Feldern (GRD)
            // Unlike fuzzy match, every database column is offered, so this index array ends up
            // filled for all columns.
            var wGRDIndex = new int[grdDatabase.GRD.RootTable.Columns.Count];
            bool bOK = false;

            for (int i = 0; i < grdDatabase.GRD.RootTable.Columns.Count; i++)
            {
                wDBColumnHeader = grdDatabase.GRD.RootTable.Columns[i].Key;
                mustSelect = false;

                FieldOptions wFieldOption = Program.Project.CollFields.GetItem(wDBColumnHeader);
                if (wFieldOption != null)
                {
                    if (wFieldOption.Cluster || wFieldOption.DSearch)
                        mustSelect = true;
                }
                // Merge offers every database column for mapping. mustSelect marks those that the
                // comparison needs.
                wImportForm.AddDBField(wDBColumnHeader, wDBColumnHeader, mustSelect);
                wGRDIndex[iIndex] = i;
                iIndex++;
            }
            wImportForm.ShowDialog(this);
            bOK = (wImportForm.DialogResult == DialogResult.OK);

            if (bOK)
            {
                DS = wImportForm.DS;
                ImportFields = wImportForm.ImportFields;
            }
            wImportForm.Dispose();
            wImportForm = null;

            if (!bOK)
                return;

            double NewThreshold = Program.Project.Threshold;
            double NewClusterThreshold = Program.Project.ClusterThreshold;
            // New records only is the preselected result, matching the radio button checked below.
            MergeReturnResults Result = global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeNewOnly;

            var wOptions = new frmFuzzyMergeOptions();
            VisualStyleManager1.AddControl(wOptions, true);
            wOptions.radMergeNew.Checked = true;
            wOptions.ucThresholds1.Threshold = NewThreshold;
            wOptions.ucThresholds1.ClusterThreshold = NewClusterThreshold;
            wOptions.ShowDialog(this);
            bOK = wOptions.bOK;
            if (bOK)
            {
                NewThreshold = wOptions.ucThresholds1.Threshold;
                NewClusterThreshold = wOptions.ucThresholds1.ClusterThreshold;
                // The radio buttons are checked in this order. When none of the first three is
                // checked, the new-and-duplicates mode is chosen.
                if (wOptions.radMergeDupes.Checked)
                    Result = global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeOnlyDupes;
                else if (wOptions.radMergeNew.Checked)
                    Result = global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeNewOnly;
                else if (wOptions.radMergeClean.Checked)
                    Result = global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeClean;
                else
                    Result = global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeNewDupes;
            }
            wOptions.Dispose();
            wOptions = null;
            if (!bOK)
                return;

            DataSet wDS = null;
            // FuzzyMatch in DB. Beides 0 -> Bearbeiten > Abbrechen nicht OK
            if ((MaxRecords() > 0) || Program.Project.Canceled)
            {
                clsProject wProject = Program.Project.Clone(false);
                this.Project2Cancel = wProject;
                if (!wProject.ReopenProject(0))
                {
                    Program.ErrMsgBox("Error reopening the Project");
                    return;
                }
                wDS = wProject.UDB.DS;
            }
            else
            {
                wDS = Program.Project.UDB.DS;
                this.Project2Cancel = Program.Project;
            }

            KS.FuzzyDupesNet.FuzzyDupes FD = GetInitializedFuzzyDupesObject(wDS, DS, ImportFields);
            if (FD == null)
                return;

            DataTable TSource = wDS.Tables[0];
            // The import table is the "new" side of the merge, and the project table, or its full
            // clone, is the source.
            DataTable TNew = DS.Tables[0];
            DataTable ResultTable = null;

            ShowStatus(FuzzyDupes.Properties.Resources.Status_FuzzyMergeRunning, false);

            EnableGUI(false);
            bool wCancel = true;
            DateTime wStartTime = DateTime.Now;
            try
            {
                ResultTable = FD.FuzzyMerge(TSource, TNew, NewThreshold, NewClusterThreshold, Result, true, this);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    Program.ErrMsgBox(ex.InnerException.Message);
                else
                    Program.ErrMsgBox(ex.Message);
                EnableControls();
                ShowStatus();
                return;
            }
            finally
            {
                if (FD != null)
                {
                    wCancel = FD.Canceled;
                    FD.Dispose();
                    FD = null;
                }
                EnableGUI(true);
                Update();
            }
            if (ResultTable != null)
            {
                var wResultDS = new DataSet();
                wResultDS.Tables.Add(ResultTable);
                Program.CursorWait();
                GRDDupes.SetDataset(wResultDS);
                // Merge results are read-only, like match results.
                GRDDupes.AllowEdit = false;
                GRDDupes.SetSelectable();
                GRDDupes.Title = Properties.Resources.MergeResult;
                GRDDupes.Title2 = "";

                try
                {
                    if (Program.Project.ID != "" && GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Contains(Program.Project.ID))
                    {
                        var wCol = GRDDupes.GRD.RootTable.Columns[Program.Project.ID];
                        wCol.HeaderImage = imlDupeGrid.Images["icoKey"];
                    }
                }
                catch (Exception) { }

                if (GRDDupes.GRD.RootTable.Columns.Contains("FuzzyMatchFactor"))
                {
                    var wCol = GRDDupes.GRD.RootTable.Columns["FuzzyMatchFactor"];
                    wCol.FormatString = "p2";
                    wCol.TextAlignment = TextAlignment.Center;
                    wCol.OwnerDrawnMode = ColumnOwnerDrawnMode.CustomDrawn;
                    wCol.Position = 0;
                    wCol.Caption = "Matching";
                    wCol.Width = 72;
                }

                GRDDupes.ClearGroups();
                GridEXFormatCondition wCondition = null;
                if (GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Count > 0)
                {
                    GRDDupes.GRD.RootTable.FormatConditions.Clear();
                    wCondition = new GridEXFormatCondition();
                    // Merge results mark rows with the value 1 in their last column, and those
                    // rows are shown in blue.
                    wCondition.Column = GRDDupes.GRD.RootTable.Columns[GRDDupes.GRD.RootTable.Columns.Count - 1];
                    wCondition.ConditionOperator = ConditionOperator.Equal;
                    // For example, rows whose last column holds 1 are shown in blue, and rows
                    // holding 0 keep the default colour.
                    wCondition.Value1 = 1;
                    wCondition.FormatStyle.ForeColor = Color.Blue;
                }
                switch (Result)
                {
                    case global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeNewDupes:
                        ProgramState = ProgramStates.MergeAll;
                        ProgramState1 = ProgramStates.MergeAll;
                        // For these merge modes, the last column is the grouping key. In OnlyDupes
                        // mode it is the second-to-last column instead.
                        GRDDupes.GroupByColumn(ResultTable.Columns.Count - 1);
                        if (GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Count > 0)
                            GRDDupes.GRD.RootTable.FormatConditions.Add(wCondition);
                        break;
                    case global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeClean:
                        ProgramState = ProgramStates.MergeClean;
                        ProgramState1 = ProgramStates.MergeClean;
                        GRDDupes.GroupByColumn(ResultTable.Columns.Count - 1);
                        if (GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Count > 0)
                            GRDDupes.GRD.RootTable.FormatConditions.Add(wCondition);
                        break;
                    case global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeOnlyDupes:
                        ProgramState = ProgramStates.MergeDupes;
                        ProgramState1 = ProgramStates.MergeDupes;
                        GRDDupes.GroupByColumn(ResultTable.Columns.Count - 2);
                        if (GRDDupes.GRD.RootTable != null && GRDDupes.GRD.RootTable.Columns.Count > 0)
                            GRDDupes.GRD.RootTable.FormatConditions.Add(wCondition);
                        break;
                    case global::KS.FuzzyDupesNet.MergeReturnResults.FuzzyMergeNewOnly:
                        ProgramState = ProgramStates.MergeImport;
                        ProgramState1 = ProgramStates.MergeImport;
                        // The new-records-only result is not grouped and gets no blue rule.
                        break;
                }

                // The cursor moves to the first row after grouping, so the grid opens at the top
                // of the result.
                GRDDupes.GRD.MoveFirst();
                EnableControls();
                tabMain.SelectedIndex = 1;
                Program.CursorDefault();
            }
            else
            {
                EnableControls();
            }

            ShowStatus();
            if (!wCancel)
                Program.InfoMsgBox(string.Format(FuzzyDupes.Properties.Resources.FuzzyMergeCompleted, Strings.FormatSekunden2hms(DateTime.Now.Subtract(wStartTime).TotalSeconds)));

            GC.Collect();
            SetProjectEventHandlers();
        }

        #endregion

        #region Requery
        //--------------------------------------------------------------------------------------
        private void RequeryDatabase()
        //--------------------------------------------------------------------------------------
        {
            // Permanent View wiederholen
            if (!Program.Project.IsProjectOpen)
                return;

            // Esc cancels this reload through the main project.
            this.Project2Cancel = Program.Project;
            Program.Project.ReopenProject(MaxRecords());
            // Passing false keeps the result tabs and their states, so a requery does not discard
            // search results.
            OpenDataGridAll(false);
        }
        #endregion

        /// <summary>
        /// The grid's own requery command ends here and reloads through the project with the
        /// current row limit.
        /// </summary>
        private void grdDatabase_AfterRequery()
        {
            RequeryDatabase();
        }

        private void mnuRequeryDatabase_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            RequeryDatabase();
        }

        /// <summary>
        /// Changing tabs recomputes the commands for the new tab and disables Copy until a grid
        /// reports its edit state again.
        /// </summary>
        private void tabMain_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {
            EnableControls();
            UpdateEditMenu(null);
        }

        //--------------------------------------------------------------------------------------
        private void mnuDeleteChecked_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        //--------------------------------------------------------------------------------------
        {
            // Deletes the rows whose delete checkbox is checked in the duplicates grid, either
            // only from a cleaned copy or physically from the database.
            if (!Program.Project.IsProjectOpen)
                return;

            var f1 = new frmDeleteOptions();
            VisualStyleManager1.AddControl(f1, true);
            // The physical option needs delete rights and a key column, the same rule as in
            // mnuDeleteDupes_Click.
            f1.radDeletePhysical.Enabled = (Program.Project.CanDelete && Program.Project.ID != "");
            f1.ShowDialog(this);
            bool bOK = f1.bOK;
            bool bPhysical = false;
            if (bOK)
                bPhysical = f1.radDeletePhysical.Checked;
            f1.Dispose();
            f1 = null;
            if (!bOK)
                return;
            Update();
            GRDDupes.GRD.UpdateData(); // Aktuelle Eingabe in der Datenzeile übernehmen

            if (!bPhysical)  // Execute only Memory Delete
            {
                // A clone of the database table keeps the same schema, so DeleteMemory can match
                // on the ID column, or on _Line# when no ID is set.
                var deleteTable = grdDatabase.DS.Tables[0].Clone();
                for (int iRow = 0; iRow < GRDDupes.GRD.RowCount; iRow++)
                {
                    GridEXRow row = GRDDupes.GRD.GetRow(iRow);
                    // Before this line, UpdateData commits a checkbox that is still being edited;
                    // otherwise the last click would not be counted. Only record rows count,
                    // because group header rows have no flag.
                    if (row.RowType == RowType.Record && row.Cells["FuzzyDupesDeleteFlag"].Value.SafeBool())
                    {
                        // Only the key column of each new row is filled. DeleteMemory compares
                        // nothing else.
                        var keyRow = deleteTable.NewRow();
                        if (Program.Project.ID != "")
                            keyRow[Program.Project.ID] = row.Cells[Program.Project.ID].Value;
                        else
                            keyRow["_Line#"] = row.Cells["_Line#"].Value;
                        deleteTable.Rows.Add(keyRow);
                    }
                }
                DeleteMemory(deleteTable);
                return;
            }

            // Collecting the checked rows can take a while on large results, so the wait cursor
            // covers the loop.
            Program.CursorWait();
            var rows = new System.Collections.ArrayList();
            for (int iRow = 0; iRow < GRDDupes.GRD.RowCount; iRow++)
            {
                GridEXRow row = GRDDupes.GRD.GetRow(iRow);
                if (row.RowType == RowType.Record && row.Cells["FuzzyDupesDeleteFlag"].Value.SafeBool())
                    rows.Add(row);
            }
            Program.CursorDefault();
            // The question shows the number of checked record rows. For example, 12 checked rows
            // replace {0} with 12.
            if (Program.QuestionMsgBox(FuzzyDupes.Properties.Resources.QDeleteNRecorde.Replace("{0}", rows.Count.ToString())) != DialogResult.Yes)
                return;

            EditBase wUDB = Program.Project.GetEditBase();
            ShowStatus(FuzzyDupes.Properties.Resources.Status_DeletingRecords, true);
            if (!wUDB.OpenConnection())
            {
                wUDB.Dispose();
                ShowStatus();
                return;
            }

            int deletedCount = 0;
            // ShowProgress(0) locks the GUI and shows the bar and the Esc hint before the first
            // delete.
            ShowProgress(0);
            int OldPercent = 0;
            int Percent;
            int NTotal = GRDDupes.DS.Tables[0].Rows.Count;
            int processedCount = 0;
            object keyValue = null;
            // Any earlier Esc press is cleared, so only a press during this loop stops it.
            bEscPressed = false;
            foreach (GridEXRow Row in rows)
            {
                // This uses Project.ID without checking it. That is reachable only when physical
                // delete was enabled, which requires a non-empty ID.
                keyValue = Row.Cells[Program.Project.ID].Value;
                try
                {
                    if (wUDB.DeleteRecord(keyValue))
                    {
                        deletedCount++;
                        // The grid row is removed only after the database reports success, and
                        // only successful deletes are counted.
                        Row.Delete();
                    }
                }
                catch (Exception ers)
                {
                    if (MessageBox.Show(this, ers.Message, Program.DialogTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        break;
                }
                processedCount++;
                // The percentage uses every row of the result table as the total, not just the
                // checked rows. The bar can therefore end below 100, and ShowProgress(100) after
                // the loop is what hides it.
                Percent = processedCount * 100 / NTotal;
                // The bar is updated only when the integer percentage changes. For example, with
                // 400 result rows it moves once every four processed rows.
                if (Percent != OldPercent)
                {
                    ShowProgress(Percent);
                    OldPercent = Percent;
                }

                // Esc sets bEscPressed through frmMain_KeyDown (KeyPreview is on). ShowProgress
                // pumps messages, so the key is seen between rows.
                if (bEscPressed) break;
            }
            wUDB.Dispose();
            ShowProgress(100);
            ShowStatus();
            Program.InfoMsgBox(FuzzyDupes.Properties.Resources.NRecordsDeleted.Replace("{0}", deletedCount.ToString()));
        }

        /// <summary>
        /// These keys must match the explorer-bar item keys set in InitializeComponent and used in
        /// EnableControls. Each handler ignores its sender and event arguments, so null is passed.
        /// </summary>
        private void explorerBar1_ItemClick(object sender, Janus.Windows.ExplorerBar.ItemEventArgs e)
        {
            switch (e.Item.Key)
            {
                case "ProjectNew":
                    this.mnuProjectNew_Click(null, null);
                    break;
                case "ProjectOpen":
                    this.mnuProjectOpen_Click(null, null);
                    break;
                case "ProjectEdit":
                    mnuProjectEdit_Click(null, null);
                    break;
                case "DupeSearch":
                    mnuDupeSearch_Click(null, null);
                    break;
                case "FuzzyMerge":
                    mnuFuzzyMerge_Click(null, null);
                    break;
                case "FuzzyMatch":
                    mnuFuzzyMatch_Click(null, null);
                    break;
                case "Unassign":
                    mnuUnassign_Click(null, null);
                    break;
                case "DeleteRecord":
                    mnuDeleteRecord_Click(null, null);
                    break;
                case "DeleteChecked":
                    mnuDeleteChecked_Click(null, null);
                    break;
                case "MakeDeleteList":
                    mnuDeleteList_Click(null, null);
                    break;
                case "DeleteFromList":
                    mnuDeleteDupes_Click(null, null);
                    break;
                case "CleanList":
                    mnuCleanResult_Click(null, null);
                    break;
                case "NegativeMatch":
                    mnuNegativeMatch_Click(null, null);
                    break;
                case "PositiveMatch":
                    mnuPositiveMatch_Click(null, null);
                    break;
                case "Export":
                    this.mnuExport_Click(null, null);
                    break;
                case "Requery":
                    mnuRequeryDatabase_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// A one-shot close: the timer disables itself before Close, which still goes through the
        /// FormClosing save question. The designer sets a 500 ms interval.
        /// </summary>
        private void tmr_close_Tick(object sender, EventArgs e)
        {
            tmr_close.Enabled = false;
            this.Close();
        }

        /// <summary>
        /// Handles progress from the three grids. 0 shows the grid's status text, 100 resets the
        /// status bar, and every value goes to ShowProgress without the Esc hint.
        /// </summary>
        private void GRD_ProgressChange(int PercentDone, string Status)
        {
            // Grid progress cannot be cancelled, so the Esc hint is hidden and ShowProgress is
            // called with CanEscape false.
            if (PercentDone == 0)
            {
                ShowStatus(Status, true);
                StatusBar1.Panels["ESC"].Visible = false;
            }
            else if (PercentDone == 100)
                ShowStatus();

            ShowProgress(PercentDone, false);
        }

        private void mnuNegativeMatch_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The negative match keeps the records of the full table that do not appear among the
            // merge result's unflagged rows.
            MatchAfterImport(global::KS.FuzzyDupesNet.ExactMatchReturnResults.dbResultsNegative);
        }

        private void mnuPositiveMatch_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The positive match keeps the records of the full table that do appear among the
            // merge result's unflagged rows.
            MatchAfterImport(global::KS.FuzzyDupesNet.ExactMatchReturnResults.dbResultsPositive);
        }

        //--------------------------------------------------------------------------------------
        private void MatchAfterImport(KS.FuzzyDupesNet.ExactMatchReturnResults MatchResult)
        //--------------------------------------------------------------------------------------
        {
            // The key column is found the same way as in DeleteMemory: the project ID, or the
            // internal line-number column when no ID is set.
            int keyColumn;
            keyColumn = -1;
            if (Program.Project.ID != "")
            {
                try
                {
                    keyColumn = grdDatabase.DS.Tables[0].Columns[Program.Project.ID].Ordinal;
                }
                catch (Exception)
                {
                    Program.ErrMsgBox("IdentityColumn not found in DataTable.");
                    return;
                }
            }
            else
            {
                try
                {
                    keyColumn = grdDatabase.DS.Tables[0].Columns["_Line#"].Ordinal;
                }
                catch (Exception)
                {
                    Program.ErrMsgBox("_Line# column not found in DataTable.");
                    return;
                }
            }

            DataSet wDS;
            // The same full-data rule as the other long operations: a row-limited or cancelled
            // load is replaced by an unlimited clone.
            if ((MaxRecords() > 0) || Program.Project.Canceled)
            {
                clsProject wProject = Program.Project.Clone(false);
                this.Project2Cancel = wProject;
                if (!wProject.ReopenProject(0))
                {
                    Program.ErrMsgBox("Error reopening the Project");
                    return;
                }
                wDS = wProject.UDB.DS;
            }
            else
            {
                wDS = Program.Project.UDB.DS;
                this.Project2Cancel = Program.Project;
            }

            ShowStatus(FuzzyDupes.Properties.Resources.Status_FuzzyMatchRunning, true);

            var FD = new KS.FuzzyDupesNet.FuzzyDupes();
            LicenseFD(FD);
            // The last column of a merge result is the flag that ExactMatch filters on. Only rows
            // whose flag is 0 are copied into wNew and compared against the full table.
            int dupeFlagColumn = GRDDupes.DS.Tables[0].Columns.Count - 1;
            DataTable wNew = null;
            try
            {
                // Clone copies only the schema of the merge result. Matching rows are then copied
                // in through their value arrays.
                wNew = GRDDupes.DS.Tables[0].Clone();
                foreach (DataRow row in GRDDupes.DS.Tables[0].Rows)
                {
                    if (row[dupeFlagColumn].SafeInt() == 0)
                        wNew.Rows.Add(row.ItemArray);
                }
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
                ShowStatus();
                return;
            }

            DataTable wResult = null;
            EnableGUI(false);
            bool wCancel = true;
            try
            {
                // One key index is passed for both tables, so the merge result must keep the key
                // at the same ordinal as the database table.
                wResult = FD.ExactMatch(wDS.Tables[0], wNew, keyColumn, MatchResult);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                    Program.ErrMsgBox(ex.InnerException.Message);
                else
                    Program.ErrMsgBox(ex.Message);
                EnableControls();
                ShowStatus();
                return;
            }
            finally
            {
                if (FD != null)
                {
                    wCancel = FD.Canceled;
                    FD.Dispose();
                    FD = null;
                }
                EnableGUI(true);
                Update();
            }
            // The filtered copy is only needed for the comparison and is released once the engine
            // has finished.
            if (wNew != null)
                wNew.Dispose();

            if (wCancel || wResult == null)
            {
                ShowStatus();
                return;
            }

            wDS = null;
            GC.Collect();

            // The line-number column is internal and is not shown in the result list.
            if (wResult.Columns.Contains("_Line#"))
                wResult.Columns.Remove("_Line#");

            ShowStatus(FuzzyDupes.Properties.Resources.StatusShowData, true);

            var wResultDS = new DataSet();
            wResultDS.Tables.Add(wResult);
            tabMain.TabPages[2].Text = FuzzyDupes.Properties.Resources.CleanData;
            grdDeleteList.SetDataset(wResultDS);
            grdDeleteList.SetSelectable();
            // Both match kinds share the MatchResult title. They differ only in the state that
            // EnableControls and UpdateProgramStatus read.
            switch (MatchResult)
            {
                case global::KS.FuzzyDupesNet.ExactMatchReturnResults.dbResultsNegative:
                    ProgramState = ProgramStates.MatchNegativeAfterMerge;
                    ProgramState2 = ProgramStates.MatchNegativeAfterMerge;
                    grdDeleteList.Title = FuzzyDupes.Properties.Resources.MatchResult;
                    break;
                case global::KS.FuzzyDupesNet.ExactMatchReturnResults.dbResultsPositive:
                    ProgramState = ProgramStates.MatchPositiveAfterMerge;
                    ProgramState2 = ProgramStates.MatchPositiveAfterMerge;
                    grdDeleteList.Title = FuzzyDupes.Properties.Resources.MatchResult;
                    break;
            }
            grdDeleteList.Title2 = "";

            EnableControls();
            this.tabMain.SelectedIndex = 2;
            ShowStatus();
        }

        private void mnuEditCopy_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Copy goes to the control that last reported its edit state. Nothing happens before
            // any grid has reported.
            if (LastEditControl != null)
                LastEditControl.Copy();
        }

        private void UpdateEditMenu(ISupportsEdit sender)
        {
            // A null sender, as sent on a tab change, disables Copy. Otherwise Copy follows the
            // control's CanCopy.
            if (sender == null)
                mnuEditCopy.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            else
                mnuEditCopy.Enabled = Program.JanusBool(sender.CanCopy);
            // Copy acts on the control that last reported edit state. A null sender, as on a tab
            // change, disables Copy.
            LastEditControl = sender;
        }

        private void GRDDupes_CustomDeleteConfirm(ref DialogResult Result)
        {
            // Confirmation is given in advance by the callers' own questions, so the grid's
            // built-in prompt is skipped.
            Result = DialogResult.Yes;
        }


        #region "Check-Handling"

        private void mnuCheckAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Checking all rows marks every record of the current result for deletion, so the user
            // is asked first.
            if (Program.QuestionMsgBox(Properties.Resources.CheckRowsQuestion) != DialogResult.Yes)
                return;

            CheckDupes(true);
        }

        private void mnuUncheckAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (Program.QuestionMsgBox(Properties.Resources.UncheckRowsQuestion) != DialogResult.Yes)
                return;

            CheckDupes(false);
        }

        private void CheckDupes(bool bOn)
        {
            if (GRDDupes.GRD.RootTable == null)
                return;

            ShowStatus(Properties.Resources.CheckingRows, true);
            try
            {
                clsGridRowEnumerator MyEnum = new clsGridRowEnumerator();
                // All rows of the grid are walked, not only the visible or selected ones.
                MyEnum.InitRead(this.GRDDupes, clsGridRowEnumerator.GridReaderModes.AllRows);
                DataRow iRow;
                while (!MyEnum.EOF)
                {
                    iRow = MyEnum.Read();
                    // Match and merge results have no delete-flag column, so their rows are
                    // skipped.
                    if (iRow.Table.Columns.Contains("FuzzyDupesDeleteFlag"))
                        iRow["FuzzyDupesDeleteFlag"] = bOn;
                }
            }
            catch (Exception ex)
            {
                // An error stops the loop, and rows already changed keep their new value.
                Program.ErrMsgBox(ex.Message);
            }

            // The DataRows were changed directly, so the grid is refetched to show the new
            // checkbox values.
            GRDDupes.GRD.Refetch();
            ShowStatus();

        }

        #endregion

        private void grdDupes_DrawGridArea(object sender, DrawGridAreaEventArgs e)
        {
            if (e.Column.Key == "FuzzyMatchFactor")
            {
                // SafeDouble turns a missing or unreadable value into a number, so every row can
                // be drawn.
                double f = e.Row.Cells["FuzzyMatchFactor"].Value.SafeDouble();

                // The background is painted first, so the bar and text are drawn on top of the
                // normal cell background.
                e.PaintBackground();
                SolidBrush brush = new SolidBrush(Color.LightGreen);
                try
                {
                    Rectangle barRect, textRect;
                    barRect = new Rectangle(e.Bounds.Location, e.Bounds.Size);
                    // The bar is inset 4 pixels on each side, so it does not touch the cell
                    // borders.
                    barRect.Inflate(-4, -4);
                    // Bar width scales the match factor between the last search threshold and
                    // 100%. With a threshold of 0.9 and f = 0.95, the factor is 1 - 0.05/0.1 =
                    // 0.5, so the bar fills half the inset cell. At f = 1 it fills the whole cell,
                    // and at f = 0.9 it has no width.
                    barRect.Width = (int)(barRect.Width * (1 - (1 - f) / (1 - LastDupeSearchThreshold)));
                    e.Graphics.FillRectangle(brush, barRect);
                    textRect = new Rectangle(e.Bounds.Location, e.Bounds.Size);
                    // The text uses the full cell bounds over the bar. For example, 0.953 is drawn
                    // as "95.3%" and 1 as "100%".
                    e.Graphics.DrawString(f.ToString("#0.##%"), e.Font, e.ForeBrush, textRect, e.StringFormat);
                }
                catch { }
                // The brush is created once per cell and disposed after drawing, even when drawing
                // failed.
                brush.Dispose();
                // Handled stops the grid's default drawing, which would otherwise paint over the
                // bar.
                e.Handled = true;
            }
        }

        #region "GUIStyle-Helpers..."

        /// <summary>
        /// Reads a value from the program's settings store. Style settings are kept in the same
        /// place as the window settings.
        /// </summary>
        public object GetRegValue(string regkey, object defaultValue)
        {
            return Program.GetMySetting(regkey, defaultValue);
        }

        public void SaveRegValue(string regkey, object value)
        {
            Program.SaveMySetting(regkey, value);
        }

        public string GetCurrentGUIStyle()
        {
            // The style is read under GUIStyleV8 with Studio2010 as the default. Reading also
            // updates Program.CurrentGUIStyle, so it always holds the style last read or set.
            Program.CurrentGUIStyle = Program.GetMySetting("GUIStyleV8", "Studio2010").SafeString();
            return Program.CurrentGUIStyle;
        }

        public void SetCurrentGUIStyle(string style)
        {
            // The new style is set in memory and saved under the same key that GetCurrentGUIStyle
            // reads.
            Program.CurrentGUIStyle = style;
            Program.SaveMySetting("GUIStyleV8", Program.CurrentGUIStyle);
        }



        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager1;
        private Janus.Windows.UI.Dock.UIPanel uiPanel3;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel3Container;
        /// <summary>
        /// The status bar panels are found by key ("Status", "Progress", "ESC", "DB", "BitMode"),
        /// except for the status text, which is panel 0 by index.
        /// </summary>
        private Janus.Windows.UI.StatusBar.UIStatusBar StatusBar1;
        /// <summary>
        /// The page order is fixed: data, duplicates, list. CurrentGrid, EnableControls and
        /// UpdateProgramStatus depend on these indices.
        /// </summary>
        private Janus.Windows.UI.Tab.UITab tabMain;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage2;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage3;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        /// <summary>
        /// Holds every command. Click handlers are attached only to the unsuffixed commands, and
        /// the suffixed ones are placements of the same keys in menus and bars.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager1;
        private Janus.Windows.UI.CommandBars.UICommandBar MainMenu;
        private Janus.Windows.UI.CommandBars.UICommandBar Toolbar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommand mnuFile;
        private Janus.Windows.UI.CommandBars.UICommand mnuView;
        private Janus.Windows.UI.CommandBars.UICommand mnuDupes;
        /// <summary>
        /// Commands ending in 1 or 2 are created with an existing command's key. They place that
        /// command in the main menu, toolbar or context menu without handlers of their own.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand mnuFile1;
        private Janus.Windows.UI.CommandBars.UICommand mnuView1;
        private Janus.Windows.UI.CommandBars.UICommand mnuDupes1;
        private Janus.Windows.UI.CommandBars.UICommand mnuReview1;
        private Janus.Windows.UI.CommandBars.UICommand mnuExtras1;
        private Janus.Windows.UI.CommandBars.UICommand mnuHelp1;
        private Janus.Windows.UI.CommandBars.UICommand mnuReview;
        private Janus.Windows.UI.CommandBars.UICommand mnuExtras;
        private Janus.Windows.UI.CommandBars.UICommand mnuHelp;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectNew;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectOpen;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectSave;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectSaveAs;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectNew1;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectOpen1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectSave1;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectSaveAs1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectEdit1;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectClose1;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand mnuExit1;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectEdit;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectClose;
        private Janus.Windows.UI.CommandBars.UICommand mnuExit;
        private Janus.Windows.UI.CommandBars.UICommand mnuSelectAll;
        private Janus.Windows.UI.CommandBars.UICommand mnuSelectInvert;
        private Janus.Windows.UI.CommandBars.UICommand mnuSelectColumns;
        private Janus.Windows.UI.CommandBars.UICommand mnuPrint;
        private Janus.Windows.UI.CommandBars.UICommand mnuSelectAll1;
        private Janus.Windows.UI.CommandBars.UICommand mnuSelectInvert1;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand mnuSelectColumns1;
        private Janus.Windows.UI.CommandBars.UICommand Separator5;
        private Janus.Windows.UI.CommandBars.UICommand mnuPrint1;
        private Janus.Windows.UI.CommandBars.UICommand mnuExport1;
        private Janus.Windows.UI.CommandBars.UICommand mnuExport;
        private Janus.Windows.UI.CommandBars.UICommand mnuDupeSearch;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteList;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteDupes;
        private Janus.Windows.UI.CommandBars.UICommand mnuCleanResult;
        private Janus.Windows.UI.CommandBars.UICommand mnuFuzzyMerge;
        private Janus.Windows.UI.CommandBars.UICommand mnuDupeSearch1;
        private Janus.Windows.UI.CommandBars.UICommand Separator6;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteList1;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteDupes1;
        private Janus.Windows.UI.CommandBars.UICommand Separator7;
        private Janus.Windows.UI.CommandBars.UICommand mnuCleanResult1;
        private Janus.Windows.UI.CommandBars.UICommand Separator8;
        private Janus.Windows.UI.CommandBars.UICommand mnuFuzzyMerge1;
        private Janus.Windows.UI.CommandBars.UICommand mnuFuzzyMatch1;
        private Janus.Windows.UI.CommandBars.UICommand mnuFuzzyMatch;
        private Janus.Windows.UI.CommandBars.UICommand mnuUnassign1;
        private Janus.Windows.UI.CommandBars.UICommand Separator9;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteRecord1;
        private Janus.Windows.UI.CommandBars.UICommand mnuOnlineHelp1;
        private Janus.Windows.UI.CommandBars.UICommand Separator10;
        private Janus.Windows.UI.CommandBars.UICommand mnuWebsite1;
        private Janus.Windows.UI.CommandBars.UICommand mnuAbout1;
        private Janus.Windows.UI.CommandBars.UICommand mnuUnassign;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteRecord;
        private Janus.Windows.UI.CommandBars.UICommand mnuOptions;
        private Janus.Windows.UI.CommandBars.UICommand mnuOnlineHelp;
        private Janus.Windows.UI.CommandBars.UICommand mnuWebsite;
        private Janus.Windows.UI.CommandBars.UICommand mnuAbout;
        /// <summary>
        /// The image list shared by the menus, explorer bar and status bar. Image 18 is the wait
        /// icon that ShowStatus uses.
        /// </summary>
        private System.Windows.Forms.ImageList imlMenus;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectNew2;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectOpen2;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectSave2;
        private Janus.Windows.UI.CommandBars.UICommand mnuProjectEdit2;
        private Janus.Windows.UI.CommandBars.UICommand Separator11;
        private Janus.Windows.UI.CommandBars.UICommand mnuDupeSearch2;
        private Janus.Windows.UI.CommandBars.UICommand Separator12;
        private Janus.Windows.UI.CommandBars.UICommand mnuOnlineHelp2;
        /// <summary>
        /// The data tab's grid, bound to the project's DataSet. Its row limit is saved and restored
        /// as the MaxRecords setting.
        /// </summary>
        private VALSANO.GridMain.KSGridMain grdDatabase;
        /// <summary>
        /// The result grid for dupe search, fuzzy match and fuzzy merge. Its DataSet is replaced on
        /// each run.
        /// </summary>
        private VALSANO.GridMain.KSGridMain GRDDupes;
        private Janus.Windows.UI.CommandBars.UICommand mnuExport2;
        private Janus.Windows.UI.CommandBars.UICommand mnuNormalDesigner1;
        private Janus.Windows.UI.CommandBars.UICommand Separator13;
        private Janus.Windows.UI.CommandBars.UICommand mnuNormalDesigner;
        /// <summary>
        /// Holds the icoDelete and icoKey header images for the delete-flag column and the
        /// project's key column.
        /// </summary>
        private System.Windows.Forms.ImageList imlDupeGrid;
        private Janus.Windows.UI.CommandBars.UICommand mnuRegister;
        private Janus.Windows.UI.CommandBars.UICommand mnuNormalDesigner2;
        private Janus.Windows.UI.CommandBars.UICommand Separator14;
        /// <summary>
        /// The context menu of the duplicates grid, with unassign, delete record, check all and
        /// uncheck all.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UIContextMenu ctxDupes;
        private Janus.Windows.UI.CommandBars.UICommand mnuUnassign2;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteRecord2;
        /// <summary>
        /// The list tab's grid. It shows delete lists, clean lists, cleaned data and exact-match
        /// results.
        /// </summary>
        private VALSANO.GridMain.KSGridMain grdDeleteList;
        /// <summary>
        /// Its entries are added at run time by frmMain_Load, one per language code.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand mnuLanguage;
        private Janus.Windows.UI.CommandBars.UICommand mnuLanguage1;
        private Janus.Windows.UI.CommandBars.UICommand mnuRegister1;
        private Janus.Windows.UI.CommandBars.UICommand mnuRequeryDatabase1;
        private Janus.Windows.UI.CommandBars.UICommand Separator15;
        private Janus.Windows.UI.CommandBars.UICommand mnuRequeryDatabase;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteChecked1;
        private Janus.Windows.UI.CommandBars.UICommand mnuDeleteChecked;
        private Janus.Windows.UI.CommandBars.UICommand Separator16;
        private Janus.Windows.UI.Dock.UIPanel uiPanel0;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel0Container;
        /// <summary>
        /// Its items mirror the menu commands by key. EnableControls shows or hides each item and
        /// group from the commands' enabled state.
        /// </summary>
        private Janus.Windows.ExplorerBar.ExplorerBar explorerBar1;
        /// <summary>
        /// The close timer, handled by tmr_close_Tick with a 500 ms interval.
        /// </summary>
        private System.Windows.Forms.Timer tmr_close;
        private Janus.Windows.UI.CommandBars.UICommand mnuNegativeMatch1;
        private Janus.Windows.UI.CommandBars.UICommand mnuPositiveMatch1;
        private Janus.Windows.UI.CommandBars.UICommand Separator17;
        private Janus.Windows.UI.CommandBars.UICommand mnuNegativeMatch;
        private Janus.Windows.UI.CommandBars.UICommand mnuPositiveMatch;
        private Janus.Windows.UI.CommandBars.UICommand mnuGUIStyles;
        private Janus.Windows.UI.CommandBars.UICommand mnuGUIStyles1;
        private Janus.Windows.UI.CommandBars.UICommand Separator18;
        private Janus.Windows.UI.CommandBars.UICommand mnuEditCopy;
        private Janus.Windows.UI.CommandBars.UICommand mnuEditCopy1;
        /// <summary>
        /// Started on the first activation and handled by timer_startup_Tick, which disables it at
        /// once.
        /// </summary>
        private System.Windows.Forms.Timer timer_startup;
        private Janus.Windows.UI.CommandBars.UICommand mnuCheckAll;
        private Janus.Windows.UI.CommandBars.UICommand mnuUncheckAll;
        private Janus.Windows.UI.CommandBars.UICommand Separator19;
        private Janus.Windows.UI.CommandBars.UICommand mnuCheckAll1;
        private Janus.Windows.UI.CommandBars.UICommand mnuUncheckAll1;
        private VALSANO.UniversalDB.DBImport dbImport1;

        /// <summary>
        /// The container holds the timers, image lists and managers created with it, so disposing
        /// it releases them with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the docking panels, the three tab pages with their grids, the command bars and
        /// the explorer bar, and wires the handlers. It also turns on KeyPreview, which
        /// frmMain_KeyDown relies on to see Esc.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.ExplorerBar.ExplorerBarGroup explorerBarGroup1 = new Janus.Windows.ExplorerBar.ExplorerBarGroup();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem1 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem2 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem3 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarGroup explorerBarGroup2 = new Janus.Windows.ExplorerBar.ExplorerBarGroup();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem4 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem5 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem6 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarGroup explorerBarGroup3 = new Janus.Windows.ExplorerBar.ExplorerBarGroup();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem7 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem8 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarGroup explorerBarGroup4 = new Janus.Windows.ExplorerBar.ExplorerBarGroup();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem9 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem10 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem11 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem12 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem13 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem14 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarGroup explorerBarGroup5 = new Janus.Windows.ExplorerBar.ExplorerBarGroup();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem15 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.ExplorerBar.ExplorerBarItem explorerBarItem16 = new Janus.Windows.ExplorerBar.ExplorerBarItem();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel1 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel2 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel3 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel4 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel5 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.uiPanel0 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel0Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.explorerBar1 = new Janus.Windows.ExplorerBar.ExplorerBar();
            this.imlMenus = new System.Windows.Forms.ImageList(this.components);
            this.uiPanel3 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel3Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.tabMain = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.grdDatabase = new VALSANO.GridMain.KSGridMain();
            this.uiTabPage2 = new Janus.Windows.UI.Tab.UITabPage();
            this.GRDDupes = new VALSANO.GridMain.KSGridMain();
            this.uiTabPage3 = new Janus.Windows.UI.Tab.UITabPage();
            this.grdDeleteList = new VALSANO.GridMain.KSGridMain();
            this.StatusBar1 = new Janus.Windows.UI.StatusBar.UIStatusBar();
            this.uiCommandManager1 = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.MainMenu = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.mnuFile1 = new Janus.Windows.UI.CommandBars.UICommand("mnuFile");
            this.mnuView1 = new Janus.Windows.UI.CommandBars.UICommand("mnuView");
            this.mnuDupes1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDupes");
            this.mnuReview1 = new Janus.Windows.UI.CommandBars.UICommand("mnuReview");
            this.mnuExtras1 = new Janus.Windows.UI.CommandBars.UICommand("mnuExtras");
            this.mnuHelp1 = new Janus.Windows.UI.CommandBars.UICommand("mnuHelp");
            this.Toolbar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.mnuProjectNew2 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectNew");
            this.mnuProjectOpen2 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectOpen");
            this.mnuProjectSave2 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectSave");
            this.mnuProjectEdit2 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectEdit");
            this.Separator11 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDupeSearch2 = new Janus.Windows.UI.CommandBars.UICommand("mnuDupeSearch");
            this.mnuNormalDesigner2 = new Janus.Windows.UI.CommandBars.UICommand("mnuNormalDesigner");
            this.Separator14 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuEditCopy1 = new Janus.Windows.UI.CommandBars.UICommand("mnuEditCopy");
            this.mnuExport2 = new Janus.Windows.UI.CommandBars.UICommand("mnuExport");
            this.Separator12 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuOnlineHelp2 = new Janus.Windows.UI.CommandBars.UICommand("mnuOnlineHelp");
            this.mnuFile = new Janus.Windows.UI.CommandBars.UICommand("mnuFile");
            this.mnuProjectNew1 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectNew");
            this.mnuProjectOpen1 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectOpen");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuProjectSave1 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectSave");
            this.mnuProjectSaveAs1 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectSaveAs");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuProjectEdit1 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectEdit");
            this.mnuProjectClose1 = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectClose");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuExit1 = new Janus.Windows.UI.CommandBars.UICommand("mnuExit");
            this.mnuView = new Janus.Windows.UI.CommandBars.UICommand("mnuView");
            this.mnuRequeryDatabase1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRequeryDatabase");
            this.Separator15 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuSelectAll1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectAll");
            this.mnuSelectInvert1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectInvert");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuSelectColumns1 = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectColumns");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuPrint1 = new Janus.Windows.UI.CommandBars.UICommand("mnuPrint");
            this.mnuExport1 = new Janus.Windows.UI.CommandBars.UICommand("mnuExport");
            this.mnuDupes = new Janus.Windows.UI.CommandBars.UICommand("mnuDupes");
            this.mnuDupeSearch1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDupeSearch");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDeleteChecked1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteChecked");
            this.Separator16 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDeleteList1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteList");
            this.mnuDeleteDupes1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteDupes");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuCleanResult1 = new Janus.Windows.UI.CommandBars.UICommand("mnuCleanResult");
            this.Separator8 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuFuzzyMerge1 = new Janus.Windows.UI.CommandBars.UICommand("mnuFuzzyMerge");
            this.mnuNegativeMatch1 = new Janus.Windows.UI.CommandBars.UICommand("mnuNegativeMatch");
            this.mnuPositiveMatch1 = new Janus.Windows.UI.CommandBars.UICommand("mnuPositiveMatch");
            this.Separator17 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuFuzzyMatch1 = new Janus.Windows.UI.CommandBars.UICommand("mnuFuzzyMatch");
            this.mnuReview = new Janus.Windows.UI.CommandBars.UICommand("mnuReview");
            this.mnuUnassign1 = new Janus.Windows.UI.CommandBars.UICommand("mnuUnassign");
            this.Separator9 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuDeleteRecord1 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteRecord");
            this.mnuExtras = new Janus.Windows.UI.CommandBars.UICommand("mnuExtras");
            this.mnuNormalDesigner1 = new Janus.Windows.UI.CommandBars.UICommand("mnuNormalDesigner");
            this.Separator13 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuLanguage1 = new Janus.Windows.UI.CommandBars.UICommand("mnuLanguage");
            this.mnuGUIStyles1 = new Janus.Windows.UI.CommandBars.UICommand("mnuGUIStyles");
            this.Separator18 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuRegister1 = new Janus.Windows.UI.CommandBars.UICommand("mnuRegister");
            this.mnuHelp = new Janus.Windows.UI.CommandBars.UICommand("mnuHelp");
            this.mnuOnlineHelp1 = new Janus.Windows.UI.CommandBars.UICommand("mnuOnlineHelp");
            this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuWebsite1 = new Janus.Windows.UI.CommandBars.UICommand("mnuWebsite");
            this.mnuAbout1 = new Janus.Windows.UI.CommandBars.UICommand("mnuAbout");
            this.mnuProjectNew = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectNew");
            this.mnuProjectOpen = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectOpen");
            this.mnuProjectSave = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectSave");
            this.mnuProjectSaveAs = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectSaveAs");
            this.mnuProjectEdit = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectEdit");
            this.mnuProjectClose = new Janus.Windows.UI.CommandBars.UICommand("mnuProjectClose");
            this.mnuExit = new Janus.Windows.UI.CommandBars.UICommand("mnuExit");
            this.mnuSelectAll = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectAll");
            this.mnuSelectInvert = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectInvert");
            this.mnuSelectColumns = new Janus.Windows.UI.CommandBars.UICommand("mnuSelectColumns");
            this.mnuPrint = new Janus.Windows.UI.CommandBars.UICommand("mnuPrint");
            this.mnuExport = new Janus.Windows.UI.CommandBars.UICommand("mnuExport");
            this.mnuDupeSearch = new Janus.Windows.UI.CommandBars.UICommand("mnuDupeSearch");
            this.mnuDeleteList = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteList");
            this.mnuDeleteDupes = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteDupes");
            this.mnuCleanResult = new Janus.Windows.UI.CommandBars.UICommand("mnuCleanResult");
            this.mnuFuzzyMerge = new Janus.Windows.UI.CommandBars.UICommand("mnuFuzzyMerge");
            this.mnuFuzzyMatch = new Janus.Windows.UI.CommandBars.UICommand("mnuFuzzyMatch");
            this.mnuUnassign = new Janus.Windows.UI.CommandBars.UICommand("mnuUnassign");
            this.mnuDeleteRecord = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteRecord");
            this.mnuOptions = new Janus.Windows.UI.CommandBars.UICommand("mnuOptions");
            this.mnuOnlineHelp = new Janus.Windows.UI.CommandBars.UICommand("mnuOnlineHelp");
            this.mnuWebsite = new Janus.Windows.UI.CommandBars.UICommand("mnuWebsite");
            this.mnuAbout = new Janus.Windows.UI.CommandBars.UICommand("mnuAbout");
            this.mnuNormalDesigner = new Janus.Windows.UI.CommandBars.UICommand("mnuNormalDesigner");
            this.mnuRegister = new Janus.Windows.UI.CommandBars.UICommand("mnuRegister");
            this.mnuLanguage = new Janus.Windows.UI.CommandBars.UICommand("mnuLanguage");
            this.mnuRequeryDatabase = new Janus.Windows.UI.CommandBars.UICommand("mnuRequeryDatabase");
            this.mnuDeleteChecked = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteChecked");
            this.mnuNegativeMatch = new Janus.Windows.UI.CommandBars.UICommand("mnuNegativeMatch");
            this.mnuPositiveMatch = new Janus.Windows.UI.CommandBars.UICommand("mnuPositiveMatch");
            this.mnuGUIStyles = new Janus.Windows.UI.CommandBars.UICommand("mnuGUIStyles");
            this.mnuEditCopy = new Janus.Windows.UI.CommandBars.UICommand("mnuEditCopy");
            this.mnuCheckAll = new Janus.Windows.UI.CommandBars.UICommand("mnuCheckAll");
            this.mnuUncheckAll = new Janus.Windows.UI.CommandBars.UICommand("mnuUncheckAll");
            this.ctxDupes = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.mnuUnassign2 = new Janus.Windows.UI.CommandBars.UICommand("mnuUnassign");
            this.mnuDeleteRecord2 = new Janus.Windows.UI.CommandBars.UICommand("mnuDeleteRecord");
            this.Separator19 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.mnuCheckAll1 = new Janus.Windows.UI.CommandBars.UICommand("mnuCheckAll");
            this.mnuUncheckAll1 = new Janus.Windows.UI.CommandBars.UICommand("mnuUncheckAll");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.imlDupeGrid = new System.Windows.Forms.ImageList(this.components);
            this.tmr_close = new System.Windows.Forms.Timer(this.components);
            this.timer_startup = new System.Windows.Forms.Timer(this.components);
            this.dbImport1 = new VALSANO.UniversalDB.DBImport();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
            this.uiPanel0.SuspendLayout();
            this.uiPanel0Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel3)).BeginInit();
            this.uiPanel3.SuspendLayout();
            this.uiPanel3Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            this.uiTabPage2.SuspendLayout();
            this.uiTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Toolbar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxDupes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiPanelManager1
            // 
            this.uiPanelManager1.ContainerControl = this;
            this.uiPanelManager1.DefaultPanelSettings.CaptionDoubleClickAction = Janus.Windows.UI.Dock.CaptionDoubleClickAction.None;
            this.uiPanelManager1.DefaultPanelSettings.CloseButtonVisible = ((bool)(resources.GetObject("uiPanelManager1.DefaultPanelSettings.CloseButtonVisible")));
            this.uiPanel0.Id = new System.Guid("ba2e79b7-7689-49a8-a4c6-0e5e58fb7513");
            this.uiPanelManager1.Panels.Add(this.uiPanel0);
            this.uiPanel3.Id = new System.Guid("653aae24-fcc2-4049-843e-91fdbf8071fd");
            this.uiPanelManager1.Panels.Add(this.uiPanel3);
            // 
            // Design Time Panel Info:
            // 
            this.uiPanelManager1.BeginPanelInfo();
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("ba2e79b7-7689-49a8-a4c6-0e5e58fb7513"), Janus.Windows.UI.Dock.PanelDockStyle.Left, new System.Drawing.Size(179, 411), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("653aae24-fcc2-4049-843e-91fdbf8071fd"), Janus.Windows.UI.Dock.PanelDockStyle.Fill, new System.Drawing.Size(447, 411), true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("0953af00-c0e6-4482-97cd-cdbd01461671"), Janus.Windows.UI.Dock.PanelGroupStyle.OutlookNavigator, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("8f374a4b-b97b-4add-826a-ca27ffd0639b"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("53380060-dec3-427f-a235-8af1a10ddf7a"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("653aae24-fcc2-4049-843e-91fdbf8071fd"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("d0563744-8986-4d7e-8f74-fb2ab5a5df8e"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("ba2e79b7-7689-49a8-a4c6-0e5e58fb7513"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.EndPanelInfo();
            // 
            // uiPanel0
            // 
            this.uiPanel0.InnerContainer = this.uiPanel0Container;
            resources.ApplyResources(this.uiPanel0, "uiPanel0");
            this.uiPanel0.Name = "uiPanel0";
            // 
            // uiPanel0Container
            // 
            this.uiPanel0Container.Controls.Add(this.explorerBar1);
            resources.ApplyResources(this.uiPanel0Container, "uiPanel0Container");
            this.uiPanel0Container.Name = "uiPanel0Container";
            // 
            // explorerBar1
            // 
            this.explorerBar1.BorderStyle = Janus.Windows.ExplorerBar.BorderStyle.None;
            resources.ApplyResources(this.explorerBar1, "explorerBar1");
            explorerBarItem1.ImageIndex = 0;
            explorerBarItem1.Key = "ProjectNew";
            resources.ApplyResources(explorerBarItem1, "explorerBarItem1");
            explorerBarItem2.ImageIndex = 1;
            explorerBarItem2.Key = "ProjectOpen";
            resources.ApplyResources(explorerBarItem2, "explorerBarItem2");
            explorerBarItem3.ImageIndex = 3;
            explorerBarItem3.Key = "ProjectEdit";
            resources.ApplyResources(explorerBarItem3, "explorerBarItem3");
            explorerBarGroup1.Items.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarItem[] {
            explorerBarItem1,
            explorerBarItem2,
            explorerBarItem3});
            explorerBarGroup1.Key = "grpProject";
            resources.ApplyResources(explorerBarGroup1, "explorerBarGroup1");
            explorerBarItem4.ImageIndex = 4;
            explorerBarItem4.Key = "DupeSearch";
            resources.ApplyResources(explorerBarItem4, "explorerBarItem4");
            explorerBarItem5.ImageIndex = 12;
            explorerBarItem5.Key = "FuzzyMerge";
            resources.ApplyResources(explorerBarItem5, "explorerBarItem5");
            explorerBarItem6.ImageIndex = 13;
            explorerBarItem6.Key = "FuzzyMatch";
            resources.ApplyResources(explorerBarItem6, "explorerBarItem6");
            explorerBarGroup2.Items.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarItem[] {
            explorerBarItem4,
            explorerBarItem5,
            explorerBarItem6});
            explorerBarGroup2.Key = "grpDupeSearch";
            resources.ApplyResources(explorerBarGroup2, "explorerBarGroup2");
            explorerBarItem7.ImageIndex = 11;
            explorerBarItem7.Key = "Unassign";
            resources.ApplyResources(explorerBarItem7, "explorerBarItem7");
            explorerBarItem8.ImageIndex = 9;
            explorerBarItem8.Key = "DeleteRecord";
            resources.ApplyResources(explorerBarItem8, "explorerBarItem8");
            explorerBarGroup3.Items.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarItem[] {
            explorerBarItem7,
            explorerBarItem8});
            explorerBarGroup3.Key = "grpReview";
            resources.ApplyResources(explorerBarGroup3, "explorerBarGroup3");
            explorerBarItem9.Key = "DeleteChecked";
            resources.ApplyResources(explorerBarItem9, "explorerBarItem9");
            explorerBarItem10.Key = "MakeDeleteList";
            resources.ApplyResources(explorerBarItem10, "explorerBarItem10");
            explorerBarItem11.Key = "DeleteFromList";
            resources.ApplyResources(explorerBarItem11, "explorerBarItem11");
            explorerBarItem12.Key = "CleanList";
            resources.ApplyResources(explorerBarItem12, "explorerBarItem12");
            explorerBarItem13.Key = "NegativeMatch";
            resources.ApplyResources(explorerBarItem13, "explorerBarItem13");
            explorerBarItem14.Key = "PositiveMatch";
            resources.ApplyResources(explorerBarItem14, "explorerBarItem14");
            explorerBarGroup4.Items.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarItem[] {
            explorerBarItem9,
            explorerBarItem10,
            explorerBarItem11,
            explorerBarItem12,
            explorerBarItem13,
            explorerBarItem14});
            explorerBarGroup4.Key = "grpDelete";
            resources.ApplyResources(explorerBarGroup4, "explorerBarGroup4");
            explorerBarItem15.ImageIndex = 14;
            explorerBarItem15.Key = "Requery";
            resources.ApplyResources(explorerBarItem15, "explorerBarItem15");
            explorerBarItem16.ImageIndex = 5;
            explorerBarItem16.Key = "Export";
            resources.ApplyResources(explorerBarItem16, "explorerBarItem16");
            explorerBarGroup5.Items.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarItem[] {
            explorerBarItem15,
            explorerBarItem16});
            explorerBarGroup5.Key = "grpExport";
            resources.ApplyResources(explorerBarGroup5, "explorerBarGroup5");
            this.explorerBar1.Groups.AddRange(new Janus.Windows.ExplorerBar.ExplorerBarGroup[] {
            explorerBarGroup1,
            explorerBarGroup2,
            explorerBarGroup3,
            explorerBarGroup4,
            explorerBarGroup5});
            this.explorerBar1.ImageList = this.imlMenus;
            this.explorerBar1.Name = "explorerBar1";
            this.explorerBar1.VisualStyle = Janus.Windows.ExplorerBar.VisualStyle.Office2007;
            this.explorerBar1.WatermarkImage.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.explorerBar1.WatermarkImage.WashColor = System.Drawing.Color.White;
            this.explorerBar1.ItemClick += new Janus.Windows.ExplorerBar.ItemEventHandler(this.explorerBar1_ItemClick);
            // 
            // imlMenus
            // 
            this.imlMenus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlMenus.ImageStream")));
            this.imlMenus.TransparentColor = System.Drawing.Color.Transparent;
            this.imlMenus.Images.SetKeyName(0, "051-doc_star.ico");
            this.imlMenus.Images.SetKeyName(1, "folder.ico");
            this.imlMenus.Images.SetKeyName(2, "save_0.ico");
            this.imlMenus.Images.SetKeyName(3, "property_sheet.ico");
            this.imlMenus.Images.SetKeyName(4, "DupeSearch2_256.ico");
            this.imlMenus.Images.SetKeyName(5, "list-Export_true.ico");
            this.imlMenus.Images.SetKeyName(6, "help2.ico");
            this.imlMenus.Images.SetKeyName(7, "Normalize.ico");
            this.imlMenus.Images.SetKeyName(8, "delete.ico");
            this.imlMenus.Images.SetKeyName(9, "deleteRecord_True.ico");
            this.imlMenus.Images.SetKeyName(10, "UnassignRecord.ico");
            this.imlMenus.Images.SetKeyName(11, "UnassignRecord2.ico");
            this.imlMenus.Images.SetKeyName(12, "FuzzyMerge.ico");
            this.imlMenus.Images.SetKeyName(13, "FuzzyMatch.ico");
            this.imlMenus.Images.SetKeyName(14, "062-refresh.ico");
            this.imlMenus.Images.SetKeyName(15, "fields_1.ico");
            this.imlMenus.Images.SetKeyName(16, "print.ico");
            this.imlMenus.Images.SetKeyName(17, "copy16.ico");
            this.imlMenus.Images.SetKeyName(18, "wait.ico");
            // 
            // uiPanel3
            // 
            this.uiPanel3.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel3.InnerContainer = this.uiPanel3Container;
            resources.ApplyResources(this.uiPanel3, "uiPanel3");
            this.uiPanel3.Name = "uiPanel3";
            // 
            // uiPanel3Container
            // 
            this.uiPanel3Container.Controls.Add(this.tabMain);
            resources.ApplyResources(this.uiPanel3Container, "uiPanel3Container");
            this.uiPanel3Container.Name = "uiPanel3Container";
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Name = "tabMain";
            this.tabMain.PageBorder = Janus.Windows.UI.Tab.PageBorder.None;
            this.tabMain.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1,
            this.uiTabPage2,
            this.uiTabPage3});
            this.tabMain.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.VS2005;
            this.tabMain.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabMain_SelectedTabChanged);
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.grdDatabase);
            resources.ApplyResources(this.uiTabPage1, "uiTabPage1");
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.TabStop = true;
            // 
            // grdDatabase
            // 
            this.grdDatabase.AllowAddNew = true;
            this.grdDatabase.AllowCopy = true;
            this.grdDatabase.AllowDelete = true;
            this.grdDatabase.AllowEdit = true;
            this.grdDatabase.AllowExport = true;
            this.grdDatabase.AllowPrint = true;
            this.grdDatabase.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.grdDatabase, "grdDatabase");
            this.grdDatabase.IniFilename = null;
            this.grdDatabase.MaxRecords = 0;
            this.grdDatabase.MaxRecordsVisible = false;
            this.grdDatabase.Name = "grdDatabase";
            this.grdDatabase.ODBCConn = null;
            this.grdDatabase.OLEDBConn = null;
            this.grdDatabase.SelectionToolbarVisible = false;
            this.grdDatabase.SQLConn = null;
            this.grdDatabase.Title = "";
            this.grdDatabase.Title2 = "";
            this.grdDatabase.Title3 = "";
            this.grdDatabase.TitleVisible = false;
            this.grdDatabase.ProgressChange += new VALSANO.GridMain.KSGridMain.ProgressChangeEventHandler(this.GRD_ProgressChange);
            this.grdDatabase.StatusChange += new VALSANO.GridMain.KSGridMain.StatusChangeEventHandler(this.ShowStatus);
            this.grdDatabase.MaxRecordsChanged += new VALSANO.GridMain.KSGridMain.MaxRecordsChangedEventHandler(this.grdDatabase_MaxRecordsChanged);
            this.grdDatabase.AfterRequery += new VALSANO.GridMain.KSGridMain.AfterRequeryEventHandler(this.grdDatabase_AfterRequery);
            // 
            // uiTabPage2
            // 
            this.uiTabPage2.Controls.Add(this.GRDDupes);
            resources.ApplyResources(this.uiTabPage2, "uiTabPage2");
            this.uiTabPage2.Name = "uiTabPage2";
            this.uiTabPage2.TabStop = true;
            // 
            // GRDDupes
            // 
            this.GRDDupes.AllowAddNew = true;
            this.GRDDupes.AllowCopy = true;
            this.GRDDupes.AllowDelete = true;
            this.GRDDupes.AllowEdit = true;
            this.GRDDupes.AllowExport = true;
            this.GRDDupes.AllowPrint = true;
            this.GRDDupes.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.GRDDupes, "GRDDupes");
            this.GRDDupes.IniFilename = null;
            this.GRDDupes.MaxRecords = 0;
            this.GRDDupes.MaxRecordsVisible = false;
            this.GRDDupes.Name = "GRDDupes";
            this.GRDDupes.ODBCConn = null;
            this.GRDDupes.OLEDBConn = null;
            this.GRDDupes.SelectionToolbarVisible = false;
            this.GRDDupes.SQLConn = null;
            this.GRDDupes.Title = "";
            this.GRDDupes.Title2 = "";
            this.GRDDupes.Title3 = "";
            this.GRDDupes.TitleVisible = false;
            this.GRDDupes.ProgressChange += new VALSANO.GridMain.KSGridMain.ProgressChangeEventHandler(this.GRD_ProgressChange);
            this.GRDDupes.StatusChange += new VALSANO.GridMain.KSGridMain.StatusChangeEventHandler(this.ShowStatus);
            this.GRDDupes.CustomDeleteConfirm += new VALSANO.GridMain.KSGridMain.CustomDeleteConfirmEventHandler(this.GRDDupes_CustomDeleteConfirm);
            this.GRDDupes.ShowPopUp += new VALSANO.GridMain.KSGridMain.ShowPopUpEventHandler(this.GRDDupes_ShowPopUp);
            // 
            // uiTabPage3
            // 
            this.uiTabPage3.Controls.Add(this.grdDeleteList);
            resources.ApplyResources(this.uiTabPage3, "uiTabPage3");
            this.uiTabPage3.Name = "uiTabPage3";
            this.uiTabPage3.TabStop = true;
            // 
            // grdDeleteList
            // 
            this.grdDeleteList.AllowAddNew = true;
            this.grdDeleteList.AllowCopy = true;
            this.grdDeleteList.AllowDelete = true;
            this.grdDeleteList.AllowEdit = true;
            this.grdDeleteList.AllowExport = true;
            this.grdDeleteList.AllowPrint = true;
            this.grdDeleteList.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.grdDeleteList, "grdDeleteList");
            this.grdDeleteList.IniFilename = null;
            this.grdDeleteList.MaxRecords = 0;
            this.grdDeleteList.MaxRecordsVisible = false;
            this.grdDeleteList.Name = "grdDeleteList";
            this.grdDeleteList.ODBCConn = null;
            this.grdDeleteList.OLEDBConn = null;
            this.grdDeleteList.SelectionToolbarVisible = false;
            this.grdDeleteList.SQLConn = null;
            this.grdDeleteList.Title = "";
            this.grdDeleteList.Title2 = "";
            this.grdDeleteList.Title3 = "";
            this.grdDeleteList.TitleVisible = false;
            this.grdDeleteList.ProgressChange += new VALSANO.GridMain.KSGridMain.ProgressChangeEventHandler(this.GRD_ProgressChange);
            this.grdDeleteList.StatusChange += new VALSANO.GridMain.KSGridMain.StatusChangeEventHandler(this.ShowStatus);
            // 
            // StatusBar1
            // 
            this.StatusBar1.ImageList = this.imlMenus;
            resources.ApplyResources(this.StatusBar1, "StatusBar1");
            this.StatusBar1.Name = "StatusBar1";
            uiStatusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            uiStatusBarPanel1.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel1.Key = "Status";
            resources.ApplyResources(uiStatusBarPanel1, "uiStatusBarPanel1");
            uiStatusBarPanel2.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel2.Key = "Progress";
            uiStatusBarPanel2.PanelType = Janus.Windows.UI.StatusBar.StatusBarPanelType.ProgressBar;
            resources.ApplyResources(uiStatusBarPanel2, "uiStatusBarPanel2");
            uiStatusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel3.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel3.Key = "ESC";
            resources.ApplyResources(uiStatusBarPanel3, "uiStatusBarPanel3");
            uiStatusBarPanel4.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel4.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel4.Key = "DB";
            resources.ApplyResources(uiStatusBarPanel4, "uiStatusBarPanel4");
            resources.ApplyResources(uiStatusBarPanel5, "uiStatusBarPanel5");
            uiStatusBarPanel5.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel5.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel5.Key = "BitMode";
            this.StatusBar1.Panels.AddRange(new Janus.Windows.UI.StatusBar.UIStatusBarPanel[] {
            uiStatusBarPanel1,
            uiStatusBarPanel2,
            uiStatusBarPanel3,
            uiStatusBarPanel4,
            uiStatusBarPanel5});
            // 
            // uiCommandManager1
            // 
            this.uiCommandManager1.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager1.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager1.BottomRebar = this.BottomRebar1;
            this.uiCommandManager1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.MainMenu,
            this.Toolbar1});
            this.uiCommandManager1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuFile,
            this.mnuView,
            this.mnuDupes,
            this.mnuReview,
            this.mnuExtras,
            this.mnuHelp,
            this.mnuProjectNew,
            this.mnuProjectOpen,
            this.mnuProjectSave,
            this.mnuProjectSaveAs,
            this.mnuProjectEdit,
            this.mnuProjectClose,
            this.mnuExit,
            this.mnuSelectAll,
            this.mnuSelectInvert,
            this.mnuSelectColumns,
            this.mnuPrint,
            this.mnuExport,
            this.mnuDupeSearch,
            this.mnuDeleteList,
            this.mnuDeleteDupes,
            this.mnuCleanResult,
            this.mnuFuzzyMerge,
            this.mnuFuzzyMatch,
            this.mnuUnassign,
            this.mnuDeleteRecord,
            this.mnuOptions,
            this.mnuOnlineHelp,
            this.mnuWebsite,
            this.mnuAbout,
            this.mnuNormalDesigner,
            this.mnuRegister,
            this.mnuLanguage,
            this.mnuRequeryDatabase,
            this.mnuDeleteChecked,
            this.mnuNegativeMatch,
            this.mnuPositiveMatch,
            this.mnuGUIStyles,
            this.mnuEditCopy,
            this.mnuCheckAll,
            this.mnuUncheckAll});
            this.uiCommandManager1.ContainerControl = this;
            this.uiCommandManager1.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.ctxDupes});
            this.uiCommandManager1.Id = new System.Guid("910adc5e-c18c-4513-ba0c-54d8d2c30cc4");
            this.uiCommandManager1.ImageList = this.imlMenus;
            this.uiCommandManager1.LeftRebar = this.LeftRebar1;
            this.uiCommandManager1.RightRebar = this.RightRebar1;
            this.uiCommandManager1.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.uiCommandManager1, "uiCommandManager1");
            this.uiCommandManager1.TopRebar = this.TopRebar1;
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCommandManager1;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // MainMenu
            // 
            this.MainMenu.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.MainMenu.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.MainMenu.CommandBarType = Janus.Windows.UI.CommandBars.CommandBarType.Menu;
            this.MainMenu.CommandManager = this.uiCommandManager1;
            this.MainMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuFile1,
            this.mnuView1,
            this.mnuDupes1,
            this.mnuReview1,
            this.mnuExtras1,
            this.mnuHelp1});
            resources.ApplyResources(this.MainMenu, "MainMenu");
            this.MainMenu.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.MainMenu_CommandClick);
            // 
            // mnuFile1
            // 
            resources.ApplyResources(this.mnuFile1, "mnuFile1");
            this.mnuFile1.Name = "mnuFile1";
            // 
            // mnuView1
            // 
            resources.ApplyResources(this.mnuView1, "mnuView1");
            this.mnuView1.Name = "mnuView1";
            // 
            // mnuDupes1
            // 
            resources.ApplyResources(this.mnuDupes1, "mnuDupes1");
            this.mnuDupes1.Name = "mnuDupes1";
            // 
            // mnuReview1
            // 
            resources.ApplyResources(this.mnuReview1, "mnuReview1");
            this.mnuReview1.Name = "mnuReview1";
            // 
            // mnuExtras1
            // 
            resources.ApplyResources(this.mnuExtras1, "mnuExtras1");
            this.mnuExtras1.Name = "mnuExtras1";
            // 
            // mnuHelp1
            // 
            resources.ApplyResources(this.mnuHelp1, "mnuHelp1");
            this.mnuHelp1.Name = "mnuHelp1";
            // 
            // Toolbar1
            // 
            this.Toolbar1.CommandManager = this.uiCommandManager1;
            this.Toolbar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuProjectNew2,
            this.mnuProjectOpen2,
            this.mnuProjectSave2,
            this.mnuProjectEdit2,
            this.Separator11,
            this.mnuDupeSearch2,
            this.mnuNormalDesigner2,
            this.Separator14,
            this.mnuEditCopy1,
            this.mnuExport2,
            this.Separator12,
            this.mnuOnlineHelp2});
            this.Toolbar1.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.Toolbar1.FullRow = true;
            resources.ApplyResources(this.Toolbar1, "Toolbar1");
            this.Toolbar1.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.Toolbar1.Name = "Toolbar1";
            this.Toolbar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // mnuProjectNew2
            // 
            resources.ApplyResources(this.mnuProjectNew2, "mnuProjectNew2");
            this.mnuProjectNew2.Name = "mnuProjectNew2";
            // 
            // mnuProjectOpen2
            // 
            resources.ApplyResources(this.mnuProjectOpen2, "mnuProjectOpen2");
            this.mnuProjectOpen2.Name = "mnuProjectOpen2";
            // 
            // mnuProjectSave2
            // 
            resources.ApplyResources(this.mnuProjectSave2, "mnuProjectSave2");
            this.mnuProjectSave2.Name = "mnuProjectSave2";
            // 
            // mnuProjectEdit2
            // 
            resources.ApplyResources(this.mnuProjectEdit2, "mnuProjectEdit2");
            this.mnuProjectEdit2.Name = "mnuProjectEdit2";
            // 
            // Separator11
            // 
            this.Separator11.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator11, "Separator11");
            this.Separator11.Name = "Separator11";
            // 
            // mnuDupeSearch2
            // 
            resources.ApplyResources(this.mnuDupeSearch2, "mnuDupeSearch2");
            this.mnuDupeSearch2.Name = "mnuDupeSearch2";
            // 
            // mnuNormalDesigner2
            // 
            resources.ApplyResources(this.mnuNormalDesigner2, "mnuNormalDesigner2");
            this.mnuNormalDesigner2.Name = "mnuNormalDesigner2";
            // 
            // Separator14
            // 
            this.Separator14.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator14, "Separator14");
            this.Separator14.Name = "Separator14";
            // 
            // mnuEditCopy1
            // 
            resources.ApplyResources(this.mnuEditCopy1, "mnuEditCopy1");
            this.mnuEditCopy1.Name = "mnuEditCopy1";
            // 
            // mnuExport2
            // 
            resources.ApplyResources(this.mnuExport2, "mnuExport2");
            this.mnuExport2.Name = "mnuExport2";
            // 
            // Separator12
            // 
            this.Separator12.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator12, "Separator12");
            this.Separator12.Name = "Separator12";
            // 
            // mnuOnlineHelp2
            // 
            resources.ApplyResources(this.mnuOnlineHelp2, "mnuOnlineHelp2");
            this.mnuOnlineHelp2.Name = "mnuOnlineHelp2";
            // 
            // mnuFile
            // 
            this.mnuFile.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuProjectNew1,
            this.mnuProjectOpen1,
            this.Separator1,
            this.mnuProjectSave1,
            this.mnuProjectSaveAs1,
            this.Separator2,
            this.mnuProjectEdit1,
            this.mnuProjectClose1,
            this.Separator3,
            this.mnuExit1});
            resources.ApplyResources(this.mnuFile, "mnuFile");
            this.mnuFile.Name = "mnuFile";
            // 
            // mnuProjectNew1
            // 
            resources.ApplyResources(this.mnuProjectNew1, "mnuProjectNew1");
            this.mnuProjectNew1.Name = "mnuProjectNew1";
            // 
            // mnuProjectOpen1
            // 
            resources.ApplyResources(this.mnuProjectOpen1, "mnuProjectOpen1");
            this.mnuProjectOpen1.Name = "mnuProjectOpen1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // mnuProjectSave1
            // 
            resources.ApplyResources(this.mnuProjectSave1, "mnuProjectSave1");
            this.mnuProjectSave1.Name = "mnuProjectSave1";
            // 
            // mnuProjectSaveAs1
            // 
            resources.ApplyResources(this.mnuProjectSaveAs1, "mnuProjectSaveAs1");
            this.mnuProjectSaveAs1.Name = "mnuProjectSaveAs1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // mnuProjectEdit1
            // 
            resources.ApplyResources(this.mnuProjectEdit1, "mnuProjectEdit1");
            this.mnuProjectEdit1.Name = "mnuProjectEdit1";
            // 
            // mnuProjectClose1
            // 
            resources.ApplyResources(this.mnuProjectClose1, "mnuProjectClose1");
            this.mnuProjectClose1.Name = "mnuProjectClose1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // 
            // mnuExit1
            // 
            resources.ApplyResources(this.mnuExit1, "mnuExit1");
            this.mnuExit1.Name = "mnuExit1";
            // 
            // mnuView
            // 
            this.mnuView.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuRequeryDatabase1,
            this.Separator15,
            this.mnuSelectAll1,
            this.mnuSelectInvert1,
            this.Separator4,
            this.mnuSelectColumns1,
            this.Separator5,
            this.mnuPrint1,
            this.mnuExport1});
            resources.ApplyResources(this.mnuView, "mnuView");
            this.mnuView.Name = "mnuView";
            // 
            // mnuRequeryDatabase1
            // 
            resources.ApplyResources(this.mnuRequeryDatabase1, "mnuRequeryDatabase1");
            this.mnuRequeryDatabase1.Name = "mnuRequeryDatabase1";
            // 
            // Separator15
            // 
            this.Separator15.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator15, "Separator15");
            this.Separator15.Name = "Separator15";
            // 
            // mnuSelectAll1
            // 
            resources.ApplyResources(this.mnuSelectAll1, "mnuSelectAll1");
            this.mnuSelectAll1.Name = "mnuSelectAll1";
            // 
            // mnuSelectInvert1
            // 
            resources.ApplyResources(this.mnuSelectInvert1, "mnuSelectInvert1");
            this.mnuSelectInvert1.Name = "mnuSelectInvert1";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // 
            // mnuSelectColumns1
            // 
            resources.ApplyResources(this.mnuSelectColumns1, "mnuSelectColumns1");
            this.mnuSelectColumns1.Name = "mnuSelectColumns1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator5, "Separator5");
            this.Separator5.Name = "Separator5";
            // 
            // mnuPrint1
            // 
            resources.ApplyResources(this.mnuPrint1, "mnuPrint1");
            this.mnuPrint1.Name = "mnuPrint1";
            // 
            // mnuExport1
            // 
            resources.ApplyResources(this.mnuExport1, "mnuExport1");
            this.mnuExport1.Name = "mnuExport1";
            // 
            // mnuDupes
            // 
            this.mnuDupes.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuDupeSearch1,
            this.Separator6,
            this.mnuDeleteChecked1,
            this.Separator16,
            this.mnuDeleteList1,
            this.mnuDeleteDupes1,
            this.Separator7,
            this.mnuCleanResult1,
            this.Separator8,
            this.mnuFuzzyMerge1,
            this.mnuNegativeMatch1,
            this.mnuPositiveMatch1,
            this.Separator17,
            this.mnuFuzzyMatch1});
            resources.ApplyResources(this.mnuDupes, "mnuDupes");
            this.mnuDupes.Name = "mnuDupes";
            // 
            // mnuDupeSearch1
            // 
            resources.ApplyResources(this.mnuDupeSearch1, "mnuDupeSearch1");
            this.mnuDupeSearch1.Name = "mnuDupeSearch1";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator6, "Separator6");
            this.Separator6.Name = "Separator6";
            // 
            // mnuDeleteChecked1
            // 
            resources.ApplyResources(this.mnuDeleteChecked1, "mnuDeleteChecked1");
            this.mnuDeleteChecked1.Name = "mnuDeleteChecked1";
            // 
            // Separator16
            // 
            this.Separator16.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator16, "Separator16");
            this.Separator16.Name = "Separator16";
            // 
            // mnuDeleteList1
            // 
            resources.ApplyResources(this.mnuDeleteList1, "mnuDeleteList1");
            this.mnuDeleteList1.Name = "mnuDeleteList1";
            // 
            // mnuDeleteDupes1
            // 
            resources.ApplyResources(this.mnuDeleteDupes1, "mnuDeleteDupes1");
            this.mnuDeleteDupes1.Name = "mnuDeleteDupes1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator7, "Separator7");
            this.Separator7.Name = "Separator7";
            // 
            // mnuCleanResult1
            // 
            resources.ApplyResources(this.mnuCleanResult1, "mnuCleanResult1");
            this.mnuCleanResult1.Name = "mnuCleanResult1";
            // 
            // Separator8
            // 
            this.Separator8.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator8, "Separator8");
            this.Separator8.Name = "Separator8";
            // 
            // mnuFuzzyMerge1
            // 
            resources.ApplyResources(this.mnuFuzzyMerge1, "mnuFuzzyMerge1");
            this.mnuFuzzyMerge1.Name = "mnuFuzzyMerge1";
            // 
            // mnuNegativeMatch1
            // 
            resources.ApplyResources(this.mnuNegativeMatch1, "mnuNegativeMatch1");
            this.mnuNegativeMatch1.Name = "mnuNegativeMatch1";
            // 
            // mnuPositiveMatch1
            // 
            resources.ApplyResources(this.mnuPositiveMatch1, "mnuPositiveMatch1");
            this.mnuPositiveMatch1.Name = "mnuPositiveMatch1";
            // 
            // Separator17
            // 
            this.Separator17.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator17, "Separator17");
            this.Separator17.Name = "Separator17";
            // 
            // mnuFuzzyMatch1
            // 
            resources.ApplyResources(this.mnuFuzzyMatch1, "mnuFuzzyMatch1");
            this.mnuFuzzyMatch1.Name = "mnuFuzzyMatch1";
            // 
            // mnuReview
            // 
            this.mnuReview.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuUnassign1,
            this.Separator9,
            this.mnuDeleteRecord1});
            resources.ApplyResources(this.mnuReview, "mnuReview");
            this.mnuReview.Name = "mnuReview";
            // 
            // mnuUnassign1
            // 
            resources.ApplyResources(this.mnuUnassign1, "mnuUnassign1");
            this.mnuUnassign1.Name = "mnuUnassign1";
            // 
            // Separator9
            // 
            this.Separator9.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator9, "Separator9");
            this.Separator9.Name = "Separator9";
            // 
            // mnuDeleteRecord1
            // 
            resources.ApplyResources(this.mnuDeleteRecord1, "mnuDeleteRecord1");
            this.mnuDeleteRecord1.Name = "mnuDeleteRecord1";
            // 
            // mnuExtras
            // 
            this.mnuExtras.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuNormalDesigner1,
            this.Separator13,
            this.mnuLanguage1,
            this.mnuGUIStyles1,
            this.Separator18,
            this.mnuRegister1});
            resources.ApplyResources(this.mnuExtras, "mnuExtras");
            this.mnuExtras.Name = "mnuExtras";
            // 
            // mnuNormalDesigner1
            // 
            resources.ApplyResources(this.mnuNormalDesigner1, "mnuNormalDesigner1");
            this.mnuNormalDesigner1.Name = "mnuNormalDesigner1";
            // 
            // Separator13
            // 
            this.Separator13.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator13, "Separator13");
            this.Separator13.Name = "Separator13";
            // 
            // mnuLanguage1
            // 
            resources.ApplyResources(this.mnuLanguage1, "mnuLanguage1");
            this.mnuLanguage1.Name = "mnuLanguage1";
            // 
            // mnuGUIStyles1
            // 
            resources.ApplyResources(this.mnuGUIStyles1, "mnuGUIStyles1");
            this.mnuGUIStyles1.Name = "mnuGUIStyles1";
            // 
            // Separator18
            // 
            this.Separator18.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator18, "Separator18");
            this.Separator18.Name = "Separator18";
            // 
            // mnuRegister1
            // 
            resources.ApplyResources(this.mnuRegister1, "mnuRegister1");
            this.mnuRegister1.Name = "mnuRegister1";
            // 
            // mnuHelp
            // 
            this.mnuHelp.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuOnlineHelp1,
            this.Separator10,
            this.mnuWebsite1,
            this.mnuAbout1});
            resources.ApplyResources(this.mnuHelp, "mnuHelp");
            this.mnuHelp.Name = "mnuHelp";
            // 
            // mnuOnlineHelp1
            // 
            resources.ApplyResources(this.mnuOnlineHelp1, "mnuOnlineHelp1");
            this.mnuOnlineHelp1.Name = "mnuOnlineHelp1";
            // 
            // Separator10
            // 
            this.Separator10.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator10, "Separator10");
            this.Separator10.Name = "Separator10";
            // 
            // mnuWebsite1
            // 
            resources.ApplyResources(this.mnuWebsite1, "mnuWebsite1");
            this.mnuWebsite1.Name = "mnuWebsite1";
            // 
            // mnuAbout1
            // 
            resources.ApplyResources(this.mnuAbout1, "mnuAbout1");
            this.mnuAbout1.Name = "mnuAbout1";
            // 
            // mnuProjectNew
            // 
            resources.ApplyResources(this.mnuProjectNew, "mnuProjectNew");
            this.mnuProjectNew.Name = "mnuProjectNew";
            this.mnuProjectNew.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuProjectNew_Click);
            // 
            // mnuProjectOpen
            // 
            resources.ApplyResources(this.mnuProjectOpen, "mnuProjectOpen");
            this.mnuProjectOpen.Name = "mnuProjectOpen";
            this.mnuProjectOpen.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuProjectOpen_Click);
            // 
            // mnuProjectSave
            // 
            resources.ApplyResources(this.mnuProjectSave, "mnuProjectSave");
            this.mnuProjectSave.Name = "mnuProjectSave";
            this.mnuProjectSave.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuProjectSave_Click);
            // 
            // mnuProjectSaveAs
            // 
            resources.ApplyResources(this.mnuProjectSaveAs, "mnuProjectSaveAs");
            this.mnuProjectSaveAs.Name = "mnuProjectSaveAs";
            this.mnuProjectSaveAs.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuProjectSaveAs_Click);
            // 
            // mnuProjectEdit
            // 
            resources.ApplyResources(this.mnuProjectEdit, "mnuProjectEdit");
            this.mnuProjectEdit.Name = "mnuProjectEdit";
            this.mnuProjectEdit.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuProjectEdit_Click);
            // 
            // mnuProjectClose
            // 
            resources.ApplyResources(this.mnuProjectClose, "mnuProjectClose");
            this.mnuProjectClose.Name = "mnuProjectClose";
            this.mnuProjectClose.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuProjectClose_Click);
            // 
            // mnuExit
            // 
            resources.ApplyResources(this.mnuExit, "mnuExit");
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuExit_Click);
            // 
            // mnuSelectAll
            // 
            resources.ApplyResources(this.mnuSelectAll, "mnuSelectAll");
            this.mnuSelectAll.Name = "mnuSelectAll";
            this.mnuSelectAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectAll_Click);
            // 
            // mnuSelectInvert
            // 
            resources.ApplyResources(this.mnuSelectInvert, "mnuSelectInvert");
            this.mnuSelectInvert.Name = "mnuSelectInvert";
            this.mnuSelectInvert.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectInvert_Click);
            // 
            // mnuSelectColumns
            // 
            resources.ApplyResources(this.mnuSelectColumns, "mnuSelectColumns");
            this.mnuSelectColumns.Name = "mnuSelectColumns";
            this.mnuSelectColumns.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuSelectColumns_Click);
            // 
            // mnuPrint
            // 
            resources.ApplyResources(this.mnuPrint, "mnuPrint");
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuPrint_Click);
            // 
            // mnuExport
            // 
            resources.ApplyResources(this.mnuExport, "mnuExport");
            this.mnuExport.Name = "mnuExport";
            this.mnuExport.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuExport_Click);
            // 
            // mnuDupeSearch
            // 
            resources.ApplyResources(this.mnuDupeSearch, "mnuDupeSearch");
            this.mnuDupeSearch.Name = "mnuDupeSearch";
            this.mnuDupeSearch.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDupeSearch_Click);
            // 
            // mnuDeleteList
            // 
            resources.ApplyResources(this.mnuDeleteList, "mnuDeleteList");
            this.mnuDeleteList.Name = "mnuDeleteList";
            this.mnuDeleteList.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDeleteList_Click);
            // 
            // mnuDeleteDupes
            // 
            resources.ApplyResources(this.mnuDeleteDupes, "mnuDeleteDupes");
            this.mnuDeleteDupes.Name = "mnuDeleteDupes";
            this.mnuDeleteDupes.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDeleteDupes_Click);
            // 
            // mnuCleanResult
            // 
            resources.ApplyResources(this.mnuCleanResult, "mnuCleanResult");
            this.mnuCleanResult.Name = "mnuCleanResult";
            this.mnuCleanResult.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuCleanResult_Click);
            // 
            // mnuFuzzyMerge
            // 
            resources.ApplyResources(this.mnuFuzzyMerge, "mnuFuzzyMerge");
            this.mnuFuzzyMerge.Name = "mnuFuzzyMerge";
            this.mnuFuzzyMerge.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuFuzzyMerge_Click);
            // 
            // mnuFuzzyMatch
            // 
            resources.ApplyResources(this.mnuFuzzyMatch, "mnuFuzzyMatch");
            this.mnuFuzzyMatch.Name = "mnuFuzzyMatch";
            this.mnuFuzzyMatch.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuFuzzyMatch_Click);
            // 
            // mnuUnassign
            // 
            resources.ApplyResources(this.mnuUnassign, "mnuUnassign");
            this.mnuUnassign.Name = "mnuUnassign";
            this.mnuUnassign.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuUnassign_Click);
            // 
            // mnuDeleteRecord
            // 
            resources.ApplyResources(this.mnuDeleteRecord, "mnuDeleteRecord");
            this.mnuDeleteRecord.Name = "mnuDeleteRecord";
            this.mnuDeleteRecord.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDeleteRecord_Click);
            // 
            // mnuOptions
            // 
            resources.ApplyResources(this.mnuOptions, "mnuOptions");
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuOptions_Click);
            // 
            // mnuOnlineHelp
            // 
            resources.ApplyResources(this.mnuOnlineHelp, "mnuOnlineHelp");
            this.mnuOnlineHelp.Name = "mnuOnlineHelp";
            this.mnuOnlineHelp.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuOnlineHelp_Click);
            // 
            // mnuWebsite
            // 
            resources.ApplyResources(this.mnuWebsite, "mnuWebsite");
            this.mnuWebsite.Name = "mnuWebsite";
            this.mnuWebsite.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuWebsite_Click);
            // 
            // mnuAbout
            // 
            resources.ApplyResources(this.mnuAbout, "mnuAbout");
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuAbout_Click);
            // 
            // mnuNormalDesigner
            // 
            resources.ApplyResources(this.mnuNormalDesigner, "mnuNormalDesigner");
            this.mnuNormalDesigner.Name = "mnuNormalDesigner";
            this.mnuNormalDesigner.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuNormalDesigner_Click);
            // 
            // mnuRegister
            // 
            resources.ApplyResources(this.mnuRegister, "mnuRegister");
            this.mnuRegister.Name = "mnuRegister";
            this.mnuRegister.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuRegister_Click);
            // 
            // mnuLanguage
            // 
            resources.ApplyResources(this.mnuLanguage, "mnuLanguage");
            this.mnuLanguage.Name = "mnuLanguage";
            // 
            // mnuRequeryDatabase
            // 
            resources.ApplyResources(this.mnuRequeryDatabase, "mnuRequeryDatabase");
            this.mnuRequeryDatabase.Name = "mnuRequeryDatabase";
            this.mnuRequeryDatabase.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuRequeryDatabase_Click);
            // 
            // mnuDeleteChecked
            // 
            resources.ApplyResources(this.mnuDeleteChecked, "mnuDeleteChecked");
            this.mnuDeleteChecked.Name = "mnuDeleteChecked";
            this.mnuDeleteChecked.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuDeleteChecked_Click);
            // 
            // mnuNegativeMatch
            // 
            resources.ApplyResources(this.mnuNegativeMatch, "mnuNegativeMatch");
            this.mnuNegativeMatch.Name = "mnuNegativeMatch";
            this.mnuNegativeMatch.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuNegativeMatch_Click);
            // 
            // mnuPositiveMatch
            // 
            resources.ApplyResources(this.mnuPositiveMatch, "mnuPositiveMatch");
            this.mnuPositiveMatch.Name = "mnuPositiveMatch";
            this.mnuPositiveMatch.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuPositiveMatch_Click);
            // 
            // mnuGUIStyles
            // 
            resources.ApplyResources(this.mnuGUIStyles, "mnuGUIStyles");
            this.mnuGUIStyles.Name = "mnuGUIStyles";
            // 
            // mnuEditCopy
            // 
            resources.ApplyResources(this.mnuEditCopy, "mnuEditCopy");
            this.mnuEditCopy.Name = "mnuEditCopy";
            this.mnuEditCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuEditCopy_Click);
            // 
            // mnuCheckAll
            // 
            resources.ApplyResources(this.mnuCheckAll, "mnuCheckAll");
            this.mnuCheckAll.Name = "mnuCheckAll";
            this.mnuCheckAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuCheckAll_Click);
            // 
            // mnuUncheckAll
            // 
            resources.ApplyResources(this.mnuUncheckAll, "mnuUncheckAll");
            this.mnuUncheckAll.Name = "mnuUncheckAll";
            this.mnuUncheckAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.mnuUncheckAll_Click);
            // 
            // ctxDupes
            // 
            this.ctxDupes.CommandManager = this.uiCommandManager1;
            this.ctxDupes.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.mnuUnassign2,
            this.mnuDeleteRecord2,
            this.Separator19,
            this.mnuCheckAll1,
            this.mnuUncheckAll1});
            resources.ApplyResources(this.ctxDupes, "ctxDupes");
            // 
            // mnuUnassign2
            // 
            resources.ApplyResources(this.mnuUnassign2, "mnuUnassign2");
            this.mnuUnassign2.Name = "mnuUnassign2";
            // 
            // mnuDeleteRecord2
            // 
            resources.ApplyResources(this.mnuDeleteRecord2, "mnuDeleteRecord2");
            this.mnuDeleteRecord2.Name = "mnuDeleteRecord2";
            // 
            // Separator19
            // 
            this.Separator19.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator19, "Separator19");
            this.Separator19.Name = "Separator19";
            // 
            // mnuCheckAll1
            // 
            resources.ApplyResources(this.mnuCheckAll1, "mnuCheckAll1");
            this.mnuCheckAll1.Name = "mnuCheckAll1";
            // 
            // mnuUncheckAll1
            // 
            resources.ApplyResources(this.mnuUncheckAll1, "mnuUncheckAll1");
            this.mnuUncheckAll1.Name = "mnuUncheckAll1";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCommandManager1;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCommandManager1;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.MainMenu,
            this.Toolbar1});
            this.TopRebar1.CommandManager = this.uiCommandManager1;
            this.TopRebar1.Controls.Add(this.MainMenu);
            this.TopRebar1.Controls.Add(this.Toolbar1);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            // 
            // imlDupeGrid
            // 
            this.imlDupeGrid.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlDupeGrid.ImageStream")));
            this.imlDupeGrid.TransparentColor = System.Drawing.Color.Transparent;
            this.imlDupeGrid.Images.SetKeyName(0, "icoDelete");
            this.imlDupeGrid.Images.SetKeyName(1, "icoKey");
            // 
            // tmr_close
            // 
            this.tmr_close.Interval = 500;
            this.tmr_close.Tick += new System.EventHandler(this.tmr_close_Tick);
            // 
            // timer_startup
            // 
            this.timer_startup.Interval = 250;
            this.timer_startup.Tick += new System.EventHandler(this.timer_startup_Tick);
            // 
            // dbImport1
            // 
            this.dbImport1.DefaultMappingFilename = "";
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uiPanel3);
            this.Controls.Add(this.uiPanel0);
            this.Controls.Add(this.TopRebar1);
            this.Controls.Add(this.StatusBar1);
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
            this.uiPanel0.ResumeLayout(false);
            this.uiPanel0Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel3)).EndInit();
            this.uiPanel3.ResumeLayout(false);
            this.uiPanel3Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            this.uiTabPage2.ResumeLayout(false);
            this.uiTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Toolbar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxDupes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

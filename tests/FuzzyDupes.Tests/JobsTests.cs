/*
 * Runs frmMain's private menu handlers by reflection on a six-record CSV project: duplicate
 * search, unassign, checking and deleting, deletion and clean lists, fuzzy match and merge against
 * an import table, export, licence registration, selection and copy, project editing and the
 * normalization editor. The constructor loads the project, stores it in the static Program.Project
 * and creates the main form with its database grid filled. Menu starts a Windows Forms timer and
 * then calls a handler. While a modal dialog runs its message loop on the test thread, the timer's
 * ticks still fire and answer the dialogs. Results are read from the form's grids and from
 * ProgramState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KS.FuzzyDupesNet;
using VALSANO.Common;
using VALSANO.GridMain;
using VALSANO.UniversalDB;
using Xunit;

// The jobs below open modal dialogs on the test thread and share Program.Project: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FuzzyDupes.Tests
{
    // The jobs after a duplicate search, run through frmMain's own handlers on a CSV project. A timer answers each
    // dialog and message box as the user would (OK / Yes, after setting the options a test names).
    public class JobsTests : IDisposable
    {
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "FuzzyDupesJobs" + Guid.NewGuid().ToString("N"));
        private readonly frmMain Main;

        public JobsTests()
        {
            Directory.CreateDirectory(Dir);
            string csv = Path.Combine(Dir, "db.csv");
            // Anna 1 and 2 differ only in surname spelling and street form. Fischer 3, 4 and 5
            // differ in the first name or not at all. Klaus 6 has no partner. Created provides the
            // sort key that the list tests use.
            File.WriteAllText(csv, "ID;First;Last;Street;Created\r\n1;Anna;Meier;Hauptstrasse 12;2020\r\n2;Anna;Maier;Hauptstr. 12;2021\r\n" +
                "3;Thomas;Fischer;Ringweg 4;2018\r\n4;Tomas;Fischer;Ringweg 4;2023\r\n5;Thomas;Fischer;Ringweg 4;2021\r\n6;Klaus;Becker;Lindenallee 9;2020\r\n");
            // ID is the key column, and 80 is the threshold the search runs with.
            var p = new clsProject { ProjPath = Path.Combine(Dir, "db.fdp"), DBMS = UniversalDB.DBFTypes.CSV, ID = "ID", Threshold = 80 };
            p.ConnectionParams = new Hashtable { { "Filename", csv }, { "Delimiter", ";" }, { "TextMarker", "\"" }, { "DecimalMarker", "." }, { "ConvertFromAscii", false }, { "ColumnHeaders", true } };
            foreach (string f in new[] { "First", "Last", "Street" })
                p.CollFields.Add(f, true, true, 1, false, true, "DEFAULT", "", "");
            // The project must be loaded before frmMain is created, because the form reads
            // Program.Project.
            Assert.True(p.ReopenProject(0));
            Program.Project = p;
            Main = new frmMain();
            // This fills the database grid that the selection and copy test reads.
            Call("OpenDataGridAll", true);
        }

        public void Dispose()
        {
            Main.Dispose();
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// Reads a field of any visibility by its name. A wrong name makes GetField return null,
        /// and the call then throws.
        /// </summary>
        private static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        /// <summary>
        /// Invokes a non-public instance method of the main form. An exception inside the method
        /// arrives wrapped in TargetInvocationException.
        /// </summary>
        private object Call(string method, params object[] args) => typeof(frmMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Main, args);
        private static void Ok(Form f) => f.AcceptButton.PerformClick();
        private KSGridMain Grid(string name) => F<KSGridMain>(Main, name);
        /// <summary>
        /// Deleted rows are skipped because reading a field of a deleted row throws.
        /// </summary>
        private static string Ids(KSGridMain g) => string.Join(",", g.DS.Tables[0].Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => r["ID"]).OrderBy(s => s));

        // Calls a menu handler while a timer answers the dialogs: a form whose type is named gets its action,
        // any other dialog but the engine's progress window is confirmed.
        private void Menu(string handler, params (string Form, Action<Form> Act)[] answers)
        {
            // HashSet.Add returns false for a form already seen, so each dialog is answered only
            // once even if it stays open across ticks.
            var done = new HashSet<Form>();
            // A Windows Forms timer ticks on the thread's message loop, which modal dialogs keep
            // pumping while the handler waits.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot, because answering a dialog closes it and changes
                    // OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x != Main && x.GetType().Name != "ProgressForm" && done.Add(x)).ToList())
                        (answers.FirstOrDefault(a => a.Form == f.GetType().Name).Act ?? Ok)(f);
                };
                timer.Start();
                // Handlers receive null for both sender and event arguments.
                Call(handler, null, null);
            }
        }

        // Types the file name into Mono's file dialog and confirms it.
        private static void ChooseFile(Form f, string file)
        {
            // Walks the control tree depth-first, returning each child before its own descendants.
            IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));
            // The match is on the exact ComboBox type with DropDown style, which selects the
            // editable file-name box and excludes derived combo boxes.
            All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            Ok(f);
        }

        private void Search(bool all) => Menu("mnuDupeSearch_Click", ("frmDupeSearchOptions", f =>
        {
            // Picks between returning only duplicates and returning all records.
            F<Janus.Windows.EditControls.UIRadioButton>(f, all ? "radDupesAll" : "radDupesOnly").Checked = true;
            Ok(f);
        }));

        [Fact]
        public void UnassignTakesOneRecordOrAPairOutOfTheResult()
        {
            Search(false);
            KSGridMain g = Grid("GRDDupes");
            // The search groups 1 and 2 and groups 3, 4 and 5. Record 6 has no partner and is left
            // out.
            Assert.Equal("1,2,3,4,5", Ids(g));
            Assert.Equal(ProgramStates.DupeSearchDupes, Main.ProgramState);
            // Maps an ID to its grid row index. Rows without a DataRow, such as group rows, give
            // null through ?. and are passed over.
            int Pos(string id) => Enumerable.Range(0, g.GRD.RowCount).First(i => g.GRD.GetRow(i).DataRow?["ID"].ToString() == id);

            g.GRD.CurrentCell = g.GRD[0, Pos("4")];
            g.GRD.SelectedItems.Add(Pos("4"));
            // Taking 4 out leaves 3 and 5 still grouped.
            Menu("mnuUnassign_Click");
            Assert.Equal("1,2,3,5", Ids(g));
            g.GRD.CurrentCell = g.GRD[0, Pos("1")];
            // With 1 current, taking it out leaves 2 with no partner, so both Anna records
            // disappear.
            Menu("mnuUnassign_Click");
            Assert.Equal("3,5", Ids(g));
        }

        [Fact]
        public void CheckAllMarksEveryRecordRedAndDeleteCheckedLeavesTheRest()
        {
            Search(false);
            KSGridMain g = Grid("GRDDupes");
            Menu("mnuCheckAll_Click");
            // Check All sets the delete flag column of every row in the table.
            Assert.All(g.DS.Tables[0].Rows.Cast<DataRow>(), r => Assert.True((bool)r["FuzzyDupesDeleteFlag"]));
            var red = g.GRD.RootTable.FormatConditions.Cast<Janus.Windows.GridEX.GridEXFormatCondition>().Single();
            // A single format condition turns a row's text red when its delete flag is true.
            Assert.Equal(("FuzzyDupesDeleteFlag", true, System.Drawing.Color.Red), (red.Column.Key, red.Value1, red.FormatStyle.ForeColor));
            Menu("mnuUncheckAll_Click");
            Assert.All(g.DS.Tables[0].Rows.Cast<DataRow>(), r => Assert.False((bool)r["FuzzyDupesDeleteFlag"]));

            foreach (DataRow r in g.DS.Tables[0].Rows)
                r["FuzzyDupesDeleteFlag"] = r["ID"].ToString() == "2" || r["ID"].ToString() == "4";
            Menu("mnuDeleteChecked_Click");
            // The flagged rows are deleted from memory, and the list grid shows what remains, 6
            // included.
            Assert.Equal("1,3,5,6", Ids(Grid("grdDeleteList")));
            Assert.Equal(ProgramStates.AfterDeleteMemory, Main.ProgramState);
        }

        // Sorted by Created within each group: Anna 1 (2020), 2 (2021); Fischer 3 (2018), 5 (2021), 4 (2023).
        [Theory]
        [InlineData(true, false, false, "2,4,5")]
        [InlineData(true, true, false, "1,3,5")]
        [InlineData(false, false, true, "2,4,6")]
        [InlineData(false, true, true, "1,3,6")]
        public void DeletionAndCleanListsKeepOneRecordOfEachGroup(bool deletionList, bool descending, bool keepLast, string ids)
        {
            // All records are returned, so Klaus 6 forms a group of one.
            Search(true);
            Menu(deletionList ? "mnuDeleteList_Click" : "mnuCleanResult_Click", ("frmDeleteListOptions", f =>
            {
                var o = (frmDeleteListOptions)f;
                // Index 4 is the sort field; the comment above the test names it as Created.
                o.cboFields.SelectedIndex = 4;
                (descending ? o.radSortDescending : o.radSortAscending).Checked = true;
                if (keepLast)
                    o.radKeepLastRecord.Checked = true;
                Ok(f);
            }));
            // Ascending and keeping the first record keeps 1 and 3, so the deletion list holds 2,
            // 4 and 5. Descending keeps 2 and 4 instead. Keeping the last record in a clean list
            // lists the kept records, each group's last plus the lone 6.
            Assert.Equal(ids, Ids(Grid("grdDeleteList")));
            Assert.Equal(deletionList ? ProgramStates.DeleteList : ProgramStates.CleanList, Main.ProgramState);
        }

        [Fact]
        public void DeleteFromListInMemoryShowsTheDataWithoutTheList()
        {
            // The first theory case serves as setup: the deletion list is 2, 4 and 5.
            DeletionAndCleanListsKeepOneRecordOfEachGroup(true, false, false, "2,4,5");
            // Deleting the list in memory leaves 1, 3 and 6.
            Menu("mnuDeleteDupes_Click");
            Assert.Equal("1,3,6", Ids(Grid("grdDeleteList")));
            Assert.Equal(ProgramStates.AfterDeleteMemory, Main.ProgramState);
        }

        // The engine run as mnuFuzzyMatch_Click / mnuFuzzyMerge_Click start it: configured by GetInitializedFuzzyDupesObject
        // from the project and the import dialog's mapping (import columns of other names), threshold 80.
        private DataTable Import<TMode>(TMode mode)
        {
            // The import columns use other names. Anna Meyer resembles record 1, Klaus Becker
            // equals record 6, and Otto Zimmer matches nothing.
            var t = new DataTable("Import");
            foreach (string c in new[] { "Vorname", "Nachname", "Strasse" })
                t.Columns.Add(c);
            t.Rows.Add("Anna", "Meyer", "Hauptstrasse 12");
            t.Rows.Add("Klaus", "Becker", "Lindenallee 9");
            t.Rows.Add("Otto", "Zimmer", "Feldweg 1");
            var ds = new DataSet();
            ds.Tables.Add(t);
            var fields = new ImportFieldCollection();
            foreach (var m in new[] { "First:Vorname", "Last:Nachname", "Street:Strasse" })
                fields.Add(m.Split(':')[0], m.Split(':')[0], true).AssignField(m.Split(':')[1]);
            DataTable db = Program.Project.UDB.DS.Tables[0];
            // The engine is configured by the form's own method, from the database DataSet, the
            // import DataSet and the field mapping.
            var fd = (KS.FuzzyDupesNet.FuzzyDupes)Call("GetInitializedFuzzyDupesObject", Program.Project.UDB.DS, ds, fields);
            // One helper serves both result enums. The type test chooses FuzzyMatch; otherwise the
            // value is cast through object, because a type parameter cannot be cast straight to an
            // enum. Both run at threshold 80.
            return mode is MatchReturnResults r ? fd.FuzzyMatch(db, t, 80, 2.0 / 3, r, false, null) : fd.FuzzyMerge(db, t, 80, 2.0 / 3, (MergeReturnResults)(object)mode, false, null);
        }

        /// <summary>
        /// Imported rows have no ID, so their text starts with a colon.
        /// </summary>
        private static string Rows(DataTable t) => string.Join(" ", t.Rows.Cast<DataRow>().Select(r => r["ID"] + ":" + r["First"] + ":" + r["FuzzyDupesFlag"]));

        [Theory]
        [InlineData(MatchReturnResults.FuzzyMatchNegativeList, "2:Anna:0 3:Thomas:0 4:Tomas:0 5:Thomas:0")]
        [InlineData(MatchReturnResults.FuzzyMatchPositiveList, "1:Anna:1 6:Klaus:1")]
        [InlineData(MatchReturnResults.FuzzyMatchBoth, "1:Anna:1 2:Anna:0 3:Thomas:0 4:Tomas:0 5:Thomas:0 6:Klaus:1")]
        public void FuzzyMatchListsTheRecordsWithOrWithoutAMatchInTheImport(MatchReturnResults mode, string rows)
        {
            Assert.Equal(rows, Rows(Import(mode)));
        }

        [Theory]
        [InlineData(MergeReturnResults.FuzzyMergeNewOnly, ":Otto:1")]
        [InlineData(MergeReturnResults.FuzzyMergeNewDupes, ":Anna:1 :Klaus:1 :Otto:0")]
        [InlineData(MergeReturnResults.FuzzyMergeClean, "1:Anna:0 2:Anna:0 3:Thomas:0 4:Tomas:0 5:Thomas:0 6:Klaus:0 :Otto:1")]
        [InlineData(MergeReturnResults.FuzzyMergeOnlyDupes, "1:Anna:0 :Anna:1 6:Klaus:0 :Klaus:1")]
        public void FuzzyMergeGivesEachOfItsFourResults(MergeReturnResults mode, string rows)
        {
            DataTable t = Import(mode);
            Assert.Equal(rows, Rows(t));
            // Imported records have no ID and keep their own values; in OnlyDupes each one shares the group of its match.
            DataRow[] imported = t.Select("ID IS NULL");
            Assert.Equal(rows.Split(' ').Count(r => r.StartsWith(":")), imported.Length);
            Assert.All(imported, r => Assert.Contains(r["First"] + " " + r["Last"], new[] { "Anna Meyer", "Klaus Becker", "Otto Zimmer" }));
            if (mode == MergeReturnResults.FuzzyMergeOnlyDupes)
                Assert.Equal("Anna Anna Klaus Klaus", string.Join(" ", t.Rows.Cast<DataRow>().GroupBy(r => r["FuzzyDupesID"]).SelectMany(g => g.Select(r => r["First"]))));
        }

        [Theory]
        [InlineData(ExactMatchReturnResults.dbResultsNegative, "2,3,4,5", ProgramStates.MatchNegativeAfterMerge)]
        [InlineData(ExactMatchReturnResults.dbResultsPositive, "1,6", ProgramStates.MatchPositiveAfterMerge)]
        public void MatchAfterMergeListsTheDatabaseRecordsWithoutOrWithADuplicate(ExactMatchReturnResults mode, string ids, ProgramStates state)
        {
            var ds = new DataSet();
            ds.Tables.Add(Import(MergeReturnResults.FuzzyMergeOnlyDupes));
            // The merge result goes into the duplicates grid, where MatchAfterImport reads it.
            Grid("GRDDupes").SetDataset(ds);
            // Negative lists the database records without an imported duplicate, and positive
            // lists those with one.
            Call("MatchAfterImport", mode);
            Assert.Equal(ids, Ids(Grid("grdDeleteList")));
            Assert.Equal(state, Main.ProgramState);
        }

        [Fact]
        public void ExportWritesTheChosenOptionsToTheFileNamed()
        {
            Search(false);
            string file = Path.Combine(Dir, "export.csv");
            Menu("mnuExport_Click", ("frmCSVExportOptions", f =>
            {
                var o = (frmCSVExportOptions)f;
                o.optColumnsChecked.PerformClick();
                for (int i = 0; i < o.LBColumns.Items.Count; i++)
                    o.LBColumns.SetItemChecked(i, i == 0 || i == 2);
                o.chkQuotes.Checked = true;
                Ok(f);
            }), ("DialogForm", f => ChooseFile(f, file)));
            // The export holds quoted, semicolon-separated lines. It contains 1 to 5 only, because
            // the search returned duplicates alone.
            Assert.Equal("\"ID\";\"Last\"|\"1\";\"Meier\"|\"2\";\"Maier\"|\"3\";\"Fischer\"|\"4\";\"Fischer\"|\"5\";\"Fischer\"", string.Join("|", File.ReadAllLines(file)));
        }

        [Fact]
        public void RegisterRefusesAMadeUpKeyAndKeepsTheDialogOpenUntilCancel()
        {
            // The stored licence settings are read first and written back in finally, so the test
            // leaves them as it found them.
            object name = Program.GetMySetting("LicenseName", ""), key = Program.GetMySetting("LicenseKey", "");
            string message = null;
            bool openAfterOk = false;
            try
            {
                Menu("mnuRegister_Click", ("frmLicense", f =>
                {
                    F<TextBox>(f, "txtName").Text = "Erika Mustermann";
                    F<TextBox>(f, "txtKey").Text = "ABCD-1234-EFGH-5678";
                    f.BeginInvoke((Action)(() =>  // outside the timer's tick, which does not run again while it is busy
                    {
                        Ok(f);
                        // The rejected key keeps the dialog visible after OK. Cancel then closes
                        // it so that the handler can return.
                        openAfterOk = f.Visible;
                        f.CancelButton.PerformClick();
                    }));
                }), ("MessageBoxForm", f =>
                {
                    // The message text is read from a private field of the message box form.
                    message = F<string>(f, "msgbox_text");
                    Ok(f);
                }));
            }
            finally
            {
                Program.SaveMySetting("LicenseName", name);
                Program.SaveMySetting("LicenseKey", key);
            }
            Assert.Equal(FuzzyDupes.Properties.Resources.LicenseKeyInvalid, message);
            Assert.True(openAfterOk);
            // The invalid key leaves the program unlicensed.
            Assert.False(Program.bLicensed);
        }

        [Fact]
        public void SelectAllInvertAndCopyActOnTheRowsOfTheCurrentGrid()
        {
            KSGridMain g = Grid("grdDatabase");
            // Reads the IDs of the selected rows in selection order.
            string Selected() => string.Join(",", g.GRD.SelectedItems.Select(i => i.GetRow().DataRow["ID"]));
            g.GRD.ClearSelection();
            g.GRD.SelectedItems.Add(0);
            g.GRD.SelectedItems.Add(2);
            Menu("mnuSelectInvert_Click");
            // Inverting the selection of IDs 1 and 3 selects the other four.
            Assert.Equal("2,4,5,6", Selected());

            // A placeholder on the clipboard makes a Copy that writes nothing fail the assertion
            // below.
            Clipboard.SetText("-");
            // Load (after Main has made the language list) joins the grids' edit state to the Edit menu; entering a grid names it for Copy.
            Program.LanguageSelection = Program.LanguageSelection ?? new clsLanguageSelection();
            Call("frmMain_Load", null, EventArgs.Empty);
            // OnEnter is raised by reflection because a test cannot give the grid focus. This is
            // what names the grid for Copy.
            typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g.GRD, new object[] { EventArgs.Empty });
            Menu("mnuEditCopy_Click");
            // Copy writes a tab-separated header followed by the selected rows. Lines are split on
            // LF, a trailing CR is trimmed, and empty lines are dropped.
            Assert.Equal("ID\tFirst\tLast\tStreet\tCreated|2\tAnna\tMaier\tHauptstr. 12\t2021|4\tTomas\tFischer\tRingweg 4\t2023|5\tThomas\tFischer\tRingweg 4\t2021|"
                + "6\tKlaus\tBecker\tLindenallee 9\t2020", string.Join("|", Clipboard.GetText().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l != "")));

            Menu("mnuSelectAll_Click");
            Assert.Equal("1,2,3,4,5,6", Selected());
        }

        // Project > Edit: connect to another file, tick Cluster on the Fields tab; leaving the data source tab again keeps it.
        [Fact]
        public void EditProjectKeepsTheFieldOptionsSetAfterConnectingToAnotherFile()
        {
            string other = Path.Combine(Dir, "other.csv");
            File.WriteAllText(other, "Vorname;Nachname\r\nAnna;Meier\r\n");
            object cluster = null;
            // The steps run through BeginInvoke, after the wizard is shown and outside the timer
            // tick, so that the nested frmCSV and file dialogs can still be answered.
            Menu("mnuProjectEdit_Click", ("frmProjectWizard", f => f.BeginInvoke((Action)(() =>
            {
                Janus.Windows.EditControls.UIButton Button(string name) => F<Janus.Windows.EditControls.UIButton>(f, name);
                DataRow Nachname() => F<DataSet>(f, "DSOptions").Tables[0].Select("Field = 'Nachname'")[0];
                Button("cmdOpenDatabase").PerformClick();
                Button("cmdNext1").PerformClick();
                Nachname()["Cluster"] = true;
                F<Janus.Windows.UI.Tab.UITab>(f, "TabMain").TabPages["tbDatabase"].Selected = true;
                Button("cmdNext1").PerformClick();
                cluster = Nachname()["Cluster"];
                // Cancel leaves the project unchanged for the tests that follow.
                Button("cmdCancel").PerformClick();
            }))), ("frmCSV", f =>
            {
                // The first line is skipped because it holds the column names.
                F<Janus.Windows.EditControls.UICheckBox>(f, "chkSkipFirstLine").Checked = true;
                F<Janus.Windows.EditControls.UIButton>(f, "cmdTestDelimiter").PerformClick();
                Ok(f);
            }), ("DialogForm", f => ChooseFile(f, other)));
            // Equal on object compares the boxed value, so the flag must have stayed true after
            // going back to the data source tab.
            Assert.Equal(true, cluster);
        }

        [Fact]
        public void ARuleSavedInTheEditorChangesTheNextSearch()
        {
            // The rule file is read before the test and written back in finally, because the
            // editor saves over it.
            string xml = Strings.ApplicationPath() + "Normalize.xml", saved = File.ReadAllText(xml);
            try
            {
                Search(false);
                // Precision 2 compares after rounding to two decimals: record 1 scores 0.84 before
                // the new rule.
                Assert.Equal(0.84, (double)Grid("GRDDupes").DS.Tables[0].Select("ID = '1'")[0]["FuzzyMatchFactor"], 2);
                Menu("mnuNormalDesigner_Click", ("frmNormalizeListEditor", f =>
                {
                    // The new row in the DEFAULT list replaces "strasse" at the end of a word with
                    // "str", which brings Hauptstrasse closer to Hauptstr.
                    F<DataGridView>(f, "grdReplacements").Rows.Add("DEFAULT", "strasse\\b", "str");
                    F<Janus.Windows.EditControls.UIButton>(f, "cmdSave").PerformClick();
                }));
                Search(false);
                // The next search reloads the saved rules, and record 1 now scores 0.93.
                Assert.Equal(0.93, (double)Grid("GRDDupes").DS.Tables[0].Select("ID = '1'")[0]["FuzzyMatchFactor"], 2);
            }
            finally { File.WriteAllText(xml, saved); }
        }
    }
}

/*
 * Drives the main window frmMain through its private fields and methods, reached by reflection
 * with Call and Field. It checks how the window configures the duplicate search engine, how it
 * picks up the saved GUI language and style, and how it keeps the list of recently used projects.
 * Several tests change the program's stored user settings through Program.SaveMySetting. Each of
 * those tests reads the old value first and writes it back in a finally block, so the machine's
 * settings and later runs are left as they were.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.UI.CommandBars;
using KS.FuzzyDupesNet;
using VALSANO.UniversalDB;
using Xunit;

namespace FuzzyDupes.Tests
{
    // The main window's first jobs, through frmMain's own code.
    public class AppTests : IDisposable
    {
        /// <summary>
        /// Holds a fresh GUID per instance. xUnit builds one instance per test, so no two tests
        /// share a folder, and Dispose deletes it with everything written into it.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "FuzzyDupesApp" + Guid.NewGuid().ToString("N"));

        public AppTests() { Directory.CreateDirectory(this.Dir); }

        public void Dispose() { Directory.Delete(this.Dir, true); }

        /// <summary>
        /// Looks up only non-public instance methods. A public or static name gives null from
        /// GetMethod and then a NullReferenceException at Invoke, and two overloads with the name
        /// make GetMethod throw AmbiguousMatchException.
        /// </summary>
        private static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        /// <summary>
        /// Does the same lookup for fields. The cast throws InvalidCastException when T is not the
        /// field's type.
        /// </summary>
        private static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        [Fact]
        public void ACsvProjectIsSearchedAsTheMainWindowConfiguresTheEngine()
        {
            string csv = Path.Combine(this.Dir, "people.csv");
            // Writes a header row and four records. The two Anna rows differ by one letter of the
            // last name and share the city, while the others share nothing with them, so the
            // assertions below expect exactly these two, with _Line# 1 and 2, as duplicates.
            File.WriteAllText(csv, "First;Last;City\r\nAnna;Meier;Berlin\r\nAnna;Maier;Berlin\r\nPeter;Schmidt;Bonn\r\nKlaus;Becker;Ulm\r\n");
            var project = new clsProject { ProjPath = Path.Combine(this.Dir, "people.fdp"), DBMS = UniversalDB.DBFTypes.CSV, ID = "" };
            project.ConnectionParams = new Hashtable { { "Filename", csv }, { "Delimiter", ";" }, { "TextMarker", "\"" }, { "ColumnHeaders", true } };
            foreach (string name in new[] { "First", "Last", "City" })
                project.CollFields.Add(name, true, true, 1, false, true, "", "", "");
            // A limit of 0 reads every record; the Outlook test in ContactsTests shows 1 capping
            // the read at one record.
            Assert.True(project.ReopenProject(0));
            // Program.Project is static and is not reset after the test, so later tests in the
            // same process still see this project.
            Program.Project = project;

            using (var main = new frmMain())
            {
                // Builds the engine with the window's own private setup routine, from the loaded
                // DataSet and two nulls, rather than configuring it by hand, so the window's
                // choices of fields and options are what gets tested.
                var engine = (KS.FuzzyDupesNet.FuzzyDupes)Call(main, "GetInitializedFuzzyDupesObject", project.UDB.DS, null, null);
                // Passes the match threshold 80 directly and takes the cluster threshold from the
                // project. FuzzyDupesDupes asks for just the rows judged duplicates.
                DataTable result = engine.DupeSearch(project.UDB.DS.Tables[0], 80, project.ClusterThreshold, DupeReturnResults.FuzzyDupesDupes, false, null);
                Assert.Equal(new[] { 1, 2 }, result.Rows.Cast<DataRow>().Select(r => (int)r["_Line#"]).OrderBy(n => n));
                // Requires both rows to carry one FuzzyDupesID, that is, to form a single
                // duplicate group.
                Assert.Single(result.Rows.Cast<DataRow>().Select(r => r["FuzzyDupesID"]).Distinct());
            }
        }

        // Program.Main takes the language saved by Extras > Language: German texts for "de", English for a language
        // without translation.
        [Theory]
        [InlineData("de", "&Datei", "Alle Datensätze", "Keine Daten geladen")]
        [InlineData("fr", "&File", "All records", "No data loaded")]
        public void TheSavedLanguageGivesTheWindowsAndMessagesTheirTexts(string language, string menu, string tab, string message)
        {
            // Captures the language setting, the thread's UI culture and the data layer's dialog
            // title, all global state that Program.Main changes, so that finally can put them
            // back.
            object saved = Program.GetMySetting("GUILanguage", "");
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            string dataLayerTitle = VALSANO.UniversalDB.modGlobal.DialogTitle;
            var seen = new string[3];
            try
            {
                Program.SaveMySetting("GUILanguage", language);
                // Program.Main returns only after its window is closed, so the texts are read from
                // this timer. It ticks on the same thread while Main's message loop runs, and
                // closing the window lets Main return.
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // Ticks that come before the window is visible return early, and the timer
                        // keeps polling every 100 ms.
                        var main = System.Windows.Forms.Application.OpenForms.OfType<frmMain>().FirstOrDefault(f => f.Visible);
                        if (main == null)
                            return;
                        // Stops the timer first, so that no further tick fires while the window is
                        // closing.
                        timer.Stop();
                        // Reads Resources.NoData while Main's UI culture is in force, so the text
                        // comes in the chosen language.
                        seen = new[] { Field<UICommand>(main, "mnuFile").Text, Field<Janus.Windows.UI.Tab.UITabPage>(main, "uiTabPage1").Text, Properties.Resources.NoData };
                        main.Close();
                    };
                    timer.Start();
                    Program.Main();
                }
            }
            finally
            {
                Program.SaveMySetting("GUILanguage", saved);
                System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                VALSANO.UniversalDB.modGlobal.DialogTitle = dataLayerTitle;  // Main gives the data layer's boxes the program's title
            }
            Assert.Equal(new[] { menu, tab }, seen.Take(2));
            // Checks only the start of the message, since the resource text may continue past the
            // expected words.
            Assert.StartsWith(message, seen[2]);
        }

        // Extras > GUI styles: the menu entry VisualStyleMenuHandler adds saves the style and gives it to this and the next main window.
        [Fact]
        public void AChosenGuiStyleIsSavedAndTakenByTheNextMainWindow()
        {
            object saved = Program.GetMySetting("GUIStyleV8", "");
            try
            {
                // Seeds the setting with Office2003, so that the click below visibly changes it.
                Program.SaveMySetting("GUIStyleV8", "Office2003");
                using (var main = new frmMain())
                {
                    // Walks the menu recursively, listing each item before the items of its
                    // drop-down, so every nested entry is reached.
                    IEnumerable<ToolStripItem> Items(ToolStripItemCollection c) =>
                        c.Cast<ToolStripItem>().SelectMany(i => (i is ToolStripDropDownItem d ? Items(d.DropDownItems) : Enumerable.Empty<ToolStripItem>()).Prepend(i));
                    // Requires the owner to be mnuGUIStyles, which ties the match to the
                    // Office2007 entry of that submenu. PerformClick runs its handler as a user
                    // click would.
                    Items(Field<UICommandBar>(main, "MainMenu").Items).First(i => (i.Tag as UICommand)?.Key == "Office2007" && (i.OwnerItem?.Tag as UICommand)?.Key == "mnuGUIStyles").PerformClick();
                    Assert.Equal("Office2007", Program.GetMySetting("GUIStyleV8", ""));
                    // Requires the click to restyle both the toolbar and the explorer bar of the
                    // window that is already open.
                    Assert.Equal((Janus.Windows.UI.VisualStyle.Office2007, Janus.Windows.ExplorerBar.VisualStyle.Office2007),
                        (Field<UICommandBar>(main, "Toolbar1").VisualStyle, Field<Janus.Windows.ExplorerBar.ExplorerBar>(main, "explorerBar1").VisualStyle));
                }
                // Builds a second window, which has to take the style from the saved setting
                // alone.
                using (var next = new frmMain())
                    Assert.Equal(Janus.Windows.UI.VisualStyle.Office2007, Field<UICommandBar>(next, "Toolbar1").VisualStyle);
            }
            finally { Program.SaveMySetting("GUIStyleV8", saved); }
        }

        [Fact]
        public void RecentFilesKeepSixNewestFirstWithoutDuplicates()
        {
            // Saves the six settings MRU01 to MRU06, clears them so the list starts empty, and
            // restores them in finally.
            var saved = Enumerable.Range(1, 6).Select(i => Program.GetMySetting("MRU0" + i, "")).ToArray();
            try
            {
                for (int i = 1; i <= 6; i++)
                    Program.SaveMySetting("MRU0" + i, "");
                using (var main = new frmMain())
                {
                    var menu = Field<UICommandBar>(main, "MainMenu");
                    var mru = new clsMRU(menu);
                    for (int i = 1; i <= 8; i++)
                        mru.AddMRUItem(Path.Combine(this.Dir, i + ".fdp"));
                    // Pushes eight paths into six places, which leaves 8, 7, 6, 5, 4, 3, newest
                    // first. Adding 5 again moves it to the front instead of listing it twice,
                    // which gives 5, 8, 7, 6, 4, 3.
                    mru.AddMRUItem(Path.Combine(this.Dir, "5.fdp"));

                    // The entries are the commands keyed MRU under the menu's first command;
                    // TagString holds each full path.
                    var entries = menu.Commands[0].Commands.Cast<UICommand>().Where(c => c.Key == "MRU").Select(c => Path.GetFileName(c.TagString)).ToArray();
                    Assert.Equal(new[] { "5.fdp", "8.fdp", "7.fdp", "6.fdp", "4.fdp", "3.fdp" }, entries);
                    // Requires the newest entry to be stored as MRU01.
                    Assert.Equal(Path.Combine(this.Dir, "5.fdp"), Program.GetMySetting("MRU01", ""));
                }
            }
            finally
            {
                for (int i = 1; i <= 6; i++)
                    Program.SaveMySetting("MRU0" + i, saved[i - 1]);
            }
        }
    }
}

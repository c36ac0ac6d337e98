/*
 * Saves a project through clsProject and opens it again, and checks how OpenProject reads two
 * hand-written files: an older-format text-file project, and a file with no field sections, which
 * it refuses. Each test instance gets its own temporary .fdp path. Dispose deletes that file after
 * every test, so no test sees another test's file.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using VALSANO.UniversalDB;
using Xunit;

namespace FuzzyDupes.Tests
{
    // The .fdp project file as clsProject writes and reads it (INIFile, Strings and ObjectExtensions underneath).
    public class ProjectFileTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in the file name means that repeated or parallel runs never share or reuse
        /// a project file.
        /// </summary>
        private readonly string Path_ = Path.Combine(Path.GetTempPath(), "FuzzyDupesPrj" + Guid.NewGuid().ToString("N") + ".fdp");

        public void Dispose() { File.Delete(this.Path_); }

        [Fact]
        public void SaveThenOpenKeepsTheSettingsButNotThePasswords()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // German formatting uses a comma as the decimal separator. The threshold values 87.5
            // and 0.75 only come back unchanged if saving and opening handle numbers consistently
            // under that culture. The finally block restores the thread's culture for the tests
            // that run after this one.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var saved = new clsProject { ProjPath = this.Path_, DBMS = UniversalDB.DBFTypes.SQLServer, ID = "KundenNr", Threshold = 87.5, ClusterThreshold = 0.75 };
                saved.ConnectionParams = new Hashtable { { "Server", "db1" }, { "Password", "secret" }, { "DBPassword", "x" } };
                saved.CollFields.Add("Name", true, true, 2, true, false, "LASTNAME", "DEFAULT", "");
                // Notes has both Cluster and DSearch off. The reopened project holds only two
                // fields, so the test expects a field like this not to come back.
                saved.CollFields.Add("Notes", false, false, 1, false, true, "", "", "");
                saved.CollFields.Add("City", false, true, 0, false, true, "CITY", "", "");
                Assert.True(saved.SaveProject());

                var project = new clsProject { ProjPath = this.Path_ };
                Assert.True(project.OpenProject());
                Assert.Equal(UniversalDB.DBFTypes.SQLServer, project.DBMS);
                Assert.Equal("KundenNr", project.ID);
                Assert.Equal(87.5, project.Threshold);
                Assert.Equal(0.75, project.ClusterThreshold);
                Assert.Equal("db1", project.ConnectionParams["Server"]);
                // The reopened connection table keeps Server but lacks both password keys, so
                // neither password survives a save and reopen.
                Assert.False(project.ConnectionParams.ContainsKey("Password"));
                Assert.False(project.ConnectionParams.ContainsKey("DBPassword"));

                Assert.Equal(2, project.CollFields.Count);
                FieldOptions name = project.CollFields.GetItem("Name"), city = project.CollFields.GetItem("City");
                Assert.True(name.Cluster && name.DSearch && name.CompareNull && !name.NormalizeStandard);
                Assert.Equal(2, name.Weight);
                Assert.Equal(new[] { "LASTNAME", "DEFAULT", "" }, new[] { name.NormalizeRule1, name.NormalizeRule2, name.NormalizeRule3 });
                Assert.True(!city.Cluster && city.DSearch && city.NormalizeStandard);
                Assert.Equal("CITY", city.NormalizeRule1);
                // Field sections are numbered in the file, so at least two of them must have been
                // written.
                Assert.Contains("[Field_002]", File.ReadAllText(this.Path_));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        // An old-format text-file project keeps its header setting apart from its delimiter.
        [Fact]
        public void AnOldTextFileProjectReadsItsHeaderSetting()
        {
            // The old format gives DBMS as a number and the text-file settings in a [Textfile]
            // section. The test expects these to be read as CSV, with HDR turned into a separate
            // ColumnHeaders entry.
            File.WriteAllText(this.Path_, "[Version]\r\nMajor=4\r\n[Database]\r\nDBMS=4\r\n[Textfile]\r\nFilename=a.csv\r\nDelimiter=;\r\nHDR=1\r\n"
                + "[Field_001]\r\nFieldname=Name\r\n");
            var project = new clsProject { ProjPath = this.Path_ };
            Assert.True(project.OpenProject());
            Assert.Equal(UniversalDB.DBFTypes.CSV, project.DBMS);
            Assert.Equal(";", project.ConnectionParams["Delimiter"]);
            // The expected value is a boxed bool, so a stored string such as "1" would fail this
            // check.
            Assert.Equal(true, project.ConnectionParams["ColumnHeaders"]);
        }

        [Fact]
        public void AFileWithoutFieldSectionsIsRefused()
        {
            // Every setting is present, but there is no [Field_...] section, and that absence
            // alone is what makes the open fail.
            File.WriteAllText(this.Path_, "[Version]\r\nMajor=5\r\n[Database]\r\nDBMS=CSV\r\n[Connection]\r\nFilename=a.csv\r\n");
            var project = new clsProject { ProjPath = this.Path_ };
            bool opened;
            // A WinForms timer ticks only while this thread pumps messages, as a modal dialog
            // shown by OpenProject does. Every 100 ms it closes the first open form. Disposing the
            // timer stops it once OpenProject returns.
            using (var closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // OpenProject reports the refusal in a message box; close it as a user would.
                closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) { f.Close(); break; } };
                closer.Start();
                opened = project.OpenProject();
            }
            Assert.False(opened);
        }
    }
}

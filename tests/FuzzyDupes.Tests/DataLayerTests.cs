/*
 * Builds a temporary CSV file, saves a CSV project for it to a .fdp file and opens it again, then
 * checks how the data layer loads rows. The tests compare a limited load with a full load, clone
 * projects with and without their loaded data, cancel a load from its own progress event, and
 * quote table names for two database systems. Each test instance gets its own directory, which the
 * constructor creates and Dispose removes with its contents. Because xUnit creates a new instance
 * for every test, the tests never share a file.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using VALSANO.UniversalDB;
using Xunit;

namespace FuzzyDupes.Tests
{
    // A CSV project in its .fdp file, loaded the way frmMain does: OpenProject, then ReopenProject.
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format is 32 hex digits with no dashes, so every instance gets a
        /// separate directory name that is safe for a path.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "FuzzyDupesTests" + Guid.NewGuid().ToString("N"));

        public DataLayerTests() { Directory.CreateDirectory(this.Dir); }

        public void Dispose() { Directory.Delete(this.Dir, true); }

        // Saved by SaveProject and read back by OpenProject, as the program keeps a project.
        private clsProject OpenCsvProject(string Delimiter)
        {
            // The connection parameter keeps the word "TAB", but the file itself must contain a
            // real tab character between fields.
            string d = Delimiter == "TAB" ? "\t" : Delimiter;
            string csv = Path.Combine(this.Dir, "Kunden.csv");
            // The file has a header and three records on four physical data lines. The first name
            // is quoted and contains the delimiter, and Meier's Ort is quoted and spans a CRLF. A
            // parser that splits on lines or on every delimiter would therefore give the wrong
            // count or wrong values. UTF-8 carries the umlauts.
            File.WriteAllText(csv, $"Name{d}Ort\r\n\"Müller{d} Hans\"{d}Köln\r\nMeier{d}\"Bonn\r\nBeuel\"\r\nSchulz{d}Ulm\r\n", Encoding.UTF8);
            // ID is left empty, so this project names no key column.
            var saved = new clsProject { ProjPath = Path.Combine(this.Dir, "Kunden.fdp"), DBMS = UniversalDB.DBFTypes.CSV, ID = "" };
            saved.ConnectionParams = new Hashtable
            {
                { "Filename", csv }, { "Delimiter", Delimiter }, { "TextMarker", "\"" }, { "DecimalMarker", "," },
                { "ConvertFromAscii", false }, { "ColumnHeaders", true }
            };
            saved.CollFields.Add("Name", true, true, 1, false, true, "DEFAULT", "", "");
            // The project has to be written first, because the project below is built from the
            // saved file alone.
            Assert.True(saved.SaveProject());
            // Only ProjPath is set here, so the DBMS, the connection parameters and the fields
            // that OpenProject restores can come only from the .fdp file.
            var project = new clsProject { ProjPath = saved.ProjPath };
            Assert.True(project.OpenProject());
            Assert.Equal(UniversalDB.DBFTypes.CSV, project.DBMS);
            return project;
        }

        [Theory]
        [InlineData(";")]
        [InlineData("TAB")]
        public void ALimitedLoadIsTheStartOfTheFullLoad(string Delimiter)
        {
            clsProject project = OpenCsvProject(Delimiter);
            // A row limit of 2 loads the first two records, and 0 loads all of them.
            Assert.True(project.ReopenProject(2));
            // This reference is taken before the second reopen. The assertions that follow expect
            // 2 rows here and 3 in the next table, so each reopen must produce a new DataTable
            // rather than refill this one.
            var limited = project.UDB.DS.Tables[0];
            Assert.True(project.ReopenProject(0));
            var all = project.UDB.DS.Tables[0];

            Assert.Equal(2, limited.Rows.Count);
            Assert.Equal(3, all.Rows.Count);
            // The first column is the line number, starting at 1. The quoted name keeps the
            // embedded delimiter, whether that is ";" or a tab.
            Assert.Equal(new object[] { 1, "Müller" + (Delimiter == "TAB" ? "\t" : Delimiter) + " Hans", "Köln" }, all.Rows[0].ItemArray);
            // The line break inside the quotes stays in the value as CRLF instead of ending the
            // record.
            Assert.Equal("Bonn\r\nBeuel", all.Rows[1]["Ort"]);
            // The limited load must be exactly the start of the full load: the same position for
            // the line-number column and the same values, line numbers included, for each of its
            // rows.
            Assert.Equal(limited.Columns["_Line#"].Ordinal, all.Columns["_Line#"].Ordinal);
            for (int i = 0; i < limited.Rows.Count; i++)
                Assert.Equal(limited.Rows[i].ItemArray, all.Rows[i].ItemArray);
        }

        [Fact]
        public void ClonesKeepTheSourceAndReloadWithProgress()
        {
            // The source is loaded with one row, so a clone that copies data can be told apart
            // from one that does not.
            clsProject project = OpenCsvProject(";");
            Assert.True(project.ReopenProject(1));
            // Clone(true) copies the loaded rows and the connection settings. The parameter table
            // is a separate object, so edits made through the copy do not reach the source.
            clsProject wizardCopy = project.Clone(true);
            Assert.Equal(UniversalDB.DBFTypes.CSV, wizardCopy.UDB.dbType);
            Assert.Equal(project.UDB.dbName, wizardCopy.UDB.dbName);
            Assert.Equal("Kunden.csv", wizardCopy.UDB.Tablename);
            Assert.Equal(project.UDB.DBFTypeString, wizardCopy.UDB.DBFTypeString);
            Assert.Equal(1, wizardCopy.UDB.DS.Tables[0].Rows.Count);
            Assert.NotSame(project.UDB.ConnectionParams, wizardCopy.UDB.ConnectionParams);

            int percent = -1;
            // The handler is attached to the source's UDB before cloning. The assertion below
            // shows that the reload of the data-less clone reports its progress to this same
            // handler.
            project.UDB.ProgressChange += p => percent = p;
            // Clone(false) keeps the connection but no data: DS stays null until ReopenProject
            // runs.
            clsProject full = project.Clone(false);
            Assert.Null(full.UDB.DS);
            Assert.True(full.ReopenProject(0));
            Assert.Equal(3, full.UDB.DS.Tables[0].Rows.Count);
            Assert.Equal(100, percent);
        }

        [Fact]
        public void CancelDuringALoadKeepsTheRowsReadAndFailsTheReopen()
        {
            clsProject project = OpenCsvProject(";");
            // With no load running, Cancel returns false.
            Assert.False(project.UDB.Cancel());
            // The load is cancelled at its first progress report, so it stops after reading one
            // record.
            project.UDB.ProgressChange += p => project.Cancel();
            // The cancelled reopen returns false but leaves the table it was filling in place,
            // holding the one row read before the cancel.
            Assert.False(project.ReopenProject(0));
            Assert.True(project.Canceled);
            Assert.Equal(1, project.UDB.DS.Tables[0].Rows.Count);
        }

        [Fact]
        public void TableNamesAreQuotedPartByPart()
        {
            // The three parts are catalog, schema and table. The table part contains a closing
            // bracket so that escaping inside a quoted part is tested.
            var name = new CTableName("Sales", "dbo", "Kunden]alt");
            // With "[]" quoting, each part is bracketed and the inner "]" is doubled. For
            // PostgreSQL the catalog is dropped and schema and table are double-quoted.
            Assert.Equal("[Sales].[dbo].[Kunden]]alt]", name.CompleteTableName("Microsoft SQL Server", "[]"));
            Assert.Equal("\"dbo\".\"Kunden]alt\"", name.CompleteTableName("PostgreSQL", "\""));
            // An empty quote string returns the name unchanged.
            Assert.Equal("Kunden", UniversalDB.QuoteIdentifier("Kunden", ""));
        }
    }
}

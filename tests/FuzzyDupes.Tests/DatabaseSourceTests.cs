/*
 * Creates a SQLite database file through ODBC and checks that ODBC projects can load it, delete
 * from it and report a missing table. The database has one plain table and one whose table name
 * and key column contain spaces, each holding the same four names, one of which contains an
 * apostrophe. Project builds a project straight from a connection string, table and key, without a
 * .fdp file. ReopenProject then reads the rows, and DeleteRecords removes rows by the key column.
 * The SQLite3 ODBC driver has to be registered with the driver manager for the constructor to
 * connect.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VALSANO.UniversalDB;
using Xunit;

namespace FuzzyDupes.Tests
{
    // An ODBC project on a SQLite file through unixODBC and the SQLite3 driver (libsqliteodbc), loaded and deleted from as the program does.
    public class DatabaseSourceTests : IDisposable
    {
        /// <summary>
        /// The name is unique per instance. SQLite creates the file when the first connection
        /// opens, and Dispose deletes it.
        /// </summary>
        private readonly string File = Path.Combine(Path.GetTempPath(), "FuzzyDupesOdbc" + Guid.NewGuid().ToString("N") + ".db");
        private string ConnectionString => "Driver=SQLite3;Database=" + this.File;

        public DatabaseSourceTests()
        {
            using (var conn = new OdbcConnection(this.ConnectionString))
            {
                conn.Open();
                // An INTEGER PRIMARY KEY column is filled automatically, so the four inserts below
                // get IDs 1 to 4 in insertion order.
                Execute(conn, "CREATE TABLE Kunden (ID INTEGER PRIMARY KEY, Name TEXT)");
                // Double quotes let the table and column names contain spaces, so the SQL
                // generated for this table must quote them too.
                Execute(conn, "CREATE TABLE \"Alte Kunden\" (\"Kunden Nr\" TEXT PRIMARY KEY, Name TEXT)");
                foreach (string name in new[] { "Meier", "Meyer", "Schulz", "O'Neil" })
                {
                    // The name is bound as a parameter, so the apostrophe in O'Neil needs no
                    // escaping here.
                    Execute(conn, "INSERT INTO Kunden (Name) VALUES (?)", name);
                    // This key is text, "K-" followed by the name, so deleting from this table
                    // uses a string key with a space in its column name.
                    Execute(conn, "INSERT INTO \"Alte Kunden\" VALUES (?, ?)", "K-" + name, name);
                }
            }
        }

        /// <summary>
        /// The fully qualified System.IO.File is needed because the field named File hides that
        /// class inside this type.
        /// </summary>
        public void Dispose() { System.IO.File.Delete(this.File); }

        private static void Execute(OdbcConnection Conn, string Sql, params object[] Values)
        {
            using (var cmd = new OdbcCommand(Sql, Conn))
            {
                foreach (object v in Values)
                    cmd.Parameters.AddWithValue("?", v);
                cmd.ExecuteNonQuery();
            }
        }

        private clsProject Project(string Table, string ID)
        {
            // These connection parameters name the table directly. ID is the key column that
            // deletes are matched on.
            return new clsProject
            {
                DBMS = UniversalDB.DBFTypes.ODBC, ID = ID,
                ConnectionParams = new Hashtable { { "Connectionstring", this.ConnectionString }, { "Tablename", Table } }
            };
        }

        [Fact]
        public void ReopenLoadsTheFirstRowsOrAllWithTheKey()
        {
            clsProject project = Project("Kunden", "ID");
            Assert.True(project.ReopenProject(2));
            // The first row of the limited load is Meier with ID 1, the first record inserted.
            Assert.Equal(new object[] { 1, "Meier" }, project.UDB.DS.Tables[0].Rows[0].ItemArray);
            Assert.Equal(2, project.UDB.DS.Tables[0].Rows.Count);
            Assert.True(project.ReopenProject(0));
            Assert.Equal(4, project.UDB.DS.Tables[0].Rows.Count);
            // With a full load the project's ID becomes the key list, and the table name comes
            // back double-quoted.
            Assert.Equal(new[] { "ID" }, project.UDB.PrimaryKeys);
            Assert.Equal("\"Kunden\"", project.UDB.CompleteTablename);
        }

        [Theory]
        [InlineData("Kunden", "ID")]
        [InlineData("Alte Kunden", "Kunden Nr")]
        public void DeleteRemovesTheRowsByTheirID(string Table, string ID)
        {
            clsProject project = Project(Table, ID);
            Assert.True(project.ReopenProject(0));
            DataTable t = project.UDB.DS.Tables[0];
            DataTable delete = t.Clone();
            // In DataTable filter syntax an apostrophe inside a literal is doubled, which selects
            // Meyer and O'Neil.
            foreach (DataRow r in t.Select("Name IN ('Meyer', 'O''Neil')"))
                delete.ImportRow(r);

            // DeleteRecords returns the number of rows it deleted: both rows, for either table and
            // key.
            Assert.Equal(2, project.DeleteRecords(delete));
            Assert.True(project.ReopenProject(0));
            // Reloading shows only the two names that were not selected, in their original order.
            Assert.Equal(new[] { "Meier", "Schulz" }, project.UDB.DS.Tables[0].Rows.Cast<DataRow>().Select(r => r["Name"]));
        }

        [Fact]
        public void AMissingTableFailsWithAMessage()
        {
            string caption = null;
            // ReopenProject blocks the test thread on a modal message box. This thread polls up to
            // 500 times at 10 ms, about five seconds, for a form captioned "dbImport", and closes
            // it through BeginInvoke on that form's own thread.
            var closer = new System.Threading.Thread(() =>
            {
                // The box has the data layer's caption.
                for (int n = 0; n < 500 && caption == null; n++, System.Threading.Thread.Sleep(10))
                {
                    try
                    {
                        // Enumerating OpenForms can throw InvalidOperationException while forms
                        // open or close. The exception is swallowed and the next poll tries again.
                        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == "dbImport");
                        if (f != null)
                            f.BeginInvoke(new Action(() => { caption = f.Text; f.Close(); }));
                    }
                    catch (InvalidOperationException) { }
                }
            });
            closer.Start();
            // No table of this name exists, so the reopen fails only after the message box has
            // been closed.
            Assert.False(Project("Kundn", "ID").ReopenProject(0));
            closer.Join();
            // The caption is set only when the box was found and closed. If the box never
            // appeared, the thread gives up after its polls and this assertion fails on null.
            Assert.Equal("dbImport", caption);
        }
    }
}

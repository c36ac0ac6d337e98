/*
 * Opens database sources for import. Each public Open method gathers parameters through a file
 * picker, the SQL Server logon or the data link dialog and hands them to OpenTable. OpenTable
 * connects, lists the tables through GetSchema or the native ODBC catalog, lets the user choose
 * one (for DBFTypes.BulkMailer it searches for the one holding BulkMailerColumns), and writes
 * Tablename and Schema into the same Hashtable before calling ReopenDatabase. ReopenTable connects
 * again, reads the rows with TableReader and stores the source, keys, quotes and complete table
 * name on the instance. All connections go through Connect, which returns null after showing its
 * own message.
 */
namespace VALSANO.UniversalDB
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.Odbc;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using VALSANO.Common;
    using VALSANO.UniversalDB.ConnectionUI;
    using VALSANO.UniversalDB.Properties;

    /// <summary>
    /// The database sources, one table each (parameters Tablename and, when there is one, Schema):
    /// SQL Server (Server, Catalog, Trusted, UserID; Password only in memory, so a reopened project
    /// asks again), Excel, Access and BulkMailer 3 (Filename) through OLE DB, and ODBC
    /// (Connectionstring: ODBC for a Driver/DSN, OLE DB when it names a Provider, else SqlClient).
    /// </summary>
    public partial class UniversalDB
    {
        /// <summary>Columns that make a table of a BulkMailer database its address table (cf. the wizard's BulkMailer fields).</summary>
        private static readonly string[] BulkMailerColumns = { "ID", "EMail", "DisplayName", "LastName", "Business_City", "Private_City" };

        /// <summary>
        /// The dialog's connection string is stored whole. NewConnection later decides whether it
        /// goes to ODBC, OLE DB or SqlClient. With no ParentForm the dialog gets IntPtr.Zero as its
        /// owner.
        /// </summary>
        public bool OpenDotNetDatalink()
        {
            var dlg = new clsDatalinkDialog();
            return dlg.GetConnectionString(this.ParentForm == null ? IntPtr.Zero : this.ParentForm.Handle)
                && this.OpenTable(DBFTypes.ODBC, new Hashtable { { "Connectionstring", dlg.ConnectionString } });
        }

        /// <summary>
        /// Passing null asks for a fresh logon. A null result means the user cancelled.
        /// </summary>
        public bool OpenSQLServer()
        {
            Hashtable p = this.AskSQLServer(null);
            return p != null && this.OpenTable(DBFTypes.SQLServer, p);
        }

        /// <summary>
        /// Excel and Access differ only in the file filter and title. DBFTypes.BulkMailer reuses
        /// the Access filter, and OpenTable then treats its tables differently.
        /// </summary>
        public bool OpenExcel() { return this.OpenFile(DBFTypes.Excel, Resources.ExcelConnectionUIControl_BrowseFileFilter, Resources.ExcelConnectionUIControl_BrowseFileTitle); }
        public bool OpenAccess() { return this.OpenFile(DBFTypes.Access, Resources.AccessConnectionUIControl_BrowseFileFilter, Resources.AccessConnectionUIControl_BrowseFileTitle); }
        public bool OpenBulkMailer3() { return this.OpenFile(DBFTypes.BulkMailer, Resources.AccessConnectionUIControl_BrowseFileFilter, Resources.UDB_DBFBulkMailer3); }

        /// <summary>An open connection, or null after a message.</summary>
        public SqlConnection OpenSQLServerConnection(Hashtable Params) { return (SqlConnection)this.Connect(DBFTypes.SQLServer, Params); }
        /// <summary>An open connection, or null after a message.</summary>
        public DbConnection OpenDotNetDatalinkConnection(Hashtable Params) { return this.Connect(DBFTypes.ODBC, Params); }
        /// <summary>An open connection, or null after a message.</summary>
        public OleDbConnection OpenAccessConnection(Hashtable Params) { return (OleDbConnection)this.Connect(DBFTypes.Access, Params); }

        /// <summary>
        /// True for the five types this file opens through a connection and a table.
        /// </summary>
        private static bool IsTableSource(DBFTypes Type)
        {
            return Type == DBFTypes.SQLServer || Type == DBFTypes.ODBC || Type == DBFTypes.Excel || Type == DBFTypes.Access || Type == DBFTypes.BulkMailer;
        }

        /// <summary>
        /// An empty schema gives the bare name. Schema "dbo" with table "Orders" gives
        /// "dbo.Orders".
        /// </summary>
        internal static string ShownName(CTableName Table)
        {
            return Table.TableSchema == "" ? Table.TableName : Table.TableSchema + "." + Table.TableName;
        }

        /// <summary>
        /// Cancelling the file dialog returns false without connecting.
        /// </summary>
        private bool OpenFile(DBFTypes Type, string Filter, string Title)
        {
            using (var dlg = new OpenFileDialog { Filter = Filter, Title = Title })
                return dlg.ShowDialog(this.ParentForm) == DialogResult.OK && this.OpenTable(Type, new Hashtable { { "Filename", dlg.FileName } });
        }

        /// <summary>Lets the user choose the table (BulkMailer: finds its address table), then loads it.</summary>
        private bool OpenTable(DBFTypes Type, Hashtable Params)
        {
            // Every path that reaches the null check assigns table, because the catch block
            // returns.
            CTableName table;
            // The name is worked out before connecting, so the messages below can name the source.
            string name = SourceName(Type, Params);
            using (DbConnection conn = this.Connect(Type, Params))
            {
                if (conn == null)
                    return false;
                try
                {
                    // Quotes is needed to build the complete name used to probe each table's
                    // columns.
                    string quotes = Quotes(conn);
                    // ODBC lists tables through its own catalog call on a separate connection. The
                    // other sources filter GetSchema rows to the TABLE_TYPE values TABLE, BASE
                    // TABLE and VIEW, since providers name base tables differently.
                    List<CTableName> tables = conn is OdbcConnection ? OdbcTables(Params["Connectionstring"].SafeString()) : conn.GetSchema("Tables").Rows.Cast<DataRow>()
                        .Where(r => r["TABLE_TYPE"].SafeString() == "TABLE" || r["TABLE_TYPE"].SafeString() == "BASE TABLE" || r["TABLE_TYPE"].SafeString() == "VIEW")
                        .Select(r => new CTableName("", r["TABLE_SCHEMA"].SafeString(), r["TABLE_NAME"].SafeString())).ToList();
                    // frmSelectTable.Choose returns the table the user picked.
                    if (Type != DBFTypes.BulkMailer)
                        table = frmSelectTable.Choose(this.ParentForm, name, tables);
                    else if ((table = tables.FirstOrDefault(t => HasColumns(conn, t.CompleteTableName("", quotes), BulkMailerColumns))) == null)
                        modGlobal.ErrMsgBox(string.Format(Resources.UDB7, name));
                }
                catch (Exception ex)
                {
                    modGlobal.ErrMsgBox(ex.Message);
                    return false;
                }
            }
            // A null table means the user cancelled or no address table was found.
            if (table == null)
                return false;
            // Params is changed in place, so the caller's Hashtable keeps Tablename and Schema.
            // ReopenTable reads these keys back.
            Params["Tablename"] = table.TableName;
            if (table.TableSchema != "")
                Params["Schema"] = table.TableSchema;
            return this.ReopenDatabase(Type, Params, this.MaxRecords);
        }

        /// <summary>
        /// A SchemaOnly reader returns the column names without fetching rows. Names match in any
        /// case. A failing probe throws into OpenTable's catch, which ends the whole search with a
        /// message.
        /// </summary>
        private static bool HasColumns(DbConnection Conn, string Table, string[] Columns)
        {
            using (DbCommand cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM " + Table;
                using (DbDataReader r = cmd.ExecuteReader(CommandBehavior.SchemaOnly))
                    return Columns.All(c => Enumerable.Range(0, r.FieldCount).Any(i => string.Equals(r.GetName(i), c, StringComparison.OrdinalIgnoreCase)));
            }
        }

        /// <summary>The SQL Server logon; for a reopen (Params given) with server and database fixed, so only the password is left to type.</summary>
        private Hashtable AskSQLServer(Hashtable Params)
        {
            // The form is disposed only after its values have been copied into the Hashtable.
            using (var frm = new frmSQLServerConnect())
            {
                // On a reopen, SQL authentication is forced and the server and database combos are
                // locked, so the saved server and catalog stay as they are.
                if (Params != null)
                {
                    frm.Server = Params["Server"].SafeString();
                    frm.Database = Params["Catalog"].SafeString();
                    frm.UserName = Params["UserID"].SafeString();
                    frm.SQLAuth = frmSQLServerConnect.SQLAuthTypes.SQLAuth_SQL;
                    frm.cboServer.Enabled = frm.cboDatabase.Enabled = false;
                }
                frm.ShowDialog(this.ParentForm);
                if (!frm.bOK)
                    return null;
                // A shallow Clone leaves the caller's Hashtable unchanged and carries its other
                // keys, such as Tablename and Schema, into the result.
                var p = Params == null ? new Hashtable() : (Hashtable)Params.Clone();
                p["Server"] = frm.Server;
                p["Catalog"] = frm.Database;
                // Trusted is true only for Windows authentication.
                p["Trusted"] = frm.SQLAuth == frmSQLServerConnect.SQLAuthTypes.SQLAuth_Win;
                p["UserID"] = frm.UserName;
                p["Password"] = frm.Password;
                return p;
            }
        }

        private bool ReopenTable(DBFTypes Type, Hashtable Params, int MaxRecords)
        {
            // The logon appears only for SQL Server with SQL authentication and no Password key.
            // Its clone then replaces Params, so the new password and the table keys go on
            // together. A cancelled logon returns false.
            if (Type == DBFTypes.SQLServer && !Params["Trusted"].SafeBool() && !Params.ContainsKey("Password") && (Params = this.AskSQLServer(Params)) == null)
                return false;
            // Sources without a schema have no Schema key.
            var table = new CTableName("", Params["Schema"].SafeString(), Params["Tablename"].SafeString());
            using (DbConnection conn = this.Connect(Type, Params))
            {
                if (conn == null)
                    return false;
                string quotes = Quotes(conn);
                string complete = table.CompleteTableName("", quotes);
                // Progress is forwarded to OnProgressChange.
                var reader = new TableReader { Progress = this.OnProgressChange };
                // Load receives the reader and the read as a delegate. A null result returns false
                // before SetSource, so the instance keeps its previous source.
                DataSet ds = this.Load(reader, () => reader.Read(conn, complete, MaxRecords), ShownName(table));
                if (ds == null)
                    return false;
                // SetSource runs first. The key columns, quotes and complete name below all
                // describe this same table.
                this.SetSource(ds, Type, Params, SourceName(Type, Params), ShownName(table));
                this.PrimaryKeys = reader.PrimaryKeys;
                this.QuotedIdentifiers = quotes;
                this.CompleteTablename = complete;
                return true;
            }
        }

        /// <summary>What the wizard shows as the database; an ODBC string without its password.</summary>
        private static string SourceName(DBFTypes Type, Hashtable Params)
        {
            // SQL Server gives "server - catalog". ODBC drops each pwd or password pair in any
            // case, so "DSN=x;PWD=y;UID=z" becomes "DSN=x;UID=z". The file types show their
            // Filename.
            switch (Type)
            {
                case DBFTypes.SQLServer: return Params["Server"].SafeString() + " - " + Params["Catalog"].SafeString();
                case DBFTypes.ODBC: return Regex.Replace(Params["Connectionstring"].SafeString(), @"(?i)(^|;)\s*(pwd|password)\s*=[^;]*", "");
                default: return Params["Filename"].SafeString();
            }
        }

        /// <summary>An open connection to the source of Params, or null after the program's message.</summary>
        private DbConnection Connect(DBFTypes Type, Hashtable Params)
        {
            // conn stays null if NewConnection throws, so the catch disposes only a connection
            // that was created.
            DbConnection conn = null;
            // The finally block restores the default cursor whether the open succeeds or fails.
            modGlobal.CursorWait();
            try
            {
                conn = NewConnection(Type, Params);
                conn.Open();
                return conn;
            }
            catch (Exception ex)
            {
                // A connection that was created but failed to open is disposed here, so no
                // half-open object is left.
                conn?.Dispose();
                modGlobal.CursorDefault();
                // The message names the source as SourceName gives it, so an ODBC password never
                // appears, followed by the exception text.
                modGlobal.ErrMsgBox(string.Format(Resources.UDB6, SourceName(Type, Params), ex.Message));
                return null;
            }
            finally
            {
                modGlobal.CursorDefault();
            }
        }

        // OLE DB connection strings go through a builder first: where OLE DB is missing (Mono) the
        // builder fails before a connection object exists, which would fail again in its finalizer.
        private static DbConnection NewConnection(DBFTypes Type, Hashtable Params)
        {
            if (Type == DBFTypes.SQLServer)
                return new SqlConnection(DatabaseHelpers.GetSQLServerConnectionString(Params["Server"].SafeString(), Params["Catalog"].SafeString(),
                    Params["Trusted"].SafeBool(), Params["UserID"].SafeString(), Params["Password"].SafeString(), 20));
            if (Type != DBFTypes.ODBC)
            {
                // Excel uses its own property class. Access and DBFTypes.BulkMailer share the
                // Access one. Only Data Source is set from Params.
                OleDBAccessConnectionProperties p = Type == DBFTypes.Excel ? new OleDBExcelConnectionProperties() : new OleDBAccessConnectionProperties();
                p["Data Source"] = Params["Filename"].SafeString();
                return new OleDbConnection(p.ToFullString());
            }
            string connectionString = Params["Connectionstring"].SafeString();
            // This builder only parses the string to see which keys it holds.
            var keys = new DbConnectionStringBuilder(true) { ConnectionString = connectionString };
            // Provider takes priority even when Driver or DSN are also present.
            if (keys.ContainsKey("Provider"))
                return new OleDbConnection(new OleDbConnectionStringBuilder(connectionString).ConnectionString);
            if (keys.ContainsKey("Driver") || keys.ContainsKey("DSN") || keys.ContainsKey("FileDSN"))
                return new OdbcConnection(connectionString);
            // A string with neither kind of key, for example Server=...;Database=..., goes to
            // SqlClient.
            return new SqlConnection(connectionString);
        }

        /// <summary>Opening and closing quote of the DBMS's identifiers.</summary>
        private static string Quotes(DbConnection Conn)
        {
            // Quoting an empty identifier returns just the quote pair, for example "[]". The
            // fallback "[]" covers SqlConnection.
            if (Conn is OdbcConnection odbc)
                return new OdbcCommandBuilder().QuoteIdentifier("", odbc);
            if (Conn is OleDbConnection oleDb)
                return new OleDbCommandBuilder().QuoteIdentifier("", oleDb);
            return "[]";
        }

        /// <summary>Reads one table: its first MaxRecords rows (0: all) with progress, Cancel and the key columns.</summary>
        private class TableReader : ICancelable
        {
            /// <summary>
            /// Called without a null check, so it has to be set before Read.
            /// </summary>
            public Action<int> Progress;
            /// <summary>
            /// Filled by Read from the IsKey column of the schema.
            /// </summary>
            public string[] PrimaryKeys;
            /// <summary>
            /// volatile because Cancel can only cut a running Read short when it is called from
            /// another thread while the loop runs.
            /// </summary>
            private volatile bool bCancel;
            private volatile bool bReading;

            /// <summary>After a Cancel the rows read so far.</summary>
            public DataSet Read(DbConnection Conn, string Table, int MaxRecords)
            {
                // Resetting the flag lets a reader read again after an earlier Cancel.
                this.bCancel = false;
                this.bReading = true;
                try
                {
                    var table = new DataTable(Table);
                    using (DbCommand cmd = Conn.CreateCommand())
                    {
                        // The progress total is MaxRecords when the read is limited, otherwise
                        // COUNT(*). With no limit and 2000 rows, the first percent step comes at
                        // row 20.
                        int total = MaxRecords;
                        if (MaxRecords <= 0)
                        {
                            cmd.CommandText = "SELECT COUNT(*) FROM " + Table;
                            total = Convert.ToInt32(cmd.ExecuteScalar());
                        }
                        cmd.CommandText = "SELECT * FROM " + Table;
                        // KeyInfo makes the schema table report IsKey for the key columns.
                        using (DbDataReader r = cmd.ExecuteReader(CommandBehavior.KeyInfo))
                        {
                            DataRow[] columns = r.GetSchemaTable().Rows.Cast<DataRow>().ToArray();
                            foreach (DataRow c in columns)
                                table.Columns.Add(c["ColumnName"].SafeString(), c["DataType"] as Type ?? typeof(object));
                            // The pattern matches only a boxed true, so false and DBNull are left
                            // out.
                            this.PrimaryKeys = columns.Where(c => c["IsKey"] is true).Select(c => c["ColumnName"].SafeString()).ToArray();
                            // One buffer is reused for every row, since Rows.Add copies the values
                            // into a new row.
                            var values = new object[r.FieldCount];
                            int percent = 0;
                            // The loop stops on Cancel, on reaching MaxRecords, or at the end of
                            // the rows.
                            while (!this.bCancel && (MaxRecords <= 0 || table.Rows.Count < MaxRecords) && r.Read())
                            {
                                r.GetValues(values);
                                table.Rows.Add(values);
                                // Math.Min caps the value at 100. A total of 0 gives 0 and avoids
                                // dividing by zero. Progress fires only when the percent changes,
                                // so at most about 100 times.
                                int p = total > 0 ? Math.Min(100, table.Rows.Count * 100 / total) : 0;
                                if (p != percent)
                                    this.Progress(percent = p);
                            }
                            // Rows left unread are not fetched.
                            cmd.Cancel();
                        }
                    }
                    // Reports 100 even after a Cancel or a limited read that stopped below 100.
                    this.Progress(100);
                    // AcceptChanges marks the rows as unchanged rather than added.
                    table.AcceptChanges();
                    var ds = new DataSet();
                    ds.Tables.Add(table);
                    return ds;
                }
                finally
                {
                    // bReading is cleared even when the read throws, so a later Cancel returns
                    // false.
                    this.bReading = false;
                }
            }

            /// <summary>
            /// Always sets the flag. The return value tells whether a read was running to stop.
            /// </summary>
            public bool Cancel()
            {
                this.bCancel = true;
                return this.bReading;
            }
        }

        /// <summary>The tables and views an ODBC driver lists (SQLTables, the ODBC catalog call), on a connection of its own.</summary>
        private static List<CTableName> OdbcTables(string ConnectionString)
        {
            // Allocates the environment, connection and statement handles in that order. Any
            // negative return counts as failure. The finally block frees only the handles that
            // were allocated, in reverse order.
            var tables = new List<CTableName>();
            IntPtr env = IntPtr.Zero, dbc = IntPtr.Zero, stmt = IntPtr.Zero;
            try
            {
                // The environment attribute is set before the connection handle is created from
                // it.
                if (SQLAllocHandle(1, IntPtr.Zero, out env) < 0 || SQLSetEnvAttr(env, 200, (IntPtr)3, 0) < 0)
                    throw new InvalidOperationException(Resources.OdbcConnectionUIControl_SQLAllocEnvFailed);
                if (SQLAllocHandle(2, env, out dbc) < 0)
                    throw new InvalidOperationException(Resources.OdbcConnectionUIControl_SQLAllocConnectFailed);
                // Failures up to here throw with a resource message, which OpenTable's catch
                // shows.
                if (SQLDriverConnect(dbc, IntPtr.Zero, ConnectionString, -3, null, 0, out short length, 0) < 0)
                    throw new InvalidOperationException(Resources.OdbcConnectionUIControl_SQLDriverConnectFailed);
                // If the statement or the catalog call fails, an empty list is returned instead of
                // an error.
                if (SQLAllocHandle(3, dbc, out stmt) < 0 || SQLTables(stmt, null, 0, null, 0, null, 0, "TABLE,VIEW", -3) < 0)
                    return tables;
                var buffer = new StringBuilder(256);
                // Fetches while SQLFetch returns 0 or 1. Any other code ends the list.
                for (short rc; (rc = SQLFetch(stmt)) == 0 || rc == 1;)
                {
                    var parts = new string[3];
                    for (ushort i = 0; i < 3; i++)
                        parts[i] = SQLGetData(stmt, (ushort)(i + 1), 1, buffer, (IntPtr)buffer.Capacity, out IntPtr indicator) >= 0 && indicator.ToInt64() >= 0 ? buffer.ToString() : "";
                    tables.Add(new CTableName("", parts[1], parts[2]));
                }
                return tables;
            }
            finally
            {
                if (stmt != IntPtr.Zero)
                    SQLFreeHandle(3, stmt);
                if (dbc != IntPtr.Zero)
                {
                    // The connection is disconnected before its handle is freed.
                    SQLDisconnect(dbc);
                    SQLFreeHandle(2, dbc);
                }
                if (env != IntPtr.Zero)
                    SQLFreeHandle(1, env);
            }
        }

        /// <summary>
        /// The ODBC entry points called directly. The calls that take strings pass them as ANSI.
        /// </summary>
        [DllImport("odbc32.dll")]
        private static extern short SQLAllocHandle(short HandleType, IntPtr InputHandle, out IntPtr OutputHandle);
        [DllImport("odbc32.dll")]
        private static extern short SQLSetEnvAttr(IntPtr Env, int Attribute, IntPtr Value, int Length);
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern short SQLDriverConnect(IntPtr Dbc, IntPtr Hwnd, string InString, short InLength, StringBuilder OutString, short OutMax, out short OutLength, ushort Completion);
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern short SQLTables(IntPtr Stmt, string Catalog, short CatalogLength, string Schema, short SchemaLength, string Table, short TableLength, string Types, short TypesLength);
        [DllImport("odbc32.dll")]
        private static extern short SQLFetch(IntPtr Stmt);
        [DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
        private static extern short SQLGetData(IntPtr Stmt, ushort Column, short TargetType, StringBuilder Value, IntPtr BufferLength, out IntPtr Indicator);
        [DllImport("odbc32.dll")]
        private static extern short SQLDisconnect(IntPtr Dbc);
        [DllImport("odbc32.dll")]
        private static extern short SQLFreeHandle(short HandleType, IntPtr Handle);
    }
}

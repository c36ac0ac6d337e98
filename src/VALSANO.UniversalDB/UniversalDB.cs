namespace VALSANO.UniversalDB
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.IO;
    using System.Windows.Forms;
    using VALSANO.Common;
    using VALSANO.UniversalDB.Properties;

    /// <summary>
    /// One data source of a project: opens it with the user (Open*) or again from its stored
    /// ConnectionParams (ReopenDatabase) and holds the loaded table in DS.Tables[0].
    /// </summary>
    public partial class UniversalDB
    {
        public enum DBFTypes { NONE, CSV, Excel, Access, SQLServer, WindowsContacts, Outlook, Sharepoint, BulkMailer, ODBC, OLEDB }

        public delegate void ShowStatusEventHandler(string S, bool WaitCursor);
        public delegate void ProgressChangeEventHandler(int PercentDone);
        public event ShowStatusEventHandler ShowStatus;
        public event ProgressChangeEventHandler ProgressChange;

        public DataSet DS { get; set; }
        public DBFTypes dbType { get; private set; } = DBFTypes.NONE;
        public string dbName { get; private set; } = "";
        public string Tablename { get; private set; } = "";
        public Hashtable ConnectionParams { get; private set; } = new Hashtable();
        public string[] PrimaryKeys { get; private set; }
        /// <summary>Opening and closing quote of the source's SQL names, e.g. "[]"; "" for none.</summary>
        public string QuotedIdentifiers { get; private set; } = "";
        public string CompleteTablename { get; private set; } = "";
        /// <summary>Row limit of the Open* methods; 0 loads all rows.</summary>
        public int MaxRecords { get; set; }
        /// <summary>Owner of the dialogs the Open* methods show.</summary>
        public Form ParentForm { get; set; }
        public string DBFTypeString => TypeString(this.dbType);

        /// <summary>The reader of the load in progress, for Cancel.</summary>
        private ICancelable Running;

        public static string TypeString(DBFTypes Type)
        {
            switch (Type)
            {
                case DBFTypes.CSV: return Resources.UDB_DBFTypeText;
                case DBFTypes.Excel: return Resources.UDB_DBFTypeExcel;
                case DBFTypes.Access: return Resources.UDB_DBFTypeAccess;
                case DBFTypes.SQLServer: return Resources.UDB_DBFTypeMSSqlServer;
                case DBFTypes.WindowsContacts: return Resources.UDB_DBFWindowsContacts;
                case DBFTypes.Outlook: return Resources.UDB_DBFTypeOutlook;
                case DBFTypes.Sharepoint: return Resources.UDB_DBFTypeSharePoint;
                case DBFTypes.BulkMailer: return Resources.UDB_DBFBulkMailer3;
                case DBFTypes.ODBC:
                case DBFTypes.OLEDB: return Resources.UDB_DBFTypeDatalink;
                default: return Resources.UDB_DBFTypeUnknown;
            }
        }

        /// <summary>Wraps a name in the first and last character of Quotes, doubling the closing one inside.</summary>
        public static string QuoteIdentifier(string Identifier, string Quotes)
        {
            if (string.IsNullOrEmpty(Quotes))
                return Identifier;
            string close = Quotes.Substring(Quotes.Length - 1);
            return Quotes.Substring(0, 1) + Identifier.Replace(close, close + close) + close;
        }

        /// <summary>True when an ODBC/datalink source names an Excel workbook.</summary>
        public static bool IsExcelDB(string dbName)
        {
            string name = dbName.SafeString().ToLowerInvariant();
            return name.Contains(".xls") || name.Contains("excel");
        }

        public bool OpenCSV()
        {
            string file;
            using (var dlg = new OpenFileDialog { Filter = Resources.UDB3, Title = Resources.UDB5 })
            {
                if (dlg.ShowDialog(this.ParentForm) != DialogResult.OK)
                    return false;
                file = dlg.FileName;
            }
            using (var frm = new frmCSV { Filename = file })
            {
                frm.ShowDialog(this.ParentForm);
                if (!frm.bOK)
                    return false;
                var p = new Hashtable
                {
                    { "Filename", file }, { "Delimiter", frm.Delimiter == "\t" ? "TAB" : frm.Delimiter }, { "TextMarker", frm.TextMarker },
                    { "DecimalMarker", frm.DezimalMarker }, { "ConvertFromAscii", frm.ConvertFromAscii }, { "ColumnHeaders", frm.ColumnHeaders }
                };
                return this.ReopenDatabase(DBFTypes.CSV, p, this.MaxRecords);
            }
        }

        private static bool NotAvailable(DBFTypes Type)
        {
            modGlobal.ErrMsgBox(string.Format(Resources.UDB1, TypeString(Type)));
            return false;
        }

        /// <summary>
        /// Loads the source again from its parameters without asking; MaxRecords 0 loads all rows,
        /// a limit the first rows of the full load. Values may be strings (project file) or bools.
        /// </summary>
        public bool ReopenDatabase(DBFTypes Type, Hashtable Params, int MaxRecords)
        {
            if (IsTableSource(Type))
                return this.ReopenTable(Type, Params, MaxRecords);
            if (Type == DBFTypes.Sharepoint)
                return this.ReopenSharePoint(Params, MaxRecords);
            if (Type == DBFTypes.WindowsContacts || Type == DBFTypes.Outlook)
                return this.ReopenContacts(Type, Params, MaxRecords);
            if (Type != DBFTypes.CSV)
                return NotAvailable(Type);
            string file = Params["Filename"].SafeString();
            if (!File.Exists(file))
            {
                modGlobal.ErrMsgBox(string.Format(Resources.UDB4, file));
                return false;
            }
            var reader = new clsCSVReader
            {
                Filename = file,
                // A tab is kept as "TAB": the project file trims it off a value.
                Delimiter = Params["Delimiter"].SafeString().Equals("TAB", StringComparison.OrdinalIgnoreCase) ? "\t" : Params["Delimiter"].SafeString(),
                TextMarker = Params["TextMarker"].SafeString(),
                DecimalMarker = Params["DecimalMarker"].SafeString(),
                ConvertFromAscii = Params["ConvertFromAscii"].SafeBool(),
                ColumnHeaders = Params["ColumnHeaders"].SafeBool()
            };
            reader.ProgressChange += this.OnProgressChange;
            DataSet ds = this.Load(reader, () => reader.GetDataset(MaxRecords), file);
            if (ds == null)
                return false;
            this.SetSource(ds, DBFTypes.CSV, Params, file, Path.GetFileName(file));
            return true;
        }

        private DataSet Load(ICancelable Reader, Func<DataSet> Read, string Name)
        {
            this.Running = Reader;
            this.ShowStatus?.Invoke(string.Format(Resources.UDB2, Name), true);
            try
            {
                return Read();
            }
            catch (Exception ex)
            {
                modGlobal.ErrMsgBox(ex.Message);
                return null;
            }
            finally
            {
                this.Running = null;
                this.ShowStatus?.Invoke("", false);
            }
        }

        private void OnProgressChange(int PercentDone)
        {
            this.ProgressChange?.Invoke(PercentDone);
        }

        private void SetSource(DataSet ds, DBFTypes Type, Hashtable Params, string Name, string Table)
        {
            this.DS = ds;
            this.dbType = Type;
            this.ConnectionParams = Params;
            this.dbName = Name;
            this.Tablename = Table;
            this.PrimaryKeys = null;
            this.QuotedIdentifiers = "";
            this.CompleteTablename = Table;
        }

        /// <summary>Cancels the load in progress; true when there was one to cancel.</summary>
        public bool Cancel()
        {
            ICancelable r = this.Running;
            return r != null && r.Cancel();
        }

        /// <summary>
        /// Numbers the rows 1, 2, ... in load order in a new int column; a limited load so gets the
        /// numbers of the same rows in the full load. AsFirstColumn puts it at ordinal 0, which
        /// stays the same even when a full load brings more columns.
        /// </summary>
        public bool AddLineNumbers(string ColumnName, bool AsFirstColumn)
        {
            if (this.DS == null || this.DS.Tables.Count == 0)
                return false;
            DataTable t = this.DS.Tables[0];
            if (t.Columns.Contains(ColumnName))
                return false;
            DataColumn col = t.Columns.Add(ColumnName, typeof(int));
            if (AsFirstColumn)
                col.SetOrdinal(0);
            for (int i = 0; i < t.Rows.Count; i++)
                t.Rows[i][col] = i + 1;
            t.AcceptChanges();
            return true;
        }

        /// <summary>A copy with the same source and parameters (and subscribers); the data only with CloneDataset.</summary>
        public UniversalDB Clone(bool CloneDataset)
        {
            var copy = (UniversalDB)this.MemberwiseClone();
            copy.ConnectionParams = (Hashtable)this.ConnectionParams.Clone();
            copy.DS = CloneDataset && this.DS != null ? this.DS.Copy() : null;
            copy.Running = null;
            return copy;
        }
    }
}

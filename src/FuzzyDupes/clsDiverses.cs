/*
 * Holds the settings of a duplicate-search project (data source type, connection parameters, ID
 * column, two thresholds and an ordered list of per-field options) and moves them to and from an
 * INI-style project file. OpenProject resets state and reads the version. It then branches to the
 * legacy parser for major versions below 5, or otherwise copies every key of the Connection
 * section. After that it reads the ID, the thresholds and numbered Field_NNN blocks. SaveProject
 * writes the same layout back. Deletion goes through GetEditBase, which picks an EditBase subclass
 * from UDB.dbType. DeleteRecords drives that subclass row by row, and Cancel sets a flag that the
 * loop checks between rows.
 */
namespace FuzzyDupes
{
    using VALSANO.Common;
    using VALSANO.UniversalDB;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public class clsProject
    {
        /// <summary>
        /// Set from the result of UDB.Cancel() and cleared by OpenProject, ReopenProject and Reset;
        /// ReopenProject returns false when it is set after the database reopen.
        /// </summary>
        private bool bCanceled;
        /// <summary>
        /// Raised by Cancel only while IsDeleting is true; DeleteRecords clears it before its loop
        /// and checks it after each row.
        /// </summary>
        private bool bCancelDelete;
        /// <summary>
        /// True only for the duration of DeleteRecords, so that Cancel stops the delete loop
        /// instead of forwarding to UDB.Cancel.
        /// </summary>
        private bool IsDeleting;
        private CollFieldOptions pCollFields = new CollFieldOptions();
        /// <summary>
        /// The constructor calls Reset, which overwrites this initializer (and the one of
        /// pThreshold) with 0.0 before any file is read.
        /// </summary>
        private double pClusterThreshold = 0.6666666667;
        private Hashtable pConnectionParams;
        /// <summary>
        /// Value read from or written to the project file and handed to UDB.ReopenDatabase;
        /// CanDelete, GetEditBase and Clone consult UDB.dbType instead.
        /// </summary>
        private UniversalDB.DBFTypes pDBMS;
        private bool pDirty;
        private bool pIsProjectOpen;
        private string pID = "";
        private string pProjPath = "";
        private string pSafeID = "";
        private double pThreshold = 90.0;
        /// <summary>
        /// Reset sets this to 5, so a project that was never loaded from a file counts as the
        /// current format; values below 5 select the legacy parser and current-culture number
        /// parsing.
        /// </summary>
        private int pVersionMajor;
        private int pVersionMinor;
        public UniversalDB UDB;
        /// <summary>
        /// Backing delegate for ProgressChange; every call site checks it for null before invoking
        /// it directly.
        /// </summary>
        private ProgressChangeEventHandler ProgressChangeEvent;

        public event ProgressChangeEventHandler ProgressChange
        {
            add
            {
                this.ProgressChangeEvent = (ProgressChangeEventHandler) Delegate.Combine(this.ProgressChangeEvent, value);
            }
            remove
            {
                this.ProgressChangeEvent = (ProgressChangeEventHandler) Delegate.Remove(this.ProgressChangeEvent, value);
            }
        }

        /// <summary>
        /// Reset runs while UDB is still null, so its dataset-disposal branch is skipped here.
        /// </summary>
        public clsProject()
        {
            this.Reset();
            this.UDB = new UniversalDB();
        }

        /// <summary>
        /// Routes the request by phase: during DeleteRecords it only flags the loop, otherwise it
        /// asks UDB to cancel and keeps UDB's answer as the Canceled state.
        /// </summary>
        public void Cancel()
        {
            if (this.IsDeleting)
            {
                this.bCancelDelete = true;
            }
            else if (this.UDB != null)
            {
                this.bCanceled = this.UDB.Cancel();
            }
        }

        /// <summary>
        /// Lists the same six source types for which GetEditBase returns an editor, and also
        /// requires an open project.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                bool canDeleteType = false;
                canDeleteType = ((((this.UDB.dbType == UniversalDB.DBFTypes.Access) || (this.UDB.dbType == UniversalDB.DBFTypes.ODBC)) || ((this.UDB.dbType == UniversalDB.DBFTypes.OLEDB) || (this.UDB.dbType == UniversalDB.DBFTypes.SQLServer))) || (this.UDB.dbType == UniversalDB.DBFTypes.Outlook)) || (this.UDB.dbType == UniversalDB.DBFTypes.WindowsContacts);
                return (canDeleteType && this.IsProjectOpen);
            }
        }

        /// <summary>
        /// Clearing the path after Reset means a later SaveProject falls back to unnamed.fdp under
        /// Program.ApplicationRoot.
        /// </summary>
        public void CloseProject()
        {
            this.Reset();
            this.pProjPath = "";
        }

        /// <summary>
        /// Maps the numeric DBMS codes of pre-5 project files to the enum and rebuilds the
        /// connection parameter keys from the old entries; codes other than 0–5 and 7 give NONE
        /// with no parameters, and the method returns true in every case.
        /// </summary>
        private bool ContinueOpen40Project()
        {
            Hashtable connectionParams = new Hashtable();
            // The field and the local refer to the same Hashtable, so the entries added below are
            // visible through pConnectionParams at once.
            this.pConnectionParams = connectionParams;
            string value = "";
            string dbms = "";
            string filename = "";
            string tablename = "";
            INIFile file = new INIFile
            {
                Filename = this.pProjPath
            };
            dbms = file.INIRead("Database", "DBMS", "0");
            switch (dbms)
            {
                // No parameters are added for code 0, so the table stays empty.
                case "0":
                    this.pDBMS = UniversalDB.DBFTypes.NONE;
                    value = file.INIRead("Database", "ConnectionString", "");
                    break;

                case "1":
                    this.pDBMS = UniversalDB.DBFTypes.Access;
                    value = file.INIRead("Database", "Connection", "");
                    // The file name is the text that Strings.FindBlock finds between "Data
                    // Source=" and the next ";" of the stored connection string.
                    filename = Strings.FindBlock(value, "Data Source=", ";");
                    tablename = file.INIRead("Database", "Table", "");
                    connectionParams.Add("Filename", filename);
                    connectionParams.Add("Tablename", tablename);
                    break;

                case "2":
                    this.pDBMS = UniversalDB.DBFTypes.SQLServer;
                    value = file.INIRead("Database", "Connection", "");
                    string server = Strings.FindBlock(value, "Data Source=", ";");
                    string catalog = Strings.FindBlock(value, "Initial Catalog=", ";");
                    string integratedSecurity = Strings.FindBlock(value, "Integrated Security=", ";");
                    string userID = Strings.FindBlock(value, "User ID=", ";");
                    connectionParams.Add("Server", server);
                    connectionParams.Add("Catalog", catalog);
                    // Stored as a bool rather than a string; the comparison is against the
                    // upper-cased value, so "sspi" also yields true.
                    connectionParams.Add("Trusted", integratedSecurity.ToUpper() == "SSPI");
                    connectionParams.Add("UserID", userID);
                    tablename = file.INIRead("Database", "Table", "");
                    connectionParams.Add("Tablename", tablename);
                    break;

                case "3":
                    this.pDBMS = UniversalDB.DBFTypes.Excel;
                    value = file.INIRead("Database", "Connection", "");
                    filename = Strings.FindBlock(value, "Data Source=", ";");
                    tablename = file.INIRead("Database", "Table", "");
                    connectionParams.Add("Filename", filename);
                    connectionParams.Add("Tablename", tablename);
                    break;

                case "4":
                    this.pDBMS = UniversalDB.DBFTypes.CSV;
                    filename = file.INIRead("Textfile", "Filename", "");
                    string delimiter = file.INIRead("Textfile", "Delimiter", "");
                    string textMarker = file.INIRead("Textfile", "TextMarker", "");
                    // The file key is DezimalMarker, but the parameter key is DecimalMarker.
                    string decimalMarker = file.INIRead("Textfile", "DezimalMarker", "");
                    string convertFromAscii = file.INIRead("Textfile", "ConvertFromAscii", "");
                    string columnHeaders = file.INIRead("Textfile", "HDR", "");
                    connectionParams.Add("Filename", filename);
                    connectionParams.Add("Delimiter", delimiter);
                    connectionParams.Add("TextMarker", textMarker);
                    connectionParams.Add("DecimalMarker", decimalMarker);
                    // These two parameters are bools; the other text-file parameters stay strings.
                    connectionParams.Add("ConvertFromAscii", Strings.ParseBool(convertFromAscii));
                    connectionParams.Add("ColumnHeaders", Strings.ParseBool(columnHeaders));
                    break;

                case "5":
                    this.pDBMS = UniversalDB.DBFTypes.Outlook;
                    value = file.INIRead("Outlook", "OutlookFolder", "");
                    // The single legacy folder becomes the parameter Folder001.
                    connectionParams.Add("Folder001", value);
                    break;

                case "7":
                    this.pDBMS = UniversalDB.DBFTypes.ODBC;
                    value = file.INIRead("Database", "Connection", "");
                    connectionParams.Add("Connectionstring", value);
                    value = file.INIRead("Database", "Table", "");
                    connectionParams.Add("Tablename", value);
                    break;

                default:
                    this.pDBMS = UniversalDB.DBFTypes.NONE;
                    break;
            }
            this.pConnectionParams = connectionParams;
            return true;
        }

        /// <summary>
        /// Returns how many rows the editor reported as deleted. The return is 0, with no progress
        /// event, when no editor exists for the source type or its connection fails to open. Each
        /// row's key is read from the column named by ID.
        /// </summary>
        public int DeleteRecords(DataTable TBLDelete)
        {
            EditBase editBase = this.GetEditBase();
            if (editBase == null)
            {
                return 0;
            }
            if (!editBase.OpenConnection())
            {
                return 0;
            }
            this.bCancelDelete = false;
            this.IsDeleting = true;
            int deletedCount = 0;
            // An initial 0 lets listeners reset their display before the first row.
            if (this.ProgressChangeEvent != null)
            {
                this.ProgressChangeEvent(0);
            }
            int PercentDone = 0;
            int rowCount = TBLDelete.Rows.Count;
            int rowsDone = 0;
            foreach (DataRow row in TBLDelete.Rows)
            {
                // A failure on one row is swallowed, so the loop goes on to the next row and the
                // row is not counted.
                try
                {
                    if (editBase.DeleteRecord(row[this.ID]))
                    {
                        deletedCount++;
                    }
                }
                catch (Exception)
                {
                }
                rowsDone++;
                if (this.ProgressChangeEvent != null)
                {
                    // Integer percent, sent only when it changes: with 3 rows the events are 33,
                    // 66 and 100; with 250 rows the first row gives 100/250 = 0, which equals
                    // PercentDone, so no event fires until row 3 gives 1.
                    int percent = (rowsDone * 100) / rowCount;
                    if (percent != PercentDone)
                    {
                        this.ProgressChangeEvent(percent);
                        PercentDone = percent;
                    }
                }
                // Checked after the current row's delete and progress update, so a cancel never
                // interrupts a row part-way.
                if (this.bCancelDelete)
                {
                    break;
                }
            }
            editBase.Dispose();
            // The final 100 is sent even when the loop was cancelled early.
            if (this.ProgressChangeEvent != null)
            {
                this.ProgressChangeEvent(100);
            }
            this.IsDeleting = false;
            return deletedCount;
        }

        /// <summary>
        /// Chooses the editor by UDB.dbType: OLEDB reuses EditAccess, ODBC uses EditADODB, and any
        /// other type returns null.
        /// </summary>
        public EditBase GetEditBase()
        {
            EditBase editBase = null;
            switch (this.UDB.dbType)
            {
                case UniversalDB.DBFTypes.Access:
                    editBase = new EditAccess();
                    break;

                case UniversalDB.DBFTypes.ODBC:
                    editBase = new EditADODB();
                    break;

                case UniversalDB.DBFTypes.OLEDB:
                    editBase = new EditAccess();
                    break;

                case UniversalDB.DBFTypes.SQLServer:
                    editBase = new EditSQLServer();
                    break;

                case UniversalDB.DBFTypes.Outlook:
                    editBase = new EditOutlook();
                    break;

                case UniversalDB.DBFTypes.WindowsContacts:
                    editBase = new EditWindowsContacts();
                    break;

                default:
                    return null;
            }
            if (editBase == null)
            {
                return null;
            }
            // The back-reference lets the editor read the project's ID, UDB and ConnectionParams.
            editBase.Project = this;
            return editBase;
        }

        public bool IsProjectOpen => this.pIsProjectOpen;

        /// <summary>
        /// Needs ProjPath set beforehand. A missing file returns false before Reset, so the
        /// previous project state stays intact. A file without field blocks returns false with the
        /// project left closed.
        /// </summary>
        public bool OpenProject()
        {
            this.bCanceled = false;
            if (!HelperFunctions.FileExists(this.pProjPath))
            {
                return false;
            }
            this.Reset();
            INIFile file = new INIFile
            {
                Filename = this.pProjPath
            };
            string entry = "";
            this.pVersionMajor = 0;
            this.pVersionMinor = 0;
            entry = file.INIRead("Version", "Major", "0");
            this.pVersionMajor = entry.SafeInt();
            entry = file.INIRead("Version", "Minor", "0");
            this.pVersionMinor = entry.SafeInt();
            // A file without a Version section reads as major 0 and therefore takes the legacy
            // path as well.
            if (this.pVersionMajor < 5)
            {
                if (!this.ContinueOpen40Project())
                {
                    return false;
                }
            }
            else
            {
                entry = file.INIRead("Database", "DBMS", "0");
                try
                {
                    // Parses the enum name that SaveProject wrote with ToString, ignoring case; a
                    // name that does not parse gives NONE.
                    this.pDBMS = (UniversalDB.DBFTypes)Enum.Parse(typeof(UniversalDB.DBFTypes), entry, true);
                }
                catch (Exception)
                {
                    if (this.pVersionMajor != 0)
                    {
                        this.pDBMS = UniversalDB.DBFTypes.NONE;
                    }
                    else
                    {
                        this.pDBMS = UniversalDB.DBFTypes.Access;
                    }
                }
                Hashtable connectionParams = new Hashtable();
                ArrayList keys = file.INIReadKeys("Connection");
                // Every key of the Connection section is copied as a string, so the bools that the
                // legacy path stored come back as text after a save and reload.
                foreach (string key in keys)
                {
                    string value = file.INIRead("Connection", key, "");
                    connectionParams.Add(key, value);
                }
                this.pConnectionParams = connectionParams;
            }
            entry = file.INIRead("Database", "ID", "");
            if (entry != "")
            {
                // ID and SafeID are set directly rather than through the ID property, so loading
                // does not mark the project dirty.
                this.pID = entry;
                // SafeID stays empty when no ID is stored; Reset clears it.
                this.pSafeID = this.Brackets(entry);
            }
            entry = file.INIRead("Database", "Threshold", "90");
            this.pThreshold = entry.SafeDouble();
            entry = file.INIRead("Database", "ClusterThreshold", "0.666666666666667");
            // Legacy files use the number format of the current culture and newer files use en-US.
            // A newly constructed CultureInfo has a writable NumberFormat, which is why the next
            // line may change it.
            NumberFormatInfo provider = this.pVersionMajor < 5 ? new CultureInfo(CultureInfo.CurrentCulture.LCID).NumberFormat : new CultureInfo("en-US", false).NumberFormat;
            // With the group separator emptied, no group-separator character is accepted in the
            // threshold text; any parse failure falls back to 0.6666666666667.
            provider.NumberGroupSeparator = "";
            try
            {
                this.pClusterThreshold = double.Parse(entry, provider);
            }
            catch (Exception)
            {
                this.pClusterThreshold = 0.6666666666667;
            }
            int fieldNumber = 0;
            bool found = true;
            // Reads blocks Field_001, Field_002 and onward, the same names that SaveProject
            // builds, and stops at the first block with an empty Fieldname; a gap in the numbering
            // ends the list there.
            while (found)
            {
                bool cluster;
                bool dSearch;
                fieldNumber++;
                entry = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "Fieldname", "");
                found = entry.Length > 0;
                if (found)
                {
                    string fieldname = entry;
                    // Files without a Version section carry no Cluster or DSearch entries, so
                    // every field is used for both.
                    if (this.pVersionMajor == 0)
                    {
                        cluster = true;
                        dSearch = true;
                    }
                    else
                    {
                        cluster = false;
                        entry = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "Cluster", "");
                        cluster = Strings.ParseBool(entry);
                        dSearch = false;
                        entry = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "DSearch", "");
                        dSearch = Strings.ParseBool(entry);
                    }
                    entry = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "Weight", "1");
                    // Weight is read as an int, defaulting to 1, although FieldOptions.Weight is a
                    // double.
                    int weight = entry.SafeInt(1);
                    entry = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "CompareNull", "0");
                    // SaveProject writes this flag with bool.ToString, unlike the other flags,
                    // which it writes through Bool2Int.
                    bool compareNull = Strings.ParseBool(entry);
                    entry = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "NormalizeStandard", "1");
                    bool normalizeStandard = Strings.ParseBool(entry);
                    string normalizeRule1 = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "NormalizeRule1", "DEFAULT");
                    string normalizeRule2 = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "NormalizeRule2", "");
                    string normalizeRule3 = file.INIRead("Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3), "NormalizeRule3", "");
                    this.pCollFields.Add(fieldname, cluster, dSearch, weight, compareNull, normalizeStandard, normalizeRule1, normalizeRule2, normalizeRule3);
                }
            }
            if (this.pCollFields.Count == 0)
            {
                // A project without fields is rejected with an error box, and pIsProjectOpen stays
                // false.
                Program.ErrMsgBox(FuzzyDupes.Properties.Resources.ProjectNoFields);
                return false;
            }
            this.pIsProjectOpen = true;
            return true;
        }

        /// <summary>
        /// Clears all project settings but keeps pProjPath, pConnectionParams and the UDB object;
        /// only UDB's dataset is disposed, followed by a forced collection. Version 5 makes an
        /// unloaded project count as the current file format.
        /// </summary>
        public void Reset()
        {
            this.pDirty = false;
            this.pDBMS = UniversalDB.DBFTypes.NONE;
            this.pID = "";
            this.pSafeID = "";
            this.pThreshold = 0.0;
            this.pClusterThreshold = 0.0;
            this.pIsProjectOpen = false;
            this.pCollFields.Clear();
            this.pVersionMajor = 5;
            this.pVersionMinor = 0;
            this.bCanceled = false;
            if (this.UDB != null)
            {
                if (this.UDB.DS != null)
                {
                    this.UDB.DS.Dispose();
                    this.UDB.DS = null;
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Reopens the data through UDB with the stored DBMS and parameters, limited by MaxRecords.
        /// </summary>
        public bool ReopenProject(int MaxRecords)
        {
            this.bCanceled = false;
            if (!this.UDB.ReopenDatabase(this.pDBMS, this.pConnectionParams, MaxRecords))
            {
                return false;
            }
            // Takes UDB's parameters after the reopen; the clone gives the project its own table,
            // separate from UDB's.
            this.pConnectionParams = (Hashtable)this.UDB.ConnectionParams.Clone();
            if (this.bCanceled)
            {
                return false;
            }
            // Without an ID column, UDB must succeed in adding the _Line# column, or the reopen
            // counts as failed.
            if ((this.ID == "") && !this.UDB.AddLineNumbers("_Line#", true))
            {
                return false;
            }
            return true;
        }

        public bool SaveProject()
        {
            if (this.pProjPath == "")
            {
                this.pProjPath = Program.ApplicationRoot + "unnamed.fdp";
            }
            // Deleting the old file first ensures that no entry of the previous file, such as a
            // surplus Field_NNN block, survives the rewrite; if the delete fails, the message is
            // shown and nothing is written.
            if (HelperFunctions.FileExists(this.pProjPath))
            {
                try
                {
                    File.Delete(this.pProjPath);
                }
                catch (Exception exception)
                {
                    Program.ErrMsgBox(exception.Message);
                    return false;
                }
            }
            INIFile file = new INIFile
            {
                Filename = this.pProjPath
            };
            // The version stored is the file version of the running assembly, which OpenProject
            // later uses to pick the parser.
            file.INIWrite("Version", "Major", FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart.ToString());
            file.INIWrite("Version", "Minor", FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart.ToString());
            file.INIWrite("Database", "DBMS", this.pDBMS.ToString());
            if (this.pConnectionParams != null)
            {
                foreach (string key in this.pConnectionParams.Keys)
                {
                    // Password entries are never written, so they are absent from ConnectionParams
                    // after a reload.
                    if ((key != "Password") && (key != "DBPassword"))
                    {
                        file.INIWrite("Connection", key, this.pConnectionParams[key].ToString());
                    }
                }
            }
            file.INIWrite("Database", "ID", this.pID);
            file.INIWrite("Database", "Threshold", Strings.SQLDouble(this.pThreshold));
            file.INIWrite("Database", "ClusterThreshold", Strings.SQLDouble(this.pClusterThreshold));
            int fieldNumber = 0;
            // Only fields with DSearch or Cluster set are written, numbered without gaps: for A
            // (cluster), B (neither) and C (dsearch), A becomes Field_001, C becomes Field_002,
            // and B is left out of the file.
            for (int i = 0; i < this.pCollFields.Count; i++)
            {
                if (this.pCollFields[i].DSearch || this.pCollFields[i].Cluster)
                {
                    fieldNumber++;
                    string targetBlock = "Field_" + Strings.LeadingZero(fieldNumber.ToString(), 3);
                    file.INIWrite(targetBlock, "Fieldname", this.pCollFields[i].Fieldname);
                    file.INIWrite(targetBlock, "Cluster", Strings.Bool2Int(this.pCollFields[i].Cluster).ToString());
                    file.INIWrite(targetBlock, "DSearch", Strings.Bool2Int(this.pCollFields[i].DSearch).ToString());
                    file.INIWrite(targetBlock, "Weight", this.pCollFields[i].Weight.ToString());
                    file.INIWrite(targetBlock, "CompareNull", this.pCollFields[i].CompareNull.ToString());
                    file.INIWrite(targetBlock, "NormalizeStandard", Strings.Bool2Int(this.pCollFields[i].NormalizeStandard).ToString());
                    file.INIWrite(targetBlock, "NormalizeRule1", this.pCollFields[i].NormalizeRule1);
                    file.INIWrite(targetBlock, "NormalizeRule2", this.pCollFields[i].NormalizeRule2);
                    file.INIWrite(targetBlock, "NormalizeRule3", this.pCollFields[i].NormalizeRule3);
                }
            }
            this.pDirty = false;
            return true;
        }

        /// <summary>
        /// Sets the open flag without reading any file; CanDelete depends on this flag.
        /// </summary>
        public void SetProjektOpen()
        {
            this.pIsProjectOpen = true;
        }

        /// <summary>
        /// Builds an independent project object without marking it open. DBMS and ConnectionParams
        /// come from UDB, not from this project's fields. The DBMS and ID setters leave the clone
        /// dirty. GetRange copies the list only, so both projects share the same FieldOptions
        /// objects.
        /// </summary>
        public clsProject Clone(bool CloneDataset)
        {
            clsProject target = new clsProject();
            target.Reset();
            target.ProjPath = this.ProjPath;
            target.DBMS = this.UDB.dbType;
            target.UDB = this.UDB.Clone(CloneDataset);
            target.ID = this.ID;
            target.Threshold = this.Threshold;
            target.ClusterThreshold = this.ClusterThreshold;
            target.ConnectionParams = (Hashtable)this.UDB.ConnectionParams.Clone();
            target.CollFields.Clear();
            target.CollFields.AddRange(this.CollFields.GetRange(0, this.CollFields.Count));
            target.VersionMajor = this.VersionMajor;
            target.VersionMinor = this.VersionMinor;
            return target;
        }

        /// <summary>
        /// Wraps S unless it both starts with "[" and ends with "]": "Cust" becomes "[Cust]",
        /// "[Cust]" is unchanged, and "[Cust" becomes "[[Cust]".
        /// </summary>
        private string Brackets(string S)
        {
            if ((Strings.StrLeft(S, 1) != "[") || (Strings.StrRight(S, 1) != "]"))
            {
                return ("[" + S + "]");
            }
            return S;
        }

        /// <summary>
        /// Only a value that both starts with "[" and ends with "]" is passed through StrMid; every
        /// other value comes back unchanged.
        /// </summary>
        private string NoBrackets(string S)
        {
            if ((Strings.StrLeft(S, 1) == "[") && (Strings.StrRight(S, 1) == "]"))
            {
                return Strings.StrMid(S, 2, S.Length - 2);
            }
            return S;
        }

        private void UnloadSplash()
        {
        }

        public bool Canceled => this.bCanceled;

        public string ProjPath
        {
            get
            {
                return this.pProjPath;
            }
            set
            {
                this.pProjPath = value;
            }
        }

        public bool Dirty
        {
            get
            {
                return this.pDirty;
            }
            set
            {
                this.pDirty = value;
            }
        }

        /// <summary>
        /// Among the setters, only those of DBMS, ID, Threshold and ClusterThreshold mark the
        /// project dirty.
        /// </summary>
        public UniversalDB.DBFTypes DBMS
        {
            get
            {
                return this.pDBMS;
            }
            set
            {
                this.pDBMS = value;
                this.pDirty = true;
            }
        }

        public Hashtable ConnectionParams
        {
            get
            {
                return this.pConnectionParams;
            }
            set
            {
                this.pConnectionParams = value;
            }
        }

        public string ID
        {
            get
            {
                return this.pID;
            }
            set
            {
                this.pID = value;
                // Keeps SafeID in step with ID, so SafeID always holds the bracketed form of the
                // last value set.
                this.pSafeID = this.Brackets(value);
                this.pDirty = true;
            }
        }

        public string SafeID => this.pSafeID;

        public double Threshold
        {
            get
            {
                return this.pThreshold;
            }
            set
            {
                this.pThreshold = value;
                this.pDirty = true;
            }
        }

        public double ClusterThreshold
        {
            get
            {
                return this.pClusterThreshold;
            }
            set
            {
                this.pClusterThreshold = value;
                this.pDirty = true;
            }
        }

        public CollFieldOptions CollFields
        {
            get
            {
                return this.pCollFields;
            }
            set
            {
                this.pCollFields = value;
            }
        }

        public int VersionMajor
        {
            get
            {
                return this.pVersionMajor;
            }
            set
            {
                this.pVersionMajor = value;
            }
        }

        public int VersionMinor
        {
            get
            {
                return this.pVersionMinor;
            }
            set
            {
                this.pVersionMinor = value;
            }
        }

        public delegate void ProgressChangeEventHandler(int PercentDone);
    }

    /// <summary>
    /// Settings for one compared field. CurrentValue starts as DBNull and is never saved. Weight
    /// defaults to 0 here, while OpenProject uses 1 when the entry is missing.
    /// </summary>
    public class FieldOptions
    {
        public bool Cluster;
        public object CurrentValue = DBNull.Value;
        public bool DSearch;
        public string Fieldname = "";
        public bool CompareNull;
        public bool NormalizeStandard = true;
        public string NormalizeRule1 = "DEFAULT";
        public string NormalizeRule2 = "";
        public string NormalizeRule3 = "";
        public double Weight;
    }

    public class CollFieldOptions : List<FieldOptions>
    {
        public void Add(string Fieldname, bool Cluster, bool DSearch, double Weight, bool CompareNull, bool NormalizeStandard, string NormalizeRule1, string NormalizeRule2, string NormalizeRule3)
        {
            FieldOptions item = new FieldOptions
            {
                Fieldname = Fieldname,
                Cluster = Cluster,
                DSearch = DSearch,
                Weight = Weight,
                CompareNull = CompareNull,
                NormalizeStandard = NormalizeStandard,
                NormalizeRule1 = NormalizeRule1,
                NormalizeRule2 = NormalizeRule2,
                NormalizeRule3 = NormalizeRule3
            };
            base.Add(item);
        }

        /// <summary>
        /// Returns the first entry whose Fieldname matches exactly, with case-sensitive string
        /// equality, or null when none matches.
        /// </summary>
        public FieldOptions GetItem(string Fieldname)
        {
            FieldOptions options = null;
            for (int i = 0; i < this.Count; i++)
            {
                options = base[i];
                if (options.Fieldname == Fieldname)
                {
                    return options;
                }
            }
            return null;
        }

        /// <summary>
        /// Grows the list with default entries until the index exists: with Count 2 and index 4,
        /// three entries are added. A negative index skips the loop, and the list indexer then
        /// throws.
        /// </summary>
        public FieldOptions GetItemAt(int index)
        {
            while (index >= this.Count)
            {
                base.Add(new FieldOptions());
            }
            return base[index];
        }
    }
}

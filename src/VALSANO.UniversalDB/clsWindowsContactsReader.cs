/*
 * Scans a folder tree for *.contact files, reads each into a Contact, and builds a one-table
 * DataSet with one row per file that was read and filled without an exception. GetDataset first
 * lets the file enumerator collect the whole file list, then calls InitDataset to replace any
 * earlier DataSet, then fills rows while raising percentage progress and counting failed files.
 * While filling, each non-empty contact ID is mapped to its file path, and DeleteItem later uses
 * that map to find the file to delete. Cancel through ICancelable sets a flag that the fill loop
 * checks after each file, and also cancels the enumerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using VALSANO.UniversalDB.WindowsContacts;
using System.Data;


namespace VALSANO.UniversalDB
{    
    public class clsWindowsContactsReader : ICancelable
    {
        /// <summary>
        /// Reset at the start of each GetDataset that gets past the path check. A file for which
        /// ReadFromFile returns null is skipped without being counted here.
        /// </summary>
        private int m_ErrorCount; //Number of contacts which could not be read

        /// <summary>
        /// Gets the number of items which could not be read because of errors
        /// </summary>
        public int ErrorCount
        {
            get
            {
                return m_ErrorCount;
            }
        }

      #region EventHandler
        public delegate void ProgressChangeEventHandler(int PercentDone);
        public event ProgressChangeEventHandler ProgressChange;
        private void RaiseProgressChange(int percent)
        {
            if (ProgressChange != null)
            {
                // For example, a value of -5 is sent as 0 and 130 is sent as 100.
                ProgressChange(System.Math.Min(100, System.Math.Max(0, percent))); //Must be between 0 and 100, otherwise the System.Windows.Forms.ProgressBar will complain!
            }
        }
      #endregion

        /// <summary>
        /// Maps a ContactID to the first file path seen for it, so a duplicate ID keeps its earlier
        /// path. Only DeleteItem reads it, and nothing in this class removes entries.
        /// </summary>
        private Dictionary<string, string> dicContacts = new Dictionary<string, string>();
        /// <summary>
        /// Supplies the text written to the Gender column for "Male" and "Female".
        /// </summary>
        private Constants m_Constants;
        public clsWindowsContactsReader()
        {
            m_Constants = new Constants();
        }

        /// <summary>
        /// Rebuilt by InitDataset on each GetDataset that gets past the scan. The previous instance
        /// is disposed at that point, even though it may have been returned to a caller.
        /// </summary>
        private DataSet DS;
        private VALSANO.Common.clsFileEnumerator FE; //The file enumerator object

        private bool m_Cancel;

        /// <param name="Path">The root folder where all Windows Contact folders reside</param>
        public System.Data.DataSet GetDataset(string Path) 
        {
            // A MaxRecords of 0 disables the file limit.
            return GetDataset(Path, 0);
        }

        public DataSet GetDataset(string Path, int MaxRecords)
        {
            // A missing root shows a message and returns null before any state is reset.
            if (modHelperFunctions.DirExists(Path) == false)
            {
                modGlobal.CursorDefault();
                modGlobal.ErrMsgBox("Path not found:\r\n\r\n" + Path);
                return null;
            }

            // The error count and a cancel cover only the current call.
            m_ErrorCount = 0;
            m_Cancel = false;
            modGlobal.CursorWait();
            try
            {
                // The enumerator is created fresh for each call. Scan must finish before the loop
                // below, because the loop walks FE.FileList.
                FE = new VALSANO.Common.clsFileEnumerator();
                FE.FileFound += FE_FileFound;                
                FE.DrivePath = Path;
                FE.Recursive = true;
                FE.FileMask = "*.contact";

                FE.Scan();
            }
            catch (Exception exp)
            {
                modGlobal.CursorDefault();
                modGlobal.ErrMsgBox(exp.Message);
                return null;
            }

            InitDataset();
            string folder;
            int filesTried = 0;
            Contact item;
            string strID;
            DataTable dt;
            DataRow dr;

            //Create the DataSet now...
            foreach (string filePath in FE.FileList)
            {                
                try
                {
                    item = Contact.ReadFromFile(filePath);
                    if (item == null)
                    {
                        continue;
                    }
                    item.FileName = filePath;

                    // Folder holds the file's directory text from position Path.Length + 2 onward,
                    // so it depends on the exact root string given as Path.
                    folder = VALSANO.Common.Strings.StrMid(VALSANO.Common.Strings.GetPathName(filePath), Path.Length + 2);
                    
                    strID = item.ContactID;
                    // A contact with no ID still gets a row, with an empty EntryID. It has no map
                    // entry, so only DeleteItemByFilePath can delete it, using the FilePath
                    // column.
                    if (string.IsNullOrEmpty(strID) == false)
                    {
                        if (dicContacts.ContainsKey(strID) == false)
                        {
                            dicContacts.Add(strID, filePath);
                        }
                    }

                    dt = DS.Tables[0];
                    dr = dt.NewRow();

                    dr["EntryID"] = strID;
                    dr["FilePath"] = filePath;
                    dr["Folder"] = folder;

                    dr["Email"] = item.Email;
                    dr["DisplayName"] = item.DisplayName;
                    dr["Title"] = item.Title;
                    dr["FirstName"] = item.FirstName;
                    dr["MiddleName"] = item.MiddleName;
                    dr["LastName"] = item.LastName;
                    dr["NickName"] = item.NickName;
                    dr["CompanyName"] = item.CompanyName;
                    // Any other gender value leaves the column as DBNull.
                    switch (item.Gender)
                    {
                        case "Male":
                            dr["Gender"] = m_Constants.C_STR_Herr;
                            break;
                        case "Female":
                            dr["Gender"] = m_Constants.C_STR_Frau;
                            break;
                    }
                    dr["HomeAddressCountry"] = item.PersonalCountry;
                    dr["HomeAddressState"] = item.PersonalRegion;
                    dr["HomeAddressPostalCode"] = item.PersonalPostalCode;
                    dr["HomeAddressCity"] = item.PersonalCity;
                    dr["HomeAddressStreet"] = item.PersonalStreet;

                    dr["HomeTelephoneNumber"] = item.PersonalPhone;
                    dr["HomeFaxNumber"] = item.PersonalFax;
                    dr["MobileTelephoneNumber"] = item.CellularPhone;
                    dr["PersonalHomePage"] = item.PersonalHomepage;
                    
                    dr["JobTitle"] = item.JobTitle;
                    dr["Department"] = item.Department;
                    dr["OfficeLocation"] = item.OfficeLocation;
                    dr["BusinessAddressCountry"] = item.BusinessCountry;
                    dr["BusinessAddressState"] = item.BusinessRegion;
                    dr["BusinessAddressPostalCode"] = item.BusinessPostalCode;
                    dr["BusinessAddressCity"] = item.BusinessCity;
                    dr["BusinessAddressStreet"] = item.BusinessStreet;
                    dr["BusinessTelephoneNumber"] = item.BusinessPhone;
                    dr["BusinessFaxNumber"] = item.BusinessFax;
                    dr["PagerNumber"] = item.PagerNumber;
                    dr["BusinessHomePage"] = item.BusinessHomepage;
                    
                    // The default DateTime value is treated as unset, so the column stays DBNull
                    // instead of holding that value. The same check applies to Anniversary and
                    // CreationTime.
                    if (item.Birthday != new DateTime())
                    {
                        dr["Birthday"] = item.Birthday;
                    }
                    if (item.Anniversary != new DateTime())
                    {
                        dr["Anniversary"] = item.Anniversary;
                    }

                    dr["Comment"] = item.Notes;

                    if (item.CreationDateAsDateTime != new DateTime())
                    {
                        dr["CreationTime"] = item.CreationDateAsDateTime;
                    }

                    // The row is added last, so a file that throws partway through leaves no
                    // half-filled row in the table.
                    dt.Rows.Add(dr);
                }
                catch (Exception)
                {
                    // Any exception while reading or filling the row is counted here, and the loop
                    // continues with the next file.
                    m_ErrorCount += 1;
                    //Weiter
                }

                filesTried += 1;
                // The division is done in double to avoid integer division, which would report 0
                // until the last file. For example, 3 of 8 files gives 3 / 8.0 * 100 = 37.5, which
                // the cast truncates to 37.
                RaiseProgressChange((int)((filesTried / Convert.ToDouble(FE.FileList.Count())) * 100));

                // filesTried counts skipped and failed files too, so MaxRecords limits files read,
                // not rows added. A MaxRecords of 0 or less means no limit.
                // Cancellation takes effect only after the current file.
                if ((MaxRecords > 0 && filesTried >= MaxRecords) || m_Cancel == true)
                {
                    break;
                }
            }
            modGlobal.CursorDefault();
            // Sent even when the loop stopped early on the limit or a cancel, so a progress bar
            // ends full.
            RaiseProgressChange(100);
            return DS;
        }

        /// <summary>
        /// During the scan the total file count is not yet known, so each file found reports 0
        /// percent.
        /// </summary>
        void FE_FileFound(string FileName)
        {
            RaiseProgressChange(0);
        }

        /// <summary>
        /// Only finds IDs recorded by an earlier GetDataset. Returns false for an unknown ID, for a
        /// file that no longer exists, or if File.Delete throws. The map entry stays, so a second
        /// call for the same ID fails the existence check and returns false.
        /// </summary>
        public bool DeleteItem(string ContactID)
        {            
            string filename = "";            

            if (dicContacts.ContainsKey(ContactID) == true)
            {
                filename = dicContacts[ContactID];
            }
            else
            {
                return false;
            }                

            if (VALSANO.Common.Strings.FileExists(filename) == false)
            {
                return false;
            }

            try
            {
                File.Delete(filename);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works without the ID map, so it also covers rows with an empty EntryID. Returns false if
        /// the file is absent or deletion throws.
        /// </summary>
        public bool DeleteItemByFilePath(string FilePath)
        {
            if (VALSANO.Common.Strings.FileExists(FilePath) == false)
            {
                return false;
            }
            try
            {
                File.Delete(FilePath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        #region ICancelable Members

        /// <summary>
        /// Always returns true. During the fill loop, the current file is finished before the flag
        /// is checked. FE is null until the first GetDataset passes the path check, hence the
        /// guard.
        /// </summary>
        bool ICancelable.Cancel()
        {
            m_Cancel = true;
            if (FE != null)
            {
                FE.Cancel();
            }
            return true;
        }

        #endregion

        /// <summary>
        /// The column names must match the names GetDataset writes. An unknown name makes dr[...]
        /// throw, and that would count every file as an error. Birthday, Anniversary and
        /// CreationTime are DateTime columns, and all the others are strings.
        /// </summary>
        private void InitDataset()
        {
            DataTable dt = new DataTable("Windows Contacts");            
            dt.Columns.Add("EntryID", typeof(string));
            dt.Columns.Add("FilePath", typeof(string));
            dt.Columns.Add("Folder", typeof(string));
            

            dt.Columns.Add("Email", typeof(string));
            dt.Columns.Add("DisplayName", typeof(string));
            dt.Columns.Add("Title", typeof(string));
            dt.Columns.Add("FirstName", typeof(string));
            dt.Columns.Add("MiddleName", typeof(string));
            dt.Columns.Add("LastName", typeof(string));

            dt.Columns.Add("NickName", typeof(string));
            dt.Columns.Add("CompanyName", typeof(string));
            dt.Columns.Add("Gender", typeof(string));

            dt.Columns.Add("HomeAddressCountry", typeof(string));
            dt.Columns.Add("HomeAddressState", typeof(string));
            dt.Columns.Add("HomeAddressPostalCode", typeof(string));
            dt.Columns.Add("HomeAddressCity", typeof(string));
            dt.Columns.Add("HomeAddressStreet", typeof(string));
            
            dt.Columns.Add("HomeTelephoneNumber", typeof(string));
            dt.Columns.Add("HomeFaxNumber", typeof(string));
            dt.Columns.Add("MobileTelephoneNumber", typeof(string));
            dt.Columns.Add("PersonalHomePage", typeof(string));

            dt.Columns.Add("JobTitle", typeof(string));
            dt.Columns.Add("Department", typeof(string));
            dt.Columns.Add("OfficeLocation", typeof(string));
            dt.Columns.Add("BusinessAddressCountry", typeof(string));
            dt.Columns.Add("BusinessAddressState", typeof(string));
            dt.Columns.Add("BusinessAddressPostalCode", typeof(string));
            dt.Columns.Add("BusinessAddressCity", typeof(string));
            dt.Columns.Add("BusinessAddressStreet", typeof(string));
            dt.Columns.Add("BusinessTelephoneNumber", typeof(string));
            dt.Columns.Add("BusinessFaxNumber", typeof(string));
            dt.Columns.Add("PagerNumber", typeof(string));
            dt.Columns.Add("BusinessHomePage", typeof(string));

            dt.Columns.Add("Birthday", typeof(DateTime));
            dt.Columns.Add("Anniversary", typeof(DateTime));

            dt.Columns.Add("Comment", typeof(string));
            dt.Columns.Add("CreationTime", Type.GetType("System.DateTime"));

            // Disposes the previous result before replacing it, so repeated calls do not keep
            // older DataSets referenced from this object.
            if (DS != null)
            {
                DS.Dispose();
                DS = null;
            }
            DS = new DataSet();
            DS.Tables.Add(dt);
        }



    }
}

namespace VALSANO.UniversalDB
{
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using VALSANO.Common;
    using VALSANO.UniversalDB.Properties;

    /// <summary>
    /// The contact sources: Windows Contacts (parameter Path, the folder of the *.contact files) and
    /// Outlook (parameters Folder001, Folder002, ...: the EntryIDs of the folders read).
    /// </summary>
    public partial class UniversalDB
    {
        /// <summary>
        /// Offers the user's Contacts folder, else (or on No) asks for a folder; then loads it.
        /// </summary>
        public bool OpenWindowsContacts()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Contacts");
            if (Directory.Exists(path))
            {
                DialogResult answer = modGlobal.QuestionMsgBox(string.Format(Resources.BrowseWindowsContactsFolder, path));
                if (answer == DialogResult.Cancel)
                    return false;
                if (answer == DialogResult.Yes)
                    return this.ReopenDatabase(DBFTypes.WindowsContacts, new Hashtable { { "Path", path } }, this.MaxRecords);
            }
            else
                modGlobal.InfoMsgBox(string.Format(Resources.WindowsContactsFolderNotFound, path));
            using (var dlg = new FolderBrowserDialog { Description = Resources.SelectWindowsContactsFolder, ShowNewFolderButton = false })
            {
                if (dlg.ShowDialog(this.ParentForm) != DialogResult.OK)
                    return false;
                path = dlg.SelectedPath;
            }
            return this.ReopenDatabase(DBFTypes.WindowsContacts, new Hashtable { { "Path", path } }, this.MaxRecords);
        }

        /// <summary>
        /// The dialog imports the ticked folders (up to MaxRecords rows) when the user clicks OK. All
        /// ticked folders are kept: a limited import reads (FoldersColl) only the first of them.
        /// </summary>
        public bool OpenOutlook()
        {
            using (var frm = new frmSelectOutlookContactFolder { MaxRows = this.MaxRecords })
            {
                frm.ProgressChange += this.OnProgressChange;
                frm.ShowDialog(this.ParentForm);
                if (!frm.bOK)
                    return false;
                var p = new Hashtable();
                void AddTicked(TreeNodeCollection Nodes)
                {
                    foreach (TreeNode n in Nodes)
                    {
                        if (n.Checked && n.Tag is Microsoft.Office.Interop.Outlook.MAPIFolder f && !p.ContainsValue(f.EntryID))
                            p.Add("Folder" + (p.Count + 1).ToString("000"), f.EntryID);
                        AddTicked(n.Nodes);
                    }
                }
                AddTicked(frm.TV.Nodes);
                this.SetSource(frm.DataSet, DBFTypes.Outlook, p, TypeString(DBFTypes.Outlook), frm.DataSet.Tables[0].TableName);
                return true;
            }
        }

        /// <summary>ReopenDatabase of the contact sources; Outlook ticks the saved folders without showing its dialog.</summary>
        private bool ReopenContacts(DBFTypes Type, Hashtable Params, int MaxRecords)
        {
            DataSet ds;
            string name;
            if (Type == DBFTypes.WindowsContacts)
            {
                name = Params["Path"].SafeString();
                var reader = new clsWindowsContactsReader();
                reader.ProgressChange += this.OnProgressChange;
                ds = this.Load(reader, () => reader.GetDataset(name, MaxRecords), name);
            }
            else
            {
                name = TypeString(Type);
                var folders = new ArrayList(Params.Keys.Cast<string>().Where(k => k.StartsWith("Folder")).OrderBy(k => k).Select(k => Params[k].SafeString()).ToList());
                using (var frm = new frmSelectOutlookContactFolder())
                {
                    frm.ProgressChange += this.OnProgressChange;
                    ds = this.Load(frm, () =>
                    {
                        if (!frm.SelectContactFolder())
                            return null;
                        frm.BlindSetFolders(ref folders, MaxRecords);
                        return frm.DataSet;
                    }, name);
                }
            }
            if (ds == null)
                return false;
            this.SetSource(ds, Type, Params, name, ds.Tables[0].TableName);
            return true;
        }
    }
}

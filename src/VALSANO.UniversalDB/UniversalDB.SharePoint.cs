/*
 * Opening a SharePoint source shows the list picker, turns its answers into a flat parameter table
 * and hands that to ReopenDatabase with the SharePoint type. ReopenSharePoint builds the
 * connection from such a table and asks again only when default credentials are off and no
 * password is held in memory. It then loads every chosen list into one data set and registers the
 * result as the source. Chosen lists are stored as numbered keys, and SharePointLists reads them
 * back in key order, so the picker and the loader see the same sequence.
 */
namespace VALSANO.UniversalDB
{
    using System.Collections;
    using System.Data;
    using System.Linq;
    using VALSANO.Common;

    /// <summary>
    /// SharePoint contact lists. Parameters: Server (as typed), User, DefaultCredentials and the ticked
    /// lists as List001, List002, ...; the password only in memory (Password), so a reopened project asks again.
    /// </summary>
    public partial class UniversalDB
    {
        public bool OpenSharePoint()
        {
            // An empty table gives the picker a blank server and user, default credentials ticked
            // and no lists; null means the user cancelled.
            Hashtable p = this.AskSharePoint(new Hashtable());
            return p != null && this.ReopenDatabase(DBFTypes.Sharepoint, p, this.MaxRecords);
        }

        /// <summary>Shows the list picker filled from Params; the new parameters, or null when cancelled.</summary>
        private Hashtable AskSharePoint(Hashtable Params)
        {
            using (var frm = new frmSelectSharePointFolder())
            {
                frm.txtSPServer.Text = Params["Server"].SafeString();
                frm.txtSPUser.Text = Params["User"].SafeString();
                // A missing DefaultCredentials entry counts as ticked, so a first-time dialog
                // starts with default credentials.
                frm.chkDefaultCredentials.Checked = Params["DefaultCredentials"] == null || Params["DefaultCredentials"].SafeBool();
                frm.SetFolders(SharePointLists(Params));
                frm.ShowDialog(this.ParentForm);
                if (!frm.bOK)
                    return null;
                var p = new Hashtable
                {
                    { "Server", frm.txtSPServer.Text.Trim() }, { "User", frm.txtSPUser.Text.Trim() },
                    { "Password", frm.txtSPPassword.Text }, { "DefaultCredentials", frm.chkDefaultCredentials.Checked }
                };
                ArrayList lists = frm.GetFolders();
                // Three-digit numbering keeps the sorted key order equal to the picking order for
                // up to 999 lists; the second list, for example, is stored under List002.
                for (int i = 0; i < lists.Count; i++)
                    p["List" + (i + 1).ToString("000")] = lists[i];
                return p;
            }
        }

        private static ArrayList SharePointLists(Hashtable Params)
        {
            // Hashtable keys come back in no fixed order, so sorting the List keys restores the
            // numbered order before the values are taken.
            return new ArrayList(Params.Keys.Cast<string>().Where(k => k.StartsWith("List")).OrderBy(k => k).Select(k => Params[k]).ToArray());
        }

        private bool ReopenSharePoint(Hashtable Params, int MaxRecords)
        {
            // The dialog is shown again only when explicit credentials are needed and no password
            // is held. Its answers replace Params, so they are the ones loaded and saved. A cancel
            // makes the reopen return false.
            if (!Params["DefaultCredentials"].SafeBool() && !Params.ContainsKey("Password") && (Params = this.AskSharePoint(Params)) == null)
                return false;
            var sp = new clsSharePoint
            {
                SPServer = Params["Server"].SafeString(), SPUser = Params["User"].SafeString(),
                SPPassword = Params["Password"].SafeString(), bDefaultCredentials = Params["DefaultCredentials"].SafeBool()
            };
            sp.ProgressChange += this.OnProgressChange;
            ArrayList lists = SharePointLists(Params);
            // A list that fails to fill makes the loader return null, so one failing list abandons
            // the whole source rather than loading the others.
            DataSet ds = this.Load(sp, () =>
            {
                sp.InitDataset();
                foreach (string list in lists)
                    if (!sp.FillDataSet(list, MaxRecords))
                        return null;
                return sp.DS;
            }, sp.SPServer);
            if (ds == null)
                return false;
            // The description passed here is the chosen list names joined with ", ", as in
            // "Contacts, Team".
            this.SetSource(ds, DBFTypes.Sharepoint, Params, sp.SPServer, string.Join(", ", lists.ToArray()));
            return true;
        }
    }
}

/*
 * A modal dialog that loads contact folders from Outlook over COM into a checkbox tree and imports
 * the contacts of the checked folders into a DataSet. After the form loads, Timer1 calls
 * SelectContactFolder, which logs on to MAPI and walks every store with AddFolders; each node's
 * Tag keeps its MAPIFolder, and the session fields are released again afterwards. Checking nodes
 * updates a live item count through CountContacts. GetDataset then walks the checked nodes with
 * AddDatarows and writes one row per ContactItem through AddData, raising ProgressChange as it
 * goes. bCancel is shared by the error dialogs, ICancelable.Cancel and the recursive walkers, and
 * bCancelMaxRecords stops the import at MaxRows. InitDelete, DeleteItem and CloseOutlook reopen a
 * session to delete items by the keys the import wrote.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using VALSANO.VisualStyles;
using Janus.Windows.GridEX.EditControls;
using System.Data;
using System.Collections.Generic;
using VALSANO.Common;
using Microsoft.Office.Interop.Outlook;

namespace VALSANO.UniversalDB
{
    public class frmSelectOutlookContactFolder : VistaWindow, ICancelable
    {
        /// <summary>
        /// Receives a percentage from 0 to 100 during GetDataset: 0 before the first folder is
        /// read, one value per imported row, then 100 at the end.
        /// </summary>
        public delegate void ProgressChangeEventHandler(int PercentDone);
        private ProgressChangeEventHandler ProgressChangeEvent;
        public event ProgressChangeEventHandler ProgressChange
        {
            add
            {
                ProgressChangeEvent = (ProgressChangeEventHandler)System.Delegate.Combine(ProgressChangeEvent, value);
            }
            remove
            {
                ProgressChangeEvent = (ProgressChangeEventHandler)System.Delegate.Remove(ProgressChangeEvent, value);
            }
        }

        /// <summary>
        /// Set by OpenOutlook. SelectContactFolder releases it and sets it to null again, so it
        /// stays open only after InitDelete, until CloseOutlook runs.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application mobjOutlook = null;
        private Microsoft.Office.Interop.Outlook.NameSpace mobjNamespace = null;
        /// <summary>
        /// Replaced by each GetDataset call, which disposes the previous instance first, so a
        /// DataSet a caller got earlier from the DataSet property is disposed by the next import.
        /// </summary>
        private DataSet pDS = null;
        /// <summary>
        /// EntryIDs of the checked folders read by the last GetDataset, each listed once. These are
        /// the same IDs that BlindSetFolders matches against node folders.
        /// </summary>
        private List<string> pFoldersColl = new List<string>();
        private Constants Constants;

        /// <summary>
        /// True when the user chose Abort in an error dialog or ICancelable.Cancel was called.
        /// SelectContactFolder and GetDataset reset it when they start.
        /// </summary>
        public bool Canceled
        {
            get
            {
                return bCancel;
            }
        }

        public DataSet DataSet
        {
            get
            {
                return pDS;
            }
        }

        public List<string> FoldersColl
        {
            get
            {
                return pFoldersColl;
            }
        }

        /// <summary>
        /// 0 means no limit. GetDataset overwrites this value with its argument, so the
        /// parameterless GetDataset() sets it back to 0.
        /// </summary>
        public int MaxRows
        {
            get
            {
                return m_MaxRows;
            }
            set
            {
                m_MaxRows = value;
            }
        }

        /// <summary>
        /// Set only by cmdOK_Click, and only after the import has run.
        /// </summary>
        public bool bOK = false;
        private bool bCancel;
        /// <summary>
        /// Set by AddData once the row limit is reached. AddDatarows checks it before each folder
        /// and before each item after a folder's first.
        /// </summary>
        private bool bCancelMaxRecords;
        /// <summary>
        /// Makes AddData refresh the form only for the first row of an import. GetDataset clears
        /// it.
        /// </summary>
        private bool RefreshFlag;
        /// <summary>
        /// Sum of Items.Count over the checked folders, taken when GetDataset starts. It is the
        /// divisor for progress when there is no lower row limit.
        /// </summary>
        private int m_RecordCount = 0;
        private int m_CurrentRecord = 0;
        private int m_MaxRows = 0;
        private int OldPercentDone = 0;

        #region " Windows Form Designer generated code "

        /// <summary>
        /// Outlook is not contacted here. The Load handler starts Timer1, and its tick fills the
        /// tree.
        /// </summary>
        public frmSelectOutlookContactFolder() : base()
        {

            //Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            this.Constants = new Constants();

        }

        //Die Form überschreibt den Löschvorgang der Basisklasse, um Komponenten zu bereinigen.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
                // Ends an Outlook session that InitDelete may have left open.
                this.CloseOutlook();
            }
            base.Dispose(disposing);
        }

        //Für Windows Form-Designer erforderlich
        //Kann mit dem Windows Form-Designer geändert werden.
        //Verwenden Sie nicht den Code-Editor zur Bearbeitung.
        private System.ComponentModel.IContainer components;
        internal Janus.Windows.UI.Dock.UIPanelManager UiPanelManager1;
        internal Janus.Windows.UI.Dock.UIPanel uiPanel0;
        internal Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel0Container;
        internal Janus.Windows.UI.Dock.UIPanel uiPanel1;
        internal Janus.Windows.UI.Dock.UIPanelInnerContainer uiPanel1Container;
        internal Janus.Windows.EditControls.UIButton cmdOK;
        internal Janus.Windows.EditControls.UIButton cmdCancel;
        internal System.Windows.Forms.Timer Timer1;
        internal System.Windows.Forms.TreeView TV;
        internal Janus.Windows.EditControls.UIButton cmdCheckNone;
        internal Janus.Windows.EditControls.UIButton cmdCheckAll;
        internal Janus.Windows.UI.StatusBar.UIStatusBar StatusBar1;
        internal System.Windows.Forms.Timer Timer2;
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectOutlookContactFolder));
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel1 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel2 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel3 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            this.UiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.uiPanel1 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel1Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.cmdCheckNone = new Janus.Windows.EditControls.UIButton();
            this.cmdCheckAll = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.uiPanel0 = new Janus.Windows.UI.Dock.UIPanel();
            this.uiPanel0Container = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.TV = new System.Windows.Forms.TreeView();
            this.StatusBar1 = new Janus.Windows.UI.StatusBar.UIStatusBar();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.Timer2 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.UiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).BeginInit();
            this.uiPanel1.SuspendLayout();
            this.uiPanel1Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).BeginInit();
            this.uiPanel0.SuspendLayout();
            this.uiPanel0Container.SuspendLayout();
            this.SuspendLayout();
            // 
            // UiPanelManager1
            // 
            this.UiPanelManager1.ContainerControl = this;
            this.uiPanel1.Id = new System.Guid("93c690e4-2131-4a22-ad90-30f865140e3c");
            this.UiPanelManager1.Panels.Add(this.uiPanel1);
            this.uiPanel0.Id = new System.Guid("11e2b612-4739-4787-99de-32e2b3ce64fe");
            this.UiPanelManager1.Panels.Add(this.uiPanel0);
            // Panel-Einstellungen auf Container festlegen
            this.UiPanelManager1.BeginPanelInfo();
            this.UiPanelManager1.AddDockPanelInfo(new System.Guid("11e2b612-4739-4787-99de-32e2b3ce64fe"), Janus.Windows.UI.Dock.PanelDockStyle.Fill, new System.Drawing.Size(181, 203), true);
            this.UiPanelManager1.AddDockPanelInfo(new System.Guid("93c690e4-2131-4a22-ad90-30f865140e3c"), Janus.Windows.UI.Dock.PanelDockStyle.Left, new System.Drawing.Size(117, 203), true);
            this.UiPanelManager1.AddFloatingPanelInfo(new System.Guid("93c690e4-2131-4a22-ad90-30f865140e3c"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.UiPanelManager1.AddFloatingPanelInfo(new System.Guid("11e2b612-4739-4787-99de-32e2b3ce64fe"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.UiPanelManager1.EndPanelInfo();
            // 
            // uiPanel1
            // 
            this.uiPanel1.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel1.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel1.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel1.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel1.InnerContainer = this.uiPanel1Container;
            resources.ApplyResources(this.uiPanel1, "uiPanel1");
            this.uiPanel1.Name = "uiPanel1";
            // 
            // uiPanel1Container
            // 
            this.uiPanel1Container.Controls.Add(this.cmdCheckNone);
            this.uiPanel1Container.Controls.Add(this.cmdCheckAll);
            this.uiPanel1Container.Controls.Add(this.cmdOK);
            this.uiPanel1Container.Controls.Add(this.cmdCancel);
            resources.ApplyResources(this.uiPanel1Container, "uiPanel1Container");
            this.uiPanel1Container.Name = "uiPanel1Container";
            // 
            // cmdCheckNone
            // 
            resources.ApplyResources(this.cmdCheckNone, "cmdCheckNone");
            this.cmdCheckNone.Name = "cmdCheckNone";
            this.cmdCheckNone.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdCheckNone.Click += new System.EventHandler(this.cmdCheckNone_Click);
            // 
            // cmdCheckAll
            // 
            resources.ApplyResources(this.cmdCheckAll, "cmdCheckAll");
            this.cmdCheckAll.Name = "cmdCheckAll";
            this.cmdCheckAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdCheckAll.Click += new System.EventHandler(this.cmdCheckAll_Click);
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // uiPanel0
            // 
            this.uiPanel0.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel0.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel0.AllowResize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel0.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.uiPanel0.InnerContainer = this.uiPanel0Container;
            resources.ApplyResources(this.uiPanel0, "uiPanel0");
            this.uiPanel0.Name = "uiPanel0";
            // 
            // uiPanel0Container
            // 
            this.uiPanel0Container.Controls.Add(this.TV);
            resources.ApplyResources(this.uiPanel0Container, "uiPanel0Container");
            this.uiPanel0Container.Name = "uiPanel0Container";
            // 
            // TV
            // 
            this.TV.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TV.CheckBoxes = true;
            resources.ApplyResources(this.TV, "TV");
            this.TV.FullRowSelect = true;
            this.TV.HideSelection = false;
            this.TV.ItemHeight = 16;
            this.TV.Name = "TV";
            this.TV.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TV_AfterCheck);
            this.TV.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.TV_BeforeCollapse);
            // 
            // StatusBar1
            // 
            resources.ApplyResources(this.StatusBar1, "StatusBar1");
            this.StatusBar1.Name = "StatusBar1";
            uiStatusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel1.BorderColor = System.Drawing.Color.Empty;
            resources.ApplyResources(uiStatusBarPanel1, "uiStatusBarPanel4");
            uiStatusBarPanel1.Key = "Status";
            uiStatusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            uiStatusBarPanel2.BorderColor = System.Drawing.Color.Empty;
            resources.ApplyResources(uiStatusBarPanel2, "uiStatusBarPanel5");
            uiStatusBarPanel2.Key = "Progress";
            uiStatusBarPanel2.PanelType = Janus.Windows.UI.StatusBar.StatusBarPanelType.ProgressBar;
            uiStatusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel3.BorderColor = System.Drawing.Color.Empty;
            resources.ApplyResources(uiStatusBarPanel3, "uiStatusBarPanel6");
            uiStatusBarPanel3.Key = "ContactCount";
            this.StatusBar1.Panels.Add(uiStatusBarPanel1);
            this.StatusBar1.Panels.Add(uiStatusBarPanel2);
            this.StatusBar1.Panels.Add(uiStatusBarPanel3);
            this.StatusBar1.PanelsBorderColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Timer1
            // 
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // Timer2
            // 
            this.Timer2.Interval = 250;
            this.Timer2.Tick += new System.EventHandler(this.Timer2_Tick);
            // 
            // frmSelectOutlookContactFolder
            // 
            this.AcceptButton = this.cmdOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.uiPanel0);
            this.Controls.Add(this.uiPanel1);
            this.Controls.Add(this.StatusBar1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectOutlookContactFolder";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSelectOutlookContactFolder_Load);
            ((System.ComponentModel.ISupportInitialize)(this.UiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel1)).EndInit();
            this.uiPanel1.ResumeLayout(false);
            this.uiPanel1Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanel0)).EndInit();
            this.uiPanel0.ResumeLayout(false);
            this.uiPanel0Container.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Timer1 defers SelectContactFolder until after Load, so the form can appear with its
        /// status text before the COM calls block the UI thread.
        /// </summary>
        private void frmSelectOutlookContactFolder_Load(object sender, EventArgs e)
        {
            StatusBar1.Panels["Status"].Text = global::VALSANO.UniversalDB.Properties.Resources.ImpOutlook1;
            StatusBar1.Panels["Progress"].Visible = false;
            Timer1.Enabled = true;
        }

        /// <summary>
        /// OK is refused when the checked folders hold no items, unless SetError made it the only
        /// exit: then it closes the form. Otherwise the import runs synchronously with the MaxRows
        /// limit before the form closes, and bOK tells the caller it succeeded.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (GetContactCount() == 0)
            {
                if (this.CancelButton == cmdOK)
                {
                    this.Close();
                    return;
                }
                modGlobal.ErrMsgBox(global::VALSANO.UniversalDB.Properties.Resources.NoContactsSelected);
                return;
            }

            GetDataset(MaxRows);
            bOK = true;
            this.Close();
        }

        /// <summary>
        /// Disabled first so the folder scan runs only once.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            Timer1.Enabled = false;
            SelectContactFolder();
        }

        /// <summary>
        /// Adds a node for each subfolder of objFolder whose default item type is contact, and
        /// stores the MAPIFolder in the node's Tag. Nodes go under nodParent, or at the tree root
        /// when nodParent is null. The method recurses into every subfolder that has children of
        /// its own, whatever its item type, so contact folders nested inside other folders are
        /// still found.
        /// </summary>
        private void AddFolders(ref MAPIFolder objFolder, ref TreeNode nodParent)
        {
            // Outlook collections are 1-based. i is declared outside the retry loop, so a retry
            // resumes at the folder that failed and does not start over at 1.
            int i = 1;
            TreeNode Node = default(TreeNode);

            // The outer loop retries this level from the folder that failed when the user chooses
            // Retry after an error. Abort sets bCancel, and any other answer gives up this level
            // only.
            while (true)
            {
                try
                {
                    for (; i <= objFolder.Folders.Count; i++)
                    {
                        MAPIFolder itm = null;
                        // On Retry the folder is fetched again and checked again. Any answer other
                        // than Abort or Retry goes on to the recursion below with the same itm.
                        bool bRetry = true;
                        while (bRetry)
                        {
                            bRetry = false;
                            itm = objFolder.Folders[i];
                            try
                            {
                                //Nur Kontakte aufnehmen
                                if (itm.DefaultItemType == OlItemType.olContactItem)
                                {
                                    if (nodParent == null)
                                    {
                                        Node = TV.Nodes.Add(itm.Name);
                                    }
                                    else
                                    {
                                        Node = nodParent.Nodes.Add(itm.Name);
                                    }
                                    Node.Tag = itm;
                                }
                            }
                            catch (System.Exception ex)
                            {
                                switch (modGlobal.ErrMsgBoxAbort(ex.Message))
                                {
                                    case System.Windows.Forms.DialogResult.Abort:
                                        bCancel = true;
                                        return;
                                    case System.Windows.Forms.DialogResult.Retry:
                                        bRetry = true;
                                        break;
                                }
                            }
                        }
                        // Retries the recursion into itm's subfolders on Retry. Abort returns from
                        // this level after setting bCancel, and any other answer skips that
                        // subtree.
                        while (true)
                        {
                            try
                            {
                                if (itm.Folders.Count > 0)
                                    AddFolders(ref itm, ref Node);
                                break;
                            }
                            catch (System.Exception ex)
                            {
                                System.Windows.Forms.DialogResult result = modGlobal.ErrMsgBoxAbort(ex.Message);
                                if (result == System.Windows.Forms.DialogResult.Abort)
                                {
                                    bCancel = true;
                                    return;
                                }
                                if (result != System.Windows.Forms.DialogResult.Retry)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // Reached once every subfolder at this level has been handled, which ends the
                    // retry loop.
                    break;
                }
                catch (System.Exception ex)
                {
                    switch (modGlobal.ErrMsgBoxAbort(ex.Message))
                    {
                        case System.Windows.Forms.DialogResult.Abort:
                            bCancel = true;
                            return;
                        case System.Windows.Forms.DialogResult.Retry:
                            break;
                        default:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the dialog into an error state. OK is relabelled and Cancel is hidden. OK
        /// becomes the CancelButton, so Escape also closes the form, and cmdOK_Click closes instead
        /// of importing while no items are checked. The check buttons stay usable only if some
        /// folders were already added.
        /// </summary>
        private void SetError(string strMessage)
        {
            modGlobal.ErrMsgBox(strMessage);
            StatusBar1.Panels["Status"].Text = strMessage;
            cmdOK.Text = global::VALSANO.UniversalDB.Properties.Resources.ImpOutlook2;
            cmdCancel.Visible = false;
            this.CancelButton = cmdOK;
            this.cmdCheckAll.Enabled = TV.GetNodeCount(false) > 0;
            this.cmdCheckNone.Enabled = TV.GetNodeCount(false) > 0;
        }

        /// <summary>
        /// Returns false, with the error already shown through SetError, when Outlook cannot be
        /// created or the MAPI logon fails. The logon asks for a new session and shows no profile
        /// dialog.
        /// </summary>
        private bool OpenOutlook()
        {
            //Mit Outlook-Objekt verbinden
            try
            {
                mobjOutlook = new Microsoft.Office.Interop.Outlook.Application();
            }
            catch
            {
                SetError(global::VALSANO.UniversalDB.Properties.Resources.ImpOutlook3);
                return false;
            }

            //Prüfen, ob Outlook-Objekt gefunden wurde
            if (mobjOutlook == null)
            {
                SetError(global::VALSANO.UniversalDB.Properties.Resources.ImpOutlook3);
                return false;
            }

            //Mit MAPI-Namespace verbinden
            try
            {
                mobjNamespace = mobjOutlook.GetNamespace("MAPI");
                mobjNamespace.Logon(null, null, false, true);
            }
            catch
            {
                SetError(global::VALSANO.UniversalDB.Properties.Resources.ImpOutlook4);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false only when OpenOutlook fails. Finding no contact folders still returns
        /// true, with the error state set by SetError. The session is logged off and released
        /// before returning. Later counting and importing use only the MAPIFolder objects kept in
        /// the node Tags, not mobjNamespace.
        /// </summary>
        public bool SelectContactFolder()
        {
            if (OpenOutlook() == false)
            {
                return false;
            }

            modGlobal.CursorWait();
            bCancel = false;
            int i = 0;
            string strMessage = null;
            TreeNode Node = null;
            MAPIFolder objFolder = null;
            // Exceptions from the store loop itself, such as reading Folders.Count, are swallowed,
            // and the tree keeps whatever was added before the failure.
            try
            {

                //Alle Eintraege holen.
                for (i = 1; i <= mobjNamespace.Folders.Count; i++)
                {
                    if (bCancel)
                        break;
                    try
                    {
                        // A store that cannot be opened is skipped, not reported.
                        objFolder = mobjNamespace.Folders[i];
                    }
                    catch
                    {
                        objFolder = null;
                    }
                    Node = null;
                    if (objFolder != null)
                        AddFolders(ref objFolder, ref Node);
                }
            }
            catch
            {
            }
            // GetNodeCount(false) counts only root nodes. ExpandAll on each root opens the whole
            // tree.
            if (TV.GetNodeCount(false) > 0)
            {
                foreach (TreeNode oNode in TV.Nodes)
                {
                    oNode.ExpandAll();
                }
            }

            //Verbindung zum MAPI-Namespace lösen

            modGlobal.CursorDefault();
            // Logoff errors are ignored so that both COM proxies are still released below.
            try
            {
                mobjNamespace.Logoff();
            }
            catch
            {
            }
            if (System.Runtime.InteropServices.Marshal.IsComObject(mobjNamespace)) System.Runtime.InteropServices.Marshal.ReleaseComObject(mobjNamespace);
            mobjNamespace = null;

            //Verbindung zum Outlook-Objekt lösen
            if (System.Runtime.InteropServices.Marshal.IsComObject(mobjOutlook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(mobjOutlook);
            mobjOutlook = null;
            // The check buttons are enabled only when at least one root node exists.
            this.cmdCheckAll.Enabled = TV.GetNodeCount(false) > 0;
            this.cmdCheckNone.Enabled = TV.GetNodeCount(false) > 0;

            if (TV.GetNodeCount(false) == 0)
                //Nichts gefunden                
                SetError(global::VALSANO.UniversalDB.Properties.Resources.ImpOutlook5);
            else
            {
                // GetNodeCount(true) counts nodes at every depth, so the message reports the total
                // number of contact folders found.
                strMessage = string.Format(global::VALSANO.UniversalDB.Properties.Resources.ImpOutlook6, TV.GetNodeCount(true));
                StatusBar1.Panels["Status"].Text = strMessage;
            }
            // Recounting reads Items.Count from every checked folder. It is done only when the
            // dialog is shown, so a caller that uses SelectContactFolder without showing the form
            // avoids that cost.
            if (this.Visible)
            {
                ShowContactCount();
            }
            return true;
        }

        /// <summary>
        /// Sets every node below ParentNode to bCheck, or every node in the tree when ParentNode is
        /// null. The ref parameter is overwritten while the roots are walked, so callers pass a
        /// throwaway local. Each assignment raises TV_AfterCheck.
        /// </summary>
        private void CheckNodes(bool bCheck, ref TreeNode ParentNode)
        {
            TreeNode SubNode = null;

            //Wenn Parent nothing, gesamten Baum auswählen
            if (ParentNode == null)
            {
                foreach (TreeNode oNode in TV.Nodes)
                {
                    ParentNode = oNode;
                    ParentNode.Checked = bCheck;
                    CheckNodes(bCheck, ref ParentNode);
                }
            }
            else
            {
                //Subnodes durchsuchen
                foreach (TreeNode oSubNode in ParentNode.Nodes)
                {
                    SubNode = oSubNode;
                    SubNode.Checked = bCheck;
                    CheckNodes(bCheck, ref SubNode);
                }
            }
        }

        /// <summary>
        /// Timer2 is enabled before checking so that each node's AfterCheck skips the recount.
        /// Because CheckNodes runs on the UI thread, the 250 ms tick cannot fire until it finishes,
        /// and then a single ShowContactCount runs. Only the first root is expanded here.
        /// </summary>
        private void cmdCheckAll_Click(object sender, EventArgs e)
        {
            if (TV.GetNodeCount(false) > 0)
            {
                Timer2.Enabled = true;
                TreeNode Node = null;
                CheckNodes(true, ref Node);
                TV.Nodes[0].ExpandAll();
                ShowContactCount();
            }
        }

        /// <summary>
        /// Mirrors cmdCheckAll_Click with bCheck false, with the same Timer2 suppression of
        /// per-node recounts.
        /// </summary>
        private void cmdCheckNone_Click(object sender, EventArgs e)
        {
            if (TV.GetNodeCount(false) > 0)
            {
                Timer2.Enabled = true;
                TreeNode Node = null;
                CheckNodes(false, ref Node);
                TV.Nodes[0].ExpandAll();
                ShowContactCount();
            }
        }

        /// <summary>
        /// Adds Items.Count of each checked node's folder to Count, walking the whole tree when
        /// ParentNode is null. Unchecked nodes are still descended into, so a checked child under
        /// an unchecked parent is counted. Items.Count includes every item in the folder, not only
        /// ContactItems. A folder whose count throws adds nothing.
        /// </summary>
        private void CountContacts(ref int Count, ref TreeNode ParentNode)
        {
            MAPIFolder objFolder = null;
            TreeNode SubNode = null;

            //Wenn Parent nothing, gesamten Baum auswählen
            if (ParentNode == null)
            {
                foreach (TreeNode oNode in TV.Nodes)
                {
                    ParentNode = oNode;
                    if (ParentNode.Checked)
                    {
                        try
                        {
                            if (!(ParentNode.Tag == null) && ParentNode.Tag is MAPIFolder)
                            {
                                objFolder = (MAPIFolder)ParentNode.Tag;
                                if (objFolder != null)
                                {
                                    Count += objFolder.Items.Count;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    CountContacts(ref Count, ref ParentNode);
                }
            }
            else
            {
                //Subnodes durchsuchen
                foreach (TreeNode oSubNode in ParentNode.Nodes)
                {
                    SubNode = oSubNode;
                    if (SubNode.Checked)
                    {
                        try
                        {
                            if (!(SubNode.Tag == null) && SubNode.Tag is MAPIFolder)
                            {
                                objFolder = (MAPIFolder)SubNode.Tag;
                                if (objFolder != null)
                                {
                                    Count += objFolder.Items.Count;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    CountContacts(ref Count, ref SubNode);
                }
            }
        }

        /// <summary>
        /// Returns 0 at once for an empty tree. cmdOK_Click uses this as its "nothing selected"
        /// test, and GetDataset uses it as the progress total.
        /// </summary>
        private int GetContactCount()
        {
            if (TV.GetNodeCount(false) == 0)
            {
                return 0;
            }

            int iCount = 0;
            TreeNode node = null;
            this.CountContacts(ref iCount, ref node);
            return iCount;
        }

        private void TV_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {

        }

        /// <summary>
        /// The count is formatted with "n0", so for example 12345 is shown with the current
        /// culture's group separator.
        /// </summary>
        private void ShowContactCount()
        {
            StatusBar1.Panels["ContactCount"].Text = string.Format(global::VALSANO.UniversalDB.Properties.Resources.ImpOutlook7, GetContactCount().ToString("n0"));
        }

        /// <summary>
        /// Skipped while Timer2 runs, so bulk checks from cmdCheckAll and cmdCheckNone do not
        /// recount once per node.
        /// </summary>
        private void TV_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (Timer2.Enabled)
            {
                return;
            }
            ShowContactCount();
        }

        /// <summary>
        /// Ends the suppression window of TV_AfterCheck. The 250 ms interval is set in
        /// InitializeComponent.
        /// </summary>
        private void Timer2_Tick(object sender, EventArgs e)
        {
            Timer2.Enabled = false;
        }

        /// <summary>
        /// Appends one row for CI to DT, then advances the row counter, sets the row-limit flag and
        /// raises progress. Called only from AddDatarows for items that are ContactItems.
        /// </summary>
        private void AddData(ref MAPIFolder Folder, ref System.Data.DataTable DT, ref ContactItem CI)
        {
            System.Data.DataRow DR = DT.NewRow();
            string displayName = CI.Email1DisplayName.SafeString();
            // Removes the text " (E-Mail)" from the display name in any letter case and trims the
            // result. For example "Anna Berg (e-mail)" becomes "Anna Berg".
            if (VALSANO.Common.Strings.InStr(displayName.ToUpper(), " (E-Mail)".ToUpper()) > 0)
            {
                displayName = VALSANO.Common.Strings.ReplaceNoCase(displayName, " (E-Mail)", "").Trim();
            }
            // Stores "entryid;storeid". DeleteItem splits this back into two parts, so the pair
            // must stay joined by a single semicolon.
            DR["EntryID"] = CI.EntryID + ";" + Folder.StoreID;
            DR["Folder"] = Folder.Name;
            DR["Email"] = CI.Email1Address;
            DR["DisplayName"] = VALSANO.Common.Strings.ConvertNull(displayName);
            DR["Title"] = CI.Title;
            DR["FirstName"] = CI.FirstName;
            DR["MiddleName"] = CI.MiddleName;
            DR["LastName"] = CI.LastName;
            DR["NickName"] = CI.NickName;
            DR["Suffix"] = CI.Suffix;
            DR["CompanyName"] = CI.CompanyName;
            // Only female and male map to the strings from Constants. Any other gender value is
            // stored as DBNull.
            switch (CI.Gender)
            {
                case OlGender.olFemale:
                    DR["Gender"] = Constants.C_STR_Frau;
                    break;
                case OlGender.olMale:
                    DR["Gender"] = Constants.C_STR_Herr;
                    break;
                default:
                    DR["Gender"] = System.DBNull.Value;
                    break;
            }
            DR["HomeAddressCountry"] = CI.HomeAddressCountry;
            DR["HomeAddressState"] = CI.HomeAddressState;
            DR["HomeAddressPostalCode"] = CI.HomeAddressPostalCode;
            DR["HomeAddressCity"] = CI.HomeAddressCity;
            DR["HomeAddressStreet"] = CI.HomeAddressStreet;
            DR["HomeTelephoneNumber"] = CI.HomeTelephoneNumber;
            DR["HomeFaxNumber"] = CI.HomeFaxNumber;
            DR["MobileTelephoneNumber"] = CI.MobileTelephoneNumber;
            DR["PersonalHomePage"] = CI.PersonalHomePage;
            DR["JobTitle"] = CI.JobTitle;
            DR["Department"] = CI.Department;
            DR["OfficeLocation"] = CI.OfficeLocation;
            DR["BusinessAddressCountry"] = CI.BusinessAddressCountry;
            DR["BusinessAddressState"] = CI.BusinessAddressState;
            DR["BusinessAddressPostalCode"] = CI.BusinessAddressPostalCode;
            DR["BusinessAddressCity"] = CI.BusinessAddressCity;
            DR["BusinessAddressStreet"] = CI.BusinessAddressStreet;
            DR["BusinessTelephoneNumber"] = CI.BusinessTelephoneNumber;
            DR["BusinessFaxNumber"] = CI.BusinessFaxNumber;
            DR["PagerNumber"] = CI.PagerNumber;
            DR["BusinessHomePage"] = CI.BusinessHomePage;
            // Birthday and Anniversary are copied only when they are dates and their year is not
            // 4501. Otherwise the column stays unset, which is DBNull in a new row.
            if (CI.Birthday.IsDate())
            {
                if (CI.Birthday.Year != 4501)
                {
                    DR["Birthday"] = CI.Birthday;
                }
            }
            if (CI.Anniversary.IsDate())
            {
                if (CI.Anniversary.Year != 4501)
                {
                    DR["Anniversary"] = CI.Anniversary;
                }
            }
            DR["User1"] = CI.User1;
            DR["User2"] = CI.User2;
            DR["User3"] = CI.User3;
            DR["User4"] = CI.User4;
            DR["Categories"] = CI.Categories;
            // A timestamp that throws when read is stored as DBNull, so the row is still added.
            try
            {
                DR["CreationTime"] = CI.CreationTime;
            }
            catch
            {
                DR["CreationTime"] = System.DBNull.Value;
            }
            try
            {
                DR["LastModificationTime"] = CI.LastModificationTime;
            }
            catch
            {
                DR["LastModificationTime"] = System.DBNull.Value;
            }
            DT.Rows.Add(DR);

            // Example: with MaxRows 50, the 50th row sets bCancelMaxRecords. AddDatarows then
            // reads no further item, so the import holds at most 50 rows.
            m_CurrentRecord += 1;
            if (m_MaxRows != 0)
            {
                if (m_CurrentRecord >= m_MaxRows)
                {
                    bCancelMaxRecords = true;
                }
            }

            //Progress-Ereignis auslösen
            if (ProgressChangeEvent != null)
            {
                // Integer percent of rows done. Example: MaxRows 50, 200 counted items, 25th row
                // gives 25*100/min(50,200) = 50. Without a limit the same row gives 25*100/200 =
                // 12. The result is capped at 100.
                int intPercent = 0;
                if (m_MaxRows > 0)
                {
                    intPercent = m_CurrentRecord * 100 / Math.Min(m_MaxRows, m_RecordCount);
                }
                else
                {
                    intPercent = m_CurrentRecord * 100 / m_RecordCount;
                }
                intPercent = Math.Min(intPercent, 100);
                ProgressChangeEvent(intPercent);
            }

            // Repaints the form once at the start of an import. The wait cursor is set again right
            // after the repaint.
            if (!RefreshFlag)
            {
                RefreshFlag = true;
                this.Refresh();
                modGlobal.CursorWait();
            }
        }

        /// <summary>
        /// Walks the tree like CountContacts, with ParentNode null meaning all roots. For each
        /// checked folder it records the EntryID in pFoldersColl and passes every ContactItem to
        /// AddData. Other items are skipped but still released. Unchecked nodes are descended into.
        /// An item error asks the user: Abort sets bCancel and returns, and any other answer moves
        /// on to the next item.
        /// </summary>
        private void AddDatarows(ref System.Data.DataTable DT, ref TreeNode ParentNode)
        {
            MAPIFolder objFolder = null;
            ContactItem Contact = null;

            Microsoft.Office.Interop.Outlook.Items Items = null;
            object Item = null;

            // Each recursion level stops at entry once a cancel or the row limit is set, so an
            // Abort deep in the tree also ends the walk in the callers' loops.
            if (bCancel || bCancelMaxRecords)
            {
                return;
            }

            TreeNode SubNode = null;

            //Wenn Parent nothing, gesamten Baum auswählen
            if (ParentNode == null)
            {
                foreach (TreeNode oNode in TV.Nodes)
                {
                    ParentNode = oNode;
                    if (ParentNode.Checked && !(bCancel || bCancelMaxRecords))
                    {
                        try
                        {
                            objFolder = (MAPIFolder)ParentNode.Tag;
                            if (objFolder != null)
                            {

                                // A folder reached twice in one import is listed only once.
                                if (!pFoldersColl.Contains(objFolder.EntryID))
                                {
                                    pFoldersColl.Add(objFolder.EntryID);
                                }

                                Items = objFolder.Items;
                                // Items are read with GetFirst and GetNext. Each item is released
                                // in finally before the next one is fetched, so only one item
                                // proxy is held at a time. The first item is handled outside the
                                // loop; a folder after a cancel or the reached row limit is not
                                // read at all (checked with Checked above).
                                Item = Items.GetFirst();
                                if (Item != null)
                                {
                                    try
                                    {
                                        if (Item is ContactItem)
                                        {
                                            Contact = (ContactItem)Item;
                                            AddData(ref objFolder, ref DT, ref Contact);
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        if (modGlobal.ErrMsgBoxAbort(ex.Message) == System.Windows.Forms.DialogResult.Abort)
                                        {
                                            bCancel = true;
                                            return;
                                        }
                                    }
                                    finally
                                    {
                                        if (Item != null)
                                        {
                                            if (System.Runtime.InteropServices.Marshal.IsComObject(Item)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Item);
                                            Item = null;
                                        }
                                    }
                                    Item = Items.GetNext();
                                    while (Item != null)
                                    {
                                        if (bCancel || bCancelMaxRecords)
                                        {
                                            break;
                                        }
                                        try
                                        {
                                            if (Item is ContactItem)
                                            {
                                                Contact = (ContactItem)Item;
                                                AddData(ref objFolder, ref DT, ref Contact);
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            if (modGlobal.ErrMsgBoxAbort(ex.Message) == System.Windows.Forms.DialogResult.Abort)
                                            {
                                                bCancel = true;
                                                return;
                                            }
                                        }
                                        finally
                                        {
                                            if (Item != null)
                                            {
                                                if (System.Runtime.InteropServices.Marshal.IsComObject(Item)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Item);
                                                Item = null;
                                            }
                                        }
                                        Item = Items.GetNext();
                                    }
                                }
                                if (Items != null)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(Items)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Items);
                                    Items = null;
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            if (modGlobal.ErrMsgBoxAbort(ex.Message) == System.Windows.Forms.DialogResult.Abort)
                            {
                                bCancel = true;
                                return;
                            }
                        }
                    }
                    // Recurses for every root whatever its checked state, so checked subfolders of
                    // unchecked roots are read too.
                    AddDatarows(ref DT, ref ParentNode);
                }
            }
            else
            {
                //Subnodes durchsuchen
                foreach (TreeNode oSubNode in ParentNode.Nodes)
                {
                    SubNode = oSubNode;
                    if (SubNode.Checked && !(bCancel || bCancelMaxRecords))
                    {
                        try
                        {
                            objFolder = (MAPIFolder)SubNode.Tag;
                            if (objFolder != null)
                            {

                                if (!pFoldersColl.Contains(objFolder.EntryID))
                                {
                                    pFoldersColl.Add(objFolder.EntryID);
                                }

                                Items = objFolder.Items;
                                Item = Items.GetFirst();
                                if (Item != null)
                                {
                                    try
                                    {
                                        if (Item is ContactItem)
                                        {
                                            Contact = (ContactItem)Item;
                                            AddData(ref objFolder, ref DT, ref Contact);
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        if (modGlobal.ErrMsgBoxAbort(ex.Message) == System.Windows.Forms.DialogResult.Abort)
                                        {
                                            bCancel = true;
                                            return;
                                        }
                                    }
                                    finally
                                    {
                                        if (System.Runtime.InteropServices.Marshal.IsComObject(Item)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Item);
                                    }
                                    Item = Items.GetNext();
                                    while (Item != null)
                                    {
                                        if (bCancel || bCancelMaxRecords)
                                        {
                                            break;
                                        }
                                        try
                                        {
                                            if (Item is ContactItem)
                                            {
                                                Contact = (ContactItem)Item;
                                                AddData(ref objFolder, ref DT, ref Contact);
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            if (modGlobal.ErrMsgBoxAbort(ex.Message) == System.Windows.Forms.DialogResult.Abort)
                                            {
                                                bCancel = true;
                                                return;
                                            }
                                        }
                                        finally
                                        {
                                            if (System.Runtime.InteropServices.Marshal.IsComObject(Item)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Item);
                                        }
                                        Item = Items.GetNext();
                                    }
                                }
                                if (Items != null)
                                {
                                    if (System.Runtime.InteropServices.Marshal.IsComObject(Items)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Items);
                                    Items = null;
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            if (modGlobal.ErrMsgBoxAbort(ex.Message) == System.Windows.Forms.DialogResult.Abort)
                            {
                                bCancel = true;
                                return;
                            }
                        }
                    }
                    // Same recursion one level down, for every subnode whatever its checked state.
                    AddDatarows(ref DT, ref SubNode);
                }
            }
        }

        /// <summary>
        /// Imports every checked folder without a row limit, because it passes 0 as MaxRows.
        /// </summary>
        public void GetDataset()
        {
            GetDataset(0);
        }

        /// <summary>
        /// Runs the import synchronously on the calling thread with the wait cursor. A MaxRows of 0
        /// means no limit. The DataSet is built even after an Abort and then holds the rows read so
        /// far, so callers should check Canceled.
        /// </summary>
        public void GetDataset(int MaxRows)
        {
            m_MaxRows = MaxRows;
            // Taken before any rows are read. It is the divisor AddData uses for progress.
            m_RecordCount = GetContactCount();
            m_CurrentRecord = 0;
            OldPercentDone = 0;

            // Clears the flags left by an earlier run or an earlier ICancelable.Cancel, so a
            // cancel must come during this call to have effect.
            bCancel = false;
            bCancelMaxRecords = false;
            System.Data.DataTable DT = new System.Data.DataTable("Outlook Contacts");
            modGlobal.CursorWait();
            DT.Columns.Add("EntryID", typeof(string)); //Outlook Item Unique ID
            DT.Columns.Add("Folder", typeof(string));
            DT.Columns.Add("Email", typeof(string));
            DT.Columns.Add("DisplayName", typeof(string));
            DT.Columns.Add("Title", typeof(string));
            DT.Columns.Add("FirstName", typeof(string));
            DT.Columns.Add("MiddleName", typeof(string));
            DT.Columns.Add("LastName", typeof(string));
            DT.Columns.Add("NickName", typeof(string));
            DT.Columns.Add("Suffix", typeof(string));
            DT.Columns.Add("CompanyName", typeof(string));
            DT.Columns.Add("Gender", typeof(string));
            DT.Columns.Add("HomeAddressCountry", typeof(string));
            DT.Columns.Add("HomeAddressState", typeof(string));
            DT.Columns.Add("HomeAddressPostalCode", typeof(string));
            DT.Columns.Add("HomeAddressCity", typeof(string));
            DT.Columns.Add("HomeAddressStreet", typeof(string)); // MAPI property PR_HOME_ADDRESS_STREET. The home address street for this contact
            DT.Columns.Add("HomeTelephoneNumber", typeof(string));
            DT.Columns.Add("HomeFaxNumber", typeof(string));
            DT.Columns.Add("MobileTelephoneNumber", typeof(string));
            DT.Columns.Add("PersonalHomePage", typeof(string));
            DT.Columns.Add("JobTitle", typeof(string));
            DT.Columns.Add("Department", typeof(string));
            DT.Columns.Add("OfficeLocation", typeof(string));
            DT.Columns.Add("BusinessAddressCountry", typeof(string));
            DT.Columns.Add("BusinessAddressState", typeof(string));
            DT.Columns.Add("BusinessAddressPostalCode", typeof(string));
            DT.Columns.Add("BusinessAddressCity", typeof(string));
            DT.Columns.Add("BusinessAddressStreet", typeof(string));
            DT.Columns.Add("BusinessTelephoneNumber", typeof(string));
            DT.Columns.Add("BusinessFaxNumber", typeof(string));
            DT.Columns.Add("PagerNumber", typeof(string));
            DT.Columns.Add("BusinessHomePage", typeof(string));
            DT.Columns.Add("Birthday", typeof(System.DateTime));
            DT.Columns.Add("Anniversary", typeof(System.DateTime));
            DT.Columns.Add("User1", typeof(string));
            DT.Columns.Add("User2", typeof(string));
            DT.Columns.Add("User3", typeof(string));
            DT.Columns.Add("User4", typeof(string));
            DT.Columns.Add("Categories", typeof(string));
            DT.Columns.Add("CreationTime", typeof(System.DateTime));
            DT.Columns.Add("LastModificationTime", typeof(System.DateTime));

            RefreshFlag = false;

            // FoldersColl lists only the folders read by this import.
            pFoldersColl.Clear();

            //Progress-Ereignis auslösen
            if (ProgressChangeEvent != null)
            {
                ProgressChangeEvent(0);
            }

            TreeNode node = null;
            // A null node makes AddDatarows start from the tree roots.
            AddDatarows(ref DT, ref node);

            //Progress-Ereignis auslösen
            if (ProgressChangeEvent != null)
            {
                ProgressChangeEvent(100);
            }

            // The previous DataSet is disposed before the new one replaces it.
            if (pDS != null)
            {
                pDS.Dispose();
            }
            pDS = new DataSet();
            pDS.Tables.Add(DT);
            modGlobal.CursorDefault();
        }

        /// <summary>
        /// Linear search with ordinal string equality. Each element of Folders must be a string, or
        /// the foreach cast throws.
        /// </summary>
        private bool FindFolderInList(ref System.Collections.ArrayList Folders, string FolderID)
        {
            foreach (string ListedID in Folders)
            {
                if (ListedID == FolderID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks each node whose folder's EntryID is in Folders and unchecks all others, across
        /// the whole tree when ParentNode is null. Each assignment raises TV_AfterCheck, which
        /// recounts unless Timer2 is running. Abort in an error dialog leaves only the current
        /// level's loop and does not set bCancel.
        /// </summary>
        private void BlindCheckNodes(ref ArrayList Folders, ref TreeNode ParentNode)
        {
            MAPIFolder objFolder = null;
            TreeNode SubNode = null;

            //Wenn Parent nothing, gesamten Baum auswählen
            if (ParentNode == null)
            {
                foreach (TreeNode oNode in TV.Nodes)
                {
                    ParentNode = oNode;
                    try
                    {
                        objFolder = (MAPIFolder)ParentNode.Tag;
                        if (objFolder != null)
                        {
                            // Replaces the node's previous check state with membership in the
                            // list.
                            ParentNode.Checked = FindFolderInList(ref Folders, objFolder.EntryID);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        if (modGlobal.ErrMsgBoxAbort(ex.Message) == System.Windows.Forms.DialogResult.Abort)
                        {
                            return;
                        }
                    }
                    BlindCheckNodes(ref Folders, ref ParentNode);
                }
            }
            else
            {
                //Subnodes durchsuchen
                foreach (TreeNode oSubNode in ParentNode.Nodes)
                {
                    SubNode = oSubNode;
                    try
                    {
                        objFolder = (MAPIFolder)SubNode.Tag;
                        if (objFolder != null)
                        {
                            SubNode.Checked = FindFolderInList(ref Folders, objFolder.EntryID);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        if (modGlobal.ErrMsgBoxAbort(ex.Message) == System.Windows.Forms.DialogResult.Abort)
                        {
                            return;
                        }
                    }
                    BlindCheckNodes(ref Folders, ref SubNode);
                }
            }
        }

        /// <summary>
        /// Selects folders from a saved list of EntryIDs, such as an earlier FoldersColl, and
        /// imports them without user interaction. The tree must already be filled by
        /// SelectContactFolder.
        /// </summary>
        public void BlindSetFolders(ref ArrayList Folders, int MaxRows)
        {
            TreeNode Node = null;
            BlindCheckNodes(ref Folders, ref Node);
            GetDataset(MaxRows);
        }

        #region "Deleting"

        /// <summary>
        /// Keeps an Outlook session open in mobjOutlook and mobjNamespace for DeleteItem. Its
        /// result is ignored: on failure SetError has already reported, and the fields stay null.
        /// CloseOutlook or Dispose ends the session.
        /// </summary>
        public void InitDelete()
        {
            OpenOutlook();
        }

        /// <summary>
        /// Expects the "entryid;storeid" form written by AddData. Example: "A1;S9" looks up entry
        /// "A1" in store "S9". Any other number of parts returns false. Without InitDelete the
        /// namespace is null, and the lookup throws into the catch below, which shows the message
        /// and returns false.
        /// </summary>
        public bool DeleteItem(string EntryID)
        {
            ContactItem objContact = null;
            object objItem = null;
            string strEntryID = "";
            string strStoreID = "";
            string[] strIDs = VALSANO.Common.Strings.Split(EntryID, ";");
            if (strIDs.Length == 2)
            {
                strEntryID = strIDs[0];
                strStoreID = strIDs[1];
            }
            else
            {
                return false;
            }

            try
            {
                objItem = mobjNamespace.GetItemFromID(strEntryID, strStoreID);
            }
            catch (System.Exception ex)
            {
                modGlobal.ErrMsgBox(ex.Message);
                return false;
            }

            if (objItem != null)
            {
                try
                {
                    // An item that is not a ContactItem fails this cast, which shows the message
                    // and returns false. The item is released in finally on every path.
                    objContact = (ContactItem)objItem;
                    objContact.Delete();
                    return true;
                }
                catch (System.Exception ex)
                {
                    modGlobal.ErrMsgBox(ex.Message);
                    return false;
                }
                finally
                {
                    if (objItem != null)
                    {
                        if (System.Runtime.InteropServices.Marshal.IsComObject(objItem)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                        objItem = null;
                    }
                }
            }
            return false;
        }

        #endregion

        #region "Cleanup"

        /// <summary>
        /// Logs off and quits Outlook, releasing each proxy. Errors are swallowed, and a field is
        /// set to null only when its calls succeed. Also called from Dispose.
        /// </summary>
        public void CloseOutlook()
        {
            if (mobjNamespace != null)
            {
                //Verbindung zum MAPI-Namespace lösen
                try
                {
                    mobjNamespace.Logoff();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(mobjNamespace)) System.Runtime.InteropServices.Marshal.ReleaseComObject(mobjNamespace);
                    mobjNamespace = null;
                }
                catch
                {
                }
            }
            if (mobjOutlook != null)
            {
                //Verbindung zum Outlook-Objekt lösen
                try
                {
                    // Quit is called only for a session still held here, which after
                    // SelectContactFolder means one opened by InitDelete.
                    mobjOutlook.Quit();
                    if (System.Runtime.InteropServices.Marshal.IsComObject(mobjOutlook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(mobjOutlook);
                    mobjOutlook = null;
                }
                catch
                {
                }
            }
        }

        #endregion

        #region "Interface"

        /// <summary>
        /// Only raises the flag. AddFolders and AddDatarows read it, but SelectContactFolder and
        /// GetDataset reset it when they start. It always returns true.
        /// </summary>
        bool ICancelable.Cancel()
        {
            bCancel = true;
            return true;
        }

        #endregion

    }
}

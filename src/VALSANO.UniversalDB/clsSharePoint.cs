/*
 * Reads contacts from a SharePoint list through the Lists.asmx web service into a DataSet table.
 * Callers set SPServer and the credentials, call InitDataset to create the Contacts table, then
 * call FillDataSet with a list title. FillDataSet fetches the list schema, requests the items and
 * copies selected ows_ attributes into rows of DS.Tables[0]. The WebService property creates one
 * service object lazily and points it at GetUrl() on every access, so all calls share it until
 * ResetWebService disposes it. CreateListNodes lists the visible lists of one server template, and
 * Cancel sets a flag that FillDataSet checks between rows while it raises ProgressChange.
 */
using VALSANO.Common;
using System;
using System.Collections;
using System.Data;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace VALSANO.UniversalDB
{

    /// <summary>
    /// Implements ICancelable so that a running FillDataSet can be stopped from outside between
    /// rows.
    /// </summary>
    public class clsSharePoint : VALSANO.UniversalDB.ICancelable
    {
        /// <summary>
        /// GetUrl appends this when SPServer does not already end with it.
        /// </summary>
        private const string ASMX_PATH = @"/_vti_bin/Lists.asmx";
        /// <summary>
        /// Server template IDs, in the string form that CreateListNodes compares with a list's
        /// ServerTemplate attribute.
        /// </summary>
        private const string DOCLIB_TEMPID = "101";
        private const string FRMLIB_TEMPID = "115";
        private const string PICLIB_TEMPID = "109";
        private const string CONTACTS_TEMPID = "105";

        /// <summary>
        /// Backing delegate for ProgressChange; it is null while nobody has subscribed, which
        /// FillDataSet checks before each raise.
        /// </summary>
        private clsSharePoint.ProgressChangeEventHandler ProgressChangeEvent;

        public event clsSharePoint.ProgressChangeEventHandler ProgressChange
        {
            add
            {
                this.ProgressChangeEvent += value;
            }
            remove
            {
                this.ProgressChangeEvent -= value;
            }
        }

        /// <summary>
        /// FillDataSet passes values from 0 to 100.
        /// </summary>
        public delegate void ProgressChangeEventHandler(int PercentDone);

        /// <summary>
        /// Proxy settings read only by SetProxy; the port string goes through
        /// ObjectExtensions.SafeInt before use.
        /// </summary>
        public string optProxyHost = "";

        public string optProxyPort = "";

        public string optProxyUser = "";

        public string optProxyPW = "";

        public bool optUseProxy = false;

        /// <summary>
        /// Server address; it may omit the scheme and the asmx path, which GetUrl adds.
        /// </summary>
        public string SPServer = "";

        public string SPUser = "";

        public string SPPassword = "";

        /// <summary>
        /// When true, the service authenticates with CredentialCache.DefaultCredentials and
        /// SPUser/SPPassword are ignored; the value is read only when the service object is first
        /// created.
        /// </summary>
        public bool bDefaultCredentials = true;

        /// <summary>
        /// Cancel sets this, and every FillDataSet call resets it at the start, so a Cancel issued
        /// before the call has no effect.
        /// </summary>
        private bool bCancel; 
        /// <summary>
        /// Holds the Contacts table built by InitDataset; FillDataSet appends to Tables[0] and
        /// never clears it.
        /// </summary>
        public DataSet DS; 

        /// <summary>
        /// Created lazily by the WebService property and released by ResetWebService.
        /// </summary>
        private VALSANO.UniversalDB.SPLists_WebService.Lists m_WebService; 

        public clsSharePoint()
        {
            this.DS = new DataSet();
            return;
        }

        /// <summary>
        /// Call this after changing the credentials so that the next WebService access builds a new
        /// object with them; Url is refreshed on every access anyway.
        /// </summary>
        public void ResetWebService()
        {
            if (this.m_WebService != null)
            {
                this.m_WebService.Dispose();
                this.m_WebService = null;
            }
            return;
        }

        /// <summary>
        /// Returns at once if DS already has any table, so repeated calls neither rebuild nor empty
        /// it. These column names must match the ones FillDataSet writes, because assigning a
        /// column the row lacks throws.
        /// </summary>
        public void InitDataset()
        {
            if (this.DS.Tables.Count > 0)
            {
                return;
            }
            DataTable dt = new DataTable("Contacts");
            System.Type tInt = typeof(int);
            System.Type tString = typeof(string);
            dt.Columns.Add("ID", tInt);
            dt.Columns.Add("List", tString);
            dt.Columns.Add("FirstName", tString);
            dt.Columns.Add("LastName", tString);
            dt.Columns.Add("DisplayName", tString);
            dt.Columns.Add("Email", tString);
            dt.Columns.Add("Company", tString);
            dt.Columns.Add("JobTitle", tString);
            dt.Columns.Add("WorkPhone", tString);
            dt.Columns.Add("HomePhone", tString);
            dt.Columns.Add("CellPhone", tString);
            dt.Columns.Add("WorkFax", tString);
            dt.Columns.Add("WorkAddress", tString);
            dt.Columns.Add("WorkCity", tString);
            dt.Columns.Add("WorkState", tString);
            dt.Columns.Add("WorkZip", tString);
            dt.Columns.Add("WorkCountry", tString);
            dt.Columns.Add("WebPage", tString);
            dt.Columns.Add("Comments", tString);
            this.DS.Tables.Add(dt);
            return;
        }

        /// <summary>
        /// Builds a WebProxy for "host:port/", where the port comes from SafeInt, and bypasses it
        /// for local addresses. Any error is shown and the request is left with no proxy.
        /// </summary>
        private void SetProxy(ref HttpWebRequest Request)
        {
            if (this.optUseProxy)
            {
                try
                {
                    WebProxy myProxy = new WebProxy((this.optProxyHost + ":" + ObjectExtensions.SafeInt(this.optProxyPort)) + "/", true);
                    // Credentials are attached only when a proxy user is set.
                    if (this.optProxyUser != "")
                    {
                        myProxy.Credentials = new NetworkCredential(this.optProxyUser, this.optProxyPW);
                    }
                    Request.Proxy = myProxy;
                }
                catch (System.Exception e)
                {
                    modGlobal.ErrMsgBox(e.Message);
                    Request.Proxy = null;
                }
            }
            else
            {
                Request.Proxy = null;
            }
            return;
        }

        /// <summary>
        /// Credentials and Proxy = null are fixed when the object is created, while Url is
        /// recomputed from SPServer on every get. A server change therefore takes effect at once,
        /// but a credential change needs ResetWebService first.
        /// </summary>
        public VALSANO.UniversalDB.SPLists_WebService.Lists WebService
        {
            get
            {
                if (this.m_WebService == null)
                {
                    this.m_WebService = new VALSANO.UniversalDB.SPLists_WebService.Lists();
                    if (this.bDefaultCredentials)
                    {
                        this.m_WebService.Credentials = CredentialCache.DefaultCredentials;
                    }
                    else
                    {
                        this.m_WebService.Credentials = new NetworkCredential(this.SPUser, this.SPPassword);
                    }
                    this.m_WebService.Proxy = null;
                }
                this.m_WebService.Url = this.GetUrl();
                return this.m_WebService;
            }
        }

        public string GetUrl()
        {
            string url = this.SPServer;
            var builder = new StringBuilder(url);
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                builder.Insert(0, "http://");
            }
            if (!url.EndsWith(ASMX_PATH))
            {
                if (url.EndsWith("/"))
                {
                    builder.Remove(builder.Length - 1, 1);
                }
                builder.Append(ASMX_PATH);
            }
            url = builder.ToString();
            return url;
        }

        /// <summary>
        /// Shows the error and returns null when GetListCollection throws, and returns null when it
        /// yields nothing. Otherwise it returns SPListData objects for each list whose Hidden
        /// attribute parses as false and whose ServerTemplate equals FolderTemplateID. A Hidden
        /// value that bool.Parse rejects, or a missing attribute, throws out of the loop uncaught.
        /// </summary>
        public ArrayList CreateListNodes(string FolderTemplateID)
        {
            ArrayList lists = new ArrayList();
            XmlNode listCollection = null;
            try
            {
                listCollection = this.WebService.GetListCollection();
            }
            catch (System.Exception e)
            {
                modGlobal.ErrMsgBox(e.Message);
                return null;
            }
            if (listCollection == null)
            {
                return null;
            }
            foreach (XmlNode listNode in listCollection.ChildNodes)
            {
                if (!bool.Parse(listNode.Attributes["Hidden"].Value))
                {
                    string templateId = listNode.Attributes["ServerTemplate"].Value;
                    if (templateId == FolderTemplateID)
                    {
                        string displayName = listNode.Attributes["Title"].Value;
                        new ListViewItem(displayName);

                        var listData = new SPListData();
                        listData.name = listNode.Attributes["Title"].Value;
                        listData.description = listNode.Attributes["Description"].Value;
                        listData.templateId = listNode.Attributes["ServerTemplate"].Value;
                        lists.Add(listData);
                    }
                }
            }

            return lists;
        }

        /// <summary>
        /// Writes only when the item carries the attribute, so absent fields leave the column
        /// DBNull in the new row.
        /// </summary>
        private void SetDataRowValue(string XMLField, string ImportField, ref DataRow dr, XmlNode node)
        {
            if (node.Attributes[XMLField] != null)
            {
                dr[ImportField] = Strings.ConvertNull(ObjectExtensions.SafeString(node.Attributes[XMLField].Value));
            }
            return;
        }

        public bool FillDataSet(string ListName)
        {
            return this.FillDataSet(ListName, 0);
        }

        /// <summary>
        /// Returns true without doing any work for an empty name. Returns false after a schema,
        /// SOAP or XML failure, and true once rows have been appended. InitDataset must have run
        /// first, because rows go into DS.Tables[0] with its Contacts columns.
        /// </summary>
        public bool FillDataSet(string ListName, int MaxRows)
        {
            this.bCancel = false;
            if (ListName == "")
            {
                return true;
            }
            XmlNode listData = null;
            // The schema supplies the ViewFields element, so the request asks for every field not
            // marked ReadOnly.
            XmlNode queryFields = this.GetListFieldSchema(ListName);
            if (queryFields == null)
            {
                return false;
            }

            try
            {
                // Only SOAP faults are caught here. Any other exception reaches the caller. The empty
                // Query and the row limit replace the default view's filter and row limit, which the
                // server applies when they are null.
                listData = this.WebService.GetListItems(ListName, null, new XmlDocument().CreateElement("Query"), queryFields, (MaxRows > 0 ? MaxRows : int.MaxValue).ToString(), null);
            }
            catch (SoapException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Detail != null ? e.Detail.InnerText : e.Message);
                return false;
            }
            // The returned document holds the response preceded by an XML declaration, which is
            // why the declaration is its first child below.
            XmlDocument doc = this.TransformData(listData);
            if (doc == null)
            {
                return false;
            }
            // The first child is the declaration, its sibling is the response root, and that
            // root's first child is the element with ItemCount whose children are the item rows.
            XmlNode items = doc.FirstChild.NextSibling.FirstChild;
            ObjectExtensions.SafeInt(items.Attributes["ItemCount"].Value);
            // n counts the rows actually returned and is the denominator for progress.
            int n = items.ChildNodes.Count;
            int RowsDone = 0;
            int iPercentDone = 0;
            if (this.ProgressChangeEvent != null)
            {
                this.ProgressChangeEvent(0);
            }
            foreach (XmlNode item in items.ChildNodes)
            {
                DataRow dr = this.DS.Tables[0].NewRow();
                dr["List"] = ListName;
                if (item.Attributes["ows_ID"] != null)
                {
                    dr["ID"] = ObjectExtensions.SafeInt(item.Attributes["ows_ID"].Value);
                }
                // ows_Title is stored as LastName, and ows_FullName as DisplayName.
                this.SetDataRowValue("ows_Title", "LastName", ref dr, item);
                this.SetDataRowValue("ows_FirstName", "FirstName", ref dr, item);
                this.SetDataRowValue("ows_FullName", "DisplayName", ref dr, item);
                this.SetDataRowValue("ows_Email", "Email", ref dr, item);
                this.SetDataRowValue("ows_Company", "Company", ref dr, item);
                this.SetDataRowValue("ows_JobTitle", "JobTitle", ref dr, item);
                this.SetDataRowValue("ows_WorkPhone", "WorkPhone", ref dr, item);
                this.SetDataRowValue("ows_HomePhone", "HomePhone", ref dr, item);
                this.SetDataRowValue("ows_CellPhone", "CellPhone", ref dr, item);
                this.SetDataRowValue("ows_WorkFax", "WorkFax", ref dr, item);
                this.SetDataRowValue("ows_WorkAddress", "WorkAddress", ref dr, item);
                this.SetDataRowValue("ows_WorkCity", "WorkCity", ref dr, item);
                this.SetDataRowValue("ows_WorkState", "WorkState", ref dr, item);
                this.SetDataRowValue("ows_WorkZip", "WorkZip", ref dr, item);
                this.SetDataRowValue("ows_WorkCountry", "WorkCountry", ref dr, item);
                if (item.Attributes["ows_WebPage"] != null)
                {
                    string webpage = ObjectExtensions.SafeString(item.Attributes["ows_WebPage"].Value);
                    // Only the first comma-separated part of the web page value is stored.
                    webpage = VALSANO.Common.Strings.Split(webpage, ",")[0];
                    dr["WebPage"] = Strings.ConvertNull(webpage);
                }
                this.SetDataRowValue("ows_Comments", "Comments", ref dr, item);
                this.DS.Tables[0].Rows.Add(dr);
                RowsDone++;
                // The limit check comes before the progress report and the cancel check, so
                // reaching MaxRows skips the per-row report and goes straight to the final 100.
                if (MaxRows > 0 && RowsDone >= MaxRows)
                {
                    break;
                }
                if (this.ProgressChangeEvent != null)
                {
                    // Uses integer division: 50 of n = 200 rows gives 25. With MaxRows = 50 the
                    // denominator is min(50, 200) = 50, so 25 rows give 50. When n is 0 the loop
                    // never runs, so this never divides by zero.
                    if (MaxRows <= 0)
                    {
                        iPercentDone = Math.Min(RowsDone * 100 / n, 100);
                    }
                    else
                    {
                        iPercentDone = Math.Min(RowsDone * 100 / Math.Min(MaxRows, n), 100);
                    }
                    this.ProgressChangeEvent(iPercentDone);
                }
                // Cancel is honoured only after the current row has been added, so at least one
                // row is stored whenever any exist.
                if (this.bCancel)
                {
                    break;
                }
            }
            // 100 is reported alike after a full pass, a limit stop or a cancel.
            if (this.ProgressChangeEvent != null)
            {
                this.ProgressChangeEvent(100);
            }
            return true;
        }

        /// <summary>
        /// Shows the error and returns null when GetList throws, and returns null when it yields
        /// nothing. Otherwise it treats the schema's first child as the field list and emits a
        /// detached ViewFields element with one FieldRef per field not marked ReadOnly. A missing
        /// or unparsable ReadOnly counts as writable, while a field without a Name attribute
        /// throws.
        /// </summary>
        private XmlNode GetListFieldSchema(string listName)
        {
            XmlNode SharePointSchema;
            XmlDocument doc = new XmlDocument();
            try
            {
                SharePointSchema = this.WebService.GetList(listName);
            }
            catch (System.Exception e)
            {
                modGlobal.ErrMsgBox(e.Message);
                return null;
            }
            if (SharePointSchema == null)
            {
                return null;
            }
            XmlNode fields = SharePointSchema.FirstChild;
            XmlNode viewFields = doc.CreateNode(XmlNodeType.Element, "ViewFields", "");
            StringBuilder builder = new StringBuilder();
            foreach (XmlNode node in fields.ChildNodes)
            {
                bool readOnly = false;
                try
                {
                    readOnly = bool.Parse(node.Attributes["ReadOnly"].Value);
                }
                catch
                {
                }
                if (!readOnly)
                {
                    builder.AppendFormat("<FieldRef Name='{0}' />", node.Attributes["Name"].Value);
                }
            }
            viewFields.InnerXml = builder.ToString();

            return viewFields;
        }

        /// <summary>
        /// Loads a fixed identity stylesheet into an XslCompiledTransform. It then reloads the same
        /// document with the input node's OuterXml behind an XML declaration and returns it. Any
        /// load error is shown and yields null, and XmlResolver is null so that external resources
        /// are not resolved while loading.
        /// </summary>
        private XmlDocument TransformData(XmlNode inputData)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string strXSLT = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>" + "<xsl:stylesheet xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" version=\"1.0\">" + "    <xsl:output method=\"xml\" indent=\"yes\" />" + "    <xsl:template match=\"node()|@*\">" + "        <xsl:copy>" + "            <xsl:apply-templates select=\"node()|@*\" />" + "        </xsl:copy>" + "    </xsl:template>" + "</xsl:stylesheet>";
            try
            {
                doc.LoadXml(strXSLT);
                XslCompiledTransform transform = new XslCompiledTransform();
                transform.Load(doc, null, null);
                doc.LoadXml("<?xml version='1.0' ?>" + inputData.OuterXml);
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return null;
            }
            return doc;
        }

        /// <summary>
        /// Builds a Batch with one New method containing a Field for each schema field whose
        /// ows_-prefixed value exists on the item; the empty catch skips fields without that
        /// attribute.
        /// </summary>
        private XmlNode GetFieldsData(XmlNode listItemNode, XmlNode fieldsNode)
        {
            //http://msdn.microsoft.com/en-us/library/dd156440%28v=office.11%29.aspx
            XmlDocument doc = new XmlDocument();
            // Values are HTML-encoded so that markup characters keep the batch well-formed, and
            // doc.FirstChild returns the Batch element itself.
            StringBuilder builder = new StringBuilder();
            builder.Append("<Batch OnError=\"Continue\"><Method ID=\"1\" Cmd=\"New\">");
            foreach (XmlNode node in fieldsNode.ChildNodes)
            {
                try
                {
                    string fieldName = node.Attributes["Name"].Value;
                    string value = HttpUtility.HtmlEncode(listItemNode.Attributes["ows_" + fieldName].Value);
                    builder.AppendFormat("<Field Name=\"{0}\">{1}</Field>", fieldName, value);
                }
                catch
                {
                }
            }
            builder.Append("</Method></Batch>");
            doc.LoadXml(builder.ToString());
            return doc.FirstChild;
        }

        /// <summary>
        /// Explicit interface member; it always returns true and takes effect only at FillDataSet's
        /// next per-row check.
        /// </summary>
        bool VALSANO.UniversalDB.ICancelable.Cancel()
        {
            this.bCancel = true;
            return true;
        }

        /// <summary>
        /// Describes one list found by CreateListNodes; ToString returns the title so that list
        /// controls display it.
        /// </summary>
        protected class SPListData
        {
            public string name = "";
            public string description = "";
            public string templateId;
            public XmlNode fieldSchema;
            override public string ToString()
            {
                return this.name;
            }

            /// <summary>
            /// templateId and fieldSchema stay null with this constructor.
            /// </summary>
            public SPListData()
            {
                this.name = "";
                this.description = string.Empty;

            }

            public SPListData(string name, string description, string templateId, XmlNode fieldSchema)
            {
                this.name = name;
                this.description = description;
                this.templateId = templateId;
                this.fieldSchema = fieldSchema;
            }
        }
    }
}

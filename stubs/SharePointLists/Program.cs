// Stands in for a SharePoint site's Lists web service (_vti_bin/Lists.asmx): GetListCollection, GetList, GetListItems from a list file.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace SharePointLists
{
    /// <summary>
    /// The list file: &lt;Lists&gt;&lt;List Title="Contacts" [Description=".."] [ServerTemplate="105"] [Hidden="False"]&gt;
    /// &lt;Row [ID="1"] FirstName="..." Title="..." .../&gt;...&lt;/List&gt;...&lt;/Lists&gt;; each Row attribute is a field
    /// (ows_ + name in the answer), a missing ID is the row's position. A List's RowLimit is its default view's row limit,
    /// which caps GetListItems when the request names no rowLimit, as SharePoint's does. The file is read on every request.
    /// </summary>
    public static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Sp = "http://schemas.microsoft.com/sharepoint/soap/",
            Rs = "urn:schemas-microsoft-com:rowset", Z = "#RowsetSchema";

        // SharePointLists.exe <list file> [port, default 8080]
        public static void Main(string[] args)
        {
            HttpListener l = Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
            Console.WriteLine("Lists web service from " + args[0] + " on " + l.Prefixes.First() + " (Ctrl+C ends)");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string ListFile, int Port)
        {
            var l = new HttpListener();
            // Answers any path on this port, where SharePoint answers only at the service's own
            // address.
            l.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            l.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c;
                    try { c = l.GetContext(); } catch (Exception) { return; } // closed
                    try { Answer(c, ListFile); } catch (Exception) { } // the client went away
                }
            }) { IsBackground = true }.Start();
            return l;
        }

        static void Answer(HttpListenerContext Ctx, string ListFile)
        {
            XElement body;
            try
            {
                body = Result(XDocument.Load(Ctx.Request.InputStream).Root.Element(Soap + "Body").Elements().First(), ListFile);
            }
            catch (Exception e)
            {
                Ctx.Response.StatusCode = 500;
                body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message),
                    new XElement("detail", new XElement(Sp + "errorstring", e.Message)));
            }
            Ctx.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter w = XmlWriter.Create(Ctx.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)).Save(w);
            Ctx.Response.Close();
        }

        static XElement Result(XElement Op, string ListFile)
        {
            string action = Op.Name.LocalName, name = (string)Op.Element(Sp + "listName");
            XElement[] lists = XElement.Load(ListFile).Elements("List").ToArray();
            XElement result;
            if (action == "GetListCollection")
            {
                result = new XElement(Sp + "Lists", lists.Select(Head));
            }
            else
            {
                XElement list = lists.FirstOrDefault(x => (string)x.Attribute("Title") == name) ?? throw new Exception("List does not exist: " + name);
                XElement[] rows = list.Elements("Row").ToArray();
                if (action == "GetList")
                {
                    var fields = new[] { "ID" }.Concat(rows.SelectMany(r => r.Attributes()).Select(a => a.Name.LocalName)).Distinct();
                    result = Head(list);
                    // Each field gets only Name and ReadOnly, while SharePoint's GetList also
                    // gives each field its type, display name and further attributes.
                    result.Add(new XElement(Sp + "Fields", fields.Select(f => new XElement(Sp + "Field", new XAttribute("Name", f), new XAttribute("ReadOnly", f == "ID" ? "TRUE" : "FALSE")))));
                }
                else if (action == "GetListItems")
                {
                    // Only listName and rowLimit are read. A query, viewFields or viewName in the
                    // request is ignored, so all rows come back with all their fields in file
                    // order, whereas SharePoint filters and orders them by the query.
                    rows = rows.Take((int?)Op.Element(Sp + "rowLimit") ?? (int?)list.Attribute("RowLimit") ?? rows.Length).ToArray();
                    result = new XElement(Sp + "listitems", new XAttribute(XNamespace.Xmlns + "rs", Rs), new XAttribute(XNamespace.Xmlns + "z", Z),
                        new XElement(Rs + "data", new XAttribute("ItemCount", rows.Length), rows.Select((r, i) => new XElement(Z + "row",
                            new XAttribute("ows_ID", (string)r.Attribute("ID") ?? (i + 1).ToString()),
                            r.Attributes().Where(a => a.Name != "ID").Select(a => new XAttribute("ows_" + a.Name.LocalName, a.Value))))));
                }
                else
                {
                    throw new Exception("Operation not offered: " + action);
                }
            }
            return new XElement(Sp + (action + "Response"), new XElement(Sp + (action + "Result"), result));
        }

        static XElement Head(XElement List)
        {
            return new XElement(Sp + "List", new XAttribute("Title", (string)List.Attribute("Title")), new XAttribute("Description", (string)List.Attribute("Description") ?? ""),
                new XAttribute("ServerTemplate", (string)List.Attribute("ServerTemplate") ?? "105"), new XAttribute("Hidden", (string)List.Attribute("Hidden") ?? "False"));
        }
    }
}

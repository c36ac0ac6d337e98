// Stand-in for Microsoft.Office.Interop.Outlook: stores, folders and contacts of the XML file named by OUTLOOK_CONTACTS_FILE.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Outlook's OlItemType has more members, such as appointments and tasks. With only these two,
    /// a DefaultItemType attribute naming any other type makes DefaultItemType throw here.
    /// </summary>
    public enum OlItemType { olMailItem = 0, olContactItem = 2 }

    public enum OlGender { olUnspecified = 0, olFemale = 1, olMale = 2 }

    /// <summary>
    /// The file: &lt;Outlook&gt; holding &lt;Store Name EntryID&gt; elements, which hold &lt;Folder Name EntryID
    /// [DefaultItemType]&gt; (default olContactItem; folders nest), which hold &lt;Contact EntryID .../&gt; with
    /// the ContactItem properties as attributes (Gender Female/Male, dates in ISO form).
    /// </summary>
    public class Application
    {
        public const string FileSetting = "OUTLOOK_CONTACTS_FILE";
        private readonly string FileName;
        internal readonly XDocument Doc;

        /// <summary>Fails like a missing Outlook when the setting names no readable file.</summary>
        public Application()
        {
            this.FileName = Environment.GetEnvironmentVariable(FileSetting);
            this.Doc = XDocument.Load(this.FileName);
        }

        /// <summary>
        /// The Type argument is ignored here; Outlook's GetNamespace supports only "MAPI".
        /// </summary>
        public NameSpace GetNamespace(string Type) => new NameSpace(this);

        /// <summary>
        /// Does nothing here, unlike Outlook's Quit, which closes the application.
        /// </summary>
        public void Quit() { }

        internal void Save() => this.Doc.Save(this.FileName);

        internal static string Id(XElement E) => (string)E.Attribute("EntryID") ?? "";
    }

    public class NameSpace
    {
        private readonly Application App;

        internal NameSpace(Application App) { this.App = App; }

        /// <summary>One top folder per store.</summary>
        public Folders Folders => new Folders(this.App, this.App.Doc.Root.Elements("Store"));

        /// <summary>
        /// All arguments are ignored and no session is opened, unlike Outlook's Logon, which logs
        /// on to a MAPI profile.
        /// </summary>
        public void Logon(object Profile, object Password, object ShowDialog, object NewSession) { }

        public void Logoff() { }

        /// <summary>The contact with that EntryID in the store with that StoreID, or null.</summary>
        public object GetItemFromID(string EntryIDItem, object EntryIDStore)
        {
            XElement c = this.App.Doc.Root.Elements("Store").Where(s => Application.Id(s) == (string)EntryIDStore)
                .Descendants("Contact").FirstOrDefault(e => Application.Id(e) == EntryIDItem);
            return c == null ? null : new ContactItem(this.App, c);
        }
    }

    public class Folders
    {
        private readonly Application App;
        private readonly XElement[] List;

        internal Folders(Application App, System.Collections.Generic.IEnumerable<XElement> List) { this.App = App; this.List = List.ToArray(); }

        public int Count => this.List.Length;

        /// <summary>Index from 1, as in the object model.</summary>
        public MAPIFolder this[int Index] => new MAPIFolder(this.App, this.List[Index - 1]);
    }

    public class MAPIFolder
    {
        private readonly Application App;
        private readonly XElement E;

        internal MAPIFolder(Application App, XElement E) { this.App = App; this.E = E; }

        public string Name => (string)this.E.Attribute("Name") ?? "";
        public string EntryID => Application.Id(this.E);
        public string StoreID => Application.Id(this.E.AncestorsAndSelf("Store").First());
        public Folders Folders => new Folders(this.App, this.E.Elements("Folder"));
        public Items Items => new Items(this.App, this.E.Elements("Contact").ToArray());

        public OlItemType DefaultItemType => this.E.Name == "Store" ? OlItemType.olMailItem
            : (OlItemType)Enum.Parse(typeof(OlItemType), (string)this.E.Attribute("DefaultItemType") ?? "olContactItem");
    }

    public class Items
    {
        private readonly Application App;
        private readonly XElement[] List;
        private int Next;

        internal Items(Application App, XElement[] List) { this.App = App; this.List = List; }

        public int Count => this.List.Length;

        public object GetFirst()
        {
            this.Next = 0;
            return GetNext();
        }

        /// <summary>null after the last item.</summary>
        public object GetNext() => this.Next < this.List.Length ? new ContactItem(this.App, this.List[this.Next++]) : null;
    }

    public class ContactItem
    {
        private readonly Application App;
        private readonly XElement E;

        internal ContactItem(Application App, XElement E) { this.App = App; this.E = E; }

        private string Get(string Name) => (string)this.E.Attribute(Name);

        /// <summary>null when the attribute is missing.</summary>
        private DateTime? GetDate(string Name) => Get(Name) == null ? (DateTime?)null : DateTime.Parse(Get(Name), CultureInfo.InvariantCulture);

        /// <summary>Outlook's value for "no date".</summary>
        private static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        public string EntryID => Application.Id(this.E);
        public string Email1Address => Get("Email1Address");
        public string Email1DisplayName => Get("Email1DisplayName");
        public string Title => Get("Title");
        public string FirstName => Get("FirstName");
        public string MiddleName => Get("MiddleName");
        public string LastName => Get("LastName");
        public string NickName => Get("NickName");
        public string Suffix => Get("Suffix");
        public string CompanyName => Get("CompanyName");
        public OlGender Gender => Enum.TryParse("ol" + Get("Gender"), true, out OlGender g) ? g : OlGender.olUnspecified;
        public string HomeAddressCountry => Get("HomeAddressCountry");
        public string HomeAddressState => Get("HomeAddressState");
        public string HomeAddressPostalCode => Get("HomeAddressPostalCode");
        public string HomeAddressCity => Get("HomeAddressCity");
        public string HomeAddressStreet => Get("HomeAddressStreet");
        public string HomeTelephoneNumber => Get("HomeTelephoneNumber");
        public string HomeFaxNumber => Get("HomeFaxNumber");
        public string MobileTelephoneNumber => Get("MobileTelephoneNumber");
        public string PersonalHomePage => Get("PersonalHomePage");
        public string JobTitle => Get("JobTitle");
        public string Department => Get("Department");
        public string OfficeLocation => Get("OfficeLocation");
        public string BusinessAddressCountry => Get("BusinessAddressCountry");
        public string BusinessAddressState => Get("BusinessAddressState");
        public string BusinessAddressPostalCode => Get("BusinessAddressPostalCode");
        public string BusinessAddressCity => Get("BusinessAddressCity");
        public string BusinessAddressStreet => Get("BusinessAddressStreet");
        public string BusinessTelephoneNumber => Get("BusinessTelephoneNumber");
        public string BusinessFaxNumber => Get("BusinessFaxNumber");
        public string PagerNumber => Get("PagerNumber");
        public string BusinessHomePage => Get("BusinessHomePage");
        public DateTime Birthday => GetDate("Birthday") ?? NoDate;
        public DateTime Anniversary => GetDate("Anniversary") ?? NoDate;
        public string User1 => Get("User1");
        public string User2 => Get("User2");
        public string User3 => Get("User3");
        public string User4 => Get("User4");
        public string Categories => Get("Categories");
        /// <summary>Throws when the file gives none, as a property Outlook cannot read.</summary>
        public DateTime CreationTime => GetDate("CreationTime").Value;
        public DateTime LastModificationTime => GetDate("LastModificationTime").Value;

        /// <summary>Removes the contact from the file.</summary>
        public void Delete()
        {
            // Removes the element outright and rewrites the whole file at once, whereas Outlook's
            // Delete moves the item to the Deleted Items folder.
            this.E.Remove();
            this.App.Save();
        }
    }
}

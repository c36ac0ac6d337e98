/*
 * Tests reading and deleting contacts of Windows Contacts folders and of Outlook folders, through
 * the reader, clsProject and the Outlook folder dialog. Windows contacts are written as .contact
 * XML by WriteContact and Labelled. The Outlook tests instead write an XML file in the stub's
 * format and point the OUTLOOK_CONTACTS_FILE environment variable at it, restoring the old value
 * in finally. Dispose deletes Dir recursively and there is no constructor to create it, so every
 * test must create the folder: the Windows tests through WriteContact, the Outlook ones with
 * Directory.CreateDirectory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VALSANO.UniversalDB;
using Xunit;

namespace FuzzyDupes.Tests
{
    // Windows Contacts: a folder tree of *.contact XML files, written here in the schema Contact.cs reads.
    public class ContactsTests : IDisposable
    {
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "FuzzyDupesContacts" + Guid.NewGuid().ToString("N"));

        public void Dispose() { Directory.Delete(this.Dir, true); }

        /// <summary>
        /// Writes one contact with a new ContactID GUID, a fixed creation date, and a name built
        /// from Given and Family. More is inserted as raw XML after the name collection, which is
        /// how callers add gender, notes, addresses and the like. An empty Folder writes into Dir
        /// itself. The file is named "Given Family.contact", so two contacts with the same name in
        /// one folder overwrite each other.
        /// </summary>
        private string WriteContact(string Folder, string Given, string Family, string More = "")
        {
            string folder = Path.Combine(this.Dir, Folder);
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, Given + " " + Family + ".contact");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<c:contact c:Version=\"1\" xmlns:c=\"http://schemas.microsoft.com/Contact\">"
                + "<c:CreationDate>2009-03-01T10:00:00Z</c:CreationDate><c:ContactIDCollection><c:ContactID c:ElementID=\"1\"><c:Value>" + Guid.NewGuid()
                + "</c:Value></c:ContactID></c:ContactIDCollection><c:NameCollection><c:Name><c:FormattedName>" + Given + " " + Family + "</c:FormattedName><c:GivenName>"
                + Given + "</c:GivenName><c:FamilyName>" + Family + "</c:FamilyName></c:Name></c:NameCollection>" + More + "</c:contact>");
            return file;
        }

        /// <summary>
        /// Wraps Content in a c:Element that has one c:Label per label. For example,
        /// Labelled("PhoneNumber", "&lt;c:Number&gt;0221 2&lt;/c:Number&gt;", "Fax", "Business")
        /// gives a number labelled Fax and Business, which the reader is expected to put into
        /// BusinessFaxNumber.
        /// </summary>
        private static string Labelled(string Element, string Content, params string[] Labels)
        {
            return "<c:" + Element + ">" + Content + "<c:LabelCollection>" + string.Concat(Labels.Select(l => "<c:Label>" + l + "</c:Label>"))
                + "</c:LabelCollection></c:" + Element + ">";
        }

        [Fact]
        public void TheReaderMapsEachFileToARowUpToTheLimit()
        {
            // Gives Anna two e-mail addresses, of which only the second is labelled Preferred, and
            // that second one is expected as Email. The phone labels select business voice,
            // business fax and cellular. No number is labelled for home, so HomeTelephoneNumber is
            // expected to stay DBNull.
            string anna = WriteContact("", "Anna", "Schmidt", "<c:Gender>Female</c:Gender><c:Notes>VIP</c:Notes><c:EmailAddressCollection>"
                + "<c:EmailAddress><c:Type>SMTP</c:Type><c:Address>anna@privat.example</c:Address></c:EmailAddress>"
                + Labelled("EmailAddress", "<c:Type>SMTP</c:Type><c:Address>anna@firma.example</c:Address>", "Preferred") + "</c:EmailAddressCollection>"
                + "<c:PhoneNumberCollection>" + Labelled("PhoneNumber", "<c:Number>0221 1</c:Number>", "Voice", "Business")
                + Labelled("PhoneNumber", "<c:Number>0221 2</c:Number>", "Fax", "Business") + Labelled("PhoneNumber", "<c:Number>0170 3</c:Number>", "Cellular")
                + "</c:PhoneNumberCollection><c:PhysicalAddressCollection>" + Labelled("PhysicalAddress", "<c:Street>Hauptstr. 1</c:Street><c:Locality>Köln</c:Locality>"
                + "<c:PostalCode>50667</c:PostalCode>", "Business") + "</c:PhysicalAddressCollection><c:PositionCollection>"
                + Labelled("Position", "<c:Company>ACME GmbH</c:Company><c:JobTitle>Einkauf</c:JobTitle>", "Business") + "</c:PositionCollection>"
                + "<c:DateCollection>" + Labelled("Date", "<c:Value>1980-05-17T00:00:00Z</c:Value>", "wab:Birthday") + "</c:DateCollection>"
                + "<c:UrlCollection>" + Labelled("Url", "<c:Value>http://anna.example</c:Value>", "Personal") + "</c:UrlCollection>");
            WriteContact("Work", "Bernd", "Meier");
            WriteContact("Work", "Carla", "Huber");
            var reader = new clsWindowsContactsReader();

            // Requires the limit of 2 to stop the read after two of the three files.
            Assert.Equal(2, reader.GetDataset(this.Dir, 2).Tables[0].Rows.Count);
            // Writes a file cut off inside NameCollection, which is not well-formed XML. The next
            // read must skip it, count it in ErrorCount and still return the other three.
            File.WriteAllText(Path.Combine(this.Dir, "broken.contact"), "<c:contact xmlns:c=\"http://schemas.microsoft.com/Contact\"><c:NameCollection>");
            ((ICancelable)reader).Cancel(); // the cancel of an earlier load stops no later one
            // A limit of 0 reads every file.
            DataTable t = reader.GetDataset(this.Dir, 0).Tables[0];

            Assert.Equal(3, t.Rows.Count);
            Assert.Equal(1, reader.ErrorCount);
            DataRow a = t.Select("LastName = 'Schmidt'").Single();
            // Checks FilePath, the full path of the source file, which the next test uses as the
            // project's record ID.
            Assert.Equal(anna, a["FilePath"]);
            // Expects Gender Female as the German "Frau" and Notes as Comment.
            Assert.Equal(new object[] { "Anna Schmidt", "Anna", "anna@firma.example", "Frau", "VIP" },
                new[] { a["DisplayName"], a["FirstName"], a["Email"], a["Gender"], a["Comment"] });
            Assert.Equal(new object[] { "0221 1", "0221 2", "0170 3", DBNull.Value, "Hauptstr. 1", "Köln", "50667", "ACME GmbH", "Einkauf", "http://anna.example" },
                new[] { a["BusinessTelephoneNumber"], a["BusinessFaxNumber"], a["MobileTelephoneNumber"], a["HomeTelephoneNumber"], a["BusinessAddressStreet"],
                    a["BusinessAddressCity"], a["BusinessAddressPostalCode"], a["CompanyName"], a["JobTitle"], a["PersonalHomePage"] });
            // Expects 1980-05-17T00:00:00Z from the Date labelled wab:Birthday to compare equal to
            // 17 May 1980 at midnight. No date carries an anniversary label, so Anniversary is
            // DBNull.
            Assert.Equal(new DateTime(1980, 5, 17), a["Birthday"]);
            Assert.Equal(DBNull.Value, a["Anniversary"]);
            // Folder is the subfolder name under Dir and empty for files in Dir itself, so only
            // Bernd and Carla have one.
            Assert.Equal(new[] { "Work", "Work" }, t.Select("Folder <> ''").Select(r => (string)r["Folder"]));

            // The wizard presets this source's standard fields: each is a column the reader fills.
            using (var wizard = new frmProjectWizard())
            {
                var project = new clsProject();
                const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
                // Sets the wizard's private project field and invokes its private preset method by
                // reflection, so the presets land in this project's CollFields.
                typeof(frmProjectWizard).GetField("pProject", Private).SetValue(wizard, project);
                typeof(frmProjectWizard).GetMethod("SetWindowsContactStandardFields", Private).Invoke(wizard, null);
                // Requires each preset field name to be a column of the table read above; the
                // field name doubles as the failure message.
                Assert.All(Enumerable.Range(0, project.CollFields.Count), i => Assert.True(t.Columns.Contains(project.CollFields[i].Fieldname), project.CollFields[i].Fieldname));
            }
        }

        [Fact]
        public void DeleteRecordsDeletesTheContactFilesOfTheRows()
        {
            string anna = WriteContact("", "Anna", "Schmidt"), bernd = WriteContact("Work", "Bernd", "Meier"), carla = WriteContact("Work", "Carla", "Huber");
            string fdp = Path.Combine(this.Dir, "Kontakte.fdp");
            // Writes a minimal project file in INI form: the WindowsContacts source, FilePath as
            // the record ID, Dir as the path to read, and the single field LastName.
            File.WriteAllText(fdp, "[Version]\r\nMajor=5\r\n[Database]\r\nDBMS=WindowsContacts\r\nID=FilePath\r\n[Connection]\r\nPath=" + this.Dir
                + "\r\n[Field_001]\r\nFieldname=LastName\r\nCluster=1\r\nDSearch=1\r\n");
            var project = new clsProject { ProjPath = fdp };
            // OpenProject reads the project file, and ReopenProject(0) then loads all records into
            // UDB.DS.
            Assert.True(project.OpenProject());
            Assert.True(project.ReopenProject(0));
            Assert.True(project.CanDelete);
            // Clone copies only the schema, and the rows of Bernd and Carla are then imported as
            // the duplicates to delete.
            DataTable dupes = project.UDB.DS.Tables[0].Clone();
            foreach (DataRow r in project.UDB.DS.Tables[0].Select("LastName <> 'Schmidt'"))
                dupes.ImportRow(r);
            // Removes Carla's file first, so only Bernd's deletion can succeed and DeleteRecords
            // has to report 1 rather than fail on the missing file.
            File.Delete(carla);

            Assert.Equal(1, project.DeleteRecords(dupes));
            Assert.False(File.Exists(bernd));
            // Reads again; only Anna's contact is left in Dir.
            Assert.True(project.ReopenProject(0));
            Assert.Equal(anna, project.UDB.DS.Tables[0].Rows.Cast<DataRow>().Single()["FilePath"]);
        }

        // Outlook: the stand-in reads the file OUTLOOK_CONTACTS_FILE names; a project reopens the contact folders it saved.
        [Fact]
        public void AnOutlookProjectReadsItsSavedFoldersUpToTheLimitAndDeletesOneContact()
        {
            Directory.CreateDirectory(this.Dir);
            string xml = Path.Combine(this.Dir, "outlook.xml"), fdp = Path.Combine(this.Dir, "Outlook.fdp");
            string Contact(string id, string first, string last) => "<Contact EntryID=\"" + id + "\" FirstName=\"" + first + "\" LastName=\"" + last + "\"/>";
            // Builds two stores. Personal holds a mail Inbox, Contacts with C1 and C2, and
            // Customers with C3 and C4; Archive holds Old contacts with C5 and C6. Anna's
            // Anniversary is 4501-01-01, the stub's value for "no date".
            File.WriteAllText(xml, "<Outlook><Store Name=\"Personal\" EntryID=\"S1\"><Folder Name=\"Inbox\" EntryID=\"F0\" DefaultItemType=\"olMailItem\"/>"
                + "<Folder Name=\"Contacts\" EntryID=\"F1\"><Contact EntryID=\"C1\" FirstName=\"Anna\" LastName=\"Schmidt\" Gender=\"Female\" "
                + "Email1Address=\"anna@example.org\" Email1DisplayName=\"Anna Schmidt (E-Mail)\" Birthday=\"1980-05-17\" Anniversary=\"4501-01-01\"/>"
                + Contact("C2", "Bernd", "Meier") + "</Folder><Folder Name=\"Customers\" EntryID=\"F2\">" + Contact("C3", "Carla", "Huber") + Contact("C4", "Dora", "Lang")
                + "</Folder></Store><Store Name=\"Archive\" EntryID=\"S2\"><Folder Name=\"Old contacts\" EntryID=\"F3\">" + Contact("C5", "Emil", "Schmitt")
                + Contact("C6", "Frida", "Kurz") + "</Folder></Store></Outlook>");
            // Names the folders F1 and F3 by EntryID, so Customers (F2) and the Inbox are never
            // read.
            File.WriteAllText(fdp, "[Version]\r\nMajor=5\r\n[Database]\r\nDBMS=Outlook\r\nID=EntryID\r\n[Connection]\r\nFolder001=F1\r\nFolder002=F3\r\n"
                + "[Field_001]\r\nFieldname=LastName\r\nCluster=1\r\nDSearch=1\r\n");
            const string Setting = Microsoft.Office.Interop.Outlook.Application.FileSetting;
            string saved = Environment.GetEnvironmentVariable(Setting);
            // Sets the variable before the project is opened, because the stub's Application
            // constructor reads the file from it.
            Environment.SetEnvironmentVariable(Setting, xml);
            try
            {
                var project = new clsProject { ProjPath = fdp };
                Assert.True(project.OpenProject());
                Assert.True(project.ReopenProject(0));
                DataTable t = project.UDB.DS.Tables[0];
                // Each row's EntryID joins the contact's and the store's EntryID with a semicolon,
                // so C1 in S1 gives "C1;S1", and Folder holds the folder name. The rows come
                // folder by folder, in the order the project file names the folders.
                Assert.Equal("C1;S1 Contacts,C2;S1 Contacts,C5;S2 Old contacts,C6;S2 Old contacts",
                    string.Join(",", t.Rows.Cast<DataRow>().Select(r => r["EntryID"] + " " + r["Folder"])));
                DataRow a = t.Rows[0];
                // Expects DisplayName without the " (E-Mail)" suffix of Email1DisplayName, and the
                // 4501-01-01 anniversary as DBNull.
                Assert.Equal(new object[] { "Anna", "Schmidt", "Frau", "anna@example.org", "Anna Schmidt", new DateTime(1980, 5, 17), DBNull.Value },
                    new[] { a["FirstName"], a["LastName"], a["Gender"], a["Email"], a["DisplayName"], a["Birthday"], a["Anniversary"] });

                Assert.True(project.CanDelete);
                DataTable dupes = t.Clone();
                // Row 2 is Emil, "C5;S2". Deleting him removes C5 from the XML file, while C3 and
                // C4 of the unread Customers folder stay.
                dupes.ImportRow(t.Rows[2]);
                Assert.Equal(1, project.DeleteRecords(dupes));
                Assert.Equal(new[] { "C1", "C2", "C3", "C4", "C6" }, System.Xml.Linq.XDocument.Load(xml).Descendants("Contact").Select(c => (string)c.Attribute("EntryID")));

                // A limit reached in the first folder reads nothing of the next.
                Assert.True(project.ReopenProject(1));
                // With a limit of 1, only C1 is read and neither C2 nor anything of Old contacts.
                Assert.Equal(new object[] { "C1;S1" }, project.UDB.DS.Tables[0].Rows.Cast<DataRow>().Select(r => r["EntryID"]));
            }
            finally { Environment.SetEnvironmentVariable(Setting, saved); }
        }

        // Without contact folders the dialog says so, and its one button closes it.
        [Fact]
        public void TheOutlookDialogWithoutContactFoldersClosesWithItsButton()
        {
            Directory.CreateDirectory(this.Dir);
            string xml = Path.Combine(this.Dir, "outlook.xml");
            // Writes a store whose only folder holds mail, so there is no contact folder to offer.
            File.WriteAllText(xml, "<Outlook><Store Name=\"Personal\" EntryID=\"S1\"><Folder Name=\"Inbox\" EntryID=\"F0\" DefaultItemType=\"olMailItem\"/></Store></Outlook>");
            const string Setting = Microsoft.Office.Interop.Outlook.Application.FileSetting;
            string saved = Environment.GetEnvironmentVariable(Setting);
            Environment.SetEnvironmentVariable(Setting, xml);
            // Records each message box once, so a box still open on the next tick is not clicked a
            // second time.
            var boxes = new HashSet<Form>();
            bool pressed = false;
            int ticks = 0;
            try
            {
                using (var frm = new frmSelectOutlookContactFolder())
                using (var timer = new Timer { Interval = 50 })
                {
                    // Each message box is confirmed; after the first, OK is pressed once; a dialog still open a second later is closed.
                    timer.Tick += (s, e) =>
                    {
                        // ShowDialog blocks this thread in a modal loop, so this timer is what
                        // sees the message box; the box is found by its type name.
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                        if (box != null && boxes.Add(box))
                            box.AcceptButton.PerformClick();
                        else if (box == null && boxes.Count == 1 && !pressed)
                        {
                            pressed = true;
                            // BeginInvoke posts the click to the dialog's queue, so the OK handler
                            // runs after this tick has returned and not inside it.
                            frm.BeginInvoke((Action)frm.cmdOK.PerformClick);
                        }
                        else if (box == null && pressed && ++ticks > 20)
                            frm.Close();
                    };
                    timer.Start();
                    frm.ShowDialog();
                    // Requires bOK to stay false, since no folder could be chosen.
                    Assert.False(frm.bOK);
                }
                Assert.True(pressed);
                // Exactly one message box must have appeared, the one saying that there are no
                // contact folders.
                Assert.Single(boxes);
            }
            finally { Environment.SetEnvironmentVariable(Setting, saved); }
        }
    }
}

using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace FuzzyDupes.Tests
{
    // The delete path of a Windows Contacts project: clsProject.DeleteRecords through EditWindowsContacts.
    public partial class ContactsTests
    {
        [Fact]
        public void DeleteRecordsDeletesTheContactFilesOfTheRows()
        {
            string anna = WriteContact("", "Anna", "Schmidt"), bernd = WriteContact("Work", "Bernd", "Meier"), carla = WriteContact("Work", "Carla", "Huber");
            string fdp = Path.Combine(this.Dir, "Kontakte.fdp");
            File.WriteAllText(fdp, "[Version]\r\nMajor=5\r\n[Database]\r\nDBMS=WindowsContacts\r\nID=FilePath\r\n[Connection]\r\nPath=" + this.Dir
                + "\r\n[Field_001]\r\nFieldname=LastName\r\nCluster=1\r\nDSearch=1\r\n");
            var project = new clsProject { ProjPath = fdp };
            Assert.True(project.OpenProject());
            Assert.True(project.ReopenProject(0));
            Assert.True(project.CanDelete);
            DataTable dupes = project.UDB.DS.Tables[0].Clone();
            foreach (DataRow r in project.UDB.DS.Tables[0].Select("LastName <> 'Schmidt'"))
                dupes.ImportRow(r);
            File.Delete(carla);

            Assert.Equal(1, project.DeleteRecords(dupes));
            Assert.False(File.Exists(bernd));
            Assert.True(project.ReopenProject(0));
            Assert.Equal(anna, project.UDB.DS.Tables[0].Rows.Cast<DataRow>().Single()["FilePath"]);
        }
    }
}

/*
 * Serves list XML from a temporary file over a local HTTP listener and drives clsSharePoint
 * against it. The test filters lists by template, initialises the dataset, then loads one list
 * twice with different limits. The finally block closes the listener and deletes the file whatever
 * the outcome.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using VALSANO.UniversalDB;
using Xunit;

namespace FuzzyDupes.Tests
{
    // clsSharePoint reads contact lists through the Lists SOAP proxy from the stand-in server on a free loopback port;
    // a load without a limit reads past the default view's row limit.
    public class SharePointTests
    {
        [Fact]
        public void ReadsContactListsThroughTheListsService()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Lists><List Title='Kontakte' RowLimit='1'><Row ID='7' Title='Meier' FirstName='Anna' Email='a@m.de'/>"
                + "<Row ID='9' Title='Roth' WebPage='http://roth.de, Roth'/></List><List Title='Docs' ServerTemplate='101'/></Lists>");
            // Binding to port 0 makes the OS choose a free loopback port. Stopping the probe
            // releases that port so the HTTP listener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener server = SharePointLists.Program.Start(file, port);
            try
            {
                var sp = new clsSharePoint { SPServer = "127.0.0.1:" + port };
                // Only one title comes back; the Docs entry with ServerTemplate 101 is left out.
                Assert.Equal(new[] { "Kontakte" }, sp.CreateListNodes("105").Cast<object>().Select(l => l.ToString()));
                sp.InitDataset();
                Assert.True(sp.FillDataSet("Kontakte", 0));
                // Both loads add to the same table. With limit 0, both rows are read despite
                // RowLimit='1'; with limit 1, one row is read. That gives 2 + 1 = 3.
                Assert.True(sp.FillDataSet("Kontakte", 1));
                var rows = sp.DS.Tables[0].Rows;
                Assert.Equal(3, rows.Count);
                // The List column holds the list name, Title is read as LastName, and ID comes
                // back as an int.
                Assert.Equal(new object[] { 7, "Kontakte", "Anna", "Meier", "a@m.de" }, new[] { "ID", "List", "FirstName", "LastName", "Email" }.Select(c => rows[0][c]));
                Assert.Equal(9, rows[1]["ID"]);
                // A WebPage value of the form "url, text" keeps only the part before the comma.
                Assert.Equal("http://roth.de", rows[1]["WebPage"]);
            }
            finally
            {
                server.Close();
                File.Delete(file);
            }
        }
    }
}

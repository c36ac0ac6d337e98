using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Janus.Windows.GridEX;
using VALSANO.GridMain;
using Xunit;

namespace FuzzyDupes.Tests
{
    // KSGridMain as frmMain uses it: a DataSet in, then grouping, the row enumerator, the CSV writer.
    public class GridTests
    {
        private static KSGridMain Grid(DataTable t)
        {
            var ds = new DataSet();
            ds.Tables.Add(t);
            var g = new KSGridMain();
            g.SetDataset(ds);
            return g;
        }

        private static DataTable Table()
        {
            var t = new DataTable("Data");
            t.Columns.Add("Name");
            t.Columns.Add("FuzzyDupesID");
            foreach (var r in new[] { "Meier:B", "Huber:A", "Maier:B", "Hueber:A", "Kunz:C" })
                t.Rows.Add(r.Split(':'));
            return t;
        }

        [Fact]
        public void GroupByColumnPutsRowsOfEqualValueUnderOneHeader()
        {
            var g = Grid(Table());
            g.GroupByColumn(1);
            var groups = new List<string>();
            for (int i = 0; i < g.GRD.RowCount; i++)
            {
                var r = g.GRD.GetRow(i);
                if (r.RowType == RowType.GroupHeader)
                    groups.Add("");
                else
                    groups[groups.Count - 1] += r.DataRow["FuzzyDupesID"] + ":" + r.DataRow["Name"] + " ";
            }
            Assert.Equal(new[] { "A:Huber A:Hueber ", "B:Meier B:Maier ", "C:Kunz " }, groups);
            g.ClearGroups();
            Assert.Equal(5, g.GRD.RowCount);
        }

        [Fact]
        public void EnumeratorReadsTheSelectedDataRows()
        {
            var t = Table();
            var g = Grid(t);
            g.GRD.SelectedItems.Add(1);
            g.GRD.SelectedItems.Add(3);
            var e = new clsGridRowEnumerator();
            e.InitRead(g, clsGridRowEnumerator.GridReaderModes.SelectedRows);
            Assert.Same(t.Rows[1], e.Read());
            Assert.Same(t.Rows[3], e.Read());
            Assert.True(e.EOF);
            e.InitRead(g, clsGridRowEnumerator.GridReaderModes.AllRows);
            Assert.Equal(5, Enumerable.Range(0, 5).Select(_ => e.Read()).Distinct().Count());
        }

        [Fact]
        public void CsvWriterQuotesTextAndDoublesInnerMarkers()
        {
            var t = new DataTable();
            t.Columns.Add("Name");
            t.Columns.Add("Amount", typeof(double));
            t.Rows.Add("Smith; \"Jr\"", 1.5);
            t.Rows.Add("Kunz", null);
            var w = new StringWriter();
            KSGridMain.WriteCSV(w, t.Columns.Cast<DataColumn>().ToList(), t.Rows.Cast<DataRow>(), ";", true, true, CultureInfo.InvariantCulture);
            Assert.Equal("\"Name\";\"Amount\"\n\"Smith; \"\"Jr\"\"\";1.5\n\"Kunz\";\n", w.ToString().Replace("\r\n", "\n"));
            w = new StringWriter();
            KSGridMain.WriteCSV(w, new[] { t.Columns[1] }, t.Rows.Cast<DataRow>(), "|", false, false, new CultureInfo("de-DE"));
            Assert.Equal("1,5\n\n", w.ToString().Replace("\r\n", "\n"));
        }
    }
}

/*
 * Puts a five-row table into a DataSet, hands it to the grid and reads rows back through the row
 * enumerator, in selected-rows mode and in all-rows mode. The grid must have its DataSet before
 * InitRead, because the enumerator reads rows from the grid it is given.
 */
using System.Data;
using System.Linq;
using VALSANO.GridMain;
using Xunit;

namespace FuzzyDupes.Tests
{
    // KSGridMain as frmMain uses it: a DataSet in, then the row enumerator.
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
            // Each string splits into a name and a group ID, such as Meier in group B.
            foreach (var r in new[] { "Meier:B", "Huber:A", "Maier:B", "Hueber:A", "Kunz:C" })
                t.Rows.Add(r.Split(':'));
            return t;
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
            // Same checks object identity: the enumerator hands back the table's own DataRow, not
            // a copy, in selection order.
            Assert.Same(t.Rows[1], e.Read());
            Assert.Same(t.Rows[3], e.Read());
            // EOF becomes true once the last selected row has been read.
            Assert.True(e.EOF);
            e.InitRead(g, clsGridRowEnumerator.GridReaderModes.AllRows);
            // InitRead can be called again to start a new pass. Five reads in all-rows mode give
            // five different rows.
            Assert.Equal(5, Enumerable.Range(0, 5).Select(_ => e.Read()).Distinct().Count());
        }
    }
}

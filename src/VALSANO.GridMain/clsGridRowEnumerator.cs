/*
 * Takes a snapshot of a grid's rows in InitRead and then hands them out one at a time. Callers
 * loop while EOF is false and call Read, which returns the row at Pos and then moves Pos on.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VALSANO.GridMain
{
    /// <summary>Reads the DataRows behind a KSGridMain's selected or shown records, in display order.</summary>
    public class clsGridRowEnumerator
    {
        public enum GridReaderModes { SelectedRows, AllRows }

        private List<DataRow> Rows = new List<DataRow>();
        private int Pos;

        public void InitRead(KSGridMain Grid, GridReaderModes Mode)
        {
            // ToList copies the rows into a new list, so the read order stays as it was at
            // InitRead even if the grid changes later. In AllRows mode each row GRD returns gives
            // its DataRow.
            Rows = (Mode == GridReaderModes.SelectedRows ? Grid.SelectedDataRows() : Grid.GRD.GetRows().Select(r => r.DataRow)).ToList();
            Pos = 0;
        }

        public bool EOF => Pos >= Rows.Count;

        /// <summary>
        /// Calling Read once EOF is true throws, because Rows[Pos] is then out of range.
        /// </summary>
        public DataRow Read() => Rows[Pos++];
    }
}

/*
 * A modal dialog, built entirely in code, that lists a database's tables by their shown names and
 * hands back the chosen CTableName. Choose is the only way in. It reports an empty table list with
 * a message instead of opening the dialog. It maps the selected list-box index back to the same
 * position in the list it was given.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VALSANO.UniversalDB.Properties;

namespace VALSANO.UniversalDB
{
    /// <summary>
    /// The table-choice step of the database sources: lists the tables and views of a database
    /// (schema.name) and returns the one chosen.
    /// </summary>
    public class frmSelectTable : VALSANO.VisualStyles.VistaWindow
    {
        private readonly ListBox lstTables = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        /// <summary>
        /// The constructor is private, so only Choose builds the dialog. That keeps an empty Tables
        /// list from reaching the SelectedIndex = 0 below, which would throw on an empty list box.
        /// </summary>
        private frmSelectTable(string Database, List<CTableName> Tables)
        {
            this.Text = Resources.SelectTable1;
            this.ClientSize = new Size(360, 320);
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            var ok = new Button { Text = Resources.Import8, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Resources.Import9, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4, 6, 4, 0) };
            // With right-to-left flow, the first control added sits at the right edge, so Cancel
            // ends up rightmost and OK to its left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            var list = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
            list.Controls.Add(this.lstTables);
            // The Fill panel comes first in the collection, so it is docked last and takes only
            // the space the top label and the bottom buttons leave.
            this.Controls.AddRange(new Control[] { list, buttons, new Label { Text = string.Format(Resources.DBSelS1, Database), Dock = DockStyle.Top, Height = 28, Padding = new Padding(8, 8, 8, 0), AutoEllipsis = true } });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            // Items are added in the same order as Tables, which lets Choose turn the selected
            // index straight back into a table.
            this.lstTables.Items.AddRange(Tables.Select(t => (object)UniversalDB.ShownName(t)).ToArray());
            this.lstTables.SelectedIndex = 0;
            // A double-click on a table acts like pressing OK.
            this.lstTables.DoubleClick += (s, e) => ok.PerformClick();
        }

        /// <summary>The table chosen, or null on Cancel or (after a message) when there is none.</summary>
        public static CTableName Choose(IWin32Window Owner, string Database, List<CTableName> Tables)
        {
            if (Tables.Count == 0)
            {
                modGlobal.ErrMsgBox(string.Format(Resources.DBSelS2, Database));
                return null;
            }
            using (var frm = new frmSelectTable(Database, Tables))
                return frm.ShowDialog(Owner) == DialogResult.OK && frm.lstTables.SelectedIndex >= 0 ? Tables[frm.lstTables.SelectedIndex] : null;
        }
    }
}

// Stand-in for the MSDASC data-link dialog (COM): a plain window that asks for a connection string.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MSDASC
{
    public interface DataLinks
    {
        int hWnd { get; set; }
        object PromptNew();
    }

    public class DataLinksClass : DataLinks
    {
        /// <summary>Owner window of the dialog; 0 for none.</summary>
        public int hWnd { get; set; }

        /// <summary>An ADODB.Connection with the string typed, or null on Cancel.</summary>
        public object PromptNew()
        {
            using (var frm = new Form { Text = "Data Link Properties", FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(480, 110) })
            {
                var txt = new TextBox { Name = "txtConnectionString", Location = new Point(12, 32), Width = 456 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(312, 72) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(393, 72) };
                frm.Controls.AddRange(new Control[] { new Label { Text = "Connection string:", Location = new Point(12, 12), AutoSize = true }, txt, ok, cancel });
                frm.AcceptButton = ok;
                frm.CancelButton = cancel;
                Control owner = Control.FromHandle(new IntPtr(this.hWnd));
                if (frm.ShowDialog(owner) != DialogResult.OK || txt.Text.Trim() == "")
                    return null;
                return new ADODB.Connection { ConnectionString = txt.Text.Trim() };
            }
        }
    }
}

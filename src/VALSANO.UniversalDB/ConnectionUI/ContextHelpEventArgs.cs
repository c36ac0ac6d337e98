/*
 * Extends the WinForms help event data with a DataConnectionDialogContext captured at construction
 * and exposed read-only through Context.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace VALSANO.UniversalDB.ConnectionUI
{
    public class ContextHelpEventArgs : HelpEventArgs
    {
        private DataConnectionDialogContext _context;

        public ContextHelpEventArgs(DataConnectionDialogContext context, System.Drawing.Point mousePos) : base(mousePos)
        {
            _context = context;
        }

        public DataConnectionDialogContext Context
        {
            get { return _context; }
        }
    }
}

/*
 * Shows an error text in a modal box with one OK button and the error icon. The assembly also
 * opens its internals to a test assembly.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("FuzzyDupes.Tests")]

namespace VALSANO.GridMain
{
    internal sealed class modGlobal
    {
        internal static void ErrMsgBox(string Msg, string Title)
        {
            MessageBox.Show(Msg, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

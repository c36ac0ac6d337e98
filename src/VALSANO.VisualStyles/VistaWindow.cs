using System.Windows.Forms;

namespace VALSANO.VisualStyles
{
    /// <summary>
    /// Base form of the program's windows. Its VisualStyleManager1 gives dialogs the window's GUI style.
    /// </summary>
    public class VistaWindow : Form
    {
        protected internal VisualStyleManager VisualStyleManager1 = new VisualStyleManager();
    }
}

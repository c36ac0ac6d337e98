using System;
using Janus.Windows.UI.CommandBars;

namespace VALSANO.VisualStyles
{
    /// <summary>
    /// Callbacks of the window whose GUI-style menu VisualStyleMenuHandler fills.
    /// </summary>
    public interface IVisualStyleMenuHandler
    {
        object GetRegValue(string regkey, object defaultValue);
        void SaveRegValue(string regkey, object value);
        string GetCurrentGUIStyle();
        void SetCurrentGUIStyle(string style);
    }

    /// <summary>
    /// Fills a menu with one entry per visual style, applies the chosen one to the window and its
    /// command bars (and, through the window's VisualStyleManager1, to later dialogs) and stores it.
    /// </summary>
    public class VisualStyleMenuHandler
    {
        private VistaWindow m_Window;
        private IVisualStyleMenuHandler m_Host;
        private UICommandManager m_Manager;
        private UICommand m_StyleMenu;

        public void Initialize(VistaWindow host, UICommandManager manager, UICommandBar mainMenu, UICommand styleMenu)
        {
            m_Window = host;
            m_Host = (IVisualStyleMenuHandler)host;
            m_Manager = manager;
            m_StyleMenu = styleMenu;
            foreach (string name in Enum.GetNames(typeof(Janus.Windows.UI.VisualStyle)))
            {
                var command = new UICommand(name, name);
                command.Click += (sender, e) => SetStyle(((UICommand)sender).Key);
                styleMenu.Commands.Add(command);
            }
            ApplyStyle(m_Host.GetCurrentGUIStyle());
        }

        private void SetStyle(string name)
        {
            m_Host.SetCurrentGUIStyle(name);
            ApplyStyle(name);
        }

        private void ApplyStyle(string name)
        {
            foreach (UICommand command in m_StyleMenu.Commands)
                command.Checked = command.Key == name ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            if (!Enum.IsDefined(typeof(Janus.Windows.UI.VisualStyle), name))
                return;
            m_Window.VisualStyleManager1.VisualStyle = name;
            m_Window.VisualStyleManager1.AddControl(m_Window, true);
            foreach (UICommandBar bar in m_Manager.CommandBars)
                m_Window.VisualStyleManager1.AddControl(bar, false);
        }
    }
}

using System;
using System.Windows.Forms;

namespace VALSANO.VisualStyles
{
    /// <summary>
    /// Applies a visual style, by name, to every control that has a VisualStyle property whose enum knows that name.
    /// </summary>
    public class VisualStyleManager
    {
        public string VisualStyle = "";

        public void AddControl(Control control, bool includeChildren)
        {
            if (VisualStyle == "")
                return;
            var property = control.GetType().GetProperty("VisualStyle");
            if (property != null && property.CanWrite && property.PropertyType.IsEnum
                && Array.IndexOf(Enum.GetNames(property.PropertyType), VisualStyle) >= 0)
                property.SetValue(control, Enum.Parse(property.PropertyType, VisualStyle), null);
            if (includeChildren)
                foreach (Control child in control.Controls)
                    AddControl(child, true);
        }
    }
}

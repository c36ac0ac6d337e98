// Stands in for the Janus WinForms suite (shared UI enums and colour schemes), built on System.Windows.Forms.
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI
{
    // The other style enums (TabVisualStyle, PanelVisualStyle, ExplorerBar.VisualStyle) use the same names and values.
    public enum VisualStyle { Standard, Office2003, Office2007, Office2010, VS2005, Windows7 }

    public enum InheritableBoolean { Default, True, False }

    // Colours per style value: [0] face, [1] bar/band, [2] hot/selected, [3] border/frame.
    internal static class StyleColors
    {
        static readonly int[,] table =
        {
            { 0xF0F0F0, 0xE3E3E3, 0xC7DBF7, 0xA0A0A0 },
            { 0xE3EFFF, 0x9EBEF5, 0xFFEEC2, 0x3B619C },
            { 0xDBE7F5, 0xBFDBFF, 0xFFE7A2, 0x6593CF },
            { 0xF0F2F5, 0xDCE2EA, 0xFCE4A0, 0xA7ABB0 },
            { 0xF5F4EF, 0xE5E5D7, 0xC1D2EE, 0x316AC5 },
            { 0xEEF3FA, 0xD9E4F1, 0xCDE6F7, 0x8DA2BE },
        };

        internal static Color[] Of(int style)
        {
            if (style < 0 || style >= table.GetLength(0)) style = 0;
            var c = new Color[4];
            for (int i = 0; i < 4; i++)
                c[i] = Color.FromArgb(255, Color.FromArgb(table[style, i]));
            return c;
        }

        internal static void Apply(ButtonBase b, int style, bool face)
        {
            var s = Of(style);
            b.FlatStyle = style == 0 ? FlatStyle.Standard : FlatStyle.Flat;
            b.FlatAppearance.BorderColor = s[3];
            b.FlatAppearance.MouseOverBackColor = s[2];
            b.FlatAppearance.CheckedBackColor = s[2];
            if (!face)
                return;
            b.BackColor = style == 0 ? SystemColors.Control : s[1];
            b.UseVisualStyleBackColor = style == 0;
        }

        internal class Table : ProfessionalColorTable
        {
            readonly Color[] s;
            public Table(int style) { s = Of(style); UseSystemColors = false; }
            public override Color ToolStripGradientBegin => s[0];
            public override Color ToolStripGradientMiddle => s[1];
            public override Color ToolStripGradientEnd => s[1];
            public override Color MenuStripGradientBegin => s[1];
            public override Color MenuStripGradientEnd => s[0];
            public override Color ToolStripBorder => s[3];
            public override Color MenuItemSelected => s[2];
            public override Color MenuItemBorder => s[3];
            public override Color MenuItemSelectedGradientBegin => s[2];
            public override Color MenuItemSelectedGradientEnd => s[2];
            public override Color MenuItemPressedGradientBegin => s[1];
            public override Color MenuItemPressedGradientEnd => s[1];
            public override Color ButtonSelectedBorder => s[3];
            public override Color ButtonSelectedGradientBegin => s[2];
            public override Color ButtonSelectedGradientMiddle => s[2];
            public override Color ButtonSelectedGradientEnd => s[2];
            public override Color ButtonCheckedGradientBegin => s[2];
            public override Color ButtonCheckedGradientEnd => s[2];
            public override Color ImageMarginGradientBegin => s[0];
            public override Color ImageMarginGradientMiddle => s[0];
            public override Color ImageMarginGradientEnd => s[1];
        }
    }
}

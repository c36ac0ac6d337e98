// Stands in for the Janus WinForms suite (edit controls), built on System.Windows.Forms buttons, combo box and group box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.Dock;

namespace Janus.Windows.EditControls
{
    public enum ComboStyle { Combo, DropDownList }
    public enum FrameStyle { Full, Bottom }

    public class UIButton : Button
    {
        VisualStyle style;
        public VisualStyle VisualStyle { get => style; set { style = value; StyleColors.Apply(this, (int)value, true); } }
    }

    public class UICheckBox : CheckBox
    {
        VisualStyle style;
        public VisualStyle VisualStyle { get => style; set { style = value; StyleColors.Apply(this, (int)value, false); } }
    }

    public class UIRadioButton : RadioButton
    {
        VisualStyle style;
        public VisualStyle VisualStyle { get => style; set { style = value; StyleColors.Apply(this, (int)value, false); } }
    }

    // Items carry a text (shown) and a value (SelectedValue); Add(object) uses the object as both.
    public class UIComboBoxItemCollection
    {
        readonly ComboBox.ObjectCollection items;
        internal UIComboBoxItemCollection(ComboBox.ObjectCollection items) { this.items = items; }

        internal class Item
        {
            internal Item(string text, object value) { Text = text; Value = value; }
            internal readonly string Text;
            internal readonly object Value;
            public override string ToString() => Text;
        }

        public int Count => items.Count;
        public void Add(object value) => Add(value?.ToString() ?? "", value);
        public void Add(string text, object value) => items.Add(new Item(text, value));
        public void Clear() => items.Clear();
        public bool Contains(object value) => IndexOf(value) >= 0;

        internal int IndexOf(object value)
        {
            for (int i = 0; i < items.Count; i++)
                if (Equals(((Item)items[i]).Value, value))
                    return i;
            return -1;
        }
    }

    public class UIComboBox : ComboBox
    {
        VisualStyle style;

        public UIComboBox() { Items = new UIComboBoxItemCollection(base.Items); }

        public new UIComboBoxItemCollection Items { get; }
        public new object SelectedValue { get => (SelectedItem as UIComboBoxItemCollection.Item)?.Value; set => SelectedIndex = Items.IndexOf(value); }
        public event CancelEventHandler DroppingDown;

        public ComboStyle ComboStyle
        {
            get => DropDownStyle == ComboBoxStyle.DropDownList ? ComboStyle.DropDownList : ComboStyle.Combo;
            set => DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        public VisualStyle VisualStyle
        {
            get => style;
            set
            {
                style = value;
                FlatStyle = value == VisualStyle.Standard ? FlatStyle.Standard : FlatStyle.Flat;
                BackColor = value == VisualStyle.Standard ? SystemColors.Window : StyleColors.Of((int)value)[0];
            }
        }

        // The list opens after the handlers ran (they may refill it); a cancelled drop-down is closed again at once.
        protected override void OnDropDown(EventArgs e)
        {
            var c = new CancelEventArgs();
            DroppingDown?.Invoke(this, c);
            if (c.Cancel)
                BeginInvoke((Action)(() => DroppedDown = false));
            base.OnDropDown(e);
        }
    }

    public class UIGroupBox : GroupBox, ISupportInitialize
    {
        PanelVisualStyle style;
        FrameStyle frameStyle;

        public PanelVisualStyle VisualStyle { get => style; set { style = value; Invalidate(); } }
        public FrameStyle FrameStyle { get => frameStyle; set { frameStyle = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            var line = StyleColors.Of((int)style)[3];
            int w = string.IsNullOrEmpty(Text) ? 0 : TextRenderer.MeasureText(Text, Font).Width, top = Font.Height / 2;
            using (var p = new Pen(line))
            {
                e.Graphics.DrawLine(p, 0, Height - 1, Width - 1, Height - 1);
                if (frameStyle == FrameStyle.Full)
                {
                    e.Graphics.DrawLines(p, new[] { new Point(6, top), new Point(0, top), new Point(0, Height - 1) });
                    e.Graphics.DrawLines(p, new[] { new Point(8 + w, top), new Point(Width - 1, top), new Point(Width - 1, Height - 1) });
                }
            }
            if (w > 0)
                TextRenderer.DrawText(e.Graphics, Text, Font, new Point(7, 0), Enabled ? ForeColor : SystemColors.GrayText);
        }

        // Docks its children once it exists, also when they were docked while its layout was suspended.
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

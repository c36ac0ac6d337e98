// Stands in for the Janus GridEX edit controls: EditBox, a text box with an optional ellipsis button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
    /// <summary>
    /// Wraps a docked TextBox in a user control that passes text, alignment, border and edit
    /// settings through to it and raises its own TextChanged. Setting ButtonStyle to Ellipsis adds
    /// a hand-painted button whose click raises ButtonClick, and None disposes it.
    /// </summary>
    public enum EditButtonStyle { None, Ellipsis }

    /// <summary>A text box, with a "..." button beside it when ButtonStyle is Ellipsis.</summary>
    public class EditBox : UserControl
    {
        readonly TextBox box = new TextBox { Dock = DockStyle.Fill };
        Button button;
        EditButtonStyle buttonStyle;

        public EditBox()
        {
            Height = box.PreferredHeight;
            Controls.Add(box);
            box.TextChanged += (s, e) => OnTextChanged(e);
        }

        public event EventHandler ButtonClick;

        public override string Text { get => box.Text; set => box.Text = value; }
        public new bool Focus() => box.Focus();
        public int MaxLength { get => box.MaxLength; set => box.MaxLength = value; }
        public char PasswordChar { get => box.PasswordChar; set => box.PasswordChar = value; }
        public bool ReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }

        public global::Janus.Windows.GridEX.TextAlignment TextAlignment
        {
            get => box.TextAlign == HorizontalAlignment.Right ? global::Janus.Windows.GridEX.TextAlignment.Right
                : box.TextAlign == HorizontalAlignment.Center ? global::Janus.Windows.GridEX.TextAlignment.Center : global::Janus.Windows.GridEX.TextAlignment.Near;
            set => box.TextAlign = value == global::Janus.Windows.GridEX.TextAlignment.Right ? HorizontalAlignment.Right
                : value == global::Janus.Windows.GridEX.TextAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }

        /// <summary>
        /// VisualStyle is only stored in this stub and changes nothing drawn, unlike Janus, where
        /// it sets the control's look.
        /// </summary>
        public global::Janus.Windows.GridEX.VisualStyle VisualStyle { get; set; }

        public new global::Janus.Windows.GridEX.BorderStyle BorderStyle
        {
            get => box.BorderStyle == System.Windows.Forms.BorderStyle.None ? global::Janus.Windows.GridEX.BorderStyle.None : global::Janus.Windows.GridEX.BorderStyle.Flat;
            set => box.BorderStyle = value == global::Janus.Windows.GridEX.BorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public EditButtonStyle ButtonStyle
        {
            get => buttonStyle;
            set
            {
                buttonStyle = value;
                if (value == EditButtonStyle.Ellipsis && button == null)
                {
                    button = new Button { Dock = DockStyle.Right, Width = 24, TabStop = false };
                    // Drawn by hand: a button as low as a text box clips its own caption away.
                    button.Paint += (s, e) =>
                    {
                        using (var f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoClip })
                            e.Graphics.DrawString("...", Font, SystemBrushes.ControlText, button.ClientRectangle, f);
                    };
                    button.Click += (s, e) => ButtonClick?.Invoke(this, EventArgs.Empty);
                    Controls.Add(button);
                    button.SendToBack();
                }
                else if (value == EditButtonStyle.None && button != null)
                {
                    Controls.Remove(button);
                    button.Dispose();
                    button = null;
                }
            }
        }
    }
}

// Stands in for the Janus WinForms suite (status bar), built on System.Windows.Forms StatusStrip.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.StatusBar
{
    public enum StatusBarPanelType { Text, ProgressBar }

    public class UIStatusBar : StatusStrip
    {
        public UIStatusBar() { Panels = new UIStatusBarPanelCollection(this); }
        public UIStatusBarPanelCollection Panels { get; }
        /// <summary>
        /// Stored only, and nothing in this stub reads it, so each panel keeps the sunken border
        /// its label gets; in the Janus status bar this colours the panels' borders.
        /// </summary>
        public Color PanelsBorderColor { get; set; }
    }

    public class UIStatusBarPanelCollection
    {
        readonly List<UIStatusBarPanel> list = new List<UIStatusBarPanel>();
        readonly UIStatusBar bar;
        internal UIStatusBarPanelCollection(UIStatusBar bar) { this.bar = bar; }

        public UIStatusBarPanel this[int index] => list[index];
        public UIStatusBarPanel this[string key] => list.Find(p => p.Key == key);

        public void Add(UIStatusBarPanel panel)
        {
            list.Add(panel);
            panel.Bar = bar;
            bar.Items.Add(panel.Item);
        }

        public void AddRange(UIStatusBarPanel[] panels)
        {
            foreach (var p in panels)
                Add(p);
        }
    }

    // A panel is a label, or a progress bar, created from PanelType when it joins the bar.
    public class UIStatusBarPanel
    {
        ToolStripItem item;
        string text = "";
        bool visible = true;
        int value, imageIndex = -1;
        StatusBarPanelAutoSize autoSize = StatusBarPanelAutoSize.None;
        internal UIStatusBar Bar;

        public string Key { get; set; }
        /// <summary>
        /// Stored only and never applied to the item; in the Janus status bar it sets the border
        /// colour of this one panel.
        /// </summary>
        public Color BorderColor { get; set; }
        public StatusBarPanelType PanelType { get; set; }
        public StatusBarPanelAutoSize AutoSize { get => autoSize; set { autoSize = value; Apply(); } }
        public string Text { get => text; set { text = value; Apply(); } }
        public bool Visible { get => visible; set { visible = value; Apply(); } }
        public int ProgressBarValue { get => value; set { this.value = value; Apply(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; Apply(); } }

        internal ToolStripItem Item
        {
            get
            {
                if (item == null)
                {
                    item = PanelType == StatusBarPanelType.ProgressBar
                        ? new ToolStripProgressBar()
                        : (ToolStripItem)new ToolStripStatusLabel
                        {
                            BorderSides = ToolStripStatusLabelBorderSides.All,
                            BorderStyle = Border3DStyle.SunkenOuter,
                            TextAlign = ContentAlignment.MiddleLeft,
                            ImageAlign = ContentAlignment.MiddleLeft
                        };
                    Apply();
                }
                return item;
            }
        }

        void Apply()
        {
            if (item == null)
                return;
            item.Available = visible;
            if (item is ToolStripControlHost host)
                host.Control.Visible = visible; // Mono leaves a hosted control shown otherwise
            if (item is ToolStripProgressBar pb)
                pb.Value = Math.Max(pb.Minimum, Math.Min(pb.Maximum, value));
            else if (item is ToolStripStatusLabel l)
            {
                l.Text = text;
                l.Spring = autoSize == StatusBarPanelAutoSize.Spring;
                var images = Bar?.ImageList;
                l.Image = images != null && imageIndex >= 0 && imageIndex < images.Images.Count ? images.Images[imageIndex] : null;
            }
        }
    }
}

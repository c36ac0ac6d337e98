// Stands in for the Janus WinForms suite (explorer bar), built on a System.Windows.Forms panel of labels and links.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.UI;

namespace Janus.Windows.ExplorerBar
{
    public enum BorderStyle { None, Flat }
    public enum VisualStyle { Standard, Office2003, Office2007, Office2010, VS2005, Windows7 }

    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(ExplorerBarItem item) { Item = item; }
        public ExplorerBarItem Item { get; }
    }

    public class Watermark
    {
        public ContentAlignment ImageAlign { get; set; }
        public Color WashColor { get; set; }
    }

    public class ExplorerBarItem
    {
        internal readonly LinkLabel Link = new LinkLabel { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
        bool visible = true;

        public ExplorerBarItem() { Link.LinkClicked += (s, e) => (Link.Parent as ExplorerBar)?.OnItemClick(this); }
        public string Key { get; set; }
        public string Text { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool Visible { get => visible; set { visible = value; Link.Parent?.PerformLayout(); } }
    }

    public class ExplorerBarGroup
    {
        internal readonly Label Header = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
        bool visible = true;

        public ExplorerBarGroup() { Header.Font = new Font(Header.Font, FontStyle.Bold); }
        public string Key { get; set; }
        public string Text { get; set; }
        public ExplorerBarItemCollection Items { get; } = new ExplorerBarItemCollection();
        public bool Visible { get => visible; set { visible = value; Header.Parent?.PerformLayout(); } }
    }

    public class ExplorerBarItemCollection : List<ExplorerBarItem>
    {
        public ExplorerBarItem this[string key] => Find(i => i.Key == key);
    }

    public class ExplorerBarGroupCollection : List<ExplorerBarGroup>
    {
        readonly ExplorerBar bar;
        internal ExplorerBarGroupCollection(ExplorerBar bar) { this.bar = bar; }

        public ExplorerBarGroup this[string key] => Find(g => g.Key == key);

        public new void AddRange(IEnumerable<ExplorerBarGroup> groups)
        {
            base.AddRange(groups);
            bar.Attach();
        }
    }

    // Groups are stacked top to bottom: a caption, then the group's visible items as links.
    public class ExplorerBar : Panel, ISupportInitialize
    {
        VisualStyle style;
        BorderStyle border = BorderStyle.Flat;
        bool layingOut;

        public ExplorerBar()
        {
            Groups = new ExplorerBarGroupCollection(this);
            AutoScroll = true;
            VisualStyle = VisualStyle.Standard;
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public ExplorerBarGroupCollection Groups { get; }
        /// <summary>
        /// ImageList and ImageIndex are only stored here; this stub draws no item images, unlike
        /// Janus ExplorerBar, which shows them next to the items.
        /// </summary>
        public ImageList ImageList { get; set; }
        public Watermark WatermarkImage { get; } = new Watermark();
        public event ItemEventHandler ItemClick;

        public new BorderStyle BorderStyle
        {
            get => border;
            set
            {
                border = value;
                base.BorderStyle = value == BorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public VisualStyle VisualStyle
        {
            get => style;
            set
            {
                style = value;
                BackColor = StyleColors.Of((int)value)[0];
                Invalidate(true);
                PerformLayout();
            }
        }

        internal void OnItemClick(ExplorerBarItem item) => ItemClick?.Invoke(this, new ItemEventArgs(item));

        internal void Attach()
        {
            foreach (var g in Groups)
            {
                Controls.Add(g.Header);
                foreach (var i in g.Items)
                    Controls.Add(i.Link);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            if (layingOut)
                return;
            layingOut = true;
            var s = StyleColors.Of((int)style);
            int y = 4 + AutoScrollPosition.Y, w = ClientSize.Width - 8;
            foreach (var g in Groups)
            {
                g.Header.BackColor = s[1];
                Place(g.Header, g.Visible, g.Text, g.Key, 4, w, Font.Height + 8, ref y);
                foreach (var i in g.Items)
                {
                    i.Link.LinkColor = s[3];
                    Place(i.Link, g.Visible && i.Visible, i.Text, i.Key, 16, w - 12, Font.Height + 6, ref y);
                }
                if (g.Visible)
                    y += 8;
            }
            layingOut = false;
            base.OnLayout(e);
        }

        static void Place(Control c, bool show, string text, string key, int x, int w, int h, ref int y)
        {
            c.Text = string.IsNullOrEmpty(text) ? key : text;
            c.Visible = show;
            if (!show)
                return;
            c.SetBounds(x, y, Math.Max(0, w), h);
            y += h;
        }

        public void BeginInit() { }
        public void EndInit() => PerformLayout();
    }
}

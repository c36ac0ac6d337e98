// Stands in for the Janus WinForms suite (tab control), built on a System.Windows.Forms owner-drawn control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    public enum TabVisualStyle { Standard, Office2003, Office2007, Office2010, VS2005, Windows7 }
    public enum PageBorder { Full, None }

    public delegate void TabCancelEventHandler(object sender, TabCancelEventArgs e);
    public delegate void TabEventHandler(object sender, TabEventArgs e);
    public class TabCancelEventArgs : CancelEventArgs { }
    public class TabEventArgs : EventArgs { }

    public class UITabPageCollection : List<UITabPage>
    {
        readonly UITab tab;
        internal UITabPageCollection(UITab tab) { this.tab = tab; }

        public UITabPage this[string key] => Find(p => p.Key == key);

        public void AddRange(UITabPage[] pages)
        {
            base.AddRange(pages);
            foreach (var p in pages)
                tab.Controls.Add(p);
            tab.ShowPages();
        }
    }

    public class UITabPage : Panel
    {
        bool tabVisible = true;

        public string Key { get; set; } = "";
        public bool TabVisible { get => tabVisible; set { tabVisible = value; (Parent as UITab)?.PageVisibilityChanged(this); } }
        public bool Selected
        {
            get => (Parent as UITab)?.SelectedTab == this;
            set { if (value) (Parent as UITab)?.Select(this); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Parent?.Invalidate();
        }
    }

    // SelectedIndex counts every page, hidden ones (TabVisible = false) included.
    public class UITab : Control, ISupportInitialize
    {
        UITabPage selected;
        TabVisualStyle style;
        PageBorder pageBorder;

        public UITab()
        {
            TabPages = new UITabPageCollection(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public UITabPageCollection TabPages { get; }
        public TabVisualStyle VisualStyle { get => style; set { style = value; Invalidate(); } }
        public PageBorder PageBorder { get => pageBorder; set { pageBorder = value; PerformLayout(); Invalidate(); } }
        public UITabPage SelectedTab { get => selected; set => Select(value); }
        public event TabCancelEventHandler ChangingSelectedTab;
        public event TabEventHandler SelectedTabChanged;

        public int SelectedIndex
        {
            get => TabPages.IndexOf(selected);
            set => Select(value >= 0 && value < TabPages.Count ? TabPages[value] : null);
        }

        // Every change, by user or code, can be vetoed first; SelectedTab is still the old page then.
        internal void Select(UITabPage page)
        {
            if (page == selected)
                return;
            var e = new TabCancelEventArgs();
            ChangingSelectedTab?.Invoke(this, e);
            if (e.Cancel)
                return;
            selected = page;
            ShowPages();
            SelectedTabChanged?.Invoke(this, new TabEventArgs());
        }

        internal void ShowPages()
        {
            if (selected == null && TabPages.Count > 0)
                selected = TabPages[0];
            foreach (var p in TabPages)
                p.Visible = p == selected;
            PerformLayout();
            Invalidate();
        }

        internal void PageVisibilityChanged(UITabPage page)
        {
            if (page == selected && !page.TabVisible)
            {
                var next = TabPages.Find(p => p.TabVisible);
                if (next != null)
                    Select(next);
            }
            Invalidate();
        }

        int HeaderHeight => Font.Height + 8;
        int Border => pageBorder == PageBorder.None ? 0 : 1;

        IEnumerable<(UITabPage page, Rectangle bounds)> Tabs()
        {
            int x = 2;
            foreach (var p in TabPages)
            {
                if (!p.TabVisible)
                    continue;
                int w = TextRenderer.MeasureText(Caption(p), Font).Width + 16;
                yield return (p, new Rectangle(x, 2, w, HeaderHeight - 2));
                x += w;
            }
        }

        static string Caption(UITabPage p) => string.IsNullOrEmpty(p.Text) ? p.Key : p.Text;

        protected override void OnLayout(LayoutEventArgs e)
        {
            int b = Border;
            foreach (var p in TabPages)
                p.SetBounds(b, HeaderHeight + b, Math.Max(0, Width - 2 * b), Math.Max(0, Height - HeaderHeight - 2 * b));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var s = StyleColors.Of((int)style);
            var g = e.Graphics;
            using (var strip = new SolidBrush(s[0]))
                g.FillRectangle(strip, 0, 0, Width, HeaderHeight);
            using (var line = new Pen(s[3]))
            {
                foreach (var (p, r) in Tabs())
                {
                    using (var face = new SolidBrush(p == selected ? BackColor : s[1]))
                        g.FillRectangle(face, r);
                    g.DrawRectangle(line, r.X, r.Y, r.Width, r.Height);
                    TextRenderer.DrawText(g, Caption(p), Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                if (Border > 0)
                    g.DrawRectangle(line, 0, HeaderHeight, Width - 1, Height - HeaderHeight - 1);
                else
                    g.DrawLine(line, 0, HeaderHeight, Width, HeaderHeight);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            foreach (var (p, r) in Tabs())
                if (r.Contains(e.Location))
                {
                    Select(p);
                    break;
                }
            base.OnMouseDown(e);
        }

        // The pages get their bounds once the control exists, also when it was sized while its layout was suspended.
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }

        public void BeginInit() { }
        public void EndInit() => ShowPages();
    }
}

// Stands in for the Janus WinForms suite (docking panels), built on System.Windows.Forms docked controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
    public enum PanelDockStyle { Left, Right, Top, Bottom, Fill }
    // VerticalTiles stacks the children top to bottom, HorizontalTiles side by side.
    public enum PanelGroupStyle { VerticalTiles, HorizontalTiles, OutlookNavigator }
    public enum PanelVisualStyle { Standard, Office2003, Office2007, Office2010, VS2005, Windows7 }
    public enum CaptionDoubleClickAction { None }

    public class PanelSettings
    {
        public bool CaptionVisible { get; set; } = true;
        public bool CloseButtonVisible { get; set; }
        public CaptionDoubleClickAction CaptionDoubleClickAction { get; set; }
    }

    public class UIPanelCollection : List<UIPanelBase>
    {
        readonly Control owner;
        internal UIPanelCollection(Control owner) { this.owner = owner; }

        public new void Add(UIPanelBase panel)
        {
            base.Add(panel);
            owner?.Controls.Add(panel);
        }
    }

    public class UIPanelBase : Control, ISupportInitialize
    {
        internal int TileSize = 100;
        internal UIPanelManager Manager;
        public Guid Id { get; set; }
        internal virtual void UpdateCaption() { }
        public void BeginInit() { }
        public void EndInit() => PerformLayout();
    }

    public class UIPanel : UIPanelBase
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, TextAlign = ContentAlignment.MiddleLeft };
        InheritableBoolean captionVisible;
        UIPanelInnerContainer inner;

        public UIPanel()
        {
            caption.Height = caption.Font.Height + 6;
            caption.BackColor = StyleColors.Of(0)[1];
            Controls.Add(caption);
        }

        /// <summary>
        /// These flags are only stored here, so users can never drag, drop or resize a panel,
        /// whereas the Janus panels allow all three unless the flag is set to False.
        /// </summary>
        public InheritableBoolean AllowPanelDrag { get; set; }
        public InheritableBoolean AllowPanelDrop { get; set; }
        public InheritableBoolean AllowResize { get; set; }
        public InheritableBoolean CaptionVisible { get => captionVisible; set { captionVisible = value; UpdateCaption(); } }

        public UIPanelInnerContainer InnerContainer
        {
            get => inner;
            set
            {
                if (inner != null)
                    Controls.Remove(inner);
                inner = value;
                if (value == null)
                    return;
                value.Dock = DockStyle.Fill;
                Controls.Add(value);
                value.BringToFront();
            }
        }

        internal override void UpdateCaption()
        {
            caption.Visible = captionVisible == InheritableBoolean.Default
                ? Manager?.DefaultPanelSettings.CaptionVisible ?? true
                : captionVisible == InheritableBoolean.True;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            caption.Text = Text;
            base.OnTextChanged(e);
        }
    }

    public class UIPanelInnerContainer : Panel { }

    // Tiles its panels along one axis, each in proportion to its size from the panel info.
    public class UIPanelGroup : UIPanelBase
    {
        PanelGroupStyle groupStyle;

        public UIPanelGroup() { Panels = new UIPanelCollection(this); }
        public UIPanelCollection Panels { get; }
        public bool StaticGroup { get; set; }
        public PanelGroupStyle GroupStyle { get => groupStyle; set { groupStyle = value; PerformLayout(); } }

        protected override void OnLayout(LayoutEventArgs e)
        {
            bool across = groupStyle == PanelGroupStyle.HorizontalTiles;
            var r = ClientRectangle;
            int total = 0, pos = 0, n = 0, len = across ? r.Width : r.Height;
            foreach (var p in Panels)
                total += p.TileSize;
            foreach (var p in Panels)
            {
                int s = ++n == Panels.Count ? len - pos : len * p.TileSize / Math.Max(total, 1);
                p.Dock = DockStyle.None;
                if (across)
                    p.SetBounds(pos, 0, s, r.Height);
                else
                    p.SetBounds(0, pos, r.Width, s);
                pos += s;
            }
        }
    }

    // Applies the designer's panel info (dock side, size, tile size) to the panels with those Ids;
    // floating info and unknown Ids are ignored.
    public class UIPanelManager : Component, ISupportInitialize
    {
        readonly Dictionary<Guid, Action<UIPanelBase>> info = new Dictionary<Guid, Action<UIPanelBase>>();

        public UIPanelManager() { Panels = new UIPanelCollection(null); }
        public UIPanelManager(IContainer container) : this() { container.Add(this); }

        public Control ContainerControl { get; set; }
        public UIPanelCollection Panels { get; }
        public PanelSettings DefaultPanelSettings { get; } = new PanelSettings();
        public Color BackColorGradientAutoHideStrip { get; set; }

        public void BeginPanelInfo() => info.Clear();
        public void EndPanelInfo() => Apply(Panels);

        /// <summary>
        /// The visible argument is ignored in this stub and in the other AddDockPanelInfo
        /// overloads, so a panel recorded as hidden is still shown, unlike the Janus manager, which
        /// hides it.
        /// </summary>
        public void AddDockPanelInfo(Guid id, PanelDockStyle dock, Size size, bool visible)
            => info[id] = p => { p.Size = size; p.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), dock.ToString()); };

        public void AddDockPanelInfo(Guid id, PanelGroupStyle groupStyle, PanelDockStyle dock, bool visible, Size size, bool b)
            => info[id] = p => { Group(p, groupStyle); p.Size = size; p.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), dock.ToString()); };

        public void AddDockPanelInfo(Guid id, Guid parentId, int size, bool visible) => info[id] = p => p.TileSize = size;

        public void AddDockPanelInfo(Guid id, Guid parentId, PanelGroupStyle groupStyle, bool visible, int size, bool b)
            => info[id] = p => { Group(p, groupStyle); p.TileSize = size; };

        public void AddFloatingPanelInfo(Guid id, Point location, Size size, bool visible) { }
        public void AddFloatingPanelInfo(Guid id, PanelGroupStyle groupStyle, bool visible, Point location, Size size, bool b) { }

        static void Group(UIPanelBase p, PanelGroupStyle style)
        {
            if (p is UIPanelGroup g)
                g.GroupStyle = style;
        }

        void Apply(IEnumerable<UIPanelBase> panels)
        {
            foreach (var p in panels)
            {
                p.Manager = this;
                if (info.TryGetValue(p.Id, out var a))
                    a(p);
                p.UpdateCaption();
                if (p is UIPanelGroup g)
                    Apply(g.Panels);
            }
        }

        public void BeginInit() { }
        public void EndInit() => Apply(Panels);
    }
}

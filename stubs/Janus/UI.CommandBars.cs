// Stands in for the Janus WinForms suite (command manager, menus, toolbars), built on System.Windows.Forms ToolStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    /// <summary>
    /// Imitates the command manager with ToolStrip controls. Each bar or context menu turns its
    /// commands into buttons, drop-down buttons, menu items or separators. A placed command's
    /// master, the command with the same key in the manager's collection, supplies its Click
    /// handlers and sub-commands. The master also gives the caption when the placed command has no
    /// text, and any state the placed command leaves at Default. Every command change goes through
    /// one static Changed event. Text or state changes resync the items of every bar, while
    /// collection changes rebuild a bar's items: coalesced into one posted rebuild once its handle
    /// exists, and skipped between BeginInit and EndInit. Sub-menus are refilled each time they
    /// open, and a context menu rebuilds its strip on every Show.
    /// </summary>
    public enum CommandType { Command, Separator }
    public enum CommandBarType { ToolBar, Menu }
    public enum CommandStyle { TextImage, Image }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(UICommand command) { Command = command; }
        public UICommand Command { get; }
    }

    // A command placed in a bar or sub-menu is an instance; the command with the same Key in
    // UICommandManager.Commands is its master, which carries Click, state and sub-commands.
    public class UICommand : Component
    {
        // Raised on any command change: true = a collection changed, false = state or text only.
        internal static event Action<bool> Changed;
        internal static void Notify(bool structure) => Changed?.Invoke(structure);

        readonly UICommandCollection commands;
        internal UICommandCollection Parent;
        InheritableBoolean enabled, isChecked, visible;
        CommandType type;
        string text;

        public UICommand(string key) : this(key, "") { }
        public UICommand(string key, string text, CommandType type) : this(key, text) { this.type = type; }
        public UICommand(string key, string text)
        {
            Key = key;
            this.text = text;
            commands = new UICommandCollection(this);
        }

        public string Key { get; }
        public string Name { get; set; }
        public string TagString { get; set; } = "";
        public string Text { get => text; set { text = value; Notify(false); } }
        public CommandType CommandType { get => type; set { type = value; Notify(true); } }
        public InheritableBoolean Enabled { get => enabled; set { enabled = value; Notify(false); } }
        public InheritableBoolean Checked { get => isChecked; set { isChecked = value; Notify(false); } }
        public InheritableBoolean Visible { get => visible; set { visible = value; Notify(false); } }
        public UICommandCollection Commands => Master?.commands ?? commands;
        public event CommandEventHandler Click;

        internal UICommandManager Manager
        {
            get
            {
                switch (Parent?.Owner)
                {
                    case UICommandManager m: return m;
                    case UICommandBar b: return b.CommandManager;
                    case UIContextMenu x: return x.CommandManager;
                    case UICommand c: return c.Manager;
                    default: return null;
                }
            }
        }

        internal UICommand Master
        {
            get
            {
                var m = Manager;
                if (m == null || Parent.Owner == m)
                    return null;
                var c = m.Commands.Find(Key);
                return c == this ? null : c;
            }
        }

        // An instance's own setting wins unless it is Default; then the master's applies.
        InheritableBoolean Effective(Func<UICommand, InheritableBoolean> f)
        {
            var v = f(this);
            var m = Master;
            return v == InheritableBoolean.Default && m != null ? f(m) : v;
        }

        internal bool IsEnabled => Effective(c => c.enabled) != InheritableBoolean.False;
        internal bool IsVisible => Effective(c => c.visible) != InheritableBoolean.False;
        internal bool IsChecked => Effective(c => c.isChecked) == InheritableBoolean.True;
        internal string Caption
        {
            get
            {
                var t = string.IsNullOrEmpty(text) ? Master?.text : text;
                return string.IsNullOrEmpty(t) ? Key : t;
            }
        }

        internal void Fire(UICommandBar bar)
        {
            if (Commands.Count > 0 || !IsEnabled)
                return;
            var m = Master ?? this;
            m.Click?.Invoke(m, new CommandEventArgs(this));
            bar?.OnCommandClick(this);
        }
    }

    // Keys may repeat (separators, MRU items): lookups by key return the first match, then by Name.
    public class UICommandCollection : IEnumerable<UICommand>
    {
        readonly List<UICommand> list = new List<UICommand>();
        internal readonly object Owner;
        internal UICommandCollection(object owner) { Owner = owner; }

        public int Count => list.Count;
        public UICommand this[int index] => list[index];
        public UICommand this[string key] => Find(key) ?? list.Find(c => c.Name == key);
        internal UICommand Find(string key) => list.Find(c => c.Key == key);
        public bool Contains(string key) => Find(key) != null;
        public void Add(UICommand command) => Insert(list.Count, command);

        public void AddRange(UICommand[] commands)
        {
            foreach (var c in commands)
                c.Parent = this;
            list.AddRange(commands);
            UICommand.Notify(true);
        }

        public void Insert(int index, UICommand command)
        {
            command.Parent = this;
            list.Insert(index, command);
            UICommand.Notify(true);
        }

        public void Remove(UICommand command) { list.Remove(command); UICommand.Notify(true); }
        public void RemoveAt(int index) { list.RemoveAt(index); UICommand.Notify(true); }
        public IEnumerator<UICommand> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    internal static class CommandItems
    {
        internal static ToolStripItem Make(UICommand c, bool menu, UICommandBar bar)
        {
            ToolStripItem it;
            if (c.CommandType == CommandType.Separator)
                it = new ToolStripSeparator();
            else if (menu || c.Commands.Count > 0)
            {
                var d = menu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
                Fill(d, c, bar);
                d.DropDownOpening += (s, e) => Fill(d, c, bar);
                it = d;
            }
            else
                it = new ToolStripButton();
            it.Tag = c;
            it.Click += (s, e) => c.Fire(bar);
            Sync(it);
            return it;
        }

        // Sub-menus are rebuilt from the commands on every opening, so run-time changes show.
        static void Fill(ToolStripDropDownItem d, UICommand c, UICommandBar bar)
        {
            d.DropDownItems.Clear();
            foreach (var x in c.Commands)
                d.DropDownItems.Add(Make(x, true, bar));
        }

        internal static void Sync(ToolStripItem it)
        {
            var c = (UICommand)it.Tag;
            it.Available = c.IsVisible;
            if (it is ToolStripSeparator)
                return;
            if (it.Text != c.Caption)
                it.Text = c.Caption;
            it.Enabled = c.IsEnabled;
            if (it is ToolStripMenuItem m)
                m.Checked = c.IsChecked;
            else if (it is ToolStripButton b)
                b.Checked = c.IsChecked;
            if (it is ToolStripDropDownItem d)
                foreach (ToolStripItem x in d.DropDownItems)
                    Sync(x);
        }
    }

    public class UICommandBar : ToolStrip, ISupportInitialize
    {
        bool init, pending;
        VisualStyle style;

        public UICommandBar()
        {
            Commands = new UICommandCollection(this);
            GripStyle = ToolStripGripStyle.Hidden;
            UICommand.Changed += OnCommandsChanged;
        }

        public InheritableBoolean AllowClose { get; set; }
        public InheritableBoolean AllowCustomize { get; set; }
        public InheritableBoolean LockCommandBar { get; set; }
        public CommandBarType CommandBarType { get; set; }
        public UICommandManager CommandManager { get; set; }
        public UICommandCollection Commands { get; }
        public CommandStyle CommandsStyle { get; set; }
        public bool FullRow { get; set; }
        public event CommandEventHandler CommandClick;

        public VisualStyle VisualStyle
        {
            get => style;
            set
            {
                style = value;
                if (value == VisualStyle.Standard)
                    RenderMode = ToolStripRenderMode.ManagerRenderMode;
                else
                    Renderer = new ToolStripProfessionalRenderer(new StyleColors.Table((int)value));
            }
        }

        internal void OnCommandClick(UICommand c) => CommandClick?.Invoke(this, new CommandEventArgs(c));

        void OnCommandsChanged(bool structure)
        {
            if (IsDisposed || init)
                return;
            if (!structure)
                foreach (ToolStripItem it in Items)
                    CommandItems.Sync(it);
            else if (!IsHandleCreated)
                Rebuild();
            else if (!pending)
            {
                pending = true;
                BeginInvoke((Action)Rebuild);
            }
        }

        void Rebuild()
        {
            pending = false;
            if (IsDisposed)
                return;
            SuspendLayout();
            Items.Clear();
            foreach (var c in Commands)
                Items.Add(CommandItems.Make(c, CommandBarType == CommandBarType.Menu, this));
            ResumeLayout();
        }

        public void BeginInit() => init = true;
        public void EndInit() { init = false; Rebuild(); }

        protected override void Dispose(bool disposing)
        {
            UICommand.Changed -= OnCommandsChanged;
            base.Dispose(disposing);
        }
    }

    public class UIContextMenu : Component, ISupportInitialize
    {
        readonly ContextMenuStrip strip = new ContextMenuStrip();

        public UIContextMenu() { Commands = new UICommandCollection(this); }
        public UICommandManager CommandManager { get; set; }
        public UICommandCollection Commands { get; }

        public void Show(Control control)
        {
            strip.Items.Clear();
            foreach (var c in Commands)
                strip.Items.Add(CommandItems.Make(c, true, null));
            strip.Show(control, control.PointToClient(Cursor.Position));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    // Holds the command bars at one edge of the form, stacked in the order they were added.
    public class UIRebar : Control, ISupportInitialize
    {
        public UIRebar() { Dock = DockStyle.Top; }
        public UICommandManager CommandManager { get; set; }
        public List<UICommandBar> CommandBars { get; } = new List<UICommandBar>();

        protected override void OnControlAdded(ControlEventArgs e)
        {
            e.Control.Dock = DockStyle.Top;
            e.Control.BringToFront();
            base.OnControlAdded(e);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int h = 0;
            foreach (Control c in Controls)
                h += c.Height;
            if (Controls.Count > 0 && Height != h)
                Height = h;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UICommandManager : Component, ISupportInitialize
    {
        UIRebar top, bottom, left, right;

        public UICommandManager() { Commands = new UICommandCollection(this); }
        public UICommandManager(IContainer container) : this() { container.Add(this); }

        public InheritableBoolean AllowClose { get; set; }
        public InheritableBoolean AllowCustomize { get; set; }
        public InheritableBoolean ShowAddRemoveButton { get; set; }
        public UIRebar TopRebar { get => top; set => top = Docked(value, DockStyle.Top); }
        public UIRebar BottomRebar { get => bottom; set => bottom = Docked(value, DockStyle.Bottom); }
        public UIRebar LeftRebar { get => left; set => left = Docked(value, DockStyle.Left); }
        public UIRebar RightRebar { get => right; set => right = Docked(value, DockStyle.Right); }
        public List<UICommandBar> CommandBars { get; } = new List<UICommandBar>();
        public UICommandCollection Commands { get; }
        public List<UIContextMenu> ContextMenus { get; } = new List<UIContextMenu>();
        public Control ContainerControl { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// The image list is only stored in this stub, and no item ever shows an image, whereas
        /// Janus draws command images from it.
        /// </summary>
        public ImageList ImageList { get; set; }

        static UIRebar Docked(UIRebar r, DockStyle d)
        {
            if (r != null)
                r.Dock = d;
            return r;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

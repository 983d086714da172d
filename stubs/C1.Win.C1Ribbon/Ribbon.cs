// Stands in for ComponentOne's C1.Win.C1Ribbon library (the ribbon, its form and status bar), written from its
// callers in Orion (001 MainForm, 003 MessageEditorContainerForm). The ribbon is a control docked at the top:
// a header line with the application menu button and the configuration tool bar, and a TabControl whose pages
// are the ribbon tabs (the visible tabs, then the tabs of the visible contextual tab groups); each tab shows its
// groups side by side, each group its items in columns. The status bar is a StatusStrip. Styling members
// (visual styles, themes, font padding) keep their value and change nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C1.Framework
{
    public enum AutoSizeElement { Width }
}

namespace C1.Win.C1Ribbon
{
    public enum VisualStyle { Custom, Office2007, Office2010Blue, Office2013, Windows7 }
    public enum ThemeColor { Blue, Dark }
    public enum ThemeLightness { Light }

    /// <summary>The ribbon theme; this stand-in draws with the system colours.</summary>
    public class RibbonStyle
    {
        public static void UpdateInstance(ThemeColor color, ThemeLightness lightness) { }
    }

    /// <summary>
    /// A form that shows a ribbon; it runs the ShortcutKeys of the ribbon's enabled items, except that a focused text
    /// box keeps its own editing keys (Ctrl+C, X, V, Z, Y).
    /// </summary>
    public class C1RibbonForm : Form
    {
        private static readonly Keys[] EditingKeys = { Keys.Control | Keys.C, Keys.Control | Keys.X, Keys.Control | Keys.V, Keys.Control | Keys.Z, Keys.Control | Keys.Y };

        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleHolder { get; set; }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Control focused = ActiveControl;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null) focused = ((ContainerControl)focused).ActiveControl;
            if (focused is TextBoxBase && EditingKeys.Contains(keyData)) return base.ProcessCmdKey(ref msg, keyData);
            foreach (C1Ribbon ribbon in Controls.OfType<C1Ribbon>())
            {
                RibbonItem item = ribbon.AllItems().FirstOrDefault(i => i.ShortcutKeys == keyData && i.Enabled && i.Visible);
                if (item != null)
                {
                    item.PerformClick();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>A ribbon group: a captioned box showing its items in columns of up to three small ones.</summary>
    public class RibbonGroup : GroupBox
    {
        private bool _visible = true, _enabled = true;
        private readonly GroupStrip _strip = new GroupStrip();

        public RibbonGroup()
        {
            Height = 108;
            Width = 60;
            Margin = new Padding(1, 0, 1, 0);
            Padding = new Padding(2, 0, 2, 2);
            Controls.Add(_strip);
            Items = new RibbonItemCollection(this);
            Items.ShowIn(_strip);
            _strip.LaidOut += FitWidth;
        }

        public RibbonItemCollection Items { get; private set; }

        /// <summary>The group's own shown state (not whether its tab is on screen).</summary>
        public new bool Visible
        {
            get { return _visible; }
            set { _visible = value; base.Visible = value; }
        }

        /// <summary>The group's own enabled state.</summary>
        public new bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; base.Enabled = value; }
        }

        private void FitWidth()
        {
            int right = _strip.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Bounds.Right).DefaultIfEmpty(20).Max();
            int width = Math.Max(right + _strip.Padding.Right + Padding.Horizontal + 2, TextRenderer.MeasureText(Text, Font).Width + 16);
            if (Width != width) Width = width;
        }

        private class GroupStrip : ItemStrip
        {
            public event Action LaidOut = delegate { };

            public GroupStrip()
            {
                Dock = DockStyle.Fill;
                LayoutStyle = ToolStripLayoutStyle.Flow;
                FlowLayoutSettings flow = (FlowLayoutSettings)LayoutSettings;
                flow.FlowDirection = FlowDirection.TopDown;
                flow.WrapContents = true;
            }

            protected override void OnLayout(LayoutEventArgs e)
            {
                base.OnLayout(e);
                BeginInvokeOrRun(LaidOut);
            }

            /// <summary>The group is resized after the strip's layout has finished.</summary>
            private void BeginInvokeOrRun(Action action)
            {
                if (IsHandleCreated) BeginInvoke(action); else action();
            }
        }
    }

    /// <summary>A ribbon tab: a tab page showing its groups side by side.</summary>
    public class RibbonTab : TabPage
    {
        private bool _visible = true;
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Padding = new Padding(0) };

        public RibbonTab()
        {
            Controls.Add(_panel);
            Padding = new Padding(1);
            Groups = new RibbonComponentCollection<RibbonGroup>();
            Groups.Inserted += (i, group) => { _panel.Controls.Add(group); _panel.Controls.SetChildIndex(group, i); };
            Groups.Removed += group => _panel.Controls.Remove(group);
        }

        internal C1Ribbon Ribbon;

        public RibbonComponentCollection<RibbonGroup> Groups { get; private set; }

        /// <summary>The tab's own shown state; a hidden tab is taken off the ribbon.</summary>
        public new bool Visible
        {
            get { return _visible; }
            set { _visible = value; if (Ribbon != null) Ribbon.ShowTabs(); }
        }

        public bool Selected
        {
            get { return Ribbon != null && Ribbon.TabControl.SelectedTab == this; }
            set { if (value && Ribbon != null && Ribbon.TabControl.TabPages.Contains(this)) Ribbon.TabControl.SelectedTab = this; }
        }
    }

    /// <summary>Tabs shown on the ribbon after the others while the group is visible.</summary>
    public class RibbonContextualTabGroup : Component
    {
        private bool _visible = true;

        public RibbonContextualTabGroup()
        {
            Name = string.Empty;
            Tabs = new RibbonComponentCollection<RibbonTab>();
            Tabs.Inserted += (i, tab) => { tab.Ribbon = Ribbon; if (Ribbon != null) Ribbon.ShowTabs(); };
            Tabs.Removed += tab => { if (Ribbon != null) Ribbon.ShowTabs(); };
        }

        internal C1Ribbon Ribbon;

        public string Name { get; set; }
        public string Text { get; set; }
        public RibbonComponentCollection<RibbonTab> Tabs { get; private set; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; if (Ribbon != null) Ribbon.ShowTabs(); }
        }
    }

    /// <summary>The application menu: commands on the left, a list (recent documents) on the right, buttons below.</summary>
    public class RibbonApplicationMenu : Component
    {
        private readonly Panel _panel = new Panel { Size = new Size(500, 360) };
        private readonly ToolStripControlHost _host;

        public RibbonApplicationMenu()
        {
            Name = string.Empty;
            _text = "File";
            ItemStrip right = new ItemStrip { Dock = DockStyle.Fill, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow, BackColor = SystemColors.Window };
            ItemStrip left = new ItemStrip { Dock = DockStyle.Left, AutoSize = false, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow };
            ItemStrip bottom = new ItemStrip { Dock = DockStyle.Bottom };
            _panel.Controls.Add(right);
            _panel.Controls.Add(left);
            _panel.Controls.Add(bottom);
            LeftPaneItems = new RibbonItemCollection(this);
            LeftPaneItems.ShowIn(left);
            RightPaneItems = new RibbonItemCollection(this);
            RightPaneItems.ShowIn(right);
            BottomPaneItems = new RibbonItemCollection(this);
            BottomPaneItems.ShowIn(bottom);
            _host = new ToolStripControlHost(_panel) { AutoSize = false, Size = _panel.Size, Margin = new Padding(0) };
            DropDown = new ToolStripDropDown { Padding = new Padding(1) };
            DropDown.Items.Add(_host);
            DropDown.Opened += (s, e) =>
            {
                left.Width = RibbonItem.FitWidths(LeftPaneItems) + left.Padding.Horizontal + 6;
                // The menu grows to show every command of the left pane.
                int height = Math.Max(360, left.GetPreferredSize(Size.Empty).Height + bottom.Height);
                _panel.Height = height; _host.Size = _panel.Size; DropDown.Size = DropDown.GetPreferredSize(Size.Empty);
                RibbonItem.FitWidths(RightPaneItems, right.ClientSize.Width - right.Padding.Horizontal - 4);
                foreach (ToolStrip strip in new[] { left, right, bottom }) strip.PerformLayout();
            };
        }

        internal readonly ToolStripDropDown DropDown;

        private string _text;
        private Image _largeImage, _smallImage;

        /// <summary>The ribbon's button that opens this menu.</summary>
        internal ToolStripDropDownButton Button;

        public string Name { get; set; }
        public string ToolTip { get; set; }
        public string KeyTip { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; ShowOnButton(); }
        }

        public Image LargeImage
        {
            get { return _largeImage; }
            set { _largeImage = value; ShowOnButton(); }
        }

        public Image SmallImage
        {
            get { return _smallImage; }
            set { _smallImage = value; ShowOnButton(); }
        }

        internal void ShowOnButton()
        {
            if (Button == null) return;
            Button.Text = _text;
            Button.Image = _smallImage ?? _largeImage;
            Button.DropDown = DropDown;
        }

        public RibbonItemCollection LeftPaneItems { get; private set; }
        public RibbonItemCollection RightPaneItems { get; private set; }
        public RibbonItemCollection BottomPaneItems { get; private set; }

        public int DropDownWidth
        {
            get { return _panel.Width; }
            set { _panel.Width = value; _host.Width = value; }
        }
    }

    /// <summary>The quick access tool bar's settings.</summary>
    public class RibbonQat : Component
    {
        public RibbonQat() { Name = string.Empty; }
        public string Name { get; set; }
        public bool BelowRibbon { get; set; }
    }

    /// <summary>The tool bar at the right of the ribbon's header line.</summary>
    public class RibbonConfigToolBar : Component
    {
        public RibbonConfigToolBar()
        {
            Name = string.Empty;
            Items = new RibbonItemCollection(this);
            Items.ShowIn(Strip);
        }

        internal readonly ToolStrip Strip = new ItemStrip { AutoSize = true, Anchor = AnchorStyles.Top | AnchorStyles.Right };

        public string Name { get; set; }
        public RibbonItemCollection Items { get; private set; }
    }

    public class RibbonTopToolBar : Component
    {
        public RibbonTopToolBar() { Name = string.Empty; }
        public string Name { get; set; }
    }

    public class RibbonBottomToolBar : Component
    {
        public RibbonBottomToolBar() { Name = string.Empty; }
        public string Name { get; set; }
    }

    public class RibbonTitleBar
    {
        /// <summary>Asks for the title bar to be drawn again; the form's own title bar needs nothing.</summary>
        public bool Modified { get; set; }
    }

    /// <summary>
    /// The ribbon. Minimized shows only the tab names (a double click on them toggles it). BeginUpdate/EndUpdate hold
    /// the layout while many items change.
    /// </summary>
    public class C1Ribbon : Control, ISupportInitialize
    {
        private const int HeaderHeight = 30, ContentHeight = 116;
        private readonly Panel _header = new Panel { Dock = DockStyle.Top, Height = HeaderHeight };
        private readonly ToolStrip _menuStrip = new ItemStrip { Dock = DockStyle.Fill };
        private readonly ToolStripDropDownButton _menuButton = new ToolStripDropDownButton { ShowDropDownArrow = false };
        private RibbonApplicationMenu _applicationMenu;
        private RibbonConfigToolBar _configToolBar;
        private bool _minimized;
        private int _updating, _expandedHeight;

        public C1Ribbon()
        {
            Dock = DockStyle.Top;
            TabControl = new TabControl { Dock = DockStyle.Fill };
            TabControl.MouseDoubleClick += (s, e) => Minimized = !Minimized;
            _menuButton.Font = new Font(Font, FontStyle.Bold);
            _menuStrip.Items.Add(_menuButton);
            _header.Controls.Add(_menuStrip);
            // A tool strip docked at the right turns vertical, so the configuration tool bar is placed there by hand.
            _header.Layout += (s, e) =>
            {
                if (_configToolBar != null) _configToolBar.Strip.Location = new Point(_header.Width - _configToolBar.Strip.Width, 0);
            };
            Controls.Add(TabControl);
            Controls.Add(_header);
            Height = HeaderHeight + ContentHeight + TabControl.ItemSize.Height + 8;
            Tabs = new RibbonComponentCollection<RibbonTab>();
            Tabs.Inserted += (i, tab) => { tab.Ribbon = this; ShowTabs(); };
            Tabs.Removed += tab => ShowTabs();
            ContextualTabGroups = new RibbonComponentCollection<RibbonContextualTabGroup>();
            ContextualTabGroups.Inserted += (i, group) =>
            {
                group.Ribbon = this;
                foreach (RibbonTab tab in group.Tabs) tab.Ribbon = this;
                ShowTabs();
            };
            ContextualTabGroups.Removed += group => ShowTabs();
            ApplicationMenuHolder = new RibbonApplicationMenu();
            ConfigToolBarHolder = new RibbonConfigToolBar();
            QatHolder = new RibbonQat();
            TitleBar = new RibbonTitleBar();
        }

        internal readonly TabControl TabControl;

        public event EventHandler MinimizedChanged;

        public RibbonComponentCollection<RibbonTab> Tabs { get; private set; }
        public RibbonComponentCollection<RibbonContextualTabGroup> ContextualTabGroups { get; private set; }
        public RibbonTitleBar TitleBar { get; private set; }

        public RibbonApplicationMenu ApplicationMenu { get { return _applicationMenu; } }

        public RibbonApplicationMenu ApplicationMenuHolder
        {
            get { return _applicationMenu; }
            set
            {
                if (_applicationMenu != null) _applicationMenu.Button = null;
                _applicationMenu = value;
                value.Button = _menuButton;
                value.ShowOnButton();
            }
        }

        public RibbonConfigToolBar ConfigToolBarHolder
        {
            get { return _configToolBar; }
            set
            {
                if (_configToolBar != null) _header.Controls.Remove(_configToolBar.Strip);
                _configToolBar = value;
                _header.Controls.Add(value.Strip);
                value.Strip.BringToFront();
            }
        }

        public RibbonQat QatHolder { get; set; }
        public RibbonQat Qat { get { return QatHolder; } }
        public RibbonTopToolBar TopToolBarHolder { get; set; }
        public RibbonBottomToolBar BottomToolBarHolder { get; set; }

        /// <summary>The names of the items on the quick access tool bar, kept for the settings.</summary>
        public string QatItemNames { get; set; }

        public VisualStyle VisualStyle { get; set; }
        public FontPadding FontPadding { get; set; }
        public bool RestrictedGroupSizing { get; set; }
        public C1.Framework.AutoSizeElement AutoSizeElement { get; set; }

        public bool Minimized
        {
            get { return _minimized; }
            set
            {
                if (_minimized == value) return;
                _minimized = value;
                if (value) _expandedHeight = Height;
                Height = value ? HeaderHeight + TabControl.ItemSize.Height + 8 : _expandedHeight;
                if (MinimizedChanged != null) MinimizedChanged(this, EventArgs.Empty);
            }
        }

        public void BeginInit() { }
        public void EndInit() { ShowTabs(); }

        public void BeginUpdate()
        {
            if (_updating++ == 0) SuspendLayout();
        }

        public void EndUpdate()
        {
            if (_updating > 0 && --_updating == 0) ResumeLayout(true);
        }

        /// <summary>Puts the visible tabs, then the visible tabs of the visible contextual groups, on the tab control.</summary>
        internal void ShowTabs()
        {
            List<RibbonTab> shown = Tabs.Where(t => t.Visible)
                .Concat(ContextualTabGroups.Where(g => g.Visible).SelectMany(g => g.Tabs.Where(t => t.Visible))).ToList();
            TabControl.TabPageCollection pages = TabControl.TabPages;
            if (pages.Cast<TabPage>().SequenceEqual(shown)) return;
            TabPage selected = TabControl.SelectedTab;
            TabControl.SuspendLayout();
            for (int i = 0; i < shown.Count; i++)
            {
                if (i < pages.Count && pages[i] == shown[i]) continue;
                if (pages.Contains(shown[i])) pages.Remove(shown[i]);
                pages.Insert(i, shown[i]);
            }
            while (pages.Count > shown.Count) pages.RemoveAt(pages.Count - 1);
            if (selected != null && pages.Contains(selected)) TabControl.SelectedTab = selected;
            C1.Win.C1Command.C1DockingTab.ShowSelectedPage(TabControl);
            TabControl.ResumeLayout();
        }

        /// <summary>Every item of the ribbon: tabs, contextual tabs, application menu and tool bar, with their sub-items.</summary>
        internal IEnumerable<RibbonItem> AllItems()
        {
            IEnumerable<RibbonItem> top = Tabs.Concat(ContextualTabGroups.SelectMany(g => g.Tabs))
                .SelectMany(t => t.Groups).SelectMany(g => g.Items)
                .Concat(_applicationMenu.LeftPaneItems).Concat(_applicationMenu.BottomPaneItems).Concat(_configToolBar.Items);
            return WithSubItems(top);
        }

        private static IEnumerable<RibbonItem> WithSubItems(IEnumerable<RibbonItem> items)
        {
            foreach (RibbonItem item in items)
            {
                yield return item;
                if (item.SubItems != null)
                    foreach (RibbonItem sub in WithSubItems(item.SubItems)) yield return sub;
            }
        }
    }

    /// <summary>The status bar: the left pane items, then the right pane items at the right end.</summary>
    public class C1StatusBar : StatusStrip, ISupportInitialize
    {
        private readonly ToolStripStatusLabel _spring = new ToolStripStatusLabel { Spring = true };

        public C1StatusBar()
        {
            Dock = DockStyle.Bottom;
            SizingGrip = false;
            AutoSize = false;
            Height = 28;
            Items.Add(_spring);
            LeftPaneItems = new RibbonItemCollection(this);
            LeftPaneItems.ShowIn(this);
            RightPaneItems = new RibbonItemCollection(this);
            RightPaneItems.ShowIn(this, () => LeftPaneItems.Count + 1);
        }

        public RibbonItemCollection LeftPaneItems { get; private set; }
        public RibbonItemCollection RightPaneItems { get; private set; }
        public C1.Framework.AutoSizeElement AutoSizeElement { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { SuspendLayout(); }
        public void EndUpdate() { ResumeLayout(true); }
    }
}

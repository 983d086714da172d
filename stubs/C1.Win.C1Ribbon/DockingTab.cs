// Stands in for ComponentOne's C1.Win.C1Command library (docking tabs: C1DockingTab, C1DockingTabPage,
// C1CommandDock), written from its callers in Orion (001 MainForm, 008 DocumentContainer and panels,
// 015 PrintNodeMonitorListForm). A docking tab is a WinForms TabControl whose pages hold the docked
// panels; closing a page raises TabPageClosing (cancelable) and TabPageClosed. SaveLayout/RestoreLayout
// write and read an XML file with one C1DockingTabReflector element per docking tab of the form.
// Styling members (visual styles, tab styles, spacing) keep their value and change nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace C1.Win.C1Command
{
    public enum VisualStyle { Custom, Office2007Blue, Office2007Silver, Office2010Blue, Office2013 }
    public enum TabStyleEnum { Office2007, Office2010, VisualStudio2005, ExplorerBarPlusPlus, Rounded }
    public enum TabSizeModeEnum { Fit, FillToEdge }
    public enum CloseBoxPositionEnum { Default, Active, AllPages }
    public enum FloatHide { FocusLost }
    public enum DockingStyle { Left, OutlookNet, VS2010 }

    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);
    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);

    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(C1DockingTabPage page) { TabPage = page; }
        public C1DockingTabPage TabPage { get; private set; }
    }

    public class TabPageCancelEventArgs : CancelEventArgs
    {
        public TabPageCancelEventArgs(C1DockingTabPage page) { TabPage = page; }
        public C1DockingTabPage TabPage { get; private set; }
    }

    /// <summary>A panel docked at a side of the form that holds a docking tab; its right edge can be dragged.</summary>
    public class C1CommandDock : Panel, ISupportInitialize
    {
        private const int Grip = 4;
        private int _dragX = -1;
        private DockingStyle _dockingStyle = DockingStyle.VS2010;

        public C1CommandDock()
        {
            Dock = DockStyle.Left;
            Width = 250;
            Padding = new Padding(0, 0, Grip, 0);
        }

        public bool AllowFloat { get; set; }
        public FloatHide FloatHide { get; set; }
        public int Id { get; set; }

        /// <summary>Left docks the panel at the left side; the other values are styles.</summary>
        public DockingStyle DockingStyle
        {
            get { return _dockingStyle; }
            set { _dockingStyle = value; if (value == DockingStyle.Left) Dock = DockStyle.Left; }
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = e.X >= Width - Grip ? Cursors.VSplit : Cursors.Default;
            if (_dragX >= 0 && e.Button == MouseButtons.Left)
                Width = Math.Max(MinimumSize.Width, Math.Max(40, e.X + Grip / 2));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.X >= Width - Grip) _dragX = e.X;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragX = -1;
        }
    }

    /// <summary>A tab page of a docking tab.</summary>
    public class C1DockingTabPage : TabPage
    {
        public bool CaptionVisible { get; set; }
        public Color TabForeColor { get; set; }
        public Color TabForeColorSelected { get; set; }

        public bool IsSelected
        {
            get { C1DockingTab tab = Parent as C1DockingTab; return tab != null && tab.SelectedTab == this; }
        }

        /// <summary>The position of the page in its docking tab.</summary>
        public new int TabIndex
        {
            get { C1DockingTab tab = Parent as C1DockingTab; return tab != null ? tab.TabPages.IndexOf(this) : base.TabIndex; }
            set { base.TabIndex = value; }
        }
    }

    /// <summary>The pages of a docking tab, typed as docking tab pages.</summary>
    public class C1DockingTabPageCollection : IEnumerable<C1DockingTabPage>
    {
        private readonly TabControl _owner;
        internal C1DockingTabPageCollection(TabControl owner) { _owner = owner; }

        private TabControl.TabPageCollection Pages { get { return _owner.TabPages; } }

        public int Count { get { return Pages.Count; } }
        public C1DockingTabPage this[int index] { get { return (C1DockingTabPage)Pages[index]; } }
        public void Add(C1DockingTabPage page) { Pages.Add(page); C1DockingTab.ShowSelectedPage(_owner); }
        public void Insert(int index, C1DockingTabPage page) { Pages.Insert(index, page); C1DockingTab.ShowSelectedPage(_owner); }
        // A selected page hands the selection to its neighbour before it goes: Mono moves the focus off a page it takes off
        // while its selected index still names that page, and the tab control's Enter then reads past the end.
        public void Remove(C1DockingTabPage page)
        {
            int i = Pages.IndexOf(page);
            if (i >= 0 && i == _owner.SelectedIndex) _owner.SelectedIndex = i + 1 < Pages.Count ? i + 1 : i - 1;
            Pages.Remove(page);
            C1DockingTab.ShowSelectedPage(_owner);
        }
        // Mono keeps a stale selected index while the pages go, and the first focus change then reads past the end.
        public void Clear() { _owner.SelectedIndex = -1; Pages.Clear(); }
        public int IndexOf(C1DockingTabPage page) { return Pages.IndexOf(page); }
        public bool Contains(C1DockingTabPage page) { return Pages.Contains(page); }
        public IEnumerator<C1DockingTabPage> GetEnumerator() { return Pages.Cast<C1DockingTabPage>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A tab control holding docked pages. With CanCloseTabs each tab shows a close mark (all tabs, or only the
    /// selected one with CloseBox Active); clicking it, or a middle click on a tab, closes the page.
    /// </summary>
    public class C1DockingTab : TabControl, ISupportInitialize
    {
        private const int CloseMark = 14;
        private bool _canCloseTabs;
        private bool _shown = true;
        private CloseBoxPositionEnum _closeBox = CloseBoxPositionEnum.Default;

        public C1DockingTab()
        {
            TabPages = new C1DockingTabPageCollection(this);
            KeepClosedPages = true;
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public event TabPageCancelEventHandler TabPageClosing;
        public event TabPageEventHandler TabPageClosed;
        public event EventHandler SelectedTabChanged;
        public event CancelEventHandler AutoHidingChanging;

        public new C1DockingTabPageCollection TabPages { get; private set; }

        public new C1DockingTabPage SelectedTab
        {
            get { return base.SelectedTab as C1DockingTabPage; }
            set { base.SelectedTab = value; }
        }

        /// <summary>An index past the last page (set before the pages exist) is ignored: Mono's TabControl would keep it and fail.</summary>
        public new int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { if (value < TabCount) base.SelectedIndex = value; }
        }

        /// <summary>Whether the docking tab was shown or hidden (Show/Hide/Visible), whatever its parent's state.</summary>
        public new bool Visible
        {
            get { return _shown; }
            set { base.Visible = value; }
        }

        public bool CanCloseTabs
        {
            get { return _canCloseTabs; }
            set { _canCloseTabs = value; Padding = new Point(value ? 6 + CloseMark / 2 : 6, 3); Invalidate(); }
        }

        public CloseBoxPositionEnum CloseBox
        {
            get { return _closeBox; }
            set { _closeBox = value; Invalidate(); }
        }

        public bool KeepClosedPages { get; set; }
        public bool CanAutoHide { get; set; }
        private bool _autoHiding;

        /// <summary>Changing it raises AutoHidingChanging, which may cancel the change.</summary>
        public bool AutoHiding
        {
            get { return _autoHiding; }
            set
            {
                if (value == _autoHiding) return;
                CancelEventArgs e = new CancelEventArgs();
                if (AutoHidingChanging != null) AutoHidingChanging(this, e);
                if (!e.Cancel) _autoHiding = value;
            }
        }
        public bool Floating { get { return false; } }
        public bool CanMoveTabs { get; set; }
        public bool CanRenameTabs { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowSingleTab { get; set; }
        public bool ShowTabList { get; set; }
        public bool SelectedTabBold { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public TabSizeModeEnum TabSizeMode { get; set; }
        public int TabsSpacing { get; set; }
        public int TabAreaSpacing { get; set; }
        public TabStyleEnum TabStyle { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBase { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Closes a page: TabPageClosing may cancel; else the page is removed and TabPageClosed raised.</summary>
        public void Close(C1DockingTabPage page)
        {
            TabPageCancelEventArgs closing = new TabPageCancelEventArgs(page);
            if (TabPageClosing != null) TabPageClosing(this, closing);
            if (closing.Cancel) return;
            TabPages.Remove(page);
            if (TabPageClosed != null) TabPageClosed(this, new TabPageEventArgs(page));
            if (!KeepClosedPages) page.Dispose();
        }

        /// <summary>
        /// Shows the selected page and hides the others: Mono's TabControl leaves the selected page hidden after
        /// pages are taken off or put in before it.
        /// </summary>
        internal static void ShowSelectedPage(TabControl tabs)
        {
            int selected = tabs.SelectedIndex;
            for (int i = 0; i < tabs.TabPages.Count; i++) ((Control)tabs.TabPages[i]).Visible = i == selected;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            ShowSelectedPage(this);
        }

        protected override void SetVisibleCore(bool value)
        {
            _shown = value;
            base.SetVisibleCore(value);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectedTabChanged != null) SelectedTabChanged(this, e);
            Invalidate();
        }

        private bool HasCloseMark(int index)
        {
            return _canCloseTabs && (_closeBox != CloseBoxPositionEnum.Active || index == SelectedIndex);
        }

        private Rectangle CloseMarkBounds(int index)
        {
            Rectangle r = GetTabRect(index);
            return new Rectangle(r.Right - CloseMark - 2, r.Top + (r.Height - CloseMark) / 2, CloseMark, CloseMark);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0 || e.Index >= TabPages.Count) return;
            C1DockingTabPage page = TabPages[e.Index];
            bool selected = e.Index == SelectedIndex;
            Color color = selected && !page.TabForeColorSelected.IsEmpty ? page.TabForeColorSelected
                : !page.TabForeColor.IsEmpty ? page.TabForeColor : ForeColor;
            Rectangle r = GetTabRect(e.Index);
            if (HasCloseMark(e.Index)) r.Width -= CloseMark;
            using (Font font = selected && SelectedTabBold ? new Font(Font, FontStyle.Bold) : null)
                TextRenderer.DrawText(e.Graphics, page.Text, font ?? Font, r, color,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (HasCloseMark(e.Index))
            {
                Rectangle x = CloseMarkBounds(e.Index);
                x.Inflate(-4, -4);
                using (Pen pen = new Pen(color, 1.5f))
                {
                    e.Graphics.DrawLine(pen, x.Left, x.Top, x.Right, x.Bottom);
                    e.Graphics.DrawLine(pen, x.Right, x.Top, x.Left, x.Bottom);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_canCloseTabs) return;
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (!GetTabRect(i).Contains(e.Location)) continue;
                if (e.Button == MouseButtons.Middle || (e.Button == MouseButtons.Left && HasCloseMark(i) && CloseMarkBounds(i).Contains(e.Location)))
                    Close(TabPages[i]);
                return;
            }
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c)) yield return d;
            }
        }

        public static void SaveLayout(Form form, Stream stream)
        {
            SaveLayout(form, stream, new string[0]);
        }

        /// <summary>
        /// Writes one C1DockingTabReflector element per docking tab in the form (its Name, shown state, selected
        /// page, the pages by name and the size of the panel that holds it). The names argument is not used.
        /// </summary>
        public static void SaveLayout(Form form, Stream stream, string[] names)
        {
            XElement root = new XElement("DockingLayout");
            foreach (C1DockingTab tab in Descendants(form).OfType<C1DockingTab>())
            {
                XElement pages = new XElement("Pages", tab.TabPages.Select(p => new XElement("Page", p.Name)));
                root.Add(new XElement("C1DockingTabReflector",
                    new XElement("Name", tab.Name),
                    new XElement("Visible", tab.Visible),
                    new XElement("SelectedIndex", tab.SelectedIndex),
                    new XElement("ParentWidth", tab.Parent != null ? tab.Parent.Width : tab.Width),
                    new XElement("ParentHeight", tab.Parent != null ? tab.Parent.Height : tab.Height),
                    pages));
            }
            new XDocument(root).Save(stream);
        }

        /// <summary>
        /// Puts each saved docking tab of the form back as saved: its pages (moved from wherever they are in the
        /// form, pages left out of the saved list are taken off), selected page, shown state and panel size.
        /// </summary>
        public static void RestoreLayout(Form form, string fileName)
        {
            XElement root = XDocument.Load(fileName).Root;
            List<C1DockingTab> tabs = Descendants(form).OfType<C1DockingTab>().ToList();
            foreach (XElement reflector in root.Elements("C1DockingTabReflector"))
            {
                C1DockingTab tab = tabs.FirstOrDefault(t => t.Name == (string)reflector.Element("Name"));
                if (tab == null) continue;
                List<C1DockingTabPage> allPages = tabs.SelectMany(t => t.TabPages).ToList();
                List<C1DockingTabPage> saved = reflector.Element("Pages").Elements("Page")
                    .Select(n => allPages.FirstOrDefault(p => p.Name == n.Value)).Where(p => p != null).ToList();
                foreach (C1DockingTabPage page in tab.TabPages.ToList())
                    if (!saved.Contains(page)) tab.TabPages.Remove(page);
                for (int i = 0; i < saved.Count; i++)
                {
                    C1DockingTab owner = saved[i].Parent as C1DockingTab;
                    if (owner == tab && tab.TabPages.IndexOf(saved[i]) == i) continue;
                    if (owner != null) owner.TabPages.Remove(saved[i]);
                    tab.TabPages.Insert(Math.Min(i, tab.TabPages.Count), saved[i]);
                }
                int selected = (int)reflector.Element("SelectedIndex");
                if (selected < tab.TabPages.Count) tab.SelectedIndex = selected;
                if (tab.Parent is C1CommandDock)
                {
                    tab.Parent.Width = (int)reflector.Element("ParentWidth");
                    tab.Parent.Height = (int)reflector.Element("ParentHeight");
                }
                tab.Visible = (bool)reflector.Element("Visible");
            }
        }
    }
}

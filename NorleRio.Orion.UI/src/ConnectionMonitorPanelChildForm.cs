/*
 * Shows a docked, owner-drawn list of registered printers with a context menu, plus a closeable
 * log tab for each printer connection, and runs printer operations for the rest of the UI. Most
 * printer operations build an ordered list of PrinterConnectionModel.PrinterJob objects and pass
 * it to one of the Execute*PrinterJobs methods. Those methods run the list in a modal monitor form
 * and return true only when the monitor reports Success; callers then often read job Output by
 * position. Rows follow the PrinterManager through its change events, and follow each connection
 * through per-printer handlers that are attached when a row is added and detached when it is
 * removed. Events that can arrive off the UI thread are posted back with BeginInvoke before they
 * touch controls. PlugIn must receive a PrinterManager before the list or any menu action is used,
 * and UnPlugIn reverses the subscriptions and disposes the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

using C1.Win.C1Command;

namespace NorleRio.Orion.UI
{
    public class ConnectionMonitorPanelChildForm : Form, IPluginPanelChild, IPrinterConnectionPanel
    {
        #region WinForm Designer generated code

        /// <summary>
        /// Column positions in printerListView, in the same order as the headers added in
        /// InitializeComponent. The row code, the serial-number lookup in GetCurrentSelectedPrinter
        /// and PrinterListItemComparer all index SubItems with these, so reordering the headers
        /// means changing these values as well. The stored sort setting holds these indexes plus
        /// one; see _lastClickedColumn.
        /// </summary>
        private const int StatusIconColumnIndex = 0;
        private const int PrinterNameColumnIndex = 1;
        private const int PrinterSerialNoColumnIndex = 2;
        private const int IpAddressColumnIndex = 3;
        private const int PrinterTypeColumnIndex = 4;
        private const int PrintheadTypeColumnIndex = 5;
        private const int PrinterHeadsColumnIndex = 6;
        private const int PrinterJetsColumnIndex = 7;
        private const int ProductionCounterColumnIndex = 8;
        private const int InkLevelColumnIndex = 9;
        private const int LastConnectedTimeColumnIndex = 10;

        /// <summary>
        /// Holds the two image lists and the context menu, which are constructed with it, so
        /// Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components only on an explicit dispose, then lets the base Form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: a bottom-aligned docking tab control whose first page holds
        /// the printer list, and a context menu. The list shows check boxes driven by
        /// printerStateImageList (keys none and execution) and small icons from
        /// printerStatusImageList (connectedPrinter, onlinePrinter, offlinePrinter,
        /// virtualPrinter). GetPrinterStateImageIndex and GetPrinterImageKey return exactly these
        /// indexes and keys. Texts and column sizes come from the form resources, which
        /// Host_LanguageChangedEventHandler applies again later. OwnerDraw is on, so the
        /// DrawSubItem and DrawColumnHeader handlers must stay wired for the list to paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionMonitorPanelChildForm));
            this.printerStateImageList = new System.Windows.Forms.ImageList(this.components);
            this.printerListTabPage = new C1.Win.C1Command.C1DockingTabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.printerListView = new System.Windows.Forms.ListView();
            this.statusIconColumn = new System.Windows.Forms.ColumnHeader();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.serialNoColumn = new System.Windows.Forms.ColumnHeader();
            this.ipColumn = new System.Windows.Forms.ColumnHeader();
            this.printerTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.headTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.headsColumn = new System.Windows.Forms.ColumnHeader();
            this.jetsColumn = new System.Windows.Forms.ColumnHeader();
            this.productionCounterColumn = new System.Windows.Forms.ColumnHeader();
            this.inkLevelColumn = new System.Windows.Forms.ColumnHeader();
            this.lastConnectedColumn = new System.Windows.Forms.ColumnHeader();
            this.printerStatusImageList = new System.Windows.Forms.ImageList(this.components);
            this.printerContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.connectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurePrinterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startPrintingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopPrintingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startOperatorModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.changePrinterTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removePrinterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllUnreferencedPrintersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.physicalPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.registerPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshPrinterIPAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.communicationLogMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerExplorerDockingTab = new C1.Win.C1Command.C1DockingTab();
            this.printerListTabPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.printerContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printerExplorerDockingTab)).BeginInit();
            this.printerExplorerDockingTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // printerStateImageList
            // 
            this.printerStateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printerStateImageList.ImageStream")));
            this.printerStateImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.printerStateImageList.Images.SetKeyName(0, "none");
            this.printerStateImageList.Images.SetKeyName(1, "execution");
            // 
            // printerListTabPage
            // 
            this.printerListTabPage.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.printerListTabPage, "printerListTabPage");
            this.printerListTabPage.Name = "printerListTabPage";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.printerListView, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // printerListView
            // 
            this.printerListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.printerListView.CheckBoxes = true;
            this.printerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.statusIconColumn,
            this.nameColumn,
            this.serialNoColumn,
            this.ipColumn,
            this.printerTypeColumn,
            this.headTypeColumn,
            this.headsColumn,
            this.jetsColumn,
            this.productionCounterColumn,
            this.inkLevelColumn,
            this.lastConnectedColumn});
            resources.ApplyResources(this.printerListView, "printerListView");
            this.printerListView.FullRowSelect = true;
            this.printerListView.GridLines = true;
            this.printerListView.HideSelection = false;
            this.printerListView.MultiSelect = false;
            this.printerListView.Name = "printerListView";
            this.printerListView.OwnerDraw = true;
            this.printerListView.SmallImageList = this.printerStatusImageList;
            this.printerListView.StateImageList = this.printerStateImageList;
            this.printerListView.UseCompatibleStateImageBehavior = false;
            this.printerListView.View = System.Windows.Forms.View.Details;
            this.printerListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.printerListView_ColumnClick);
            this.printerListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.printerListView_ItemCheck);
            this.printerListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.printerListView_ItemDrag);
            this.printerListView.SelectedIndexChanged += new System.EventHandler(this.printerListView_SelectedIndexChanged);
            this.printerListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.printerListView_KeyUp);
            this.printerListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.printerListView_MouseDoubleClick);
            this.printerListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.printerListView_MouseDown);
            this.printerListView.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.printerListView_DrawSubItem);
            this.printerListView.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.printerListView_DrawColumnHeader);
            // 
            // statusIconColumn
            // 
            resources.ApplyResources(this.statusIconColumn, "statusIconColumn");
            // 
            // nameColumn
            // 
            resources.ApplyResources(this.nameColumn, "nameColumn");
            // 
            // serialNoColumn
            // 
            resources.ApplyResources(this.serialNoColumn, "serialNoColumn");
            // 
            // ipColumn
            // 
            resources.ApplyResources(this.ipColumn, "ipColumn");
            // 
            // printerTypeColumn
            // 
            resources.ApplyResources(this.printerTypeColumn, "printerTypeColumn");
            // 
            // headTypeColumn
            // 
            resources.ApplyResources(this.headTypeColumn, "headTypeColumn");
            // 
            // headsColumn
            // 
            resources.ApplyResources(this.headsColumn, "headsColumn");
            // 
            // jetsColumn
            // 
            resources.ApplyResources(this.jetsColumn, "jetsColumn");
            // 
            // productionCounterColumn
            // 
            resources.ApplyResources(this.productionCounterColumn, "productionCounterColumn");
            // 
            // inkLevelColumn
            // 
            resources.ApplyResources(this.inkLevelColumn, "inkLevelColumn");
            // 
            // lastConnectedColumn
            // 
            resources.ApplyResources(this.lastConnectedColumn, "lastConnectedColumn");
            // 
            // printerStatusImageList
            // 
            this.printerStatusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printerStatusImageList.ImageStream")));
            this.printerStatusImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.printerStatusImageList.Images.SetKeyName(0, "connectedPrinter");
            this.printerStatusImageList.Images.SetKeyName(1, "onlinePrinter");
            this.printerStatusImageList.Images.SetKeyName(2, "offlinePrinter");
            this.printerStatusImageList.Images.SetKeyName(3, "virtualPrinter");
            // 
            // printerContextMenu
            // 
            this.printerContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectMenuItem,
            this.disconnectMenuItem,
            this.configurePrinterMenuItem,
            this.startPrintingMenuItem,
            this.stopPrintingMenuItem,
            this.startOperatorModeToolStripMenuItem,
            this.separator1,
            this.changePrinterTypeToolStripMenuItem,
            this.removePrinterMenuItem,
            this.removeAllUnreferencedPrintersToolStripMenuItem,
            this.physicalPrinterToolStripMenuItem,
            this.separator2,
            this.registerPrinterToolStripMenuItem,
            this.refreshPrinterIPAddressToolStripMenuItem,
            this.separator3,
            this.communicationLogMenuItem});
            this.printerContextMenu.Name = "printerContextMenu";
            resources.ApplyResources(this.printerContextMenu, "printerContextMenu");
            this.printerContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.printerContextMenu_Opening);
            // 
            // connectMenuItem
            // 
            this.connectMenuItem.Name = "connectMenuItem";
            resources.ApplyResources(this.connectMenuItem, "connectMenuItem");
            this.connectMenuItem.Click += new System.EventHandler(this.connectMenuItem_Click);
            // 
            // disconnectMenuItem
            // 
            this.disconnectMenuItem.Name = "disconnectMenuItem";
            resources.ApplyResources(this.disconnectMenuItem, "disconnectMenuItem");
            this.disconnectMenuItem.Click += new System.EventHandler(this.disconnectMenuItem_Click);
            // 
            // configurePrinterMenuItem
            // 
            this.configurePrinterMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.ConfigurePrinter_24;
            resources.ApplyResources(this.configurePrinterMenuItem, "configurePrinterMenuItem");
            this.configurePrinterMenuItem.Name = "configurePrinterMenuItem";
            this.configurePrinterMenuItem.Click += new System.EventHandler(this.configurePrinterMenuItem_Click);
            // 
            // startPrintingMenuItem
            // 
            this.startPrintingMenuItem.Name = "startPrintingMenuItem";
            resources.ApplyResources(this.startPrintingMenuItem, "startPrintingMenuItem");
            this.startPrintingMenuItem.Click += new System.EventHandler(this.startPrintingMenuItem_Click);
            // 
            // stopPrintingMenuItem
            // 
            this.stopPrintingMenuItem.Name = "stopPrintingMenuItem";
            resources.ApplyResources(this.stopPrintingMenuItem, "stopPrintingMenuItem");
            this.stopPrintingMenuItem.Click += new System.EventHandler(this.stopPrintingMenuItem_Click);
            // 
            // startOperatorModeToolStripMenuItem
            // 
            this.startOperatorModeToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.OperatorMode_24;
            resources.ApplyResources(this.startOperatorModeToolStripMenuItem, "startOperatorModeToolStripMenuItem");
            this.startOperatorModeToolStripMenuItem.Name = "startOperatorModeToolStripMenuItem";
            this.startOperatorModeToolStripMenuItem.Click += new System.EventHandler(this.startOperatorModeToolStripMenuItem_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            resources.ApplyResources(this.separator1, "separator1");
            // 
            // changePrinterTypeToolStripMenuItem
            // 
            this.changePrinterTypeToolStripMenuItem.Name = "changePrinterTypeToolStripMenuItem";
            resources.ApplyResources(this.changePrinterTypeToolStripMenuItem, "changePrinterTypeToolStripMenuItem");
            this.changePrinterTypeToolStripMenuItem.Click += new System.EventHandler(this.changePrinterTypeToolStripMenuItem_Click);
            // 
            // removePrinterMenuItem
            // 
            this.removePrinterMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Delete_24;
            resources.ApplyResources(this.removePrinterMenuItem, "removePrinterMenuItem");
            this.removePrinterMenuItem.Name = "removePrinterMenuItem";
            this.removePrinterMenuItem.Click += new System.EventHandler(this.removePrinterMenuItem_Click);
            // 
            // removeAllUnreferencedPrintersToolStripMenuItem
            // 
            this.removeAllUnreferencedPrintersToolStripMenuItem.Name = "removeAllUnreferencedPrintersToolStripMenuItem";
            resources.ApplyResources(this.removeAllUnreferencedPrintersToolStripMenuItem, "removeAllUnreferencedPrintersToolStripMenuItem");
            this.removeAllUnreferencedPrintersToolStripMenuItem.Click += new System.EventHandler(this.removeAllUnreferencedPrintersToolStripMenuItem_Click);
            // 
            // physicalPrinterToolStripMenuItem
            // 
            this.physicalPrinterToolStripMenuItem.Name = "physicalPrinterToolStripMenuItem";
            resources.ApplyResources(this.physicalPrinterToolStripMenuItem, "physicalPrinterToolStripMenuItem");
            this.physicalPrinterToolStripMenuItem.Click += new System.EventHandler(this.physicalPrinterToolStripMenuItem_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            resources.ApplyResources(this.separator2, "separator2");
            // 
            // registerPrinterToolStripMenuItem
            // 
            this.registerPrinterToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.RegisterPrinter_24;
            resources.ApplyResources(this.registerPrinterToolStripMenuItem, "registerPrinterToolStripMenuItem");
            this.registerPrinterToolStripMenuItem.Name = "registerPrinterToolStripMenuItem";
            this.registerPrinterToolStripMenuItem.Click += new System.EventHandler(this.registerPrinterToolStripMenuItem_Click);
            // 
            // refreshPrinterIPAddressToolStripMenuItem
            // 
            this.refreshPrinterIPAddressToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Refresh_24;
            resources.ApplyResources(this.refreshPrinterIPAddressToolStripMenuItem, "refreshPrinterIPAddressToolStripMenuItem");
            this.refreshPrinterIPAddressToolStripMenuItem.Name = "refreshPrinterIPAddressToolStripMenuItem";
            this.refreshPrinterIPAddressToolStripMenuItem.Click += new System.EventHandler(this.refreshPrinterIPAddressToolStripMenuItem_Click);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            resources.ApplyResources(this.separator3, "separator3");
            // 
            // communicationLogMenuItem
            // 
            this.communicationLogMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.CommLog_24;
            resources.ApplyResources(this.communicationLogMenuItem, "communicationLogMenuItem");
            this.communicationLogMenuItem.Name = "communicationLogMenuItem";
            this.communicationLogMenuItem.Click += new System.EventHandler(this.communicationLogMenuItem_Click);
            // 
            // printerExplorerDockingTab
            // 
            this.printerExplorerDockingTab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.printerExplorerDockingTab.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.printerExplorerDockingTab.CloseBox = C1.Win.C1Command.CloseBoxPositionEnum.Active;
            this.printerExplorerDockingTab.Controls.Add(this.printerListTabPage);
            resources.ApplyResources(this.printerExplorerDockingTab, "printerExplorerDockingTab");
            this.printerExplorerDockingTab.KeepClosedPages = false;
            this.printerExplorerDockingTab.Name = "printerExplorerDockingTab";
            this.printerExplorerDockingTab.TabsSpacing = -1;
            this.printerExplorerDockingTab.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.printerExplorerDockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Office2007Silver;
            this.printerExplorerDockingTab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Silver;
            this.printerExplorerDockingTab.SelectedTabChanged += new System.EventHandler(this.printerExplorerDockingTab_SelectedTabChanged);
            this.printerExplorerDockingTab.TabPageClosing += new C1.Win.C1Command.TabPageCancelEventHandler(this.printerExplorerDockingTab_TabPageClosing);
            // 
            // ConnectionMonitorPanelChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.printerExplorerDockingTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionMonitorPanelChildForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ConnectionMonitorPanelChildForm_Load);
            this.ClientSizeChanged += new System.EventHandler(this.ConnectionMonitorPanelChildForm_ClientSizeChanged);
            this.printerListTabPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.printerContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.printerExplorerDockingTab)).EndInit();
            this.printerExplorerDockingTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        
        #region Fields

        /// <summary>
        /// The two image lists feed different slots of each row: this one feeds StateImageIndex
        /// (idle or running a job), and printerStatusImageList feeds ImageKey (connection state).
        /// </summary>
        private ImageList printerStateImageList;
        private C1DockingTabPage printerListTabPage;
        private ListView printerListView;
        private ColumnHeader statusIconColumn;
        private ColumnHeader nameColumn;
        private ColumnHeader serialNoColumn;
        private ColumnHeader ipColumn;
        private ColumnHeader printerTypeColumn;
        private ColumnHeader headTypeColumn;
        private ColumnHeader headsColumn;
        private ColumnHeader jetsColumn;
        private ColumnHeader lastConnectedColumn;
        private C1DockingTab printerExplorerDockingTab;
        private ColumnHeader inkLevelColumn;
        private ColumnHeader productionCounterColumn;
        private TableLayoutPanel tableLayoutPanel1;
        private ContextMenuStrip printerContextMenu;
        private ToolStripMenuItem connectMenuItem;
        private ToolStripMenuItem disconnectMenuItem;
        private ToolStripSeparator separator1;
        private ToolStripMenuItem configurePrinterMenuItem;
        private ToolStripSeparator separator2;
        private ToolStripMenuItem removePrinterMenuItem;
        private ToolStripSeparator separator3;
        private ToolStripMenuItem communicationLogMenuItem;
        private ToolStripMenuItem registerPrinterToolStripMenuItem;
        private ToolStripMenuItem refreshPrinterIPAddressToolStripMenuItem;
        private ToolStripMenuItem changePrinterTypeToolStripMenuItem;
        private ImageList printerStatusImageList;
        private ToolStripMenuItem startPrintingMenuItem;
        private ToolStripMenuItem stopPrintingMenuItem;
        private ToolStripMenuItem removeAllUnreferencedPrintersToolStripMenuItem;
        private ToolStripMenuItem startOperatorModeToolStripMenuItem;
        private ToolStripMenuItem physicalPrinterToolStripMenuItem;
        /// <summary>
        /// Set from the PlugIn arguments when a DocumentContainer is among them.
        /// </summary>
        private DocumentContainer _mdiContainer;

        /// <summary>
        /// Starts at 500. Initialize replaces it with the MAXLINES property of a passed
        /// PropertyList, using Host.Settings.LogLines as the fallback value.
        /// </summary>
        private int _maxLines = 500;
        /// <summary>
        /// The printer store that the list mirrors. It stays null until Initialize finds a
        /// PrinterManager in the arguments, and the menu and list handlers expect it to be set.
        /// </summary>
        private PrinterManager _dataManager = null;
        /// <summary>
        /// Receives configure requests from a double-click and from the Configure menu item.
        /// </summary>
        private IPrintNodePanel _printNodePanel = null;

        #endregion

        /// <summary>
        /// Stays false until the Load event. Until then rows are filled without asking connections
        /// or the detector for state, so every non-virtual printer shows as offline and idle.
        /// </summary>
        private bool _formLoaded = false;
        /// <summary>
        /// True only while the code itself changes a row's StateImageIndex.
        /// printerListView_ItemCheck lets a check change through only while this is set.
        /// </summary>
        private bool _itemCheckWasFromProgramCode = false;
        /// <summary>
        /// Decides whether connection-initialization errors are shown and whether the log tab stays
        /// open while a connection initializes. EnableConnectionInitializeErrorMessage swaps it.
        /// </summary>
        private bool _enableLocatePrinterErrorMessage = true;

        #region Constructor

        /// <summary>
        /// Only builds the controls. The list stays empty and nothing is subscribed until PlugIn
        /// passes in a PrinterManager.
        /// </summary>
        public ConnectionMonitorPanelChildForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once before the form first shows. The theme handler is called directly with null
        /// arguments so the docking tab takes the current styles. _formLoaded is set only after
        /// that, so rows refreshed from then on query live connection and detector state.
        /// </summary>
        private void ConnectionMonitorPanelChildForm_Load(object sender, EventArgs e)
        {
            // fix flicker
            GeneralUtility.SetControlDoubleBuffered(printerListView);

            // to have the two settings to take effect
            Host_PaintThemeChanged(null, null);

            _formLoaded = true;
        }

        /// <summary>
        /// Re-fits the column widths whenever the panel is resized, but only while the list is
        /// visible, so not while another tab hides it.
        /// </summary>
        private void ConnectionMonitorPanelChildForm_ClientSizeChanged(object sender, EventArgs e)
        {
            if (printerListView.Visible)
            {
                AutoResizePrinterListColumns();
            }
        }
        #endregion

        #region Handle printer list

        /// <summary>
        /// The check boxes only display state. With CheckBoxes on, changing a row's StateImageIndex
        /// can raise this event. When the code makes the change the flag is set and the new value
        /// stands. Any other change, such as a user click on the box, is undone by putting the
        /// current value back.
        /// </summary>
        private void printerListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!_itemCheckWasFromProgramCode)
            {
                e.NewValue = e.CurrentValue;
            }
        }

        /// <summary>
        /// Acts like the Configure menu item on the selected row; with no selection it does
        /// nothing.
        /// </summary>
        private void printerListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            configurePrinterMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Attaches the context menu to the list only while a row is selected.
        /// printerListView_MouseDown also shows the menu over empty space, so Register and Refresh
        /// stay reachable.
        /// </summary>
        private void printerListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (printerListView.SelectedItems.Count > 0)
            {
                printerListView.ContextMenuStrip = printerContextMenu;
            }
            else
            {
                printerListView.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Starts a copy drag-and-drop whose data is the PrinterModel itself, so drop targets
        /// receive the model rather than the row text.
        /// </summary>
        private void printerListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null)
            {
                DoDragDrop(printer, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// A bare Delete key removes the selected printer through the same path as the menu item,
        /// including the in-use check and the confirmation. Delete pressed with Shift, Ctrl or Alt
        /// is ignored.
        /// </summary>
        private void printerListView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.None &&
                e.KeyCode == Keys.Delete)
            {
                removePrinterMenuItem_Click(sender, null);
            }
        }

        /// <summary>
        /// With OwnerDraw on, the icon column paints its background first. Every cell, that one
        /// included, then falls back to default drawing.
        /// </summary>
        private void printerListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.DrawBackground();
            }
            e.DrawDefault = true;
        }

        /// <summary>
        /// Headers use the system drawing; the handler is needed only because OwnerDraw is on.
        /// </summary>
        private void printerListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// int.MaxValue means the sort has not yet been read from the settings; SortPrinterList
        /// replaces it on first use.
        /// </summary>
        private int _lastClickedColumn = int.MaxValue; // positive for increasing, negative for decreasing

        /// <summary>
        /// Encodes the sort as one signed number: column index plus one, positive for ascending and
        /// negative for descending. Clicking column 3 (IP address) gives 4. Clicking it again while
        /// the value is 4 or -4 flips the sign, so repeated clicks give 4, -4, 4. Clicking a
        /// different column starts it ascending. A null argument keeps the current value and just
        /// saves and applies it again. The value is stored under the form and list names so
        /// SortPrinterList can read it back.
        /// </summary>
        private void printerListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int preferedSortedColumn = -1;
            if (e != null)
            {           
                preferedSortedColumn = (e.Column + 1);
                if (_lastClickedColumn == preferedSortedColumn || _lastClickedColumn == -preferedSortedColumn)
                        _lastClickedColumn = -_lastClickedColumn;
                else _lastClickedColumn = preferedSortedColumn;
            }

            Host.Settings.SetFormListViewSortColumn(this.Name, printerListView.Name, _lastClickedColumn);
            SortPrinterList();
        }

        /// <summary>
        /// Applies the stored sort, reading it from the settings on the first call. The absolute
        /// value is used only when it lies between 1 and the column count (11); 0 or a larger stale
        /// value leaves the sorter unchanged. For -5 the comparer gets column 4 (printer type) in
        /// descending order, and the header arrow is set to match through User32Api. Assigning a
        /// new ListViewItemSorter makes the ListView sort at once, which is also how rows are
        /// resorted after updates.
        /// </summary>
        private void SortPrinterList()
        {
            if (_lastClickedColumn == int.MaxValue)
            {
                _lastClickedColumn = Host.Settings.GetFormListViewSortColumn(this.Name, printerListView.Name);
            }
            int sortColumnActualIndex = Math.Abs(_lastClickedColumn);
            if (sortColumnActualIndex >= StatusIconColumnIndex + 1 &&
                sortColumnActualIndex <= printerListView.Columns.Count)
            {
                bool increasing = (_lastClickedColumn > 0);
                printerListView.ListViewItemSorter = new PrinterListItemComparer(sortColumnActualIndex - 1, increasing);
                User32Api.SetListViewSortOrder(printerListView, sortColumnActualIndex - 1, (increasing ? SortOrder.Ascending : SortOrder.Descending));

            }
        }

        #endregion    

        #region Right-Click Menu

        /// <summary>
        /// Finds the model behind the selected row by reading its serial-number cell and passing
        /// that text to _dataManager.GetItem; it does not use the row's Tag. Returns null when no
        /// row is selected or the manager has no match. Every menu action starts here, so the
        /// selection at click time decides which printer is acted on.
        /// </summary>
        private PrinterModel GetCurrentSelectedPrinter()
        {
            PrinterModel printer = null;
            if (printerListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = printerListView.SelectedItems[0];
                string printerId = lvi.SubItems[PrinterSerialNoColumnIndex].Text;
                printer = _dataManager.GetItem(printerId);
            }
            return printer;
        }

        /// <summary>
        /// A right-click over empty space clears the selection first, so the Opening handler sees
        /// no printer and disables the printer-specific items. The menu then opens at the click
        /// point whether or not a row was hit.
        /// </summary>
        private void printerListView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListViewHitTestInfo info = printerListView.HitTest(e.Location);
                if (info.Item == null) printerListView.SelectedItems.Clear();
                printerContextMenu.Show(printerListView, e.Location);
            }
        }

        /// <summary>
        /// Recomputes every item each time the menu opens, from the selected printer and its live
        /// connection. Connection state is only asked of printers that are neither virtual nor
        /// temporary; for all others connected stays false. Connect and Disconnect are hidden
        /// unless the ShowConnectDisconnect setting is on or Shift is held while the menu opens.
        /// For example, a connected physical printer gets Connect disabled, Disconnect enabled and
        /// Remove disabled, because removal requires the printer to be disconnected.
        /// </summary>
        private void printerContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            bool connected = false;
            if (printer != null && !printer.IsVirtual && !printer.IsTemporary)
            {
                connected = printer.PrinterConnection.IsConnected();
            }

            bool shiftKeyPressed = Host.IsShiftKeyPressed();
            connectMenuItem.Visible = Host.Settings.ShowConnectDisconnect ? true : shiftKeyPressed;
            disconnectMenuItem.Visible = Host.Settings.ShowConnectDisconnect ? true : shiftKeyPressed;
            connectMenuItem.Enabled = printer != null && !printer.IsTemporary && !connected;
            disconnectMenuItem.Enabled = connected;
            configurePrinterMenuItem.Enabled = (printer != null);
            startOperatorModeToolStripMenuItem.Enabled = printer != null && !printer.IsVirtual && !printer.IsTemporary;
            changePrinterTypeToolStripMenuItem.Enabled = (printer != null);
            removePrinterMenuItem.Enabled = printer != null && !connected;
            refreshPrinterIPAddressToolStripMenuItem.Enabled = printerListView.Items.Count > 0;
            communicationLogMenuItem.Enabled = printer != null && !printer.IsVirtual && !printer.IsTemporary;
            // Checked when a log tab for this connection is currently in the docking tab, so
            // clicking the item closes that tab, and otherwise opens one.
            communicationLogMenuItem.Checked = (printer != null && GetConnectionTabPage(printer.PrinterConnection) != null);

            // Checks every printer against the print nodes each time the menu opens. Bulk removal
            // is enabled only when at least one printer is neither temporary nor used by a print
            // node.
            IList<PrinterModel> unreferencedPrinterList = GetUnreferencedPrinterList();
            removeAllUnreferencedPrintersToolStripMenuItem.Enabled = unreferencedPrinterList.Count > 0;

            // Appears only for a virtual printer that PrinterTypeManager does not class as a real
            // virtual printer. Its check mark shows !IsVirtual, so whenever the item is visible it
            // is unchecked.
            physicalPrinterToolStripMenuItem.Visible = (printer != null && printer.IsVirtual &&
                                                        !PrinterTypeManager.IsRealVirtualPrinter(printer));
            physicalPrinterToolStripMenuItem.Checked = (printer != null && !printer.IsVirtual);
        }

        /// <summary>
        /// Opens the printer editor on the selected printer. On confirmation the edited copy is
        /// written back through _dataManager.UpdateItem with true as the second argument. The write
        /// happens only when a stored, non-temporary printer with the edited Id exists and
        /// IsSafeToUpdatePrinterInfo on the print node panel returns true. Otherwise the panel's
        /// warning text is shown and nothing is stored.
        /// </summary>
        private void changePrinterTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null)
            {
                using (var form = new PrinterEditorForm())
                {
                    form.SetData(printer);
                    if (form.EditDataUI(this, _dataManager))
                    {
                        PrinterModel editedPrinter = form.GetData() as PrinterModel;
                        PrinterModel existingPrinter = _dataManager.GetItem(editedPrinter.Id);
                        if (existingPrinter != null && !existingPrinter.IsTemporary)
                        {
                            string warningMessage;
                            if (Host.PrintNodePanelInstance.IsSafeToUpdatePrinterInfo(editedPrinter, out warningMessage))
                            {
                                _dataManager.UpdateItem(editedPrinter, true);
                            }
                            else
                            {
                                GeneralUtility.ShowWarning(this, warningMessage, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the registration dialog with no printers preselected.
        /// </summary>
        private void registerPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegisterPrinters(null);
        }

        /// <summary>
        /// Stops at once when IsNICAvailable returns false. The IP update is called directly on the
        /// UI thread under a wait cursor, and the information message follows it without checking
        /// any result.
        /// </summary>
        private void refreshPrinterIPAddressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PrinterDetectorProgressMonitorForm.IsNICAvailable(this, true)) return;

            Cursor.Current = Cursors.WaitCursor;
            _dataManager.UpdateOnlinePrintersIPAddress(-1, false, CommunicationTimeout.MulticastTimeout);
            Cursor.Current = Cursors.Default;

            GeneralUtility.ShowInformation(this, "PRINTERLIST_INFO_REFRESHIPADDRESS".GetResourceString(), null);
        }

        /// <summary>
        /// Removes the selected printer with the confirmation prompt and a document save.
        /// UnRegisterPrinter still refuses when a print node uses the printer.
        /// </summary>
        private void removePrinterMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null)
            {
                UnRegisterPrinter(printer.Id, false, true);
            }
        }

        /// <summary>
        /// Starts from a copy of all stored printers and walks it from the end, so RemoveAt never
        /// shifts an index that has yet to be visited. A printer stays only when it is not
        /// temporary and no print node uses it. With A (used by a node), B and C (temporary), the
        /// result is just B.
        /// </summary>
        private IList<PrinterModel> GetUnreferencedPrinterList()
        {
            List<PrinterModel> unreferencedPrinterList = new List<PrinterModel>();
            unreferencedPrinterList.AddRange(_dataManager.Printers);
            PrintNodeManager printNodeManager = Host.PrintNodeManagerInstance;
            for (int i = unreferencedPrinterList.Count - 1; i >= 0; i--)
            {
                var printer = unreferencedPrinterList[i];
                if (printer.IsTemporary ||
                    Host.PrintNodeManagerInstance.GetPrinterInUseByPrintNodeList(printer.Id).Count > 0)
                {
                    unreferencedPrinterList.RemoveAt(i);
                }
            }
            return unreferencedPrinterList;
        }

        /// <summary>
        /// Lists all names in one confirmation prompt and, on Yes, removes each printer with its
        /// own prompt skipped. Only the last call saves the document: for three printers saveDoc
        /// goes false, false, true, so the document is written once after all removals.
        /// </summary>
        private void removeAllUnreferencedPrintersToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            var unreferencedPrinterList = GetUnreferencedPrinterList();
            if (unreferencedPrinterList.Count > 0)
            {
                StringBuilder namesList = new StringBuilder();
                foreach (var printer in unreferencedPrinterList)
                {
                    if (namesList.Length > 0) namesList.Append("\n");
                    namesList.Append("* " + printer.DisplayInfoName);
                }
                string warningMessage = "PRINTERLIST_WARNING_REMOVEALLUNREFPRINTERS".GetResourceString(namesList.ToString());
                if (GeneralUtility.YesToPrompt(this, warningMessage, true))
                {
                    bool saveDoc;
                    for (int i = 0; i < unreferencedPrinterList.Count; i++)
                    {
                        saveDoc = (i == unreferencedPrinterList.Count - 1);
                        UnRegisterPrinter(unreferencedPrinterList[i].Id, true, saveDoc);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a virtual printer into a physical one in place by clearing IsVirtual on the stored
        /// model and refreshing its row. Nothing is sent to the printer.
        /// </summary>
        private void physicalPrinterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null &&
                printer.IsVirtual)
            {
                printer.IsVirtual = false;
                UpdatePrinterItem(printer);
            }
        }

        /// <summary>
        /// Hands the selected printer to the print node panel, which holds the configuration UI.
        /// </summary>
        private void configurePrinterMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null)
            {
                _printNodePanel.ConfigurePrinter(printer);
            }
        }

        /// <summary>
        /// The connection is checked again at click time, so an already connected printer is left
        /// alone. The one-argument overload also synchronizes the configuration file.
        /// </summary>
        private void connectMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null && !printer.PrinterConnection.IsConnected())
            {
                ConnectToPrinter(printer);
            }
        }

        /// <summary>
        /// Disconnects only when the connection reports itself connected at click time.
        /// </summary>
        private void disconnectMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null && printer.PrinterConnection.IsConnected())
            {
                DisconnectFromPrinter(printer);
            }
        }
        #endregion

        #region Printer operation

        /// <summary>
        /// Asks the user to confirm an operation on the selected printer and returns true only for
        /// Yes. For a virtual printer the prompt uses the virtual-printer warning text instead of
        /// operationResourceName. Both texts receive the display name and extraParam as format
        /// arguments. With no selection it returns false without prompting.
        /// </summary>
        protected bool ConfirmOnPrinterOperation(string operationResourceName, object extraParam = null)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null)
            {
                string message = null;
                if (printer.IsVirtual)
                {
                    message = ("PRINTNODEPANEL_WARNING_CONNECTTOVIRTUALPRINTER"
                        .GetResourceString(printer.DisplayInfoName, extraParam));
                }
                else
                {
                    message = (operationResourceName.GetResourceString(printer.DisplayInfoName, extraParam));
                }

                return GeneralUtility.YesToPrompt(this, message, true);
            }
            return false;
        }

        /// <summary>
        /// The selection is read again after the prompt, and the job runs only when a printer is
        /// still selected.
        /// </summary>
        private void startPrintingMenuItem_Click(object sender, EventArgs e)
        {
            if (ConfirmOnPrinterOperation("PRINTERJOB_WARNING_STARTPRINTING"))
            {
                PrinterModel printer = GetCurrentSelectedPrinter();
                if (printer != null)
                    StartPrinting(printer);
            }
        }

        /// <summary>
        /// Same pattern as start printing, with the stop warning and the stop job.
        /// </summary>
        private void stopPrintingMenuItem_Click(object sender, EventArgs e)
        {
            if (ConfirmOnPrinterOperation("PRINTERJOB_WARNING_STOPPRINTING"))
            {
                PrinterModel printer = GetCurrentSelectedPrinter();
                if (printer != null)
                    StopPrinting(printer);
            }
        }

        /// <summary>
        /// Raises StartOperatorModeHandler with the selected printer as sender; with no subscriber
        /// or no selection nothing happens.
        /// </summary>
        private void startOperatorModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null &&
                StartOperatorModeHandler != null)
            {
                StartOperatorModeHandler(printer, null);
            }
        }

        /// <summary>
        /// Flips the item's check mark first, then opens or closes the printer's log tab to match.
        /// The mark set in printerContextMenu_Opening therefore decides which way the click goes.
        /// </summary>
        private void communicationLogMenuItem_Click(object sender, EventArgs e)
        {
            PrinterModel printer = GetCurrentSelectedPrinter();
            if (printer != null &&
                !printer.IsVirtual &&
                !printer.IsTemporary)
            {
                communicationLogMenuItem.Checked = !communicationLogMenuItem.Checked;
                ShowCommunicationLog(printer, communicationLogMenuItem.Checked);
            }
        }

        #region Printer post operation annimation for PrintNodeManager to invoke

        /// <summary>
        /// Overload used by the menu: connects with configuration-file synchronization and throws
        /// away the date-sync flag and the system information.
        /// </summary>
        public bool ConnectToPrinter(PrinterModel printer)
        {
            string message;
            bool syncDatetime;
            return ConnectToPrinter(printer, true, out syncDatetime, out message);
        }

        /// <summary>
        /// Runs the connect batch as one modal run, then checks the result. The serial number
        /// parsed from the returned system information must match the printer's, compared
        /// case-insensitively. On a mismatch the printer is disconnected again, an error naming the
        /// IP is shown and the method returns false. systemInfo is filled whenever the batch
        /// succeeds, even when the serial check then fails. syncDatetime is true only when the user
        /// accepted a clock change and that job succeeded.
        /// </summary>
        public bool ConnectToPrinter(PrinterModel printer, bool syncConfigFile, out bool syncDatetime, out string systemInfo)
        {
            syncDatetime = false;
            systemInfo = string.Empty;
            string title = "PRINTERJOB_CONNECT_TITLE".GetResourceString();
            string description = "PRINTERJOB_CONNECT_DESCRIPTION".GetResourceString(printer.PrettyName);

            int printerPort = printer.Port;

            // Job order matters: results are read back by index below (1 = system info, 2 =
            // printer time). Only the optional operator-mode job may be
            // appended after them.
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job = null;

            // Prepare connect job
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendConnectCommand);
            jobList.Add(job);

            // Job of get machine system info
            job = new PrinterConnectionModel.PrinterJob(
                        PrinterConnectionModel.PrinterJobTypeEnum.GetMachineSystemInfo); // only get system info, and the machine id will also be updated
            jobList.Add(job);

            // Prepare SyncDateTimeJob
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SyncDateTime);
            jobList.Add(job);

            // Prepare GetConfigurationFileJob
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetConfigurationFile);
            jobList.Add(job);

            // Operator mode
            if (printer.IsFeatureSupported(PrinterFeatureEnum.TemporaryOptModeOnConnect))
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetTemporaryOptMode,
                        1);
                jobList.Add(job);
            }

            // Start ExecuteSimplePrinterJobs
            bool result = ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
            if (result)
            {
                // The GetMachineSystemInfo job's Output is read as a string; a non-string output
                // gives null.
                systemInfo = jobList[1].Output as string;

                // The serial number the printer reports is part of its system information.
                string productId, printerSerialNo;
                TcpProtocolBase.ParseSystemInformation(systemInfo, out productId, out printerSerialNo);
                if (!printerSerialNo.Equals(printer.SerialNo, StringComparison.OrdinalIgnoreCase))
                {
                    DisconnectFromPrinter(printer);
                    result = false;
                    GeneralUtility.ShowError(this, "PRINTERJOB_CONNECT_PRINTERNOTMATCH".GetResourceString(printer.IP));
                }

                // do sync-datetime
                if (result && Host.Settings.SyncPrinterTime)
                {
                    // Runs only when the SyncPrinterTime setting is on. A gap of more than 60
                    // seconds in either direction prompts the user. A printer clock at 10:00:00
                    // with the PC at 10:02:30 gives 150 seconds and a prompt; a 45-second gap
                    // gives none. The time sent is taken again when the user answers, not the
                    // value shown in the prompt.
                    DateTime lastJobUpdateDateTime = (DateTime)jobList[2].Output;
                    DateTime now = DateTime.Now;
                    TimeSpan timeSpan = now.Subtract(lastJobUpdateDateTime);
                    if (timeSpan.TotalSeconds < -60.0 || timeSpan.TotalSeconds > 60.0)
                    {
                        if (GeneralUtility.YesToPrompt(this, "PRINTERJOB_SYNCDATETIME_WARNING".GetResourceString(
                                lastJobUpdateDateTime.ToString("g"), now.ToString("g")), false))
                        {
                            syncDatetime = SetPrinterDateTime(printer, DateTime.Now);
                        }
                    }
                }

                // Configuration sync runs only after a successful, serial-matched connect with
                // syncConfigFile set. Synchronized skips the apply step but still reloads from the
                // printer. Unknown applies the local file and then reloads. Any other status asks
                // Yes, No or Cancel: Yes applies the local file without a reload, No reloads so
                // the printer's file replaces the local one, and Cancel does neither.
                if (result && syncConfigFile)
                {
                    bool isConfigurationReloaded = true;
                    PrinterConfigurationModel.ModifiedStatusEnum configModifiedStatus =
                        printer.Configuration.GetConfigModifiedStatus();
                    if (configModifiedStatus == PrinterConfigurationModel.ModifiedStatusEnum.Synchronized)
                    {
                        // do nothing
                    }
                    else if (configModifiedStatus == PrinterConfigurationModel.ModifiedStatusEnum.Unknown)
                    {
                        ApplyConfig(printer);
                        isConfigurationReloaded = true;
                    }
                    else
                    {
                        string warningMessage;
                        if (configModifiedStatus == PrinterConfigurationModel.ModifiedStatusEnum.Modified)
                        {
                            warningMessage = "PRINTERJOB_CONNECT_PROMPT_UPDATEMODIFIEDCONFIG".GetResourceString();
                        }
                        else warningMessage = "PRINTERJOB_CONNECT_PROMPT_UPDATEUNKNOWNSTATUSCONFIG".GetResourceString();

                        warningMessage += "\n\n" + "PRINTERJOB_CONNECT_PROMPT_BUTTONDESC".GetResourceString();
                        DialogResult answer = GeneralUtility.ShowYesNoCancel(this, warningMessage);
                        if (answer == DialogResult.Yes)
                        {
                            ApplyConfig(printer);
                            isConfigurationReloaded = false;
                        }
                        else if (answer == DialogResult.No)
                        {
                            // do nothing
                        }
                        else
                        {
                            isConfigurationReloaded = false;
                        }
                    }

                    if (isConfigurationReloaded)
                    {
                        // The reload passes false, so no second system-information job is added to
                        // that batch.
                        ReloadConfig(printer, false);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sends a single disconnect job through the modal monitor.
        /// </summary>
        public bool DisconnectFromPrinter(PrinterModel printer)
        {
            string title = "PRINTERJOB_DISCONNECT_TITLE".GetResourceString();
            string description = "PRINTERJOB_DISCONNECT_DESCRIPTION".GetResourceString(printer.PrettyName);

            return ExecuteSimplePrinterJob(null, printer, title, description, PrinterConnectionModel.PrinterJobTypeEnum.SendDisconnectCommand, null);
        }

        /// <summary>
        /// Sends the remote start-printing command as a single job; the result is true only when
        /// the monitor reports Success.
        /// </summary>
        public bool StartPrinting(PrinterModel printer)
        {
            string title = "PRINTERJOB_STARTPRINTING_TITLE".GetResourceString();
            string description = "PRINTERJOB_STARTPRINTING_DESCRIPTION".GetResourceString(printer.PrettyName);
            return ExecuteSimplePrinterJob(null, printer, title, description, PrinterConnectionModel.PrinterJobTypeEnum.RemoteUIStartPrinting, null);
        }

        /// <summary>
        /// Counterpart of StartPrinting that sends the remote stop command.
        /// </summary>
        public bool StopPrinting(PrinterModel printer)
        {
            string title = "PRINTERJOB_STOPPRINTING_TITLE".GetResourceString();
            string description = "PRINTERJOB_STOPPRINTING_DESCRIPTION".GetResourceString(printer.PrettyName);
            return ExecuteSimplePrinterJob(null, printer, title, description, PrinterConnectionModel.PrinterJobTypeEnum.RemoteUIStopPrinting, null);
        }

        #region Printer data

        /// <summary>
        /// Runs PrepareToSend and then Mediaset as one batch. Mediaset gets two timeouts: the
        /// FileCleanWaitingSeconds setting multiplied by 1000, so 30 becomes 30000, and a fixed
        /// 3000.
        /// </summary>
        public bool FileClean(PrinterModel printer)
        {
            string title = "PRINTERJOB_FILECLEAN_TITLE".GetResourceString();
            string description = "PRINTERJOB_FILECLEAN_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job = null;

            // Prepare PrepareToSendJob
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrepareToSend);
            jobList.Add(job);

            // Prepare Mediaset
            int[] timeouts = new int[] { Host.Settings.FileCleanWaitingSeconds * 1000, 3000 };
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.Mediaset, timeouts);
            jobList.Add(job);

            return ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
        }

        /// <summary>
        /// Sends the given time as the input of a SetDateTime job. ConnectToPrinter calls it after
        /// the user accepts a clock correction.
        /// </summary>
        public bool SetPrinterDateTime(PrinterModel printer, DateTime newDatetime)
        {
            string title = "PRINTERJOB_SYNCDATETIME_TITLE".GetResourceString();
            string description = "PRINTERJOB_SYNCDATETIME_DESCRIPTION".GetResourceString(printer.PrettyName);
            return ExecuteSimplePrinterJob(null, printer, title, description, PrinterConnectionModel.PrinterJobTypeEnum.SetDateTime, newDatetime);
        }

        /// <summary>
        /// Optionally asks the printer to refresh its scanner list first, then downloads the list
        /// file to the printer model's local path. IgnoreError is set on the download job only. The
        /// download input is local path, remote path and true.
        /// </summary>
        public bool DownloadSquidCheckScannerListFile(PrinterModel printer, bool refreshScannerList)
        {
            string title = "PRINTERJOB_DOWNLOADSQUIDCHECKFILE_TITLE".GetResourceString();
            string description = "PRINTERJOB_DOWNLOADSQUIDCHECKFILE_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            if (refreshScannerList)
            {
                printerJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.RefreshSquidCheckScannerList);
                jobList.Add(printerJob);
            }

            string localSquidCheckFile = printer.GetSquidCheckScannerListFile();
            string remoteSquidCheckFile = printer.GetRemoteSquidCheckScannerListFile();
            object[] param = new object[] { localSquidCheckFile, remoteSquidCheckFile, true };
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.DownloadFile, param);
            printerJob.IgnoreError = true;
            jobList.Add(printerJob);

            return ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
        }

        /// <summary>
        /// Downloads the current keyboard definition first and opens the editor only when that
        /// succeeds. The editor receives the printer and this panel as its data. The method returns
        /// true unless the dialog ends with Cancel.
        /// </summary>
        public bool CustomizeKeyboard(PrinterModel printer)
        {
            bool usedCustomize = false;
            if (DownloadCustomKeyboardDefinitionFile(printer))
            {
                using (var form = new PrinterCustomKeyboardForm())
                {
                    form.SetData(new object[] {printer, this});
                    if (form.ShowDialog(Host.MainWindow) != DialogResult.Cancel)
                    {
                        usedCustomize = true;
                    }
                    form.Close();
                }
            }
            return usedCustomize;
        }

        /// <summary>
        /// Downloads the keyboard definition into the local path given by the printer model, using
        /// the same three-element download input as the scanner list.
        /// </summary>
        public bool DownloadCustomKeyboardDefinitionFile(PrinterModel printer)
        {
            string title = "PRINTERJOB_DOWNLOADCUSTOMKEYFILE_TITLE".GetResourceString();
            string description = "PRINTERJOB_DOWNLOADCUSTOMKEYFILE_DESCRIPTION".GetResourceString(printer.PrettyName);

            string localCustomKeyFile = printer.GetCustomKeyboardDefinitionFile();
            string remoteCustomKeyFile = printer.GetRemoteCustomKeyFile();
            object[] param = new object[] { localCustomKeyFile, remoteCustomKeyFile, true };
            return ExecuteSimplePrinterJob(null, printer, title, description, PrinterConnectionModel.PrinterJobTypeEnum.DownloadFile, param);
        }

        /// <summary>
        /// Uploads the keyboard definition and turns the custom keyboard on in one batch, then
        /// makes sure a matching font is on the printer. Local font sizes come from the installed
        /// system font and from a copy in Host.BinFolder, and the printer is asked for the sizes of
        /// two remote font paths. If any remote size is above zero and equals either local size,
        /// nothing is uploaded. Otherwise the font is uploaded and the printer is rebooted. The
        /// return value reflects only the first batch.
        /// </summary>
        public bool UploadCustomKeyboardDefinitionFile(PrinterModel printer)
        {
            string title = "PRINTERJOB_UPLOADCUSTOMKEYFILE_TITLE".GetResourceString();
            string description = "PRINTERJOB_UPLOADCUSTOMKEYFILE_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            string localCustomKeyFile = printer.GetCustomKeyboardDefinitionFile();
            string remoteCustomKeyFile = printer.GetRemoteCustomKeyFile();
            object param1 = new string[] { localCustomKeyFile, remoteCustomKeyFile };

            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, param1);
            jobList.Add(printerJob);
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.IsCustomKeyboardEnabled, true);
            jobList.Add(printerJob);


            bool result = ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
            if (result)
            {
                // Local sizes start at -1, and a remote size must be above zero to count, so a
                // missing local file can never produce a match.
                string arialUniFontFile = string.Empty;
                long localArialUniFileSizeFromSystem = -1;
                long localArialUniFileSizeInOrion = -1;
                long remoteArialUniFileSize = -1;

                if (FreeTypeAPI.GetTrueTypeFontFile(@"Arial Unicode MS", false, false, out arialUniFontFile) >= 0 &&
                    File.Exists(arialUniFontFile))
                {
                    FileInfo fileInfo = new FileInfo(arialUniFontFile);
                    localArialUniFileSizeFromSystem = fileInfo.Length;
                }
                localCustomKeyFile = Host.BinFolder + "ARIALUNI.TTF";
                if (File.Exists(localCustomKeyFile))
                {
                    FileInfo fileInfo = new FileInfo(localCustomKeyFile);
                    localArialUniFileSizeInOrion = fileInfo.Length;
                }
                jobList.Clear();
                remoteCustomKeyFile = Host.ORION_PRINTER_FTP_ARIALUNI_FILENAME;
                printerJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.GetFileSize, remoteCustomKeyFile);
                jobList.Add(printerJob);
                remoteCustomKeyFile = Host.ORION_PRINTER_FTP_ARIALUNI_FILENAME2;
                printerJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.GetFileSize, remoteCustomKeyFile);
                jobList.Add(printerJob);

                title = "PRINTERJOB_UPLOADKEYBOARDFONT_TITLE".GetResourceString();
                description = "PRINTERJOB_CHECKKEYBOARDFONT_DESCRIPTION".GetResourceString(printer.PrettyName);
                ExecuteSimplePrinterJobs(null, printer, title, description, jobList);

                bool uploadFont = true;
                // Each GetFileSize job's Output is read as a long. With remote sizes 0 and
                // 23000000 and a bin-folder copy of 23000000 bytes, the second job matches and the
                // upload is skipped.
                foreach (var resultJob in jobList)
                {
                    remoteArialUniFileSize = (long) resultJob.Output;
                    if (remoteArialUniFileSize > 0 &&
                        (remoteArialUniFileSize == localArialUniFileSizeInOrion ||
                         remoteArialUniFileSize == localArialUniFileSizeFromSystem))
                    {
                        // no need to upload font
                        uploadFont = false;
                        break;
                    }
                }
                if (uploadFont)
                {
                    // upload arialuni font
                    jobList.Clear();
                    // remoteCustomKeyFile still holds the second remote font name set above, which
                    // is the upload target. The source is the system font when its size was found,
                    // otherwise the bin-folder copy.
                    if (localArialUniFileSizeFromSystem > 0)
                        localCustomKeyFile = arialUniFontFile;
                    param1 = new string[] { localCustomKeyFile, remoteCustomKeyFile };
                    printerJob = new PrinterConnectionModel.PrinterJob(
                        PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, param1);
                    jobList.Add(printerJob);
                    printerJob = new PrinterConnectionModel.PrinterJob(
                                PrinterConnectionModel.PrinterJobTypeEnum.SendRebootCommand);
                    printerJob.Title = "PRINTERJOB_REBOOT_DESCRIPTION".GetResourceString();
                    jobList.Add(printerJob);

                    title = "PRINTERJOB_UPLOADKEYBOARDFONT_TITLE".GetResourceString();
                    description = "PRINTERJOB_UPLOADKEYBOARDFONT_DESCRIPTION".GetResourceString(printer.PrettyName);
                    // Upload and reboot run in the cancellable monitor. A failure only shows an
                    // error and does not change the method's result.
                    if (!ExecuteCancellableSimplePrinterJobs(null, printer, title, description, jobList))
                    {
                        GeneralUtility.ShowError(this, "CUSTOMKEYBOARD_ARIALUNIUPLOADERROR".GetResourceString());
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Sends IsCustomKeyboardEnabled with the flag as input; enabling and disabling differ only
        /// in the dialog title and text.
        /// </summary>
        public bool EnableCustomKeyboard(PrinterModel printer, bool enabled)
        {
            string title;
            string description;
            if (enabled)
            {
                title = "PRINTERJOB_ENABLECUSTOMKEYBOARD_TITLE".GetResourceString();
                description = "PRINTERJOB_ENABLECUSTOMKEYBOARD_DESCRIPTION".GetResourceString(printer.PrettyName);
            }
            else
            {
                title = "PRINTERJOB_DISABLECUSTOMKEYBOARD_TITLE".GetResourceString();
                description = "PRINTERJOB_DISABLECUSTOMKEYBOARD_DESCRIPTION".GetResourceString(printer.PrettyName);
            }

            return ExecuteSimplePrinterJob(null, printer, title, description,
                                           PrinterConnectionModel.PrinterJobTypeEnum.IsCustomKeyboardEnabled, enabled);
        }

        /// <summary>
        /// With skipDownload true the passcode editor opens without fetching the file first;
        /// otherwise it opens only when the download succeeds. Returns true unless the dialog is
        /// cancelled.
        /// </summary>
        public bool SetOperatorPasscode(PrinterModel printer, bool skipDownload)
        {
            bool usedSetup = false;
            if (skipDownload || DownloadOperatorPasscodeDefinitionFile(printer))
            {
                using (var form = new PrinterOperatorPasscodeForm())
                {
                    form.SetData(new object[] {printer, this});
                    if (form.ShowDialog(Host.MainWindow) != DialogResult.Cancel)
                    {
                        usedSetup = true;
                    }
                    form.Close();
                }
            }
            return usedSetup;
        }

        /// <summary>
        /// Downloads the operator passcode file into the printer model's local path using the
        /// three-element download input.
        /// </summary>
        public bool DownloadOperatorPasscodeDefinitionFile(PrinterModel printer)
        {
            string title = "PRINTERJOB_DOWNLOADOPERATORPASSCODEFILE_TITLE".GetResourceString();
            string description = "PRINTERJOB_DOWNLOADOPERATORPASSCODEFILE_DESCRIPTION".GetResourceString(printer.PrettyName);

            string localCustomKeyFile = printer.GetOperatorPasscodeDefinitionFile();
            string remoteCustomKeyFile = printer.GetRemoteOperatorPasscodeFile();
            object[] param = new object[] { localCustomKeyFile, remoteCustomKeyFile, true };
            return ExecuteSimplePrinterJob(null, printer, title, description, PrinterConnectionModel.PrinterJobTypeEnum.DownloadFile, param);
        }

        /// <summary>
        /// Uploads the local passcode file. Printers that support OptModeSettingsNotification also
        /// get a notification job in the same batch, placed after the upload.
        /// </summary>
        public bool UploadOperatorPasscodeDefinitionFile(PrinterModel printer)
        {
            string title = "PRINTERJOB_UPLOADOPERATORPASSCODEFILE_TITLE".GetResourceString();
            string description = "PRINTERJOB_UPLOADOPERATORPASSCODEFILE_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            string localCustomKeyFile = printer.GetOperatorPasscodeDefinitionFile();
            string remoteCustomKeyFile = printer.GetRemoteOperatorPasscodeFile();
            object param1 = new string[] { localCustomKeyFile, remoteCustomKeyFile };

            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, param1);
            jobList.Add(printerJob);

            if (printer.IsFeatureSupported(PrinterFeatureEnum.OptModeSettingsNotification))
            {
                printerJob = new PrinterConnectionModel.PrinterJob(
                  PrinterConnectionModel.PrinterJobTypeEnum.NotifyOptModeSettingsUpdated);
                jobList.Add(printerJob);
            }

            return ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
        }

        /// <summary>
        /// Sends ResetOperatorPasscode with the remote passcode path, followed by the same optional
        /// notification as the upload, and reuses the upload title and text.
        /// </summary>
        public bool ResetOperatorPasscodeDefinitionFile(PrinterModel printer)
        {
            string title = "PRINTERJOB_UPLOADOPERATORPASSCODEFILE_TITLE".GetResourceString();
            string description = "PRINTERJOB_UPLOADOPERATORPASSCODEFILE_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            string remoteOptCodeFile = printer.GetRemoteOperatorPasscodeFile();

            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.ResetOperatorPasscode, remoteOptCodeFile);
            jobList.Add(printerJob);
            if (printer.IsFeatureSupported(PrinterFeatureEnum.OptModeSettingsNotification))
            {
                printerJob = new PrinterConnectionModel.PrinterJob(
                  PrinterConnectionModel.PrinterJobTypeEnum.NotifyOptModeSettingsUpdated);
                jobList.Add(printerJob);
            }
            return ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
        }

        /// <summary>
        /// Toggles operator mode in two steps. GetOptModeEnabled first reads the current mode:
        /// Persistent proposes DoNotChange (turn off), and any other mode proposes Persistent (turn
        /// on). Printers that support temporary mode get a selection dialog preset with the
        /// proposal; all other printers get a Yes/No prompt. NotStarted sends nothing and returns
        /// false. Any other choice is sent as the input of a cancellable SetOptModeEnabled job,
        /// whose result becomes the return value.
        /// </summary>
        public bool StartStopOperatorMode(PrinterModel printer)
        {
            string title = "PRINTERJOB_STARTSTOPOPTMODE_TITLE".GetResourceString(printer.SerialNo);
            string description = "PRINTERJOB_STARTSTOPOPTMODE_DESCRIPTION".GetResourceString();

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.GetOptModeEnabled);
            jobList.Add(printerJob);

            bool result = ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
            if (result)
            {
                PrinterOperatorModeEnum targetMode =
                    (PrinterOperatorModeEnum) printerJob.Output;
                if (targetMode == PrinterOperatorModeEnum.Persistent)
                {
                    description = "PRINTERJOB_STARTSTOPOPTMODE_PROMPT_TURNON".GetResourceString();
                    targetMode = PrinterOperatorModeEnum.DoNotChange;
                }
                else
                {
                    description = "PRINTERJOB_STARTSTOPOPTMODE_PROMPT_TURNOFF".GetResourceString();
                    targetMode = PrinterOperatorModeEnum.Persistent;
                }
                if (printer.IsFeatureSupported(PrinterFeatureEnum.TemporaryOperatorPasscodeAndMode))
                {
                    using (var form = new SelectPrinterOperatorModeForm())
                    {
                        form.SetData(targetMode);
                        // NotStarted is the default here, so leaving the dialog without confirming
                        // cancels the change.
                        targetMode = PrinterOperatorModeEnum.NotStarted;
                        if (form.SelectDataUI(this, printer))
                        {
                            targetMode = (PrinterOperatorModeEnum) form.GetData();
                        }
                    }
                }
                else
                {
                    if (!GeneralUtility.YesToPrompt(this, description, false, title))
                    {
                        targetMode = PrinterOperatorModeEnum.NotStarted;
                    }
                }

                if (targetMode != PrinterOperatorModeEnum.NotStarted)
                {
                    // Persistent, DoNotChange and OneTime each get their own title and text; any
                    // other mode from the dialog keeps the toggle title and the prompt text set
                    // above.
                    if (targetMode == PrinterOperatorModeEnum.Persistent)
                    {
                        title = "PRINTERJOB_STARTOPTMODE_TITLE".GetResourceString(
                            printer.DisplayInfoName);
                        description = "PRINTERJOB_STARTOPTMODE_DESCRIPTION".GetResourceString();
                    }
                    else if (targetMode == PrinterOperatorModeEnum.DoNotChange)
                    {
                        title = "PRINTERJOB_STOPOPTMODE_TITLE".GetResourceString(
                                                    printer.DisplayInfoName);
                        description = "PRINTERJOB_STOPOPTMODE_DESCRIPTION".GetResourceString();
                    }
                    else if (targetMode == PrinterOperatorModeEnum.OneTime)
                    {
                        title = "PRINTERJOB_STARTOPTMODEPERSIST_TITLE".GetResourceString(
                                                    printer.DisplayInfoName);
                        description = "PRINTERJOB_STARTOPTMODEPERSIST_DESCRIPTION".GetResourceString();
                    }
                    result = ExecuteCancellableSimplePrinterJob(null, printer, title, description,
                                                      PrinterConnectionModel.PrinterJobTypeEnum.SetOptModeEnabled, targetMode);
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Uploads the pointercal file from the printer type's folder to //etc/pointercal. It then
        /// tells the user a reboot follows and runs reboot and WaitingForPrinterReady as one batch,
        /// with a three-integer array as the wait job's input. The result is true once the upload
        /// succeeds, whatever the reboot batch reports.
        /// </summary>
        public bool ResetCalibration(PrinterModel printer)
        {
            bool result = false;

            string title = "PRINTERJOB_RESETCALIBRATION_TITLE".GetResourceString(printer.SerialNo);
            string description = "PRINTERJOB_RESETCALIBRATION_DESCRIPTION".GetResourceString(printer.SerialNo);
            string fileName = "pointercal";
            string localCalibrationFile =
                FileIOUtility.NormalizeFolderName(Host.PrinterTypeManagerInstance.PrinterTypeFolder
                                                  + printer.PrinterType.FolderName) + fileName;
            string remoteCalibrationFile = "//etc/" + fileName;
            object param = new string[] { localCalibrationFile, remoteCalibrationFile };
            if (ExecuteSimplePrinterJob(null, printer, title, description, 
                PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, param))
            {
                GeneralUtility.ShowInformation(this, "PRINTERJOB_RESETCALIBRATION_REBOOT_INFO".GetResourceString());

                List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
                PrinterConnectionModel.PrinterJob printerJob;
                printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendRebootCommand);
                jobList.Add(printerJob);
                param = new int[] { 300000, 8000, 0 };
                printerJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.WaitingForPrinterReady, param);
                jobList.Add(printerJob);

                title = "PRINTERJOB_REBOOT_TITLE".GetResourceString();
                description = "PRINTERJOB_REBOOT_DESCRIPTION".GetResourceString(printer.PrettyName);
                ExecuteSimplePrinterJobs(null, printer, title, description, jobList);

                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns the first job of the given type whose input has the same string form as input,
        /// or whose input is null when input is null. Returns null when no job matches.
        /// </summary>
        private PrinterConnectionModel.PrinterJob GetJobFromList(IList<PrinterConnectionModel.PrinterJob> jobList, PrinterConnectionModel.PrinterJobTypeEnum jobType,
            object input = null)
        {
            foreach (PrinterConnectionModel.PrinterJob job in jobList)
            {
                if (job.JobType == jobType)
                {
                    if ((input == null && job.Input == null) ||
                        input.ToString() == job.Input.ToString())
                        return job;
                }
            }
            return null;
        }

        /// <summary>
        /// Opening adds or reuses the connection's log tab and brings it to the front. Closing
        /// removes only the tab; the log control stays cached for the next open.
        /// </summary>
        private void ShowCommunicationLog(PrinterModel printer, bool showLog)
        {
            if (printer != null &&
                printer.PrinterConnection != null)
            {
                if (showLog)
                {
                    var tabPage = AddConnectionTabPage(printer.PrinterConnection);
                    if (tabPage != null &&
                        printerExplorerDockingTab.SelectedTab != tabPage)
                    {
                        printerExplorerDockingTab.SelectedTab = tabPage;
                    }
                }
                else
                {
                    RemoveConnectionTabPage(printer.PrinterConnection);
                }
            }
        }

        /// <summary>
        /// Hashes the file with MD5 and formats the 16 bytes as 32 lowercase hex digits. The hash
        /// followed by dataToAppend is written as ASCII to md5File, after any old file there is
        /// deleted. An empty md5File is replaced by a new temp file name, which is handed back
        /// through ref. Exceptions are caught; if hashing fails the result is null, which
        /// ApplyConfig treats as an error.
        /// </summary>
        public static string CreateMD5ForFile(string sourceFile, string dataToAppend, ref string md5File)
        {
            string md5 = null;
            try
            {
                byte[] hash;
                using (FileStream stream = File.OpenRead(sourceFile))
                {
                    using (var md5Hash = MD5.Create())
                    {
                        hash = md5Hash.ComputeHash(stream);
                    }
                    stream.Close();
                }
                StringBuilder hashCode = new StringBuilder(hash.Length * 2);
                foreach (byte bv in hash)
                {
                    hashCode.AppendFormat("{0:x2}", bv);
                }
                md5 = hashCode.ToString();

                if (string.IsNullOrEmpty(md5File))
                {
                    md5File = Host.GetTempFilename();
                }
                FileIOUtility.TryDeleteFile(md5File);
                using (FileStream fs = File.Open(md5File, FileMode.Create))
                {
                    byte[] array = Encoding.ASCII.GetBytes(md5 + dataToAppend);
                    fs.Write(array, 0, array.Length);
                    fs.Close();
                }
            }
            catch
            {
            }
            return md5;
        }

        /// <summary>
        /// Pushes the local configuration to the printer. The printer's current file is downloaded
        /// to a temp file and merged with the local file by PrinterConfigurationHelper; a failed
        /// download throws. The batch then uploads the merged file, uploads its MD5 file, sends the
        /// settings-updated notification and disconnects. Connection state is read before the batch
        /// because the batch ends with a disconnect. A printer that was connected is waited for
        /// afterwards; otherwise the online list is refreshed. Both success and failure are
        /// reported to the user here.
        /// </summary>
        public bool ApplyConfig(PrinterModel printer)
        {
            string title = "PRINTERJOB_APPLYCONFIG_TITLE".GetResourceString();
            string description = "PRINTERJOB_APPLYCONFIG_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            // backup the last configfile from printer
            string tempConfigFile = Host.GetTempFilename();
            if (!DownloadConfigFile(printer, tempConfigFile))
            {
                throw new Exception("Failed to get latest CONFIG.XML from printer (to merge).");
            }

            // upload the (mereged) configfile to printer
            string localConfigFile = printer.GetConfigurationFile();
            string remoteConfigFile = printer.GetRemoteConfigurationFile();
            object paramUploadFile = new string[] { localConfigFile, remoteConfigFile };

            // Merge non-user setting items
            PrinterConfigurationHelper.MergeConfigFile(tempConfigFile, localConfigFile, printer);
            FileIOUtility.TryDeleteFile(tempConfigFile);

            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, paramUploadFile);
            jobList.Add(printerJob);

            // prepare to upload MD5 file
            string localConfigMd5File = localConfigFile + ".md5";
            // The appended text starts with two spaces, so the file reads as the hash, two spaces,
            // then the configuration path on the printer.
            string configXmlFilePath = "  " + Host.ORION_PRINTER_FTP_CONFIGXML_FULLPATH;
            if (CreateMD5ForFile(localConfigFile, configXmlFilePath, ref localConfigMd5File) == null)
            {
                throw new Exception("Failed to create MD5 file for CONFIG.XML.");
            }
            string remoteConfigMd5File = remoteConfigFile + ".md5";
            paramUploadFile = new string[] { localConfigMd5File, remoteConfigMd5File };
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, paramUploadFile);
            jobList.Add(printerJob);

            // reload config after uploaded
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.NotifyOptModeSettingsUpdated);
            jobList.Add(printerJob);
            // Refers to the notification job; once the batch has run, its Succeeded value becomes
            // the result.
            PrinterConnectionModel.PrinterJob getConfigFileJob = printerJob;

            // disconnect after the configuration is applied
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.SendDisconnectCommand);
            jobList.Add(printerJob);

            bool isConnected = printer.PrinterConnection.IsConnected();
            bool result = ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
            if (result)
            {
                result = (bool)getConfigFileJob.Succeeded;
                string realConfigFile = printer.GetConfigurationFile();
                if (!string.IsNullOrEmpty(realConfigFile))
                {
                    PrinterConfigurationModel.SetConfigFileModifiedStatus(
                        realConfigFile, PrinterConfigurationModel.ModifiedStatusEnum.Synchronized);
                    printer.Configuration.SetConfigModifiedStatus(PrinterConfigurationModel.ModifiedStatusEnum.Synchronized);
                    printer.NotifyDocumentModifiedFlagChanged(printer);
                }
            }

            // Runs even when the batch failed. A static IP found in the configuration, or an empty
            // current IP, replaces the stored IP, and the manager is updated with false as the
            // second argument. When no static IP is set and the printer already has an IP, the IP
            // is left unchanged.
            string configIpAddress = printer.IP;
            string staticip = printer.GetStaticIPFromConfiguration();
            if (staticip != string.Empty || configIpAddress == string.Empty)
            {
                printer.IP = staticip;
                var printerManager = Host.PrinterManagerInstance;
                printerManager.UpdateItem(printer, false);
            }

            if (result)
            {
                if (isConnected)
                {
                    // try to re-connect the printer
                    title = "PRINTERJOB_RESTORECONNECTION_TITLE".GetResourceString();
                    description = "PRINTERJOB_RESTORECONNECTION_DESCRIPTION".GetResourceString(printer.PrettyName);
                    // The wait job takes a three-integer input, and its result replaces the batch
                    // result, so a printer that does not come back makes the method report
                    // failure.
                    object param = new int[] { 120000, 5000, 500 };
                    result = ExecuteSimplePrinterJob(null, printer, title, description, 
                        PrinterConnectionModel.PrinterJobTypeEnum.WaitingForPrinterReady, param);
                }
                else
                {
                    Host.PrinterManagerInstance.GetOnlinePrintersList(true);
                }
            }


            if (result)
            {
                description = "PRINTERJOB_APPLYCONFIG_SUCCESS".GetResourceString();
                GeneralUtility.ShowInformation(this, description);
            }
            else
            {
                description = "PRINTERUPDATE_ERROR_RECONNECT".GetResourceString(Host.ReBrandHelperInstance.GetCompanyNameWithEnglish());
                GeneralUtility.ShowError(this, description);
            }
            return result;
        }


        /// <summary>
        /// Sets one head's ink level, 100 by default, using the input {headIndex, newValue}. An
        /// InkHeadSystemInfo job with null input follows in the same batch.
        /// </summary>
        public bool ResetInkLevel(PrinterModel printer, int headIndex, int newValue = 100)
        {
            string title = "PRINTERJOB_RESETINKLEVEL_TITLE".GetResourceString(headIndex);
            string description = "PRINTERJOB_RESETINKLEVEL_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            int[] param = new int[] { headIndex, newValue };
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.InkHeadSetInkLevel, param);
            jobList.Add(printerJob);

            bool[] skipValidation = new bool[3];
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.InkHeadSystemInfo, null);
            jobList.Add(printerJob);

            return ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
        }

        /// <summary>
        /// Writes the production counter, 0 by default, then runs InkHeadSystemInfo with a
        /// three-element bool array, all false, as its input.
        /// </summary>
        public bool ResetProductionCounter(PrinterModel printer, int newValue = 0)
        {
            string title = "PRINTERJOB_RESETPRODUCTIONCOUNTER_TITLE".GetResourceString();
            string description = "PRINTERJOB_RESETPRODUCTIONCOUNTER_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.IndustrialProductionCounter, newValue);
            jobList.Add(printerJob);

            bool[] skipValidation = new bool[3];
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.InkHeadSystemInfo, skipValidation);
            jobList.Add(printerJob);

            return ExecuteSimplePrinterJobs(null, printer, title, description, jobList);
        }

        /// <summary>
        /// Downloads the printer's configuration into the printer's own local configuration file,
        /// optionally adding a system-information job to the same batch.
        /// </summary>
        public bool ReloadConfig(PrinterModel printer, bool retrieveSystemInfo)
        {
            string localConfigFile = printer.GetConfigurationFile();
            return RetrieveConfigFile(printer, retrieveSystemInfo, localConfigFile);
        }

        /// <summary>
        /// Downloads the printer's configuration to any local path with the download job that skips
        /// validation; ApplyConfig uses it to fetch a temporary copy for merging.
        /// </summary>
        public bool DownloadConfigFile(PrinterModel printer, string localConfigFile)
        {
            string title = "PRINTERJOB_DOWNLOAD_CFGFILE".GetResourceString();
            string description = "PRINTERJOB_RELOADCONFIG_DESCRIPTION".GetResourceString(printer.PrettyName);
            string remoteConfigFile = printer.GetRemoteConfigurationFile();
            object param = new string[] { localConfigFile, remoteConfigFile };
            return ExecuteSimplePrinterJob(null, printer, title, description, 
                                            PrinterConnectionModel.PrinterJobTypeEnum.DownloadFileWithoutValidation, param);
        }

        /// <summary>
        /// Downloads the printer's configuration to a temp file, adding system-info, printhead and
        /// ink-system jobs according to the printer type's capabilities. The temp file must first
        /// be marked Synchronized; only then is it copied over localConfigFile and the model
        /// reloaded, so the local file is never replaced by an unmarked copy. The result is the
        /// copy's result. A cancelled or failed batch, or a failed marking, returns false.
        /// </summary>
        public bool RetrieveConfigFile(PrinterModel printer, bool retrieveSystemInfo, string localConfigFile)
        {
            string title = "PRINTERJOB_RELOADCONFIG_TITLE".GetResourceString();
            string description = "PRINTERJOB_RELOADCONFIG_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            // download CONFIG.XML from printer
            string tempConfigFile = Host.GetTempFilename();
            string remoteConfigFile = printer.GetRemoteConfigurationFile();
            object param = new string[] { tempConfigFile, remoteConfigFile };
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.DownloadFileWithoutValidation, param);
            jobList.Add(printerJob);
            if (retrieveSystemInfo)
            {
                // Job of get machine system info
                printerJob = new PrinterConnectionModel.PrinterJob(
                            PrinterConnectionModel.PrinterJobTypeEnum.GetMachineSystemInfo);
                jobList.Add(printerJob);
            }
            if (printer.PrinterType.SupportPrintheadSoftwareUpdate)
            {
                printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrintheadExtendedInfo);
                jobList.Add(printerJob);
            }
            if (printer.PrinterType.SupportInkSystemConfigUpdate)
            {
                printerJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.RetrieveInkSystemConfiguration, true);
                jobList.Add(printerJob);
            }

            bool result = false;
            if (ExecuteCancellableSimplePrinterJobs(null, printer, title, description, jobList))
            {
                if (PrinterConfigurationModel.SetConfigFileModifiedStatus(
                    tempConfigFile, PrinterConfigurationModel.ModifiedStatusEnum.Synchronized))
                {
                    // copy and replace the local config file with the one downloaded from printer
                    result = FileIOUtility.TrySafeCopyFile(tempConfigFile, localConfigFile);
                    FileIOUtility.TryDeleteFile(tempConfigFile);
                    printer.ReloadConfiguration();
                }
                else
                {
                    GeneralUtility.ShowError(this, "Failed to set synchronized flag for printer configuration.", null);
                }
            }
            return result;
        }

        /// <summary>
        /// Lists the printer's message folder and keeps the entries that parse and whose file name
        /// ends in .orion, ignoring case. Returns an empty list when there are no such files and
        /// null only when the job fails, so callers can tell the two cases apart.
        /// </summary>
        public IList<MessageModel.MessageFileInfo> GetMessageFileList(PrinterModel printer)
        {
            List<MessageModel.MessageFileInfo> messageFileInfoList = null;
            string title = "PRINTERJOB_GETMESSAGELIST_TITLE".GetResourceString();
            string description = "PRINTERJOB_GETMESSAGELIST_DESCRIPTION".GetResourceString(printer.PrettyName);

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;

            string remoteMessageFolder = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER;
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.GetFileList, remoteMessageFolder);
            jobList.Add(printerJob);

            if (ExecuteSimplePrinterJobs(null, printer, title, description, jobList))
            {
                messageFileInfoList = new List<MessageModel.MessageFileInfo>();
                string[] messageFiles = printerJob.Output as string[];
                MessageModel.MessageFileInfo messageFileInfo = null;
                if (messageFiles != null && messageFiles.Length > 0)
                {
                    foreach (string fileInfoString in messageFiles)
                    {
                        if (!String.IsNullOrEmpty(fileInfoString))
                        {
                            messageFileInfo = new MessageModel.MessageFileInfo();
                            if (messageFileInfo.Parse(fileInfoString))
                            {
                                if (messageFileInfo.FileName.EndsWith(".orion", StringComparison.OrdinalIgnoreCase))
                                {
                                    messageFileInfoList.Add(messageFileInfo);
                                }
                            }
                        }
                    }
                }
                return messageFileInfoList;
            }
            else
                return null;
        }

        /// <summary>
        /// Copies the printer's configuration into each named message on the printer in three
        /// steps. First one cancellable batch downloads every message into the temp folder, adding
        /// .orion when it is missing, and downloads the printer's configuration into the local
        /// configuration file. A background step then writes that configuration into each package,
        /// and the packages that worked are uploaded back. Exceptions with an empty message abort
        /// silently; the others are shown as an error. The temp folder is deleted in every case.
        /// </summary>
        public void SaveConfigToMessage(PrinterModel printer, IList<string> messageNames)
        {
            string title = "PRINTERJOB_SAVECFGTOMSG_TITLE".GetResourceString();
            string description = "PRINTERJOB_SAVECFGTOMSG_DESC_DOWNLOAD".GetResourceString();

            // download message files from printer
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob printerJob = null;
            string tempFolder = Host.GetTempFolder();

            string localMessageFile;
            string remoteMessageFile;
            string[] param;

            List<string> localMessageFileList = new List<string>();

            foreach (string msgName in messageNames)
            {
                localMessageFile = tempFolder + msgName;
                if (!localMessageFile.EndsWith(".orion", StringComparison.OrdinalIgnoreCase))
                {
                    localMessageFile += ".orion";
                }
                localMessageFileList.Add(localMessageFile);
                remoteMessageFile = PrinterModel.GetRemoteMessageFile(msgName);
                param = new string[] { localMessageFile, remoteMessageFile };
                printerJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.DownloadFileWithoutValidation, param);
                printerJob.Title = "PRINTERJOB_DOWNLOAD_MSGFILE".GetResourceString(
                                        FileIOUtility.GetFileNameFromFullPath(localMessageFile));
                jobList.Add(printerJob);
            }

            // download local config file from printer
            string localConfigFile = printer.GetConfigurationFile();
            remoteMessageFile = printer.GetRemoteConfigurationFile();
            param = new string[] { localConfigFile, remoteMessageFile };
            printerJob = new PrinterConnectionModel.PrinterJob(
                PrinterConnectionModel.PrinterJobTypeEnum.DownloadFileWithoutValidation, param);
            jobList.Add(printerJob);
            printerJob.Title = "PRINTERJOB_DOWNLOAD_CFGFILE".GetResourceString();

            try
            {
                if (!ExecuteCancellableSimplePrinterJobs(null, printer, title, description, jobList))
                    throw new Exception(string.Empty);

                // save config to message
                IList<string> successLocalMsgFileList = SaveConfigToMessagesUI(printer, localConfigFile, localMessageFileList);
                if (successLocalMsgFileList == null)
                    throw new Exception(string.Empty);
                jobList.Clear();
                StringBuilder errorMessage = new StringBuilder();
                // successLocalMsgFileList holds one entry per message in the same order as
                // messageNames, so index i pairs them. With messages A and B where B cannot be
                // extracted, the list holds A's local path and an entry starting with Error:. A is
                // uploaded and B's error is raised afterwards.
                for (int i = 0; i < messageNames.Count; i++)
                {
                    if (successLocalMsgFileList[i].StartsWith(
                                    "Error:", StringComparison.OrdinalIgnoreCase)) // failed on that message
                    {
                        if (errorMessage.Length > 0) errorMessage.Append("\n");
                        errorMessage.Append(successLocalMsgFileList[i]);
                    }
                    else
                    {
                        localMessageFile = successLocalMsgFileList[i];
                        remoteMessageFile = PrinterModel.GetRemoteMessageFile(messageNames[i]);
                        param = new string[] { localMessageFile, remoteMessageFile };
                        printerJob = new PrinterConnectionModel.PrinterJob(
                            PrinterConnectionModel.PrinterJobTypeEnum.UploadFile, param);
                        printerJob.Title = "PRINTERJOB_UPLOAD_MSGFILE".GetResourceString(
                                                FileIOUtility.GetFileNameFromFullPath(localMessageFile));
                        jobList.Add(printerJob);
                    }
                }

                if (jobList.Count > 0)
                {
                    description = "PRINTERJOB_SAVECFGTOMSG_DESC_UPLOAD".GetResourceString();
                    if (!ExecuteCancellableSimplePrinterJobs(null, printer, title, description, jobList))
                    {
                        throw new Exception(string.Empty); 
                    }
                }
                if (errorMessage.Length > 0)
                {
                    throw new Exception("PRINTJOB_ERROR_UPDATEMSG".GetResourceString(errorMessage.ToString()));
                }
            }
            catch (Exception ex)
            {
                if (!String.IsNullOrEmpty(ex.Message))
                    GeneralUtility.ShowError(this, ex.Message, null);
            }
            finally
            {
                // delete temporary folder containing message files
                if(!string.IsNullOrEmpty(tempFolder)) FileIOUtility.DeleteFolder(tempFolder);
            }
        }

        /// <summary>
        /// Runs the packaging step in a BackgroundWorker under the progress UI and returns its
        /// list, or null when the run was cancelled.
        /// </summary>
        private IList<string> SaveConfigToMessagesUI(PrinterModel printer, string configFile, IList<string> messageFiles)
        {
            string title = "PRINTERJOB_SAVECFGTOMSG_TITLE".GetResourceString();
            string description = "PRINTERJOB_SAVECFGTOMSG_DESC_SAVE".GetResourceString();

            BackgroundWorker bgWorker = new BackgroundWorker();
            object argument = new object[] { printer, configFile, messageFiles };
            bgWorker.WorkerReportsProgress = true;
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += new DoWorkEventHandler(SaveConfigToMessagesBackgroundWorker_DoWork);
            RunWorkerCompletedEventArgs retVal = UIFactory.SimpleProcessMonitorUI(this, -1.0f, title, description, bgWorker, argument);
            if (retVal.Cancelled) return null;
            return retVal.Result as IList<string>;
        }

        /// <summary>
        /// Runs on the worker thread. It unpacks the argument array built in SaveConfigToMessagesUI
        /// in the same order, and marks the run cancelled when SaveConfigToMessages stopped early
        /// and returned null.
        /// </summary>
        private void SaveConfigToMessagesBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] argArray = e.Argument as object[];
            PrinterModel printer = argArray[0] as PrinterModel;
            string configFile = argArray[1] as string;
            IList<string> messageFiles = argArray[2] as IList<string>;
            IList<string> result = SaveConfigToMessages(sender as BackgroundWorker, printer, configFile, messageFiles); // pass cancel job
            e.Cancel = result == null;
            e.Result = result;
        }

        /// <summary>
        /// Processes the packages in order and returns null as soon as cancellation is requested.
        /// Each file adds exactly one entry: its path on success, or Error: plus the exception
        /// message on failure, so one bad package does not stop the others. Progress is reported
        /// before and after each file; with three files the values are 0 then 33, 33 then 67, and
        /// 67 then 100.
        /// </summary>
        private IList<string> SaveConfigToMessages(BackgroundWorker worker, PrinterModel printer, string configFile, IList<string> messageFiles)
        {
            int percentage = 0;

            List<string> successLocalMsgFileList = new List<string>();

            for (int i = 0; i < messageFiles.Count; i++)
            {
                if (worker.CancellationPending)
                {
                    return null;
                }
                percentage = (int) Math.Round(((i*100.0f/messageFiles.Count)), 0);

                string thisMessageFile = FileIOUtility.GetFileNameFromFullPath(messageFiles[i]);
                string titleMessage = string.Format(
                    @"[{0} / {1}]  {2}", i + 1, messageFiles.Count, thisMessageFile);

                // for string title and currently downloading file name
                worker.ReportProgress(0, new object[]
                                              {
                                                  percentage,
                                                  titleMessage,
                                                  string.Empty,
                                                  null
                                              });

                try
                {
                    SaveConfigToMessageFile(worker, printer, configFile, messageFiles[i]);
                    successLocalMsgFileList.Add(messageFiles[i]);
                }
                catch (Exception ex)
                {
                    successLocalMsgFileList.Add("Error:" + ex.Message);
                }

                percentage = (int)Math.Round(((i+1) * 100.0f / messageFiles.Count), 0);

                // set title(Download 100 file(s) ...) and percentage progress, and currently downloading file.
                worker.ReportProgress(0, new object[]
                                              {
                                                  percentage,
                                                  titleMessage,
                                                  string.Empty,
                                                  null
                                              });
            }

            return successLocalMsgFileList;
        }

        #endregion

        /// <summary>
        /// Unpacks one message package into a folder supplied by the storage agent and passes its
        /// message.xml to MessageModel.QuickUpdateReloadConfigForMessageXmlFile with true. The
        /// returned message id names the subfolder under Config. The printer's configuration is
        /// copied there under the printer type's configuration file name, and the folder is packed
        /// back into the same package file. Exceptions reach SaveConfigToMessages, which records
        /// them; the unpacked folder is deleted either way.
        /// </summary>
        private void SaveConfigToMessageFile(BackgroundWorker worker, PrinterModel printer,
            string configFile, string messageFile)
        {
            string destinationPath = null;
            try
            {
                if (!Host.PrintNodeStorageAgentInstance.ExtractMessageFiles(messageFile, ref destinationPath))
                {
                    throw new Exception("Failed to extract message " + FileIOUtility.GetFileNameFromFullPath(messageFile));
                }
                string messageId = MessageModel.QuickUpdateReloadConfigForMessageXmlFile(destinationPath + "message.xml", true);
                string messageFolder =
                    FileIOUtility.NormalizeFolderName(destinationPath) + @"Config\" + messageId;
                string localMessageConfigFile =
                    FileIOUtility.NormalizeFolderName(messageFolder) + printer.PrinterType.GetConfigurationFile(true);
                FileIOUtility.TrySafeCopyFile(configFile, localMessageConfigFile);
                Host.PrintNodeStorageAgentInstance.PackMessageFile(destinationPath, messageFile);
            }
            finally
            {
                if (!string.IsNullOrEmpty(destinationPath))
                {
                    FileIOUtility.DeleteFolder(destinationPath);
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens the registration dialog with the given printers preselected, if any. The chosen
        /// printers are added in one call with true as the second argument. Then each stored
        /// instance, looked up by serial number, updates its protocol version.
        /// </summary>
        public void RegisterPrinters(IList<PrinterModel> printers)
        {
            using (var form = new PrinterRegisterForm())
            {
                form.SetData(printers);
                if (form.SelectDataUI(this, this._dataManager, Host.PrinterTypeManagerInstance))
                {
                    object [] outData = form.GetData() as object[];
                    List<PrinterModel> printersAdded = outData[0] as List<PrinterModel>;
                    _dataManager.AddItems(printersAdded, true);

                    PrinterModel printerToBeUpdated;
                    foreach (PrinterModel printer in printersAdded)
                    {
                        printerToBeUpdated = _dataManager.GetItem(printer.SerialNo);
                        printerToBeUpdated.PrinterConnection.UpdateProtocolVersion();
                    }
                }
            }
        }


        /// <summary>
        /// Removes a printer only after three checks pass. No print node may use it; otherwise an
        /// error lists those nodes and false is returned. No UnRegisteringPrinterHandler subscriber
        /// may veto it. The user must confirm, unless skipConfirm is set. The log tab is closed
        /// before the manager removes the printer, and saveDoc is passed on. An unknown id returns
        /// false.
        /// </summary>
        public bool UnRegisterPrinter(string printerId, bool skipConfirm, bool saveDoc)
        {
            PrinterModel printer = _dataManager.GetItem(printerId);
            if (printer != null)
            {
                string message;

                // Validate 
                List<PrintNodeModel> printNodeList = Host.PrintNodeManagerInstance.GetPrinterInUseByPrintNodeList(printer.Id);
                if (printNodeList.Count > 0)
                {
                    StringBuilder namesList = new StringBuilder();
                    foreach (var printNode in printNodeList)
                    {
                        if (namesList.Length > 0) namesList.Append("\n");
                        namesList.Append("* " + printNode.Name);
                    }
                    message = "PRINTERLIST_ERROR_DELETEINUSEPRINTER".GetResourceString(
                        printer.DisplayInfoName, namesList.ToString());
                    GeneralUtility.ShowError(this, message);
                    return false;
                }


                // Ask for user confirm
                if (OKToUnRegisterPrinter(printerId))
                {
                    message = "PRINTERLIST_WARNING_DELETEPRINTERCONFIRMATION".GetResourceString(printer.DisplayInfoName);
                    if (skipConfirm || GeneralUtility.YesToPrompt(this, message, true))
                    {
                        RemoveConnectionTabPage(printer.PrinterConnection);
                        _dataManager.RemoveItem(printer, saveDoc);
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Execute jobs

        /// <summary>
        /// Runs a job list in the modal monitor and blocks until the monitor closes. The owner is
        /// the given window, otherwise this form when it is top level, otherwise none. Afterwards
        /// the row's state icon is always set back to idle. Only a result of exactly Success counts
        /// as true.
        /// </summary>
        public bool ExecuteSimplePrinterJobs(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList)
        {
            SimplePrinterJobMonitorForm monitorform = new SimplePrinterJobMonitorForm();
            monitorform.Initialize(title, description, printer, jobList);
            IWin32Window showOwner = owner == null ? (TopLevel ? this : null) : owner; // Mono: a child form as owner pops out as a window
            monitorform.ShowDialog(showOwner);
            ProcessCompleteTypeEnum result = monitorform.GetResult();
            monitorform.Close();
            monitorform.Dispose();

            SetPrinterStateIconImage(printer.PrinterConnection, false);
            return result == ProcessCompleteTypeEnum.Success;
        }

        /// <summary>
        /// Wraps one job and its input in a list for ExecuteSimplePrinterJobs. The job object is
        /// not returned, so callers that need its Output build the list themselves.
        /// </summary>
        public bool ExecuteSimplePrinterJob(IWin32Window owner, PrinterModel printer, string title, string description, 
                                                    PrinterConnectionModel.PrinterJobTypeEnum jobType, object input)
        {
            PrinterConnectionModel.PrinterJob job =
                new PrinterConnectionModel.PrinterJob(jobType, input);
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            jobList.Add(job);
            return ExecuteSimplePrinterJobs(owner, printer, title, description, jobList);
        }

        /// <summary>
        /// Same as ExecuteSimplePrinterJobs but uses the monitor form that offers Cancel; a font
        /// size of 0 keeps the form's own font.
        /// </summary>
        public bool ExecuteCancellableSimplePrinterJobs(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList)
        {
            return ExecuteCancellableSimplePrinterJobsWithFontSize(owner, printer, title, description, jobList, 0);
        }

        /// <summary>
        /// Single-job form of the cancellable run.
        /// </summary>
        public bool ExecuteCancellableSimplePrinterJob(IWin32Window owner, PrinterModel printer, string title, string description,
                                                    PrinterConnectionModel.PrinterJobTypeEnum jobType, object input)
        {
            PrinterConnectionModel.PrinterJob job =
                new PrinterConnectionModel.PrinterJob(jobType, input);
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            jobList.Add(job);
            return ExecuteCancellableSimplePrinterJobs(owner, printer, title, description, jobList);
        }

        /// <summary>
        /// The tablet variants enlarge the monitor font, using the value of
        /// LastConnectedTimeColumnIndex, 10, as the size.
        /// </summary>
        public bool ExecuteSimplePrinterJobsOnTablet(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList)
        {
            return ExecuteSimplePrinterJobsWithFontSize(owner, printer, title, description, jobList, LastConnectedTimeColumnIndex);
        }

        public bool ExecuteCancellableSimplePrinterJobsOnTablet(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList)
        {
            return ExecuteCancellableSimplePrinterJobsWithFontSize(owner, printer, title, description, jobList, LastConnectedTimeColumnIndex);
        }

        /// <summary>
        /// Only a positive fontSize replaces the monitor font with one of the same family at that
        /// size. The result starts as Success_Hidden and is overwritten by the monitor's result.
        /// </summary>
        private bool ExecuteSimplePrinterJobsWithFontSize(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList, int fontSize)
        {
            ProcessCompleteTypeEnum result = ProcessCompleteTypeEnum.Success_Hidden;
            using (var monitorform = new SimplePrinterJobMonitorForm())
            {
                if (fontSize > 0) monitorform.Font = new Font(monitorform.Font.FontFamily, (float)fontSize);
                monitorform.Initialize(title, description, printer, jobList);
                IWin32Window showOwner = owner == null ? (TopLevel ? this : null) : owner; // Mono: a child form as owner pops out as a window
                monitorform.ShowDialog(showOwner);
                result = monitorform.GetResult();
                monitorform.Close();
            }
            SetPrinterStateIconImage(printer.PrinterConnection, false);
            return result == ProcessCompleteTypeEnum.Success;
        }

        /// <summary>
        /// Cancellable counterpart of the method above, with the same font and result handling.
        /// </summary>
        private bool ExecuteCancellableSimplePrinterJobsWithFontSize(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList, int fontSize)
        {
            ProcessCompleteTypeEnum result = ProcessCompleteTypeEnum.Success_Hidden;
            using (var monitorform = new SimplePrinterJobMonitorWithCancelForm())
            {
                if (fontSize > 0) monitorform.Font = new Font(monitorform.Font.FontFamily, (float)fontSize);
                monitorform.Initialize(title, description, printer, jobList);
                IWin32Window showOwner = owner == null ? (TopLevel ? this : null) : owner; // Mono: a child form as owner pops out as a window
                monitorform.ShowDialog(showOwner);
                result = monitorform.GetResult();
                monitorform.Close();
            }
            SetPrinterStateIconImage(printer.PrinterConnection, false);
            return result == ProcessCompleteTypeEnum.Success;
        }

        #endregion

        #region Application Event

        /// <summary>
        /// Raised from OKToUnRegisterPrinter with the printer id as sender; a subscriber sets
        /// Cancel to keep the printer.
        /// </summary>
        public event CancelEventHandler UnRegisteringPrinterHandler;

        /// <summary>
        /// Returns true when there are no subscribers. All subscribers share one CancelEventArgs,
        /// so a later handler sees an earlier veto and can also overturn it.
        /// </summary>
        public bool OKToUnRegisterPrinter(string printerId)
        {
            if (UnRegisteringPrinterHandler != null)
            {
                CancelEventArgs cea = new CancelEventArgs(false);
                UnRegisteringPrinterHandler(printerId, cea);
                return !cea.Cancel;
            }
            return true;
        }

        /// <summary>
        /// Sets the flag and returns the previous value, so a caller can suppress the not-located
        /// error and the log tab for a while and then restore the old setting.
        /// </summary>
        public bool EnableConnectionInitializeErrorMessage(bool enabled)
        {
            bool result = _enableLocatePrinterErrorMessage;
            _enableLocatePrinterErrorMessage = enabled;
            return result;
        }

        /// <summary>
        /// Raised by the operator-mode menu item with the selected PrinterModel as sender and null
        /// arguments.
        /// </summary>
        public event EventHandler StartOperatorModeHandler;


        #endregion

        #region Event Handler

        /// <summary>
        /// Keeps the rows in step with the printer store and also receives IP-address change
        /// events. Calls from other threads are posted to the UI thread and return at once. Add
        /// appends rows, Remove deletes them, Update refreshes rows and removes those of printers
        /// that became temporary, and Load rebuilds the list. Any exception is discarded, so the
        /// finally block always resorts the list and ends the BeginUpdate.
        /// </summary>
        private void _dataManager_DataChangeEventHandler(object sender, DataChangeEventArgs<PrinterModel> e)
        {
            if (this.InvokeRequired)
            {
                EventHandler<DataChangeEventArgs<PrinterModel>> d = new EventHandler<DataChangeEventArgs<PrinterModel>>(_dataManager_DataChangeEventHandler);
                this.BeginInvoke(d, new object[] { sender, e });
            }
            else
            {
                printerListView.BeginUpdate();
                try
                {
                    IList<PrinterModel> printersAffected = e.ItemsAffected;
                    switch (e.DataChangeFlag)
                    {
                        case DataChangeFlagEnum.Add:
                            foreach (PrinterModel printer in printersAffected)
                            {
                                AddPrinterItem(printer);
                            }
                            AutoResizePrinterListColumns();
                            break;
                        case DataChangeFlagEnum.Remove:
                            foreach (PrinterModel printer in printersAffected)
                            {
                                RemovePrinterItem(printer);
                            }
                            break;
                        case DataChangeFlagEnum.Update:
                            foreach (PrinterModel printer in printersAffected)
                            {
                                if (printer.IsTemporary) RemovePrinterItem(printer);
                                else UpdatePrinterItem(printer);
                            }
                            AutoResizePrinterListColumns();
                            break;
                        case DataChangeFlagEnum.Load:
                            LoadItems();
                            AutoResizePrinterListColumns();
                            break;
                        default:
                            break;
                    }
                }
                catch { }
                finally
                {
                    SortPrinterList();
                    printerListView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// After the detector refreshes its online list, the icon of every printer is recomputed.
        /// The rows of non-temporary printers that the detector reports online by serial number are
        /// also refreshed and resorted.
        /// </summary>
        private void PrinterDetector_OnlinePrinterListUpdatedHandler(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(PrinterDetector_OnlinePrinterListUpdatedHandler), new object[] { sender, e });
            }
            else
            {
                foreach (PrinterModel printer in _dataManager.Printers)
                {
                    SetPrinterIconImage(printer.PrinterConnection);
                    if (!printer.IsTemporary && PrinterDetector.IsPrinterOnline(printer.SerialNo))
                    {
                        UpdatePrinterItem(printer);
                    }
                }
            }
        }

        /// <summary>
        /// Detaches first, so repeated calls leave exactly one subscription per event;
        /// UpdatePrinterItem makes such a call on every refresh. A new delegate to the same method
        /// and target removes the earlier one. Temporary printers end up with no handlers.
        /// </summary>
        private void AttachPrinterEventHandler(PrinterModel printer)
        {
            DetachPrinterEventHandler(printer);
            if (!printer.IsTemporary)
            {
                printer.PrinterConnection.InitializeHandler += new CancelEventHandler(PrinterConnnection_InitializeHandler);
                printer.PrinterConnection.PrinterConnectionInitializeErrorHandler += new EventHandler(PrinterConnection_PrinterConnectionInitializeErrorHandler);
                printer.PrinterConnection.BeginJobExecutionHandler += new EventHandler<DataEventArgs>(PrinterConnnection_BeginJobExecutionHandler);
                printer.PrinterConnection.JobExecutionCompletedHandler += new EventHandler<DataEventArgs>(PrinterConnnection_JobExecutionCompletedHandler);
                printer.PrinterConnection.PrinterConnectedHandler += new EventHandler(PrinterConnnection_PrinterConnectedHandler);
                printer.PrinterConnection.PrinterDisconnectedHandler += new EventHandler(PrinterConnnection_PrinterDisconnectedHandler);
                printer.PrinterConnection.PrinterStatusDataUpdatedHandler += new EventHandler(PrinterConnnection_PrinterStatusDataUpdatedHandler);
                printer.ConfigurationLoadErrorHandler += new EventHandler(printer_ConfigurationLoadErrorHandler);
            }
        }

        /// <summary>
        /// Removing a handler that was never added does nothing, so this may be called for any
        /// printer, attached or not.
        /// </summary>
        private void DetachPrinterEventHandler(PrinterModel printer)
        {
            printer.PrinterConnection.InitializeHandler -= new CancelEventHandler(PrinterConnnection_InitializeHandler);
            printer.PrinterConnection.PrinterConnectionInitializeErrorHandler -= new EventHandler(PrinterConnection_PrinterConnectionInitializeErrorHandler);
            printer.PrinterConnection.BeginJobExecutionHandler -= new EventHandler<DataEventArgs>(PrinterConnnection_BeginJobExecutionHandler);
            printer.PrinterConnection.JobExecutionCompletedHandler -= new EventHandler<DataEventArgs>(PrinterConnnection_JobExecutionCompletedHandler);
            printer.PrinterConnection.PrinterConnectedHandler -= new EventHandler(PrinterConnnection_PrinterConnectedHandler);
            printer.PrinterConnection.PrinterDisconnectedHandler -= new EventHandler(PrinterConnnection_PrinterDisconnectedHandler);
            printer.PrinterConnection.PrinterStatusDataUpdatedHandler -= new EventHandler(PrinterConnnection_PrinterStatusDataUpdatedHandler);
            printer.ConfigurationLoadErrorHandler -= new EventHandler(printer_ConfigurationLoadErrorHandler);
        }

        /// <summary>
        /// The sender is an object array: the connection first, and an optional message second. A
        /// missing or empty message falls back to the not-located text with the printer's serial
        /// number. Nothing is shown while _enableLocatePrinterErrorMessage is false.
        /// </summary>
        private void PrinterConnection_PrinterConnectionInitializeErrorHandler(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(PrinterConnection_PrinterConnectionInitializeErrorHandler), new object[] { sender, e });
            }
            else
            {
                if (_enableLocatePrinterErrorMessage)
                {
                    object[] senderArray = sender as object[];
                    if (senderArray != null && senderArray.Length > 0)
                    {
                        PrinterConnectionModel printerConnection = senderArray[0] as PrinterConnectionModel;
                        if (printerConnection != null)
                        {
                            string infoMessage = null;
                            if (senderArray.Length > 1)
                            {
                                infoMessage = senderArray[1].ToString();
                            }
                            if (string.IsNullOrEmpty(infoMessage))
                            {
                                infoMessage = "PRINTERJOB_ERROR_NOTLOCATED".GetResourceString(printerConnection.Printer.SerialNo);
                            }
                            GeneralUtility.ShowError(this, infoMessage);
                        }
                    }
                }
            }
        }

        private void PrinterConnnection_InitializeHandler(object sender, CancelEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Posted, not waited for: the raiser holds its connection's lock, which the UI
                // thread may be waiting for. The veto needs no control and is given at once.
                this.BeginInvoke(new CancelEventHandler(Internal_InitializeHandler), new object[] { sender, e });
                // The veto is decided from the sender array alone: when its second element is
                // false the raiser sees Cancel at once, the same decision
                // Internal_InitializeHandler makes later on the UI thread.
                object[] senderArray = sender as object[];
                if (senderArray != null && senderArray.Length >= 2 && !(bool)senderArray[1])
                    e.Cancel = true;
            }
            else
                Internal_InitializeHandler(sender, e);
        }

        /// <summary>
        /// When the array's second element is true, it creates the log file according to the
        /// LogCommunication setting and opens the log tab. It also attaches, once per connection, a
        /// communication monitor bound to that tab's rich text box. With error messages suppressed
        /// the tab is closed again, but the control and the monitor remain. A false second element
        /// cancels.
        /// </summary>
        private void Internal_InitializeHandler(Object sender, CancelEventArgs e)
        {
            object[] senderArray = sender as object[];
            if (senderArray != null && senderArray.Length >= 2)
            {
                PrinterConnectionModel printerConnection = senderArray[0] as PrinterConnectionModel;
                bool locatePrinterInWifi = (bool) senderArray[1];

                if (locatePrinterInWifi)
                {
                    printerConnection.CheckAndCreateCommunicationLogFile(Host.Settings.LogCommunication);
                    AddConnectionTabPage(printerConnection);
                    if (printerConnection.CommunicationMonitor == null)
                    {
                        Control connectionLogControl = GetConnectionLogControl(printerConnection);
                        printerConnection.CommunicationMonitor = new PrinterCommunicationMonitor(this, connectionLogControl as RichTextBox);
                    }
                    if (!_enableLocatePrinterErrorMessage)
                    {
                        ShowCommunicationLog(printerConnection.Printer, false);
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Connection events always post to the UI thread, even when raised on it, so these
        /// forwarding handlers return without waiting.
        /// </summary>
        private void PrinterConnnection_BeginJobExecutionHandler(object sender, DataEventArgs e)
        {
            this.BeginInvoke(new EventHandler<DataEventArgs>(Internal_BeginJobExecutionHandler), new object[] { sender, e });
        }

        private void PrinterConnnection_JobExecutionCompletedHandler(object sender, DataEventArgs e)
        {
            this.BeginInvoke(new EventHandler<DataEventArgs>(Internal_JobExecutionCompletedHandler), new object[] { sender, e });
        }

        private void PrinterConnnection_PrinterConnectedHandler(object sender, EventArgs e)
        {
            this.BeginInvoke(new EventHandler(Internal_PrinterConnectedHandler), new object[] { sender, e });
        }

        private void PrinterConnnection_PrinterDisconnectedHandler(object sender, EventArgs e)
        {
            this.BeginInvoke(new EventHandler(Internal_PrinterDisconnectedHandler), new object[] { sender, e });
        }

        private void PrinterConnnection_PrinterStatusDataUpdatedHandler(object sender, EventArgs e)
        {
            this.BeginInvoke(new EventHandler(Internal_PrinterStatusDataUpdatedHandler), new object[] { sender, e });
        }

        /// <summary>
        /// Configuration load errors are posted the same way; only GeneralErrorEventArgs carries a
        /// message to show.
        /// </summary>
        private void printer_ConfigurationLoadErrorHandler(object sender, EventArgs e)
        {
            this.BeginInvoke(new EventHandler(Internal_PrinterConfigurationLoadErrorHandler), new object[] { sender, e });
        }

        private void Internal_PrinterConfigurationLoadErrorHandler(object sender, EventArgs e)
        {
            GeneralErrorEventArgs ge = e as GeneralErrorEventArgs;
            if (ge != null)
            {
                GeneralUtility.ShowError(this, ge.Message);
            }
        }

        /// <summary>
        /// Job start and job end switch the row's check-box image between executing and idle.
        /// </summary>
        private void Internal_BeginJobExecutionHandler(object sender, DataEventArgs e)
        {
            if (sender != null) SetPrinterStateIconImage(sender as PrinterConnectionModel, true);
        }

        private void Internal_JobExecutionCompletedHandler(object sender, DataEventArgs e)
        {
            if (sender != null) SetPrinterStateIconImage(sender as PrinterConnectionModel, false);
        }

        /// <summary>
        /// On connect the icon is updated, and the log tab opens when ShowLogOnConnect is set.
        /// </summary>
        private void Internal_PrinterConnectedHandler(object sender, EventArgs e)
        {
            PrinterConnectionModel connection = sender as PrinterConnectionModel;
            if (connection != null)
            {
                SetPrinterIconImage(connection);
                if (Host.Settings.ShowLogOnConnect)
                {
                    ShowCommunicationLog(connection.Printer, true);
                }
            }
        }

        /// <summary>
        /// On disconnect both the icon and the status cells are refreshed from the connection.
        /// </summary>
        private void Internal_PrinterDisconnectedHandler(object sender, EventArgs e)
        {
            PrinterConnectionModel connection = sender as PrinterConnectionModel;
            if (connection != null)
            {
                SetPrinterIconImage(connection);
                SetPrinterStatusData(connection);
            }
        }

        private void Internal_PrinterStatusDataUpdatedHandler(object sender, EventArgs e)
        {
            if (sender != null) SetPrinterStatusData(sender as PrinterConnectionModel);
        }

        #endregion

        #region Printer Explorer List

        /// <summary>
        /// Rebuilds all rows from the store, skipping temporary printers. Each added row is
        /// selected as it arrives; with MultiSelect off, the first row ends up selected. Sorting is
        /// applied last.
        /// </summary>
        private void LoadItems()
        {
            printerListView.BeginUpdate();
            printerListView.Items.Clear();

            foreach (PrinterModel printer in _dataManager.Printers)
            {
                if (printer != null &&
                    !printer.IsTemporary)
                {
                    AddPrinterItem(printer);
                }
            }

            if (printerListView.Items.Count > 0)
            {
                printerListView.Items[0].Selected = true;
            }

            SortPrinterList();
            printerListView.EndUpdate();
        }

        /// <summary>
        /// Adding a row also selects it, scrolls it into view and attaches the printer's connection
        /// handlers, so every shown printer reports its events here.
        /// </summary>
        private void AddPrinterItem(PrinterModel printer)
        {
            if (printer.IsTemporary)
                return;

            ListViewItem lvi = GeneratePrinterListViewItem(printer);
            printerListView.Items.Add(lvi);
            lvi.Selected = true;
            printerListView.EnsureVisible(lvi.Index);
            AttachPrinterEventHandler(printer);
        }

        /// <summary>
        /// Delegates to GeneralUtility with the index of the last column, 10.
        /// </summary>
        private void AutoResizePrinterListColumns()
        {
            GeneralUtility.AutoResizeListViewColumns(printerListView, printerListView.Columns.Count - 1);
        }

        /// <summary>
        /// Handlers are detached even when no row is found, so removing a printer twice leaves no
        /// subscriptions.
        /// </summary>
        private void RemovePrinterItem(PrinterModel printer)
        {
            ListViewItem lvi = GetPrinterListViewItem(printer);
            if (lvi != null)
                printerListView.Items.Remove(lvi);
            DetachPrinterEventHandler(printer);
        }

        /// <summary>
        /// A printer without a row is added, so Update events also work as adds; the list is
        /// resorted after every call.
        /// </summary>
        private void UpdatePrinterItem(PrinterModel printer)
        {
            ListViewItem lvi = GetPrinterListViewItem(printer);
            if (lvi == null)
                AddPrinterItem(printer);
            else
            {
                SetPrinterListViewItem(lvi, printer);
                AttachPrinterEventHandler(printer);
            }
            SortPrinterList();
        }

        /// <summary>
        /// Matches rows by the Id of the PrinterModel in their Tag, ignoring case, with a linear
        /// scan; rows without such a tag are skipped.
        /// </summary>
        private ListViewItem GetPrinterListViewItem(PrinterModel printer)
        {
            foreach (ListViewItem lvi in printerListView.Items)
            {
                PrinterModel rowPrinter = lvi.Tag as PrinterModel;
                if (rowPrinter != null && rowPrinter.Id.Equals(printer.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return lvi;
                }
            }
            return null;
        }

        private ListViewItem GetPrinterListViewItem(PrinterConnectionModel printerConnection)
        {
            return GetPrinterListViewItem(printerConnection.Printer);
        }

        /// <summary>
        /// Fills every cell except production counter and ink level, which SetPrinterStatusData
        /// fills from connection status. The first cell stays empty because it only shows the
        /// icons. The printhead type comes from the first printhead, and an unknown type shows
        /// (Unsupported). The state image is set between raising and clearing the flag so
        /// printerListView_ItemCheck lets it through; before Load it is set to idle without asking
        /// the connection. Tag is set last, and GetPrinterListViewItem matches on it.
        /// </summary>
        private void SetPrinterListViewItem(ListViewItem lvi, PrinterModel printer)
        {
            lvi.Text = string.Empty;
            lvi.SubItems[PrinterNameColumnIndex].Text = printer.PrettyName;
            lvi.SubItems[PrinterTypeColumnIndex].Text = printer.PrinterTypeId;
            lvi.SubItems[PrinterSerialNoColumnIndex].Text = printer.SerialNo;
            lvi.SubItems[IpAddressColumnIndex].Text = printer.IP;

            PrintheadTypeModel printheadType = printer.Printheads[0].GetPrintheadType();
            if (printheadType != null)
            {
                lvi.SubItems[PrintheadTypeColumnIndex].Text = printheadType.DisplayName;
            }
            else
            {
                lvi.SubItems[PrintheadTypeColumnIndex].Text = "(Unsupported)";
            }

            lvi.SubItems[PrinterHeadsColumnIndex].Text = printer.Heads.ToString();
            lvi.SubItems[PrinterJetsColumnIndex].Text = printer.Jets.ToString();
            lvi.SubItems[LastConnectedTimeColumnIndex].Text = printer.LastConnected;

            lvi.ImageKey = GetPrinterImageKey(printer);
            _itemCheckWasFromProgramCode = true;
            if (_formLoaded)
                lvi.StateImageIndex = GetPrinterStateImageIndex(printer.PrinterConnection.IsJobAvailable());
            else
                lvi.StateImageIndex = GetPrinterStateImageIndex(false);
            _itemCheckWasFromProgramCode = false;

            lvi.Tag = printer;
        }

        /// <summary>
        /// A new ListViewItem already holds one subitem for its own text. Adding one empty subitem
        /// per column (11) gives 12, so every index from 0 to 10 exists before
        /// SetPrinterListViewItem writes to it.
        /// </summary>
        private ListViewItem GeneratePrinterListViewItem(PrinterModel printer)
        {
            if (printer == null) throw new ArgumentNullException("item");
            ListViewItem lvi = new ListViewItem();
            for (int colIndex = 0; colIndex < printerListView.Columns.Count; colIndex++)
            {
                lvi.SubItems.Add(string.Empty);
            }
            SetPrinterListViewItem(lvi, printer);
            return lvi;
        }

        /// <summary>
        /// Writes the counter, ink level and last-connected time from the connection's status data.
        /// Ink level is shown only when the first printhead's type supports it; otherwise the cell
        /// is emptied.
        /// </summary>
        private void SetPrinterStatusData(PrinterConnectionModel printerConnection)
        {
            ListViewItem lvi = GetPrinterListViewItem(printerConnection);
            if (lvi != null)
            {
                bool supportInkLevel = false;
                PrintheadTypeModel printheadType = printerConnection.Printer.Printheads[0].GetPrintheadType();
                if (printheadType != null && printheadType.SupportInkLevel) supportInkLevel = true;
                PrinterConnectionModel.PrinterStatusData statusData = printerConnection.StatusData;
                lvi.SubItems[ProductionCounterColumnIndex].Text = statusData.ProductionCounter.ToString();
                lvi.SubItems[InkLevelColumnIndex].Text = supportInkLevel ? statusData.GetFormattedInkLevelData() : string.Empty;
                lvi.SubItems[LastConnectedTimeColumnIndex].Text = printerConnection.Printer.LastConnected;
            }
        }

        /// <summary>
        /// Only the connection icon changes; the other cells keep their text.
        /// </summary>
        private void SetPrinterIconImage(PrinterConnectionModel printerConnection)
        {
            ListViewItem lvi = GetPrinterListViewItem(printerConnection);
            if (lvi != null)
            {
                lvi.ImageKey = GetPrinterImageKey(printerConnection.Printer);
            }
        }

        /// <summary>
        /// Changes the state image under the same flag as SetPrinterListViewItem, then calls
        /// Invalidate and Update on the row's bounds so it repaints immediately instead of at the
        /// next paint.
        /// </summary>
        private void SetPrinterStateIconImage(PrinterConnectionModel printerConnection, bool jobExecution)
        {
            ListViewItem lvi = GetPrinterListViewItem(printerConnection);
            if (lvi != null)
            {
                _itemCheckWasFromProgramCode = true;
                lvi.StateImageIndex = GetPrinterStateImageIndex(jobExecution);
                printerListView.Invalidate(lvi.Bounds);
                printerListView.Update();
                _itemCheckWasFromProgramCode = false;
            }
        }

        /// <summary>
        /// Index 1 is the execution image and index 0 the none image of printerStateImageList.
        /// </summary>
        private int GetPrinterStateImageIndex(bool jobExecuting)
        {
            return jobExecuting ? 1 : 0;
        }

        /// <summary>
        /// The order of checks matters: virtual comes first, then a live connection, then the
        /// detector's online list looked up by Id, and offline last. Before Load only virtual or
        /// offline is returned, without touching the connection or detector.
        /// </summary>
        private string GetPrinterImageKey(PrinterModel printer)
        {
            if (_formLoaded)
            {
                if (printer.IsVirtual) return "virtualPrinter";
                else if (printer.PrinterConnection.IsConnected()) return "connectedPrinter";
                else if (PrinterDetector.IsPrinterOnline(printer.Id)) return "onlinePrinter";
                else return "offlinePrinter";
            }
            else
            {
                if (printer.IsVirtual) return "virtualPrinter";
                else return "offlinePrinter";
            }
        }
        #endregion

        #region IPluginPanelChild Members

        /// <summary>
        /// Entry point used by the host: reads the arguments, subscribes and fills the list, then
        /// places the form in the given control collection.
        /// </summary>
        public void PlugIn(Control.ControlCollection controls, params object[] args)
        {
            Initialize(args);
            this.DisplayPanelChildIn(controls);
        }

        /// <summary>
        /// Picks arguments by type, so their order does not matter, and when a type appears twice
        /// the later one wins. A PrinterManager must be among them, since the subscriptions and
        /// LoadItems use it right after the loop. Data and IP-address change events both go to the
        /// same handler.
        /// </summary>
        private void Initialize(params object[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] is PropertyList)
                {
                    PropertyList pl = args[i] as PropertyList;
                    _maxLines = pl.GetIntProperty("MAXLINES", Host.Settings.LogLines);
                }
                else if (args[i] is PrinterManager)
                {
                    _dataManager = args[i] as PrinterManager;
                }
                else if (args[i] is IPrintNodePanel)
                {
                    _printNodePanel = args[i] as IPrintNodePanel;
                }
                else if (args[i] is DocumentContainer)
                {
                    _mdiContainer = args[i] as DocumentContainer;
                }
            }
            _dataManager.DataChangeEventHandler += new EventHandler<NorleRio.Orion.Model.DataChangeEventArgs<PrinterModel>>(_dataManager_DataChangeEventHandler);
            _dataManager.IPAddressChangeEventHandler += new EventHandler<NorleRio.Orion.Model.DataChangeEventArgs<PrinterModel>>(_dataManager_DataChangeEventHandler);

            Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);
            Host.PaintTheme.PaintThemeChanged += new EventHandler(Host_PaintThemeChanged);

            PrinterDetector.OnlinePrinterListUpdatedHandler += new EventHandler(PrinterDetector_OnlinePrinterListUpdatedHandler);

            LoadItems();
            AutoResizePrinterListColumns();
        }

        /// <summary>
        /// Reads the current visual and tab styles from ThisUtils; called on theme change and once
        /// from Load.
        /// </summary>
        void Host_PaintThemeChanged(object sender, EventArgs e)
        {
            printerExplorerDockingTab.VisualStyle = ThisUtils.GetVisualStyle();
            printerExplorerDockingTab.TabStyle = ThisUtils.GetTabStyle();
        }

        /// <summary>
        /// Reverses the subscriptions made by Initialize and by the rows, including each printer's
        /// connection handlers. It then removes the form from its parent, closes it and disposes
        /// it, so the instance cannot be plugged in again.
        /// </summary>
        public void UnPlugIn()
        {
            Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);
            Host.PaintTheme.PaintThemeChanged -= new EventHandler(Host_PaintThemeChanged);

            _dataManager.DataChangeEventHandler -= new EventHandler<NorleRio.Orion.Model.DataChangeEventArgs<PrinterModel>>(_dataManager_DataChangeEventHandler);
            _dataManager.IPAddressChangeEventHandler -= new EventHandler<NorleRio.Orion.Model.DataChangeEventArgs<PrinterModel>>(_dataManager_DataChangeEventHandler);


            PrinterDetector.OnlinePrinterListUpdatedHandler -= new EventHandler(PrinterDetector_OnlinePrinterListUpdatedHandler);
            foreach (PrinterModel printer in _dataManager.Printers)
            {
                DetachPrinterEventHandler(printer);
            }

            if (this.Parent != null)
                this.Parent.Controls.Remove(this);
            Close();
            Dispose();
        }

        /// <summary>
        /// Applies the localized texts again, first to the components in the container through
        /// GeneralUtility. The list tab and each column header are not in that container, so they
        /// are updated by their resource names.
        /// </summary>
        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());

            GeneralUtility.ApplyLangugageResourceForFormComponents(this.components.Components, resources);

            resources.ApplyResources(this.printerListTabPage, "printerListTabPage");
            resources.ApplyResources(this.statusIconColumn, "statusIconColumn");
            resources.ApplyResources(this.nameColumn, "nameColumn");
            resources.ApplyResources(this.serialNoColumn, "serialNoColumn");
            resources.ApplyResources(this.ipColumn, "ipColumn");
            resources.ApplyResources(this.printerTypeColumn, "printerTypeColumn");
            resources.ApplyResources(this.headTypeColumn, "headTypeColumn");
            resources.ApplyResources(this.headsColumn, "headsColumn");
            resources.ApplyResources(this.jetsColumn, "jetsColumn");
            resources.ApplyResources(this.productionCounterColumn, "productionCounterColumn");
            resources.ApplyResources(this.inkLevelColumn, "inkLevelColumn");
            resources.ApplyResources(this.lastConnectedColumn, "lastConnectedColumn");

            resources.ReleaseAllResources();
        }
        #endregion

        #region C1DockingTab Control

        /// <summary>
        /// Matches tab pages by reference to the connection stored in Tag; returns null when the
        /// connection has no tab in the docking tab.
        /// </summary>
        private C1DockingTabPage GetConnectionTabPage(PrinterConnectionModel printerConnection)
        {
            foreach (C1DockingTabPage tabPage in this.printerExplorerDockingTab.TabPages)
            {
                if (tabPage.Tag != null && tabPage.Tag == printerConnection)
                {
                    return tabPage;
                }
            }
            return null;
        }

        /// <summary>
        /// One read-only rich text box per connection, created on first use and kept for the life
        /// of the form even after its tab closes. Reopening a log tab therefore shows the earlier
        /// text, and the communication monitor keeps a live control.
        /// </summary>
        private List<Control> _connectionLogControlList = new List<Control>();
        private Control GetConnectionLogControl(PrinterConnectionModel printerConnection)
        {
            foreach (Control control in _connectionLogControlList)
            {
                if (control.Tag == printerConnection)
                    return control;
            }
            return null;          
        }        

        /// <summary>
        /// Creates the log control on first use; otherwise it looks for the control's tab. When
        /// there is no tab, or the tab is no longer in the docking tab, a new page titled with the
        /// printer Id is added. If the control is not already on that page it is moved there. Its
        /// RTF is copied out before the move and written back after so the log text is kept, and
        /// the view scrolls to the end.
        /// </summary>
        private C1DockingTabPage AddConnectionTabPage(PrinterConnectionModel printerConnection)
        {
            Control connectionLogControl = GetConnectionLogControl(printerConnection);
            C1DockingTabPage tabPage = null;
            if (connectionLogControl == null)
            {
                connectionLogControl = new RichTextBox50W();
                connectionLogControl.Tag = printerConnection;
                RichTextBox rtBox = connectionLogControl as RichTextBox;
                rtBox.ReadOnly = true;
                rtBox.WordWrap = false;
                _connectionLogControlList.Add(connectionLogControl);
            }
            else
            {
                tabPage = GetConnectionTabPage(printerConnection);
            }
            if (tabPage == null || this.printerExplorerDockingTab.TabPages.IndexOf(tabPage) < 0)
            {
                tabPage = new C1DockingTabPage();
                tabPage.Tag = printerConnection;
                tabPage.Text = printerConnection.Printer.Id;
                this.printerExplorerDockingTab.TabPages.Add(tabPage);
            }
            if (connectionLogControl.Parent != tabPage)
            {
                RichTextBox tb = connectionLogControl as RichTextBox;
                string rtf = tb.Rtf;
                if (connectionLogControl.Parent != null)
                {
                    connectionLogControl.Parent.Controls.Remove(connectionLogControl);
                }
                connectionLogControl.DisplayChildControlIn(tabPage.Controls);
                tb.Rtf = rtf;
                tb.SelectionStart = tb.TextLength;
                tb.ScrollToCaret();
            }
            return tabPage;
        }

        /// <summary>
        /// Removing the page leaves the log control in _connectionLogControlList, and
        /// AddConnectionTabPage moves it to a new page later.
        /// </summary>
        private void RemoveConnectionTabPage(PrinterConnectionModel printerConnection)
        {
            C1DockingTabPage tabPage = GetConnectionTabPage(printerConnection);
            if (tabPage != null && this.printerExplorerDockingTab.TabPages.IndexOf(tabPage) >= 0)
            {
                this.printerExplorerDockingTab.TabPages.Remove(tabPage);
            }
        }

        /// <summary>
        /// Only log tabs get a close box; the list tab cannot be closed. Switching to a log tab
        /// scrolls its text to the end and repaints the page.
        /// </summary>
        private void printerExplorerDockingTab_SelectedTabChanged(object sender, EventArgs e)
        {
            C1DockingTabPage selectedPage = printerExplorerDockingTab.SelectedTab;
            if (selectedPage == printerListTabPage)
            {
                this.printerExplorerDockingTab.CanCloseTabs = false;
            }
            else  // printer connection monitor tab selected
            {
                printerExplorerDockingTab.CanCloseTabs = true;
                PrinterConnectionModel printerConnection = selectedPage.Tag as PrinterConnectionModel;
                if (printerConnection != null)
                {
                    RichTextBox richTextBox = GetConnectionLogControl(printerConnection) as RichTextBox;
                    richTextBox.SelectionStart = richTextBox.TextLength;
                    richTextBox.ScrollToCaret();
                    selectedPage.Refresh();
                }
            }
        }        

        /// <summary>
        /// The list tab refuses to close. For a log tab, the rich text box tagged with a connection
        /// is taken off the page first, with its RTF kept, so it stays in _connectionLogControlList
        /// for the next AddConnectionTabPage.
        /// </summary>
        private void printerExplorerDockingTab_TabPageClosing(object sender, TabPageCancelEventArgs e)
        {
            if (e.TabPage == printerListTabPage)
            {
                e.Cancel = true;
            }
            else
            {
                if (e.TabPage != null)
                {
                    RichTextBox rtbox = null;
                    foreach (Control ctrl in e.TabPage.Controls)
                    {
                        if (ctrl is RichTextBox && ctrl.Tag != null && ctrl.Tag is PrinterConnectionModel)
                        {
                            rtbox = ctrl as RichTextBox;
                            break;
                        }
                    }
                    if (rtbox != null)
                    {
                        string rtf = rtbox.Rtf;
                        e.TabPage.Controls.Remove(rtbox);
                        rtbox.Rtf = rtf;
                    }
                }
            }            
        }
        #endregion

        #region sub-class implementation
        /// <summary>
        /// Compares two rows for the ListView using the column and direction given at construction;
        /// the default constructor gives column 0 ascending.
        /// </summary>
        public class PrinterListItemComparer : IComparer
        {
            private int col;
            private bool _increasing;

            public PrinterListItemComparer()
            {
                col = 0;
                _increasing = true;
            }
            public PrinterListItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }
            /// <summary>
            /// Returns 0 when the first item reports no image list, which happens when it is not in
            /// a list view. Column 0 sorts by icon position: connectedPrinter, onlinePrinter,
            /// offlinePrinter, virtualPrinter. Text columns compare ignoring case. Any exception
            /// leaves the result at 0, and descending order negates the result.
            /// </summary>
            public int Compare(object x, object y)
            {
                ListViewItem lviX = (ListViewItem)x;
                ListViewItem lviY = (ListViewItem)y;
                if (lviX.ImageList == null) 
                    return 0;
                int result = 0;
                try
                {
                    if (col == StatusIconColumnIndex)
                    {
                        ImageList imageList = lviX.ImageList;
                        result = imageList.Images.IndexOfKey(lviX.ImageKey).CompareTo(imageList.Images.IndexOfKey(lviY.ImageKey));
                    }
                    else if (col == PrinterNameColumnIndex || col == PrinterTypeColumnIndex ||
                            col == PrinterSerialNoColumnIndex || col == PrintheadTypeColumnIndex ||
                            col == LastConnectedTimeColumnIndex)
                    {
                        result = string.Compare(lviX.SubItems[col].Text, lviY.SubItems[col].Text, true);
                    }
                    else if (col == IpAddressColumnIndex)
                    {
                        // compare IP Address
                        string ipAddrX = lviX.SubItems[col].Text;
                        string ipAddrY = lviY.SubItems[col].Text;
                        if (!NorleRio.Orion.Utility.GeneralUtility.IsValidIpAddress(ipAddrX)) ipAddrX = "0.0.0.0";
                        if (!NorleRio.Orion.Utility.GeneralUtility.IsValidIpAddress(ipAddrY)) ipAddrY = "0.0.0.0";
                        uint valueX = NorleRio.Orion.Utility.GeneralUtility.InternetStringToNumber(ipAddrX);
                        uint valueY = NorleRio.Orion.Utility.GeneralUtility.InternetStringToNumber(ipAddrY);
                        result = valueX.CompareTo(valueY);
                    }
                    else if (col == PrinterHeadsColumnIndex || col == PrinterJetsColumnIndex ||
                             col == ProductionCounterColumnIndex)
                    {
                        // compare integer
                        int valueX = 0;
                        int valueY = 0;
                        // TryParse leaves 0 on failure, so an empty or non-numeric cell sorts like
                        // 0.
                        int.TryParse(lviX.SubItems[col].Text, out valueX);
                        int.TryParse(lviY.SubItems[col].Text, out valueY);
                        result = valueX.CompareTo(valueY);
                    }
                    else if (col == InkLevelColumnIndex)
                    {
                        // results in percentage
                        string strInkLevelX = lviX.SubItems[col].Text;
                        string strInkLevelY = lviY.SubItems[col].Text;
                        // Rows are compared by the first parsed value. A null parse result sorts
                        // before a non-null one, and two nulls are equal.
                        float[] inkLevelX = PrinterConnectionModel.PrinterStatusData.ParseInkLevelData(strInkLevelX);
                        float[] inkLevelY = PrinterConnectionModel.PrinterStatusData.ParseInkLevelData(strInkLevelY);
                        if (inkLevelX != null && inkLevelX.Length > 0 && inkLevelY != null && inkLevelY.Length > 0)
                        {
                            result = inkLevelX[0].CompareTo(inkLevelY[0]); // the average of all heads
                        }
                        else if (inkLevelX == inkLevelY && inkLevelX == null) result = 0;
                        else if (inkLevelX == null) result = -1;
                        else result = 1;
                    }
                }
                catch { }
                if (!_increasing) result = -result;
                return result;
            }
        }
        #endregion

    }

}

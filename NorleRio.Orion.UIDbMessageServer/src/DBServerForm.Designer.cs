namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class DBServerForm : NorleRio.Orion.UI.OrionFormBase, NorleRio.Orion.Model.IServerModule
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBServerForm));
            this.serverSplitContainer = new System.Windows.Forms.SplitContainer();
            this.serverLogTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.serverLogRichTextBox = new NorleRio.Orion.UI.RichTextBox50W();
            this.serverOperationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.jobFileWatcherButton = new System.Windows.Forms.Button();
            this.startServerButton = new System.Windows.Forms.Button();
            this.stopServerButton = new System.Windows.Forms.Button();
            this.serverSettingsButton = new System.Windows.Forms.Button();
            this.dataIdMessageMapButton = new System.Windows.Forms.Button();
            this.printerTabControl = new System.Windows.Forms.TabControl();
            this.printersTabPage = new System.Windows.Forms.TabPage();
            this.printersTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.exportMessageButton = new SimpleSplitButton();
            this.startMonitorPrinterButton = new System.Windows.Forms.Button();
            this.stopMonitorPrinterButton = new System.Windows.Forms.Button();
            this.clearPrinterMessagesButton = new System.Windows.Forms.Button();
            this.printersFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.sendMessageButton = new System.Windows.Forms.Button();
            this.printerStatusImageList = new System.Windows.Forms.ImageList(this.components);
            this.printerContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.startMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.refreshPrintStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshPrintBitmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator2ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.clearPrinterMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMessageToPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMessageToUSBStickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.serverStatusStrip = new System.Windows.Forms.StatusStrip();
            this.statusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.serverIdToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.serverStatusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.messageCountToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.datetimeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.serverStatusLabel = new System.Windows.Forms.Label();
            this.serverTimer = new System.Windows.Forms.Timer(this.components);
            this.printerOperationImageList = new System.Windows.Forms.ImageList(this.components);
            this.tabPageContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.stopMonitor2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshPrintStatus2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshPrintBitmap2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.clearPrinterMessages2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendMessageToPrinter2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMessageToUSBStick2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bitmapContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveBitmapToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printBitmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMessageContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportToUSBStickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToShareFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.serverSplitContainer)).BeginInit();
            this.serverSplitContainer.Panel1.SuspendLayout();
            this.serverSplitContainer.Panel2.SuspendLayout();
            this.serverSplitContainer.SuspendLayout();
            this.serverLogTableLayoutPanel.SuspendLayout();
            this.serverOperationTableLayoutPanel.SuspendLayout();
            this.printerTabControl.SuspendLayout();
            this.printersTabPage.SuspendLayout();
            this.printersTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printersFlexGrid)).BeginInit();
            this.printerContextMenuStrip.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.serverStatusStrip.SuspendLayout();
            this.tabPageContextMenuStrip.SuspendLayout();
            this.bitmapContextMenuStrip.SuspendLayout();
            this.exportMessageContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // serverSplitContainer
            // 
            resources.ApplyResources(this.serverSplitContainer, "serverSplitContainer");
            this.serverSplitContainer.Name = "serverSplitContainer";
            // 
            // serverSplitContainer.Panel1
            // 
            this.serverSplitContainer.Panel1.Controls.Add(this.serverLogTableLayoutPanel);
            // 
            // serverSplitContainer.Panel2
            // 
            this.serverSplitContainer.Panel2.Controls.Add(this.printerTabControl);
            // 
            // serverLogTableLayoutPanel
            // 
            resources.ApplyResources(this.serverLogTableLayoutPanel, "serverLogTableLayoutPanel");
            this.serverLogTableLayoutPanel.Controls.Add(this.serverLogRichTextBox, 0, 0);
            this.serverLogTableLayoutPanel.Controls.Add(this.serverOperationTableLayoutPanel, 1, 0);
            this.serverLogTableLayoutPanel.Name = "serverLogTableLayoutPanel";
            // 
            // serverLogRichTextBox
            // 
            resources.ApplyResources(this.serverLogRichTextBox, "serverLogRichTextBox");
            this.serverLogRichTextBox.Name = "serverLogRichTextBox";
            this.serverLogRichTextBox.ReadOnly = true;
            this.serverLogRichTextBox.Resize += new System.EventHandler(this.serverLogRichTextBox_Resize);
            // 
            // serverOperationTableLayoutPanel
            // 
            resources.ApplyResources(this.serverOperationTableLayoutPanel, "serverOperationTableLayoutPanel");
            this.serverOperationTableLayoutPanel.Controls.Add(this.jobFileWatcherButton, 0, 5);
            this.serverOperationTableLayoutPanel.Controls.Add(this.startServerButton, 0, 0);
            this.serverOperationTableLayoutPanel.Controls.Add(this.stopServerButton, 0, 1);
            this.serverOperationTableLayoutPanel.Controls.Add(this.serverSettingsButton, 0, 3);
            this.serverOperationTableLayoutPanel.Controls.Add(this.dataIdMessageMapButton, 0, 4);
            this.serverOperationTableLayoutPanel.Name = "serverOperationTableLayoutPanel";
            // 
            // jobFileWatcherButton
            // 
            resources.ApplyResources(this.jobFileWatcherButton, "jobFileWatcherButton");
            this.jobFileWatcherButton.Name = "jobFileWatcherButton";
            this.jobFileWatcherButton.UseVisualStyleBackColor = true;
            this.jobFileWatcherButton.Click += new System.EventHandler(this.jobFileWatcherButton_Click);
            // 
            // startServerButton
            // 
            resources.ApplyResources(this.startServerButton, "startServerButton");
            this.startServerButton.Name = "startServerButton";
            this.startServerButton.UseVisualStyleBackColor = true;
            this.startServerButton.Click += new System.EventHandler(this.startServerButton_Click);
            // 
            // stopServerButton
            // 
            resources.ApplyResources(this.stopServerButton, "stopServerButton");
            this.stopServerButton.Name = "stopServerButton";
            this.stopServerButton.UseVisualStyleBackColor = true;
            this.stopServerButton.Click += new System.EventHandler(this.stopServerButton_Click);
            // 
            // serverSettingsButton
            // 
            resources.ApplyResources(this.serverSettingsButton, "serverSettingsButton");
            this.serverSettingsButton.Name = "serverSettingsButton";
            this.serverSettingsButton.UseVisualStyleBackColor = true;
            this.serverSettingsButton.Click += new System.EventHandler(this.serverSettingsButton_Click);
            // 
            // dataIdMessageMapButton
            // 
            resources.ApplyResources(this.dataIdMessageMapButton, "dataIdMessageMapButton");
            this.dataIdMessageMapButton.Name = "dataIdMessageMapButton";
            this.dataIdMessageMapButton.UseVisualStyleBackColor = true;
            this.dataIdMessageMapButton.Click += new System.EventHandler(this.dataIdMessageMapButton_Click);
            // 
            // printerTabControl
            // 
            this.printerTabControl.Controls.Add(this.printersTabPage);
            resources.ApplyResources(this.printerTabControl, "printerTabControl");
            this.printerTabControl.ImageList = this.printerStatusImageList;
            this.printerTabControl.Name = "printerTabControl";
            this.printerTabControl.SelectedIndex = 0;
            this.printerTabControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.printerTabControl_MouseUp);
            // 
            // printersTabPage
            // 
            this.printersTabPage.Controls.Add(this.printersTableLayoutPanel);
            resources.ApplyResources(this.printersTabPage, "printersTabPage");
            this.printersTabPage.Name = "printersTabPage";
            this.printersTabPage.UseVisualStyleBackColor = true;
            // 
            // printersTableLayoutPanel
            // 
            resources.ApplyResources(this.printersTableLayoutPanel, "printersTableLayoutPanel");
            this.printersTableLayoutPanel.Controls.Add(this.exportMessageButton, 4, 1);
            this.printersTableLayoutPanel.Controls.Add(this.startMonitorPrinterButton, 0, 1);
            this.printersTableLayoutPanel.Controls.Add(this.stopMonitorPrinterButton, 1, 1);
            this.printersTableLayoutPanel.Controls.Add(this.clearPrinterMessagesButton, 5, 1);
            this.printersTableLayoutPanel.Controls.Add(this.printersFlexGrid, 0, 0);
            this.printersTableLayoutPanel.Controls.Add(this.sendMessageButton, 3, 1);
            this.printersTableLayoutPanel.Name = "printersTableLayoutPanel";
            // 
            // exportMessageButton
            // 
            resources.ApplyResources(this.exportMessageButton, "exportMessageButton");
            this.exportMessageButton.Name = "exportMessageButton";
            this.exportMessageButton.UseVisualStyleBackColor = true;
            this.exportMessageButton.Click += new System.EventHandler(this.exportMessageButton_Click);
            // 
            // startMonitorPrinterButton
            // 
            resources.ApplyResources(this.startMonitorPrinterButton, "startMonitorPrinterButton");
            this.startMonitorPrinterButton.Name = "startMonitorPrinterButton";
            this.startMonitorPrinterButton.UseVisualStyleBackColor = true;
            this.startMonitorPrinterButton.Click += new System.EventHandler(this.startMonitorPrinterButton_Click);
            // 
            // stopMonitorPrinterButton
            // 
            resources.ApplyResources(this.stopMonitorPrinterButton, "stopMonitorPrinterButton");
            this.stopMonitorPrinterButton.Name = "stopMonitorPrinterButton";
            this.stopMonitorPrinterButton.UseVisualStyleBackColor = true;
            this.stopMonitorPrinterButton.Click += new System.EventHandler(this.stopMonitorPrinterButton_Click);
            // 
            // clearPrinterMessagesButton
            // 
            resources.ApplyResources(this.clearPrinterMessagesButton, "clearPrinterMessagesButton");
            this.clearPrinterMessagesButton.Name = "clearPrinterMessagesButton";
            this.clearPrinterMessagesButton.UseVisualStyleBackColor = true;
            this.clearPrinterMessagesButton.Click += new System.EventHandler(this.clearPrinterMessagesButton_Click);
            // 
            // printersFlexGrid
            // 
            this.printersFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            resources.ApplyResources(this.printersFlexGrid, "printersFlexGrid");
            this.printersTableLayoutPanel.SetColumnSpan(this.printersFlexGrid, 6);
            this.printersFlexGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.printersFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.printersFlexGrid.Name = "printersFlexGrid";
            this.printersFlexGrid.Rows.Count = 2;
            this.printersFlexGrid.Rows.DefaultSize = 20;
            this.printersFlexGrid.StyleInfo = resources.GetString("printersFlexGrid.StyleInfo");
            this.printersFlexGrid.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.System;
            this.printersFlexGrid.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.printersFlexGrid_AfterSelChange);
            this.printersFlexGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.printersFlexGrid_OwnerDrawCell);
            this.printersFlexGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.printersFlexGrid_MouseUp);
            // 
            // sendMessageButton
            // 
            resources.ApplyResources(this.sendMessageButton, "sendMessageButton");
            this.sendMessageButton.Name = "sendMessageButton";
            this.sendMessageButton.UseVisualStyleBackColor = true;
            this.sendMessageButton.Click += new System.EventHandler(this.sendMessageButton_Click);
            // 
            // printerStatusImageList
            // 
            this.printerStatusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printerStatusImageList.ImageStream")));
            this.printerStatusImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.printerStatusImageList.Images.SetKeyName(0, "offline");
            this.printerStatusImageList.Images.SetKeyName(1, "online");
            this.printerStatusImageList.Images.SetKeyName(2, "connected");
            this.printerStatusImageList.Images.SetKeyName(3, "virtual");
            // 
            // printerContextMenuStrip
            // 
            this.printerContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startMonitorToolStripMenuItem,
            this.stopMonitorToolStripMenuItem,
            this.separatorToolStripMenuItem,
            this.refreshPrintStatusToolStripMenuItem,
            this.refreshPrintBitmapToolStripMenuItem,
            this.separator2ToolStripMenuItem,
            this.clearPrinterMessagesToolStripMenuItem,
            this.sendMessageToPrinterToolStripMenuItem,
            this.exportMessageToUSBStickToolStripMenuItem});
            this.printerContextMenuStrip.Name = "printerContextMenuStrip";
            resources.ApplyResources(this.printerContextMenuStrip, "printerContextMenuStrip");
            this.printerContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.printerContextMenuStrip_Opening);
            // 
            // startMonitorToolStripMenuItem
            // 
            this.startMonitorToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.StartMonitor_24;
            resources.ApplyResources(this.startMonitorToolStripMenuItem, "startMonitorToolStripMenuItem");
            this.startMonitorToolStripMenuItem.Name = "startMonitorToolStripMenuItem";
            this.startMonitorToolStripMenuItem.Click += new System.EventHandler(this.startMonitorToolStripMenuItem_Click);
            // 
            // stopMonitorToolStripMenuItem
            // 
            this.stopMonitorToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.StopMonitor_24;
            resources.ApplyResources(this.stopMonitorToolStripMenuItem, "stopMonitorToolStripMenuItem");
            this.stopMonitorToolStripMenuItem.Name = "stopMonitorToolStripMenuItem";
            this.stopMonitorToolStripMenuItem.Click += new System.EventHandler(this.stopMonitorToolStripMenuItem_Click);
            // 
            // separatorToolStripMenuItem
            // 
            this.separatorToolStripMenuItem.Name = "separatorToolStripMenuItem";
            resources.ApplyResources(this.separatorToolStripMenuItem, "separatorToolStripMenuItem");
            // 
            // refreshPrintStatusToolStripMenuItem
            // 
            this.refreshPrintStatusToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.RefreshColor_24;
            resources.ApplyResources(this.refreshPrintStatusToolStripMenuItem, "refreshPrintStatusToolStripMenuItem");
            this.refreshPrintStatusToolStripMenuItem.Name = "refreshPrintStatusToolStripMenuItem";
            this.refreshPrintStatusToolStripMenuItem.Click += new System.EventHandler(this.refreshPrintStatusToolStripMenuItem_Click);
            // 
            // refreshPrintBitmapToolStripMenuItem
            // 
            this.refreshPrintBitmapToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.RefreshBmp_24;
            resources.ApplyResources(this.refreshPrintBitmapToolStripMenuItem, "refreshPrintBitmapToolStripMenuItem");
            this.refreshPrintBitmapToolStripMenuItem.Name = "refreshPrintBitmapToolStripMenuItem";
            this.refreshPrintBitmapToolStripMenuItem.Click += new System.EventHandler(this.refreshPrintBitmapToolStripMenuItem_Click);
            // 
            // separator2ToolStripMenuItem
            // 
            this.separator2ToolStripMenuItem.Name = "separator2ToolStripMenuItem";
            resources.ApplyResources(this.separator2ToolStripMenuItem, "separator2ToolStripMenuItem");
            // 
            // clearPrinterMessagesToolStripMenuItem
            // 
            this.clearPrinterMessagesToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.ClearFiles_24;
            resources.ApplyResources(this.clearPrinterMessagesToolStripMenuItem, "clearPrinterMessagesToolStripMenuItem");
            this.clearPrinterMessagesToolStripMenuItem.Name = "clearPrinterMessagesToolStripMenuItem";
            this.clearPrinterMessagesToolStripMenuItem.Click += new System.EventHandler(this.clearPrinterMessagesToolStripMenuItem_Click);
            // 
            // sendMessageToPrinterToolStripMenuItem
            // 
            this.sendMessageToPrinterToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.SendToPrinter_24;
            resources.ApplyResources(this.sendMessageToPrinterToolStripMenuItem, "sendMessageToPrinterToolStripMenuItem");
            this.sendMessageToPrinterToolStripMenuItem.Name = "sendMessageToPrinterToolStripMenuItem";
            this.sendMessageToPrinterToolStripMenuItem.Click += new System.EventHandler(this.sendMessageToPrinterToolStripMenuItem_Click);
            // 
            // exportMessageToUSBStickToolStripMenuItem
            // 
            this.exportMessageToUSBStickToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.ExportToUSB_24;
            resources.ApplyResources(this.exportMessageToUSBStickToolStripMenuItem, "exportMessageToUSBStickToolStripMenuItem");
            this.exportMessageToUSBStickToolStripMenuItem.Name = "exportMessageToUSBStickToolStripMenuItem";
            this.exportMessageToUSBStickToolStripMenuItem.Click += new System.EventHandler(this.exportMessageToUSBStickToolStripMenuItem_Click);
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.serverStatusStrip, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.serverSplitContainer, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.serverStatusLabel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // serverStatusStrip
            // 
            this.serverStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusToolStripStatusLabel,
            this.serverIdToolStripStatusLabel,
            this.serverStatusToolStripStatusLabel,
            this.messageCountToolStripStatusLabel,
            this.datetimeToolStripStatusLabel});
            resources.ApplyResources(this.serverStatusStrip, "serverStatusStrip");
            this.serverStatusStrip.Name = "serverStatusStrip";
            this.serverStatusStrip.ShowItemToolTips = true;
            // 
            // statusToolStripStatusLabel
            // 
            this.statusToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusToolStripStatusLabel.Name = "statusToolStripStatusLabel";
            resources.ApplyResources(this.statusToolStripStatusLabel, "statusToolStripStatusLabel");
            this.statusToolStripStatusLabel.Spring = true;
            // 
            // serverIdToolStripStatusLabel
            // 
            this.serverIdToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.serverIdToolStripStatusLabel.Name = "serverIdToolStripStatusLabel";
            resources.ApplyResources(this.serverIdToolStripStatusLabel, "serverIdToolStripStatusLabel");
            this.serverIdToolStripStatusLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.serverIdToolStripStatusLabel_MouseUp);
            // 
            // serverStatusToolStripStatusLabel
            // 
            resources.ApplyResources(this.serverStatusToolStripStatusLabel, "serverStatusToolStripStatusLabel");
            this.serverStatusToolStripStatusLabel.BackColor = System.Drawing.Color.Green;
            this.serverStatusToolStripStatusLabel.ForeColor = System.Drawing.Color.White;
            this.serverStatusToolStripStatusLabel.Name = "serverStatusToolStripStatusLabel";
            // 
            // messageCountToolStripStatusLabel
            // 
            this.messageCountToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.messageCountToolStripStatusLabel.Name = "messageCountToolStripStatusLabel";
            resources.ApplyResources(this.messageCountToolStripStatusLabel, "messageCountToolStripStatusLabel");
            // 
            // datetimeToolStripStatusLabel
            // 
            this.datetimeToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.datetimeToolStripStatusLabel.Name = "datetimeToolStripStatusLabel";
            resources.ApplyResources(this.datetimeToolStripStatusLabel, "datetimeToolStripStatusLabel");
            // 
            // serverStatusLabel
            // 
            resources.ApplyResources(this.serverStatusLabel, "serverStatusLabel");
            this.serverStatusLabel.Name = "serverStatusLabel";
            // 
            // serverTimer
            // 
            this.serverTimer.Interval = 1000;
            this.serverTimer.Tick += new System.EventHandler(this.serverTimer_Tick);
            // 
            // printerOperationImageList
            // 
            this.printerOperationImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printerOperationImageList.ImageStream")));
            this.printerOperationImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.printerOperationImageList.Images.SetKeyName(0, "communication");
            // 
            // tabPageContextMenuStrip
            // 
            this.tabPageContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stopMonitor2ToolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshPrintStatus2ToolStripMenuItem,
            this.refreshPrintBitmap2ToolStripMenuItem,
            this.toolStripSeparator2,
            this.clearPrinterMessages2ToolStripMenuItem,
            this.sendMessageToPrinter2ToolStripMenuItem,
            this.exportMessageToUSBStick2ToolStripMenuItem});
            this.tabPageContextMenuStrip.Name = "printerContextMenuStrip";
            resources.ApplyResources(this.tabPageContextMenuStrip, "tabPageContextMenuStrip");
            // 
            // stopMonitor2ToolStripMenuItem
            // 
            this.stopMonitor2ToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.StopMonitor_24;
            resources.ApplyResources(this.stopMonitor2ToolStripMenuItem, "stopMonitor2ToolStripMenuItem");
            this.stopMonitor2ToolStripMenuItem.Name = "stopMonitor2ToolStripMenuItem";
            this.stopMonitor2ToolStripMenuItem.Click += new System.EventHandler(this.stopMonitor2ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // refreshPrintStatus2ToolStripMenuItem
            // 
            this.refreshPrintStatus2ToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.RefreshColor_24;
            resources.ApplyResources(this.refreshPrintStatus2ToolStripMenuItem, "refreshPrintStatus2ToolStripMenuItem");
            this.refreshPrintStatus2ToolStripMenuItem.Name = "refreshPrintStatus2ToolStripMenuItem";
            this.refreshPrintStatus2ToolStripMenuItem.Click += new System.EventHandler(this.refreshPrintStatus2ToolStripMenuItem_Click);
            // 
            // refreshPrintBitmap2ToolStripMenuItem
            // 
            this.refreshPrintBitmap2ToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.RefreshBmp;
            resources.ApplyResources(this.refreshPrintBitmap2ToolStripMenuItem, "refreshPrintBitmap2ToolStripMenuItem");
            this.refreshPrintBitmap2ToolStripMenuItem.Name = "refreshPrintBitmap2ToolStripMenuItem";
            this.refreshPrintBitmap2ToolStripMenuItem.Click += new System.EventHandler(this.refreshPrintBitmap2ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // clearPrinterMessages2ToolStripMenuItem
            // 
            this.clearPrinterMessages2ToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.ClearFiles_24;
            resources.ApplyResources(this.clearPrinterMessages2ToolStripMenuItem, "clearPrinterMessages2ToolStripMenuItem");
            this.clearPrinterMessages2ToolStripMenuItem.Name = "clearPrinterMessages2ToolStripMenuItem";
            this.clearPrinterMessages2ToolStripMenuItem.Click += new System.EventHandler(this.clearPrinterMessages2ToolStripMenuItem_Click);
            // 
            // sendMessageToPrinter2ToolStripMenuItem
            // 
            this.sendMessageToPrinter2ToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.SendToPrinter_24;
            resources.ApplyResources(this.sendMessageToPrinter2ToolStripMenuItem, "sendMessageToPrinter2ToolStripMenuItem");
            this.sendMessageToPrinter2ToolStripMenuItem.Name = "sendMessageToPrinter2ToolStripMenuItem";
            this.sendMessageToPrinter2ToolStripMenuItem.Click += new System.EventHandler(this.sendMessageToPrinter2ToolStripMenuItem_Click);
            // 
            // exportMessageToUSBStick2ToolStripMenuItem
            // 
            this.exportMessageToUSBStick2ToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.ExportToUSB_24;
            resources.ApplyResources(this.exportMessageToUSBStick2ToolStripMenuItem, "exportMessageToUSBStick2ToolStripMenuItem");
            this.exportMessageToUSBStick2ToolStripMenuItem.Name = "exportMessageToUSBStick2ToolStripMenuItem";
            this.exportMessageToUSBStick2ToolStripMenuItem.Click += new System.EventHandler(this.exportMessageToUSBStick2ToolStripMenuItem_Click);
            // 
            // bitmapContextMenuStrip
            // 
            this.bitmapContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveBitmapToFileToolStripMenuItem,
            this.printBitmapToolStripMenuItem});
            this.bitmapContextMenuStrip.Name = "bitmapContextMenuStrip";
            resources.ApplyResources(this.bitmapContextMenuStrip, "bitmapContextMenuStrip");
            this.bitmapContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.bitmapContextMenuStrip_Opening);
            // 
            // saveBitmapToFileToolStripMenuItem
            // 
            this.saveBitmapToFileToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.MenuDownloadBmp_24;
            resources.ApplyResources(this.saveBitmapToFileToolStripMenuItem, "saveBitmapToFileToolStripMenuItem");
            this.saveBitmapToFileToolStripMenuItem.Name = "saveBitmapToFileToolStripMenuItem";
            this.saveBitmapToFileToolStripMenuItem.Click += new System.EventHandler(this.saveBitmapToFileToolStripMenuItem_Click);
            // 
            // printBitmapToolStripMenuItem
            // 
            this.printBitmapToolStripMenuItem.Image = global::NorleRio.Orion.UIDbMessageServer.Properties.Resources.MenuPrintBmp_24;
            resources.ApplyResources(this.printBitmapToolStripMenuItem, "printBitmapToolStripMenuItem");
            this.printBitmapToolStripMenuItem.Name = "printBitmapToolStripMenuItem";
            this.printBitmapToolStripMenuItem.Click += new System.EventHandler(this.printBitmapToolStripMenuItem_Click);
            // 
            // exportMessageContextMenuStrip
            // 
            this.exportMessageContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToUSBStickToolStripMenuItem,
            this.exportToShareFolderToolStripMenuItem});
            this.exportMessageContextMenuStrip.Name = "exportMessageContextMenuStrip";
            resources.ApplyResources(this.exportMessageContextMenuStrip, "exportMessageContextMenuStrip");
            // 
            // exportToUSBStickToolStripMenuItem
            // 
            this.exportToUSBStickToolStripMenuItem.Name = "exportToUSBStickToolStripMenuItem";
            resources.ApplyResources(this.exportToUSBStickToolStripMenuItem, "exportToUSBStickToolStripMenuItem");
            this.exportToUSBStickToolStripMenuItem.Click += new System.EventHandler(this.exportToUSBStickToolStripMenuItem_Click);
            // 
            // exportToShareFolderToolStripMenuItem
            // 
            this.exportToShareFolderToolStripMenuItem.Name = "exportToShareFolderToolStripMenuItem";
            resources.ApplyResources(this.exportToShareFolderToolStripMenuItem, "exportToShareFolderToolStripMenuItem");
            this.exportToShareFolderToolStripMenuItem.Click += new System.EventHandler(this.exportToShareFolderToolStripMenuItem_Click);
            // 
            // DBServerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "DBServerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DBServerForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DBServerForm_FormClosed);
            this.Load += new System.EventHandler(this.DBServerForm_Load);
            this.Shown += new System.EventHandler(this.DBServerForm_Shown);
            this.Resize += new System.EventHandler(this.DBServerForm_Resize);
            this.serverSplitContainer.Panel1.ResumeLayout(false);
            this.serverSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serverSplitContainer)).EndInit();
            this.serverSplitContainer.ResumeLayout(false);
            this.serverLogTableLayoutPanel.ResumeLayout(false);
            this.serverOperationTableLayoutPanel.ResumeLayout(false);
            this.printerTabControl.ResumeLayout(false);
            this.printersTabPage.ResumeLayout(false);
            this.printersTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.printersFlexGrid)).EndInit();
            this.printerContextMenuStrip.ResumeLayout(false);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.serverStatusStrip.ResumeLayout(false);
            this.serverStatusStrip.PerformLayout();
            this.tabPageContextMenuStrip.ResumeLayout(false);
            this.bitmapContextMenuStrip.ResumeLayout(false);
            this.exportMessageContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

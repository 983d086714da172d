namespace NorleRio.PrintMonitor
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ImageList printStationImageList;
        private System.Windows.Forms.ImageList printDocImageList;
        private System.Windows.Forms.ContextMenuStrip printDocContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem printDocPauseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printDocResumeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printDocDeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printDocManualPrintToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip notificationIconContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem iconOpenPrintMonitorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iconSetDefaultPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iconSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator iconSepToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iconExitToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip printStationContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem printStationPropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printStationSetAsDefaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator printerSepToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printStationAddPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printStationDeletePrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iconAboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator printerSep2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printStationRefreshPrinterStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printStationClearDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printStationAddVirtualPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printStationAddPrintStationToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip addButtonPrinterContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addButtonAddPrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addButtonAddPrintStationContextMenuStripToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addButtonAddVirtualPrinterContextMenuStrip;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.TableLayoutPanel printStationTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel printerButtonTableLayoutPanel;
        private System.Windows.Forms.Button setDefaultButton;
        private System.Windows.Forms.Button addPrintStationButton;
        private System.Windows.Forms.Button propertiesButton;
        private System.Windows.Forms.Button deletePrintStationButton;
        private System.Windows.Forms.ListView printStationListView;
        private System.Windows.Forms.ColumnHeader printerNameColumnHeader;
        private System.Windows.Forms.ColumnHeader printerSNColumnHeader;
        private System.Windows.Forms.ColumnHeader printerIPAddrColumnHeader;
        private System.Windows.Forms.ColumnHeader printerDPIColumnHeader;
        private System.Windows.Forms.ColumnHeader printerHeadsColumnHeader;
        private System.Windows.Forms.ColumnHeader printerDefaultColumnHeader;
        private System.Windows.Forms.Label printStationLabel;
        private System.Windows.Forms.TableLayoutPanel printDocTableLayoutPanel;
        private System.Windows.Forms.ListView printDocListView;
        private System.Windows.Forms.ColumnHeader printDocListStatusColumnHeader;
        private System.Windows.Forms.ColumnHeader printDocListDocNameColumnHeader;
        private System.Windows.Forms.ColumnHeader printDocListPagesColumnHeader;
        private System.Windows.Forms.ColumnHeader printDocListCopiesColumnHeader;
        private System.Windows.Forms.ColumnHeader printDocListPrinterColumnHeader;
        private System.Windows.Forms.ColumnHeader printDocListIniFileColumnHeader;
        private System.Windows.Forms.ColumnHeader printDocListErrorColumnHeader;
        private System.Windows.Forms.Label printDocListLabel;
        private System.Windows.Forms.Label docInfoLabel;
        private System.Windows.Forms.Label pageInfoLabel;
        private System.Windows.Forms.ListView docInfoListView;
        private System.Windows.Forms.ColumnHeader docItemColumnHeader;
        private System.Windows.Forms.ColumnHeader docValueColumnHeader;
        private System.Windows.Forms.ListView pageListView;
        private System.Windows.Forms.ColumnHeader pageIndexColumnHeader;
        private System.Windows.Forms.ColumnHeader pageFileColumnHeader;
        private System.Windows.Forms.TableLayoutPanel printDocButtonTableLayoutPanel;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.Button deletePrintDocButton;
        private System.Windows.Forms.Button printPrintDocButton;
        private System.Windows.Forms.Timer autoRefreshPrinterStatusTimer;
        private System.ComponentModel.BackgroundWorker autoRefreshPrinterStatusBackgroundWorker;
        private System.Windows.Forms.Timer promptUserTimer;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.printStationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printerButtonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.setDefaultButton = new System.Windows.Forms.Button();
            this.addPrintStationButton = new System.Windows.Forms.Button();
            this.propertiesButton = new System.Windows.Forms.Button();
            this.deletePrintStationButton = new System.Windows.Forms.Button();
            this.printStationListView = new System.Windows.Forms.ListView();
            this.printerNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printerSNColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printerIPAddrColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printerDPIColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printerHeadsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printerDefaultColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printStationContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printStationPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStationSetAsDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStationClearDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerSepToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.printStationAddPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStationAddVirtualPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStationAddPrintStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStationDeletePrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerSep2ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.printStationRefreshPrinterStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStationImageList = new System.Windows.Forms.ImageList(this.components);
            this.printStationLabel = new System.Windows.Forms.Label();
            this.printDocTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printDocListView = new System.Windows.Forms.ListView();
            this.printDocListStatusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printDocListDocNameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printDocListPagesColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printDocListCopiesColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printDocListPrinterColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printDocListIniFileColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printDocListErrorColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printDocContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printDocPauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDocResumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDocDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDocManualPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDocImageList = new System.Windows.Forms.ImageList(this.components);
            this.printDocListLabel = new System.Windows.Forms.Label();
            this.docInfoLabel = new System.Windows.Forms.Label();
            this.pageInfoLabel = new System.Windows.Forms.Label();
            this.docInfoListView = new System.Windows.Forms.ListView();
            this.docItemColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.docValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.pageListView = new System.Windows.Forms.ListView();
            this.pageIndexColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.pageFileColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printDocButtonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.progressLabel = new System.Windows.Forms.Label();
            this.deletePrintDocButton = new System.Windows.Forms.Button();
            this.printPrintDocButton = new System.Windows.Forms.Button();
            this.notificationIconContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.iconOpenPrintMonitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconSetDefaultPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconAboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconSepToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.iconExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addButtonPrinterContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addButtonAddPrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addButtonAddVirtualPrinterContextMenuStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.addButtonAddPrintStationContextMenuStripToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoRefreshPrinterStatusTimer = new System.Windows.Forms.Timer(this.components);
            this.autoRefreshPrinterStatusBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.promptUserTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.printStationTableLayoutPanel.SuspendLayout();
            this.printerButtonTableLayoutPanel.SuspendLayout();
            this.printStationContextMenuStrip.SuspendLayout();
            this.printDocTableLayoutPanel.SuspendLayout();
            this.printDocContextMenuStrip.SuspendLayout();
            this.printDocButtonTableLayoutPanel.SuspendLayout();
            this.notificationIconContextMenuStrip.SuspendLayout();
            this.addButtonPrinterContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            resources.ApplyResources(this.mainSplitContainer, "mainSplitContainer");
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.printStationTableLayoutPanel);
            resources.ApplyResources(this.mainSplitContainer.Panel1, "mainSplitContainer.Panel1");
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.printDocTableLayoutPanel);
            resources.ApplyResources(this.mainSplitContainer.Panel2, "mainSplitContainer.Panel2");
            this.mainSplitContainer.ClientSizeChanged += new System.EventHandler(this.mainSplitContainer_ClientSizeChanged);
            this.mainSplitContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.mainSplitContainer_Paint);
            this.mainSplitContainer.MouseEnter += new System.EventHandler(this.mainSplitContainer_MouseHover);
            this.mainSplitContainer.MouseLeave += new System.EventHandler(this.mainSplitContainer_MouseHover);
            this.mainSplitContainer.MouseHover += new System.EventHandler(this.mainSplitContainer_MouseHover);
            // 
            // printStationTableLayoutPanel
            // 
            resources.ApplyResources(this.printStationTableLayoutPanel, "printStationTableLayoutPanel");
            this.printStationTableLayoutPanel.Controls.Add(this.printerButtonTableLayoutPanel, 0, 2);
            this.printStationTableLayoutPanel.Controls.Add(this.printStationListView, 0, 1);
            this.printStationTableLayoutPanel.Controls.Add(this.printStationLabel, 0, 0);
            this.printStationTableLayoutPanel.Name = "printStationTableLayoutPanel";
            // 
            // printerButtonTableLayoutPanel
            // 
            resources.ApplyResources(this.printerButtonTableLayoutPanel, "printerButtonTableLayoutPanel");
            this.printerButtonTableLayoutPanel.Controls.Add(this.setDefaultButton, 0, 0);
            this.printerButtonTableLayoutPanel.Controls.Add(this.addPrintStationButton, 3, 0);
            this.printerButtonTableLayoutPanel.Controls.Add(this.propertiesButton, 0, 0);
            this.printerButtonTableLayoutPanel.Controls.Add(this.deletePrintStationButton, 4, 0);
            this.printerButtonTableLayoutPanel.Name = "printerButtonTableLayoutPanel";
            this.printerButtonTableLayoutPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mainSplitContainer_MouseMove);
            // 
            // setDefaultButton
            // 
            resources.ApplyResources(this.setDefaultButton, "setDefaultButton");
            this.setDefaultButton.Name = "setDefaultButton";
            this.setDefaultButton.UseVisualStyleBackColor = true;
            this.setDefaultButton.Click += new System.EventHandler(this.setDefaultButton_Click);
            // 
            // addPrintStationButton
            // 
            resources.ApplyResources(this.addPrintStationButton, "addPrintStationButton");
            this.addPrintStationButton.Image = global::NorleRio.PrintMonitor.Properties.Resources.DropdownButton;
            this.addPrintStationButton.Name = "addPrintStationButton";
            this.addPrintStationButton.UseVisualStyleBackColor = true;
            this.addPrintStationButton.Click += new System.EventHandler(this.addPrintStationButton_Click);
            // 
            // propertiesButton
            // 
            resources.ApplyResources(this.propertiesButton, "propertiesButton");
            this.propertiesButton.Name = "propertiesButton";
            this.propertiesButton.UseVisualStyleBackColor = true;
            this.propertiesButton.Click += new System.EventHandler(this.propertiesButton_Click);
            // 
            // deletePrintStationButton
            // 
            resources.ApplyResources(this.deletePrintStationButton, "deletePrintStationButton");
            this.deletePrintStationButton.Name = "deletePrintStationButton";
            this.deletePrintStationButton.UseVisualStyleBackColor = true;
            this.deletePrintStationButton.Click += new System.EventHandler(this.deletePrintStationButton_Click);
            // 
            // printStationListView
            // 
            resources.ApplyResources(this.printStationListView, "printStationListView");
            this.printStationListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.printerNameColumnHeader,
            this.printerSNColumnHeader,
            this.printerIPAddrColumnHeader,
            this.printerDPIColumnHeader,
            this.printerHeadsColumnHeader,
            this.printerDefaultColumnHeader});
            this.printStationListView.ContextMenuStrip = this.printStationContextMenuStrip;
            this.printStationListView.FullRowSelect = true;
            this.printStationListView.HideSelection = false;
            this.printStationListView.LargeImageList = this.printStationImageList;
            this.printStationListView.MultiSelect = false;
            this.printStationListView.Name = "printStationListView";
            this.printStationListView.OwnerDraw = true;
            this.printStationListView.ShowItemToolTips = true;
            this.printStationListView.TileSize = new System.Drawing.Size(232, 68);
            this.printStationListView.UseCompatibleStateImageBehavior = false;
            this.printStationListView.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.printStationListView_DrawItem);
            this.printStationListView.SelectedIndexChanged += new System.EventHandler(this.printStationListView_SelectedIndexChanged);
            this.printStationListView.DoubleClick += new System.EventHandler(this.printStationListView_DoubleClick);
            this.printStationListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.printStationListView_KeyDown);
            // 
            // printerNameColumnHeader
            // 
            resources.ApplyResources(this.printerNameColumnHeader, "printerNameColumnHeader");
            // 
            // printerSNColumnHeader
            // 
            resources.ApplyResources(this.printerSNColumnHeader, "printerSNColumnHeader");
            // 
            // printerIPAddrColumnHeader
            // 
            resources.ApplyResources(this.printerIPAddrColumnHeader, "printerIPAddrColumnHeader");
            // 
            // printerDPIColumnHeader
            // 
            resources.ApplyResources(this.printerDPIColumnHeader, "printerDPIColumnHeader");
            // 
            // printerHeadsColumnHeader
            // 
            resources.ApplyResources(this.printerHeadsColumnHeader, "printerHeadsColumnHeader");
            // 
            // printerDefaultColumnHeader
            // 
            resources.ApplyResources(this.printerDefaultColumnHeader, "printerDefaultColumnHeader");
            // 
            // printStationContextMenuStrip
            // 
            this.printStationContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printStationPropertiesToolStripMenuItem,
            this.printStationSetAsDefaultToolStripMenuItem,
            this.printStationClearDataToolStripMenuItem,
            this.printerSepToolStripMenuItem,
            this.printStationAddPrinterToolStripMenuItem,
            this.printStationAddVirtualPrinterToolStripMenuItem,
            this.printStationAddPrintStationToolStripMenuItem,
            this.printStationDeletePrinterToolStripMenuItem,
            this.printerSep2ToolStripMenuItem,
            this.printStationRefreshPrinterStatusToolStripMenuItem});
            this.printStationContextMenuStrip.Name = "printerContextMenuStrip";
            resources.ApplyResources(this.printStationContextMenuStrip, "printStationContextMenuStrip");
            this.printStationContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.printerContextMenuStrip_Opening);
            // 
            // printStationPropertiesToolStripMenuItem
            // 
            resources.ApplyResources(this.printStationPropertiesToolStripMenuItem, "printStationPropertiesToolStripMenuItem");
            this.printStationPropertiesToolStripMenuItem.Name = "printStationPropertiesToolStripMenuItem";
            this.printStationPropertiesToolStripMenuItem.Click += new System.EventHandler(this.printerPropertiesToolStripMenuItem_Click);
            // 
            // printStationSetAsDefaultToolStripMenuItem
            // 
            this.printStationSetAsDefaultToolStripMenuItem.Name = "printStationSetAsDefaultToolStripMenuItem";
            resources.ApplyResources(this.printStationSetAsDefaultToolStripMenuItem, "printStationSetAsDefaultToolStripMenuItem");
            this.printStationSetAsDefaultToolStripMenuItem.Click += new System.EventHandler(this.printerSetAsDefaultToolStripMenuItem_Click);
            // 
            // printStationClearDataToolStripMenuItem
            // 
            this.printStationClearDataToolStripMenuItem.Name = "printStationClearDataToolStripMenuItem";
            resources.ApplyResources(this.printStationClearDataToolStripMenuItem, "printStationClearDataToolStripMenuItem");
            this.printStationClearDataToolStripMenuItem.Click += new System.EventHandler(this.printerClearDataToolStripMenuItem_Click);
            // 
            // printerSepToolStripMenuItem
            // 
            this.printerSepToolStripMenuItem.Name = "printerSepToolStripMenuItem";
            resources.ApplyResources(this.printerSepToolStripMenuItem, "printerSepToolStripMenuItem");
            // 
            // printStationAddPrinterToolStripMenuItem
            // 
            this.printStationAddPrinterToolStripMenuItem.Name = "printStationAddPrinterToolStripMenuItem";
            resources.ApplyResources(this.printStationAddPrinterToolStripMenuItem, "printStationAddPrinterToolStripMenuItem");
            this.printStationAddPrinterToolStripMenuItem.Click += new System.EventHandler(this.printStationAddPrinterToolStripMenuItem_Click);
            // 
            // printStationAddVirtualPrinterToolStripMenuItem
            // 
            this.printStationAddVirtualPrinterToolStripMenuItem.Name = "printStationAddVirtualPrinterToolStripMenuItem";
            resources.ApplyResources(this.printStationAddVirtualPrinterToolStripMenuItem, "printStationAddVirtualPrinterToolStripMenuItem");
            this.printStationAddVirtualPrinterToolStripMenuItem.Click += new System.EventHandler(this.printStationAddVirtualPrinterToolStripMenuItem_Click);
            // 
            // printStationAddPrintStationToolStripMenuItem
            // 
            this.printStationAddPrintStationToolStripMenuItem.Name = "printStationAddPrintStationToolStripMenuItem";
            resources.ApplyResources(this.printStationAddPrintStationToolStripMenuItem, "printStationAddPrintStationToolStripMenuItem");
            this.printStationAddPrintStationToolStripMenuItem.Click += new System.EventHandler(this.printStationAddPrintStationToolStripMenuItem_Click);
            // 
            // printStationDeletePrinterToolStripMenuItem
            // 
            this.printStationDeletePrinterToolStripMenuItem.Name = "printStationDeletePrinterToolStripMenuItem";
            resources.ApplyResources(this.printStationDeletePrinterToolStripMenuItem, "printStationDeletePrinterToolStripMenuItem");
            this.printStationDeletePrinterToolStripMenuItem.Click += new System.EventHandler(this.printStationDeletePrinterToolStripMenuItem_Click);
            // 
            // printerSep2ToolStripMenuItem
            // 
            this.printerSep2ToolStripMenuItem.Name = "printerSep2ToolStripMenuItem";
            resources.ApplyResources(this.printerSep2ToolStripMenuItem, "printerSep2ToolStripMenuItem");
            // 
            // printStationRefreshPrinterStatusToolStripMenuItem
            // 
            this.printStationRefreshPrinterStatusToolStripMenuItem.Name = "printStationRefreshPrinterStatusToolStripMenuItem";
            resources.ApplyResources(this.printStationRefreshPrinterStatusToolStripMenuItem, "printStationRefreshPrinterStatusToolStripMenuItem");
            this.printStationRefreshPrinterStatusToolStripMenuItem.Click += new System.EventHandler(this.printStationRefreshPrinterStatusToolStripMenuItem_Click);
            // 
            // printStationImageList
            // 
            this.printStationImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printStationImageList.ImageStream")));
            this.printStationImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.printStationImageList.Images.SetKeyName(0, "PrinterOn");
            this.printStationImageList.Images.SetKeyName(1, "PrinterOff");
            this.printStationImageList.Images.SetKeyName(2, "PrintersOn");
            this.printStationImageList.Images.SetKeyName(3, "PrintersOff");
            this.printStationImageList.Images.SetKeyName(4, "PrintersOnOff");
            this.printStationImageList.Images.SetKeyName(5, "VirtualPrinter");
            this.printStationImageList.Images.SetKeyName(6, "PrinterOnDefault");
            this.printStationImageList.Images.SetKeyName(7, "PrinterOffDefault");
            this.printStationImageList.Images.SetKeyName(8, "PrintersOnDefault");
            this.printStationImageList.Images.SetKeyName(9, "PrintersOffDefault");
            this.printStationImageList.Images.SetKeyName(10, "PrintersOnOffDefault");
            this.printStationImageList.Images.SetKeyName(11, "VirtualPrinterDefault");
            // 
            // printStationLabel
            // 
            resources.ApplyResources(this.printStationLabel, "printStationLabel");
            this.printStationLabel.Name = "printStationLabel";
            // 
            // printDocTableLayoutPanel
            // 
            resources.ApplyResources(this.printDocTableLayoutPanel, "printDocTableLayoutPanel");
            this.printDocTableLayoutPanel.Controls.Add(this.printDocListView, 0, 1);
            this.printDocTableLayoutPanel.Controls.Add(this.printDocListLabel, 0, 0);
            this.printDocTableLayoutPanel.Controls.Add(this.docInfoLabel, 0, 3);
            this.printDocTableLayoutPanel.Controls.Add(this.pageInfoLabel, 0, 5);
            this.printDocTableLayoutPanel.Controls.Add(this.docInfoListView, 0, 4);
            this.printDocTableLayoutPanel.Controls.Add(this.pageListView, 0, 6);
            this.printDocTableLayoutPanel.Controls.Add(this.printDocButtonTableLayoutPanel, 0, 2);
            this.printDocTableLayoutPanel.Name = "printDocTableLayoutPanel";
            this.printDocTableLayoutPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mainSplitContainer_MouseMove);
            // 
            // printDocListView
            // 
            this.printDocListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.printDocListStatusColumnHeader,
            this.printDocListDocNameColumnHeader,
            this.printDocListPagesColumnHeader,
            this.printDocListCopiesColumnHeader,
            this.printDocListPrinterColumnHeader,
            this.printDocListIniFileColumnHeader,
            this.printDocListErrorColumnHeader});
            this.printDocListView.ContextMenuStrip = this.printDocContextMenuStrip;
            resources.ApplyResources(this.printDocListView, "printDocListView");
            this.printDocListView.FullRowSelect = true;
            this.printDocListView.HideSelection = false;
            this.printDocListView.MultiSelect = false;
            this.printDocListView.Name = "printDocListView";
            this.printDocListView.ShowItemToolTips = true;
            this.printDocListView.SmallImageList = this.printDocImageList;
            this.printDocListView.UseCompatibleStateImageBehavior = false;
            this.printDocListView.View = System.Windows.Forms.View.Details;
            this.printDocListView.SelectedIndexChanged += new System.EventHandler(this.printDocListView_SelectedIndexChanged);
            this.printDocListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.printDocListView_KeyDown);
            // 
            // printDocListStatusColumnHeader
            // 
            resources.ApplyResources(this.printDocListStatusColumnHeader, "printDocListStatusColumnHeader");
            // 
            // printDocListDocNameColumnHeader
            // 
            resources.ApplyResources(this.printDocListDocNameColumnHeader, "printDocListDocNameColumnHeader");
            // 
            // printDocListPagesColumnHeader
            // 
            resources.ApplyResources(this.printDocListPagesColumnHeader, "printDocListPagesColumnHeader");
            // 
            // printDocListCopiesColumnHeader
            // 
            resources.ApplyResources(this.printDocListCopiesColumnHeader, "printDocListCopiesColumnHeader");
            // 
            // printDocListPrinterColumnHeader
            // 
            resources.ApplyResources(this.printDocListPrinterColumnHeader, "printDocListPrinterColumnHeader");
            // 
            // printDocListIniFileColumnHeader
            // 
            resources.ApplyResources(this.printDocListIniFileColumnHeader, "printDocListIniFileColumnHeader");
            // 
            // printDocListErrorColumnHeader
            // 
            resources.ApplyResources(this.printDocListErrorColumnHeader, "printDocListErrorColumnHeader");
            // 
            // printDocContextMenuStrip
            // 
            this.printDocContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printDocPauseToolStripMenuItem,
            this.printDocResumeToolStripMenuItem,
            this.printDocDeleteToolStripMenuItem,
            this.printDocManualPrintToolStripMenuItem});
            this.printDocContextMenuStrip.Name = "printDocContextMenuStrip";
            resources.ApplyResources(this.printDocContextMenuStrip, "printDocContextMenuStrip");
            this.printDocContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.printDocContextMenuStrip_Opening);
            // 
            // printDocPauseToolStripMenuItem
            // 
            this.printDocPauseToolStripMenuItem.Name = "printDocPauseToolStripMenuItem";
            resources.ApplyResources(this.printDocPauseToolStripMenuItem, "printDocPauseToolStripMenuItem");
            this.printDocPauseToolStripMenuItem.Click += new System.EventHandler(this.printDocPauseToolStripMenuItem_Click);
            // 
            // printDocResumeToolStripMenuItem
            // 
            this.printDocResumeToolStripMenuItem.Name = "printDocResumeToolStripMenuItem";
            resources.ApplyResources(this.printDocResumeToolStripMenuItem, "printDocResumeToolStripMenuItem");
            this.printDocResumeToolStripMenuItem.Click += new System.EventHandler(this.printDocResumeToolStripMenuItem_Click);
            // 
            // printDocDeleteToolStripMenuItem
            // 
            this.printDocDeleteToolStripMenuItem.Name = "printDocDeleteToolStripMenuItem";
            resources.ApplyResources(this.printDocDeleteToolStripMenuItem, "printDocDeleteToolStripMenuItem");
            this.printDocDeleteToolStripMenuItem.Click += new System.EventHandler(this.printDocDeleteToolStripMenuItem_Click);
            // 
            // printDocManualPrintToolStripMenuItem
            // 
            this.printDocManualPrintToolStripMenuItem.Name = "printDocManualPrintToolStripMenuItem";
            resources.ApplyResources(this.printDocManualPrintToolStripMenuItem, "printDocManualPrintToolStripMenuItem");
            this.printDocManualPrintToolStripMenuItem.Click += new System.EventHandler(this.printDocManualPrintToolStripMenuItem_Click);
            // 
            // printDocImageList
            // 
            this.printDocImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printDocImageList.ImageStream")));
            this.printDocImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.printDocImageList.Images.SetKeyName(0, "Complete");
            this.printDocImageList.Images.SetKeyName(1, "Error");
            this.printDocImageList.Images.SetKeyName(2, "Pause");
            this.printDocImageList.Images.SetKeyName(3, "Printing");
            this.printDocImageList.Images.SetKeyName(4, "Waiting");
            this.printDocImageList.Images.SetKeyName(5, "Processing");
            // 
            // printDocListLabel
            // 
            resources.ApplyResources(this.printDocListLabel, "printDocListLabel");
            this.printDocListLabel.Name = "printDocListLabel";
            this.printDocListLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mainSplitContainer_MouseMove);
            // 
            // docInfoLabel
            // 
            resources.ApplyResources(this.docInfoLabel, "docInfoLabel");
            this.docInfoLabel.Name = "docInfoLabel";
            // 
            // pageInfoLabel
            // 
            resources.ApplyResources(this.pageInfoLabel, "pageInfoLabel");
            this.pageInfoLabel.Name = "pageInfoLabel";
            // 
            // docInfoListView
            // 
            this.docInfoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.docItemColumnHeader,
            this.docValueColumnHeader});
            resources.ApplyResources(this.docInfoListView, "docInfoListView");
            this.docInfoListView.FullRowSelect = true;
            this.docInfoListView.MultiSelect = false;
            this.docInfoListView.Name = "docInfoListView";
            this.docInfoListView.UseCompatibleStateImageBehavior = false;
            this.docInfoListView.View = System.Windows.Forms.View.Details;
            // 
            // docItemColumnHeader
            // 
            resources.ApplyResources(this.docItemColumnHeader, "docItemColumnHeader");
            // 
            // docValueColumnHeader
            // 
            resources.ApplyResources(this.docValueColumnHeader, "docValueColumnHeader");
            // 
            // pageListView
            // 
            this.pageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.pageIndexColumnHeader,
            this.pageFileColumnHeader});
            resources.ApplyResources(this.pageListView, "pageListView");
            this.pageListView.FullRowSelect = true;
            this.pageListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.pageListView.HideSelection = false;
            this.pageListView.Name = "pageListView";
            this.pageListView.UseCompatibleStateImageBehavior = false;
            this.pageListView.View = System.Windows.Forms.View.Details;
            this.pageListView.DoubleClick += new System.EventHandler(this.pageListView_DoubleClick);
            // 
            // pageIndexColumnHeader
            // 
            resources.ApplyResources(this.pageIndexColumnHeader, "pageIndexColumnHeader");
            // 
            // pageFileColumnHeader
            // 
            resources.ApplyResources(this.pageFileColumnHeader, "pageFileColumnHeader");
            // 
            // printDocButtonTableLayoutPanel
            // 
            resources.ApplyResources(this.printDocButtonTableLayoutPanel, "printDocButtonTableLayoutPanel");
            this.printDocButtonTableLayoutPanel.Controls.Add(this.progressLabel, 0, 0);
            this.printDocButtonTableLayoutPanel.Controls.Add(this.deletePrintDocButton, 2, 0);
            this.printDocButtonTableLayoutPanel.Controls.Add(this.printPrintDocButton, 3, 0);
            this.printDocButtonTableLayoutPanel.Name = "printDocButtonTableLayoutPanel";
            // 
            // progressLabel
            // 
            this.progressLabel.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.progressLabel, "progressLabel");
            this.progressLabel.Name = "progressLabel";
            // 
            // deletePrintDocButton
            // 
            resources.ApplyResources(this.deletePrintDocButton, "deletePrintDocButton");
            this.deletePrintDocButton.Name = "deletePrintDocButton";
            this.deletePrintDocButton.UseVisualStyleBackColor = true;
            this.deletePrintDocButton.Click += new System.EventHandler(this.deletePrintDocButton_Click);
            // 
            // printPrintDocButton
            // 
            resources.ApplyResources(this.printPrintDocButton, "printPrintDocButton");
            this.printPrintDocButton.Name = "printPrintDocButton";
            this.printPrintDocButton.UseVisualStyleBackColor = true;
            this.printPrintDocButton.Click += new System.EventHandler(this.printPrintDocButton_Click);
            // 
            // notificationIconContextMenuStrip
            // 
            this.notificationIconContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iconOpenPrintMonitorToolStripMenuItem,
            this.iconSetDefaultPrinterToolStripMenuItem,
            this.iconSettingsToolStripMenuItem,
            this.iconAboutToolStripMenuItem,
            this.iconSepToolStripMenuItem,
            this.iconExitToolStripMenuItem});
            this.notificationIconContextMenuStrip.Name = "notificationIconContextMenuStrip";
            resources.ApplyResources(this.notificationIconContextMenuStrip, "notificationIconContextMenuStrip");
            this.notificationIconContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.notificationIconContextMenuStrip_Opening);
            // 
            // iconOpenPrintMonitorToolStripMenuItem
            // 
            resources.ApplyResources(this.iconOpenPrintMonitorToolStripMenuItem, "iconOpenPrintMonitorToolStripMenuItem");
            this.iconOpenPrintMonitorToolStripMenuItem.Name = "iconOpenPrintMonitorToolStripMenuItem";
            this.iconOpenPrintMonitorToolStripMenuItem.Click += new System.EventHandler(this.iconOpenPrintMonitorToolStripMenuItem_Click);
            // 
            // iconSetDefaultPrinterToolStripMenuItem
            // 
            this.iconSetDefaultPrinterToolStripMenuItem.Name = "iconSetDefaultPrinterToolStripMenuItem";
            resources.ApplyResources(this.iconSetDefaultPrinterToolStripMenuItem, "iconSetDefaultPrinterToolStripMenuItem");
            // 
            // iconSettingsToolStripMenuItem
            // 
            this.iconSettingsToolStripMenuItem.Name = "iconSettingsToolStripMenuItem";
            resources.ApplyResources(this.iconSettingsToolStripMenuItem, "iconSettingsToolStripMenuItem");
            this.iconSettingsToolStripMenuItem.Click += new System.EventHandler(this.iconSettingsToolStripMenuItem_Click);
            // 
            // iconAboutToolStripMenuItem
            // 
            this.iconAboutToolStripMenuItem.Name = "iconAboutToolStripMenuItem";
            resources.ApplyResources(this.iconAboutToolStripMenuItem, "iconAboutToolStripMenuItem");
            this.iconAboutToolStripMenuItem.Click += new System.EventHandler(this.iconAboutToolStripMenuItem_Click);
            // 
            // iconSepToolStripMenuItem
            // 
            this.iconSepToolStripMenuItem.Name = "iconSepToolStripMenuItem";
            resources.ApplyResources(this.iconSepToolStripMenuItem, "iconSepToolStripMenuItem");
            // 
            // iconExitToolStripMenuItem
            // 
            this.iconExitToolStripMenuItem.Name = "iconExitToolStripMenuItem";
            resources.ApplyResources(this.iconExitToolStripMenuItem, "iconExitToolStripMenuItem");
            this.iconExitToolStripMenuItem.Click += new System.EventHandler(this.iconExitToolStripMenuItem_Click);
            // 
            // addButtonPrinterContextMenuStrip
            // 
            this.addButtonPrinterContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addButtonAddPrinterToolStripMenuItem,
            this.addButtonAddVirtualPrinterContextMenuStrip,
            this.addButtonAddPrintStationContextMenuStripToolStripMenuItem});
            this.addButtonPrinterContextMenuStrip.Name = "printerContextMenuStrip";
            resources.ApplyResources(this.addButtonPrinterContextMenuStrip, "addButtonPrinterContextMenuStrip");
            this.addButtonPrinterContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.addButtonPrinterContextMenuStrip_Opening);
            // 
            // addButtonAddPrinterToolStripMenuItem
            // 
            this.addButtonAddPrinterToolStripMenuItem.Name = "addButtonAddPrinterToolStripMenuItem";
            resources.ApplyResources(this.addButtonAddPrinterToolStripMenuItem, "addButtonAddPrinterToolStripMenuItem");
            this.addButtonAddPrinterToolStripMenuItem.Click += new System.EventHandler(this.addPrinterPrinterToolStripMenuItem_Click);
            // 
            // addButtonAddVirtualPrinterContextMenuStrip
            // 
            this.addButtonAddVirtualPrinterContextMenuStrip.Name = "addButtonAddVirtualPrinterContextMenuStrip";
            resources.ApplyResources(this.addButtonAddVirtualPrinterContextMenuStrip, "addButtonAddVirtualPrinterContextMenuStrip");
            this.addButtonAddVirtualPrinterContextMenuStrip.Click += new System.EventHandler(this.addButtonVirtualPrinterContextMenuStrip_Click);
            // 
            // addButtonAddPrintStationContextMenuStripToolStripMenuItem
            // 
            this.addButtonAddPrintStationContextMenuStripToolStripMenuItem.Name = "addButtonAddPrintStationContextMenuStripToolStripMenuItem";
            resources.ApplyResources(this.addButtonAddPrintStationContextMenuStripToolStripMenuItem, "addButtonAddPrintStationContextMenuStripToolStripMenuItem");
            this.addButtonAddPrintStationContextMenuStripToolStripMenuItem.Click += new System.EventHandler(this.addButtonPrintStationContextMenuStripToolStripMenuItem_Click);
            // 
            // autoRefreshPrinterStatusTimer
            // 
            this.autoRefreshPrinterStatusTimer.Interval = 180;
            this.autoRefreshPrinterStatusTimer.Tick += new System.EventHandler(this.autoRefreshPrinterStatusTimer_Tick);
            // 
            // autoRefreshPrinterStatusBackgroundWorker
            // 
            this.autoRefreshPrinterStatusBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.autoRefreshPrinterStatusBackgroundWorker_DoWork);
            this.autoRefreshPrinterStatusBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.autoRefreshPrinterStatusBackgroundWorker_RunWorkerCompleted);
            // 
            // promptUserTimer
            // 
            this.promptUserTimer.Enabled = true;
            this.promptUserTimer.Interval = 1000;
            this.promptUserTimer.Tick += new System.EventHandler(this.promptUserTimer_Tick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainSplitContainer);
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.printStationTableLayoutPanel.ResumeLayout(false);
            this.printStationTableLayoutPanel.PerformLayout();
            this.printerButtonTableLayoutPanel.ResumeLayout(false);
            this.printStationContextMenuStrip.ResumeLayout(false);
            this.printDocTableLayoutPanel.ResumeLayout(false);
            this.printDocTableLayoutPanel.PerformLayout();
            this.printDocContextMenuStrip.ResumeLayout(false);
            this.printDocButtonTableLayoutPanel.ResumeLayout(false);
            this.notificationIconContextMenuStrip.ResumeLayout(false);
            this.addButtonPrinterContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}

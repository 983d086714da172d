namespace NorleRio.Orion.UI
{
    partial class PrintNodesPanelChildForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintNodesPanelChildForm));
            this.printNodesTreeView = new System.Windows.Forms.TreeView();
            this.blankAreaContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.blankAreaAddPrintNodeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blankAreaAddPrintNodeWizardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.treeNodeImageList2 = new System.Windows.Forms.ImageList(this.components);
            this.printNodeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printNodeNewMessageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeOpenMessageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeSendMessageToPrinterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeExportMessageToUSBDiskMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeImportMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMessagesToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printNodeAddSubstrateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printNodeMoveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeMoveDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeMenuSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.printNodeDuplicateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodePropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substrateContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.substrateAddPrinterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.substrateDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printerConnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerDisconnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.printerMoveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerMoveDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.replacePrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printerDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.printerConfigurePrinterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shadowPrintersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printheadMoveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadMoveDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadOffsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.printheadDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printNodeViewInExplorerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blankAreaContextMenu.SuspendLayout();
            this.printNodeContextMenu.SuspendLayout();
            this.substrateContextMenu.SuspendLayout();
            this.printerContextMenu.SuspendLayout();
            this.printheadContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // printNodesTreeView
            // 
            this.printNodesTreeView.AllowDrop = true;
            this.printNodesTreeView.ContextMenuStrip = this.blankAreaContextMenu;
            resources.ApplyResources(this.printNodesTreeView, "printNodesTreeView");
            this.printNodesTreeView.HideSelection = false;
            this.printNodesTreeView.ImageList = this.treeNodeImageList;
            this.printNodesTreeView.ItemHeight = 25;
            this.printNodesTreeView.Name = "printNodesTreeView";
            this.printNodesTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.printNodesTreeView_ItemDrag);
            this.printNodesTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.printNodesTreeView_NodeMouseClick);
            this.printNodesTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.printNodesTreeView_DragDrop);
            this.printNodesTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.printNodesTreeView_DragEnter);
            this.printNodesTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.printNodesTreeView_DragOver);
            this.printNodesTreeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.printNodesTreeView_KeyUp);
            // 
            // blankAreaContextMenu
            // 
            this.blankAreaContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.blankAreaAddPrintNodeMenuItem,
            this.blankAreaAddPrintNodeWizardMenuItem});
            this.blankAreaContextMenu.Name = "blankAreaContextMenu";
            resources.ApplyResources(this.blankAreaContextMenu, "blankAreaContextMenu");
            // 
            // blankAreaAddPrintNodeMenuItem
            // 
            this.blankAreaAddPrintNodeMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.PrintStation_24;
            resources.ApplyResources(this.blankAreaAddPrintNodeMenuItem, "blankAreaAddPrintNodeMenuItem");
            this.blankAreaAddPrintNodeMenuItem.Name = "blankAreaAddPrintNodeMenuItem";
            this.blankAreaAddPrintNodeMenuItem.Click += new System.EventHandler(this.addPrintNodeToolStripMenuItem_Click);
            // 
            // blankAreaAddPrintNodeWizardMenuItem
            // 
            this.blankAreaAddPrintNodeWizardMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.PrintStationWizard_24;
            resources.ApplyResources(this.blankAreaAddPrintNodeWizardMenuItem, "blankAreaAddPrintNodeWizardMenuItem");
            this.blankAreaAddPrintNodeWizardMenuItem.Name = "blankAreaAddPrintNodeWizardMenuItem";
            this.blankAreaAddPrintNodeWizardMenuItem.Click += new System.EventHandler(this.addPrintNodeWizardToolStripMenuItem_Click);
            // 
            // treeNodeImageList
            // 
            this.treeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList.ImageStream")));
            this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeNodeImageList.Images.SetKeyName(0, "PrintNode");
            this.treeNodeImageList.Images.SetKeyName(1, "Printhead");
            this.treeNodeImageList.Images.SetKeyName(2, "Printer");
            this.treeNodeImageList.Images.SetKeyName(3, "Substrate");
            // 
            // treeNodeImageList2
            // 
            this.treeNodeImageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList2.ImageStream")));
            this.treeNodeImageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.treeNodeImageList2.Images.SetKeyName(0, "PrintNode");
            this.treeNodeImageList2.Images.SetKeyName(1, "Substrate");
            this.treeNodeImageList2.Images.SetKeyName(2, "Printhead");
            this.treeNodeImageList2.Images.SetKeyName(3, "Printer");
            // 
            // printNodeContextMenu
            // 
            this.printNodeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printNodeNewMessageMenuItem,
            this.printNodeOpenMessageMenuItem,
            this.printNodeSendMessageToPrinterMenuItem,
            this.printNodeExportMessageToUSBDiskMenuItem,
            this.printNodeImportMessageToolStripMenuItem,
            this.copyMessagesToToolStripMenuItem,
            this.printNodeMenuSeparator1,
            this.printNodeAddSubstrateMenuItem,
            this.printNodeMenuSeparator2,
            this.printNodeMoveUpMenuItem,
            this.printNodeMoveDownMenuItem,
            this.printNodeMenuSeparator3,
            this.printNodeDuplicateMenuItem,
            this.printNodeDeleteMenuItem,
            this.printNodePropertiesMenuItem,
            this.printNodeViewInExplorerMenuItem});
            this.printNodeContextMenu.Name = "printNodeContextMenu";
            resources.ApplyResources(this.printNodeContextMenu, "printNodeContextMenu");
            this.printNodeContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.printNodeContextMenu_Opening);
            // 
            // printNodeNewMessageMenuItem
            // 
            this.printNodeNewMessageMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.NewMessage_24;
            resources.ApplyResources(this.printNodeNewMessageMenuItem, "printNodeNewMessageMenuItem");
            this.printNodeNewMessageMenuItem.Name = "printNodeNewMessageMenuItem";
            this.printNodeNewMessageMenuItem.Click += new System.EventHandler(this.printNodeNewMessageMenuItem_Click);
            // 
            // printNodeOpenMessageMenuItem
            // 
            this.printNodeOpenMessageMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.OpenMessage_24;
            resources.ApplyResources(this.printNodeOpenMessageMenuItem, "printNodeOpenMessageMenuItem");
            this.printNodeOpenMessageMenuItem.Name = "printNodeOpenMessageMenuItem";
            this.printNodeOpenMessageMenuItem.Click += new System.EventHandler(this.printNodeOpenMessageMenuItem_Click);
            // 
            // printNodeSendMessageToPrinterMenuItem
            // 
            this.printNodeSendMessageToPrinterMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.SendToPrinter_24;
            resources.ApplyResources(this.printNodeSendMessageToPrinterMenuItem, "printNodeSendMessageToPrinterMenuItem");
            this.printNodeSendMessageToPrinterMenuItem.Name = "printNodeSendMessageToPrinterMenuItem";
            this.printNodeSendMessageToPrinterMenuItem.Click += new System.EventHandler(this.printNodeSendMessageToPrinterMenuItem_Click);
            // 
            // printNodeExportMessageToUSBDiskMenuItem
            // 
            this.printNodeExportMessageToUSBDiskMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.ExportToUSB_24;
            resources.ApplyResources(this.printNodeExportMessageToUSBDiskMenuItem, "printNodeExportMessageToUSBDiskMenuItem");
            this.printNodeExportMessageToUSBDiskMenuItem.Name = "printNodeExportMessageToUSBDiskMenuItem";
            this.printNodeExportMessageToUSBDiskMenuItem.Click += new System.EventHandler(this.printNodeExportMessageToUSBDiskMenuItem_Click);
            // 
            // printNodeImportMessageToolStripMenuItem
            // 
            resources.ApplyResources(this.printNodeImportMessageToolStripMenuItem, "printNodeImportMessageToolStripMenuItem");
            this.printNodeImportMessageToolStripMenuItem.Name = "printNodeImportMessageToolStripMenuItem";
            this.printNodeImportMessageToolStripMenuItem.Click += new System.EventHandler(this.printNodeImportMessageToolStripMenuItem_Click);
            // 
            // copyMessagesToToolStripMenuItem
            // 
            this.copyMessagesToToolStripMenuItem.Name = "copyMessagesToToolStripMenuItem";
            resources.ApplyResources(this.copyMessagesToToolStripMenuItem, "copyMessagesToToolStripMenuItem");
            this.copyMessagesToToolStripMenuItem.Click += new System.EventHandler(this.copyMessagesToToolStripMenuItem_Click);
            // 
            // printNodeMenuSeparator1
            // 
            this.printNodeMenuSeparator1.Name = "printNodeMenuSeparator1";
            resources.ApplyResources(this.printNodeMenuSeparator1, "printNodeMenuSeparator1");
            // 
            // printNodeAddSubstrateMenuItem
            // 
            this.printNodeAddSubstrateMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Substrate_24;
            resources.ApplyResources(this.printNodeAddSubstrateMenuItem, "printNodeAddSubstrateMenuItem");
            this.printNodeAddSubstrateMenuItem.Name = "printNodeAddSubstrateMenuItem";
            this.printNodeAddSubstrateMenuItem.Click += new System.EventHandler(this.printNodeAddSubstrateMenuItem_Click);
            // 
            // printNodeMenuSeparator2
            // 
            this.printNodeMenuSeparator2.Name = "printNodeMenuSeparator2";
            resources.ApplyResources(this.printNodeMenuSeparator2, "printNodeMenuSeparator2");
            // 
            // printNodeMoveUpMenuItem
            // 
            this.printNodeMoveUpMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.MoveUp_24;
            resources.ApplyResources(this.printNodeMoveUpMenuItem, "printNodeMoveUpMenuItem");
            this.printNodeMoveUpMenuItem.Name = "printNodeMoveUpMenuItem";
            this.printNodeMoveUpMenuItem.Click += new System.EventHandler(this.printNodeMoveUpMenuItem_Click);
            // 
            // printNodeMoveDownMenuItem
            // 
            this.printNodeMoveDownMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.MoveDown_24;
            resources.ApplyResources(this.printNodeMoveDownMenuItem, "printNodeMoveDownMenuItem");
            this.printNodeMoveDownMenuItem.Name = "printNodeMoveDownMenuItem";
            this.printNodeMoveDownMenuItem.Click += new System.EventHandler(this.printNodeMoveDownMenuItem_Click);
            // 
            // printNodeMenuSeparator3
            // 
            this.printNodeMenuSeparator3.Name = "printNodeMenuSeparator3";
            resources.ApplyResources(this.printNodeMenuSeparator3, "printNodeMenuSeparator3");
            // 
            // printNodeDuplicateMenuItem
            // 
            this.printNodeDuplicateMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Duplicate_24;
            resources.ApplyResources(this.printNodeDuplicateMenuItem, "printNodeDuplicateMenuItem");
            this.printNodeDuplicateMenuItem.Name = "printNodeDuplicateMenuItem";
            this.printNodeDuplicateMenuItem.Click += new System.EventHandler(this.printNodeDuplicateMenuItem_Click);
            // 
            // printNodeDeleteMenuItem
            // 
            this.printNodeDeleteMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Delete_24;
            resources.ApplyResources(this.printNodeDeleteMenuItem, "printNodeDeleteMenuItem");
            this.printNodeDeleteMenuItem.Name = "printNodeDeleteMenuItem";
            this.printNodeDeleteMenuItem.Click += new System.EventHandler(this.printNodeDeleteMenuItem_Click);
            // 
            // printNodePropertiesMenuItem
            // 
            this.printNodePropertiesMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Properties_24;
            resources.ApplyResources(this.printNodePropertiesMenuItem, "printNodePropertiesMenuItem");
            this.printNodePropertiesMenuItem.Name = "printNodePropertiesMenuItem";
            this.printNodePropertiesMenuItem.Click += new System.EventHandler(this.printNodePropertiesMenuItem_Click);
            // 
            // substrateContextMenu
            // 
            this.substrateContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.substrateAddPrinterMenuItem,
            this.toolStripMenuItem3,
            this.substrateDeleteMenuItem,
            this.substratePropertiesMenuItem});
            this.substrateContextMenu.Name = "substrateContextMenu";
            resources.ApplyResources(this.substrateContextMenu, "substrateContextMenu");
            // 
            // substrateAddPrinterMenuItem
            // 
            this.substrateAddPrinterMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.RegisterPrinter_24;
            resources.ApplyResources(this.substrateAddPrinterMenuItem, "substrateAddPrinterMenuItem");
            this.substrateAddPrinterMenuItem.Name = "substrateAddPrinterMenuItem";
            this.substrateAddPrinterMenuItem.Click += new System.EventHandler(this.substrateAddPrinterMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // substrateDeleteMenuItem
            // 
            this.substrateDeleteMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Delete_24;
            resources.ApplyResources(this.substrateDeleteMenuItem, "substrateDeleteMenuItem");
            this.substrateDeleteMenuItem.Name = "substrateDeleteMenuItem";
            this.substrateDeleteMenuItem.Click += new System.EventHandler(this.substrateDeleteMenuItem_Click);
            // 
            // substratePropertiesMenuItem
            // 
            this.substratePropertiesMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Properties_24;
            resources.ApplyResources(this.substratePropertiesMenuItem, "substratePropertiesMenuItem");
            this.substratePropertiesMenuItem.Name = "substratePropertiesMenuItem";
            this.substratePropertiesMenuItem.Click += new System.EventHandler(this.substratePropertiesMenuItem_Click);
            // 
            // printerContextMenu
            // 
            this.printerContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printerConnectMenuItem,
            this.printerDisconnectMenuItem,
            this.printerSep1,
            this.printerMoveUpMenuItem,
            this.printerMoveDownMenuItem,
            this.toolStripSeparator2,
            this.replacePrinterToolStripMenuItem,
            this.printerDeleteMenuItem,
            this.toolStripMenuItem5,
            this.printerConfigurePrinterMenuItem,
            this.shadowPrintersToolStripMenuItem});
            this.printerContextMenu.Name = "printerContextMenu";
            resources.ApplyResources(this.printerContextMenu, "printerContextMenu");
            this.printerContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.printerContextMenu_Opening);
            // 
            // printerConnectMenuItem
            // 
            resources.ApplyResources(this.printerConnectMenuItem, "printerConnectMenuItem");
            this.printerConnectMenuItem.Name = "printerConnectMenuItem";
            this.printerConnectMenuItem.Click += new System.EventHandler(this.printerConnectMenuItem_Click);
            // 
            // printerDisconnectMenuItem
            // 
            resources.ApplyResources(this.printerDisconnectMenuItem, "printerDisconnectMenuItem");
            this.printerDisconnectMenuItem.Name = "printerDisconnectMenuItem";
            this.printerDisconnectMenuItem.Click += new System.EventHandler(this.printerDisconnectMenuItem_Click);
            // 
            // printerSep1
            // 
            this.printerSep1.Name = "printerSep1";
            resources.ApplyResources(this.printerSep1, "printerSep1");
            // 
            // printerMoveUpMenuItem
            // 
            this.printerMoveUpMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.MoveUp_24;
            resources.ApplyResources(this.printerMoveUpMenuItem, "printerMoveUpMenuItem");
            this.printerMoveUpMenuItem.Name = "printerMoveUpMenuItem";
            this.printerMoveUpMenuItem.Click += new System.EventHandler(this.printerMoveUpMenuItem_Click);
            // 
            // printerMoveDownMenuItem
            // 
            this.printerMoveDownMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.MoveDown_24;
            resources.ApplyResources(this.printerMoveDownMenuItem, "printerMoveDownMenuItem");
            this.printerMoveDownMenuItem.Name = "printerMoveDownMenuItem";
            this.printerMoveDownMenuItem.Click += new System.EventHandler(this.printerMoveDownMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // replacePrinterToolStripMenuItem
            // 
            resources.ApplyResources(this.replacePrinterToolStripMenuItem, "replacePrinterToolStripMenuItem");
            this.replacePrinterToolStripMenuItem.Name = "replacePrinterToolStripMenuItem";
            this.replacePrinterToolStripMenuItem.Click += new System.EventHandler(this.replacePrinterToolStripMenuItem_Click);
            // 
            // printerDeleteMenuItem
            // 
            this.printerDeleteMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Delete_24;
            resources.ApplyResources(this.printerDeleteMenuItem, "printerDeleteMenuItem");
            this.printerDeleteMenuItem.Name = "printerDeleteMenuItem";
            this.printerDeleteMenuItem.Click += new System.EventHandler(this.printerDeleteMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // printerConfigurePrinterMenuItem
            // 
            this.printerConfigurePrinterMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.printerConfigurePrinterMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.ConfigurePrinter_24;
            resources.ApplyResources(this.printerConfigurePrinterMenuItem, "printerConfigurePrinterMenuItem");
            this.printerConfigurePrinterMenuItem.Name = "printerConfigurePrinterMenuItem";
            this.printerConfigurePrinterMenuItem.Click += new System.EventHandler(this.printerConfigurePrinterMenuItem_Click);
            // 
            // shadowPrintersToolStripMenuItem
            // 
            resources.ApplyResources(this.shadowPrintersToolStripMenuItem, "shadowPrintersToolStripMenuItem");
            this.shadowPrintersToolStripMenuItem.Name = "shadowPrintersToolStripMenuItem";
            this.shadowPrintersToolStripMenuItem.Click += new System.EventHandler(this.shadowPrintersToolStripMenuItem_Click);
            // 
            // printheadContextMenu
            // 
            this.printheadContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printheadMoveUpMenuItem,
            this.printheadMoveDownMenuItem,
            this.printheadOffsetToolStripMenuItem,
            this.toolStripMenuItem6,
            this.printheadDeleteMenuItem});
            this.printheadContextMenu.Name = "printheadContextMenu";
            resources.ApplyResources(this.printheadContextMenu, "printheadContextMenu");
            this.printheadContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.printheadContextMenu_Opening);
            // 
            // printheadMoveUpMenuItem
            // 
            this.printheadMoveUpMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.MoveUp_24;
            resources.ApplyResources(this.printheadMoveUpMenuItem, "printheadMoveUpMenuItem");
            this.printheadMoveUpMenuItem.Name = "printheadMoveUpMenuItem";
            this.printheadMoveUpMenuItem.Click += new System.EventHandler(this.printheadMoveUpMenuItem_Click);
            // 
            // printheadMoveDownMenuItem
            // 
            this.printheadMoveDownMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.MoveDown_24;
            resources.ApplyResources(this.printheadMoveDownMenuItem, "printheadMoveDownMenuItem");
            this.printheadMoveDownMenuItem.Name = "printheadMoveDownMenuItem";
            this.printheadMoveDownMenuItem.Click += new System.EventHandler(this.printheadMoveDownMenuItem_Click);
            // 
            // printheadOffsetToolStripMenuItem
            // 
            resources.ApplyResources(this.printheadOffsetToolStripMenuItem, "printheadOffsetToolStripMenuItem");
            this.printheadOffsetToolStripMenuItem.Name = "printheadOffsetToolStripMenuItem";
            this.printheadOffsetToolStripMenuItem.Click += new System.EventHandler(this.printheadOffsetToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // printheadDeleteMenuItem
            // 
            this.printheadDeleteMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Delete_24;
            resources.ApplyResources(this.printheadDeleteMenuItem, "printheadDeleteMenuItem");
            this.printheadDeleteMenuItem.Name = "printheadDeleteMenuItem";
            this.printheadDeleteMenuItem.Click += new System.EventHandler(this.printheadDeleteMenuItem_Click);
            // 
            // printNodeViewInExplorerMenuItem
            // 
            this.printNodeViewInExplorerMenuItem.Name = "printNodeViewInExplorerMenuItem";
            resources.ApplyResources(this.printNodeViewInExplorerMenuItem, "printNodeViewInExplorerMenuItem");
            this.printNodeViewInExplorerMenuItem.Click += new System.EventHandler(this.printNodeViewInExplorerMenuItem_Click);
            // 
            // PrintNodesPanelChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.printNodesTreeView);
            this.Name = "PrintNodesPanelChildForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PrintNodesPanelChildForm_Load);
            this.blankAreaContextMenu.ResumeLayout(false);
            this.printNodeContextMenu.ResumeLayout(false);
            this.substrateContextMenu.ResumeLayout(false);
            this.printerContextMenu.ResumeLayout(false);
            this.printheadContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView printNodesTreeView;
        private System.Windows.Forms.ContextMenuStrip blankAreaContextMenu;
        private System.Windows.Forms.ToolStripMenuItem blankAreaAddPrintNodeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blankAreaAddPrintNodeWizardMenuItem;
        private System.Windows.Forms.ContextMenuStrip printNodeContextMenu;
        private System.Windows.Forms.ToolStripMenuItem printNodeNewMessageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printNodeOpenMessageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printNodeSendMessageToPrinterMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printNodeExportMessageToUSBDiskMenuItem;
        private System.Windows.Forms.ToolStripSeparator printNodeMenuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printNodeAddSubstrateMenuItem;
        private System.Windows.Forms.ToolStripSeparator printNodeMenuSeparator2;
        private System.Windows.Forms.ToolStripMenuItem printNodeDeleteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printNodePropertiesMenuItem;
        private System.Windows.Forms.ContextMenuStrip substrateContextMenu;
        private System.Windows.Forms.ToolStripMenuItem substrateAddPrinterMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem substrateDeleteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem substratePropertiesMenuItem;
        private System.Windows.Forms.ContextMenuStrip printerContextMenu;
        private System.Windows.Forms.ToolStripMenuItem printerConnectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printerDisconnectMenuItem;
        private System.Windows.Forms.ToolStripSeparator printerSep1;
        private System.Windows.Forms.ToolStripMenuItem printerDeleteMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem printerConfigurePrinterMenuItem;
        private System.Windows.Forms.ContextMenuStrip printheadContextMenu;
        private System.Windows.Forms.ToolStripMenuItem printheadMoveUpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printheadMoveDownMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem printheadDeleteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printerMoveUpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printerMoveDownMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ImageList treeNodeImageList;
        private System.Windows.Forms.ToolStripMenuItem printNodeDuplicateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printheadOffsetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printNodeMoveDownMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printNodeMoveUpMenuItem;
        private System.Windows.Forms.ToolStripSeparator printNodeMenuSeparator3;
        private System.Windows.Forms.ToolStripMenuItem shadowPrintersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replacePrinterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printNodeImportMessageToolStripMenuItem;
        private System.Windows.Forms.ImageList treeNodeImageList2;
        private System.Windows.Forms.ToolStripMenuItem copyMessagesToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printNodeViewInExplorerMenuItem;
    }
}

/*
 * Sets up ribbon buttons, the status bar, docking tabs and form events, then resumes layout.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;

namespace NorleRio.Orion
{
	public partial class MainForm : C1RibbonForm, IMessageFilter
	{
		private void InitializeComponentPart6()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.ribbonButton_Document_Close.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Document_Close.SmallImage")));
			this.ribbonButton_Document_Close.Click += new System.EventHandler(this.ribbonButton_Document_Close_Click);
			// 
			// ribbonSeparator3
			// 
			this.ribbonSeparator3.Name = "ribbonSeparator3";
			// 
			// ribbonButton_Message_SendToPrinter
			// 
			resources.ApplyResources(this.ribbonButton_Message_SendToPrinter, "ribbonButton_Message_SendToPrinter");
			this.ribbonButton_Message_SendToPrinter.LargeImage = global::NorleRio.Orion.Properties.Resources.print_go32;
			this.ribbonButton_Message_SendToPrinter.Name = "ribbonButton_Message_SendToPrinter";
			this.ribbonButton_Message_SendToPrinter.SmallImage = global::NorleRio.Orion.Properties.Resources.print_go16;
			this.ribbonButton_Message_SendToPrinter.Click += new System.EventHandler(this.ribbonButton_Message_SendToPrinter_Click);
			// 
			// ribbonButton_Message_ExportToUSBDisk
			// 
			resources.ApplyResources(this.ribbonButton_Message_ExportToUSBDisk, "ribbonButton_Message_ExportToUSBDisk");
			this.ribbonButton_Message_ExportToUSBDisk.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_ExportToUSBDisk.LargeImage")));
			this.ribbonButton_Message_ExportToUSBDisk.Name = "ribbonButton_Message_ExportToUSBDisk";
			this.ribbonButton_Message_ExportToUSBDisk.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_ExportToUSBDisk.SmallImage")));
			this.ribbonButton_Message_ExportToUSBDisk.Click += new System.EventHandler(this.ribbonButton_Message_ExportToUSBDisk_Click);
			// 
			// ribbonButton_Message_Management
			// 
			resources.ApplyResources(this.ribbonButton_Message_Management, "ribbonButton_Message_Management");
			this.ribbonButton_Message_Management.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Management.LargeImage")));
			this.ribbonButton_Message_Management.Name = "ribbonButton_Message_Management";
			this.ribbonButton_Message_Management.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Management.SmallImage")));
			this.ribbonButton_Message_Management.Click += new System.EventHandler(this.ribbonButton_Message_Management_Click);
			// 
			// ribbonGroup_Home_PrintNode
			// 
			this.ribbonGroup_Home_PrintNode.Items.Add(this.ribbonButton_PrintNode_AddPrintNode);
			this.ribbonGroup_Home_PrintNode.Items.Add(this.ribbonButton_PrintNode_AddSubstrate);
			this.ribbonGroup_Home_PrintNode.Items.Add(this.ribbonButton_PrintNode_AddPrinter);
			this.ribbonGroup_Home_PrintNode.Items.Add(this.ribbonSeparator1);
			this.ribbonGroup_Home_PrintNode.Items.Add(this.ribbonButton_PrintNode_Properties);
			this.ribbonGroup_Home_PrintNode.Items.Add(this.ribbonButton_PrintNode_ConfigurePrinter);
			this.ribbonGroup_Home_PrintNode.Items.Add(this.ribbonSeparator2);
			this.ribbonGroup_Home_PrintNode.Items.Add(this.ribbonButton_PrintNode_Delete);
			this.ribbonGroup_Home_PrintNode.Name = "ribbonGroup_Home_PrintNode";
			resources.ApplyResources(this.ribbonGroup_Home_PrintNode, "ribbonGroup_Home_PrintNode");
			// 
			// ribbonButton_PrintNode_AddPrintNode
			// 
			resources.ApplyResources(this.ribbonButton_PrintNode_AddPrintNode, "ribbonButton_PrintNode_AddPrintNode");
			this.ribbonButton_PrintNode_AddPrintNode.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_AddPrintNode.LargeImage")));
			this.ribbonButton_PrintNode_AddPrintNode.Name = "ribbonButton_PrintNode_AddPrintNode";
			this.ribbonButton_PrintNode_AddPrintNode.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_AddPrintNode.SmallImage")));
			this.ribbonButton_PrintNode_AddPrintNode.Click += new System.EventHandler(this.ribbonButton_PrintNode_AddPrintNode_Click);
			// 
			// ribbonButton_PrintNode_AddSubstrate
			// 
			resources.ApplyResources(this.ribbonButton_PrintNode_AddSubstrate, "ribbonButton_PrintNode_AddSubstrate");
			this.ribbonButton_PrintNode_AddSubstrate.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_AddSubstrate.LargeImage")));
			this.ribbonButton_PrintNode_AddSubstrate.Name = "ribbonButton_PrintNode_AddSubstrate";
			this.ribbonButton_PrintNode_AddSubstrate.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_AddSubstrate.SmallImage")));
			this.ribbonButton_PrintNode_AddSubstrate.Click += new System.EventHandler(this.ribbonButton_PrintNode_AddSubstrate_Click);
			// 
			// ribbonButton_PrintNode_AddPrinter
			// 
			resources.ApplyResources(this.ribbonButton_PrintNode_AddPrinter, "ribbonButton_PrintNode_AddPrinter");
			this.ribbonButton_PrintNode_AddPrinter.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_AddPrinter.LargeImage")));
			this.ribbonButton_PrintNode_AddPrinter.Name = "ribbonButton_PrintNode_AddPrinter";
			this.ribbonButton_PrintNode_AddPrinter.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_AddPrinter.SmallImage")));
			this.ribbonButton_PrintNode_AddPrinter.Click += new System.EventHandler(this.ribbonButton_PrintNode_AddPrinter_Click);
			// 
			// ribbonSeparator1
			// 
			this.ribbonSeparator1.Name = "ribbonSeparator1";
			// 
			// ribbonButton_PrintNode_Properties
			// 
			resources.ApplyResources(this.ribbonButton_PrintNode_Properties, "ribbonButton_PrintNode_Properties");
			this.ribbonButton_PrintNode_Properties.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_Properties.LargeImage")));
			this.ribbonButton_PrintNode_Properties.Name = "ribbonButton_PrintNode_Properties";
			this.ribbonButton_PrintNode_Properties.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_Properties.SmallImage")));
			this.ribbonButton_PrintNode_Properties.Click += new System.EventHandler(this.ribbonButton_PrintNode_Properties_Click);
			// 
			// ribbonButton_PrintNode_ConfigurePrinter
			// 
			resources.ApplyResources(this.ribbonButton_PrintNode_ConfigurePrinter, "ribbonButton_PrintNode_ConfigurePrinter");
			this.ribbonButton_PrintNode_ConfigurePrinter.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_ConfigurePrinter.LargeImage")));
			this.ribbonButton_PrintNode_ConfigurePrinter.Name = "ribbonButton_PrintNode_ConfigurePrinter";
			this.ribbonButton_PrintNode_ConfigurePrinter.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_ConfigurePrinter.SmallImage")));
			this.ribbonButton_PrintNode_ConfigurePrinter.Click += new System.EventHandler(this.ribbonButton_PrintNode_ConfigurePrinter_Click);
			// 
			// ribbonSeparator2
			// 
			this.ribbonSeparator2.Name = "ribbonSeparator2";
			// 
			// ribbonButton_PrintNode_Delete
			// 
			resources.ApplyResources(this.ribbonButton_PrintNode_Delete, "ribbonButton_PrintNode_Delete");
			this.ribbonButton_PrintNode_Delete.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_Delete.LargeImage")));
			this.ribbonButton_PrintNode_Delete.Name = "ribbonButton_PrintNode_Delete";
			this.ribbonButton_PrintNode_Delete.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintNode_Delete.SmallImage")));
			this.ribbonButton_PrintNode_Delete.Click += new System.EventHandler(this.ribbonButton_PrintNode_Delete_Click);
			// 
			// ribbonGroup_Home_Tools
			// 
			this.ribbonGroup_Home_Tools.Items.Add(this.ribbonButton_Tools_OperatorMode);
			this.ribbonGroup_Home_Tools.Items.Add(this.ribbonButton_Tools_DatabaseServer);
			this.ribbonGroup_Home_Tools.Items.Add(this.ribbonButton_Tools_AutoDataServer);
			this.ribbonGroup_Home_Tools.Items.Add(this.ribbonButton_Tools_APIServer);
			this.ribbonGroup_Home_Tools.Items.Add(this.ribbonButton_Tools_SquidCheckLog);
			this.ribbonGroup_Home_Tools.Items.Add(this.ribbonButton_Tools_RandomCode);
			this.ribbonGroup_Home_Tools.Items.Add(this.ribbonSeparator_Tools_Sep1);
			this.ribbonGroup_Home_Tools.Items.Add(this.ribbonButton_Tools_UpgradePrinters);
			this.ribbonGroup_Home_Tools.Name = "ribbonGroup_Home_Tools";
			resources.ApplyResources(this.ribbonGroup_Home_Tools, "ribbonGroup_Home_Tools");
			// 
			// ribbonButton_Tools_OperatorMode
			// 
			resources.ApplyResources(this.ribbonButton_Tools_OperatorMode, "ribbonButton_Tools_OperatorMode");
			this.ribbonButton_Tools_OperatorMode.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_OperatorMode.LargeImage")));
			this.ribbonButton_Tools_OperatorMode.Name = "ribbonButton_Tools_OperatorMode";
			this.ribbonButton_Tools_OperatorMode.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_OperatorMode.SmallImage")));
			this.ribbonButton_Tools_OperatorMode.Click += new System.EventHandler(this.ribbonButton_Tools_OperatorMode_Click);
			// 
			// ribbonButton_Tools_DatabaseServer
			// 
			this.ribbonButton_Tools_DatabaseServer.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_DatabaseServer.LargeImage")));
			this.ribbonButton_Tools_DatabaseServer.Name = "ribbonButton_Tools_DatabaseServer";
			this.ribbonButton_Tools_DatabaseServer.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_DatabaseServer.SmallImage")));
			resources.ApplyResources(this.ribbonButton_Tools_DatabaseServer, "ribbonButton_Tools_DatabaseServer");
			this.ribbonButton_Tools_DatabaseServer.Click += new System.EventHandler(this.ribbonButton_Tools_DatabaseServer_Click);
			// 
			// ribbonButton_Tools_AutoDataServer
			// 
			this.ribbonButton_Tools_AutoDataServer.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_AutoDataServer.LargeImage")));
			this.ribbonButton_Tools_AutoDataServer.Name = "ribbonButton_Tools_AutoDataServer";
			this.ribbonButton_Tools_AutoDataServer.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_AutoDataServer.SmallImage")));
			resources.ApplyResources(this.ribbonButton_Tools_AutoDataServer, "ribbonButton_Tools_AutoDataServer");
			this.ribbonButton_Tools_AutoDataServer.Click += new System.EventHandler(this.ribbonButton_Tools_AutoDataServer_Click);
			// 
			// ribbonButton_Tools_APIServer
			// 
			this.ribbonButton_Tools_APIServer.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_APIServer.LargeImage")));
			this.ribbonButton_Tools_APIServer.Name = "ribbonButton_Tools_APIServer";
			resources.ApplyResources(this.ribbonButton_Tools_APIServer, "ribbonButton_Tools_APIServer");
			this.ribbonButton_Tools_APIServer.Click += new System.EventHandler(this.ribbonButton_Tools_APIServer_Click);
			// 
			// ribbonButton_Tools_SquidCheckLog
			// 
			this.ribbonButton_Tools_SquidCheckLog.LargeImage = global::NorleRio.Orion.Properties.Resources.SquidCheckLog;
			this.ribbonButton_Tools_SquidCheckLog.Name = "ribbonButton_Tools_SquidCheckLog";
			this.ribbonButton_Tools_SquidCheckLog.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_SquidCheckLog.SmallImage")));
			resources.ApplyResources(this.ribbonButton_Tools_SquidCheckLog, "ribbonButton_Tools_SquidCheckLog");
			this.ribbonButton_Tools_SquidCheckLog.Click += new System.EventHandler(this.ribbonButton_Tools_SquidCheckLog_Click);
			// 
			// ribbonButton_Tools_RandomCode
			// 
			this.ribbonButton_Tools_RandomCode.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_RandomCode.LargeImage")));
			this.ribbonButton_Tools_RandomCode.Name = "ribbonButton_Tools_RandomCode";
			resources.ApplyResources(this.ribbonButton_Tools_RandomCode, "ribbonButton_Tools_RandomCode");
			this.ribbonButton_Tools_RandomCode.Click += new System.EventHandler(this.ribbonButton_Tools_RandomCode_Click);
			// 
			// ribbonSeparator_Tools_Sep1
			// 
			this.ribbonSeparator_Tools_Sep1.Name = "ribbonSeparator_Tools_Sep1";
			// 
			// ribbonButton_Tools_UpgradePrinters
			// 
			this.ribbonButton_Tools_UpgradePrinters.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_UpgradePrinters.LargeImage")));
			this.ribbonButton_Tools_UpgradePrinters.Name = "ribbonButton_Tools_UpgradePrinters";
			this.ribbonButton_Tools_UpgradePrinters.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Tools_UpgradePrinters.SmallImage")));
			resources.ApplyResources(this.ribbonButton_Tools_UpgradePrinters, "ribbonButton_Tools_UpgradePrinters");
			this.ribbonButton_Tools_UpgradePrinters.Click += new System.EventHandler(this.ribbonButton_Tools_UpgradePrinters_Click);
			// 
			// ribbonTab_View
			// 
			this.ribbonTab_View.Groups.Add(this.ribbonGroup_View_TogglePanel);
			this.ribbonTab_View.Groups.Add(this.ribbonGroup_View_Zoom);
			this.ribbonTab_View.Groups.Add(this.ribbonGroup_View_HideShow);
			this.ribbonTab_View.Groups.Add(this.ribbonGroup_View_Unit);
			this.ribbonTab_View.Groups.Add(this.ribbonGroup_View_DateTimeDisplay);
			this.ribbonTab_View.Groups.Add(this.ribbonGroup_View_Window);
			resources.ApplyResources(this.ribbonTab_View, "ribbonTab_View");
			this.ribbonTab_View.Name = "ribbonTab_View";
			// 
			// ribbonGroup_View_TogglePanel
			// 
			this.ribbonGroup_View_TogglePanel.Items.Add(this.ribbonButton_TogglePanel_PrintNodeExplorer);
			this.ribbonGroup_View_TogglePanel.Items.Add(this.ribbonButton_TogglePanel_MessageExplorer);
			this.ribbonGroup_View_TogglePanel.Items.Add(this.ribbonButton_TogglePanel_PrinterConnections);
			this.ribbonGroup_View_TogglePanel.Name = "ribbonGroup_View_TogglePanel";
			resources.ApplyResources(this.ribbonGroup_View_TogglePanel, "ribbonGroup_View_TogglePanel");
			// 
			// ribbonButton_TogglePanel_PrintNodeExplorer
			// 
			resources.ApplyResources(this.ribbonButton_TogglePanel_PrintNodeExplorer, "ribbonButton_TogglePanel_PrintNodeExplorer");
			this.ribbonButton_TogglePanel_PrintNodeExplorer.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_TogglePanel_PrintNodeExplorer.LargeImage")));
			this.ribbonButton_TogglePanel_PrintNodeExplorer.Name = "ribbonButton_TogglePanel_PrintNodeExplorer";
			this.ribbonButton_TogglePanel_PrintNodeExplorer.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_TogglePanel_PrintNodeExplorer.SmallImage")));
			this.ribbonButton_TogglePanel_PrintNodeExplorer.PressedChanged += new System.EventHandler(this.ribbonButton_TogglePanel_PrintNodeExplorer_Click);
			// 
			// ribbonButton_TogglePanel_MessageExplorer
			// 
			resources.ApplyResources(this.ribbonButton_TogglePanel_MessageExplorer, "ribbonButton_TogglePanel_MessageExplorer");
			this.ribbonButton_TogglePanel_MessageExplorer.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_TogglePanel_MessageExplorer.LargeImage")));
			this.ribbonButton_TogglePanel_MessageExplorer.Name = "ribbonButton_TogglePanel_MessageExplorer";
			this.ribbonButton_TogglePanel_MessageExplorer.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_TogglePanel_MessageExplorer.SmallImage")));
			this.ribbonButton_TogglePanel_MessageExplorer.PressedChanged += new System.EventHandler(this.ribbonButton_TogglePanel_MessageExplorer_Click);
			// 
			// ribbonButton_TogglePanel_PrinterConnections
			// 
			resources.ApplyResources(this.ribbonButton_TogglePanel_PrinterConnections, "ribbonButton_TogglePanel_PrinterConnections");
			this.ribbonButton_TogglePanel_PrinterConnections.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_TogglePanel_PrinterConnections.LargeImage")));
			this.ribbonButton_TogglePanel_PrinterConnections.Name = "ribbonButton_TogglePanel_PrinterConnections";
			this.ribbonButton_TogglePanel_PrinterConnections.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_TogglePanel_PrinterConnections.SmallImage")));
			this.ribbonButton_TogglePanel_PrinterConnections.PressedChanged += new System.EventHandler(this.ribbonButton_TogglePanel_PrinterConnections_Click);
			// 
			// ribbonGroup_View_Zoom
			// 
			this.ribbonGroup_View_Zoom.Items.Add(this.ribbonButton_Zoom_ZoomIn);
			this.ribbonGroup_View_Zoom.Items.Add(this.ribbonButton_Zoom_ZoomOut);
			this.ribbonGroup_View_Zoom.Items.Add(this.ribbonSeparator_Zoom_Separator);
			this.ribbonGroup_View_Zoom.Items.Add(this.ribbonMenu_Zoom_ZoomTo);
			this.ribbonGroup_View_Zoom.Name = "ribbonGroup_View_Zoom";
			resources.ApplyResources(this.ribbonGroup_View_Zoom, "ribbonGroup_View_Zoom");
			// 
			// ribbonButton_Zoom_ZoomIn
			// 
			resources.ApplyResources(this.ribbonButton_Zoom_ZoomIn, "ribbonButton_Zoom_ZoomIn");
			this.ribbonButton_Zoom_ZoomIn.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Zoom_ZoomIn.LargeImage")));
			this.ribbonButton_Zoom_ZoomIn.Name = "ribbonButton_Zoom_ZoomIn";
			this.ribbonButton_Zoom_ZoomIn.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Zoom_ZoomIn.SmallImage")));
			this.ribbonButton_Zoom_ZoomIn.Click += new System.EventHandler(this.ribbonButton_Zoom_ZoomIn_Click);
			// 
			// ribbonButton_Zoom_ZoomOut
			// 
			resources.ApplyResources(this.ribbonButton_Zoom_ZoomOut, "ribbonButton_Zoom_ZoomOut");
			this.ribbonButton_Zoom_ZoomOut.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Zoom_ZoomOut.LargeImage")));
			this.ribbonButton_Zoom_ZoomOut.Name = "ribbonButton_Zoom_ZoomOut";
			this.ribbonButton_Zoom_ZoomOut.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Zoom_ZoomOut.SmallImage")));
			this.ribbonButton_Zoom_ZoomOut.Click += new System.EventHandler(this.ribbonButton_Zoom_ZoomOut_Click);
			// 
			// ribbonSeparator_Zoom_Separator
			// 
			this.ribbonSeparator_Zoom_Separator.Name = "ribbonSeparator_Zoom_Separator";
			// 
			// ribbonMenu_Zoom_ZoomTo
			// 
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonButton_ZoomTo_Scale50);
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonButton_ZoomTo_Scale100);
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonButton_ZoomTo_Scale200);
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonSeparator_ZoomTo_Separator);
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonButton_ZoomTo_SelectionView);
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonButton_ZoomTo_MessageView);
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonButton_ZoomTo_SubstrateView);
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonButton_ZoomTo_PrintheadView);
			this.ribbonMenu_Zoom_ZoomTo.Items.Add(this.ribbonButton_ZoomTo_EntireLayoutView);
			resources.ApplyResources(this.ribbonMenu_Zoom_ZoomTo, "ribbonMenu_Zoom_ZoomTo");
			this.ribbonMenu_Zoom_ZoomTo.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Zoom_ZoomTo.LargeImage")));
			this.ribbonMenu_Zoom_ZoomTo.Name = "ribbonMenu_Zoom_ZoomTo";
			this.ribbonMenu_Zoom_ZoomTo.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Zoom_ZoomTo.SmallImage")));
			// 
			// ribbonButton_ZoomTo_Scale50
			// 
			resources.ApplyResources(this.ribbonButton_ZoomTo_Scale50, "ribbonButton_ZoomTo_Scale50");
			this.ribbonButton_ZoomTo_Scale50.Name = "ribbonButton_ZoomTo_Scale50";
			this.ribbonButton_ZoomTo_Scale50.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ZoomTo_Scale50.SmallImage")));
			this.ribbonButton_ZoomTo_Scale50.Click += new System.EventHandler(this.ribbonButton_ZoomTo_Scale50_Click);
			// 
			// ribbonButton_ZoomTo_Scale100
			// 
			resources.ApplyResources(this.ribbonButton_ZoomTo_Scale100, "ribbonButton_ZoomTo_Scale100");
			this.ribbonButton_ZoomTo_Scale100.Name = "ribbonButton_ZoomTo_Scale100";
			this.ribbonButton_ZoomTo_Scale100.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ZoomTo_Scale100.SmallImage")));
			this.ribbonButton_ZoomTo_Scale100.Click += new System.EventHandler(this.ribbonButton_ZoomTo_Scale100_Click);
			// 
			// ribbonButton_ZoomTo_Scale200
			// 
			resources.ApplyResources(this.ribbonButton_ZoomTo_Scale200, "ribbonButton_ZoomTo_Scale200");
			this.ribbonButton_ZoomTo_Scale200.Name = "ribbonButton_ZoomTo_Scale200";
			this.ribbonButton_ZoomTo_Scale200.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ZoomTo_Scale200.SmallImage")));
			this.ribbonButton_ZoomTo_Scale200.Click += new System.EventHandler(this.ribbonButton_ZoomTo_Scale200_Click);
			// 
			// ribbonSeparator_ZoomTo_Separator
			// 
			this.ribbonSeparator_ZoomTo_Separator.Name = "ribbonSeparator_ZoomTo_Separator";
			// 
			// ribbonButton_ZoomTo_SelectionView
			// 
			resources.ApplyResources(this.ribbonButton_ZoomTo_SelectionView, "ribbonButton_ZoomTo_SelectionView");
			this.ribbonButton_ZoomTo_SelectionView.Name = "ribbonButton_ZoomTo_SelectionView";
			this.ribbonButton_ZoomTo_SelectionView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ZoomTo_SelectionView.SmallImage")));
			this.ribbonButton_ZoomTo_SelectionView.Click += new System.EventHandler(this.ribbonButton_ZoomTo_SelectionView_Click);
			// 
			// ribbonButton_ZoomTo_MessageView
			// 
			resources.ApplyResources(this.ribbonButton_ZoomTo_MessageView, "ribbonButton_ZoomTo_MessageView");
			this.ribbonButton_ZoomTo_MessageView.Name = "ribbonButton_ZoomTo_MessageView";
			this.ribbonButton_ZoomTo_MessageView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ZoomTo_MessageView.SmallImage")));
			this.ribbonButton_ZoomTo_MessageView.Click += new System.EventHandler(this.ribbonButton_ZoomTo_MessageView_Click);
			// 
			// ribbonButton_ZoomTo_SubstrateView
			// 
			resources.ApplyResources(this.ribbonButton_ZoomTo_SubstrateView, "ribbonButton_ZoomTo_SubstrateView");
			this.ribbonButton_ZoomTo_SubstrateView.Name = "ribbonButton_ZoomTo_SubstrateView";
			this.ribbonButton_ZoomTo_SubstrateView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ZoomTo_SubstrateView.SmallImage")));
			this.ribbonButton_ZoomTo_SubstrateView.Click += new System.EventHandler(this.ribbonButton_ZoomTo_SubstrateView_Click);
			// 
			// ribbonButton_ZoomTo_PrintheadView
			// 
			resources.ApplyResources(this.ribbonButton_ZoomTo_PrintheadView, "ribbonButton_ZoomTo_PrintheadView");
			this.ribbonButton_ZoomTo_PrintheadView.Name = "ribbonButton_ZoomTo_PrintheadView";
			this.ribbonButton_ZoomTo_PrintheadView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ZoomTo_PrintheadView.SmallImage")));
			this.ribbonButton_ZoomTo_PrintheadView.Visible = false;
			this.ribbonButton_ZoomTo_PrintheadView.Click += new System.EventHandler(this.ribbonButton_ZoomTo_PrintheadView_Click);
			// 
			// ribbonButton_ZoomTo_EntireLayoutView
			// 
			resources.ApplyResources(this.ribbonButton_ZoomTo_EntireLayoutView, "ribbonButton_ZoomTo_EntireLayoutView");
			this.ribbonButton_ZoomTo_EntireLayoutView.Name = "ribbonButton_ZoomTo_EntireLayoutView";
			this.ribbonButton_ZoomTo_EntireLayoutView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ZoomTo_EntireLayoutView.SmallImage")));
			this.ribbonButton_ZoomTo_EntireLayoutView.Click += new System.EventHandler(this.ribbonButton_ZoomTo_WholeLayoutView_Click);
			// 
			// ribbonGroup_View_HideShow
			// 
			this.ribbonGroup_View_HideShow.Items.Add(this.ribbonCheckBox_HideShow_Ruler);
			this.ribbonGroup_View_HideShow.Items.Add(this.ribbonCheckBox_HideShow_Grid);
			this.ribbonGroup_View_HideShow.Items.Add(this.ribbonCheckBox_HideShow_Printhead);
			this.ribbonGroup_View_HideShow.Name = "ribbonGroup_View_HideShow";
			resources.ApplyResources(this.ribbonGroup_View_HideShow, "ribbonGroup_View_HideShow");
			// 
			// ribbonCheckBox_HideShow_Ruler
			// 
			resources.ApplyResources(this.ribbonCheckBox_HideShow_Ruler, "ribbonCheckBox_HideShow_Ruler");
			this.ribbonCheckBox_HideShow_Ruler.Name = "ribbonCheckBox_HideShow_Ruler";
			this.ribbonCheckBox_HideShow_Ruler.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_HideShow_Ruler_CheckedChanged);
			// 
			// ribbonCheckBox_HideShow_Grid
			// 
			resources.ApplyResources(this.ribbonCheckBox_HideShow_Grid, "ribbonCheckBox_HideShow_Grid");
			this.ribbonCheckBox_HideShow_Grid.Name = "ribbonCheckBox_HideShow_Grid";
			this.ribbonCheckBox_HideShow_Grid.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_HideShow_Grid_CheckedChanged);
			// 
			// ribbonCheckBox_HideShow_Printhead
			// 
			resources.ApplyResources(this.ribbonCheckBox_HideShow_Printhead, "ribbonCheckBox_HideShow_Printhead");
			this.ribbonCheckBox_HideShow_Printhead.Name = "ribbonCheckBox_HideShow_Printhead";
			this.ribbonCheckBox_HideShow_Printhead.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_HideShow_Printhead_CheckedChanged);
			// 
			// ribbonGroup_View_Unit
			// 
			this.ribbonGroup_View_Unit.Items.Add(this.ribbonToggleButton_Unit_Inches);
			this.ribbonGroup_View_Unit.Items.Add(this.ribbonToggleButton_Unit_Millimeters);
			this.ribbonGroup_View_Unit.Items.Add(this.ribbonToggleButton_Unit_Centimeters);
			this.ribbonGroup_View_Unit.Name = "ribbonGroup_View_Unit";
			resources.ApplyResources(this.ribbonGroup_View_Unit, "ribbonGroup_View_Unit");
			// 
			// ribbonToggleButton_Unit_Inches
			// 
			this.ribbonToggleButton_Unit_Inches.CanDepress = false;
			resources.ApplyResources(this.ribbonToggleButton_Unit_Inches, "ribbonToggleButton_Unit_Inches");
			this.ribbonToggleButton_Unit_Inches.Name = "ribbonToggleButton_Unit_Inches";
			this.ribbonToggleButton_Unit_Inches.Pressed = true;
			this.ribbonToggleButton_Unit_Inches.ToggleGroupName = "Units";
			this.ribbonToggleButton_Unit_Inches.PressedButtonChanged += new System.EventHandler(this.ribbonToggleButton_Unit_Inches_Click);
			// 
			// ribbonToggleButton_Unit_Millimeters
			// 
			this.ribbonToggleButton_Unit_Millimeters.CanDepress = false;
			resources.ApplyResources(this.ribbonToggleButton_Unit_Millimeters, "ribbonToggleButton_Unit_Millimeters");
			this.ribbonToggleButton_Unit_Millimeters.Name = "ribbonToggleButton_Unit_Millimeters";
			this.ribbonToggleButton_Unit_Millimeters.ToggleGroupName = "Units";
			// 
			// ribbonToggleButton_Unit_Centimeters
			// 
			this.ribbonToggleButton_Unit_Centimeters.CanDepress = false;
			resources.ApplyResources(this.ribbonToggleButton_Unit_Centimeters, "ribbonToggleButton_Unit_Centimeters");
			this.ribbonToggleButton_Unit_Centimeters.Name = "ribbonToggleButton_Unit_Centimeters";
			this.ribbonToggleButton_Unit_Centimeters.ToggleGroupName = "Units";
			// 
			// ribbonGroup_View_DateTimeDisplay
			// 
			this.ribbonGroup_View_DateTimeDisplay.Items.Add(this.ribbonToggleButton_DateTimeDisplay_WindowsCode);
			this.ribbonGroup_View_DateTimeDisplay.Items.Add(this.ribbonToggleButton_DateTimeDisplay_PrinterCode);
			this.ribbonGroup_View_DateTimeDisplay.Items.Add(this.ribbonToggleButton_DateTimeDisplay_RealData);
			this.ribbonGroup_View_DateTimeDisplay.Items.Add(this.ribbonCheckBox_DatetimeDisplay_DynaInfo);
			this.ribbonGroup_View_DateTimeDisplay.Name = "ribbonGroup_View_DateTimeDisplay";
			resources.ApplyResources(this.ribbonGroup_View_DateTimeDisplay, "ribbonGroup_View_DateTimeDisplay");
			// 
			// ribbonToggleButton_DateTimeDisplay_WindowsCode
			// 
			this.ribbonToggleButton_DateTimeDisplay_WindowsCode.CanDepress = false;
			resources.ApplyResources(this.ribbonToggleButton_DateTimeDisplay_WindowsCode, "ribbonToggleButton_DateTimeDisplay_WindowsCode");
			this.ribbonToggleButton_DateTimeDisplay_WindowsCode.Name = "ribbonToggleButton_DateTimeDisplay_WindowsCode";
			this.ribbonToggleButton_DateTimeDisplay_WindowsCode.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_DateTimeDisplay_WindowsCode.SmallImage")));
			this.ribbonToggleButton_DateTimeDisplay_WindowsCode.ToggleGroupName = "DateTimeDisplay";
			this.ribbonToggleButton_DateTimeDisplay_WindowsCode.PressedButtonChanged += new System.EventHandler(this.ribbonToggleButton_DateTimeDisplay_WindowsCode_Click);
			// 
			// ribbonToggleButton_DateTimeDisplay_PrinterCode
			// 
			this.ribbonToggleButton_DateTimeDisplay_PrinterCode.CanDepress = false;
			this.ribbonToggleButton_DateTimeDisplay_PrinterCode.Name = "ribbonToggleButton_DateTimeDisplay_PrinterCode";
			this.ribbonToggleButton_DateTimeDisplay_PrinterCode.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_DateTimeDisplay_PrinterCode.SmallImage")));
			resources.ApplyResources(this.ribbonToggleButton_DateTimeDisplay_PrinterCode, "ribbonToggleButton_DateTimeDisplay_PrinterCode");
			this.ribbonToggleButton_DateTimeDisplay_PrinterCode.ToggleGroupName = "DateTimeDisplay";
			this.ribbonToggleButton_DateTimeDisplay_PrinterCode.Visible = false;
			// 
			// ribbonToggleButton_DateTimeDisplay_RealData
			// 
			this.ribbonToggleButton_DateTimeDisplay_RealData.CanDepress = false;
			resources.ApplyResources(this.ribbonToggleButton_DateTimeDisplay_RealData, "ribbonToggleButton_DateTimeDisplay_RealData");
			this.ribbonToggleButton_DateTimeDisplay_RealData.Name = "ribbonToggleButton_DateTimeDisplay_RealData";
			this.ribbonToggleButton_DateTimeDisplay_RealData.Pressed = true;
			this.ribbonToggleButton_DateTimeDisplay_RealData.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_DateTimeDisplay_RealData.SmallImage")));
			this.ribbonToggleButton_DateTimeDisplay_RealData.ToggleGroupName = "DateTimeDisplay";
			// 
			// ribbonCheckBox_DatetimeDisplay_DynaInfo
			// 
			resources.ApplyResources(this.ribbonCheckBox_DatetimeDisplay_DynaInfo, "ribbonCheckBox_DatetimeDisplay_DynaInfo");
			this.ribbonCheckBox_DatetimeDisplay_DynaInfo.Name = "ribbonCheckBox_DatetimeDisplay_DynaInfo";
			this.ribbonCheckBox_DatetimeDisplay_DynaInfo.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_DatetimeDisplay_DynaInfo_CheckedChanged);
			// 
			// ribbonGroup_View_Window
			// 
			this.ribbonGroup_View_Window.Items.Add(this.ribbonMenu_Window_SwitchWindows);
			this.ribbonGroup_View_Window.Name = "ribbonGroup_View_Window";
			resources.ApplyResources(this.ribbonGroup_View_Window, "ribbonGroup_View_Window");
			this.ribbonGroup_View_Window.Visible = false;
			// 
			// ribbonMenu_Window_SwitchWindows
			// 
			this.ribbonMenu_Window_SwitchWindows.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Window_SwitchWindows.LargeImage")));
			this.ribbonMenu_Window_SwitchWindows.Name = "ribbonMenu_Window_SwitchWindows";
			this.ribbonMenu_Window_SwitchWindows.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Window_SwitchWindows.SmallImage")));
			resources.ApplyResources(this.ribbonMenu_Window_SwitchWindows, "ribbonMenu_Window_SwitchWindows");
			// 
			// ribbonTopToolBar1
			// 
			this.ribbonTopToolBar1.Name = "ribbonTopToolBar1";
			// 
			// mainStatusBar
			// 
			this.mainStatusBar.LeftPaneItems.Add(this.ribbonButton_Status);
			this.mainStatusBar.Location = new System.Drawing.Point(0, 662);
			this.mainStatusBar.Name = "mainStatusBar";
			this.mainStatusBar.RightPaneItems.Add(this.updateAvailableRibbonButton);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_Status_R0);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_Position);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_Status_R1);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_Size);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_R2);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_ElementId);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_R3);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_ElementPath);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_R4);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_SelectionView);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_MessageView);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_SubstrateView);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_PrintheadView);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_EntireLayoutView);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_ZoomFactor);
			this.mainStatusBar.RightPaneItems.Add(this.ribbonTrackBar_ZoomFactor);
			this.mainStatusBar.Size = new System.Drawing.Size(1549, 23);
			// 
			// ribbonButton_Status
			// 
			this.ribbonButton_Status.Name = "ribbonButton_Status";
			this.ribbonButton_Status.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Status.SmallImage")));
			resources.ApplyResources(this.ribbonButton_Status, "ribbonButton_Status");
			this.ribbonButton_Status.Visible = false;
			// 
			// updateAvailableRibbonButton
			// 
			this.updateAvailableRibbonButton.Name = "updateAvailableRibbonButton";
			this.updateAvailableRibbonButton.Click += new System.EventHandler(this.updateAvailableRibbonButton_Click);
			// 
			// ribbonSeparator_Status_R0
			// 
			this.ribbonSeparator_Status_R0.Name = "ribbonSeparator_Status_R0";
			// 
			// ribbonLabel_Position
			// 
			this.ribbonLabel_Position.Name = "ribbonLabel_Position";
			resources.ApplyResources(this.ribbonLabel_Position, "ribbonLabel_Position");
			// 
			// ribbonSeparator_Status_R1
			// 
			this.ribbonSeparator_Status_R1.Name = "ribbonSeparator_Status_R1";
			// 
			// ribbonLabel_Size
			// 
			this.ribbonLabel_Size.Name = "ribbonLabel_Size";
			resources.ApplyResources(this.ribbonLabel_Size, "ribbonLabel_Size");
			// 
			// ribbonSeparator_R2
			// 
			this.ribbonSeparator_R2.Name = "ribbonSeparator_R2";
			// 
			// ribbonLabel_ElementId
			// 
			this.ribbonLabel_ElementId.Name = "ribbonLabel_ElementId";
			resources.ApplyResources(this.ribbonLabel_ElementId, "ribbonLabel_ElementId");
			// 
			// ribbonSeparator_R3
			// 
			this.ribbonSeparator_R3.Name = "ribbonSeparator_R3";
			// 
			// ribbonLabel_ElementPath
			// 
			this.ribbonLabel_ElementPath.Name = "ribbonLabel_ElementPath";
			resources.ApplyResources(this.ribbonLabel_ElementPath, "ribbonLabel_ElementPath");
			// 
			// ribbonSeparator_R4
			// 
			this.ribbonSeparator_R4.Name = "ribbonSeparator_R4";
			// 
			// ribbonButton_SelectionView
			// 
			this.ribbonButton_SelectionView.Name = "ribbonButton_SelectionView";
			this.ribbonButton_SelectionView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_SelectionView.SmallImage")));
			resources.ApplyResources(this.ribbonButton_SelectionView, "ribbonButton_SelectionView");
			this.ribbonButton_SelectionView.Click += new System.EventHandler(this.ribbonButton_SelectionView_Click);
			// 
			// ribbonButton_MessageView
			// 
			this.ribbonButton_MessageView.Name = "ribbonButton_MessageView";
			this.ribbonButton_MessageView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_MessageView.SmallImage")));
			resources.ApplyResources(this.ribbonButton_MessageView, "ribbonButton_MessageView");
			this.ribbonButton_MessageView.Click += new System.EventHandler(this.ribbonButton_MessageView_Click);
			// 
			// ribbonButton_SubstrateView
			// 
			this.ribbonButton_SubstrateView.Name = "ribbonButton_SubstrateView";
			this.ribbonButton_SubstrateView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_SubstrateView.SmallImage")));
			resources.ApplyResources(this.ribbonButton_SubstrateView, "ribbonButton_SubstrateView");
			this.ribbonButton_SubstrateView.Click += new System.EventHandler(this.ribbonButton_SubstrateView_Click);
			// 
			// ribbonButton_PrintheadView
			// 
			this.ribbonButton_PrintheadView.Name = "ribbonButton_PrintheadView";
			this.ribbonButton_PrintheadView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintheadView.SmallImage")));
			resources.ApplyResources(this.ribbonButton_PrintheadView, "ribbonButton_PrintheadView");
			this.ribbonButton_PrintheadView.Visible = false;
			this.ribbonButton_PrintheadView.Click += new System.EventHandler(this.ribbonButton_PrintheadView_Click);
			// 
			// ribbonButton_EntireLayoutView
			// 
			this.ribbonButton_EntireLayoutView.Name = "ribbonButton_EntireLayoutView";
			this.ribbonButton_EntireLayoutView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_EntireLayoutView.SmallImage")));
			resources.ApplyResources(this.ribbonButton_EntireLayoutView, "ribbonButton_EntireLayoutView");
			this.ribbonButton_EntireLayoutView.Click += new System.EventHandler(this.ribbonButton_WholeLayoutView_Click);
			// 
			// ribbonLabel_ZoomFactor
			// 
			this.ribbonLabel_ZoomFactor.Name = "ribbonLabel_ZoomFactor";
			resources.ApplyResources(this.ribbonLabel_ZoomFactor, "ribbonLabel_ZoomFactor");
			// 
			// ribbonTrackBar_ZoomFactor
			// 
			this.ribbonTrackBar_ZoomFactor.Maximum = 500;
			this.ribbonTrackBar_ZoomFactor.Name = "ribbonTrackBar_ZoomFactor";
			this.ribbonTrackBar_ZoomFactor.StepFrequency = 10;
			this.ribbonTrackBar_ZoomFactor.TickFrequency = 250;
			this.ribbonTrackBar_ZoomFactor.Value = 250;
			this.ribbonTrackBar_ZoomFactor.ValueChanged += new System.EventHandler(this.ribbonTrackBar_ZoomFactor_ValueChanged);
			// 
			// navigatorDockingPanel
			// 
			this.navigatorDockingPanel.AllowFloat = false;
			this.navigatorDockingPanel.Controls.Add(this.navigatorDockingTab);
			resources.ApplyResources(this.navigatorDockingPanel, "navigatorDockingPanel");
			this.navigatorDockingPanel.DockingStyle = C1.Win.C1Command.DockingStyle.Left;
			this.navigatorDockingPanel.Id = 2;
			this.navigatorDockingPanel.Name = "navigatorDockingPanel";
			// 
			// navigatorDockingTab
			// 
			this.navigatorDockingTab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.navigatorDockingTab.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.navigatorDockingTab.CanAutoHide = true;
			this.navigatorDockingTab.CanCloseTabs = true;
			this.navigatorDockingTab.CanMoveTabs = true;
			this.navigatorDockingTab.Controls.Add(this.printNodesTabPage);
			this.navigatorDockingTab.Controls.Add(this.messageExplorerTabPage);
			resources.ApplyResources(this.navigatorDockingTab, "navigatorDockingTab");
			this.navigatorDockingTab.Name = "navigatorDockingTab";
			this.navigatorDockingTab.ShowCaption = true;
			this.navigatorDockingTab.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
			this.navigatorDockingTab.TabsSpacing = -1;
			this.navigatorDockingTab.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
			this.navigatorDockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
			this.navigatorDockingTab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
			this.navigatorDockingTab.TabPageClosed += new C1.Win.C1Command.TabPageEventHandler(this.dockingTab_TabPageClosed);
			// 
			// printNodesTabPage
			// 
			this.printNodesTabPage.CaptionVisible = true;
			resources.ApplyResources(this.printNodesTabPage, "printNodesTabPage");
			this.printNodesTabPage.Name = "printNodesTabPage";
			// 
			// messageExplorerTabPage
			// 
			this.messageExplorerTabPage.CaptionVisible = true;
			resources.ApplyResources(this.messageExplorerTabPage, "messageExplorerTabPage");
			this.messageExplorerTabPage.Name = "messageExplorerTabPage";
			// 
			// connectionsPanel
			// 
			this.connectionsPanel.AllowFloat = false;
			this.connectionsPanel.Controls.Add(this.connectionsDockingTab);
			resources.ApplyResources(this.connectionsPanel, "connectionsPanel");
			this.connectionsPanel.DockingStyle = C1.Win.C1Command.DockingStyle.Left;
			this.connectionsPanel.Id = 5;
			this.connectionsPanel.Name = "connectionsPanel";
			// 
			// connectionsDockingTab
			// 
			this.connectionsDockingTab.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.connectionsDockingTab.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.connectionsDockingTab.CanAutoHide = true;
			this.connectionsDockingTab.CanCloseTabs = true;
			this.connectionsDockingTab.Controls.Add(this.connectionsTabPage);
			resources.ApplyResources(this.connectionsDockingTab, "connectionsDockingTab");
			this.connectionsDockingTab.Name = "connectionsDockingTab";
			this.connectionsDockingTab.ShowCaption = true;
			this.connectionsDockingTab.ShowSingleTab = false;
			this.connectionsDockingTab.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
			this.connectionsDockingTab.TabsSpacing = -1;
			this.connectionsDockingTab.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
			this.connectionsDockingTab.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
			this.connectionsDockingTab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
			this.connectionsDockingTab.TabPageClosed += new C1.Win.C1Command.TabPageEventHandler(this.dockingTab_TabPageClosed);
			// 
			// connectionsTabPage
			// 
			this.connectionsTabPage.CaptionVisible = true;
			resources.ApplyResources(this.connectionsTabPage, "connectionsTabPage");
			this.connectionsTabPage.Name = "connectionsTabPage";
			// 
			// mdiTab
			// 
			this.mdiTab.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.mdiTab.CanCloseTabs = true;
			this.mdiTab.CanMoveTabs = true;
			this.mdiTab.CloseBox = C1.Win.C1Command.CloseBoxPositionEnum.AllPages;
			resources.ApplyResources(this.mdiTab, "mdiTab");
			this.mdiTab.Name = "mdiTab";
			this.mdiTab.SelectedIndex = 1;
			this.mdiTab.SelectedTabBold = true;
			this.mdiTab.ShowTabList = true;
			this.mdiTab.ShowToolTips = true;
			this.mdiTab.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
			this.mdiTab.TabsSpacing = -1;
			this.mdiTab.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
			this.mdiTab.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
			this.mdiTab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
			// 
			// emptyElementDeleteTimer
			// 
			this.emptyElementDeleteTimer.Interval = 250;
			this.emptyElementDeleteTimer.Tick += new System.EventHandler(this.emptyElementDeleteTimer_Tick);
			// 
			// ipcFileTimer
			// 
			this.ipcFileTimer.Interval = 500;
			this.ipcFileTimer.Tick += new System.EventHandler(this.ipcFileTimer_Tick);
			// 
			// ribbonTextBox_Element_BorderWidth
			// 
			resources.ApplyResources(this.ribbonTextBox_Element_BorderWidth, "ribbonTextBox_Element_BorderWidth");
			this.ribbonTextBox_Element_BorderWidth.Name = "ribbonTextBox_Element_BorderWidth";
			this.ribbonTextBox_Element_BorderWidth.ChangeCommitted += new System.EventHandler(this.ribbonTextBox_Element_BorderWidth_ChangeCommitted);
			this.ribbonTextBox_Element_BorderWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonTextBox_Element_BorderWidth_KeyPress);
			// 
			// ribbonTextBox_Element_BorderSpace
			// 
			resources.ApplyResources(this.ribbonTextBox_Element_BorderSpace, "ribbonTextBox_Element_BorderSpace");
			this.ribbonTextBox_Element_BorderSpace.Name = "ribbonTextBox_Element_BorderSpace";
			this.ribbonTextBox_Element_BorderSpace.ChangeCommitted += new System.EventHandler(this.ribbonTextBox_Element_BorderWidth_ChangeCommitted);
			this.ribbonTextBox_Element_BorderSpace.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonTextBox_Element_BorderWidth_KeyPress);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mdiTab);
			this.Controls.Add(this.connectionsPanel);
			this.Controls.Add(this.navigatorDockingPanel);
			this.Controls.Add(this.mainRibbon);
			this.Controls.Add(this.mainStatusBar);
			this.Name = "MainForm";
			this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Windows7;
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this.mainRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainStatusBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.navigatorDockingPanel)).EndInit();
			this.navigatorDockingPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.navigatorDockingTab)).EndInit();
			this.navigatorDockingTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.connectionsPanel)).EndInit();
			this.connectionsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.connectionsDockingTab)).EndInit();
			this.connectionsDockingTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mdiTab)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

#region Imports

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.UIOperatorTablet;
using NorleRio.Orion.UIRESTApiServer;
using NorleRio.Orion.Utility;

using C1.Win.C1Ribbon;
using C1.Win.C1Command;

#endregion // Imports

namespace NorleRio.Orion
{
	/// <summary>
	/// Main application form
	/// </summary>
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
		#region Operator Mode

		/// <summary>
		/// ribbonButton_Tools_OperatorMode RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Tools_OperatorMode_Click(object sender, EventArgs e)
		{
			// This blocks the whole dialog without a license, not just the tablet mode.
			if (!CheckFeatureLicense(LicenseFeatureEnum.TabletOperatorMode))
				return;

			StartOperatorMode(false);
		}

		/// <summary>
		///  Start operator mode
		/// </summary>
		/// <param name="forceStart">If true, will not pop up interface to ask operator mode selection</param>
		private void StartOperatorMode(bool forceStart)
		{
			// Make sure we'll have printers avaiable for operator mode
			if (Host.PrinterManagerInstance.Printers.Count == 0 &&
				!Host.Settings.ShowAllOnlinePrinters)
				return;

			// Ask operator mode selection
			bool proceed = false;
			// The command line mode, if one was given, overrides the saved setting; forceStart
			// then uses it without asking.
			OperatorModeEnum operatorMode = Host.Settings.CurrentOperatorMode;
			if (Host.CommandLineStartOperatorMode != OperatorModeEnum.Unknown)
			{
				operatorMode = Host.CommandLineStartOperatorMode;
			}

			if (forceStart)
			{
				proceed = true;
			}
			else
			{
				using (OperatorModeSetup setup = new OperatorModeSetup())
				{
					List<OperatorModeEnum> availableOperatorMode = new List<OperatorModeEnum>();
					availableOperatorMode.Add(OperatorModeEnum.TabletOperatorMode);
					availableOperatorMode.Add(OperatorModeEnum.ScanAndPrintMode);

					// The monitor modes are offered only when the license allows more than one
					// printer; PrintersMonitor also needs the OpModePrintersMonitor setting.
					if (NLSV10LicenseHelper.GetLicenseSupportedPrinters() > 1)
					{
						if (Host.Settings.OpModePrintersMonitor)
							availableOperatorMode.Add(OperatorModeEnum.PrintersMonitorMode);
						availableOperatorMode.Add(OperatorModeEnum.PrintNodesMonitorMode);
					}

					setup.Initialize(availableOperatorMode.ToArray(), operatorMode);

					if (setup.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						string status = setup.GetResult(out operatorMode);
						// An OK result alone is not enough; the dialog must also return this
						// status for operator mode to start.
						if (status == "EnterOperatorMode")
						{
							proceed = true;
						}
					}

					setup.Close();
				}
			}

			// Enter operator mode
			if (proceed)
			{
				// Close print node configurator
				if (!_mdiContainer.SafeClosePrinterConfigurators()) return;

				// Close all messages if requested
				if (Host.Settings.CloseDocForOperatorMode)
				{
					if (!_mdiContainer.SafeCloseMessages()) return;
				}

				// Disable license error msg
				bool tempLicenseErrorMsg = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(false);

				// Prepare different operator mode
				switch (operatorMode)
				{
					case OperatorModeEnum.PrintNodesMonitorMode:
						{
							StartOperatorMode_PrintNodesMonitorMode();
						}
						break;
					case OperatorModeEnum.ScanAndPrintMode:
						{
							StartOperatorMode_ScanAndPrintMode();
						}
						break;
					case OperatorModeEnum.PrintersMonitorMode:
						{
							StartOperatorMode_PrintersMonitorMode();
						}
						break;
					// Any value not listed opens the tablet mode.
					default: // OperatorModeEnum.TabletOperatorMode
						{
							StartOperatorMode_TabletOperatorMode(false);
						}
						break;
				}

				// Restore license err msg
				Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(tempLicenseErrorMsg);
			}
		}

		/// <summary>
		/// Enter tablet operator mode
		/// </summary>
		private void StartOperatorMode_TabletOperatorMode(bool quickConnect)
		{
			if (NLSV10LicenseHelper.IsFeatureSupported(LicenseFeatureEnum.TabletOperatorMode))
			{
				StartOperatorMode_TabletOperatorMode_Sub(quickConnect);
			}
			else
			{
				// Without the tablet license, a warning names the required part number and, when
				// there is one, the current license number.
				string message = ThisUtils.GetResourceString("ORION_WARNING_TABLETLICPARTNO", Host.Settings.TabletOperatorModeLicensePartNo);
				if (!string.IsNullOrEmpty(NLSV10LicenseHelper.LicenseData.LicenseNumber))
				{
					message += "\n\n" + ThisUtils.GetResourceString("ORION_WARNING_CURRENTLICNO", NLSV10LicenseHelper.LicenseData.LicenseNumber);
				}
				GeneralUtility.ShowWarning(this, message);
			}
		}

		private void StartOperatorMode_TabletOperatorMode_Sub(bool quickConnect)
		{
			bool shouldClose = false;
			using (OperatorTabletForm tblet = new OperatorTabletForm(this.mainRibbon))
			{
				// Holding Shift alone when the mode starts cancels quick connect, even one set up
				// by TabletAutoConnectPrinterSN.
				if (ModifierKeys == Keys.Shift)
				{
					quickConnect = false;
				}

				// The last connected printer is the default; a configured serial number replaces
				// it only when that printer is found.
				PrinterModel autoConnectPrinter = Host.PrinterManagerInstance.GetItem(Host.Settings.OperatorModeLastConnectedPrinter);
				if (!quickConnect)
				{
					string serialNumber = Host.Settings.TabletAutoConnectPrinterSN;
					// The value "LAST" in any case turns quick connect on with the last connected
					// printer.
					if (serialNumber.ToUpper() == "LAST")
					{
						quickConnect = true;
					}
					else
					{
						PrinterModel printer = Host.PrinterManagerInstance.GetItem(serialNumber);
						if (printer != null)
						{
							quickConnect = true;
							autoConnectPrinter = printer;
						}
					}
				}

				tblet.SetLastConnectedPrinter(autoConnectPrinter, quickConnect);
				tblet.ShowDialog(this);
				// The logout choice is read before the dialog is disposed, because the application
				// exits only after the using block ends.
				shouldClose = tblet.UserLogoutSelection == LogOutForm.LogOutUserSelectEnum.Logout;

				// Store last connected printer
				autoConnectPrinter = tblet.GetLastConnectedPrinter();
				if (autoConnectPrinter != null)
				{
					Host.Settings.OperatorModeLastConnectedPrinter = autoConnectPrinter.SerialNo;
					quickOperatorModeRibbonButton.ToolTip = autoConnectPrinter.DisplayInfoName;
				}
				else
				{
					Host.Settings.OperatorModeLastConnectedPrinter = string.Empty;
					quickOperatorModeRibbonButton.ToolTip = string.Empty;
				}

				try
				{
					// Close exceptions are ignored so the settings saved above are kept and the
					// exit check still runs.
					tblet.Close();
				}
				catch { }
			}

			if (shouldClose)
			{
				// User request to close app when exiting operator mode
				Host.AppExit(true);
			}
		}

		/// <summary>
		/// Or use Print Node control for continuous data entry and print
		/// </summary>
		private void StartOperatorMode_ScanAndPrintMode()
		{
			// Or use Print Node control for continuous data entry and print
			bool shouldClose = false;
			using (OperatorMode opMode = new OperatorMode())
			{
				// Current Print Node
				opMode.SetData(_printNodePanel.GetCurrentPrintNode());
				opMode.ShowDialog(this);
				shouldClose = opMode.UserLogoutSelection == LogOutForm.LogOutUserSelectEnum.Logout;
				opMode.Close();
			}

			if (shouldClose)
			{
				// User request to close app when exiting operator mode
				Host.AppExit(true);
			}
		}

		/// <summary>
		/// Simple printer status monitoring mode
		/// </summary>
		private void StartOperatorMode_PrintersMonitorMode()
		{
			// An empty list only brings up a notice; the monitor window opens anyway.
			if (Host.Settings.OpModeMonitoredPrinters.Length == 0)
			{
				GeneralUtility.ShowInformation(this, "No printer selected to monitor.");
			}

			// Show monitored printers
			using (PrinterMonitorListForm monitorList = new PrinterMonitorListForm())
			{
				monitorList.ShowDialog(this);
			}
		}

		/// <summary>
		/// Advanced print job & printer status monitoring mode
		/// </summary>
		private void StartOperatorMode_PrintNodesMonitorMode()
		{
			bool shouldClose = false;
			using (PrintNodeMonitorListForm monitorList = new PrintNodeMonitorListForm())
			{
				monitorList.ShowDialog(this);
				shouldClose = monitorList.UserLogoutSelection == LogOutForm.LogOutUserSelectEnum.Logout;
				monitorList.Close();
			}

			if (shouldClose)
			{
				// User request to close app when exiting operator mode
				Host.AppExit(true);
			}
		}
		#endregion // Operator Mode

		#region Toggle Panels

		/// <summary>
		/// ribbonButton_TogglePanel_PrintNodeExplorer RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_TogglePanel_PrintNodeExplorer_Click(object sender, EventArgs e)
		{
			// The button's Pressed state has already toggled by the time Click fires, so it is the
			// new visibility.
			Host.Settings.ShowPrintNodeExplorer = ribbonButton_TogglePanel_PrintNodeExplorer.Pressed;
			TogglePrintNodeExplorer(Host.Settings.ShowPrintNodeExplorer);
		}

		/// <summary>
		/// ribbonButton_TogglePanel_MessageExplorer RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_TogglePanel_MessageExplorer_Click(object sender, EventArgs e)
		{
			Host.Settings.ShowMessageExplorer = ribbonButton_TogglePanel_MessageExplorer.Pressed;
			ToggleMessageExplorerPanel(Host.Settings.ShowMessageExplorer);
		}

		/// <summary>
		/// ribbonButton_TogglePanel_PrinterConnections RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_TogglePanel_PrinterConnections_Click(object sender, EventArgs e)
		{
			Host.Settings.ShowPrinterConnections = ribbonButton_TogglePanel_PrinterConnections.Pressed;
			TogglePrinterConnectionsPanel(Host.Settings.ShowPrinterConnections);
		}

		#endregion // Toggle Panels

		#region Hide/Show

		/// <summary>
		/// ribbonCheckBox_HideShow_Ruler CheckBox Change event handler
		/// </summary>
		private void ribbonCheckBox_HideShow_Ruler_CheckedChanged(object sender, EventArgs e)
		{
			Host.Settings.ShowRuler = ribbonCheckBox_HideShow_Ruler.Checked;
		}

		/// <summary>
		/// ribbonCheckBox_HideShow_Grid CheckBox Change event handler
		/// </summary>
		private void ribbonCheckBox_HideShow_Grid_CheckedChanged(object sender, EventArgs e)
		{
			Host.Settings.ShowGrid = ribbonCheckBox_HideShow_Grid.Checked;
		}

		/// <summary>
		/// ribbonCheckBox_HideShow_Printhead CheckBox Change event handler
		/// </summary>
		private void ribbonCheckBox_HideShow_Printhead_CheckedChanged(object sender, EventArgs e)
		{
			Host.Settings.ShowPrinthead = ribbonCheckBox_HideShow_Printhead.Checked;
		}

		#endregion // Hide/Show

		#region Zoom/Scale

		/// <summary>
		/// ribbonButton_Zoom_ZoomOut RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Zoom_ZoomOut_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomOut();
		}

		/// <summary>
		/// ribbonButton_Zoom_ZoomIn RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Zoom_ZoomIn_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomIn();
		}

		/// <summary>
		/// ribbonButton_ZoomTo_SelectionView RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_ZoomTo_SelectionView_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomTo(MessageViewZoomEnum.SelectionView);
		}

		/// <summary>
		/// ribbonButton_ZoomTo_MessageView RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_ZoomTo_MessageView_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomTo(MessageViewZoomEnum.MessageView);
		}

		/// <summary>
		/// ribbonButton_ZoomTo_SubstrateView RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_ZoomTo_SubstrateView_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomTo(MessageViewZoomEnum.SubstrateView);
		}

		/// <summary>
		/// ribbonButton_ZoomTo_PrintheadView RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_ZoomTo_PrintheadView_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomTo(MessageViewZoomEnum.PrintheadView);
		}

		/// <summary>
		/// ribbonButton_ZoomTo_WholeLayoutView RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_ZoomTo_WholeLayoutView_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomTo(MessageViewZoomEnum.WholeLayoutView);
		}

		/// <summary>
		/// ribbonButton_ZoomTo_Scale50 RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_ZoomTo_Scale50_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomTo(MessageViewZoomEnum.Scale50);
		}

		/// <summary>
		/// ribbonButton_ZoomTo_Scale100 RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_ZoomTo_Scale100_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomTo(MessageViewZoomEnum.Scale100);
		}

		/// <summary>
		/// ribbonButton_ZoomTo_Scale200 RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_ZoomTo_Scale200_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null) currentEditor.ZoomTo(MessageViewZoomEnum.Scale200);
		}

		#endregion // Zoom/Scale

		#region DateTime Display

		/// <summary>
		/// ribbonToggleButton_DateTimeDisplay_WindowsCode RibbonButton Click event handler
		/// </summary>
		private void ribbonToggleButton_DateTimeDisplay_WindowsCode_Click(object sender, EventArgs e)
		{
			ElementDisplayFormatEnum currentFormat = ElementDisplayFormatEnum.Windows;

			// The Windows format is the fallback when no toggle is pressed.
			if (ribbonToggleButton_DateTimeDisplay_WindowsCode.Pressed)
				currentFormat = ElementDisplayFormatEnum.Windows;
			else if (ribbonToggleButton_DateTimeDisplay_PrinterCode.Pressed)
				currentFormat = ElementDisplayFormatEnum.PrinterCode;
			else if (ribbonToggleButton_DateTimeDisplay_RealData.Pressed)
				currentFormat = ElementDisplayFormatEnum.RealData;

			Host.Settings.ElementDisplayFormat = currentFormat;
		}

		/// <summary>
		/// ribbonCheckBox_DatetimeDisplay_DynaInfo RibbonButton Click event handler
		/// </summary>
		private void ribbonCheckBox_DatetimeDisplay_DynaInfo_CheckedChanged(object sender, EventArgs e)
		{
			Host.Settings.ShowDynaElementInfo = ribbonCheckBox_DatetimeDisplay_DynaInfo.Checked;
		}

		#endregion // DateTime Display

		#region Units

		/// <summary>
		/// ribbonToggleButton_Unit_Inches RibbonButton Click event handler
		/// </summary>
		private void ribbonToggleButton_Unit_Inches_Click(object sender, EventArgs e)
		{
			// Inches is the fallback when no unit toggle is pressed, and millimeters wins when
			// more than one is pressed.
			MeasureUnitEnum defValue = MeasureUnitEnum.Inches;

			if (ribbonToggleButton_Unit_Millimeters.Pressed)
				defValue = MeasureUnitEnum.Millimeters;
			else if (ribbonToggleButton_Unit_Centimeters.Pressed)
				defValue = MeasureUnitEnum.Centimeters;
			else if (ribbonToggleButton_Unit_Inches.Pressed)
				defValue = MeasureUnitEnum.Inches;

			Host.Settings.MeasureUnit = defValue;
		}

		#endregion // Units

		#region File Menu

		/// <summary>
		/// ribbonButton_File_New RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_File_New_Click(object sender, EventArgs e)
		{
			// Without a print node there is nothing to attach a new message to, so the click does
			// nothing.
			if (Host.PrintNodeManagerInstance.PrintNodes.Count == 0) return;

			PrintNodeModel printNode = _printNodePanel.GetCurrentPrintNode();
			_printNodePanel.NewMessage(printNode);
		}

		/// <summary>
		/// ribbonButton_File_Open RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_File_Open_Click(object sender, EventArgs e)
		{
			if (Host.PrintNodeManagerInstance.PrintNodes.Count == 0) return;

			PrintNodeModel printNode = _printNodePanel.GetCurrentPrintNode();
			_printNodePanel.OpenMessage(printNode);
		}

		/// <summary>
		/// ribbonButton_File_OpenFile RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_File_OpenFile_Click(object sender, EventArgs e)
		{
			_printNodePanel.OpenMessageFileUI();
		}

		/// <summary>
		/// ribbonButton_File_Save RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_File_Save_Click(object sender, EventArgs e)
		{
			if (!VerifyMessageDocument()) return;

			IDocument doc = _mdiContainer.GetCurrentTabDocument();
			try
			{
				doc.Save();
			}
			catch (Exception exp)
			{
				// An exception with an empty message is swallowed without a dialog.
				if (exp.Message != string.Empty)
				{
					GeneralUtility.ShowError(this, exp.Message);
				}
			}
		}

		/// <summary>
		/// ribbonButton_File_SaveAs RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_File_SaveAs_Click(object sender, EventArgs e)
		{
			if (!VerifyMessageDocument()) return;

			MessageModel doc = _mdiContainer.GetCurrentTabDocument() as MessageModel;
			if (_printNodePanel.SaveMessageAs(doc))
			{
			}
			// The tab is refreshed whatever SaveMessageAs returns, so a cancelled save still
			// updates the tab.
			_mdiContainer.UpdateTabPage(doc);
		}

		/// <summary>
		/// ribbonButton_File_Close RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_File_Close_Click(object sender, EventArgs e)
		{
			ribbonButton_Document_Close_Click(sender, e);
		}

		#endregion // File Menu

		#region Message Menu

		/// <summary>
		/// ribbonButton_Message_Tools_ExportToUSBDisk  RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Message_Tools_ExportToUSBDisk_Click(object sender, EventArgs e)
		{
			ribbonButton_App_ExportToUSBDisk_Click(sender, e);
		}

		/// <summary>
		/// ribbonButton_Message_Tools_SendToPrinter  RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Message_Tools_SendToPrinter_Click(object sender, EventArgs e)
		{
			if (!VerifyMessageDocument()) return;

			MessageModel doc = _mdiContainer.GetCurrentTabDocument() as MessageModel;
			_printNodePanel.SendMessageToPrinter(doc, false, this);
		}
        
		/// <summary>
		/// ribbonButton_Message_Tools_InkUsage  RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Message_Tools_InkUsage_Click(object sender, EventArgs e)
		{
			if (!VerifyMessageDocument()) return;

			MessageModel doc = _mdiContainer.GetCurrentTabDocument() as MessageModel;
			_printNodePanel.ShowInkUsageEstimate(doc);
		}

		/// <summary>
		/// ribbonButton_Message_Undo  RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Message_Undo_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			// Undo and redo need a selected view; an editor without one ignores the click.
			if ((currentEditor != null) && (currentEditor.SelectedView != null))
			{
				currentEditor.UndoManager.Undo();
			}
		}

		/// <summary>
		/// ribbonButton_Message_Redo  RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Message_Redo_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if ((currentEditor != null) && (currentEditor.SelectedView != null))
			{
				currentEditor.UndoManager.Redo();
			}
		}

		/// <summary>
		/// ribbonButton_Clipboard_Copy  RibbonButton Click event handler
		/// </summary>
		private void ribbonButton_Clipboard_Copy_Click(object sender, EventArgs e)
		{
			MessageEditorForm currentEditor = GetCurrentMessageEditor();
			if (currentEditor != null)
			{
				currentEditor.Copy();
			}
		}
		#endregion // Message Menu
	}
}

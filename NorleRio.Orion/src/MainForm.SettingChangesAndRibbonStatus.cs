/*
 * Keeps the main form's ribbon and docking panels in step with host settings, document and
 * selection changes, printer status, and the system clock. A settings change either rebuilds the
 * recent-document list in the application menu or refreshes ribbon toggles from Host.Settings. A
 * system time change is filtered by tick count and then queues a clock-sync job on every physical
 * printer. Selection events are routed by sender type to the matching ribbon-status update. Shared
 * fields carry state between calls: _lastTickCount for the time filter,
 * _ribbonUsedLastPrinterConfigurationDocument for the one printer whose connection events are
 * watched, and the ink-level control lists, which grow as needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UIOperatorTablet;
using NorleRio.Orion.UIMessageEditor;

namespace NorleRio.Orion
{
	public partial class MainForm : C1RibbonForm, System.Windows.Forms.IMessageFilter
	{
		/// <summary>
		/// The setting path arrives in obj and is cast with as, so a non-string sender object gives
		/// null and takes the general branch.
		/// </summary>
		private void HostSettings_SettingChangedEventHandler(object sender, object obj, PropertyList oldValues, PropertyList newValues)
		{
			String fullSettingPath = obj as String;
			if (fullSettingPath == "User.RecentDocument")
				UpdateRecentDocumentList();
			else
			{
				// Any change other than the recent-document list re-reads every ribbon toggle, not
				// only the one that changed.
				UpdateRibbonForHostSettingChanges();
				// The time-changed handler is re-attached whenever AutoSyncPrinterTime is present
				// in newValues, whatever its new value is.
				if (newValues != null && newValues.Exists("AutoSyncPrinterTime"))
				{
					AttachSystemTimeChangedHandler();
				}
			}
		}

		/// <summary>
		/// Called when the system time changed
		/// </summary>
		private void SystemEvents_TimeChanged(object sender, EventArgs args)
		{
            // The event is skipped when fewer than 100 ms have passed since the last handled
            // event. The finally block also stamps _lastTickCount on that early return, so each
            // event in a burst restarts the window. For example, events at ticks 5000, 5060 and
            // 5120 only sync once, at the first one. The long.MinValue check lets the very first
            // event through.
            int tickCount = Environment.TickCount;
            Debug.Print("TickCount=" + tickCount + " Interval=" + (tickCount - _lastTickCount));
            try
            {
				// "No change time" there is no need to sync printer time.
				if (_lastTickCount != long.MinValue && tickCount - _lastTickCount < 100) return;

				// Force refresh all data.
				TimeZoneInfo.ClearCachedData();

                // false means the online printer list is refreshed before the sync. The empty
                // catch keeps any failure from escaping this system event handler.
                AutoSyncPrinterTime(false);
            }
            catch { }
            finally
            {
                _lastTickCount = Environment.TickCount;
            }
		}

		/// <summary>
		/// Skip update printer status: there is no need to update printer status as "Get online printers list" just done.
		/// </summary>
		/// <param name="skipUpdatePrinterStatus"></param>
		private void AutoSyncPrinterTime(bool skipUpdatePrinterStatus)
		{
			// Only physical printers take part. With an empty list nothing is logged and no job is
			// queued.
			List<PrinterModel> printerList = Host.PrinterManagerInstance.GetPhysicalPrinterList();
			if (printerList.Count > 0)
			{
				// Temporary disable printer connection initialize error message
				bool bEnableConnectionInitializeErrorMessage = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(false);

				// Callers that have just fetched the online printer list pass true to avoid a
				// second fetch.
				if (!skipUpdatePrinterStatus)
				{
					// Record the time that get the printer status
					Host.PrinterManagerInstance.GetOnlinePrintersList(true);
				}

				// Force refresh all data.
				TimeZoneInfo.ClearCachedData();

				// create a time that with will print to the printers as the start print time
				DateTime syncTime = DateTime.Now.AddMilliseconds(500);

                // Get the serial no list of all the printers that we prepared to force sync time
                StringBuilder serialNoList = new StringBuilder();
                // Builds a semicolon-separated list of serial numbers for the log message, for
                // example "A100;B200" for two printers.
                foreach (PrinterModel pm in printerList)
                {
                    if (serialNoList.Length > 0)
                        serialNoList.Append(";");
                    serialNoList.Append(pm.SerialNo);
                }
                string message = "System time changed to " + syncTime.ToString("G") + ". Auto Sync Printer Time for printer(s): " + serialNoList.ToString();
                NorleRio.Orion.Model.Host.ForceLogRunningStatus(message, true);
                Debug.Print(message);


				// create a sync time job for all the printers
				foreach (PrinterModel printer in printerList)
				{
					// Each printer gets its own job object, but all jobs carry the same syncTime.
					PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SyncPrintTime, syncTime, null);
					printer.PrinterConnection.AddJob(printerJob);

					// Execute the print job immediately
					printer.PrinterConnection.ExecutePrinterJob(null, true);
				}
				Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(bEnableConnectionInitializeErrorMessage);
			}
		}

		/// <summary>
		/// A change of the active document tab re-evaluates every document-dependent ribbon item.
		/// </summary>
		private void _SelectedDocumentChanged(object sender, EventArgs e)
		{
			UpdateRibbonStatusForDocumentRelatedItems();
		}

		/// <summary>
		/// Dispatches on the runtime type of the sender, testing MessageModel first. Senders of any
		/// other type are ignored.
		/// </summary>
		private void _DocumentInternalSelectionChanged(Object sender, EventArgs e)
		{
			if (sender is MessageModel)
			{
				UpdateRibbonStatusForMessageDocumentSelectionChangeWrapper();
			}
			else if (sender is PrinterModel)
			{
				UpdateRibbonStatusForPrinterDocumentSelectionChange(true);
			}
			else if (sender is PrintNodeManager || sender is IPrintNodePanel)
			{
				UpdateRibbonStatusForPrintNodeSelectionChange();
			}
		}

		/// <summary>
		/// Returns the widest item text in the units set on gs, rounded to an int. For a list item,
		/// only its first label or button counts. For example, texts measuring 120.4 and 87.6 give
		/// 120. Items without text are skipped, so an empty collection gives 0.
		/// </summary>
		private int GetMaxWidthForAllRibbonItem(Graphics gs, RibbonItemCollection items)
		{
			String text;
			SizeF size;
			float width = 0f;
			foreach (RibbonItem item in items)
			{
				text = null;
				if (item is RibbonLabel)
					text = ((item as RibbonLabel).Text);
				else if (item is RibbonButton)
					text = ((item as RibbonButton).Text);
				else if (item is RibbonListItem)
				{
					foreach (RibbonItem subItem in ((item as RibbonListItem).Items))
					{
						if (subItem is RibbonLabel)
						{
							text = ((subItem as RibbonLabel).Text);
							break;
						}
						else if (subItem is RibbonButton)
						{
							text = ((subItem as RibbonButton).Text);
							break;
						}
					}
				}
				if (!String.IsNullOrEmpty(text))
				{
					size = gs.MeasureString(text, mainRibbon.Font);
					if (width < size.Width)
						width = size.Width;
				}
			}
			return (int)Math.Round(width);
		}

		/// <summary>
		/// Adds both pane widths to fixed allowances of 48 + 32 + 96. The result is capped at three
		/// quarters of the form width and then raised to at least 500, so the minimum wins. For
		/// example, panes of 150 and 200 give 526. On a 600-pixel-wide form the cap is 450, which
		/// is then raised to 500.
		/// </summary>
		private void UpdateMaxDropDownWidthForApplicationMenu()
		{
			int dropDownWidth = mainRibbon.ApplicationMenu.DropDownWidth;
			using (Graphics graphics = CreateGraphics())
			{
				graphics.PageUnit = GraphicsUnit.Display;
				int widthForLeftPane = GetMaxWidthForAllRibbonItem(graphics, mainRibbon.ApplicationMenu.LeftPaneItems);
				int widthForRightPane = GetMaxWidthForAllRibbonItem(graphics, mainRibbon.ApplicationMenu.RightPaneItems);

				dropDownWidth = widthForLeftPane + widthForRightPane +
					48/* image width 24 * 2 */ +
					32/* two scroll bar width */ +
					96 /* UI margin width */;

				if (dropDownWidth > this.Width * 3 / 4)
					dropDownWidth = this.Width * 3 / 4;
				if (dropDownWidth < 500)
					dropDownWidth = 500;
			}

			mainRibbon.ApplicationMenu.DropDownWidth = dropDownWidth;
		}

		private void UpdateRecentDocumentList()
		{
			// The right pane is emptied and rebuilt from scratch: a non-selectable header label, a
			// separator, then one entry per recent document in settings order.
			mainRibbon.ApplicationMenu.RightPaneItems.ClearAndDisposeItems();

			RibbonLabel labelRecentDoc = new RibbonLabel(ThisUtils.GetResourceString("ORION_APPMENU_RECENTDOC"));
			RibbonListItem t = new RibbonListItem(labelRecentDoc);
			t.AllowSelection = false;
			mainRibbon.ApplicationMenu.RightPaneItems.Add(t);
			mainRibbon.ApplicationMenu.RightPaneItems.Add(new RibbonListItem(new RibbonSeparator()));

			int cnt = 0;
			foreach (AppSettings.RecentDocument recentDoc in Host.Settings.GetRecentDocumentList())
			{
				RibbonListItem recentDocumentItem = new RibbonListItem();
				// The document is stored on both the entry and its pin button, so either click
				// handler can find which document was hit.
				recentDocumentItem.Tag = recentDoc;

				RibbonLabel label = new RibbonLabel(recentDoc.DisplayName);
				recentDocumentItem.Items.Add(label);

				RibbonButton pinButton = new RibbonButton();
				pinButton.SmallImage = recentDoc.Pinned ? NorleRio.Orion.Properties.Resources.pinned : NorleRio.Orion.Properties.Resources.unpinned;
				pinButton.AllowSelection = true;
				pinButton.Tag = recentDoc;
				pinButton.Click += pinButton_Click;
				recentDocumentItem.Items.Add(pinButton);

				cnt++;
				// The first ten entries get key tips "1" to "9" and then "0", because 10 % 10 is
				// 0. Later entries get none.
				if (cnt <= 10)
					recentDocumentItem.KeyTip = (cnt % 10).ToString();
				
				recentDocumentItem.Click += recentDocumentItem_Click;
				mainRibbon.ApplicationMenu.RightPaneItems.Add(recentDocumentItem);
			}

			// The width is recomputed because the right-pane texts have just changed.
			UpdateMaxDropDownWidthForApplicationMenu();
		}

		private void UpdateRibbonForHostSettingChanges()
		{
			ribbonButton_TogglePanel_PrintNodeExplorer.Pressed = Host.Settings.ShowPrintNodeExplorer;
			ribbonButton_TogglePanel_MessageExplorer.Pressed = Host.Settings.ShowMessageExplorer;
			ribbonButton_TogglePanel_PrinterConnections.Pressed = Host.Settings.ShowPrinterConnections;
			ribbonCheckBox_HideShow_Ruler.Checked = Host.Settings.ShowRuler;
			ribbonCheckBox_HideShow_Grid.Checked = Host.Settings.ShowGrid;
			ribbonCheckBox_HideShow_Printhead.Checked = Host.Settings.ShowPrinthead;

			// A measure unit outside the three handled values falls back to pressing the Inches
			// toggle.
			if (Host.Settings.MeasureUnit == MeasureUnitEnum.Inches)
				ribbonToggleButton_Unit_Inches.Pressed = true;
			else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Millimeters)
				ribbonToggleButton_Unit_Millimeters.Pressed = true;
			else if (Host.Settings.MeasureUnit == MeasureUnitEnum.Centimeters)
				ribbonToggleButton_Unit_Centimeters.Pressed = true;
			else
				ribbonToggleButton_Unit_Inches.Pressed = true;
			UcMeasureUnit.SetDefaultMeasureUnit(Host.Settings.MeasureUnit, null);

			// Set the display to the DateTime/DynaElements selected button
			if (Host.Settings.ElementDisplayFormat == ElementDisplayFormatEnum.PrinterCode)
				ribbonToggleButton_DateTimeDisplay_PrinterCode.Pressed = true;
			else if (Host.Settings.ElementDisplayFormat == ElementDisplayFormatEnum.Windows)
				ribbonToggleButton_DateTimeDisplay_WindowsCode.Pressed = true;
			else
				ribbonToggleButton_DateTimeDisplay_RealData.Pressed = true;
			ribbonCheckBox_DatetimeDisplay_DynaInfo.Checked = Host.Settings.ShowDynaElementInfo;

			mainStatusBar.SendToBack();
		}

		private void TogglePrintNodeExplorer(bool visible)
		{
			// The last argument is the preferred tab position. An index at or past the current tab
			// count appends the page instead.
			ToggleDockingTabPage(navigatorDockingPanel, navigatorDockingTab, printNodesTabPage, visible, 0);
		}

		private void ToggleMessageExplorerPanel(bool visible)
		{
			ToggleDockingTabPage(navigatorDockingPanel, navigatorDockingTab, messageExplorerTabPage, visible, 1);
		}

		private void TogglePrinterConnectionsPanel(bool visible)
		{
			ToggleDockingTabPage(connectionsPanel, connectionsDockingTab, connectionsTabPage, visible, 9);
		}

		/// <summary>
		/// When a page is shown, it goes back into its current docking tab, or into
		/// defaultDockingTab if it has been detached. A detached tab is re-hosted in defaultPanel,
		/// and a host with zero width or height is given 250. When hidden, the page is removed. A
		/// tab left empty is hidden, and its floating form is closed.
		/// </summary>
		private void ToggleDockingTabPage(C1CommandDock defaultPanel, C1DockingTab defaultDockingTab, C1DockingTabPage page, bool visible, int pageIndex)
		{
			// If the page is visible, move the page into the C1DockingTab
			// If the page is invisible, remove the page from the C1DockingTab, and if the empty C1DockingTab removed from the stage and hide it.

			C1DockingTab dockingTab = page.Parent as C1DockingTab;
			if (visible)
			{
				if (dockingTab == null)
				{
					dockingTab = defaultDockingTab;
				}
				// The IndexOf check keeps a page that is already present from being added twice.
				if (dockingTab.TabPages.IndexOf(page) < 0)
				{
					if (pageIndex >= dockingTab.TabCount)
						dockingTab.TabPages.Add(page);
					else
						dockingTab.TabPages.Insert(pageIndex, page);
				}
				dockingTab.Show();

				// The panel is shown before the tab is added so that dockingTab.Parent is set for
				// the size checks that follow.
				if (dockingTab.Parent == null)
				{
					defaultPanel.Show();
					defaultPanel.Controls.Add(dockingTab);
				}

				// set the size of the dockingTab if it is 0
				if (dockingTab.Parent.Width == 0)
					dockingTab.Parent.Width = 250;
				if (dockingTab.Parent.Height == 0)
					dockingTab.Parent.Height = 250;

				dockingTab.Parent.Show();
			}
			else
			{
				if (dockingTab != null)
					dockingTab.TabPages.Remove(page);
				if (dockingTab != null && dockingTab.TabCount == 0)
				{
					dockingTab.Hide();

					// Close the floating panel after closed
					if (dockingTab.Floating)
					{
						((Form)dockingTab.Parent).Close();
					}
				}
			}
		}

		/// <summary>
		/// To update many ribbon, menu item status when the user select the message or the printer tab page.
		/// </summary>
		private void UpdateRibbonStatusForDocumentRelatedItems()
		{
			// Layout and drawing are suspended for the whole batch of updates. The finally block
			// resumes them even if an update throws.
			this.mainRibbon.SuspendLayout();
			this.mainRibbon.BeginUpdate();
			try
			{
				// With no open document the type stays Unknown, so every document-specific button
				// is disabled and element properties are hidden.
				DocumentTypeEnum documentType = DocumentTypeEnum.Unknown;
				IDocument doc = _mdiContainer.GetCurrentTabDocument();
				if (doc != null)
					documentType = doc.GetDocumentType();
				if (documentType != DocumentTypeEnum.MessageDocument)
				{
					HideElementProperties();
				}

				bool isMessageDoc = documentType == DocumentTypeEnum.MessageDocument;
				bool isPrinterDoc = documentType == DocumentTypeEnum.PrinterConfigurationDocument;

				// Message Management depends on the count from GetSortedPrintNodeList(true). New,
				// Open, Send and Export depend on the raw PrintNodes count.
				IList<PrintNodeModel> printNodeList = Host.PrintNodeManagerInstance.GetSortedPrintNodeList(true);
				ribbonButton_Message_New.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);
				ribbonButton_Message_Open.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);
				ribbonButton_Document_Close.Enabled = isMessageDoc || isPrinterDoc;
				ribbonButton_Message_Management.Enabled = (printNodeList.Count > 0);
				ribbonButton_Message_SendToPrinter.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);
				ribbonButton_Message_ExportToUSBDisk.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);

				// Operator mode and upgrade stay available with no configured printers when
				// ShowAllOnlinePrinters is set.
				ribbonButton_Tools_OperatorMode.Enabled = (Host.PrinterManagerInstance.Printers.Count > 0) || Host.Settings.ShowAllOnlinePrinters;
				ribbonButton_Tools_UpgradePrinters.Enabled = (Host.PrinterManagerInstance.Printers.Count > 0) || Host.Settings.ShowAllOnlinePrinters;
				ribbonButton_File_New.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);
				ribbonButton_File_Open.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);
				ribbonButton_File_Save.Enabled = isMessageDoc;
				ribbonButton_File_SaveAs.Enabled = isMessageDoc;
				ribbonButton_File_Close.Enabled = isMessageDoc;

				ribbonButton_App_New.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);
				ribbonButton_App_Open.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);
				ribbonButton_App_Save.Enabled = isMessageDoc;
				ribbonButton_App_SaveAs.Enabled = isMessageDoc;
				MessageEditorForm editorForm = this.GetCurrentMessageEditor();
				// Saving as a bitmap also needs an active element in the current editor's selected
				// view.
				ribbonButton_App_SaveSelectedAsBmp.Enabled = isMessageDoc && (editorForm != null && editorForm.SelectedView.GetActiveElement() != null);
				ribbonButton_App_Print.Enabled = isMessageDoc;
				ribbonButton_App_PrintPreview.Enabled = isMessageDoc;
				ribbonButton_App_SendToPrinter.Enabled = isMessageDoc;
				ribbonButton_App_ExportToUSBDisk.Enabled = isMessageDoc;
				ribbonButton_App_Close.Enabled = isMessageDoc || isPrinterDoc;

				this.UpdateRibbonUndoRedoStatus();
				this.UpdateRibbonStatusBar(isMessageDoc);
				// Calling the zoom handler with null arguments refreshes the zoom display for the
				// newly selected document.
				this._messageDoc_ZoomFactorChanged(null, null);

				if (isMessageDoc)
				{
					MessageModel message = doc as MessageModel;
					if (message != null)
					{
						// Keeps the print node panel's selection on the node that owns the active
						// message.
						_printNodePanel.SetCurrentPrintNode(message.PrintNode.Id);
					}
				}
			}
			finally
			{
				this.mainRibbon.EndUpdate();
				this.mainRibbon.ResumeLayout();
			}
		}

		/// <summary>
		/// Adds one gallery item per non-null bitmap. The full file path stored in the bitmap's Tag
		/// becomes the item's Tag, and the file name without extension becomes its name and
		/// tooltip. Item size is the largest bitmap plus 8 in width and 27 in height, each capped
		/// at 1000. For example, 64x48 gives 72x75. The gallery is hidden when empty.
		/// </summary>
		private void GenerateGraphicLibraryGalleryItems(RibbonGallery gallery)
		{
			gallery.Items.Clear();

			IList<Bitmap> graphics = Host.GetGraphicLibraryGalleryItems();
			int maxWidth = 0, maxHeight = 0;
			string grpFilePath;
			for (int idx = 0; idx < graphics.Count; idx++)
			{
				Bitmap g = graphics[idx];
				if (g != null)
				{
					// Get the bitmap's grp file full path from the Tag
					grpFilePath = g.Tag as string;

					if (maxWidth < g.Width)
						maxWidth = g.Width;
					if (maxHeight < g.Height)
						maxHeight = g.Height;
					RibbonGalleryItem item = new RibbonGalleryItem();
					item.LargeImage = g;
					item.Name = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(grpFilePath);
					item.Tag = grpFilePath;
					item.ToolTip = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(grpFilePath);
					item.Click += ribbonGallery_GraphicGalleryItem_Clicked;
					gallery.Items.Add(item);
				}
			}
			if (gallery.Items.Count > 0 && maxHeight > 0 && maxWidth > 0)
			{
				int width = maxWidth + 8;
				// Do not forget: title height
				int height = maxHeight + 27;
				if (width > 1000) width = 1000;
				if (height > 1000) height = 1000;
				gallery.ItemSize = new Size(width, height);
				gallery.VisibleItems = 4;
			}
			gallery.Visible = gallery.Items.Count > 0;
		}

		private void UpdateRibbonStatusForPrintNodeSelectionChange()
		{
			// Adding a substrate needs a current print node, and adding a printer needs a current
			// substrate.
			this.ribbonButton_PrintNode_AddSubstrate.Enabled = this._printNodePanel.GetCurrentPrintNode() != null;
			this.ribbonButton_PrintNode_AddPrinter.Enabled = this._printNodePanel.GetCurrentSubstrate() != null;
			this.ribbonButton_PrintNode_Delete.Enabled = this._printNodePanel.IsPrintNodeSelected() || this._printNodePanel.IsSubstrateSelected() || this._printNodePanel.IsPrinterSelected() || this._printNodePanel.IsPrintheadSelected();
			this.ribbonButton_PrintNode_Properties.Enabled = this._printNodePanel.IsPrintNodeSelected() || this._printNodePanel.IsSubstrateSelected();
			this.ribbonButton_PrintNode_ConfigurePrinter.Enabled = this._printNodePanel.GetCurrentPrinter() != null;

			String resName;
			// The Properties tooltip names a substrate whenever one is current, and a print
			// station otherwise.
			if (this._printNodePanel.GetCurrentSubstrate() == null)
				resName = "ORION_TOOLTIP_PROPERTIES_PRINTSTATION";
			else
				resName = "ORION_TOOLTIP_PROPERTIES_SUBSTRATE";
			this.ribbonButton_PrintNode_Properties.ToolTip = ThisUtils.GetResourceString(resName);

			// The Delete tooltip follows the most specific selection: printhead, then printer,
			// then substrate, then print node.
			if (this._printNodePanel.IsPrintheadSelected())
				resName = "ORION_TOOLTIP_DELETE_PRINTHEAD";
			else if (this._printNodePanel.IsPrinterSelected())
				resName = "ORION_TOOLTIP_DELETE_PRINTER";
			else if (this._printNodePanel.IsSubstrateSelected())
				resName = "ORION_TOOLTIP_DELETE_SUBSTRATE";
			else if (this._printNodePanel.IsPrintNodeSelected())
				resName = "ORION_TOOLTIP_DELETE_PRINTSTATION";
			this.ribbonButton_PrintNode_Delete.ToolTip = ThisUtils.GetResourceString(resName);

			this.ribbonButton_File_Open.Enabled = (Host.PrintNodeManagerInstance.PrintNodes.Count > 0);
		}

		/// <summary>
		/// Watches connection events for one printer at a time. Switching documents unsubscribes
		/// the previous printer before subscribing the new one. Temporary, virtual or null printers
		/// leave the field null. Passing false changes nothing.
		/// </summary>
		private void UpdateRibbonStatusForPrinterDocumentSelectionChange(bool printerDocumentSelected)
		{
			if (printerDocumentSelected)
			{
				PrinterModel printerUsed = GetCurrentPrinterConfiguration();
				if (printerUsed != _ribbonUsedLastPrinterConfigurationDocument)
				{
					if (_ribbonUsedLastPrinterConfigurationDocument != null)
					{
						_ribbonUsedLastPrinterConfigurationDocument.PrinterConnection.PrinterConnectedHandler -= PrinterConnnection_StatusChangedHandler;
						_ribbonUsedLastPrinterConfigurationDocument.PrinterConnection.PrinterDisconnectedHandler -= PrinterConnnection_StatusChangedHandler;
						_ribbonUsedLastPrinterConfigurationDocument.PrinterConnection.PrinterStatusDataUpdatedHandler -= PrinterConnnection_StatusChangedHandler;
						_ribbonUsedLastPrinterConfigurationDocument = null;
					}
					// Do not need to monitor printer status changed event for temporary/virtual printers.
					if (printerUsed != null && !printerUsed.IsTemporary && !printerUsed.IsVirtual)
					{
						printerUsed.PrinterConnection.PrinterConnectedHandler += PrinterConnnection_StatusChangedHandler;
						printerUsed.PrinterConnection.PrinterDisconnectedHandler += PrinterConnnection_StatusChangedHandler;
						printerUsed.PrinterConnection.PrinterStatusDataUpdatedHandler += PrinterConnnection_StatusChangedHandler;
						_ribbonUsedLastPrinterConfigurationDocument = printerUsed;
					}
				}
			}
		}

		/// <summary>
		/// Only events raised by a PrinterConnectionModel are handled. The update receives the
		/// printer that owns the connection.
		/// </summary>
		void PrinterConnnection_StatusChangedHandler(object sender, EventArgs e)
		{
			if (sender != null && sender is PrinterConnectionModel)
			{
				PrinterModel printer = (sender as PrinterConnectionModel).Printer;
				// The main thread is probably busy when a status change arrives,
				// so must call use BeginInvoke, NOT Invoke
				BeginInvoke(new UpdateStatusForPrinterDelegate(UpdateRibbonStatusForPrinter), printer);
			}
		}

		/// <summary>
		/// One set of label, progress bar and reset button is shown per head, or two sets for CIJ
		/// printers. Each list starts with the designer-made control at index 0, and extra sets
		/// copy its size, images, text and tooltips. Sets are only ever added, so extras are hidden
		/// instead of removed. For example, after a three-head printer, a one-head printer hides
		/// sets 1 and 2.
		/// </summary>
		private void InitializeInkLevelControls(PrinterModel printer)
		{
			if (printer != null)
			{
				int inkLevelControlCnt = printer.Heads;
				if (printer.PrinterType.IsCIJPrinter()) inkLevelControlCnt = 2;

				bool inkLevelSupported = false;
				// Ink-level support is taken from the first printhead's type alone, so the printer
				// must have at least one printhead. A null type counts as unsupported.
				PrintheadTypeModel phType = printer.Printheads[0].GetPrintheadType();
				if (phType != null)
					inkLevelSupported = phType.SupportInkLevel;

				// Create ink level related controls
				if (_inkLevelStatusLabels == null)
				{
					_inkLevelStatusLabels = new List<RibbonLabel>();
					_inkLevelStatusLabels.Add(ribbonLabel_Status_InkLevel);
				}

				if (_inkLevelProgressBars == null)
				{
					_inkLevelProgressBars = new List<RibbonProgressBar>();
					_inkLevelProgressBars.Add(ribbonProgressBar_Status_InkLevel);
				}

				if (_inkLevelResetButtons == null)
				{
					_inkLevelResetButtons = new List<RibbonButton>();
					_inkLevelResetButtons.Add(ribbonButton_Status_InkLevelResetToFull);
				}

				this.mainRibbon.ResumeLayout();
				this.mainRibbon.BeginUpdate();
				try
				{
					// Starts at the current list size, so only the missing sets are created and
					// added to the status group.
					for (int idx = _inkLevelProgressBars.Count; idx < inkLevelControlCnt; idx++)
					{
						RibbonLabel rlabel = new RibbonLabel();
						rlabel.ToolTip = _inkLevelStatusLabels[0].ToolTip;
						_inkLevelStatusLabels.Add(rlabel);
						ribbonGroup_Tools_Status.Items.Add(rlabel);

						RibbonProgressBar rp = new RibbonProgressBar();
						rp.Width = _inkLevelProgressBars[0].Width;
						rp.Height = _inkLevelProgressBars[0].Height;
						rp.ToolTip = _inkLevelProgressBars[0].ToolTip;
						_inkLevelProgressBars.Add(rp);
						ribbonGroup_Tools_Status.Items.Add(rp);

						RibbonButton rbutton = new RibbonButton();
						rbutton.SmallImage = _inkLevelResetButtons[0].SmallImage;
						rbutton.LargeImage = _inkLevelResetButtons[0].LargeImage;
						rbutton.Text = _inkLevelResetButtons[0].Text;
						rbutton.ToolTip = _inkLevelResetButtons[0].ToolTip;
						rbutton.Click += ribbonButton_Status_InkLevelResetToFull_Click;
						_inkLevelResetButtons.Add(rbutton);
						ribbonGroup_Tools_Status.Items.Add(rbutton);
					}

					for (int idx = 0; idx < _inkLevelProgressBars.Count; idx++)
					{
						// Sets within the head count follow inkLevelSupported. Sets beyond it are
						// always hidden.
						_inkLevelStatusLabels[idx].Visible = idx >= inkLevelControlCnt ? false : inkLevelSupported;
						_inkLevelProgressBars[idx].Visible = idx >= inkLevelControlCnt ? false : inkLevelSupported;
						_inkLevelResetButtons[idx].Visible = idx >= inkLevelControlCnt ? false : inkLevelSupported;
					}
					ribbonSeparator_Status_Separator.Visible = inkLevelSupported;
				}
				catch
				{
				}

				// These calls run after the empty catch, so a failure inside the loops still ends
				// the ribbon update.
				this.mainRibbon.EndUpdate();
				this.mainRibbon.ResumeLayout();
			}
		}
	}
}

/*
 * Handles the operator tablet's message menu actions, the printer settings dialogs, the layout of
 * the side buttons, and connecting to and sending jobs to the printer. The new and edit actions
 * open a message in an editor container dialog. They reload the message list and print status only
 * when that dialog reports the message was saved or printed. PrinterSetting turns an upper-cased
 * key into a settings panel, shows it modally, and then picks a follow-up refresh based on the
 * key. Printer requests are built as lists of jobs, recorded in the locked _jobQuene, handed to
 * _printer.PrinterConnection and started. Disconnecting clears tracking, can put the printer back
 * to idle, detaches handlers and, if asked, empties the UI.
 */
namespace NorleRio.Orion.UIOperatorTablet
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.IO;
    using System.Drawing;
    using System.Drawing.Imaging;
    using Microsoft.Win32;
    using System.Net.Sockets;
    using System.Collections.Generic;
    using C1.Win.C1Gauge;
    using NorleRio.Orion.Utility;
    using NorleRio.Orion.Model;
    using NorleRio.Orion.Communication;
    using NorleRio.Orion.UI;
	using NorleRio.Orion.UIMessageEditor;
	using MessageNameEditorForm = NorleRio.Orion.UIMessageEditor.MessageNameEditorForm;


    public partial class OperatorTabletForm : OrionFormBaseWithScanner
    {
        #region Messages
        #region Message Actions
        /// <summary>
        /// Asks for a name, builds a print node with one substrate that carries every printhead of
        /// the current printer, and opens the new message in the editor dialog. Cancelling the name
        /// dialog or getting back a non-string leaves the name empty, and the method returns before
        /// any model is created.
        /// </summary>
        private void newMessageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string messageName=string.Empty;
			using (MessageNameEditorForm frm=new MessageNameEditorForm())
			{
				// Holding Shift seeds the name dialog with the selected message's name.
				if (Host.IsShiftKeyPressed()) { frm.SetData(GetCurrentSelectedMessageName()); }
				if (frm.AddDataUI(this, _printer)) { messageName=frm.GetData() as string; }
			}
			if (string.IsNullOrEmpty(messageName)) return;
			PrintNodeModel printNode=new PrintNodeModel();
            // Index 0 is read here, so SubstrateTypeManager.SubstrateTypes must hold at least one
            // entry.
            printNode.SubstrateType = SubstrateTypeManager.SubstrateTypes[0];	// 1st as default
            // Only one substrate is added, on the front surface, so Substrates[0] on the next line
            // refers to it.
            printNode.AddSubstrate(SubstrateSurfaceEnum.Front, 15, 6);
            // Printheads are attached in printer order, and the loop index is passed as the last
            // argument. A printer with three heads gives calls ending in 0, 1 and 2.
            for (int i=0; i<_printer.Printheads.Count; i++) { printNode.Substrates[0].AddPrinthead(_printer.Printheads[i], 0, i); }
            MessageModel msg = new MessageModel();
            msg.NewMessage(printNode, messageName);
            // The factory result is cast with as and then used directly, so the factory must
            // return a MessageEditorForm here.
            MessageEditorForm editorForm=UIFactory.CreateMessageEditor() as MessageEditorForm;
            editorForm.AllowConfigurePrinter = false;
            using (MessageEditorContainerForm frm = new MessageEditorContainerForm(_hostRibbon, editorForm, _printer, _connectionPanel))
            {
                // The container takes the form's bounds but is made shorter by the status strip
                // height, so it does not cover that strip.
                frm.Bounds = this.Bounds; frm.Height -= this.statusStrip.Height;
                editorForm.PlugIn(frm.EditorContainer.Controls, msg);
                frm.ShowDialog(this);
                // The message list is reloaded only after a save, and print status is reloaded
                // with true only if the saved message was also printed.
                if (frm.IsMessageSaved)
                {
                    ReloadMessageList();
                    if (frm.IsMessagePrinted)
                    {
                        ReloadPrintStatus(true);
                    }
                }
            }
            // The message model is closed after the container dialog has been disposed.
            msg.Close();
		}

        /// <summary>
        /// Downloads the selected message's file from the printer into a temporary folder, opens it
        /// in the editor dialog, and in finally deletes that folder. With nothing selected it
        /// returns at once.
        /// </summary>
        private void editMesageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (messageListView.SelectedItems.Count == 0) return;
            string zipFolder = null;
            try
            {
                // The list shows names without the extension, so ".orion" is added to form the
                // printer file name.
                string messageName = this.GetCurrentSelectedMessageName() + ".orion";
                zipFolder = this.DownloadPrinterFileInTempFolder(messageName);

                MessageModel msg = new MessageModel();
                msg.ShowSinglePrinterOnly = true;
                // The path is built by plain string concatenation, so the folder returned by
                // DownloadPrinterFileInTempFolder must already end in a directory separator.
                msg.OpenMessage(null, zipFolder + messageName);
                MessageEditorForm editorForm = UIFactory.CreateMessageEditor() as MessageEditorForm;
                editorForm.AllowConfigurePrinter = false;
                using (MessageEditorContainerForm frm = new MessageEditorContainerForm(_hostRibbon, editorForm, _printer, _connectionPanel))
                {
                    frm.Bounds = this.Bounds; frm.Height -= this.statusStrip.Height; 
                    editorForm.PlugIn(frm.EditorContainer.Controls, msg);
                    frm.ShowDialog(this);
                    if (frm.IsMessageSaved)
                    {
                        ReloadMessageList();
                        if (frm.IsMessagePrinted)
                        {
                            ReloadPrintStatus(true);
                        }
                    }
                }
                msg.Close();
            }
            catch (Exception ex)
            {
                // An exception with an empty message shows nothing. PrinterSetting and
                // ConnectToPrinter also throw empty-message exceptions to leave quietly.
                if (!string.IsNullOrEmpty(ex.Message)) GeneralUtility.ShowError(this, ex.Message);
            }
            finally
            {
                // Cleanup runs on success and on failure. If the download threw, zipFolder is
                // still null and nothing is deleted.
                if (!string.IsNullOrEmpty(zipFolder) && Directory.Exists(zipFolder))
                {
                    FileIOUtility.DeleteFolder(zipFolder);
                }
            }
        }

        /// <summary>
        /// Each context-menu item forwards sender and args to the matching button handler, so the
        /// menu and the buttons share one implementation.
        /// </summary>
        private void deleteMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.deleteMessageButton_Click(sender, e);
        }

        private void previewMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.previewMessageButton_Click(sender, e);
        }

        private void printMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.printMessageButton_Click(sender, e);
        }

        private void exportMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.exportMessageButton_Click(sender, e);
        }

        private void importMessageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.importMessageButton_Click(sender, e);
        }
        #endregion


        #endregion


        #region Settings
        #region Setting Operations
        /// <summary>
        /// The item's Tag string, upper-cased with the invariant culture, becomes the
        /// PrinterSetting key. For example, a Tag of "delay" opens the print-delay panel.
        /// </summary>
        private void settingListView_ItemActivate(object sender, EventArgs e)
        {
            if (settingListView.SelectedItems.Count == 0) return;
            ListViewItem item = settingListView.SelectedItems[0];
            string itemKey = (item.Tag as string).ToUpperInvariant();
            this.PrinterSetting(itemKey);
        }

        /// <summary>
        /// Opens the data-ID panel with no preset value, unlike PullRemoteDBMessage.
        /// </summary>
        private void RemoteModeDataIDMessage(object sender, EventArgs e)
        {
            this.PrinterSetting("DATAID");
        }

        /// <summary>
        /// The data ID arrives as the sender object. A sender that is empty or not a string is
        /// ignored; otherwise the ID is passed as the first extra parameter for "DATAID_AUTO".
        /// </summary>
        private void PullRemoteDBMessage(object sender, EventArgs e)
        {
            string dataID = sender as string;
            if (!string.IsNullOrEmpty(dataID))
            {
                this.PrinterSetting("DATAID_AUTO", dataID);
            }
        }

        /// <summary>
        /// Maps the key to a settings panel and shows it in a PrinterSettingContainerForm.
        /// "SAVEMSG" and "INFORMATION" act at once and create no panel, and a key that matches no
        /// branch does nothing. extraParams is read only for "DATAID_AUTO", which needs at least
        /// one element.
        /// </summary>
        private void PrinterSetting(string itemKey, params object[] extraParams)
        {
            IPrinterSettingPanel panel = null;
            if (itemKey == "DATAID") panel = new PrinterSetting_DBServerDataID();
            else if (itemKey == "DATAID_AUTO") panel = new PrinterSetting_DBServerDataID(extraParams[0] as string);
            else if (itemKey == "ENCODER") panel = new PrinterSetting_Encoder();
            else if (itemKey == "DELAY") panel = new PrinterSetting_PrintDelay();
            else if (itemKey == "DIRECTION") panel = new PrinterSetting_Direction();
            else if (itemKey == "DATETIME") panel = new PrinterSetting_Datetime();
            else if (itemKey == "RESETPRODCOUNTER") panel = new PrinterSetting_ResetProdCounter();
            else if (itemKey == "RESETINKLEVEL") panel = new PrinterSetting_ResetInkLevel();
            else if (itemKey == "RESETCALIBRATION") panel = new PrinterSetting_ResetCalibration();
            else if (itemKey == "PASSIVEINK") panel = new PrinterSetting_PassiveInk();
            else if (itemKey == "HEADSPACING") panel = new PrinterSetting_HeadSpacing();
            else if (itemKey == "DOTSIZE") panel = new PrinterSetting_DotSize();
            else if (itemKey == "CHARWIDTH") panel = new PrinterSetting_CharWidth();
            else if (itemKey == "PURGE") panel = new PrinterSetting_Purge();
            else if (itemKey == "COUNTERS") panel = new PrinterSetting_Counter(_elementNameList);
            else if (itemKey == "SPIT") panel = new PrinterSetting_Spit();
            else if (itemKey == "DIVIDER") panel = new PrinterSetting_EncoderDivider();
            else if (itemKey == "REPEATTRIGGER") panel = new PrinterSetting_RepeatTrigger();
            else if (itemKey == "DBSERVER") panel = new PrinterSetting_DBServer();
            else if (itemKey == "PEAKENCODERSPEED") panel = new PrinterSetting_PeakEncoderSpeed();
            else if (itemKey == "NETIFTYPE") panel = new PrinterSetting_NetIFType();
            else if (itemKey == "NETSTATICIP") panel = new PrinterSetting_NetStaticIP();
            else if (itemKey == "UPGRADE") panel = new PrinterSetting_Upgrade();
            else if (itemKey == "LANGUAGE") panel = new PrinterSetting_Language();
            else if (itemKey == "AUTODATA")
            {
                // The auto-data panel is created only if GetMessageInformation_AutoDataList fills
                // the list and returns true. Otherwise panel stays null and no dialog opens.
                List<PropertyList> dataList = new List<PropertyList>();
                if (this.GetMessageInformation_AutoDataList(dataList))
                {
                    panel = new PrinterSetting_AutoData(dataList);
                }
            }
            else if (itemKey == "CPMAX") panel = new PrinterSetting_CpMax();
            #region CIJ
            else if (itemKey == "GEMINI") panel = new PrinterSetting_Gemini();
            else if (itemKey == "HEADENABLE") panel = new PrinterSetting_PrintheadEnable();
            else if (itemKey == "CIJSYSTEM") panel = new PrinterSetting_CIJSystem();
            else if (itemKey == "CIJTRIGGER") panel = new PrinterSetting_CIJTrigger();
            else if (itemKey == "CIJENCODER") panel = new PrinterSetting_CIJEncoder();
            else if (itemKey == "CIJDIRECTION") panel = new PrinterSetting_CIJDirection();
            else if (itemKey == "CIJCHARWIDTH") panel = new PrinterSetting_CIJCharWidthHeight();
            else if (itemKey == "CIJALARM") panel = new PrinterSetting_CIJAlarm();
            else if (itemKey == "CIJALARMLOG")
            {
                // The cleared handler is attached before the dialog is shown, so clearing the log
                // inside the dialog calls back into this form.
                PrinterSetting_CIJAlarmLog alarmLogPanel = new PrinterSetting_CIJAlarmLog(_printerInfo);
                alarmLogPanel.AlarmLogClearedHandler += new EventHandler(AlarmLogDlg_AlarmLogClearedHandler);
                panel = alarmLogPanel;
            }
            else if (itemKey == "CIJINKOP") panel = new PrinterSetting_CIJInkOperation(this);
            else if (itemKey == "CIJINKMAN") panel = new PrinterSetting_CIJMaintenance();
            else if (itemKey == "CIJDIAG") panel = new PrinterSetting_CIJDiagnostic(_printerInfo);
            #endregion
            else if (itemKey == "SAVEMSG")
            {
                // Asks for confirmation, naming the message currently printing. If confirmed,
                // saves the printer's current configuration into that one message through the
                // connection panel.
                string printingMessage=GetPrintingMessage();
                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_PROMPT_SAVEMSG",printingMessage), false, null))
                {
                    List<string> messageList=new List<string>();
                    messageList.Add(printingMessage);
                    _connectionPanel.SaveConfigToMessage(_printer, messageList);
                }
            }
            else if (itemKey == "INFORMATION") { this.ShowPrinterInformation(); }
            // Only keys that produced a panel reach the dialog.
            if (panel != null)
            {
                using (PrinterSettingContainerForm frm = new PrinterSettingContainerForm())
                {
                    bool isSettingChanged = false; 
                    bool needRefreshMessage = false;
                    try
                    {
                        // The dialog title comes from a resource key built from the item key, for
                        // example "DELAY" gives "OPERATOR_SETTINGS_DELAY".
                        string itemName = ThisUtils.GetResourceString("OPERATOR_SETTINGS_" + itemKey);
                        if (!frm.Initialize(panel, _printer, itemName))
                        {
                            // A failed Initialize throws with an empty message, so the catch shows
                            // no error and the dialog is never displayed.
                            throw new Exception(string.Empty);
                        }
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            isSettingChanged = true;
                        }
                        // NeedRefreshMessage is asked even when the dialog was cancelled. When it
                        // returns true, a full status reload with true replaces all the
                        // key-specific follow-ups below.
                        needRefreshMessage = panel.NeedRefreshMessage();
                        if (needRefreshMessage)
                        {
                            this.ReloadPrintStatus(true);
                        }
                        else if (isSettingChanged)
                        {
                            // These follow-ups run only after OK and only when no message refresh
                            // was requested. "REPEATTRIGGER" reloads status with false, "DATETIME"
                            // rebuilds the preview, and "DBSERVER" reloads remote mode.
                            if (itemKey == "REPEATTRIGGER")
                            {
                                this.ReloadPrintStatus(false);
                            }
                            else if (itemKey == "DATETIME")
                            {
                                this.RebuildMessageAndReloadPrintPreview();
                            }
                            else if (itemKey == "DBSERVER")
                            {
                                this.ReloadRemoteMode();
                            }
                            else if (itemKey == "DATAID" || itemKey == "DATAID_AUTO")
                            {
                                // Both data-ID keys create a PrinterSetting_DBServerDataID, so the
                                // cast yields the panel. An empty ID skips the download.
                                string dataID = (panel as PrinterSetting_DBServerDataID).GetDataID();
                                if (!string.IsNullOrEmpty(dataID))
                                {
                                    this.DownloadMessageFileFromPrinter(dataID, new EventHandler(DownloadMessageFromPrinterDBServerMessage_JobCompletedEvent));
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        if (!string.IsNullOrEmpty(exception.Message))
                        {
                            GeneralUtility.ShowError(this, exception.Message);
                        }
                    }
                    finally
                    {
                        frm.Close();    // if close forcely, UI thread frozon!
                    }
                }
            }
        }
        #endregion
        #endregion


        #region Control Initial
        /// <summary>
        /// The checkbox is hidden only when the printer type ignores substrates. With no printer or
        /// no printer type it stays visible.
        /// </summary>
        private void UpdateSubstarteSizeStatus()
        {
            bool hideMode = false;
            if ((_printer != null) && (_printer.PrinterType != null))
            {
                hideMode = _printer.PrinterType.IgnoreSubstrate;
            }
            substrateSizeCheckBox.Visible = !hideMode;
        }

        /// <summary>
        /// Sets up the form once. It applies double buffering, subscribes to display changes, sets
        /// the jetting button captions, stores the form icon as the "message" image, sizes the
        /// status strip, prepares the preview, creates the ink gauge manager and applies language
        /// fonts.
        /// </summary>
        private void InitializeFormUI()
        {
            GeneralUtility.SetControlDoubleBuffered(messageListView);

            SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            // Only with StartJetButtonWithoutClean do the jetting buttons get their alternate
            // captions; otherwise they keep the designer text.
            if (Host.Settings.StartJetButtonWithoutClean)
            {
                this.startJettingButton.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_STARTJETTING");
                this.stopJettingButton.Text = ThisUtils.GetResourceString("CIJ_INKOPERATION_TITLE_STOPJETTING");
            }
            // Removing any existing "message" key first leaves exactly one image under that key,
            // even if setup runs again.
            if (messageImageList.Images.ContainsKey("message")) { messageImageList.Images.RemoveByKey("message"); }
            messageImageList.Images.Add("message", this.Icon);

            // The strip is made 2 pixels shorter than layout row 1; for example, a row height of
            // 40 gives 38. The float height is truncated by the cast.
            statusStrip.Height = (int)mainTableLayoutPanel.RowStyles[1].Height - 2;
            previewPanel.ZoomFactorChanged += new EventHandler(previewPanel_ZoomFactorChanged);
            previewPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;

            this.UpdateSubstarteSizeStatus();
            this.OperatorMode_ResizeOperatorModeForm();
            // DisconnectCurrentPrinterConnection uses this manager when resetUI is true, so this
            // setup must run before that call.
            _inkLevelGaugeManager = new InkLevelGaugeManager();
            _inkLevelGaugeManager.Initialize(Host.PrinterTypeInkLevelFolder);
            this.InitializeLanguageControl();
            this.UpdateControlFontForLanguage();
            // The context menus copy the form font after the language font update, so they follow
            // the chosen language.
            previewContextMenuStrip.Font = this.Font;
            messageContextMenuStrip.Font = this.Font;
            Update();
        }

        /// <summary>
        /// Fits the side buttons to the panel height, allowing for 8 rows with a 6-pixel gap. If
        /// that gives less than 75, the gap is halved to 3, the height is divided over 7 rows, and
        /// the result is capped at 75. Heights under 50 are raised to 50.
        /// </summary>
        private void AdjustButtonHeightForSmallScreen()
        {
            int spacePerButton = 6;
            int defaultButtonHeight = 75;
            // For example, a panel 700 high gives 700/8-6 = 81. That is not below 75, so the else
            // branch sets the height to 75.
            int buttonHeight = buttonTableLayoutPanel.Height / 8 - spacePerButton;
            if (buttonHeight < defaultButtonHeight)
            {
                spacePerButton = spacePerButton / 2;
                // For example, a panel 600 high first gives 69. Then (600-6)/7-3 = 81, which is
                // capped to 75. A panel 400 high gives 394/7-3 = 53.
                buttonHeight = (buttonTableLayoutPanel.Height - spacePerButton * 2) / 7 - spacePerButton;
                if (buttonHeight > defaultButtonHeight) buttonHeight = defaultButtonHeight;
            }
            else
            {
                buttonHeight = defaultButtonHeight;
            }
            // For example, a panel 300 high gives 294/7-3 = 39, which is raised to the 50 floor.
            if (buttonHeight < 50) buttonHeight = 50;
            // Layout is redone only when the button height or the gap between the home and message
            // buttons differs from the computed values.
            if ((homeRadioButton.Height != buttonHeight) || (spacePerButton != (messageRadioButton.Top - homeRadioButton.Bottom)))
            {
                // Operator button
                int top = 0;
                // Each button is placed at the running top, with the gap added before every button
                // after the first. With height 75 and gap 6 the tops are 0, 81 and 162, and row 0
                // becomes 237 + 6 = 243.
                Control []navigatorButtons={homeRadioButton,messageRadioButton,settingRadioButton};
                for (int i = 0; i < navigatorButtons.Length ; i++)
                {
                    if (i > 0) top = top + spacePerButton;
                    if (navigatorButtons[i] != null)
                    {
                        navigatorButtons[i].Height = buttonHeight;
                        navigatorButtons[i].Top = top;
                        top += buttonHeight;
                    }
                    else
                    {
                        top = top + spacePerButton;
                    }
                }
                buttonTableLayoutPanel.RowStyles[0].Height = top + spacePerButton;

                // Others button
                Control[]otherButtons={this.refreshButton, this.userDataButton, null, this.selectPrinterButton, this.logoutButton};
                top = 0;
                for (int i = 0; i < otherButtons.Length; i++)
                {
                    if (i > 0) top = top + spacePerButton;
                    if (otherButtons[i] != null)
                    {
                        otherButtons[i].Height = buttonHeight;
                        otherButtons[i].Top = top;
                        top += buttonHeight;
                    }
                    else
                    {
                        top = top + spacePerButton;
                    }
                }
                buttonTableLayoutPanel.RowStyles[2].Height = top;
            }

            // The four print and repeat buttons are all moved onto startPrintButton's location, so
            // they occupy one slot. The two jetting buttons likewise share startJettingButton's
            // location.
            this.stopPrintButton.Location=this.stopRepeatButton.Location=this.startRepeatButton.Location=this.startPrintButton.Location;
            this.stopJettingButton.Location=this.startJettingButton.Location;   // shared the same penel
        }
        #endregion

        #region Printer Connection
        /// <summary>
        /// Clears the counter session and printer info first. It then, while the connection still
        /// exists, may return the printer to idle, and only after that disconnects, detaches
        /// handlers and drops _printer. resetUI also clears the lists, preview, settings and
        /// gauges, and disables the form.
        /// </summary>
        private void DisconnectCurrentPrinterConnection(bool resetUI)
        {
            if (_counterInfoTracking != null)
            {
                _counterInfoTracking.InitializeSession(null);
            }
            ResetPrinterInfo();
            if ((_printer != null) && (_printer.PrinterConnection != null))
            {
                // The printer is set back to idle only when AutoStopOperatorMode is on and the
                // mode recorded in _originalOperatorMode was Idle. waitUntilDone is true, so the
                // job finishes before Disconnect below.
                if (Host.Settings.AutoStopOperatorMode)
                {
                    if (_originalOperatorMode == PrinterOperatorModeEnum.Idle)
                    {
                        // Not set to return operator mode
                        this.AutoStartStopPrinterOperatorMode(false, true);
                    }
                }
            }
            if (_printer != null)
            {
                PrinterModel printer = _printer;
                printer.PrinterConnection.Disconnect();
                this.DetachPrinterConnectionHandlers(printer);
                // Once _printer is null, the null-guarded methods such as ExecuteJobs' send step
                // and ReloadProductionCounter do nothing.
                _printer = null;
                printer = null;
            }
            if (resetUI)
            {
                UpdateUIData_AlarmData();
                // Returns to the home view by calling the navigator handler with the home button
                // as sender.
                this.navigatorRadioButton_Clicked(this.homeRadioButton, null);
                previewPictureBox.Image = null;
                previewPictureBox.Visible = false; zoomPanel.Visible = false;
                this.messageListView.Items.Clear(); 
                // The file list is set to null, not just emptied, so code that reads it afterwards
                // must handle null.
                if (_messageFileList != null) { _messageFileList.Clear(); _messageFileList = null; }
                settingListView.Items.Clear();
                _inkLevelGaugeManager.ClearInkLevelGauges(this.inkLevelPanel, _inkLevelGauges, _headTemperatureLabels);
                EnableForm(false);
            }
        }

        /// <summary>
        /// Jobs are queued only when the printer exists and ExistJobs reports no matching jobs
        /// already pending, so repeated refreshes do not pile up duplicate requests.
        /// </summary>
        private void ExecuteJobsIfNotExists(IList<PrinterConnectionModel.PrinterJob> jobList, bool ignoreInputParam)
        {
            if (_printer != null && !_printer.PrinterConnection.ExistJobs(jobList, ignoreInputParam))
            {
                this.ExecuteJobs(jobList);
            }
        }
        
        /// <summary>
        /// An empty list does nothing. Each job not already marked JobCompleteEventHandled gets
        /// GeneralJob_JobCompletedEvent attached.
        /// </summary>
        private void ExecuteJobs(IList<PrinterConnectionModel.PrinterJob> jobList)
        {
            if (jobList.Count > 0)
            {
                 foreach (PrinterConnectionModel.PrinterJob job in jobList)
                 {
                     if (!job.JobCompleteEventHandled)
                     {
                         job.JobCompletedEvent += new EventHandler(GeneralJob_JobCompletedEvent);
                     }
                 }
                 // Jobs are recorded in the local queue even when _printer is null; they are only
                 // sent to the connection when a printer exists.
                 this.JobQuene_AddJobList(jobList);
                if (_printer != null)
                {
                    _printer.PrinterConnection.AddJobs(jobList);
                    // Adding jobs does not run them; ExecutePrinterJob(null, false) starts
                    // processing the connection's queue.
                    _printer.PrinterConnection.ExecutePrinterJob(null, false);
                }
            }
        }

        /// <summary>
        /// All access to _jobQuene locks on the list itself, so adding, removing and cancel
        /// notifications never interleave.
        /// </summary>
        private void JobQuene_AddJobList(IList<PrinterConnectionModel.PrinterJob> jobList)
        {
            lock (_jobQuene) { _jobQuene.AddRange(jobList); }
        }

        private void JobQuene_RemoveJob(PrinterConnectionModel.PrinterJob job)
        {
            lock (_jobQuene) { _jobQuene.Remove(job); }
        }

        /// <summary>
        /// Each pending job is only told to cancel; none is removed from _jobQuene here.
        /// </summary>
        private void JobQuene_NotifyToCancelAllPendingJobs()
        {
            lock (_jobQuene) { foreach (PrinterConnectionModel.PrinterJob job in _jobQuene) { job.NotifyToCancelJob(); } }
        }

        /// <summary>
        /// Returns true only when the connection panel connects and the system information parses.
        /// _syncDatetime and _connectedHeadCount are written through out parameters.
        /// </summary>
        protected bool ConnectToPrinter()
        {
            if (_printer == null) return false;

            try
            {
                string systemInfo = string.Empty;
                string currentProductID = _printer.PrinterType.ProductId;
                string currentSerialNo = _printer.SerialNo;

                if (!_connectionPanel.ConnectToPrinter(_printer, false, out _syncDatetime, out systemInfo))
                {
                    throw new Exception(string.Empty);
                }
                // On a parse failure, the head count falls back to the printer model's Heads
                // before the error showing the raw system information is thrown.
                if (!TcpProtocolBase.ParseSystemInformation(systemInfo, out currentProductID, out currentSerialNo, out _connectedHeadCount))
                {
                    _connectedHeadCount = _printer.Heads;
                    throw new Exception(ThisUtils.GetResourceString("OPERATOR_ERROR_INVALIDSYSINFO", systemInfo));
                }
                // For example, if the printer reports 4 heads but GetMaxHeadCount returns 2, the
                // count becomes 2.
                if (_connectedHeadCount > _printer.GetMaxHeadCount())
                {
                    _connectedHeadCount = _printer.GetMaxHeadCount(); // For CIJ 15 & 30
                }
                // These two calls only queue jobs; their results arrive later in the completion
                // handlers, after this method has returned true.
                this.GetCIJRFIDChipMode();
                this.GetInitialOperatorMode();
                return true;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Only for CIJ printers. The job goes straight to the connection instead of through
        /// ExecuteJobs, so it is not recorded in _jobQuene and gets no general completion handler.
        /// </summary>
        private void GetCIJRFIDChipMode()
        {
            if ((_printer != null) && _printer.PrinterType.IsCIJPrinter())
            {
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CIJMsg_CIJRFIDChipMode, null, null);
                job.JobCompletedEvent += new EventHandler(CIJGetRFIDChipMode_JobCompletedEvent);
                _printer.PrinterConnection.AddJob(job);
                _printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }

        /// <summary>
        /// Also bypasses ExecuteJobs. _printer is not null-checked here; the caller,
        /// ConnectToPrinter, has already checked it.
        /// </summary>
        private void GetInitialOperatorMode()
        {
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.OperatorMode))
            {
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CIJMsg_QueryStartOpModeIdleOpMode, null, null);
                job.JobCompletedEvent += new EventHandler(GetInitialOperatorMode_JobCompletedEvent);
                _printer.PrinterConnection.AddJob(job);
                _printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }
        
        /// <summary>
        /// Requests operator mode when start is true and idle otherwise. It does nothing if the
        /// feature is unsupported, the printer is disconnected, or the printer's current mode is
        /// StopSpit. waitUntilDone runs the job through the connection panel's
        /// ExecuteSimplePrinterJobs instead of ExecuteJobs.
        /// </summary>
        protected void AutoStartStopPrinterOperatorMode(bool start, bool waitUntilDone)
        {
            if ((_printer != null) && _printer.IsFeatureSupported(PrinterFeatureEnum.OperatorMode)
                && _printer.PrinterConnection.IsConnected() && (_printer.PrinterConnection.StatusData.PrinterOperatorMode != PrinterOperatorModeEnum.StopSpit))
            {
                List<PrinterConnectionModel.PrinterJob> jobList=new List<PrinterConnectionModel.PrinterJob>();
                PrinterOperatorModeEnum printerOpMode = start ? PrinterOperatorModeEnum.OperatorMode : PrinterOperatorModeEnum.Idle;
                PrinterConnectionModel.PrinterJob job=new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterMsg_SetPrinterOperatorMode, printerOpMode, null);
                // No completion handler is attached while the form is disposing, so a late
                // completion does not call back into a form being torn down.
                if (!this.Disposing) { job.JobCompletedEvent += new EventHandler(setOperatorModeJob_JobCompletedEvent); }
                jobList.Add(job);
                if (waitUntilDone)
                {
                    Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobs(this, _printer, ThisUtils.GetResourceString("PRINTERJOB_TITLE_SETOPMODE"), ThisUtils.GetResourceString("PRINTERJOB_DESC_SETOPMODE"), jobList);
                }
                else
                {
                    this.ExecuteJobs(jobList);
                }
            }
        }
        #endregion

        #region Status Related
        /// <summary>
        /// Always asks for system info, printer name and network interface type. It adds a firmware
        /// query for CIJ printers, a printhead version query when head software update is
        /// supported, and a remote-mode query when that feature is supported.
        /// </summary>
        protected void ReloadPrinterInformation()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterMsg_GetSystemInfo, null, null);
            job.JobCompletedEvent += new EventHandler(GetSystemInfoJob_JobCompletedEvent);
            jobList.Add(job);
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterMsg_GetPrinterName, null, null);
            job.JobCompletedEvent += new EventHandler(GetPrinterNameJob_JobCompletedEvent);
            jobList.Add(job);
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterMsg_GetPrinterNetIFType, null, null);
            job.JobCompletedEvent += new EventHandler(GetNetIFTypeJob_JobCompletedEvent);
            jobList.Add(job);

            // The three base jobs are already built at this point, but they are discarded without
            // being sent if there is no printer.
            if (_printer == null) return;
            if ((_printer != null) && _printer.PrinterType.IsCIJPrinter())
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CIJMsg_GetFirmwareVersion, null, null);
                job.JobCompletedEvent += new EventHandler(CIJGetVersion_JobCompletedEvent);
                jobList.Add(job);
            }
            if (_printer != null && _printer.PrinterType.SupportPrintheadSoftwareUpdate)
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterHead_GetSoftwareVersion, null, null);
                job.JobCompletedEvent += new EventHandler(GetPrintheadVersionJob_JobCompletedEvent);
                jobList.Add(job);
            }
            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.PrinterRemoteMode))
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterMsg_GetPrinterRemoteMode, null, null);
                job.JobCompletedEvent += new EventHandler(GetRemoteMode_JobCompletedEvent);
                jobList.Add(job);
            }
            // Passing true for ignoreInputParam is forwarded to ExistJobs when checking for
            // pending duplicates.
            this.ExecuteJobsIfNotExists(jobList, true);
        }

        /// <summary>
        /// Sets the print-status timestamp to DateTime.MinValue, the earliest possible value.
        /// ReloadProductionCounter copies this same field.
        /// </summary>
        private void NotifyPrintingMessageChanged()
        {
            _lastReloadPrintStatusTime = DateTime.MinValue;
        }

        protected void ReloadProductionCounter()
        {
            if (_printer == null) return;
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.PrinterMsg_GetProductionCounter, null, null);
            job.JobCompletedEvent += new EventHandler(ReadProductionCounter_JobCompletedEvent);
            jobList.Add(job);
            // The production counter timestamp is copied from the print-status reload time, not
            // from the current clock.
            _lastReloadProductionCounter = _lastReloadPrintStatusTime;
            this.ExecuteJobsIfNotExists(jobList, true);
        }
        #endregion
    }
}

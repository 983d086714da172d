/*
 * Runs the operator tablet form's event handlers. A periodic timer closes the form once the job
 * queue drains after closing was requested; otherwise, when no job is pending, it checks for a
 * lost connection and polls print status, counters and the production counter, each on its own
 * interval. Language changes reapply resources and rebuild texts, fonts and the language menu.
 * Printer buttons confirm with the operator and then queue printer jobs, and logout can loop
 * through login again. Preview zoom changes raise ZoomFactorChanged, which repositions the image
 * and rebuilds the zoom combo box, so the buttons and combo always reflect
 * previewPanel.ZoomFactor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NorleRio.Orion.UI;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using C1.Win.C1Command;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class OperatorTabletForm : OrionFormBaseWithScanner
    {
        /// <summary>
        /// Each tick does at most one branch of the chain. A pending close wins once the job queue
        /// is empty. Polling is skipped while printer properties are empty, no printer is set or a
        /// job is already queued, so periodic queries never run alongside a queued job.
        /// </summary>
        private void mainTimer_Tick(object sender, EventArgs e)
        {
            //Close the application when there is no any print job 
            if (_jobQuene.Count == 0 && _formClosing)
            {
                CloseForm();
            }
            else if (_printerInfo.Properties.Count == 0) { return; }
            else if (_printer == null) { return; }
            else if (_printer.PrinterConnection.IsJobAvailable()) { return; }
            else
            {
                // Every interval check below subtracts 20 ms so that a tick landing slightly early
                // still counts: against a 1000 ms interval, 985 ms elapsed passes because 985 >
                // 980.
                double sinceLastFailureTime = (DateTime.Now - _lastConnectFailureTime).TotalMilliseconds;
                if (_printer != null && !_printer.PrinterConnection.IsConnected()
                    && sinceLastFailureTime > CommunicationTimeout.TabletConnectFailureTimeout - 20)
                {
                    // A declined retry ends this tick, and no status or counter polling happens.
                    if (!ShowConnectionLostErrorAndPromptToRetry(null))
                    { return; }
                }

                double sinceReloadTime;
                sinceReloadTime = (DateTime.Now - _lastReloadPrintStatusTime).TotalMilliseconds;
                if (sinceReloadTime > CommunicationTimeout.TabletQueryPrintStatusInterval - 20)
                {
                    // A connected printer is reloaded every query interval. A disconnected one is
                    // reloaded only after TabletReconnectInterval has passed since the last
                    // reload, so it is polled less often.
                    if (_printer != null && (_printer.PrinterConnection.IsConnected() || sinceReloadTime >= CommunicationTimeout.TabletReconnectInterval))
                    {
                        ReloadPrintStatus(false);
                    }
                    // Runs on every query interval whether or not the status reload above ran.
                    CheckAndGetCounterInformation();
                }

                //Get production counter
                sinceReloadTime = (DateTime.Now - _lastReloadProductionCounter).TotalMilliseconds;
                // The production counter is polled only when fast updates are enabled in settings
                // or the printer supports the EOE interrupt signal. It uses the same
                // connected-or-reconnect-interval rule as the status reload.
                if (sinceReloadTime > CommunicationTimeout.ProductionCounterRefreshInterval - 20
                    && (_printer != null
                    && (Host.Settings.FastUpdateProductionCounter || _printer.IsFeatureSupported(PrinterFeatureEnum.EOEInterruptSignal))
                    && (_printer.PrinterConnection.IsConnected() || sinceReloadTime >= CommunicationTimeout.TabletReconnectInterval)))
                {
                    ReloadProductionCounter();
                }
            }
        }
        /// <summary>
        /// Falls back to "en" when no item was clicked. The item's Tag holds the language id that
        /// InitializeLanguageControl stored.
        /// </summary>
        private void languageDropDownButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string newLanguage = "en";
            if (e.ClickedItem != null)
            {
                newLanguage = e.ClickedItem.Tag.ToString();
                try
                {

                    // The icon copy is cosmetic and its failure is ignored; only the Host.Language
                    // assignment below changes the language.
                    languageDropDownButton.Image = e.ClickedItem.Image;
                }
                catch { }
            }
            Host.Language = newLanguage;
        }
        /// <summary>
        /// Clears the cached alarm data first, then refreshes every language-dependent part of the
        /// form. The main table is hidden during the update and its earlier visibility is restored
        /// in finally, even when a step throws; all exceptions are swallowed.
        /// </summary>
        protected override void ApplyLanguageChangeInternal(System.ComponentModel.ComponentResourceManager rm)
        {
            this._alarmData.Reset();

            bool isMainTableVisible = this.mainTableLayoutPanel.Visible;
            this.mainTableLayoutPanel.Visible = false;
            try
            {
                GeneralUtility.ApplyLangugageResourceForForm(this, "$this", rm);
                GeneralUtility.ApplyLangugageResourceForFormComponents(this.components.Components, rm);
                GeneralUtility.ApplyLanguageResourceForToolStripItem(this.confirmOnFixToolStripSplitButton, rm);
                UpdateUIData_PrintingMessage();
                UpdateUIData_ProductionCounter();
                UpdateUIData_InkLevels();

                UpdateSettingItemsForLanguage();
                ReloadZoomFactor(previewPanel.ZoomFactor);

                UpdateControlFontForLanguage();
                UpdateCurrentLanguageSelection();

                // Right-to-left layout follows the current UI culture, so it is reapplied after
                // each language switch.
                OrionFormBase.ApplyRightToLeftLayoutForAllControls(base.Controls, Application.CurrentCulture.TextInfo.IsRightToLeft);
                OrionFormBase.ApplyRightToLeftLayoutForComponents(this.components.Components);
            }
            catch { }
            finally { this.mainTableLayoutPanel.Visible = isMainTableVisible; }
        }
        /// <summary>
        /// Reapplies resources found by the form's runtime type to the form, its controls and its
        /// components. It then refreshes the same data, settings, zoom, font and language-menu
        /// state as ApplyLanguageChangeInternal. Unlike that method, it does not hide the main
        /// table, catch exceptions or reapply right-to-left layout.
        /// </summary>
        void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            ComponentResourceManager rm = new ComponentResourceManager(GetType());
            GeneralUtility.ApplyLangugageResourceForForm(this, "$this", rm);
            GeneralUtility.ApplyLangugageResourceForControls(this.Controls, rm, true, true);
            GeneralUtility.ApplyLangugageResourceForFormComponents(this.components.Components, rm);

            // These three objects are given their resources by name, one at a time, before the
            // resource manager releases its cached resources.
            rm.ApplyResources(FileName, "FileName");
            rm.ApplyResources(UpdateTime, "UpdateTime");
            rm.ApplyResources(FileSize, "FileSize");
            rm.ReleaseAllResources();

            this._alarmData.Reset();

            UpdateUIData_PrintingMessage();
            UpdateUIData_ProductionCounter();
            UpdateUIData_InkLevels();
            UpdateSettingItemsForLanguage();
            ReloadZoomFactor(previewPanel.ZoomFactor);
            UpdateControlFontForLanguage();
            UpdateCurrentLanguageSelection();
        }

        /// <summary>
        /// Rebuilds the language menu from the host's supported languages. Each item's Tag holds
        /// the language id, which both the click handler and UpdateCurrentLanguageSelection read.
        /// </summary>
        private void InitializeLanguageControl()
        {
            this.languageDropDownButton.DropDownItems.Clear();

            foreach (LanguageItem item in Host.GetSupportedLanguges())
            {
                ToolStripItem tsitem = this.languageDropDownButton.DropDownItems.Add(item.Name, item.Image);
                tsitem.Tag = item.Id;
            }
            UpdateCurrentLanguageSelection();
        }

        /// <summary>
        /// An empty host language is treated as "en", matching the click handler's default. Ids are
        /// compared ignoring case. The matching item turns blue and its image becomes the button
        /// image; all other items get the normal text colour.
        /// </summary>
        private void UpdateCurrentLanguageSelection()
        {
            string currentlang = Host.Language;
            if (string.IsNullOrEmpty(currentlang)) currentlang = "en";
            foreach (ToolStripItem item in languageDropDownButton.DropDownItems)
            {
                if (currentlang.Equals(item.Tag.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    try { this.languageDropDownButton.Image = item.Image; }
                    catch { }
                    item.ForeColor = Color.Blue;
                }
                else
                {
                    item.ForeColor = SystemColors.ControlText;
                }
            }
        }
        /// <summary>
        /// The first call stores homeRadioButton's current font as the non-English font. Later
        /// calls switch the listed buttons between that font and the form font. The reference
        /// comparison skips the loop when homeRadioButton already has the wanted font.
        /// </summary>
        private void UpdateControlFontForLanguage()
        {
            if (nonEnglishFont == null) nonEnglishFont = this.homeRadioButton.Font;
            Font font = Host.IsEnglishLanguge ? this.Font : nonEnglishFont;
            if (font != this.homeRadioButton.Font)
            {
                Control[] controls = new Control[]{
                    this.homeRadioButton, this.messageRadioButton, this.settingRadioButton
                    ,this.alarmLogButton, this.startJettingButton, this.stopJettingButton, this.startPrintButton, this.stopPrintButton
                    ,this.startRepeatButton,this.stopRepeatButton, this.refreshButton, this.userDataButton, this.selectPrinterButton, this.logoutButton
                };
                foreach (Control ctrl in controls)
                {
                    ctrl.Font = font;
                }
            }
        }
        /// <summary>
        /// Each settings item's Tag is a key suffix: a tag "DATETIME" looks up
        /// "OPERATOR_SETTINGS_DATETIME". When no resource text is found, the raw tag is shown.
        /// </summary>
        private void UpdateSettingItemsForLanguage()
        {
            string tag, text;
            foreach (ListViewItem item in this.settingListView.Items)
            {
                tag = item.Tag as string;
                text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_" + tag);
                if (string.IsNullOrEmpty(text)) text = tag;
                item.Text = text;
            }
        }
        private void navigatorRadioButton_Clicked(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null) { return; }
            else
            {
                // In remote mode, the message button does not switch tabs. The remote data-id
                // handler is posted with BeginInvoke so that it runs after this click finishes.
                if (sender == messageRadioButton)
                {
                    bool isRemoteMode = GetPrinterInfo_Bool(PROP_REMOTE_MODE, false);
                    if (isRemoteMode)
                    {
                        this.Focus();
                        this.BeginInvoke(new EventHandler(RemoteModeDataIDMessage), sender, null);
                        return;
                    }
                }

                // The three buttons are kept mutually exclusive here by hand, and clicking the
                // already selected one does nothing.
                if (rb.Checked) return;
                RadioButton[] radioButtons = new RadioButton[] { homeRadioButton, messageRadioButton, settingRadioButton };
                foreach (RadioButton checkbox in radioButtons)
                {
                    checkbox.Checked = (checkbox == sender);
                }
                TabPage tabpage = null;
                if (sender == homeRadioButton) { tabpage = homeTabPage; }
                else if (sender == messageRadioButton) { tabpage = messageTabPage; }
                else if (sender == settingRadioButton) { tabpage = settingTabPage; }
                mainTabControl.SelectTab(tabpage);
                // A refresh is triggered automatically when the message list has never been
                // loaded, or when the home tab has no printing message to show.
                if ((tabpage == messageTabPage && _messageFileList == null) || (tabpage == homeTabPage && string.IsNullOrWhiteSpace(GetPrintingMessage())))
                {
                    refreshButton_Click(null, null);
                }
            }
        }
        private void userDataButton_Click(object sender, EventArgs e)
        {
            // The guard covers direct calls, such as from code, while the button is hidden or
            // disabled.
            if (userDataButton.Visible == false || userDataButton.Enabled == false) return;

            string printingMessageFile = GetPrinterInfo(PROP_LOCAL_MESSAGE_FILE);
            if (string.IsNullOrEmpty(printingMessageFile)) return;
            // Unless the printer type always reloads its configuration from the message, the local
            // copy is deleted and downloaded again from the printer. The user-data prompt then
            // works on the printer's current file. A failed download stops the whole action.
            if (_printer.PrinterType.ReloadConfigFromMessage != PrinterTypeModel.ReloadConfigFromMessageEnum.Always)
            {
                //Download file again
                FileIOUtility.TryDeleteFile(printingMessageFile);
                string filename = PrinterModel.GetRemoteMessageFile(NorleRio.Orion.Utility.FileIOUtility.GetFileNameFromFullPath(printingMessageFile));
                if (!DownloadPrinterFile(filename, printingMessageFile, null, null)) return;
            }
            CheckAndInputUserDataAndSetAsPrintingMessage(printingMessageFile, false);

        }
        private void refreshButton_Click(object sender, EventArgs e)
        {
            if (_printer == null) return;
            // Passing true marks this as a user-requested reload. The message list is reloaded
            // only while the message tab is active.
            ReloadPrintStatus(true);
            if (this.messageRadioButton.Checked)
            {
                ReloadMessageList();
            }
        }
        private void alarmLogButton_Click(object sender, EventArgs e)
        {
            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.AlarmLog))
            {
                PrinterSetting("CIJALARMLOG", new object[0]);
            }
        }
        private void startJettingButton_Click(object sender, EventArgs e)
        {
            string message;
            PrinterSetting_CIJInkOperation.InkOperationEnum inkOp;
            // Shift inverts the configured default, which works like an XOR. With
            // StartJetButtonWithoutClean true, a plain click starts jetting without cleaning, and
            // a Shift-click starts with cleaning. With the setting false, the results are
            // reversed.
            bool isShiftButtonPressed = Host.IsShiftKeyPressed();
            if ((Host.Settings.StartJetButtonWithoutClean && !isShiftButtonPressed)
                || (!Host.Settings.StartJetButtonWithoutClean && isShiftButtonPressed))
            {
                message = "CIJINKOP_PROMPT_CONFIRMSTARTJETTING";
                inkOp = PrinterSetting_CIJInkOperation.InkOperationEnum.StartInkProviding;
            }
            else
            {
                message = "CIJINKOP_PROMPT_CONFIRMSTARTJETCLEAN";
                inkOp = PrinterSetting_CIJInkOperation.InkOperationEnum.StartInkProvidingWithCleaning;
            }
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString(message), false, null))
            {
                PrinterSetting_CIJInkOperation.DoInkOperation(this, _printer, false, inkOp);
            }
        }
        private void stopJettingButton_Click(object sender, EventArgs e)
        {
            string message;
            PrinterSetting_CIJInkOperation.InkOperationEnum inkOp;
            // Uses the same Shift-inverts-default rule as startJettingButton_Click, choosing
            // between a plain stop and a stop with cleaning.
            bool isShiftButtonPressed = Host.IsShiftKeyPressed();
            if ((Host.Settings.StartJetButtonWithoutClean && !isShiftButtonPressed)
                || (!Host.Settings.StartJetButtonWithoutClean && isShiftButtonPressed))
            {
                message = "CIJINKOP_PROMPT_CONFIRMSTOPJETTING";
                inkOp = PrinterSetting_CIJInkOperation.InkOperationEnum.StopInkProviding;
            }
            else
            {
                message = "CIJINKOP_PROMPT_CONFIRMSTOPJETCLEAN";
                inkOp = PrinterSetting_CIJInkOperation.InkOperationEnum.StopInkProvidingWithCleaning;
            }
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString(message), false, null))
            {
                PrinterSetting_CIJInkOperation.DoInkOperation(this, _printer, false, inkOp);
            }
        }
        private void startPrintButton_Click(object sender, EventArgs e)
        {
            // For CIJ printers, the operator first waits for the printhead to heat. Any result
            // other than Completed asks for confirmation before printing. Non-CIJ printers start
            // printing right away.
            if (_printer != null && _printer.PrinterType.IsCIJPrinter())
            {
                ProcessCompleteTypeEnum result = PrinterSetting_CIJInkOperation.WaitPrintheadHeating(this, _printer);

                if (result == ProcessCompleteTypeEnum.TimeOutCancel || result != ProcessCompleteTypeEnum.Completed)
                {
                    string message = ThisUtils.GetResourceString("CIJINKOP_PROMPT_CONFIRMPRINTING");
                    if (!GeneralUtility.YesToPrompt(this, message, true, null))
                    {
                        return;
                    }
                }

            }
            StartStopPrint(true);
        }
        private void stopPrintButton_Click(object sender, EventArgs e)
        {
            StartStopPrint(false);
        }

        private void startRepeatPrintButton_Click(object sender, EventArgs e)
        {
            StartStopRepeatPrint(true);
        }

        private void stopRepeatPrintButton_Click(object sender, EventArgs e)
        {
            StartStopRepeatPrint(false);
        }
        private void selectPrinterButton_Click(object sender, EventArgs e)
        {
            SelectAndConnectToPrinter(_lastConnectedPrinter, false);
        }
        private void logoutButton_Click(object sender, EventArgs e)
        {
            // In direct close mode, the form closes at once and no logout dialog is shown.
            if (DirectCloseMode)
            {
                CloseForm();
                return;
            }

            _programmaticallyClose = false;
            _userLogoutSelection = LogOutForm.GetUserSelection(this);
            switch (_userLogoutSelection)
            {
                case LogOutForm.LogOutUserSelectEnum.Cancel: break;
                case LogOutForm.LogOutUserSelectEnum.DesignMode:
                    CloseForm();
                    break;
                case LogOutForm.LogOutUserSelectEnum.Exit:
                    if (OperatorModeSetup.CheckAndExitOrion(this))
                    {
                        CloseForm();
                    }
                    break;
                case LogOutForm.LogOutUserSelectEnum.Logout:
                    {
                        // Remembers whether a printer was connected before disconnecting, so that
                        // login can reconnect in the same way. The loop shows the login form again
                        // until a login succeeds or UserLogin sets the selection to Exit. If
                        // cancelling is not allowed to close the application, the loop continues
                        // until a login succeeds.
                        bool wasConnected = _printer != null;
                        DisconnectCurrentPrinterConnection(true);
                        do
                        {
                            if (UserLogin(wasConnected, ref _userLogoutSelection)) { break; }
                        } while (_userLogoutSelection != LogOutForm.LogOutUserSelectEnum.Exit);

                        break;
                    }
            }
        }
        /// <summary>
        /// Preloads the current user, or the user of the last stored login id. On success, it
        /// stores the login id (only for a non-null user), sets Host.User, rebuilds the UI and
        /// reconnects, returning true. On cancel with the CancelCloseApplication feature, it sets
        /// the caller's selection to Exit through the ref parameter and closes the form.
        /// </summary>
        private bool UserLogin(bool wasConnected, ref LogOutForm.LogOutUserSelectEnum userSelection)
        {
            using (UserLoginForm form = new UserLoginForm())
            {
                UserModel preloadUser = Host.User;
                if (preloadUser == null)
                {
                    preloadUser = Host.UserManagerInstance.GetUser(Host.Settings.LastLoginID);
                }
                if (form.SelectDataUI(this, new object[] { preloadUser, false, true }))
                {
                    UserModel user = form.GetData() as UserModel;
                    if (user != null) Host.Settings.LastLoginID = user.LoginId;
                    Host.User = user;
                    InitializeUI();

                    SelectAndConnectToPrinter(_lastConnectedPrinter, wasConnected);
                    return true;
                }
                else
                {
                    if (Host.IsUserFeatureEnabled(UserFeatureEnum.CancelCloseApplication))
                    {
                        userSelection = LogOutForm.LogOutUserSelectEnum.Exit;
                        CloseForm();
                    }
                }
            }
            return false;
        }
        private void prodCounterLabel_Click(object sender, EventArgs e)
        {
            // Resetting the counter requires the ResetProductCounter user feature; clicks without
            // it are ignored.
            if (Host.IsUserFeatureEnabled(UserFeatureEnum.ResetProductCounter))
            {
                PrinterSetting("RESETPRODCOUNTER", new object[0]);
            }
        }
        private void communicationStatusToolStripStatusLabel_Click(object sender, EventArgs e)
        {
            ShowPrinterInformation();
        }
        private void printerStatusToolStripStatusLabel_Click(object sender, EventArgs e)
        {
            ShowPrinterInformation();
        }
        private void printerSNStripStatusLabel_Click(object sender, EventArgs e)
        {
            ShowPrinterInformation();
        }
        private void datetimeToolStripStatusLabel_Click(object sender, EventArgs e)
        {
            PrinterSetting("DATETIME", new object[0]);
        }
        /// <summary>
        /// SelectPrinterOperatorMode returns -1 cast to the enum when the dialog is cancelled, so
        /// in that case nothing is sent.
        /// </summary>
        private void operatorModeToolStripStatusLabel_Click(object sender, EventArgs e)
        {
            if (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.OperatorMode))
            {
                PrinterOperatorModeEnum selection = SelectPrinterOperatorMode(_printer);
                if (selection != (PrinterOperatorModeEnum)(-1))
                {
                    StartStopPrintersOperatorMode(_printer, selection);
                }
            }
        }

        /// <summary>
        /// First runs a GetPrinterOperationMode job through the connection panel and reads the mode
        /// it leaves in StatusData, which becomes the dialog's preselection. Without a printer,
        /// Standby is preselected. Returns the chosen mode, or the -1 sentinel when the dialog is
        /// not accepted.
        /// </summary>
        private PrinterOperatorModeEnum SelectPrinterOperatorMode(PrinterModel printer)
        {
            PrinterOperatorModeEnum opmode = PrinterOperatorModeEnum.Standby;
            if (printer != null)
            {
                _connectionPanel.ExecuteSimplePrinterJob(this, printer,
                    ThisUtils.GetResourceString("PRINTERJOB_TITLE_GETOPMODE"),
                    ThisUtils.GetResourceString("PRINTERJOB_DESC_GETOPMODE"),
                    PrinterConnectionModel.PrinterJobTypeEnum.GetPrinterOperationMode, null);
                opmode = printer.PrinterConnection.StatusData.PrinterOperatorMode;
            }
            using (SelectPrinterOperatorModeForm form = new SelectPrinterOperatorModeForm())
            {
                form.Font = new Font(form.Font.FontFamily, 10);
                form.SetData(opmode);
                if (form.SelectDataUI(this, new object[] { printer }))
                {
                    return (PrinterOperatorModeEnum)form.GetData();
                }
            }
            return (PrinterOperatorModeEnum)(-1);
        }

        private void StartStopPrintersOperatorMode(PrinterModel printer, PrinterOperatorModeEnum mode)
        {
            if (printer != null && printer.IsFeatureSupported(PrinterFeatureEnum.OperatorMode))
            {
                // The job carries the selected mode. Its result arrives later through
                // setOperatorModeJob_JobCompletedEvent, not as a return value.
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetPrinterOperationMode, mode, null);
                job.JobCompletedEvent += new EventHandler(setOperatorModeJob_JobCompletedEvent);
                printer.PrinterConnection.AddJob(job);
                printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }
        /// <summary>
        /// Completion can be raised off the UI thread, so the handler re-enters itself through
        /// Invoke. It stops early while the form is disposing. The operator mode display is
        /// refreshed only when ValidateJobResultAndDoJobCleanup, which is given this handler,
        /// returns true.
        /// </summary>
        void setOperatorModeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.Disposing) return;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(setOperatorModeJob_JobCompletedEvent), sender, e);
                return;
            }
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, new EventHandler(setOperatorModeJob_JobCompletedEvent)))
                {
                    UpdateUIData_OpMode();
                }
            }
        }
        private void previewContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            bool hasImageToDownload = previewPictureBox.Image != null;
            saveBitmapToolStripMenuItem.Enabled = hasImageToDownload;
            printBitmapToolStripMenuItem.Enabled = hasImageToDownload;
            // With no preview image, the menu does not open at all.
            e.Cancel = !hasImageToDownload;
        }
        private void saveBitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Image image = previewPictureBox.Image;
            if (image != null)
            {
                string filter = ThisUtils.GetResourceString("OPERATOR_SAVEBITMAPFILE_FILTER");
                string title = ThisUtils.GetResourceString("OPERATOR_SAVEBITMAPFILE_TITLE");
                // The printing message name is the default file name. The format follows the
                // chosen extension: .jpg gives JPEG, .png gives PNG, and anything else is saved as
                // a bitmap.
                string defaultFile = GetPrintingMessage();
                defaultFile = FileIOUtility.SaveAsFileDialog(this, filter, null, defaultFile, ".bmp", title);
                if (!string.IsNullOrEmpty(defaultFile))
                {
                    ImageFormat format = ImageFormat.Bmp;
                    if (defaultFile.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase)) format = ImageFormat.Jpeg;
                    else if (defaultFile.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) format = ImageFormat.Png;
                    FileIOUtility.SaveBitmapFile(image, defaultFile, format);
                }
            }
        }
        private void printBitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Image image = previewPictureBox.Image;
            if (image != null)
            {
                using (System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument())
                {
                    using (System.Windows.Forms.PrintDialog d = new System.Windows.Forms.PrintDialog())
                    {
                        d.Document = document;
                        // The page handler is attached only after the dialog is accepted.
                        // Orientation is landscape when the image is wider than it is tall.
                        if (d.ShowDialog(this) == DialogResult.OK)
                        {
                            document.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printBitmapFunction);
                            document.DefaultPageSettings.Landscape = image.Width > image.Height;
                            document.Print();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scales the image to fill the page margins while keeping its aspect ratio, anchored at
        /// the top-left margin. For example, a 400×100 image on 650×900 margins has a ratio of 4
        /// against 0.72, so its width becomes 650 and its height becomes 100/400×650 = 162.
        /// </summary>
        void printBitmapFunction(Object o, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Image image = previewPictureBox.Image;
            if (image != null && image.Width > 0 && image.Height > 0)
            {
                Rectangle rc = e.MarginBounds;
                if ((double)image.Width / image.Height > (double)rc.Width / rc.Height)
                {
                    rc.Height = (int)((double)image.Height / image.Width * rc.Width);
                }
                else
                {
                    rc.Width = (int)((double)image.Width / image.Height * rc.Height);
                }
                 e.Graphics.DrawImage(image, rc);
            }
        }
        private void zoomInButton_Click(object sender, EventArgs e)
        {
            float fZoom = previewPanel.ZoomFactor;
            // Snaps to the next multiple of _zoomStep. fZoom/_zoomStep + 0.05, truncated, gives
            // the grid index, and the 0.05 absorbs float error just below a multiple. With a step
            // of 0.25, 1.1 has index 4 (1.0) and is off-grid by 0.1, so it goes to index 5, which
            // is 1.25. An on-grid 1.0 simply adds one step.
            if (Math.Round(fZoom - (int)(fZoom / _zoomStep + 0.05) * _zoomStep, 2) >= .01)
                fZoom = (float)Math.Round((int)(fZoom / _zoomStep + 0.05 + 1) * _zoomStep, 2);
            else
                fZoom = fZoom + _zoomStep;
            previewPanel.ZoomFactor = fZoom;
        }
        private void zoomFitButton_Click(object sender, EventArgs e)
        {
            previewPanel.ZoomFactor = this.CalculateAutoZoomFactor();
        }
        private void zoom100Button_Click(object sender, EventArgs e)
        {
            previewPanel.ZoomFactor = 1f;
        }
        private void zoomOutButton_Click(object sender, EventArgs e)
        {
            float fZoom = previewPanel.ZoomFactor;
            // Mirrors zoom-in: an off-grid value snaps down to its grid value (with a step of
            // 0.25, 1.1 becomes 1.0), and an on-grid value subtracts one step.
            if (Math.Round(fZoom - (int)(fZoom / _zoomStep + 0.05) * _zoomStep, 2) >= .01)
                fZoom = (float)Math.Round((int)(fZoom / _zoomStep + 0.05) * _zoomStep, 2);
            else
                fZoom = fZoom - _zoomStep;
            previewPanel.ZoomFactor = fZoom;
        }
        /// <summary>
        /// Without an image, it returns 1. Otherwise, each axis ratio starts from the panel size
        /// rounded to 3 decimals. It then drops 0.001 at a time until the scaled image fits inside
        /// the client area less 2 pixels. For example, a 1000 px wide image in a 500 wide panel
        /// with a 496 client width goes from 0.5 down to 0.494. The smaller axis ratio is used,
        /// clamped to the panel's zoom limits.
        /// </summary>
        private float CalculateAutoZoomFactor()
        {
            float fZoom = 1f;
            if (previewPictureBox.Image != null)
            {
                float fZoomX = (float)Math.Round(
                    ((float)previewPanel.Width) / previewPictureBox.Image.Width, 3);
                while (fZoomX * previewPictureBox.Image.Width > previewPanel.ClientSize.Width - 2)
                    fZoomX -= 0.001f;

                float fZoomY = (float)Math.Round(
                    ((float)previewPanel.Height) / previewPictureBox.Image.Height, 3);
                while (fZoomY * previewPictureBox.Image.Height > previewPanel.ClientSize.Height - 2)
                    fZoomY -= 0.001f;

                fZoom = fZoomX < fZoomY ? fZoomX : fZoomY;
                if (fZoom < previewPanel.MinZoomFactor) fZoom = previewPanel.MinZoomFactor;
                if (fZoom > previewPanel.MaxZoomFactor) fZoom = previewPanel.MaxZoomFactor;
            }

            return fZoom;
        }

        private void zoomFactorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The focus check ignores SelectedIndex changes made in code, such as by
            // ReloadZoomFactor, so rebuilding the list does not feed back into the zoom.
            if (sender == zoomFactorComboBox && zoomFactorComboBox.Focused)
            {
                if (zoomFactorComboBox.SelectedItem != null)
                {
                    string text = zoomFactorComboBox.SelectedItem.ToString();
                    text = text.Replace("%", string.Empty);
                    float zf = -1f;
                    // "150%" parses to 150, giving a zoom of 1.5. The localized auto-fit entry
                    // does not parse, so it selects the fitted zoom when an image exists.
                    if (float.TryParse(text, out zf))
                    {
                        previewPanel.ZoomFactor = zf / 100f;
                    }
                    else
                    {
                        if (previewPictureBox.Image != null)
                        {
                            previewPanel.ZoomFactor = CalculateAutoZoomFactor();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The list is rebuilt with the auto-fit entry first and the predefined values after it.
        /// The current zoom is added when it is not among them, so the selection always shows it:
        /// 1.255 rounds to 125.5 and appears as "125.5%".
        /// </summary>
        private void ReloadZoomFactor(float zoomFactor)
        {
            zoomFactorComboBox.BeginUpdate();
            zoomFactorComboBox.Items.Clear();
            zoomFactorComboBox.Items.Add(ThisUtils.GetResourceString("OPERATOR_ZOOM_AUTOFIT"));
            foreach (string s in _preDefinedZoomFactors)
            {
                zoomFactorComboBox.Items.Add(s);
            }
            string newPercent = Math.Round(zoomFactor * 100, 1).ToString("0.#") + "%";
            int index = zoomFactorComboBox.Items.IndexOf(newPercent);
            if (index < 0)
            {
                zoomFactorComboBox.Items.Add(newPercent);
                index = zoomFactorComboBox.Items.IndexOf(newPercent);
            }
            zoomFactorComboBox.SelectedIndex = index;
            zoomFactorComboBox.EndUpdate();

            // The buttons compare the zoom rounded to 2 decimals with the panel limits and with
            // 1.0, which hides float noise such as 0.9999.
            zoomOutButton.Enabled = Math.Round(previewPanel.ZoomFactor, 2) > previewPanel.MinZoomFactor;
            zoomInButton.Enabled = Math.Round(previewPanel.ZoomFactor, 2) < previewPanel.MaxZoomFactor;
            zoom100Button.Enabled = !(Math.Round(previewPanel.ZoomFactor, 2) == 1.0);
        }

        private void previewPanel_ZoomFactorChanged(object sender, EventArgs e)
        {
            // The image is repositioned before the combo box is rebuilt for the new factor.
            RepositionPreviewImage();
            ReloadZoomFactor(previewPanel.ZoomFactor);
        }

        private void substrateSizeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_printer != null)
            {
                // The setting is stored only for printer types that use substrates. The zoom is
                // still flagged for re-fitting and the preview is redrawn either way.
                if (_printer.PrinterType != null && !_printer.PrinterType.IgnoreSubstrate)
                {
                    Host.Settings.TabletPreviewSubstrateSize = substrateSizeCheckBox.Checked;
                }
                _needAdjustZoomFactor = true;
                UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrintPreview);
            }
        }

        private void confirmOnFixToolStripSplitButton_ButtonClick(object sender, EventArgs e)
        {
            // Offers every alarm that needs confirmation on fix. A drop-down click below offers
            // only the alarm stored in that item's Tag.
            AlarmLogItemData[] fixItemList = this._alarmData.GetNeedConfirmOnFixAlarmList();
            CheckAndClearAlarmLog(fixItemList);
        }

        private void confirmOnFixToolStripSplitButton_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e != null && e.ClickedItem != null)
            {
                AlarmLogItemData item = e.ClickedItem.Tag as AlarmLogItemData;
                CheckAndClearAlarmLog(new AlarmLogItemData[] { item });
            }

        }

        /// <summary>
        /// Shows the alarm descriptions as a "* " bulleted list, one per line, inside a
        /// confirmation prompt. An empty list shows no prompt and clears nothing.
        /// </summary>
        private void CheckAndClearAlarmLog(AlarmLogItemData[] list)
        {
            List<string> itemList = new List<string>();
            foreach (AlarmLogItemData item in list)
            {
                itemList.Add(item.Description);
            }
            if (itemList.Count > 0)
            {
                string contents = GeneralUtility.ConcatMultiItems(itemList.ToArray(), "* ", "\n", true);
                string message = ThisUtils.GetResourceString("OPERATOR_WARNING_CONFIRMONFIX", contents);
                if (GeneralUtility.YesToPrompt(this, message, false, null))
                {
                    ClearAlarmLog(list);
                }
            }
        }
        /// <summary>
        /// Builds one ClearAlarmLog job per alarm id and hands them all to ExecuteJobs in one
        /// batch. Without a printer, nothing is sent.
        /// </summary>
        private void ClearAlarmLog(AlarmLogItemData[] list)
        {
            if (_printer == null) return;
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            foreach (AlarmLogItemData item in list)
            {
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.ClearAlarmLog, item.Id, null);
                jobList.Add(job);
            }
            ExecuteJobs(jobList);
        }

        private void messageListView_DoubleClick(object sender, EventArgs e)
        {
            // A double-click acts the same as the print message button.
            printMessageButton_Click(sender, e);
        }
    }
}

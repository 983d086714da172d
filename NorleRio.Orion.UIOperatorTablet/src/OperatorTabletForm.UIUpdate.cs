/*
 * Reacts to printer, TCP and FTP connection events and keeps the operator tablet's status bar,
 * home-tab ink gauges, preview image and setting list up to date. Printer connect and disconnect
 * handlers first re-post themselves to the UI thread, then report through SetCommunicationStatus
 * and refresh chosen items through UpdateUIData_PrinterStatus, which calls one refresh method for
 * each flag set. These methods share the form's _printer, _printerInfo, _inkLevelGauges,
 * _headTemperatureLabels and _lastConnectFailureTime fields. The ink gauges are created lazily by
 * RepositionAndShowHideInkLevelGauges, so they must exist before UpdateUIData_InkLevels can set
 * their values.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using C1.Win.C1Gauge;
using IPAddressControlLib;
using C1.Win.C1Chart;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;


namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class OperatorTabletForm : OrionFormBaseWithScanner
    {
        #region Event Handlers

        #region On Printer Connection/Disconnection Event Handler

        /// <summary>
        /// Clears the failure marker, shows the connected image, fills in IP address and port when
        /// a printer is selected, refreshes the serial-number text and reloads printer information.
        /// </summary>
        void PrinterConnection_PrinterConnectedHandler(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the same handler on the UI thread and returns at once; the
                // return stops the rest from running on the calling thread, and the queued call
                // sees InvokeRequired as false.
                BeginInvoke(new EventHandler(PrinterConnection_PrinterConnectedHandler), new object[] { sender, e });
                return;
            }

            // DateTime.MaxValue is the "no failure yet" marker that
            // PrinterConnection_PrinterConnectFailureHandler tests, so a successful connection
            // re-arms the recording of the next failure time.
            _lastConnectFailureTime = DateTime.MaxValue;

            SetCommunicationStatus(IMGKEY_CONNECTED, null, null, false);

            if (_printer != null)
            {
                SetPrinterInfo(PROP_IP_ADDRESS, _printer.IP);
                SetPrinterInfo(PROP_TCP_PORT, _printer.Port);
            }

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrinterSN);
			
			ReloadPrinterInformation();
        }

        /// <summary>
        /// Mirrors the connect handler: marshals to the UI thread, shows the disconnected image and
        /// blanks the stored IP address, so the serial-number refresh at the end shows an empty
        /// address.
        /// </summary>
        void PrinterConnnection_PrinterDisconnectedHandler(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(PrinterConnnection_PrinterDisconnectedHandler), new object[] { sender, e });
                return;
            }

            SetCommunicationStatus(IMGKEY_DISCONNECTED, null, null, false);
            SetPrinterInfo(PROP_IP_ADDRESS, string.Empty);

            // Pending jobs are cancelled because the connection they would use is gone.
            JobQuene_NotifyToCancelAllPendingJobs();

            UpdateUIData_PrinterStatus(UIUpdateFlagEnum.PrinterSN);
        }

        /// <summary>
        /// Only the first failure since the last successful connection is timed: a later failure
        /// finds the field no longer MaxValue and leaves it alone, so two failures five seconds
        /// apart keep the earlier time. This handler touches only the field and is not marshalled.
        /// </summary>
        void PrinterConnection_PrinterConnectFailureHandler(object sender, EventArgs e)
        {
            if (_lastConnectFailureTime == DateTime.MaxValue)
            {
                _lastConnectFailureTime = DateTime.Now;
            }
        }

        #endregion

        #region On TCP connection Event Handler

        /// <summary>
        /// Shows the connecting image with the requesting sub-image and the event's message.
        /// </summary>
        void TcpConnection_TcpConnectingEvent(object sender, TcpConnectionEventArgs e)
        {
            SetCommunicationStatus(IMGKEY_CONNECTING, IMGKEY_REQUESTING, e.UIMessage, false);
        }

        /// <summary>
        /// Any result other than OK is shown with the error sub-image and the error flag; null is
        /// passed for the main image key.
        /// </summary>
        void TcpConnection_TcpConnectCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            string requestingResultSubImgKey = IMGKEY_REQUEST_INFO;
            bool isError = false;
            if (e.Request.ResultType != TcpFtpCommandResultEnum.OK)
            {
                requestingResultSubImgKey = IMGKEY_REQUEST_ERROR;
                isError = true;
            }
            SetCommunicationStatus(null, requestingResultSubImgKey, e.UIMessage, isError);
        }

        #endregion

        #region On TCP request Event handler
        /// <summary>
        /// Commands listed in filterRequestCommands start silently, without a status-bar message.
        /// </summary>
        void TcpConnection_TcpRequestingEvent(object sender, TcpConnectionEventArgs e)
        {
            if (Array.IndexOf(filterRequestCommands, e.Request.Command) >= 0)
                return;
            SetCommunicationStatus(null, IMGKEY_REQUESTING, e.UIMessage, false);
        }

        void TcpConnection_TcpRequestCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            string requestingResultSubImgKey = IMGKEY_REQUEST_INFO;
            bool isError = false;
            // Uses the enum's numeric order: results below OK, or at Timeout and above, are
            // errors, except AlreadyRegistered, which is never treated as an error wherever it
            // falls. OK itself passes the test; Timeout fails it.
            if ((e.Request.ResultType < TcpFtpCommandResultEnum.OK || e.Request.ResultType >= TcpFtpCommandResultEnum.Timeout) && e.Request.ResultType != TcpFtpCommandResultEnum.AlreadyRegistered)
            {
                requestingResultSubImgKey = IMGKEY_REQUEST_ERROR;
                isError = true;
            }
            // Commands in filterRequestCompleteCommands are hidden only when they succeed; a
            // failed one still reaches the status bar.
            if (!isError && Array.IndexOf(filterRequestCompleteCommands, e.Request.Command) >= 0)
                return;
            SetCommunicationStatus(null, requestingResultSubImgKey, e.UIMessage, isError);
        }
        #endregion

        #region On FTP Connection Event Handler

        void FtpConnection_FtpRequestingEvent(object sender, FtpConnectionEventArgs e)
        {
            // Transfers whose message contains the preview image folder followed by "head" are not
            // announced.
            if (e.UIMessage.Contains(NorleRio.Orion.Communication.TcpProtocolBase.PREVIEW_IMAGE_FOLDER + "head"))
                return;
            SetCommunicationStatus(null, IMGKEY_REQUESTING, e.UIMessage, false);
        }

        void FtpConnection_FtpRequestCompletedEvent(object sender, FtpConnectionEventArgs e)
        {
            // Results from Success through Success10 count as success. Anything outside that range is
            // shown as an error.
            bool isError = e.Result < TcpFtpCommandResultEnum.Success || e.Result > TcpFtpCommandResultEnum.Success10;
            // The same preview-head transfers are hidden on success only; a failed one is still
            // shown as an error.
            if (!isError && e.UIMessage.Contains(NorleRio.Orion.Communication.TcpProtocolBase.PREVIEW_IMAGE_FOLDER + "head"))
                return;
            string requestingResultSubImgKey = IMGKEY_REQUEST_INFO;
            if (isError)
                requestingResultSubImgKey = IMGKEY_REQUEST_ERROR;
            SetCommunicationStatus(null, requestingResultSubImgKey, e.UIMessage, isError);
        }
        #endregion

        #endregion

        #region Properties

        public event EventHandler<DataEventArgs> PrintTriggerStatusChangeHanlder;

        #endregion

        #region Methods

        #region Protected Methods
        #region Common

        /// <summary>
        /// Enabled state of the main controls is written only when it differs from mainTabControl's
        /// current state. Every common button except logout and select-printer follows the flag.
        /// </summary>
        private void EnableForm(bool enabled)
        {
            if (mainTabControl.Enabled != enabled)
            {
                mainTabControl.Enabled = enabled;
                tabButtonPanel.Enabled = enabled;
                statusStrip.Enabled = enabled;

                foreach (Control ctrl in commonButtonPanel.Controls)
                {
                    if (ctrl != logoutButton && ctrl != selectPrinterButton)
                    {
                        ctrl.Enabled = enabled;
                    }
                }
            }

            // When enabling, logout and select-printer are always enabled; when disabling, they
            // stay usable only while no printer is selected.
            if (enabled)
            {
                logoutButton.Enabled = true;
                selectPrinterButton.Enabled = true;
            }
            else
            {
                logoutButton.Enabled = _printer == null;
                selectPrinterButton.Enabled = _printer == null;
            }
        }

        /// <summary>
        /// Resets the cursor and cancels queued jobs before closing.
        /// </summary>
        private void CloseForm()
        {
            Cursor = Cursors.Default;

            JobQuene_NotifyToCancelAllPendingJobs();

            // The flag is set before Close so it already reads true while Close raises the form's
            // closing events.
            _programmaticallyClose = true;
            Close();
        }

        /// <summary>
        /// A null printer yields an empty array. Each supported setting name is turned into
        /// "OpMode_" plus its upper-cased form; if that names a UserFeatureEnum member whose
        /// feature is off, the setting is dropped. Names with no matching member are kept.
        /// Enum.TryParse here is case-sensitive, so "dbserver" is looked up as "OpMode_DBSERVER"
        /// exactly.
        /// </summary>
        protected string[] GetUserAllowedSettings(PrinterModel printer)
        {
            IList<string> allowedSettings = new List<string>();
            if(printer != null)
                allowedSettings = printer.GetSupportedSettings();

            List<string> ret = new List<string>();
            UserFeatureEnum enumFeature;
            foreach (string setting in allowedSettings)
            {
                if (Enum.TryParse<UserFeatureEnum>("OpMode_" + setting.ToUpperInvariant(), out enumFeature))
                {
                    if (!Host.IsUserFeatureEnabled(enumFeature))
                    {
                        continue;
                    }
                }
                ret.Add(setting);
            }

            return ret.ToArray();
        }
        #endregion

        #region Initialize UI

        /// <summary>
        /// Applies user-feature and host-setting visibility to buttons and menu items, then
        /// rebuilds the setting icons and list from GetUserAllowedSettings. New, edit and delete
        /// message items all need TabletShowDeleteButton in addition to their own feature.
        /// </summary>
        protected void InitializeUI()
        {
            // visible for delete message button
            deleteMessageButton.Visible = Host.Settings.TabletShowDeleteButton
                                        && Host.IsUserFeatureEnabled(UserFeatureEnum.Tablet_MessageDelete);

            messageRadioButton.Enabled = Host.IsUserFeatureEnabled(UserFeatureEnum.Tablet_MessageTab);

            counterInfoButton.Visible = Host.Settings.OpModeTrackCounter != OpModeTrackCounterEnum.None 
                                        && Host.IsUserFeatureEnabled(UserFeatureEnum.Tablet_CounterInfoButton);

            // visible editing message buttons
            newMessageToolStripMenuItem.Visible = Host.Settings.TabletShowDeleteButton
                                        && Host.IsUserFeatureEnabled(UserFeatureEnum.Tablet_MessageNew);
            editMessageToolStripMenuItem.Visible = Host.Settings.TabletShowDeleteButton
                                        && Host.IsUserFeatureEnabled(UserFeatureEnum.Tablet_MessageEdit);
            deleteMessageToolStripMenuItem.Visible = Host.Settings.TabletShowDeleteButton
                                        && Host.IsUserFeatureEnabled(UserFeatureEnum.Tablet_MessageDelete);

            string[] allowedSettings = GetUserAllowedSettings(_printer);

            // With no allowed settings, as always with no printer, the setting tab button is
            // hidden.
            settingRadioButton.Visible = allowedSettings.Length > 0;

            // load setting images
            Image img = null;
            // Icons are keyed by the setting string as returned; the fallback icon is stored under
            // "default".
            settingImageList.Images.Clear();
            for (int index = 0; index < allowedSettings.Length; ++index)
            {
                // load setting image list
                img = ThisUtils.GetResourceImage("settingicon_" + allowedSettings[index].ToLowerInvariant());
                if (img != null)
                {
                    settingImageList.Images.Add(allowedSettings[index], img);
                }
            }
            // default image in resource
            img = ThisUtils.GetResourceImage("settingicon");
            if (img != null)
                settingImageList.Images.Add("default", img);

            // load setting items
            settingListView.BeginUpdate();
            settingListView.Items.Clear();
            bool enableSetting = false;
            for (int index = 0; index < allowedSettings.Length; ++index)
            {
                // Upper-cased here, so the DBServer test below and the item's Tag both use the
                // upper-cased name.
                string expandString = allowedSettings[index].ToUpperInvariant();
                enableSetting = true;
                // additional feature checking here
                if (expandString.Equals("DBServer", StringComparison.OrdinalIgnoreCase))
                {
                    // _printer is dereferenced safely here: a null printer gives an empty settings
                    // array, so this loop never runs.
                    enableSetting = _printer.IsFeatureSupported(PrinterFeatureEnum.Messages_Source_DBSync);
                }

                if (enableSetting)
                {
                    string expandValue = GetSettingTitle(expandString);
                    ListViewItem lvi = new ListViewItem(expandValue);
                    // Items whose name has no icon key fall back to the "default" image.
                    if(settingImageList.Images.Keys.Contains(expandString))
                        lvi.ImageKey = expandString;
                    else    // default
                        lvi.ImageKey = "default";

                    lvi.Tag = expandString;
                    settingListView.Items.Add(lvi);
                }
            }
            settingListView.EndUpdate();

            UpdateSubstarteSizeStatus();

            // The operator-mode indicator is shown only for a printer that reports that feature.
            operatorModeToolStripStatusLabel.Visible = (_printer != null && _printer.IsFeatureSupported(PrinterFeatureEnum.PrinterStatus_OpMode));
        }
        #endregion

        /// <summary>
        /// Shows the information dialog modally with the current printer and its info; does nothing
        /// when no printer is selected, and the using block disposes the dialog.
        /// </summary>
        void ShowPrinterInformation()
        {
            if (_printer != null)
            {
                using (InformationForm form = new InformationForm())
                {
                    form.Initialize(_printer, _printerInfo);
                    form.ShowDialog(this);
                    form.Close();
                }
            }
        }

        /// <summary>
        /// Sizes the picture box to the image times the panel's zoom factor and centres it on any
        /// axis where it is smaller than the panel. The +2 leaves room for the single-pixel border.
        /// Example: a 400×300 image at zoom 0.5 gives 200×150 and a 202×152 box; in a 500-wide
        /// panel xx is (500−202)/2 = 149.
        /// </summary>
        private void RepositionPreviewImage()
        {
            Image img = previewPictureBox.Image;
            if (img != null)
            {
                _previewZoomFactor = previewPanel.ZoomFactor;
                int newWidth = (int)Math.Round((double)(img.Width * _previewZoomFactor), 0);
                int newHeight = (int)Math.Round((double)(img.Height * _previewZoomFactor), 0);

                // A scaled side under 8 pixels collapses to 1.
                if (newWidth < 8) newWidth = 1; 
                if (newHeight < 8) newHeight = 1;
                previewPictureBox.Size = new Size(newWidth + 2, newHeight + 2);

                int xx = 0;
                int yy = 0;
                if (newWidth < previewPanel.ClientSize.Width)
                    xx = (previewPanel.ClientSize.Width - previewPictureBox.Size.Width) / 2;
                if (newHeight < previewPanel.ClientSize.Height)
                    yy = (previewPanel.ClientSize.Height - previewPictureBox.Size.Height) / 2;
                // AutoScrollPosition is added so the position stays correct when the panel is
                // scrolled.
                previewPictureBox.Location = new Point(xx + previewPanel.AutoScrollPosition.X, yy + previewPanel.AutoScrollPosition.Y);

                previewPictureBox.BorderStyle = BorderStyle.FixedSingle;
            }
            zoomPanel.Visible = previewPictureBox.Image != null;
        }

        /// <summary>
        /// Decides how many gauges to show, creates them once if needed, then lays them out in a
        /// grid inside the home table row. Ink levels are shown unless the first printhead's type
        /// says it has none; head temperature is shown when the printer has a temperature limit.
        /// </summary>
        private void RepositionAndShowHideInkLevelGauges()
        {
            bool showInkLevel = true;
            bool showHeadTemperature = false;
            PrinterTypeModel printerType = null;
            PrintheadTypeModel pht = null;
            if (_printer != null)
            {
                printerType = _printer.PrinterType;
                pht = _printer.Printheads[0].GetPrintheadType();
                if (pht != null)
                {
                    showInkLevel = pht.SupportInkLevel;
                }
                if (_printer.GetHeadTemperatureLimit() != null)
                {
                    showHeadTemperature = true;
                }
            }

            int numberOfHeads = _connectedHeadCount;
            string rfidChipMode;
            if (printerType != null)
            {
                if (printerType.IsCIJPrinter())
                {
                    // CIJ printers always get two gauge slots, whatever _connectedHeadCount says.
                    numberOfHeads = 2;
                }
                
                rfidChipMode = GetPrinterInfo(PROP_CIJ_RFID_CHIP_MODE);
                // Gauges are built only when none exist yet, and for a CIJ printer only once an
                // RFID chip mode has been reported.
                if (_inkLevelGauges.Count == 0 && (!printerType.IsCIJPrinter() || rfidChipMode != string.Empty))
                {
                    _inkLevelGaugeManager.CreateInkLevelGauge(printerType, numberOfHeads, rfidChipMode, showHeadTemperature, inkLevelPanel, _inkLevelGauges, _headTemperatureLabels);
                }
            }
            if (_inkLevelGauges.Count == 0)
                return;

            for (int index = 0; index < _inkLevelGauges.Count; ++index)
            {
                // Gauges beyond the head count are hidden.
                _inkLevelGauges[index].Visible = index < numberOfHeads ? showInkLevel : false;
            }

            HorizontalAlignment inkLevelPanelAligment = _inkLevelGaugeManager.GetGaugeAlignment(printerType);
            int inkLevelPanelSpace = 0;
            if (inkLevelPanelAligment != HorizontalAlignment.Center)
                inkLevelPanelSpace = _inkLevelGaugeManager.GetGaugeSpace(printerType, 20);
            int gaugeWithSpace = _inkLevelGauges[0].Width + inkLevelPanelSpace;
            int gaugeHeight = _inkLevelGauges[0].Height;

            // Columns are the usable width divided by gauge width plus spacing, at least 1 and at
            // most the head count; rows round up. Example: width 900, zoom panel 100, space 10,
            // gauge 120 → (900−100−10)/130 = 6 columns; 7 heads give (7+5)/6 = 2 rows.
            int columns = (homeTableLayoutPanel.ClientSize.Width - zoomPanel.Width - inkLevelPanelSpace) / gaugeWithSpace;
            if (columns <= 0) columns = 1;
            if (numberOfHeads > 0 && numberOfHeads < columns) columns = numberOfHeads;
            int rows = (numberOfHeads + columns - 1) / columns;
            int inkLevelPanelRow = homeTableLayoutPanel.GetRow(inkLevelPanel);
            int inkLevelPanelHeight = gaugeHeight * rows;
            // The row is kept tall enough to reach below the substrate-size check box.
            if (inkLevelPanelHeight < substrateSizeCheckBox.Bottom + 1) inkLevelPanelHeight = substrateSizeCheckBox.Bottom + 1;
            // The row height is written only when it differs from the current value.
            if (homeTableLayoutPanel.RowStyles[inkLevelPanelRow].Height != inkLevelPanelHeight)
            {
                homeTableLayoutPanel.RowStyles[inkLevelPanelRow].Height = inkLevelPanelHeight;
            }

            int xOffset = inkLevelPanelSpace;
            int yOffset = 0;
            // When the minimum height exceeds the rows of gauges, they are shifted down by half
            // the spare height of one gauge.
            if (inkLevelPanelHeight > gaugeHeight * rows)
                yOffset = (inkLevelPanelHeight - gaugeHeight) / 2;

            int gaugeSpace, rowN, colN;
            if (numberOfHeads > 0)
            {
                if (inkLevelPanelAligment == HorizontalAlignment.Center)
                {
                    // Centred layout spreads equal gaps over columns+1 slots, leaving one and a
                    // half zoom-panel widths free; a negative gap is clamped to 0.
                    gaugeSpace = (inkLevelPanel.Width - zoomPanel.Width - zoomPanel.Width / 2 - columns * gaugeWithSpace) / (columns + 1);
                    if (gaugeSpace < 0) gaugeSpace = 0;
                    for (int index = 0; index < numberOfHeads; ++index)
                    {
                        rowN = index / columns;
                        colN = index % columns;
                        _inkLevelGauges[index].Location = new Point((gaugeSpace + gaugeWithSpace) * colN + gaugeSpace, yOffset + gaugeHeight * rowN);
                    }
                }
                else if (inkLevelPanelAligment == HorizontalAlignment.Left)
                {
                    for (int index = 0; index < numberOfHeads; ++index)
                    {
                        rowN = index / columns;
                        colN = index % columns;
                        _inkLevelGauges[index].Location = new Point(xOffset + gaugeWithSpace * colN, yOffset + gaugeHeight * rowN);
                    }
                }
                else
                {
                    // Right-aligned layout ends the last column xOffset plus the zoom panel's
                    // width from the table's right edge.
                    for (int index = 0; index < numberOfHeads; ++index)
                    {
                        rowN = index / columns;
                        colN = index % columns;
                        _inkLevelGauges[index].Location = new Point(homeTableLayoutPanel.ClientSize.Width - zoomPanel.Width - xOffset - gaugeWithSpace * (columns - colN), yOffset + gaugeHeight * rowN);
                    }
                }

                // Each temperature label sits 3 pixels in from its gauge's top-right corner.
                for (int index = 0; index < numberOfHeads; ++index)
                {
                    if (index < _headTemperatureLabels.Count)
                    {
                        _headTemperatureLabels[index].Location = new Point(_inkLevelGauges[index].Right - _headTemperatureLabels[index].Width - 3, _inkLevelGauges[index].Top + 3);
                    }
                }
            }
        }

        /// <summary>
        /// Calls one refresh per set flag, in this fixed order; for example PrinterSN|AlarmData
        /// runs only those two. An exception in any refresh is swallowed and skips the ones after
        /// it in this call.
        /// </summary>
        protected void UpdateUIData_PrinterStatus(UIUpdateFlagEnum flags)
        {
            try
            {
                if (flags.HasFlag(UIUpdateFlagEnum.PrinterTime))
                    UpdateUIData_PrinterTime();

                if (flags.HasFlag(UIUpdateFlagEnum.PrintingMessage))
                    UpdateUIData_PrintingMessage();

                if (flags.HasFlag(UIUpdateFlagEnum.ProductionCounter))
                    UpdateUIData_ProductionCounter();

                if (flags.HasFlag(UIUpdateFlagEnum.InkLevels))
                    UpdateUIData_InkLevels();

                if (flags.HasFlag(UIUpdateFlagEnum.UserDataButton))
                    UpdateUIData_UserData();

                if (flags.HasFlag(UIUpdateFlagEnum.PrintTriggerStatus))
                    UpdateUIData_PrintTriggerStatus();

                if (flags.HasFlag(UIUpdateFlagEnum.CurrentPrintingInMessageList))
                    UpdateUIData_SetCurrentPrintingMessage();

                if (flags.HasFlag(UIUpdateFlagEnum.PrintPreview))
                    UpdateUIData_PrintPreviewImage();

                if (flags.HasFlag(UIUpdateFlagEnum.NetIFType))
                    UpdateUIData_NetIFType();

                if (flags.HasFlag(UIUpdateFlagEnum.PrinterSN))
                    UpdateUIData_PrinterSN();

                if (flags.HasFlag(UIUpdateFlagEnum.AlarmData))
                    UpdateUIData_AlarmData();

                if (flags.HasFlag(UIUpdateFlagEnum.NeedConfirmOnFixAlarm))
                    UpdateUIData_NeedConfirmOnFixAlarm();

                if (flags.HasFlag(UIUpdateFlagEnum.HeadTemperature))
                    UpdateUIData_HeadTemperature();

                if (flags.HasFlag(UIUpdateFlagEnum.PrinterOperatorMode))
                    UpdateUIData_OpMode();

                if (flags.HasFlag(UIUpdateFlagEnum.SpitMode))
                    UpdateUIData_SpitMode();

            }
            catch
            {
            }
        }

        protected void UpdateUIData_PrinterTime()
        {
            // Printer time is the local clock shifted by the stored offset in seconds; with no
            // offset the local time is shown, as long time over short date.
            double timeDiff = _printerInfo.GetDoubleProperty(PROP_PRINTER_TIME_OFFSET, 0.0);
            DateTime time = DateTime.Now.AddSeconds(timeDiff);
            datetimeToolStripStatusLabel.Text = time.ToString("T", Application.CurrentCulture.DateTimeFormat)
                                                + "\n\r" + time.ToString("d", Application.CurrentCulture.DateTimeFormat);
        }

        protected void UpdateUIData_PrintingMessage()
        {
            string msgName = GetPrintingMessage();
            messageLabel.Text = ThisUtils.GetResourceString("OPERATOR_MESSAGE_NAME", msgName);
        }

        protected void UpdateUIData_ProductionCounter()
        {
            // A missing counter shows as 0.
            int value = _printerInfo.GetIntProperty(PROP_PRODUCTION_COUNTER, 0);
            UpdateUIData_ProductionCounter(value);
        }

        protected void UpdateUIData_ProductionCounter(int value)
        {
            prodCounterLabel.Text = ThisUtils.GetResourceString("OPERATOR_PRODUCTION_COUNTER", value);
        }

        protected void UpdateUIData_InkLevels()
        {
            // Unparsable data (a null array) leaves the gauges untouched; otherwise gauges are
            // created first if none exist.
            string innkLevelDatas = GetPrinterInfo(PROP_INK_LEVELS);

            float[] inkLevelData = PrinterConnectionModel.PrinterStatusData.ParseInkLevelData(innkLevelDatas);

            int val;
            Color valColor = SystemColors.ControlText;
            if (inkLevelData != null)
            {
                if (_inkLevelGauges.Count == 0)
                {
                    RepositionAndShowHideInkLevelGauges();
                }
                for (int index = 0; index < _inkLevelGauges.Count; ++index)
                {
                    if (index < inkLevelData.Length)
                    {
                        // Values are rounded with Math.Round's default midpoint-to-even rule, so
                        // 42.6 shows 43 and 42.5 shows 42; gauges without a value get 0.
                        val = (int)Math.Round(inkLevelData[index], 0);
                    }
                    else
                    {
                        val = 0;
                    }
                    _inkLevelGaugeManager.SetInkLevelValue(_inkLevelGauges[index], _printer.PrinterType, index, val);
                }
            }
        }

        protected void UpdateUIData_OpMode()
        {
            // Off is used when there is no printer or connection; only TemporaryOn and
            // PersistentOn get their own images.
            PrinterOperatorModeEnum mode = PrinterOperatorModeEnum.Off;
            if (_printer != null && _printer.PrinterConnection != null)
                mode = _printer.PrinterConnection.StatusData.PrinterOperatorMode;
            if (mode == PrinterOperatorModeEnum.TemporaryOn)
                operatorModeToolStripStatusLabel.Image = ThisUtils.GetResourceImage("status_opmode_on");
            else if (mode == PrinterOperatorModeEnum.PersistentOn)
                operatorModeToolStripStatusLabel.Image = ThisUtils.GetResourceImage("status_opmode_persistent");
            else
                operatorModeToolStripStatusLabel.Image = ThisUtils.GetResourceImage("status_opmode_off");
        }

        protected void UpdateUIData_SpitMode()
        {
            string spitMode = null;
            if (_printer != null && _printer.PrinterConnection != null)
            {
                spitMode = _printer.PrinterConnection.StatusData.SpitMode;
                // Null, empty, or a value starting with "0" count as spit mode off and clear the
                // image.
                if (String.IsNullOrEmpty(spitMode) || spitMode.StartsWith("0"))
                    spitMode = null;
            }
            if (spitMode == null)
                spitModeToolStripStatusLabel.Image = null;
            else
                spitModeToolStripStatusLabel.Image = ThisUtils.GetResourceImage("status_spit_on");
        }

        protected void UpdateUIData_NetIFType()
        {
            string netType = GetPrinterInfo(PROP_NET_IFTYPE);
            // Interface type is compared case-insensitively; anything other than WIFI or ETH
            // clears the image.
            if (netType.Equals("WIFI", StringComparison.OrdinalIgnoreCase))
                networkToolStripStatusLabel.Image = ThisUtils.GetResourceImage("status_connection_wifi");
            else if (netType.Equals("ETH", StringComparison.OrdinalIgnoreCase))
                networkToolStripStatusLabel.Image = ThisUtils.GetResourceImage("status_connection_ethernet");
            else
                networkToolStripStatusLabel.Image = null;
        }

        protected void UpdateUIData_PrinterSN()
        {
            string ip = GetPrinterInfo(PROP_IP_ADDRESS);
            // Without a printer the serial line is ten spaces.
            string sn = _printer != null ? _printer.SerialNo : new string(' ', 10);
            string displayName = _printer != null ? _printer.DisplayInfoName : string.Empty;

            string text =  string.Format("{0}\r\n{1}", ip, sn);
            printerSNStripStatusLabel.Text = text;

            // The info label reads "name @ip"; with no IP the trailing "@" is cut, and with
            // neither name nor IP " @" trims to "@" and becomes empty.
            text = string.Format("{0} @{1}", displayName, ip).Trim();
            if (text.EndsWith("@"))
                text = text.Substring(0, text.Length - 1);
            printerInfoLabel.Text = text;
        }

        protected void UpdateUIData_AlarmData()
        {
            // Shows at most one pending alarm per call, as an error with the "alarmdata"
            // sub-image.
            AlarmLogItemData logItem = _alarmData.GetNext();
            if (logItem != null)
            {
                SetCommunicationStatus(null, "alarmdata", logItem.Description, true);
            }
        }

        /// <summary>
        /// Hidden when the printer lacks the confirm-on-fix feature. Otherwise the drop-down is
        /// rebuilt only if the alarm count changed or an existing item no longer matches any
        /// current alarm by Id and Parameter.
        /// </summary>
        protected void UpdateUIData_NeedConfirmOnFixAlarm()
        {
            if (_printer == null || !_printer.IsFeatureSupported(PrinterFeatureEnum.PrinterStatus_ConfirmOnFixAlarm))
            {
                confirmOnFixToolStripSplitButton.Visible = false;
            }
            else
            {
                AlarmLogItemData[] items = _alarmData.GetNeedConfirmOnFixAlarmList();
                bool changed = (items.Length != confirmOnFixToolStripSplitButton.DropDownItems.Count);
                if (!changed)
                {
                    bool remain;
                    AlarmLogItemData alarmLogItem;
                    foreach (ToolStripItem tsi in confirmOnFixToolStripSplitButton.DropDownItems)
                    {
                        remain = false;
                        alarmLogItem = tsi.Tag as AlarmLogItemData;
                        foreach (AlarmLogItemData item in items)
                        {
                            if (alarmLogItem.Id == item.Id && alarmLogItem.Parameter == item.Parameter)
                                remain = true;
                        }
                        if (!remain)
                        {
                            changed = true;
                            break;
                        }
                    }
                }
                if (changed)
                {
                    confirmOnFixToolStripSplitButton.DropDownItems.Clear();
                    ToolStripItem tsi;
                    foreach (AlarmLogItemData item in items)
                    {
                        tsi = confirmOnFixToolStripSplitButton.DropDownItems.Add(item.Name);
                        tsi.Tag = item;
                        confirmOnFixToolStripSplitButton.DropDownItems.Add(tsi);
                    }
                    // The button is visible only with items; the drop-down arrow gets width 16
                    // only when there is more than one item.
                    confirmOnFixToolStripSplitButton.Visible = confirmOnFixToolStripSplitButton.DropDownItems.Count > 0;
                    confirmOnFixToolStripSplitButton.DropDownButtonWidth = confirmOnFixToolStripSplitButton.DropDownItems.Count > 1 ? 16 : 0;
                    
                }
            }
        }

        protected void UpdateUIData_HeadTemperature()
        {
            // Refreshes the temperature labels from the stored head temperature text, empty when
            // none has been reported.
            if (_headTemperatureLabels != null && _printer != null)
            {
                string temperature = _printerInfo.GetProperty(PROP_HEAD_TEMPERATURE, string.Empty);
                _inkLevelGaugeManager.SetLabelData_HeadTemperature(_printer, _inkLevelGauges, _headTemperatureLabels,
                                                                    temperature);
            }
        }

        protected void UpdateUIData_UserData()
        {
            // The button appears only when the current message uses user data, and is enabled only
            // if the user has the user-data feature.
            userDataButton.Visible = _printerInfo.GetBoolProperty(PROP_IS_USERDATA_MESSAGE, false);
            userDataButton.Enabled = Host.IsUserFeatureEnabled(UserFeatureEnum.Tablet_UserDataButton);
        }
        #endregion
        #endregion
    }
}

/*
 * Shows a live status tile for each monitored printer and lets the operator act on the printers
 * whose tiles are checked. On load, InitializeData builds a PrinterStatusModel for each saved
 * printer ID, and InitializeUI embeds one PrinterMonitorForm per status in the flow panel; both
 * dictionaries are keyed by the same PrinterModel. Once the form is shown, a timer starts a
 * BackgroundWorker that calls CheckAndUpdateStatus on each status, and a flag keeps these passes
 * from overlapping. Toolbar buttons gather the checked printers through GetCheckedPrinterStatus,
 * ask for confirmation and then act on each one, while the zoom buttons rescale the panel font and
 * the tile size. Closing restores the connection setting changed in Shown, saves the zoom and
 * disposes every tile and status.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterMonitorListForm : OrionFormBase
    {
        /// <summary>
        /// Folder from Host.GetTempFolder, handed to every PrinterStatusModel created in
        /// InitializeData.
        /// </summary>
        private string _tempFolder;
        /// <summary>
        /// Filled only in InitializeData; GetCheckedPrinterStatus looks up entries here using keys
        /// taken from _monitorList, so both dictionaries must hold the same printers.
        /// </summary>
        private Dictionary<PrinterModel, PrinterStatusModel> _printStatusList = new Dictionary<PrinterModel, PrinterStatusModel>();
        /// <summary>
        /// One embedded tile per entry of _printStatusList, added in InitializeUI under the same
        /// key.
        /// </summary>
        private Dictionary<PrinterModel, PrinterMonitorForm> _monitorList = new Dictionary<PrinterModel, PrinterMonitorForm>();
        /// <summary>
        /// Size of the first tile created, taken at the form's base font; ScaleMonitorWindowSize
        /// multiplies it to size every tile.
        /// </summary>
        private System.Drawing.Size _originalMonitorSize = System.Drawing.Size.Empty;
        /// <summary>
        /// Value returned when Shown turns off the connection-initialize error message; FormClosed
        /// passes it back to restore the earlier setting.
        /// </summary>
        private bool _oldConnInitErrorStatus = false;
        /// <summary>
        /// Created on the first timer tick and reused for every later pass.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _updateStatusBackgroundWorker = null;
        /// <summary>
        /// Set when a status pass starts and cleared in RunWorkerCompleted, so timer ticks that
        /// arrive while a pass is still running do nothing.
        /// </summary>
        private bool _isUpdateStatusRunning = false;

        /// <summary>
        /// Zoom limits that UpdateControlStatus checks to enable the zoom buttons;
        /// ScaleMonitorWindowSize lowers the maximum or raises the minimum to the current size when
        /// a step would go past 40 or below 4.
        /// </summary>
        private float _maxFontSize = 45.0f;
        private float _minFontSize = 3.5f;

        public PrinterMonitorListForm()
        {
            InitializeComponent();

            _rememberFormLocation = true;
        }

        #region UI events
        /// <summary>
        /// The data must exist before the UI, because InitializeUI builds one tile per entry that
        /// InitializeData added.
        /// </summary>
        private void PrinterMonitorListForm_Load(object sender, EventArgs e)
        {
            InitializeData();
            InitializeUI();
        }

        private void PrinterMonitorListForm_Shown(object sender, EventArgs e)
        {
            // Keeps the earlier setting so FormClosed can put it back.
            _oldConnInitErrorStatus = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(false);

            // update the UI
            UpdateControlStatus();

            // kick off the timer
            mainTimer.Enabled = true;
        }

        /// <summary>
        /// Runs the teardown in reverse order of setup: restore the setting, store the zoom, then
        /// close and dispose every tile before disposing the status models they show.
        /// </summary>
        private void PrinterMonitorListForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(_oldConnInitErrorStatus);
            // Stores the panel font size, which InitializeUI passes to ScaleMonitorWindowSize next
            // time; a value outside 4 to 40 leaves the zoom unapplied.
            Host.Settings.OpModePrintersMonitorFontSize = printersFlowLayoutPanel.Font.Size; // save the current zoom level

            foreach (PrinterMonitorForm monitor in _monitorList.Values)
            {
                monitor.Close();
                monitor.Dispose();
            }
            foreach (PrinterStatusModel status in _printStatusList.Values)
            {
                status.Dispose();
            }
        }

        /// <summary>
        /// Disables the whole form during the refresh so no other button can run, and the finally
        /// block turns it back on even if the refresh throws.
        /// </summary>
        private void refreshToolStripButton_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                // The returned list is not used here; the call is made only to refresh the
                // manager's printer data before each status is refreshed.
                Host.PrinterManagerInstance.GetOnlinePrintersList(true /*addPrinterIfGetConfigFailed*/);
                foreach (KeyValuePair<PrinterModel, PrinterStatusModel> s in _printStatusList)
                {
                    s.Value.Refresh();
                }
            }
            catch (Exception ex)
            {
                // An exception with an empty message is dropped without showing anything.
                if (!string.IsNullOrEmpty(ex.Message))
                    GeneralUtility.ShowError(this, ex.Message);
            }
            finally
            {
                this.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Unlike start, stop and sync, an empty selection here returns without an error message.
        /// </summary>
        private void setOpModetoolStripButton_Click(object sender, EventArgs e)
        {
            List<PrinterStatusModel> statusList = GetCheckedPrinterStatus();
            if (statusList.Count == 0)
                return;

            // Pre-selected in the dialog; after the dialog it holds either the chosen mode or -1
            // when the dialog was cancelled.
            PrinterOperatorModeEnum newOpModeStatus = PrinterOperatorModeEnum.ON_AT_OPERATION_MODE;
            List<PrinterModel> printerList;
            using (SelectPrinterOperatorModeForm form = new SelectPrinterOperatorModeForm())
            {
                printerList = new List<PrinterModel>(); 
                foreach(PrinterStatusModel status in statusList)
                {
                    printerList.Add(status.Printer);
                }

                form.Font = new System.Drawing.Font(form.Font.FontFamily, 10);
                form.SetData(newOpModeStatus);
                if (form.SelectDataUI(this, printerList))
                {
                    newOpModeStatus = (PrinterOperatorModeEnum)form.GetData();
                }
                else
                {
                    // -1 acts as the cancel marker that the check below tests.
                    newOpModeStatus = (PrinterOperatorModeEnum)(-1);
                }
            }

            if (newOpModeStatus != (PrinterOperatorModeEnum)(-1))
            {
                // The confirmation text includes the display string of the chosen mode.
                string s = ThisUtils.GetResourceString("PNMLIST_PROMPT_SETOPMODE", PrinterStatusModel.GetOperatorModeStatusString(newOpModeStatus));
                if (GeneralUtility.YesToPrompt(this, s))
                {
                    foreach (PrinterStatusModel status in statusList)
                    {
                        status.SetPrinterOpMode(newOpModeStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on checked tiles: it shows an error when none are checked, asks for
        /// confirmation, then calls StartStopPrinting(true) on each selected status.
        /// </summary>
        private void startPrintToolStripButton_Click(object sender, EventArgs e)
        {
            List<PrinterStatusModel> statusList = GetCheckedPrinterStatus();
            if (statusList.Count == 0)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PNMLIST_ERROR_SELECTTOSTARTPRINTING"));
                return;
            }

            if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_STARTPRINTING")))
                return;

            foreach (PrinterStatusModel status in statusList)
            {
                status.StartStopPrinting(true);
            }
        }

        /// <summary>
        /// Same flow as starting, but passes false to StartStopPrinting.
        /// </summary>
        private void stopPrintToolStripButton_Click(object sender, EventArgs e)
        {
            List<PrinterStatusModel> statusList = GetCheckedPrinterStatus();
            if (statusList.Count == 0)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PNMLIST_ERROR_SELECTTOSTOPPRINTING")); 
                return;
            }

            if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_STOPPRINTING")))
                return;

            foreach (PrinterStatusModel status in statusList)
            {
                status.StartStopPrinting(false);
            }
        }

        /// <summary>
        /// Same flow as starting, calling SyncTime on each checked printer.
        /// </summary>
        private void syncDateTimeToolStripButton_Click(object sender, EventArgs e)
        {
            List<PrinterStatusModel> statusList = GetCheckedPrinterStatus();
            if (statusList.Count == 0)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PNMLIST_ERROR_SYNCTIME"));
                return;
            }

            if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_SYNCTIME")))
                return;

            foreach (PrinterStatusModel status in statusList)
            {
                status.SyncTime();
            }
        }

        /// <summary>
        /// Gets a file path and an overwrite flag from PrinterAutoDataForm, confirms with the path
        /// shown, then generates one set of send tasks for the checked printers and runs them in a
        /// PrinterTasksMonitorForm.
        /// </summary>
        private void autoDataToolStripButton_Click(object sender, EventArgs e)
        {
            List<PrinterStatusModel> statusList = GetCheckedPrinterStatus();
            if (statusList.Count == 0)
                return;

            List<PrinterModel> printerList = new List<PrinterModel>();
            foreach (PrinterStatusModel status in statusList)
            {
                printerList.Add(status.Printer);
            }
            
            string autoDataPath;
            bool forceOverwriteAutoDataOnPrinter = false;
            using (PrinterAutoDataForm autoDataForm = new PrinterAutoDataForm())
            {
                autoDataForm.Font = new System.Drawing.Font(Font.FontFamily, 10);
                // Cancelling the dialog ends the action before anything is sent.
                if (autoDataForm.ShowDialog(this) != DialogResult.OK)
                    return;

                autoDataPath = autoDataForm.GetData(out forceOverwriteAutoDataOnPrinter);
            }

           if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PNMLIST_PROMPT_SENDAUTODATA", autoDataPath)))
            {
                using (PrinterTasksMonitorForm ptMonitorForm = new PrinterTasksMonitorForm())
                {
                    IList<PrinterConnectionModel.PrinterTaskItem> ptItems =
                        PrinterTasksGenerator.GenerateSendAutoDataPrinterTasks(printerList, autoDataPath, forceOverwriteAutoDataOnPrinter, ptMonitorForm);
                    // If generation returns null or Initialize fails, the task window is not shown
                    // and nothing is run from it.
                    if (ptItems != null && ptMonitorForm.Initialize(ThisUtils.GetResourceString("PNMLIST_TITLE_SENDAUTODATA"), ptItems, true))
                    {
                        ptMonitorForm.ShowUI(this);
                    }

                    ptMonitorForm.Close();
                }
            }
        }

        /// <summary>
        /// Setting IsChecked on each tile is expected to raise MonitorCheckStatusChanged, which
        /// updates the buttons through UpdateControlStatus.
        /// </summary>
        private void selectAllToolStripButton_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<PrinterModel, PrinterMonitorForm> m in _monitorList)
            {
                m.Value.IsChecked = true; 
            }
        }

        private void selectNoneToolStripButton_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<PrinterModel, PrinterMonitorForm> m in _monitorList)
            {
                m.Value.IsChecked = false;
            }
        }

        /// <summary>
        /// Each step multiplies the size by 1.1 and rounds to one decimal, for example 10 becomes
        /// 11.0.
        /// </summary>
        private void zoomInToolStripButton_Click(object sender, EventArgs e)
        {
            float newFontSize = (float)Math.Round(GetCurrentPanelFontSize() * 1.1f, 1);
            ScaleMonitorWindowSize(newFontSize);
        }

        private void zoomOutToolStripButton_Click(object sender, EventArgs e)
        {
            // Dividing by 1.1 is not exactly the reverse of zooming in after rounding: 11.0 goes
            // back to 10.0, but 10 goes down to 9.1.
            float newFontSize = (float)Math.Round(GetCurrentPanelFontSize() / 1.1f, 1);
            ScaleMonitorWindowSize(newFontSize);
        }

        private void zoomOriginalToolStripButton_Click(object sender, EventArgs e)
        {
            // Zero tells ScaleMonitorWindowSize to use the form's own font size, which clears the
            // panel font.
            ScaleMonitorWindowSize(0);
        }

        /// <summary>
        /// Clears MonitorActivated on every tile except the sender, so at most the sender keeps it;
        /// if the sender is not a PrinterMonitorForm, every tile is cleared.
        /// </summary>
        private void monitor_MonitorActivatedHandler(object sender, EventArgs e)
        {
            PrinterMonitorForm incomingMonitor = sender as PrinterMonitorForm;
            foreach (KeyValuePair<PrinterModel, PrinterMonitorForm> m in _monitorList)
            {
                if (m.Value.MonitorActivated && m.Value != incomingMonitor)
                {
                    m.Value.MonitorActivated = false;
                }
            }
        }

        /// <summary>
        /// Checking or unchecking a tile changes which toolbar actions are allowed.
        /// </summary>
        private void monitor_MonitorCheckStatusChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// Fires every 2000 ms after Shown enables the timer.
        /// </summary>
        private void mainTimer_Tick(object sender, EventArgs e)
        {
            UpdatePrinterStatusData();
        }
        #endregion

        #region background worker to update printer status
        /// <summary>
        /// Both the flag and IsBusy are checked, so a tick never starts a second pass while one is
        /// running.
        /// </summary>
        private void UpdatePrinterStatusData()
        {
            if (_isUpdateStatusRunning)
                return;

            _isUpdateStatusRunning = true;
            if (_updateStatusBackgroundWorker == null)
            {
                _updateStatusBackgroundWorker = new System.ComponentModel.BackgroundWorker();
                _updateStatusBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_updateStatusBackgroundWorker_DoWork);
                _updateStatusBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_updateStatusBackgroundWorker_RunWorkerCompleted);
            }
            
            if (!_updateStatusBackgroundWorker.IsBusy)
            {
                _updateStatusBackgroundWorker.RunWorkerAsync();
            }
        }

        private void _updateStatusBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs once a pass ends, which allows the next tick to start a new one.
            _isUpdateStatusRunning = false;
        }

        /// <summary>
        /// Runs on a worker thread, so CheckAndUpdateStatus is called off the UI thread for every
        /// monitored printer in turn.
        /// </summary>
        private void _updateStatusBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            foreach (KeyValuePair<PrinterModel, PrinterStatusModel> p in _printStatusList)
            {
                p.Value.CheckAndUpdateStatus();
            }
        }
        #endregion

        #region internal functions
        /// <summary>
        /// IDs the printer manager does not know are skipped; adding a printer equal to one already
        /// in the dictionary makes Dictionary.Add throw.
        /// </summary>
        private void InitializeData()
        {
            _tempFolder = Host.GetTempFolder();

            string[] printerIDList = Host.Settings.OpModeMonitoredPrinters;
            PrinterModel printer;
            PrinterStatusModel printerStatus;
            foreach (string id in printerIDList)
            {
                printer = Host.PrinterManagerInstance.GetItem(id);
                if (printer == null)
                    continue;

                printerStatus = new PrinterStatusModel(printer, _tempFolder);
                _printStatusList.Add(printer, printerStatus);
            }
        }

        /// <summary>
        /// The panel is hidden while tiles are added; the in-range branch of ScaleMonitorWindowSize
        /// makes it visible again.
        /// </summary>
        private void InitializeUI()
        {
            printersFlowLayoutPanel.Visible = false;

            PrinterMonitorForm monitorForm;
            foreach (KeyValuePair<PrinterModel, PrinterStatusModel> p in _printStatusList)
            {
                monitorForm = new PrinterMonitorForm(p.Value);
                _monitorList.Add(p.Key, monitorForm);

                // A Form has to stop being top-level before it can be added to another control's
                // Controls collection.
                monitorForm.TopLevel = false;
                monitorForm.Visible = true;
                monitorForm.Margin = new Padding(10, 8, 0, 0);
                monitorForm.MonitorActivatedHandler += new EventHandler(monitor_MonitorActivatedHandler);
                monitorForm.MonitorCheckStatusChanged += new EventHandler(monitor_MonitorCheckStatusChanged);
                printersFlowLayoutPanel.Controls.Add(monitorForm);

                // Only the first tile's size is recorded; all tiles share it as the base for
                // scaling.
                if (_originalMonitorSize.IsEmpty)
                    _originalMonitorSize = monitorForm.Size;
            }

            float currentZoomLevel = Host.Settings.OpModePrintersMonitorFontSize;
            ScaleMonitorWindowSize(currentZoomLevel);
        }
      
        /// <summary>
        /// Walks _monitorList in order and returns the matching status for each checked tile; the
        /// result is empty when nothing is checked.
        /// </summary>
        private List<PrinterStatusModel> GetCheckedPrinterStatus()
        {
            List<PrinterStatusModel> ret = new List<PrinterStatusModel>();
            foreach (KeyValuePair<PrinterModel, PrinterMonitorForm> m in _monitorList)
            {
                if (m.Value.IsChecked)
                {
                    ret.Add(_printStatusList[m.Key]);
                }
            }

            return ret;
        }

        /// <summary>
        /// Sets the panel font and resizes every tile in proportion to the form font; zero or less
        /// means the form font size. For example, with a form font of 8 and a new size of 12, the
        /// factor is 1.5 and a 200x150 tile becomes 300x225.
        /// </summary>
        private void ScaleMonitorWindowSize(float newFontSize)
        {
            // With no tiles there is no base size, so the method returns before reaching
            // UpdateControlStatus.
            if (_monitorList == null || _monitorList.Count == 0)
                return;

            float newFontSizeToUse = (newFontSize > 0) ? (float)Math.Round(newFontSize, 1) : this.Font.Size;
            if (newFontSizeToUse >= 4 && newFontSizeToUse <= 40)
            {
                printersFlowLayoutPanel.Visible = false;
                try
                {
                    // Setting the font to null makes the panel inherit the form font again, which
                    // is what the reset zoom check in UpdateControlStatus compares against.
                    if (newFontSizeToUse == this.Font.Size)
                    {
                        printersFlowLayoutPanel.Font = null;
                    }
                    else
                    {
                        printersFlowLayoutPanel.Font = new System.Drawing.Font(printersFlowLayoutPanel.Font.FontFamily, newFontSizeToUse);
                    }

                    // Scaling always starts from _originalMonitorSize, so repeated zooms do not
                    // add up rounding errors in the tile size.
                    float scaleFactor = newFontSizeToUse / this.Font.Size;
                    System.Drawing.Size newMonitorSize = new System.Drawing.Size(
                        (int)Math.Round(_originalMonitorSize.Width * scaleFactor),
                        (int)Math.Round(_originalMonitorSize.Height * scaleFactor));
                    foreach (KeyValuePair<PrinterModel, PrinterMonitorForm> m in _monitorList)
                    {
                        m.Value.Size = newMonitorSize; 
                    }
                }
                catch
                {
                }
                finally
                {
                    // The panel is shown again even if the resize throws.
                    printersFlowLayoutPanel.Visible = true;
                }
            }
            else
            {
                // Out-of-range requests change nothing on screen; they turn the current size into
                // the new limit. For example, at 38, zooming in asks for 41.8, so _maxFontSize
                // becomes 38 and the zoom in button is disabled.
                if (newFontSizeToUse < 4)
                {
                    _minFontSize = (float)Math.Round(GetCurrentPanelFontSize(), 1);
                }
                else if (newFontSizeToUse > 40)
                {
                    _maxFontSize = (float)Math.Round(GetCurrentPanelFontSize(), 1);
                }
            }

            UpdateControlStatus();
        }

        private float GetCurrentPanelFontSize()
        {
            return printersFlowLayoutPanel.Font.Size;
        }

        /// <summary>
        /// Works out every toolbar button's enabled state from the current panel font and the
        /// number of checked tiles.
        /// </summary>
        private void UpdateControlStatus()
        {
            float currentFontSize = printersFlowLayoutPanel.Font.Size;
            zoomInToolStripButton.Enabled = (_monitorList.Count > 0 && currentFontSize < _maxFontSize);
            zoomOutToolStripButton.Enabled = (_monitorList.Count > 0 && currentFontSize > _minFontSize);
            // Reset zoom is enabled only while the panel font differs from the form font.
            zoomOriginalToolStripButton.Enabled = (_monitorList.Count > 0 && currentFontSize != this.Font.Size);

            IList<PrinterStatusModel> checkedPrinterStatus = GetCheckedPrinterStatus();
            // Select All stays enabled until every printer is checked; Select None stays enabled
            // while at least one is.
            selectAllToolStripButton.Enabled = (checkedPrinterStatus.Count < _printStatusList.Count);
            selectNoneToolStripButton.Enabled = (checkedPrinterStatus.Count > 0);
            startPrintToolStripButton.Enabled =
                stopPrintToolStripButton.Enabled =
                syncDateTimeToolStripButton.Enabled =
                setOpModetoolStripButton.Enabled =
                autoDataToolStripButton.Enabled = checkedPrinterStatus.Count > 0;

            refreshToolStripButton.Enabled = (_monitorList.Count > 0);
        }
        #endregion
    }
}

/*
 * Pushes the rows of a data-source table to the printers named in a template message, one record
 * at a time, as AutoData command strings, driven by a single Windows Forms timer. The start button
 * reads any saved history and turns the selected record text into a list of 1-based row numbers.
 * It then sends the template files to each printer, and StartAutoDataServer loads the table and
 * its column names before the timer is armed. Each tick reads per-printer dictionaries that
 * SendAutoDataRecord_JobCompletedEvent fills from job results, and then polls a busy queue,
 * resends the last record or sends the next one, with an optional wait for a print-complete
 * acknowledgment. A non-empty _stopCausedBy makes the next tick stop the server and save the
 * unsent record numbers as a range string in a history file. A later start can offer to resume
 * from that file. Job and TCP callbacks are posted back with BeginInvoke, and the waits pump
 * messages with Application.DoEvents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using System.Data;
using System.Drawing;
using System.Linq;

namespace NorleRio.Orion.UIAutoDataServer
{
    public class AutoDataServerForm : OrionFormBase, IProgressMonitor, IServerModule
    {
        #region Private Variables (redirected from main form)
        /// <summary>
        /// Base timer interval in milliseconds between ticks while records are flowing.
        /// SendAutoDataRecord_JobCompletedEvent resets Interval to this value after every job and
        /// adds the configured delay on top.
        /// </summary>
        private static int TIMER_INTERVAL_SENDAUTODATA = 25;
        /// <summary>
        /// Fallback polling interval of 30 seconds. It is used while some printer queue is
        /// unavailable and StatusUpdateInterval lies outside the 1..300 second range that
        /// IsDataValid also enforces.
        /// </summary>
        private static int TIMER_INTERVAL_CHECKSTATUS = 30000;
        /// <summary>
        /// Short interval used to schedule the tick that stops the server, both from the stop
        /// button and from a confirmed close of the form while the server runs.
        /// </summary>
        private static int TIMER_INTERVAL_STOPSERVER = 500;
        /// <summary>
        /// Task items whose results SetJobCompletedInternal tallies into success and failure
        /// counts.
        /// </summary>
        private List<PrinterConnectionModel.PrinterTaskItem> _printerTasks = new List<PrinterConnectionModel.PrinterTaskItem>();
        /// <summary>
        /// Per printer id, the value of _recordsSentThisPass stored when a SendAutoDataRecord job
        /// succeeds, before the tick increments it. A tick compares this value with
        /// _recordsSentThisPass to see which printers have confirmed the current record.
        /// </summary>
        private Dictionary<string, int> _dictTotalRecordsSentToEachPrinter = new Dictionary<string, int>();
        /// <summary>
        /// Per printer id, true while a send or queue-check job is out. It is set before
        /// ExecuteJobs and cleared in the completion handler. The send path spins until every entry
        /// is false, and the timer is re-enabled only when none is true.
        /// </summary>
        private Dictionary<string, bool> _dictWaitingForResponse = new Dictionary<string, bool>();
        /// <summary>
        /// Per printer id, false after a send or queue check fails. While any entry is false, the
        /// tick polls that printer with CheckAutoDataQueue instead of sending data, and the timer
        /// uses the slower status interval.
        /// </summary>
        private Dictionary<string, bool> _dictAutoDataQueueAvailable = new Dictionary<string, bool>();
        /// <summary>
        /// Per printer id, set when a send or queue check fails. It is cleared only by a later
        /// successful send. When any entry is set, the next tick steps the counters back one place
        /// and resends the last record to the flagged printers only.
        /// </summary>
        private Dictionary<string, bool> _dictNeedToResend = new Dictionary<string, bool>();
        /// <summary>
        /// Per printer id, keeps the 'waiting for printer' message to one log line per wait.
        /// Entries start true when a session starts and are reset to false on every tick where all
        /// queues are available.
        /// </summary>
        private Dictionary<string, bool> _dictWaitingDisplayed = new Dictionary<string, bool>();
        /// <summary>
        /// Jobs handed to ExecuteJobs that have not yet been cleaned up.
        /// ValidateJobResultAndDoJobCleanup removes each job when its completion arrives.
        /// </summary>
        private List<PrinterConnectionModel.PrinterJob> _jobQuene = new List<PrinterConnectionModel.PrinterJob>();
        /// <summary>
        /// 1-based row numbers to send in the current pass, in the order parsed from the selection
        /// text, duplicates included. When a previous job is resumed, it holds only the remaining
        /// numbers from the history.
        /// </summary>
        private List<int> _listRecordsToSend = new List<int>();
        /// <summary>
        /// The full selection parsed from SelectedRecords. It is kept so that, after a resumed pass
        /// finishes, SequentialRepeat mode can restart from the whole list rather than only the
        /// remainder.
        /// </summary>
        private List<int> _listAllRecordsToSend = new List<int>();
        /// <summary>
        /// Column names of the data-source table in column order. Position j here must match
        /// ItemArray[j] of every row in _selectedTable, because the command builders look up values
        /// by that shared index.
        /// </summary>
        private List<string> _listFieldNames = new List<string>();
        /// <summary>
        /// Printer data taken from the template message. Its index is the printerNumber that picks
        /// a field map in AutoDataIndexToDatabaseFieldList, and its count bounds every per-printer
        /// loop. It is empty until StartAutoDataServer loads a message.
        /// </summary>
        private List<MessageModel.PrinterData> _printerDataFromSelectedTemplateMessage = new List<MessageModel.PrinterData>();
        /// <summary>
        /// The whole data-source table, loaded once per start. Record number n is read from Rows[n
        /// - 1], so a selected number beyond the row count cannot be read.
        /// </summary>
        private DataTable _selectedTable = new DataTable();

        /// <summary>
        /// Copy of SelectedRecords taken when the server starts.
        /// </summary>
        private string _remainingRecordsToSend = String.Empty;
        /// <summary>
        /// Row number most recently picked to send or resend. It is shown in status text and used
        /// to index _selectedTable.
        /// </summary>
        private int _latestRecord = 0;
        /// <summary>
        /// Index into _listRecordsToSend of the next record to send, and so also the number of
        /// records finished in this pass. A resend steps it back by one, a skipped duplicate steps
        /// it forward, and the history file is built from the entries at and after it.
        /// </summary>
        private int _recordsSentThisPass = 0;
        /// <summary>
        /// Records sent across all passes of a session, shown on the status bar. It moves in step
        /// with _recordsSentThisPass, including the step back for a resend, but is not reset
        /// between SequentialRepeat passes.
        /// </summary>
        private int _recordsSentTotal = 0;
        /// <summary>
        /// Empty while the server should keep going. Any non-empty value makes the next tick stop
        /// the server and save history. A completion handler sets it to "Error" when a printer
        /// gives no response or an unexpected one.
        /// </summary>
        private string _stopCausedBy = string.Empty; //"User" or "Error"
        /// <summary>
        /// Number of jobs in the latest batch sent through ExecuteSimplePrinterJobs. It is reset at
        /// the start of each batch and used as the total in the jobs-completed status text.
        /// </summary>
        private int _totalJobs = 0;
        /// <summary>
        /// Incremented once per SetJobCompleted callback. When it equals _totalJobs, the stop
        /// button is enabled.
        /// </summary>
        private int _totalJobsFinished = 0;
        #endregion
        #region Misceleneous Variables
        /// <summary>
        /// Folder name appended to the definition file's folder when the definition names no folder
        /// of its own.
        /// </summary>
        private const string DEFAULT_SERVER_LOCATION_NAME = "AutoDataServer";
        /// <summary>
        /// Server folder resolved by GetAutoDataServerLocation during Load and passed to the
        /// settings initializer.
        /// </summary>
        string _serverFolder = null;
        /// <summary>
        /// Server settings plus history state such as the remaining records. It is created and
        /// loaded in Load and edited through the settings dialog.
        /// </summary>
        AutoDataServerSetting _setting = null;
        /// <summary>
        /// Created in InitializeAutoDataServer. Its IsRunning result gates every tick, and it
        /// writes the server log and the printed-record log.
        /// </summary>
        AutoDataServer _autoDataServer = null;
        #endregion
        #region Inherted from AutoDataServerForm
        /// <summary>
        /// Printer whose connection ExecuteJobs queues jobs on. Every caller sets it just before
        /// ExecuteJobs, and ValidateJobResultAndDoJobCleanup cancels jobs through it.
        /// </summary>
        protected PrinterModel _printer = null;
        /// <summary>
        /// Template message after a successful sync with its print node. While the message name and
        /// print-node id match, it is reused and the sync prompt is skipped.
        /// </summary>
        private MessageModel _validMessage = null;

        /// <summary>
        /// Set only when the EnablePrintComplete jobs succeed in StartAutoDataServer. It turns on
        /// the per-record acknowledgment wait, and it makes StopAutoDataServer send
        /// DisablePrintComplete.
        /// </summary>
        private bool _printCompleteAcknowledgeEnabled = false;
        /// <summary>
        /// True when the session resumed from the history's remaining records. It changes how the
        /// remaining total is computed on stop, and it makes the end of the pass restore the full
        /// list.
        /// </summary>
        private bool _continuePreviousJob = false;
        #endregion
        /// <summary>
        /// Taken from the host on the first load.
        /// </summary>
        PrinterManager _printerManager = null;
        /// <summary>
        /// Set once a close has been requested. The end of every tick then calls CloseForm, so a
        /// deferred close runs only after the stop tick has saved history.
        /// </summary>
        bool _formClosing = false;
        /// <summary>
        /// Set by CloseForm so that the FormClosing handler skips the confirmation prompt for the
        /// form's own Close call.
        /// </summary>
        bool _programmaticallyClose = false;

        /// <summary>
        /// Builds the controls only. Server objects and settings are created in the Load handler.
        /// </summary>
        public AutoDataServerForm()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Reapplies right-to-left layout when the language changes.
        /// </summary>
        protected override void ApplyLanguageChangeInternal(System.ComponentModel.ComponentResourceManager rm)
        {
            OrionFormBase.ApplyRightToLeftLayoutForForm(this);
        }
        #region Events
        /// <summary>
        /// True while a tick sits in the print-acknowledgment wait loop. The stop button then only
        /// sets _stopCausedBy, which that loop checks on each pass before asking the user how to
        /// stop.
        /// </summary>
        bool bWaitingForPrintAcknowledgment = false;
        /// <summary>
        /// Set by TcpConnection_TcpPrintCompleteAckEvent, which may run off the UI thread, and
        /// polled by the DoEvents loop in the tick. It is cleared before each wait.
        /// </summary>
        bool bPrinterAcknowledgmentReceived = false;
        /// <summary>
        /// Reentrancy guard. Application.DoEvents inside a tick can dispatch another Tick message,
        /// and this flag makes that nested tick return at once.
        /// </summary>
        bool _inTickProcess = false;
        /// <summary>
        /// Last record number sent by the new-record path. It is used only to log a message when
        /// the same number is about to be sent twice in a row, and it is reset to 0 on stop.
        /// </summary>
        int _previousSentRecord = 0;

        /// <summary>
        /// The connection panel's previous initialize-error-message setting.
        /// EnableConnectionInitializeErrorMessage(false) in InitializeAutoDataServer returns it,
        /// and FormClosed restores it.
        /// </summary>
        bool _oldConnInitErrorStatus = true;
        private void AutoDataServerForm_Load(object sender, EventArgs e)
        {
            // Wait cursor from Load until the Shown handler restores the default.
            Cursor = Cursors.WaitCursor;
            this.Update();

            // Tells the host the module is loaded before any server state is built.
            if (this.ModuleLoaded != null)
                this.ModuleLoaded(this, null);

            if (_printerManager == null)
            {
                _printerManager = Host.PrinterManagerInstance;
            }

            richTextBox_ServerLog.Clear();

            #region Initialize the AutoData Server
            // Must run before Initialize below, because it creates _autoDataServer. It also
            // silences connection error pop-ups while the form is open.
            InitializeAutoDataServer();

            // The settings need the resolved folder, so the location is found first. Errors while
            // loading settings are shown to the user and leave _setting created but not
            // initialized.
            _serverFolder = GetAutoDataServerLocation();
            LoadAutoDataServerSetting(_serverFolder, ref _setting);

            // Passes the host log folder so the server object can write its log files.
            _autoDataServer.Initialize(_setting, Host.LogFolder);

            // Reads both _setting and _autoDataServer, so it must follow their setup. Invalid
            // settings disable the start button and show the settings prompt.
            UpdateControlStatus();
            UpdateStatusBar_Datetime();
            #endregion
        }
        private void AutoDataServerForm_Shown(object sender, EventArgs e)
        {
            // Restores the cursor that Load switched to waiting.
            Cursor = Cursors.Default;
            this.Update();
        }

        private void AutoDataServerForm_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the form instead of leaving a minimized window.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Visible = false;
            }
        }
        private void AutoDataServerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Validate if has job running
            if (_autoDataServer.IsRunning() && e.CloseReason == CloseReason.UserClosing && !_programmaticallyClose)
            {
                // Declining the prompt cancels the close and leaves the server running.
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("AUTODATA_SERVER_PROMPT_CLOSESERVER"), false))
                {
                    e.Cancel = true;
                    return;
                }
                // Marks the stop as "Error" so that the stop tick logs the error-stop message and
                // saves history.
                _stopCausedBy = "Error";

                // Schedules a stop tick in place of an immediate stop. That tick saves history and
                // then calls CloseForm, because _formClosing is set.
                timer_AutoDataServer.Interval = TIMER_INTERVAL_STOPSERVER;
                timer_AutoDataServer.Enabled = true;
                _formClosing = true;
                // This close is cancelled. CloseForm later re-enters this handler with
                // _programmaticallyClose set, so the second pass takes the path below and closes.
                e.Cancel = true;
                return;
            }

            // Stops at once. When a stop tick was scheduled above, the close is deferred until
            // that tick has saved the history file.
            StopAutoDataServer(false);
            // No further ticks once the server is stopped here.
            this.timer_AutoDataServer.Enabled = false;
            _formClosing = true;
        }
        private void AutoDataServerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops again, which also detaches the acknowledgment handlers. It then restores the
            // connection panel flag, cleans up the server object and tells the host the module is
            // gone.
            StopAutoDataServer(false);
            Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(_oldConnInitErrorStatus);

            _autoDataServer.Cleanup();
            if (this.ModuleUnloaded != null)
                this.ModuleUnloaded(this, null);
        }
        private void richTextBox_ServerLog_Resize(object sender, EventArgs e)
        {
            // Keeps the newest log line in view after a resize by putting the caret at the end and
            // scrolling to it.
            richTextBox_ServerLog.Focus();
            richTextBox_ServerLog.Select(richTextBox_ServerLog.TextLength, 0);
            richTextBox_ServerLog.ScrollToCaret();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Generate AutoData Command String for each row.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string GenerateAutoDataCommandForDBRow(DataRow row, int printerNumber)
        {
            // Builds one field slot per AutoData index of this printer, then an optional quantity
            // suffix. For example, the map {1:"Name", 2:"Code"} on a row with Name "A" and Code
            // "7" gives "A~7~". Multiple mode with a quantity of 3 makes it "A~7~3", and
            // SingleRecordRepeat makes it "A~7~^".
            StringBuilder strAutoData = new StringBuilder();
            // printerNumber is the position in _printerDataFromSelectedTemplateMessage, so that
            // list and this field-map list must line up.
            IDictionary<int, string> dictFieldsForThisPrinter = _setting.AutoDataIndexToDatabaseFieldList[printerNumber];

            // AutoData indexes run from 1 to the map's count. A missing index leaves fieldName
            // empty, so that slot is normally written as a bare "~".
            for (int i = 1; i <= dictFieldsForThisPrinter.Count; i++)
            {
                string fieldName = string.Empty;
                string strContent = string.Empty;

                if (!dictFieldsForThisPrinter.TryGetValue(i, out fieldName))
                {
                    fieldName = string.Empty;
                }

                // Linear search of the column names; the first exact, case-sensitive match
                // supplies the value.
                for (int j = 0; j < _listFieldNames.Count; j++)
                {
                    if (_listFieldNames[j] == fieldName)
                    {
                        // A DBNull cell turns into an empty string through ToString.
                        strContent = row.ItemArray[j].ToString();
                        // CR/LF pre-processing runs before newline escaping for the printer, and
                        // this order is kept in both command builders.
                        strContent = DataSourceDBHelperUtils.PreProcessDBData_CrLf(strContent);
                        strContent = DataSourceDBHelperUtils.EscapeNewLineCharacterForPrinter(strContent);

                        break;
                    }
                }

                // Every slot, the last one included, ends with "~". A field with no matching
                // column still holds its place as an empty slot.
                strAutoData.Append(strContent + "~");
            }

            // SingleRecordRepeat appends only "^" and never a quantity.
            if (_setting.PrintModeOption == (int)AutoDataServerSetting.PrintModeOptions.SingleRecordRepeat)
            {
                //For printers that support print quantity, it must be 1 
                strAutoData.Append("^");
            }
            else
            {
                // Multiple mode appends a fixed quantity only when it lies in 2..65535. A quantity
                // of 1 adds nothing, which leaves the default of one print.
                if (_setting.PrintQuantityOption == (int)AutoDataServerSetting.PrintQuantityOptions.Multiple)
                {
                    if (_setting.PrintQuantityUserValue > 1 && _setting.PrintQuantityUserValue < 65536)
                    {
                        strAutoData.Append(_setting.PrintQuantityUserValue.ToString());
                    }
                }
                else if(_setting.PrintQuantityOption == (int)AutoDataServerSetting.PrintQuantityOptions.Field)
                {
                    // Field mode reads the quantity from the named column of this row. If no
                    // column matches, quantity stays 1. If the value does not parse, TryParse sets
                    // it to 0. Either way nothing is appended.
                    int quantity = 1;

                    for (int j = 0; j < _listFieldNames.Count; j++)
                    {
                        if (_listFieldNames[j] == _setting.PrintQuantityFieldValue)
                        {
                            int.TryParse(row.ItemArray[j].ToString(), out quantity);
                            break;
                        }
                    }
                    
                    // Same 2..65535 window as Multiple. For example, a cell of "5" gives "A~7~5",
                    // while "1", "0" or "70000" leave "A~7~".
                    if (quantity > 1 && quantity < 65536)
                    {
                        strAutoData.Append(quantity.ToString());
                    }
                }
            }

            return strAutoData.ToString();
        }
        /// <summary>
        /// Generate AutoData Command String for each row for all printers
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string GetAutoDataForAllPrinters(DataRow row)
        {
            // Joins the field slots of every printer in printer order, with no quantity suffix.
            // Two printers with two fields each give "a~b~c~d~". The duplicate check compares this
            // text with log lines written from the same method, so both uses must keep this
            // format.
            StringBuilder strAutoData = new StringBuilder();

            for (int printerNumber = 0; printerNumber < _printerDataFromSelectedTemplateMessage.Count; printerNumber++)
            {
                IDictionary<int, string> dictFieldsForThisPrinter = _setting.AutoDataIndexToDatabaseFieldList[printerNumber];

                for (int i = 1; i <= dictFieldsForThisPrinter.Count; i++)
                {
                    string fieldName = string.Empty;
                    string strContent = string.Empty;

                    if (!dictFieldsForThisPrinter.TryGetValue(i, out fieldName))
                    {
                        fieldName = string.Empty;
                    }

                    for (int j = 0; j < _listFieldNames.Count; j++)
                    {
                        if (_listFieldNames[j] == fieldName)
                        {
                            strContent = row.ItemArray[j].ToString();
                            strContent = DataSourceDBHelperUtils.PreProcessDBData_CrLf(strContent);
                            strContent = DataSourceDBHelperUtils.EscapeNewLineCharacterForPrinter(strContent);

                            break;
                        }
                    }

                    strAutoData.Append(strContent + "~");
                }
            }

            return strAutoData.ToString();
        }
        #endregion
        #region button event handers
        private void button_StartServer_Click(object sender, EventArgs e)
        {
            // Reloads history first so that PreviousTemplateMessage and the remaining counts
            // reflect the last session before deciding whether to resume.
            _setting.LoadDatabaseHistoryFile();

            //Prompt for continue if previous is not done yet.
            if (_setting.TemplateMessage.Equals(_setting.PreviousTemplateMessage, StringComparison.OrdinalIgnoreCase) &&
                _setting.TotalRemainingSelectedRecords > 0)
            {
                // The wording differs for one remaining record and for many. The many form also
                // shows the count.
                string sMsg = string.Empty;

                if (_setting.TotalRemainingSelectedRecords == 1)
                {
                    sMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CONTINUE_PREVIOUS_JOB_SINGLE", _setting.RemainingSelectedRecords);
                }
                else
                {
                    sMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CONTINUE_PREVIOUS_JOB_NUMEROUS", _setting.TotalRemainingSelectedRecords, _setting.RemainingSelectedRecords);
                }

                // Answering No discards the saved history and starts over. Answering Yes keeps
                // RemainingSelectedRecords, which later replaces the record list.
                if (MessageBox.Show(sMsg,
                                    ThisUtils.GetResourceString("AUTODATA_SERVER_CONTINUE_PREVIOUS_JOB_PROMPT"),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    if (_setting.TotalRemainingSelectedRecords > 0)
                    {
                        _setting.RemoveDatabaseHistoryFile();
                    }

                    _setting.TotalRemainingSelectedRecords = 0;
                    _setting.RemainingSelectedRecords = string.Empty;
                }
            }
            else
            {
                // A different template or nothing left to do: any old history is deleted and the
                // whole selection is sent.
                if (_setting.TotalRemainingSelectedRecords > 0)
                {
                    _setting.RemoveDatabaseHistoryFile();
                }

                _setting.TotalRemainingSelectedRecords = 0;
                _setting.RemainingSelectedRecords = string.Empty;
            }

            #region Generate records list for this session
            // Both lists are rebuilt from scratch on every start.
            _listRecordsToSend.Clear();
            _listAllRecordsToSend.Clear();

            // Parses comma-separated items, each a single number or an inclusive range "a-b". For
            // example, "1-3,7,10-11" gives 1,2,3,7,10,11. Text that is not a number makes
            // Convert.ToInt32 throw out of this handler.
            string strRecordIds = _setting.SelectedRecords;
            int nMin = 0;
            int nMax = 0;
            while (strRecordIds.Length > 0)
            {
                // Searches the remaining text again on every pass, so a dash found after the first
                // comma belongs to a later item.
                int nComma = strRecordIds.IndexOf(',');
                int nDash = strRecordIds.IndexOf('-');


                // No dash anywhere left: the current item is a single number, either the whole
                // rest of the text or the part before the comma.
                if (nDash == -1)
                {
                    if (nComma == -1)
                    {
                        nMin = Convert.ToInt32(strRecordIds);
                        nMax = Convert.ToInt32(strRecordIds);
                        strRecordIds = string.Empty;
                    }
                    else
                    {
                        nMin = Convert.ToInt32(strRecordIds.Substring(0, nComma));
                        nMax = Convert.ToInt32(strRecordIds.Substring(0, nComma));
                        strRecordIds = strRecordIds.Substring(nComma + 1);
                    }
                }
                else
                {
                    // A dash and no further comma: the rest of the text is one range, such as
                    // "10-11".
                    if (nComma == -1)
                    {
                        nMin = Convert.ToInt32(strRecordIds.Substring(0, nDash));
                        nMax = Convert.ToInt32(strRecordIds.Substring(nDash + 1));
                        strRecordIds = string.Empty;
                    }
                    else if (nComma < nDash)
                    {
                        // The comma comes before the next dash, so the current item is a single
                        // number and the range is handled in a later pass.
                        nMin = Convert.ToInt32(strRecordIds.Substring(0, nComma));
                        nMax = Convert.ToInt32(strRecordIds.Substring(0, nComma));
                        strRecordIds = strRecordIds.Substring(nComma + 1);
                    }
                    else
                    {
                        // The dash lies inside the current item, so "a-b," gives a..b and parsing
                        // continues after the comma.
                        nMin = Convert.ToInt32(strRecordIds.Substring(0, nDash));
                        nMax = Convert.ToInt32(strRecordIds.Substring(nDash + 1, nComma - (nDash + 1)));
                        strRecordIds = strRecordIds.Substring(nComma + 1);
                    }
                }

				// Inclusive range. A reversed range such as "5-3" adds nothing, and overlapping
				// items add repeated numbers.
				for (int i = nMin; i <= nMax; i++)
                {
                    _listRecordsToSend.Add(i);
                }
            }

            // Snapshot of the full selection for restoring after a resumed pass.
            _listAllRecordsToSend = new List<int>(_listRecordsToSend);

            // When resuming, the list is emptied and the saved remaining text is parsed below in
            // its place. The parse above always leaves strRecordIds empty, so the loop below runs
            // only in this case.
            if (!string.IsNullOrEmpty(_setting.RemainingSelectedRecords))
            {
                strRecordIds = _setting.RemainingSelectedRecords;
                _continuePreviousJob = true;
                _listRecordsToSend.Clear();
            }
            #endregion

            #region Start server 
            #region Parse record string
            _stopCausedBy = string.Empty;
            // Both buttons are disabled while messages are sent. Every early return re-enables
            // them.
            button_StartServer.Enabled = false;
            button_ServerSettings.Enabled = false;
            // Same grammar as the parser above, applied to the history's remaining-records text.
            while (strRecordIds.Length > 0)
            {
                int nComma = strRecordIds.IndexOf(',');
                int nDash = strRecordIds.IndexOf('-');


                if (nDash == -1)
                {
                    if (nComma == -1)
                    {
                        nMin = Convert.ToInt32(strRecordIds);
                        nMax = Convert.ToInt32(strRecordIds);
                        strRecordIds = string.Empty;
                    }
                    else
                    {
                        nMin = Convert.ToInt32(strRecordIds.Substring(0, nComma));
                        nMax = Convert.ToInt32(strRecordIds.Substring(0, nComma));
                        strRecordIds = strRecordIds.Substring(nComma + 1);
                    }
                }
                else
                {
                    if (nComma == -1)
                    {
                        nMin = Convert.ToInt32(strRecordIds.Substring(0, nDash));
                        nMax = Convert.ToInt32(strRecordIds.Substring(nDash + 1));
                        strRecordIds = string.Empty;
                    }
                    else if (nComma < nDash)
                    {
                        nMin = Convert.ToInt32(strRecordIds.Substring(0, nComma));
                        nMax = Convert.ToInt32(strRecordIds.Substring(0, nComma));
                        strRecordIds = strRecordIds.Substring(nComma + 1);
                    }
                    else
                    {
                        nMin = Convert.ToInt32(strRecordIds.Substring(0, nDash));
                        nMax = Convert.ToInt32(strRecordIds.Substring(nDash + 1, nComma - (nDash + 1)));
                        strRecordIds = strRecordIds.Substring(nComma + 1);
                    }
                }

				for (int i = nMin; i <= nMax; i++)
                {
                    _listRecordsToSend.Add(i);
                }
            }
            #endregion
            #region Generate record log file name

            //Generate log file name
            if (!string.IsNullOrEmpty(_setting.LogFolder) && _setting.LogAllPrintedRecords && !string.IsNullOrEmpty(_setting.DataSource.DataSourceName))
            {
                // The record log is named "{dbFile}_{table}_{yyyyMMdd}.log" inside the log folder,
                // so each day gets a new file. It is set only when record logging is on and both
                // the folder and the data source are set.
                string logFolder = FileIOUtility.NormalizeFolderName(_setting.LogFolder);
                string dbFile = System.IO.Path.GetFileNameWithoutExtension(_setting.DataSource.DataSourceName);
                string dbTable = _setting.DataSource.Table;
                _autoDataServer.AutoDataRecordLog = string.Format(logFolder + "{0}_{1}_{2}.log", dbFile, dbTable, DateTime.Now.ToString("yyyyMMdd"));
            }
            #endregion
            #region Load printer TCP clients and the message
            bool bStartServer = true;
            // Opens the template message from the print node that owns its file.
            PrintNodeModel selectedPrintNode = Host.PrintNodeManagerInstance.GetPrintNodeFromMessageFileFullName(_setting.TemplateMessage);

            MessageModel templateMessage = new MessageModel();
            templateMessage.OpenMessage(selectedPrintNode, _setting.TemplateMessage);

            // Reuses the last synced message when it has the same name on the same print node,
            // which skips another sync.
            if (_validMessage != null && _validMessage.MessageName == templateMessage.MessageName && _validMessage.PrintNode.Id == templateMessage.PrintNode.Id)
            {
                templateMessage = _validMessage;
            }
            else
            {
                // A null result ends the start with the buttons enabled again and the server not
                // running.
                MessageModel syncedMessage = Host.PrintNodePanelInstance.CheckAndSyncMessageWithPrintNode(templateMessage, selectedPrintNode, false);
                if (syncedMessage == null)
                {
                    this.button_StartServer.Enabled = true;
                    this.button_ServerSettings.Enabled = true;
                    return;
                }
                _validMessage = syncedMessage;
                templateMessage = syncedMessage;
            }
            // Temporary folder that receives the per-printer file lists generated below.
            string messageTempFolder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();

            #region Generate Copying Files
            List<PrinterModel> listPrinters = templateMessage.GetPrinters();
            List<PrinterCopyingFilesList> listPrinterCopyFiles = new List<PrinterCopyingFilesList>();


            // The per-printer state is rebuilt here, keyed by the printer ids of this message.
            // Duplicate ids make Add throw, and that error is wrapped below.
            _dictTotalRecordsSentToEachPrinter.Clear();
            _dictWaitingForResponse.Clear();
            _dictAutoDataQueueAvailable.Clear();
            _dictNeedToResend.Clear();
            _dictWaitingDisplayed.Clear();

            List<MessageModel> _messageResultList = new List<MessageModel>();
            _messageResultList.Add(templateMessage);

            foreach (PrinterModel printerModel in listPrinters)
            {
                try
                {
                    PrinterCopyingFilesList printerCopyingFilesListModel = new PrinterCopyingFilesList(_messageResultList, printerModel);
                    printerCopyingFilesListModel.GenerateSendingToPrinterFileList(printerModel.Id, messageTempFolder);
                    listPrinterCopyFiles.Add(printerCopyingFilesListModel);

                    // Starting values: nothing sent, not waiting, queue available, no resend, and
                    // the waiting message marked as already shown.
                    _dictTotalRecordsSentToEachPrinter.Add(printerModel.Id, 0);
                    _dictWaitingForResponse.Add(printerModel.Id, false);
                    _dictAutoDataQueueAvailable.Add(printerModel.Id, true);
                    _dictNeedToResend.Add(printerModel.Id, false);
                    _dictWaitingDisplayed.Add(printerModel.Id, true);
                }
                catch (Exception ex)
                {
                    // Wraps any failure with the printer id. The exception leaves the click
                    // handler.
                    throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_FAILED_TO_CREATE_MESSAGE", printerModel.Id, ex.Message));
                }
            }

            #endregion

            #region send message and start server
            // Restarts the job total used by the jobs-completed status text.
            _totalJobs = 0;

            string strMsg = string.Empty;

            //send Template Message only
            if (_setting.DoNotSendMessage)
            {
                // DoNotSendMessage logs the usual sending line followed by a skipped marker and
                // sends no files. It relies on the message already being on the printers.
                if (templateMessage.PrintersData.Count == 1)
                {
                    strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SENDING_TEMPLATE_SINGLE");
                }
                else
                {
                    strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SENDING_TEMPLATE_MULTI");
                }

                LogData(strMsg, Color.DarkBlue, false);
                strMsg = string.Format("  *** [{0}] ***", ThisUtils.GetResourceString("AUTODATA_SERVER_SKIPPED"));
                LogData(strMsg, Color.DarkRed, false);
            }
            else
            {
                if (templateMessage.PrintersData.Count == 1)
                {
                    strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SENDING_TEMPLATE_SINGLE");
                }
                else
                {
                    strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SENDING_TEMPLATE_MULTI");
                }

                // The true flag also copies the line to the status bar.
                LogData(strMsg, Color.DarkBlue, true);

                //Send files to printers
                foreach (PrinterCopyingFilesList printerCopyFilesList in listPrinterCopyFiles)
                {
                    // Each printer gets one transfer job per file, followed by either a build from
                    // PC files or an open then build, depending on what the printer supports.
                    List<PrinterConnectionModel.PrinterJob> printerJobs = new List<PrinterConnectionModel.PrinterJob>();

                    for (int iFile = 0; iFile < printerCopyFilesList.Files.Count; iFile++)
                    {
                        string sourceFile = printerCopyFilesList.Files[iFile].SourceFile;
                        string targetFile = printerCopyFilesList.Files[iFile].TargetFile;
                        object inputObj = new string[] { sourceFile, targetFile };

                        PrinterConnectionModel.PrinterJobTypeEnum jobType = PrinterConnectionModel.PrinterJobTypeEnum.TransferFileToPrinter;
                        // Files marked SkipIfExists use the transfer variant that skips files the
                        // printer already has.
                        if(printerCopyFilesList.Files[iFile].SkipIfExists)
                        {
                            jobType = PrinterConnectionModel.PrinterJobTypeEnum.TransferFileToPrinterSkipOnExist;
                        }

                        PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(jobType, inputObj, this);
                        printerJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_TRANSFER_FILE", FileIOUtility.GetFileNameFromFullPath(sourceFile));
                        printerJobs.Add(printerJob);
                    }

                    // Printers with file operations build the message from the sent files. Others
                    // open the message by name on the printer and then build it.
                    if (printerCopyFilesList.Printer.IsFeatureSupported(PrinterFeatureEnum.SupportedFeatureFileOperation))
                    {
                        PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.BuildMessageFromPCFiles, templateMessage.MessageName, this);
                        printerJob.InputParams = templateMessage.MessageName;
                        printerJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_BUILD_MESSAGE_TO_PRINT", FileIOUtility.GetFileNameFromFullPath(templateMessage.MessageName));
                        printerJobs.Add(printerJob);
                    }
                    else
                    {
                        PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.OpenMessageOnPrinter, templateMessage.MessageName, this);
                        printerJob.InputParams = templateMessage.MessageName;
                        printerJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_LOAD_MESSAGE_TO_PRINT", FileIOUtility.GetFileNameFromFullPath(templateMessage.MessageName));
                        printerJobs.Add(printerJob);

                        printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.BuildMessage, null, this);
                        printerJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_BUILD_MESSAGE");
                        printerJobs.Add(printerJob);
                    }
                    // Adds this printer's job count to the total shown as progress.
                    _totalJobs += printerJobs.Count;

                    IPrinterConnectionPanel printerConnectionPanel = Host.PrinterConnectionPanelInstance;
                    string printerJobTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_LOADING_TEMPLATE_MESSAGE");
                    string progressMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SENDING_MESSAGE_FILES", printerCopyFilesList.Printer.Id);
                    // A false result from any printer stops the loop at that printer, logs a
                    // failure and cancels the start. Printers already loaded keep their message.
                    if (printerConnectionPanel.ExecuteSimplePrinterJobs(this, printerCopyFilesList.Printer, printerJobTitle, progressMsg, printerJobs))
                    {
                        if (templateMessage.PrintersData.Count == 1)
                        {
                            strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_TEMPLATE_SUCCESS_SINGLE");
                        }
                        else
                        {
                            strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_TEMPLATE_SUCCESS_MULTI", printerCopyFilesList.Printer.Id);
                        }

                        LogData("   " + strMsg, Color.Blue, true);
                    }
                    else
                    {
                        if (templateMessage.PrintersData.Count == 1)
                        {
                            strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_TEMPLATE_FAILURE_SINGLE");
                        }
                        else
                        {
                            strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_TEMPLATE_FAILURE_MULTI", printerCopyFilesList.Printer.Id);
                        }

                        LogData("   " + strMsg, Color.Red, true);

                        bStartServer = false;
                        break;
                    }
                }
            }
            #endregion
            // StartAutoDataServer sets _stopCausedBy when it throws or the message sync is
            // refused. In that case the server is stopped at once instead of starting the timer.
            if (bStartServer)
            {
                StartAutoDataServer();
				if (!string.IsNullOrEmpty(_stopCausedBy))
				{
					StopAutoDataServer(true);
				}
				else
				{
					timer_AutoDataServer.Enabled = true; //Start main logic loop
				}
			}
			else //Failed to load message
			{
                button_StartServer.Enabled = true;
                button_ServerSettings.Enabled = true;
            }
            #endregion
            #endregion
        }

        private void button_StopServer_Click(object sender, EventArgs e)
        {
            // The stop reason alone ends an acknowledgment wait in a tick already running.
            // Otherwise a short tick is scheduled, and that tick stops the server and saves
            // history.
            _stopCausedBy = "User";
            if (!bWaitingForPrintAcknowledgment)//check if waiting for Print acknowledgment, if so, can't immediately stop
            {
                timer_AutoDataServer.Interval = TIMER_INTERVAL_STOPSERVER;
                timer_AutoDataServer.Enabled = true;
            }
        }
        private void button_ServerSettings_Click(object sender, EventArgs e)
        {
            // The settings are saved to file only when the dialog produced a changed setting.
            if (ModifyAutoDataServerSetting(ref _setting)) //t/f meaningless here, no need stop
            {
                _setting.SaveAutoDataServerSettingFile();
            }
            // The log is cleared and the buttons are refreshed against the possibly new settings.
            richTextBox_ServerLog.Clear();
            UpdateControlStatus();
        }
        #endregion
        #region Thread Related functions
        private void CloseForm()
        {
            // Restores the cursor and marks the close as the form's own, so FormClosing lets it
            // through without the prompt.
            Cursor = Cursors.Default;
            this.Update();
            _programmaticallyClose = true;
            this.Close();
        }
        private void timer_AutoDataServer_Tick(object sender, EventArgs e)
        {
            // A nested tick raised by a DoEvents call inside this tick returns at once. The
            // finally block always releases the guard, even when the tick throws.
            if (_inTickProcess) return;
            _inTickProcess = true;

            try
            {
                timerTickProcess();
            }
            finally
            {
                _inTickProcess = false;
            }
        }
        private void timerTickProcess()
        {
            // bWait and bWaitAutoDataQueueAvailability select one of three paths: poll a busy
            // queue, wait for a response, or send or resend a record.
            bool bWait = false;
            bool bWaitAutoDataQueueAvailability = false;
            string messageText = string.Empty;

            // The timer stays off for the whole tick. Each path that must continue turns it back
            // on, either directly or through the completion handler once no printer is waiting.
            timer_AutoDataServer.Enabled = false;

            // When the server is not running, a tick only refreshes the clock and carries out a
            // pending close.
            if (_autoDataServer.IsRunning())
            {
				//Check availability of the autodata queue of all printers for this job
				for (int i = 0; i < _printerDataFromSelectedTemplateMessage.Count; i++)
                {
                    // Only the first printer with an unavailable queue is handled per tick. The
                    // wait is logged once, then a CheckAutoDataQueue job is sent, and the loop
                    // breaks.
                    if (!_dictAutoDataQueueAvailable[_printerDataFromSelectedTemplateMessage[i].PrinterId])
                    {
                        bWaitAutoDataQueueAvailability = true;

                        if (!_dictWaitingDisplayed[_printerDataFromSelectedTemplateMessage[i].PrinterId])
                        {
                            // The single-printer wording omits the printer id.
                            if (_printerDataFromSelectedTemplateMessage.Count == 1)
                            {
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_WAITING_FOR_PRINTER_SINGLE");
                                LogData("   " + messageText, Color.Blue, false);
                                toolStripStatusLabel_Status.Text = messageText;
                            }
                            else
                            {
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_WAITING_FOR_PRINTER_MULTI", _printerDataFromSelectedTemplateMessage[i].PrinterId);
                                LogData("   " + messageText, Color.Blue, false);
                                toolStripStatusLabel_Status.Text = string.Format(messageText, _printerDataFromSelectedTemplateMessage[i].PrinterId);
                            }

                            // Stops this wait from being logged again on later polls.
                            _dictWaitingDisplayed[_printerDataFromSelectedTemplateMessage[i].PrinterId] = true;
                        }

                        PrinterModel printer = Host.PrinterManagerInstance.GetItem(_printerDataFromSelectedTemplateMessage[i].PrinterId);

                        List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

                        // Printers without QueryAutoDataStatus get no poll, and the waiting flag
                        // stays unset for them.
                        if (printer.IsFeatureSupported(PrinterFeatureEnum.QueryAutoDataStatus))
                        {
                            _dictWaitingForResponse[_printerDataFromSelectedTemplateMessage[i].PrinterId] = true;

                            PrinterConnectionModel.PrinterJob checkStatusJob = null;
                            // The job carries no progress monitor, so its result reaches this form
                            // only through the completion event. That handler marks the queue
                            // available and re-enables the timer.
                            checkStatusJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CheckAutoDataQueue, "", null);
                            checkStatusJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_CHECK_AUTODATA_STATUS");
                            checkStatusJob.JobCompletedEvent += new EventHandler(SendAutoDataRecord_JobCompletedEvent);

                            jobList.Add(checkStatusJob);
                            // ExecuteJobs always queues on _printer, so it must point at the
                            // printer being polled.
                            _printer = printer;
                            this.ExecuteJobs(jobList);
                        }

                        break;
                    }
                }
                
                //Determine whether to wait for response from any printer to determine if we can send next record.
                if (!bWaitAutoDataQueueAvailability)
                {
                    // All queues are available, so the waiting message is armed again for the next
                    // wait.
                    for (int i = 0; i < _printerDataFromSelectedTemplateMessage.Count; i++)
                    {
                        _dictWaitingDisplayed[_printerDataFromSelectedTemplateMessage[i].PrinterId] = false;

                        // A printer whose confirmed count differs from this pass's count while its
                        // queue is unavailable makes the tick log a waiting message and retry on
                        // the next tick.
                        if (_dictTotalRecordsSentToEachPrinter[_printerDataFromSelectedTemplateMessage[i].PrinterId] != _recordsSentThisPass && 
                            !_dictAutoDataQueueAvailable[_printerDataFromSelectedTemplateMessage[i].PrinterId])
                        {
                            if (_printerDataFromSelectedTemplateMessage.Count == 1)
                            {
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_WAITING_FOR_RESPONSE_SINGLE");
                            }
                            else
                            {
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_WAITING_FOR_RESPONSE_MULTI");
                            }

                            LogData("   " + messageText, Color.Blue);

                            bWait = true;
                            timer_AutoDataServer.Enabled = true;

                            break;
                        }
                    }
                }

                //Respond to the response from the printer
                if (!bWaitAutoDataQueueAvailability && !bWait)
                {
                    // Any printer flagged for resend turns this tick into a resend of the last
                    // record.
                    bool bNeedToResend = false;

                    for (int i = 0; i < _printerDataFromSelectedTemplateMessage.Count; i++)
                    {
                        if (_dictNeedToResend[_printerDataFromSelectedTemplateMessage[i].PrinterId])
                        {
                            bNeedToResend = true;
                            break;
                        }
                    }

                    if (bNeedToResend)
                    {
                        // Steps back one place so the index points at the last sent record. For
                        // example, 5 becomes 4, entry [4] (the fifth record) is resent, and the
                        // increment below restores 5.
                        --_recordsSentThisPass; //start resending the last record
                        --_recordsSentTotal;
                        LogData("Need to Resend!!!!!\n\n", Color.Red, false);

                        _latestRecord = _listRecordsToSend[_recordsSentThisPass];

                        if (_printerDataFromSelectedTemplateMessage.Count == 1)
                        {
                            messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_RESENDING_RECORD_SINGLE_SIMPLE", _latestRecord);
                            LogData(messageText, Color.Green, false);

                            // The position shown is index + 1 of the list count, so the resent
                            // fifth of 20 shows as 5 of 20.
                            messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_RESENDING_RECORD_SINGLE_COMPLEX", _latestRecord, _recordsSentThisPass + 1, _listRecordsToSend.Count);
                            toolStripStatusLabel_Status.Text = messageText;
                        }
                        else
                        {
                            messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_RESENDING_RECORD_MULTI_SIMPLE", _latestRecord);
                            LogData(messageText, Color.Green, false);
                            messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_RESENDING_RECORD_MULTI_COMPLEX", _latestRecord, _recordsSentThisPass + 1, _listRecordsToSend.Count);
                            toolStripStatusLabel_Status.Text = messageText;
                        }
                        #region Send the records
                        // Record numbers are 1-based, so record n is row n - 1.
                        DataRow row = _selectedTable.Rows[_latestRecord - 1]; //Rows are 0-based
                        #region Generate command
                        #region Send to Printer
                        for (int i = 0; i < _printerDataFromSelectedTemplateMessage.Count; i++)
                        {
                            // Only flagged printers get the record again; the others already
                            // accepted it.
                            if (_dictNeedToResend[_printerDataFromSelectedTemplateMessage[i].PrinterId])
                            {
                                PrinterModel printer = Host.PrinterManagerInstance.GetItem(_printerDataFromSelectedTemplateMessage[i].PrinterId);

                                List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

                                if (printer.IsFeatureSupported(PrinterFeatureEnum.QueryAutoDataStatus))
                                {
                                    // Each printer's command uses its own field map, selected by
                                    // loop index i.
                                    string autoDataCmd = GenerateAutoDataCommandForDBRow(row, i);

                                    // The command text is logged only when the data source has no
                                    // password.
                                    if (string.IsNullOrEmpty(_setting.DataSource.Password))
                                    {
                                        if (_printerDataFromSelectedTemplateMessage.Count == 1)
                                        {
                                            messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_PRINTER_DATA_SINGLE", autoDataCmd);
                                            LogData("   " + messageText, Color.Green, false);
                                        }
                                        else
                                        {
                                            messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_PRINTER_DATA_MULTI", printer.Id, autoDataCmd);
                                            LogData("   " + messageText, Color.Green, false);
                                        }
                                    }

                                    // Set before the job starts so the completion handler can
                                    // clear it. The completion re-enables the timer once no
                                    // printer is waiting.
                                    _dictWaitingForResponse[_printerDataFromSelectedTemplateMessage[i].PrinterId] = true;

                                    PrinterConnectionModel.PrinterJob sendAutoDataJob = null;
                                    sendAutoDataJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendAutoDataRecord, autoDataCmd, null);
                                    sendAutoDataJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_AUTODATA_RECORD");
                                    sendAutoDataJob.JobCompletedEvent += new EventHandler(SendAutoDataRecord_JobCompletedEvent);

                                    jobList.Add(sendAutoDataJob);
                                    _printer = printer;
                                    this.ExecuteJobs(jobList);
                                }
                            }
                        }
                        #endregion
                        #endregion

                        // Counters are restored without waiting for the reply here. The next tick
                        // acts on whatever the completion handler records.
                        ++_recordsSentThisPass;
                        ++_recordsSentTotal;
                        toolStripStatusLabel_MessageCount.Text = ThisUtils.GetResourceString("AUTODATA_SERVER_STATUS_RECORDS_SENT", _recordsSentTotal);
                        #endregion
                    }
                    else//start from new, need to check if next replicate record exists
                    {
                        DataRow row;
                        #region Check for next record to send
                        // Skips records already in the record log when both logging and duplicate
                        // suppression are on. Each candidate's text is compared with every log
                        // line, and a match advances the index and tries the next record. The loop
                        // ends at the first record not found in the log or at the end of the list.
                        do
                        {
                            bool bDuplicated = false;
                            if (_recordsSentThisPass < _listRecordsToSend.Count)
                            {
                                _latestRecord = _listRecordsToSend[_recordsSentThisPass];

                                //if not, need to check duplication
                                if(_setting.LogAllPrintedRecords && _setting.DoNotPrintDuplicateRecords)
                                {
                                    //check duplication here
                                    row = _selectedTable.Rows[_latestRecord - 1];

                                    string strLogRecord = GetAutoDataForAllPrinters(row);
                                    // With no record log file yet, nothing counts as a duplicate.
                                    if(File.Exists(_autoDataServer.AutoDataRecordLog))
                                    {
                                        using (StreamReader sr = File.OpenText(_autoDataServer.AutoDataRecordLog))
                                        {
                                            string loggedRecord = string.Empty;
                                            while ((loggedRecord = sr.ReadLine()) != null)
                                            {
                                                if(strLogRecord == loggedRecord)
                                                {
                                                    LogData(ThisUtils.GetResourceString("AUTODATA_SERVER_SKIPPING_DUPLICATE_RECORD", _latestRecord), Color.Blue, false);
                                                    ++_recordsSentThisPass;
                                                    bDuplicated = true;
                                                    break;
                                                }
                                            }
                                            // Redundant with the using block, which closes the
                                            // reader anyway.
                                            sr.Close();
                                        }
                                    }
                                }
                            }

                            if (!bDuplicated)
                                break;
                        }while(true);

                        // An index inside the list means there is a record to send. Otherwise the
                        // pass has finished.
                        if (_recordsSentThisPass < _listRecordsToSend.Count)//send next record
                        {
                            _latestRecord = _listRecordsToSend[_recordsSentThisPass];

                            // Logs the record number, then shows it on the status bar with its
                            // position, for example "record 12, 3 of 10".
                            if (_printerDataFromSelectedTemplateMessage.Count == 1)
                            {
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_AUTODATA_RECORD_SINGLE_SIMPLE", _latestRecord);
                                LogData(messageText, Color.Green, false);
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_AUTODATA_RECORD_SINGLE_COMPLEX", _latestRecord, _recordsSentThisPass + 1, _listRecordsToSend.Count);
                                toolStripStatusLabel_Status.Text = messageText;
                            }
                            else
                            {
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_AUTODATA_RECORD_MULTI_SIMPLE", _latestRecord);
								LogData(messageText, Color.Green, false);
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_AUTODATA_RECORD_MULTI_COMPLEX", _latestRecord, _recordsSentThisPass + 1, _listRecordsToSend.Count);
                                toolStripStatusLabel_Status.Text = messageText;
                            }

                            //Log when the same record is about to be sent twice in a row
                            if (_latestRecord == _previousSentRecord)
                            {
                                LogData("Duplicated data found!!!!!! - " + _previousSentRecord, Color.Red, false);
                            }
                            else
                            {
                                // Updated only when the number changes, so repeated sends of one
                                // number keep logging the warning.
                                _previousSentRecord = _latestRecord;
                            }

                            #region Send the records
                            // Same 1-based to 0-based row mapping as in the resend path.
                            row = _selectedTable.Rows[_latestRecord - 1]; //Rows are 0-based
                            #region Generate command
                            #region Send to Printer
                            // Every printer that supports QueryAutoDataStatus gets the record
                            // built from its own field map. Printers without it are skipped.
                            for (int i = 0; i < _printerDataFromSelectedTemplateMessage.Count; i++)
                            {
                                PrinterModel printer = Host.PrinterManagerInstance.GetItem(_printerDataFromSelectedTemplateMessage[i].PrinterId);

                                List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

                                if (printer.IsFeatureSupported(PrinterFeatureEnum.QueryAutoDataStatus))
                                {
                                    string autoDataCmd = GenerateAutoDataCommandForDBRow(row, i);

                                    if (string.IsNullOrEmpty(_setting.DataSource.Password))
                                    {
                                        if (_printerDataFromSelectedTemplateMessage.Count == 1)
                                        {
                                            messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_PRINTER_DATA_SINGLE", autoDataCmd);
                                            LogData("   " + messageText, Color.Green, false);
                                        }
                                        else
                                        {
                                            messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_PRINTER_DATA_MULTI", printer.Id, autoDataCmd);
                                            LogData("   " + messageText, Color.Green, false);
                                        }
                                    }

                                    // Marked as waiting before the job starts. The spin loop below
                                    // waits for the completion handler to clear it.
                                    _dictWaitingForResponse[_printerDataFromSelectedTemplateMessage[i].PrinterId] = true;

                                    PrinterConnectionModel.PrinterJob sendAutoDataJob = null;
                                    sendAutoDataJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendAutoDataRecord, autoDataCmd, null);
                                    sendAutoDataJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_AUTODATA_RECORD");
                                    sendAutoDataJob.JobCompletedEvent += new EventHandler(SendAutoDataRecord_JobCompletedEvent);

                                    jobList.Add(sendAutoDataJob);
                                    _printer = printer;
                                    this.ExecuteJobs(jobList);

                                    // An error recorded by a completion that already ran stops
                                    // dispatching to the remaining printers.
                                    if(_stopCausedBy == "Error")
                                    {
                                        break;
                                    }
                                }
                            }
                            #endregion
                            #endregion

                            //Wait for all printer to finish this record
                            bool bAllJobDone = false;
                            // Pumps messages so that the posted completions can run and clear the
                            // waiting flags. It ends when all flags are clear, the server stops,
                            // or an error is recorded. Nested ticks raised meanwhile are dropped
                            // by _inTickProcess.
                            while (!bAllJobDone && _autoDataServer.IsRunning())
                            {
                                bAllJobDone = true;
                                for (int i = 0; i < _printerDataFromSelectedTemplateMessage.Count; i++)
                                {
                                    if (_dictWaitingForResponse[_printerDataFromSelectedTemplateMessage[i].PrinterId])
                                    {
                                        bAllJobDone = false;
                                        break;
                                    }
                                }

                                if (!bAllJobDone)
                                {
                                    Application.DoEvents();
                                    if (_stopCausedBy == "Error")
                                    {
                                        break;
                                    }
                                }
                            }
                            // The record counts as sent only when every printer answered. After an
                            // error break the index stays put, so the saved history still contains
                            // this record.
                            if (bAllJobDone)
                            {
                                ++_recordsSentThisPass;
                                ++_recordsSentTotal;
                                toolStripStatusLabel_MessageCount.Text = ThisUtils.GetResourceString("AUTODATA_SERVER_STATUS_RECORDS_SENT", _recordsSentTotal);
                            }
                            #endregion
                            //Wait for Print Complete Acknowledge if enabled in settings
                            if (_printCompleteAcknowledgeEnabled)
                            {
                                // The timer stays off during the wait. The loop pumps messages
                                // until the TCP handler sets the flag, a stop reason is set and
                                // not cancelled, or the server stops.
                                bPrinterAcknowledgmentReceived = false;
                                timer_AutoDataServer.Enabled = false;
                                messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_WAITING_FOR_RECORD_TO_BE_PRINTED", _latestRecord);
                                toolStripStatusLabel_Status.Text = messageText;
                                // Tells the stop button handler not to schedule a stop tick while
                                // this loop is waiting.
                                bWaitingForPrintAcknowledgment = true;
                                do
                                {
                                    Application.DoEvents();
                                    if (!string.IsNullOrEmpty(_stopCausedBy))
                                    {
                                        // A stop during the wait asks how to finish. Yes treats
                                        // the record as printed. No steps the counters back so the
                                        // record stays in the saved history. Cancel clears the
                                        // stop reason and keeps waiting.
                                        DialogResult result = MessageBox.Show(ThisUtils.GetResourceString("AUTODATA_SERVER_INTERRUPTED_MESSAGE"),
                                                                              ThisUtils.GetResourceString("AUTODATA_SERVER_INTERRUPTED_CAPTION"),
                                                                              MessageBoxButtons.YesNoCancel,
                                                                              MessageBoxIcon.Question,
                                                                              MessageBoxDefaultButton.Button3);
                                        if (result == DialogResult.Yes)
                                        {
                                            bPrinterAcknowledgmentReceived = true;
                                        }
                                        else if (result == DialogResult.No)
                                        {
                                            --_recordsSentThisPass; //resend next time
                                            --_recordsSentTotal;
                                            toolStripStatusLabel_MessageCount.Text = ThisUtils.GetResourceString("AUTODATA_SERVER_STATUS_RECORDS_SENT", _recordsSentTotal);
                                            bPrinterAcknowledgmentReceived = false;
                                        }
                                        else
                                        {
                                            _stopCausedBy = string.Empty;
                                        }
                                    }
                                } while (!bPrinterAcknowledgmentReceived && string.IsNullOrEmpty(_stopCausedBy) && _autoDataServer.IsRunning());
                                // The wait is over, so the stop button may schedule stop ticks
                                // again.
                                bWaitingForPrintAcknowledgment = false;

                                //Log if settings say we should so							
								if (_setting.WaitForAckBeforeSendingNextRecord && bPrinterAcknowledgmentReceived)
								{
                                    LogData(ThisUtils.GetResourceString("AUTODATA_SERVER_PRINT_ACKNOWLEDGMENT_RECEIVED"), Color.Blue, false);

									if (_setting.LogAllPrintedRecords)
									{
										LogAutoDataRecord(GetAutoDataForAllPrinters(row));
									}
								}
                            }

                            // With no stop reason the timer runs the next tick. A stop tick that
                            // reaches this path has already sent one more record, and it stops
                            // here with that record counted.
                            if (string.IsNullOrEmpty(_stopCausedBy)) //no error encountered
                            {
                                timer_AutoDataServer.Enabled = true;   //restart/continue timer
                            }
                            else //if stop caused by Error
                            {
                                // Clears the repeat tracker so the next session does not flag its
                                // first record.
                                _previousSentRecord = 0;

                                // The stop is logged and the acknowledgment is turned off only
                                // while the server still runs. The history save below happens in
                                // either case.
                                if (_autoDataServer.IsRunning())
                                {
                                    if (_stopCausedBy == "User")
                                    {
                                        LogData(ThisUtils.GetResourceString("AUTODATA_SERVER_USER_STOPPED_SERVER"), Color.Red, true);
                                    }
                                    else
                                    {
                                        LogData(ThisUtils.GetResourceString("AUTODATA_SERVER_ERROR_STOPPED_SERVER"), Color.Red, true);
                                    }

                                    StopAutoDataServer(true);
                                }

                                #region Save History file
                                // History is written only when records remain in this pass.
                                if (_recordsSentThisPass < _listRecordsToSend.Count)
                                {
                                    // A resumed job subtracts from its own remaining total; a
                                    // fresh job subtracts from the full selection count. For
                                    // example, 10 selected with 4 sent leaves 6 remaining, taken
                                    // from list entries [4] through [9].
                                    if (_continuePreviousJob)
                                    {
                                        _setting.TotalRemainingSelectedRecords = _setting.TotalRemainingSelectedRecords - _recordsSentThisPass;
                                    }
                                    else
                                    {
                                        _setting.TotalRemainingSelectedRecords = _setting.TotalSelectedRecords - _recordsSentThisPass;
                                    }

                                    // Takes the next TotalRemainingSelectedRecords entries,
                                    // starting at the current index.
                                    List<int> listRemainingSelectedRecords = new List<int>();
                                    for (int i = 0; i < _setting.TotalRemainingSelectedRecords; i++)
                                    {
                                        listRemainingSelectedRecords.Add(_listRecordsToSend[(_recordsSentThisPass) + i]);
                                    }

                                    bool bStartSequence = false;
                                    StringBuilder sbSelRecords = new StringBuilder();
                                    // Sorts the numbers and compresses runs into the range syntax
                                    // that the start parser reads. For example, [3,4,5,8,10,11]
                                    // becomes "3-5,8,10-11". The start of a run writes "-", and
                                    // its last member writes the closing number.
                                    listRemainingSelectedRecords = listRemainingSelectedRecords.OrderBy(i => i).ToList();
                                    for (int i = 0; i < listRemainingSelectedRecords.Count; i++)
                                    {
                                        if (i == 0)
                                        {
                                            sbSelRecords.Append(listRemainingSelectedRecords[i].ToString());
                                        }
                                        else
                                        {
                                            // A consecutive number opens a run with "-" only once;
                                            // middle numbers write nothing.
                                            if (listRemainingSelectedRecords[i] == (listRemainingSelectedRecords[i - 1] + 1))//if sequence
                                            {
                                                if (!bStartSequence)
                                                {
                                                    sbSelRecords.Append("-");
                                                    bStartSequence = true;
                                                }
                                            }
                                            else
                                            {
                                                // A gap starts a new comma-separated item.
                                                sbSelRecords.Append(string.Format(",{0}", listRemainingSelectedRecords[i].ToString()));
                                            }

                                            if (bStartSequence)
                                            {
                                                // A run is closed with its last number when the list
                                                // ends or the next number breaks the sequence.
                                                if (i == (listRemainingSelectedRecords.Count - 1))
                                                {
                                                    sbSelRecords.Append(listRemainingSelectedRecords[i].ToString());
                                                    bStartSequence = false;
                                                }
                                                else
                                                {
                                                    if (listRemainingSelectedRecords[i + 1] != (listRemainingSelectedRecords[i] + 1))
                                                    {
                                                        sbSelRecords.Append(listRemainingSelectedRecords[i].ToString());
                                                        bStartSequence = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    _setting.RemainingSelectedRecords = sbSelRecords.ToString();
                                    
                                    // Persisted so that the next start can offer to continue from
                                    // these records.
                                    _setting.SaveDatabaseHistoryFile();
                                }
                                #endregion
                            }
                        }
                        else //Done, all the records has been sent
                        {
                            #region Prepare for next round if asked

                            // After a resumed pass, later passes go back to the full selection.
                            if (_continuePreviousJob)
                            {
                                _continuePreviousJob = false;
                                _listRecordsToSend = new List<int>(_listAllRecordsToSend);
                            }

                            // Nothing remains, so no resume data is kept.
                            _setting.TotalRemainingSelectedRecords = 0;
                            _setting.RemainingSelectedRecords = string.Empty;

                            // SequentialRepeat restarts at index 0 and keeps the timer running.
                            // _recordsSentTotal keeps growing across passes.
                            if (_setting.PrintModeOption == (int)AutoDataServerSetting.PrintModeOptions.SequentialRepeat)
                            {
                                LogData(ThisUtils.GetResourceString("AUTODATA_SERVER_STARTING_NEXT_LOOP") , Color.Blue);
                                _recordsSentThisPass = 0;
                                timer_AutoDataServer.Enabled = true;
                            }
                            #endregion
                            else
                            {
                                // Other print modes stop after one pass, report the total with
                                // singular or plural wording, and delete the history file.
                                if (_recordsSentTotal == 1)
                                {
                                    messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_FINISHED_SENDING_RECORD");
                                }
                                else
                                {
                                    messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_FINISHED_SENDING_RECORDS", _recordsSentTotal);
                                }

                                LogData(messageText, Color.Green, true);
                                toolStripStatusLabel_Status.Text = messageText;
                                StopAutoDataServer(true);

                                _setting.RemoveDatabaseHistoryFile();
                            }
                        }
                        #endregion
                    }
                }
                else if (bWaitAutoDataQueueAvailability && !string.IsNullOrEmpty(_stopCausedBy))
                {
                    // A stop requested while a queue is still unavailable ends here. It logs the
                    // stop, stops the server, and saves history with the same computation as the
                    // send path.
                    if (_autoDataServer.IsRunning())
                    {
                        if (_stopCausedBy == "User")
                        {
                            LogData(ThisUtils.GetResourceString("AUTODATA_SERVER_USER_STOPPED_SERVER"), Color.Red, true);
                        }
                        else
                        {
                            LogData(ThisUtils.GetResourceString("AUTODATA_SERVER_ERROR_STOPPED_SERVER"), Color.Red, true);
                        }

                        StopAutoDataServer(true);
                    }

                    #region Save History file
                    // Same remaining-records computation as in the send path, so both stop routes
                    // write identical history.
                    if (_recordsSentThisPass < _listRecordsToSend.Count)
                    {
                        if (_continuePreviousJob)
                        {
                            _setting.TotalRemainingSelectedRecords = _setting.TotalRemainingSelectedRecords - _recordsSentThisPass;
                        }
                        else
                        {
                            _setting.TotalRemainingSelectedRecords = _setting.TotalSelectedRecords - _recordsSentThisPass;
                        }

                        List<int> listRemainingSelectedRecords = new List<int>();
                        for (int i = 0; i < _setting.TotalRemainingSelectedRecords; i++)
                        {
                            listRemainingSelectedRecords.Add(_listRecordsToSend[(_recordsSentThisPass) + i]);
                        }

                        bool bStartSequence = false;
                        StringBuilder sbSelRecords = new StringBuilder();
                        
                        // Sorted and compressed into ranges, for example [7,8,9,12] becomes
                        // "7-9,12".
                        listRemainingSelectedRecords = listRemainingSelectedRecords.OrderBy(i => i).ToList();
                        for (int i = 0; i < listRemainingSelectedRecords.Count; i++)
                        {
                            if (i == 0)
                            {
                                sbSelRecords.Append(listRemainingSelectedRecords[i].ToString());
                            }
                            else
                            {
                                if (listRemainingSelectedRecords[i] == (listRemainingSelectedRecords[i - 1] + 1))//if sequence
                                {
                                    if (!bStartSequence)
                                    {
                                        sbSelRecords.Append("-");
                                        bStartSequence = true;
                                    }
                                }
                                else
                                {
                                    sbSelRecords.Append(string.Format(",{0}", listRemainingSelectedRecords[i].ToString()));
                                }

                                if (bStartSequence)
                                {
                                    if (i == (listRemainingSelectedRecords.Count - 1))
                                    {
                                        sbSelRecords.Append(listRemainingSelectedRecords[i].ToString());
                                        bStartSequence = false;
                                    }
                                    else
                                    {
                                        if (listRemainingSelectedRecords[i + 1] != (listRemainingSelectedRecords[i] + 1))
                                        {
                                            sbSelRecords.Append(listRemainingSelectedRecords[i].ToString());
                                            bStartSequence = false;
                                        }
                                    }
                                }
                            }
                        }
                        // Stored and saved so the next start can resume.
                        _setting.RemainingSelectedRecords = sbSelRecords.ToString();
                        _setting.SaveDatabaseHistoryFile();
                    }
                    #endregion
                }
            }

            // The clock on the status bar is updated once per tick, whatever path the tick took.
            UpdateStatusBar_Datetime();

            // A close deferred by FormClosing finishes here, after this tick has stopped the
            // server and saved history.
            if (_formClosing)
            {
                CloseForm();
            }
        }
        private void InitializeAutoDataServer()
        {
            // The previous error-message setting is kept for FormClosed to restore, and pop-ups
            // stay off while the server form is open.
            _oldConnInitErrorStatus = Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(false);
            _autoDataServer = new AutoDataServer();
        }
        private void StartAutoDataServer()
        {
            // If the server is already running, nothing is done except refreshing the controls.
            if (!_autoDataServer.IsRunning())
            {
                try
                {
                    // The server object is started before any printer set-up, so its logs cover
                    // the steps below.
                    _autoDataServer.StartAutoDataServer(_setting);

                    #region Start Server
                    PrintNodeModel selectedPrintNode = Host.PrintNodeManagerInstance.GetPrintNodeFromMessageFileFullName(_setting.TemplateMessage);

                    MessageModel templateMessage = new MessageModel();
                    // Opens its own copy of the template message, apart from the copy built in the
                    // start click.
                    templateMessage.OpenMessage(selectedPrintNode, _setting.TemplateMessage);

                    #region Clear AutoData queue if asked
                    // The queue is cleared only when the template was not sent and the setting
                    // asks for it. Each printer gets an InitializeConnection job followed by a
                    // SendAutoDataRecord job carrying a fixed command text.
                    if (_setting.DoNotSendMessage && _setting.ClearAutoDataQueueBeforeSendingDataToPrinter)
                    {
                        string strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CLEARING_THE_QUEUE");
                        LogData(strMsg, Color.Green, true);

                        List<PrinterModel> listPrinters = templateMessage.GetPrinters();

                        List<MessageModel> _messageResultList = new List<MessageModel>();
                        _messageResultList.Add(templateMessage);


                        _totalJobs = 0;
                        foreach (PrinterModel printerModel in listPrinters)
                        {
                            PrinterModel printer = printerModel;
                            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

                            #region Setup Job
                            //Initialize Job
                            PrinterConnectionModel.PrinterJob clearQueueJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.InitializeConnection, null, this);
                            jobList.Add(clearQueueJob);

                            clearQueueJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SendAutoDataRecord, "_CLEAR_ADQ_", null);
                            clearQueueJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_CLEAR_THE_QUEUE");
                            jobList.Add(clearQueueJob);
                            {
                                _totalJobs += jobList.Count;

                                IPrinterConnectionPanel printerConnectionPanel = Host.PrinterConnectionPanelInstance;
                                string printerJobTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_CLEAR_THE_QUEUE");
                                string progressMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CLEARING_THE_QUEUE");
                                // A failure is logged but does not stop the start.
                                if (printerConnectionPanel.ExecuteSimplePrinterJobs(this, printer, printerJobTitle, progressMsg, jobList))
                                {
                                    if (templateMessage.PrintersData.Count == 1)
                                    {
                                        strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CLEAR_THE_QUEUE_SUCCESS_SINGLE");
                                    }
                                    else
                                    {
                                        strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CLEAR_THE_QUEUE_SUCCESS_MULTI", printer.Id);
                                    }

                                    LogData("   " + strMsg, Color.Green, true);
                                }
                                else
                                {
                                    if (templateMessage.PrintersData.Count == 1)
                                    {
                                        strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CLEAR_THE_QUEUE_FAILURE_SINGLE");
                                    }
                                    else
                                    {
                                        strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CLEAR_THE_QUEUE_FAILURE_MULTI", printer.Id);
                                    }

                                    LogData("   " + strMsg, Color.Red, true);
                                }
                            }
                            #endregion
                        }
                    }
                    #endregion

                    #region Check and configure Print Acknowledgment
                    // Acknowledgment is enabled only on the first printer of the message. Success
                    // sets _printCompleteAcknowledgeEnabled. Failure is only logged, and records
                    // are then sent without the per-record wait.
                    if (_setting.WaitForAckBeforeSendingNextRecord)
                    {
                        string strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_ENABLING_PRINT_COMPLETE_ACKNOWLEDGE");
                        LogData(strMsg, Color.Green, true);

                        List<PrinterModel> listPrinters = templateMessage.GetPrinters();

                        List<MessageModel> _messageResultList = new List<MessageModel>();
                        _messageResultList.Add(templateMessage);

                        string messageTempFolder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();

                        _totalJobs = 0;

                        PrinterModel printer = listPrinters[0];
                        List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
                        #region Set up job
                        PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.InitializeConnection, null, this);
                        jobList.Add(printerJob);

                        printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.EnablePrintComplete, null, this);
                        printerJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_ENABLE_PRINT_COMPLETE_ACKNOWLEDGE");
                        jobList.Add(printerJob);
                        {
                            _totalJobs += jobList.Count;

                            IPrinterConnectionPanel printerConnectionPanel = Host.PrinterConnectionPanelInstance;
                            string printerJobTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_ENABLE_PRINT_COMPLETE_ACKNOWLEDGE");
                            string progressMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_ENABLING_PRINT_COMPLETE_ACKNOWLEDGE");
                            // The jobs are the connection set-up followed by EnablePrintComplete.
                            if (printerConnectionPanel.ExecuteSimplePrinterJobs(this, printer, printerJobTitle, progressMsg, jobList))
                            {
                                if (templateMessage.PrintersData.Count == 1)
                                {
                                    strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_ENABLE_PRINT_COMPLETE_ACKNOWLEDGE_SUCCESS_SINGLE");
                                }
                                else
                                {
                                    strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_ENABLE_PRINT_COMPLETE_ACKNOWLEDGE_SUCCESS_MULTI", printer.Id);
                                }

                                LogData("   " + strMsg, Color.Green, true);
                                _printCompleteAcknowledgeEnabled = true;
                            }
                            else
                            {
                                if (templateMessage.PrintersData.Count == 1)
                                {
                                    strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_ENABLE_PRINT_COMPLETE_ACKNOWLEDGE_FAILURE_SINGLE");
                                }
                                else
                                {
                                    strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_ENABLE_PRINT_COMPLETE_ACKNOWLEDGE_FAILURE_MULTI", printer.Id);
                                }

                                LogData("   " + strMsg, Color.Red, true);
                            }
                        }
                        #endregion
                    }
                    #endregion

                    #region Load database & related information
                    // The helper is disposed in the finally block below, including on the early
                    // return.
                    DataSourceDBHelper dbHelper = _setting.DataSource.GetDBHelper();
                    try
                    {
                        XmlSetting tableColumns = dbHelper.GetTableColumns();

                        _listFieldNames.Clear();
                        // Column names come from the sections' Id values in order. That order must
                        // match the columns of the table loaded next, because the command builders
                        // index both with the same j.
                        for (int i = 0; i < tableColumns.Sections.Count; i++)
                        {
                            _listFieldNames.Add(tableColumns.Sections[i].Id);
                        }

                        // Loads the whole table; record numbers later index its rows directly.
                        _selectedTable = dbHelper.GetDataSourceDataTable(null, 0);

                        if (_validMessage != null && _validMessage.MessageName == templateMessage.MessageName && _validMessage.PrintNode.Id == templateMessage.PrintNode.Id)
                        {
                            templateMessage = _validMessage;
                        }
                        else
                        {
                            // A refused sync re-enables the buttons, sets "Error" and returns. The
                            // start click then sees the reason and stops the server.
                            MessageModel syncedMessage = Host.PrintNodePanelInstance.CheckAndSyncMessageWithPrintNode(templateMessage, selectedPrintNode, false);
                            if (syncedMessage == null)
                            {
                                this.button_StartServer.Enabled = true;
                                this.button_ServerSettings.Enabled = true;
                                _stopCausedBy = "Error";
                                return;
                            }
                            _validMessage = syncedMessage;
                            templateMessage = syncedMessage;
                        }

                        _printerDataFromSelectedTemplateMessage = templateMessage.PrintersData;//always only 1 printer in AutoData Server

                        // The send counters start from zero for the new session.
                        _remainingRecordsToSend = _setting.SelectedRecords;
                        _recordsSentThisPass = 0;
                        _recordsSentTotal = 0;

                        // The acknowledgment handlers are attached only to the first printer's TCP
                        // connection. One sets the flag polled by the tick; the other logs the
                        // acknowledgment text. StopAutoDataServer detaches them from the same
                        // printer.
                        PrinterModel printer = Host.PrinterManagerInstance.GetItem(_printerDataFromSelectedTemplateMessage[0].PrinterId);

                        if (printer.PrinterConnection != null)
                        {
                            printer.PrinterConnection.TcpConnection.TcpPrintCompleteAckEvent += new TcpConnectionEventHandler(TcpConnection_TcpPrintCompleteAckEvent);
                            printer.PrinterConnection.TcpConnection.TcpPrintCompleteAckEvent += new TcpConnectionEventHandler(TcpConnection_TcpPrintCompleteAckEvent_Log);
                        }
                    }
                    finally
                    {
                        if (dbHelper != null)
                            dbHelper.Dispose();
                    }
                    #endregion
                }
                catch (Exception exc)
                {
                    // Any failure during start is logged, marked as "Error" so the caller stops
                    // the server, and shown in a dialog.
                    LogData(exc.Message, Color.Red, true);
                    _stopCausedBy = "Error";
                    GeneralUtility.ShowError(this, exc.Message);
                }

                #endregion
            }

            UpdateControlStatus();
        }
        
        void SendAutoDataRecord_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job completions can come from other threads. The call is posted to the UI thread,
            // where all the dictionaries and the timer are touched.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(SendAutoDataRecord_JobCompletedEvent), sender, e);
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                // The printer id comes from the job's own connection, so these updates reach the
                // right dictionary entries even when several printers are in use.
                string printerId = job.PrinterConnection.Printer.Id;

                if (job != null)
                {
                    string resultMessage = string.Empty;

                    // Cleanup drops the job from _jobQuene and passes this handler to the
                    // unsubscribe. A false result means the job failed, and the remaining jobs are
                    // cancelled.
                    if (ValidateJobResultAndDoJobCleanup(job, new EventHandler(SendAutoDataRecord_JobCompletedEvent)))
                    {
                        // The per-printer state is updated, and the waiting flag cleared, only
                        // when the printer returned a message.
                        if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
                        {
                            LogData("   " + ThisUtils.GetResourceString("AUTODATA_SERVER_PRINTER_RESPONSE", printerId, job.CommandResultUIMessage), Color.Green);
                            if ((PrinterConnectionModel.PrinterJobTypeEnum)job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.SendAutoDataRecord &&
                                job.CommandResult == TcpFtpCommandResultEnum.Success)
                            {
                                #region Do Recordkeeping
                                // Records that this printer confirmed the record at index
                                // _recordsSentThisPass, which is the value before the tick
                                // increments it.
                                _dictTotalRecordsSentToEachPrinter[printerId] = _recordsSentThisPass;
                                _dictAutoDataQueueAvailable[printerId] = true;
                                _dictNeedToResend[printerId] = false;
                                #endregion
                            }
                            else if ((PrinterConnectionModel.PrinterJobTypeEnum)job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.SendAutoDataRecord &&
                                job.CommandResult == TcpFtpCommandResultEnum.Failure)
                            {
                                #region Do Recordkeeping, needs resend
                                // A failed send marks the queue busy and asks for a resend. The
                                // next ticks poll the queue, and once a check succeeds the resend
                                // branch runs.
                                _dictAutoDataQueueAvailable[printerId] = false;
                                _dictNeedToResend[printerId] = true;
                                #endregion
                            }
                            else if ((PrinterConnectionModel.PrinterJobTypeEnum)job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.CheckAutoDataQueue &&
                                job.CommandResult == TcpFtpCommandResultEnum.Success)
                            {
                                #region Do Recordkeeping
                                // A successful check makes the queue available again but leaves
                                // any resend request set, so the next tick resends the record.
                                _dictAutoDataQueueAvailable[printerId] = true;
                                #endregion
                            }
                            else if ((PrinterConnectionModel.PrinterJobTypeEnum)job.JobType == PrinterConnectionModel.PrinterJobTypeEnum.CheckAutoDataQueue &&
                                job.CommandResult == TcpFtpCommandResultEnum.Failure)
                            {
                                #region Do Recordkeeping, needs resend
                                // A failed check keeps the queue busy and requests a resend, so
                                // polling continues.
                                _dictAutoDataQueueAvailable[printerId] = false;
                                _dictNeedToResend[printerId] = true;
                                #endregion
                            }

                            // Clearing this flag is what lets the spin loop in the tick finish.
                            _dictWaitingForResponse[printerId] = false;
                        }

                        //Check settings about waiting before send new data
                        timer_AutoDataServer.Interval = TIMER_INTERVAL_SENDAUTODATA;

                        //To avoid auto data queue overflow, system will wait some time after sending each data.
                        if (_setting.DelayAfterSendingRecordStatus && _setting.DelayAfterSendingRecordValue > 0)
                        {
                            // The delay is added to the base interval, so a 2000 ms delay gives
                            // 2025 ms between ticks.
                            timer_AutoDataServer.Interval += _setting.DelayAfterSendingRecordValue;

                            // Whole seconds above 1000 are logged in seconds, such as 3000 as 3.
                            // Values like 1000 or 1500 are logged in milliseconds.
                            if (_setting.DelayAfterSendingRecordValue > 1000 &
                                _setting.DelayAfterSendingRecordValue % 1000 == 0)
                            {
                                LogData("   " + ThisUtils.GetResourceString("AUTODATA_SERVER_LOG_WAIT_PERIOD_SECONDS", (_setting.DelayAfterSendingRecordValue / 1000)), Color.Green);
                            }
                            else
                            {
                                LogData("   " + ThisUtils.GetResourceString("AUTODATA_SERVER_LOG_WAIT_PERIOD_MILLISECONDS", _setting.DelayAfterSendingRecordValue), Color.Green);
                            }
                        }

                        //Check printer queue status
                        foreach (KeyValuePair<string, bool> pair in _dictAutoDataQueueAvailable)
                        {
                            // Any unavailable queue replaces the interval with the polling
                            // interval: StatusUpdateInterval seconds when it lies in 1..300,
                            // otherwise 30 seconds. For example, 5 gives 5000 ms.
                            if (pair.Value == false)
                            {
                                if (_setting.StatusUpdateInterval < 1 || _setting.StatusUpdateInterval > 300)
                                {
                                    timer_AutoDataServer.Interval = TIMER_INTERVAL_CHECKSTATUS;
                                }
                                else
                                {
                                    timer_AutoDataServer.Interval = 1000 * _setting.StatusUpdateInterval;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A failed job with no message counts as no response and stops the server
                        // on the next tick.
                        if (string.IsNullOrEmpty(job.CommandResultUIMessage))
                        {
                            string messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_NO_RESPONSE_FROM_PRINTER", printerId);
                            LogData("   " + messageText, Color.Red);
                            _stopCausedBy = "Error";
                        }
                        else if (job.CommandResultUIMessage.ToUpperInvariant().StartsWith("CONNECTED TO"))
                        {
                            string messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_PRINTER_ACCEPTED_CONNECTION", printerId);
                            LogData("   " + messageText, Color.Green);
                        }
                        else
                        {
                            // Any other failure text counts as an unexpected response and stops
                            // the server.
                            string messageText = ThisUtils.GetResourceString("AUTODATA_SERVER_UNEXPECTED_RESPONSE_FROM_PRINTER", printerId, job.CommandResultUIMessage);
                            LogData("   " + messageText, Color.Red);
                            _stopCausedBy = "Error";
                        }

                        // After a failure the next tick comes on the base interval, with no added
                        // delay.
                        timer_AutoDataServer.Interval = TIMER_INTERVAL_SENDAUTODATA;
                    }
                }

                //Decide whether to restart
                bool bStopTimer = true;
                // The timer is turned on only when no printer is still waiting. Otherwise it stays
                // off until the last outstanding completion. A stop reason always turns it on, so
                // that a tick can run the stop path.
                foreach (KeyValuePair<string, bool> pair in _dictWaitingForResponse)
                {
                    if (pair.Value == true)
                    {
                        bStopTimer = false;
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(_stopCausedBy))
                {
                    bStopTimer = true;
                }

                timer_AutoDataServer.Enabled = bStopTimer;
            }
        }
        #endregion

        #region Misc helper thread function
        private void ExecuteJobs(List<PrinterConnectionModel.PrinterJob> jobList)
        {
            // An empty list is ignored, so no connection work is started.
            if (jobList.Count > 0)
            {
                foreach (PrinterConnectionModel.PrinterJob job in jobList)
                {
                    // The general cleanup handler is attached to jobs not already flagged as
                    // handled, so each job is removed from _jobQuene when it completes.
                    if (!job.JobCompleteEventHandled)
                    {
                        job.JobCompletedEvent += new EventHandler(GeneralJob_JobCompletedEvent);
                    }
                }
                _jobQuene.AddRange(jobList);

                // Jobs are queued on _printer and run at once, so callers must set _printer to the
                // target printer before calling.
                _printer.PrinterConnection.AddJobs(jobList);
                _printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }
        private void GeneralJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Posted to the UI thread before touching _jobQuene and _printer.
            if (this.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler(GeneralJob_JobCompletedEvent), sender, e);
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    ValidateJobResultAndDoJobCleanup(job, new EventHandler(GeneralJob_JobCompletedEvent));
                }
            }
        }
        private bool ValidateJobResultAndDoJobCleanup(PrinterConnectionModel.PrinterJob job, EventHandler jobComleteHandler)
        {
            // The given handler is passed to the unsubscribe, so this cleanup does not run again
            // for the same job.
            job.JobCompletedEvent -= jobComleteHandler.Invoke;

            _jobQuene.Remove(job);

            bool bKeepExecuteJobs = true;
            // On failure, one cancel request is made for every job on _printer's connection,
            // unless the job is already cancelled or a cancel is pending.
            if (!job.Succeeded)
            {
                if (!job.Canceled && !job.CancelPending)
                {
                    //Start cancel all job in queue.
                    _printer.PrinterConnection.NotifyToCancelAllJobs();
                }

                bKeepExecuteJobs = false;// fail job will not update progress bar but send some error message
            }
            // The result is job.Succeeded. The send completion handler branches on it.
            return bKeepExecuteJobs;
        }

        private void StopAutoDataServer(bool refreshControlStatus)
        {
            // Acknowledgment is turned off only if it was turned on. DisablePrintComplete and
            // ClearConnection go to the first printer, and success clears the flag, so later stop
            // calls skip this block.
            if (_setting.WaitForAckBeforeSendingNextRecord && _printCompleteAcknowledgeEnabled)
            {
                PrintNodeModel selectedPrintNode = Host.PrintNodeManagerInstance.GetPrintNodeFromMessageFileFullName(_setting.TemplateMessage);

                MessageModel templateMessage = new MessageModel();
                templateMessage.OpenMessage(selectedPrintNode, _setting.TemplateMessage);

                #region Disable Print Complete Acknowledge
                string strMsg = string.Empty;
                strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DISABLING_PRINT_COMPLETE_ACKNOWLEDGE");
                LogData(strMsg, Color.Green, true);

                List<PrinterModel> listPrinters = templateMessage.GetPrinters();

                List<MessageModel> _messageResultList = new List<MessageModel>();
                _messageResultList.Add(templateMessage);

                string messageTempFolder = PrintNodeManager.StorageAgent.CreateMessageTempFolder();

                _totalJobs = 0;

                PrinterModel printer = listPrinters[0];
                List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
                #region Set up job
                PrinterConnectionModel.PrinterJob printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.DisablePrintComplete, null, this);
                printerJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_DISABLE_PRINT_COMPLETE_ACKNOWLEDGE");
                jobList.Add(printerJob);

                printerJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ClearConnection, null, this);
                jobList.Add(printerJob);
                {
                    _totalJobs += jobList.Count;

                    IPrinterConnectionPanel printerConnectionPanel = Host.PrinterConnectionPanelInstance;
                    string printerJobTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_DISABLE_PRINT_COMPLETE_ACKNOWLEDGE");
                    string progressMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DISABLING_PRINT_COMPLETE_ACKNOWLEDGE");
                    // A failure leaves _printCompleteAcknowledgeEnabled set, so the next stop call
                    // tries again.
                    if (printerConnectionPanel.ExecuteSimplePrinterJobs(this, printer, printerJobTitle, progressMsg, jobList))
                    {
                        if (templateMessage.PrintersData.Count == 1)
                        {
                            strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DISABLE_PRINT_COMPLETE_ACKNOWLEDGE_SUCCESS_SINGLE");
                        }
                        else
                        {
                            strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DISABLE_PRINT_COMPLETE_ACKNOWLEDGE_SUCCESS_MULTI", printer.Id);
                        }

                        LogData("   " + strMsg, Color.Green, true);
                        
                        _printCompleteAcknowledgeEnabled = false;
                    }
                    else
                    {
                        if (templateMessage.PrintersData.Count == 1)
                        {
                            strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DISABLE_PRINT_COMPLETE_ACKNOWLEDGE_FAILURE_SINGLE");
                        }
                        else
                        {
                            strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DISABLE_PRINT_COMPLETE_ACKNOWLEDGE_FAILURE_MULTI", printer.Id);
                        }

                        LogData("   " + strMsg, Color.Red, true);
                    }
                }
                #endregion
                
                #endregion
            }

            // Runs on every call, including the repeated calls from FormClosing and FormClosed.
            _autoDataServer.StopAutoDataServer(); //dispose anything associated with TCP connection also

            if (_printerDataFromSelectedTemplateMessage.Count > 0) //if message not yet loaded, count = 0
            {
                // Detaches the handlers from the same first printer they were attached to.
                // Handlers built from the same target and method compare equal, so the removal
                // matches the earlier subscription.
                PrinterModel printer = Host.PrinterManagerInstance.GetItem(_printerDataFromSelectedTemplateMessage[0].PrinterId);

                if (printer.PrinterConnection != null)
                {
                    printer.PrinterConnection.TcpConnection.TcpPrintCompleteAckEvent -= new TcpConnectionEventHandler(TcpConnection_TcpPrintCompleteAckEvent);
                    printer.PrinterConnection.TcpConnection.TcpPrintCompleteAckEvent -= new TcpConnectionEventHandler(TcpConnection_TcpPrintCompleteAckEvent_Log);
                }
            }

            // Callers that are about to close the form pass false to skip refreshing the controls.
            if (refreshControlStatus)
            {
                UpdateControlStatus();
            }
        }
        private void TcpConnection_TcpPrintCompleteAckEvent(object sender, TcpConnectionEventArgs e)
        {
            //Success signified the acknowledgment was received
            if ((int)e.Request.Command == (int)AckChainCommandsEnum.PrintCompleteAck)
            {
                bPrinterAcknowledgmentReceived = true;
            }
        }
        private void TcpConnection_TcpPrintCompleteAckEvent_Log(object sender, TcpConnectionEventArgs e)
        {
            // Posted to the UI thread before writing to the log box.
            if (this.InvokeRequired)
            {
                base.BeginInvoke(new TcpConnectionEventHandler(TcpConnection_TcpPrintCompleteAckEvent_Log), sender, e);
            }
            else
            {
                if ((int)e.Request.Command == (int)AckChainCommandsEnum.PrintCompleteAck)
                {
                    // Logs the first result string of the acknowledgment in magenta.
                    LogData(e.Request.Results[0], Color.Magenta);
                }
            }
        }
        #endregion
        #region Update UI status helpers
        private void UpdateControlStatus()
        {
            // Invalid settings disable both buttons and replace the log with a prompt to open the
            // settings. UpdateStatusBar_AutoDataServerData then sets the final button state.
            bool bIsValid = AutoDataServerForm.IsDataValid(ref _setting);
            if (bIsValid)
            {
                button_StartServer.Enabled = true;
            }
            else
            {
                //Stop Server 
                button_StartServer.Enabled = false;
                button_StopServer.Enabled = false;

                richTextBox_ServerLog.Clear();
                string logMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CLICK_SERVER_SETTINGS");
                LogDataToRTF(logMsg, Color.DarkGreen, false);
                toolStripStatusLabel_Status.Text = logMsg;
            }
            UpdateStatusBar_AutoDataServerData();
        }
        private void UpdateStatusBar_Datetime()
        {
            // The "T" format shows the long time in the current culture.
            DateTime date = DateTime.Now;
            toolStripStatusLabel_TimeDate.Text = date.ToString("T");
        }
        delegate void UpdateStatusBarDBServerDataDelegate();
        private void UpdateStatusBar_AutoDataServerData()
        {
            // Off the UI thread, the call is posted back and does nothing else.
            bool bIsRunning = _autoDataServer.IsRunning();
            if (this.InvokeRequired)
            {
                BeginInvoke(new UpdateStatusBarDBServerDataDelegate(UpdateStatusBar_AutoDataServerData));
            }
            else
            {
                //status bar
                bool bIsValid = AutoDataServerForm.IsDataValid(ref _setting);
                // Invalid settings disable starting and stopping. Valid settings allow start and
                // settings only while stopped, and stop only while running.
                if (!bIsValid)
                {
                    //Stop Server 
                   button_StartServer.Enabled = false;
                   button_StopServer.Enabled = false;
                }
                else
                {
                    //Stop Server 
                   button_StartServer.Enabled = !bIsRunning;
                   button_StopServer.Enabled = bIsRunning;
                   button_ServerSettings.Enabled = !bIsRunning;
                }

               // Green with the running text while the server runs, red with the stopped text
               // otherwise. The sent-record count is refreshed too.
               toolStripStatusLabel_ServerStatus.BackColor = bIsRunning ? Color.Green : Color.Red;
               toolStripStatusLabel_ServerStatus.Text = ThisUtils.GetResourceString(bIsRunning ? "AUTODATA_SERVER_STATUS_SERVERRUNNING" : "AUTODATA_SERVER_STATUS_SERVERSTOPPED");
               toolStripStatusLabel_MessageCount.Text = ThisUtils.GetResourceString("AUTODATA_SERVER_STATUS_RECORDS_SENT", _recordsSentTotal);
            }
        }
        #endregion
        #region Some useful functions
        #region Setup Server
        private string GetAutoDataServerLocation()
        {
            // Reads the "folder" property of the "General" item in the definition file. A relative
            // value, with no drive colon and not starting with "\\", is appended to the definition
            // file's folder. For example, "Srv" becomes basePath + "Srv", while "E:\Srv" stays as
            // given.
            string folder = string.Empty;

            string definitionFile = Host.PrintNodeStorageAgentInstance.GetAutoDataServerDefinitionFile();
            string basePath = FileIOUtility.GetPathNameFromFullPath(definitionFile);

            XmlSetting xmlDef = new XmlSetting();
            try
            {
                if (File.Exists(definitionFile))
                {
                    xmlDef.Load(definitionFile, true);
                    PropertyList database = xmlDef.GetItem("General");
                    if (database != null)
                    {
                        folder = database.GetProperty("folder", string.Empty).Trim();
                        if (!string.IsNullOrEmpty(folder) &&
                             folder.IndexOf(':') < 0 &&
                             !folder.StartsWith(@"\\"))
                        {
                            folder = basePath + folder;
                        }
                    }
                }
            }
            catch { }

            // A missing file, missing item or empty property all lead to basePath +
            // "AutoDataServer".
            if (string.IsNullOrEmpty(folder))
            {
                folder = basePath + DEFAULT_SERVER_LOCATION_NAME;
            }

            return folder;
        }
        private bool LoadAutoDataServerSetting(string folder, ref AutoDataServerSetting setting)
        {
            bool success = false;

            // Creates the setting object when the caller passes null, so _setting exists after
            // Load even if initializing fails.
            if (setting == null)
            {
                setting = new AutoDataServerSetting();
            }

            try
            {
                setting.InitializeServer(folder);

                success = true;
            }
            catch (Exception exec)
            {
                // A failed initialization is shown to the user and reported as false.
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("AUTODATA_SERVER_ERROR_LOADSERVERSETTING", exec.Message));
            }
            return success;
        }
        private bool ModifyAutoDataServerSetting(ref AutoDataServerSetting setting)
        {
            // Connection error messages are allowed while the dialog is open, since the dialog may
            // test connections. They are silenced again afterwards.
            Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(true);

            bool hasChanged = false;
            AutoDataServerSettingsForm form = new AutoDataServerSettingsForm();
            form.SetData(setting, Host.DatasourceManagerInstance);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                AutoDataServerSetting newSetting = form.GetSettingsData();

                // Only a setting that actually changed is copied in. The history file of the old
                // data source, named ServerFolder + dbFile + "_" + table + ".History", is deleted
                // first so a stale resume is not offered.
                if (setting.IsServerSettingChanged(newSetting))
                {
                    //Check if old connection history file still needed
                    if (setting.DataSource != null)
                    {
                        string dbFile = Path.GetFileNameWithoutExtension(setting.DataSource.DataSourceName);
                        string dbTable = setting.DataSource.Table;
                        string historyFile = setting.ServerFolder + dbFile + "_" + dbTable + ".History";

                        if (File.Exists(historyFile))
                        {
                            _setting.RemoveDatabaseHistoryFile();
                        }
                    }

                    // Copies into the existing object, so the setting object itself is kept and
                    // the caller's reference stays valid.
                    setting.Copy(newSetting);
                    hasChanged = true;
                }
            }
            form.Dispose();

            Host.PrinterConnectionPanelInstance.EnableConnectionInitializeErrorMessage(false);
            UpdateControlStatus();

            // True only when the dialog returned OK and the settings changed.
            return hasChanged;
        }
        public static bool IsDataValid(ref AutoDataServerSetting setting)
        {
            // A missing data source fails at once, before its fields are read.
            if (setting.DataSource == null)
            {
                return false;
            }
            #region Validate data pre-prompt
            // A data source must be chosen, named, have a table and report that it is ready to
            // connect.
            if (setting.DataSource.DBMS == DBMSTypeEnum.None || //data source not selected
                string.IsNullOrEmpty(setting.DataSource.DataSourceName) ||
                string.IsNullOrEmpty(setting.DataSource.Table) ||
                !setting.DataSource.IsReadyToConnect())
            {
                return false;
            }

            // Also required: some selected records, PrintQuantityOption 1..3, Multiple with a
            // value of 2..65535, Field with a field name, StatusUpdateInterval 1..300, an existing
            // template file, and PrintModeOption 1..3. For example, Multiple with a quantity of 1
            // is invalid.
            if (string.IsNullOrEmpty(setting.SelectedRecords) ||
                setting.PrintQuantityOption < 1 ||
                setting.PrintQuantityOption > 3 ||
                (setting.PrintQuantityOption == (int)AutoDataServerSetting.PrintQuantityOptions.Multiple &&
                (setting.PrintQuantityUserValue < 2 || setting.PrintQuantityUserValue > 65535)) ||
                (setting.PrintQuantityOption == (int)AutoDataServerSetting.PrintQuantityOptions.Field &&
                string.IsNullOrEmpty(setting.PrintQuantityFieldValue)) ||
                setting.StatusUpdateInterval < 1 ||
                setting.StatusUpdateInterval > 300 ||
                string.IsNullOrEmpty(setting.TemplateMessage) || !File.Exists(setting.TemplateMessage) ||
                setting.PrintModeOption < 1 ||
                setting.PrintModeOption > 3)
            {
                return false;
            }

            // Every field-map entry of every printer needs a non-zero index and a field name; a
            // single bad entry rejects the whole setting.
            for (int i = 0; i < setting.AutoDataIndexToDatabaseFieldList.Count; i++)
            {
                foreach (KeyValuePair<int, string> pair in setting.AutoDataIndexToDatabaseFieldList[i])
                {
                    if (pair.Key == 0 || string.IsNullOrEmpty(pair.Value))
                    {
                        return false;
                    }
                }
            }
            #endregion

            return true;
        }
        #endregion
        #region Log related
        string PreprocessAckString_CRLF(object ackData)
        {
            StringBuilder sbText = new StringBuilder();
            // Null input gives an empty string. Otherwise LF becomes "<LF>" and CR becomes "<CR>",
            // so "OK\r\n" gives "OK<CR><LF>".
            if (ackData != null)
            {
                sbText.Append(ackData.ToString());
                sbText.Replace("\n", "<LF>");
                sbText.Replace("\r", "<CR>");
            }

            return sbText.ToString();
        }
        delegate void LogDataDelegate(string log, Color color, bool bShowOnStatusBar = false);
        /// <summary>
        /// Main function to save log to file and display on the RTF box. Note: we need to be time conscious as to what is
        /// logged. Eg. not logging the status when no_response from printer occurred, generating 100 log per second
        /// </summary>
        /// <param name="logData"></param>
        void LogData(string log, Color color, bool bShowOnStatusBar = false)
        {
            // Line breaks are made visible so that each entry stays on one line in the file and in
            // the box.
            log = log.Replace("\n", "<LF>");
            log = log.Replace("\r", "<CR>");

            // The file copy gets a "*** " prefix. The box copy is time-stamped.
            _autoDataServer.LogData("*** " + log, false);
            LogDataToRTF(log, color, true);

            if (bShowOnStatusBar)
            {
                this.toolStripStatusLabel_Status.Text = log.Trim();
            }
        }
        private void LogAutoDataRecord(string AutoDataRecord)
        {
            // The same CR/LF replacement keeps each record on one line of the record log, and the
            // duplicate check reads that log one line at a time.
            AutoDataRecord = AutoDataRecord.Replace("\n", "<LF>");
            AutoDataRecord = AutoDataRecord.Replace("\r", "<CR>");

            _autoDataServer.LogAutoDataRecord(AutoDataRecord);
        }

        /// <summary>
        /// Wrapper method around log to rich text box. Ensure it's on the UI thread.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="color"></param>
        void LogDataToRTF(string log, Color color, bool ShowTimeStamp = true)
        {
            // Off the UI thread, the call is re-posted through LogData with only log and color.
            // That path also writes the server log file and uses the default time-stamp flag.
            if (this.InvokeRequired)
            {
                BeginInvoke(new LogDataDelegate(LogData), new object[] { log, color });
            }
            else
            {
                // The box is read-only for users and is unlocked only while text is inserted.
                richTextBox_ServerLog.ReadOnly = false;
                int nMaxLines = Host.Settings.LogLines;
                if (richTextBox_ServerLog.Lines.Length > nMaxLines)
                {
                    richTextBox_ServerLog.Select(0, richTextBox_ServerLog.GetFirstCharIndexFromLine(richTextBox_ServerLog.Lines.Length - nMaxLines));
                    richTextBox_ServerLog.SelectedText = string.Empty;
                }
                string time = DateTime.Now.ToString("MM/dd HH:mm:ss");
                // The caret moves to the end, so the color applies only to the newly inserted
                // text.
                richTextBox_ServerLog.Select(richTextBox_ServerLog.TextLength, 0);
                richTextBox_ServerLog.SelectionColor = color;
                if (ShowTimeStamp)
                {
                    richTextBox_ServerLog.SelectedText = String.Format("[{0}]\t{1}\n", time, log);
                }
                else
                {
                    richTextBox_ServerLog.SelectedText = String.Format("{0}\n", log);
                }
                richTextBox_ServerLog.ScrollToCaret();
                richTextBox_ServerLog.ReadOnly = true;
            }
        }
        #endregion

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components, including the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Implement IServerModule
        /// <summary>
        /// Raised at the start of Load.
        /// </summary>
        public event EventHandler ModuleLoaded;
        /// <summary>
        /// Raised at the end of FormClosed, after cleanup.
        /// </summary>
        public event EventHandler ModuleUnloaded;
        public void Unload()
        {
            // The host's unload closes through CloseForm, so no confirmation prompt is shown.
            CloseForm();
        }
        #endregion
        #region IProgressMonitor Members

        /// <summary>
        /// Called by each individual job to notify the progress update when executing.
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="status"></param>
        /// <param name="data"></param>
        /// <param name="jobId"></param>
        public void SetJobProgress(int progress, string status, object data, string jobId = null)
        {
            // Progress reports can arrive from job threads and are posted to the UI thread.
            BeginInvoke(new SetJobProgressDelegate(SetJobProgressInternal), new object[] { progress, status, data, jobId });
        }

        /// <summary>
        /// Called by each individual job when job completed.
        /// </summary>
        /// <param name="completeFlag"></param>
        /// <param name="data"></param>
        /// <param name="jobId"></param>
        public void SetJobCompleted(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            // Completion reports are also posted. They update the job counter and the log on the
            // UI thread.
            BeginInvoke(new SetJobCompletedDelegate(SetJobCompletedInternal), new object[] { completeFlag, data, jobId });
        }

        public bool IsCanceled()
        {
            // Reports the flag kept in _progressMonitorCanceled.
            return _progressMonitorCanceled;
        }

        public bool IsPaused()
        {
            // This monitor never reports a paused state.
            return false;
        }
        public bool IsReady()
        {
            return _progressMonitorIsReady;
        }

        #endregion
        #region IProcessMonitorForm Members
        public void ShowUI(IWin32Window owner)
        {
            // Shows the form modally over the given owner.
            this.ShowDialog(owner);
        }

        /// <summary>
        /// Exponse BaseForm's internal variable to sub form. Nothing much function in this form.
        /// </summary>
        protected bool _progressMonitorCanceled = false;
        /// <summary>
        /// Exponse BaseForm's internal variable to sub form. Nothing much function in this form.
        /// </summary>
        protected bool _progressMonitorIsReady = false;

        protected void SetJobProgressInternal(int progress, string status, object data, string jobId = null)
        {
            // When a job id is given, the form is only repainted.
            if (jobId != null)
            {
                int jobIndex = 0;
                int.TryParse(jobId, out jobIndex);
                this.Update();
            }
        }
        private void ShowJobResult(PrinterConnectionModel.PrinterJob job)
        {
            // Stopping is allowed once a batch of jobs has finished.
            this.button_StopServer.Enabled = true;
        }
        protected void SetJobCompletedInternal(ProcessCompleteTypeEnum completeFlag, object data, string jobId = null)
        {
            PrinterConnectionModel.PrinterJob printerJob = null;
            if (data is PrinterConnectionModel.PrinterJob)
            {
                printerJob = data as PrinterConnectionModel.PrinterJob;
            }

            // Counts every finished job against _totalJobs for the status text, for example "3 of
            // 5".
            _totalJobsFinished++;

            toolStripStatusLabel_Status.Text = ThisUtils.GetResourceString("AUTODATA_SERVER_JOBS_COMPLETED", _totalJobsFinished, _totalJobs);
            // Logs the job's result message as it arrives.
            LogData("   " + printerJob.CommandResultUIMessage, Color.Green); //Log jobs as they come in should be okay
            #region Set job complete status for future usage.
            //Calculate the progress result.
            int resultSuccessCount = 0;
            int resultFailCount = 0;
            // Tallies the results of _printerTasks; failures and cancellations both count as
            // failures.
            foreach (PrinterConnectionModel.PrinterTaskItem taskItem in _printerTasks)
            {
                ProcessCompleteTypeEnum oneTaskResult = taskItem.GetTaskResult();
                if (oneTaskResult == ProcessCompleteTypeEnum.Success)
                {
                    resultSuccessCount++;
                }
                else if (oneTaskResult == ProcessCompleteTypeEnum.Failure || oneTaskResult == ProcessCompleteTypeEnum.Canceled)
                {
                    resultFailCount++;
                }
            }


            this.Update();
            // When the finished count reaches the batch total, the stop button is enabled.
            if (_totalJobs == _totalJobsFinished)
            {
                ShowJobResult(printerJob);

                button_StopServer.Enabled = true;
            }
            #endregion
        }

        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Container for the designer components. It is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Label label_ServerStatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_ServerLog;
        private NorleRio.Orion.UI.RichTextBox50W richTextBox_ServerLog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_ServerOperation;
        private System.Windows.Forms.Button button_StartServer;
        private System.Windows.Forms.Button button_StopServer;
        private System.Windows.Forms.Button button_ServerSettings;
        private System.Windows.Forms.StatusStrip statusStrip_ServerStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Status;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ServerStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_MessageCount;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_TimeDate;
        /// <summary>
        /// The single timer that drives the whole send loop. Its Interval is switched between the
        /// base, polling and stop values.
        /// </summary>
        private System.Windows.Forms.Timer timer_AutoDataServer;

        /// <summary>
        /// Designer layout: the log box with the button column, and the status strip with status,
        /// server state, record count and clock. It also wires the form, button and timer events
        /// used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoDataServerForm));
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel_ServerLog = new System.Windows.Forms.TableLayoutPanel();
            this.richTextBox_ServerLog = new NorleRio.Orion.UI.RichTextBox50W();
            this.tableLayoutPanel_ServerOperation = new System.Windows.Forms.TableLayoutPanel();
            this.button_StartServer = new System.Windows.Forms.Button();
            this.button_StopServer = new System.Windows.Forms.Button();
            this.button_ServerSettings = new System.Windows.Forms.Button();
            this.statusStrip_ServerStatus = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_ServerStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_MessageCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_TimeDate = new System.Windows.Forms.ToolStripStatusLabel();
            this.label_ServerStatus = new System.Windows.Forms.Label();
            this.timer_AutoDataServer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel_Main.SuspendLayout();
            this.tableLayoutPanel_ServerLog.SuspendLayout();
            this.tableLayoutPanel_ServerOperation.SuspendLayout();
            this.statusStrip_ServerStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            resources.ApplyResources(this.tableLayoutPanel_Main, "tableLayoutPanel_Main");
            this.tableLayoutPanel_Main.Controls.Add(this.tableLayoutPanel_ServerLog, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.statusStrip_ServerStatus, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.label_ServerStatus, 0, 0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            // 
            // tableLayoutPanel_ServerLog
            // 
            resources.ApplyResources(this.tableLayoutPanel_ServerLog, "tableLayoutPanel_ServerLog");
            this.tableLayoutPanel_ServerLog.Controls.Add(this.richTextBox_ServerLog, 0, 0);
            this.tableLayoutPanel_ServerLog.Controls.Add(this.tableLayoutPanel_ServerOperation, 1, 0);
            this.tableLayoutPanel_ServerLog.Name = "tableLayoutPanel_ServerLog";
            // 
            // richTextBox_ServerLog
            // 
            resources.ApplyResources(this.richTextBox_ServerLog, "richTextBox_ServerLog");
            this.richTextBox_ServerLog.Name = "richTextBox_ServerLog";
            this.richTextBox_ServerLog.ReadOnly = true;
            this.richTextBox_ServerLog.Resize += new System.EventHandler(this.richTextBox_ServerLog_Resize);
            // 
            // tableLayoutPanel_ServerOperation
            // 
            resources.ApplyResources(this.tableLayoutPanel_ServerOperation, "tableLayoutPanel_ServerOperation");
            this.tableLayoutPanel_ServerOperation.Controls.Add(this.button_StartServer, 0, 0);
            this.tableLayoutPanel_ServerOperation.Controls.Add(this.button_StopServer, 0, 1);
            this.tableLayoutPanel_ServerOperation.Controls.Add(this.button_ServerSettings, 0, 3);
            this.tableLayoutPanel_ServerOperation.Name = "tableLayoutPanel_ServerOperation";
            // 
            // button_StartServer
            // 
            resources.ApplyResources(this.button_StartServer, "button_StartServer");
            this.button_StartServer.Name = "button_StartServer";
            this.button_StartServer.UseVisualStyleBackColor = true;
            this.button_StartServer.Click += new System.EventHandler(this.button_StartServer_Click);
            // 
            // button_StopServer
            // 
            resources.ApplyResources(this.button_StopServer, "button_StopServer");
            this.button_StopServer.Name = "button_StopServer";
            this.button_StopServer.UseVisualStyleBackColor = true;
            this.button_StopServer.Click += new System.EventHandler(this.button_StopServer_Click);
            // 
            // button_ServerSettings
            // 
            resources.ApplyResources(this.button_ServerSettings, "button_ServerSettings");
            this.button_ServerSettings.Name = "button_ServerSettings";
            this.button_ServerSettings.UseVisualStyleBackColor = true;
            this.button_ServerSettings.Click += new System.EventHandler(this.button_ServerSettings_Click);
            // 
            // statusStrip_ServerStatus
            // 
            this.statusStrip_ServerStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Status,
            this.toolStripStatusLabel_ServerStatus,
            this.toolStripStatusLabel_MessageCount,
            this.toolStripStatusLabel_TimeDate});
            resources.ApplyResources(this.statusStrip_ServerStatus, "statusStrip_ServerStatus");
            this.statusStrip_ServerStatus.Name = "statusStrip_ServerStatus";
            this.statusStrip_ServerStatus.ShowItemToolTips = true;
            // 
            // toolStripStatusLabel_Status
            // 
            this.toolStripStatusLabel_Status.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel_Status.Name = "toolStripStatusLabel_Status";
            resources.ApplyResources(this.toolStripStatusLabel_Status, "toolStripStatusLabel_Status");
            this.toolStripStatusLabel_Status.Spring = true;
            // 
            // toolStripStatusLabel_ServerStatus
            // 
            resources.ApplyResources(this.toolStripStatusLabel_ServerStatus, "toolStripStatusLabel_ServerStatus");
            this.toolStripStatusLabel_ServerStatus.BackColor = System.Drawing.Color.Red;
            this.toolStripStatusLabel_ServerStatus.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabel_ServerStatus.Name = "toolStripStatusLabel_ServerStatus";
            // 
            // toolStripStatusLabel_MessageCount
            // 
            this.toolStripStatusLabel_MessageCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.toolStripStatusLabel_MessageCount.Name = "toolStripStatusLabel_MessageCount";
            resources.ApplyResources(this.toolStripStatusLabel_MessageCount, "toolStripStatusLabel_MessageCount");
            // 
            // toolStripStatusLabel_TimeDate
            // 
            this.toolStripStatusLabel_TimeDate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.toolStripStatusLabel_TimeDate.Name = "toolStripStatusLabel_TimeDate";
            resources.ApplyResources(this.toolStripStatusLabel_TimeDate, "toolStripStatusLabel_TimeDate");
            // 
            // label_ServerStatus
            // 
            resources.ApplyResources(this.label_ServerStatus, "label_ServerStatus");
            this.label_ServerStatus.Name = "label_ServerStatus";
            // 
            // timer_AutoDataServer
            // 
            this.timer_AutoDataServer.Tick += new System.EventHandler(this.timer_AutoDataServer_Tick);
            // 
            // AutoDataServerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Name = "AutoDataServerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoDataServerForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AutoDataServerForm_FormClosed);
            this.Load += new System.EventHandler(this.AutoDataServerForm_Load);
            this.Resize += new System.EventHandler(this.AutoDataServerForm_Resize);
            this.Shown += new System.EventHandler(this.AutoDataServerForm_Shown);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.tableLayoutPanel_Main.PerformLayout();
            this.tableLayoutPanel_ServerLog.ResumeLayout(false);
            this.tableLayoutPanel_ServerOperation.ResumeLayout(false);
            this.statusStrip_ServerStatus.ResumeLayout(false);
            this.statusStrip_ServerStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

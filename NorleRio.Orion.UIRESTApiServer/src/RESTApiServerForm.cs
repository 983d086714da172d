/*
 * Hosts the REST API server in a window and shows its activity. Load creates the server,
 * subscribes to its two events, publishes the server and this form to OrionBartenderInterface and
 * starts the clock timer. Shown may auto-start the server, and the buttons start, stop or
 * reconfigure it. Server events arrive on request threads and are reposted to the UI thread with
 * BeginInvoke, where they refresh the request count or append a colored line to the log box and
 * the file log. FormClosed stops the server, unhooks its events, closes the file log and raises
 * ModuleUnloaded, so every handler that uses _server relies on running between Load and
 * FormClosed.
 */
using Nancy.Hosting.Self;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UIRESTApiServer.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace NorleRio.Orion.UIRESTApiServer
{
    public partial class RESTApiServerForm : OrionFormBase, IServerModule
    {
        /// <summary>
        /// Null until Load and set back to null in FormClosed.
        /// </summary>
        RESTApiServer _server = null;
        /// <summary>
        /// Created lazily by InitializeLogFile only when file logging is enabled and otherwise
        /// stays null, so each use checks for null.
        /// </summary>
        BufferedFileLog _fileLog = null;
        /// <summary>
        /// Set by CloseForm so that FormClosing skips the confirmation prompt when the close comes
        /// from code rather than the user.
        /// </summary>
        bool _programmaticallyClose = false;

        public RESTApiServerForm() : base()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Implementation of IServerModule
        /// </summary>

        public event EventHandler ModuleLoaded;
        public event EventHandler ModuleUnloaded;

        /// <summary>
        /// Goes through CloseForm so a running server does not trigger the user prompt; FormClosed
        /// then stops the server and raises ModuleUnloaded.
        /// </summary>
        public void Unload()
        {
            CloseForm();
        }



        /// <summary>
        /// Implementation of OrionFormBase methods
        /// </summary>
        protected override void ApplyLanguageChangeInternal(System.ComponentModel.ComponentResourceManager rm)
        {
            // Applies resource strings to the components in the designer container, then mirrors
            // the layout of the form and those components for right-to-left languages.
            GeneralUtility.ApplyLangugageResourceForFormComponents(this.components.Components, rm);

            ApplyRightToLeftLayoutForForm(this);
            ApplyRightToLeftLayoutForComponents(this.components.Components);
        }



        /// <summary>
        /// Start here
        /// </summary>
        private void RESTApiServerForm_Load(object sender, EventArgs e)
        {
            // notify parent that this module is loaded
            ModuleLoaded?.Invoke(this, null);

            // setup necessary things
            InitializeLogFile();
            // Must exist before Shown, the buttons or the timer run, because they all dereference
            // it.
            _server = new RESTApiServer();

            _server.RequestProgressInfoPublish += _server_RequestProgressInfoPublish;
            _server.RequestReceived += _server_RequestReceived;


            // *** For working with Orion.Bartender module ***
            //      set _server instance to static field Host.HostServer
            OrionBartenderInterface.HostServer = _server;
            // From here on OrionBartenderInterface exposes both the server instance and this form
            // through static fields.
            OrionBartenderInterface.GuiForm = this;



            this.serverLogRichTextBox.Clear();
            // The designer sets a 1000 ms interval, so the clock label is refreshed once a second.
            mainTimer.Start();
        }

        /// <summary>
        /// When server gui has finished loading
        /// </summary>
        private void RESTApiServerForm_Shown(object sender, EventArgs e)
        {
            // auto start server
            if (Host.CommandLineStartAPIServer || Host.Settings.AutoStartAPIServer)
            {
                // Passes false because UpdateControlStatus runs right after, whether or not
                // auto-start happened, so the controls are refreshed once.
                StartHostServer(false);
            }

            UpdateControlStatus();
        }

        private void RESTApiServerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the form is being closed but the server is running, prompt for user to confirm or cancel.
            if (e.CloseReason == CloseReason.UserClosing && !_programmaticallyClose && _server.IsRunning())
            {
                // Declining the prompt cancels the close; closes for other reasons, or through
                // CloseForm, never prompt.
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("APISERVER_PROMPT_CLOSESERVER"), false, null))
                {
                    e.Cancel = true;
                }
            }
        }

        private void RESTApiServerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Passes false because the controls are being torn down; StopHostServer still flushes
            // the file log before it is closed below.
            StopHostServer(false);

            // unhook server event
            _server.RequestProgressInfoPublish -= _server_RequestProgressInfoPublish;
            _server.RequestReceived -= _server_RequestReceived;
            _server = null;

            // close file log file
            _fileLog?.Close();

            // notify parent that this module is unloaded
            ModuleUnloaded?.Invoke(this, null);
        }

        private void RESTApiServerForm_Resize(object sender, EventArgs e)
        {
            // minimize to tray
            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                // Hides the window when it is minimized.
                this.Visible = false;
            }
        }


        private void startServerButton_Click(object sender, EventArgs e)
        {
            StartHostServer();
        }

        private void stopServerButton_Click(object sender, EventArgs e)
        {
            StopHostServer();
        }

        private void serverSettingsButton_Click(object sender, EventArgs e)
        {
            // Captured before the dialog so that a changed port can be detected after OK.
            int orgPort = Host.Settings.APIServerPort;

            using (var dlg = new RESTApiServerSettingForm())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // LOG update
                    InitializeLogFile();

                    // Only a port change restarts the server; other accepted settings only re-run
                    // InitializeLogFile, which creates the file log if logging was just enabled.
                    if (orgPort != Host.Settings.APIServerPort)
                    {
                        RestartHostServer();
                    }
                }
            }
        }



        /// <summary>
        /// Main intervel timer for time update
        /// </summary>
        private void mainTimer_Tick(object sender, EventArgs e)
        {
            UpdateStatusBar_Datetime();
        }



        private void InitializeLogFile()
        {
            if (Host.Settings.APIServerLogOperation)
            {
                if (_fileLog == null)
                {
                    // The folder path is joined to the file name by plain concatenation.
                    _fileLog = new BufferedFileLog(Host.LogFolder + "APIServer_{0}.log", 4194304);
                }
            }
        }

        private void UpdateControlStatus()
        {
            // Every control in the status area follows this one flag, so they stay consistent
            // after each start or stop.
            bool serverRunning = _server.IsRunning();

            // start, stop button
            startServerButton.Enabled = !serverRunning;
            stopServerButton.Enabled = serverRunning;

            // on status bar, status box
            serverStatusToolStripStatusLabel.BackColor = serverRunning ? Color.Green : Color.Red;
            // The resource key is chosen by running state, and the label turns green or red to
            // match.
            serverStatusToolStripStatusLabel.Text = ThisUtils.GetResourceString(serverRunning ? "APISERVER_STATUS_SERVERRUNNING" : "APISERVER_STATUS_SERVERSTOPPED");

            UpdateStatusBar_RequestCount();
            UpdateStatusBar_Datetime();
        }

        private void UpdateStatusBar_RequestCount()
        {
            // The current count is inserted into the resource format string by
            // ThisUtils.GetResourceString.
            requestCountToolStripStatusLabel.Text = ThisUtils.GetResourceString("APISERVER_STATUS_REQCOUNT", _server.RequestCount);
        }

        private void UpdateStatusBar_Datetime()
        {
            var dt = DateTime.Now;
            // The "T" format gives the current culture's long time pattern, such as 9:49:05 AM
            // under en-US.
            datetimeToolStripStatusLabel.Text = dt.ToString("T");
        }



        private void CloseForm()
        {
            this.Cursor = Cursors.Default;

            // Set before Close so that FormClosing sees it during the same call.
            this._programmaticallyClose = true;
            this.Close();
        }


        /// <summary>
        /// Returns what StartServer returns; the finally block restores the cursor even if
        /// StartServer throws, in which case the controls are not refreshed.
        /// </summary>
        private bool StartHostServer(bool updateControlStatus = true)
        {
            var ret = false;

            this.Cursor = Cursors.WaitCursor;
            try
            {
                ret = _server.StartServer();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            
            if (updateControlStatus) UpdateControlStatus();

            return ret;
        }

        private void StopHostServer(bool updateControlStatus = true)
        {
            _server.StopServer();

            if (_fileLog != null)
            {
                // Writes any buffered log text to disk after the server stops.
                _fileLog.FlushBufferLogToFile();
            }

            if (updateControlStatus) UpdateControlStatus();
        }

        private bool RestartHostServer()
        {
            if (_server.IsRunning())
            {
                // The user is told about the restart before a running server is stopped;
                // StartHostServer then refreshes the controls once.
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("APISERVER_PROMPT_RESTARTSERVER"), null);

                StopHostServer(false);
            }

            return StartHostServer();
        }











        /// <summary>
        /// On server gui, when a request is received
        /// </summary>
        private void _server_RequestReceived(object sender, EventArgs e)
        {
            // Raised on the request thread; BeginInvoke queues this same handler on the UI thread
            // without waiting, and that second call takes the else branch.
            if (this.InvokeRequired)
            {
                // change thread of execution context from calling (Nancy Handling Thread) to main thread
                this.BeginInvoke(new EventHandler(_server_RequestReceived), new object[] { sender, e });
            }
            else
            {
                UpdateStatusBar_RequestCount();
            }
        }

        /// <summary>
        /// On server gui, display request log to user
        /// </summary>
        private void _server_RequestProgressInfoPublish(object sender, EventArgs e)
        {
            // Arguments of any other type are ignored.
            DataEventArgs dataEventArgs = e as DataEventArgs;
            if (dataEventArgs != null)
            {
                object[] progressInfo = dataEventArgs.Data as Object[];

                #region [ Extract Log Message parameters ]

                // log prarmeter transfer from publisher does
                // 1. reqId 
                // 2. log
                // 3. Log Text Color
                // 4. Add Timestamp to Log or not
                // 5. Log Text Indentation

                // reqId
                string logText = String.Empty;
                // Element 0 is cast to long; a positive request id wraps the message in the
                // APISERVER_LOG_REQUEST format together with the id, while zero or below uses the
                // message unchanged. Elements 0 and 1 are required; elements 2 to 4 are optional
                // and default to DarkBlue, true and 0.
                if ((long)progressInfo[0] > 0)
                {
                    logText = ThisUtils.GetResourceString("APISERVER_LOG_REQUEST", progressInfo[0], progressInfo[1]);
                }
                else
                {
                    logText = progressInfo[1].ToString();
                }

                // log Color
                Color logColor = (progressInfo.Length > 2) ? ((Color)progressInfo[2]) : Color.DarkBlue;
                // May override the sender's color with red.
                logColor = GetLogColor(logText, logColor);

                // add timestamp ?
                bool timestamp = ((progressInfo.Length > 3)) ? ((bool)progressInfo[3]) : true;

                // ident ?
                int ident = ((progressInfo.Length > 4)) ? ((int)progressInfo[4]) : 0;

                #endregion


                LogData(logText, logColor, timestamp, ident);
            }
        }

        private Color GetLogColor(string data, Color defaultColor)
        {
            var color = defaultColor;
            
            var toUpperData = data.TrimStart().ToUpper();
            // Case-insensitive substring match, so "Request failed" becomes "REQUEST FAILED",
            // contains FAILED and is shown red.
            if (toUpperData.Contains("ERROR") || toUpperData.Contains("FAILED") || toUpperData.Contains("FAILURE"))
            {
                color = Color.Red;
            }

            return color;
        }


        /// <summary>
        /// Matches LogData's signature so that BeginInvoke can repost the call with the same four
        /// arguments.
        /// </summary>
        private delegate void LogDataFunctionDelegate(string log, Color color, bool timestamp, int indent);

        private void LogData(string log, Color color, bool timestamp = true, int indent = 0)
        {
            if (this.InvokeRequired)
            {
                // change thread of execution context from calling (Nancy Handling Thread) to main thread
                this.BeginInvoke(new LogDataFunctionDelegate(LogData), new object[] { log, color, timestamp, indent });
            }
            else
            {
                // The file log gets the full, untruncated text before any trimming for display.
                LogDataToFile(log);


                // The box is made writable only for these edits and made read-only again at the
                // end.
                serverLogRichTextBox.ReadOnly = false;

                int max_lines = Host.Settings.LogLines;

                // remove extra logs to keep maximum lines from Settings
                if (serverLogRichTextBox.Lines.Length > max_lines)
                {
                    serverLogRichTextBox.Select(0, serverLogRichTextBox.GetFirstCharIndexFromLine(serverLogRichTextBox.Lines.Length - max_lines));
                    serverLogRichTextBox.SelectedText = String.Empty;
                }

                // Append log line to the log box
                string ts = (timestamp) ? DateTime.Now.ToString("[MM/dd HH:mm:ss]   ") : String.Empty;

                // An empty selection at the end makes the indent and color apply only to the
                // inserted text.
                serverLogRichTextBox.Select(serverLogRichTextBox.TextLength, 0);
                serverLogRichTextBox.SelectionIndent = indent;
                serverLogRichTextBox.SelectionColor = color;

                // extracted log for very long one
                string shownLog = log;
                if (log.Length > 2048)
                {
                    // A 5000-character log is shown as the first 1530 characters from
                    // GeneralUtility.Left, then a "..." line and a blank line, then the last 512
                    // characters.
                    shownLog = GeneralUtility.Left(log, 1530) + Environment.NewLine + "..." + Environment.NewLine + Environment.NewLine + log.Substring(log.Length - 512);
                }

                serverLogRichTextBox.SelectedText = String.Format("{0}{1}{2}", ts, shownLog, Environment.NewLine);

                serverLogRichTextBox.ScrollToCaret();
                // Resets the indent so that later inserted text starts unindented.
                serverLogRichTextBox.SelectionIndent = 0;

                serverLogRichTextBox.ReadOnly = true;
            }
        }

        /// <summary>
        /// Writes only when the logging setting is on and a file log exists; flushToFile is passed
        /// through unchanged.
        /// </summary>
        public void LogDataToFile(string text, bool flushToFile = false)
        {
            // write to file
            if (Host.Settings.APIServerLogOperation)
            {
                if (_fileLog != null)
                {
                    _fileLog.LogData(text, flushToFile);
                }
            }
        }
    }
}

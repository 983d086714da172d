/*
 * Lets an operator enter a Data ID and ask a database message server over TCP to send that message
 * to the printer. PrepareRetrieveDataJobList builds printer jobs whose completion handlers fill in
 * the server mode, multicast address and port, TCP port, server name and IP. When the IP arrives,
 * they also detect online servers and correct the IP by server name. Apply validates the text box,
 * then runs RequestRemoteMessage on a BackgroundWorker while the UI thread pumps messages until an
 * AutoResetEvent is set. In auto-apply mode a timer fires apply once the server IP and TCP port
 * are known, then asks the parent to close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using System.Net.Sockets;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Settings panel hosted by a parent form that implements IPrinterSettingParent; its layout
    /// comes from the embedded resources, so there is no separate designer file.
    /// </summary>
    public class PrinterSetting_DBServerDataID : PrinterSettingPanelBaseForm
    {
        #region <<--- UI.Designer.cs --->>

        //This designer overriding inherited from base so we don't need inheriting form (Child)
        //To have their own designer file

        private Label titleLabel;
        private PictureBox titlePictureBox;
        private Button applyButton;
        private Label infoLabel;
        /// <summary>
        /// Ticks every 500 ms, and only in auto-apply mode, until the job handlers have supplied
        /// both a server IP and a positive TCP port.
        /// </summary>
        private System.Windows.Forms.Timer autoApplyTimer;
        private TextBox dataIDTextBox;
        private Label serverLabel;

        #endregion //<<--- UI.Designer.cs --->>
        #region <<--- UI setting --->>
        #region <<--- From UI.Designer.cs --->>
        /// <summary>
        /// Disposing the components container also disposes autoApplyTimer, which was created with
        /// that container as its owner.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting AcceptButton to applyButton makes Enter run the same apply path. The Shown
        /// handler wired here is what first copies field values into the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_DBServerDataID));
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.applyButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.autoApplyTimer = new System.Windows.Forms.Timer(this.components);
            this.dataIDTextBox = new System.Windows.Forms.TextBox();
            this.serverLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_dbserver;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // applyButton
            // 
            this.applyButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_ok;
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Name = "applyButton";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.Color.Blue;
            this.infoLabel.Name = "infoLabel";
            // 
            // autoApplyTimer
            // 
            this.autoApplyTimer.Interval = 500;
            this.autoApplyTimer.Tick += new System.EventHandler(this.autoApplyTimer_Tick);
            // 
            // dataIDTextBox
            // 
            resources.ApplyResources(this.dataIDTextBox, "dataIDTextBox");
            this.dataIDTextBox.Name = "dataIDTextBox";
            this.dataIDTextBox.TextChanged += new System.EventHandler(this.dataIDTextBox_TextChanged);
            // 
            // serverLabel
            // 
            this.serverLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.serverLabel, "serverLabel");
            this.serverLabel.Name = "serverLabel";
            // 
            // PrinterSetting_DBServerDataID
            // 
            this.AcceptButton = this.applyButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.dataIDTextBox);
            this.Controls.Add(this.serverLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_DBServerDataID";
            this.Shown += new System.EventHandler(this.PrinterSetting_DBServerDataID_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Owner of the components that need disposal; autoApplyTimer is registered with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion //<<--- From UI.Designer.cs --->>

        #endregion //<<--- UI setting --->>

        #region <<--- Means --->>

        //object (-1 or null): means not set value or has known error, such as DataID is null (I guess it might not be null), etc.
        private bool _autoApply = false;
        /// <summary>
        /// Kept in step with the text box by the TextChanged handler, and trimmed only when
        /// GetUIData runs.
        /// </summary>
        private string _dataID = string.Empty;
        /// <summary>
        /// Null or -1 means not yet received. The completion handlers replace a missing or
        /// out-of-range multicast address, multicast port or TCP port with a fixed default.
        /// </summary>
        private string _multicastIPAddress = null;
        private int _multicastPort = -1;
        private int _tcpPort = -1;
        /// <summary>
        /// Name and IP of the configured server; both are shown as "???" in the server label while
        /// empty.
        /// </summary>
        private string _serverName = null;
        private string _serverIP = null;
        /// <summary>
        /// Gates both the apply button and RequestRemoteMessage; set from the printer job, or
        /// forced on by the constructor that takes the server details directly.
        /// </summary>
        private bool _remoteServerModeOn = false;
        /// <summary>
        /// Static, so every instance of the panel shares one detected server list and reuses it
        /// until a refresh condition in the IP handler is met.
        /// </summary>
        private static List<OrionDBMessageServer> _serverList = null;
        /// <summary>
        /// MinValue makes the first age check exceed the 8-hour limit.
        /// </summary>
        private static DateTime _serverListUpdateTime = DateTime.MinValue;

        /// <summary>
        /// Set by the worker once the result fields are written; the apply loop waits on it.
        /// Auto-reset means a successful wait clears it again for the next request.
        /// </summary>
        public AutoResetEvent _requestDoneSignal = new AutoResetEvent(false);
        /// <summary>
        /// Written on the worker thread and read on the UI thread only after the signal has been
        /// observed.
        /// </summary>
        private bool _requestDoneOK = false;
        private string _requestResponse = string.Empty;

        #endregion //<<--- Means --->>

        #region <<--- Constructors --->>

        /// <summary>
        /// Leaves every server field unknown, so the printer jobs must supply them before apply can
        /// succeed.
        /// </summary>
        public PrinterSetting_DBServerDataID()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Auto-apply mode keeps the text box and apply button disabled and lets the timer trigger
        /// the request. Because of that flag, PrepareRetrieveDataJobList does not read the
        /// printer's current message name, which would overwrite the given ID.
        /// </summary>
        public PrinterSetting_DBServerDataID(string dataIDtoPull)
            : this()
        {
            //Message that went wrong (If any) is in _dataID, so Data ID supplied will be in the auto pass param 'dataIDtoPull'.
            this._autoApply = true;
            this._dataID = dataIDtoPull;
        }

        //Designed to pass currentMessageName (UI field will be initialized without Remote Message prime)
        public PrinterSetting_DBServerDataID(string serverName, string serverIP, int tcpPort, string currentMessageName)
            : this()
        {
            // With _serverIP already set, PrepareRetrieveDataJobList returns no jobs, so these
            // values are used as they stand and nothing changes the TCP port.
            this._serverName = serverName;
            this._serverIP = serverIP;
            this._tcpPort = tcpPort;
            this._dataID = currentMessageName;
            this._remoteServerModeOn = true;
        }

        /// <summary>
        /// Runs once the controls exist, so UpdateUI and the label can fill them. The timer starts
        /// only when auto-apply was requested.
        /// </summary>
        private void PrinterSetting_DBServerDataID_Shown(object sender, EventArgs e)
        {
            UpdateUI();
            UpdateDBServerLabel();
            this.autoApplyTimer.Enabled = this._autoApply;
        }

        private void autoApplyTimer_Tick(object sender, EventArgs e)
        {
            // Both values come from job handlers that may finish after Shown. For example, if the
            // TCP port handler has run (defaulting to 4002) but the IP has not arrived, this tick
            // does nothing and the timer keeps polling.
            if (this._autoApply && 
                !string.IsNullOrEmpty(this._serverIP) && this._tcpPort > 0)
            {
                // Posting the click instead of calling it lets the tick return first. Disabling
                // the timer right after makes the request fire only once.
                this.BeginInvoke(new System.EventHandler(this.applyButton_Click), this, null);

                this.autoApplyTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Apply path shared by the button, the Enter key and the auto-apply timer. It validates,
        /// starts the worker, waits while keeping the UI responsive, then reports the result and,
        /// in auto mode, closes the parent.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            //1. Validate UI
            if (!GetUIData(true)) return;

            infoLabel.ForeColor = Color.Blue;
            infoLabel.Text = ThisUtils.GetResourceString("OPERATOR_DBSERVER_INFO_REQUEST", _dataID, _serverName, _serverIP);
            
            //2. Start communicate
            this.Cursor = Cursors.WaitCursor;
#region <<--- BackgroundWorker --->>
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            // There is no RunWorkerCompleted handler; completion is seen only through
            // _requestDoneSignal.
            worker.RunWorkerAsync();

            //use global variable (_requestDone) instead of local variable since local variable is not BindingFlags.Public | BindingFlags.NonPublic
            //Then I need pass the event to worker ... I don't want.

            ParentForm.Enabled = false;
            while (!_requestDoneSignal.WaitOne(100)) Application.DoEvents();
            // Disabling the parent during the wait stops the operator from interacting. DoEvents
            // every 100 ms keeps the form painting while the request can take up to its 60-second
            // send timeout.
            ParentForm.Enabled = true;
#endregion //<<--- BackgroundWorker --->>

            this.Cursor = Cursors.Default;
            // The result fields are read only after the wait loop has seen the signal, so the
            // worker has finished writing them.
            infoLabel.ForeColor = _requestDoneOK ? Color.Blue : Color.Red;
            infoLabel.Text = _requestResponse;

            //3. Show done mesg
            if (_requestDoneOK)
            {
                // Success marks the parent dialog OK. The information box is skipped in auto mode
                // so the panel can close without operator input.
                ParentForm.DialogResult = DialogResult.OK;
                if (!_autoApply) GeneralUtility.ShowInformation(this, _requestResponse, null);
            }
            else
            {
                //4. Failure
                GeneralUtility.ShowError(this, _requestResponse, null);
            }

            // In auto mode the parent is asked to close whether the request succeeded or failed.
            if (this._autoApply)
            {
                ((IPrinterSettingParent)this.ParentForm).NotifyToClose();
            }
            
        }
        
#region <<--- BackgroundWorker worker.RunWorkerAsync() --->>

        //call back thread, do some communicating
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reset and Set bracket the request; the UI thread's WaitOne returns only after Set
            // runs below.
            _requestDoneSignal.Reset();

            // Both results are stored in fields before the signal is raised, because the UI thread
            // reads them right after waking.
            this._requestDoneOK = RequestRemoteMessage(out this._requestResponse);

            _requestDoneSignal.Set();
        }

#endregion //<<--- BackgroundWorker worker.RunWorkerAsync() --->>

        #endregion //<<--- Constructors --->>

        #region <<--- Public interface and implements --->>

        /// <summary>
        /// Returns the ID as last stored; it is trimmed only if GetUIData has run since the last
        /// edit.
        /// </summary>
        public string GetDataID()
        {
            return this._dataID;
        }

        #region <<--- The Frame I/F --->>

        /// <summary>
        /// Sets the "NoButton" property only in auto-apply mode and always sets "CloseButton"; the
        /// printer and args are not read here.
        /// </summary>
        public override void InitializeInternal(PrinterModel printer, PropertyList props, params Object[] args)
        {
            if (this._autoApply) props.SetProperty("NoButton", true);
            props.SetProperty("CloseButton", true);
        }
      
        /// <summary>
        /// Each job has its completion handler attached before it is returned. The IP handler reads
        /// the mode, multicast address and multicast port set by earlier handlers, so those jobs
        /// are listed ahead of it.
        /// </summary>
        public override System.Collections.Generic.IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobs = new List<PrinterJob>();

            //No following jobs issued if pass from printer installation wizard (these are first time saves anyway
            if (!string.IsNullOrEmpty(this._serverIP)) return jobs;

            // In auto mode the Data ID came from the constructor, so the printer's current message
            // name is not read.
            if (!this._autoApply)
            {
                jobs.Add(new PrinterJob(PrinterJobTypeEnum.GetMessageNameOnPrinter, null, null));
                jobs[jobs.Count - 1].JobCompletedEvent += new EventHandler(ReadLastMessageBuilt_JobCompletedEvent);
            }

            jobs.Add(new PrinterJob(PrinterJobTypeEnum.TcpClientDbServerInquiryMode, null, null));
            jobs[jobs.Count - 1].JobCompletedEvent += new EventHandler(GetRemoteModeJob_JobCompletedEvent);

            jobs.Add(new PrinterJob(PrinterJobTypeEnum.TcpClientDbServerMulticastIP, null, null));
            jobs[jobs.Count - 1].JobCompletedEvent += new EventHandler(GetRemoteMulticastIP_JobCompletedEvent);

            jobs.Add(new PrinterJob(PrinterJobTypeEnum.TcpClientDbServerMulticastPort, null, null));
            jobs[jobs.Count - 1].JobCompletedEvent += new EventHandler(GetRemoteMulticastPort_JobCompletedEvent);

            jobs.Add(new PrinterJob(PrinterJobTypeEnum.TcpClientDbServerTcpPort, null, null));
            jobs[jobs.Count - 1].JobCompletedEvent += new EventHandler(GetRemoteTcpPort_JobCompletedEvent);

            jobs.Add(new PrinterJob(PrinterJobTypeEnum.TcpClientDbServerName, null, null));
            jobs[jobs.Count - 1].JobCompletedEvent += new EventHandler(GetRemoteServerName_JobCompletedEvent);

            jobs.Add(new PrinterJob(PrinterJobTypeEnum.TcpClientDbServerIP, null, null));
            jobs[jobs.Count - 1].JobCompletedEvent += new EventHandler(GetRemoteServerIP_JobCompletedEvent);
            
            return jobs;
        }

        /// <summary>
        /// Uses a thrown exception to reach one error path: an empty ID after trimming shows the
        /// message only when prompt is true, and the text box gets focus either way. It returns
        /// true only for a non-empty ID.
        /// </summary>
        public override bool GetUIData(bool prompt)
        {
            Control focusControl = null;
            try
            {
                string message = null;

                //1. Read Data ID TextField (UI has done trim throughout)
                _dataID = dataIDTextBox.Text.Trim();
                // The trimmed value has already replaced _dataID at this point, even when
                // validation fails.
                if (string.IsNullOrEmpty(_dataID))
                {
                    focusControl = dataIDTextBox;
                    message = "Please input Data ID to retrieve remote message.";
                    throw new Exception(message);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message) && prompt)
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
                if (focusControl != null && focusControl.CanFocus)
                {
                    focusControl.Focus();
                }
            }

            return false;
        }

#region <<--- From UI --->>

        private void ReadLastMessageBuilt_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job completion can arrive off the UI thread, so the handler reposts itself with
            // BeginInvoke. It then unsubscribes so the same job cannot call it twice.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.EventHandler(this.ReadLastMessageBuilt_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(this.ReadLastMessageBuilt_JobCompletedEvent);

                if (job.Succeeded)
                {
                    // A non-string output yields null, and UpdateUI then shows an empty text box.
                    _dataID = job.Output as string;

                    UpdateUI();
                }
                else
                {
                    // A failed read is reported inline in red instead of in a dialog.
                    infoLabel.Text = job.CommandResultUIMessage;
                    infoLabel.ForeColor = System.Drawing.Color.Red;
                    infoLabel.Enabled = true;
                }
            }
        }

        private void GetRemoteModeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // Unlike the other handlers this uses Invoke, so the job's thread blocks until the
                // mode is stored and the UI is updated.
                this.Invoke(new System.EventHandler(GetRemoteModeJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetRemoteModeJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // If the output is not a boxed bool, the cast throws and the previous
                        // value, false by default, is kept.
                        _remoteServerModeOn = (bool)job.Output;
                    }
                    catch
                    {
                    }
                    
                    //Show some warning if not will
                    if (!_remoteServerModeOn) 
                    {
                        infoLabel.ForeColor = System.Drawing.Color.Red;
                        //Don't block it by showing modal warning message, otherwise we can't read this._multicastIPAddress.
                        //Show up a sentence so let operator knows
                        infoLabel.Text = ThisUtils.GetResourceString("OPERATOR_DBSERVER_ERROR_SERVERNOTON");
                    }
                    else
                    {
                        //Clear out existing message
                        infoLabel.Text = string.Empty;
                    }

                    // Refreshes the apply button, whose enabled state depends on the mode just
                    // read.
                    UpdateUI();
                }
            }
        }
        
        private void GetRemoteMulticastIP_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.EventHandler(this.GetRemoteMulticastIP_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(this.GetRemoteMulticastIP_JobCompletedEvent);

                if (job.Succeeded)
                {
                    // A failed job keeps the previous value, which the check below then replaces
                    // with the default if it is still empty or invalid.
                    _multicastIPAddress = job.Output as string;
                }

                if (string.IsNullOrEmpty(_multicastIPAddress) ||
                    !GeneralUtility.IsValidIpAddress(_multicastIPAddress))
                {
                    // Fixed fallback group address used whenever the printer gives none or an
                    // invalid one.
                    _multicastIPAddress = "239.77.69.66";
                }
            }
        }
        
        private void GetRemoteMulticastPort_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.EventHandler(this.GetRemoteMulticastPort_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(this.GetRemoteMulticastPort_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        // A non-int output makes the cast throw and leaves the port unchanged.
                        _multicastPort = (int)job.Output;
                    }
                    catch
                    {
                    }
                }

                // Valid ports are 1 to 65535. For example, the initial -1 with a failed job
                // becomes 46811.
                if (_multicastPort < 1 || _multicastPort > 65535)
                {
                    _multicastPort = 46811; //Default
                }
            }
        }

        private void GetRemoteTcpPort_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.EventHandler(this.GetRemoteTcpPort_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(this.GetRemoteTcpPort_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        _tcpPort = (int)job.Output;
                    }
                    catch
                    {
                    }
                }

                // Same range rule. This default also guarantees a positive port for the auto-apply
                // timer check once this handler has run.
                if (_tcpPort < 1 || _tcpPort > 65535)
                {
                    _tcpPort = 4002; //Default
                }
            }
        }

        private void GetRemoteServerName_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.EventHandler(this.GetRemoteServerName_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(this.GetRemoteServerName_JobCompletedEvent);

                if (job.Succeeded)
                {
                    // A non-string output leaves the name null, which the label shows as "???".
                    _serverName = job.Output as string;

                    UpdateDBServerLabel();
                }
            }
        }

        private void GetRemoteServerIP_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new System.EventHandler(this.GetRemoteServerIP_JobCompletedEvent), sender, e);
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(this.GetRemoteServerIP_JobCompletedEvent);

                if (job.Succeeded)
                {
                    _serverIP = job.Output as string;

                    UpdateDBServerLabel();

                    // Forces a repaint before the detection call below, which runs synchronously
                    // on the UI thread with a 3000 ms timeout.
                    this.Update();

                    //Only when remote server is on we are able to actually detect available server(s):
                    if (this._remoteServerModeOn)
                    {
                        // Refreshes when the cache is empty, when Shift is held, or when it is 8
                        // or more hours old. For example, a list updated 9 hours ago gives 9 >= 8,
                        // so it refreshes.
                        if (_serverList == null || _serverList.Count == 0 ||
                            Host.IsShiftKeyPressed() ||
                            (DateTime.Now - _serverListUpdateTime).TotalHours >= 8) //refresh the list at most every 8 hours
                        {
                            this.Cursor = Cursors.WaitCursor;
                            // Detection is keyed by _printer.Id, while the remote request later
                            // sends _printer.SerialNo.
                            _serverList = DBMessageServerDetector.GetOnlineDBMessageServerList(this._printer.Id, //Printer SN
                                _multicastIPAddress, _multicastPort, 3000 /*Milli-seconds*/); //10 seconds too loooong.
                            _serverListUpdateTime = DateTime.Now;
                            this.Cursor = Cursors.Default;
                        }

                        //Check first if s/n and ip (recently configured by customer) are there, then check server name
                        bool found = false;
                        // The first pass looks for a server matching both name (case-insensitive)
                        // and configured IP. The second pass matches by name only and adopts that
                        // server's IP. For example, configured "SRV" at an old address becomes
                        // SRV's detected address.
                        foreach (OrionDBMessageServer swsn in _serverList)
                        {
                            if (swsn.ServerName.Equals(_serverName, StringComparison.OrdinalIgnoreCase) &&
                                swsn.IPAddress.Equals(_serverIP))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            foreach (OrionDBMessageServer snIp in _serverList)
                            {
                                if (snIp.ServerName.Equals(_serverName, StringComparison.OrdinalIgnoreCase))
                                {
                                    _serverIP = snIp.IPAddress;
                                    found = true;
                                    break;
                                }
                            }
                        }

                        //Update DB Server Label
                        UpdateDBServerLabel();
                    }//if (_remoteServerModeOn)
                }//if (job.Succeeded)
            }//if (job != null)
        }

        private void UpdateUI()
        {
            dataIDTextBox.Text = _dataID;

            // In auto mode the operator cannot edit the ID the timer is about to send.
            dataIDTextBox.Enabled = !_autoApply;

            //(Now it has new design, the Grid Panel an be updated afterwards
            applyButton.Enabled = _remoteServerModeOn && !_autoApply && !string.IsNullOrEmpty(_dataID);
        }

        private void dataIDTextBox_TextChanged(object sender, EventArgs e)
        {
            // The untrimmed text is stored, so whitespace-only input enables the button but is
            // rejected later by GetUIData.
            _dataID = dataIDTextBox.Text;
            applyButton.Enabled = _remoteServerModeOn && !_autoApply && !string.IsNullOrEmpty(_dataID);
        }

        private void UpdateDBServerLabel()
        {
            // "???" stands in for either part that has not been received yet.
            string sn = string.IsNullOrEmpty(_serverName) ? "???" : _serverName;
            string ip = string.IsNullOrEmpty(_serverIP) ? "???" : _serverIP;
            this.serverLabel.Text = ThisUtils.GetResourceString("OPERATOR_DBSERVER_INFO_SERVERLABEL", sn, ip);
        }
#endregion //<<--- From UI --->>

#endregion //<<--- The Frame I/F --->>

        #endregion //<<--- Public interface and implements --->>

        #region <<--- ThisUtil --->>

        //We cannot just send command "READ_REMOTE_MESSAGE 1 XXX" to printer then receive response back
        //from the printer -- Java no longer support ret value for job (i.e. NO RESPONSE).
        private bool RequestRemoteMessage(out string response)
        {
            // Sends the printer's SerialNo with the server IP, port and Data ID currently held in
            // the fields.
            return RequestRemoteMessage(_printer.SerialNo, this._serverIP, this._tcpPort, this._dataID, out response);
        }

        private bool RequestRemoteMessage(string printerSN, string serverIP, int tcpPort, 
            string dataID, out string response)
        {
            // Every failure, including a thrown precondition, ends with ret false and a message in
            // response, which is wrapped in the failure resource string below.
            response = string.Empty;
            bool ret = false;

            // Created outside the try so the finally block can always disconnect it.
            DatabaseServerTcpClient port = new DatabaseServerTcpClient(serverIP, tcpPort, 5000);
            try
            {
                { 
                    // These checks sit inside the try so their exceptions become the failure
                    // message, not an exception that escapes to the caller.
                    if (!_remoteServerModeOn)
                    {
                        throw new System.Exception(ThisUtils.GetResourceString("OPERATOR_DBSERVER_ERROR_SERVERNOTON"));
                    }

                    if (!GeneralUtility.IsValidIpAddress(serverIP) || tcpPort <= 0)
                    {
                        throw new System.Exception(ThisUtils.GetResourceString("OPERATOR_DBSERVER_ERROR_NOTCFG"));
                    }

                    //Support two words having a space; however ACK doesn't contain information about Data ID
                    //Need to redesign this response and open a ACK response queue as well :
                    //(ACK authentication error would be throw away because we don't know which its related data ID is)
                   if (dataID.Contains(' ')) dataID = '"' + dataID + '"';

#region <<--- Start to communicate with socket --->>

                    // For example, serial "123" with ID "Label A" becomes `REMOTE_MESSAGE 123
                    // "Label A"` followed by a newline, after the space-quoting above.
                    string dataRequest = string.Format("{0} {1} {2}\n", "REMOTE_MESSAGE", printerSN, dataID);
                    int length = 0;
                    port.Connect(out response, 5000);
                    // The response from Connect is overwritten here; only the send result decides
                    // success, and it waits up to 60000 ms.
                    ret = port.SendTcpCommand(dataRequest, out response, out length, 60000);
                    if (ret)
                    {
                        // An "ACK-" prefix is stripped before the error test, so "ACK-ERROR x"
                        // becomes "ERROR x" and counts as a failure.
                        if (response.StartsWith("ACK-", StringComparison.OrdinalIgnoreCase))
                        {
                            response = response.Substring(4);
                        }
                        if (response.StartsWith("ERROR", StringComparison.OrdinalIgnoreCase))
                        {
                            ret = false;
                        }
                    }
#endregion //<<--- Start to communicate with socket --->>

                }//try
            }
            catch (System.Exception ex)
            {
                // Catches socket errors and the precondition exceptions alike; the exception text
                // becomes the detail of the failure message.
                ret = false;
                response = ex.Message;

            }//catch
            finally
            {
                // Runs on every path, including the early precondition throws, so the connection
                // is always closed.
                port.Disconnect();
            }//finally

            // On success the server's text is replaced by the success string. On failure it is
            // kept as the detail inside the failure string. In both cases dataID is the quoted
            // form if it contained a space.
            if (ret)
                response = ThisUtils.GetResourceString("OPERATOR_DBSERVER_INFO_SUCCESS", dataID);
            else
                response = ThisUtils.GetResourceString("OPERATOR_DBSERVER_INFO_FAILURE", dataID, response);
            return ret;

        }//RequestRemoteMessage
        #endregion //<<--- ThisUtil --->>
    }
}

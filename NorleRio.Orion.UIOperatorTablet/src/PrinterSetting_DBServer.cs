/*
 * Shows and edits a printer's remote database-server settings: whether remote server mode is on,
 * which server (name and IP) it uses, and the multicast address, multicast UDP port and TCP port.
 * Reading starts with PrepareRetrieveDataJobList, whose six printer jobs each report back through
 * a completion handler that moves to the UI thread, stores one value in a private field and
 * redraws through UpdateUI. Writing goes the other way: GetUIData runs CheckUserInput, which
 * validates the controls and copies them into the same fields, and PrepareApplyDataJobList turns
 * those fields into set jobs. The refresh button fills the server drop-down from servers found by
 * multicast discovery, and picking one copies its name and IP into the editable fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using PrinterJobTypeEnum = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_DBServer : PrinterSettingPanelBaseForm
    {
        /// <summary>
        /// These fields hold the last values either retrieved from the printer or accepted by
        /// CheckUserInput; they are the only link between the retrieve handlers, UpdateUI and the
        /// apply job list.
        /// </summary>
        private bool _remoteServerModeOn = false;
        private string _remoteServerName = string.Empty;
        private string _remoteServerIP = string.Empty;
        private string _multicastIPAddress = string.Empty;
        private int _multicastUdpPort = 0;
        private int _remoteTcpPort = 0;
        /// <summary>
        /// Servers shown in the drop-down; a discovery refresh replaces the whole list, and
        /// UpdateUI seeds it with the printer's current server while it is still empty.
        /// </summary>
        private List<OrionDBMessageServer> _dbServerList = new List<OrionDBMessageServer>();

        #region Constructor and Init Funcitons
        public PrinterSetting_DBServer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the radio handler once with null arguments so the panels' enabled state and button
        /// images match the designer default (Off checked) before any data arrives, then draws the
        /// still-empty fields.
        /// </summary>
        private void PrinterSetting_DBServer_Load(object sender, EventArgs e)
        {
            remoteServerModeOnOffRadioButton_CheckedChanged(null, null);
            UpdateUI();
        }

        /// <summary>
        /// Wired to both radio buttons, so it runs for the one being cleared and for the one being
        /// set; the server and port panels are usable only while On is checked, and both images are
        /// refreshed on every call.
        /// </summary>
        private void remoteServerModeOnOffRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            bool bOn = remoteServerModeOnRadioButton.Checked;
            dbServerPanel.Enabled = bOn;
            settingPanel.Enabled = bOn;

            ThisUtils.SetRadioBoxImage(remoteServerModeOnRadioButton, "button_on");
            ThisUtils.SetRadioBoxImage(remoteServerModeOffRadioButton, "button_off");
        }

        private void refreshDBServerButton_Click(object sender, EventArgs e)
        {
            // Validates only the mode and multicast settings (checkDBServer false), so a search
            // works before any server is picked; with mode on, an invalid multicast address stops
            // here with an error shown.
            if (!CheckUserInput(true, false)) return;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Searches with the multicast address and UDP port just read from the controls,
                // the printer id with "T" appended, and 5000 as the final argument. If this call
                // throws, the assignment is skipped, the previous list and drop-down stay as they
                // were, and no message is shown.
                _dbServerList = DBMessageServerDetector.GetOnlineDBMessageServerList(_printer.Id + "T", _multicastIPAddress, _multicastUdpPort, 5000);
                LoadDBServerList();
            }
            catch
            { }
            finally
            {
                // The finally block restores the cursor even when discovery throws.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies a chosen server into the manual name and IP fields; when the selection becomes
        /// null the fields keep their last text, which CheckUserInput then treats as manual input.
        /// </summary>
        private void selectDBServerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            OrionDBMessageServer dbServer = selectDBServerComboBox.SelectedItem as OrionDBMessageServer;
            if (dbServer != null)
            {
                dbServerNameTextBox.Text = dbServer.ServerName;
                dbServerIPAddressControl.Text = dbServer.IPAddress;
            }
        }
        /// <summary>
        /// Restores the default multicast address and ports; the retrieve handlers fall back to
        /// these same values when the printer returns an invalid multicast address or an
        /// out-of-range port.
        /// </summary>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            multicastIPAddressControl.Text = "239.77.69.66";
            multicastUdpPortNumericUpDown.Value = 46811;
            remoteTcpPortNumericUpDown.Value = 4002;
        }
        #endregion

        #region PrinterSettingPanelBaseForm override
        //-------------------------------------------------
        /// <summary>
        /// Init settings UI.
        /// </summary>
        //-------------------------------------------------
        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            // Both port ranges are widened to 1–65535, replacing the designer limits (the TCP box
            // is designed with a maximum of 135), so values such as 4002 or 46811 fit and a port
            // of 0 cannot be entered.
            remoteTcpPortNumericUpDown.Minimum = 1;
            remoteTcpPortNumericUpDown.Maximum = 65535;

            multicastUdpPortNumericUpDown.Minimum = 1;
            multicastUdpPortNumericUpDown.Maximum = 65535;
        }

        //-------------------------------------------------
        /// <summary>
        /// Prepare UI data from printer.
        /// </summary>
        //-------------------------------------------------
        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            // Builds one get job per setting; each job carries its own completion handler, and
            // those handlers update the fields and the UI independently as their results arrive.
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            //Get Remote Server Name
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.GetRemoteServerName,
                null, null);
            job.JobCompletedEvent += new EventHandler(GetRemoteServerNameJob_JobCompletedEvent);
            jobList.Add(job);

            //Get Remote Server IP Address
            job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.GetRemoteServerIP,
                null, null);
            job.JobCompletedEvent += new EventHandler(GetRemoteServerIPJob_JobCompletedEvent);
            jobList.Add(job);

            //Get Remote Server Multicast IP Address
            job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.GetRemoteServerMulticastIP,
                null, null);
            job.JobCompletedEvent += new EventHandler(GetRemoteMulticastIPJob_JobCompletedEvent);
            jobList.Add(job);

            //Get Remote Server Multicast Port
            job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.GetRemoteServerMulticastPortNumber,
                null, null);
            job.JobCompletedEvent += new EventHandler(GetRemoteMulticastPortJob_JobCompletedEvent);
            jobList.Add(job);


            //Get Remote Server TCP Port
            job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.GetRemoteServerTcpPortNumber,
                null, null);
            job.JobCompletedEvent += new EventHandler(GetRemoteTcpPortJob_JobCompletedEvent);
            jobList.Add(job);


            //Get Remote Server Mode
            job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.GetRemoteServerMode,
                null, null);
            // The mode job is last in the list; because UpdateUI runs after every result, the
            // radio buttons show the initial Off until this job's result is applied.
            job.JobCompletedEvent += new EventHandler(GetRemoteModeJob_JobCompletedEvent);
            jobList.Add(job);


            return jobList;
        }

        //-------------------------------------------------
        /// <summary>
        /// Return the printer connection jobs for applying the changes made in UI.
        /// </summary>
        //-------------------------------------------------
        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            // Sends the field values. They reflect UI edits only after CheckUserInput has run with
            // checkDBServer true (through GetUIData); otherwise they hold what the retrieve
            // handlers stored.
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob job;

            // With mode off only the mode itself is written; no set jobs are built for the server
            // or the ports.
            if (_remoteServerModeOn)
            {
                //Set Remote Server IP Address
                job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.SetRemoteServerIP,
                    _remoteServerIP, null);
                jobList.Add(job);

                //Set Remote Server Name
                job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.SetRemoteServerName,
                    _remoteServerName, null);
                jobList.Add(job);

                //Set Remote Server Multicast IP
                job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.SetRemoteServerMulticastIP,
                    _multicastIPAddress, null);
                jobList.Add(job);

                //Set Remote Server Multicast Port
                job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.SetRemoteServerMulticastPortNumber,
                    _multicastUdpPort, null);
                jobList.Add(job);

                //Set Remote Server TCP Port
                job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.SetRemoteServerTcpPortNumber,
                    _remoteTcpPort, null);
                jobList.Add(job);
            }

            //Set Remote Server Mode
            job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.SetRemoteServerMode,
                _remoteServerModeOn, null);
            // The mode job is added after the server and port jobs in the list.
            jobList.Add(job);

            //Delay time of operations executing after restart remote server mode
            job = new PrinterConnectionModel.PrinterJob(PrinterJobTypeEnum.CustomizeRestartRemoteDelay,
                jobList.Count, null);
            // The delay job goes first and carries the count of jobs behind it. With mode on that
            // is 5 setting jobs plus the mode job, so 6, for 7 jobs in all; with mode off it is 1,
            // for 2 jobs in all.
            jobList.Insert(0, job);

            return jobList;
        }

        //-------------------------------------------------
        /// <summary>
        /// Verify the UI data.
        /// </summary>
        //-------------------------------------------------
        public override bool GetUIData(bool prompt)
        {
            // Full validation, including the server name and IP; returns false when the input is
            // rejected or the user declines the manual-input prompt.
            return CheckUserInput(prompt, true);
        }
        #endregion

        #region Programming Functions
        //-----------------------------------------------------------
        /// <summary>
        /// Check the remote server settings.
        /// </summary>
        /// <param name="prompt">Prompt user if data is invalid.</param>
        //-----------------------------------------------------------
        private bool CheckUserInput(bool prompt, bool checkDBServer)
        {
            // Control to focus when validation fails; it is set just before each throw so the
            // catch can move focus to the field at fault.
            Control ctrl2Focus = null;

            try
            {
                string errMsg = null;

                // The mode is read from the radio button even in the refresh-only check, so the
                // multicast check below follows the current UI state.
                _remoteServerModeOn = remoteServerModeOnRadioButton.Checked;
                if (checkDBServer)
                {
                    if (_remoteServerModeOn)
                    {
                        // With no server selected, the manual name and IP fields are the only
                        // source.
                        OrionDBMessageServer dbServer = selectDBServerComboBox.SelectedItem as OrionDBMessageServer;
                        if (dbServer == null)
                        {
                            _remoteServerName = dbServerNameTextBox.Text.Trim();
                            _remoteServerIP = dbServerIPAddressControl.Text;
                            // The IP control's text "..." is treated as an empty address, so the
                            // empty-IP check below catches it.
                            if (_remoteServerIP == "...") _remoteServerIP = String.Empty;
                        }
                        else
                        {
                            _remoteServerName = dbServer.ServerName;
                            _remoteServerIP = dbServer.IPAddress;

                            string name = dbServerNameTextBox.Text.Trim();
                            string ip = dbServerIPAddressControl.Text;
                            if (ip == "...") ip = String.Empty;

                            // A difference between the selected server and the manual fields means
                            // they were edited. The comparison is case-sensitive, so changing only
                            // the letter case also prompts.
                            if (!_remoteServerName.Equals(name) || !_remoteServerIP.Equals(ip))
                            {
                                // Declining puts focus on the name field and throws with an empty
                                // message, which aborts without an error box. Accepting replaces
                                // the selected server's values with the typed ones.
                                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("SETTING_DBSERVER_PROMPT_MANUALINPUT", name, ip), false, null))
                                {
                                    ctrl2Focus = dbServerNameTextBox;
                                    throw new Exception(String.Empty);
                                }

                                _remoteServerName = name;
                                _remoteServerIP = ip;
                            }
                        }

                        // The name is checked before the IP, so when both are empty the drop-down,
                        // not the IP field, receives focus.
                        if (String.IsNullOrEmpty(_remoteServerName))
                        {
                            ctrl2Focus = selectDBServerComboBox;
                            errMsg = ThisUtils.GetResourceString("SETTING_DBSERVER_ERROR_NAMEIPEMPTY");
                            throw new Exception(errMsg);
                        }
                        if (String.IsNullOrEmpty(_remoteServerIP))
                        {
                            ctrl2Focus = dbServerIPAddressControl;
                            errMsg = ThisUtils.GetResourceString("SETTING_DBSERVER_ERROR_INVALIDIP");
                            throw new Exception(errMsg);
                        }
                    }
                }

                _multicastIPAddress = multicastIPAddressControl.Text;
                // The multicast address is validated only with mode on; with mode off any text is
                // stored unchecked.
                if (_remoteServerModeOn && (String.IsNullOrEmpty(_multicastIPAddress) || !GeneralUtility.IsValidIpAddress(_multicastIPAddress)))
                {
                    ctrl2Focus = multicastIPAddressControl;
                    errMsg = ThisUtils.GetResourceString("SETTING_DBSERVER_ERROR_INVALIDGROUPIP");
                    throw new Exception(errMsg);
                }

                // Ports are taken as whole numbers from the boxes, whose ranges bound them.
                _multicastUdpPort = (int)multicastUdpPortNumericUpDown.Value;
                _remoteTcpPort = (int)remoteTcpPortNumericUpDown.Value;

                return true;
            }
            catch (Exception ex)
            {
                // An empty message marks an abort the user already chose, so only real validation
                // errors are shown, and only when prompt is true.
                if (!String.IsNullOrEmpty(ex.Message) && prompt)
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }

                // Focus is moved only when the control can take it; for example, a control inside
                // a disabled panel cannot.
                if (ctrl2Focus != null && ctrl2Focus.CanFocus)
                {
                    ctrl2Focus.Focus();
                }
            }

            return false;
        }


        /// <summary>
        /// Handles the server-name result; the five handlers below follow the same pattern.
        /// </summary>
        private void GetRemoteServerNameJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // Job completion may be raised on another thread; Invoke re-enters this handler on
                // the UI thread with the same arguments before any field or control is touched.
                this.Invoke(new EventHandler(GetRemoteServerNameJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    // Unsubscribes so that a job which completes again does not update this form a
                    // second time.
                    job.JobCompletedEvent -= GetRemoteServerNameJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            // An output that is not a string becomes null here rather than
                            // throwing.
                            _remoteServerName = job.Output as string;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }
                        // UpdateUI runs only for a succeeded job; a failed job leaves both the
                        // previous value and the display unchanged.
                        UpdateUI();
                    }
                }
            }
        }

        private void GetRemoteServerIPJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(GetRemoteServerIPJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetRemoteServerIPJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            _remoteServerIP = job.Output as string;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }
                        UpdateUI();
                    }
                }
            }
        }

        private void GetRemoteMulticastIPJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(GetRemoteMulticastIPJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetRemoteMulticastIPJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            _multicastIPAddress = job.Output as string;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }

                        // An empty or invalid address, including null from an output that is not a
                        // string, falls back to the default multicast address.
                        if (String.IsNullOrEmpty(_multicastIPAddress) || !GeneralUtility.IsValidIpAddress(_multicastIPAddress))
                        {
                            _multicastIPAddress = "239.77.69.66";
                        }

                        UpdateUI();
                    }
                }
            }
        }

        private void GetRemoteMulticastPortJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(GetRemoteMulticastPortJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetRemoteMulticastPortJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            // If Output is not a boxed int, the cast throws, an error is shown,
                            // and the field keeps its old value, which the range check below then
                            // judges.
                            _multicastUdpPort = (int)job.Output;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }
                        // Out-of-range values fall back to 46811; for example, a failed cast on
                        // the first load leaves the initial 0, which becomes 46811.
                        if (_multicastUdpPort < 1 || _multicastUdpPort > 65535)
                        {
                            _multicastUdpPort = 46811;
                        }

                        UpdateUI();
                    }
                }
            }
        }

        private void GetRemoteTcpPortJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(GetRemoteTcpPortJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetRemoteTcpPortJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            _remoteTcpPort = (int)job.Output;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }
                        // The TCP port gets the same fallback: 0 or 70000 both become 4002.
                        if (_remoteTcpPort < 1 || _remoteTcpPort > 65535)
                        {
                            _remoteTcpPort = 4002;
                        }

                        UpdateUI();
                    }
                }

            }
        }

        private void GetRemoteModeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(GetRemoteModeJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetRemoteModeJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            // An output that is not a bool shows an error and keeps the previous
                            // mode.
                            _remoteServerModeOn = (bool)job.Output;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, String.Format("{0}\n\n{1}", ex.Message, job.Output), null);
                        }
                        UpdateUI();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the drop-down from _dbServerList and keeps the earlier choice where a server of
        /// the same name is still present.
        /// </summary>
        private void LoadDBServerList()
        {
            // The current selection is captured first because Clear drops it.
            OrionDBMessageServer selectedDBServer = selectDBServerComboBox.SelectedItem as OrionDBMessageServer;
            OrionDBMessageServer matchDBServer = null;

            selectDBServerComboBox.Items.Clear();
            foreach (OrionDBMessageServer dbServer in _dbServerList)
            {
                selectDBServerComboBox.Items.Add(dbServer);
                // Matching is by server name, ignoring case, because the rebuilt list holds new
                // objects: an earlier pick of "srvA" stays selected if the new list contains
                // "SRVA". If names repeat, the last match wins.
                if (selectedDBServer != null && selectedDBServer.ServerName.Equals(dbServer.ServerName, StringComparison.OrdinalIgnoreCase))
                {
                    matchDBServer = dbServer;
                }
            }

            // Without a match the first server is chosen; an empty list leaves nothing selected.
            if (matchDBServer == null && _dbServerList.Count > 0) matchDBServer = _dbServerList[0];
            // When this changes the selected index, it raises SelectedIndexChanged, which copies
            // the chosen server into the manual name and IP fields.
            selectDBServerComboBox.SelectedItem = matchDBServer;
        }


        //-------------------------------------------------
        /// <summary>
        /// Ceneral retrieved data into UI.
        /// </summary>
        //-------------------------------------------------
        private void UpdateUI()
        {
            try
            {
                // Checking one radio button clears the other and raises their CheckedChanged
                // handler, which enables or disables the panels.
                if (_remoteServerModeOn) remoteServerModeOnRadioButton.Checked = true;
                else remoteServerModeOffRadioButton.Checked = true;

                // Seeds the list with the printer's current server only while the list is empty
                // and both name and IP are known. Name and IP come from separate jobs, so this
                // happens on the later of the two results, and not again while the list has
                // entries.
                if (!String.IsNullOrEmpty(_remoteServerName) && !String.IsNullOrEmpty(_remoteServerIP) && _dbServerList.Count == 0)
                {
                    OrionDBMessageServer dbServer = new OrionDBMessageServer();
                    dbServer.ServerName = _remoteServerName;
                    dbServer.IPAddress = _remoteServerIP;
                    _dbServerList.Add(dbServer);
                }
                LoadDBServerList();

                // The multicast and port controls are overwritten from the fields on every call,
                // so an edit made before all retrieve jobs complete can be replaced.
                multicastIPAddressControl.Text = _multicastIPAddress;
                GeneralUtility.SetNumericUpDownIntValue(multicastUdpPortNumericUpDown, _multicastUdpPort);
                GeneralUtility.SetNumericUpDownIntValue(remoteTcpPortNumericUpDown, _remoteTcpPort);
            }
            catch
            { }
        }
        #endregion
    }
}

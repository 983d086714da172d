/*
 * Edits a PrinterMonitorSetting in a modal dialog. SetData copies the setting into private fields,
 * the Load handler pushes those fields into the controls, and OK pulls the controls back into the
 * fields through GetUIData, which validates them and returns false to keep the dialog open.
 * GetData then copies the fields into the caller's setting, so the order of calls is SetData, show
 * the dialog, then GetData once the result is OK. The refresh button looks for message servers
 * over the multicast group and fills a combo box, and the selected entry fills the server name and
 * IP boxes.
 */
using System;
using System.Collections.Generic;
using NorleRio.Orion.Utility;
using System.Windows.Forms;
using NorleRio.Orion.UI;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using IPAddressControlLib;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrintNodeMonitorListSettingForm : OrionFormBase
    {
        #region Fields

        /// <summary>
        /// Working copy of the setting. SetData overwrites all of these, so the initializers only
        /// apply if the form is shown without SetData.
        /// </summary>
        bool _remoteServerSupport = false;
        string _remoteServerName = string.Empty;
        string _remoteServerIP = string.Empty;
        /// <summary>
        /// Same defaults that defaultButton_Click restores, so keep the two in step.
        /// </summary>
        string _multicastIPAddress = "239.77.69.66";
        int _multicastUdpPort = 46811;
        int _remoteTcpPort = 4002;
        bool _printerOpMode = false;
        int _autoLoopInterval = 3000;
        bool _showProductionRate = true;

        /// <summary>
        /// The production-rate flag the caller is showing, as passed to SetData. GetUIData compares
        /// it with the checkbox to decide whether to show a notice about the change.
        /// </summary>
        bool _oldShowProductionRate = true;

        /// <summary>
        /// Servers offered in the combo box. It stays empty until a refresh, except that UpdateUI
        /// adds one entry built from the saved name and IP so the saved server appears selected.
        /// </summary>
        List<OrionDBMessageServer> _dbServerList = new List<OrionDBMessageServer>();

        #endregion

        #region Constructor

        public PrintNodeMonitorListSettingForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must be called before the form loads, because the Load handler copies these fields into
        /// the controls only once; later calls do not reach the UI.
        /// </summary>
        public void SetData(PrinterMonitorSetting setting, bool showingProductionRate)
        {
            _remoteServerSupport = setting.DBServerSupport;
            _remoteServerName = setting.DBServerName;
            _remoteServerIP = setting.DBServerIP;
            _remoteTcpPort = setting.DBServerTcpPort;
            _multicastIPAddress = setting.DBServerMulticastIP;
            _multicastUdpPort = setting.DBServerMulticastUdpPort;
            _printerOpMode = setting.PrinterOpMode;
            _autoLoopInterval = setting.AutoLoopInterval;
            _showProductionRate = setting.ShowProductionRate;

            _oldShowProductionRate = showingProductionRate;
        }

        /// <summary>
        /// Copies the fields, not the controls, so it reflects the last GetUIData run. It is
        /// meaningful after OK, when GetUIData(true) has succeeded.
        /// </summary>
        public void GetData(PrinterMonitorSetting setting)
        {
            setting.DBServerSupport = _remoteServerSupport;
            setting.DBServerName = _remoteServerName;
            setting.DBServerIP = _remoteServerIP;
            setting.DBServerTcpPort = _remoteTcpPort;
            setting.DBServerMulticastIP = _multicastIPAddress;
            setting.DBServerMulticastUdpPort = _multicastUdpPort;
            setting.PrinterOpMode = _printerOpMode;
            setting.AutoLoopInterval = _autoLoopInterval;
            setting.ShowProductionRate = _showProductionRate;
        }


        #endregion

        #region Private Methods

        private void PrintNodeMonitorListSettingForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            // Button captions come from shared resource strings; UpdateUI then fills every other
            // control from the fields.
            UpdateUI();
        }

        private void dbServerCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void refreshDBServerButton_Click(object sender, EventArgs e)
        {
            // Copies the on-screen multicast address and port into the fields, even if they are
            // unsaved, so discovery uses them. Prompt is false, so no error box appears. The
            // result is ignored because those two fields are assigned before any check can fail.
            GetUIData(false);

            Cursor = Cursors.WaitCursor;

            try
            {
                // Runs the discovery on the UI thread. If it throws, _dbServerList and the combo
                // box keep their previous contents, and the finally block restores the cursor
                // either way.
                _dbServerList = DBMessageServerDetector.GetOnlineDBMessageServerList("MPSMonitor", _multicastIPAddress, _multicastUdpPort, 5000);

                // Load to combo box
                LoadDBServerList();
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void selectDBServerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting a server overwrites both the name and IP boxes. A null selection, as with
            // an empty list, leaves whatever the user typed.
            OrionDBMessageServer server = selectDBServerComboBox.SelectedItem as OrionDBMessageServer;
            if (server != null)
            {
                dbServerNameTextBox.Text = server.ServerName;
                dbServerIPAddressControl.Text = server.IPAddress;
            }
        }

        private void defaultButton_Click(object sender, EventArgs e)
        {
            // Resets only the multicast group, its UDP port and the TCP port, to the same values
            // as the field initializers; the server name, IP and other options stay as they are.
            multicastIPAddressControl.Text = "239.77.69.66";
            multicastUdpPortNumericUpDown.Value = 46811;
            remoteTcpPortNumericUpDown.Value = 4002;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // GetUIData(true) shows any validation error and moves focus to the offending control.
            // Returning here keeps the dialog open for correction.
            if (!GetUIData(true))
            {
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void LoadDBServerList()
        {
            // Keeps the previous server selected after a refresh if its name is still listed.
            // Example: an old selection named SRV1 and a new list of srv1 and B selects srv1,
            // because names compare case-insensitively. If SRV1 is gone, the first entry is
            // chosen.
            OrionDBMessageServer oldSelectedServer = selectDBServerComboBox.SelectedItem as OrionDBMessageServer;
            OrionDBMessageServer selectedServer = null;

            selectDBServerComboBox.Items.Clear();
            foreach (OrionDBMessageServer server in _dbServerList)
            {
                selectDBServerComboBox.Items.Add(server);

                if (oldSelectedServer != null && oldSelectedServer.ServerName.Equals(server.ServerName, StringComparison.OrdinalIgnoreCase))
                {
                    selectedServer = server;
                }
            }

            if (selectedServer == null && _dbServerList.Count > 0)
                selectedServer = _dbServerList[0];

            // Assigning SelectedItem raises SelectedIndexChanged, which copies the chosen server
            // into the name and IP boxes. With an empty list this assigns null, and the boxes keep
            // their text.
            selectDBServerComboBox.SelectedItem = selectedServer;
        }

        private void UpdateControlStatus()
        {
            // The whole group, including the refresh and default buttons, is usable only while the
            // checkbox is ticked.
            dbServerGroupBox.Enabled = dbServerCheckBox.Checked;
        }

        private void UpdateUI()
        {
            try
            {
                bool supportFeature = NLSV10LicenseHelper.IsFeatureSupported(LicenseFeatureEnum.DbMessageServer);
                // Without the license feature the checkbox is forced off and disabled, so a saved
                // true value is shown as off and GetUIData will store false.
                dbServerCheckBox.Checked = _remoteServerSupport && supportFeature;
                dbServerCheckBox.Enabled = supportFeature;

                // Binding the DB Server list
                if (!string.IsNullOrEmpty(_remoteServerName) && !string.IsNullOrEmpty(_remoteServerIP) && _dbServerList.Count == 0)
                {
                    // Added only when the list is empty, so a list from a refresh gets no
                    // duplicate. LoadDBServerList then selects this entry, and its selection
                    // handler is what fills the name and IP boxes, since nothing here sets them
                    // directly.
                    OrionDBMessageServer server = new OrionDBMessageServer();
                    server.ServerName = _remoteServerName;
                    server.IPAddress = _remoteServerIP;
                    _dbServerList.Add(server);
                }

                LoadDBServerList();

                multicastIPAddressControl.Text = _multicastIPAddress;
                GeneralUtility.SetNumericUpDownIntValue(multicastUdpPortNumericUpDown, _multicastUdpPort);
                GeneralUtility.SetNumericUpDownIntValue(remoteTcpPortNumericUpDown, _remoteTcpPort);
                GeneralUtility.SetNumericUpDownIntValue(autoLoopIntervalNumericUpDown, _autoLoopInterval);

                printerOpModeCheckBox.Checked = _printerOpMode;
                showProductionRateCheckBox.Checked = _showProductionRate;
            }
            catch
            {
            }

            // Runs even after an exception, so the group box enablement always matches the
            // checkbox. The CheckedChanged event alone misses the case where Checked is assigned
            // its current value.
            UpdateControlStatus();
        }

        /// <summary>
        /// Copies the controls into the fields and validates them, using exceptions as the error
        /// path. The message is shown only when prompt is true; an empty message means the user
        /// declined, so nothing is shown. On failure it returns false, and fields assigned before
        /// the failing check keep their new values.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            // Control to focus after a failure. Each check sets it just before throwing, so the
            // catch knows where the problem is.
            Control nextFocus = null;

            try
            {
                string tempString = null;
                bool supportFeature = NLSV10LicenseHelper.IsFeatureSupported(LicenseFeatureEnum.DbMessageServer);
                _remoteServerSupport = dbServerCheckBox.Checked && supportFeature;
                _remoteServerName = dbServerNameTextBox.Text.Trim();
                _remoteServerIP = dbServerIPAddressControl.Text;
                _multicastIPAddress = multicastIPAddressControl.Text;
                _multicastUdpPort = (int)multicastUdpPortNumericUpDown.Value;
                _remoteTcpPort = (int)remoteTcpPortNumericUpDown.Value;

                // These checks apply only when the feature is on. With it off, any name, IP or
                // multicast text is accepted as it is.
                if (_remoteServerSupport)
                {
                    if (string.IsNullOrEmpty(_remoteServerName) || string.IsNullOrEmpty(_remoteServerIP))
                    {
                        nextFocus = selectDBServerComboBox;
                        tempString = ThisUtils.GetResourceString("SETTING_DBSERVER_ERROR_NAMEIPEMPTY");
                        throw new Exception(tempString);
                    }

                    if (!GeneralUtility.IsValidIpAddress(_remoteServerIP))
                    {
                        nextFocus = dbServerIPAddressControl;
                        tempString = ThisUtils.GetResourceString("SETTING_DBSERVER_ERROR_INVALIDIP");
                        throw new Exception(tempString);
                    }

                    OrionDBMessageServer selectedServer = selectDBServerComboBox.SelectedItem as OrionDBMessageServer;
                    if (selectedServer != null)
                    {
                        // This is an ordinal, case-sensitive comparison, so changing only the case
                        // of a name still counts as manual input and asks for confirmation. If the
                        // user declines, an empty message is thrown, which focuses the name box
                        // without showing an error box.
                        if (!_remoteServerName.Equals(selectedServer.ServerName) || !_remoteServerIP.Equals(selectedServer.IPAddress))
                        {
                            if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("SETTING_DBSERVER_PROMPT_MANUALINPUT", _remoteServerName, _remoteServerIP), false)) // user chose "No"
                            {
                                nextFocus = dbServerNameTextBox;
                                throw new Exception(string.Empty);
                            }                            
                        }
                    }

                    // Checked last, so an empty or invalid group address is reported only after
                    // the server name and IP pass.
                    if (string.IsNullOrEmpty(_multicastIPAddress) || !GeneralUtility.IsValidIpAddress(_multicastIPAddress))
                    {
                        nextFocus = multicastIPAddressControl;
                        tempString = ThisUtils.GetResourceString("SETTING_DBSERVER_ERROR_INVALIDGROUPIP");
                        throw new Exception(tempString);
                    }                    
                }

                // Reached only after the server checks pass or are skipped, so a failed check
                // leaves these three fields at their previous values.
                _printerOpMode = printerOpModeCheckBox.Checked;
                _autoLoopInterval = (int)autoLoopIntervalNumericUpDown.Value;
                _showProductionRate = showProductionRateCheckBox.Checked;

                // Show information when the production rate setting changed
                if (_oldShowProductionRate != _showProductionRate)
                {
                    // The comparison is against the value passed to SetData, so the notice appears
                    // on each successful call while the checkbox differs from it.
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SETTING_MPN_INFO_SHOWPRODRATE"));
                }

                return true;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message) && prompt)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }

                // Focus moves only if the control can take it, for example not when it is hidden
                // or disabled.
                if (nextFocus != null && nextFocus.CanFocus)
                {
                    nextFocus.Focus();
                }               
            }

            return false;
        }

        #endregion
    }
}

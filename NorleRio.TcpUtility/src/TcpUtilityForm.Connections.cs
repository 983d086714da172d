/*
 * Runs a two-tab WinForms tool that connects to a printer or a DB server over TCP, sends typed
 * text or hex bytes to it, and finds devices through a multicast group. Each tab has its own
 * TcpConnection, its own file log and its own on-screen monitor. Both connections raise their
 * events into one set of shared handlers, which pick the right log pair by sender.
 * UpdateControlStatus is the one place that enables controls, notices a link closed by the remote
 * side and refreshes tab titles and icons. It runs after user actions and on a timer. Settings
 * load from an XML file into static fields on Load and are written back from the controls when the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using NorleRio.TcpUtility.Communication;
using NorleRio.Orion.Utility;
namespace NorleRio.TcpUtility.TcpUtility
{
    /// <summary>
    /// Primary UI form for the Tcp Utility Application
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class TcpUtilityForm : Form
    {
        #region Constant and Member Variables

        // we're using same connection for Printer Search and Printer Connect
        private TcpConnection _printerTcpConnection;
        /// <summary>
        /// Writes printer-tab traffic to a log file whose name pattern is set in
        /// TcpUtilityForm_Load. GetLogAndMonitor pairs it with the printer connection.
        /// </summary>
        private ICommunicationLogListener _printerCommunicationLog;
        /// <summary>
        /// Echoes printer-tab traffic into printerCommandLogRichTextBox. Its ShowHexInLog follows
        /// the hex-log check box.
        /// </summary>
        private PrinterCommunicationMonitor _printerCommunicationMonitor;
        /// <summary>
        /// Last state this form saw succeed. UpdateControlStatus compares it with the live
        /// IsConnected(true) result, so true here while the socket is gone means the printer closed
        /// the link. That case writes one disconnect entry to the logs and then clears the flag.
        /// </summary>
        private bool _printerConnected;

        // we're using same connection for DB Server Search and DB Server Connect
        private TcpConnection _dbServerTcpConnection;
        /// <summary>
        /// DB-server counterpart of the printer file log. It is created with its own file name
        /// pattern.
        /// </summary>
        private ICommunicationLogListener _dbServerCommunicationLog;
        /// <summary>
        /// Echoes DB-server traffic into dbServerCommandLogRichTextBox.
        /// </summary>
        private PrinterCommunicationMonitor _dbServerCommunicationMonitor;
        /// <summary>
        /// DB-server counterpart of _printerConnected, used the same way to detect a link closed by
        /// the server.
        /// </summary>
        private bool _dbServerConnected;

        //we remember the user setting in application level
        private static XmlSetting _appSetting;

        // we remember the original connection tab title for updating purpose
        private static string _printerConnectionTabTitleBase;
        /// <summary>
        /// Both bases are captured at Load, before any status text is appended. This lets
        /// UpdateTitleString rebuild "base [address]" each time without piling up suffixes.
        /// </summary>
        private static string _dbServerTabTitleBase;

        // we have long running process that we want to prevent UI access while 
        // we're executing them
        private bool _inCommandExecution;

        /// <summary>
        /// Singleton from ReBrandHelper.GetInstance, initialized from the Custom\ReBrand folder one
        /// level above the exe folder. It supplies the optional icon and the company name used in
        /// the window title.
        /// </summary>
        private ReBrandHelper _reBrandHelper;

        #endregion

        #region Constructor

        /// <summary>
        /// Only the designer layout is built here. Connections, settings and logs are set up in
        /// TcpUtilityForm_Load.
        /// </summary>
        public TcpUtilityForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Method(s)

        /// <summary>
        /// Log files go to a sibling Log folder when NorleRio.Orion.exe sits beside this exe,
        /// otherwise to a Log folder under the exe folder.
        /// </summary>
        private string GetLogFolder()
        {
            // GetAppFolder's result is joined directly to file and folder names, so it has to end
            // with a path separator.
            string appFolder = GetAppFolder();

            bool onOrion = System.IO.File.Exists(appFolder + @"NorleRio.Orion.exe") == true;
            if (onOrion == true)
            {
                // Orion
                return appFolder + @"..\Log\";
            }
            else
            {
                // Asmara - need to create this folder
                return appFolder + @"Log\";
            }
        }

        private void TcpUtilityForm_Load(object sender, EventArgs e)
        {
            // Captured before UpdateControlStatus first runs, because UpdateTitleString rebuilds
            // each tab title from these bases.
            _printerConnectionTabTitleBase = printerConnectionTabPage.Text;
            _dbServerTabTitleBase = dbServerTabPage.Text;
            // Tab headers are bold. Font is inherited by child controls, so each panel is set back
            // to the form's regular font.
            connectionTabControl.Font = new Font(this.Font, FontStyle.Bold);
            printerConnectionPanel.Font = this.Font;
            dbServerPanel.Font = this.Font;

            // Must come before LoadAppSettings. Setting the IP combo box text there fires
            // TextChanged, which calls UpdateControlStatus, and that reads both connections.
            InitializeTcpConnection();

            // Fills the static settings fields and the controls. LoadNICAdapters below needs the
            // adapter descriptions loaded here.
            LoadAppSettings();

            _reBrandHelper = ReBrandHelper.GetInstance();
            string reBrandXmlFolder = GetAppFolder() + @"..\Custom\ReBrand\";
            _reBrandHelper.Initialize(reBrandXmlFolder);

            // set rebranded icon if available
            if (string.IsNullOrEmpty(_reBrandHelper.IconFile) == false)
            {
                // If the rebrand icon cannot be read, the failure is swallowed and the designer
                // icon stays.
                try
                {
                    Icon icon = new Icon(_reBrandHelper.IconFile);
                    if (icon != null)
                    {
                        this.Icon = icon;
                    }
                }
                catch { }
            }

            // update text
            string bitness = string.Empty;
            // IntPtr.Size is 8 only in a 64-bit process. Otherwise the suffix is empty.
            bitness = (IntPtr.Size == 8 ? "(64-bit)" : string.Empty);
            // The designer title holds placeholders: {0} is the company name, {1} the product
            // version and {2} the bitness. Trim removes the trailing space left when bitness is
            // empty.
            this.Text = string.Format(this.Text, _reBrandHelper.CompanyNameInEnglish, Application.ProductVersion, bitness).Trim();

            // setup log
            string logFilename = GetLogFolder() + @"TcpUtility_Printer_{0}.log";
            // The {0} in the file name is passed through to PrinterCommunicationLog. Each tab gets
            // its own file, and its own monitor bound to its own rich text box.
            _printerCommunicationLog = new PrinterCommunicationLog(logFilename, 20);
            _printerCommunicationMonitor = new PrinterCommunicationMonitor(this, printerCommandLogRichTextBox);
            // ShowHexInLog starts from the static setting that LoadAppSettings loaded.
            _printerCommunicationMonitor.ShowHexInLog = _showHexInLog;

            logFilename = GetLogFolder() + @"TcpUtility_DBServer_{0}.log";
            _dbServerCommunicationLog = new PrinterCommunicationLog(logFilename, 20);
            _dbServerCommunicationMonitor = new PrinterCommunicationMonitor(this, dbServerCommandLogRichTextBox);
            _dbServerCommunicationMonitor.ShowHexInLog = _showHexInLog;

            // Each adapter list preselects the adapter description saved for that tab.
            LoadNICAdapters(printerNICAdapterComboBox, _printerNICAdapter);
            LoadNICAdapters(dbServerNICAdapterComboBox, _dbServerNICAdapter);

            // First status pass. It sets button states, tab titles and tab icons.
            UpdateControlStatus();
        }

        private void TcpUtilityForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The flag is cleared before disconnecting, so a later UpdateControlStatus does not
            // log this intended close as a remote disconnect.
            _printerConnected = false;
            _printerTcpConnection.Disconnect(false);

            _dbServerConnected = false;
            _dbServerTcpConnection.Disconnect(false);

            // GetUIData copies control values into the static fields first. SaveAppSettings writes
            // those fields, and reads only the combo box item lists straight from the controls.
            GetUIData();
            SaveAppSettings();
        }

        private void connectionTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The command row is shared by both tabs, so switching tabs changes which connection
            // decides its state.
            UpdateControlStatus();
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // Only leading spaces are trimmed. Trailing spaces stay part of a text command.
            string rawCommand = commandComboBox.Text.TrimStart();

            // The selected tab decides which connection receives the command.
            TcpConnection tcpConnection = GetCurrentTcpConnection();

            // With nothing to send or no live link, the button states are refreshed and the method
            // stops.
            if (tcpConnection.IsConnected(false) == false || string.IsNullOrEmpty(rawCommand))
            {
                UpdateControlStatus();
                return;
            }

            byte[] command;
            bool inputAsHex;
            byte[] result = null;

            // Hex mode comes from the check box, or from text wrapped in HEXINPUT_PREFIX and
            // HEXINPUT_SUFFIX. For example, HEX:[1B 40] is sent as hex even when the box is
            // unchecked.
            inputAsHex = (hexInputCheckBox.Checked || IsHexInputCommand(rawCommand));
            if (inputAsHex)
            {
                rawCommand = ClearHexInputPrefixSuffix(rawCommand);
                // ConvertHexString parses the bytes and rewrites rawCommand in place as upper-case
                // pairs separated by spaces. For example, "1b40" becomes "1B 40".
                command = ConvertHexString(ref rawCommand);
            }
            else
            {
                // Text mode sends the UTF-8 bytes of the string as typed.
                command = Encoding.UTF8.GetBytes(rawCommand);
            }

            // ConvertHexString returns null after showing its own error. A bad hex entry therefore
            // stops here, before the UI is locked.
            if (command == null || command.Length == 0)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            _inCommandExecution = true;
            UpdateControlStatus();
            // The UI is locked before the blocking send. DoEvents lets the disabled controls and
            // the wait cursor paint first.
            System.Windows.Forms.Application.DoEvents();

            try
            {
                // for DB Server, we want a short timeout
                int timeout = (int)timeoutNumericUpDown.Value;
                // A DB-server timeout below DEFAULT_COMMAND_TIMEOUT_DBSERVER is raised to that
                // floor. With the UI set to 1,000 ms the send waits 5,000 ms, while 10,000 ms is
                // used unchanged. The printer connection always uses the UI value.
                if (tcpConnection == _dbServerTcpConnection &&
                    timeout < DEFAULT_COMMAND_TIMEOUT_DBSERVER)
                {
                    timeout = DEFAULT_COMMAND_TIMEOUT_DBSERVER;
                }

                // The reply in result is not read here. The TCP request events write the exchange
                // to the file log and the monitor.
                tcpConnection.SendTcpCommand(command, out result, timeout);

                string activeRawCommand;
                // Hex commands are stored wrapped, as in HEX:[1B 40], so choosing one later turns
                // the hex box on through commandComboBox_SelectedIndexChanged.
                activeRawCommand = (inputAsHex) ? HEXINPUT_PREFIX + rawCommand + HEXINPUT_SUFFIX : rawCommand;
                // Reached only when SendTcpCommand does not throw, so a failed send is not added
                // to the recent list.
                AddComboBoxRecentData(commandComboBox, activeRawCommand, _commandCountLimit);
            }
            catch { /* just to save the app from crash */ }

            // Runs whether or not the send threw, because the catch above swallows every
            // exception. This always unlocks the UI.
            Cursor = Cursors.Default;
            _inCommandExecution = false;
            UpdateControlStatus();
            commandComboBox.Focus();
        }

        private void commandComboBox_TextUpdate(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void commandComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a saved command sets the hex box to match its wrapper. A plain-text entry
            // therefore unchecks it.
            if (commandComboBox.SelectedItem != null)
            {
                string rawCommand = commandComboBox.SelectedItem.ToString();
                hexInputCheckBox.Checked = IsHexInputCommand(rawCommand);
            }
            UpdateControlStatus();
        }

        /// <summary>
        /// click Escape Key = Cancel action
        /// </summary>
        private void commandComboBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (e.KeyCode == Keys.Escape && comboBox != null)
            {
                // Marking Escape as an input key lets it reach commandComboBox_KeyDown. Otherwise
                // the form's CancelButton (closeButton) would take it and close the window.
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// click Enter Key = Send action
        /// click Escape Key = Cancel action
        /// </summary>
        private void commandComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                // Enter sends. sendButton_Click ignores its arguments and makes its own checks.
                sendButton_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                // Escape only closes the drop-down list. It never closes the form from here.
                commandComboBox.DroppedDown = false;
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Closing goes through TcpUtilityForm_FormClosed, which disconnects both links and
            // saves the settings.
            this.Close();
        }

        private void hexLogCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // event triggered by user?
            if (hexLogCheckBox.Focused)
            {
                // then it is user action and not change from system, we remember it
                _showHexInLog = hexLogCheckBox.Checked;
                // Both monitors share the one hex-log setting, whichever tab is shown.
                _printerCommunicationMonitor.ShowHexInLog = _showHexInLog;
                _dbServerCommunicationMonitor.ShowHexInLog = _showHexInLog;
            }
        }

        /// <summary>
        /// Refresh the Connect, Disconnect, Send buttons status depend on connection staus
        /// </summary>
        private void checkConnectionTimer_Tick(object sender, EventArgs e)
        {
            // The designer sets a 3,000 ms interval. This is how a link closed by the remote side
            // is noticed without any user action.
            UpdateControlStatus();
        }

        private void printerConnectButton_Click(object sender, EventArgs e)
        {
            string ip = printerIPComboBox.Text.Trim();
            int port = (int)printerPortNumericUpDown.Value;
            int timeout = (int)timeoutNumericUpDown.Value;

            // A malformed address or a port below 1 returns silently. UpdateControlStatus keeps
            // Connect disabled for an invalid address anyway.
            if (IsValidIPAddress(ip) == false || port <= 0)
            {
                return;
            }
            // Any existing printer link is dropped first. This clears _printerConnected, so the
            // reconnect is not logged as a remote close.
            this.printerDisconnectButton_Click(sender, e);
            System.Windows.Forms.Application.DoEvents();

            // Both Initialize and Connect get the timeout from the shared UI field, in
            // milliseconds.
            _printerTcpConnection.Initialize(ip, port, timeout);

            Cursor = Cursors.WaitCursor;
            // While this is true, any status refresh that runs during the connect disables the
            // controls. Such a refresh can come from the timer while the event handlers pump
            // messages.
            _inCommandExecution = true;

            try
            {
                _printerTcpConnection.Connect(timeout, true);
                // Only a confirmed connection is added to the address history and flagged in
                // _printerConnected. An exception is shown to the user and leaves the flag false.
                if (_printerTcpConnection.IsConnected(true))
                {
                    AddComboBoxRecentData(printerIPComboBox, ip, _ipCountLimit);
                    _printerConnected = true;
                }
            }
            catch (Exception exc)
            {
                GeneralUtility.ShowError(this, exc.Message);
            }

            Cursor = Cursors.Default;
            _inCommandExecution = false;
            UpdateControlStatus();
        }

        private void printerDisconnectButton_Click(object sender, EventArgs e)
        {
            // The flag is cleared before Disconnect, so UpdateControlStatus does not treat this
            // close as one made by the printer.
            _printerConnected = false;
            _printerTcpConnection.Disconnect(false);
            UpdateControlStatus();
        }

        private void printerSearchButton_Click(object sender, EventArgs e)
        {
            string groupIP = printerGroupAddressTextBox.Text.Trim();
            if (IsValidIPAddress(groupIP) == false)
            {
                // An invalid group address can be replaced by DEFAULT_PRINTER_GROUP_IP after a
                // Yes. No cancels the search and leaves the text as typed.
                if (GeneralUtility.YesToPrompt(this, "Invalid Group IP Address. Do you want to use default - 239.77.69.66?") == false)
                {
                    return;
                }
                printerGroupAddressTextBox.Text = DEFAULT_PRINTER_GROUP_IP;
                groupIP = DEFAULT_PRINTER_GROUP_IP;
            }

            int groupPort = (int)printerGroupPortNumericUpDown.Value;
            // The empty-Text test catches a cleared NumericUpDown, whose Value still holds the
            // last number.
            if (groupPort < 0 ||
                string.IsNullOrEmpty(printerGroupPortNumericUpDown.Text))
            {
                if (GeneralUtility.YesToPrompt(this, "Invalid Group Port. Do you want to use default port - " + DEFAULT_PRINTER_GROUP_PORT + "?") == false)
                {
                    return;
                }
                printerGroupPortNumericUpDown.Value = DEFAULT_PRINTER_GROUP_PORT;
                groupPort = DEFAULT_PRINTER_GROUP_PORT;
            }

            // An empty string means all adapters (the "(All)" entry). Otherwise it is the adapter
            // description without its address suffix.
            string nic = GetNICAdapterDescription(printerNICAdapterComboBox);

            // _groupUdpTimeout is passed as the discovery timeout. LoadAppSettings clamps it to
            // 500–30,000 ms.
            int found = SearchPrinter(groupIP, groupPort, _groupUdpTimeout, nic);

            if (found > 0)
            {
                // Opening the list shows the devices found, which SearchPrinter inserted at the
                // top.
                printerIPComboBox.DroppedDown = true;
            }
        }

        private void printerDefaultButton_Click(object sender, EventArgs e)
        {
            // After a Yes, the group address, the group port and the printer TCP port all go back
            // to their constants.
            if (GeneralUtility.YesToPrompt(this, "This will set Multicast Group Address and Port for auto-locating Printer to default value.\n\r\n\rAre you sure you want to continue?") == true)
            {
                printerGroupAddressTextBox.Text = DEFAULT_PRINTER_GROUP_IP;
                printerGroupPortNumericUpDown.Value = DEFAULT_PRINTER_GROUP_PORT;
                printerPortNumericUpDown.Value = DEFAULT_PRINTER_TCP_PORT;
            }
        }

        private void printerIPComboBox_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void printerIPComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                // Enter connects. null is passed as the event args, which the connect and
                // disconnect handlers never read.
                printerConnectButton_Click(sender, null);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape is handled only while the list is open. Otherwise it is left unhandled.
                if (printerIPComboBox.DroppedDown == true)
                {
                    e.Handled = true;
                    printerIPComboBox.DroppedDown = false;
                }
            }
        }

        private void printerIPComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (printerIPComboBox.SelectedIndex > -1)
            {
                // Search results read "address - serial name", and only the part before " - " is
                // used as the connect target. Saved plain addresses contain no " - " and are left
                // as selected.
                string text = printerIPComboBox.Items[printerIPComboBox.SelectedIndex].ToString();
                int index = text.IndexOf(" - ");
                if (index > 0)
                {
                    string ip = text.Substring(0, index).Trim();
                    MethodInvoker method = delegate()
                    {
                        printerIPComboBox.Text = ip;
                    };
                    // Deferred with BeginInvoke so the assignment runs after the combo box
                    // finishes applying the full text of the selected item. Otherwise that full
                    // text would replace the trimmed address.
                    this.BeginInvoke(method);
                }
            }
        }

        private int SearchPrinter(string groupIP, int port, int timeout, string nic)
        {
            Cursor = Cursors.WaitCursor;
            _inCommandExecution = true;
            // Locks the UI for the blocking search. The caller gets control back only when the
            // list is rebuilt.
            UpdateControlStatus();

            // remove un-connected item from list before search
            for (int i = printerIPComboBox.Items.Count - 1; i >= 0; i-- )
            {
                // Old search results are recognised by containing "-" and removed before new ones
                // are added. Walking backward keeps the indices valid during removal. Plain saved
                // addresses have no "-" and stay.
                if (printerIPComboBox.Items[i].ToString().Contains("-"))
                {
                    printerIPComboBox.Items.RemoveAt(i);
                }
            }

            // The call blocks this thread until it returns. The lock set above keeps the controls
            // disabled meanwhile.
            List<PrinterUdpData> printerList = _printerTcpConnection.GetOnlinePrinters(groupIP, port, timeout, nic);

            foreach (PrinterUdpData printer in printerList)
            {
                // Each reply goes to the top of the list as "address - serial name", subject to
                // _ipCountLimit. The " - " separator is what the selection handler and
                // SaveAppSettings depend on.
                AddComboBoxRecentData(printerIPComboBox, string.Format("{0} - {1} {2}", printer.IPAddress, printer.PrinterSN, printer.PrinterName), _ipCountLimit);
            }

            Cursor = Cursors.Default;
            _inCommandExecution = false;
            UpdateControlStatus();

            // The count lets printerSearchButton_Click decide whether to open the list.
            return printerList.Count;
        }

        private void dbServerIPComboBox_TextChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void dbServerIPComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                dbServerConnectButton_Click(sender, null);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (dbServerIPComboBox.DroppedDown == true)
                {
                    e.Handled = true;
                    dbServerIPComboBox.DroppedDown = false;
                }
            }
        }

        private void dbServerIPComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dbServerIPComboBox.SelectedIndex > -1)
            {
                string text = dbServerIPComboBox.Items[dbServerIPComboBox.SelectedIndex].ToString();
                // Same extraction as for printers: the text before " - " becomes the DB server
                // address to connect to.
                int index = text.IndexOf(" - ");
                if (index > 0)
                {
                    string ip = text.Substring(0, index).Trim();
                    MethodInvoker method = delegate()
                    {
                        dbServerIPComboBox.Text = ip;
                    };
                    this.BeginInvoke(method);
                }
            }
        }

        private void dbServerConnectButton_Click(object sender, EventArgs e)
        {
            string ip = dbServerIPComboBox.Text.Trim();
            int port = (int)dbServerPortNumericUpDown.Value;
            int timeout = (int)timeoutNumericUpDown.Value;

            // Same checks as for printers. A malformed address or a port below 1 returns without a
            // message.
            if (IsValidIPAddress(ip) == false || port <= 0)
            {
                return;
            }
            // Any existing DB-server link is dropped first. This clears _dbServerConnected, so the
            // reconnect is not logged as a remote close.
            this.dbServerDisconnectButton_Click(sender, e);
            System.Windows.Forms.Application.DoEvents();

            _dbServerTcpConnection.Initialize(ip, port, timeout);

            Cursor = Cursors.WaitCursor;
            _inCommandExecution = true;

            try
            {
                _dbServerTcpConnection.Connect(timeout, true);
                // Only a confirmed connection is added to the history and flagged. Errors are
                // shown and leave the flag false.
                if (_dbServerTcpConnection.IsConnected(true))
                {
                    AddComboBoxRecentData(dbServerIPComboBox, ip, _ipCountLimit);
                    _dbServerConnected = true;
                }
            }
            catch (Exception exc)
            {
                GeneralUtility.ShowError(this, exc.Message);
            }

            Cursor = Cursors.Default;
            _inCommandExecution = false;
            UpdateControlStatus();
        }

        private void dbServerDisconnectButton_Click(object sender, EventArgs e)
        {
            // The flag is cleared before Disconnect, so this close is not reported as one made by
            // the server.
            _dbServerConnected = false;
            _dbServerTcpConnection.Disconnect(false);
            UpdateControlStatus();
        }

        private void dbServerSearchButton_Click(object sender, EventArgs e)
        {
            string groupIP = dbServerGroupAddressTextBox.Text.Trim();
            if (IsValidIPAddress(groupIP) == false)
            {
                if (GeneralUtility.YesToPrompt(this, "Invalid Group IP Address. Do you want to use default - 239.77.69.66?") == false)
                {
                    return;
                }
                // An invalid group address can be replaced by DEFAULT_DBSERVER_GROUP_IP after a
                // Yes. No cancels the search.
                dbServerGroupAddressTextBox.Text = DEFAULT_DBSERVER_GROUP_IP;
                groupIP = DEFAULT_DBSERVER_GROUP_IP;
            }

            int groupPort = (int)dbServerGroupPortNumericUpDown.Value;
            if (groupPort < 0 ||
                string.IsNullOrEmpty(dbServerGroupPortNumericUpDown.Text))
            {
                if (GeneralUtility.YesToPrompt(this, "Invalid Group Port. Do you want to use default port - " + DEFAULT_DBSERVER_GROUP_PORT + "?") == false)
                {
                    return;
                }
                dbServerGroupPortNumericUpDown.Value = DEFAULT_DBSERVER_GROUP_PORT;
                groupPort = DEFAULT_DBSERVER_GROUP_PORT;
            }

            string nic = GetNICAdapterDescription(dbServerNICAdapterComboBox);

            // Uses the same _groupUdpTimeout as the printer search, with the DB tab's adapter
            // choice.
            int found = SearchDBServer(groupIP, groupPort, _groupUdpTimeout, nic);

            if (found > 0)
            {
                dbServerIPComboBox.DroppedDown = true;
            }
        }

        private void dbServerDefaultButton_Click(object sender, EventArgs e)
        {
            if (GeneralUtility.YesToPrompt(this, "This will set Multicast Group Address and Port for auto-locating DB Server to default value.\n\r\n\rAre you sure you want to continue?") == true)
            {
                dbServerGroupAddressTextBox.Text = DEFAULT_DBSERVER_GROUP_IP;
                dbServerGroupPortNumericUpDown.Value = DEFAULT_DBSERVER_GROUP_PORT;
                // After a Yes, the DB group address, group port and TCP port go back to their
                // constants.
                dbServerPortNumericUpDown.Value = DEFAULT_DBSERVER_TCP_PORT;
            }
        }

        private int SearchDBServer(string groupIP, int port, int timeout, string nic)
        {
            Cursor = Cursors.WaitCursor;
            _inCommandExecution = true;
            UpdateControlStatus();

            // remove un-connected item from list before search
            for (int i = dbServerIPComboBox.Items.Count - 1; i >= 0; i--)
            {
                // Unlike the printer list, only entries containing "- DBServer: " count as old
                // search results here. Other entries that contain "-" are kept.
                if (dbServerIPComboBox.Items[i].ToString().Contains("- DBServer: "))
                {
                    dbServerIPComboBox.Items.RemoveAt(i);
                }
            }

            List<DBServerUdpData> dbServerList = _dbServerTcpConnection.GetDBServers(groupIP, port, timeout, nic);

            foreach (DBServerUdpData printer in dbServerList)
            {
                // Each server found is listed as "address - DBServer: id". The " - " lets the
                // selection handler extract the address.
                AddComboBoxRecentData(dbServerIPComboBox, string.Format("{0} - DBServer: {1}", printer.IPAddress, printer.ServerID), _ipCountLimit);
            }

            Cursor = Cursors.Default;
            _inCommandExecution = false;
            UpdateControlStatus();

            return dbServerList.Count;
        }

        /// <summary>
        /// Each connection will have its own log monitoring
        /// </summary>
        private void GetLogAndMonitor(object sender, out PrinterCommunicationMonitor monitor, out ICommunicationLogListener fileLog)
        {
            // Both outputs start null, so a sender that is neither connection gets no logging.
            // Every handler checks for null before writing.
            monitor = null;
            fileLog = null;

            if (sender == _printerTcpConnection)
            {
                monitor = _printerCommunicationMonitor;
                fileLog = _printerCommunicationLog;
                return;
            }
            else if (sender == _dbServerTcpConnection)
            {
                monitor = _dbServerCommunicationMonitor;
                fileLog = _dbServerCommunicationLog;
                return;
            }
        }

        /// <summary>
        /// TCP connection event - attempt to connect to a particular IP/port.
        /// </summary>
        private void _tcpConnection_TcpConnectingEvent(object sender, TcpConnectionEventArgs e)
        {
            PrinterCommunicationMonitor monitor = null;
            ICommunicationLogListener fileLog = null;
            // A connection attempt is logged through the same requesting call used for commands.
            GetLogAndMonitor(sender, out monitor, out fileLog);

            if (fileLog != null)
            {
                fileLog.LogTcpRequesting(e.Input, e.UIMessage, false);
            }

            if (monitor != null)
            {
                monitor.LogTcpRequesting(e.Input, e.UIMessage, false);
            }

            // DoEvents pumps pending window messages, so the new log line can paint before the
            // connect or send call that raised this event returns.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// TCP connection event - TCP connection complete
        /// </summary>
        private void _tcpConnection_TcpConnectCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            PrinterCommunicationMonitor monitor = null;
            ICommunicationLogListener fileLog = null;
            GetLogAndMonitor(sender, out monitor, out fileLog);

            if (fileLog != null)
            {
                // Used for real connect results. UpdateControlStatus also calls it directly, with
                // null input and output and a message, when it detects a remote close.
                fileLog.LogTcpRequestCompleted(e.Input, e.Output, e.Exception, e.UIMessage, true);
            }

            if (monitor != null)
            {
                monitor.LogTcpRequestCompleted(e.Input, e.Output, e.Exception, e.UIMessage, true);
            }

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// TCP command event - attempt to send a command to printer.
        /// </summary>
        private void _tcpConnection_TcpRequestingEvent(object sender, TcpConnectionEventArgs e)
        {
            PrinterCommunicationMonitor monitor = null;
            ICommunicationLogListener fileLog = null;
            GetLogAndMonitor(sender, out monitor, out fileLog);

            if (fileLog != null)
            {
                // Each outgoing TCP command is written to the file log first and then to the
                // on-screen monitor.
                fileLog.LogTcpRequesting(e.Input, e.UIMessage, false);
            }
            if (monitor != null)
            {
                monitor.LogTcpRequesting(e.Input, e.UIMessage, false);
            }

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// TCP command event - data received from previous tcp command
        /// </summary>
        private void _tcpConnection_TcpRequestCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            PrinterCommunicationMonitor monitor = null;
            ICommunicationLogListener fileLog = null;
            GetLogAndMonitor(sender, out monitor, out fileLog);

            if (fileLog != null)
            {
                // The TCP reply, or the exception if the request failed, goes to both logs with
                // true as the last argument.
                fileLog.LogTcpRequestCompleted(e.Input, e.Output, e.Exception, e.UIMessage, true);
            }
            if (monitor != null)
            {
                monitor.LogTcpRequestCompleted(e.Input, e.Output, e.Exception, e.UIMessage, true);
            }

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// UDP command event - attempt to send a command to printer.
        /// </summary>
        private void _tcpConnection_UdpRequestingEvent(object sender, TcpConnectionEventArgs e)
        {
            PrinterCommunicationMonitor monitor = null;
            ICommunicationLogListener fileLog = null;
            GetLogAndMonitor(sender, out monitor, out fileLog);

            if (fileLog != null)
            {
                // UDP requests from discovery are logged through the same requesting call as TCP.
                fileLog.LogTcpRequesting(e.Input, e.UIMessage, false);
            }
            if (monitor != null)
            {
                monitor.LogTcpRequesting(e.Input, e.UIMessage, false);
            }

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// UDP command event - data received from previous tcp command
        /// </summary>
        private void _tcpConnection_UdpRequestCompletedEvent(object sender, TcpConnectionEventArgs e)
        {
            PrinterCommunicationMonitor monitor = null;
            ICommunicationLogListener fileLog = null;
            GetLogAndMonitor(sender, out monitor, out fileLog);

            if (fileLog != null)
            {
                // The UDP completion passes false as the last argument, where the TCP completions
                // pass true.
                fileLog.LogTcpRequestCompleted(e.Input, e.Output, e.Exception, e.UIMessage, false);
            }
            if (monitor != null)
            {
                monitor.LogTcpRequestCompleted(e.Input, e.Output, e.Exception, e.UIMessage, false);
            }

            System.Windows.Forms.Application.DoEvents();
        }

        private void InitializeTcpConnection()
        {
            // Both connections subscribe the same six handlers. GetLogAndMonitor tells them apart
            // by the sender reference, so these must stay the same instances the form compares
            // against.
            _printerTcpConnection = new TcpConnection();
            _printerTcpConnection.TcpConnectingEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_TcpConnectingEvent);
            _printerTcpConnection.TcpConnectCompletedEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_TcpConnectCompletedEvent);
            _printerTcpConnection.TcpRequestingEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_TcpRequestingEvent);
            _printerTcpConnection.TcpRequestCompletedEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_TcpRequestCompletedEvent);
            _printerTcpConnection.UdpRequestCompletedEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_UdpRequestCompletedEvent);
            _printerTcpConnection.UdpRequestingEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_UdpRequestingEvent);

            _dbServerTcpConnection = new TcpConnection();
            _dbServerTcpConnection.TcpConnectingEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_TcpConnectingEvent);
            _dbServerTcpConnection.TcpConnectCompletedEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_TcpConnectCompletedEvent);
            _dbServerTcpConnection.TcpRequestingEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_TcpRequestingEvent);
            _dbServerTcpConnection.TcpRequestCompletedEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_TcpRequestCompletedEvent);
            _dbServerTcpConnection.UdpRequestCompletedEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_UdpRequestCompletedEvent);
            _dbServerTcpConnection.UdpRequestingEvent += new TcpConnection.TcpConnectionEventHandler(_tcpConnection_UdpRequestingEvent);

        }

        /// <summary>
        /// get the list of NIC adapter that support both UDP and IPv4
        /// </summary>
        private void LoadNICAdapters(ComboBox comboBox, string selectedNIC)
        {
            comboBox.Items.Clear();
            // "(All)" is always index 0. GetNICAdapterDescription maps that index to an empty
            // adapter filter.
            comboBox.Items.Add("(All)");

            IList<NetworkInterface> nicList = null;
            try
            {
                nicList = TcpConnection.GetNICAdapters(null);
            }
            catch (Exception exc)
            {
                // If listing fails, the error is shown and only "(All)" remains in the list.
                GeneralUtility.ShowError(this, exc.Message);
                nicList = new List<NetworkInterface>();
            }

            string activeNIC = string.Empty;
            foreach (NetworkInterface nic in nicList)
            {
                string nicItem;

                IPAddress ipv4Address = TcpConnection.GetIPv4Address(nic);

                // Adapters without an IPv4 address, reported as IPAddress.None, are left out. Each
                // entry reads "description (address)".
                if (ipv4Address != IPAddress.None)
                {
                    nicItem = nic.Description + string.Format(" ({0})", ipv4Address.ToString());
                    // The saved setting holds only the description, so the match ignores the
                    // address and letter case.
                    if ((string.IsNullOrEmpty(selectedNIC) == false) &&
                        (string.Compare(selectedNIC, nic.Description, StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        activeNIC = nicItem;
                    }
                    comboBox.Items.Add(nicItem);
                }
            }

            // When nothing matched, activeNIC is empty and no item equals it. SelectedIndex is
            // then -1, and the next lines fall back to "(All)".
            comboBox.SelectedItem = activeNIC;

            if (comboBox.SelectedIndex < 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Get the current active tcp connection information
        /// </summary>
        private TcpConnection GetCurrentTcpConnection()
        {
            // Any tab other than the printer tab selects the DB-server connection.
            if (connectionTabControl.SelectedTab == this.printerConnectionTabPage)
            {
                return _printerTcpConnection;
            }

            return _dbServerTcpConnection;
        }

        /// <summary>
        /// Enable/disable and set data on UI
        /// </summary>
        private void UpdateControlStatus()
        {
            // Both connections are queried on every call, including each timer tick, because both
            // tabs' buttons and icons are refreshed together.
            bool printerConnected = _printerTcpConnection.IsConnected(true);
            bool dbServerConnected = _dbServerTcpConnection.IsConnected(true);

            bool isConnected = (GetCurrentTcpConnection() == _printerTcpConnection) ? printerConnected : dbServerConnected;

            // Printer Connection
            printerGroupAddressLabel.Enabled = printerGroupAddressTextBox.Enabled =
                printerGroupPortLabel.Enabled = printerGroupPortNumericUpDown.Enabled = _multicastEditable;

            // Command Sender
            commandComboBox.Enabled = isConnected && _inCommandExecution == false;
            // Send needs a live link on the current tab, non-blank text after trimming leading
            // spaces, and no operation in progress.
            sendButton.Enabled = isConnected && commandComboBox.Text.TrimStart().Length > 0 && _inCommandExecution == false;
            hexInputCheckBox.Enabled = isConnected && _inCommandExecution == false;
            hexLogCheckBox.Enabled = isConnected && _inCommandExecution == false;
            // While a long operation runs, the command area, the tabs and Close are all locked, so
            // the user cannot start a second blocking call.
            commandTableLayoutPanel.Enabled = _inCommandExecution == false;
            commandOptionsTableLayoutPanel.Enabled = _inCommandExecution == false;
            connectionTabControl.Enabled = _inCommandExecution == false;
            closeButton.Enabled = _inCommandExecution == false;

            // Printer Connection panel
            string ip = printerIPComboBox.Text.Trim();
            // Connect is offered only when the link is down and the address text passes
            // IsValidIPAddress.
            printerConnectButton.Enabled = printerConnected == false && IsValidIPAddress(ip) &&
                _inCommandExecution == false;
            printerDisconnectButton.Enabled = printerConnected == true &&
                _inCommandExecution == false;
            printerSearchButton.Enabled = _inCommandExecution == false;

            // check disconnected by other party
            if (printerConnected == false && _printerConnected == true)
            {
                // disconnected
                _printerConnected = false;
                // Fires once per drop, because the flag is cleared just above. The direct call
                // writes the message to this tab's file log and monitor.
                this._tcpConnection_TcpConnectCompletedEvent(_printerTcpConnection, new TcpConnectionEventArgs(null, null, null, "Disconnected - Printer closed the connection.\n\r"));
            }

            // DB Server Connection panel
            ip = dbServerIPComboBox.Text.Trim();
            dbServerConnectButton.Enabled = dbServerConnected == false && IsValidIPAddress(ip) &&
                    _inCommandExecution == false;
            dbServerDisconnectButton.Enabled = dbServerConnected == true &&
                _inCommandExecution == false;
            dbServerSearchButton.Enabled = _inCommandExecution == false;

            // check disconnected by other party
            if (dbServerConnected == false && _dbServerConnected == true)
            {
                // disconnected
                _dbServerConnected = false;
                // Same drop detection for the DB server, with its own message sent to the
                // DB-server logs.
                this._tcpConnection_TcpConnectCompletedEvent(_dbServerTcpConnection, new TcpConnectionEventArgs(null, null, null, "Disconnected - DB Server closed the connection.\n\r"));
            }

            // Update connection tab status
            UpdateTitleString();

            // The image keys match the names set on tabImageList in the designer.
            printerConnectionTabPage.ImageKey = _printerConnected == true ? @"PRINTER_ENABLED" : @"PRINTER_DISABLED";
            dbServerTabPage.ImageKey = _dbServerConnected == true ? @"DB_ENABLED" : @"DB_DISABLED";
        }

        /// <summary>
        /// Update the connection tab titles to indicate connection status
        /// </summary>
        private void UpdateTitleString()
        {

            // Connection Tab
            string tabText = _printerConnectionTabTitleBase;
            if (_printerTcpConnection.IsConnected(false))
            {
                // The title starts from the stored base each time and gains the address in
                // brackets only while connected.
                tabText += string.Format(" [{0}]", _printerTcpConnection.IpAddress);
            }
            printerConnectionTabPage.Text = tabText;

            tabText = _dbServerTabTitleBase;
            if (_dbServerTcpConnection.IsConnected(false))
            {
                tabText += string.Format(" [{0}]", _dbServerTcpConnection.IpAddress);
            }
            dbServerTabPage.Text = tabText;
        }

        /// <summary>
        /// Get path of application exe file
        /// </summary>
        private string GetAppFolder()
        {
            // Returns the folder part of the exe path. Callers append file and folder names
            // directly to it.
            return FileIOUtility.GetPathNameFromFullPath(Application.ExecutablePath);
        }

        /// <summary>
        /// Check if the the string is a valid IP address
        /// </summary>
        private bool IsValidIPAddress(string ip)
        {
            int dotCount = 0;
            // Counts dots until IndexOf returns -1. A string that starts with a dot ends the loop
            // at once, because index 0 fails i > 0. Four dotted parts give 3, and an empty string
            // gives 0.
            for (int i = ip.IndexOf('.', 0); i > 0; i = ip.IndexOf('.', i + 1))
            {
                dotCount++;
            }

            if (dotCount != 3)
            {
                return false;
            }

            // The dot count rejects anything not written as four dotted parts before the general
            // IP check runs.
            return GeneralUtility.IsValidIpAddress(ip);
        }

        /// <summary>
        /// Convert user input to byte array and normalize the input string to space separated hex bytes
        /// </summary>
        private byte[] ConvertHexString(ref string inputString)
        {
            List<byte> result = new List<byte>();

            string[] hexes = null;
            try
            {
                // The separated form is used when a space or comma appears after the first
                // character. For example, "1B,4" splits into "1B" and "4", and each token may have
                // at most two digits.
                if (inputString.IndexOf(' ') > 0 ||
                    inputString.IndexOf(',') > 0)
                {
                    hexes = inputString.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string item in hexes)
                    {
                        if (item.Length > 2)
                        {
                            throw new InvalidCastException("Invalid hex input - " + item);
                        }
                    }
                }
                else
                {
                    // Unseparated input is read in pairs, so an odd length such as "1B4" is
                    // refused.
                    if (inputString.Length % 2 == 1)
                    {
                        throw new Exception("Input hex data invalid - must be even digits.");
                    }

                    hexes = new string[inputString.Length / 2];
                    for (int i = 0; i < hexes.Length; i++)
                    {
                        hexes[i] = inputString.Substring(i * 2, 2);
                    }
                }

                // Reached with no tokens for "HEX:[]", whose inner text is empty.
                if (hexes.Length == 0)
                {
                    throw new Exception("No hex data input.");
                }

                foreach (string item in hexes)
                {
                    try
                    {
                        // Each token is parsed in base 16. A single bad token such as "G1" aborts
                        // the whole conversion.
                        result.Add(Convert.ToByte(item, 16));
                    }
                    catch
                    {
                        throw new InvalidCastException("Invalid hex input - " + item);
                    }
                }
            }
            catch (Exception err)
            {
                // Every failure shows a message and returns null, leaving inputString unchanged.
                // sendButton_Click then stops without sending.
                GeneralUtility.ShowError(this, err.Message);
                return null;
            }

            // Normalizes the text to two-digit upper-case hex separated by single spaces. For
            // example, "1b,4" becomes "1B 04", and that form is what the history stores.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < result.Count; i++)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(result[i].ToString("X2"));
            }
            inputString = sb.ToString();

            return result.ToArray();
        }

        /// <summary>
        /// Check whether the command is typical hex input string
        /// </summary>
        private bool IsHexInputCommand(string command)
        {
            // Both tests ignore case, so "hex:[0a]" also counts as wrapped.
            return command.StartsWith(HEXINPUT_PREFIX, StringComparison.OrdinalIgnoreCase) == true &&
                command.EndsWith(HEXINPUT_SUFFIX, StringComparison.OrdinalIgnoreCase) == true;
        }

        /// <summary>
        /// Clear typical used hex input prefix and suffix
        /// </summary>
        private string ClearHexInputPrefixSuffix(string rawCommand)
        {
            if (IsHexInputCommand(rawCommand) == true)
            {
                // Keeps the text between prefix and suffix. "HEX:[1B 40]" has 11 characters, so
                // Substring(5, 11 - 5 - 1) gives "1B 40".
                return rawCommand.Substring(HEXINPUT_PREFIX.Length, rawCommand.Length - HEXINPUT_PREFIX.Length - HEXINPUT_SUFFIX.Length);
            }
            return rawCommand;
        }

        /// <summary>
        /// NIC combobox data has extra description string, we need to remove it
        /// </summary>
        private string GetNICAdapterDescription(ComboBox nicComboBox)
        {
            string nic = string.Empty;

            // Index 0 is "(All)" and -1 means no selection. Both give an empty string, meaning no
            // adapter filter.
            if (nicComboBox.SelectedIndex <= 0)
            {
                // 0 = All
                nic = string.Empty;
            }
            else
            {
                string activeNIC = nicComboBox.SelectedItem.ToString();
                int index = activeNIC.LastIndexOf('(');
                // Items from LoadNICAdapters end with " (address)". Cutting at the last "(" keeps
                // any parentheses inside the description, so "Adapter (2) (a.b.c.d)" gives
                // "Adapter (2)".
                nic = activeNIC.Substring(0, index).TrimEnd();
            }

            return nic;
        }

        /// <summary>
        /// Save the UI data to static member variable for settings perpose
        /// </summary>
        private void GetUIData()
        {
            // Snapshot for SaveAppSettings. The adapters are stored as descriptions, so
            // LoadNICAdapters can match them next time even if the address changed.
            _tcpTimeout = (int)timeoutNumericUpDown.Value;
            _showHexInLog = hexLogCheckBox.Checked;

            _printerGroupIP = printerGroupAddressTextBox.Text.Trim();
            _printerGroupPort = (int)printerGroupPortNumericUpDown.Value;
            // The target addresses are taken as typed, without trimming. LoadAppSettings clears
            // them next time if they fail IsValidIPAddress.
            _printerIPAddress = printerIPComboBox.Text;
            _printerTcpPort = (int)printerPortNumericUpDown.Value;
            _printerNICAdapter = GetNICAdapterDescription(printerNICAdapterComboBox);

            _dbServerGroupIP = dbServerGroupAddressTextBox.Text.Trim();
            _dbServerGroupPort = (int)dbServerGroupPortNumericUpDown.Value;
            _dbServerIPAddress = dbServerIPComboBox.Text;
            _dbServerTcpPort = (int)dbServerPortNumericUpDown.Value;
            _dbServerNICAdapter = GetNICAdapterDescription(dbServerNICAdapterComboBox);
        }

        /// <summary>
        /// Load settings from Setting file
        /// </summary>
        private void LoadAppSettings()
        {
            if (_appSetting == null)
            {
                // _appSetting is static and created only once. Later loads reuse the same object.
                _appSetting = new XmlSetting();
            }

            string filename = GetAppFolder() + APPSETTING_FILE;
            if (System.IO.File.Exists(filename))
            {
                try
                {
                    // A missing or unreadable file leaves the defaults already in the static
                    // fields. Load errors are swallowed.
                    _appSetting.Load(filename, true);
                }
                catch { /* just to save the app from crash */ }
            }

            // Each value below falls back to the field's current value when its key is absent, and
            // is then range-checked. A missing General section keeps all defaults.
            PropertyList general = _appSetting.GetItem("General");

            System.Drawing.Point loc = Location;
            System.Drawing.Size size = Size;
            if (general != null)
            {
                _ipCountLimit = general.GetIntProperty("SavedIPCount", _ipCountLimit);
                _commandCountLimit = general.GetIntProperty("SavedCommandCount", _commandCountLimit);
                _showHexInLog = general.GetBoolProperty("ShowHexInLog", _showHexInLog);
                _tcpTimeout = general.GetIntProperty("Timeout", _tcpTimeout);
                // Clamped to the timeout control's range, 500 to 600,000 ms in the designer, so
                // assigning it to Value later cannot fail.
                if (_tcpTimeout < timeoutNumericUpDown.Minimum)
                {
                    _tcpTimeout = (int)timeoutNumericUpDown.Minimum;
                }
                if (_tcpTimeout > timeoutNumericUpDown.Maximum)
                {
                    _tcpTimeout = (int)timeoutNumericUpDown.Maximum;
                }
                _groupUdpTimeout = general.GetIntProperty("GroupUdpTimeout", _groupUdpTimeout);
                // For example, a saved 100 becomes 500 and a saved 60000 becomes 30000.
                if (_groupUdpTimeout < 500)
                {
                    _groupUdpTimeout = 500;
                }
                if (_groupUdpTimeout > 30000)
                {
                    _groupUdpTimeout = 30000;
                }
                _multicastEditable = general.GetBoolProperty("MulticastEditable", _multicastEditable);

                _printerGroupIP = general.GetProperty("PrinterGroupIPAddress", _printerGroupIP);
                // An empty or malformed group address is replaced by the default. The target
                // address below is different: it may be empty and is only cleared when malformed.
                if ((string.IsNullOrEmpty(_printerGroupIP) == true) ||
                    (this.IsValidIPAddress(_printerGroupIP) == false))
                {
                    _printerGroupIP = DEFAULT_PRINTER_GROUP_IP;
                }
                _printerGroupPort = general.GetIntProperty("PrinterGroupPort", _printerGroupPort);
                // An out-of-range port goes back to the default instead of being clamped.
                if (_printerGroupPort < printerGroupPortNumericUpDown.Minimum ||
                    _printerGroupPort > printerGroupPortNumericUpDown.Maximum)
                {
                    _printerGroupPort = DEFAULT_PRINTER_GROUP_PORT;
                }
                _printerIPAddress = general.GetProperty("PrinterIPAddress", _printerIPAddress);
                if ((string.IsNullOrEmpty(_printerIPAddress) == false) &&
                    (this.IsValidIPAddress(_printerIPAddress) == false))
                {
                    _printerIPAddress = string.Empty;
                }
                _printerTcpPort = general.GetIntProperty("PrinterTcpPort", _printerTcpPort);
                if (_printerTcpPort < printerPortNumericUpDown.Minimum ||
                    _printerTcpPort > printerPortNumericUpDown.Maximum)
                {
                    _printerTcpPort = DEFAULT_PRINTER_TCP_PORT;
                }
                _printerNICAdapter = general.GetProperty("PrinterNICAdapter", _printerNICAdapter);

                _dbServerGroupIP = general.GetProperty("DBServerGroupIPAddress", _dbServerGroupIP);
                if ((string.IsNullOrEmpty(_dbServerGroupIP) == true) ||
                    (this.IsValidIPAddress(_dbServerGroupIP) == false))
                {
                    _dbServerGroupIP = DEFAULT_DBSERVER_GROUP_IP;
                }
                _dbServerGroupPort = general.GetIntProperty("DBServerGroupPort", _dbServerGroupPort);
                if (_dbServerGroupPort < dbServerGroupPortNumericUpDown.Minimum ||
                    _dbServerGroupPort > dbServerGroupPortNumericUpDown.Maximum)
                {
                    _dbServerGroupPort = DEFAULT_DBSERVER_GROUP_PORT;
                }
                _dbServerIPAddress = general.GetProperty("DBServerIPAddress", _dbServerIPAddress);
                if ((string.IsNullOrEmpty(_dbServerIPAddress) == false) &&
                    (this.IsValidIPAddress(_dbServerIPAddress) == false))
                {
                    _dbServerIPAddress = string.Empty;
                }
                _dbServerTcpPort = general.GetIntProperty("DBServerTcpPort", _dbServerTcpPort);
                if (_dbServerTcpPort < dbServerPortNumericUpDown.Minimum ||
                    _dbServerTcpPort > dbServerPortNumericUpDown.Maximum)
                {
                    _dbServerTcpPort = DEFAULT_DBSERVER_TCP_PORT;
                }
                _dbServerNICAdapter = general.GetProperty("DBServerNICAdapter", _dbServerNICAdapter);


                int locationX = general.GetIntProperty("LocationX", loc.X);
                int locationY = general.GetIntProperty("LocationY", loc.Y);
                int width = general.GetIntProperty("Width", size.Width);
                int height = general.GetIntProperty("Height", size.Height);

                Point testLoc = new Point(locationX, locationY);
                // GetBounds gives the bounds of the screen for that point. If the saved point is
                // not inside them, the current location shifted by that screen's origin is used
                // instead.
                Rectangle screenBounds = Screen.GetBounds(testLoc);
                if (screenBounds.Contains(testLoc) == false)
                {
                    testLoc = Location;
                    testLoc.Offset(screenBounds.Location);
                }
                loc = testLoc;

                // A saved width or height of 100 pixels or less is ignored, and the current size
                // is kept.
                if (width > 100 && height > 100)
                {
                    size.Width = width;
                    size.Height = height;
                }
            }

            // Both coordinates negative is taken as a maximized window. Otherwise the location and
            // size are applied only where they differ from the current ones.
            if (loc.X < 0 && loc.Y < 0)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                if (loc != this.Location)
                {
                    this.Location = loc;
                }
                if (size != this.Size)
                {
                    this.Size = size;
                }
            }

            // General
            try
            {
                // Control updates are wrapped so that one bad value shows a message instead of
                // aborting Load.
                timeoutNumericUpDown.Value = _tcpTimeout;
                PropertyList command = _appSetting.GetItem("Command");
                if (command != null)
                {
                    // IndexOf skips a value already listed under another key, keeping the items
                    // unique, as AddComboBoxRecentData assumes.
                    foreach (KeyValuePair<string, string> item in command.Properties)
                    {
                        // this check is need for duplicated saved data
                        if (commandComboBox.Items.IndexOf(item.Value) < 0)
                        {
                            commandComboBox.Items.Add(item.Value);
                        }
                    }
                }
                commandComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
                // Command auto-complete is off, while both address boxes below use SuggestAppend.
                commandComboBox.AutoCompleteMode = AutoCompleteMode.None;
                hexLogCheckBox.Checked = _showHexInLog;

                // Printer Connection
                printerGroupAddressTextBox.Text = _printerGroupIP.Trim();
                printerGroupPortNumericUpDown.Value = _printerGroupPort;
                printerPortNumericUpDown.Value = _printerTcpPort;

                PropertyList ips = _appSetting.GetItem("IP");
                if (ips != null)
                {
                    foreach (KeyValuePair<string, string> item in ips.Properties)
                    {
                        // this check is need for duplicated saved data
                        if (printerIPComboBox.Items.IndexOf(item.Value) < 0)
                        {
                            printerIPComboBox.Items.Add(item.Value);
                        }
                    }
                }
                printerIPComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
                printerIPComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                // Setting Text fires TextChanged and so UpdateControlStatus, which needs the
                // connections created earlier in Load.
                printerIPComboBox.Text = _printerIPAddress;

                // DB Server Connection
                dbServerGroupAddressTextBox.Text = _dbServerGroupIP.Trim();
                dbServerGroupPortNumericUpDown.Value = _dbServerGroupPort;
                dbServerPortNumericUpDown.Value = _dbServerTcpPort;

                ips = _appSetting.GetItem("DBServerIP");
                if (ips != null)
                {
                    foreach (KeyValuePair<string, string> item in ips.Properties)
                    {
                        // this check is need for duplicated saved data
                        if (dbServerIPComboBox.Items.IndexOf(item.Value) < 0)
                        {
                            dbServerIPComboBox.Items.Add(item.Value);
                        }
                    }
                }
                dbServerIPComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
                dbServerIPComboBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                dbServerIPComboBox.Text = _dbServerIPAddress;

            }
            catch (Exception err)
            {
                GeneralUtility.ShowError(this, err.Message);
            }
        }

        /// <summary>
        /// Save settings to Setting file
        /// </summary>
        private void SaveAppSettings()
        {
            string filename = GetAppFolder() + APPSETTING_FILE;

            // reset counter
            PropertyList general = _appSetting.GetItem("General");
            // A new General list is built if the file had none.
            if (general == null)
            {
                general = new PropertyList();
                general.Id = @"General";
            }
            general.SetProperty("SavedIPCount", _ipCountLimit);
            general.SetProperty("SavedCommandCount", _commandCountLimit);
            general.SetProperty("ShowHexInLog", _showHexInLog);
            general.SetProperty("Timeout", _tcpTimeout);

            // While minimized, location and size are not written, so the values loaded from the
            // file stay in the list.
            if (WindowState != FormWindowState.Minimized)
            {
                general.SetProperty("LocationX", Location.X);
                general.SetProperty("LocationY", Location.Y);
                general.SetProperty("Width", Size.Width);
                general.SetProperty("Height", Size.Height);
            }
            _appSetting.UpdateItem(general);

            // remember commands
            PropertyList command = _appSetting.GetItem("Command");
            if (command == null)
            {
                command = new PropertyList();
                command.Id = "Command";
            }
            else
            {
                // Reset drops old entries so deleted commands do not come back. Keys are numbered
                // command1, command2, and so on, in list order.
                command.Reset();
            }
            for (int i = 0; i < commandComboBox.Items.Count; i++)
            {
                command.SetProperty("command" + (i + 1).ToString(), commandComboBox.Items[i].ToString());
            }
            _appSetting.UpdateItem(command);

            // Printer Connection
            general.SetProperty("PrinterGroupIPAddress", _printerGroupIP);
            general.SetProperty("PrinterGroupPort", _printerGroupPort);
            general.SetProperty("PrinterIPAddress", _printerIPAddress);
            general.SetProperty("PrinterTcpPort", _printerTcpPort);
            general.SetProperty("PrinterNICAdapter", _printerNICAdapter);

            // remove dummy string "-" from IPComboBox
            PropertyList ips = _appSetting.GetItem("IP");
            if (ips == null)
            {
                ips = new PropertyList();
                ips.Id = @"IP";
            }
            else
            {
                ips.Reset();
            }
            for (int i = 0; i < printerIPComboBox.Items.Count; i++)
            {
                string item = printerIPComboBox.Items[i].ToString().Trim();
                // Entries containing "-" are search results and are not saved. Keys keep the list
                // position, so if position 2 was a search result, positions 1 and 3 are saved as
                // ip1 and ip3.
                if (item.Contains("-") == false)
                {
                    ips.SetProperty("ip" + (i + 1).ToString(), item);
                }
            }
            _appSetting.UpdateItem(ips);

            // DB Server Connection
            general.SetProperty("DBServerGroupIPAddress", _dbServerGroupIP);
            general.SetProperty("DBServerGroupPort", _dbServerGroupPort);
            general.SetProperty("DBServerIPAddress", _dbServerIPAddress);
            general.SetProperty("DBServerTcpPort", _dbServerTcpPort);
            general.SetProperty("DBServerNICAdapter", _dbServerNICAdapter);

            // remove dummy string "-" from IPComboBox
            ips = _appSetting.GetItem("DBServerIP");
            if (ips == null)
            {
                ips = new PropertyList();
                ips.Id = @"DBServerIP";
            }
            else
            {
                ips.Reset();
            }
            for (int i = 0; i < dbServerIPComboBox.Items.Count; i++)
            {
                string item = dbServerIPComboBox.Items[i].ToString().Trim();
                // The same "-" test is applied to the DB-server list, so saved addresses stay
                // plain.
                if (item.Contains("-") == false)
                {
                    ips.SetProperty("ip" + (i + 1).ToString(), item);
                }
            }
            _appSetting.UpdateItem(ips);

            // The file is written beside the exe, the same path LoadAppSettings reads.
            _appSetting.Save(filename);
        }

        /// <summary>
        /// Store the data from Combo Box dropdown to allow reload from next time
        /// </summary>
        private void AddComboBoxRecentData(ComboBox comboBox, string data, int countLimit)
        {
            // Inserting into Items changes the editable text, so the text is kept here and
            // restored after the insert.
            string currentText = comboBox.Text; // comboBox.Items.Insert will mess up current text

            // look for duplicated data and remove it
            for (int i = comboBox.Items.Count - 1; i >= 0; i--)
            {
                // Uses an exact, case-sensitive match. Only one copy is expected, so the loop
                // stops at the first removal.
                if (data == comboBox.Items[i].ToString())
                {
                    comboBox.Items.RemoveAt(i);
                    break;  // item should not be duplicated
                }
            }

            // BeginUpdate and EndUpdate hold off repainting while the list is reshaped.
            comboBox.BeginUpdate();

            // remove from bottom until less than limit
            while (comboBox.Items.Count >= countLimit)
            {
                // Removes from the bottom until there is room for one more entry. With a limit of
                // 25 and 25 items, one is dropped and the new entry brings the count back to 25. A
                // duplicate removed above also frees a slot.
                comboBox.Items.RemoveAt(comboBox.Items.Count - 1);
            }
            // add to top
            comboBox.Items.Insert(0, data);

            // restore current text
            comboBox.Text = currentText;

            comboBox.EndUpdate();
        }

        /// <summary>
        /// to add About menu item into system menu
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Where user32 is unavailable, AppendMenu or GetSystemMenu throws
            // EntryPointNotFoundException and the menu item is simply not added.
            try
            {
                // Adds a separator and an About item with command id SYSMENU_ABOUT_ID to the
                // window's system menu.
                IntPtr systemMenuHandle = GetSystemMenu(this.Handle, false);
                AppendMenu(systemMenuHandle, MF_SEPARATOR, 0, string.Empty);
                AppendMenu(systemMenuHandle, MF_STRING, SYSMENU_ABOUT_ID, "&About TCP Utility…");
            }
            catch (EntryPointNotFoundException) { /* no Win32 system menu (Mono): no About item */ }
        }

        // to capture user click on About menu item
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // WM_SYSCOMMAND with the About id in WParam means the added item was clicked. Base
            // handling has already run at this point.
            if ((m.Msg == WM_SYSCOMMAND) && ((int)m.WParam == SYSMENU_ABOUT_ID))
            {
                // The About form is shown modally and disposed once it closes.
                AboutForm aboutForm = new AboutForm();
                aboutForm.ShowDialog(this);
                aboutForm.Close();
                aboutForm.Dispose();
            }
        }

        /// <summary>
        /// Command id sent in WParam when the About item is chosen. It must match the id passed to
        /// AppendMenu.
        /// </summary>
        private int SYSMENU_ABOUT_ID = 1;
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool AppendMenu(IntPtr hMenu, int uFlags, int uIDNewItem, string lpNewItem);
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InsertMenu(IntPtr hMenu, int uPosition, int uFlags, int uIDNewItem, string lpNewItem);
        /// <summary>
        /// Win32 message number for WM_SYSCOMMAND, followed by the MF_STRING and MF_SEPARATOR flags
        /// used with AppendMenu.
        /// </summary>
        private const int WM_SYSCOMMAND = 274;
        private const int MF_STRING = 0;
        private const int MF_SEPARATOR = 0x800;
        #endregion
    }
}

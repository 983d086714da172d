/*
 * Collects and edits the connection settings for an Oracle data source in a borderless child form
 * that implements IDbConnectStringCollector. Values live in four private fields. SetData fills
 * them from a DataSourceModel and pushes them to the controls, and the Load handler pushes them
 * again. GetUIData validates the controls and copies them back, and GetData builds a new
 * DataSourceModel from the fields. A caller must therefore get true from GetUIData(prompt) before
 * GetData reflects what the user typed. When OS authentication is on, user ID and password are
 * kept empty at every step.
 */
using System;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class DBConnectOracleChildForm : Form, IDbConnectStringCollector
    {
        private TableLayoutPanel tableLayoutPanel;
        private CheckBox trustedAuthenticationCheckBox;
        private TextBox userIDTextBox;
        private Label serverLabel;
        private TextBox serverTextBox;
        private Label userIDLabel;
        private TextBox passwordTextBox;
        private Label passwordLabel;

        /// <summary>
        /// Cached settings that GetData reads. _server, _userID and _password change only in
        /// SetData and in a successful GetUIData. _osAuthent also follows the check box whenever it
        /// toggles.
        /// </summary>
        private string _server = string.Empty;
        private bool _osAuthent = false;
        private string _userID = string.Empty;
        private string _password = string.Empty;

        public DBConnectOracleChildForm()
        {
            InitializeComponent();
        }

        private void DBConnectOracleChildForm_Load(object sender, EventArgs e)
        {
            SetUIData();
        }

        /// <summary>
        /// Mirrors the check box into _osAuthent and enables the user ID and password controls only
        /// when OS authentication is off.
        /// </summary>
        private void trustedAuthenticationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _osAuthent = trustedAuthenticationCheckBox.Checked;
            userIDLabel.Enabled = !_osAuthent;
            userIDTextBox.Enabled = !_osAuthent;
            passwordLabel.Enabled = !_osAuthent;
            passwordTextBox.Enabled = !_osAuthent;
        }

        private void SetUIData()
        {
            serverTextBox.Text = _server;
            trustedAuthenticationCheckBox.Checked = _osAuthent;
            userIDTextBox.Text = _userID;
            passwordTextBox.Text = _password;
            // Called directly because assigning Checked the value it already has raises no
            // CheckedChanged event. Without this call, the enabled state of the credential
            // controls could stay stale, for example on first load with _osAuthent false.
            trustedAuthenticationCheckBox_CheckedChanged(trustedAuthenticationCheckBox, null);
        }

        /// <summary>
        /// Checks the server, then the user ID, then the password. Each failure throws an exception
        /// carrying a resource message and records which control to focus. The catch shows the
        /// message only when prompt is true and the message is non-empty, then focuses that
        /// control. Fields are written only after every check passes, so a false return leaves them
        /// untouched.
        /// </summary>
        private bool GetUIData(bool includeDBName, bool prompt)
        {
            bool ret = false;
            Control errorControl = null;
            try
            {
                // Whitespace-only input counts as empty, and the stored server name is trimmed, so
                // " db1 " is saved as "db1".
                if (string.IsNullOrEmpty(serverTextBox.Text.Trim()))
                {
                    errorControl = serverTextBox;
                    throw new Exception(ThisUtils.GetResourceString("DBCONN_ORACLE_NOSERVER"));
                }

                if (!trustedAuthenticationCheckBox.Checked)
                {
                    if (string.IsNullOrEmpty(userIDTextBox.Text.Trim()))
                    {
                        errorControl = userIDTextBox;
                        throw new Exception(ThisUtils.GetResourceString("DBCONN_ORACLE_NOUSERID"));
                    }
                    // The password is not trimmed, so spaces count as a password. An empty one
                    // only asks for confirmation. Answering no throws an empty message, which
                    // cancels without a second error dialog but still focuses the password box.
                    if (string.IsNullOrEmpty(passwordTextBox.Text))
                    {
                        errorControl = passwordTextBox;
                        if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("DBCONN_ORACLE_BLANKPWD")))
                            throw new Exception(string.Empty);
                    }
                }

                _server = serverTextBox.Text.Trim();
                _osAuthent = trustedAuthenticationCheckBox.Checked;
                if (_osAuthent)
                {
                    _userID = string.Empty;
                    _password = string.Empty;
                }
                else
                {
                    _userID = userIDTextBox.Text;
                    _password = passwordTextBox.Text;
                }

                ret = true;
            }
            catch (Exception ex)
            {
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }

                if (errorControl != null && errorControl.CanFocus)
                    errorControl.Focus();
            }

            return ret;
        }

        #region IDbConnectStringCollector Members

        public event EventHandler DataChangedEventHandler
        {
            add { }
            remove { }
        }

        public DBMSTypeEnum GetDBMSType()
        {
            return DBMSTypeEnum.Oracle;
        }

        public bool GetUIData(bool prompt)
        {
            return GetUIData(
                true,       // includeDBName
                prompt      // prompt
                );
        }

        public bool SetData(DataSourceModel dataSource)
        {
            // Updates the fields and refreshes the controls immediately. The Load handler repeats
            // SetUIData before the form is shown, so the same values appear either way.
            _server = dataSource.DataSourceName;

            _osAuthent = dataSource.OSAuthent;
            if (_osAuthent)
            {
                _userID = string.Empty;
                _password = string.Empty;
            }
            else
            {
                _userID = dataSource.UserID;
                _password = dataSource.Password;
            }
            SetUIData();

            return true;
        }

        /// <summary>
        /// Returns a new model built from the cached fields rather than the controls, with DBMS
        /// fixed to Oracle through GetDBMSType.
        /// </summary>
        public DataSourceModel GetData()
        {
            DataSourceModel dataSource = new DataSourceModel();
            dataSource.DBMS = GetDBMSType();
            dataSource.DataSourceName = _server;
            dataSource.OSAuthent = _osAuthent;
            if (_osAuthent)
            {
                dataSource.UserID = string.Empty;
                dataSource.Password = string.Empty;
            }
            else
            {
                dataSource.UserID = _userID;
                dataSource.Password = _password;
            }
            return dataSource;
        }

        #endregion
    }
}

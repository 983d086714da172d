/*
 * Collects an Access database file path and password for a connection. SetData copies a
 * DataSourceModel into private fields and shows them in the controls. GetUIData checks the typed
 * path and, only on success, copies the controls back into the fields. GetData builds a new model
 * from those fields, so it reflects the user's edits only after GetUIData has returned true. A
 * failed check leaves the earlier field values in place.
 */
using System;
using System.IO;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Access Database Connection Child Form (file)
    /// </summary>
    public partial class DBConnectAccessChildForm : Form, IDbConnectStringCollector
    {
        /// <summary>
        /// These hold the last loaded or accepted values, and GetData reads them rather than the
        /// controls.
        /// </summary>
        private string _fileName = string.Empty;
        private string _password = string.Empty;
        private DBMSTypeEnum _dbmsType = DBMSTypeEnum.Access;

        /// <summary>
        /// dbmsType: Access (OLE DB) or ODBCAccess
        /// </summary>
        public DBConnectAccessChildForm(DBMSTypeEnum dbmsType)
        {
            InitializeComponent();
            // Stored as given and returned by GetDBMSType, so each model built by GetData carries
            // the kind the caller chose.
            _dbmsType = dbmsType;
        }

        private void DBConnectAccessChildForm_Load(object sender, EventArgs e)
        {
            // Shows values that SetData may have stored before the form was shown.
            SetUIData();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // The current text seeds the dialog, and an empty result leaves the text box as it
            // was.
            string fileName = FileIOUtility.OpenFileDialog(this,
                ThisUtils.GetResourceString("DBCONN_ACCESS_DBFILTER"), fileTextBox.Text.Trim(), null);
            if (!string.IsNullOrEmpty(fileName))
            {
                fileTextBox.Text = fileName;
            }
        }

        private void SetUIData()
        {
            fileTextBox.Text = _fileName;
            passwordTextBox.Text = _password;
        }

        #region IDbConnectStringCollector

        public event EventHandler DataChangedEventHandler
        {
            // Subscriptions are accepted and dropped, so this form raises no change notification.
            add { }
            remove { }
        }

        public DBMSTypeEnum GetDBMSType()
        {
            return _dbmsType;
        }

        public bool GetUIData(bool prompt)
        {
            string fileName = fileTextBox.Text.Trim();
            string error = null;
            // Emptiness is tested first. A path to a directory also fails File.Exists, so it gets
            // the not-found message.
            if (string.IsNullOrEmpty(fileName))
                error = ThisUtils.GetResourceString("DBCONN_ACCESS_NODB");
            else if (!File.Exists(fileName))
                error = ThisUtils.GetResourceString("DBCONN_ACCESS_DBNOTFOUND");
            if (error != null)
            {
                // With prompt false the check is silent, but it still moves focus to the path box
                // and returns false.
                if (prompt)
                    GeneralUtility.ShowError(this, error);
                if (fileTextBox.CanFocus) fileTextBox.Focus();
                return false;
            }
            _fileName = fileName;
            // The password is taken exactly as typed, while the path is trimmed.
            _password = passwordTextBox.Text;
            return true;
        }

        public bool SetData(DataSourceModel dataSource)
        {
            _fileName = dataSource.DataSourceName;
            _password = dataSource.Password;
            SetUIData();
            return true;
        }

        public DataSourceModel GetData()
        {
            DataSourceModel result = new DataSourceModel();
            result.DBMS = GetDBMSType();
            result.DataSourceName = _fileName;
            result.Password = _password;
            return result;
        }

        #endregion
    }
}

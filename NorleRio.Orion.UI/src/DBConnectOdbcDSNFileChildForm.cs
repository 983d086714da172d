/*
 * Collects an ODBC DSN file path, user ID, password and four table and column name affixes for one
 * database connection. SetData copies a DataSourceModel into private fields and pushes them into
 * the text boxes. GetUIData checks the file path and then reads the boxes back into those fields.
 * GetData builds a new DataSourceModel from the same fields, so it returns what SetData or the
 * last successful GetUIData stored. The Load handler refreshes the boxes from the fields, so
 * values set before the form is shown still appear.
 */
using System;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// ODBC Database Connection Child Form (DSN File)
    /// </summary>
    public partial class DBConnectOdbcDSNFileChildForm : Form, IDbConnectStringCollector
    {
        /// <summary>
        /// Path, user ID and password start empty, while the four affix fields start null; SetData
        /// passes each affix's current value as the fallback to GetProperty.
        /// </summary>
        private string _dsn = string.Empty;
        private string _userID = string.Empty;
        private string _password = string.Empty;
        private string _tblNamePrefix;
        private string _tblNameSuffix;
        private string _colNamePrefix;
        private string _colNameSuffix;

        /// <summary>
        /// 构造
        /// </summary>
        public DBConnectOdbcDSNFileChildForm()
        {
            InitializeComponent();
        }

        #region Controls Event handler

        /// <summary>
        /// Values stored by SetData before the form was shown reach the controls here.
        /// </summary>
        private void DBConnectOdbcDSNFileChildForm_Load(object sender, EventArgs e)
        {
            // 设置UI值
            SetUIData();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // update field
            string dsn = this.dsnTextBox.Text.Trim();
            // The dialog opens at the trimmed current path; an empty or null result leaves the box
            // unchanged.
            dsn = FileIOUtility.OpenFileDialog(this,
                ThisUtils.GetResourceString("DBCONN_DSN_DSNFILEFILTER"),
                dsn, null);
            if (!string.IsNullOrEmpty(dsn))
            {
                this.dsnTextBox.Text = dsn;
            }
        }
        #endregion

        #region private
        // UI <== 程序
        private void SetUIData()
        {
            this.dsnTextBox.Text = _dsn;
            this.userIDTextBox.Text = _userID;
            this.passwordTextBox.Text = _password;
            this.tblNamePrefixTextBox.Text = _tblNamePrefix;
            this.tblNameSuffixTextBox.Text = _tblNameSuffix;
            this.colNamePrefixTextBox.Text = _colNamePrefix;
            this.colNameSuffixTextBox.Text = _colNameSuffix;
        }

        // UI ==> 程序
        private bool GetUIData(bool includeDBName, bool prompt)
        {
            bool result = false;

            // Records which control failed so focus can move there after the error is reported.
            Control errorSource = null;
            try
            {
                // dsn
                string dsnFileName = dsnTextBox.Text.Trim();
                // An empty path is rejected first, then a path to a file that does not exist.
                if (string.IsNullOrEmpty(dsnFileName))
                {
                    errorSource = dsnTextBox;
                    throw new Exception(ThisUtils.GetResourceString("DBCONN_DSN_NODSNFILE"));
                }
                if (!System.IO.File.Exists(dsnFileName))
                {
                    errorSource = dsnTextBox;
                    throw new Exception(ThisUtils.GetResourceString("DBCONN_DSN_DSNFILENOTFOUND"));
                }
                // Fields are written only after both checks pass, so a failed call leaves every
                // stored value as it was. User ID and password are kept untrimmed.
                _dsn = dsnTextBox.Text.Trim();

                _userID = userIDTextBox.Text;
                _password = passwordTextBox.Text;
                _tblNamePrefix  = tblNamePrefixTextBox.Text;
                _tblNameSuffix  = tblNameSuffixTextBox.Text;
                _colNamePrefix  = colNamePrefixTextBox.Text;
                _colNameSuffix  = colNameSuffixTextBox.Text;

                result = true;
            }
            catch (Exception exp)
            {
                // With prompt false no message is shown, and the failure shows only as the false
                // return and the focus move.
                if (prompt
                    && !string.IsNullOrEmpty(exp.Message))
                {
                    GeneralUtility.ShowError(this, exp.Message);
                }
                if (errorSource != null
                    && errorSource.CanFocus)
                {
                    errorSource.Focus();
                }
            }
            return result;
        }
        #endregion

        #region IDbConnectStringCollector 实现

        // 数据变化
        public event EventHandler DataChangedEventHandler
        {
            // Empty accessors accept subscribers without storing them, so this form never raises
            // the event.
            add { }
            remove { }
        }

        // 获得DBMSType
        public DBMSTypeEnum GetDBMSType()
        {
            return DBMSTypeEnum.ODBCDSNFile;
        }

        // UI==>程序
        public bool GetUIData(bool prompt)
        {
            // Returns false when the DSN file path is empty or names no existing file.
            return GetUIData(true, prompt);
        }

        // 程序==>UI
        public bool SetData(DataSourceModel dataSource)
        {
            _dsn = dataSource.DataSourceName;
            _userID = dataSource.UserID;
            _password = dataSource.Password;
            _tblNamePrefix = dataSource.Properties.GetProperty("TblNamePrefix", _tblNamePrefix);
            _tblNameSuffix = dataSource.Properties.GetProperty("TblNameSuffix", _tblNameSuffix);
            _colNamePrefix = dataSource.Properties.GetProperty("ColNamePrefix", _colNamePrefix);
            _colNameSuffix = dataSource.Properties.GetProperty("ColNameSuffix", _colNameSuffix);
            // Updates the boxes at once if the form is already loaded; otherwise the Load handler
            // repeats this step.
            SetUIData();
            return true;
        }

        // 获得DataSource
        public DataSourceModel GetData()
        {
            DataSourceModel result = new DataSourceModel();
            // The result is always tagged ODBCDSNFile, whatever DBMS the model passed to SetData
            // held.
            result.DBMS = GetDBMSType();
            result.DataSourceName = _dsn;
            result.UserID = _userID;
            result.Password = _password;
            // These keys match the ones SetData reads, so a model from GetData fed back into
            // SetData restores the same affixes.
            result.Properties.SetProperty("TblNamePrefix", _tblNamePrefix);
            result.Properties.SetProperty("TblNameSuffix", _tblNameSuffix);
            result.Properties.SetProperty("ColNamePrefix", _colNamePrefix);
            result.Properties.SetProperty("ColNameSuffix", _colNameSuffix);
            return result;
        }
        #endregion

        
    }

}

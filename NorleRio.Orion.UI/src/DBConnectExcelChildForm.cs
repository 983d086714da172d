/*
 * Collects an Excel file path and a header-row flag for a connection, in the same way as the other
 * connect child forms. SetData fills fields from a model and shows them. GetUIData checks the path
 * and copies the controls back only when the path is valid. GetData returns a new model typed as
 * Excel, with the flag stored under the property HDR.
 */
using System;
using System.IO;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Excel Database Connection Child Form (file)
    /// </summary>
    public partial class DBConnectExcelChildForm : Form, IDbConnectStringCollector
    {
        private string _fileName = string.Empty;
        /// <summary>
        /// Starts true, so a new form shows the box checked until a model supplies HDR.
        /// </summary>
        private bool _hasHeaderRow = true;

        public DBConnectExcelChildForm()
        {
            InitializeComponent();
        }

        private void DBConnectExcelChildForm_Load(object sender, EventArgs e)
        {
            SetUIData();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // An empty dialog result keeps the current text.
            string fileName = FileIOUtility.OpenFileDialog(this,
                ThisUtils.GetResourceString("DBCONN_EXCEL_DBFILTER"), fileTextBox.Text.Trim(), null);
            if (!string.IsNullOrEmpty(fileName))
            {
                fileTextBox.Text = fileName;
            }
        }

        private void SetUIData()
        {
            fileTextBox.Text = _fileName;
            hasHeaderRowCheckBox.Checked = _hasHeaderRow;
        }

        #region IDbConnectStringCollector

        public event EventHandler DataChangedEventHandler
        {
            add { }
            // Handlers are discarded, and no change notification is raised.
            remove { }
        }

        public DBMSTypeEnum GetDBMSType()
        {
            return DBMSTypeEnum.Excel;
        }

        public bool GetUIData(bool prompt)
        {
            string fileName = fileTextBox.Text.Trim();
            string error = null;
            // An empty path is reported before a missing file, and a directory path counts as
            // missing.
            if (string.IsNullOrEmpty(fileName))
                error = ThisUtils.GetResourceString("DBCONN_EXCEL_NODB");
            else if (!File.Exists(fileName))
                error = ThisUtils.GetResourceString("DBCONN_EXCEL_DBNOTFOUND");
            if (error != null)
            {
                if (prompt)
                    GeneralUtility.ShowError(this, error);
                // Focus moves to the path box even when prompt is false and no message is shown.
                if (fileTextBox.CanFocus) fileTextBox.Focus();
                return false;
            }
            _fileName = fileName;
            // The checkbox state is saved only together with a valid path.
            _hasHeaderRow = hasHeaderRowCheckBox.Checked;
            return true;
        }

        public bool SetData(DataSourceModel dataSource)
        {
            _fileName = dataSource.DataSourceName;
            // The current flag is the fallback, so a model without HDR keeps the prior value (true
            // on a new form).
            _hasHeaderRow = dataSource.Properties.GetBoolProperty("HDR", _hasHeaderRow);
            SetUIData();
            return true;
        }

        public DataSourceModel GetData()
        {
            DataSourceModel result = new DataSourceModel();
            result.DBMS = GetDBMSType();
            result.DataSourceName = _fileName;
            // Uses the same key that SetData reads, so the flag round-trips through GetData and
            // SetData.
            result.Properties.SetProperty("HDR", _hasHeaderRow);
            return result;
        }

        #endregion
    }
}

/*
 * Collects an ODBC data source name, login and table and column name affixes for a connection. On
 * load, the DSN combo is filled with names found in the registry on Windows or in odbc.ini files
 * elsewhere, and the stored values are then shown. As in the other connect child forms, GetUIData
 * requires a DSN and copies the controls into fields, GetData builds a new model from those
 * fields, and SetData loads a model back. The affixes travel as named properties of the model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// ODBC Database Connection Child Form (DSN name)
    /// </summary>
    public partial class DBConnectOdbcDSNChildForm : Form, IDbConnectStringCollector
    {
        private string _dsn = string.Empty;
        private string _userID = string.Empty;
        private string _password = string.Empty;
        /// <summary>
        /// These start null and are filled from the model's properties or from the text boxes.
        /// </summary>
        private string _tblNamePrefix;
        private string _tblNameSuffix;
        private string _colNamePrefix;
        private string _colNameSuffix;

        public DBConnectOdbcDSNChildForm()
        {
            InitializeComponent();
        }

        private void DBConnectOdbcDSNChildForm_Load(object sender, EventArgs e)
        {
            // The list holds only the names found. SetUIData runs afterwards, so a saved DSN
            // missing from the list still appears as typed text.
            dsnComboBox.Items.Clear();
            dsnComboBox.Items.AddRange(GetDataSourceNames().ToArray());
            SetUIData();
        }

        /// <summary>
        /// The DSNs defined on this machine: the ODBC registry keys on Windows, the odbc.ini files of unixODBC elsewhere
        /// (the user's is ~/.odbc.ini, or the file ODBCINI names, as unixODBC reads it).
        /// </summary>
        private static List<string> GetDataSourceNames()
        {
            List<string> names = new List<string>();
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // User DSNs in CurrentUser are read before system DSNs in LocalMachine, and
                    // each value name under the key is one DSN.
                    foreach (RegistryKey root in new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine })
                    {
                        using (RegistryKey key = root.OpenSubKey(@"SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources"))
                        {
                            // A missing key opens as null and is skipped.
                            if (key != null) names.AddRange(key.GetValueNames());
                        }
                    }
                }
                else
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // The system file is read first, then the user file: the path in ODBCINI when
                    // set, else .odbc.ini in the home folder.
                    foreach (string iniFile in new string[] { "/etc/odbc.ini", Environment.GetEnvironmentVariable("ODBCINI") ?? Path.Combine(home, ".odbc.ini") })
                    {
                        if (!File.Exists(iniFile)) continue;
                        foreach (string line in File.ReadAllLines(iniFile))
                        {
                            string s = line.Trim();
                            // Section headers become names, so "[Sales]" gives "Sales", while "[]"
                            // fails the length test and is skipped.
                            if (s.StartsWith("[") && s.EndsWith("]") && s.Length > 2)
                                names.Add(s.Substring(1, s.Length - 2));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // a DSN can still be typed in
            }
            // Names gathered before any exception are kept. This removes the first entry with this
            // name, such as an ini section header of that name.
            names.Remove("ODBC Data Sources");
            // Sorted by ordinal comparison ignoring case, so "alpha" comes before "Beta".
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }

        private void SetUIData()
        {
            this.dsnComboBox.Text = _dsn;
            this.userIDTextBox.Text = _userID;
            this.passwordTextBox.Text = _password;
            this.tblNamePrefixTextBox.Text = _tblNamePrefix;
            this.tblNameSuffixTextBox.Text = _tblNameSuffix;
            this.colNamePrefixTextBox.Text = _colNamePrefix;
            this.colNameSuffixTextBox.Text = _colNameSuffix;
        }

        #region IDbConnectStringCollector

        public event EventHandler DataChangedEventHandler
        {
            add { }
            remove { }
        }

        public DBMSTypeEnum GetDBMSType()
        {
            return DBMSTypeEnum.ODBCDSN;
        }

        public bool GetUIData(bool prompt)
        {
            string dsn = dsnComboBox.Text.Trim();
            // Only the DSN is required and trimmed. User ID, password and affixes are stored as
            // typed, empty included.
            if (string.IsNullOrEmpty(dsn))
            {
                if (prompt)
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBCONN_DSN_NODSN"));
                // Focus goes to the combo even when no message is shown.
                if (dsnComboBox.CanFocus) dsnComboBox.Focus();
                return false;
            }
            _dsn = dsn;
            _userID = userIDTextBox.Text;
            _password = passwordTextBox.Text;
            _tblNamePrefix = tblNamePrefixTextBox.Text;
            _tblNameSuffix = tblNameSuffixTextBox.Text;
            _colNamePrefix = colNamePrefixTextBox.Text;
            _colNameSuffix = colNameSuffixTextBox.Text;
            return true;
        }

        public bool SetData(DataSourceModel dataSource)
        {
            _dsn = dataSource.DataSourceName;
            _userID = dataSource.UserID;
            _password = dataSource.Password;
            // Each affix falls back to its current field value when the model lacks that property.
            _tblNamePrefix = dataSource.Properties.GetProperty("TblNamePrefix", _tblNamePrefix);
            _tblNameSuffix = dataSource.Properties.GetProperty("TblNameSuffix", _tblNameSuffix);
            _colNamePrefix = dataSource.Properties.GetProperty("ColNamePrefix", _colNamePrefix);
            _colNameSuffix = dataSource.Properties.GetProperty("ColNameSuffix", _colNameSuffix);
            SetUIData();
            return true;
        }

        public DataSourceModel GetData()
        {
            DataSourceModel result = new DataSourceModel();
            result.DBMS = GetDBMSType();
            result.DataSourceName = _dsn;
            result.UserID = _userID;
            result.Password = _password;
            // These keys match the ones SetData reads, so the affixes round-trip through a model.
            result.Properties.SetProperty("TblNamePrefix", _tblNamePrefix);
            result.Properties.SetProperty("TblNameSuffix", _tblNameSuffix);
            result.Properties.SetProperty("ColNamePrefix", _colNamePrefix);
            result.Properties.SetProperty("ColNameSuffix", _colNameSuffix);
            return result;
        }

        #endregion
    }
}

/*
 * Runs a modal dialog where the user picks a database type, enters connection settings in an
 * embedded child form, chooses a table, and can reuse or delete saved data sources held by a
 * DataSourceManager. A caller hands in an initial model through SetData. It then opens the dialog
 * with SelectDataUI, which supplies the manager that the Load handler and InitializeUI need, and
 * reads the edited model plus the save flag back from GetData. Choosing a database type swaps the
 * IDbConnectStringCollector child form hosted in dbPanel. Its settings flow back through GetUIData
 * into the form's private DataSourceModel, and SetUIData pushes that model out to the controls.
 * UpdateUIStatus recomputes enabled and visible states after most changes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Implements IDataSelectorUI through SelectDataUI, SetData and GetData; the private model and
    /// the save flag are the state carried between those calls.
    /// </summary>
    public class DataSourceSelectorForm : OrionFormBase, IDataSelectorUI
    {
        // Data management

        private DataSourceManager _dataManager = null;

        /// <summary>
        /// Working copy edited by the dialog. It is only ever assigned a freshly created model, and
        /// data is copied in and out by property copy, so the form edits its own instance rather
        /// than the caller's.
        /// </summary>
        private DataSourceModel _dataSource = null;

        /// <summary>
        /// Child form for the currently selected DBMS, or null when no type with a collector is
        /// selected. Its presence decides whether the table and save controls show and whether
        /// GetUIData reads settings or resets the model.
        /// </summary>
        private IDbConnectStringCollector _collector = null;

        // UI control valiable

        private bool _saveDataSource = true;


        // Visual Studio Designer Support

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Defaults hide the 'none' entry and let a null SupportedDBMSType mean the built-in list;
        /// InitializeUI reads both only when the form loads, so callers must set them before
        /// showing the dialog.
        /// </summary>
        public DataSourceSelectorForm()
        {
            InitializeComponent();

            this.CanSelectNone = false;

            this.SupportedDBMSType = null;
        }

        /// <summary>
        /// Set or get the flag whether the "none" type of DBMS can be selected.
        /// </summary>
        public bool CanSelectNone { get; set; }

        /// <summary>
        /// Set or get the custom list of supported DBMS type, null will use all DBMS types.
        /// </summary>
        public DBMSTypeEnum[] SupportedDBMSType { get; set; }


        #region Form event handler


        /// <summary>
        /// The event handler of the form being loading.
        /// </summary>
        private void DataSourceSelectorForm_Load(
            object sender,
            EventArgs e)
        {
            // Load or initialize data

            if (this._dataSource == null)
            {
                // Keeps a model already supplied through SetData; only a dialog opened without
                // SetData starts from an empty model.
                this._dataSource = new DataSourceModel();
            }

            // Set data change handler

            this._dataManager.DataChanged += DatasourceManagerInstance_DataChanged;

            // Initialize UI

            try
            {
                // The DataChanged subscription above is paired with the removal in FormClosed, and
                // it needs _dataManager to have been set by SelectDataUI.
                Cursor = Cursors.WaitCursor;

                // InitializeUI must run before SetUIData, because it fills the type list that
                // SetSelectedDBMSType searches by text.
                InitializeUI();

                SetUIData();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The event handler of the form being closed.
        /// </summary>
        private void DataSourceSelectorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Remove data change handler

            this._dataManager.DataChanged -= DatasourceManagerInstance_DataChanged;
        }

        /// <summary>
        /// The selected index changed event handler of dataSourceComboBox.
        /// </summary>
        private void dataSourceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Update UI status

            UpdateUIStatus();
        }

        /// <summary>
        /// The click event handler of editDataButton.
        /// </summary>
        private void editDataButton_Click(object sender, EventArgs e)
        {
            // Verify data

            DataSourceModel dataSource = this.dataSourceComboBox.SelectedItem as DataSourceModel;

            if (dataSource != null)
            {
                using (DBEditDataForm dlg = new DBEditDataForm())
                {
                    // Initialize may return false, in which case no edit dialog is shown; the
                    // using block disposes the dialog either way.
                    if (dlg.Initialize(this._dataManager, dataSource, this))
                    {
                        dlg.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// The click event handler of selectDataSourceButton.
        /// </summary>
        private void selectDataSourceButton_Click(object sender, EventArgs e)
        {
            // Verify data

            DataSourceModel dataSource = this.GetSelectedDataSource();

            if (dataSource != null)
            {
                // Reset comes first so fields the saved source lacks don't linger from the
                // previous selection. SetUIData then switches the type combo, hands the copy to
                // the collector and reloads the table list.
                this._dataSource.Reset();

                this._dataSource.CopyProperties(dataSource);

                SetUIData();
            }
        }

        /// <summary>
        /// The click event handler of deleteDataSourceButton.
        /// </summary>
        private void deleteDataSourceButton_Click(object sender, EventArgs e)
        {
            // Verify data

            DataSourceModel dataSource = GetSelectedDataSource();

            if (dataSource != null)
            {
                string prompt = ThisUtils.GetResourceString(
                    "DBSELECTOR_PROMPT_DELETESAVED",
                    dataSource.ToString());

                if (GeneralUtility.YesToPrompt(this, prompt, false, null))
                {
                    // The combo box isn't changed here; it is rebuilt only in
                    // DatasourceManagerInstance_DataChanged when the manager raises DataChanged.
                    this._dataManager.RemoveItem(dataSource);
                }
            }
        }

        /// <summary>
        /// The selected index changed event handler of databaseTypeComboBox.
        /// </summary>
        private void databaseTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set new DB connect string collector UI

            UpdateDBConnectStringCollector();
        }

        /// <summary>
        /// The click event handler of refreshTableButton.
        /// </summary>
        private void refreshTableButton_Click(object sender, EventArgs e)
        {
            // Verify UI data

            if (!GetUIData(true, true))
            {
                // Refresh uses skipTable true because the table list is what is being fetched, so
                // no table has to be chosen yet; GetUIData has already shown any error.
                return;
            }

            // Update table list

            RefreshTableList(true);
        }

        /// <summary>
        /// The click event hanlder of okButton.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Verify UI data

            if (!GetUIData(true, false))
            {
                // Unlike refresh, OK passes skipTable false, so a table name is required and its
                // column info is read from the database before the dialog closes.
                return;
            }

            // Do okay and close dialog.

            this.DialogResult = DialogResult.OK;

            // DialogResult is set to OK before Close so that SelectDataUI reports success.
            Close();
        }

        /// <summary>
        /// The event handler of data manager instance data changed event.
        /// </summary>
        private void DatasourceManagerInstance_DataChanged(object sender, EventArgs e)
        {
            // Clearing the items drops the selection, so it is saved first. The displayed order
            // comes from the combo box's Sorted setting, not from the manager's order.
            DataSourceModel dataSource = this.GetSelectedDataSource();

            this.dataSourceComboBox.Items.Clear();

            foreach (DataSourceModel ds in this._dataManager.DataSources)
            {
                this.dataSourceComboBox.Items.Add(ds);
            }

            // Restores the earlier selection by object; a null selection, as on the first fill
            // from InitializeUI, leaves nothing selected.
            this.dataSourceComboBox.SelectedItem = dataSource;

            // Update UI status

            UpdateUIStatus();
        }

        /// <summary>
        /// The event handler of the data change event of a IDbConnectStringCollector instance.
        /// </summary>
        private void _collector_DataChangedEventHandler(object sender, EventArgs e)
        {
            // Verify UI data

            if (!GetUIData(true, true))
            {
                // Each collector edit triggers a validated, table-free read of its settings and
                // then a table reload; a failed check returns before the table list is touched.
                return;
            }

            // Update table list

            RefreshTableList(true);
        }


        #endregion

        #region UI operation


        /// <summary>
        /// Initialize UI, should invoke before any UI data get or set.
        /// </summary>
        private void InitializeUI()
        {
            // Initialize all database type supported

            this.databaseTypeComboBox.Items.Clear();

            // The 'none' entry is added first so it takes index 0, which is the index
            // SetSelectedDBMSType falls back to.
            if (this.CanSelectNone)
            {
                this.databaseTypeComboBox.Items.Add(
                    ThisUtils.GetResourceString("DBSELECTOR_ITEM_NONE"));
            }

            DBMSTypeEnum[] supported = this.SupportedDBMSType;

            // An empty array is treated like null and replaced by the built-in list.
            if (supported == null || supported.Length == 0)
            {
                supported = new DBMSTypeEnum[] {
                    DBMSTypeEnum.Access,
                    DBMSTypeEnum.Excel,
                    DBMSTypeEnum.SqlServer,
                    DBMSTypeEnum.Oracle,
                    DBMSTypeEnum.Text,
                    DBMSTypeEnum.ODBCDSN,
                    DBMSTypeEnum.ODBCDSNFile,
                    DBMSTypeEnum.AzureBCAPI
                };

                // With AzureBCAPI turned off in the host settings, the last built-in slot becomes
                // None, which the loop below skips. A caller-supplied list is not filtered this
                // way.
                if (!Host.Settings.AzureBCAPI) supported[supported.Length - 1] = DBMSTypeEnum.None;
            }

            foreach (DBMSTypeEnum dbms in supported)
            {
                if (dbms == DBMSTypeEnum.None)
                {
                    // Drop none.

                    continue;
                }

                // The helper is created with no data source only to read its display text, and
                // GetSelectedDBMSType later parses these descriptions.
                using (DataSourceDBHelper dbHelper = DataSourceModel.GetDBHelper(dbms, null))
                {
                    this.databaseTypeComboBox.Items.Add(dbHelper.GetDescription());
                }
            }

            // Initialize UI control

            this.tableComboBox.Items.Clear();

            // Update data source CombBox list

            DatasourceManagerInstance_DataChanged(null, null);
        }

        /// <summary>
        /// Get selected DBMS type from UI but not update DBMS type in _dataSource.
        /// </summary>
        private DBMSTypeEnum GetSelectedDBMSType()
        {
            // Maps the combo text back to a DBMS by substring search, so it depends on the helper
            // descriptions containing these words. ODBC is tested first, so text containing both
            // 'ODBC' and 'Access' yields ODBCAccess rather than Access. Within ODBC, 'DSN File' is
            // tested before the plain DSN fallback. Text matching none of the words stays None.
            DBMSTypeEnum dbms = DBMSTypeEnum.None;

            string text = this.databaseTypeComboBox.Text;

            if (text.IndexOf("ODBC", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                if (text.IndexOf("Sql Server", StringComparison.OrdinalIgnoreCase) >= 0)
                    dbms = DBMSTypeEnum.ODBCSqlServer;
                else if (text.IndexOf("Access", StringComparison.OrdinalIgnoreCase) >= 0)
                    dbms = DBMSTypeEnum.ODBCAccess;
                else if (text.IndexOf("DSN File", StringComparison.OrdinalIgnoreCase) >= 0)
                    dbms = DBMSTypeEnum.ODBCDSNFile;
                else
                    dbms = DBMSTypeEnum.ODBCDSN;
            }
            else if (text.IndexOf("Access", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                dbms = DBMSTypeEnum.Access;
            }
            else if (text.IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                dbms = DBMSTypeEnum.Excel;
            }
            else if (text.IndexOf("Oracle", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                dbms = DBMSTypeEnum.Oracle;
            }
            else if (text.IndexOf("Sql Server", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                dbms = DBMSTypeEnum.SqlServer;
            }
            else if (text.IndexOf("Text", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                dbms = DBMSTypeEnum.Text;
            }
            else if (text.IndexOf("API Database", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // 'API Database' alone is not enough: without 'Azure' in the text the result stays
                // None.
                if (text.IndexOf("Azure", StringComparison.OrdinalIgnoreCase) >= 0)
                    dbms = DBMSTypeEnum.AzureBCAPI;
            }

            return dbms;
        }

        /// <summary>
        /// Set UI status according to DBMS type.
        /// </summary>
        private void SetSelectedDBMSType(DBMSTypeEnum dbms)
        {
            // Works in the reverse direction from GetSelectedDBMSType: each DBMS gets words that
            // must all appear in an item's text. The first item containing every word is selected,
            // so list order decides between items whose texts overlap.
            string[] matchTexts = null;

            switch (dbms)
            {
                case DBMSTypeEnum.Access:
                    matchTexts = new string[] { "Access" };
                    break;

                case DBMSTypeEnum.Excel:
                    matchTexts = new string[] { "Excel" };
                    break;

                case DBMSTypeEnum.Oracle:
                    matchTexts = new string[] { "Oracle" };
                    break;

                case DBMSTypeEnum.SqlServer:
                    matchTexts = new string[] { "Sql Server" };
                    break;

                case DBMSTypeEnum.AzureBCAPI:
                    matchTexts = new string[] { "Azure", "Cloud", "API" };
                    break;

                case DBMSTypeEnum.Text:
                    matchTexts = new string[] { "Text" };
                    break;

                case DBMSTypeEnum.ODBCAccess:
                    matchTexts = new string[] { "ODBC", "Access" };
                    break;

                case DBMSTypeEnum.ODBCSqlServer:
                    matchTexts = new string[] { "ODBC", "Sql Server" };
                    break;

                case DBMSTypeEnum.ODBCDSNFile:
                    matchTexts = new string[] { "ODBC", "DSN File" };
                    break;

                case DBMSTypeEnum.ODBCDSN:
                    matchTexts = new string[] { "ODBC", "DSN" };
                    break;
            }

            // Index 0 is the fallback for None, for types with no words and for no match: that is
            // the 'none' entry when CanSelectNone is set, otherwise the first listed DBMS.
            int selectedIndex = 0;

            if (matchTexts != null)
            {
                for (int i = 0; i < this.databaseTypeComboBox.Items.Count; i++)
                {
                    bool match = true;

                    foreach (string text in matchTexts)
                    {
                        if (this.databaseTypeComboBox.Items[i].ToString().IndexOf(
                            text, StringComparison.OrdinalIgnoreCase) < 0)
                        {
                            match = false;

                            break;
                        }
                    }

                    if (match)
                    {
                        selectedIndex = i;

                        break;
                    }
                }
            }

            // Changing the index raises SelectedIndexChanged, which runs
            // UpdateDBConnectStringCollector and swaps the child form to match.
            this.databaseTypeComboBox.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Get data from the UI objects.
        /// </summary>
        private bool GetUIData(bool prompt, bool skipTable)
        {
            // Returns true only when every check passes and _dataSource has been updated. prompt
            // controls whether error messages are shown; skipTable skips both the table
            // requirement and the column lookup. Failures are raised as exceptions. An empty
            // message aborts quietly, because the user declined or the collector already handled
            // it; a non-empty message is logged and shown. ctrl records which control to focus
            // afterwards.
            bool result = false;

            Control ctrl = null;

            try
            {
                // Verify the DBMS type has been selected

                if (this._collector == null && this._dataSource.DBMS != DBMSTypeEnum.None)
                {
                    // Reached when the user has picked an entry with no collector, such as 'none',
                    // while the model still holds a DBMS. Answering yes falls through to the Reset
                    // below.
                    ctrl = this.databaseTypeComboBox;

                    // Prompt to clear existing DBMS configuration

                    if (!GeneralUtility.YesToPrompt(
                        this,
                        ThisUtils.GetResourceString("DBSELECTOR_PROMPT_DELETE"),
                        false,
                        null))
                    {
                        // Abort.

                        throw new Exception(string.Empty);
                    }
                }

                if (this._collector != null)
                {
                    // Verify data from the database configuration panel

                    if (!this._collector.GetUIData(prompt))
                    {
                        // Abort the operation

                        throw new Exception(string.Empty);
                    }

                    if (!skipTable && string.IsNullOrEmpty(this.tableComboBox.Text))
                    {
                        // Check the table name

                        ctrl = this.tableComboBox;

                        throw new Exception(ThisUtils.GetResourceString(
                            "DBSELECTOR_PROMPT_SELECTTABLE"));
                    }

                    #region Update datasource informations

                    // Retrieve data from the actual database configuration panel

                    DataSourceModel dataSource = this._collector.GetData();

                    // The collector's model carries only connection settings, so the current table
                    // and column info are copied onto it before it replaces the working model.
                    dataSource.Table = this._dataSource.Table;

                    dataSource.SetColumnsInfo(this._dataSource.GetColumnsInfo(true));

                    if (!skipTable)
                    {
                        // Update table name

                        dataSource.Table = this.tableComboBox.Text.Trim();

                        // Update table columns information

                        this.Cursor = Cursors.WaitCursor;

                        // Column info is read from the live database using the new table name. A
                        // connection error here goes to the catch below, and its message is shown
                        // when prompt is true.
                        using (DataSourceDBHelper dbHelper = dataSource.GetDBHelper())
                        {
                            XmlSetting columns = dbHelper.GetTableColumns();

                            dataSource.SetColumnsInfo(columns);
                        }
                    }

                    // Get the final result data

                    this._dataSource.CopyProperties(dataSource);

                    #endregion
                }
                else
                {
                    // With no collector, and either the clear confirmed or DBMS already None, the
                    // model is emptied, so the result is a 'none' data source.
                    this._dataSource.Reset();
                }

                // Save data source flag

                this._saveDataSource = this.saveCheckBox.Checked;

                // Finish

                result = true;
            }
            catch (Exception ex)
            {
                // Only non-empty messages are logged with their stack trace and shown to the user.
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    string errorDetail = ex.Message + "\n" + ex.StackTrace.ToString();

                    Host.ForceLogRunningStatus(errorDetail, true);

                    GeneralUtility.ShowError(this, ex.Message);
                }

                // CanFocus skips a control that is hidden or disabled.
                if (ctrl != null && ctrl.CanFocus)
                {
                    ctrl.Focus();
                }
            }
            finally
            {
                // Restores the cursor on every path, including after the wait cursor set for the
                // column lookup.
                Cursor = Cursors.Default;
            }

            return result;
        }

        /// <summary>
        /// Set data to the UI objects.
        /// </summary>
        private void SetUIData()
        {
            // The type is set first because selecting it may swap in a new collector, and SetData
            // must reach the collector that matches the model's DBMS.
            SetSelectedDBMSType(this._dataSource.DBMS);

            if (this._collector != null)
            {
                this._collector.SetData(this._dataSource);
            }

            // The table list is fetched only when the model has enough settings to connect.
            if (this._dataSource.IsReadyToConnect())
            {
                // Refresh table

                RefreshTableList(true);

                // Set the table name

                if (!string.IsNullOrEmpty(this._dataSource.Table)
                    && !this._dataSource.Table.Equals(
                    this.tableComboBox.Text, StringComparison.OrdinalIgnoreCase))
                {
                    // RefreshTableList may already have picked a default or first table, so the
                    // model's own table name overrides it. The case-insensitive comparison skips
                    // the write when only the case differs.
                    this.tableComboBox.Text = this._dataSource.Table;
                }
            }

            this.saveCheckBox.Checked = this._saveDataSource;

            UpdateUIStatus();
        }

        /// <summary>
        /// Update DB connect string collector UI.
        /// </summary>
        private void UpdateDBConnectStringCollector()
        {
            // The child form is rebuilt only when there is none or its DBMS differs from the
            // selection, so reselecting the same type keeps the user's entries.
            DBMSTypeEnum dbms = GetSelectedDBMSType();

            if (this._collector == null || this._collector.GetDBMSType() != dbms)
            {
                // Remove old collector UI

                Form child = this._collector as Form;

                if (this._collector != null)
                {
                    this._collector.DataChangedEventHandler +=
                        new EventHandler(_collector_DataChangedEventHandler);

                    // Remove child form

                    this._collector = null;

                    // The old child is removed from dbPanel and disposed before the new one is
                    // created.
                    if (child != null)
                    {
                        dbPanel.Controls.Remove(child);

                        child.Dispose();
                    }
                }

                // Initialize new collector UI

                switch (dbms)
                {
                    // Access and ODBC Access share one child form, which is told its mode through
                    // the dbms argument, and the Sql Server pair works the same way. None and any
                    // other unlisted type leave _collector null.
                    case DBMSTypeEnum.Access:
                    case DBMSTypeEnum.ODBCAccess:
                        this._collector = new DBConnectAccessChildForm(dbms);

                        break;

                    case DBMSTypeEnum.Excel:
                        this._collector = new DBConnectExcelChildForm();

                        break;

                    case DBMSTypeEnum.SqlServer:
                    case DBMSTypeEnum.ODBCSqlServer:
                        this._collector = new DBConnectSqlServerChildForm(dbms);

                        break;

                    case DBMSTypeEnum.AzureBCAPI:
                        this._collector = new DBConnectAzureBCAPIChildForm();

                        break;

                    case DBMSTypeEnum.Oracle:
                        this._collector = new DBConnectOracleChildForm();

                        break;

                    case DBMSTypeEnum.Text:
                        this._collector = new DBConnectTextChildForm();

                        break;

                    case DBMSTypeEnum.ODBCDSN:
                        this._collector = new DBConnectOdbcDSNChildForm();

                        break;

                    case DBMSTypeEnum.ODBCDSNFile:
                        this._collector = new DBConnectOdbcDSNFileChildForm();

                        break;
                }

                // Set table combo box style

                this.tableComboBox.Items.Clear();

                if (this._collector != null)
                {
                    // Allow manually input table name or not

                    using (DataSourceDBHelper dbHelper = DataSourceModel.GetDBHelper(
                        dbms, null))
                    {
                        // Types whose helper allows free-form table names get an editable combo;
                        // otherwise only listed tables can be picked.
                        if (dbHelper.AllowManuallyInputTableName())
                        {
                            this.tableComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                        }
                        else
                        {
                            this.tableComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                        }
                    }

                    // Change Layout (RTL/LTR)
                    child = this._collector as Form;
                    // Right-to-left layout is applied to the new child before it is measured and
                    // shown.
                    OrionFormBase.ApplyRightToLeftLayoutForForm(child);

                    // Adjust size

                    Size panelSize = dbPanel.Size;

                    Size childMinSize = child.MinimumSize;

                    Size childOriginSize = child.Size;

                    Size formOriginSize = this.Size;

                    // The target child size is the panel size, grown to at least the child's
                    // minimum, and the form grows by the same difference. Example: panel 400x300,
                    // child minimum 450x200 and form 600x500 give a child of 450x300 and a form of
                    // 650x500.
                    childOriginSize = new Size(
                        panelSize.Width > childMinSize.Width ? panelSize.Width
                        : childMinSize.Width,
                        panelSize.Height > childMinSize.Height ? panelSize.Height
                        : childMinSize.Height);

                    formOriginSize.Width += childOriginSize.Width - panelSize.Width;

                    formOriginSize.Height += childOriginSize.Height - panelSize.Height;

                    Size minSize = Size.Empty;

                    // The form minimum is the form's area outside the panel plus the child's
                    // minimum. With the numbers above that is 600-400+450 by 500-300+200, i.e.
                    // 650x400.
                    minSize.Width = this.Width - dbPanel.Width + child.MinimumSize.Width;

                    minSize.Height = this.Height - dbPanel.Height + child.MinimumSize.Height;

                    // Force relayout, or flash performance...
                    this.MinimumSize = new Size(0, 0);
                    this.Size = formOriginSize;
                    // Clearing MinimumSize above lets the new Size shrink below the previous
                    // child's minimum; the new minimum is applied only after the resize.
                    this.MinimumSize = minSize;

                    // Renew collector

                    this._collector.DataChangedEventHandler +=
                        new EventHandler(_collector_DataChangedEventHandler);

                    // Display default control

                    DisplayPanelChildIn(child, dbPanel.Controls);
                }
            }

            // Update UI status

            UpdateUIStatus();
        }

        /// <summary>
        /// Refresh table name list.
        /// </summary>
        private void RefreshTableList(bool prompt)
        {
            // Get the old table name

            string tableName = this.tableComboBox.Text.Trim();

            // The earlier name was read before clearing so it can be reselected from the new list.
            // A source that isn't ready to connect is left with an empty list.
            this.tableComboBox.Items.Clear();

            this.tableComboBox.Text = string.Empty;

            // The default table name

            string defaultTableName = default(string);

            // Verify datasource

            if (!this._dataSource.IsReadyToConnect())
            {
                // Not ready to refresh.

                return;
            }

            try
            {
                // Get table list

                this.Cursor = Cursors.WaitCursor;

                using (DataSourceDBHelper dbHelper = this._dataSource.GetDBHelper())
                {
                    // The helper also reports a default table, which is used only when nothing was
                    // typed or selected before.
                    string[] tables = dbHelper.GetTableList(true, out defaultTableName);

                    if (string.IsNullOrEmpty(tableName))
                    {
                        tableName = defaultTableName;
                    }

                    foreach (string table in tables)
                    {
                        this.tableComboBox.Items.Add(table);

                        // The match ignores case, so an earlier 'orders' selects 'Orders' from the
                        // new list.
                        if (table.Equals(tableName, StringComparison.OrdinalIgnoreCase))
                        {
                            this.tableComboBox.SelectedItem = table;
                        }
                    }

                    // If nothing matched, an editable combo keeps the typed name as free text,
                    // while a DropDownList falls to the next check and gets the first table.
                    // Example: earlier 'Temp', tables Customers and Orders, DropDownList selects
                    // Customers.
                    if (this.tableComboBox.SelectedIndex < 0
                        && this.tableComboBox.DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        this.tableComboBox.Text = tableName;
                    }

                    if (this.tableComboBox.SelectedIndex < 0
                        && this.tableComboBox.Items.Count > 0)
                    {
                        this.tableComboBox.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure leaves the list empty, and the message is shown only when prompt is
                // true.
                if (prompt)
                {
                    GeneralUtility.ShowError(
                        this,
                        ThisUtils.GetResourceString("DBSELECTOR_ERROR_TABLELISTFAIL", ex.Message));
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // Update UI status

            UpdateUIStatus();
        }

        /// <summary>
        /// Display a child panel from the form in a panel.
        /// </summary>
        public static void DisplayPanelChildWithOriginalSizeIn(
            Form form,
            Control.ControlCollection controls)
        {
            // Hosts a Form inside a container at its own size, placed top-left. TopLevel must be
            // false before a Form can be added as a child control. Layout stays suspended for the
            // whole change and is resumed in finally.
            form.SuspendLayout();

            try
            {
                form.TopLevel = false;

                form.FormBorderStyle = FormBorderStyle.None;

                form.Location = new Point(0, 0);

                if (controls.IndexOf(form) < 0) controls.Add(form);

                // Copies the parent's background as a fully opaque colour; Parent exists only once
                // the form has been added above.
                form.BackColor = Color.FromArgb(255, form.Parent.BackColor);

                form.Visible = true;
            }
            catch (Exception ex)
            {
                // Restore and rethrow

                form.Visible = false;

                // On failure the form is hidden and detached, and the error is rethrown with its
                // base exception as the inner exception.
                controls.Remove(form);

                throw new Exception(ex.Message, ex.GetBaseException());
            }
            finally
            {
                form.ResumeLayout();
            }
        }

        /// <summary>
        /// Used for collector panels: the form is docked to fill the container instead of keeping
        /// its own size. The add is skipped when the form is already in the collection, so a
        /// repeated call adds no duplicate.
        /// </summary>
        public static void DisplayPanelChildIn(
            Form form,
            Control.ControlCollection controls)
        {
            form.TopLevel = false;

            form.FormBorderStyle = FormBorderStyle.None;

            form.Size = new Size(1, 1);

            if (controls.IndexOf(form) < 0) controls.Add(form);

            form.Dock = DockStyle.Fill;

            try
            {
                // Only showing the form is guarded; a failure there hides and detaches the form
                // before rethrowing.
                form.Visible = true;
            }
            catch (Exception ex)
            {
                // Restore and rethrow

                form.Visible = false;

                controls.Remove(form);

                throw new Exception(ex.Message, ex.GetBaseException());
            }
        }

        /// <summary>
        /// Get the selected data source form combo box.
        /// </summary>
        private DataSourceModel GetSelectedDataSource()
        {
            // Returns null when nothing is selected or the item is not a DataSourceModel, such as
            // a plain string.
            return this.dataSourceComboBox.SelectedItem as DataSourceModel;
        }

        /// <summary>
        /// Check whether the selected data source is allow edit or not.
        /// </summary>
        private bool IsEditDataAllowedDataSource()
        {
            // AllowEditDBDataForAll enables editing for every saved source; otherwise only Access
            // sources can be edited, and only when AllowEditDBData is set. Example: an Oracle
            // source with only AllowEditDBData on gives false.
            bool result = false;

            // Verify the data

            DataSourceModel dataSource = GetSelectedDataSource();

            if (dataSource != null)
            {
                if (Host.Settings.AllowEditDBDataForAll)
                {
                    result = true;
                }
                else if (dataSource.DBMS == DBMSTypeEnum.Access)
                {
                    result = Host.Settings.AllowEditDBData;
                }
            }

            return result;
        }

        /// <summary>
        /// Update UI control status.
        /// </summary>
        private void UpdateUIStatus()
        {
            // Update data source controls

            this.dataSourceComboBox.Enabled =
                this.dataSourceComboBox.Items.Count > 0;

            // Select and delete need a saved source to be selected, while Edit is hidden rather
            // than disabled when editing isn't allowed.
            this.selectDataSourceButton.Enabled =
                !(this.dataSourceComboBox.SelectedItem == null);

            this.deleteDataSourceButton.Enabled =
                !(this.dataSourceComboBox.SelectedItem == null);

            this.editDataButton.Visible = IsEditDataAllowedDataSource();

            // Update database configuration controls

            this.tableTableLayoutPanel.Visible = !(this._collector == null);

            // Table and save controls show only when a connection panel is present. OK is judged
            // from the model as last filled by GetUIData, SetData or a selected saved source, not
            // from unread collector edits: it is enabled for None or for a source that can
            // connect.
            this.saveCheckBox.Visible = !(this._collector == null);

            // Update button panel

            this.okButton.Enabled = this._dataSource.DBMS == DBMSTypeEnum.None
                || this._dataSource.IsReadyToConnect();
        }


        #endregion

        #region IDataSetterUI


        /// <summary>
        /// Set data for UI.
        /// </summary>
        /// <param name="data">The data to edit.</param>
        public void SetData(object data)
        {
            // Accepts either an object[] of {DataSourceModel, bool}, the shape GetData returns, or
            // a bare DataSourceModel; any other value yields an empty model.
            DataSourceModel dataSource = null;

            object[] dataList = data as object[];

            if (dataList != null)
            {
                if (dataList.Length > 0) dataSource = dataList[0] as DataSourceModel;

                // The second element must be a bool, because the cast throws otherwise.
                if (dataList.Length > 1) this._saveDataSource = (bool)dataList[1];
            }
            else
            {
                dataSource = data as DataSourceModel;
            }

            // A fresh model is created each time, and any supplied source is only copied into it.
            this._dataSource = new DataSourceModel();

            if (dataSource != null)
            {
                this._dataSource.CopyProperties(dataSource);
            }
        }

        /// <summary>
        /// Get the result data of the UI.
        /// </summary>
        /// <returns>The result data, the data source and the save flag.</returns>
        public object GetData()
        {
            // Deep clone _dataSource

            DataSourceModel dataSource = new DataSourceModel();

            // Returns a new model filled from the working one plus the save flag, in the same
            // array shape SetData accepts.
            dataSource.CopyProperties(this._dataSource);

            return new object[] { dataSource, this._saveDataSource };
        }


        #endregion

        #region IDataSelectorUI


        /// <summary>
        /// Invoke the database selector UI.
        /// </summary>
        /// <param name="parent">The object that owns the UI.</param>
        /// <param name="args">The arguments for the selector,
        /// the first one is the data source manager.</param>
        /// <returns>True when user finish editing, or false if user cancel the editing.</returns>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            // args[0] must be a DataSourceManager, because the Load handler subscribes to it and
            // fills the saved source list from it. A null here fails when the dialog loads.
            this._dataManager = args[0] as DataSourceManager;

            DialogResult result = this.ShowDialog(parent);

            Close();

            // Only OK, which okButton_Click sets after validation, counts as success; Cancel or
            // closing the window returns false.
            return result == DialogResult.OK;
        }


        #endregion

        #region Override method of Form


        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        #endregion

        #region Windows Form Designer generated code


        /// <summary>
        /// Lays out five rows in mainTableLayoutPanel: saved sources, database type, collector
        /// panel, table, and buttons. The placeholder items loaded into both combo boxes here are
        /// cleared by InitializeUI before use. The type combo's SelectedIndexChanged handler is
        /// what drives collector swapping.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceSelectorForm));
            this.savedDataSourcesGroupBox = new System.Windows.Forms.GroupBox();
            this.savedDataSourcesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.editDataButton = new System.Windows.Forms.Button();
            this.dataSourceComboBox = new System.Windows.Forms.ComboBox();
            this.deleteDataSourceButton = new System.Windows.Forms.Button();
            this.selectDataSourceButton = new System.Windows.Forms.Button();
            this.dbTypeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.databaseTypeComboBox = new System.Windows.Forms.ComboBox();
            this.databaseTypeLabel = new System.Windows.Forms.Label();
            this.dbPanel = new System.Windows.Forms.Panel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.saveCheckBox = new System.Windows.Forms.CheckBox();
            this.tableTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableComboBox = new System.Windows.Forms.ComboBox();
            this.tableLabel = new System.Windows.Forms.Label();
            this.refreshTableButton = new System.Windows.Forms.Button();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.savedDataSourcesGroupBox.SuspendLayout();
            this.savedDataSourcesTableLayoutPanel.SuspendLayout();
            this.dbTypeTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.tableTableLayoutPanel.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // savedDataSourcesGroupBox
            // 
            resources.ApplyResources(this.savedDataSourcesGroupBox, "savedDataSourcesGroupBox");
            this.savedDataSourcesGroupBox.Controls.Add(this.savedDataSourcesTableLayoutPanel);
            this.savedDataSourcesGroupBox.Name = "savedDataSourcesGroupBox";
            this.savedDataSourcesGroupBox.TabStop = false;
            // 
            // savedDataSourcesTableLayoutPanel
            // 
            resources.ApplyResources(this.savedDataSourcesTableLayoutPanel, "savedDataSourcesTableLayoutPanel");
            this.savedDataSourcesTableLayoutPanel.Controls.Add(this.editDataButton, 2, 1);
            this.savedDataSourcesTableLayoutPanel.Controls.Add(this.dataSourceComboBox, 0, 0);
            this.savedDataSourcesTableLayoutPanel.Controls.Add(this.deleteDataSourceButton, 4, 1);
            this.savedDataSourcesTableLayoutPanel.Controls.Add(this.selectDataSourceButton, 3, 1);
            this.savedDataSourcesTableLayoutPanel.Name = "savedDataSourcesTableLayoutPanel";
            // 
            // editDataButton
            // 
            resources.ApplyResources(this.editDataButton, "editDataButton");
            this.editDataButton.Name = "editDataButton";
            this.editDataButton.UseVisualStyleBackColor = true;
            this.editDataButton.Click += new System.EventHandler(this.editDataButton_Click);
            // 
            // dataSourceComboBox
            // 
            this.savedDataSourcesTableLayoutPanel.SetColumnSpan(this.dataSourceComboBox, 5);
            resources.ApplyResources(this.dataSourceComboBox, "dataSourceComboBox");
            this.dataSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataSourceComboBox.FormattingEnabled = true;
            this.dataSourceComboBox.Items.AddRange(new object[] {
            resources.GetString("dataSourceComboBox.Items"),
            resources.GetString("dataSourceComboBox.Items1"),
            resources.GetString("dataSourceComboBox.Items2"),
            resources.GetString("dataSourceComboBox.Items3")});
            this.dataSourceComboBox.Name = "dataSourceComboBox";
            this.dataSourceComboBox.Sorted = true;
            this.dataSourceComboBox.SelectedIndexChanged += new System.EventHandler(this.dataSourceComboBox_SelectedIndexChanged);
            // 
            // deleteDataSourceButton
            // 
            resources.ApplyResources(this.deleteDataSourceButton, "deleteDataSourceButton");
            this.deleteDataSourceButton.Name = "deleteDataSourceButton";
            this.deleteDataSourceButton.UseVisualStyleBackColor = true;
            this.deleteDataSourceButton.Click += new System.EventHandler(this.deleteDataSourceButton_Click);
            // 
            // selectDataSourceButton
            // 
            resources.ApplyResources(this.selectDataSourceButton, "selectDataSourceButton");
            this.selectDataSourceButton.Name = "selectDataSourceButton";
            this.selectDataSourceButton.UseVisualStyleBackColor = true;
            this.selectDataSourceButton.Click += new System.EventHandler(this.selectDataSourceButton_Click);
            // 
            // dbTypeTableLayoutPanel
            // 
            resources.ApplyResources(this.dbTypeTableLayoutPanel, "dbTypeTableLayoutPanel");
            this.dbTypeTableLayoutPanel.Controls.Add(this.databaseTypeComboBox, 1, 0);
            this.dbTypeTableLayoutPanel.Controls.Add(this.databaseTypeLabel, 0, 0);
            this.dbTypeTableLayoutPanel.Name = "dbTypeTableLayoutPanel";
            // 
            // databaseTypeComboBox
            // 
            resources.ApplyResources(this.databaseTypeComboBox, "databaseTypeComboBox");
            this.databaseTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.databaseTypeComboBox.FormattingEnabled = true;
            this.databaseTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("databaseTypeComboBox.Items"),
            resources.GetString("databaseTypeComboBox.Items1"),
            resources.GetString("databaseTypeComboBox.Items2"),
            resources.GetString("databaseTypeComboBox.Items3"),
            resources.GetString("databaseTypeComboBox.Items4")});
            this.databaseTypeComboBox.Name = "databaseTypeComboBox";
            this.databaseTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.databaseTypeComboBox_SelectedIndexChanged);
            // 
            // databaseTypeLabel
            // 
            resources.ApplyResources(this.databaseTypeLabel, "databaseTypeLabel");
            this.databaseTypeLabel.Name = "databaseTypeLabel";
            // 
            // dbPanel
            // 
            resources.ApplyResources(this.dbPanel, "dbPanel");
            this.dbPanel.Name = "dbPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.saveCheckBox, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // saveCheckBox
            // 
            resources.ApplyResources(this.saveCheckBox, "saveCheckBox");
            this.saveCheckBox.Name = "saveCheckBox";
            this.saveCheckBox.UseVisualStyleBackColor = true;
            // 
            // tableTableLayoutPanel
            // 
            resources.ApplyResources(this.tableTableLayoutPanel, "tableTableLayoutPanel");
            this.tableTableLayoutPanel.Controls.Add(this.tableComboBox, 1, 0);
            this.tableTableLayoutPanel.Controls.Add(this.tableLabel, 0, 0);
            this.tableTableLayoutPanel.Controls.Add(this.refreshTableButton, 2, 0);
            this.tableTableLayoutPanel.Name = "tableTableLayoutPanel";
            // 
            // tableComboBox
            // 
            resources.ApplyResources(this.tableComboBox, "tableComboBox");
            this.tableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tableComboBox.FormattingEnabled = true;
            this.tableComboBox.Name = "tableComboBox";
            // 
            // tableLabel
            // 
            resources.ApplyResources(this.tableLabel, "tableLabel");
            this.tableLabel.Name = "tableLabel";
            // 
            // refreshTableButton
            // 
            resources.ApplyResources(this.refreshTableButton, "refreshTableButton");
            this.refreshTableButton.Name = "refreshTableButton";
            this.refreshTableButton.UseVisualStyleBackColor = true;
            this.refreshTableButton.Click += new System.EventHandler(this.refreshTableButton_Click);
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.tableTableLayoutPanel, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 4);
            this.mainTableLayoutPanel.Controls.Add(this.dbPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.dbTypeTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.savedDataSourcesGroupBox, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // DataSourceSelectorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataSourceSelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DataSourceSelectorForm_FormClosed);
            this.Load += new System.EventHandler(this.DataSourceSelectorForm_Load);
            this.savedDataSourcesGroupBox.ResumeLayout(false);
            this.savedDataSourcesTableLayoutPanel.ResumeLayout(false);
            this.dbTypeTableLayoutPanel.ResumeLayout(false);
            this.dbTypeTableLayoutPanel.PerformLayout();
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.PerformLayout();
            this.tableTableLayoutPanel.ResumeLayout(false);
            this.tableTableLayoutPanel.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox savedDataSourcesGroupBox;
        private System.Windows.Forms.TableLayoutPanel savedDataSourcesTableLayoutPanel;
        /// <summary>
        /// Holds DataSourceModel items taken from the manager, shown sorted.
        /// </summary>
        private System.Windows.Forms.ComboBox dataSourceComboBox;
        private System.Windows.Forms.Button deleteDataSourceButton;
        private System.Windows.Forms.Button selectDataSourceButton;
        private System.Windows.Forms.TableLayoutPanel dbTypeTableLayoutPanel;
        private System.Windows.Forms.ComboBox databaseTypeComboBox;
        private System.Windows.Forms.Label databaseTypeLabel;
        /// <summary>
        /// Host for the active collector child form; its size is the reference for the resize in
        /// UpdateDBConnectStringCollector.
        /// </summary>
        private System.Windows.Forms.Panel dbPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// Mirrors _saveDataSource: it is set in SetUIData and read back in GetUIData.
        /// </summary>
        private System.Windows.Forms.CheckBox saveCheckBox;
        private System.Windows.Forms.TableLayoutPanel tableTableLayoutPanel;
        /// <summary>
        /// Its DropDownStyle is switched per DBMS in UpdateDBConnectStringCollector.
        /// </summary>
        private System.Windows.Forms.ComboBox tableComboBox;
        private System.Windows.Forms.Label tableLabel;
        private System.Windows.Forms.Button refreshTableButton;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.Button editDataButton;


        #endregion
    }
}

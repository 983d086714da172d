/*
 * Edits a working copy of a DatabaseServerSetting in a modal dialog. SetData fills `_setting` from
 * the caller's object. The Load handler then runs InitializeUI, which sets numeric ranges,
 * visibility and the adapter list, and then SetUIData, which pushes the setting into the controls.
 * The sub-dialog buttons write their results straight into `_setting` when confirmed. OK runs
 * GetUIData, which validates the remaining controls, copies them into `_setting`, and closes the
 * dialog only if every check passes. GetData hands back that same `_setting` object, and
 * `_inLoadData` keeps code-driven selection changes from raising user warnings.
 */
using System;
using System.Net.NetworkInformation;
using System.Net;
using System.ComponentModel;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class DBServerSettingForm : OrionFormBase
    {
        private DatabaseServerSetting _oldSetting;
	    /// <summary>
	    /// True only while SetUIData fills the controls, so that selection events raised by code
	    /// don't show the quantity-column warning.
	    /// </summary>
	    private bool       _inLoadData          = false;
        /// <summary>
        /// Working object edited by every handler. GetData returns it whatever the dialog result,
        /// including any sub-dialog changes already applied.
        /// </summary>
        private DatabaseServerSetting _setting  = new DatabaseServerSetting();

        public DBServerSettingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the passed reference and fills the working `_setting` through Copy. Call this
        /// before the form is shown, because the Load handler builds every control from `_setting`.
        /// </summary>
        public void SetData(DatabaseServerSetting setting)
        {
            _oldSetting = setting;
            _setting.Copy(setting);
        }

        /// <summary>
        /// Returns the working object itself, not a copy. After a successful OK it holds every
        /// field validated by GetUIData.
        /// </summary>
        public DatabaseServerSetting GetData()
        {
            return _setting;
        }

        /// <summary>
        /// InitializeUI must run first: it sets the Minimum/Maximum ranges that
        /// SafeSetNumericUpDownValue clamps against in SetUIData.
        /// </summary>
        private void DBServerSettingForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            SetUIData();
        }

        /// <summary>
        /// On a validation failure GetUIData has already shown the error and focused the offending
        /// control, so the dialog simply stays open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void selectGraphicFolderButton_Click(object sender, EventArgs e)
        {
            // The browser starts at the current folder. A null or empty result leaves both the
            // setting and the text box unchanged.
            string pathName = _setting.GraphicFolder;
            string description = ThisUtils.GetResourceString("DATAIDMAPPER_DESC_SELECTGRAPHICFOLDER");
            pathName = FileIOUtility.BrowseFolderDialog(this, false, description, pathName, Environment.SpecialFolder.Desktop);
            if (!string.IsNullOrEmpty(pathName))
            {
                _setting.GraphicFolder = pathName;
                graphicFolderTextBox.Text = pathName;
            }
        }

        private void browseDefaultTemplateMessageButton_Click(object sender, EventArgs e)
        {
            // The current default message is parsed, if set, so the selector opens at its root and
            // object id. With none set, msgRoot stays null and objectId stays empty.
            PrintNodeModel msgRoot = null;
            string name = string.Empty;
            string objectId = string.Empty;
            string page = string.Empty;

            if (!string.IsNullOrEmpty(_setting.DefaultTemplateMessage))
            {
                DatabaseServerSetting.ParseDataIdMessageName(_setting.DefaultTemplateMessage, out msgRoot, out name, out objectId, out page);
            }
            string title = ThisUtils.GetResourceString("DATAIDMAPPER_TITLE_SELECTDEFAULTMESSAGE");
            List<string> seletedID = null;
            // The selector returns the chosen message name and a list of ids, of which only the
            // first is used.
            if (Host.PrintNodePanelInstance.SelectMessage(msgRoot, title, false, false, objectId, out name, out seletedID))
            {
                objectId = seletedID[0];
                string messageName;
                // The page parsed from the previous default is kept. For example, name "M", id "7"
                // and page "2" give "M\7\2", while with no page the result is "M\7".
                // CheckAndSetDefaultMessage then validates and stores it.
                if (string.IsNullOrEmpty(page))
                    messageName = string.Format("{0}\\{1}", name, objectId);
                else
                    messageName = string.Format("{0}\\{1}\\{2}", name, objectId, page);

                CheckAndSetDefaultMessage(messageName);
            }
        }

        private void clearDefaultTemplateMessageButton_Click(object sender, EventArgs e)
        {
            // An empty string makes CheckAndSetDefaultMessage show the not-set text and store an
            // empty default.
            CheckAndSetDefaultMessage(string.Empty);
        }

        private void browseDataSourceButton_Click(object sender, EventArgs e)
        {
            DataSourceModel dataSource = _setting.DataSource;
            // The selector receives a one-element array holding the current source, which may be
            // null. It returns an object array: [0] is the chosen DataSourceModel and [1] says
            // whether to save it in the data source manager.
            using (DataSourceSelectorForm form = new DataSourceSelectorForm())
            {
                form.SetData(new DataSourceModel[] { dataSource });

                if (form.SelectDataUI(this, new object[] { Host.DatasourceManagerInstance }))
                {
                    object[] retVal = form.GetData() as object[];
                    dataSource = retVal[0] as DataSourceModel;
                    bool saveDataSource = (bool)retVal[1];
                    // Only a source with a real DBMS type is added to the manager. The returned
                    // value is assigned to the setting either way, so a null or None-typed result
                    // replaces the current source.
                    if (dataSource != null && dataSource.DBMS != DBMSTypeEnum.None)
                    {
                        if (saveDataSource)
                        {               
                            Host.DatasourceManagerInstance.AddItem(dataSource);
                        }
                    }

                    _setting.DataSource = dataSource;
                    // Reloads the source text and column lists from the new source.
                    SetUIData_DataSource();
                }
            }

            // Runs even when the selector was dismissed, so the enabled states always match the
            // current source.
            UpdateControlStatus();
        }

        /// <summary>
        /// Fetches fresh column info from the database and rebuilds all three column lists, then
        /// re-evaluates which combos are enabled.
        /// </summary>
        private void refreshColumnsButton_Click(object sender, EventArgs e)
        {
            RefreshTableColumnList();
            UpdateControlStatus();
        }

        private void qtyColumnComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the "none" entry added by LoadDataSourceColumns. The warning therefore
            // appears only when the user picks a real quantity column, and never while SetUIData
            // fills the combo.
            if (!_inLoadData && qtyColumnComboBox.SelectedIndex > 0)
            {
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("DBSETTING_WARNING_NOAUTODATATPL"));
            }
        }

        private void messageNameButton_Click(object sender, EventArgs e)
        {
            // The message-name editor is given the data source's column info, so a source must be
            // chosen first.
            if (_setting.DataSource == null)
            {
                GeneralUtility.ShowError(this, "Database Connection not setup yet.");
                return;
            }

            using (PrinterMessageNameForm form = new PrinterMessageNameForm())
            {
                form.SetData(_setting.MessageNameOnPrinter);

                XmlSetting columnsInfo = _setting.DataSource.GetColumnsInfo(true);

                // The name is stored only when the editor confirms; otherwise MessageNameOnPrinter
                // keeps its previous value.
                if (form.SelectDataUI(this, new object[] { columnsInfo }))
                {
                    _setting.MessageNameOnPrinter = form.GetData() as string;
                }
            }
        }

        private void inputDataIDMatchesButton_Click(object sender, EventArgs e)
        {
            using (DataIDMatchesForm form = new DataIDMatchesForm())
            {
                // Values travel as a two-element int array, with [0] as the start index and [1] as
                // the length, both in and out.
                form.SetData(new int[] { _setting.DataIDSpecStartIndex, _setting.DataIDSpecLength });
                if (form.SelectDataUI(this, new object[0]))
                {
                    int[] retVal = form.GetData() as int[];
                    _setting.DataIDSpecStartIndex = retVal[0];
                    _setting.DataIDSpecLength = retVal[1];
                }
            }
        }

        private void customCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking restores the same address and ports that IsDefaultIPAndPort tests for, so
            // a non-custom setting is saved with exactly those values.
            if (!customCheckBox.Checked)
            {
                //customized to default
                udpGroupIpAddressControl.Text = "239.77.69.66";
                udpPortNumericUpDown.Value = 46811;
                tcpPortNumericUpDown.Value = 4002;
            }
            UpdateControlStatus();
        }

        /// <summary>
        /// Wired to autoUpdatePrintBitmapCheckBox. It only refreshes which interval controls are
        /// enabled.
        /// </summary>
        private void autoPreviewCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void printStationSupportButton_Click(object sender, EventArgs e)
        {
            // The print station dialog works on its own copy of the list and flags; `_setting`
            // changes only when it returns OK.
            PrintStationSupportForm form = new PrintStationSupportForm();
            form.SetData(_setting.PrintStationList, _setting.SendToPrintStation, _setting.SendToShadowPrinter);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                bool sendToPrintStation;
                bool sendToShadowPrinter;
                IList<string> printStationList = form.GetData(out sendToPrintStation, out sendToShadowPrinter);
                _setting.SendToPrintStation = sendToPrintStation;
                _setting.PrintStationList = printStationList;
                _setting.SendToShadowPrinter = sendToShadowPrinter;
            }
        }

        /// <summary>
        /// Derives every enabled state from the current data and check boxes, so it is safe to call
        /// after any change. A column combo needs both a data source and at least one item. For
        /// example, with a source but no column info, the id combo is empty and disabled, while the
        /// template and quantity combos hold only "none" and stay enabled.
        /// </summary>
        private void UpdateControlStatus()
        {
            idColumnComboBox.Enabled = _setting.DataSource != null && idColumnComboBox.Items.Count > 0;
            templateMessageColumnComboBox.Enabled = _setting.DataSource != null && templateMessageColumnComboBox.Items.Count > 0;
            qtyColumnComboBox.Enabled = _setting.DataSource != null && qtyColumnComboBox.Items.Count > 0;

            udpGroupIpAddressLabel.Enabled = customCheckBox.Checked;
            udpGroupIpAddressControl.Enabled = customCheckBox.Checked;
            udpPortLabel.Enabled = customCheckBox.Checked;
            udpPortNumericUpDown.Enabled = customCheckBox.Checked;
            tcpPortLabel.Enabled = customCheckBox.Checked;
            tcpPortNumericUpDown.Enabled = customCheckBox.Checked;

            printBitmapUpdateIntervalLabel.Enabled = autoUpdatePrintBitmapCheckBox.Checked;
            printBitmapUpdateIntervalNumericUpDown.Enabled = autoUpdatePrintBitmapCheckBox.Checked;
        }

        /// <summary>
        /// True only when all three values equal the defaults that customCheckBox_CheckedChanged
        /// restores. Any difference makes SetUIData tick the custom box.
        /// </summary>
        private bool IsDefaultIPAndPort(string groupIP, int groupPort, int tcpPort)
        {
            return groupIP == "239.77.69.66"
                && groupPort == 46811
                && tcpPort == 4002;
        }

        private void InitializeUI()
        {
            // These ranges are applied at load and replace the designer's ones, so the status
            // interval accepts 5 to 1800 and the print bitmap interval 15 to 1800.
            statusUpdateIntervalNumericUpDown.Minimum = 5;
            statusUpdateIntervalNumericUpDown.Maximum = 1800;
            printBitmapUpdateIntervalNumericUpDown.Minimum = 15;
            printBitmapUpdateIntervalNumericUpDown.Maximum = 1800;

            // The quantity column and the print-station button follow host settings. When the
            // quantity combo is hidden, the template combo is widened to the id combo's width.
            qtyColumnLabel.Visible = qtyColumnComboBox.Visible = Host.Settings.EnableQtyColumn;
            printStationSupportButton.Visible = Host.Settings.EnablePrintStationSupport;
            if (!qtyColumnComboBox.Visible)
            {
                templateMessageColumnComboBox.Width = idColumnComboBox.Width;
            }

            IList<NetworkInterface> adapters = null;
            try
            {
                // A failure while listing adapters is reported, and the loop then runs over an
                // empty list.
                adapters = PrinterDetector.GetNICAdapters(Host.Settings.MulticastNIC, true);
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message);
                adapters = new List<NetworkInterface>();
            }
            string selectedItem = string.Empty;
            foreach (var adapter in adapters)
            {
                // Adapters without an IPv4 address are skipped. Each item reads "description
                // (ip)", and the item whose description matches ServerNIC, ignoring case, is
                // remembered for selection.
                IPAddress ip = PrinterDetector.GetIPv4Address(adapter);
                if (ip != IPAddress.None)
                {
                    string item = string.Format("{0} ({1})", adapter.Description, ip.ToString());
                    if (_setting.ServerNIC.Equals(adapter.Description, StringComparison.OrdinalIgnoreCase))
                    {
                        selectedItem = item;
                    }
                    udpNICListCmboBox.Items.Add(item);
                }
            }
            // Falls back to index 0 when no stored adapter matched, or when assigning SelectedItem
            // left nothing selected.
            if (string.IsNullOrEmpty(selectedItem))
                udpNICListCmboBox.SelectedIndex = 0;
            else
                udpNICListCmboBox.SelectedItem = selectedItem;

            if (udpNICListCmboBox.SelectedIndex < 0)
                udpNICListCmboBox.SelectedIndex = 0;
        }

        private void SetUIData()
        {
            try
            {
                // The flag is raised first so column-combo events during loading are ignored; the
                // finally block clears it even if a step throws.
                _inLoadData = true;

                serverIdTextBox.Text = _setting.ServerID;
                graphicFolderTextBox.Text = _setting.GraphicFolder;
                // Shows a readable name for the stored default message, and resets the setting to
                // empty if it lacks a message root or object id.
                CheckAndSetDefaultMessage(_setting.DefaultTemplateMessage);

                SetUIData_DataSource();

                udpGroupIpAddressControl.Text = _setting.MulticastGroupIP;
                SafeSetNumericUpDownValue(udpPortNumericUpDown, _setting.MulticastGroupPort);
                SafeSetNumericUpDownValue(tcpPortNumericUpDown, _setting.TcpPort);
                // The handler is called explicitly because setting Checked raises CheckedChanged
                // only when the value actually changes. With custom off, it resets the address and
                // port controls to the defaults.
                customCheckBox.Checked = !IsDefaultIPAndPort(_setting.MulticastGroupIP, _setting.MulticastGroupPort, _setting.TcpPort);
                this.customCheckBox_CheckedChanged(this, null);

                logCheckBox.Checked = _setting.LogOperation;
                SafeSetNumericUpDownValue(statusUpdateIntervalNumericUpDown, _setting.StatusUpdateInterval);
                autoUpdatePrintBitmapCheckBox.Checked = _setting.AutoUpdatePrintBitmap;
                SafeSetNumericUpDownValue(printBitmapUpdateIntervalNumericUpDown, _setting.PrintBitmapUpdateInterval);
                autoStartMonitoringCheckBox.Checked = _setting.AutoStartMonitoring;
                autoSendFontFileCheckBox.Checked = _setting.AutoSendFontFile;
                printDefaultDataForEmptyColumnCheckBox.Checked = _setting.PrintDefaultForEmpty;

                // Auto-start belongs to the host settings, not to DatabaseServerSetting, and
                // GetUIData writes it back there.
                autoStartCheckBox.Checked = Host.Settings.AutoStartDBServer;
            }
            catch (Exception ex)
            {
                // An exception leaves the remaining controls as they were, and UpdateControlStatus
                // still runs afterwards.
                GeneralUtility.ShowError(this, ex.Message);
            }
            finally
            {
                _inLoadData = false;
            }
            UpdateControlStatus();
        }

        /// <summary>
        /// Sets both the displayed text and the stored value. Empty input shows the not-set text.
        /// Input without a parsed root or object id shows the invalid text and stores empty.
        /// Otherwise the input is stored and its friendly name shown, with the not-set text used if
        /// that name is empty.
        /// </summary>
        private void CheckAndSetDefaultMessage(string defaultTemplateMessage)
        {
            PrintNodeModel msgRoot;
            string name, objectId, page;
            DatabaseServerSetting.ParseDataIdMessageName(defaultTemplateMessage, out msgRoot, out name, out objectId, out page);
            string textMsg = string.Empty;
            string defaultMessage = string.Empty;

            if (string.IsNullOrEmpty(defaultTemplateMessage))
            {
                textMsg = ThisUtils.GetResourceString("DATAIDMAPPER_ITEM_NOTSET");                
            }
            else
            {
                if (msgRoot == null || string.IsNullOrEmpty(objectId))
                {
                    textMsg = ThisUtils.GetResourceString("DATAIDMAPPER_ITEM_INVALIDMSG");
                }
                else
                {
                    defaultMessage = defaultTemplateMessage;
                    textMsg = DatabaseServerSetting.GetFriendlyDataIdMessageName(defaultMessage);
                    if (string.IsNullOrEmpty(textMsg))
                    {
                        textMsg = ThisUtils.GetResourceString("DATAIDMAPPER_ITEM_NOTSET");
                    }
                }
            }

            defaultTemplateMessageTextBox.Text = textMsg;
            _setting.DefaultTemplateMessage = defaultMessage;
        }

        /// <summary>
        /// Clamps instead of assigning directly, because NumericUpDown.Value throws outside
        /// Minimum..Maximum. For example, a stored status interval of 3 appears as 5.
        /// </summary>
        private void SafeSetNumericUpDownValue(NumericUpDown control, decimal value)
        {
            if (value < control.Minimum) control.Value = control.Minimum;
            else if (value > control.Maximum) control.Value = control.Maximum;
            else control.Value = value;
        }

        private void SetUIData_DataSource()
        {
            if (_setting.DataSource == null)
            {
                // Without a source the lists are emptied, and only the stored column names are
                // assigned to the combo text.
                dataSourceTextBox.Text = string.Empty;

                idColumnComboBox.Items.Clear();
                idColumnComboBox.Text = _setting.IdColumn;
                templateMessageColumnComboBox.Items.Clear();
                templateMessageColumnComboBox.Text = _setting.TemplateColumn;
                qtyColumnComboBox.Items.Clear();
                qtyColumnComboBox.Text = _setting.QtyColumn;
            }
            else
            {
                dataSourceTextBox.Text = _setting.DataSource.ToString();

                XmlSetting columnsInfo = _setting.DataSource.GetColumnsInfo(true);

                string idColumn = _setting.IdColumn;
                // When the stored ID column is empty or no longer among the columns (or no column
                // info is saved), the data source's key column is proposed instead.
                if (string.IsNullOrEmpty(idColumn) || columnsInfo == null || (columnsInfo.GetItem(idColumn) == null))
                {
                    if (!string.IsNullOrEmpty(_setting.DataSource.KeyColumn))
                    {
                        idColumn = _setting.DataSource.KeyColumn;
                    }
                }
                // The id list gets no "none" entry because an id column is required. The template
                // and quantity lists get one at index 0, meaning the column is not used.
                LoadDataSourceColumns(idColumnComboBox, columnsInfo, idColumn, false);

                LoadDataSourceColumns(templateMessageColumnComboBox, columnsInfo, _setting.TemplateColumn, true);
                LoadDataSourceColumns(qtyColumnComboBox, columnsInfo, _setting.QtyColumn, true);
            }
        }

        /// <summary>
        /// Copies controls into `_setting` in order and throws at the first invalid field, after
        /// noting the control to focus. Fields before the failure are already written into
        /// `_setting`; later ones are not.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            Control focusControl = null;
            try
            {
                _setting.ServerID = serverIdTextBox.Text.Trim();
                if (string.IsNullOrEmpty(_setting.ServerID))
                {
                    focusControl = serverIdTextBox;
                    throw new Exception(ThisUtils.GetResourceString("DBSETTING_ERROR_NOSERVERID"));
                }

                _setting.GraphicFolder = FileIOUtility.NormalizeFolderName(graphicFolderTextBox.Text.Trim());

                // The source must exist and report itself ready to connect before any column
                // choice is accepted.
                if (_setting.DataSource == null || !_setting.DataSource.IsReadyToConnect())
                {
                    focusControl = browseDataSourceButton;
                    throw new Exception(ThisUtils.GetResourceString("DBSETTING_ERROR_NODB"));
                }

                _setting.IdColumn = idColumnComboBox.Text.Trim();
                if (string.IsNullOrEmpty(_setting.IdColumn))
                {
                    focusControl = idColumnComboBox;
                    throw new Exception(ThisUtils.GetResourceString("DBSETTING_ERROR_NOIDCOLUMN"));
                }

                _setting.TemplateColumn = templateMessageColumnComboBox.Text.Trim();
                // Index 0 is the "none" entry, which is stored as an empty column name.
                if (templateMessageColumnComboBox.SelectedIndex == 0) _setting.TemplateColumn = string.Empty;

                // When the quantity combo is hidden by the host setting, an empty quantity column
                // is always stored.
                if (qtyColumnComboBox.Visible)
                {
                    _setting.QtyColumn = qtyColumnComboBox.Text.Trim();
                    if (qtyColumnComboBox.SelectedIndex == 0) _setting.QtyColumn = string.Empty;
                }
                else
                    _setting.QtyColumn = string.Empty;

                // Index 0 or no selection stores an empty ServerNIC. Otherwise the description is
                // the item text before its last '(' with trailing spaces removed; for example,
                // "LAN 2 (a.b.c.d)" gives "LAN 2".
                if (udpNICListCmboBox.SelectedIndex <= 0)
                {
                    _setting.ServerNIC = string.Empty;
                }
                else
                {
                    string description = udpNICListCmboBox.SelectedItem.ToString();
                    int index = description.LastIndexOf('(');
                    _setting.ServerNIC = description.Substring(0, index).TrimEnd();
                }

                _setting.MulticastGroupIP = udpGroupIpAddressControl.Text;
                if (!GeneralUtility.IsValidIpAddress(_setting.MulticastGroupIP))
                {
                    focusControl = udpGroupIpAddressControl;
                    throw new Exception(ThisUtils.GetResourceString("DBSETTING_ERROR_INVALIDUDPIP"));
                }

                // The casts cannot overflow, since both controls are limited to 1..65535.
                _setting.MulticastGroupPort = (int)udpPortNumericUpDown.Value;
                _setting.TcpPort = (int)tcpPortNumericUpDown.Value;

                _setting.LogOperation = logCheckBox.Checked;
                _setting.StatusUpdateInterval = (int)statusUpdateIntervalNumericUpDown.Value;
                _setting.AutoUpdatePrintBitmap = autoUpdatePrintBitmapCheckBox.Checked;
                _setting.PrintBitmapUpdateInterval = (int)printBitmapUpdateIntervalNumericUpDown.Value;
                _setting.AutoStartMonitoring = autoStartMonitoringCheckBox.Checked;
                _setting.AutoSendFontFile = autoSendFontFileCheckBox.Checked;
                _setting.PrintDefaultForEmpty = printDefaultDataForEmptyColumnCheckBox.Checked;

                // Reached only after every validation has passed, so a rejected OK leaves the host
                // setting untouched.
                Host.Settings.AutoStartDBServer = autoStartCheckBox.Checked;

                return true;
            }
            catch (Exception ex)
            {
                // The message is shown only when prompting was requested, and the remembered
                // control gets focus if it can take it.
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
                if (focusControl != null && focusControl.CanFocus)
                {
                    focusControl.Focus();
                }
            }
            return false;
        }

        /// <summary>
        /// Requires a ready source. Column retrieval, which queries the database, runs under a wait
        /// cursor; any failure is shown with the retrieval-failure text, and the cursor is restored
        /// in finally.
        /// </summary>
        private void RefreshTableColumnList()
        {
            if (_setting.DataSource == null || !_setting.DataSource.IsReadyToConnect())
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBSETTING_ERROR_NODB"));
            }
            else
            {
                try
                {
                    Cursor = Cursors.WaitCursor;

                    _setting.DataSource.RetrieveColumnsInfo();

                    // The freshly fetched info is read back here, and the stored column names are
                    // passed as fallbacks when a combo's text is empty.
                    XmlSetting columnsInfo = _setting.DataSource.GetColumnsInfo(true);

                    LoadDataSourceColumns(idColumnComboBox, columnsInfo, _setting.IdColumn, false);
                    LoadDataSourceColumns(templateMessageColumnComboBox, columnsInfo, _setting.TemplateColumn, true);
                    LoadDataSourceColumns(qtyColumnComboBox, columnsInfo, _setting.QtyColumn, true);
                }
                catch (Exception ex)
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBSETTING_ERROR_RETRIEVECOLUMNFAIL", new object[] { ex.Message }));
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Prefers the combo's current text over the given column, so a user's choice survives a
        /// refresh. It then rebuilds the list, with an optional "none" first, and adds only named
        /// columns whose "oriontype" is I, N or S. For example, columns A (type S) and B (another
        /// type) with addNoneItem give [none, A], and a previous choice of "B" falls back to
        /// "none".
        /// </summary>
        private void LoadDataSourceColumns(ComboBox comboBox, XmlSetting columnsInfo, string selectedColumn, bool addNoneItem)
        {
            string currentSelectedTag = comboBox.Text.Trim();
            if (string.IsNullOrEmpty(currentSelectedTag))
                currentSelectedTag = selectedColumn;

            comboBox.Items.Clear();
            if (addNoneItem)
            {
                comboBox.Items.Add(ThisUtils.GetResourceString("SELECTDATAID_ITEM_NONE"));
            }

            if (columnsInfo != null)
            {
                foreach (PropertyList column in columnsInfo.Sections)
                {
                    if (!string.IsNullOrEmpty(column.Id))
                    {
                        string sType = column.GetProperty("oriontype", string.Empty);
                        if (sType == "I" || sType == "N" || sType == "S")
                        {
                            comboBox.Items.Add(column.Id);
                        }
                    }
                }
                // Reselects by name. When no column info is available nothing is selected here,
                // and the list holds at most the "none" entry.
                comboBox.SelectedItem = currentSelectedTag;
            }

            // When "none" is offered, any unmatched or missing selection lands on it, so these
            // combos never end up without a selection.
            if (addNoneItem && comboBox.SelectedIndex < 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class DBDataIdSelectorForm : OrionFormBase, IDataSelectorUI
    {
        #region Definitions
        private const int COLUMN_INDEX_DATAID = 0;
        private const int COLUMN_INDEX_MESSAGE = 1;
        #endregion Definitions

        #region Instance Members
        private DatabaseServerSetting _serverSetting;
        private bool _exportToUSB = false;  // is sending message to printer or export from database to other application
        private MessageExportModeEnum _exportMode = MessageExportModeEnum.USBStickMode;  // export to USB port or share folder
        private List<string> _selectedDataIdList = new List<string>();  // Selected data id used to generate message
        private string _dataIdToPrint = string.Empty;  // For printer GPI to print
        private PrinterMessagesOperationEnum _printerMessagesOperation = PrinterMessagesOperationEnum.KeepAndOverwrite;
        private PropertyList _dataIdMessageMapper = null;  // Key is the DataId, value is the message name
        private IList<PrinterModel> _targetPrinters = null;
        /// <summary>
        /// Sort column is stored 1-based with a sign: positive means ascending, negative means
        /// descending. For example -2 means message column descending. int.MaxValue means not yet
        /// loaded from settings.
        /// </summary>
        private int _lastClickedColumn = int.MaxValue;
        #endregion Instance Members

        #region View
        public DBDataIdSelectorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enable double buffering for the data id list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DBDataIdSelectorForm_Load(object sender, EventArgs e)
        {
            //DataIdListView must be double buffered, otherwise, could have flicker..
            GeneralUtility.SetControlDoubleBuffered(dataIdListView);
        }

        /// <summary>
        /// Final constrcut of UI data here.
        /// Make sure that the UI looks good after all work and all UI data are ready.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DBDataIdSelectorForm_Shown(object sender, EventArgs e)
        {
            // Runs on Shown, not Load, so columns and the filter combo exist before the first load
            // reads them.
            InitialzieUI();
            LoadDataIdList(string.Empty);
        }

        /// <summary>
        /// Apply the filter when 'Enter' is pressed from the keyboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter may arrive as either "\r" or "\n".
            if (e.KeyChar == '\n' || e.KeyChar == '\r')
            {
                // A null EventArgs is passed; the handler does not read it.
                applyFilterButton_Click(sender, null);
            }
        }

        /// <summary>
        /// Filter current displayed data id list
        /// </summary>
        private void applyFilterButton_Click(object sender, EventArgs e)
        {
            string strFilter = filterTextBox.Text.Trim();
            LoadDataIdList(strFilter);
        }

        /// <summary>
        /// Select all displayed data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectAllButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in dataIdListView.Items)
            {
                if (!item.Selected) item.Selected = true;
            }
        }

        /// <summary>
        /// Deselect all data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectNoneButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in dataIdListView.Items)
            {
                if (item.Selected) item.Selected = false;
            }
        }

        /// <summary>
        /// When user selects or deselects a data id, update its mark and the list of data ids to print
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataIdListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            //Select this data Id number
            e.Item.ImageIndex = e.Item.Selected ? 0 : -1;

            string strDataId = e.Item.Text;
            if (e.Item.Selected)
            {
                // Items can be selected again after the list is reloaded, so duplicates are
                // skipped here.
                if (selectedDataIdsComboBox.Items.IndexOf(strDataId) < 0)
                {
                    selectedDataIdsComboBox.Items.Add(strDataId);
                }              
            }
            else
            {
                selectedDataIdsComboBox.Items.Remove(strDataId);
            }

            // Index 0 is always the "none" entry. When nothing real is chosen, select the first
            // real data id if one exists, otherwise keep "none".
            if (selectedDataIdsComboBox.SelectedIndex <= 0)
            {
                if (selectedDataIdsComboBox.Items.Count > 1) selectedDataIdsComboBox.SelectedIndex = 1;
                else selectedDataIdsComboBox.SelectedIndex = 0;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion View

        #region ControllerInterface
        /// <summary>
        /// Initialzie the UI before the data id list is loaded
        /// </summary>
        private void InitialzieUI()
        {
            //
            //Now, it is time to re-construct the data for data id view
            //
            // Remove all existing columns and reset all needed properties
            dataIdListView.Columns.Clear();
            for (int i = 0; i < 2; ++i)
            {
                // Exactly two columns, matching COLUMN_INDEX_DATAID and COLUMN_INDEX_MESSAGE.
                ColumnHeader column = dataIdListView.Columns.Add(string.Empty, 100); // Text is set to string.Empty here
            }
            dataIdListView.Columns[0].Text = ThisUtils.GetResourceString("DATAIDLIST_COLUMN_DATAID");
            dataIdListView.Columns[1].Text = ThisUtils.GetResourceString("DATAIDLIST_COLUMN_TEMPLATEMESSAGE");

            filterColumnComboBox.Items.Clear();
            filterColumnComboBox.Items.Add(dataIdListView.Columns[0].Text);
            filterColumnComboBox.Items.Add(dataIdListView.Columns[1].Text);
            // This also raises SelectedIndexChanged, which writes the same value back to settings.
            // Filter column and sort column share the settings call and are told apart by the
            // control name.
            filterColumnComboBox.SelectedIndex = Host.Settings.GetFormListViewSortColumn(Name, filterColumnComboBox.Name);

            if (_exportToUSB) {
                if (_exportMode == MessageExportModeEnum.USBStickMode)
                {
                    Text = ThisUtils.GetResourceString("SELECTDATAID_TITLE_EXPORTTOUSB");
                    dataIdLabel.Text = ThisUtils.GetResourceString("SELECTDATAID_LABEL_DATAID_EXPORTTOUSB");
                }
                else
                {
                    Text = ThisUtils.GetResourceString("SELECTDATAID_TITLE_EXPORTTOSHAREFOLDER");
                    dataIdLabel.Text = ThisUtils.GetResourceString("SELECTDATAID_LABEL_DATAID_EXPORTTOSHAREFOLDER");
                }
            } else {
                Text = ThisUtils.GetResourceString("SELECTDATAID_TITLE_SENDTOPRINTER");
                dataIdLabel.Text = ThisUtils.GetResourceString("SELECTDATAID_LABEL_DATAID_SENDTOPRINTER");
            }

            // The print-first selector shows only when sending to a printer. The operation
            // selector shows only for USB-port export.
            printDataIDTableLayoutPanel.Visible = !_exportToUSB;

            printerMessageOperationTableLayoutPanel.Visible = (_exportToUSB && _exportMode == MessageExportModeEnum.USBStickMode);
            buttonTableLayoutPanel.ColumnStyles[0].Width = 90.0f;
            buttonTableLayoutPanel.ColumnStyles[1].Width = 10.0f;

            // Casting the enum to an index assumes the combo items line up with the enum values.
            // The combo is Sorted, so item order follows the item text.
            printerMessageOperationComboBox.SelectedIndex = (int)_printerMessagesOperation;
        }

        /// <summary>
        /// Save the selected filter column setting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterColumnComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Host.Settings.SetFormListViewSortColumn(Name, filterColumnComboBox.Name, filterColumnComboBox.SelectedIndex);
        }

        private void LoadDataIdList(string filter)
        {
            if (_serverSetting != null)
            {
                // The id-to-message map is built only once per dialog instance. Later filter or
                // sort calls reuse it, so the database is queried only the first time.
                if (_dataIdMessageMapper == null)
                {
                    Cursor = Cursors.WaitCursor;

                    _dataIdMessageMapper = new PropertyList();
                    PropertyList dataIdMessageNameMapper = _serverSetting.DataIdMessageMapper;

                    List<string> dataIdMessageList = new List<string>();
                    try
                    {
                        using (DataSourceDBHelper dbHelper = _serverSetting.DataSource.GetDBHelper())
                        {
                            if (string.IsNullOrEmpty(_serverSetting.TemplateColumn))
                            {
                                dataIdMessageList = dbHelper.GetAllRowsForColumn(_serverSetting.IdColumn);
                            }
                            else
                            {
                                string[] outputColumns = { _serverSetting.IdColumn, _serverSetting.TemplateColumn };
                                dataIdMessageList = dbHelper.GetAllRowsForColumns(outputColumns, "\n");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, ThisUtils.GetResourceString("DBSERVER_ERROR_RETRIEVEDATA", ex.Message));
                    }

                    // Determine the best server to print data ids
                    string serverForPrinting = null;
                    if (_targetPrinters != null && _targetPrinters.Count > 0)
                    {
                        serverForPrinting = _targetPrinters[0].Id;
                    }

                    //Map all Data IDs to their template messages.
                    if (!string.IsNullOrEmpty(_serverSetting.TemplateColumn))
                    {
                        string dataId;
                        string strDataId_Message;
                        int position;
                        string messageName;
                        foreach (string rowValue in dataIdMessageList)
                        {
                            // Rows from the two-column query come back joined by "\n". Splitting
                            // on the last "\n" keeps any earlier newline in the id part. position
                            // > 0 drops rows with an empty id or with no separator.
                            position = rowValue.LastIndexOf("\n");
                            if (position > 0)
                            {
                                dataId = rowValue.Substring(0, position).Trim();
                                if (!string.IsNullOrEmpty(dataId))
                                {
                                    strDataId_Message = rowValue.Substring(position + 1).Trim();
                                    messageName = _serverSetting.GetDataIdMappedTemplateMessageName(dataId, strDataId_Message, serverForPrinting);
                                    if (!string.IsNullOrEmpty(messageName))
                                    {
                                        _dataIdMessageMapper.SetProperty(dataId, messageName);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (string dataId in dataIdMessageList)
                        {
                            string messageName = _serverSetting.GetDataIdMappedTemplateMessageName(dataId, string.Empty, serverForPrinting);
                            if (!string.IsNullOrEmpty(messageName))
                            {
                                _dataIdMessageMapper.SetProperty(dataId, messageName);
                            }
                        }
                    }

                    Cursor = Cursors.Default;
                }

                try
                {
                    // Keep the user's current choices on the shown rows before the list is rebuilt.
                    foreach (ListViewItem shownItem in dataIdListView.Items)
                    {
                        string shownId = shownItem.Text;
                        if (shownItem.Selected)
                        {
                            if (_selectedDataIdList.IndexOf(shownId) < 0) _selectedDataIdList.Add(shownId);
                        }
                        else
                        {
                            _selectedDataIdList.RemoveAll(id => id == shownId);
                        }
                    }

                    // The combo box is rebuilt from scratch. It is refilled by the
                    // ItemSelectionChanged events raised when items are re-selected below.
                    selectedDataIdsComboBox.Items.Clear();
                    selectedDataIdsComboBox.Items.Add(ThisUtils.GetResourceString("SELECTDATAID_ITEM_NONE"));
                    selectedDataIdsComboBox.SelectedIndex = 0;

                    dataIdListView.BeginUpdate();
                    dataIdListView.Items.Clear();

                    // The sorter is set before items are added, so each new item is inserted in
                    // sorted order.
                    SortDataIDList();

                    Regex filterRegEx = null;
                    if (!string.IsNullOrEmpty(filter))
                    {
                        // Wildcard filter: escape the text, then turn "?" into any one character
                        // and "*" into any run. For example "A?1*" becomes "A.1.*". The pattern
                        // has no anchors, so it matches anywhere in the value: "B1" also matches
                        // "AB12".
                        string strPattern = filter;
                        strPattern = Regex.Escape(strPattern);
                        strPattern = strPattern.Replace("\\?", ".");
                        strPattern = strPattern.Replace("\\*", ".*");
                        strPattern = "(?i)" + strPattern;		//disable case sensitive search
                        filterRegEx = new Regex(strPattern, RegexOptions.Compiled | RegexOptions.Singleline);
                    }

                    bool bTemplateColumnFilter = (filterColumnComboBox.SelectedIndex == COLUMN_INDEX_MESSAGE);
                    foreach (KeyValuePair<string,string> pair in _dataIdMessageMapper.Properties)
                    {
                        // Filter by data id when filter column index is 0 and by message name when
                        // it is 1. The message filter matches the raw mapped name in pair.Value,
                        // not the friendly name shown in the column.
                        if (filterRegEx != null && !((!bTemplateColumnFilter && filterRegEx.IsMatch(pair.Key)) || (bTemplateColumnFilter && filterRegEx.IsMatch(pair.Value))))
                        {
                            continue;
                        }

                        // Display the friendly name when one exists, otherwise the raw mapped
                        // name.
                        string strTemplateMessage = DatabaseServerSetting.GetFriendlyDataIdMessageName(pair.Value);
                        if (string.IsNullOrEmpty(strTemplateMessage)) strTemplateMessage = pair.Value;

                        ListViewItem item = new ListViewItem();
                        // Pad sub-items so that index COLUMN_INDEX_MESSAGE exists before it is
                        // set.
                        while (item.SubItems.Count < dataIdListView.Columns.Count)
                        {
                            item.SubItems.Add(string.Empty);
                        }

                        item.Text = pair.Key;
                        item.SubItems[COLUMN_INDEX_MESSAGE].Text = strTemplateMessage;
                        item.UseItemStyleForSubItems = true;
                        dataIdListView.Items.Add(item);

                        // Selection is restored from _selectedDataIdList. That list holds ids
                        // passed in through SetData, updated with the user's choices before each reload.
                        // Selecting a row raises ItemSelectionChanged, which refills the print
                        // combo box.
                        if (_selectedDataIdList.IndexOf(pair.Key) >= 0) item.Selected = true;
                    }

                    // Errors while filling the list are ignored so that EndUpdate still runs in
                    // the finally block.
                    GeneralUtility.AutoResizeListViewColumns(dataIdListView, 1);
                }
                catch
                {
                }
                finally
                {
                    dataIdListView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Selected data ids, the data id to print and the printer message operation are read from the UI here
        /// </summary>
        /// <returns></returns>
        private bool GetUIData()
        {
            try
            {
                _selectedDataIdList.Clear();
                foreach (ListViewItem item in dataIdListView.SelectedItems)
                {
                    _selectedDataIdList.Add(item.Text);
                }

                // The thrown message is shown to the user in the catch below, and the dialog stays
                // open.
                if (_selectedDataIdList.Count == 0) throw new Exception("No Data ID selected to generate message.");

                // Index 0 is "none", so no print id is returned.
                if (selectedDataIdsComboBox.SelectedIndex <= 0) _dataIdToPrint = string.Empty;
                else _dataIdToPrint = selectedDataIdsComboBox.Text;

                if (_exportToUSB)
                {
                    if (printerMessageOperationComboBox.SelectedIndex >= 0)
                    {
                        // The combo index is cast straight back to the enum. This is read only
                        // when exporting, and it falls back to KeepAndOverwrite when nothing is
                        // selected.
                        _printerMessagesOperation = (PrinterMessagesOperationEnum)printerMessageOperationComboBox.SelectedIndex;
                    }
                    else
                    {
                        _printerMessagesOperation = PrinterMessagesOperationEnum.KeepAndOverwrite;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                    dataIdListView.Focus();
                }
            }

            return false;
        }

        private void dataIdListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int column = -1;
            if (e != null)
            {
                // Add 1 because column 0 has no sign. A second click on the same column flips the
                // sign: 1 becomes -1, then 1 again.
                column = e.Column + 1;
                if (_lastClickedColumn == column || _lastClickedColumn == -column) _lastClickedColumn = -_lastClickedColumn;
                else _lastClickedColumn = column;
            }

            Host.Settings.SetFormListViewSortColumn(Name, dataIdListView.Name, _lastClickedColumn);

            SortDataIDList();
        }

        private void SortDataIDList()
        {
            // Load the saved sort on first use only. After that, _lastClickedColumn holds the
            // current state.
            if (_lastClickedColumn == int.MaxValue)
            {
                _lastClickedColumn = Host.Settings.GetFormListViewSortColumn(Name, dataIdListView.Name);
            }

            int absoulteClickedColumnNo = Math.Abs(_lastClickedColumn);
            // A saved value that is 0 or out of range leaves the list unsorted.
            if (absoulteClickedColumnNo >= 1 && absoulteClickedColumnNo <= dataIdListView.Columns.Count)
            {
                bool increasing = (_lastClickedColumn > 0);
                dataIdListView.ListViewItemSorter = new DataIdListItemComparer(absoulteClickedColumnNo - 1, increasing);

                // Do this after ListViewItemSorter() is called
                User32Api.SetListViewSortOrder(dataIdListView, absoulteClickedColumnNo - 1, increasing ? SortOrder.Ascending : SortOrder.Descending);
            }
        }
        #endregion Controller

        #region IDataSelectorUI Members
        /// <summary>
        /// args is an object array: [0] preselected ids, [1] data id to print, [2] printer
        /// operation. The length is checked before reading [1] and [2], but list and list[0] are
        /// used unchecked.
        /// </summary>
        public void SetData(object args)
        {
            object[] list = args as object[];

            IList<string> dataIdList = list[0] as IList<string>;
            if (dataIdList != null)
            {
                // Ids are appended, not replacing any already held.
                _selectedDataIdList.AddRange(dataIdList);
            }
            if (list.Length > 1)
            {
                _dataIdToPrint = list[1] as String;
            }
            if (list.Length > 2)
            {
                _printerMessagesOperation = (PrinterMessagesOperationEnum)list[2];
            }
        }

        /// <summary>
        /// Same layout as SetData takes: ids, print id, operation.
        /// </summary>
        public Object GetData()
        {
            return new object[] { _selectedDataIdList, _dataIdToPrint, _printerMessagesOperation };
        }

        /// <summary>
        /// args: [0] DatabaseServerSetting, [1] export flag, [2] export mode, [3] target printers.
        /// Without a server setting, the list stays empty.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                _serverSetting = args[0] as DatabaseServerSetting;
                if (args.Length > 1) _exportToUSB = (bool)args[1];
                if (args.Length > 2) _exportMode = (MessageExportModeEnum)args[2];
                if (args.Length > 3) _targetPrinters = args[3] as IList<PrinterModel>;
            }

            if (ShowDialog(parent) == DialogResult.OK)
            {
                return true;
            }

            return false;
        }
        #endregion IDataSelectorUI Members

        #region DataIdListItemComparer class
        /// -------- -------------------------------------------------------------
        /// <summary>
        /// Used for sorting a ListView by a column
        /// </summary>
        /// -------- -------------------------------------------------------------
        public class DataIdListItemComparer : IComparer
        {
            private int col;
            private bool _increasing;
            /// -------- -------------------------------------------------------------
            /// <summary>
            /// Simple Comparer class for two ListViewItems
            /// </summary>
            /// -------- -------------------------------------------------------------
            public DataIdListItemComparer()
            {
                col = 0;
                _increasing = true;
            }

            /// -------- -------------------------------------------------------------
            /// <summary>
            /// Constructs a Comparer to compare two ListViewItems based on a column
            /// </summary>
            /// <param name="column">The column # to compare by</param>
            /// -------- -------------------------------------------------------------
            public DataIdListItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }

            /// -------- -------------------------------------------------------------
            /// <summary>
            /// This function is called by the .NET Framework's sort calls
            /// and used to determine how a comparison between two ListViewItems is done
            /// </summary>
            /// <param name="x">ListViewItem #1 to compare</param>
            /// <param name="y">ListViewItem #2 to compare</param>
            /// <returns>An integer with the sort order (-1,0,1) of the two ListViewItems</returns>
            /// -------- -------------------------------------------------------------
            public int Compare(object x, object y)
            {
                ListViewItem listItemX = (ListViewItem)x;
                ListViewItem listItemY = (ListViewItem)y;
                int result = 0;
                try
                {
                    if (listItemX != null && listItemY != null)	//just in case
                    {
                        // Case-insensitive text compare on the chosen column. Descending order
                        // negates the result.
                        result = string.Compare(listItemX.SubItems[col].Text, listItemY.SubItems[col].Text, true);	//case insensitive compare
                    }
                }
                catch
                {
                }

                // Comparison errors leave result at 0, so those items count as equal.
                if (!_increasing) result = -result;

                return result;
            }
        }
        #endregion DataIdListItemComparer class
    }
}

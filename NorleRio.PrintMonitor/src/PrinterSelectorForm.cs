/*
 * A modal dialog that lists the printers of a PrinterManager with check boxes and returns the
 * checked ones. SelectDataUI takes its settings from positional arguments and shows the form. On
 * Load, InitializeUI fills the list: LoadPrinterList adds an item per printer through AddPrinter,
 * and UpdatePrinterItemData fills in its cells and status icon. In same-DPI mode, the first check
 * removes printers with another DPI and the last uncheck restores them. OK runs GetUIData, which
 * copies the checked printers into _selectedPrinters and checks the minimum count; GetData then
 * hands that list to the caller.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    public partial class PrinterSelectorForm : FormBase, IDataSelectorUI
    {
        /// <summary>
        /// These indices follow the column order given to printersListView in the designer. Each
        /// one is also the sub-item index of that column, and sub-item 0 is the item's own text.
        /// </summary>
        private const int StatusIconColumnIndex = 0;
        private const int PrinterNameColumnIndex = StatusIconColumnIndex + 1;
        private const int PrinterSerialNoColumnIndex = PrinterNameColumnIndex + 1;
        private const int PrinterTypeColumnIndex = PrinterSerialNoColumnIndex + 1;
        private const int PrinterDpiColumnIndex = PrinterTypeColumnIndex + 1;
        private const int PrinterHeadsColumnIndex = PrinterDpiColumnIndex + 1;
        private const int PrinterJetsColumnIndex = PrinterHeadsColumnIndex + 1;
        private const int IpAddressColumnIndex = PrinterJetsColumnIndex + 1;
        private const int MacAddressColumnIndex = IpAddressColumnIndex + 1;

        /// <summary>
        /// Set only from args[0] in SelectDataUI. If it is null, Load returns early and the list
        /// stays empty.
        /// </summary>
        private PrinterManager _printerManager;
        /// <summary>
        /// GetUIData rejects fewer checked printers than this. A value of 0 or less turns the check
        /// off, although OK still needs one checked item to be enabled.
        /// </summary>
        private int _minPrinterCount = 1;
        /// <summary>
        /// The same list instance is refilled by GetCheckedPrinters on every OK and is the one
        /// GetData hands out.
        /// </summary>
        private List<PrinterModel> _selectedPrinters = new List<NorleRio.PrintMonitor.Model.PrinterModel>();
        private bool _sameDpiOnly;

        public PrinterSelectorForm()
        {
            InitializeComponent();

            GeneralUtility.SetControlDoubleBuffered(printersListView);
        }

        private void PrinterSelectorForm_Load(object sender, EventArgs e)
        {
            GeneralUtility.SetControlDoubleBuffered(printersListView);
            
            // When the host language changes, only the column headers are re-read from resources
            // (see Host_LanguageChangedEventHandler).
            Model.Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);
            
            // Without a manager there is nothing to list, so button text and list loading are
            // skipped.
            if (_printerManager == null)
            {
                return;
            }

            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            InitializeUI();
        }

        private void PrinterSelectorForm_ClientSizeChanged(object sender, EventArgs e)
        {
            // Column resizing is skipped while the list is hidden.
            if (printersListView.Visible)
            {
                GeneralUtility.AutoResizeListViewColumns(printersListView, 1);
            }
        }

        private void printersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // if sameDPIOnly is set to true, we will only allow checking
            // printers with the same dpi. so by checking the first printer
            // we update the list view to show only printers with the dpi of
            // the first checked item and hide others. and when the last checked
            // printer is unchecked, we must show all printers again.
            if (_sameDpiOnly)
            {
                // CheckedItems already includes this change, so a count of 1 together with
                // e.Item.Checked means this is the first printer checked.
                int checkedItemCount = printersListView.CheckedItems.Count;
                
                if (e.Item.Checked && checkedItemCount == 1)
                {
                    UpdatePrinterListByDPI(e.Item);
                }
                else if (checkedItemCount == 0)
                {
                    // Only an uncheck can bring the count to 0. LoadPrinterList puts back the
                    // printers removed by the DPI filter and keeps e.Item selected.
                    LoadPrinterList(e.Item);
                }
            }

            UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // On failure GetUIData has already shown the error, and the dialog stays open.
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            // A new manager reads the form's resources in the current UI culture. Button text and
            // the title label are not refreshed here.
            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());

            resources.ApplyResources(this.headsColumn, "headsColumn");
            resources.ApplyResources(this.ipColumn, "ipColumn");
            resources.ApplyResources(this.jetsColumn, "jetsColumn");
            resources.ApplyResources(this.macColumn, "macColumn");
            resources.ApplyResources(this.printerColumn, "printerColumn");
            resources.ApplyResources(this.serialNoColumn, "serialNoColumn");
            resources.ApplyResources(this.statusIconColumn, "statusIconColumn");
            resources.ApplyResources(this.dpiColumn, "dpiColumn");
            resources.ApplyResources(this.typeColumn, "typeColumn");
            
            resources.ReleaseAllResources();
        }
        
        /// <summary>
        /// Rebuilds the list from scratch, with no item to select, then sizes the columns and sets
        /// the OK state.
        /// </summary>
        private void InitializeUI()
        {
            printersListView.Items.Clear();

            LoadPrinterList(null);

            GeneralUtility.AutoResizeListViewColumns(printersListView, 1);

            UpdateControlStatus();
        }

        /// <summary>
        /// Adds only printers that have no item yet, inserting each one at its index in the
        /// manager. Example: the manager holds [A,B,C] and the list holds only [B]. A is inserted
        /// at 0, giving [A,B]; B is found and skipped; C is inserted at 2, giving [A,B,C]. This
        /// restores the manager order as long as the remaining items were already in that order.
        /// </summary>
        private void LoadPrinterList(ListViewItem selectedItem)
        {
            for (int i = 0; i < _printerManager.Printers.Count; ++i)
            {
                PrinterModel printer = _printerManager.Printers[i];
                ListViewItem printerItem = GetPrinterItem(printer);
                if (printerItem == null)
                {
                    AddPrinter(printer, i);
                }
            }

            SelectPrinterItem(selectedItem);
        }

        /// <summary>
        /// DPI is compared as the cell text. The loop runs from the end so that RemoveAt does not
        /// shift items not yet visited. The selected item always matches itself and so stays in the
        /// list.
        /// </summary>
        private void UpdatePrinterListByDPI(ListViewItem selectedItem)
        {
            string selectedDPI = selectedItem.SubItems[PrinterDpiColumnIndex].Text;
            for (int i = printersListView.Items.Count - 1; i >= 0; --i)
            {
                if (printersListView.Items[i].SubItems[PrinterDpiColumnIndex].Text != selectedDPI)
                {
                    // remove the printer from list because of difference in DPI
                    printersListView.Items.RemoveAt(i);
                }
            }

            SelectPrinterItem(selectedItem);
        }

        /// <summary>
        /// A null item is ignored. Otherwise the item is scrolled into view and its index is added
        /// to the selection if it is not already there.
        /// </summary>
        private void SelectPrinterItem(ListViewItem selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.EnsureVisible();

                if (!printersListView.SelectedIndices.Contains(selectedItem.Index))
                {
                    printersListView.SelectedIndices.Add(selectedItem.Index);
                }
            }
        }

        /// <summary>
        /// A linear search that matches each item's Tag against the printer with ==. It returns
        /// null when no item holds that printer.
        /// </summary>
        private ListViewItem GetPrinterItem(PrinterModel printer)
        {
            foreach (ListViewItem printerItem in printersListView.Items)
            {
                if (printer == printerItem.Tag as PrinterModel)
                {
                    return printerItem;
                }
            }

            return null;
        }

        /// <summary>
        /// A null printer adds nothing. The item is padded with empty sub-items up to the column
        /// count so that every column index is valid. A negative index appends the item. The item
        /// is inserted before its data is filled so that EnsureVisible inside UpdatePrinterItemData
        /// acts on an item that is already in the list.
        /// </summary>
        private void AddPrinter(PrinterModel item, int index)
        {
            if (item != null)
            {
                ListViewItem itemData = new ListViewItem(item.SerialNo, 0);
                while (itemData.SubItems.Count < printersListView.Columns.Count)
                {
                    itemData.SubItems.Add(string.Empty);
                }
                itemData.Tag = item;
                if (index >= 0)
                {
                    printersListView.Items.Insert(index, itemData);
                }
                else
                {
                    printersListView.Items.Add(itemData);
                }
                UpdatePrinterItemData(itemData, item);
            }
        }

        private void UpdatePrinterItemData(ListViewItem printerItem, PrinterModel printer)
        {
            // The serial number passed to the constructor is cleared here, because column 0 shows
            // only the icon.
            printerItem.Text = string.Empty; // status icon column
            // A missing pretty name shows as empty text and a missing printer type shows as "?".
            // The IP cell is blank for virtual printers, which makes them sort as 0.0.0.0.
            printerItem.SubItems[PrinterNameColumnIndex].Text = printer.PrettyName != null ? printer.PrettyName : "";
            printerItem.SubItems[PrinterTypeColumnIndex].Text = printer.PrinterType != null ? printer.PrinterType.Id : "?";
            printerItem.SubItems[PrinterSerialNoColumnIndex].Text = printer.SerialNo;
            printerItem.SubItems[PrinterHeadsColumnIndex].Text = printer.Heads.ToString();
            printerItem.SubItems[PrinterJetsColumnIndex].Text = printer.PrintheadType.Jets.ToString();
            printerItem.SubItems[PrinterDpiColumnIndex].Text = printer.Dpi;
            printerItem.SubItems[IpAddressColumnIndex].Text = printer.IsVirtual ? string.Empty : printer.IP;
            printerItem.SubItems[MacAddressColumnIndex].Text = printer.MacAddress;

            // Precedence is virtual first, then a live connection, then detection on the network,
            // then offline. The keys match names set on printerStatusImageList.
            string iconKey = "offline";
            if(printer.IsVirtual)
            {
				iconKey = "virtual";
            }
            else if (printer.IsConnected())
            {
                iconKey = "connected";
            }
            else if (PrinterDetector.IsPrinterOnline(printer.SerialNo))
            {
                iconKey = "connected";
            }
            else
            {
                iconKey = "offline";
            }
            printerItem.ImageKey = iconKey;

            printerItem.EnsureVisible();
        }

        /// <summary>
        /// Orders list items by one column, given as a 0-based sub-item index, and reverses the
        /// result for descending order. The parameterless constructor sorts ascending by status
        /// icon.
        /// </summary>
        private class PrinterListItemComparer : IComparer
        {
            private int col;
            private bool _increasing;

            public PrinterListItemComparer()
            {
                col = StatusIconColumnIndex;
                _increasing = true;
            }

            public PrinterListItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }

            public int Compare(Object x, Object y)
            {
                // If either side is null, the two compare as equal.
                if (x == null || y == null) return 0;

                int result = 0;

                if (col == StatusIconColumnIndex)
                {
                    // The status column sorts by icon key name, not by sub-item text.
                    result = string.Compare(((ListViewItem)x).ImageKey, ((ListViewItem)y).ImageKey);
                }
                else if (col == PrinterNameColumnIndex || col == PrinterTypeColumnIndex || col == PrinterSerialNoColumnIndex || col == MacAddressColumnIndex)
                {
                    // Text columns are compared ignoring case.
                    result = string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text, true);
                }
                else if (col == IpAddressColumnIndex)
                {
                    string strIP1 = ((ListViewItem)x).SubItems[col].Text;
                    string strIP2 = ((ListViewItem)y).SubItems[col].Text;

                    if (!GeneralUtility.IsValidIpAddress(strIP1)) strIP1 = "0.0.0.0";
                    if (!GeneralUtility.IsValidIpAddress(strIP2)) strIP2 = "0.0.0.0";

                    UInt32 ip1 = GeneralUtility.InternetStringToNumber(strIP1);
                    UInt32 ip2 = GeneralUtility.InternetStringToNumber(strIP2);

                    result = ip1.CompareTo(ip2);
                }
                else if (col == PrinterHeadsColumnIndex || col == PrinterJetsColumnIndex)
                {
                    int n1 = 0;
                    int n2 = 0;

                    // If the text does not parse, TryParse leaves 0, so non-numeric cells sort as
                    // zero.
                    int.TryParse(((ListViewItem)x).SubItems[col].Text, out n1);
                    int.TryParse(((ListViewItem)y).SubItems[col].Text, out n2);

                    // Columns not handled above, such as DPI, leave the result at 0 and compare as
                    // equal.
                    result = n1.CompareTo(n2);
                }

                if (!_increasing) result = -result;

                return result;
            }
        }

        /// <summary>
        /// Holds the last sorted column as a 1-based number, with the sign giving the direction:
        /// positive means ascending. The 1-based form lets column 0 carry a sign. The value
        /// int.MaxValue means no sort has been chosen yet; with a null e it fails the range check
        /// below, so nothing happens.
        /// </summary>
        private int _lastClickedColumn = int.MaxValue;
        private void printersListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int clickCol = -1;
            if (e != null)
            {
                // to make its 1 based
                clickCol = e.Column + 1;

                // Clicking the same column again flips the sign. Example: clicking column 2 stores
                // 3 (ascending), clicking it again stores -3 (descending), and clicking column 4
                // stores 5 (ascending).
                if (_lastClickedColumn == clickCol || _lastClickedColumn == -clickCol)
                {
                    _lastClickedColumn = -_lastClickedColumn;
                }
                else
                {
                    _lastClickedColumn = clickCol;
                }
            }

            clickCol = Math.Abs(_lastClickedColumn);

            // Accepts 1-based numbers from 1 up to the column count only.
            if (clickCol >= StatusIconColumnIndex + 1 && clickCol <= printersListView.Columns.Count)
            {
                bool increasing = _lastClickedColumn > 0;

                // Assigning a new sorter makes the ListView sort again at once.
                printersListView.ListViewItemSorter = new PrinterListItemComparer(clickCol - 1, increasing);

                User32Api.SetListViewSortOrder(printersListView, clickCol - 1, increasing ? SortOrder.Ascending : SortOrder.Descending);
            }
        }
        
        /// <summary>
        /// Clears the given list first, then adds the Tag of each checked item in display order.
        /// </summary>
        private void GetCheckedPrinters(List<PrinterModel> printers)
        {
            printers.Clear();
            
            foreach (ListViewItem item in printersListView.Items)
            {
                if (item.Checked)
                {
                    PrinterModel printer = item.Tag as PrinterModel;
                    printers.Add(printer);
                }
            }
        }

        /// <summary>
        /// A failed check is raised as an exception and handled by the catch block. The catch shows
        /// the message and moves focus to the offending control. The method returns true only when
        /// enough printers are checked.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            string strErrorMessage;
            Control ctrlWithError = null;

            try
            {
                GetCheckedPrinters(_selectedPrinters);
                if (_minPrinterCount > 0)
                {
                    if (_selectedPrinters.Count < _minPrinterCount)
                    {
                        ctrlWithError = printersListView;

                        // The resource text is formatted with the minimum count as argument 0.
                        strErrorMessage = ThisUtils.GetResourceString("PRINTERSELECTOR_NOTENOUGHPRINTERSELECTED", _minPrinterCount);
                        throw new Exception(strErrorMessage);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ex.Message, null);

                if (ctrlWithError != null)
                {
                    ctrlWithError.Focus();
                }

                return false;
            }
        }

        private void UpdateControlStatus()
        {
            // OK is enabled by any single check. The minimum count is only enforced when OK is
            // pressed.
            okButton.Enabled = printersListView.CheckedItems.Count > 0;
        }

        #region IDataSelectorUI Members

        /// <summary>
        /// Ignores its argument; the initial state comes from SelectDataUI.
        /// </summary>
        public void SetData(object data)
        {
        }

        public object GetData()
        {
            // The list is wrapped as element 0 of an object array.
            return new object[] { _selectedPrinters };
        }

        /// <summary>
        /// Positional arguments: args[0] is the PrinterManager, args[1] an int minimum count,
        /// args[2] the window caption, args[3] the title label text, and args[4] a bool for
        /// same-DPI mode. Only args[0] is required. The int and bool casts throw if a value of
        /// another type is passed. The method returns true only when the dialog closed with OK.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            _printerManager = args[0] as PrinterManager;
            if (args.Length > 1)
            {
                _minPrinterCount = (int)args[1];
            }

            if (args.Length > 2)
            {
                this.Text = args[2] as string;
            }

            if (args.Length > 3)
            {
                titleLabel.Text = args[3] as string;
            }

            if (args.Length > 4)
            {
                _sameDpiOnly = (bool)args[4];
            }

            DialogResult result = ShowDialog(parent);

            Close();

            return result == DialogResult.OK;
        }

        #endregion
    }
}

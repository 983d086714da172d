/*
 * Runs a dialog that builds a checkable list of printers, first from the copies given to SetData
 * and then from network searches, and returns the checked ones. The caller calls SetData, then
 * SelectDataUI, which stores the two managers and shows the form, and then GetData. Load lists the
 * copies already checked. A search adds its results through AddOrUpdatePrinter, keyed on serial
 * number, and re-applies the current sort. OK rebuilds _selectedPrinters from the checked rows, so
 * the same list carries both the input and the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// Add printer: locates the printers on the network and lists those not registered yet; the
    /// checked ones are returned by GetData as a one-element array holding the list.
    /// </summary>
    public partial class PrinterRegisterForm : FormBase, IDataSelectorUI
    {
        /// <summary>
        /// Sub-item indexes used both to fill each row and by the comparer to choose IP, numeric or
        /// text ordering. Index 0 is the row's own text, left empty, with the status icon beside
        /// it.
        /// </summary>
        private const int StatusIconColumnIndex = 0;
        private const int PrinterNameColumnIndex = 1;
        private const int PrinterTypeColumnIndex = 2;
        private const int PrinterSerialNoColumnIndex = 3;
        private const int PrinterHeadsColumnIndex = 4;
        private const int PrinterJetsColumnIndex = 5;
        private const int IpAddressColumnIndex = 6;
        private const int MacAddressColumnIndex = 7;

        /// <summary>
        /// Holds the copies made by SetData until Load lists them, then is rebuilt from the checked
        /// rows by GetUIData.
        /// </summary>
        private List<PrinterModel> _selectedPrinters = new List<PrinterModel>();

        private PrinterManager _printerManager;
        private PrinterTypeManager _printerTypeManager;

        /// <summary>
        /// Starts outside the 1..column-count range, so no sorter is set until a header is clicked.
        /// Re-applying the sort with a null argument does nothing before then.
        /// </summary>
        private int _lastClickedColumn = int.MaxValue;

        public PrinterRegisterForm()
        {
            InitializeComponent();
            GeneralUtility.SetControlDoubleBuffered(printersListView);
        }

        private void PrinterRegisterForm_Load(object sender, EventArgs e)
        {
            // _printerManager is null when SelectDataUI was not called or its first argument was
            // not a PrinterManager; the list then stays as designed.
            if (_printerManager == null)
                return;

            printersListView.Items.Clear();
            foreach (PrinterModel printer in _selectedPrinters)
            {
                AddOrUpdatePrinter(printer);
            }
            // Every row at this point came from SetData, so all of them start as already chosen.
            foreach (ListViewItem item in printersListView.Items)
            {
                item.Checked = true;
            }
            // OK starts enabled only when at least one printer was passed in.
            UpdateControlStatus();
        }

        private void PrinterRegisterForm_ClientSizeChanged(object sender, EventArgs e)
        {
            if (printersListView.Visible)
            {
                GeneralUtility.AutoResizeListViewColumns(printersListView, PrinterNameColumnIndex);
            }
        }

        private void printersListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void locatePrinterButton_Click(object sender, EventArgs e)
        {
            // Returns before searching when no network adapter is available.
            if (!PrinterDetectorProgressMonitorForm.IsNICAvailable(this, true))
                return;

            List<PrinterDetectData> list;
            Cursor = Cursors.WaitCursor;
            try
            {
                // All printers found, registered or not, by the search the settings choose
                // (multicast or IP range).
                list = new List<PrinterDetectData>(_printerManager.UpdateOnlinePrintersIPAddress(false));
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // Printers already registered, and replies that name no known printer type, are not
            // listed.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // Registration is matched by serial number through the manager. Iterating
                // backwards keeps the indexes valid while removing.
                if (list[i].IsInvalidPrinter || _printerManager.GetItem(list[i].Printer.SerialNo) != null)
                {
                    list.RemoveAt(i);
                }
            }

            if (list.Count == 0)
            {
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("PRINTERREGISTER_NOPRINTERFOUND"));
                return;
            }

            foreach (PrinterDetectData data in list)
            {
                PrinterModel item = new PrinterModel();
                item.CopyWithoutConfiguration(data.Printer);
                ListViewItem listItem = AddOrUpdatePrinter(item);
                // A found printer whose serial is already listed replaces that row's data and is
                // checked again, even if the user had unchecked it.
                listItem.Checked = true;
            }
            // Passing null re-applies the current sort without flipping its direction.
            printersListView_ColumnClick(printersListView, null);
        }

        private ListViewItem GetPrinter(string serialNo)
        {
            foreach (ListViewItem item in printersListView.Items)
            {
                PrinterModel printer = item.Tag as PrinterModel;
                // Serials compare ignoring case, so "ab12" and "AB12" share one row. Rows whose
                // Tag is not a PrinterModel are skipped.
                if (printer != null && printer.SerialNo.Equals(serialNo, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// A located printer replaces the row with the same serial number instead of being added
        /// twice.
        /// </summary>
        private ListViewItem AddOrUpdatePrinter(PrinterModel printer)
        {
            ListViewItem printerItem = GetPrinter(printer.SerialNo);
            if (printerItem == null)
            {
                printerItem = new ListViewItem(string.Empty);
                // Pads the new row with empty sub-items up to the column count, so the indexed
                // assignments below stay in range.
                while (printerItem.SubItems.Count < printersListView.Columns.Count)
                    printerItem.SubItems.Add(string.Empty);
                printersListView.Items.Add(printerItem);
            }
            printerItem.Tag = printer;

            printerItem.SubItems[PrinterNameColumnIndex].Text = printer.PrettyName;
            printerItem.SubItems[PrinterTypeColumnIndex].Text = printer.PrinterType != null ? printer.PrinterType.Id : string.Empty;
            printerItem.SubItems[PrinterSerialNoColumnIndex].Text = printer.SerialNo;
            printerItem.SubItems[PrinterHeadsColumnIndex].Text = printer.Heads.ToString();
            printerItem.SubItems[PrinterJetsColumnIndex].Text = printer.PrintheadType != null ? printer.PrintheadType.Jets.ToString() : string.Empty;
            printerItem.SubItems[IpAddressColumnIndex].Text = printer.IP;
            printerItem.SubItems[MacAddressColumnIndex].Text = printer.MacAddress;
            printerItem.ImageKey = "onlinePrinter";

            GeneralUtility.AutoResizeListViewColumns(printersListView, PrinterNameColumnIndex);
            return printerItem;
        }

        private bool GetUIData(bool displayError)
        {
            // Cleared first so that repeated OK clicks do not add the same printers twice.
            _selectedPrinters.Clear();
            foreach (ListViewItem item in printersListView.Items)
            {
                if (item.Checked)
                {
                    _selectedPrinters.Add(item.Tag as PrinterModel);
                }
            }

            // Returning false keeps the dialog open. With displayError the user is told and focus
            // goes back to the list.
            if (_selectedPrinters.Count == 0)
            {
                if (displayError)
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("PRINTERREGISTER_NOPRINTERSELECTED"));
                    printersListView.Focus();
                }
                return false;
            }
            return true;
        }

        private void UpdateControlStatus()
        {
            okButton.Enabled = printersListView.CheckedItems.Count > 0;
        }

        /// <summary>
        /// _lastClickedColumn holds the column index plus one, its sign giving the direction; a
        /// second click on the same column reverses it.
        /// </summary>
        private void printersListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e != null)
            {
                // Storing the index plus one gives column 0 a signed form. For example, clicking
                // column 0 stores 1, clicking it again stores -1 (descending), and clicking column
                // 3 then stores 4.
                int column = e.Column + 1;
                if (_lastClickedColumn == column || _lastClickedColumn == -column)
                    _lastClickedColumn = -_lastClickedColumn;
                else
                    _lastClickedColumn = column;
            }
            int result = Math.Abs(_lastClickedColumn);
            // Rejects the initial int.MaxValue and any value beyond the current column count.
            if (result >= 1 && result <= printersListView.Columns.Count)
            {
                bool isAscending = _lastClickedColumn > 0;
                // Assigning a new sorter makes the ListView sort its items at once.
                printersListView.ListViewItemSorter = new PrinterListItemComparer(result - 1, isAscending);
            }
        }

        #region IDataSelectorUI Members

        /// <summary>
        /// Printers to list at start (copies); null lists none.
        /// </summary>
        public void SetData(object data)
        {
            _selectedPrinters.Clear();
            List<PrinterModel> printers = data as List<PrinterModel>;
            if (printers != null)
            {
                foreach (PrinterModel p in printers)
                {
                    // New objects are added, so nothing done in the dialog changes the caller's
                    // printers.
                    PrinterModel printer = new PrinterModel();
                    printer.CopyWithoutConfiguration(p);
                    _selectedPrinters.Add(printer);
                }
            }
        }

        public object GetData()
        {
            // Wraps a new list, so later changes to _selectedPrinters do not reach the array the
            // caller holds.
            return new object[] { new List<PrinterModel>(_selectedPrinters) };
        }

        /// <summary>
        /// args[0] is the PrinterManager, args[1] the PrinterTypeManager.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            // Fewer than two arguments throws here; an argument of another type leaves its field
            // null.
            _printerManager = args[0] as PrinterManager;
            _printerTypeManager = args[1] as PrinterTypeManager;

            DialogResult dr = base.ShowDialog(parent);
            Close();
            // Only the OK path sets DialogResult.OK; any other way of closing returns false.
            return dr == DialogResult.OK;
        }

        #endregion

        private class PrinterListItemComparer : IComparer
        {
            private int _column;
            private bool _increasing;

            public PrinterListItemComparer(int column, bool increasing)
            {
                _column = column;
                _increasing = increasing;
            }

            /// <summary>
            /// IPs compare as numbers (an invalid one as 0.0.0.0), heads and jets as numbers,
            /// other columns as text.
            /// </summary>
            public int Compare(object x, object y)
            {
                string textX = ((ListViewItem)x).SubItems[_column].Text;
                string textY = ((ListViewItem)y).SubItems[_column].Text;
                int result;
                if (_column == IpAddressColumnIndex)
                {
                    uint ipX = GeneralUtility.IsValidIpAddress(textX) ? GeneralUtility.InternetStringToNumber(textX) : 0;
                    uint ipY = GeneralUtility.IsValidIpAddress(textY) ? GeneralUtility.InternetStringToNumber(textY) : 0;
                    result = ipX.CompareTo(ipY);
                }
                else if (_column == PrinterHeadsColumnIndex || _column == PrinterJetsColumnIndex)
                {
                    int numX, numY;
                    // A failed parse leaves 0, so empty jets text, used when there is no printhead
                    // type, sorts as 0.
                    int.TryParse(textX, out numX);
                    int.TryParse(textY, out numY);
                    result = numX.CompareTo(numY);
                }
                else
                {
                    // The true argument makes the comparison ignore case.
                    result = string.Compare(textX, textY, true);
                }
                // Negating the result reverses every ordering for a descending sort.
                return _increasing ? result : -result;
            }
        }
    }
}

/*
 * Shows a modal dialog that lists the `.orion` message files in a folder, so the operator can tick
 * which ones to import and choose whether to clear the printer's messages. A caller calls
 * `SelectDataUI` with the folder, the names already on the printer and an optional size.
 * `ShowDialog` then raises `Load`, which fills the list. OK copies the ticked files' full paths
 * and the checkbox state into fields, and `GetData` returns them afterwards. Clicking a column
 * header sorts the rows with `MessageListViewItemComparer`, which reads the typed values that
 * loading stored in each row's sub-item `Tag`s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class ImportMessagesSelectorForm : NorleRio.Orion.UI.OrionFormBase, IDataSelectorUI
    {
        #region message list item comparer

        /// <summary>
        /// Orders rows by the `Checked` state for the check column, by the `long` Tag for size, by
        /// the `DateTime` Tag for time, and by sub-item text for other columns. Size and time
        /// therefore need the Tags set in `LoadMessageFilesToListView`; the cast fails on a row
        /// that lacks them.
        /// </summary>
        internal class MessageListViewItemComparer : IComparer
        {
            private int col;
            private bool _increasing;

            public MessageListViewItemComparer()
            {
                col = 0;
                _increasing = true;
            }

            public MessageListViewItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }

            public int Compare(object x, object y)
            {
                // A null on either side counts as equal instead of throwing.
                if (x == null || y == null) return 0;

                int result = 0;
                if (col == ImportMessagesSelectorForm.CheckColumnIndex)
                    result = ((ListViewItem)x).Checked.CompareTo(((ListViewItem)y).Checked);
                else if (col == ImportMessagesSelectorForm.FileSizeColumnIndex) //File Size
                    result = ((long)((ListViewItem)x).SubItems[col].Tag).CompareTo((long)((ListViewItem)y).SubItems[col].Tag);
                else if (col == ImportMessagesSelectorForm.DatetimeColumnIndex) //Last Update Time
                    result = ((DateTime)((ListViewItem)x).SubItems[col].Tag).CompareTo((DateTime)((ListViewItem)y).SubItems[col].Tag);
                else
                    result = ((ListViewItem)x).SubItems[col].Text.CompareTo(((ListViewItem)y).SubItems[col].Text);

                // Negating the result reverses every comparison, which gives descending order
                // without a second comparer.
                if (!_increasing) result = -result;
                return result;
            }
        }

        #endregion

        /// <summary>
        /// These indices must match the order in which `InitializeComponent` adds the columns:
        /// Check, FileName, UpdateTime, FileSize, Existing.
        /// </summary>
        private const int CheckColumnIndex = 0;
        private const int MessageNameColumnIndex = 1;
        private const int DatetimeColumnIndex = 2;
        private const int FileSizeColumnIndex = 3;
        private const int ExistingColumnIndex = 4;

        #region ctor
        public ImportMessagesSelectorForm()
        {
            InitializeComponent();
        }
        #endregion

        #region properties

        /// <summary>
        /// Set by `SelectDataUI` before the dialog is shown and read by the `Load` handler. It is
        /// joined to `option.xml` with no separator, so it needs a trailing separator for the
        /// option file to be found.
        /// </summary>
        private string _usbPrinterMessageFolder = string.Empty;
        private IList<string> _existingMessageNames = null;
        /// <summary>
        /// The same list instance is returned by `GetData`; `GetUIData` clears and refills it on
        /// each OK.
        /// </summary>
        private List<string> _selectedMessages = new List<string>();
        private bool _clearPrinterMessages = false;

        /// <summary>
        /// Holds the sort state as a one-based column index whose sign gives the direction:
        /// positive is ascending, negative is descending. `Int32.MaxValue` means nothing has been
        /// sorted yet, and it fails the range check in the click handler.
        /// </summary>
        private int _lastClickedColumn = Int32.MaxValue;

        #endregion

        #region form load
        private void ImportMessagesSelectorForm_Load(object sender, EventArgs e)
        {
            GeneralUtility.SetControlDoubleBuffered(messageListView);
            LoadMessageFilesToListView(_usbPrinterMessageFolder);
        }
        #endregion

        #region event handler

        /// <summary>
        /// Example: clicking column 2 first stores 3 (ascending). Clicking it again finds 3 and
        /// stores -3 (descending), and a third click flips it back to 3. Indices are one-based so
        /// that column 0 can still carry a sign. A null `e` leaves the state alone and reapplies
        /// the current sort.
        /// </summary>
        private void messageListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int oldSortingColumn = -1;
            if (e != null)
            {
                oldSortingColumn = e.Column + 1;
                if (_lastClickedColumn == oldSortingColumn || _lastClickedColumn == -oldSortingColumn)
                    _lastClickedColumn = -_lastClickedColumn;
                else
                    _lastClickedColumn = oldSortingColumn;
            }

            oldSortingColumn = Math.Abs(_lastClickedColumn);

            // Skips sorting while no column has been clicked, because `MaxValue` is out of range.
            if ((oldSortingColumn >= 1) && (oldSortingColumn <= messageListView.Columns.Count))
            {
                bool ascending = _lastClickedColumn > 0;
                messageListView.ListViewItemSorter = new MessageListViewItemComparer(oldSortingColumn - 1, ascending);
                User32Api.SetListViewSortOrder(messageListView, oldSortingColumn - 1, ascending ? SortOrder.Ascending : SortOrder.Descending);
            }
        }

        private void messageListView_SizeChanged(object sender, EventArgs e)
        {
            if (sender == messageListView)
            {
                UpdateMessageListViewColumnsWidth();
            }
        }

        /// <summary>
        /// Ctrl+A ticks every row, the same as Select All. `Handled` keeps the key from being
        /// processed further.
        /// </summary>
        private void messageListView_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.A) && (e.Modifiers == Keys.Control))
            {
                selectAllButton_Click(this, null);
                e.Handled = true;
            }
        }

        private void selectAllButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in messageListView.Items)
            {
                item.Checked = true;
            }
        }

        private void selectNoneButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in messageListView.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// The dialog closes only when `GetUIData` succeeds; with nothing ticked it shows an error
        /// and stays open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Compares the file name without its extension to each name from the caller, ignoring
        /// case. `_existingMessageNames` must be non-null; `SelectDataUI` replaces null with an
        /// empty array.
        /// </summary>
        private bool MessageExistsOnPrinter(string messageFile)
        {
            string messageName = Path.GetFileNameWithoutExtension(messageFile);
            foreach (string existingName in _existingMessageNames)
            {
                if (messageName.Equals(existingName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The name column takes whatever width the other columns leave. Example: client width 600
        /// with the others at 40+120+80+60 = 300 leaves 600-300-20 = 280. Any result under 50 is
        /// raised to 50.
        /// </summary>
        private void UpdateMessageListViewColumnsWidth()
        {
            int remainWidth = messageListView.ClientSize.Width;
            for (int i = 0; i < messageListView.Columns.Count; i++)
            {
                if (i == MessageNameColumnIndex) continue;
                remainWidth -= messageListView.Columns[i].Width;
            }
            remainWidth -= 20; //padding

            if (remainWidth < 50) remainWidth = 50;
            messageListView.Columns[MessageNameColumnIndex].Width = remainWidth;
        }


        /// <summary>
        /// Only `.orion` files directly in the folder are returned. A missing folder gives an empty
        /// array, so the list simply shows no rows.
        /// </summary>
        private string[] GetMessageFilesInFolder(string folder)
        {
            string searchPattern = "*.orion";

            if (Directory.Exists(folder))
                return Directory.GetFiles(folder, searchPattern, SearchOption.TopDirectoryOnly);
            else
                return new string[] { }; //prevent error
        }

        /// <summary>
        /// Any failure to read the option file, including a missing file, falls back to
        /// KeepAndOverwrite, and the clear option is then unticked. Only
        /// RemoveAll returns true.
        /// </summary>
        private bool GetClearPrinterMessageOption(string usbPrinterMessageFolder)
        {
            var clearOption = PrinterMessagesOperationEnum.KeepAndOverwrite;
            try
            {
                PropertyList option = new PropertyList();
                string optionFile = usbPrinterMessageFolder + @"option.xml";
                option.Load(optionFile);
                string clearProp = option.GetProperty("Printer Messages Operation", "KeepAndOverwrite");
                // Parsing ignores case; a value that does not parse falls back to
                // `KeepAndOverwrite`.
                if (!Enum.TryParse<PrinterMessagesOperationEnum>(clearProp, true, out clearOption))
                {
                    clearOption = PrinterMessagesOperationEnum.KeepAndOverwrite;
                }
            }
            catch
            {
            }
            return clearOption == PrinterMessagesOperationEnum.RemoveAll;
        }

        /// <summary>
        /// Rebuilds the list from scratch. Zero-length files are skipped, and every row starts
        /// ticked. Each row carries Tags: the full path on the name cell, which `GetUIData`
        /// returns, and the `DateTime` and `long` that the comparer sorts on. The `finally` block
        /// restores the cursor and ends the update even if reading a file throws.
        /// </summary>
        private void LoadMessageFilesToListView(string usbPrinterMessageFolder)
        {
            this.Cursor = Cursors.WaitCursor;
            messageListView.BeginUpdate();
            try
            {
                string[] messages = GetMessageFilesInFolder(usbPrinterMessageFolder);

                // The checkbox starts from the folder's option file, but the operator can change
                // it before pressing OK.
                _clearPrinterMessages = GetClearPrinterMessageOption(usbPrinterMessageFolder);
                clearPrinterMessagesCheckBox.Checked = _clearPrinterMessages;

                messageListView.Items.Clear();
                for (int i = 0; i < messages.Length; i++)
                {
                    FileInfo fi = new FileInfo(messages[i]);
                    if (fi.Length > 0) // ignore empty file
                    {
                        string[] vals = new string[messageListView.Columns.Count];
                        vals[CheckColumnIndex] = string.Empty;
                        vals[MessageNameColumnIndex] = Path.GetFileNameWithoutExtension(fi.Name);
                        vals[FileSizeColumnIndex] = GeneralUtility.GetFileSizeString(fi.Length);
                        vals[DatetimeColumnIndex] = fi.LastWriteTime.ToShortDateString() + " " + fi.LastWriteTime.ToShortTimeString();
                        vals[ExistingColumnIndex] = MessageExistsOnPrinter(fi.Name) ? ThisUtils.GetResourceString("OPERATOR_YES") : string.Empty;

                        ListViewItem lvi = new ListViewItem(vals);
                        lvi.Checked = true;

                        lvi.SubItems[MessageNameColumnIndex].Tag = fi.FullName;
                        lvi.SubItems[DatetimeColumnIndex].Tag = fi.LastWriteTime;
                        lvi.SubItems[FileSizeColumnIndex].Tag = fi.Length; //save actual file size in tag

                        messageListView.Items.Add(lvi);

                    }
                }

                UpdateMessageListViewColumnsWidth();
            }
            finally
            {
                this.Cursor = Cursors.Default;
                messageListView.EndUpdate();
            }
        }

        /// <summary>
        /// Collects the full paths of ticked rows from the name-cell Tags. An empty selection
        /// throws so that it takes the shared catch path, which shows the message only when
        /// `prompt` is true and then returns focus to the list. `_clearPrinterMessages` is updated
        /// only on success.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            Control errorControl = null;
            try
            {
                _selectedMessages.Clear();
                foreach (ListViewItem item in messageListView.Items)
                {
                    if (item.Checked)
                    {
                        _selectedMessages.Add(item.SubItems[MessageNameColumnIndex].Tag as string);
                    }
                }

                if (_selectedMessages.Count == 0)
                {
                    errorControl = this.messageListView;
                    throw new Exception(ThisUtils.GetResourceString("IMPORTMSG_ERROR_NOMSGSELECTED"));
                }

                _clearPrinterMessages = clearPrinterMessagesCheckBox.Checked;

                return true;
            }
            catch (Exception exp)
            {
                if (prompt && !string.IsNullOrEmpty(exp.Message))
                {
                    NorleRio.Orion.Utility.GeneralUtility.ShowError(this, exp.Message);
                }
                //Give back focus
                if (errorControl != null && errorControl.CanFocus)
                {
                    errorControl.Focus();
                }
            }
            return false;
        }

        #endregion

        #region IDataSelectorUI members

        public void SetData(object args)
        {
            //Not used in this form
        }

        /// <summary>
        /// Returns a two-element array: the list of selected full paths, then the clear-messages
        /// flag. Read it after `SelectDataUI` returns true.
        /// </summary>
        public object GetData()
        {
            return new object[] { _selectedMessages, _clearPrinterMessages };
        }

        /// <summary>
        /// `args[0]` must be the folder string, and `args[1]` should be an `IList&lt;string&gt;` of
        /// names already on the printer; any other type is treated as empty. An optional `args[2]`
        /// `Size` is shrunk before use; for example, 800x600 becomes 700x560. Returns true only
        /// when the dialog ended with OK, which happens only through a successful `GetUIData`.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            _usbPrinterMessageFolder = (string)args[0];
            _existingMessageNames = args[1] as IList<string>;
            if (_existingMessageNames == null) _existingMessageNames = new string[0];

            if (args.Length > 2)
            {
                var formSize = (System.Drawing.Size)args[2];
                formSize.Width -= 100; //too wide makes it difficult to read on the printer
                formSize.Height -= 40; //show less messages
                this.Size = formSize;
            }

            bool selected = false;
            if (this.ShowDialog(parent) == DialogResult.OK)
            {
                selected = true;
            }

            this.Close();
            return selected;
        }

        #endregion

    }
}

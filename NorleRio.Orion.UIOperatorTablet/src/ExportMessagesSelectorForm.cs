/*
 * Shows a modal checklist of message files and returns the names the operator ticks. SetData must
 * be called first: it stores the file list and the optional preselected IDs that the Load handler
 * later uses to fill the list view. SelectDataUI then applies size, captions and error text and
 * shows the form modally. OK rebuilds _selectedMessages from the ticked rows through GetUIData,
 * and GetData returns that list after SelectDataUI has returned true. Clicking a column header
 * re-sorts the rows through MessageListViewItemComparer, with the direction kept in
 * _lastClickedColumn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.MessageModel;
using static NorleRio.Orion.Model.PrinterConnectionModel;

namespace NorleRio.Orion.UIOperatorTablet
{
    /// <summary>
    /// Export Messages Selector Dialog
    /// </summary>
    public class ExportMessagesSelectorForm : OrionFormBase, IDataSelectorUI
    {
        #region Consts

        /// <summary>
        /// These indexes must match the column order added in InitializeComponent: Check, FileName,
        /// UpdateTime, FileSize.
        /// </summary>
        const int CheckColumnIndex = 0;
        const int MessageNameColumnIndex = 1;
        const int DatetimeColumnIndex = 2;
        const int FileSizeColumnIndex = 3;
        const int ExistingColumnIndex = 4;

        #endregion

        #region Inner Classes

        /// <summary>
        /// Column 0 compares the Checked flags, so unticked rows come before ticked ones when
        /// ascending. Columns 2 and 3 compare the DateTime and long values stored in the sub-item
        /// Tags, so rows sort by time and by numeric size rather than by their display text. Any
        /// other column compares the sub-item text.
        /// </summary>
        internal class MessageListViewItemComparer : System.Collections.IComparer
        {
            private int col;
            private bool _increasing = true;
            public MessageListViewItemComparer()
            {
                col = 0;
            }
            public MessageListViewItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }
            public int Compare(object x, object y)
            {
                // If either item is null the two are treated as equal.
                if (x == null || y == null)
                    return 0;

                int delta = 0;
                if (col == 0) // checked or not
                    delta = ((ListViewItem)x).Checked.CompareTo(((ListViewItem)y).Checked);
                else if (col == 3) // file size
                    delta = ((long)((ListViewItem)x).SubItems[col].Tag).CompareTo((long)((ListViewItem)y).SubItems[col].Tag);
                else if (col == 2) // datetime
                    delta = ((DateTime)((ListViewItem)x).SubItems[col].Tag).CompareTo((DateTime)((ListViewItem)y).SubItems[col].Tag);
                else
                    delta = ((ListViewItem)x).SubItems[col].Text.CompareTo(((ListViewItem)y).SubItems[col].Text);

                // Descending order is produced by negating the ascending result.
                if (!_increasing)
                    delta = -delta;

                return delta;
            }
        }

        #endregion

        #region UI Components

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.ListView messageListView;
        private System.Windows.Forms.ColumnHeader Check;
        private System.Windows.Forms.ColumnHeader FileName;
        private System.Windows.Forms.ColumnHeader UpdateTime;
        private System.Windows.Forms.ColumnHeader FileSize;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private Button okButton;
        private Button cancelButton;
        private Button selectAllButton;
        private Label titleLabel;
        private Button selectNoneButton;

        #endregion

        #region Fields

        private IList<MessageFileInfo> _messageFileInfoList = null;
        private ImageList imageList;
        private IList<string> _selectedMessages = null;

        private string _noMsgSelectedError = null;

        // sort messages list
        private int _lastClickedColumn = int.MaxValue;

        #endregion

        #region Constructors

        public ExportMessagesSelectorForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Reads an object[] as follows. Element 0 is the file list, and a null or wrong-typed
        /// value becomes an empty list. Element 1 holds the preselected IDs. A missing or null
        /// element 1 leaves _selectedMessages null, which means every row starts ticked.
        /// </summary>
        public void SetData(object args)
        {
            object[] parameters = args as object[];
            if (parameters.Length > 0)
            {
                _messageFileInfoList = parameters[0] as IList<MessageFileInfo>;
                if (_messageFileInfoList == null)
                    _messageFileInfoList = new List<MessageFileInfo>();
            }

            // Element 1 may be a single string, e.g. "A", giving ["A"], or a string[]. Any other
            // non-null type gives an empty list, so no row starts ticked.
            if (parameters.Length > 1 && parameters[1] != null)
            {
                _selectedMessages = new List<string>();
                if (parameters[1] is string)
                {
                    _selectedMessages.Add(parameters[1] as string);
                }
                else if (parameters[1] is string[])
                {
                    foreach (string id in (parameters[1] as string[]))
                    {
                        _selectedMessages.Add(id);
                    }
                }
            }
            else
            {
                _selectedMessages = null;
            }
        }

        public object GetData()
        {
            return _selectedMessages;
        }

        /// <summary>
        /// args[0] is a Size shrunk by 100 by 40, so 1024x768 becomes a 924x728 form. args[1] sets
        /// the window caption and args[2] the label text. args[3] sets the error shown when nothing
        /// is ticked; if args has fewer than four entries the resource text is used, and an empty
        /// fourth entry keeps the previous value. The method returns true only when the dialog
        /// closes with OK.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            if (args.Length > 0)
            {
                Size clientSize = (Size)args[0];
                clientSize.Width -= 100;
                clientSize.Height -= 40;
                this.Size = clientSize;
            }
            if (args.Length > 1)
            {
                string text = args[1] as string;
                if (!string.IsNullOrEmpty(text))
                    this.Text = text;  //different dialog will show different title 
            }
            if (args.Length > 2)
            {
                string text = args[2] as string;
                if (!string.IsNullOrEmpty(text))
                    titleLabel.Text = text;  //different dialog will show different title 
            }
            if (args.Length > 3)
            {
                string error = args[3] as string;
                if (!string.IsNullOrEmpty(error))
                    _noMsgSelectedError = error;
            }
            else
                _noMsgSelectedError = ThisUtils.GetResourceString("SELECTMSG_ERROR_NOMSGSELECTED");

            bool result = false;

            //
            // Show dialog
            //
            if (this.ShowDialog(parent) == DialogResult.OK)
            {
                result = true;
            }

            this.Close();

            return result;
        }

        /// <summary>
        /// components owns imageList, so disposing the container releases it together with the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Runs inside ShowDialog, so the data from SetData must already be stored. Double
        /// buffering is switched on before the rows are loaded.
        /// </summary>
        private void ExportMessagesSelectorForm_Load(object sender, EventArgs e)
        {
            GeneralUtility.SetControlDoubleBuffered(messageListView);

            LoadMessageFilesToListView(this._messageFileInfoList, this._selectedMessages);
        }

        /// <summary>
        /// The column index is shifted by one so that column 0 can still carry a sign. Example:
        /// clicking column 2 sets 3 (ascending), clicking it again gives -3 (descending), then
        /// clicking column 1 gives 2 (ascending). A null e re-applies the last sort without
        /// changing direction.
        /// </summary>
        private void messageListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int sortIndex = -1; // non column

            if (e != null)
            {
                // called via messageListView_ColumnClick
                sortIndex = e.Column + 1;

                if (_lastClickedColumn == sortIndex || _lastClickedColumn == -sortIndex)
                    _lastClickedColumn = -_lastClickedColumn;
                else
                    _lastClickedColumn = sortIndex;
            }

            // set the sorter
            sortIndex = Math.Abs(_lastClickedColumn);
            if (sortIndex >= 1 && sortIndex <= messageListView.Columns.Count)
            {
                bool ascending = _lastClickedColumn > 0;
                messageListView.ListViewItemSorter = new MessageListViewItemComparer(sortIndex - 1, ascending);

                // Sets the sort arrow on the header to match the direction used by the comparer.
                User32Api.SetListViewSortOrder(messageListView, sortIndex - 1, ascending ? SortOrder.Ascending : SortOrder.Descending);
            }
        }

        private void messageListView_SizeChanged(object sender, EventArgs e)
        {
            if (sender == messageListView)
            {
                UpdateMessageListViewColumnsWidth();
            }
        }

        private void messageListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A ticks every row, and Handled stops the list view's own handling of the key.
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                selectAllButton_Click(this, null);
                e.Handled = true;
            }
        }

        private void selectAllButton_Click(object sender, EventArgs e)
        {
            foreach(ListViewItem item in messageListView.Items)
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

        private void okButton_Click(object sender, EventArgs e)
        {
            // The dialog stays open when GetUIData fails, so OK closes it only if at least one row
            // is ticked.
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        #endregion

        #region Private Methods

        // 20px are reserved
        private void UpdateMessageListViewColumnsWidth()
        {
            // Gives the name column whatever width the other columns leave, minus 20 pixels.
            // Example: a 600-pixel client area with the other columns at 30, 150 and 80 leaves
            // 600-260-20=320. The result never drops below 50.
            int totalWidth = messageListView.ClientSize.Width;
            for (int i = 0; i < messageListView.Columns.Count; i++)
            {
                if (i != MessageNameColumnIndex)
                {
                    totalWidth -= messageListView.Columns[i].Width;
                }
            }
            totalWidth -= 20;
            if (totalWidth < 50)
                totalWidth = 50;

            messageListView.Columns[MessageNameColumnIndex].Width = totalWidth;
        }

        /// <summary>
        /// Rebuilds all rows from the file list. BeginUpdate and the wait cursor are undone in the
        /// finally block even if loading throws.
        /// </summary>
        private void LoadMessageFilesToListView(IList<MessageFileInfo> messageFileInfoList, IList<string> selectedMessages)
        {
            this.Cursor = Cursors.WaitCursor;
            messageListView.BeginUpdate();
            try
            {
                messageListView.Items.Clear();

                string messageName;
                ListViewItem firstSelectedMsgItem = null;
                string[] itemStrings = null;
                ListViewItem newItem = null;
                foreach (MessageFileInfo fileInfo in messageFileInfoList)
                {
                    // Files with zero length are left out of the list.
                    if (fileInfo.FileLength > 0)
                    {
                        itemStrings = new string[messageListView.Columns.Count];
                        itemStrings[CheckColumnIndex] = string.Empty;
                        itemStrings[MessageNameColumnIndex] = (fileInfo.FileName);
                        itemStrings[FileSizeColumnIndex] = (GeneralUtility.GetFileSizeString(fileInfo.FileLength));
                        itemStrings[DatetimeColumnIndex] = (fileInfo.FileDatetimeString);
                        newItem = new ListViewItem(itemStrings);

                        // With no preselection, every row starts ticked. Otherwise a row is ticked
                        // when its file name without extension matches an ID, ignoring case.
                        if (selectedMessages == null)
                        {
                            newItem.Checked = true;
                        }
                        else
                        {
                            messageName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(fileInfo.FileName);
                            foreach (string msgId in selectedMessages)
                            {
                                if (messageName.Equals(msgId, StringComparison.OrdinalIgnoreCase))
                                {
                                    newItem.Checked = true;

                                    // Only the first matching row is remembered, so that the list
                                    // can scroll to it after loading.
                                    if (firstSelectedMsgItem == null)
                                        firstSelectedMsgItem = newItem;

                                    break;
                                }
                            }
                        }

                        //set tag
                        newItem.SubItems[DatetimeColumnIndex].Tag = fileInfo.FileDatetime;
                        // These Tags are the values MessageListViewItemComparer casts to DateTime
                        // and long. Rows added without them could not be sorted on those columns.
                        newItem.SubItems[FileSizeColumnIndex].Tag = fileInfo.FileLength;

                        messageListView.Items.Add(newItem);
                    }
                }

                // Run after the rows are added so the name column fills the space left by the
                // final column widths.
                UpdateMessageListViewColumnsWidth();

                if (firstSelectedMsgItem != null)
                {
                    messageListView.EnsureVisible(firstSelectedMsgItem.Index);
                    firstSelectedMsgItem.Selected = true;
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
                messageListView.EndUpdate();
            }
        }

        /// <summary>
        /// Collects the name-column text of every ticked row into _selectedMessages, discarding the
        /// previous contents. An empty result is raised as an exception carrying
        /// _noMsgSelectedError, and the catch block reports it.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            Control erroredControl = null;

            try
            {
                if (_selectedMessages == null)
                    _selectedMessages = new List<string>();
                _selectedMessages.Clear();
                foreach (ListViewItem item in messageListView.Items)
                {
                    if (item.Checked)
                    {
                        _selectedMessages.Add(item.SubItems[MessageNameColumnIndex].Text);
                    }
                }

                if (_selectedMessages.Count == 0)
                {
                    erroredControl = messageListView;
                    throw new Exception(this._noMsgSelectedError);
                }

                return true;
            }
            catch (Exception ex)
            {
                // The error is shown only when prompt is set and the message has text. Focus then
                // returns to the list view so the operator can tick a row.
                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
                if (erroredControl != null && erroredControl.CanFocus)
                {
                    erroredControl.Focus();
                }
                return false;
            }
        }

        #endregion

        #region Auto-Generated

        /// <summary>
        /// Container that owns imageList.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the designer layout, with most sizes and texts taken from the resource file.
        /// cancelButton has DialogResult.Cancel and is the form's CancelButton, so both it and Esc
        /// close the dialog with Cancel, which makes SelectDataUI return false. The column order
        /// added here fixes the index constants above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportMessagesSelectorForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.messageListView = new System.Windows.Forms.ListView();
            this.Check = new System.Windows.Forms.ColumnHeader();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.UpdateTime = new System.Windows.Forms.ColumnHeader();
            this.FileSize = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.selectNoneButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.titleLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.messageListView, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.tableLayoutPanel5, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.titleLabel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // messageListView
            // 
            this.messageListView.CheckBoxes = true;
            this.messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Check,
            this.FileName,
            this.UpdateTime,
            this.FileSize});
            resources.ApplyResources(this.messageListView, "messageListView");
            this.messageListView.FullRowSelect = true;
            this.messageListView.MultiSelect = false;
            this.messageListView.Name = "messageListView";
            this.messageListView.ShowGroups = false;
            this.messageListView.SmallImageList = this.imageList;
            this.messageListView.UseCompatibleStateImageBehavior = false;
            this.messageListView.View = System.Windows.Forms.View.Details;
            this.messageListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(messageListView_ColumnClick);
            this.messageListView.SizeChanged += new System.EventHandler(messageListView_SizeChanged);
            this.messageListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.messageListView_KeyDown);
            // 
            // Check
            // 
            resources.ApplyResources(this.Check, "Check");
            // 
            // FileName
            // 
            resources.ApplyResources(this.FileName, "FileName");
            // 
            // UpdateTime
            // 
            resources.ApplyResources(this.UpdateTime, "UpdateTime");
            // 
            // FileSize
            // 
            resources.ApplyResources(this.FileSize, "FileSize");
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.selectNoneButton, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.okButton, 3, 0);
            this.tableLayoutPanel5.Controls.Add(this.cancelButton, 4, 0);
            this.tableLayoutPanel5.Controls.Add(this.selectAllButton, 1, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // selectNoneButton
            // 
            resources.ApplyResources(this.selectNoneButton, "selectNoneButton");
            this.selectNoneButton.Name = "selectNoneButton";
            this.selectNoneButton.UseVisualStyleBackColor = true;
            this.selectNoneButton.Click += new System.EventHandler(this.selectNoneButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // selectAllButton
            // 
            resources.ApplyResources(this.selectAllButton, "selectAllButton");
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(selectAllButton_Click);
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // ExportMessagesSelectorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MinimizeBox = false;
            this.Name = "ExportMessagesSelectorForm";
            this.Load += new System.EventHandler(this.ExportMessagesSelectorForm_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

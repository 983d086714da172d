/*
 * Shows the job file watchers from a settings file in a list view and lets the user add, edit and
 * delete them through JFWItemForm, then validates and saves them when OK is clicked. Initialize
 * must be called before the form loads, because LoadData reads the file named there and reports an
 * error if none was given. The manager's JobFileWatchers list and the list view rows are kept in
 * step by hand: each row's Tag holds a reference to its watcher, and the handlers change both
 * together. Nothing is written back to the file except by okButton_Click, after GetUIData has
 * copied the controls into the manager and the checks have passed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class JFWListForm : UI.OrionFormBase
    {
        private string _settingFile = null;
        /// <summary>
        /// Holds the watcher list and option values loaded from and saved to the settings file; it
        /// is also passed to each JFWItemForm.
        /// </summary>
        private DBServerJobFileWatcherManager _dataManager = new DBServerJobFileWatcherManager();

        public JFWListForm()
        {
            InitializeComponent();
        }

        public void Initialize(string settingFile)
        {
            _settingFile = settingFile;

            _dataManager.Initialize(_settingFile);
        }

        #region Form Methods
        private void JFWListForm_Load(object sender, EventArgs e)
        {
            LoadData();

            jfwListView.SmallImageList = null;
        }

        private void jfwListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void jfwListView_DoubleClick(object sender, EventArgs e)
        {
            if (jfwListView.SelectedItems.Count > 0)
            {
                editButton.PerformClick();
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            using (JFWItemForm iForm = new JFWItemForm())
            {
                DBServerJobFileWatcher jfw = new DBServerJobFileWatcher();
                iForm.Initialize(jfw, printerInFileCheckBox.Checked, _dataManager);
                if (iForm.ShowDialog(this) == DialogResult.OK)
                {
                    // The new watcher joins the manager's list and gets a row only when the dialog
                    // returns OK, so a cancelled add leaves no trace.
                    _dataManager.JobFileWatchers.Add(jfw);

                    ListViewItem lvi = jfwListView.Items.Add(string.Empty);
                    UpdateJobFileWatcherData(lvi, jfw);
                }
            }
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            DBServerJobFileWatcher jfw = GetSelectedJobFileWatcher();
            if (jfw != null)
            {
                using (JFWItemForm iForm = new JFWItemForm())
                {
                    iForm.Initialize(jfw, printerInFileCheckBox.Checked, _dataManager);
                    if (iForm.ShowDialog(this) == DialogResult.OK)
                    {
                        // Refreshes the row or rows whose Tag is this same watcher object, so
                        // changes made through the dialog show in the list.
                        UpdateJobFileWatcherData(jfw);
                    }
                }
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (jfwListView.SelectedItems.Count > 0)
            {
                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("JFW_WARNING_DELETE")))
                {
                    ListViewItem lvi = jfwListView.SelectedItems[0];
                    DBServerJobFileWatcher jfw = lvi.Tag as DBServerJobFileWatcher;
                    if (jfw != null)
                    {
                        // Removal comes from both the manager's list and the view, but it is
                        // written to the file only if OK is clicked later.
                        _dataManager.JobFileWatchers.Remove(jfw);
                        jfwListView.Items.Remove(lvi);
                    }
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                _dataManager.Save();

                this.DialogResult = DialogResult.OK;
            }
        }

        private void jfwListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // The ItemChecked is called both programatically and when user change the checkbox
            if (sender as ListView == jfwListView &&
                    e.Item != null && e.Item.Selected)
            {
                // Only the selected row is copied back here. GetUIData re-reads every row's check
                // state before saving, so a check change on a row that was not selected is still
                // picked up.
                GetJobFileWatcherEnabledStatus(e.Item);
            }
        }
        #endregion

        #region Private Methods
        private void LoadData()
        {
            try
            {
                if (string.IsNullOrEmpty(_settingFile))
                {
                    throw new Exception("Job File Watcher setting file not specified.");
                }

                _dataManager.Load(_settingFile);
            }
            catch (Exception ex)
            {
                // The error is shown and loading goes on, so the list is filled with whatever the
                // manager holds.
                GeneralUtility.ShowError(this, ex.Message);
            }

            jfwListView.Items.Clear();

            foreach (DBServerJobFileWatcher jfw in _dataManager.JobFileWatchers)
            {
                ListViewItem lvi = jfwListView.Items.Add(string.Empty);
                UpdateJobFileWatcherData(lvi, jfw);
            }

            GeneralUtility.AutoResizeListViewColumns(jfwListView, 2);

            // Selecting the first row lets Edit and Delete start enabled when there is data.
            if (jfwListView.Items.Count > 0)
                jfwListView.Items[0].Selected = true;

            checkExistingFileCheckBox.Checked = _dataManager.CheckExistingFile;
            printerInFileCheckBox.Checked = _dataManager.PrinterInFile;
            // Load keeps these values within the range set on the control (threads 1 to 6,
            // retries 1 to 999).
            threadCountNumericUpDown.Value = _dataManager.MaxProcessThread;
            retriesNumericUpDown.Value = _dataManager.MaxRetries;

            UpdateControlStatus();
        }

        private DBServerJobFileWatcher GetSelectedJobFileWatcher()
        {
            if (jfwListView.SelectedItems.Count > 0)
            {
                ListViewItem lvi = jfwListView.SelectedItems[0];
                return lvi.Tag as DBServerJobFileWatcher;
            }

            return null;
        }

        private void UpdateJobFileWatcherData(DBServerJobFileWatcher item)
        {
            foreach (ListViewItem lvi in jfwListView.Items)
            {
                // Matches by reference, not by value, so only the row bound to this exact object
                // is refreshed.
                if (lvi.Tag == item)
                {
                    UpdateJobFileWatcherData(lvi, item);
                }
            }
        }

        private void UpdateJobFileWatcherData(ListViewItem lvi, DBServerJobFileWatcher item)
        {
            // Tag is set before Checked, because setting Checked raises ItemChecked, and that
            // handler reads the watcher from Tag.
            lvi.Tag = item;
            // A row made by Items.Add(string.Empty) has one sub-item, so two are added here to
            // make indexes 1 and 2 valid for the printer and folder columns.
            while (lvi.SubItems.Count < 3)
            {
                lvi.SubItems.Add(string.Empty);
            }

            // An empty pattern is only shown as "*.*". The watcher's FileNamePattern is not
            // changed.
            string pattern = string.IsNullOrEmpty(item.FileNamePattern) ? "*.*" : item.FileNamePattern;

            lvi.SubItems[0].Text = " ";
            lvi.SubItems[1].Text = item.PrinterSNs;
            lvi.SubItems[2].Text = FileIOUtility.NormalizeFolderName(item.Folder) + pattern;
            lvi.Checked = item.Enabled;
        }

        private void GetJobFileWatcherEnabledStatus(ListViewItem lvi)
        {
            DBServerJobFileWatcher jfw = lvi.Tag as DBServerJobFileWatcher;
            jfw.Enabled = lvi.Checked;
        }

        /// <summary>
        /// Copies the control values into the manager before it validates them. A failed check
        /// therefore still leaves the manager changed in memory, though not saved. It returns true
        /// only if every check passes.
        /// </summary>
        private bool GetUIData(bool promptError)
        {
            Control errorControl = null;

            try
            {
                foreach (ListViewItem lvi in jfwListView.Items)
                {
                    GetJobFileWatcherEnabledStatus(lvi);
                }

                _dataManager.PrinterInFile = printerInFileCheckBox.Checked;
                _dataManager.CheckExistingFile = checkExistingFileCheckBox.Checked;
                _dataManager.MaxProcessThread = (int)threadCountNumericUpDown.Value;
                _dataManager.MaxRetries = (int)retriesNumericUpDown.Value;

                // Validation
                if (!_dataManager.PrinterInFile)
                {
                    foreach (DBServerJobFileWatcher jfw in _dataManager.JobFileWatchers)
                    {
                        if (jfw.PrinterSNs.Length == 0)
                        {
                            errorControl = jfwListView;
                            SelectJFWItem(jfw);
                            throw new Exception(ThisUtils.GetResourceString("JFW_ERROR_INVALIDPRINTER"));
                        }
                    }
                }

                List<string> folderInUse = new List<string>();
                foreach (DBServerJobFileWatcher jfw in _dataManager.JobFileWatchers)
                {
                    // Folders are compared as full paths, ignoring case. For example, "C:\Jobs"
                    // and "c:\jobs" match, and the second watcher is reported as a duplicate. A
                    // folder that GetFullPath cannot resolve throws, and its message is shown
                    // through the same catch.
                    string path = System.IO.Path.GetFullPath(jfw.Folder);
                    foreach (string fn in folderInUse)
                    {
                        if (fn.Equals(path, StringComparison.OrdinalIgnoreCase))
                        {
                            errorControl = jfwListView;
                            SelectJFWItem(jfw);
                            throw new Exception(ThisUtils.GetResourceString("JFW_ERROR_DUPLICATEFOLDER", jfw.Folder));
                        }
                    }
                    folderInUse.Add(path);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (promptError && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }

                // Focus is given only to the control named by a validation check. Exceptions from
                // elsewhere leave focus where it was.
                if (errorControl != null && errorControl.CanFocus)
                {
                    errorControl.Focus();
                }

                return false;
            }
        }

        private void SelectJFWItem(DBServerJobFileWatcher item)
        {
            foreach (ListViewItem lvi in jfwListView.Items)
            {
                if (lvi.Tag as DBServerJobFileWatcher == item)
                {
                    // MultiSelect is off, so selecting this row clears the previous selection.
                    lvi.Selected = true;
                }
            }
        }

        private void UpdateControlStatus()
        {
            // Edit and Delete act on SelectedItems[0], so they are enabled only while a row is
            // selected.
            editButton.Enabled = deleteButton.Enabled = jfwListView.SelectedItems.Count > 0;
        }
        #endregion
    }
}

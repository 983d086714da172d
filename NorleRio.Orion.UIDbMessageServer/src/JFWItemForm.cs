/*
 * Edits a single job-file watcher entry in a modal dialog. Initialize must run before the form is
 * shown, because the Load handler copies the entry into the controls and uses the
 * printer-in-job-file flag to enable or disable the printer controls. On OK, GetUIData checks the
 * input against the manager's other watchers and the file system, then writes the values back into
 * the same entry object. Only after that succeeds does it set DialogResult to OK, so a failed
 * check keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;
using System.IO;

namespace NorleRio.Orion.UIDbMessageServer
{
    public partial class JFWItemForm : OrionFormBase
    {
        private DBServerJobFileWatcher _jfwData;
        private DBServerJobFileWatcherManager _dataManager;
        private bool _printerInJobFile = false;

        public JFWItemForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Stores references rather than copies, so GetUIData changes the caller's watcher object
        /// in place. JFWItemForm_Load dereferences _jfwData, so it must not be null when the form
        /// loads.
        /// </summary>
        public void Initialize(DBServerJobFileWatcher data,
            bool printerInJobFile,
            DBServerJobFileWatcherManager dataManager)
        {
            _jfwData = data;
            _printerInJobFile = printerInJobFile;
            _dataManager = dataManager;
        }

        #region Events

        private void JFWItemForm_Load(object sender, EventArgs e)
        {
            this.SetUIData();
            this.UpdateUIStatus();
        }

        private void jobFileFolderBrowseButton_Click(object sender, EventArgs e)
        {
            string path = this.jobFileFolderTextBox.Text.Trim();
            // The current text is passed as the dialog's starting folder. A null or empty result
            // leaves the text box unchanged.
            path = FileIOUtility.BrowseFolderDialog(this, true, "Select Job File Folder to Watch",
                path, Environment.SpecialFolder.Desktop);
            if (!string.IsNullOrEmpty(path)) this.jobFileFolderTextBox.Text = path;
        }

        private void selectPrinterButton_Click(object sender, EventArgs e)
        {
            string title = ThisUtils.GetResourceString("JFWITEM_TITLE_SELECTPRINTER");
            string desc = ThisUtils.GetResourceString("JFWITEM_DESC_SELECTPRINTER");

            // The text box is parsed into a list and handed to the selector through SetData, so
            // the selector starts from the serials already entered.
            IList<string> rids = DBServerJobFileWatcher.PrinterSNStringToList(this.printerTextBox.Text.Trim());

            using (PrintersSelectorForm form = new PrintersSelectorForm())
            {
                form.SetData(rids);
                // A false return leaves the text box as it was. GetData is expected to return an
                // object array whose first element is a string array of serials.
                if (!form.SelectDataUI(this, title, desc, null, false, null, null, false, false, false, false, true)) return;
                object[] objs = form.GetData() as object[];
                rids = objs[0] as string[];
            }

            this.printerTextBox.Text = DBServerJobFileWatcher.PrinterSNListToString(rids);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (this.GetUIData(true))
            {
                // close
                this.DialogResult = DialogResult.OK;
            }
        }
        #endregion

        #region Private Methods

        private void UpdateUIStatus()
        {
            // A single chained assignment sets all three Enabled flags. When printers come from
            // the job file, the printer fields cannot be edited.
            this.printerLabel.Enabled = this.printerTextBox.Enabled = this.selectPrinterButton.Enabled =
                !_printerInJobFile;
        }

        private void SetUIData()
        {
            // In printer-in-job-file mode the box is shown empty, and GetUIData saves an empty
            // string for PrinterSNs.
            if (_printerInJobFile) this.printerTextBox.Text = string.Empty;
            else this.printerTextBox.Text = _jfwData.PrinterSNs;

            this.jobFileFolderTextBox.Text = _jfwData.Folder;
            this.fileNamePatternTextBox.Text = _jfwData.FileNamePattern;
            this.enabledCheckBox.Checked = _jfwData.Enabled;
        }

        /// <summary>
        /// errorControl is set before each step that can throw, and the catch block focuses that
        /// control. It is cleared after the folder check, so a failure in GetFullPath shows the
        /// message but moves no focus.
        /// </summary>
        private bool GetUIData(bool promptError)
        {
            Control errorControl = null;

            try
            {
                string job_folder = this.jobFileFolderTextBox.Text.Trim();
                errorControl = this.jobFileFolderTextBox;
                DBServerJobFileWatcher.ValidateJobFileFolder(job_folder);
                errorControl = null;

                // make sure folder not duplicate or overlapping with other watched folders
                job_folder = Path.GetFullPath(job_folder);
                // Both paths are resolved with GetFullPath and compared without regard to case,
                // and the entry being edited is skipped by reference. For example, "jobs" resolved
                // against a current directory of C:\App matches an existing "C:\APP\JOBS".
                foreach (DBServerJobFileWatcher watcher in _dataManager.JobFileWatchers)
                {
                    if (!object.ReferenceEquals(watcher, _jfwData))
                    {
                        string eFolder = Path.GetFullPath(watcher.Folder);
                        if (job_folder.Equals(eFolder, StringComparison.OrdinalIgnoreCase))
                        {
                            errorControl = this.jobFileFolderTextBox;
                            throw new Exception(ThisUtils.GetResourceString("JFW_ERROR_DUPLICATEFOLDER", watcher.Folder));
                        }
                    }
                }

                // test if the folder is writable
                try
                {
                    string tempName;
                    DirectoryInfo tempDir;
                    // Keeps generating GUID-named paths until one does not exist, then creates and
                    // deletes that directory. Any exception from these steps is rethrown as the
                    // not-writable message with the original text added.
                    do
                    {
                        tempName = FileIOUtility.NormalizeFolderName(job_folder) + GeneralUtility.GenerateGUID();
                        tempDir = new DirectoryInfo(tempName);
                    } while (tempDir.Exists);

                    tempDir.Create();
                    tempDir.Delete();
                }
                catch (Exception ex)
                {
                    errorControl = this.jobFileFolderTextBox;
                    throw new Exception(ThisUtils.GetResourceString("JFW_ERROR_NOTWRITABLEFOLDER", job_folder, ex.Message));
                }

                string job_fnpattern = this.fileNamePatternTextBox.Text.Trim();
                if (string.IsNullOrEmpty(job_fnpattern))
                {
                    errorControl = this.fileNamePatternTextBox;
                    throw new Exception(ThisUtils.GetResourceString("JFW_ERROR_FNPATTERNEMPTY"));
                }

                string printerSNs = string.Empty;
                if (!_printerInJobFile)
                {
                    errorControl = this.printerTextBox;
                    printerSNs = this.CheckPrinterSN(this.printerTextBox.Text.Trim());
                }

                // pass the values to output
                _jfwData.PrinterSNs = printerSNs;
                // These writes happen only after every check has passed, so a rejected input
                // leaves the entry untouched. The folder is stored as a full path.
                _jfwData.Folder = Path.GetFullPath(job_folder);
                _jfwData.FileNamePattern = job_fnpattern;
                _jfwData.Enabled = this.enabledCheckBox.Checked;
                return true;
            }
            catch (Exception ex)
            {
                // An exception with an empty message fails without showing a dialog.
                if (promptError && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }

                if (errorControl != null && errorControl.CanFocus)
                {
                    errorControl.Focus();
                }
            }

            return false;
        }

        private string CheckPrinterSN(string printerSNs)
        {
            if (string.IsNullOrEmpty(printerSNs)) throw new Exception(ThisUtils.GetResourceString("JFW_ERROR_INVALIDPRINTER"));

            // Splits on commas or semicolons and drops empty pieces, but does not trim them. For
            // "A;;B,X" with X unknown, snArray holds A, B and X, and rids holds A and B. Because
            // the counts differ, the warning is shown and only A and B are returned. If no serial
            // is known, the method throws, and GetUIData focuses the printer box.
            string[] snArray = printerSNs.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);

            // clean the list and remove invalid printer serial numbers
            List<string> rids = new List<string>();
            foreach (string sn in snArray)
            {
                if (Host.PrinterManagerInstance.GetItem(sn) != null) rids.Add(sn);
            }

            if (rids.Count == 0)
            {
                throw new Exception(ThisUtils.GetResourceString("JFW_ERROR_INVALIDPRINTER"));
            }
            else if (rids.Count != snArray.Length)
            {
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("JFW_WARNING_INVALIDPRINTERREMOVED"), null);
            }

            return DBServerJobFileWatcher.PrinterSNListToString(rids);
        }


        #endregion
    }
}

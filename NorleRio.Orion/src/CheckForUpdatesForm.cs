/*
 * Showing the form starts the update check, and its completion event is moved onto the UI thread,
 * where the found updates are stored and listed. A BackgroundWorker then downloads the updates one
 * after another and reports each index so the matching list row can be refreshed. When the worker
 * ends, the finished packages are written into the local version data and the status is set. The
 * _busy flag spans the whole run and blocks closing by the user, while the public members let the
 * caller read the outcome afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
    /// <summary>
    /// Check for updates (Options - Check for updates, the status bar's update button): runs the
    /// update check (AppUpdateChecker) against the version list, downloads every update found
    /// (package BaseURL + filename to its local file, MD5-checked) and records each downloaded
    /// package in the local Version.xml. ThisUtils.CheckForUpdates then reads the results.
    /// </summary>
    public partial class CheckForUpdatesForm : OrionFormBase
    {
        AppUpdateChecker _checker = new AppUpdateChecker();
        /// <summary>
        /// Filled once from the check result; its indices match the list view rows, and
        /// ProgressChanged relies on that.
        /// </summary>
        List<ProductItemUpdateDataModel> _updates = new List<ProductItemUpdateDataModel>();
        bool _checkFailed = false;
        /// <summary>
        /// Set in Shown and cleared only in EndCheck.
        /// </summary>
        bool _busy = false;

        public CheckForUpdatesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// False if the check failed or any found update failed to download.
        /// </summary>
        public bool AllDownloadSuccessful()
        {
            if (_checkFailed) return false;
            // With zero updates TrueForAll returns true, so a check that found nothing counts as
            // successful.
            return _updates.TrueForAll(u => u.Progress == ProductItemProgressEnum.DownloadComplete);
        }

        public List<ProductItemUpdateDataModel> DownloadedOrionUpdates
        {
            get { return _updates.FindAll(u => u.IsOrion() && u.Progress == ProductItemProgressEnum.DownloadComplete); }
        }

        /// <summary>
        /// True when a printer software, ink system or utility package was downloaded.
        /// </summary>
        public bool NeedToUpdatePrinterSoftwareFirmware()
        {
            return _updates.Exists(u => !u.IsOrion() && u.Progress == ProductItemProgressEnum.DownloadComplete);
        }

        void CheckForUpdatesForm_Shown(object sender, EventArgs e)
        {
            _busy = true;
            closeButton.Enabled = false;
            statusLabel.Text = ThisUtils.GetResourceString("APP_STATUS_CHECKINGUPDATES");
            // The handler is attached before the check starts and removes itself when it runs, so
            // one completion is handled.
            _checker.CheckUpdateCompletedEventHandler += new EventHandler(_checker_CheckUpdateCompleted);
            _checker.CheckOnlineUpdates(true, false);
        }

        void _checker_CheckUpdateCompleted(object sender, EventArgs e)
        {
            // The event can arrive on another thread; it is posted again to the UI thread with the
            // same arguments and handled there.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_checker_CheckUpdateCompleted), sender, e);
                return;
            }
            // A new delegate instance removes the handler, because delegates compare equal by
            // target and method.
            _checker.CheckUpdateCompletedEventHandler -= new EventHandler(_checker_CheckUpdateCompleted);

            // The checker's event data is taken as an object array whose element 1 is the list of
            // updates.
            object[] data = (e as DataEventArgs).Data as object[];
            _updates.AddRange(data[1] as IList<ProductItemUpdateDataModel>);

            // A failed check wins over any updates it may have returned; they are not listed or
            // downloaded.
            if (_checker.CheckResult == AppUpdateChecker.CheckUpdateResultEnum.CheckFailure)
            {
                _checkFailed = true;
                EndCheck(ThisUtils.GetResourceString("CHECKUPDATE_CURRENT_CHECKINGUPDATE_ERROR"));
            }
            else if (_updates.Count == 0)
            {
                EndCheck(ThisUtils.GetResourceString("PROGRAMOPTIONS_INFO_NOUPDATESFOUND"));
            }
            else
            {
                statusLabel.Text = ThisUtils.GetResourceString("APP_STATUS_UPDATESFOUND");
                foreach (ProductItemUpdateDataModel update in _updates)
                {
                    // Rows are added in _updates order; the third column holds the status text
                    // that ProgressChanged rewrites.
                    updatesListView.Items.Add(new ListViewItem(new string[] { update.Description, update.Version, update.Progress.ToString() }));
                }
                GeneralUtility.AutoResizeListViewColumns(updatesListView, 0);

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.DoWork += new DoWorkEventHandler(DownloadWorker_DoWork);
                worker.ProgressChanged += new ProgressChangedEventHandler(DownloadWorker_ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DownloadWorker_RunWorkerCompleted);
                worker.RunWorkerAsync();
            }
        }

        void DownloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // Each update reports twice, at 0 when it starts and at 100 when it ends, with its
            // index as UserState.
            for (int i = 0; i < _updates.Count; i++)
            {
                ProductItemUpdateDataModel update = _updates[i];
                update.Progress = ProductItemProgressEnum.Downloading;
                worker.ReportProgress(0, i);

                string remoteFile = update.BaseURL;
                // A base of "X/pkg" and filename "a.zip" give "X/pkg/a.zip"; a base already ending
                // in "/" is not doubled.
                if (!remoteFile.EndsWith("/")) remoteFile += "/";
                remoteFile += update.Filename;
                try
                {
                    // The target folder is created first so DownloadFile has a place to write.
                    FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(update.LocalFilename));
                    using (WebClient client = new WebClient())
                    {
                        client.DownloadFile(remoteFile, update.LocalFilename);
                    }
                    string md5 = GeneralUtility.CreateMD5ForFile(update.LocalFilename);
                    // An empty expected MD5 skips the check; the comparison ignores case, so
                    // "AB12" matches "ab12".
                    if (!string.IsNullOrEmpty(update.MD5) && !update.MD5.Equals(md5, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("MD5 mismatch: " + update.Filename);
                    update.Progress = ProductItemProgressEnum.DownloadComplete;
                }
                catch (Exception ex)
                {
                    // Failed or mismatched files are deleted so no bad package is left, and the
                    // message goes to the row's status column.
                    FileIOUtility.TryDeleteFile(update.LocalFilename);
                    update.ErrorDescription = ex.Message;
                    update.Progress = ProductItemProgressEnum.DownloadError;
                    Host.ForceLogRunningStatus("Update download failed - " + remoteFile + " - " + ex.Message, true);
                }
                worker.ReportProgress(100, i);
            }
        }

        void DownloadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int i = (int)e.UserState;
            ProductItemUpdateDataModel update = _updates[i];
            // An error row shows the error message; other rows show the progress value's name.
            updatesListView.Items[i].SubItems[2].Text = (update.Progress == ProductItemProgressEnum.DownloadError) ? update.ErrorDescription : update.Progress.ToString();
        }

        void DownloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Downloaded packages are recorded so that later checks take them as the installed
            // baseline and SelectOrionUpdateForm finds the Orion packages.
            ProductVersionDataModel localVersionData = new ProductVersionDataModel();
            string localVersionXml = ProductVersionDataModel.GetVersionXmlFile();
            // Without an existing version file the data starts empty and is then created by Save.
            if (File.Exists(localVersionXml))
                localVersionData.LoadData(localVersionXml, null, false);
            foreach (ProductItemUpdateDataModel update in _updates)
            {
                // Only finished downloads are recorded; failed ones keep whatever entry they had
                // before.
                if (update.Progress == ProductItemProgressEnum.DownloadComplete)
                    localVersionData.UpdateProductItemVersionData(update.Id, update.DetailedVersionData);
            }
            localVersionData.Save(localVersionXml);

            // A single failed download, or a failed check, gives the error status.
            EndCheck(ThisUtils.GetResourceString(AllDownloadSuccessful() ? "APP_STATUS_UPDATESAVAILABLE" : "CHECKUPDATE_CURRENT_CHECKINGUPDATE_ERROR"));
        }

        void EndCheck(string status)
        {
            // Every path that ends the run comes here, which clears _busy and enables Close again.
            _busy = false;
            statusLabel.Text = status;
            closeButton.Enabled = true;
        }

        void CheckForUpdatesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The check and the downloads run to their end before the window closes.
            if (_busy && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
        }
    }
}

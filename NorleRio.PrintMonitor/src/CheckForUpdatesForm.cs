/*
 * Checks for and downloads newer versions of the application and, when the ShowTestVersion setting
 * is on, its test build. Load creates one item per product with its installed version, ties each
 * to a list row through Tag, and starts a check at once. Checking and downloading both run on a
 * BackgroundWorker created in StartWork. Each item's Progress is the state they share: the worker
 * code moves it, and UpdateItemsView reads it on every progress report and at completion. Only one
 * worker runs at a time, and closing while it runs requests cancellation instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// Checks the update source (Host.Settings.RemoteVersionInfoFile, else the vendor's Version.xml)
    /// for newer Print Monitor versions and downloads them into the updates folder. Closes with OK
    /// once a check has been made.
    /// </summary>
    public partial class CheckForUpdatesForm : FormBase
    {
        /// <summary>
        /// The same objects sit in the rows' Tag, so changing an item and calling UpdateItemsView
        /// is how the list is refreshed.
        /// </summary>
        private List<ProductItemUpdateDataModel> _items = new List<ProductItemUpdateDataModel>();
        /// <summary>
        /// A new worker is created for each run; it is null until Load starts the first one.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Set after any check ends, including a failed one, and decides whether Close returns OK
        /// or Cancel.
        /// </summary>
        private bool _checkPerformed;

        public CheckForUpdatesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Application updates downloaded in this dialog.
        /// </summary>
        public List<ProductItemUpdateDataModel> DownloadedApplicationUpdates
        {
            get
            {
                // Only application items that reached DownloadComplete count, so failed or
                // never-tried downloads are left out.
                return _items.FindAll(item => item.IsApplication() && item.Progress == ProductItemProgressEnum.DownloadComplete);
            }
        }

        /// <summary>
        /// True when every item found newer was downloaded.
        /// </summary>
        public bool AllDownloadSuccessful()
        {
            // Any item still waiting, downloading, failed or canceled makes the result false.
            // Items that are up to date or in a check state are ignored. When nothing was
            // downloaded at all, for example every item UpToDate, the result is also false.
            bool anyDownload = false;
            foreach (ProductItemUpdateDataModel item in _items)
            {
                if (item.Progress == ProductItemProgressEnum.DownloadComplete)
                {
                    anyDownload = true;
                }
                else if (item.Progress == ProductItemProgressEnum.WaitingForDownload || item.Progress == ProductItemProgressEnum.Downloading ||
                    item.Progress == ProductItemProgressEnum.DownloadError || item.Progress == ProductItemProgressEnum.DownloadCanceled)
                {
                    return false;
                }
            }
            return anyDownload;
        }

        private void CheckForUpdatesForm_Load(object sender, EventArgs e)
        {
            // The release item is always listed. The test item is added only when test versions
            // are shown, and it gets a localized description.
            _items.Add(new ProductItemUpdateDataModel(ProductVersionDataModel.SOFTWAREID_APP));
            if (Host.Settings.ShowTestVersion)
            {
                ProductItemUpdateDataModel test = new ProductItemUpdateDataModel(ProductVersionDataModel.SOFTWAREID_APPTEST);
                test.Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_APPTEST");
                _items.Add(test);
            }
            foreach (ProductItemUpdateDataModel item in _items)
            {
                // The installed version comes from LoadApplicationData for the item's id and
                // appears as OldVersion in the second column.
                ProductItemVersionDataModel installed = new ProductItemVersionDataModel();
                installed.LoadApplicationData(item.Id);
                item.OldDetailedVersionData = installed;
                ListViewItem listItem = updatesListView.Items.Add(item.Id);
                listItem.SubItems.Add(item.OldVersion);
                // These two empty sub-items create slots 2 and 3, which UpdateItemsView writes by
                // index.
                listItem.SubItems.Add(string.Empty);
                listItem.SubItems.Add(string.Empty);
                listItem.Tag = item;
            }
            UpdateItemsView();
            // A check starts as soon as the dialog opens.
            StartWork(false);
        }

        private void checkButton_Click(object sender, EventArgs e)
        {
            StartWork(false);
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            StartWork(true);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // While a run is busy, Close only requests cancellation after the user confirms. The
            // dialog stays open, so a second click is needed once the worker has finished.
            if (_worker != null && _worker.IsBusy)
            {
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("CHECKUPDATE_PROMPT_CANCELDOWNLOAD")))
                {
                    return;
                }
                _worker.CancelAsync();
                return;
            }
            // Set here and not only on the button, so the caller sees OK after any finished check.
            DialogResult = _checkPerformed ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        private void CheckForUpdatesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by other means is refused while the worker runs, and cancellation is
            // requested instead. Only DownloadUpdates checks for cancellation, so a running check
            // always runs to its end.
            if (_worker != null && _worker.IsBusy)
            {
                _worker.CancelAsync();
                e.Cancel = true;
            }
        }

        private void StartWork(bool download)
        {
            // A request made while a worker is busy is dropped, not queued.
            if (_worker != null && _worker.IsBusy)
            {
                return;
            }
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            // The flag picks the DoWork handler, and the completion handler below uses the same
            // captured flag to pick its status text.
            _worker.DoWork += download ? new DoWorkEventHandler(DownloadUpdates) : new DoWorkEventHandler(CheckUpdates);
            _worker.ProgressChanged += delegate(object s, ProgressChangedEventArgs args)
            {
                // Clamped to the 0 to 100 range; the workers report only 0, 10 and 100.
                progressBar.Value = Math.Max(0, Math.Min(100, args.ProgressPercentage));
                UpdateItemsView();
            };
            _worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                if (!download)
                {
                    // Marked even when the check failed.
                    _checkPerformed = true;
                }
                if (args.Error != null)
                {
                    currentStatusLabel.Text = ThisUtils.GetResourceString(download ? "CHECKUPDATE_CURRENT_DOWNLOADERROR" : "CHECKUPDATE_CURRENT_CHECKINGUPDATE_ERROR")
                        + "\n" + args.Error.Message;
                }
                else if (download)
                {
                    currentStatusLabel.Text = ThisUtils.GetResourceString(AllDownloadSuccessful() ? "CHECKUPDATE_CURRENT_DOWNLOADSUCCESS" : "CHECKUPDATE_CURRENT_DOWNLOADERROR");
                }
                else
                {
                    // After a check, any item WaitingForDownload selects the update-available
                    // text; otherwise the up-to-date text is shown.
                    bool found = _items.Exists(item => item.Progress == ProductItemProgressEnum.WaitingForDownload);
                    currentStatusLabel.Text = ThisUtils.GetResourceString(found ? "CHECKUPDATE_CURRENT_CHECKINGUPDATE_UPDATEORNOT" : "CHECKUPDATE_CURRENT_CHECKINGUPDATE_UPTODATE");
                }
                progressBar.Value = 0;
                UpdateItemsView();
            };
            currentStatusLabel.Text = ThisUtils.GetResourceString(download ? "CHECKUPDATE_CURRENT_DOWNLOADINGUPDATES" : "CHECKUPDATE_CURRENT_CHECKINGUPDATES");
            // Both buttons are disabled before the run starts. UpdateItemsView turns them back on
            // at completion, because IsBusy is already false by then.
            checkButton.Enabled = downloadButton.Enabled = false;
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Fetches the version file as Version.xml.new, keeps the entries of the listed items and
        /// compares each with the installed version; the file then replaces Version.xml.
        /// </summary>
        private void CheckUpdates(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            foreach (ProductItemUpdateDataModel item in _items)
            {
                item.ResetCurrentVersionData();
                // Every item is reset and shown as Checking before the fetch.
                item.Progress = ProductItemProgressEnum.Checking;
            }
            worker.ReportProgress(10);
            string remoteFile = Host.Settings.RemoteVersionInfoFile;
            if (string.IsNullOrEmpty(remoteFile))
            {
                // With no configured source, the built-in base URL plus the version file name is
                // used.
                remoteFile = ProductVersionDataModel.SQUID_APP_URL + ProductVersionDataModel.VERSION_XML;
            }
            // The download goes to a separate file so the local version file is replaced only
            // after a successful parse. The finally block deletes this file in every case.
            string newFile = Host.UpdatesFolder + ProductVersionDataModel.VERSION_XML_NEW;
            try
            {
                FileIOUtility.CreateFolder(Host.UpdatesFolder);
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(remoteFile, newFile);
                }
                ProductVersionDataModel versions = new ProductVersionDataModel();
                // LoadData returns its failure instead of throwing. Rethrowing it sends the
                // failure to the catch, which marks every item CheckError.
                Exception error = versions.LoadData(newFile, _items.ConvertAll(item => item.Id), false);
                if (error != null)
                {
                    throw error;
                }
                foreach (ProductItemUpdateDataModel item in _items)
                {
                    item.DetailedVersionData = versions.GetProductItemVersionData(item.Id);
                    Version found, installed;
                    // An item missing from the file or with an unparsable version counts as up to
                    // date. Example: remote 2.1.0 against installed 2.0.5 gives 2.1.0 > 2.0.5, so
                    // the item becomes WaitingForDownload. An installed version that does not
                    // parse, such as an empty string, treats any parsable remote version as newer.
                    if (item.DetailedVersionData == null || !Version.TryParse(item.Version, out found))
                    {
                        item.Progress = ProductItemProgressEnum.UpToDate;
                    }
                    else
                    {
                        bool newer = !Version.TryParse(item.OldVersion, out installed) || found > installed;
                        item.Progress = newer ? ProductItemProgressEnum.WaitingForDownload : ProductItemProgressEnum.UpToDate;
                    }
                }
                // Reached only after every item was evaluated, so a failed check leaves the
                // existing local version file as it was.
                FileIOUtility.SafeCopyFile(newFile, ProductVersionDataModel.GetVersionXmlFile());
            }
            catch (Exception ex)
            {
                foreach (ProductItemUpdateDataModel item in _items)
                {
                    item.Progress = ProductItemProgressEnum.CheckError;
                    item.ErrorDescription = ex.Message;
                }
                // Rethrown so RunWorkerCompleted gets args.Error and shows the check-error text
                // with its message.
                throw;
            }
            finally
            {
                FileIOUtility.TryDeleteFile(newFile);
            }
            worker.ReportProgress(100);
        }

        /// <summary>
        /// Downloads each newer item from its URL into its local file and checks the MD5 when the
        /// version file gives one.
        /// </summary>
        private void DownloadUpdates(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            foreach (ProductItemUpdateDataModel item in _items)
            {
                // Failed and canceled items are tried again too, which matches the states that
                // keep the download button enabled.
                if (item.Progress != ProductItemProgressEnum.WaitingForDownload && item.Progress != ProductItemProgressEnum.DownloadError
                    && item.Progress != ProductItemProgressEnum.DownloadCanceled)
                {
                    continue;
                }
                if (worker.CancellationPending)
                {
                    // Once cancellation is requested, each remaining item is marked canceled
                    // instead of started; a download already running is not interrupted.
                    item.Progress = ProductItemProgressEnum.DownloadCanceled;
                    continue;
                }
                item.Progress = ProductItemProgressEnum.Downloading;
                worker.ReportProgress(0);
                string localFile = item.LocalFilename;
                try
                {
                    FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(localFile));
                    using (WebClient client = new WebClient())
                    {
                        // The URL is BaseURL and Filename joined with no separator added, so
                        // BaseURL has to end with one.
                        client.DownloadFile(item.BaseURL + item.Filename, localFile);
                    }
                    // A hash mismatch deletes the file and is reported like any download error. A
                    // failure on one item does not stop the others, and no error reaches
                    // RunWorkerCompleted.
                    if (!string.IsNullOrEmpty(item.MD5) && !item.MD5.Equals(ComputeMD5(localFile), StringComparison.OrdinalIgnoreCase))
                    {
                        FileIOUtility.TryDeleteFile(localFile);
                        throw new Exception("MD5 mismatch - " + item.Filename);
                    }
                    item.Progress = ProductItemProgressEnum.DownloadComplete;
                }
                catch (Exception ex)
                {
                    item.Progress = ProductItemProgressEnum.DownloadError;
                    item.ErrorDescription = ex.Message;
                }
                worker.ReportProgress(100);
            }
        }

        private static string ComputeMD5(string file)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(file))
            {
                // Produces uppercase hex with the dashes removed, so bytes 0A FF become "0AFF".
                // The caller compares ignoring case, so a lowercase recorded hash also matches.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }

        private void UpdateItemsView()
        {
            foreach (ListViewItem listItem in updatesListView.Items)
            {
                ProductItemUpdateDataModel item = (ProductItemUpdateDataModel)listItem.Tag;
                // Column 2 shows the fetched version. Column 3 shows the status text plus the
                // error message on failures, or the item's description while it waits for
                // download.
                listItem.SubItems[2].Text = item.Version;
                string status = ThisUtils.GetResourceString(GetStatusKey(item.Progress));
                if (!string.IsNullOrEmpty(item.ErrorDescription) &&
                    (item.Progress == ProductItemProgressEnum.CheckError || item.Progress == ProductItemProgressEnum.DownloadError))
                {
                    status += " " + item.ErrorDescription;
                }
                else if (!string.IsNullOrEmpty(item.Description) && item.Progress == ProductItemProgressEnum.WaitingForDownload)
                {
                    status += " " + item.Description;
                }
                listItem.SubItems[3].Text = status;
            }
            // During progress reports the worker is still busy, so both buttons stay disabled
            // until completion.
            bool busy = _worker != null && _worker.IsBusy;
            checkButton.Enabled = !busy;
            // Download is offered only when some item is pending, failed or canceled.
            downloadButton.Enabled = !busy && _items.Exists(item => item.Progress == ProductItemProgressEnum.WaitingForDownload ||
                item.Progress == ProductItemProgressEnum.DownloadError || item.Progress == ProductItemProgressEnum.DownloadCanceled);
        }

        private static string GetStatusKey(ProductItemProgressEnum progress)
        {
            switch (progress)
            {
                case ProductItemProgressEnum.Checking: return "CHECKUPDATE_STATUS_CHECKING";
                case ProductItemProgressEnum.CheckError: return "CHECKUPDATE_STATUS_CHECKERROR";
                case ProductItemProgressEnum.CheckCanceled: return "CHECKUPDATE_STATUS_CHECKCANCELED";
                case ProductItemProgressEnum.UpToDate: return "CHECKUPDATE_STATUS_UPTODATE";
                case ProductItemProgressEnum.WaitingForDownload: return "CHECKUPDATE_STATUS_WAITINGFORDOWNLOAD";
                case ProductItemProgressEnum.DownloadError: return "CHECKUPDATE_STATUS_DOWNLOADERROR";
                case ProductItemProgressEnum.DownloadCanceled: return "CHECKUPDATE_STATUS_DOWNLOADCANCELED";
                case ProductItemProgressEnum.Downloading: return "CHECKUPDATE_STATUS_DOWNLOADING";
                case ProductItemProgressEnum.DownloadComplete: return "CHECKUPDATE_STATUS_DOWNLOADCOMPLETE";
                // Any state not listed above shows the waiting-for-check text.
                default: return "CHECKUPDATE_STATUS_WAITINGFORCHECK";
            }
        }
    }
}

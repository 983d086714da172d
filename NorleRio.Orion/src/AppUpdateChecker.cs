/*
 * Checks whether newer builds of the application and of printer-related software are published. It
 * downloads a remote version list in the background and compares it with what is installed and
 * what was downloaded before. CheckOnlineUpdates gates on an in-progress flag and a time interval;
 * BeginDownloadVersionFilesAndCheckForUpdates then builds the product item list, raises the
 * started event and gives one download job to a BackgroundWorker. When the worker finishes, the
 * fetched list is adjusted for the host's bitness, expanded with dependent items and compared item
 * by item with the local Version.xml, printer versions and file hashes. Out-of-date items are
 * gathered into the available-updates list, a result code is set and the completed event reports
 * the prompt flag and that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Security.Principal;
using System.ComponentModel;
using System.IO;
using System.Net; 
using System.Net.Cache;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
	internal class AppUpdateChecker
	{
        /// <summary>
        /// Outcome of the last check, read through CheckResult; Unknown is -1 and the other members
        /// take the implicit values 0 to 3 in declaration order.
        /// </summary>
        public enum CheckUpdateResultEnum
        {
            Unknown = -1,
            NoUpdates,
            UpdatesAvailable,
            NoInternetFailure,
            CheckFailure
        }

        /// <summary>
        /// Copied from settings by Initialize at the start of every check; when true,
        /// InitializeProductItems adds a second item for the test build.
        /// </summary>
        private bool _showOrionTest = false;
        /// <summary>
        /// File name appended to the remote base URL; Initialize falls back to "Version.xml" when
        /// the setting is null or empty.
        /// </summary>
        private string _remoteVersionXml;

        /// <summary>
        /// Set by CheckOnlineUpdates and cleared only when a check is skipped or after the
        /// completed event has been raised, so a second request during a running check returns at
        /// once.
        /// </summary>
        private bool _inProcess = false;

        /// <summary>
        /// Remembered from the caller so NotifyCheckUpdateCompleted can hand it back to listeners
        /// together with the update list.
        /// </summary>
        private bool _promptUser = false;
        /// <summary>
        /// Filled in DownloadVersionFilesWorker_RunWorkerCompleted with the items whose Progress is
        /// UpdateAvailable, and cleared when the next check starts; listeners get this same list
        /// object.
        /// </summary>
        private IList<ProductItemUpdateDataModel> _availableUpdates = new List<ProductItemUpdateDataModel>();
        private CheckUpdateResultEnum _checkResult = CheckUpdateResultEnum.Unknown;
        /// <summary>
        /// Rebuilt by InitializeProductItems for each check, then extended with dependent items
        /// during the comparison step; every item's Progress is set by the worker's progress
        /// handler and the comparison.
        /// </summary>
        private List<ProductItemUpdateDataModel> _productItems = new List<ProductItemUpdateDataModel>();

        /// <summary>
        /// A new worker is created for every check, and its three handlers are attached before it
        /// starts.
        /// </summary>
        private BackgroundWorker _downloadVersionFilesWorker = null;

        public AppUpdateChecker()
        {
        }

        /// <summary>
        /// Reads the settings again on each check, so changes made between checks apply to the next
        /// download.
        /// </summary>
        private void Initialize()
        {
            _showOrionTest = Host.Settings.ShowTestVersion;
            _remoteVersionXml = Host.Settings.RemoteVersionInfoFile;
            if (string.IsNullOrEmpty(_remoteVersionXml))
            {
                _remoteVersionXml = "Version.xml";
            }
        }

        #region Events
        /// <summary>
        /// Backing delegate for the started event; the accessors below change it without a lock.
        /// </summary>
        private EventHandler OnCheckUpdateStartedEventHandler;
        public event EventHandler CheckUpdateStartedEventHandler
        {
            // Lock-free add: build the combined delegate from the value read, then store it only
            // if the field still holds that value; if another thread changed it first,
            // CompareExchange returns the newer value and the loop retries with it.
            add
            {
                EventHandler current = OnCheckUpdateStartedEventHandler;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref OnCheckUpdateStartedEventHandler, updated, expected);
                }
                while ((object)current != expected);
            }

            // Same compare-and-swap retry as the add accessor, using Delegate.Remove so a
            // concurrent add or remove is not lost.
            remove
            {
                EventHandler current = OnCheckUpdateStartedEventHandler;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref OnCheckUpdateStartedEventHandler, updated, expected);
                }
                while ((object)current != expected);
            }
        }

        /// <summary>
        /// Raised from BeginDownloadVersionFilesAndCheckForUpdates on the calling thread, before
        /// the product items are built and the download starts.
        /// </summary>
        private void NotifyCheckUpdateStarted()
        {
            if (OnCheckUpdateStartedEventHandler != null)
            {
                EventArgs e = new EventArgs();
                OnCheckUpdateStartedEventHandler(this, e);
            }
        }

        /// <summary>
        /// Backing delegate for the completed event, guarded by the same compare-and-swap pattern
        /// as the started event.
        /// </summary>
        private EventHandler OnCheckUpdateCompletedEventHandler;
        public event EventHandler CheckUpdateCompletedEventHandler
        {
            add
            {
                EventHandler current = OnCheckUpdateCompletedEventHandler;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref OnCheckUpdateCompletedEventHandler, updated, expected);
                }
                while ((object)current != expected);
            }

            remove
            {
                EventHandler current = OnCheckUpdateCompletedEventHandler;
                EventHandler expected;
                do
                {
                    expected = current;
                    EventHandler updated = (EventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref OnCheckUpdateCompletedEventHandler, updated, expected);
                }
                while ((object)current != expected);
            }
        }

        /// <summary>
        /// Listeners get a DataEventArgs whose object array holds, in this order, the bool prompt
        /// flag and the list of available update items, so handlers must unpack it by position.
        /// </summary>
        private void NotifyCheckUpdateCompleted()
        {
            if (OnCheckUpdateCompletedEventHandler != null)
            {
                DataEventArgs e = new DataEventArgs(new object[] { _promptUser, _availableUpdates });
                OnCheckUpdateCompletedEventHandler(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Written by the start and completion steps; readers get Unknown while a check is running.
        /// </summary>
        public CheckUpdateResultEnum CheckResult
        {
            get { return _checkResult; }
            protected set { _checkResult = value; }
        }

        public bool InProcess
        {
            get { return _inProcess; }
        }

        /// <summary>
        /// A forced check always passes. Otherwise the interval setting is taken as hours and
        /// compared in seconds: with an interval of 24 the limit is 86400 seconds, so a last check
        /// 25 hours ago (90000 seconds) passes and one 23 hours ago does not.
        /// </summary>
        public bool NeedToCheckUpdate(bool forceToCheck)
        {
            bool needToCheckUpdate = forceToCheck;
            if (!needToCheckUpdate)
            {
                if ((DateTime.Now - Host.Settings.CheckUpdatesLastTime).TotalSeconds > (Host.Settings.CheckUpdatesInterval * 60 * 60))
                {
                    needToCheckUpdate = true;
                }
            }

            return needToCheckUpdate;
        }

        /// <summary>
        /// Entry point for a check. It returns at once when a check is already running, and
        /// otherwise starts the asynchronous download; the result arrives later through the
        /// completed event.
        /// </summary>
        public void CheckOnlineUpdates(bool forceToCheck, bool promptUser)
        {
            if (_inProcess) return;

            _inProcess = true;
            // The prompt flag is stored before the interval test, so a skipped call still replaces
            // the value kept from the previous request.
            _promptUser = promptUser;

            if (!NeedToCheckUpdate(forceToCheck))
            {
                // Clears the flag here because no worker will run to clear it in
                // EndDownloadVersionFilesAndCheckForUpdates.
                _inProcess = false;
                return;
            }

            BeginDownloadVersionFilesAndCheckForUpdates(promptUser);
        }

        /// <summary>
        /// Rewrites a downloaded version list in place. On a 64-bit host the "_64" variants of
        /// filename and md5 replace the plain ones for the main and test entries; on any host the
        /// "_64" properties are removed. The test entry is dropped when it matches the main entry.
        /// Load failures are rethrown with a prefixed message, and the file is renamed to a backup
        /// before the new content is saved under the same name.
        /// </summary>
        public static void UpdateVersionXmlFile_x86x64_OrionTest(string versionXmlFileName)
        {
            XmlSetting xmlSetting = new XmlSetting();
            try
            {
                xmlSetting.Load(versionXmlFileName, false);
            }
            catch(Exception ex)
            {
                throw new Exception("Failed to load version data!\n" + ex.Message, ex);
            }
            
            string[] softwareIdList = new string[2] { ProductVersionDataModel.SOFTWAREID_ORION, ProductVersionDataModel.SOFTWAREID_ORIONTEST };
            string[] adjustPropertyList = new string[2] { "filename", "md5" };
            string suffix = "_64";

            foreach (var softwareId in softwareIdList)
            {
                // An entry missing from the list is skipped, so a list with neither id is saved
                // unchanged apart from the backup.
                PropertyList settingItem = xmlSetting.GetItem(softwareId);
                if (settingItem == null) continue;

                foreach (var adjustProp in adjustPropertyList)
                {
                    string suffixProp = adjustProp + suffix;
                    string val = null;

                    // Example: on a 64-bit host with filename_64 set, its value becomes the new
                    // filename; on a 32-bit host the plain filename stays and filename_64 is only
                    // removed.
                    if (Host.Is64Bit)
                    {
                        val = settingItem.GetProperty(suffixProp);
                        if (string.IsNullOrEmpty(val))
                        {
                            // A missing 64-bit value does not stop the loop; the entry keeps its
                            // plain properties but its Id gets the "_x64_notfound" suffix, so it
                            // no longer carries the plain software id.
                            settingItem.Id = softwareId + "_x64_notfound";
                        }
                        else
                        {
                            settingItem.SetProperty(adjustProp, val);
                        }
                    }
                    settingItem.RemoveProperty(suffixProp);
                }
            }

            PropertyList orionItem = xmlSetting.GetItem(ProductVersionDataModel.SOFTWAREID_ORION);
            PropertyList orionTestItem = xmlSetting.GetItem(ProductVersionDataModel.SOFTWAREID_ORIONTEST);
            // A missing filename or md5 counts as an empty string on both sides, so two entries
            // that both lack md5 but share a filename still count as the same.
            if (orionItem != null && orionTestItem != null)
            {
                bool sameProp = true;
                string[] propNameList = new string[2] { "filename", "md5" };
                foreach (string propName in propNameList)
                {
                    if (orionItem.GetProperty(propName, string.Empty) != orionTestItem.GetProperty(propName, string.Empty))
                    {
                        sameProp = false;
                        break;
                    }
                }
                if (sameProp)
                {
                    xmlSetting.RemoveItem(ProductVersionDataModel.SOFTWAREID_ORIONTEST);
                }
            }

            // The backup is made before saving, so the downloaded content survives under the
            // backup name if the save fails.
            FileIOUtility.RenameToBakFile(versionXmlFileName);
            xmlSetting.Save(versionXmlFileName);
        }

        /// <summary>
        /// Static, so every instance shares these lists. They are parallel by index: entry i of the
        /// ink-system flags and of the utility lists belongs to printer software id i.
        /// </summary>
        static IList<string> _printerProductList = null;
        static IList<bool> _supportInkSystemUpdate = new List<bool>();
        static IList<string> _utilityUpdateList = new List<string>();
        /// <summary>
        /// Builds the list of items to check, each with its previous version data. Application
        /// items compare against the running build or a newer previously downloaded one. Printer
        /// items compare against the entry in the local Version.xml and the oldest version reported
        /// by the matching printers. The lists are rebuilt from scratch, so items from an earlier
        /// check never carry over.
        /// </summary>
        private void InitializeProductItems()
        {
            ProductVersionDataModel versionInfo = new ProductVersionDataModel();
            string versionXmlFile = ProductVersionDataModel.GetVersionXmlFile();
            // With no local Version.xml the model stays empty, so every lookup below returns null.
            if (File.Exists(versionXmlFile))
            {
                versionInfo.LoadData(versionXmlFile, null, false);
            }

            ProductItemVersionDataModel detailedVersionData = null;

            ProductItemVersionDataModel orionCurrentVersion = new ProductItemVersionDataModel();
            orionCurrentVersion.LoadOrionData(ProductVersionDataModel.SOFTWAREID_ORION);

            // The shared static lists are cleared before GetPrintSoftwareIdList fills them, which
            // keeps them aligned by index with the returned id list.
            _supportInkSystemUpdate.Clear();
            _utilityUpdateList.Clear();
            _printerProductList = Host.PrinterManagerInstance.GetPrintSoftwareIdList(_supportInkSystemUpdate, _utilityUpdateList);
            
            _productItems.Clear();

            //orion
            ProductItemUpdateDataModel piUpdate;

            // Application items are skipped inside a terminal server session unless the setting
            // allows updates there; printer items are added either way.
            if (Host.Settings.AllowTSSUpdate || !SystemInformation.TerminalServerSession)
            {
                piUpdate = new ProductItemUpdateDataModel(ProductVersionDataModel.SOFTWAREID_ORION, null);
                piUpdate.Description = ProductVersionDataModel.SOFTWAREID_ORION;
                piUpdate.OldestInstalledVersion = orionCurrentVersion.Version;
                detailedVersionData = versionInfo.GetProductItemVersionData(ProductVersionDataModel.SOFTWAREID_ORION);
                // A previously downloaded application build becomes the baseline only if it is
                // newer than the running one and its local file still exists; otherwise the
                // running build is the baseline, so a deleted download is treated as never
                // fetched.
                if (detailedVersionData != null && GeneralUtility.CompareVersionString(detailedVersionData.Version, orionCurrentVersion.Version) > 0 && detailedVersionData.LocalFilenameExists)
                {
                    piUpdate.OldDetailedVersionData = detailedVersionData;
                }
                else
                {
                    piUpdate.OldDetailedVersionData = orionCurrentVersion;
                }
                _productItems.Add(piUpdate);

                if (_showOrionTest)
                {
                    piUpdate = new ProductItemUpdateDataModel(ProductVersionDataModel.SOFTWAREID_ORIONTEST, null);
                    piUpdate.Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_ORIONTEST");
                    piUpdate.OldestInstalledVersion = orionCurrentVersion.Version;
                    detailedVersionData = versionInfo.GetProductItemVersionData(ProductVersionDataModel.SOFTWAREID_ORIONTEST);
                    if (detailedVersionData != null && GeneralUtility.CompareVersionString(detailedVersionData.Version, orionCurrentVersion.Version) > 0 && detailedVersionData.LocalFilenameExists)
                    {
                        piUpdate.OldDetailedVersionData = detailedVersionData;
                    }
                    else
                    {
                        piUpdate.OldDetailedVersionData = orionCurrentVersion;
                    }
                    _productItems.Add(piUpdate);
                }
            }

            for (int iProduct = 0; iProduct < _printerProductList.Count; iProduct++)
            {
                string printerProductId = _printerProductList[iProduct];

                string softwareId = printerProductId;
                piUpdate = new ProductItemUpdateDataModel(printerProductId, softwareId);
                piUpdate.Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_UPDATE", printerProductId);

                detailedVersionData = versionInfo.GetProductItemVersionData(softwareId);
                // An old entry whose local file is gone is dropped, leaving OldDetailedVersionData
                // null; for these items that means no previous download is known.
                if (detailedVersionData != null && !detailedVersionData.LocalFilenameExists) { detailedVersionData = null; }

                string oldestFirmwareVersion, oldestSoftwareVersion, oldestInkSystemConfigVersion, oldestPrintheadSoftwareVersion;
                GetOldestPrinterFirmwareAndSoftwareVersion(printerProductId, out oldestFirmwareVersion, out oldestSoftwareVersion, out oldestInkSystemConfigVersion, out oldestPrintheadSoftwareVersion);

                piUpdate.OldDetailedVersionData = detailedVersionData;
                piUpdate.DetailedVersionData = null;
                piUpdate.OldestInstalledVersion = oldestSoftwareVersion;

                _productItems.Add(piUpdate);

                // Indexes the flag list by iProduct, which relies on GetPrintSoftwareIdList
                // returning lists of equal length.
                if (_supportInkSystemUpdate[iProduct])
                {
                    softwareId = printerProductId + "InkSystem";
                    piUpdate = new ProductItemUpdateDataModel(printerProductId, softwareId);
                    piUpdate.Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_INKSYSTEMCONFIG", printerProductId);
                    detailedVersionData = versionInfo.GetProductItemVersionData(softwareId);
                    if (detailedVersionData != null && !detailedVersionData.LocalFilenameExists) { detailedVersionData = null; }
                    piUpdate.OldDetailedVersionData = detailedVersionData;
                    piUpdate.DetailedVersionData = null;

                    piUpdate.OldestInstalledVersion = oldestInkSystemConfigVersion;

                    _productItems.Add(piUpdate);
                }

                // The utility entry is a semicolon-separated list with empty parts removed: "A;;B"
                // yields "A" and "B", giving software ids "<product>Utility-A" and
                // "<product>Utility-B".
                string[] utilities = _utilityUpdateList[iProduct].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int iUtility = 0; iUtility < utilities.Length; iUtility++)
                {
                    softwareId = printerProductId + "Utility-" + utilities[iUtility];
                    piUpdate = new ProductItemUpdateDataModel(printerProductId, softwareId);
                    string utilityName = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_UTILITY_CALIBRATION");
                    // The utility token itself becomes the name when the resource lookup returns
                    // null or empty.
                    if (string.IsNullOrEmpty(utilityName)) utilityName = utilities[iUtility];
                    piUpdate.Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_UTILITY", printerProductId, utilityName);
                    detailedVersionData = versionInfo.GetProductItemVersionData(softwareId);
                    if (detailedVersionData != null && !detailedVersionData.LocalFilenameExists) { detailedVersionData = null; }
                    piUpdate.OldDetailedVersionData = detailedVersionData;
                    piUpdate.DetailedVersionData = null;

                    // Utilities get no installed version, so their baseline comes only from the
                    // local Version.xml entry.
                    piUpdate.OldestInstalledVersion = string.Empty;

                    _productItems.Add(piUpdate);
                }
            }
        }

        /// <summary>
        /// Finds the lowest firmware, software, ink system configuration and printhead version
        /// among the real printers whose print software id matches, ignoring case. Each version is
        /// reduced to a string, or stays empty when no matching printer supplied that version.
        /// </summary>
        private void GetOldestPrinterFirmwareAndSoftwareVersion(string printerTokenId, out string firmwareVersionString, out string softwareVersionString, out string inkSystemConfigVersionString, out string printheadSoftwareVersionString)
        {
            firmwareVersionString = string.Empty;
            softwareVersionString = string.Empty;
            inkSystemConfigVersionString = string.Empty;
            printheadSoftwareVersionString = string.Empty;
            Version firmwareVersion = new Version(0, 0, 0, 0);
            Version softwareVersion = new Version(0, 0, 0, 0);
            Version inkSystemConfigVersion = new Version(0, 0, 0, 0);
            Version printheadSoftwareVersion = new Version(0, 0, 0, 0);
            Version v;
            string printerVersionString;
            foreach (PrinterModel printer in Host.PrinterManagerInstance.Printers)
            {
                // Virtual and temporary printers are excluded, so only real printers affect the
                // oldest version.
                if (!printer.IsVirtual && !printer.IsTemporary
                    && printerTokenId.Equals(printer.GetPrintSoftwareId(), StringComparison.OrdinalIgnoreCase))
                {

                    printerVersionString = printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "firmware_version", string.Empty);
                    if (printerVersionString != string.Empty)
                    {
                        v = GeneralUtility.ConvertVersionStringToNumbers(printerVersionString);
                        if (firmwareVersion.Major == 0 && firmwareVersion.Minor == 0 && firmwareVersion.Build == 0 && firmwareVersion.Revision == 0)
                        {
                            firmwareVersion = v;
                        }
                        else
                        {
                            // Uses Version's ordering, which compares Major, Minor, Build and
                            // Revision in turn, so 2.10.0 is higher than 2.9.5.
                            if (firmwareVersion > v) firmwareVersion = v;
                        }
                    }

                    printerVersionString = printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "software_version", string.Empty);
                    if (printerVersionString != string.Empty)
                    {
                        v = GeneralUtility.ConvertVersionStringToNumbers(printerVersionString);
                        if (softwareVersion.Major == 0 && softwareVersion.Minor == 0 && softwareVersion.Build == 0 && softwareVersion.Revision == 0)
                        {
                            softwareVersion = v;
                        }
                        else
                        {
                            if (softwareVersion > v) softwareVersion = v;
                        }
                    }

                    // Ink system and printhead versions only come from printers whose type is
                    // known and supports that kind of update.
                    if (printer.PrinterType != null && printer.PrinterType.SupportInkSystemConfigUpdate)
                    {
                        printerVersionString = printer.InkSystemConfigVersion;
                        if (printerVersionString != string.Empty)
                        {
                            v = GeneralUtility.ConvertVersionStringToNumbers(printerVersionString);
                            if (inkSystemConfigVersion.Major == 0 && inkSystemConfigVersion.Minor == 0 && inkSystemConfigVersion.Build == 0 && inkSystemConfigVersion.Revision == 0)
                            {
                                inkSystemConfigVersion = v;
                            }
                            else
                            {
                                if (inkSystemConfigVersion > v) inkSystemConfigVersion = v;
                            }
                        }
                    }

                    if (printer.PrinterType != null && printer.PrinterType.SupportPrintheadSoftwareUpdate)
                    {
                        v = printer.GetOldestPrintheadVersion();
                        // A zero printhead version from the printer is ignored, so it cannot
                        // override a real value from another printer.
                        if (v.Major != 0 || v.Minor != 0 || v.Build != 0 || v.Revision != 0)
                        {
                            if (printheadSoftwareVersion.Major == 0 && printheadSoftwareVersion.Minor == 0 && printheadSoftwareVersion.Build == 0 && printheadSoftwareVersion.Revision == 0)
                            {
                                printheadSoftwareVersion = v;
                            }
                            else
                            {
                                if (printheadSoftwareVersion > v) printheadSoftwareVersion = v;
                            }
                        }
                    }
                }
            }

            if (firmwareVersion.Major != 0 || firmwareVersion.Minor != 0 || firmwareVersion.Build != 0 || firmwareVersion.Revision != 0)
            {
                if (firmwareVersion.Revision == 0) firmwareVersionString = firmwareVersion.ToString(3); else firmwareVersionString = firmwareVersion.ToString();
            }

            if (softwareVersion.Major != 0 || softwareVersion.Minor != 0 || softwareVersion.Build != 0 || softwareVersion.Revision != 0)
            {
                if (softwareVersion.Revision == 0) softwareVersionString = softwareVersion.ToString(3); else softwareVersionString = softwareVersion.ToString();
            }

            if (inkSystemConfigVersion.Major != 0 || inkSystemConfigVersion.Minor != 0 || inkSystemConfigVersion.Build != 0 || inkSystemConfigVersion.Revision != 0)
            {
                if (inkSystemConfigVersion.Revision == 0) inkSystemConfigVersionString = inkSystemConfigVersion.ToString(1); else inkSystemConfigVersionString = inkSystemConfigVersion.ToString();
            }

            if (printheadSoftwareVersion.Major != 0 || printheadSoftwareVersion.Minor != 0 || printheadSoftwareVersion.Build != 0 || printheadSoftwareVersion.Revision != 0)
            {
                if (printheadSoftwareVersion.Revision == 0) printheadSoftwareVersionString = printheadSoftwareVersion.ToString(3); else printheadSoftwareVersionString = printheadSoftwareVersion.ToString();
            }
        }

        /// <summary>
        /// Resets state, raises the started event, rebuilds the item list and starts the worker. It
        /// returns before the download finishes, and the rest runs in the worker handlers.
        /// </summary>
        private void BeginDownloadVersionFilesAndCheckForUpdates(bool promptUser)
        {
            CheckResult = CheckUpdateResultEnum.Unknown;

            _availableUpdates.Clear();

            NotifyCheckUpdateStarted();

            // Settings are read before the items are built, because InitializeProductItems uses
            // the test-build flag that Initialize sets.
            Initialize();

            InitializeProductItems();

            string remoteVersionFileFolder = Host.ReBrandHelperInstance.VersionXmlBaseURL;
            List<DownloadFileJob> versionDownLoadFileList = new List<DownloadFileJob>();
            DownloadFileJob versionDownloadJob = new DownloadFileJob();
            versionDownloadJob.Id = "Version.xml";
            // The base URL and file name are joined with no separator, so the base URL must end
            // with its own path separator.
            versionDownloadJob.RemoteFile = remoteVersionFileFolder + _remoteVersionXml;
            // The download goes to Version.xml.new, so the existing Version.xml stays as the
            // record of earlier downloads until the comparison has read it.
            versionDownloadJob.LocalFile = Host.UpdatesFolder + "Version.xml.new";
            versionDownLoadFileList.Add(versionDownloadJob);

            _downloadVersionFilesWorker = new BackgroundWorker();
            _downloadVersionFilesWorker.WorkerReportsProgress = true;
            _downloadVersionFilesWorker.WorkerSupportsCancellation = false;
            _downloadVersionFilesWorker.ProgressChanged += new ProgressChangedEventHandler(DownloadVersionFilesWorker_ProgressChanged);
            _downloadVersionFilesWorker.DoWork += new DoWorkEventHandler(DownloadVersionFilesWorker_DoWork);
            _downloadVersionFilesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DownloadVersionFilesWorker_RunWorkerCompleted);

            // The job list and prompt flag travel to DoWork as an object array; DoWork reads them
            // back by position.
            object[] args = new object[] { versionDownLoadFileList, promptUser };
            _downloadVersionFilesWorker.RunWorkerAsync(args);
            // Pumps pending window messages so the started event's UI changes can show while the
            // worker begins.
            Application.DoEvents();
        }

        /// <summary>
        /// Ends every check after the download, failed or not: the stored time restarts the
        /// interval used by NeedToCheckUpdate, and the in-progress flag is cleared only after
        /// listeners have run, so a listener that calls CheckOnlineUpdates is ignored.
        /// </summary>
        private void EndDownloadVersionFilesAndCheckForUpdates()
        {
            Host.Settings.CheckUpdatesLastTime = DateTime.Now;

            NotifyCheckUpdateCompleted();

            _inProcess = false;
        }

        /// <summary>
        /// Runs on the thread that started the worker. It maps the reported percentage onto every
        /// product item, not just the job's item: -1 waiting, -2 cancelled, -3 failed, and 0 or any
        /// other value (101 after a download) shows as downloading.
        /// </summary>
        private void DownloadVersionFilesWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            DownloadFileJob job = e.UserState as DownloadFileJob;
            if (job != null)
            {
                foreach (var productItem in _productItems)
                {
                    switch (e.ProgressPercentage)
                    {
                        case -1:
                            productItem.Progress = ProductItemProgressEnum.WaitUpdate;
                            break;
                        case -2:
                            productItem.Progress = ProductItemProgressEnum.DownloadCancelled;
                            break;
                        case -3:
                            productItem.Progress = ProductItemProgressEnum.DownloadFailed;
                            break;

                        case 0: // Start of downloading
                            productItem.Progress = ProductItemProgressEnum.DownloadProgressing;
                            break;
                        default:
                            productItem.Progress = ProductItemProgressEnum.DownloadProgressing;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Downloads each job on the worker thread. Each job's Progress ends as 101 when the file
        /// arrived and -3 otherwise. An exception sets e.Cancel, which stops the loop and makes
        /// RunWorkerCompleted see a cancelled run.
        /// </summary>
        private void DownloadVersionFilesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = e.Argument as object[];
            List<DownloadFileJob> versionDownloadJobList = args[0] as List<DownloadFileJob>;
            bool promptUser = (bool)args[1];
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            RequestCachePolicy noCachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);

            for (int iFile = 0; iFile < versionDownloadJobList.Count; iFile++)
            {
                DownloadFileJob fileJob = versionDownloadJobList[iFile];

                if (backgroundWorker.CancellationPending)
                {
                    // Marks this job and all later ones as cancelled before leaving, so none keeps
                    // a stale state.
                    for (int iFile2 = iFile; iFile2 < versionDownloadJobList.Count; iFile2++)
                    {
                        versionDownloadJobList[iFile2].Progress = -2;
                    }
                    return;
                }

                backgroundWorker.ReportProgress(0, fileJob);
                Thread.Sleep(50);

                Host.InitializeSecurityTtl(null, false);

                using (WebClient update = new WebClient())
                {
                    // Set to the error code before trying, so any path that does not reach the
                    // existence check below is reported as a failure.
                    fileJob.Progress = -3; // error
                    try
                    {
                        string folder = FileIOUtility.GetPathNameFromFullPath(fileJob.LocalFile);
                        FileIOUtility.CreateFolder(folder);
                        // Any earlier copy of the target is removed first, so the existence check
                        // after the download reflects only this download.
                        if (File.Exists(fileJob.LocalFile)) FileIOUtility.TryDeleteFile(fileJob.LocalFile);
                        update.CachePolicy = noCachePolicy;
                        // The no-cache policy and a query value that changes with the tick count
                        // both ask for a fresh copy instead of a cached one.
                        update.DownloadFile(fileJob.RemoteFile + "?random=" + Environment.TickCount.ToString(), fileJob.LocalFile);
                        if(File.Exists(fileJob.LocalFile))
                        {
                            fileJob.Progress = 101;
                        }
                        // Reports 101 when the file exists and -3 when it does not; a missing file
                        // without an exception does not cancel the run.
                        backgroundWorker.ReportProgress(fileJob.Progress, fileJob);
                    }
                    catch
                    {
                        // A partial file is deleted so the comparison step never reads a broken
                        // list.
                        backgroundWorker.ReportProgress(-3, fileJob);
                        if (File.Exists(fileJob.LocalFile)) FileIOUtility.TryDeleteFile(fileJob.LocalFile);
                        e.Cancel = true;
                    }
                }

                if (e.Cancel) return;

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Runs after DoWork ends. Unless the worker failed or was cancelled, it compares versions
        /// and collects UpdateAvailable items; any item left as DownloadFailed also counts as
        /// failure. Failure takes priority over the update count when choosing the result code.
        /// </summary>
        private void DownloadVersionFilesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int updateCount = 0;
            bool failed = false;
            if (e.Error != null || e.Cancelled)
            {
                failed = true;
            }

            string localFilesMessage = string.Empty;
            if (!failed)
            {
                try
                {
                    // An exception here, such as a version list that will not load, is caught and
                    // turns the result into a failure instead of leaving the check unfinished.
                    CheckProductVersionDataAndUpdateDownloadStatus();
                }
                catch(Exception exa)
                {
                    localFilesMessage = exa.Message;
                    failed = true;
                }

                // Runs even when the comparison threw, so items marked available before the
                // exception are still collected.
                foreach (ProductItemUpdateDataModel pi in _productItems)
                {
                    if (pi.Progress == ProductItemProgressEnum.UpdateAvailable)
                    {
                        _availableUpdates.Add(pi);
                        updateCount++;
                    } else if (pi.Progress == ProductItemProgressEnum.DownloadFailed)
                        failed = true;
                }
            }

            if (failed)
            {
                CheckResult = CheckUpdateResultEnum.CheckFailure;
                if (string.IsNullOrEmpty(localFilesMessage))
                {
                    localFilesMessage = ThisUtils.GetResourceString("CHECKUPDATE_CURRENT_CHECKINGUPDATE_ERROR");
                }
            }
            else if (updateCount == 0)
            {
                CheckResult = CheckUpdateResultEnum.NoUpdates;
            }
            else
            {
                CheckResult = CheckUpdateResultEnum.UpdatesAvailable;
            }

            EndDownloadVersionFilesAndCheckForUpdates();
        }

        /// <summary>
        /// Follows the Dependent chain from one item in the new version data: if A depends on B and
        /// B on C, B and then C are appended. An id with no entry is not added, and the next call
        /// stops because its lookup returns null.
        /// </summary>
        private void GetDependentProductItem(string originalProdId, ProductVersionDataModel newVersionData, List<ProductItemVersionDataModel> dependentItems)
        {
            ProductItemVersionDataModel pi = newVersionData.GetProductItemVersionData(originalProdId);
            if (pi != null)
            {
                string dep = pi.Dependent;
                if (!string.IsNullOrEmpty(dep))
                {
                    ProductItemVersionDataModel dependentItem = newVersionData.GetProductItemVersionData(dep);
                    if (dependentItem != null)
                    {
                        dependentItems.Add(dependentItem);

                    }
                    GetDependentProductItem(pi.Dependent, newVersionData, dependentItems);
                }
            }
        }

        /// <summary>
        /// Compares the fresh version list with the previous one and sets each item's Progress. The
        /// downloaded list is first adjusted for bitness and reloaded, and a load error is thrown
        /// to the caller. Dependent items are then added. Each item becomes UpdateAvailable,
        /// VersionNotFound or stays DownloadSuccess, and the local Version.xml is updated for
        /// unchanged items whose details differ.
        /// </summary>
        private void CheckProductVersionDataAndUpdateDownloadStatus()
        {
            //ok now lets check which files have been downloaded
            ProductVersionDataModel oldVersionData = new ProductVersionDataModel();
            // Version.xml holds what was accepted before; it is loaded only if present, so a first
            // run compares against an empty model.
            string oldVersionXmlFile = Host.UpdatesFolder + "Version.xml";
            bool bNeedToSaveOldVersionFile = false;
            if (File.Exists(oldVersionXmlFile))
            {
                oldVersionData.LoadData(oldVersionXmlFile, null, false);
            }

            ProductVersionDataModel newVersionData = new ProductVersionDataModel();
            string newVersionXmlFile = Host.UpdatesFolder + "Version.xml.new";
            // If no new list was downloaded, the new model stays empty and every item ends as
            // VersionNotFound.
            if (File.Exists(newVersionXmlFile))
            {
                // Adjusts the file for bitness before loading, so the model sees the 64-bit
                // filename and md5 values on a 64-bit host.
                UpdateVersionXmlFile_x86x64_OrionTest(newVersionXmlFile);

                var error = newVersionData.LoadData(newVersionXmlFile, null, false);
                if (error != null)
                {
                    throw new Exception("Failed to load version data!\n" + error.Message);
                }
            }

            List<ProductItemUpdateDataModel> dependentProductItems = new List<ProductItemUpdateDataModel>();
            // Dependent items go into a separate list and are added after the loop, because adding
            // to _productItems while enumerating it would throw.
            foreach (ProductItemUpdateDataModel pi in _productItems)
            {
                ProductItemUpdateDataModel mainProd = pi;
                List<ProductItemVersionDataModel> dependentItems = new List<ProductItemVersionDataModel>();
                newVersionData.GetDependentProductItem(mainProd.Id, dependentItems);
                foreach (ProductItemVersionDataModel dependVersionData in dependentItems)
                {
                    // An item listed as its own dependent is skipped, so it is not checked twice.
                    if (!mainProd.Id.Equals(dependVersionData.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        ProductItemUpdateDataModel dependProdItem = new ProductItemUpdateDataModel(mainProd.Id, dependVersionData.Id);
                        dependProdItem.Description = ThisUtils.GetResourceString("CHECKUPDATE_ITEMDESC_UPDATE_DEPVERSION", mainProd.Id, dependVersionData.SoftwareVersion);
                        // Dependent items take their baseline only from the old Version.xml, with
                        // no installed version.
                        dependProdItem.OldDetailedVersionData = oldVersionData.GetProductItemVersionData(dependVersionData.Id);
                        dependentProductItems.Add(dependProdItem);
                    }
                }
            }
            _productItems.AddRange(dependentProductItems);

            List<string> convertedFileList = new List<string>();
            foreach (ProductItemUpdateDataModel pi in _productItems)
            {
                ProductItemUpdateDataModel tempPi = pi;

                // Every item starts as DownloadSuccess; the checks below only move it to
                // VersionNotFound or UpdateAvailable.
                tempPi.Progress = ProductItemProgressEnum.DownloadSuccess;

                tempPi.DetailedVersionData = newVersionData.GetProductItemVersionData(tempPi.Id);

                if (string.IsNullOrEmpty(tempPi.Version))
                {
                    // An item the new list does not contain cannot be judged, so it is neither
                    // offered nor recorded.
                    tempPi.Progress = ProductItemProgressEnum.VersionNotFound;
                }
                else if (string.IsNullOrEmpty(tempPi.OldVersion)
                            || (tempPi.IsOrion() && GeneralUtility.CompareVersionString(tempPi.Version, tempPi.OldVersion) > 0)
                            || (!tempPi.IsOrion() && GeneralUtility.CompareVersionString(tempPi.Version, tempPi.OldVersion) != 0)
                            || (tempPi.OldDetailedVersionData != null && !string.IsNullOrEmpty(tempPi.OldDetailedVersionData.MD5) && tempPi.MD5 != tempPi.OldDetailedVersionData.MD5))
                {
                    // The application is offered only a higher version, while printer items are
                    // offered any different version, downgrades included. Example: remote 3.2
                    // against 3.4 leaves the application as DownloadSuccess but marks a printer
                    // item UpdateAvailable. A changed published md5 also counts.
                    tempPi.Progress = ProductItemProgressEnum.UpdateAvailable;
                }
                else if (!tempPi.IsOrion() && !tempPi.UpdateFileExists())
                {
                    // Same version, but the local update file is missing, so a printer item is
                    // offered again.
                    tempPi.Progress = ProductItemProgressEnum.UpdateAvailable;
                }
                else
                {
                    // Only for equal versions: the local file's hash, or the running program's
                    // file for the application, is compared with the published md5 ignoring case.
                    // A file that cannot be hashed counts as empty and so differs from any
                    // non-empty md5.
                    if (GeneralUtility.CompareVersionString(tempPi.Version, tempPi.OldVersion) == 0)
                    {
                        string localMd5;
                        if (tempPi.IsOrion())
                        {
                            string orionFile = Assembly.GetEntryAssembly().Location;
                            localMd5 = GeneralUtility.CreateMD5ForFile(orionFile);
                        }
                        else
                        {
                            localMd5 = GeneralUtility.CreateMD5ForFile(tempPi.LocalFilename);
                        }
                        if (localMd5 == null) localMd5 = string.Empty;

                        if (!string.IsNullOrEmpty(tempPi.MD5) && !localMd5.Equals(tempPi.MD5, StringComparison.OrdinalIgnoreCase)) tempPi.Progress = ProductItemProgressEnum.UpdateAvailable;
                    }
                }
                

                // When an update is due, any local file already present for the item is deleted.
                if (tempPi.Progress == ProductItemProgressEnum.UpdateAvailable && tempPi.UpdateFileExists())
                {
                    FileIOUtility.TryDeleteFile(tempPi.LocalFilename);
                }

                // For printer items that stay up to date, the old record takes the new entry's
                // details if they differ, so the next check compares against them.
                if (!tempPi.IsOrion() && tempPi.Progress == ProductItemProgressEnum.DownloadSuccess && !tempPi.OldDetailedVersionData.ContainsSameProperties(tempPi.DetailedVersionData))
                {
                    bNeedToSaveOldVersionFile = true;
                    oldVersionData.UpdateProductItemVersionData(tempPi.Id, tempPi.DetailedVersionData);
                }
            }

            // The old file is written only when at least one entry changed, and once after all
            // items are processed.
            if(bNeedToSaveOldVersionFile) oldVersionData.Save(oldVersionXmlFile);
        }
    }
}

/*
 * Keeps one in-memory list of registered printers, keyed case-insensitively by serial number, and
 * stores it in an XML setting file inside a given folder. Every add, update, removal or reload is
 * reported through PrinterItemChangeEventHandler, with a change flag and the printers affected.
 * Load clears the list, rebuilds it from the file's sections and raises DataRefreshed. Save copies
 * the existing file to ".bak" first and copies it back if writing fails.
 * UpdateOnlinePrintersIPAddress asks PrinterDetector for online printers, drops unregistered ones
 * that report heads, copies detected addresses onto matching registered printers and clears any
 * other registered printer holding the same address.
 */
using System;
using System.Collections.Generic;
using NorleRio.Orion.Utility;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using System.Threading;
using NorleRio.Orion.Model;

namespace NorleRio.PrintMonitor.Model
{
    public class PrinterManager
    {
        #region constants

        /// <summary>
        /// Appended to the normalized folder name by Load, Save and the conversion helper to build
        /// the file path.
        /// </summary>
        public const string SETTING_FILE = "NorleRio.PrintMonitor.Printers.Setting";

        #endregion

        #region static members

        /// <summary>
        /// Created by the first GetInstance call and returned by every later call.
        /// </summary>
        static PrinterManager _thisInstance;

        #endregion

        #region members

        /// <summary>
        /// Registered printers; AddItem and LoadData skip a serial number that is already present,
        /// and AddOrUpdateItem replaces the entry in place.
        /// </summary>
        List<PrinterModel> _list;
        /// <summary>
        /// The "General" section: taken from the loaded file or created with AppVersion, and
        /// written first by SaveData with its Id forced to "General".
        /// </summary>
        PropertyList _options;
        /// <summary>
        /// Held while detection and address reconciliation run, so that two update calls never run
        /// them at the same time.
        /// </summary>
        Mutex _updateIPAddressMutex = new Mutex();

        #endregion

        #region events

        /// <summary>
        /// Raised synchronously on the calling thread, once per change, with the affected printers
        /// in the event data.
        /// </summary>
        public event EventHandler<DataChangeEventArgs<PrinterModel>> PrinterItemChangeEventHandler;
        /// <summary>
        /// Last detection result with unregistered printers removed; while it is null, the next
        /// update call always runs detection.
        /// </summary>
        List<PrinterDetectData> _onlinePrinterList = null;

        #endregion

        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        private PrinterManager()
        {
            _list = new List<PrinterModel>();
            _options = new PropertyList();
        }

        /// <summary>
        /// Wraps a single printer in a list; a null item sends handlers an empty list.
        /// </summary>
        private void NotifyItemChange(DataChangeFlagEnum flag, PrinterModel itemAffected)
        {
            List<PrinterModel> list = new List<PrinterModel>();
            if (itemAffected != null)
            {
                list.Add(itemAffected);
            }

            NotifyPrinterListChange(flag, list);
        }

        private void NotifyPrinterListChange(DataChangeFlagEnum flag, List<PrinterModel> itemsAffected)
        {
            // With no subscribers, no event data is built.
            if (PrinterItemChangeEventHandler != null)
            {
                DataChangeEventArgs<PrinterModel> e = new DataChangeEventArgs<PrinterModel>(flag, itemsAffected, null);
                PrinterItemChangeEventHandler(this, e);
            }
        }

        //help convert the old print Stations setting file to the new printer setting file
        public static void CheckAndConvertOldPrintersSettingFile(string settingFileFolder)
        {
            // Runs only when the current printers file exists and the print-stations file does
            // not. It backs up the printers file to ".Old" and reads it with the "printer" section
            // tag. If that file has more than one section and no AppVersion in General, it is
            // split: the print-stations file keeps every section without the address and hardware
            // keys, and the printers file gets a fresh General plus, for each printer, PrettyName
            // and those keys. Any failure is rethrown as "Corrupted printer setting file." with
            // the cause inside.
            string newSettingFilePath = FileIOUtility.NormalizeFolderName(settingFileFolder) + PrinterManager.SETTING_FILE;
            string oldSettingFilePath = FileIOUtility.NormalizeFolderName(settingFileFolder) + "NorleRio.PrintMonitor.PrintStations.Setting";

            //convert
            if (File.Exists(newSettingFilePath) && (!File.Exists(oldSettingFilePath)))
            {
                try
                { 
                    //backup
                    FileIOUtility.SafeCopyFile(newSettingFilePath, newSettingFilePath + ".Old");

                    //load old PrinterSettings file
                    XmlSetting oldSetting = new XmlSetting("printer");
                    oldSetting.Load(newSettingFilePath, false);

                    //not convrted
                    if (oldSetting.Sections.Count > 1)
                    {
                        //get app version from "General" Section
                        string appVersion = string.Empty;
                        PropertyList generalSec = oldSetting.GetItem("General");
                        if (generalSec != null)
                        {
                            appVersion = generalSec.GetProperty("AppVersion", string.Empty);
                        }

                        // A stored AppVersion marks the file as already converted, so nothing is
                        // rewritten; the current ProductVersion stamped below gives later runs
                        // that marker.
                        if (string.IsNullOrEmpty(appVersion))
                        {
                            appVersion = Application.ProductVersion.ToString();

                            XmlSetting converted = new XmlSetting("item");
                            converted.Id = "PrintStations";

                            //copy print station settings
                            string[] removedKeys = new string[] { "IP", "Port",  "Heads", "Mac", "Version", "FirmwareVersion", "IsVirtual" };
                            PropertyList newSec = null;
                            foreach (PropertyList a in oldSetting.Sections)
                            {
                                newSec = new PropertyList();
                                newSec.Copy(a);
                                // The General section keeps all of its properties and only gets
                                // AppVersion set.
                                if (a.Id.Equals("General", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    newSec.SetProperty("AppVersion", appVersion);
                                }
                                else
                                {
                                    //remove unnecessary properties
                                    foreach (string key in removedKeys)
                                    {
                                        newSec.RemoveProperty(key);
                                    }
                                }

                                converted.AddItem(newSec);
                            }//end of foreach

                            //save as old print stations setting file
                            converted.Save(oldSettingFilePath);

                            //convert as new printers setting file
                            {
                                // The second file reuses the sections read from the original file,
                                // not the stripped copies, so the address and hardware keys are
                                // still there to copy.
                                converted = new XmlSetting("item");
                                converted.Id = "Printers";

                                //add "General"
                                newSec = new PropertyList();
                                newSec.Id = "General";
                                newSec.SetProperty("AppVersion", appVersion);
                                converted.AddItem(newSec);

                                //copy print station settings
                                newSec = null;
                                foreach (PropertyList a in oldSetting.Sections)
                                {
                                    if (!a.Id.Equals("General", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        newSec = new PropertyList();
                                        newSec.Id = a.Id;
                                        newSec.SetProperty("PrettyName", a.GetProperty("PrettyName"));

                                        //copy printer settings
                                        foreach (string key in removedKeys)
                                        {
                                            newSec.SetProperty(key, a.GetProperty(key));
                                        }

                                        converted.AddItem(newSec);
                                    }
                                }//end of foreach

                                //save as (old) new printer setting file
                                converted.Save(newSettingFilePath);
                            }//end of save printer settings
                        }//end of if converted
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Corrupted printer setting file.", ex);
                }

            }//end of if old setting file needs to be converted
        }//end of function

        /// <summary>
        /// Creates the instance lazily on first call.
        /// </summary>
        public static PrinterManager GetInstance()
        {
            if (_thisInstance == null)
            {
                _thisInstance = new PrinterManager();
            }

            return _thisInstance;
        }

        /// <summary>
        /// Returns the live list rather than a copy; changes made through it raise no events.
        /// </summary>
        public List<PrinterModel> Printers
        {
            get { return _list; }
        }


        /// <summary>
        /// Returns the cached result of the last detection without running a new one; it is null
        /// before the first detection.
        /// </summary>
        public List<PrinterDetectData> GetPreviousOnlinePrintersList()
        {
            return _onlinePrinterList;
        }

        /// <summary>
        /// Passes -1 as the interval and discards the updated flag.
        /// </summary>
        public List<PrinterDetectData> UpdateOnlinePrintersIPAddress(bool registeredOnly)
        {
            bool updated;
            return UpdateOnlinePrintersIPAddress(-1, registeredOnly, out updated);
        }

        /// <summary>
        /// Runs detection only when nothing is cached or
        /// PrinterDetector.ShouldUpdateIPAddress(updateInterval) says so; otherwise it returns the
        /// cache and updated stays false.
        /// </summary>
        public List<PrinterDetectData> UpdateOnlinePrintersIPAddress(int updateInterval, bool registeredOnly, out bool updated)
        {
            int waitingTimeout =  CommunicationTimeout.MulticastTimeout;
  
            updated = false;
            // Starts from the cache, so when no detection runs, both return paths give the cached
            // list.
            List<PrinterDetectData> pList = _onlinePrinterList;
            if (_onlinePrinterList == null
                || PrinterDetector.ShouldUpdateIPAddress(updateInterval))
            {
                // Released in finally; if the detector throws, the exception propagates and the
                // cache stays as it was.
                _updateIPAddressMutex.WaitOne();
                try
                {

                PrinterDetectorOption option = null;
                // Two discovery modes: scanning an IP range plus extra addresses, or UDP multicast
                // on the configured network card; both probe PrinterPort.
                if (Host.Settings.ScanIPMode)
                {
                    option = new PrinterDetectorOption(Host.Settings.StartIP, Host.Settings.EndIP, Host.Settings.ExtraIPs,
                                                       Host.Settings.PrinterPort, true);
                }
                else
                {
                    option = new PrinterDetectorOption(Host.Settings.MulticastIp,
                                                       Host.Settings.MulticastPort,
                                                       Host.Settings.MulticastNIC,
                                                       Host.Settings.PrinterPort, true);

                    option.UdpMulticastTimeout = CommunicationTimeout.MulticastTimeout;
                }
                                                   
                pList = PrinterDetector.GetOnlinePrinterList(option);

                // Works on a copy, so removing unregistered entries leaves pList intact for
                // callers that pass registeredOnly false.
                List<PrinterDetectData> newPList = new List<PrinterDetectData>();
                newPList.AddRange(pList);

                UpdatePrintersIPAddressWithDetectedData(newPList);

                
                // The cache is replaced only after reconciliation completes.
                _onlinePrinterList = newPList;
                updated = true;
                }
                finally
                {
                    _updateIPAddressMutex.ReleaseMutex();
                }
            }

            // True returns the filtered cache; false returns this call's raw detector output,
            // which includes unregistered printers, or the cache if detection did not run.
            if (registeredOnly)
            {
                //registered ones only
                return _onlinePrinterList;
            }

            //as-is - registed ones and non-registered ones
            return pList;
        }

        private void UpdatePrintersIPAddressWithDetectedData(List<PrinterDetectData> detectedPrinterData)
        {
            //clean up the ip address of the unregistered printers
            for (int i = detectedPrinterData.Count - 1; i >= 0; i--)
            {
                // Entries reporting zero heads are kept even when unregistered, and they still
                // pass through UpdatePrinterIPAddress below.
                if (detectedPrinterData[i].Printer.Heads > 0)
                {
                    //clean up IP address of an unknown printer that
                    //has got the same IP address of a registered one
                    string ipAddrToBeVerified = detectedPrinterData[i].Printer.IP;

                    PrinterModel knownOne = GetItem(detectedPrinterData[i].Printer.SerialNo);

                    if (knownOne == null)
                    {//remove the unknow printer
                        detectedPrinterData.RemoveAt(i);
                    }

                    if (knownOne == null)
                    {
                        //unknown one
                        foreach (PrinterModel pm in _list)
                        {
                            if (pm.IP == ipAddrToBeVerified)
                            {
                                //clear the conflicting ip address
                                pm.IP = string.Empty;
                                NotifyItemChange(DataChangeFlagEnum.ItemUpdated, pm);
                            }
                        }
                    }
                }
            }

            //update detected printers with deteactor model
            foreach (PrinterDetectData printerData in detectedPrinterData)
            {
                UpdatePrinterIPAddress(printerData.Printer);
            }
        }

        /// <summary>
        /// Looks up the registered printer by serial number and copies the detected values onto it,
        /// then raises ItemUpdated for it; afterwards, any other registered printer with the same
        /// non-empty address loses that address.
        /// </summary>
        private void UpdatePrinterIPAddress(PrinterModel printer)
        {
            //check/update matches
            PrinterModel dest = GetItem(printer.SerialNo);
            bool printerPropUpdated = false;
            if (dest != null)
            {
                printerPropUpdated = false;
                //check whether any properties need to be updated
                if (!dest.IP.Equals(printer.IP)
                    || (printer.Version != String.Empty && !dest.Version.Equals(printer.Version))
                    || (printer.FirmwareVersion != String.Empty && !dest.FirmwareVersion.Equals(printer.Version))
                    || (printer.Heads != 0 && dest.Heads != printer.Heads))
                {
                    printerPropUpdated = true;
                }
                printerPropUpdated = true;

                // The address is always copied; an empty version or firmware string, or zero
                // heads, means the detector reported nothing, so the stored value is kept.
                dest.IP = printer.IP;
                if (printer.Version != String.Empty)
                {
                    dest.Version = printer.Version;
                }
                if (printer.FirmwareVersion != String.Empty)
                {
                    dest.FirmwareVersion = printer.FirmwareVersion;
                }
                if (printer.Heads != 0)
                {
                    dest.Heads = printer.Heads;
                }

                if (printerPropUpdated)
                {
                    NotifyItemChange(DataChangeFlagEnum.ItemUpdated, dest);
                }
            }

            //update IP change - clear duplicates
            foreach (PrinterModel pm in this._list)
            {
                //skip updated printer, which has been handled above
                if (pm != dest)
                {
                    // This also runs when dest is null, so a detected printer that is not
                    // registered still clears a registered printer's matching address; the
                    // emptiness check keeps printers without an address from raising updates.
                    if (pm.IP.Equals(printer.IP) && (!String.IsNullOrEmpty(pm.IP)))
                    {//clear the old set with the same IP address
                        pm.IP = string.Empty;

                        NotifyItemChange(DataChangeFlagEnum.ItemUpdated, pm);
                    }
                }
            }
        }

        /// <summary>
        /// The id is matched against SerialNo without regard to case; returns null when no printer
        /// matches.
        /// </summary>
        public PrinterModel GetItem(string id)
        {
            int idx = GetItemIndex(id);
            if (idx >= 0)
                return _list[idx];
            return null;
        }

        /// <summary>
        /// Linear, ordinal, case-insensitive search; returns -1 when the serial number is absent.
        /// </summary>
        public int GetItemIndex(string sn)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].SerialNo.Equals(sn, StringComparison.OrdinalIgnoreCase)==true)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Adds only a new serial number, calls Initialize after insertion and raises ItemAdded;
        /// for a duplicate it returns the existing index and raises no event.
        /// </summary>
        private int AddItem(PrinterModel item)
        {
            PrinterModel printer = item;
            int index = GetItemIndex(printer.SerialNo);

            if (index < 0)
            {
                _list.Add(printer);
                printer.Initialize();
                index = _list.IndexOf(printer);

                NotifyItemChange(DataChangeFlagEnum.ItemAdded, item);

            }
            return index;
        }

        /// <summary>
        /// Items whose serial number is already registered are skipped without notice.
        /// </summary>
        public void AddItems(IList<PrinterModel> items)
        {
            foreach (PrinterModel item in items)
            {
                AddItem( item);
            }
        }

        /// <summary>
        /// A new serial number goes through AddItem and raises only ItemAdded. A different object
        /// with an existing serial number replaces the old one at the same index. The same object
        /// only raises ItemUpdated. Returns the item's index.
        /// </summary>
        public int AddOrUpdateItem(PrinterModel item)
        {
            int index = GetItemIndex(item.SerialNo);
            if (index < 0)
            {
                return AddItem( item);
            }
            else if (item != this._list[index])
            {
                //substitute object
                _list.Insert(index, item);
                // The insert pushed the old object to index + 1, and removing it there keeps the
                // printer's position in the list.
                _list.RemoveAt(index + 1);
            }

            NotifyItemChange(DataChangeFlagEnum.ItemUpdated, item);
            return _list.IndexOf(item);

        }

        /// <summary>
        /// Raises ItemRemoved and deletes LocalPrinterFolder even when the item was not in the
        /// list; the result tells whether it was.
        /// </summary>
        public bool RemoveItem(PrinterModel item)
        {
            bool result = _list.Remove(item);
            NotifyItemChange(DataChangeFlagEnum.ItemRemoved, item);

            string printerFolder = item.LocalPrinterFolder;
            FileIOUtility.DeleteFolder(printerFolder);

            return result;
        }

        /// <summary>
        /// An unknown serial number returns false with no event and no folder deletion.
        /// </summary>
        public bool RemoveItem(string sn)
        {
            PrinterModel printer = GetItem(sn);

            if (printer != null)
            {
                return RemoveItem( printer);
            }

            return false;
        }

        /// <summary>
        /// Raises one DataRefreshed carrying the now-empty list.
        /// </summary>
        public void Clear()
        {
            _list.Clear();
            NotifyPrinterListChange(DataChangeFlagEnum.DataRefreshed, _list);
        }

        public void Load(string folder)
        {
            string fileName = FileIOUtility.NormalizeFolderName(folder) + PrinterManager.SETTING_FILE;
            LoadData(fileName);
        }

        /// <summary>
        /// Backs up only an existing file, and a failed backup stops before anything is written. If
        /// writing fails, the backup is copied back on a best-effort basis and the error is
        /// rethrown wrapped.
        /// </summary>
        public void Save(string folder)
        {
            string fileName = FileIOUtility.NormalizeFolderName(folder) + PrinterManager.SETTING_FILE;
            string backupFileName = fileName + ".bak";

            try
            {
                if (File.Exists(fileName))
                    FileIOUtility.SafeCopyFile(fileName, backupFileName);
            }
            catch (Exception e)
            {
                throw new Exception("Failed to backup print station setting file.", e);
            }

            try
            {
                SaveData( fileName);
            }
            catch (Exception e)
            {
                if (File.Exists(backupFileName))
                    FileIOUtility.TrySafeCopyFile(backupFileName, fileName);

                throw new Exception("Failed to save print station setting file.", e);
            }

        }

        /// <summary>
        /// Clear raises DataRefreshed with an empty list, so handlers see two refreshes: one empty,
        /// then one loaded. A missing file leaves the list empty and _options unchanged.
        /// </summary>
        private void LoadData(string filename)
        {
            if (filename == null || filename.Length == 0)
            {
                throw new ArgumentNullException("filename");
            }

            this.Clear();
            if (File.Exists(filename))
            {
                XmlSetting setting = new XmlSetting("item");
                // If no "item" sections are found, the file is read again with the "printer" tag,
                // the tag SaveData passes to its XmlSetting.
                setting.Load(filename, true);
                if (setting.Sections.Count == 0)
                {//old format to be compatible
                    setting.SectionTag = "printer";
                    setting.Load(filename, true);
                }

                bool generalFound = false;
                PrinterModel printer;
                foreach (PropertyList item in setting.Sections)
                {
                    if (item.Id.Equals("General", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The loaded section object itself becomes _options, so later saves write
                        // back any extra properties it held.
                        _options = item;
                        generalFound = true;
                    }
                    else
                    {
                        //set prop
                        printer = null;
                        // IsVirtual, default false, decides whether a VirtualPrinterModel or a
                        // plain PrinterModel is built.
                        if (item.GetBoolProperty("IsVirtual", false))
                        {
                            printer = new VirtualPrinterModel();
                        }
                        else
                        {
                            printer = new PrinterModel();
                        }

                        printer.LoadData(item);

                        // The first section for a serial number wins. Printers loaded here are
                        // neither passed to Initialize nor announced with ItemAdded.
                        if (GetItem(printer.SerialNo) == null)
                        {
                            _list.Add(printer);
                        }
                    }
                }//end of for

                //make sure we have the basic infomation like app version
                if (!generalFound)
                {
                    // A file without a General section still gets AppVersion, set to the running
                    // product version.
                    _options = new PropertyList();
                    _options.SetProperty("AppVersion", Application.ProductVersion.ToString());
                }

                // After a successful parse, the file is copied to ".good"; if the copy fails, any
                // partial ".good" file is deleted.
                string goodFileName = filename + ".good";
                if (!FileIOUtility.TrySafeCopyFile(filename, goodFileName))
                {
                    FileIOUtility.TryDeleteFile(goodFileName);
                }
            }

            NotifyPrinterListChange(DataChangeFlagEnum.DataRefreshed, _list);
        }

        /// <summary>
        /// Same as the other LoadData, but with a tag chosen by the caller, no fallback tag and no
        /// default General section.
        /// </summary>
        private void LoadData(string filename, string sectionTag)
        {
            if (filename == null || filename.Length == 0)
            {
                throw new ArgumentNullException("filename");
            }

            this.Clear();
            if (File.Exists(filename))
            {
                XmlSetting setting = new XmlSetting(sectionTag);
                setting.Load(filename, true);

                PrinterModel printer;
                foreach (PropertyList item in setting.Sections)
                {
                    if (item.Id.Equals("General", StringComparison.InvariantCultureIgnoreCase))
                    {
                        _options = item;
                    }
                    else
                    {
                        //set prop
                        printer = null;
                        if (item.GetBoolProperty("IsVirtual", false))
                        {
                            printer = new VirtualPrinterModel();
                        }
                        else
                        {
                            printer = new PrinterModel();
                        }

                        printer.LoadData(item);

                        if (GetItem(printer.SerialNo) == null)
                        {
                            _list.Add(printer);
                        }
                    }
                }//end of for

                string goodFileName = filename + ".good";
                if (!FileIOUtility.TrySafeCopyFile(filename, goodFileName))
                {
                    FileIOUtility.TryDeleteFile(goodFileName);
                }
            }

            NotifyPrinterListChange(DataChangeFlagEnum.DataRefreshed, _list);
        }

        /// <summary>
        /// Writes General first, then one section per printer in list order, under the root Id
        /// "Printers".
        /// </summary>
        private void SaveData(string filename)
        {
            XmlSetting setting = new XmlSetting("printer");
            
            _options.Id = "General";
            setting.AddItem(_options);

            PropertyList item;
            foreach (PrinterModel printer in _list)
            {
                item = new PropertyList();
                printer.SaveData(item);

                setting.AddItem(item);
            }

            setting.Id = "Printers";
            setting.Save(filename);
        }
    }
}

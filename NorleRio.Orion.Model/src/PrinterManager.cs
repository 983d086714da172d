/*
 * Keeps the application's printer list as a singleton created on first use. It loads the list from
 * an XML definition file and saves it back, locating that file through the static StorageAgent. It
 * also keeps each listed printer's IP address in step with printers found on the network.
 * Detection runs through PrinterDetector under a mutex. Detected printers are matched to the list
 * by Id, any other listed printer holding the same IP has its IP cleared, and the list is saved if
 * anything changed. StorageAgent must be assigned before Load, Save, RemoveItem or the
 * configuration-file methods are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Text;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
namespace NorleRio.Orion.Model
{
    /// <summary>
    /// This class manages all the printer infos
    /// </summary>
    /// <remarks>
    /// Do not create this class directly. Instead, use <b>PrintNode.PrinterManager</b> to get the singleton instance of the class.
    /// </remarks>
    public class PrinterManager
    {
        /// <summary>
        /// Static storage backend used to find the printer definition file and to store, look up
        /// and delete per-printer files. It starts null, so the host must set it before any method
        /// that uses it.
        /// </summary>
        public static IPrintNodeStorageAgent StorageAgent = null;

        /// <summary>
        /// The printer list itself. Printers returns this same instance, so callers share it and
        /// can change it.
        /// </summary>
        private List<PrinterModel> _list = null;
        /// <summary>
        /// Held while a detection run and its IP reconciliation execute, so two runs never overlap
        /// inside UpdateOnlinePrintersIPAddress.
        /// </summary>
        private Mutex _updateIPAddressMutex = new Mutex();
        /// <summary>
        /// Cached result of the last detection run, filtered to printers already in the list that
        /// are not temporary. It is null until the first run, and while it is null the next update
        /// call always runs detection.
        /// </summary>
        private List<PrinterDetectData> _onlinePrinterList = null;
       

        private PrinterManager()
        {
            _list = new List<PrinterModel>();
        }

        private static PrinterManager _thisInstance = null;

        /// <summary>
        /// Gets the singleton instance of the PrinterManager
        /// </summary>
        /// <returns>the PrinterManager singleton instance</returns>
        public static PrinterManager GetInstance()
        {
            // The first call creates the instance; every later call returns that same object.
            if (_thisInstance == null) _thisInstance = new PrinterManager();
            return _thisInstance;
        }

        /// <summary>
        /// Joins each printer's DisplayInfoName, putting CRLF only between entries and none at the
        /// end. An empty list gives an empty string.
        /// </summary>
        public static string GeneratePrinterListString(IList<PrinterModel> printers)
        {
            StringBuilder sb = new StringBuilder();
            foreach (PrinterModel printer in printers)
            {
                if (sb.Length > 0) sb.Append("\r\n");
                sb.Append(printer.DisplayInfoName);
            }
            return sb.ToString();
        }
        #region printer detection and IP address update
        /// <summary>
        /// Returns the cached detection result without refreshing it, so it can be null before any
        /// detection has run.
        /// </summary>
        public List<PrinterDetectData> GetPreviousOnlinePrintersList()
        {
            return _onlinePrinterList;
        }

        /// <summary>
        /// Checks only the cached result, never a fresh scan, so the answer is false until
        /// detection has run once.
        /// </summary>
        public bool IsPrinterOnline(PrinterModel printer)
        {
            return IsPrinterInDetectedPrinterList(printer, _onlinePrinterList);
        }

        private bool IsPrinterInDetectedPrinterList(PrinterModel printer, IList<PrinterDetectData> list)
        {
            return GetPrinterDetectData(printer, list) != null;
        }

        private PrinterDetectData GetPrinterDetectData(PrinterModel printer)
        {
            return GetPrinterDetectData(printer, _onlinePrinterList);
        }

        /// <summary>
        /// Matches on SerialNo, ignoring case, not on Id. Returns the first match, or null when the
        /// list is null or contains no match.
        /// </summary>
        private PrinterDetectData GetPrinterDetectData(PrinterModel printer, IList<PrinterDetectData> list)
        {
            if (list == null) return null;
            foreach (PrinterDetectData printerData in list)
            {
                if (printer.SerialNo.Equals(printerData.Printer.SerialNo, StringComparison.InvariantCultureIgnoreCase))
                {
                    return printerData;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs detection only if the configured interval says it is due, then looks the printer
        /// up. If the printer is missing, no detection ran during this call and
        /// forceRefreshIfNotFound is set, it requests a second run with interval -1. Results are
        /// registered-only, so they cover only printers already in the list by Id that are not
        /// temporary.
        /// </summary>
        public PrinterDetectData CheckPrinterOnlineStatus(PrinterModel printer, bool forceRefreshIfNotFound)
        {
            // first, find the update the IP addresses of the printers using the latest UpdateInterval value (Administator may have changed it after the last update)
            int detectionInterval = Host.Settings.IpUpdateInterval;
            bool updated;
            List<PrinterDetectData> printerList = UpdateOnlinePrintersIPAddress(detectionInterval, true, CommunicationTimeout.MulticastTimeout, out updated);

            PrinterDetectData printerData = GetPrinterDetectData(printer, printerList);

            // The !updated test avoids a second detection run when one has already happened during
            // this call.
            if (printerData == null && !updated && forceRefreshIfNotFound)
            {
                // still did not find the printer with a saved interval. Force refresh
                printerList = UpdateOnlinePrintersIPAddress(-1, true, CommunicationTimeout.MulticastTimeout, out updated);
                printerData = GetPrinterDetectData(printer, printerList);
            }

            return printerData;
        }

        /// <summary>
        /// Takes the id list from the printer type manager and removes every id that no listed
        /// printer's type uses. The entry at the same index is removed from the two caller lists as
        /// well, so all three must be index-aligned. The caller's lists are changed in place.
        /// </summary>
        public IList<string> GetPrintSoftwareIdList(IList<bool> inkSystemUpdateList, IList<string> utilityUpdateList)
        {
            IList<string> list = Host.PrinterTypeManagerInstance.GetPrintSoftwareIdList(inkSystemUpdateList, utilityUpdateList);

            // Walks backwards so RemoveAt never shifts an index still to be visited. Example: ids
            // [A,B,C] with only B in use. At i=2, C is removed; at i=0, A is removed; the result
            // is [B].
            for (int i = list.Count - 1; i >= 0; i--)
            {

                string printSoftwareId = list[i];
                bool found = false;
                foreach (PrinterModel printer in _list)
                {
                    if (printSoftwareId.Equals(printer.PrinterType.PrintSoftwareId, StringComparison.InvariantCultureIgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    list.RemoveAt(i);
                    inkSystemUpdateList.RemoveAt(i);
                    utilityUpdateList.RemoveAt(i);
                }
            }
            return list;
        }

        public List<PrinterDetectData> GetOnlinePrintersList(bool registeredOnly)
        {
            // Passes interval -1 to UpdateOnlinePrintersIPAddress and returns either the
            // registered-only cache or the raw detector list, depending on registeredOnly.
            return UpdateOnlinePrintersIPAddress(-1, registeredOnly, CommunicationTimeout.MulticastTimeout);
        }

        public List<PrinterDetectData> UpdateOnlinePrintersIPAddress(int updateInterval, bool registeredOnly, int multiCastTimeout)
        {
            bool updated;
            // Convenience overload that discards the updated flag.
            return UpdateOnlinePrintersIPAddress(updateInterval, registeredOnly, multiCastTimeout, out updated);
        }

        /// <summary>
        /// Reconciles a detection result with the list and edits detectedPrinterData in place.
        /// Entries whose Id is not listed, or whose listed printer is temporary, are dropped. For
        /// printers not in the list at all, any listed printer still holding that IP has it
        /// blanked. The remaining entries update their printers through UpdatePrinterIPAddress.
        /// </summary>
        private void UpdatePrintersIPAddressWithDetectedData(List<PrinterDetectData> detectedPrinterData)
        {
            if (detectedPrinterData.Count == 0) return;

            string ip;
            // Walks backwards so RemoveAt does not skip the entry that follows a removed one.
            for (int i = detectedPrinterData.Count - 1; i >= 0; i--)
            {
                // Reads the IP before the entry can be removed, because the check below still
                // needs it for printers that are not listed.
                ip = detectedPrinterData[i].Printer.IP;

                PrinterModel printerExistsInApp = GetItem(detectedPrinterData[i].Printer.Id);
                if (printerExistsInApp == null || printerExistsInApp.IsTemporary)
                {
                    // Temporary printer does not create IP conflict. Temporary can only come from a scan order. Hence it is not exactly a online printer.
                    detectedPrinterData.RemoveAt(i);
                }

                // Only printers not in the list blank IPs here. A temporary printer's entry is
                // dropped but clears nothing.
                if (printerExistsInApp == null)
                {
                    foreach (PrinterModel printer in _list)
                    {
                        if (printer.IP == ip)
                        {
                            // remove the IP address that may use the same IP address of the detected printer 
                            printer.IP = string.Empty;
                            RaiseEvent(DataChangeFlagEnum.ItemUpdated, printer);
                        }
                    }
                }
            }
            // A true result from any UpdatePrinterIPAddress call leads to a single Save after all
            // entries are processed.
            bool updated = false;
            foreach (PrinterDetectData data in detectedPrinterData)
            {
                if (UpdatePrinterIPAddress(data.Printer)) updated = true;
            }
            if (updated) Save();
        }

        /// <summary>
        /// Runs detection when there is no cache or when
        /// PrinterDetector.ShouldUpdateIPAddress(updateInterval) says a run is due; otherwise it
        /// reuses the cache. With registeredOnly it returns the filtered cache. Without it, it
        /// returns the raw detector list from this call, or the cache when no run happened. The
        /// updated flag reports whether detection ran.
        /// </summary>
        public List<PrinterDetectData> UpdateOnlinePrintersIPAddress(int updateInterval, bool registeredOnly, int multiCastTimeout, out bool updated)
        {
            updated = false;
            List<PrinterDetectData> list = _onlinePrinterList;

            if (_onlinePrinterList == null || PrinterDetector.ShouldUpdateIPAddress(updateInterval))
            {
                Debug.Print(DateTime.Now.ToString() + " **** UpdateOnlinePrintersIPAddress("+updateInterval+") ****");
                // If detection or reconciliation throws, the finally block still releases the
                // mutex, the exception propagates and the cache stays as it was.
                _updateIPAddressMutex.WaitOne();
                try
                {
                    PrinterDetectorOption option = null;
                    // ScanIPMode selects a scan over the configured address range plus extra IPs;
                    // otherwise detection uses UDP multicast on the configured NIC.
                    if (Host.Settings.ScanIPMode)
                    {
                        option = new PrinterDetectorOption(Host.Settings.StartIP, Host.Settings.EndIP, Host.Settings.ExtraIPs, Host.Settings.PrinterPort, true);
                    }
                    else
                    {
                        option = new PrinterDetectorOption(
                            Host.Settings.MulticastIp,
                            Host.Settings.MulticastPort,
                            Host.Settings.MulticastNIC,
                            Host.Settings.PrinterPort,
                            true);
                        option.UdpMulticastTimeout = CommunicationTimeout.MulticastTimeout;
                    }

                    list = PrinterDetector.GetOnlinePrinterList(option);
                    // Works on a copy because reconciliation removes entries, and the unfiltered
                    // list is still returned when registeredOnly is false.
                    List<PrinterDetectData> actualUpdated = new List<PrinterDetectData>();
                    actualUpdated.AddRange(list);
            
                    UpdatePrintersIPAddressWithDetectedData(actualUpdated);
                    // The cache is replaced only after reconciliation finishes without an
                    // exception.
                    _onlinePrinterList = actualUpdated;
                    updated = true;
                }
                finally
                {
                    _updateIPAddressMutex.ReleaseMutex();
                }
            }
            if (registeredOnly) return _onlinePrinterList;
            return list;
        }
        #endregion

        public void DisconnectAll()
        {
            // Only real printers are disconnected; virtual and temporary entries are skipped.
            foreach (PrinterModel printer in _list)
            {
                if (!printer.IsVirtual && !printer.IsTemporary)
                {
                    printer.Disconnect();
                }
            }
        }
        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<PrinterModel> Printers
        {
            get
            {
                return _list;
            }
        }

        /// <summary>
        /// Builds a new list, so changes to it do not affect the manager's list.
        /// </summary>
        public List<PrinterModel> GetPhysicalPrinterList()
        {
            List<PrinterModel> list = new List<PrinterModel>();
            foreach (PrinterModel printer in _list)
            {
                // exclude virtual printers
                if (!printer.IsVirtual && !printer.IsTemporary)
                {
                    list.Add(printer);
                }
            }
            return list;
        }

        #region events
        /// <summary>
        /// Raised for additions, updates, removals and whole-list refreshes. For DataRefreshed the
        /// affected item is null.
        /// </summary>
        public event EventHandler<DataChangeEventArgs<PrinterModel>> DataChangeEventHandler;
        /// <summary>
        /// Raised only from UpdatePrinterIPAddress, once for each detected printer that matches by
        /// Id, even when nothing about that printer changed.
        /// </summary>
        public event EventHandler<DataChangeEventArgs<PrinterModel>> IPAddressChangeEventHandler;
        /// <summary>
        /// Does nothing when there are no subscribers. The sender is always this manager.
        /// </summary>
        private void RaiseEvent(DataChangeFlagEnum flag, PrinterModel itemAffected)
        {
            if (DataChangeEventHandler != null)
            {
                DataChangeEventArgs<PrinterModel> e = new DataChangeEventArgs<PrinterModel>(flag, itemAffected);
                DataChangeEventHandler(this, e);
            }
        }

        private void RaiseIPAddresChanged(DataChangeFlagEnum flag, PrinterModel itemAffected)
        {
            if (IPAddressChangeEventHandler != null)
            {
                DataChangeEventArgs<PrinterModel> e = new DataChangeEventArgs<PrinterModel>(flag, itemAffected);
                IPAddressChangeEventHandler(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Looks the printer up by Id through GetItemIndex and returns null when it is absent.
        /// </summary>
        public PrinterModel GetItem(string id)
        {
            int index = GetItemIndex(id);
            if (index >= 0) return _list[index];
            return null;
        }

        /// <summary>
        /// Compares with OrdinalIgnoreCase, so "ab" and "AB" count as the same Id. Returns the
        /// first matching index, or -1.
        /// </summary>
        public int GetItemIndex(string id)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].Id.Equals(id, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        /// <summary>
        /// Merges each item through AddOrUpdateItem with per-item events turned off, then raises a
        /// single DataRefreshed. The list is saved only when saveDoc is true.
        /// </summary>
        public void AddItems(List<PrinterModel> items, bool saveDoc)
        {
            for (int i = 0; i < items.Count; i++)
            {
                AddOrUpdateItem(items[i], false);
            }
            RaiseEvent(DataChangeFlagEnum.DataRefreshed, null);

            if (saveDoc) Save();
        }

        /// <summary>
        /// Adds the item or merges it into the existing entry, raising events. Returns the item's
        /// index in the list.
        /// </summary>
        public int UpdateItem(PrinterModel item, bool saveDoc)
        {
            int index = AddOrUpdateItem(item, true);
            if (saveDoc) Save();
            return index;
        }

        /// <returns><b>true</b> item is removed</returns>
        public bool RemoveItem(PrinterModel item, bool saveDoc)
        {
            // List.Remove matches through the item's Equals. When nothing matches, no event fires,
            // nothing is deleted and nothing is saved.
            bool found = _list.Remove(item);
            if (found)
            {
                // Detaches both handlers attached in AddItemCore, so later saves or reloads of a
                // removed printer no longer call back into UpdateItem.
                item.DocumentSavedEventHander -= new EventHandler(printer_DocumentSavedOrReloadedEventHander);
                item.DocumentReloadedEventHandler -= new EventHandler(printer_DocumentSavedOrReloadedEventHander);

                RaiseEvent(DataChangeFlagEnum.ItemRemoved, item);

                // Deletes the printer's stored files through StorageAgent. This happens whether or
                // not saveDoc is set.
                StorageAgent.DeletePrinter(item.Id);

                if (saveDoc) Save();
            }
            return found;
        }

        /// <summary>
        /// When a listed printer saves or reloads its document and SyncPrinterDataWithConfiguration
        /// reports a change, the printer is passed back through UpdateItem. That raises ItemUpdated
        /// and saves the list.
        /// </summary>
        private void printer_DocumentSavedOrReloadedEventHander(object sender, EventArgs e)
        {
            PrinterModel printer = sender as PrinterModel;
            if (null != printer)
            {
                if (printer.SyncPrinterDataWithConfiguration())
                {
                    this.UpdateItem(printer, true);
                }
            }
        }
        
        /// <summary>
        /// Deletes stored data for temporary printers but leaves them in the list.
        /// </summary>
        public void RemoveTemporaryItemData()
        {
            foreach (PrinterModel printer in _list)
            {
                if (printer.IsTemporary)
                {
                    StorageAgent.DeletePrinter(printer.Id);
                }
            }
        }

        /// <returns><b>true</b> IP conflicted printer is found and so its IP is removed</returns>
        private bool UpdatePrinterIPAddress(PrinterModel printer)
        {
            // Copies the detected IP and any non-empty versions onto the listed printer with the
            // same Id and marks it non-virtual. Returns true when any of those values differed, or
            // when another listed printer with the same non-empty IP was cleared.
            PrinterModel target = GetItem(printer.Id);

            bool IPAddressConflictedFound = false;

            if (target != null)
            {
                // Found the target printer. Update its IP address
                if (!target.IP.Equals(printer.IP) || target.IsVirtual != printer.IsVirtual || 
                    (printer.Version != string.Empty && !target.Version.Equals(printer.Version))
                    || (printer.FirmwareVersion != string.Empty && !target.FirmwareVersion.Equals(printer.FirmwareVersion)))
                {
                    IPAddressConflictedFound = true;
                }
                target.IP = printer.IP;
                target.IsVirtual = false;
                if (printer.Version != string.Empty)
                    target.Version = printer.Version;

                // add firmware version
                if (printer.FirmwareVersion != string.Empty)
                    target.FirmwareVersion = printer.FirmwareVersion;

                this.RaiseIPAddresChanged(DataChangeFlagEnum.ItemUpdated, target);
            }

            // check IP conflict for all other online printers in App Printer List that are not the target
            // but have the same IP
            foreach (PrinterModel printerInApp in _list)
            {
                if (printerInApp != target && printerInApp.IP.Equals(printer.IP) && !string.IsNullOrEmpty(printerInApp.IP))
                {
                    printerInApp.IP = string.Empty;
                    this.RaiseEvent(DataChangeFlagEnum.ItemUpdated, printerInApp);
                    IPAddressConflictedFound = true;
                }
            }
            return IPAddressConflictedFound;
        }
        /// <summary>
        /// Handles three cases. If this exact instance is listed (IndexOf), only an event may fire.
        /// If another instance with the same Id is listed, its fields are copied into the listed
        /// instance via CopyWithoutConfiguration, but only when IsSameAs reports a difference; the
        /// listed instance is kept. Otherwise the item is appended. Returns the index in the list.
        /// </summary>
        private int AddOrUpdateItem(PrinterModel item, bool raiseEvent)
        {
            int index = _list.IndexOf(item);
            if (index >= 0)
            {
                if (raiseEvent)
                {
                    RaiseEvent(DataChangeFlagEnum.ItemUpdated, item);
                }
            }
            else
            {
                index = GetItemIndex(item.Id);
                if (index >= 0)
                {
                    if (!_list[index].IsSameAs(item))
                    {
                        _list[index].CopyWithoutConfiguration(item);
                        if (raiseEvent)
                        {
                            RaiseEvent(DataChangeFlagEnum.ItemUpdated, _list[index]);
                        }
                    }
                }
                else
                {
                    index = AddItemCore(item);
                    // Adding a temporary printer never raises ItemAdded.
                    if (raiseEvent && !item.IsTemporary && index >= 0)
                    {
                        RaiseEvent(DataChangeFlagEnum.ItemAdded, _list[index]);
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Resets printhead jets and type with (0, null) before appending. It then subscribes to
        /// the printer's save and reload events, so configuration changes return through
        /// printer_DocumentSavedOrReloadedEventHander.
        /// </summary>
        private int AddItemCore(PrinterModel item)
        {
            item.UpdatePrinterPrintheadJetsAndType(0, null);

            _list.Add(item);
            item.DocumentSavedEventHander += new EventHandler(printer_DocumentSavedOrReloadedEventHander);
            item.DocumentReloadedEventHandler += new EventHandler(printer_DocumentSavedOrReloadedEventHander);
            return _list.IndexOf(item);
        }

        /// <summary>
        /// Empties the list without saving and raises DataRefreshed.
        /// </summary>
        public void Clear()
        {
            _list.Clear();
            RaiseEvent(DataChangeFlagEnum.DataRefreshed, null);
        }

        /// <summary>
        /// Reads printers from the file. When the host reports that default configs need updating,
        /// each virtual printer's installed configuration is refreshed from its default file. The
        /// current list is cleared even when the file yields no printers, and nothing is saved
        /// back.
        /// </summary>
        public void LoadData(string filename, IList<string> warnings)
        {
            List<PrinterModel> newList = LoadPrinterList(filename, warnings);
            if (Host.NeedUpdateDefaultPrinterConfig())
            {
                string installedFile, defaultFile;
                foreach (PrinterModel printer in newList)
                {
                    if (printer.IsVirtual)
                    {
                        installedFile = printer.GetConfigurationFile();
                        // The default folder and the file name are joined by plain concatenation,
                        // so the folder string must already end with a separator.
                        defaultFile = printer.GetDefaultConfigurationFileFolder() + printer.PrinterType.GetConfigurationFile(true);

                        UpdateDefaultConfiguration(printer, installedFile, defaultFile);
                    }
                }
            }

            Clear();
            if (newList.Count > 0)
            {
                AddItems(newList, false);
            }
        }

        /// <summary>
        /// Merges parts of a default configuration XML into an installed one. In the system
        /// information section, software_version and firmware_version take the default's values, or
        /// empty when absent. The ink system, font and supported features sections take the
        /// default's content, but combine_bags and count_drops are kept from the installed ink
        /// section. The installed file is written only if something changed. Any exception returns
        /// false.
        /// </summary>
        public static bool UpdateDefaultConfiguration(PrinterModel printer, string printerConfigFile, string defaultConfigFile)
        {
            try
            {
                XmlDocument docInstall = new XmlDocument();
                // A null XmlResolver stops external DTDs and entities from being resolved while
                // loading. The same is done for the default document below.
                docInstall.XmlResolver = null;
                docInstall.Load(printerConfigFile);
                XmlDocument docDefault = new XmlDocument();
                docDefault.XmlResolver = null;
                docDefault.Load(defaultConfigFile);

                // Installed file : try to find the node, if not found, create it.
                XmlElement eleInstalled = null, eleDefault = null, eleTemp = null;
                string value = null;
                string[] extraProps = new string[] { "software_version", "firmware_version" };
                string xpath;
                // XPath template that selects a direct prop child by its name attribute.
                string propId = "./prop[@name='{0}']";
                bool changed = false;

                string str = string.Format("//section[@name='{0}']", PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION);
                eleInstalled = docInstall.SelectSingleNode(str) as XmlElement;
                eleDefault = docDefault.SelectSingleNode(str) as XmlElement;

                foreach (String pId in extraProps)
                {
                    xpath = string.Format(propId, pId);
                    value = String.Empty;
                    if (eleDefault != null)
                    {
                        eleTemp = eleDefault.SelectSingleNode(xpath) as XmlElement;
                        if (eleTemp != null) value = eleTemp.GetAttribute("value");
                    }
                    // A missing system information section in the installed file throws here, so
                    // the method returns false.
                    eleTemp = eleInstalled.SelectSingleNode(xpath) as XmlElement;
                    if (eleTemp == null)
                    {
                        eleTemp = docInstall.CreateElement("prop");
                        eleTemp.SetAttribute("name", pId);
                        eleInstalled.AppendChild(eleTemp);
                    }
                    // GetAttribute returns an empty string for a missing attribute. A newly
                    // created prop whose default value is empty therefore counts as unchanged.
                    if (eleTemp.GetAttribute("value") != value)
                    {
                        eleTemp.SetAttribute("value", value);
                        changed = true;
                    }
                }

                string[] allElements = new string[] { PrinterConfigurationModel.INK_SYSTEM_CONFIGURATION_SECTION, PrinterConfigurationModel.FONT_INFORMATION_SECTION, 
                    PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION };

                PropertyList propList = new PropertyList();
                PropertyList instPropList = new PropertyList();
                string[] tempProps = null;

                foreach (string id in allElements)
                {
                    propList.Reset();
                    if (id == PrinterConfigurationModel.INK_SYSTEM_CONFIGURATION_SECTION)
                    {
                        tempProps = new string[] { "combine_bags", "count_drops" };
                    }
                    else
                    {
                        tempProps = null;
                    }
                    eleInstalled = null; eleDefault = null;
                    str = string.Format("//section[@name='{0}']", id);
                    xpath = string.Format(propId, "version");
                    eleInstalled = docInstall.SelectSingleNode(str) as XmlElement;
                    value = null;
                    if (eleInstalled != null)
                    {
                        eleTemp = eleInstalled.SelectSingleNode(xpath) as XmlElement;
                        if (eleTemp != null) value = eleTemp.GetAttribute("value");
                    }

                    if (value == null) value = String.Empty;
                    // Gathers the installed values of the preserved props that actually exist, so
                    // they can survive the overwrite below.
                    if (tempProps != null && eleInstalled != null)
                    {
                        instPropList.Reset();
                        instPropList.LoadXmlNode(eleInstalled, false);
                        foreach (string propName in tempProps)
                        {
                            if (instPropList.Exists(propName)) propList.SetProperty(propName, instPropList.GetProperty(propName, String.Empty));
                        }
                    }
                    eleDefault = docDefault.SelectSingleNode(str) as XmlElement;
                    value = null;
                    if (eleDefault != null)
                    {
                        eleTemp = eleDefault.SelectSingleNode(xpath) as XmlElement;
                        if (eleTemp != null) value = eleTemp.GetAttribute("value");
                    }

                    if (value == null) value = String.Empty;
                    // When the installed file lacks the section, a new element is created from the
                    // default section's name and attributes under the installed root; its content
                    // is filled in below. If the default section is also missing, this throws and
                    // the method returns false.
                    if (eleInstalled == null)
                    {
                        // create the section
                        eleInstalled = docInstall.CreateElement(eleDefault.Name);
                        foreach (XmlAttribute attr in eleDefault.Attributes)
                        {
                            eleInstalled.SetAttribute(attr.Name, attr.Value);
                        }
                        docInstall.DocumentElement.AppendChild(eleInstalled);
                    }
                    // Rebuilds the default section's children from the default props, overridden
                    // by the preserved installed values, so the copy below carries those values
                    // over. This changes docDefault only in memory; the default file is never
                    // saved.
                    if (propList.Properties.Count > 0)
                    {
                        instPropList.Reset();
                        if (eleDefault != null) instPropList.LoadXmlNode(eleDefault, false);
                        foreach (KeyValuePair<string, string> kv in propList.Properties)
                        {
                            instPropList.SetProperty(kv.Key, kv.Value);
                        }

                        XmlElement eleSave = instPropList.SaveXmlElement(docInstall);
                        eleDefault.InnerXml = eleSave.InnerXml;
                    }

                    // Compares the two sections by their inner XML text. Any difference replaces
                    // the installed section's content.
                    if (eleInstalled.InnerXml != eleDefault.InnerXml)
                    {
                        eleInstalled.InnerXml = eleDefault.InnerXml;
                        changed = true;
                    }
                    eleInstalled = null;
                    eleDefault = null;
                    eleTemp = null;
                }
                if (changed)
                {
                    // Clears a read-only attribute before writing.
                    FileIOUtility.MakeFileAttributeWritable(printerConfigFile);
                    docInstall.Save(printerConfigFile);
                }
                docInstall = null;
                docDefault = null;
            }
            catch
            {
                return false;
            }
            return true;
        }

        public void SaveData(string filename)
        {
            // Writes every non-temporary printer in the list to the given file.
            SaveData(_list, filename);
        }

        /// <summary>
        /// Parses each printer element directly under the root. A printer that throws while
        /// loading, including on an unknown printhead type, is skipped and its message is added to
        /// warnings; the rest still load. A missing file gives an empty list; a null or empty
        /// filename throws.
        /// </summary>
        public static List<PrinterModel> LoadPrinterList(string filename, IList<string> warnings)
        {
            if (filename == null || filename.Length == 0) throw new ArgumentNullException("filename");
            List<PrinterModel> list = new List<PrinterModel>();
            if (File.Exists(filename))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filename);
                // Type-value renames are applied to the document, and written to disk, before any
                // printers are parsed.
                UpdateJetline7(doc, filename);
                XmlNodeList nodeList = doc.SelectNodes("/*/printer");
                PrintheadTypeModel phType;
                PrinterModel printer;
                int maxHeadCount;
                foreach (XmlNode node in nodeList)
                {
                    try
                    {
                        printer = new PrinterModel();
                        printer.LoadData(node as XmlElement);
                        printer.UpdatePrinterPrintheadJetsAndType(0, null);
                        phType = printer.Printheads[0].GetPrintheadType();
                        if (phType == null)
                            throw new Exception(string.Format("{0} - Invalid printhead type detected {1}", printer.SerialNo, printer.Printheads[0].PrintheadTypeId));

                        maxHeadCount = printer.GetMaxHeadCount();
                        // Clamps the head count and trims printheads from the end. Example: Heads
                        // is 6 and the maximum is 4, so a warning is added, Heads becomes 4 and
                        // printheads beyond the fourth are removed.
                        if (printer.Heads > maxHeadCount)
                        {
                            if (warnings != null) warnings.Add(string.Format("{0} - Head count {1} exceeding MAX allowed {2}", printer.SerialNo, printer.Heads, maxHeadCount));
                            printer.Heads = maxHeadCount;
                            while (printer.Printheads.Count > maxHeadCount)
                            {
                                printer.Printheads.RemoveAt(printer.Printheads.Count - 1);
                            }
                        }

                        // Resets jets to the printhead type's jet count whenever the two differ.
                        if (!phType.Jets.Equals(printer.Jets))
                        {
                            printer.UpdatePrinterPrintheadJetsAndType(phType.Jets, null);
                        }

                        list.Add(printer);
                    }
                    catch (Exception e)
                    {
                        if (warnings != null) warnings.Add(e.Message);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Builds a new document and overwrites the file. Temporary printers are never persisted.
        /// </summary>
        public static void SaveData(List<PrinterModel> list, string filename)
        {
            // Save to file
            XmlDocument doc = XmlHelper.CreateXmlDocument(true, "setting", "Printers");
            XmlElement root = doc.DocumentElement;
            XmlElement printerNode;
            foreach (PrinterModel printer in list)
            {
                if (!printer.IsTemporary)
                {
                    printerNode = printer.SaveData(doc);
                    root.AppendChild(printerNode);
                }
            }
            doc.Save(filename);
        }

        /// <returns><b>true</b> jetline7 printer is found</returns>
        private static bool UpdateJetline7(XmlDocument doc, string filename)
        {
            // Changes every printer configuration prop named Type with value Jetline7 to Jetline.
            // If any prop was changed, the file is copied to .bak and saved, and the backup is
            // copied back if the save throws. The in-memory document keeps the change either way.
            bool found = false;

            XmlNodeList nodeList = doc.SelectNodes("/*/printer/configuration/prop[@name='Type' and @value='Jetline7']");
            XmlElement element;
            foreach (XmlNode node in nodeList)
            {
                element = node as XmlElement;
                if (element != null)
                {
                    element.SetAttribute("value", "Jetline");
                    found = true;
                }
            }

            if (found)
            {
                // backup
                FileIOUtility.TrySafeCopyFile(filename, filename + ".bak");

                try
                {
                    doc.Save(filename);
                }
                catch
                {
                    // recover
                    FileIOUtility.TrySafeCopyFile(filename + ".bak", filename);
                }
            }

            return found;
        }

        /// <summary>
        /// Marks the printer temporary and sets up its printheads. A generic Id makes it virtual
        /// and gives it a generic pretty name; a virtual serial number makes it virtual without
        /// renaming. The default configuration is copied only if no stored copy exists. The printer
        /// is appended without events or a save.
        /// </summary>
        public void AddTemporaryItem(PrinterModel printer)
        {
            printer.IsTemporary = true;
            printer.UpdatePrinterPrintheadJetsAndType(0, null);
            if (printer.IsGenericPrinterId())
            {
                printer.IsVirtual = true;
                printer.PrettyName = printer.GetGenericPrinterPrettyName();
            }
            else if (printer.IsVirtualPrinterSN())
            {
                printer.IsVirtual = true;
            }

            this.CopyDefaultConfigurationFile(printer, false);

            this.AddItemCore(printer);
        }

        public void AddTemporaryItem(string serialNo, string type, string printheadType, int heads, int jets)
        {
            // Builds a printer whose Id and SerialNo are both serialNo, then passes it through the
            // same temporary-add path.
            PrinterModel printer = new PrinterModel();
            printer.Id = serialNo;
            printer.SerialNo = serialNo;
            printer.PrinterTypeId = type;
            printer.Heads = heads;
            printer.UpdatePrinterPrintheadJetsAndType(jets, printheadType);
            this.AddTemporaryItem(printer);
        }

        /// <summary>
        /// Copies the printer type's configuration file from the printer's default folder.
        /// </summary>
        public void CopyDefaultConfigurationFile(PrinterModel printer, bool overwriteExisting)
        {
            string sourceDir = printer.GetDefaultConfigurationFileFolder();

            this.CopyConfigurationFile(printer, sourceDir, overwriteExisting);
        }

        /// <summary>
        /// Stores the type's configuration file from the given folder under the printer's Id. An
        /// existing stored copy is skipped unless overwriteExisting is true, and an empty file name
        /// does nothing.
        /// </summary>
        public void CopyConfigurationFile(PrinterModel printer, string configurationFilesFolder, bool overwriteExisting)
        {
            int headCount = printer.Heads;

            // at this point, need to check if the printer.Head > the max allowed for each printer.
            if (printer.PrinterType != null)
                headCount = printer.PrinterType.MaxHeadCount;

            string fileName = printer.PrinterType.GetConfigurationFile(true);

            if (!string.IsNullOrEmpty(fileName))
            {
                if (overwriteExisting || !StorageAgent.PrinterFileExists(printer.Id, fileName))
                {
                    // The source path is the folder concatenated with the file name, so the folder
                    // string must end with a separator.
                    StorageAgent.StorePrinterFile(printer.Id, configurationFilesFolder + fileName, fileName);
                }
            }
        }

        /// <summary>
        /// Reports whether the stored configuration file exists, is longer than 2 bytes and, for
        /// XML types, parses. A file that fails any check is renamed to .old. Returns false without
        /// touching any file when no stored data exists for the Id.
        /// </summary>
        public bool IsConfigurationFileReady(PrinterModel printer)
        {
            if (!StorageAgent.PrinterDataExists(printer.Id)) return false;

            bool result = true;
            string fileName = printer.PrinterType.GetConfigurationFile(true);

            fileName = StorageAgent.GetPrinterFile(printer.Id, fileName);
            FileInfo fi = new FileInfo(fileName);
            // A file of 2 bytes or fewer is treated as empty.
            if (fi == null || !fi.Exists || fi.Length <= 2)
            {
                result = false;
            }
            else
            {
                // check xml file
                if (printer.PrinterType.IsXmlConfiguration)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    try
                    {
                        doc.Load(fileName);
                    }
                    catch
                    {
                        result = false;
                    }
                }
            }

            // Renaming the bad file keeps a copy of it before VerifyData overwrites the file from
            // the default.
            if (!result)
            {
                // the file is corrupted, backing it up
                if (fi.Exists)
                {
                    FileIOUtility.RenameFile(fileName, fileName + ".old");
                }
            }
            return result;
        }

        /// <summary>
        /// Checks every listed printer and restores each failing one from its default configuration
        /// file. Returns a localized warning that lists the printers affected, or an empty string
        /// when all pass.
        /// </summary>
        public string VerifyData()
        {
            StringBuilder sb = new StringBuilder();
            foreach (PrinterModel printer in _list)
            {
                if (!this.IsConfigurationFileReady(printer))
                {
                    sb.Append(string.Format("* {0}\n", printer.DisplayInfoName));

                    this.CopyDefaultConfigurationFile(printer, true);
                }
            }
            if (sb.Length > 0) return ThisUtils.GetResourceString("MODEL_PRINTERMANAGER_WARNING_INVALIDCONFIGFILE", new object[] { sb.ToString() });
            else return string.Empty;
        }

        public void Load(IList<string> warnings)
        {
            // Reads the definition file path from StorageAgent and replaces the list from that
            // file.
            string filename = StorageAgent.GetPrinterDefinitionFile();

            this.LoadData(filename, warnings);
        }

        /// <summary>
        /// Logs a running save count and moves the current file aside via RenameToBakFile. It then
        /// writes the list to filename.1 and to filename. If either write throws, filename.bak is
        /// copied back and the method returns false.
        /// </summary>
        public bool Save()
        {
            Host.ForceLogRunningStatus("@@@@@@@ Printer List Saved @@@@@@@@: " + (++_printerSaved), true);
            string filename = StorageAgent.GetPrinterDefinitionFile();

            FileIOUtility.RenameToBakFile(filename);
            try
            {
                this.SaveData(filename + ".1");
                this.SaveData(filename);
                return true;
            }
            catch
            {
                FileIOUtility.TrySafeCopyFile(filename + ".bak", filename);
                return false;
            }
        }

        /// <summary>
        /// Counts calls to Save for the log line only.
        /// </summary>
        private static int _printerSaved = 0;
    }

}

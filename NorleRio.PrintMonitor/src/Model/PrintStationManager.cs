/*
 * Keeps the process-wide list of print stations and which one is the default, and raises a change
 * event after each add, update, remove, clear or load. A single instance, created on the first
 * GetInstance call, owns the list and a property list of general options whose "Default" entry
 * holds the default station's id. Id lookups ignore case and return the first match. Load replaces
 * the list from an XML settings file in a given folder. Save writes the options section and then
 * one section per station, keeping a .bak copy that is put back if writing fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.PrintMonitor.Model
{
    public class PrintStationManager
    {
        public const String SETTING_FILE = "NorleRio.PrintMonitor.PrintStations.Setting";

        #region singleton
        private static PrintStationManager _thisInstance = null;

        private PrintStationManager()
        {
            _list = new List<PrintStationModel>();
            _options = new PropertyList();
        }

        /// <summary>
        /// Creates the instance lazily on first call; later calls return the same object, so every
        /// caller shares one list and one set of options.
        /// </summary>
        public static PrintStationManager GetInstance()
        {
            if (null == _thisInstance)
            {
                _thisInstance = new PrintStationManager();
            }
            return _thisInstance;
        }
        #endregion

        //event
        public event EventHandler<DataChangeEventArgs<PrintStationModel>> PrintStationItemChangeEventHandler;
        /// <summary>
        /// Wraps a single item in a list; a null item gives handlers an empty list rather than a
        /// list holding null.
        /// </summary>
        private void NotifyItemChange(DataChangeFlagEnum flag, PrintStationModel itemAffected)
        {
            List<PrintStationModel> items = new List<PrintStationModel>();

            if (null != itemAffected) items.Add(itemAffected);
            NotifyPrintStationListChange(flag, items);
        }

        private void NotifyPrintStationListChange(DataChangeFlagEnum flag, List<PrintStationModel> itemsAffected)
        {
            if (null != PrintStationItemChangeEventHandler)
            {
                DataChangeEventArgs<PrintStationModel> ev = new DataChangeEventArgs<PrintStationModel>(flag, itemsAffected, null);
                PrintStationItemChangeEventHandler(this, ev);
            }
        }

        #region public properties
        public List<PrintStationModel> PrintStations
        {
            get { return _list; }
        }

        /// <summary>
        /// Only the id is stored, so the getter returns null when the stored id is empty or no
        /// longer matches a station in the list.
        /// </summary>
        public PrintStationModel DefaultPrintStation
        {
            get
            {
                String id = _options.GetProperty("Default", String.Empty);
                return GetItem(id);
            }

            // The old and new defaults are compared as the instances found in the list, and both
            // non-null ones go into one ItemUpdated event so listeners can refresh both. The
            // stored id is taken from value itself, and nothing is stored or raised when both
            // sides resolve to the same station.
            set
            {
                PrintStationModel old = this.DefaultPrintStation;
                PrintStationModel newDefault = null;
                if (null != value)
                {
                    newDefault = GetItem(value.Id);
                }

                if (newDefault != old)
                {
                    _options.SetProperty("Default", (null == value) ? String.Empty : value.Id);
                    List<PrintStationModel> items = new List<PrintStationModel>();
                    if (null != old) items.Add(old);
                    if (null != newDefault) items.Add(newDefault);
                    NotifyPrintStationListChange(DataChangeFlagEnum.ItemUpdated, items);
                }
            }
        }
        #endregion

        #region public functions
        /// <summary>
        /// Matches the printer's serial number against station ids, so a station's id is expected
        /// to equal its printer's serial number.
        /// </summary>
        public PrintStationModel GetPrintStation(PrinterModel printer)
        {
            foreach (PrintStationModel item in this._list)
            {
                if (item.Id.Equals(printer.SerialNo, StringComparison.InvariantCultureIgnoreCase)) return item;
            }
            return null;
        }

        /// <summary>
        /// Returns a new list grouped as physical printers, then virtual printers, then all others,
        /// each group sorted by name. The order of the managed list is not changed.
        /// </summary>
        public List<PrintStationModel> GetSortedPrintStationList()
        {
            List<PrintStationModel> physicalPrinters = new List<PrintStationModel>();
            List<PrintStationModel> virtualPrinters = new List<PrintStationModel>();
            List<PrintStationModel> pcs = new List<PrintStationModel>();

            foreach (PrintStationModel p in _list)
            {
                if (p.IsVirtualPrinter)
                {
                    virtualPrinters.Add(p);
                }
                else
                if (p.IsPrinter)
                {
                    physicalPrinters.Add(p);
                }
                else
                {
                    pcs.Add(p);
                }
            }
            physicalPrinters.Sort(ComparePrintStation);
            virtualPrinters.Sort(ComparePrintStation);
            pcs.Sort(ComparePrintStation);

            physicalPrinters.AddRange(virtualPrinters);
            physicalPrinters.AddRange(pcs);
            return physicalPrinters;
        }

        /// <summary>
        /// Nulls sort first. Names compare after ToUpper, so "lab" and "LAB" tie; for printer
        /// stations a tie then falls back to the printer serial number.
        /// </summary>
        private static int ComparePrintStation(PrintStationModel x, PrintStationModel y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }

            int diff = x.PrettyName.ToUpper().CompareTo(y.PrettyName.ToUpper());
            if (x.IsPrinter || x.IsVirtualPrinter)
            {
                if (diff == 0)
                    diff = x.Printer.SerialNo.ToUpper().CompareTo(y.Printer.SerialNo.ToUpper());
            }
            return diff;
        }

        public PrintStationModel GetItem(String id)
        {
            int index = GetItemIndex(id);
            if (index >= 0)
            {
                return _list[index];
            }
            return null;
        }

        public int GetItemIndex(String id)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// When the id already exists the call does nothing and returns the existing index: the
        /// item is not initialized and no event is raised. A new item is initialized after it joins
        /// the list and before listeners hear of it.
        /// </summary>
        public int AddItem(PrintStationModel item)
        {
            int index = GetItemIndex(item.Id);
            if (index < 0)
            {
                _list.Add(item);
                item.Initialize();
                index = _list.IndexOf(item); //just incase need to sort
                NotifyItemChange(DataChangeFlagEnum.ItemAdded, item);
            }
            return index;
        }

        /// <summary>
        /// An unknown id falls through to AddItem, which raises ItemAdded instead of ItemUpdated.
        /// ItemUpdated is raised even when the same instance is passed back.
        /// </summary>
        public int UpdateItem(PrintStationModel item)
        {
            int index = GetItemIndex(item.Id);

            if (index < 0)
            {
                return AddItem(item);
            }

            // A different instance with the same id replaces the old one at the same position:
            // inserting at index pushes the old item to index + 1, which is then removed.
            if (item != _list[index])  //Assumption: target station in data class is changed
            {
                _list.Insert(index, item);
                _list.RemoveAt(index + 1);
            }
            NotifyItemChange(DataChangeFlagEnum.ItemUpdated, item);
            return _list.IndexOf(item); //just incase need to sort
        }

        /// <summary>
        /// The event carries the whole list passed in, including items that were not in the managed
        /// list.
        /// </summary>
        public void RemoveItems(List<PrintStationModel> items)
        {
            foreach (PrintStationModel item in items)
            {
                _list.Remove(item);

            }
            NotifyPrintStationListChange(DataChangeFlagEnum.ItemRemoved, items);
        }

        /// <summary>
        /// The event is raised whether or not the item was present; the return value tells the
        /// caller whether it was removed.
        /// </summary>
        public bool RemoveItem(PrintStationModel item)
        {
            bool ret = _list.Remove(item);
            NotifyItemChange(DataChangeFlagEnum.ItemRemoved, item);
            return ret;
        }

        /// <summary>
        /// An unknown id returns false and raises no event.
        /// </summary>
        public bool RemoveItem(String id)
        {
            PrintStationModel item = GetItem(id);
            return (null != item) && RemoveItem(item);
        }

        public void Clear()
        {
            _list.Clear();
            // Handlers receive the managed list itself, already empty, not a copy.
            NotifyPrintStationListChange(DataChangeFlagEnum.DataRefreshed, _list);
        }
        #endregion

        #region public load/save funcitons
        public void Load(String folder)
        {
            String fname = FileIOUtility.NormalizeFolderName(folder) + SETTING_FILE;
            LoadData(fname);
        }

        /// <summary>
        /// The current file is copied to .bak before writing. If that copy fails, the method throws
        /// before the file is touched. If writing then fails, the .bak copy is put back, when one
        /// exists, before the error is rethrown.
        /// </summary>
        public void Save(String folder)
        {
            String file = FileIOUtility.NormalizeFolderName(folder) + SETTING_FILE;
            String backup = file + ".bak";

            try
            {
                if (File.Exists(file)) FileIOUtility.SafeCopyFile(file, backup);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to backup print station setting file.", ex);
            }

            try
            {
                SaveData(file);
            }
            catch (Exception ex)
            {
                if (File.Exists(backup)) FileIOUtility.TrySafeCopyFile(backup, file);

                throw new Exception("Failed to save print station setting file.", ex);
            }
        }
        #endregion

        #region private load/save functions
        /// <summary>
        /// The list is cleared before reading, so listeners get one DataRefreshed event with an
        /// empty list and another after loading. The options object is replaced only when the file
        /// has a "General" section, so without one the previous options remain.
        /// </summary>
        private void LoadData(String filename)
        {
            if (null == filename || filename.Length == 0)
            {
                throw new ArgumentNullException("filename");
            }

            this.Clear();

            if (File.Exists(filename))
            {
                XmlSetting settings = new XmlSetting("item");

                settings.Load(filename, true);
                foreach (PropertyList section in settings.Sections)
                {
                    if (section.Id.Equals("General", StringComparison.InvariantCultureIgnoreCase))
                    {
                        _options = section;
                    }
                    else
                    {
                        // Stations are added straight to the list, bypassing AddItem: no
                        // Initialize call, no per-item event and no duplicate-id check. Stations
                        // with no printers are dropped.
                        PrintStationModel printStation = new PrintStationModel();
                        printStation.LoadData(section);

                        if (printStation.Printers.Count > 0) _list.Add(printStation);
                    }
                }

                // keep a copy as backup
                String backupFile = filename + ".good";
                // If copying to the .good file fails, any leftover .good file is deleted, so a
                // .good file that exists matches a file that loaded.
                if (!FileIOUtility.TrySafeCopyFile(filename, backupFile))
                {
                    FileIOUtility.TryDeleteFile(backupFile);
                }
            }
            NotifyPrintStationListChange(DataChangeFlagEnum.DataRefreshed, _list);
        }

        /// <summary>
        /// The options are written first under the id "General", the same section id LoadData looks
        /// for to tell options apart from stations.
        /// </summary>
        private void SaveData(String filename)
        {
            XmlSetting settings = new XmlSetting("item");
            _options.Id = "General";
            settings.AddItem(_options);

            foreach (PrintStationModel item in _list)
            {
                PropertyList properties = new PropertyList();
                item.SaveData(properties);
                settings.AddItem(properties);
            }
            settings.Id = "PrintStations";
            settings.Save(filename);
        }
        #endregion

        #region private variables
        private List<PrintStationModel> _list;
        private PropertyList _options;
        #endregion
    }
}

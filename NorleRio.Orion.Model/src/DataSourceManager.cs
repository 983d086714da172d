using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// The singleton class managing all data sources and keeping the data updated with user changes.
    /// </summary>
    public class DataSourceManager
    {
        /// <summary>
        /// This must be set before Load or Save is called, since both dereference it.
        /// </summary>
        public static IPrintNodeStorageAgent StorageAgent = null; 
        private List<DataSourceModel> _list;
        private static DataSourceManager _thisInstance = null;

        private DataSourceManager()
        {
            _list = new List<DataSourceModel>();
        }

        /// <summary>
        /// Implement the singleton pattern. 
        /// </summary>
        /// <returns></returns>
        public static DataSourceManager GetInstance()
        {
            // The instance is created on the first call, and there is no locking around this
            // check.
            if (_thisInstance == null)
                _thisInstance = new DataSourceManager();

            return _thisInstance;
        }

        /// <summary>
        /// Return the list of data source items.
        /// </summary>
        public List<DataSourceModel> DataSources
        {
            // This is the live list. Changes made through it skip the DBMS check, saving and
            // DataChanged.
            get { return _list; }
        }


        /// <summary>
        /// Implement the data saving error event
        /// </summary>
        public event EventHandler<GeneralErrorEventArgs> SaveDataError;

        public event EventHandler DataChanged;
        /// <summary>
        ///  notify the application when user has updated to the datasource definition
        /// </summary>
        private void NotifyDataChanged()
        {
            // The file is saved before DataChanged is raised. If the save fails, SaveDataError
            // fires first, and DataChanged is still raised afterwards.
            Save();
            if (DataChanged != null)
                DataChanged(this, null);
        }

        #region Public Methods

        /// <summary>
        /// Get one item from the datasource list. the order of the item in the list is corresponding to the sequential number
        /// presented in Orion Print Designer UI.
        /// </summary>
        /// <param name="item">item to get.</param>
        /// <returns></returns>
        public DataSourceModel GetItem(DataSourceModel item)
        {
            // This returns the instance stored in the list that equals item, or null when none
            // does.
            return GetItem(GetItemIndex(item));
        }

        /// <summary>
        /// Return the index of the item; -1 if not present in the list.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public int GetItemIndex(DataSourceModel dataSource)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                // dataSource must not be null. Matching uses Equals, not reference identity.
                if (dataSource.Equals(_list[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Add an item to the datasource list, or update the existing one.
        /// </summary>
        /// <param name="item">item to add.</param>
        /// <returns>Index of the item in the list; -1 if it was not added.</returns>
        public int AddItem(DataSourceModel item)
        {
            int index = GetItemIndex(item);
            if (index == -1)
            {
                index = AddItem(item, false);
            }
            else
            {
                // The stored instance is kept and only its properties are overwritten. References
                // held elsewhere therefore see the change.
                UpdateItem(index, item);
            }

            return index;
        }

        /// <summary>
        /// Copy the properties of the given item into the item at the index.
        /// </summary>
        /// <param name="index">index of the item to update.</param>
        /// <param name="item">item holding the new properties.</param>
        public void UpdateItem(int index, DataSourceModel item)
        {
            // The index must be in range. Otherwise GetItem returns null and CopyProperties is
            // called on null.
            DataSourceModel existing = GetItem(index);
            existing.CopyProperties(item);
            NotifyDataChanged();
        }

        /// <summary>
        /// Remove one item from the datasource list.
        /// </summary>
        /// <param name="item">item to remove.</param>
        /// <returns>True if the item is removed.</returns>
        public bool RemoveItem(DataSourceModel item)
        {
            int n = 0;
            int i = GetItemIndex(item);

            // This removes every entry equal to item, then notifies and saves once.
            while (i >= 0)
            {
                _list.RemoveAt(i);
                i = GetItemIndex(item);
                n++;
            }

            if (n > 0)
            {
                NotifyDataChanged();
                return true;
            }

            return false;
        }

        public void VerifyData()
        {
        }

        public void Load()
        {
            var dataSourceFile = StorageAgent.GetDataSourceDefinitionFile();
            LoadData(dataSourceFile);
        }
        /// <summary>
        /// Save the data source information to local file
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // create the folder if not present
            var datasourcePath = StorageAgent.GetDataSourceDefinitionFile();
            var folder = FileIOUtility.GetPathNameFromFullPath(datasourcePath);
            FileIOUtility.CreateFolder(folder);

            // backup old existing file
            FileIOUtility.RenameToBakFile(datasourcePath);
            try
            {
                // save new file
                SaveData(datasourcePath);
                return true;
            }
            catch (Exception e)
            {
                // The backup rename has already happened by the time this error is reported. The
                // error is reported only through the event, and the return value is false.
                if (SaveDataError != null)
                {
                    SaveDataError(this, new GeneralErrorEventArgs(e.Message, e));
                }
                return false;
            }
        } 
        #endregion

        #region Private Methods

        private DataSourceModel GetItem(int index)
        {
            if ((index >= 0) && (index < _list.Count))
                return _list[index];
            else
                return null;
        }

        private int AddItem(DataSourceModel item, bool noChangeNotification)
        {
            int index = GetItemIndex(item);
            if (index == -1)
            {
                // only if dsn is not empty should it be added to the list
                if (item.DBMS != DBMSTypeEnum.Unknown &&
                    item.GetDBHelper() != null)
                {
                    _list.Add(item);
                    // No equal entry existed before the Add, so this is the last index, Count - 1.
                    index = _list.IndexOf(item);

                    if (!noChangeNotification)
                    {
                        NotifyDataChanged();
                    }
                }
            }
            else
            {
                // This returns -1 for an entry that is already present. The public AddItem handles
                // that case by updating the entry instead.
                index = -1;
            }

            return index;
        }

        /// <summary>
        /// Clear the list of data source item.
        /// </summary>
        private void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// Load the XML formatted data source information saved in the local file.
        /// </summary>
        /// <param name="filename">File name including the full path to the file.</param>
        private void LoadData(string filename)
        {
            // An empty path is rejected the same way as null.
            if (filename == null || filename.Length == 0)
                throw new ArgumentNullException("filename");

            // The list is cleared first, so a reload replaces the entries instead of appending to
            // them.
            Clear();

            var needSave = false;
            if (File.Exists(filename))
            {
                XmlSetting xml = new XmlSetting();

                xml.Load(filename, true);
                foreach (PropertyList spec in xml.Sections)
                {
                    var item = new DataSourceModel();
                    item.LoadData(spec);

                    // These two keys are dropped from every loaded entry, but dropping them does
                    // not set needSave on its own.
                    item.Properties.RemoveProperty("IDColumn");
                    item.Properties.RemoveProperty("TemplateColumn");


                    if (item.DBMS != DBMSTypeEnum.Unknown)
                    {
                        // This converts the old NoBracket flag for ODBC entries. A false value
                        // becomes square-bracket quoting for table and column names, unless a
                        // prefix is already set. The flag is then removed and the file rewritten,
                        // so this runs at most once per entry.
                        if (item.DBMS == DBMSTypeEnum.OdbcDSN || item.DBMS == DBMSTypeEnum.OdbcDSNFile)
                        {
                            // this is for backward compatibility
                            if (item.Properties.Exists("NoBracket"))
                            {
                                var noBracket = item.Properties.GetBoolProperty("NoBracket", true);
                                if (!noBracket)
                                {
                                    if (!item.Properties.Exists("TblNamePrefix"))
                                    {
                                        item.Properties.SetProperty("TblNamePrefix", "[");
                                        item.Properties.SetProperty("TblNameSuffix", "]");
                                        item.Properties.SetProperty("ColNamePrefix", "[");
                                        item.Properties.SetProperty("ColNameSuffix", "]");
                                    }
                                }
                                item.Properties.RemoveProperty("NoBracket");
                                needSave = true;
                            }
                        }

                        // Entries that cannot connect are skipped here, as are entries with an
                        // Unknown DBMS. Both make the list shorter than the file, which triggers a
                        // rewrite.
                        if (item.IsReadyToConnect())
                        {
                            // Passing true suppresses NotifyDataChanged, so loading never saves
                            // once per entry. AddItem also drops duplicates of an entry already
                            // loaded.
                            AddItem(item, true);
                        }
                        else
                            Debug.Print("* Removed Broken Data source * - " + item);
                    }
                }

                //add these lines of code below to resolve ignorance of user-made change in the dsn config file
                // in case of user make a change intruding the consistency of this file (e.g. remove an item or
                // add an invalid one), the data saver agent is going to repair or consolidate the
                // the list in the file. 
                //// need to save if we have found a broken piece & removed it from the list
                if (_list.Count < xml.Sections.Count) needSave = true;

            }

            // This calls SaveData directly rather than Save, so an exception here goes to the
            // caller of Load instead of SaveDataError. needSave is only set inside the File.Exists
            // branch, so the folder already exists.
            if (needSave) SaveData(filename);
        }

        /// <summary>
        /// Save the data source information in the XML format into file.  Method Save() must
        /// be executed before calling this method. otherwise excpetion of the target file can not
        /// be created will be thrown.
        /// </summary>
        /// <param name="filename">File name including the full path to the file.</param>
        private void SaveData(string filename)
        {
            FileIOUtility.RenameToBakFile(filename);

            XmlSetting xml = new XmlSetting();

            foreach (DataSourceModel item in _list)
            {
                var attribute = item.SaveData();
                xml.AddItem(attribute);
            }

            xml.Id = "DataSources";

            xml.Save(filename);
        }
        #endregion
    }
}

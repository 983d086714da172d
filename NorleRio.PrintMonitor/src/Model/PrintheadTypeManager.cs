/*
 * Keeps one shared list of printhead type models, loaded from an XML settings file and saved back
 * to one. GetInstance creates the instance on first call. Initialize stores the folder that Load
 * falls back to when it gets no existing file. Loading clears the list and builds a model per
 * section; a section with NewId is merged over the section it names. Id lookups ignore case. The
 * static orifice-height helper reads the shared instance, so GetInstance must have been called
 * first.
 */
using System;
using System.Collections.Generic;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    ///printhead type控制程序的外觀類別。
    /// </summary>
    public class PrintheadTypeManager
    {
        public const string SETTING_FILE = "PrintheadTypes.Setting";

        //單例管理模式, 只有一個instance存在
        private static PrintheadTypeManager _thisInstance;
        /// <summary>
        /// Normalized by Initialize, and Load joins SETTING_FILE directly onto it.
        /// </summary>
        private string _printerTypeFolder = null;   // store the shared global printer type folder. The printer type should store relative path to this folder.
        private List<PrintheadTypeModel> _list = new List<PrintheadTypeModel>();

        // private constructor to ensure non-public instantiation  
        private PrintheadTypeManager()
            : base()
        {
        }

        /// <summary>
        /// 實作單例管理的概念
        /// </summary>
        /// <returns>對應的instance</returns>
        public static PrintheadTypeManager GetInstance()
        {
            //如果沒生過指標，就new出一個
            if (_thisInstance == null)
                _thisInstance = new PrintheadTypeManager();
            return _thisInstance;
        }

        // -------------------- model -------------------
        public List<PrintheadTypeModel> PrintheadTypes
        {
            get
            {
                // Returns the live list, so callers' changes affect the manager directly.
                return _list;
            }
        }

        /// <summary>
        /// Returns the smallest OrificeHeight over all types, or -1 when the list is empty; the
        /// dHeight &lt; 0 test seeds the minimum with the first item.
        /// </summary>
        public static double GetMinimumPrintheadOrificeHeight()
        {
            double dHeight = -1;
            for (int i = 0; i < _thisInstance.PrintheadTypes.Count; i++)
            {
                if (dHeight < 0 || dHeight > _thisInstance.PrintheadTypes[i].OrificeHeight)
                {
                    dHeight = _thisInstance.PrintheadTypes[i].OrificeHeight;
                }
            }
            return dHeight;
        }

        /// <summary>
        /// True when the ids are equal ignoring case, or when either type's NewId names the other.
        /// The NewId check needs both ids to be loaded types; e.g. "A" with NewId "B" and "B"
        /// loaded gives true for (A, B) and (B, A).
        /// </summary>
        public bool IsSamePrintheadTypeId(string id1, string id2)
        {
            if (id1.Equals(id2, StringComparison.OrdinalIgnoreCase))
                return true;

            // some printhead types will replace with another printhead types
            PrintheadTypeModel item1 = GetItem(id1);
            PrintheadTypeModel item2 = GetItem(id2);
            if (item1 != null && item2 != null)
            {
                if (item1.NewId != string.Empty && item1.NewId.Equals(id2, StringComparison.OrdinalIgnoreCase))
                    return true;

                if (item2.NewId != string.Empty && item2.NewId.Equals(id1, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        public PrintheadTypeModel GetItem(string id)
        {
            int index = GetItemIndex(id);
            if (index >= 0)
            {
                return _list[index];
            }
            return null;
        }

        /// <summary>
        /// Linear, case-insensitive scan; returns the first match or -1.
        /// </summary>
        public int GetItemIndex(string id)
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
        /// Adds only when no item shares the Id ignoring case, and returns the new index; a
        /// duplicate returns -1 and leaves the list unchanged.
        /// </summary>
        public int AddItem(PrintheadTypeModel item)
        {
            int index = GetItemIndex(item.Id);
            if (index < 0)
            {
                _list.Add(item);
                return _list.IndexOf(item);
            }

            return -1;
        }

        /// <summary>
        /// Insert followed by RemoveAt(index + 1) replaces the existing entry at the same position,
        /// so order is kept. A new Id is appended. Returns the item's position.
        /// </summary>
        public int UpdateItem(PrintheadTypeModel item)
        {
            int index = GetItemIndex(item.Id);
            if (index >= 0)
            {
                _list.Insert(index, item);
                _list.RemoveAt(index + 1);
            }
            else
            {
                _list.Add(item);
            }
            return _list.IndexOf(item);
        }

        public bool RemoveItem(PrintheadTypeModel item)
        {
            // Removes by reference, so a different instance with the same Id is not removed.
            return (_list.Remove(item));
        }

        public bool RemoveItem(string id)
        {
            PrintheadTypeModel item = GetItem(id);
            if (item != null)
            {
                return RemoveItem(item);
            }
            return false;
        }

        // -------------------- controller -------------------
        /// <summary>
        /// 整個Collection的清除
        /// </summary>
        public void Clear()
        {
            _list.Clear();
        }

        public void Initialize(string printerTypeFolder)
        {
            _printerTypeFolder = FileIOUtility.NormalizeFolderName(printerTypeFolder);
        }

        /// <summary>
        /// 依照檔案，指定在此的printer，load在inimanager中
        /// </summary>
        /// <param name="file">檔案路徑名稱</param>
        public void Load(string file)
        {
            // Falls back to the shared folder plus SETTING_FILE when file is null, empty or not
            // found. If Initialize was never called, the folder is null and only the bare file
            // name is used.
            string fileToLoad = file;
            if (string.IsNullOrEmpty(file) || !System.IO.File.Exists(file))
            {
                fileToLoad = _printerTypeFolder + SETTING_FILE;
            }
            LoadData(fileToLoad);
        }

        private void LoadData(string filename)
        {
            // A null or empty name throws ArgumentNullException.
            if ((filename == null) || (filename.Length == 0))
                throw new ArgumentNullException("filename");


            // The list is cleared before the existence check, so loading a missing file leaves the
            // manager empty.
            Clear();
            if (System.IO.File.Exists(filename))
            {
                XmlSetting spec = new XmlSetting();
                PropertyList prop = null;
                spec.Load(filename, true);
                foreach (PropertyList item in spec.Sections)
                {
                    // With NewId set, the section spec.GetItem returns for NewId is applied first
                    // and this section's values override it, keeping this section's Id; e.g. "OLD"
                    // with NewId "NEW" yields NEW's values overridden by OLD's, under Id "OLD". If
                    // no section is found, this one is skipped.
                    string newId = item.GetProperty("NewId", string.Empty);
                    if (string.IsNullOrWhiteSpace(newId))
                    {
                        // no NewId designated => user IS using the original info
                        prop = item;
                    }
                    else
                    {
                        // NewId designated => check if previous list contains the printheadtypeid
                        prop = null;
                        PropertyList oriProp = spec.GetItem(newId);
                        if (oriProp != null)
                        {   // user IS NOT using the original => update the info and use the new info
                            prop = new PropertyList();
                            prop.Update(oriProp);
                            prop.Update(item);

                            // always using the original printheadtype id
                            prop.Id = item.Id;
                        }
                    }

                    if (prop != null)
                    {   // update settings from original
                        PrintheadTypeModel it = new PrintheadTypeModel(prop);
                        // UpdateItem means a later section with the same Id replaces an earlier
                        // one in place.
                        UpdateItem(it);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each model's Properties as a section of one XmlSetting with the id
        /// "PrintheadTypes".
        /// </summary>
        public void SaveData(string filename)
        {
            XmlSetting setting = new XmlSetting();

            foreach (PrintheadTypeModel item in _list)
            {
                setting.AddItem(item.Properties);
            }

            setting.Id = "PrintheadTypes";
            setting.Save(filename);
        }

        public void VerifyData()
        {
        }
    }
}

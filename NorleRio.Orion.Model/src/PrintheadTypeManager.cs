/*
 * Keeps a single shared list of printhead type models, loaded from an XML settings file and saved
 * back to one. Initialize sets the folder that Load falls back to, and Load then rebuilds the list
 * through LoadData. LoadData merges each section with the section named by its NewId, and with an
 * optional PrintheadTypes.ADJ file in the same folder. Lookups by id ignore case, and
 * IsSamePrintheadTypeId treats a type whose NewId names another id as the same type.
 */
using System;
using System.Collections.Generic;
using NorleRio.Orion.Utility;
using System.IO;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Manage printerTypes from collection 
    /// </summary>
    public class PrintheadTypeManager
    {
        /// <summary>
        /// Created lazily by GetInstance. GetMinimumPrintheadOrificeHeight reads this field
        /// directly, so GetInstance must run before that call.
        /// </summary>
        private static PrintheadTypeManager _thisInstance = null;

        public const string SETTING_FILE = "PrintheadTypes.Setting";

        private string _printerTypeFolder;

        List<PrintheadTypeModel> _list;

        #region Constructor
        private PrintheadTypeManager()
        {
            _list = new List<PrintheadTypeModel>();
        }

        /// <summary>
        /// Get or create instance
        /// </summary>
        /// <returns></returns>
        public static PrintheadTypeManager GetInstance()
        {
            if (_thisInstance == null)
                _thisInstance = new PrintheadTypeManager();
            return _thisInstance;
        }
        #endregion

        #region Properties
        public List<PrintheadTypeModel> PrintheadTypes
        {
            get
            {
                return _list;
            }
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Returns the smallest OrificeHeight in the list, or -1 when the list is empty. The -1
        /// start value also marks that nothing has been seen yet, so heights 0.5 and 0.3 give 0.3.
        /// </summary>
        public static double GetMinimumPrintheadOrificeHeight()
        {
            double orificeHeight = -1;
            for (int i = 0; i < _thisInstance.PrintheadTypes.Count; ++i)
                if (orificeHeight < 0 || orificeHeight > _thisInstance.PrintheadTypes[i].OrificeHeight)
                    orificeHeight = _thisInstance.PrintheadTypes[i].OrificeHeight;
            return orificeHeight;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Ids match when they are equal ignoring case, or when both name loaded types and either
        /// type's NewId equals the other id. A loaded type with NewId "B" therefore matches "B"
        /// when "B" is also loaded.
        /// </summary>
        public bool IsSamePrintheadTypeId(string id1, string id2)
        {
            if (id1.Equals(id2, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            else
            {
                PrintheadTypeModel ptm1 = GetItem(id1);
                PrintheadTypeModel ptm2 = GetItem(id2);
                if (ptm1 != null && ptm2 != null)
                {
                    if (ptm1.NewId != string.Empty && ptm1.NewId.Equals(id2, StringComparison.OrdinalIgnoreCase))
                        return true;
                    if (ptm2.NewId != string.Empty && ptm2.NewId.Equals(id1, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Get printerType from id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PrintheadTypeModel GetItem(string id)
        {
            int index = GetItemIndex(id);
            if (index >= 0)
            {
                return (PrintheadTypeModel)_list[index];
            }
            else
                return null;
        }

        /// <summary>
        /// Get printerType's index from id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetItemIndex(string id)
        {
            for (int i = 0; i < _list.Count; ++i)
            {
                // Linear search that ignores case; the first match wins.
                if (((PrintheadTypeModel)_list[i]).Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Add printerType to list
        /// </summary>
        /// <param name="item">printerType</param>
        /// <returns>index of new printerType, return -1 if it already exist</returns>
        public int AddItem(PrintheadTypeModel item)
        {
            // Refuses a second item whose id differs from an existing one only by case.
            int index = GetItemIndex(item.Id);
            if (index < 0)
            {
                _list.Add(item);
                return _list.IndexOf(item);
            }
            else
                return -1;
        }

        /// <summary>
        /// Update printerType if exist, otherwise add one to collection
        /// </summary>
        /// <param name="item">printerType</param>
        /// <returns>index of new/update printerType</returns>
        public int UpdateItem(PrintheadTypeModel item)
        {
            int index = GetItemIndex(item.Id);
            if (index >= 0)
            {
                // Inserting before removing keeps the new item at the old item's position: the old
                // item moves to index + 1 and is removed from there.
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
            return _list.Remove(item);
        }

        public bool RemoveItem(string id)
        {
            PrintheadTypeModel ptm = GetItem(id);
            if (ptm != null)
            {
                return RemoveItem(ptm);
            }
            else
                return false;
        }

        public void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// Initialize PrinterTypeManager
        /// </summary>
        /// <param name="printerTypeFolder">Printer tyeps folder</param>
        public void Initialize(string printerTypeFolder)
        {
            _printerTypeFolder = FileIOUtility.NormalizeFolderName(printerTypeFolder);
        }

        /// <summary>
        /// Load printer types
        /// </summary>
        /// <param name="filename">Settings file name, if empty it will use default name</param>
        public void Load(string filename)
        {
            // When filename is empty or not on disk, the folder given to Initialize plus
            // SETTING_FILE is used instead. Before Initialize the folder is null, so the bare file
            // name is used, relative to the current directory.
            string settingFile = filename;
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                settingFile = _printerTypeFolder + SETTING_FILE;
            }

            LoadData(settingFile);
        }

        void LoadData(string filename)
        {
            if (filename == null || filename.Length == 0) throw new ArgumentNullException("filename");

            // The list is cleared before the file check, so a missing file leaves no types loaded.
            Clear();
            if (File.Exists(filename))
            {
                XmlSetting settings = new XmlSetting();
                settings.Load(filename, false);

                XmlSetting adjSetttings = null;
                string pathname = FileIOUtility.GetPathNameFromFullPath(filename);
                string adjFile = pathname + "PrintheadTypes.ADJ";
                // Every type is kept when there is no adjustment file or it has no General
                // section. A General section without KeepNotListed drops the types the file does
                // not list.
                bool keepNotListed = true;
                if (File.Exists(adjFile))
                {
                    adjSetttings = new XmlSetting();
                    adjSetttings.Load(adjFile, false);
                    PropertyList generalProps = adjSetttings.GetItem("General");
                    if (generalProps != null)
                    {
                        keepNotListed = generalProps.GetBoolProperty("KeepNotListed", false);
                    }
                }

                PropertyList templateModel = null;
                foreach (PropertyList propList in settings.Sections)
                {
                    string newId = propList.GetProperty("NewId", string.Empty);
                    // A section without NewId is used as it stands.
                    if (string.IsNullOrWhiteSpace(newId))
                    {
                        templateModel = propList;
                    }
                    else
                    {
                        templateModel = null;
                        // A section with NewId starts from a copy of the section named by NewId,
                        // overrides it with its own properties and keeps its own id. The lookup
                        // searches the whole file, so section order does not matter. The type is
                        // skipped when no such section exists.
                        PropertyList oldModel = settings.GetItem(newId);
                        if (oldModel != null)
                        {
                            templateModel = new PropertyList();
                            templateModel.Update(oldModel);
                            templateModel.Update(propList);
                            templateModel.Id = propList.Id;
                        }
                    }

                    // Adjustment properties are applied last, so they override both the base
                    // section and the NewId section.
                    if (adjSetttings != null && templateModel != null)
                    {
                        PropertyList adjModel = adjSetttings.GetItem(templateModel.Id);
                        if (adjModel != null)
                            templateModel.Update(adjModel);
                        else if (!keepNotListed)
                            templateModel = null;
                    }

                    if (templateModel != null)
                    {
                        PrintheadTypeModel printheadTypeModel = new PrintheadTypeModel(templateModel);
                        // UpdateItem lets a later section with the same id replace an earlier one
                        // in place.
                        UpdateItem(printheadTypeModel);
                    }
                }
            }
        }

        public void SaveData(string filename)
        {
            // Builds a new document from each model's Properties, in list order, under the id
            // "PrintheadTypes".
            XmlSetting settings = new XmlSetting();
            foreach (PrintheadTypeModel printerType in _list)
            {
                settings.AddItem(printerType.Properties);
            }
            settings.Id = "PrintheadTypes";
            settings.Save(filename);
        }

        public void VerifyData()
        {
        }
        #endregion
    }
}

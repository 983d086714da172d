/*
 * Keeps one shared, in-memory list of printer types, fills it from an XML setting file, writes it
 * back to one, and answers serial-number questions against it. GetInstance creates the single
 * manager on first use. Initialize sets the folder that Load falls back to when it gets no usable
 * file, and LoadData clears the list before adding each XML section as a printer type. Serial
 * lookups walk the list in order, and the first printer type whose IsValidSerialNo accepts the
 * number decides; printhead lookups then search that type's compatible printhead ids through the
 * PrintheadTypeManager singleton. Virtual serial numbers come from filling a printhead's sample
 * format and stepping a sequence, month and year until no listed printer already uses the number.
 */
#region " Imports "

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

#endregion

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Class is a singletion class for printer type
    /// </summary>
    public class PrinterTypeManager
    {
        #region " Private Fields "

        /// <summary>
        /// File name that Load appends to the printer type folder when the caller gives no file, or
        /// a file that does not exist.
        /// </summary>
        public const string SETTING_FILE = "PrinterTypes.Setting";

        
        #endregion

        #region " Constructors "

        /// <summary>
        /// Returns PrinterTypeManager GetInstance() method instead.
        /// </summary>
        private PrinterTypeManager()
        {
            // The list starts empty, so lookups return null or -1 until Load or AddItem fills it.
            _list = new List<PrinterTypeModel>();
        }

        #endregion

        #region " Static Methods "

        public static PrinterTypeManager GetInstance()
        {
            // The manager is created on the first call, and every later call returns that same
            // object and its list.
            if (_thisInstance == null)
            {
                _thisInstance = new PrinterTypeManager();
            }

            return _thisInstance;
        }

        public static bool IsValidSerialNo(string serialNo)
        {
            // Null or empty input is rejected at once; otherwise the raw string, not trimmed or
            // upper-cased, is offered to each printer type until one accepts it.
            if (!string.IsNullOrEmpty(serialNo))
            {
                foreach (PrinterTypeModel item in PrinterTypeManager.GetInstance().PrinterTypes)
                {
                    if (item.IsValidSerialNo(serialNo))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        public static string CreateVirtualPrinterSerialNo(PrinterTypeModel printerType, PrintheadTypeModel printheadType, List<PrinterModel> printerListToCheck)
        {
            string serialNo = string.Empty;
            // If either type is null, the loop is skipped and an empty string is returned.
            if ((printerType != null) && (printheadType != null))
            {
                // The search starts at sequence 1 of January 2002 and moves forward, so the first
                // free number in that order is returned.
                int month = 1;
                int year = 2002;
                int sequenceNo = 1;
                bool duplicateSerialNo = true;
                while (duplicateSerialNo)
                {
                    serialNo = CreateTrialPrinterSerialNo(printerType, printheadType, year, month, sequenceNo);
                    duplicateSerialNo = false;
                    
                    // With no list to check, the first trial number is accepted at once.
                    if (printerListToCheck != null)
                    {
                        foreach (PrinterModel printer in printerListToCheck)
                        {
                            // Matching ignores case, so a listed printer whose number differs only
                            // in letter case still counts as taken.
                            if (serialNo.Equals(printer.SerialNo, StringComparison.OrdinalIgnoreCase))
                            {
                                duplicateSerialNo = true;
                                break;
                            }
                        }                                
                    }

                    if (duplicateSerialNo)
                    {
                        sequenceNo++;
                        // After sequence 999 the number rolls to sequence 1 of the next month, and
                        // after December to January of the next year; for example, 999 in December
                        // 2002 that is taken leads next to 001 in January 2003.
                        if (sequenceNo > 999)
                        {
                            sequenceNo = 1;
                            month++;
                            if (month > 12)
                            {
                                year++;
                                month = 1;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            
            return serialNo;
        }

        public static string CreateTrialPrinterSerialNo(PrinterTypeModel printerType, PrintheadTypeModel printheadType, int year, int month, int sequenceNo)
        {
            // The printhead's SNSampleFormat is the template, and the printerType argument is not
            // read here.
            StringBuilder serialNo = new StringBuilder(printheadType.SNSampleFormat);

            // For year 2002, month 1 and sequence 1, the placeholders become "02", "01" and "001";
            // only the exact lower-case placeholders %y, %m and %n are replaced, and each one is
            // replaced wherever it occurs.
            serialNo.Replace("%y", year.ToString("0000").Substring(2, 2)); // Get year as YY format.
            serialNo.Replace("%m", month.ToString("00"));
            serialNo.Replace("%n", sequenceNo.ToString("000"));

            return serialNo.ToString();
        }

        #endregion

        #region " Public Methods "

        public PrinterTypeModel GetPrinterTypeFromSerialNo(string serialNo)
        {
            if (string.IsNullOrEmpty(serialNo))
            {
                return null;
            }

            // Unlike the static IsValidSerialNo, the number is trimmed and upper-cased before
            // matching.
            string trimmedSerialNo = serialNo.Trim().ToUpperInvariant();

            // Check serial number pattern.
            string id = string.Empty;
            foreach (PrinterTypeModel printerType in PrinterTypes)
            {
                if (printerType.IsValidSerialNo(trimmedSerialNo))
                {
                    id = printerType.Id;
                    break;
                }
            }

            // When no type matches, id stays empty and the result is whatever GetItem finds for an
            // empty id, normally null.
            return GetItem(id);

        }    

        public int GetMaxSNLength()
        {
            // Returns 0 when there are no printer types or none lists a length.
            int maxSNLength = 0;
            foreach (PrinterTypeModel printerType in PrinterTypes)
            {
                foreach (int snLength in printerType.SNLength)
                {
                    if (maxSNLength < snLength)
                    {
                        maxSNLength = snLength;
                    }
                }
            }

            return maxSNLength;
        }

        public int GetMinSNLength()
        {
            // 65535 is the starting bound, so it is also the result when no printer type lists any
            // length.
            int minSNLength = 65535;
            foreach (PrinterTypeModel printerType in PrinterTypes)
            {
                foreach (int snLength in printerType.SNLength)
                {
                    if (minSNLength > snLength)
                    {
                        minSNLength = snLength;
                    }
                }
            }

            return minSNLength;
        }

        public PrintheadTypeModel GetPrintheadTypeFromSerialNo(PrinterTypeModel printerType, string serialNo, int jets)
        {
            PrintheadTypeModel palletPrinterphead = null;

            // A null printer type skips the search and returns null without throwing.
            if (printerType != null)
            {
                PrintheadTypeManager pManager = PrintheadTypeManager.GetInstance();

                string[] printheadTypeIds = printerType.CompatiblePrintheadTypes;

                // Check serial number pattern using all pallet inkcartridge type that belonging to the specific printer
                for (int i = 0; i < printheadTypeIds.Length; ++i)
                {
                    palletPrinterphead = pManager.GetItem(printheadTypeIds[i]);
                    if (palletPrinterphead != null)
                    {
                        if (palletPrinterphead.IsValidSerialNo(serialNo) && 
                            (jets == 0 || jets == palletPrinterphead.Jets || (jets == 384 && palletPrinterphead.Jets == 382)))
                        {
                            break;
                        }
                        else
                        {
                            // The variable is reset so that an id that matches nothing does not
                            // leave a half-matched printhead behind when the loop ends.
                            palletPrinterphead = null;
                        }
                    }
                }

                // Check with samples if pattern checking fails.
                if (palletPrinterphead == null)
                {
                    // Second pass ignores the serial number and takes the first compatible
                    // printhead, in listed order, that passes the same jet test.
                    for (int i = 0; i < printheadTypeIds.Length; ++i)
                    {
                        palletPrinterphead = pManager.GetItem(printheadTypeIds[i]);
                        if (palletPrinterphead != null)
                        {
                            if (jets == 0 || jets == palletPrinterphead.Jets || 
                                (jets == 384 && palletPrinterphead.Jets == 382))
                            {
                                break;
                            }
                            else
                            {
                                palletPrinterphead = null;
                            }
                        }
                    }
                }

                // Only reached with a non-null printer type, so an exception here means no
                // compatible printhead fits the jet count.
                if (palletPrinterphead == null)
                {
                    throw new Exception(ThisUtils.GetResourceString("MODEL_ERROR_INVALIDPRINTHEADTYPE", serialNo, jets));
                }
            }

            return palletPrinterphead;
        }

        public PrintheadTypeModel GetPrintheadTypeFromSerialNo(string serialNo, int jets)
        {
            // If the serial number matches no printer type, the overload below gets null and
            // returns null instead of throwing.
            PrinterTypeModel printerType = GetPrinterTypeFromSerialNo(serialNo);

            return GetPrintheadTypeFromSerialNo(printerType, serialNo, jets);
        }

        #endregion

        #region " Public Properties "

        public string PrinterTypeFolder
        {
            get { return _printerTypeFolder; }
        }

        public List<PrinterTypeModel> PrinterTypes
        {
            get { return _list; }
        }

        /// <summary>
        /// Get the list of distinct print software ids of the enabled printer types, or of all printer types if requested.
        /// </summary>
        public IList<string> GetPrintSoftwareIdList(IList<bool> inkSystemUpdateList, IList<string> utilityUpdateList, bool includeAllPrinterTypes)
        {
            List<string> printSoftwareIdList = new List<string>();

            // inkSystemUpdateList is cleared first, but utilityUpdateList is only appended to, so
            // its entries line up with the returned ids only when it is passed in empty.
            if (inkSystemUpdateList != null)
            {
                inkSystemUpdateList.Clear();
            }


            PrintheadTypeManager ptManager = PrintheadTypeManager.GetInstance();
            foreach (PrinterTypeModel printerType in _list)
            {
                // Disabled printer types count only when includeAllPrinterTypes is true.
                if (printerType.Enabled || includeAllPrinterTypes)
                {
                    string id = printerType.PrintSoftwareId;

                    // Check dup
                    for (int i = 0; i < printSoftwareIdList.Count; ++i)
                    {
                        // Ids are compared without regard to case, so the first printer type in
                        // list order supplies the entry, and later types with the same id add
                        // nothing.
                        if (id.Equals(printSoftwareIdList[i], StringComparison.OrdinalIgnoreCase))
                        {
                            id = string.Empty;
                            break;
                        }
                    }                   

                    // Add to list
                    if (!string.IsNullOrEmpty(id))
                    {
                        printSoftwareIdList.Add(id);

                        // Each output list grows by one entry per added id, so index k in all of
                        // them describes the same print software id.
                        if (inkSystemUpdateList != null)
                        {
                            inkSystemUpdateList.Add(printerType.SupportInkSystemConfigUpdate);
                        }

                        if (utilityUpdateList != null)
                        {
                            utilityUpdateList.Add(printerType.UtilityUpdateList);
                        }
                    }
                }
            }

            return printSoftwareIdList;
        }

        #endregion

        #region " Public Methods for arraylist "

        public PrinterTypeModel GetItem(string id)
        {
            int i = GetItemIndex(id);
            if (i >= 0)
            {
                return _list[i];
            }
            else
            {
                return null;
            }
        }

        public int GetItemIndex(string id)
        {
            // Linear scan comparing ids without regard to case; returns the first match or -1.
            for (int i=0; i<_list.Count; i++)
            {
                if (_list[i].Id.Equals(id, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            return -1;
        }

        public int AddItem(PrinterTypeModel item)
        {
            int i = GetItemIndex(item.Id);
            // An id already present, in any letter case, is refused with -1 and the list is left
            // unchanged.
            if (i < 0)
            {
                _list.Add(item);
                return _list.IndexOf(item);
            }
            else
            {
                return -1;
            }
        }

        public int UpdateItem(PrinterTypeModel item)
        {
            int i = GetItemIndex(item.Id);
            if (i >= 0)
            {
                // Inserting at the found index pushes the old item to i+1, where it is removed, so
                // the replacement keeps the old position.
                _list.Insert(i, item);
                _list.RemoveAt(i+1);
            }
            else
            {
                // An unknown id is appended, so UpdateItem also works as add-or-replace.
                _list.Add(item);
            }

            return _list.IndexOf(item);
        }

        public bool RemoveItem(PrinterTypeModel item)
        {
            return _list.Remove(item);
        }

        public bool RemoveItem(string id)
        {
            // Removes by case-insensitive id; returns false when the id is not in the list.
            PrinterTypeModel item = GetItem(id);
            if (item != null)
            {
                return RemoveItem(item);
            }

            return false;
        }

        public void Clear()
        {
            _list.Clear();
        }
        #endregion

        #region " Public Methods - Persistence "

        public void Initialize(string printerTypeFolder)
        {
            _printerTypeFolder = FileIOUtility.NormalizeFolderName(printerTypeFolder);
        }

        public void Load(string file)
        {
            string filename = file;
            // Falls back to the folder set by Initialize; if Initialize was never called, the null
            // folder joins as an empty string and only the bare file name is used.
            if (string.IsNullOrEmpty(file) || (!File.Exists(file)))
            {
                filename = _printerTypeFolder + SETTING_FILE;
            }

            LoadData(filename);
        }

        #endregion

        #region " Private Methods - File Access"

        /// <summary>
        /// Load data from file.
        /// </summary>
        /// <param name="filename"></param>
        /// <remarks>
        /// <list type="bullet">
        ///     <item>
        ///         <term>Terms and abbreviation using </term>
        ///         <description>The <c>LoadData(string)</c> method load data from @filename!</description>
        ///     </item>
        ///     <item>
        ///         <term>Single code word using </term>
        ///         <description>The <see cref="LoadData(string)"/> method load data from @filename!</description>
        ///     </item>
        /// </list>
        /// </remarks>
        private void LoadData(string filename)
        {
            // Empty and null names are both rejected with ArgumentNullException.
            if (filename == null || filename.Length == 0)
                throw new System.ArgumentNullException("filename");

            // The list is cleared before the file check, so a missing file leaves the manager
            // empty rather than keeping the earlier data.
            Clear();

            if (File.Exists(filename))
            {
                XmlSetting xmlSetting = new XmlSetting();
                xmlSetting.Load(filename, true);
                
                foreach (PropertyList propertyList in xmlSetting.Sections)
                {
                    PrinterTypeModel printerType = new PrinterTypeModel(propertyList);
                    // UpdateItem is used rather than AddItem, so a later section with the same id
                    // replaces the earlier one in its place.
                    UpdateItem(printerType);
                }
            }
        }

        /// <summary>
        /// Save data to file.
        /// </summary>
        /// <param name="filename"></param>
        /// <remarks>
        /// <list type="bullet">
        ///     <item>
        ///         <term>Terms and abbreviation using </term>
        ///         <description>The <c>SaveData(string)</c> method saves data to @filename!</description>
        ///     </item>
        ///     <item>
        ///         <term>Single code word using </term>
        ///         <description>The <see cref="SaveData(string)"/> method saves data to @filename!</description>
        ///     </item>
        /// </list>
        /// </remarks>
        public void SaveData(string filename)
        {
            #region " Add new item to XmlSetting"
            // Each printer type's Properties becomes one section, in list order, which is the form
            // LoadData reads back into PrinterTypeModel objects.
            XmlSetting xmlSetting = new XmlSetting();
            foreach (PrinterTypeModel item in _list)
            {
                xmlSetting.AddItem(item.Properties);
            }
            #endregion

            #region " Write data to XML file"
            xmlSetting.Id = "PrinterTypes";

            xmlSetting.Save(filename);
            #endregion

        }

        public void VerifyData()
        {

        }
        #endregion


        #region " Private Fields "

        /// <summary>
        /// Shared single instance, set by the first GetInstance call.
        /// </summary>
        private static PrinterTypeManager _thisInstance;
        /// <summary>
        /// Folder set by Initialize and used by Load when no usable file is given.
        /// </summary>
        private string _printerTypeFolder;
        /// <summary>
        /// Printer types in load or insertion order; lookups, duplicate checks and first-match
        /// rules all follow this order.
        /// </summary>
        private List<PrinterTypeModel> _list;
        #endregion
    }
}

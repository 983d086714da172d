/*
 * Keeps the single in-memory list of print node models and persists it to the print node
 * definition file through the static storage agent. Add, update, remove and move operations change
 * the list and then call RaiseEvent, which saves the whole list before it notifies subscribers.
 * Loading and importing read the XML file and rename legacy printer types in it. Loading also
 * registers printers that the file references but the printer manager does not yet know, using
 * copies from a native printer definition file, and reports them back as temporary printers.
 * Static helpers read print node or printer id lists from a file without changing the managed
 * list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NorleRio.Orion.Utility;
namespace NorleRio.Orion.Model
{
    public class PrintNodeManager
    {
        /// <summary>
        /// Supplies file names, graphic paths and messages; it must be assigned before Load, Save,
        /// RemoveItem, DuplicateItem or GetPrintNodeFromMessageFileFullName is called, because each
        /// of them dereferences it directly.
        /// </summary>
        public static IPrintNodeStorageAgent StorageAgent = null;
        #region private variables
        /// <summary>
        /// Holds the print nodes in display order; MoveUp/MoveDown reorder it and Save writes it
        /// out in this order.
        /// </summary>
        private List<PrintNodeModel> _list = null;
        #endregion
        #region singleton
        /// <summary>
        /// Created on the first GetInstance call and kept for the life of the process, so every
        /// caller shares one list.
        /// </summary>
        private static PrintNodeManager _thisInstance = null;
        private PrintNodeManager()
        {
            _list = new List<PrintNodeModel>();
        }
        /// <summary>
        /// Singleton
        /// </summary>
        public static PrintNodeManager GetInstance()
        {
            if (_thisInstance == null) _thisInstance = new PrintNodeManager();

            return _thisInstance;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Returns the live list itself, not a copy; adding or removing through it skips
        /// RaiseEvent, so nothing is saved and no change event is raised.
        /// </summary>
        public List<PrintNodeModel> PrintNodes
        {
            get
            {
                return _list;
            }
        }
        #endregion
        #region public events
        /// <summary>
        /// The event raised when error occurs when 
        /// serializing data.
        /// </summary>
        public event EventHandler<GeneralErrorEventArgs> SaveDataError;
        /// <summary>
        /// The event raised when data change occurs
        /// </summary>
        public event EventHandler<DataChangeEventArgs<PrintNodeModel>> DataChangeEventHandler;

        /// <summary>
        /// Add, update and remove flags first write the whole list to disk through Save and only
        /// then notify subscribers, so handlers see the saved state; DataRefreshed only notifies. A
        /// failed save is reported through SaveDataError and does not stop the change event.
        /// </summary>
        private void RaiseEvent(DataChangeFlagEnum flag, PrintNodeModel itemAffected)
        {
            switch (flag)
            {
                case DataChangeFlagEnum.ItemAdded:
                case DataChangeFlagEnum.ItemUpdated:
                case DataChangeFlagEnum.ItemRemoved:
                    Save();
                    break;
            }

            if (DataChangeEventHandler != null)
            {
                DataChangeEventArgs<PrintNodeModel> args = new DataChangeEventArgs<PrintNodeModel>(flag, itemAffected);
                DataChangeEventHandler(this, args);
            }
        }
        /// <summary>
        /// Returns null when no item has the id; the lookup is case-insensitive through
        /// GetItemIndex.
        /// </summary>
        public PrintNodeModel GetItem(string id)
        {
            int idx = GetItemIndex(id);
            if (idx >= 0)
                return _list[idx];
            else
                return null;
        }
        /// <summary>
        /// Returns the first node whose name matches ignoring case, or null when none matches.
        /// </summary>
        public PrintNodeModel GetItemByName(string name)
        {
            foreach (PrintNodeModel p in _list)
            {
                if (p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) return p;
            }

            return null;
        }
        /// <summary>
        /// Linear scan comparing ids ordinally, ignoring case, so "ab1" and "AB1" find the same
        /// node; -1 means not found.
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
        /// Rejects an item whose id already exists (returns -1) instead of replacing it; UpdateItem
        /// is the path that replaces. On success the list is saved and the new index returned,
        /// normally Count - 1.
        /// </summary>
        public int AddItem(PrintNodeModel item)
        {
            PrintNodeModel p = GetItem(item.Id);
            if (p == null)
            {
                _list.Add(item);
                this.RaiseEvent(DataChangeFlagEnum.ItemAdded, item);

                return _list.IndexOf(item);
            }
            else
                return -1;
        }
        /// <summary>
        /// Always raises an event, so an update is saved even when the same instance was already in
        /// the list and was changed in place.
        /// </summary>
        public int UpdateItem(PrintNodeModel item)
        {
            return AddOrUpdateItem(item, true);
        }
        /// <summary>
        /// Three cases. If this instance is already in the list, it only raises ItemUpdated. If
        /// another object with the same id exists, it swaps in the new object at that slot, for
        /// example [A(id1), B(id2)] with B'(id2) gives [A, B'] and returns 1. Otherwise it appends
        /// and raises ItemAdded. With raiseEvent false nothing is saved, which callers rely on when
        /// they load or batch changes.
        /// </summary>
        private int AddOrUpdateItem(PrintNodeModel item, bool raiseEvent)
        {
            if (_list.Contains(item))
            {
                if (raiseEvent)
                {
                    RaiseEvent(DataChangeFlagEnum.ItemUpdated, item);
                }

            }
            else
            {
                int idx = this.GetItemIndex(item.Id);
                if (idx >= 0)
                {
                    PrintNodeModel p = _list[idx];
                    _list.RemoveAt(idx);
                    _list.Insert(idx, item);

                    if (raiseEvent)
                    {
                        RaiseEvent(DataChangeFlagEnum.ItemUpdated, item);
                    }
                }
                else
                {
                    _list.Add(item);
                    if (raiseEvent)
                    {
                        this.RaiseEvent(DataChangeFlagEnum.ItemAdded, item);
                    }
                }
            }

            return _list.IndexOf(item);
        }
        /// <summary>
        /// Only when the instance was in the list does it delete the bitmap files of the node's
        /// bitmap substrates from the graphics location, then save and notify. Returns false
        /// without touching files for an instance not in the list.
        /// </summary>
        public bool RemoveItem(PrintNodeModel item)
        {
            if (_list.Remove(item))
            {
                string fname;
                foreach (SubstrateModel substrate in item.Substrates)
                {
                    if (substrate.IsBitmapSubstrate())
                    {
                        fname = StorageAgent.GetRelatedGraphicFileFullPath(substrate.SubstrateBmpFileName);
                        FileIOUtility.TryDeleteFile(fname);
                    }
                }

                this.RaiseEvent(DataChangeFlagEnum.ItemRemoved, item);

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Resolves the id case-insensitively and delegates, so file deletion and saving happen the
        /// same way as for the object overload.
        /// </summary>
        public bool RemoveItem(string id)
        {
            PrintNodeModel p = GetItem(id);
            if (p != null)
            {
                return RemoveItem(p);
            }

            return false;
        }

        /// <summary>
        /// Builds a clone with Duplicate and renames it only when newName is neither null nor
        /// empty. The clone is not added to the list; the caller must add it.
        /// </summary>
        public PrintNodeModel DuplicateItem(PrintNodeModel item, string newName)
        {
            PrintNodeModel p = item.Duplicate();
            if ((newName != null) && (newName != string.Empty))
                p.Name = newName;

            try
            {
                SubstrateModel mySubstrate;
                SubstrateModel otherSubstrate;
                string sourceFileName;
                string destinationFileName;
                // Pairs substrates by index between the clone and the source and copies each
                // source bitmap file to the clone's bitmap file name, so the clone gets its own
                // copy of each background image.
                for (int i = 0; i < p.Substrates.Count; i++)
                {
                    mySubstrate = p.Substrates[i];
                    otherSubstrate = item.Substrates[i];

                    if (otherSubstrate.IsBitmapSubstrate())
                    {
                        sourceFileName = StorageAgent.GetRelatedGraphicFileFullPath(otherSubstrate.SubstrateBmpFileName);
                        destinationFileName = StorageAgent.GetRelatedGraphicFileFullPath(mySubstrate.SubstrateBmpFileName);
                        FileIOUtility.SafeCopyFile(sourceFileName, destinationFileName);
                    }

                }
            }
            catch (Exception e)
            {
                // Any copy failure discards the clone and rethrows with the inner message
                // appended, so the caller never receives a partially copied duplicate.
                p = null;
                throw new Exception("Failed to copy substrate background bitmap.\n\n" + e.Message);
            }

            return p;
        }
        /// <summary>
        /// Empties the list and raises only DataRefreshed, which does not save, so the file on disk
        /// is left as it was.
        /// </summary>
        public void Clear()
        {
            _list.Clear();
            RaiseEvent(DataChangeFlagEnum.DataRefreshed, null);
        }
        /// <summary>
        /// Case-insensitive name check across all nodes except the one whose id matches
        /// printNodeToSkip, so a node being renamed does not clash with its own current name; pass
        /// null to check every node.
        /// </summary>
        public bool IsPrintNodeNameExisting(string name, PrintNodeModel printNodeToSkip)
        {
            foreach (PrintNodeModel p in _list)
            {
                if (printNodeToSkip == null || !p.Id.Equals(printNodeToSkip.Id, StringComparison.OrdinalIgnoreCase))
                {
                    if (name.Equals(p.Name, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Swaps the node with its predecessor, for example [A, B, C] with C gives [A, C, B], then
        /// saves through ItemUpdated. Matching is by reference, and the first node returns false.
        /// </summary>
        public bool MoveUpPrintNode(PrintNodeModel printNode)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i] == printNode)
                {
                    // can only be moved if it's not first item
                    if (i > 0)
                    {
                        _list[i] = _list[i - 1];
                        _list[i - 1] = printNode;

                        RaiseEvent(DataChangeFlagEnum.ItemUpdated, printNode);

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Mirror of MoveUpPrintNode: [A, B, C] with A gives [B, A, C]; the last node, or a node
        /// not in the list, returns false.
        /// </summary>
        public bool MoveDownPrintNode(PrintNodeModel printNode)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i] == printNode)
                {
                    // can only be moved if it's not last item
                    if (i < _list.Count - 1)
                    {
                        _list[i] = _list[i + 1];
                        _list[i + 1] = printNode;

                        RaiseEvent(DataChangeFlagEnum.ItemUpdated, printNode);

                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Returns a new list, so sorting does not change the stored order; names are compared with
        /// string.CompareTo, which is culture-sensitive. configuredOKOnly keeps only nodes whose
        /// IsConfiguredOK returns true.
        /// </summary>
        public List<PrintNodeModel> GetSortedPrintNodeList(bool configuredOKOnly)
        {
            List<PrintNodeModel> list = new List<PrintNodeModel>();

            if (configuredOKOnly)
            {
                foreach (PrintNodeModel p in _list)
                {
                    if (p.IsConfiguredOK())
                        list.Add(p);
                }
            }
            else
            {
                list.AddRange(_list);
            }

            list.Sort((p1, p2) => p1.Name.CompareTo(p2.Name));

            return list;
        }
        #endregion

        #region public methods (load, save)
        /// <summary>
        /// Load
        /// </summary>
        private void LoadData(string filename, string nativePrinterDefinitionFile, IList<PrinterModel> unregisteredPrinters, IList<string> warnings)
        {
            // Only a null or empty name is rejected; a name for a file that does not exist is
            // allowed, and then the current list is kept and only DataRefreshed is raised.
            if ((filename == null) || (filename.Length == 0))
                throw new ArgumentNullException("filename");

            if (System.IO.File.Exists(filename))
            {
                List<PrinterModel> nativePrinters = new List<PrinterModel>();
                // The native printer file is optional; without it no unregistered printer can be
                // matched, so none is registered as temporary.
                if (nativePrinterDefinitionFile != string.Empty && System.IO.File.Exists(nativePrinterDefinitionFile))
                {
                    nativePrinters = PrinterManager.LoadPrinterList(nativePrinterDefinitionFile, warnings);
                }

                // have to load document to get ID list
                XmlDocument doc = new XmlDocument();
                // Turning off the resolver stops the loader from fetching external DTDs or
                // entities named in the file.
                doc.XmlResolver = null;
                doc.Load(filename);
                // Rewrites legacy printer types in the document, and saves it back, before any
                // node is parsed, so parsing only sees the new type name.
                UpdateJetline7(doc, filename);

                // temporary printer configurations are saved under the Printers folder
                string pmFolder = FileIOUtility.GetPathNameFromFullPath(filename);
                // For an empty folder, pmFolder stays empty, and
                // AddUnregisteredPrinterAsTemporaryPrinters then skips registration.
                if (pmFolder != string.Empty)
                    pmFolder += "Printers\\";

                // Registers the missing printers before the print nodes are parsed, and keeps the
                // referenced ids to report back once the list is loaded.
                List<string> referencedPrinterIds = this.AddUnregisteredPrinterAsTemporaryPrinters(doc, nativePrinters, pmFolder);


                // Clearing raises DataRefreshed without saving, and nodes are then added with
                // raiseEvent false, so the file being read is not rewritten once per node.
                this.Clear();
                XmlNodeList nodes = doc.SelectNodes("/*/printnode");
                foreach (XmlNode node in nodes)
                {
                    PrintNodeModel p = new PrintNodeModel();
                    try
                    {
                        p.LoadData(node as XmlElement, null, warnings);
                        AddOrUpdateItem(p, false);
                    }
                    catch (Exception e)
                    {
                        // A node that fails to parse is skipped and its message is added to
                        // warnings; with null warnings the failure is dropped and loading goes on.
                        if (warnings != null)
                            warnings.Add(e.Message);
                    }
                }

                // send the list of unregistered printers back
                unregisteredPrinters.Clear();
                bool exists;
                PrinterModel prn;
                // Builds the returned list from the referenced ids, which are already unique and
                // upper-case, and adds only printers the printer manager now holds as temporary;
                // the inner scan stops the same printer from being added twice.
                foreach (string prnId in referencedPrinterIds)
                {
                    exists = false;
                    foreach (PrinterModel node in unregisteredPrinters)
                    {
                        prn = node as PrinterModel;
                        if (prnId.Equals(prn.Id, StringComparison.OrdinalIgnoreCase))
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (!exists)
                    {
                        PrinterManager m = PrinterManager.GetInstance();
                        prn = m.GetItem(prnId);
                        if (prn != null && prn.IsTemporary)
                        {
                            unregisteredPrinters.Add(prn);
                        }
                    }
                }
            }

            RaiseEvent(DataChangeFlagEnum.DataRefreshed, null);
        }

        /// <summary>
        /// Save
        /// </summary>
        private void SaveData(string filename)
        {
            // Delegates to the static writer, so instance saves and external callers produce the
            // same file format.
            PrintNodeManager.SaveData(_list, filename);
        }

        /// <param name="printNodeIds">When null, import all.</param>
        public void ImportPrintNodes(string importFolder, List<string> printNodeIds, bool overwriteExisting)
        {
            // The folder must contain "PrintNodes.Setting" and, for bitmap backgrounds, a
            // "Graphics" subfolder; a missing settings file makes the call do nothing and raise no
            // event.
            if ((importFolder == null) || (importFolder.Length == 0))
                throw new ArgumentNullException("ImportFolder");

            string importFolderNormalized = FileIOUtility.NormalizeFolderName(importFolder);
            string srcFileName = importFolderNormalized + "PrintNodes.Setting";

            if (System.IO.File.Exists(srcFileName))
            {
                // have to load document to get ID list
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(srcFileName);
                UpdateJetline7(doc, srcFileName);

                XmlNodeList nodes = doc.SelectNodes("/*/printnode");
                bool pendingSave = false;
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlElement xele_printnode = nodes[i] as XmlElement;

                    string id = xele_printnode.GetAttribute("id");
                    // The id filter uses exact, case-sensitive matching on the raw attribute,
                    // unlike the case-insensitive lookups elsewhere in this class.
                    if (printNodeIds != null && printNodeIds.IndexOf(id) < 0)
                        continue;

                    PrintNodeModel p = new PrintNodeModel();
                    p.LoadData(xele_printnode, null, null);

                    PrintNodeModel existingPrintNode = this.GetItem(p.Id);
                    // A node whose id already exists is skipped unless overwriteExisting is set;
                    // in that case AddOrUpdateItem replaces it at its current position.
                    if (existingPrintNode == null || overwriteExisting)
                    {
                        // copy all the bitmap background files
                        List<string> substrateFileNameToCopyList = new List<string>();
                        foreach (SubstrateModel substrate in p.Substrates)
                        {
                            if (substrate.IsBitmapSubstrate())
                            {
                                substrateFileNameToCopyList.Add(substrate.SubstrateBmpFileName);
                            }
                        }
                        foreach (string substrateFileName in substrateFileNameToCopyList)
                        {
                            // Only plain relative file names are copied, so a rooted path or one
                            // containing ".." cannot read from or write to a location outside the
                            // two graphics folders.
                            if (!IsRelativeGraphicFileName(substrateFileName))
                                continue;

                            string fileinImportFolder = String.Format("{0}{1}\\{2}", importFolderNormalized, "Graphics", substrateFileName);
                            // The destination path comes from Host.PrintNodeStorageAgentInstance,
                            // not from this class's StorageAgent field.
                            string fileInDestinationFolder = Host.PrintNodeStorageAgentInstance.GetRelatedGraphicFileFullPath(substrateFileName);

                            FileIOUtility.SafeCopyFile(fileinImportFolder, fileInDestinationFolder);

                        }

                        // only raise event on the last one, other wise, too many change events raised
                        bool raiseEvent = (i == nodes.Count - 1);
                        this.AddOrUpdateItem(p, raiseEvent);
                        // Only the last node in the file saves through the event. If that node was
                        // filtered out or skipped, pendingSave still holds true from an earlier
                        // import, so the explicit Save below writes all imported nodes.
                        pendingSave = !raiseEvent;
                    }
                }

                if (pendingSave)
                    this.Save();

                this.RaiseEvent(DataChangeFlagEnum.DataRefreshed, null);
            }
        }

        /// <summary>
        /// Static and read-only apart from the legacy type rewrite; a missing file gives an empty
        /// list. With unregisteredOnly, ids the printer manager already knows are left out.
        /// </summary>
        public static List<string> GetReferencedPrinterIds(string filename, bool unregisteredOnly, List<string> printNodeIds)
        {
            if ((filename == null) || (filename.Length == 0))
                throw new ArgumentNullException("filename");

            List<PrintNodeModel> list = new List<PrintNodeModel>();

            if (System.IO.File.Exists(filename))
            {
                // have to load document to get ID list
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filename);
                UpdateJetline7(doc, filename);

                return GetReferencedPrinterIds(doc, unregisteredOnly, printNodeIds);
            }

            return new List<string>();
        }

        /// <summary>
        /// Parses only basic data through LoadBasicData into new objects and never touches the
        /// managed list. A null printNodeIds keeps every node; otherwise the match is
        /// case-sensitive.
        /// </summary>
        public static List<PrintNodeModel> LoadPrintNodeList(string filename, List<string> printNodeIds)
        {
            if ((filename == null) || (filename.Length == 0))
                throw new ArgumentNullException("filename");

            List<PrintNodeModel> list = new List<PrintNodeModel>();

            if (System.IO.File.Exists(filename))
            {
                // have to load document to get ID list
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filename);
                UpdateJetline7(doc, filename);

                XmlNodeList nodes = doc.SelectNodes("/*/printnode");
                foreach (XmlNode node in nodes)
                {
                    PrintNodeModel p = new PrintNodeModel();
                    p.LoadBasicData(node as XmlElement);
                    if (printNodeIds == null || printNodeIds.IndexOf(p.Id) >= 0)
                        list.Add(p);
                }
            }

            return list;
        }

        /// <summary>
        /// Writes a fresh document with one element per node in list order and overwrites the
        /// target file; any I/O or serialization exception reaches the caller.
        /// </summary>
        public static void SaveData(List<PrintNodeModel> list, string filename)
        {
            XmlDocument doc = XmlHelper.CreateXmlDocument(true, "setting", "PrintNodes");

            XmlElement xele_root = doc.DocumentElement;

            // then sit all the PrintModel info here
            XmlElement xele;
            foreach (PrintNodeModel node in list)
            {
                xele = node.SaveData(doc);
                xele_root.AppendChild(xele);
            }

            doc.Save(filename);

        }

        /// <summary>
        /// Renames every printer element of type "Jetline7" anywhere in the document to "Jetline"
        /// and writes the file back once if any changed. A failed write is ignored, so the
        /// in-memory document is still updated for this load.
        /// </summary>
        private static void UpdateJetline7(XmlDocument doc, string filename)
        {
            bool needToSave = false;

            XmlNodeList nodes = doc.SelectNodes("//printers/printer[@type='Jetline7']");
            foreach (XmlNode node in nodes)
            {
                XmlElement ele_printer = node as XmlElement;
                if (ele_printer != null)
                {
                    ele_printer.SetAttribute("type", "Jetline");
                    needToSave = true;
                }
            }

            if (needToSave)
            {
                try
                {
                    doc.Save(filename);
                }
                catch { }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Accepts only non-empty relative names with valid path characters and no ".." segment:
        /// "logo.bmp" and "sub/logo.bmp" pass, "C:\logo.bmp" and "sub\..\logo.bmp" fail.
        /// </summary>
        private static bool IsRelativeGraphicFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || fileName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0)
                return false;
            if (System.IO.Path.IsPathRooted(fileName))
                return false;
            foreach (string part in fileName.Split('\\', '/'))
            {
                if (part == "..")
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Sorting makes the order of registration depend only on the set of ids and not on
        /// document order. Each id is matched case-insensitively against the native printers; each
        /// match gets its configuration file copied from the Printers folder using its SerialNo and
        /// is then added as a temporary printer.
        /// </summary>
        private List<string> AddUnregisteredPrinterAsTemporaryPrinters(XmlDocument printNodeDoc, List<PrinterModel> nativePrinters, string nativePrintersFolder)
        {
            // 1. Get all the printerIds referenced in printNode Document
            // 2. Filter out any printers that already exists in Global
            // 3. For any unregistered printer, register it
            List<string> referencedPrinterIds = GetReferencedPrinterIds(printNodeDoc, true, null);
            // has to sort it to get consistent results for printerId-MemberId lookup generation
            referencedPrinterIds.Sort();

            List<PrinterModel> unregisteredPrinters = new List<PrinterModel>();
            PrinterModel prn;
            foreach (string prnId in referencedPrinterIds)
            {
                foreach (PrinterModel node in nativePrinters)
                {
                    prn = node as PrinterModel;
                    if (prnId.Equals(prn.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        unregisteredPrinters.Add(prn);
                        break;
                    }
                }
            }

            // registered them into Printer Manager and load the configuration
            PrinterManager m = PrinterManager.GetInstance();

            if (nativePrintersFolder != null && nativePrintersFolder != string.Empty)
            {
                string pmFolderNormalized = FileIOUtility.NormalizeFolderName(nativePrintersFolder);

                foreach (PrinterModel node in unregisteredPrinters)
                {
                    prn = node as PrinterModel;

                    m.CopyConfigurationFile(prn, pmFolderNormalized + prn.SerialNo, true);
                    m.AddTemporaryItem(prn);
                }
            }

            // Returns every referenced id that was unknown at the start, including ids with no
            // native printer, which the caller then checks again against the printer manager.
            return referencedPrinterIds;
        }

        /// <summary>
        /// Collects unique printer ids from every printers/printer element under each selected
        /// print node. Ids are upper-cased first, so "ab12" and "AB12" yield the single entry
        /// "AB12". Print nodes with an empty id and printers with an empty id are skipped.
        /// </summary>
        private static List<string> GetReferencedPrinterIds(XmlDocument printNodeDoc, bool unregisteredOnly, List<string> printNodeIds)
        {
            PrinterManager pm = PrinterManager.GetInstance();
            List<string> referencedPrinterIds = new List<string>();

            XmlNodeList printPathNodeList;
            XmlElement xele_printpath;
            string printerId;
            string printerIdK;
            int count;

            XmlNodeList nodes = printNodeDoc.SelectNodes("/*/printnode");
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlElement xele_printnode = nodes[i] as XmlElement;

                string id = xele_printnode.GetAttribute("id");

                if (id != null && id != string.Empty)
                {
                    if (printNodeIds == null || printNodeIds.IndexOf(id) >= 0)
                    {
                        printPathNodeList = xele_printnode.SelectNodes(".//printers/printer");
                        count = printPathNodeList.Count;
                        for (int p = 0; p < count; p++)
                        {
                            xele_printpath = printPathNodeList[p] as XmlElement;
                            
                            printerId = xele_printpath.GetAttribute("id");
                            if (printerId != null && printerId != string.Empty)
                            {
                                printerIdK = printerId.ToUpperInvariant();
                                if (printerIdK != string.Empty && referencedPrinterIds.IndexOf(printerIdK) < 0)
                                {
                                    // With unregisteredOnly, ids the printer manager already knows
                                    // are left out, so the result lists only printers that still
                                    // need registering.
                                    if (!unregisteredOnly || pm.GetItem(printerIdK) == null)
                                    {
                                        referencedPrinterIds.Add(printerIdK);
                                    }
                                }
                            }
                        }
                    }
                }

            }

            return referencedPrinterIds;
        }

        #endregion
        #region data management
        public void VerifyData()
        { }
        public void Load(List<PrinterModel> unregisteredPrinters, IList<string> warnings)
        {
            // Both file names come from the storage agent; the native printer definition file
            // supplies the printers for any unregistered references.
            string printNodeModelFileName = StorageAgent.GetPrintNodeDefintionFile();
            string nativePrinterFileName = StorageAgent.GetExportPrinterDefinitionFile();

            LoadData(printNodeModelFileName, nativePrinterFileName, unregisteredPrinters, warnings);
        }

        /// <summary>
        /// Ensures the folder exists and moves the current file to its backup name before writing.
        /// It then writes the data twice, first to the name with ".1" appended (for example
        /// "PrintNodes.Setting.1") and then to the real name. A failure raises SaveDataError and
        /// returns false instead of throwing.
        /// </summary>
        public bool Save()
        {
            string filename = StorageAgent.GetPrintNodeDefintionFile();
            string path = FileIOUtility.GetPathNameFromFullPath(filename);

            FileIOUtility.CreateFolder(path);

            FileIOUtility.RenameToBakFile(filename);

            try
            {
                this.SaveData(filename + ".1");
                this.SaveData(filename);
                return true;
            }
            catch (Exception e)
            {
                if (SaveDataError != null)
                {
                    SaveDataError(this, new GeneralErrorEventArgs(e.Message, e));
                }
                return false;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Compares the folder of the given file, ignoring case, with the normalized folder of each
        /// node's "A" message path from the storage agent, and returns the first node that matches,
        /// or null.
        /// </summary>
        public PrintNodeModel GetPrintNodeFromMessageFileFullName(string messageFileFullName)
        {
            string message;
            string messageFileFullNameFolderNormalized = FileIOUtility.GetPathNameFromFullPath(messageFileFullName);
            foreach (PrintNodeModel p in _list)
            {
                message = StorageAgent.GetMessage(p.Id, "A");
                string messageFolderNormalized = FileIOUtility.NormalizeFolderName(FileIOUtility.GetPathNameFromFullPath(message));

                if (messageFileFullNameFolderNormalized.Equals(messageFolderNormalized, StringComparison.OrdinalIgnoreCase))
                    return p;
            }

            return null;
        }
        /// <summary>
        /// Returns the nodes whose IsPrinterInUse reports the printer id; a null or empty id gives
        /// an empty list without scanning.
        /// </summary>
        public List<PrintNodeModel> GetPrinterInUseByPrintNodeList(string printerId)
        {
            List<PrintNodeModel> list = new List<PrintNodeModel>();

            if (printerId != null && printerId != string.Empty)
            {
                foreach (PrintNodeModel node in _list)
                {
                    if (node.IsPrinterInUse(printerId))
                    {
                        list.Add(node);
                    }
                }
            }

            return list;
        }
        #endregion
    }
}

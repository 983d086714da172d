/*
 * Creates, opens, saves and closes a message document, and renders its elements into monochrome
 * bitmaps. Opening unpacks a packed message file into a temporary folder, then loads the data
 * source list, the message XML with printer configuration, the original graphics and the info file
 * from it. Saving works the other way: it clears old generated files, lets listeners cancel,
 * writes graphics, preview, info, printer configuration, message XML and data source list into
 * that folder, and packs it into the target file. The temporary folder in _messageFileFolder is
 * shared by all these steps; it is set by NewMessage or an open and cleared by CloseMessage. The
 * bitmap methods combine per-element 1bpp bitmaps into one image, drawing inverse-background
 * elements last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using System.Linq;
using System.Drawing.Text;

namespace NorleRio.Orion.Model {
    public partial class MessageModel : IDocument {
        public const string GRAPHIC_FOLDER_NAME = "Graphics";

        /// <summary>
        /// The folder constants ending in a backslash are joined to a folder path by plain string
        /// concatenation, the same way the file names below are joined to _messageFileFolder.
        /// </summary>
        public const string PRINTER_CONFIG_FOLDER_NAME = "Config\\";
        public const string PREVIEW_GRAPHIC_FOLDER_NAME = "Graphics\\Preview\\";
        public const string ORIGINAL_GRAPHIC_FOLDER_NAME = "Graphics\\Original\\";
        public const string MESSAGE_PREVIEW_DESCRIPTION_FILE = "preview.xml";
        public const string SUBSTRATE_GRAPHIC_FOLDER_NAME = "Graphics\\Substrate\\";
        /// <summary>
        /// message.xml, info.xml and datasource.xml sit inside the unpacked message folder;
        /// OpenMessageFileAs reads each of them and SaveMessage writes each of them back before
        /// packing.
        /// </summary>
        public const string MESSAGE_FILE_NAME = "message.xml";
        public const string INFO_FILE_NAME = "info.xml";
        public const string MESSAGE_DATASOURCE_FILE_NAME = "datasource.xml";

        public const int MESSAGE_FILE_NAME_MAXLEN = 105;

        /// <summary>
        /// Temporary folder holding the unpacked message; null when no message is open, which makes
        /// CloseMessage do nothing, so calling it a second time is harmless.
        /// </summary>
        private string _messageFileFolder;

        public event GeneralErrorEventHandler MessageDataTransformError = null;
        public event OrionShowingInfoErrorWarningHandler MessageDataUpdateNotify = null;

        /// <summary>
        /// SaveDataSourceList walks this list, and each entry whose DataSource is not null
        /// contributes one section to datasource.xml.
        /// </summary>
        private List<PrinterData> _printersData;

        /// <summary>
        /// Raised by SaveMessage after the old generated files are removed and before any graphic
        /// is written; a handler that sets Cancel makes SaveMessage throw
        /// OperationCanceledException with an empty message.
        /// </summary>
        public event CancelEventHandler MessageDataValidating = null;
        /// <summary>
        /// Raised at the end of a successful SaveMessage; any exception a handler throws is caught
        /// and ignored, so it cannot make a finished save look failed.
        /// </summary>
        public event EventHandler MessageSaved = null;
        public event EventHandler MessageReloaded = null;

        private string _messageUserData;
        private PrintNodeModel _previousPrintNode;

        /// <summary>
        /// Create Message without source file
        /// </summary>
        /// <param name="printNode"></param>
        /// <param name="messageName"></param>
        public void NewMessage(PrintNodeModel printNode, string messageName)
        {
            NewMessage(printNode, messageName, null);
        }

        /// <summary>
        /// Create Message with source file
        /// </summary>
        /// <param name="printNode"></param>
        /// <param name="messageName"></param>
        /// <param name="messageFileFullName"></param>
        public void NewMessage(PrintNodeModel printNode, string messageName, string messageFileFullName)
        {
            // Reset runs before any field below is assigned, so every value set in this method
            // starts from the reset state.
            Reset();

            if (printNode != null)
            {
                MessageName = messageName;

                // _blankMessageFileCreated records whether this call created the empty file, so
                // CloseMessage only deletes a file this model made and a caller-supplied file is
                // never flagged.
                if (string.IsNullOrEmpty(messageFileFullName))
                {
                    _messageFileFullName = StorageAgent.GetMessage(printNode.Id, messageName);
                    _blankMessageFileCreated = CreateBlankMessageFile(_messageFileFullName);
                }
                else
                {
                    _messageFileFullName = messageFileFullName;
                }

                PrintNode = printNode.Clone() as PrintNodeModel;

                // The temporary folder is assigned here, ahead of every step below that adds
                // graphic files to the message.
                _messageFileFolder = StorageAgent.CreateMessageTempFolder();
                InitializeOriginalGraphicFilesManager();

                CreatePrintheadData();

                // Each substrate that names a background bitmap must resolve to a file that can be
                // added to the graphic folder; one missing file aborts creation with an exception
                // after the temporary folder already exists.
                foreach (SubstrateModel substrate in Substrates)
                {
                    var s = substrate;
                    if (!string.IsNullOrEmpty(s.SubstrateBmpFileName))
                    {
                        string substrateBmpFile = StorageAgent.GetRelatedGraphicFileFullPath(s.SubstrateBmpFileName);
                        if (!AddFileToGraphicFolder(substrateBmpFile))
                        {
                            throw new Exception("Substrate background bitmap file can't be found.");
                        }
                    }
                }

                // For template substrates, template surfaces are matched to substrates by name and
                // printheads by index j; each printhead the template marks InvertPrint gets
                // PROP_INVERT_PRINT set to true. Example: a substrate on surface "Back" with two
                // printheads, where only the template's second one is inverted, changes only the
                // data of s.Printheads[1]; substrates whose surface matches no template surface
                // are left untouched.
                if (PrintNode.SubstrateType.IsTemplate)
                {
                    var template = TemplateManager.GetItem(PrintNode.SubstrateType.Id);

                    // One property list is built once and applied to every matching printhead.
                    var pl = new PropertyList();
                    pl.SetProperty(PrintheadData.PROP_INVERT_PRINT, true);

                    foreach (var substrate in Substrates)
                    {
                        var s = substrate;
                        for (int i = 0; i < template.Surfaces.Count; i++)
                        {
                            if (template.Surfaces[i].SurfaceName == s.Surface)
                            {
                                for (int j = 0; j < s.Printheads.Count; j++)
                                {
                                    var p = template.Surfaces[i].GetPrinthead(j, s.Printheads[j]);
                                    if (p != null && p.InvertPrint)
                                    {
                                        GetPrintheadData(s.Printheads[j]).SetProperties(pl);
                                    }
                                }
                            }
                        }
                    }
                }

                // The conflict result of UpdateMessageDataForPrinterChange is not used here,
                // because the non-undo modified flag is set to true below in every case.
                LoadOriginalGraphicFiles();
                bool hasConflicts = false;
                UpdateMessageDataForPrinterChange(ref hasConflicts);
            }

            // Both the null and non-null print node paths end here: the ordinary modified flag is
            // cleared and the non-undo modified flag is set.
            SetModifiedFlag(false);
            SetNonUndoModifiedFlag(true);
        }

        /// <summary>
        /// Returns true only when the file did not exist and an empty file was created, after
        /// creating its parent folder; an existing file yields false and is left as it is, and any
        /// exception during creation is caught and also yields false.
        /// </summary>
        private bool CreateBlankMessageFile(string messageFilleFullName)
        {
            bool r = false;
            if (!File.Exists(messageFilleFullName))
            {
                var t = FileIOUtility.GetPathNameFromFullPath(messageFilleFullName);
                FileIOUtility.CreateFolder(t);

                FileStream fs = null;
                try
                {
                    fs = File.Create(messageFilleFullName);
                    fs.SetLength(0);

                    fs.Close();
                    r = true;
                }
                catch
                {
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                    }
                }
            }

            return r;
        }

        /// <summary>
        /// Deletes the file only when this model created it and it is still zero bytes long, so a
        /// blank file that a save has since filled with a packed message is kept.
        /// </summary>
        private void RemoveBlankMessageFile(string messageFileFullName)
        {
            if (_blankMessageFileCreated)
            {
                var fi = new FileInfo(messageFileFullName);
                if (fi.Exists && fi.Length == 0)
                {
                    FileIOUtility.TryDeleteFile(messageFileFullName);
                }
            }
        }

        /// <summary>
        /// Reads sourceMessageFileName; when newMessageName is given, the model takes that path and
        /// name instead and a blank file is created there if absent. Example: source "A.msg" with
        /// new name "B.msg" loads A's content but sets MessageName to "B" and the full name to
        /// "B.msg".
        /// </summary>
        private void OpenMessageFileAs(string sourceMessageFileName, string newMessageName)
        {
            // set the global cursor to the hourglass (do this so that cursor display as expected while we busy loading)
            // remember to restore it when done
            var cursorOnEntry = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            Reset();

            if (string.IsNullOrEmpty(newMessageName))
            {
                MessageName = Path.GetFileNameWithoutExtension(sourceMessageFileName);
                _messageFileFullName = sourceMessageFileName;
            }
            else
            {
                MessageName = Path.GetFileNameWithoutExtension(newMessageName);
                _messageFileFullName = newMessageName;

                _blankMessageFileCreated = CreateBlankMessageFile(_messageFileFullName);
            }

            // An empty print node is assigned before LoadData runs, so no print node from an
            // earlier message remains.
            PrintNode = new PrintNodeModel();

            _messageFileFolder = StorageAgent.CreateMessageTempFolder();
            InitializeOriginalGraphicFilesManager();

            // The packed file is unpacked before any file in the folder is read; every path built
            // below is the folder followed by a constant file name.
            StorageAgent.UnpackMessageFile(sourceMessageFileName, _messageFileFolder);

            // Load Data Source List
            string dataSourceListFileName = _messageFileFolder + MESSAGE_DATASOURCE_FILE_NAME;
            LoadDataSourceList(dataSourceListFileName);

            //load message detail includes data from PrinterConfig/*.xml
            string messageFileName = _messageFileFolder + MESSAGE_FILE_NAME;
            bool hasConflicts = false;
            var warnings = new List<string>();

            // Load custom configuration if in same folder as message
            var configPath = _messageFileFolder;
            // When the unpacked message has no Config subfolder, configPath becomes the source
            // file's normalised folder followed by the source file name without extension; if
            // normalisation returns null, null is passed to LoadData.
            if (!Directory.Exists(configPath + PRINTER_CONFIG_FOLDER_NAME))
            {
                configPath = FileIOUtility.NormalizeFolderName(FileIOUtility.GetPathNameFromFullPath(sourceMessageFileName));
                if (configPath != null)
                {
                    configPath += FileIOUtility.GetFileNameWithoutExtensionFromFullPath(sourceMessageFileName);
                }
            }

            // LoadData fills hasConflicts and the warnings list, which are used after all loading
            // has finished.
            LoadData(messageFileName, configPath, ref hasConflicts, ref warnings);

            LoadOriginalGraphicFiles();
            // This call can also set hasConflicts; the combined value becomes the non-undo
            // modified flag, so a message that loaded with conflicts opens as modified.
            UpdateMessageDataForPrinterChange(ref hasConflicts);

            string messageInfoFileName = _messageFileFolder + INFO_FILE_NAME;
            _fileInfo.LoadData(messageInfoFileName);

            SetNonUndoModifiedFlag(hasConflicts);

            Cursor.Current = cursorOnEntry;

            // Warnings gathered during LoadData are reported only after loading completes and the
            // cursor is restored.
            NotifyMessageOpenWarning(warnings);
        }

        /// <summary>
        /// With no print node, the argument is treated as a full file path and opened directly.
        /// </summary>
        public void OpenMessage(string messageFile)
        {
            OpenMessage(null, messageFile);
        }

        /// <summary>
        /// With a print node, the name is looked up in that node's storage and a missing message
        /// throws a localized exception before anything is reset. After loading, if the loaded
        /// print node has the same Id, its Name is replaced by the caller's, so the node's current
        /// name wins over the one stored in the message.
        /// </summary>
        public void OpenMessage(PrintNodeModel printNode, string sourceMessageName)
        {
            //normal open message
            string sourceMessageFileName = sourceMessageName;

            if (printNode != null)
            {
                if (!StorageAgent.ExistsMessage(printNode.Id, sourceMessageName))
                {
                    string s = ThisUtils.GetResourceString("MODEL_MESSAGEMODEL_MESSAGENOTFOUNDINPRINTNODE", printNode.Name, sourceMessageName);
                    throw new Exception(s);
                }
                sourceMessageFileName = StorageAgent.GetMessage(printNode.Id, sourceMessageName);
            }
            else
            {
                sourceMessageFileName = sourceMessageName;
            }

            OpenMessageFileAs(sourceMessageFileName, null);

            if (printNode != null)
            {
                if (PrintNode.Id == printNode.Id)
                {
                    PrintNode.Name = printNode.Name;
                }
            }
        }

        /// <summary>
        /// Both names are resolved in the same print node's storage; the source must exist, while
        /// the target path is only computed and then created as a blank file by OpenMessageFileAs
        /// if it is absent.
        /// </summary>
        public void OpenMessageAs(PrintNodeModel printNode, string sourceMessageName, string newMessageName)
        {
            Debug.Assert(printNode != null);

            string sourceMessageFile = sourceMessageName;
            string newMessageFile = null;

            if (!StorageAgent.ExistsMessage(printNode.Id, sourceMessageName))
            {
                string s = ThisUtils.GetResourceString("MESSAGEMODEL_MESSAGENOTFOUNDINPRINTNODE", printNode.Name, sourceMessageName);
                throw new Exception(s);
            }
            sourceMessageFile = StorageAgent.GetMessage(printNode.Id, sourceMessageName);
            newMessageFile = StorageAgent.GetMessage(printNode.Id, newMessageName);

            OpenMessageFileAs(sourceMessageFile, newMessageFile);

            if (printNode != null)
            {
                if (PrintNode.Id == printNode.Id)
                {
                    PrintNode.Name = printNode.Name;
                }
            }
        }

        /// <summary>
        /// The temporary folder is deleted unless the KeepTempMessage setting is on; a blank
        /// message file is removed only when a temporary folder was open.
        /// </summary>
        public void CloseMessage()
        {
            if (_messageFileFolder != null)
            {
                if (!Host.Settings.KeepTempMessage)
                {
                    FileIOUtility.DeleteFolder(_messageFileFolder);
                }
                _messageFileFolder = null;

                if (_blankMessageFileCreated)
                {
                    RemoveBlankMessageFile(_messageFileFullName);
                }
            }
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method and the evaluation of their
        /// arguments are dropped unless DEBUG is defined; the body is empty either way, so the
        /// calls only mark the stages of a save.
        /// </summary>
        [Conditional("DEBUG")]
        static void DebugInfoCheckTime(string prompt, DateTime dt)
        {
        }

        /// <summary>
        /// Writes every part of the message into the temporary folder in a fixed order and packs
        /// the folder last, so the packed file holds everything written. The first argument is a
        /// full path when isMessageFileName is true, otherwise a message name inside the print
        /// node's storage. A preview is written when forced or when the NoPreviewFile setting is
        /// off.
        /// </summary>
        public void SaveMessage(string messageNameOrMessageFileName, bool isMessageFileName, bool forceSavePreview, PropertyList metaInfo = null)
        {
            var cursorOnEntry = Cursor.Current;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                var startTime = DateTime.Now;
                DebugInfoCheckTime("SaveMessage Start", startTime);

                // Old previews, unused original graphics, element graphic files and unused printer
                // configuration folders are removed before validation, so they are gone even when
                // a listener cancels the save.
                RemoveMessagePreviewBitmaps(null);

                RemoveUnusedOriginalGraphicFiles();
                RemoveElementGraphicFiles();

                RemoveUnusedPrinterConfigFolders();

                DebugInfoCheckTime("RemoveOldFiles", startTime);

                if (MessageDataValidating != null)
                {
                    var ce = new CancelEventArgs(false);
                    MessageDataValidating(this, ce);
                    if (ce.Cancel)
                    {
                        throw new OperationCanceledException(string.Empty);
                    }
                }

                DebugInfoCheckTime("SaveMessage:MessageValidated", startTime);

                SaveMessageGraphics();
                DebugInfoCheckTime("SaveMessage:SaveGraphics", startTime);

                if (forceSavePreview || !Host.Settings.NoPreviewFile)
                {
                    SaveMessagePreview(null, null);
                    DebugInfoCheckTime("SaveMessage:SaveMessagePreview", startTime);
                }

                string messageInfoFileName = _messageFileFolder + INFO_FILE_NAME;
                _fileInfo.SaveData(messageInfoFileName);
                DebugInfoCheckTime("SaveMessage:FileInfo.SaveData", startTime);

                SaveMessagePrinterConfiguration();
                DebugInfoCheckTime("SaveMessage:SaveMessagePrinterConfiguration", startTime);

                // Example: with isMessageFileName false and the name "Label1", the target path is
                // StorageAgent.GetMessage(PrintNode.Id, "Label1").
                string messageFileName;
                if (isMessageFileName) messageFileName = messageNameOrMessageFileName;
                else messageFileName = StorageAgent.GetMessage(PrintNode.Id, messageNameOrMessageFileName);
                string tempMessageFileName = _messageFileFolder + MESSAGE_FILE_NAME;
                SaveData(tempMessageFileName, messageFileName, metaInfo);
                DebugInfoCheckTime("SaveMessage:SaveMessageXmlData", startTime);

                string dataSourceFileName = _messageFileFolder + MESSAGE_DATASOURCE_FILE_NAME;
                SaveDataSourceList(dataSourceFileName);
                DebugInfoCheckTime("SaveMessage:SaveDataSourceList", startTime);

                StorageAgent.PackMessageFile(_messageFileFolder, messageFileName);
                DebugInfoCheckTime("SaveMessage:PackMessageFile", startTime);

                // After packing, the model refers to the saved file, so saving under a new name
                // switches MessageName and _messageFileFullName before both modified flags are
                // cleared.
                MessageName = Path.GetFileNameWithoutExtension(messageFileName);
                _messageFileFullName = messageFileName;
                SetModifiedFlag(false);
                SetNonUndoModifiedFlag(false);

                DebugInfoCheckTime("SaveMessage:Done", startTime);

                //Send a notification
                try
                {
                    if (MessageSaved != null)
                    {
                        MessageSaved(this, null);
                    }
                }
                catch
                {
                }
                ;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The cursor is restored whether the save succeeds, is cancelled or fails.
                Cursor.Current = cursorOnEntry;
            }
        }

        /// <summary>
        /// A missing file leaves the current list unchanged. If loading finds no sections, the file
        /// is reloaded with sections keyed by an index attribute, and the id attribute name is set
        /// afterwards so later lookups use id.
        /// </summary>
        private void LoadDataSourceList(string fileName)
        {
            if (File.Exists(fileName))
            {
                _dataSourceList.Load(fileName, true);

                if (_dataSourceList.Sections.Count == 0)
                {
                    _dataSourceList = new XmlSetting("datasources",
                                "datasource",
                                "prop",
                                "index");
                    _dataSourceList.Load(fileName, true);
                    _dataSourceList.SectionIDAttributeName = "id";
                }
            }
        }

        /// <summary>
        /// Builds a fresh list from the DataSource of each printer and deletes the old file first;
        /// the file is written only when at least one section exists, so a message without data
        /// sources packs with no datasource.xml.
        /// </summary>
        private void SaveDataSourceList(string fileName)
        {
            var m = new XmlSetting("datasources",
                                "datasource",
                                "prop",
                                "id");
            foreach (PrinterData pd in _printersData)
            {
                if (pd.DataSource != null)
                {
                    var p = pd.DataSource.SaveData();
                    m.AddItem(p);
                }
            }

            FileIOUtility.TryDeleteFile(fileName);
            if (m.Sections.Count > 0)
            {
                m.Save(fileName);
            }
        }

        public PropertyList GetDataSource(string id)
        {
            return _dataSourceList.GetItem(id);
        }

        /// <summary>
        /// Looks up by the given list's Id first; if that fails, returns the first section in list
        /// order whose properties match, or null when none does.
        /// </summary>
        public PropertyList GetDataSource(PropertyList dataSourceInMessageXml)
        {
            PropertyList result = GetDataSource(dataSourceInMessageXml.Id);
            if (result == null)
            {
                // find a matched datasource that has the same properties and values
                foreach (var s in _dataSourceList.Sections)
                {
                    if (s.ContainsSameProperties(dataSourceInMessageXml))
                    {
                        result = s;
                        break;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Calculated fields live in a separate section whose id is the data source id plus
        /// ".calc", for example "ds1" becomes "ds1.calc"; a section found with no properties is
        /// treated as absent and null is returned.
        /// </summary>
        public PropertyList GetDataSourceCalcFields(string id)
        {
            var calcPropList = _dataSourceList.GetItem(id + ".calc");
            if (calcPropList != null &&
                calcPropList.Properties.Count == 0) calcPropList = null;

            return calcPropList;
        }

        /// <summary>
        /// Works on a copy extracted from the file at _messageFileFullName into a new temporary
        /// folder, whose path ExtractMessageFiles may replace; a failed extraction throws before
        /// anything is written.
        /// </summary>
        public void SaveMessageForPrinter(string printerId, string fileName, PrinterModel newPrinter)
        {
            string messageTempFolder = StorageAgent.CreateMessageTempFolder();
            if (!StorageAgent.ExtractMessageFiles(_messageFileFullName, ref messageTempFolder))
            {
                throw new Exception("Failed to retrieve message file into a temp folder.");
            }
            SaveMessageForPrinter(printerId, fileName, newPrinter, messageTempFolder);
        }

        /// <summary>
        /// Prepares a per-printer copy in messageTempFolder: deletes the info file, clears preview
        /// bitmaps and unused graphics and configuration for printerId, saves a preview, renames
        /// folders to the new printer's Id, writes message.xml for the new printer, packs to
        /// fileName and deletes the folder. A null target printer throws before any file is
        /// touched.
        /// </summary>
        public void SaveMessageForPrinter(string printerId, string fileName, PrinterModel newPrinter, string messageTempFolder)
        {
            if (newPrinter == null) throw new Exception("Missing target printer object.");

            // delete old message info file
            string messageInfoFileName = messageTempFolder + INFO_FILE_NAME;
            FileIOUtility.TryDeleteFile(messageInfoFileName);

            // clear all message bitmaps
            RemoveMessagePreviewBitmaps(messageTempFolder);

            // remove unused element grephic files
            RemoveUnusedElementGraphicFilesForPrinter(printerId, messageTempFolder);
            RemoveUnusedPrinterConfigFolderForPrinter(printerId, messageTempFolder);

            // save preview
            if (!Host.Settings.NoPreviewFile)
            {
                SaveMessagePreview(printerId, messageTempFolder);
            }
            RenameElementGraphicFilesFolderForPrinter(printerId, messageTempFolder, newPrinter.Id);
            RenamePrinterConfigFolderAndUpdatePrinterConfigFileForPrinter(printerId, messageTempFolder, newPrinter);
            string tempMessageFileName = messageTempFolder + MESSAGE_FILE_NAME;
            SaveDataForPrinter(tempMessageFileName, printerId, newPrinter);

            StorageAgent.PackMessageFile(messageTempFolder, fileName);
            FileIOUtility.DeleteFolder(messageTempFolder);
        }

        /// <summary>
        /// Takes the printer from the first printhead data of each printer entry, so every entry
        /// needs at least one printhead data.
        /// </summary>
        private void EnsureMessagePrinterConfiguration()
        {
            foreach (PrinterData pd in PrintersData)
            {
                var printer = pd.PrintheadData[0].Printhead.Printer;
                EnsurePrinterConfigurationFile(MessageFileFolder, printer);
            }
        }

        /// <summary>
        /// Printer types whose ReloadConfigFromMessage is No have their configuration file updated
        /// from the current printer; any other value only ensures the file exists.
        /// </summary>
        private void SaveMessagePrinterConfiguration()
        {
            foreach (PrinterData pd in PrintersData)
            {
                var printer = pd.PrintheadData[0].Printhead.Printer;
                if (printer.PrinterType.ReloadConfigFromMessage ==
                    PrinterTypeModel.ReloadConfigFromMessageEnum.No
                    )
                {
                    UpdatePrinterConfigurationFile(MessageFileFolder, printer);
                }
                else
                {
                    EnsurePrinterConfigurationFile(MessageFileFolder, printer);
                }
            }
        }

        /// <summary>
        /// For each printer, creates its element graphic folder and saves bitmaps for graphic
        /// elements and barcodes, decodes squid-checked barcodes, and optionally writes static or
        /// per-element bitmaps. A failure saving any element bitmap is rethrown as a localized
        /// exception naming the element id and the original message, which aborts the save.
        /// </summary>
        private void SaveMessageGraphics()
        {
            string s;
            string baseFolderName;

            foreach (PrinterData printerData in PrintersData)
            {
                baseFolderName = GetMessageSubFolderName(ElementModel.GetElementGraphicFileRelatedFolderName(printerData.PrinterId));

                FileIOUtility.CreateFolder(baseFolderName);

                foreach (PrintheadData printheadData in printerData.PrintheadData)
                {
                    var graphicElements = printheadData.GetGraphicElements();
                    for (int i = 0; i < graphicElements.Count; i++)
                    {
                        var graphicElement = graphicElements[i] as GraphicElementModel;
                        try
                        {
                            graphicElement.SaveGraphicBitmap();
                        }
                        catch (Exception ex)
                        {
                            var m = "MODEL_MESSAGEMODEL_SAVEGRAPHIC_ERROR";
                            s = ThisUtils.GetResourceString(m, graphicElement.Id, ex.Message);
                            throw new Exception(s);
                        }
                    }

                    //deal with Barcode, we want to get its text as well
                    var barcodeElements = printheadData.GetBarcodeElements();

                    // Without a printer configuration every barcode is saved as a bitmap; with
                    // one, only barcodes the configuration reports as unsupported are.
                    var pc = printheadData.Printhead.Printer.Configuration;
                    for (int i = 0; i < barcodeElements.Count; i++)
                    {
                        BarcodeElementModel barcodeElement = barcodeElements[i] as BarcodeElementModel;

                        bool isEmbeddedBarcode = true;
                        if (pc != null)
                        {
                            isEmbeddedBarcode = !pc.IsBarcodeSupported(barcodeElement);
                        }

                        if (isEmbeddedBarcode)
                        {
                            try
                            {
                                barcodeElement.SaveGraphicBitmap();
                            }
                            catch (Exception ex)
                            {
                                string m = "MODEL_MESSAGEMODEL_SAVEGRAPHIC_ERROR";
                                s = ThisUtils.GetResourceString(m, barcodeElement.Id, ex.Message);
                                throw new Exception(s);
                            }
                        }

                        // For static barcodes with SquidCheck, a clone is rendered with narrow bar
                        // capped at 3, spread factor set to 0 and UPC-A and UPC-E variants given
                        // text below centre, then decoded with ZXing. Example: narrow bar 5
                        // renders as 3, while 2 is kept. Only BarcodeDecodedText of the original
                        // changes: decoded text, or empty when nothing decodes.
                        if (barcodeElement.IsStaticElement(false) && barcodeElement.SquidCheck)
                        {
                            var barcodeElementCloned = barcodeElement.DuplicateObject() as BarcodeElementModel;
                            if (barcodeElementCloned.BarcodeNarrowBar > 3)
                                barcodeElementCloned.SetPropertySilent(BarcodeElementModel.PROP_BARCODE_NARROWBAR, 3);
                            if (barcodeElementCloned.BarcodeSpreadFactor > 0)
                                barcodeElementCloned.SetPropertySilent(BarcodeElementModel.PROP_BARCODE_SPREADFACTOR, 0);
                            if (barcodeElementCloned.BarcodeSymbology == BarcodeSymbologyEnum.UpcA ||
                                barcodeElementCloned.BarcodeSymbology == BarcodeSymbologyEnum.UpcACCA ||
                                barcodeElementCloned.BarcodeSymbology == BarcodeSymbologyEnum.UpcACCB ||
                                barcodeElementCloned.BarcodeSymbology == BarcodeSymbologyEnum.UpcE ||
                                barcodeElementCloned.BarcodeSymbology == BarcodeSymbologyEnum.UpcECCA ||
                                barcodeElementCloned.BarcodeSymbology == BarcodeSymbologyEnum.UpcECCB)
                            {
                                barcodeElementCloned.BarcodeTextPosition = BarcodeTextPositionEnum.BelowCenter;
                            }
                            using (var b = barcodeElementCloned.GetBitmapForPrinter(false))
                            {
                                if (b != null)
                                {
                                    try
                                    {
                                        var reader = new ZXing.BarcodeReader();
                                        var decodeResult = reader.Decode(b);
                                        if (decodeResult != null)
                                        {
                                            barcodeElement.BarcodeDecodedText = decodeResult.Text;
                                        }
                                        else
                                        {
                                            barcodeElement.BarcodeDecodedText = String.Empty;
                                        }
                                        reader = null;
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    string m = "MODEL_MESSAGEMODEL_BARCODE_ERROR";
                                    s = ThisUtils.GetResourceString(m, barcodeElement.Index, barcodeElement.BarcodeSymbology.ToString(), barcodeElement.Data);
                                    throw new Exception(s);
                                }
                            }
                            barcodeElementCloned = null;
                        }


                    }

                    if (Host.Settings.SaveStaticElementsBitmap)
                    {
                        printheadData.SaveStaticElementsBitmap(MessageFileFolder);
                        if (printheadData.Printhead.Printer.PrinterType.ExtendedStaticBmp)
                        {
                            printheadData.SaveStaticElementsExtBitmap(MessageFileFolder);
                        }
                    }

                    if (Host.Settings.SaveAllElementsBitmap)
                    {
                        var l = printheadData.GetElementList();
                        if (l.Count > 0)
                        {
                            for (int i = 0; i < l.Count; i++)
                            {
                                // Example: a base folder "X\", printhead index 2 and element id
                                // "E5" give "X\All\2_E5.bmp".
                                string file = string.Format("{0}All\\{1}_{2}.bmp", baseFolderName, printheadData.PrintheadIndex, l[i].Id);
                                l[i].SaveBitmap(file, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one preview bitmap per substrate and a description XML with the count and 1-based
        /// pairs; two substrates give count 2, substrate1, file1, substrate2 and file2. SaveMessage
        /// passes nulls, while the per-printer save passes a printer id and its folder. Any failure
        /// is rethrown with a localized message and the original exception as inner exception.
        /// </summary>
        private void SaveMessagePreview(string printerId, string printerMessageFolder)
        {
            // create XML doc
            var xmlDoc = new PropertyList("preview");
            xmlDoc.SetProperty("count", Substrates.Count);

            try
            {
                // For each printer, save bitmaps and save XML
                for (int i = 0; i < Substrates.Count; i++)
                {
                    var s = Substrates[i];
                    string bmpFileName = string.Empty;
                    using (var b = GenerateSubstrateBitmap(s, printerId))
                    {
                        // save bitmap to file
                        bmpFileName = AddMessagePreviewBitmap(b, i, printerMessageFolder);
                    }
                    // add file to XML
                    xmlDoc.SetProperty("substrate" + (i + 1),  s.Name);
                    xmlDoc.SetProperty("file" + (i + 1),  bmpFileName);
                }

                string messageDescriptionFileName = GetMessagePreviewDescriptionFile(printerMessageFolder);
                xmlDoc.SaveXmlFile(messageDescriptionFileName);
            }
            catch (Exception ex)
            {
                string m = ThisUtils.GetResourceString("MODEL_MESSAGEMODEL_SAVEPREVIEWBITMAP_ERROR", ex.Message);
                throw new Exception(m, ex);
            }
        }

        /// <summary>
        /// Combines elements from printheads of one substrate into a single 1bpp bitmap, stacking
        /// the printheads vertically in substrate order. Returns null for a null or empty list, for
        /// elements whose printheads differ in DPI from the first element's, for elements outside
        /// the first element's substrate, and for empty bounds.
        /// </summary>
        public Bitmap GenerateElementsBitmap(List<ElementModel> elements, bool alignYto8x)
        {
            if (elements == null || elements.Count == 0) return null;
            int dpiX = (int)elements[0].PrintheadData.DpiX;
            int dpiY = (int)elements[0].PrintheadData.DpiY;

            SubstrateModel substrate = null;
            foreach (SubstrateModel s in Substrates)
            {
                if (s.Printheads.IndexOf(elements[0].PrintheadData.Printhead) >= 0)
                {
                    substrate = s;
                    break;
                }
            }
            if (substrate == null) return null;
            foreach (ElementModel e in elements)
            {
                if ((int)e.PrintheadData.DpiX != dpiX || (int)e.PrintheadData.DpiY != dpiY) return null;
                if (substrate.Printheads.IndexOf(e.PrintheadData.Printhead) < 0) return null;
            }

            // Each distinct printhead data is inserted before the first one that sits later on the
            // substrate, keeping the list in substrate order; elements on printheads at positions
            // 2, 0, 2 give the list [position 0, position 2].
            List<PrintheadData> printheadDataList = new List<PrintheadData>();
            foreach (ElementModel e in elements)
            {
                if (printheadDataList.IndexOf(e.PrintheadData) < 0)
                {
                    int printheadPosition = substrate.Printheads.IndexOf(e.PrintheadData.Printhead);
                    int insertIndex = printheadDataList.Count; //put at end
                    for (int i = 0; i < printheadDataList.Count; i++)
                    {
                        if (substrate.Printheads.IndexOf(printheadDataList[i].Printhead) > printheadPosition)
                        {
                            insertIndex = i; //put before position
                            break;
                        }
                    }
                    printheadDataList.Insert(insertIndex, e.PrintheadData);
                }
            }
            // Offsets are cumulative jet counts of the printheads above; with 128 and 64 jets they
            // are [0, 128], so an element at Y 10 on the second printhead lands at row 138.
            int[] jetOffsets = new int[printheadDataList.Count];
            for (int i = 0; i < jetOffsets.Length; i++)
            {
                if (i == 0) jetOffsets[i] = 0;
                else jetOffsets[i] = jetOffsets[i - 1] + printheadDataList[i - 1].Jets;
            }

            //Calculate Rectangle bounds
            Rectangle contentBounds = Rectangle.Empty;
            foreach (ElementModel e in elements)
            {
                int printheadIndex = printheadDataList.IndexOf(e.PrintheadData);
                Rectangle eb = e.Bound;
                eb.Offset(0, jetOffsets[printheadIndex]);
                if (contentBounds == System.Drawing.Rectangle.Empty) contentBounds = eb;
                else contentBounds = System.Drawing.Rectangle.Union(contentBounds, eb);
            }

            if (contentBounds.Width == 0 || contentBounds.Height == 0) return null;

            // The top is moved down to a multiple of 8 by a union with a one-row rectangle, then
            // the height is rounded up to a multiple of 8. Example: Y 13 and height 20 union with
            // row 8 to give Y 8 and height 25, which rounds to 32.
            if (alignYto8x)
            {
                if ((contentBounds.Y % 8) != 0)
                {
                    var alignedTopRow = new Rectangle(contentBounds.Left, ((contentBounds.Top / 8) * 8), contentBounds.Width, 1);
                    contentBounds = System.Drawing.Rectangle.Union(contentBounds, alignedTopRow);
                }
                if ((contentBounds.Height % 8) != 0)
                {
                    contentBounds.Height = ((contentBounds.Height / 8) + 1) * 8;
                }
            }

            Bitmap result = new Bitmap(contentBounds.Width, contentBounds.Height, PixelFormat.Format1bppIndexed);
            int resultStrideInBytes;
            int resultOffsetInBits;
            var resultBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(result, out resultStrideInBytes, out resultOffsetInBits, 0xFF);

            //Draw elements into result
            IList<ElementModel> orderedElements = OrderElementListInverseBgToEnd(elements);
            foreach (ElementModel e in orderedElements)
            {
                Bitmap b = e.GetBitmapForPrinter(false);
                try
                {
                    if (b != null)
                    {
                        int printheadIndex = printheadDataList.IndexOf(e.PrintheadData);
                        // Positions are relative to the content bounds plus the printhead's jet
                        // offset; an element at (50, 10) on the second printhead with bounds at
                        // (40, 8) and offset 128 is drawn at (10, 130).
                        int offsetX = e.Location.X - contentBounds.X;
                        int offsetY = e.Location.Y - contentBounds.Y + jetOffsets[printheadIndex];

                        MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(b, false, resultBits, resultStrideInBytes, resultOffsetInBits, offsetX, offsetY, e.InverseBg);
                    }
                }
                finally
                {
                    // Each element bitmap is disposed right after it is drawn, so only one is held
                    // at a time.
                    if (b != null) b.Dispose();
                }
            }
            // The byte buffer was edited directly, so it must be written back before the bitmap
            // shows the drawing.
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(result, resultBits);

            return result;
        }

        /// <summary>
        /// A stable split: non-inverse elements first, then inverse ones, each in their original
        /// order; [A inverse, B, C inverse, D] becomes [B, D, A, C].
        /// </summary>
        public static IList<ElementModel> OrderElementListInverseBgToEnd(IList<ElementModel> elements)
        {
            IList<ElementModel> ordered = new List<ElementModel>();
            foreach (ElementModel e in elements)
            {
                if (!e.InverseBg)
                    ordered.Add(e);
            }
            foreach (ElementModel e in elements)
            {
                if (e.InverseBg)
                    ordered.Add(e);
            }
            return ordered;
        }

        /// <summary>
        /// Renders one printhead's visible elements into a 1bpp bitmap as tall as the printhead's
        /// jet count and as wide as the union of all element bounds, shifting X by that union's
        /// left edge and leaving Y unchanged. It optionally rotates 180 degrees for invert print,
        /// inverts for inverse print and applies the dot pattern on DOD printers. Any exception
        /// produces a null result, though contentBound may already be set.
        /// </summary>
        public Bitmap GeneratePrintheadBitmap(PrintheadModel printhead, bool applyDotPattern, bool applyInvert, bool applyInverse, out Rectangle contentBound)
        {
            contentBound = Rectangle.Empty;
            Bitmap result = null;

            var elementBitmaps = new Dictionary<ElementModel, Bitmap>();
            try
            {
                //Get Bitmaps
                MessageModel.PrintheadData pd = GetPrintheadData(printhead);
                List<ElementModel> elements = pd.GetElementList();
                foreach (ElementModel e in elements)
                {
                    if (e.Visible)
                    {
                        Bitmap b = e.GetBitmapForPrinter(false);
                        if (b != null)
                        {
                            elementBitmaps.Add(e, b);
                        }
                    }
                }

                //Order bitmaps and combine them
                SubstrateModel substrate = GetSubstrate(printhead);
                // The size from GetSubstrateJetSize is only a starting value; both height and
                // width are replaced just below.
                var substrateSize = pd.GetSubstrateJetSize();
                substrateSize.Height = pd.Printhead.Jets;
                int minX = 0;
                contentBound = pd.GetBoundsForAllElements(false);
                minX = contentBound.Left;
                substrateSize.Width = contentBound.Width;

                // With zero width or height the result stays null, while contentBound is still
                // returned to the caller.
                if (substrateSize.Width > 0 && substrateSize.Height > 0)
                {
                    //Create "master" bitmap
                    result = new Bitmap(substrateSize.Width, substrateSize.Height, PixelFormat.Format1bppIndexed);
                    int resultStrideInBytes;
                    int resultOffsetInBits;
                    var resultBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(result, out resultStrideInBytes, out resultOffsetInBits, 0xFF);

                    IList<ElementModel> orderedElements = OrderElementListInverseBgToEnd(elements);
                    foreach (ElementModel e in orderedElements)
                    {
                        if (elementBitmaps.ContainsKey(e))
                        {
                            Bitmap b = elementBitmaps[e];
                            // Example: a content bound left of 40 puts an element at X 55 into
                            // column 15.
                            MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(b, false, resultBits, resultStrideInBytes, resultOffsetInBits, e.Location.X - minX, e.Location.Y, e.InverseBg);
                            b.Dispose();
                            // The entry is set to null after disposal so the finally block does
                            // not dispose the same bitmap again.
                            elementBitmaps[e] = null;
                        }
                    }
                    elementBitmaps.Clear();
                    MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(result, resultBits);

                    // Rotation runs on the finished composite, so the whole image is turned, and
                    // inversion follows on the rotated image.
                    if (applyInvert && pd.InvertPrint)
                    {
                        MonoBitmapDotMatrixHelper.RotateBitmap(result, 180);
                    }

                    if (applyInverse && pd.InversePrint)
                    {
                        MonoBitmapDotMatrixHelper.InverseBitmap(result);
                    }

                    resultBits = null;
                }

                if (applyDotPattern && result != null)
                {
                    if (pd.Printhead.Printer.PrinterType.IsDODPrinter())
                    {
                        var unpatterned = result;
                        result = MonoBitmapDotMatrixHelper.ApplyDotPattern(unpatterned, ElementModel.PaintTheme.DODPrinterDotPattern, pd.Printhead.Printer.Configuration.CharacterWidthPercentage);
                        // ApplyDotPattern may return the same instance, so the unpatterned bitmap
                        // is disposed only when a different bitmap came back.
                        if (result != unpatterned) unpatterned.Dispose();
                    }
                }
            }
            catch
            {
                // A failure at any step discards the partial bitmap and makes the method return
                // null instead of throwing.
                if (result != null)
                {
                    result.Dispose();
                    result = null;
                }
            }
            finally
            {
                // Disposes element bitmaps that were never drawn, as happens when bounds are empty
                // or an exception interrupts drawing.
                foreach (KeyValuePair<ElementModel, Bitmap> b in elementBitmaps)
                {
                    if (b.Value != null) b.Value.Dispose();
                }
                elementBitmaps.Clear();
            }
            return result;
        }
    }
}

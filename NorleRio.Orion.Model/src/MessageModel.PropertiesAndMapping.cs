/*
 * Links a message's printer and printhead data to the substrates of a print node, and gives access
 * to the message's state. The static helpers work directly on packed message files. They extract
 * the package into a temp folder, read or edit the message XML, pack it back when something
 * changed, and delete the folder. The structure checks compare substrates and printheads by
 * position. GenerateAutoMappingList builds one source-printhead slot per destination printhead
 * through four rounds of looser matching. CopyMessageData takes that list, first grows substrate
 * sizes and then copies printer and printhead data. Reset clears instance state, and the
 * constructor calls it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using NorleRio;

namespace NorleRio.Orion.Model
{
    public partial class MessageModel : IDocument
    {
        #region Constructors & destructor

        public MessageModel()
        {
            // Field initializers run before this body, so _dataSourceList and _fileInfo already
            // exist when Reset calls their own Reset methods.
            Reset();
        }

        ~MessageModel()
        {
            // The garbage collector runs this on its finalizer thread at a time it chooses, not at
            // a defined point in the message's use.
            CloseMessage();
        }

        #endregion

        #region Static methods

        public static string GetPrintNodeIdFromMessage(string messageFile)
        {
            // Any failure (extraction, XML load, missing printnode node) goes to the empty catch,
            // so the caller gets null; a missing id attribute gives an empty string instead.
            string result = null;
            string outFolder = null;
            XmlDocument xmldoc = null;
            try
            {
                // ExtractMessageFiles fills outFolder by ref. The finally block uses that value to
                // delete the extracted files even when a later step throws.
                if (!PrintNodeManager.StorageAgent.ExtractMessageFiles(messageFile, ref outFolder))
                    throw new Exception("Failed to extract message file.");
                string fileName = FileIOUtility.NormalizeFolderName(outFolder) + MESSAGE_FILE_NAME;
                xmldoc = new XmlDocument();
                xmldoc.Load(fileName);
                // An absolute path: the root must be named message and have a printnode child;
                // only the first match is used.
                string expression = @"/message/printnode";
                XmlNode xmlNode = xmldoc.SelectSingleNode(expression);
                if (xmlNode == null)
                    throw new Exception("Invalid message core file.");
                XmlElement printNodeElmt = xmlNode as XmlElement;
                // XmlElement.GetAttribute returns an empty string when the attribute is absent, so
                // null reaches the caller only through the catch.
                result = printNodeElmt.GetAttribute("id");
            }
            catch
            {
            }
            finally
            {
                xmldoc = null;
                // outFolder stays null when extraction never set it, and then there is nothing to
                // delete.
                if (outFolder != null)
                    FileIOUtility.DeleteFolder(outFolder);
            }
            return result;
        }

        public static bool MessageMatchesPrintNodeStructure(MessageModel message, PrintNodeModel printNode, 
            bool checkPrintheadIndex)
        {
            // The comparison is strictly by position, with no reordering. Example: a message with
            // substrates of [2 heads, 1 head] fails against a print node with [1 head, 2 heads] at
            // the first substrate, even though the totals match.
            if (message.Substrates.Count != printNode.Substrates.Count)
                return false;
            for (int iSubstrate = 0; iSubstrate < message.Substrates.Count; iSubstrate ++)
            {
                SubstrateModel msgSubstrate = message.Substrates[iSubstrate];
                SubstrateModel printNodeSubstrate = printNode.Substrates[iSubstrate];
                if (msgSubstrate.Printheads.Count != printNodeSubstrate.Printheads.Count)
                    return false;
                for (int iPrinthead = 0; iPrinthead < msgSubstrate.Printheads.Count; iPrinthead ++)
                {
                    // For each printhead position the printer id must match ignoring case, and the
                    // printhead type must match as PrintheadTypeManager judges it.
                    if (! msgSubstrate.Printheads[iPrinthead].Printer.Id.Equals(printNodeSubstrate.Printheads[iPrinthead].Printer.Id,
                        StringComparison.OrdinalIgnoreCase))
                        return false;
                    if (!PrintheadTypeManager.GetInstance().IsSamePrintheadTypeId(msgSubstrate.Printheads[iPrinthead].PrintheadTypeId,
                        printNodeSubstrate.Printheads[iPrinthead].PrintheadTypeId))
                        return false;
                    // Index is compared only on request, so two layouts that differ only in head
                    // numbering can still match when checkPrintheadIndex is false.
                    if (checkPrintheadIndex && msgSubstrate.Printheads[iPrinthead].Index != printNodeSubstrate.Printheads[iPrinthead].Index)
                        return false;
                }
            }
            return true;
        }

        public static bool MessagesHaveSamePrintNodeStructure(List<MessageModel> messages)
        {
            // Match the 1st message with PrintNode first
            MessageModel masterMessage = messages[0]; // masterMessage is guaranteed to be the Master message (upgrading PrintNode design)
            for (int iMessage = 1; iMessage < messages.Count; iMessage ++)
            {
                // Each later message is checked against the first message's print node with index
                // checking on, so all must share the same layout, printer ids and head numbering.
                if (!MessageMatchesPrintNodeStructure(messages[iMessage], masterMessage.PrintNode, true))
                    return false;
            }
            return true;
        }

        public static bool MessageCanConvertToPrintNodeStructure(MessageModel message, PrintNodeModel printNode)
        {
            // Match of a message to a PrintNode
            // 1. Not matched if the message has more substrates than PrintNode has.
            // 2. The 1st substrate of message should has no more printheads of same printer type as the 1st
            //    substrate of PrintNode holds.
            // 3. Jets should not be more than that of the printhead/printer.

            if (Host.Settings.PrinterExactMatchLevel == 255 ||
                Host.Settings.PrinterExactMatchLevel == 254 ||
                Host.Settings.SkipImportPrintNodeCheck)
                return true;

            bool allMessagePrintheadsWellMapped;
            // The mapping list has one slot per print node printhead, even when a slot holds null.
            // A non-empty list therefore means the print node has at least one printhead, and in
            // that case the positional checks below are not reached.
            IList<PrintheadModel> mappingPrintheads = message.GenerateAutoMappingList(printNode, out allMessagePrintheadsWellMapped);
            if (mappingPrintheads != null && mappingPrintheads.Count > 0)
                return true;

            // Substrates with no printheads are dropped on both sides, so the remaining substrates
            // are paired by their order among non-empty ones.
            List<SubstrateModel> msgSubstrates = new List<SubstrateModel> ();
            foreach (SubstrateModel substrate in message.Substrates)
            {
                if (substrate.Printheads.Count > 0)
                    msgSubstrates.Add(substrate);
            }
            List<SubstrateModel> printNodeSubstrates = new List<SubstrateModel> ();
            foreach (SubstrateModel substrate in printNode.Substrates)
            {
                if (substrate.Printheads.Count > 0)
                    printNodeSubstrates.Add(substrate);
            }
                
            // Example: a message with 3 non-empty substrates cannot fit a print node that has only
            // 2.
            if (msgSubstrates.Count > printNodeSubstrates.Count)
                return false;
            for (int iSubstrate = 0; iSubstrate < msgSubstrates.Count; iSubstrate ++)
            {
                SubstrateModel msgSubstrate = msgSubstrates[iSubstrate];
                SubstrateModel printNodeSubstrate = printNodeSubstrates[iSubstrate];

                // Each paired substrate may hold fewer heads than its print node counterpart, but
                // not more.
                if (msgSubstrate.Printheads.Count > printNodeSubstrate.Printheads.Count)
                    return false;
                for (int iPrinthead = 0; iPrinthead < msgSubstrate.Printheads.Count; iPrinthead ++)
                {
                    if (iPrinthead >= printNodeSubstrate.Printheads.Count)
                        break;
                    // Printer type ids are compared ignoring case, head by head in order.
                    if (!msgSubstrate.Printheads[iPrinthead].Printer.PrinterTypeId.Equals(
                        printNodeSubstrate.Printheads[iPrinthead].Printer.PrinterTypeId,
                        StringComparison.OrdinalIgnoreCase))
                        return false;
                    // A message head needing more jets than the matching print node head provides
                    // rejects the whole message.
                    if (msgSubstrate.Printheads[iPrinthead].Jets > 
                        printNodeSubstrate.Printheads[iPrinthead].Jets)
                        return false;
                }
            }
            return true;
        }

        public static bool IsManagedMessageFile(string messageFileFullName)
        {
            // A file counts as managed when the PrintNodeManager singleton can resolve a print
            // node from its full path.
            PrintNodeManager printNodeManager = PrintNodeManager.GetInstance();
            return printNodeManager.GetPrintNodeFromMessageFileFullName(messageFileFullName) != null;
        }

        /// <summary>
        /// Update configuration installed in printers to message file
        /// 1. All printers (and printer types) that used in the message are identified,
        /// 2. Update configuration file if ReloadConfigFromMessage option is set to No, for other printers/printer types, 
        /// configuration files are distinct from those in the message file.
        /// </summary>
        public static bool UpdateMessageConfigFile(string messageFile, PrinterModel printer)
        {
            // Exceptions from any step propagate to the caller; when the method returns, it always
            // returns true.
            string outFolder = Host.GetTempFolder();

            // Extract all files
            Host.PrintNodeStorageAgentInstance.UnpackMessageFile(messageFile, outFolder);

            // Steps run in a fixed order: prune, then update or ensure the configuration, then
            // pack. Packing writes back whatever the folder holds after both steps.
            RemoveUnusedPrinterConfigFolderForPrinter(printer.Id, outFolder);

            if (printer.PrinterType.ReloadConfigFromMessage == PrinterTypeModel.ReloadConfigFromMessageEnum.No)
            {
                // A false result from the update becomes an exception naming the message file, so
                // the file is not repacked in that case.
                if (!UpdatePrinterConfigurationFile(outFolder, printer))
                    throw new Exception("Failed to update printer configuration to message file - " + messageFile);
            }
            else
            {
                EnsurePrinterConfigurationFile(outFolder, printer);
            }

            // Store back
            Host.PrintNodeStorageAgentInstance.PackMessageFile(outFolder, messageFile);
            FileIOUtility.DeleteFolder(outFolder);
            return true;
        }

        // Quick retrieve printer ID on message file, generally a message printer ID should be unique to the message at the moment
        // but multiple printer data will be handled if there are
        public static string QuickGetPrinterIdFromMessageFile(string messageXmlFile)
        {
            // Works on an already extracted message XML file, not on the package. The empty catch
            // turns any load or lookup failure into an empty string.
            string printerId = string.Empty;
            try
            {
                // Open message file
                XmlDocument messageXmlDoc = new XmlDocument ();
                messageXmlDoc.Load(messageXmlFile);

                XmlNodeList nodeList = null;
                // The path is relative to the document element, so only printer elements that are
                // direct children of the root, with a non-empty id, are considered.
                string expression = @"printer[@id != '']";
                nodeList = messageXmlDoc.DocumentElement.SelectNodes(expression);
                for (int i=0; i<nodeList.Count; i++)
                {
                    XmlElement printerElmt = nodeList[i] as XmlElement;
                    XmlNodeList headList = printerElmt.SelectNodes(@"head");
                    // Printers without any head child are skipped, so the first printer that
                    // actually has heads decides the result.
                    if (headList != null && headList.Count > 0)
                    {
                        printerId = printerElmt.GetAttribute("id");
                        if (!string.IsNullOrEmpty(printerId))
                        {
                            break;
                        }
                    }
                }
                // This throw lands only in the empty catch below, so "no printer found" and a load
                // error both return an empty string.
                if (string.IsNullOrEmpty(printerId))
                    throw new Exception("No printer data found in the message.");

            }
            catch
            {
            }
            return printerId;
        }

        /// <summary>
        /// Reset ReloadConfig of the message file
        /// </summary>
        /// <param name="messageXmlFile"></param>
        /// <param name="reloadConfig"></param>
        /// <returns></returns>
        public static string QuickUpdateReloadConfigForMessageXmlFile(string messageXmlFile, bool reloadConfig)
        {
            // Uses the same rule as QuickGetPrinterIdFromMessageFile to pick the printer: the
            // first direct printer child with an id and at least one head. Only that printer's
            // reload setting is written.
            string printerId = string.Empty;
            try
            {
                // Open message file
                XmlDocument messageXmlDoc = new XmlDocument();
                messageXmlDoc.Load(messageXmlFile);

                XmlNodeList nodeList = null;
                string expression = @"printer[@id != '']";
                nodeList = messageXmlDoc.DocumentElement.SelectNodes(expression);
                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlElement printerElmt = nodeList[i] as XmlElement;
                    XmlNodeList headList = printerElmt.SelectNodes(@"head");
                    if (headList != null && headList.Count > 0)
                    {
                        printerId = printerElmt.GetAttribute("id");
                        if (!string.IsNullOrEmpty(printerId))
                        {
                            // When the chosen printer has no configuration child, config is null
                            // and the next call throws into the empty catch. The file is then not
                            // saved, but printerId was already set and is still returned.
                            XmlElement config = printerElmt.SelectSingleNode("./configuration") as XmlElement;
                            XmlElement prop = config.SelectSingleNode(
                                "./prop[@name='" + PrinterData.PROP_RELOAD_CONFIG + "']") as XmlElement;
                            if (prop == null)
                            {
                                prop = messageXmlDoc.CreateElement("prop");
                                prop.SetAttribute("name", PrinterData.PROP_RELOAD_CONFIG);
                                // bool.ToString stores the value as True or False.
                                prop.SetAttribute("value", reloadConfig.ToString());
                                config.AppendChild(prop);
                            }
                            else
                            {
                                prop.SetAttribute("value", reloadConfig.ToString());
                            }

                            // The file is saved in place only after the first qualifying printer
                            // is updated; any later printers are left as they are.
                            messageXmlDoc.Save(messageXmlFile);
                            break;
                        }
                    }
                }
                if (string.IsNullOrEmpty(printerId))
                    throw new Exception("No printer data found in the message.");

            }
            catch
            {
            }
            return printerId;
        }

        public static void QuickGetMessageAutoDataList(string messageFilename, out string printerId,
            IList<PropertyList> autoDataList)
        {
            // Unlike the other quick helpers, this method has no catch, so extraction, load and
            // lookup errors reach the caller as exceptions.
            printerId = string.Empty;
            if (autoDataList != null)
                autoDataList.Clear();

            string outFolder = null;
            if (!StorageAgent.ExtractMessageFiles(messageFilename, ref outFolder))
                throw new Exception("Failed to retrieve message file into a temp folder.");
            string fileName = outFolder + MESSAGE_FILE_NAME;

            XmlNodeList nodeList = null;
            XmlNodeList dataList = null;
            XmlDocument messageXmlDoc = new XmlDocument();
            messageXmlDoc.Load(fileName);
            string expression = @"printer[@id != '']";
            nodeList = messageXmlDoc.DocumentElement.SelectNodes(expression);
            for (int ip = 0; ip < nodeList.Count; ip++)
            {
                XmlElement printerElmt = nodeList[ip] as XmlElement;
                XmlNodeList headList = printerElmt.SelectNodes(@"head");
                if (headList != null && headList.Count > 0)
                {
                    // printerId is set for every printer with heads, even one without AutoData. If
                    // no printer has AutoData, the list stays empty and the id is that of the last
                    // printer with heads.
                    printerId = printerElmt.GetAttribute("id");

                    // An element counts as AutoData when it has a prop child with name Type and
                    // value AutoData, whatever the element's own tag. This printer-level query
                    // only decides whether to scan the heads.
                    expression = @"head/elements/*[prop[@name='Type' and @value='AutoData']]";
                    dataList = printerElmt.SelectNodes(expression);
                    if (dataList.Count > 0)
                    {
                        for (int ih = 0; ih < headList.Count; ih++)
                        {
                            XmlElement headElmt = headList[ih] as XmlElement;
                            // The head's index attribute is kept as text, so the same text can be
                            // placed back into the lookup path in QuickUpdateMessageUserData.
                            string headIndex = headElmt.GetAttribute("index");

                            expression = @"elements/*[prop[@name='Type' and @value='AutoData']]";
                            dataList = headElmt.SelectNodes(expression);
                            foreach (XmlNode dataNode in dataList)
                            {
                                XmlElement elmt = dataNode as XmlElement;
                                PropertyList data = new PropertyList();
                                data.LoadXmlNode(elmt, false);
                                // These underscore keys record where the element sits. Example: a
                                // text element with index 3 under the head with index 1 gets
                                // _head_ = 1, _element_ = text, _index_ = 3 and _id_ = "text 3".
                                data.SetProperty("_head_", headIndex);
                                data.SetProperty("_element_", elmt.LocalName);
                                data.SetProperty("_index_", elmt.GetAttribute("index"));
                                data.SetProperty("_id_", elmt.LocalName + " " + elmt.GetAttribute("index"));
                                // _name_ is added only when a Name prop exists, and takes that
                                // prop's value attribute.
                                if (elmt.SelectSingleNode("prop[@name='Name']") != null)
                                {
                                    data.SetProperty("_name_", elmt.SelectSingleNode("prop[@name='Name']").Attributes["value"].Value);
                                }

                                autoDataList.Add(data);
                            }
                        }
                        // Only the first printer with heads and AutoData is read; later printers
                        // are not scanned.
                        break;
                    }
                }
            }

            // Delete temp folder
            FileIOUtility.DeleteFolder(outFolder);

            // This check runs after the temp folder is deleted. It throws only when no printer
            // with heads was found at all.
            if (string.IsNullOrEmpty(printerId))
                throw new Exception("No printer data found in the message.");
        }

        public static bool QuickUpdateMessageUserData(string messageFilename, string printerId,
            List<PropertyList> userDataList)
        {
            // Any exception, including extraction failure, goes to the empty catch and gives
            // false; true is returned only after the package was repacked and the folder deleted.
            bool result = false;
            try
            {
                string outFolder = null;
                if (!StorageAgent.ExtractMessageFiles(messageFilename, ref outFolder))
                    throw new Exception("Failed to retrieve message file into a temp folder.");
                string fileName = outFolder + MESSAGE_FILE_NAME;

                XmlDocument messageXmlDoc = new XmlDocument();
                messageXmlDoc.Load(fileName);

                // The printer id is placed inside a single-quoted XPath literal. An id that
                // matches no printer leaves printerElmt null, the loop throws, and the result is
                // false.
                string expression = string.Format("printer[@id='{0}']", printerId);
                XmlElement printerElmt = messageXmlDoc.DocumentElement.SelectSingleNode(expression) as XmlElement;

                foreach (PropertyList userData in userDataList)
                {
                    // Reverses the keys written by QuickGetMessageAutoDataList. Example: _head_ 1,
                    // _element_ text, _index_ 3 gives head[@index='1']/elements/text[@index='3'].
                    expression = string.Format("head[@index='{0}']/elements/{1}[@index='{2}']",
                        userData.GetProperty("_head_"), userData.GetProperty("_element_"), userData.GetProperty("_index_"));
                    XmlElement elmt = (XmlElement)printerElmt.SelectSingleNode(expression);
                    // Entries whose element is not found are skipped quietly, and the rest are
                    // still updated.
                    if (elmt != null)
                    {
                        // A matched element without a Data prop throws here. The result is false,
                        // and the save and pack below do not run, so the package on disk stays as
                        // it was.
                        XmlElement prop = (XmlElement)elmt.SelectSingleNode("prop[@name='Data']");
                        prop.SetAttribute("value", userData.GetProperty("Data"));
                    }
                }

                // The XML must be saved before packing, because packing reads the extracted
                // folder, not the in-memory document.
                messageXmlDoc.Save(fileName);

                // Store back to package
                StorageAgent.PackMessageFile(outFolder, messageFilename);

                // Delete temp folder
                FileIOUtility.DeleteFolder(outFolder);
                result = true;
            }
            catch
            {
            }
            return result;
        }

        #endregion

        #region Events

        public event GeneralErrorEventHandler MessageOpenWarningHandler
        {
            // The event stores its handlers in the private _messageOpenWarning delegate, and
            // NotifyMessageOpenWarning raises it.
            add { _messageOpenWarning += value; }
            remove { _messageOpenWarning -= value; }
        }

        public void NotifyMessageOpenWarning(List<string> warningMessages)
        {
            // Does nothing when there are no subscribers or no warnings, so callers can pass an
            // empty list without checking it.
            if (_messageOpenWarning != null && warningMessages != null && warningMessages.Count > 0)
            {
                // Each warning gets a "* " prefix and the warnings are joined with line breaks.
                // The resulting text goes into a localized resource string together with the
                // message name.
                string warnings = GeneralUtility.ConcatMultiItems(warningMessages, "* ", "\n", true);
                string text = ThisUtils.GetResourceString("MODEL_MESSAGEMODEL_MESSAGEOPENWARNINGS",
                    new object[] { MessageName, warnings });
                GeneralErrorEventArgs args = new GeneralErrorEventArgs(text, null);
                _messageOpenWarning(this, args);
            }
        }

        public event OrionShowingInfoErrorWarningHandler MessageSaveErrorWarningHandler
        {
            add { _messageSaveErrorWarning += value; }
            remove { _messageSaveErrorWarning -= value; }
        }

        /// <summary>
        /// canceled is passed by ref so a handler can set it. With no subscribers it keeps whatever
        /// value the caller gave.
        /// </summary>
        public void NotifyShowMessageSaveErrorWarning(MessageBoxIcon type, string text, ref bool canceled)
        {
            if (_messageSaveErrorWarning != null)
            {
                _messageSaveErrorWarning(this, type, text, ref canceled);
            }
        }

        #endregion

        #region Public properties - single

        public string MessageName
        {
            get { return _messageName; }
            set { _messageName = value; }
        }

        public string MessageFileFullName
        {
            // Read-only to callers; within this code it is cleared by Reset.
            get { return _messageFileFullName; }
        }

        public override string ToString()
        {
            // Returns the message name, which is an empty string after Reset.
            return MessageName;
        }

        public PrintNodeModel PrintNode
        {
            get { return _printNode; }
            set { _printNode = value; }
        }

        #endregion

        #region Public properties - collection

        public List<SubstrateModel> Substrates
        {
            // Forwards to the print node, so it throws after Reset until PrintNode is assigned.
            // GetPrinters, GetSubstrate, GenerateAutoMappingList and CopyMessageData all read
            // through it.
            get { return PrintNode.Substrates;  }
        }

        public string MessageFileFolder
        {
            get { return _messageFileFolder; }
        }

        public List<PrinterData> PrintersData
        {
            // Reset clears this list in place instead of replacing it, so a reference taken
            // earlier stays valid but sees it emptied.
            get { return _printersData; }
        }

        #endregion

        #region Public properties - internal

        public bool ShowSinglePrinterOnly
        {
            get { return _showSinglePrinterOnly; }
            set { _showSinglePrinterOnly = value; }
        }

        public string SinglePrinterId
        {
            get { return _singlePrinterId; }
        }

        protected XmlSetting DataSourceList
        {
            get { return _dataSourceList; }
        }

        public MessageFileInfoModel FileInfo
        {
            get { return _fileInfo; }
        }

        #endregion
        
        #region Public methods - related to IDocument

        public void Reset()
        {
            // Reset does not change ShowSinglePrinterOnly, MessageFileFolder or _nonUndoModified;
            // those keep their values through a reset.
            MessageName = string.Empty;
            _messageFileFullName = string.Empty;
            PrintNode = null;
            // The list is created on first use and cleared on later resets.
            if (_printersData == null)
                _printersData = new List<PrinterData>();
            else
                _printersData.Clear();
            _singlePrinterId = string.Empty;
            _dataSourceList.Reset();
            // Unlike the data source list and file info, which are reset in place, the graphic
            // file manager is replaced with a new instance.
            _originalGraphicFileManager = new GraphicFileManager();

            _fileInfo.Reset();

            // The message counts as unmodified after a reset, even though all its content was
            // cleared.
            _modified = false;
        }

        #endregion

        #region Public methods - more

        public bool IsManagedMessage()
        {
            // After Reset the path is empty, so this asks the manager about an empty file name.
            return IsManagedMessageFile(_messageFileFullName);
        }

        public List<PrinterModel> GetPrinters()
        {
            // Lists each distinct printer in order of first appearance, walking substrates and
            // then heads. Duplicates are detected with the list's default equality.
            List<PrinterModel> printers = new List<PrinterModel> ();
            foreach (SubstrateModel substrate in Substrates)
            {
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    if (printers.IndexOf(printhead.Printer) < 0)
                    {
                        printers.Add(printhead.Printer);
                    }
                }
            }
            return printers;
        }

        public bool IsMessageEmtpy()
        {
            // Returns true when there is no printer data at all. It becomes false as soon as any
            // printhead data holds an element.
            bool empty = true;
            IList<ElementModel> elements;
            foreach (PrinterData printerData in PrintersData)
            {
                foreach (PrintheadData printheadData in printerData.PrintheadData)
                {
                    elements = printheadData.GetElementList();
                    if (elements.Count > 0)
                    {
                        empty = false;
                        // The break leaves only the inner loop; the outer loop keeps running, but
                        // the result is already false.
                        break;
                    }
                }
            }
            return empty;
        }

        public List<string> GetFontFiles(string printerId, bool excludeTTFFont)
        {
            List<string> filenames = new List<string>();
            // An unknown printer id (matched ignoring case) yields an empty list rather than null.
            PrinterData printerData = GetPrinterData(printerId);
            if (printerData != null)
            {
                // Static elements are skipped in the font lists only when both settings are on:
                // static bitmaps are saved and their fonts are excluded.
                bool skipStaticBitmapElements = Host.Settings.SaveStaticElementsBitmap 
                    && Host.Settings.ExcludeStaticElementsFont;

                List<FontData> nativeFonts = printerData.GetInUseFontList(FontTypeEnum.Native, skipStaticBitmapElements);
                List<FontData> customFonts = printerData.GetInUseFontList(FontTypeEnum.Custom, skipStaticBitmapElements);
                List<FontData> userDefinedFonts = printerData.GetInUseFontList(FontTypeEnum.UserDefined, skipStaticBitmapElements);
                List<FontData> trueTypeFonts = null;
                if (!excludeTTFFont)
                {
                    trueTypeFonts = printerData.GetInUseFontList(FontTypeEnum.TrueType, skipStaticBitmapElements);
                }
                else
                {
                    // An empty list keeps the AddRange below uniform when TrueType fonts are
                    // excluded.
                    trueTypeFonts = new List<FontData>();
                }

                // Remove font already exist in printer
                if (Host.Settings.CheckAndSkipExistingFontFromConfig)
                {
                    // The installed fonts come from the printer of the first printhead data, so
                    // this branch needs the printer data to hold at least one printhead data.
                    List<IFont> installedFonts = printerData.PrintheadData[0].Printhead.Printer.Configuration.FontList;
                    // The loop runs backwards so that RemoveAt does not shift items that have not
                    // been visited yet. Only native fonts are filtered against the installed list.
                    for (int i = nativeFonts.Count - 1; i >= 0; i--)
                    {
                        for (int j = 0; j < installedFonts.Count; j ++)
                        {
                            if (nativeFonts[i].Font == installedFonts[j])
                            {
                                nativeFonts.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }

                // Order of the combined list: native, custom, user-defined, then TrueType. The
                // file list keeps that order of first appearance.
                List<FontData> fonts = new List<FontData>();
                fonts.AddRange(nativeFonts);
                fonts.AddRange(customFonts);
                fonts.AddRange(userDefinedFonts);
                fonts.AddRange(trueTypeFonts);
                string filename = null;
                // Bitmap fonts and disk fonts match
                foreach (FontData font in fonts)
                {
                    filename = string.Empty;
                    // Bitmap fonts already carry their file path. Other font types are resolved to
                    // a file through FreeTypeAPI.
                    if (font.Font is BitmapFont)
                        filename = font.Font.FontFileFullName;
                    else
                    {
                        FreeTypeAPI.GetFontFilename(font, out filename);
                    }
                    // Empty names are skipped, and each file name is added only once, even when
                    // several font entries resolve to it.
                    if (filename != string.Empty && filenames.IndexOf(filename) < 0)
                    {
                        filenames.Add(filename);
                    }
                }
            }
            return filenames;
        }

        public List<ElementModel> GetExceedingElements(SubstrateModel substrate)
        {
            List<ElementModel> exceedingElements = new List<ElementModel> ();
            foreach (PrinterData printerData in _printersData)
            {
                foreach (PrintheadData printheadData in printerData.PrintheadData)
                {
                    // A null substrate means every printhead of every printer; otherwise only
                    // printheads found on that substrate contribute.
                    if (substrate == null || substrate.Printheads.IndexOf(printheadData.Printhead) >= 0)
                    {
                        exceedingElements.AddRange(printheadData.GetExceedingElements());
                    }
                }
            }
            return exceedingElements;
        }

        public SubstrateModel GetSubstrate(PrintheadModel printhead)
        {
            // Returns the first substrate that lists the printhead, or null when none does.
            foreach (SubstrateModel substrate in Substrates)
            {
                if (substrate.Printheads.IndexOf(printhead) >= 0)
                    return substrate;
            }
            return null;
        }

        public void ResetUserDataToDefault()
        {
            IList<ElementModel> elements;
            foreach (PrinterData printerData in _printersData)
            {
                foreach (PrintheadData printheadData in printerData.PrintheadData)
                {
                    elements = printheadData.GetElementList();
                    foreach (ElementModel element in elements)
                    {
                        // Only elements of the UserData type are reset; all other elements are
                        // left as they are.
                        if (element.ElementType == ElementTypeEnum.UserData)
                        {
                            element.ResetUserDataToDefault();
                        }
                    }
                }
            }
        }

        public IList<string> GetDoNotPrintConditionList()
        {
            string cond;
            List<string> conditions = new List<string> ();
            foreach (PrinterData printerData in _printersData)
            {
                foreach (PrintheadData printheadData in printerData.PrintheadData)
                {
                    foreach (ElementModel element in printheadData.GetElementList())
                    {
                        cond = element.DoNotPrintCondition;
                        // Collects each non-empty condition once, in first-seen order across
                        // printers, heads and elements.
                        if (! string.IsNullOrEmpty(cond) && !conditions.Contains(cond))
                            conditions.Add(cond);
                    }
                }
            }
            return conditions;
        }

        /// <summary>
        /// Generate a list of printhead in message for every printhead in PrintNode so that
        /// right match can be obtained. Used in copying message data.
        /// </summary>
        public List<PrintheadModel> GenerateAutoMappingList(PrintNodeModel printNode,
            out bool allMessagePrintheadsWellMapped)
        {
            // Returns a list with exactly one slot per print node printhead, in print node order.
            // Each slot holds the message printhead chosen for it, or null. The out flag is true
            // when rounds one and two together used up every message printhead.
            PrintheadTypeManager typeMgr = PrintheadTypeManager.GetInstance();

            // List substrates in message that are actually printheads
            List<SubstrateModel> orderedSubstrates = new List<SubstrateModel> ();
            // The copy lets matched substrates be marked null as used, without changing the
            // message's own Substrates list.
            List<SubstrateModel> substratesCopy = new List<SubstrateModel> ();
            substratesCopy.AddRange(Substrates);
            SubstrateModel srcSubstrate = null;
            SubstrateModel printNodeSubstrate;
            // For each print node substrate in order, the first unused message substrate with the
            // same non-zero head count and the same first-head type is taken. Otherwise the first
            // unused one with the same head count is taken.
            for (int i = 0; i < printNode.Substrates.Count; i ++)
            {
                printNodeSubstrate = printNode.Substrates[i];
                srcSubstrate = null;
                for (int j = 0; j < substratesCopy.Count; j ++)
                {
                    if (substratesCopy[j] == null)
                        continue;
                    // Match check
                    if (printNodeSubstrate.Printheads.Count == substratesCopy[j].Printheads.Count &&
                        printNodeSubstrate.Printheads.Count > 0 &&
                        typeMgr.IsSamePrintheadTypeId(printNodeSubstrate.Printheads[0].PrintheadTypeId,
                        substratesCopy[j].Printheads[0].PrintheadTypeId))
                    {
                        srcSubstrate = substratesCopy[j];
                        substratesCopy[j] = null;
                        break;
                    }
                }
                // If substrate can't find type match, try to find printhead # match
                if (srcSubstrate == null)
                {
                    for (int j = 0; j < substratesCopy.Count; j ++)
                    {
                        if (substratesCopy[j] == null)
                            continue;
                        // Match check
                        if (printNodeSubstrate.Printheads.Count == substratesCopy[j].Printheads.Count)
                        {
                            srcSubstrate = substratesCopy[j];
                            substratesCopy[j] = null;
                            break;
                        }
                    }
                }
                if (srcSubstrate != null)
                    orderedSubstrates.Add(srcSubstrate);
            }

            // Remaining substrates
            foreach (SubstrateModel substrate in substratesCopy)
            {
                if (substrate != null)
                    orderedSubstrates.Add(substrate);
            }
            // Source heads are flattened in the matched substrate order, so each later round
            // prefers heads from better-matched substrates.
            List<PrintheadModel> srcPrintheads = new List<PrintheadModel> ();
            foreach (SubstrateModel substrate in orderedSubstrates)
            {
                srcPrintheads.AddRange(substrate.Printheads);
            }

            List<PrintheadModel> destPrintheads = new List<PrintheadModel> ();
            foreach (SubstrateModel substrate in printNode.Substrates)
            {
                destPrintheads.AddRange(substrate.Printheads);
            }
            List<PrintheadModel> printheadMap = new List<PrintheadModel> ();

            // First round match - Only exact match is looked for
            int destIndex;
            // Round one fills a slot only when the same printhead is among the sources, using
            // default equality, and then takes it out of the sources. Every slot is created here,
            // as null when unmatched.
            for (destIndex = 0; destIndex < destPrintheads.Count; destIndex ++)
            {
                if (srcPrintheads.Contains(destPrintheads[destIndex]))
                {
                    printheadMap.Add(destPrintheads[destIndex]);
                    srcPrintheads.Remove(destPrintheads[destIndex]);
                }
                else
                {
                    printheadMap.Add(null);
                }
            }

            // 2nd round match - Only with the same printhead type are looked for
            if (srcPrintheads.Count > 0)
            {
                // Round two gives each still-empty slot the first remaining source head of the
                // same printhead type.
                for (destIndex = 0; destIndex < destPrintheads.Count; destIndex ++)
                {
                    if (printheadMap[destIndex] == null)
                    {
                        for (int srcIndex = 0; srcIndex < srcPrintheads.Count; srcIndex ++)
                        {
                            if (PrintheadTypeManager.GetInstance().IsSamePrintheadTypeId(
                                destPrintheads[destIndex].PrintheadTypeId, srcPrintheads[srcIndex].PrintheadTypeId))
                            {
                                printheadMap[destIndex] = srcPrintheads[srcIndex];
                                srcPrintheads.Remove(srcPrintheads[srcIndex]);
                                break;
                            }
                        }
                    }
                }
            }

            // Set before rounds three and four, so heads mapped only by printer type still count
            // as not well mapped.
            allMessagePrintheadsWellMapped = srcPrintheads.Count == 0;

            // 3rd round match - Only with same printer type are looked for
            if (srcPrintheads.Count > 0)
            {
                for (destIndex = 0; destIndex < destPrintheads.Count; destIndex ++)
                {
                    if (printheadMap[destIndex] == null)
                    {
                        for (int srcIndex = 0; srcIndex < srcPrintheads.Count; srcIndex ++)
                        {
                            // Round three matches by printer type with the third argument true.
                            // Round four repeats the pass with false, only for slots and heads
                            // still left over.
                            if (PrinterModel.PrinterTypeMatch(destPrintheads[destIndex].Printer, srcPrintheads[srcIndex].Printer,
                                true, 0))
                            {
                                printheadMap[destIndex] = srcPrintheads[srcIndex];
                                srcPrintheads.Remove(srcPrintheads[srcIndex]);
                                break;
                            }
                        }
                    }
                }
            }

            // 4th round match - Looser printer type match
            if (srcPrintheads.Count > 0)
            {
                for (destIndex = 0; destIndex < destPrintheads.Count; destIndex ++)
                {
                    if (printheadMap[destIndex] == null)
                    {
                        for (int srcIndex = 0; srcIndex < srcPrintheads.Count; srcIndex ++)
                        {
                            if (PrinterModel.PrinterTypeMatch(destPrintheads[destIndex].Printer, srcPrintheads[srcIndex].Printer,
                                false, 0))
                            {
                                printheadMap[destIndex] = srcPrintheads[srcIndex];
                                srcPrintheads.Remove(srcPrintheads[srcIndex]);
                                break;
                            }
                        }
                    }
                }
            }

            // Slots left unmatched stay null. Source heads still unused after round four are left
            // out of the result.
            return printheadMap;
        }

        public DifferentLevelEnum GetPrintNodeDifferentLevel(PrintNodeModel printNode)
        {
            // Different print node ids (ignoring case) count as totally different without any
            // further comparison; PrintNode must be set on this message.
            if (! PrintNode.Id.Equals(printNode.Id, StringComparison.OrdinalIgnoreCase))
            {
                return DifferentLevelEnum.TotalDifferent;
            }
            else
            {
                return PrintNode.GetDifferentLevel(printNode);
            }
        }

        public bool IsMessageDifferentFromPrintNode(PrintNodeModel printNode)
        {
            DifferentLevelEnum diffLevel = GetPrintNodeDifferentLevel(printNode);
            // A difference in substrate size alone is ignored when the setting says substrate
            // sizes are not synced.
            if (diffLevel == DifferentLevelEnum.SubstrateSizeDifferent &&
                Host.Settings.SkipSyncSubstrateSize)
                return false;
            return diffLevel != DifferentLevelEnum.Same;
        }

        /// <summary>
        /// Copy the message contents.
        /// Exclusive requirements of design structure remained in PrintNode are both taken into account and
        /// guaranteed to keep unchanged by this method.
        /// </summary>
        /// <returns>Return false if message data can't be copied for some reasons</returns>
        public bool CopyMessageData(MessageModel message, List<PrintheadModel> mappingPrintheads,
            MessageAutoScaleModeEnum autoScaleMode)
        {
            // Walks this message's substrates and heads twice, and iCell is the running head
            // position matching the mapping list. Pass one grows substrate sizes; pass two copies
            // printer data once per printer, then printhead data and graphics.
            int iSubstrate, iPrinthead;
            int iCell = 0;
            MessageModel.PrintheadData srcPrintheadData, destPrintheadData;
            // Despite its name, this list holds this message's own printer data, which receives
            // the copies. The parallel destPrinterDataList records which of the other message's
            // printer data each one was copied from.
            List<MessageModel.PrinterData> sourcePrinterDataList = new List<MessageModel.PrinterData>();
            List<MessageModel.PrinterData> destPrinterDataList = new List<MessageModel.PrinterData>();
            sourcePrinterDataList.AddRange(PrintersData);
            // One null slot per printer data means nothing has been copied into that printer yet.
            for (iSubstrate = 0; iSubstrate < sourcePrinterDataList.Count; iSubstrate++)
                destPrinterDataList.Add(null);

            // Handle a special case: caused by the susbtrate (and printer/head) auto scale feature for the case
            // of importation message from another source with different printer/printhead mappings, which lead to that the
            // substrate size was increased but the printer data was not updated (left unchanged). This will leads to
            // substrate element data lost when open message.
            // Update substrate dimensions firstly
            SubstrateModel substrate, msgSubstrate;
            double newSubstrateWidth = 0;
            double newSubstrateHeight = 0;
            iCell = 0;
            for (iSubstrate = 0; iSubstrate < Substrates.Count; iSubstrate++)
            {
                substrate = Substrates[iSubstrate];
                newSubstrateWidth = 0;
                newSubstrateHeight = 0;
                float scale = 1;
                for (iPrinthead = 0; iPrinthead < substrate.Printheads.Count; iPrinthead++)
                {
                    // iCell advances for every head, mapped or not, so it stays aligned with the
                    // mapping list. If the list is shorter, the remaining heads are skipped.
                    if (mappingPrintheads.Count > iCell && mappingPrintheads[iCell] != null)
                    {
                        destPrintheadData = GetPrintheadData(substrate.Printheads[iPrinthead]);
                        srcPrintheadData = message.GetPrintheadData(
                            mappingPrintheads[iCell]);

                        // scale
                        scale = 1;
                        // Scaling applies only when a mode is active, both data exist, the head
                        // types differ, and jets or either dpi differ.
                        if (autoScaleMode != MessageAutoScaleModeEnum.AutoScaleOff &&
                            destPrintheadData != null && srcPrintheadData != null &&
                            destPrintheadData.Printhead.PrintheadTypeId != srcPrintheadData.Printhead.PrintheadTypeId &&
                            (
                                destPrintheadData.Printhead.Jets != srcPrintheadData.Printhead.Jets ||
                                destPrintheadData.DpiX != srcPrintheadData.DpiX ||
                                destPrintheadData.DpiY != srcPrintheadData.DpiY
                                ))
                        {
                            switch (autoScaleMode)
                            {
                                case MessageAutoScaleModeEnum.AutoScaleFit:
                                    // Fit example: 256 destination jets against 128 source jets,
                                    // with source DpiX 200 and destination DpiX 100, gives 2 times
                                    // 2, a scale of 4.
                                    scale = (float)destPrintheadData.Printhead.Jets /
                                        (float)srcPrintheadData.Printhead.Jets *
                                        (srcPrintheadData.DpiX / destPrintheadData.DpiX);
                                    break;
                                case MessageAutoScaleModeEnum.AutoScaleSameHeight:
                                    // Same-height example: destination DpiY 300, source DpiY 150,
                                    // source DpiX 200 and destination DpiX 100 give 2 times 2, a
                                    // scale of 4.
                                    scale = destPrintheadData.DpiY / srcPrintheadData.DpiY *
                                        (srcPrintheadData.DpiX / destPrintheadData.DpiX);
                                    break;
                                case MessageAutoScaleModeEnum.AutoScaleSameWidthHeight:
                                    // This mode keeps the scale at 1 for the substrate size.
                                    break;
                                default:
                                    break;
                            }
                        }

                        // Only the source substrate's width is scaled. The height is taken as it
                        // is, and the largest values over all mapped heads of this substrate are
                        // kept.
                        msgSubstrate = message.GetSubstrate(mappingPrintheads[iCell]);
                        // A zero width serves as the marker for the first mapped head of this
                        // substrate.
                        if (newSubstrateWidth == 0)
                        {
                            newSubstrateWidth = msgSubstrate.Width * scale;
                            newSubstrateHeight = msgSubstrate.Height;
                        }
                        else
                        {
                            if (newSubstrateWidth < msgSubstrate.Width * scale)
                                newSubstrateWidth = msgSubstrate.Width * scale;
                            if (newSubstrateHeight < msgSubstrate.Height)
                                newSubstrateHeight = msgSubstrate.Height;
                        }
                    }
                    iCell++;
                }
                // Sizes change only when at least one mapped head produced both a non-zero width
                // and height.
                if (newSubstrateWidth != 0 && newSubstrateHeight != 0)
                {
                    if (Host.Settings.SkipSyncSubstrateSize)
                    {
                        // With the skip setting on, the substrate takes the source size outright,
                        // even when that is smaller.
                        substrate.Width = newSubstrateWidth;
                        substrate.Height = newSubstrateHeight;
                    }
                    else
                    {
                        // This update should only add new space, not subtract the existing space
                        if (substrate.Width < newSubstrateWidth || substrate.Height < newSubstrateHeight)
                        {
                            if (substrate.Width < newSubstrateWidth)
                                substrate.Width = newSubstrateWidth;
                            if (substrate.Height < newSubstrateHeight)
                                substrate.Height = newSubstrateHeight;
                        }
                    }
                }
                // Called for every substrate, changed or not, so the print node dimensions follow
                // the substrate.
                PrintNode.SyncDimensionsFromSubstrate(substrate);
            }
            // End for special treatment

            // Now copy the message data
            iCell = 0;
            for (iSubstrate = 0; iSubstrate < Substrates.Count; iSubstrate++)
            {
                substrate = Substrates[iSubstrate];
                for (iPrinthead = 0; iPrinthead < substrate.Printheads.Count; iPrinthead++)
                {
                    if (mappingPrintheads.Count > iCell && mappingPrintheads[iCell] != null)
                    {
                        destPrintheadData = GetPrintheadData(substrate.Printheads[iPrinthead]);
                        srcPrintheadData = message.GetPrintheadData(
                            mappingPrintheads[iCell]);

                        // Printer-level data is copied once per printer of this message, the first
                        // time one of its heads is mapped. Later heads of the same printer find
                        // the slot already set and skip it.
                        for (int i = 0; i < sourcePrinterDataList.Count; i ++)
                        {
                            if (destPrintheadData != null && srcPrintheadData != null &&
                                destPrintheadData.PrinterData == sourcePrinterDataList[i] &&
                                destPrinterDataList[i] == null)
                            {
                                sourcePrinterDataList[i].CopyPrinterDataFrom(srcPrintheadData.PrinterData);
                                destPrinterDataList[i] = srcPrintheadData.PrinterData;
                                break;
                            }
                        }

                        if (destPrintheadData != null && srcPrintheadData != null)
                        {
                            // Printhead data is copied for every mapped head, after its
                            // printer-level data, using the same auto-scale mode as pass one.
                            destPrintheadData.CopyPrintheadDataFrom(srcPrintheadData, autoScaleMode);
                            // Since when copying printhead data, all the element data are copied to the new printhead
                            // data object, so if there is graphic element in the printhead, we need to copy those graphics
                            // to current printhead's message graphic folder.

                            List<ElementModel> elements = destPrintheadData.GetGraphicElements();
                            GraphicElementModel graphicElement;
                            foreach (ElementModel element in elements)
                            {
                                graphicElement = element as GraphicElementModel;
                                // Graphic files are prepared from the other message's folder,
                                // because the copied elements still refer to the source message's
                                // graphics.
                                graphicElement.PrepareSourceGraphicFileForElementCopy(message.MessageFileFolder);
                            }
                        }
                        else
                        {
                            // Returning here leaves earlier substrates and heads already changed,
                            // and EnsureMessagePrinterConfiguration is not called.
                            return false;
                        }
                    }
                    iCell++;
                }
            }

            // Runs only after every mapped head was copied successfully.
            EnsureMessagePrinterConfiguration();

            return true;
        }

        public PrinterData GetPrinterData(string printerID)
        {
            // Returns the first printer data whose id matches ignoring case, or null when none
            // matches.
            foreach (PrinterData data in _printersData)
            {
                if (data.PrinterId.Equals(printerID, StringComparison.OrdinalIgnoreCase))
                {
                    return data;
                }
            }
            return null;
        }

        public void UpdateMessageDataForPrinterChange(ref bool dataChanged)
        {
        }

        #endregion

        #region Private members - internal

        private bool _blankMessageFileCreated = false;
        private string _messageFileFullName = string.Empty;

        /// <summary>
        /// Reset clears this flag.
        /// </summary>
        private bool _modified = false;

        private bool _nonUndoModified = false;

        private bool _showSinglePrinterOnly = false;
        private string _singlePrinterId = string.Empty;
        /// <summary>
        /// Reset clears this setting list in place; it is not replaced.
        /// </summary>
        private XmlSetting _dataSourceList = new XmlSetting("datasources", "datasource", "prop", "id");

        /// <summary>
        /// Reset clears the file info in place as well.
        /// </summary>
        private MessageFileInfoModel _fileInfo = new MessageFileInfoModel();

        /// <summary>
        /// Replaced with a new instance on every Reset.
        /// </summary>
        private GraphicFileManager _originalGraphicFileManager = new GraphicFileManager();

        #endregion

        #region Private methods

        private void CreatePrintheadData()
        {
            // Printhead data is created for every head, substrate by substrate. Element offsets
            // are then updated once per substrate, after the side was set.
            foreach (SubstrateModel substrate in Substrates)
            {
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    CreatePrintheadData(printhead);
                }
                // When enabled, the substrate's printhead side comes from the first head's printer
                // configuration, looked up by that head's Index. Substrates without heads, or
                // whose first head has no printer, keep their side.
                if (Host.Settings.UpdateSubstratePrintheadSide)
                {
                    // Set printhead of side
                    PrintheadModel printhead = substrate.Printheads.Count > 0 ? substrate.Printheads[0] : null;
                    if (printhead != null && printhead.Printer != null)
                    {
                        substrate.PrintheadSide = printhead.Printer.Configuration.GetPrintheadSide(printhead.Index);                        
                    }
                }
                UpdatePrintheadDataElementOffset(substrate);
            }
        }

        #endregion
    }
}

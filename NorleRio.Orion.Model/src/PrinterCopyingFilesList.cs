/*
 * Builds lists of PrinterFileData entries, each pairing a local source path with a relative target
 * path, for four jobs: sending messages to a printer, exporting them, packaging them with fonts
 * and printer configuration, and sending files from a USB export folder. The message-based
 * generators need the constructor that takes messages. The send and export generators clear Files,
 * save each message's printer file into a work folder named after the printer id, and then add
 * that message's fonts (skipping ones already listed) and the saved message file. Callers read
 * Files afterward; FileCleanFirst is stored for them to read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// List of files to be sent to printers in the network.
    /// </summary>
    public class PrinterCopyingFilesList
    {
        /// <summary>
        /// All files are treated as normal files for exporting, and skippy (i.e. if the file already exists in the printer, then skip it) 
        /// if copying to a printer.
        /// </summary>
        public class PrinterFileData
        {
            /// <summary>
            /// Source file name full path.
            /// </summary>
            public String SourceFile;

            /// <summary>
            /// File name relative path.
            /// </summary>
            public String TargetFile;

            /// <summary>
            /// True: if the file already exists in the printer, then skip it.
            /// </summary>
            public Boolean SkipIfExists;
            
            /// <summary>
            /// Message name. 
            /// </summary>
            public String MessageName;
            
            /// <summary>
            /// Pretty name.
            /// </summary>
            public String PrettyName;
        }

        public PrinterModel Printer 
        {
            get { return _printer; } 
        }

        public List<PrinterFileData> Files 
        {
            get { return _filesList; } 
        }

        public Boolean FileCleanFirst 
        {
            get { return _fileCleanFirst; } 
            set { _fileCleanFirst = value; } 
        }

        /// <summary>
        /// Messages to process; the message-based generators read it, so they need the two-argument
        /// constructor.
        /// </summary>
        IList<MessageModel> _messages = null;
        PrinterModel _printer = null;
        Boolean _fileCleanFirst = false;
        /// <summary>
        /// Output list; every generator except the USB one clears it first.
        /// </summary>
        List<PrinterFileData> _filesList = new List<PrinterFileData>();

        public PrinterCopyingFilesList(PrinterModel newPrinter)
        {
            _printer = newPrinter;
        }

        public PrinterCopyingFilesList(IList<MessageModel> messages, PrinterModel newPrinter)
            : this(newPrinter) 
        {
            _messages = messages;
        }
        /// <summary>
        /// Generate file list for sending message file to printer.
        /// </summary>
        /// <param name="printerId">printer ID.</param>
        /// <param name="targetFolder">Target work folder.</param>
        public void GenerateSendingToPrinterFileList(String printerId, String targetFolder)
        {
            // Uses the same printer id for every message, then delegates to the array form.
            String[] ids = new String[_messages.Count];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = printerId;
            }
            GenerateSendingToPrinterFileList(ids, targetFolder);
        }
        /// <summary>
        /// Generate file list for sending message file to printer.
        /// </summary>
        /// <param name="printerIds">Printer IDs.</param>
        /// <param name="targetFolder">Target work folder.</param>
        public void GenerateSendingToPrinterFileList(String[] printerIds, String targetFolder)
        {
            // Messages beyond the length of printerIds are left out; for example, 3 messages with
            // 2 ids list only the first two.
            _filesList.Clear();
            for (int idx = 0; idx < _messages.Count; idx++)
            {
                if (idx < printerIds.Length)
                {
                    GenerateSendingToPrinterFileListForOneMessage(_messages[idx], printerIds[idx], targetFolder);
                }
            }
        }

        public static String[] GetMessageReferencedFontList(MessageModel message, String printerId)
        {
            String usePrinterId = printerId;
            if (String.IsNullOrEmpty(printerId))
                usePrinterId = message.GetPrinters()[0].SerialNo;

            List<String> fontFiles = message.GetFontFiles(usePrinterId, false);
            return fontFiles.ToArray();
        }

        /// <summary>
        /// Saves the message's printer-specific file into the work folder under the printer id.
        /// Each font is listed under the printer FTP font folder with SkipIfExists, and the saved
        /// message file is listed last under the FTP message folder, always overwritten.
        /// </summary>
        private void GenerateSendingToPrinterFileListForOneMessage(MessageModel message, String printerId, String targetFolder)
        {
            List<String> fontFiles = message.GetFontFiles(printerId, false);

            String messageFileExtensionName = PrintNodeManager.StorageAgent.GetMessageExtensionName();

            // message file.
            String messageFileName = FileIOUtility.ValidatePathName(message.MessageName) + messageFileExtensionName;
            String printerBaseFileFolder = FileIOUtility.ValidatePathName(_printer.Id) + "\\";
            // targetFolder is joined without a separator, so it must already end with one.
            String targetFileFolder = targetFolder + printerBaseFileFolder;

            message.SaveMessageForPrinter(printerId, targetFileFolder + messageFileName, _printer);

            PrinterFileData fileData;
            for (int i = 0; i < fontFiles.Count; i++)
            {
                String fontFileName = FileIOUtility.GetFileNameFromFullPath(fontFiles[i]);
                String fontFileNameForPrinter = FontData.GenerateFontFileNameForPrinter(fontFileName);

                fileData = new PrinterFileData();
                fileData.SourceFile = fontFiles[i];
                fileData.TargetFile = Host.ORION_PRINTER_FTP_FONT_FOLDER + fontFileNameForPrinter;
                fileData.SkipIfExists = true;
                fileData.MessageName = message.MessageName;

                // PrettyName is set only when the printer name differs from the local name, for
                // example "a.ttf(b.ttf)"; otherwise it stays null.
                if (fontFileName != fontFileNameForPrinter)
                {
                    fileData.PrettyName = fontFileName + "(" + fontFileNameForPrinter + ")";
                }

                // A case-insensitive linear scan on both paths keeps a font shared by several
                // messages from being listed twice; message files are not checked.
                Boolean exists = false;
                foreach (PrinterFileData fd in _filesList)
                {
                    if (fileData.SourceFile.Equals(fd.SourceFile, StringComparison.OrdinalIgnoreCase)
                        && fileData.TargetFile.Equals(fd.TargetFile, StringComparison.OrdinalIgnoreCase))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    _filesList.Add(fileData);
                }
            }

            fileData = new PrinterFileData();
            fileData.SourceFile = targetFileFolder + messageFileName;
            fileData.TargetFile = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageFileName;
            fileData.SkipIfExists = false;
            fileData.MessageName = message.MessageName;

            _filesList.Add(fileData);

        }

        /// <summary>
        /// Writes option.xml holding the single operation property. It returns false if saving
        /// throws, and optionFile holds the path either way.
        /// </summary>
        public static Boolean CreateExportOptionFile(String folder, PrinterMessagesOperationEnum printerMessagesOperation, out String optionFile)
        {
            optionFile = FileIOUtility.NormalizeFolderName(folder) + "option.xml";
            PropertyList optionList = new PropertyList("options");
            optionList.SetProperty("Printer Messages Operation", printerMessagesOperation.ToString());
            Boolean bSucceed = false;
            try
            {
                optionList.SaveXmlFile(optionFile);
                bSucceed = true;
            }
            catch 
            {
                
            }
            return bSucceed;
        }

        /// <summary>
        /// Generate export file list.
        /// </summary>
        /// <param name="printerId">printer ID.</param>
        /// <param name="targetFolder">Target work folder.</param>
        public void GenerateExportFileList(String printerId, String targetFolder, String exportOptionFile)
        {
            String[] ids = new String[_messages.Count];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = printerId;
            }
            GenerateExportFileList(ids, targetFolder, exportOptionFile);
        }
        /// <summary>
        /// Generate export file list.
        /// </summary>
        /// <param name="printerIds">Printer IDs.</param>
        /// <param name="targetFolder">Target work folder.</param>
        public void GenerateExportFileList(String[] printerIds, String targetFolder, String exportOptionFile)
        {
            _filesList.Clear();
            for (int idx = 0; idx < _messages.Count; idx++)
            {
                if (idx < printerIds.Length)
                {
                    GenerateExportFileListForOneMessage(_messages[idx], printerIds[idx], targetFolder);
                }
            }

            // The option file is listed after all messages, under the printer id folder.
            if (exportOptionFile != null && exportOptionFile != String.Empty)
            {
                PrinterFileData fileData = new PrinterFileData();
                fileData.SourceFile = exportOptionFile;
                fileData.TargetFile = FileIOUtility.ValidatePathName(_printer.Id) + "\\" + FileIOUtility.GetFileNameFromFullPath(exportOptionFile);
                fileData.SkipIfExists = false;
                fileData.MessageName = String.Empty;
                _filesList.Add(fileData);
            }

        }

        /// <summary>
        /// Unlike sending, the message name is used without ValidatePathName, targets sit under
        /// "&lt;printer id&gt;\" and "&lt;printer id&gt;\Font\" instead of the FTP folders, and no
        /// PrettyName is set.
        /// </summary>
        private void GenerateExportFileListForOneMessage(MessageModel message, String printerId, String targetFolder)
        {
            List<String> fontFiles = message.GetFontFiles(printerId, false);

            // message file.
            String messageFileName = message.MessageName + PrintNodeManager.StorageAgent.GetMessageExtensionName();
            String printerBaseFileFolder = FileIOUtility.ValidatePathName(_printer.Id) + "\\";
            String printerFontFileFolder = printerBaseFileFolder + "Font\\";
            String targetFileFolder = targetFolder + printerBaseFileFolder;

            message.SaveMessageForPrinter(printerId, targetFileFolder + messageFileName, _printer);

            PrinterFileData fileData;
            for (int i = 0; i < fontFiles.Count; i++)
            {
                fileData = new PrinterFileData();
                fileData.SourceFile = fontFiles[i];
                fileData.TargetFile = printerFontFileFolder + FontData.GenerateFontFileNameForPrinter(FileIOUtility.GetFileNameFromFullPath(fontFiles[i]));
                fileData.SkipIfExists = true;
                fileData.MessageName = message.MessageName;

                Boolean exists = false;
                foreach (PrinterFileData fd in _filesList)
                {
                    if(fileData.SourceFile.Equals(fd.SourceFile, StringComparison.OrdinalIgnoreCase) 
                        && fileData.TargetFile.Equals(fd.TargetFile, StringComparison.OrdinalIgnoreCase))
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    _filesList.Add(fileData);
                }
            }

            fileData = new PrinterFileData();
            fileData.SourceFile = targetFileFolder + messageFileName;
            fileData.TargetFile = printerBaseFileFolder + messageFileName;
            fileData.SkipIfExists = false;
            fileData.MessageName = message.MessageName;

            _filesList.Add(fileData);
        }

        /// <summary>
        /// Generate export package file list.
        /// </summary>
        /// <param name="targetFolder">Target work folder.</param>
        public void GenerateExportPackageFileList(String targetFolder, Boolean excludeTTFFont)
        {
            _filesList.Clear();
            foreach (MessageModel message in _messages)
            {
                GenerateExportPackageFileListForOneMessage(message, targetFolder, excludeTTFFont);
            }
        }

        public void GenerateExportPackageFileListForOneMessage(MessageModel message, String targetFolder, Boolean excludeTTFFont)
        {
            // Package layout: the message file sits at the root under its own file name, fonts go
            // under "<MessageName>\Font\", and configurations go under
            // "<MessageName>\Config\<SerialNo>\". For example, serial S1 gives "M\Config\S1\"
            // followed by the printer type's configuration file name.
            String messageFileName = FileIOUtility.GetFileNameFromFullPath(message.MessageFileFullName);
            String baseFolder = message.MessageName + "\\";
            String messageFontFileFolder = baseFolder + "Font\\";
            String configurationFileFolder = baseFolder + "Config\\";

            PrinterFileData fileData;

            // message file.
            fileData = new PrinterFileData();
            fileData.SourceFile = message.MessageFileFullName;
            fileData.TargetFile = FileIOUtility.GetFileNameFromFullPath(message.MessageFileFullName);
            fileData.SkipIfExists = false;
            fileData.MessageName = message.MessageName;
            _filesList.Add(fileData);

            List<PrinterModel> messagePrinters = message.GetPrinters();

            // Fonts are merged across all of the message's printers before listing, so a font used
            // by two printers appears once. The list is not checked against entries from other
            // messages, whose targets sit in different folders anyway.
            List<String> messageFontFiles = new List<String>();
            foreach (PrinterModel printer in messagePrinters)
            {
                PrinterModel p = (PrinterModel)printer;
                List<String> fontFiles = message.GetFontFiles(p.Id, excludeTTFFont);
                foreach (String fontFile in fontFiles)
                {
                    Boolean exists = false;
                    foreach (String mf in messageFontFiles)
                    {
                        if (fontFile.Equals(mf, StringComparison.OrdinalIgnoreCase))
                            exists = true;
                    }
                    if (!exists)
                        messageFontFiles.Add(fontFile);
                }

            }

            for (int i = 0; i < messageFontFiles.Count; i++)
            {
                fileData = new PrinterFileData();
                fileData.SourceFile = messageFontFiles[i];
                fileData.TargetFile = messageFontFileFolder + FontData.GenerateFontFileNameForPrinter(FileIOUtility.GetFileNameFromFullPath(messageFontFiles[i]));
                fileData.SkipIfExists = true;
                fileData.MessageName = message.MessageName;

                _filesList.Add(fileData);
            }

            // One configuration entry is added per printer, taking the printer's configuration
            // file as the source.
            foreach (PrinterModel printer in messagePrinters)
            {
                PrinterModel p = (PrinterModel)printer;

                fileData = new PrinterFileData();
                fileData.SourceFile = p.GetConfigurationFile();
                fileData.TargetFile = String.Format(
                    "{0}{1}\\{2}",
                    configurationFileFolder,
                    p.SerialNo,
                    p.PrinterType.GetConfigurationFile(true));
                fileData.SkipIfExists = false;
                fileData.MessageName = message.MessageName;

                _filesList.Add(fileData);
            }
        }

        /// <summary>
        /// Does not clear Files, so its entries are appended to any already listed. Fonts come from
        /// the "Font\" subfolder, and "*.orion" files come from the folder itself.
        /// </summary>
        public void GenerateSendingToPrinterFileListFromUSBStick(String usbExportFolder, String[] skipFiles)
        {
            PrinterFileData fileData;

            // Fonts.
            String fontFolder = FileIOUtility.NormalizeFolderName(usbExportFolder) + "Font\\";
            if (Directory.Exists(fontFolder))
            {
                String[] fontFiles = Directory.GetFiles(fontFolder);
                foreach (String fontFile in fontFiles)
                {
                    String fn = fontFile;
                    String fontFileName = FileIOUtility.GetFileNameFromFullPath(fn);
                    fileData = new PrinterFileData();
                    fileData.SourceFile = fn;
                    // The font name is used unchanged as the printer target name.
                    fileData.TargetFile = Host.ORION_PRINTER_FTP_FONT_FOLDER + fontFileName;
                    fileData.SkipIfExists = true;
                    fileData.MessageName = String.Empty;

                    Boolean exists = false;
                    foreach (PrinterFileData fd in _filesList)
                    {
                        if (fileData.SourceFile.Equals(fd.SourceFile, StringComparison.OrdinalIgnoreCase)
                            && fileData.TargetFile.Equals(fd.TargetFile, StringComparison.OrdinalIgnoreCase))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        _filesList.Add(fileData);
                    }
                }
            }

            // Messages.
            if (Directory.Exists(usbExportFolder))
            {
                String[] messageFiles = Directory.GetFiles(usbExportFolder, "*.orion");
                foreach (String messageFile in messageFiles)
                {
                    String fn = messageFile;
                    String messageFileName = FileIOUtility.GetFileNameFromFullPath(fn);
                    Boolean skip = false;
                    // Matching is by file name only, case-insensitive; skipFiles must not be null
                    // when message files exist.
                    foreach (String sf in skipFiles)
                    {
                        if (messageFileName.Equals(sf, StringComparison.OrdinalIgnoreCase))
                        {
                            skip = true;
                            break;
                        }
                    }

                    if (!skip)
                    {
                        fileData = new PrinterFileData();
                        fileData.SourceFile = fn;
                        fileData.TargetFile = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageFileName;
                        fileData.SkipIfExists = false;
                        // MessageName here is the file name including its extension.
                        fileData.MessageName = messageFileName;
                        _filesList.Add(fileData);
                    }
                }
            }
        }
    }
}

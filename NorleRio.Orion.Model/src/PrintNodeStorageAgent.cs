using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using NorleRio.Orion.Utility;
using C1.C1Zip;
using System.Xml.XPath;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Resolves setting, layout, message and printer paths from the folders given to Initialize,
    /// and packs and unpacks message files with C1Zip.
    /// </summary>
    public class PrintNodeStorageAgent : IPrintNodeStorageAgent
    {
        //PrintNode Storage root folder under user's app root folder
        public const string PRINTNODE_PRINTERS_FOLDER = "Printers";
        //PrintNode Storage root folder under Printer node folder.
        public const string PRINTNODE_MESSAGES_FOLDER = "Messages";
        //PrintNode Storage root folder under Printer node folder.
        public const string PRINTNODE_GRAPHICS_FOLDER = "Graphics";
        //PrintNode Storage root folder under Printer node folder.
        public const string PRINTNODE_DELETED_FOLDER = "DELETED";
        //PrinterDefinition file name
        public const string PRINTER_DEFINITION_FILE = "Printers.Setting";
        //PrintNodeDefinition file name
        public const string PRINTERNODE_DEFINITION_FILE = "PrintNodes.Setting";
        //DataSourceDefinition file name
        public const string DATASOURCE_DEFINITION_FILE = "DataSources.Setting";
        //UserDefinition file name
        public const string USER_DEFINITION_FILE = "NorleRio.Orion.UDB";

        //DBServerDefinition path/file name
        public const string DBSERVER_DEFINITION_FILE = "DBServer.Setting";
        //AutoDataServerDefinition path/file name
        public const string AUTODATASERVER_DEFINITION_FILE = "AutoDataServer.Setting";

        //OperationMode folder
        public const string PRINTNODE_OPMODE_FOLDER = "OpMode";
        //Printnode Layout file extension name
        public const string PRINTNODELAYOUT_FILE_EXTNAME = ".MPNLayout";
        //Printnode Layout default file name
        public const string PRINTNODELAYOUT_DEFAULT_NAME = "~DEFAULT~";

        //Message extension name
        public const string PRINTNODE_MESSAGE_FILE_EXTNAME = ".orion";

        private string _appFolder;
        private string _localPrintNodeFolder;
        private string _printNodeFolder;
        private string _messagesFolder;
        private string _printersFolder;
        private string _tempFolder;
        private bool _useLocalServerSetting;
        
        protected PrintNodeStorageAgent()
        {
        }
        private static PrintNodeStorageAgent _thisInstance = null;
        /// <summary>
        /// Get the model instance
        /// </summary>
        /// <returns></returns>
        public static PrintNodeStorageAgent GetInstance()
        {
            // Created on first call; every later call returns the same instance.
            if (_thisInstance == null)
                _thisInstance = new PrintNodeStorageAgent();
            return _thisInstance;
        }

        /// <summary>
        /// Setup Agent. will set the file storage location
        /// this method mush be called before any other calls.
        /// </summary>
        public void Initialize(string appFolder, string printNodeFolder, string localPrintNodeFolder, string tempFolder, bool useLocalServerSetting)
        {
            // Paths are built by plain concatenation, so every folder is kept in the form
            // NormalizeFolderName returns. The other methods rely on these fields being set here
            // first.
            _appFolder = FileIOUtility.NormalizeFolderName(appFolder);
            _tempFolder = FileIOUtility.NormalizeFolderName(tempFolder);
            _localPrintNodeFolder = FileIOUtility.NormalizeFolderName(localPrintNodeFolder);
            // With no shared folder given, the print node folder is the local one. The export
            // printer file is then reported as empty.
            if (string.IsNullOrEmpty(printNodeFolder))
            {
                _printNodeFolder = _localPrintNodeFolder;
            }
            else
            {
                _printNodeFolder = FileIOUtility.NormalizeFolderName(printNodeFolder);
            }

            // Messages live under the print node folder, which may be shared. Printers always live
            // under the local folder.
            _messagesFolder = FileIOUtility.NormalizeFolderName(_printNodeFolder + PRINTNODE_MESSAGES_FOLDER);
            _printersFolder = FileIOUtility.NormalizeFolderName(_localPrintNodeFolder + PRINTNODE_PRINTERS_FOLDER);

            _useLocalServerSetting = useLocalServerSetting;
        }

        /// <summary>
        /// Creates and returns the full path of the print node definition file
        /// </summary>
        /// <returns></returns>
        public string GetPrintNodeDefintionFile()
        {
            return _printNodeFolder + PRINTERNODE_DEFINITION_FILE;
        }
        /// <summary>
        /// Creates and returns the full path of the data source definition file
        /// </summary>
        /// <returns></returns>
        public string GetDataSourceDefinitionFile()
        {
            return _printNodeFolder + DATASOURCE_DEFINITION_FILE;
        }
        /// <summary>
        /// Get DBServer definition file - uses the local print node folder when the local 
        /// server setting is enabled, otherwise the regular PrintNode folder
        /// </summary>
        /// <returns></returns>
        public string GetDBServerDefinitionFile()
        {
            // With the local setting, each workstation reads its own file instead of the one in
            // the print node folder.
            if (_useLocalServerSetting)
                return _localPrintNodeFolder + DBSERVER_DEFINITION_FILE;
            else
                return _printNodeFolder + DBSERVER_DEFINITION_FILE;
        }
        /// <summary>
        /// Get AutoDataServer definition file - uses the local print node folder when the local 
        /// server setting is enabled, otherwise the regular PrintNode folder
        /// </summary>
        /// <returns></returns>
        public string GetAutoDataServerDefinitionFile()
        {
            if (_useLocalServerSetting)
                return _localPrintNodeFolder + AUTODATASERVER_DEFINITION_FILE;
            else
                return _printNodeFolder + AUTODATASERVER_DEFINITION_FILE;
        }
        /// <summary>
        /// Creates and returns an array of MPNLayout file's full paths for the current print node
        /// </summary>
        /// <returns></returns>
        public string[] GetSavedPrintNodeLayoutDefinitionFiles(bool includeDefaultFile)
        {
            string opModeFolder = FileIOUtility.NormalizeFolderName(_printNodeFolder + PRINTNODE_OPMODE_FOLDER);
            // A missing OpMode folder gives an empty array, not null.
            string[] rlt = new string[0];
            if (Directory.Exists(opModeFolder))
            {
                // When the default is excluded, the array holds bare names without folder or
                // extension. Otherwise it holds the full paths returned by Directory.GetFiles.
                rlt = Directory.GetFiles(opModeFolder, "*" + PRINTNODELAYOUT_FILE_EXTNAME, SearchOption.TopDirectoryOnly);
                //Remove DEFAULT
                if (!includeDefaultFile && rlt.Length > 0)
                {
                    string fileName;
                    List<string> defList = new List<string>();
                    foreach (string f in rlt)
                    {
                        fileName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(f);
                        // "~DEFAULT~" is matched ignoring case, so "~default~.MPNLayout" is also
                        // left out.
                        if (!PRINTNODELAYOUT_DEFAULT_NAME.Equals(fileName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            defList.Add(fileName);
                        }
                    }

                    rlt = defList.ToArray();
                }
            }
            return rlt;
        }
        /// <summary>
        /// Make sure the OpMode folder exists.
        /// </summary>
        public void EnsureOpModeFolder()
        {
            string opModeFolder = FileIOUtility.NormalizeFolderName(_printNodeFolder + PRINTNODE_OPMODE_FOLDER);
            if (!Directory.Exists(opModeFolder))
                FileIOUtility.CreateFolder(opModeFolder);
        }
        /// <summary>
        /// Create and return the full path of the file for the current print node
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string GetFileInOpModeFolder(string fileName)
        {
            return GetRelatedFileFullPath(PRINTNODE_OPMODE_FOLDER, fileName);
        }
        /// <summary>
        /// Creates and returns the full path of the MPNLayout definition file for the current print node
        /// </summary>
        /// <returns></returns>
        public string GetMPNLayoutDefinitionFile(string fileName)
        {
            // The layout extension is always appended. "Line1" becomes "Line1.MPNLayout".
            return GetFileInOpModeFolder(fileName + PRINTNODELAYOUT_FILE_EXTNAME);
        }
        /// <summary>
        /// Creates and returns the full path of the default MPNLayout definition file for the current print node
        /// </summary>
        /// <returns></returns>
        public string GetDefaultMPNLayoutDefinitionFile()
        {
            return GetMPNLayoutDefinitionFile(PRINTNODELAYOUT_DEFAULT_NAME);
        }
        /// <summary>
        /// Creates and returns the full path of the current print node's printer definition file
        /// </summary>
        /// <returns></returns>
        public string GetPrinterDefinitionFile()
        {
            return _localPrintNodeFolder + PRINTER_DEFINITION_FILE;
        }
        /// <summary>
        /// Creates and returns the full path of the current print node's User definition file
        /// </summary>
        /// <returns></returns>
        public string GetUserDefinitionFile()
        {
            return _localPrintNodeFolder + USER_DEFINITION_FILE;
        }
        /// <summary>
        /// Get the printer definition file name - if p/n pair mode only, PrintNode folder + printer file name, otherwise 
        /// empty string is returned.
        /// </summary>
        /// <returns></returns>
        public string GetExportPrinterDefinitionFile()
        {
            // Same folder means there is no separate shared location. Callers get an empty string
            // rather than a path. Paths are compared ignoring case.
            if (_localPrintNodeFolder.Equals(_printNodeFolder, StringComparison.OrdinalIgnoreCase))
                return string.Empty;
            else
                return _printNodeFolder + PRINTER_DEFINITION_FILE;
        }

        /// <summary>
        /// Create and return the full path of the specified graphic file of the local print node
        /// </summary>
        /// <returns></returns>
        public string GetRelatedGraphicFileFullPath(string fileName)
        {
            return GetRelatedFileFullPath(PRINTNODE_GRAPHICS_FOLDER, fileName);
        }

        private string GetRelatedFileFullPath(string subFolder, string fileName)
        {
            // The file name is appended as given, with no extension added.
            string folderName = FileIOUtility.NormalizeFolderName(_printNodeFolder + subFolder);
            return folderName + fileName;
        }

        public string GetMessageExtensionName()
        {
            return PRINTNODE_MESSAGE_FILE_EXTNAME;
        }

        /// <summary>
        /// Get names list of available messages.
        /// </summary>
        /// <returns></returns>
        public string[] GetMessageList(string printNodeId)
        {
            string mfldr = GetPrintNodeMessageFolder(printNodeId);
            return GetMessageListFromFolder(mfldr);
        }

        public string[] GetMessageListFromFolder(string messageFolder)
        {
            if (Directory.Exists(messageFolder))
            {
                return Directory.GetFiles(messageFolder, "*" + GetMessageExtensionName(), SearchOption.TopDirectoryOnly);
            }
            else
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Returns whether the specified message exists.
        /// </summary>
        /// <param name="printNodeId"></param>
        /// <param name="messageName"></param>
        /// <returns></returns>
        public bool ExistsMessage(string printNodeId, string messageName)
        {
            string msgFile = GetMessageFileName(printNodeId, messageName);
            return File.Exists(msgFile);
        }

        /// <summary>
        /// Return the full path of the message file.
        /// </summary>
        /// <param name="messageName"></param>
        /// <returns></returns>
        public string GetMessage(string printNodeId, string messageName)
        {
            return GetMessageFileName(printNodeId, messageName);
        }
        /// <summary>
        /// Return the file information of the message, or null when it does not exist.
        /// </summary>
        /// <param name="messageName"></param>
        /// <returns></returns>
        public FileInfo GetMessageFileInfo(string printNodeId, string messageName)
        {
            string msgFile = GetMessageFileName(printNodeId, messageName);
            if (File.Exists(msgFile))
                return new FileInfo(msgFile);
            else
                return null;
        }

        /// <summary>
        /// Create a Temp folder for unpacking message.
        /// </summary>
        /// <returns></returns>
        public string CreateMessageTempFolder()
        {
            // A new GUID per call gives each unpack its own folder under the temp folder.
            string tempFolder = _tempFolder + GeneralUtility.GenerateGUID() + @"\";
            if (FileIOUtility.CreateFolder(tempFolder))
            {
                return tempFolder;
            }
            else
            {
                // A partly made folder is removed, and the empty string signals failure to the
                // caller.
                FileIOUtility.DeleteFolder(tempFolder);
                return string.Empty;
            }
        }
        /// <summary>
        /// Get the message file from the storage folder and copy over
        /// to the target folder and return the target file.
        /// </summary>
        /// <returns></returns>
        public bool RetrieveMessage(string printNodeId, string messageName, string targetFile)
        {
            string messageFile = GetMessageFileName(printNodeId, messageName);
            return FileIOUtility.TrySafeCopyFile(messageFile, targetFile);
        }
        /// <summary>
        /// Extract message file and return the target folder.
        /// </summary>
        /// <param name="messageName"></param>
        /// <param name="outputFolder"></param>
        /// <returns></returns>
        public bool ExtractMessageFiles(string printNodeId, string messageName, ref string outputFolder)
        {
            string messageFile = GetMessageFileName(printNodeId, messageName);
            return ExtractMessageFiles(messageFile, ref outputFolder);
        }
        /// <summary>
        /// Extract message file and return the target folder.
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="outputFolder"></param>
        /// <returns></returns>
        public bool ExtractMessageFiles(string sourceFile, ref string outputFolder)
        {
            // An empty or null folder means a new temp folder is made. The folder used is passed
            // back through the ref argument.
            if (outputFolder == null || outputFolder == String.Empty)
            {
                outputFolder = CreateMessageTempFolder();
            }
            else
            {
                FileIOUtility.CreateFolder(outputFolder);
            }

            if (!TryUnpackMessageFile(sourceFile, outputFolder))
            {
                // On failure the caller's folder is set to null; files already extracted are not
                // removed.
                outputFolder = null;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Delete a message from storage.
        /// </summary>
        /// <param name="messageName"></param>
        /// <returns></returns>
        public bool DeleteMessage(string printNodeId, string messageName)
        {
            string messageFile = GetMessageFileName(printNodeId, messageName);
            return FileIOUtility.TryDeleteFile(messageFile);
        }
        /// <summary>
        /// Create a new print node.
        /// </summary>
        /// <param name="printNodeId"></param>
        /// <returns></returns>
        public bool CreatePrintNode(string printNodeId)
        {
            // CreateDirectory succeeds when the folder already exists, so an existing print node
            // also returns true. Any exception gives false.
            string path = GetPrintNodeMessageFolder(printNodeId);
            try
            {
                System.IO.Directory.CreateDirectory(path);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public string GetDeletedPrintNodeBackupFolder()
        {
            return FileIOUtility.NormalizeFolderName(_messagesFolder + PRINTNODE_DELETED_FOLDER);
        }
        /// <summary>
        /// Delete a print node and all of its messages.
        /// </summary>
        /// <param name="printNodeId"></param>
        /// <param name="backup">This flag indicates where the messages should be moved to a backup folder</param>
        /// <returns></returns>
        public bool DeletePrintNode(string printNodeId, bool backup)
        {
            try
            {
                // Without this check an empty id would make the path the Messages folder itself,
                // and the whole folder would be deleted or moved.
                if (printNodeId == null || printNodeId == string.Empty)
                    throw new ArgumentNullException("printNodeId");
                string path = _messagesFolder + printNodeId;
                // A print node without a message folder counts as deleted and returns true.
                if (Directory.Exists(path))
                {
                    if (backup)
                    {
                        string backupfolder = GetDeletedPrintNodeBackupFolder();
                        FileIOUtility.CreateFolder(backupfolder);
                        // Directory.Move fails when the destination exists, so an earlier backup
                        // of the same print node is removed first. Only the latest backup is kept.
                        FileIOUtility.DeleteFolder(backupfolder + printNodeId);
                        Directory.Move(path, backupfolder + printNodeId);
                    }
                    else
                    {
                        Directory.Delete(path, true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns a new GUID on every call.
        /// </summary>
        public string GetVirtualId()
        {
            return GeneralUtility.GenerateGUID();
        }
        /// <summary>
        /// zip message content files.
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="targetMessageFile"></param>
        public void PackMessageFile(string sourceFolder, string targetMessageFile)
        {
            string localBackupFile = string.Empty;
            try
            {
                // An existing message is renamed, for example "A.orion" to "A.orion.bak", before
                // zipping. If the zip fails, the old content can then be restored under its own
                // name.
                if (File.Exists(targetMessageFile))
                {
                    localBackupFile = targetMessageFile + ".bak";
                    FileIOUtility.RenameFile(targetMessageFile, localBackupFile);
                }
                ZipFolderToFile(sourceFolder, targetMessageFile);
                // The backup is removed only after zipping returned, so the old content exists
                // until the new file is complete.
                if (!string.IsNullOrEmpty(localBackupFile))
                {
                    FileIOUtility.TryDeleteFile(localBackupFile);
                }
            }
            catch (Exception ex)
            {
                // The backup is restored only when one was made. A new message that fails to pack
                // leaves no previous file to return.
                if (!string.IsNullOrEmpty(localBackupFile))
                {
                    FileIOUtility.RenameFile(localBackupFile, targetMessageFile);
                }
                throw new Exception(ThisUtils.GetResourceString("MODEL_MESSAGEMODEL_PACKMESSAGE_ERROR") + "\n" + ex.Message, ex);
            }
        }
        /// <summary>
        /// Unzip content from pack.
        /// </summary>
        /// <param name="sourceMessageFile"></param>
        /// <param name="targetFolder"></param>
        public bool TryUnpackMessageFile(string sourceMessageFile, string targetFolder)
        {
            return TryUnzipMessageFromPackFile(sourceMessageFile, targetFolder);
        }
        /// <summary>
        /// Unzip content from pack.
        /// </summary>
        /// <param name="sourceMessageFile"></param>
        /// <param name="targetFolder"></param>
        public void UnpackMessageFile(string sourceMessageFile, string targetFolder)
        {
            try
            {
                // The message is wrapped with the target folder so the log shows where the unpack
                // went.
                UnzipMessageFromPackFile(sourceMessageFile, targetFolder);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to retrieve message file into a temp folder - " + targetFolder + "\n" + ex.Message, ex);
            }
        }

        /// <summary>
        /// Zip the folder content to a file and retrieve it
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="targetFile"></param>
        public bool ZipFolderToFile(string sourceFolder, string targetFile)
        {
            try
            {
                C1ZipFile zipFile = new C1ZipFile();
                zipFile.CompressionLevel = CompressionLevelEnum.DefaultCompression;
                // 10 * 512 * 1024 = 5,242,880 bytes (5 MB). It is used together with the
                // TempFileName set on the next line.
                zipFile.MemoryThreshold = 10 * 512 * 1024;
                zipFile.TempFileName = Host.GetTempFilename();

                string targetFolder = FileIOUtility.GetPathNameFromFullPath(targetFile);
                FileIOUtility.CreateFolder(targetFolder);
                if (File.Exists(targetFile))
                {
                    // Setting only Archive replaces any ReadOnly attribute, so the delete that
                    // follows is not blocked by it.
                    File.SetAttributes(targetFile, FileAttributes.Archive);
                    FileIOUtility.TryDeleteFile(targetFile);
                }

                try
                {
                    // The first attempt writes the zip straight to the target.
                    zipFile.Create(targetFile);
                    zipFile.Entries.AddFolder(sourceFolder, "*.*", true);
                    zipFile.Close();
                }
                catch (Exception ex)
                {
                    // Fallback path: log the failure, make sure the folder of the zip temp file
                    // exists, then build the zip locally and copy it to the target.
                    Host.ForceLogRunningStatus("ZIP - " + ex.ToString() + "\nTemp file: " + zipFile.TempFileName, true);
                    string tempFile = FileIOUtility.GetPathNameFromFullPath(zipFile.TempFileName);
                    DirectoryInfo dir = new DirectoryInfo(tempFile);
                    if (!dir.Exists)
                    {
                        try
                        {
                            Host.ForceLogRunningStatus("ZIP - Temp directory not found, create now..." + tempFile, true);
                            dir.Create();
                            Host.ForceLogRunningStatus("ZIP - Temp directory created successfully.", true);
                        }
                        catch (Exception exDir)
                        {
                            throw new Exception("ZIP - Failed to create temp directory.", exDir);
                        }
                    }

                    // The zip object is closed before it is reused with Create for the local file.
                    zipFile.Close();
                    string tempLocalFolder = Host.GetTempFolder();
                    // The local copy keeps the target's file name, in the host temp folder.
                    string tempLocalFile = tempLocalFolder + FileIOUtility.GetFileNameFromFullPath(targetFile);
                    FileIOUtility.CreateFolder(tempLocalFolder);

                    Host.ForceLogRunningStatus("ZIP - Create a local temp folder - success." + tempLocalFolder, true);
                    zipFile.Create(tempLocalFile);
                    zipFile.Entries.AddFolder(sourceFolder, "*.*", true);
                    zipFile.Close();
                    Host.ForceLogRunningStatus("ZIP - Zip to local file - success. " + tempLocalFile, true);

                    // Retry 3 times
                    int i = 0;
                    // Up to three copies are attempted, one right after another. Only the third
                    // failure throws.
                    while (i < 3)
                    {
                        i++;
                        try
                        {
                            Host.ForceLogRunningStatus("ZIP - Copy from local file to target file ", false);
                            FileIOUtility.SafeCopyFile(tempLocalFile, targetFile);
                            Host.ForceLogRunningStatus("success - " + targetFile, true);
                            break;
                        }
                        catch (Exception ex1)
                        {
                            Host.ForceLogRunningStatus(" failed " + i + " - " + targetFile, true);
                            Host.ForceLogRunningStatus(ex1.Message, true);
                            if (i >= 3)
                                throw new Exception("Failed to copy from saved local message to Message Storage folder: " + ex1.Message, ex1);
                        }
                    }

                    // This is reached only after a copy succeeded, because the third failure
                    // throws past it.
                    FileIOUtility.DeleteFolder(tempLocalFolder);
                    Host.ForceLogRunningStatus("ZIP - Local temp file removed.", true);
                }
                // Failure is never reported as false here; it is always thrown, wrapped with the
                // folder and file names.
                return true;
            }
            catch (Exception ex)
            {
                Host.ForceLogRunningStatus(ex.Message, true);
                throw new Exception("\n" + ex.Message + string.Format("\n\nFolder to zip: {0}\n\nFile: {1}", sourceFolder, targetFile), ex);
            }
        }

        /// <summary>
        /// Get the full path of a file that belongs to a printer.
        /// </summary>
        /// <param name="printerId"></param>
        /// <returns></returns>
        public string GetPrinterFile(string printerId, string fileName)
        {
            StringBuilder sb = new StringBuilder(fileName);
            // Forward slashes become backslashes and leading backslashes are dropped, so the name
            // stays under the printer folder. "/img/logo.bmp" becomes "img\logo.bmp". Subfolders
            // are kept, unlike message names.
            sb.Replace('/', '\\');
            while (sb.Length > 0 && sb[0] == '\\') sb.Remove(0, 1);

            return GetPrinterFolder(printerId) + sb.ToString();
        }
        /// <summary>
        /// Check against the specified printer and see if any data exist.
        /// true - data exists
        /// false - not data
        /// </summary>
        /// <returns></returns>
        public bool PrinterDataExists(string printerId)
        {
            return Directory.Exists(GetPrinterFolder(printerId));
        }
        /// <summary>
        /// Check against if the specified file currently exists or not.
        /// true - exists
        /// false - not
        /// </summary>
        /// <returns></returns>
        public bool PrinterFileExists(string printerId, string fileName)
        {
            string targetFile = GetPrinterFile(printerId, fileName);
            return File.Exists(targetFile);
        }
        /// <summary>
        /// Stores printer-related printer file.
        /// </summary>
        /// <param name="sourceFile"></param>
        public bool StorePrinterFile(string printerId, string sourceFile, string targetFileName)
        {
            string targetFile = GetPrinterFile(printerId, targetFileName);
            string targetFolder = FileIOUtility.GetPathNameFromFullPath(targetFile);
            // The file name may carry subfolders, so the folder of the final path is created, not
            // just the printer folder.
            if (!Directory.Exists(targetFolder))
            {
                Directory.CreateDirectory(targetFolder);
            }
            return FileIOUtility.TrySafeCopyFile(sourceFile, targetFile);
        }
        /// <summary>
        /// Create printer folder.
        /// </summary>
        /// <param name="printerId"></param>
        /// <returns></returns>
        public bool CreatePrinter(string printerId)
        {
            string path = GetPrinterFolder(printerId);
            try
            {
                // An existing printer folder also returns true; any exception gives false.
                Directory.CreateDirectory(path);
                return true;
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Delete printer folder.
        /// </summary>
        /// <param name="printerId"></param>
        /// <returns></returns>
        public bool DeletePrinter(string printerId)
        {
            string path = GetPrinterFolder(printerId);
            return FileIOUtility.DeleteFolder(path);
        }

        private string GetPrintNodeMessageFolder(string printNodeId)
        {
            // An empty id is rejected like null, since it would point at the Messages folder
            // itself.
            if (printNodeId == null || printNodeId.Length == 0)
                throw new ArgumentNullException("printNodeId");
            return FileIOUtility.NormalizeFolderName(_messagesFolder + printNodeId);
        }
        /// <summary>
        /// Internal - generate message file name on the path
        /// </summary>
        /// <param name="printNodeId"></param>
        /// <param name="messageName"></param>
        /// <returns></returns>
        private string GetMessageFileName(string printNodeId, string messageName)
        {
            string msgName = messageName;
            // The extension is added unless already present in any case. "Label" becomes
            // "Label.orion"; "Label.ORION" is kept as is.
            if (!msgName.EndsWith(GetMessageExtensionName(), StringComparison.OrdinalIgnoreCase))
                msgName += GetMessageExtensionName();
            // Only the file name part is kept. "Sub\Label" resolves to "Label.orion" directly in
            // the print node's message folder.
            return GetPrintNodeMessageFolder(printNodeId) + FileIOUtility.GetFileNameFromFullPath(msgName);
        }
        /// <summary>
        /// Get printer folder.
        /// </summary>
        /// <param name="printerId"></param>
        /// <returns></returns>
        private string GetPrinterFolder(string printerId)
        {
            // An empty id is rejected like null, since it would point at the Printers folder
            // itself.
            if (printerId == null || printerId.Length == 0)
                throw new ArgumentNullException("printerId");
            return FileIOUtility.NormalizeFolderName(_printersFolder + printerId);
        }

        private bool TryUnzipMessageFromPackFile(string sourceFile, string targetFolder)
        {
            try
            {
                // Every exception becomes false; the cause is not passed on.
                UnzipMessageFromPackFile(sourceFile, targetFolder);
                return true;
            }
            catch
            {
            }
            return false;
        }
        private void UnzipMessageFromPackFile(string sourceFile, string targetFolder)
        {
            if (!File.Exists(sourceFile))
            {
                throw new FileNotFoundException("Unable to find specified file - " + FileIOUtility.GetFileNameFromFullPath(sourceFile));
            }
            FileInfo fi = new FileInfo(sourceFile);
            // An empty message file is rejected before C1Zip opens it, with its own error message.
            if (fi.Length == 0)
            {
                throw new Exception("Zero file size - " + FileIOUtility.GetFileNameFromFullPath(sourceFile));
            }
            FileIOUtility.CreateFolder(targetFolder);
            C1ZipFile zipFile = new C1ZipFile();
            zipFile.TempFileName = Host.GetTempFilename();
            // Entry names are read as UTF-8, so names with non-ASCII characters come out as they
            // were stored.
            zipFile.UseUtf8Encoding = true;

            // The trailing separator keeps the prefix test strict. Without it, a target of
            // "C:\out" would also accept an entry resolving to "C:\out2\a".
            string baseFolder = Path.GetFullPath(targetFolder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFolder += Path.DirectorySeparatorChar;

            zipFile.Open(sourceFile);
            foreach (C1ZipEntry entry in zipFile.Entries)
            {
                // Each entry name is resolved against the target folder and must still start with
                // it. A name such as "..\x" resolves outside the folder and aborts the whole
                // unpack. Entries extracted before that one stay on disk.
                string fullPath = Path.GetFullPath(Path.Combine(baseFolder, entry.FileName));
                if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                {
                    // The zip is closed before throwing so the message file is not left open.
                    zipFile.Close();
                    throw new Exception("Invalid entry name in message file - " + entry.FileName);
                }
                // Every file entry gets its parent folders created first, so nested entries can be
                // extracted in any order.
                Directory.CreateDirectory(Path.GetDirectoryName(fullPath));

                // Names ending in a slash are folder entries. For them, only the folder created
                // above is made and nothing is extracted.
                if (!entry.FileName.EndsWith("/") && !entry.FileName.EndsWith("\\"))
                {
                    entry.Extract(fullPath);
                }
            }
            zipFile.Close();
        }

    }
}

/*
 * Contract for where print node data is stored: after Initialize receives the application, print
 * node, local print node and temp folders, it locates definition and graphic files, lists, reads,
 * retrieves and deletes messages by print node id and name, packs and unpacks message packages,
 * zips folders, and stores printer files. Initialize is the only member given these root folders.
 */
using System.IO;
using C1.C1Zip;
using System.Windows.Forms;

namespace NorleRio.Orion.Model
{

    using Newtonsoft.Json;

    using NorleRio.Orion.Communication;
    using NorleRio.Orion.Utility;

    public interface IPrintNodeStorageAgent
    {
        void Initialize(string appFolder, string printNodeFolder, string localPrintNodeFolder, string tempFolder, bool useLocalServerSetting);

        string GetPrintNodeDefintionFile();

        string GetPrinterDefinitionFile();

        string GetExportPrinterDefinitionFile();

        string GetDataSourceDefinitionFile();

        string GetUserDefinitionFile();

        string GetRelatedGraphicFileFullPath(string fileName);

        string GetMessageExtensionName();

        /// <summary>
        /// Lists by print node id, where GetMessageListFromFolder takes a folder path directly.
        /// </summary>
        string[] GetMessageList(string printNodeId);

        string[] GetMessageListFromFolder(string messageFolder);

        bool ExistsMessage(string printNodeId, string messageName);

        string GetMessage(string printNodeId, string messageName);

        FileInfo GetMessageFileInfo(string printNodeId, string messageName);

        string CreateMessageTempFolder();

        bool RetrieveMessage(string printNodeId, string messageName, string targetFile);

        bool DeleteMessage(string printNodeId, string messageName);

        bool DeletePrintNode(string printNodeId, bool backup);

        #region methods for package message format

        /// <summary>
        /// outputFolder is by ref, so the callee may replace the folder the caller passed; the
        /// overload below starts from a message file rather than an id and name.
        /// </summary>
        bool ExtractMessageFiles(string printNodeId, string messageName, ref string outputFolder);

        bool ExtractMessageFiles(string messageFile, ref string outputFolder);

        void PackMessageFile(string sourceFolder, string messageFileFullName);

        /// <summary>
        /// The Try form returns bool; UnpackMessageFile returns nothing, so it gives the caller no
        /// result to check.
        /// </summary>
        bool TryUnpackMessageFile(string messageFileFullName, string targetFolder);

        void UnpackMessageFile(string messageFileFullName, string targetFolder);

        #endregion

        #region methods for other generic data file

        bool ZipFolderToFile(string sourceFolder, string targetFile);
        #endregion

        #region methods for printer configuration

        string GetPrinterFile(string printerId, string fileName);

        bool PrinterDataExists(string printerId);

        bool PrinterFileExists(string printerId, string fileName);

        bool StorePrinterFile(string printerId, string sourceFile, string targetFileName);

        bool DeletePrinter(string printerId);

        #endregion

        #region methods for license server

        /// <summary>
        /// get the system GUID (SUID command output)
        /// </summary>
        string GetVirtualId();

        #endregion
    }
}

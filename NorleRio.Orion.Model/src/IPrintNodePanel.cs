/*
 * Contract for the panel managing print nodes, substrates, printers and printheads: it reports and
 * sets the current selection, adds, deletes and edits items, runs wizard pages, and creates,
 * opens, loads, selects, saves, exports, sends and estimates ink for messages. Most actions return
 * bool, the wizard pages return int, and license activation returns a DialogResult.
 */
namespace NorleRio.Orion.Model
{

    using Newtonsoft.Json;

    using NorleRio.Orion.Communication;
    using NorleRio.Orion.Utility;

    using System;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.Linq;
    using System.Windows.Forms;

    public interface IPrintNodePanel
    {
        /// <summary>
        /// Each Is...Selected check has a matching GetCurrent... getter below for the same kind of
        /// item.
        /// </summary>
        bool IsPrintNodeSelected();

        bool IsSubstrateSelected();

        bool IsPrinterSelected();

        bool IsPrintheadSelected();

        PrintNodeModel GetCurrentPrintNode();

        SubstrateModel GetCurrentSubstrate();

        PrinterModel GetCurrentPrinter();

        PrintheadModel GetCurrentPrinthead();

        void SetCurrentPrintNode(string id);

        void SetCurrentSubstrate(string printNodeId, SubstrateModel substrate);

        bool AddPrintNode();

        bool AddSubstrate();

        bool AddPrinter();

        bool DeleteCurrentSelectedData();

        bool DeletePrintNode();

        bool DeleteSubstrate();

        bool DeletePrinter();

        bool DeletePrinthead();

        bool ShowPrintNodeProperties();

        bool ShowSubstrateProperties();

        bool ConfigurePrinter();

        bool ConfigurePrinter(PrinterModel printer);

        #region methods for wizard pages

        /// <summary>
        /// to improve the PrintAT user experience, we want the wizard could be easily reentered together with different mode of running options.
        /// </summary>
        int AddPrintNodeWizardMode(PrintNodeModel data = null);

        int ShowPrintNodePropertiesWizardMode();

        int ShowSubstratePropertiesWizardMode(bool showNext);

        #endregion

        bool NewMessage(PrintNodeModel printNode);

        void OpenMessageFileUI();

        void OpenMessage(PrintNodeModel printNode);

        bool LoadMessage(string printNodeId, string messageName);

        /// <summary>
        /// load a message extracted from or packed in a message file
        /// </summary>
        /// <param name="messageFileName"></param>
        bool LoadMessageFile(string messageFileName);

        /// <summary>
        /// save the current opening message as a new file
        /// </summary>
        bool LoadMessageAs(string printNodeId, string sourceMessageName, string newMessageName);

        bool SaveMessageAs(MessageModel message);

        /// <summary>
        /// The chosen print node id and message names come back through out parameters, which an
        /// implementation must assign even when it returns false.
        /// </summary>
        bool SelectMessage(PrintNodeModel printNode, string title, bool multiSelection, bool preSelectAll, string currentSelectedMessageName,
            out string printNodeId, out List<string> messageNames);

        bool ExportMessageToUSBDisk();

        bool ExportMessageToUSBDisk(MessageModel message, bool exportToFolder);

        /// <summary>
        /// messages is passed by ref, so the callee may replace the caller's list itself, not just
        /// change its items.
        /// </summary>
        bool ExportMessageToUSBDisk(ref List<MessageModel> messages, bool exportToFolder);

        bool SendMessageToPrinter();

        /// <summary>
        /// owner is a WinForms IWin32Window handle; the overloads name the message by print node id
        /// and name, by model, or as a list passed by ref.
        /// </summary>
        bool SendMessageToPrinter(string printNodeId, string messageName, bool skipSelectPrinter, IWin32Window owner);

        bool SendMessageToPrinter(MessageModel message, bool skipSelectPrinter, IWin32Window owner);

        bool SendMessageToPrinter(ref List<MessageModel> messages, bool skipSelectPrinter, IWin32Window owner);

        bool ShowInkUsageEstimate(MessageModel message);

        void MessageManagement(string commandToExecute, string printNodeId, string messageName);

        #region extension methods of PrintNodePanel (PrintNodePanel.Message.cs)

        MessageModel OpenMessageFile(PrintNodeModel printNode, string messageFileOrName);

        MessageModel OpenMessageFileAs(PrintNodeModel printNode, string messageFileOrName, string newMessageName);

        List<MessageModel> PrepareMessages(PrintNodeModel printNode, List<string> messageNames);

        MessageModel CheckAndSyncMessageWithPrintNode(MessageModel message, PrintNodeModel printNode, bool forceSync);

        #endregion

        /// <summary>
        /// referenceObject is by ref, so the callee can read it and hand back a different object.
        /// </summary>
        int GetMaxPrintheadIndexInUse(string printerId, ref object referenceObject);

        /// <summary>
        /// The reason comes back through errorMessage, an out parameter assigned on every return.
        /// </summary>
        bool IsSafeToUpdatePrinterInfo(PrinterModel printer, out string errorMessage);

        #region license validation methods

        DialogResult ActivateLicense();

        #endregion

        void LogError(string action, Exception exception);
    }
}

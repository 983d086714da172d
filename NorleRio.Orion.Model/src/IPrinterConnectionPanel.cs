/*
 * Contract for the panel that talks to printers: connect and disconnect, start and stop printing,
 * apply, reload or fetch configuration, list messages, reset ink, counters and calibration, set
 * the clock, manage keyboard, scanner list and passcode files, and run printer jobs in dialogs,
 * cancellable or on a tablet. It also registers and unregisters printers and raises events before
 * unregistering and when operator mode starts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NorleRio.Orion.Model
{
    public interface IPrinterConnectionPanel
    {
        bool ConnectToPrinter(PrinterModel printer);

        /// <summary>
        /// syncConfigFile is an input; syncDatetime and systemInformation come back through out
        /// parameters that any implementation must assign.
        /// </summary>
        bool ConnectToPrinter(PrinterModel printer, bool syncConfigFile, out bool syncDatetime, out string systemInformation);

        bool DisconnectFromPrinter(PrinterModel printer);
        
        bool StartPrinting(PrinterModel printer);

        bool StopPrinting(PrinterModel printer);

        bool ApplyConfig(PrinterModel printer);

        bool ReloadConfig(PrinterModel printer, bool retrieveSystemInfo);

        bool RetrieveConfigFile(PrinterModel printer, bool retrieveSystemInfo, string configFile);

        IList<MessageModel.MessageFileInfo> GetMessageFileList(PrinterModel printer);

        /// <summary>
        /// The default 100 is compiled into each call made through this interface, so callers that
        /// omit it pass 100 whatever default an implementation declares.
        /// </summary>
        bool ResetInkLevel(PrinterModel printer, int headIndex, int newValue = 100);

        /// <summary>
        /// Likewise, omitting newValue here passes 0.
        /// </summary>
        bool ResetProductionCounter(PrinterModel printer, int newValue = 0);

        bool FileClean(PrinterModel printer);

        bool SetPrinterDateTime(PrinterModel printer, DateTime newDatetime);

        bool CustomizeKeyboard(PrinterModel printer);

        bool DownloadSquidCheckScannerListFile(PrinterModel printer, bool refreshList);

        #region methods for CoPilot's user defined keyboard
        bool DownloadCustomKeyboardDefinitionFile(PrinterModel printer);

        bool UploadCustomKeyboardDefinitionFile(PrinterModel printer);

        bool EnableCustomKeyboard(PrinterModel printer, bool enabled);
        #endregion

        #region methods for Jetline's operator passcode definition

        bool SetOperatorPasscode(PrinterModel printer, bool skipDownload);

        bool DownloadOperatorPasscodeDefinitionFile(PrinterModel printer);

        bool UploadOperatorPasscodeDefinitionFile(PrinterModel printer);

        bool ResetOperatorPasscodeDefinitionFile(PrinterModel printer);

        #endregion

        #region method for CIJ series
        bool StartStopOperatorMode(PrinterModel printer);

        bool ResetCalibration(PrinterModel printer);

        bool EnableConnectionInitializeErrorMessage(bool enabled);
        #endregion

        void SaveConfigToMessage(PrinterModel printer, IList<string> messageNames);

        bool ExecuteSimplePrinterJobs(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList);

        /// <summary>
        /// The singular forms take one job type and an input object, optional with default null
        /// here but required in the cancellable form; the plural forms take a list of jobs.
        /// </summary>
        bool ExecuteSimplePrinterJob(IWin32Window owner, PrinterModel printer, string title, string description, PrinterConnectionModel.PrinterJobTypeEnum jobType, object input = null);

        bool ExecuteCancellableSimplePrinterJobs(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList);

        bool ExecuteCancellableSimplePrinterJob(IWin32Window owner, PrinterModel printer, string title, string description, PrinterConnectionModel.PrinterJobTypeEnum jobType, object input);

        bool ExecuteSimplePrinterJobsOnTablet(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList);

        bool ExecuteCancellableSimplePrinterJobsOnTablet(IWin32Window owner, PrinterModel printer, string title, string description, IList<PrinterConnectionModel.PrinterJob> jobList);

        void RegisterPrinters(IList<PrinterModel> printers);

        bool UnRegisterPrinter(string printerId, bool skipConfirm, bool saveDoc);

        /// <summary>
        /// Handlers may set Cancel on the CancelEventArgs they receive.
        /// </summary>
        event System.ComponentModel.CancelEventHandler UnRegisteringPrinterHandler;

        event EventHandler StartOperatorModeHandler;
    }
}

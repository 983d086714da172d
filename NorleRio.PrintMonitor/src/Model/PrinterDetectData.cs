/*
 * Holds the result of probing one printer at an IP and port: a PrinterModel seeded with that
 * address and blank identity fields, plus an error level and a message. ErrorLevel 0 means clean,
 * 1 a warning and 2 an error. SetError always overrides, while SetWarning records only when the
 * level is still 0. PrinterDetectCompleteEventArgs carries a list of these results together with a
 * completion flag.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Management;
using NorleRio.Orion.Communication;

#endregion Using

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Store info for a found printer.
    /// </summary>
    public class PrinterDetectData
    {
        PrinterModel _printer;
        public PrinterModel Printer
        {
            get
            {
                return _printer;
            }
        }

        string _detectErrorMessage = string.Empty;

        /// <summary>
        /// Yields an empty IP, port 0 and no printer type, which IsInvalidPrinter reports as
        /// invalid.
        /// </summary>
        protected PrinterDetectData()
        {
            Initialize(string.Empty, string.Empty, 0);
        }

        public PrinterDetectData(string printerFeedback, string ip, int port)
        {
            Initialize(printerFeedback, ip, port);
        }

        private void Initialize(string printerFeedback, string ip, int port)
        {
            _printer = new PrinterModel();

            _printer.IP = ip;
            _printer.Port = port;
            _printer.PrinterType = null;
            _printer.PrintheadType = null;
            _printer.SerialNo = string.Empty;
            _printer.Heads = 0;

            _detectErrorMessage = string.Empty;

            ErrorLevel = 0;
        }

        public int ErrorLevel { get; private set; }

        public bool IsInvalidPrinter
        {
            get
            {
                // A result with only a warning still counts as invalid while PrinterType is null,
                // as it is after Initialize.
                return ErrorLevel == 2 || Printer == null || Printer.PrinterType == null;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return _detectErrorMessage;
            }
        }

        public void SetError(string errorMessage)
        {
            ErrorLevel = 2;
            _detectErrorMessage = errorMessage;
        }

        public void SetWarning(string warningMessage)
        {
            // Example: SetWarning("a") then SetWarning("b") keeps "a" at level 1, and
            // SetError("x") then SetWarning("y") keeps "x" at level 2.
            if (ErrorLevel == 0)
            {
                ErrorLevel = 1;
                _detectErrorMessage = warningMessage;
            }
        }
    }

    /// <summary>
    /// Printer detecting has completed.
    /// </summary>
    public class PrinterDetectCompleteEventArgs : EventArgs
    {
        List<PrinterDetectData> _printerDetectDataList;
        public List<PrinterDetectData> PrinterDetectDataList
        {
            get
            {
                return _printerDetectDataList;
            }
        }

        ProcessCompleteTypeEnum _completeFlag;
        public ProcessCompleteTypeEnum CompleteFlag
        {
            get
            {
                return _completeFlag;
            }
        }

        public PrinterDetectCompleteEventArgs(ProcessCompleteTypeEnum completeFlag, List<PrinterDetectData> printerInfoList)
        {
            // Stores the caller's list reference as given, so later changes to that list show
            // through PrinterDetectDataList.
            _printerDetectDataList = printerInfoList;
            _completeFlag = completeFlag;
        }
    }
}

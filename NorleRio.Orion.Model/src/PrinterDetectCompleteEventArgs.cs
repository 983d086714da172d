/*
 * Carries the outcome of a printer detection run to event handlers: a completion flag and the list
 * of detected printers, both fixed at construction and exposed read-only.
 */
using System;
using System.Collections.Generic;

using NorleRio.Orion.Communication;


namespace NorleRio.Orion.Model
{
    public class PrinterDetectCompleteEventArgs : EventArgs
    {
        private List<PrinterDetectData> _printerDetectDataList;
        private ProcessCompleteTypeEnum _completeFlag;

        public List<PrinterDetectData> PrinterDetectDataList
        {
            get { return _printerDetectDataList; }
        }

        public ProcessCompleteTypeEnum CompleteFlag
        {
            get { return _completeFlag; }
        }

        public PrinterDetectCompleteEventArgs( ProcessCompleteTypeEnum completeFlag, List<PrinterDetectData> printerInfoList )
        {
            // The caller's list is stored by reference, so later changes to it show through
            // PrinterDetectDataList.
            _printerDetectDataList = printerInfoList;
            _completeFlag = completeFlag;
        }
    }
}

/*
 * Nested types for the operator tablet form: delegate signatures, a jetting-state enum, a
 * start/stop flag, and a bit-flag enum that names which parts of the user interface to refresh.
 */
using System;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Gauge;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class OperatorTabletForm : OrionFormBaseWithScanner
    {
        private delegate void DownloadPrintingMessageDelegate(string messageName);

        public enum JettingStatusEnum
        {
            /// <summary>
            /// Unknown is -1, outside the 0 to 6 range the other states use.
            /// </summary>
            Unknown = -1,
            IsJetting = 0,
            IsStoppingJetting = 1,
            JetCompleted = 2,
            StopJettingCompleted = 3,
            InvalidStatus = 4,
            JetFailed = 5,
            IsInjectingInk = 6
        }

        /// <summary>
        /// Print and manual repeat print status as the printer reports them (0 off, 1 on).
        /// </summary>
        public enum StartFlag
        {
            Stop = 0,
            Start = 1
        }

        private delegate void SetCommunicationStatusDelegate(string printerStatusImageKey, string printerRequestImageKey, string infoText, bool errorStatus);

        /// <summary>
        /// Each member is a single bit, so parts combine with the | operator. For example,
        /// PrinterTime | InkLevels gives 0x9 and refreshes both.
        /// </summary>
        [Flags]
        protected enum UIUpdateFlagEnum
        {
            /// <summary>
            /// All sets the 31 low bits. That covers every defined flag, and any further flag up to
            /// 0x40000000, while the int stays positive.
            /// </summary>
            All = 0x7FFFFFFF,
            None = 0x00000000,
            PrinterTime = 0x00000001,
            PrintingMessage = 0x00000002,
            ProductionCounter = 0x00000004,
            InkLevels = 0x00000008,
            CurrentPrintingInMessageList = 0x00000010,
            UserDataButton = 0x00000020,
            PrintTriggerStatus = 0x00000040,
            PrintPreview = 0x00000080,
            NetIFType = 0x00000100,
            PrinterSN = 0x00000200,
            AlarmData = 0x00000400,
            HeadTemperature = 0x00000800,
            NeedConfirmOnFixAlarm = 0x00001000,
            PrinterOperatorMode = 0x00002000,
            SpitMode = 0x00004000,
        }
    }
}

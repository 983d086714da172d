/*
 * Describes the CoPilot printer protocol to the shared TCP layer: its name, which features it
 * reports as available, how the two counter commands number their counter, and which resource
 * prefix names its alarm log entries. Most features are gated on the printer's software version
 * through the inherited version test, so each answer depends on the version the base object holds
 * when asked. Parameter formatting for all other commands is left to the base class.
 */
namespace NorleRio.PrintMonitor.Communication
{
    using System.Security.Cryptography;
    using System.Text;

    public class TcpProtocolCoPilot : TcpProtocolBase
    {
        public TcpProtocolCoPilot()
        {
        }

        public static string ProtocolName
        {
            get
            {
                return "CoPilot";
            }
        }

        /// <summary>
        /// One switch maps each feature to an answer. The first group is always supported. Most
        /// other features need IsSoftwareVersionLessThan_SkipMajor not to report the printer as
        /// older than the given string, and any feature not listed returns false.
        /// </summary>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            // Overwritten on every path through the switch.
            bool bRet = true;
            switch (feature)
            {
                case PrinterFeatureEnum.UserData:
                case PrinterFeatureEnum.DatabaseField:
                case PrinterFeatureEnum.AutoData:
                case PrinterFeatureEnum.CounterRecall:
                case PrinterFeatureEnum.StartPrinting:
                case PrinterFeatureEnum.StopPrinting:
                case PrinterFeatureEnum.ResetInkLevel:
                case PrinterFeatureEnum.ResetProductCounter:
                case PrinterFeatureEnum.PreBuild:
                case PrinterFeatureEnum.XHits:
                case PrinterFeatureEnum.PrintheadInversePrint:
                case PrinterFeatureEnum.PrintheadInvertPrint:
                case PrinterFeatureEnum.ContinuousLineMode:
                case PrinterFeatureEnum.EmbedElement:
                case PrinterFeatureEnum.EmbedElementToBarcodeLowLevel:
                case PrinterFeatureEnum.NativeAPBarcode:
                case PrinterFeatureEnum.ElementInversePrint:
                case PrinterFeatureEnum.ElementInvertPrint:
                case PrinterFeatureEnum.InkSystemConfiguration:
                case PrinterFeatureEnum.CustomDateTime:
                case PrinterFeatureEnum.CharLineSpace:
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.DynamicTextRotation:
                case PrinterFeatureEnum.PrintACK:
                    bRet = true;
                    break;
                // This group ignores skipVersionCheck, so SetNameAndBuildMessage, the two operator
                // mode features, both peak encoder speed features and StaticIP always depend on
                // the version.
                case PrinterFeatureEnum.SetNameAndBuildMessage:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.2.9");
                    break;
                case PrinterFeatureEnum.StartStopOperatorMode:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.1.9");
                    break;
                case PrinterFeatureEnum.EnhancedStartStopOperatorMode:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.2.49");
                    break;
                case PrinterFeatureEnum.PeakEncoderSpeed:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.2.15");
                    break;
                case PrinterFeatureEnum.PeakEncoderSpeedUnitFtPerMin:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.2.58");
                    break;
                case PrinterFeatureEnum.StaticIP:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.2.18");
                    break;
                // From here on, skipVersionCheck = true makes each gated feature report true
                // regardless of version. The exceptions are ChangeLanguage, GetLanguageList and
                // PrintheadInkType, which still check the version.
                case PrinterFeatureEnum.RepeatPrinting:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.1.9");
                    break;
                case PrinterFeatureEnum.RepeatTrigger:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.5");
                    break;
                case PrinterFeatureEnum.DataMatrixMirror:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.9");
                    break;
                case PrinterFeatureEnum.EnablePortChange:
                case PrinterFeatureEnum.DBServer:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.28");
                    break;
                case PrinterFeatureEnum.CustomKeyboard:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.13");
                    break;
                case PrinterFeatureEnum.HoldDatetime:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.20");
                    break;
                case PrinterFeatureEnum.ShareCounters:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.22");
                    break;
                case PrinterFeatureEnum.ChangeLanguage:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.2.22");
                    break;
                case PrinterFeatureEnum.GetLanguageList:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.2.23");
                    break;
                case PrinterFeatureEnum.PrintheadInkType:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("2.2.36");
                    break;
                case PrinterFeatureEnum.MonthOffset:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.28");
                    break;
                case PrinterFeatureEnum.StartupPrintDisabled:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.30");
                    break;
                case PrinterFeatureEnum.ScanPrintOptionsSupported:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.44");
                    break;
                case PrinterFeatureEnum.SquidCheck:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.50");
                    break;
                case PrinterFeatureEnum.DateFormat:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.31");
                    break;
                case PrinterFeatureEnum.MaskFormatText:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.36");
                    break;
                case PrinterFeatureEnum.GS1DatabarExpandedStackedBarcode:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.39");
                    break;
                // These three features share one gate, so they are reported or withheld together,
                // depending on the same "2.2.41" test.
                case PrinterFeatureEnum.VoicePickCode:
                case PrinterFeatureEnum.ResetCounterByShift:
                case PrinterFeatureEnum.OperatorPasscode:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.41");
                    break;
                case PrinterFeatureEnum.VoicePickCodeNotPrintOnInvalid:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.57");
                    break;
                case PrinterFeatureEnum.CalcField:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.43");
                    break;
                case PrinterFeatureEnum.BarcodeSquidCheck:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.48");
                    break;
                // This feature has no version gate: it is reported only when the caller skips the
                // check, so a normal query always gets false.
                case PrinterFeatureEnum.UserDataDropDownList:
                    bRet = skipVersionCheck;
                    break;
                case PrinterFeatureEnum.BarcodeLighter:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.53");
                    break;
                case PrinterFeatureEnum.CounterRolloverSignal:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.58");
                    break;
                case PrinterFeatureEnum.TimeOffset:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("2.2.59");
                    break;
                // Follows the same rule as UserDataDropDownList: true only with skipVersionCheck.
                case PrinterFeatureEnum.CounterLowercase:
                    bRet = skipVersionCheck;
                    break;
                default:
                    bRet = false;
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Handles the two counter commands here and sends all others to the base. parameters[0] is
        /// a 1-based counter number that is sent 0-based when the version test against "2.1.8" does
        /// not report an older printer. The return value is the builder's whole text, not just the
        /// appended part.
        /// </summary>
        protected override string GenerateInputCommandParameters(StringBuilder commandStringBuilder, TcpCommandSpec spec, string[] parameters)
        {
            string outStr = string.Empty;
            // int.TryParse always replaces this 1. An unparsable or null parameters[0] yields 0,
            // which the decrement turns into -1.
            int counterIndex = 1;
            // convert array index, start from 0
            if (spec.Command == TcpCommandEnum.GetActiveCounters)
            {
                int.TryParse(parameters[0], out counterIndex);
                if (!this.IsSoftwareVersionLessThan_SkipMajor("2.1.8"))
                {
                    counterIndex--;
                }
                // Example: "1" becomes "0" on a printer not older than "2.1.8", and stays "1" on
                // an older one.
                commandStringBuilder.Append(counterIndex.ToString());
                return commandStringBuilder.ToString();
            }
            else if (spec.Command == TcpCommandEnum.SetCounterInfo)
            {
                int.TryParse(parameters[0], out counterIndex);
                if (!this.IsSoftwareVersionLessThan_SkipMajor("2.1.8"))
                {
                    counterIndex--;
                }
                // Reorders the parameters to value, value, counter, so ["4", "A", "B"] gives "A B
                // 3" after the decrement. Fewer than three parameters throws
                // IndexOutOfRangeException.
                outStr = string.Format("{0} {1} {2}", parameters[1], parameters[2], counterIndex.ToString());
                commandStringBuilder.Append(outStr);
                return commandStringBuilder.ToString();
            }
            else
            {
                return base.GenerateInputCommandParameters(commandStringBuilder, spec, parameters);
            }
        }

        /// <summary>
        /// Passes the general "ALARMLOG_" prefix and null for the second prefix, and does no
        /// per-item adjustment afterwards.
        /// </summary>
        public override AlarmLogItemData[] ParseAlarmData(string alarmData)
        {
            return ParseAlarmData(alarmData, "ALARMLOG_", null);
        }
    }
}

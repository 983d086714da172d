/*
 * Describes the CoPilot printer protocol on top of TcpProtocolBase. It reports which printer
 * features a connected CoPilot supports, mostly by comparing the printer's software version
 * against a per-feature threshold through the inherited IsSoftwareVersionLessThan_SkipMajor. It
 * also reshapes the parameters of two counter commands before they are sent, and hands every other
 * command to the base formatter. ParseAlarmData fixes the arguments passed to the shared alarm
 * parser, so derived protocols get the same alarm handling without repeating it.
 */
using NorleRio.Orion.Utility;
using System;
using System.Runtime.ExceptionServices;
using System.Text;

namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Public and not sealed: TcpProtocolCoPilotTurbo derives from it, inheriting the counter
    /// command formatting and alarm parsing below while replacing the feature table.
    /// </summary>
    public class TcpProtocolCoPilot : TcpProtocolBase
    {
        #region Public methods
        public TcpProtocolCoPilot()
            : base()
        {
        }

        /// <summary>
        /// Static, so it is not looked up through the instance: code reading
        /// TcpProtocolCoPilot.ProtocolName gets "CoPilot" even when it holds a derived object, and
        /// TcpProtocolCoPilotTurbo declares its own property that hides this one.
        /// </summary>
        static public string ProtocolName
        {
            get
            {
                return "CoPilot";
            }
        }

        /// <summary>
        /// Answers whether the connected CoPilot supports a feature. The first group is
        /// unconditional. The other cases are true when IsSoftwareVersionLessThan_SkipMajor returns
        /// false for the listed threshold. When skipVersionCheck is true, cases written as
        /// skipVersionCheck || ... report true without consulting the version, while cases lacking
        /// that term still check it. A feature with no case falls to default and is reported
        /// unsupported.
        /// </summary>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            bool ret;
            switch (feature)
            {
                // Features in this group are supported on every CoPilot software version, so no
                // version lookup is made for them.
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
                case PrinterFeatureEnum.EnablePrint:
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
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.DynamicTextRotation:
                case PrinterFeatureEnum.PrintACK:
                    ret = true;
                    break;
                // These version-gated cases ignore skipVersionCheck: SetNameAndBuildMessage, for
                // example, stays false on a printer reporting below 2.2.9 even when the caller
                // asks to skip the check.
                case PrinterFeatureEnum.SetNameAndBuildMessage:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.9");
                    break;
                case PrinterFeatureEnum.StartStopOperatorMode:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.1.9");
                    break;
                case PrinterFeatureEnum.EnhancedStartStopOperatorMode:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.49");
                    break;
                case PrinterFeatureEnum.PeakEncoderSpeed:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.15");
                    break;
                case PrinterFeatureEnum.StaticIP:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.18");
                    break;

                // Version check can be skipped
                case PrinterFeatureEnum.RepeatPrinting:
                    // The || short-circuits, so when skipVersionCheck is true
                    // IsSoftwareVersionLessThan_SkipMajor is not called at all. When it is false,
                    // RepeatPrinting needs the printer not to report below 2.1.9.
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.1.9");
                    break;
                case PrinterFeatureEnum.RepeatTrigger:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.5");
                    break;
                case PrinterFeatureEnum.DataMatrixMirror:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.9");
                    break;
                case PrinterFeatureEnum.EnablePortChange:
                // Two features share one threshold by falling through to the same assignment.
                case PrinterFeatureEnum.DBServer:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.28");
                    break;
                case PrinterFeatureEnum.CustomKeyboard:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.13");
                    break;
                case PrinterFeatureEnum.HoldDatetime:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.20");
                    break;
                case PrinterFeatureEnum.ShareCounters:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.22");
                    break;

                // Unlike the block above, these three cases always consult the version regardless
                // of skipVersionCheck.
                case PrinterFeatureEnum.ChangeLanguage:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.22");
                    break;
                case PrinterFeatureEnum.GetLanguageList:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.23");
                    break;
                case PrinterFeatureEnum.PrintheadInkType:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.36");
                    break;

                case PrinterFeatureEnum.MonthOffset:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.28");
                    break;
                case PrinterFeatureEnum.StartupPrintDisabled:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.30");
                    break;
                case PrinterFeatureEnum.ScanPrintOptionsSupported:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.44");
                    break;
                case PrinterFeatureEnum.DateFormat:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.31");
                    break;
                case PrinterFeatureEnum.MaskFormatText:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.36");
                    break;
                case PrinterFeatureEnum.GS1DatabarExpandedStackedBarcode:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.39");
                    break;
                // Three features share the 2.2.41 threshold and, like the language cases, never
                // honour skipVersionCheck.
                case PrinterFeatureEnum.VoicePickCode:
                case PrinterFeatureEnum.ResetCounterByShift:
                case PrinterFeatureEnum.OperatorPasscode:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.41");
                    break; 
                case PrinterFeatureEnum.CalcField:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.43");
                    break;
                case PrinterFeatureEnum.SquidCheck:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.48");
                    break;
                case PrinterFeatureEnum.SquidConnectPrintEnabled:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.48");
                    break;
                // With no version term this is true only when the caller skips the version check,
                // so a normal check on CoPilot always returns false.
                case PrinterFeatureEnum.UserDataDropDownList:
                    ret = skipVersionCheck;
                    break;
                case PrinterFeatureEnum.BarcodeLighter:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.53");
                    break;
                case PrinterFeatureEnum.Code128ForceCodeB:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.56.11");
                    break;
                case PrinterFeatureEnum.VoicePickCodeNotPrintOnInvalid:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.57");
                    break;
                case PrinterFeatureEnum.CounterRolloverSignal:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.58");
                    break;
                case PrinterFeatureEnum.TimeOffset:
                case PrinterFeatureEnum.RepeatNoBlockedOption:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.59");
                    break;
                case PrinterFeatureEnum.DataMatrixRectFormat:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.58.14");
                    break;
                case PrinterFeatureEnum.CalcFieldEmbeddable:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.59.1");
                    break;
                case PrinterFeatureEnum.I2of5DisplayCheckDigit:
                case PrinterFeatureEnum.EscapeCharacter:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.59.2");
                    break;
                case PrinterFeatureEnum.CountInkEveryPrint:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.59.3");
                    break;
                case PrinterFeatureEnum.Embed2Level:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.59.4");
                    break;
                // Same shape as UserDataDropDownList: true only when skipVersionCheck is set.
                case PrinterFeatureEnum.CounterLowercase:
                    ret = skipVersionCheck;
                    break;
                case PrinterFeatureEnum.PeakEncoderSpeedUnitFtPerMin:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("2.2.60");
                    break;
                case PrinterFeatureEnum.USBDisableOption:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.60.3");
                    break;
                case PrinterFeatureEnum.SpeedWithDecimal:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.61");
                    break;
                case PrinterFeatureEnum.BarcodeScaling:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.61");
                    break;
                case PrinterFeatureEnum.SquidCheckOneForEachHead:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.61.4");
                    break;
                case PrinterFeatureEnum.CharLineSpace:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.61.13");
                    break;
                case PrinterFeatureEnum.BarcodeInverse:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("2.2.61.14");
                    break;
                // A feature absent from the cases above is unsupported here. ExternalVerification,
                // for example, is listed only in the Turbo table.
                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        #endregion
        #region Protected methods
        /// <summary>
        /// Appends the parameter text for a command to commandStringBuilder and returns the
        /// builder's whole contents as a string. Two counter commands are built here using a
        /// counter index taken from parameters[0]. For printers whose version is reported below
        /// 2.1.8, that index is lowered by one before sending. All other commands go to the base
        /// implementation with the same builder and arguments.
        /// </summary>
        protected override string GenerateInputCommandParameters(StringBuilder commandStringBuilder, TcpCommandSpec spec, string[] parameters)
        {
            string data = string.Empty;
            int selected = 1;

            // Needs at least one parameter, or indexing parameters[0] throws. Example: parameters
            // {"3"} appends "3", or "2" when the version is below 2.1.8.
            if (spec.Command == TcpCommandEnum.GetActiveCounters)
            {
                // If the text does not parse, TryParse sets selected to 0, so the command carries
                // 0, or -1 on versions below 2.1.8; the initial value of 1 is always replaced by
                // this call.
                int.TryParse(parameters[0], out selected);
                if(IsSoftwareVersionLessThan_SkipMajor("2.1.8"))
                {
                    selected--;
                }
                // The result is the builder's full text, so anything the caller had already
                // appended stays in front of the index.
                commandStringBuilder.Append(selected.ToString());
                return commandStringBuilder.ToString();
            }
            else if (spec.Command == TcpCommandEnum.SetCounterInfo)
            {
                // parameters[0] is the counter index and parameters[1] and [2] are copied through
                // unchanged, so at least three entries are required.
                int.TryParse(parameters[0], out selected);
                if (IsSoftwareVersionLessThan_SkipMajor("2.1.8"))
                {
                    selected--;
                }
                // The index moves to the end: parameters {"2", "A", "B"} yields "A B 2", or "A B
                // 1" below 2.1.8. The three values are joined by single spaces.
                data = string.Format("{0} {1} {2}", parameters[1], parameters[2], selected.ToString());
                commandStringBuilder.Append(data);
                return commandStringBuilder.ToString();
            }
            else
            {
                // Every other command is formatted by TcpProtocolBase.
                return base.GenerateInputCommandParameters(commandStringBuilder, spec, parameters);
            }
        }

        /// <summary>
        /// Delegates to the three-argument ParseAlarmData overload with the string "ALARMLOG_" and
        /// null. TcpProtocolCoPilotTurbo inherits this override unchanged.
        /// </summary>
        public override AlarmLogItemData[] ParseAlarmData(string alarmData)
        {
            return ParseAlarmData(alarmData, "ALARMLOG_", null);
        }
        #endregion
    }
}

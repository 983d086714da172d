/*
 * Defines the protocol for CoPilotTurbo printers as a specialisation of TcpProtocolCoPilot,
 * differing only in its feature table and static name. Counter command formatting and alarm
 * parsing come unchanged from TcpProtocolCoPilot, and everything else comes from TcpProtocolBase.
 * Its feature thresholds are written as 5.5.x versions rather than the 2.2.x values of the CoPilot
 * table. Most features that CoPilot gates by version are unconditional here. The class has no
 * access modifier, so it is internal to its assembly.
 */
using NorleRio.Orion.Utility;
using System.Runtime.ExceptionServices;

namespace NorleRio.Orion.Communication
{
    class TcpProtocolCoPilotTurbo : TcpProtocolCoPilot
    {
        /// <summary>
        /// Hides TcpProtocolCoPilot.ProtocolName rather than overriding it, since static members
        /// are not virtual. The value depends on the type named at the call, giving "CoPilotTurbo"
        /// only through TcpProtocolCoPilotTurbo.ProtocolName.
        /// </summary>
        static public string ProtocolName
        {
            get
            {
                return "CoPilotTurbo";
            }
        }

        /// <summary>
        /// Adds no setup of its own: construction runs the TcpProtocolCoPilot constructor, which in
        /// turn runs the base one.
        /// </summary>
        public TcpProtocolCoPilotTurbo() : base() {}



        /// <summary>
        /// Replaces the CoPilot table entirely rather than calling base.IsFeatureSupported, so a
        /// feature must be listed here to be reported. Adding a case to TcpProtocolCoPilot has no
        /// effect on this class. Gated cases follow the same rule as CoPilot: true when
        /// IsSoftwareVersionLessThan_SkipMajor returns false for the threshold, or when
        /// skipVersionCheck is set and the case includes it.
        /// </summary>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            bool ret;
            switch (feature)
            {
                // Feature existed in CoPilot
                case PrinterFeatureEnum.UserData:
                case PrinterFeatureEnum.DatabaseField:
                case PrinterFeatureEnum.AutoData:
                case PrinterFeatureEnum.CounterRecall:
                case PrinterFeatureEnum.StartPrinting:
                case PrinterFeatureEnum.StopPrinting:
                case PrinterFeatureEnum.RepeatPrinting:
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
                case PrinterFeatureEnum.StartStopOperatorMode:
                case PrinterFeatureEnum.EnhancedStartStopOperatorMode:
                case PrinterFeatureEnum.RepeatTrigger:
                case PrinterFeatureEnum.DataMatrixMirror:
                case PrinterFeatureEnum.SetNameAndBuildMessage:
                case PrinterFeatureEnum.EnablePortChange:
                case PrinterFeatureEnum.DBServer:
                case PrinterFeatureEnum.CustomKeyboard:
                case PrinterFeatureEnum.PeakEncoderSpeed:
                case PrinterFeatureEnum.PeakEncoderSpeedUnitFtPerMin:
                case PrinterFeatureEnum.StaticIP:
                case PrinterFeatureEnum.HoldDatetime:
                case PrinterFeatureEnum.MonthOffset:
                case PrinterFeatureEnum.ShareCounters:
                case PrinterFeatureEnum.ChangeLanguage:
                case PrinterFeatureEnum.GetLanguageList:
                case PrinterFeatureEnum.CustomDateTime:
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.StartupPrintDisabled:
                case PrinterFeatureEnum.ScanPrintOptionsSupported:
                case PrinterFeatureEnum.DynamicTextRotation:
                case PrinterFeatureEnum.DateFormat:
                case PrinterFeatureEnum.MaskFormatText:
                case PrinterFeatureEnum.GS1DatabarExpandedStackedBarcode:
                case PrinterFeatureEnum.VoicePickCode:
                case PrinterFeatureEnum.VoicePickCodeNotPrintOnInvalid:
                case PrinterFeatureEnum.CalcField:
                case PrinterFeatureEnum.ResetCounterByShift:
                case PrinterFeatureEnum.OperatorPasscode:
                case PrinterFeatureEnum.PrintACK:
                case PrinterFeatureEnum.SquidCheck:
                case PrinterFeatureEnum.PrintheadInkType:
                case PrinterFeatureEnum.BarcodeLighter:
                case PrinterFeatureEnum.CounterRolloverSignal:
                case PrinterFeatureEnum.SquidConnectPrintEnabled:
                    // Every case in this group returns true without a version lookup. This
                    // includes EnhancedStartStopOperatorMode and PeakEncoderSpeedUnitFtPerMin,
                    // which the CoPilot table gates at 2.2.49 and 2.2.60.
                    ret = true;
                    break;
                // CounterLowercase, UserDataDropDownList and, further down, CalcFieldDict have no
                // version term, so they are true only when skipVersionCheck is set.
                case PrinterFeatureEnum.CounterLowercase:
                    ret = skipVersionCheck;
                    break;
                case PrinterFeatureEnum.UserDataDropDownList:
                    ret = skipVersionCheck;
                    break;
                case PrinterFeatureEnum.RepeatNoBlockedOption:
                    // Thresholds here use the 5.5.x numbering. With skipVersionCheck false,
                    // RepeatNoBlockedOption needs the printer not to report below 5.5.4.2.
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.4.2");
                    break;
                case PrinterFeatureEnum.DataMatrixRectFormat:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.4.7");
                    break;
                case PrinterFeatureEnum.CalcFieldEmbeddable:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.4.12");
                    break;
                case PrinterFeatureEnum.CountInkEveryPrint:
                case PrinterFeatureEnum.I2of5DisplayCheckDigit:
                case PrinterFeatureEnum.EscapeCharacter:
                    // Three features share the 5.5.6 threshold by falling through to one
                    // assignment.
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.6");
                    break;
                case PrinterFeatureEnum.Embed2Level:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.7.1");
                    break;
                // ExternalVerification is listed only in this table, so TcpProtocolCoPilot and
                // TcpProtocolJetline report it unsupported.
                case PrinterFeatureEnum.ExternalVerification:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.8.1");
                    break;
                case PrinterFeatureEnum.TimeOffset:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.9.1");
                    break;
                case PrinterFeatureEnum.USBDisableOption:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.10.6");
                    break;
                case PrinterFeatureEnum.SpeedWithDecimal:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.11");
                    break;
                case PrinterFeatureEnum.BarcodeScaling:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.10.30");
                    break;
                case PrinterFeatureEnum.ShakeSpitMode:
                    // ShakeSpitMode, OperatorPasscodeAdvanced, LedLightProfile, PrintheadEnable
                    // and AutoDataRamDisk ignore skipVersionCheck and always consult the version.
                    ret = !IsSoftwareVersionLessThan_SkipMajor("5.5.10");
                    break;
                case PrinterFeatureEnum.OperatorPasscodeAdvanced:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("5.5.12.2");
                    break;
                case PrinterFeatureEnum.LedLightProfile:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("5.5.12.3");
                    break;
                case PrinterFeatureEnum.Code128ForceCodeB:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.12.5");
                    break;
                case PrinterFeatureEnum.SquidCheckOneForEachHead:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.12.7");
                    break;
                case PrinterFeatureEnum.PrintheadEnable:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("5.5.12.9");
                    break;
                case PrinterFeatureEnum.DpiCorrection:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.12.17");
                    break;
                case PrinterFeatureEnum.CharLineSpace:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.12.25");
                    break;
                case PrinterFeatureEnum.BarcodeInverse:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.13");
                    break;
                case PrinterFeatureEnum.VariableTextAlignment:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.14.7");
                    break;
                case PrinterFeatureEnum.AutoDataRamDisk:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("5.5.14.8");
                    break;
                case PrinterFeatureEnum.SysID:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.14.15");
                    break;
                case PrinterFeatureEnum.ProductionCounter:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("5.5.15.1");
                    break;
                case PrinterFeatureEnum.CalcFieldDict:
                    ret = skipVersionCheck;
                    break;
                // Features not listed here are unsupported on CoPilotTurbo regardless of
                // skipVersionCheck.
                default:
                    ret = false;
                    break;
            }
            return ret;

        }
       
    }
}

/*
 * Declares which printer features the CoPilotTurbo protocol reports as supported, replacing the
 * inherited answer from TcpProtocolCoPilot with its own fixed list. The listed features are
 * supported regardless of the printer's software version, two more are reported only when the
 * caller skips the version check, and every other feature is reported unsupported. No branch reads
 * a software version.
 */
namespace NorleRio.PrintMonitor.Communication
{
    /// <summary>
    /// This class supports Ink Xpress
    /// </summary>
    internal class TcpProtocolCoPilotTurbo : TcpProtocolCoPilot
    {
        /// <summary>
        /// Parameterless constructor with no setup of its own beyond base construction.
        /// </summary>
        public TcpProtocolCoPilotTurbo()
        {
        }

        /// <summary>
        /// Static identifier "CoPilotTurbo", readable without creating a protocol object.
        /// </summary>
        public static string ProtocolName { get { return "CoPilotTurbo"; } }

        /// <summary>
        /// Is a printer feature supported by this protocol version.
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="skipVersionCheck"></param>
        /// <returns></returns>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            // The starting value never decides the result, because every branch of the switch
            // assigns rt.
            bool rt = true;

            // The base class is not consulted; this switch alone decides, so a feature the base
            // supports but this list omits reads as unsupported here.
            switch (feature)
            {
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
                case PrinterFeatureEnum.CharLineSpace:
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.StartupPrintDisabled:
                case PrinterFeatureEnum.ScanPrintOptionsSupported:
				case PrinterFeatureEnum.SquidCheck:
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
				case PrinterFeatureEnum.BarcodeSquidCheck:
                case PrinterFeatureEnum.PrintheadInkType:
                case PrinterFeatureEnum.BarcodeLighter:
                case PrinterFeatureEnum.CounterRolloverSignal:
                case PrinterFeatureEnum.TimeOffset:
                    // Each listed feature is reported as supported for both values of
                    // skipVersionCheck.
                    rt = true;

                    break;
                case PrinterFeatureEnum.CounterLowercase:
                    // CounterLowercase and UserDataDropDownList follow skipVersionCheck directly:
                    // true when the caller skips the check, false otherwise, since no version rule
                    // exists for them here.
                    rt = skipVersionCheck;

                    break;
                case PrinterFeatureEnum.UserDataDropDownList:
                    rt = skipVersionCheck;

                    break;

                default:
                    // Any feature without a case falls through to here and reads as unsupported.
                    rt = false;
                    break;
            }

            return rt;
        }
    }
}

/*
 * Answers preview-image and feature-support questions for the Jetline protocol from the printer's
 * software version through IsSoftwareVersionLessThan_SkipMajor from TcpProtocolBase. Some features
 * are always on, some need a minimum version, some let skipVersionCheck bypass the version test,
 * and any feature not listed is off.
 */
namespace NorleRio.PrintMonitor.Communication
{
    /// <summary>
    /// This class supports Jetline DIGI (SIJPGI*)
    /// </summary>
    public class TcpProtocolJetline : TcpProtocolBase
    {
        public TcpProtocolJetline()
        {
        }

        public static string ProtocolName { get { return "Jetline"; } }

        public override string GetPreviewImageFileName()
        {
            // Below "3.2.10" a fixed dynamic.bmp under PREVIEW_IMAGE_FOLDER is used; from that
            // version on the base class chooses the name.
            if (IsSoftwareVersionLessThan_SkipMajor("3.2.10"))
                return PREVIEW_IMAGE_FOLDER + "dynamic.bmp";
            else
                return base.GetPreviewImageFileName();
        }

        /// <summary>
        /// Is a printer feature supported by this protocol version.
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="skipVersionCheck"></param>
        /// <returns></returns>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            // The initial true is always overwritten by the switch.
            bool rt = true;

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
                case PrinterFeatureEnum.PrintheadInversePrint:
                case PrinterFeatureEnum.PrintheadInvertPrint:
                case PrinterFeatureEnum.EmbedElement:
                case PrinterFeatureEnum.EmbedElementToBarcodeLowLevel:
                case PrinterFeatureEnum.ElementInversePrint:
                case PrinterFeatureEnum.ElementInvertPrint:
                case PrinterFeatureEnum.CustomDateTime:
                case PrinterFeatureEnum.CharLineSpace:
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.DynamicTextRotation:
                case PrinterFeatureEnum.PrintACK:
                    // Supported whatever the version or skipVersionCheck.
                    rt = true;
                    break;
                case PrinterFeatureEnum.StartStopOperatorMode:
                    // These four version gates ignore skipVersionCheck; for example,
                    // ChangeLanguage stays false below "3.2.22" even when the caller skips the
                    // check.
                    rt = !IsSoftwareVersionLessThan_SkipMajor("3.2.6");
                    break;
                case PrinterFeatureEnum.SetNameAndBuildMessage:
                    rt = !IsSoftwareVersionLessThan_SkipMajor("3.2.10");
                    break;
                case PrinterFeatureEnum.ChangeLanguage:
                    rt = !IsSoftwareVersionLessThan_SkipMajor("3.2.22");

                    break;
                case PrinterFeatureEnum.GetLanguageList:
                    rt = !IsSoftwareVersionLessThan_SkipMajor("3.2.23");

                    break;
                case PrinterFeatureEnum.RepeatPrinting:
                case PrinterFeatureEnum.XHits:
                case PrinterFeatureEnum.ContinuousLineMode:
                case PrinterFeatureEnum.RepeatTrigger:
                    // Here skipVersionCheck bypasses the gate: with it true, RepeatPrinting is
                    // supported on any version; with it false, only from "3.2.6".
                    rt = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("3.2.6");
                    break;
                case PrinterFeatureEnum.HoldDatetime:
                    rt = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("3.2.20");
                    break;
                case PrinterFeatureEnum.ShareCounters:
                    rt = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("3.2.22");
                    break;
				case PrinterFeatureEnum.BarcodeSquidCheck:
					// BarcodeSquidCheck has no version rule and is reported only when the check is
					// skipped.
					rt = skipVersionCheck;
					break;
                default:
                    // Every other feature, including ones CoPilot protocols list, is reported
                    // unsupported.
                    rt = false;
                    break;
            }

            return rt;
        }
    }
}

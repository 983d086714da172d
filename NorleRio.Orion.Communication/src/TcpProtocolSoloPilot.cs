/*
 * Names the SoloPilot protocol and decides which printer features it reports; everything else
 * comes from the CoPilot base. Most features are granted outright, two depend on firmware version,
 * and anything unlisted is refused.
 */
namespace NorleRio.Orion.Communication
{
    using System.Security.Cryptography;

    /// <summary>
    /// Derives from CoPilot for everything except the feature table, so command building and alarm
    /// parsing follow CoPilot.
    /// </summary>
    class TcpProtocolSoloPilot : TcpProtocolCoPilot
    {
        public TcpProtocolSoloPilot()
        {
        }

        /// <summary>
        /// This is static, so callers read it through the type name rather than through a protocol
        /// instance.
        /// </summary>
        public static string ProtocolName
        {
            get
            {
                return "SoloPilot";
            }
        }

        /// <summary>
        /// Replaces the CoPilot table entirely rather than extending it: features listed only for
        /// CoPilot, such as ChangeLanguage, return false here.
        /// </summary>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            // This starting value is never returned, since every branch below assigns bRet.
            bool bRet = true;
            switch (feature)
            {
                // Unlike the CoPilotDOD table, this list adds NativeAPBarcode and leaves out
                // StartStopOperatorMode and CustomKeyboard.
                case PrinterFeatureEnum.UserData:
                case PrinterFeatureEnum.DatabaseField:
                case PrinterFeatureEnum.AutoData:
                case PrinterFeatureEnum.CounterRecall:
                case PrinterFeatureEnum.StartPrinting:
                case PrinterFeatureEnum.StopPrinting:
                case PrinterFeatureEnum.RepeatPrinting:
                case PrinterFeatureEnum.ResetInkLevel:
                case PrinterFeatureEnum.ResetProductCounter:
                case PrinterFeatureEnum.Purge:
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
                case PrinterFeatureEnum.RepeatTrigger:
                case PrinterFeatureEnum.DataMatrixMirror:
                case PrinterFeatureEnum.SetNameAndBuildMessage:
                case PrinterFeatureEnum.EnablePortChange:
                case PrinterFeatureEnum.DBServer:
                case PrinterFeatureEnum.PeakEncoderSpeed:
                case PrinterFeatureEnum.StaticIP:
                case PrinterFeatureEnum.CustomDateTime:
                case PrinterFeatureEnum.CharLineSpace:
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.DynamicTextRotation:
                case PrinterFeatureEnum.PrintACK:
                    bRet = true;
                    break;
                // When skipVersionCheck is true, the || short-circuits and the installed version
                // is never read.
                case PrinterFeatureEnum.HoldDatetime:
                    // Thresholds carry a leading 62, but the major part is skipped, so only 2.20
                    // and 2.22 are compared.
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("62.2.20");
                    break;
                // ShareCounters needs a higher minor build than HoldDatetime. For example,
                // firmware "62.2.21" compares as 2.21: that passes the 2.20 threshold for
                // HoldDatetime but falls below 2.22 here, so this returns false unless
                // skipVersionCheck is set.
                case PrinterFeatureEnum.ShareCounters:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("62.2.22");
                    break;
                // This includes ChangeLanguage and GetLanguageList, which return false whatever
                // the firmware version or skipVersionCheck.
                default:
                    bRet = false;
                    break;
            }
            return bRet;
        }
    }
}

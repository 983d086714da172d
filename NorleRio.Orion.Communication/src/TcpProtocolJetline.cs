/*
 * Describes the Jetline printer protocol on top of TcpProtocolBase. It has a smaller feature table
 * gated against 3.2.x software versions and a preview image name that depends on the version.
 * Unlike TcpProtocolCoPilot, it leaves command parameter formatting and alarm parsing to the base
 * class.
 */
using System.Runtime.ExceptionServices;

namespace NorleRio.Orion.Communication
{
    public class TcpProtocolJetline : TcpProtocolBase
    {
        #region Public methods


        public TcpProtocolJetline()
            : base()
        {
        }

        /// <summary>
        /// Static, like the other protocol classes' ProtocolName, so it is read through the type
        /// name rather than through an instance.
        /// </summary>
        static public string ProtocolName
        {
            get
            {
                return "Jetline";
            }
        }

        /// <summary>
        /// On software reported below 3.2.10, the preview is the fixed name dynamic.bmp appended
        /// directly to PREVIEW_IMAGE_FOLDER. From 3.2.10 on, the base class chooses the name.
        /// </summary>
        public override string GetPreviewImageFileName()
        {
            if (IsSoftwareVersionLessThan_SkipMajor("3.2.10"))
                return PREVIEW_IMAGE_FOLDER + "dynamic.bmp";
            else
                return base.GetPreviewImageFileName();
        }

        /// <summary>
        /// Answers whether a Jetline printer supports a feature. Anything without a case, such as
        /// InkSystemConfiguration or most options in the CoPilot table, falls to default and is
        /// false. StartStopOperatorMode, SetNameAndBuildMessage, ChangeLanguage and GetLanguageList
        /// always check the version. The remaining gated cases are true outright when
        /// skipVersionCheck is set.
        /// </summary>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            bool ret;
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
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.DynamicTextRotation:
                case PrinterFeatureEnum.PrintACK:
                    ret = true;
                    break;
                case PrinterFeatureEnum.StartStopOperatorMode:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("3.2.6");
                    break;
                case PrinterFeatureEnum.SetNameAndBuildMessage:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("3.2.10");
                    break;
                case PrinterFeatureEnum.ChangeLanguage:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("3.2.22");
                    break;
                case PrinterFeatureEnum.GetLanguageList:
                    ret = !IsSoftwareVersionLessThan_SkipMajor("3.2.23");
                    break;
                case PrinterFeatureEnum.RepeatPrinting:
                case PrinterFeatureEnum.XHits:
                case PrinterFeatureEnum.ContinuousLineMode:
                case PrinterFeatureEnum.RepeatTrigger:
                    // Four features share the 3.2.6 threshold. StartStopOperatorMode uses the same
                    // threshold but without the skip option.
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("3.2.6");
                    break;
                case PrinterFeatureEnum.HoldDatetime:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("3.2.20");
                    break;
                case PrinterFeatureEnum.ShareCounters:
                    ret = skipVersionCheck || !IsSoftwareVersionLessThan_SkipMajor("3.2.22");
                    break;

                default:
                    ret = false;
                    break;
            }
            return ret;
        }

        #endregion
    }
}

/*
 * Describes one printer protocol variant to the shared TCP layer: a fixed name, which printer
 * features it reports as available, and a rewrite of the parameters for two counter commands.
 * IsFeatureSupported and GenerateInputCommandParameters both consult the printer's software
 * version through the inherited version test, so their answers depend on the version the base
 * object holds when they are called. Parameters for every other command go to the base
 * implementation unchanged.
 */
namespace NorleRio.Orion.Communication
{
    using System.Security.Cryptography;
    using System.Text;

    public class TcpProtocolCoPilotDOD : TcpProtocolBase
    {
        public TcpProtocolCoPilotDOD()
        {
        }

        public static string ProtocolName
        {
            get
            {
                return "CoPilotDOD";
            }
        }

        /// <summary>
        /// One switch maps each feature to an answer. The first group is always supported, and the
        /// version-gated features are supported when IsSoftwareVersionLessThan_SkipMajor does not
        /// report the printer as older than the given string. Any feature not named falls to
        /// default and returns false.
        /// </summary>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            // This initial true never survives, because every path through the switch assigns
            // bRet.
            bool bRet = true;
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
                case PrinterFeatureEnum.Purge:
                case PrinterFeatureEnum.PreBuild:
                case PrinterFeatureEnum.XHits:
                case PrinterFeatureEnum.PrintheadInversePrint:
                case PrinterFeatureEnum.PrintheadInvertPrint:
                case PrinterFeatureEnum.ContinuousLineMode:
                case PrinterFeatureEnum.EmbedElement:
                case PrinterFeatureEnum.EmbedElementToBarcodeLowLevel:
                case PrinterFeatureEnum.ElementInversePrint:
                case PrinterFeatureEnum.ElementInvertPrint:
                case PrinterFeatureEnum.InkSystemConfiguration:
                case PrinterFeatureEnum.StartStopOperatorMode:
                case PrinterFeatureEnum.RepeatTrigger:
                case PrinterFeatureEnum.DataMatrixMirror:
                case PrinterFeatureEnum.SetNameAndBuildMessage:
                case PrinterFeatureEnum.EnablePortChange:
                case PrinterFeatureEnum.DBServer:
                case PrinterFeatureEnum.CustomKeyboard:
                case PrinterFeatureEnum.PeakEncoderSpeed:
                case PrinterFeatureEnum.StaticIP:
                case PrinterFeatureEnum.CustomDateTime:
                case PrinterFeatureEnum.CharLineSpace:
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.DynamicTextRotation:
                case PrinterFeatureEnum.PrintACK:
                    bRet = true;
                    break;
                case PrinterFeatureEnum.HoldDatetime:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("13.2.20");
                    break;
                case PrinterFeatureEnum.ShareCounters:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("13.2.22");
                    break;
                // ChangeLanguage and GetLanguageList have no skipVersionCheck bypass, so they
                // always depend on the version even when the caller asks to skip the check.
                case PrinterFeatureEnum.ChangeLanguage:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("13.2.22");
                    break;
                case PrinterFeatureEnum.GetLanguageList:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("13.2.23");
                    break;
                default:
                    bRet = false;
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Builds the parameter text for the two counter commands here and hands every other
        /// command to the base. For both commands, parameters[0] is a 1-based counter number that
        /// is sent 0-based when the version test against "2.1.8" does not report an older printer.
        /// The return value is the builder's whole content, including anything already appended
        /// before the call.
        /// </summary>
        protected override string GenerateInputCommandParameters(StringBuilder commandStringBuilder, TcpCommandSpec spec, string[] parameters)
        {
            string outStr = string.Empty;
            // int.TryParse always overwrites this 1. When parameters[0] is not a number or is
            // null, it becomes 0, and the decrement then turns it into -1.
            int counterIndex = 1;
            // convert array index, start from 0
            if (spec.Command == TcpCommandEnum.GetActiveCounters)
            {
                int.TryParse(parameters[0], out counterIndex);
                if (!this.IsSoftwareVersionLessThan_SkipMajor("2.1.8"))
                {
                    counterIndex--;
                }
                // Example: parameters[0] = "3" appends "2" on a printer not older than "2.1.8",
                // and appends "3" on an older one.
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
                // The counter number moves to the end, so ["2", "A", "B"] produces "A B 1" after
                // the decrement. parameters needs at least three entries, or the indexing throws.
                outStr = string.Format("{0} {1} {2}", parameters[1], parameters[2], counterIndex.ToString());
                commandStringBuilder.Append(outStr);
                return commandStringBuilder.ToString();
            }
            else
            {
                return base.GenerateInputCommandParameters(commandStringBuilder, spec, parameters);
            }
        }
    }
}

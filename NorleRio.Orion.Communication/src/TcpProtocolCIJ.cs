/*
 * Implements the CIJ variant of the TCP printer protocol on top of TcpProtocolBase.
 * MapToInternalCommand swaps the generic alarm commands for CIJ-specific codes, which are the
 * codes GenerateInputCommandParameters and ParseCommandOutputData handle. Those two methods build
 * the outgoing parameter text and turn the trimmed reply into a result status plus results[0], and
 * both fall back to the base class for commands they don't list. IsFeatureSupported gates features
 * by software version thresholds. ParseAlarmData post-processes base alarm parsing to flag alarms
 * that need confirmation. Static helpers expose the protocol name and a localized list of print
 * modes.
 */
using System;
using System.Text;
using System.Collections.Generic;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Communication
{
    public class TcpProtocolCIJ : TcpProtocolBase
    {
        // Static
        public static string ProtocolName
        {
            get
            {
                // Constant name; the same text appears literally in the resource key prefixes
                // below, which do not read this property.
                return "CIJ";
            }
        }
        /// <summary>
        /// Pairs a numeric print mode with its display text; the setters are private, so the
        /// constructor fixes both values.
        /// </summary>
        public class PrintModeData
        {
            public PrintModeData(int mode, string desc)
            {
                this.Mode = mode;
                this.Description = desc;
            }
            public int Mode { get; private set; }
            public string Description { get; private set; }
            /// <summary>
            /// Returns only the description, so anything that formats an item through ToString
            /// shows the localized text rather than the mode number.
            /// </summary>
            public override string ToString()
            {
                return this.Description;
            }
        }
        /// <summary>
        /// Builds a new list on every call, in the fixed order AutoPrinting, Photocell, Encoder,
        /// PhotocellRepeat, each with text looked up under a PRINTMODE_CIJ_ resource key; the Mode
        /// values are the enum's ints 0, 1, 2 and 5.
        /// </summary>
        public static IList<PrintModeData> GetPrintModeList()
        {
            List<PrintModeData> result = new List<PrintModeData>();
            result.Add(new PrintModeData((int)CIJPrintModeEnum.AutoPrinting, ThisUtils.GetResourceString("PRINTMODE_CIJ_AUTOPRINTING")));
            result.Add(new PrintModeData((int)CIJPrintModeEnum.Photocell, ThisUtils.GetResourceString("PRINTMODE_CIJ_PHOTOCELL")));
            result.Add(new PrintModeData((int)CIJPrintModeEnum.Encoder, ThisUtils.GetResourceString("PRINTMODE_CIJ_ENCODER")));
            result.Add(new PrintModeData((int)CIJPrintModeEnum.PhotocellRepeat, ThisUtils.GetResourceString("PRINTMODE_CIJ_PHOTOCELLREPEAT")));
            return result;
        }

        /// <summary>
        /// Values are explicit and not contiguous: PhotocellRepeat is 5 and nothing uses 3 or 4, so
        /// renumbering would change the Mode ints handed out by GetPrintModeList.
        /// </summary>
        public enum CIJPrintModeEnum
        {
            AutoPrinting = 0,
            Photocell = 1,
            Encoder = 2,
            PhotocellRepeat = 5,
        }

        public TcpProtocolCIJ()
            : base()
        {
        }

        /// <summary>
        /// Answers each feature with one of three rules: always true, always false, or a software
        /// version threshold. For some thresholds skipVersionCheck short-circuits to true. For
        /// DBServer, InkValveOnOff, CheckPressureState, CheckPrintheadHeaterState, ClearAlarmData,
        /// NonResetProductionCounter, PrintACK and CIJNewA9Feature the version is checked
        /// regardless of that flag. Any feature not listed falls to the default case and is
        /// reported unsupported.
        /// </summary>
        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            bool result = true;
            switch (feature)
            {
                case PrinterFeatureEnum.UserData:
                case PrinterFeatureEnum.CounterRecall:
                case PrinterFeatureEnum.StartPrinting:
                case PrinterFeatureEnum.StopPrinting:
                case PrinterFeatureEnum.ResetInkLevel:
                case PrinterFeatureEnum.ResetProductCounter:
                case PrinterFeatureEnum.ContinuousLineMode:
                case PrinterFeatureEnum.SetNameAndBuildMessage:
                    result = true;
                    break;
                case PrinterFeatureEnum.DatabaseField:
                    result = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.70");
                    break;
                case PrinterFeatureEnum.DBServer:
                    result = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.70");
                    break;
                case PrinterFeatureEnum.AutoData:
                    result = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.5.1");
                    break;
                case PrinterFeatureEnum.EnablePortChange:
                    // Explicitly unsupported, the same outcome as the default case.
                    result = false;
                    break;
                case PrinterFeatureEnum.CustomDateTime:
                case PrinterFeatureEnum.MonthOffset:
                    result = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.6.1");
                    break;
                case PrinterFeatureEnum.InkValveOnOff:
                    result = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.12");
                    break;
                case PrinterFeatureEnum.CheckPressureState:
                    result = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.2.74");
                    break;
                case PrinterFeatureEnum.CheckPrintheadHeaterState:
                    result = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.7.8");
                    break;
                case PrinterFeatureEnum.ClearAlarmData:
                    result = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.70");
                    break;
                case PrinterFeatureEnum.NativeAPBarcode:
                case PrinterFeatureEnum.EmbedElementToBarcodeLowLevel:
                    result = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.6.73");
                    break;
                case PrinterFeatureEnum.HoldDatetime:
                case PrinterFeatureEnum.RasterMode:
                case PrinterFeatureEnum.AlarmLog:
                case PrinterFeatureEnum.FastUpdateProductionCounter:
                case PrinterFeatureEnum.GetAlarmData:
                    result = true;
                    break;
                case PrinterFeatureEnum.NonResetProductionCounter:
                    result = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.73");
                    break;
                case PrinterFeatureEnum.PrintACK:
                    result = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.5.20");
                    break;
                case PrinterFeatureEnum.PrinterMoreSettings:
                    result = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.70");
                    break;
                case PrinterFeatureEnum.ResetCounterByShift:
                    result = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.76");
                    break;
                case PrinterFeatureEnum.CIJNewA9Feature:
                    result = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.7.13");
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Only GetAlarmData and ClearAlarmData are rewritten, to their CIJ-specific codes, which
        /// are the codes this class's parameter generation and output parsing handle; every other
        /// command passes through unchanged.
        /// </summary>
        public override TcpCommandEnum MapToInternalCommand(TcpCommandEnum originalCommand)
        {
            if (originalCommand == TcpCommandEnum.GetAlarmData)
            {
                return TcpCommandEnum.CIJGetAlarmData;
            }
            else if (originalCommand == TcpCommandEnum.ClearAlarmData)
            {
                return TcpCommandEnum.CIJClearAlarmData;
            }
            else
            {
                return originalCommand;
            }
        }
        /// <summary>
        /// For the listed CIJ commands whose spec declares at least one parameter, appends
        /// parameters[0] as-is to the builder and returns the whole built string; further entries
        /// in parameters are not used. Other commands, and any command whose spec declares no
        /// parameters, go to the base implementation. For the listed commands, parameters must hold
        /// at least one element or the indexing fails.
        /// </summary>
        protected override string GenerateInputCommandParameters(StringBuilder commandStringBuilder, TcpCommandSpec spec, string[] parameters)
        {
            if (spec.ParameterCount > 0)
            {
                switch (spec.Command)
                {
                    case TcpCommandEnum.CIJSetPrintParams:
                    case TcpCommandEnum.CIJSetSystemParams:
                    case TcpCommandEnum.CIJSetAlarmParams:
                    case TcpCommandEnum.CIJInkOperation:
                    case TcpCommandEnum.CIJClearAlarmData:
                    case TcpCommandEnum.CIJViscosityAdjust:
                    case TcpCommandEnum.CIJDeviceDiagnostic:
                    case TcpCommandEnum.CIJCleanForLongTermShutOff:
                    case TcpCommandEnum.CIJCleanForShortTermShutOff:
                    case TcpCommandEnum.CIJInkValueOnOff:
                        commandStringBuilder.Append(parameters[0]);
                        return commandStringBuilder.ToString();
                    default:
                        break;
                }
            }
            return base.GenerateInputCommandParameters(commandStringBuilder, spec, parameters);
        }
        /// <summary>
        /// Sets resultType, and usually results[0], from the raw reply, grouped by command; results
        /// must already have at least one slot. Several groups trim the reply, take the text after
        /// a delimiter and re-render it as an integer, with -1 from StringToInt32 standing for
        /// failure. Commands not listed are parsed by the base class.
        /// </summary>
        protected override void ParseCommandOutputData(TcpCommandSpec spec, string[] inputParameters, string output, ref TcpFtpCommandResultEnum resultType, ref string[] results)
        {
            int intValue;
            switch (spec.Command)
            {
                case TcpCommandEnum.CIJGetPrintParams:
                case TcpCommandEnum.CIJSetPrintParams:
                case TcpCommandEnum.CIJGetSystemParams:
                case TcpCommandEnum.CIJSetSystemParams:
                case TcpCommandEnum.CIJGetAlarmParams:
                case TcpCommandEnum.CIJSetAlarmParams:
                case TcpCommandEnum.CIJGetStatusData:
                case TcpCommandEnum.CIJGetAlarmData:
                case TcpCommandEnum.CIJClearAlarmData:
                case TcpCommandEnum.CIJGetVersion:
                case TcpCommandEnum.CIJGetChipInfo:
                    output = output.Trim();
                    // Failure is the default, so a reply with no space, or a single word, stays
                    // Failure and leaves results[0] untouched.
                    resultType = TcpFtpCommandResultEnum.Failure;
                    int index = output.IndexOf(" ", StringComparison.OrdinalIgnoreCase);
                    if (index > 0)
                    {
                        // Example: reply "CMD a,b" gives results[0] "a,b" and Success; "CMD Error
                        // 3" gives "Error 3" and Failure, though results[0] is still set.
                        results[0] = output.Substring(index + 1).Trim();
                        if (!results[0].StartsWith("Error", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                case TcpCommandEnum.CIJGetRFIDChipMode:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Success;
                    // If the reply has no '=', IndexOf returns -1 and Substring(0) takes the whole
                    // trimmed reply, which then goes to the integer parse as is.
                    results[0] = output.Substring(output.IndexOf("=") + 1);
                    // -1 is the fallback, so a reply value that really is -1 is also reported as
                    // Failure; a parsed value is re-rendered, e.g. "=07" becomes "7" when it
                    // parses as 7.
                    intValue = GeneralUtility.StringToInt32(results[0], -1);
                    if (intValue != -1)
                    {
                        results[0] = intValue.ToString();
                    }
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CIJInkOperation:
                    output = output.Trim();
                    // Success only when the reply ends with Initiated; every other ending, Error
                    // included, is Failure, and results is not written for this command.
                    if (output.EndsWith("Initiated", StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Success;
                    else if (output.EndsWith("Error", StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Failure;
                    else
                        resultType = TcpFtpCommandResultEnum.Failure;
                    break;
                case TcpCommandEnum.CIJDeviceDiagnostic:
                    output = output.Trim();
                    if (output.EndsWith("Error", StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Failure;
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Success;
                        // Takes the last space-separated word; with no space, LastIndexOf returns
                        // -1 and the whole reply is parsed. Example: "DIAG 12" gives "12" and
                        // Success.
                        results[0] = output.Substring(output.LastIndexOf(" ") + 1);
                        intValue = GeneralUtility.StringToInt32(results[0], -1);
                        if (intValue != -1)
                        {
                            results[0] = intValue.ToString();
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;
                case TcpCommandEnum.CIJInkOperationStatus:
                case TcpCommandEnum.CIJInkJettingStatus:
                case TcpCommandEnum.CIJViscosityAdjust:
                case TcpCommandEnum.CIJCleanForLongTermShutOff:
                case TcpCommandEnum.CIJCleanForShortTermShutOff:
                    output = output.Trim();
                    if (output.EndsWith("Error", StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Failure;
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Success;
                        // Same rule as the diagnostic case: an Error suffix fails, otherwise the
                        // last word must parse to an integer other than -1.
                        results[0] = output.Substring(output.LastIndexOf(" ") + 1);
                        intValue = GeneralUtility.StringToInt32(results[0], -1);
                        if (intValue != -1)
                        {
                            results[0] = intValue.ToString();
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;
                case TcpCommandEnum.CIJSolventSupplement:
                case TcpCommandEnum.CIJEmtpyTubeStart:
                case TcpCommandEnum.CIJEmtpyTubeStop:
                    output = output.Trim();
                    // These commands expect the device to echo the command text; any other reply
                    // is Unknown rather than Failure, and results is not written.
                    if (output.Equals(spec.CommandString.Trim(), StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Success;
                    else
                        resultType = TcpFtpCommandResultEnum.Unknown;
                    break;
                case TcpCommandEnum.CIJGetPressureState:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Success;
                    // Same '=' split and integer check as the RFID chip mode case.
                    results[0] = output.Substring(output.IndexOf("=") + 1);
                    intValue = GeneralUtility.StringToInt32(results[0], -1);
                    if (intValue != -1)
                    {
                        results[0] = intValue.ToString();
                    }
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CIJGetPrintheadHeaterState:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Success;
                    // Uses the first space, unlike the diagnostic group which uses the last, so "A
                    // B 3" yields "B 3" here rather than "3".
                    results[0] = output.Substring(output.IndexOf(" ") + 1);
                    intValue = GeneralUtility.StringToInt32(results[0], -1);
                    if (intValue != -1)
                    {
                        results[0] = intValue.ToString();
                    }
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CIJCancelPrintheadHeating:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Success;
                    results[0] = output.Substring(output.IndexOf(" ") + 1);
                    // Success only if the text after the first space is CANCELED, compared
                    // ignoring case with the invariant culture; results[0] keeps that text either
                    // way.
                    if (!results[0].Equals("CANCELED", StringComparison.InvariantCultureIgnoreCase))
                    {
                        resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CIJInkValueOnOff:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Failure;
                    // index was declared in the first case section; switch sections share one
                    // scope, so it is reassigned here rather than redeclared.
                    index = output.IndexOf(" ", StringComparison.OrdinalIgnoreCase);
                    if (index > 0)
                    {
                        results[0] = output.Substring(index + 1).Trim();
                        // Same split as the first group, but Success needs the exact word OK
                        // rather than just the absence of an Error prefix.
                        if (results[0].Equals("OK", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                default:
                    base.ParseCommandOutputData(spec, inputParameters, output, ref resultType, ref results);
                    break;
            }
        }

        /// <summary>
        /// Builds the key by upper-casing propId with the invariant culture, e.g. "viscometer"
        /// gives ALARMLOG_CIJ_VISCOMETER; a null propId throws before any lookup.
        /// </summary>
        public override string GetAlarmLogString(string propId)
        {
            return ThisUtils.GetResourceString("ALARMLOG_CIJ_" + propId.ToUpperInvariant());
        }

        /// <summary>
        /// Delegates to the static base parser with CIJ key prefixes, then changes the returned
        /// items in place and returns the same array.
        /// </summary>
        public override AlarmLogItemData[] ParseAlarmData(string alarmData)
        {
            AlarmLogItemData[] alarms = TcpProtocolBase.ParseAlarmData(alarmData, "ALARMLOG_CIJ_", "ALARMLOG_NAME_CIJ_");
            string id;
            int code;
            foreach (AlarmLogItemData alarm in alarms)
            {
                id = alarm.Id.ToUpperInvariant();
                // Only parameter 0 is read as the alarm code for these rules.
                code = alarm.GetIntParameter(0);
                if (id == "INKSYSTEMFAULT" && code == 2)
                {
                    alarm.NeedConfirmOnFix = true;
                }
                else if (id == "VISCOMETER" && code == 2)
                {
                    if (this.IsSoftwareVersionGreaterThan_SkipMajor("10.1.6.66"))
                    {
                        alarm.NeedConfirmOnFix = true;
                    }
                }
            }
            return alarms;
        }
    }
}

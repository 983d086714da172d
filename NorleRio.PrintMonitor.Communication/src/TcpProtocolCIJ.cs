/*
 * Adapts the shared TCP protocol layer to CIJ printers, with each command's reply read in its own
 * format. MapToInternalCommand first renames the generic alarm commands to CIJ-specific ones.
 * GenerateInputCommandParameters then writes their arguments, and ParseCommandOutputData turns the
 * printer's reply text into a result type plus a value in results[0]. Feature availability depends
 * on the printer software version held by the base object, and that version also affects how
 * parsed alarm log items are flagged. A print mode enum and a matching list of mode/label pairs
 * give callers the four mode numbers.
 */
namespace NorleRio.PrintMonitor.Communication
{
    using System;
    using System.Collections.Generic;
    using NorleRio.PrintMonitor.Utility;

    public class TcpProtocolCIJ : TcpProtocolBase
    {
        /// <summary>
        /// The mode numbers are not contiguous, because 3 and 4 are absent. GetPrintModeList
        /// repeats these same four numbers as literals.
        /// </summary>
        public enum CIJPrintModeEnum
        {
            AutoPrinting = 0,
            Photocell = 1,
            Encoder = 2,
            PhotocellRepeat = 5,
        }

        public TcpProtocolCIJ()
        {
        }

        public static string ProtocolName
        {
            get
            {
                return "CIJ";
            }
        }

        /// <summary>
        /// Builds a new list on every call, in ascending mode order, with labels read from
        /// resources at call time. The numbers are literals, so they must be kept in step with
        /// CIJPrintModeEnum by hand.
        /// </summary>
        public static IList<PrintModeData> GetPrintModeList()
        {
            List<PrintModeData> printModeList = new List<PrintModeData>();
            printModeList.Add(new PrintModeData(0, ThisUtils.GetResourceString("PRINTMODE_CIJ_AUTOPRINTING")));
            printModeList.Add(new PrintModeData(1, ThisUtils.GetResourceString("PRINTMODE_CIJ_PHOTOCELL")));
            printModeList.Add(new PrintModeData(2, ThisUtils.GetResourceString("PRINTMODE_CIJ_ENCODER")));
            printModeList.Add(new PrintModeData(5, ThisUtils.GetResourceString("PRINTMODE_CIJ_PHOTOCELLREPEAT")));
            return printModeList;
        }

        /// <summary>
        /// Immutable pair of mode number and label: the setters are private, and only the
        /// constructor assigns them.
        /// </summary>
        public class PrintModeData
        {
            private int _Mode;
            private string _Description;

            public PrintModeData(int mode, string desc)
            {
                this.Mode = mode;
                this.Description = desc;
            }

            public int Mode
            {
                get { return _Mode; }
                private set { _Mode = value; }
            }

            public string Description
            {
                get { return _Description; }
                private set { _Description = value; }
            }

            /// <summary>
            /// Returns the label, so anything that formats the object as text shows the description
            /// rather than the type name.
            /// </summary>
            public override string ToString()
            {
                return this.Description;
            }
        }

        public override bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            // Overwritten on every path through the switch.
            bool bRet = true;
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
                    bRet = true;
                    break;
                case PrinterFeatureEnum.DatabaseField:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.70");
                    break;
                case PrinterFeatureEnum.AutoData:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.5.1");
                    break;
                case PrinterFeatureEnum.EmbedElementToBarcodeLowLevel:
                case PrinterFeatureEnum.NativeAPBarcode:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.6.73");
                    break;
                case PrinterFeatureEnum.DBServer:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.70");
                    break;
                case PrinterFeatureEnum.InkValveOnOff:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.12");
                    break;
                case PrinterFeatureEnum.CheckPressureState:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.2.74");
                    break;
                case PrinterFeatureEnum.HoldDatetime:
                case PrinterFeatureEnum.RasterMode:
                case PrinterFeatureEnum.GetAlarmData:
                case PrinterFeatureEnum.AlarmLog:
                case PrinterFeatureEnum.FastUpdateProductionCounter:
                    bRet = true;
                    break;
                case PrinterFeatureEnum.ClearAlarmData:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.70");
                    break;
                case PrinterFeatureEnum.NonResetProductionCounter:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.73");
                    break;
                case PrinterFeatureEnum.PrintACK:
                    bRet = !this.IsSoftwareVersionLessThan_SkipMajor("10.1.5.20");
                    break;
                case PrinterFeatureEnum.PrinterMoreSettings:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.70");
                    break;
                case PrinterFeatureEnum.ResetCounterByShift:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.3.76");
                    break;
                case PrinterFeatureEnum.MonthOffset:
                case PrinterFeatureEnum.CustomDateTime:
                    bRet = skipVersionCheck || !this.IsSoftwareVersionLessThan_SkipMajor("10.1.6.1");
                    break;
                case PrinterFeatureEnum.RepeatPrinting:
                case PrinterFeatureEnum.Purge:
                case PrinterFeatureEnum.Fill:
                case PrinterFeatureEnum.PreBuild:
                case PrinterFeatureEnum.AllowPrintWithoutAutoData:
                case PrinterFeatureEnum.XHits:
                case PrinterFeatureEnum.EnablePrint:
                case PrinterFeatureEnum.PrintheadInversePrint:
                case PrinterFeatureEnum.PrintheadInvertPrint:
                case PrinterFeatureEnum.EmbedElement:
                case PrinterFeatureEnum.EnablePortChange:
                case PrinterFeatureEnum.CharLineSpace:
                case PrinterFeatureEnum.PointFiveWidthX:
                case PrinterFeatureEnum.StartupPrintDisabled:
                case PrinterFeatureEnum.ScanPrintOptionsSupported:
                case PrinterFeatureEnum.SquidCheck:
                case PrinterFeatureEnum.DynamicTextRotation:
                case PrinterFeatureEnum.DateFormat:
                case PrinterFeatureEnum.MaskFormatText:
                case PrinterFeatureEnum.GS1DatabarExpandedStackedBarcode:
                case PrinterFeatureEnum.OperatorPasscode:
                    bRet = false;
                    break;
                default:
                    bRet = false;
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Swaps the generic alarm read and clear commands for their CIJ counterparts, so the CIJ
        /// cases in GenerateInputCommandParameters and ParseCommandOutputData handle them. Any
        /// other command is returned unchanged.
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
            return originalCommand;
        }

        protected override string GenerateInputCommandParameters(System.Text.StringBuilder commandStringBuilder, TcpCommandSpec spec, string[] parameters)
        {
            // The switch is only consulted when the spec declares parameters. With a
            // ParameterCount of 0, everything goes to the base.
            if (spec.ParameterCount > 0)
            {
                switch (spec.Command)
                {
                    // For these commands, parameters[0] is the whole argument: it is appended
                    // verbatim and any further entries are ignored, so ["3", "x"] appends just
                    // "3". The result is the builder's full text.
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
                    // These break out of the switch and so get the base formatting, the same as
                    // any command not listed.
                    case TcpCommandEnum.CIJGetSystemParams:
                    case TcpCommandEnum.CIJGetAlarmParams:
                    case TcpCommandEnum.CIJSolventSupplement:
                    case TcpCommandEnum.CIJEmtpyTubeStart:
                    case TcpCommandEnum.CIJEmtpyTubeStop:
                        break;
                }
            }
            return base.GenerateInputCommandParameters(commandStringBuilder, spec, parameters);
        }

        /// <summary>
        /// Turns the printer's reply text into resultType and, for most commands, a value in
        /// results[0], so results must be non-null with at least one slot. Every listed branch
        /// trims the reply first. A failing branch leaves results[0] holding whatever it had,
        /// unless it assigned the raw text before deciding. Commands not listed go to the base
        /// parser.
        /// </summary>
        protected override void ParseCommandOutputData(TcpCommandSpec spec, string[] inputParameters, string output, ref TcpFtpCommandResultEnum resultType, ref string[] results)
        {
            int indexOfSpace;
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
                    resultType = TcpFtpCommandResultEnum.Failure;
                    indexOfSpace = output.IndexOf(" ", System.StringComparison.OrdinalIgnoreCase);
                    if (indexOfSpace > 0)
                    {
                        results[0] = output.Substring(indexOfSpace + 1).Trim();
                        if (!results[0].StartsWith("Error", System.StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                case TcpCommandEnum.CIJGetRFIDChipMode:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Success;
                    // The value is the text after the first "="; with no "=", IndexOf gives -1 and
                    // the whole reply is used. A converted value of -1, the same number passed to
                    // the conversion as its second argument, is treated as failure.
                    results[0] = output.Substring(output.IndexOf("=") + 1);
                    int chipMode = GeneralUtility.StringToInt32(results[0], -1);
                    if (chipMode != -1)
                    {
                        results[0] = chipMode.ToString();
                    }
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CIJInkOperation:
                    output = output.Trim();
                    // Succeeds only when the reply ends with "Initiated"; the "Error" branch and
                    // the final else both give Failure. results[0] is never set in this case.
                    if (output.EndsWith("Initiated", System.StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Success;
                    else if (output.EndsWith("Error", System.StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Failure;
                    else
                        resultType = TcpFtpCommandResultEnum.Failure;
                    break;
                case TcpCommandEnum.CIJDeviceDiagnostic:
                    output = output.Trim();
                    // A reply ending in "Error" fails; otherwise the last space-separated token
                    // must be an integer. For example, "DIAG 1 7" gives results[0] "7", and with
                    // no space LastIndexOf returns -1 so the whole reply is parsed. If the parse
                    // fails, results[0] keeps the raw token.
                    if (output.EndsWith("Error", System.StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Failure;
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Success;
                        results[0] = output.Substring(output.LastIndexOf(" ") + 1);
                        int diagnosticResult;
                        if (int.TryParse(results[0], out diagnosticResult))
                        {
                            results[0] = diagnosticResult.ToString();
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
                    // Uses the same last-token rule as CIJDeviceDiagnostic. Passing the token
                    // through int.TryParse and ToString normalizes it, so "+05" becomes "5".
                    output = output.Trim();
                    if (output.EndsWith("Error", System.StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Failure;
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Success;
                        results[0] = output.Substring(output.LastIndexOf(" ") + 1);
                        int statusValue;
                        if (int.TryParse(results[0], out statusValue))
                        {
                            results[0] = statusValue.ToString();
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
                    // These succeed only when the printer echoes the command string back exactly,
                    // trimmed and with case ignored. Any other reply gives Unknown rather than
                    // Failure, and results[0] is left alone.
                    if (output.Equals(spec.CommandString.Trim(), System.StringComparison.OrdinalIgnoreCase))
                        resultType = TcpFtpCommandResultEnum.Success;
                    else
                        resultType = TcpFtpCommandResultEnum.Unknown;
                    break;
                case TcpCommandEnum.CIJGetPressureState:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Success;
                    // The value is the text after the first "=", or the whole reply if there is
                    // none, so "PRESSURE=2" yields "2". A non-integer leaves the raw text in
                    // results[0] with Failure.
                    results[0] = output.Substring(output.IndexOf("=") + 1);
                    int pressureState;
                    if (int.TryParse(results[0], out pressureState))
                    {
                        results[0] = pressureState.ToString();
                    }
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CIJGetPrintheadHeaterState:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Success;
                    // Same as the pressure case, but the reply is split at the first space instead
                    // of at "=".
                    results[0] = output.Substring(output.IndexOf(" ") + 1);
                    int heaterState;
                    if (int.TryParse(results[0], out heaterState))
                    {
                        results[0] = heaterState.ToString();
                    }
                    else
                    {
                        resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CIJCancelPrintheadHeating:
                    output = output.Trim();
                    resultType = TcpFtpCommandResultEnum.Success;
                    // Succeeds only when the text after the first space is "CANCELED", compared
                    // ignoring case. On failure, results[0] still holds that text.
                    results[0] = output.Substring(output.IndexOf(" ") + 1);
                    if (!results[0].Equals("CANCELED", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CIJInkValueOnOff:
                    output = output.Trim();
                    // Splits at the first space like the first group, but requires exactly "OK"
                    // rather than merely not starting with "Error".
                    resultType = TcpFtpCommandResultEnum.Failure;
                    indexOfSpace = output.IndexOf(" ", System.StringComparison.OrdinalIgnoreCase);
                    if (indexOfSpace > 0)
                    {
                        results[0] = output.Substring(indexOfSpace + 1).Trim();
                        if (results[0].Equals("OK", System.StringComparison.OrdinalIgnoreCase))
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

        public override string GetAlarmLogString(string propId)
        {
            // Builds the resource key from a fixed prefix and the upper-cased id, so "Viscometer"
            // looks up "ALARMLOG_CIJ_VISCOMETER". A null propId throws NullReferenceException.
            return ThisUtils.GetResourceString("ALARMLOG_CIJ_" + propId.ToUpperInvariant());
        }

        /// <summary>
        /// Parses the alarm text with the CIJ resource prefixes through the shared overload, then
        /// marks some items as needing confirmation when fixed. The items are changed in place, and
        /// the same array is returned.
        /// </summary>
        public override AlarmLogItemData[] ParseAlarmData(string alarmData)
        {
            AlarmLogItemData[] alarmLogItemDataArray = ParseAlarmData(alarmData, "ALARMLOG_CIJ_", "ALARMLOG_NAME_CIJ_");
            foreach (AlarmLogItemData item in alarmLogItemDataArray)
            {
                string id = item.Id.ToUpperInvariant();
                int param0 = item.GetIntParameter(0);
                // Ids are compared upper-cased, so the check ignores the case of the parsed id. An
                // ink system fault whose first parameter is 2 is flagged on every version.
                if (id == "INKSYSTEMFAULT" && param0 == 2)
                {
                    item.NeedConfirmOnFix = true;
                }
                else if (id == "VISCOMETER" && param0 == 2)
                {
                    if (this.IsSoftwareVersionGreaterThan_SkipMajor("10.1.6.66"))
                    {
                        item.NeedConfirmOnFix = true;
                    }
                }
            }
            return alarmLogItemDataArray;
        }
    }
}

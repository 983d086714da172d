/*
 * Holds the key names and value tables for a printer's configuration sections, plus static
 * routines that keep those sections consistent. Normalizing a section builds a default property
 * list for the printer's product and printhead count, then drops keys not in that list and adds
 * the missing ones. Validating normalizes first, snapshots the section, resets values outside
 * their allowed range or list, and reports whether those resets changed anything. A validator
 * class is picked from the product id. Other helpers convert between DPI and encoder divider,
 * recognise embedded SYSID and PROD placeholders, and merge two configuration files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public class PrinterConfigurationHelper
    {

        #region Constants

        /// <summary>
        /// GetPrintheadPropertyName appends this to a base key with the 1-based head index, so the
        /// base spit_delay becomes spit_delay_head2 for the second head.
        /// </summary>
        public const string PrintheadSuffixFormat = "_head{0}";
        /// <summary>
        /// Every default list built below sets this key to 1, so normalization never removes it.
        /// </summary>
        public const string VersionPropertyName = "version";


        // System section
        public const string SerialNumberPropertyName = "serial_number";
        public const string HeadsPropertyName = "heads";

        // Network section
        public const string AddressAssignmentPropertyName = "address_assignment";
        /// <summary>
        /// During network normalization, a blank or whitespace value here, in the subnet mask or in
        /// the gateway is replaced with BlankIpAddressValue.
        /// </summary>
        public const string IpAddressPropertyName = "network_address";
        public const string SubnetMaskPropertyName = "subnet_mask";
        public const string DefaultGatewayPropertyName = "default_gateway";
        public const string TcpPortPropertyName = "tcp_port";
        public const string PrettyNamePropertyName = "pretty_name";

        /// <summary>
        /// Mixed-case key, unlike its neighbours. It defaults to the first IfTypeValues entry and
        /// is not range-checked by the network validator.
        /// </summary>
        public const string IfTypePropertyName = "IfType";
        public const string SSIDPropertyName = "SSID";

        // Printconfiguration section
        public const string CustomKeyboardPropertyName = "custom_keyboard";
        /// <summary>
        /// MergeConfigFile copies these two ink-system keys from the target file one by one, apart
        /// from the three whole sections it carries over.
        /// </summary>
        public const string InkSystemCombineBagsPropertyName = "combine_bags";
        public const string InkSystemCountDropsPropertyName = "count_drops";
        /// <summary>
        /// The value stored under this key is checked against the SpeedDetection tables, whose
        /// first entry, None, is the default.
        /// </summary>
        public const string SpeedDectionPropertyName = "print_clock_source";
        public const string SpeedPropertyName = "speed";
        public const string EncoderTimeoutPropertyName = "encoder_timeout";
        public const string EncoderDividerPropertyName = "encoder_divider";
        public const string EncoderResolutionPropertyName = "encoder_resolution";
        public const string TrackEncoderDirectionPropertyName = "track_encoder_direction";
        public const string EncoderRotationDirectionPropertyName = "encoder_rotation_direction";
        public const string DotSizePropertyName = "dot_size";
        public const string CharacterWidthPropertyName = "character_width";
        public const string StartupPrintDisabledPropertyName = "startup_print_disabled";
        public const string ScanPartialMatchPropertyName = "scan_partial_match";
        public const string ScanFailPropertyName = "scan_fail";
        public const string USBDisablePropertyName = "usb_disable";
        public const string LedLightProfilePropertyName = "led_light_profile";

        /// <summary>
        /// The CoPilot printhead defaults set these once per configuration, not per head, with a
        /// default of 0.
        /// </summary>
        public const string VerticalSpacePropertyName = "doublemax_vertical";
        public const string HorizontalSpacePropertyName = "doublemax_horizontal";

        /// <summary>
        /// Keys ending in Base are never stored as they are. GetPrintheadPropertyName adds the
        /// _headN suffix, giving one key per printhead.
        /// </summary>
        public const string DistanceToTriggerPropertyNameBase = "distance_to_trigger";

        public const string ConveyorDirectionPropertyNameBase = "conveyor_direction";


        public const string PrintheadRotationPropertyNameBase = "printhead_rotation";

        public const string SpitModePropertyNameBase = "spit_mode_enable";
        public const string SpitQuantityPropertyNameBase = "spit_quantity";
        public const string SpitPeriodPropertyNameBase = "spit_period";
        public const string SpitDelayPropertyNameBase = "spit_delay";
        public const string SpitTimeoutPropertyNameBase = "spit_timeout";
        public const string SpitTriggerPropertyNameBase = "spit_trigger";

        public const string SupportedFeatures_FilenameLimit = "filename_limit";

        /// <summary>
        /// Only the CoPilot validator defaults the camera keys. Of these, only post-scan delay,
        /// output duration and trigger speed are range-checked.
        /// </summary>
        public const string CameraEnabled = "cognex_enabled";
        public const string CameraName = "cognex_name";
        public const string CameraIPAddress = "cognex_ip_address";
        public const string CameraName2 = "cognex_name2";
        public const string CameraIPAddress2 = "cognex_ip_address2";
        public const string CameraPhotocellDistance = "cognex_photocell_distance";
        public const string CameraTriggerSpeed = "cognex_trigger_speed";
        public const string CameraPostScanDelay = "cognex_post_scan_delay";
        public const string CameraOutputDelay = "cognex_delayed_output_delay";
        public const string CameraOutputDuration = "cognex_delayed_output_duration";
        public const string CameraLightDuration = "cognex_light_duration";
        public const string CPMaxDpi = "copilotmax_dpi";
        public const string ExternalVerificationType = "external_verification_type";
        public const string ExternalVerificationIP = "external_verification_ip_address";
        public const string ExternalVerificationPort = "external_verification_port";
        public const string SquidConnectPrintEnabled = "squidconnect_print_enabled";
        public const string AutoDataRamDisk = "auto_data_ram_disk";


        /// <summary>
        /// Combined with 1 to TotalSysIDs to form sysid_1 to sysid_4, which the CoPilot validator
        /// defaults to empty strings.
        /// </summary>
        public const string SysIDPropertyNameBase = "sysid_";
        /// <summary>
        /// The doubled braces are string.Format escapes, so index 3 yields the placeholder {SYSID
        /// 3}.
        /// </summary>
        public const string SysIDEmbeddedString = "{{SYSID {0}}}";
        /// <summary>
        /// Formats as {SYSID_#2_VALUE} for index 2.
        /// </summary>
        public const string SysIDDefaultValue = "{{SYSID_#{0}_VALUE}}";
        public const int TotalSysIDs = 4;


        // for CIJ
        // Printconfiguration section
        public const string CIJPrintTriggerMode = "print_mode";
        public const string CIJTriggerMode = "trigger_mode";
        public const string CIJPrintDelay = "print_delay";
        public const string CIJPrintDelayMode = "delay_mode";
        public const string CIJPrintsPerTrigger = "prints_per_trigger";
        public const string CIJPrintInterval = "print_interval";
        public const string CIJMeterFactor = "meter_factor";
        /// <summary>
        /// Same key text as EncoderDividerPropertyName, and CIJPrintSpeed matches
        /// SpeedPropertyName, so both name the same entry in the print section.
        /// </summary>
        public const string CIJEncoderDivider = "encoder_divider";
        public const string CIJPrintSpeed = "speed";
        public const string CIJTriggerBoundTime = "trigger_bound_time";
        public const string CIJCharWidth = "char_width";
        public const string CIJCharHeight = "char_height";
        public const string CIJDirection = "direction";
        public const string CIJReverseDirection = "rev_direction";
        public const string CIJReverseCount = "rev_print_count";

        public const int DefaultEncoderResolution = 4000;
        public const int DefaultEncoderWheelSize = 6;

        #endregion


        #region Public methods
        /// <summary>
        /// Divides the fixed constant by the divider and then by the head type's
        /// EncoderDivierFactor, rounding to three decimals. With a factor of 1, divider 13 gives
        /// 2666.667 / 13 = 205.128. The arithmetic is in double, so a divider of 0 yields infinity
        /// instead of throwing.
        /// </summary>
        public static float CalculateDPI(PrintheadTypeModel printheadType, int encoderDivider)
        {
            double dpi = ((double)2666.6666666666665 / (double)encoderDivider / printheadType.EncoderDivierFactor);
            return (float)Math.Round(dpi, 3);
        }

        /// <summary>
        /// Inverse of CalculateDPI, rounded to a whole divider with Math.Round's default
        /// round-half-to-even rule. With a factor of 1, 300 DPI gives 2666.667 / 300 = 8.89, so 9.
        /// Feeding 9 back into CalculateDPI gives 296.296, so a DPI does not survive a round trip
        /// exactly.
        /// </summary>
        public static int CalculateEncoderDivider(PrintheadTypeModel printheadType, double dpi)
        {
            double value = ((double)2666.6666666666665 / dpi / printheadType.EncoderDivierFactor);
            return ((int)Math.Round(value, 0));
        }

        /// <summary>
        /// Returns the four placeholders {SYSID 1} to {SYSID 4}, in index order.
        /// </summary>
        public static List<string> GenerateEmbeddedSysIDStrings()
        {
            List<string> sysIDs = new List<string>();
            for (int index = 1; index <= TotalSysIDs; index++)
            {
                sysIDs.Add(GenerateEmbeddedSysIDString(index));
            }
            return sysIDs;
        }

        /// <summary>
        /// Upper-cases both the data and each placeholder so the search ignores case. Returns true
        /// as soon as any of the four placeholders appears anywhere in data. data must not be null,
        /// because ToUpper is called on it directly.
        /// </summary>
        public static bool IsSysIDEmbedded(string data)
        {
            string upperData = data.ToUpper();
            for (int index = 1; index <= TotalSysIDs; index++)
            {
                if (upperData.Contains(GenerateEmbeddedSysIDString(index).ToUpper())) return true;
            }

            return false;
        }

        public static string GenerateEmbeddedSysIDString(int index)
        {
            return string.Format(SysIDEmbeddedString, index.ToString());
        }

        /// <summary>
        /// True for {PROD} in any case, or for any text that begins with "{SYSID " in any case. The
        /// index and closing brace are not checked, so "{sysid 9" also matches. Null or empty input
        /// gives false.
        /// </summary>
        public static bool IsEmbeddedProdCounterOrSysID(string embeddedId)
        {
            if (!string.IsNullOrEmpty(embeddedId) &&
                (embeddedId.Equals("{PROD}", StringComparison.InvariantCultureIgnoreCase) ||
                 embeddedId.StartsWith("{SYSID ", StringComparison.InvariantCultureIgnoreCase)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Exact match on {PROD}, ignoring case only, so surrounding spaces make the test fail.
        /// </summary>
        public static bool IsEmbeddedProdCounter(string embeddedId)
        {
            if ((!string.IsNullOrEmpty(embeddedId) && embeddedId.Equals("{PROD}", StringComparison.InvariantCultureIgnoreCase)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The same prefix test as the SYSID half of IsEmbeddedProdCounterOrSysID.
        /// </summary>
        public static bool IsEmbeddedSysID(string embeddedId)
        {
            if ((!string.IsNullOrEmpty(embeddedId) && embeddedId.StartsWith("{SYSID ", StringComparison.InvariantCultureIgnoreCase)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Strips every leading "{" and trailing "}", expects the rest to start with "SYSID " in
        /// any case, and parses what follows. "{{SYSID 12}}" gives 12. Null, empty or
        /// missing-prefix input gives -1.
        /// </summary>
        public static int GetSysIDIndex(string embeddedSysID)
        {
            int index = -1;
            if (!string.IsNullOrEmpty(embeddedSysID))
            {
                string s = embeddedSysID;
                // These loops have empty bodies: each pass drops one brace, and the length test
                // stops them on a string made only of braces.
                for (; s.Length > 0 && s.StartsWith("{"); s = s.Substring(1)) ;
                for (; s.Length > 0 && s.EndsWith("}"); s = s.Substring(0, s.Length - 1)) ;
                if (s.StartsWith("SYSID ", StringComparison.InvariantCultureIgnoreCase))
                {
                    // 6 is the length of "SYSID ", including the trailing space.
                    s = s.Substring(6);
                    // TryParse writes 0 to index when it fails, so text such as "{SYSID x}" falls
                    // through to the final return with 0, not -1.
                    if (Int32.TryParse(s, out index))
                    {
                        return index;
                    }
                }
            }
            return index;
        }

        public static string GetDefaultSysIDValue(int index)
        {
            return string.Format(SysIDDefaultValue, index);
        }

        /// <summary>
        /// Builds the merged file from sourceFile and saves it over targetFile. The target's file
        /// specification, network and print configuration sections are passed to source.UpdateItem,
        /// and two ink-system keys are copied singly, so the target keeps those settings while
        /// everything else comes from the source. The method returns true or throws; it never
        /// returns false.
        /// </summary>
        public static bool MergeConfigFile(string sourceFile, string targetFile, PrinterModel printer)
        {
            try
            {
                XmlSetting source = new XmlSetting("section", "prop", "name");
                XmlSetting target = new XmlSetting("section", "prop", "name");
                string[] sections = { PrinterConfigurationModel.FILE_SPECIFICATION_SECTION, PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION, PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION };

                source.Load(sourceFile, true);
                target.Load(targetFile, true);

                foreach (string sectionName in sections)
                {
                    PropertyList section = target.GetItem(sectionName);
                    // A section missing from the target is skipped, leaving the source's version
                    // in the output.
                    if (section != null) { source.UpdateItem(section); }
                }

                PropertyList targetSystemSection = target.GetItem(PrinterConfigurationModel.INK_SYSTEM_CONFIGURATION_SECTION);
                PropertyList sourceSystemSection = source.GetItem(PrinterConfigurationModel.INK_SYSTEM_CONFIGURATION_SECTION);
                string[] systemPropertyNames = { InkSystemCountDropsPropertyName, InkSystemCombineBagsPropertyName} ;

                foreach (string propName in systemPropertyNames)
                {
                    // Only keys the target actually has are copied; for any other key the source's
                    // value stays.
                    if (targetSystemSection.Exists(propName))
                    {
                        sourceSystemSection.SetProperty(propName, targetSystemSection.GetProperty(propName, string.Empty));
                    }
                }

                // Written to the target path, so targetFile is overwritten with the merged result.
                source.Save(targetFile);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing ink-system section in the target, surfaces as
                // this Exception with the cause kept as InnerException.
                throw new Exception("Failed to merge printer Configuration.", ex);
            }
        }

 
        #region Validation

        /// <summary>
        /// Returns a {default, min, max} divider table for a printhead type. It starts from a
        /// clone, so the shared private table is never modified. A 256-jet head with stitch-line
        /// jets raises the minimum to 5, and raises the default only if it is below 5, so 13 stays.
        /// When the factor is not 1, the default becomes the divider matching the head's DpiX, and
        /// both limits are divided by the factor and rounded half to even. A factor of 2 turns
        /// limits 3 and 60 into 2 and 30.
        /// </summary>
        public static int[] GetCoPilotEncoderDividerValues(PrintheadTypeModel printheadType)
        {
            int[] values = CoPilotEncoderDividerValues.Clone() as int[];

            if ((printheadType.Jets == 256) && (printheadType.StitchLineJets > 0))
            {
                values[1] = 5;
                if (values[0] < values[1]) values[0] = values[1];
            }

            if (printheadType.EncoderDivierFactor != 1)
            {
                // The default is recomputed from DpiX rather than scaled, so it can differ from 13
                // divided by the factor.
                values[0] = CalculateEncoderDivider(printheadType, printheadType.DpiX);
                values[1] = (int)Math.Round((values[1] / printheadType.EncoderDivierFactor), 0);
                values[2] = (int)Math.Round((values[2] / printheadType.EncoderDivierFactor), 0);
            }

            return values;
        }


        /// <summary>
        /// values is {default, min, max}. A present value outside min..max inclusive is replaced
        /// with the default, and a missing key is added with the default. The read falls back to
        /// min - 1, which is below the range, so whenever GetIntProperty returns its fallback the
        /// key is reset. For example, tcp_port 70000 exceeds 65535 and becomes 4000.
        /// </summary>
        public static void ValidateIntProperty(PropertyList properties, string propName, int[] values)
        {
            if (properties.Exists(propName))
            {
                int currentValue = properties.GetIntProperty(propName, (values[1] - 1));
                if ((currentValue < values[1]) || (currentValue > values[2]))
                {
                    properties.SetProperty(propName, values[0]);
                }
            }
            else
            {
                properties.SetProperty(propName, values[0]);
            }
        }

        /// <summary>
        /// values is {default, min, max} or null, and a negative decimals means 3. With a table, an
        /// out-of-range value is replaced by the default formatted through
        /// GeneralUtility.DoubleToString, an in-range value is left as stored, and a missing key is
        /// added. With null, a missing key stays missing.
        /// </summary>
        public static void ValidateDoubleProperty(PropertyList properties, string propName, double[] values, int decimals)
        {
            int decimalsToUse = (decimals < 0 ? 3 : decimals);
            if (properties.Exists(propName))
            {
                double currentValue = 0;
                if (values != null)
                {
                    // Same min - 1 fallback as the int version, so an unreadable value ends up
                    // reset to the default.
                    currentValue = properties.GetDoubleProperty(propName, (values[1] - 1));
                    if ((currentValue < values[1]) || (currentValue > values[2]))
                    {
                        properties.SetProperty(propName, GeneralUtility.DoubleToString(values[0], decimalsToUse));
                    }
                }
                else
                {
                    currentValue = properties.GetDoubleProperty(propName, 0);
                    // With no table, an existing value is always rewritten, so the stored text
                    // carries the requested number of decimals; an unreadable value becomes 0.
                    properties.SetProperty(propName, GeneralUtility.DoubleToString(currentValue, decimalsToUse));
                }
            }
            else
            {
                if (values != null)
                {
                    properties.SetProperty(propName, GeneralUtility.DoubleToString(values[0], decimalsToUse));
                }
            }
        }

        /// <summary>
        /// Accepts a value matching any entry of validValues, ignoring case, and keeps its original
        /// casing. Any other value becomes validValues[0]. Unlike the numeric versions, a missing
        /// key is not added. For ScanFailValues the fallback is the empty string.
        /// </summary>
        public static void ValidateStringProperty(PropertyList properties, string propName, string[] validValues)
        {
            bool isValid = false;
            if (properties.Exists(propName))
            {
                string currentValue = properties.GetProperty(propName, string.Empty);
                foreach (string item in validValues)
                {
                    if (item.Equals(currentValue, StringComparison.OrdinalIgnoreCase))
                    {
                        isValid = true;
                        break;
                    }
                }
                // The replacement is taken from the table as written, so the default's own casing
                // is stored.
                if (!isValid) properties.SetProperty(propName, validValues[0]);
            }
        }

        /// <summary>
        /// Parses the printer type's ProductId with Enum.TryParse, which is case-sensitive. Jetline
        /// and CoPilotDOD share the Jetline rules; CoPilot, CoPilotTurbo and SoloPilot share the
        /// CoPilot rules; CIJ has its own. An unparsable id or any other product falls back to the
        /// base validator, so every path returns a new validator and the null checks in the callers
        /// below always pass.
        /// </summary>
        private static PrintConfigurationValidator GetPrintConfigurationValidator(PrinterModel printer)
        {
            PrinterProductEnum product = PrinterProductEnum.Jetline;
            if (Enum.TryParse<PrinterProductEnum>(printer.PrinterType.ProductId, out product))
            {
                switch (product)
                {
                    case PrinterProductEnum.Jetline:
                    case PrinterProductEnum.CoPilotDOD:
                        return new JetlinePrintConfigurationValidator();
                    case PrinterProductEnum.CoPilot:
                    case PrinterProductEnum.CoPilotTurbo:
                    case PrinterProductEnum.SoloPilot:
                        return new CoPilotPrintConfigurationValidator();
                    case PrinterProductEnum.CIJ:
                        return new CIJPrintConfigurationValidator();
                }
            }
            return new PrintConfigurationValidator();
        }

        /// <summary>
        /// Adds missing network keys and drops unknown ones, returning true when the section
        /// changed.
        /// </summary>
        public static bool NormalizeNetworkConfiguration(PrinterModel printer, PrinterConfigurationModel configuration)
        {
            NetworkConfigurationValidator validator = new NetworkConfigurationValidator();
            return validator.NormalizeConfigurationProperties(printer, configuration);
        }

        /// <summary>
        /// Only normalizes; values are not range-checked here.
        /// </summary>
        public static void NormalizePrintConfiguration(PrinterModel printer, PrinterConfigurationModel configuration)
        {
            PrintConfigurationValidator validator = GetPrintConfigurationValidator(printer);
            if (validator != null)
            {
                validator.NormalizeConfigurationProperties(printer, configuration);
            }
        }

        /// <summary>
        /// Normalizes and then range-checks the network section. True means the range checks
        /// changed something.
        /// </summary>
        public static bool ValidateNetworkConfiguration(PrinterModel printer, PrinterConfigurationModel configuration)
        {
            NetworkConfigurationValidator validator = new NetworkConfigurationValidator();
            return validator.ValidateProperties(printer, configuration);
        }

        /// <summary>
        /// Same as the network version for the print section, using the product-specific validator.
        /// </summary>
        public static bool ValidatePrintConfiguration(PrinterModel printer, PrinterConfigurationModel configuration)
        {
            PrintConfigurationValidator validator = GetPrintConfigurationValidator(printer);
            return (validator != null ? validator.ValidateProperties(printer, configuration) : true);
        }

        /// <summary>
        /// Makes properties hold the same keys as defaultProperties. Keys not found in the defaults
        /// (compared ignoring case) are removed, default keys that Exists does not find are added
        /// with their default value, and existing values are kept. For example, {version, speed,
        /// foo} against {version, speed, encoder_timeout} loses foo, gains encoder_timeout and
        /// returns true.
        /// </summary>
        public static bool RemoveUncessaryAndSetDefaultProperties(PropertyList properties, PropertyList defaultProperties)
        {
            // Keys are collected first and removed afterwards, so the property collection is not
            // changed while it is being enumerated.
            List<string> propertiesToRemove = new List<string>();
            foreach (KeyValuePair<string, string> property in properties.Properties)
            {
                // A linear scan of the defaults for each key, so the cost grows with the product
                // of both list sizes.
                bool isDefault = defaultProperties.Properties.Any(defaultProperty => defaultProperty.Key.Equals(property.Key, StringComparison.OrdinalIgnoreCase));
                if (!isDefault) propertiesToRemove.Add(property.Key);
            }

            foreach (string propName in propertiesToRemove)
            {
                properties.RemoveProperty(propName);
            }

            int addedCount = 0;
            foreach (KeyValuePair<string, string> defaultProperty in defaultProperties.Properties)
            {
                if (!properties.Exists(defaultProperty.Key))
                {
                    addedCount++;
                    properties.SetProperty(defaultProperty.Key, defaultProperty.Value);
                }
            }

            return (propertiesToRemove.Count > 0 || addedCount > 0);
        }

        /// <summary>
        /// Indices start at 1 to match the loops that call it. (conveyor_direction, 1) gives
        /// conveyor_direction_head1.
        /// </summary>
        public static string GetPrintheadPropertyName(string propertyBaseName, int printheadIndex1Based)
        {
            return propertyBaseName + string.Format(PrintheadSuffixFormat, printheadIndex1Based);
        }

        /// <summary>
        /// Handles the network section. Unlike the print validator, it does not create the section
        /// when it is missing, and normalization then returns false.
        /// </summary>
        public class NetworkConfigurationValidator : IPrinterConfigurationValidator
        {
            public bool NormalizeConfigurationProperties(PrinterModel printer, PrinterConfigurationModel configuration)
            {
                PropertyList defaultPropList = new PropertyList();
                defaultPropList.SetProperty(VersionPropertyName, 1);
                defaultPropList.SetProperty(AddressAssignmentPropertyName, AddressAssignmentValues[0]);
                defaultPropList.SetProperty(IpAddressPropertyName, BlankIpAddressValue);
                defaultPropList.SetProperty(SubnetMaskPropertyName, BlankIpAddressValue);
                defaultPropList.SetProperty(DefaultGatewayPropertyName, BlankIpAddressValue);
                defaultPropList.SetProperty(TcpPortPropertyName, TcpPortValues[0]);
                defaultPropList.SetProperty(PrettyNamePropertyName, string.Empty);
                defaultPropList.SetProperty(IfTypePropertyName, IfTypeValues[0]);
                defaultPropList.SetProperty(SSIDPropertyName, string.Empty);

                PropertyList propList = configuration.GetSection(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION);
                if (propList != null)
                {
                    // Blank address fields are filled before the default pass, because that pass
                    // only adds missing keys and would leave an empty value in place.
                    if (string.IsNullOrWhiteSpace(propList.GetProperty(IpAddressPropertyName, string.Empty))) propList.SetProperty(IpAddressPropertyName, BlankIpAddressValue);
                    if (string.IsNullOrWhiteSpace(propList.GetProperty(SubnetMaskPropertyName, string.Empty))) propList.SetProperty(SubnetMaskPropertyName, BlankIpAddressValue);
                    if (string.IsNullOrWhiteSpace(propList.GetProperty(DefaultGatewayPropertyName, string.Empty))) propList.SetProperty(DefaultGatewayPropertyName, BlankIpAddressValue);
                    return PrinterConfigurationHelper.RemoveUncessaryAndSetDefaultProperties(propList, defaultPropList);
                }
                return false;
            }

            /// <summary>
            /// The snapshot is taken after normalization, so the result reports only what the
            /// address-assignment and TCP port checks changed, not keys added or removed by
            /// normalizing.
            /// </summary>
            public bool ValidateProperties(PrinterModel printer, PrinterConfigurationModel configuration)
            {
                NormalizeConfigurationProperties(printer, configuration);

                PropertyList propList = configuration.GetSection(PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION);

                PropertyList propListORG = new PropertyList();
                propListORG.Copy(propList);

                ValidateStringProperty(propList, AddressAssignmentPropertyName, AddressAssignmentValues);
                ValidateIntProperty(propList, TcpPortPropertyName, TcpPortValues);

                return !propListORG.ContainsSameProperties(propList);
            }
        }

        #region Validators

        /// <summary>
        /// Base rules for the print section, used for products without their own validator.
        /// Subclasses replace the two default-list builders and the per-product check hook.
        /// </summary>
        public class PrintConfigurationValidator : IPrinterConfigurationValidator
        {
            public virtual PropertyList GetPrinterPropertyList()
            {
                PropertyList defaultPropList = new PropertyList();
                defaultPropList.SetProperty(VersionPropertyName, 1);
                defaultPropList.SetProperty(SpeedDectionPropertyName, JetlineSpeedDetectionValues[0]);
                defaultPropList.SetProperty(SpeedPropertyName, JetlineSpeedValues[0]);
                defaultPropList.SetProperty(EncoderTimeoutPropertyName, JetlineEncoderTimeoutValues[0]);

                return defaultPropList;
            }

            /// <summary>
            /// One distance-to-trigger key (0) and one conveyor-direction key (L-R) per printhead,
            /// numbered from 1.
            /// </summary>
            public virtual PropertyList GetPrintheadPropertyList(int printheadCount)
            {
                PropertyList defaultPropList = new PropertyList();
                for (int index = 1; index <= printheadCount; index++)
                {
                    defaultPropList.SetProperty(GetPrintheadPropertyName(DistanceToTriggerPropertyNameBase, index), 0);
                    defaultPropList.SetProperty(GetPrintheadPropertyName(ConveyorDirectionPropertyNameBase, index), ConveyorDirectionValues[0]);
                }
                return defaultPropList;
            }

            /// <summary>
            /// The default list combines the optional custom_keyboard key, the printer-wide list
            /// and the per-head list, so any key outside them is deleted from the section. printer
            /// must not be null, because Printheads is read after the keyboard check. A missing
            /// print section is created and added to configuration.Sections, so later lookups of it
            /// find it.
            /// </summary>
            public virtual bool NormalizeConfigurationProperties(PrinterModel printer, PrinterConfigurationModel configuration)
            {
                PropertyList defaultPropList = new PropertyList();

                // Only printers reporting the Keyboard feature get a custom_keyboard default. On
                // other printers an existing custom_keyboard key is deleted by the default pass.
                if (printer != null && printer.IsFeatureSupported(PrinterFeatureEnum.Keyboard))
                {
                    defaultPropList.SetProperty(CustomKeyboardPropertyName, "False");
                }
                defaultPropList.Update(GetPrinterPropertyList());
                defaultPropList.Update(GetPrintheadPropertyList(printer.Printheads.Count));

                PropertyList propList = configuration.GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
                if (propList == null)
                {
                    propList = new PropertyList();
                    propList.Id = PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION;
                    configuration.Sections.Add(propList);
                }

                return PrinterConfigurationHelper.RemoveUncessaryAndSetDefaultProperties(propList, defaultPropList);
            }

            /// <summary>
            /// Same snapshot-and-compare flow as the network validator, with the product-specific
            /// checks in between. For this base class the hook is empty, so the checks change
            /// nothing.
            /// </summary>
            public virtual bool ValidateProperties(PrinterModel printer, PrinterConfigurationModel configuration)
            {
                NormalizeConfigurationProperties(printer, configuration);
                PropertyList propList = configuration.GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);

                PropertyList propListORG = new PropertyList();
                propListORG.Copy(propList);

                ValidatePropertiesForSpecificPrinter(printer, propList);

                return !propListORG.ContainsSameProperties(propList);
            }

            /// <summary>
            /// Hook that each product validator overrides with its range and list checks.
            /// </summary>
            protected virtual void ValidatePropertiesForSpecificPrinter(PrinterModel printer, PropertyList properties)
            {

            }
        }

        /// <summary>
        /// Jetline rules, also used for CoPilotDOD. They add dot_size and character_width to the
        /// base printer-wide defaults.
        /// </summary>
        public class JetlinePrintConfigurationValidator : PrintConfigurationValidator
        {
            public static void AddOrRemoveUnusedProperties(PrinterModel printer, PropertyList properties)
            {

            }

            public override PropertyList GetPrinterPropertyList()
            {
                PropertyList defaultPropList = new PropertyList();
                defaultPropList.SetProperty(VersionPropertyName, 1);
                defaultPropList.SetProperty(SpeedDectionPropertyName, JetlineSpeedDetectionValues[0]);
                defaultPropList.SetProperty(SpeedPropertyName, JetlineSpeedValues[0]);
                defaultPropList.SetProperty(EncoderTimeoutPropertyName, JetlineEncoderTimeoutValues[0]);
                defaultPropList.SetProperty(DotSizePropertyName, JetlineDotSizeValues[0]);
                defaultPropList.SetProperty(CharacterWidthPropertyName, JetlineCharacterWidthValues[0]);

                return defaultPropList;
            }

            public override PropertyList GetPrintheadPropertyList(int printheadCount)
            {
                PropertyList defaultPropList = new PropertyList();
                for (int index = 1; index <= printheadCount; index++)
                {
                    defaultPropList.SetProperty(GetPrintheadPropertyName(DistanceToTriggerPropertyNameBase, index), 0);
                    defaultPropList.SetProperty(GetPrintheadPropertyName(ConveyorDirectionPropertyNameBase, index), ConveyorDirectionValues[0]);
                }
                return defaultPropList;
            }

            /// <summary>
            /// Each check resets an out-of-range or unlisted value to its table default. Distance
            /// to trigger must lie between 1 and the supported_features max_width (28999 when that
            /// is missing), formatted to three decimals. Because normalization adds the per-head
            /// distance as 0, a freshly added distance is raised to 1 here.
            /// </summary>
            protected override void ValidatePropertiesForSpecificPrinter(PrinterModel printer, PropertyList properties)
            {
                ValidateStringProperty(properties, SpeedDectionPropertyName, JetlineSpeedDetectionValues);
                ValidateIntProperty(properties, SpeedPropertyName, JetlineSpeedValues);
                ValidateIntProperty(properties, EncoderTimeoutPropertyName, JetlineEncoderTimeoutValues);
                ValidateIntProperty(properties, DotSizePropertyName, JetlineDotSizeValues);
                ValidateIntProperty(properties, CharacterWidthPropertyName, JetlineCharacterWidthValues);

                // Default and minimum are both 1; only the maximum comes from the configuration.
                double[] distanceValues = new double[] { 1, 1, printer.Configuration.GetDoubleProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_width", 28999) };
                for (int index = 1; index <= printer.Printheads.Count; index++)
                {
                    ValidateDoubleProperty(properties, GetPrintheadPropertyName(DistanceToTriggerPropertyNameBase, index), distanceValues, 3);
                    ValidateStringProperty(properties, GetPrintheadPropertyName(ConveyorDirectionPropertyNameBase, index), ConveyorDirectionValues);
                }

                AddOrRemoveUnusedProperties(printer, properties);
            }
        }


        /// <summary>
        /// CoPilot rules, used for CoPilot, CoPilotTurbo and SoloPilot.
        /// </summary>
        public class CoPilotPrintConfigurationValidator : PrintConfigurationValidator
        {
            /// <summary>
            /// Deletes encoder_resolution and each head's printhead_rotation and spit_trigger.
            /// These keys are also absent from the CoPilot default lists, so a normalization pass
            /// drops them as well.
            /// </summary>
            public static void AddOrRemoveUnusedProperties(PrinterModel printer, PropertyList properties)
            {
                // Remove properties that are not needed
                properties.RemoveProperty(EncoderResolutionPropertyName);

                for (int index = 1; index <= printer.Printheads.Count; index++)
                {
                    properties.RemoveProperty(GetPrintheadPropertyName(PrintheadRotationPropertyNameBase, index));
                    properties.RemoveProperty(GetPrintheadPropertyName(SpitTriggerPropertyNameBase, index));
                }
            }


            /// <summary>
            /// Covers speed and encoder settings, USB, LED, start-up and scanner flags, camera and
            /// external-verification settings (port 23), and the four sysid keys.
            /// </summary>
            public override PropertyList GetPrinterPropertyList()
            {
                PropertyList defaultPropList = new PropertyList();
                defaultPropList.SetProperty(VersionPropertyName, 1);
                defaultPropList.SetProperty(SpeedDectionPropertyName, CoPilotSpeedDetectionValues[0]);
                defaultPropList.SetProperty(SpeedPropertyName, CoPilotSpeedValues[0]);
                defaultPropList.SetProperty(EncoderDividerPropertyName, CoPilotEncoderDividerValues[0]);
                defaultPropList.SetProperty(EncoderTimeoutPropertyName, CoPilotEncoderTimeoutValues[0]);
                defaultPropList.SetProperty(TrackEncoderDirectionPropertyName, CoPilotTrackEncoderDirectionValues[0]);
                defaultPropList.SetProperty(EncoderRotationDirectionPropertyName, CoPilotEncoderRotationDirectionValues[0]);
                defaultPropList.SetProperty(CPMaxDpi, CPMaxDpiValues[0]);
                defaultPropList.SetProperty(USBDisablePropertyName, USBDisableValues[0]);
                defaultPropList.SetProperty(LedLightProfilePropertyName, LedLightProfileValues[0]);
                defaultPropList.SetProperty(StartupPrintDisabledPropertyName, false);
                defaultPropList.SetProperty(SquidConnectPrintEnabled, SquidConnectPrintEnabledValues[0]);
                defaultPropList.SetProperty(AutoDataRamDisk, AutoDataRamDiskValues[0]);
                defaultPropList.SetProperty(ScanPartialMatchPropertyName, false);
                defaultPropList.SetProperty(ScanFailPropertyName, ScanFailValues[0]);
                defaultPropList.SetProperty(CameraEnabled, false);
                defaultPropList.SetProperty(CameraName, string.Empty);
                defaultPropList.SetProperty(CameraIPAddress, string.Empty);
                defaultPropList.SetProperty(CameraName2, "NONE");
                defaultPropList.SetProperty(CameraIPAddress2, "0.0.0.0");
                defaultPropList.SetProperty(CameraTriggerSpeed, CameraTriggerSpeedValues[0]);
                defaultPropList.SetProperty(CameraPhotocellDistance, CameraPhotocellDistanceValues[0]);
                defaultPropList.SetProperty(CameraPostScanDelay, CameraPostScanDelayValues[0]);
                defaultPropList.SetProperty(CameraOutputDelay, CameraOutputDelayValues[0]);
                defaultPropList.SetProperty(CameraOutputDuration, CameraOutputDurationValues[0]);
                defaultPropList.SetProperty(CameraLightDuration, CameraLightDurationValues[0]);
                defaultPropList.SetProperty(ExternalVerificationType, string.Empty);
                defaultPropList.SetProperty(ExternalVerificationIP, string.Empty);
                defaultPropList.SetProperty(ExternalVerificationPort, 23);
                // Keys sysid_1 to sysid_4, matching the four {SYSID n} placeholders.
                for (int sysIdIndex = 1; sysIdIndex <= TotalSysIDs; sysIdIndex++)
                {
                    defaultPropList.SetProperty(SysIDPropertyNameBase + sysIdIndex.ToString(), string.Empty);
                }

                return defaultPropList;
            }

            /// <summary>
            /// Per head: distance, conveyor direction and the five spit settings. The two doublemax
            /// spacing keys are added once, after the loop.
            /// </summary>
            public override PropertyList GetPrintheadPropertyList(int printheadCount)
            {
                PropertyList defaultPropList = new PropertyList();
                for (int index = 1; index <= printheadCount; index++)
                {
                    defaultPropList.SetProperty(GetPrintheadPropertyName(DistanceToTriggerPropertyNameBase, index), 0);
                    defaultPropList.SetProperty(GetPrintheadPropertyName(ConveyorDirectionPropertyNameBase, index), ConveyorDirectionValues[0]);
                    defaultPropList.SetProperty(GetPrintheadPropertyName(SpitModePropertyNameBase, index), CoPilotSpitModeValues[0]);
                    defaultPropList.SetProperty(GetPrintheadPropertyName(SpitQuantityPropertyNameBase, index), CoPilotSpitQuantityValues[0]);
                    defaultPropList.SetProperty(GetPrintheadPropertyName(SpitPeriodPropertyNameBase, index), CoPilotSpitPeriodSecondsValues[0]);
                    defaultPropList.SetProperty(GetPrintheadPropertyName(SpitDelayPropertyNameBase, index), CoPilotSpitDelayValues[0]);
                    defaultPropList.SetProperty(GetPrintheadPropertyName(SpitTimeoutPropertyNameBase, index), CoPilotSpitTimeoutValues[0]);
                }

                defaultPropList.SetProperty(VerticalSpacePropertyName, 0);
                defaultPropList.SetProperty(HorizontalSpacePropertyName, 0);

                return defaultPropList;
            }

            /// <summary>
            /// The encoder divider range comes from the first printhead's type through
            /// GetCoPilotEncoderDividerValues, falling back to the shared table when there are no
            /// printheads. printer.Configuration and Printheads are read further down without a
            /// null check, so a printer is required.
            /// </summary>
            protected override void ValidatePropertiesForSpecificPrinter(PrinterModel printer, PropertyList properties)
            {
                int[] encDivValues = CoPilotEncoderDividerValues;
                if (printer != null && printer.Printheads.Count > 0)
                {
                    encDivValues = GetCoPilotEncoderDividerValues(printer.Printheads[0].GetPrintheadType());
                }

                ValidateStringProperty(properties, SpeedDectionPropertyName, CoPilotSpeedDetectionValues);
                ValidateIntProperty(properties, EncoderTimeoutPropertyName, CoPilotEncoderTimeoutValues);
                ValidateIntProperty(properties, EncoderDividerPropertyName, encDivValues);
                ValidateStringProperty(properties, EncoderResolutionPropertyName, CoPilotEncoderResolutionValues);
                ValidateStringProperty(properties, TrackEncoderDirectionPropertyName, CoPilotTrackEncoderDirectionValues);
                ValidateStringProperty(properties, EncoderRotationDirectionPropertyName, CoPilotEncoderRotationDirectionValues);
                ValidateStringProperty(properties, ScanFailPropertyName, ScanFailValues);
                ValidateStringProperty(properties, USBDisablePropertyName, USBDisableValues);
                ValidateStringProperty(properties, LedLightProfilePropertyName, LedLightProfileValues);
                ValidateStringProperty(properties, SquidConnectPrintEnabled, SquidConnectPrintEnabledValues);
                ValidateStringProperty(properties, AutoDataRamDisk, AutoDataRamDiskValues);
                ValidateIntProperty(properties, CameraPostScanDelay, CameraPostScanDelayValues);
                ValidateIntProperty(properties, CameraOutputDuration, CameraOutputDurationValues);
                // Trigger speed uses a double table and is formatted to one decimal.
                ValidateDoubleProperty(properties, CameraTriggerSpeed, CameraTriggerSpeedValues, 1);

                double[] distanceValues = new double[] { 1, 1, printer.Configuration.GetDoubleProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_width", 28999) };
                for (int index = 1; index <= printer.Printheads.Count; index++)
                {
                    ValidateDoubleProperty(properties, GetPrintheadPropertyName(DistanceToTriggerPropertyNameBase, index), distanceValues, 3);
                    ValidateStringProperty(properties, GetPrintheadPropertyName(ConveyorDirectionPropertyNameBase, index), ConveyorDirectionValues);
                    ValidateStringProperty(properties, GetPrintheadPropertyName(PrintheadRotationPropertyNameBase, index), CoPilotPrintheadRotationValues);

                    string spitModePropertyName = GetPrintheadPropertyName(SpitModePropertyNameBase, index);
                    ValidateStringProperty(properties, spitModePropertyName, CoPilotSpitModeValues);
                    // Read after the list check, so when the key exists it holds an accepted mode.
                    // The comparisons below ignore case, matching that check.
                    string spitMode = properties.GetProperty(spitModePropertyName);

                    // SHAKE allows 0 to 1023 with a default of 0; every other mode uses 1 to 15
                    // with a default of 3.
                    if (spitMode.Equals("SHAKE", StringComparison.OrdinalIgnoreCase))
                        ValidateIntProperty(properties, GetPrintheadPropertyName(SpitQuantityPropertyNameBase, index), CoPilotSpitQuantityValues_Shake);
                    else
                        ValidateIntProperty(properties, GetPrintheadPropertyName(SpitQuantityPropertyNameBase, index), CoPilotSpitQuantityValues);

                    // OFF and COL use the seconds table, SHAKE its own 10 to 16383 table (default
                    // 180), and GALL or GSPT the columns table. For example, SHAKE with a period
                    // of 5 is below 10 and is reset to 180.
                    if (spitMode.Equals("OFF", StringComparison.OrdinalIgnoreCase) || spitMode.Equals("COL", StringComparison.OrdinalIgnoreCase))
                        ValidateIntProperty(properties, GetPrintheadPropertyName(SpitPeriodPropertyNameBase, index), CoPilotSpitPeriodSecondsValues);
                    else if (spitMode.Equals("SHAKE", StringComparison.OrdinalIgnoreCase))
                        ValidateIntProperty(properties, GetPrintheadPropertyName(SpitPeriodPropertyNameBase, index), CoPilotSpitPeriodSecondsValues_Shake);
                    else
                        ValidateIntProperty(properties, GetPrintheadPropertyName(SpitPeriodPropertyNameBase, index), CoPilotSpitPeriodColumnsValues);

                    ValidateIntProperty(properties, GetPrintheadPropertyName(SpitDelayPropertyNameBase, index), CoPilotSpitDelayValues);
                    ValidateIntProperty(properties, GetPrintheadPropertyName(SpitTimeoutPropertyNameBase, index), CoPilotSpitTimeoutValues);
                    ValidateStringProperty(properties, GetPrintheadPropertyName(SpitTriggerPropertyNameBase, index), CoPilotSpitTriggerValues);
                }

                // Runs after all checks, so its deletions are what remains in the section.
                AddOrRemoveUnusedProperties(printer, properties);
            }

        }

        /// <summary>
        /// CIJ rules. They define no per-head defaults, and the per-head builder returns null.
        /// </summary>
        public class CIJPrintConfigurationValidator : PrintConfigurationValidator
        {
            public static void AddOrRemoveUnusedProperties(PrinterModel printer, PropertyList properties)
            {
            }

            /// <summary>
            /// The print mode, trigger mode, delay mode and both direction keys default to 0 and
            /// are not range-checked.
            /// </summary>
            public override PropertyList GetPrinterPropertyList()
            {
                PropertyList defaultPropList = new PropertyList();
                defaultPropList.SetProperty(VersionPropertyName, 1);
                defaultPropList.SetProperty(CIJPrintTriggerMode, 0);
                defaultPropList.SetProperty(CIJTriggerMode, 0);
                defaultPropList.SetProperty(CIJPrintDelay, CIJPrintDelayValues[0]);
                defaultPropList.SetProperty(CIJPrintDelayMode, 0);
                defaultPropList.SetProperty(CIJPrintsPerTrigger, CIJPrintsPerTriggerValues[0]);
                defaultPropList.SetProperty(CIJPrintInterval, CIJPrintIntervalValues[0]);
                defaultPropList.SetProperty(CIJTriggerBoundTime, CIJTriggerBoundTimeValues[0]);
                defaultPropList.SetProperty(CIJMeterFactor, CIJMeterFactorValues[0]);
                defaultPropList.SetProperty(CIJEncoderDivider, CIJEncoderDividerValues[0]);
                defaultPropList.SetProperty(CIJPrintSpeed, CIJPrintSpeedValues[0]);
                defaultPropList.SetProperty(CIJCharWidth, CIJCharWidthValues[0]);
                defaultPropList.SetProperty(CIJCharHeight, CIJCharHeightValues[0]);
                defaultPropList.SetProperty(CIJDirection, 0);
                defaultPropList.SetProperty(CIJReverseDirection, 0);
                defaultPropList.SetProperty(CIJReverseCount, CIJReverseCountValues[0]);

                return defaultPropList;
            }

            public override PropertyList GetPrintheadPropertyList(int printheadCount)
            {
                return null;
            }

            /// <summary>
            /// Trigger bound time, print speed and the mode keys are defaulted but not checked
            /// here.
            /// </summary>
            protected override void ValidatePropertiesForSpecificPrinter(PrinterModel printer, PropertyList properties)
            {
                ValidateIntProperty(properties, CIJPrintDelay, CIJPrintDelayValues);
                ValidateIntProperty(properties, CIJPrintsPerTrigger, CIJPrintsPerTriggerValues);
                ValidateIntProperty(properties, CIJPrintInterval, CIJPrintIntervalValues);
                ValidateIntProperty(properties, CIJMeterFactor, CIJMeterFactorValues);
                ValidateIntProperty(properties, CIJEncoderDivider, CIJEncoderDividerValues);
                ValidateIntProperty(properties, CIJCharWidth, CIJCharWidthValues);
                ValidateIntProperty(properties, CIJCharHeight, CIJCharHeightValues);
                // A stored -1 is left untouched. A missing key reads as 0, which is not -1, so
                // ValidateIntProperty then adds it with the default 10. A value such as 150 is
                // above 100 and becomes 10.
                if (properties.GetIntProperty(CIJReverseCount, 0) != -1)
                {
                        ValidateIntProperty(properties, CIJReverseCount, CIJReverseCountValues);
                }


                AddOrRemoveUnusedProperties(printer, properties);
            }
        }

        #endregion

        #endregion

        #endregion

        #region Static values


        /// <summary>
        /// In the tables below, int and double arrays are read as default, minimum, maximum, and
        /// string arrays list the accepted values with the default first.
        /// </summary>
        public static string[] AddressAssignmentValues = new string[] { "DHCP", "Static" };
        /// <summary>
        /// Written into blank IP address, subnet mask and gateway fields.
        /// </summary>
        public static string BlankIpAddressValue = "0.0.0.0";
        public static int[] TcpPortValues = { 4000, 1, 65535 };
        public static string[] IfTypeValues = { "ETH", "WIFI" };

        /// <summary>
        /// Shared by all products for every head's conveyor direction, with L-R as the default.
        /// </summary>
        public static string[] ConveyorDirectionValues = { "L-R", "R-L" };
        public static string[] JetlineSpeedDetectionValues = { "None", "Encoder" };
        public static int[] JetlineSpeedValues = { 50, 1, 175 };
        public static int[] JetlineEncoderTimeoutValues = { 10, 0, 86400 };
        public static int[] JetlineCharacterWidthValues = { 0, -20, 20 };
        public static int[] JetlineDotSizeValues = { 4, 1, 7 };

        public static string[] CoPilotSpeedDetectionValues = { "None", "Encoder" };
        public static int[] CoPilotSpeedValues = { 50, 1, 135, 192, 110, 220 };
        public static int[] CoPilotEncoderTimeoutValues = { 10, 0, 86400 };
        /// <summary>
        /// The only accepted value, so it is also the value any other entry is reset to.
        /// </summary>
        public static string[] CoPilotEncoderResolutionValues = { "4000" };
        public static string[] CoPilotTrackEncoderDirectionValues = { "False", "True" };
        public static string[] CoPilotEncoderRotationDirectionValues = { "CW", "CCW" };
        public static int[] CoPilotCharacterWidthValues = { 0, -20, 20 };
        public static int[] CoPilotDotSizeValues = { 5, 1, 10 };

        public static string[] CoPilotPrintheadRotationValues = { "-", "0", "30", "45", "60", "90" };
        /// <summary>
        /// Order matters: the spit-mode enum below indexes these five entries, and validation picks
        /// the quantity and period tables by the OFF, COL and SHAKE strings.
        /// </summary>
        public static string[] CoPilotSpitModeValues = { "OFF", "COL", "GALL", "GSPT", "SHAKE" };
        public static int[] CoPilotSpitQuantityValues = { 3, 1, 15 };
        public static int[] CoPilotSpitPeriodColumnsValues = { 3, 1, 30 };
        public static int[] CoPilotSpitPeriodSecondsValues = { 3, 1, 30 };
        /// <summary>
        /// The _Shake tables replace the quantity and seconds tables when a head's spit mode is
        /// SHAKE.
        /// </summary>
        public static int[] CoPilotSpitQuantityValues_Shake = { 0, 0, 1023 };
        public static int[] CoPilotSpitPeriodSecondsValues_Shake = { 180, 10, 16383 };
        public static int[] CoPilotSpitDelayValues = { 3000, 1, 15000 };
        public static int[] CoPilotSpitTimeoutValues = { 3000, 1, 86399 };
        public static string[] CoPilotSpitTriggerValues = { "End of print", "Trigger Active", "Trigger Inactive" };


        /// <summary>
        /// The empty first entry is the default, and it is the value an unlisted scan_fail is reset
        /// to.
        /// </summary>
        public static string[] ScanFailValues = { "", "Blank", "Stop" };
        public static string[] USBDisableValues = { "OFF", "MESSAGES", "INPUT", "ALL" };
        public static string[] LedLightProfileValues = { "Default", "Print Enable" };

        // Indexes into the *Values arrays above (PrinterConfiguratorCoPilotChildForm).
        public enum CoPilotSpeedDetectionEnum { Static }
        /// <summary>
        /// Each single-member enum names only position 0, the default of its table.
        /// </summary>
        public enum CoPilotTrackEncoderDirectionEnum { Forward }
        public enum CoPilotEncoderRotationDirectionEnum { CW }
        public enum CoPilotPrintheadRotationEnum { Up }
        /// <summary>
        /// Members 0 to 4 line up with CoPilotSpitModeValues, so Shake is 4 and selects SHAKE.
        /// </summary>
        public enum CoPilotSpitModeEnum { Disabled, ColumnDrop, Continuous, Auto, Shake }
        public enum CoPilotSpitTriggerEnum { Tracking }
        public enum ScanFailEnum { Disabled }
        public enum USBDisableEnum { Disable }
        public enum LedLightProfileEnum { Normal }
        public static string[] SquidConnectPrintEnabledValues = { "False", "True" };
        public static string[] AutoDataRamDiskValues = { "False", "True" };

        /// <summary>
        /// Private. It is reached through GetCoPilotEncoderDividerValues, which returns a clone, or
        /// read directly for defaults and for printers with no printheads. Default 13, range 3 to
        /// 60 before any factor scaling.
        /// </summary>
        private static int[] CoPilotEncoderDividerValues = { 13, 3, 60 };
        public static int[] CameraPhotocellDistanceValues = { 1025, 205, 49200 };
        public static double[] CameraTriggerSpeedValues = { 5, 1, 10 };
        /// <summary>
        /// The minimum is negative, so the read fallback in ValidateIntProperty is -2461.
        /// </summary>
        public static int[] CameraPostScanDelayValues = { 0, -2460, 3000 };
        public static int[] CameraOutputDelayValues = { 250, 0, 49200 };
        public static int[] CameraOutputDurationValues = { 100, 1, 100 };
        public static int[] CameraLightDurationValues = { 250, 0, 30000 };

        public static int[] CPMaxDpiValues = { 300, 300, 150 };

        #region Values_CIJ
        /// <summary>
        /// CIJ tables use the same default, minimum, maximum layout. CIJReverseCountValues is
        /// bypassed when the stored value is -1.
        /// </summary>
        public static int[] CIJPrintDelayValues = { 100, 1, 5000 };
        public static int[] CIJPrintsPerTriggerValues = { 1, 1, 255 };
        public static int[] CIJPrintIntervalValues = { 0, 0, 59999 };
        public static int[] CIJTriggerBoundTimeValues = { 0, 0, 30000 };
        public static int[] CIJMeterFactorValues = { 2000, 0, 60000 };
        public static int[] CIJEncoderDividerValues = { 1, 0, 15 };
        public static int[] CIJPrintSpeedValues = { 1000, 0, 1000 };
        public static int[] CIJCharWidthValues = { 1, 1, 100 };
        public static int[] CIJCharHeightValues = { 1, 0, 100 };
        public static int[] CIJReverseCountValues = { 10, 0, 100 };
        #endregion

        #endregion
    }
}

/*
 * Turns protocol commands into the newline-terminated UTF-8 text sent to a printer over TCP, and
 * turns its replies back into a result kind plus string results. Each command is looked up in one
 * lazily built static table of TcpCommandSpec entries, which supplies the command text, the
 * parameter and result counts, and the base name of the UI resource strings. GenerateInputCommand
 * appends parameters through the virtual GenerateInputCommandParameters. ParseCommandOutput
 * decodes and validates the reply, cuts the ACK prefix and trailing line breaks, then hands the
 * text to the virtual ParseCommandOutputData, which sets the result kind by matching fixed reply
 * texts. Static helpers parse welcome and system-information lines and comma-separated name=value
 * lists such as alarm data, and the version stored by SetVersion decides how some parameters are
 * laid out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Communication
{
    /// <summary>
    /// Base protocol behind ITcpProtocol. Subclasses change behaviour through the virtual members:
    /// feature support, command mapping, parameter layout, reply validation and parsing, UI
    /// messages and alarm parsing. The command table and the non-virtual send and parse pipeline
    /// stay in this class.
    /// </summary>
    public class TcpProtocolBase : ITcpProtocol
    {
        /// <summary>
        /// Path pattern for a head's preview bitmap. The {0} placeholder is left unfilled here, so
        /// callers fill it with string.Format. It is a public static field that is not readonly, so
        /// assigning it changes what GetPreviewImageFileName returns for every instance.
        /// </summary>
        public static string PREVIEW_IMAGE_FILE = "RAM0/head{0}.bmp";
        /// <summary>
        /// Folder part of the preview path, matching the start of PREVIEW_IMAGE_FILE. It is public,
        /// static and writable in the same way.
        /// </summary>
        public static string PREVIEW_IMAGE_FOLDER = "RAM0/";

        //
        // PROPERTIES
        //

        static private List<TcpCommandSpec> _tcpCommandSpecList = null;
        /// <summary>
        /// Builds the command table on first access and keeps it in a static field. Every instance
        /// of this class, and of any subclass that reads the table through this property, therefore
        /// shares one list. InitializeTcpCommandSpecList is static and not virtual and this getter
        /// is private, so a subclass cannot change which entries this lookup sees. Later calls
        /// return the same list object.
        /// </summary>
        private List<TcpCommandSpec> TcpCommandSpecList
        {
            get
            {
                // A null test instead of an eager initializer: the table is built only when the
                // first lookup happens. If building throws, the assignment never runs and the
                // field stays null, so the next access tries again.
                if (_tcpCommandSpecList == null)
                {
                    _tcpCommandSpecList = InitializeTcpCommandSpecList();
                }
                return _tcpCommandSpecList;
            }
        }

        /// <summary>
        /// Version strings are stored only when System.Version.TryParse accepts them (see
        /// SetVersion). They start empty, and that empty text is what GetSoftwareVersion and
        /// GetFirmwareVersion return until a valid version arrives. They are protected, so
        /// subclasses can read and write them directly.
        /// </summary>
        protected string _softwareVersion = string.Empty;
        protected string _firmwareVersion = string.Empty;

        /// <summary>
        /// Static, so it cannot be overridden. A subclass can only hide it with its own static
        /// ProtocolName, and the value seen depends on the type named in the call.
        /// </summary>
        public static string ProtocolName
        {
            get
            {
                return "Base";
            }
        }


        //
        // GLOBAL UTILITY STATIC FUNCTIONS
        //

        public static bool ParseConnectWelcomeMessage(string welcomeMessage, out int headCount, out string ipAddress) {
            // Reads a welcome line of the form <count>Connected ... <address>. Both outputs are
            // assigned first because C# requires out parameters to be set on every path, including
            // the early false returns. A later failed check can still leave headCount set.
            // Example: "4Connected to a.b\r\n" loses its CR/LF and "Connected" is found at 1. The
            // prefix "4" is converted with a fallback of 0. The word after the last space, "a.b",
            // contains a dot, so the method returns true with 4 and "a.b".
            headCount = 0 ;
            ipAddress = string.Empty ;
            // A null or empty message fails at once, so StringBuilder is never given null.
            if (welcomeMessage == null || welcomeMessage.Length == 0) {
                return false ;
            }
            StringBuilder sb = new StringBuilder(welcomeMessage) ;
            // Removes only trailing CR and LF characters, one at a time from the end. A line
            // ending in \r\n, in \n or in several line breaks reduces to the bare message. Leading
            // whitespace and any inner line breaks are kept.
            while(sb.Length > 0 && (sb[sb.Length-1] == '\r' || sb[sb.Length-1] == '\n')) {
                sb.Remove(sb.Length-1, 1) ;
            }
            string msg = sb.ToString() ;
            int idx = msg.IndexOf("Connected") ;
            // idx < 1 rejects both a missing marker (-1) and a marker at position 0, because at
            // least one character of head count must come before it.
            if (idx < 1) {
                return false ;
            }
            // Everything before "Connected" goes to GeneralUtility.StringToInt32 with 0 as the
            // fallback. A prefix the converter cannot read therefore gives 0 and fails the
            // headCount < 1 test below.
            headCount = GeneralUtility.StringToInt32(msg.Substring(0, idx), 0) ;
            if (headCount < 1) {
                return false ;
            }
            // The address is everything after the last space, so it must be the final word of the
            // line. A line with no space fails. The only check on the address itself is that it
            // contains a dot.
            idx = msg.LastIndexOf(' ') ;
            if (idx == -1) {
                return false ;
            }
            ipAddress = msg.Substring(idx+1) ;
            if (ipAddress.IndexOf('.') == -1) {
                return false ;
            }
            return true ;
        }
        /// <summary>
        /// Reads the other welcome form, "Connected to &lt;type&gt; printer", where nothing comes
        /// before "Connected". It returns false when "Connected" appears after position 0, which is
        /// the head-count form handled by the overload above. A line with no "Connected" at all
        /// passes that test and relies on the " printer" check. The fixed 13 is the length of
        /// "Connected to ". printerType is the text between that prefix and the last " printer".
        /// Example: "Connected to X printer" has " printer" at 14, so printerType is "X".
        /// </summary>
        public static bool ParseConnectWelcomeMessage(string welcomeMessage, out string printerType) {
            printerType = string.Empty ;
            if (welcomeMessage == null || welcomeMessage.Length == 0) {
                return false ;
            }
            StringBuilder sb = new StringBuilder(welcomeMessage) ;
            // Same trailing CR/LF removal as the other overload, so the " printer" search works on
            // the bare line.
            while(sb.Length > 0 && (sb[sb.Length-1] == '\r' || sb[sb.Length-1] == '\n')) {
                sb.Remove(sb.Length-1, 1) ;
            }
            string msg = sb.ToString() ;
            int idx = msg.IndexOf("Connected") ;
            if (idx > 0) {
                return false ;
            }
            idx = msg.LastIndexOf(" printer") ;
            // idx < 13 rejects a missing " printer" (-1) and ensures that Substring(13, idx-13)
            // gets a length of zero or more. When idx is exactly 13 the type is the empty string
            // and the method still returns true.
            if (idx < 13) {
                return false ;
            }
            printerType = msg.Substring(13, idx-13);
            return true ;
        }

        /// <summary>
        /// Overload that discards the head count. Its result and its productId and serialNo outputs
        /// are those of the seven-output version.
        /// </summary>
        public static bool ParseSystemInformation(string systemInfo, out string productId, out string serialNo)
        {
            int heads; 
            return ParseSystemInformation(systemInfo, out productId, out serialNo, out heads);
        }
        /// <summary>
        /// Overload that also returns the head count and discards the version and jet fields.
        /// Success still requires a positive jet count.
        /// </summary>
        public static bool ParseSystemInformation(string systemInfo, out string productId, out string serialNo, out int heads)
        {
            int jets;
            string sw, fw;
            return ParseSystemInformation(systemInfo, out productId, out serialNo, out sw, out fw, out heads, out jets);
        }
        /// <summary>
        /// Splits a comma-separated system-information payload into fields. Field 0 is ignored.
        /// Fields 1 to 4 are trimmed strings. Fields 5 and 6 are converted with a fallback of -1.
        /// With fewer than seven fields the method returns false and every output stays empty or
        /// zero. With seven or more, the string outputs are filled even when the method then
        /// returns false because a count is not positive. Fields after the seventh are ignored.
        /// systemInfo must not be null, because Split is called on it directly.
        /// </summary>
        public static bool ParseSystemInformation(string systemInfo, out string productId, out string serialNo, out string swVersion, out string fwVersion, out int heads, out int jets)
        {
            productId = string.Empty;
            serialNo = string.Empty;
            swVersion = string.Empty;
            fwVersion = string.Empty;
            heads = 0;
            jets = 0;

            // Example: "x,P1,S9,2.0.1,1.0.0,2,4" gives productId P1, serialNo S9, versions 2.0.1
            // and 1.0.0, 2 heads and 4 jets, and returns true. Changing the last field to "0"
            // keeps the same strings but returns false.
            string[] strings = systemInfo.Split(',');
            if (strings.Length >= 7)
            {
                productId = strings[1].Trim();
                serialNo = strings[2].Trim();
                swVersion = strings[3].Trim();
                fwVersion = strings[4].Trim();
                // The -1 fallback means an unreadable count fails the positive check below, in the
                // same way as an explicit zero.
                heads = GeneralUtility.StringToInt32(strings[5], -1);
                jets = GeneralUtility.StringToInt32(strings[6], -1);
                if (heads > 0 && jets > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a PropertyList from text such as "a=1, b = 2,c,=x". The text is split at every
        /// comma, each piece is split at its first '=', and names and values are trimmed. The
        /// example therefore yields a="1" and b="2", while "c" (no '=') and "=x" ('=' at index 0)
        /// are skipped. A value cannot contain a comma because splitting comes first, but it can
        /// contain further '=' characters. A repeated name is handled however
        /// PropertyList.SetProperty handles it. paramsString must not be null.
        /// </summary>
        public static PropertyList ParseParamsString(string paramsString)
        {
            PropertyList list = new PropertyList();

            string[] paramPairs = paramsString.Split(',');

            foreach (string paramPair in paramPairs)
            {
                int index = paramPair.IndexOf('=');
                // index > 0 drops both pieces with no '=' and pieces that start with '=', so every
                // stored entry has at least one character before the separator.
                if (index > 0)
                {
                    string name = paramPair.Substring(0, index).Trim();
                    string value = paramPair.Substring(index + 1).Trim();

                    // Trimming can leave an empty name when only spaces come before the '=', as in
                    // " =5". Such pairs are dropped here rather than stored under an empty key.
                    if (!string.IsNullOrEmpty(name))
                    {
                        list.SetProperty(name, value);
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Reverse of ParseParamsString: joins the list's properties as name=value, separated by
        /// commas, in the order PropertyList.Properties enumerates them. Nothing is escaped, so a
        /// value holding a comma reads back as two pieces. An empty list gives an empty string.
        /// </summary>
        public static string GenerateParamsString(PropertyList paramsList)
        {
            StringBuilder strParams = new StringBuilder();
            foreach (KeyValuePair<string, string> item in paramsList.Properties)
            {
                // The comma goes before every item except the first, so no trailing separator
                // appears: entries a=1 and b=2 become "a=1,b=2".
                if (strParams.Length > 0) strParams.Append(',');
                strParams.Append(item.Key + '=' + item.Value);
            }
            return strParams.ToString();
        }

        /// <summary>
        /// Turns alarm data such as "temp=2,door=0" into display strings. Only entries whose
        /// integer value is non-zero, as read by GetIntProperty with 0 as its fallback, are kept.
        /// For each kept entry three texts are tried in order: the resource named prefix +
        /// upper-case key + value, then prefix + upper-case key, then the literal "key=value". With
        /// prefix "ALARMLOG_", "temp=2" first looks up ALARMLOG_TEMP2, then ALARMLOG_TEMP, and
        /// finally falls back to "temp=2". "door=0" produces nothing.
        /// </summary>
        public static string[] ParseAlarmDataOld(string alarmData, string resourcePrefix)
        {
            PropertyList paramsList = ParseParamsString(alarmData);


            int alarmValue;
            List<string> alarmLogStrings = new List<string>();

            foreach (KeyValuePair<string, string> item in paramsList.Properties)
            {
                alarmValue = paramsList.GetIntProperty(item.Key, 0);
                if (alarmValue != 0)
                {
                    // ToUpperInvariant keeps the resource name the same whatever the current
                    // culture, so "temp" always maps to TEMP.
                    string resourceName = resourcePrefix + item.Key.ToUpperInvariant();
                    string temp = ThisUtils.GetResourceString(resourceName + alarmValue.ToString());
                    // A resource for the specific value wins over the generic one for the key. An
                    // empty result from the lookup counts as missing, in the same way as null.
                    if (string.IsNullOrEmpty(temp))
                    {
                        temp = ThisUtils.GetResourceString(resourceName);
                    }
                    if (string.IsNullOrEmpty(temp))
                    {
                        temp = item.Key + "=" + alarmValue.ToString();
                    }
                    alarmLogStrings.Add(temp);
                }
            }

            return alarmLogStrings.ToArray();
        }
        /// <summary>
        /// Alarm parsing that returns AlarmLogItemData objects instead of strings. Each name=value
        /// pair from ParseParamsString becomes one item built with both resource prefixes. Only
        /// items whose GetIntParameter(0) is non-zero are returned. An input whose values are all
        /// zero, or an empty input (it splits into a single piece with no '='), gives an empty
        /// array. IsAlarmDataOK treats that empty array as meaning no alarm.
        /// </summary>
        public static AlarmLogItemData[] ParseAlarmData(string alarmData, string resourcePrefixForDescription, string resourcePrefixForName)
        {
            PropertyList paramsList = ParseParamsString(alarmData);

            List<AlarmLogItemData> alarmLogItems = new List<AlarmLogItemData>();

            AlarmLogItemData alarmLogItem ;
            foreach (KeyValuePair<string, string> item in paramsList.Properties)
            {
                alarmLogItem = new AlarmLogItemData(item.Key, item.Value, resourcePrefixForDescription, resourcePrefixForName) ;
                // The item is built before the test, so every pair goes through AlarmLogItemData's
                // constructor even when it is then discarded.
                if (alarmLogItem.GetIntParameter(0) != 0)
                {
                    alarmLogItems.Add(alarmLogItem) ;
                }
            }

            return alarmLogItems.ToArray() ;
        }



        //
        // CONSTRUCTORS
        //


        public TcpProtocolBase()
        {
        }


        //
        // PUBLIC VIRTUAL FUNCTIONS
        //

        public virtual void SetVersion(string softwareVersion, string firmwareVersion)
        {
            System.Version newVersion;
            // Each version is replaced only when System.Version.TryParse accepts it, which needs
            // two to four dot-separated non-negative numbers. "2.0.66" is stored, while null, ""
            // or "2" leave the previous value in place. The two strings are checked separately, so
            // one can update while the other is rejected. The caller's own text is stored, not the
            // parsed Version. The _SkipMajor comparisons later parse that text again through
            // GeneralUtility.
            if (System.Version.TryParse(softwareVersion, out newVersion))
            {
                _softwareVersion = softwareVersion;
            }
            if (System.Version.TryParse(firmwareVersion, out newVersion))
            {
                _firmwareVersion = firmwareVersion;
            }
        }
        public string GetSoftwareVersion()
        {
            return _softwareVersion;
        }
        public string GetFirmwareVersion()
        {
            return _firmwareVersion;
        }
        /// <summary>
        /// Returns the pattern with its {0} placeholder still in it. A subclass can override this
        /// to return a different pattern.
        /// </summary>
        public virtual string GetPreviewImageFileName()
        {
            return PREVIEW_IMAGE_FILE;
        }

        /// <summary>
        /// Compares only the major parts of two version strings as converted by
        /// GeneralUtility.ConvertVersionStringToNumbers. Minor, build and revision play no part in
        /// the result.
        /// </summary>
        private static bool IsSameMajorVersion(string x, string y)
        {
            System.Version firstVersion = GeneralUtility.ConvertVersionStringToNumbers(x);
            System.Version secondVersion = GeneralUtility.ConvertVersionStringToNumbers(y);
            return (firstVersion.Major == secondVersion.Major);
        }
        /// <summary>
        /// Rebuilds a version with its major number replaced, keeping minor, build and revision
        /// from GeneralUtility.ConvertVersionStringToNumbers. The four-argument System.Version
        /// constructor throws for any negative part, so this needs the converter to return all four
        /// parts as numbers of zero or more.
        /// </summary>
        private System.Version ReplaceMajorVersion(string version, int newMajor)
        {
            System.Version sourceVersion = GeneralUtility.ConvertVersionStringToNumbers(version);
            return new System.Version(newMajor, sourceVersion.Minor, sourceVersion.Build, sourceVersion.Revision);
        }

        /// <summary>
        /// True when the stored software version is older than the given one once both majors are
        /// set to 0, so only minor, build and revision decide. Example: stored "5.0.60" against
        /// "2.0.66" compares 0.0.60 with 0.0.66 and returns true, even though 5 is greater than 2.
        /// When the remaining parts are equal, both this and the GreaterThan check return false.
        /// </summary>
        protected bool IsSoftwareVersionLessThan_SkipMajor(string version)
        {
            System.Version x = ReplaceMajorVersion(GetSoftwareVersion(), 0);
            System.Version y = ReplaceMajorVersion(version, 0);

            // Version.CompareTo looks at major, minor, build and revision in that order. With both
            // majors forced to 0, the first difference in the lower parts decides.
            return (x.CompareTo(y) < 0);
        }
        /// <summary>
        /// Same as IsSoftwareVersionLessThan_SkipMajor with the comparison reversed; equal versions
        /// give false. GenerateInputCommandParameters calls it with "2.0.66" to choose between two
        /// parameter layouts. A stored "1.0.67" counts as newer (0.0.67 &gt; 0.0.66), while
        /// "9.0.66" does not.
        /// </summary>
        protected bool IsSoftwareVersionGreaterThan_SkipMajor(string version)
        {
            System.Version x = ReplaceMajorVersion(GetSoftwareVersion(), 0);
            System.Version y = ReplaceMajorVersion(version, 0);

            return (x.CompareTo(y) > 0);
        }

        /// <summary>
        /// Linear search of the shared command table that returns the first spec for the command,
        /// or null when the command is absent. Every caller in this class turns null into an
        /// exception carrying the TCPCMD_NOTSUPPORTED resource text.
        /// </summary>
        public TcpCommandSpec GetTcpCommandSpec(TcpCommandEnum command)
        {
            foreach (TcpCommandSpec spec in TcpCommandSpecList)
            {
                if (spec.Command == command)
                    return spec;
            }
            return null;
        }
        /// <summary>
        /// Same scan as GetTcpCommandSpec but only reports whether the command is present. The
        /// command is checked as given, without going through MapToInternalCommand.
        /// </summary>
        public bool IsCommandSupported(TcpCommandEnum command)
        {
            foreach (TcpCommandSpec spec in TcpCommandSpecList)
            {
                if (spec.Command == command)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The base class answers false for every feature, whatever skipVersionCheck says. A
        /// subclass must override this to report any feature as supported.
        /// </summary>
        public virtual bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
        {
            return false;
        }
        /// <summary>
        /// Identity mapping in the base class: each command stands for itself. An override can
        /// redirect a command to another entry in the table.
        /// </summary>
        public virtual TcpCommandEnum MapToInternalCommand(TcpCommandEnum originalCommand)
        {
            return originalCommand;
        }

        //
        // FORMAT COMMANDS AND PARSE COMMAND OUTPUT
        //

        public byte[] GenerateInputCommand(TcpCommandEnum command, string[] parameters)
        {
            // Builds the bytes for a command: the spec's command text, then the parameters
            // appended by the virtual GenerateInputCommandParameters when ParameterCount is above
            // zero, then a line feed, all encoded as UTF-8. An unknown command throws before
            // anything is built. parameters is not length-checked here, so it must hold every
            // entry the formatter reads (two for WriteInkLevel, for example). Example:
            // SetManualSpeed with {"120"} gives "SET_MANUAL_SPEED 120\n".
            TcpCommandSpec cmdSpec = GetTcpCommandSpec(command);
            if (cmdSpec == null)
            {
                throw new Exception(ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED", command.ToString()));
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(cmdSpec.CommandString); // get base command string
            // Parameterless commands send their command text unchanged. This is how fixed forms
            // such as "PRINT_TRIGGER=ON" carry their value inside the text.
            if (cmdSpec.ParameterCount > 0)
            {
                GenerateInputCommandParameters(sb, cmdSpec, parameters);
            }

            // add line feed to end of string
            if (sb.Length > 0)
            {
                sb.Append("\n");
            }

            // Connect and PromptUser have empty command text and no parameters, so they skip the
            // line feed above and encode to an empty array.
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Turns a request's raw reply into a result kind and strings. The reply bytes are decoded
        /// as UTF-8 and checked by the virtual IsValidCommandOutput. A leading "ACK-" or "ACK - "
        /// is cut, trailing CR/LF removed, and the cleaned text goes to the virtual
        /// ParseCommandOutputData along with the request's own parameters. resultType starts as
        /// Unknown and stays Unknown when the command's parser recognises nothing, which
        /// GenerateCommandOutputUIMessage treats as an error. An unsupported command throws
        /// NotSupportedException, an invalid reply throws a plain Exception, and a missing reply
        /// throws TimeoutException except in the two cases below that get substitute text.
        /// </summary>
        public void ParseCommandOutput(TcpCommandEnum command, TcpRequest request, out TcpFtpCommandResultEnum resultType, out string[] results)
        {
            resultType = TcpFtpCommandResultEnum.Unknown;
            results = null;

            string error = string.Empty;

            TcpCommandSpec cmdSpec = GetTcpCommandSpec(command);
            if (cmdSpec == null)
            {
                error = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED", command.ToString());
                throw new NotSupportedException(error);
            }

            string commandOutput = string.Empty;
            byte[] commandOutputBytes = request.Output ;
            // When there is no reply at all, ResetPrinter is given the exact success text its
            // parser accepts ("FPGA RECONFIGURE Complete" once the ACK is cut), and PromptUser is
            // given a plain acknowledgement. Every other command treats missing data as a timeout
            // whose message names the command.
            if (commandOutputBytes == null || commandOutputBytes.Length == 0)
            {
                if (cmdSpec.Command == TcpCommandEnum.ResetPrinter)
                {
                    commandOutput = "ACK-FPGA RECONFIGURE Complete\n";
                }
                else if (cmdSpec.Command == TcpCommandEnum.PromptUser)
                {
                    // This is to work around the printer's prompt bug.
                    commandOutput = "ACK-PROMPTUSER\n";
                }
                else
                {
                    error = ThisUtils.GetResourceString("TCPCMD_NOACKDATA", cmdSpec.Command);
                    throw new TimeoutException(error);
                }
            }
            else
            {
                commandOutput = Encoding.UTF8.GetString(commandOutputBytes);

                // The validity check runs only on real replies. The substitute texts above already
                // start with "ACK-" and never reach it.
                if (!IsValidCommandOutput(cmdSpec, commandOutput))
                {
                    // for invalid command output, throw an exception
                    error = "Invalid command output detected - " + command + ": " + commandOutput;
                    throw new Exception(error);
                }
            }

            // The builder holds the working copy. The prefix tests below read the original string
            // while the removals act on the builder.
            StringBuilder sb = new StringBuilder(commandOutput);

            // The two prefixes cannot both match, because "ACK - " has a space where "ACK-" has a
            // hyphen, so at most one removal runs. Example: "ACK-Purge Started\r\n" becomes "Purge
            // Started" once the trailing loop below has also run.
            if (commandOutput.StartsWith("ACK-"))
                sb.Remove(0, 4);

            if (commandOutput.StartsWith("ACK - "))
                sb.Remove(0, 6);

            // remove crlf
            while (sb.Length > 0 && (sb[sb.Length - 1] == '\n' || sb[sb.Length - 1] == '\r'))
            {
                sb.Remove(sb.Length - 1, 1);
            }

            // results is sized from ResultCount and its first slot filled with the cleaned reply.
            // A parser that recognises a reply only partly therefore still leaves the reply text
            // in results[0]. With ResultCount 0, results stays null. The parsers for such commands
            // either leave results alone or, in the default branch, create their own one-slot
            // array.
            if (cmdSpec.ResultCount > 0)
            {
                results = new string[cmdSpec.ResultCount];
                results[0] = sb.ToString();
            }

            // request.Parameters is passed so a parser can echo what was sent. PromptUser, for
            // instance, returns its first parameter as the result.
            ParseCommandOutputData(cmdSpec, request.Parameters, sb.ToString(), ref resultType, ref results);
        }

        //
        // COMMAND PARSING UTIL FUNCTIONS
        //

        public virtual string GenerateInputCommandUIMessage(TcpCommandEnum command, string[] parameters)
        {
            // Produces the text shown to a user for an outgoing command. It first tries the
            // resource named by UIMessageResourceNameBase, formatted with the parameters. If that
            // is empty, it falls back to the command text built by the same parameter formatter
            // used for sending, without the line feed. Too few parameters throw before the try
            // block. Any exception inside it, such as a failing format or parameter build, is
            // caught and its message returned, so callers get a string rather than an exception in
            // those cases.
            TcpCommandSpec cmdSpec = GetTcpCommandSpec(command);
            if (cmdSpec == null)
            {
                string error = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED", command.ToString());
                throw new Exception(error);
            }

            // This is only a count check. A null array is rejected when parameters are needed, but
            // the values are not inspected. Example: WriteInkLevel needs 2, so {"80"} throws "2
            // parameters required for this command.".
            if (cmdSpec.ParameterCount > 0 && (parameters == null || parameters.Length < cmdSpec.ParameterCount))
                throw new Exception(cmdSpec.ParameterCount + " parameters required for this command.");

            string msg;
            try
            {
                msg = ThisUtils.GetResourceString(cmdSpec.UIMessageResourceNameBase, parameters);
                // An empty resource means no UI text is defined for this command, so the raw
                // command text is shown instead.
                if (string.IsNullOrEmpty(msg))
                {
                    StringBuilder sb = new StringBuilder(cmdSpec.CommandString); // get base command string
                    if (cmdSpec.ParameterCount > 0)
                        GenerateInputCommandParameters(sb, cmdSpec, parameters);

                    msg = sb.ToString();
                }

                // Auto data can contain raw line breaks. Replacing them with <LF> and <CR> keeps
                // the message on one visible line, and this applies to both the resource text and
                // the fallback.
                if (command == TcpCommandEnum.WriteAutoData)
                {
                    // escape esc characters
                    msg = msg.Replace("\n", "<LF>");
                    msg = msg.Replace("\r", "<CR>");
                }
            }
            catch (Exception ex)
            {
                // Catching here turns formatting or parameter errors into the displayed text
                // instead of letting them escape to the caller.
                msg = ex.Message;
            }

            return msg;
        }
        /// <summary>
        /// Produces the text shown for a parsed reply. The resource name is the command's
        /// UIMessageResourceNameBase, plus "_RET", plus the integer value of resultType, formatted
        /// with the results. Each outcome of a command therefore has its own message: a
        /// ReadInkLevel Failure looks up TCPCMD_READINKLEVEL_RET followed by Failure's numeric
        /// value. An unknown command, an Unknown result or too few results throw. An exception
        /// during the lookup becomes the returned text.
        /// </summary>
        public virtual string GenerateCommandOutputUIMessage(TcpCommandEnum command, TcpFtpCommandResultEnum resultType, string[] results)
        {
            TcpCommandSpec cmdSpec = GetTcpCommandSpec(command);
            if (cmdSpec == null)
            {
                string error = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED", command.ToString());
                throw new Exception(error);
            }

            // Unknown means ParseCommandOutputData matched nothing. Instead of a message, this
            // throws the TCPCMD_UNKNOWNOUTPUT text carrying results[0], which ParseCommandOutput
            // fills with the cleaned reply when the command has results.
            if (resultType == TcpFtpCommandResultEnum.Unknown)
            {
                string resStr = string.Empty;
                if (results != null && results.Length > 0)
                    resStr = results[0];
                throw new Exception(ThisUtils.GetResourceString("TCPCMD_UNKNOWNOUTPUT", resStr));
            }

            // Only the array length is checked against ResultCount. Slots can still be null where
            // a parser left them unset, such as results[1] after a print-head enable reply with no
            // '='.
            if (cmdSpec.ResultCount > 0 && (results == null || results.Length < cmdSpec.ResultCount))
                throw new Exception(cmdSpec.ResultCount + " result data required for this command.");

            string msg;
            try
            {
                // The cast writes the enum's numeric value into the name, so renumbering
                // TcpFtpCommandResultEnum would change which resources are looked up.
                string msgBase = cmdSpec.UIMessageResourceNameBase + "_RET" + (int)resultType;
                msg = ThisUtils.GetResourceString(msgBase, results);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }

            return msg;
        }

        /// <summary>
        /// Virtual hook that returns the localized CMD_POWERCYCLE_PRINTER text. A subclass can
        /// return a different prompt.
        /// </summary>
        public virtual string GetPowerCyclePrompt()
        {
            return ThisUtils.GetResourceString("CMD_POWERCYCLE_PRINTER");
        }

        /// <summary>
        /// True only when ParseAlarmData, through the virtual instance overload, finds no entry
        /// with a non-zero value. An empty string therefore counts as OK.
        /// </summary>
        public virtual bool IsAlarmDataOK(string alarmData)
        {
            AlarmLogItemData[] alarms = ParseAlarmData(alarmData);
            return (alarms.Length == 0);
        }
        /// <summary>
        /// Instance overload that fixes the resource prefixes: ALARMLOG_ for descriptions and
        /// ALARMLOG_NAME_ for names. Overriding it also changes what IsAlarmDataOK sees.
        /// </summary>
        public virtual AlarmLogItemData[] ParseAlarmData(string alarmData)
        {
            return TcpProtocolBase.ParseAlarmData(alarmData, "ALARMLOG_", "ALARMLOG_NAME_");
        }
        /// <summary>
        /// Looks up the ALARMLOG_ resource for a property name upper-cased with invariant rules, so
        /// "temp" maps to ALARMLOG_TEMP. prop must not be null.
        /// </summary>
        public virtual string GetAlarmLogString(string prop)
        {
            return ThisUtils.GetResourceString("ALARMLOG_" + prop.ToUpperInvariant());
        }

        //
        // PRIVATE AND PROTECTED FUNCTIONS
        //

        protected static void RemoveCommand(IList<TcpCommandSpec> specList, TcpCommandEnum command)
        {
            // Removes every spec for the command from a list, not just the first. The loop runs
            // from the end so that RemoveAt only shifts entries already visited; a forward loop
            // would skip the entry after each removal. Nothing happens when the command is absent.
            for (int i = specList.Count - 1; i >= 0; i--)
            {
                if (specList[i].Command == command)
                {
                    specList.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Applies the same backward removal for each command in the array in turn. A repeated
        /// command in the array is harmless, because the second pass finds nothing. Because
        /// InitializeTcpCommandSpecList returns a new list on each call, these helpers can trim
        /// that list without touching the shared table.
        /// </summary>
        protected static void RemoveCommands(IList<TcpCommandSpec> specList, TcpCommandEnum[] commands)
        {
            foreach (TcpCommandEnum cmd in commands)
            {
                for (int i = specList.Count - 1; i >= 0; i--)
                {
                    if (specList[i].Command == cmd)
                    {
                        specList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new command table on every call. Each TcpCommandSpec pairs a command with its
        /// command text, two counts and the base name of its UI resources. The counts match how the
        /// formatter and parser index parameters and results, as ParameterCount and ResultCount:
        /// ReadDiskUsage has 0 and 3 and its parser fills three results, and WriteInkLevel has 2
        /// and 1 and its formatter reads two parameters. Text ending in a space or '=' is followed
        /// directly by the appended parameter. Text that already carries a value, such as
        /// "PRINT_TRIGGER=ON", takes none.
        /// </summary>
        protected static List<TcpCommandSpec> InitializeTcpCommandSpecList()
        {
            List<TcpCommandSpec> specList = null;

            try
            {
                specList = new List<TcpCommandSpec>();

                // Connect and PromptUser have empty command text, so GenerateInputCommand produces
                // no bytes for them. They still have specs for reply parsing and UI messages, and
                // Connect expects two results.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.Connect, "", 0, 2, "TCPCMD_CONNECT"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.PromptUser, "", 0, 1, "TCPCMD_PROMPTUSER"));

                // Upper and lower case of the same letter are separate commands: "A" and "a"
                // enable and disable the print-complete acknowledgement.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.EnablePrintCompleteAck, "A", 0, 0, "TCPCMD_ENABLEPRINTCOMPLETE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.DisablePrintCompleteAck, "a", 0, 0, "TCPCMD_DISABLEPRINTCOMPLETE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.BuildMessage, "B", 0, 1, "TCPCMD_BUILDMESSAGE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadBuildTime, "b", 0, 1, "TCPCMD_READBUILDTIME"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadAutoDataStatus, "C", 0, 1, "TCPCMD_READAUTODATASTATUS"));
                // WriteAutoData's single parameter is appended straight after "D" with no
                // separator, and its reply is exempt from the ACK-prefix check.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.WriteAutoData, "D", 1, 1, "TCPCMD_WRITEAUTODATA"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.WriteWorkingFileName, "N", 1, 1, "TCPCMD_WRITEWORKINGFILENAME"));
                // The trailing space in texts such as "BUILD_MESSAGE " is the only separator
                // before the appended parameter; without it the two would run together.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.WriteWorkingFileNameAndBuildMessage, "BUILD_MESSAGE ", 1, 1, "TCPCMD_WRITEWORKINGFILENAMEANDBUILDMESSAGE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadLastMessageBuilt, "n", 0, 1, "TCPCMD_READLASTMSGBUILT"));

                // WriteInkLevel has two parameters, which the formatter writes in reverse order
                // after "O".
                specList.Add(new TcpCommandSpec(TcpCommandEnum.WriteInkLevel, "O", 2, 1, "TCPCMD_WRITEINKLEVEL"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadInkLevel, "o", 0, 1, "TCPCMD_READINKLEVEL"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.CreatePrintBitmap, "P", 0, 1, "TCPCMD_CREATEPRINTBITMAP"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.WriteSystemDateTime, "T", 1, 1, "TCPCMD_WRITEDATETIME"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadSystemDateTime, "t", 0, 1, "TCPCMD_READDATETIME"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadDiskUsage, "U", 0, 3, "TCPCMD_READDISKUSAGE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadVersion, "V", 0, 1, "TCPCMD_READVERSION"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetFirmwareVersion, "GET_FIRMWARE_VERSION", 0, 1, "TCPCMD_GETFIRMWAREVERSION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadPrintheadVersion, "GET_PRINTHEAD_VERSION", 0, 1, "TCPCMD_READPRINTHEADVERSION"));


                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetManualSpeed, "SET_MANUAL_SPEED ", 1, 1, "TCPCMD_SETMANUALSPEED"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetManualSpeed, "GET_MANUAL_SPEED", 0, 1, "TCPCMD_GETMANUALSPEED"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetEncoderTimeout, "SET_ENCODER_TIMEOUT ", 1, 1, "TCPCMD_SETENCODERTIMEOUT"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderTimeout, "GET_ENCODER_TIMEOUT", 0, 1, "TCPCMD_GETENCODERTIMEOUT"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetPrintDirection, "SET_PRINT_DIRECTION ", 1, 1, "TCPCMD_SETPRINTDIRECTION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetPrintDirection, "GET_PRINT_DIRECTION", 0, 1, "TCPCMD_GETPRINTDIRECTION"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetPrintDelay, "SET_PRINT_DELAY ", 1, 1, "TCPCMD_SETPRINTDELAY"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetPrintDelay, "GET_PRINT_DELAY", 0, 1, "TCPCMD_GETPRINTDELAY"));

                // A set command and its query often share one stem. "ENCODER=" gets a value
                // appended, while "ENCODER=QUERY" is a complete parameterless command.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetEncoderStatus, "ENCODER=", 1, 1, "TCPCMD_SETENCODERSTATUS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderStatus, "ENCODER=QUERY", 0, 1, "TCPCMD_GETENCODERSTATUS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderSpeed, "GET_ENCODER_SPEED", 0, 1, "TCPCMD_GETENCODERSPEED"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetRepeatTrigger, "SET_REPEAT_TRIGGER=", 1, 1, "TCPCMD_SETREPEATTRIGGER"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetRepeatTrigger, "GET_REPEAT_TRIGGER", 0, 1, "TCPCMD_GETREPEATTRIGGER"));

                // StartPrinting and StopPrinting are fixed forms of WritePrintStatus, and their
                // parsers expect the same text echoed back.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadPrintStatus, "PRINT_TRIGGER=QUERY", 0, 1, "TCPCMD_READPRINTSTATUS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.WritePrintStatus, "PRINT_TRIGGER=", 1, 1, "TCPCMD_WRITEPRINTSTATUS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.StartPrinting, "PRINT_TRIGGER=ON", 0, 1, "TCPCMD_STARTPRINTING"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.StopPrinting, "PRINT_TRIGGER=OFF", 0, 1, "TCPCMD_STOPPRINTING"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetManualRepeatPrint, "GET_MANUAL_REPEAT_PRINT", 0, 1, "TCPCMD_GETREPEATPRINTSTATUS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetManualRepeatPrint, "SET_MANUAL_REPEAT_PRINT=", 1, 1, "TCPCMD_SETREPEATPRINTSTATUS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.StartRepeatPrinting, "SET_MANUAL_REPEAT_PRINT=1", 0, 1, "TCPCMD_STARTREPEATPRINTING"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.StopRepeatPrinting, "SET_MANUAL_REPEAT_PRINT=0", 0, 1, "TCPCMD_STOPREPEATPRINTING"));

                // GET_SPIT_SETTINGS takes a parameter even though it is a read. SET_SPIT_SETTINGS
                // takes two and declares no results, so its parser only sets the result kind.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetSpitSettings, "GET_SPIT_SETTINGS ", 1, 1, "TCPCMD_GETSPITSETTINGS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetSpitSettings, "SET_SPIT_SETTINGS=", 2, 0, "TCPCMD_SETSPITSETTINGS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetSpitActive, "GET_SPIT_ACTIVE", 0, 1, "TCPCMD_GETSPITACTIVE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadProductionCounter, "PRODUCTION_COUNTER=QUERY", 0, 1, "TCPCMD_READPRODUCTIONCOUNTER"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.WriteProductionCounter, "PRODUCTION_COUNTER=", 1, 1, "TCPCMD_WRITEPRODUCTIONCOUNTER"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadNonResetProductionCounter, "PRODUCTION_COUNTER_NORESET=QUERY", 0, 1, "TCPCMD_READPRODCOUNTERNONRESET"));

                // GET_PURGE_COUNT has no trailing separator. The formatter appends its numeric
                // parameter directly, or nothing when the parameter converts to -1.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadPurgeCount, "GET_PURGE_COUNT", 1, 1, "TCPCMD_READPURGECOUNT"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadSerialNumber, "READ_SERIAL_NUMBER", 0, 1, "TCPCMD_READSERIALNUMBER"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetPrinterName, "PRINTER_NAME=QUERY", 0, 1, "TCPCMD_GETPRINTERNAME"));

                // GetActiveCounters and SetCounterInfo are formatted differently depending on
                // whether the stored software version, ignoring its major part, is above 2.0.66.
                // GetCounterInfo takes two parameters written in reverse order.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetActiveCounters, "GET_ACTIVE_COUNTERS ", 1, 1, "TCPCMD_GETACTIVECOUNTERS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetCounterInfo, "GET_COUNTER_INFO ", 2, 1, "TCPCMD_GETCOUNTERINFO"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetCounterInfo, "SET_COUNTER_INFO ", 3, 1, "TCPCMD_SETCOUNTERINFO"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetInkCountDrops, "GET_INK_COUNT_DROPS", 0, 1, "TCPCMD_GETINKCOUNTDROPS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetInkCountDrops, "SET_INK_COUNT_DROPS=", 1, 1, "TCPCMD_SETINKCOUNTDROPS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetInkCombineBags, "GET_INK_COMBINE_BAGS", 0, 1, "TCPCMD_GETINKCOMBINEBAGS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetInkCombineBags, "SET_INK_COMBINE_BAGS=", 1, 1, "TCPCMD_SETINKCOMBINEBAGS"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetCustomKeyboard, "GET_CUSTOM_KEYBOARD", 0, 1, "TCPCMD_GETCUSTOMKEYBOARD"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetCustomKeyboard, "SET_CUSTOM_KEYBOARD=", 1, 1, "TCPCMD_SETCUSTOMKEYBOARD"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.WriteConfigFile, "WRITE_CONFIG_FILE", 0, 1, "TCPCMD_WRITECONFIGFILE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetOperatorMode, "GET_OPERATOR_MODE", 0, 1, "TCPCMD_GETOPERATORMODE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetOperatorMode, "SET_OPERATOR_MODE=", 1, 1, "TCPCMD_SETOPERATORMODE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetDotSize, "GET_DOT_SIZE", 0, 1, "TCPCMD_GETDOTSIZE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetDotSize, "SET_DOT_SIZE ", 1, 1, "TCPCMD_SETDOTSIZE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetCharacterWidth, "GET_CHARACTER_WIDTH", 0, 1, "TCPCMD_GETCHARACTERWIDTH"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetCharacterWidth, "SET_CHARACTER_WIDTH ", 1, 1, "TCPCMD_SETCHARACTERWIDTH"));

                // The print-head enable get and set return two results, the two parts around '='
                // in a "PRINTHEAD_ENABLE x=y" reply.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetPrintheadEnable, "GET_PRINTHEAD_ENABLE ", 1, 2, "TCPCMD_GETPRINTHEADENABLE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetPrintheadEnable, "SET_PRINTHEAD_ENABLE ", 2, 2, "TCPCMD_SETPRINTHEADENABLE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetHeadSpacing, "GET_HEAD_SPACING ", 1, 1, "TCPCMD_GETHEADSPACING"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetHeadSpacing, "SET_HEAD_SPACING ", 2, 1, "TCPCMD_SETHEADSPACING"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetGeminiHorizontal, "GET_DOUBLEMAX_HORIZONTAL", 0, 1, "TCPCMD_GETGEMINIHORIZONTAL"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetGeminiHorizontal, "SET_DOUBLEMAX_HORIZONTAL ", 1, 1, "TCPCMD_SETGEMINIHORIZONTAL"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetGeminiVertical, "GET_DOUBLEMAX_VERTICAL", 0, 1, "TCPCMD_GETGEMINIVERTICAL"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetGeminiVertical, "SET_DOUBLEMAX_VERTICAL ", 1, 1, "TCPCMD_SETGEMINIVERTICAL"));

                // Both purge commands start with "i". StartPurge appends two space-separated
                // parameters, StopPurge sends "i0" followed by a space and one parameter, and
                // neither declares results.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.StartPurge, "i", 2, 0, "TCPCMD_STARTPURGE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.StopPurge, "i0", 1, 0, "TCPCMD_STOPPURGE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderDivider, "GET_ENCODER_DIVIDER", 0, 1, "TCPCMD_GETENCODERDIVIDER"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetEncoderDivider, "SET_ENCODER_DIVIDER ", 1, 1, "TCPCMD_SETENCODERDIVIDER"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetInkSystemConfigVersion, "GET_INK_VERSION", 0, 1, "TCPCMD_GETINKVERSION"));
                // The checksum command returns two results, the file name and the digest, taken
                // from an "MD5 for name=digest" reply.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadMD5CheckSum, "M", 0, 2, "TCPCMD_READMD5CHECKSUM"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadPrintRegister, "PRINT_REG ", 1, 1, "TCPCMD_READPRINTREGISTER"));

                // The system-information reply keeps its comma-separated payload intact as one
                // result.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetSystemInformation, "GET_SYSTEM_INFORMATION", 0, 1, "TCPCMD_GETSYSTEMINFORMATION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReloadConfig, "RELOAD_CONFIG", 0, 1, "TCPCMD_RELOADCONFIG"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetBacklight, "SET_BACKLIGHT ", 1, 1, "TCPCMD_SETBACKLIGHT"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ReadSystemStatus, "LED_STATUS", 0, 1, "TCPCMD_READSYSTEMSTATUS"));

                // Update and cleaning operations come in pairs: a start command, and a status
                // command whose parser can report InProgress.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.StartSoftwareUpdate, "SW_UPDATE_BEGIN", 0, 1, "TCPCMD_STARTSOFTWAREUPDATE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CheckSoftwareUpdatingStatus, "SW_UPDATE_STATUS", 0, 1, "TCPCMD_CHECKSOFTWAREUPDATE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.StartFPGAUpdate, "FPGA_PROGRAM", 0, 1, "TCPCMD_STARTFPGAUPDATE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CheckFPGAUpdatingStatus, "FPGA_STATUS", 0, 1, "TCPCMD_CHECKFPGAUPDATE"));

                // The only entry whose text is a format pattern. The formatter clears the builder
                // and fills {0} with the first parameter, so head 2 gives "PH2_PROGRAM".
                specList.Add(new TcpCommandSpec(TcpCommandEnum.StartPrintheadSoftwareUpdate, "PH{0}_PROGRAM", 1, 1, "TCPCMD_STARTPRINTHEADSOFTWAREUPDATE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CheckPrintheadSoftwareUpdatingStatus, "PH_PROGRAM_STATUS", 0, 1, "TCPCMD_CHECKPRINTHEADSOFTWAREUPDATE"));

                // A reset may produce no reply at all. ParseCommandOutput then supplies the
                // success text for it.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ResetPrinter, "FPGA_RECONFIGURE", 0, 1, "TCPCMD_RESETPRINTER"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetNetworkConfig, "GET_NETWORK_CONFIG", 0, 1, "TCPCMD_GETNETWORKCONFIG"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.StartFileCleaning, "FILE_CLEAN", 0, 1, "TCPCMD_STARTFILECLEAN"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CheckFileCleaningStatus, "FILE_CLEAN_STATUS", 0, 1, "TCPCMD_CHECKFILECLEAN"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteMulticastIP, "GET_REMOTE_MULTICAST", 0, 1, "TCPCMD_GETREMOTEMULTICASTIP"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteMulticastIP, "SET_REMOTE_MULTICAST=", 1, 1, "TCPCMD_SETREMOTEMULTICASTIP"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteMulticastPort, "GET_REMOTE_UDP_PORT", 0, 1, "TCPCMD_GETREMOTEMULTICASTPORT"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteMulticastPort, "SET_REMOTE_UDP_PORT=", 1, 1, "TCPCMD_SETREMOTEMULTICASTPORT"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteTcpPort, "GET_REMOTE_TCP_PORT", 0, 1, "TCPCMD_GETREMOTETCPPORT"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteTcpPort, "SET_REMOTE_TCP_PORT=", 1, 1, "TCPCMD_SETREMOTETCPPORT"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteServerName, "GET_REMOTE_NAME", 0, 1, "TCPCMD_GETREMOTESERVERNAME"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteServerName, "SET_REMOTE_NAME=", 1, 1, "TCPCMD_SETREMOTESERVERNAME"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteServerIP, "GET_REMOTE_IP", 0, 1, "TCPCMD_GETREMOTESERVERIP"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteServerIP, "SET_REMOTE_IP=", 1, 1, "TCPCMD_SETREMOTESERVERIP"));

                // REMOTE= is followed by the mode value, while REMOTE=QUERY reads it; both replies
                // share the "REMOTE=" form.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteMode, "REMOTE=QUERY", 0, 1, "TCPCMD_GETREMOTEMODE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteMode, "REMOTE=", 1, 1, "TCPCMD_SETREMOTEMODE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetWriteDelay, "SET_WRITE_DELAY=", 1, 1, "TCPCMD_SETWRITEDELAY"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetInkCartridgeChange, "SET_INK_CARTRIDGE_CHANGE ", 2, 1, "TCPCMD_SETINKCARTRIDGECHANGE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetDateFormat, "GET_DATEFORMAT", 0, 1, "TCPCMD_GETDATEFORMAT"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetDateFormat, "SET_DATEFORMAT=", 1, 1, "TCPCMD_SETDATEFORMAT"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetPeakEncoderSpeed, "GET_PEAK_ENCODER_SPEED", 0, 1, "TCPCMD_GETPEAKENCODERSPEED"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ResetPeakEncoderSpeed, "RESET_PEAK_ENCODER_SPEED", 0, 1, "TCPCMD_RESETPEAKENCODERSPEED"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetStaticIP, "GET_STATIC_IP", 0, 1, "TCPCMD_GETSTATICIP"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetStaticIP, "SET_STATIC_IP=", 1, 1, "TCPCMD_SETSTATICIP"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetNetIFType, "GET_IFTYPE", 0, 1, "TCPCMD_GETNETIFTYPE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetNetIFType, "SET_IFTYPE=", 1, 1, "TCPCMD_SETNETIFTYPE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetWifiSSID, "GET_WIFI_SSID", 0, 1, "TCPCMD_GETWIFISSID"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetWifiSSID, "SET_WIFI_SSID=", 1, 1, "TCPCMD_SETWIFISSID"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetWifiPassword, "SET_WIFI_PASSWORD=", 1, 1, "TCPCMD_SETWIFIPASSWORD"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetLanguage, "GET_LANGUAGE", 0, 1, "TCPCMD_GETLANGUAGE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetLanguage, "SET_LANGUAGE=", 1, 1, "TCPCMD_SETLANGUAGE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetLanguageList, "GET_SUPPORTED_LANGUAGES", 0, 1, "TCPCMD_GETLANGUAGELIST"));

                // Alarm replies carry a comma list of name=value pairs after the first space,
                // which the static alarm parsers turn into items.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetAlarmData, "GET_ALARM_DATA", 0, 1, "TCPCMD_GETALARMDATA"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.ClearAlarmData, "CLEAR_ALARM_DATA ", 1, 1, "TCPCMD_CLEARALARMDATA"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetHeadTemperature, "GET_PRINTHEAD_TEMPERATURE ", 1, 1, "TCPCMD_GETHEADTEMPERATURE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetPrintheadInkType, "GET_P500_HEAD_TYPE=", 1, 1, "TCPCMD_GETPRINTHEADINKTYPE"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetDpiX, "GET_CPMAX_DPI", 0, 1, "TCPCMD_GETDPIX"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetDpiX, "SET_CPMAX_DPI=", 1, 1, "TCPCMD_SETDPIX"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderDirection, "GET_ENCODER_DIRECTION", 0, 1, "TCPCMD_GETENCODERDIRECTION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetEncoderDirection, "SET_ENCODER_DIRECTION=", 1, 1, "TCPCMD_SETENCODERDIRECTION"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetEnabled, "GET_COGNEX_ENABLED", 0, 1, "TCPCMD_COGNEXGETENABLED"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetDistanceTime, "GET_COGNEX_DISTANCE_TIME", 0, 1, "TCPCMD_COGNEXGETDISTANCETIME"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetTriggerSpeed, "GET_COGNEX_TRIGGER_SPEED", 0, 1, "TCPCMD_COGNEXGETTRIGGERSPEED"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetDelay, "GET_COGNEX_DELAY", 0, 1, "TCPCMD_COGNEXGETDELAY"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetPhotocellDistance, "GET_COGNEX_PHOTOCELL_DISTANCE", 0, 1, "TCPCMD_COGNEXGETPCDISTANCE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetLightDuration, "GET_COGNEX_LIGHT_DURATION", 0, 1, "TCPCMD_COGNEXGETLIGHTDURATION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetOutputDelay, "GET_COGNEX_OUTPUT_DELAY", 0, 1, "TCPCMD_COGNEXGETOUTPUTDELAY"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetDelayDuration, "GET_COGNEX_", 0, 1, "TCPCMD_COGNEXGETDELAYDURATION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetIPAddress, "GET_COGNEX_IP_ADDRESS", 0, 1, "TCPCMD_COGNEXGETIPADDRESS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetName, "GET_COGNEX_NAME", 0, 1, "TCPCMD_COGNEXGETNAME"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetTrained, "GET_COGNEX_TRAINED", 0, 1, "TCPCMD_COGNEXGETTRAINED"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexGetReportingEnabled, "GET_COGNEX_REPORTING_ENABLED", 0, 1, "TCPCMD_COGNEXGETREPORTINGENABLED"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetEnabled, "SET_COGNEX_ENABLED=", 1, 1, "TCPCMD_COGNEXSETENABLED"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetDistanceTime, "SET_COGNEX_DISTANCE_TIME=", 1, 1, "TCPCMD_COGNEXSETDISTANCETIME"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetTriggerSpeed, "SET_COGNEX_TRIGGER_SPEED=", 1, 1, "TCPCMD_COGNEXSETTRIGGERSPEED"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetDelay, "SET_COGNEX_DELAY=", 1, 1, "TCPCMD_COGNEXSETDELAY"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetPhotocellDistance, "SET_COGNEX_PHOTOCELL_DISTANCE=", 1, 1, "TCPCMD_COGNEXSETPCDISTANCE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetLightDuration, "SET_COGNEX_LIGHT_DURATION=", 1, 1, "TCPCMD_COGNEXSETLIGHTDURATION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetOutputDelay, "SET_COGNEX_OUTPUT_DELAY=", 1, 1, "TCPCMD_COGNEXSETOUTPUTDELAY"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetDelayDuration, "SET_COGNEX_DELAY_DURATION=", 1, 1, "TCPCMD_COGNEXSETDELAYDURATION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetIPAddress, "SET_COGNEX_IP_ADDRESS=", 1, 1, "TCPCMD_COGNEXSETIPADDRESS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexSetName, "SET_COGNEX_NAME=", 1, 1, "TCPCMD_COGNEXSETNAME"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexTest, "COGNEX_TEST", 0, 1, "TCPCMD_COGNEXTEST"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CognexScan, "COGNEX_SCAN", 0, 0, "TCPCMD_COGNEXSCAN"));

                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetSquidConnectPrintEnabled, "GET_SQUIDCONNECT_PRINT_ENABLED", 0, 1, "TCPCMD_GETSQUIDCONNECTPRINTENABLED"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetSquidConnectPrintEnabled, "SET_SQUIDCONNECT_PRINT_ENABLED ", 1, 1, "TCPCMD_SETSQUIDCONNECTPRINTENABLED"));

                // This status query sends "IO8 " followed by its single parameter and expects an
                // "IO8=" reply.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetSquidConnectStatus, "IO8 ", 1, 1, "TCPCMD_GETIOSTATUS"));
                // GET_SYSID= and SET_SYSID= both return two results, split from a "SYSID_x=y"
                // reply. The setter sends its two parameters separated by a space.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.GetSysID, "GET_SYSID=", 1, 2, "TCPCMD_GETSYSID"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.SetSysID, "SET_SYSID=", 2, 2, "TCPCMD_SETSYSID"));


                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetPrintParams, "CIJ_PRINTPARAM_GET", 0, 1, "TCPCMD_CIJGETPRINTPARAM"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJSetPrintParams, "CIJ_PRINTPARAM_SET ", 1, 1, "TCPCMD_CIJSETPRINTPARAM"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetSystemParams, "CIJ_SYSTEMPARAM_GET", 0, 1, "TCPCMD_CIJGETSYSTEMPARAM"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJSetSystemParams, "CIJ_SYSTEMPARAM_SET ", 1, 1, "TCPCMD_CIJSETSYSTEMPARAM"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetAlarmParams, "CIJ_ALARMPARAM_GET", 0, 1, "TCPCMD_CIJGETALARMPARAM"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJSetAlarmParams, "CIJ_ALARMPARAM_SET ", 1, 1, "TCPCMD_CIJSETALARMPARAM"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJInkOperation, "CIJ_INKOPERATION ", 1, 1, "TCPCMD_CIJINKOPERATION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJInkOperationStatus, "CIJ_INKOPERATION_STATUS", 0, 1, "TCPCMD_CIJINKOPERATIONSTATUS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJInkJettingStatus, "CIJ_INKJETTING_STATUS", 0, 1, "TCPCMD_CIJINKJETTINGSTATUS"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetStatusData, "CIJ_STATUSDATA_GET", 0, 1, "TCPCMD_CIJGETSTATUSDATA"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetAlarmData, "CIJ_ALARMDATA_GET", 0, 1, "TCPCMD_CIJGETALARMDATA"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJClearAlarmData, "CIJ_ALARMDATA_CLEAR ", 1, 1, "TCPCMD_CLEARALARMDATA"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJViscosityAdjust, "CIJ_VISCOSITY_ADJUST ", 1, 1, "TCPCMD_CIJVISCOSITYADJUST"));
                // Commands with no results and no parser case, such as these three, reach the
                // default branch, which reports Success with the reply text.
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJSolventSupplement, "CIJ_SOLVENT_SUPPLEMENT", 0, 0, "TCPCMD_CIJSOLVENTSUPPLEMENT"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJEmtpyTubeStart, "CIJ_EMPTY_TUBE_START", 0, 0, "TCPCMD_CIJEMPTYTUBESTART"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJEmtpyTubeStop, "CIJ_EMPTY_TUBE_STOP", 0, 0, "TCPCMD_CIJEMPTYTUBESTOP"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJDeviceDiagnostic, "CIJ_DEVICE_DIAGNOSTIC ", 1, 1, "TCPCMD_CIJDEVICEDIAG"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJCleanForLongTermShutOff, "CIJ_CLEAN_LONG_TERM ", 1, 1, "TCPCMD_CIJCLEANFORLONGTERMSHUTOFF"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJCleanForShortTermShutOff, "CIJ_CLEAN_SHORT_TERM ", 1, 1, "TCPCMD_CIJCLEANFORSHORTTERMSHUTOFF"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetVersion, "CIJ_GET_VERSION", 0, 1, "TCPCMD_CIJGETVERSION"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetChipInfo, "CIJ_GET_CHIPINFO", 0, 1, "TCPCMD_CIJGETCHIPINFO"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetRFIDChipMode, "CIJ_GET_CHIPMODE", 0, 1, "TCPCMD_CIJGETCHIPMODE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetPressureState, "CIJ_GET_PRESSURE_STATE", 0, 1, "TCPCMD_CIJGETPRESSURESTATE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetPrintheadHeaterState, "CIJ_PH_HEATING = QUERY", 0, 1, "TCPCMD_CIJGETPRESSURESTATE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJCancelPrintheadHeating, "CIJ_PH_HEATING = CANCEL", 0, 1, "TCPCMD_CIJGETPRESSURESTATE"));
                specList.Add(new TcpCommandSpec(TcpCommandEnum.CIJInkValueOnOff, "CIJ_INKVALVE ", 1, 1, "TCPCMD_CIJINKVALVE"));

                return specList;
            }
            catch
            {
                // On any failure the partial list is cleared and dropped, and a generic exception
                // is thrown instead. The caller never receives a half-built table, and
                // TcpCommandSpecList stays null for a later retry. The original exception is not
                // attached to the new one.
                if (specList != null)
                {
                    specList.Clear();
                    specList = null;
                }

                throw new Exception("Failed to initialize AutoPilotProtocol command spec list.");
            }
        }

        /// <summary>
        /// A reply is valid when it starts with "ACK-" or "ACK -". Connect and WriteAutoData are
        /// accepted whatever they start with, and their parsers match the reply text as it is. The
        /// test is case-sensitive and looks only at the start, so everything after the prefix is
        /// left to ParseCommandOutputData. The method is virtual, so a subclass can apply other
        /// rules.
        /// </summary>
        protected virtual bool IsValidCommandOutput(TcpCommandSpec spec, string output)
        {
            if (spec.Command != TcpCommandEnum.Connect && spec.Command != TcpCommandEnum.WriteAutoData && !output.StartsWith("ACK-") && !output.StartsWith("ACK -"))
                return false;

            return true;
        }

        /// <summary>
        /// Appends a command's parameters to the builder, which already holds its command text, and
        /// returns the builder's full text; both callers in this class ignore the return value and
        /// read the builder. Most commands append parameters[0] as it is. Some write two parameters
        /// in reverse order, some choose a layout by software version, and one replaces the text
        /// entirely. Indexes are not checked, so an array shorter than the case reads throws
        /// IndexOutOfRangeException, and a null array throws NullReferenceException.
        /// </summary>
        protected virtual string GenerateInputCommandParameters(StringBuilder commandStringBuilder, TcpCommandSpec spec, string[] parameters)
        {
            string str = null;

            if (spec.ParameterCount > 0)
            {
                int value;
                switch (spec.Command)
                {
                    // Single-parameter commands whose value is sent as given, straight after the
                    // command text. The text's own trailing space or '=' is the only separator.
                    // Example: SetEncoderStatus with "1" gives "ENCODER=1", and
                    // WriteSystemDateTime appends directly to "T" with nothing between.
                    case TcpCommandEnum.WriteAutoData:
                    case TcpCommandEnum.WriteWorkingFileName:
                    case TcpCommandEnum.WriteWorkingFileNameAndBuildMessage:

                    case TcpCommandEnum.WriteSystemDateTime:

                    case TcpCommandEnum.SetPrintDirection:

                    case TcpCommandEnum.ReadPrintRegister:

                    case TcpCommandEnum.SetManualSpeed:
                    case TcpCommandEnum.SetEncoderTimeout:
                    case TcpCommandEnum.SetPrintDelay:

                    case TcpCommandEnum.SetEncoderStatus:

                    case TcpCommandEnum.SetManualRepeatPrint:

                    case TcpCommandEnum.SetRepeatTrigger:
                    case TcpCommandEnum.WritePrintStatus:

                    case TcpCommandEnum.WriteProductionCounter:

                    case TcpCommandEnum.SetInkCountDrops:
                    case TcpCommandEnum.SetInkCombineBags:

                    case TcpCommandEnum.SetCustomKeyboard:
                    case TcpCommandEnum.SetOperatorMode:

                    case TcpCommandEnum.GetHeadSpacing:

                    case TcpCommandEnum.SetEncoderDivider:

                    case TcpCommandEnum.SetWriteDelay:

                    case TcpCommandEnum.SetLanguage:

                    case TcpCommandEnum.SetRemoteMulticastIP:
                    case TcpCommandEnum.SetRemoteMulticastPort:
                    case TcpCommandEnum.SetRemoteTcpPort:
                    case TcpCommandEnum.SetRemoteServerName:
                    case TcpCommandEnum.SetRemoteServerIP:
                    case TcpCommandEnum.SetRemoteMode:

                    case TcpCommandEnum.SetDateFormat:

                    case TcpCommandEnum.SetStaticIP:

                    case TcpCommandEnum.SetNetIFType:

                    case TcpCommandEnum.SetWifiSSID:
                    case TcpCommandEnum.SetWifiPassword:

                    case TcpCommandEnum.GetHeadTemperature:
                    case TcpCommandEnum.GetPrintheadInkType:

                    case TcpCommandEnum.SetDpiX:

                    case TcpCommandEnum.GetPrintheadEnable:

                    case TcpCommandEnum.SetEncoderDirection:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;

                    // The parameter is converted with a fallback of 1. Unless the stored software
                    // version is above 2.0.66 with majors ignored, it is lowered by one before
                    // sending. Example: parameter "3" with stored "5.0.60" sends
                    // "GET_ACTIVE_COUNTERS 2"; with "5.0.70" it sends "GET_ACTIVE_COUNTERS 3". A
                    // parameter that does not convert becomes 1, which older versions send as 0.
                    case TcpCommandEnum.GetActiveCounters:
                        {
                            value = GeneralUtility.StringToInt32(parameters[0], 1);

                            bool bNewProtocol = IsSoftwareVersionGreaterThan_SkipMajor("2.0.66");
                            if (!bNewProtocol) value--;
                            commandStringBuilder.Append(value.ToString());

                        }
                        break;

                    // Only a value that converts to something other than -1 is appended, directly
                    // after "GET_PURGE_COUNT". Otherwise the bare command text is sent. The number
                    // is written back from the converted int, not from the original string.
                    case TcpCommandEnum.ReadPurgeCount:
                        {
                            value = GeneralUtility.StringToInt32(parameters[0], -1);
                            if (value != -1)
                            {
                                commandStringBuilder.Append(value.ToString());
                            }
                        }
                        break;

                    // Appended as given after the trailing space of "GET_SPIT_SETTINGS ".
                    case TcpCommandEnum.GetSpitSettings:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;

                    // Two-parameter commands sent as "second first" with a space between, so the
                    // array order is the reverse of the order sent. Example: WriteInkLevel with
                    // {"80","1"} gives "O1 80", and GetCounterInfo with {"a","b"} gives
                    // "GET_COUNTER_INFO b a".
                    case TcpCommandEnum.WriteInkLevel:
                    case TcpCommandEnum.GetCounterInfo:
                    case TcpCommandEnum.SetHeadSpacing:
                        {
                            str = string.Format("{0} {1}", parameters[1], parameters[0]);
                            commandStringBuilder.Append(str);
                        }
                        break;
                    // The same reversal with a comma between: {"a","b"} becomes
                    // "SET_SPIT_SETTINGS=b,a".
                    case TcpCommandEnum.SetSpitSettings:
                        {
                            str = string.Format("{0},{1}", parameters[1], parameters[0]);
                            commandStringBuilder.Append(str);
                        }
                        break;
                    // parameters[0] is converted with a fallback of 1 and sent only to newer
                    // software, as a third field after parameters[1] and parameters[2]; older
                    // software receives just those two. Example: {"5","2","100"} gives
                    // "SET_COUNTER_INFO 2 100 5" when the stored version is above 2.0.66 with
                    // majors ignored, otherwise "SET_COUNTER_INFO 2 100".
                    case TcpCommandEnum.SetCounterInfo:
                        {
                            value = GeneralUtility.StringToInt32(parameters[0], 1);
                            bool bNewProtocol = IsSoftwareVersionGreaterThan_SkipMajor("2.0.66");
                            if (bNewProtocol)
                                str = string.Format("{0} {1} {2}", parameters[1], parameters[2], value.ToString());
                            else
                                str = string.Format("{0} {1}", parameters[1], parameters[2]);
                            commandStringBuilder.Append(str);
                        }
                        break;

                    case TcpCommandEnum.CognexSetEnabled:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;
                    case TcpCommandEnum.SetDotSize:
                    case TcpCommandEnum.SetCharacterWidth:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;
                    // Reverse order, as for WriteInkLevel: {"1","2"} gives "SET_PRINTHEAD_ENABLE 2
                    // 1".
                    case TcpCommandEnum.SetPrintheadEnable:
                        {
                            str = string.Format("{0} {1}", parameters[1], parameters[0]);
                            commandStringBuilder.Append(str);
                        }
                        break;
                    case TcpCommandEnum.SetGeminiHorizontal:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;
                    case TcpCommandEnum.SetGeminiVertical:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;

                    // The command text is a pattern, so the builder is emptied and replaced with
                    // the pattern filled from parameters[0]. Example: {"2"} gives "PH2_PROGRAM".
                    // This relies on the builder holding only the command text, which is how both
                    // callers pass it.
                    case TcpCommandEnum.StartPrintheadSoftwareUpdate:
                        {
                            commandStringBuilder.Clear();
                            str = string.Format(spec.CommandString, parameters[0]);
                            commandStringBuilder.Append(str);
                        }
                        break;
                    // StartPurge writes both parameters in array order after "i": {"3","5"} gives
                    // "i3 5".
                    case TcpCommandEnum.StartPurge:
                        {
                            str = string.Format("{0} {1}", parameters[0], parameters[1]);
                            commandStringBuilder.Append(str);
                        }
                        break;
                    // StopPurge adds a space and its one parameter after "i0": {"2"} gives "i0 2".
                    case TcpCommandEnum.StopPurge:
                        {
                            str = string.Format(" {0}", parameters[0]);
                            commandStringBuilder.Append(str);
                        }
                        break;

                    case TcpCommandEnum.SetBacklight:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;

                    // The format starts with a space, added after the trailing space already in
                    // "SET_INK_CARTRIDGE_CHANGE ". {"a","b"} therefore gives
                    // "SET_INK_CARTRIDGE_CHANGE  a b" with two spaces before a.
                    case TcpCommandEnum.SetInkCartridgeChange:
                        {
                            str = string.Format(" {0} {1}", parameters[0], parameters[1]);
                            commandStringBuilder.Append(str);
                        }
                        break;

                    case TcpCommandEnum.CognexSetDistanceTime:
                    case TcpCommandEnum.CognexSetTriggerSpeed:
                    case TcpCommandEnum.CognexSetDelay:
                    case TcpCommandEnum.CognexSetPhotocellDistance:
                    case TcpCommandEnum.CognexSetLightDuration:
                    case TcpCommandEnum.CognexSetOutputDelay:
                    case TcpCommandEnum.CognexSetDelayDuration:
                    case TcpCommandEnum.CognexSetIPAddress:
                    case TcpCommandEnum.CognexSetName:
                        break;

                    case TcpCommandEnum.SetSquidConnectPrintEnabled:
                    case TcpCommandEnum.GetSquidConnectStatus:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;

                    case TcpCommandEnum.GetSysID:
                        {
                            commandStringBuilder.Append(parameters[0]);
                        }
                        break;

                    // Parameters go out in array order, unlike the reversed two-parameter cases:
                    // {"1","abc"} gives "SET_SYSID=1 abc".
                    case TcpCommandEnum.SetSysID:
                        {
                            str = string.Format("{0} {1}", parameters[0], parameters[1]);
                            commandStringBuilder.Append(str);
                        }
                        break;
                }
            }

            // Returns the whole command text, not only the appended part. When no case matches,
            // this is the unchanged command text.
            return commandStringBuilder.ToString();
        }

        /// <summary>
        /// Classifies the cleaned reply for one command by matching fixed texts or prefixes,
        /// setting resultType and filling results. resultType arrives as Unknown. Many cases leave
        /// it Unknown when nothing matches, while others fall back to Failure or Failure1. results
        /// arrives sized to ResultCount with the reply in results[0], so a case that sets only
        /// resultType still exposes the reply text. Most prefix tests are ordinal and
        /// case-insensitive. Markers are compared with the reply after ParseCommandOutput has cut
        /// the ACK prefix and trailing line breaks. Commands with no case get Success and the whole
        /// reply.
        /// </summary>
        protected virtual void ParseCommandOutputData(TcpCommandSpec spec, string[] inputParameters, string output, ref TcpFtpCommandResultEnum resultType, ref string[] results)
        {
            switch (spec.Command)
            {
                // Accepts either the "Connected to " prefix or the " printer" suffix. results[1]
                // is the text between the two, the same cut the static welcome parser makes:
                // "Connected to X printer" gives "X".
                case TcpCommandEnum.Connect:
                    {
                        string strPrefix = "Connected to ";
                        if (!(output.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase) || output.EndsWith(" printer", StringComparison.OrdinalIgnoreCase)))
                            throw new Exception("Invalid connection string returned.");
                        // results[0] = IP Address, results[1] = printer type
                        results[0] = "0";
                        int index = output.LastIndexOf(" printer", StringComparison.OrdinalIgnoreCase);
                        results[1] = output.Substring(strPrefix.Length, index - strPrefix.Length);
                        resultType = TcpFtpCommandResultEnum.Success;
                    }
                    break;
                // Echoes the first request parameter, so the request must carry at least one even
                // though the spec declares none. The reply text itself is not examined.
                case TcpCommandEnum.PromptUser:
                    {
                        results[0] = inputParameters[0];
                        resultType = TcpFtpCommandResultEnum.Success;
                    }
                    break;

                // Exact-text acknowledgements: anything other than the expected phrase is Failure,
                // never Unknown. The spec has no results, so results is null here and is not
                // touched.
                case TcpCommandEnum.EnablePrintCompleteAck:
                    {
                        if (output.Equals("Print Complete Enabled", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.DisablePrintCompleteAck:
                    {
                        if (output.Equals("Print Complete Disabled", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;

                // A successful build reads "Build <name> Complete..." and yields the name: in
                // "Build demo Complete..." the suffix is at 10, so Substring(6, 4) gives "demo".
                // The missing-file-name reply is Failure with the reply left in results[0]. A
                // build error is Failure1 with the quoted name.
                case TcpCommandEnum.BuildMessage:
                    {
                        string strPrefix = "Build ";
                        if (output.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase) && output.EndsWith(" Complete...", StringComparison.OrdinalIgnoreCase))
                        {
                            int index = output.LastIndexOf(" Complete...", StringComparison.OrdinalIgnoreCase);
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strPrefix.Length, index - strPrefix.Length);
                        }
                        else if (output.StartsWith("Error! No file name set using N command!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                        else
                        {
                            strPrefix = "Error building '";
                            if (output.StartsWith(strPrefix)) // error result value now has CRLF
                            {
                                resultType = TcpFtpCommandResultEnum.Failure1;
                                // Cuts the 16-character prefix and the final two characters:
                                // "Error building 'abc'!" gives "abc". Any other reply leaves
                                // resultType Unknown.
                                results[0] = output.Substring(strPrefix.Length, output.Length - strPrefix.Length - 2);
                            }
                        }

                    }
                    break;

                // Expects "<number> ms": in "123 ms", " ms" is found at 3, giving "123". The
                // suffix must end the reply and cannot start at position 0, and the first " ms"
                // found is where the cut is made.
                case TcpCommandEnum.ReadBuildTime:
                    {
                        string strSuffix = " ms";
                        int nIndex = output.IndexOf(strSuffix, StringComparison.OrdinalIgnoreCase);
                        if (nIndex > 0 && output.EndsWith(strSuffix, StringComparison.OrdinalIgnoreCase))
                        {
                            results[0] = output.Substring(0, nIndex);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;

                // Only the two exact phrases are recognised. XON is Success and XOFF is Failure;
                // anything else stays Unknown.
                case TcpCommandEnum.ReadAutoDataStatus:
                    {
                        if (output.Equals("Auto Data XON", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                        else if (output.Equals("Auto Data XOFF", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;
                // Three outcomes: "received" is Success, XOFF is Failure, and any reply containing
                // "Auto Data queue cleared" is Success1. The first two need the exact phrase; the
                // last needs only the substring.
                case TcpCommandEnum.WriteAutoData:
                    {
                        if (output.Equals("Auto Data Received", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("Auto Data XOFF", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                        else if (output.IndexOf("Auto Data queue cleared", StringComparison.OrdinalIgnoreCase) >= 0)
                            resultType = TcpFtpCommandResultEnum.Success1;
                    }
                    break;

                // "File Name = <name>" gives the name as Success. Any other reply is Failure. For
                // the "Error setting file name to '" form, the name is cut out by dropping the
                // prefix and the last two characters, as in BuildMessage.
                case TcpCommandEnum.WriteWorkingFileName:
                    {
                        string strPrefix = "File Name = ";
                        if (output.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strPrefix.Length);
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            strPrefix = "Error setting file name to '";
                            if (output.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase)) // error result value now has CRLF
                            {
                                results[0] = output.Substring(strPrefix.Length, output.Length - strPrefix.Length - 2);
                            }
                        }
                    }
                    break;
                // Combined set-and-build. It accepts the same "Build <name> Complete..." success
                // form as BuildMessage, an "Error! Message <name> does not exist!" Failure that
                // yields the name, and the "Error building '" Failure1 form; other replies stay
                // Unknown. Example: in "Error! Message demo does not exist!" the suffix is at 19,
                // so Substring(15, 4) gives "demo".
                case TcpCommandEnum.WriteWorkingFileNameAndBuildMessage:
                    {
                        string strPrefix = "Build ";
                        string suffix = " Complete...";
                        if (output.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase) && output.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                        {
                            int index = output.LastIndexOf(suffix, StringComparison.OrdinalIgnoreCase);
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strPrefix.Length, index - strPrefix.Length);
                        }
                        else
                        {
                            strPrefix = "Error! Message ";
                            suffix = " does not exist!";
                            if (output.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase) && output.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                            {
                                int index = output.LastIndexOf(suffix, StringComparison.OrdinalIgnoreCase);
                                resultType = TcpFtpCommandResultEnum.Failure;
                                results[0] = output.Substring(strPrefix.Length, index - strPrefix.Length);
                            }
                            else
                            {
                                strPrefix = "Error building '";
                                if (output.StartsWith(strPrefix)) // error result value now has CRLF
                                {
                                    resultType = TcpFtpCommandResultEnum.Failure1;
                                    results[0] = output.Substring(strPrefix.Length, output.Length - strPrefix.Length - 2);
                                }
                            }
                        }
                    }
                    break;
                // Any non-blank reply is taken as the message name and is Success. A blank reply
                // is Failure with an empty result.
                case TcpCommandEnum.ReadLastMessageBuilt:
                    {
                        if (!string.IsNullOrWhiteSpace(output.Trim()))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output;
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = string.Empty;
                        }
                    }
                    break;

                // Both ink-level commands reply "Ink Level=<n>%". The value keeps its percent
                // sign, so "Ink Level=75%" yields "75%". The exact "Ink Level=Error" reply is
                // Failure with "Error". Other replies are Failure with the reply left in
                // results[0].
                case TcpCommandEnum.WriteInkLevel:
                case TcpCommandEnum.ReadInkLevel:
                    {
                        string strPrefix = "Ink Level=";
                        if (output.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase) && output.EndsWith("%"))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strPrefix.Length, output.Length - strPrefix.Length);
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            if (output.Equals("Ink Level=Error", StringComparison.OrdinalIgnoreCase))
                            {
                                results[0] = "Error";
                            }
                        }
                    }
                    break;

                // results[0] is emptied first, so no reply text is returned for this command
                // whatever the outcome. Success and the no-working-file error (Failure1) need
                // exact phrases. A "Print Bitmap Error ...!" reply or any reply starting "Error "
                // is Failure; anything else stays Unknown.
                case TcpCommandEnum.CreatePrintBitmap:
                    {
                        results[0] = string.Empty;

                        if (output.Equals("Print preview successful", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                        else if (output.Equals("Error! No working file name set!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure1;
                        }
                        else
                        {
                            string strPrefix = "Print Bitmap Error ";
                            if (output.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase) && output.EndsWith("!"))
                            {
                                resultType = TcpFtpCommandResultEnum.Failure;
                            }
                            else if (output.StartsWith("Error ", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Failure;
                            }
                        }
                    }
                    break;
                // The value after the first " = " is returned whether or not the reply starts with
                // "Error"; that prefix only decides Failure rather than Success. A reply without "
                // = " stays Unknown. Example: "X = v" yields "v" and Success.
                case TcpCommandEnum.WriteSystemDateTime:
                    {
                        string strMarker = " = ";
                        int index = output.IndexOf(strMarker, StringComparison.OrdinalIgnoreCase);
                        if (index != -1)
                        {
                            if (output.StartsWith("Error", StringComparison.OrdinalIgnoreCase))
                                resultType = TcpFtpCommandResultEnum.Failure;
                            else
                                resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(index + strMarker.Length);
                        }
                    }
                    break;
                // Unlike the write, the marker must come after at least one character (index > 0),
                // and any reply containing it is Success; there is no error branch.
                case TcpCommandEnum.ReadSystemDateTime:
                    {
                        string strMarker = " = ";
                        int index = output.IndexOf(strMarker, StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(index + strMarker.Length);
                        }
                    }
                    break;

                // Needs a reply starting "Size=" with exactly three comma-separated parts. It
                // takes the values after '=' in the first two parts and the text before the first
                // space in the third. Example: "Size=100,Y=40,60 Z" yields "100", "40" and "60"
                // with Success. If any step fails, resultType stays Unknown, though some results
                // may already have been overwritten.
                case TcpCommandEnum.ReadDiskUsage:
                    {
                        if (output.StartsWith("Size=", StringComparison.OrdinalIgnoreCase))
                        {
                            string[] strings = output.Split(new char[] { ',' });
                            if (strings.Length == 3)
                            {
                                int index = strings[0].IndexOf("=");
                                if (index > 0)
                                {
                                    results[0] = strings[0].Substring(index + 1);

                                    index = strings[1].IndexOf("=");
                                    if (index > 0)
                                    {
                                        results[1] = strings[1].Substring(index + 1);

                                        index = strings[2].IndexOf(" ");
                                        if (index > 0)
                                        {
                                            results[2] = strings[2].Substring(0, index);
                                            resultType = TcpFtpCommandResultEnum.Success;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                // Version queries return the whole reply as Success without checking its form.
                case TcpCommandEnum.ReadVersion:
                case TcpCommandEnum.GetFirmwareVersion:
                case TcpCommandEnum.ReadPrintheadVersion:
                    {
                        resultType = TcpFtpCommandResultEnum.Success;
                        results[0] = output;
                    }
                    break;

                // The marker-prefix pattern used by many commands below. A reply starting with the
                // marker, in any case, is Success with the rest as results[0]. Any other reply
                // stays Unknown, with results[0] still holding the reply. Example:
                // "SET_MANUAL_SPEED=120" yields "120".
                case TcpCommandEnum.SetManualSpeed:
                    {
                        string strMarker = "SET_MANUAL_SPEED=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                case TcpCommandEnum.GetManualSpeed:
                    {
                        string strMarker = "GET_MANUAL_SPEED=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                case TcpCommandEnum.SetEncoderTimeout:
                    {
                        string strMarker = "SET_ENCODER_TIMEOUT=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                case TcpCommandEnum.GetEncoderTimeout:
                    {
                        string strMarker = "GET_ENCODER_TIMEOUT=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                case TcpCommandEnum.GetEncoderDirection:
                    {
                        string strMarker = "GET_ENCODER_DIRECTION=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                // Starts as Failure and becomes Success unless the value is exactly "ERR" in any
                // case. The value is returned either way.
                case TcpCommandEnum.SetEncoderDirection:
                    {
                        string strMarker = "SET_ENCODER_DIRECTION=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length);
                            if (!results[0].Equals("ERR", System.StringComparison.InvariantCultureIgnoreCase)) // "SET_ENCODER_DIRECTION=ERR ERROR"
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                    }
                    break;

                case TcpCommandEnum.GetPrintDirection:
                    {
                        string strMarker = "GET_PRINT_DIRECTION=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                // Only a returned value that converts to 0 is Success. "SET_PRINT_DIRECTION=0"
                // succeeds, while "=1" or non-numeric text is Failure; the value is still
                // returned.
                case TcpCommandEnum.SetPrintDirection:
                    {
                        string strMarker = "SET_PRINT_DIRECTION=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length);
                            int nValue = GeneralUtility.StringToInt32(results[0], -1);
                            if (nValue == 0)
                                resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                case TcpCommandEnum.GetPrintDelay:
                    {
                        string strMarker = "GET_PRINT_DELAY=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                // The same rule as SetPrintDirection: only a value that converts to 0 is Success.
                case TcpCommandEnum.SetPrintDelay:
                    {
                        string strMarker = "SET_PRINT_DELAY=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length);
                            int nValue = GeneralUtility.StringToInt32(results[0], -1);
                            if (nValue == 0)
                                resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                // The query and the set share the "ENCODER=" reply form, so one case handles both.
                case TcpCommandEnum.GetEncoderStatus:
                case TcpCommandEnum.SetEncoderStatus:
                    {
                        string strMarker = "ENCODER=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                case TcpCommandEnum.GetEncoderSpeed:
                    {
                        string strMarker = "ENCODER_SPEED=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                // The repeat-trigger query and set likewise share "REPEAT_TRIGGER=".
                case TcpCommandEnum.GetRepeatTrigger:
                case TcpCommandEnum.SetRepeatTrigger:
                    {
                        string strMarker = "REPEAT_TRIGGER=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                // A returned value of "NULL", in any case, makes the result Failure while the
                // value is still returned.
                case TcpCommandEnum.ReadPrintStatus:
                    {
                        string strMarker = "PRINT_TRIGGER=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                            if (results[0].Equals("NULL", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Failure;
                            }
                        }
                    }
                    break;
                // The setter also treats an "Error!" reply as Failure; other replies stay Unknown.
                case TcpCommandEnum.WritePrintStatus:
                    {
                        string strMarker = "PRINT_TRIGGER=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;
                // Fixed commands expect their own text echoed back exactly; any other reply is
                // Failure.
                case TcpCommandEnum.StartPrinting:
                    {
                        if (output.Equals("PRINT_TRIGGER=ON", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.StopPrinting:
                    {
                        if (output.Equals("PRINT_TRIGGER=OFF", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;

                // Only the values "0" and "1" are Success. The comparison is exact, so " 1" or
                // "01" is Failure.
                case TcpCommandEnum.GetManualRepeatPrint:
                    {
                        string strMarker = "GET_MANUAL_REPEAT_PRINT=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                            if (results[0] != "0" && results[0] != "1")
                            {
                                resultType = TcpFtpCommandResultEnum.Failure;
                            }
                        }
                    }
                    break;
                case TcpCommandEnum.SetManualRepeatPrint:
                    {
                        string strMarker = "SET_MANUAL_REPEAT_PRINT=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                            if (results[0] != "0" && results[0] != "1")
                            {
                                resultType = TcpFtpCommandResultEnum.Failure;
                            }
                        }
                    }
                    break;
                case TcpCommandEnum.StartRepeatPrinting:
                    {
                        if (output.Equals("SET_MANUAL_REPEAT_PRINT=1", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.StopRepeatPrinting:
                    {
                        if (output.Equals("SET_MANUAL_REPEAT_PRINT=0", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;

                // No results exist for this command, so only the exact success phrase is checked;
                // anything else is Failure.
                case TcpCommandEnum.SetSpitSettings:
                    {
                        if (output.Equals("SET_SPIT_SETTINGS Success", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                // A reply starting "Error", in any case, is Failure; other non-matching replies
                // stay Unknown.
                case TcpCommandEnum.GetSpitSettings:
                    {
                        string strMarker = "GET_SPIT_SETTINGS=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;

                case TcpCommandEnum.GetSpitActive:
                    {
                        string strMarker = "GET_SPIT_ACTIVE=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                // The three counter commands accept any "<name>=<value>" reply and split it at the
                // first '='. A value starting with "ERROR" is Failure. Example:
                // "PRODUCTION_COUNTER=42" yields "42" with Success.
                case TcpCommandEnum.ReadProductionCounter:
                case TcpCommandEnum.WriteProductionCounter:
                case TcpCommandEnum.ReadNonResetProductionCounter:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            if (results[0].StartsWith("ERROR", StringComparison.OrdinalIgnoreCase))
                                resultType = TcpFtpCommandResultEnum.Failure;
                            else
                                resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                // The value must convert to a number other than -1 to be Success. Because of the
                // converter's -1 fallback, non-numeric text is Failure, and so is a real -1.
                case TcpCommandEnum.ReadPurgeCount:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            int nV = GeneralUtility.StringToInt32(results[0], -1);
                            if (nV == -1)
                                resultType = TcpFtpCommandResultEnum.Failure;
                            else
                                resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                // A blank value after '=' is Failure. The value is returned without trimming.
                case TcpCommandEnum.ReadSerialNumber:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            if (string.IsNullOrWhiteSpace(results[0]))
                                resultType = TcpFtpCommandResultEnum.Failure;
                            else
                                resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                // CR and LF are trimmed again from both ends of the value before the "ERROR"
                // prefix test. Other whitespace is kept.
                case TcpCommandEnum.GetPrinterName:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1).Trim(new char[] { '\n', '\r' });
                            if (results[0].StartsWith("ERROR", StringComparison.OrdinalIgnoreCase))
                                resultType = TcpFtpCommandResultEnum.Failure;
                            else
                                resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                // A list of active counters is Success, with the trimmed text after the marker.
                // The exact "NONE ACTIVE" reply is Success1 with an empty result, so an empty list
                // can be told apart from a returned list by the result kind.
                case TcpCommandEnum.GetActiveCounters:
                    {
                        string strMarker = "GET_ACTIVE_COUNTERS=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length).Trim();
                        }
                        else if (output.Equals("GET_ACTIVE_COUNTERS NONE ACTIVE", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success1;
                            results[0] = string.Empty;
                        }
                    }
                    break;

                // On the "no information" error, the last word of the reply (after the final
                // space) becomes results[0] with Failure. Example: "Error! No information for
                // counter 3" yields "3".
                case TcpCommandEnum.GetCounterInfo:
                    {
                        string strMarker = "GET_COUNTER_INFO=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            results[0] = output.Substring(strMarker.Length).Trim();
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                        else if (output.StartsWith("Error! No information for counter ", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            int index = output.LastIndexOf(" ");
                            if (index > 0)
                            {
                                results[0] = output.Substring(index + 1);
                            }
                        }
                    }
                    break;
                // Success needs both the "SET_COUNTER_INFO Successful" prefix and a later "New
                // value is ", whose trimmed tail becomes the result. If that phrase is missing,
                // the result stays Unknown. The error form returns the last word with Failure, as
                // GetCounterInfo does.
                case TcpCommandEnum.SetCounterInfo:
                    {
                        string strMarker = "SET_COUNTER_INFO Successful";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            strMarker = "New value is ";
                            int index = output.IndexOf(strMarker, StringComparison.OrdinalIgnoreCase);
                            if (index > 0)
                            {
                                results[0] = output.Substring(index + strMarker.Length).Trim();
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                        else if (output.StartsWith("Error! Unable to set counter ", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            int index = output.LastIndexOf(" ");
                            if (index > 0)
                                results[0] = output.Substring(index + 1);
                        }
                    }
                    break;

                case TcpCommandEnum.GetInkCountDrops:
                    {
                        string strMarker = "GET_INK_COUNT_DROPS=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                case TcpCommandEnum.SetInkCountDrops:
                    {
                        string strMarker = "SET_INK_COUNT_DROPS=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                case TcpCommandEnum.GetInkCombineBags:
                    {
                        string strMarker = "GET_INK_COMBINE_BAGS=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                case TcpCommandEnum.SetInkCombineBags:
                    {
                        string strMarker = "SET_INK_COMBINE_BAGS=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                case TcpCommandEnum.GetCustomKeyboard:
                case TcpCommandEnum.SetCustomKeyboard:
                    {
                        string strMarker = "CUSTOM_KEYBOARD=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                // An exact success phrase or an "Error!" prefix sets the kind. In every case,
                // including when nothing matches, the full reply is returned.
                case TcpCommandEnum.WriteConfigFile:
                    {
                        if (output.Equals("Configuration Written", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                        else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                        results[0] = output;
                    }
                    break;

                // Only the values True, False and Persist, in any case, are Success. Any other
                // value is Failure but is still returned.
                case TcpCommandEnum.GetOperatorMode:
                case TcpCommandEnum.SetOperatorMode:
                    {
                        string strMarker = "OPERATOR_MODE=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length);
                            if (results[0].Equals("True", StringComparison.OrdinalIgnoreCase) || results[0].Equals("False", StringComparison.OrdinalIgnoreCase) || results[0].Equals("Persist", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                    }
                    break;

                case TcpCommandEnum.GetDotSize:
                    {
                        string strMarker = "GET_DOT_SIZE=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                // The set reply's marker ends in a space rather than '=', matching the command
                // text "SET_DOT_SIZE ".
                case TcpCommandEnum.SetDotSize:
                    {
                        string strMarker = "SET_DOT_SIZE ";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                case TcpCommandEnum.GetCharacterWidth:
                    {
                        string strMarker = "GET_CHARACTER_WIDTH=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                // Like SetDotSize, the marker ends in a space.
                case TcpCommandEnum.SetCharacterWidth:
                    {
                        string strMarker = "SET_CHARACTER_WIDTH ";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                // Splits the text after "PRINTHEAD_ENABLE " at '=' into two results:
                // "PRINTHEAD_ENABLE 2=1" gives "2" and "1". Success is set as soon as the prefix
                // matches, even when no '=' follows; in that case results[0] keeps the full reply
                // and results[1] stays null. When there are several '=', only the first two parts
                // are kept.
                case TcpCommandEnum.GetPrintheadEnable:
                    {
                        string strMarker = "PRINTHEAD_ENABLE ";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;

                            string[] parts = output.Substring(strMarker.Length).Split(new char[] { '=' });
                            if (parts.Length >= 2)
                            {
                                results[0] = parts[0];
                                results[1] = parts[1];
                            }
                        }
                    }
                    break;
                // Same reply handling as the getter above.
                case TcpCommandEnum.SetPrintheadEnable:
                    {
                        string strMarker = "PRINTHEAD_ENABLE ";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;

                            string[] parts = output.Substring(strMarker.Length).Split(new char[] { '=' });
                            if (parts.Length >= 2)
                            {
                                results[0] = parts[0];
                                results[1] = parts[1];
                            }
                        }
                    }
                    break;

                case TcpCommandEnum.GetHeadSpacing:
                    {
                        string strMarker = "GET_HEAD_SPACING=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;
                case TcpCommandEnum.SetHeadSpacing:
                    {
                        string strMarker = "SET_HEAD_SPACING=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                // Horizontal and vertical get and set replies. Unlike the plain marker pattern, a
                // non-matching reply here is Failure with the reply as the result, never Unknown.
                case TcpCommandEnum.GetGeminiHorizontal:
                    {
                        string strMarker = "DOUBLEMAX_HORIZONTAL=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;
                case TcpCommandEnum.SetGeminiHorizontal:
                    {
                        string strMarker = "DOUBLEMAX_HORIZONTAL=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;
                case TcpCommandEnum.GetGeminiVertical:
                    {
                        string strMarker = "DOUBLEMAX_VERTICAL=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;
                case TcpCommandEnum.SetGeminiVertical:
                    {
                        string strMarker = "DOUBLEMAX_VERTICAL=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;

                // The purge commands have no results. Only the exact phrase is Success, and
                // anything else stays Unknown.
                case TcpCommandEnum.StartPurge:
                    {
                        string strMarker = "Purge Started";
                        if (output.Equals(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                case TcpCommandEnum.StopPurge:
                    {
                        string strMarker = "Purge Stopped";
                        if (output.Equals(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                // An "Error!" reply is Failure and returns the reply; other replies stay Unknown.
                case TcpCommandEnum.GetEncoderDivider:
                    {
                        string strMarker = "ENCODER_DIVIDER=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;
                case TcpCommandEnum.SetEncoderDivider:
                    {
                        string strMarker = "SET_ENCODER_DIVIDER=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;

                case TcpCommandEnum.GetInkSystemConfigVersion:
                    {
                        string strMarker = "INK VERSION=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                case TcpCommandEnum.ReadMD5CheckSum:
                    {
                        string strMarker = "MD5 for ";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            int index = output.LastIndexOf("=");
                            if (index > 0)
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                                results[0] = output.Substring(strMarker.Length, index - strMarker.Length);
                                results[1] = output.Substring(index + 1).Trim();
                            }
                        }
                        else
                        {
                            if (output.Equals("Error! No working file name set!", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Failure1;
                            }
                            else
                            {
                                strMarker = "Error! Cannot open input file '";
                                if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                                {
                                    resultType = TcpFtpCommandResultEnum.Failure;
                                    // Example: "Error! Cannot open input file 'a.txt'" has a
                                    // 31-character prefix and a length of 37, so Substring(31, 5)
                                    // yields "a.txt".
                                    results[0] = output.Substring(strMarker.Length, output.Length - strMarker.Length - 1);
                                    results[1] = string.Empty;
                                }
                            }
                        }
                    }
                    break;

                // The register reply is trimmed, and the request parameter is not compared with
                // it.
                case TcpCommandEnum.ReadPrintRegister:
                    {
                        string strMarker = "PRINT_REG ";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length).Trim();
                        }
                    }
                    break;

                // The payload after the marker is returned as it is. The "Error!" test here is
                // case-sensitive, unlike most tests in this method.
                case TcpCommandEnum.GetSystemInformation:
                    {
                        string strMarker = "SYSTEM_INFORMATION=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error!"))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;
                // Two exact phrases only; other replies stay Unknown.
                case TcpCommandEnum.ReloadConfig:
                    {
                        if (output.Equals("CONFIG.XML reloaded", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("CONFIG.XML Error", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;

                // Only 0 or 1 after conversion is Success. Any other value after the marker is
                // Failure, and a reply without the marker stays Unknown.
                case TcpCommandEnum.SetBacklight:
                    {
                        string strMarker = "BACKLIGHT=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            results[0] = output.Substring(strMarker.Length).Trim();
                            int nValue = GeneralUtility.StringToInt32(results[0], -1);
                            if (nValue == 0 || nValue == 1)
                                resultType = TcpFtpCommandResultEnum.Success;
                            else
                                resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;

                // Any value that converts to something other than -1 is Success.
                case TcpCommandEnum.ReadSystemStatus:
                    {
                        string strMarker = "LED_STATUS=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            results[0] = output.Substring(strMarker.Length).Trim();
                            int nValue = GeneralUtility.StringToInt32(results[0], -1);
                            if (nValue != -1)
                                resultType = TcpFtpCommandResultEnum.Success;
                            else
                                resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;

                case TcpCommandEnum.GetNetworkConfig:
                    {
                        string strMarker = "NETWORK_CONFIG=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;

                // For update start commands, the "initiated" phrase is Success, the "not found"
                // phrase is Failure, and every other reply is Failure1, so these never end as
                // Unknown.
                case TcpCommandEnum.StartSoftwareUpdate:
                    {
                        if (output.Equals("SW Update Initiated", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("SW update not found!", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure1;
                    }
                    break;
                // Status checks map the successful, failed and in-progress phrases to Success,
                // Failure and InProgress. Any other text is Failure1.
                case TcpCommandEnum.CheckSoftwareUpdatingStatus:
                    {
                        if (output.Equals("SW Update Successful", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("SW Update Failure", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                        else if (output.Equals("SW Update in progress", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.InProgress;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure1;
                    }
                    break;

                // Same start-and-status pattern as the software update pair, with FPGA phrases.
                case TcpCommandEnum.StartFPGAUpdate:
                    {
                        if (output.Equals("FPGA Programming Initiated", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("FPGA update not found!", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure1;
                    }
                    break;
                case TcpCommandEnum.CheckFPGAUpdatingStatus:
                    {
                        if (output.Equals("FPGA Programming Successful", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("FPGA Programming Failure", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                        else if (output.Equals("FPGA Programming in progress", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.InProgress;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure1;
                    }
                    break;

                // Same pattern again for print-head updates.
                case TcpCommandEnum.StartPrintheadSoftwareUpdate:
                    {
                        if (output.Equals("PH Update Initiated", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("PH update not found!", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure1;
                    }
                    break;
                case TcpCommandEnum.CheckPrintheadSoftwareUpdatingStatus:
                    {
                        if (output.Equals("PH Update Successful", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("PH Update Failure", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                        else if (output.Equals("PH Update in progress", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.InProgress;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure1;
                    }
                    break;

                // Unlike the update pairs, file cleaning has no Failure1 fallback: unrecognised
                // replies stay Unknown.
                case TcpCommandEnum.StartFileCleaning:
                    {
                        if (output.Equals("File clean initiated", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("File cleaning cannot be started", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;
                case TcpCommandEnum.CheckFileCleaningStatus:
                    {
                        if (output.Equals("File cleaning successful", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else if (output.Equals("File cleaning unsuccessful", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Failure;
                        else if (output.Equals("File cleaning in progress", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.InProgress;
                    }
                    break;

                // Matches the text ParseCommandOutput substitutes when a reset gives no reply, so
                // a silent reset reads as Success.
                case TcpCommandEnum.ResetPrinter:
                    {
                        if (output.Equals("FPGA RECONFIGURE Complete", StringComparison.OrdinalIgnoreCase))
                            resultType = TcpFtpCommandResultEnum.Success;
                        else
                            resultType = TcpFtpCommandResultEnum.Failure;
                    }
                    break;

                // Only ON or OFF, in any case, count as Success. Other values are Failure but are
                // still returned.
                case TcpCommandEnum.GetRemoteMode:
                case TcpCommandEnum.SetRemoteMode:
                    {
                        string strMarker = "REMOTE=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length);
                            if (results[0] == string.Empty) results[0] = "OFF"; // workaround for wifi print bug 
                            if (results[0].Equals("ON", StringComparison.OrdinalIgnoreCase) || results[0].Equals("OFF", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                    }
                    break;

                case TcpCommandEnum.GetRemoteMulticastIP:
                case TcpCommandEnum.SetRemoteMulticastIP:
                case TcpCommandEnum.GetRemoteServerName:
                case TcpCommandEnum.SetRemoteServerName:
                case TcpCommandEnum.GetRemoteServerIP:
                case TcpCommandEnum.SetRemoteServerIP:
                    {
                        // Picks the marker for the command through a chain of conditionals. The
                        // last alternative, "SET_REMOTE_IP=", covers SetRemoteServerIP. A reply
                        // with the marker is Success, with the rest as the value.
                        string strMarker = (spec.Command == TcpCommandEnum.GetRemoteMulticastIP) ? "GET_REMOTE_MULTICAST=" : (spec.Command == TcpCommandEnum.SetRemoteMulticastIP) ? "SET_REMOTE_MULTICAST=" : (spec.Command == TcpCommandEnum.GetRemoteServerName) ? "GET_REMOTE_NAME=" : (spec.Command == TcpCommandEnum.SetRemoteServerName) ? "SET_REMOTE_NAME=" : (spec.Command == TcpCommandEnum.GetRemoteServerIP) ? "GET_REMOTE_IP=" : "SET_REMOTE_IP=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                    }
                    break;

                case TcpCommandEnum.GetRemoteMulticastPort:
                case TcpCommandEnum.SetRemoteMulticastPort:
                case TcpCommandEnum.GetRemoteTcpPort:
                case TcpCommandEnum.SetRemoteTcpPort:
                    {
                        // Port replies must carry a value that converts to 0 or more. -1, the
                        // converter's fallback, and other negative values are Failure.
                        string strMarker = (spec.Command == TcpCommandEnum.GetRemoteMulticastPort) ? "GET_REMOTE_UDP_PORT=" : (spec.Command == TcpCommandEnum.SetRemoteMulticastPort) ? "SET_REMOTE_UDP_PORT=" : (spec.Command == TcpCommandEnum.GetRemoteTcpPort) ? "GET_REMOTE_TCP_PORT=" : "SET_REMOTE_TCP_PORT=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length);
                            int nValue = GeneralUtility.StringToInt32(results[0], -1);
                            if (nValue >= 0)
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                    }
                    break;

                // Same rule as the port commands: a value of 0 or more is needed for Success.
                case TcpCommandEnum.SetWriteDelay:
                    {
                        string strMarker = "SET_WRITE_DELAY=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length);
                            int nValue = GeneralUtility.StringToInt32(results[0], -1);
                            if (nValue >= 0)
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                    }
                    break;

                // The trimmed value must be "OK", in any case, for Success.
                case TcpCommandEnum.SetInkCartridgeChange:
                    {
                        string strMarker = "SET_INK_CARTRIDGE_CHANGE=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length).Trim();
                            if (results[0].Equals("OK", StringComparison.InvariantCultureIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                    }
                    break;

                // Reports Success without reading the reply. The spec declares no results, so
                // results stays null.
                case TcpCommandEnum.CognexScan:
                    {
                        resultType = TcpFtpCommandResultEnum.Success;
                    }
                    break;

                // An empty value is accepted as Success, along with True and False.
                case TcpCommandEnum.CognexGetEnabled:
                case TcpCommandEnum.CognexSetEnabled:
                    {
                        string strMarker = "COGNEX_ENABLED=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length).Trim();
                            if (string.IsNullOrEmpty(results[0]) ||
                                results[0].Equals("True", StringComparison.OrdinalIgnoreCase) || results[0].Equals("False", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                    }
                    break;

                // Only True or False count here. Unlike the previous case, an empty value is
                // Failure.
                case TcpCommandEnum.GetSquidConnectPrintEnabled:
                case TcpCommandEnum.SetSquidConnectPrintEnabled:
                    {
                        string strMarker = "SQUIDCONNECT_PRINT_ENABLED=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output.Substring(strMarker.Length);
                            if (results[0].Equals("True", StringComparison.OrdinalIgnoreCase) || results[0].Equals("False", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                            }
                        }
                    }
                    break;
                // The trimmed value after "IO8=" is always Success once the marker matches.
                case TcpCommandEnum.GetSquidConnectStatus:
                    {
                        string strMarker = "IO8=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            results[0] = output.Substring(strMarker.Length).Trim();
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                // Date-format get and set return an "Error!" reply as Failure with the reply text.
                case TcpCommandEnum.GetDateFormat:
                    {
                        string strMarker = "GET_DATEFORMAT=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;
                case TcpCommandEnum.SetDateFormat:
                    {
                        string strMarker = "SET_DATEFORMAT=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;

                // From here, several commands accept any reply with an '=' after its first
                // character and return everything after the first '='. The name before the '=' is
                // not checked. Example: "X=abc" yields "abc".
                case TcpCommandEnum.GetPeakEncoderSpeed:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                case TcpCommandEnum.ResetPeakEncoderSpeed:
                    {
                        if (output.Equals("PEAK_ENCODER_RESET", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                case TcpCommandEnum.GetStaticIP:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                case TcpCommandEnum.SetStaticIP:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                case TcpCommandEnum.GetNetIFType:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                case TcpCommandEnum.SetNetIFType:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                case TcpCommandEnum.GetWifiSSID:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                case TcpCommandEnum.SetWifiSSID:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                // The password setter also treats an "Error" reply with no '=' as Failure.
                case TcpCommandEnum.SetWifiPassword:
                    {
                        int index = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                        else if (output.StartsWith("Error", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                        }
                    }
                    break;

                // Get and set share the "LANGUAGE=" reply form.
                case TcpCommandEnum.GetLanguage:
                case TcpCommandEnum.SetLanguage:
                    {
                        string strMarker = "LANGUAGE=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            results[0] = output.Substring(strMarker.Length);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                case TcpCommandEnum.GetLanguageList:
                    {
                        string strMarker = "SUPPORTED_LANGUAGES=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            results[0] = output.Substring(strMarker.Length);
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                // Drops everything up to the first space of the trimmed reply and returns the
                // rest, trimmed. A reply with no space is Failure. Example: "X a=1,b=0" yields
                // "a=1,b=0", a comma list of the kind ParseParamsString splits.
                case TcpCommandEnum.GetAlarmData:
                    {
                        output = output.Trim();
                        resultType = TcpFtpCommandResultEnum.Failure;
                        int index = output.IndexOf(" ", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1).Trim();
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;
                // Clearing uses the same first-space split as reading.
                case TcpCommandEnum.ClearAlarmData:
                    {
                        output = output.Trim();
                        resultType = TcpFtpCommandResultEnum.Failure;
                        int index = output.IndexOf(" ", StringComparison.OrdinalIgnoreCase);
                        if (index > 0)
                        {
                            results[0] = output.Substring(index + 1).Trim();
                            resultType = TcpFtpCommandResultEnum.Success;
                        }
                    }
                    break;

                // Three outcomes: the temperature after the marker is Success, an "Error! Unable
                // to read" reply is Failure, and the exact, case-sensitive "Error Unsupported" is
                // Failure1. Both error forms return the reply text, and anything else stays
                // Unknown.
                case TcpCommandEnum.GetHeadTemperature:
                    {
                        string strMarker = "Printhead Temperature=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                        }
                        else if (output.StartsWith("Error! Unable to read", StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                        else if (output.Equals("Error Unsupported"))
                        {
                            resultType = TcpFtpCommandResultEnum.Failure1;
                            results[0] = output;
                        }
                    }
                    break;

                // The value "ERROR" is Failure, "N/A" is Success1, and any other value is Success.
                // A reply without the marker is Failure and returns the reply.
                case TcpCommandEnum.GetPrintheadInkType:
                    {
                        string strMarker = "P500_HEAD_TYPE=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            results[0] = output.Substring(strMarker.Length);
                            if (results[0].Equals("ERROR", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Failure;
                            }
                            else if (results[0].Equals("N/A", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Success1;
                            }
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;

                // A value that converts to 0 or more is Success; a reply without the marker is
                // Failure with the reply returned.
                case TcpCommandEnum.GetDpiX:
                    {
                        string strMarker = "CPMAX_DPI=";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            results[0] = output.Substring(strMarker.Length);
                            int nValue = GeneralUtility.StringToInt32(results[0], -1);
                            if (nValue >= 0)
                                resultType = TcpFtpCommandResultEnum.Success;
                            else
                                resultType = TcpFtpCommandResultEnum.Failure;
                        }
                        else
                        {
                            resultType = TcpFtpCommandResultEnum.Failure;
                            results[0] = output;
                        }
                    }
                    break;
                // Starts as Failure with the whole reply. It becomes Success, with only the value,
                // when the marker matches and the reply does not end in "=-1".
                case TcpCommandEnum.SetDpiX:
                    {
                        string strMarker = "CPMAX_DPI=";
                        resultType = TcpFtpCommandResultEnum.Failure;
                        results[0] = output;
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            if (!output.EndsWith("=-1", StringComparison.OrdinalIgnoreCase))
                            {
                                resultType = TcpFtpCommandResultEnum.Success;
                                results[0] = output.Substring(strMarker.Length);
                            }
                        }
                    }
                    break;

                // Get and set both reply "SYSID_<a>=<b>", split at '=' into two results:
                // "SYSID_1=abc" gives "1" and "abc". As in the print-head enable cases, Success is
                // set on the prefix alone.
                case TcpCommandEnum.GetSysID:
                case TcpCommandEnum.SetSysID:
                    {
                        string strMarker = "SYSID_";
                        if (output.StartsWith(strMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            resultType = TcpFtpCommandResultEnum.Success;
                            string[] parts = output.Substring(strMarker.Length).Split(new char[] { '=' });
                            if (parts.Length >= 2)
                            {
                                results[0] = parts[0];
                                results[1] = parts[1];
                            }
                        }
                    }
                    break;

                // Commands with no case, including the parameterless ones with no results, get
                // Success and a new one-slot array holding the reply. This replaces whatever array
                // ParseCommandOutput prepared, including null.
                default:
                    {
                        resultType = TcpFtpCommandResultEnum.Success;
                        results = new string[1];
                        results[0] = output;
                    }
                    break;
            }

            return;
        }
    }
}

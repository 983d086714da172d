/*
 * Contains the helpers and the base command table for the TCP printer protocol. Static parsers
 * handle the connect banner, the comma-separated system information string, name=value parameter
 * lists and alarm data. InitializeTcpCommandSpecList builds the table that GetTcpCommandSpec
 * searches; each entry pairs a command enum with its wire string, parameter count, result count
 * and UI resource name. GenerateInputCommandParameters appends arguments after a spec's wire
 * string, reordering some and adjusting some by software version. ParseCommandOutputData takes a
 * reply that has already lost its ACK prefix and trailing line breaks, picks a result type, and
 * fills the results array that the caller sized from the spec.
 */
using System;
using System.Text;
using System.Collections.Generic;

using NorleRio.PrintMonitor.Utility;

namespace NorleRio.PrintMonitor.Communication
{
	public partial class TcpProtocolBase: ITcpProtocol
	{
		#region Static Utility for Parsing Connect() Results

		public static bool ParseConnectWelcomeMessage(string welcomeMessage, out int headCount, out string ipAddress)
		{
			// e.g. "2 Connected 172.17.1.35"
			headCount = 0;
			ipAddress = String.Empty;

			// Can't be empty...
			if (String.IsNullOrEmpty(welcomeMessage))
				return false;

			// Remove trailing '\n'
			StringBuilder vSb = new StringBuilder(welcomeMessage);
			// Strips any number of trailing CR and LF characters before searching. Without this,
			// the address taken from the end would carry a line break.
			while (vSb.Length > 0 && (vSb[vSb.Length - 1] == '\r' || vSb[vSb.Length - 1] == '\n'))
				vSb.Remove(vSb.Length - 1, 1);

			string vString;
			vString = vSb.ToString();

			// Get the first
			int vIndex = vString.IndexOf("Connected");
			// Index -1 (missing) and 0 (at the start) both fail, because the head count must come
			// before "Connected". The text before it is converted with a fallback of 0, so a
			// non-numeric prefix gives 0 and fails the next check. For example, "2 Connected
			// a.b.c.d" finds the word at index 2 and converts "2 ".
			if (vIndex < 1) // Connected must not be in the beginning!
				return false;
			// Can we really get the head count?
			headCount = GeneralUtility.StringToInt32(vString.Substring(0, vIndex), 0);
			// Zero or negative head counts fail, and so does the 0 fallback for unparsable text.
			// Note that headCount keeps the converted value even when the method returns false
			// later.
			if (headCount < 1)
				return false;

			// IP address may be the last string separated by whitespace.
			vIndex = vString.LastIndexOf(' ');
			if (vIndex == -1)
				return false;
			ipAddress = vString.Substring(vIndex + 1);
			if (ipAddress.IndexOf('.') == -1)
				return false;

			return true;
		}

		public static bool ParseConnectWelcomeMessage(string welcomeMessage, out string printerType)
		{
			// "Connected to OKIPHC1 printer" or "Connected to DODES1 printer"
			// for PHV and Dodes respectively.
			printerType = String.Empty;

			// Can't be empty...
			if (String.IsNullOrEmpty(welcomeMessage))
				return false;

			// Remove trailing '\n'
			StringBuilder vSb = new StringBuilder(welcomeMessage);
			while (vSb.Length > 0 && (vSb[vSb.Length - 1] == '\r' || vSb[vSb.Length - 1] == '\n'))
				vSb.Remove(vSb.Length - 1, 1);

			string vString;
			vString = vSb.ToString();

			// Get the first
			int vIndex = vString.IndexOf("Connected");
			// Here "Connected" must sit at index 0 or be absent. Absence (-1) also passes this
			// test, which leaves the " printer" check below to decide.
			if (vIndex > 0) // Connected must be in the beginning!
				return false;
			vIndex = vString.LastIndexOf(" printer");
			// 13 is the length of "Connected to ". The printer type is the text between that
			// position and the last " printer", e.g. "Connected to ABC printer" gives "ABC". The
			// characters before index 13 are not compared, only skipped.
			if (vIndex < 13) // "Connected to " must be present.
				return false;

			printerType = vString.Substring(13, vIndex - 13);

			return true;
		}
		#endregion

		#region Utility System Info

		public static bool ParseSystemInformation(string systemInfo,
													out string productId,
													out string serialNo)
		{
			// No need to use the heads and jets data, just ignore it.
			int vHeads;
			// Convenience overload that discards the heads count.
			return ParseSystemInformation(systemInfo,
									out productId,
									out serialNo,
									out vHeads);
		}

		public static bool ParseSystemInformation(string systemInfo,
													out string productId,
													out string serialNo,
													out int heads)
		{
			// For our old binaries, which do not reach to here.
			int vJets;
			string vSwVersion;
			string vFwVersion;
			// Discards the version strings and the jets count and returns the same success flag.
			return ParseSystemInformation(systemInfo,
									out productId,
									out serialNo,
									out vSwVersion, out vFwVersion,
									out heads, out vJets);
		}

		/// <summary>
		/// Tries to parse a string that presumably contains system information.
		/// </summary>
		/// <param name="systemInfo">The full system-info data string from CIJ.</param>
		/// <param name="productId">The returned product ID.</param>
		/// <param name="serialNo">The returned serial number.</param>
		/// <param name="swVersion">The returned software version.</param>
		/// <param name="fwVersion">The returned firmware version.</param>
		/// <param name="heads">The returned number of heads.</param>
		/// <param name="jets">The de-facto dimension of the current selected heads, expressed as the number of jets in each head.</param>
		/// <returns>True if systemInfo is parsed correctly.</returns>
		public static bool ParseSystemInformation(string systemInfo,
													out string productId,
													out string serialNo,
													out string swVersion,
													out string fwVersion,
													out int heads,
													out int jets)
		{
			// All outputs are reset first. When there are at least seven fields but heads or jets
			// fail the check, the method returns false while the outputs keep the values parsed
			// from those fields.
			productId = string.Empty;
			serialNo = string.Empty;
			swVersion = string.Empty;
			fwVersion = string.Empty;
			heads = 0;
			jets = 0;

			// The real system information string has at least seven comma separated items.
			string[] vList = systemInfo.Split(',');
			if (vList.Length >= 7)
			{
				productId = vList[1].Trim();
				serialNo = vList[2].Trim();
				swVersion = vList[3].Trim();
				fwVersion = vList[4].Trim();
				// The -1 fallback makes an unparsable count fail the positivity check. For
				// example, "X,P,S,1.0,2.0,2,128" gives product "P", serial "S", heads 2, jets 128
				// and returns true, while "X,P,S,1.0,2.0,0,128" returns false.
				heads = GeneralUtility.StringToInt32(vList[5], -1);
				jets = GeneralUtility.StringToInt32(vList[6], -1);
				if (heads > 0 && jets > 0)
				{
					return true;
				}
			}

			return false;
		}
		#endregion

		#region Common Parameters Parsing Method

		public static PropertyList ParseParamsString(string paramsString)
		{
			PropertyList vResult = new PropertyList();
			// Splits on commas, so values cannot contain commas. For example, "a=1, b = x=y ,c"
			// gives a→"1" and b→"x=y", and c is dropped because it has no '='. A null input
			// throws.
			string[] vParams = paramsString.Split(',');
			int vTokenPos;
			string vName;
			string vValue;
			foreach (string vStr in vParams)
			{
				vTokenPos = vStr.IndexOf('=');
				// Splits each item at its first '=', so a value may contain further '='
				// characters. An item starting with '=' (index 0) is skipped like an item with
				// none.
				if (vTokenPos > 0)
				{
					vName = vStr.Substring(0, vTokenPos).Trim();
					vValue = vStr.Substring(vTokenPos + 1).Trim();
					// A name that is empty after trimming, e.g. "  =5", is skipped. Repeated names
					// all go through SetProperty, so which value survives depends on PropertyList.
					if (!String.IsNullOrEmpty(vName))
					{
						vResult.SetProperty(vName, vValue);
					}
				}
			}

			return vResult;
		}

		public static string GenerateParamsString(PropertyList paramsList)
		{
			StringBuilder vResult = new StringBuilder();
			// Joins pairs as key=value separated by commas with no spaces, in the order Properties
			// enumerates them. A key or value containing ',' or '=' would not split back the same
			// way through ParseParamsString.
			foreach (KeyValuePair<string, string> vPair in paramsList.Properties)
			{
				if (vResult.Length > 0) vResult.Append(',');
				vResult.Append(vPair.Key + '=' + vPair.Value);
			}
			return vResult.ToString();
		}

		/// <summary>
		/// For each entry whose value parses to a nonzero integer, looks up prefix+NAME+value
		/// first, then prefix+NAME, and finally falls back to "name=value". With prefix
		/// "ALARMLOG_", "ink=3" tries ALARMLOG_INK3, then ALARMLOG_INK, then the literal "ink=3".
		/// Values of zero, or unparsable values that default to 0, add nothing.
		/// </summary>
		public static string[] ParseAlarmDataOld(string alarmData, string resourcePrefix)
		{
			PropertyList vParams = ParseParamsString(alarmData);
			int vAlarmValue;
			List<string> vResult = new List<string>();
			string vMessage;
			string vMessageName;
			foreach (KeyValuePair<string, string> vParam in vParams.Properties)
			{
				vAlarmValue = vParams.GetIntProperty(vParam.Key, 0);
				if (vAlarmValue != 0)
				{
					vMessageName = resourcePrefix + vParam.Key.ToUpperInvariant();
					vMessage = ThisUtils.GetResourceString(vMessageName + vAlarmValue.ToString());
					// A lookup that returns null or empty text moves on to the next, more general
					// name.
					if (String.IsNullOrEmpty(vMessage))
					{
						vMessage =
							ThisUtils.GetResourceString(vMessageName);
					}
					if (String.IsNullOrEmpty(vMessage))
					{
						vMessage = vParam.Key + '=' + vAlarmValue.ToString();
					}
					vResult.Add(vMessage);
				}
			}

			// This might return an empty list if no problems.
			return vResult.ToArray();
		}

		/// <summary>
		/// Each name=value pair becomes an AlarmLogItemData built with both resource prefixes. Only
		/// items whose first integer parameter is nonzero are kept, so empty or all-zero data
		/// yields an empty array.
		/// </summary>
		public static AlarmLogItemData[] ParseAlarmData(string alarmData,
			string resourcePrefixForDescription, string resourcePrefixForName)
		{
			List<AlarmLogItemData> vResult = new List<AlarmLogItemData>();
			PropertyList vParams = ParseParamsString(alarmData);
			AlarmLogItemData vLogItem;
			foreach (KeyValuePair<string, string> vParam in vParams.Properties)
			{
				vLogItem = new AlarmLogItemData(vParam.Key, vParam.Value,
					resourcePrefixForDescription, resourcePrefixForName);
				if (vLogItem.GetIntParameter(0) != 0)
				{
					vResult.Add(vLogItem);
				}
			}

			return vResult.ToArray();
		}
		#endregion

		#region Command Spec Utilities

		protected static void RemoveCommand(IList<TcpCommandSpec> specList, TcpCommandEnum command)
		{
			// Walks backwards so that RemoveAt never shifts an element that has not been visited
			// yet. Every matching spec is removed, not just the first.
			for (int vNdx = specList.Count - 1; vNdx >= 0; vNdx--)
			{
				if (specList[vNdx].Command == command)
				{
					specList.RemoveAt(vNdx);
				}
			}
		}

		protected static void RemoveCommands(IList<TcpCommandSpec> specList, TcpCommandEnum[] commands)
		{
			// Repeats the backward removal once per listed command. A command listed twice is
			// harmless because the second pass finds nothing.
			for (int vPos = 0; vPos < commands.Length; ++vPos)
			{
				for (int vNdx = specList.Count - 1; vNdx >= 0; vNdx--)
				{
					if (specList[vNdx].Command == commands[vPos])
					{
						specList.RemoveAt(vNdx);
					}
				}
			}
		}

		/// <summary>
		/// Each TcpCommandSpec gets the command, the wire string, the parameter count, the result
		/// count and the UI resource base name. The parameter count gates
		/// GenerateInputCommandParameters, and the result count sizes the results array in
		/// ParseCommandOutput. The list is searched in insertion order, and the first match for a
		/// command wins.
		/// </summary>
		protected static List<TcpCommandSpec> InitializeTcpCommandSpecList()
		{
			List<TcpCommandSpec> vResult = null;
			try
			{
				vResult = new List<TcpCommandSpec>();
				#region TCP Command Specs

				// Connect and PromptUser have empty wire strings, so GenerateInputCommand sends no
				// bytes for them. Connect expects two results, both filled by its parser.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.Connect,
										String.Empty, 0, 2,
										@"TCPCMD_CONNECT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.PromptUser,
										String.Empty, 0, 1,
										@"TCPCMD_PROMPTUSER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.EnablePrintCompleteAck,
										"A", 0, 0,
										@"TCPCMD_ENABLEPRINTCOMPLETE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.DisablePrintCompleteAck,
										"a", 0, 0,
										@"TCPCMD_DISABLEPRINTCOMPLETE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.BuildMessage,
										"B", 0, 1,
										@"TCPCMD_BUILDMESSAGE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadBuildTime,
										"b", 0, 1,
										@"TCPCMD_READBUILDTIME"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadAutoDataStatus,
										"C", 0, 1,
										@"TCPCMD_READAUTODATASTATUS"));

				// The single auto-data parameter is appended directly after "D" with no separator.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.WriteAutoData,
										"D", 1, 1,
										@"TCPCMD_WRITEAUTODATA"));

				// The file name goes straight after "N". The Build variant below carries its own
				// trailing space before the name.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.WriteWorkingFileName,
										"N", 1, 1,
										@"TCPCMD_WRITEWORKINGFILENAME"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.WriteWorkingFileNameAndBuildMessage,
										"BUILD_MESSAGE ", 1, 1,
										@"TCPCMD_WRITEWORKINGFILENAMEANDBUILDMESSAGE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadLastMessageBuilt,
										"n", 0, 1,
										@"TCPCMD_READLASTMSGBUILT"));

				// Two parameters, sent in reverse order as parameters[1], a space, then
				// parameters[0].
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.WriteInkLevel,
										"O", 2, 1,
										@"TCPCMD_WRITEINKLEVEL"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadInkLevel,
										"o", 0, 1,
										@"TCPCMD_READINKLEVEL"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CreatePrintBitmap,
										"P", 0, 1,
										@"TCPCMD_CREATEPRINTBITMAP"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.WriteSystemDateTime,
										"T", 1, 1,
										@"TCPCMD_WRITEDATETIME"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadSystemDateTime,
										"t", 0, 1,
										@"TCPCMD_READDATETIME"));

				// Three results, which the ReadDiskUsage parser fills from the three
				// comma-separated fields of the reply.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadDiskUsage,
										"U", 0, 3,
										@"TCPCMD_READDISKUSAGE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadVersion,
										"V", 0, 1,
										@"TCPCMD_READVERSION"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetFirmwareVersion,
										"GET_FIRMWARE_VERSION", 0, 1,
										@"TCPCMD_GETFIRMWAREVERSION"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadPrintheadVersion,
										"GET_PRINTHEAD_VERSION", 0, 1,
										@"TCPCMD_READPRINTHEADVERSION"));

				// Wire strings that end in a space or '=' expect the parameter appended directly.
				// For example, parameter "5" sends "SET_MANUAL_SPEED 5\n".
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetManualSpeed,
										"SET_MANUAL_SPEED ", 1, 1,
										@"TCPCMD_SETMANUALSPEED"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetManualSpeed,
										"GET_MANUAL_SPEED", 0, 1,
										@"TCPCMD_GETMANUALSPEED"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetEncoderTimeout,
										"SET_ENCODER_TIMEOUT ", 1, 1,
										@"TCPCMD_SETENCODERTIMEOUT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderTimeout,
										"GET_ENCODER_TIMEOUT", 0, 1,
										@"TCPCMD_GETENCODERTIMEOUT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetPrintDirection,
										"SET_PRINT_DIRECTION ", 1, 1,
										@"TCPCMD_SETPRINTDIRECTION"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetPrintDirection,
										"GET_PRINT_DIRECTION", 0, 1,
										@"TCPCMD_GETPRINTDIRECTION"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetPrintDelay,
										"SET_PRINT_DELAY ", 1, 1,
										@"TCPCMD_SETPRINTDELAY"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetPrintDelay,
										"GET_PRINT_DELAY", 0, 1,
										@"TCPCMD_GETPRINTDELAY"));

				// The setter and the query share the ENCODER= prefix. The query is a fixed string
				// with no parameters, and both replies are parsed by the same case.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetEncoderStatus,
										"ENCODER=", 1, 1,
										@"TCPCMD_SETENCODERSTATUS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderStatus,
										"ENCODER=QUERY", 0, 1,
										@"TCPCMD_GETENCODERSTATUS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderSpeed,
										"GET_ENCODER_SPEED", 0, 1,
										@"TCPCMD_GETENCODERSPEED"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetRepeatTrigger,
										"SET_REPEAT_TRIGGER=", 1, 1,
										@"TCPCMD_SETREPEATTRIGGER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetRepeatTrigger,
										"GET_REPEAT_TRIGGER", 0, 1,
										@"TCPCMD_GETREPEATTRIGGER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadPrintStatus,
										"PRINT_TRIGGER=QUERY", 0, 1,
										@"TCPCMD_READPRINTSTATUS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.WritePrintStatus,
										"PRINT_TRIGGER=", 1, 1,
										@"TCPCMD_WRITEPRINTSTATUS"));

				// Start and stop are fixed variants of the same PRINT_TRIGGER= wire string that
				// WritePrintStatus completes with a parameter.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StartPrinting,
										"PRINT_TRIGGER=ON", 0, 1,
										@"TCPCMD_STARTPRINTING"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StopPrinting,
										"PRINT_TRIGGER=OFF", 0, 1,
										@"TCPCMD_STOPPRINTING"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetManualRepeatPrint,
										"GET_MANUAL_REPEAT_PRINT", 0, 1,
										@"TCPCMD_GETREPEATPRINTSTATUS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetManualRepeatPrint,
										"SET_MANUAL_REPEAT_PRINT=", 1, 1,
										@"TCPCMD_SETREPEATPRINTSTATUS"));

				// Fixed "=1" and "=0" forms of the repeat-print setter. Their parsers require the
				// exact echoed text.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StartRepeatPrinting,
										"SET_MANUAL_REPEAT_PRINT=1", 0, 1,
										@"TCPCMD_STARTREPEATPRINTING"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StopRepeatPrinting,
										"SET_MANUAL_REPEAT_PRINT=0", 0, 1,
										@"TCPCMD_STOPREPEATPRINTING"));

				// A getter that still takes one parameter, appended after the trailing space.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetSpitSettings,
										"GET_SPIT_SETTINGS ", 1, 1,
										@"TCPCMD_GETSPITSETTINGS"));

				// Two parameters sent as "parameters[1],parameters[0]". With a result count of 0,
				// results stays null, and its parser only sets the result type.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetSpitSettings,
										"SET_SPIT_SETTINGS=", 2, 0,
										@"TCPCMD_SETSPITSETTINGS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetSpitActive,
										"GET_SPIT_ACTIVE", 0, 1,
										@"TCPCMD_GETSPITACTIVE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadProductionCounter,
										"PRODUCTION_COUNTER=QUERY", 0, 1,
										@"TCPCMD_READPRODUCTIONCOUNTER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.WriteProductionCounter,
										"PRODUCTION_COUNTER=", 1, 1,
										@"TCPCMD_WRITEPRODUCTIONCOUNTER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadNonResetProductionCounter,
										"PRODUCTION_COUNTER_NORESET=QUERY", 0, 1,
										@"TCPCMD_READPRODCOUNTERNONRESET"));

				// No trailing separator, so a valid number is appended directly, e.g. 3 sends
				// "GET_PURGE_COUNT3". A value of -1, or an unparsable one, sends the bare command.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadPurgeCount,
										"GET_PURGE_COUNT", 1, 1,
										@"TCPCMD_READPURGECOUNT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadSerialNumber,
										"READ_SERIAL_NUMBER", 0, 1,
										@"TCPCMD_READSERIALNUMBER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetPrinterName,
										"PRINTER_NAME=QUERY", 0, 1,
										@"TCPCMD_GETPRINTERNAME"));

				// The counter index sent here is adjusted according to the software version in
				// GenerateInputCommandParameters.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetActiveCounters,
										"GET_ACTIVE_COUNTERS ", 1, 1,
										@"TCPCMD_GETACTIVECOUNTERS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetCounterInfo,
										"GET_COUNTER_INFO ", 2, 1,
										@"TCPCMD_GETCOUNTERINFO"));

				// Three parameters. The first one is only sent when the software version is above
				// the threshold checked in GenerateInputCommandParameters.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetCounterInfo,
										"SET_COUNTER_INFO ", 3, 1,
										@"TCPCMD_SETCOUNTERINFO"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetInkCountDrops,
										"GET_INK_COUNT_DROPS", 0, 1,
										@"TCPCMD_GETINKCOUNTDROPS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetInkCountDrops,
										"SET_INK_COUNT_DROPS=", 1, 1,
										@"TCPCMD_SETINKCOUNTDROPS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetInkCombineBags,
										"GET_INK_COMBINE_BAGS", 0, 1,
										@"TCPCMD_GETINKCOMBINEBAGS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetInkCombineBags,
										"SET_INK_COMBINE_BAGS=", 1, 1,
										@"TCPCMD_SETINKCOMBINEBAGS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetCustomKeyboard,
										"GET_CUSTOM_KEYBOARD", 0, 1,
										@"TCPCMD_GETCUSTOMKEYBOARD"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetCustomKeyboard,
										"SET_CUSTOM_KEYBOARD=", 1, 1,
										@"TCPCMD_SETCUSTOMKEYBOARD"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.WriteConfigFile,
										"WRITE_CONFIG_FILE", 0, 1,
										@"TCPCMD_WRITECONFIGFILE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetOperatorMode,
										"GET_OPERATOR_MODE", 0, 1,
										@"TCPCMD_GETOPERATORMODE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetOperatorMode,
										"SET_OPERATOR_MODE=", 1, 1,
										@"TCPCMD_SETOPERATORMODE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetDotSize,
										"GET_DOT_SIZE", 0, 1,
										@"TCPCMD_GETDOTSIZE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetDotSize,
										"SET_DOT_SIZE ", 1, 1,
										@"TCPCMD_SETDOTSIZE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetCharacterWidth,
										"GET_CHARACTER_WIDTH", 0, 1,
										@"TCPCMD_GETCHARACTERWIDTH"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetCharacterWidth,
										"SET_CHARACTER_WIDTH ", 1, 1,
										@"TCPCMD_SETCHARACTERWIDTH"));


				// A getter with one parameter, appended after the trailing space. The setter below
				// takes two, sent in reverse order.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetHeadSpacing,
										"GET_HEAD_SPACING ", 1, 1,
										@"TCPCMD_GETHEADSPACING"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetHeadSpacing,
										"SET_HEAD_SPACING ", 2, 1,
										@"TCPCMD_SETHEADSPACING"));

				// StartPurge sends "i" followed directly by "parameters[0] parameters[1]".
				// StopPurge sends "i0", a space, then its parameter. Both have a result count of
				// 0.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StartPurge,
				  "i", 2, 0, @"TCPCMD_STARTPURGE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StopPurge,
				  "i0", 1, 0, @"TCPCMD_STOPPURGE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetEncoderDivider,
										"GET_ENCODER_DIVIDER", 0, 1,
										@"TCPCMD_GETENCODERDIVIDER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetEncoderDivider,
										"SET_ENCODER_DIVIDER ", 1, 1,
										@"TCPCMD_SETENCODERDIVIDER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetInkSystemConfigVersion,
										"GET_INK_VERSION", 0, 1,
										@"TCPCMD_GETINKVERSION"));

				// Two results: the name between "MD5 for " and the last '=', and the checksum
				// after it.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadMD5CheckSum,
										"M", 0, 2,
										@"TCPCMD_READMD5CHECKSUM"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadPrintRegister,
										 "PRINT_REG ", 1, 1,
										 @"TCPCMD_READPRINTREGISTER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetSystemInformation,
										"GET_SYSTEM_INFORMATION", 0, 1,
										@"TCPCMD_GETSYSTEMINFORMATION"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReloadConfig,
										"RELOAD_CONFIG", 0, 1,
										@"TCPCMD_RELOADCONFIG"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetBacklight,
										"SET_BACKLIGHT ", 1, 1,
										@"TCPCMD_SETBACKLIGHT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ReadSystemStatus,
										"LED_STATUS", 0, 1,
										@"TCPCMD_READSYSTEMSTATUS"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StartSoftwareUpdate,
										"SW_UPDATE_BEGIN", 0, 1,
										@"TCPCMD_STARTSOFTWAREUPDATE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CheckSoftwareUpdatingStatus,
										"SW_UPDATE_STATUS", 0, 1,
										@"TCPCMD_CHECKSOFTWAREUPDATE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StartFPGAUpdate,
										"FPGA_PROGRAM", 0, 1,
										@"TCPCMD_STARTFPGAUPDATE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CheckFPGAUpdatingStatus,
										"FPGA_STATUS", 0, 1,
										@"TCPCMD_CHECKFPGAUPDATE"));

				// The wire string contains a {0} placeholder. The parameter is formatted into it,
				// and the result replaces the builder content instead of being appended.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StartPrintheadSoftwareUpdate,
										"PH{0}_PROGRAM", 1, 1,
										@"TCPCMD_STARTPRINTHEADSOFTWAREUPDATE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CheckPrintheadSoftwareUpdatingStatus,
										"PH_PROGRAM_STATUS", 0, 1,
										@"TCPCMD_CHECKPRINTHEADSOFTWAREUPDATE"));

				// One of the two commands whose empty reply ParseCommandOutput replaces with a
				// synthetic ACK line, which the ResetPrinter parser then matches.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ResetPrinter,
										"FPGA_RECONFIGURE", 0, 1,
										@"TCPCMD_RESETPRINTER"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetNetworkConfig,
										"GET_NETWORK_CONFIG", 0, 1,
										@"TCPCMD_GETNETWORKCONFIG"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.StartFileCleaning,
										"FILE_CLEAN", 0, 1,
										@"TCPCMD_STARTFILECLEAN"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CheckFileCleaningStatus,
										"FILE_CLEAN_STATUS", 0, 1,
										@"TCPCMD_CHECKFILECLEAN"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteMulticastIP,
										"GET_REMOTE_MULTICAST", 0, 1,
										@"TCPCMD_GETREMOTEMULTICASTIP"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteMulticastIP,
										"SET_REMOTE_MULTICAST=", 1, 1,
										@"TCPCMD_SETREMOTEMULTICASTIP"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteMulticastPort,
										"GET_REMOTE_UDP_PORT", 0, 1,
										@"TCPCMD_GETREMOTEMULTICASTPORT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteMulticastPort,
										"SET_REMOTE_UDP_PORT=", 1, 1,
										@"TCPCMD_SETREMOTEMULTICASTPORT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteTcpPort,
										"GET_REMOTE_TCP_PORT", 0, 1,
										@"TCPCMD_GETREMOTETCPPORT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteTcpPort,
										"SET_REMOTE_TCP_PORT=", 1, 1,
										@"TCPCMD_SETREMOTETCPPORT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteServerName,
										"GET_REMOTE_NAME", 0, 1,
										@"TCPCMD_GETREMOTESERVERNAME"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteServerName,
										"SET_REMOTE_NAME=", 1, 1,
										@"TCPCMD_SETREMOTESERVERNAME"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteServerIP,
										"GET_REMOTE_IP", 0, 1,
										@"TCPCMD_GETREMOTESERVERIP"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteServerIP,
										"SET_REMOTE_IP=", 1, 1,
										@"TCPCMD_SETREMOTESERVERIP"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetRemoteMode,
										"REMOTE=QUERY", 0, 1,
										@"TCPCMD_GETREMOTEMODE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetRemoteMode,
										"REMOTE=", 1, 1,
										@"TCPCMD_SETREMOTEMODE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetWriteDelay,
										"SET_WRITE_DELAY=", 1, 1,
										@"TCPCMD_SETWRITEDELAY"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetDateFormat,
										"GET_DATEFORMAT", 0, 1,
										@"TCPCMD_GETDATEFORMAT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetDateFormat,
										"SET_DATEFORMAT=", 1, 1,
										@"TCPCMD_SETDATEFORMAT"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetPeakEncoderSpeed,
										"GET_PEAK_ENCODER_SPEED", 0, 1,
										@"TCPCMD_GETPEAKENCODERSPEED"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ResetPeakEncoderSpeed,
										"RESET_PEAK_ENCODER_SPEED", 0, 1,
										@"TCPCMD_RESETPEAKENCODERSPEED"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetStaticIP,
										"GET_STATIC_IP", 0, 1,
										@"TCPCMD_GETSTATICIP"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetStaticIP,
										"SET_STATIC_IP=", 1, 1,
										@"TCPCMD_SETSTATICIP"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetNetIFType,
										"GET_IFTYPE", 0, 1,
										@"TCPCMD_GETNETIFTYPE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetNetIFType,
										"SET_IFTYPE=", 1, 1,
										@"TCPCMD_SETNETIFTYPE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetWifiSSID,
										"GET_WIFI_SSID", 0, 1,
										@"TCPCMD_GETWIFISSID"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetWifiSSID,
										"SET_WIFI_SSID=", 1, 1,
										@"TCPCMD_SETWIFISSID"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetWifiPassword,
										"SET_WIFI_PASSWORD=", 1, 1,
										@"TCPCMD_SETWIFIPASSWORD"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetLanguage,
										"GET_LANGUAGE", 0, 1,
										@"TCPCMD_GETLANGUAGE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetLanguage,
										"SET_LANGUAGE=", 1, 1,
										@"TCPCMD_SETLANGUAGE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetLanguageList,
										"GET_SUPPORTED_LANGUAGES", 0, 1,
										"TCPCMD_GETLANGUAGELIST"));

				// The parser returns everything after the first space of the trimmed reply as the
				// alarm payload.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetAlarmData,
										"GET_ALARM_DATA", 0, 1,
										@"TCPCMD_GETALARMDATA"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.ClearAlarmData,
										"CLEAR_ALARM_DATA ", 1, 1,
										@"TCPCMD_CLEARALARMDATA"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetHeadTemperature,
										"GET_PRINTHEAD_TEMPERATURE ", 1, 1,
										@"TCPCMD_GETHEADTEMPERATURE"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetPrintheadInkType,
										"GET_P500_HEAD_TYPE=", 1, 1,
										@"TCPCMD_GETPRINTHEADINKTYPE"));
				// DPI getter and setter share the CPMAX_DPI= reply prefix.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.GetDpiX,
										"GET_CPMAX_DPI", 0, 1,
										@"TCPCMD_GETDPIX"));

				vResult.Add(new TcpCommandSpec(TcpCommandEnum.SetDpiX,
										"SET_CPMAX_DPI=", 1, 1,
										@"TCPCMD_SETDPIX"));

				// The new TCP commands for Chinese
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetPrintParams,
										"CIJ_PRINTPARAM_GET", 0, 1,
										@"TCPCMD_CIJGETPRINTPARAM"));
				// The base switch in GenerateInputCommandParameters has no case for the CIJ
				// commands. Their counted parameters are therefore appended only if an override
				// handles them, and their replies fall to the default branch of
				// ParseCommandOutputData.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJSetPrintParams,
										"CIJ_PRINTPARAM_SET ", 1, 1,
										@"TCPCMD_CIJSETPRINTPARAM"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetSystemParams,
										"CIJ_SYSTEMPARAM_GET", 0, 1,
										@"TCPCMD_CIJGETSYSTEMPARAM"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJSetSystemParams,
										"CIJ_SYSTEMPARAM_SET ", 1, 1,
										@"TCPCMD_CIJSETSYSTEMPARAM"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetAlarmParams,
										"CIJ_ALARMPARAM_GET", 0, 1,
										@"TCPCMD_CIJGETALARMPARAM"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJSetAlarmParams,
										"CIJ_ALARMPARAM_SET ", 1, 1,
										@"TCPCMD_CIJSETALARMPARAM"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJInkOperation,
										"CIJ_INKOPERATION ", 1, 1,
										@"TCPCMD_CIJINKOPERATION"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJInkOperationStatus,
										"CIJ_INKOPERATION_STATUS", 0, 1,
										@"TCPCMD_CIJINKOPERATIONSTATUS"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJInkJettingStatus,
										"CIJ_INKJETTING_STATUS", 0, 1,
										@"TCPCMD_CIJINKJETTINGSTATUS"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetStatusData,
										"CIJ_STATUSDATA_GET", 0, 1,
										@"TCPCMD_CIJGETSTATUSDATA"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetAlarmData,
										"CIJ_ALARMDATA_GET", 0, 1,
										@"TCPCMD_CIJGETALARMDATA"));
				// Reuses the TCPCMD_CLEARALARMDATA resource base, so its UI text comes from the
				// same resources as ClearAlarmData.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJClearAlarmData,
										"CIJ_ALARMDATA_CLEAR ", 1, 1,
										@"TCPCMD_CLEARALARMDATA"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJViscosityAdjust,
										"CIJ_VISCOSITY_ADJUST ", 1, 1,
										@"TCPCMD_CIJVISCOSITYADJUST"));
				// These three have a result count of 0 and no parser case. The default branch
				// allocates a one-element array holding the reply and reports Success.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJSolventSupplement,
										"CIJ_SOLVENT_SUPPLEMENT", 0, 0,
										@"TCPCMD_CIJSOLVENTSUPPLEMENT"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJEmtpyTubeStart,
										"CIJ_EMPTY_TUBE_START", 0, 0,
										@"TCPCMD_CIJEMPTYTUBESTART"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJEmtpyTubeStop,
										"CIJ_EMPTY_TUBE_STOP", 0, 0,
										@"TCPCMD_CIJEMPTYTUBESTOP"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJDeviceDiagnostic,
										"CIJ_DEVICE_DIAGNOSTIC ", 1, 1,
										@"TCPCMD_CIJDEVICEDIAG"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJCleanForLongTermShutOff,
										"CIJ_CLEAN_LONG_TERM ", 1, 1,
										@"TCPCMD_CIJCLEANFORLONGTERMSHUTOFF"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJCleanForShortTermShutOff,
										"CIJ_CLEAN_SHORT_TERM ", 1, 1,
										@"TCPCMD_CIJCLEANFORSHORTTERMSHUTOFF"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetVersion,
										"CIJ_GET_VERSION", 0, 1,
										@"TCPCMD_CIJGETVERSION"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetChipInfo,
										"CIJ_GET_CHIPINFO", 0, 1,
										@"TCPCMD_CIJGETCHIPINFO"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetRFIDChipMode,
										"CIJ_GET_CHIPMODE", 0, 1,
										@"TCPCMD_CIJGETCHIPMODE"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetPressureState,
										"CIJ_GET_PRESSURE_STATE", 0, 1,
										@"TCPCMD_CIJGETPRESSURESTATE"));
				// Both heater commands reuse the pressure-state resource base, and their wire
				// strings contain spaces around '='.
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJGetPrintheadHeaterState,
										"CIJ_PH_HEATING = QUERY", 0, 1,
										@"TCPCMD_CIJGETPRESSURESTATE"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJCancelPrintheadHeating,
										"CIJ_PH_HEATING = CANCEL", 0, 1,
										@"TCPCMD_CIJGETPRESSURESTATE"));
				vResult.Add(new TcpCommandSpec(TcpCommandEnum.CIJInkValueOnOff,
					"CIJ_INKVALVE ", 1, 1,
					@"TCPCMD_CIJINKVALVE"));
			#endregion TCP Command Specs
			}
			catch
			{
				// Any failure while building clears the partial list and throws a new generic
				// exception, so the lazily assigned field never receives a half-built table. The
				// original exception is not attached.
				if (vResult != null)
				{
					vResult.Clear();
					vResult = null;
				}
				throw new Exception("Failed to initialize AutoPilotProtocol command spec list.");
			}
			return vResult;
		}

		/// <summary>
		/// Connect and WriteAutoData replies are accepted without an ACK. Every other reply must
		/// start with "ACK-" or "ACK -"; the latter is checked without the trailing space that
		/// ParseCommandOutput strips as "ACK - ".
		/// </summary>
		protected virtual bool IsValidCommandOutput(TcpCommandSpec spec, string output)
		{
			// The only commands that do not return ACK upon success:
			if (spec.Command != TcpCommandEnum.Connect &&
					spec.Command != TcpCommandEnum.WriteAutoData &&
					!output.StartsWith("ACK-")
					&& !output.StartsWith("ACK -"))
				return false;

			return true;
		}
		#endregion

		/// <summary>
		/// Generates the command params, unless the command really has no
		/// params to send to the printer.
		/// </summary>
		/// <param name="commandStringBuilder">
		/// This should already contain the command name portion of the command.
		/// </param>
		/// <param name="spec">
		/// The command specification retrieved from previous call GetTcpCommandSpec().
		/// </param>
		/// <param name="parameters">
		/// The array of parameters that correspond to the command.
		/// </param>
		/// <returns>The completely constructed command string.</returns>
		protected virtual string GenerateInputCommandParameters(StringBuilder commandStringBuilder, TcpCommandSpec spec, string[] parameters)
		{
			string vResult = null;

			// The builder is changed in place, and the returned string is just its final content.
			// The parameters array must hold at least as many items as the spec's count, because
			// nothing on this path checks its length.
			if (spec.ParameterCount > 0)
			{
				int vValue = 1;
				// A command with no case here gets nothing appended, even when its spec declares
				// parameters.
				switch (spec.Command)
				{
					case TcpCommandEnum.WriteAutoData:
					case TcpCommandEnum.WriteWorkingFileName:
					case TcpCommandEnum.WriteWorkingFileNameAndBuildMessage:
					case TcpCommandEnum.WriteSystemDateTime:
					case TcpCommandEnum.SetPrintDirection:
					case TcpCommandEnum.SetManualSpeed:
					case TcpCommandEnum.SetEncoderTimeout:
					case TcpCommandEnum.SetPrintDelay:
					case TcpCommandEnum.SetEncoderStatus:
					case TcpCommandEnum.SetRepeatTrigger:
					case TcpCommandEnum.WritePrintStatus:
					case TcpCommandEnum.SetManualRepeatPrint:
					case TcpCommandEnum.GetSpitSettings:
					case TcpCommandEnum.WriteProductionCounter:
					case TcpCommandEnum.SetInkCountDrops:
					case TcpCommandEnum.SetInkCombineBags:
					case TcpCommandEnum.SetCustomKeyboard:
					case TcpCommandEnum.SetOperatorMode:
					case TcpCommandEnum.SetDotSize:
					case TcpCommandEnum.SetCharacterWidth:
					case TcpCommandEnum.GetHeadSpacing:
					case TcpCommandEnum.SetEncoderDivider:
					case TcpCommandEnum.ReadPrintRegister:
					case TcpCommandEnum.SetBacklight:
					case TcpCommandEnum.SetRemoteMulticastIP:
					case TcpCommandEnum.SetRemoteMulticastPort:
					case TcpCommandEnum.SetRemoteTcpPort:
					case TcpCommandEnum.SetRemoteServerName:
					case TcpCommandEnum.SetRemoteServerIP:
					case TcpCommandEnum.SetRemoteMode:
					case TcpCommandEnum.SetStaticIP:
					case TcpCommandEnum.SetNetIFType:
					case TcpCommandEnum.SetWifiSSID:
					case TcpCommandEnum.SetWifiPassword:
					case TcpCommandEnum.SetLanguage:
					case TcpCommandEnum.SetDateFormat:
					case TcpCommandEnum.SetWriteDelay:
					case TcpCommandEnum.GetHeadTemperature:
					case TcpCommandEnum.GetPrintheadInkType:
					case TcpCommandEnum.SetDpiX:
						// The single parameter is appended verbatim after the wire string, which
						// already carries any separator such as a space or '='.
						commandStringBuilder.Append(parameters[0]);
						break;
					case TcpCommandEnum.GetActiveCounters:
						// Defaults to 1 when unparsable, and is reduced by one unless the software
						// version, with the major part ignored, is above 2.0.66. For example, "3"
						// sends 2 on 2.0.60 and 3 on 2.0.70. Exactly 2.0.66 still subtracts.
						vValue = GeneralUtility.StringToInt32(parameters[0], 1);
						if (!IsSoftwareVersionGreaterThan_SkipMajor("2.0.66"))
							vValue -= 1;
						commandStringBuilder.Append(vValue.ToString());
						break;
					case TcpCommandEnum.ReadPurgeCount:
						// Only a value that parses to something other than -1 is appended.
						// Otherwise the bare command is sent.
						vValue = GeneralUtility.StringToInt32(parameters[0], -1);
						if (vValue != -1)
						{
							commandStringBuilder.Append(vValue.ToString());
						}
						break;
					case TcpCommandEnum.WriteInkLevel:
					case TcpCommandEnum.GetCounterInfo:
					case TcpCommandEnum.SetHeadSpacing:
						// Parameters are sent second first: {"a","b"} appends "b a" after the wire
						// string.
						vResult = string.Format("{0} {1}", parameters[1], parameters[0]);
						commandStringBuilder.Append(vResult);
						break;
					case TcpCommandEnum.SetSpitSettings:
						// Comma-joined and also reversed: {"a","b"} yields
						// "SET_SPIT_SETTINGS=b,a".
						vResult = string.Format("{0},{1}", parameters[1], parameters[0]);
						commandStringBuilder.Append(vResult);
						break;
					case TcpCommandEnum.SetCounterInfo:
						// Due to newer firmware version (starting 2.0.66), the counter index is now zero-based.
						vValue = GeneralUtility.StringToInt32(parameters[0], 1);
						// Above 2.0.66 (major ignored), the command sends "p1 p2 index", with the
						// index parsed from parameters[0] and defaulting to 1. Otherwise it sends
						// just "p1 p2" and the index is dropped.
						if (IsSoftwareVersionGreaterThan_SkipMajor("2.0.66"))
							vResult = string.Format("{0} {1} {2}", parameters[1], parameters[2], vValue);
						else
							vResult = string.Format("{0} {1}", parameters[1], parameters[2]);
						commandStringBuilder.Append(vResult);
						break;
					case TcpCommandEnum.StartPrintheadSoftwareUpdate:
						// Clears the builder because the wire string is a format pattern, not a
						// prefix. For example, parameter "2" gives "PH2_PROGRAM".
						commandStringBuilder.Clear();
						vResult = string.Format(spec.CommandString, parameters[0]);
						commandStringBuilder.Append(vResult);
						break;
					case TcpCommandEnum.StartPurge:
						vResult = string.Format("{0} {1}", parameters[0], parameters[1]);
						commandStringBuilder.Append(vResult);
						break;
					case TcpCommandEnum.StopPurge:
						// The leading space separates the parameter from "i0", e.g. "1" gives "i0
						// 1".
						vResult = string.Format(" {0}", parameters[0]);
						commandStringBuilder.Append(vResult);
						break;
				}
			}

			return commandStringBuilder.ToString();
		}

		#region Command Response Parsing Method
		/// <summary>
		/// The output has already lost its ACK prefix and trailing CR/LF. The results array is null
		/// or sized to ResultCount, with slot 0 holding the output. A case that recognises nothing
		/// leaves resultType as passed in (Unknown from ParseCommandOutput) and slot 0 holding the
		/// reply.
		/// </summary>
		protected virtual void ParseCommandOutputData(TcpCommandSpec spec, string[] inputParameters, string output, ref TcpFtpCommandResultEnum resultType, ref string[] results)
		{
			int vIndex;
			string vTemp = string.Empty;
			switch (spec.Command)
			{
				case TcpCommandEnum.Connect:
					vTemp = @"Connected to ";
					// Throws only when the reply neither starts with "Connected to " nor ends with
					// " printer". Slot 0 is set to "0", and slot 1 takes the text between the
					// prefix and the last " printer", e.g. "Connected to ABC printer" gives "ABC".
					if (!output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase) && !output.EndsWith(" printer", StringComparison.OrdinalIgnoreCase))
						throw new Exception("Invalid connection string returned.");
					results[0] = "0"; // FPGA
					vIndex = output.LastIndexOf(" printer", StringComparison.OrdinalIgnoreCase);
					results[1] = output.Substring(vTemp.Length, vIndex - vTemp.Length);
					resultType = TcpFtpCommandResultEnum.Success;
					break;

				case TcpCommandEnum.PromptUser:
					// Echoes the first input parameter instead of reading the reply, which may be
					// the synthetic ACK line.
					results[0] = inputParameters[0];
					resultType = TcpFtpCommandResultEnum.Success;
					break;

				case TcpCommandEnum.EnablePrintCompleteAck:
					if (output.Equals(@"Print Complete Enabled", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.DisablePrintCompleteAck:
					if (output.Equals(@"Print Complete Disabled", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.BuildMessage:
					// On success, the name between "Build " and the last " Complete..." is
					// returned, e.g. "Build job1 Complete..." gives "job1".
					vTemp = @"Build ";
					// Already removed the "ACK - " part
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase) &&
							output.EndsWith(" Complete...", StringComparison.OrdinalIgnoreCase))
					{
						vIndex = output.LastIndexOf(@" Complete...", StringComparison.OrdinalIgnoreCase);
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length, vIndex - vTemp.Length);
					}
					else if (output.StartsWith(@"Error! No file name set using N command!", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
					}
					else
					{
						// Failure1 strips the prefix and the last two characters, e.g. "Error
						// building 'job1'!" gives "job1". This match is case-sensitive, unlike the
						// tests above it.
						vTemp = "Error building '";
						if (output.StartsWith(vTemp))
						{
							resultType = TcpFtpCommandResultEnum.Failure1;
							results[0] = output.Substring(vTemp.Length, output.Length - vTemp.Length - 2);
						}
					}
					break;

				case TcpCommandEnum.ReadBuildTime:
					// " ms" must be at the end, with its first occurrence after index 0. The text
					// before that first occurrence is returned, e.g. "125 ms" gives "125".
					vTemp = " ms";
					vIndex = output.IndexOf(vTemp, StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0 && output.EndsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						results[0] = output.Substring(0, vIndex);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.ReadAutoDataStatus:
					// Any text other than the two exact replies leaves the result type Unknown.
					if (output.Equals(@"Auto Data XON", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
					}
					else if (output.Equals(@"Auto Data XOFF", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
					}
					break;

				case TcpCommandEnum.WriteAutoData:
					// Received is Success, XOFF is Failure, and any reply containing "Auto Data
					// queue cleared" is Success1. Any other reply stays Unknown; this reply is
					// never ACK-checked.
					if (output.Equals(@"Auto Data Received", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"Auto Data XOFF", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					else
					{
						if (output.IndexOf(@"Auto Data queue cleared", StringComparison.OrdinalIgnoreCase) >= 0)
							resultType = TcpFtpCommandResultEnum.Success1;
					}
					break;

				case TcpCommandEnum.WriteWorkingFileName:
					vTemp = @"File Name = ";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						// On failure, slot 0 gets the name between the quote prefix and the last
						// two characters. Other failure texts leave the raw reply in slot 0.
						vTemp = "Error setting file name to '";
						if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
						{
							results[0] = output.Substring(vTemp.Length, output.Length - vTemp.Length - 2);
						}
					}
					break;

				case TcpCommandEnum.WriteWorkingFileNameAndBuildMessage:
					vTemp = @"Build ";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase) &&
							output.EndsWith(" Complete...", StringComparison.OrdinalIgnoreCase))
					{
						vIndex = output.LastIndexOf(@" Complete...", StringComparison.OrdinalIgnoreCase);
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length, vIndex - vTemp.Length);
					}
					else
					{
						// Second error form: "Error! Message X does not exist!" gives Failure with
						// X in slot 0.
						vTemp = @"Error! Message ";
						if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase) &&
							output.EndsWith(" does not exist!", StringComparison.OrdinalIgnoreCase))
						{
							vIndex = output.LastIndexOf(@" does not exist!", StringComparison.OrdinalIgnoreCase);
							resultType = TcpFtpCommandResultEnum.Failure;
							results[0] = output.Substring(vTemp.Length, vIndex - vTemp.Length);
						}
						else
						{
							vTemp = "Error building '";
							if (output.StartsWith(vTemp))
							{
								resultType = TcpFtpCommandResultEnum.Failure1;
								results[0] = output.Substring(vTemp.Length, output.Length - vTemp.Length - 2);
							}
						}
					}
					break;

				case TcpCommandEnum.ReadLastMessageBuilt:
					// A whitespace-only reply is Failure with an empty result. Anything else is
					// returned whole as the last built message.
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
					break;

				case TcpCommandEnum.WriteInkLevel:
				case TcpCommandEnum.ReadInkLevel:
					vTemp = @"Ink Level=";
					// Success keeps everything after "Ink Level=", including the percent sign,
					// e.g. "Ink Level=75%" gives "75%".
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase) && output.EndsWith("%"))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length, output.Length - vTemp.Length);
					}
					else
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						// Only the exact "Ink Level=Error" reply sets slot 0 to "Error". Other
						// failures keep the raw reply there.
						if (output.Equals("Ink Level=Error", StringComparison.OrdinalIgnoreCase))
						{
							results[0] = @"Error";
						}
					}
					break;

				case TcpCommandEnum.CreatePrintBitmap:
					// Slot 0 is cleared first, so no reply text is returned for any outcome. Error
					// text that matches none of the patterns stays Unknown.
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
						vTemp = "Print Bitmap Error ";
						if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase) && output.EndsWith("!"))
						{
							resultType = TcpFtpCommandResultEnum.Failure;
						}
						else if (output.StartsWith("Error ", StringComparison.OrdinalIgnoreCase))
						{
							resultType = TcpFtpCommandResultEnum.Failure;
						}
					}
					break;

				case TcpCommandEnum.WriteSystemDateTime:
					vTemp = " = ";
					// The text after the first " = " is returned for both outcomes, and a reply
					// starting with "Error" is Failure. A reply without " = " stays Unknown.
					vIndex = output.IndexOf(vTemp, StringComparison.OrdinalIgnoreCase);
					if (vIndex != -1)
					{
						if (output.StartsWith("Error", StringComparison.OrdinalIgnoreCase))
							resultType = TcpFtpCommandResultEnum.Failure;
						else
							resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vIndex + vTemp.Length);
					}
					break;

				case TcpCommandEnum.ReadSystemDateTime:
					vTemp = " = ";
					vIndex = output.IndexOf(vTemp, StringComparison.OrdinalIgnoreCase);
					// The separator must come after index 0. Only Success is ever reported here.
					if (vIndex > 0)
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vIndex + vTemp.Length);
					}
					break;

				case TcpCommandEnum.ReadDiskUsage:
					// Expects exactly three comma-separated fields: the values after '=' in the
					// first two, and the text before the first space in the third. For example,
					// "Size=100,Used=40,60 free" gives "100", "40" and "60". Any mismatch leaves
					// the result Unknown, possibly with some slots already filled.
					if (output.StartsWith("Size=", StringComparison.OrdinalIgnoreCase))
					{
						string[] vList;
						vList = output.Split(',');
						if (vList.Length == 3)
						{
							vIndex = vList[0].IndexOf("=");
							if (vIndex > 0)
							{
								results[0] = vList[0].Substring(vIndex + 1);
								vIndex = vList[1].IndexOf("=");
								if (vIndex > 0)
								{
									results[1] = vList[1].Substring(vIndex + 1);
									vIndex = vList[2].IndexOf(" ");
									if (vIndex > 0)
									{
										results[2] = vList[2].Substring(0, vIndex);
										resultType = TcpFtpCommandResultEnum.Success;
									}
								}
							}
						}
					}
					break;

				case TcpCommandEnum.ReadVersion:
				case TcpCommandEnum.GetFirmwareVersion:
				case TcpCommandEnum.ReadPrintheadVersion:
					// Version replies are returned whole and always count as Success.
					resultType = TcpFtpCommandResultEnum.Success;
					results[0] = output;
					break;

				case TcpCommandEnum.SetManualSpeed:
					vTemp = @"SET_MANUAL_SPEED=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetManualSpeed:
					vTemp = @"GET_MANUAL_SPEED=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.SetEncoderTimeout:
					vTemp = @"SET_ENCODER_TIMEOUT=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetEncoderTimeout:
					vTemp = @"GET_ENCODER_TIMEOUT=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetPrintDirection:
					vTemp = @"GET_PRINT_DIRECTION=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.SetPrintDirection:
					vTemp = @"SET_PRINT_DIRECTION=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						// The echo is Failure unless the value parses to exactly 0, e.g.
						// "SET_PRINT_DIRECTION=0" is Success and "=1" is Failure. The value is
						// returned either way.
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output.Substring(vTemp.Length);

						vIndex = GeneralUtility.StringToInt32(results[0], -1);
						if (vIndex == 0)
							resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetPrintDelay:
					vTemp = @"GET_PRINT_DELAY=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.SetPrintDelay:
					vTemp = @"SET_PRINT_DELAY=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						// Same rule as the print-direction setter: only an echoed value of 0 is
						// Success.
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output.Substring(vTemp.Length);

						vIndex = GeneralUtility.StringToInt32(results[0], -1);
						if (vIndex == 0)
							resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetEncoderStatus:
				case TcpCommandEnum.SetEncoderStatus:
					vTemp = @"ENCODER=";
					// Get and set share one reply prefix, so either reply is accepted for either
					// command.
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetEncoderSpeed:
					vTemp = @"ENCODER_SPEED=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetRepeatTrigger:
				case TcpCommandEnum.SetRepeatTrigger:
					vTemp = @"REPEAT_TRIGGER=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.ReadPrintStatus:
					vTemp = @"PRINT_TRIGGER=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
						// A NULL trigger value, compared case-insensitively, is reported as
						// Failure while still being returned.
						if (results[0].Equals("NULL", StringComparison.OrdinalIgnoreCase))
						{
							resultType = TcpFtpCommandResultEnum.Failure;
						}
					}
					break;

				case TcpCommandEnum.WritePrintStatus:
					vTemp = @"PRINT_TRIGGER=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
					}
					break;

				case TcpCommandEnum.StartPrinting:
					if (output.Equals(@"PRINT_TRIGGER=ON", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.StopPrinting:
					if (output.Equals(@"PRINT_TRIGGER=OFF", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.GetManualRepeatPrint:
					vTemp = @"GET_MANUAL_REPEAT_PRINT=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
						// Only exactly "0" or "1" counts as Success. The comparison is
						// case-sensitive and not trimmed.
						if (results[0] != "0" && results[0] != "1")
						{
							resultType = TcpFtpCommandResultEnum.Failure;
						}
					}
					break;

				case TcpCommandEnum.SetManualRepeatPrint:
					vTemp = @"SET_MANUAL_REPEAT_PRINT=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
						if (results[0] != "0" && results[0] != "1")
						{
							resultType = TcpFtpCommandResultEnum.Failure;
						}
					}
					break;

				case TcpCommandEnum.StartRepeatPrinting:
					if (output.Equals(@"SET_MANUAL_REPEAT_PRINT=1", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.StopRepeatPrinting:
					if (output.Equals(@"SET_MANUAL_REPEAT_PRINT=0", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.SetSpitSettings:
					if (output.Equals(@"SET_SPIT_SETTINGS Success", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.GetSpitSettings:
					vTemp = @"GET_SPIT_SETTINGS=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else if (output.StartsWith("Error", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
					}
					break;

				case TcpCommandEnum.GetSpitActive:
					vTemp = @"GET_SPIT_ACTIVE=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.ReadProductionCounter:
				case TcpCommandEnum.WriteProductionCounter:
				case TcpCommandEnum.ReadNonResetProductionCounter:
					// The value after the first '=' is returned, and a value starting with ERROR
					// is Failure. A reply whose '=' is missing or at index 0 stays Unknown.
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						if (results[0].StartsWith("ERROR", StringComparison.OrdinalIgnoreCase))
							resultType = TcpFtpCommandResultEnum.Failure;
						else
							resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.ReadPurgeCount:
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						// A value that does not parse, or parses to -1, is Failure. For example,
						// "PURGE=12" gives Success with "12".
						vIndex = GeneralUtility.StringToInt32(results[0], -1);
						if (vIndex == -1)
							resultType = TcpFtpCommandResultEnum.Failure;
						else
							resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.ReadSerialNumber:
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						if (string.IsNullOrWhiteSpace(results[0]))
							resultType = TcpFtpCommandResultEnum.Failure;
						else
							resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetPrinterName:
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						// Removes only leading and trailing CR/LF from the name. Spaces are kept.
						results[0] = output.Substring(vIndex + 1).Trim(new char[] { '\n', '\r' });
						if (results[0].StartsWith("ERROR", StringComparison.OrdinalIgnoreCase))
							resultType = TcpFtpCommandResultEnum.Failure;
						else
							resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetActiveCounters:
					// Normal output: GET_ACTIVE_COUNTERS=<counter list>
					// Special Error output: GET_ACTIVE_COUNTERS NONE ACTIVE
					vTemp = @"GET_ACTIVE_COUNTERS=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length).Trim();
					}
					else if (output.Equals(@"GET_ACTIVE_COUNTERS NONE ACTIVE", StringComparison.OrdinalIgnoreCase))
					{
						// No active counters is reported as Success1 with an empty list, separate
						// from a normal list.
						resultType = TcpFtpCommandResultEnum.Success1;
						results[0] = string.Empty;
					}
					break;

				case TcpCommandEnum.GetCounterInfo:
					vTemp = @"GET_COUNTER_INFO=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						results[0] = output.Substring(vTemp.Length).Trim();
						resultType = TcpFtpCommandResultEnum.Success;
					}
					else
					{
						if (output.StartsWith("Error! No information for counter ", StringComparison.OrdinalIgnoreCase))
						{
							resultType = TcpFtpCommandResultEnum.Failure;
							// On failure, slot 0 gets the last space-separated token of the error
							// text.
							vIndex = output.LastIndexOf(" ");
							if (vIndex > 0)
							{
								results[0] = output.Substring(vIndex + 1);
							}
						}
					}
					break;

				case TcpCommandEnum.SetCounterInfo:
					vTemp = @"SET_COUNTER_INFO Successful";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						vTemp = "New value is ";
						// Success also requires "New value is " after index 0, and the trimmed
						// text after it becomes the result. Without it, the result stays Unknown
						// even though the success prefix matched.
						vIndex = output.IndexOf(vTemp, StringComparison.OrdinalIgnoreCase);
						if (vIndex > 0)
						{
							results[0] = output.Substring(vIndex + vTemp.Length).Trim();
							resultType = TcpFtpCommandResultEnum.Success;
						}
					}
					else
					{
						if (output.StartsWith("Error! Unable to set counter ", StringComparison.OrdinalIgnoreCase))
						{
							resultType = TcpFtpCommandResultEnum.Failure;
							// As with the getter, a failure returns the last space-separated token
							// of the error text.
							vIndex = output.LastIndexOf(" ");
							if (vIndex > 0)
								results[0] = output.Substring(vIndex + 1);
						}
					}
					break;

				// The new firmware doesn't #?? commands anymore.
				case TcpCommandEnum.GetInkCountDrops:
					vTemp = @"GET_INK_COUNT_DROPS=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				// The new firmware doesn't #?? commands anymore.
				case TcpCommandEnum.SetInkCountDrops:
					vTemp = @"SET_INK_COUNT_DROPS=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				// The new firmware doesn't #?? commands anymore.
				case TcpCommandEnum.GetInkCombineBags:
					vTemp = @"GET_INK_COMBINE_BAGS=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				// The new firmware doesn't #?? commands anymore.
				case TcpCommandEnum.SetInkCombineBags:
					vTemp = @"SET_INK_COMBINE_BAGS=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetCustomKeyboard:
				case TcpCommandEnum.SetCustomKeyboard:
					vTemp = @"CUSTOM_KEYBOARD=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.WriteConfigFile:
					// Slot 0 holds the full reply for every outcome. Unmatched text leaves the
					// result type Unknown.
					if (output.Equals(@"Configuration Written", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
					}
					else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
					}
					results[0] = output;
					break;

				case TcpCommandEnum.GetOperatorMode:
				case TcpCommandEnum.SetOperatorMode:
					vTemp = @"OPERATOR_MODE=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						// Only True, False or Persist (case-insensitive) count as Success. Any
						// other value is Failure but is still returned.
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output.Substring(vTemp.Length);
						if (results[0].Equals("True", StringComparison.OrdinalIgnoreCase) ||
								results[0].Equals("False", StringComparison.OrdinalIgnoreCase) ||
								results[0].Equals("Persist", StringComparison.OrdinalIgnoreCase))
						{
							resultType = TcpFtpCommandResultEnum.Success;
						}
					}
					break;

				case TcpCommandEnum.GetDotSize:
					vTemp = @"GET_DOT_SIZE=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.SetDotSize:
					// Setter echoes use a space after the name, while getter replies use '='.
					vTemp = @"SET_DOT_SIZE ";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetCharacterWidth:
					vTemp = @"GET_CHARACTER_WIDTH=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.SetCharacterWidth:
					vTemp = @"SET_CHARACTER_WIDTH ";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetHeadSpacing:
					vTemp = @"GET_HEAD_SPACING=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.SetHeadSpacing:
					vTemp = @"SET_HEAD_SPACING=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.StartPurge:
					vTemp = @"Purge Started";
					// Exact match only. Other replies stay Unknown, with slot 0 holding the reply.
					if (output.Equals(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.StopPurge:
					vTemp = @"Purge Stopped";
					if (output.Equals(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetEncoderDivider:
					vTemp = @"ENCODER_DIVIDER=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else
					{
						// Error replies return the whole text in slot 0.
						if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
						{
							resultType = TcpFtpCommandResultEnum.Failure;
							results[0] = output;
						}
					}
					break;

				case TcpCommandEnum.SetEncoderDivider:
					vTemp = @"SET_ENCODER_DIVIDER=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else
					{
						if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
						{
							resultType = TcpFtpCommandResultEnum.Failure;
							results[0] = output;
						}
					}
					break;

				case TcpCommandEnum.GetInkSystemConfigVersion:
					// The reply prefix contains a space, not the underscore used in the wire
					// string.
					vTemp = @"INK VERSION=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.ReadMD5CheckSum:
					vTemp = @"MD5 for ";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						// The name is the text between "MD5 for " and the last '=', and the
						// checksum is the trimmed text after it. For example, "MD5 for a.txt =
						// abc" gives "a.txt " (with its trailing space) and "abc".
						vIndex = output.LastIndexOf("=");
						if (vIndex > 0)
						{
							resultType = TcpFtpCommandResultEnum.Success;
							results[0] = output.Substring(vTemp.Length, vIndex - vTemp.Length);
							results[1] = output.Substring(vIndex + 1).Trim();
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
							vTemp = "Error! Cannot open input file '";
							if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
							{
								resultType = TcpFtpCommandResultEnum.Failure;
								// Failure drops only the final character after the prefix, leaving
								// the name inside the quotes, and clears slot 1.
								results[0] = output.Substring(vTemp.Length, output.Length - vTemp.Length - 1);
								results[1] = string.Empty;
							}
						}
					}
					break;

				case TcpCommandEnum.ReadPrintRegister:
					vTemp = @"PRINT_REG ";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length).Trim();
					}
					break;

				case TcpCommandEnum.GetSystemInformation:
					vTemp = @"SYSTEM_INFORMATION=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						// The remainder after the prefix is returned unsplit. The "Error!" test
						// below is case-sensitive.
						results[0] = output.Substring(vTemp.Length);
					}
					else if (output.StartsWith("Error!"))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
					}
					break;

				case TcpCommandEnum.ReloadConfig:
					if (output.Equals(@"CONFIG.XML reloaded", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"CONFIG.XML Error", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.SetBacklight:
					vTemp = @"BACKLIGHT=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						results[0] = output.Substring(vTemp.Length).Trim();
						// Only 0 or 1 counts as Success. Other values, including unparsable ones,
						// are Failure.
						vIndex = GeneralUtility.StringToInt32(results[0], -1);
						if (vIndex == 0 || vIndex == 1)
							resultType = TcpFtpCommandResultEnum.Success;
						else
							resultType = TcpFtpCommandResultEnum.Failure;
					}
					break;

				case TcpCommandEnum.ReadSystemStatus:
					vTemp = @"LED_STATUS=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						results[0] = output.Substring(vTemp.Length).Trim();
						vIndex = GeneralUtility.StringToInt32(results[0], -1);
						// Any integer other than -1 is Success. Both -1 and unparsable text are
						// Failure.
						if (vIndex != -1)
							resultType = TcpFtpCommandResultEnum.Success;
						else
							resultType = TcpFtpCommandResultEnum.Failure;
					}
					break;

				// For Dodes and PHV only... PHC1 does not support this command.
				case TcpCommandEnum.GetNetworkConfig:
					vTemp = @"NETWORK_CONFIG=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
					}
					break;

				case TcpCommandEnum.StartSoftwareUpdate:
					// Initiated is Success and not found is Failure. Any other reply is Failure1,
					// never Unknown.
					if (output.Equals(@"SW Update Initiated", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"SW update not found!", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					else
						resultType = TcpFtpCommandResultEnum.Failure1;
					break;

				case TcpCommandEnum.CheckSoftwareUpdatingStatus:
					// InProgress marks a still-running update. Unrecognised text is Failure1
					// rather than Unknown.
					if (output.Equals(@"SW Update Successful", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"SW Update Failure", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					else if (output.Equals(@"SW Update in progress", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.InProgress;
					else
						resultType = TcpFtpCommandResultEnum.Failure1;
					break;

				case TcpCommandEnum.StartFPGAUpdate:
					if (output.Equals(@"FPGA Programming Initiated", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"FPGA update not found!", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					else
						resultType = TcpFtpCommandResultEnum.Failure1;
					break;

				case TcpCommandEnum.CheckFPGAUpdatingStatus:
					if (output.Equals(@"FPGA Programming Successful", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"FPGA Programming Failure", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					else if (output.Equals(@"FPGA Programming in progress", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.InProgress;
					else
						resultType = TcpFtpCommandResultEnum.Failure1;
					break;

				case TcpCommandEnum.StartPrintheadSoftwareUpdate:
					if (output.Equals(@"PH Update Initiated", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"PH update not found!", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					else
						resultType = TcpFtpCommandResultEnum.Failure1;
					break;

				case TcpCommandEnum.CheckPrintheadSoftwareUpdatingStatus:
					if (output.Equals(@"PH Update Successful", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"PH Update Failure", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					else if (output.Equals(@"PH Update in progress", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.InProgress;
					else
						resultType = TcpFtpCommandResultEnum.Failure1;
					break;

				case TcpCommandEnum.StartFileCleaning:
					// Unlike the update commands, unrecognised text here stays Unknown.
					if (output.Equals(@"File clean initiated", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"File cleaning cannot be started", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.CheckFileCleaningStatus:
					if (output.Equals(@"File cleaning successful", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else if (output.Equals(@"File cleaning unsuccessful", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Failure;
					else if (output.Equals(@"File cleaning in progress", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.InProgress;
					break;

				case TcpCommandEnum.ResetPrinter:
					// This also matches the synthetic reply that ParseCommandOutput substitutes
					// for an empty ResetPrinter response.
					if (output.Equals(@"FPGA RECONFIGURE Complete", StringComparison.OrdinalIgnoreCase))
						resultType = TcpFtpCommandResultEnum.Success;
					else
						resultType = TcpFtpCommandResultEnum.Failure;
					break;

				case TcpCommandEnum.GetRemoteMode:
				case TcpCommandEnum.SetRemoteMode:
					vTemp = @"REMOTE=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output.Substring(vTemp.Length);
						// An empty value is read as OFF. Only ON or OFF, case-insensitive, count
						// as Success.
						if (results[0] == string.Empty)
							results[0] = @"OFF";
						if (results[0].Equals(@"ON", StringComparison.OrdinalIgnoreCase) ||
								results[0].Equals(@"OFF", StringComparison.OrdinalIgnoreCase))
						{
							resultType = TcpFtpCommandResultEnum.Success;
						}
					}
					break;

				case TcpCommandEnum.GetRemoteMulticastIP:
				case TcpCommandEnum.SetRemoteMulticastIP:
				case TcpCommandEnum.GetRemoteServerName:
				case TcpCommandEnum.SetRemoteServerName:
				case TcpCommandEnum.GetRemoteServerIP:
				case TcpCommandEnum.SetRemoteServerIP:
					// Picks the echo prefix that matches the command. Only SetRemoteServerIP
					// reaches the final else.
					if (spec.Command == TcpCommandEnum.GetRemoteMulticastIP)
						vTemp = @"GET_REMOTE_MULTICAST=";
					else if (spec.Command == TcpCommandEnum.SetRemoteMulticastIP)
						vTemp = @"SET_REMOTE_MULTICAST=";
					else if (spec.Command == TcpCommandEnum.GetRemoteServerName)
						vTemp = @"GET_REMOTE_NAME=";
					else if (spec.Command == TcpCommandEnum.SetRemoteServerName)
						vTemp = @"SET_REMOTE_NAME=";
					else if (spec.Command == TcpCommandEnum.GetRemoteServerIP)
						vTemp = @"GET_REMOTE_IP=";
					else
						vTemp = @"SET_REMOTE_IP=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					break;

				case TcpCommandEnum.GetRemoteMulticastPort:
				case TcpCommandEnum.SetRemoteMulticastPort:
				case TcpCommandEnum.GetRemoteTcpPort:
				case TcpCommandEnum.SetRemoteTcpPort:
					if (spec.Command == TcpCommandEnum.GetRemoteMulticastPort)
						vTemp = @"GET_REMOTE_UDP_PORT=";
					else if (spec.Command == TcpCommandEnum.SetRemoteMulticastPort)
						vTemp = @"SET_REMOTE_UDP_PORT=";
					else if (spec.Command == TcpCommandEnum.GetRemoteTcpPort)
						vTemp = @"GET_REMOTE_TCP_PORT=";
					else
						vTemp = @"SET_REMOTE_TCP_PORT=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						// Ports must parse to a positive integer, e.g. "GET_REMOTE_TCP_PORT=0" is
						// Failure, while the value is still returned.
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output.Substring(vTemp.Length);

						vIndex = GeneralUtility.StringToInt32(results[0], -1);
						if (vIndex > 0)
						{
							resultType = TcpFtpCommandResultEnum.Success;
						}
					}
					break;

				case TcpCommandEnum.SetWriteDelay:
					vTemp = @"SET_WRITE_DELAY=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output.Substring(vTemp.Length);
						vIndex = GeneralUtility.StringToInt32(results[0], -1);
						// Unlike the port check, zero is accepted here. Negative or unparsable
						// values are Failure.
						if (vIndex >= 0)
						{
							resultType = TcpFtpCommandResultEnum.Success;
						}
					}
					break;

				case TcpCommandEnum.GetDateFormat:
					vTemp = @"GET_DATEFORMAT=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output;
					}
					break;

				case TcpCommandEnum.SetDateFormat:
					vTemp = @"SET_DATEFORMAT=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else if (output.StartsWith("Error!", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output;
					}
					break;

				case TcpCommandEnum.GetPeakEncoderSpeed:
					// Takes whatever follows the first '=' regardless of the name before it. This
					// parser has no error form.
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.ResetPeakEncoderSpeed:
					if (output.Equals(@"PEAK_ENCODER_RESET", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetStaticIP:
					// Same first-'=' extraction for the static IP, interface type and SSID cases.
					// None of them recognise an error reply, so those replies stay Unknown.
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.SetStaticIP:
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetNetIFType:
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.SetNetIFType:
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetWifiSSID:
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.SetWifiSSID:
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.SetWifiPassword:
					// A reply without '=' after index 0 that starts with Error is Failure.
					vIndex = output.IndexOf("=", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					else if (output.StartsWith("Error", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
					}
					break;

				case TcpCommandEnum.GetLanguage:
				case TcpCommandEnum.SetLanguage:
					vTemp = @"LANGUAGE=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						results[0] = output.Substring(vTemp.Length);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetLanguageList:
					vTemp = @"SUPPORTED_LANGUAGES=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						results[0] = output.Substring(vTemp.Length);
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetAlarmData:
					// The reply is trimmed, then everything after the first space is returned as
					// the payload. A reply with no space is Failure.
					output = output.Trim();
					resultType = TcpFtpCommandResultEnum.Failure;
					vIndex = output.IndexOf(" ", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1).Trim();
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.ClearAlarmData:
					output = output.Trim();
					resultType = TcpFtpCommandResultEnum.Failure;
					vIndex = output.IndexOf(" ", StringComparison.OrdinalIgnoreCase);
					if (vIndex > 0)
					{
						results[0] = output.Substring(vIndex + 1).Trim();
						resultType = TcpFtpCommandResultEnum.Success;
					}
					break;

				case TcpCommandEnum.GetHeadTemperature:
					vTemp = "Printhead Temperature=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else if (output.StartsWith(@"Error! Unable to read", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output;
					}
					else if (output.Equals("Error Unsupported"))
					{
						resultType = TcpFtpCommandResultEnum.Failure1;
						results[0] = output;
					}
					break;

				case TcpCommandEnum.GetPrintheadInkType:
					vTemp = "P500_HEAD_TYPE=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
						// An ERROR value is Failure, N/A is Success1 and any other value is
						// Success. A reply without the prefix is Failure carrying the raw text.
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
					break;

				case TcpCommandEnum.GetDpiX:
					vTemp = @"CPMAX_DPI=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						results[0] = output.Substring(vTemp.Length);
						// The DPI must parse to a positive integer. Otherwise the value is still
						// returned but marked Failure.
						vIndex = GeneralUtility.StringToInt32(results[0], -1);
						if (vIndex > 0)
							resultType = TcpFtpCommandResultEnum.Success;
						else
							resultType = TcpFtpCommandResultEnum.Failure;
					}
					else
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output;
					}
					break;

				case TcpCommandEnum.SetDpiX:
					vTemp = @"CPMAX_DPI=";
					if (output.StartsWith(vTemp, StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Success;
						results[0] = output.Substring(vTemp.Length);
					}
					else if (output.EndsWith("=-1", StringComparison.OrdinalIgnoreCase))
					{
						resultType = TcpFtpCommandResultEnum.Failure;
						results[0] = output;
					}
					break;

				default:
					// A command without a case, including those with ResultCount 0, gets a new
					// one-element array holding the reply and Success. This replaces any array the
					// caller allocated.
					resultType = TcpFtpCommandResultEnum.Success;
					results = new string[1];
					results[0] = output;
					break;
			}
		}
		#endregion
	}
}

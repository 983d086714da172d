/*
 * Builds outgoing printer commands and interprets their replies. A command enum is looked up in a
 * shared, lazily built table of command specs. GenerateInputCommand turns the spec's wire string
 * and any parameters into a newline-terminated UTF-8 request. ParseCommandOutput does the reverse:
 * it checks for an ACK, strips the ACK prefix and trailing line breaks, sizes the results array
 * from the spec's ResultCount, and hands off to the virtual ParseCommandOutputData. The stored
 * software and firmware version strings let parameter formatting change with the printer's
 * version. Derived protocols can override feature support, command mapping, preview file name and
 * UI message text.
 */
using System;
using System.Collections.Generic;
using System.Text;

using NorleRio.PrintMonitor.Utility;

namespace NorleRio.PrintMonitor.Communication
{
	public partial class TcpProtocolBase: ITcpProtocol
	{
		#region TCP Command Specs

		/// <summary>
		/// Static, so one table is shared by every instance and every derived protocol. It is
		/// filled on first read of TcpCommandSpecList and reused after that.
		/// </summary>
		private static List<TcpCommandSpec> _tcpCommandSpecList = null;

		private List<TcpCommandSpec> TcpCommandSpecList
		{
			get
			{
				// The table is built on first lookup, not in the constructor. If
				// InitializeTcpCommandSpecList throws, the field stays null and the next access
				// tries again.
				if (_tcpCommandSpecList == null)
				{
					_tcpCommandSpecList = InitializeTcpCommandSpecList();
				}

				return _tcpCommandSpecList;
			}
		}
		#endregion

		public static string ProtocolName
		{
			get
			{
				return "Base";
			}
		}

		/// <summary>
		/// Format pattern with a {0} placeholder that the caller fills, e.g. a value of 1 gives
		/// "RAM0/head1.bmp". GetPreviewImageFileName returns the pattern unformatted.
		/// </summary>
		public static string PREVIEW_IMAGE_FILE = @"RAM0/head{0}.bmp";
		public static string PREVIEW_IMAGE_FOLDER = @"RAM0/";

		#region Static Version Comparison Method

		/// <summary>
		/// To be used ONLY for odd-versioning schemes, like Dodes <2.xxx
		/// or fw <2.16.xxx.
		/// </summary>
		/// <param name="x">The first version to compare.</param>
		/// <param name="y">The second version to compare.</param>
		private static bool IsSameMajorVersion(string x, string y)
		{
			// Both strings go through the same conversion helper. Only the Major parts are
			// compared and every other component is ignored, so two versions that differ only
			// after the first number count as equal.
			Version vX = GeneralUtility.ConvertVersionStringToNumbers(x);
			Version vY = GeneralUtility.ConvertVersionStringToNumbers(y);

			return vX.Major == vY.Major;
		}
		#endregion

		#region Instance Fields

		/// <summary>
		/// Both fields stay empty until SetVersion receives a string that Version.TryParse accepts.
		/// The version-comparison helpers below read the software version through
		/// GetSoftwareVersion.
		/// </summary>
		protected string _firmwareVersion = String.Empty;
		protected string _softwareVersion = String.Empty;
		#endregion

		#region ctor

		public TcpProtocolBase()
		{
		}
		#endregion

		#region ITcpProtocol Implementation
		public virtual void SetVersion(string softwareVersion, string firmwareVersion)
		{
			Version vNumber;
			// Each string is stored only if Version.TryParse accepts it. A null or unparsable
			// value leaves the previously stored string unchanged rather than clearing it. The
			// parsed Version is thrown away and the raw string is kept.
			if (Version.TryParse(softwareVersion, out vNumber))
			{
				_softwareVersion = softwareVersion;
			}
			if (Version.TryParse(firmwareVersion, out vNumber))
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


		public virtual string GetPreviewImageFileName()
		{
			return PREVIEW_IMAGE_FILE;
		}
		#endregion

		#region Protected Methods for Comparing Versions
		private Version ReplaceMajorVersion(string version, int newMajor)
		{
			Version vTemp = GeneralUtility.ConvertVersionStringToNumbers(version);
			// Rebuilds the version with a new major part and keeps minor, build and revision from
			// the converted input.
			return new Version(newMajor, vTemp.Minor, vTemp.Build, vTemp.Revision);
		}
		protected bool IsSoftwareVersionLessThan_SkipMajor(string version)
		{
			Version vCurrent = this.ReplaceMajorVersion(GetSoftwareVersion(), 0);
			Version vTarget = this.ReplaceMajorVersion(version, 0);
			return (vCurrent.CompareTo(vTarget) < 0);
		}
		protected bool IsSoftwareVersionGreaterThan_SkipMajor(string version)
		{
			Version vCurrent = this.ReplaceMajorVersion(GetSoftwareVersion(), 0);
			Version vTarget = this.ReplaceMajorVersion(version, 0);
			return (vCurrent.CompareTo(vTarget) > 0);
		}
		#endregion

		#region Command Spec Method

		public TcpCommandSpec GetTcpCommandSpec(TcpCommandEnum command)
		{
			// Linear scan that returns the first spec whose Command matches. It returns null when
			// the command is absent, and every caller in the class treats null as "not supported".
			foreach (TcpCommandSpec vSpec in TcpCommandSpecList)
				if (vSpec.Command == command)
					return vSpec;

			return null;
		}

		public bool IsCommandSupported(TcpCommandEnum command)
		{
			foreach (TcpCommandSpec vSpec in TcpCommandSpecList)
				if (vSpec.Command == command)
					return true;

			return false;
		}
		#endregion

		#region Feaure Support Method
		/// <summary>
		/// The base protocol reports no optional features regardless of the version check flag.
		/// Derived protocols override this to enable features.
		/// </summary>
		public virtual bool IsFeatureSupported(PrinterFeatureEnum feature, bool skipVersionCheck)
		{
			return false;
		}
		#endregion

		#region Mapping Command Methods
		/// <summary>
		/// Identity mapping in the base class. An override can translate a generic command into a
		/// protocol-specific one.
		/// </summary>
		public virtual TcpCommandEnum MapToInternalCommand(TcpCommandEnum originalCommand)
		{
			return originalCommand;
		}
		#endregion

		#region Command Processing Method

		public byte[] GenerateInputCommand(TcpCommandEnum command, string[] parameters)
		{
			TcpCommandSpec vSpec = GetTcpCommandSpec(command);
			// An unknown command throws instead of producing an empty request.
			if (vSpec == null)
			{
				string vMessage = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED",
						command.ToString());
				throw new Exception(vMessage);
			}


			StringBuilder vCommand = new StringBuilder();
			vCommand.Append(vSpec.CommandString);
			// GenerateInputCommandParameters appends to vCommand in place. Its string return value
			// is not used here; only the builder's content matters.
			if (vSpec.ParameterCount > 0)
			{
				GenerateInputCommandParameters(vCommand, vSpec, parameters);
			}

			// A spec with an empty wire string and no parameters, such as Connect or PromptUser,
			// produces zero bytes with no terminator. Everything else gets exactly one '\n', e.g.
			// ReadInkLevel becomes the bytes of "o\n".
			if (vCommand.Length > 0)
			{
				vCommand.Append('\n');
			}

			return Encoding.UTF8.GetBytes(vCommand.ToString());
		}

		public void ParseCommandOutput(TcpCommandEnum command, TcpRequest request, out TcpFtpCommandResultEnum resultType, out string[] results)
		{
			// Try to parse here...
			resultType = TcpFtpCommandResultEnum.Unknown;
			// Outputs start as Unknown and null. A per-command parser that recognises nothing
			// therefore leaves the reply classed as Unknown, which GenerateCommandOutputUIMessage
			// later turns into an exception.
			results = null;

			string msg = string.Empty;
			TcpCommandSpec vSpec = GetTcpCommandSpec(command);
			if (vSpec == null)
			{
				msg = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED",
						command.ToString());
				throw new NotSupportedException(msg);
			}

			string vStringResult = string.Empty;
			byte[] vOutputData = request.Output;
			// An empty reply is accepted only for ResetPrinter and PromptUser. For these, a
			// synthetic ACK line is substituted so that the normal stripping and parsing below
			// handle it like a real reply. Any other command with no data raises TimeoutException.
			if (vOutputData == null || vOutputData.Length == 0)
			{
				if (vSpec.Command == TcpCommandEnum.ResetPrinter)
				{
					vStringResult = @"ACK-FPGA RECONFIGURE Complete" + '\n';
				}
				else if (vSpec.Command == TcpCommandEnum.PromptUser)
				{
					vStringResult = @"ACK-PROMPTUSER" + '\n';
				}
				else
				{
					msg = ThisUtils.GetResourceString("TCPCMD_NOACKDATA",
						vSpec.Command);
					throw new TimeoutException(msg);
				}
			}
			else
			{
				vStringResult = Encoding.UTF8.GetString(vOutputData);
				// A non-empty reply must pass the overridable ACK check before any stripping or
				// parsing takes place.
				if (!IsValidCommandOutput(vSpec, vStringResult))
				{
					msg = "Invalid command output detected - " +
						command.ToString() + @": " + vStringResult;
					throw new Exception(msg);
				}
			}

			StringBuilder vSbResult = new StringBuilder(vStringResult);
			// Both prefixes are tested against the original string, not the builder, so at most
			// one prefix is removed. "ACK-Foo" loses 4 characters and "ACK - Foo" loses 6.
			if (vStringResult.StartsWith("ACK-"))
				vSbResult.Remove(0, 4);
			if (vStringResult.StartsWith("ACK - "))
				vSbResult.Remove(0, 6);

			// Verify that the '\n' trailing characters are not there.
			while (vSbResult.Length > 0 && (vSbResult[vSbResult.Length - 1] == '\n' ||
				vSbResult[vSbResult.Length - 1] == '\r'))
			{
				// Removes every trailing CR and LF in any mix, e.g. "X\r\n\n" becomes "X".
				vSbResult.Remove(vSbResult.Length - 1, 1);
			}

			if (vSpec.ResultCount > 0)
			{
				// The array length comes from the spec's ResultCount, and slot 0 is pre-filled
				// with the cleaned reply. Parsers that leave results[0] untouched therefore still
				// return the raw text. When ResultCount is 0, results stays null.
				results = new string[vSpec.ResultCount];
				results[0] = vSbResult.ToString();
			}
			ParseCommandOutputData(vSpec, request.Parameters, vSbResult.ToString(), ref resultType, ref results);
		}
		#endregion

		#region Message Methods

		public virtual string GenerateInputCommandUIMessage(TcpCommandEnum command, string[] parameters)
		{
			TcpCommandSpec vSpec = GetTcpCommandSpec(command);
			if (vSpec == null)
			{
				string vMessage;
				vMessage = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED",
						command.ToString());
				throw new Exception(vMessage);
			}

			// A missing or short parameter array throws here. Failures inside the try block below
			// are caught, and the exception text is returned as the display message instead.
			if (vSpec.ParameterCount > 0 &&
				(parameters == null || parameters.Length < vSpec.ParameterCount))
				throw new Exception(vSpec.ParameterCount + " parameters required for this command.");
			String vResult;
			try
			{
				vResult = ThisUtils.GetResourceString(vSpec.UIMessageResourceNameBase, parameters);
				// Auto data may contain raw line breaks. They are replaced with visible <LF> and
				// <CR> markers so the message shows them on one line.
				if (command == TcpCommandEnum.WriteAutoData)
				{
					vResult = vResult.Replace("\n", "<LF>");
					vResult = vResult.Replace("\r", "<CR>");
				}
			}
			catch (Exception e)
			{
				vResult = e.Message;
			}
			return vResult;
		}

		public virtual string GenerateCommandOutputUIMessage(TcpCommandEnum command,
																TcpFtpCommandResultEnum resultType,
																string[] results)
		{
			TcpCommandSpec vSpec = GetTcpCommandSpec(command);
			if (vSpec == null)
			{
				string vMessage;
				vMessage = ThisUtils.GetResourceString("TCPCMD_NOTSUPPORTED",
						command.ToString());
				throw new Exception(vMessage);
			}

			// An Unknown result is treated as an error. The first result, normally the cleaned
			// reply, is put into the TCPCMD_UNKNOWNOUTPUT message and thrown.
			if (resultType == TcpFtpCommandResultEnum.Unknown)
			{
				string vUnknowOutput = string.Empty;
				if (results != null && results.Length > 0) vUnknowOutput = results[0];

				string vMessage;
				vMessage = ThisUtils.GetResourceString("TCPCMD_UNKNOWNOUTPUT",
						vUnknowOutput);
				throw new Exception(vMessage);
			}

			if (vSpec.ResultCount > 0 &&
				(results == null || results.Length < vSpec.ResultCount))
				throw new Exception(vSpec.ResultCount + " result data required for this command.");

			String vResult;
			try
			{
				// The resource name is the base, then "_RET", then the result type's integer
				// value. For example, TCPCMD_READINKLEVEL with a result type whose value is 2
				// looks up TCPCMD_READINKLEVEL_RET2, and the results fill its format placeholders.
				string vResName = vSpec.UIMessageResourceNameBase + "_RET" + ((int)resultType).ToString();
				vResult = ThisUtils.GetResourceString(vResName, results);
			}
			catch (Exception e)
			{
				vResult = e.Message;
			}
			return vResult;
		}

		/// <summary>
		/// Gets the prompt for power cycle of the printer.
		/// </summary>
		/// <returns></returns>
		public virtual string GetPowerCyclePrompt()
		{
			return ThisUtils.GetResourceString("CMD_POWERCYCLE_PRINTER");
		}

		#region Alarm Data Methods
		public virtual bool IsAlarmDataOK(string alarmData)
		{
			// The data is OK only when parsing keeps no items. ParseAlarmData keeps only entries
			// whose first integer parameter is nonzero, so an empty string also counts as OK.
			AlarmLogItemData[] vLogItems = this.ParseAlarmData(alarmData);
			return (vLogItems.Length == 0);
		}
		public virtual AlarmLogItemData[] ParseAlarmData(string alarmData)
		{
			// Uses the same ALARMLOG_ prefix that GetAlarmLogString uses, plus a separate
			// ALARMLOG_NAME_ prefix for names.
			return ParseAlarmData(alarmData, "ALARMLOG_", "ALARMLOG_NAME_");
		}
		public virtual string GetAlarmLogString(string prop)
		{
			// The property name is upper-cased with invariant culture and appended to the prefix,
			// e.g. "temp" looks up ALARMLOG_TEMP. A null prop throws.
			return ThisUtils.GetResourceString("ALARMLOG_" + prop.ToUpperInvariant());
		}
		#endregion
		#endregion
	}
}

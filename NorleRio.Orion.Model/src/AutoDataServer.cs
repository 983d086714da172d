/*
 * Keeps a running flag and the logging for an auto data server. Initialize stores the setting,
 * fills in a default log folder and opens a buffered operation log. StartAutoDataServer runs
 * Initialize with Host.LogFolder and marks the server as running. StopAutoDataServer writes a
 * flushed stop message and clears the flag. LogData and LogAutoDataRecord read the stored setting,
 * so Initialize or StartAutoDataServer must run before either of them is called.
 */
using System.Collections.Generic;

using NorleRio.Orion.Utility;
using System.IO;

namespace NorleRio.Orion.Model
{
	public class AutoDataServer
	{
		private object _printerConnectedListLock = new object();
		private int _messageCount = 0;
		private List<string> _printerConnected = null;
		private AutoDataServerSetting _autoDataServerSetting;
		private bool _autoDataServerStarted = false;
		private string _logFolder;
		private BufferedFileLog _fileLog = null;
		public string AutoDataRecordLog = string.Empty;

		public AutoDataServer()
		{
			_autoDataServerSetting = null;

			_messageCount = 0;
			_printerConnected = new List<string>();
		}

		public int MessageSent
		{
			get { return _messageCount; }
		}

		public int PrinterConnected
		{
			get { return _printerConnected.Count; }
		}

		/// <summary>
		/// When the caller's setting has a null or empty LogFolder, the default folder is written
		/// back into that same setting object. A new log opens only when none exists, so a second
		/// call keeps the first folder's log until Cleanup sets _fileLog back to null.
		/// </summary>
		public void Initialize(AutoDataServerSetting setting, string defaultLogFolder)
		{
			_autoDataServerSetting = setting;

			if (string.IsNullOrEmpty(_autoDataServerSetting.LogFolder))
			{
				_autoDataServerSetting.LogFolder = defaultLogFolder;
			}

			_logFolder = FileIOUtility.NormalizeFolderName(_autoDataServerSetting.LogFolder);

			if (_fileLog == null)
			{
                _fileLog = new BufferedFileLog(_logFolder + "AutoDataServer_{0}.log", 1024 * 1024);
			}
		}

		public void Cleanup()
		{
			if (_fileLog != null)
			{
				_fileLog.Close();

				_fileLog = null;
			}
		}

		/// <summary>
		/// Writes only when LogOperation is on and a log is open, so calls made after Cleanup are
		/// dropped.
		/// </summary>
		public void LogData(string text, bool flushToFile = false)
		{
			if (_autoDataServerSetting.LogOperation && _fileLog != null)
			{
				_fileLog.LogData(text, flushToFile);
			}
		}

		/// <summary>
		/// Writes one line per call to the path in AutoDataRecordLog. The first call creates the
		/// file and later calls append to it, and each call opens and closes the file.
		/// </summary>
		public void LogAutoDataRecord(string AutoDataRecord)
		{
			if (_autoDataServerSetting.LogAllPrintedRecords)
			{
				if (File.Exists(AutoDataRecordLog) == false)
				{
					using (StreamWriter sw = File.CreateText(AutoDataRecordLog))
					{
						// Write the text
						sw.WriteLine(AutoDataRecord);
					}
				}
				else
				{
					using (StreamWriter sw = File.AppendText(AutoDataRecordLog))
					{
						// Write the text
						sw.WriteLine(AutoDataRecord);
					}
				}
			}
		}

		public void StartAutoDataServer(AutoDataServerSetting setting)
		{
			Initialize(setting, Host.LogFolder);

			LogData("Starting Auto Data Server...", false);

			_autoDataServerStarted = true;
		}

		public void StopAutoDataServer()
		{
			if (_autoDataServerStarted)
			{
				// Flushes to the file here, while the start message stays buffered.
				LogData("Stopping Auto Data Server...", true);

				_autoDataServerStarted = false;
			}
		}

		public bool IsRunning()
		{
			return _autoDataServerStarted;
		}
	}
}

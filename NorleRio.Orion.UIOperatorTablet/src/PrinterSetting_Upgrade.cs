/*
 * Lets an operator pick a printer software/firmware package and, when the printer type supports
 * it, an ink-system package, then hands both to an update monitor. On load the text boxes get
 * autocomplete entries and the last-used packages, prefilled only when they fit the printer. The
 * update button calls GetUIData, which checks that the files exist and reads version details into
 * two ProductItemVersionDataModel fields. UpdatePrinter then reads those fields, so GetUIData must
 * succeed first. InitializeInternal must set _printerType before the Load handler runs, because
 * that handler dereferences it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

using PrinterJob = NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;

namespace NorleRio.Orion.UIOperatorTablet
{
	public partial class PrinterSetting_Upgrade : PrinterSettingPanelBaseForm
	{
		/// <summary>
		/// Copied from _printer in InitializeInternal; stays null if no printer was set then.
		/// </summary>
		private PrinterTypeModel _printerType = null;
		/// <summary>
		/// Filled by GetUIData from the chosen software file and read by UpdatePrinter; reset at
		/// the start of each validation.
		/// </summary>
		private ProductItemVersionDataModel _softwareUpdateItemVersionData = new ProductItemVersionDataModel();
		private ProductItemVersionDataModel _inkSystemUpdateItemVersionData = new ProductItemVersionDataModel();
		/// <summary>
		/// Trimmed text of the software box from the last GetUIData call; UpdatePrinter saves it as
		/// the last-used package.
		/// </summary>
		private string _swfwUpdateFile;
		private string _inkSystemUpdateFile;

		public PrinterSetting_Upgrade()
		{
			InitializeComponent();
		}

		#region Population and initialization
		private void PrinterSetting_Upgrade_Load(object sender, EventArgs e)
		{
			// The label's designer text is used as the format string: {0} gets the firmware
			// version and {1} the printer version.
			currentVersionLabel.Text = string.Format(currentVersionLabel.Text, _printer.FirmwareVersion, _printer.Version);

			// One flag shows or hides the ink label, box and browse button together.
			inkSystemUpdateLabel.Visible = inkSystemUpdateTextBox.Visible = inkSystemUpdateBrowseButton.Visible = _printerType.SupportInkSystemConfigUpdate;

			ProductItemVersionDataModel versionData = ProductVersionDataModel.RetrieveProductItemVersionData(_printerType.PrintSoftwareId);
			if (versionData != null && versionData.LocalFilenameExists)
			{
				swfwUpdateTextBox.AutoCompleteCustomSource.Add(versionData.LocalFilename);
			}
			// Ink-system version data is stored under the software id plus "InkSystem", so id "X1"
			// is looked up as "X1InkSystem".
			string itemName = _printer.PrinterType.PrintSoftwareId + "InkSystem";
			if (_printer.PrinterType.SupportInkSystemConfigUpdate)	
			{
				ProductItemVersionDataModel printerInkIB = ProductVersionDataModel.RetrieveProductItemVersionData(itemName);
				if (printerInkIB != null && printerInkIB.LocalFilenameExists) {
					inkSystemUpdateTextBox.AutoCompleteCustomSource.Add(printerInkIB.LocalFilename);
				}
			}

			// The last package is prefilled only if its file name starts with "V" plus the
			// software family, case-insensitively. For family "3", "v3.2.1.tar.gz" matches and
			// "V4.0.tar.gz" does not.
			string swVersion = _printerType.SWFamily;
			string swPrefix = "V" + swVersion;
			string localFilename = FileIOUtility.GetFileNameFromFullPath(Host.Settings.LastPrinterUpdatePackage);
			if (localFilename.StartsWith(swPrefix, StringComparison.OrdinalIgnoreCase))
			{
				if (!string.IsNullOrEmpty(Host.Settings.LastPrinterUpdatePackage))
				{
					// The Contains check keeps the path from being added twice when it equals the
					// local file added above.
					if(!swfwUpdateTextBox.AutoCompleteCustomSource.Contains(Host.Settings.LastPrinterUpdatePackage))
						swfwUpdateTextBox.AutoCompleteCustomSource.Add(Host.Settings.LastPrinterUpdatePackage);
				}
				swfwUpdateTextBox.Text = Host.Settings.LastPrinterUpdatePackage;
			}
			if (_printerType.SupportInkSystemConfigUpdate)
			{
				if (!string.IsNullOrEmpty(Host.Settings.LastInkSystemUpdatePackage))
				{
					if (!inkSystemUpdateTextBox.AutoCompleteCustomSource.Contains(Host.Settings.LastInkSystemUpdatePackage))
						inkSystemUpdateTextBox.AutoCompleteCustomSource.Add(Host.Settings.LastInkSystemUpdatePackage);
				}
				inkSystemUpdateTextBox.Text = Host.Settings.LastInkSystemUpdatePackage;
			}
		}

		private void inkSystemUpdateBrowseButton_Click(object sender, EventArgs e)
		{
			// An empty box opens the dialog at "INK_UPDATE.ZIP", the same name
			// GetInkSystemUpdateFileInfo stores as the export file name.
			string selectedFile = inkSystemUpdateTextBox.Text.Trim();
			if (selectedFile == string.Empty)
				selectedFile = "INK_UPDATE.ZIP";

			selectedFile = FileIOUtility.OpenFileDialog(this, ThisUtils.GetResourceString("OPERATOR_UPGRADE_FILTER_INKUPDATEFILE"), selectedFile, null, ThisUtils.GetResourceString("OPERATOR_UPGRADE_TITLE_INKUPDATEFILE"));
			// An empty dialog result leaves the box as it was.
			if (!string.IsNullOrEmpty(selectedFile))
			{
				inkSystemUpdateTextBox.Text = selectedFile;
			}
		}

		private void swfwUpdateBrowseButton_Click(object sender, EventArgs e)
		{
			string selectedFile = swfwUpdateTextBox.Text.Trim();
			string swVersion = _printerType.SWFamily;
			string swPrefix = "V" + swVersion;

			// The file filter resource is formatted with the "V" plus family prefix, so the dialog
			// offers packages named for this printer's family.
			selectedFile = FileIOUtility.OpenFileDialog(this, ThisUtils.GetResourceString("OPERATOR_UPGRADE_FILTER_SOFTWAREFILE", new object[] { swPrefix }), selectedFile, null, ThisUtils.GetResourceString("OPERATOR_UPGRADE_TITLE_SOFTWAREFILE"));
			if (!string.IsNullOrEmpty(selectedFile))
			{
				swfwUpdateTextBox.Text = selectedFile;
			}
		}
		#endregion

		#region Events
		private void updateButton_Click(object sender, EventArgs e)
		{
			// Prompts are on, so validation failures are shown to the operator; the parent is
			// closed only after the update reports a result.
			if (GetUIData(true))
			{
				if (UpdatePrinter())
				{
					((IPrinterSettingParent)ParentForm).NotifyToClose();
				}
			}
		}
		#endregion

		#region Override Methods
		public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
		{
			// Asks the settings host to show a close button for this panel.
			props.SetProperty("CloseButton", true);
			if (_printer != null) _printerType = _printer.PrinterType;
		}

		public override IList<PrinterJob> PrepareRetrieveDataJobList()
		{
			List<PrinterJob> jobList = new List<PrinterJob>();
			// One system-information job, whose completion handler re-enables the parent form and
			// starts the refresh timer.
			PrinterJob job = new PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetSystemInformation, null, null);
			job.JobCompletedEvent += new EventHandler(GetSystemInformation_JobCompletedEvent);
			jobList.Add(job);
			return jobList;
		}

		public override bool GetUIData(bool prompt)
		{
			// Tracks which text box is to blame; each check sets it before it can throw, so the
			// catch block can focus that box.
			Control controlToFoucs = null;

			try
			{
				_softwareUpdateItemVersionData.Reset();
				_inkSystemUpdateItemVersionData.Reset();

				_swfwUpdateFile = swfwUpdateTextBox.Text.Trim();
				_inkSystemUpdateFile = inkSystemUpdateTextBox.Text.Trim();
				// At least one of the two files is needed; either may be left empty.
				if (string.IsNullOrEmpty(_swfwUpdateFile) && string.IsNullOrEmpty(_inkSystemUpdateFile))
				{
					controlToFoucs = swfwUpdateTextBox;
					throw new Exception(ThisUtils.GetResourceString("OPERATOR_UPGRADE_INFO_SELECTUPDATEFILE"));
				}

				if (!string.IsNullOrEmpty(_swfwUpdateFile) && !File.Exists(_swfwUpdateFile))
				{
					controlToFoucs = swfwUpdateTextBox;
					throw new Exception(ThisUtils.GetResourceString("OPERATOR_UPGRADE_ERROR_UPDATEFILENOTFOUND", new object[] { _swfwUpdateFile }));
				}
				if (!string.IsNullOrEmpty(_inkSystemUpdateFile) && !File.Exists(_inkSystemUpdateFile))
				{
					controlToFoucs = inkSystemUpdateTextBox;
					throw new Exception(ThisUtils.GetResourceString("OPERATOR_UPGRADE_ERROR_INKFILENOTFOUND", new object[] { _inkSystemUpdateFile }));
				}

				// Update() repaints at once, so the wait cursor shows before the packages are
				// opened and read.
				Cursor = Cursors.WaitCursor;
				this.Update();

				controlToFoucs = swfwUpdateTextBox;
				if (!string.IsNullOrEmpty(_swfwUpdateFile) && !GetSoftwareUpdateFileInfo(_swfwUpdateFile, _softwareUpdateItemVersionData))
				{
					throw new Exception(ThisUtils.GetResourceString("OPERATOR_UPGRADE_ERROR_INVALIDUPDATEFILE", new object[] { _swfwUpdateFile }));
				}
				// This runs even with no software file; the reset model then has nothing to check
				// against. A failed check throws an empty message because CheckDependentVersion
				// has already shown its own warning, and the catch skips empty messages.
				if (!CheckDependentVersion(_softwareUpdateItemVersionData))
				{
					throw new Exception(string.Empty);
				}

				controlToFoucs = inkSystemUpdateTextBox;
				// GetInkSystemUpdateFileInfo shows its own error on an exception, so a bad ink
				// file can produce that message and then this one.
				if (!string.IsNullOrEmpty(_inkSystemUpdateFile) && !GetInkSystemUpdateFileInfo(_inkSystemUpdateFile, _inkSystemUpdateItemVersionData))
				{
					throw new Exception(ThisUtils.GetResourceString("OPERATOR_UPGRADE_ERROR_INVALIDINKFILE", new object[] { _inkSystemUpdateFile }));
				}

				Cursor = Cursors.Default;
				controlToFoucs = null;
				return true;
			}
			catch (Exception err)
			{
				Cursor = Cursors.Default;
				if (controlToFoucs != null && controlToFoucs.CanFocus)
				{
					controlToFoucs.Focus();
				}
				// The prompt flag only controls the message; focus and cursor are restored either
				// way.
				if (prompt && !string.IsNullOrEmpty(err.Message))
				{
					GeneralUtility.ShowError(this, err.Message);
				}
			}
			return false;
		}

		private bool CheckDependentVersion(ProductItemVersionDataModel versionData)
		{
			bool check = true;
			// An empty dependent value passes. Otherwise the required version is compared with
			// _printer.Version, and a lower printer version shows a warning naming both versions
			// and returns false.
			string dependent = versionData.Dependent;
			if (!string.IsNullOrEmpty(dependent))
			{
				string dependentVersion = dependent.Trim().TrimEnd(' ', '-', '_');
				// Only the text after the last space, dash or underscore is kept as the required
				// version, so "Main-2.4" requires "2.4". Trailing spaces and separators are removed
				// before the search, and the substring is taken from the trimmed value.
				int pos = dependentVersion.LastIndexOfAny(new char[] { ' ', '-', '_' });
				if (pos >= 0)
				{
					dependentVersion = dependentVersion.Substring(pos + 1).Trim();
				}

				if (!string.IsNullOrEmpty(dependentVersion))
				{
					if (GeneralUtility.CompareVersionString(_printer.Version, dependentVersion) < 0)
					{
						check = false;
						string message = ThisUtils.GetResourceString("OPERATOR_UPGRADE_WARNING_DEPENDENTVERSIONNEEDED", new object[] { versionData.SoftwareVersion, dependentVersion });
						GeneralUtility.ShowWarning(this, message);
					}
				}
			}
			return check;
		}
		#endregion

		#region Job event handler
		void GetSystemInformation_JobCompletedEvent(object sender, EventArgs e)
		{
			// Job completion may come from another thread. Invoke re-enters this handler on the UI
			// thread before any control is touched.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(GetSystemInformation_JobCompletedEvent), new object[] { sender, e });
			}
			else
			{
				PrinterJob job = sender as PrinterJob;
				if (job != null)
				{
					// The handler unhooks itself so a reused job does not call it again.
					job.JobCompletedEvent -= GetSystemInformation_JobCompletedEvent;
					ParentForm.Enabled = true;

					if (job.Succeeded)
					{
						try
						{
							string strResult = job.Output as string;

						}
						catch (Exception err)
						{
							GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", err.Message, job.Output));
						}
						UpdateUI();
					}
					// The refresh timer starts whether or not the job succeeded, as long as the
					// sender is a PrinterJob.
					refreshTimer.Enabled = true;
				}
			}
		}

		void ResetPeakEncoderSpeedJob_JobCompletedEvent(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				Invoke(new EventHandler(ResetPeakEncoderSpeedJob_JobCompletedEvent), new object[] { sender, e });
			}
			else
			{
				// Same pattern as above, but success is judged by the command result, and a
				// failure message is shown only when the job provides one.
				PrinterJob job = sender as PrinterJob;
				if (job != null)
				{
					job.JobCompletedEvent -= ResetPeakEncoderSpeedJob_JobCompletedEvent;
					ParentForm.Enabled = true;

					if (job.IsCommandResultSuccess)
					{
						UpdateUI();
					}
					else
					{
						if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
						{
							GeneralUtility.ShowError(this, job.CommandResultUIMessage, job.Title);
						}
					}
				}
			}
		}
		#endregion

		#region Update
		/// <summary>
		/// Extracts every entry of a gzip-compressed tar archive into destFolder; exceptions reach
		/// the caller.
		/// </summary>
		public static void ExtractTGZ(String gzArchiveName, String destFolder)
		{
			using (Stream inStream = File.OpenRead(gzArchiveName))
			using (Stream gzipStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(inStream))
			using (ICSharpCode.SharpZipLib.Tar.TarArchive tarArchive = ICSharpCode.SharpZipLib.Tar.TarArchive.CreateInputTarArchive(gzipStream))
			{
				tarArchive.ExtractContents(destFolder);
				tarArchive.Close();
				gzipStream.Close();
				inStream.Close();
			}
		}

		/// <summary>
		/// Streams the tar entries in order and copies only the first non-directory entry whose
		/// name matches case-insensitively. Any exception, and a missing entry, both give false.
		/// </summary>
		public static bool ExtractFileFromTGZ(String gzArchiveName, string fileName, string destFile)
		{
			bool result = false;
			try
			{
				using (Stream inStream = File.OpenRead(gzArchiveName))
				using (Stream gzipStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(inStream))
				using (ICSharpCode.SharpZipLib.Tar.TarInputStream tarStream = new ICSharpCode.SharpZipLib.Tar.TarInputStream(gzipStream))
				{
					ICSharpCode.SharpZipLib.Tar.TarEntry entry;
					while ((entry = tarStream.GetNextEntry()) != null)
					{
						if (entry.IsDirectory) continue;
						if (entry.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase))
						{
							using (FileStream output = new FileStream(destFile, FileMode.Create))
							{
								tarStream.CopyEntryContents(output);
								output.Close();
								result = true;
							}
							break;
						}
					}
					tarStream.Close();
					gzipStream.Close();
					inStream.Close();
				}
			}
			catch {
			}
			return result;
		}

		private static bool GetVersionInfoFromSoftwareUpdatePackage(string sourceFile, PropertyList props)
		{
			props.Reset();

			FileInfo fi = new FileInfo(sourceFile);
			// A gzip header is 10 bytes, so shorter files can't hold one.
			if (!fi.Exists || fi.Length < 10) return false;

			string swVersion = null;
			string pkgName = fi.Name;

			#region Read package name from TGZ file
			using (FileStream fs = fi.OpenRead())
			{
				byte[] buffer = new byte[10];
				fs.Read(buffer, 0, buffer.Length);
				// In the gzip header byte 3 holds the flags, and 8 is the flag for a stored file
				// name that follows the header, ending in a zero byte. Only when the flags byte is
				// exactly 8 is that name read in place of the file's own name.
				if (buffer[3] == 8) // FLAGS for tar.gz
				{
					List<byte> byteList = new List<byte>();
					while (fs.Position < fi.Length)
					{
						byte b = (byte)fs.ReadByte();
						if (b != 0)	byteList.Add(b);
						else break;
					}
					pkgName = System.Text.Encoding.ASCII.GetString(byteList.ToArray());
				}
				fs.Close();
			}
			#endregion

			if (pkgName.StartsWith("V", StringComparison.OrdinalIgnoreCase) && pkgName.EndsWith(".tar", StringComparison.OrdinalIgnoreCase) || pkgName.EndsWith(".tar.gz", StringComparison.OrdinalIgnoreCase))
			{
				// Takes the run of digits and dots after the leading character as the version, so
				// "V3.2.1.tar" yields "3.2.1".
				int pos = 1;
				while (pkgName[pos] == '.' || pkgName[pos] >= '0' && pkgName[pos] <= '9') pos++;
				if (pos > 1)
				{
					swVersion = pkgName.Substring(1, pos - 1);
					props.SetProperty("version", swVersion);
					props.SetProperty("software_version", swVersion);
					// The update time estimate goes by file size: 30 MB or more gives 1000, 10 MB
					// or more gives 720, smaller gives 360; a 15 MB package gets 720. The reboot
					// time is 200.
					props.SetProperty("update_time", fi.Length >= 30 * 1024 * 1024 ? 1000 : fi.Length >= 10 * 1024 * 1024 ? 720 : 360);
					props.SetProperty("reboot", "True");
					props.SetProperty("reboot_time", 3 * 60 + 20);
				}
			}
			return props.Properties.Count > 0;
		}

		/// <summary>
		/// Tries three sources in turn: a Version.xml inside the archive read as Orion XML, the
		/// same entry read as a property list, and then the gzip header name.
		/// </summary>
		private static bool GetSoftwareUpdateFileInfo(string file, ProductItemVersionDataModel versionData)
		{
			versionData.Reset();

			if (!File.Exists(file))
			{
				throw new Exception("Software update file can't be found - " + file);
			}

			PropertyList versionInfo = new PropertyList();
			string tmpFile = Host.GetTempFilename();
			if (ExtractFileFromTGZ(file, "Version.xml", tmpFile))
			{
				string rootTag = XmlHelper.GetXmlDocumentRootTag(tmpFile);
				if (rootTag.Equals("Version", StringComparison.OrdinalIgnoreCase))
				{
					#region Orion xml
					XmlSetting xml = new XmlSetting();
					xml.Load(tmpFile, true);
					// The first section describes the package. When there are more sections,
					// "dependent" names another section, and that section's software_version
					// replaces it, which CheckDependentVersion later parses.
					versionInfo = xml.Sections[0];
					if(xml.Sections.Count>1)
					{
						string dependentName = versionInfo.GetProperty("dependent", string.Empty);
						if (!string.IsNullOrEmpty(dependentName))
						{
							PropertyList depSettings = xml.GetItem(dependentName);
							if (depSettings != null)
							{
								versionInfo.SetProperty("dependent", depSettings.GetProperty("software_version"));
							}
						}
					}
					#endregion
				}
				else
				{
					#region Download.ini
					versionInfo.Load(tmpFile);
					#endregion
				}
				// The temporary file is deleted only when the extraction succeeded.
				FileIOUtility.TryDeleteFile(tmpFile);
			}

			if (versionInfo.Properties.Count == 0)
			{
				// for pkg file
				GetVersionInfoFromSoftwareUpdatePackage(file, versionInfo);
			}

			if(versionInfo.Properties.Count > 0)
			{
				versionInfo.SetProperty("filename", file);
				// Defaults: version falls back to software_version and the export name to the
				// package's own file name; the local path is always stored as "filename".
				if (!versionInfo.Exists("version")) versionInfo.SetProperty("version", versionInfo.GetProperty("software_version"));
				if (!versionInfo.Exists("export_filename"))	versionInfo.SetProperty("export_filename", FileIOUtility.GetFileNameFromFullPath(file));
				versionData.LoadData(versionInfo);
				return true;
			}
			else return false;
		}

		private bool GetInkSystemUpdateFileInfo(string file, ProductItemVersionDataModel versionData)
		{
			if (!File.Exists(file))
			{
				throw new Exception("Ink System update file can't be found - " + file);
			}

			try
			{
				// The version comes from ProductVersionDataModel for this printer; an empty result
				// returns false without a message.
				string version = ProductVersionDataModel.GetInkSystemVersionForPrinter(file, _printer);

				if (!string.IsNullOrEmpty(version))
				{
					PropertyList versionInfo = new PropertyList();
					versionInfo.SetProperty("version", version);
					versionInfo.SetProperty("export_filename", "INK_UPDATE.ZIP");
					versionInfo.SetProperty("filename", file);
					versionData.LoadData(versionInfo);
					return true;
				}
			}
			catch (Exception err)
			{
				GeneralUtility.ShowError(this, err.Message);
			}

			return false;
		}

		/// <summary>
		/// Tries the file first as a property list. If version is still null, for instance because
		/// Load threw, the file text is parsed as XML instead. All errors are swallowed, so the
		/// result may be null.
		/// </summary>
		private static string GetInkUpdateFileVersion(string file)
		{
			string version = null;
			PropertyList versionInfo = new PropertyList();
			try
			{
				versionInfo.Load(file);
				version = versionInfo.GetProperty("version", string.Empty);
			}
			catch
			{
			}
			if(version == null)
			{
				try
				{
					using (StreamReader sr = new StreamReader(file))
					{
						string xmlString = sr.ReadToEnd();
						versionInfo.LoadXml(xmlString);
						sr.Close();
						version = versionInfo.GetProperty("version", string.Empty);
					}
				}
				catch
				{
				}
			}
			return version;
		}

		private bool UpdatePrinter()
		{
			string updateResult = null;
			using (PrinterUpdateMonitorForm monitorForm = new PrinterUpdateMonitorForm())
			{
				ProductItemVersionDataModel vdSW = _softwareUpdateItemVersionData;
				ProductItemVersionDataModel vdInk = _inkSystemUpdateItemVersionData;
				// A model whose local file is missing is passed as null so the monitor skips that
				// part; ink is also dropped when the printer type has no ink-config update.
				if (vdSW != null && !vdSW.LocalFilenameExists) vdSW = null;
				if (!_printer.PrinterType.SupportInkSystemConfigUpdate || (vdInk != null && !vdInk.LocalFilenameExists)) vdInk = null;

				if (monitorForm.CheckUpdateAndInitialize(this, _printer, vdSW, vdInk, true))
				{
					// The last-used paths are saved only after the monitor accepts the update. The
					// software path is always overwritten, even with an empty value, while the ink
					// path is kept when no ink file was chosen.
					Host.Settings.LastPrinterUpdatePackage = _swfwUpdateFile;
					if(!string.IsNullOrEmpty(_inkSystemUpdateFile)) Host.Settings.LastInkSystemUpdatePackage = _inkSystemUpdateFile;

					monitorForm.ShowUI(this);
					updateResult = monitorForm.GetUpdateResult();
				}
				monitorForm.Close();
			}
			if (!string.IsNullOrEmpty(updateResult))
			{
				DateTime dt = DateTime.Now;
				// Waits for the printer connection to finish its pending jobs, polling every 500
				// ms and giving up after 20 seconds, before showing the result and reloading the
				// printer's config.
				while (_printer.PrinterConnection.IsJobAvailable())
				{
					System.Threading.Thread.Sleep(500);
					if ((DateTime.Now - dt).TotalSeconds >= 20)
					{
						break;
					}
				}
				GeneralUtility.ShowInformation(this, updateResult);
				Host.PrinterConnectionPanelInstance.ReloadConfig(_printer, true);

				// True only when the monitor returned a non-empty result; the click handler then
				// closes the parent.
				return true;
			}
			return false;
		}

		#endregion

		#region UI Update
		private void UpdateUI()
		{
		}

		#endregion

	}
}

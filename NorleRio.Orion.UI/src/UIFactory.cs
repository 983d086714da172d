/*
 * Static entry points for the Windows Forms UI. The create methods return new forms behind panel,
 * editor, selector and properties-panel interfaces. The other methods run multi-step dialogs.
 * Print-node export and import each show a selector form, cut the node list down to the ids it
 * returns, pass the rest to a monitor form, and then store the chosen options in Host.Settings as
 * the next defaults. The USB helpers chain a readiness form, a drive picker and an optional format
 * check. The email helpers choose between Outlook automation and MAPI.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using MindFusion.Licensing;
using NorleRio.Orion.Utility;
using System.Collections.Generic;
using System.IO;
using C1.Win.C1Win7Pack;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Net.Mail;
using System.Net;
using Microsoft.Win32;
using System.Net.Mime;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Every member is static and the class has no fields, so the state that carries from one call
    /// to the next lives only in Host.Settings.
    /// </summary>
    public static class UIFactory
    {
        #region ---------------------- Message -----------------------------------

        /// <summary>
        /// The args array is ignored, and each call returns a new form instance.
        /// </summary>
        public static IPluginPanelChild CreatePrintNodesForm(params object[] args)
		{
			return new PrintNodesPanelChildForm();
		}

		public static IPluginPanelChild CreateMessageExplorerForm(params object[] args)
		{
			return new MessageExplorerPanelChildForm();
		}

		public static IPluginPanelChild CreatePrinterConnectionsForm(params object[] args)
		{
			return new ConnectionMonitorPanelChildForm();
		}

		/// <summary>
		/// Each editor or selector creator returns a new form on every call, so the caller must
		/// show and dispose it.
		/// </summary>
		public static IDataEditorUI CreateSubstrateEditorForm()
		{
			return new SubstrateEditorForm();
		}

		public static IDataEditorUI CreatePrintNodeEditorForm()
		{
			return new PrintNodeEditorForm();
		}

		public static IDataSelectorUI CreatePrinterheadSelectorForm()
		{
			return new PrinterheadSelectorForm();
		}

		public static IDataEditorUI CreateMessageNameEditorForm()
		{
			return new MessageNameEditorForm();
		}

		public static IDataSelectorUI CreateMessageSelectorForm()
		{
			return new MessageNameSelectorForm();
		}

		public static IDataSelectorUI CreateMessageTargetPrintersSelectorForm()
		{
			return new SendMessageToPrinterForm();
		}

		public static IPluginPanelChild CreateMessageEditor()
		{
			return new MessageEditorForm();
		}

		#endregion

		public static IPluginPanelChild CreatePrinterConfigurationEditor()
		{
			return new PrinterConfigurationEditorForm();
		}

		/// <summary>
		/// Matches the product id against fixed names without regard to case, so an id that differs
		/// only in letter case picks the same form. Several ids map to the same form type. An id
		/// that matches no branch returns null, and a null productId throws when Equals is called
		/// on it.
		/// </summary>
		public static IPropertiesPanel CreatePrinterConfigurationChildForm(string productId)
		{
			IPropertiesPanel ip = null;
			if (productId.Equals("Jetline", StringComparison.OrdinalIgnoreCase))
			{
				ip = new PrinterConfiguratorJetlineChildForm();
			}
			else if (productId.Equals("CoPilot", StringComparison.OrdinalIgnoreCase))
			{
				ip = new PrinterConfiguratorCoPilotChildForm();
			}
			else if (productId.Equals("CoPilotTurbo", StringComparison.OrdinalIgnoreCase))
			{
				ip = new PrinterConfiguratorCoPilotChildForm();
			}
			else if (productId.Equals("CoPilotDOD", StringComparison.OrdinalIgnoreCase))
			{
				ip = new PrinterConfiguratorJetlineChildForm();
			}
			else if (productId.Equals("SoloPilot", StringComparison.OrdinalIgnoreCase))
			{
				ip = new PrinterConfiguratorCoPilotChildForm();
			}
			else if (productId.Equals("CIJ", StringComparison.OrdinalIgnoreCase))
			{
				ip = new PrinterConfiguratorCIJChildForm();
			}
			return ip;
		}

		#region ----------------------- License -----------------------------------

		/// <summary>
		/// Builds a key with GenerateEncryptionKey(null), decrypts the embedded license text with
		/// it and registers the result with the MindFusion LicenseManager.
		/// </summary>
		public static void RegisterMindFusionDiagramLicense()
		{
			var wmiKey = GeneralUtility.GenerateEncryptionKey(null);
			string licenseEncrypted = @"ENCRYPTED_LICENSE_PLACEHOLDER";
			string licenseText = GeneralUtility.DecryptString(licenseEncrypted, wmiKey);
			MindFusion.Licensing.LicenseManager.AddLicense(licenseText);
		}
		#endregion

		#region ------------------------ Export Print Node --------------------------

		/// <summary>
		/// Returns false when the selector is cancelled, when it returns no data or when the folder
		/// browse is cancelled. Otherwise it returns the monitor form's ShowUI result. The
		/// last-used settings are written only after a folder has been chosen.
		/// </summary>
		public static bool ExportPrintNodeUI(Form ownerWindow)
		{
			bool result = false;
			string exportFolder = Host.Settings.LastExportFolder;
			List<string> printerIds = null;
			bool clearFolderFirst = Host.Settings.LastExportClearFolderFirst;
			bool refOnly = Host.Settings.LastExportReferencedPrintersOnly;

			List<PrintNodeModel> printNodes = new List<PrintNodeModel>();
			// Nodes are copied into a local list, so the removals below change only this list and
			// not the manager's collection.
			printNodes.AddRange(Host.PrintNodeManagerInstance.PrintNodes);

			IDataSelectorUI exportSelectorForm = new PrintNodeExportSelectorForm();
			// The selector is given [clearFolderFirst, refOnly], and its GetData must return
			// [clearFolderFirst, refOnly, list of selected ids] in that order, because the values
			// are read back by position.
			exportSelectorForm.SetData(new object[] { clearFolderFirst, refOnly });
			if (exportSelectorForm.SelectDataUI(ownerWindow, printNodes, Host.PrinterManagerInstance))
			{
				object[] o = exportSelectorForm.GetData() as object[];
				if (o!=null)
				{
					clearFolderFirst = (bool)o[0];
					refOnly = (bool)o[1];
					printerIds = o[2] as List<string>;

					//user may have selected different printnode to export
					//-- abandon argument constructing printnode list
					for (int i = printNodes.Count-1; i >= 0; i--)
					{
						bool found = false;
						foreach (string id in printerIds)
						{
							if (id.Equals(printNodes[i].Id, StringComparison.OrdinalIgnoreCase))
							{
								found = true;
								break;
							}
						}
						if (!found) printNodes.RemoveAt(i);
					}

					//select output folder
					exportFolder = FileIOUtility.BrowseFolderDialog(ownerWindow, true,
						ThisUtils.GetResourceString("PRINTNODEEXPORT_CHOOSEFOLDER"),
						exportFolder, System.Environment.SpecialFolder.Desktop);

					// An empty folder means the browse dialog was cancelled. Nothing is exported
					// and the stored settings stay as they were.
					if (!string.IsNullOrEmpty(exportFolder))
					{
						using (PrintNodeExportMonitorForm form = new PrintNodeExportMonitorForm())
						{
							form.SetData(printNodes, Host.PrinterManagerInstance, exportFolder,
								clearFolderFirst, refOnly);

							result = form.ShowUI(ownerWindow);
							form.Close();
						}
						Host.Settings.LastExportFolder = exportFolder;
						Host.Settings.LastExportClearFolderFirst = clearFolderFirst;
						Host.Settings.LastExportReferencedPrintersOnly = refOnly;
					}
				}
			}
			((Form)exportSelectorForm).Dispose();
			return result;
		}


		#endregion



		#region ------------------------ Import Print Node --------------------------

		/// <summary>
		/// Asks for a folder, loads its print-node file, lets the user pick nodes and runs the
		/// import monitor. It returns false on any cancel, and otherwise returns the monitor's
		/// result.
		/// </summary>
		public static bool ImportPrintNodeUI(Form ownerWindow)
		{
			bool result = false;
			string importFolder = Host.Settings.LastImportFolder;
			string importFile = null;
			bool clearFolderFirst = Host.Settings.LastImportClearFolderFirst;
			bool refOnly = Host.Settings.LastImportReferencedPrintersOnly;
			List<string> printerIds = null;

			// If no import folder was stored yet, the browse dialog starts at the last export
			// folder.
			if (importFolder==string.Empty) importFolder = Host.Settings.LastExportFolder;
			// The loop asks again until a folder containing the print-node file is chosen or the
			// dialog is cancelled. After a cancel, importFile is null or empty and the import is
			// skipped.
			while (true)
			{
				importFolder = FileIOUtility.BrowseFolderDialog(ownerWindow, false,
					ThisUtils.GetResourceString("PRINTNODEIMPORT_CHOOSEFOLDER"),
					importFolder, System.Environment.SpecialFolder.Desktop);
				if (string.IsNullOrEmpty(importFolder))
				{
					break;
				}
				else
				{
					importFile = importFolder + "PrintNodes.Setting";
					if (File.Exists(importFile)) break;
					GeneralUtility.ShowError(ownerWindow, ThisUtils.GetResourceString("PRINTNODEIMPORT_INVALIDFOLDER", importFolder));
					// Cleared so that a cancel on the next prompt does not leave an earlier,
					// invalid path in importFile.
					importFile = string.Empty;
				}
			}

			if (!string.IsNullOrEmpty(importFile))
			{
				// The folder is taken again from the file that was actually found, and it is
				// passed to the monitor and saved as the next default.
				importFolder = FileIOUtility.GetPathNameFromFullPath(importFile);

				//load PrintNodes to be imported
				List<PrintNodeModel> printNodes = PrintNodeManager.LoadPrintNodeList(importFile, null);

				//select printnodes and printers to be imported
				IDataSelectorUI selectorForm;
				selectorForm = new PrintNodeImportSelectorForm();
				selectorForm.SetData(new object[] { clearFolderFirst, refOnly });
				if (selectorForm.SelectDataUI(ownerWindow, printNodes, Host.PrinterManagerInstance))
				{
					object[] o = selectorForm.GetData() as object[];
					if (o != null)
					{
						clearFolderFirst = (bool)o[0];
						refOnly = (bool)o[1];
						printerIds = o[2] as List<string>;

						//user may have selected different printnode to import
						//-- abandon argument constructing printnode list
						for (int i = printNodes.Count - 1; i >= 0; i--)
						{
							bool found = false;
							foreach (string id in printerIds)
							{
								if (id.Equals(printNodes[i].Id, StringComparison.OrdinalIgnoreCase))
								{
									found = true;
									break;
								}
							}
							if (!found) printNodes.RemoveAt(i);
						}

						//import
						using (PrintNodeImportMonitorForm form = new PrintNodeImportMonitorForm())
						{
							form.SetData(printNodes, Host.PrinterManagerInstance, importFolder,
								clearFolderFirst, refOnly);

							result = form.ShowUI(ownerWindow);
							form.Close();
						}
						Host.Settings.LastImportFolder = importFolder;
						Host.Settings.LastImportClearFolderFirst = clearFolderFirst;
						Host.Settings.LastImportReferencedPrintersOnly = refOnly;
					}
				}
				((Form)selectorForm).Dispose();
			}
			return result;
		}
		#endregion


		#region ------------------------ For Export Message to USB Drive  --------------------------

		/// <summary>
		/// Returns a target folder or null on cancel. If exportToFolder is set or Shift is held, a
		/// plain folder browser is shown and clearUSBDiskBeforeExport stays false. Otherwise the
		/// USB drive picker is used, and its checkbox sets that flag.
		/// </summary>
		public static string SelectExportUSBFolder(IWin32Window parent, bool exportToFolder, out bool clearUSBDiskBeforeExport)
		{
			clearUSBDiskBeforeExport = false;

			string usbExportMessageFolder = null;
			if (exportToFolder || Host.IsShiftKeyPressed())
			{
				using (var dlg = new FolderBrowserDialog())
				{
					dlg.Description = ThisUtils.GetResourceString("PRINTNODEPANEL_SELECTEXPORTFOLDER");
					dlg.ShowNewFolderButton = true;
					dlg.RootFolder = Environment.SpecialFolder.Desktop;
					dlg.SelectedPath = Host.Settings.MessageExportFolder;
					if (dlg.ShowDialog(parent)==DialogResult.OK)
					{
						// The normalized path is saved so the next browse starts in the same
						// place.
						usbExportMessageFolder = FileIOUtility.NormalizeFolderName(dlg.SelectedPath);
						Host.Settings.MessageExportFolder = usbExportMessageFolder;
					}
				}
			}
			else
			{
				clearUSBDiskBeforeExport = Host.Settings.ClearUSBDiskBeforeExport;
				string title = ThisUtils.GetResourceString("PRINTNODEPANEL_EXPORT_TO_USB_TITLE");
				string checkTitle = ThisUtils.GetResourceString("PRINTNODEPANEL_CLEAR_BEFORE_EXPORT");
				// The FAT32 check is off here, so any drive format is accepted. The checkbox
				// starts from the stored setting and is saved back only if a drive was picked.
				usbExportMessageFolder = SelectUSBDrive(parent, title, checkTitle, false, ref clearUSBDiskBeforeExport);
				if (usbExportMessageFolder!=null) 
				{
					Host.Settings.ClearUSBDiskBeforeExport = clearUSBDiskBeforeExport;
				}
			}
			return usbExportMessageFolder;
		}

		/// <summary>
		/// Keep prompting until remove is successful or cancel is clicked
		/// </summary>
		public static bool ClearExportUSBDrive(IWin32Window parent, string usbExportMessageFolder)
		{
			// Returns true as soon as DeleteFolder succeeds. If the user answers No to the retry
			// prompt, the loop ends and the method returns false.
			bool result=false;
			while (!result)
			{
				result = FileIOUtility.DeleteFolder(usbExportMessageFolder);
				if (!result)
				{
					string msg = ThisUtils.GetResourceString("PRINTNODEPANDEL_ERROR_CLEARUSBDISK", 
						usbExportMessageFolder);
					if (!GeneralUtility.YesToPrompt(parent, msg, false)) break;
				}
			}
			return result;
		}

		//returns root folder
		public static string SelectUSBDrive(IWin32Window parent, string title, string checkTitle,
			bool fat32Only, ref bool isChecked)
		{
			DriveInfo di = null;
			bool done = false;
			// The picker is shown again only when fat32Only is set, the chosen drive is not FAT32
			// and the user answers Yes to the prompt. If the user answers No, the non-FAT32 drive
			// is kept and its root is returned.
			while (!done)
			{
				done = true;
				di = SelectUSBDrive(parent, title, checkTitle, ref isChecked);
				if (di != null)
				{
					if (fat32Only)
					{
						bool found = false;
						// A one-entry list of allowed formats, compared with DriveFormat without
						// regard to case.
						string[] allowed = new string[] {"FAT32"};
						foreach (string format in allowed)
						{
							if (format.Equals(di.DriveFormat, StringComparison.OrdinalIgnoreCase))
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							string msg = ThisUtils.GetResourceString("PRINTNODEPANEL_EXPORT_FAT32ONLY",
								di.RootDirectory.Name, di.DriveFormat);
							if (GeneralUtility.YesToPrompt(parent, msg, true)) 
							{
								done = false;
							}
						}
					}
				}
			}
			// Returns the drive root name, for example "E:\", or null if no drive was chosen.
			return di==null ? null : di.RootDirectory.Name;
		}

		/// <summary>
		/// Returns Cancel when the dialog is cancelled or when any exception is thrown, because
		/// every exception is swallowed. isChecked changes only when the result is not Cancel. The
		/// checkbox is enabled only when checkText is not empty.
		/// </summary>
		public static TaskDialogResult ShowTaskDialog(IWin32Window parent, string title, 
			string prompt, string checkText,
			TaskDialogCommonButtons buttons, TaskDialogCommonIcon icon, ref bool isChecked)
		{
			C1TaskDialog td = null;
			TaskDialogResult result = TaskDialogResult.Cancel;
			try
			{
				td = new C1TaskDialog();
				if (td != null)
				{
					td.WindowTitle = title;
					td.AllowCancel = true;
					td.CommonButtons = TaskDialogCommonButtons.Close; //need this hack in 2016v2
					td.Content = prompt;
					td.CheckBoxText = checkText;
					td.EnableCheckBox = !string.IsNullOrEmpty(checkText);
					td.CheckedByDefault = isChecked;
					td.CommonButtons = buttons;
					td.MainCommonIcon = icon;

					result = td.Show(true); //to avoid the TaskDialog window to flip every second
					if (result != TaskDialogResult.Cancel)
					{
						isChecked = td.CheckBoxChecked;
					}
				}
			}
			catch { }
			finally
			{
				// The finally block closes and disposes the dialog even after an exception.
				if (td != null)
				{
					td.Close();
					td.Dispose();
				}
			}
			return result;
		}

		/// <summary>
		/// vista or above
		/// </summary>
		private static DriveInfo SelectUSBDrive(IWin32Window parent, string title, string checkTitle,
			ref bool isChecked)
		{
			// Drives are listed only if the readiness form returns OK. Otherwise the list stays
			// empty and null is returned without showing a picker.
			DriveInfo result = null;
			List<DriveInfo> drives = new List<DriveInfo>();

			using (var form = new CheckUSBDiskReadyForm())
			{
				if (form.ShowDialog(parent)==DialogResult.OK)
				{
					drives = FileIOUtility.GetAvailableExternalUSBDrives(null);
				}
				form.Close();
			}

			if (drives.Count > 0)
			{
				// One drive gives a confirmation prompt, and more than one gives a selection
				// prompt.
				string prompt = drives.Count <= 1 ?
					ThisUtils.GetResourceString("PRINTNODEPANEL_CONFIRM_REMOVABLE_DISK") :
					ThisUtils.GetResourceString("PRINTNODEPANEL_SELECT_REMOVABLE_DISK");

				var os = System.Environment.OSVersion;
				// A major OS version of 6 or higher selects the task-dialog picker, and lower
				// versions go straight to the form fallback.
				var useVistaUI = System.Environment.OSVersion.Version.Major >= 6;
				if (useVistaUI)
				{
					try
					{
						using (var td = new C1TaskDialog())
						{
							td.WindowTitle = title;
							td.AllowCancel = true;
							td.CommonButtons = TaskDialogCommonButtons.Close; //need this hack in 2016v2
							td.Content = prompt;
							// Buttons are added in drive order, and buttonDrives holds the drive
							// behind each added button, so a clicked button's index is used there.
							var buttonDrives = new List<DriveInfo>();
							for (int i = 0; i < drives.Count; i++)
							{
								try
								{
									var customButton = new C1.Win.C1Win7Pack.C1CustomButton();
									customButton.Text = string.Format("{0} ({1}) [{2}]",
										drives[i].VolumeLabel, drives[i].Name, drives[i].DriveFormat);
									td.CustomButtons.Add(customButton);
									buttonDrives.Add(drives[i]);
								}
								catch { }
							}
							td.CheckBoxText = checkTitle;
							td.EnableCheckBox = (checkTitle != null);
							td.CheckedByDefault = isChecked;
							// Only a click on a custom button counts as a selection. Closing the
							// dialog leaves result null and isChecked unchanged.
							bool clicked = td.Show(true) == TaskDialogResult.CustomButtonClicked;
							if (clicked)
							{
								// Buttons are matched by reference to find the clicked index,
								// which is then looked up in buttonDrives.
								for (int i = 0; i < td.CustomButtons.Count; i++)
								{
									if (td.ClickedCustomButton == td.CustomButtons[i])
									{
										result = buttonDrives[i];
										break;
									}
								}
								isChecked = td.CheckBoxChecked;
							}
							td.Close();
						}
					}
					catch
					{
                        // If the task dialog fails, the flag is cleared so the form-based picker
                        // below is shown instead.
                        useVistaUI = false;
					}
				}

				// The fallback form runs only when the task dialog is not used or has failed. A
				// cancel inside a working task dialog leaves useVistaUI true and returns null
				// without showing the form.
				if (result == null && (!useVistaUI))
				{
					using (var drivesForm = new RemovableDiskSelectorForm())
					{
						// The selector receives [drives, isChecked, title, prompt, checkTitle] and
						// returns [selected DriveInfo, checkbox state].
						drivesForm.SetData(new object[] { drives, isChecked, title, prompt, checkTitle });
						if (drivesForm.SelectDataUI(parent))
						{
							var data = drivesForm.GetData() as object[];
							result = data[0] as DriveInfo;
							isChecked = (bool)data[1];
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Copies sourceFiles[i] to targetFiles[i] using the shell copy with all dialogs shown. The
		/// first cancel or error stops the loop, and the method returns the number of files copied
		/// before that point. For example, with five pairs and a cancel on the third, it returns 2.
		/// </summary>
		public static int CopyFile(List<string> sourceFiles, List<string> targetFiles, 
			string cancelMessage = null, IWin32Window parent = null)
		{
			int totalCopied = 0;
			for (int i = 0; i < sourceFiles.Count; i++)
			{
				try
				{
					Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(sourceFiles[i], targetFiles[i],
						Microsoft.VisualBasic.FileIO.UIOption.AllDialogs,
						Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
					totalCopied++;
				}
				catch (OperationCanceledException)
				{
					Host.MainWindow.Activate();
					if (!string.IsNullOrEmpty(cancelMessage))
					{
						GeneralUtility.ShowWarning(parent, cancelMessage);
					}
					break;
				}
				catch (Exception ex)
				{
					Host.MainWindow.Activate();
					GeneralUtility.ShowError(parent, ThisUtils.GetResourceString("UIFACTORY_ERROR_COPYFILE",
						sourceFiles[i], targetFiles[i], ex.Message));
					break;
				}
			}
			// The main window is activated after a cancel, after an error and at the normal end,
			// so it is in front when the method returns.
			Host.MainWindow.Activate();
			return totalCopied;
		}

		/// <summary>
		/// When overwritePrompt is set, it asks once before copying if any target already exists,
		/// and a No returns 0 before any file is copied. The files are then copied without UI, and
		/// the loop stops at the first error.
		/// </summary>
		public static int CopyFileNoUI(List<string> sourceFiles, List<string> targetFiles,
			bool overwritePrompt, IWin32Window parent = null)
		{
			if (overwritePrompt)
			{
				int fileCount = 0;
				StringBuilder sb = new StringBuilder();
				foreach (string ss in targetFiles)
				{
					if (File.Exists(ss))
					{
						fileCount++;
						// At most 20 names are listed, and "... ..." is added once when the 21st
						// existing file is found. With 25 existing targets the message shows a
						// count of 25, 20 names and the marker.
						if (fileCount <= 20)
						{
							if (sb.Length > 0) sb.Append("\n");
							sb.Append(FileIOUtility.GetFileNameFromFullPath(ss));
						}
						if (fileCount == 21)
						{
							sb.Append("\n... ...");
						}
					}
				}
				// An empty list means no target exists, so no prompt is shown.
				if (sb.Length > 0)
				{
					string msg = ThisUtils.GetResourceString("UIFACTORY_WARNING_COPYFILE_OVERWRITE",
						fileCount, sb.ToString());
					if (!GeneralUtility.YesToPrompt(parent, msg, true)) return 0;
				}
			}

			int totalCopied = 0;
			for (int i = 0; i < sourceFiles.Count; i++)
			{
				try
				{
					FileIOUtility.SafeCopyFile(sourceFiles[i], targetFiles[i]);
					totalCopied++;
				}
				catch (Exception ex)
				{
					GeneralUtility.ShowError(parent, ThisUtils.GetResourceString("UIFACTORY_ERROR_COPYFILE",
						sourceFiles[i], targetFiles[i], ex.Message));
					break;
				}
			}
			return totalCopied;
		}

		//! Generate Random Code Normal UI

		public static string GenerateRandomCodeUI(IWin32Window parent, string lastFilename)
		{
			// Returns the form's result after OK and null after a cancel. The "User.RandomCode"
			// section is saved only on OK, and it is created first if it was not stored yet.
			string result = null;
			using (var form = new DBRandomCodeForm())
			{
				var setting = Host.Settings.GetSection("User.RandomCode");
				form.SetData(lastFilename, setting);

				if (form.ShowDialog(parent) == DialogResult.OK)
				{
					if (setting == null)
					{
						setting = new PropertyList();
						setting.Id = "User.RandomCode"; //must
					}
					result = form.GetData(setting);
					Host.Settings.SetSection(setting);
				}
				form.Close();
			}
			return result;
		}
		#endregion


		#region ------------------------ Process Monitor --------------------------
		/// <summary>
		/// Shows the monitor form modally with the worker and argument, then reads the form's
		/// completion result. The form is closed and disposed before the result is returned.
		/// </summary>
		public static RunWorkerCompletedEventArgs SimpleProcessMonitorUI(IWin32Window parent,
			float fontSize, string title, string description, BackgroundWorker worker, object argument)
		{
			var form = new SimpleJobMonitorWithCancelForm();
			form.Initialize(fontSize, title, description, worker, argument);
			form.ShowDialog(parent);
			RunWorkerCompletedEventArgs result = form.GetResult();
			form.Close();
			form.Dispose();
			return result;
		}
		#endregion

		#region ------------------------ Email Functions --------------------------

		public static void PrepareAndSendEmail_OrionHelper(IWin32Window parent, string subject,
			string body, string emailTo, string[] files)
		{
			// Writes the message fields to a temporary XML property list for the helper app. Files
			// are stored as File1 to FileN with a FileCount entry, so two files give FileCount=2,
			// File1 and File2.
			var plist = new PropertyList();
			plist.SetProperty("Subject", subject);
			plist.SetProperty("Body", body);
			plist.SetProperty("To", emailTo);
			if (files != null && files.Length > 0)
			{
          plist.SetProperty("FileCount", files.Length);
				for (int i = 1; i <= files.Length; i++)
				{
				    plist.SetProperty("File" + i, files[i - 1]);
				}
			}
			string filename = Host.GetTempFilename();
			plist.SaveXmlFile(filename);
			// Only the file name of the temp file is passed after "-email", not its folder.
			string arg = "-email " + FileIOUtility.GetFileNameFromFullPath(filename);
			Host.RunAppHelper_Normal(arg, true);
			// The temp file is deleted as soon as the helper call returns.
			FileIOUtility.TryDeleteFile(filename);
		}

		/// <summary>
		/// Starts from a fixed default path for MSO.DLL and replaces it with the default value of a
		/// registered type-library key, looked up first under HKCR and then under HKCU. If the file
		/// exists, it loads the DLL with LoadLibrary and discards the handle.
		/// </summary>
		private static void LoadOffice2016MSODll()
		{
			string dllFile = @"C:\Program Files (x86)\Microsoft Office\root\vfs\ProgramFilesCommonX86\Microsoft Shared\OFFICE16\MSO.DLL";
			var mso = Registry.ClassesRoot.OpenSubKey("TypeLib\\{2DF8D04C-5BFA-101B-BDE5-00AA0044DE52}\\2.8\\0\\Win32");
			if (mso == null)
			{
				mso = Registry.CurrentUser.OpenSubKey("TypeLib\\{2DF8D04C-5BFA-101B-BDE5-00AA0044DE52}\\2.7\\0\\Win32");
			}
			if (mso != null)
			{
				dllFile = mso.GetValue("") as string;
				mso.Close();
				mso.Dispose();
			}

			if (File.Exists(dllFile))
			{
				// This changes the working directory of the whole process and does not restore it.
				Directory.SetCurrentDirectory(FileIOUtility.GetPathNameFromFullPath(dllFile));
				System.IntPtr loaded = User32Api.LoadLibrary(dllFile);
			}
		}

		public static void PrepareAndSendEmail_MAPI0(IWin32Window parent, string subject, string body, string emailTo, string[] files)
		{
			// Sends through MAPI with no return value. Any error, including a failed send dialog,
			// is shown unless its message is empty.
			MapiMailMessage message = null;
			try
			{
				LoadOffice2016MSODll();
				message = new MapiMailMessage();
				message.Recipients.Add(emailTo, MapiMailMessage.RecipientType.To);
				message.Subject = subject;
				message.Body = body;
				message.Files.AddRange(files);
				if (!message.SendMailDialog())
				{
					throw new Exception(message.ErrorMessage);
				}
			}
			catch (Exception ex)
			{
				if (ex.Message != string.Empty)
				{
					GeneralUtility.ShowError(parent, ex.Message);
				}
			}
		}

		/// <summary>
		/// Outlook is considered only when EmailWithOutlook is set. The mailto shell handler must
		/// point to OUTLOOK.EXE, and a test Outlook COM instance must be created and released. If
		/// any of these checks fails, MAPI is used instead. The method returns the chosen sender's
		/// result.
		/// </summary>
		public static bool PrepareAndSendEmail(IWin32Window parent, string subject,
			string body, string emailTo, string[] files)
		{
			bool outlookAvailable = false;

			if (Host.Settings.EmailWithOutlook)
			{
				using (var defMailHandlerKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("mailto\\shell\\open\\command"))
				{
					if (defMailHandlerKey != null)
					{
						string mailClient = defMailHandlerKey.GetValue("") as string;  //"C:\Program Files (x86)\Microsoft Office\Office14\OUTLOOK.EXE" /c ipm.note /m "%1"
						// A match at index 0 is not counted, which works for handler commands
						// where the path comes before the executable name.
						outlookAvailable = mailClient.IndexOf("\\OUTLOOK.EXE", StringComparison.OrdinalIgnoreCase) > 0;
						defMailHandlerKey.Close();
					}
					else
					{
						// If no mailto handler is registered, the user is warned, outlookAvailable
						// stays false and the MAPI path is used.
						GeneralUtility.ShowWarning(parent, ThisUtils.GetResourceString("EMAIL_ERROR_NOCLIENTFOUND"));
					}
				}

				if (outlookAvailable)
				{
					try
					{
						var app = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(
							Type.GetTypeFromCLSID(new Guid(@"0006F03A-0000-0000-C000-000000000046")));
						if (app != null)
						{
							//just test if outlook instance can be created OK
							System.Runtime.InteropServices.Marshal.ReleaseComObject(app);
							app = null;
						}
					}
					catch
					{
						outlookAvailable = false;
					}
				}
			}

			if (outlookAvailable)
				return PrepareAndSendEmail_Outlook(parent, subject, body, emailTo, files);
			else
				return PrepareAndSendEmail_MAPI(parent, subject, body, emailTo, files);
		}

		/// <summary>
		/// Returns true only when the MAPI send dialog reports success. A failure is turned into an
		/// exception carrying the MAPI ErrorMessage. The catch block then shows the error, lists
		/// the files to send by hand with the service address, and opens Explorer with the first
		/// file selected if it exists.
		/// </summary>
		public static bool PrepareAndSendEmail_MAPI(IWin32Window parent, string subject,
			string body, string emailTo, string[] files)
		{
			try
			{
                LoadOffice2016MSODll();

                MapiMailMessage mapi = new MapiMailMessage();
                mapi.Recipients.Add(emailTo, MapiMailMessage.RecipientType.To);

                foreach (string file in files)
                {
                    mapi.Files.Add(file);
                }
                mapi.Subject = subject;
                mapi.Body = body;
                if (!mapi.SendMailDialog()) throw new Exception(mapi.ErrorMessage);
                return true;
			}
			catch (Exception ex)
			{
				if (!string.IsNullOrEmpty(ex.Message))
				{
					StringBuilder msg = new StringBuilder();
					msg.Append("Failed to create email - " + ex.Message);
					if (files.Length > 0)
					{
                        msg.Append(string.Format("\n\nPlease manually send the following file(s) to {0} or other email address you want:\n", Host.Settings.ServiceEmailAddress));
						foreach (string file in files)
						{
							msg.Append("\n" + file);
						}
						if (File.Exists(files[0]))
						{
							string args = string.Format("/select,\"{0}\"", files[0]);
							System.Diagnostics.Process.Start("explorer.exe", args);
						}
					}
					GeneralUtility.ShowError(parent, msg.ToString());
				}
			}
			return false;
		}

		/// <summary>
		/// The first block only obtains Outlook and its MAPI namespace. If it fails, MAPI is tried,
		/// but false is returned whatever MAPI does. True is returned only after the mail window
		/// has been displayed.
		/// </summary>
		public static bool PrepareAndSendEmail_Outlook(IWin32Window parent, string subject,
			string body, string emailTo, string[] files)
		{
			Microsoft.Office.Interop.Outlook.Application outlookApp = null;
			Microsoft.Office.Interop.Outlook.NameSpace nSpace = null;
			Microsoft.Office.Interop.Outlook.MailItem mail = null;
			try
			{
				outlookApp = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(
					Type.GetTypeFromCLSID(new Guid(@"0006F03A-0000-0000-C000-000000000046")));
				if (outlookApp == null) throw new Exception("Outlook.application not available.");
				nSpace = outlookApp.GetNamespace("MAPI");
				if (nSpace == null) throw new Exception("Outlook MAPI namespace not available.");
			}
			catch
			{
				//outlook failed, attempt to use MAPI
				PrepareAndSendEmail_MAPI(parent, subject, body, emailTo, files);
				return false;
			}
			try
			{
				mail = (Microsoft.Office.Interop.Outlook.MailItem)outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
				mail.Subject = subject;
				// A fixed marker text is added to the body after a blank line.
				mail.Body = body + "\r\n\r\n[...outlook...]";

				foreach (string ss in files)
				{
					// Each file is attached by value, and its display name is the file name
					// without its folder.
					mail.Attachments.Add(ss, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue,
					System.Type.Missing, FileIOUtility.GetFileNameFromFullPath(ss));
				}

				mail.Recipients.Add(emailTo);

				var inspector = mail.GetInspector;
				mail.Display(false);
				inspector.WindowState = Microsoft.Office.Interop.Outlook.OlWindowState.olNormalWindow;
				// When the parent is a Form, the mail window is placed 32 pixels right of and
				// below it. A parent at (100, 200) puts the window at (132, 232).
				if (parent is Form)
				{
					Form ff = parent as Form;
					inspector.Left = ff.Location.X + 32;
					inspector.Top = ff.Location.Y + 32;
				}
				inspector.Activate();
			}
			catch (Exception ex)
			{
				if (ex.Message != string.Empty)
				{
					GeneralUtility.ShowError(parent, ex.Message);
				}
				return false;
			}
			finally
			{
				// The COM objects are released in reverse order of creation, and the forced
				// collection then finalizes any wrappers that are still held.
				if (mail != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(mail);
				if (nSpace != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(nSpace);
				if (outlookApp != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookApp);
				mail = null;
				nSpace = null;
				outlookApp = null;
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			return true;
		}

		/// <summary>
		/// Sends directly through a fixed SMTP host on port 587 with SSL. The configured
		/// SmtpEmailAccount is both the sender and the login user, and SmtpEmailPassword is the
		/// password. Errors are shown, not thrown.
		/// </summary>
		public static void PrepareAndSendEmail_SmtpServer(IWin32Window parent, string subject,
			string body, string emailTo, string[] files)
		{
			MailMessage mail = null;
			try
			{
				string bootstrapEmailAccount = Host.Settings.GetOption(AppSettings.SECTIONNAME_GENERAL, "SmtpEmailAccount", string.Empty);
				mail = new MailMessage(bootstrapEmailAccount, emailTo, subject, body);
				foreach (string att in files)
				{
					Attachment data = new Attachment(att);
					mail.Attachments.Add(data);
				}
				SmtpClient smtp = new SmtpClient("smtp.gmail.com", 587);
				smtp.Credentials = new NetworkCredential(bootstrapEmailAccount, Host.Settings.GetOption(AppSettings.SECTIONNAME_GENERAL, "SmtpEmailPassword", string.Empty));
				smtp.EnableSsl = true;
				smtp.Send(mail);
			}
			catch (Exception ex)
			{
				if (ex.Message != string.Empty)
				{
					GeneralUtility.ShowError(parent, ex.Message);
				}
			}
			finally
			{
				if (mail != null)
				{
					// Disposing each attachment before the message releases the files they opened.
					foreach (Attachment att in mail.Attachments)
					{
						att.Dispose();
					}
					mail.Attachments.Clear();
					mail.Dispose();
				}
			}
		}
		#endregion

		#region ------------------------ Administration --------------------------
		//create operator mode recovery usb drive
		public static void CreateRecoveryUSBStick_OperatorMode(IWin32Window parent)
		{
			// The drive picker is shown with no checkbox and accepts any format. A null or empty
			// result means the user cancelled.
			string title = ThisUtils.GetResourceString("UIFACTORY_TITLE_CREATERECOVERY");
			bool bchecked = false;
			string drive = SelectUSBDrive(parent, title, null, false, ref bchecked);
			if (!string.IsNullOrEmpty(drive))
			{
				try
				{
					// This makes a path like "E:\NorleRio\RESET_OPERATOR_MODE.FLG". The folder is
					// created first because CreateText does not create folders.
					string resetFlagFile = FileIOUtility.NormalizeFolderName(drive) +
						"NorleRio\\RESET_OPERATOR_MODE.FLG";
					FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(resetFlagFile));
					using (StreamWriter sw = File.CreateText(resetFlagFile))
					{
						// The flag file holds only one comment line.
						sw.WriteLine("; Operator Mode Recovery Package");
						sw.Close();
					}
					GeneralUtility.ShowInformation(parent, ThisUtils.GetResourceString("UIFACTORY_INFO_CREATERECOVERYOK"));
				}
				catch (Exception ex)
				{
					GeneralUtility.ShowError(parent, ex.Message);
				}
			}
		}
		#endregion

		#region ------------------------ General --------------------------
        /// <summary>
        /// Replaces the current selection with the embed text. For the special token, the two "?"
        /// characters are then selected so that typing replaces them. The token is six characters
        /// long, so after inserting at position p the caret is at p+6. Moving back 3 gives p+3, the
        /// first "?", and a length of 2 covers "??".
        /// </summary>
        public static void UpdateTextBoxAfterEmbedding(TextBox dataTextBox, EmbedElementItem embedElement)
        {

            dataTextBox.SelectedText = embedElement.DataToEmbed;
            if (embedElement.DataToEmbed == "\\#x??;")
            {
                dataTextBox.SelectionStart -= 3;
                dataTextBox.SelectionLength = 2;
            }
            dataTextBox.Focus();
        }
		/// <summary>
		/// Passes the name and arguments unchanged to ThisUtils.GetResourceString.
		/// </summary>
		public static string GetResourceString(string name, params object[] args)
		{
			return ThisUtils.GetResourceString(name, args);
		}

		/// <summary>
		/// Passes the name unchanged to ThisUtils.GetResourceImage.
		/// </summary>
		public static Image GetResourceImage(string name)
		{
			return ThisUtils.GetResourceImage(name);
		}
		#endregion
	}
}

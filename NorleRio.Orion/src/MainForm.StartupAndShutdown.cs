/*
 * Handles the main form's startup and shutdown. When the form is first shown, it restores the
 * saved window placement and checks the license. It then offers any downloaded update and asks to
 * register unregistered printers. Next it starts the requested servers, logs the user in when
 * security mode is on, and opens message files from the command line and the IPC queue. After that
 * it runs the first-time setup wizard or operator mode, and finally starts a background refresh of
 * printer status. On closing, FormClosing asks about modified documents and releases printers and
 * handlers, and FormClosed saves settings and launches a chosen update installer. The shared
 * _formLoadedOK flag gates both paths, and SafeAppExit clears it so an early exit skips the
 * disconnect and settings save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {

        /// <summary>
        /// Opens every existing file in the list whose extension matches the storage agent's
        /// message extension, ignoring case, by loading it into the print node panel. An existing
        /// file with any other extension is skipped without a message. A missing path shows its own
        /// error dialog, so three missing files give three dialogs. A null or empty list does
        /// nothing.
        /// </summary>
        private void OpenMessageFiles(List<string> files)
        {
            if (files == null || files.Count == 0)
                return;

            // Calls from another thread are re-queued onto the UI thread with BeginInvoke, which
            // returns at once. The caller therefore does not wait for the files to open.
            if (this.InvokeRequired)
            {
                OpenMessageFileDelegate dlg = new OpenMessageFileDelegate(OpenMessageFiles);
                this.BeginInvoke(dlg, new object[] { files });
                return;
            }

            // A minimized window is restored first so the loaded documents and any error dialogs
            // are visible.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }

            string messageExt = PrintNodeManager.StorageAgent.GetMessageExtensionName();
            string errorMsg;
            foreach (string file in files)
            {
                if (!String.IsNullOrEmpty(file))
                {
                    if (File.Exists(file))
                    {
                        Host.LogRunningStatus("Opening Message File - " + file,
                                              true);
                        if (messageExt
                                 .Equals(FileIOUtility.GetFileExtensionName(file),
                                         StringComparison.OrdinalIgnoreCase))
                        {
                            this._printNodePanel.LoadMessageFile(file);
                        }
                    }
                    else
                    {
                        errorMsg = ThisUtils.GetResourceString("ORION_ERROR_FILENOTFOUND", file);
                        GeneralUtility.ShowError(this, errorMsg);
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // Only file drops are handled; the Host helper turns the dropped data into a path
            // list, and it is given the message extension. Activate brings this form to the front
            // after the drop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                List<string> files =
                    Host.GetFilesListFromFileDropData(e.Data, true,
                                                      PrintNodeManager.StorageAgent
                                                                      .GetMessageExtensionName());
                OpenMessageFiles(files);
                this.Activate();
            }
        }

        //--------------------------------------------------------------------------------

        private bool InitializeLicenseDll()
        {
            // Returns false only when license initialization throws and the user then answers no
            // to the warning prompt. Answering yes lets startup continue even though
            // initialization failed. The exception message and stack trace go to the forced log.
            try
            {
                NLSV10LicenseHelper.Initialize(Host.LogFolder,
                                               Host.BinFolder);
            }
            catch (Exception ex)
            {
                Host.ForceLogRunningStatus(
                                           "License lib initialize failed - The .lic file could be invalid - " +
                                           ex.Message + ex.StackTrace, true);
                string msgText =
                    ThisUtils.GetResourceString("ORION_WARNING_LICENSEFAILURE",
                                                ex.Message);
                if (!GeneralUtility.YesToPrompt(this, msgText))
                {
                    return false;
                }
            }
            return true;
        }

        //--------------------------------------------------------------------------------

        private bool CheckLicense()
        {
            // When Host.SkipLicenseCheck is true, InitializeLicenseDll is not called. The status
            // is still refreshed and the title updated without error dialogs, and the method
            // returns true whatever that update returns.
            if (Host.SkipLicenseCheck())
            {
                NLSV10LicenseHelper.CheckLicenseStatus();
                this.UpdateLicenseStatus(NLSV10LicenseHelper.LicenseData, false);
                return true;
            }

            if (!this.InitializeLicenseDll())
                return false;

            NLSV10LicenseHelper.CheckLicenseStatus();

            // Corrupted license data does not end startup by itself; startup stops only if the
            // user declines the prompt.
            if (!NLSV10LicenseHelper.LicenseData.IsLicenseDataValid())
            {
                string fmt = "ORION_ERROR_LICENSEDATACORRUPTED";
                string msg =
                    ThisUtils.GetResourceString(fmt,
                                                Host.ReBrandHelperInstance
                                                    .GetCompanyNameWithEnglish());

                if (!GeneralUtility.YesToPrompt(this,
                                                ThisUtils.GetResourceString(
                                                                            "ORION_WARNING_LICENSEFAILURE",
                                                                            msg)))
                {
                    return false;
                }
            }
            else
            {
                // Valid data that allows at least one printer is capped to one printer while
                // Host.LicenseData is empty. For example, SupportedPrinters 5 with an empty
                // Host.LicenseData becomes 1.
                if (NLSV10LicenseHelper.LicenseData.SupportedPrinters > 0)
                {
                    if (Host.LicenseData == string.Empty)
                    {
                        NLSV10LicenseHelper.LicenseData.SupportedPrinters = 1;
                    }
                }
            }

            // Host.LicenseData is captured here so it can be written back if online activation
            // fails.
            string oldLicenseData = Host.LicenseData;
            string oldLicenseNumber = NLSV10LicenseHelper.LicenseData.LicenseNumber;

            // Online activation is tried only when a license number exists and the license's Orion
            // version has major number 0. On failure, the error shows the exception text when
            // there is one, Host.LicenseData is restored, and startup continues.
            if (!string.IsNullOrEmpty(oldLicenseNumber) && NLSV10LicenseHelper.LicenseData.OrionVersion.Major == 0)
            {
                Exception ex2;
                if (!NLSV10LicenseHelper.InternetActivateLicense(oldLicenseNumber, out ex2))
                {
                    string message = string.Format("Failed to update Orion license - {0}.\r\n\r\n{1}Please contact {2} for support."
                                                   , oldLicenseNumber
                                                   , ex2 != null ? ex2.Message + "\r\n\r\n" : string.Empty
                                                   , Host.ReBrandHelperInstance.GetCompanyName());

                    GeneralUtility.ShowError(this, message);

                    Host.LicenseData = oldLicenseData;
                }
            }

            // The overall result comes from UpdateLicenseStatus, this time with error dialogs
            // allowed.
            return this.UpdateLicenseStatus(NLSV10LicenseHelper.LicenseData, true);
        }

        private bool UpdateLicenseStatus(LicenseData licenseData, bool showError)
        {
            Version version =
                GeneralUtility.ConvertVersionStringToNumbers(Application.ProductVersion);
            string version2 = version.ToString(4);
            if (Host.Is64Bit)
                version2 = "(64-bit) " + version2;
            string text = string.Empty;

            // The title format depends on license status and printer count. FullTrial uses the
            // trial title whatever the count. Otherwise a count of 0 uses the trial title, a
            // positive count uses the normal title, and a negative count uses the trial title
            // after an optional invalid-installation error.
            int supportedPrinters = licenseData.SupportedPrinters;
            string fmt;
            if (licenseData.LicenseStatus == LicenseStatusEnum.FullTrial)
            {
                fmt = "ORION_TITLE_TRIAL";
                text = ThisUtils.GetResourceString(fmt, version2,
                                                   Host.ReBrandHelperInstance.
                                                        CompanyNameInEnglish);
            }
            else
            {
                if (supportedPrinters == 0)
                {
                    fmt = "ORION_TITLE_TRIAL";
                    text = ThisUtils.GetResourceString(fmt, version2,
                                                       Host.ReBrandHelperInstance
                                                           .CompanyNameInEnglish);
                }
                else if (supportedPrinters > 0)
                {
                    fmt = "ORION_TITLE";
                    text = ThisUtils.GetResourceString(fmt, version2,
                                                       Host.ReBrandHelperInstance
                                                           .CompanyNameInEnglish);
                }
                //-- invalid license data
                else
                {
                    // Resetting the local count to 0 makes the final check pass for a negative
                    // count outside FullTrial. The result is therefore false only for a FullTrial
                    // license whose SupportedPrinters is negative.
                    supportedPrinters = 0;
                    if (showError)
                    {
                        GeneralUtility.ShowError(this,
                                                 ThisUtils.GetResourceString(
                                                                             "ORION_ERROR_INVALID_INSTALLATION"));
                    }

                    fmt = "ORION_TITLE_TRIAL";
                    text = ThisUtils.GetResourceString(fmt, version2,
                                                       Host.ReBrandHelperInstance
                                                           .CompanyNameInEnglish);
                }
            }
            // A demo license appends the demo suffix after whichever title was chosen.
            if (licenseData.IsDemoLicense())
                text = text + " " +
                       ThisUtils.GetResourceString("ORION_TITLE_DEMOLICENSE");
            this.Text = text;

            return supportedPrinters >= 0;
        }

        private void NLSLicenseHelper_LicenseStatusChanged(object sender, NLSLicenseStatusChangeArgs e)
        {
            // Status changes raised later only refresh the title, without error dialogs.
            this.UpdateLicenseStatus(e.LicenseData, false);
        }

        //--------------------------------------------------------------------------------

        private void SafeAppExit()
        {
            // Clearing _formLoadedOK before Close makes FormClosing skip the modified-document
            // prompt and printer disconnect. It also makes FormClosed skip saving settings.
            this._formLoadedOK = false;
            this.Close();
        }

        //--------------------------------------------------------------------------------

        private bool PromptToCreateFirstPrintNodeAndPrinter()
        {
            // Returns true when there are still no printers at the end; the Shown handler then
            // does not start operator mode. With the default storage location, the method stops
            // early if any printer exists, and the wizard opens only when there are no print nodes
            // and no printers. With any other location, it stops early if any print node exists,
            // and otherwise always opens the wizard.
            if (this._host.IsDefaultPrintNodeStorageLocation())
            {
                if (Host.PrinterManagerInstance.Printers.Count > 0)
                    return false;

                if (Host.PrintNodeManagerInstance.PrintNodes.Count == 0 &&
                    Host.PrinterManagerInstance.Printers.Count == 0)
                {
                    this._printNodePanel.AddPrintNodeWizardMode(null);
                }
            }
            else
            {
                if (Host.PrintNodeManagerInstance.PrintNodes.Count > 0)
                    return false;
                this._printNodePanel.AddPrintNodeWizardMode(null);
            }

            PrintNodeModel printNode = null;
            SubstrateModel substrate = null;
            // Picks the first print node that already has a substrate. If none has one, it selects
            // the first node and asks the panel to add a substrate, which may still leave the node
            // without one.
            if (Host.PrintNodeManagerInstance.PrintNodes.Count > 0)
            {
                foreach (PrintNodeModel pn in Host.PrintNodeManagerInstance
                                                  .PrintNodes)
                {
                    if (pn.Substrates.Count > 0)
                    {
                        printNode = pn;
                        substrate = pn.Substrates[0];
                        break;
                    }
                }

                if (substrate == null)
                {
                    printNode = Host.PrintNodeManagerInstance.PrintNodes[0];

                    this._printNodePanel.SetCurrentPrintNode(printNode.Id);
                    this._printNodePanel.AddSubstrate();

                    if (printNode.Substrates.Count > 0)
                    {
                        substrate = printNode.Substrates[0];
                    }
                }
            }

            // A printer is added only when a substrate was found or created and no printer exists
            // yet. The panel's current substrate is set first so the new printer goes under it.
            if (substrate != null && Host.PrinterManagerInstance.Printers.Count == 0)
            {
                this._printNodePanel.SetCurrentSubstrate(printNode.Id, substrate);
                this._printNodePanel.AddPrinter();
            }

            // The printer count is read again here because the wizard and dialogs above may or may
            // not have added one.
            return Host.PrinterManagerInstance.Printers.Count == 0;
        }

        private void CheckCommandLineForOpenFiles()
        {
            // Index 0 of the command-line arguments is the executable path, so the loop starts at
            // 1.
            string[] commandLineArgs = Environment.GetCommandLineArgs();
            //-- Open multiple files
            if (commandLineArgs.Length >= 1 || this._ipcFileToOpen.Count > 0)
            {
                List<string> files = new List<string>();
                string extension = Host.PrintNodeStorageAgentInstance.GetMessageExtensionName();
                for (int i = 1; i < commandLineArgs.Length; i++)
                {
                    string file = commandLineArgs[i];
                    // Arguments starting with "/" are switches and are skipped. A message file may
                    // end with the extension or with the extension followed by a closing quote.
                    // When an argument is wrapped in double quotes, its first and last characters
                    // are removed and the rest is trimmed.
                    if (!file.StartsWith("/") &&
                        (file.EndsWith(extension, StringComparison.OrdinalIgnoreCase) ||
                         file.EndsWith(extension + "\"", StringComparison.OrdinalIgnoreCase)))
                    {
                        if (file.StartsWith("\"") && file.EndsWith("\""))
                        {
                            files.Add(file.Substring(1, file.Length - 2).Trim());
                        }
                        else
                        {
                            files.Add(file);
                        }
                    }
                }
                // Files queued through IPC are appended after the command-line files and opened in
                // the same pass.
                IList<string> queuedFiles = this.GetQueuedIPCFiles();

                if (queuedFiles != null && queuedFiles.Count > 0)
                {
                    files.AddRange(queuedFiles);
                }

                this.OpenMessageFiles(files);
            }
        }

        private void CheckCommandLineForUserOptions()
        {
            string[] commandLineArgs = Environment.GetCommandLineArgs();

            // Each "/o:" argument is handled in turn, with its three-character prefix removed, so
            // several of them can override different options.
            for (int i = 1; i < commandLineArgs.Length; i++)
            {
                string arg = commandLineArgs[i];

                if (arg.StartsWith("/o:", StringComparison.OrdinalIgnoreCase))
                {
                    OverrideUserOptions(arg.Substring(3));
                }
            }
        }

        /// <summary>
        /// Expects "name=value" pairs separated by semicolons. For example, "A=1;B=2" gives the
        /// entries "A=1" and "B=2". An entry with no '=' or with '=' as its first character is
        /// skipped, and names and values are trimmed.
        /// </summary>
        private void OverrideUserOptions(string optionsToOverride)
        {
            if (string.IsNullOrWhiteSpace(optionsToOverride))
            {
                return;
            }

            char[] separators = new[] { ';' }; //-- options are separated with ";"
            string[] opList = optionsToOverride.Split(separators, StringSplitOptions.RemoveEmptyEntries);

            int seperatorPosition;
            string name;
            string value;
            PropertyList userOptionGeneralSection = Host.Settings.GetSection("User.General");

            foreach (string op in opList)
            {
                seperatorPosition = op.IndexOf('=');

                if (seperatorPosition > 0)
                {
                    name = op.Substring(0, seperatorPosition).Trim();
                    value = op.Substring(seperatorPosition + 1).Trim();

                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        // Only a value that differs from the current setting is applied; the
                        // comparison is case-sensitive, and a missing setting counts as empty. The
                        // value in force before the change is recorded in _overridenUserOptions so
                        // it can be put back before settings are saved.
                        if (!value.Equals(userOptionGeneralSection.GetProperty(name, string.Empty)))
                        {
                            _overridenUserOptions.SetProperty(name, userOptionGeneralSection.GetProperty(name));
                            userOptionGeneralSection.SetProperty(name, value);
                        }
                    }
                }
            }
        }

        private void RestoreOverridenUserOptions()
        {
            // Passes the recorded pre-override values to the User.General section's Update.
            // SaveAppSettings calls this before Host.SaveAppSettings, so command-line overrides
            // are not saved.
            if (this._overridenUserOptions.Properties.Count > 0)
            {
                PropertyList userOptionGeneralSection = Host.Settings.GetSection("User.General");

                userOptionGeneralSection.Update(this._overridenUserOptions);
            }
        }

        //--------------------------------------------------------------------------------

        private bool CheckAndRunUpdateInstaller()
        {
            // Returns true only when the user picked an update whose local file exists. The Shown
            // handler then exits, and FormClosed starts that installer through
            // Host.DownloadedUpdateFile.
            bool downloadedUpdateAvailable = false;
            string[] commandLineArgs = Environment.GetCommandLineArgs();
            string updateParam = string.Empty;
            foreach (string arg in commandLineArgs)
            {
                //-- Started with "-UPDATE=", to specify the update installed
                if (arg.StartsWith("-UPDATE=", StringComparison.OrdinalIgnoreCase))
                {
                    // The first "-UPDATE=" argument wins; Substring(8) drops the eight-character
                    // prefix, so "-UPDATE=3.1" gives "3.1".
                    updateParam = arg.Substring(8).Trim();
                    break;
                }
            }

            string msg = string.Empty;
            if (updateParam != string.Empty)
            {
                msg = ThisUtils.GetResourceString("ORION_INFO_UPDATEDTOVERSION", updateParam);
                GeneralUtility.ShowInformation(this, msg, ThisUtils.GetResourceString("ORION_TITLE_UPDATEINSTALLED"));
                List<ProductItemUpdateDataModel> updates = SelectOrionUpdateForm.GetAvailableUpdates(true, "0.0.0.0");

                foreach (ProductItemUpdateDataModel item in updates)
                {
                    string fileSubFolder = FileIOUtility.GetPathNameFromFullPath(item.LocalFilename);
                    FileIOUtility.DeleteFolder(fileSubFolder);
                }

                return false;
            }

            string downloaded = string.Empty;
            List<ProductItemUpdateDataModel> availableUpdates = SelectOrionUpdateForm.GetAvailableUpdates(Host.Settings.ShowTestVersion, Application.ProductVersion);

            // With more than one update, the user chooses one in a dialog. With exactly one, a
            // yes/no prompt shows its description and version. With none, nothing is selected.
            if (availableUpdates.Count > 1)
            {
                using (SelectOrionUpdateForm dlg = new SelectOrionUpdateForm())
                {
                    dlg.SetData(availableUpdates);

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        downloaded = dlg.GetData();
                    }

                    dlg.Close();
                }
            }
            else if (availableUpdates.Count == 1)
            {
                msg = string.Format("{0}\n\n{1} v{2}", ThisUtils.GetResourceString("ORION_PROMPT_UPDATEDNOW"), availableUpdates[0].Description, availableUpdates[0].Version);

                if (GeneralUtility.YesToPrompt(this, msg, false, ThisUtils.GetResourceString("ORION_TITLE_UPDATEAVAILABLE")))
                {
                    downloaded = availableUpdates[0].LocalFilename;
                }
            }


            // A selection whose file no longer exists is treated as no selection.
            // Host.DownloadedUpdateFile is then set to empty, which FormClosed checks before
            // launching anything.
            if (downloaded != string.Empty && File.Exists(downloaded))
            {
                downloadedUpdateAvailable = true;
            }
            else
            {
                downloaded = string.Empty;
            }

            Host.DownloadedUpdateFile = downloaded;
            return downloadedUpdateAvailable;
        }

        //--------------------------------------------------------------------------------

        private void CheckUnregisterPrinters()
        {
            List<PrinterModel> unregisteredPrinters = this._host.UnregisteredPrinters;
            if (unregisteredPrinters != null && unregisteredPrinters.Count > 0)
            {
                bool callRegister = false;
                string msg;
                // Builds one "* name" line per printer, each ending in CRLF.
                StringBuilder printersString = new StringBuilder();
                foreach (PrinterModel pna in unregisteredPrinters)
                {
                    printersString.Append(string.Format("* {0}\r\n", pna.DisplayInfoName));
                }
                // The last two characters, the trailing CRLF, are removed. This is safe because
                // the list holds at least one printer here.
                printersString.Remove(printersString.Length - 2, 2);

                // A singular or plural prompt is chosen by printer count, and registration runs
                // only on a yes answer.
                if (unregisteredPrinters.Count > 1)
                    msg = ThisUtils.GetResourceString("ORION_PROMPT_REGISTERPRINTERS", printersString.ToString());
                else
                    msg = ThisUtils.GetResourceString("ORION_PROMPT_REGISTERPRINTER", printersString.ToString());

                callRegister = GeneralUtility.YesToPrompt(this, msg, false);
                if (callRegister)
                {
                    this._printerConnectionPanel
                        .RegisterPrinters(unregisteredPrinters);
                }
            }
        }

        //--------------------------------------------------------------------------------

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Startup steps run in a fixed order. Placement and license come first, then the
            // update check, printer registration, servers, login, files, wizard or operator mode,
            // update check and printer status. An early exit at the license or update step ends
            // the handler through SafeAppExit.
            if (this._formLoadedOK)
            {
                Host.LogRunningStatus("Showing Mainform...", true);
                Point locFirstTime = Host.Settings.LastLocation;
                Size sizeFirstTime = Host.Settings.LastSize;
                // The window is maximized when the saved location is not inside the bounds of its
                // screen or the saved size is not positive. SaveAppSettings stores the size
                // (-1,-1) when the window was not Normal, so such a session reopens maximized.
                if (!Screen.GetBounds(locFirstTime).Contains(locFirstTime) ||
                     sizeFirstTime.Width <= 0 || sizeFirstTime.Height <= 0)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    // Negative coordinates that passed the screen check are clamped to 0 before
                    // use.
                    if (locFirstTime.X < 0)
                        locFirstTime.X = 0;
                    if (locFirstTime.Y < 0)
                        locFirstTime.Y = 0;
                    this.Location = locFirstTime;
                    this.Size = sizeFirstTime;
                    this.WindowState = FormWindowState.Normal;
                }

                this.UpdateRecentDocumentList();

                Host.LogRunningStatus("  CheckLicense...", true);
                if (!this.CheckLicense())
                {
                    this.SafeAppExit();
                    return;
                }

                Host.LogRunningStatus("  CheckAndRunUpdateInstaller...", true);
                // True means an update installer was chosen. The form closes so FormClosed can
                // start the installer after settings are saved.
                if (this.CheckAndRunUpdateInstaller())
                {
                    this.SafeAppExit();
                    return;
                }

                Host.LogRunningStatus("  CheckUnregisterPrinters...", true);
                this.CheckUnregisterPrinters();

                // Focus goes to the print node panel only when it sits at least two levels deep in
                // the control tree. Otherwise the focus-change handler is called directly with
                // null arguments.
                if ((this._printNodePanel as Control).Parent != null &&
                    (this._printNodePanel as Control).Parent.Parent != null)
                    this.ActiveControl = this._printNodePanel as Control;
                else
                    MainForm_FocusedControlChanged(null, null);
                _uiReady = true;

                // The DB message and API servers start from either a command-line flag or a
                // setting. The auto data server starts only from its command-line flag.
                if (Host.CommandLineStartDBMessageServer || Host.Settings.AutoStartDBServer)
                {
                    this.StartDBMessageServer(true);
                }

                if (Host.CommandLineStartAutoDataServer)
                {
                    this.StartAutoDataServer(true);
                }

                if (Host.CommandLineStartAPIServer || Host.Settings.AutoStartAPIServer)
                {
                    this.StartAPIServer(true);
                }

                bool startedOperatorMode = false;

                // In security mode, a false result from UserLogin ends the handler here.
                // Command-line files, the wizard, the update check, printer status and the system
                // time handler are then all skipped. The login also reports whether it started
                // operator mode.
                if (UserManager.SecurityModeEnabled &&
                    !this.UserLogin(true, out startedOperatorMode))
                {
                    return;
                }

                if (!startedOperatorMode)
                {
                    Host.LogRunningStatus("  Open command line message file...", true);

                    ////-- Open command line message file
                    this.CheckCommandLineForOpenFiles();

                    Host.LogRunningStatus("  Check and Show Create Print Station wizard...", true);

                    ////-- Check and Show Create Print Station wizard
                    if (!this.PromptToCreateFirstPrintNodeAndPrinter())
                    {
                        if (Host.Settings.ShowOperatorModeOnStartup ||
                            Host.CommandLineStartOperatorMode != OperatorModeEnum.Unknown)
                        {
                            Host.LogRunningStatus("  Start Operator Mode...", true);
                            startedOperatorMode = true;
                            this.StartOperatorMode(true);
                        }
                    }
                }

                // The online update check and the background printer status refresh run only
                // outside operator mode.
                if (!startedOperatorMode)
                {
                    if (Host.Settings.CheckUpdatesOnStartup)
                    {
                        Host.LogRunningStatus("  CheckForOnlineUpdates...", true);
                        this._appUpdateChecker.CheckOnlineUpdates(true, true);
                    }

                    //-- Update printer status
                    this.UpdatePrinterConnectionStatus();
                }

                // The system time handler is attached in both operator and normal mode.
                this.AttachSystemTimeChangedHandler();

                Host.LogRunningStatus("Main form shown successfully.", true);
            }
            else
            {
                // _formLoadedOK is false here, so the form closes without running any startup
                // step.
                Host.LogRunningStatus("Main form unexpected closed!", true);
                this.Close();
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Host.LogRunningStatus("Main form is closing...", true);
            bool allowClose = true;

            // Document checks run only after a successful load with at least one MDI tab open.
            // Modified documents cause a prompt unless Host.ExitWithoutPrompt is set. Even after
            // that, SafeClose of the child forms can still refuse, and either refusal sets
            // e.Cancel.
            if (this._formLoadedOK &&
                this.mdiTab.TabCount > 0)
            {
                if (this._mdiContainer.AnyDocumentModified())
                {
                    if (!Host.ExitWithoutPrompt)
                    {
                        string msg = ThisUtils.GetResourceString("ORION_WARNING_EXIT");

                        if (!GeneralUtility.YesToPrompt(this, msg))
                        {
                            Host.LogRunningStatus("User refused to close.", true);
                            allowClose = false;
                        }
                    }
                }

                if (allowClose)
                {
                    if (!this._mdiContainer.SafeClose())
                    {
                        Host.LogRunningStatus("User canceled in closing children form.", true);
                        allowClose = false;
                    }
                }
            }

            if (allowClose)
            {
                Host.LogRunningStatus("  User confirmed on close...", true);
                try
                {
                    // Printers are disconnected only after a successful load. Event handlers are
                    // detached and the host is cleaned up on every allowed close. Exceptions here
                    // are swallowed so closing continues.
                    if (this._formLoadedOK)
                    {
                        Host.LogRunningStatus("  Disconnect all printers...", true);
                        Host.PrinterManagerInstance.DisconnectAll();
                    }

                    this.DetachAllEventHandlers();

                    this._host.Cleanup();
                }
                catch
                {
                }

                try
                {
                    // During Windows shutdown Close is called once more, and any exception from
                    // that call is ignored.
                    if (e.CloseReason == CloseReason.WindowsShutDown)
                    {
                        Host.LogRunningStatus(" One more close for WindowsShutDown...", true);
                        this.Close();
                    }
                }
                catch
                {
                }

                Host.LogRunningStatus("Main form ready to close.", true);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Settings are saved only after a successful load. A save failure is shown to the user
            // but does not stop the close.
            if (this._formLoadedOK)
            {
                try
                {
                    Host.LogRunningStatus("Save application settings...", true);
                    this.SaveAppSettings();
                }
                catch (Exception ex)
                {
                    Host.LogRunningStatus("Failed to save application settings...", true);
                    GeneralUtility.ShowError(this, String.Format("Failed to save application settings.\n\n{0}", ex.Message));
                }
            }

            // Launches the update chosen at startup once settings are saved. The installer gets
            // fixed switches plus the update file's name without extension. When the app had
            // command-line arguments, they are appended inside "/args=[...]". A launch failure
            // only shows its message.
            if (!string.IsNullOrEmpty(Host.DownloadedUpdateFile) &&
                 File.Exists(Host.DownloadedUpdateFile))
            {
                try
                {
                    Host.LogRunningStatus("Start Orion Update process...", true);
                    string currentAppName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(Host.DownloadedUpdateFile);
                    string arg = String.Format(String.Format("/nocancel /sp /silent /Update {0}", currentAppName), new object[0]);

                    string cmdArgs = Host.GetAppCommandLineArgs();

                    if (cmdArgs.Length > 0)
                    {
                        arg += string.Format(" /args=[{0}]", cmdArgs);
                    }

                    Process.Start(Host.DownloadedUpdateFile, arg);
                }
                catch (Exception ex)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }

            Host.LogRunningStatus("Main form Closed OK.", true);
        }

        //--------------------------------------------------------------------------------

        private void UpdatePrinterConnectionStatus()
        {
            // No worker is started when there are no printers. Each call creates a new worker,
            // stores it in _startBackgroundWorker, and starts it.
            if (Host.PrinterManagerInstance.Printers.Count == 0)
                return;

            _startBackgroundWorker = new BackgroundWorker();
            _startBackgroundWorker.DoWork += _startBackgroundWorker_DoWork;
            _startBackgroundWorker.RunWorkerCompleted += _startBackgroundWorker_RunWorkerCompleted;
            _startBackgroundWorker.RunWorkerAsync();
        }

        //--------------------------------------------------------------------------------

        private void _startBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The completed worker is disposed and the field cleared, so a later call starts
            // fresh.
            if (_startBackgroundWorker != null)
            {
                _startBackgroundWorker.Dispose();
                _startBackgroundWorker = null;
            }
        }

        //--------------------------------------------------------------------------------

        private void _startBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread, so the printer count is checked again. Online status is
            // refreshed first, and the clocks are synced afterwards only if AutoSyncPrinterTime is
            // on.
            if (Host.PrinterManagerInstance.Printers.Count > 0)
            {
                Host.PrinterManagerInstance.GetOnlinePrintersList(true);

                if (Host.Settings.AutoSyncPrinterTime)
                {
                    //-- auto sync printer time on startup if the printer is online
                    this.AutoSyncPrinterTime(true);
                }
            }
        }

        //--------------------------------------------------------------------------------

        private void InitializeFormStatusAndControls()
        {
            // Saved settings are restored before the ribbon status updates, which read them. The
            // lines that follow set each ribbon item's visibility from Host.Settings. Chained
            // assignments give several items the same value, and some items are always hidden.
            this.UpdateLanguageSelections();
            this.RestoreAppSettings();

            this.UpdateRibbonStatusForPrintNodeSelectionChange();
            this.UpdateRibbonForHostSettingChanges();
            this.UpdateRibbonStatusForDocumentRelatedItems();
            this.UpdateRibbonStatusForMessageDocumentSelectionChangeWrapper();

            this.ribbonButton_Font_Underline.Visible = Host.Settings.SupportSpecialFontStyles;
            this.ribbonButton_Font_Strikeout.Visible = Host.Settings.SupportSpecialFontStyles;

            this.ribbonButton_App_OpenFile.Visible = this.ribbonButton_File_OpenFile.Visible = this.ribbonButton_Message_OpenFile.Visible = Host.Settings.OpenFileEnabled;

            this.ribbonCheckBox_PrinterOneShotMode.Visible = Host.Settings.OneShotModeEnabled;

            this.ribbonGroup_Tools_Connection.Visible = this.ribbonButton_Connection_Connect.Visible =
            this.ribbonButton_Connection_Disconnect.Visible = Host.Settings.ShowConnectDisconnect;

            this.ribbonButton_Configuration_Apply.Visible = false;
            this.ribbonButton_Tools_UploadFile.Visible = false; //-- disable upload file function button.

            this.ribbonButton_PrinterDatabase.Visible = Host.Settings.DBFieldSupport;
            this.ribbonSplitButton_Datatime_DBFormat.Visible = this.ribbonSplitButton_Datatime_DBOffset.Visible = Host.Settings.DBFieldSupport;
            this.ribbonButton_DBCalcField.Visible = false;
            this.ribbonCheckBox_PrinterPrintWithoutAD.Visible = false;

            this.ribbonButton_Tools_DatabaseServer.Visible = Host.Settings.DBFieldSupport;

            this.ribbonButton_Tools_AutoDataServer.Visible = Host.Settings.ShowAutoDataServer;

            this.ribbonSeparator_Tools_Sep1.Visible = this.ribbonButton_Tools_UpgradePrinters.Visible = Host.Settings.ShowUpgradePrinters;

            this.logoutRibbonButton.Visible = UserManager.SecurityModeEnabled;

            // The maximum allowed auto data record index comes from the settings.
            this.autoDataIndexTextBox.Maximum = Host.Settings.MaximumAutoData; //-- set the maximum data record index number
            this.updateAvailableRibbonButton.Visible = false;
            this.ribbonSeparator_Status_R0.Visible = false;

            this.ribbonButton_Tools_APIServer.Visible = Host.Settings.ShowAPIServer;
            this.ribbonButton_Tools_SquidCheckLog.Visible = Host.Settings.ShowSquidCheckLog;
        }

        //--------------------------------------------------------------------------------

        private void SaveAppSettings()
        {
            // Saves the ribbon state and window placement, restores overridden user options, then
            // saves app settings and the docking layout. Size and location are kept only for a
            // Normal window. For any other state they are replaced by (-1,-1) and (0,0), which
            // MainForm_Shown reads as a request to maximize.
            Host.Settings.QatItemNames = this.mainRibbon.QatItemNames;
            Host.Settings.RibbonMinimized = this.mainRibbon.Minimized;
            Host.Settings.QatBelowRibbon = this.mainRibbon.Qat.BelowRibbon;


            if (this.WindowState == FormWindowState.Normal)
            {
                Host.Settings.LastSize = this.Size;
                Host.Settings.LastLocation = this.Location;
            }
            else
            {
                Host.Settings.LastSize = new Size(-1, -1);
                Host.Settings.LastLocation = new Point(0, 0);
            }

            // This must come before Host.SaveAppSettings so command-line "/o:" values are not
            // saved.
            this.RestoreOverridenUserOptions();

            Host.SaveAppSettings();

            this.SaveDockingLayout(this._host.DockingLayoutFilename);
        }
    }
}

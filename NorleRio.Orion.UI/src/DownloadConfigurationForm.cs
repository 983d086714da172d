/*
 * Runs a modal progress dialog that fetches the configuration file of each printer passed to
 * Initialize and stores it through PrinterManager.StorageAgent. Once the form is shown, a
 * BackgroundWorker walks the printer list off the UI thread. Virtual printers get a copy of their
 * default file, patched with serial number and head count when its name matches
 * Host.ORION_PRINTER_FTP_CONFIG_FILE. Other printers have theirs downloaded over FTP. Progress and
 * messages reach the UI through ReportProgress, with a negative percentage carrying an error text.
 * The form refuses to close until the worker completes, then sets DialogResult and closes through
 * a one-shot timer, after which callers read GetResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public class DownloadConfigurationForm : OrionFormBase
    {
        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label percentLabel;
        private System.Windows.Forms.Timer closeTimer;

        /// <summary>
        /// Disposing the designer container also releases closeTimer, which was created inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadConfigurationForm));
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.statusLabel = new System.Windows.Forms.Label();
            this.percentLabel = new System.Windows.Forms.Label();
            this.closeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.MarqueeAnimationSpeed = 20;
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 25;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // percentLabel
            // 
            resources.ApplyResources(this.percentLabel, "percentLabel");
            this.percentLabel.Name = "percentLabel";
            // 
            // closeTimer
            // 
            this.closeTimer.Interval = 500;
            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
            // 
            // DownloadConfigurationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.percentLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "DownloadConfigurationForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DownloadConfigurationForm_FormClosing);
            this.Shown += new System.EventHandler(this.DownloadConfigurationForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Designer container that owns closeTimer, so the timer is released with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The percent label's designer text, kept as the format string that ProgressChanged fills
        /// with the percentage.
        /// </summary>
        string _progressMonitorPercentMacro;
        /// <summary>
        /// Close gate: FormClosing cancels every close attempt while this is false. It turns true
        /// only when the worker completes or when Shown finds no printer list.
        /// </summary>
        bool _okToClose = false;
        /// <summary>
        /// Printers to process, in order. It is null until an Initialize overload runs, and a null
        /// list makes Shown skip the download.
        /// </summary>
        List<PrinterModel> _printers = null;

        /// <summary>
        /// Because RunWorkerAsync is called from the Shown handler on the UI thread, the worker
        /// raises ProgressChanged and RunWorkerCompleted back on that thread.
        /// </summary>
        private BackgroundWorker _backgroundWorker = null;

        public DownloadConfigurationForm()
        {
            InitializeComponent();

            // The timer stays off until RunWorkerCompleted enables it. Its 500 ms interval is what
            // delays the final close.
            closeTimer.Enabled = false;
            // The designer text is saved as the format string, then the label is blanked until the
            // first progress report.
            _progressMonitorPercentMacro = percentLabel.Text;
            percentLabel.Text = string.Empty;

            _backgroundWorker = new BackgroundWorker();
            // Progress reports carry both percentages and UI text, and cancellation support is
            // needed for the CancelAsync call in FormClosing.
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
            _backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(_backgroundWorker_ProgressChanged);
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// One of the two overloads must run before the form is shown, and each replaces any
        /// earlier list. A single printer becomes a one-item list.
        /// </summary>
        public void Initialize(PrinterModel printer)
        {
            _printers = new List<PrinterModel>();
            _printers.Add(printer);
        }

        /// <summary>
        /// The printers are copied into a new list, so adding to or removing from the caller's list
        /// later does not change the run.
        /// </summary>
        public void Initialize(IList<PrinterModel> printers)
        {
            _printers = new List<PrinterModel>();
            _printers.AddRange(printers);
        }

        /// <summary>
        /// Set only in RunWorkerCompleted from the worker's result. It stays false after a
        /// cancelled run or when no run happened.
        /// </summary>
        bool downloadOK = false;
        public bool GetResult()
        {
            return downloadOK;
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Any result other than OK means nothing should be trusted: Abort when the worker
            // reported failure, Cancel when the user cancelled. Mono closes a modal form as soon as
            // DialogResult is set, so closing is allowed first.
            _okToClose = true;
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // Cancelled is tested before Result is read, because
            // RunWorkerCompletedEventArgs.Result throws when the operation was cancelled.
            if (!e.Cancelled)
            {
                // DoWork assigns a bool to e.Result on both its success and failure paths, so the
                // cast holds here.
                downloadOK = (bool)e.Result;
                this.DialogResult = downloadOK ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Abort;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            // Closing is deferred to closeTimer_Tick, so the final 100 percent or error state
            // stays on screen for half a second.
            closeTimer.Enabled = true;
        }

        /// <summary>
        /// Patches a copied default configuration XML in place. It sets the serial_number and heads
        /// props in the system information section, creating either one when absent. It copies
        /// pretty_name from the network configuration section into printer.PrettyName, which does
        /// not change the file. Any exception returns false, including a missing system information
        /// section, which leaves systemInfoElement null.
        /// </summary>
        private bool UpdateConfigXmlDataWithPrinter(string configXmlFile, PrinterModel printer)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null XmlResolver keeps Load from fetching external DTDs or entities referenced
                // by the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configXmlFile);

                // The paths are relative to the root element, so only its direct section children
                // are searched, and later only direct prop children of that section.
                string xpath = string.Format("./section[@name='{0}']", PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION);
                XmlElement systemInfoElement = xmlDoc.DocumentElement.SelectSingleNode(xpath) as XmlElement;

                // serial number
                xpath = string.Format("./prop[@name='{0}']", "serial_number");
                XmlElement snPropElement = systemInfoElement.SelectSingleNode(xpath) as XmlElement;
                if (snPropElement == null)
                {
                    // create one
                    snPropElement = xmlDoc.CreateElement("prop");
                    snPropElement.SetAttribute("name", "serial_number");
                    systemInfoElement.AppendChild(snPropElement);
                }
                snPropElement.SetAttribute("value", printer.SerialNo);

                // heads
                xpath = string.Format("./prop[@name='{0}']", "heads");
                XmlElement headElement = systemInfoElement.SelectSingleNode(xpath) as XmlElement;
                if (headElement == null)
                {
                    // create one
                    headElement = xmlDoc.CreateElement("prop");
                    headElement.SetAttribute("name", "heads");
                    systemInfoElement.AppendChild(headElement);
                }
                headElement.SetAttribute("value", printer.Heads.ToString());

                // pretty name
                xpath = string.Format("./section[@name='{0}']", PrinterConfigurationModel.NETWORK_CONFIGURATION_SECTION);
                XmlElement nconfigElement = xmlDoc.DocumentElement.SelectSingleNode(xpath) as XmlElement;
                // The network section and its pretty_name prop are optional. Without them,
                // PrettyName keeps its current value.
                if (nconfigElement != null)
                {
                    xpath = string.Format("./prop[@name='{0}']", "pretty_name");
                    XmlElement pretynameElement = nconfigElement.SelectSingleNode(xpath) as XmlElement;
                    if (pretynameElement != null)
                    {
                        printer.PrettyName = pretynameElement.GetAttribute("value");
                    }
                }

                // Save would fail on a read-only file, so the attribute is cleared first.
                FileIOUtility.MakeFileAttributeWritable(configXmlFile);
                xmlDoc.Save(configXmlFile);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Processes printers one at a time, each in two stages: fetch into a temp file, then store
        /// it. The run stops at the first failure, which is reported as percentage -1 with the
        /// message and ends with Result false. Printers stored before the failure stay stored.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker _worker = sender as BackgroundWorker;

            // Each printer with a non-empty stored configuration file name counts two steps, one
            // for fetching or copying and one for storing. With two such printers totalSteps is 4,
            // so progress runs 0, 25, 50 for the first and 50, 75, 100 for the second.
            int stepsDone = 0;
            int totalSteps = 0;

            foreach (PrinterModel printer in _printers)
            {
                if (!string.IsNullOrEmpty(printer.PrinterType.GetConfigurationFile(true)))
                {
                    totalSteps++;
                    totalSteps++;
                }
            }

            try
            {
                foreach (PrinterModel printer in _printers)
                {
                    int progress = (int)(100f * stepsDone / totalSteps);
                    // Sending the printer itself as user state makes ProgressChanged switch the
                    // description text to that printer.
                    _worker.ReportProgress(progress, printer);
                    // Cancellation is checked only here, before each printer, so a printer already
                    // in progress is finished and stored first. Breaking still reaches the final
                    // Result assignment, but e.Cancel makes the completion report Cancelled.
                    if (_worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    string tempFile = Host.GetTempFilename();
                    string configFile;
                    // Virtual printers take a copy of the default file instead of a download.
                    if (printer.IsVirtual)
                    {
                        // copy default file
                        configFile = printer.PrinterType.GetConfigurationFile(true);
                        string defaultConfigFile = configFile;

                        try
                        {
                            // A string user state becomes the status label text, naming the file
                            // being handled.
                            _worker.ReportProgress(progress, defaultConfigFile);

                            FileIOUtility.SafeCopyFile(printer.GetDefaultConfigurationFileFolder() + defaultConfigFile, tempFile); // for virtual printer
                            string fileName = System.IO.Path.GetFileName(defaultConfigFile);
                            // Only the file whose name matches Host.ORION_PRINTER_FTP_CONFIG_FILE,
                            // compared case-insensitively, gets the printer's serial number and
                            // head count written into it.
                            if (fileName.Equals(Host.ORION_PRINTER_FTP_CONFIG_FILE, StringComparison.OrdinalIgnoreCase))
                            {
                                if (!UpdateConfigXmlDataWithPrinter(tempFile, printer))
                                {
                                    throw new Exception(string.Format("Invalid default configuration file - {0}", defaultConfigFile));
                                }
                            }

                            stepsDone++;
                            progress = (int)(100f * stepsDone / totalSteps);
                            _worker.ReportProgress(progress, defaultConfigFile);
                        }
                        catch (Exception ex)
                        {
                            // Any copy or patch failure is rewrapped in a localized message naming
                            // the file and printer id, then reaches the outer catch.
                            string msg = ThisUtils.GetResourceString("DOWNLOADCONFIG_ERROR_COPYDEFAULTCONFIGFILE", defaultConfigFile, printer.Id, ex.Message);
                            throw new Exception(msg);
                        }
                    }
                    else
                    {
                        // bring down config file
                        configFile = printer.PrinterType.GetConfigurationFile(false);

                        IFtpConnection ftp = new FtpWebRequestConnection();
                        ftp.Initialize("", printer.IP, "root", "<ftp-password>", null);
                        ftp.Connect();

                        int tryCount = 1;
                        // Local-link addresses get a warm-up connection and one extra download
                        // attempt.
                        if (printer.IsLocalLink())
                        {
                            tryCount = 2;
                            // do initial warm up
                            FtpWebRequestConnection.LocalLinkFtpConnectWarmup(printer.IP);
                        }

                        try
                        {
                            _worker.ReportProgress(progress, configFile);
                            // With tryCount 2, a first failure leaves 1 and the loop runs again,
                            // and a second failure leaves 0 and is rethrown. Success sets 0 to
                            // leave the loop. With tryCount 1, the first failure is rethrown at
                            // once.
                            while (tryCount > 0) // two times for local link
                            {
                                tryCount--;

                                try
                                {
                                    ftp.DownloadFile(tempFile, configFile);
                                    tryCount = 0;   // no need to try
                                }
                                catch (Exception exMe)
                                {
                                    if (tryCount == 0) throw exMe;
                                }
                            }

                            System.IO.FileInfo fi = new System.IO.FileInfo(tempFile);
                            // A missing file, or one of two bytes or less, counts as an empty
                            // download and fails the run.
                            if (!fi.Exists || (fi.Length <= 2))
                            {
                                throw (new Exception(ThisUtils.GetResourceString("DOWNLOADCONFIG_ERROR_ZEROLENGTHCONFIGFILE")));
                            }

                            // clear changed status
                            if (!PrinterConfigurationModel.SetConfigFileModifiedStatus(fi.FullName, PrinterConfigurationModel.ModifiedStatusEnum.Synchronized))
                            {
                                throw (new Exception("Failed to update sync flag for printer configuration file."));
                            }

                            stepsDone++;
                            progress = (int)(100f * stepsDone / totalSteps);
                            _worker.ReportProgress(progress, configFile);
                        }
                        catch (Exception ex)
                        {
                            string msg = ThisUtils.GetResourceString("DOWNLOADCONFIG_ERROR_RETRIEVECONFIGFAILURE", configFile, printer.DisplayInfoName, ex.Message);
                            throw new Exception(msg);
                        }

                        ftp.Disconnect();
                    }

                    // A null user state leaves the status label unchanged while the bar keeps the
                    // current percentage.
                    _worker.ReportProgress(progress, null);

                    // upload to storage
                    string saveFilename = printer.PrinterType.GetConfigurationFile(true);
                    // The temp file is stored under the printer id with the stored configuration
                    // name. A false return fails the run with a localized message.
                    if (!PrinterManager.StorageAgent.StorePrinterFile(printer.Id, tempFile, saveFilename))
                    {
                        string msg = ThisUtils.GetResourceString("DOWNLOADCONFIG_ERROR_SAVETOSTORAGE", configFile);
                        throw new Exception(msg);
                    }
                    FileIOUtility.TryDeleteFile(tempFile);

                    stepsDone++;
                    progress = (int)(100f * stepsDone / totalSteps);
                    _worker.ReportProgress(progress, null);

                    System.Threading.Thread.Sleep(200);
                }

                _worker.ReportProgress(100, null);
                e.Result = true;
            }
            catch (Exception ex)
            {
                // A percentage of -1 routes the message to the error dialog in ProgressChanged
                // instead of the progress bar.
                _worker.ReportProgress(-1, (string)(ex.Message));
                e.Result = false;
            }
        }

        /// <summary>
        /// Percentages from 0 to 100 update the bar and percent text. A PrinterModel state clears
        /// the status text and sets the copy or retrieve description with its serial number, a
        /// string state becomes the status text, and null changes neither. Any percentage outside
        /// that range is treated as an error message to show.
        /// </summary>
        private void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if ((e.ProgressPercentage >= 0) && (e.ProgressPercentage <= 100))
            {
                progressBar.Value = e.ProgressPercentage;
                percentLabel.Text = string.Format(_progressMonitorPercentMacro, e.ProgressPercentage);

                if (e.UserState != null)
                {
                    if (e.UserState is PrinterModel)
                    {
                        PrinterModel printer = e.UserState as PrinterModel;
                        statusLabel.Text = string.Empty;

                        if (printer.IsVirtual)
                        {
                            this.descriptionLabel.Text = ThisUtils.GetResourceString("DOWNLOADCONFIG_INFO_COPYDEFAULTCONFIG", printer.SerialNo);
                        }
                        else
                        {
                            this.descriptionLabel.Text = ThisUtils.GetResourceString("DOWNLOADCONFIG_INFO_RETRIEVEPRINTERCONFIG", printer.SerialNo);
                        }
                    }
                    else
                    {
                        statusLabel.Text = e.UserState as string;
                    }
                }

                // Repaints at once instead of waiting for queued paint messages, so quick
                // successive reports are still visible.
                this.Update();
            }
            else  // < 0
            {
                string error = e.UserState as string;
                GeneralUtility.ShowError(this, error);
            }
        }

        /// <summary>
        /// The download starts only once the form is visible. Without a printer list nothing runs
        /// and closing is allowed at once.
        /// </summary>
        private void DownloadConfigurationForm_Shown(object sender, EventArgs e)
        {
            if (_printers != null)
            {
                _backgroundWorker.RunWorkerAsync();
            }
            else
            {
                _okToClose = true;
            }
        }

        /// <summary>
        /// Blocks every close, from the Cancel button or the window's close box, until the worker
        /// has finished. The first attempt asks for confirmation and, if confirmed, requests
        /// cancellation and disables the button. Later attempts while cancellation is pending are
        /// refused without a prompt. The actual close comes from closeTimer_Tick after
        /// RunWorkerCompleted.
        /// </summary>
        private void DownloadConfigurationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_okToClose)
            {
                e.Cancel = true;
                if (!_backgroundWorker.CancellationPending)
                {
                    string msg = ThisUtils.GetResourceString("PD_CONFIRMCANCEL");
                    if (GeneralUtility.YesToPrompt(this, msg, true, this.Text))
                    {
                        _backgroundWorker.CancelAsync();
                        cancelButton.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// The timer is stopped before Close so it fires only once, and _okToClose is already true
        /// here, so FormClosing lets the close through.
        /// </summary>
        private void closeTimer_Tick(object sender, EventArgs e)
        {
            closeTimer.Enabled = false;
            this.Close();
        }
    }
}

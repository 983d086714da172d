/*
 * Shows a printer's name, network address, serial number and software, firmware and printhead
 * versions in a fixed dialog, and lets service users edit the printer's four packet system IDs.
 * The caller must call Initialize before the form loads, because the loading code uses the stored
 * printer without null checks. On load, the form first adjusts its layout, then fills labels from
 * the stored property list, using the printer model's own values where a property is empty. Last,
 * it queues two printer jobs whose completion handlers run later on the UI thread and refresh the
 * total-print and printhead labels. The setup button reads the four system IDs, shows them in an
 * editor dialog and writes them back only if the edit is confirmed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{

    /// <summary>
    /// Description of InformationForm.
    /// </summary>
    public class InformationForm : OrionFormBase
    {
        private Button okButton;
        private Label orionVerDatLabel;
        private Label orionVersionLabel;
        private Label pnDataLabel;
        private Label printerNameLabel;
        private Label ipDataLabel;
        private Label ipAddressLabel;
        private Label snDataLabel;
        private Label serialNumberLabel;
        private Label phDataLabel;
        private Label printheadVersionLabel;
        private Label swDataLabel;
        private Label softwareVersionLabel;
        private Label fwDataLabel;
        private Label firmwareVersionLabel;
        private Label copyrightLabel;
        private PictureBox logoPictureBox;
        private Label cijDataLabel;
        private Label cijVersionLabel;
        private Label totalPrintDataLabel;
        private Label totalPrintLabel;
        private Label tcpPortDataLabel;
        private Label tcpPortLabel;
        private Button setupSYSIDButton;

        /// <summary>
        /// Printer whose details are shown and to which jobs are sent. UpdateUIData and
        /// UpdateUIData_PrintheadInfo dereference it unchecked, so it must be set by Initialize
        /// before Load.
        /// </summary>
        private PrinterModel _printer;
        /// <summary>
        /// Properties supplied by the caller. GetPrinterInfo reads them, so this must also be set
        /// before Load.
        /// </summary>
        private PropertyList _printerInfo = null;

        /// <summary>
        /// -1 means the counter has not been read yet. Only a successful counter job sets it, and
        /// UpdateUIData_TotalPrints shows an empty label while it is negative.
        /// </summary>
        private long _totalPrints = -1;

        private IContainer components = null;

        public InformationForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        /// <summary>
        /// Do customer initializing for construction.
        /// </summary>
        /// <returns></returns>
        public void Initialize(
            PrinterModel printer,
            PropertyList printerInfo)
        {
            // Both values are stored as given. Nothing is read until the Load event, so this call
            // must come before the form is shown.
            _printer = printer;
            _printerInfo = printerInfo;
        }

        #region event handling

        /// <summary>
        /// The order matters. Layout is fixed first, then labels are filled from data already held,
        /// and only then are the two printer jobs queued. Their results arrive later through the
        /// completion handlers.
        /// </summary>
        private void InformationForm_Load(object sender, EventArgs e)
        {
            InitializeUI();

            UpdateUIData();

            GetTotalPrints();

            GetPrintheadInkType();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region System ID Setup

        /// <summary>
        /// Builds one GetPacketSystemId job per packet index 1 to 4 and runs them as a cancellable
        /// batch. It returns null when the batch reports false, otherwise the four job outputs in
        /// packet order.
        /// </summary>
        private List<string> GetPrinterSYSIDs()
        {
            List<PrinterConnectionModel.PrinterJob> jobs =
                        new List<PrinterConnectionModel.PrinterJob>();

            // pake 1
            for (int i = 1; i <= 4; i++)
            {
                PrinterConnectionModel.PrinterJob job =
                    new PrinterConnectionModel.PrinterJob(
                        PrinterConnectionModel.PrinterJobTypeEnum.GetPacketSystemId, i,
                        null);
                jobs.Add(job);
            }

            string title = ThisUtils.GetResourceString("OPERATOR_TITLE_GETSYSIDS", _printer.Id);
            string desc = ThisUtils.GetResourceString("OPERATOR_DESC_GETSYSIDS");
            // A false result means the batch did not complete, and the null return tells
            // setupSYSIDButton_Click to stop.
            if (!Host.PrinterConnectionPanelInstance.ExecuteCancellableSimplePrinterJobsOnTablet(this,
                _printer, title, desc, jobs))
                return null;

            List<string> sysIDs = new List<string>();
            // pake 1
            for (int i = 1; i <= 4; i++)
            {
                // The job list is zero-based while packet indexes start at 1, so jobs[i-1] holds
                // packet i; an output that is not a string becomes null.
                sysIDs.Add(jobs[i-1].Output as string);
            }
            return sysIDs;
        }

        /// <summary>
        /// Writes sysIDs[0] to packet 1 through sysIDs[3] to packet 4, so the list needs at least
        /// four entries. It returns the batch result.
        /// </summary>
        private bool SetPrinterSYSIDs(List<string> sysIDs)
        {
            List<PrinterConnectionModel.PrinterJob> jobs =
                        new List<PrinterConnectionModel.PrinterJob>();
            // pake 1
            for (int i = 1; i <= 4; i++)
            {
                object[] parms = new object[] { 
                    i, 
                    sysIDs[i - 1] };
                PrinterConnectionModel.PrinterJob job =
                    new PrinterConnectionModel.PrinterJob(
                        PrinterConnectionModel.PrinterJobTypeEnum.SetPacketSystemId, parms,
                        null);
                jobs.Add(job);
            }

            string title = ThisUtils.GetResourceString("OPERATOR_TITLE_SETSYSIDS", _printer.Id);
            string desc = ThisUtils.GetResourceString("OPERATOR_DESC_SETSYSIDS");
            return Host.PrinterConnectionPanelInstance.ExecuteCancellableSimplePrinterJobsOnTablet(this,
                _printer, title, desc, jobs);
        }

        #endregion

        #region member functions
        /// <summary>
        /// Reads the IDs and stops if the read returned null or nothing. Otherwise it shows the
        /// editor, and only a true result from EditDataUI sends the edited list back to the
        /// printer; the using block disposes the editor either way.
        /// </summary>
        private void setupSYSIDButton_Click(object sender, EventArgs e)
        {
            List<string> sysIDs = GetPrinterSYSIDs();
            if (sysIDs == null || sysIDs.Count == 0)
                return;
            using (PrinterSysIDEditorForm frm = new PrinterSysIDEditorForm())
            {
                if (frm.Font != null)
                {

                    // The editor keeps its font family but always gets size 10.
                    int iFormTextFontSize = 10;
                    frm.Font = new Font(frm.Font.FontFamily, iFormTextFontSize);
                }
                
                frm.SetData(sysIDs);
                if (frm.EditDataUI(this, new object[] { _printer }))
                {
                    sysIDs = frm.GetData() as List<string>;
                    SetPrinterSYSIDs(sysIDs);
                }
            }
        }

        /// <summary>
        /// Passes an empty default, so a missing property comes back as "" and callers use
        /// IsNullOrEmpty to fall back to printer model values.
        /// </summary>
        private string GetPrinterInfo(string propName)
        {
            return _printerInfo.GetProperty(propName, string.Empty);
        }

        /// <summary>
        /// To initializ the users interface.
        /// </summary>
        private void InitializeUI()
        {
            // The system ID button is shown only when the printer supports the servicing menu; a
            // null printer hides it.
            if (_printer != null
                && _printer.IsFeatureSupported(PrinterFeatureEnum.ServicingMenu))
            {
                setupSYSIDButton.Visible = true;
            }
            else
            {
                setupSYSIDButton.Visible = false;
            }

            bool supportTotalPrints = false;
            if (_printer != null
                && _printer.IsFeatureSupported(PrinterFeatureEnum.ProdMonitorInfo))
            {
                supportTotalPrints = true;
            }
            totalPrintLabel.Visible = supportTotalPrints;
            totalPrintDataLabel.Visible = supportTotalPrints;
            totalPrintDataLabel.Text = string.Empty;
            // When total prints are hidden, the form shrinks by one label height and the OK button
            // moves up the same amount, leaving no blank row. With a 20-pixel label, both move by
            // 20.
            if (!supportTotalPrints)
            {
                Height -= totalPrintDataLabel.Height;
                okButton.Top -= totalPrintDataLabel.Height;
            }
            // Done after any shift so the setup button always shares the OK button's row.
            setupSYSIDButton.Top = okButton.Top;
        }

        /// <summary>
        /// To get total prints of the whole printer from printer.
        /// </summary>
        private void GetTotalPrints()
        {
            // Only printers with production monitor info get the job. The counter value is handled
            // later in ReadNonResetProdCounter_JobCompletedEvent, not here.
            if (_printer != null
                && _printer.IsFeatureSupported(PrinterFeatureEnum.ProdMonitorInfo))
            {
                PrinterConnectionModel.PrinterJob job =
                    new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReadNonResetProdCounter,
                        null, null);
                job.JobCompletedEvent += new EventHandler(ReadNonResetProdCounter_JobCompletedEvent);

                _printer.PrinterConnection.AddJob(job);
                _printer.PrinterConnection.ExecutePrinterJob(null, true);
            }
        }

        private void GetPrintheadInkType()
        {
            // Only printers with page status get the job, and the value 1 is passed as its
            // parameter. The result is shown by GetPrintheadInkType_JobCompletedEvent.
            if (_printer != null
                && _printer.IsFeatureSupported(PrinterFeatureEnum.PageStatus))
            {
                PrinterConnectionModel.PrinterJob job =
                    new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPageStatus,
                    1, null);
                job.JobCompletedEvent += new EventHandler(GetPrintheadInkType_JobCompletedEvent);

                _printer.PrinterConnection.AddJob(job);
                _printer.PrinterConnection.ExecutePrinterJob(null, true);
            }
        }

        /// <summary>
        /// Can be raised off the UI thread, so it re-invokes itself through Invoke before touching
        /// controls. The label is refreshed even when the job failed, so it then still shows empty
        /// while _totalPrints stays -1.
        /// </summary>
        private void ReadNonResetProdCounter_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ReadNonResetProdCounter_JobCompletedEvent), sender, e);
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, ReadNonResetProdCounter_JobCompletedEvent))
                {
                    // The job output is unboxed as a long.
                    _totalPrints = (long)job.Output;
                }

                UpdateUIData_TotalPrints();
            }
        }

        /// <summary>
        /// Runs on the UI thread through the same self-invoke pattern. On success it redraws the
        /// printhead text, which reads the ink type from the printer model rather than from the job
        /// output.
        /// </summary>
        private void GetPrintheadInkType_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(GetPrintheadInkType_JobCompletedEvent), sender, e);
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                if (ValidateJobResultAndDoJobCleanup(job, GetPrintheadInkType_JobCompletedEvent))
                {
                    UpdateUIData_PrintheadInfo();
                }
            }
        }

        /// <summary>
        /// Check result of the job.
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        private bool ValidateJobResultAndDoJobCleanup(PrinterConnectionModel.PrinterJob job, EventHandler jobComleteHandler)
        {
            // unregister
            job.JobCompletedEvent -= jobComleteHandler;

            // The handler is removed before anything else, so each job reports to this form once.
            // A failure that is neither a cancel, a pending cancel nor a printer error cancels
            // every other queued job on the connection. Cancels and printer errors leave the queue
            // alone.
            bool ret = job.Succeeded;
            if (!job.Succeeded)
            {
                if (!job.Canceled && !job.CancelPending
                    && job.CompleteType != ProcessCompleteTypeEnum.PrinterError)
                {
                    // cancel all other jobs
                    if (_printer != null)
                    {
                        _printer.PrinterConnection.NotifyToCancelAllJobs();
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// To update data of it's users interface.
        /// </summary>
        private void UpdateUIData()
        {
            // Sets the default visibility by printer type. The CIJ branch below forces both labels
            // visible again.
            printheadVersionLabel.Visible = _printer.PrinterType.SupportPrintheadSoftwareUpdate;
            phDataLabel.Visible = _printer.PrinterType.SupportPrintheadSoftwareUpdate;

            string printerSysInfo = GetPrinterInfo("SystemInformation");
            string swDsr;
            string sn, swv, fwv;
            int fwMonth, fwYear;
            // Splits the system information text into its parts, and any empty serial, software or
            // firmware value falls back to the printer model.
            TcpProtocolBase.ParseSystemInformation(printerSysInfo, out swDsr,
                out sn, out swv, out fwv,
                out fwMonth, out fwYear);
            if (string.IsNullOrEmpty(swv))
                swv = _printer.Version;
            if (string.IsNullOrEmpty(fwv))
                fwv = _printer.FirmwareVersion;
            if (string.IsNullOrEmpty(sn))
                sn = _printer.SerialNo;

            string printerName = GetPrinterInfo("PrinterName");
            if (string.IsNullOrEmpty(printerName))
                printerName = _printer.PrettyName;

            string ip = GetPrinterInfo("IP");
            if (string.IsNullOrEmpty(ip))
                ip = _printer.IP;

            string port = GetPrinterInfo("Port");
            if (string.IsNullOrEmpty(port))
                port = _printer.Port.ToString();

            // update UI
            fwDataLabel.Text = fwv;
            swDataLabel.Text = swv;
            snDataLabel.Text = sn;
            ipDataLabel.Text = ip;
            tcpPortDataLabel.Text = port;
            pnDataLabel.Text = printerName;

            // For CIJ printers the software label gains the app version, for example "1.2 (AP:
            // 3.4)", with "?" if it is missing. The kernel label gets an RFID suffix only when one
            // is present, for example "K1 (RFID: R2)".
            if (_printer.PrinterType.IsCIJPrinter())
            {
                string cijVersionInfo = GetPrinterInfo("CIJVersion");
                PropertyList cijVersionProps =
                    TcpProtocolBase.ParseParamsString(cijVersionInfo);

                swDataLabel.Text = string.Format("{0} (AP: {1})", swv, cijVersionProps.GetProperty("App", "?"));
                phDataLabel.Text = cijVersionProps.GetProperty("Printhead", string.Empty);

                string kernelVer = cijVersionProps.GetProperty("Kernel", "?");
                string rfidVer = cijVersionProps.GetProperty("RFID", "");
                if (!string.IsNullOrEmpty(rfidVer))
                    kernelVer += string.Format(" (RFID: {0})", rfidVer);
                cijDataLabel.Text = kernelVer;

                phDataLabel.Visible = true;
                printheadVersionLabel.Visible = true;

                cijVersionLabel.Visible = true;
                cijDataLabel.Visible = true;
            }
            else
            {
                cijVersionLabel.Visible = false;
                cijDataLabel.Visible = false;
            }

            // update Report Version to latest 
            Version ver = GeneralUtility.ConvertVersionStringToNumbers(Application.ProductVersion);
            orionVerDatLabel.Text = ver.ToString(4);

            // to show customer logo.
            string logoFile = Host.PrinterTypeLogoFolder + _printer.GetProductLogoFile();
            // The old image is detached before being disposed, so the picture box never holds a
            // disposed image, and reloading does not keep the old bitmap alive.
            Image img = logoPictureBox.Image;
            if (img != null)
            {
                logoPictureBox.Image = null;
                img.Dispose();
            }
            logoPictureBox.Image = FileIOUtility.LoadImageFromFile(logoFile);

            // At first load _totalPrints is still -1, so this clears the label until the counter
            // job completes.
            UpdateUIData_TotalPrints();

            UpdateUIData_PrintheadInfo();
        }

        private void UpdateUIData_TotalPrints()
        {
            // "N0" gives a whole number with group separators, for example 1234567 becomes
            // "1,234,567" in an English culture.
            if (_totalPrints >= 0)
                totalPrintDataLabel.Text = _totalPrints.ToString("N0");
            else
                totalPrintDataLabel.Text = string.Empty;
        }

        private void UpdateUIData_PrintheadInfo()
        {
            // CIJ printers are skipped because UpdateUIData already filled phDataLabel from the
            // CIJ version properties.
            if (!_printer.PrinterType.IsCIJPrinter())
            {
                string phInkType = null;
                // The ink type is shown only when page status is supported and the value is not
                // empty, "N/A" or "ERROR".
                if (_printer.IsFeatureSupported(PrinterFeatureEnum.PageStatus)
                    && !string.IsNullOrEmpty(_printer.PrintheadInkType)
                    && _printer.PrintheadInkType != "N/A"
                    && _printer.PrintheadInkType != "ERROR")
                {
                    phInkType = _printer.PrintheadInkType;
                }
                
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Each '|' part is trimmed and shown on its own line, joined by "\n\r", and the
                // ink type is added to the first line only. For example, "A | B" with ink "X"
                // gives "A   [X]", then "B".
                string[] parts = _printer.PrintheadVersionString.Split(new char[] { '|' });
                for (int i = 0; i < parts.Length; i++)
                {
                    if (sb.Length > 0)
                        sb.Append("\n\r");
                    sb.Append(parts[i].Trim());
                    if (i == 0 && !string.IsNullOrEmpty(phInkType))
                    {
                        sb.Append("   [" + phInkType + "]");
                    }
                }
                phDataLabel.Text = sb.ToString();
            }

        }
        #endregion

        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not on finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InformationForm));
            this.okButton = new System.Windows.Forms.Button();
            this.orionVerDatLabel = new System.Windows.Forms.Label();
            this.orionVersionLabel = new System.Windows.Forms.Label();
            this.pnDataLabel = new System.Windows.Forms.Label();
            this.printerNameLabel = new System.Windows.Forms.Label();
            this.ipDataLabel = new System.Windows.Forms.Label();
            this.ipAddressLabel = new System.Windows.Forms.Label();
            this.snDataLabel = new System.Windows.Forms.Label();
            this.serialNumberLabel = new System.Windows.Forms.Label();
            this.phDataLabel = new System.Windows.Forms.Label();
            this.printheadVersionLabel = new System.Windows.Forms.Label();
            this.swDataLabel = new System.Windows.Forms.Label();
            this.softwareVersionLabel = new System.Windows.Forms.Label();
            this.fwDataLabel = new System.Windows.Forms.Label();
            this.firmwareVersionLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.cijDataLabel = new System.Windows.Forms.Label();
            this.cijVersionLabel = new System.Windows.Forms.Label();
            this.totalPrintDataLabel = new System.Windows.Forms.Label();
            this.totalPrintLabel = new System.Windows.Forms.Label();
            this.tcpPortDataLabel = new System.Windows.Forms.Label();
            this.tcpPortLabel = new System.Windows.Forms.Label();
            this.setupSYSIDButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // orionVerDatLabel
            // 
            resources.ApplyResources(this.orionVerDatLabel, "orionVerDatLabel");
            this.orionVerDatLabel.Name = "orionVerDatLabel";
            // 
            // orionVersionLabel
            // 
            resources.ApplyResources(this.orionVersionLabel, "orionVersionLabel");
            this.orionVersionLabel.Name = "orionVersionLabel";
            // 
            // pnDataLabel
            // 
            resources.ApplyResources(this.pnDataLabel, "pnDataLabel");
            this.pnDataLabel.Name = "pnDataLabel";
            // 
            // printerNameLabel
            // 
            resources.ApplyResources(this.printerNameLabel, "printerNameLabel");
            this.printerNameLabel.Name = "printerNameLabel";
            // 
            // ipDataLabel
            // 
            resources.ApplyResources(this.ipDataLabel, "ipDataLabel");
            this.ipDataLabel.Name = "ipDataLabel";
            // 
            // ipAddressLabel
            // 
            resources.ApplyResources(this.ipAddressLabel, "ipAddressLabel");
            this.ipAddressLabel.Name = "ipAddressLabel";
            // 
            // snDataLabel
            // 
            resources.ApplyResources(this.snDataLabel, "snDataLabel");
            this.snDataLabel.Name = "snDataLabel";
            // 
            // serialNumberLabel
            // 
            resources.ApplyResources(this.serialNumberLabel, "serialNumberLabel");
            this.serialNumberLabel.Name = "serialNumberLabel";
            // 
            // phDataLabel
            // 
            resources.ApplyResources(this.phDataLabel, "phDataLabel");
            this.phDataLabel.Name = "phDataLabel";
            // 
            // printheadVersionLabel
            // 
            resources.ApplyResources(this.printheadVersionLabel, "printheadVersionLabel");
            this.printheadVersionLabel.Name = "printheadVersionLabel";
            // 
            // swDataLabel
            // 
            resources.ApplyResources(this.swDataLabel, "swDataLabel");
            this.swDataLabel.Name = "swDataLabel";
            // 
            // softwareVersionLabel
            // 
            resources.ApplyResources(this.softwareVersionLabel, "softwareVersionLabel");
            this.softwareVersionLabel.Name = "softwareVersionLabel";
            // 
            // fwDataLabel
            // 
            resources.ApplyResources(this.fwDataLabel, "fwDataLabel");
            this.fwDataLabel.Name = "fwDataLabel";
            // 
            // firmwareVersionLabel
            // 
            resources.ApplyResources(this.firmwareVersionLabel, "firmwareVersionLabel");
            this.firmwareVersionLabel.Name = "firmwareVersionLabel";
            // 
            // copyrightLabel
            // 
            resources.ApplyResources(this.copyrightLabel, "copyrightLabel");
            this.copyrightLabel.Name = "copyrightLabel";
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.BackColor = Color.White;
            resources.ApplyResources(this.logoPictureBox, "logoPictureBox");
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.TabStop = false;
            // 
            // cijDataLabel
            // 
            resources.ApplyResources(this.cijDataLabel, "cijDataLabel");
            this.cijDataLabel.Name = "cijDataLabel";
            // 
            // cijVersionLabel
            // 
            resources.ApplyResources(this.cijVersionLabel, "cijVersionLabel");
            this.cijVersionLabel.Name = "cijVersionLabel";
            // 
            // totalPrintDataLabel
            // 
            resources.ApplyResources(this.totalPrintDataLabel, "totalPrintDataLabel");
            this.totalPrintDataLabel.Name = "totalPrintDataLabel";
            // 
            // totalPrintLabel
            // 
            resources.ApplyResources(this.totalPrintLabel, "totalPrintLabel");
            this.totalPrintLabel.Name = "totalPrintLabel";
            // 
            // tcpPortDataLabel
            // 
            resources.ApplyResources(this.tcpPortDataLabel, "tcpPortDataLabel");
            this.tcpPortDataLabel.Name = "tcpPortDataLabel";
            // 
            // tcpPortLabel
            // 
            resources.ApplyResources(this.tcpPortLabel, "tcpPortLabel");
            this.tcpPortLabel.Name = "tcpPortLabel";
            // 
            // setupSYSIDButton
            // 
            this.setupSYSIDButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.setupSYSIDButton, "setupSYSIDButton");
            this.setupSYSIDButton.Name = "setupSYSIDButton";
            this.setupSYSIDButton.UseVisualStyleBackColor = true;
            this.setupSYSIDButton.Click += new System.EventHandler(this.setupSYSIDButton_Click);
            // 
            // InformationForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.setupSYSIDButton);
            this.Controls.Add(this.tcpPortDataLabel);
            this.Controls.Add(this.tcpPortLabel);
            this.Controls.Add(this.totalPrintDataLabel);
            this.Controls.Add(this.totalPrintLabel);
            this.Controls.Add(this.cijDataLabel);
            this.Controls.Add(this.cijVersionLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.orionVerDatLabel);
            this.Controls.Add(this.orionVersionLabel);
            this.Controls.Add(this.pnDataLabel);
            this.Controls.Add(this.printerNameLabel);
            this.Controls.Add(this.ipDataLabel);
            this.Controls.Add(this.ipAddressLabel);
            this.Controls.Add(this.snDataLabel);
            this.Controls.Add(this.serialNumberLabel);
            this.Controls.Add(this.phDataLabel);
            this.Controls.Add(this.printheadVersionLabel);
            this.Controls.Add(this.swDataLabel);
            this.Controls.Add(this.softwareVersionLabel);
            this.Controls.Add(this.fwDataLabel);
            this.Controls.Add(this.firmwareVersionLabel);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.logoPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InformationForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.InformationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}

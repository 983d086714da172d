/*
 * Restores a printer's pointercal calibration file from the default copy kept in its printer-type
 * folder. When the printer supports rebooting, PrepareRetrieveDataJobList queues a job that reads
 * the operator mode, and its completion handler stores the result in _operatorMode.
 * PrepareApplyDataJobList then queues the file transfer and a change notification. If the stored
 * mode is Normal, it also queues a reboot followed by reapplying that mode. GetUIData returns
 * false with an error when the default file is missing locally, and both completion handlers move
 * onto the UI thread and unsubscribe themselves.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

using NorleRio.Orion.UIOperatorTablet.Properties;

#endregion Using Directives

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_ResetCalibration : PrinterSettingPanelBaseForm
    {
        private Label titleLabel;
        private PictureBox titlePictureBox;

        #region Private Fields
        /// <summary>
        /// Stays Unknown until the retrieve job succeeds; any value other than Normal, including
        /// Unknown, keeps the reboot jobs out of the apply list.
        /// </summary>
        private PrinterOperatorModeEnum _operatorMode = PrinterOperatorModeEnum.Unknown;
        private System.ComponentModel.IContainer components = null;
        #endregion Private Fields

        #region Construction

        public PrinterSetting_ResetCalibration()
        {
            InitializeComponent();
        }

        #endregion Construction

        #region Initialization Method

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            // Only the property list is touched here; the printer and extra arguments are not
            // used.
            props.SetProperty("NoApplyButton", true);
        }

        #endregion Initialization Method

        #region Public Methods
        /// <summary>
        /// Get JobList for retrieving printer data
        /// </summary>
        /// <returns></returns>
        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            // Left null, rather than empty, when the printer lacks the RebootPrinter feature, so
            // no retrieve jobs are returned.
            List<PrinterConnectionModel.PrinterJob> jobList = null;

            if (_printer.IsFeatureSupported(PrinterFeatureEnum.RebootPrinter))
            {
                jobList = new List<PrinterConnectionModel.PrinterJob>();
                // The handler casts this job's Output to PrinterOperatorModeEnum.
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrinterOperatorMode, null, null);
                job.JobCompletedEvent += getOperatorModeJob_JobCompletedEvent;
                jobList.Add(job);
            }

            return jobList;
        }

        /// <summary>
        /// Get JobList for applying data to printer
        /// </summary>
        /// <returns></returns>
        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job;

            string calibrationFileName = "pointercal";

            // Source is the default calibration file in this printer type's folder, the same file
            // GetUIData checks for.
            string srcFile = Host.PrinterTypeManagerInstance.PrinterTypeFolder+_printer.PrinterType.FolderName+"\\"+calibrationFileName;
            string tempFile = @"%2fetc/" + calibrationFileName;

            // The transfer job receives the source path first and the printer-side target second.
            object args = new string[] { srcFile, tempFile };

            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.TransferFileToPrinter, args, null);
            job.JobCompletedEvent += ResetCalibrationFile_JobCompletedEvent;
            jobList.Add(job);

            // Queued after the transfer so the printer is told of the change once the new file has
            // been sent; it has no completion handler.
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.NotifyPrinterCalibrationFileHasChanged, null, null);
            jobList.Add(job);

            // Example: if the earlier retrieve failed or never ran, _operatorMode is Unknown and
            // the list holds only the transfer and notify jobs.
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.RebootPrinter) && _operatorMode == PrinterOperatorModeEnum.Normal)
            {
                // The first value comes from host settings; the other two are fixed and passed
                // unchanged to the reboot job.
                args = new int[] { Host.Settings.PrinterRebootTimeout, 10000, 8000 };
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.RebootPrinter, args, null);
                jobList.Add(job);

                // Given the condition above, this always reapplies Normal after the reboot.
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ApplyPrinterOperatorMode, _operatorMode, null);
                jobList.Add(job);
            }
          
            return jobList;
        }
        #endregion Public Methods

        #region PrinterJob event handlers

        private void getOperatorModeJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Completion may be raised off the UI thread; Invoke re-runs this handler
            // synchronously on it before any field is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(getOperatorModeJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                // Unsubscribing stops a reused job from calling this handler again.
                job.JobCompletedEvent -= getOperatorModeJob_JobCompletedEvent;

                if (job.Succeeded)
                {
                    // On failure the previous mode is kept.
                    _operatorMode = (PrinterOperatorModeEnum)job.Output;
                }
            }
        }

        private void ResetCalibrationFile_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(ResetCalibrationFile_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                job.JobCompletedEvent -= ResetCalibrationFile_JobCompletedEvent;

                // The reboot notice appears only when the transfer completed successfully; other
                // outcomes show nothing.
                if (job.CompleteType == ProcessCompleteTypeEnum.Scucess)
                {
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SETTING_RESETCALI_INFO_REBOOT"));
                }
            }
        }

        private string GetDefaultCalibrationDataFile()
        {
            // The folder is normalized first so the file name can be appended directly.
            string folder = FileIOUtility.NormalizeFolderName(Host.PrinterTypeManagerInstance.PrinterTypeFolder + _printer.PrinterType.FolderName);
            return folder + "pointercal";
        }

        #endregion PrinterJob event handlers
        #region Printer Setting Panel Base permanent methods

        public override bool GetUIData(bool prompt)
        {
            string pointercalFile = GetDefaultCalibrationDataFile();

            // The check is made against the local default file, not against the printer; returning
            // false reports the error to the caller.
            if (!File.Exists(pointercalFile))
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("SETTING_RESETCALI_ERROR_DEFFILENOTFOUND", pointercalFile));
                return false;
            }

            return true;
        }

        #endregion Permanent Methods

        #region VS Generator-generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_ResetCalibration));
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_resetcalibration;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // PrinterSetting_ResetCalibration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_ResetCalibration";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion VS Generator-generated code
    }
}

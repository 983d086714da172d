/*
 * Shows a printer's peak encoder speed as a whole number, refreshes it by polling and lets the
 * operator reset it. Each read queues an encoder-divider job and then a speed job. The divider
 * handler recomputes _dpiX, and the speed handler divides the raw reading by it unless the printer
 * supports FixPrinterPeakEncoderSpeedUnit, in which case the reading is used as is. The refresh
 * timer stays idle until a speed read completes. Each tick then pauses the timer and the parent
 * form until the next speed read completes. Reset queues a reset job ahead of a fresh read pair,
 * and its handler blanks the value.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

using NorleRio.Orion.UIOperatorTablet.Properties;

#endregion Using Directives

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_PeakEncoderSpeed : PrinterSettingPanelBaseForm
    {
        private Label titleLabel;
        private PictureBox titlePictureBox;
        private Button resetButton;
        private Label valueLabel;
        private Label peakSpeedLabel;
        /// <summary>
        /// Interval is 3000 ms and the designer leaves it disabled; only
        /// GetPeakEncoderSpeed_JobCompletedEvent turns it on, so the first tick follows the first
        /// completed speed read.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;

        /// <summary>
        /// Fallback used until a printhead type or a divider read replaces it; -1 marks a failed
        /// divider calculation.
        /// </summary>
        private float _dpiX = 205;
        /// <summary>
        /// Negative means unknown and shows a blank label, so the panel starts blank until the
        /// first successful read.
        /// </summary>
        private float _peakEncoderSpeed = -1f;
        private PrintheadTypeModel _printheadType = null;
        private Button closeButton;
        private System.ComponentModel.IContainer components = null;

        public PrinterSetting_PeakEncoderSpeed()
        {
            InitializeComponent();
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped and the parent disabled until the speed job completes;
            // GetPeakEncoderSpeed_JobCompletedEvent re-enables both, so reads never overlap.
            this.ParentForm.Enabled = false;
            refreshTimer.Enabled = false;
            UpdatePeakEncoderSpeed();
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                this.ParentForm.Enabled = false;
                List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

                // The reset job carries no arguments; its handler checks IsCommandResultSuccess
                // rather than Succeeded.
                PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ResetPrinterPeakEncoderSpeed, null, null);
                job.JobCompletedEvent += ResetPeakEncoderSpeedJob_JobCompletedEvent;
                jobList.Add(job);
                // The reads are appended after the reset so the panel shows the new peak once the
                // reset completes.
                jobList.AddRange(PrepareRetrieveDataJobList());

                // Unlike UpdatePeakEncoderSpeed, this uses AddJobs with no duplicate check, so
                // these reads can be queued beside a pending poll.
                _printer.PrinterConnection.AddJobs(jobList);
                _printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }
        private void closeButton_Click(object sender, EventArgs e)
        {
            ((IPrinterSettingParent)this.ParentForm).NotifyToClose();
        }
        #region Initialize methods

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            props.SetProperty("NoButton", true);
            closeButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE");

            // Assumes at least one printhead; _dpiX keeps its default of 205 when no printhead
            // type is found.
            _printheadType = _printer.Printheads[0].GetPrintheadType();
            if (_printheadType != null)
                _dpiX = _printheadType.DpiX;
        }

        #endregion Initialize methods
        #region Permanent Methods

        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            // Get Encoder divder to calculate dpi
            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrinterEncoderDivider, null, null);
            // The divider job is queued before the speed job so that the speed handler converts
            // with a _dpiX taken from the same read pair.
            job.JobCompletedEvent += GetEncoderDividerJob_JobCompletedEvent;
            jobList.Add(job);

            // Get peak encoder speed
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetPrinterPeakEncoderSpeed, null, null);
            job.JobCompletedEvent += GetPeakEncoderSpeed_JobCompletedEvent;
            jobList.Add(job);

            return jobList;
        }

        #endregion Permanent Methods

        #region PrinterJob Event Handlers

        private void GetEncoderDividerJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the job's thread until this handler has rerun on the UI thread,
                // and the return keeps the body from running a second time on the calling thread.
                this.Invoke(new EventHandler(GetEncoderDividerJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                // Every call to PrepareRetrieveDataJobList builds fresh jobs, so unsubscribing
                // here keeps handlers from piling up over repeated polls.
                job.JobCompletedEvent -= GetEncoderDividerJob_JobCompletedEvent;

                if (job.Succeeded)
                {
                    try
                    {
                        // A boxed Output of another type throws InvalidCastException here, which
                        // lands in the catch with the raw output in the message.
                        int encoderDivider = (int)job.Output;
                        // Any failure in the cast or the calculation sets _dpiX to -1, which makes
                        // the next speed read show blank instead of a wrong number.
                        _dpiX = PrinterConfigurationHelper.CalculateDPI(_printheadType, encoderDivider);
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                        _dpiX = -1;
                    }

                    // Only refreshes the label with the current speed; the new _dpiX takes effect
                    // on the next speed read.
                    UpdateUI();
                }
            }
        }

        private void GetPeakEncoderSpeed_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetPeakEncoderSpeed_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                job.JobCompletedEvent -= GetPeakEncoderSpeed_JobCompletedEvent;               

                // Re-enabled before the success check, so a failed read never leaves the parent
                // form locked.
                this.ParentForm.Enabled = true;

                if (job.Succeeded)
                {
                    try
                    {
                        if (_printer.IsFeatureSupported(PrinterFeatureEnum.FixPrinterPeakEncoderSpeedUnit))
                            _peakEncoderSpeed = (float)job.Output;
                        else{
                            // For example, a reading of 4100 with _dpiX 205 gives 4100 * 60 =
                            // 246000, / 12 = 20500, / 205 = 100.
                            float encoderSpeed = (float)job.Output;

                            // Guards against division by zero and against the -1 left by a failed
                            // divider calculation.
                            if (_dpiX > 0)
                                _peakEncoderSpeed = (float)Math.Round(encoderSpeed * 60 / 12 / _dpiX, 0);
                            else
                                _peakEncoderSpeed = -1;
                        }
                    }
                    catch (Exception ex)
                    {
                        _peakEncoderSpeed = -1;

                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                    }

                    // On a failed read this is skipped, so the label keeps the last shown value.
                    UpdateUI();
                }
                // Restarted even when the read fails, so polling carries on every 3000 ms.
                refreshTimer.Enabled = true;
            }
        }

        private void ResetPeakEncoderSpeedJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(ResetPeakEncoderSpeedJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                job.JobCompletedEvent -= ResetPeakEncoderSpeedJob_JobCompletedEvent;              

                // Runs whether or not the reset succeeded, so a rejected reset still unlocks the
                // parent form.
                this.ParentForm.Enabled = true;

                // Make sure the job has been completed successfully and the command has been executed successfully
                if (job.IsCommandResultSuccess)
                {
                    // -1 blanks the value until the next read brings the new peak.
                    _peakEncoderSpeed = -1;
                    // The label stays blank until the speed read queued after the reset completes.
                    UpdateUI();
                }
                else
                {
                    // Optional error message from user script execution        
                    if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
                    {
                        // A failed reset with no message is silent, and the old value stays on
                        // screen.
                        GeneralUtility.ShowError(this, job.CommandResultUIMessage, job.Title);
                    }
                }
            }
        }

        #endregion PrjiterJob Event Handlers

        #region Utility Methods

        private void UpdatePeakEncoderSpeed()
        {
            // Without a printer, nothing is queued and the timer stays off, because it is only
            // re-enabled by a completed speed read.
            if (_printer != null)
            {
                // Note: Use job list from PrepareRetrieveDataJobList() to insure consistency
                IList<PrinterConnectionModel.PrinterJob> jobList = PrepareRetrieveDataJobList();

                // Passing true and checking the result avoids queuing a second copy of these reads
                // while one is still pending.
                if (_printer.PrinterConnection.AddJobsIfNotExists(jobList, true))
                {
                    // Runs only when this call added the jobs; when copies are already pending,
                    // the ongoing execution completes them.
                    _printer.PrinterConnection.ExecutePrinterJob(null, false);
                }
            }
        }

        private void UpdateUI()
        {
            // Any negative value means unknown and shows an empty label; the fraction is cut off,
            // not rounded.
            valueLabel.Text = _peakEncoderSpeed >= 0 ? ((int)_peakEncoderSpeed).ToString() : string.Empty;
        }

        #endregion Utility Methods

        #region VS Generated

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns refreshTimer, so disposing it also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_PeakEncoderSpeed));
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.resetButton = new System.Windows.Forms.Button();
            this.valueLabel = new System.Windows.Forms.Label();
            this.peakSpeedLabel = new System.Windows.Forms.Label();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.closeButton = new System.Windows.Forms.Button();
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
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_peakencoderspeed;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // resetButton
            // 
            this.resetButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_peak_encoder_reset;
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.Name = "resetButton";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // valueLabel
            // 
            resources.ApplyResources(this.valueLabel, "valueLabel");
            this.valueLabel.Name = "valueLabel";
            // 
            // peakSpeedLabel
            // 
            resources.ApplyResources(this.peakSpeedLabel, "peakSpeedLabel");
            this.peakSpeedLabel.Name = "peakSpeedLabel";
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 3000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // closeButton
            // 
            this.closeButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // PrinterSetting_PeakEncoderSpeed
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.peakSpeedLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_PeakEncoderSpeed";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

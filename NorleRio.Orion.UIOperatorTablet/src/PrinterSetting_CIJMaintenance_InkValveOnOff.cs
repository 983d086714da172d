/*
 * Ends printing when the dialog loads, then lets the operator send "Open" or "Close" commands to
 * the printer's ink valve as INK_V jobs on the printer connection. Each button resets _status to
 * -1 and queues a job. The matching completion handler runs on the UI thread and sets _status to 1
 * after a successful open or 0 after a successful close. UpdateUI then enables the buttons and
 * starts or stops the timer from _status. While _status is 0, the timer blinks the status label
 * with the seconds elapsed since the close job completed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using NorleRio.Orion.UI;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.UIOperatorTablet.Properties;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_CIJMaintenance_InkValveOnOff : OrionFormBase
    {
        /// <summary>
        /// Set only by Initialize; Load and every job method dereference it, so Initialize has to
        /// run before the form loads.
        /// </summary>
        private PrinterModel _printer = null;
        private string _inProcessTextFormat;
        /// <summary>
        /// -1 while no result is known or a command is pending, 1 after a successful "Open" job, 0
        /// after a successful "Close" job.
        /// </summary>
        private int _status = -1;
        /// <summary>
        /// Time the last close job completed, succeeded or not; while it is DateTime.MinValue the
        /// tick handler shows nothing.
        /// </summary>
        private DateTime _offTime = DateTime.MinValue;
        private Button turnOnButton;
        private Label statusLabel;
        private System.ComponentModel.IContainer components;
        private Timer processTimer;
        private Button closeButton;
        private Button turnOffButton;
        private Label titleLabel;

        public PrinterSetting_CIJMaintenance_InkValveOnOff()
        {
            InitializeComponent();
        }

        public void Initialize(PrinterModel printer)
        {
            _printer = printer;
        }

        // ------------------------------------------------------------
        // events
        // ------------------------------------------------------------

        private void PrinterSetting_CIJMaintenance_InkValveOnOff_Load(object sender, EventArgs e)
        {
            // The label's designer text is kept as a format string with a {0} seconds slot, before
            // the tick handler overwrites the label text.
            _inProcessTextFormat = statusLabel.Text;
            closeButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CLOSE", new object[] { });
            // Printing is ended before any valve command is offered; the SP_END_PRINT job gets no
            // completion handler, so its outcome is not checked.
            TurnOffPrint();
            // With _status still -1, both buttons start enabled and the label stays hidden.
            UpdateUI();
        }

        private void PrinterSetting_CIJMaintenance_InkValveOnOff_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_status == 0)
            {
            }
        }

        private void turnOnButton_Click(object sender, EventArgs e)
        {
            TurnOnInkValve(true);
        }

        private void turnOffButton_Click(object sender, EventArgs e)
        {
            TurnOffInkValve(true);
        }

        private void processTimer_Tick(object sender, EventArgs e)
        {
            if (_status == 0 && _offTime != DateTime.MinValue)
            {
                TimeSpan ts = DateTime.Now - _offTime;

                // Elapsed time is rounded to whole seconds, so 12.6 s since the close shows 13.
                // With the 500 ms interval the label toggles visibility each tick, so it blinks
                // once per second.
                statusLabel.Text = string.Format(_inProcessTextFormat, (int)Math.Round(ts.TotalSeconds, 0));
                statusLabel.Visible = !statusLabel.Visible;
            }
        }

        // ------------------------------------------------------------
        // job events
        // ------------------------------------------------------------

        private void TurnOnInkValueJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Completion may be raised off the UI thread, so the handler re-runs itself
                // synchronously on the UI thread before touching controls or _status.
                this.Invoke(new EventHandler(TurnOnInkValueJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterJob job = sender as PrinterJob;
                if (job != null)
                {
                    // Unhooks this handler from the finished job.
                    job.JobCompletedEvent -= new EventHandler(TurnOnInkValueJob_JobCompletedEvent);

                    if (job.Succeeded)
                    {
                        // A job can succeed yet report a non-SUCCESS command result; then _status
                        // stays -1 and both buttons stay enabled.
                        if (job.CommandResult == TcpFtpCommandResultEnum.SUCCESS)
                        {
                            _status = 1;
                        }
                        UpdateUI();
                    }
                    else
                    {
                        // On failure _status stays -1, so both buttons are re-enabled before any
                        // error message appears.
                        UpdateUI();
                        if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
                        {
                            GeneralUtility.ShowError(this, job.CommandResultUIMessage, job.Title);
                        }
                    }
                }
            }
        }

        private void TurnOffInkValueJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(TurnOffInkValueJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterJob job = sender as PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= new EventHandler(TurnOffInkValueJob_JobCompletedEvent);

                    // Stamped before the success check; the timer only uses it once _status
                    // becomes 0.
                    _offTime = DateTime.Now;
                    if (job.Succeeded)
                    {
                        if (job.CommandResult == TcpFtpCommandResultEnum.SUCCESS)
                        {
                            _status = 0;
                        }
                        UpdateUI();
                    }
                    else
                    {
                        UpdateUI();
                        if (!string.IsNullOrEmpty(job.CommandResultUIMessage))
                        {
                            GeneralUtility.ShowError(this, job.CommandResultUIMessage, job.Title);
                        }
                    }
                }
            }
        }

        // ------------------------------------------------------------
        // helper methods
        // ------------------------------------------------------------

        private void TurnOffPrint()
        {
            PrinterJob printerJob = new PrinterJob(PrinterJobTypeEnum.SP_END_PRINT, null, null);
            _printer.PrinterConnection.AddJob(printerJob);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        private void TurnOnInkValve(bool attachHandler)
        {
            // Resetting to -1 stops the blink timer and hides the label until the completion
            // handler sets a new state.
            _status = -1;
            UpdateUI();
            PrinterJob printerJob = new PrinterJob(PrinterJobTypeEnum.INK_V, "Open", null);
            if (attachHandler) printerJob.JobCompletedEvent += new EventHandler(TurnOnInkValueJob_JobCompletedEvent);
            _printer.PrinterConnection.AddJob(printerJob);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        private void TurnOffInkValve(bool attachHandler)
        {
            _status = -1;
            UpdateUI();
            PrinterJob printerJob = new PrinterJob(PrinterJobTypeEnum.INK_V, "Close", null);
            if (attachHandler) printerJob.JobCompletedEvent += new EventHandler(TurnOffInkValueJob_JobCompletedEvent);
            _printer.PrinterConnection.AddJob(printerJob);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        private void UpdateUI()
        {
            // A button is disabled only while the valve is known to be in the state that button
            // would set.
            turnOnButton.Enabled = (_status != 1);
            turnOffButton.Enabled = (_status != 0);
            if (_status == 0)
            {
                if (!processTimer.Enabled) processTimer.Enabled = true;
            }
            else
            {
                if (processTimer.Enabled) processTimer.Enabled = false;
                statusLabel.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJMaintenance_InkValveOnOff));
            this.turnOnButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.processTimer = new System.Windows.Forms.Timer(this.components);
            this.closeButton = new System.Windows.Forms.Button();
            this.turnOffButton = new System.Windows.Forms.Button();
            this.titleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // turnOnButton
            // 
            resources.ApplyResources(this.turnOnButton, "turnOnButton");
            this.turnOnButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_start;
            this.turnOnButton.Name = "turnOnButton";
            this.turnOnButton.UseVisualStyleBackColor = true;
            this.turnOnButton.Click += new System.EventHandler(this.turnOnButton_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // processTimer
            // 
            this.processTimer.Interval = 500;
            this.processTimer.Tick += new System.EventHandler(this.processTimer_Tick);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // turnOffButton
            // 
            resources.ApplyResources(this.turnOffButton, "turnOffButton");
            this.turnOffButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_stop;
            this.turnOffButton.Name = "turnOffButton";
            this.turnOffButton.UseVisualStyleBackColor = true;
            this.turnOffButton.Click += new System.EventHandler(this.turnOffButton_Click);
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // PrinterSetting_CIJMaintenance_InkValveOnOff
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.closeButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.turnOnButton);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.turnOffButton);
            this.Controls.Add(this.titleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSetting_CIJMaintenance_InkValveOnOff";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterSetting_CIJMaintenance_InkValveOnOff_FormClosed);
            this.Load += new System.EventHandler(this.PrinterSetting_CIJMaintenance_InkValveOnOff_Load);
            this.ResumeLayout(false);

        }

        #endregion

    }
}

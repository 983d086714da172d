/*
 * Settings panel that shows a printer's production counter and resets it to zero.
 * InitializeInternal sets the NoApplyButton property, shows "?" and subscribes to the connection's
 * status updates. The retrieve job list reads the counter once, and the apply job list writes 0.
 * Both the read result and later status updates rewrite the same label, and closing the form
 * removes the status subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using static NorleRio.Orion.Model.PrinterConnectionModel;
using NorleRio.Orion.UI;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_ResetProdCounter : PrinterSettingPanelBaseForm
    {
        #region Field(s)

        /// <summary>
        /// Format string taken from the label's designer text; its first placeholder receives the
        /// counter. It is kept here because the label's text is overwritten on every update.
        /// </summary>
        string _currentValueTextFormat = null;

        #endregion

        #region Constructor(s)

        public PrinterSetting_ResetProdCounter()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Method(s)

        private void PrinterSetting_ResetProdCounter_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_printer != null)
            {
                // Removes the handler added in InitializeInternal so the connection stops calling
                // into a closed form. A new EventHandler matches the one that was added because
                // delegates compare by target and method.
                _printer.PrinterConnection.PrinterStatusDataUpdatedHandler -= new EventHandler(PrinterConnnection_PrinterStatusDataUpdatedHandler);
            }
        }

        #endregion

        #region Protected Method(s) - overriding

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            // Hidden Apply button
            props.SetProperty("NoApplyButton", true);

            // Must run before the first update, or string.Format would receive a null format and
            // throw.
            _currentValueTextFormat = this.valueLabel.Text;
            this.valueLabel.Text = string.Format(_currentValueTextFormat, "?");

            // Binding the event handler of PrinterStatus Data Updating
            _printer.PrinterConnection.PrinterStatusDataUpdatedHandler += new EventHandler(PrinterConnnection_PrinterStatusDataUpdatedHandler);
        }

        public override IList<PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // Read production counter job
            PrinterJob readProductionCounterJob = new PrinterJob(PrinterJobTypeEnum.ReadProductionCounter, null, null);
            // The handler unsubscribes itself when the job completes and casts Output to int. A
            // failed job leaves the label unchanged.
            readProductionCounterJob.JobCompletedEvent += new EventHandler(ReadProductionCounterJob_JobCompletedEvent);
            jobList.Add(readProductionCounterJob);

            return jobList;
        }

        public override IList<PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterJob> jobList = new List<PrinterJob>();

            // Reset production counter job
            PrinterJob resetProductionCounterJob = new PrinterJob(PrinterJobTypeEnum.SetProductionCounter, 0, null);
            // Writes 0 as the new counter value, which is the reset. No completion handler is
            // attached, so the label changes only when status data or a new read arrives.
            jobList.Add(resetProductionCounterJob);

            return jobList;
        }

        #endregion

        #region Private Method
                
        void ReadProductionCounterJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Completion may be raised off the UI thread. Invoke re-enters this handler on the UI
            // thread and blocks the caller until the label is updated.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(ReadProductionCounterJob_JobCompletedEvent), new object[] { sender, e });
                return;
            }

            PrinterJob job = sender as PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(ReadProductionCounterJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    int productionCounter = (int)job.Output;
                    UpdateCurrentProductionCounter(productionCounter);
                }
            }
        }

        /// <summary>
        /// PrinterStatus Data Updating event handler
        /// </summary>
        void PrinterConnnection_PrinterStatusDataUpdatedHandler(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(PrinterConnnection_PrinterStatusDataUpdatedHandler), new object[] { sender, e });
                return;
            }

            // Ignores senders other than this printer's connection.
            if (sender == _printer.PrinterConnection)
            {
                int productionCounter = _printer.PrinterConnection.StatusData.ProductionCounter;

                UpdateCurrentProductionCounter(productionCounter);
            }
        }

        /// <summary>
        /// Example: the format "Current: {0}" with a counter of 1250 gives "Current: 1250".
        /// </summary>
        private void UpdateCurrentProductionCounter(int productionCounter)
        {
            valueLabel.Text = string.Format(_currentValueTextFormat, productionCounter);
        }

        #endregion
    }
}

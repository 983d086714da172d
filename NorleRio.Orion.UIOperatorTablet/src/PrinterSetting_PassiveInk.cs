/*
 * Reads and writes two passive ink switches, count drops and combine bags, each shown as an on/off
 * pair of radio buttons. Two read jobs fill _countDrops and _combineBags, and each completion
 * handler redraws both pairs through UpdateUI. GetUIData copies the checked state back into the
 * fields, which PrepareApplyDataJobList then sends in two write jobs followed by a save job.
 * GetUIData must therefore run before the apply list is built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;


namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_PassiveInk : PrinterSettingPanelBaseForm
    {
        #region Private Variables

        /// <summary>
        /// Defaults to off, which UpdateUI shows until the read job for this setting completes.
        /// </summary>
        private bool _countDrops = false;

        private bool _combineBags = false;

        #endregion

        #region Public Variables

        public PrinterSetting_PassiveInk()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void countDropsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Checking one button of a pair unchecks the other, so both images are reset whichever
            // button raised the event.
            ThisUtils.SetRadioBoxImage(countDropsOnRadioButton, "button_count_drops");
            ThisUtils.SetRadioBoxImage(countDropsOffRadioButton, "button_float_only");
        }

        private void combineBagsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            ThisUtils.SetRadioBoxImage(combineBagsOnRadioButton, "button_combine_bags");
            ThisUtils.SetRadioBoxImage(combineBagsOffRadioButton, "button_combine_bags_false");
        }

        #endregion

        #region Overridden from PrinterSettingPanelBaseForm

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            // Only the title is set here; the printer and props arguments are not used.
            titleLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_PASSIVEINK");
        }
        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReadPassiveInkCountDrops, null);
            job.JobCompletedEvent += new EventHandler(GetInkCountDropsJob_JobCompletedEvent);
            jobs.Add(job);
            // Each read job has its own handler, which detaches itself after it runs once.
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReadPassiveInkCombineBags, null);
            job.JobCompletedEvent += new EventHandler(GetInkCombineBagsJob_JobCompletedEvent);
            jobs.Add(job);

            return jobs;
        }
        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobs = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WritePassiveInkCountDrops, _countDrops);
            jobs.Add(job);
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.WritePassiveInkCombineBags, _combineBags);
            jobs.Add(job);

            // The save job is added after both writes, as the last entry in the list.
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SavePassiveInkSettings, null);
            jobs.Add(job);

            return jobs;
        }
        public override bool GetUIData(bool prompt)
        {
            // Off is read as "on not checked", so a pair with neither button checked is sent as
            // false.
            _countDrops = countDropsOnRadioButton.Checked;
            _combineBags = combineBagsOnRadioButton.Checked;
            return true;
        }

        private void GetInkCountDropsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Completion may arrive off the UI thread, so the handler re-invokes itself on the UI
            // thread before it touches any controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetInkCountDropsJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetInkCountDropsJob_JobCompletedEvent;
                    // A failed job leaves both the field and the controls as they were.
                    if (job.Succeeded)
                    {
                        try
                        {
                            // A null or non-bool output throws here; the error shows the raw
                            // output, the field keeps its old value, and the UI is still
                            // refreshed.
                            _countDrops = (bool)job.Output;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                        }
                        UpdateUI();
                    }
                }
            }
        }
        private void GetInkCombineBagsJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetInkCombineBagsJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= GetInkCombineBagsJob_JobCompletedEvent;
                    if (job.Succeeded)
                    {
                        try
                        {
                            // Handled the same way as the count drops read, but for the combine
                            // bags switch.
                            _combineBags = (bool)job.Output;
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", ex.Message, job.Output));
                        }
                        // Whichever read finishes first redraws both pairs, using the default
                        // false for the setting not yet read.
                        UpdateUI();
                    }
                }
            }
        }
        #endregion

        #region Private Methods

        private void UpdateUI()
        {
            // The buttons of each pair share a panel, so checking one unchecks its partner and
            // raises CheckedChanged, which updates the images.
            if (_countDrops)
                countDropsOnRadioButton.Checked = true;
            else
                countDropsOffRadioButton.Checked = true;
            if (_combineBags)
                combineBagsOnRadioButton.Checked = true;
            else
                combineBagsOffRadioButton.Checked = true;
        }
        #endregion
    }
}

/*
 * Lets an operator pick one of the printer's active counters and overwrite its current value.
 * PrepareRetrieveDataJobList queues one GetActiveCounters job per head. Each successful completion
 * adds the counters it found and reloads the combo box. When the job created last completes, the
 * panel either closes (no counters) or selects the first counter and fetches its settings.
 * Selecting a counter blanks the fields, then a GetCounterInfo job fills them through UpdateUI.
 * Apply validates the input, disables the parent form and sends a SetCounterCurrent job, whose
 * completion re-enables the form and re-reads the counter. _counterInfo is the shared current
 * selection that every job reads from or writes to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PrinterSetting_Counter : PrinterSettingPanelBaseForm
    {
        //control

        private Label titleLabel;
        private PictureBox titlePictureBox;
        private ComboBox counterComboBox;
        private Label counterLabel;
        private NumericUpDown valueNumericUpDown;
        private Label newValueLabel;
        private Button applyButton;
        private Label typeLabel;
        private Label valueRangeLabel;
        private Label typePromptLabel;
        private Label valueRangePromptLabel;
        private TextBox valueTextBox;
        private Label currentValueLabel;
        private Label currentValuePromptLabel;

        /// <summary>
        /// Counters found on all heads. It is cleared at the start of each retrieval and appended
        /// to by each GetActiveCounters completion.
        /// </summary>
        List<CounterInfo> _counterInfoList = new List<CounterInfo>();
        /// <summary>
        /// The selected counter. It is null while a new selection loads, so UpdateUI shows the
        /// blank state. GenerateApplyDataJob reads it without a check, so it must be set before
        /// that call.
        /// </summary>
        CounterInfo _counterInfo = null;
        List<PropertyList> _elementNameList = new List<PropertyList>();
        /// <summary>
        /// Set after a SetCounterCurrent job succeeds; it makes NeedRefreshMessage return true.
        /// </summary>
        bool _counterChanged = false;
        /// <summary>
        /// JobId of the last GetActiveCounters job built. The completion handler compares against
        /// it to run the final select-or-close step once. It is -1 until jobs are prepared.
        /// </summary>
        int _lastGetActiveCountersJobId = -1;

        private System.ComponentModel.IContainer components = null;

        public PrinterSetting_Counter()
        {
            InitializeComponent();
        }

        public PrinterSetting_Counter(IList<PropertyList> elementNameList)
            : this()
        {
            // The local list is a copy, and a null argument leaves it empty. The original
            // argument, null included, is still passed to CounterInfo.SetElementNames.
            _elementNameList.Clear();

            if (elementNameList != null)
            {
                _elementNameList.AddRange(elementNameList);
            }

            CounterInfo.SetElementNames(elementNameList);
        }

        private void counterComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Clearing the selection before UpdateUI blanks the fields and disables Apply while
            // the new counter's settings are requested. The GetCounterInfo completion then calls
            // UpdateUI again with real data.
            _counterInfo = null;
            UpdateUI();
            _counterInfo = counterComboBox.SelectedItem as CounterInfo;
            if (_counterInfo != null) GetCounterInfo();
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // GetUIData(true) shows its own error message and moves focus. The parent stays
            // disabled until SetCounterInfoJob_JobCompletedEvent re-enables it.
            if (GetUIData(true))
            {
                this.ParentForm.Enabled = false;
                ApplyNewCounterValue();
            }
        }

        // PrinterSettingPanelBaseForm members

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params Object[] args)
        {
            // Sets NoApplyButton on the shared property list; this panel applies values through
            // applyButton_Click instead.
            props.SetProperty("NoApplyButton", true);

            // At this point the list is usually empty, so this shows the blank, disabled state
            // until the retrieval jobs complete.
            LoadCounterList();
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            _counterInfoList.Clear();

            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            PrinterConnectionModel.PrinterJob job;

            // Heads are numbered from 1. The job input is the head number, which the completion
            // handler casts back to int. With zero heads no job is built and the last JobId keeps
            // its earlier value.
            for (int head = 1; head <= _printer.Heads; head++)
            {
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetActiveCounters, head);
                job.JobCompletedEvent += new EventHandler(GetActiveCountersJob_JobCompletedEvent);
                jobList.Add(job);
                _lastGetActiveCountersJobId = job.JobId;
            }

            return jobList;
        }

        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();

            // Built without a completion handler, unlike the job sent by the panel's own Apply
            // button.
            PrinterConnectionModel.PrinterJob job = GenerateApplyDataJob(false);
            jobList.Add(job);

            return jobList;
        }

        // private methods

        private PrinterConnectionModel.PrinterJob GenerateApplyDataJob(bool attachHandler)
        {
            PrinterConnectionModel.PrinterJob job;
            // Input order is head, counter index, then the new value as a string.
            object input = new object[] { _counterInfo.Head, _counterInfo.Index, _counterInfo.Current };
            job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.SetCounterCurrent, input);

            if (attachHandler) job.JobCompletedEvent += new EventHandler(SetCounterInfoJob_JobCompletedEvent);

            return job;
        }

        public override bool GetUIData(bool prompt)
        {
            // Each check sets this control first, so the catch block can focus the control whose
            // input failed. With prompt false, no message is shown but focus still moves.
            Control focusedControl = null;

            try
            {
                _counterInfo = counterComboBox.SelectedItem as CounterInfo;

                focusedControl = counterComboBox;
                if (_counterInfo == null)
                {
                    throw new Exception(ThisUtils.GetResourceString("SETTING_COUNTER_ERROR_SELECTCOUNTER"));
                }

                focusedControl = valueNumericUpDown;
                if (_counterInfo.DataType == CounterElementDataFormatEnum.Numeric)
                {
                    if (string.IsNullOrWhiteSpace(valueNumericUpDown.Text))
                    {
                        throw new Exception(ThisUtils.GetResourceString("SETTING_COUNTER_ERROR_INPUTCURVALUE"));
                    }
                    // Numeric counters take the spinner value, whose limits UpdateUI set from the
                    // counter's range.
                    _counterInfo.Current = valueNumericUpDown.Value.ToString();
                }
                else
                {
                    // Upper-casing matches the text box's CharacterCasing.Upper, so comparisons in
                    // CurrentValueBetweenStartStop see the same form the user saw.
                    string current = valueTextBox.Text.Trim().ToUpperInvariant();

                    if (string.IsNullOrWhiteSpace(current))
                    {
                        throw new Exception(ThisUtils.GetResourceString("SETTING_COUNTER_ERROR_INPUTCURVALUE"));
                    }

                    if (!CurrentValueBetweenStartStop(current, _counterInfo))
                    {
                        throw new Exception(ThisUtils.GetResourceString("SETTING_COUNTER_ERROR_VALUEOUTOFRANGE"));
                    }

                    _counterInfo.Current = current;
                }
            }
            catch (Exception ex)
            {
                if (prompt && !string.IsNullOrWhiteSpace(ex.Message)) GeneralUtility.ShowError(this, ex.Message);
                if (focusedControl != null && focusedControl.CanFocus) focusedControl.Focus();
                return false;
            }

            return true;
        }

        public override bool NeedRefreshMessage()
        {
            // Also true when the base class records a successfully applied setting.
            return _counterChanged || _newSettingAppliedOK;
        }

        private void GetActiveCountersJob_JobCompletedEvent(object sender, EventArgs e)
        {
            // Job completion may arrive off the UI thread, so the handler re-invokes itself on the
            // control's thread before touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetActiveCountersJob_JobCompletedEvent), sender, e);
                return;
            }
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                // Unsubscribing stops a repeated completion from adding the same counters twice.
                job.JobCompletedEvent -= new EventHandler(GetActiveCountersJob_JobCompletedEvent);

                if (job.Succeeded)
                {
                    try
                    {
                        int head = (int)job.Input;
                        int[] activeCounters = job.Output as int[];
                        if (activeCounters != null && activeCounters.Length > 0)
                        {
                            for (int i = 0; i < activeCounters.Length; i++)
                            {
                                // Zero entries are skipped. For example, head 1 returning [3, 0,
                                // 5] adds counters (1,3) and (1,5).
                                if (activeCounters[i] > 0)
                                {
                                    CounterInfo counter = new CounterInfo(head, activeCounters[i]);
                                    _counterInfoList.Add(counter);
                                }
                            }
                        }
                    }
                    catch (Exception jobEx)
                    {
                        // The raw job output is shown with the message to help interpret a failed
                        // cast or parse.
                        GeneralUtility.ShowError(this, string.Format("{0}\n\n{1}", jobEx.Message, job.Output));
                    }

                    // The combo box is refreshed after every head so counters appear as each head
                    // reports. Failed jobs skip this block entirely, so a failed last job leaves
                    // nothing selected.
                    LoadCounterList();

                    if (job.JobId == _lastGetActiveCountersJobId)
                    {
                        if (_counterInfoList.Count == 0)
                        {
                            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SETTING_COUNTER_INFO_NOCOUNTER"));
                            ((IPrinterSettingParent)this.ParentForm).NotifyToClose();
                        }
                        else if (counterComboBox.Items.Count > 0)
                        {
                            counterComboBox.SelectedIndex = 0;
                            // Setting SelectedIndex from code does not raise
                            // SelectionChangeCommitted, so the handler is called directly to load
                            // the first counter's settings.
                            counterComboBox_SelectionChangeCommitted(counterComboBox, null);
                        }
                    }
                }
            }            
        }

        private void GetCounterInfoJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetCounterInfoJob_JobCompletedEvent), sender, e);
                return;
            }
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;

            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(GetCounterInfoJob_JobCompletedEvent);

                if (job.IsCommandResultSuccess)
                {
                    // Stores the device's setting string on the selected counter; UpdateUI only
                    // fills the fields when the counter reports IsReady.
                    _counterInfo.CounterSetting = job.Output as string;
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

        private void SetCounterInfoJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(SetCounterInfoJob_JobCompletedEvent), sender, e);
                return;
            }

            // Re-enabled before checking the result, so the form is usable again after both
            // success and failure.
            this.ParentForm.Enabled = true;
            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(SetCounterInfoJob_JobCompletedEvent);

                if (job.IsCommandResultSuccess)
                {
                    // Reloading the selection re-reads the counter from the printer, so the
                    // Current field shows the device's value rather than the typed one.
                    counterComboBox_SelectionChangeCommitted(this, null);
                    _counterChanged = true;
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

        private void GetCounterInfo()
        {
            if (_counterInfo != null)
            {
                PrinterConnectionModel.PrinterJob job;
                // Head and counter index identify the counter on the printer; the result comes
                // back as a string in job.Output.
                object input = new int[] { _counterInfo.Head, _counterInfo.Index };
                job = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.GetCounterInfo, input);
                job.JobCompletedEvent += new EventHandler(GetCounterInfoJob_JobCompletedEvent);
                _printer.PrinterConnection.AddJob(job);
                _printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }

        private void ApplyNewCounterValue()
        {
            if (_counterInfo != null)
            {
                List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
                PrinterConnectionModel.PrinterJob job = GenerateApplyDataJob(true);
                jobList.Add(job);
                _printer.PrinterConnection.AddJobs(jobList);
                _printer.PrinterConnection.ExecutePrinterJob(null, false);
            }
        }

        private void UpdateUI()
        {
            // For Down counters Start and Stop are swapped so the range reads low to high. For
            // example, Start "100" and Stop "1" display as "1 ~ 100".
            if (_counterInfo != null && _counterInfo.IsReady)
            {
                typeLabel.Text = _counterInfo.DataType.ToString();
                string start = _counterInfo.Start;
                string stop = _counterInfo.Stop;
                if (_counterInfo.Direction == CounterElementDirectionEnum.Down)
                {
                    start = _counterInfo.Stop;
                    stop = _counterInfo.Start;
                }
                valueRangeLabel.Text = string.Format("{0} ~ {1}", start, stop);
                currentValueLabel.Text = _counterInfo.Current;
                valueNumericUpDown.Visible = (_counterInfo.DataType == CounterElementDataFormatEnum.Numeric);
                valueTextBox.Visible = (_counterInfo.DataType != CounterElementDataFormatEnum.Numeric);
                if (_counterInfo.DataType == CounterElementDataFormatEnum.Numeric)
                {
                    // Minimum and Maximum are set before Value because NumericUpDown rejects a
                    // Value outside its current range.
                    valueNumericUpDown.Minimum = int.Parse(start);
                    valueNumericUpDown.Maximum = int.Parse(stop);
                    valueNumericUpDown.Value = int.Parse(_counterInfo.Current);
                }
                else
                {
                    valueTextBox.Text = _counterInfo.Current;
                }
                valueNumericUpDown.Enabled = true;
                valueTextBox.Enabled = true;
                applyButton.Enabled = true;
            }
            else
            {
                typeLabel.Text = string.Empty;
                valueRangeLabel.Text = string.Empty;
                currentValueLabel.Text = string.Empty;
                // In the blank state an empty, disabled text box shows in place of the spinner.
                valueNumericUpDown.Visible = false;
                valueTextBox.Visible = true;
                valueTextBox.Text = string.Empty;
                valueTextBox.Enabled = false;
                applyButton.Enabled = false;
            }

            // Enabled when there is a choice to make: more than one counter, or counters exist but
            // none is selected. A single selected counter leaves it disabled.
            counterComboBox.Enabled = (counterComboBox.Items.Count > 1 || (counterComboBox.Items.Count > 0 && counterComboBox.SelectedIndex < 0));
        }

        private void LoadCounterList()
        {
            counterComboBox.Items.Clear();
            counterComboBox.Items.AddRange(_counterInfoList.ToArray());
            // Restores the current selection after the rebuild; a null _counterInfo leaves nothing
            // selected.
            counterComboBox.SelectedItem = _counterInfo;
            UpdateUI();
        }

        /// <summary>
        /// Applies the same Down swap as UpdateUI, then parses each string by the counter's data
        /// type into a long and checks inclusively. Any parse failure returns false, which
        /// GetUIData reports as out of range.
        /// </summary>
        private bool CurrentValueBetweenStartStop(string current, CounterInfo counterInfo)
        {
            string start = counterInfo.Start;
            string stop = counterInfo.Stop;
            if (counterInfo.Direction == CounterElementDirectionEnum.Down)
            {
                start = counterInfo.Stop;
                stop = counterInfo.Start;
            }

            long startValue, stopValue, currentValue;
            if (CounterElementModel.TryParseCounterString(start, counterInfo.DataType, out startValue) &&
                CounterElementModel.TryParseCounterString(stop, counterInfo.DataType, out stopValue) &&
                CounterElementModel.TryParseCounterString(current, counterInfo.DataType, out currentValue))
            {
                return (startValue <= currentValue && currentValue <= stopValue);
            }

            return false;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The spinner's default 1 to 999999999 range is replaced by UpdateUI for
        /// numeric counters.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_Counter));
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.counterComboBox = new System.Windows.Forms.ComboBox();
            this.counterLabel = new System.Windows.Forms.Label();
            this.valueNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.newValueLabel = new System.Windows.Forms.Label();
            this.applyButton = new System.Windows.Forms.Button();
            this.typeLabel = new System.Windows.Forms.Label();
            this.valueRangeLabel = new System.Windows.Forms.Label();
            this.typePromptLabel = new System.Windows.Forms.Label();
            this.valueRangePromptLabel = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.currentValueLabel = new System.Windows.Forms.Label();
            this.currentValuePromptLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_counters;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // counterComboBox
            // 
            this.counterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.counterComboBox.DropDownWidth = 480;
            resources.ApplyResources(this.counterComboBox, "counterComboBox");
            this.counterComboBox.FormattingEnabled = true;
            this.counterComboBox.Name = "counterComboBox";
            this.counterComboBox.SelectionChangeCommitted += new System.EventHandler(this.counterComboBox_SelectionChangeCommitted);
            // 
            // counterLabel
            // 
            resources.ApplyResources(this.counterLabel, "counterLabel");
            this.counterLabel.Name = "counterLabel";
            // 
            // valueNumericUpDown
            // 
            resources.ApplyResources(this.valueNumericUpDown, "valueNumericUpDown");
            this.valueNumericUpDown.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.valueNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.valueNumericUpDown.Name = "valueNumericUpDown";
            this.valueNumericUpDown.Value = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            // 
            // newValueLabel
            // 
            resources.ApplyResources(this.newValueLabel, "newValueLabel");
            this.newValueLabel.Name = "newValueLabel";
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Name = "applyButton";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // typeLabel
            // 
            resources.ApplyResources(this.typeLabel, "typeLabel");
            this.typeLabel.Name = "typeLabel";
            // 
            // valueRangeLabel
            // 
            resources.ApplyResources(this.valueRangeLabel, "valueRangeLabel");
            this.valueRangeLabel.Name = "valueRangeLabel";
            // 
            // typePromptLabel
            // 
            resources.ApplyResources(this.typePromptLabel, "typePromptLabel");
            this.typePromptLabel.Name = "typePromptLabel";
            // 
            // valueRangePromptLabel
            // 
            resources.ApplyResources(this.valueRangePromptLabel, "valueRangePromptLabel");
            this.valueRangePromptLabel.Name = "valueRangePromptLabel";
            // 
            // valueTextBox
            // 
            this.valueTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.valueTextBox, "valueTextBox");
            this.valueTextBox.Name = "valueTextBox";
            // 
            // currentValueLabel
            // 
            resources.ApplyResources(this.currentValueLabel, "currentValueLabel");
            this.currentValueLabel.Name = "currentValueLabel";
            // 
            // currentValuePromptLabel
            // 
            resources.ApplyResources(this.currentValuePromptLabel, "currentValuePromptLabel");
            this.currentValuePromptLabel.Name = "currentValuePromptLabel";
            // 
            // PrinterSetting_Counter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.currentValueLabel);
            this.Controls.Add(this.currentValuePromptLabel);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.valueNumericUpDown);
            this.Controls.Add(this.valueRangeLabel);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.newValueLabel);
            this.Controls.Add(this.valueRangePromptLabel);
            this.Controls.Add(this.typePromptLabel);
            this.Controls.Add(this.counterLabel);
            this.Controls.Add(this.counterComboBox);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_Counter";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}

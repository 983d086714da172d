/*
 * Shows one row per possible printhead, each with an enable and a disable radio button, and reads
 * and writes each head's enable flag through printer jobs. InitializeInternal clones the
 * designer's single row for every further head and stacks the rows vertically. The retrieve list
 * fetches the print direction, whose word count decides how many rows are shown and later written,
 * plus each head's flag. Each completion handler updates _printheadEnabled and redraws through
 * UpdateUI. GetUIData copies the radio buttons back into _printheadEnabled, and the apply list
 * sends one set job per shown head.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System.Collections;

namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_PrintheadEnable : PrinterSettingPanelBaseForm
    {
        /// <summary>
        /// Indexed from 0 by head, while jobs number heads from 1. It is sized to the printer
        /// type's maximum head count.
        /// </summary>
        private bool[] _printheadEnabled = null;

        /// <summary>
        /// Parallel to _printheadEnabled. Element 0 holds the designer's controls, and the rest are
        /// created in InitializeInternal.
        /// </summary>
        private Label[] _headLabels = null;
        private RadioButton[] _enabledRadioButtons = null;
        private RadioButton[] _disabledRadioButtons = null;

        /// <summary>
        /// Number of leading heads shown and written on apply. It starts at the printer's head
        /// count and is replaced once the print direction arrives.
        /// </summary>
        private int _headCountFromDirection = 0;

        public PrinterSetting_PrintheadEnable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared by every enable button, including the cloned ones, so sender selects the control
        /// whose image is refreshed.
        /// </summary>
        private void enabledRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton control = sender as RadioButton;
            if (control != null)
                ThisUtils.SetRadioBoxImage(control, "button_headenable");
        }

        private void disabledRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton control = sender as RadioButton;
            if (control != null)
                ThisUtils.SetRadioBoxImage(control, "button_headdisable");
        }

        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            // Sizes are read from _printer, not from the printer argument.
            int maxHeadCount = _printer.PrinterType.MaxHeadCount;
            _headCountFromDirection = _printer.Heads;
            _printheadEnabled = new bool[maxHeadCount];

            _headLabels = new Label[maxHeadCount];
            _enabledRadioButtons = new RadioButton[maxHeadCount];
            _disabledRadioButtons = new RadioButton[maxHeadCount];

            _headLabels[0] = head1Label;
            _enabledRadioButtons[0] = enabledRadioButton;
            _disabledRadioButtons[0] = disabledRadioButton;

            // Row pitch equals the designer panel's height, so rows sit directly under each other.
            int offset = head1Panel.Height;
            for (int i = 0; i < maxHeadCount; i++)
            {
                if (i > 0)
                {
                    // Each row gets its own panel because WinForms makes radio buttons in one
                    // container mutually exclusive; a shared container would let only one button
                    // be checked across all heads. The local name hides the field, hence
                    // this.head1Panel for the template.
                    Panel head1Panel = new Panel();
                    head1Panel.Location = new Point(this.head1Panel.Left, this.head1Panel.Top + offset * i);
                    head1Panel.Size = this.head1Panel.Size;
                    this.Controls.Add(head1Panel);

                    _headLabels[i] = new Label();
                    // Coordinates are relative to the new panel, so copying the template's
                    // position puts the label at the same spot in every row.
                    _headLabels[i].Location = new Point(this.head1Label.Left, this.head1Label.Top);
                    _headLabels[i].Margin = _headLabels[i - 1].Margin;
                    _headLabels[i].Font = _headLabels[i - 1].Font;
                    _headLabels[i].AutoSize = _headLabels[i - 1].AutoSize;
                    _headLabels[i].Size = _headLabels[i - 1].Size;
                    _headLabels[i].TextAlign = _headLabels[i - 1].TextAlign;
                    head1Panel.Controls.Add(_headLabels[i]);

                    _enabledRadioButtons[i] = new RadioButton();
                    _enabledRadioButtons[i].Location = new Point(enabledRadioButton.Left, enabledRadioButton.Top);
                    _enabledRadioButtons[i].Margin = _enabledRadioButtons[i - 1].Margin;
                    _enabledRadioButtons[i].Image = _enabledRadioButtons[i - 1].Image;
                    _enabledRadioButtons[i].UseVisualStyleBackColor = _enabledRadioButtons[i - 1].UseVisualStyleBackColor;
                    _enabledRadioButtons[i].Appearance = _enabledRadioButtons[i - 1].Appearance;
                    _enabledRadioButtons[i].Size = _enabledRadioButtons[i - 1].Size;
                    _enabledRadioButtons[i].CheckedChanged += new EventHandler(enabledRadioButton_CheckedChanged);

                    _enabledRadioButtons[i].Image = ThisUtils.GetResourceImage("button_headenable");
                    head1Panel.Controls.Add(_enabledRadioButtons[i]);

                    _disabledRadioButtons[i] = new RadioButton();
                    _disabledRadioButtons[i].Location = new Point(disabledRadioButton.Left, disabledRadioButton.Top);
                    _disabledRadioButtons[i].Margin = _disabledRadioButtons[i - 1].Margin;
                    _disabledRadioButtons[i].Image = _disabledRadioButtons[i - 1].Image;
                    _disabledRadioButtons[i].UseVisualStyleBackColor = _disabledRadioButtons[i - 1].UseVisualStyleBackColor;
                    _disabledRadioButtons[i].Appearance = _disabledRadioButtons[i - 1].Appearance;
                    _disabledRadioButtons[i].Size = _disabledRadioButtons[i - 1].Size;
                    _disabledRadioButtons[i].CheckedChanged += new EventHandler(disabledRadioButton_CheckedChanged);

                    _disabledRadioButtons[i].Image = ThisUtils.GetResourceImage("button_headdisable");
                    head1Panel.Controls.Add(_disabledRadioButtons[i]);
                }

                // Head numbers shown to the operator start at 1.
                _headLabels[i].Text = ThisUtils.GetResourceString("OPERATOR_HEAD_NO_LABEL", new object[] { i + 1 });
            }

            // Example: a template panel at Top 60 with Height 80 and four heads gives rows at 60,
            // 140, 220 and 300, and a form height of 380.
            this.Height = head1Panel.Top + offset * maxHeadCount;

            titleLabel.Text = ThisUtils.GetResourceString("OPERATOR_SETTINGS_HEADENABLE");
            // At this point all flags are false and every head below _printer.Heads is shown,
            // until the retrieve jobs complete.
            UpdateUI();
        }


        /// <summary>
        /// Queues the direction fetch ahead of one flag fetch per possible head, whether or not
        /// that head will be shown. Each flag job's input is the 1-based head number.
        /// </summary>
        public override IList<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            List<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob> jobList = new List<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob>();
            NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob job = null;

            // Get print direction.
            job = new NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob(NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum.FetchPrintDirectionJob, null, null);
            job.JobCompletedEvent += new EventHandler(GetPrintDirectionJob_JobCompletedEvent);
            jobList.Add(job);

            // Get PH Enabled
            for (int i = 1; i <= _headLabels.Length; i++)
            {
                job = new NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob(NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum.FetchPrintheadEnableJob, i, null);
                job.JobCompletedEvent += new EventHandler(GetPrintheadEnableJob_JobCompletedEvent);
                jobList.Add(job);
            }

            return jobList;
        }

        public override IList<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            List<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob> jobList = new List<NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob>();

            NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob job = null;

            // Set PH Enabbled.
            for (int i = 0; i < _headCountFromDirection; i++)
            {
                job = new NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob(NorleRio.Orion.Model.PrinterConnectionModel.PrinterJobTypeEnum.SetPrintheadEnableJob, new object[] { (i + 1), _printheadEnabled[i] }, null);
                jobList.Add(job);
            }

            return jobList;
        }

        /// <summary>
        /// Copies every head, shown or hidden. A head counts as enabled only when its enable button
        /// is checked, and the method always returns true.
        /// </summary>
        public override bool GetUIData(bool prompt)
        {
            for (int i = 0; i < _printheadEnabled.Length; i++)
            {
                _printheadEnabled[i] = _enabledRadioButtons[i].Checked;
            }
            return true;
        }

        private void GetPrintDirectionJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetPrintDirectionJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob job = sender as NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= new EventHandler(GetPrintDirectionJob_JobCompletedEvent);
                    if (job.Succeeded)
                    {
                        string printDirection = job.Output as string;
                        if (printDirection != null)
                        {
                            // The head count is the number of space-separated words, capped at the
                            // array length. For example, "A B" with four possible heads gives 2,
                            // and an empty string still counts as one word.
                            string[] directions = printDirection.Split(' ');
                            if (directions != null) _headCountFromDirection = Math.Min(directions.Length, _printheadEnabled.Length);
                        }
                        // Falls back to the printer's head count when the resulting count is zero.
                        // A null or non-string output keeps the previous count.
                        if(_headCountFromDirection == 0)
                            _headCountFromDirection = _printer.Heads;
                        UpdateUI();
                    }
                }
            }
        }
        
        private void GetPrintheadEnableJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(GetPrintheadEnableJob_JobCompletedEvent), new object[] { sender, e });
            }
            else
            {
                NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob job = sender as NorleRio.Orion.Model.PrinterConnectionModel.PrinterJob;
                if (job != null)
                {
                    job.JobCompletedEvent -= new EventHandler(GetPrintheadEnableJob_JobCompletedEvent);
                    if (job.Succeeded)
                    {
                        // Input is the 1-based head number given when the job was built, so the
                        // flag is stored at headIndex - 1.
                        int headIndex = (int)job.Input;
                        bool enabled = (bool)job.Output;
                        if (headIndex >= 0 && headIndex <= _printheadEnabled.Length)
                        {
                            _printheadEnabled[headIndex - 1] = enabled;
                        }
                        // Redraws all rows each time a single head's flag arrives.
                        UpdateUI();
                    }
                }
            }
        }

        private void UpdateUI()
        {
            // Checking one button of a pair unchecks its partner in the same panel, and their
            // CheckedChanged handlers swap the images.
            for (int i = 0; i < _printheadEnabled.Length; i++)
            {
                if (_printheadEnabled[i])
                {
                    _enabledRadioButtons[i].Checked = true;
                }
                else
                {
                    _disabledRadioButtons[i].Checked = true;
                }
            }
            for (int i = 0; i < _headLabels.Length; i++)
            {
                Label headLabel = _headLabels[i];
                RadioButton enabledRadioButton = _enabledRadioButtons[i];
                RadioButton disabledRadioButton = _disabledRadioButtons[i];
                // Hides the label and both buttons of each row at or beyond
                // _headCountFromDirection. With a count of 2 out of 4, rows 3 and 4 are hidden,
                // but GetUIData still copies their flags.
                headLabel.Visible = enabledRadioButton.Visible = disabledRadioButton.Visible = (i < _headCountFromDirection);
            }
        }
    }
}

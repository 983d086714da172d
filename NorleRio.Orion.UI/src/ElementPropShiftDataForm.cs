/*
 * A modal dialog for editing a shift element: how many shifts there are, plus a start time and a
 * code for each shift. Showing it through EditDataUI stores the element, and the Load handler then
 * builds rows of controls up to the printer type's shift maximum and fills them from the element.
 * UpdateControlStatus enables the rows up to the chosen count and blanks the rest. On OK,
 * GetUIData validates the visible rows into the private arrays, and only then are they written
 * back to the same element inside one batch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public class ElementPropShiftDataForm : OrionFormBase, IDataEditorUI
    {
        #region Controls

        private System.Windows.Forms.TableLayoutPanel shiftTableLayoutPanel;
        private System.Windows.Forms.Label shiftNo1Label;
        private System.Windows.Forms.Label shiftTime1Label;
        private System.Windows.Forms.Label shiftCode1Label;
        private System.Windows.Forms.Label shift1Label;
        /// <summary>
        /// Template for the other rows: InitializeUI copies its Dock, Format, CustomFormat and
        /// ShowUpDown onto every picker it creates.
        /// </summary>
        private System.Windows.Forms.DateTimePicker shift1DateTimePicker;
        private System.Windows.Forms.TextBox shift1TextBox;
        private System.Windows.Forms.Label shiftNo2Label;
        private System.Windows.Forms.Label shiftTime2Label;
        private System.Windows.Forms.Label shiftCode2Label;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label totalShiftsLabel;
        private System.Windows.Forms.NumericUpDown totalShiftsNumericUpDown;
        private System.Windows.Forms.Button resetTimeButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropShiftDataForm));
            this.shift1DateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.shiftTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.shift1Label = new System.Windows.Forms.Label();
            this.shift1TextBox = new System.Windows.Forms.TextBox();
            this.shiftNo1Label = new System.Windows.Forms.Label();
            this.shiftTime1Label = new System.Windows.Forms.Label();
            this.shiftCode1Label = new System.Windows.Forms.Label();
            this.shiftCode2Label = new System.Windows.Forms.Label();
            this.shiftTime2Label = new System.Windows.Forms.Label();
            this.shiftNo2Label = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.totalShiftsLabel = new System.Windows.Forms.Label();
            this.totalShiftsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.resetTimeButton = new System.Windows.Forms.Button();
            this.shiftTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.totalShiftsNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // shift1DateTimePicker
            // 
            resources.ApplyResources(this.shift1DateTimePicker, "shift1DateTimePicker");
            this.shift1DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.shift1DateTimePicker.Name = "shift1DateTimePicker";
            this.shift1DateTimePicker.ShowUpDown = true;
            // 
            // shiftTableLayoutPanel
            // 
            resources.ApplyResources(this.shiftTableLayoutPanel, "shiftTableLayoutPanel");
            this.shiftTableLayoutPanel.Controls.Add(this.shift1DateTimePicker, 1, 0);
            this.shiftTableLayoutPanel.Controls.Add(this.shift1Label, 0, 0);
            this.shiftTableLayoutPanel.Controls.Add(this.shift1TextBox, 2, 0);
            this.shiftTableLayoutPanel.Name = "shiftTableLayoutPanel";
            // 
            // shift1Label
            // 
            resources.ApplyResources(this.shift1Label, "shift1Label");
            this.shift1Label.Name = "shift1Label";
            // 
            // shift1TextBox
            // 
            resources.ApplyResources(this.shift1TextBox, "shift1TextBox");
            this.shift1TextBox.Name = "shift1TextBox";
            // 
            // shiftNo1Label
            // 
            resources.ApplyResources(this.shiftNo1Label, "shiftNo1Label");
            this.shiftNo1Label.Name = "shiftNo1Label";
            // 
            // shiftTime1Label
            // 
            resources.ApplyResources(this.shiftTime1Label, "shiftTime1Label");
            this.shiftTime1Label.Name = "shiftTime1Label";
            // 
            // shiftCode1Label
            // 
            resources.ApplyResources(this.shiftCode1Label, "shiftCode1Label");
            this.shiftCode1Label.Name = "shiftCode1Label";
            // 
            // shiftCode2Label
            // 
            resources.ApplyResources(this.shiftCode2Label, "shiftCode2Label");
            this.shiftCode2Label.Name = "shiftCode2Label";
            // 
            // shiftTime2Label
            // 
            resources.ApplyResources(this.shiftTime2Label, "shiftTime2Label");
            this.shiftTime2Label.Name = "shiftTime2Label";
            // 
            // shiftNo2Label
            // 
            resources.ApplyResources(this.shiftNo2Label, "shiftNo2Label");
            this.shiftNo2Label.Name = "shiftNo2Label";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // totalShiftsLabel
            // 
            resources.ApplyResources(this.totalShiftsLabel, "totalShiftsLabel");
            this.totalShiftsLabel.Name = "totalShiftsLabel";
            // 
            // totalShiftsNumericUpDown
            // 
            resources.ApplyResources(this.totalShiftsNumericUpDown, "totalShiftsNumericUpDown");
            this.totalShiftsNumericUpDown.Maximum = new decimal(new int[] {
                    24,
                    0,
                    0,
                    0});
            this.totalShiftsNumericUpDown.Minimum = new decimal(new int[] {
                    2,
                    0,
                    0,
                    0});
            this.totalShiftsNumericUpDown.Name = "totalShiftsNumericUpDown";
            this.totalShiftsNumericUpDown.Value = new decimal(new int[] {
                    2,
                    0,
                    0,
                    0});
            this.totalShiftsNumericUpDown.ValueChanged += new System.EventHandler(this.totalShiftsNumericUpDown_ValueChanged);
            // 
            // resetTimeButton
            // 
            resources.ApplyResources(this.resetTimeButton, "resetTimeButton");
            this.resetTimeButton.Name = "resetTimeButton";
            this.resetTimeButton.UseVisualStyleBackColor = true;
            this.resetTimeButton.Click += new System.EventHandler(this.resetTimeButton_Click);
            // 
            // ElementPropShiftDataForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.resetTimeButton);
            this.Controls.Add(this.totalShiftsNumericUpDown);
            this.Controls.Add(this.totalShiftsLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.shiftCode2Label);
            this.Controls.Add(this.shiftTime2Label);
            this.Controls.Add(this.shiftNo2Label);
            this.Controls.Add(this.shiftCode1Label);
            this.Controls.Add(this.shiftTime1Label);
            this.Controls.Add(this.shiftNo1Label);
            this.Controls.Add(this.shiftTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElementPropShiftDataForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ElementPropShiftDataForm_Load);
            this.shiftTableLayoutPanel.ResumeLayout(false);
            this.shiftTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.totalShiftsNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Fields

        private List<Label> _shiftLabelControls = new List<Label>();
        /// <summary>
        /// The three lists are parallel by shift index, and index 0 holds the designer-made
        /// controls for shift 1.
        /// </summary>
        private List<DateTimePicker> _shiftStartTimeControls = new List<DateTimePicker>();
        private List<TextBox> _shiftCodeControls = new List<TextBox>();

        /// <summary>
        /// Overwritten by GetUIData before okButton_Click reads it, so this starting value is never
        /// written to the element.
        /// </summary>
        private int _totalShifts = 4;
        private ShiftElementModel _shiftElement;
        /// <summary>
        /// Filled by GetUIData only after validation passes, then handed to the element in
        /// okButton_Click.
        /// </summary>
        private string[] _shiftCodes;
        private DateTime[] _shiftStartTimes;

        #endregion

        #region Methods

        public ElementPropShiftDataForm()
        {
            this.InitializeComponent();
        }

        #region File Event Handlers:

        private void ElementPropShiftDataForm_Load(object sender, EventArgs e)
        {
            // Order matters: SetUIData indexes the control lists that InitializeUI fills.
            this.InitializeUI();
            this.SetUIData();
        }

        private void totalShiftsNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateControlStatus();
        }

        private void resetTimeButton_Click(object sender, EventArgs e)
        {
            int totalShifts = (int)totalShiftsNumericUpDown.Value;
            int shiftIntervalMin = 0;

            // The interval in minutes comes from whichever of 48 half-hours or 72 twenty-minute
            // steps the count divides. For 3 shifts, 48/3*30 = 480, giving 0:00, 8:00 and 16:00.
            // For 9 shifts, 72/9*20 = 160, giving 0:00, 2:40, 5:20 and so on. For 5 shifts,
            // integer division gives 48/5*30 = 270.
            if (48 % totalShifts == 0)
                shiftIntervalMin = 48 / totalShifts * 30;
            else if (72 % totalShifts == 0)
                shiftIntervalMin = 72 / totalShifts * 20;
            else
                shiftIntervalMin = 48 / totalShifts * 30;

            int shiftTotalMin = 0;
            for (int i = 0; i < totalShifts; ++i)
            {
                shiftTotalMin = shiftIntervalMin * i;
                // Only the hour and minute matter: the day is fixed, and GetUIData rebuilds times
                // on that same day, so comparisons ignore dates.
                _shiftStartTimeControls[i].Value = new DateTime(2019, 3, 6, (int)Math.Floor(shiftTotalMin / 60d), shiftTotalMin % 60, 0);
            }
        }

        #endregion

        #region Private Methods
        private void InitializeUI()
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");

            _shiftLabelControls.Add(shift1Label);
            _shiftStartTimeControls.Add(shift1DateTimePicker);
            _shiftCodeControls.Add(shift1TextBox);

            // Used when no element has been set yet. Otherwise the printer type of the element
            // decides how many rows get built.
            int max_total_shifts = 24;
            if (_shiftElement != null)
            {
                max_total_shifts = _shiftElement.PrintheadData.Printhead.Printer.PrinterType.MaxTotalShifts;
            }

            // Rows are split into two column groups. With 24 shifts, 12 go in each. Shift 2 lands
            // at row 1, column 0, and shift 13 at row 0, column 4, so the second group starts at
            // column 4.
            int shiftsPerColumn = (max_total_shifts + 1) / 2;
            for (int i = 2; i <= max_total_shifts; ++i)
            {
                int row = (i - 1) % shiftsPerColumn;
                int col = i <= shiftsPerColumn ? 0 : 4;

                Label shiftLabel = new Label();
                shiftLabel.Name = "shift" + i + "Label";
                shiftLabel.Dock = shift1Label.Dock;
                shiftLabel.Margin = shift1Label.Margin;
                shiftLabel.Text = i.ToString();
                shiftLabel.TextAlign = shift1Label.TextAlign;
                // Each new control takes the tab index of the same kind of control in the row
                // above plus 3, so tabbing moves label, time, code, then on to the next row.
                shiftLabel.TabIndex = _shiftLabelControls[i - 2].TabIndex + 3;
                this.shiftTableLayoutPanel.Controls.Add(shiftLabel, col++, row);

                DateTimePicker dateTimePicker = new DateTimePicker();
                dateTimePicker.Name = "shift" + i + "DateTimePicker";
                dateTimePicker.Dock = shift1DateTimePicker.Dock;
                dateTimePicker.Format = shift1DateTimePicker.Format;
                dateTimePicker.CustomFormat = shift1DateTimePicker.CustomFormat;
                dateTimePicker.ShowUpDown = shift1DateTimePicker.ShowUpDown;
                dateTimePicker.TabIndex = _shiftStartTimeControls[i - 2].TabIndex + 3;
                this.shiftTableLayoutPanel.Controls.Add(dateTimePicker, col++, row);

                TextBox shiftCodeTextBox = new TextBox();
                shiftCodeTextBox.Name = "shift" + i + "TextBox";
                shiftCodeTextBox.Dock = shift1TextBox.Dock;
                shiftCodeTextBox.MaxLength = shift1TextBox.MaxLength;
                shiftCodeTextBox.TabIndex = _shiftCodeControls[i - 2].TabIndex + 3;
                this.shiftTableLayoutPanel.Controls.Add(shiftCodeTextBox, col++, row);

                this._shiftLabelControls.Add(shiftLabel);
                this._shiftStartTimeControls.Add(dateTimePicker);
                this._shiftCodeControls.Add(shiftCodeTextBox);
            }

            //set default value
            totalShiftsNumericUpDown.Maximum = max_total_shifts;
            // Setting Value fires ValueChanged, which runs UpdateControlStatus. That is why every
            // row must already be in the lists.
            totalShiftsNumericUpDown.Value = max_total_shifts;
            // Spreads default start times across all the rows. SetUIData then overwrites the rows
            // the element supplies.
            resetTimeButton_Click(this, null);
        }

        private void SetUIData()
        {
            this.Text = string.Format(this.Text, _shiftElement.Id);

            int totalShifts = _shiftElement.TotalShifts;

            // NumericUpDown throws if this is outside 2 to the maximum set in InitializeUI. The
            // assignment also re-runs UpdateControlStatus through ValueChanged.
            totalShiftsNumericUpDown.Value = totalShifts;
            string[] shiftCodes = _shiftElement.GetShiftData();
            DateTime[] shiftStartTimes = _shiftElement.GetStartTime();
            // Assumes the time array is at least as long as the code array, and that neither is
            // longer than the number of built rows.
            for (int i = 0; i < shiftCodes.Length; ++i)
            {
                _shiftStartTimeControls[i].Value = shiftStartTimes[i];
                _shiftCodeControls[i].Text = shiftCodes[i];
            }

            UpdateControlStatus();
        }

        /// <summary>
        /// Copies the visible rows into _totalShifts, _shiftCodes and _shiftStartTimes, and returns
        /// false at the first rule broken. It focuses the offending control and shows the message
        /// only when prompt is true.
        /// </summary>
        private bool GetUIData(bool prompt)
        {
            Control errControl = null;
            try
            {
                //Get Shift Total
                _totalShifts = (int)totalShiftsNumericUpDown.Value;

                //Get Shift Codes
                _shiftCodes = new string[_totalShifts];
                for (int i = 0; i < _totalShifts; ++i)
                {
                    _shiftCodes[i] = _shiftCodeControls[i].Text;

                    // A blank code is always an error, whatever the value of prompt.
                    if (string.IsNullOrEmpty(_shiftCodes[i]))
                    {
                        errControl = _shiftCodeControls[i];
                        throw new Exception(ThisUtils.GetResourceString("SHIFTDATA_ERROR_BLANKNAME", i + 1));
                    }

                    for (int j = 0; j < i; ++j)
                    {
                        // A duplicate code is only a warning: the user may accept it. If prompt is
                        // false, duplicates pass without a check.
                        if (_shiftCodes[i] == _shiftCodes[j])
                        {
                            if (prompt)
                            {
                                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("SHIFTDATA_WARNING_SAMENAME", j + 1, i + 1)))
                                {
                                    errControl = _shiftCodeControls[i];
                                    // The empty message stops validation without an error box,
                                    // because the catch skips empty messages.
                                    throw new Exception(string.Empty);
                                }
                            }
                        }
                    }
                }

                //Get Start Time
                _shiftStartTimes = new DateTime[_totalShifts];
                for (int i = 0; i < _totalShifts; ++i)
                {
                    // Seconds are dropped, so two pickers that differ only in seconds count as the
                    // same time.
                    _shiftStartTimes[i] = new DateTime(2019, 3, 6,
                        _shiftStartTimeControls[i].Value.Hour,
                        _shiftStartTimeControls[i].Value.Minute,
                        0);

                    // Each start time must be strictly later than every earlier one. An equal or
                    // earlier time fails on the first earlier row that matches.
                    for (int j = 0; j < i; ++j)
                    {
                        if (_shiftStartTimes[i] == _shiftStartTimes[j])
                        {
                            errControl = _shiftStartTimeControls[i];
                            throw new Exception(ThisUtils.GetResourceString("SHIFTDATA_WARNING_SAMETIME", j + 1, i + 1));
                        }
                        else if (_shiftStartTimes[i] < _shiftStartTimes[j])
                        {
                            errControl = _shiftStartTimeControls[i];
                            throw new Exception(ThisUtils.GetResourceString("SHIFTDATA_ERROR_INVALIDTIMEORDER", j + 1, i + 1));
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (errControl != null && errControl.CanFocus)
                    errControl.Focus();

                if (prompt && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }
            }

            return false;
        }

        /// <summary>
        /// Update this control and sub-controls to right status
        /// Should be used in UI updating.
        /// </summary>
        private void UpdateControlStatus()
        {
            int totalShifts = (int)totalShiftsNumericUpDown.Value;

            // update control status of shifts setting area
            for (int i = 0; i < totalShifts; ++i)
            {
                _shiftLabelControls[i].Enabled = true;
                // Brings back the real format for rows that an earlier call had blanked.
                _shiftStartTimeControls[i].CustomFormat = _shiftStartTimeControls[0].CustomFormat;
                _shiftStartTimeControls[i].Enabled = true;
                _shiftCodeControls[i].Enabled = true;
            }

            for (int i = totalShifts; i < _shiftStartTimeControls.Count; ++i)
            {
                _shiftLabelControls[i].Enabled = false;
                _shiftStartTimeControls[i].Enabled = false;
                // A single space as the custom format makes the disabled picker look empty.
                _shiftStartTimeControls[i].CustomFormat = " ";
                _shiftCodeControls[i].Enabled = false;
                // Lowering the count clears the codes of the rows that are cut off, so raising it
                // again shows them empty.
                _shiftCodeControls[i].Text = string.Empty;
            }

            // The headers for the second column group are enabled only when rows past 12 are in
            // use.
            shiftNo2Label.Enabled = 
                shiftTime2Label.Enabled = 
                shiftCode2Label.Enabled =
                totalShifts > 12;
        }

        #endregion

        #region Public Methods

        public void SetData(object parms)
        {
            
        }

        public object GetData()
        {
            // Returns the element that EditDataUI received, which OK has changed in place rather
            // than copied.
            return this._shiftElement;
        }

        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
           // Not supported currently ...
            return false;
        }

        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            // Must happen before ShowDialog, because the Load handler reads the element. The
            // as-cast gives null for any other type.
            this._shiftElement = args[0] as ShiftElementModel;

            DialogResult result = this.ShowDialog(parent);

            Close();

            // OK is set only in okButton_Click after validation passes. Cancel, or closing the
            // window, returns false.
            return result == DialogResult.OK;
        }

        #endregion

        #region UI Control Event Handlers

        private void okButton_Click(object sender, EventArgs e)
        {
            if (this.GetUIData(true))
            {
                // The batch wraps the count, codes and times, so they are applied as one change.
                _shiftElement.BeginBatchSetProperties();
                _shiftElement.TotalShifts = this._totalShifts;
                _shiftElement.SetShiftData(this._shiftCodes);
                _shiftElement.SetStartTime(this._shiftStartTimes);
                _shiftElement.EndBatchSetProperties();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        #endregion

        #endregion
    }
}

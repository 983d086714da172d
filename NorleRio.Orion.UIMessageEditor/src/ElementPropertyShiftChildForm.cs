/*
 * Edits a shift element: a total shift count plus, for each shift, a start time and a code.
 * InitializeDataAndControls builds one row of controls per possible shift a single time, cloning
 * the designer's first row. After that, values move from the model into the working arrays
 * (SetDataInternal) and then into the controls (SetControlData), and back again through
 * GetControlData and GetDataInternal. Edits to the count, the times or the codes call
 * UpdateElementProperties. The reset routine spreads start times evenly over a day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIMessageEditor
{
    public class ElementPropertyShiftChildForm : ElementPropertyChildFormBase
    {
        private Label totalShiftsLabel;
        private ComboBox totalShiftsComboBox;
        private Label shiftCode2Label;
        private Label shiftTime2Label;
        private Label shiftNo2Label;
        private Label shiftCode1Label;
        private Label shiftTime1Label;
        private Label shiftNo1Label;
        private TableLayoutPanel shiftTableLayoutPanel;
        private DateTimePicker shift1DateTimePicker;
        private Label shift1Label;
        private TextBox shift1TextBox;
        private Button resetTimeButton;

        private IContainer components = null;
        private ShiftElementModel _shiftElement = null;
        private int _totalShifts = ShiftElementModel.DEFAULT_TOTAL_SHIFTS;
        /// <summary>
        /// Parallel lists in which index i holds the label, time picker and code box for shift i +
        /// 1. Index 0 is the designer's first row, and later indexes are added at runtime.
        /// </summary>
        private List<Label> _shiftLabelControls = new List<Label>();
        private List<DateTimePicker> _shiftStartTimeControls = new List<DateTimePicker>();
        private List<TextBox> _shiftCodeControls = new List<TextBox>();
        /// <summary>
        /// Working copy of the codes and start times, sized to _totalShifts by GetControlData or
        /// taken from the model by SetDataInternal.
        /// </summary>
        private string[] _shiftCodes;
        private DateTime[] _shiftStartTimes;

        public ElementPropertyShiftChildForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ElementPropertyShiftChildForm));
            this.totalShiftsLabel = new Label();
            this.totalShiftsComboBox = new ComboBox();
            this.shiftCode2Label = new Label();
            this.shiftTime2Label = new Label();
            this.shiftNo2Label = new Label();
            this.shiftCode1Label = new Label();
            this.shiftTime1Label = new Label();
            this.shiftNo1Label = new Label();
            this.shiftTableLayoutPanel = new TableLayoutPanel();
            this.shift1DateTimePicker = new DateTimePicker();
            this.shift1Label = new Label();
            this.shift1TextBox = new TextBox();
            this.resetTimeButton = new Button();
            this.shiftTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // totalShiftsLabel
            // 
            resources.ApplyResources(this.totalShiftsLabel, "totalShiftsLabel");
            this.totalShiftsLabel.Name = "totalShiftsLabel";
            // 
            // totalShiftsComboBox
            // 
            this.totalShiftsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.totalShiftsComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.totalShiftsComboBox, "totalShiftsComboBox");
            this.totalShiftsComboBox.Name = "totalShiftsComboBox";
            this.totalShiftsComboBox.SelectedIndexChanged += new EventHandler(this.totalShiftsComboBox_SelectedIndexChanged);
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
            // shiftCode1Label
            // 
            resources.ApplyResources(this.shiftCode1Label, "shiftCode1Label");
            this.shiftCode1Label.Name = "shiftCode1Label";
            // 
            // shiftTime1Label
            // 
            resources.ApplyResources(this.shiftTime1Label, "shiftTime1Label");
            this.shiftTime1Label.Name = "shiftTime1Label";
            // 
            // shiftNo1Label
            // 
            resources.ApplyResources(this.shiftNo1Label, "shiftNo1Label");
            this.shiftNo1Label.Name = "shiftNo1Label";
            // 
            // shiftTableLayoutPanel
            // 
            resources.ApplyResources(this.shiftTableLayoutPanel, "shiftTableLayoutPanel");
            this.shiftTableLayoutPanel.Controls.Add(this.shift1DateTimePicker, 1, 0);
            this.shiftTableLayoutPanel.Controls.Add(this.shift1Label, 0, 0);
            this.shiftTableLayoutPanel.Controls.Add(this.shift1TextBox, 2, 0);
            this.shiftTableLayoutPanel.Name = "shiftTableLayoutPanel";
            // 
            // shift1DateTimePicker
            // 
            resources.ApplyResources(this.shift1DateTimePicker, "shift1DateTimePicker");
            this.shift1DateTimePicker.Format = DateTimePickerFormat.Custom;
            this.shift1DateTimePicker.Name = "shift1DateTimePicker";
            this.shift1DateTimePicker.ShowUpDown = true;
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
            // resetTimeButton
            // 
            resources.ApplyResources(this.resetTimeButton, "resetTimeButton");
            this.resetTimeButton.Name = "resetTimeButton";
            this.resetTimeButton.UseVisualStyleBackColor = true;
            this.resetTimeButton.Click += new EventHandler(this.resetTimeButton_Click);
            // 
            // ElementPropertyShiftChildForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.resetTimeButton);
            this.Controls.Add(this.shiftCode2Label);
            this.Controls.Add(this.shiftTime2Label);
            this.Controls.Add(this.shiftNo2Label);
            this.Controls.Add(this.shiftCode1Label);
            this.Controls.Add(this.shiftTime1Label);
            this.Controls.Add(this.shiftNo1Label);
            this.Controls.Add(this.shiftTableLayoutPanel);
            this.Controls.Add(this.totalShiftsLabel);
            this.Controls.Add(this.totalShiftsComboBox);
            this.Name = "ElementPropertyShiftChildForm";
            this.shiftTableLayoutPanel.ResumeLayout(false);
            this.shiftTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns early while SetControlData is filling controls, so setting the count in code
        /// does not reset the start times the model already holds.
        /// </summary>
        private void totalShiftsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsInSettingData())
            {
                return;
            }
            resetTimeButton_Click(sender, e);
            generalUIDataChangedEventHandler(sender, e);
        }

        /// <summary>
        /// Reads the controls first, so the arrays match the chosen count and typed codes are kept.
        /// It then replaces every start time with evenly spaced ones and fills in any blank code
        /// with a default.
        /// </summary>
        private void resetTimeButton_Click(object sender, EventArgs e)
        {
            shiftTableLayoutPanel.SuspendLayout();
            GetControlData();
            int interval = 0;
            int totalMinutes;

            // Integer division runs before the multiply. For 3 shifts, 48 % 3 == 0 gives 16 * 30 =
            // 480 minutes, so the starts are 0:00, 8:00 and 16:00. For 9 shifts, 48 % 9 != 0 but
            // 72 % 9 == 0, giving 8 * 20 = 160 minutes, so 0:00, 2:40, 5:20 and so on. For 5
            // shifts neither divides, so 48 / 5 = 9 gives 270 minutes, so 0:00, 4:30 and so on up
            // to 18:00.
            if (48 % _totalShifts == 0)
            {
                interval = 48 / _totalShifts * 30;
            }
            else if (72 % _totalShifts == 0)
            {
                interval = 72 / _totalShifts * 20;
            }
            else
            {
                interval = 48 / _totalShifts * 30;
            }

            totalMinutes = 0;
            for (int i = 0; i < _totalShifts; i++)
            {
                totalMinutes = interval * i;
                // Only the hour and minute matter. The date is a fixed placeholder for the picker.
                _shiftStartTimes[i] = new DateTime(2000, 1, 1, totalMinutes / 60, totalMinutes % 60, 0);
            }

            for (int i = 0; i < _totalShifts; i++)
            {
                if (string.IsNullOrEmpty(_shiftCodes[i]))
                {
                    _shiftCodes[i] = ShiftElementModel.GetDefaultShiftData(i);
                }
            }

            SetControlData();
            shiftTableLayoutPanel.ResumeLayout();
            generalUIDataChangedEventHandler(sender, e);
        }

        private void generalUIDataChangedEventHandler(object sender, EventArgs e)
        {
            UpdateElementProperties();
        }

        /// <summary>
        /// Copies the model's count, times and codes into the working arrays before pushing them to
        /// the controls. SetControlData writes one row per code, so the model's arrays must not be
        /// longer than the row list.
        /// </summary>
        protected override void SetDataInternal()
        {
            _totalShifts = _shiftElement.TotalShifts;
            _shiftStartTimes = _shiftElement.GetStartTime();
            _shiftCodes = _shiftElement.GetShiftData();
            SetControlData();
        }

        /// <summary>
        /// Reads the controls before writing to the model, so the model receives only the currently
        /// visible rows.
        /// </summary>
        protected override void GetDataInternal()
        {
            GetControlData();
            _shiftElement.TotalShifts = _totalShifts;
            _shiftElement.SetShiftData(_shiftCodes);
            _shiftElement.SetStartTime(_shiftStartTimes);
        }

        /// <summary>
        /// The guard on an empty label list makes the control construction run only on the first
        /// call. Later calls only reapply the count and reset the times.
        /// </summary>
        protected override void InitializeDataAndControls()
        {
            _shiftElement = _element as ShiftElementModel;

            if (_shiftLabelControls.Count == 0)
            {
                shiftTableLayoutPanel.SuspendLayout();

                _shiftLabelControls.Add(shift1Label);
                _shiftStartTimeControls.Add(shift1DateTimePicker);
                _shiftCodeControls.Add(shift1TextBox);

                // Falls back to 24 rows when the element is not a ShiftElementModel. Otherwise the
                // printer type's maximum sets how many rows and combo entries exist.
                int totalShifts = 24;
                if (_shiftElement != null)
                {
                    totalShifts = _shiftElement.PrintheadData.Printhead.Printer.PrinterType.MaxTotalShifts;
                }

                totalShiftsComboBox.Items.Clear();
                // Counts start at 2, so a single shift cannot be chosen.
                for (int i = 2; i <= totalShifts; i++)
                {
                    totalShiftsComboBox.Items.Add(i);
                }

                int columnCount = shiftTableLayoutPanel.RowCount;
                Label tempLabel;
                DateTimePicker tempDateTimePicker;
                TextBox tempTextBox;
                int tempRow, tempCol;

                for (int i = 2; i <= totalShifts; i++)
                {
                    // Rows fill the first column group, starting at column 0, and then the second
                    // group at column 4. With RowCount 12, shift 12 lands at row 11, column 0, and
                    // shift 13 at row 0, column 4. Each new control's TabIndex is the previous
                    // shift's plus 3, so tabbing moves across a row before moving to the next
                    // shift.
                    tempRow = (i - 1) % columnCount;
                    tempCol = i <= columnCount ? 0 : 4;

                    tempLabel = new Label();
                    tempLabel.Name = "shift" + i + "Label";
                    tempLabel.Dock = shift1Label.Dock;
                    tempLabel.Margin = shift1Label.Margin;
                    tempLabel.Text = i.ToString();
                    tempLabel.TextAlign = shift1Label.TextAlign;
                    tempLabel.TabIndex = _shiftLabelControls[i - 2].TabIndex + 3;
                    shiftTableLayoutPanel.Controls.Add(tempLabel, tempCol++, tempRow);

                    tempDateTimePicker = new DateTimePicker();
                    tempDateTimePicker.Name = "shift" + i + "DateTimePicker";
                    tempDateTimePicker.Dock = shift1DateTimePicker.Dock;
                    tempDateTimePicker.Format = shift1DateTimePicker.Format;
                    tempDateTimePicker.CustomFormat = shift1DateTimePicker.CustomFormat;
                    tempDateTimePicker.ShowUpDown = shift1DateTimePicker.ShowUpDown;
                    tempDateTimePicker.TabIndex = _shiftStartTimeControls[i - 2].TabIndex + 3;
                    shiftTableLayoutPanel.Controls.Add(tempDateTimePicker, tempCol++, tempRow);

                    tempTextBox = new TextBox();
                    tempTextBox.Name = "shift" + i + "TextBox";
                    tempTextBox.Dock = shift1TextBox.Dock;
                    tempTextBox.MaxLength = shift1TextBox.MaxLength;
                    tempTextBox.TabIndex = _shiftCodeControls[i - 2].TabIndex + 3;
                    shiftTableLayoutPanel.Controls.Add(tempTextBox, tempCol++, tempRow);

                    _shiftLabelControls.Add(tempLabel);
                    _shiftStartTimeControls.Add(tempDateTimePicker);
                    _shiftCodeControls.Add(tempTextBox);
                }


                // Hooked up after every row exists, so designer-row and runtime-row controls share
                // one handler.
                foreach (DateTimePicker tp in _shiftStartTimeControls)
                {
                    tp.ValueChanged += new EventHandler(generalUIDataChangedEventHandler);
                }
                foreach (TextBox tb in _shiftCodeControls)
                {
                    tb.TextChanged += new EventHandler(generalUIDataChangedEventHandler);
                }

                // When every shift fits in the first column group, the panel is shortened in
                // proportion and loses its unused rows. The columns of the second group are
                // squeezed, and the width is cut back to the reset button's right edge.
                if (totalShifts <= shiftTableLayoutPanel.RowCount)
                {
                    if(totalShifts < shiftTableLayoutPanel.RowCount)
                    {
                        shiftTableLayoutPanel.Height = shiftTableLayoutPanel.Height * (totalShifts + 1) / shiftTableLayoutPanel.RowCount;
                        shiftTableLayoutPanel.RowCount = totalShifts;
                    }
                    shiftTableLayoutPanel.ColumnStyles[4].Width = 2f;
                    shiftTableLayoutPanel.ColumnStyles[5].Width = 2f;
                    shiftTableLayoutPanel.ColumnStyles[6].Width = 1f;
                    shiftTableLayoutPanel.Width = resetTimeButton.Right;
                }

                // Keeps the form from shrinking below the finished panel.
                this.MinimumSize = new Size(shiftTableLayoutPanel.Width, shiftTableLayoutPanel.Bottom);
                shiftTableLayoutPanel.ResumeLayout();
            }

            SetTotalShifts(_totalShifts);
            resetTimeButton_Click(this, null);
        }

        /// <summary>
        /// Checks only the visible rows. A blank code always fails. A repeated code fails only if
        /// promptError is set and the user answers no; the exception then has an empty message.
        /// Start times must strictly increase: an equal time or an earlier time than any previous
        /// shift throws, and the message uses 1-based shift numbers.
        /// </summary>
        protected override void ValidateUIDataInternal(bool promptError, ref Control errorCtrl)
        {
            int totalShifts = GetTotalShifts();

            string[] shiftcodes = new string[totalShifts];
            for (int i = 0; i < totalShifts; i++)
            {
                shiftcodes[i] = _shiftCodeControls[i].Text;
                if (string.IsNullOrEmpty(shiftcodes[i]))
                {
                    errorCtrl = _shiftCodeControls[i];
                    throw new Exception(ThisUtils.GetResourceString("SHIFTDATA_ERROR_BLANKNAME", i + 1));
                }
                for (int j = 0; j < i; j++)
                {
                    if (shiftcodes[i] == shiftcodes[j])
                    {
                        if (promptError)
                        {
                            if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("SHIFTDATA_WARNING_SAMENAME", j + 1, i + 1)))
                            {
                                errorCtrl = _shiftCodeControls[i];
                                throw new Exception(string.Empty);
                            }
                        }
                    }
                }
            }

            DateTime[] shiftStartTimes = new DateTime[totalShifts];
            for (int i = 0; i < totalShifts; i++)
            {
                // Uses one fixed date so only hour and minute are compared.
                shiftStartTimes[i] = new DateTime(2019, 3, 6, _shiftStartTimeControls[i].Value.Hour, _shiftStartTimeControls[i].Value.Minute, 0);
                for (int j = 0; j < i; j++)
                {
                    if (shiftStartTimes[i] == shiftStartTimes[j])
                    {
                        errorCtrl = _shiftStartTimeControls[i];
                        throw new Exception(ThisUtils.GetResourceString("SHIFTDATA_WARNING_SAMETIME", j + 1, i + 1));
                    }
                    if (shiftStartTimes[i] < shiftStartTimes[j])
                    {
                        errorCtrl = _shiftStartTimeControls[i];
                        throw new Exception(ThisUtils.GetResourceString("SHIFTDATA_ERROR_INVALIDTIMEORDER", j + 1, i + 1));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the default when the combo is empty. Because TryParse overwrites the out
        /// variable, text that does not parse yields 0.
        /// </summary>
        private int GetTotalShifts()
        {
            int totalShifts = ShiftElementModel.DEFAULT_TOTAL_SHIFTS;
            if (!string.IsNullOrEmpty(totalShiftsComboBox.Text))
                int.TryParse(totalShiftsComboBox.Text, out totalShifts);
            return totalShifts;
        }

        private void SetTotalShifts(int totalShifts)
        {
            totalShiftsComboBox.Text = totalShifts.ToString();

        }

        /// <summary>
        /// Rebuilds both arrays at the count shown in the combo, reading each visible row. Times
        /// are passed through DatetimeElementModel.GetTimePartOfDateTime.
        /// </summary>
        protected void GetControlData()
        {
            this._totalShifts = GetTotalShifts();
            this._shiftCodes = new string[_totalShifts];
            this._shiftStartTimes = new DateTime[_totalShifts];
            for (int i = 0; i < _totalShifts; i++)
            {
                this._shiftCodes[i] = _shiftCodeControls[i].Text;
                this._shiftStartTimes[i] = DatetimeElementModel.GetTimePartOfDateTime(_shiftStartTimeControls[i].Value);
            }
        }

        /// <summary>
        /// The Begin/EndSettingData pair marks the span in which the count handler skips its reset.
        /// </summary>
        protected void SetControlData()
        {
            BeginSettingData();

            SetTotalShifts(_totalShifts);
            for (int i = 0; i < _shiftCodes.Length; i++)
            {
                _shiftStartTimeControls[i].Value = _shiftStartTimes[i];
                _shiftCodeControls[i].Text = _shiftCodes[i];
            }

            UpdateControlStatus();
            EndSettingData();
        }

        /// <summary>
        /// Shows the first totalShifts rows with the first picker's format. Hidden rows get a blank
        /// " " format and lose their code text, so a later reset gives them default codes. The
        /// second set of column headers appears only above 12 shifts.
        /// </summary>
        protected void UpdateControlStatus()
        {
            int totalShifts = GetTotalShifts();

            for (int i = 0; i < totalShifts; i++)
            {
                _shiftLabelControls[i].Visible = true;
                _shiftStartTimeControls[i].CustomFormat = _shiftStartTimeControls[0].CustomFormat;
                _shiftStartTimeControls[i].Visible = true;
                _shiftCodeControls[i].Visible = true;
            }

            for (int i = totalShifts; i < _shiftStartTimeControls.Count; i++)
            {
                _shiftLabelControls[i].Visible = false;
                _shiftStartTimeControls[i].Visible = false;
                _shiftStartTimeControls[i].CustomFormat = " ";
                _shiftCodeControls[i].Visible = false;
                _shiftCodeControls[i].Text = string.Empty;
            }

            shiftNo2Label.Visible = shiftTime2Label.Visible = shiftCode2Label.Visible = totalShifts > 12;
        }
    }
}

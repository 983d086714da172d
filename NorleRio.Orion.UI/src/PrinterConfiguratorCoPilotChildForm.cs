/*
 * Lets a user view and edit one printer's print configuration and ink system settings, for up to
 * two printheads, in a Windows Forms child panel. The host first calls SetData with the
 * configuration model and printer. PlugIn then shows the panel and calls SetUIData, which reads
 * each property into its control: values are range-checked, features the printer lacks are hidden
 * or disabled, and distances are converted from dot counts to inches using CalculateDpiX.
 * Afterwards every control event calls UpdateConfigurationDataFromUI, which writes the values back
 * into the section, converts inches back to counts and notifies the model. GetData runs
 * ValidateData before one final write. The _inSetUIData flag stops write-back while controls are
 * still being filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Net;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// PrinterConfiguratorCoPilotPanel
    /// </summary>
    public class PrinterConfiguratorCoPilotChildForm : Form, IPropertiesPanel, IPluginPanelChild
    {
        #region Sub Class

        /// <summary>
        /// One entry in a camera selection combo box, built from one line of the scanner list file.
        /// An entry with an empty address stands for "no camera" and is always the first item in
        /// each list.
        /// </summary>
        private class SquidCheckCameraItem
        {
            /// <summary>
            /// Camera name taken from the second comma-separated field of the file line; stays
            /// empty when the line has no comma.
            /// </summary>
            public string CameraName = string.Empty;
            /// <summary>
            /// Camera address taken from the first comma-separated field; an empty value marks the
            /// "none" entry.
            /// </summary>
            public string CameraIPAdddress = string.Empty;

            /// <summary>
            /// Splits a line of the form "address,name". Fields past the second are ignored. A line
            /// without a comma fills only the address, and an empty string leaves both fields
            /// empty, because Split then returns one empty element.
            /// </summary>
            public void ParseString(string data)
            {
                // Resets both fields first, so reusing an item never keeps values from an earlier
                // parse.
                CameraName = CameraIPAdddress = string.Empty;
                string[] items = data.Split(',');
                if (items.Length > 1)
                    CameraName = items[1].ToString();
                if (items.Length > 0)
                    CameraIPAdddress = items[0].ToString();
            }

            /// <summary>
            /// Text shown in the combo box: the localized "none" resource string for the empty
            /// entry, otherwise "name(address)".
            /// </summary>
            public override string ToString()
            {
                if (string.IsNullOrEmpty(CameraIPAdddress))
                    return ThisUtils.GetResourceString("ALL_ITEM_NONE");
                    else return string.Format("{0}({1})",CameraName, CameraIPAdddress);
            }
        }

        #endregion

        #region UI Objects and Variables

        private GroupBox printerGroupBox;
        private GroupBox printheadGroupBox;
        private Label substrateDirectionLabel;
        private ComboBox substrateDirectionComboBox;

        private Label speedDetectionLabel;
        private ComboBox speedDetectionComboBox;

        private Label speedLabel;
        private NumericUpDown speedNumericUpDown;

        private Label encoderDividerLabel;
        private NumericUpDown encoderDividerNumericUpDown;

        private Label encoderTimeoutLabel;
        private NumericUpDown encoderTimeoutNumericUpDown;

        private Label encoderResolutionLabel;
        private ComboBox encoderResolutionComboBox;

        private Label trackEncoderDirectionLabel;
        private ComboBox trackEncoderDirectionComboBox;

        private Label encoderRotationDirectionLabel;
        private ComboBox encoderRotationDirectionComboBox;

        private Label printheadRotationLabel;
        private ComboBox printheadRotationComboBox;

        private Label delayLabel;
        private UcMeasureUnit delayMeasureUnit;

        private Label spitModeLabel;
        private ComboBox spitModeComboBox;
        
        private Label spitQuantityLabel;
        private NumericUpDown spitQuantityNumericUpDown;

        private Label spitPeriodInSecondsLabel;
        private NumericUpDown spitPeriodNumericUpDown;
        
        private Label spitDelayLabel;
        private NumericUpDown spitDelayNumericUpDown;
        
        private Label spitTimeoutLabel;

        private Label spitTriggerLabel;
        private ComboBox spitTriggerComboBox;

        private Label spitPeriodInColumnLabel;
        private DateTimePicker spitTimeoutDateTimePicker;
        private CheckBox inkCombineBagsCheckBox;
        private CheckBox inkCountDropsCheckBox;

        private Panel head2Panel;
        private DateTimePicker spitTimeout2DateTimePicker;
        private ComboBox spitMode2ComboBox;
        private NumericUpDown spitQuantity2NumericUpDown;
        private NumericUpDown spitPeriod2NumericUpDown;
        private NumericUpDown spitDelay2NumericUpDown;
        private ComboBox printheadRotation2ComboBox;
        private ComboBox substrateDirection2ComboBox;
        private ComboBox spitTrigger2ComboBox;
        private UcMeasureUnit delay2MeasureUnit;
        private Label head1Label;
        private Label head2Label;
        private Label spitPeriodInColumn2Label;
        private Label spitPeriodInSeconds2Label;
        private CheckBox startupPrintDisabledCheckBox;
        private CheckBox scanPartialMatchCheckBox;
        private ComboBox scanFailFallbackComboBox;
        private Label scanFailFallbackLabel;
        private GroupBox scanAndPrintGroupBox;

        private GroupBox cameraGroupBox;

        private CheckBox cameraEnabledCheckBox;
        private Label cameraNameLabel;
        private Label cameraDelayLabel;
        private NumericUpDown cameraTriggerSpeedNumericUpDown;
        private Label cameraTriggerSpeedLabel;

        private NumericUpDown cameraOutputDurationNumericUpDown;
        private Label cameraOutputDurationLabel;
        private NumericUpDown cameraLightDurationNumericUpDown;
        private Label cameraLightDurationLabel;

        private UcMeasureUnit cameraPostScanDelayMeasureUnit;

        private UcMeasureUnit cameraOutputDelayMeasureUnit;
        private Label cameraOutputDelayLabel;

        private UcMeasureUnit cameraPhotocellDistanceMeasureUnit;
        private Label cameraPhotocellDistanceLabel;

        private ComboBox dpiXComboBox;
        private Label dpiXLabel;

        private   GroupBox externalVerificationGroupBox;
        private ComboBox externalVerificationComboBox;
        private NumericUpDown externalVerificationPortUpDown;
        private Label externalVerificationPortLabel;
        private IPAddressControlLib.IPAddressControl externalVerificationIPAddressControl;
        private Label externalVerificationIPLabel;

        private ComboBox squidCheckCameraComboBox;
        private Button refreshScannerListButton;
        private ComboBox usbDisableComboBox;
        private Label usbDisableLabel;
        private ComboBox ledLightProfileComboBox;
        private Label ledLightProfileLabel;
        private ComboBox squidCheckCamera2ComboBox;
        private Label cameraName2Label;
        private CheckBox squidConnectPrintEnableCheckBox;

        /// <summary>
        /// Printer whose features, printhead types and head count decide which controls are shown
        /// and which ranges apply; SetData assigns it, and it must be set before PlugIn runs
        /// SetUIData.
        /// </summary>
        private PrinterModel _printer = null;
        /// <summary>
        /// Configuration model that this panel reads and writes in place; GetData returns this same
        /// instance after it has been updated.
        /// </summary>
        private PrinterConfigurationModel _configuration = null;
        /// <summary>
        /// Set by SetData when the printer supports a fractional encoder divider; it switches the
        /// speed box into the mode where values below 3 use one decimal place.
        /// </summary>
        private bool bSupportsSpeedWithDecimal = false;
        /// <summary>
        /// Last speed value accepted by speedNumericUpDown_ValueChanged; together with
        /// LastSpeedKeyPressed it detects a step across the 3 boundary.
        /// </summary>
        private decimal PreviousSpeedValue = 0;
        /// <summary>
        /// Direction of the most recent speed change, taken from arrow clicks, the mouse wheel or
        /// key presses, used to pick 3 or 2.9 when crossing the boundary.
        /// </summary>
        private Keys LastSpeedKeyPressed = Keys.None;
        private CheckBox autoDataRamDiskCheckBox;
        /// <summary>
        /// Starts true so that control events raised before SetUIData finishes write nothing;
        /// UpdateConfigurationDataFromUI returns at once while it is true.
        /// </summary>
        private bool _inSetUIData = true;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region UI Handlers

        /// <summary>
        /// Shared handler for most controls: any edit is written straight back into the
        /// configuration model.
        /// </summary>
        private void configurationDataValueChangedHandler(object sender, EventArgs e)
        {
            UpdateConfigurationDataFromUI();
        }

        /// <summary>
        /// Handler for controls that change which other controls apply, such as speed detection,
        /// spit mode, camera enable and verification type: enable states are refreshed first, then
        /// the data is written.
        /// </summary>
        private void configurationDataValueChangedHandler2(object sender, EventArgs e)
        {
            UpdateControlStatus();
            configurationDataValueChangedHandler(sender, e);
        }

        /// <summary>
        /// Replaces the default wheel step so that the direction is recorded and the step never
        /// goes past Minimum or Maximum; a step that would overshoot is dropped.
        /// </summary>
        private void speedNumericUpDown_MouseWheel(object sender, MouseEventArgs e)
        {
            //For opeartion completed, we need to set Handled property to true
            HandledMouseEventArgs hme = e as HandledMouseEventArgs;
            // Marking the event handled stops the control from applying its own wheel step as
            // well, which would change the value twice.
            if (hme != null)
                hme.Handled = true;

            // A positive Delta means the wheel turned up. Example: value 2.9, increment 0.1,
            // Maximum 10 gives 3.0, and LastSpeedKeyPressed becomes Up before ValueChanged runs.
            if (e.Delta > 0 && speedNumericUpDown.Value + speedNumericUpDown.Increment <= speedNumericUpDown.Maximum)
            {
                LastSpeedKeyPressed = Keys.Up;
                speedNumericUpDown.Value += speedNumericUpDown.Increment;
            }
            else if (e.Delta < 0 && speedNumericUpDown.Value - speedNumericUpDown.Increment >= speedNumericUpDown.Minimum)
            {
                LastSpeedKeyPressed = Keys.Down;
                speedNumericUpDown.Value -= speedNumericUpDown.Increment;
            }
        }

        /// <summary>
        /// Records whether an arrow button was clicked, so that speedNumericUpDown_ValueChanged can
        /// tell an upward step from a downward one.
        /// </summary>
        private void speedNumericUpDown_Click(object sender, EventArgs e)
        {
            MouseEventArgs me = e as MouseEventArgs;
            if (me != null)
            {
                //User not clicked to the arrow buttons
                if (me.X <= speedNumericUpDown.Controls[1].Width + 1) return;

                // User clicked to the arrow buttons
                if (me.Y <= speedNumericUpDown.Controls[1].Height / 2)  // arrow up button
                {
                    LastSpeedKeyPressed = Keys.Up;
                }
                else // arrow down button
                {
                    LastSpeedKeyPressed = Keys.Down;
                }
            }
        }

        /// <summary>
        /// Stores the raw key code of every key pressed in the box; only Up and Down affect the
        /// boundary handling in ValueChanged.
        /// </summary>
        private void speedNumericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            LastSpeedKeyPressed = (Keys)Enum.Parse(typeof(Keys), ((int)e.KeyCode).ToString());
        }

        /// <summary>
        /// Filters typed characters: control keys such as backspace, digits, and at most one
        /// decimal separator of the current culture.
        /// </summary>
        private void speedNumericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The separator comes from the thread's culture, so it is a comma under cultures that
            // write "2,5" and a dot under others.
            char localDecimalSeparator = Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            // Only allow data char/numbers and make sure no more than one dot
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != localDecimalSeparator)
            {
                // Handled = true swallows the character, so letters and signs never reach the
                // text.
                e.Handled = true;
            }

            // only allow one decimal point
            if (e.KeyChar == localDecimalSeparator && (sender as NumericUpDown).Text
                    .IndexOf(localDecimalSeparator) > -1)
            {
                // A second separator is rejected when the text already contains one; the check
                // looks at the whole text, not at the selected part.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the decimal rule when fractional speed is supported: values of 3 or more are
        /// whole numbers stepped by 1, values below 3 have one decimal place stepped by 0.1.
        /// Without that support the value is passed on unchanged.
        /// </summary>
        private void speedNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            decimal newValue = PreviousSpeedValue;    // convery default to integer value
            if (bSupportsSpeedWithDecimal)
            {
                // Example: with the value at 4 and Down pressed, the box shows 3; that is still at
                // least 3, so it is rounded to 3 with step 1.
                if (speedNumericUpDown.Value >= 3) // No decimal number is acceptable from here up.
                {
                    newValue = Math.Round(speedNumericUpDown.Value, 0);
                    speedNumericUpDown.DecimalPlaces = 0;
                    speedNumericUpDown.Increment = 1;
                    // Coming up from 2.9 with the Up arrow must land on exactly 3, so the result
                    // is pinned to 3 regardless of rounding.
                    if (PreviousSpeedValue == 2.9M && LastSpeedKeyPressed == Keys.Up)
                        newValue = 3;
                }
                else
                {
                    // Below 3 the value is rounded to one decimal place, so a typed 2.46 is stored
                    // as 2.5.
                    newValue = Math.Round(speedNumericUpDown.Value, 1);
                    speedNumericUpDown.DecimalPlaces = 1;
                    speedNumericUpDown.Increment = 0.1M;
                    // With the value at 3 and step 1, Down first yields 2. This case turns it into
                    // 2.9, so stepping down continues in tenths instead of jumping a whole unit.
                    if (PreviousSpeedValue == 3 && LastSpeedKeyPressed == Keys.Down)
                        newValue = 2.9M;
                }
                // Setting Value here raises ValueChanged again when the number differs; on that
                // second pass PreviousSpeedValue still holds the old value, so the same rounding
                // produces the same result and the handler settles.
                speedNumericUpDown.Value = newValue;
                PreviousSpeedValue = newValue;
            }
            // The write-back happens in both modes, after any correction, so the stored speed is
            // the rounded value.
            configurationDataValueChangedHandler(sender, e);
        }

        /// <summary>
        /// With more than one head, head 1's trigger distance may not exceed head 2's; raising head
        /// 1 above head 2 pushes head 2 up to the same value. Example: head 1 set to 1.2 in while
        /// head 2 is 1.0 in makes head 2 1.2 in.
        /// </summary>
        private void delayMeasureUnit_ValueChanged(object sender, EventArgs e)
        {
            if (_printer.Heads > 1)
            {
                if (delayMeasureUnit.InchesValue > delay2MeasureUnit.InchesValue)
                {
                    delay2MeasureUnit.InchesValue = delayMeasureUnit.InchesValue;
                }
            }
            configurationDataValueChangedHandler(sender, e);
        }

        /// <summary>
        /// The opposite of the head 1 rule: lowering head 2 below head 1 pulls head 1 down, so head
        /// 1 never ends up greater than head 2.
        /// </summary>
        private void delay2MeasureUnit_ValueChanged(object sender, EventArgs e)
        {
            if (_printer.Heads > 1)
            {
                if (delayMeasureUnit.InchesValue > delay2MeasureUnit.InchesValue)
                {
                    delayMeasureUnit.InchesValue = delay2MeasureUnit.InchesValue;
                }
            }
            configurationDataValueChangedHandler(sender, e);
        }

        /// <summary>
        /// Snaps the trigger speed to a multiple of 0.5 when the control loses focus; see
        /// RoundToHalf for how ties are rounded.
        /// </summary>
        void cameraTriggerSpeedNumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Make sure the input is 0.5 factor.
            decimal enteredValue = RoundToHalf(this.cameraTriggerSpeedNumericUpDown.Value);
            this.cameraTriggerSpeedNumericUpDown.Value = enteredValue;
        }


        #endregion

        #region UI Update Control Status

        /// <summary>
        /// Downloads a fresh scanner list from the printer and rebuilds both camera combos, keeping
        /// each current selection where the new list still holds it. When the download call returns
        /// false the combos are left untouched.
        /// </summary>
        private void refreshScannerListButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Both combo boxes are handled the same way, so camera 2 keeps its own selection as
            // well.
            ComboBox[] cameraComboBoxes = new ComboBox[] { squidCheckCameraComboBox, squidCheckCamera2ComboBox };
            if (Host.PrinterConnectionPanelInstance.DownloadSquidCheckScannerListFile(_printer, true))
            {
                string cameraName;
                string cameraIPAddress;
                foreach (ComboBox cameraComboBox in cameraComboBoxes)
                {
                    // The selection is read before the list is reloaded, because
                    // LoadSquidCheckCameraList clears the items and selects the "none" entry.
                    GetSelectedSquidCheckCamera(cameraComboBox, out cameraName, out cameraIPAddress);
                    LoadSquidCheckCameraList(cameraComboBox);
                    // Re-selects by name and address, falling back to the "none" entry when
                    // neither is found in the new file.
                    SelectSquidCheckCamera(cameraComboBox, cameraName, cameraIPAddress);
                }
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Validates first and writes to the model only when validation passes, so GetData never
        /// returns data that failed a check.
        /// </summary>
        private bool GetUIData(bool promptError)
        {
            if (ValidateData(promptError))
            {
                UpdateConfigurationDataFromUI();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the rules that tie controls together: encoder controls follow speed detection,
        /// options follow printer features, spit fields follow each head's spit mode, and
        /// verification fields follow the verification type. It is called after loading and by
        /// configurationDataValueChangedHandler2.
        /// </summary>
        private void UpdateControlStatus()
        {
            // Encoder (Start)
            //
            if (speedDetectionComboBox.SelectedIndex == (int)PrinterConfigurationHelper.CoPilotSpeedDetectionEnum.Static)
            {
                // Static speed mode: a fixed speed is typed in, so every encoder setting is
                // disabled.
                speedNumericUpDown.Enabled = true;
                encoderDividerNumericUpDown.Enabled = false;
                encoderTimeoutNumericUpDown.Enabled = false;
                encoderResolutionComboBox.Enabled = false;
                trackEncoderDirectionComboBox.Enabled = false;
                encoderRotationDirectionComboBox.Enabled = false;
                // Makes sure the resolution box has a selection even though it is disabled, so its
                // value can still be written back.
                if (encoderResolutionComboBox.SelectedIndex < 0)
                {
                    encoderResolutionComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                speedNumericUpDown.Enabled = false;
                // A divider range with Minimum equal to Maximum offers a single value, so the box
                // is enabled only when there is more than one value to choose.
                encoderDividerNumericUpDown.Enabled = (encoderDividerNumericUpDown.Minimum < encoderDividerNumericUpDown.Maximum);
                encoderTimeoutNumericUpDown.Enabled = true;
                bool hasDirectionControl = false;
                // Resolution stays disabled in encoder mode; the two direction boxes are enabled
                // only when the printer supports adaptive encoder direction.
                encoderResolutionComboBox.Enabled = false; trackEncoderDirectionComboBox.Enabled = encoderRotationDirectionComboBox.Enabled = hasDirectionControl = _printer.IsFeatureSupported(PrinterFeatureEnum.CoPilotEncoderDirectionAdaptive);
            }

            // The connect-print option is offered only while the camera check box is off and the
            // printer supports the feature; turning the camera on therefore clears and disables
            // it.
            squidConnectPrintEnableCheckBox.Enabled = (cameraEnabledCheckBox.Checked == false && _printer.IsFeatureSupported(PrinterFeatureEnum.SquidConnect)); // Squid camera is used, set to unchecked/disabled
            if (!squidConnectPrintEnableCheckBox.Enabled) {
                squidConnectPrintEnableCheckBox.Checked = false;
            }

            // The RAM disk option follows the printer feature, and an unsupported option is also
            // unchecked so that no stale true value is shown.
            autoDataRamDiskCheckBox.Enabled = _printer.IsFeatureSupported(PrinterFeatureEnum.AutoDataRamDisk);
            if (!autoDataRamDiskCheckBox.Enabled) {
                autoDataRamDiskCheckBox.Checked = false;
            }

            //
            // Encoder (End)

            // Spit (Start)
            //
            int index = spitModeComboBox.SelectedIndex;
            // Disabled, Auto and Shake measure the spit period in seconds; Continuous and
            // ColumnDrop measure it in columns, so only the matching unit label is shown.
            if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled || index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Auto || index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Shake)
            {
                spitPeriodInColumnLabel.Visible = false;
                spitPeriodInSecondsLabel.Visible = true;
            }
            else
            {
                spitPeriodInSecondsLabel.Visible = false;
                spitPeriodInColumnLabel.Visible = true;
            }

            // The quantity and period ranges are reset for the selected mode before enabling the
            // boxes, so their limits always match the unit shown.
            UpdatePrintheadSpitParamValueRange(index, this.spitQuantityNumericUpDown, this.spitPeriodNumericUpDown);

            // Enable states per mode: Disabled turns all spit fields off; Auto turns all on;
            // Continuous uses period, timeout and trigger; ColumnDrop also uses delay; Shake uses
            // only quantity and period. An index matching none of these leaves the states
            // unchanged.
            if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled)
            {
                spitQuantityNumericUpDown.Enabled = false;
                spitPeriodNumericUpDown.Enabled = false;
                spitDelayNumericUpDown.Enabled = false;
                spitTimeoutDateTimePicker.Enabled = false;
                spitTriggerComboBox.Enabled = false;
            }
            else if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Auto)
            {
                spitQuantityNumericUpDown.Enabled = true;
                spitPeriodNumericUpDown.Enabled = true;
                spitDelayNumericUpDown.Enabled = true;
                spitTimeoutDateTimePicker.Enabled = true;
                spitTriggerComboBox.Enabled = true; 
            }
            else if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Continuous)
            {
                spitQuantityNumericUpDown.Enabled = false;
                spitPeriodNumericUpDown.Enabled = true;
                spitDelayNumericUpDown.Enabled = false;
                spitTimeoutDateTimePicker.Enabled = true;
                spitTriggerComboBox.Enabled = true;
            }
            else if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.ColumnDrop)
            {
                spitQuantityNumericUpDown.Enabled = false;
                spitPeriodNumericUpDown.Enabled = true;
                spitDelayNumericUpDown.Enabled = true;
                spitTimeoutDateTimePicker.Enabled = true;
                spitTriggerComboBox.Enabled = true; 
            }
            else if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Shake)
            {
                spitQuantityNumericUpDown.Enabled = true;
                spitPeriodNumericUpDown.Enabled = true;
                spitDelayNumericUpDown.Enabled = false;
                spitTimeoutDateTimePicker.Enabled = false;
                spitTriggerComboBox.Enabled = false; 
            }

            // Head 2 follows exactly the same rules, using its own spit mode box and controls.
            index = spitMode2ComboBox.SelectedIndex;
            if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled || index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Auto || index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Shake)
            {
                spitPeriodInColumn2Label.Visible = false;
                spitPeriodInSeconds2Label.Visible = true;
            }
            else
            {
                spitPeriodInSeconds2Label.Visible = false;
                spitPeriodInColumn2Label.Visible = true;
            }

            // Uses the same range rules as head 1, applied to head 2's quantity and period boxes.
            UpdatePrintheadSpitParamValueRange(index, this.spitQuantity2NumericUpDown, this.spitPeriod2NumericUpDown);

            if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled)
            {
                spitQuantity2NumericUpDown.Enabled = false;
                spitPeriod2NumericUpDown.Enabled = false;
                spitDelay2NumericUpDown.Enabled = false;
                spitTimeout2DateTimePicker.Enabled = false;
                spitTrigger2ComboBox.Enabled = false;
            }
            else if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Auto)
            {
                spitQuantity2NumericUpDown.Enabled = true;
                spitPeriod2NumericUpDown.Enabled = true;
                spitDelay2NumericUpDown.Enabled = true;
                spitTimeout2DateTimePicker.Enabled = true;
                spitTrigger2ComboBox.Enabled = true; 
            }
            else if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Continuous)
            {
                spitQuantity2NumericUpDown.Enabled = false;
                spitPeriod2NumericUpDown.Enabled = true;
                spitDelay2NumericUpDown.Enabled = false;
                spitTimeout2DateTimePicker.Enabled = true;
                spitTrigger2ComboBox.Enabled = true;
            }
            else if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.ColumnDrop)
            {
                spitQuantity2NumericUpDown.Enabled = false;
                spitPeriod2NumericUpDown.Enabled = true;
                spitDelay2NumericUpDown.Enabled = true;
                spitTimeout2DateTimePicker.Enabled = true;
                spitTrigger2ComboBox.Enabled = true; 
            }
            else if (index == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Shake)
            {
                spitQuantity2NumericUpDown.Enabled = true;
                spitPeriod2NumericUpDown.Enabled = true;
                spitDelay2NumericUpDown.Enabled = false;
                spitTimeout2DateTimePicker.Enabled = false;
                spitTrigger2ComboBox.Enabled = false; 
            }
            //
            // Spit (End)

            if (externalVerificationGroupBox.Visible && externalVerificationComboBox.SelectedIndex > 0)
            {
                // Address and port apply only when the verification group is shown and an entry
                // other than the first is chosen; the first entry is handled as "no verification"
                // elsewhere in this class.
                externalVerificationIPLabel.Enabled = externalVerificationIPAddressControl.Enabled = externalVerificationPortLabel.Enabled = externalVerificationPortUpDown.Enabled = true;
            }
            else
            {
                externalVerificationIPLabel.Enabled = externalVerificationIPAddressControl.Enabled = externalVerificationPortLabel.Enabled = externalVerificationPortUpDown.Enabled = false;
            }


            // Whatever the earlier rules set, the encoder resolution, both spit trigger boxes and
            // both printhead rotation boxes end up disabled on their first entry; the guard flag
            // is raised around these assignments and then restored to its previous value.
            bool oldInSetUIData = _inSetUIData;
            _inSetUIData = true;
            encoderResolutionComboBox.Enabled = false;
            encoderResolutionComboBox.SelectedIndex = 0;
            spitTriggerComboBox.Enabled = false;
            spitTriggerComboBox.SelectedIndex = 0;
            printheadRotationComboBox.Enabled = false;
            printheadRotationComboBox.SelectedIndex = 0;
            spitTrigger2ComboBox.Enabled = false;
            spitTrigger2ComboBox.SelectedIndex = 0;
            printheadRotation2ComboBox.Enabled = false;
            printheadRotation2ComboBox.SelectedIndex = 0;
            UpdateConfigurationDataFromUI();
            _inSetUIData = oldInSetUIData;
        }

        /// <summary>
        /// Returns the horizontal dots per inch used to convert between stored counts and inches.
        /// It depends on head 1's printhead type and the current encoder divider, so stored
        /// distances change meaning when the divider changes.
        /// </summary>
        private float CalculateDpiX(PropertyList properties)
        {
            PrintheadTypeModel printheadType = _printer.Printheads[0].GetPrintheadType();
            double dpiX = printheadType.DpiX;

            // Convert tachometer divider to divider value
            //
            PropertyList section = _configuration.GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);
            // A caller can pass the section being written so that a divider just set by
            // UpdateConfigurationDataFromUI is used instead of the stored one.
            if (properties != null)
                section = properties;

            // The helper's value arrays are used throughout this class with the default at index
            // 0, the minimum at 1 and the maximum at 2; here the default divider is the fallback
            // when the property is missing.
            int[] values = PrinterConfigurationHelper.GetCoPilotEncoderDividerValues(printheadType);
            int defaultEncoderDivider = values[0];
            int divider = section.GetIntProperty("encoder_divider", defaultEncoderDivider);
            dpiX = PrinterConfigurationHelper.CalculateDPI(printheadType, divider);

            // The result is rounded to a whole number, so every conversion in this class uses an
            // integer dpi value.
            return (float)Math.Round(dpiX, 0);
        }

        /// <summary>
        /// Sets a head's quantity and period limits for a spit mode: ColumnDrop and Continuous use
        /// the column-based period range, Shake uses its own quantity and period ranges, and every
        /// other mode uses the default ranges.
        /// </summary>
        private void UpdatePrintheadSpitParamValueRange(int spitMode, NumericUpDown qtyUpDown, NumericUpDown periodUpDown)
        {
            // Start from the default arrays; only the branches below replace them.
            int[] spitQuantityValues = PrinterConfigurationHelper.CoPilotSpitQuantityValues;
            int[] spitPeriodSecondsValues = PrinterConfigurationHelper.CoPilotSpitPeriodSecondsValues;
            if (spitMode == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.ColumnDrop || spitMode == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Continuous)
            {
                spitPeriodSecondsValues = PrinterConfigurationHelper.CoPilotSpitPeriodColumnsValues;
            }
            else if (spitMode == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Shake)
            {
                spitQuantityValues = PrinterConfigurationHelper.CoPilotSpitQuantityValues_Shake;
                spitPeriodSecondsValues = PrinterConfigurationHelper.CoPilotSpitPeriodSecondsValues_Shake;
            }

            // Index 1 holds the minimum and index 2 the maximum, matching the layout used when the
            // form loads.
            GeneralUtility.SetNumericUpDownIntValueRange(qtyUpDown, spitQuantityValues[1], spitQuantityValues[2]);
            GeneralUtility.SetNumericUpDownIntValueRange(periodUpDown, spitPeriodSecondsValues[1], spitPeriodSecondsValues[2]);
        }

        /// <summary>
        /// Fills every control from the configuration and printer. It must run after SetData, and
        /// PlugIn calls it once. The guard flag stays raised for the whole method, so the control
        /// events it triggers store nothing.
        /// </summary>
        private void SetUIData()
        {
            _inSetUIData = true;

            PrintheadTypeModel printheadType = _printer.Printheads[0].GetPrintheadType();
            int[] values = PrinterConfigurationHelper.GetCoPilotEncoderDividerValues(printheadType);
            int encoderDivider;

            // Passing null makes CalculateDpiX read the divider already stored in the
            // configuration, so the loaded distances match what is on file.
            float dpiX = CalculateDpiX(null);

            float min;
            float max;
            float measureUnitValue;

            string inkType = _printer.PrintheadInkType;
            // The Shake spit mode is removed from both heads' lists when the ink type is set and
            // is not U, S or N/A, or when the printer lacks that engine or the shake feature.
            if ((!string.IsNullOrEmpty(inkType) && inkType != "U"
                                    && inkType != "S"
                                    && inkType != "N/A")
                                    || !_printer.IsKonicaMinoltaMaxEngine() || !_printer.IsFeatureSupported(PrinterFeatureEnum.KonicaMinoltaSpitShake))
            {
                // A head already configured for SHAKE keeps the option, so its stored mode can
                // still be shown; removal happens only when no head uses it.
                bool allHeadsNotSupportSpitShake = true;
                for (int i = 0; i < _printer.Printheads.Count; i++)
                {
                    string headSpitMode = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                        PrinterConfigurationHelper.GetPrintheadPropertyName("spit_mode_enable", (i + 1)),
                        PrinterConfigurationHelper.CoPilotSpitModeValues[(int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled]);
                    if (headSpitMode.Equals("SHAKE", System.StringComparison.OrdinalIgnoreCase))
                    {
                        allHeadsNotSupportSpitShake = false;
                    }
                }
                if (allHeadsNotSupportSpitShake)
                {
                    // Removal is by the position of "SHAKE" in the helper's mode array, which
                    // relies on the combo items being in the same order as that array.
                    int index = Array.IndexOf(PrinterConfigurationHelper.CoPilotSpitModeValues, "SHAKE");
                    this.spitModeComboBox.Items.RemoveAt(index);
                    this.spitMode2ComboBox.Items.RemoveAt(index);
                }
            }

            // Applies the ranges from the helper arrays. If one assignment throws, the rest of the
            // block is skipped and loading continues with the limits already set.
            try
            {
                speedNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotSpeedValues[1];
                // The printhead type's own maximum speed wins; a value of 0 means it has none, and
                // the helper's maximum is used instead.
                int maxSpeed = printheadType.MaxSpeed;
                if (maxSpeed == 0) maxSpeed = (int)PrinterConfigurationHelper.CoPilotSpeedValues[2];
                speedNumericUpDown.Maximum = maxSpeed;

                encoderDividerNumericUpDown.Minimum = (decimal)values[1];
                encoderDividerNumericUpDown.Maximum = (decimal)values[2];
                encoderTimeoutNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotEncoderTimeoutValues[1];
                encoderTimeoutNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CoPilotEncoderTimeoutValues[2];

                spitQuantityNumericUpDown.Minimum = spitQuantity2NumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotSpitQuantityValues[1];
                spitQuantityNumericUpDown.Maximum = spitQuantity2NumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CoPilotSpitQuantityValues[2];
                spitPeriodNumericUpDown.Minimum = spitPeriod2NumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotSpitPeriodColumnsValues[1];
                spitPeriodNumericUpDown.Maximum = spitPeriod2NumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CoPilotSpitPeriodColumnsValues[2];

                spitDelayNumericUpDown.Minimum = spitDelay2NumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CoPilotSpitDelayValues[1];
                spitDelayNumericUpDown.Maximum = spitDelay2NumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CoPilotSpitDelayValues[2];

                // The timeout pickers show seconds as a time of day after midnight on a fixed base
                // date, so the second limits become clock times; for example, 600 seconds shows as
                // 00:10:00.
                spitTimeoutDateTimePicker.MinDate = spitTimeout2DateTimePicker.MinDate = new DateTime(2014, 1, 1, 0, 0, 0).AddSeconds((double)PrinterConfigurationHelper.CoPilotSpitTimeoutValues[1]) ;
                spitTimeoutDateTimePicker.MaxDate = spitTimeout2DateTimePicker.MaxDate = new DateTime(2014, 1, 1, 0, 0, 0).AddSeconds((double)PrinterConfigurationHelper.CoPilotSpitTimeoutValues[2]);

                // Camera distances are stored as counts, so the limits are divided by dpiX to
                // become inches. Example: a limit of 600 at 300 dpi gives 2.0 in, shown with two
                // decimals.
                min = (float)(PrinterConfigurationHelper.CameraPhotocellDistanceValues[1] / dpiX);
                max = (float)(PrinterConfigurationHelper.CameraPhotocellDistanceValues[2] / dpiX);
                cameraPhotocellDistanceMeasureUnit.SetRange(min, max, 2);

                min = (float)(PrinterConfigurationHelper.CameraPostScanDelayValues[1] / dpiX);
                max = (float)(PrinterConfigurationHelper.CameraPostScanDelayValues[2] / dpiX);
                cameraPostScanDelayMeasureUnit.SetRange(min, max, 2);

                min = (float)(PrinterConfigurationHelper.CameraOutputDelayValues[1] / dpiX);
                max = (float)(PrinterConfigurationHelper.CameraOutputDelayValues[2] / dpiX);
                cameraOutputDelayMeasureUnit.SetRange(min, max, 2);

                cameraTriggerSpeedNumericUpDown.Minimum = (decimal)(double)PrinterConfigurationHelper.CameraTriggerSpeedValues[1];
                cameraTriggerSpeedNumericUpDown.Maximum = (decimal)(double)PrinterConfigurationHelper.CameraTriggerSpeedValues[2];
                cameraOutputDurationNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CameraOutputDurationValues[1];
                cameraOutputDurationNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CameraOutputDurationValues[2];
                cameraLightDurationNumericUpDown.Minimum = (decimal)PrinterConfigurationHelper.CameraLightDurationValues[1];
                cameraLightDurationNumericUpDown.Maximum = (decimal)PrinterConfigurationHelper.CameraLightDurationValues[2];
            }
            catch
            {
            }

            //
            // ENCODER
            //            
            string str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                "print_clock_source", PrinterConfigurationHelper.CoPilotSpeedDetectionValues[(int)PrinterConfigurationHelper.CoPilotSpeedDetectionEnum.Static]);
            // Combo indexes mirror the helper value arrays, so the stored string's position in the
            // array is the item to select; an unknown string gives -1.
            speedDetectionComboBox.SelectedIndex = Array.IndexOf(PrinterConfigurationHelper.CoPilotSpeedDetectionValues, str);
            // A missing or unknown clock source falls back to Static, which also decides the
            // enable states applied later in UpdateControlStatus.
            if (speedDetectionComboBox.SelectedIndex == -1)
            {
                speedDetectionComboBox.SelectedIndex = (int)PrinterConfigurationHelper.CoPilotSpeedDetectionEnum.Static;
            }

            if (bSupportsSpeedWithDecimal)
            {
                // Fractional mode lowers the minimum to 0.5 before the stored speed is checked
                // against it.
                speedNumericUpDown.Minimum = 0.5M;
                decimal speedValue = _configuration.GetDecProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "speed", PrinterConfigurationHelper.CoPilotSpeedValues[0]);
                // An out-of-range stored speed is replaced by the helper default, because
                // assigning a value outside Minimum or Maximum would throw.
                if (speedValue < speedNumericUpDown.Minimum || speedValue > speedNumericUpDown.Maximum)
                {
                    speedValue = (decimal)PrinterConfigurationHelper.CoPilotSpeedValues[0];
                }
                speedNumericUpDown.Value = speedValue;
                // Decimal places and step are set to match the loaded value, so the same rule as
                // in the ValueChanged handler applies from the start.
                if(speedNumericUpDown.Value < 3)
                {
                    speedNumericUpDown.DecimalPlaces = 1;
                    speedNumericUpDown.Increment = 0.1M;
                }
                else
                {
                    speedNumericUpDown.DecimalPlaces = 0;
                    speedNumericUpDown.Increment = 1;                    
                }
            }
            else
            {
                // Integer mode reads speed as a whole number with the same range check.
                encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "speed", PrinterConfigurationHelper.CoPilotSpeedValues[0]);
                if (encoderDivider < speedNumericUpDown.Minimum || encoderDivider > speedNumericUpDown.Maximum)
                {
                    encoderDivider = PrinterConfigurationHelper.CoPilotSpeedValues[0];
                }
                speedNumericUpDown.Value = encoderDivider;
            }

            // The divider is checked against the limits set in the try block above and reset to
            // the default when outside them.
            encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                "encoder_divider", values[0]);
            if (encoderDivider < encoderDividerNumericUpDown.Minimum || encoderDivider > encoderDividerNumericUpDown.Maximum)
            {
                encoderDivider = values[0];
            }
            encoderDividerNumericUpDown.Value = encoderDivider;

            // The timeout uses the same range check, but falls back to 10 rather than to the
            // helper default.
            encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "encoder_timeout", PrinterConfigurationHelper.CoPilotEncoderTimeoutValues[0]);
            if (encoderDivider < encoderTimeoutNumericUpDown.Minimum || encoderDivider > encoderTimeoutNumericUpDown.Maximum)
            {
                encoderDivider = 10;
            }
            encoderTimeoutNumericUpDown.Value = encoderDivider;

            // The combo-index pattern repeats for resolution, track direction and rotation
            // direction, each falling back to its first or named default entry.
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                "encoder_resolution", PrinterConfigurationHelper.CoPilotEncoderResolutionValues[0]);
            encoderResolutionComboBox.SelectedIndex = Array.IndexOf(
                PrinterConfigurationHelper.CoPilotEncoderResolutionValues, str);
            if (encoderResolutionComboBox.SelectedIndex == -1)
            {
                encoderResolutionComboBox.SelectedIndex = 0; // Single
            }

            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                "track_encoder_direction", PrinterConfigurationHelper.CoPilotTrackEncoderDirectionValues[(int)PrinterConfigurationHelper.CoPilotTrackEncoderDirectionEnum.Forward]);
            trackEncoderDirectionComboBox.SelectedIndex = Array.IndexOf(
                PrinterConfigurationHelper.CoPilotTrackEncoderDirectionValues, str);
            if (trackEncoderDirectionComboBox.SelectedIndex == -1)
            {
                trackEncoderDirectionComboBox.SelectedIndex = (int)PrinterConfigurationHelper.CoPilotTrackEncoderDirectionEnum.Forward;
            }

            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                "encoder_rotation_direction", PrinterConfigurationHelper.CoPilotEncoderRotationDirectionValues[(int)PrinterConfigurationHelper.CoPilotEncoderRotationDirectionEnum.CW]);
            encoderRotationDirectionComboBox.SelectedIndex = Array.IndexOf(
                PrinterConfigurationHelper.CoPilotEncoderRotationDirectionValues, str);
            if (encoderRotationDirectionComboBox.SelectedIndex == -1)
            {
                encoderRotationDirectionComboBox.SelectedIndex = (int)PrinterConfigurationHelper.CoPilotEncoderRotationDirectionEnum.CW;
            }
            //
            // ENCODER end

            //
            // OTHER 
            //
            bool startupPrintDisabled = false;
            // The startup-pause option is read only when the printer supports it; otherwise it is
            // shown unchecked and disabled.
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.CoPilotStartupPauseRequired))
            {
                startupPrintDisabledCheckBox.Enabled = true;
                startupPrintDisabled = _configuration.GetBoolProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "startup_print_disabled", false);
            }
            else
            {
                startupPrintDisabledCheckBox.Enabled = false;
            }
            startupPrintDisabledCheckBox.Checked = startupPrintDisabled;

            //
            // dpi
            //
            dpiXComboBox.Items.Clear();
            // The dpi choices come from the printhead type. The combo is refilled on each load,
            // and the stored value is kept only when it is in that list.
            int[] dpiXList = printheadType.RunningDpiXList;
            if (dpiXList != null && dpiXList.Length > 0)
            {
                foreach (int dpiValue in dpiXList)
                {
                    encoderDivider = dpiValue;
                    dpiXComboBox.Items.Add(encoderDivider);
                }

                // A stored dpi not in the list is replaced by the helper's default value, and the
                // text is then set to the chosen number.
                encoderDivider = _configuration.CPMaxDpiX;
                if (Array.IndexOf<int>(dpiXList, encoderDivider) < 0)
                {
                    encoderDivider = PrinterConfigurationHelper.CPMaxDpiValues[0];
                }
                dpiXComboBox.Text = encoderDivider.ToString();

                // The dpi choice is visible only when the list holds more than one value;
                // UpdateConfigurationDataFromUI relies on this visibility to decide what to save.
                dpiXLabel.Visible = dpiXComboBox.Visible = dpiXList.Length > 1;
            }
            else
            {
                dpiXLabel.Visible = dpiXComboBox.Visible = false;
            }

            // Passive ink system
            //
            bool visible = printheadType.IsPassiveInkSystem;
            // Passive ink settings are loaded and shown only for passive ink printheads; drop
            // counting defaults to on.
            if (visible)
            {
                inkCombineBagsCheckBox.Checked = _configuration.InkCombineBags;
                // The startupPrintDisabled variable is reused here as a temporary flag for each of
                // the following boolean settings.
                startupPrintDisabled = _configuration.GetBoolProperty(PrinterConfigurationModel.INK_SYSTEM_CONFIGURATION_SECTION, "count_drops", true);
                inkCountDropsCheckBox.Checked = startupPrintDisabled; 
            }
            inkCombineBagsCheckBox.Visible = visible;
            inkCountDropsCheckBox.Visible = visible;

            //
            // Squid Connect
            startupPrintDisabled = _configuration.GetBoolProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "squidconnect_print_enabled", false);
            // A stored true is ignored when the printer lacks the connect-print feature, so the
            // check box never shows an option the printer cannot use.
            if (!_printer.IsFeatureSupported(PrinterFeatureEnum.SquidConnect))
                startupPrintDisabled = false;
            squidConnectPrintEnableCheckBox.Checked = startupPrintDisabled;

            //
            // Auto Data RAM Disk
            startupPrintDisabled = _configuration.GetBoolProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "auto_data_ram_disk", false);
            // Same rule for the RAM disk option: an unsupported feature always loads as unchecked.
            if (!_printer.IsFeatureSupported(PrinterFeatureEnum.AutoDataRamDisk))
                startupPrintDisabled = false;
            autoDataRamDiskCheckBox.Checked = startupPrintDisabled;

            // 
            // Scan and print
            startupPrintDisabled = false;
            // Partial scan matching and the scan-fail fallback share one feature check; without it
            // the fallback is forced to Disabled and both controls are greyed out.
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.CoPilotScannerAndPrint))
            {
                scanPartialMatchCheckBox.Enabled = true;
                startupPrintDisabled = _configuration.GetBoolProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "scan_partial_match", false);
            }
            else
            {
                scanPartialMatchCheckBox.Enabled = false;
            }
            scanPartialMatchCheckBox.Checked = startupPrintDisabled;

            if (_printer.IsFeatureSupported(PrinterFeatureEnum.CoPilotScannerAndPrint))
            {
                str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "scan_fail", PrinterConfigurationHelper.ScanFailValues[(int)PrinterConfigurationHelper.ScanFailEnum.Disabled]);
                scanFailFallbackComboBox.SelectedIndex = Array.IndexOf(
                    PrinterConfigurationHelper.ScanFailValues, str);
                if (scanFailFallbackComboBox.SelectedIndex == -1)
                {
                    scanFailFallbackComboBox.SelectedIndex = (int)PrinterConfigurationHelper.ScanFailEnum.Disabled;
                }
                this.scanFailFallbackLabel.Enabled = true;
                this.scanFailFallbackComboBox.Enabled = true;
            }
            else
            {
                scanFailFallbackComboBox.SelectedIndex = (int)PrinterConfigurationHelper.ScanFailEnum.Disabled;
                this.scanFailFallbackLabel.Enabled = false;
                this.scanFailFallbackComboBox.Enabled = false;
            }

            // USB disable and LED profile are shown only for supporting printers; otherwise they
            // are hidden and reset to their defaults, and UpdateConfigurationDataFromUI later
            // removes their keys.
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.CoPilotUSBDisableTogglable))
            {
                str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "usb_disable", PrinterConfigurationHelper.USBDisableValues[(int)PrinterConfigurationHelper.USBDisableEnum.Disable]);
                usbDisableComboBox.SelectedIndex = Array.IndexOf(
                    PrinterConfigurationHelper.USBDisableValues, str);
                if (usbDisableComboBox.SelectedIndex == -1)
                {
                    usbDisableComboBox.SelectedIndex = (int)PrinterConfigurationHelper.USBDisableEnum.Disable;
                }
                usbDisableComboBox.Visible = true;
                usbDisableLabel.Visible = true;
            }
            else
            {
                usbDisableComboBox.SelectedIndex = (int)PrinterConfigurationHelper.USBDisableEnum.Disable;
                usbDisableComboBox.Visible = false;
                usbDisableLabel.Visible = false;
            }
            
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.KonicaMinoltaMaxEngine))
            {
                str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "led_light_profile", PrinterConfigurationHelper.LedLightProfileValues[(int)PrinterConfigurationHelper.LedLightProfileEnum.Normal]);
                ledLightProfileComboBox.SelectedIndex = Array.IndexOf(
                    PrinterConfigurationHelper.LedLightProfileValues, str);
                if (ledLightProfileComboBox.SelectedIndex == -1)
                {
                    ledLightProfileComboBox.SelectedIndex = (int)PrinterConfigurationHelper.LedLightProfileEnum.Normal;
                }
                ledLightProfileComboBox.Visible = true;
                ledLightProfileLabel.Visible = true;
            }
            else
            {
                ledLightProfileComboBox.SelectedIndex = (int)PrinterConfigurationHelper.LedLightProfileEnum.Normal;
                ledLightProfileComboBox.Visible = false;
                ledLightProfileLabel.Visible = false;
            }

            // The Cognex (SquidCheck) Settings
            //
            cameraGroupBox.Enabled = _printer.IsFeatureSupported(PrinterFeatureEnum.SquidCheck);
            // The camera group is enabled only when the printer supports the camera check; the
            // stored enable flag is loaded either way.
            cameraEnabledCheckBox.Checked = _configuration.GetBoolProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_enabled", false);
            // The camera list is read from file only on first load; later calls keep the items
            // already present.
            if (squidCheckCameraComboBox.Items.Count == 0) LoadSquidCheckCameraList();

            var cameraName = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_name", string.Empty);
            var cameraIP = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_ip_address", string.Empty);
            // Each camera is restored from a stored name and address pair; see
            // SelectSquidCheckCamera for how a partial match is handled.
            SelectSquidCheckCamera(squidCheckCameraComboBox, cameraName, cameraIP);

            var cameraName2 = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_name2", string.Empty);
            var cameraIP2 = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_ip_address2", string.Empty);
            SelectSquidCheckCamera(squidCheckCamera2ComboBox, cameraName2, cameraIP2);
            // The second camera combo and its label are usable only when the printer supports two
            // cameras; the stored selection is still loaded into it.
            squidCheckCamera2ComboBox.Enabled = cameraName2Label.Enabled = _printer.IsFeatureSupported(PrinterFeatureEnum.SquidCheck2);

            // The trigger speed is stored as a double and converted to decimal for the box,
            // falling back to the default when outside its limits.
            decimal ddecValue = (decimal)(double)_configuration.GetDoubleProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_trigger_speed", (double)PrinterConfigurationHelper.CameraTriggerSpeedValues[0]);
            if (ddecValue < cameraTriggerSpeedNumericUpDown.Minimum || ddecValue > cameraTriggerSpeedNumericUpDown.Maximum)
            {
                ddecValue = (decimal)(double)PrinterConfigurationHelper.CameraTriggerSpeedValues[0];
            }
            cameraTriggerSpeedNumericUpDown.Value = ddecValue;

            encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_photocell_distance",
                                    PrinterConfigurationHelper.CameraPhotocellDistanceValues[0]);

            // dpi values for measure ruler unit          
            measureUnitValue = encoderDivider / dpiX;
            // Stored counts become inches, for example 450 counts at 300 dpi show as 1.5 in.
            cameraPhotocellDistanceMeasureUnit.InchesValue = measureUnitValue;

            encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_post_scan_delay",
                                    PrinterConfigurationHelper.CameraPostScanDelayValues[0]);

            measureUnitValue = encoderDivider / dpiX;
            cameraPostScanDelayMeasureUnit.InchesValue = measureUnitValue;


            encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_post_scan_delay",
                                    PrinterConfigurationHelper.CameraPostScanDelayValues[0]);

            measureUnitValue = encoderDivider / dpiX;
            cameraPostScanDelayMeasureUnit.InchesValue = measureUnitValue;

            encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_delayed_output_delay",
                                    PrinterConfigurationHelper.CameraOutputDelayValues[0]);
            measureUnitValue = encoderDivider / dpiX;
            cameraOutputDelayMeasureUnit.InchesValue = measureUnitValue;

            encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_delayed_output_duration",
                   PrinterConfigurationHelper.CameraOutputDurationValues[0]);
            // Output and light durations are plain numbers with no dpi conversion; out-of-range
            // values fall back to the helper defaults.
            if (encoderDivider < cameraOutputDurationNumericUpDown.Minimum || encoderDivider > cameraOutputDurationNumericUpDown.Maximum)
            {
                encoderDivider = PrinterConfigurationHelper.CameraOutputDurationValues[0];
            }
            cameraOutputDurationNumericUpDown.Value = encoderDivider;

            encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "cognex_light_duration", (int)PrinterConfigurationHelper.CameraLightDurationValues[0]);
            if (encoderDivider < cameraLightDurationNumericUpDown.Minimum || encoderDivider > cameraLightDurationNumericUpDown.Maximum)
            {
                encoderDivider = PrinterConfigurationHelper.CameraLightDurationValues[0];

            }
            cameraLightDurationNumericUpDown.Value = encoderDivider;

            // EXTERNAL VERIFICATION SETTINGS
            //
            bool externalVerificationSupported = _printer.IsFeatureSupported(PrinterFeatureEnum.CPExternalVerification);
            // The whole verification group is hidden when the printer lacks the feature, which
            // also keeps its fields disabled in UpdateControlStatus.
            externalVerificationGroupBox.Visible = externalVerificationSupported;
            if (externalVerificationSupported)
            {
                // Items are added once from the model's list; their order must match the enum's
                // declared order, because the selection below is found by enum position.
                if (externalVerificationComboBox.Items.Count == 0)
                {
                    foreach (KeyValuePair<ElementModel.ExternalVerificationEnum, string> pair in ElementModel.GetExternalVerificationList())
                    {
                        externalVerificationComboBox.Items.Add(pair.Value);
                    }
                }

                str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "external_verification_type", string.Empty);
                // An empty stored type is treated as None.
                if (string.IsNullOrEmpty(str)) str = ElementModel.ExternalVerificationEnum.None.ToString();
                ElementModel.ExternalVerificationEnum eVeriType = ElementModel.ExternalVerificationEnum.None;
                Enum.TryParse<ElementModel.ExternalVerificationEnum>(str, out eVeriType);
                // The selected index is the parsed value's position in Enum.GetValues, so the
                // combo and the enum have to stay in step.
                externalVerificationComboBox.SelectedIndex = Array.IndexOf(Enum.GetValues(typeof(ElementModel.ExternalVerificationEnum)), eVeriType);

                externalVerificationIPAddressControl.Text = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "external_verification_ip_address", string.Empty);

                // Port 23 is the default when the property is missing or outside the control's
                // 1–65535 range.
                encoderDivider = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    "external_verification_port", 23);
                if (encoderDivider < externalVerificationPortUpDown.Minimum || encoderDivider > externalVerificationPortUpDown.Maximum) encoderDivider = 23;
                externalVerificationPortUpDown.Value = encoderDivider;
            }
            // EXTERNAL VERIFICATION SETTINGS - END
            // 

            head2Panel.Visible = _printer.Heads > 1 && !_printer.TreatAllHeadsAsOne();

            // For a single head whose group is wider than the head 2 panel's right edge, and with
            // no camera support, the panel is narrowed: the head 2 width is removed from both the
            // printhead group and the form, and the camera group is hidden.
            if (_printer.Heads == 1 && printheadGroupBox.ClientRectangle.Width > head2Panel.Right && !cameraGroupBox.Enabled)
            {
                printheadGroupBox.Size = new Size(printheadGroupBox.Width - head2Panel.Width, printheadGroupBox.Height);
                cameraGroupBox.Visible = false;
                this.Size = new Size(this.Width - head2Panel.Width, this.Height);
            }
            // Per-head values are loaded last, after every range and feature rule above is in
            // place.
            LoadPrintheadConfigurationData();

            // Keep all controls disables, for Disable PrinterModel/Heads/Heads mode
            this.Enabled = printheadType.EnableConfigure;

            // Write-back is allowed again only from this point, so the first real user edit saves
            // the whole form state.
            _inSetUIData = false;
        }

        /// <summary>
        /// Loads both heads' trigger distance, direction, rotation and spit settings, then
        /// refreshes enable states. It saves and restores the guard flag, so it does not change the
        /// caller's guard state.
        /// </summary>
        private void LoadPrintheadConfigurationData()
        {
            bool _oldInSetUIData = _inSetUIData;
            _inSetUIData = true;
            double cDistance;
            double cRemendDistance;
            string str;
            int spitModeIndex;
            int defaultSpitPeriod;
            PrintheadTypeModel printheadType = _printer.Printheads[0].GetPrintheadType();

            // Head distances are stored as counts and shown in inches, using the same dpi
            // conversion as the camera fields.
            float dpiX = CalculateDpiX(null);

            // maxWidthValue
            double maxWidth = _configuration.GetDoubleProperty(
                PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_width", 65535);
            // The maximum trigger distance is the supported max_width converted to inches; 65535
            // counts is used when the property is missing.
            float maxWidthValue = (float)(maxWidth / dpiX);
            float minDelay = (float)(_printer.PrinterType.MinPrintDelay / dpiX);
            // The minimum delay is never below 0.01 in, even when the printer type allows less.
            if (minDelay < 0.01F) minDelay = 0.01F;

            // Head 1
            int head = 1;
            spitModeIndex = -1;
            head1Label.Text = _printer.Printheads[head - 1].DisplayName;
            // A missing distance defaults to 200 counts; at 300 dpi that gives 0.67 in.
            cDistance = _configuration.GetDoubleProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", head), 200);
            // The converted distance is clamped to the range before it is assigned, so the control
            // never receives a value outside its limits.
            cRemendDistance = cDistance / dpiX;
            if (cRemendDistance < minDelay) cRemendDistance = minDelay;
            else if (cRemendDistance > maxWidthValue) cRemendDistance = maxWidthValue;
            // The range is set before the value for the same reason.
            delayMeasureUnit.SetRange(minDelay, maxWidthValue, 2);
            delayMeasureUnit.InchesValue = cRemendDistance;
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("conveyor_direction", head),
                PrinterConfigurationHelper.ConveyorDirectionValues[0]);
            substrateDirectionComboBox.SelectedIndex = Array.IndexOf(
                PrinterConfigurationHelper.ConveyorDirectionValues, str);
            if (substrateDirectionComboBox.SelectedIndex == -1) substrateDirectionComboBox.SelectedIndex = 0;
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("printhead_rotation", head),
                PrinterConfigurationHelper.CoPilotPrintheadRotationValues[(int)PrinterConfigurationHelper.CoPilotPrintheadRotationEnum.Up]);

            printheadRotationComboBox.SelectedItem = Array.IndexOf(PrinterConfigurationHelper.CoPilotPrintheadRotationValues, str);
            if (printheadRotationComboBox.SelectedIndex == -1) printheadRotationComboBox.SelectedIndex = (int)PrinterConfigurationHelper.CoPilotPrintheadRotationEnum.Up;
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("spit_mode_enable", head),
                PrinterConfigurationHelper.CoPilotSpitModeValues[(int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled]);
            // An unknown stored mode string gives -1 and is replaced by Disabled.
            spitModeIndex = Array.IndexOf(PrinterConfigurationHelper.CoPilotSpitModeValues, str);
            if (spitModeIndex < 0) spitModeIndex = (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled;
            // The default spit period depends on the mode's unit: seconds for Disabled and Auto,
            // the shake default for Shake, columns for the others.
            if (spitModeIndex == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled || spitModeIndex == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Auto) defaultSpitPeriod = PrinterConfigurationHelper.CoPilotSpitPeriodSecondsValues[0];
            else if (spitModeIndex == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Shake) defaultSpitPeriod = PrinterConfigurationHelper.CoPilotSpitPeriodSecondsValues_Shake[0];
            else defaultSpitPeriod = PrinterConfigurationHelper.CoPilotSpitPeriodColumnsValues[0];
            // Ranges are applied for the stored mode before quantity and period are read, so their
            // range checks use the mode's own limits.
            UpdatePrintheadSpitParamValueRange(spitModeIndex, this.spitQuantityNumericUpDown, this.spitPeriodNumericUpDown);

            // A printhead type that disables spitting forces Disabled and locks the combo,
            // whatever the stored mode is.
            if (printheadType != null && printheadType.DisableSpitMode)
            {
                spitModeIndex = (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled;
                spitModeComboBox.Enabled = false;
            }
            else
            {
                spitModeComboBox.Enabled = true;
            }
            // The index is chosen by mode position; after SHAKE has been removed from the list,
            // this relies on that item not sitting before the modes still in use.
            spitModeComboBox.SelectedIndex = spitModeIndex;
            spitModeIndex = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    PrinterConfigurationHelper.GetPrintheadPropertyName("spit_quantity", head), PrinterConfigurationHelper.CoPilotSpitQuantityValues[0]);
            // The mode index variable is reused for each numeric setting; each value out of the
            // control's limits is replaced by its default.
            if (spitModeIndex < spitQuantityNumericUpDown.Minimum || spitModeIndex > spitQuantityNumericUpDown.Maximum) spitModeIndex = PrinterConfigurationHelper.CoPilotSpitQuantityValues[0];
            spitQuantityNumericUpDown.Value = spitModeIndex;
            spitModeIndex = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    PrinterConfigurationHelper.GetPrintheadPropertyName("spit_period", head), defaultSpitPeriod);
            if (spitModeIndex < spitPeriodNumericUpDown.Minimum || spitModeIndex > spitPeriodNumericUpDown.Maximum) spitModeIndex = defaultSpitPeriod;
            spitPeriodNumericUpDown.Value = spitModeIndex;
            spitModeIndex = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    PrinterConfigurationHelper.GetPrintheadPropertyName("spit_delay", head), PrinterConfigurationHelper.CoPilotSpitDelayValues[0]);
            if (spitModeIndex < spitDelayNumericUpDown.Minimum || spitModeIndex > spitDelayNumericUpDown.Maximum) spitModeIndex = PrinterConfigurationHelper.CoPilotSpitDelayValues[0];
            spitDelayNumericUpDown.Value = spitModeIndex;
            spitModeIndex = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    PrinterConfigurationHelper.GetPrintheadPropertyName("spit_timeout", head), PrinterConfigurationHelper.CoPilotSpitTimeoutValues[0]);
            // The timeout is checked against the helper limits directly, because the picker holds
            // times, not seconds.
            if (spitModeIndex < PrinterConfigurationHelper.CoPilotSpitTimeoutValues[1] || spitModeIndex > PrinterConfigurationHelper.CoPilotSpitTimeoutValues[2])
                spitModeIndex = PrinterConfigurationHelper.CoPilotSpitTimeoutValues[0];
            // Seconds become a time of day on the fixed base date; 90 seconds shows as 00:01:30.
            spitTimeoutDateTimePicker.Value = new DateTime(2014, 1, 1, 0, 0, 0).AddSeconds((double)spitModeIndex);
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("spit_trigger", head),
                PrinterConfigurationHelper.CoPilotSpitTriggerValues[(int)PrinterConfigurationHelper.CoPilotSpitTriggerEnum.Tracking]);
            // An unknown trigger falls back to Tracking.
            spitTriggerComboBox.SelectedIndex = Array.IndexOf(PrinterConfigurationHelper.CoPilotSpitTriggerValues, str);
            if (spitTriggerComboBox.SelectedIndex == -1) spitTriggerComboBox.SelectedIndex = (int)PrinterConfigurationHelper.CoPilotSpitTriggerEnum.Tracking;
            


            // Head 2
            //
            head = 2;
            // Head 2's controls are always loaded from the head 2 properties, but its label is set
            // only when a second printhead exists to take a name from.
            if (_printer.Heads > 1)
            {
                head2Label.Text = _printer.Printheads[head - 1].DisplayName;
            }
            // Head 2 repeats head 1's loading rules exactly, with its own property names and
            // controls.
            cDistance = _configuration.GetDoubleProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", head), 200);

            cRemendDistance = cDistance / dpiX;
            if (cRemendDistance < minDelay) cRemendDistance = minDelay;
            else if (cRemendDistance > maxWidthValue) cRemendDistance = maxWidthValue;
            delay2MeasureUnit.SetRange(minDelay, maxWidthValue, 2);
            delay2MeasureUnit.InchesValue = cRemendDistance;
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("conveyor_direction", head),
                PrinterConfigurationHelper.ConveyorDirectionValues[0]);
            substrateDirection2ComboBox.SelectedIndex = Array.IndexOf(
                PrinterConfigurationHelper.ConveyorDirectionValues, str);
            if (substrateDirection2ComboBox.SelectedIndex == -1) substrateDirection2ComboBox.SelectedIndex = 0;
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("printhead_rotation", head),
                PrinterConfigurationHelper.CoPilotPrintheadRotationValues[(int)PrinterConfigurationHelper.CoPilotPrintheadRotationEnum.Up]);
            printheadRotation2ComboBox.SelectedItem = Array.IndexOf(PrinterConfigurationHelper.CoPilotPrintheadRotationValues, str);
            if (printheadRotation2ComboBox.SelectedIndex == -1) printheadRotation2ComboBox.SelectedIndex = (int)PrinterConfigurationHelper.CoPilotPrintheadRotationEnum.Up;
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("spit_mode_enable", head),
                PrinterConfigurationHelper.CoPilotSpitModeValues[(int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled]);
            // Head 2's spit mode is parsed the same way, and it too chooses its default period by
            // mode.
            spitModeIndex = Array.IndexOf(PrinterConfigurationHelper.CoPilotSpitModeValues, str);
            if (spitModeIndex < 0) spitModeIndex = (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled;
            if (spitModeIndex == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled || spitModeIndex == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Auto) defaultSpitPeriod = PrinterConfigurationHelper.CoPilotSpitPeriodSecondsValues[0];
            else if (spitModeIndex == (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Shake) defaultSpitPeriod = PrinterConfigurationHelper.CoPilotSpitPeriodSecondsValues_Shake[0];
            else defaultSpitPeriod = PrinterConfigurationHelper.CoPilotSpitPeriodColumnsValues[0];
            UpdatePrintheadSpitParamValueRange(spitModeIndex, this.spitQuantity2NumericUpDown, this.spitPeriod2NumericUpDown);

            if (printheadType != null && printheadType.DisableSpitMode)
            {
                spitModeIndex = (int)PrinterConfigurationHelper.CoPilotSpitModeEnum.Disabled;
                spitMode2ComboBox.Enabled = false;
            }
            else
            {
                spitMode2ComboBox.Enabled = true;
            }
            spitMode2ComboBox.SelectedIndex = spitModeIndex;
            spitModeIndex = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    PrinterConfigurationHelper.GetPrintheadPropertyName("spit_quantity", head), PrinterConfigurationHelper.CoPilotSpitQuantityValues[0]);
            if (spitModeIndex < spitQuantity2NumericUpDown.Minimum || spitModeIndex > spitQuantity2NumericUpDown.Maximum) spitModeIndex = PrinterConfigurationHelper.CoPilotSpitQuantityValues[0];
            spitQuantity2NumericUpDown.Value = spitModeIndex;
            spitModeIndex = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    PrinterConfigurationHelper.GetPrintheadPropertyName("spit_period", head), defaultSpitPeriod);
            if (spitModeIndex < spitPeriod2NumericUpDown.Minimum || spitModeIndex > spitPeriod2NumericUpDown.Maximum) spitModeIndex = defaultSpitPeriod;
            spitPeriod2NumericUpDown.Value = spitModeIndex;
            spitModeIndex = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    PrinterConfigurationHelper.GetPrintheadPropertyName("spit_delay", head), PrinterConfigurationHelper.CoPilotSpitDelayValues[0]);
            if (spitModeIndex < spitDelay2NumericUpDown.Minimum || spitModeIndex > spitDelay2NumericUpDown.Maximum) spitModeIndex = PrinterConfigurationHelper.CoPilotSpitDelayValues[0];
            spitDelay2NumericUpDown.Value = spitModeIndex;
            spitModeIndex = _configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                    PrinterConfigurationHelper.GetPrintheadPropertyName("spit_timeout", head), PrinterConfigurationHelper.CoPilotSpitTimeoutValues[0]);
            if (spitModeIndex < PrinterConfigurationHelper.CoPilotSpitTimeoutValues[1] || spitModeIndex > PrinterConfigurationHelper.CoPilotSpitTimeoutValues[2])
                spitModeIndex = PrinterConfigurationHelper.CoPilotSpitTimeoutValues[0];
            spitTimeout2DateTimePicker.Value = new DateTime(2014, 1, 1, 0, 0, 0).AddSeconds((double)spitModeIndex);
            str = _configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION,
                PrinterConfigurationHelper.GetPrintheadPropertyName("spit_trigger", head),
                PrinterConfigurationHelper.CoPilotSpitTriggerValues[(int)PrinterConfigurationHelper.CoPilotSpitTriggerEnum.Tracking]);
            spitTrigger2ComboBox.SelectedIndex = Array.IndexOf(PrinterConfigurationHelper.CoPilotSpitTriggerValues, str);
            if (spitTrigger2ComboBox.SelectedIndex == -1) spitTrigger2ComboBox.SelectedIndex = (int)PrinterConfigurationHelper.CoPilotSpitTriggerEnum.Tracking;

            // Enable states are refreshed after all values are in place, because they depend on
            // the selected modes.
            UpdateControlStatus();

            _inSetUIData = _oldInSetUIData;
        }

        /// <summary>
        /// Rounds to the nearest multiple of 0.5 by doubling, rounding to a whole number and
        /// halving: 2.3 → 4.6 → 5 → 2.5, and 2.2 → 4.4 → 4 → 2.0.
        /// </summary>
        private decimal RoundToHalf(decimal value)
        {
            // Math.Round on a decimal uses banker's rounding by default, so exact midpoints go to
            // the even number: 2.25 → 4.5 → 4 → 2.0, while 2.75 → 5.5 → 6 → 3.0.
            return Math.Round(Math.Round(value * 2, 0) / 2, 1);
        }


        #endregion

        #region Init and Update Configuration Data

        /// <summary>
        /// Copies every control into the print configuration and ink sections, converts inches back
        /// to counts, prunes keys for unsupported features and notifies the model. It does nothing
        /// while the guard flag is raised.
        /// </summary>
        private void UpdateConfigurationDataFromUI()
        {
            // Without this check, every control assignment during loading would write half-loaded
            // values back into the model.
            if (_inSetUIData) return;

            PrintheadTypeModel printhead = _printer.Printheads[0].GetPrintheadType();
            // The section is edited in place; the changes are announced only by the
            // NotifyPropertiesChanged calls at the end.
            PropertyList section = _configuration.GetSection(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);

            //
            // ENCODER
            //
            section.SetProperty("print_clock_source", PrinterConfigurationHelper.CoPilotSpeedDetectionValues.GetValue(speedDetectionComboBox.SelectedIndex));
            // Combo values are written by index into the helper arrays, which keeps the stored
            // strings independent of the displayed, localized text.
            section.SetProperty("speed", speedNumericUpDown.Value);
            section.SetProperty("encoder_divider", encoderDividerNumericUpDown.Value);
            section.SetProperty("encoder_timeout", encoderTimeoutNumericUpDown.Value);
            section.SetProperty("encoder_resolution", PrinterConfigurationHelper.CoPilotEncoderResolutionValues.GetValue(encoderResolutionComboBox.SelectedIndex));
            section.SetProperty("track_encoder_direction", PrinterConfigurationHelper.CoPilotTrackEncoderDirectionValues.GetValue(trackEncoderDirectionComboBox.SelectedIndex));
            section.SetProperty("encoder_rotation_direction", PrinterConfigurationHelper.CoPilotEncoderRotationDirectionValues.GetValue(encoderRotationDirectionComboBox.SelectedIndex));
            // A check box that is disabled for lack of support always stores false, even if it is
            // checked.
            section.SetProperty("startup_print_disabled", startupPrintDisabledCheckBox.Enabled && startupPrintDisabledCheckBox.Checked);
            // A visible dpi combo saves the chosen number; when hidden, the printhead's own dpi in
            // its formatted form is saved, so the key always holds one value.
            if (dpiXComboBox.Visible) section.SetProperty("copilotmax_dpi", dpiXComboBox.Text); // Save selected dpiX
            else section.SetProperty("copilotmax_dpi", printhead.GetPrettyDpiX(printhead.DpiX)); // Ensure only one option. 

            // Connect-print is saved as true only when it is checked, the camera is off and the
            // feature is supported, which is the same rule UpdateControlStatus uses for its enable
            // state.
            bool squidConnectPrintEnable = squidConnectPrintEnableCheckBox.Checked && (cameraEnabledCheckBox.Checked == false && _printer.IsFeatureSupported(PrinterFeatureEnum.SquidConnect)); // Squid camera is NOT additionally used
            section.SetProperty("squidconnect_print_enabled", squidConnectPrintEnable);

            //
            // OTHER
            //
            section.SetProperty("scan_partial_match", scanPartialMatchCheckBox.Enabled && scanPartialMatchCheckBox.Checked);
            section.SetProperty("scan_fail", PrinterConfigurationHelper.ScanFailValues.GetValue(scanFailFallbackComboBox.SelectedIndex));
            section.SetProperty("usb_disable", PrinterConfigurationHelper.USBDisableValues.GetValue(usbDisableComboBox.SelectedIndex));
            section.SetProperty("led_light_profile", PrinterConfigurationHelper.LedLightProfileValues.GetValue(ledLightProfileComboBox.SelectedIndex));

            // Auto Data RAM Disk
            bool val = autoDataRamDiskCheckBox.Checked && _printer.IsFeatureSupported(PrinterFeatureEnum.AutoDataRamDisk);
            section.SetProperty("auto_data_ram_disk", val);

            //
            //
            int encoderDivider = section.GetIntProperty("encoder_divider", 13);
            // The section is passed in so that the dpi reflects the encoder divider just written
            // above; the camera and head distances below use this updated value.
            float dpiX = CalculateDpiX(section);

            // The Cognex (SquidCheck) Settings
            //
            section.SetProperty("cognex_enabled", this.cameraEnabledCheckBox.Checked);
            // The trigger speed is rounded to a multiple of 0.5 again here, because Validating may
            // not have run before this save.
            section.SetProperty("cognex_trigger_speed", this.RoundToHalf(this.cameraTriggerSpeedNumericUpDown.Value));
            string cameraName;
            string cameraIP;

            GetSelectedSquidCheckCamera(squidCheckCameraComboBox, out cameraName, out cameraIP);
            section.SetProperty("cognex_name", cameraName);
            section.SetProperty("cognex_ip_address", cameraIP);

            GetSelectedSquidCheckCamera(squidCheckCamera2ComboBox, out cameraName, out cameraIP);
            section.SetProperty("cognex_name2", cameraName);
            section.SetProperty("cognex_ip_address2", cameraIP);

            // Inches are converted back to counts and rounded, for example 1.5 in at 300 dpi gives
            // 450.
            encoderDivider = (int)Math.Round(this.cameraPhotocellDistanceMeasureUnit.InchesValue * dpiX);
            section.SetProperty("cognex_photocell_distance", encoderDivider);

            encoderDivider = (int)Math.Round(this.cameraPostScanDelayMeasureUnit.InchesValue * dpiX);
            section.SetProperty("cognex_post_scan_delay", encoderDivider);

            encoderDivider = (int)Math.Round(this.cameraOutputDelayMeasureUnit.InchesValue * dpiX);
            section.SetProperty("cognex_delayed_output_delay", encoderDivider);

            section.SetProperty("cognex_delayed_output_duration", this.cameraOutputDurationNumericUpDown.Value);
            section.SetProperty("cognex_light_duration", this.cameraLightDurationNumericUpDown.Value);


            // External Verification
            //
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.CPExternalVerification))
            {
                // Index 0 and no selection both mean no verification: type and address are cleared
                // and the port returns to 23.
                if (externalVerificationComboBox.SelectedIndex <= 0)
                {
                    section.SetProperty("external_verification_type", string.Empty);
                    section.SetProperty("external_verification_ip_address", string.Empty);
                    section.SetProperty("external_verification_port", 23);
                }
                else
                {
                    // The stored type is the item's text; on load that text is parsed back into
                    // the enum.
                    section.SetProperty("external_verification_type", externalVerificationComboBox.SelectedItem.ToString());
                    IPAddress _ipAddress = externalVerificationIPAddressControl.IPAddress;
                    // An all-zero address from the control is stored as an empty string.
                    section.SetProperty("external_verification_ip_address", (_ipAddress.ToString() == "0.0.0.0" ? string.Empty : _ipAddress.ToString()));
                    section.SetProperty("external_verification_port", externalVerificationPortUpDown.Value);
                }
            }
            else
            {
                // Printers without verification support have all three keys removed rather than
                // left with stale values.
                section.RemoveProperty("external_verification_type");
                section.RemoveProperty("external_verification_ip_address");
                section.RemoveProperty("external_verification_port");
            }

            //
            // Head 1
            //
            int head = 1;
            double cDistance;

            // The trigger distance is saved as counts formatted with three decimals, unlike the
            // camera distances, which are rounded to whole numbers.
            cDistance = delayMeasureUnit.InchesValue * dpiX;
            // Per-head keys come from GetPrintheadPropertyName with the head number, so head 1 and
            // head 2 are kept under separate keys.
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", head), GeneralUtility.DoubleToString(cDistance, 3));
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("conveyor_direction", head),
                PrinterConfigurationHelper.ConveyorDirectionValues.GetValue(substrateDirectionComboBox.SelectedIndex));
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("printhead_rotation", head),
                PrinterConfigurationHelper.CoPilotPrintheadRotationValues.GetValue(printheadRotationComboBox.SelectedIndex));
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_mode_enable", head), PrinterConfigurationHelper.CoPilotSpitModeValues.GetValue(spitModeComboBox.SelectedIndex));
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_quantity", head), spitQuantityNumericUpDown.Value);
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_period", head), spitPeriodNumericUpDown.Value);
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_delay", head), spitDelayNumericUpDown.Value);
            // The picker's time of day is turned back into seconds: 00:10:00 gives 0×3600 + 10×60
            // + 0 = 600.
            encoderDivider = spitTimeoutDateTimePicker.Value.Hour * 3600 + spitTimeoutDateTimePicker.Value.Minute * 60 + spitTimeoutDateTimePicker.Value.Second;
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_timeout", head), encoderDivider);
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_trigger", head), PrinterConfigurationHelper.CoPilotSpitTriggerValues.GetValue(spitTriggerComboBox.SelectedIndex));

            //
            // Head 2
            //
            head = 2;

            // Head 2 is always written from its own controls, even when the printer has one head
            // or treats heads as one.
            cDistance = delay2MeasureUnit.InchesValue * dpiX;
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", head), GeneralUtility.DoubleToString(cDistance, 3));
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("conveyor_direction", head),
                PrinterConfigurationHelper.ConveyorDirectionValues.GetValue(substrateDirection2ComboBox.SelectedIndex));
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("printhead_rotation", head),
                PrinterConfigurationHelper.CoPilotPrintheadRotationValues.GetValue(printheadRotation2ComboBox.SelectedIndex));
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_mode_enable", head), PrinterConfigurationHelper.CoPilotSpitModeValues.GetValue(spitMode2ComboBox.SelectedIndex));
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_quantity", head), spitQuantity2NumericUpDown.Value);
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_period", head), spitPeriod2NumericUpDown.Value);
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_delay", head), spitDelay2NumericUpDown.Value);
            encoderDivider = spitTimeout2DateTimePicker.Value.Hour * 3600 + spitTimeout2DateTimePicker.Value.Minute * 60 + spitTimeout2DateTimePicker.Value.Second;
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_timeout", head), encoderDivider);
            section.SetProperty(PrinterConfigurationHelper.GetPrintheadPropertyName("spit_trigger", head), PrinterConfigurationHelper.CoPilotSpitTriggerValues.GetValue(spitTrigger2ComboBox.SelectedIndex));

            // copy the head 1 settings to head 2
            if (_printer.TreatAllHeadsAsOne())
            {
                // When all heads act as one, head 1's values for each listed key overwrite head
                // 2's, so the head 2 values written just above do not survive.
                string [] keys = new string[]{"distance_to_trigger", "conveyor_direction", "printhead_rotation", 
                    "spit_mode_enable", "spit_quantity", "spit_period", "spit_delay", "spit_timeout", "spit_trigger"};
                foreach (string key in keys)
                {
                    string headKey = PrinterConfigurationHelper.GetPrintheadPropertyName(key, 1);
                    string headKey2 = PrinterConfigurationHelper.GetPrintheadPropertyName(key, 2);
                    section.SetProperty(headKey2, section.GetProperty(headKey));
                }
            }

            // Keep consistency of parameter in configuration file and write to hear
            PrinterConfigurationHelper.CoPilotPrintConfigurationValidator.AddOrRemoveUnusedProperties(_printer, section); // Including adding mandatory parameters

            // These removals run after the validator, so unsupported USB and LED keys are absent
            // from the final section.
            if (!_printer.IsFeatureSupported(PrinterFeatureEnum.CoPilotUSBDisableTogglable)) // Remove all unsupported parameters in configuration file
            {
                section.RemoveProperty("usb_disable");
            }

            if (!_printer.IsFeatureSupported(PrinterFeatureEnum.KonicaMinoltaMaxEngine)) // Remove all unsupported parameters in configuration file
            {
                section.RemoveProperty("led_light_profile");
            }

            // Write to head phsically later. 
            _configuration.NotifyPropertiesChanged(this, PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION);

            // Ink options go to a separate section, which is notified separately.
            section = _configuration.GetSection(PrinterConfigurationModel.INK_SYSTEM_CONFIGURATION_SECTION);
            // Passive ink settings are stored as "1" or "0" strings; for other printheads the keys
            // are removed.
            if (printhead.IsPassiveInkSystem)
            {
                section.SetProperty("count_drops", inkCountDropsCheckBox.Checked ? "1" : "0");

                section.SetProperty("combine_bags", inkCombineBagsCheckBox.Checked ? "1" : "0");
            }
            else
            {
                section.RemoveProperty("count_drops");
                section.RemoveProperty("combine_bags");
            }
            _configuration.NotifyPropertiesChanged(this, PrinterConfigurationModel.INK_SYSTEM_CONFIGURATION_SECTION); // Write to head phsically later. 

        }

        #endregion

        #region Squid Check Camera Functions
        /// <summary>
        /// Rebuilds both camera combos from the same list file.
        /// </summary>
        private void LoadSquidCheckCameraList()
        {
            LoadSquidCheckCameraList(squidCheckCameraComboBox);
            LoadSquidCheckCameraList(squidCheckCamera2ComboBox);
        }

        /// <summary>
        /// Clears the combo, adds the "none" entry first, then one entry per non-blank line of the
        /// printer's scanner list file, and selects "none". A missing file leaves only the "none"
        /// entry.
        /// </summary>
        private void LoadSquidCheckCameraList(ComboBox comboBox)
        {
            comboBox.Items.Clear();
            // An empty item goes first so that index 0 always means no camera;
            // SelectSquidCheckCamera and the refresh logic fall back to it.
            SquidCheckCameraItem item = new SquidCheckCameraItem();
            comboBox.Items.Add(item);
            string sFilename = _printer.GetSquidCheckScannerListFile();
            if (File.Exists(sFilename))
            {
                string[] lines = File.ReadAllLines(sFilename);
                foreach (string line in lines)
                {
                    // Whitespace-only lines are skipped so they do not produce empty entries.
                    if (!string.IsNullOrEmpty(line.Trim()))
                    {
                        item = new SquidCheckCameraItem();
                        item.ParseString(line);
                        comboBox.Items.Add(item);
                    }
                }
            }
            comboBox.SelectedIndex = 0;
        }

        private void GetSelectedSquidCheckCamera(ComboBox comboBox, out string cameraName, out string cameraIPAddress)
        {
            cameraName = string.Empty;
            cameraIPAddress = string.Empty;
            // A non-camera item or no selection gives null, and both outputs keep their
            // placeholder values.
            SquidCheckCameraItem item = comboBox.SelectedItem as SquidCheckCameraItem;
            if (item != null)
            {
                cameraName = item.CameraName;
                cameraIPAddress = item.CameraIPAdddress;
            }
            if (string.IsNullOrEmpty(cameraName))
                cameraName = "NONE";
            if (string.IsNullOrEmpty(cameraIPAddress))
                cameraIPAddress = "0.0.0.0";
        }

        /// <summary>
        /// Selects the entry matching a stored name and address. A first pass needs both to match,
        /// a second pass takes the first entry matching either one, and otherwise the "none" entry
        /// is selected.
        /// </summary>
        private void SelectSquidCheckCamera(ComboBox comboBox, string cameraName, string cameraIPAddress)
        {
            // Addresses are compared as numbers from InternetStringToNumber rather than as text.
            uint ipAddressValue = GeneralUtility.InternetStringToNumber(cameraIPAddress);

            foreach (Object o in comboBox.Items)
            {
                SquidCheckCameraItem item = (SquidCheckCameraItem)o;
                uint itemIpAddress = GeneralUtility.InternetStringToNumber(item.CameraIPAdddress);

                // Names are compared case-insensitively under the invariant culture, so a stored
                // "line1" matches a listed "Line1".
                if (item.CameraName.Equals(cameraName, StringComparison.InvariantCultureIgnoreCase) && ipAddressValue == itemIpAddress)
                {
                    comboBox.SelectedItem = item;
                    return;
                }
            }

            
            // This fallback keeps a camera selected when only its name or only its address changed
            // in the new list.
            foreach (Object o in comboBox.Items)
            {
                SquidCheckCameraItem item = (SquidCheckCameraItem)o;
                uint itemIpAddress = GeneralUtility.InternetStringToNumber(item.CameraIPAdddress);

                if (item.CameraName.Equals(cameraName, StringComparison.InvariantCultureIgnoreCase) || ipAddressValue == itemIpAddress)
                {
                    comboBox.SelectedItem = item;
                    return;
                }
            }

            // Nothing matched, so index 0, the "none" entry, is selected.
            comboBox.SelectedIndex = 0;
        }

        #endregion

        #region session data
        /// <summary>
        /// Checks the cross-field rules that control limits cannot enforce. Each failure throws an
        /// exception carrying a localized message; the catch block reports it and focuses the
        /// control at fault, and the method then returns false.
        /// </summary>
        public bool ValidateData(bool promptError)
        {
            Control control = null;
            // The variable control records which control failed, so the catch block can move focus
            // there.
            try
            {
                // The address is checked only when verification is supported and a real type is
                // chosen, matching when the fields are enabled.
                if (this._printer.IsFeatureSupported(PrinterFeatureEnum.CPExternalVerification) && this.externalVerificationComboBox.SelectedIndex > 0)
                {
                    control = externalVerificationIPAddressControl;

                    // Check ip address
                    string val = this.externalVerificationIPAddressControl.Text;
                    // An empty or blank address is rejected with the "blank IP" message.
                    if (string.IsNullOrEmpty(val) || GeneralUtility.IsBlankIPAddress(val))
                    {
                        throw new Exception(ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_BLANKIP"));
                    }
                    else if (!GeneralUtility.IsValidIpAddress(val) || GeneralUtility.InternetStringToNumber(val) == 0xFFFFFFFF)
                    {
                        // An invalid address or the all-ones value is rejected with the "invalid
                        // IP" message.
                        throw new Exception(ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_INVALIDIP"));
                    }
                }

                // With two cameras supported, both may not point at the same real address; two
                // "none" selections are allowed, because the placeholder is excluded.
                if (this._printer.IsFeatureSupported(PrinterFeatureEnum.SquidCheck2))
                {
                    // Check ip address
                    string cameraName;
                    string cameraIP;
                    string cameraName2;
                    string cameraIP2;
                    GetSelectedSquidCheckCamera(this.squidCheckCameraComboBox, out cameraName, out cameraIP);
                    GetSelectedSquidCheckCamera(this.squidCheckCamera2ComboBox, out cameraName2, out cameraIP2);
                    // The error focuses camera 2, treating camera 1 as the one to keep.
                    if (cameraIP == cameraIP2 && !string.IsNullOrEmpty(cameraIP) && cameraIP != "0.0.0.0")
                    {
                        control = this.squidCheckCamera2ComboBox;
                        throw new Exception(ThisUtils.GetResourceString("PRINTERNETWORKCONFIG_ERROR_SAMECAMERASELECTED"));
                    }
                }

                return true;
            }
            catch (Exception x)
            {
                // With promptError false the check fails without showing anything, and only the
                // focus move happens.
                if (promptError && x.Message != null && x.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, x.Message);
                }

                // Focus moves only when the control can take it, for example when it is visible
                // and enabled.
                if (control != null && control.CanFocus)
                {
                    control.Focus();
                }
            }

            return false;
        }

        /// <summary>
        /// Takes an object array with the configuration model at index 0 and the printer at index
        /// 1, and throws when either is missing or of the wrong type. It must be called before
        /// PlugIn.
        /// </summary>
        public void SetData(object data)
        {
            object[] objs = data as object[];
            if (objs == null || objs.Length < 1)
            {
                throw new ArgumentNullException("Too few parameters.");
            }

            // The cast uses as, so an object of another type becomes null and leads to the
            // exception below.
            _configuration = objs[0] as PrinterConfigurationModel;
            if (_configuration == null)
            {
                throw new ArgumentNullException("Null Configuration object.");
            }

            _printer = objs[1] as PrinterModel;
            if (_printer == null)
            {
                throw new ArgumentNullException("Invalid Printer object.");
            }

            // The decimal speed mode is decided once here, from the printer's fractional divider
            // feature, and SetUIData relies on it.
            if (_printer.IsFeatureSupported(PrinterFeatureEnum.CoPilotEncoderDividerFloat))
            {
                bSupportsSpeedWithDecimal = true;
            }
        }

        /// <summary>
        /// Returns the same configuration model after validating and writing the form, or null when
        /// validation fails.
        /// </summary>
        public object GetData(bool promptError)
        {
            if (GetUIData(promptError))
            {
                return _configuration;
            }

            return null;
        }

        /// <summary>
        /// Subscribes to language changes, places the form in the host's controls at its original
        /// size, and loads all values.
        /// </summary>
        public void PlugIn(Control.ControlCollection controls, params object[] args)
        {
            Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);

            // To avoid scalling
            ThisUtils.DisplayPanelChildWithOriginalSizeIn(this, controls);

            // Loading happens last, so controls are filled after the form is placed.
            SetUIData();
        }

        /// <summary>
        /// Undoes PlugIn: unsubscribes, detaches from the parent, closes and disposes. The form
        /// cannot be used after this call.
        /// </summary>
        public void UnPlugIn()
        {
            // Removing a newly created delegate works because delegates are equal when they share
            // target and method.
            Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);
            if (this.Parent != null) this.Parent.Controls.Remove(this);
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Re-applies localized resources to every control when the host's language changes.
        /// </summary>
        private void Host_LanguageChangedEventHandler(object sender, EventArgs e)
        {
            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());

            GeneralUtility.ApplyLangugageResourceForControls(this.Controls, resources, false, true);

            // The measure units are refreshed by their own method after the general resources are
            // applied.
            this.delayMeasureUnit.ApplyLanguageChange();
            this.delay2MeasureUnit.ApplyLanguageChange();

            // Frees the resource sets loaded for this refresh.
            resources.ReleaseAllResources();
        }

        #endregion

        #region Windows Form Designer generated code



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, not when
            // called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The constructor only builds the controls; SetData and PlugIn must run before the form
        /// holds any data.
        /// </summary>
        public PrinterConfiguratorCoPilotChildForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterConfiguratorCoPilotChildForm));
            this.printerGroupBox = new System.Windows.Forms.GroupBox();
            this.ledLightProfileComboBox = new System.Windows.Forms.ComboBox();
            this.squidConnectPrintEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.ledLightProfileLabel = new System.Windows.Forms.Label();
            this.usbDisableComboBox = new System.Windows.Forms.ComboBox();
            this.usbDisableLabel = new System.Windows.Forms.Label();
            this.dpiXComboBox = new System.Windows.Forms.ComboBox();
            this.dpiXLabel = new System.Windows.Forms.Label();
            this.startupPrintDisabledCheckBox = new System.Windows.Forms.CheckBox();
            this.inkCombineBagsCheckBox = new System.Windows.Forms.CheckBox();
            this.inkCountDropsCheckBox = new System.Windows.Forms.CheckBox();
            this.encoderDividerNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.encoderDividerLabel = new System.Windows.Forms.Label();
            this.encoderResolutionComboBox = new System.Windows.Forms.ComboBox();
            this.encoderResolutionLabel = new System.Windows.Forms.Label();
            this.trackEncoderDirectionComboBox = new System.Windows.Forms.ComboBox();
            this.trackEncoderDirectionLabel = new System.Windows.Forms.Label();
            this.encoderRotationDirectionComboBox = new System.Windows.Forms.ComboBox();
            this.encoderRotationDirectionLabel = new System.Windows.Forms.Label();
            this.speedDetectionComboBox = new System.Windows.Forms.ComboBox();
            this.speedDetectionLabel = new System.Windows.Forms.Label();
            this.speedNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.speedLabel = new System.Windows.Forms.Label();
            this.encoderTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.encoderTimeoutLabel = new System.Windows.Forms.Label();
            this.scanFailFallbackComboBox = new System.Windows.Forms.ComboBox();
            this.scanFailFallbackLabel = new System.Windows.Forms.Label();
            this.scanPartialMatchCheckBox = new System.Windows.Forms.CheckBox();
            this.printheadRotationComboBox = new System.Windows.Forms.ComboBox();
            this.printheadRotationLabel = new System.Windows.Forms.Label();
            this.substrateDirectionComboBox = new System.Windows.Forms.ComboBox();
            this.substrateDirectionLabel = new System.Windows.Forms.Label();
            this.printheadGroupBox = new System.Windows.Forms.GroupBox();
            this.head1Label = new System.Windows.Forms.Label();
            this.head2Panel = new System.Windows.Forms.Panel();
            this.spitPeriodInColumn2Label = new System.Windows.Forms.Label();
            this.spitPeriodInSeconds2Label = new System.Windows.Forms.Label();
            this.head2Label = new System.Windows.Forms.Label();
            this.spitTimeout2DateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.spitMode2ComboBox = new System.Windows.Forms.ComboBox();
            this.spitQuantity2NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.spitPeriod2NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.spitDelay2NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.printheadRotation2ComboBox = new System.Windows.Forms.ComboBox();
            this.substrateDirection2ComboBox = new System.Windows.Forms.ComboBox();
            this.spitTrigger2ComboBox = new System.Windows.Forms.ComboBox();
            this.spitTimeoutDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.spitPeriodInColumnLabel = new System.Windows.Forms.Label();
            this.spitPeriodInSecondsLabel = new System.Windows.Forms.Label();
            this.spitModeComboBox = new System.Windows.Forms.ComboBox();
            this.spitQuantityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.spitModeLabel = new System.Windows.Forms.Label();
            this.spitQuantityLabel = new System.Windows.Forms.Label();
            this.spitPeriodNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.spitDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.spitDelayLabel = new System.Windows.Forms.Label();
            this.spitTimeoutLabel = new System.Windows.Forms.Label();
            this.spitTriggerComboBox = new System.Windows.Forms.ComboBox();
            this.spitTriggerLabel = new System.Windows.Forms.Label();
            this.delayLabel = new System.Windows.Forms.Label();
            this.scanAndPrintGroupBox = new System.Windows.Forms.GroupBox();
            this.cameraGroupBox = new System.Windows.Forms.GroupBox();
            this.squidCheckCamera2ComboBox = new System.Windows.Forms.ComboBox();
            this.cameraName2Label = new System.Windows.Forms.Label();
            this.refreshScannerListButton = new System.Windows.Forms.Button();
            this.squidCheckCameraComboBox = new System.Windows.Forms.ComboBox();
            this.cameraPhotocellDistanceLabel = new System.Windows.Forms.Label();
            this.cameraOutputDelayLabel = new System.Windows.Forms.Label();
            this.cameraLightDurationNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.cameraLightDurationLabel = new System.Windows.Forms.Label();
            this.cameraDelayLabel = new System.Windows.Forms.Label();
            this.cameraTriggerSpeedNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.cameraTriggerSpeedLabel = new System.Windows.Forms.Label();
            this.cameraNameLabel = new System.Windows.Forms.Label();
            this.cameraOutputDurationNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.cameraOutputDurationLabel = new System.Windows.Forms.Label();
            this.cameraEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.externalVerificationGroupBox = new System.Windows.Forms.GroupBox();
            this.externalVerificationPortUpDown = new System.Windows.Forms.NumericUpDown();
            this.externalVerificationPortLabel = new System.Windows.Forms.Label();
            this.externalVerificationIPAddressControl = new IPAddressControlLib.IPAddressControl();
            this.externalVerificationIPLabel = new System.Windows.Forms.Label();
            this.externalVerificationComboBox = new System.Windows.Forms.ComboBox();
            this.autoDataRamDiskCheckBox = new System.Windows.Forms.CheckBox();
            this.cameraPhotocellDistanceMeasureUnit = new UcMeasureUnit();
            this.cameraOutputDelayMeasureUnit = new UcMeasureUnit();
            this.cameraPostScanDelayMeasureUnit = new UcMeasureUnit();
            this.delay2MeasureUnit = new UcMeasureUnit();
            this.delayMeasureUnit = new UcMeasureUnit();
            this.printerGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.encoderDividerNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speedNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderTimeoutNumericUpDown)).BeginInit();
            this.printheadGroupBox.SuspendLayout();
            this.head2Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spitQuantity2NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitPeriod2NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitDelay2NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitQuantityNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitPeriodNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitDelayNumericUpDown)).BeginInit();
            this.scanAndPrintGroupBox.SuspendLayout();
            this.cameraGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cameraLightDurationNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraTriggerSpeedNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraOutputDurationNumericUpDown)).BeginInit();
            this.externalVerificationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.externalVerificationPortUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // printerGroupBox
            // 
            this.printerGroupBox.Controls.Add(this.autoDataRamDiskCheckBox);
            this.printerGroupBox.Controls.Add(this.ledLightProfileComboBox);
            this.printerGroupBox.Controls.Add(this.squidConnectPrintEnableCheckBox);
            this.printerGroupBox.Controls.Add(this.ledLightProfileLabel);
            this.printerGroupBox.Controls.Add(this.usbDisableComboBox);
            this.printerGroupBox.Controls.Add(this.usbDisableLabel);
            this.printerGroupBox.Controls.Add(this.dpiXComboBox);
            this.printerGroupBox.Controls.Add(this.dpiXLabel);
            this.printerGroupBox.Controls.Add(this.startupPrintDisabledCheckBox);
            this.printerGroupBox.Controls.Add(this.inkCombineBagsCheckBox);
            this.printerGroupBox.Controls.Add(this.inkCountDropsCheckBox);
            this.printerGroupBox.Controls.Add(this.encoderDividerNumericUpDown);
            this.printerGroupBox.Controls.Add(this.encoderDividerLabel);
            this.printerGroupBox.Controls.Add(this.encoderResolutionComboBox);
            this.printerGroupBox.Controls.Add(this.encoderResolutionLabel);
            this.printerGroupBox.Controls.Add(this.trackEncoderDirectionComboBox);
            this.printerGroupBox.Controls.Add(this.trackEncoderDirectionLabel);
            this.printerGroupBox.Controls.Add(this.encoderRotationDirectionComboBox);
            this.printerGroupBox.Controls.Add(this.encoderRotationDirectionLabel);
            this.printerGroupBox.Controls.Add(this.speedDetectionComboBox);
            this.printerGroupBox.Controls.Add(this.speedDetectionLabel);
            this.printerGroupBox.Controls.Add(this.speedNumericUpDown);
            this.printerGroupBox.Controls.Add(this.speedLabel);
            this.printerGroupBox.Controls.Add(this.encoderTimeoutNumericUpDown);
            this.printerGroupBox.Controls.Add(this.encoderTimeoutLabel);
            resources.ApplyResources(this.printerGroupBox, "printerGroupBox");
            this.printerGroupBox.Name = "printerGroupBox";
            this.printerGroupBox.TabStop = false;
            // 
            // ledLightProfileComboBox
            // 
            this.ledLightProfileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ledLightProfileComboBox.DropDownWidth = 200;
            this.ledLightProfileComboBox.FormattingEnabled = true;
            this.ledLightProfileComboBox.Items.AddRange(new object[] {
            resources.GetString("ledLightProfileComboBox.Items"),
            resources.GetString("ledLightProfileComboBox.Items1")});
            resources.ApplyResources(this.ledLightProfileComboBox, "ledLightProfileComboBox");
            this.ledLightProfileComboBox.Name = "ledLightProfileComboBox";
            this.ledLightProfileComboBox.SelectedIndexChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // squidConnectPrintEnableCheckBox
            // 
            resources.ApplyResources(this.squidConnectPrintEnableCheckBox, "squidConnectPrintEnableCheckBox");
            this.squidConnectPrintEnableCheckBox.Name = "squidConnectPrintEnableCheckBox";
            this.squidConnectPrintEnableCheckBox.UseVisualStyleBackColor = true;
            this.squidConnectPrintEnableCheckBox.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // ledLightProfileLabel
            // 
            resources.ApplyResources(this.ledLightProfileLabel, "ledLightProfileLabel");
            this.ledLightProfileLabel.Name = "ledLightProfileLabel";
            // 
            // usbDisableComboBox
            // 
            this.usbDisableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.usbDisableComboBox.DropDownWidth = 250;
            this.usbDisableComboBox.FormattingEnabled = true;
            this.usbDisableComboBox.Items.AddRange(new object[] {
            resources.GetString("usbDisableComboBox.Items"),
            resources.GetString("usbDisableComboBox.Items1"),
            resources.GetString("usbDisableComboBox.Items2"),
            resources.GetString("usbDisableComboBox.Items3")});
            resources.ApplyResources(this.usbDisableComboBox, "usbDisableComboBox");
            this.usbDisableComboBox.Name = "usbDisableComboBox";
            this.usbDisableComboBox.SelectedIndexChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // usbDisableLabel
            // 
            resources.ApplyResources(this.usbDisableLabel, "usbDisableLabel");
            this.usbDisableLabel.Name = "usbDisableLabel";
            // 
            // dpiXComboBox
            // 
            this.dpiXComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dpiXComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.dpiXComboBox, "dpiXComboBox");
            this.dpiXComboBox.Name = "dpiXComboBox";
            this.dpiXComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // dpiXLabel
            // 
            resources.ApplyResources(this.dpiXLabel, "dpiXLabel");
            this.dpiXLabel.Name = "dpiXLabel";
            // 
            // startupPrintDisabledCheckBox
            // 
            resources.ApplyResources(this.startupPrintDisabledCheckBox, "startupPrintDisabledCheckBox");
            this.startupPrintDisabledCheckBox.Name = "startupPrintDisabledCheckBox";
            this.startupPrintDisabledCheckBox.UseVisualStyleBackColor = true;
            this.startupPrintDisabledCheckBox.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // inkCombineBagsCheckBox
            // 
            resources.ApplyResources(this.inkCombineBagsCheckBox, "inkCombineBagsCheckBox");
            this.inkCombineBagsCheckBox.Name = "inkCombineBagsCheckBox";
            this.inkCombineBagsCheckBox.UseVisualStyleBackColor = true;
            this.inkCombineBagsCheckBox.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // inkCountDropsCheckBox
            // 
            resources.ApplyResources(this.inkCountDropsCheckBox, "inkCountDropsCheckBox");
            this.inkCountDropsCheckBox.Name = "inkCountDropsCheckBox";
            this.inkCountDropsCheckBox.UseVisualStyleBackColor = true;
            this.inkCountDropsCheckBox.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // encoderDividerNumericUpDown
            // 
            resources.ApplyResources(this.encoderDividerNumericUpDown, "encoderDividerNumericUpDown");
            this.encoderDividerNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.encoderDividerNumericUpDown.Name = "encoderDividerNumericUpDown";
            this.encoderDividerNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.encoderDividerNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // encoderDividerLabel
            // 
            resources.ApplyResources(this.encoderDividerLabel, "encoderDividerLabel");
            this.encoderDividerLabel.Name = "encoderDividerLabel";
            // 
            // encoderResolutionComboBox
            // 
            this.encoderResolutionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encoderResolutionComboBox.FormattingEnabled = true;
            this.encoderResolutionComboBox.Items.AddRange(new object[] {
            resources.GetString("encoderResolutionComboBox.Items")});
            resources.ApplyResources(this.encoderResolutionComboBox, "encoderResolutionComboBox");
            this.encoderResolutionComboBox.Name = "encoderResolutionComboBox";
            this.encoderResolutionComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // encoderResolutionLabel
            // 
            resources.ApplyResources(this.encoderResolutionLabel, "encoderResolutionLabel");
            this.encoderResolutionLabel.Name = "encoderResolutionLabel";
            // 
            // trackEncoderDirectionComboBox
            // 
            this.trackEncoderDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.trackEncoderDirectionComboBox.FormattingEnabled = true;
            this.trackEncoderDirectionComboBox.Items.AddRange(new object[] {
            resources.GetString("trackEncoderDirectionComboBox.Items"),
            resources.GetString("trackEncoderDirectionComboBox.Items1")});
            resources.ApplyResources(this.trackEncoderDirectionComboBox, "trackEncoderDirectionComboBox");
            this.trackEncoderDirectionComboBox.Name = "trackEncoderDirectionComboBox";
            this.trackEncoderDirectionComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler2);
            // 
            // trackEncoderDirectionLabel
            // 
            resources.ApplyResources(this.trackEncoderDirectionLabel, "trackEncoderDirectionLabel");
            this.trackEncoderDirectionLabel.Name = "trackEncoderDirectionLabel";
            // 
            // encoderRotationDirectionComboBox
            // 
            this.encoderRotationDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.encoderRotationDirectionComboBox.FormattingEnabled = true;
            this.encoderRotationDirectionComboBox.Items.AddRange(new object[] {
            resources.GetString("encoderRotationDirectionComboBox.Items"),
            resources.GetString("encoderRotationDirectionComboBox.Items1")});
            resources.ApplyResources(this.encoderRotationDirectionComboBox, "encoderRotationDirectionComboBox");
            this.encoderRotationDirectionComboBox.Name = "encoderRotationDirectionComboBox";
            this.encoderRotationDirectionComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // encoderRotationDirectionLabel
            // 
            resources.ApplyResources(this.encoderRotationDirectionLabel, "encoderRotationDirectionLabel");
            this.encoderRotationDirectionLabel.Name = "encoderRotationDirectionLabel";
            // 
            // speedDetectionComboBox
            // 
            this.speedDetectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.speedDetectionComboBox.FormattingEnabled = true;
            this.speedDetectionComboBox.Items.AddRange(new object[] {
            resources.GetString("speedDetectionComboBox.Items"),
            resources.GetString("speedDetectionComboBox.Items1")});
            resources.ApplyResources(this.speedDetectionComboBox, "speedDetectionComboBox");
            this.speedDetectionComboBox.Name = "speedDetectionComboBox";
            this.speedDetectionComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler2);
            // 
            // speedDetectionLabel
            // 
            resources.ApplyResources(this.speedDetectionLabel, "speedDetectionLabel");
            this.speedDetectionLabel.Name = "speedDetectionLabel";
            // 
            // speedNumericUpDown
            // 
            resources.ApplyResources(this.speedNumericUpDown, "speedNumericUpDown");
            this.speedNumericUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.speedNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.speedNumericUpDown.Name = "speedNumericUpDown";
            this.speedNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.speedNumericUpDown.ValueChanged += new System.EventHandler(this.speedNumericUpDown_ValueChanged);
            this.speedNumericUpDown.Click += new System.EventHandler(this.speedNumericUpDown_Click);
            this.speedNumericUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.speedNumericUpDown_KeyDown);
            this.speedNumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.speedNumericUpDown_KeyPress);
            this.speedNumericUpDown.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.speedNumericUpDown_MouseWheel);
            // 
            // speedLabel
            // 
            resources.ApplyResources(this.speedLabel, "speedLabel");
            this.speedLabel.Name = "speedLabel";
            // 
            // encoderTimeoutNumericUpDown
            // 
            resources.ApplyResources(this.encoderTimeoutNumericUpDown, "encoderTimeoutNumericUpDown");
            this.encoderTimeoutNumericUpDown.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.encoderTimeoutNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.encoderTimeoutNumericUpDown.Name = "encoderTimeoutNumericUpDown";
            this.encoderTimeoutNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.encoderTimeoutNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // encoderTimeoutLabel
            // 
            resources.ApplyResources(this.encoderTimeoutLabel, "encoderTimeoutLabel");
            this.encoderTimeoutLabel.Name = "encoderTimeoutLabel";
            // 
            // scanFailFallbackComboBox
            // 
            this.scanFailFallbackComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scanFailFallbackComboBox.DropDownWidth = 200;
            this.scanFailFallbackComboBox.FormattingEnabled = true;
            this.scanFailFallbackComboBox.Items.AddRange(new object[] {
            resources.GetString("scanFailFallbackComboBox.Items"),
            resources.GetString("scanFailFallbackComboBox.Items1"),
            resources.GetString("scanFailFallbackComboBox.Items2")});
            resources.ApplyResources(this.scanFailFallbackComboBox, "scanFailFallbackComboBox");
            this.scanFailFallbackComboBox.Name = "scanFailFallbackComboBox";
            this.scanFailFallbackComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // scanFailFallbackLabel
            // 
            resources.ApplyResources(this.scanFailFallbackLabel, "scanFailFallbackLabel");
            this.scanFailFallbackLabel.Name = "scanFailFallbackLabel";
            // 
            // scanPartialMatchCheckBox
            // 
            resources.ApplyResources(this.scanPartialMatchCheckBox, "scanPartialMatchCheckBox");
            this.scanPartialMatchCheckBox.Name = "scanPartialMatchCheckBox";
            this.scanPartialMatchCheckBox.UseVisualStyleBackColor = true;
            this.scanPartialMatchCheckBox.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // printheadRotationComboBox
            // 
            this.printheadRotationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printheadRotationComboBox.FormattingEnabled = true;
            this.printheadRotationComboBox.Items.AddRange(new object[] {
            resources.GetString("printheadRotationComboBox.Items"),
            resources.GetString("printheadRotationComboBox.Items1"),
            resources.GetString("printheadRotationComboBox.Items2"),
            resources.GetString("printheadRotationComboBox.Items3"),
            resources.GetString("printheadRotationComboBox.Items4"),
            resources.GetString("printheadRotationComboBox.Items5")});
            resources.ApplyResources(this.printheadRotationComboBox, "printheadRotationComboBox");
            this.printheadRotationComboBox.Name = "printheadRotationComboBox";
            this.printheadRotationComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // printheadRotationLabel
            // 
            resources.ApplyResources(this.printheadRotationLabel, "printheadRotationLabel");
            this.printheadRotationLabel.Name = "printheadRotationLabel";
            // 
            // substrateDirectionComboBox
            // 
            this.substrateDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.substrateDirectionComboBox.FormattingEnabled = true;
            this.substrateDirectionComboBox.Items.AddRange(new object[] {
            resources.GetString("substrateDirectionComboBox.Items"),
            resources.GetString("substrateDirectionComboBox.Items1")});
            resources.ApplyResources(this.substrateDirectionComboBox, "substrateDirectionComboBox");
            this.substrateDirectionComboBox.Name = "substrateDirectionComboBox";
            this.substrateDirectionComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // substrateDirectionLabel
            // 
            resources.ApplyResources(this.substrateDirectionLabel, "substrateDirectionLabel");
            this.substrateDirectionLabel.Name = "substrateDirectionLabel";
            // 
            // printheadGroupBox
            // 
            this.printheadGroupBox.Controls.Add(this.head1Label);
            this.printheadGroupBox.Controls.Add(this.head2Panel);
            this.printheadGroupBox.Controls.Add(this.spitTimeoutDateTimePicker);
            this.printheadGroupBox.Controls.Add(this.spitPeriodInColumnLabel);
            this.printheadGroupBox.Controls.Add(this.spitPeriodInSecondsLabel);
            this.printheadGroupBox.Controls.Add(this.spitModeComboBox);
            this.printheadGroupBox.Controls.Add(this.spitQuantityNumericUpDown);
            this.printheadGroupBox.Controls.Add(this.spitModeLabel);
            this.printheadGroupBox.Controls.Add(this.spitQuantityLabel);
            this.printheadGroupBox.Controls.Add(this.spitPeriodNumericUpDown);
            this.printheadGroupBox.Controls.Add(this.spitDelayNumericUpDown);
            this.printheadGroupBox.Controls.Add(this.spitDelayLabel);
            this.printheadGroupBox.Controls.Add(this.printheadRotationComboBox);
            this.printheadGroupBox.Controls.Add(this.printheadRotationLabel);
            this.printheadGroupBox.Controls.Add(this.spitTimeoutLabel);
            this.printheadGroupBox.Controls.Add(this.substrateDirectionComboBox);
            this.printheadGroupBox.Controls.Add(this.spitTriggerComboBox);
            this.printheadGroupBox.Controls.Add(this.substrateDirectionLabel);
            this.printheadGroupBox.Controls.Add(this.spitTriggerLabel);
            this.printheadGroupBox.Controls.Add(this.delayMeasureUnit);
            this.printheadGroupBox.Controls.Add(this.delayLabel);
            resources.ApplyResources(this.printheadGroupBox, "printheadGroupBox");
            this.printheadGroupBox.Name = "printheadGroupBox";
            this.printheadGroupBox.TabStop = false;
            // 
            // head1Label
            // 
            resources.ApplyResources(this.head1Label, "head1Label");
            this.head1Label.Name = "head1Label";
            // 
            // head2Panel
            // 
            this.head2Panel.Controls.Add(this.spitPeriodInColumn2Label);
            this.head2Panel.Controls.Add(this.spitPeriodInSeconds2Label);
            this.head2Panel.Controls.Add(this.head2Label);
            this.head2Panel.Controls.Add(this.spitTimeout2DateTimePicker);
            this.head2Panel.Controls.Add(this.spitMode2ComboBox);
            this.head2Panel.Controls.Add(this.spitQuantity2NumericUpDown);
            this.head2Panel.Controls.Add(this.spitPeriod2NumericUpDown);
            this.head2Panel.Controls.Add(this.spitDelay2NumericUpDown);
            this.head2Panel.Controls.Add(this.printheadRotation2ComboBox);
            this.head2Panel.Controls.Add(this.substrateDirection2ComboBox);
            this.head2Panel.Controls.Add(this.spitTrigger2ComboBox);
            this.head2Panel.Controls.Add(this.delay2MeasureUnit);
            resources.ApplyResources(this.head2Panel, "head2Panel");
            this.head2Panel.Name = "head2Panel";
            // 
            // spitPeriodInColumn2Label
            // 
            resources.ApplyResources(this.spitPeriodInColumn2Label, "spitPeriodInColumn2Label");
            this.spitPeriodInColumn2Label.Name = "spitPeriodInColumn2Label";
            // 
            // spitPeriodInSeconds2Label
            // 
            resources.ApplyResources(this.spitPeriodInSeconds2Label, "spitPeriodInSeconds2Label");
            this.spitPeriodInSeconds2Label.Name = "spitPeriodInSeconds2Label";
            // 
            // head2Label
            // 
            resources.ApplyResources(this.head2Label, "head2Label");
            this.head2Label.Name = "head2Label";
            // 
            // spitTimeout2DateTimePicker
            // 
            resources.ApplyResources(this.spitTimeout2DateTimePicker, "spitTimeout2DateTimePicker");
            this.spitTimeout2DateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.spitTimeout2DateTimePicker.MaxDate = new System.DateTime(2014, 1, 1, 23, 59, 59, 0);
            this.spitTimeout2DateTimePicker.MinDate = new System.DateTime(2014, 1, 1, 0, 0, 0, 0);
            this.spitTimeout2DateTimePicker.Name = "spitTimeout2DateTimePicker";
            this.spitTimeout2DateTimePicker.ShowUpDown = true;
            this.spitTimeout2DateTimePicker.Value = new System.DateTime(2014, 1, 1, 0, 10, 0, 0);
            this.spitTimeout2DateTimePicker.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitMode2ComboBox
            // 
            this.spitMode2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.spitMode2ComboBox.FormattingEnabled = true;
            this.spitMode2ComboBox.Items.AddRange(new object[] {
            resources.GetString("spitMode2ComboBox.Items"),
            resources.GetString("spitMode2ComboBox.Items1"),
            resources.GetString("spitMode2ComboBox.Items2"),
            resources.GetString("spitMode2ComboBox.Items3"),
            resources.GetString("spitMode2ComboBox.Items4")});
            resources.ApplyResources(this.spitMode2ComboBox, "spitMode2ComboBox");
            this.spitMode2ComboBox.Name = "spitMode2ComboBox";
            this.spitMode2ComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler2);
            // 
            // spitQuantity2NumericUpDown
            // 
            resources.ApplyResources(this.spitQuantity2NumericUpDown, "spitQuantity2NumericUpDown");
            this.spitQuantity2NumericUpDown.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.spitQuantity2NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spitQuantity2NumericUpDown.Name = "spitQuantity2NumericUpDown";
            this.spitQuantity2NumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spitQuantity2NumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitPeriod2NumericUpDown
            // 
            resources.ApplyResources(this.spitPeriod2NumericUpDown, "spitPeriod2NumericUpDown");
            this.spitPeriod2NumericUpDown.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.spitPeriod2NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spitPeriod2NumericUpDown.Name = "spitPeriod2NumericUpDown";
            this.spitPeriod2NumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.spitPeriod2NumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitDelay2NumericUpDown
            // 
            resources.ApplyResources(this.spitDelay2NumericUpDown, "spitDelay2NumericUpDown");
            this.spitDelay2NumericUpDown.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.spitDelay2NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spitDelay2NumericUpDown.Name = "spitDelay2NumericUpDown";
            this.spitDelay2NumericUpDown.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.spitDelay2NumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // printheadRotation2ComboBox
            // 
            this.printheadRotation2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printheadRotation2ComboBox.FormattingEnabled = true;
            this.printheadRotation2ComboBox.Items.AddRange(new object[] {
            resources.GetString("printheadRotation2ComboBox.Items"),
            resources.GetString("printheadRotation2ComboBox.Items1"),
            resources.GetString("printheadRotation2ComboBox.Items2"),
            resources.GetString("printheadRotation2ComboBox.Items3"),
            resources.GetString("printheadRotation2ComboBox.Items4"),
            resources.GetString("printheadRotation2ComboBox.Items5")});
            resources.ApplyResources(this.printheadRotation2ComboBox, "printheadRotation2ComboBox");
            this.printheadRotation2ComboBox.Name = "printheadRotation2ComboBox";
            this.printheadRotation2ComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // substrateDirection2ComboBox
            // 
            this.substrateDirection2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.substrateDirection2ComboBox.FormattingEnabled = true;
            this.substrateDirection2ComboBox.Items.AddRange(new object[] {
            resources.GetString("substrateDirection2ComboBox.Items"),
            resources.GetString("substrateDirection2ComboBox.Items1")});
            resources.ApplyResources(this.substrateDirection2ComboBox, "substrateDirection2ComboBox");
            this.substrateDirection2ComboBox.Name = "substrateDirection2ComboBox";
            this.substrateDirection2ComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitTrigger2ComboBox
            // 
            this.spitTrigger2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.spitTrigger2ComboBox.FormattingEnabled = true;
            this.spitTrigger2ComboBox.Items.AddRange(new object[] {
            resources.GetString("spitTrigger2ComboBox.Items"),
            resources.GetString("spitTrigger2ComboBox.Items1"),
            resources.GetString("spitTrigger2ComboBox.Items2")});
            resources.ApplyResources(this.spitTrigger2ComboBox, "spitTrigger2ComboBox");
            this.spitTrigger2ComboBox.Name = "spitTrigger2ComboBox";
            this.spitTrigger2ComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitTimeoutDateTimePicker
            // 
            resources.ApplyResources(this.spitTimeoutDateTimePicker, "spitTimeoutDateTimePicker");
            this.spitTimeoutDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.spitTimeoutDateTimePicker.MaxDate = new System.DateTime(2014, 1, 1, 23, 59, 59, 0);
            this.spitTimeoutDateTimePicker.MinDate = new System.DateTime(2014, 1, 1, 0, 0, 0, 0);
            this.spitTimeoutDateTimePicker.Name = "spitTimeoutDateTimePicker";
            this.spitTimeoutDateTimePicker.ShowUpDown = true;
            this.spitTimeoutDateTimePicker.Value = new System.DateTime(2014, 1, 1, 0, 10, 0, 0);
            this.spitTimeoutDateTimePicker.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitPeriodInColumnLabel
            // 
            resources.ApplyResources(this.spitPeriodInColumnLabel, "spitPeriodInColumnLabel");
            this.spitPeriodInColumnLabel.Name = "spitPeriodInColumnLabel";
            // 
            // spitPeriodInSecondsLabel
            // 
            resources.ApplyResources(this.spitPeriodInSecondsLabel, "spitPeriodInSecondsLabel");
            this.spitPeriodInSecondsLabel.Name = "spitPeriodInSecondsLabel";
            // 
            // spitModeComboBox
            // 
            this.spitModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.spitModeComboBox.FormattingEnabled = true;
            this.spitModeComboBox.Items.AddRange(new object[] {
            resources.GetString("spitModeComboBox.Items"),
            resources.GetString("spitModeComboBox.Items1"),
            resources.GetString("spitModeComboBox.Items2"),
            resources.GetString("spitModeComboBox.Items3"),
            resources.GetString("spitModeComboBox.Items4")});
            resources.ApplyResources(this.spitModeComboBox, "spitModeComboBox");
            this.spitModeComboBox.Name = "spitModeComboBox";
            this.spitModeComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler2);
            // 
            // spitQuantityNumericUpDown
            // 
            resources.ApplyResources(this.spitQuantityNumericUpDown, "spitQuantityNumericUpDown");
            this.spitQuantityNumericUpDown.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.spitQuantityNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spitQuantityNumericUpDown.Name = "spitQuantityNumericUpDown";
            this.spitQuantityNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spitQuantityNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitModeLabel
            // 
            resources.ApplyResources(this.spitModeLabel, "spitModeLabel");
            this.spitModeLabel.Name = "spitModeLabel";
            // 
            // spitQuantityLabel
            // 
            resources.ApplyResources(this.spitQuantityLabel, "spitQuantityLabel");
            this.spitQuantityLabel.Name = "spitQuantityLabel";
            // 
            // spitPeriodNumericUpDown
            // 
            resources.ApplyResources(this.spitPeriodNumericUpDown, "spitPeriodNumericUpDown");
            this.spitPeriodNumericUpDown.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.spitPeriodNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spitPeriodNumericUpDown.Name = "spitPeriodNumericUpDown";
            this.spitPeriodNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.spitPeriodNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitDelayNumericUpDown
            // 
            resources.ApplyResources(this.spitDelayNumericUpDown, "spitDelayNumericUpDown");
            this.spitDelayNumericUpDown.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.spitDelayNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spitDelayNumericUpDown.Name = "spitDelayNumericUpDown";
            this.spitDelayNumericUpDown.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.spitDelayNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitDelayLabel
            // 
            resources.ApplyResources(this.spitDelayLabel, "spitDelayLabel");
            this.spitDelayLabel.Name = "spitDelayLabel";
            // 
            // spitTimeoutLabel
            // 
            resources.ApplyResources(this.spitTimeoutLabel, "spitTimeoutLabel");
            this.spitTimeoutLabel.Name = "spitTimeoutLabel";
            // 
            // spitTriggerComboBox
            // 
            this.spitTriggerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.spitTriggerComboBox.FormattingEnabled = true;
            this.spitTriggerComboBox.Items.AddRange(new object[] {
            resources.GetString("spitTriggerComboBox.Items"),
            resources.GetString("spitTriggerComboBox.Items1"),
            resources.GetString("spitTriggerComboBox.Items2")});
            resources.ApplyResources(this.spitTriggerComboBox, "spitTriggerComboBox");
            this.spitTriggerComboBox.Name = "spitTriggerComboBox";
            this.spitTriggerComboBox.SelectionChangeCommitted += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // spitTriggerLabel
            // 
            resources.ApplyResources(this.spitTriggerLabel, "spitTriggerLabel");
            this.spitTriggerLabel.Name = "spitTriggerLabel";
            // 
            // delayLabel
            // 
            resources.ApplyResources(this.delayLabel, "delayLabel");
            this.delayLabel.Name = "delayLabel";
            // 
            // scanAndPrintGroupBox
            // 
            this.scanAndPrintGroupBox.Controls.Add(this.scanFailFallbackLabel);
            this.scanAndPrintGroupBox.Controls.Add(this.scanFailFallbackComboBox);
            this.scanAndPrintGroupBox.Controls.Add(this.scanPartialMatchCheckBox);
            resources.ApplyResources(this.scanAndPrintGroupBox, "scanAndPrintGroupBox");
            this.scanAndPrintGroupBox.Name = "scanAndPrintGroupBox";
            this.scanAndPrintGroupBox.TabStop = false;
            // 
            // cameraGroupBox
            // 
            this.cameraGroupBox.Controls.Add(this.squidCheckCamera2ComboBox);
            this.cameraGroupBox.Controls.Add(this.cameraName2Label);
            this.cameraGroupBox.Controls.Add(this.refreshScannerListButton);
            this.cameraGroupBox.Controls.Add(this.squidCheckCameraComboBox);
            this.cameraGroupBox.Controls.Add(this.cameraPhotocellDistanceMeasureUnit);
            this.cameraGroupBox.Controls.Add(this.cameraPhotocellDistanceLabel);
            this.cameraGroupBox.Controls.Add(this.cameraOutputDelayMeasureUnit);
            this.cameraGroupBox.Controls.Add(this.cameraOutputDelayLabel);
            this.cameraGroupBox.Controls.Add(this.cameraPostScanDelayMeasureUnit);
            this.cameraGroupBox.Controls.Add(this.cameraLightDurationNumericUpDown);
            this.cameraGroupBox.Controls.Add(this.cameraLightDurationLabel);
            this.cameraGroupBox.Controls.Add(this.cameraDelayLabel);
            this.cameraGroupBox.Controls.Add(this.cameraTriggerSpeedNumericUpDown);
            this.cameraGroupBox.Controls.Add(this.cameraTriggerSpeedLabel);
            this.cameraGroupBox.Controls.Add(this.cameraNameLabel);
            this.cameraGroupBox.Controls.Add(this.cameraOutputDurationNumericUpDown);
            this.cameraGroupBox.Controls.Add(this.cameraOutputDurationLabel);
            this.cameraGroupBox.Controls.Add(this.cameraEnabledCheckBox);
            resources.ApplyResources(this.cameraGroupBox, "cameraGroupBox");
            this.cameraGroupBox.Name = "cameraGroupBox";
            this.cameraGroupBox.TabStop = false;
            // 
            // squidCheckCamera2ComboBox
            // 
            this.squidCheckCamera2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.squidCheckCamera2ComboBox.DropDownWidth = 200;
            this.squidCheckCamera2ComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.squidCheckCamera2ComboBox, "squidCheckCamera2ComboBox");
            this.squidCheckCamera2ComboBox.Name = "squidCheckCamera2ComboBox";
            this.squidCheckCamera2ComboBox.SelectedIndexChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // cameraName2Label
            // 
            resources.ApplyResources(this.cameraName2Label, "cameraName2Label");
            this.cameraName2Label.Name = "cameraName2Label";
            // 
            // refreshScannerListButton
            // 
            resources.ApplyResources(this.refreshScannerListButton, "refreshScannerListButton");
            this.refreshScannerListButton.Name = "refreshScannerListButton";
            this.refreshScannerListButton.UseVisualStyleBackColor = true;
            this.refreshScannerListButton.Click += new System.EventHandler(this.refreshScannerListButton_Click);
            // 
            // squidCheckCameraComboBox
            // 
            this.squidCheckCameraComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.squidCheckCameraComboBox.DropDownWidth = 200;
            this.squidCheckCameraComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.squidCheckCameraComboBox, "squidCheckCameraComboBox");
            this.squidCheckCameraComboBox.Name = "squidCheckCameraComboBox";
            this.squidCheckCameraComboBox.SelectedIndexChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // cameraPhotocellDistanceLabel
            // 
            resources.ApplyResources(this.cameraPhotocellDistanceLabel, "cameraPhotocellDistanceLabel");
            this.cameraPhotocellDistanceLabel.Name = "cameraPhotocellDistanceLabel";
            // 
            // cameraOutputDelayLabel
            // 
            resources.ApplyResources(this.cameraOutputDelayLabel, "cameraOutputDelayLabel");
            this.cameraOutputDelayLabel.Name = "cameraOutputDelayLabel";
            // 
            // cameraLightDurationNumericUpDown
            // 
            this.cameraLightDurationNumericUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            resources.ApplyResources(this.cameraLightDurationNumericUpDown, "cameraLightDurationNumericUpDown");
            this.cameraLightDurationNumericUpDown.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.cameraLightDurationNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cameraLightDurationNumericUpDown.Name = "cameraLightDurationNumericUpDown";
            this.cameraLightDurationNumericUpDown.Value = new decimal(new int[] {
            1500,
            0,
            0,
            0});
            this.cameraLightDurationNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // cameraLightDurationLabel
            // 
            resources.ApplyResources(this.cameraLightDurationLabel, "cameraLightDurationLabel");
            this.cameraLightDurationLabel.Name = "cameraLightDurationLabel";
            // 
            // cameraDelayLabel
            // 
            resources.ApplyResources(this.cameraDelayLabel, "cameraDelayLabel");
            this.cameraDelayLabel.Name = "cameraDelayLabel";
            // 
            // cameraTriggerSpeedNumericUpDown
            // 
            this.cameraTriggerSpeedNumericUpDown.DecimalPlaces = 1;
            this.cameraTriggerSpeedNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.cameraTriggerSpeedNumericUpDown, "cameraTriggerSpeedNumericUpDown");
            this.cameraTriggerSpeedNumericUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.cameraTriggerSpeedNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cameraTriggerSpeedNumericUpDown.Name = "cameraTriggerSpeedNumericUpDown";
            this.cameraTriggerSpeedNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.cameraTriggerSpeedNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            this.cameraTriggerSpeedNumericUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.cameraTriggerSpeedNumericUpDown_Validating);
            // 
            // cameraTriggerSpeedLabel
            // 
            resources.ApplyResources(this.cameraTriggerSpeedLabel, "cameraTriggerSpeedLabel");
            this.cameraTriggerSpeedLabel.Name = "cameraTriggerSpeedLabel";
            // 
            // cameraNameLabel
            // 
            resources.ApplyResources(this.cameraNameLabel, "cameraNameLabel");
            this.cameraNameLabel.Name = "cameraNameLabel";
            // 
            // cameraOutputDurationNumericUpDown
            // 
            resources.ApplyResources(this.cameraOutputDurationNumericUpDown, "cameraOutputDurationNumericUpDown");
            this.cameraOutputDurationNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cameraOutputDurationNumericUpDown.Name = "cameraOutputDurationNumericUpDown";
            this.cameraOutputDurationNumericUpDown.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.cameraOutputDurationNumericUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // cameraOutputDurationLabel
            // 
            resources.ApplyResources(this.cameraOutputDurationLabel, "cameraOutputDurationLabel");
            this.cameraOutputDurationLabel.Name = "cameraOutputDurationLabel";
            // 
            // cameraEnabledCheckBox
            // 
            resources.ApplyResources(this.cameraEnabledCheckBox, "cameraEnabledCheckBox");
            this.cameraEnabledCheckBox.Name = "cameraEnabledCheckBox";
            this.cameraEnabledCheckBox.UseVisualStyleBackColor = true;
            this.cameraEnabledCheckBox.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
            // 
            // externalVerificationGroupBox
            // 
            this.externalVerificationGroupBox.Controls.Add(this.externalVerificationPortUpDown);
            this.externalVerificationGroupBox.Controls.Add(this.externalVerificationPortLabel);
            this.externalVerificationGroupBox.Controls.Add(this.externalVerificationIPAddressControl);
            this.externalVerificationGroupBox.Controls.Add(this.externalVerificationIPLabel);
            this.externalVerificationGroupBox.Controls.Add(this.externalVerificationComboBox);
            resources.ApplyResources(this.externalVerificationGroupBox, "externalVerificationGroupBox");
            this.externalVerificationGroupBox.Name = "externalVerificationGroupBox";
            this.externalVerificationGroupBox.TabStop = false;
            // 
            // externalVerificationPortUpDown
            // 
            resources.ApplyResources(this.externalVerificationPortUpDown, "externalVerificationPortUpDown");
            this.externalVerificationPortUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.externalVerificationPortUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.externalVerificationPortUpDown.Name = "externalVerificationPortUpDown";
            this.externalVerificationPortUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.externalVerificationPortUpDown.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // externalVerificationPortLabel
            // 
            resources.ApplyResources(this.externalVerificationPortLabel, "externalVerificationPortLabel");
            this.externalVerificationPortLabel.Name = "externalVerificationPortLabel";
            // 
            // externalVerificationIPAddressControl
            // 
            this.externalVerificationIPAddressControl.AllowInternalTab = false;
            this.externalVerificationIPAddressControl.AutoHeight = true;
            this.externalVerificationIPAddressControl.BackColor = System.Drawing.SystemColors.Window;
            this.externalVerificationIPAddressControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.externalVerificationIPAddressControl.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.externalVerificationIPAddressControl, "externalVerificationIPAddressControl");
            this.externalVerificationIPAddressControl.Name = "externalVerificationIPAddressControl";
            this.externalVerificationIPAddressControl.ReadOnly = false;
            this.externalVerificationIPAddressControl.TextChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // externalVerificationIPLabel
            // 
            resources.ApplyResources(this.externalVerificationIPLabel, "externalVerificationIPLabel");
            this.externalVerificationIPLabel.Name = "externalVerificationIPLabel";
            // 
            // externalVerificationComboBox
            // 
            this.externalVerificationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.externalVerificationComboBox.DropDownWidth = 200;
            this.externalVerificationComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.externalVerificationComboBox, "externalVerificationComboBox");
            this.externalVerificationComboBox.Name = "externalVerificationComboBox";
            this.externalVerificationComboBox.SelectedIndexChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
            // 
            // autoDataRamDiskCheckBox
            // 
            resources.ApplyResources(this.autoDataRamDiskCheckBox, "autoDataRamDiskCheckBox");
            this.autoDataRamDiskCheckBox.Name = "autoDataRamDiskCheckBox";
            this.autoDataRamDiskCheckBox.UseVisualStyleBackColor = true;
            this.autoDataRamDiskCheckBox.CheckedChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // cameraPhotocellDistanceMeasureUnit
            // 
            resources.ApplyResources(this.cameraPhotocellDistanceMeasureUnit, "cameraPhotocellDistanceMeasureUnit");
            this.cameraPhotocellDistanceMeasureUnit.InchesValue = 0D;
            this.cameraPhotocellDistanceMeasureUnit.Name = "cameraPhotocellDistanceMeasureUnit";
            this.cameraPhotocellDistanceMeasureUnit.MeasureUnitChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            this.cameraPhotocellDistanceMeasureUnit.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // cameraOutputDelayMeasureUnit
            // 
            resources.ApplyResources(this.cameraOutputDelayMeasureUnit, "cameraOutputDelayMeasureUnit");
            this.cameraOutputDelayMeasureUnit.InchesValue = 0D;
            this.cameraOutputDelayMeasureUnit.Name = "cameraOutputDelayMeasureUnit";
            this.cameraOutputDelayMeasureUnit.MeasureUnitChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            this.cameraOutputDelayMeasureUnit.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // cameraPostScanDelayMeasureUnit
            // 
            resources.ApplyResources(this.cameraPostScanDelayMeasureUnit, "cameraPostScanDelayMeasureUnit");
            this.cameraPostScanDelayMeasureUnit.InchesValue = 0D;
            this.cameraPostScanDelayMeasureUnit.Name = "cameraPostScanDelayMeasureUnit";
            this.cameraPostScanDelayMeasureUnit.MeasureUnitChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            this.cameraPostScanDelayMeasureUnit.ValueChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            // 
            // delay2MeasureUnit
            // 
            resources.ApplyResources(this.delay2MeasureUnit, "delay2MeasureUnit");
            this.delay2MeasureUnit.InchesValue = 0D;
            this.delay2MeasureUnit.Name = "delay2MeasureUnit";
            this.delay2MeasureUnit.MeasureUnitChanged += new System.EventHandler(this.configurationDataValueChangedHandler);
            this.delay2MeasureUnit.ValueChanged += new System.EventHandler(this.delay2MeasureUnit_ValueChanged);
            // 
            // delayMeasureUnit
            // 
            resources.ApplyResources(this.delayMeasureUnit, "delayMeasureUnit");
            this.delayMeasureUnit.InchesValue = 0D;
            this.delayMeasureUnit.Name = "delayMeasureUnit";
            this.delayMeasureUnit.MeasureUnitChanged += new System.EventHandler(this.configurationDataValueChangedHandler2);
            this.delayMeasureUnit.ValueChanged += new System.EventHandler(this.delayMeasureUnit_ValueChanged);
            // 
            // PrinterConfiguratorCoPilotChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.externalVerificationGroupBox);
            this.Controls.Add(this.cameraGroupBox);
            this.Controls.Add(this.scanAndPrintGroupBox);
            this.Controls.Add(this.printerGroupBox);
            this.Controls.Add(this.printheadGroupBox);
            this.Name = "PrinterConfiguratorCoPilotChildForm";
            this.ShowInTaskbar = false;
            this.printerGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.encoderDividerNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speedNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.encoderTimeoutNumericUpDown)).EndInit();
            this.printheadGroupBox.ResumeLayout(false);
            this.printheadGroupBox.PerformLayout();
            this.head2Panel.ResumeLayout(false);
            this.head2Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spitQuantity2NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitPeriod2NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitDelay2NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitQuantityNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitPeriodNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spitDelayNumericUpDown)).EndInit();
            this.scanAndPrintGroupBox.ResumeLayout(false);
            this.cameraGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cameraLightDurationNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraTriggerSpeedNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cameraOutputDurationNumericUpDown)).EndInit();
            this.externalVerificationGroupBox.ResumeLayout(false);
            this.externalVerificationGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.externalVerificationPortUpDown)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}

/*
 * Turns ribbon edits in the Format, Font, Counter, Date/Time and Shift groups of the main form
 * into changes on the active element of the current message editor. Most handlers check the shared
 * _ribbonDataInUpdating flag and hold it set while they rewrite other ribbon controls, so the
 * events those writes raise return early instead of running the same logic again. A typical
 * handler validates or clamps the control's value, adjusts dependent controls under the flag,
 * clears the flag, and then calls the group's commit method. The counter, date-time and shift
 * commit methods do nothing while the flag is set, so it must be cleared before they are called.
 * KeyPress handlers filter keystrokes before they reach the text, and the date-offset buttons open
 * a calendar dialog and store the chosen date as an offset from today.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Neodynamic.WinControls.BarcodeProfessional;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using System.Drawing;
using C1.Win.C1Ribbon;

namespace NorleRio.Orion
{
    /// <summary>
    /// Main form implements Orion IDE
    /// </summary>
	public partial class MainForm : IMessageFilter
	{
        #region Ribbon Group - Format

        /// <summary>
        /// Applies the rotation shown by the toggle group. It reads which toggle is pressed, with
        /// 90, 180 and 270 checked in that order and 0 as the fallback. It passes that value to the
        /// editor, then reads back element.Rotation and presses the matching toggle, so the ribbon
        /// shows the value the element actually holds.
        /// </summary>
        private void ribbonToggleButton_Rotation0_Click(object sender, EventArgs e)
        {
            // Pressing a toggle below raises this handler again. The flag check makes that second
            // call a no-op.
            if (!_ribbonDataInUpdating)
            {
                var form = GetCurrentMessageEditor();
                if (form != null)
                {
                    ElementModel element = form.GetActiveElement();
                    if (element != null)
                    {
                        var rotation = 0;
                        if (ribbonToggleButton_Rotation90.Pressed) rotation = 90;
                        else if (ribbonToggleButton_Rotation180.Pressed) rotation = 180;
                        else if (ribbonToggleButton_Rotation270.Pressed) rotation = 270;
                        form.ChangeElementRotation(element, rotation);
                        // The value is read back from the element, not taken from the toggles,
                        // because the toggles that get pressed below must match what
                        // ChangeElementRotation stored.
                        rotation = element.Rotation;

                        // The flag stays set while the toggles and the graphic scale range are
                        // updated. Events raised by those writes then return without applying the
                        // rotation again.
                        _ribbonDataInUpdating = true;
                        if (rotation == 90)
                        {
                            ribbonToggleButton_Rotation90.Pressed = true;
                        }
                        else if (rotation == 180)
                        {
                            ribbonToggleButton_Rotation180.Pressed = true;
                        }
                        else if (rotation == 270)
                        {
                            ribbonToggleButton_Rotation270.Pressed = true;
                        }
                        else
                        {
                            ribbonToggleButton_Rotation0.Pressed = true;
                        }
                        // Only graphic elements get their scale range refreshed. A rotated graphic
                        // can need a different allowed scale, and other element types have no such
                        // range here.
                        if (element is GraphicElementModel)
                        {
                            ribbonData_Graphic_UpdateGraphicScaleRange();
                        }
                        _ribbonDataInUpdating = false;
                    }
                }
            }
        }
        
        #endregion

        #region Ribbon Group - Font

        /// <summary>
        /// After a font change, the dependent font controls are rebuilt for the active text
        /// element: the height list, with 0 passed as the height argument, the style buttons, and
        /// character and line spacing computed against the current text box content.
        /// </summary>
        private void ribbonComboBox_Font_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                // Holds the flag while the height list and style controls are rebuilt, so the
                // change events those controls raise are ignored.
                _ribbonDataInUpdating = true; // do not do anything on leave form, it is in update
                var element = GetActiveElement() as TextElementModel;
                if (element != null)
                {
                    RibbonData_UpdateTextFontHeightList(element, 0);
                    RibbonData_UpdateTextFontStyle();
                    RibbonData_UpdateTextFontCharLineSpace(element, ribbonTextBox_Data_Text.Text);
                }

                // The flag is cleared before the commit so that the commit sees a normal,
                // user-driven change.
                _ribbonDataInUpdating = false;

                ribbonGroup_Font_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Clamps a typed or selected font height to the range of the height list, refreshes the
        /// shrink/grow state and spacing, then commits. Each item's Tag holds its height as an int.
        /// </summary>
        private void ribbonComboBox_Font_Height_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                int val = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_Height, 0);

                // Defaults used when the list is empty: the lower bound is 4 and there is no upper
                // bound, because max stays 0 and the upper check requires max > 0. With items 6 to
                // 72, typing 3 sets the text to "6" and typing 100 sets it to "72".
                var min = 4;
                var max = 0;
                if (ribbonComboBox_Font_Height.Items.Count > 0)
                {
                    min = (int)ribbonComboBox_Font_Height.Items[0].Tag;
                    max = (int)ribbonComboBox_Font_Height.Items[ribbonComboBox_Font_Height.Items.Count - 1].Tag;
                }

                if (val < min)
                    ribbonComboBox_Font_Height.Text = min.ToString();
                if (val > max && max > 0)
                    ribbonComboBox_Font_Height.Text = max.ToString();

                RibbonData_UpdateTextFont_ShrinkGrow();

                // The element may be null when the active element is not text. It is passed on as
                // is, and null is given as the text so that the spacing method has no text to
                // measure against.
                TextElementModel element = GetActiveElement() as TextElementModel;
                RibbonData_UpdateTextFontCharLineSpace(element, null);
                _ribbonDataInUpdating = false;
                ribbonGroup_Font_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Refreshes the style controls after Bold changes, with the flag held, then commits.
        /// Italic reuses this handler, so both toggles follow the same path.
        /// </summary>
        private void ribbonButton_Font_Bold_PressedChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating)
                return;
            _ribbonDataInUpdating = true;
            RibbonData_UpdateTextFontStyle();
            _ribbonDataInUpdating = false;

            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Italic needs the same style refresh as Bold, so it forwards to the Bold handler instead
        /// of committing directly.
        /// </summary>
        private void ribbonButton_Font_Italic_PressedChanged(object sender, EventArgs e)
        {
            ribbonButton_Font_Bold_PressedChanged(sender, e);
        }

        /// <summary>
        /// Underline and strikeout commit directly, with no style refresh and no flag check, unlike
        /// Bold and Italic.
        /// </summary>
        private void ribbonButton_Font_Underline_PressedChanged(object sender, EventArgs e)
        {
            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        private void ribbonButton_Font_Strikeout_PressedChanged(object sender, EventArgs e)
        {
            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Selects the first entry in the height list, scanning upward, whose text parses as a
        /// height larger than the element's current height. With items 8, 10 and 12 and a current
        /// height of 10, it selects 12. If no larger entry exists, the selection is left unchanged.
        /// Committing relies on the combo box's own selection events.
        /// </summary>
        private void ribbonButton_Font_GrowFont_Click(object sender, EventArgs e)
        {
            TextElementModel element = GetActiveElement() as TextElementModel;
            if (element != null)
            {
                int height = element.FontData.Height;
                int curHeight = ushort.MaxValue;
                for (int i = 0; i < ribbonComboBox_Font_Height.Items.Count; ++i)
                {
                    RibbonButton button = ribbonComboBox_Font_Height.Items[i] as RibbonButton;
                    if (int.TryParse(button.Text, out curHeight))
                    {
                        if (height < curHeight)
                        {
                            ribbonComboBox_Font_Height.SelectedItem = button;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The mirror of GrowFont. It scans the height list from the end and selects the first
        /// entry smaller than the current height. With items 8, 10 and 12 and a current height of
        /// 10, it selects 8. If the current height is already the smallest, nothing changes.
        /// </summary>
        private void ribbonButton_Font_ShrinkFont_Click(object sender, EventArgs e)
        {
            TextElementModel element = GetActiveElement() as TextElementModel;
            if (element != null)
            {
                int height = element.FontData.Height;
                int curHeight = ushort.MaxValue;
                for (int i = ribbonComboBox_Font_Height.Items.Count - 1; i >= 0; --i)
                {
                    RibbonButton button = ribbonComboBox_Font_Height.Items[i] as RibbonButton;
                    if (int.TryParse(button.Text, out curHeight))
                    {
                        if (height > curHeight)
                        {
                            ribbonComboBox_Font_Height.SelectedItem = button;
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Spacing changes need no validation here. The numeric box enforces its own range, so the
        /// value is committed directly.
        /// </summary>
        private void ribbonNumericBox_Font_CharacterSpace_ValueChanged(object sender, EventArgs e)
        {
            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        private void ribbonNumericBox_Font_LineSpace_ValueChanged(object sender, EventArgs e)
        {
            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Clamps the width factor to the range 0.1 to 10. The text is rewritten, rounded to three
        /// decimals, only when clamping changed the value. For example, 12 becomes "10" and 0.05
        /// becomes "0.1". The check runs only when the combo box is in editable DropDown style,
        /// because only then can free text be typed.
        /// </summary>
        private void ribbonComboBox_Font_WidthX_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                if (ribbonComboBox_Font_WidthX.DropDownStyle == RibbonComboBoxStyle.DropDown)
                {
                    double val = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_WidthX, 1d);
                    if (val < 0.1)
                        val = 0.1;
                    if (val > 10)
                        val = 10;
                    // Re-reads the control so the text is touched only when clamping changed the
                    // value. An in-range entry is left exactly as typed.
                    if (val != RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_WidthX, 1d))
                    {
                        ribbonComboBox_Font_WidthX.Text = Math.Round(val, 3).ToString();
                    }
                }
                _ribbonDataInUpdating = false;
                ribbonGroup_Font_ChangeCommitted(sender, e);
            }
        }
        #endregion

        #region Ribbon Counter Properties Code

        /// <summary>
        /// Common commit for all counter controls. When no update is in progress and the active
        /// element is a counter, the element is handed to RibbonData_GetCounterProperty.
        /// </summary>
        private void ribbon_CounterProperties_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                CounterElementModel element = GetActiveElement() as CounterElementModel;
                if (element != null)
                {
                    RibbonData_GetCounterProperty(element);
                }
            }
        }

        /// <summary>
        /// Keeps the Stop and Current boxes on the correct side of Start. When counting Up, Start
        /// becomes their minimum; when counting Down, it becomes their maximum. For example, Up
        /// with Start 5 means Stop and Current cannot go below 5.
        /// </summary>
        private void ribbonNumericBox_Counter_Start_ValueChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                long start, stop, current;
                CounterElementDataFormatEnum format = RibbonData_GetCounterProperty_FormatStartStopCurrentValue(out start, out stop, out current);
                CounterElementDirectionEnum direction = RibbonData_GetCounterProperty_Direction();
                if (direction == CounterElementDirectionEnum.Up)
                {
                    ribbonNumericBox_Counter_Stop.Minimum = start;
                    ribbonNumericBox_Counter_Current.Minimum = start;
                }
                else
                {
                    ribbonNumericBox_Counter_Stop.Maximum = start;
                    ribbonNumericBox_Counter_Current.Maximum = start;
                }
                _ribbonDataInUpdating = false;
            }
            // Sits outside the flag check, but the commit method checks the flag itself, so a
            // nested call still does nothing.
            ribbon_CounterProperties_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Filters keys for numeric boxes. Backspace always passes. '-' is accepted only when the
        /// minimum is negative, and '.' only when the increment is fractional. Digits and shortcut
        /// keys are judged by GeneralUtility.IsNumericKeyCharOrShortcutChar. Every other key is
        /// rejected.
        /// </summary>
        private void ribbonNumericBox_LimitMinMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            RibbonNumericBox numBox = sender as RibbonNumericBox;
            if (numBox != null)
            {
                if (e.KeyChar == Convert.ToChar(Keys.Back)) // Character of Back 
                {
                    return;
                }
                // The longest allowed text is the digit count of Minimum or Maximum, whichever is
                // longer. For a negative minimum this count includes the minus sign.
                int lenMin = ((long)numBox.Minimum).ToString().Length;
                int lenMax = ((long)numBox.Maximum).ToString().Length;
                bool maybeNegative = ((long)numBox.Minimum < 0);
                
                if ((maybeNegative && (e.KeyChar == '-'))
                    || ((numBox.Increment < 1) && (e.KeyChar == '.'))
                    || GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar))
                {
                    // Rejects an accepted key if inserting it would exceed that length. Selected
                    // text counts as replaced. With Maximum 9999, lenMax is 4: "1234" with no
                    // selection gives 4 - 0 + 1 = 5 > 4, so the key is rejected, while with "34"
                    // selected it gives 4 - 2 + 1 = 3, so the key is accepted.
                    if (numBox.Text.Length - numBox.TextBox.SelectionLength + 1 > Math.Max(lenMax, lenMin))
                    {
                        e.Handled = true;
                        return;
                    }
                    return;
                }
                e.Handled = true;
            }
        }

        private void ribbonNumericBox_Counter_Stop_ValueChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                long start, stop, current;
                CounterElementDataFormatEnum format = RibbonData_GetCounterProperty_FormatStartStopCurrentValue(out start, out stop, out current);
                CounterElementDirectionEnum direction = RibbonData_GetCounterProperty_Direction();
                if (direction == CounterElementDirectionEnum.Up)
                {
                    ribbonNumericBox_Counter_Start.Maximum = stop;
                    ribbonNumericBox_Counter_Current.Maximum = stop;
                }
                else
                {
                    ribbonNumericBox_Counter_Start.Minimum = stop;
                    ribbonNumericBox_Counter_Current.Minimum = stop;
                }
                _ribbonDataInUpdating = false;
            }
            ribbon_CounterProperties_ChangeCommitted(sender, e);
        }

        private void ribbonTextBox_Counter_AlphaOrAlphaNumeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // System shortcut characters pass through untouched, with no validation and no case
            // change.
            if (GeneralUtility.IsSystemShortcutChar(e.KeyChar))
            {
            }
            else
            {
                // Validation compares the upper-case form, so 'a' is tested as 'A' and hex 'f' as
                // 'F'. Only the character actually inserted follows the Lowercase checkbox.
                char c = char.ToUpper(e.KeyChar);
                bool lower = ribbonCheckBox_Counter_Lowercase.Checked;
                // With no type selected, the key is filtered as Numeric, which falls through every
                // branch below.
                CounterElementDataFormatEnum format = CounterElementDataFormatEnum.Numeric;
                if (ribbonComboBox_Counter_Type.SelectedItem != null)
                {
                    format = (CounterElementDataFormatEnum)ribbonComboBox_Counter_Type.SelectedItem.Tag;
                }
                if ((format == CounterElementDataFormatEnum.Alpha) || (format == CounterElementDataFormatEnum.Alpha0Based))
                {
                    // Alpha and Alpha0Based accept only letters. AlphaNumeric accepts 0-9 and A-Z,
                    // Hex accepts 0-9 and A-F, and Octal accepts 0-7. Any other format
                    // accepts every key.
                    if ((c < 'A') || (c > 'Z'))
                        e.Handled = true;
                }
                else if (format == CounterElementDataFormatEnum.AlphaNumeric)
                {
                    if ((c < '0') || ((c > '9') && (c < 'A') || (c > 'Z')))
                        e.Handled = true;
                }
                else if (format == CounterElementDataFormatEnum.Hex)
                {
                    if ((c < '0') || ((c > '9') && (c < 'A') || (c > 'F')))
                        e.Handled = true;
                }
                else if (format == CounterElementDataFormatEnum.Octal)
                {
                    if ((c < '0') || (c > '7'))
                        e.Handled = true;
                }
                // A key that passed the filter is rewritten to the case chosen by the Lowercase
                // checkbox, so the text box keeps one consistent case.
                if (!e.Handled)
                {
                    if (lower)
                        e.KeyChar = char.ToLower(e.KeyChar);
                    else
                        e.KeyChar = char.ToUpper(e.KeyChar);
                }
            }
        }

        /// <summary>
        /// Formats a counter value in the given format and case, cuts it to the format's maximum
        /// width, and writes it to the text box only when the text differs. It returns the string
        /// that was written, which may be truncated, so callers can copy it to sibling boxes.
        /// </summary>
        private string ribbonTextBox_Counter_SetCounterValue(RibbonTextBox textBox, long value, CounterElementDataFormatEnum format, bool lowerCase)
        {
            string s = CounterElementModel.CounterToString(value, format, lowerCase);
            int maxCounterWidth = CounterElementModel.GetMaxCounterWidth(format);
            if (s.Length > maxCounterWidth)
            {
                s = s.Substring(0, maxCounterWidth);
            }
            if (textBox.Text != s)
            {
                textBox.Text = s;
            }
            return s;
        }

        /// <summary>
        /// After Start is committed, it is reformatted. Stop and Current are pulled to Start when
        /// they lie before it in the counting direction. For example, Up with Start 50, Stop 20 and
        /// Current 10 sets both Stop and Current to Start's text. Down with Start 10 and Stop 50
        /// does the same for Stop.
        /// </summary>
        private void ribbonTextBox_Counter_Start_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                long start, stop, current;
                CounterElementDataFormatEnum format = RibbonData_GetCounterProperty_FormatStartStopCurrentValue(out start, out stop, out current);
                CounterElementDirectionEnum direction = RibbonData_GetCounterProperty_Direction();
                bool lower = ribbonCheckBox_Counter_Lowercase.Checked;
                string s = ribbonTextBox_Counter_SetCounterValue(ribbonTextBox_Counter_Start, start, format, lower);
                if ((direction == CounterElementDirectionEnum.Up && stop < start)
                    || (direction == CounterElementDirectionEnum.Down && stop > start))
                {
                    // Copies the formatted string, not the raw number, so all three boxes show the
                    // same text.
                    ribbonTextBox_Counter_Stop.Text = s;
                }
                if ((direction == CounterElementDirectionEnum.Up && current < start)
                    || (direction == CounterElementDirectionEnum.Down && current > start))
                {
                    ribbonTextBox_Counter_Current.Text = s;
                }
                _ribbonDataInUpdating = false;
            }
            ribbon_CounterProperties_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Mirror of the Start handler. After Stop is reformatted, Start and Current are pulled to
        /// Stop when they lie beyond it in the counting direction. For example, Up with Stop 20,
        /// Start 50 and Current 30 sets both to Stop's text.
        /// </summary>
        private void ribbonTextBox_Counter_Stop_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                long start, stop, current;
                CounterElementDataFormatEnum format = RibbonData_GetCounterProperty_FormatStartStopCurrentValue(out start, out stop, out current);
                CounterElementDirectionEnum direction = RibbonData_GetCounterProperty_Direction();
                bool lower = ribbonCheckBox_Counter_Lowercase.Checked;
                string s = ribbonTextBox_Counter_SetCounterValue(ribbonTextBox_Counter_Stop, stop, format, lower);
                if ((direction == CounterElementDirectionEnum.Up && start > stop)
                    || (direction == CounterElementDirectionEnum.Down && start < stop))
                {
                    ribbonTextBox_Counter_Start.Text = s;
                }
                if ((direction == CounterElementDirectionEnum.Up && current > stop)
                    || (direction == CounterElementDirectionEnum.Down && current < stop))
                {
                    ribbonTextBox_Counter_Current.Text = s;
                }
                _ribbonDataInUpdating = false;
            }
            ribbon_CounterProperties_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Clamps Current between Start and Stop for the counting direction, then reformats it. For
        /// example, Up with Start 1, Stop 100 and Current 150 gives 100, and Current 0 gives 1.
        /// Stop is checked first, so if Start itself lies beyond Stop, the Start clamp wins.
        /// </summary>
        private void ribbonTextBox_Counter_Current_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                long start, stop, current;
                CounterElementDataFormatEnum format = RibbonData_GetCounterProperty_FormatStartStopCurrentValue(out start, out stop, out current);
                CounterElementDirectionEnum direction = RibbonData_GetCounterProperty_Direction();
                bool lower = ribbonCheckBox_Counter_Lowercase.Checked;
                if ((direction == CounterElementDirectionEnum.Up && current > stop)
                    || (direction == CounterElementDirectionEnum.Down && current < stop))
                {
                    current = stop;
                }
                if ((direction == CounterElementDirectionEnum.Up && current < start)
                    || (direction == CounterElementDirectionEnum.Down && current > start))
                {
                    current = start;
                }
                ribbonTextBox_Counter_SetCounterValue(ribbonTextBox_Counter_Current, current, format, lower);
                _ribbonDataInUpdating = false;
            }
            ribbon_CounterProperties_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Reports whether the range is still the default one for the format: 1 up to the format's
        /// default value when counting Up, or that default down to 1 when counting Down. Any other
        /// combination, including a Stop of 1 when counting Up, returns false.
        /// </summary>
        private bool ribbonComboBox_Counter_Type_IsDefaultCounterValue(long start, long stop, CounterElementDirectionEnum direction, CounterElementDataFormatEnum format)
        {
            long defaultValue = CounterElementModel.GetDefaultCounterValue(format);
            if ((direction == CounterElementDirectionEnum.Up && start == 1 && stop == defaultValue) 
                || (direction == CounterElementDirectionEnum.Down && stop == 1 && start == defaultValue))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Changes the counter format. If the element still has the default range for its old
        /// format, the range end is moved to the new format's default, so a default counter stays
        /// default. Start, Stop and Current are then written back in the new format, and the
        /// padding list is adjusted.
        /// </summary>
        private void ribbonComboBox_Counter_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                CounterElementModel element = GetCurrentMessageEditor().GetActiveElement() as CounterElementModel;
                if (element != null)
                {
                    _ribbonDataInUpdating = true;
                    long start = element.Start;
                    long stop = element.Stop;
                    long current = element.Current;
                    CounterElementDirectionEnum direction = element.Direction;
                    bool lower = ribbonCheckBox_Counter_Lowercase.Checked;
                    
                    // update the start stop to default value if it is
                    CounterElementDataFormatEnum format = RibbonData_GetCounterProperty_Format();
                    // The default check uses element.Format, the old format. The replacement value
                    // comes from the ribbon's newly selected format.
                    if (ribbonComboBox_Counter_Type_IsDefaultCounterValue(start, stop, direction, element.Format))
                    {
                        if (direction == CounterElementDirectionEnum.Up)
                        {
                            stop = CounterElementModel.GetDefaultCounterValue(format);
                        }
                        else if (direction == CounterElementDirectionEnum.Down)
                        {
                            start = CounterElementModel.GetDefaultCounterValue(format);;
                        }
                    }
                    RibbonData_SetCounterProperty_StartStopCurrent(start, stop, current, direction, format, lower);

                    // Brackets the padding list edits so the ribbon applies them together.
                    mainRibbon.BeginUpdate();
                    // Verify the ribbonComboBox_Counter_Padding items
                    if ((format == CounterElementDataFormatEnum.Alpha)
                        && (ribbonComboBox_Counter_Padding.SelectedItem == ribbonButton_Padding_Zero))
                    {
                        ribbonComboBox_Counter_Padding.SelectedItem = ribbonButton_Padding_None;
                    }
                    // Zero padding is offered for every format except Alpha. It was switched to
                    // None above if it was selected, so removing it never leaves the selection
                    // pointing at a removed item. For other formats it is re-added at index 1 only
                    // if it is missing, which avoids duplicates.
                    if (format == CounterElementDataFormatEnum.Alpha)
                        ribbonComboBox_Counter_Padding.Items.Remove(ribbonButton_Padding_Zero);
                    else
                    {
                        if (ribbonComboBox_Counter_Padding.Items.IndexOf(ribbonButton_Padding_Zero) < 0)
                        {
                            //Insert ribbonButton_Padding_Zero to position 1.
                            ribbonComboBox_Counter_Padding.Items.Insert(1, ribbonButton_Padding_Zero);
                        }
                    }
                    mainRibbon.EndUpdate();

                    _ribbonDataInUpdating = false;
                }
            }
            ribbon_CounterProperties_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Changing direction resets Current to where counting begins: the smaller of Start and
        /// Stop for Up, the larger for Down. For example, Start 1 and Stop 100 gives Current 1 for
        /// Up and 100 for Down. Start and Stop themselves are written back unchanged.
        /// </summary>
        private void ribbonComboBox_Counter_Direction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                CounterElementModel element = GetCurrentMessageEditor().GetActiveElement() as CounterElementModel;
                if (element != null)
                {
                    _ribbonDataInUpdating = true;
                    long start = element.Start;
                    long stop = element.Stop;
                    long current = element.Current;
                    CounterElementDataFormatEnum format = element.Format;
                    bool lower = ribbonCheckBox_Counter_Lowercase.Checked;
                    // update the start stop to default value if it is
                    CounterElementDirectionEnum direction = RibbonData_GetCounterProperty_Direction();
                    if (direction == CounterElementDirectionEnum.Up)
                        current = (start < stop ? start : stop);
                    else
                        current = (start < stop ? stop : start);
                    RibbonData_SetCounterProperty_StartStopCurrent(start, stop, current, direction, format, lower);
                    _ribbonDataInUpdating = false;
                }
            }
            ribbon_CounterProperties_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Handles the auto-reset choice. Any choice other than No unchecks Recall, with the flag
        /// held so the checkbox event is ignored. Choosing Daily asks the editor for confirmation.
        /// If that is declined, the selection reverts to No and the method returns without
        /// committing.
        /// </summary>
        private void ribbonComboBox_Counter_AutoReset_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both states are read before the flag check, so they reflect the selection that
            // raised the event.
            bool manual = (ribbonComboBox_Counter_AutoReset.SelectedItem == ribbonButton_Counter_AutoReset_No);
            bool daily = (ribbonComboBox_Counter_AutoReset.SelectedItem == ribbonButton_Counter_AutoReset_Daily);
            if (!_ribbonDataInUpdating)
            {
                if ((!manual) && (this.ribbonCheckBox_Counter_Recall.Checked))
                {
                    _ribbonDataInUpdating = true;
                    this.ribbonCheckBox_Counter_Recall.Checked = false;
                    _ribbonDataInUpdating = false;
                }
                if (daily)
                {
                    CounterElementModel element = GetActiveElement() as CounterElementModel;
                    if (element != null)
                    {
                        if (!GetCurrentMessageEditor().ConfirmOnSetDailyCounter(element))
                        {
                            _ribbonDataInUpdating = true;
                            ribbonComboBox_Counter_AutoReset.SelectedItem = ribbonButton_Counter_AutoReset_No;
                            _ribbonDataInUpdating = false;
                            return;
                        }
                    }
                }
                // Reached only when Daily was confirmed or not chosen. A declined Daily returns
                // early above, so the element never gets the Daily setting.
                ribbon_CounterProperties_ChangeCommitted(sender, e);
            }
        }

        #endregion  // Ribbon Counter Properties Code

        #region Ribbon DateTime Properties Code

        /// <summary>
        /// Common commit for the date-time controls. When no update is in progress and the active
        /// element is a date-time element, it is handed to RibbonData_GetDatetimeProperty.
        /// </summary>
        private void ribbon_DateTimeProperties_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                DatetimeElementModel element = GetActiveElement() as DatetimeElementModel;
                if (element != null)
                {
                    RibbonData_GetDatetimeProperty(element);
                }
            }
        }

        /// <summary>
        /// Upper-cases letters before validation, so the format text is always upper case, and
        /// rejects any letter that DatetimeElementModel.IsInvalidWindowsFormatLetter flags.
        /// </summary>
        private void ribbonComboBox_Datetime_Format_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsLower(e.KeyChar))
                e.KeyChar = char.ToUpper(e.KeyChar);
            if (DatetimeElementModel.IsInvalidWindowsFormatLetter(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Shows or hides controls based on what the format string contains. Day and month offsets
        /// and start of day apply only when the format has a date part. The time offset applies
        /// only when it has a time part.
        /// </summary>
        private void ribbonComboBox_Datetime_Format_TextChanged(object sender, EventArgs e)
        {
            string format = ribbonComboBox_Datetime_Format.Text;
            bool isTimeFormat = DatetimeElementModel.IsTimeOnlyElementFormat(format);
            bool isDateFormat = DatetimeElementModel.IsDateOnlyElementFormat(format);
            ribbonCheckBox_Datetime_Midnight24.Enabled = !isDateFormat; 
            ribbonToolBar_Datetime_DayOffset.Visible = ribbonToolBar_Datetime_MonthOffset.Visible = !isTimeFormat;
            ribbonTimePicker_Datetime_TimeOffset.Visible = !isDateFormat;
            // Midnight24 ends up enabled only when the format contains a 24-hour day, as judged by
            // Contains24HourDay.
            ribbonCheckBox_Datetime_Midnight24.Enabled = DatetimeElementModel.Contains24HourDay(format); 
            ribbonTimePicker_Datetime_StartofDay.Visible = !isTimeFormat;
            // The database offset button is shown only for formats with a date part and only when
            // it has more than one item. When it is hidden, an empty string is passed to
            // RibbonToggleItemsSelectItem for its items, so no leftover choice stays in effect.
            ribbonSplitButton_Datatime_DBOffset.Visible = !isTimeFormat && (ribbonSplitButton_Datatime_DBOffset.Items.Count > 1);
            if (!ribbonSplitButton_Datatime_DBOffset.Visible)
            {
                RibbonToggleItemsSelectItem(ribbonSplitButton_Datatime_DBOffset.Items, string.Empty);
            }
            // The database format button likewise needs more than one item to be shown. When it is
            // hidden, its selection is reset the same way.
            ribbonSplitButton_Datatime_DBFormat.Visible = (ribbonSplitButton_Datatime_DBFormat.Items.Count > 1);
            if (!ribbonSplitButton_Datatime_DBFormat.Visible)
            {
                RibbonToggleItemsSelectItem(ribbonSplitButton_Datatime_DBFormat.Items, string.Empty);
            }
        }

        /// <summary>
        /// Lets the user pick the month offset from a calendar. The dialog opens at today plus the
        /// current offset. The chosen date is turned back into a whole-month difference from today,
        /// and the day of the month is ignored.
        /// </summary>
        private void ribbonButton_Datetime_MonthOffset_Click(object sender, EventArgs e)
        {
            var form = GetCurrentMessageEditor();
            if (form != null)
            {
                var datetime = form.GetActiveElement() as DatetimeElementModel;
                if (datetime != null)
                {
                    DateTime baseTime = DateTime.Now.Date;
                    DateTime dt = baseTime.AddMonths(datetime.MonthOffset);
                    using (CalendarDateForm calendar = new CalendarDateForm())
                    {
                        calendar.SetData(dt);

                        if (calendar.SelectDataUI(this, false))
                        {
                            dt = (DateTime)calendar.GetData();
                            dt = new DateTime(dt.Year, dt.Month, dt.Day);
                            // Counts months as year*12 + month. For example, today in month 11 and
                            // a chosen date in month 2 of the next year gives 12 + 2 - 11 = 3. An
                            // earlier chosen date gives a negative offset.
                            var months = dt.Year * 12 + dt.Month - (baseTime.Year * 12 + baseTime.Month);
                            // The offset is set inside a batch, so the element handles it as one
                            // grouped change.
                            datetime.BeginBatchSetProperties();
                            datetime.MonthOffset = months;
                            datetime.EndBatchSetProperties();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Day-offset counterpart. The calendar opens at today plus Offset days, and the chosen
        /// date becomes the number of days between it and today.
        /// </summary>
        private void ribbonButton_Datetime_DayOffset_Click(object sender, EventArgs e)
        {
            var form = GetCurrentMessageEditor();
            if (form != null)
            {
                var datetime = form.GetActiveElement() as DatetimeElementModel;
                if (datetime != null)
                {
                    DateTime baseTime = DateTime.Now.Date;
                    DateTime dt = baseTime.AddDays(datetime.Offset);
                    using (CalendarDateForm calendar = new CalendarDateForm())
                    {
                        calendar.SetData(dt);
                        if (calendar.SelectDataUI(this, true))
                        {
                            dt = (DateTime)calendar.GetData();
                            // Dropping the time part makes the subtraction a whole number of days.
                            // A date three days back gives -3.
                            dt = new DateTime(dt.Year, dt.Month, dt.Day);
                            var days = (dt - baseTime).Days;
                            datetime.BeginBatchSetProperties();
                            datetime.Offset = days;
                            datetime.EndBatchSetProperties();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delegates custom date string editing to the current editor, if one is open.
        /// </summary>
        private void ribbonButton_DatetimeCustomize_Click(object sender, EventArgs e)
        {
            var form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.EditCustomDateStrings();
            }
        }
        #endregion // Ribbon DateTime Properties Code

        #region Shift Ribbon Code

        /// <summary>
        /// Enables the shift name and start-time controls for the chosen number of shifts and
        /// clears the rest. The combo box index maps to SelectedIndex + 2 shifts, so the first
        /// entry means 2. With nothing selected, the count is 0 and every row is disabled and
        /// cleared.
        /// </summary>
        private void ribbonComboBox_TotalShifts_SelectedIndexChanged(object sender, EventArgs e)
        {
            int totalShifts = 0;
            if (ribbonComboBox_TotalShifts.SelectedItem != null)
            {
                totalShifts = ribbonComboBox_TotalShifts.SelectedIndex + 2;
            }
            var startTimePickers = new[] { ribbonTimePicker_StartTime1, ribbonTimePicker_StartTime2, ribbonTimePicker_StartTime3, ribbonTimePicker_StartTime4 };
            var shiftNameBoxes = new[] { ribbonTextBox_Shift1, ribbonTextBox_Shift2, ribbonTextBox_Shift3, ribbonTextBox_Shift4 };
            // Default names are indexed by shift position. The array must have an entry for each
            // enabled row.
            string[] shifts = ShiftElementModel.GetDefaultShiftData();
            // Saves the flag and restores it afterwards instead of clearing it. When this runs
            // during an outer update, the outer update stays marked, and the commit at the end
            // then does nothing.
            bool inUpdating = _ribbonDataInUpdating;
            _ribbonDataInUpdating = true;
            // Default start hours spread the day evenly. With 3 shifts, the step is 24 / 3 = 8,
            // giving starts at 0, 8 and 16. With 4 shifts, they are 0, 6, 12 and 18.
            int hour = totalShifts > 0 ? 24 / totalShifts : 0;
            for (int i = 0; i < startTimePickers.Length; ++i)
            {
                startTimePickers[i].Enabled = i < totalShifts; // Enabled - Start Times
                shiftNameBoxes[i].Enabled = i < totalShifts; // Enabled - Shift Names
                if (i < totalShifts)
                {
                    // Only empty boxes receive defaults, so names and times already entered
                    // survive a change in shift count.
                    if (shiftNameBoxes[i].Text == string.Empty)
                    {
                        shiftNameBoxes[i].Text = shifts[i];
                    }
                    if (startTimePickers[i].Text == string.Empty)
                    {
                        // Only the hour of this fixed date is set from the shift position.
                        SetRibbonTimePickerValue(startTimePickers[i], new DateTime(1974, 1, 29, i * hour, 0, 0));
                    }
                }
                else
                {
                    startTimePickers[i].Text = string.Empty;
                    shiftNameBoxes[i].Text = string.Empty;
                }
            }
            _ribbonDataInUpdating = inUpdating;
            // Committed after the flag is restored, so the element picks up the new shift layout
            // unless an outer update is still running.
            ribbonTextBox_ShiftData_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Common commit for the shift controls. The flag stays set while
        /// RibbonData_GetShiftProperty runs, so control events it raises do not re-enter this
        /// method.
        /// </summary>
        private void ribbonTextBox_ShiftData_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                ShiftElementModel element = GetActiveElement() as ShiftElementModel;
                if (element != null)
                {
                    RibbonData_GetShiftProperty(element);
                }
                _ribbonDataInUpdating = false;
            }
        }
        
        /// <summary>
        /// Start-time changes use the same commit path as the shift names.
        /// </summary>
        private void ribbonTimePicker_ShiftStartTime_ChangeCommitted(object sender, EventArgs e)
        {
            ribbonTextBox_ShiftData_ChangeCommitted(sender, e);
        }

        #endregion  // Ribbon Shift Code
	}	// End of class
}

/*
 * Moves font, shift, datetime and counter settings between the main form's ribbon controls and the
 * element models. The Set and Update methods fill ribbon controls, limits and enabled states from
 * a model, and the Get methods read the controls back into a model. Most Get methods wrap their
 * writes in BeginBatchSetProperties/EndBatchSetProperties. The text Get method depends on the
 * enabled states set by RibbonData_UpdateTextFontCharLineSpace, because a disabled spacing box is
 * written back as zero. Shift data always passes through four fixed time pickers and text boxes,
 * whatever the printer's shift count.
 */
using System;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using System.Windows.Forms;
using System.Drawing;
using NorleRio.Orion.UI;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion
{
  public partial class MainForm : C1RibbonForm, IMessageFilter
  {
    #region -- Font --

    /// <summary>
    /// Recomputes the character and line spacing limits, enabled states and values, plus the
    /// justification and paragraph controls, for the given text element. When textToUse is null the
    /// text comes from the element's data control; otherwise the supplied text is measured.
    /// Barcode, shift, datetime and counter elements, and a null element, skip the line and jet
    /// measurement, so lines stays 0 and lineSpaceMax keeps its default of twice the font height.
    /// </summary>
    private void RibbonData_UpdateTextFontCharLineSpace(TextElementModel textElement, string textToUse)
    {
      // Falls back to 0 when no font height is selected, which makes the default line space range
      // 0 to 0.
      int fontHeight = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_Height, 0);

      string windowsTextUse = " ";
      int lineSpaceMin = -fontHeight;
      int lineSpaceMax = fontHeight * 2;
      int lines = 0;
      
      bool isVarLenDatetime = false;

      if (textElement != null
        && !(textElement is BarcodeElementModel)
        && !(textElement is ShiftElementModel)
        && !(textElement is DatetimeElementModel)
        && !(textElement is CounterElementModel))
      {
        string textDataToUse = textToUse;
        if (textToUse == null)
        {
          textDataToUse = RibbonData_GetTextDataControlData(textElement);
        }
        else
        {
          windowsTextUse = textToUse;
        }

        windowsTextUse = textElement.GetDisplayData(textDataToUse, Host.Settings.ElementDisplayFormat);

        Size jetSize = textElement.PrintheadData.GetSubstrateJetSize();

        // The tallest block the element may occupy, in jets. When the element is rotated by
        // anything other than 0 or 180, lines stack across the substrate width instead.
        int maxJet = (int)(jetSize.Height * textElement.AllowedMaxElementHeightInJetsX);        
        if (textElement.Rotation != 0 && textElement.Rotation != 180)
          maxJet = jetSize.Width;

        lines = Utility.GeneralUtility.GetTextLines(windowsTextUse);
        if (lines > 1)
        {
          int trimGap = 0;
          if (textElement.TrimWhitespace)
          {
            trimGap = textElement.FontData.Height * lines + textElement.LineSpace * (lines - 1) - textElement.Bound.Height;
          }
          lineSpaceMax = (maxJet - fontHeight * lines + trimGap) / (lines - 1);
          // The largest line space that still fits every line within maxJet. For example, maxJet
          // 32, fontHeight 9 and 3 lines give (32 - 27) / 2 = 2.
          lineSpaceMax = (maxJet - fontHeight * lines) / (lines - 1);

          // Integer division truncates toward zero, so a negative quotient can round up past the
          // limit. For example, maxJet 24, fontHeight 9 and 3 lines give -3 / 2 = -1, and 27 - 2 =
          // 25 exceeds 24, so the result drops to -2, giving 23.
          if (fontHeight * lines + (lines - 1) * lineSpaceMax > maxJet)
          {
            lineSpaceMax--;
          }
        }

        // Records whether the text contains variable-length lines before the controls are updated.
        isVarLenDatetime = textElement.PrintheadData.ContainsVariableLengthLines(textDataToUse);
      }
      bool needSetLineSpaceToMax = false;
      // Captures whether the line space box sits at its current maximum, before the maximum is
      // changed below. This lets the value follow the new maximum later.
      if (ribbonNumericBox_Font_LineSpace.Maximum == ribbonNumericBox_Font_LineSpace.Value)
        needSetLineSpaceToMax = true;

      ribbonNumericBox_Font_CharacterSpace.Maximum = 128;
      ribbonNumericBox_Font_CharacterSpace.Minimum = -fontHeight;

      ribbonNumericBox_Font_LineSpace.Minimum = lineSpaceMin;
    
      // When even the tightest spacing cannot fit (below -fontHeight), the maximum falls back to
      // 128. The box is then disabled by the lines > 1 test further down.
      ribbonNumericBox_Font_LineSpace.Maximum = lineSpaceMax >= -fontHeight ?  lineSpaceMax : 128;

      bool isSpecialText = TextBitmapGenerator.IsSpecialText(windowsTextUse);

      {
        // Character spacing applies to a non-TrueType font or to plain text. The element must also
        // be a paragraph, be static, or be on a printer that supports the SpaceText feature.
        bool enabled =
          textElement != null &&
          ((textElement.FontData.FontType != FontTypeEnum.TrueType || !isSpecialText)
         && (textElement is ParaTextElementModel || ((ElementModel)textElement).IsStaticElement(false) || ((ElementModel)textElement).PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.SpaceText))
          );

        ribbonNumericBox_Font_CharacterSpace.Enabled = 
          enabled
          && !(textElement is BarcodeElementModel);
      }

      bool isMultiLine = IsMultiLineElementType(textElement);
      
      ribbonNumericBox_Font_LineSpace.Enabled = 
        isMultiLine || lines > 1 && !(lineSpaceMax < -fontHeight);

      // Disabled boxes show 0, which matches what RibbonData_GetTextElementProperty writes back
      // for a disabled box.
      int value = (ribbonNumericBox_Font_CharacterSpace.Enabled ? textElement.CharacterSpace : 0);
      SafeSetRibbonNumericBoxValue(ribbonNumericBox_Font_CharacterSpace, value);

      value = (ribbonNumericBox_Font_LineSpace.Enabled ? textElement.LineSpace : 0);

      if (ribbonNumericBox_Font_LineSpace.Enabled)
      {
        // Only a negative value currently shown in the box is adjusted. It is clamped to the new
        // maximum, and when refreshing from the element's own data (textToUse null) it is reset to
        // 0 if 0 is allowed, or pinned to the maximum if it was there before.
        if (ribbonNumericBox_Font_LineSpace.Value < 0)
        {
          if (lineSpaceMax < ribbonNumericBox_Font_LineSpace.Value)
            value = lineSpaceMax;

          if (textToUse == null)
          {
            if (ribbonNumericBox_Font_LineSpace.Maximum >= 0)
            {
              value = 0;
            }
            else if (needSetLineSpaceToMax)
            {
              value = (int)ribbonNumericBox_Font_LineSpace.Maximum;
            }
          }
        }
      }

      SafeSetRibbonNumericBoxValue(ribbonNumericBox_Font_LineSpace, value);

      // Justification only matters when there is more than one line or the element type is
      // multi-line.
      bool enableForJustification = isMultiLine || lines > 1;

      bool isPara = textElement is ParaTextElementModel;

      ribbonToggleButton_Text_LeftJustified.Enabled = enableForJustification;
      ribbonToggleButton_Text_CenterJustified.Enabled = enableForJustification;
      ribbonToggleButton_Text_RightJustified.Enabled = enableForJustification;

      ribbonToggleButton_Text_Justify.Visible =
        Host.Settings.EnableTextJustify && textElement is ParaTextElementModel;
      ribbonToggleButton_Text_Justify.Enabled =
        isPara && !isSpecialText && !textElement.FontData.Font.IsRightToLeft;

      bool isAllowSetHeight = false;
      bool isAutoFontHeight = false;
      if (isPara)
      {
        ParaTextElementModel para = textElement as ParaTextElementModel;
        isAllowSetHeight = para.AllowSetHeight;
        isAutoFontHeight = para.AutoFontHeight;
      }
      // The paragraph-only controls are shown just for paragraph elements. The vertical alignment
      // buttons also require AllowSetHeight, and the maximum font size box additionally requires
      // AutoFontHeight.
      ribbonSeparator_Text_Para.Visible = ribbonCheckBox_Text_AllowSetHeight.Visible
        = ribbonCheckBox_Text_AutoFontSize.Visible
        = ribbonNumericBox_Text_MaxFontSize.Visible = isPara;

      ribbonSeparator_Text_ParaAlign.Visible
        = ribbonToggleButton_Text_AlignTop.Visible
        = ribbonToggleButton_Text_AlignMiddle.Visible
        = ribbonToggleButton_Text_AlignBottom.Visible = isAllowSetHeight;

      ribbonToggleButton_Text_AlignTop.Enabled
        = ribbonToggleButton_Text_AlignMiddle.Enabled
        = ribbonToggleButton_Text_AlignBottom.Enabled = isAllowSetHeight;

      ribbonCheckBox_Text_AutoFontSize.Enabled = isAllowSetHeight;     
      ribbonNumericBox_Text_MaxFontSize.Enabled = isAllowSetHeight ? isAutoFontHeight : false;
    }

    /// <summary>
    /// Writes the ribbon's font, width and spacing back into the text element. The font is replaced
    /// only when the ribbon builds a valid FontData that differs from the current one.
    /// </summary>
    private void RibbonData_GetTextElementProperty(TextElementModel text)
    {
      FontData fontData = RibbonData_GetTextElementProperty_FontData();
      if (fontData != null)
      {
        if (!fontData.IsSameFont(text.FontData))
        {
          text.SetFontData(fontData);
        }
      }

      // The width multiplier defaults to 1.0 when nothing is selected.
      double widthX = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_WidthX, 1.0);
      text.WidthX = widthX;

      // Disabled spacing boxes store 0, so a hidden setting never leaks into the element.
      if (ribbonNumericBox_Font_CharacterSpace.Enabled)
        text.CharacterSpace = (int)ribbonNumericBox_Font_CharacterSpace.Value;
      else
        text.CharacterSpace = 0;

      if (ribbonNumericBox_Font_LineSpace.Enabled)
        text.LineSpace = (int)ribbonNumericBox_Font_LineSpace.Value;
      else
        text.LineSpace = 0;
    }

    /// <summary>
    /// Builds a FontData from the font combo, height text and style buttons. It returns null if the
    /// height text is not an integer, no font is selected, the font type is Unknown, a non-TrueType
    /// font has no listed height selected, or the font manager finds no match.
    /// </summary>
    private FontData RibbonData_GetTextElementProperty_FontData()
    {
      int height = 8;

      if (int.TryParse(
        ribbonComboBox_Font_Height.TextBox.Text,
        out height
      ))
      {
        if (ribbonComboBox_Font.SelectedItem != null && ribbonComboBox_Font.SelectedItem.Tag != null)
        {
          IFont rawFont = ribbonComboBox_Font.SelectedItem.Tag as IFont;
          FontTypeEnum fontType = rawFont.FontType;
          if (fontType != FontTypeEnum.Unknown)
          {
            // A TrueType font accepts any typed height. Other font types need a height chosen from
            // the list.
            if((fontType == FontTypeEnum.TrueType || ribbonComboBox_Font_Height.SelectedItem != null))
            {
              string faceName = rawFont.FontFaceName;
              IFont theFont = Host.FontManagerInstance.GetFont(faceName, height, fontType);

              if (theFont != null)
              {
                FontData fontData = new FontData();
                fontData.Font = theFont;

                // Only TrueType fonts carry a separate height and bold, underline, italic and
                // strikeout flags. Other fonts keep just the resolved font object.
                if (fontType == FontTypeEnum.TrueType)
                {

                  fontData.Height = height;
                  fontData.Bold = ribbonButton_Font_Bold.Pressed;
                  fontData.Underline = ribbonButton_Font_Underline.Pressed;
                  fontData.Italic = ribbonButton_Font_Italic.Pressed;
                  fontData.Strikeout = ribbonButton_Font_Strikeout.Pressed;
                }

                return fontData;
              }
            }
          }
        }
      }

      return null;
    }

    #endregion

    #region -- Shift --

    /// <summary>
    /// Reads the shift count, names and start times from the ribbon into the shift element.
    /// </summary>
    private void RibbonData_GetShiftProperty(ShiftElementModel shift)
    {
      RibbonTimePicker[] timePickers = new RibbonTimePicker[]
      {
        ribbonTimePicker_StartTime1,
        ribbonTimePicker_StartTime2,
        ribbonTimePicker_StartTime3,
        ribbonTimePicker_StartTime4
      };

      RibbonTextBox[] textBoxs = new RibbonTextBox[]
      {
        ribbonTextBox_Shift1,
        ribbonTextBox_Shift2,
        ribbonTextBox_Shift3,
        ribbonTextBox_Shift4,
      };

      // The combo lists counts starting at 2 (see Initialize_TotalShiftList), so index 0 means 2
      // shifts and index 2 means 4.
      int shifts = ribbonComboBox_TotalShifts.SelectedIndex + 2;

      int numberShifts = shifts;
      // Only four controls exist, so at most four names and times are read. A count of 6 still
      // stores TotalShifts 6, but with four entries.
      if (numberShifts > timePickers.Length)
        numberShifts = timePickers.Length;

      string[] texts = new string[numberShifts];
      DateTime[] times = new DateTime[numberShifts];

      for (int i = 0; i < numberShifts; i++)
      {
        // Names are trimmed of surrounding whitespace before storing.
        texts[i] = textBoxs[i].Text.Trim();
        times[i] = GetRibbonTimePickerValue(timePickers[i]);
      }

      if (shift != null)
      {
        shift.BeginBatchSetProperties();
        shift.TotalShifts = shifts;
        shift.SetShiftData(texts);
        shift.SetStartTime(times);
        shift.EndBatchSetProperties();
      }
    }

    /// <summary>
    /// Fills the total-shift combo with the counts 2 through maxTotalShifts. For example, a maximum
    /// of 6 gives five items, "2" to "6". The list is rebuilt only when its item count differs.
    /// </summary>
    private void Initialize_TotalShiftList(int maxTotalShifts)
    {
      bool needInit = ribbonComboBox_TotalShifts.Items.Count != (maxTotalShifts - 1);

      if (needInit)
      {
        ribbonComboBox_TotalShifts.Items.Clear();

        for (int i = 2; i <= maxTotalShifts; i++)
        {
          ribbonComboBox_TotalShifts.Items.Add(i.ToString());
        }
      }
    }

    /// <summary>
    /// Shows a shift element in the ribbon, or the model defaults when shift is null. The start
    /// time and name arrays must hold at least min(totalShifts, 4) entries.
    /// </summary>
    private void RibbonData_SetShiftProperty(ShiftElementModel shift)
    {
      if (shift != null)
      {
        int maxTotalShifts = shift.PrintheadData.Printhead.Printer.PrinterType.MaxTotalShifts;
        this.Initialize_TotalShiftList(maxTotalShifts);
      }

      int totalShifts = ShiftElementModel.DEFAULT_TOTAL_SHIFTS;
      string[] shiftData = null;
      DateTime[] startTime = null;

      if (shift != null)
      {
        totalShifts = shift.TotalShifts;
        shiftData = shift.GetShiftData();
        startTime = shift.GetStartTime();
      }
      else
      {
        shiftData = ShiftElementModel.GetDefaultShiftData();
        startTime = ShiftElementModel.GetDefaultStartTime();
      }

      RibbonTimePicker[] timePickers = new RibbonTimePicker[]
      {
        ribbonTimePicker_StartTime1,
        ribbonTimePicker_StartTime2,
        ribbonTimePicker_StartTime3,
        ribbonTimePicker_StartTime4
      };

      RibbonTextBox[] textBoxs = new RibbonTextBox[]
      {
        ribbonTextBox_Shift1,
        ribbonTextBox_Shift2,
        ribbonTextBox_Shift3,
        ribbonTextBox_Shift4,
      };

      // The inverse of the +2 offset used when reading, so 3 shifts selects index 1.
      ribbonComboBox_TotalShifts.SelectedIndex = totalShifts - 2;
      for (int i = 0; i < timePickers.Length; i++)
      {
        if (i < totalShifts)
        {
          SetRibbonTimePickerValue(timePickers[i], startTime[i]);
          textBoxs[i].Text = shiftData[i];
        }
        else
        {
          // Pickers beyond the shift count are cleared to a zero time with empty text, so stale
          // values from a previous element do not show.
          timePickers[i].Value = new TimeSpan(0, 0, 0);
          timePickers[i].Text = string.Empty;
          textBoxs[i].Text = string.Empty;
        }
      }

      // With more shifts than the four visible controls, the extra-shifts button appears and the
      // third separator is hidden.
      ribbonButton_MoreShifts.Visible = totalShifts > timePickers.Length;

      ribbonLabel_ShiftSep3.Visible = !ribbonButton_MoreShifts.Visible;
    }

    #endregion

    #region -- Datetime --

    /// <summary>
    /// Writes the ribbon's datetime format, offsets and database selection into the element.
    /// Nothing is written when the chosen format converts to an empty printer code.
    /// </summary>
    private void RibbonData_GetDatetimeProperty(DatetimeElementModel datetime)
    {
      // A list selection takes precedence over typed text.
      string windowsFormatString = ribbonComboBox_Datetime_Format.Text;
      if (ribbonComboBox_Datetime_Format.SelectedItem != null)
      {
        windowsFormatString = ribbonComboBox_Datetime_Format.SelectedItem.Text;
      }
      string printerCodeFormatString = DatetimeElementModel.WindowsFormatToPrinterCode(windowsFormatString);

      DateTime startofday = this.GetRibbonTimePickerValue(ribbonTimePicker_Datetime_StartofDay);

      int monthOffset = (int)ribbonNumericBox_Datetime_MonthOffset.Value;
      int dayOffset = (int)ribbonNumericBox_Datetime_DayOffset.Value;

      TimeSpan secondOffset = new TimeSpan(0, 0, 0);

      // The time offset picker is enabled only on printers with the TimeOffset feature, so
      // otherwise the offset is stored as zero seconds.
      if (ribbonTimePicker_Datetime_TimeOffset.Enabled)
      {
        secondOffset = ribbonTimePicker_Datetime_TimeOffset.Value;
      }

      // Midnight-as-24 is kept only when the format actually contains a 24-hour field.
      bool midnight_24 = ribbonCheckBox_Datetime_Midnight24.Checked && DatetimeElementModel.Contains24HourDay(windowsFormatString);
      bool hold_date = ribbonCheckBox_Datetime_HoldDateTime.Checked;

      if (!string.IsNullOrEmpty(printerCodeFormatString))
      {
        datetime.BeginBatchSetProperties();

        datetime.Format = printerCodeFormatString;
        datetime.StartOfDay = startofday;
        datetime.MonthOffset = monthOffset;
        datetime.Offset = dayOffset;
        datetime.SecondOffset = (int)secondOffset.TotalSeconds;
        datetime.Midnight24 = midnight_24;
        datetime.HoldDateTime = hold_date;

        string dbOffset = RibbonToggleItemsGetSelectedItem(ribbonSplitButton_Datatime_DBOffset.Items);
        string dbFormat = RibbonToggleItemsGetSelectedItem(ribbonSplitButton_Datatime_DBFormat.Items);

        datetime.DatabaseField = dbOffset;
        datetime.DatabaseFieldFormat = dbFormat;

        // Selecting either a database offset or a database format makes the element
        // database-sourced. With neither selected, it becomes an internal static element.
        if (!string.IsNullOrEmpty(dbOffset)
          || !string.IsNullOrEmpty(dbFormat))
        {
          datetime.DataSource = (int)DatasourceTypeEnum.Database;
          datetime.ElementType = ElementTypeEnum.DatabaseField;
        }
        else
        {
          datetime.DataSource = (int)DatasourceTypeEnum.Internal;
          datetime.ElementType = ElementTypeEnum.Static;
        }

        datetime.EndBatchSetProperties();
      }
    }

    /// <summary>
    /// Fills the datetime ribbon from the element. The format list is built from the host's default
    /// date and time formats, and printer capabilities decide which options are shown or enabled.
    /// </summary>
    private void RibbonData_SetDatetimeProperty(DatetimeElementModel datetime)
    {
      string printerSysDateFormat = DatetimeElementModel.PrinterCodeToWindowsFormat(Host.GetDefaultDateFormat());
      string printerSysTimeFormat = DatetimeElementModel.PrinterCodeToWindowsFormat(Host.GetDefaultTimeFormat());

      string[] dateFormat = DatetimeElementModel.GetWindowsFormatDateList(printerSysDateFormat);
      string[] timeFormat = DatetimeElementModel.GetWindowsFormatTimeList(printerSysTimeFormat);

      // datetime.Format holds a printer code, which is converted to the displayed format below.
      string windowsFormatString = datetime.Format;

      ribbonComboBox_Datetime_Format.Items.Clear();

      // Date formats are offered unless the element is time-only, and time formats unless it is
      // date-only, so a combined element lists both.
      if (!datetime.IsTimeOnly())
      {
        for (int i = 0; i < dateFormat.Length; i++)
        {
          RibbonButton ribbonFormatString = new RibbonButton(dateFormat[i]);
          ribbonComboBox_Datetime_Format.Items.Add(ribbonFormatString);
        }
      }

      if (!datetime.IsDateOnly())
      {
        for (int i = 0; i < timeFormat.Length; i++)
        {
          RibbonButton ribbonFormatString = new RibbonButton(timeFormat[i]);
          ribbonComboBox_Datetime_Format.Items.Add(ribbonFormatString);
        }
      }

      bool direct_print_support = datetime.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.DirectPrintForDatetime);
      bool customize_support = datetime.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.DatetimeFormat);
      bool offset_support = datetime.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.TimeOffset);

      // The combo text must be set before the Midnight24 check below, which reads it.
      ribbonComboBox_Datetime_Format.Text = DatetimeElementModel.PrinterCodeToWindowsFormat(windowsFormatString);
      ribbonButton_Datetime_Customize.Visible = customize_support;
      ribbonSeparator_DateTime_Customize.Visible = customize_support;

      ribbonCheckBox_Datetime_HoldDateTime.Enabled = direct_print_support;
      // Hold is shown checked only when the printer supports direct datetime printing.
      ribbonCheckBox_Datetime_HoldDateTime.Checked = datetime.HoldDateTime && direct_print_support;

      ribbonCheckBox_Datetime_Midnight24.Checked = datetime.Midnight24 && DatetimeElementModel.Contains24HourDay(ribbonComboBox_Datetime_Format.Text);
      ribbonNumericBox_Datetime_MonthOffset.Value = datetime.MonthOffset;
      ribbonNumericBox_Datetime_DayOffset.Value = datetime.Offset;

      ribbonTimePicker_Datetime_TimeOffset.Enabled = offset_support;

      // Seconds are normalised by TimeSpan, so a SecondOffset of 3600 shows as 1:00:00.
      ribbonTimePicker_Datetime_TimeOffset.Value = new TimeSpan(0, 0, 0,
        datetime.SecondOffset, 0);

      SetRibbonTimePickerValue(ribbonTimePicker_Datetime_StartofDay,
        datetime.StartOfDay);

      RibbonToggleItemsSelectItem(ribbonSplitButton_Datatime_DBOffset.Items, datetime.DatabaseField);
      RibbonToggleItemsSelectItem(ribbonSplitButton_Datatime_DBFormat.Items, datetime.DatabaseFieldFormat);
    }

    #endregion

    #region -- Counter --

    /// <summary>
    /// Reads every counter setting from the ribbon and writes it into the counter in one batch.
    /// </summary>
    private void RibbonData_GetCounterProperty(CounterElementModel counter)
    {
      PaddingEnum padding;
      // Any selection other than None or Zero, including no selection, means space padding.
      if (ribbonComboBox_Counter_Padding.SelectedItem == ribbonButton_Padding_None)
        padding = PaddingEnum.None;
      else if (ribbonComboBox_Counter_Padding.SelectedItem == ribbonButton_Padding_Zero)
        padding = PaddingEnum.Zero;
      else
        padding = PaddingEnum.Space;

      long start, stop, current;
      var format = RibbonData_GetCounterProperty_FormatStartStopCurrentValue(out start, out stop, out current);

      var direction = RibbonData_GetCounterProperty_Direction();

      // Justification falls back to Right unless Left or Center is selected.
      JustificationEnum justify;
      if (ribbonComboBox_Counter_Justification.SelectedItem == ribbonButton_Counter_Justification_Left)
        justify = JustificationEnum.Left;
      else if (ribbonComboBox_Counter_Justification.SelectedItem == ribbonButton_Counter_Justification_Center)
        justify = JustificationEnum.Center;
      else
        justify = JustificationEnum.Right;

      // The default trigger applies when no trigger is selected. Otherwise the item's tag text is
      // used.
      string trigger = CounterElementModel.VALUE_COUNTER_PRINT_TRIGGER;
      if (ribbonComboBox_Counter_Trigger.SelectedItem != null)
      {
        trigger = ((ribbonComboBox_Counter_Trigger.SelectedItem.Tag).ToString());
      }

      string rollover = CounterElementModel.VALUE_COUNTER_ROLLOVER;
      // No auto-reset, or no selection, keeps the default rollover value. Daily uses the reset
      // time text, and any other item supplies its tag as the rollover value.
      var comboSelected = ribbonComboBox_Counter_AutoReset.SelectedItem;
      if (comboSelected == ribbonButton_Counter_AutoReset_No)
      {
        rollover = CounterElementModel.VALUE_COUNTER_ROLLOVER;
      }
      else if (comboSelected == ribbonButton_Counter_AutoReset_Daily)
      {
        rollover = ribbonTimePicker_Counter_ResetTime.Text;
        if (rollover == string.Empty)
          rollover = "00:00"; // Default to 00:00 for unset value. 
      }
      else if (comboSelected != null)
      {
        rollover = comboSelected.Tag as string;
      }

      counter.BeginBatchSetProperties();

      counter.Start = start;
      counter.Stop = stop;
      counter.Current = current;
      counter.Step = (long)ribbonNumericBox_Counter_Step.Value;
      counter.Trigger = trigger;
      counter.Padding = padding;
      counter.Direction = direction;
      counter.Justification = justify;
      counter.Format = format;
      counter.Recall = ribbonCheckBox_Counter_Recall.Checked;

      counter.ResetTime = rollover;

      counter.RolloverSignal = ribbonToggleButton_Counter_Rollover_Signal.Pressed;
      counter.LowerCase = ribbonCheckBox_Counter_Lowercase.Checked;

      counter.EndBatchSetProperties();
    }

    /// <summary>
    /// Down only when the Down item is selected. Anything else, including no selection, counts as
    /// Up.
    /// </summary>
    private CounterElementDirectionEnum RibbonData_GetCounterProperty_Direction()
    {
      CounterElementDirectionEnum direction;
      if (ribbonComboBox_Counter_Direction.SelectedItem == ribbonButton_Direction_Down)
        direction = CounterElementDirectionEnum.Down;
      else
        direction = CounterElementDirectionEnum.Up;

      return direction;
    }

    /// <summary>
    /// Defaults to Numeric when no type is selected. Otherwise the selected item's tag is unboxed
    /// as the format.
    /// </summary>
    private CounterElementDataFormatEnum RibbonData_GetCounterProperty_Format()
    {
      var format = CounterElementDataFormatEnum.Numeric;
      if (ribbonComboBox_Counter_Type.SelectedItem != null)
      {
        format = (CounterElementDataFormatEnum)(ribbonComboBox_Counter_Type.SelectedItem.Tag);
      }
      return format;
    }

    /// <summary>
    /// Numeric counters read start, stop and current from the numeric boxes. Other formats parse
    /// the text boxes in that format.
    /// </summary>
    private CounterElementDataFormatEnum RibbonData_GetCounterProperty_FormatStartStopCurrentValue(out long start, out long stop, out long current)
    {
      var format = RibbonData_GetCounterProperty_Format();

      if (format == CounterElementDataFormatEnum.Numeric)
      {
        start = (long)ribbonNumericBox_Counter_Start.Value;
        stop = (long)ribbonNumericBox_Counter_Stop.Value;
        current = (long)ribbonNumericBox_Counter_Current.Value;
      }
      else
      {
        CounterElementModel.TryParseCounterString(ribbonTextBox_Counter_Start.Text, format, out start);
        CounterElementModel.TryParseCounterString(ribbonTextBox_Counter_Stop.Text, format, out stop);
        CounterElementModel.TryParseCounterString(ribbonTextBox_Counter_Current.Text, format, out current);
      }

      // Each value is capped at the model's maximum counter value, so anything larger is stored as
      // the maximum. Only the upper bound is clamped here.
      long maxValue = CounterElementModel.GetMaxCounterValue();
      if (start > maxValue) start = maxValue;
      if (stop > maxValue) stop = maxValue;
      if (current > maxValue) current = maxValue;

      return format;
    }

    #endregion
  }
}

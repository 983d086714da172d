/*
 * Moves counter, graphic and barcode element settings between model objects and the main form's
 * ribbon controls. The counter path loads the data-format list and the auto-reset list. It then
 * fills the trigger, direction, padding and justification combos, and clamps start, stop and
 * current into whichever boxes match the format. Graphic settings go both ways: ribbon values are
 * written back into a GraphicElementModel inside a property batch, and model values are loaded
 * into the controls that apply to the format. The two scale boxes' Tag carries the size between
 * those two directions. The barcode methods rebuild the symbology list and a stepped height list
 * bounded by the setting and the printhead's jet count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        #region Ribbon Data Set/Get methods

        /// <summary>
        /// Orders the pair so startValue is the smaller, raises a zero start to 1 for Alpha, and
        /// clamps current into the range. Example: start 10, stop 3, current 20 gives startValue 3,
        /// stopValue 10, currentValue 10. For Down counting the larger value goes into the Start
        /// control and the smaller into Stop.
        /// </summary>
        private void RibbonData_SetCounterProperty_StartStopCurrent(long start, long stop, long current, CounterElementDirectionEnum direction, CounterElementDataFormatEnum format, bool lowerCase)
        {
            // Batches ribbon changes until the matching EndUpdate at the end of the method.
            mainRibbon.BeginUpdate();

            long startValue = start < stop ? start : stop;
            long stopValue = start < stop ? stop : start;
            if ((format == CounterElementDataFormatEnum.Alpha) && (startValue == 0))
            {
                startValue = 1; // '0' is invalid for ASCII type.
            }

            long currentValue = current;
            // Clamping uses the already reordered and Alpha-adjusted bounds, so a current of 0
            // with Alpha and start 0 becomes 1.
            if (currentValue < startValue) currentValue = startValue;
            if (currentValue > stopValue) currentValue = stopValue;

            // Only one trio is shown: the numeric boxes for Numeric format, the text boxes for
            // every other format.
            ribbonNumericBox_Counter_Start.Visible = (format == CounterElementDataFormatEnum.Numeric);
            ribbonNumericBox_Counter_Stop.Visible = (format == CounterElementDataFormatEnum.Numeric);
            ribbonNumericBox_Counter_Current.Visible = (format == CounterElementDataFormatEnum.Numeric);

            ribbonTextBox_Counter_Start.Visible = (format != CounterElementDataFormatEnum.Numeric);
            ribbonTextBox_Counter_Stop.Visible = (format != CounterElementDataFormatEnum.Numeric);
            ribbonTextBox_Counter_Current.Visible = (format != CounterElementDataFormatEnum.Numeric);

            string stopValueString;
            if (direction == CounterElementDirectionEnum.Up)
            {
                if (format == CounterElementDataFormatEnum.Numeric)
                {
                    // Up counting: Start may go from 0 up to the stop value, Stop from the start
                    // value up to the model's maximum, and Current stays between them. Each box
                    // gets its bounds before its value.
                    ribbonNumericBox_Counter_Start.Minimum = 0;
                    ribbonNumericBox_Counter_Start.Maximum = stopValue;
                    ribbonNumericBox_Counter_Start.Value = startValue;

                    ribbonNumericBox_Counter_Stop.Minimum = startValue;
                    ribbonNumericBox_Counter_Stop.Maximum = CounterElementModel.GetMaxCounterValue();
                    ribbonNumericBox_Counter_Stop.Value = stopValue;

                    ribbonNumericBox_Counter_Current.Minimum = startValue;
                    ribbonNumericBox_Counter_Current.Maximum = stopValue;
                    SafeSetRibbonNumericBoxValue(ribbonNumericBox_Counter_Current, currentValue);
                }
                else
                {
                    // The stop string is the widest value Start and Current can hold, so its
                    // length caps those two boxes. Stop itself gets the format's full width so it
                    // can be raised.
                    stopValueString = CounterElementModel.CounterToString(stopValue, format, lowerCase);

                    ribbonTextBox_Counter_Start.MaxLength = stopValueString.Length;
                    ribbonTextBox_Counter_Stop.MaxLength = CounterElementModel.GetMaxCounterWidth(format);
                    ribbonTextBox_Counter_Current.MaxLength = stopValueString.Length;

                    ribbonTextBox_Counter_Start.Text = CounterElementModel.CounterToString(startValue, format, lowerCase);
                    ribbonTextBox_Counter_Stop.Text = stopValueString;
                    ribbonTextBox_Counter_Current.Text = CounterElementModel.CounterToString(currentValue, format, lowerCase);
                }
            }
            else
            {
                // Mirror of the Up branch: the Stop box holds the lower value within 0..stopValue,
                // and the Start box holds the higher value within startValue up to the model
                // maximum.
                if (format == CounterElementDataFormatEnum.Numeric)
                {
                    ribbonNumericBox_Counter_Stop.Minimum = 0;
                    ribbonNumericBox_Counter_Stop.Maximum = stopValue;
                    ribbonNumericBox_Counter_Stop.Value = startValue;

                    ribbonNumericBox_Counter_Start.Minimum = startValue;
                    ribbonNumericBox_Counter_Start.Maximum = CounterElementModel.GetMaxCounterValue();
                    ribbonNumericBox_Counter_Start.Value = stopValue;

                    ribbonNumericBox_Counter_Current.Minimum = startValue;
                    ribbonNumericBox_Counter_Current.Maximum = stopValue;
                    ribbonNumericBox_Counter_Current.Value = currentValue;
                }
                else
                {
                    stopValueString = CounterElementModel.CounterToString(stopValue, format, lowerCase);

                    // Here the Start box shows the higher value, so it gets the full format width
                    // while Stop and Current are capped by the length of that value's string.
                    ribbonTextBox_Counter_Start.MaxLength = CounterElementModel.GetMaxCounterWidth(format);
                    ribbonTextBox_Counter_Stop.MaxLength = stopValueString.Length;
                    ribbonTextBox_Counter_Current.MaxLength = stopValueString.Length;

                    ribbonTextBox_Counter_Start.Text = stopValueString;
                    ribbonTextBox_Counter_Stop.Text = CounterElementModel.CounterToString(startValue, format, lowerCase);
                    ribbonTextBox_Counter_Current.Text = CounterElementModel.CounterToString(currentValue, format, lowerCase);
                }
            }

            // The step range is set for every format and direction, but not its value;
            // RibbonData_SetCounterProperty assigns the step only after this method has set the
            // range.
            ribbonNumericBox_Counter_Step.Minimum = 1;
            ribbonNumericBox_Counter_Step.Maximum = stopValue;

            mainRibbon.EndUpdate();
        }

        /// <summary>
        /// Each button's Tag is its index in GetDataFormatList, and RibbonData_SetCounterProperty
        /// selects by (int)format. That list's order must therefore follow the enum's integer
        /// values. Without reset the list is built only once, while it is empty.
        /// </summary>
        private void InitializeCounterDataFormatList(bool reset)
        {
            if (reset)
            {
                ribbonComboBox_Counter_Type.Items.Clear();
            }

            if (ribbonComboBox_Counter_Type.Items.Count == 0)
            {
                IList<string> counterDataFormats = CounterElementModel.GetDataFormatList();
                for (var i = 0; i < counterDataFormats.Count; i++)
                {
                    var button = new RibbonButton(counterDataFormats[i]);
                    button.Tag = i;
                    ribbonComboBox_Counter_Type.Items.Add(button);
                }
            }
        }

        /// <summary>
        /// Fills every counter control from the model. The order matters: the format list must
        /// exist before it is selected by tag, and start/stop sets the step range before the step
        /// value. Padding is settled before justification, and the shift reset items are loaded
        /// before the reset type is looked up by tag.
        /// </summary>
        private void RibbonData_SetCounterProperty(CounterElementModel counter)
        {
            InitializeCounterDataFormatList(false);

            string selectedTrigger = counter.Trigger;
            // The print trigger is the fallback selection when counter.Trigger names none of the
            // listed counters.
            RibbonButton selectedTriggerRibbonButton = ribbonButton_Counter_PrintTrigger;

            // Trigger combo box
            ribbonComboBox_Counter_Trigger.Items.Clear();
            ribbonComboBox_Counter_Trigger.Items.Add(ribbonButton_Counter_PrintTrigger);
            // The print trigger's Tag is the model constant, while each counter item below uses
            // its name as its Tag.
            ribbonButton_Counter_PrintTrigger.Tag = CounterElementModel.VALUE_COUNTER_PRINT_TRIGGER;
            MessageModel.PrintheadData printheadData = counter.PrintheadData;
            for (int i = 0; i < printheadData.CounterElements.Count; i++)
            {
                if (printheadData.CounterElements[i] != counter)
                {
                    // The counter itself is skipped, as is any counter for which
                    // IsCounterRecursivelyReferencedAsTrigger reports a reference with this one.
                    if (!printheadData.IsCounterRecursivelyReferencedAsTrigger(printheadData.CounterElements[i], counter))
                    {
                        var triggerButton = new RibbonButton(printheadData.CounterElements[i].InfoName);
                        ribbonComboBox_Counter_Trigger.Items.Add(triggerButton);
                        triggerButton.Tag = triggerButton.Text;
                        // The name match ignores case; if several listed counters match, the last
                        // one added becomes the selection.
                        if (selectedTrigger.Equals(triggerButton.Text, StringComparison.OrdinalIgnoreCase)) selectedTriggerRibbonButton = triggerButton;
                    }
                }
            }
            ribbonComboBox_Counter_Trigger.SelectedItem = selectedTriggerRibbonButton;

            // Count direction combo box
            CounterElementDirectionEnum direction = counter.Direction;
            if (direction == CounterElementDirectionEnum.Up) ribbonComboBox_Counter_Direction.SelectedItem = ribbonButton_Direction_Up;
            else ribbonComboBox_Counter_Direction.SelectedItem = ribbonButton_Direction_Down;

            // Start, stop, current, data format
            long start = counter.Start;
            long stop = counter.Stop;
            long current = counter.Current;
            CounterElementDataFormatEnum format = counter.Format;
            bool lowerCase = counter.LowerCase;

            RibbonData_SetCounterProperty_StartStopCurrent(start, stop, current, direction, format, lowerCase);

            // Step
            ribbonNumericBox_Counter_Step.Value = counter.Step;

            // Padding, justification, and data format combo boxes
            PaddingEnum padding = counter.Padding;
            if ((format == CounterElementDataFormatEnum.Alpha) && (padding == PaddingEnum.Zero)) padding = PaddingEnum.None; // No '0' in ASCII.

            // Alpha drops the zero-padding item entirely. For other formats it is relabelled with
            // zero in that format and reinserted at position 1 only when absent, so repeated calls
            // never add it twice.
            if (format == CounterElementDataFormatEnum.Alpha) ribbonComboBox_Counter_Padding.Items.Remove(ribbonButton_Padding_Zero);
            else
            {
                // Add padding 0 back to ComboBox
                ribbonButton_Padding_Zero.Text = CounterElementModel.CounterToString(0, format, lowerCase);
                if (ribbonComboBox_Counter_Padding.Items.IndexOf(ribbonButton_Padding_Zero) < 0)
                {
                    ribbonComboBox_Counter_Padding.Items.Insert(1, ribbonButton_Padding_Zero);
                }
            }

            if (padding == PaddingEnum.None) ribbonComboBox_Counter_Padding.SelectedItem = ribbonButton_Padding_None;
            else if (padding == PaddingEnum.Zero) ribbonComboBox_Counter_Padding.SelectedItem = ribbonButton_Padding_Zero;
            else ribbonComboBox_Counter_Padding.SelectedItem = ribbonButton_Padding_Space;

            // The tag passed is the enum's integer value, matching the index tags set in
            // InitializeCounterDataFormatList.
            RibbonData_SelectRibbonComboBoxItemByTag(ribbonComboBox_Counter_Type, (int)format);

            JustificationEnum justification = counter.Justification;
            // Zero padding always shows Left justification, and the justification combo is enabled
            // only when there is no padding.
            if (padding == PaddingEnum.Zero) justification = JustificationEnum.Left;

            if (justification == JustificationEnum.Left) ribbonComboBox_Counter_Justification.SelectedItem = ribbonButton_Counter_Justification_Left;
            else if (justification == JustificationEnum.Center) ribbonComboBox_Counter_Justification.SelectedItem = ribbonButton_Counter_Justification_Center;
            else ribbonComboBox_Counter_Justification.SelectedItem = ribbonButton_Counter_Justification_Right;

            ribbonComboBox_Counter_Padding.Enabled = (format != CounterElementDataFormatEnum.Alpha);
            ribbonComboBox_Counter_Justification.Enabled = (padding == PaddingEnum.None);

            // Auto reset
            RibbonData_SetCounterProperty_LoadAutoResetShiftObject(counter);

            // The reset string is read three ways: the rollover constant means no auto reset, an
            // ShiftElementModel.IdPrefix prefix means a shift reset looked up by tag, and anything
            // else is read as a daily reset time.
            string resetTime = counter.ResetTime;
            DateTime selectedResetTime = new DateTime(2000, 1, 1, 0, 0, 0);
            RibbonButton selectedResetType = null;
            
            if (resetTime.Equals(CounterElementModel.VALUE_COUNTER_ROLLOVER, StringComparison.OrdinalIgnoreCase))
            {
                selectedResetType = ribbonButton_Counter_AutoReset_No;
            }
            else if (resetTime.StartsWith(ShiftElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase)) //Shift auto reset
            {
                // The tag lookup compares against the shift Ids stored by
                // RibbonData_SetCounterProperty_LoadAutoResetShiftObject. If the printer lacks
                // shift reset, or the Id is not listed, it yields null and the No option is chosen
                // below.
                selectedResetType = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Counter_AutoReset, resetTime);
            }
            else
            {
                selectedResetType = ribbonButton_Counter_AutoReset_Daily;
                // An unparsable daily time falls back to the same fixed midnight value used as the
                // initial default.
                if (!DateTime.TryParse(resetTime, out selectedResetTime))
                {
                    selectedResetTime = new DateTime(2000, 1, 1, 0, 0, 0);
                }
            }
            if (selectedResetType == null) selectedResetType = ribbonButton_Counter_AutoReset_No;
            ribbonComboBox_Counter_AutoReset.SelectedItem = selectedResetType;
            SetRibbonTimePickerValue(ribbonTimePicker_Counter_ResetTime, selectedResetTime);

            // Recall
            ribbonCheckBox_Counter_Recall.Checked = counter.Recall;

            // Rollover signal
            ribbonToggleButton_Counter_Rollover_Signal.Pressed = counter.RolloverSignal;

            // Lowercase
            ribbonCheckBox_Counter_Lowercase.Checked = counter.LowerCase;

            // Visibility/Enabled
            PrinterModel printer = printheadData.Printhead.Printer;
            // The time picker is shown only for a daily reset. Recall needs both printer support
            // and no auto reset. Lowercase needs the ZPLLabel setting as well as printer support.
            ribbonTimePicker_Counter_ResetTime.Visible = ribbonTimePicker_Counter_ResetTime.Enabled = (selectedResetType == ribbonButton_Counter_AutoReset_Daily);
            ribbonCheckBox_Counter_Recall.Visible = printer.IsFeatureSupported(PrinterFeatureEnum.CounterElementRecall) && (selectedResetType == ribbonButton_Counter_AutoReset_No);
            ribbonToggleButton_Counter_Rollover_Signal.Visible = printer.IsFeatureSupported(PrinterFeatureEnum.CounterElementRolloverSignal);
            ribbonCheckBox_Counter_Lowercase.Visible = Host.Settings.ZPLLabel && printer.IsFeatureSupported(PrinterFeatureEnum.CounterElementLowercase);
        }

        // "counter" may be null, then only the fixed reset options are loaded.
        private void RibbonData_SetCounterProperty_LoadAutoResetShiftObject(CounterElementModel counter)
        {
            // The list is rebuilt on every call: No and Daily always come first, followed by one
            // item per shift element when the printer supports shift reset.
            ribbonComboBox_Counter_AutoReset.Items.Clear();
            ribbonComboBox_Counter_AutoReset.Items.Add(ribbonButton_Counter_AutoReset_No);
            ribbonComboBox_Counter_AutoReset.Items.Add(ribbonButton_Counter_AutoReset_Daily);

            if (counter != null)
            {
                if (counter.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.CounterElementShiftReset))
                {
                    MessageModel.PrintheadData printheadData = counter.PrintheadData;
                    for (int i = 0; i < printheadData.ShiftElements.Count; i++)
                    {
                        ShiftElementModel shift = printheadData.ShiftElements[i];
                        // The item text comes from a resource formatted with the shift name,
                        // falling back to the bare shift name when the resource yields nothing.
                        // The Tag is the shift Id, which becomes the counter's reset value.
                        var resetButtonText = ThisUtils.GetResourceString("ORION_ITEM_COUNTER_AUTORESET_SHIFT", shift.InfoName);
                        if (string.IsNullOrEmpty(resetButtonText)) resetButtonText = shift.InfoName;
                        var button = new RibbonButton(resetButtonText);
                        ribbonComboBox_Counter_AutoReset.Items.Add(button);
                        button.Tag = shift.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the ribbon's graphic settings into the model between BeginBatchSetProperties and
        /// EndBatchSetProperties. For the line, rectangle and ellipse formats the
        /// SourceGraphicFileNameHint is regenerated from thickness and fill. For BMP the hint is
        /// left as it is.
        /// </summary>
        private void RibbonData_GetGraphicProperty(GraphicElementModel graphic)
        {
            // Begin batch set
            graphic.BeginBatchSetProperties();
            
            // Get properties from UI to Data
            int lineThickness = (int)ribbonNumericBox_Graphic_LineThickness.Value;
            bool fill = ribbonCheckBox_Graphic_Fill.Checked;
            GraphicElementDataFormatEnum format = graphic.Format;

            if (format == GraphicElementDataFormatEnum.orion_line)
            {
                graphic.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Line(lineThickness, false);

                var size = graphic.GraphicSize;
                if (size.Height < lineThickness) size.Height = lineThickness;
                if (size.Width < lineThickness) size.Width = lineThickness;
                if (!graphic.GraphicSize.Equals(size))
                {
                    graphic.GraphicSize = size;
                }
            }
            else if (format == GraphicElementDataFormatEnum.orion_horizontal_vertical_line)
            {
                graphic.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_HorzVertLine();
            }
            else if (format == GraphicElementDataFormatEnum.orion_rectangle)
            {
                graphic.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Rectangle(lineThickness, fill);
            }
            else if (format == GraphicElementDataFormatEnum.orion_circle_or_ellipse)
            {
                graphic.SourceGraphicFileNameHint = GraphicElementModel.GenerateOrionGraphicType_Ellipse(lineThickness, fill);
            }

            // The scale size is unboxed from the scale boxes' Tag, which
            // RibbonData_SetGraphicProperty fills with int values, rather than read from their
            // Value.
            int scaleWidth = (int)ribbonNumericBox_Graphic_ScaleWidth.Tag;
            int scaleHeight = (int)ribbonNumericBox_Graphic_ScaleHeight.Tag;
            if (format == GraphicElementDataFormatEnum.orion_line)
            {
                // A plain line is never thinner than its thickness in either dimension. Example:
                // thickness 5 with Tags 100 and 2 gives a size of 100 x 5.
                scaleWidth = Math.Max(scaleWidth, lineThickness);
                scaleHeight = Math.Max(scaleHeight, lineThickness);
            }
            graphic.GraphicSize = new Size(scaleWidth, scaleHeight);

            // The Tint box shows the model value divided by 100, so a box value of 0.5 stores 50.
            // RibbonData_SetGraphicProperty applies the inverse.
            graphic.Tint = (int)(ribbonNumericBox_Graphic_Tint.Value * 100);
            graphic.KeepAspectRatio = ribbonCheckBox_Graphic_KeepAspectRatio.Checked;

            if (format == GraphicElementDataFormatEnum.BMP)
            {
                // A threshold of -1 marks automatic gray level. Non-BMP formats always store -1.
                if (ribbonCheckBox_AutoGrayscale.Checked) graphic.GrayLevelThreshold = -1;
                else graphic.GrayLevelThreshold = (int)ribbonNumericBox_GrayLevelThreshold.Value;
            }
            else
            {
                graphic.GrayLevelThreshold = -1;
            }

            graphic.ResizeByPixel = ribbonToggleButton_ResizeByPixel.Pressed;

            // End batch set
            graphic.EndBatchSetProperties();
        }

        /// <summary>
        /// Loads the model into the graphic controls and shows only those that apply to the format.
        /// BMP gets browse, the resize toggles and the grayscale controls. Fill appears for
        /// rectangle and ellipse, and line thickness for every vector format except the
        /// horizontal/vertical line.
        /// </summary>
        private void RibbonData_SetGraphicProperty(GraphicElementModel graphic)
        {
            GraphicElementDataFormatEnum format = graphic.Format;
            ribbonButton_Graphic_Browse.Visible = (format == GraphicElementDataFormatEnum.BMP);
            ribbonCheckBox_Graphic_Fill.Visible = (format == GraphicElementDataFormatEnum.orion_circle_or_ellipse || format == GraphicElementDataFormatEnum.orion_rectangle);
            ribbonNumericBox_Graphic_LineThickness.Visible = (format != GraphicElementDataFormatEnum.BMP && format != GraphicElementDataFormatEnum.orion_horizontal_vertical_line);
            ribbonToggleButton_ResizeByPixel.Visible = format == GraphicElementDataFormatEnum.BMP;
            ribbonToggleButton_ResizeByPercent.Visible = format == GraphicElementDataFormatEnum.BMP;
            ribbonCheckBox_Graphic_KeepAspectRatio.Visible = format == GraphicElementDataFormatEnum.BMP || format == GraphicElementDataFormatEnum.orion_circle_or_ellipse || format == GraphicElementDataFormatEnum.orion_rectangle;

            ribbonCheckBox_AutoGrayscale.Visible = format == GraphicElementDataFormatEnum.BMP;
            ribbonNumericBox_GrayLevelThreshold.Visible = format == GraphicElementDataFormatEnum.BMP;

            ribbonToggleButton_ResizeByPixel.Pressed = graphic.ResizeByPixel;

            ribbonNumericBox_Graphic_Tint.Value = (decimal)(graphic.Tint / 100.0);

            ribbonCheckBox_Graphic_KeepAspectRatio.Checked = graphic.KeepAspectRatio;

            int graylevelThreshold = graphic.GrayLevelThreshold;
            ribbonCheckBox_AutoGrayscale.Checked = (graylevelThreshold == -1);
            ribbonNumericBox_GrayLevelThreshold.Enabled = (graylevelThreshold != -1);
            if (format == GraphicElementDataFormatEnum.BMP)
            {
                // With automatic gray level (-1) the disabled box shows the model's
                // AutoGrayLevelThreshold instead of -1.
                SafeSetRibbonNumericBoxValue(ribbonNumericBox_GrayLevelThreshold, graylevelThreshold == -1 ? graphic.AutoGrayLevelThreshold : graylevelThreshold);
            }

            if (format != GraphicElementDataFormatEnum.BMP)
            {
                string sourceGraphicFileNameHint = graphic.SourceGraphicFileNameHint;
                ribbonCheckBox_Graphic_Fill.Checked = GraphicElementModel.GetOrionGraphicFill(sourceGraphicFileNameHint);
                // Vector formats always use pixel resizing, whatever the model's ResizeByPixel
                // holds.
                ribbonToggleButton_ResizeByPixel.Pressed = true;

                // Thickness is editable only when it is visible and the shape is not filled,
                // because a filled rectangle or ellipse has no outline width to set.
                ribbonNumericBox_Graphic_LineThickness.Enabled = (ribbonNumericBox_Graphic_LineThickness.Visible) && ((!ribbonCheckBox_Graphic_Fill.Visible) || (!ribbonCheckBox_Graphic_Fill.Checked));
                ribbonNumericBox_Graphic_LineThickness.Minimum = 1;
                // Rectangles and ellipses allow half the jet count rounded up, so 33 jets gives a
                // maximum of 17. Other vector formats allow the full jet count.
                if (format == GraphicElementDataFormatEnum.orion_circle_or_ellipse || format == GraphicElementDataFormatEnum.orion_rectangle) ribbonNumericBox_Graphic_LineThickness.Maximum = (graphic.PrintheadData.Jets  + 1) / 2;
                else ribbonNumericBox_Graphic_LineThickness.Maximum = graphic.PrintheadData.Jets;
                SafeSetRibbonNumericBoxValue(ribbonNumericBox_Graphic_LineThickness, GraphicElementModel.GetOrionGraphicLineThickness(sourceGraphicFileNameHint));

                if (format == GraphicElementDataFormatEnum.orion_line)
                {
                    // Plain lines never keep the aspect ratio.
                    ribbonCheckBox_Graphic_KeepAspectRatio.Checked = false;
                }
            }
            else
            {
                ribbonNumericBox_Graphic_LineThickness.Enabled = false;
            }

            Size graphicScaleSize = graphic.GraphicSize;
            // The Tag holds the model size as int for RibbonData_GetGraphicProperty, which reads
            // it back.
            ribbonNumericBox_Graphic_ScaleWidth.Tag = graphicScaleSize.Width;
            ribbonNumericBox_Graphic_ScaleHeight.Tag = graphicScaleSize.Height;

            ribbonData_Graphic_UpdateGraphicScaleRange();
        }

        private void RibbonData_InitializeBarcodeSymbology()
        {
            // The list is rebuilt on every call. Each Tag is the symbology key as int, and the
            // text is the display name in the alphabetical order returned by the model.
            ribbonComboBox_Barcode_Symbology.Items.Clear();

            // List by alphabetic order
            var symbologies = BarcodeElementModel.GetSupportedBarcodeSymbologySortedByAlphabetic();
            RibbonButton symbologyButton;
            foreach (var pair in symbologies)
            {
                symbologyButton = new RibbonButton(pair.Value, null, null);
                symbologyButton.Tag = (int)pair.Key;
                ribbonComboBox_Barcode_Symbology.Items.Add(symbologyButton);
            }
            ribbonComboBox_Barcode_Symbology.MaxDropDownItems = 20;
        }

        // "barcode" is allowed to be null.
        // "defaultValue" is allowed to be 0 or less than 0, then the current selection is used.
        private void RibbonData_UpdateBarcodeHeightList(BarcodeSetting setting, int defaultValue, BarcodeElementModel barcode)
        {
            // Builds the height list from steps of 8, 16, 32 or 64 depending on the jet count.
            // Example: Jets 32, setting MaxHeight 16, MinHeight 8, rotation 0, no span. Max is
            // raised to 32 and capped at 32 again, giving the items 8, 16, 24 and 32; at 40 the
            // loop stops.
            int currentHeight = defaultValue;

            if (currentHeight <= 0)
            {
                currentHeight = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_Height, setting.DefaultHeight);
            }

            // The current height was taken from the selection above, before the list is cleared
            // and rebuilt.
            ribbonComboBox_Barcode_Height.Items.Clear();

            int maxHeight = setting.MaxHeight;

            if (maxHeight > 0)
            {
                var printerType = barcode.PrintheadData.Printhead.Printer.PrinterType;

                // Need to get max height, override
                if (maxHeight < barcode.PrintheadData.Jets) maxHeight = barcode.PrintheadData.Jets;

                if (barcode.Rotation == 0 || barcode.Rotation == 180)
                {
                    // At 0 or 180 degrees the height is capped by the printhead height, doubled
                    // when the barcode spans printheads.
                    int span = barcode.PrintheadSpan ? 2 : 1;
                    if (maxHeight > barcode.PrintheadData.Jets * span) maxHeight = barcode.PrintheadData.Jets * span;
                }

                int minHeight = setting.MinHeight;
                // The printer type's minimum overrides the setting's minimum only when it is
                // larger.
                if (barcode != null && printerType.MinBCHeight > minHeight)
                {
                    minHeight = printerType.MinBCHeight;
                }

                int step = 8;
                if (barcode.PrintheadData.Jets >= 2000) step = 64;
                else if (barcode.PrintheadData.Jets >= 1000) step = 32;
                else if (barcode.PrintheadData.Jets >= 500) step = 16;

                for (int i = 0; i <= 400; i++)
                {
                    int height = i * step;

                    // Special process for 8 jets product
                    if (i == 0 && minHeight < 8) height = minHeight;

                    // Special process for max height.
                    if (height > maxHeight && (i - 1) * step < maxHeight) height = maxHeight;

                    if (height >= minHeight && height <= maxHeight)
                    {
                        var button = new RibbonButton(height.ToString());
                        button.Tag = height;
                        ribbonComboBox_Barcode_Height.Items.Add(button);
                    }
                    else if (height > maxHeight)
                    {
                        break;
                    }
                }

                if (currentHeight < minHeight) currentHeight = minHeight;
                if (currentHeight > maxHeight) currentHeight = maxHeight;
                // If the clamped height is not one of the steps, for example 20 with step 8,
                // nothing is selected and the value is written into the combo's text instead.
                ribbonComboBox_Barcode_Height.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_Height, currentHeight);
                if (ribbonComboBox_Barcode_Height.SelectedItem == null) ribbonComboBox_Barcode_Height.Text = currentHeight.ToString();
            }
            else
            {
                // Free selection mode, keep value from Element if possible.
                if (barcode != null && barcode.Bound.Height > 0) ribbonComboBox_Barcode_Height.Text = barcode.Bound.Height.ToString();
                else ribbonComboBox_Barcode_Height.Text = String.Empty;
            }

            // The combo is enabled only when there are at least two heights to choose from, so
            // free mode and single-height lists are read-only.
            ribbonComboBox_Barcode_Height.Enabled = ((ribbonComboBox_Barcode_Height.Items.Count) > 1);
        }


        #endregion
    }

}

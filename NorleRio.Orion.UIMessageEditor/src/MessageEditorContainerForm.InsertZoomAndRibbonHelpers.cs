/*
 * Handles the repeat-length, element-creation and zoom controls of the message editor ribbon, plus
 * small helpers that read and write ribbon controls. The repeat-length box is re-expressed in a
 * new unit by converting its value to printhead pixels and back, and the box's Tag keeps the unit
 * its value is currently in. Element and zoom buttons pass straight through to _editor. The zoom
 * track bar maps to zoom percentages through two linear segments, and a shared
 * _ribbonDataInUpdating flag keeps the editor update from re-entering its own handler. The combo
 * box helpers find, select and read items by their Tag values.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1Ribbon;

using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.UI;
using System.Drawing.Imaging;
using Neodynamic.WinControls.BarcodeProfessional;

namespace NorleRio.Orion.UIMessageEditor
{
    public partial class MessageEditorContainerForm : C1.Win.C1Ribbon.C1RibbonForm
    {
        #region ribbonButton exec methods
        /// <summary>
        /// Converts the box's value from the unit in its Tag to pixels, then back into the unit now
        /// selected in the combo box, and sets a matching range. For example, 2 inches at dpiX 300
        /// gives 600 px, which becomes 600 * 2.54 / 300 = 5.08 when switching to cm.
        /// </summary>
        private void UpdateRepeatLengthRange(MessageModel.PrintheadData printheadData)
        {
            Size headSize = printheadData.GetSubstrateJetSize();
            float dpiX = printheadData.DpiX;

            // This default survives only when the box has a value whose Tag is not one of the four
            // unit buttons, for example a null Tag.
            int length_px = headSize.Width + 1;
            decimal len = ribbonNumericBox_RepeatLength.Value;
            RibbonButton ribbonUnit = ribbonNumericBox_RepeatLength.Tag as RibbonButton;
            // The Tag is the unit written at the end of the previous call. Column values are
            // already pixels, so a null value or a column unit takes the else branch, which
            // truncates the value as a pixel count.
            if (!ribbonNumericBox_RepeatLength.ValueIsNull && ribbonUnit != ribbonButton_RepeatLengthUnit_Column)
            {
                // Inches multiply by dpiX, and cm and mm first divide by 2.54 and 25.4 to get
                // inches.
                if (ribbonUnit == ribbonButton_RepeatLengthUnit_INCH)
                {
                    length_px = (int)Math.Round((double)len * (double)dpiX, 0);
                }
                else if (ribbonUnit == ribbonButton_RepeatLengthUnit_CM)
                {
                    length_px = (int)Math.Round((double)len * (double)dpiX / 2.54, 0);
                }
                else if (ribbonUnit == ribbonButton_RepeatLengthUnit_MM)
                {
                    length_px = (int)Math.Round((double)len * (double)dpiX / 25.4, 0);
                }
            }
            else
                length_px = (int)len;

            // These defaults remain only when the selection is not a unit button. In that case the
            // range is 0 to 4000 with step 1 and len keeps its unconverted value.
            decimal minimum = 0m, maximum = 100m, increment = 1m;
            int decimalPlaces = 3;

            if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_Column)
            {
                // Column mode works in whole printhead pixels, from one past the jet width up to
                // 65535.
                minimum = headSize.Width + 1;
                maximum = ushort.MaxValue;
                decimalPlaces = 5;
                increment = 1;
                len = (Decimal)length_px;
            }
            else
            {
                maximum = 4000;
                // For the physical units, the minimum is the substrate width plus one pixel. For
                // example, 4 in at dpiX 300 gives 4.00333, which rounds to 4.003 in.
                SizeF size = _editor.SelectedView.Substrate.GetSubstrateSizeInInches();
                if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_INCH)
                {
                    minimum = (decimal)((double)size.Width + 1d / dpiX);
                    minimum = Math.Round(minimum, 3);
                    increment = 0.05m;
                    len = (decimal)((double)length_px * 1d / dpiX);
                }
                else if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_CM)
                {
                    minimum = (decimal)(((double)size.Width + 1d / dpiX) * 2.54d);
                    minimum = Math.Round(minimum, 3);
                    // 4000 * 254 / 100 = 10160 cm, the same 4000 inches as the inch maximum.
                    maximum = maximum * 254m / 100m;
                    increment = 0.1m;
                    len = (decimal)((double)length_px * 2.54d / dpiX);
                }
                else if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_MM)
                {
                    minimum = (decimal)(((double)size.Width + 1d / dpiX) * 25.4d);
                    minimum = Math.Round(minimum, 2);
                    // 4000 * 254 / 10 = 101600 mm, again 4000 inches.
                    maximum = maximum * 254m / 10m;
                    increment = 1m;
                    len = (decimal)((double)length_px * 25.4d / dpiX);
                }

                decimalPlaces = 6;
                // DOD printers step ten times coarser: 0.5 in, 1 cm or 10 mm.
                if (printheadData.Printhead.Printer.PrinterType.IsDODPrinter())
                    increment *= 10;

            }

            ribbonNumericBox_RepeatLength.Minimum = minimum;
            ribbonNumericBox_RepeatLength.Maximum = maximum;
            ribbonNumericBox_RepeatLength.Increment = increment;
            ribbonNumericBox_RepeatLength.DecimalPlaces = decimalPlaces;

            // The value is clamped into the new range, which was assigned just above, before it is
            // stored.
            if (len < minimum) len = minimum;
            if (len > maximum) len = maximum;
            ribbonNumericBox_RepeatLength.Value = len;
            // Records the unit the stored value is now in, for the next conversion at the top of
            // this method.
            ribbonNumericBox_RepeatLength.Tag = ribbonComboBox_RepeatLengthUnit.SelectedItem;
        }

        private void ribbonButton_Element_Text_Click(object sender, EventArgs e)
        {
            _editor.CreateTextElement();
        }
        private void ribbonButton_Element_ParaText_Click(object sender, EventArgs e)
        {
            _editor.CreateParaTextElement();
        }
        private void ribbonButton_Element_Date_Click(object sender, EventArgs e)
        {
            _editor.CreateDateElement();
        }
        private void ribbonButton_Element_Time_Click(object sender, EventArgs e)
        {
            _editor.CreateTimeElement();
        }
        private void ribbonButton_Element_Shift_Click(object sender, EventArgs e)
        {
            _editor.CreateShiftElement();
        }
        private void ribbonButton_Element_Counter_Click(object sender, EventArgs e)
        {
            _editor.CreateCounterElement();
        }
        private void ribbonButton_Element_Barcode_Click(object sender, EventArgs e)
        {
            _editor.CreateBarcodeElement();
        }
        private void ribbonButton_Element_CalcField_CalcField_Click(object sender, EventArgs e)
        {
            _editor.CreateCalcFieldElement();
        }
        private void ribbonButton_Element_CalcField_VPCode_Click(object sender, EventArgs e)
        {
            _editor.CreateVoicePickCodeElement();
        }
        private void ribbonButton_Element_Graphic_HorizontalVerticalLine_Click(object sender, EventArgs e)
        {
            _editor.CreateOrionGraphicElement(GraphicElementDataFormatEnum.HorizontalVerticalLine);
        }
        private void ribbonButton_Element_Graphic_Line_Click(object sender, EventArgs e)
        {
            _editor.CreateOrionGraphicElement(GraphicElementDataFormatEnum.Line);
        }
        private void ribbonButton_Element_Graphic_Rectangle_Click(object sender, EventArgs e)
        {
            _editor.CreateOrionGraphicElement(GraphicElementDataFormatEnum.Rectangle);
        }
        private void ribbonButton_Element_Graphic_Ellipse_Click(object sender, EventArgs e)
        {
            _editor.CreateOrionGraphicElement(GraphicElementDataFormatEnum.Ellipse);
        }
        private void ribbonButton_Element_Graphic_Click(object sender, EventArgs e)
        {
            _editor.CreateGraphicElement();
        }

        private void ribbonGallery_GraphicGalleryItem_Clicked(object sender, EventArgs e)
        {
            // Each gallery item carries the graphic identifier in its Tag, which is passed on as a
            // string.
            RibbonGalleryItem galleryItem = sender as RibbonGalleryItem;
            _editor.CreateGraphicElement(galleryItem.Tag.ToString());
        }

        private void ribbonButton_SelectionView_Click(object sender, EventArgs e)
        {
            _editor.ZoomTo(MessageViewZoomEnum.SelectionView);
        }

        private void ribbonButton_MessageView_Click(object sender, EventArgs e)
        {
            _editor.ZoomTo(MessageViewZoomEnum.MessageView);
        }

        private void ribbonButton_SubstrateView_Click(object sender, EventArgs e)
        {
            _editor.ZoomTo(MessageViewZoomEnum.SubstrateView);
        }

        private void ribbonButton_EntireLayoutView_Click(object sender, EventArgs e)
        {
            _editor.ZoomTo(MessageViewZoomEnum.WholeLayoutView);
        }

        #endregion

        private void ribbonTrackBar_ZoomFactor_ValueChanged(object sender, EventArgs e)
        {
            // This handler sets the flag around its own editor update, so a ValueChanged raised
            // while the flag is set returns here without acting.
            if (_ribbonDataInUpdating)
                return;

            float zoomFactor = _editor.ZoomFactor;
            int oldvalue = ZoomFactorToTrackBarValue(zoomFactor);
            int value = ribbonTrackBar_ZoomFactor.Value;
            float newZoomFactor = TrackBarValueToZoomFactor(value);
            // A move no larger than StepFrequency from the current zoom's track position is a
            // single step of StepFrequency percentage points instead of a mapped value. With
            // StepFrequency 10, 150 becomes 140 or 160. Larger moves use the mapped value.
            if (oldvalue > value && (oldvalue - value <= ribbonTrackBar_ZoomFactor.StepFrequency))
            {
                newZoomFactor = zoomFactor - ribbonTrackBar_ZoomFactor.StepFrequency;
            }
            else if (value >= oldvalue && (value - oldvalue <= ribbonTrackBar_ZoomFactor.StepFrequency))
            {
                newZoomFactor = zoomFactor + ribbonTrackBar_ZoomFactor.StepFrequency;
                // From 200 upward a forward step is doubled, so with StepFrequency 10, 200 becomes
                // 220.
                if (zoomFactor >= 200f)
                    newZoomFactor = newZoomFactor + ribbonTrackBar_ZoomFactor.StepFrequency;
            }

            // Rounds to the nearest multiple of ten, so 147.3 becomes 150. The result is applied
            // to the editor and also stored as the last zoom factor in use.
            int newFactor = (int)(Math.Round(newZoomFactor / 10d, 0) * 10d);
            _ribbonDataInUpdating = true;
            _editor.ZoomFactor = newFactor;
            NorleRio.Orion.Model.Host.Settings.LastInUseZoomFactor = newFactor;
            _ribbonDataInUpdating = false;
        }


        /// <summary>
        /// Get the track bar value for given zoom factor based on below policy
        /// 0 means 10
        /// 0.5 means 100
        /// 1 means 500
        /// zoom factor 10-100 map to value 0-0.5
        /// zoom factor 100-500 map to value 0.5-1
        /// </summary>
        private int ZoomFactorToTrackBarValue(float zoomFactor)
        {
            int minimum = ribbonTrackBar_ZoomFactor.Minimum;
            int maximum = ribbonTrackBar_ZoomFactor.Maximum;

            int zoom = (int)Math.Round(zoomFactor, 0);
            // Zoom factors outside 10 to 500 are clamped first.
            if (zoom < 10) zoom = 10;
            if (zoom > 500) zoom = 500;
            int value = 100;
            // With Minimum 0 and Maximum 100, zoom 55 gives 0.5 * 45 / 90 = 0.25, so 25. Zoom 300
            // gives 0.5 * 200 / 400 + 0.5 = 0.75, so 75.
            if (zoom <= 100)
                value = (int)Math.Round((0.5 * (zoom - 10) / (100 - 10) + 0) * (maximum - minimum), 0);
            else
                value = (int)Math.Round((0.5 * (zoom - 100) / (500 - 100) + 0.5) * (maximum - minimum), 0);
            return value;
        }

        /// <summary>
        /// Get the zoom factor based on given value of track bar policy
        /// 0 means 10
        /// 0.5 means 100
        /// 1 means 500
        /// zoom factor 10-100 map to track bar value 0-0.5
        /// zoom factor 100-500 map to track bar value 0.5-1
        /// </summary>
        private float TrackBarValueToZoomFactor(int value)
        {
            int minimum = ribbonTrackBar_ZoomFactor.Minimum;
            int maximum = ribbonTrackBar_ZoomFactor.Maximum;

            float zoomFactor = 100f;
            // This inverts ZoomFactorToTrackBarValue. With range 0 to 100, value 75 gives fraction
            // 0.75 and 100 + 0.25 * 2 * 400 = 300, while value 25 gives 10 + 0.25 * 2 * 90 = 55.
            // The result is not clamped.
            float fraction = (1f * value) / (maximum - minimum);
            if (fraction > 0.5)
                zoomFactor = 100f + ((fraction - 0.5f) * 2f * (500 - 100));
            else
                zoomFactor = 10f + (fraction * 2f * (100 - 10));

            return zoomFactor;
        }

        private void SetRibbonButtonImage_Checked(RibbonButton item)
        {
            // The image is loaded once and cached in a field, so every button shares one instance.
            // The reference comparison below therefore skips buttons that already show it.
            if (_buttonImage_Checked == null)
                _buttonImage_Checked = ThisUtils.GetResourceImage("checked_16");
            if (item.SmallImage == _buttonImage_Checked)
                return;

            item.SmallImage = _buttonImage_Checked;
        }

        private void SetRibbonButtonImage_TrueTypeFont(RibbonButton item)
        {
            // Uses the same lazy cache and reference check as the checked image, here for the
            // TrueType font image.
            if (_buttonImage_TrueTypeFont == null)
                _buttonImage_TrueTypeFont = ThisUtils.GetResourceImage("TrueTypeFont");
            if (item.SmallImage == _buttonImage_TrueTypeFont)
                return;

            item.SmallImage = _buttonImage_TrueTypeFont;
        }

        private void SafeSetRibbonNumericBoxValue(RibbonNumericBox numericBox, decimal value)
        {
            // Clamps the value into the box's current Minimum to Maximum range before assigning
            // it.
            if (value < numericBox.Minimum)
                numericBox.Value = numericBox.Minimum;
            else if (value > numericBox.Maximum)
                numericBox.Value = numericBox.Maximum;
            else
                numericBox.Value = value;
        }

        private RibbonButton RibbonData_SelectRibbonComboBoxItemByTag(RibbonComboBox comboBox, object tagData)
        {
            // When no item's Tag matches, item is null and SelectedItem is set to null.
            RibbonButton item = RibbonData_GetRibbonComboBoxItemByTag(comboBox, tagData);
            comboBox.SelectedItem = item;
            return item;
        }

        private RibbonButton RibbonData_GetRibbonComboBoxItemByTag(RibbonComboBox comboBox, object tagData)
        {
            // Linear scan where the first match wins. tagData must not be null, because Equals is
            // called on it. For boxed numbers the types must agree, so a boxed int never equals a
            // boxed double.
            for (int n = 0; n < comboBox.Items.Count; n++)
            {
                if (tagData.Equals(comboBox.Items[n].Tag))
                {
                    return comboBox.Items[n] as RibbonButton;
                }
            }
            return null;
        }

        private int RibbonData_GetRibbonComboBoxSelectedValue(RibbonComboBox comboBox, int defaultValue)
        {
            int value = defaultValue;
            if (comboBox.SelectedItem != null)
            {
                // The item's Tag is unboxed as int, so it must hold a boxed int. When nothing is
                // selected, the typed text is parsed instead.
                value = (int)(comboBox.SelectedItem.Tag);
            }
            else if (!int.TryParse(comboBox.Text, out value))
                value = defaultValue;
            return value;
        }

        private double RibbonData_GetRibbonComboBoxSelectedValue(RibbonComboBox comboBox, double defaultValue)
        {
            double value = defaultValue;
            if (comboBox.SelectedItem != null)
            {
                // Same as the int overload, except the selected Tag must be a boxed double.
                value = (double)(comboBox.SelectedItem.Tag);
            }
            else if (!double.TryParse(comboBox.Text, out value))
                value = defaultValue;
            return value;
        }

        private void RibbonData_SetRibbonComboBoxValue(RibbonComboBox comboBox, double value, int digits)
        {
            // Every item's Tag must hold a boxed double, and the first item equal to value within
            // digits is selected.
            foreach (RibbonButton item in comboBox.Items)
            {
                if (GeneralUtility.DoubleValueEqual(value, (double)(item.Tag), digits))
                {
                    comboBox.SelectedItem = item;
                    return;
                }
            }

            // With no matching item, the selection is cleared and the value is shown as free text,
            // rounded when digits > 0. For example, 12.3456 with digits 2 shows "12.35".
            comboBox.SelectedItem = null;
            double shownValue = value;
            if (digits > 0)
                shownValue = Math.Round(value, digits);
            comboBox.Text = shownValue.ToString();
        }


    }
}

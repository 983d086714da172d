/*
 * Rebuilds the barcode option controls on the main ribbon from a BarcodeSetting, which gives the
 * allowed values and limits for a symbology. Each update method works the same way. It picks a
 * wanted value, either passed in or read from the control's current selection. It then clears and
 * refills the combo box with buttons whose Tag holds the value, clamps the wanted value into
 * range, and selects it. The control is enabled only when more than one choice is left. Later
 * lists read earlier controls' selections, so the call order is the same in
 * RibbonData_LoadBarcodeSymbologyDefault and RibbonData_SetBarcodeProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

using C1.Win.C1Ribbon;
using System.Collections;
using C1.Win.C1Command;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        #region Ribbon Group

        #region Barcode

        #region Font Height

        /// <summary>
        /// A defaultValue of -1 or more is cast straight to the position to select. Anything lower,
        /// as the -2 used when loading defaults, keeps the control's current selection, or the
        /// setting's default if nothing is selected.
        /// </summary>
        private void RibbonData_UpdateBarcodeTextPositionList(BarcodeSetting setting, int defaultValue)
        {
            // Resource keys for the item captions, index-aligned with enumValueList below; both
            // arrays must keep the same length and order.
            string[] list = {
                "BARCODE_TEXTPOS_NONE",
                "BARCODE_TEXTPOS_ABOVECENTER",
                "BARCODE_TEXTPOS_ABOVELEFT",
                "BARCODE_TEXTPOS_ABOVERIGHT",
                "BARCODE_TEXTPOS_ABOVEJUSTIFY",
                "BARCODE_TEXTPOS_BELOWCENTER",
                "BARCODE_TEXTPOS_BELOWLEFT",
                "BARCODE_TEXTPOS_BELOWRIGHT",
                "BARCODE_TEXTPOS_BELOWJUSTIFY",
            };

            // Item order in the combo box follows this array, not the order of
            // setting.TextPositionValues.
            BarcodeTextPositionEnum[] enumValueList = { BarcodeTextPositionEnum.NONE,
                                                      BarcodeTextPositionEnum.ABOVECENTER,
                                                      BarcodeTextPositionEnum.ABOVELEFT,
                                                      BarcodeTextPositionEnum.ABOVERIGHT,
                                                      BarcodeTextPositionEnum.ABOVEJUSTIFY,
                                                      BarcodeTextPositionEnum.BELOWCENTER,
                                                      BarcodeTextPositionEnum.BELOWLEFT,
                                                      BarcodeTextPositionEnum.BELOWRIGHT,
                                                      BarcodeTextPositionEnum.BELOWJUSTIFY,};

            BarcodeTextPositionEnum selectedPosition = setting.DefaultTextPosition;
            if (defaultValue >= -1)
                selectedPosition = (BarcodeTextPositionEnum)defaultValue;
            else
                selectedPosition = (BarcodeTextPositionEnum)this.RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_TextPosition, (int)setting.DefaultTextPosition);


            // Only positions listed in setting.TextPositionValues get a button; the Tag stores the
            // enum as an int so the shared tag lookup can find it.
            this.ribbonComboBox_Barcode_TextPosition.Items.Clear();
            List<BarcodeTextPositionEnum> availablePositions = setting.TextPositionValues;
            for (int i = 0; i < list.Length; i++)
            {
                if (availablePositions.IndexOf(enumValueList[i]) >= 0)
                {
                    RibbonButton button = new RibbonButton(ThisUtils.GetResourceString(list[i]), null, null);
                    button.Tag = (int)enumValueList[i];
                    ribbonComboBox_Barcode_TextPosition.Items.Add(button);
                }
            }

            // If the wanted position was filtered out, the first remaining item is selected
            // instead; with no items the selection becomes null.
            RibbonButton itemToSelect = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_TextPosition, (int)selectedPosition);
            if (itemToSelect == null && this.ribbonComboBox_Barcode_TextPosition.Items.Count > 0)
                itemToSelect = this.ribbonComboBox_Barcode_TextPosition.Items[0] as RibbonButton;
            this.ribbonComboBox_Barcode_TextPosition.SelectedItem = itemToSelect;

            this.ribbonComboBox_Barcode_TextPosition.Enabled = this.ribbonComboBox_Barcode_TextPosition.Items.Count > 1;
        }

        /// <summary>
        /// Mirrors the chosen barcode text height into the font height box, writing 0 when no
        /// height is selected.
        /// </summary>
        private void RibbonData_UpdateBarcodeTextHeightToFontHeight()
        {
            int selectedHeight = 0;
            if (this.ribbonComboBox_Barcode_TextHeight.SelectedItem != null)
            {
                selectedHeight = (int)this.ribbonComboBox_Barcode_TextHeight.SelectedItem.Tag;
            }

            // The shared _ribbonDataInUpdating flag is saved and restored rather than reset to
            // false, so a caller that already set it keeps it set after this write.
            bool lastInUpdatingFont = this._ribbonDataInUpdating;
            this._ribbonDataInUpdating = true;

            ribbonComboBox_Font_Height.Text = selectedHeight.ToString();

            this._ribbonDataInUpdating = lastInUpdatingFont;
        }

        /// <summary>
        /// Depends on the text position, barcode height, bearer bars, narrow bar and multiplier
        /// controls already holding their values, so the text position list must be refreshed
        /// before this one. The list stays empty and disabled unless the symbology has
        /// human-readable text and a position other than NONE is selected.
        /// </summary>
        private void RibbonData_UpdateBarcodeTextHeightList(BarcodeSetting setting, int defaultValue, BarcodeElementModel barcode)
        {
            // When no position is selected this stays NONE, which leaves the height list empty.
            BarcodeTextPositionEnum position = BarcodeTextPositionEnum.NONE;
            if (this.ribbonComboBox_Barcode_TextPosition.SelectedItem != null)
                position = (BarcodeTextPositionEnum)this.ribbonComboBox_Barcode_TextPosition.SelectedItem.Tag;

            // Zero or a negative value means keep the current selection, falling back to the
            // setting's default text height.
            int selectedHeight = defaultValue;
            if (selectedHeight <= 0)
            {
                selectedHeight = this.RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_TextHeight, setting.DefaultTextHeight);
            }

            this.ribbonComboBox_Barcode_TextHeight.Items.Clear();

            bool barcodeNotSupportedByPrinter = false;
            bool isCIJ = false;
            if (barcode != null)
            {
                barcodeNotSupportedByPrinter = !barcode.IsBarcodeSupportedByPrinter();
                isCIJ = barcode.PrintheadData.Printhead.Printer.PrinterType.IsCIJPrinter();
            }

            // Candidate text heights come from the font manager, and the list depends on whether
            // the printer supports this barcode.
            int[] availableHeights = Host.FontManagerInstance.GetBarcodeHRTextList(barcodeNotSupportedByPrinter);

            if (setting.HRText && position != BarcodeTextPositionEnum.NONE)
            {
                int maxHeight = 0;
                int barcodeHeight = 0;
                int.TryParse(ribbonComboBox_Barcode_Height.Text, out barcodeHeight);

                // A MaxHeight of -1 bounds the text by the printhead. The cap starts at the last
                // available height and is then cut to the jets left over after the bars.
                if (setting.MaxHeight == -1)
                {
                    if (availableHeights.Length > 0)
                    {
                        maxHeight = availableHeights[availableHeights.Length - 1];
                    }

                    if (barcode != null && barcode.Bound.Height > 0)
                    {
                        // The bar height is the element's bound height minus its current text
                        // height. Example: Jets 32, bound 30, font 7 gives bars of 23 and caps
                        // text at 9.
                        barcodeHeight = barcode.Bound.Height - barcode.FontData.Height;
                        if (maxHeight > barcode.PrintheadData.Jets - barcodeHeight)
                        {
                            maxHeight = barcode.PrintheadData.Jets - barcodeHeight;
                        }
                    }
                }
                else
                {
                    // Otherwise the text must fit inside the height typed in the height box, less
                    // 2. A height of 2 or less leaves the cap at 0 and the list empty.
                    if (barcodeHeight > 2)
                    {
                        maxHeight = barcodeHeight - 2;


                        if (setting.MaxTextHeight > 0 && maxHeight > setting.MaxTextHeight)
                            maxHeight = setting.MaxTextHeight;


                    }

                }

                // Bearer bars take narrowBar × multiplier × 2 + 2 dots from the height. Example:
                // narrow bar 2, multiplier 3 reserves 14, so a 40 high barcode caps text at 26,
                // and a barcode of 14 or less allows no text.
                BarcodeBearerBarsEnum bearerBars = (BarcodeBearerBarsEnum)RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_BearerBars, 0);
                if (bearerBars != BarcodeBearerBarsEnum.NONE)
                {
                    int narrowBar = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_NarrowBar, setting.DefaultNarrowBar);
                    int multiplier = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_BearerBarsMultiplier, setting.DefaultBearerBarsMultiplier);
                    // A multiplier of 0, read when nothing is selected and the default is 0, is
                    // treated as 2 for this reserve.
                    if (multiplier == 0) multiplier = 2;

                    if (barcodeHeight > narrowBar * multiplier * 2 + 2)
                    {
                        if (maxHeight > barcodeHeight - narrowBar * multiplier * 2 - 2)
                        {
                            maxHeight = barcodeHeight - narrowBar * multiplier * 2 - 2;
                        }
                    }
                    else
                        maxHeight = 0;
                }

                // Only heights at or below the cap are listed. The wanted height is lowered to the
                // largest listed one, so a stored height that no longer fits falls back to the
                // biggest that does.
                if (maxHeight > 0)
                {
                    int maxDisplayHeight = 0;
                    for (int i = 0; i < availableHeights.Length; i++)
                    {
                        if (availableHeights[i] <= maxHeight)
                        {
                            RibbonButton button = new RibbonButton(availableHeights[i].ToString());
                            button.Tag = availableHeights[i];
                            this.ribbonComboBox_Barcode_TextHeight.Items.Add(button);
                            if (maxDisplayHeight < availableHeights[i])
                                maxDisplayHeight = availableHeights[i];
                        }
                    }

                    if (selectedHeight > maxDisplayHeight)
                    {
                        selectedHeight = maxDisplayHeight;
                    }

                    this.ribbonComboBox_Barcode_TextHeight.SelectedItem = this.RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Barcode_TextHeight, selectedHeight);


                    // Keeps the font height box in step with the newly selected text height.
                    RibbonData_UpdateBarcodeTextHeightToFontHeight();
                }

            }

            // With one or no allowed height the control is disabled rather than hidden.
            this.ribbonComboBox_Barcode_TextHeight.Enabled = ribbonComboBox_Barcode_TextHeight.Items.Count > 1;

        }

        #endregion

        #region Narrow Bar Width

        /// <summary>
        /// Zero or a negative defaultValue keeps the current selection, falling back to the
        /// setting's default narrow bar.
        /// </summary>
        private void RibbonData_UpdateBarcodeNarrowBarWidthList(BarcodeSetting setting, int defaultValue, BarcodeElementModel barcode)
        {
            int selectedNarrowBarWidth = defaultValue;
            if (selectedNarrowBarWidth <= 0)
            {
                selectedNarrowBarWidth = this.RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_NarrowBar, setting.DefaultNarrowBar);
            }

            // With no barcode the printhead type stays null, and the setting gives its limits for
            // that case.
            PrintheadTypeModel printheadType = null;
            if (barcode != null)
                printheadType = barcode.PrintheadData.Printhead.GetPrintheadType();

            int minNarrowBar = setting.GetMinNarrowBar(printheadType);
            int maxNarrowBar = setting.GetMaxNarrowBar(printheadType);

            this.ribbonComboBox_Barcode_NarrowBar.Items.Clear();
            // A maximum of 0 or less leaves the list empty and disabled. Otherwise every integer
            // from min to max is listed, and the wanted width is clamped: min 1, max 4 and a
            // request of 6 selects 4.
            if (maxNarrowBar > 0)
            {
                for (int i = minNarrowBar; i <= maxNarrowBar; i++)
                {
                    RibbonButton button = new RibbonButton(i.ToString());
                    button.Tag = i;
                    this.ribbonComboBox_Barcode_NarrowBar.Items.Add(button);
                }

                if (selectedNarrowBarWidth < minNarrowBar)
                    selectedNarrowBarWidth = minNarrowBar;
                if (selectedNarrowBarWidth > maxNarrowBar)
                    selectedNarrowBarWidth = maxNarrowBar;

                this.ribbonComboBox_Barcode_NarrowBar.SelectedItem = this.RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Barcode_NarrowBar, selectedNarrowBarWidth);
            }

            this.ribbonComboBox_Barcode_NarrowBar.Enabled = ribbonComboBox_Barcode_NarrowBar.Items.Count > 1;

        }

        #endregion

        #region Spread Factor

        /// <summary>
        /// Zero is a valid spread factor, so only a negative defaultValue falls back to the current
        /// selection or the setting default.
        /// </summary>
        private void RibbonData_UpdateBarcodeSpreadFactorList(BarcodeSetting setting, int defaultValue)
        {
            int selectedSpreadFactor = defaultValue;
            if (selectedSpreadFactor < 0)
            {
                selectedSpreadFactor = this.RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_SpreadFactor, setting.DefaultSpreadFactor);
            }

            this.ribbonComboBox_Barcode_SpreadFactor.Items.Clear();
            if (setting.MaxSpreadFactor > 0)
            {
                int maxSpreadFactor = setting.MaxSpreadFactor;

                // Reads the narrow bar control, which must already be refreshed. The spread factor
                // may not reach the narrow bar width: narrow bar 3 with MaxSpreadFactor 5 allows
                // at most 2. When no narrow bar is selected (0), no cap applies.
                int narrowBar = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_NarrowBar, 0);
                if (narrowBar > 0 && maxSpreadFactor > narrowBar - 1)
                    maxSpreadFactor = narrowBar - 1;

                for (int i = setting.MinSpreadFactor; i <= maxSpreadFactor; i++)
                {
                    RibbonButton button = new RibbonButton(i.ToString());
                    button.Tag = i;
                    this.ribbonComboBox_Barcode_SpreadFactor.Items.Add(button);
                }

                // The wanted value is clamped into the listed range; if the cap falls below the
                // minimum, the list is empty and no item matches.
                if (selectedSpreadFactor < setting.MinSpreadFactor)
                    selectedSpreadFactor = setting.MinSpreadFactor;
                if (selectedSpreadFactor > maxSpreadFactor)
                    selectedSpreadFactor = maxSpreadFactor;

                this.ribbonComboBox_Barcode_SpreadFactor.SelectedItem = this.RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Barcode_SpreadFactor, selectedSpreadFactor);
            }

            this.ribbonComboBox_Barcode_SpreadFactor.Enabled = ribbonComboBox_Barcode_SpreadFactor.Items.Count > 1;
        }

        #endregion

        #region Ratio

        /// <summary>
        /// Zero or a negative ratio keeps the current selection, falling back to the setting's
        /// default ratio.
        /// </summary>
        private void RibbonData_UpdateBarcodeRatioList(BarcodeSetting setting, double defaultValue)
        {
            double selectedRatio = defaultValue;
            if (selectedRatio <= 0)
                selectedRatio = this.RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_Ratio, (double)setting.DefaultRatio);

            this.ribbonComboBox_Barcode_Ratio.Items.Clear();
            if (setting.MaxRatio > 0)
            {
                // Ratios run from 1 to 10 in steps of 0.5, and only those inside the setting's
                // range are listed. Halves are exact in binary floating point, so the loop hits
                // each step exactly. Example: MinRatio 2 and MaxRatio 3 give 2, 2.5 and 3.
                for (double val = 1; val <= 10.0; val = val + 0.5)
                {
                    if (val >= setting.MinRatio && val <= setting.MaxRatio)
                    {
                        RibbonButton button = new RibbonButton(val.ToString());
                        button.Tag = val;
                        this.ribbonComboBox_Barcode_Ratio.Items.Add(button);
                    }
                }

                // The clamp keeps the selection inside the setting's range, but a value between
                // steps, such as 2.2, has no item with a matching tag.
                if (selectedRatio < setting.MinRatio)
                    selectedRatio = setting.MinRatio;
                if (selectedRatio > setting.MaxRatio)
                    selectedRatio = setting.MaxRatio;

                this.ribbonComboBox_Barcode_Ratio.SelectedItem = this.RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Barcode_Ratio, selectedRatio);
            }

            this.ribbonComboBox_Barcode_Ratio.Enabled = ribbonComboBox_Barcode_Ratio.Items.Count > 1;

        }

        #endregion

        #region Bearer Bars

        /// <summary>
        /// Unlike the other lists, a negative defaultValue falls back to the setting's default
        /// bearer bars rather than to the current selection.
        /// </summary>
        private void RibbonData_UpdateBarcodeBearerBarsList(BarcodeSetting setting, int defaultValue)
        {
            // Resource keys for the captions, index-aligned with enumValueList below.
            string[] list = {
                "BARCODE_BEARERBARS_NONE",
                "BARCODE_BEARERBARS_FRAME",
                "BARCODE_BEARERBARS_HORIZONTALRULES"
            };
            BarcodeBearerBarsEnum[] enumValueList = { BarcodeBearerBarsEnum.NONE, BarcodeBearerBarsEnum.FRAME, BarcodeBearerBarsEnum.HORIZONTALRULES };

            BarcodeBearerBarsEnum selectedValue = setting.DefaultBearerBars;
            if (defaultValue >= 0)
            {
                selectedValue = (BarcodeBearerBarsEnum)defaultValue;
            }

            this.ribbonComboBox_Barcode_BearerBars.Items.Clear();
            List<BarcodeBearerBarsEnum> availableValues = setting.BearerBarsValues;
            for (int i = 0; i < list.Length; i++)
            {
                if (availableValues.IndexOf(enumValueList[i]) >= 0)
                {
                    RibbonButton button = new RibbonButton(ThisUtils.GetResourceString(list[i]), null, null);
                    button.Tag = (int)enumValueList[i];
                    this.ribbonComboBox_Barcode_BearerBars.Items.Add(button);
                }
            }

            // A value the setting does not allow is replaced by the first allowed value, in the
            // order of setting.BearerBarsValues.
            if (availableValues.IndexOf(selectedValue) < 0 && availableValues.Count > 0)
                selectedValue = availableValues[0];
            this.ribbonComboBox_Barcode_BearerBars.SelectedItem = this.RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Barcode_BearerBars, (int)selectedValue);

            this.ribbonComboBox_Barcode_BearerBars.Enabled = ribbonComboBox_Barcode_BearerBars.Items.Count > 1;

        }

        /// <summary>
        /// Needs a non-null barcode, because IsStaticElement is called on it before anything else.
        /// A negative defaultValue keeps the current selection, falling back to the setting
        /// default.
        /// </summary>
        private void RibbonData_UpdateBarcodeBearerBarMultiplierList(BarcodeSetting setting, int defaultValue, BarcodeElementModel barcode)
        {
            int selectedMultiplier = defaultValue;
            if (selectedMultiplier < 0)
            {
                selectedMultiplier = this.RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_BearerBarsMultiplier, setting.DefaultBearerBarsMultiplier);
            }

            this.ribbonComboBox_Barcode_BearerBarsMultiplier.Items.Clear();
            // Multipliers are offered only when the setting allows them and IsStaticElement(true)
            // is true for the barcode. Otherwise the list is left empty and disabled.
            if (setting.MaxBearerBarsMultiplier > 0 && barcode.IsStaticElement(true))
            {
                int maxMultiplier = setting.MaxBearerBarsMultiplier;

                if (maxMultiplier != -1)
                {
                    BarcodeBearerBarsEnum bearerBarType = (BarcodeBearerBarsEnum)0;

                    bearerBarType = (BarcodeBearerBarsEnum)RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_BearerBars, 0);

                    // With bearer bars set to NONE, no multiplier is listed.
                    if (bearerBarType != BarcodeBearerBarsEnum.NONE)
                    {
                        int barcodeHeight = 0;
                        int textHeight = 0;
                        int narrowBar = 2;

                        int.TryParse(ribbonComboBox_Barcode_Height.Text, out barcodeHeight);

                        // Text height counts against the space only when a text position is shown;
                        // when nothing is selected, -1 is read as the position.
                        BarcodeTextPositionEnum textPos = (BarcodeTextPositionEnum)RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_TextPosition, -1);

                        if (textPos != BarcodeTextPositionEnum.NONE)
                        {
                            int.TryParse(ribbonComboBox_Barcode_TextHeight.Text, out textHeight);
                        }

                        // An empty or non-numeric narrow bar box is read as 2.
                        if (!int.TryParse(ribbonComboBox_Barcode_NarrowBar.Text, out narrowBar))
                            narrowBar = 2;

                        // Bars need room on both sides after text and 6 dots, and integer division
                        // rounds down. Example: height 40, text 8, narrow bar 2 gives (40 − 8 − 6)
                        // / 4 = 6.
                        int val = (barcodeHeight - textHeight - 6) / (2 * narrowBar);

                        // For CIJ printers the height-based limit is replaced by a fixed 2.
                        if (barcode != null && barcode.PrintheadData.Printhead.Printer.PrinterType.IsCIJPrinter())
                        {
                            val = 2;
                        }

                        if (maxMultiplier > val)
                            maxMultiplier = val;

                        // Captions show the multiplier as "x" followed by the number, while the
                        // Tag keeps the plain integer.
                        for (int i = setting.MinBearerBarsMultiplier; i <= maxMultiplier; i++)
                        {
                            RibbonButton button = new RibbonButton("x" + i.ToString());
                            button.Tag = i;
                            this.ribbonComboBox_Barcode_BearerBarsMultiplier.Items.Add(button);
                        }

                        if (selectedMultiplier < setting.MinBearerBarsMultiplier)
                            selectedMultiplier = setting.MinBearerBarsMultiplier;
                        if (selectedMultiplier > maxMultiplier)
                            selectedMultiplier = maxMultiplier;

                        this.ribbonComboBox_Barcode_BearerBarsMultiplier.SelectedItem = this.RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Barcode_BearerBarsMultiplier, selectedMultiplier);
                    }
                }
            }

            this.ribbonComboBox_Barcode_BearerBarsMultiplier.Enabled = ribbonComboBox_Barcode_BearerBarsMultiplier.Items.Count > 1;
        }

        #endregion

        #region Start/Stop Char

        /// <summary>
        /// Reads the text position control, which must already be refreshed; -1 stands for no
        /// selection.
        /// </summary>
        private void RibbonData_UpdateBarcodeStartStopCharCheckBox(BarcodeSetting setting, int defaultCheckStatus)
        {
            BarcodeTextPositionEnum position = (BarcodeTextPositionEnum)RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_TextPosition, -1);

            List<bool> availableValues = setting.DisplayStartStopCharValues;

            // Shown only when the setting allows both states. Usable only while a text position is
            // shown, since start and stop characters appear in the human-readable text.
            bool visible = availableValues.Count > 1;
            bool enable = availableValues.Count > 1 && position != BarcodeTextPositionEnum.NONE;

            RibbonData_UpdateCheckBox(ribbonCheckBox_Barcode_StartStopChar, visible, enable, availableValues, defaultCheckStatus);
        }

        #endregion

        #region Display Check Digit

        /// <summary>
        /// Shown only when the setting's DisplayCheckDigit is ALWAYSEXISTS. Usable when a check
        /// digit is allowed and either no barcode is given or the barcode has its check digit on
        /// and its printer supports BARCODE_CHECK_DIGIT.
        /// </summary>
        private void RibbonData_UpdateBarcodeDisplayCheckDigitCheckBox(BarcodeSetting setting, int defaultCheckStatus, BarcodeElementModel barcode)
        {
            bool visible = setting.DisplayCheckDigit == BarcodeDisplayCheckDigitEnum.ALWAYSEXISTS;
            bool enable = visible && setting.CheckDigitValues.Contains(true) && (barcode == null || (barcode.BarcodeCheckDigit && barcode.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.BARCODE_CHECK_DIGIT)));

            List<bool> availableValues = setting.CheckDigitValues;

            RibbonData_UpdateCheckBox(ribbonCheckBox_Barcode_DisplayCheckDigit, visible, enable, availableValues, defaultCheckStatus);
        }

        #endregion

        #region Check Digit

        /// <summary>
        /// Shared by the three barcode check boxes. defaultCheckStatus 0 clears the box, 1 checks
        /// it, -1 takes the first allowed value, and any other value leaves it as it is.
        /// allowedValues must have at least one entry whenever -1 is passed or the box is hidden.
        /// </summary>
        private void RibbonData_UpdateCheckBox(RibbonCheckBox checkBox, bool visible, bool enable, IList<bool> allowedValues, int defaultCheckStatus)
        {
            checkBox.Visible = visible;
            checkBox.Enabled = enable;

            if (visible)
            {
                if (defaultCheckStatus == 0)
                {
                    checkBox.Checked = false;
                }
                else if (defaultCheckStatus == 1)
                {
                    checkBox.Checked = true;
                }
                else if (defaultCheckStatus == -1) //In this case must set default value base on the feature param
                {
                    checkBox.Checked = allowedValues[0];
                }
                else //Didnt want to change the checked status by update the default value, keep the original setting
                {
                }

            }
            else
            {
                // A hidden box is always forced to the first allowed value, so a state the user
                // cannot see or change matches what the setting permits.
                checkBox.Checked = allowedValues[0];
            }
        }

        /// <summary>
        /// Refreshes the dynamic data group first, then the list of elements that can be embedded
        /// in the barcode.
        /// </summary>
        private void RibbonData_UpdateBarcodeDynamicDataAndEmbedList(BarcodeSetting setting, BarcodeElementModel barcode)
        {
            RibbonData_UpdateDynamicDataGroupStatus(barcode);
            RibbonData_UpdateBarcodeEmbedList(setting, barcode);
        }

        private void RibbonData_UpdateBarcodeEmbedList(BarcodeSetting setting, BarcodeElementModel barcode)
        {
            bool barcodeNotSupportedByPrinter = !barcode.IsBarcodeSupportedByPrinter(setting.Symbology);
            List<ElementModel> elementList = new List<ElementModel>();
            // When the printer does not support the symbology, an empty list is passed, so nothing
            // is offered for embedding.
            if (!barcodeNotSupportedByPrinter)
            {
                elementList = barcode.PrintheadData.GetElementListForEmbedding(barcode);
            }

            PopulateEmbedList(elementList, barcode);
        }

        /// <summary>
        /// Visible when there is a choice, or when the only allowed value is true, and enabled only
        /// when there is a choice. Example: [true] shows a disabled box, while [false] hides it and
        /// forces it unchecked.
        /// </summary>
        private void RibbonData_UpdateBarcodeCheckDigitCheckBox(BarcodeSetting setting, int defaultCheckStatus)
        {
            List<bool> availableValues = setting.CheckDigitValues;
            bool visible = availableValues.Count > 1 || (availableValues.Count == 1 && availableValues[0]);
            bool enable = availableValues.Count > 1;

            RibbonData_UpdateCheckBox(ribbonCheckBox_Barcode_CheckDigit, visible, enable, availableValues, defaultCheckStatus);
        }

        #endregion

        /// <summary>
        /// Applies the new setting's defaults to the ribbon, typically after the symbology changes.
        /// The ribbon stays suspended during the update, and any exception inside is caught and
        /// dropped, so EndUpdate and ResumeLayout still run.
        /// </summary>
        private void RibbonData_LoadBarcodeSymbologyDefault(BarcodeSetting setting, BarcodeElementModel barcode)
        {
            mainRibbon.SuspendLayout();
            mainRibbon.BeginUpdate();
            try
            {
                // The barcode still holds its previous symbology here, so this is that symbology's
                // default data, used below to spot untouched default text.
                BarcodeSymbologyEnum symbology = barcode.BarcodeSymbology;
                string lastBarcodeDefaultValue = BarcodeElementModel.GetBarcodeSetting(symbology).DefaultData;
                GS1128BarcodeTypeEnum codeType = 0;
                // The GS1-128 format choice is saved before the lists are rebuilt and restored
                // afterwards.
                if (setting.Symbology == BarcodeSymbologyEnum.GS1128)
                {
                    if (ribbonComboBox_Barcode_GS1128_Format.SelectedItem != null)
                    {
                        codeType = (GS1128BarcodeTypeEnum)ribbonComboBox_Barcode_GS1128_Format.SelectedItem.Tag;
                    }
                }

                // Heights are refreshed first because the text height and multiplier limits read
                // the barcode height box.
                RibbonData_UpdateBarcodeDynamicDataAndEmbedList(setting, barcode);
                RibbonData_UpdateBarcodeHeightList(setting, -1, barcode);

                // Passing -2 keeps the current text position; the -1 values below keep current
                // selections or use setting defaults, as each method defines.
                RibbonData_UpdateBarcodeTextPositionList(setting, -2);
                RibbonData_UpdateBarcodeTextHeightList(setting, -1, barcode);
                RibbonData_UpdateBarcodeNarrowBarWidthList(setting, -1, barcode);
                // The spread factor comes after the narrow bar, and the multiplier after bearer
                // bars, because each reads the control refreshed just before it.
                RibbonData_UpdateBarcodeSpreadFactorList(setting, -1);
                RibbonData_UpdateBarcodeRatioList(setting, -1);
                RibbonData_UpdateBarcodeBearerBarsList(setting, -1);
                RibbonData_UpdateBarcodeBearerBarMultiplierList(setting, -1, barcode);
                RibbonData_UpdateBarcodeStartStopCharCheckBox(setting, -1);
                RibbonData_UpdateBarcodeCheckDigitCheckBox(setting, -1);
                // Passing null as the barcode applies only the setting's rules to the display
                // check digit box.
                RibbonData_UpdateBarcodeDisplayCheckDigitCheckBox(setting, -1, null);

                RibbonData_UpdateExtendedPropertiesGroup(setting, barcode);

                RibbonData_UpdateRotationButtonStatus(setting.RotationValues);

                if (setting.Symbology == BarcodeSymbologyEnum.GS1128)
                {
                    ribbonComboBox_Barcode_GS1128_Format.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_GS1128_Format, codeType);
                }

                // Only static elements get default data. The last user input wins; failing that,
                // text still starting with the old symbology's default is swapped for the new
                // default.
                if (barcode.ElementType == ElementTypeEnum.Static)
                {
                    string data = _lastUserInputTextData;
                    if (data == string.Empty)
                    {
                        data = RibbonData_GetTextDataControlData(null);
                        if (data.StartsWith(lastBarcodeDefaultValue))
                            data = setting.DefaultData;
                    }

                    // Extra input for validation: the GS1-128 format, or for ITF-14 the first
                    // allowed check digit value.
                    object extendParam = null;
                    if (setting.Symbology == BarcodeSymbologyEnum.GS1128)
                    {
                        extendParam = codeType;
                    }
                    else if (setting.Symbology == BarcodeSymbologyEnum.ITF14)
                    {
                        extendParam = setting.CheckDigitValues[0];
                    }

                    // The data is validated against the new symbology before it is written back to
                    // the text control.
                    RibbonData_SetTextDataControlData(barcode.ValidateBarcodeData(data, setting.Symbology, extendParam), null);
                }
            }
            catch
            {
            }
            mainRibbon.EndUpdate();
            mainRibbon.ResumeLayout();

        }

        /// <summary>
        /// Fills the ribbon from an existing barcode element's own values. The control order
        /// matches RibbonData_LoadBarcodeSymbologyDefault because later lists read earlier
        /// selections.
        /// </summary>
        private void RibbonData_SetBarcodeProperty(BarcodeElementModel barcode)
        {
            // The symbology list is filled the first time it is needed, so the selection by tag
            // below can find an item.
            if (ribbonComboBox_Barcode_Symbology.Items.Count == 0)
            {
                RibbonData_InitializeBarcodeSymbology();
            }

            BarcodeSymbologyEnum symbology = barcode.BarcodeSymbology;

            BarcodeSetting setting = BarcodeElementModel.GetBarcodeSetting(barcode.BarcodeSymbology);


            // The element's data is shown before the dynamic data and embed controls are
            // refreshed.
            RibbonData_SetTextDataControlData(barcode.Data, null);
            RibbonData_UpdateBarcodeDynamicDataAndEmbedList(setting, barcode);

            ribbonComboBox_Barcode_Symbology.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_Symbology, (int)symbology);
            // The tooltip turns the description's CRLF line breaks into HTML breaks, for a width
            // of 400.
            ribbonComboBox_Barcode_Symbology.ToolTip = ThisUtils.GetResourceString("ORION_TOOLTIP_BARCODESYMBOLOGY", setting.Name, 400, BarcodeElementModel.GenerateBarcodeSymbologyDescription(symbology).Replace("\r\n", "&nbsp;<br/>"));

            // The element's stored values are passed as defaults. Values the methods treat as
            // "keep current", such as a narrow bar or ratio of 0 or less, fall back to the
            // control's existing selection.
            RibbonData_UpdateBarcodeHeightList(setting, barcode.BarcodeHeight, barcode);
            RibbonData_UpdateBarcodeTextPositionList(setting, (int)barcode.BarcodeTextPosition);
            RibbonData_UpdateBarcodeTextHeightList(setting, barcode.FontData.Height, barcode);
            RibbonData_UpdateBarcodeNarrowBarWidthList(setting, barcode.BarcodeNarrowBar, barcode);
            RibbonData_UpdateBarcodeSpreadFactorList(setting, barcode.BarcodeSpreadFactor);
            RibbonData_UpdateBarcodeRatioList(setting, barcode.BarcodeRatio);
            RibbonData_UpdateBarcodeBearerBarsList(setting, (int)barcode.BarcodeBearerBars);
            RibbonData_UpdateBarcodeBearerBarMultiplierList(setting, barcode.BarcodeBearerBarsWidthMultiplier, barcode);
            // Booleans become 1 or 0, so the check boxes take the element's state rather than the
            // setting default.
            RibbonData_UpdateBarcodeStartStopCharCheckBox(setting, barcode.BarcodeDisplayStartStopChar ? 1 : 0);
            RibbonData_UpdateBarcodeCheckDigitCheckBox(setting, barcode.BarcodeCheckDigit ? 1 : 0);
            RibbonData_UpdateBarcodeDisplayCheckDigitCheckBox(setting, barcode.BarcodeDisplayCheckDigit ? 1 : 0, barcode);

            RibbonData_UpdateExtendedPropertiesGroup(setting, barcode);
        }
        #endregion

        #endregion
    }
}

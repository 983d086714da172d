/*
 * Keeps the ribbon's data and font controls in step with the selected element. Dynamic-data
 * properties are written inside one undo batch. The dynamic data, text data and paragraph groups
 * are shown or hidden based on the element type, printhead and printer features. Font controls are
 * filled from the element's FontData: the font face, the style buttons, the point label and the
 * width X mode. The height list, style availability, shrink/grow buttons and spacing are then
 * refreshed in a fixed order. The later steps read the combo items and button states that the
 * earlier steps just set.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using System.Drawing;

namespace NorleRio.Orion
{
    partial class MainForm
    {
        /// <summary>
        /// Opens the undo batch before the element's property batch and closes it after, so
        /// everything the _Core method changes is recorded as one undoable action. The rendering
        /// error check runs only after both batches are closed. Nothing happens if no message
        /// editor is open or the element is null.
        /// </summary>
        private void RibbonData_GetElementProperty_DynaData(ElementModel element)
        {
            MessageEditorForm me = GetCurrentMessageEditor();
            if (me != null && element != null)
            {
                me.UndoManager.BeginBatchRecord(ActionTypeEnum.OK, element, null, null);
                element.BeginBatchSetProperties();
                RibbonData_GetElementProperty_DynaData_Core(element);
                element.EndBatchSetProperties();
                me.UndoManager.EndBatchRecord();

                CheckAndShowElementRenderingError(element);
            }
        }

        /// <summary>
        /// Reads the Pressed state of the three dynamic-data toggles, so those must already match
        /// the element. When the dynamic group is hidden, the toggles are released first, so the
        /// text data and paragraph visibility below see them unpressed.
        /// </summary>
        private void RibbonData_UpdateDynamicDataGroupStatus(ElementModel element)
        {
            MessageModel.PrintheadData phData = element.PrintheadData;
            PrinterModel printer = phData.Printhead.Printer;
            // PreBuildAlwaysOn only blocks auto data (see the supportAutoData line). It does not
            // affect user prompt or input field support.
            bool alwaysSupportsPrinting = phData.Printhead.GetPrintheadType().PreBuildAlwaysOn; // Is printhead PreBuild Always On(alwaysSupportsPrinting) true or false?
            bool barcodeSupportedByPrinter = false;
            if (element is BarcodeElementModel)
            {
                // Holds the negation of IsBarcodeSupportedByPrinter. Barcodes count for user and
                // auto data only when this flag is false.
                barcodeSupportedByPrinter = !(element as BarcodeElementModel).IsBarcodeSupportedByPrinter();
            }
            bool isRealTextElement = IsRealTextElement(element);
            bool isOrionGraphic = ((element is GraphicElementModel) && (element as GraphicElementModel).IsOrionGraphic);
            bool isParaText = element is ParaTextElementModel;
            // Only real text elements whose font is not right-to-left qualify. For any other
            // element the && stops before the cast to TextElementModel.
            bool canPrintSpecialCharactersInTextElement = (isRealTextElement && !(element as TextElementModel).GetFont().IsRightToLeft);

            // User prompt needs either real non-paragraph text with a left-to-right font or a
            // qualifying barcode, and in both cases the printer's UserData feature.
            bool userPromptIsSupported = ((isRealTextElement && !isParaText && canPrintSpecialCharactersInTextElement != false || element is BarcodeElementModel && !barcodeSupportedByPrinter) && printer.IsFeatureSupported(PrinterFeatureEnum.UserData));   // basically decided by Printer Feature (UserData)

            // Auto data accepts the same text and barcode cases plus non-Orion graphics. It also
            // requires that the printhead is not PreBuild always on and that the printer supports
            // AutoData.
            bool supportAutoData = (!alwaysSupportsPrinting && ((isRealTextElement && !isParaText && canPrintSpecialCharactersInTextElement != false) || (element is BarcodeElementModel && !barcodeSupportedByPrinter) || (element is GraphicElementModel && !(element as GraphicElementModel).IsOrionGraphic)) && printer.IsFeatureSupported(PrinterFeatureEnum.AutoData));  
            // Input fields need all four conditions: the element is not an Orion graphic, the
            // DBFieldSupport setting is on, the printer supports ExternalTextSource, and the
            // printer data has a data source.
            bool isInputFieldSupported = ((!isOrionGraphic) && Host.Settings.DBFieldSupport && printer.IsFeatureSupported(PrinterFeatureEnum.ExternalTextSource) && phData.PrinterData.DataSource != null);

            // Shown only for text, barcode or graphic elements that support at least one of the
            // three modes.
            ribbonGroup_DynaData.Visible = ((isRealTextElement || (element is BarcodeElementModel) || (element is GraphicElementModel)) && (userPromptIsSupported || supportAutoData || isInputFieldSupported));
            if (!ribbonGroup_DynaData.Visible)
            {
                this.userDataToggleButton.Pressed = false;
                this.autoDataToggleButton.Pressed = false;
                this.dbDataToggleButton.Pressed = false;
                RibbonData_UpdateDynamicDataInputField(null);
            }
            // Manual text entry is shown for text and barcodes only while none of the three
            // dynamic-data toggles is pressed.
            ribbonGroup_TextData.Visible = ((isRealTextElement || (element is BarcodeElementModel)) && !this.autoDataToggleButton.Pressed && !this.userDataToggleButton.Pressed && !this.dbDataToggleButton.Pressed);
            bool supportRTL = element.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.RtlParaText);
            // If the printer supports RtlParaText, the paragraph group stays visible even when
            // auto or user data is pressed. The database toggle is not considered here.
            this.ribbonGroup_Paragraph.Visible = isRealTextElement && (supportRTL || (!this.autoDataToggleButton.Pressed && !this.userDataToggleButton.Pressed));

            //
            // UserData
            //
            this.userDataToggleButton.Enabled = userPromptIsSupported;
            this.userDataMaxCharsTextBox.Enabled = userPromptIsSupported;
            this.userDataPromptTextBox.Enabled = userPromptIsSupported;
            // The prompt is capped at 64 characters whether or not user prompts are supported.
            this.userDataPromptTextBox.MaxLength = 64;

            // Also enabled for auto data on non-graphic elements and for input fields, so default
            // data can still be entered when user prompts are unsupported.
            this.userDataDefaultDataTextBox.Enabled = (userPromptIsSupported || (supportAutoData && !(element is GraphicElementModel)) || isInputFieldSupported);
            this.userDataPromptFromOrionCheckBox.Enabled = userPromptIsSupported;
            this.userDataNumericOnlyCheckBox.Enabled = userPromptIsSupported;
            this.userDataAllowBlankDataCheckBox.Enabled = userPromptIsSupported;

            // The value list additionally needs the EnableUserDataDropDown setting.
            this.userDataValueListRibbonButton.Enabled = userPromptIsSupported && Host.Settings.EnableUserDataDropDown;
            if (userPromptIsSupported)
            {
                // If the printer cannot supply the prompt itself, the prompt-from-Orion box is
                // forced checked and locked. This overrides the enable state set a few lines
                // above.
                if (!phData.Printhead.Printer.Configuration.SupportUserDataPromptFromPrinter)
                {
                    this.userDataPromptFromOrionCheckBox.Enabled = false;
                    this.userDataPromptFromOrionCheckBox.Checked = true;
                }
            }

            //
            // AutoData
            //
            this.autoDataToggleButton.Enabled = supportAutoData;
            this.autoDataIndexTextBox.Enabled = supportAutoData;
            this.autoDataSizeTextBox.Enabled = supportAutoData;

            //
            // InputField
            //
            this.dbDataToggleButton.Enabled = isInputFieldSupported;
            this.dbDataFieldComboBox.Enabled = isInputFieldSupported;
            // Format and trim stay disabled until a field name appears in the combo text.
            this.dbDataFieldFormatButton.Enabled = (isInputFieldSupported && !String.IsNullOrEmpty(this.dbDataFieldComboBox.Text));
            this.dbDataFieldTrimRibbonCheckBox.Enabled = (isInputFieldSupported && !String.IsNullOrEmpty(this.dbDataFieldComboBox.Text));
            // The offset button is shown only for datetime elements that are not time-only. The
            // format button is shown for every datetime element.
            ribbonSplitButton_Datatime_DBOffset.Visible = (isInputFieldSupported && IsDatetimeElementAndContainsDatePart(element));
            ribbonSplitButton_Datatime_DBFormat.Visible = (isInputFieldSupported && element is DatetimeElementModel);
        }

        /// <summary>
        /// The as-cast yields null for any other element type or a null element, so those return
        /// false.
        /// </summary>
        private bool IsDatetimeElementAndContainsDatePart(ElementModel element)
        {
            DatetimeElementModel datetimeEle = element as DatetimeElementModel;
            if (datetimeEle != null)
                return !datetimeEle.IsTimeOnly();
            return false;
        }

        /// <summary>
        /// The FontData call sets the width X combo's DropDownStyle, and that style then selects
        /// which branch below writes the width X value.
        /// </summary>
        private void RibbonData_SetTextElementProperty(TextElementModel text)
        {
            // Font Data
            RibbonData_SetTextElementProperty_FontData(text);
            
            // TTF and Bitmap fonts handle WidthX separately
            if (this.ribbonComboBox_Font_WidthX.DropDownStyle == RibbonComboBoxStyle.DropDown)
            {
                this.RibbonData_SetRibbonComboBoxValue(ribbonComboBox_Font_WidthX, text.WidthX, 3);
            }
            else
            {
                // In list mode the width X value is turned into an item index by
                // ConvertToIntWidthX.
                this.ribbonComboBox_Font_WidthX.SelectedIndex = TextBitmapGenerator.ConvertToIntWidthX(text.WidthX);
            }
        }

        /// <summary>
        /// Selects the first font item whose tag matches both face name and font type. If none
        /// matches, the previous selection is kept. The height list must be rebuilt before
        /// ShrinkGrow, because ShrinkGrow reads its items and selection.
        /// </summary>
        private void RibbonData_SetTextElementProperty_FontData(TextElementModel textElement)
        {
            if (textElement == null)
                return;
            FontData fontData = textElement.FontData;
            IFont font = fontData.Font;
            for (int i = 0; i < this.ribbonComboBox_Font.Items.Count; i++)
            {
                RibbonButton item = this.ribbonComboBox_Font.Items[i] as RibbonButton;
                IFont ifont = item.Tag as IFont;
                if ((ifont.FontFaceName == font.FontFaceName) && (ifont.FontType == font.FontType))
                {
                    this.ribbonComboBox_Font.SelectedItem = item;
                    break;
                }
            }
            ribbonButton_Font_Bold.Pressed = fontData.Bold;
            ribbonButton_Font_Italic.Pressed = fontData.Italic;
            // Underline and strikeout are only pressed if the button is still enabled from the
            // last style update. RibbonData_UpdateTextFontStyle later also releases them if they
            // become disabled.
            ribbonButton_Font_Underline.Pressed = (fontData.Underline && ribbonButton_Font_Underline.Enabled);
            ribbonButton_Font_Strikeout.Pressed = (fontData.Strikeout && ribbonButton_Font_Strikeout.Enabled);
            // Converts dots to points as height divided by vertical dpi times 72, rounded to one
            // decimal. For example, 360 dots at 180 dpi gives 144 pt.
            float point = (float)Math.Round(fontData.Height / textElement.PrintheadData.DpiY * 72, 1);
            this.ribbonButton_Font_Point.Text = point + " pt";

            // Width X is a fixed list unless TtfFlexibleWidthX is on, the font is TrueType and the
            // text is not special. In list mode, the first entry is offered only for static
            // elements or printers with DynamicProportionalFonts.
            if (!Host.Settings.TtfFlexibleWidthX || font.FontType != FontTypeEnum.TrueType || TextBitmapGenerator.IsSpecialText(textElement.Data))
            {
                this.ribbonComboBox_Font_WidthX.DropDownStyle = RibbonComboBoxStyle.DropDownList;
                this.ribbonComboBox_Font_WidthX.Items[0].Visible = (textElement.IsStaticElement(false) || (textElement.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.DynamicProportionalFonts)));
            }
            else
            {
                this.ribbonComboBox_Font_WidthX.DropDownStyle = RibbonComboBoxStyle.DropDown;
                this.ribbonComboBox_Font_WidthX.Items[0].Visible = true;
            }

            RibbonData_UpdateTextFontHeightList(textElement, fontData.Height);
            RibbonData_UpdateTextFontStyle();
            RibbonData_UpdateTextFont_ShrinkGrow();
            RibbonData_UpdateTextFontCharLineSpace(textElement, textElement.Data);
        }

        /// <summary>
        /// Only heights between minHeight and allowMaxHeight are listed. Bitmap fonts use the sizes
        /// from the printhead's supported font list, with their smallest size as the minimum, in a
        /// fixed list. TrueType fonts use the standard list, a jet-based minimum, the allowed
        /// maximum appended when it is larger, and an editable combo.
        /// </summary>
        private void RibbonData_UpdateTextFontHeightList(TextElementModel textElement, int defaultValue)
        {
            int[] heights = null;
            int jets = 0;
            int minHeight = 16;

            // Stays 0 when no font is selected or there is no printhead data. In that case font is
            // also null, the heights array is empty and nothing is listed.
            int allowMaxHeight = 0;
            IFont font = null;
            // Get all info for this element(font,head,jets), allow max/min height from printer, max/min font height of every fonttype
            if (ribbonComboBox_Font.SelectedItem != null && textElement.PrintheadData != null)
            {
                // jets from element object
                jets = textElement.PrintheadData.Printhead.Jets;
                allowMaxHeight = textElement.GetAllowedMaxElementHeight(jets);
                font = this.ribbonComboBox_Font.SelectedItem.Tag as IFont;
            }
            
            if ((font == null))
            {
                heights = new int[0];
            }
            else if (font.FontType != FontTypeEnum.TrueType)
            {
                List<IFont> bmpFontList = textElement.PrintheadData.GetSupportedBitmapFontList(textElement);
                heights = FontManager.GetFontSizesFromFontList(bmpFontList, font.FontFaceName, font.FontType);
                minHeight = heights[0];
                this.ribbonComboBox_Font_Height.DropDownStyle = RibbonComboBoxStyle.DropDownList;
            }
            else
            {
                heights = FontManager.TrueTypeFontHeightList;
                minHeight = heights[0];
                // The TrueType minimum depends on the jet count: up to 8 jets uses the list's
                // first entry, up to 16 uses 6, and more uses 8.
                if (textElement.PrintheadData.Jets <= 8)
                {
                    minHeight = heights[0];
                }
                else if (textElement.PrintheadData.Jets <= 16)
                {
                    minHeight = 6;
                }
                else if (textElement.PrintheadData.Jets <= 128)
                {
                    minHeight = 8;
                }
                else
                {
                    minHeight = 8;
                }

                // Lets the element's full allowed height be chosen. For example, if the list ended
                // at 100 and 120 is allowed, 120 becomes the last entry.
                if (allowMaxHeight > heights[heights.Length - 1])
                {
                    int[] tempHeights = new int[heights.Length + 1];
                    for (int i = 0; i < heights.Length; i++)
                    {
                        tempHeights[i] = heights[i];
                    }
                    tempHeights[heights.Length] = allowMaxHeight;
                    heights = tempHeights;
                }

                this.ribbonComboBox_Font_Height.DropDownStyle = RibbonComboBoxStyle.DropDown;
            }

            // The default falls back in order: the passed value, then the combo's current
            // selection, then the first height.
            int DefaultValue = defaultValue;
            if (DefaultValue <= 0)
                DefaultValue = this.RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Font_Height, 0);
            if (DefaultValue <= 0 && heights.Length > 0)
                DefaultValue = heights[0];

            // Items are rebuilt only when an in-range height has no item or the item count
            // differs. Otherwise the existing items are left untouched.
            bool guessingDefaultValue = false;
            int heightsInRange = 0;
            for (int j = 0; j < heights.Length && !guessingDefaultValue; j++)
            {

                if (heights[j] >= minHeight && heights[j] <= allowMaxHeight)
                {
                    heightsInRange++;

                    if (RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Font_Height, heights[j]) == null)
                        guessingDefaultValue = true;
                }
            }
            if (heightsInRange != this.ribbonComboBox_Font_Height.Items.Count)
                guessingDefaultValue = true;

            //if exist different then clear the heights
            if (guessingDefaultValue)
            {
                this.ribbonComboBox_Font_Height.Items.Clear();
                for (int j = 0; j < heights.Length; j++)
                {
                    if (heights[j] >= minHeight && heights[j] <= allowMaxHeight)
                    {
                        RibbonButton jTmp = new RibbonButton(heights[j].ToString());
                        jTmp.Tag = heights[j];
                        this.ribbonComboBox_Font_Height.Items.Add(jTmp);

                    }
                }
            }

            // Finds the in-range height closest to DefaultValue, starting from minHeight. The
            // strict comparison keeps the earlier entry on ties. For example, with minHeight 12,
            // heights 12, 16, 24 and default 20: 16 (distance 4) replaces 12 (distance 8), and 24
            // (also 4) does not replace 16.
            int minDist = minHeight;
            for (int j = 0; j < heights.Length; j++)
            {

                if (heights[j] >= minHeight && heights[j] <= allowMaxHeight)
                {
                    if (Math.Abs(minDist - DefaultValue) > Math.Abs(heights[j] - DefaultValue))
                    {
                        minDist = heights[j];
                    }
                }
            }

            // Finally Font size selection
            if (this.ribbonComboBox_Font_Height.Items.Count > 0)
            {
                // An exact match is selected directly. Otherwise, bitmap fonts or a zero default
                // snap to the closest height, or to the first item. TrueType fonts keep the
                // unlisted value as free text with nothing selected.
                RibbonButton selectedItem = RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Font_Height, DefaultValue);
                if (selectedItem != null)
                {
                    this.ribbonComboBox_Font_Height.SelectedItem = selectedItem;
                }
                else if (DefaultValue == 0 || font.FontType != FontTypeEnum.TrueType)
                {
                    selectedItem = RibbonData_GetRibbonComboBoxItemByTag(this.ribbonComboBox_Font_Height, minDist);
                    if (selectedItem == null)
                        selectedItem = (RibbonButton)this.ribbonComboBox_Font_Height.Items[0];
                    this.ribbonComboBox_Font_Height.SelectedItem = selectedItem;
                }
                else
                {
                    this.ribbonComboBox_Font_Height.SelectedItem = null;
                    this.ribbonComboBox_Font_Height.Text = "" + DefaultValue;
                }
            }

            // The combo is disabled when it offers one choice or none.
            this.ribbonComboBox_Font_Height.Enabled = ribbonComboBox_Font_Height.Items.Count > 1;
        }

        /// <summary>
        /// Re-evaluates style availability using the buttons' current pressed states.
        /// </summary>
        private void RibbonData_UpdateTextFontStyle()
        {
            RibbonData_UpdateTextFontStyle(this.ribbonButton_Font_Bold.Pressed, this.ribbonButton_Font_Italic.Pressed);
        }

        /// <summary>
        /// With no font or a non-TrueType font, every availability flag stays false, so all style
        /// buttons end up disabled and hidden. With SupportSpecialFontStyles on, availability comes
        /// from the font family. Otherwise it depends on whether a TrueType file exists for each
        /// bold/italic combination, and underline and strikeout are always allowed.
        /// </summary>
        private void RibbonData_UpdateTextFontStyle(bool bold, bool italic)
        {
            IFont font = null;
            if (this.ribbonComboBox_Font.SelectedItem != null)
            {
                font = this.ribbonComboBox_Font.SelectedItem.Tag as IFont;
            }
    
            System.Drawing.FontFamily family = null;
            bool boldAvailable = false;
            bool italicAvailable = false;
            bool boldItalicAvailable = false;
            bool regularAvailable = false;
            bool underlineAvailable = false;
            bool strikeoutAvailable = false;
            if (font != null && font.FontType == FontTypeEnum.TrueType)
            {
                family = (font as TrueTypeFont).Family;
                {
                    if (Host.Settings.SupportSpecialFontStyles)
                    {
                        boldAvailable = family.IsStyleAvailable(FontStyle.Bold);
                        italicAvailable = family.IsStyleAvailable(FontStyle.Italic);
                        boldItalicAvailable = family.IsStyleAvailable(FontStyle.Regular);
                        regularAvailable = family.IsStyleAvailable(FontStyle.Regular);
                        underlineAvailable = family.IsStyleAvailable(FontStyle.Underline);
                        strikeoutAvailable = family.IsStyleAvailable(FontStyle.Strikeout);
                    }
                    else
                    {
                        regularAvailable = FreeTypeAPI.ExistsTrueTypeFontFile((font as TrueTypeFont).FontFaceName, false, false);
                        boldAvailable = FreeTypeAPI.ExistsTrueTypeFontFile((font as TrueTypeFont).FontFaceName, true, false);
                        italicAvailable = FreeTypeAPI.ExistsTrueTypeFontFile((font as TrueTypeFont).FontFaceName, false, true);
                        boldItalicAvailable = FreeTypeAPI.ExistsTrueTypeFontFile((font as TrueTypeFont).FontFaceName, true, true);
                        underlineAvailable = true;
                        strikeoutAvailable = true;
                    }
                }
            }

            // If bold is pressed or italic is not, bold is resolved first and italic follows from
            // it; otherwise italic goes first. A button that cannot be toggled is forced into the
            // only state the font offers. For example, with only a bold file, bold becomes
            // disabled and pressed, and italic becomes disabled and unpressed.
            if ((bold || !italic))
            {
                this.ribbonButton_Font_Bold.Enabled = (boldAvailable || boldItalicAvailable) && (regularAvailable ? true : italicAvailable);
                if (!this.ribbonButton_Font_Bold.Enabled)
                {
                    this.ribbonButton_Font_Bold.Pressed = boldAvailable ? true : boldItalicAvailable;
                    bold = this.ribbonButton_Font_Bold.Pressed;
                }
                if (bold)
                {
                    this.ribbonButton_Font_Italic.Enabled = boldItalicAvailable && boldAvailable;
                    if (!this.ribbonButton_Font_Italic.Enabled)
                        this.ribbonButton_Font_Italic.Pressed = boldItalicAvailable;
                }
                else
                {
                    this.ribbonButton_Font_Italic.Enabled = italicAvailable && regularAvailable;
                    if (!this.ribbonButton_Font_Italic.Enabled)
                        this.ribbonButton_Font_Italic.Pressed = italicAvailable;
                }
            }
            else
            {
                this.ribbonButton_Font_Italic.Enabled = italicAvailable ? true : boldItalicAvailable;
                if (!this.ribbonButton_Font_Italic.Enabled)
                {
                    this.ribbonButton_Font_Italic.Pressed = italicAvailable ? true : boldItalicAvailable;
                    italic = this.ribbonButton_Font_Italic.Pressed;
                }
                if (italic)
                {
                    this.ribbonButton_Font_Bold.Enabled = boldItalicAvailable && italicAvailable;
                    if (!this.ribbonButton_Font_Bold.Enabled)
                        this.ribbonButton_Font_Bold.Pressed = boldItalicAvailable;
                }
                else
                {
                    this.ribbonButton_Font_Bold.Enabled = boldAvailable && regularAvailable;
                    if (!this.ribbonButton_Font_Bold.Enabled)
                        this.ribbonButton_Font_Bold.Pressed = boldAvailable;
                }
            }

            this.ribbonButton_Font_Underline.Enabled = underlineAvailable;

            this.ribbonButton_Font_Strikeout.Enabled = strikeoutAvailable;

            // Releases underline and strikeout when the font no longer offers them.
            if (!this.ribbonButton_Font_Underline.Enabled && this.ribbonButton_Font_Underline.Pressed)
                this.ribbonButton_Font_Underline.Pressed = false;
            if (!this.ribbonButton_Font_Strikeout.Enabled && this.ribbonButton_Font_Strikeout.Pressed)
                this.ribbonButton_Font_Strikeout.Pressed = false;

            // The whole style row, including its separator, is hidden when none of the four
            // buttons can be used.
            bool visible = (
                this.ribbonButton_Font_Bold.Enabled ||
                this.ribbonButton_Font_Italic.Enabled ||
                this.ribbonButton_Font_Underline.Enabled ||
                this.ribbonButton_Font_Strikeout.Enabled);
            this.ribbonSeparator_Font_Separator.Enabled = visible;
            this.ribbonButton_Font_Bold.Visible = visible;
            this.ribbonButton_Font_Italic.Visible = visible;
            this.ribbonButton_Font_Underline.Visible = visible;
            this.ribbonButton_Font_Strikeout.Visible = visible;
            this.ribbonSeparator_Font_Separator.Visible = visible;
        }

        /// <summary>
        /// Shrink and grow are compared against the first and last height items. With an empty list
        /// all values stay 0, so both are disabled. The toolbar is disabled unless some
        /// non-separator item on it is enabled.
        /// </summary>
        private void RibbonData_UpdateTextFont_ShrinkGrow()
        {
            int fontHeight = 0;
            int minFontHeight = 0;
            int maxFontHeight = 0;
            if (this.ribbonComboBox_Font_Height.Items.Count >= 1)
            {
                fontHeight = this.RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Font_Height, 0);
                minFontHeight = (int)this.ribbonComboBox_Font_Height.Items[0].Tag;
                maxFontHeight = (int)this.ribbonComboBox_Font_Height.Items[this.ribbonComboBox_Font_Height.Items.Count - 1].Tag;
            }
            this.ribbonButton_Font_ShrinkFont.Enabled = fontHeight > minFontHeight;
            this.ribbonButton_Font_GrowFont.Enabled = fontHeight < maxFontHeight;

            bool visible = false;
            foreach (RibbonItem item in this.ribbonToolBar_Font_BottomToolbar.Items)
            {
                if (item.Enabled && !(item is RibbonSeparator))
                {
                    visible = true;
                    break;
                }
            }
            this.ribbonToolBar_Font_BottomToolbar.Enabled = visible;
        }

        /// <summary>
        /// Counts as multi-line: static elements except datetime, user data, auto data, database
        /// field, and any paragraph text. Null returns false.
        /// </summary>
        private bool IsMultiLineElementType(TextElementModel textElement)
        {
            bool rtn = false;
            if (textElement != null)
            {
                rtn = (textElement.ElementType == ElementTypeEnum.Static && !(textElement is DatetimeElementModel))
                        || textElement.ElementType == ElementTypeEnum.UserData
                        || textElement.ElementType == ElementTypeEnum.AutoData
                        || textElement.ElementType == ElementTypeEnum.DatabaseField
                        || textElement is ParaTextElementModel;
            }
            return rtn;
        }
    }
}

/*
 * Ribbon event handlers on the main form carry edits from the ribbon's position, name, font, text
 * data and barcode controls to the element selected in the current message editor. Nearly every
 * handler first checks the shared _ribbonDataInUpdating flag, and sets it around its own
 * programmatic control updates, so that filling the ribbon from code does not feed the values
 * straight back into the element. Text data commits go through
 * ribbonTextBox_Data_Text_ChangeCommitted, which repairs embedded references, warns about crowded
 * lines and applies the text. A text element left empty is parked in _emptyToDeleteTextElement and
 * emptyElementDeleteTimer, which later asks whether to delete it. Barcode controls reload their
 * dependent lists and then funnel into RibbonData_BarcodeData_ChangeCommitted, which reads the
 * ribbon back into the barcode and reports rendering errors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.Security.Principal;
using System.Windows.Forms;

using C1.Win.C1Command;
using C1.Win.C1Ribbon;


using NorleRio.Orion.Communication;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UIDbMessageServer;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.UIOperatorTablet;
using NorleRio.Orion.UIRESTApiServer;
using NorleRio.Orion.UISquidCheckLog;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        /// <summary>
        /// Opens the shift data dialog only when the active element is a shift element; any other
        /// selection is ignored.
        /// </summary>
        private void ribbonButton_MoreShifts_Click(object sender, EventArgs e)
        {
            ShiftElementModel shiftElement = (GetCurrentMessageEditor().GetActiveElement() as ShiftElementModel);
            if (shiftElement != null)
            {
                using (ElementPropShiftDataForm dataForm = new ElementPropShiftDataForm())
                    dataForm.EditDataUI(this, shiftElement);
            }
        }

        /// <summary>
        /// Stores the chosen position unit in the host settings and redisplays the active element's
        /// position in that unit. Any item other than inch, cm or mm falls back to "column", which
        /// ribbonNumericBox_Position_ChangeCommitted treats as raw dots with a multiplier of 1.
        /// </summary>
        private void ribbonComboBox_Position_Unit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == false)
            {
                string posUnit = "column";
                if (ribbonComboBox_Position_Unit.SelectedItem == ribbonButton_Position_Unit_INCH)
                    posUnit = "inch";
                else
                if (ribbonComboBox_Position_Unit.SelectedItem == ribbonButton_Position_Unit_CM)
                    posUnit = "cm";
                else
                if (ribbonComboBox_Position_Unit.SelectedItem == ribbonButton_Position_Unit_MM)
                    posUnit = "mm";

                // Saved first so that the position refresh on the next line formats X and Y in the
                // new unit.
                Model.Host.Settings.ElementPosUnit = posUnit;
                RibbonData_SetElementProperty_PositionRotation(GetActiveElement());
            }
        }

        /// <summary>
        /// Converts the X and Y boxes from the selected unit into dot coordinates and moves the
        /// active element there. Example: DpiX 300, DotScale 1, unit mm gives 300 / 25.4 ≈ 11.81
        /// dots per mm, so X = 10 becomes Round(118.11) = 118.
        /// </summary>
        private void ribbonNumericBox_Position_ChangeCommitted(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == false)
            {
                ElementModel activeElement = GetActiveElement();
                if (activeElement == null)
                    return;

                // Resolution in dots per inch after dividing by the printhead's dot scale; every
                // unit multiplier below is built from these two values.
                float dotScaleAdjustedDpiX = activeElement.PrintheadData.DpiX / activeElement.PrintheadData.DotScale;
                float dotScaleAdjustedDpiy = activeElement.PrintheadData.DpiY / activeElement.PrintheadData.DotScale;

                float unitMultiplerX = 1;
                float unitMultiplerY = 1;
                if (ribbonComboBox_Position_Unit.SelectedItem == ribbonButton_Position_Unit_INCH)
                {
                    unitMultiplerX = dotScaleAdjustedDpiX;
                    unitMultiplerY = dotScaleAdjustedDpiy;
                }
                else
                if (ribbonComboBox_Position_Unit.SelectedItem == ribbonButton_Position_Unit_CM)
                {
                    unitMultiplerX = dotScaleAdjustedDpiX / 2.54F; // per cm
                    unitMultiplerY = dotScaleAdjustedDpiy / 2.54F;
                }
                else
                if (ribbonComboBox_Position_Unit.SelectedItem == ribbonButton_Position_Unit_MM)
                {
                    unitMultiplerX = dotScaleAdjustedDpiX / 25.4F; // per mm
                    unitMultiplerY = dotScaleAdjustedDpiy / 25.4F;
                }

                // Rounds to the nearest whole dot, because Location is an integer Point.
                int left = (int)Math.Round(((float)ribbonNumericBox_Position_X.Value * unitMultiplerX));
                int top = (int)Math.Round(((float)ribbonNumericBox_Position_Y.Value * unitMultiplerY));

                if (activeElement != null)
                    activeElement.Location = new Point(left, top);
            }
        }

        /// <summary>
        /// Applies the name box to the active element with leading and trailing whitespace removed.
        /// </summary>
        private void ribbonTextBox_Element_Name_ChangeCommitted(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == false)
            {
                ElementModel activeElement = GetActiveElement();

                if (activeElement != null)
                    activeElement.Name = ribbonTextBox_Element_Name.Text.Trim();
            }
        }

        /// <summary>
        /// Reads every font setting from the ribbon into the active text element inside one undo
        /// batch and one property batch, so the whole change undoes as a single step.
        /// </summary>
        private void ribbonGroup_Font_ChangeCommitted(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == false)
            {
                TextElementModel textElement = (GetActiveElement() as TextElementModel);
                if (textElement != null)
                {
                    MessageEditorForm messageEditor = GetCurrentMessageEditor();
                    messageEditor.UndoManager.BeginBatchRecord(ActionTypeEnum.SetElementProperty, textElement, null, null);
                    textElement.BeginBatchSetProperties();
                    // Exceptions from reading the ribbon are swallowed here. The finally block
                    // still closes both batches, so the undo manager and the element never stay in
                    // batch mode.
                    try
                    {
                        RibbonData_GetTextElementProperty(textElement);
                    }
                    catch
                    {

                    }
                    finally
                    {
                        // Property batch closes before the undo batch that was opened around it,
                        // the reverse of the order they were opened in.
                        textElement.EndBatchSetProperties();
                        messageEditor.UndoManager.EndBatchRecord();
                    }
                }
            }
        }

        private void ribbonTextBox_Data_Text_ChangeCommitted(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == false)
            {
                // Update Element Data. The ribbon follows the selection on the editor's timer, so
                // right after a selection made in code the box still holds another element's data.
                TextElementModel textElement = (GetActiveElement() as TextElementModel);
                // Only the element whose data the ribbon currently shows may be written to;
                // otherwise text typed for one element could be stored on another.
                if (textElement != null && textElement == _ribbonDataElement)
                {
                    string newUserInputData = RibbonData_GetTextDataControlData(textElement);
                    // Ordinal comparison against the stored data, taken before anything is
                    // applied; it decides at the end whether the document selection refresh is
                    // raised.
                    bool nothingChanged = newUserInputData.Equals(textElement.Data, StringComparison.Ordinal);

                    // Embedded element references are only looked for when the text holds both
                    // braces.
                    if (newUserInputData.Contains("{") && newUserInputData.Contains("}"))
                    {
                        string adjustedData = newUserInputData;
                        List<string> invalidEmbeddedRefs = new List<string>();
                        // Both repair passes write the references they reject into
                        // invalidEmbeddedRefs; recursive references are handled before invalid
                        // embedded ones.
                        adjustedData = textElement.PrintheadData.FixRecursivelyReferencedElement(adjustedData, textElement, invalidEmbeddedRefs);
                        adjustedData = textElement.PrintheadData.FixInvalidEmbeddedElement(adjustedData, textElement, invalidEmbeddedRefs);

                        if (invalidEmbeddedRefs.Count > 0)
                        {
                            // Lists every rejected reference in one error message, each on its own
                            // line with a "* " prefix.
                            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("ORION_ERROR_EMBEDINVALID", GeneralUtility.ConcatMultiItems(invalidEmbeddedRefs, "* ", "\n", true)));
                        }

                        // When the repairs changed the text, the corrected text goes back into the
                        // box and the method returns before anything is applied to the element.
                        if (newUserInputData != adjustedData)
                        {
                            RibbonData_SetTextDataControlData(adjustedData, textElement);
                            return;
                        }
                    }

                    // Too many lines only warns here; the text is still applied. The hard block is
                    // in ribbonTextBox_Data_Text_AddingNewLine.
                    bool isOutOfRange = IsTooManyNewLineCharacter(newUserInputData);
                    if (isOutOfRange == true)
                    {
                        GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("ORION_WARNING_TOOMANYNEWLINES"));
                    }

                    // Reads the text property from the ribbon into the element; the empty-data
                    // check that follows looks at the element's stored data after this call.
                    RibbonData_GetTextProperty(textElement);
                    // A text element left empty is queued for a deletion prompt.
                    if (textElement.Data == String.Empty)
                    {
                        // Deletion is not prompted inside the commit. The timer raises the prompt
                        // after this handler returns, and handlers that insert content clear this
                        // field to cancel it.
                        _emptyToDeleteTextElement = textElement;
                        emptyElementDeleteTimer.Enabled = true;
                    }

                    // update barcode embedlist
                    BarcodeElementModel barcodeElement = textElement as BarcodeElementModel;
                    if (barcodeElement != null)
                    {
                        // The flag keeps the embed list's own selection handlers from reacting
                        // while the list is rebuilt for the barcode.
                        _ribbonDataInUpdating = true;
                        RibbonData_UpdateBarcodeEmbedList(barcodeElement.BarcodeSetting, barcodeElement);
                        _ribbonDataInUpdating = false;
                    }
                    CheckAndShowElementRenderingError(textElement);

                    // Selection-changed refresh for the current tab document is raised only when
                    // the text really differs from what the element held before.
                    if (nothingChanged == false)
                        _DocumentInternalSelectionChanged(_mdiContainer.GetCurrentTabDocument(), null);

                    // Puts keyboard focus back on the editor's selected view after the commit.
                    GetCurrentMessageEditor().SelectedView.SetFocus(false, true);
                }

            }
        }
        /// <summary>
        /// Fires once after an element was left empty: stops the timer, takes the pending element
        /// and clears the field before prompting, then deletes only on a Yes answer.
        /// </summary>
        private void emptyElementDeleteTimer_Tick(object sender, EventArgs e)
        {
            emptyElementDeleteTimer.Enabled = false;
            if (_emptyToDeleteTextElement != null)
            {
                // DeleteElements expects a list, so the single pending element is wrapped in one.
                List<ElementModel> elements = new List<ElementModel>();
                elements.Add(_emptyToDeleteTextElement);
                // Cleared before the modal prompt, so another tick or commit during the prompt
                // finds nothing pending.
                _emptyToDeleteTextElement = null;

                if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("ORION_PROMPT_DELETEBLANKTEXTELEMENT"), false))
                {
                    GetCurrentMessageEditor().DeleteElements(elements, true, true);
                }
            }
            emptyElementDeleteTimer.Enabled = false;
        }

        /// <summary>
        /// On each keystroke, updates the ribbon's character and line space controls for the active
        /// text element with the flag set, so those controls do not push values back.
        /// </summary>
        private void ribbonTextBox_Data_Text_TextChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == false)
            {
                _ribbonDataInUpdating = true;
                TextElementModel textElement = (GetActiveElement() as TextElementModel);
                RibbonData_UpdateTextFontCharLineSpace(textElement, null);
                _ribbonDataInUpdating = false;
                // The last user input is kept only while the user is typing into the focused box
                // on a barcode element; in any other case it is reset to empty.
                if (ribbonTextBox_Data_Text.TextBox.Focused && textElement is BarcodeElementModel)
                {
                    _lastUserInputTextData = RibbonData_GetTextDataControlData(textElement);
                }
                else
                {
                    _lastUserInputTextData = string.Empty;
                }
            }
        }

        /// <summary>
        /// Limits character and line spacing from the font height typed in the ribbon. An
        /// unparsable or non-positive height falls back to 8, so spacing can go down to -8; a
        /// height of 16 allows down to -16. Character spacing is also capped at 100.
        /// </summary>
        private void UpdateCharacterLineSpaceLimit()
        {
            MessageModel.PrintheadData printhead = this.GetCurrentPrintheadData();

            int charFontHeight = 0;
            int.TryParse(ribbonComboBox_Font_Height.TextBox.Text, out charFontHeight);
            if (charFontHeight <= 0)
                charFontHeight = 8;
            ribbonNumericBox_Font_CharacterSpace.Maximum = 100;
            ribbonNumericBox_Font_CharacterSpace.Minimum = -charFontHeight;
            ribbonNumericBox_Font_LineSpace.Minimum = -charFontHeight;

        }

        /// <summary>
        /// Decides whether the text has more lines than the printhead can fit. Only multi-line text
        /// elements that are not barcodes, with a positive ribbon font height and non-empty text,
        /// are checked; every other case returns false.
        /// </summary>
        private bool IsTooManyNewLineCharacter(string rawText)
        {
            bool isTooManyNewLineCharacter = false;

            MessageEditorForm messageEditor = GetCurrentMessageEditor();
            if (rawText != String.Empty && messageEditor != null)
            {
                TextElementModel activeElement = (messageEditor.GetActiveElement() as TextElementModel);
                if (activeElement != null && activeElement.SupportMultiLine)
                {
                    if (!(activeElement is BarcodeElementModel))
                    {
                        int lineHeight = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_Height, 0);

                        if (lineHeight > 0)
                        {
                            string displayText = activeElement.GetDisplayData(rawText, ElementDisplayFormatEnum.RealData);
                            // Line count is one more than GetTextLines reports for the displayed
                            // data, and the check only runs from 3 counted lines up.
                            int adjustedLineCount = GeneralUtility.GetTextLines(displayText) + 1;

                            if (adjustedLineCount > 2)
                            {
                                int printHeadHeight = activeElement.PrintheadData.Jets;
                                // Spacing per gap when the lines share the printhead's jets, using
                                // integer division. Example: 32 jets, height 16, 4 counted lines
                                // gives (32 - 64) / 3 = -10.
                                int lineSpace = (printHeadHeight - adjustedLineCount * lineHeight) / (adjustedLineCount - 1);

                                // Too many when the lines must overlap by at least two thirds of a
                                // line height. With height 16 the limit is 16 * 2 / 3 = 10, so -10
                                // is rejected while 3 lines (-8) are allowed.
                                if (lineSpace < 0 && -lineSpace >= lineHeight * 2 / 3)
                                {
                                    isTooManyNewLineCharacter = true;
                                }
                            }
                        }
                    }
                }
            }
            return isTooManyNewLineCharacter;
        }

        /// <summary>
        /// Cancel is preset to true, so a new line coming from any control other than the data box
        /// is refused.
        /// </summary>
        private void ribbonTextBox_Data_Text_AddingNewLine(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            if ((sender as RibbonMultilineTextBox) != ribbonTextBox_Data_Text)
                return;

            // Reads the control's text without an element argument, then asks whether it would
            // hold too many lines.
            string newUserInputData = RibbonData_GetTextDataControlData(null);

            e.Cancel = IsTooManyNewLineCharacter(newUserInputData);

            if (e.Cancel == true)
            {
                MessageEditorForm messageEditor = GetCurrentMessageEditor();
                TextElementModel activeElement = messageEditor.GetActiveElement() as TextElementModel;
                string warningMessage = string.Empty;
                // The warning differs for barcodes, because IsTooManyNewLineCharacter never
                // returns true for a barcode element.
                if (activeElement is BarcodeElementModel)
                    warningMessage = ThisUtils.GetResourceString("ORION_WARNING_NONEWLINEFORBARCODE");
                else
                    warningMessage = ThisUtils.GetResourceString("ORION_WARNING_NOMORENEWLINE");
                GeneralUtility.ShowWarning(this, warningMessage);
            }
        }

        /// <summary>
        /// The Embed button is usable only while an item is selected in the embed list.
        /// </summary>
        private void ribbonComboBox_Data_Embed_SelectedIndexChanged(object sender, EventArgs e)
        {
            ribbonButton_Data_Embed.Enabled = ribbonComboBox_Data_Embed.SelectedItem != null;
        }

        /// <summary>
        /// Opening the embed list cancels any pending blank-element deletion, since the user is
        /// about to insert content.
        /// </summary>
        private void ribbonComboBox_Data_Embed_DropDown(object sender, EventArgs e)
        {
            this._emptyToDeleteTextElement = null;
        }

        /// <summary>
        /// Inserts the selected embed item at the caret of the data box, replacing the current
        /// selection. An element item inserts that element's embedded ID string, and any other item
        /// inserts its string Tag.
        /// </summary>
        private void ribbonButton_Data_Embed_Click(object sender, EventArgs e)
        {
            _emptyToDeleteTextElement = null;
            if (ribbonComboBox_Data_Embed.SelectedItem != null)
            {
                if (_ribbonDataInUpdating == false)
                {
                    _ribbonDataInUpdating = true;
                    string newValue = null;
                    if (ribbonComboBox_Data_Embed.SelectedItem.Tag is ElementModel)
                    {
                        ElementModel refElement = ribbonComboBox_Data_Embed.SelectedItem.Tag as ElementModel;
                        newValue = refElement.GetEmbeddedElementIdString();
                    }
                    else
                    {
                        newValue = ribbonComboBox_Data_Embed.SelectedItem.Tag as string;
                    }
                    // The flag is held across the insertion, so the text box's TextChanged handler
                    // skips its own spacing refresh; it is done explicitly after the insertion
                    // instead.
                    ribbonTextBox_Data_Text.TextBox.SelectedText = newValue;

                    if (newValue == "\\#x??;")                                              // if embedded counter char ID String
                    {
                        ribbonTextBox_Data_Text.TextBox.SelectionStart -= 3;                // \#x??; -> \#x[start]??[end];
                        ribbonTextBox_Data_Text.TextBox.SelectionLength = 2;                // Select "??".
                    }


                    TextElementModel activeElement = GetActiveElement() as TextElementModel;
                    if (activeElement != null)
                    {
                        RibbonData_UpdateTextFontCharLineSpace(activeElement, ribbonTextBox_Data_Text.Text);
                    }

                    _ribbonDataInUpdating = false;
                }
                // Called outside the flag, so the inserted text is committed to the element
                // straight away.
                ribbonTextBox_Data_Text_ChangeCommitted(null, null);
                ribbonTextBox_Data_Text.TextBox.Focus();
            }
        }

        /// <summary>
        /// Inserts a CRLF at the caret after running the same line-count check as typing a new
        /// line, then commits the text and refocuses the box. The button must be both enabled and
        /// visible.
        /// </summary>
        private void ribbonButton_Data_NewLine_Click(object sender, EventArgs e)
        {
            if (ribbonButton_Data_NewLine.Enabled && ribbonButton_Data_NewLine.Visible)
            {
                System.ComponentModel.CancelEventArgs cancelEventArgs = new System.ComponentModel.CancelEventArgs(false);
                // Calling the AddingNewLine handler with the data box as sender keeps it from
                // hitting the sender mismatch that cancels unconditionally.
                ribbonTextBox_Data_Text_AddingNewLine(ribbonTextBox_Data_Text, cancelEventArgs);
                if (cancelEventArgs.Cancel == true)
                    return;

                // Clears any pending blank-element deletion, since a line is being added.
                _emptyToDeleteTextElement = null;

                ribbonTextBox_Data_Text.TextBox.SelectedText = "\r\n";
                ribbonTextBox_Data_Text_ChangeCommitted(sender, e);
                ribbonTextBox_Data_Text.TextBox.Focus();
            }
        }

        /// <summary>
        /// Shows the GS1 application identifier picker and, on OK, inserts the returned text at the
        /// caret and commits it.
        /// </summary>
        private void ribbonButton_Data_GS1AI_Click(object sender, EventArgs e)
        {
            if (ribbonButton_Data_GS1AI.Visible && ribbonButton_Data_GS1AI.Enabled)
            {
                using (GS1AppIDSelectorForm appIDSelector = new GS1AppIDSelectorForm())
                {
                    if (appIDSelector.ShowDialog(this) == DialogResult.OK)
                    {
                        string gs1AI = appIDSelector.GetData();

                        ribbonTextBox_Data_Text.TextBox.SelectedText = gs1AI;
                        ribbonTextBox_Data_Text_ChangeCommitted(sender, e);
                        ribbonTextBox_Data_Text.TextBox.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the detailed data dialog that matches the active text element's type: voice pick
        /// code, calculated field, or plain text. It also cancels any pending blank-element
        /// deletion first.
        /// </summary>
        private void ribbonButton_Data_More_Click(object sender, EventArgs e)
        {
            _emptyToDeleteTextElement = null;

            TextElementModel textElement = (GetCurrentMessageEditor().GetActiveElement() as TextElementModel);
            if (textElement != null)
            {
                if (textElement is VoicePickCodeElementModel)
                {
                    using (ElementPropVoicePickCodeForm dataForm = new ElementPropVoicePickCodeForm())
                    {
                        VoicePickCodeElementModel element = textElement as VoicePickCodeElementModel;
                        if (dataForm.SelectDataUI(this, element))
                        {
                            // GetData returns a positional array whose order and element types
                            // must match the parameters of SetVPCodeData.
                            object[] data = dataForm.GetData() as object[];
                            element.SetVPCodeData(
                                data[0] as string,
                                data[1] as string,
                                data[2] as string,
                                (VerticalAlignmentEnum)data[3],
                                (bool)data[4]);
                        }
                    }
                }
                else
                if (textElement is CalcFieldElementModel)
                {
                    using (ElementPropCalcFieldForm dataForm = new ElementPropCalcFieldForm())
                    {
                        CalcFieldElementModel element = textElement as CalcFieldElementModel;
                        if (dataForm.SelectDataUI(this, element))
                        {
                            // Eight positional values passed in the order SetCalcFieldData
                            // declares them; the casts throw if the dialog returns other types.
                            object[] data = dataForm.GetData() as object[];
                            element.SetCalcFieldData(
                                data[0] as string,
                                (CalcFieldElementDataTypeEnum)data[1],
                                (int)data[2],
                                (int)data[3],
                                (bool)data[4],
                                data[5] as string,
                                data[6] as string,
                                data[7] as string);
                        }
                    }
                }
                else
                {
                    using (ElementPropTextDataForm dataForm = new ElementPropTextDataForm())
                    {
                        if (dataForm.EditDataUI(this, textElement))
                        {
                            object[] data = dataForm.GetData() as object[];
                            // Data, alignment and mask are set in one property batch, and the
                            // ribbon's spacing controls are updated before the batch closes.
                            textElement.BeginBatchSetProperties();
                            textElement.Data = data[0] as string;
                            textElement.Alignment = (ElementAlignmentEnum)data[1];
                            textElement.MaskFormat = data[2] as string;

                            RibbonData_UpdateTextFontCharLineSpace(textElement, textElement.Data);
                            textElement.EndBatchSetProperties();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggling justification just recommits the current text, which reads the text properties
        /// back from the ribbon.
        /// </summary>
        private void ribbonToggleButton_Text_Justified_Click(object sender, EventArgs e)
        {
            ribbonTextBox_Data_Text_ChangeCommitted(null, null);
        }

        /// <summary>
        /// Refreshes the symbology tooltip on every selection, including selections made from code.
        /// Only a user change loads that symbology's default settings into the ribbon and then
        /// applies them to the active barcode.
        /// </summary>
        private void ribbonComboBox_Barcode_Symbology_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ribbonComboBox_Barcode_Symbology.SelectedItem == null)
                return;

            BarcodeSymbologyEnum newBarcodeSymbology = (BarcodeSymbologyEnum)ribbonComboBox_Barcode_Symbology.SelectedItem.Tag;
            BarcodeSetting newBarcodeSetting = BarcodeElementModel.GetBarcodeSetting(newBarcodeSymbology);
            // Line breaks in the generated description become HTML breaks for the tooltip markup.
            ribbonComboBox_Barcode_Symbology.ToolTip = ThisUtils.GetResourceString("ORION_TOOLTIP_BARCODESYMBOLOGY",
                newBarcodeSetting.Name,
                400,
                BarcodeElementModel.GenerateBarcodeSymbologyDescription(newBarcodeSymbology).Replace("\r\n", "&nbsp;<br/>"));

            // Returns only after the tooltip refresh, so programmatic loads still update the
            // tooltip but never apply defaults.
            if (_ribbonDataInUpdating == true)
                return;

            MessageEditorForm messageEditor = GetCurrentMessageEditor();

            BarcodeElementModel activeElement = messageEditor.GetActiveElement() as BarcodeElementModel;
            if (activeElement != null)
            {
                _ribbonDataInUpdating = true;
                RibbonData_LoadBarcodeSymbologyDefault(newBarcodeSetting, activeElement);
                _ribbonDataInUpdating = false;
                RibbonData_BarcodeData_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// A new text position can change the allowed text heights and the start and stop character
        /// option, so both are rebuilt under the flag before the barcode is reread.
        /// </summary>
        private void ribbonComboBox_Barcode_TextPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == true)
                return;

            BarcodeElementModel activeElement = GetCurrentMessageEditor().GetActiveElement() as BarcodeElementModel;
            if (activeElement != null && ribbonComboBox_Barcode_Symbology.SelectedItem != null)
            {
                BarcodeSymbologyEnum currentBarcodeSymbology = (BarcodeSymbologyEnum)ribbonComboBox_Barcode_Symbology.SelectedItem.Tag;
                BarcodeSetting currentBarcodeSetting = BarcodeElementModel.GetBarcodeSetting(currentBarcodeSymbology);

                _ribbonDataInUpdating = true;
                RibbonData_UpdateBarcodeTextHeightList(currentBarcodeSetting, 0, activeElement);
                RibbonData_UpdateBarcodeStartStopCharCheckBox(currentBarcodeSetting, -2);
                _ribbonDataInUpdating = false;
                RibbonData_BarcodeData_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Copies the chosen barcode text height into the font height, then applies the barcode
        /// settings.
        /// </summary>
        private void ribbonComboBox_Barcode_TextHeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == true)
                return;
            RibbonData_UpdateBarcodeTextHeightToFontHeight();
            RibbonData_BarcodeData_ChangeCommitted(sender, e);
        }

        private void ribbonComboBox_Barcode_BearerBars_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == true)
                return;

            BarcodeElementModel activeElement = GetCurrentMessageEditor().GetActiveElement() as BarcodeElementModel;
            if (activeElement != null && ribbonComboBox_Barcode_Symbology.SelectedItem != null)
            {
                BarcodeSymbologyEnum currentBarcodeSymbology = (BarcodeSymbologyEnum)ribbonComboBox_Barcode_Symbology.SelectedItem.Tag;
                BarcodeSetting currentBarcodeSetting = BarcodeElementModel.GetBarcodeSetting(currentBarcodeSymbology);

                _ribbonDataInUpdating = true;
                RibbonData_UpdateBarcodeBearerBarMultiplierList(currentBarcodeSetting, -1, activeElement);
                _ribbonDataInUpdating = false;
                RibbonData_BarcodeData_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Checks the typed height against the symbology's minimum, rebuilds the height-dependent
        /// lists and applies the barcode.
        /// </summary>
        private void ribbonComboBox_Barcode_Height_ChangeCommitted(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == true)
                return;
            BarcodeElementModel activeElement = GetCurrentMessageEditor().GetActiveElement() as BarcodeElementModel;
            if (activeElement != null)
            {
                BarcodeSymbologyEnum currentBarcodeSymbology = (BarcodeSymbologyEnum)ribbonComboBox_Barcode_Symbology.SelectedItem.Tag;
                BarcodeSetting currentBarcodeSetting = BarcodeElementModel.GetBarcodeSetting(currentBarcodeSymbology);

                _ribbonDataInUpdating = true;
                int newBarcodeHeight = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Barcode_Height, 0);

                // Only when MaxHeight is not -1 and the height is below MinHeight: shows an error
                // and puts the element's stored height back into the box.
                if (currentBarcodeSetting.MaxHeight != -1 &&
                    newBarcodeHeight < currentBarcodeSetting.MinHeight)
                {
                    GeneralUtility.ShowError(this, "Invalid height.");
                    ribbonComboBox_Barcode_Height.Text = activeElement.BarcodeHeight.ToString();
                }

                RibbonData_UpdateBarcodeTextPositionList(currentBarcodeSetting, -2);
                RibbonData_UpdateBarcodeTextHeightList(currentBarcodeSetting, 0, activeElement);
                RibbonData_UpdateBarcodeBearerBarMultiplierList(currentBarcodeSetting, -1, activeElement);
                // Flag is cleared only after all three lists are rebuilt, so none of their change
                // handlers run in the meantime.
                _ribbonDataInUpdating = false;

                RibbonData_BarcodeData_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// A new narrow bar width rebuilds the bearer bar multiplier and spread factor lists and
        /// resets Code128 scaling to 0 before the barcode is applied.
        /// </summary>
        private void ribbonComboBox_Barcode_NarrowBar_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == true)
                return;

            BarcodeElementModel activeElement = GetCurrentMessageEditor().GetActiveElement() as BarcodeElementModel;
            if (activeElement != null)
            {
                BarcodeSymbologyEnum currentBarcodeSymbology = (BarcodeSymbologyEnum)ribbonComboBox_Barcode_Symbology.SelectedItem.Tag;
                BarcodeSetting currentBarcodeSetting = BarcodeElementModel.GetBarcodeSetting(currentBarcodeSymbology);

                _ribbonDataInUpdating = true;
                RibbonData_UpdateBarcodeBearerBarMultiplierList(currentBarcodeSetting, -1, activeElement);
                RibbonData_UpdateBarcodeSpreadFactorList(currentBarcodeSetting, -1);
                _ribbonDataInUpdating = false;
                // Set after the flag is cleared, so this assignment is not hidden from other
                // handlers.
                ribbonNumericBox_Barcode_Code128_Scaling.Value = 0;
                RibbonData_BarcodeData_ChangeCommitted(sender, e);
            }
        }

        private void ribbonCheckBox_Barcode_Code128_SuppressCodeC_CheckedChanged(object sender, EventArgs e)
        {
            RibbonData_BarcodeData_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// A new GS1-128 format is handled like a symbology change, reloading that symbology's
        /// defaults.
        /// </summary>
        private void ribbonComboBox_Barcode_GS1128_Format_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._ribbonDataInUpdating == true)
                return;
            ribbonComboBox_Barcode_Symbology_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Makes the PDF417 row spinner jump between 0 and 3 in both directions, so 1 and 2 are
        /// skipped; Handled stops the normal single step.
        /// </summary>
        private void ribbonNumericBox_Barcode_PDF417_Rows_SpinButtonClick(object sender, SpinButtonClickEventArgs e)
        {
            if (_ribbonDataInUpdating == true)
                return;
            if (ribbonNumericBox_Barcode_PDF417_Rows.Value == 0 && e.Delta > 0)
            {
                ribbonNumericBox_Barcode_PDF417_Rows.Value = 3;
                e.Handled = true;
            }
            else if (ribbonNumericBox_Barcode_PDF417_Rows.Value == 3 && e.Delta < 0)
            {
                ribbonNumericBox_Barcode_PDF417_Rows.Value = 0;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Limits the segment index to count - 1, so indices start at 0: a count of 4 allows 0 to
        /// 3.
        /// </summary>
        private void ribbonNumericBox_Barcode_PDF417_SegmentCount_ValueChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == true)
                return;

            BarcodeElementModel activeElement = GetCurrentMessageEditor().GetActiveElement() as BarcodeElementModel;
            if (activeElement != null)
            {
                this.ribbonNumericBox_Barcode_PDF417_SegmentIndex.Maximum = ribbonNumericBox_Barcode_PDF417_SegmentCount.Value - 1;
                RibbonData_BarcodeData_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Turning mirroring on requires a confirmation. On a No answer the box is unchecked under
        /// the flag, so this handler does not run again, and nothing is applied.
        /// </summary>
        private void ribbonCheckBox_Barcode_DataMatrix_Mirror_CheckedChanged(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == false)
            {
                if (ribbonCheckBox_Barcode_DataMatrix_Mirror.Checked == true)
                {
                    if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("ORION_WARNING_DATAMATRIX_MIRROR"), true) == false)
                    {
                        _ribbonDataInUpdating = true;
                        ribbonCheckBox_Barcode_DataMatrix_Mirror.Checked = false;
                        _ribbonDataInUpdating = false;
                        return;
                    }
                }
                RibbonData_BarcodeData_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Shared end point of the barcode handlers: reads all barcode settings from the ribbon
        /// into the active barcode, then shows any rendering error. It does nothing while the flag
        /// is set or when no barcode is active.
        /// </summary>
        private void RibbonData_BarcodeData_ChangeCommitted(object sender, EventArgs e)
        {
            if (_ribbonDataInUpdating == false)
            {
                BarcodeElementModel activeElement = (GetCurrentMessageEditor().GetActiveElement() as BarcodeElementModel);
                if (activeElement != null)
                {
                    RibbonData_GetBarcodeProperty(activeElement);

                    CheckAndShowElementRenderingError(activeElement);
                }
            }
        }

    }
}

/*
 * Provides a modal dialog for editing a text element's data, its horizontal justification and its
 * mask format. EditDataUI takes the element from args[0], copies its data, alignment and mask
 * format into the three working fields, and shows the form. On Load, InitializeUI configures the
 * controls from the element, then SetUIData pushes the fields into them. Edits to the data or mask
 * box re-run the preview and the enable rules, and OK runs GetUIData, which reads the controls
 * back into the fields, validates or repairs them, and closes only on success. GetData then
 * returns the fields as an object array.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System.Text;

namespace NorleRio.Orion.UI
{
    public partial class ElementPropTextDataForm : OrionFormBase, IDataEditorUI
    {
        /// <summary>
        /// The element being edited, set by EditDataUI; InitializeUI, SetUIData, GetTextData and
        /// SetTextData dereference it without a null check, so it must be set before the form
        /// loads.
        /// </summary>
        private TextElementModel _textElement;
        /// <summary>
        /// Working copies seeded by EditDataUI or SetData, written into the controls by SetUIData,
        /// overwritten by GetUIData and returned by GetData.
        /// </summary>
        private ElementAlignmentEnum _alignment;
        private string _data;
        private string _maskFormat;
        /// <summary>
        /// Copied from the element's SupportMultiLine; decides whether the data box is multiline
        /// and whether Enter presses OK.
        /// </summary>
        private bool _enableMultilines = false;
        /// <summary>
        /// True for paragraph text elements, or for multiline elements that are not barcodes; gates
        /// the justification group.
        /// </summary>
        private bool _enableAlignment = false;

        public ElementPropTextDataForm() : base()
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitializeUI must run before SetUIData: it sets dataTextBox.MaxLength, which
        /// SetTextBoxText uses to truncate the data it writes.
        /// </summary>
        private void ElementPropTextFontForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            SetUIData();
        }
        /// <summary>
        /// The OK button has no DialogResult of its own, so the form closes only when GetUIData
        /// accepts the input; otherwise it stays open with focus on the offending control.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }
        private void dataTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateUIStatus();

            // The preview and the ruler of real characters depend on the data as well as the mask,
            // so a data edit re-runs the mask handler.
            maskFormatTextBox_TextChanged(sender, e);
        }

        /// <summary>
        /// Nothing happens when the combo has no selection; otherwise UIFactory inserts the chosen
        /// item into the data box.
        /// </summary>
        private void embedButton_Click(object sender, EventArgs e)
        {
            if (dataToEmbedComboBox.SelectedItem != null)
            {
                EmbedElementItem embededItem = dataToEmbedComboBox.SelectedItem as EmbedElementItem;

                UIFactory.UpdateTextBoxAfterEmbedding(dataTextBox, embededItem);
            }
        }

        /// <summary>
        /// Shared by the left, center and right buttons only. Choosing the justify button unchecks
        /// one of those, which raises this handler with none of the three checked, so the box falls
        /// back to left alignment.
        /// </summary>
        private void textJustifiedRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (leftJustifiedRadioButton.Checked)
                dataTextBox.TextAlign = HorizontalAlignment.Left;
            else if (rightJustifiedRadioButton.Checked)
                dataTextBox.TextAlign = HorizontalAlignment.Right;
            else if (centerJustifiedRadioButton.Checked)
                dataTextBox.TextAlign = HorizontalAlignment.Center;
            else
                dataTextBox.TextAlign = HorizontalAlignment.Left;
        }

        /// <summary>
        /// Runs the same embedded-element checks and repairs as OK, but without first testing for
        /// braces, then reports the mask validation result in a message box instead of closing.
        /// </summary>
        private void maskFormatButton_Click(object sender, EventArgs e)
        {
            string textData = GetTextData();
            //Validate whether the content contains invalid embedded element
            string errorMessage = _textElement.VaidateMaskFormat_MaskFormatElementEmbededError(textData);

            // An embedding error stops the check here, leaving the data unchanged and focus in the
            // data box.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                GeneralUtility.ShowError(this, errorMessage);

                dataTextBox.Focus();
            }
            else
            {
                string newTextData = textData;
                // Both fixers append to this one list, so a single warning names every element
                // either of them changed.
                List<string> errorEmbeddedElementFixed = new List<string>();

                //Fix the recursivelly referenced or not existed embedded element
                newTextData = _textElement.PrintheadData.FixRecursivelyReferencedElement(newTextData, _textElement, errorEmbeddedElementFixed);
                //Fix the invalid embedded element parameters             
                newTextData = _textElement.PrintheadData.FixInvalidEmbeddedElement(newTextData, _textElement, errorEmbeddedElementFixed);

                //Display the message that some embedded element is not valid to be embedded
                if (errorEmbeddedElementFixed.Count > 0)
                {
                    GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_INVALIDEMBED",
                            GeneralUtility.ConcatMultiItems(errorEmbeddedElementFixed, "* ", "\n", true)));
                }

                // Only a changed result is written back; SetTextData raises TextChanged, which
                // refreshes the preview.
                if (newTextData != textData)
                {
                    //Refelect the changed data in UI
                    SetTextData(newTextData);
                }

                //Continue to validate the mask format
                string maskFormat = maskFormatTextBox.Text.Trim();

                // An empty result means the mask passed validation or is blank.
                string generatedWarnings = GenerateMaskFormatWarnings(maskFormat);

                if (string.IsNullOrEmpty(generatedWarnings))
                {
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("ELEMPROP_TEXTDATA_INFO_MASKFORMATOK"));
                }
                else
                {
                    GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("ELEMPROP_TEXTDATA_ERROR_MASKFORMAT", generatedWarnings));
                    maskFormatTextBox.Focus();
                }
            }            
        }

        /// <summary>
        /// Builds a two-line ruler numbering each real character. For "AB" the first line is
        /// "{1}{2}" and the second " A  B ": each character gets a leading space plus placeholder
        /// length minus two trailing spaces, so in a fixed-pitch font it sits under the first digit
        /// of its number. For index 9 the placeholder "{10}" is four wide and gets two trailing
        /// spaces. Empty input gives just "\r\n".
        /// </summary>
        private string FormatRealData(string realData)
        {
            StringBuilder headingContent = new StringBuilder();
            StringBuilder placeholdersContent = new StringBuilder();

            string characterStr;
            for (int charIndex = 0; charIndex < realData.Length; charIndex++)
            {
                characterStr = "{" + (charIndex + 1).ToString() + "}";

                headingContent.Append(characterStr);

                placeholdersContent.Append(' ');
                placeholdersContent.Append(realData[charIndex]);//Addtional space to align with placeholder {n}
                placeholdersContent.Append(new string(' ', characterStr.Length - 2));//-2 space that consumes current character
            }

            return headingContent.ToString() + "\r\n" + placeholdersContent.ToString();
        }

        private void maskFormatTextBox_TextChanged(object sender, EventArgs e)
        {
            string maskFormat = maskFormatTextBox.Text.Trim();
            string textData = GetTextData();

            // The ruler is shown only while a mask is entered.
            originalDataTextBox.Visible = !string.IsNullOrEmpty(maskFormat);

            if (_textElement != null)
            {
                // The mask is applied to the real data, the box text expanded by GetDisplayData,
                // not to the raw text.
                string realData = _textElement.GetDisplayData(textData, ElementDisplayFormatEnum.RealData, null);

                originalDataTextBox.Text = FormatRealData(realData);

                dataPreviewTextBox.Text = _textElement.ApplyMaskFormat(realData, maskFormat);
            }
            else
            {
                dataPreviewTextBox.Text = string.Empty;
            }

            UpdateUIStatus();
        }

        /// <summary>
        /// Only sets or clears the error label; e.Cancel is never set, so focus may leave the box.
        /// OK repeats the same check and blocks there.
        /// </summary>
        private void dataTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string rawText = GetTextData();
            if (_textElement != null)
            {
                string realData = _textElement.GetDisplayData(rawText, ElementDisplayFormatEnum.RealData);

                //Check whether the element contain too many newline charaters
                bool tooManyNewLine = IsTooManyNewLineCharacter(realData);
                if (tooManyNewLine)
                {
                    errorLabel.Text = ThisUtils.GetResourceString("ELEMPROP_TEXTDATA_ERROR_TOOMANYNEWLINES");
                    return;
                }
            }

            errorLabel.Text = string.Empty;
        }

        /// <summary>
        /// Checks the text as it stands before the Enter key is applied; if that already has too
        /// many lines, the keystroke is swallowed and an error shown.
        /// </summary>
        private void dataTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == '\n')
            {
                string rawText = dataTextBox.Text;

                if (IsTooManyNewLineCharacter(rawText))
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("ELEMPROP_TEXTDATA_ERROR_NEWLINE"));
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Returns false for empty text, a null or single-line element, a barcode, or a font height
        /// of zero or less. Otherwise the line count is one more than GeneralUtility.GetTextLines
        /// reports, and only counts above two are tested. With 32 jets and height 12, three lines
        /// give space (32-36)/2 = -2 and pass, while six give (32-72)/5 = -8, whose overlap 8
        /// reaches 12*2/3 = 8, so they fail.
        /// </summary>
        private bool IsTooManyNewLineCharacter(string rawText)
        {
            bool tooManyNewLine = false;

            if (!string.IsNullOrEmpty(rawText))
            {
                //Check the height jet and height
                if (_textElement != null && _textElement.SupportMultiLine)
                {
                    if (!(_textElement is BarcodeElementModel))
                    {
                        int elementHeight = _textElement.FontData.Height;

                        if (elementHeight > 0)
                        {
                            string realData = _textElement.GetDisplayData(rawText, ElementDisplayFormatEnum.RealData);

                            // Integer division truncates toward zero in the space formula below,
                            // so the overlap is rounded down.
                            int lines = GeneralUtility.GetTextLines(realData) + 1;                            

                            if (lines > 2)
                            {
                                //The jets are starting from 0 to Jets - 1
                                int jets = _textElement.PrintheadData.Jets;

                                //The text lines = (Jets - textElement.Top - textElement.Height + space * (lines - 1)) / textElement.Height
                                //Here the textElement.Top = 0
                                int space = (jets - lines * elementHeight) / (lines - 1);

                                //The overlap between two lines must stay below 2/3 of the line height
                                if (space < 0 && -space >= elementHeight * 2 / 3)
                                {
                                    tooManyNewLine = true;
                                }
                            }
                        }
                    }
                }
            }

            return tooManyNewLine;
        }

        /********************************** UI Initialization and data saving  ***********************************/
        private void InitializeUI()
        {
            // Visibility needs both flags, but Enabled needs only alignment; UpdateUIStatus
            // recomputes Enabled later anyway.
            textJustifyGroupBox.Visible = _enableAlignment && _enableMultilines;
            textJustifyGroupBox.Enabled = _enableAlignment;

            if (!_enableAlignment)
            {
                // Row 3 holds the justification group; it is shrunk to height 10 when alignment is
                // not offered.
                formTableLayoutPanel.RowStyles[3].Height = 10;
            }

            // The height is captured before Multiline changes so that, in single-line mode, the
            // form shrinks by however much the box shrank.
            int oldTextDataTextBoxHeight = dataTextBox.Height;
            dataTextBox.MaxLength = _textElement.MaxTextLength;            
            dataTextBox.Multiline = _enableMultilines;

            if (!_enableMultilines)
            {
                this.Height -= oldTextDataTextBoxHeight - dataTextBox.Height;
                // Enter may press OK only in single-line mode; a multiline box needs Enter for new
                // lines.
                this.AcceptButton = okButton;
            }
            else
            {
                this.AcceptButton = null;
            }

            // The mask format is offered only for non-barcode elements on printers that support
            // the implicit-variable feature. maskFormatLabel.Enabled then serves UpdateUIStatus as
            // the record of this decision.
            bool enableMaskFormat = !(_textElement is BarcodeElementModel)
                                    && _textElement.PrintheadData.Printhead.Printer.IsFeatureSupported(Communication.PrinterFeatureEnum.PrinterImplicitVariable);
            maskFormatLabel.Enabled = enableMaskFormat;
            maskFormatTextBox.Enabled = enableMaskFormat;
            maskFormatButton.Enabled = enableMaskFormat;
            originalDataTextBox.Enabled = enableMaskFormat;
            maskFormatTextBox.MaxLength = Host.Settings.MaxTextDataLength;

            // The combo must be filled before UpdateUIStatus, which enables the embed controls
            // from its item count.
            LoadEmbedDataList();

            UpdateUIStatus();
        }

        /// <summary>
        /// Unfolding the condition: true when the element is Static and not a date-time element,
        /// when its type is UserData, AutoData or DatabaseField, or when it is a paragraph text
        /// element. A null element gives false.
        /// </summary>
        private bool IsMultiLineElementType(TextElementModel textElement)
        {
            bool multilineElementType = false;

            if (textElement != null)
            {
                multilineElementType = !((textElement.ElementType != ElementTypeEnum.Static
                                        || textElement is DatetimeElementModel) &&
                                        (textElement.ElementType != ElementTypeEnum.UserData &&
                                        textElement.ElementType != ElementTypeEnum.AutoData &&
                                        textElement.ElementType != ElementTypeEnum.DatabaseField)) || textElement is ParaTextElementModel;
            }

            return multilineElementType;
        }

        private void UpdateUIStatus()
        {
            bool isMultiLinetextElemnet = IsMultiLineElementType(_textElement);            

            // Justification is also enabled for other types as soon as the box holds more than one
            // line.
            textJustifyGroupBox.Enabled = _enableAlignment && (isMultiLinetextElemnet || dataTextBox.Lines.Length > 1);            

            string textData = dataTextBox.Text;
            bool specialTextData = TextBitmapGenerator.IsSpecialText(textData);
            // The justify option appears only when the setting allows it, the element is paragraph
            // text, the text is not special per TextBitmapGenerator, and the font is not
            // right-to-left.
            textJustifyRadioButton.Visible = Host.Settings.EnableTextJustify &&
                        _textElement is ParaTextElementModel && !specialTextData && !_textElement.FontData.Font.IsRightToLeft;

            bool enableEmbedElementAction = dataToEmbedComboBox.Items.Count > 0;

            dataToEmbedLabel.Enabled = enableEmbedElementAction;
            dataToEmbedComboBox.Enabled = enableEmbedElementAction;
            embedButton.Enabled = enableEmbedElementAction && dataToEmbedComboBox.SelectedItem != null;

            // The check button needs the mask feature, recorded in the label's Enabled flag, and a
            // mask that is not blank.
            maskFormatButton.Enabled = maskFormatLabel.Enabled && !string.IsNullOrEmpty(maskFormatTextBox.Text.Trim());

        }

        /// <summary>
        /// The resource title serves as a format string filled with the element's Id. Setting the
        /// data box raises its TextChanged before the mask is set, and setting the mask raises the
        /// preview again with both values.
        /// </summary>
        private void SetUIData()
        {
            //Set the title text which element
            this.Text = string.Format(this.Text, _textElement.Id);

            SetTextData(_data);
            SetTextJustification(_alignment);
            maskFormatTextBox.Text = _maskFormat;
        }

        /// <summary>
        /// Each failed check records the control to focus and throws; the catch shows the message
        /// unless it is empty and focuses that control. The fields are assigned before any check,
        /// so a failed attempt still changes what GetData returns.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control errorFocusControl = null;

            try
            {
                _data = GetTextData();
                _alignment = GetTextJustification();
                _maskFormat = maskFormatTextBox.Text.Trim();

                //Validate whether the content contains invalid embedded element
                string errorMessage = _textElement.VaidateMaskFormat_MaskFormatElementEmbededError(_data);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    errorFocusControl = dataTextBox;
                    throw new Exception(errorMessage);
                }

                //Fix the embedded content if contains recursively referenced ones, or nested parentheses
                if (_data.Contains("{") && _data.Contains("}"))
                {
                    string newData = _data;
                    List<string> errorEmbeddedElementFixed = new List<string>();

                    //Fix the recursivelly referenced or not existed embedded element
                    newData = _textElement.PrintheadData.FixRecursivelyReferencedElement(newData, _textElement, errorEmbeddedElementFixed);
                    //Fix the invalid embedded element parameters           
                    newData = _textElement.PrintheadData.FixInvalidEmbeddedElement(newData, _textElement, errorEmbeddedElementFixed);

                    //Display the message that some embedded element is not valid to be embedded
                    if (errorEmbeddedElementFixed.Count > 0)
                    {
                        GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_INVALIDEMBED",
                                GeneralUtility.ConcatMultiItems(errorEmbeddedElementFixed, "* ", "\n", true)));
                    }

                    // The box and _data are kept in step, so the saved data matches what the user
                    // now sees.
                    if (newData != _data)
                    {
                        //Refelect the changed data in UI
                        SetTextData(newData);

                        //Refresh the output cache
                        _data = newData;
                    }
                }

                //Check whether the element contain too many newline charaters
                if (_textElement != null )
                {
                    string realData = _textElement.GetDisplayData(_data, ElementDisplayFormatEnum.RealData, null);
                    if (IsTooManyNewLineCharacter(realData))
                    {
                        errorMessage = ThisUtils.GetResourceString("ELEMPROP_TEXTDATA_ERROR_TOOMANYNEWLINES");

                        errorFocusControl = dataTextBox;
                        throw new Exception(errorMessage);
                    }
                }

                //Validate whether mask format is correct
                string generatedWarnings = GenerateMaskFormatWarnings(_maskFormat);
                // Mask warnings are not fatal: the user may confirm and save anyway. Declining
                // throws an empty message, so no second error box appears after the prompt.
                if (!string.IsNullOrEmpty(generatedWarnings))
                {
                    string prompt = ThisUtils.GetResourceString("ELEMPROP_TEXTDATA_ERROR_MASKFORMAT",generatedWarnings);
                    prompt += "\n\n" + ThisUtils.GetResourceString("ELEMPROP_TEXTDATA_ERROR_MASKFORMATCONFIRM");

                    if (!GeneralUtility.YesToPrompt(this, prompt, true))
                    {
                        errorFocusControl = maskFormatTextBox;
                        throw new Exception(string.Empty);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                //Display error message
                if (displayError && ex.Message != String.Empty)
                {
                    GeneralUtility.ShowError(this, ex.Message);
                }

                //Focus the first matched control
                if (errorFocusControl != null && errorFocusControl.CanFocus)
                {
                    errorFocusControl.Focus();
                }

                return false;
            }
        }

        /// <summary>
        /// Validates the mask against the real data of the current box text. Returns an empty
        /// string for a blank mask or a passing one, and otherwise joins the warnings with "\n".
        /// </summary>
        private string GenerateMaskFormatWarnings(string maskFormat)
        {
            if (!string.IsNullOrEmpty(maskFormat))
            {
                List<string> warnings = new List<string>();

                //The text data before masking
                string textData = GetTextData();
                string realData = _textElement.GetDisplayData(textData, ElementDisplayFormatEnum.RealData, null);

                //Excluding {r},{R},{c},{C},{d:code}, etc.
                if (!_textElement.ValidateMaskFormat(realData, maskFormat, warnings))
                {
                    StringBuilder warningsBuilder = new StringBuilder();
                    foreach (string warning in warnings)
                    {
                        //Separate warnings by new line
                        if (warningsBuilder.Length > 0) warningsBuilder.Append("\n");

                        warningsBuilder.Append(warning);
                    }

                    return warningsBuilder.ToString();
                }
            }

            return string.Empty;
        }

        private void LoadEmbedDataList()
        {
            EmbedElementItem[] embedElements = null;
            if (_textElement != null)
            {
                embedElements = _textElement.PrintheadData.GetEmbedElementList(_textElement, true, true);
            }

            dataToEmbedComboBox.Items.Clear();
            dataToEmbedComboBox.Text = string.Empty;
            dataToEmbedComboBox.Items.AddRange(embedElements);

            if (dataToEmbedComboBox.Items.Count > 0)
            {
                // Preselecting the first item lets the embed button be enabled at once.
                dataToEmbedComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Normalises the box text via GetTextBoxText, then strips trailing "\n" characters unless
        /// the element is a multiline barcode. For example "AB\n\n" becomes "AB", while a multiline
        /// barcode keeps both newlines.
        /// </summary>
        private string GetTextData()
        {           
            string textData = GetTextBoxText(dataTextBox, _textElement.FontData.Font);

            StringBuilder newTextDataBuilder = new StringBuilder(textData);

            if (_textElement != null &&
                (!(_textElement is BarcodeElementModel) || !_textElement.SupportMultiLine))
            {
                while (newTextDataBuilder.Length > 0 && newTextDataBuilder[newTextDataBuilder.Length - 1] == '\n')
                {
                    newTextDataBuilder.Remove(newTextDataBuilder.Length - 1, 1);
                }

            }

            return newTextDataBuilder.ToString();
        }

        /// <summary>
        /// Selects all the text after writing it, and switches the box to right-to-left when either
        /// the font or the text itself is right-to-left.
        /// </summary>
        private void SetTextData(string data)
        {
            SetTextBoxText(dataTextBox, data, _textElement.FontData.Font);
            dataTextBox.SelectAll();

            if (_textElement.GetFont().IsRightToLeft || TextBitmapGenerator.IsRightToLeftText(dataTextBox.Text))
            {
                dataTextBox.RightToLeft = RightToLeft.Yes;
            }
            else
            {
                dataTextBox.RightToLeft = RightToLeft.No;
            }
        }

        /// <summary>
        /// Turns box text into stored form: drops every "\r", turns the barcode newline flag into
        /// "\n", then applies the font's character mapper when one is set.
        /// </summary>
        private static string GetTextBoxText(TextBox textBox, IFont font)
        {
            string text = textBox.Text.Replace("\r", string.Empty);

            text = text.Replace(Host.Settings.BarcodeNewLineFlag, "\n");

            if (font != null && !string.IsNullOrEmpty(font.FontCharMapperId))
            {
                text = FontCharMapperSetting.UpdateTextWithMappedChars(font.FontCharMapperId, text);
            }

            return text;
        }

        /// <summary>
        /// Turns stored text into box form: every newline becomes "\r\n" before truncating to
        /// MaxLength, so "A\nB" with a limit of 3 becomes "A\r\n" and loses the B. Assigns only
        /// when the text differs, so TextChanged fires only on a real change, and returns whether
        /// it assigned.
        /// </summary>
        private static bool SetTextBoxText(TextBox textBox, string text, IFont font)
        {
            StringBuilder textBuilder = new StringBuilder(text);
            textBuilder.Replace("\r", string.Empty).Replace("\n", "\r\n");
            int maxTextLength = textBox.MaxLength;
            if (maxTextLength > 0 && textBuilder.Length > maxTextLength) textBuilder.Remove(maxTextLength, textBuilder.Length - maxTextLength);

            string newText = textBuilder.ToString();
            if (font != null && !string.IsNullOrEmpty(font.FontCharMapperId))
            {
                newText = FontCharMapperSetting.UpdateTextWithMappingChars(font.FontCharMapperId, newText);
            }

            if (textBox.Text != newText)
            {
                textBox.Text = newText;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Falls back to TopLeft when no button is checked and forces TopLeft whenever the group is
        /// disabled, so only Top variants are ever returned.
        /// </summary>
        private ElementAlignmentEnum GetTextJustification()
        {
            ElementAlignmentEnum elementAlignment = ElementAlignmentEnum.TopLeft;

            if (leftJustifiedRadioButton.Checked) elementAlignment = ElementAlignmentEnum.TopLeft;
            else if (centerJustifiedRadioButton.Checked) elementAlignment = ElementAlignmentEnum.TopCenter;
            else if (rightJustifiedRadioButton.Checked) elementAlignment = ElementAlignmentEnum.TopRight;
            else if (textJustifyRadioButton.Checked) elementAlignment = ElementAlignmentEnum.TopJustify;

            if (!textJustifyGroupBox.Enabled)
            {
                elementAlignment = ElementAlignmentEnum.TopLeft;
            }

            if (elementAlignment == ElementAlignmentEnum.TopLeft)
            {
                elementAlignment = ElementAlignmentEnum.TopLeft;
            }

            return elementAlignment;
        }

        /// <summary>
        /// Only the horizontal part of the alignment maps to a button, so a MiddleCenter value
        /// comes back from GetTextJustification as TopCenter. Unknown values select left.
        /// </summary>
        private void SetTextJustification(ElementAlignmentEnum alignemnt)
        {
            if (alignemnt == ElementAlignmentEnum.TopLeft
                    || alignemnt == ElementAlignmentEnum.MiddleLeft
                    || alignemnt == ElementAlignmentEnum.BottomLeft) leftJustifiedRadioButton.Checked = true;
            else if (alignemnt == ElementAlignmentEnum.TopRight
                    || alignemnt == ElementAlignmentEnum.MiddleRight
                    || alignemnt == ElementAlignmentEnum.BottomRight) rightJustifiedRadioButton.Checked = true;
            else if (alignemnt == ElementAlignmentEnum.TopCenter
                    || alignemnt == ElementAlignmentEnum.MiddleCenter
                    || alignemnt == ElementAlignmentEnum.BottomCenter) centerJustifiedRadioButton.Checked = true;
            else if (alignemnt == ElementAlignmentEnum.TopJustify
                    || alignemnt == ElementAlignmentEnum.MiddleJustify
                    || alignemnt == ElementAlignmentEnum.BottomJustify) textJustifyRadioButton.Checked = true;
            else leftJustifiedRadioButton.Checked = true;
        }

        /// <summary>
        /// Accepts an object array of data, alignment and mask format in that order; a shorter
        /// array leaves the later fields unchanged, and a non-array is ignored.
        /// </summary>
        public void SetData(object parms)
        {
            object[] data = parms as object[];

            if (data != null)
            {
                if (data.Length > 0) _data = data[0] as string;
                if (data.Length > 1) _alignment = (ElementAlignmentEnum)data[1];
                if (data.Length > 2) _maskFormat = data[2] as string;
            }
        }

        /// <summary>
        /// Same order as SetData accepts.
        /// </summary>
        public object GetData()
        {
            return new object[] { _data, _alignment, _maskFormat };
        }

        /// <summary>
        /// Adding is not supported; returns false without showing anything.
        /// </summary>
        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            return false;
        }

        /// <summary>
        /// args[0] must be a TextElementModel, since its members are read without a null check.
        /// Returns true only when the dialog closed through OK, after GetUIData has filled the
        /// fields.
        /// </summary>
        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            _textElement = args[0] as TextElementModel;
            _enableMultilines = _textElement.SupportMultiLine;
            _enableAlignment = _textElement is ParaTextElementModel || (_enableMultilines && !(_textElement is BarcodeElementModel));
            _data = _textElement.Data;
            _alignment = _textElement.Alignment;
            _maskFormat = _textElement.MaskFormat;

            //Show the dialog
            DialogResult dialogResult = this.ShowDialog(parent);
            Close();
            return dialogResult == DialogResult.OK;
        }
    }
}

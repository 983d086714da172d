/*
 * Edits a text element's data, alignment and mask format on a property tab, keeping working copies
 * in three fields between the model and the controls. SetDataInternal copies the model into the
 * fields and then into the controls through SetControlData, and GetDataInternal runs the reverse
 * path through GetControlData. Control events go through UpdateUIStatus, UpdatePreviewData and
 * generalUIDataChangedEventHandler, which pushes changes on with UpdateElementProperties.
 * GetTextBoxText and SetTextBoxText convert between the model's "\n" line breaks and the text
 * box's "\r\n" and apply the font's character mapping. Most methods read _textElement, which
 * InitializeDataAndControls sets, so that method has to run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using NorleRio.Orion.Utility;

using NorleRio.Orion.UI;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;


namespace NorleRio.Orion.UIMessageEditor
{
    public partial class ElementPropertyTextDataChildForm : ElementPropertyChildFormBase
    {
        /// <summary>
        /// Working copies of the model values, filled from the model in SetDataInternal or from the
        /// controls in GetControlData.
        /// </summary>
        private string _data = null;
        private ElementAlignmentEnum _alignment = 0;
        private string _maskFormat = null;

		/// <summary>
		/// Holds _element cast to TextElementModel; it is null when _element is any other type.
		/// </summary>
		TextElementModel _textElement = null;
        /// <summary>
        /// Filled only on the first InitializeDataAndControls call, so later calls keep the first
        /// recorded heights and UpdateUIStatus can restore rows it collapsed to 1.
        /// </summary>
        float[] _rowHeights = null;       //used to save layout rowheight
        #region Construct Method

        public ElementPropertyTextDataChildForm()
        {
            InitializeComponent();
        }

        #endregion
        
        #region Event Handler [Control]

        /// <summary>
        /// TextChanged only refreshes status and preview; the model is updated later, when
        /// dataTextBox raises Validated and reaches generalUIDataChangedEventHandler.
        /// </summary>
        private void dataTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateUIStatus();           //need update the status first
            UpdatePreviewData();
        }

        private void alignRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Justify has no TextAlign equivalent, so when it is the checked button the editor box
            // falls back to Left.
            if (alignLeftRadioButton.Checked)
                dataTextBox.TextAlign = HorizontalAlignment.Left;
            else if (alignCenterRadioButton.Checked)
                dataTextBox.TextAlign = HorizontalAlignment.Center;
            else if (alignRightRadioButton.Checked)
                dataTextBox.TextAlign = HorizontalAlignment.Right;
            else
                dataTextBox.TextAlign = HorizontalAlignment.Left;

            // CheckedChanged is raised by the button being cleared as well as by the one being
            // set, so one click runs this handler for each of them.
            generalUIDataChangedEventHandler(sender, e);
        }

        private void embedButton_Click(object sender, EventArgs e)
        {
            // The combo box is filled by LoadEmbedDataList with EmbedElementItem objects, so the
            // cast matches those items.
            if (dataToEmbedComboBox.SelectedItem != null)
            {
                EmbedElementItem elementItem = dataToEmbedComboBox.SelectedItem as EmbedElementItem;

                UIFactory.UpdateTextBoxAfterEmbedding(dataTextBox, elementItem);
            }
        }

        private void maskFormatTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdatePreviewData();
            generalUIDataChangedEventHandler(sender, e);
        }

        /// <summary>
        /// Runs in three stages: the element's mask and embedding check, which stops with focus on
        /// the data box; repair of embedded references in placeholders; then validation of the mask
        /// format against the resolved real data.
        /// </summary>
        private void checkMaskFormatButton_Click(object sender, EventArgs e)
        {
            //first check if the mask format valid
            string data = GetTextData();
            string maskFormatError = _textElement.VaidateMaskFormat_MaskFormatElementEmbededError(data);
            
            if (!string.IsNullOrEmpty(maskFormatError))
            {
                GeneralUtility.ShowError(this, maskFormatError);
                dataTextBox.Focus();
                return;
            }
            
            #region fix embed element

            string newData = data;

            // Only text holding both braces can contain placeholders, so both repair calls are
            // skipped otherwise.
            if (data.Contains("{") && data.Contains("}"))       //has placeholder need embed element
            {
                List<string> invalidEmbeddedIDs = new List<string>();
                // Both repairs append to the same invalidEmbeddedIDs list, and the second one
                // works on the output of the first.
                newData = _textElement.PrintheadData.FixRecursivelyReferencedElement(newData, _textElement, invalidEmbeddedIDs);

                newData = _textElement.PrintheadData.FixInvalidEmbeddedElement(newData, _textElement, invalidEmbeddedIDs);

                if (invalidEmbeddedIDs.Count > 0)
                {
                    GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_INVALIDEMBED", GeneralUtility.ConcatMultiItems(invalidEmbeddedIDs, "* ", "\n", true)));
                }
                
                // SetTextData raises TextChanged on dataTextBox, which refreshes status and
                // preview with the repaired text.
                if (newData != data)
                {
                    SetTextData(newData);                   //need show the user
                }
            }
            #endregion

            // An empty mask yields no warnings and so shows the OK message.
            string maskFormat = maskFormatTextBox.Text.Trim();
            string warnings = GenerateMaskFormatWarnings(maskFormat);
            
            if (string.IsNullOrEmpty(warnings))
            {
                GeneralUtility.ShowInformation(this, UIFactory.GetResourceString("ELEMPROP_TEXTDATA_INFO_MASKFORMATOK"));
            }
            else
            {
                GeneralUtility.ShowWarning(this, UIFactory.GetResourceString("ELEMPROP_TEXTDATA_ERROR_MASKFORMAT", warnings));
                maskFormatTextBox.Focus();
            }
        }

        /// <summary>
        /// Every control change that should reach the model comes through here.
        /// </summary>
        private void generalUIDataChangedEventHandler(object sender, EventArgs e)
        {
            UpdateElementProperties();
        }

        #endregion

        #region overrides

        /// <summary>
        /// Order is model, then fields, then controls.
        /// </summary>
        protected override void SetDataInternal()
        {
            _data = _textElement.Data;
            _alignment = _textElement.Alignment;
            _maskFormat = _textElement.MaskFormat;
            SetControlData();
        }

        /// <summary>
        /// Order is controls, then fields, then model, the reverse of SetDataInternal.
        /// </summary>
        protected override void GetDataInternal()
        {
            GetControlData();
            _textElement.Data = _data;
            _textElement.Alignment = _alignment;
            _textElement.MaskFormat = _maskFormat;
        }

        protected override void InitializeDataAndControls()
        {
            _textElement = _element as TextElementModel;
            int i;
            // Recorded before the paragraph branch below shrinks any rows, so the first call saves
            // the designer heights.
            if (_rowHeights == null)
            {
                _rowHeights = new float[mainTableLayoutPanel.RowStyles.Count];
                for (i = 0; i < _rowHeights.Length; i++)
                {
                    _rowHeights[i] = mainTableLayoutPanel.RowStyles[i].Height;
                }
            }
            // Reloaded on every initialization; the previous selection is kept when its element is
            // still in the list.
            LoadEmbedDataList(_textElement, dataToEmbedComboBox);

            #region paragraph text

            // Paragraph text shows the Justify option, hides the mask and preview controls, wraps
            // words and collapses every row after row 0, leaving only the data box and alignment
            // panel.
            if (_textElement is ParaTextElementModel)
            {
                alignJustifyRadioButton.Visible = true;
                maskFormatLabel.Visible = previewLabel.Visible = checkMaskFormatButton.Visible =
                    maskFormatTextBox.Visible = dataPreviewTextBox.Visible = false;

                dataTextBox.WordWrap = true;
                for (i = 1; i < mainTableLayoutPanel.RowStyles.Count; i++)
                {
                    mainTableLayoutPanel.RowStyles[i].Height = 1f;
                }
            }
            else
            {
                alignJustifyRadioButton.Visible = false;

                dataTextBox.WordWrap = false;
            }
            #endregion

            #region printer feature check

            // The mask controls are enabled only when the printer supports ElementPreset;
            // UpdateUIStatus bases the check button on maskFormatLabel.Enabled, so this setting
            // carries over.
            bool printerSupported = _textElement.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.ElementPreset);
            
            maskFormatLabel.Enabled = printerSupported;
            maskFormatTextBox.Enabled = printerSupported;
            checkMaskFormatButton.Enabled = printerSupported;
            originalDataTextBox.Enabled = printerSupported;
            
            #endregion

            maskFormatTextBox.MaxLength = Host.Settings.MaxTextDataLength;
            // The read-only preview boxes take the form's background.
            dataPreviewTextBox.BackColor = this.BackColor;
            originalDataTextBox.BackColor = this.BackColor;
        }

        /// <summary>
        /// Empty data raises an exception and points errorCtrl at the embed combo box. A mask error
        /// raises an exception and points errorCtrl at the data text box.
        /// </summary>
        protected override void ValidateUIDataInternal(bool promptError, ref Control errorCtrl)
        {
            #region validation of empty
            // Whitespace-only data counts as empty.
            if (string.IsNullOrEmpty(dataTextBox.Text.Trim()))
            {
                errorCtrl = dataToEmbedComboBox;
                throw new Exception(string.Format("data ..."));
            }
			#endregion

            #region mask format validation
            // Same element check as the check button; its message becomes the exception text.
            string data = GetTextData();
            string maskFormatError = _textElement.VaidateMaskFormat_MaskFormatElementEmbededError(data);
            
            if (!string.IsNullOrEmpty(maskFormatError))
            {
                errorCtrl = dataTextBox;
                throw new Exception(maskFormatError);
            }
            #endregion

            #region fix embed element
            // Same repair as in checkMaskFormatButton_Click; the invalid-ID warning is shown
            // whatever promptError is.
            if (data.Contains("{") && data.Contains("}"))       //has placeholder need embed element
            {
                string newData = data;

                List<string> invalidEmbeddedIDs = new List<string>();
                newData = _textElement.PrintheadData.FixRecursivelyReferencedElement(newData, _textElement, invalidEmbeddedIDs);

                newData = _textElement.PrintheadData.FixInvalidEmbeddedElement(newData, _textElement, invalidEmbeddedIDs);

                if (invalidEmbeddedIDs.Count > 0)
                {
                    GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_INVALIDEMBED", GeneralUtility.ConcatMultiItems(invalidEmbeddedIDs, "* ", "\n", true)));
                }

                if (newData != data)
                {
                    SetTextData(newData);
                }
            }
            #endregion
        }

        /// <summary>
        /// Validate if the element is mutli line type
        /// </summary>
        /// <param name="textElement"></param>
        private bool IsMultiLineElementType(TextElementModel textElement)
        {
            bool ret = false;

            if (textElement != null)
            {
                // True for barcode elements other than DatetimeElementModel, for Static, Variable
                // and UserData types, and for paragraph text; a null element gives false.
                ret = (textElement is BarcodeElementModel && !(textElement is DatetimeElementModel)) ||
                    textElement.ElementType == ElementTypeEnum.Static ||
                    textElement.ElementType == ElementTypeEnum.Variable ||
                     textElement.ElementType == ElementTypeEnum.UserData || textElement is ParaTextElementModel;
            }

            return ret;
        }

        /// <summary>
        /// Update UI status, like visibility. It always be triggered when data changed.
        /// </summary>
        protected override void UpdateUIStatus()
        {
            bool isParaTextElement = _textElement is ParaTextElementModel;
            // DatetimeElementModel counts as non-barcode here, so it keeps the embed and mask
            // controls.
            bool isBarElement = _textElement is BarcodeElementModel && (!(_textElement is DatetimeElementModel));
           
            bool multiLines = IsMultiLineElementType(_textElement);
            
            // A single-line type still gets the alignment panel once its text spans lines; for
            // example "A\r\nB" gives Lines.Length 2.
            alignTableLayoutPanel.Enabled = multiLines || dataTextBox.Lines.Length > 1;

            // The embed controls are shown for non-paragraph, non-barcode elements and disabled
            // when the embed list is empty.
            dataToEmbedLabel.Visible = dataToEmbedComboBox.Visible = embedButton.Visible =
                (!isParaTextElement) && (!isBarElement);

            dataToEmbedLabel.Enabled = dataToEmbedComboBox.Enabled = embedButton.Enabled =
                (!isParaTextElement) && (!isBarElement) && dataToEmbedComboBox.Items.Count > 0;

            maskFormatLabel.Visible = maskFormatTextBox.Visible = checkMaskFormatButton.Visible =
                previewLabel.Visible = dataPreviewTextBox.Visible = (!isParaTextElement) && (!isBarElement);

            // Skipped until the heights are recorded; rows after the first collapse to 1 for
            // paragraph and barcode elements and otherwise get their saved heights back.
            if (_rowHeights != null)
            {
                for (int i = 1; i < _rowHeights.Length; i++)
                {
                    if (isParaTextElement || isBarElement)
                        mainTableLayoutPanel.RowStyles[i].Height = 1f;
                    else
                        mainTableLayoutPanel.RowStyles[i].Height = _rowHeights[i];
                }
            }

            // Must follow the Enabled update above: the checked button is highlighted, and every
            // button turns light gray while the panel is disabled.
            UpdateRadioButtonColor(alignLeftRadioButton);
            UpdateRadioButtonColor(alignCenterRadioButton);
            UpdateRadioButtonColor(alignRightRadioButton);
            UpdateRadioButtonColor(alignJustifyRadioButton);

            // Needs the printer-support flag kept on maskFormatLabel and a non-blank mask.
            checkMaskFormatButton.Enabled = maskFormatLabel.Enabled && (!string.IsNullOrEmpty(maskFormatTextBox.Text.Trim()));
        }

        #endregion

        #region general method

        protected void GetControlData()
        {
            // Unlike GetTextData's result, the mask is stored untrimmed.
            _data = GetTextData();
            _alignment = GetTextJustification();
            _maskFormat = maskFormatTextBox.Text;
        }

        protected void SetControlData()
        {
            BeginSettingData();
            SetTextData(_data);
            // With HideSelection set to false in the designer, the full selection stays visible
            // when the box loses focus.
            dataTextBox.SelectAll();

            SetTextJustfication(_alignment);
            maskFormatTextBox.Text = _maskFormat;


            ElementTypeEnum elementType = _element.ElementType;
         
            bool showThisTab = true;

            // The tab is disabled for auto-data and database-field elements, and for barcode
            // elements that are not TextElementModel.
            if (elementType == ElementTypeEnum.AutoData ||
                elementType == ElementTypeEnum.DatabaseField)
            {
                showThisTab = false;

            }
            else if (_element is BarcodeElementModel)
            {
                if (!(_element is TextElementModel))
                    showThisTab = false;
            }
			// Enables or disables this tab from the element type on every SetControlData call.
			_containerForm.EnableTab(this.GetType(), showThisTab);
            EndSettingData();
        }

        /// <summary>
        /// Update the data preview area for current text data
        /// </summary>
        private void UpdatePreviewData()
        {
            string maskFormat = maskFormatTextBox.Text.Trim();
            string data = GetTextData();

            // The numbered original-data row appears only while a mask is entered.
            originalDataTextBox.Visible = !string.IsNullOrEmpty(maskFormat);

            if (_textElement != null)
            {
                // The original box shows the real data under numbered slots from FormatRealData,
                // and the preview shows the same data with the mask applied.
                string realData = _textElement.GetDisplayData(data, ElementDisplayFormatEnum.RealData, null);
                originalDataTextBox.Text = FormatRealData(realData);
                dataPreviewTextBox.Text = _textElement.ApplyMaskFormat(realData, maskFormat);
            }
            else
            {
                dataPreviewTextBox.Text = string.Empty;
            }
        }

        private void UpdateRadioButtonColor(RadioButton radioButton)
        {
            if (alignTableLayoutPanel.Enabled)
                radioButton.BackColor = radioButton.Checked ? SystemColors.Highlight : this.BackColor;
            else
                radioButton.BackColor = Color.LightGray;
        }

        /// <summary>
        /// Returns an empty string when the mask is empty or valid; otherwise it returns the
        /// validation messages joined with "\n".
        /// </summary>
        private string GenerateMaskFormatWarnings(string maskFormat)
        {
            if (!string.IsNullOrEmpty(maskFormat))
            {
                List<string> errorMessages = new List<string>();

                string data = GetTextData();
                string realData = _textElement.GetDisplayData(data, ElementDisplayFormatEnum.RealData, null);

                if (!_textElement.ValidateMaskFormat(realData, maskFormat, errorMessages))
                {
                    StringBuilder errors = new StringBuilder();

                    foreach (string s in errorMessages)
                    {
                        if (errors.Length > 0) errors.Append("\n");
                        errors.Append(s);
                    }
                    return errors.ToString();
                }
            }

            return string.Empty;
        }

        private static void LoadEmbedDataList(ElementModel element, ComboBox comboBox)
        {
            // The selection is read before Clear and matched later by Element reference, because
            // the reloaded items are new objects.
            EmbedElementItem selectedItem = comboBox.SelectedItem as EmbedElementItem;
            comboBox.Items.Clear();
            comboBox.Text = string.Empty;

            if (element != null)
            {
                EmbedElementItem[] items = element.PrintheadData.GetEmbedElementList(element, false, true);
                comboBox.Items.AddRange(items);

                if (selectedItem != null)
                {
                    foreach (EmbedElementItem item in comboBox.Items)
                    {
                        if (item.Element == selectedItem.Element)
                        {
                            comboBox.SelectedItem = item;
                            break;
                        }
                    }
                }
            }

            // Falls back to the first item; with an empty list nothing is selected.
            if (comboBox.SelectedItem == null && comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }
        #region text data handle
        private string GetTextData()
        {
            // For example, static text "AB\r\n\r\n" becomes "AB\n\n" and then "AB"; only
            // multi-line barcode elements keep their trailing "\n" characters.
            string text = GetTextBoxText(dataTextBox, _textElement.FontData.Font);
        
            StringBuilder builder = new StringBuilder(text);
            if (_textElement != null && !(_textElement is BarcodeElementModel && _textElement.SupportMultiLine))
            {
                // Remove all return at end if it is not multiline
                while (builder.Length > 0 && builder[builder.Length - 1] == '\n') builder.Remove(builder.Length - 1, 1);
            }
            return builder.ToString();
        }

        private void SetTextData(string data)
        {
            // The stored text is expanded to "\r\n" line breaks and may be cut to the box's
            // MaxLength.
            SetTextBoxText(dataTextBox, data, _textElement.FontData.Font);

            // The text box is set to right to left when the font is right to left
            // or the content of the text is right to left
            if (_textElement.GetFont().IsRightToLeft == true || TextBitmapGenerator.IsRightToLeftText(dataTextBox.Text))
            {
                dataTextBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            }
            else
            {
                dataTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            }
        }

        private static string GetTextBoxText(TextBox textBox, IFont font)
        {
            // The "\r" characters are stripped first so that "\r\n" breaks and the barcode newline
            // flag both end up as "\n".
            string text = textBox.Text.Replace("\r", string.Empty);

            text = text.Replace(Host.Settings.BarcodeNewLineFlag, "\n");
            if (font != null && !String.IsNullOrEmpty(font.FontCharMapperId))
            {
                text = FontCharMapperSetting.UpdateTextWithMappedChars(font.FontCharMapperId, text);
            }

            return text;
        }
        
        /// <summary>
        /// Returns true only when the box text was changed.
        /// </summary>
        private static bool SetTextBoxText(TextBox textBox, string text, IFont font)
        {
            //TextBox in windows uses \r\n as new line.
            //So we the may received data is using "\n", just treat it as "\r\n"
            StringBuilder tmpSb = new StringBuilder(text);
            tmpSb.Replace("\r", string.Empty);
            tmpSb.Replace("\n", "\r\n");

            //check the maximum width
            int maxLength = textBox.MaxLength;
            // Truncation counts the expanded text, so with MaxLength 5, "ab\ncd" becomes
            // "ab\r\ncd" and then "ab\r\nc"; MaxLength 0 means no limit here.
            if (maxLength > 0 && tmpSb.Length > maxLength)
                tmpSb.Remove(maxLength, (tmpSb.Length - maxLength));

            string dataText = tmpSb.ToString();
            if (font != null && !string.IsNullOrEmpty(font.FontCharMapperId))
            {
                // Uses a different FontCharMapperSetting method from the one GetTextBoxText calls.
                dataText = FontCharMapperSetting.UpdateTextWithMappingChars(font.FontCharMapperId, dataText);
            }

            if (textBox.Text != dataText)
            {
                textBox.Text = dataText;
                return true;
            }

            return false;
        }
        #endregion text data handle

        #region TextJustification method
        private ElementAlignmentEnum GetTextJustification()
        {
            // Only Top alignments are produced, so a loaded MiddleRight is saved back as TopRight;
            // with no button checked the result is TopLeft.
            ElementAlignmentEnum ret = ElementAlignmentEnum.TopLeft;
            if (alignLeftRadioButton.Checked)
                ret = ElementAlignmentEnum.TopLeft;
            else if (alignCenterRadioButton.Checked)
                ret = ElementAlignmentEnum.TopCenter;
            else if (alignRightRadioButton.Checked)
                ret = ElementAlignmentEnum.TopRight;
            else if (alignJustifyRadioButton.Checked)
                ret = ElementAlignmentEnum.TopJustify;

            if (ret == ElementAlignmentEnum.TopLeft)
            {
                ret = ElementAlignmentEnum.TopLeft;		//left is the default justfication
            }

            return ret;
        }

        private void SetTextJustfication(ElementAlignmentEnum alignemnt)
        {
            // The vertical part of the alignment is ignored and only the horizontal part picks a
            // button; unknown values select Left.
            if (alignemnt == ElementAlignmentEnum.TopLeft ||
                alignemnt == ElementAlignmentEnum.MiddleLeft ||
                alignemnt == ElementAlignmentEnum.BottomLeft)
            {
                alignLeftRadioButton.Checked = true;
            }
            else if (alignemnt == ElementAlignmentEnum.TopRight ||
                alignemnt == ElementAlignmentEnum.MiddleRight ||
                alignemnt == ElementAlignmentEnum.BottomRight)
            {
                alignRightRadioButton.Checked = true;
            }
            else if (alignemnt == ElementAlignmentEnum.TopCenter ||
                alignemnt == ElementAlignmentEnum.MiddleCenter ||
                alignemnt == ElementAlignmentEnum.BottomCenter)
            {
                alignCenterRadioButton.Checked = true;
            }
            else if (alignemnt == ElementAlignmentEnum.TopJustify ||
                alignemnt == ElementAlignmentEnum.MiddleJustify ||
                alignemnt == ElementAlignmentEnum.BottomJustify)
            {
                alignJustifyRadioButton.Checked = true;
            }
            else
            {
                alignLeftRadioButton.Checked = true;        // Set left as default
            }
        }
        #endregion TextJustification method

        /// <summary>
        /// Builds two lines: numbered slots, then each character padded to its slot's width; "AB"
        /// gives "{1}{2}" over " A  B ", and slot "{10}" pads its character with two trailing
        /// spaces; empty data gives just "\r\n".
        /// </summary>
        private string FormatRealData(string realData)
        {
            StringBuilder mask = new StringBuilder();
            StringBuilder datas = new StringBuilder();

            for (int i = 0; i < realData.Length; i++)
            {
                string item = "{" + (i + 1).ToString() + "}";
                mask.Append(item);
                datas.Append(' ');
                datas.Append(realData[i]);
                datas.Append(new string(' ', item.Length - 2));
            }

            return mask.ToString() + "\r\n" + datas.ToString();
        }

        #endregion
    }
}

/*
 * Fills the ribbon's element-property controls from the element that is active in the current
 * message editor, and writes the dynamic-data controls back to that element.
 * RibbonData_SetElementProperty is the entry point. It rebuilds the font list and shows or hides
 * the groups that fit the element's kind. It then calls the dynamic-data, position/rotation and
 * type-specific setters, with _ribbonDataInUpdating raised throughout.
 * RibbonData_UpdateDynamicDataInputField sizes and fills the auto, user and database inputs from
 * the three toggle buttons, and RibbonData_GetElementProperty_DynaData_Core reads those same
 * controls back, clearing the fields of the other data kinds. Font buttons and the last printhead
 * and TrueType state are kept in fields across calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using Neodynamic.WinControls.BarcodeProfessional;

using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Properties;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using IPAddressControlLib;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        /// <summary>
        /// Appends the TrueType font buttons to the font combo box. The button list is built once
        /// from FontManager on the first call, and the same button objects are re-added after every
        /// clear of the combo box.
        /// </summary>
        private void RibbonData_AddTrueTypeFontItems()
		{
			RibbonButton ribbonBtn;

			if (_trueTypeFontList == null)
			{
				_trueTypeFontList = new List<RibbonButton>();
				// One image is loaded once and shared by every TrueType button.
				Image TFImage = ThisUtils.GetResourceImage("TrueTypeFont");
				List<TrueTypeFont> TrueTypeFontList = FontManager.GetInstance().GetTrueTypeFontList();
				for (int i = 0; i < TrueTypeFontList.Count; i++)
				{
					// GetName(0) asks the FontFamily for its name in the neutral language.
					ribbonBtn = new RibbonButton(TrueTypeFontList[i].Family.GetName(0));
					// The TrueTypeFont is kept in Tag so the font can be recovered from the
					// selected button.
					ribbonBtn.Tag = TrueTypeFontList[i];
					ribbonBtn.SmallImage = TFImage;
					_trueTypeFontList.Add(ribbonBtn);
				}
			}

			foreach (var fontButton in _trueTypeFontList)
			{
				ribbonComboBox_Font.Items.Add(fontButton);
			}

		}

		/// <summary>
		/// Rebuilds the font combo box for a text element's printhead. It lists the bitmap fonts
		/// first and then, if allowed, the TrueType fonts. A null element or one without
		/// PrintheadData leaves the list as it is.
		/// </summary>
		private void RibbonData_UpdateFontList(TextElementModel textElement)
		{
			if (textElement == null || textElement.PrintheadData == null)
				return;

			bool nativeDynamicFontOnly = textElement.PrintheadData.Printhead.Printer.PrinterType.NativeDynamicFontOnly;
			bool fixedWidthDynamicFontOnly = textElement.PrintheadData.Printhead.Printer.PrinterType.FixedWidthDynamicFontOnly;
			// The rebuild is skipped only when the printhead and the element's TrueType support
			// match the previous call. If the printer type restricts dynamic fonts to native or
			// fixed-width fonts, the list is rebuilt every time.
			if (_lastSelectedPrinthead != null && _lastSelectedPrinthead == textElement.PrintheadData.Printhead && _lastSupportedTrueTypeFont == textElement.SupportTrueTypeFont && !nativeDynamicFontOnly && !fixedWidthDynamicFontOnly)
				return;

			// The text is cleared too, so no stale font name stays shown after the items are
			// removed.
			ribbonComboBox_Font.Items.Clear();
			ribbonComboBox_Font.Text = string.Empty;

			List<IFont> supportedFonts = textElement.PrintheadData.GetSupportedBitmapFontList(textElement);
			FontManager.SortFontList(supportedFonts);

			// Walks the sorted list from the end and inserts each font at index 0, so the combo
			// box ends in sorted order. A font whose face name and type match an item already
			// added is skipped. Example: for sorted [Arial, Arial, Courier] with equal face and
			// type, i=2 gives [Courier], i=1 gives [Arial, Courier], and i=0 is skipped.
			for (int i = supportedFonts.Count - 1; i >= 0; --i)
			{
				bool added = true;
				for (int j = 0; j < ribbonComboBox_Font.Items.Count; ++j)
				{
					RibbonButton ribbonBtn = ribbonComboBox_Font.Items[j] as RibbonButton;
					// The combo box was just cleared, so every item here was added by this loop
					// and carries an IFont tag.
					IFont font = ribbonBtn.Tag as IFont;
					if (font.FontFaceName == supportedFonts[i].FontFaceName && font.FontType == supportedFonts[i].FontType)
					{
						added = false;
						break;
					}
				}

				if (added)
				{
					RibbonButton ribbonBtn = new RibbonButton(supportedFonts[i].FontFaceName);
					ribbonBtn.Tag = supportedFonts[i];
					ribbonComboBox_Font.Items.Insert(0, ribbonBtn);
				}
				
			}

            // TrueType fonts are added after the bitmap fonts only when both the printer
            // configuration and the element support them.
            if (textElement.PrintheadData.Printhead.Printer.Configuration.SupportTrueTypeFont
                && textElement.SupportTrueTypeFont)
            {
                RibbonData_AddTrueTypeFontItems();
            }
			
			// Remembered for the skip test at the top of the next call.
			_lastSelectedPrinthead = textElement.PrintheadData.Printhead;
			_lastSupportedTrueTypeFont = textElement.SupportTrueTypeFont;
		}

        /// <summary>
        /// Fills the external-verification combo box once, tagging each button with its enum key,
        /// and selects the first entry. Later calls do nothing while items exist.
        /// </summary>
        private void RibbonData_Element_InitExternalVerificationList()
        {
            if (ribbonComboBox_Element_ExternalVerification.Items.Count == 0)
            {
                RibbonButton ribbonBtn;
                foreach (KeyValuePair<ElementModel.ExternalVerificationEnum, string> enumItem in ElementModel.GetExternalVerificationList())
                {
                    ribbonBtn = new RibbonButton(enumItem.Value);
                    ribbonBtn.Tag = enumItem.Key;
                    ribbonComboBox_Element_ExternalVerification.Items.Add(ribbonBtn);
                }
                ribbonComboBox_Element_ExternalVerification.SelectedIndex = 0;
            }
        }

		/// <summary>
		/// Shows the element's properties only when it is the active element of the current
		/// editor's selected view. An element without PrintheadData is still recorded in
		/// _ribbonDataElement, but the controls are left untouched.
		/// </summary>
		private void RibbonData_SetElementProperty(ElementModel element)
		{
			if (element == null)
				return;

			MessageEditorForm messageEditor = GetCurrentMessageEditor();
			if (messageEditor == null || messageEditor.SelectedView == null || messageEditor.GetActiveElement() != element)
				return;
			_ribbonDataElement = element;

			MessageModel.PrintheadData printheadData = element.PrintheadData;
			if (printheadData != null)
			{
				// Raised for the whole refresh and lowered at the end.
				// RibbonData_UpdateDynamicDataInputField saves and restores this flag rather than
				// clearing it.
				_ribbonDataInUpdating = true;

				TextElementModel textElement = element as TextElementModel;
				BarcodeElementModel barcodeElement = element as BarcodeElementModel;

				if (textElement != null)	// it is a text or bitmap font element
				{
					RibbonData_UpdateFontList(textElement);
				}

				RibbonData_UpdateDynamicDataGroupStatus(element);	// Text/Font data tab

				ribbonTextBox_Data_Text.TextBox.Multiline = textElement != null && textElement.SupportMultiLine;
				// A MaxTextLength of zero or less leaves the previous MaxLength in place.
				if (textElement != null && textElement.MaxTextLength > 0)
				{
					ribbonTextBox_Data_Text.TextBox.MaxLength = textElement.MaxTextLength;
				}

				// The new-line button needs a multi-line text element that is either a barcode or
				// on a printhead with more than 7 jets.
				ribbonButton_Data_NewLine.Visible = (textElement != null && textElement.SupportMultiLine && (barcodeElement != null || printheadData.Jets > 7));
				ribbonButton_Data_GS1AI.Visible = (barcodeElement != null && barcodeElement.IsGS1Barcode());
				// The font group is shown and enabled only for text elements that are not
				// barcodes.
				ribbonGroup_Font.Visible = (textElement != null && barcodeElement == null);
                ribbonGroup_Font.Enabled = (textElement != null && barcodeElement == null);
				ribbonGroup_ShiftData.Visible = element is ShiftElementModel;
				ribbonGroup_GraphicData.Visible = element is GraphicElementModel;
				ribbonGroup_DatetimeData.Visible = element is DatetimeElementModel;
				ribbonGroup_CounterData.Visible = element is CounterElementModel;
				
				ribbonGroup_Barcode.Visible = (barcodeElement != null);
				// For barcodes these subgroups are left as they are here.
				if (barcodeElement == null)
				{
					ribbonGroup_Barcode_DataMatrix.Visible = false;
					ribbonGroup_Barcode_QRCode.Visible = false;
					ribbonGroup_Barcode_PDF417.Visible = false;
					ribbonGroup_Barcode_Code128.Visible = false;
					ribbonGroup_Barcode_GS1128.Visible = false;
					ribbonGroup_Barcode_GS1DBExpStacked.Visible = false;
				}

				// The character-space, line-space, width and separator controls all share this one
				// visibility.
				ribbonNumericBox_Font_CharacterSpace.Visible = (textElement != null && barcodeElement == null);
				ribbonNumericBox_Font_LineSpace.Visible = ribbonNumericBox_Font_CharacterSpace.Visible;
				ribbonComboBox_Font_WidthX.Visible = ribbonNumericBox_Font_CharacterSpace.Visible;
				ribbonSeparator_Font.Visible = ribbonNumericBox_Font_CharacterSpace.Visible;
				
				/// -------------- update <Data> tab UI start ---------------
				bool isRealOrionText = this.IsRealTextElement(textElement);
				// Text data is shown for plain text or barcode elements whose type is not auto,
				// user or database data.
				ribbonGroup_TextData.Visible = ((isRealOrionText || element is BarcodeElementModel) && (textElement.ElementType != ElementTypeEnum.AutoData && textElement.ElementType != ElementTypeEnum.UserData && textElement.ElementType != ElementTypeEnum.DatabaseField));

				bool allowParagraph = printheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.AllowParagraphStringAction);
				// The paragraph group needs a plain text element. Auto and user data qualify only
				// when the printer supports paragraph string actions; database data is always
				// allowed.
				ribbonGroup_Paragraph.Visible = (isRealOrionText && (allowParagraph || (textElement.ElementType != ElementTypeEnum.AutoData && textElement.ElementType != ElementTypeEnum.UserData)));
				
				// Runs after the two visibility lines above and recomputes both groups from the
				// toggle buttons it sets.
				RibbonData_SetElementProperty_DynaData(element);

				RibbonData_SetElementProperty_PositionRotation(element);	// <Pos/Rotation> tab
				
				if (element is TextElementModel)	// <Font> tab
				{
					RibbonData_SetTextElementProperty(element as TextElementModel);
				}

				// The type tests run in this order and the first match wins, so an element that is
				// also a TextElementModel gets only its own setter.
				if (element is ShiftElementModel)
					RibbonData_SetShiftProperty(element as ShiftElementModel);
				else if (element is DatetimeElementModel)
                    RibbonData_SetDatetimeProperty(element as DatetimeElementModel);
                else if (element is CounterElementModel)
                    RibbonData_SetCounterProperty(element as CounterElementModel);
                else if (element is BarcodeElementModel)
                    RibbonData_SetBarcodeProperty(element as BarcodeElementModel);    // <Barcode> tab
                else if (element is TextElementModel)
                    RibbonData_SetTextProperty(element as TextElementModel);
                else if (element is GraphicElementModel)
                    RibbonData_SetGraphicProperty(element as GraphicElementModel);

				_ribbonDataInUpdating = false;
			}
		}

		/// <summary>
		/// True only for a non-null TextElementModel that is none of the listed specialised element
		/// kinds.
		/// </summary>
		private bool IsRealTextElement(ElementModel element)
		{
			return (element != null && element is TextElementModel && !(element is ShiftElementModel) && !(element is DatetimeElementModel) && !(element is CounterElementModel) && !(element is BarcodeElementModel) && !(element is VoicePickCodeElementModel) && !(element is CalcFieldElementModel));
		}

		/// <summary>
		/// Shows and enables the dynamic-data inputs from the three toggle buttons. For a non-null
		/// element it then sets their limits and values. The whole update sits between
		/// SuspendLayout/BeginUpdate and EndUpdate/ResumeLayout.
		/// </summary>
		private void RibbonData_UpdateDynamicDataInputField(ElementModel element)
		{
			this.mainRibbon.SuspendLayout();
			this.mainRibbon.BeginUpdate();
			this.autoDataIndexTextBox.Enabled = this.autoDataToggleButton.Pressed;
			this.autoDataSizeTextBox.Enabled = this.autoDataToggleButton.Pressed;
			// The default-data box is editable for user data, and for auto or database data unless
			// the element is a graphic. It is still shown for graphics, at 218, but disabled.
			this.userDataDefaultDataTextBox.Enabled = (this.userDataToggleButton.Pressed || (this.autoDataToggleButton.Pressed && !(element is GraphicElementModel)) || (this.dbDataToggleButton.Pressed && !(element is GraphicElementModel)));
			this.userDataMaxCharsTextBox.Enabled = this.userDataToggleButton.Pressed;
			this.dbDataFieldComboBox.Enabled = this.dbDataToggleButton.Pressed;

			this.autoDataIndexTextBox.Visible = this.autoDataToggleButton.Pressed;
			this.autoDataSizeTextBox.Visible = this.autoDataToggleButton.Pressed;
			this.userDataPromptTextBox.Visible = this.userDataToggleButton.Pressed;
			this.userDataDefaultDataTextBox.Visible = (this.userDataToggleButton.Pressed || this.autoDataToggleButton.Pressed || this.dbDataToggleButton.Pressed);
			this.userDataMaxCharsTextBox.Visible = this.userDataToggleButton.Pressed;
			this.userDataPromptFromOrionCheckBox.Visible = this.userDataToggleButton.Pressed;
			this.userDataAllowBlankDataCheckBox.Visible = this.userDataToggleButton.Pressed;
			this.userDataNumericOnlyCheckBox.Visible = this.userDataToggleButton.Pressed;
			// The value-list button also depends on the EnableUserDataDropDown setting.
			this.userDataValueListRibbonButton.Visible = (Host.Settings.EnableUserDataDropDown && this.userDataToggleButton.Pressed);
			this.dbDataFieldComboBox.Visible = this.dbDataToggleButton.Pressed;
			
			// The format button appears only for text elements and only when EnableDBFieldFormat
			// is set.
			this.dbDataFieldFormatButton.Visible = (this.dbDataToggleButton.Pressed && element is TextElementModel && Host.Settings.EnableDBFieldFormat);
			this.dbDataFieldTrimRibbonCheckBox.Visible = (this.dbDataToggleButton.Pressed && !(element is GraphicElementModel));
			this.dbDataFieldOriginalSizeRibbonCheckBox.Visible = (this.dbDataToggleButton.Pressed && element is GraphicElementModel);

			this.dbDataFieldFormatButton.Enabled = this.dbDataToggleButton.Pressed;
			this.dbDataFieldTrimRibbonCheckBox.Enabled = this.dbDataToggleButton.Pressed;
			this.dbDataFieldOriginalSizeRibbonCheckBox.Enabled = (this.dbDataToggleButton.Pressed && element is GraphicElementModel);

			this.ribbonSeparatorDynaData.Visible = (this.autoDataToggleButton.Pressed || this.userDataToggleButton.Pressed || this.dbDataToggleButton.Pressed);

			if (element != null)
			{
				bool isRealOrionText = this.IsRealTextElement(element);
				GraphicElementModel graphicElement = element as GraphicElementModel;
				// Text data is hidden as soon as any dynamic-data toggle is pressed.
				this.ribbonGroup_TextData.Visible = ((isRealOrionText || element is BarcodeElementModel) && (!this.autoDataToggleButton.Pressed && !this.userDataToggleButton.Pressed && !this.dbDataToggleButton.Pressed));

				bool allowParagraph = element.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.AllowParagraphStringAction);
				this.ribbonGroup_Paragraph.Visible = (isRealOrionText && (allowParagraph || (!this.autoDataToggleButton.Pressed && !this.userDataToggleButton.Pressed)));

				// Saving the caller's flag keeps it raised when called from
				// RibbonData_SetElementProperty and restores it when called on its own.
				bool inUpdating = _ribbonDataInUpdating;
				_ribbonDataInUpdating = true;

				// nMinDataSize becomes the length used for the default data and size boxes;
				// nMaxDataSize is their upper bound, 255 unless a branch below changes it.
				int nMinDataSize = 0;
				int nMaxDataSize = 255;
                string defaultData = ElementModel.GenerateDefaultData(element, true);

				if (this.autoDataToggleButton.Pressed)
				{
					MessageModel.PrinterData printerData = element.PrintheadData.PrinterData;

					nMaxDataSize = printerData.Printer.Configuration.MaxAutoDataSize;
					// A non-Orion graphic is bounded by "filename_limit" from the
					// supported-features section, with 105 passed as the fallback value.
					if (graphicElement != null && !graphicElement.IsOrionGraphic)
					{
						nMaxDataSize = printerData.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "filename_limit", 105);
					}

					nMinDataSize = element.AutoDataLength;
					// With no stored length, a non-Orion graphic uses the whole bound. Other
					// elements use the data length with a floor of 16. Example: data "ABC" gives
					// 16, and a 20-character string gives 20.
					if (nMinDataSize <= 0)
					{
						if (graphicElement != null && !graphicElement.IsOrionGraphic)
							nMinDataSize = nMaxDataSize;
						else if (element.Data.Length > 16)
							nMinDataSize = element.Data.Length;
						else
							nMinDataSize = 16;
					}

					// The default data is truncated to the same length the box accepts.
					this.userDataDefaultDataTextBox.MaxLength = nMinDataSize;
					this.userDataDefaultDataTextBox.Text = GeneralUtility.Left(defaultData, nMinDataSize);

					int index = element.AutoDataIndex;
					// An index of zero or less counts as unassigned, and the printer data supplies
					// the next one.
					if (index <= 0)
						index = printerData.GetNextAutoDataIndex(-1);
					// Each Maximum is set before the value, so the value is checked against the
					// new range.
					this.autoDataIndexTextBox.Maximum = printerData.Printer.Configuration.MaxAutoDataCount;
					this.SafeSetRibbonNumericBoxValue(this.autoDataIndexTextBox, index);

					this.autoDataSizeTextBox.Maximum = nMaxDataSize;
					this.SafeSetRibbonNumericBoxValue(this.autoDataSizeTextBox, nMinDataSize);
				}
				else if (this.userDataToggleButton.Pressed)
				{
					// Same rule as for auto data but with a floor of 32. Example: 40 characters of
					// data give 40, and 10 give 32.
					nMinDataSize = element.UserDataLength;
					if(nMinDataSize <= 0)
					{
						if(element.Data.Length > 32)
							nMinDataSize = element.Data.Length;
						else
							nMinDataSize = 32;
					}

					this.ribbonTextBox_Data_Text.Text = string.Empty;
					string userDataPrompt = element.UserDataPrompt;
					if (string.IsNullOrEmpty(userDataPrompt))
						userDataPrompt = ThisUtils.GetResourceString("ORION_USERDATA_PROMPTSTRING", element.Id);
					
					this.userDataPromptTextBox.Text = GeneralUtility.Left(userDataPrompt, this.userDataPromptTextBox.MaxLength);
					this.userDataDefaultDataTextBox.Text = GeneralUtility.Left(defaultData, nMinDataSize);
					this.userDataDefaultDataTextBox.MaxLength = nMinDataSize;
					this.userDataMaxCharsTextBox.Maximum = nMaxDataSize;

					this.SafeSetRibbonNumericBoxValue(this.userDataMaxCharsTextBox, nMinDataSize);
					// The prompt-from-Orion box is written only while enabled; otherwise it keeps
					// its current state.
					if (this.userDataPromptFromOrionCheckBox.Enabled)
					{
						this.userDataPromptFromOrionCheckBox.Checked = element.UserDataPromptFromOrion;
					}
					this.userDataAllowBlankDataCheckBox.Checked = element.UserDataAllowBlank;
					this.userDataNumericOnlyCheckBox.Checked = element.UserDataNumericOnly;
				}
				else if (this.dbDataToggleButton.Pressed)
				{
                    // Database data is capped at 1024. The column's maximum length is used when a
                    // data source and field exist, and a result of zero or less falls back to
                    // 1024.
                    nMaxDataSize = 1024;

					string databaseField = element.DatabaseField;
					DataSourceModel dataSource = element.PrintheadData.PrinterData.DataSource;
					nMinDataSize = nMaxDataSize;
					if (dataSource != null && !string.IsNullOrEmpty(databaseField))
					{
						nMinDataSize = dataSource.GetColumnMaxLength(databaseField);
					}

					if(nMinDataSize <= 0)
						nMinDataSize = nMaxDataSize;

                    // Regenerated with false, unlike the value built with true before the
                    // branches.
                    defaultData = ElementModel.GenerateDefaultData(element, false);

					this.userDataDefaultDataTextBox.MaxLength = nMinDataSize;
					// New lines are turned into the macro form for the single-line box; the
					// read-back path reverses this with ConvertTextFromNewLineMacro.
					this.userDataDefaultDataTextBox.Text = TextElementModel.ConvertTextToNewLineMacro(GeneralUtility.Left(defaultData, nMinDataSize));
					this.dbDataFieldComboBox.Text = databaseField;
					this.dbDataFieldTrimRibbonCheckBox.Checked = element.DatabaseFieldTrim;
					this.dbDataFieldOriginalSizeRibbonCheckBox.Checked = (graphicElement != null && graphicElement.DBFieldKeepOriginalResize);
				}

				_ribbonDataInUpdating = inUpdating;
			}

			this.mainRibbon.EndUpdate();
			this.mainRibbon.ResumeLayout();
		}

        /// <summary>
        /// Presses the toggle that matches the element's type. A datetime element of database type
        /// leaves the database toggle released. The input fields are then refreshed from the
        /// toggles.
        /// </summary>
        private void RibbonData_SetElementProperty_DynaData(ElementModel element)
        {
            this.autoDataToggleButton.Pressed = (element.ElementType == ElementTypeEnum.AutoData);
            this.userDataToggleButton.Pressed = (element.ElementType == ElementTypeEnum.UserData);
            this.dbDataToggleButton.Pressed = (element.ElementType == ElementTypeEnum.DatabaseField && !(element is DatetimeElementModel));

            this.RibbonData_UpdateDynamicDataInputField(element);
        }

		/// <summary>
		/// Converts the element's location, bounds and allowed range from dots into the unit chosen
		/// in settings. Scale is dots per unit, from DPI divided by DotScale. Any unit other than
		/// inch, cm or mm uses scale 1 with whole numbers. Example: DpiX 300, DotScale 1, mm gives
		/// scale ≈ 11.81, so X = 118 dots shows as 10.0.
		/// </summary>
		private void RibbonData_SetElementProperty_PositionRotation(ElementModel element)
		{
			Rectangle bound = element.Bound;
			Point min;
			Point max;
			element.GetMinMaxElementLocation(out min, out max);

			float dpix = element.PrintheadData.DpiX / element.PrintheadData.DotScale;
			float dpiy = element.PrintheadData.DpiY / element.PrintheadData.DotScale;

			float minX = min.X;
			float maxX = max.X;
			float minY = min.Y;
			float maxY = max.Y;

			float locX = element.Location.X;
			float locY = element.Location.Y;

			float sizeW = element.Bound.Width;
			float sizeH = element.Bound.Height;

			float scaleX = 1f;
			float scaleY = 1f;

			int decimalPlaces = 0;
			decimal increment = 1M;
			// Lower-cased so the setting's case does not matter.
			string posUnit = Host.Settings.ElementPosUnit.ToLowerInvariant();

			RibbonButton ribbonBtn = ribbonButton_Position_Unit_Column;
			if (posUnit == "inch")
			{
				ribbonBtn = ribbonButton_Position_Unit_INCH;
				scaleX = dpix;
				scaleY = dpiy;
				decimalPlaces = 2;
				increment = 0.05M;
			}
			else if (posUnit == "cm")
			{
				ribbonBtn = ribbonButton_Position_Unit_CM;
				scaleX = dpix / 2.54f;
				scaleY = dpiy / 2.54f;
				decimalPlaces = 2;
				increment = 0.01M;
			}
			else if (posUnit == "mm")
			{
				ribbonBtn = ribbonButton_Position_Unit_MM;
				scaleX = dpix / 25.4f;
				scaleY = dpiy / 25.4f;
				decimalPlaces = 1;
				increment = 0.1M;
			}
			ribbonComboBox_Position_Unit.SelectedItem = ribbonBtn;

			// round the values for compariation
			minX = (float)Math.Round(minX / scaleX, decimalPlaces);
			maxX = (float)Math.Round(maxX / scaleX, decimalPlaces);
			minY = (float)Math.Round(minY / scaleY, decimalPlaces);
			maxY = (float)Math.Round(maxY / scaleY, decimalPlaces);

			// Location and size are rounded to the same places as the bounds, so they compare
			// against the limits at equal precision.
			locX = (float)Math.Round(locX / scaleX, decimalPlaces);
			locY = (float)Math.Round(locY / scaleY, decimalPlaces);

			sizeW = (float)Math.Round(sizeW / scaleX, decimalPlaces);
			sizeH = (float)Math.Round(sizeH / scaleY, decimalPlaces);


			ribbonNumericBox_Position_X.Minimum = (decimal)minX;
			ribbonNumericBox_Position_X.Maximum = (decimal)maxX;
			ribbonNumericBox_Position_Y.Minimum = (decimal)minY;
			ribbonNumericBox_Position_Y.Maximum = (decimal)maxY;

			ribbonNumericBox_Position_X.Increment = increment;
			ribbonNumericBox_Position_Y.Increment = increment;
			ribbonNumericBox_Position_X.DecimalPlaces = 6;
			ribbonNumericBox_Position_Y.DecimalPlaces = 6;

			this.SafeSetRibbonNumericBoxValue(ribbonNumericBox_Position_X, (decimal)locX);
			this.SafeSetRibbonNumericBoxValue(ribbonNumericBox_Position_Y, (decimal)locY);
			// Size is shown as text such as "10 x 2.5" in the chosen unit.
			ribbonTextBox_Element_Size.Text = string.Format("{0} x {1}", sizeW, sizeH);
			ribbonTextBox_Element_Id.Text = element.Id;
			ribbonTextBox_Element_Name.Text = element.Name;

			// Buttons are enabled first because the checks below test Enabled before pressing.
			RibbonData_UpdateRotationButtonStatus(element.AllowedRotationValues);

			int rotation = element.Rotation;
			// A rotation other than 0, 90, 180 or 270, or one whose button is disabled, falls back
			// to pressing 0.
			if (rotation == 0)
				ribbonToggleButton_Rotation0.Pressed = true;
			else if (rotation == 90 && ribbonToggleButton_Rotation90.Enabled)
				ribbonToggleButton_Rotation90.Pressed = true;
			else if (rotation == 180 && ribbonToggleButton_Rotation180.Enabled)
				ribbonToggleButton_Rotation180.Pressed = true;
			else if (rotation == 270 && ribbonToggleButton_Rotation270.Enabled)
				ribbonToggleButton_Rotation270.Pressed = true;
			else
				ribbonToggleButton_Rotation0.Pressed = true;
		}

		/// <summary>
		/// The 0° button is always enabled; the others are enabled only if their angle is in the
		/// array. A null array makes Array.IndexOf throw.
		/// </summary>
		private void RibbonData_UpdateRotationButtonStatus(int[] rotationValues)
		{
			this.ribbonToggleButton_Rotation0.Enabled = true;
			this.ribbonToggleButton_Rotation90.Enabled = (Array.IndexOf(rotationValues, 90) >= 0);
			this.ribbonToggleButton_Rotation180.Enabled = (Array.IndexOf(rotationValues, 180) >= 0);
			this.ribbonToggleButton_Rotation270.Enabled = (Array.IndexOf(rotationValues, 270) >= 0);
		}

		/// <summary>
		/// Writes the pressed toggle back as the element type, using Static when none is pressed,
		/// and calls UpdateElementType. It then fills the fields of that kind from the controls and
		/// resets the fields of the other kinds.
		/// </summary>
		private void RibbonData_GetElementProperty_DynaData_Core(ElementModel element)
		{
			ElementTypeEnum elemType = element.ElementType;
			if (this.autoDataToggleButton.Pressed)
				elemType = ElementTypeEnum.AutoData;
			else if (this.userDataToggleButton.Pressed)
				elemType = ElementTypeEnum.UserData;
            else if (this.dbDataToggleButton.Pressed)
				elemType = ElementTypeEnum.DatabaseField;
			else
				elemType = ElementTypeEnum.Static;

			element.ElementType = elemType;
			element.UpdateElementType();

			if (elemType == ElementTypeEnum.AutoData)
			{
				element.AutoDataIndex = (int)this.autoDataIndexTextBox.Value;
				element.AutoDataLength = (int)this.autoDataSizeTextBox.Value;
				element.UserDataPrompt = string.Empty;
                element.UserDataDefault = string.Empty;
				element.UserDataLength = 0;
				element.UserDataPromptFromOrion = false;
				element.UserDataAllowBlank = false;
                element.UserDataNumericOnly = false;
				element.DataSource = -1;
                element.DatabaseField = string.Empty;

				// The element's data comes from the default-data box with new-line macros turned
				// back into text.
				element.Data = TextElementModel.ConvertTextFromNewLineMacro(this.userDataDefaultDataTextBox.Text);

				if (element.PrintheadData.PrinterData.PreBuild)
				{
					// OSA and auto data prebuild can't be enabled at the the same time
					// Note: one shot mode still require auto data prebuild.
					if (element.PrintheadData.PrinterData.OneShotMode || !Host.Settings.AllowAutoDataPreBuild)
					{
						element.PrintheadData.PrinterData.PreBuild = false;
					}
				}
			}
			else if (elemType == ElementTypeEnum.UserData)
			{
				element.AutoDataIndex = -1;
				element.AutoDataLength = 0;
				element.UserDataPrompt = GeneralUtility.Left(this.userDataPromptTextBox.Text, this.userDataPromptTextBox.MaxLength);
				element.UserDataLength = (int)this.userDataMaxCharsTextBox.Value;
				element.UserDataPromptFromOrion = this.userDataPromptFromOrionCheckBox.Checked;
				element.UserDataAllowBlank = this.userDataAllowBlankDataCheckBox.Checked;
                element.UserDataNumericOnly = this.userDataNumericOnlyCheckBox.Checked;
                element.UserDataDefault = TextElementModel.ConvertTextFromNewLineMacro(this.userDataDefaultDataTextBox.Text);

                // A numeric-only default that is not all digits is replaced by zeros of the same
                // length, so "AB12" becomes "0000".
                if (element.UserDataNumericOnly && !GeneralUtility.IsStringAllDigits(element.UserDataDefault))
                {
                    element.UserDataDefault = new string('0', element.UserDataDefault.Length);
                }

				element.DataSource = -1;
                element.DatabaseField = string.Empty;
                // For user data, the element's data mirrors the default.
                element.Data = element.UserDataDefault;
			}
			else if (elemType == ElementTypeEnum.DatabaseField)
			{
				element.AutoDataIndex = -1;
				element.AutoDataLength = 0;
				element.UserDataPrompt = string.Empty;
                element.UserDataDefault = string.Empty;
				element.UserDataLength = 0;
				// Database data sets DataSource to 1 and prompt-from-Orion to true; the other
				// kinds set DataSource to -1.
				element.UserDataPromptFromOrion = true;
				element.UserDataAllowBlank = false;
                element.UserDataNumericOnly = false;
				element.DataSource = 1;
                // The raw box text is assigned first, so the empty check below tests it before
                // macro conversion.
                element.Data = this.userDataDefaultDataTextBox.Text;
				
				// When the field changed, a non-barcode with empty default data takes the field
				// name as its data; otherwise the converted default text is used.
				if (element.DatabaseField != this.dbDataFieldComboBox.Text)
				{
					if (!(element is BarcodeElementModel) && string.IsNullOrEmpty(element.Data))
					{
						element.Data = this.dbDataFieldComboBox.Text;
					}
					else
					{
						element.Data = TextElementModel.ConvertTextFromNewLineMacro(this.userDataDefaultDataTextBox.Text);
					}

					element.DatabaseField = this.dbDataFieldComboBox.Text;
				}
				else
				{
					element.Data = TextElementModel.ConvertTextFromNewLineMacro(this.userDataDefaultDataTextBox.Text);
				}

				element.DatabaseFieldTrim = this.dbDataFieldTrimRibbonCheckBox.Checked;
                GraphicElementModel graphicElement = element as GraphicElementModel;
                if (graphicElement != null)
                {
                    graphicElement.DBFieldKeepOriginalResize = this.dbDataFieldOriginalSizeRibbonCheckBox.Checked;
                }
			}
			else
			{
				element.AutoDataIndex = -1;
				element.AutoDataLength = 0;
				element.UserDataPrompt = string.Empty;
                element.UserDataDefault = string.Empty;
				element.UserDataLength = 0;
				element.UserDataPromptFromOrion = true;
				element.UserDataAllowBlank = false;
                element.UserDataNumericOnly = false;
				element.DataSource = -1;
                element.DatabaseField = string.Empty;
				// Static elements with empty data get their DefaultData back.
				if (string.IsNullOrEmpty(element.Data))
				{
					element.Data = element.DefaultData;
				}
			}
		}


        /// <summary>
        /// Shows the element's RenderingInfo as an error only when SkipBarcodeErrorMsg is off, the
        /// element has data, that data is not valid, and RenderingInfo is not empty.
        /// </summary>
        private void CheckAndShowElementRenderingError(ElementModel element)
        {
            if (Host.Settings.SkipBarcodeErrorMsg)
                return;

            if (element != null && !string.IsNullOrEmpty(element.Data))
            {
                if (!element.IsDataValid)
                {
                    if (!string.IsNullOrEmpty(element.RenderingInfo))
                    {
                        GeneralUtility.ShowError(this, element.RenderingInfo);
                    }
                }
            }
        }

    }
}

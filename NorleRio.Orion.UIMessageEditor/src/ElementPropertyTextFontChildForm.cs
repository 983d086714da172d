/*
 * Edits a text element's font: the face, the height, bold, italic, underline and strikeout, the
 * width multiplier, and the character and line spacing. SetDataInternal fills the controls from
 * the element's FontData and spacing values. GetDataInternal writes the control values back, and
 * replaces the FontData only when the chosen font differs. Changing the face rebuilds the height
 * list and the style checkboxes. Changing the height recomputes the grow and shrink buttons, the
 * spacing ranges and the width list, then reports through UpdateElementProperties. The face and
 * height handlers return early while IsInSettingData holds, and their own updates are bracketed by
 * BeginSettingData and EndSettingData.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

#endregion

namespace NorleRio.Orion.UIMessageEditor
{
	public class ElementPropertyTextFontChildForm : ElementPropertyChildFormBase
	{
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The edited element cast to TextElementModel in InitializeDataAndControls. Most methods
        /// below dereference it without a null check, so the element must be a text element.
        /// </summary>
        private TextElementModel _textElement = null;

        private System.Windows.Forms.Label lineSpaceLabel;
        private System.Windows.Forms.Label charSpaceLabel;
        private System.Windows.Forms.Label widthXLabel;
        private System.Windows.Forms.Label fontHeightLabel;
        private System.Windows.Forms.Label fontTypeLabel;
        private System.Windows.Forms.ComboBox widthXComboBox;
        private System.Windows.Forms.ComboBox fontHeightComboBox;
        private System.Windows.Forms.ComboBox fontTypeComboBox;
        private System.Windows.Forms.CheckBox boldCheckBox;
        private System.Windows.Forms.CheckBox italicCheckBox;
        private System.Windows.Forms.CheckBox underlineCheckBox;
        private System.Windows.Forms.CheckBox strikeoutCheckBox;
        private System.Windows.Forms.NumericUpDown lineSpaceNumericUpDown;
        private System.Windows.Forms.NumericUpDown charSpaceNumericUpDown;
        private System.Windows.Forms.Button growSizeButton;
        private System.Windows.Forms.Button shrinkSizeButton;

		protected override void Dispose(bool disposing)
		{
            // Clean up any resources being used.
            if (disposing && components != null)
            {
                components.Dispose();
            }

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyTextFontChildForm));
            this.strikeoutCheckBox = new System.Windows.Forms.CheckBox();
            this.underlineCheckBox = new System.Windows.Forms.CheckBox();
            this.italicCheckBox = new System.Windows.Forms.CheckBox();
            this.boldCheckBox = new System.Windows.Forms.CheckBox();
            this.lineSpaceLabel = new System.Windows.Forms.Label();
            this.charSpaceLabel = new System.Windows.Forms.Label();
            this.widthXLabel = new System.Windows.Forms.Label();
            this.fontHeightLabel = new System.Windows.Forms.Label();
            this.fontTypeLabel = new System.Windows.Forms.Label();
            this.widthXComboBox = new System.Windows.Forms.ComboBox();
            this.fontHeightComboBox = new System.Windows.Forms.ComboBox();
            this.fontTypeComboBox = new System.Windows.Forms.ComboBox();
            this.lineSpaceNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.charSpaceNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.growSizeButton = new System.Windows.Forms.Button();
            this.shrinkSizeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.lineSpaceNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.charSpaceNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // strikeoutCheckBox
            // 
            resources.ApplyResources(this.strikeoutCheckBox, "strikeoutCheckBox");
            this.strikeoutCheckBox.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.FontStrikethrough_24;
            this.strikeoutCheckBox.Name = "strikeoutCheckBox";
            this.strikeoutCheckBox.UseVisualStyleBackColor = true;
            this.strikeoutCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // underlineCheckBox
            // 
            resources.ApplyResources(this.underlineCheckBox, "underlineCheckBox");
            this.underlineCheckBox.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.FontUnderline_16;
            this.underlineCheckBox.Name = "underlineCheckBox";
            this.underlineCheckBox.UseVisualStyleBackColor = true;
            this.underlineCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // italicCheckBox
            // 
            resources.ApplyResources(this.italicCheckBox, "italicCheckBox");
            this.italicCheckBox.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.FontItalic_16;
            this.italicCheckBox.Name = "italicCheckBox";
            this.italicCheckBox.UseVisualStyleBackColor = true;
            this.italicCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // boldCheckBox
            // 
            resources.ApplyResources(this.boldCheckBox, "boldCheckBox");
            this.boldCheckBox.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.FontBold_16;
            this.boldCheckBox.Name = "boldCheckBox";
            this.boldCheckBox.UseVisualStyleBackColor = true;
            this.boldCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // lineSpaceLabel
            // 
            resources.ApplyResources(this.lineSpaceLabel, "lineSpaceLabel");
            this.lineSpaceLabel.Name = "lineSpaceLabel";
            // 
            // charSpaceLabel
            // 
            resources.ApplyResources(this.charSpaceLabel, "charSpaceLabel");
            this.charSpaceLabel.Name = "charSpaceLabel";
            // 
            // widthXLabel
            // 
            resources.ApplyResources(this.widthXLabel, "widthXLabel");
            this.widthXLabel.Name = "widthXLabel";
            // 
            // fontHeightLabel
            // 
            resources.ApplyResources(this.fontHeightLabel, "fontHeightLabel");
            this.fontHeightLabel.Name = "fontHeightLabel";
            // 
            // fontTypeLabel
            // 
            resources.ApplyResources(this.fontTypeLabel, "fontTypeLabel");
            this.fontTypeLabel.Name = "fontTypeLabel";
            // 
            // widthXComboBox
            // 
            this.widthXComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.widthXComboBox, "widthXComboBox");
            this.widthXComboBox.Name = "widthXComboBox";
            this.widthXComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            this.widthXComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.widthXComboBox_KeyPress);
            this.widthXComboBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // fontHeightComboBox
            // 
            this.fontHeightComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.fontHeightComboBox, "fontHeightComboBox");
            this.fontHeightComboBox.Name = "fontHeightComboBox";
            this.fontHeightComboBox.SelectedIndexChanged += new System.EventHandler(this.fontHeightComboBox_SelectedIndexChanged);
            this.fontHeightComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.fontHeightComboBox_KeyPress);
            // 
            // fontTypeComboBox
            // 
            this.fontTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontTypeComboBox.DropDownWidth = 300;
            this.fontTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.fontTypeComboBox, "fontTypeComboBox");
            this.fontTypeComboBox.Name = "fontTypeComboBox";
            this.fontTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.fontTypeComboBox_SelectedIndexChanged);
            // 
            // lineSpaceNumericUpDown
            // 
            resources.ApplyResources(this.lineSpaceNumericUpDown, "lineSpaceNumericUpDown");
            this.lineSpaceNumericUpDown.Name = "lineSpaceNumericUpDown";
            this.lineSpaceNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // charSpaceNumericUpDown
            // 
            resources.ApplyResources(this.charSpaceNumericUpDown, "charSpaceNumericUpDown");
            this.charSpaceNumericUpDown.Name = "charSpaceNumericUpDown";
            this.charSpaceNumericUpDown.ValueChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // growSizeButton
            // 
            this.growSizeButton.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.growSize_24;
            resources.ApplyResources(this.growSizeButton, "growSizeButton");
            this.growSizeButton.Name = "growSizeButton";
            this.growSizeButton.UseVisualStyleBackColor = true;
            this.growSizeButton.Click += new System.EventHandler(this.growSizeButton_Click);
            // 
            // shrinkSizeButton
            // 
            this.shrinkSizeButton.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.shrinkSize_24;
            resources.ApplyResources(this.shrinkSizeButton, "shrinkSizeButton");
            this.shrinkSizeButton.Name = "shrinkSizeButton";
            this.shrinkSizeButton.UseVisualStyleBackColor = true;
            this.shrinkSizeButton.Click += new System.EventHandler(this.shrinkSizeButton_Click);
            // 
            // ElementPropertyTextFontChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.shrinkSizeButton);
            this.Controls.Add(this.growSizeButton);
            this.Controls.Add(this.lineSpaceNumericUpDown);
            this.Controls.Add(this.charSpaceNumericUpDown);
            this.Controls.Add(this.strikeoutCheckBox);
            this.Controls.Add(this.underlineCheckBox);
            this.Controls.Add(this.italicCheckBox);
            this.Controls.Add(this.boldCheckBox);
            this.Controls.Add(this.lineSpaceLabel);
            this.Controls.Add(this.charSpaceLabel);
            this.Controls.Add(this.widthXLabel);
            this.Controls.Add(this.fontHeightLabel);
            this.Controls.Add(this.fontTypeLabel);
            this.Controls.Add(this.widthXComboBox);
            this.Controls.Add(this.fontHeightComboBox);
            this.Controls.Add(this.fontTypeComboBox);
            this.Name = "ElementPropertyTextFontChildForm";
            ((System.ComponentModel.ISupportInitialize)(this.lineSpaceNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.charSpaceNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		public ElementPropertyTextFontChildForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

        #region UI event

        /// <summary>
        /// Runs when the user picks another face. It returns early for selection changes made
        /// during a settings bracket, such as the ones SetDataInternal makes.
        /// </summary>
        private void fontTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsInSettingData())
                return;

            this.BeginSettingData();
            // Passing 0 makes the height list keep the current selection as the preferred height,
            // falling back to its first entry. For a bitmap face the nearest available size is
            // then selected.
            this.UpdateTextFontHeightList(0);
            // The current checkbox states are passed as the preferred style, so they stay set
            // where the new face supports them.
            this.UpdateTextFontStyle(boldCheckBox.Checked, italicCheckBox.Checked);
            this.EndSettingData();

            // The height change raised inside the bracket was skipped, so the height handler is
            // called once explicitly after EndSettingData. It refreshes the dependent controls for
            // the final face and height and reports the change.
            this.fontHeightComboBox_SelectedIndexChanged(sender, e);
        }

        private void growSizeButton_Click(object sender, EventArgs e)
        {
            // The element's current height is passed as the fallback argument for when the combo
            // has no usable selected value.
            int curFontHeight = fontHeightComboBox.GetComboBoxSelectedIntValue(_textElement.FontData.Height);

            // Assumes ascending items and selects the first one larger than the current height.
            // With items 16, 24, 32 and current 24 it picks 32; a typed 20 picks 24. Setting
            // SelectedIndex raises SelectedIndexChanged, which runs the height handler.
            for (int i = 0; i < fontHeightComboBox.Items.Count; ++i)
            {
                if (curFontHeight < (int)fontHeightComboBox.Items[i])
                {
                    fontHeightComboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        private void shrinkSizeButton_Click(object sender, EventArgs e)
        {
            int curFontHeight = fontHeightComboBox.GetComboBoxSelectedIntValue(_textElement.FontData.Height);

            // Mirror of grow: scans from the end for the first item smaller than the current
            // height. With items 16, 24, 32 and current 24 it picks 16. Nothing changes when the
            // current height is already the smallest.
            for (int i = fontHeightComboBox.Items.Count - 1; i >= 0; --i)
            {
                if (curFontHeight > (int)fontHeightComboBox.Items[i])
                {
                    fontHeightComboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        private void fontHeightComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits a typed height at once, because typing into the editable combo does
            // not change SelectedIndex.
            if (e.KeyChar == '\r' || e.KeyChar == '\n')
            {
                this.generalUIDataChangedEventHandler(sender, e);
            }
            else if (!GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar))
            {
                // Setting Handled swallows any key that IsNumericKeyCharOrShortcutChar rejects, so
                // only digits and shortcut keys reach the text.
                e.Handled = true;
            }
        }

        private void widthXComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == '\n')
            {
                this.generalUIDataChangedEventHandler(sender, e);
            }
            else
            {
                // The culture's decimal separator is also allowed, so fractional multipliers such
                // as 1.5 can be typed. GetDataInternal parses the text with double.TryParse under
                // the same current culture.
                string numberDecimalSeparator = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                if (!GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar, numberDecimalSeparator))
                {
                    e.Handled = true;
                }
            }
        }

        private void fontHeightComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsInSettingData())
                return;

            this.BeginSettingData();

            // Order matters: the button states read the freshly selected height and the list
            // bounds. The spacing limits and the width list also derive from the new height and
            // font.
            this.UpdateTextFontShrinkGrowButton();
            this.UpdateTextFontCharLineSpace();
            this.UpdateWidthXList(0);

            this.EndSettingData();
            
            // Reporting happens after EndSettingData, once all dependent controls hold consistent
            // values.
            this.generalUIDataChangedEventHandler(sender, e);
        }

        /// <summary>
        /// Shared handler for the checkboxes, the spacing spinners and the width combo. Any of
        /// these changes pushes the panel state to the element through UpdateElementProperties.
        /// </summary>
        void generalUIDataChangedEventHandler(object sender, EventArgs e)
        {
            this.UpdateElementProperties();
        }
        #endregion
        #region Abstract function required
        /// <summary>
        /// Initialize those UI Controls.
        /// This would be called in the base class constructor
        /// </summary>
        protected override void InitializeDataAndControls()
        {
            _textElement = _element as TextElementModel;

            // The face list must exist before SetDataInternal can select the element's font in it.
            this.LoadFontList();
        }

        protected override void SetDataInternal()
        {
            // The list is rebuilt on every load because the supported bitmap fonts are computed
            // from the element and its printhead data.
            this.LoadFontList();

            FontData fontData = _textElement.FontData;

            // A font matches by reference or by face name ignoring case, and the first match in
            // list order wins. Bitmap entries precede TrueType entries, so a shared face name
            // selects the bitmap entry.
            foreach (StringValueComboBoxItem stringValueComboBoxItem in fontTypeComboBox.Items)
            {
                IFont font = stringValueComboBoxItem.Value as IFont;
                
                if (font == fontData.Font ||
                    font.FontFaceName.Equals(fontData.Font.FontFaceName, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    fontTypeComboBox.SelectedItem = stringValueComboBoxItem;
                    break;
                }
            }

            // The steps run in dependency order: heights for the face, style availability, the
            // buttons from the height list, the width list, then the spacing ranges for the
            // selected height.
            this.UpdateTextFontHeightList(fontData.Height);
            this.UpdateTextFontStyle(fontData.Bold, fontData.Italic);
            this.UpdateTextFontShrinkGrowButton();
            this.UpdateWidthXList(_textElement.WidthX);
            this.UpdateTextFontCharLineSpace();

            // Set after UpdateTextFontStyle, which may already have forced bold or italic to a
            // state the face requires.
            boldCheckBox.Checked = fontData.Bold;
            italicCheckBox.Checked = fontData.Italic;
            // Underline and strikeout stay unchecked when the face disables them, such as any
            // bitmap font.
            underlineCheckBox.Checked = fontData.Underline && underlineCheckBox.Enabled;
            strikeoutCheckBox.Checked = fontData.Strikeout && strikeoutCheckBox.Enabled;

            // Applied last, after UpdateTextFontCharLineSpace has set the spinner ranges for the
            // current height.
            charSpaceNumericUpDown.SetNumericUpDownIntValue(_textElement.CharacterSpace);
            lineSpaceNumericUpDown.SetNumericUpDownIntValue(_textElement.LineSpace);
        }

        protected override void GetDataInternal()
        {
            // A null result, with no face selected or no font resolved, leaves the element's font
            // untouched.
            FontData selectedFontData = this.GenerateCurrentSelectedFontData();
            if (selectedFontData != null)
            {
                // The FontData is replaced only when IsSameFont reports a difference.
                if (!selectedFontData.IsSameFont(_textElement.FontData))
                {
                    _textElement.SetFontData(selectedFontData);
                }
            }

            double widthX = 1;
            // Unparsable text, such as an empty editable combo, stores a multiplier of 1.
            if (!double.TryParse(widthXComboBox.Text, out widthX))
                widthX = 1;

            _textElement.WidthX = widthX;

            // Disabled spinners store 0, so spacing the element cannot use is cleared instead of
            // kept.
            if (charSpaceNumericUpDown.Enabled)
                _textElement.CharacterSpace = (int)charSpaceNumericUpDown.Value;
            else
                _textElement.CharacterSpace = 0;

            if (lineSpaceNumericUpDown.Enabled)
                _textElement.LineSpace = (int)lineSpaceNumericUpDown.Value;
            else
                _textElement.LineSpace = 0;
        }
        #endregion

        #region Private function

        /// <summary>
        /// Builds a FontData from the face and height controls, or returns null when they do not
        /// describe a usable font.
        /// </summary>
        private FontData GenerateCurrentSelectedFontData()
        {
            // An unparsable or missing height falls back to the element's current height.
            int height = fontHeightComboBox.GetComboBoxSelectedIntValue(_textElement.FontData.Height);
            IFont selectedFont = this.GetCurrentSelectedFont();

            if (selectedFont != null)
            {
                FontTypeEnum fontType = selectedFont.FontType;

                // Bitmap faces need a height chosen from the list. A TrueType face accepts the
                // typed height as well.
                if (fontType != FontTypeEnum.Unknown
                    && (fontType == FontTypeEnum.TrueType || (fontHeightComboBox.SelectedItem != null)))
                {
                    string fontName = selectedFont.FontFaceName;

                    // The font is resolved by face name, height and type through the host's font
                    // manager. A null result makes the method return null.
                    IFont font = Host.FontManagerInstance.GetFont(fontName, height, fontType);

                    if (font != null)
                    {
                        FontData fontData = new FontData();

                        fontData.Font = font;

                        // Only TrueType fonts take the height and style flags. A bitmap FontData
                        // carries just the resolved font, whose size came from the lookup.
                        if (fontType == FontTypeEnum.TrueType)
                        {
                            fontData.Height = height;
                            fontData.Bold = boldCheckBox.Checked;
                            fontData.Underline = underlineCheckBox.Checked;
                            fontData.Italic = italicCheckBox.Checked;
                            fontData.Strikeout = strikeoutCheckBox.Checked;
                        }

                        return fontData;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// load the font list for the current printhead for current element
        /// </summary>
        private void LoadFontList()
        {
            List<StringValueComboBoxItem> currentFontList = new List<StringValueComboBoxItem>();
            // Bitmap fonts first, sorted by FontManager and then reduced to one entry per face.
            List<IFont> bitmapFontList = _textElement.PrintheadData.GetSupportedBitmapFontList(_textElement);
            
            FontManager.SortFontList(bitmapFontList);

            foreach (IFont font in bitmapFontList)
            {
                bool isAdded = true;
                // The "* " prefix marks bitmap faces in the list. The duplicate check compares
                // these prefixed names ignoring case, so the sizes of one face collapse to the
                // first font in sorted order.
                string fontName = "* " + font.FontFaceName;

                foreach (StringValueComboBoxItem item in currentFontList)
                {
                    if (fontName.Equals(item.Desc, StringComparison.InvariantCultureIgnoreCase))
                    {
                        isAdded = false;
                        break;
                    }
                }

                if (isAdded)
                    currentFontList.Add(new StringValueComboBoxItem(fontName, font));
            }

            // TrueType faces are offered only when both the printer configuration and the element
            // allow them. They are added without a duplicate check.
            if (_textElement.PrintheadData.Printhead.Printer.Configuration.SupportTrueTypeFont && _textElement.SupportTrueTypeFont)
            {
                List<IFont> trueTypeFontList = Host.FontManagerInstance.GetFontList(FontTypeEnum.TrueType);
                
                foreach (IFont font in trueTypeFontList)
                {
                    // The three leading spaces line TrueType names up with the "* " bitmap
                    // entries.
                    currentFontList.Add(new StringValueComboBoxItem("   " + font.FontFaceName, font));
                }
            }

            fontTypeComboBox.LoadComboBoxStringValueList(currentFontList, true, true);
        }

        /// <summary>
        /// get the selected font from the font list for current element
        /// </summary>
        /// <returns></returns>
        private IFont GetCurrentSelectedFont()
        {
            StringValueComboBoxItem item = fontTypeComboBox.SelectedItem as StringValueComboBoxItem;
            if (item != null)
            {
                return item.Value as IFont;
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the height choices for the selected face and selects a height near
        /// defaultHeight. A value of 0 or less means keep the current selection.
        /// </summary>
        private void UpdateTextFontHeightList(int defaultHeight)
        {
            List<int> currentHeightList = new List<int>();

            // The printhead's jet count is the height ceiling passed to GetAllowedMaxElementHeight
            // and drives the TrueType minimum.
            int maybeMaxFontHeight = _element.PrintheadData.Printhead.Jets; //At least supportted by one gun.
            int minFontHeight = 16;
            int allowedMaxElementHeight = _textElement.GetAllowedMaxElementHeight(maybeMaxFontHeight);

            IFont font = this.GetCurrentSelectedFont();
            
            if (font != null)
            {
                // Bitmap faces offer only the sizes found in the supported list for this face and
                // type. The combo becomes a fixed list, and at least one size must be returned for
                // the face.
                if (font.FontType != FontTypeEnum.TrueType)
                {
                    List<IFont> fontList = _element.PrintheadData.GetSupportedBitmapFontList(_textElement);
                    
                    currentHeightList.AddRange(FontManager.GetFontSizesFromFontList(fontList, font.FontFaceName, font.FontType));

                    minFontHeight = currentHeightList[0]; 
                    fontHeightComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                }
                else
                {
                    // TrueType uses the standard height list as an editable combo. The minimum is
                    // 6 for up to 16 jets and 8 above that, or the list's first height for 8 jets
                    // or fewer.
                    currentHeightList.AddRange(FontManager.TrueTypeFontHeightList);

                    minFontHeight = currentHeightList[0];
                    if (maybeMaxFontHeight <= 8)
                        minFontHeight = currentHeightList[0];
                    else if (maybeMaxFontHeight <= 16)
                        minFontHeight = 6;
                    else if (maybeMaxFontHeight <= 128)
                        minFontHeight = 8;
                    else 
                        minFontHeight = 8;

                    // The allowed maximum is appended when it exceeds the last standard height, so
                    // the full printable height stays selectable.
                    if (allowedMaxElementHeight > currentHeightList[currentHeightList.Count - 1])
                    {
                         currentHeightList.Add(allowedMaxElementHeight);
                    }

                    fontHeightComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                }
            }

            // Heights below the minimum or above the allowed maximum are removed, scanning
            // backwards so RemoveAt does not shift unvisited entries. With no face selected the
            // list stays empty.
            for (int i = currentHeightList.Count - 1; i >= 0; --i)
            {
                if (currentHeightList[i] < minFontHeight || currentHeightList[i] > allowedMaxElementHeight)
                    currentHeightList.RemoveAt(i);
            }

            int defaultFontHeight = defaultHeight;
            if (defaultFontHeight <= 0)
                defaultFontHeight = fontHeightComboBox.GetComboBoxSelectedIntValue(0);
            
            if (defaultFontHeight <= 0 && currentHeightList.Count > 0)
                defaultFontHeight = currentHeightList[0];

            //Whether should reload font height list
            bool shouldResaveFontHeightList = false;
            // The combo is reloaded only when its membership differs, which avoids resetting the
            // items and selection needlessly.
            if (currentHeightList.Count != fontHeightComboBox.Items.Count)
            {
                shouldResaveFontHeightList = true;
            }
            else
            {
                for (int i = 0; i < currentHeightList.Count && !shouldResaveFontHeightList; ++i)
                {
                    if (fontHeightComboBox.Items.IndexOf(currentHeightList[i]) < 0)
                        shouldResaveFontHeightList = true;
                }
            }

            if (shouldResaveFontHeightList)
            {
                fontHeightComboBox.LoadComboBoxIntValueList(currentHeightList.ToArray(), true, true);
            }

            // The fixed list snaps to the nearest height, keeping the earlier one on ties because
            // the comparison is strict. With items 16, 24, 32 and default 30 it picks 32; with
            // default 20 it keeps 16.
            if (fontHeightComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                int selectedHeight = minFontHeight;

                for (int i = 0; i < currentHeightList.Count; ++i)
                {
                    if (Math.Abs(selectedHeight - defaultFontHeight) > Math.Abs(currentHeightList[i] - defaultFontHeight))
                    {
                        selectedHeight = currentHeightList[i];
                    }
                }

                fontHeightComboBox.SetComboBoxSelectedIntValue(selectedHeight, false);
            }
            else
            {
                // An editable combo takes the default directly, even when that height is not in
                // the list.
                fontHeightComboBox.SetComboBoxSelectedIntValue(defaultFontHeight);
            }
        }

        /// <summary>
        /// Enables, checks and shows the style checkboxes by what the selected TrueType face
        /// offers. For bitmap faces or no face, every capability stays false: bold and italic are
        /// unchecked and all four boxes are hidden.
        /// </summary>
        private void UpdateTextFontStyle(bool bold, bool italic)
        {
            IFont font = this.GetCurrentSelectedFont();

            FontFamily fontFamily = null;
            bool canTrueTypeFontSupportBold = false;
            bool canTrueTypeFontSupportItalic = false;
            bool canTrueTypeFontSupportBoldItalic = false;
            bool canTrueTypeFontSupportRegular = false;
            bool trueTypeFontSupportUnderline = false;
            bool trueTypeFontSupportStrikeout = false;

            if (font != null && font.FontType == FontTypeEnum.TrueType)
            {
                TrueTypeFont trueTypeFont = font as TrueTypeFont;
                fontFamily = trueTypeFont.Family;

                // With special styles on, availability comes from the font family. Otherwise it
                // comes from font files FreeTypeAPI finds for each bold and italic combination,
                // and underline and strikeout are always allowed.
                if (Host.Settings.SupportSpecialFontStyles)
                {
                    canTrueTypeFontSupportBold = fontFamily.IsStyleAvailable(FontStyle.Bold);
                    canTrueTypeFontSupportItalic = fontFamily.IsStyleAvailable(FontStyle.Italic);
                    canTrueTypeFontSupportBoldItalic = fontFamily.IsStyleAvailable(FontStyle.Regular);
                    canTrueTypeFontSupportRegular = fontFamily.IsStyleAvailable(FontStyle.Regular);
                    trueTypeFontSupportUnderline = fontFamily.IsStyleAvailable(FontStyle.Underline);
                    trueTypeFontSupportStrikeout = fontFamily.IsStyleAvailable(FontStyle.Strikeout);
                }
                else
                {
                    canTrueTypeFontSupportRegular = FreeTypeAPI.ExistsTrueTypeFontFile(trueTypeFont.FontFaceName, false, false);
                    canTrueTypeFontSupportBold = FreeTypeAPI.ExistsTrueTypeFontFile(trueTypeFont.FontFaceName, true, false);
                    canTrueTypeFontSupportItalic = FreeTypeAPI.ExistsTrueTypeFontFile(trueTypeFont.FontFaceName, false, true);
                    canTrueTypeFontSupportBoldItalic = FreeTypeAPI.ExistsTrueTypeFontFile(trueTypeFont.FontFaceName, true, true);

                    trueTypeFontSupportUnderline = true;
                    trueTypeFontSupportStrikeout = true;
                }
            }

            // When bold is requested or italic is not, bold is settled first and italic is judged
            // against it. Otherwise italic is settled first. With only regular and bold files,
            // bold stays enabled, while italic is disabled and unchecked.
            if (bold || !italic)
            {
                boldCheckBox.Enabled = (canTrueTypeFontSupportBold || canTrueTypeFontSupportBoldItalic)
                                        && (canTrueTypeFontSupportRegular || canTrueTypeFontSupportItalic);
                // A style the user cannot toggle is forced to the face's only available state. The
                // local flag is updated so the next decision uses that state.
                if (!boldCheckBox.Enabled)
                {
                    boldCheckBox.Checked = canTrueTypeFontSupportBold || canTrueTypeFontSupportBoldItalic;
                    bold = boldCheckBox.Checked;
                }

                if (bold)
                {
                    italicCheckBox.Enabled = canTrueTypeFontSupportBoldItalic && canTrueTypeFontSupportBold;
                    if (!italicCheckBox.Enabled)
                        italicCheckBox.Checked = canTrueTypeFontSupportBoldItalic;
                }
                else
                {
                    italicCheckBox.Enabled = canTrueTypeFontSupportItalic && canTrueTypeFontSupportRegular;
                    if (!italicCheckBox.Enabled)
                        italicCheckBox.Checked = canTrueTypeFontSupportItalic;
                }
            }
            else
            {
                italicCheckBox.Enabled = canTrueTypeFontSupportItalic || canTrueTypeFontSupportBoldItalic;

                if (!italicCheckBox.Enabled)
                {
                    italicCheckBox.Checked = canTrueTypeFontSupportItalic || canTrueTypeFontSupportBoldItalic;
                    italic = italicCheckBox.Checked;
                }

                if (italic)
                {
                    boldCheckBox.Enabled = canTrueTypeFontSupportBoldItalic && canTrueTypeFontSupportItalic;
                    if (!boldCheckBox.Enabled)
                        boldCheckBox.Checked = canTrueTypeFontSupportBoldItalic;
                }
                else
                {
                    boldCheckBox.Enabled = canTrueTypeFontSupportBold && canTrueTypeFontSupportRegular;
                    if (!boldCheckBox.Enabled)
                        boldCheckBox.Checked = canTrueTypeFontSupportBold;
                }
            }

            underlineCheckBox.Enabled = trueTypeFontSupportUnderline;
            strikeoutCheckBox.Enabled = trueTypeFontSupportStrikeout;

            // Clearing a check here raises CheckedChanged, which reports the change to the
            // element.
            if (!underlineCheckBox.Enabled && underlineCheckBox.Checked)
                underlineCheckBox.Checked = false;

            if (!strikeoutCheckBox.Enabled && strikeoutCheckBox.Checked)
                strikeoutCheckBox.Checked = false;

            // All four boxes show or hide together, and they hide only when none can be toggled.
            bool shouldShowStyleCheckBox = boldCheckBox.Enabled || italicCheckBox.Enabled
                                            || underlineCheckBox.Enabled || strikeoutCheckBox.Enabled;

            boldCheckBox.Visible = shouldShowStyleCheckBox;
            italicCheckBox.Visible = shouldShowStyleCheckBox;
            underlineCheckBox.Visible = shouldShowStyleCheckBox;
            strikeoutCheckBox.Visible = shouldShowStyleCheckBox;
        }

        /// <summary>
        /// Grow is enabled below the last list entry and shrink above the first. An empty list
        /// leaves both at 0, so both are disabled.
        /// </summary>
        private void UpdateTextFontShrinkGrowButton()
        {
            int curFontHeight = 0;
            int minFontHeight = 0;
            int maxFontHeight = 0;

            if (fontHeightComboBox.Items.Count >= 1)
            {
                curFontHeight = fontHeightComboBox.GetComboBoxSelectedIntValue(0);
                minFontHeight = (int) fontHeightComboBox.Items[0];
                maxFontHeight = (int) fontHeightComboBox.Items[fontHeightComboBox.Items.Count - 1];
            }

            shrinkSizeButton.Enabled = curFontHeight > minFontHeight;
            growSizeButton.Enabled = curFontHeight < maxFontHeight;
        }

        private void UpdateWidthXList(double defaultValue)
        {
            double widthX = defaultValue;

            // A value of 0 or less keeps the current selection, and 1 is used when nothing is
            // selected.
            if (widthX <= 0)
                widthX = widthXComboBox.GetComboBoxSelectedDoubleValue(1);

            //Generate the width x from 1 to 10.
            if (widthXComboBox.Items.Count < 10)
            {
                widthXComboBox.Items.Clear();
                for (int i = 1; i <= 10; ++i)
                {
                    widthXComboBox.Items.Add((double) i);
                }
            }

            IFont curFont = GetCurrentSelectedFont();

            //Whether the width x list may include the half width
            bool isFlexible = false;

            // The combo is editable and always offers 0.5 only when the flexible setting is on,
            // the face is TrueType or none, and the element's data is not special text. Otherwise
            // 0.5 needs a static element or printer support for variable width.
            if (!(Host.Settings.TtfFlexibleWidthX
                && (curFont == null || curFont.FontType == FontTypeEnum.TrueType)
                && !TextBitmapGenerator.IsSpecialText(_textElement.Data)))
            {
                widthXComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                
                isFlexible = _textElement.IsStaticElement(false)
                                || _textElement.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.VariableWidthXSupport);
            }
            else
            {
                widthXComboBox.DropDownStyle = ComboBoxStyle.DropDown;
                isFlexible = true;
            }

            //Whether should reload width x list
            if (widthXComboBox.Items.Count == 11 && !isFlexible)
            {
                widthXComboBox.Items.RemoveAt(0);
            }
            else if (widthXComboBox.Items.Count == 10 && isFlexible)
            {
                widthXComboBox.Items.Insert(0, 0.5);
            }

            if (widthXComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                widthXComboBox.SetComboBoxSelectedDoubleValue(widthX, false);
                // A value missing from the fixed list, such as 2.5, falls back to 1.
                if (widthXComboBox.SelectedIndex < 0)
                {
                    widthXComboBox.SetComboBoxSelectedDoubleValue(1, false);
                }
            }
            else
                widthXComboBox.SetComboBoxSelectedDoubleValue(widthX, 3);
        }

        /// <summary>
        /// Update line and char space.
        /// </summary>
        private void UpdateTextFontCharLineSpace()
        {
            // Defaults with no selected height give zero-width ranges. Line space otherwise spans
            // minus one font height to two font heights.
            int fontHeight = fontHeightComboBox.GetComboBoxSelectedIntValue(0);
            string strToDraws = " ";
            int minLineSpace = -fontHeight;
            int maxLineSpace = fontHeight * 2;
            int lines = 0;

            // Only plain text kinds fit the line space to the printable bound. Barcode, shift,
            // date-time and counter elements keep the defaults.
            if (_textElement != null && !(_textElement is BarcodeElementModel) && !(_textElement is ShiftElementModel) &&
                                               !(_textElement is DatetimeElementModel) && !(_textElement is CounterElementModel))
            {
                string data = _textElement.Data;
                strToDraws = _textElement.GetDisplayData(data, Host.Settings.ElementDisplayFormat);
                Size substrateBoundSize = _textElement.PrintheadData.GetSubstrateJetBound().Size;
                int bindSize = substrateBoundSize.Height;
                // Rotated text at 90 or 270 degrees stacks its lines along the bound's width
                // instead of its height.
                if (_textElement.Rotation != 0 && _textElement.Rotation != 180)
                    bindSize = substrateBoundSize.Width;

                lines = GeneralUtility.GetTextLines(strToDraws);

                if (lines > 1)
                {
                    // Integer division truncates toward zero, which can overshoot for negative
                    // results, so the check lowers the value by one. With bound 101, height 40 and
                    // 3 lines, -19 / 2 gives -9, using 102 rows, so the maximum becomes -10.
                    maxLineSpace = (int)((bindSize - fontHeight * lines) / (lines - 1));
                    if (fontHeight * lines + (lines - 1) * maxLineSpace > bindSize)
                    {
                        maxLineSpace--;
                    }
                }
            }

            bool shouldExpand = false;

            // Recorded before the ranges change: a value pinned at the old maximum follows the new
            // maximum below.
            if (lineSpaceNumericUpDown.Maximum == lineSpaceNumericUpDown.Value)
                shouldExpand = true;

            charSpaceNumericUpDown.Maximum = 128;
            charSpaceNumericUpDown.Minimum = -fontHeight;
            lineSpaceNumericUpDown.Minimum = minLineSpace;
            // A maximum below minus one font height cannot be used, so it is replaced by 128.
            lineSpaceNumericUpDown.Maximum = maxLineSpace >= -fontHeight ? maxLineSpace : 128;

            bool containsSpecialText = TextBitmapGenerator.IsSpecialText(strToDraws);

            // Character spacing needs non-TrueType or non-special text, plus a paragraph element,
            // a static element, or printer support for variable character spacing.
            charSpaceNumericUpDown.Enabled = ((_textElement != null &&
                                                   ((_textElement.FontData.FontType != FontTypeEnum.TrueType || !containsSpecialText)
                                                    && (_textElement is ParaTextElementModel || _textElement.IsStaticElement(false) 
                                                            || _textElement.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.VariableCharSpaceSupport)))))
                                              && !(_textElement is BarcodeElementModel);

            bool isLineSpaceSupported = false;
            if (_textElement != null)
            {
                isLineSpaceSupported = ((_textElement.ElementType == ElementTypeEnum.Static && !(_textElement is DatetimeElementModel))
                                        || _textElement.ElementType == ElementTypeEnum.Variable)
                                        || _textElement is ParaTextElementModel;
            }

            // Line spacing is allowed for static non-date-time, variable and paragraph elements,
            // or for multi-line text with a usable maximum.
            lineSpaceNumericUpDown.Enabled = isLineSpaceSupported || (lines > 1 && (maxLineSpace >= -fontHeight));
            // Setting Value raises ValueChanged, which reports the reset to the element.
            if (!charSpaceNumericUpDown.Enabled)
                charSpaceNumericUpDown.Value = 0;

            if (!lineSpaceNumericUpDown.Enabled)
                lineSpaceNumericUpDown.Value = 0;
            else
            {
                // A negative line space returns to 0 whenever the new maximum allows it. Otherwise
                // it moves to the new maximum only if it sat at the old one.
                if (lineSpaceNumericUpDown.Value < 0)
                {
                    if (maxLineSpace < lineSpaceNumericUpDown.Value)
                        lineSpaceNumericUpDown.Value = Math.Max(maxLineSpace, lineSpaceNumericUpDown.Minimum);

                    if (lineSpaceNumericUpDown.Maximum >= 0)
                    {
                        lineSpaceNumericUpDown.Value = 0;
                    }
                    else
                    {
                        if (shouldExpand)
                        {
                            lineSpaceNumericUpDown.Value = lineSpaceNumericUpDown.Maximum;
                        }
                    }
                }
            }
        }
        #endregion
    }
}

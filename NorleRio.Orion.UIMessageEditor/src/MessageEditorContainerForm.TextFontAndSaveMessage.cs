/*
 * Keeps the ribbon's font, spacing, position and rotation controls in step with the editor's
 * active element, reads those controls back into a text element, and runs the save, clipboard and
 * undo commands. Font handlers set _ribbonDataInUpdating while they refresh dependent controls, so
 * change events raised by that refresh are ignored, and then call ribbonGroup_Font_ChangeCommitted
 * once. The style refresh decides which of bold, italic, underline and strikeout can be toggled
 * from the styles the selected TrueType font offers. The spacing refresh derives line-space limits
 * from the font height, the number of text lines and the printhead's jet bound. Saving writes the
 * message file, then queues uploads of its font files and the message file, plus reload jobs when
 * the message is printing or printing is forced, and runs them through the connection panel.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Communication;
using C1.Win.C1Ribbon;
using System.Drawing;

namespace NorleRio.Orion.UIMessageEditor
{
    public partial class MessageEditorContainerForm : C1.Win.C1Ribbon.C1RibbonForm
    {
        #region Ribbon data - UI update functions

        /// <summary>
        /// Sets Enabled, Pressed and Visible on the style buttons; bold and italic are the current
        /// button states, and a button that can't be toggled is forced to the only state the font
        /// allows. Example: a font with only bold and bold-italic files, bold=false, italic=false:
        /// the first branch runs, Bold.Enabled = true &amp;&amp; (false || false) = false, so Bold
        /// is pressed and bold becomes true; then Italic.Enabled = hasBoldItalic &amp;&amp; hasBold
        /// = true.
        /// </summary>
        private void RibbonData_UpdateTextFontStyle(bool bold, bool italic)
        {
            // With no selection, or a tag that is not an IFont, every flag below stays false, so
            // all four style buttons end up disabled and hidden.
            IFont font = null;
            if (ribbonComboBox_Font.SelectedItem != null)
            {
                font = ribbonComboBox_Font.SelectedItem.Tag as IFont;
            }

            System.Drawing.FontFamily fontFamily = null;
            bool hasBold = false, hasItalic = false, hasBoldItalic = false, hasRegular = false, hasUnderline = false, hasStrikeout = false;
            // Only TrueType fonts have selectable styles; any other font type leaves every flag
            // false.
            if (font != null && font.FontType == FontTypeEnum.TrueType)
            {
                TrueTypeFont trueTypeFont = (TrueTypeFont)font;
                fontFamily = trueTypeFont.Family;

                // With special style support, availability is asked of the System.Drawing font
                // family rather than of separate font files.
                if (Host.Settings.SupportSpecialFontStyles)
                {
                    hasBold = fontFamily.IsStyleAvailable(FontStyle.Bold);
                    hasItalic = fontFamily.IsStyleAvailable(FontStyle.Italic);
                    hasBoldItalic = fontFamily.IsStyleAvailable(FontStyle.Regular);
                    hasRegular = fontFamily.IsStyleAvailable(FontStyle.Regular);
                    hasUnderline = fontFamily.IsStyleAvailable(FontStyle.Underline);
                    hasStrikeout = fontFamily.IsStyleAvailable(FontStyle.Strikeout);
                }
                else
                {
                    // Without special style support, each style counts as available only when a
                    // separate font file exists.
                    hasRegular = FreeTypeAPI.ExistsTrueTypeFontFile(trueTypeFont.FontFaceName, false, false);
                    hasBold = FreeTypeAPI.ExistsTrueTypeFontFile(trueTypeFont.FontFaceName, true, false);
                    hasItalic = FreeTypeAPI.ExistsTrueTypeFontFile(trueTypeFont.FontFaceName, false, true);
                    hasBoldItalic = FreeTypeAPI.ExistsTrueTypeFontFile(trueTypeFont.FontFaceName, true, true);
                    // Underline and strikeout need no separate file, so they are offered for every
                    // TrueType font in this mode.
                    hasUnderline = true;
                    hasStrikeout = true;
                }
            }

            // Decides which button leads: bold leads when it is pressed or italic is not,
            // otherwise italic leads. The leading button is resolved first, and the other button
            // is then limited by the lead's final state.
            if (bold || !italic)
            {
                // Bold can toggle only if the font has a bold variant to switch to and a non-bold
                // variant to switch back to.
                ribbonButton_Font_Bold.Enabled = (hasBold || hasBoldItalic) && (hasRegular || hasItalic);
                if (!ribbonButton_Font_Bold.Enabled)
                {
                    ribbonButton_Font_Bold.Pressed = hasBold || hasBoldItalic;
                    // The local flag takes the forced state so the italic check below matches what
                    // the button now shows.
                    bold = ribbonButton_Font_Bold.Pressed;
                }

                if (bold)
                {
                    // With bold on, italic switches between bold and bold-italic, so both of those
                    // must exist.
                    ribbonButton_Font_Italic.Enabled = hasBoldItalic && hasBold;
                    if (!ribbonButton_Font_Italic.Enabled) ribbonButton_Font_Italic.Pressed = hasBoldItalic;
                }
                else
                {
                    ribbonButton_Font_Italic.Enabled = hasItalic && hasRegular;
                    if (!ribbonButton_Font_Italic.Enabled) ribbonButton_Font_Italic.Pressed = hasItalic;
                }
            }
            else
            {
                // Mirror of the bold-led branch with the roles of bold and italic swapped.
                ribbonButton_Font_Italic.Enabled = (hasItalic || hasBoldItalic) && (hasRegular || hasBold);
                if (!ribbonButton_Font_Italic.Enabled)
                {
                    ribbonButton_Font_Italic.Pressed = hasItalic || hasBoldItalic;
                    italic = ribbonButton_Font_Italic.Pressed;
                }

                if (italic)
                {
                    ribbonButton_Font_Bold.Enabled = hasBoldItalic && hasItalic;
                    if (!ribbonButton_Font_Bold.Enabled) ribbonButton_Font_Bold.Pressed = hasBoldItalic;
                }
                else
                {
                    ribbonButton_Font_Bold.Enabled = hasBold && hasRegular;
                    if (!ribbonButton_Font_Bold.Enabled) ribbonButton_Font_Bold.Pressed = hasBold;
                }
            }

            ribbonButton_Font_Underline.Enabled = hasUnderline;
            ribbonButton_Font_Strikeout.Enabled = hasStrikeout;

            // A disabled underline or strikeout button is unpressed so that
            // RibbonData_GetTextElementProperty_FontData does not read a style the font can't
            // show.
            if (!ribbonButton_Font_Underline.Enabled && ribbonButton_Font_Underline.Pressed)
                ribbonButton_Font_Underline.Pressed = false;

            if (!ribbonButton_Font_Strikeout.Enabled && ribbonButton_Font_Strikeout.Pressed)
                ribbonButton_Font_Strikeout.Pressed = false;

            // When no style button is usable, for example for a non-TrueType font, all four
            // buttons and the separator are hidden together.
            bool enabled = (ribbonButton_Font_Bold.Enabled || ribbonButton_Font_Italic.Enabled || ribbonButton_Font_Underline.Enabled) || ribbonButton_Font_Strikeout.Enabled;
            ribbonSeparator_Font_Separator.Enabled = enabled;
            ribbonButton_Font_Bold.Visible = enabled;
            ribbonButton_Font_Italic.Visible = enabled;
            ribbonButton_Font_Underline.Visible = enabled;
            ribbonButton_Font_Strikeout.Visible = enabled;
            ribbonSeparator_Font_Separator.Visible = enabled;
        }

        /// <summary>
        /// Shrink and grow are enabled against the tags of the first and last items of the height
        /// list. Example: items 8 to 32 with 32 selected leaves grow disabled and shrink enabled;
        /// with an empty list height, min and max are all 0, so both are disabled.
        /// </summary>
        private void RibbonData_UpdateTextFont_ShrinkGrow()
        {
            int height = 0;
            int min = 0;
            int max = 0;
            if (ribbonComboBox_Font_Height.Items.Count >= 1)
            {
                height = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_Height, 0);
                min = (int)ribbonComboBox_Font_Height.Items[0].Tag;
                max = (int)ribbonComboBox_Font_Height.Items[ribbonComboBox_Font_Height.Items.Count - 1].Tag;
            }
            ribbonButton_Font_ShrinkFont.Enabled = height > min;
            ribbonButton_Font_GrowFont.Enabled = height < max;

            bool enabled = false;
            // The bottom toolbar stays enabled if at least one non-separator item on it is
            // enabled.
            foreach(RibbonItem ri in ribbonToolBar_Font_BottomToolbar.Items)
            {
                if (ri.Enabled && !(ri is RibbonSeparator))
                {
                    enabled = true;
                    break;
                }
            }
            ribbonToolBar_Font_BottomToolbar.Enabled = enabled;
        }

        /// <summary>
        /// Sets range, enabled state and value of the character and line space boxes. textToUse
        /// replaces the element's text when given; null means the element's own data is used.
        /// Default line-space range is -fontHeight to 2*fontHeight, e.g. -16 to 32 for height 16.
        /// </summary>
        private void RibbonData_UpdateTextFontCharLineSpace(TextElementModel textElement, string textToUse)
        {
            int fontHeight = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_Height, 0);
            string displayText = " ";
            int minLineSpace = -fontHeight;
            int maxLineSpace = fontHeight * 2;
            int lines = 0;
            bool VariableLengthLines = false;
            // Barcode, shift, datetime and counter elements keep the default range and a
            // single-space display text.
            if (textElement != null && (!(textElement is BarcodeElementModel) && !(textElement is ShiftElementModel) && !(textElement is DatetimeElementModel) && !(textElement is CounterElementModel)))
            {
                string dataText = textToUse;
                if (textToUse == null)
                {
                    dataText = textElement.Data;
                    displayText = textElement.GetDisplayData(dataText, Host.Settings.ElementDisplayFormat);
                }
                else displayText = textToUse;

                Size size = textElement.PrintheadData.GetSubstrateJetBound().Size;
                int heightToUse = size.Height;
                // At 90 or 270 degrees the lines stack across the element's width, so the width
                // limits them.
                if (textElement.Rotation != 0 && textElement.Rotation != 180)
                    heightToUse = size.Width;

                lines = GeneralUtility.GetTextLines(displayText);
                if (lines > 1)
                {
                    int overflowHeight = 0;
                    if (textElement.TrimWhitespace)
                    {
                        overflowHeight = textElement.FontData.Height * lines + textElement.LineSpace * (lines - 1) - textElement.Bound.Height;
                    }
                    // Largest spacing that still fits all lines. Example: heightToUse 100,
                    // fontHeight 16, 3 lines: (100-48)/2 = 26, and 48+52 = 100 fits. Integer
                    // division truncates toward zero, so negative results can be one too large:
                    // heightToUse 41 gives (41-48)/2 = -3, 48-6 = 42 > 41, so the check lowers it
                    // to -4.
                    maxLineSpace = (heightToUse - (fontHeight * lines)) / (lines - 1);
                    if ((fontHeight * lines + (lines - 1) * maxLineSpace) > heightToUse)
                    {
                        maxLineSpace--;
                    }
                }

                VariableLengthLines = textElement.PrintheadData.ContainsVariableLengthLines(dataText);
            }

            // Remembers, before the ranges change, whether line space sat at its maximum, so it
            // can be kept at the new maximum below.
            bool isLineSpaceMax = false;
            if (ribbonNumericBox_Font_LineSpace.Maximum == ribbonNumericBox_Font_LineSpace.Value)
                isLineSpaceMax = true;

            ribbonNumericBox_Font_CharacterSpace.Maximum = 128;
            ribbonNumericBox_Font_CharacterSpace.Minimum = -fontHeight;
            ribbonNumericBox_Font_LineSpace.Minimum = minLineSpace;
            // If even the fullest overlap can't fit the lines, the maximum falls back to 128.
            // Example: heightToUse 10, fontHeight 16, 3 lines gives (10-48)/2 = -19, which is
            // below -16.
            ribbonNumericBox_Font_LineSpace.Maximum = maxLineSpace >= -fontHeight ? maxLineSpace : 128;

            bool isSpecialText = TextBitmapGenerator.IsSpecialText(displayText);
            bool spacingEnabled;
            // TrueType text that TextBitmapGenerator reports as special gets no spacing; otherwise
            // spacing needs paragraph text, a static element, or a printer that supports
            // multi-line TrueType messages.
            if (textElement != null && (textElement.FontData.FontType != FontTypeEnum.TrueType || !isSpecialText))
                spacingEnabled = (textElement is ParaTextElementModel) || textElement.IsStaticElement(false) || textElement.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.TrueTypeFontMultiLineMessage);
            else
                spacingEnabled = false;

            ribbonNumericBox_Font_CharacterSpace.Enabled = spacingEnabled && !(textElement is BarcodeElementModel);
            bool enabled = false;
            if (textElement != null)
            {
                enabled = (textElement.ElementType == ElementTypeEnum.Static && !(textElement is DatetimeElementModel))
                    || textElement.ElementType == ElementTypeEnum.Variable || textElement is ParaTextElementModel;
            }
            // && binds tighter than ||, so line space is enabled for the element types above or
            // for multi-line text with a usable maximum.
            ribbonNumericBox_Font_LineSpace.Enabled = enabled || lines > 1 && maxLineSpace >= -fontHeight;

            // Enabled can only be true when textElement is non-null, so the element is read only
            // in that case; disabled boxes are set to 0.
            int spaceValue = ribbonNumericBox_Font_CharacterSpace.Enabled ? textElement.CharacterSpace : 0;
            SafeSetRibbonNumericBoxValue(ribbonNumericBox_Font_CharacterSpace, spaceValue);

            spaceValue = ribbonNumericBox_Font_LineSpace.Enabled ? textElement.LineSpace : 0;
            // A negative line space is checked against the new limits so it does not survive a
            // change that no longer allows it.
            if (ribbonNumericBox_Font_LineSpace.Enabled)
            {
                if (ribbonNumericBox_Font_LineSpace.Value < 0)
                {
                    // Clamps the value down to the new maximum.
                    if (maxLineSpace < ribbonNumericBox_Font_LineSpace.Value)
                        spaceValue = maxLineSpace;

                    // On refreshes driven by the element itself (textToUse null), a negative value
                    // becomes 0 when the new maximum allows 0, or follows the new maximum if it
                    // was at the maximum before.
                    if (textToUse == null)
                    {
                        if (ribbonNumericBox_Font_LineSpace.Maximum >= 0)
                        {
                            spaceValue = 0;
                        }
                        else if(isLineSpaceMax)
                        {
                            spaceValue = (int)ribbonNumericBox_Font_LineSpace.Maximum;
                        }
                    }
                }
            }
            SafeSetRibbonNumericBoxValue(ribbonNumericBox_Font_LineSpace, spaceValue);
        }

        /// <summary>
        /// Copies the ribbon values into the text element. The font is replaced only when one could
        /// be built and differs from the current one; the width ratio defaults to 1.0; disabled
        /// spacing boxes write 0 so values the user can't see are not kept.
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

            double ratio = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_WidthX, 1.0);
            text.WidthX = ratio;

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
        /// Builds FontData from the font combo and the typed height. Returns null when the height
        /// text is not an integer, no font is selected, the type is unknown, a non-TrueType font
        /// has no listed height selected, or the font manager returns no font. Only TrueType fonts
        /// get an explicit height and style flags.
        /// </summary>
        private FontData RibbonData_GetTextElementProperty_FontData()
        {
            int height = 8;
            if (int.TryParse(ribbonComboBox_Font_Height.TextBox.Text, out height))
            {
                if (ribbonComboBox_Font.SelectedItem != null && ribbonComboBox_Font.SelectedItem.Tag != null)
                {
                    IFont font = ribbonComboBox_Font.SelectedItem.Tag as IFont;
                    FontTypeEnum type = font.FontType;
                    if (type != FontTypeEnum.Unknown)
                    {
                        // Non-TrueType fonts must use a height picked from the list, while
                        // TrueType fonts accept any typed height.
                        if (type == FontTypeEnum.TrueType || ribbonComboBox_Font_Height.SelectedItem != null)
                        {
                            string name = font.FontFaceName;
                            IFont newFont = Host.FontManagerInstance.GetFont(name, height, type);
                            if (newFont != null)
                            {
                                FontData fontData = new FontData();
                                fontData.Font = newFont;
                                if (type == FontTypeEnum.TrueType)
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

        /// <summary>
        /// Sets the position box limits from the element's own minimum and maximum location before
        /// the values are written, then fills id, name and rotation.
        /// </summary>
        private void RibbonData_SetElementProperty_PositionRotation(ElementModel element)
        {
            Rectangle bound = element.Bound;
            Point min;
            Point max;
            element.GetMinMaxElementLocation(out min, out max);
            ribbonNumericBox_Position_X.Minimum = min.X;
            ribbonNumericBox_Position_X.Maximum = max.X;
            ribbonNumericBox_Position_Y.Minimum = min.Y;
            ribbonNumericBox_Position_Y.Maximum = max.Y;

            Point location = element.Location;
            //No need to check here, because it is already checked inside
            SafeSetRibbonNumericBoxValue(ribbonNumericBox_Position_X, location.X);
            SafeSetRibbonNumericBoxValue(ribbonNumericBox_Position_Y, location.Y);

            ribbonTextBox_Element_Id.Text = element.Id;
            ribbonTextBox_Element_Name.Text = element.Name;

            // Rotation buttons are enabled first because the choice of pressed button below checks
            // Enabled.
            RibbonData_UpdateRotationButtonStatus(element.AllowedRotationValues);

            //no need to check here, because we are using a finite set mapped here
            int rotation = element.Rotation;
            // A rotation that is not allowed, or not 0, 90, 180 or 270, falls back to pressing the
            // 0 button.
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
        /// 0 degrees is always enabled; the others only when listed, e.g. {0, 180} enables the 0
        /// and 180 buttons only.
        /// </summary>
        private void RibbonData_UpdateRotationButtonStatus(int[] rotationValues)
        {
            ribbonToggleButton_Rotation0.Enabled = true; //This is always enabled
            ribbonToggleButton_Rotation90.Enabled = Array.IndexOf(rotationValues, 90) >= 0;
            ribbonToggleButton_Rotation180.Enabled = Array.IndexOf(rotationValues, 180) >= 0;
            ribbonToggleButton_Rotation270.Enabled = Array.IndexOf(rotationValues, 270) >= 0;
        }

        #endregion

        #region Ribbon event handler

        /// <summary>
        /// Overwrites the current message file, with no forced print.
        /// </summary>
        private void ribbonButton_File_Save_Click(object sender, EventArgs e)
        {
            SaveMessage(_message, null, false);
        }

        /// <summary>
        /// The name dialog opens with the current name; saving happens only when the dialog is
        /// confirmed with a non-empty name, so cancelling changes nothing.
        /// </summary>
        private void ribbonButton_File_SaveAs_Click(object sender, EventArgs e)
        {
            string newMessageName = null;
            using (MessageNameEditorForm msgNameEditor = new MessageNameEditorForm())
            {
                msgNameEditor.SetData(_message.MessageName);
                if (msgNameEditor.EditDataUI(this, _printer))
                {
                    newMessageName = msgNameEditor.GetData() as string;
                }
            }

            if (!string.IsNullOrEmpty(newMessageName))
            {
                SaveMessage(_message, newMessageName, false);
            }
        }

        /// <summary>
        /// Forcing print queues the reload jobs even when this message is not the one printing.
        /// </summary>
        private void ribbonButton_File_SaveAndPrint_Click(object sender, EventArgs e)
        {
            SaveMessage(_message, null, true);
        }

        private void ribbonButton_File_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ribbonButton_Clipboard_Copy_Click(object sender, EventArgs e)
        {
            _editor.Copy();
        }

        /// <summary>
        /// Copy runs before delete so the clipboard gets the elements before they are removed.
        /// </summary>
        private void ribbonButton_Clipboard_Cut_Click(object sender, EventArgs e)
        {
            _editor.Copy();
            _editor.Delete(true);
        }

        private void ribbonButton_Clipboard_Delete_Click(object sender, EventArgs e)
        {
            _editor.Delete(false);
        }

        private void ribbonButton_Clipboard_Paste_Click(object sender, EventArgs e)
        {
            // Pastes at the undefined location with auto-scaling off.
            _editor.Paste(MessageEditorForm._UNDEFINED_LOCATION, MessageAutoScaleModeEnum.AutoScaleOff, false);
        }

        private void ribbonButton_Message_Undo_Click(object sender, EventArgs e)
        {
            _editor.UndoManager.Undo();
        }

        private void ribbonButton_Message_Redo_Click(object sender, EventArgs e)
        {
            _editor.UndoManager.Redo();
        }

        #region Save message action

        /// <summary>
        /// Used in MessageEditorContainerForm to save message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="newMessageName">If value is null, save over current message file; 
        /// else save to future message with new message name.</param>
        /// <returns></returns>
        private bool SaveMessage(MessageModel message, string newMessageName, bool forceSendToPrint)
        {
            // Any exception from writing the file ends the save before any printer job is built.
            try
            {
                if (string.IsNullOrEmpty(newMessageName))
                {
                    message.Save();
                }
                else
                {
                    // The new file goes into the current file's folder with the .orion extension,
                    // e.g. name Label2 gives Label2.orion there.
                    string fullName = NorleRio.Orion.Utility.FileIOUtility.GetPathNameFromFullPath(message.MessageFileFullName) + newMessageName + ".orion";
                    message.SaveAsFile(fullName);
                }
                // _messageSaved is set only after the write succeeds.
                _messageSaved = true;
            }
            catch (Exception e)
            {
                // The error box appears only for a non-empty exception message; false is returned
                // either way.
                if (!string.IsNullOrEmpty(e.Message))
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("MSGEDITOR_ERROR_SAVEMESSAGE", e.Message));
                return false;
            }

            List<PrinterConnectionModel.PrinterJob> connJobs = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob connJob = null;

            // #2. Download files to printer
            IList<PrinterModel> printers = _message.GetPrinters();
            // Font files are collected for the serial number of the first printer returned by the
            // message.
            List<string> fontFullFilenameList = _message.GetFontFiles(printers[0].SerialNo, false);
            foreach (string file in fontFullFilenameList)
            {
                string source = file;
                // Each font goes to the printer's FTP font folder under the name
                // GenerateFontFileNameForPrinter gives it.
                string filename = Host.ORION_PRINTER_FTP_FONT_FOLDER + FontData.GenerateFontFileNameForPrinter(FileIOUtility.GetFileNameFromFullPath(file));
                // UploadFile jobs take a two-item string array: source path, then destination
                // path.
                object param = new string[2] { source, filename };
                connJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.UploadFile,
                    param, null);
                connJob.Title = FileIOUtility.GetFileNameFromFullPath(source);
                connJobs.Add(connJob);
            }

            {
                // The message file is queued after all font files.
                string source = _message.MessageFileFullName;
                string filename = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + FileIOUtility.GetFileNameFromFullPath(source);
                object param = new string[2] { source, filename };
                connJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.UploadFile,
                    param, null);
                connJob.Title = FileIOUtility.GetFileNameFromFullPath(source);
                connJobs.Add(connJob);
            }

            // #3a. Reload the message if printing is forced or it is the message currently being printed
            string printingMessage = _printer.PrinterConnection.StatusData.PrintingMessage;
            // The message counts as printing when its name equals the one the connection status
            // reports.
            if (forceSendToPrint || printingMessage == _message.MessageName)
            {
                // Printers with ReloadMessage get one reload job; others get an UpdateMessage job
                // followed by a RebuildMessage job, in that order.
                if (_printer.IsFeatureSupported(PrinterFeatureEnum.ReloadMessage))
                {
                    connJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ReloadMessage,
                        _message.MessageName, null);
                    connJob.Title = ThisUtils.GetResourceString("MSGEDITOR_TITLE_REBUIDMESSAGE");
                    connJobs.Add(connJob);
                }
                else
                {
                    connJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.UpdateMessage,
                        _message.MessageName, null);
                    connJobs.Add(connJob);

                    connJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.RebuildMessage,
                        null, null);
                    connJob.Title = ThisUtils.GetResourceString("MSGEDITOR_TITLE_REBUIDMESSAGE");
                    connJobs.Add(connJob);
                }

                // _messagePrinted is set once the print jobs are queued, before they run.
                _messagePrinted = true;
            }

            // The return value reflects only the printer jobs, since the file was already saved.
            bool result = _connectionPanel.ExecuteCancellableSimplePrinterJobs(this, _printer,
                ThisUtils.GetResourceString("MSGEDITOR_TITLE_SAVEMESSAGE"), ThisUtils.GetResourceString("MSGEDITOR_INFO_SAVEMESSAGE"), connJobs);
            return result;
        }
        #endregion

        /// <summary>
        /// A new font rebuilds the height list first, then styles, then spacing, since the spacing
        /// refresh reads the selected height.
        /// </summary>
        private void ribbonComboBox_Font_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                TextElementModel textElement = _editor.GetActiveElement() as TextElementModel;
                if (textElement != null)
                {
                    RibbonData_UpdateTextFontHeightList(textElement, -1);
                    RibbonData_UpdateTextFontStyle();
                    RibbonData_UpdateTextFontCharLineSpace(textElement, null);
                }
                _ribbonDataInUpdating = false;
                ribbonGroup_Font_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Clamps the typed height into the list's range; min is 4 and max 0 with an empty list,
        /// and max 0 turns off the upper clamp. Example: items 8 to 72 and typed 100 sets the text
        /// to 72.
        /// </summary>
        private void ribbonComboBox_Font_Height_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                int height = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_Height, 0);
                int min = 4;
                int max = 0;
                if (ribbonComboBox_Font_Height.Items.Count > 0)
                {
                    min = (int)ribbonComboBox_Font_Height.Items[0].Tag;
                    max = (int)ribbonComboBox_Font_Height.Items[ribbonComboBox_Font_Height.Items.Count - 1].Tag;
                }

                if (height < min) ribbonComboBox_Font_Height.Text = min.ToString();
                if (height > max && max > 0) ribbonComboBox_Font_Height.Text = max.ToString();

                RibbonData_UpdateTextFont_ShrinkGrow();

                TextElementModel textElement = _editor.GetActiveElement() as TextElementModel;
                RibbonData_UpdateTextFontCharLineSpace(textElement, null);
                _ribbonDataInUpdating = false;
                ribbonGroup_Font_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Re-derives the style buttons from their current pressed states, then commits.
        /// </summary>
        private void ribbonButton_Font_Bold_Click(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                RibbonData_UpdateTextFontStyle();
                _ribbonDataInUpdating = false;
                ribbonGroup_Font_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Italic shares the bold handler because the style refresh reads both buttons.
        /// </summary>
        private void ribbonButton_Font_Italic_Click(object sender, EventArgs e)
        {
            ribbonButton_Font_Bold_Click(sender, e);
        }

        /// <summary>
        /// Underline and strikeout don't affect other buttons, so they commit directly.
        /// </summary>
        private void ribbonButton_Font_Underline_Click(object sender, EventArgs e)
        {
            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        private void ribbonButton_Font_Strikeout_Click(object sender, EventArgs e)
        {
            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Scans the height list upward and selects the first listed height above the current one;
        /// selecting it raises the height handler, which clamps and commits. Example: items 8, 10,
        /// 12 with current 10 selects 12; with no larger item nothing changes.
        /// </summary>
        private void ribbonButton_Font_GrowFont_Click(object sender, EventArgs e)
        {
            TextElementModel textElement = _editor.GetActiveElement() as TextElementModel;
            if (textElement != null)
            {
                int current = textElement.FontData.Height;

                int height = 65535;
                int i = 0;
                for (; i < ribbonComboBox_Font_Height.Items.Count; i++)
                {
                    C1.Win.C1Ribbon.Data.C1CollectionItemBase cbb = ribbonComboBox_Font_Height.Items[i];
                    RibbonButton rb = cbb as RibbonButton;
                    if (int.TryParse(rb.Text, out height))
                    {
                        if (current < height)
                        {
                            ribbonComboBox_Font_Height.SelectedItem = rb;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans the height list from the end and selects the first listed height below the current
        /// one, e.g. 10 from 8, 10, 12 with current 12.
        /// </summary>
        private void ribbonButton_Font_ShrinkFont_Click(object sender, EventArgs e)
        {
            TextElementModel textElement = _editor.GetActiveElement() as TextElementModel;
            if (textElement != null)
            {
                int current = textElement.FontData.Height;

                int height = 65535;
                for (int i = ribbonComboBox_Font_Height.Items.Count - 1; i >= 0; i--)
                {
                    C1.Win.C1Ribbon.Data.C1CollectionItemBase cbb = ribbonComboBox_Font_Height.Items[i];
                    RibbonButton rb = cbb as RibbonButton;
                    if (int.TryParse(rb.Text, out height))
                    {
                        if (current > height)
                        {
                            ribbonComboBox_Font_Height.SelectedItem = rb;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spacing changes commit directly without the update guard.
        /// </summary>
        private void ribbonNumericBox_Font_CharacterSpace_ValueChanged(object sender, EventArgs e)
        {
            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        private void ribbonNumericBox_Font_LineSpace_ValueChanged(object sender, EventArgs e)
        {
            ribbonGroup_Font_ChangeCommitted(sender, e);
        }

        #endregion
    }
}

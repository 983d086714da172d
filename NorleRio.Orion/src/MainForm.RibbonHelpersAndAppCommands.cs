/*
 * Fills the ribbon's text controls from a selected text element, and holds the ribbon's
 * application-menu, message, print-node and tools command handlers for the main form.
 * RibbonData_SetTextProperty pushes element state into toggle buttons, numeric boxes and the embed
 * combo box. It relies on small helpers that find combo items by their Tag, read typed values back
 * from a selection or from typed text, and clamp numeric box values to their range. Many App and
 * Message handlers only forward to the File or Message handlers, so one code path serves several
 * buttons. The other handlers delegate to the print-node panel, the current message editor or
 * Host, and the options, printer-upgrade and license-check paths show modal dialogs and change
 * shared Host settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Properties;
using NorleRio.Orion.UI;
using NorleRio.Orion.UISquidCheckLog;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        /// <summary>
        /// Set ribbon data of a text element
        /// </summary>
        /// <param name="textElement">text element</param>
        private void RibbonData_SetTextProperty(TextElementModel textElement)
        {
            // The element's raw data is used twice below: it fills the text data control, and it
            // drives the font, character and line-spacing update.
            string partOfElementData = textElement.Data;
            // Starts as an empty list and is replaced by the printhead's list of elements that may
            // be embedded into this one.
            List<ElementModel> embeddingElements = new List<ElementModel>();
            string selectedFontCharMapperId = string.Empty;

            if (textElement != null)
            {
                // Elements which can be embedded into this element
                embeddingElements = textElement.PrintheadData.GetElementListForEmbedding(textElement);

                selectedFontCharMapperId = textElement.FontData.Font.FontCharMapperId;
            }

            RibbonData_SetTextDataControlData(partOfElementData, textElement);
            // Rebuilds the embed combo from those elements and from the printhead's constant and
            // production-counter lists. The previous selection is kept when its tag is still
            // present.
            PopulateEmbedList(embeddingElements, textElement);
            RibbonData_UpdateTextFontCharLineSpace(textElement, textElement.Data);

            //
            // Alignment
            //
            ElementAlignmentEnum alignment = textElement.Alignment;

            // Horizontal alignment is read from the column part of the alignment value. Each Top,
            // Middle or Bottom variant of Center, Right or Justify presses the matching button,
            // and every other value presses left-justified. Example: MiddleRight presses the
            // right-justified button, and BottomLeft falls through to left-justified.
            if (alignment == ElementAlignmentEnum.TopCenter
                || alignment == ElementAlignmentEnum.MiddleCenter
                || alignment == ElementAlignmentEnum.BottomCenter)
            {
                ribbonToggleButton_Text_CenterJustified.Pressed = true;
            }
            else if (alignment == ElementAlignmentEnum.TopRight
                    || alignment == ElementAlignmentEnum.MiddleRight
                    || alignment == ElementAlignmentEnum.BottomRight)
            {
                ribbonToggleButton_Text_RightJustified.Pressed = true;
            }
            else if (alignment == ElementAlignmentEnum.TopJustify
                    || alignment == ElementAlignmentEnum.MiddleJustify
                    || alignment == ElementAlignmentEnum.BottomJustify)
            {
                ribbonToggleButton_Text_Justify.Pressed = true;
            }
            else
            {
                ribbonToggleButton_Text_LeftJustified.Pressed = true;
            }

            //
            // ParaTextElementModel's alignment
            //
            ParaTextElementModel paraText = textElement as ParaTextElementModel;

            // Height permission, vertical alignment and auto font size exist only on paragraph
            // text. For a plain text element these controls are left as they were.
            if (paraText != null)
            {
                // Allow set height
                ribbonCheckBox_Text_AllowSetHeight.Checked = paraText.AllowSetHeight;

                //
                // Vertical alignment
                //
                if (alignment == ElementAlignmentEnum.MiddleLeft
                    || alignment == ElementAlignmentEnum.MiddleCenter
                    || alignment == ElementAlignmentEnum.MiddleRight
                    || alignment == ElementAlignmentEnum.MiddleJustify)
                {
                    ribbonToggleButton_Text_AlignMiddle.Pressed = true;
                }
                else if (alignment == ElementAlignmentEnum.BottomLeft
                        || alignment == ElementAlignmentEnum.BottomCenter
                        || alignment == ElementAlignmentEnum.BottomRight
                        || alignment == ElementAlignmentEnum.BottomJustify)
                {
                    ribbonToggleButton_Text_AlignBottom.Pressed = true;
                }
                else
                {
                    // Any Top variant, and any value not listed in the two tests above, selects
                    // top alignment.
                    ribbonToggleButton_Text_AlignTop.Pressed = true;
                }

                //
                // Auto font
                //
                ribbonCheckBox_Text_AutoFontSize.Checked = paraText.AutoFontHeight;

                // The maximum auto font size box has the current font height as its lower bound.
                // Its upper bound is the larger of the bound height and the font height, so
                // Maximum never falls below Minimum. Example: a font height of 12 and a bound
                // height of 8 give a range of 12 to 12.
                ribbonNumericBox_Text_MaxFontSize.Minimum = (decimal)paraText.FontData.Height;
                ribbonNumericBox_Text_MaxFontSize.Maximum = (decimal)Math.Max(paraText.Bound.Height, paraText.FontData.Height); // The bigger value of the element's height and the font height
                // The stored MaxFontHeight is clamped into the new range rather than assigned
                // directly. Example: 40 with a range of 12 to 30 is shown as 30.
                SafeSetRibbonNumericBoxValue(ribbonNumericBox_Text_MaxFontSize, (decimal)paraText.MaxFontHeight);
            }
        }

        /// <summary>
        /// Rebuilds the embed combo box in three groups. Embeddable elements are tagged with the
        /// element object itself, and constants and production counter IDs are tagged with their
        /// key string. The previous selection is then restored by tag. Tags are compared with
        /// Equals, so a previously selected element is found again only if an equal object is still
        /// offered.
        /// </summary>
        private void PopulateEmbedList(List<ElementModel> embeddingElements, ElementModel element)
        {
            // Backup the selected item
            object data = null;

            // The selected tag is saved before Clear discards the items it belongs to.
            if (ribbonComboBox_Data_Embed.SelectedItem != null)
            {
                data = ribbonComboBox_Data_Embed.SelectedItem.Tag;
            }

            // Populate ribbonComboBox_Data_Embed
            ribbonComboBox_Data_Embed.Items.Clear();
            // The typed text is cleared as well, so no stale text remains when the restore below
            // finds nothing.
            ribbonComboBox_Data_Embed.Text = string.Empty;

            // Elements
            foreach (ElementModel item in embeddingElements)
            {
                string displayData = item.GetDisplayData(Host.Settings.ElementDisplayFormat);
                // Line breaks are shown as visible markers so each entry stays on one line.
                // Replacement runs before truncation, so the markers count toward the 50-character
                // limit. Example: a 60-character string is cut to its first 50 characters plus
                // "...".
                displayData = displayData.Replace("\n", "<LF>").Replace("\r", "<CR>");
                // too long and short
                if (displayData.Length > 50)
                    displayData = displayData.Substring(0, 50) + "...";

                RibbonButton newButton = new RibbonButton();
                // The caption is the element's info name followed by its shortened display data.
                // The tag holds the element itself.
                newButton.Text = item.InfoName + " - " + displayData;
                newButton.Tag = item;

                ribbonComboBox_Data_Embed.Items.Add(newButton);
            }

            // Constants
            IDictionary<string, string> constDictionary = element.PrintheadData.GetConstantListForEmbedding(element);

            foreach (KeyValuePair<string, string> item in constDictionary)
            {
                // Constants are shown as value then key, but only the key is stored as the tag.
                RibbonButton newButton = new RibbonButton(item.Value + " - " + item.Key);
                newButton.Tag = item.Key;

                ribbonComboBox_Data_Embed.Items.Add(newButton);
            }

            // ProdCounterSysID
            constDictionary = element.PrintheadData.GetProdCounterSysIDListForEmbedding(element);

            foreach (KeyValuePair<string, string> item in constDictionary)
            {
                // Production counter IDs show the key, with " - value" appended only when the
                // value is non-empty. Example: key "C1" with value "Line" shows "C1 - Line", and
                // with an empty value shows just "C1".
                string displayString = item.Key;

                if (!string.IsNullOrEmpty(item.Value))
                    displayString += " - " + item.Value;

                RibbonButton newButton = new RibbonButton(displayString);
                newButton.Tag = item.Key;

                ribbonComboBox_Data_Embed.Items.Add(newButton);
            }

            // Resume the selected item
            RibbonData_SelectRibbonComboBoxItemByTag(ribbonComboBox_Data_Embed, data);

            // If resume is failure, select the first item
            if (ribbonComboBox_Data_Embed.SelectedItem == null && ribbonComboBox_Data_Embed.Items.Count > 0)
            {
                // When the old tag is gone, or nothing was selected before, the first item is
                // selected. This keeps the embed button usable after every rebuild that produced
                // items.
                ribbonComboBox_Data_Embed.SelectedIndex = 0;
            }

            // The combo is enabled only when it has items. The embed button is enabled only when
            // something is selected, which after the fallback above happens exactly when items
            // exist.
            ribbonComboBox_Data_Embed.Enabled = ribbonComboBox_Data_Embed.Items.Count > 0;
            ribbonButton_Data_Embed.Enabled = ribbonComboBox_Data_Embed.SelectedItem != null;
        }

        /// <summary>
        /// Set value of RibbonNumericBox even if the value is out of range
        /// </summary>
        /// <param name="numericBox">The numeric box to be set</param>
        /// <param name="value">Value</param>
        private void SafeSetRibbonNumericBoxValue(RibbonNumericBox numericBox, decimal value)
        {
            // Clamps to the box's range. Example: with a range of 1 to 10, a value of 0 sets 1, 15
            // sets 10 and 5 sets 5.
            if (value < numericBox.Minimum)
                numericBox.Value = numericBox.Minimum;
            else if (value > numericBox.Maximum)
                numericBox.Value = numericBox.Maximum;
            else
                numericBox.Value = value;
        }

        /// <summary>
        /// Get DateTime's time part
        /// </summary>
        /// <param name="control">RibbonTimePicker</param>
        /// <returns>DateTime</returns>
        private DateTime GetRibbonTimePickerValue(RibbonTimePicker control)
        {
            // Reads the picker through DatetimeElementModel's time-part helper. It is paired with
            // SetRibbonTimePickerValue below, which writes only hours, minutes and seconds.
            return DatetimeElementModel.GetTimePartOfDateTime(control.Value);
        }

        /// <summary>
        /// Set DateTime's time part
        /// </summary>
        /// <param name="control">RibbonTimePicker</param>
        /// <param name="datetime">DateTime</param>
        private void SetRibbonTimePickerValue(RibbonTimePicker control, DateTime datetime)
        {
            // Only hours, minutes and seconds are kept, and milliseconds and the date are dropped.
            // Example: 14:05:09.750 on any day becomes a TimeSpan of 14:05:09.
            control.Value = new TimeSpan(datetime.Hour, datetime.Minute, datetime.Second);
        }

        // Select RibbonButton item by tagData
        private RibbonButton RibbonData_SelectRibbonComboBoxItemByTag(RibbonComboBox comboBox, object tagData)
        {
            // A null result from the lookup is assigned too, so an unmatched or null tag leaves
            // the combo with nothing selected.
            RibbonButton itemToSelect = RibbonData_GetRibbonComboBoxItemByTag(comboBox, tagData);
            comboBox.SelectedItem = itemToSelect;
            return itemToSelect;
        }

        /// <summary>
        /// Get RibbonButton item by tagData
        /// </summary>
        /// <param name="comboBox">RibbonComboBox</param>
        /// <param name="tagData">Data used for quering the specified item</param>
        /// <returns>RibbonButton</returns>
        private RibbonButton RibbonData_GetRibbonComboBoxItemByTag(RibbonComboBox comboBox, object tagData)
        {
            // A null tag never matches. Otherwise items are scanned in order and the first item
            // whose Tag is Equals-equal wins. A matching item that is not a RibbonButton gives
            // null through the as-cast.
            if (tagData != null)
            {
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    if (tagData.Equals(comboBox.Items[i].Tag))
                    {
                        return comboBox.Items[i] as RibbonButton;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get the selected value of the RibbonComboBox
        /// </summary>
        /// <param name="comboBox">RibbonComboBox</param>
        /// <param name="defaultValue">The default value to be returned if we cannot get the value</param>
        /// <returns>The selected value</returns>
        private int RibbonData_GetRibbonComboBoxSelectedValue(RibbonComboBox comboBox, int defaultValue)
        {
            int value = defaultValue;

            if (comboBox.SelectedItem != null)
            {
                // The selected item's Tag must be a boxed int. Any other boxed type throws
                // InvalidCastException when it is unboxed.
                value = (int)comboBox.SelectedItem.Tag;
            }
            else
            {
                // With no selection, the typed text is parsed. TryParse sets value to 0 on
                // failure, so the default is assigned again. Example: text "12" returns 12, while
                // "abc" or empty text returns defaultValue.
                if (!int.TryParse(comboBox.Text, out value))
                    value = defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Get the selected value of the RibbonComboBox
        /// </summary>
        /// <param name="comboBox">RibbonComboBox</param>
        /// <param name="defaultValue">The default value to be returned if we cannot get the value</param>
        /// <returns>The selected value</returns>
        private double RibbonData_GetRibbonComboBoxSelectedValue(RibbonComboBox comboBox, double defaultValue)
        {
            double value = defaultValue;

            if (comboBox.SelectedItem != null)
            {
                // The Tag must be a boxed double here. A boxed int does not unbox to double and
                // throws InvalidCastException.
                value = (double)comboBox.SelectedItem.Tag;
            }
            else
            {
                // Parsing uses the current culture, so the decimal separator follows the user's
                // settings. This matches the separator that
                // ribbonComboBox_NumericDecimalOnly_KeyPress lets through.
                if (!double.TryParse(comboBox.Text, out value))
                    value = defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Set the value to RibbonComboBox
        /// </summary>
        /// <param name="comboBox">The combobox for settting value</param>
        /// <param name="value">Value</param>
        /// <param name="digits">The digits for comparing, if digits is zero or below,
        /// exact comparing is operated</param>
        private void RibbonData_SetRibbonComboBoxValue(RibbonComboBox comboBox, double value, int digits)
        {
            // Every item is cast to RibbonButton and its Tag is unboxed as double. The first item
            // equal to value within digits is selected, and the method returns at once.
            foreach (RibbonButton item in comboBox.Items)
            {
                if (GeneralUtility.DoubleValueEqual(value, (double)item.Tag, digits))
                {
                    comboBox.SelectedItem = item;
                    return;
                }
            }

            // When no item matches, the selection is cleared and the value is shown as free text.
            // It is rounded only when digits is positive. Example: 3.14159 with digits 2 shows
            // "3.14", and with digits 0 shows the full value.
            comboBox.SelectedItem = null;

            double textValue = value;
            if (digits > 0)
                textValue = Math.Round(value, digits);

            comboBox.Text = textValue.ToString();
        }

        /// <summary>
        /// Get the maximum value of all of the combo items
        /// </summary>
        /// <param name="comboBox">RibbonComboBox</param>
        /// <returns>The maximum value</returns>
        private int RibbonData_GetRibbonComboBoxMaxValue(RibbonComboBox comboBox)
        {
            // Starts at int.MinValue, which is also the result for an empty combo. Every item's
            // Tag must be a boxed int.
            int maxItemValue = int.MinValue; // set the min value as default

            foreach (RibbonItem item in comboBox.Items)
            {
                if (maxItemValue < (int)item.Tag)
                    maxItemValue = (int)item.Tag;
            }

            return maxItemValue;
        }
        #region App
        /// <summary>
        /// The application-menu New, Open, Open File, Save and Save As commands forward to the File
        /// handlers, passing on the same sender and arguments.
        /// </summary>
        void ribbonButton_App_New_Click(object sender, EventArgs e)
        {
            ribbonButton_File_New_Click(sender, e);
        }

        void ribbonButton_App_Open_Click(object sender, EventArgs e)
        {
            ribbonButton_File_Open_Click(sender, e);
        }

        void ribbonButton_App_OpenFile_Click(object sender, EventArgs e)
        {
            ribbonButton_File_OpenFile_Click(sender, e);
        }

        void ribbonButton_App_Save_Click(object sender, EventArgs e)
        {
            ribbonButton_File_Save_Click(sender, e);
        }

        void ribbonButton_App_SaveAs_Click(object sender, EventArgs e)
        {
            ribbonButton_File_SaveAs_Click(sender, e);
        }

        void ribbonButton_App_SaveSelectedAsBmp_Click(object sender, EventArgs e)
        {
            // Saves the current editor's selected elements as a bitmap, passing false. When no
            // message editor is current, the click does nothing.
            MessageEditorForm messageEditorForm = GetCurrentMessageEditor();

            if (messageEditorForm != null)
            {
                messageEditorForm.SaveSelectedElementsAsBitmap(false);
            }
        }

        void ribbonButton_App_SendToPrinter_Click(object sender, EventArgs e)
        {
            ribbonButton_Message_SendToPrinter_Click(sender, e);
        }

        void ribbonButton_App_ExportToUSBDisk_Click(object sender, EventArgs e)
        {
            // Continues only when a message document passes VerifyMessageDocument. The current tab
            // document is then passed to the print-node panel as a MessageModel together with
            // false.
            if (!VerifyMessageDocument())
                return;

            MessageModel curMsg = _mdiContainer.GetCurrentTabDocument() as MessageModel;
            _printNodePanel.ExportMessageToUSBDisk(curMsg, false);
        }

        void ribbonButton_App_Close_Click(object sender, EventArgs e)
        {
            ribbonButton_Document_Close_Click(sender, e);
        }

        void ribbonButton_App_PrintPreview_Click(object sender, EventArgs e)
        {
            // Print preview acts only on the current message editor, and so does Print below.
            MessageEditorForm messageEditorForm = GetCurrentMessageEditor();

            if (messageEditorForm != null)
            {
                messageEditorForm.MessagePrintPreview();
            }
        }

        void ribbonButton_App_Print_Click(object sender, EventArgs e)
        {
            MessageEditorForm messageEditorForm = GetCurrentMessageEditor();

            if (messageEditorForm != null)
            {
                messageEditorForm.MessagePrint();
            }
        }

        void ribbonButton_UserManual_Click(object sender, EventArgs e)
        {
            // The manual path comes from the clicked button's Tag, so each manual button carries
            // its own file. An existing file is opened through Process.Start. A missing file shows
            // an information message naming the path.
            RibbonButton button = sender as RibbonButton;

            if (button != null)
            {
                string manualPath = button.Tag.ToString();

                if (File.Exists(manualPath))
                {
                    Process.Start(manualPath);
                }
                else
                {
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("ORION_WARNING_MANUALNOTFOUND", manualPath));
                }
            }
        }

        void ribbonButton_App_Help_MoreDocumentation_Click(object sender, EventArgs e)
        {
            // Opens the documentation folder path through Process.Start, with no check that the
            // folder exists.
            Process.Start(Host.DocumentationFolder);
        }

        void ribbonButton_App_Help_About_Click(object sender, EventArgs e)
        {
            // The about box is modal, and the using block disposes it after Close.
            using (HelpAboutForm aboutForm = new HelpAboutForm())
            {
                aboutForm.ShowDialog();
                aboutForm.Close();
            }
        }

        void ribbonButton_App_Activate_Click(object sender, EventArgs e)
        {
            _printNodePanel.ActivateLicense();
        }

        void ribbonButton_App_Options_Click(object sender, EventArgs e)
        {
            // A copy of the current paint theme is taken before the dialog opens. A cancelled
            // dialog restores Host.PaintTheme from it, and an accepted one is compared with it to
            // detect a theme change.
            PaintTheme oldPaintTheme = new PaintTheme();
            oldPaintTheme.CopyFrom(Host.PaintTheme);

            bool forceRestart = false; // prompt user to restart when user adjusts some parameters

            using (ProgramOptions programOptions = new ProgramOptions(_appUpdateChecker))
            {
                if (programOptions.ShowDialog(this) == DialogResult.OK)
                {
                    // Settings are saved first, and then the communication logging flag is copied
                    // into the printer communication log.
                    SaveAppSettings();

                    forceRestart = programOptions.ForceRestart;

                    PrinterCommunicationLog.LogCommunication = Host.Settings.LogCommunication;

                    if (!Host.PaintTheme.IsSameAs(oldPaintTheme)) // different theme
                    {
                        // The theme file in Host.BinFolder is made writable before saving. A
                        // failed save shows an error, but the new theme is still applied to the
                        // editors and announced below.
                        string paintThemeFile = Host.BinFolder + "NorleRio.Orion.Theme";
                        FileIOUtility.MakeFileAttributeWritable(paintThemeFile);

                        if (!Host.PaintTheme.SaveData(paintThemeFile))
                            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("ORION_ERROR_SAVEPAINTTHEMEFAILURE", paintThemeFile));

                        Cursor = Cursors.WaitCursor; // it may take a while...

                        // The message drawing style is updated before the global change
                        // notification is raised, and the wait cursor covers both steps.
                        MessageEditorForm.UpdateMessageDrawingStyle();

                        // Fire a global event of paint theme changed
                        Host.PaintTheme.NotifyPaintThemeChanged();

                        Cursor = Cursors.Default; // restore
                    }

                    // The ribbon state is refreshed after any accepted options dialog, whether or
                    // not the theme changed.
                    UpdateRibbonStatusForMessageDocumentSelectionChangeWrapper();
                }
                else // cancel
                {
                    // Keep the old theme
                    Host.PaintTheme.CopyFrom(oldPaintTheme);
                }

                programOptions.Close();
            }

            // The restart runs only after the dialog has been disposed, and only when the accepted
            // options asked for it. Cancelling leaves forceRestart false.
            if (forceRestart)
            {
                Host.RestartApplication();
            }
        }

        void ribbonButton_App_Exit_Click(object sender, EventArgs e)
        {
            // Exits through Host.AppExit, passing false.
            Host.AppExit(false);
        }

        /// <summary>
        /// Each recent document entry carries an AppSettings.RecentDocument in its Tag. An empty
        /// PrintNodeId means the entry is loaded as a message file by name; otherwise the message
        /// is loaded from that print node. A failed load calls UpdateRecentDocumentList with true.
        /// </summary>
        void recentDocumentItem_Click(object sender, EventArgs e)
        {
            // e.g to load a message
            if (sender != null && sender is RibbonListItem)
            {
                RibbonListItem listItem = sender as RibbonListItem;

                if (listItem.Tag != null && listItem.Tag is AppSettings.RecentDocument)
                {
                    bool loaded = false;
                    AppSettings.RecentDocument recentDocument = listItem.Tag as AppSettings.RecentDocument;

                    if (string.IsNullOrEmpty(recentDocument.PrintNodeId))
                        loaded = _printNodePanel.LoadMessageFile(recentDocument.MessageName);
                    else
                        loaded = _printNodePanel.LoadMessage(recentDocument.PrintNodeId, recentDocument.MessageName);

                    if (!loaded)
                    {
                        Host.Settings.UpdateRecentDocumentList(true);// remove this item from list
                    }
                }
            }
        }

        void pinButton_Click(object sender, EventArgs e)
        {
            // e.g to pin a message
            if (sender != null && sender is RibbonButton)
            {
                RibbonButton ribbonButton = sender as RibbonButton;
                // The button's Tag holds the same recent document object that is toggled here, so
                // the in-memory entry and the icon change together.
                AppSettings.RecentDocument recentDocument = ribbonButton.Tag as AppSettings.RecentDocument;

                recentDocument.Pinned = !recentDocument.Pinned;
                ribbonButton.SmallImage = recentDocument.Pinned ? Resources.pinned : Resources.unpinned;

                // The new pinned state is also stored in settings, keyed by print node ID and
                // message name.
                Host.Settings.SetRecentDocumentPinned(recentDocument.PrintNodeId, recentDocument.MessageName, recentDocument.Pinned);
            }
        }

        /// <summary>
        /// Closing the print-node or message explorer tab turns off its show setting. Closing a tab
        /// of the connections docking tab turns off ShowPrinterConnections only when no tabs
        /// remain. Example: closing one of two connection tabs leaves the setting on.
        /// </summary>
        void dockingTab_TabPageClosed(object sender, TabPageEventArgs e)
        {
            if (e.TabPage == printNodesTabPage)
            {
                Host.Settings.ShowPrintNodeExplorer = false;
            }
            else if (e.TabPage == messageExplorerTabPage)
            {
                Host.Settings.ShowMessageExplorer = false;
            }
            else
            {
                if (sender != null && sender == connectionsDockingTab)
                {
                    if (connectionsDockingTab.TabCount == 0)
                    {
                        Host.Settings.ShowPrinterConnections = false;
                    }
                }
            }
        }

        void ribbonComboBox_NumericOnly_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key that is neither numeric nor a shortcut character is swallowed by setting
            // Handled. No separator string is passed here, while the decimal variant below passes
            // one.
            if (!GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar, null))
            {
                e.Handled = true;
            }
        }

        void ribbonComboBox_NumericDecimalOnly_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress event is fired before TextChanged
            string decimalString = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            if (!GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar, decimalString))
            {
                e.Handled = true;
            }
        }
        #endregion

        #region Message
        void ribbonButton_Message_New_Click(object sender, EventArgs e)
        {
            // The message tab's New, Open and Open File buttons reuse the File handlers, just as
            // the App buttons above do.
            ribbonButton_File_New_Click(sender, e);
        }

        void ribbonButton_Message_Open_Click(object sender, EventArgs e)
        {
            ribbonButton_File_Open_Click(sender, e);
        }

        void ribbonButton_Message_OpenFile_Click(object sender, EventArgs e)
        {
            ribbonButton_File_OpenFile_Click(sender, e);
        }

        void ribbonButton_Document_Close_Click(object sender, EventArgs e)
        {
            // Closes whatever tab document is current, whether or not it is a message. Nothing
            // happens when no tab document is current.
            IDocument doc = _mdiContainer.GetCurrentTabDocument();

            if (doc != null)
            {
                _mdiContainer.CloseTabDocument(doc);
            }
        }

        void ribbonButton_Message_ExportToUSBDisk_Click(object sender, EventArgs e)
        {
            // Passes no message, unlike the App export above, which hands over the current message
            // model and false.
            _printNodePanel.ExportMessageToUSBDisk();
        }

        void ribbonButton_Message_Management_Click(object sender, EventArgs e)
        {
            // Opens message management with all three arguments null.
            _printNodePanel.MessageManagement(null, null, null);
        }

        void ribbonButton_Message_SendToPrinter_Click(object sender, EventArgs e)
        {
            // if we got a message in focus, we send this message to next step, add message to printer and send it, send it if it has been on printer already
            if (VerifyMessageDocument())
                ribbonButton_Message_Tools_SendToPrinter_Click(sender, e);
            else
                _printNodePanel.SendMessageToPrinter();
        }
        #endregion

        #region PrintNode
        void ribbonButton_PrintNode_AddPrintNode_Click(object sender, EventArgs e)
        {
            _printNodePanel.AddPrintNode();
        }

        void ribbonButton_PrintNode_AddSubstrate_Click(object sender, EventArgs e)
        {
            _printNodePanel.AddSubstrate();
        }

        void ribbonButton_PrintNode_AddPrinter_Click(object sender, EventArgs e)
        {
            _printNodePanel.AddPrinter();
        }

        void ribbonButton_PrintNode_Properties_Click(object sender, EventArgs e)
        {
            // The result depends on which control has focus. In the print-node panel, a selected
            // substrate takes precedence over a selected print node. In a message editor, the
            // active element is edited.
            if (ActiveControl == _printNodePanel)
            {
                if (_printNodePanel.IsSubstrateSelected())
                {
                    _printNodePanel.ShowSubstrateProperties();
                }
                else if (_printNodePanel.IsPrintNodeSelected())
                {
                    _printNodePanel.ShowPrintNodeProperties();
                }
            }
            else if (ActiveControl is MessageEditorForm)
            {
                MessageEditorForm messageEditorForm = GetCurrentMessageEditor();
                ElementModel element = GetActiveElement();

                if (element != null)
                {
                    // When several elements are selected, the selection is narrowed to the active
                    // element first, so the edit starts with only that element selected.
                    if (messageEditorForm.GetSelectedElements().Count > 1)
                    {
                        messageEditorForm.SelectedView.SelectElement(element);
                    }

                    // Reuses the document's begin-edit handler, passing the element as sender and
                    // a null argument.
                    _messageDoc_DocumentItemBeginEdit(element, null);
                }
            }
        }

        void ribbonButton_PrintNode_ConfigurePrinter_Click(object sender, EventArgs e)
        {
            // Configuration runs only when a printer or a printhead is selected in the panel;
            // otherwise the click does nothing.
            if (_printNodePanel.IsPrinterSelected() || _printNodePanel.IsPrintheadSelected())
            {
                _printNodePanel.ConfigurePrinter();
            }
        }

        void ribbonButton_PrintNode_Delete_Click(object sender, EventArgs e)
        {
            _printNodePanel.DeleteCurrentSelectedData();
        }
        #endregion

        /// <summary>
        /// Maps a license feature to a display name and a part number for the warning, then asks
        /// the license helper whether the feature, possibly remapped, is supported. It returns true
        /// when supported. Otherwise it shows a warning naming the feature, part number and
        /// company, and returns false. AutoDataServer also shows the database message server part
        /// number, although its own feature is checked.
        /// </summary>
        private bool CheckFeatureLicense(LicenseFeatureEnum feature)
        {
            string featureName = null;
            string partNo = null;

            switch (feature)
            {
                case LicenseFeatureEnum.TabletOperatorMode:
                    featureName = ThisUtils.GetResourceString("ORION_FEATURELIC_TABLETOPERATORMODE");
                    partNo = Host.Settings.TabletOperatorModeLicensePartNo;
                    break;
                case LicenseFeatureEnum.DbMessageServer:
                    featureName = ThisUtils.GetResourceString("ORION_FEATURELIC_DBSERVER");
                    partNo = Host.Settings.DBMessageServerLicensePartNo;
                    break;
                case LicenseFeatureEnum.AutoDataServer:
                    featureName = ThisUtils.GetResourceString("ORION_FEATURELIC_AUTODATASERVER");
                    partNo = Host.Settings.DBMessageServerLicensePartNo;
                    break;
                case LicenseFeatureEnum.RESTAPIServer:
                    featureName = ThisUtils.GetResourceString("ORION_FEATURELIC_RESTAPISERVER");
                    partNo = Host.Settings.DBMessageServerLicensePartNo;
                    // The REST API server is licensed under the database message server feature,
                    // so the check below tests DbMessageServer while the warning still names the
                    // REST API server and shows the database server part number.
                    feature = LicenseFeatureEnum.DbMessageServer;
                    break;
                default:
                    // Features without a mapping use their enum name as both the display name and
                    // the part number.
                    featureName = feature.ToString();
                    partNo = feature.ToString();
                    break;
            }

            // A null or empty resource string falls back to the enum name. For RESTAPIServer that
            // name would be DbMessageServer, because feature was reassigned above.
            if (string.IsNullOrEmpty(featureName))
                featureName = feature.ToString();

            if (!NLSV10LicenseHelper.IsFeatureSupported(feature))
            {
                string cmpName = Host.ReBrandHelperInstance.GetCompanyNameWithEnglish();
                string msg = ThisUtils.GetResourceString("ORION_WARNING_FEATURELICNEEDED", featureName, partNo, cmpName);
                // The current license number is added after three line breaks, and only when one
                // is set.
                if (!string.IsNullOrEmpty(NLSV10LicenseHelper.LicenseData.LicenseNumber))
                    msg = msg + "\n\n\n" + ThisUtils.GetResourceString("ORION_WARNING_CURRENTLICNO", NLSV10LicenseHelper.LicenseData.LicenseNumber, cmpName);
                GeneralUtility.ShowWarning(this, msg);
                return false;
            }

            return true;
        }

        void ribbonButton_Tools_RandomCode_Click(object sender, EventArgs e)
        {
            // Opens the random code generator UI with this form as owner and null as the second
            // argument.
            UIFactory.GenerateRandomCodeUI(this, null);
        }

        void ribbonButton_Tools_UpgradePrinters_Click(object sender, EventArgs e)
        {
            // Starts null, so the selector opens with no preselected printers. Nothing is upgraded
            // unless the user confirms a selection.
            PrinterModel[] printers = null;

            string title = ThisUtils.GetResourceString("ORION_TITLE_UPGRADEMULTIPRINTERS");
            string description = ThisUtils.GetResourceString("ORION_DESC_UPGRADEMULTIPRINTERS");

            // select printers
            using (PrintersSelectorForm printerSelectionForm = new PrintersSelectorForm())
            {
                printerSelectionForm.SetData(printers);

                // The selector reads these options by position. The result array uses the same
                // layout, and slot 2 is read back below as the chosen printers.
                object[] parameters = new object[]
                {
                    title, // 0: title
                    description, // 1: description
                    null, // 2: original printers
                    false, // 3: enable new
                    null, // 4: printer model selector enabled
                    null, // 5: is editable, don't care
                    false, // 6: show offline
                    false, // 7: save this selection, don't care
                    true, // 8: be detected
                    false, // 9: use existing printer settings
                    !Host.Settings.ShowAllOnlinePrinters, // 10: include smart head only
                };

                if (printerSelectionForm.SelectDataUI(this, parameters))
                {
                    object[] result = printerSelectionForm.GetData() as object[];
                    // Slot 2 must hold a PrinterModel array. Any other value gives null through
                    // the as-cast, and the upgrade steps are then skipped.
                    printers = result[2] as PrinterModel[];
                }
            }

            PrinterManager printerManager = Host.PrinterManagerInstance;
            List<PrinterModel> targetPrinters = new List<PrinterModel>();
            List<PrinterModel> tempPrinterList = new List<PrinterModel>(); // printers as temporary

            if (printers != null)
            {
                foreach (PrinterModel printer in printers)
                {
                    // Printer may have been removed or hidden from list
                    // Printers are matched to the manager by serial number; the selector may
                    // return printers that were removed or hidden from the manager's list.
                    PrinterModel printerInManager = printerManager.GetItem(printer.SerialNo);

                    // A printer missing from the manager gets a temporary record. The record is
                    // fetched again by serial number so the manager's own instance is used, and it
                    // is remembered for removal at the end.
                    if (printerInManager == null)
                    {
                        // Create a temporary printer record
                        printerManager.AddTemporaryItem(printer);

                        // Get temporary printer record
                        printerInManager = printerManager.GetItem(printer.SerialNo);

                        // Record the temporary printer
                        tempPrinterList.Add(printerInManager);
                    }

                    // always close associated printer tab document
                    if (_mdiContainer.IsDocumentOpen(printerInManager))
                    {
                        // The printer is marked unmodified before SafeClose is called on the
                        // container.
                        printerInManager.SetModifiedFlag(false); // pretend no modification
                        _mdiContainer.SafeClose();
                    }

                    // Target printers are always the manager's instances, never the selector's
                    // copies.
                    targetPrinters.Add(printerInManager);
                }

                using (DownloadConfigurationForm downloadConfigForm = new DownloadConfigurationForm())
                {
                    downloadConfigForm.Initialize(targetPrinters);
                    downloadConfigForm.ShowDialog(this); // show as a modal dialog
                    // The method ends here unless the download configuration dialog reports
                    // success, so no upgrade tasks are generated.
                    bool dconfigok = downloadConfigForm.GetResult();
                    downloadConfigForm.Close();
                    if (!dconfigok)
                        return;
                }

                using (PrinterTasksMonitorForm monitorForm = new PrinterTasksMonitorForm())
                {
                    // Tasks are generated for all target printers, with the monitor form passed
                    // in. The monitor is shown only when a task list was returned and Initialize
                    // succeeded.
                    IList<PrinterConnectionModel.PrinterTaskItem> tasks = PrinterTasksGenerator.GenerateUpdatePrinterTasks(targetPrinters, monitorForm);
                    if (tasks != null && monitorForm.Initialize(title, tasks, true))
                    {
                        monitorForm.ShowUI(this);
                    }
                    monitorForm.Close();
                }

                // The temporary records added for printers missing from the manager are removed
                // after the monitor closes, passing false to RemoveItem.
                foreach (PrinterModel printer in tempPrinterList)
                {
                    printerManager.RemoveItem(printer, false);
                }
            }
        }

        void ribbonButton_Tools_AutoDataServer_Click(object sender, EventArgs e)
        {
            // Each server button starts its server with its own background-mode setting from
            // Host.Settings. The database and API buttons below follow the same pattern.
            StartAutoDataServer(Host.Settings.ADServerBackground);
        }

        void ribbonButton_Tools_DatabaseServer_Click(object sender, EventArgs e)
        {
            StartDBMessageServer(Host.Settings.DBServerBackground);
        }

        void ribbonButton_Tools_APIServer_Click(object sender, EventArgs e)
        {
            StartAPIServer(Host.Settings.APIServerBackground);
        }
    }
}

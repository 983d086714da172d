/*
 * Refreshes the message editor form's ribbon so it matches the editor's current document, selected
 * elements and printhead data, and keeps the font, WidthX and font-height combo boxes in step with
 * a single selected text element. The main refresh reads those three values once, folds the
 * selection's flags into two-bit masks, and drives check boxes, menus, groups, the undo/redo
 * buttons, the property window and the path and id labels from them. While it writes control
 * values it sets _ribbonDataInUpdating and then restores the earlier value. The font list is
 * rebuilt only when the printhead type or TrueType support differs from the cached pair, and the
 * height list only when its items differ from the filtered candidate heights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIMessageEditor
{
    public partial class MessageEditorContainerForm : C1RibbonForm
    {
        /// <summary>
        /// Every ribbon state below comes from these three reads of _editor, so all controls show
        /// one consistent view of the editor.
        /// </summary>
        private void UpdateRibbonStatusForMessageDocumentSelectionChange()
        {
            MessageModel document = _editor.GetDocument();
            List<ElementModel> allSelectedElements = _editor.GetSelectedElements();
            MessageModel.PrintheadData printheadData = _editor.GetCurrentPrintheadData();
            
            bool documentIsValid = document != null;

            // A null selection is treated as empty, so the loops and the Count checks further down
            // need no null tests.
            if (allSelectedElements == null)
            {
                allSelectedElements = new List<ElementModel>();
            }

            // 1. Count selected elements
            int count = 0;
            // count holds only unlocked elements. Align, auto-spacing and delete use it, while
            // copy, cut, properties and lock use the full selection count, so locked elements can
            // still be copied but not arranged or deleted.
            foreach (ElementModel element in allSelectedElements)
            {
                if (!element.Locked)
                {
                    count++;
                }
            }

            // 2. Get element property status
            int normalPrint = 0;
            // Each mask collects one bit per state seen across the selection: 1 marks hidden,
            // inverted, inverse or locked, and 2 marks the opposite. So 3 means mixed and 0 means
            // nothing is selected. For example, one visible and one hidden element give
            // normalPrint = 2 | 1 = 3.
            int invertPrint = 0;
            int inversePrint = 0;
            int lockStatus = 0;

            bool supportInvertPrint = false;
            bool supportInversePrint = false;
            bool supportDoNotPrint = true;

            foreach (ElementModel element in allSelectedElements)
            {
                normalPrint |= element.Visible ? 2 : 1;
                // An element that does not allow invert counts as not inverted (bit 2) even when
                // its Invert flag is set. Inverse is handled the same way.
                invertPrint |= (element.AllowInvert && element.Invert) ? 1 : 2;
                inversePrint |= (element.AllowInverse && element.Inverse) ? 1 : 2;
                lockStatus |= element.Locked ? 1 : 2;

                // Support turns on as soon as any one selected element allows the option.
                if (element.AllowInvert)
                    supportInvertPrint = true;
                if (element.AllowInverse)
                    supportInversePrint = true;
            }
            // The flag is set while control values are written and is then restored to its saved
            // value at the end of this block rather than cleared, so a call made while it was
            // already set leaves it set.
            bool dropValueEventStatus = _ribbonDataInUpdating;
            _ribbonDataInUpdating = true;

            // 3. Enable/disable related control
            ribbonCheckBox_DoNotPrint.Enabled = supportDoNotPrint;
            ribbonCheckBox_InversePrint.Enabled = supportInversePrint;
            ribbonCheckBox_InvertPrint.Enabled = supportInvertPrint;
            ribbonButton_ElementProperties.Enabled = allSelectedElements.Count > 0;
            ribbonToggleButton_Locked.Enabled = allSelectedElements.Count > 0;
            
            // 4. Set control value
            Color hadColor = ribbonCheckBox_PrintheadEnablePrint.ForeColorInner;

            // Print element tab
            ribbonCheckBox_DoNotPrint.Checked = ((normalPrint & 1) == 1);
            // The box is checked if any element has bit 1, and a mixed mask of 3 greys the text.
            // Otherwise the colour read from the printhead enable check box is reused, and the
            // same pattern follows for inverse, invert and lock.
            ribbonCheckBox_DoNotPrint.ForeColorInner = (normalPrint == 3) ? SystemColors.GrayText : hadColor;

            ribbonCheckBox_InversePrint.Checked = ((inversePrint & 1) == 1);
            ribbonCheckBox_InversePrint.ForeColorInner = (inversePrint == 3) ? SystemColors.GrayText : hadColor;

            ribbonCheckBox_InvertPrint.Checked = ((invertPrint & 1) == 1);
            ribbonCheckBox_InvertPrint.ForeColorInner = (invertPrint == 3) ? SystemColors.GrayText : hadColor;

            ribbonToggleButton_Locked.Pressed = ((lockStatus & 1) == 1);
            ribbonToggleButton_Locked.ForeColorInner = (lockStatus == 3) ? SystemColors.GrayText : hadColor;

            // -- squidcheck
            BarcodeElementModel barcode = null;
            bool support_SquidCheck = false;
            bool support_Element_PrintLighter = false;
            // Squid check and print-lighter appear only for exactly one selected barcode. In every
            // other case both stay hidden and unpressed and barcode stays null, which the &&
            // guards below rely on before they read it.
            if (allSelectedElements.Count == 1 && allSelectedElements[0] is BarcodeElementModel)
            {
                barcode = allSelectedElements[0] as BarcodeElementModel;
                // Squid check support is read from the printer behind the editor's current
                // printhead data, while lighter support is read from the barcode's own printhead
                // printer.
                support_SquidCheck = printheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.UseSquidCheck);
                support_Element_PrintLighter = barcode.PrintheadData.Printhead.Printer.SupportLighterElement;
            }
            ribbonToggleButton_SquidCheck.Visible = support_SquidCheck;
            ribbonToggleButton_SquidCheck.Pressed = support_SquidCheck && barcode.SquidCheck;

            ribbonToggleButton_Element_PrintLighter.Visible = support_Element_PrintLighter;
            // Pressed for a tint of 50 or below; for example, tint 50 shows pressed and tint 51
            // does not.
            ribbonToggleButton_Element_PrintLighter.Pressed = support_Element_PrintLighter && barcode.Tint <= 50;

            // -- lighter/darker
            bool support_Element_Tint = false;
            // For one static element the box steps by 0.01 and shows tint/100, so tint 75 shows
            // 0.75. A non-static barcode on a printer with lighter-element support gets a
            // two-value box: tint above 50 shows 1, otherwise 0.5. Minimum and Increment are set
            // before Value in both branches.
            if (allSelectedElements.Count == 1 && Host.Settings.AllowElementTint)
            {
                ElementModel element = allSelectedElements[0];
                if (element.IsStaticElement(true))
                {
                    support_Element_Tint = true;
                    ribbonNumericBox_Element_Tint.Minimum = 0.01m;
                    ribbonNumericBox_Element_Tint.Increment = 0.01m;
                    ribbonNumericBox_Element_Tint.Value = (decimal)element.Tint / 100;
                }
                else
                {
                    if (element is BarcodeElementModel && element.PrintheadData.Printhead.Printer.SupportLighterElement)
                    {
                        ribbonNumericBox_Element_Tint.Minimum = (decimal)0.5;
                        ribbonNumericBox_Element_Tint.Increment = (decimal)0.5;
                        ribbonNumericBox_Element_Tint.Value = element.Tint > 50.0 ? 1 : (decimal)0.5;
                        support_Element_Tint = true;
                    }
                }
            }

            // The chained assignment gives the label and the box the same visibility.
            ribbonLabel_Element_Tint.Visible = ribbonNumericBox_Element_Tint.Visible = support_Element_Tint;

            // Advanced element option group
            ribbonCheckBox_ElementDoNotPrint.Enabled = supportDoNotPrint;
            ribbonCheckBox_ElementInversePrint.Enabled = supportInversePrint;
            ribbonCheckBox_ElementInvertPrint.Enabled = supportInvertPrint;

            ribbonCheckBox_ElementDoNotPrint.Checked = ((normalPrint & 1) == 1);
            ribbonCheckBox_ElementInversePrint.Checked = ((inversePrint & 1) == 1);
            ribbonCheckBox_ElementInvertPrint.Checked = ((invertPrint & 1) == 1);
            ribbonGroup_Element.Visible = supportDoNotPrint || supportInversePrint || supportInvertPrint;

            // Insert Tab
            ribbonTab_Insert.Visible = printheadData != null && printheadData.CopyOfHead == 0;

            // Printer and printhead ribbon data is written while the guard flag is still set, just
            // before it is restored.
            this.RibbonData_SetPrinterPrintheadProperty(printheadData);
            _ribbonDataInUpdating = dropValueEventStatus;

            // Undo/redo buttons are refreshed after the guard is restored.
            UpdateRibbonUndoRedoStatus();

            // 5. Update Ribbon menus
            // 5.1. Alignment group
            ribbonMenu_Arrange_Align.Enabled = allSelectedElements.Count > 0;
            // Aligning needs at least two selected elements and at least one of them unlocked.
            ribbonButton_Align_Left.Enabled = ribbonButton_Align_Middle.Enabled = ribbonButton_Align_Right.Enabled
                    = ribbonButton_Align_Top.Enabled = ribbonButton_Align_Center.Enabled = ribbonButton_Align_Bottom.Enabled
                    = (allSelectedElements.Count > 1) && (count > 0);

            // 5.2. Auto spacing group
            ribbonMenu_Arrange_AutoSpace.Enabled = count > 1;
            // Distributing needs more than two unlocked elements, and the other spacing commands
            // need more than one. For example, two unlocked elements enable horizontal spacing but
            // not distribute.
            ribbonButton_AutoSpace_DistributeHorizontally.Enabled = count > 2;
            ribbonButton_AutoSpace_DistributeVertically.Enabled = count > 2;
            ribbonButton_AutoSpace_Horizontal.Enabled = count > 1;
            ribbonButton_AutoSpace_Vertical.Enabled = count > 1;
            ribbonButton_AutoSpace_VerticalTight.Enabled = count > 1;

            // 5.3. Clipboard group
            ribbonButton_Clipboard_Copy.Enabled = allSelectedElements.Count > 0;
            ribbonButton_Clipboard_Cut.Enabled = allSelectedElements.Count > 0;
            ribbonButton_Clipboard_Delete.Enabled = count > 0;

            // The clipboard change handler is called directly with null sender and args, so its
            // clipboard-dependent ribbon state is recomputed as part of this refresh.
            clipboardMonitor_ClipboardChanged(null, null);
            // 5.4. Insert elements group
            ribbonButton_Element_Text.Enabled = documentIsValid;
            ribbonButton_Element_Counter.Enabled = documentIsValid;
            ribbonButton_Element_Date.Enabled = documentIsValid;
            ribbonButton_Element_Time.Enabled = documentIsValid;
            ribbonButton_Element_Shift.Enabled = documentIsValid;
            // Barcode insertion also needs printhead data whose printer type supports barcodes.
            // The two calculated-field buttons below depend only on printer features and not on
            // documentIsValid.
            ribbonButton_Element_Barcode.Enabled = documentIsValid && printheadData != null && printheadData.Printhead.Printer.PrinterType.SupportBarcode();
            ribbonButton_Element_Graphic.Enabled = documentIsValid;
            ribbonButton_Element_CalcField_CalcField.Enabled = printheadData != null && printheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.CalculateField);
            ribbonButton_Element_CalcField_VPCode.Enabled = printheadData != null && printheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.ExternalCalculateField);

            // 5.5. Font Group
            TextElementModel textElement = null;
            // The font list is rebuilt before the text properties are applied, because applying
            // them selects the matching item from that list. Any other selection hides the font
            // group.
            if (allSelectedElements.Count == 1 && !(allSelectedElements[0] is BarcodeElementModel))
            {
                textElement = allSelectedElements[0] as TextElementModel;
                if (textElement != null)
                {
                    RibbonData_UpdateFontList(textElement);
                    RibbonData_SetTextElementProperty(textElement);
                }
            }
            ribbonGroup_Font.Visible = textElement != null;

            // 6. update other panel container
            if (allSelectedElements.Count > 0 && !ElementPropertyContainerIsClosed())
            {
                // The property window is refreshed with the first selected element only when it is
                // already open. A closed window is not reopened here, and an empty selection
                // closes and disposes it.
                ShowElementProperties(allSelectedElements[0], this._editor);
            }
            else
            {
                HideElementProperties();
            }

            // 7. render element active node path and id info.
            string activeId = new string(' ', 8);
            // These blank padded strings of 8 and 20 spaces stay in the labels when no document is
            // loaded.
            string activePath = new string(' ', 20);

            if (documentIsValid)
            {
                PrintNodeModel node = Host.PrintNodeManagerInstance.GetItem(document.PrintNode.Id);
                string nodeName = (node == null) ? " " : node.Name;
                // The path joins the node name, message name and the substrate at the selected
                // view's index with backslashes. A node not found by the manager contributes a
                // single space.
                activePath = string.Format("{0}\\{1}\\{2}", nodeName, document.MessageName, document.Substrates[_editor.SelectedView.ViewIndex].Name);

                ElementModel element = _editor != null ? _editor.GetActiveElement() : null;
                if (element != null) activeId = element.Id;
            }

            ribbonLabel_ElementPath.Text = activePath;
            ribbonLabel_ElementId.Text = activeId;
        }

        /// <summary>
        /// The undo manager's Current is taken as the number of undoable steps and Count minus
        /// Current as the redoable ones; for example, Count 5 and Current 3 give 3 undo and 2 redo
        /// steps. With no editor or no selected view, both buttons are disabled and both tooltips
        /// get empty step text.
        /// </summary>
        private void UpdateRibbonUndoRedoStatus()
        {
            string undoToolTip = string.Empty;
            string redoToolTip = string.Empty;

            if (_editor != null && _editor.SelectedView != null)
            {
                ribbonButton_Message_Undo.Enabled = _editor.UndoManager.CanUndo;
                ribbonButton_Message_Redo.Enabled = _editor.UndoManager.CanRedo;

                int undoCount = _editor.UndoManager.Current;
                if (undoCount > 0)
                {
                    // The step text is prefixed with a non-breaking space and a line break, so it
                    // sits on its own line in the tooltip.
                    undoToolTip = "&nbsp;<br>" + ThisUtils.GetResourceString("ORION_INFO_UNDOREDOSTEPS", undoCount);
                }

                int redoCount = _editor.UndoManager.Count - undoCount;
                if (redoCount > 0)
                {
                    redoToolTip = "&nbsp;<br>" + ThisUtils.GetResourceString("ORION_INFO_UNDOREDOSTEPS", redoCount);
                }
            }
            else
            {
                ribbonButton_Message_Undo.Enabled = false;
                ribbonButton_Message_Redo.Enabled = false;
            }

            this.ribbonButton_Message_Undo.ToolTip = ThisUtils.GetResourceString("ORION_TOOLTIP_UNDO", undoToolTip);
            this.ribbonButton_Message_Redo.ToolTip = ThisUtils.GetResourceString("ORION_TOOLTIP_REDO", redoToolTip);
        }      

        /// <summary>
        /// An open window is closed first, which disposes it and nulls the field, so a fresh window
        /// is created and initialized with the given editor every time. It is then shown owned by
        /// this form and given the element.
        /// </summary>
        private void ShowElementProperties(ElementModel element, MessageEditorForm editor)
        {
            if (!ElementPropertyContainerIsClosed())
            {
                HideElementProperties();
            }

            if (_elementPropContainer == null)
            {
                _elementPropContainer = new ElementPropertyContainerModelessForm();
                _elementPropContainer.Initialize(editor);
            }

            if (!_elementPropContainer.Visible)
            {
                _elementPropContainer.Show(this);
            }

            _elementPropContainer.SetElement(element);
        }

        private bool ElementPropertyContainerIsClosed()
        {
            // Treated as closed when the window was never created or was disposed (null), or when
            // it is hidden.
            return _elementPropContainer == null || !_elementPropContainer.Visible;
        }

        private void HideElementProperties()
        {
            // The field is nulled after Close and Dispose, so the next show always builds a new
            // instance rather than reusing a disposed one.
            if (_elementPropContainer != null)
            {
                _elementPropContainer.Close();
                _elementPropContainer.Dispose();
                _elementPropContainer = null;
            }
        }

        #region Data setting

        /// <summary>
        /// The rebuild is skipped when the printhead type and TrueType support match the last
        /// rebuild. Printer types limited to native or fixed-width dynamic fonts never take the
        /// skip, so their list is rebuilt on every call.
        /// </summary>
        private void RibbonData_UpdateFontList(TextElementModel textElement)
        {
            // With no element or printhead data, the list and the cached pair are left unchanged.
            if (textElement == null || textElement.PrintheadData == null) return;

            PrintheadTypeModel printheadType = textElement.PrintheadData.Printhead.GetPrintheadType();
            bool nativeDynamicFontOnly = textElement.PrintheadData.Printhead.Printer.PrinterType.NativeDynamicFontOnly;
            bool fixedWidthDynamicFontOnly = textElement.PrintheadData.Printhead.Printer.PrinterType.FixedWidthDynamicFontOnly;
            // TrueType fonts are offered only when both the printer configuration and the element
            // support them.
            bool supportTrueTypeFont = textElement.PrintheadData.Printhead.Printer.Configuration.SupportTrueTypeFont && textElement.SupportTrueTypeFont;

            if ((_lastSelectedPrintheadType != null) && (printheadType == _lastSelectedPrintheadType)
                && _lastSupportedTrueTypeFont == supportTrueTypeFont && !nativeDynamicFontOnly && !fixedWidthDynamicFontOnly) return;

            ribbonComboBox_Font.Items.Clear();
            // The text is cleared along with the items, so no stale font name stays in the box.
            ribbonComboBox_Font.Text = string.Empty;

            List<IFont> bitmapFontList = textElement.PrintheadData.GetSupportedBitmapFontList(textElement);
            FontManager.SortFontList(bitmapFontList);

            Image fontImage = ThisUtils.GetResourceImage("OrionFont");
            // The sorted list is walked backward and each new entry is inserted at index 0, so the
            // box ends up in sorted order with one item per face name and font type. For example,
            // sorted [A8, A16, B8] inserts B8, then A16 before it, and skips A8 as a duplicate of
            // A16, so the last size in sort order supplies each face's tag.
            for (int i = bitmapFontList.Count - 1; i >= 0; i--)
            {
                bool isInsert = true;
                for (int j = 0; j < ribbonComboBox_Font.Items.Count; j++)
                {
                    RibbonButton item = ribbonComboBox_Font.Items[j] as RibbonButton;
                    IFont font = item.Tag as IFont;
                    // The duplicate test compares face name and font type only, ignoring size.
                    if (font.FontFaceName == bitmapFontList[i].FontFaceName && font.FontType == bitmapFontList[i].FontType)
                    {
                        isInsert = false;
                        break;
                    }
                }

                if (isInsert)
                {
                    RibbonButton fontButton = new RibbonButton(bitmapFontList[i].FontFaceName);
                    fontButton.Tag = bitmapFontList[i];
                    ribbonComboBox_Font.Items.Insert(0, fontButton);
                }
            }

            if (supportTrueTypeFont)
            {
                RibbonData_AddTrueTypeFontItems();
            }

            // The cache is updated only after a full rebuild, so an early return leaves the
            // earlier pair in place.
            _lastSelectedPrintheadType = printheadType;
            _lastSupportedTrueTypeFont = supportTrueTypeFont;
        }

        /// <summary>
        /// The TrueType buttons are built once from the font manager, with each button's Tag
        /// holding its font, and kept in _trueTypeFontList. Every call appends those same button
        /// instances after the bitmap fonts.
        /// </summary>
        private void RibbonData_AddTrueTypeFontItems()
        {
            // 初始化TrueType菜单资源
            if (_trueTypeFontList == null)
            {
                _trueTypeFontList = new List<RibbonButton>();
                Image trueTypeImage = ThisUtils.GetResourceImage("TrueTypeFont");
                List<TrueTypeFont> trueTypeFonts = FontManager.GetInstance().GetTrueTypeFontList();
                for (int i = 0; i < trueTypeFonts.Count; i++)
                {
                    RibbonButton menuButton = new RibbonButton(trueTypeFonts[i].Family.GetName(0));
                    menuButton.Tag = trueTypeFonts[i];
                    menuButton.SmallImage = trueTypeImage;
                    _trueTypeFontList.Add(menuButton);
                }
            }

            // 将TrueType菜单项加入当前菜单
            ribbonComboBox_Font.Items.AddRange(_trueTypeFontList);
        }

        /// <summary>
        /// Font data is applied first because it sets the WidthX box's DropDownStyle. That style
        /// then decides whether WidthX is written as editable text through the value helper or as
        /// an index converted by the text bitmap generator.
        /// </summary>
        private void RibbonData_SetTextElementProperty(TextElementModel text)
        {
            RibbonData_SetTextElementProperty_FontData(text);
            if (this.ribbonComboBox_Font_WidthX.DropDownStyle == RibbonComboBoxStyle.DropDown)
            {
                RibbonData_SetRibbonComboBoxValue(this.ribbonComboBox_Font_WidthX, text.WidthX, 3);
            }
            else
            {
                this.ribbonComboBox_Font_WidthX.SelectedIndex = TextBitmapGenerator.ConvertToIntWidthX(text.WidthX);
            }
        }

        /// <summary>
        /// The item whose tag matches the font type and face name is selected; if none matches, the
        /// selection is left as it was.
        /// </summary>
        private void RibbonData_SetTextElementProperty_FontData(TextElementModel textElement)
        {
            if (textElement == null) return;

            FontData fontData = textElement.FontData;
            IFont font = fontData.Font;

            for (int i = 0; i < this.ribbonComboBox_Font.Items.Count; i++)
            {
                RibbonButton button = this.ribbonComboBox_Font.Items[i] as RibbonButton;
                IFont itemFont = button.Tag as IFont;
                if ((itemFont.FontType == font.FontType) && (itemFont.FontFaceName == font.FontFaceName))
                {
                    this.ribbonComboBox_Font.SelectedItem = button;
                    break;
                }
            }
            this.ribbonButton_Font_Bold.Pressed = fontData.Bold;
            this.ribbonButton_Font_Italic.Pressed = fontData.Italic;
            // Underline and strikeout show pressed only when their buttons are enabled.
            this.ribbonButton_Font_Underline.Pressed = fontData.Underline && this.ribbonButton_Font_Underline.Enabled;
            this.ribbonButton_Font_Strikeout.Pressed = fontData.Strikeout && this.ribbonButton_Font_Strikeout.Enabled;

            // Free WidthX entry is allowed only when the setting is on, the font is TrueType and
            // the generator does not report the text as special. Otherwise the box becomes a list
            // whose first item is visible only for static elements or for printers with the
            // counter-increase feature.
            bool flexibleWidthX = Host.Settings.TtfFlexibleWidthX && font.FontType == FontTypeEnum.TrueType && !TextBitmapGenerator.IsSpecialText(textElement.Data);
            if (!flexibleWidthX)
            {
                this.ribbonComboBox_Font_WidthX.DropDownStyle = RibbonComboBoxStyle.DropDownList;
                this.ribbonComboBox_Font_WidthX.Items[0].Visible = textElement.IsStaticElement(false) || textElement.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.BarcodeStringCounterIncreaseTimes);
            }
            else
            {
                this.ribbonComboBox_Font_WidthX.DropDownStyle = RibbonComboBoxStyle.DropDown;
                this.ribbonComboBox_Font_WidthX.Items[0].Visible = true;
            }

            // The height list must follow the face selection above, because it reads the selected
            // font item.
            RibbonData_UpdateTextFontHeightList(textElement, fontData.Height);
            this.RibbonData_UpdateTextFontStyle();
            this.RibbonData_UpdateTextFont_ShrinkGrow();
            this.RibbonData_UpdateTextFontCharLineSpace(textElement, textElement.Data);
        }

        /// <summary>
        /// Candidate heights for the selected font are kept only between defaultApplyHeight and the
        /// allowed maximum. The items are rebuilt only when they differ from those candidates, and
        /// then the requested height or the nearest candidate is selected.
        /// </summary>
        private void RibbonData_UpdateTextFontHeightList(TextElementModel textElement, int defaultValue)
        {
            // Get allowed height for text element
            int[] fontHeightList = null;
            int selectedHeight = 0;
            int defaultApplyHeight = 16;
            int allowedMaxHeight = 0; // 0 mean not init.
            IFont currentFont = null;

            MessageModel.PrintheadData printheadData = textElement.PrintheadData;
            // Without a selected font or printhead data, allowedMaxHeight stays 0 and the list is
            // empty, so existing items are cleared and the box is disabled.
            if (ribbonComboBox_Font.SelectedItem != null && printheadData != null)
            {
                // The allowed maximum is derived from the printhead's jet count.
                selectedHeight = printheadData.Printhead.Jets;
                allowedMaxHeight = textElement.GetAllowedMaxElementHeight(selectedHeight);

                currentFont = ribbonComboBox_Font.SelectedItem.Tag as IFont;
            }

            if (currentFont == null)
            {
                fontHeightList = new int[0];
            }
            else if (currentFont.FontType != FontTypeEnum.TrueType)
            {
                List<IFont> bitmapFonts = printheadData.GetSupportedBitmapFontList(textElement);
                fontHeightList = FontManager.GetFontSizesFromFontList(bitmapFonts, currentFont.FontFaceName, currentFont.FontType);
                // For bitmap fonts the lower bound is the first listed size, and the box only
                // accepts listed sizes.
                defaultApplyHeight = fontHeightList[0];
                ribbonComboBox_Font_Height.DropDownStyle = RibbonComboBoxStyle.DropDownList;
            }
            else
            {
                fontHeightList = FontManager.TrueTypeFontHeightList;
                defaultApplyHeight = fontHeightList[0];
                // For TrueType the lower bound depends on the jet count: up to 8 jets use the
                // first entry, up to 16 use 6, and more use 8. For example, 32 jets give a lower
                // bound of 8.
                if (printheadData.Jets <= 8) defaultApplyHeight = fontHeightList[0];
                else if (printheadData.Jets <= 16) defaultApplyHeight = 6;
                else if (printheadData.Jets <= 128) defaultApplyHeight = 8;
                else defaultApplyHeight = 8;

                // 补充文本最大高度数据
                if (allowedMaxHeight > fontHeightList[fontHeightList.Length - 1])
                {
                    // When the allowed maximum exceeds the largest preset, it is appended so the
                    // tallest allowed height can be chosen; for example, a list ending at 64 with
                    // a maximum of 96 gains 96.
                    int[] newFontHeightList = new int[fontHeightList.Length + 1];
                    for (int i = 0; i < fontHeightList.Length; i++)
                    {
                        newFontHeightList[i] = fontHeightList[i];
                    }
                    newFontHeightList[fontHeightList.Length] = allowedMaxHeight;
                    fontHeightList = newFontHeightList;
                }
                ribbonComboBox_Font_Height.DropDownStyle = RibbonComboBoxStyle.DropDown;
            }

            // 对字符串高度推选用于填充的数据项
            int applyValue = defaultValue;
            // The requested height falls back from the argument to the box's current selection,
            // then to the first candidate.
            if (applyValue <= 0) applyValue = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_Height, 0);
            if (applyValue <= 0 && fontHeightList.Length > 0) applyValue = fontHeightList[0];

            // 对高度列表进行匹配，若全部匹配则保留原列表否则重新设置Ribbon列表
            bool refreshFontList = false;
            int matched = 0;

            // A refresh is needed when any in-range height has no item or when the item count
            // differs. Otherwise the existing items and their selection are kept.
            for (int i = 0; i < fontHeightList.Length && !refreshFontList; i++)
            {
                if (fontHeightList[i] >= defaultApplyHeight && fontHeightList[i] <= allowedMaxHeight)
                {
                    matched++;
                    if (RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Font_Height, fontHeightList[i]) == null)
                        refreshFontList = true;
                }
            }
            if (matched != ribbonComboBox_Font_Height.Items.Count)
                refreshFontList = true;

            if (refreshFontList)
            {
                ribbonComboBox_Font_Height.Items.Clear();
                for (int i = 0; i < fontHeightList.Length; i++)
                {
                    if (fontHeightList[i] >= defaultApplyHeight && fontHeightList[i] <= allowedMaxHeight)
                    {
                        RibbonButton button = new RibbonButton(fontHeightList[i].ToString());
                        button.Tag = fontHeightList[i];
                        ribbonComboBox_Font_Height.Items.Add(button);
                    }
                }
            }

            // nearestHeight starts at the lower bound and moves to the in-range height closest to
            // applyValue, with ties keeping the earlier one. For example, with in-range heights 8,
            // 10 and 12 and applyValue 11, it moves from 8 to 10, and 12 (also 1 away) does not
            // replace it.
            int nearestHeight = defaultApplyHeight;
            for (int i = 0; i < fontHeightList.Length; i++)
            {
                if (fontHeightList[i] >= defaultApplyHeight && fontHeightList[i] <= allowedMaxHeight)
                {
                    if (Math.Abs(nearestHeight - applyValue) > Math.Abs(fontHeightList[i] - applyValue))
                    {
                        nearestHeight = fontHeightList[i];
                    }
                }
            }

            if (ribbonComboBox_Font_Height.Items.Count > 0)
            {
                RibbonButton selectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Font_Height, applyValue);
                if (selectedItem != null)
                {
                    ribbonComboBox_Font_Height.SelectedItem = selectedItem;
                }
                else
                {
                    // For a zero value or a bitmap font, an unmatched height snaps to the nearest
                    // item, or to the first item. For TrueType the exact number is kept as text
                    // with no selected item, since that box is editable.
                    if (applyValue == 0 || currentFont.FontType != FontTypeEnum.TrueType)
                    {
                        selectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Font_Height, nearestHeight);
                        if (selectedItem == null) selectedItem = (RibbonButton)this.ribbonComboBox_Font_Height.Items[0];
                        ribbonComboBox_Font_Height.SelectedItem = selectedItem;
                    }
                    else
                    {
                        ribbonComboBox_Font_Height.SelectedItem = null;
                        this.ribbonComboBox_Font_Height.Text = applyValue.ToString();
                    }
                }
            }
            // The box is disabled when it offers one choice or none.
            ribbonComboBox_Font_Height.Enabled = ribbonComboBox_Font_Height.Items.Count > 1;
        }
        
        /// <summary>
        /// The bold and italic buttons' current pressed state is passed to the two-argument
        /// overload.
        /// </summary>
        private void RibbonData_UpdateTextFontStyle()
        {
            RibbonData_UpdateTextFontStyle(ribbonButton_Font_Bold.Pressed, ribbonButton_Font_Italic.Pressed);
        }

        #endregion
    }
}

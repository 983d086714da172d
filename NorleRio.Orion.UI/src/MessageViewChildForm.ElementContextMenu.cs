/*
 * Builds and handles the right-click menu for message elements on the design surface, and provides
 * the selection helpers the menu relies on. Each time the menu opens, its items are rebuilt or
 * re-checked from the current selection: a picker for overlapping elements, mixed-state flags,
 * rotation, do-not-print conditions, printhead span and font menus. The click handlers read the
 * selection again when clicked and wrap each change in one undo batch, so a single menu action can
 * be undone as a unit. Helpers collect font choices across the selection, find which adjacent
 * printheads an element spans, and duplicate the selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using C1.Win.C1Command;
using C1.Win.C1SuperTooltip;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using IPAddressControlLib;
using Timer = System.Windows.Forms.Timer;
using C1.Win.C1FlexGrid;

namespace NorleRio.Orion.UI {
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView {

        /// <summary>
        /// Runs before the menu is shown and sets every item's visibility, enabled state, checks
        /// and colours from the active element and the full selection. When no element is active,
        /// the menu is cancelled instead. A mixed state, where the selected elements disagree on a
        /// flag, is shown as a checked item in gray text. Later sections read check states set by
        /// earlier ones, so the order of the regions matters.
        /// </summary>
        private void elementContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            // The active element decides single-value states such as rotation and the checked
            // flags; the wider selection in elements decides what is enabled or visible.
            ElementModel element = GetActiveElement();
            MessageEditorForm parentMessageEditForm = ParentForm as MessageEditorForm;
            if (element != null) {
                List<ElementModel> elements = GetSelectedElements(true);
                // The copy item's current colour is used as the normal colour, so items reset to
                // it blend in with the rest of the menu.
                Color commandEnabledColor = elementCopyToolStripMenuItem.ForeColor;
                Color commandDisabledColor = SystemColors.GrayText;
                //build select menu
                List<ElementModel> elementsUnderMouse = GetElementUnderMouse(Control.MousePosition);
                // The active element is added if it is missing, so the submenu always includes it
                // and can mark it as current.
                if (elementsUnderMouse.IndexOf(element) < 0) elementsUnderMouse.Add(element); //make sure it contains the first element
                //first dettach event as they only need to be attached when show in the menu
                foreach (ToolStripMenuItem menuItem in selectToolStripMenuItem.DropDownItems) {
                    // The items are recreated on every opening, so their handlers are removed
                    // first; otherwise the discarded items would keep holding the handler.
                    menuItem.Click -= selectElementToolStripMenuItem_Click;
                }
                selectToolStripMenuItem.DropDownItems.Clear();
                // With only one candidate there is nothing to choose between, so no items are
                // built and the submenu stays hidden further down.
                if (elementsUnderMouse.Count > 1) {
                    foreach (ElementModel elementUnderMouse in elementsUnderMouse) {
                        ToolStripMenuItem menuItem = new ToolStripMenuItem(elementUnderMouse.Id);
                        menuItem.Tag = elementUnderMouse;
                        // The active element goes first, checked and disabled, so it cannot be
                        // picked again; selectElementToolStripMenuItem_Click also ignores checked
                        // items.
                        if (elementUnderMouse == element) {
                            menuItem.Checked = true;
                            menuItem.Enabled = false;
                            selectToolStripMenuItem.DropDownItems.Insert(0, menuItem); //add active element at the beginning of the menu
                        }
                        else {
                            menuItem.Click += selectElementToolStripMenuItem_Click;
                            selectToolStripMenuItem.DropDownItems.Add(menuItem);
                        }

                        menuItem.ImageScaling = ToolStripItemImageScaling.None;
                        // The element's node image is scaled to a 120-pixel-wide thumbnail.
                        // Scaling is turned off so the menu shows it at that size rather than
                        // shrinking it to the default icon size.
                        menuItem.Image = GetThumbnailImage(GetElementNode(elementUnderMouse).Image, 120); //width of menu image
                    }
                }
                selectToolStripMenuItem.Visible = selectToolStripMenuItem.DropDownItems.Count > 1;

                #region misc
                // Stacking order commands act on one element only.
                elementSendToBackToolStripMenuItem.Enabled = elements.Count == 1;
                elementBringToFrontToolStripMenuItem.Enabled = elements.Count == 1;

                bool allowDepend = false;
                bool allowInvert = false;
                bool allowInverse = false;
                bool allowStaticBg = false;
                bool supportPhSpan = false; // does one of the elements support printhead span
                // Each of these options is shown when at least one selected element supports it,
                // even if others do not.
                for (int i = 0; i < elements.Count; i++) {
                    if (elements[i].AllowInvert) allowInvert = true;
                    if (elements[i].AllowInverse) allowInverse = true;
                    if (elements[i].IsStaticElement(true)) allowStaticBg = true;
                    if (elements[i].AllowPrintheadSpan) supportPhSpan = true;
                    // The do-not-print condition submenu needs a data source on at least one
                    // element's printer, and the host setting checked below must also be on.
                    if (elements[i].PrintheadData.PrinterData.DataSource != null) allowDepend = true;
                }
                elementInvertPrintToolStripMenuItem.Visible = allowInvert;
                elementInversePrintToolStripMenuItem.Visible = allowInverse;
                elementInverseBgPrintToolStripMenuItem.Visible = allowStaticBg;
                allowPrintheadSpanToolStripMenuItem.Visible = supportPhSpan;
                if (allowDepend && Host.Settings.EnableDBCalcField) {
                    elementDoNotPrintConditionToolStripMenuItem.Visible = true;
                    // The first three entries of the condition submenu are fixed; everything after
                    // them was added on an earlier opening and is removed before the list is
                    // rebuilt.
                    while (elementDoNotPrintConditionToolStripMenuItem.DropDownItems.Count > 3) {
                        elementDoNotPrintConditionToolStripMenuItem.DropDownItems.RemoveAt(3);
                    }
                    //Add all condition items
                    IList<String> conditionList = _message.GetDoNotPrintConditionList();
                    List<String> checkedConditionList = new List<String>();
                    // Collects each distinct non-empty condition used by any selected element, so
                    // every condition in use shows a check.
                    foreach (ElementModel targetElement in elements) {
                        if (!string.IsNullOrEmpty(targetElement.DoNotPrintCondition)
                            && !checkedConditionList.Contains(targetElement.DoNotPrintCondition)) {
                            checkedConditionList.Add(targetElement.DoNotPrintCondition);
                        }
                    }
                    foreach (String condition in conditionList) {
                        // Adding by text returns the created ToolStripItem, which is cast back to
                        // a menu item so its check state can be set.
                        ToolStripMenuItem item = elementDoNotPrintConditionToolStripMenuItem.DropDownItems.Add(condition) as ToolStripMenuItem;
                        if (checkedConditionList.Contains(condition))
                            item.CheckState = CheckState.Checked;
                        item.Click += elementDNPConditionItemToolStripMenuItem_Click;
                    }
                }
                else {
                    elementDoNotPrintConditionToolStripMenuItem.Visible = false;
                }
                int nonBarcodeCount = 0;
                int visibleCount = 0;
                int invisibleCount = 0;
                int notLockedCount = 0;
                for (int i = 0; i < elements.Count; i++) {
                    // Counts are gathered in one pass: visible or invisible feeds the do-not-print
                    // mixed state, and unlocked elements decide whether delete is enabled.
                    if (elements[i] is TextElementModel && !(elements[i] is BarcodeElementModel)) nonBarcodeCount++;
                    if (elements[i].Visible) visibleCount++;
                    else invisibleCount++;
                    if (!elements[i].Locked) notLockedCount++;
                }
                // Checked when any element is hidden; gray when the selection is a mix of hidden
                // and visible elements.
                elementDoNotPrintToolStripMenuItem.Checked = invisibleCount > 0;
                if (visibleCount > 0 && invisibleCount > 0) elementDoNotPrintToolStripMenuItem.ForeColor = commandDisabledColor;
                else elementDoNotPrintToolStripMenuItem.ForeColor = commandEnabledColor;

                //squid check
                bool allowSquidCheck = false;
                BarcodeElementModel barcode = null;
                // Squid check applies only to a single barcode whose printer reports support for
                // the feature.
                if (elements.Count == 1 && elements[0] is BarcodeElementModel) {
                    barcode = elements[0] as BarcodeElementModel;
                    allowSquidCheck = barcode.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.SquidCheck);
                }
                elementSquidCheckToolStripMenuItem.Visible = allowSquidCheck && barcode != null;

                // Checks start from the active element's own flags and colours are reset to
                // normal; the loop below then overrides any flag on which the selection disagrees.
                elementInversePrintToolStripMenuItem.Checked = element.Inverse;
                elementInverseBgPrintToolStripMenuItem.Checked = element.InverseBg;
                elementInvertPrintToolStripMenuItem.Checked = element.Invert;
                elementLockedToolStripMenuItem.Checked = element.Locked;
                allowPrintheadSpanToolStripMenuItem.Checked = element.PrintheadSpan;
                elementSquidCheckToolStripMenuItem.Checked = allowSquidCheck && barcode != null && barcode.SquidCheck;

                elementInversePrintToolStripMenuItem.ForeColor = commandEnabledColor;
                elementInverseBgPrintToolStripMenuItem.ForeColor = commandEnabledColor;
                elementInvertPrintToolStripMenuItem.ForeColor = commandEnabledColor;
                elementLockedToolStripMenuItem.ForeColor = commandEnabledColor;
                allowPrintheadSpanToolStripMenuItem.ForeColor = commandEnabledColor;

                // Each later element is compared with the first one. For example, three elements
                // with Invert values true, true, false gray out the invert item at index 2 and
                // leave it checked.
                if (elements.Count > 1) {
                    bool inverse = elements[0].Inverse;
                    bool inverseBg = elements[0].InverseBg;
                    bool invert = elements[0].Invert;
                    bool locked = elements[0].Locked;
                    bool phSpan = elements[0].PrintheadSpan;
                    for (int i = 0; i < elements.Count; i++) {
                        if (i > 0) {
                            if (inverse != elements[i].Inverse) {
                                elementInversePrintToolStripMenuItem.ForeColor = commandDisabledColor;
                                elementInversePrintToolStripMenuItem.CheckState = CheckState.Checked;
                            }
                            if (inverseBg != elements[i].InverseBg) {
                                elementInverseBgPrintToolStripMenuItem.ForeColor = commandDisabledColor;
                                elementInverseBgPrintToolStripMenuItem.CheckState = CheckState.Checked;
                            }
                            if (invert != elements[i].Invert) {
                                elementInvertPrintToolStripMenuItem.ForeColor = commandDisabledColor;
                                elementInvertPrintToolStripMenuItem.CheckState = CheckState.Checked;
                            }
                            if (locked != elements[i].Locked) {
                                elementLockedToolStripMenuItem.ForeColor = commandDisabledColor;
                                elementLockedToolStripMenuItem.CheckState = CheckState.Checked;
                            }
                            if (phSpan != elements[i].PrintheadSpan) {
                                allowPrintheadSpanToolStripMenuItem.ForeColor = commandDisabledColor;
                                allowPrintheadSpanToolStripMenuItem.CheckState = CheckState.Checked;
                            }
                        }
                    }
                }
                #endregion

                #region Set element rotation
                int[] allowedRotation = element.AllowedRotationValues;
                int activeRotation = element.Rotation;
                // The rotation submenu appears only for a single element with more than one
                // allowed angle; each angle item appears only if that angle is in the allowed
                // array.
                elementRotationToolStripMenuItem.Visible = elements.Count == 1 && allowedRotation.Length > 1;
                elementRotation0ToolStripMenuItem.Visible = Array.IndexOf(allowedRotation, 0) >= 0;
                elementRotation90ToolStripMenuItem.Visible = Array.IndexOf(allowedRotation, 90) >= 0;
                elementRotation180ToolStripMenuItem.Visible = Array.IndexOf(allowedRotation, 180) >= 0;
                elementRotation270ToolStripMenuItem.Visible = Array.IndexOf(allowedRotation, 270) >= 0;
                elementRotation0ToolStripMenuItem.Checked = activeRotation == 0;
                elementRotation90ToolStripMenuItem.Checked = activeRotation == 90;
                elementRotation180ToolStripMenuItem.Checked = activeRotation == 180;
                elementRotation270ToolStripMenuItem.Checked = activeRotation == 270;
                foreach (ToolStripMenuItem menuItem in elementRotationToolStripMenuItem.DropDownItems)
                {
                    // Unchecked rotation items show the parent's image, and the checked one has
                    // none, so the check mark is drawn in that item's place.
                    menuItem.Image = menuItem.Checked ? null : elementRotationToolStripMenuItem.Image;
                }
                #endregion

                #region Graphic Element
                //allow to change graphic file
                GraphicElementModel graphicElement = element as GraphicElementModel;
                // Changing the graphic file is offered only for a single graphic element whose
                // data comes from an image file.
                elementChangeGraphicFileToolStripMenuItem.Visible = elements.Count == 1 && (graphicElement != null
                    && graphicElement.Format == GraphicElementDataFormatEnum.ImageFile);

                // check if all elements are on THE SAME printhead
                bool sameTargetPrinthead = true;
                // Each element's printhead data is compared with the previous element's, so any
                // one mismatch means the selection spans printheads and conversion to a graphic is
                // hidden.
                for (int i = 1; i < elements.Count; i++) {
                    if (elements[i].PrintheadData != elements[i - 1].PrintheadData) {
                        sameTargetPrinthead = false;
                        break;
                    }
                }
                // allow convert to graphic
                elementConvertToGraphicToolStripMenuItem.Visible = Host.Settings.EnableConvertToGraphic && sameTargetPrinthead;
                #endregion

                // Delete stays enabled as long as at least one selected element is unlocked.
                elementDeleteToolStripMenuItem.Enabled = notLockedCount > 0;

                elementPropertiesSeparatorToolStripMenuItem.Visible = elements.Count == 1;
                propertiesToolStripMenuItem.Visible = elements.Count == 1;

                #region Span elements
                PrintheadTypeModel printheadType = element.PrintheadData.Printhead.GetPrintheadType();
                // This reads the span item's check state set above, which is checked for a mixed
                // selection as well, so it must run after the mixed-state loop.
                bool spanItemsVisible = supportPhSpan && allowPrintheadSpanToolStripMenuItem.CheckState == CheckState.Checked;
                List<MessageModel.PrintheadData> splitElementPDList = new List<MessageModel.PrintheadData>();
                if (elements.Count == 1) {
                    // Splitting is considered only for one element that is static, or that has no
                    // embedded items while the setting or printhead type allows splitting dynamic
                    // elements, or that already belongs to a span.
                    int embeddedItemCount = element.PrintheadData.GetEmbeddedItemCount(element.Data, true);
                    if (element.IsStaticElement(true) || (embeddedItemCount == 0
                        && (Host.Settings.AllowSplitDynaElement || printheadType.SupportSplitElement))
                        || !string.IsNullOrEmpty(element.SpanId))
                        splitElementPDList = GetSplitElementPrintheadDataList(element);
                }
                // A split needs at least two printheads to split across, so a list of one or zero
                // hides the item.
                createSplitElementToolStripMenuItem.Visible = spanItemsVisible && splitElementPDList.Count > 1;
                snapToPrintheadBottomToolStripMenuItem.Visible = spanItemsVisible;
                snapToPrintheadTopToolStripMenuItem.Visible = spanItemsVisible;
                elementPrintheadSpanSeparatorToolStripMenuItem.Visible = spanItemsVisible;
                #endregion

                #region Update fonts and font size

                List<IFont> bitmapFonts = new List<IFont>();
                List<int> fontHeightInUse = new List<int>();
                List<IFont> fontsInUse = new List<IFont>();
                List<double> fontWidthInUse = new List<double>();
                bool supportTTF;
                // Fills the four lists with the fonts offered by and in use across the selected
                // text elements, and reports whether any of them supports TrueType.
                int allowedLineCount = GetSupportedFontListForElements(elements, bitmapFonts,
                    out supportTTF, fontsInUse, fontHeightInUse, fontWidthInUse);
                //build font size menu
                for (int i = elementFontTypeToolStripMenuItem.DropDownItems.Count - 1; i >= 0; i--) {
                    // Runs backwards so RemoveAt does not shift items not yet visited; only the
                    // fixed TrueType item and its separator survive.
                    if (elementFontTypeToolStripMenuItem.DropDownItems[i] != trueTypeFontToolStripMenuItem
                        && elementFontTypeToolStripMenuItem.DropDownItems[i] != trueTypeFontSeparatorToolStripMenuItem)
                        elementFontTypeToolStripMenuItem.DropDownItems.RemoveAt(i);
                }
                if (bitmapFonts.Count > 0) {
                    // The grouping below merges only runs of consecutive fonts with the same face
                    // name, so it depends on the sort placing equal names next to each other.
                    FontManager.SortFontList(bitmapFonts);
                    for (int i = 0; i < bitmapFonts.Count; i++) {
                        ToolStripMenuItem fontMenu = new ToolStripMenuItem(bitmapFonts[i].FontFaceName);
                        fontMenu.Tag = bitmapFonts[i];
                        elementFontTypeToolStripMenuItem.DropDownItems.Add(fontMenu);
                        //font height
                        int j = i;
                        // The inner loop collects every consecutive font of the same face as one
                        // pixel-size entry under that face's menu. For example, with A 8, A 12, B
                        // 7 it adds 8 and 12 under A and stops at index 2.
                        for (; j < bitmapFonts.Count; j++) {
                            if (bitmapFonts[j].FontFaceName == bitmapFonts[i].FontFaceName) {
                                ToolStripMenuItem fontHeightMenu = new ToolStripMenuItem(bitmapFonts[j].FontPixelSize.ToString());
                                fontHeightMenu.Tag = bitmapFonts[j];
                                fontHeightMenu.Click += elementFontBitmapFontSizeItem_Click;
                                fontMenu.DropDownItems.Add(fontHeightMenu);
                                // A size is checked, together with its face, when any selected
                                // element uses exactly that font.
                                foreach (IFont usedFont in fontsInUse) {
                                    if (usedFont == bitmapFonts[j]) {
                                        fontHeightMenu.Checked = true;
                                        fontMenu.Checked = true;
                                    }
                                }
                            }
                            else {
                                break;
                            }
                        }
                        // Jumps i to the last font of the group, so the loop's increment lands on
                        // the next face. In the example, j is 2, i becomes 1, and the next pass
                        // handles B.
                        i = j - 1;
                    }
                }

                //build font char width menu
                if (elementFontWidthXToolStripMenuItem.DropDownItems.Count == 0) {//first time use
                    // The width menu is built only once, with ten entries: 0.5, then 1 through 9.
                    ToolStripItem item = elementFontWidthXToolStripMenuItem.DropDownItems.Add("0.5");
                    item.Tag = 0.5;
                    item.Click += elementFontWidthXItem_Click;
                    for (int i = 1; i <= 9; i++) {
                        item = elementFontWidthXToolStripMenuItem.DropDownItems.Add(i.ToString());
                        // Tags are boxed as double because the handler and the check below unbox
                        // them as double, and unboxing an int that way would throw.
                        item.Tag = (double)i;
                        item.Click += elementFontWidthXItem_Click;
                    }
                    item.ImageScaling = ToolStripItemImageScaling.None;
                }
                // Every width is unchecked first, then checked when any selected element uses it;
                // checked entries lose the parent image so their check mark shows.
                foreach (ToolStripMenuItem fontMenu in elementFontWidthXToolStripMenuItem.DropDownItems) {
                    fontMenu.Checked = false;
                    foreach (double charWidth in fontWidthInUse) {
                        if (charWidth == (double)fontMenu.Tag) {
                            fontMenu.Image = null;
                            fontMenu.Checked = true;
                            break;
                        }
                    }
                    fontMenu.Image = fontMenu.Checked ? null : elementFontWidthXToolStripMenuItem.Image;
                }
                #endregion
                trueTypeFontSeparatorToolStripMenuItem.Visible = bitmapFonts.Count > 0 && supportTTF;
                trueTypeFontToolStripMenuItem.Visible = supportTTF;
                // The font menus appear when there are bitmap fonts to offer or TrueType is
                // supported.
                elementFontTypeToolStripMenuItem.Visible = bitmapFonts.Count > 0 ? true : supportTTF;
                elementFontSeparatorToolStripMenuItem.Visible = bitmapFonts.Count > 0 ? true : supportTTF;
                elementFontWidthXToolStripMenuItem.Visible = bitmapFonts.Count > 0 ? true : supportTTF;
                // Printer configuration is offered only inside a message editor form that allows
                // it.
                elementConfigurePrinterToolStripSeparator.Visible = parentMessageEditForm != null && parentMessageEditForm.AllowConfigurePrinter;
                elementConfigurePrinterToolStripMenuItem.Visible = parentMessageEditForm != null && parentMessageEditForm.AllowConfigurePrinter;
            }
            else {
                // Without an active element the menu is not shown at all.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies the clicked character width multiplier to every selected non-barcode text
        /// element as one undoable edit.
        /// </summary>
        private void elementFontWidthXItem_Click(object sender, EventArgs e) {
            ToolStripMenuItem fontMenu = sender as ToolStripMenuItem;
            if (fontMenu == null) return;
            // The tag was stored as a double when the width menu was built.
            double charWidth = (double)fontMenu.Tag;
            _undoManager.BeginBatchRecord(ActionTypeEnum.Edit);
            List<ElementModel> elements = GetSelectedElements(true);
            for (int i = 0; i < elements.Count; i++) {
                TextElementModel textElement = elements[i] as TextElementModel;
                if (textElement == null || textElement is BarcodeElementModel) continue;
                textElement.WidthX = charWidth;
            }
            _undoManager.EndBatchRecord();
        }

        /// <summary>
        /// Applies the bitmap font tagged on the clicked size entry to every selected non-barcode
        /// text element, as one undoable edit.
        /// </summary>
        private void elementFontBitmapFontSizeItem_Click(object sender, EventArgs e) {
            ToolStripMenuItem fontSizeMenu = sender as ToolStripMenuItem;
            if (fontSizeMenu == null) return;
            IFont font = fontSizeMenu.Tag as IFont;
            if (font == null) return;

            // Only the font is set here; the other FontData members are left at their defaults
            // when passed to each element.
            FontData fontData = new FontData();
            fontData.Font = font;

            _undoManager.BeginBatchRecord(ActionTypeEnum.Edit);
            List<ElementModel> elements = GetSelectedElements(true);
            for (int i = 0; i < elements.Count; i++) {
                TextElementModel textElement = elements[i] as TextElementModel;
                if (textElement == null || textElement is BarcodeElementModel) continue;
                textElement.SetFontData(fontData);
            }

            _undoManager.EndBatchRecord();
        }

        /// <summary>
        /// Opens the TrueType font dialog preset with the values the selection shares, then applies
        /// only the values the user changed to each TrueType-capable text element.
        /// </summary>
        private void trueTypeFontToolStripMenuItem_Click(object sender, EventArgs e) {
            List<IFont> fonts = new List<IFont>();
            List<int> fontHeights = new List<int>();
            List<bool> fontBolds = new List<bool>();
            List<bool> fontItalics = new List<bool>();
            List<bool> fontUnderlines = new List<bool>();
            List<bool> fontStrikeouts = new List<bool>();
            // Jet count passed to the dialog is the largest among all selected text elements,
            // including those without TrueType support.
            int fontJets = 0;
            List<TextElementModel> textElements = new List<TextElementModel>();
            foreach (ElementModel element in GetSelectedElements(true)) {
                TextElementModel textElement = element as TextElementModel;
                if (textElement == null || element is BarcodeElementModel) continue;
                textElements.Add(textElement);
                // Distinct font values are gathered only from elements that support TrueType, so
                // non-TrueType elements do not affect the preset.
                if (textElement.SupportTrueTypeFont) {
                    FontData fontData = textElement.FontData;
                    if (fonts.IndexOf(fontData.Font) < 0) fonts.Add(fontData.Font);
                    if (fontHeights.IndexOf(fontData.Height) < 0) fontHeights.Add(fontData.Height);
                    if (fontBolds.IndexOf(fontData.Bold) < 0) fontBolds.Add(fontData.Bold);
                    if (fontItalics.IndexOf(fontData.Italic) < 0) fontItalics.Add(fontData.Italic);
                    if (fontUnderlines.IndexOf(fontData.Underline) < 0) fontUnderlines.Add(fontData.Underline);
                    if (fontStrikeouts.IndexOf(fontData.Strikeout) < 0) fontStrikeouts.Add(fontData.Strikeout);
                }
                if (fontJets < textElement.PrintheadData.Printhead.Jets) {
                    fontJets = textElement.PrintheadData.Printhead.Jets;
                }
            }
            // Returns without opening the dialog when no selected element supports TrueType.
            if (fonts.Count == 0) return;
            IFont fontInUse = fonts[0];
            int fontHeightInUse = fontHeights[0];
            int fontBoldInUse = fontBolds[0] ? 1 : 0;
            int fontItalicInUse = fontItalics[0] ? 1 : 0;
            int fontUnderlineInUse = fontUnderlines[0] ? 1 : 0;
            int fontStrikeoutInUse = fontStrikeouts[0] ? 1 : 0;
            // A value that differs across elements becomes a "mixed" marker: null font, zero
            // height, or -1 for an on/off flag, whose single value is otherwise 0 or 1.
            if (fonts.Count > 1) fontInUse = null;
            if (fontHeights.Count > 1) fontHeightInUse = 0;
            if (fontBolds.Count > 1) fontBoldInUse = -1;
            if (fontItalics.Count > 1) fontItalicInUse = -1;
            if (fontUnderlines.Count > 1) fontUnderlineInUse = -1;
            if (fontStrikeouts.Count > 1) fontStrikeoutInUse = -1;
            using (ElementPropTextFontForm uiForm = new ElementPropTextFontForm()) {
                uiForm.SetData(new object[] { fontInUse, fontHeightInUse, fontBoldInUse, fontItalicInUse, fontUnderlineInUse, fontStrikeoutInUse });
                if (uiForm.SelectDataUI(this, fontJets)) {
                    object[] fontData = uiForm.GetData() as object[];
                    IFont font = fontData[0] as IFont;
                    int fh = (int)fontData[1];
                    int fb = (int)fontData[2];
                    int fi = (int)fontData[3];
                    int fu = (int)fontData[4];
                    int fs = (int)fontData[5];
                    // Returns without recording an undo batch when every field is either left
                    // mixed or unchanged from the preset.
                    if (font == null || font == fontInUse)
                        if (fh == 0 || fh == fontHeightInUse)
                            if (fb == -1 || fb == fontBoldInUse)
                                if (fi == -1 || fi == fontItalicInUse)
                                    if (fu == -1 || fu == fontUnderlineInUse)
                                        if (fs == -1 || fs == fontStrikeoutInUse) {
                                            return;
                                        }
                    //execute font changes
                    _undoManager.BeginBatchRecord(ActionTypeEnum.Edit);
                    // A mixed marker keeps each element's own value. For example, heights 24 and
                    // 32 preset as 0; if the user leaves 0, each element keeps its height while a
                    // new font is still applied to both.
                    foreach (TextElementModel textElement in textElements) {
                        FontData fd = new FontData();
                        fd.Font = font != null ? font : textElement.FontData.Font;
                        fd.Height = fh != 0 ? fh : textElement.FontData.Height;
                        fd.Bold = fb != -1 ? (fb == 0 ? false : true) : textElement.FontData.Bold;
                        fd.Italic = fi != -1 ? (fi == 0 ? false : true) : textElement.FontData.Italic;
                        fd.Underline = fu != -1 ? (fu == 0 ? false : true) : textElement.FontData.Underline;
                        fd.Strikeout = fs != -1 ? (fs == 0 ? false : true) : textElement.FontData.Strikeout;
                        // Only TrueType-capable elements receive the new font data; the others in
                        // textElements are skipped.
                        if (textElement.SupportTrueTypeFont) {
                            textElement.SetFontData(fd);
                        }
                    }
                    _undoManager.EndBatchRecord();
                }
            }
        }

        /// <summary>
        /// Collect the bitmap fonts supported by the text elements, together with the fonts, heights and widths in use.
        /// </summary>
        /// <param name="elements">The elements to inspect.</param>
        /// <returns>The largest jet count of the printheads the text elements are on.</returns>
        private int GetSupportedFontListForElements(List<ElementModel> elements, List<IFont> bitmapFonts, out bool allowTTFFont,
            List<IFont> fontsInUse, List<int> fontHeightsInUse, List<double> fontWidthInUse) {
            // The output lists are cleared first, so callers may reuse them between calls.
            bitmapFonts.Clear();
            allowTTFFont = false;
            fontsInUse.Clear();
            fontHeightsInUse.Clear();
            fontWidthInUse.Clear();
            int allowedLineCount = 0;
            for (int i = 0; i < elements.Count; i++) {
                TextElementModel textElement = elements[i] as TextElementModel;
                // Non-text elements and barcodes contribute nothing to the font lists or the jet
                // count.
                if (textElement == null || textElement is BarcodeElementModel) continue; //not applicable
                // Compute the target printer jets
                if (textElement.PrintheadData.Printhead.Jets > allowedLineCount) allowedLineCount = textElement.PrintheadData.Printhead.Jets;
                // Compute the supported bitmap fonts
                IList<IFont> fonts = textElement.PrintheadData.GetSupportedBitmapFontList(textElement);
                foreach (IFont font in fonts) {
                    // The offered bitmap fonts are the union of every element's supported list,
                    // without duplicates.
                    if (bitmapFonts.IndexOf(font) < 0) bitmapFonts.Add(font);
                }
                if (textElement.SupportTrueTypeFont) allowTTFFont = true;
                FontData fontData = textElement.FontData;
                if (fontsInUse.IndexOf(fontData.Font) < 0) fontsInUse.Add(fontData.Font);
                if (!(fontHeightsInUse.IndexOf(fontData.Height) > 0)) fontHeightsInUse.Add(fontData.Height);
                if (!(fontWidthInUse.IndexOf(textElement.WidthX) > 0)) fontWidthInUse.Add(textElement.WidthX);
            }
            return allowedLineCount;
        }

        /// <summary>
        /// Returns the run of adjacent printheads the element's bounds cross vertically, walking up
        /// from its own printhead while the Top is still negative and down while the accumulated
        /// jets stay short of Bottom. The result is empty unless the element has span enabled and
        /// at least two printheads are found.
        /// </summary>
        public List<MessageModel.PrintheadData> GetSplitElementPrintheadDataList(ElementModel element) {
            List<MessageModel.PrintheadData> pdList = new List<MessageModel.PrintheadData>();
            if (element.PrintheadSpan) {
                MessageModel.PrintheadData pd = element.PrintheadData;
                PrintheadTypeModel pType = pd.Printhead.GetPrintheadType();
                string printerType = pd.Printhead.Printer.PrinterTypeId;
                Rectangle eleRect = element.Bound;
                // The element's own printhead index is the starting point for both walks.
                int minIndex = GetPrintheadDataIndex(pd);
                // Set Index to the first overlapped printhead
                int totalJets, minPos, maxPos;
                int pdIdx = minIndex;
                totalJets = eleRect.Top;
                // Each step up adds the earlier printhead's jets to Top until it reaches zero. For
                // example, Top -5 with a 32-jet printhead above gives 27, so the walk stops one
                // index up.
                while (totalJets < 0 && pdIdx > 0) {
                    MessageModel.PrintheadData tpd = GetPrintheadDataByIndex(pdIdx - 1);
                    // The walk stops at the first printhead on a different printer type or dpi, so
                    // a span never crosses into an incompatible head.
                    if (tpd.Printhead.Printer.PrinterTypeId == printerType && tpd.IsSameDpiAsPrinthead(pd)) {// only printheads of the same type and dpi are included
                        pdIdx--;
                        totalJets += tpd.Jets;
                    }
                    else break;
                }
                minPos = pdIdx;
                // Set max Position to the last overlapped printhead
                int maxIndex = minIndex;
                totalJets = pd.Jets;
                // Starting from the own printhead's jets, each step down adds the next printhead's
                // jets until they cover Bottom. For example, 32 jets and Bottom 40 add one 32-jet
                // head, giving 64, so maxIndex moves one down.
                while (totalJets < eleRect.Bottom && maxIndex < GetPrintheadDataCount() - 1) {
                    MessageModel.PrintheadData tpd = GetPrintheadDataByIndex(maxIndex + 1);
                    if (tpd.Printhead.Printer.PrinterTypeId == printerType && tpd.IsSameDpiAsPrinthead(pd)) {
                        maxIndex++;
                        totalJets += tpd.Jets;
                    }
                    else break;
                }
                maxPos = maxIndex;
                // Check minPos and maxPos are in range
                if (minPos < 0) minPos = 0;
                // The indexes are clamped to the valid printhead range before the list is built.
                if (!(maxPos < GetPrintheadDataCount())) maxPos = GetPrintheadDataCount() - 1;
                // Equal indexes mean the element stays on one printhead, so nothing is returned.
                if (minPos < maxPos) {
                    for (int i = minPos; i <= maxPos; i++) {
                        MessageModel.PrintheadData tpd = GetPrintheadDataByIndex(i);
                        pdList.Add(tpd);
                    }
                }
            }
            return pdList;
        }

        /// <summary>
        /// Duplicates each selected element onto its own printhead within one undo batch, selects
        /// the copies, and optionally reports the sources and copies through the two lists. It
        /// returns false and leaves those lists untouched when nothing is selected.
        /// </summary>
        public bool DuplicateSelection(bool shiftElements, List<ElementModel> sourceElements = null,
            List<ElementModel> duplicatedElements = null) {
            List<ElementModel> elements = GetSelectedElements(true);
            if (elements.Count > 0) {
                ActionItem totalAction = _undoManager.BeginBatchRecord(ActionTypeEnum.Edit, elements, null, null);
                List<ElementModel> newElements = new List<ElementModel>();
                foreach (ElementModel element in elements) {
                    ElementModel newElement = element.DuplicateObject();
                    // Copies start unlocked and outside any span group, so they do not inherit the
                    // source element's span links.
                    newElement.Locked = false;
                    newElement.SpanId = string.Empty;
                    if (shiftElements) {
                        Point location = element.Location;
                        // The offset is one unit when the printhead's dot scale is above one,
                        // otherwise ten units, so the copy is visibly shifted but not far away.
                        if (element.PrintheadData.DotScale > 1) location.Offset(1, 1);// find a small location diff if it has a big dotScale
                        else location.Offset(10, 10);
                        newElement.Location = location;
                    }
                    element.PrintheadData.AddElement(newElement, true);
                    newElements.Add(newElement);
                }
                // Commits the batch only when adding the copies recorded child actions; otherwise
                // the empty batch is cancelled so no blank undo step remains.
                if (totalAction.ChildActions.Count > 0) _undoManager.EndBatchRecord();
                else _undoManager.CancelBatchRecord();
                SelectElements(newElements);
                if (sourceElements != null) {
                    // Caller-supplied lists are cleared and refilled, so their previous contents
                    // are replaced rather than appended to.
                    sourceElements.Clear();
                    sourceElements.AddRange(elements);
                }
                if (duplicatedElements != null) {
                    duplicatedElements.Clear();
                    duplicatedElements.AddRange(newElements);
                }
                return true;
            }
            else return false;
        }

        #region Move Elements
        private void elementMoveToToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
            ToolStripMenuItem leftMenu = elementMoveToLeftMostFlatBoxToolStripMenuItem;
            ToolStripMenuItem rightMenu = elementMoveToRightMostFlatBoxToolStripMenuItem;

            // The three flat-box positions are offered only when the substrate has a positive
            // Width2.
            elementMoveToCenterFlatBoxToolStripMenuItem.Visible =
                rightMenu.Visible = leftMenu.Visible = _substrate.Width2 > 0;
        }

        #region Move Element in xAxis
        /// <summary>
        /// Each of these handlers forwards directly to the matching move routine, which acts on the
        /// current selection.
        /// </summary>
        private void elementMoveToLeftMostToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToLeftMost();
        }

        private void elementMoveToRightMostToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToRightMost();
        }

        private void elementMoveToCenterToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToCenter();
        }

        private void elementMoveToLeftMostFlatBoxToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToLeftMostFlatBox();
        }

        private void elementMoveToRightMostFlatBoxToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToRightMostFlatBox();
        }

        private void elementMoveToCenterFlatBoxToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToCenterFlatBox();
        }
        #endregion

        #region Move Element in yAxis
        private void elementMoveToTopMostToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToTopMost();
        }

        private void elementMoveToMiddleOfTheHeadToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToMiddleOfHead();
        }

        private void elementMoveToMiddleOfTheSubstrateToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToMiddleOfSubstrate();
        }

        private void elementMoveToBottomMostToolStripMenuItem_Click(object sender, EventArgs e) {
            MoveElementsToBottomMost();
        }
        #endregion
        #endregion

        /// <summary>
        /// Selects the element tagged on a select-submenu item; the checked item is the element
        /// already active and is ignored.
        /// </summary>
        private void selectElementToolStripMenuItem_Click(object sender, EventArgs e) {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            if (menu != null && !menu.Checked) {
                ElementModel element = menu.Tag as ElementModel;
                if (element != null) {
                    SelectElement(element);
                }
            }
        }
    }
}

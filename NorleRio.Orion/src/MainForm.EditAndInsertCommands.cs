/*
 * Ribbon commands of the main form for editing a message: clipboard actions, per-element print
 * flags, printer and printhead settings, alignment and spacing, inserting new elements, and
 * database or user data fields. Most handlers fetch the current message editor, the active element
 * or the current printhead data and forward the command to it; those that test for null do nothing
 * when no editor is open. The shared flag _ribbonDataInUpdating marks changes the code itself
 * makes to ribbon controls. Change handlers skip their work while it is set, and code that
 * rewrites controls raises it around those writes so the resulting events do not push values back
 * into the model. Printhead edits end in ribbonData_PrinterPrinthead_ChangeCommitted and data
 * field edits end in RibbonData_DynamicData_ChangeCommitted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Win32;

using C1.Win.C1Command;
using C1.Win.C1Ribbon;

using Neodynamic.WinControls.BarcodeProfessional;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UISquidCheckLog;
using NorleRio.Orion.UIOperatorTablet;
using NorleRio.Orion.UIDbMessageServer;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UIRESTApiServer;

using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        void ribbonButton_Clipboard_Paste_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                // Holding Shift while clicking Paste asks the editor to keep the pasted elements
                // at their copied position instead of an undefined location.
                bool SameLocation = Host.IsShiftKeyPressed();
                form.Paste(MessageEditorForm._UNDEFINED_LOCATION, MessageAutoScaleModeEnum.AutoScaleOff, SameLocation);
            }
        }
        /// <summary>
        /// Plain click on the split button pastes with the scale mode last chosen from its
        /// dropdown, read from the settings, so the button acts as a repeat of the previous choice.
        /// </summary>
        void ribbonButton_Clipboard_PasteAndScale_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                MessageAutoScaleModeEnum autoScaleMode = Host.Settings.PasteScaleMode;
                form.Paste(MessageEditorForm._UNDEFINED_LOCATION, autoScaleMode, false);
            }
        }
        /// <summary>
        /// Syncs the dropdown toggles with the stored scale mode each time the list opens. When no
        /// toggle in the group is pressed yet, the Tag is set to "Init" so that the
        /// PressedButtonChanged handler treats the next change as a one-shot refresh and does not
        /// paste. Example: stored mode AutoScaleSameHeight and nothing pressed; Tag becomes "Init"
        /// and only the SameHeight toggle ends up pressed.
        /// </summary>
        void ribbonButton_Clipboard_PasteAndScale_DropDown(object sender, EventArgs e)
        {
            // Refresh faked dropdown list to set the last used dropdown item as <click> default
            if (ribbonToggleButton_Clipboard_PasteScaleFit.PressedButton == null)
            {
                ribbonButton_Clipboard_PasteAndScale.Tag = "Init";
            }

            MessageAutoScaleModeEnum autoScaleMode = Host.Settings.PasteScaleMode;
            ribbonToggleButton_Clipboard_PasteScaleFit.Pressed = (autoScaleMode == MessageAutoScaleModeEnum.AutoScaleFit);
            ribbonToggleButton_Clipboard_PasteScaleSameWidth.Pressed = (autoScaleMode == MessageAutoScaleModeEnum.AutoScaleSameWidth);
            ribbonToggleButton_Clipboard_PasteScaleSameHeight.Pressed = (autoScaleMode == MessageAutoScaleModeEnum.AutoScaleSameHeight);
            ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight.Pressed = (autoScaleMode == MessageAutoScaleModeEnum.AutoScaleSameWidthHeight);
        }
        /// <summary>
        /// A non-null Tag means this change came from the dropdown refresh, so the Tag is cleared
        /// and nothing is pasted; the next real pick pastes.
        /// </summary>
        void ribbonToggleButton_Clipboard_PasteScaleFit_PressedButtonChanged(object sender, EventArgs e)
        {
            if (ribbonButton_Clipboard_PasteAndScale.Tag != null)
            {
                ribbonButton_Clipboard_PasteAndScale.Tag = null;
            }
            else
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                if (form != null)
                {
                    // Fit is the fallback: if none of the other three toggles is pressed, Fit is
                    // assumed without testing its own toggle.
                    MessageAutoScaleModeEnum autoScaleMode = MessageAutoScaleModeEnum.AutoScaleFit;
                    if (ribbonToggleButton_Clipboard_PasteScaleSameWidth.Pressed)
                        autoScaleMode = MessageAutoScaleModeEnum.AutoScaleSameWidth;
                    else if (ribbonToggleButton_Clipboard_PasteScaleSameHeight.Pressed)
                        autoScaleMode = MessageAutoScaleModeEnum.AutoScaleSameHeight;
                    else if (ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight.Pressed)
                        autoScaleMode = MessageAutoScaleModeEnum.AutoScaleSameWidthHeight;

                    // The pick is saved before pasting so a later plain click on the split button
                    // repeats it.
                    Host.Settings.PasteScaleMode = autoScaleMode;
                    form.Paste(MessageEditorForm._UNDEFINED_LOCATION, autoScaleMode, false);
                }
            }
        }
        void ribbonButton_Clipboard_Cut_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                // Copy runs before Delete so the selected elements are on the clipboard before
                // they are removed; Cut passes true to Delete where the Delete command passes
                // false.
                form.Copy();
                form.Delete(true);
            }
        }
        void ribbonButton_Clipboard_Delete_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.Delete(false);
            }
        }
        /// <summary>
        /// The three print flag checkboxes apply their checked state to the selected elements of
        /// the current view, but only for user clicks, not while the ribbon is being filled from
        /// the selection.
        /// </summary>
        void ribbonCheckBox_DoNotPrint_CheckedChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                RibbonCheckBox checkbox = sender as RibbonCheckBox;
                if (form != null && checkbox != null)
                {
                    form.SelectedView.DoNotPrintElements(checkbox.Checked);
                }
            }
        }
        void ribbonCheckBox_InversePrint_CheckedChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                RibbonCheckBox checkbox = sender as RibbonCheckBox;
                if (form != null && checkbox != null)
                {
                    form.SelectedView.InverseElements(checkbox.Checked);
                }
            }
        }
        void ribbonCheckBox_InvertPrint_CheckedChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                RibbonCheckBox checkbox = sender as RibbonCheckBox;
                if (form != null && checkbox != null)
                {
                    form.SelectedView.InvertElements(checkbox.Checked);
                }
            }
        }

        void ribbonButton_ElementDoNotPrintCondition_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
                form.SelectedView.SetDoNotPrintCondition();
        }

        /// <summary>
        /// Toggles squid check for the current message; skipped while the ribbon is being refreshed
        /// so showing the current state does not write it back.
        /// </summary>
        void ribbonToggleButton_SquidCheck_PressedChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                if (form != null)
                {
                    form.EnableSquidCheck(ribbonToggleButton_SquidCheck.Pressed);
                }
            }
        }
        void ribbonComboBox_Element_ExternalVerification_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                if (form != null)
                {
                    // An empty combo selection maps to None; otherwise the item's Tag is expected
                    // to hold the enum value.
                    ElementModel.ExternalVerificationEnum extvf = ElementModel.ExternalVerificationEnum.None;
                    if (ribbonComboBox_Element_ExternalVerification.SelectedItem != null)
                    {
                        extvf = (ElementModel.ExternalVerificationEnum)ribbonComboBox_Element_ExternalVerification.SelectedItem.Tag;
                    }
                    form.SetExternalVerification(extvf);
                }
            }
        }
        void ribbonNumericBox_Element_Tint_ValueChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                if (form != null)
                {
                    // The box shows tint as a fraction and the elements take it as a percentage.
                    // Example: 0.5 becomes 50 and 1 becomes 100.
                    short tint = (short)Math.Round(ribbonNumericBox_Element_Tint.Value * 100, 0);
                    form.SelectedView.TintElements(tint);
                }
            }
        }
        void ribbonToggleButton_PrintLighter_PressedChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                if (form != null)
                {
                    // Pressing Print Lighter sets tint 50, releasing it restores 100, the same
                    // percentages the tint box produces for 0.5 and 1.
                    short tint = (short)(ribbonToggleButton_Element_PrintLighter.Pressed ? 50 : 100);
                    form.SelectedView.TintElements(tint);
                }
            }
        }
        void ribbonTextBox_Element_BorderWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            RibbonTextBox textbox = sender as RibbonTextBox;
            if (textbox != null)
            {
                // Only backspace, comma and the keys accepted by IsNumericKeyCharOrShortcutChar
                // get through; any other key is marked handled so it never reaches the text box.
                // Senders that are not RibbonTextBox are not filtered.
                if (e.KeyChar == (char)Keys.Back || e.KeyChar == ',' || GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar))
                {
                    // allow back space and numeric key input
                    return;
                }
                e.Handled = true;
            }
        }
        void ribbonTextBox_Element_BorderWidth_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                ElementModel element = form.GetActiveElement();
                if (element != null)
                {
                    // Border width and border space are sent together in one property list, so
                    // committing either box also pushes the current text of the other.
                    PropertyList propertySet = new PropertyList();
                    propertySet.SetProperty("Border Width", ribbonTextBox_Element_BorderWidth.Text);
                    propertySet.SetProperty("Border Space", ribbonTextBox_Element_BorderSpace.Text);
                    element.SetProperties(propertySet);
                }
            }
        }
        /// <summary>
        /// One-shot mode excludes pre-build and repeat mode: checking it unchecks both. The flag is
        /// raised during those unchecks so their own handlers do not commit.
        /// </summary>
        void ribbonCheckBox_PrinterOneShotMode_CheckedChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;
                if (ribbonCheckBox_PrinterOneShotMode.Checked &&
                  ribbonCheckBox_PrinterPreBuild.Checked)
                {
                    ribbonCheckBox_PrinterPreBuild.Checked = false;
                }
                if (ribbonCheckBox_PrinterOneShotMode.Checked &&
                  ribbonCheckBox_RepeatMode.Checked)
                {
                    ribbonCheckBox_RepeatMode.Checked = false;
                }
                _ribbonDataInUpdating = false;
            }

            // Called even when the flag was already set; the called method checks the flag itself
            // and does nothing then.
            ribbonData_PrinterPrinthead_ChangeCommitted(sender, e);
        }

        void ribbonButton_PrinterDatabase_Click(object sender, EventArgs e)
        {
            if (!CheckFeatureLicense(LicenseFeatureEnum.DbMessageServer))
                return;

            // The printhead settings are committed only when the data source dialog reports a
            // change.
            if (GetCurrentMessageEditor().ChangePrinterDataSource())
            {
                ribbonData_PrinterPrinthead_ChangeCommitted(sender, e);
            }
        }
        void ribbonButton_DatabaseDataPreview_Click(object sender, EventArgs e)
        {
            if (!CheckFeatureLicense(LicenseFeatureEnum.DbMessageServer))
                return;

            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.DatabaseFieldPreviewMode();
            }
        }

        /// <summary>
        /// Click handler with an empty body; it takes no action.
        /// </summary>
        void ribbonButton_DBCalcField_Click(object sender, EventArgs e)
        {
        }
        void ribbonButton_PrinterMoreSettings_Click(object sender, EventArgs e)
        {
            MessageModel.PrintheadData phd = GetCurrentPrintheadData();
            MessageEditorForm form = GetCurrentMessageEditor();
            if (phd != null && form != null)
            {
                PrinterModel printer = phd.Printhead.Printer;
                // The configuration dialog opens only if the printer supports uploading a print
                // configuration template and its type allows reloading configuration from the
                // message.
                if (printer.IsFeatureSupported(PrinterFeatureEnum.PrintConfigurationTemplateUpload))
                {
                    if (printer.PrinterType.ReloadConfigFromMessage != PrinterTypeModel.ReloadConfigFromMessageEnum.No)
                    {
                        try
                        {
                            using (MessagePrintConfigurationForm dlg = new MessagePrintConfigurationForm())
                            {
                                dlg.Initialize(phd.PrinterData);
                                // The view is notified only when the dialog is confirmed with OK;
                                // any exception while building or showing the dialog is reported
                                // in an error box instead of leaving the handler.
                                if (dlg.ShowDialog(this) == DialogResult.OK)
                                {
                                    form.SelectedView.NotifyMessageConfigurationSaved(printer);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralUtility.ShowError(this, ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Central commit for printer and printhead controls. It calls
        /// RibbonData_GetPrinterPrintheadProperties, then RibbonData_SetPrinterPrintheadProperty
        /// with the flag raised, so controls changed during the second call do not re-enter these
        /// handlers. Does nothing while the ribbon is being refreshed or when there is no current
        /// printhead.
        /// </summary>
        void ribbonData_PrinterPrinthead_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageModel.PrintheadData phd = GetCurrentPrintheadData();
                if (phd != null)
                {
                    RibbonData_GetPrinterPrintheadProperties();
                    _ribbonDataInUpdating = true;
                    RibbonData_SetPrinterPrintheadProperty(phd, true);
                    _ribbonDataInUpdating = false;
                }
            }
        }
        void ribbonNumericBox_PrintheadXHits_ValueChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageModel.PrintheadData phd = GetCurrentPrintheadData();
                if (phd != null)
                {
                    // Remember
                    Host.Settings.SetLastXHits(phd.Printhead.PrintheadTypeId, (int)ribbonNumericBox_PrintheadXHits.Value);
                }
            }

            ribbonData_PrinterPrinthead_ChangeCommitted(sender, e);
        }

        void ribbonComboBox_PrintheadCopyOfHead_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageModel.PrintheadData phd = GetCurrentPrintheadData();
                if (phd == null)
                    return;

                // 0 is used when the combo has no selected value.
                int newCopyOfHead = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_PrintheadCopyOfHead, 0);

                // Confirmation is asked only when the head already has elements and a different
                // nonzero source head is picked. Example: head 2 with three elements and
                // CopyOfHead 0; picking 1 prompts, while picking 0 never prompts.
                if (phd != null && newCopyOfHead > 0 && newCopyOfHead != phd.CopyOfHead &&
                  phd.GetElementList().Count > 0)
                {
                    if (!GeneralUtility.YesToPrompt(this,
                      ThisUtils.GetResourceString("ORION_WARNING_COPYOFHEAD",
                      phd.Printhead.Index, newCopyOfHead), false))
                    {
                        // On refusal the combo is set back to the stored value, which assumes the
                        // combo index equals the copy-of-head number; the flag keeps that reset
                        // from re-entering this handler.
                        _ribbonDataInUpdating = true;
                        ribbonComboBox_PrintheadCopyOfHead.SelectedIndex = phd.CopyOfHead;
                        _ribbonDataInUpdating = false;
                        return;
                    }
                }
                GetCurrentMessageEditor().SetPrintheadCopyOfHead(phd, newCopyOfHead);


                ribbonData_PrinterPrinthead_ChangeCommitted(sender, e);
            }
        }
        void ribbonButton_PrintheadCopyOffset_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                MessageModel.PrintheadData phd = GetCurrentPrintheadData();
                // A copy offset is set only for a head that copies another head; for other heads
                // the click does nothing.
                if (phd.IsCopyOfHead)
                {
                    form.SelectedView.SetCopyOffset(phd);
                }
            }
        }
        void ribbonButton_PrintheadVerticalOffset_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                MessageModel.PrintheadData phd = GetCurrentPrintheadData();
                form.SetVerticalSpace(phd);
            }
        }
        void ribbonToggleButton_Locked_PressedChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                MessageEditorForm form = GetCurrentMessageEditor();
                if (form != null)
                {
                    // Locks or unlocks the selected elements to match the toggle, skipped while
                    // the ribbon shows the current state.
                    form.SelectedView.LockElements(ribbonToggleButton_Locked.Pressed);
                }
            }
        }
        /// <summary>
        /// The three horizontal alignment buttons align the selected elements left, center or
        /// right.
        /// </summary>
        void ribbonButton_Align_Left_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AlignElementsHorizontally(HorizontalAlignment.Left);
            }
        }
        void ribbonButton_Align_Center_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AlignElementsHorizontally(HorizontalAlignment.Center);
            }
        }
        void ribbonButton_Align_Right_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AlignElementsHorizontally(HorizontalAlignment.Right);
            }
        }
        /// <summary>
        /// Vertical alignment takes ContentAlignment values; the buttons pass TopLeft, MiddleLeft
        /// and BottomLeft for top, middle and bottom.
        /// </summary>
        void ribbonButton_Align_Top_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AlignElementsVertically(ContentAlignment.TopLeft);
            }
        }
        void ribbonButton_Align_Middle_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AlignElementsVertically(ContentAlignment.MiddleLeft);
            }
        }
        void ribbonButton_Align_Bottom_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AlignElementsVertically(ContentAlignment.BottomLeft);
            }
        }
        /// <summary>
        /// The move-to buttons each call one placement method of the selected view for the selected
        /// elements; the FlatBox variants use separate methods for the left, center and right
        /// positions.
        /// </summary>
        void ribbonButton_Moveto_Left_Most_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToLeftMost();
            }
        }
        void ribbonButton_Moveto_Right_Most_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToRightMost();
            }
        }
        void ribbonButton_Moveto_Center_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToCenter();
            }
        }
        void ribbonButton_Moveto_Left_Most_FlatBox_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToLeftMostFlatBox();
            }
        }
        void ribbonButton_Moveto_Center_FlatBox_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToCenterFlatBox();
            }
        }
        void ribbonButton_Moveto_Right_Most_FlatBox_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToRightMostFlatBox();
            }
        }
        void ribbonButton_Moveto_Top_Most_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToTopMost();
            }
        }
        void ribbonButton_Moveto_Bottom_Most_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToBottomMost();
            }
        }
        /// <summary>
        /// Middle uses the printhead as reference while Middle Substrate uses the substrate,
        /// through separate view methods.
        /// </summary>
        void ribbonButton_Moveto_Middle_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToMiddleOfHead();
            }
        }
        void ribbonButton_Moveto_Middle_Substrate_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.MoveElementsToMiddleOfSubstrate();
            }
        }
        /// <summary>
        /// Distribution and auto-spacing each call one spacing method of the selected view,
        /// horizontal or vertical, with a separate tight vertical variant.
        /// </summary>
        void ribbonButton_AutoSpace_DistributeHorizontally_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.DistributeEvenHorizontally();
            }
        }
        void ribbonButton_AutoSpace_DistributeVertically_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.DistributeEvenVertically();
            }
        }
        void ribbonButton_AutoSpace_Horizontal_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AutoSpaceHorizontally();
            }
        }
        void ribbonButton_AutoSpace_Vertical_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AutoSpaceVertically();
            }
        }
        void ribbonButton_AutoSpace_VerticalTight_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.SelectedView.AutoSpaceVerticallyTight();
            }
        }
        /// <summary>
        /// Each insert button calls the editor method that creates the matching element type;
        /// unlike the other handlers, these do not test the editor for null.
        /// </summary>
        void ribbonButton_Element_Text_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateTextElement();
        }
        void ribbonButton_Element_ParaText_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateParaTextElement();
        }
        void ribbonButton_Element_Graphic_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateGraphicElement();
        }
        void ribbonButton_Element_Barcode_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateBarcodeElement();
        }
        void ribbonButton_Element_CalcField_CalcField_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateCalcFieldElement();
        }
        void ribbonButton_Element_CalcField_VPCode_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateVoicePickCodeElement();
        }
        void ribbonButton_Element_Date_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateDateElement();
        }
        void ribbonButton_Element_Time_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateTimeElement();
        }
        void ribbonButton_Element_Shift_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateShiftElement();
        }
        void ribbonButton_Element_Counter_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            form.CreateCounterElement();
        }

        void ribbonButton_Element_Graphic_Line_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.CreateOrionGraphicElement(GraphicElementDataFormatEnum.Line);
            }
        }
        void ribbonButton_Element_Graphic_HorizontalVerticalLine_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                // The horizontal/vertical line button creates a PolyLine graphic.
                form.CreateOrionGraphicElement(GraphicElementDataFormatEnum.PolyLine);
            }
        }
        void ribbonButton_Element_Graphic_Rectangle_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.CreateOrionGraphicElement(GraphicElementDataFormatEnum.Rectangle);
            }
        }
        void ribbonButton_Element_Graphic_Ellipse_Click(object sender, EventArgs e)
        {
            MessageEditorForm form = GetCurrentMessageEditor();
            if (form != null)
            {
                form.CreateOrionGraphicElement(GraphicElementDataFormatEnum.Ellipse);
            }
        }
        void ribbonGallery_GraphicGalleryItem_Clicked(object sender, EventArgs e)
        {
            RibbonGalleryItem galleryItem = sender as RibbonGalleryItem;
            MessageEditorForm form = GetCurrentMessageEditor();
            if (galleryItem != null && form != null)
            {
                // The gallery item's Tag, as a string, tells the editor which graphic to create.
                form.CreateGraphicElement(galleryItem.Tag.ToString());
            }
        }

        /// <summary>
        /// Picking another database field clears the default data text on user changes only, then
        /// commits the data fields.
        /// </summary>
        void dbDataFieldComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!_ribbonDataInUpdating)
                userDataDefaultDataTextBox.Text = string.Empty;
            RibbonData_DynamicData_ChangeCommitted(sender, e);
        }
        void dbDataFieldTrimRibbonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RibbonData_DynamicData_ChangeCommitted(sender, e);
        }
        void dbDataFieldOriginalSizeRibbonCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            RibbonData_DynamicData_ChangeCommitted(sender, e);
        }

        void dbDataFieldFormatButton_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null)
            {
                using (DBFieldDataFormatForm dlg = new DBFieldDataFormatForm())
                {
                    // The dialog starts from the element's current format and is given the bound
                    // field; the result is stored only when the dialog returns true, and is taken
                    // as a string.
                    dlg.SetData(element.DatabaseFieldFormat);
                    if (dlg.SelectDataUI(this, element.DatabaseField))
                    {
                        element.DatabaseFieldFormat = dlg.GetData() as string;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the active element's data mode. Auto data is checked against the printer's
        /// limit first: a non-empty message from CheckIfCanAddMoreAutoData is shown and the toggle
        /// released.
        /// </summary>
        void userDataToggleButton_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element == null)
                return;

            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;

                RibbonToggleButton button = sender as RibbonToggleButton;

                if (autoDataToggleButton.Pressed)
                {
                    MessageModel.PrintheadData phd = GetCurrentPrintheadData();
                    if (phd != null)
                    {
                        string message = phd.PrinterData.CheckIfCanAddMoreAutoData();
                        if (!string.IsNullOrEmpty(message))
                        {
                            GeneralUtility.ShowError(this, message);
                            autoDataToggleButton.Pressed = false;
                        }
                    }
                }

                // Input fields and text spacing are refreshed under the flag so their change
                // events do not commit; a non-text element reaches
                // RibbonData_UpdateTextFontCharLineSpace as null.
                RibbonData_UpdateDynamicDataInputField(element);
                RibbonData_UpdateTextFontCharLineSpace(element as TextElementModel, null);
                _ribbonDataInUpdating = false;
            }

            // After the flag is cleared, the element's data settings and then its printhead's
            // properties are committed.
            RibbonData_DynamicData_ChangeCommitted(sender, e);
            RibbonData_SetPrinterPrintheadProperty(element.PrintheadData, true);
        }
        void userDataMaxCharsTextBox_ValueChanged(object sender, System.EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                _ribbonDataInUpdating = true;

                // The default text is cut before MaxLength is lowered. Example: "ABCDEFG" with a
                // limit of 5 becomes "ABCDE" and MaxLength becomes 5.
                int maxChars = (int)userDataMaxCharsTextBox.Value;
                if (userDataDefaultDataTextBox.Text.Length > maxChars)
                {
                    // Truncute user input string
                    userDataDefaultDataTextBox.Text = userDataDefaultDataTextBox.Text.Substring(0, maxChars);
                }
                userDataDefaultDataTextBox.MaxLength = maxChars;

                _ribbonDataInUpdating = false;
            }

            RibbonData_DynamicData_ChangeCommitted(sender, e);
        }
        void userDataValueListRibbonButton_Click(object sender, EventArgs e)
        {
            ElementModel element = GetActiveElement();
            if (element != null && element.ElementType == ElementTypeEnum.UserData)
            {
                using (DataListEditForm dlg = new DataListEditForm())
                {
                    // The dialog gets value list, allow-input, length and numeric-only in that
                    // order; only the first two are read back.
                    object[] para = new object[] { element.GetUserDataValueList(true), element.UserDataValueAllowInput, element.UserDataLength, element.UserDataNumericOnly };
                    dlg.SetData(para);
                    if (dlg.EditDataUI(this))
                    {
                        para = dlg.GetData() as object[];
                        // The two setters are wrapped in a batch so the element applies them
                        // together.
                        element.BeginBatchSetProperties(); // this is a sample for skip element property reset
                        element.SetUserDataValueList(para[0] as IList<string>);
                        element.UserDataValueAllowInput = (bool)para[1];
                        element.EndBatchSetProperties();
                    }
                }
            }
        }
        /// <summary>
        /// Same truncation as the max chars box, but the limit is read from whichever numeric box
        /// raised the event.
        /// </summary>
        void autoDataSizeTextBox_ValueChanged(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                RibbonNumericBox numBox = sender as RibbonNumericBox;
                if (numBox != null)
                {
                    _ribbonDataInUpdating = true;

                    int maxChars = (int)numBox.Value;
                    if (userDataDefaultDataTextBox.Text.Length > maxChars)
                    {
                        // Truncute user input string
                        userDataDefaultDataTextBox.Text = userDataDefaultDataTextBox.Text.Substring(0, maxChars);
                    }
                    userDataDefaultDataTextBox.MaxLength = maxChars;

                    _ribbonDataInUpdating = false;
                }
            }

            RibbonData_DynamicData_ChangeCommitted(sender, e);
        }

        /// <summary>
        /// Shared end point of the data field handlers: reads the data field controls into the
        /// active element, except while the ribbon is being filled.
        /// </summary>
        void RibbonData_DynamicData_ChangeCommitted(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                RibbonData_GetElementProperty_DynaData(GetActiveElement());
            }
        }
    }
}

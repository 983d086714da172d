/*
 * Handles the message editor's ribbon controls for font width, element print flags, arrange and
 * spacing commands, and printer and printhead settings. Most arrange buttons forward straight to
 * the selected view. Setting handlers read ribbon state into the active element or the current
 * printhead data. The shared flag _ribbonDataInUpdating is set while code itself changes ribbon
 * controls, so the change events this raises are ignored instead of being committed again. Printer
 * settings follow a fixed round trip: RibbonData_GetPrinterPrintheadProperties copies the ribbon
 * into the model, then RibbonData_SetPrinterPrintheadProperty writes the model back to recompute
 * which controls are enabled, visible and checked.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using C1.Win.C1Ribbon;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIMessageEditor
{
    /// <summary>
    /// Message Editor Container Form.
    /// </summary>
    public partial class MessageEditorContainerForm
    {
    	/// <summary>
        /// Ribbon Data - Font - Width * changed.
        /// </summary>
        private void ribbonComboBox_Font_WidthX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the event when the width combo was changed by code rather than by the user.
            if (!_ribbonDataInUpdating)
            {
                // The flag stays set while the combo's Text may be rewritten below, so that
                // rewrite does not re-enter this handler or commit a half-edited value.
                _ribbonDataInUpdating = true;
                // Only an editable drop-down can hold a typed value, so only then is it clamped to
                // 0.1–10. For example, typing 25 becomes 10, and typing 0.05 becomes 0.1.
                if (ribbonComboBox_Font_WidthX.DropDownStyle == RibbonComboBoxStyle.DropDown)
                {
                    double widthX = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_WidthX, 1d);
                    if (widthX < 0.1) widthX = 0.1;
                    if (widthX > 10d) widthX = 10d;
                    // Reads the raw value again and compares it with the clamped one, so the text
                    // is rewritten only when clamping actually changed it. A valid entry such as
                    // 1.5 is left as typed.
                    if (widthX != RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_Font_WidthX, 1d))
                    {
                        // Rounds to three decimals for display, so a clamped value shows as 10 or
                        // 0.1 without floating-point noise.
                        ribbonComboBox_Font_WidthX.Text = Math.Round(widthX, 3).ToString();
                    }
                }
                // The flag is cleared before the commit, because ribbonGroup_Font_ChangeCommitted
                // does nothing while it is set.
                _ribbonDataInUpdating = false;
                
                ribbonGroup_Font_ChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// Ribbon Data - Font - changed approve (lost focus).
        /// </summary>
        private void ribbonGroup_Font_ChangeCommitted(object sender, EventArgs e)
        {
            // Skips the commit while the ribbon is being filled from the element, which would
            // otherwise write the element's own values back as an edit.
            if (!_ribbonDataInUpdating)
			{
                // Only text elements take font settings. With no active element, or a non-text
                // one, nothing happens.
                TextElementModel ele = _editor.GetActiveElement() as TextElementModel;
				if (ele != null)
				{
				    // Save change
                    _editor.UndoManager.BeginBatchRecord(ActionTypeEnum.PropertyChanged, ele, null, null);
				    // Everything RibbonData_GetTextElementProperty changes on the element falls
				    // inside one undo record and one element property batch, so a single undo
				    // reverts the whole font change.
				    ele.BeginBatchSetProperties();
				    // Errors from reading the ribbon are dropped. The finally block still closes
				    // both batches, so the undo manager and the element are never left with an
				    // open batch.
				    try
				    {
				        RibbonData_GetTextElementProperty(ele);
				    }
				    catch {}
				    finally
				    {
				        // Closes in reverse order of opening: the element batch first, then the
				        // undo record that surrounds it.
				        ele.EndBatchSetProperties();
				        _editor.UndoManager.EndBatchRecord();
				    }
				}
			}
        }
        
        /// <summary>
        /// Ribbon Data - Format - DoNotPrint changed.
        /// </summary>
        private void ribbonCheckBox_DoNotPrint_CheckedChanged(object sender, EventArgs e)
        {
            // Applies only user clicks. When the checkbox is set while the ribbon reflects the
            // selection, the flag suppresses this.
            if (!_ribbonDataInUpdating)
            {
                bool donotprint = ribbonCheckBox_DoNotPrint.Checked;
                // Applies to the elements handled by the selected view, not only to the active
                // element.
                _editor.SelectedView.DoNotPrintElements(donotprint);
            }
        }

        /// <summary>
        /// Ribbon Data - Format - InversePrint changed.
        /// </summary>
        private void ribbonCheckBox_InversePrint_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard as the DoNotPrint handler, so refreshing the ribbon does not re-apply the
            // current state.
            if (!_ribbonDataInUpdating)
            {
                bool inverse = ribbonCheckBox_InversePrint.Checked;
                _editor.SelectedView.InverseElements(inverse);
            }
        }

        /// <summary>
        /// Ribbon Data - Format - InvertPrint changed.
        /// </summary>
        private void ribbonCheckBox_InvertPrint_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard, so the view's invert state changes only on a user click.
            if (!_ribbonDataInUpdating)
            {
                bool invert = ribbonCheckBox_InvertPrint.Checked;
                _editor.SelectedView.InvertElements(invert);
            }
        }

        /// <summary>
        /// Opens the property editor for the active element by reusing the document view's
        /// begin-edit handler, passing the element as the sender. Nothing happens when no element
        /// is active.
        /// </summary>
        private void ribbonButton_ElementProperties_Click(object sender, EventArgs e)
        {
            ElementModel ele = _editor.GetActiveElement();
            if (ele != null)
            {
                _docView_DocumentItemBeginEdit(ele, e);
            }
        }

        /// <summary>
        /// Reads the toggle's Pressed state, which is already the new state when Click fires. The
        /// guard skips clicks raised while the ribbon is being refreshed.
        /// </summary>
        private void ribbonToggleButton_Locked_Click(object sender, EventArgs e)
        {
            if (!_ribbonDataInUpdating)
            {
                bool locked = ribbonToggleButton_Locked.Pressed;
                _editor.SelectedView.LockElements(locked);
            }
        }
        
        /// <summary>
        /// The arrange and spacing buttons have no _ribbonDataInUpdating guard. They are commands
        /// rather than state controls, so they always act on the selected view.
        /// </summary>
        private void ribbonButton_Align_Left_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.AlignElementsHorizontally(HorizontalAlignment.Left);
        }
        
        private void ribbonButton_Align_Center_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.AlignElementsHorizontally(HorizontalAlignment.Center);
        }
        
        private void ribbonButton_Align_Right_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.AlignElementsHorizontally(HorizontalAlignment.Right);
        }
        
        private void ribbonButton_Align_Top_Click(object sender, EventArgs e)
        {
            // The three vertical alignment buttons pass ContentAlignment values that differ only
            // in their vertical part (Top, Middle, Bottom); the horizontal part is Left in all
            // three.
            _editor.SelectedView.AlignElementsVertically(ContentAlignment.TopLeft);
        }
        
        private void ribbonButton_Align_Middle_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.AlignElementsVertically(ContentAlignment.MiddleLeft);
        }
        
        private void ribbonButton_Align_Bottom_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.AlignElementsVertically(ContentAlignment.BottomLeft);
        }

        /// <summary>
        /// Moves the view's elements to an edge, unlike the Align buttons, which line the elements
        /// up with one another.
        /// </summary>
        private void ribbonButton_Moveto_Left_Most_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.MoveElementsToLeftMost();
        }
        
        private void ribbonButton_Moveto_Right_Most_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.MoveElementsToRightMost();
        }

        /// <summary>
        /// Even distribution and auto-spacing are separate view operations, and each axis has its
        /// own call.
        /// </summary>
        private void ribbonButton_AutoSpace_DistributeHorizontally_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.DistributeEvenHorizontally();
        }

        private void ribbonButton_AutoSpace_DistributeVertically_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.DistributeEvenVertically();
        }

        private void ribbonButton_AutoSpace_Horizontal_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.AutoSpaceHorizontally();
        }
        
        private void ribbonButton_AutoSpace_Vertical_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.AutoSpaceVertically();
        }

        /// <summary>
        /// The tight variant exists only for the vertical direction. It calls its own view method
        /// rather than passing an option to AutoSpaceVertically.
        /// </summary>
        private void ribbonButton_AutoSpace_VerticalTight_Click(object sender, EventArgs e)
        {
            _editor.SelectedView.AutoSpaceVerticallyTight();
        }
        
        /// <summary>
        /// Ribbon Data - Printer - PrinterOneShotMode changed.
        /// </summary>
        private void ribbonCheckBox_PrinterOneShotMode_CheckedChanged(object sender, EventArgs e)
        {
            // One-shot mode excludes pre-build and repeat mode. Turning it on clears those two
            // checkboxes, and turning it off leaves them as they are.
            if (!_ribbonDataInUpdating)
            {
                // Adjust related controls
                _ribbonDataInUpdating = true;
                // The two checkboxes are cleared while the flag is set, so their own handlers do
                // not commit separately. One commit happens below instead.
                if (ribbonCheckBox_PrinterOneShotMode.Checked && ribbonCheckBox_PrinterPreBuild.Checked)
                {
                    ribbonCheckBox_PrinterPreBuild.Checked = false;
                }
                
                if (ribbonCheckBox_PrinterOneShotMode.Checked && ribbonCheckBox_RepeatMode.Checked)
                {
                    ribbonCheckBox_RepeatMode.Checked = false;
                }
                _ribbonDataInUpdating = false;
            }
            // This call sits outside the guard so a user change is always committed. It has its
            // own guard, so nothing happens when this handler was itself triggered by code.
            ribbonData_PrinterPrinthead_ChangeCommitted(sender, e);
        }
        
        /// <summary>
        /// Printer more settings.
        /// </summary>
        private void ribbonButton_PrinterMoreSettings_Click(object sender, EventArgs e)
        {
            // The dialog is offered only when the printer supports the extended message
            // configuration feature and its type reloads configuration from the message.
            // RibbonData_SetPrinterPrintheadProperty uses the same two conditions to set this
            // button's Enabled and Visible.
            MessageModel.PrintheadData phData = _editor.GetCurrentPrintheadData();
            PrinterModel printer = phData.Printhead.Printer;
            if (printer.IsFeatureSupported(PrinterFeatureEnum.GetMessageConfigurationExtInfo))
            {
                if (printer.PrinterType.ReloadConfigFromMessage != PrinterTypeModel.ReloadConfigFromMessageEnum.No)
                {
                    try
                    {
                        // The using block disposes the dialog even when Initialize or ShowDialog
                        // throws. The catch then reports the error to the user.
                        using (MessagePrintConfigurationForm form = new MessagePrintConfigurationForm())
                        {
                            form.Initialize(phData.PrinterData);
                            if (form.ShowDialog(this) == DialogResult.OK)
                            {
                                // The view is notified only on OK, so a cancelled dialog leaves
                                // the message configuration untouched.
                                _editor.SelectedView.NotifyMessageConfigurationSaved(printer);                                
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralUtility.ShowError(this, ex.Message, null);
                    }
                }
            }
        }

        /// <summary>
        /// Ribbon Data - Printer - PrinterCopyOfHead changed.
        /// </summary>
        private void ribbonData_PrinterPrinthead_ChangeCommitted(object sender, EventArgs e)
        {
            // Runs only for user changes, and does nothing while no printhead data is current.
            if (!_ribbonDataInUpdating)
            {
                MessageModel.PrintheadData phData = _editor.GetCurrentPrintheadData();
                if (phData != null)
                {
                    // Copies the ribbon into the model first, then writes the model back under the
                    // guard. This lets dependent controls follow the new values, for example the
                    // repeat-length fields appearing when repeat mode is switched on, without
                    // their change events committing again.
                    RibbonData_GetPrinterPrintheadProperties(phData);
                    _ribbonDataInUpdating = true;
                    RibbonData_SetPrinterPrintheadProperty(phData);
                    _ribbonDataInUpdating = false;
                }
            }
        }
        
        /// <summary>
        /// Ribbon Data - Printer - Printhead CopyOfHead changed.
        /// </summary>
        private void ribbonComboBox_PrintheadCopyOfHead_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selections made by UpdatePrintheadCopyOfHeadList and
            // RibbonData_SelectRibbonComboBoxItemByTag while the ribbon is refreshed.
            if (!_ribbonDataInUpdating)
            {
                MessageModel.PrintheadData printheadData = _editor.GetCurrentPrintheadData();
                if (printheadData == null) return;

                // Uses 0 as the fallback value; 0 is also the Tag of the None entry.
                int newCopyOfHead = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_PrintheadCopyOfHead, 0);
                // Asks for confirmation only when a real head is chosen (value > 0), it differs
                // from the current one, and this printhead already holds elements. Choosing None,
                // or choosing for an empty head, goes through without a prompt.
                if (printheadData != null && newCopyOfHead > 0 && newCopyOfHead != printheadData.CopyOfHead && printheadData.GetElementList().Count > 0)
                {
                    // The prompt text is built from this printhead's index and the newly chosen
                    // head number.
                    if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("ORION_WARNING_COPYOFHEAD", printheadData.Printhead.Index, newCopyOfHead), false, null))
                    {
                        // If the user declines, the combo is put back on the stored CopyOfHead
                        // under the guard, so the revert does not re-enter this handler. The model
                        // is left unchanged.
                        _ribbonDataInUpdating = true;
                        RibbonData_SelectRibbonComboBoxItemByTag(ribbonComboBox_PrintheadCopyOfHead, printheadData.CopyOfHead);
                        _ribbonDataInUpdating = false;
                        return;
                    }
                }
                // The editor applies the change first. The commit then reads the combo again into
                // CopyOfHead and refreshes the ribbon.
                _editor.SetPrintheadCopyOfHead(printheadData, newCopyOfHead);
                ribbonData_PrinterPrinthead_ChangeCommitted(sender, e);
            }
        }
        
        /// <summary>
        /// Get printer/printhead content properties from ribbon.
        /// </summary>
        private void RibbonData_GetPrinterPrintheadProperties(MessageModel.PrintheadData printheadData)
        {
            // Does nothing for null data. Otherwise it overwrites the printhead and printer fields
            // below with the ribbon state.
            if (printheadData != null)
            {
                // Get repeat info first if repeat mode
                bool repeatMode = ribbonCheckBox_RepeatMode.Checked;

                // These defaults are stored when repeat mode is off: no continuous line, unit
                // column, zero length and zero quantity.
                bool continuousLineMode = false;
                string sUnit = "column";
                int repeatLength = 0;
                double repeatLengthInUnit = 0;
                int repeatQuantity = 0;
                bool repeatPrintNoPCBlocked = false;

                if (repeatMode)
                {
                    // In continuous line mode the typed length is ignored and replaced by the
                    // box's Minimum.
                    continuousLineMode = ribbonToggleButton_ContinuousLineMode.Pressed;
                    repeatLengthInUnit = (double)ribbonNumericBox_RepeatLength.Value;
                    if (continuousLineMode) repeatLengthInUnit = (double)ribbonNumericBox_RepeatLength.Minimum;

                    sUnit = "column";
                    // Maps the selected unit button to a unit string. Any other selection,
                    // including the Column button, stays "column".
                    if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_INCH) sUnit = "inch";
                    else if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_CM) sUnit = "cm";
                    else if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_MM) sUnit = "mm";
                    // The number in the box is still expressed in the unit last stored in the
                    // model, even when the user has just picked another unit. When the model was
                    // not yet in repeat mode there is no stored unit, so the box is read in the
                    // newly selected unit.
                    string existsRepeatLengthUnit = printheadData.PrinterData.RepeatLengthUnit.ToLowerInvariant();
                    if (!printheadData.PrinterData.RepeatMode) existsRepeatLengthUnit = sUnit;
                    // Converts the box value into printer columns. It uses DpiX / DotScale columns
                    // per inch, and a stored unit of column or an unknown unit is simply
                    // truncated. For example, with DpiX 300 and DotScale 1, 2 inch gives
                    // round(2*300) = 600 columns, and 50.8 mm gives round(50.8/25.4*300) = 600.
                    repeatLength = (int)repeatLengthInUnit;
                    if (existsRepeatLengthUnit == "inch")
                    {
                        repeatLength = (int)Math.Round(repeatLengthInUnit * printheadData.DpiX / printheadData.DotScale);
                    }
                    else if (existsRepeatLengthUnit == "cm")
                    {
                        repeatLength = (int)Math.Round(repeatLengthInUnit / 2.54 * printheadData.DpiX / printheadData.DotScale);
                    }
                    else if (existsRepeatLengthUnit == "mm")
                    {
                        repeatLength = (int)Math.Round(repeatLengthInUnit / 25.4 * printheadData.DpiX / printheadData.DotScale);
                    }

                    // Converts the column count into the newly selected unit, so switching units
                    // keeps the same physical length. For example, 600 columns at DpiX 300 and
                    // DotScale 1 shown in mm is 600*25.4/300 = 50.8.
                    repeatLengthInUnit = (double)repeatLength;
                    if (sUnit == "inch")
                    {
                        repeatLengthInUnit = repeatLength * printheadData.DotScale / printheadData.DpiX;
                    }
                    else if (sUnit == "cm")
                    {
                        repeatLengthInUnit = repeatLength * 2.54 * printheadData.DotScale / printheadData.DpiX;
                    }
                    else if (sUnit == "mm")
                    {
                        repeatLengthInUnit = repeatLength * 25.4 * printheadData.DotScale / printheadData.DpiX;
                    }

                    // The no-photocell-blocked option means something only with a repeat quantity,
                    // so it stays false when the quantity is 0.
                    repeatQuantity = (int)ribbonNumericBox_RepeatQuantity.Value;
                    if (repeatQuantity > 0)
                    {
                        repeatPrintNoPCBlocked = ribbonToggleButton_NoPhotocellBlocked.Pressed;
                    }
                }

                // Only get printer content
                printheadData.PrintEnable = ribbonCheckBox_PrintheadEnablePrint.Checked;
                printheadData.InversePrint = ribbonCheckBox_PrintheadInversePrint.Checked;
                printheadData.InvertPrint = ribbonCheckBox_PrintheadInvertPrint.Checked;
                printheadData.MultipleHits = (int)ribbonNumericBox_PrintheadXHits.Value;
                // Reads the CopyOfHead combo with fallback 0, so a combo with nothing selected
                // stores 0, the None value.
                printheadData.CopyOfHead = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_PrintheadCopyOfHead, 0);
                printheadData.PrinterData.ShareCounters = ribbonToggleButton_ShareCounters.Pressed;
                printheadData.PrinterData.CountInkEveryPrint = ribbonToggleButton_CountInkEveryPrint.Pressed;
                // With nothing selected, the stored raster mode is left unchanged. Item Tags hold
                // the enum values set by LoadRasterModeList.
                if (ribbonComboBox_RasterMode.SelectedItem != null)
                {
                    printheadData.PrinterData.RasterMode = (MessageModel.PrinterData.RasterModeEnum)((RibbonItem)ribbonComboBox_RasterMode.SelectedItem).Tag;
                }
                printheadData.PrinterData.AllowPrintingBeforeAutoDataReceived = ribbonCheckBox_PrinterPrintWithoutAD.Checked;
                printheadData.PrinterData.PreBuild = ribbonCheckBox_PrinterPreBuild.Checked;
                // A disabled one-shot checkbox counts as off even if it is still checked. It is
                // disabled while no element uses auto data.
                printheadData.PrinterData.OneShotMode = ribbonCheckBox_PrinterOneShotMode.Enabled && ribbonCheckBox_PrinterOneShotMode.Checked;
                printheadData.PrinterData.RepeatMode = repeatMode;
                printheadData.PrinterData.ContinousLineMode = continuousLineMode;
                // Stores the column count together with the length in the selected unit and that
                // unit's name, so the next round trip can convert from this unit.
                printheadData.PrinterData.SetRepeatLength(repeatLengthInUnit, repeatLength, sUnit);
                printheadData.PrinterData.RepeatQuantity = repeatQuantity;
                printheadData.PrinterData.RepeatPrintNoPCBlocked = repeatPrintNoPCBlocked;
            }
        }

        /// <summary>
        /// Set printer/printhead content properties to ribbon.
        /// </summary>
        private void RibbonData_SetPrinterPrintheadProperty(MessageModel.PrintheadData printheadData)
        {
            // Layout and ribbon updates are suspended for the many property changes below. The
            // finally block resumes both even if something throws, since the exception is caught
            // and dropped.
            mainRibbon.SuspendLayout();
            mainRibbon.BeginUpdate();
            try
            {
                if (printheadData != null)
                {
                    // Fills the raster mode combo if it is still empty, so the selection at 433
                    // can find an item.
                    LoadRasterModeList();
                    PrinterModel printer = printheadData.Printhead.Printer;
                    PrintheadTypeModel phType = printheadData.Printhead.GetPrintheadType();
                    bool supportPreBuild = printer.IsFeatureSupported(PrinterFeatureEnum.PreBuild) && printer.Configuration.SupportPreBuild;
                    // When the printhead type keeps pre-build always on, the checkbox is disabled
                    // so the user cannot change it.
                    bool preBuildAlwaysOn = phType.PreBuildAlwaysOn;
                    ribbonCheckBox_PrintheadEnablePrint.Visible = Host.Settings.ShowEnablePrint;
                    ribbonCheckBox_PrintheadEnablePrint.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.LargeCharMode);
                    int elementWithAutoDataQuantity = printheadData.PrinterData.GetElementListWithAutoData().Count;
                    // Pre-build can be toggled only if it is not always on, the printer and its
                    // configuration support it, one-shot mode is off, and either no element uses
                    // auto data or the host settings allow pre-build with auto data.
                    ribbonCheckBox_PrinterPreBuild.Enabled = !preBuildAlwaysOn && supportPreBuild && !printheadData.PrinterData.OneShotMode
                        && (elementWithAutoDataQuantity == 0 || Host.Settings.AllowAutoDataPreBuild);
                    // One-shot mode can be chosen only when at least one element on this printer
                    // uses auto data.
                    ribbonCheckBox_PrinterOneShotMode.Enabled = elementWithAutoDataQuantity > 0;
                    ribbonCheckBox_RepeatMode.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.PhotoCell) && !printheadData.PrinterData.OneShotMode;
                    ribbonCheckBox_PrinterPrintWithoutAD.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.PrintWithoutGetAutoData);
                    ribbonToggleButton_ContinuousLineMode.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.ContinuousLineMode);
                    // Counter sharing and ink counting are hidden entirely, not just disabled,
                    // when the printer lacks the feature.
                    ribbonToggleButton_ShareCounters.Visible = ribbonToggleButton_ShareCounters.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.CounterSharing);
                    ribbonToggleButton_CountInkEveryPrint.Visible = ribbonToggleButton_CountInkEveryPrint.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.CounterIgnoreNozzleCompensation);
                    ribbonLabel_RasterMode.Visible = ribbonSeparator_RasterMode.Visible = ribbonComboBox_RasterMode.Visible = printer.IsFeatureSupported(PrinterFeatureEnum.RasterMode);
                    ribbonButton_PrinterMoreSettings.Visible = (printer.PrinterType.ReloadConfigFromMessage != PrinterTypeModel.ReloadConfigFromMessageEnum.No);
                    ribbonButton_PrinterMoreSettings.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.GetMessageConfigurationExtInfo);

                    int maxXHitsSupported = printer.GetMaxXHitsSupported();
                    // The X-hits controls appear only when the printer supports more than one hit.
                    // The Maximum is raised before the value is assigned at 421.
                    ribbonLabel_PrintheadXHits.Visible = ribbonNumericBox_PrintheadXHits.Visible = (maxXHitsSupported > 1);
                    if (maxXHitsSupported > 1 && ribbonNumericBox_PrintheadXHits.Maximum != maxXHitsSupported)
                    {
                        ribbonNumericBox_PrintheadXHits.Maximum = maxXHitsSupported;
                    }

                    ribbonCheckBox_PrintheadInversePrint.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.ReversePrint);
                    ribbonCheckBox_PrintheadInvertPrint.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.RotatePrint);

                    UpdatePrintheadCopyOfHeadList(printheadData);
                    // The combo always holds the None entry, so it is enabled only when at least
                    // one other printhead exists.
                    ribbonComboBox_PrintheadCopyOfHead.Enabled = ribbonComboBox_PrintheadCopyOfHead.Items.Count > 1;
                    
                    ribbonCheckBox_PrintheadEnablePrint.Checked = printheadData.PrintEnable;
                    // A checkbox for an unsupported feature shows unchecked even if the model says
                    // otherwise. The same pattern is used for the toggles below.
                    ribbonCheckBox_PrintheadInversePrint.Checked = printheadData.InversePrint && ribbonCheckBox_PrintheadInversePrint.Enabled;
                    ribbonCheckBox_PrintheadInvertPrint.Checked = printheadData.InvertPrint && ribbonCheckBox_PrintheadInvertPrint.Enabled;
                    ribbonNumericBox_PrintheadXHits.Value = printheadData.MultipleHits;
                    RibbonData_SelectRibbonComboBoxItemByTag(ribbonComboBox_PrintheadCopyOfHead, printheadData.CopyOfHead);

                    MessageModel.PrinterData printerData = printheadData.PrinterData;
                    bool repeatPrintNoPCBlocked_Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.PrintWhenNoPhotocellBlicked);
                    bool repeatMode = printerData.RepeatMode;
                    bool continuousLineMode = printerData.ContinousLineMode;
                    // Continuous line mode is shown as off when repeat mode is off or the printer
                    // does not support it, whatever the stored flag says.
                    if (!repeatMode) continuousLineMode = false;
                    if (!ribbonToggleButton_ContinuousLineMode.Enabled) continuousLineMode = false;

                    ribbonToggleButton_ShareCounters.Pressed = printheadData.PrinterData.ShareCounters && ribbonToggleButton_ShareCounters.Enabled;
                    ribbonToggleButton_CountInkEveryPrint.Pressed = printheadData.PrinterData.CountInkEveryPrint && ribbonToggleButton_CountInkEveryPrint.Enabled;
                    ribbonComboBox_RasterMode.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_RasterMode, printerData.RasterMode);
                    ribbonCheckBox_PrinterPrintWithoutAD.Checked = printerData.AllowPrintingBeforeAutoDataReceived;
                    // Pre-build shows checked only when its checkbox is enabled. So with pre-build
                    // always on, which disables the checkbox, it shows unchecked.
                    ribbonCheckBox_PrinterPreBuild.Checked = ribbonCheckBox_PrinterPreBuild.Enabled && printerData.PreBuild && (preBuildAlwaysOn || supportPreBuild);
                    ribbonCheckBox_PrinterOneShotMode.Checked = ribbonCheckBox_PrinterOneShotMode.Enabled && elementWithAutoDataQuantity > 0 && printheadData.PrinterData.OneShotMode;
                    ribbonCheckBox_RepeatMode.Checked = repeatMode;
                    ribbonToggleButton_ContinuousLineMode.Pressed = continuousLineMode;

                    // The stored length in its unit is shown as is when repeat mode is on. When
                    // repeat mode is off, the length becomes 0 and the unit follows the host
                    // measurement setting.
                    decimal repeatLength = (decimal)printerData.RepeatLengthInUnit;
                    RibbonButton repeatLengthUnit = ribbonButton_RepeatLengthUnit_Column;
                    if (repeatMode)
                    {
                        string sUnit = printerData.RepeatLengthUnit.ToLowerInvariant();
                        // A stored unit not listed here leaves the Column button selected.
                        if (sUnit.Equals("inch", StringComparison.OrdinalIgnoreCase)) repeatLengthUnit = ribbonButton_RepeatLengthUnit_INCH;
                        else if (sUnit.Equals("cm", StringComparison.OrdinalIgnoreCase)) repeatLengthUnit = ribbonButton_RepeatLengthUnit_CM;
                        else if (sUnit.Equals("mm", StringComparison.OrdinalIgnoreCase)) repeatLengthUnit = ribbonButton_RepeatLengthUnit_MM;
                        else if (sUnit.Equals("column", StringComparison.OrdinalIgnoreCase)) repeatLengthUnit = ribbonButton_RepeatLengthUnit_Column;
                    }
                    else
                    {
                        // default by Host Settings.MeasureUnit
                        MeasureUnitEnum unit = Host.Settings.MeasureUnit;
                        // A measurement unit other than these three keeps Column as the default.
                        if (unit == MeasureUnitEnum.Inches) repeatLengthUnit = ribbonButton_RepeatLengthUnit_INCH;
                        else if (unit == MeasureUnitEnum.Centimeters) repeatLengthUnit = ribbonButton_RepeatLengthUnit_CM;
                        else if (unit == MeasureUnitEnum.Millimeters) repeatLengthUnit = ribbonButton_RepeatLengthUnit_MM;
                        repeatLength = 0;
                    }

                    ribbonComboBox_RepeatLengthUnit.SelectedItem = repeatLengthUnit;
                    // The numeric range is updated after the unit is chosen and before the length
                    // is assigned, so the value is set against the range for the current unit and
                    // printhead.
                    UpdateRepeatLengthRange(printheadData);
                    SafeSetRibbonNumericBoxValue(ribbonNumericBox_RepeatLength, repeatLength);
                    SafeSetRibbonNumericBoxValue(ribbonNumericBox_RepeatQuantity, printerData.RepeatQuantity);
                    // The toggle is pressed only when repeat mode is on, the quantity is above 0,
                    // the printer supports the feature, and the model flag is set.
                    ribbonToggleButton_NoPhotocellBlocked.Pressed = repeatMode && printerData.RepeatQuantity > 0 && repeatPrintNoPCBlocked_Enabled != false && printerData.RepeatPrintNoPCBlocked;

                    // In continuous line mode the length, unit and quantity are fixed, so their
                    // controls are disabled.
                    ribbonNumericBox_RepeatLength.Enabled = !continuousLineMode;
                    ribbonComboBox_RepeatLengthUnit.Enabled = !continuousLineMode;
                    ribbonNumericBox_RepeatQuantity.Enabled = !continuousLineMode;
                    ribbonToggleButton_NoPhotocellBlocked.Enabled = (!continuousLineMode && printerData.RepeatQuantity > 0) ? repeatPrintNoPCBlocked_Enabled : false;

                    // Repeat-mode controls are shown only in repeat mode. Continuous line mode
                    // then hides the length, quantity and unit fields as well.
                    ribbonSeparator_RepeatModeSeperator.Visible = repeatMode;
                    ribbonToggleButton_ContinuousLineMode.Visible = repeatMode && ribbonToggleButton_ContinuousLineMode.Enabled;
                    ribbonNumericBox_RepeatLength.Visible = repeatMode && !continuousLineMode;
                    ribbonNumericBox_RepeatQuantity.Visible = repeatMode && !continuousLineMode;
                    ribbonComboBox_RepeatLengthUnit.Visible = repeatMode && !continuousLineMode;
                    ribbonToggleButton_NoPhotocellBlocked.Visible = (repeatMode && !continuousLineMode && printerData.RepeatQuantity > 0) ? repeatPrintNoPCBlocked_Enabled : false;

                    ReloadDatabaseField(printerData);

                    // Both printer groups are shown only while printhead data is current, and
                    // hidden when it is null.
                    ribbonGroup_MessagePrinter.Visible = true;
                    ribbonGroup_MessagePrinthead.Visible = true;
                }
                else
                {
                    ribbonGroup_MessagePrinter.Visible = false;
                    ribbonGroup_MessagePrinthead.Visible = false;
                }
            }
            catch { }
            finally
            {
                mainRibbon.EndUpdate();
                mainRibbon.ResumeLayout();
            }
        }
        
        /// <summary>
        /// Load Raster Mode list.
        /// </summary>
        private void LoadRasterModeList()
        {
            // The list is built once. Later calls return at once, so the AllowRasterMode9x7C
            // setting is read only when the list is first built.
            if (ribbonComboBox_RasterMode.Items.Count == 0)
            {
                foreach (MessageModel.PrinterData.RasterModeEnum mode in Enum.GetValues(typeof(MessageModel.PrinterData.RasterModeEnum)))
                {
                    // The CIJ 9x7C mode is left out unless host settings allow it.
                    if (mode == MessageModel.PrinterData.RasterModeEnum.CIJ_9x7C && !Host.Settings.AllowRasterMode9x7C) continue;
                    string modeName = MessageModel.PrinterData.GetRasterModeDispayString(mode);
                    RibbonButton rbtn = new RibbonButton(modeName);
                    rbtn.Tag = mode;
                    // None is placed first in the list, whatever its position in the enum.
                    if (mode == MessageModel.PrinterData.RasterModeEnum.None)
                        ribbonComboBox_RasterMode.Items.Insert(0, rbtn);
                    else
                        ribbonComboBox_RasterMode.Items.Add(rbtn);
                }
            }
        }
        
        /// <summary>
        /// Reload Database Field.
        /// </summary>
        private void ReloadDatabaseField(MessageModel.PrinterData printerData)
        {
        }
        
        /// <summary>
        /// Update Printhead CopyOfHead list.
        /// </summary>
        private void UpdatePrintheadCopyOfHeadList(MessageModel.PrintheadData printheadData)
        {
            // The list is rebuilt on every refresh, because the other printheads depend on the
            // printer of the current printhead.
            ribbonComboBox_PrintheadCopyOfHead.Items.Clear();
            RibbonButton rbtn = new RibbonButton(ThisUtils.GetResourceString("BUTTONTEXT_NONE"));
            // Tag 0 stands for no copy. It matches the 0 fallback used when reading the combo, and
            // the > 0 test that skips the CopyOfHead prompt.
            rbtn.Tag = 0;
            ribbonComboBox_PrintheadCopyOfHead.Items.Add(rbtn);
            foreach (MessageModel.PrintheadData item in printheadData.PrinterData.PrintheadData)
            {
                // A printhead cannot copy itself, so its own index is left out of the list.
                if (item.PrintheadIndex != printheadData.PrintheadIndex)
                {
                    rbtn = new RibbonButton("#" + item.PrintheadIndex.ToString());
                    rbtn.Tag = item.PrintheadIndex;
                    ribbonComboBox_PrintheadCopyOfHead.Items.Add(rbtn);
                }
            }
            // Clears the selection after the rebuild. The caller selects the stored CopyOfHead
            // afterwards with RibbonData_SelectRibbonComboBoxItemByTag.
            ribbonComboBox_PrintheadCopyOfHead.SelectedItem = null;
        }
    }
}

/*
 * Keeps the ribbon, status bar and property panels in step with the current printer and with the
 * selection in the active message editor. UpdateRibbonStatusForPrinter sets the connection,
 * configuration, tool and status controls from the printer's connection state, its temporary flag,
 * its supported features and its reported ink levels. The selection path goes through a wrapper
 * that brackets the ribbon with suspend/begin and end/resume calls. The worker then counts
 * unlocked elements, folds the selection into mixed-state flags, and drives the property, arrange,
 * clipboard and element controls, the undo/redo tooltips and the element path labels. The shared
 * _ribbonDataInUpdating flag is saved, set true and restored around the control writes, so nested
 * callers get back whatever value they had.
 */
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

using C1.Win.C1Ribbon;
using C1.Win.C1Command;

namespace NorleRio.Orion
{
    public partial class MainForm : C1.Win.C1Ribbon.C1RibbonForm, IMessageFilter
    {
        #region Update ribbon status

        /// <summary>
        /// Update all the ribbon items according to printer status
        /// </summary>
        /// <param name="printer">The printer whose status is shown</param>
        private void UpdateRibbonStatusForPrinter(PrinterModel printer)
        {
            // Everything runs under one try; any exception ends the refresh silently, and the
            // controls not yet reached keep their previous state.
            try
            {
                // Paired with EndUpdate/ResumeLayout in the finally block, so the batched changes
                // are applied once, even when the catch returns early.
                mainRibbon.SuspendLayout();
                mainRibbon.BeginUpdate();

                // Update ink level indicators
                InitializeInkLevelControls(printer);

                // With a null printer only InitializeInkLevelControls runs; every other ribbon
                // item keeps whatever state it had before.
                if (printer != null)
                {
                    // general things
                    bool connected = printer.PrinterConnection.IsConnected();
                    // Save depends only on unsaved changes, so it stays available in temporary
                    // mode and while disconnected.
                    bool printerModified = printer.IsModified();
                    // A temporary printer disables or hides nearly every command below.
                    bool notInTemporaryMode = !printer.IsTemporary;

                    // connection
                    ribbonButton_Connection_Connect.Enabled = notInTemporaryMode && !connected;
                    // For a non-temporary printer exactly one of Connect/Disconnect is enabled; in
                    // temporary mode both are disabled.
                    ribbonButton_Connection_Disconnect.Enabled = notInTemporaryMode && connected;

                    // configurations
                    ribbonButton_Configuration_Save.Enabled = printerModified;
                    ribbonButton_Configuration_Apply.Enabled = notInTemporaryMode;
                    ribbonButton_Configuration_Reload.Enabled = notInTemporaryMode;

                    // Tools
                    {
                        // queue / printing     
                        {
                            // Start/stop are greyed out when unsupported, while fill and purge
                            // below are hidden instead.
                            ribbonButton_Tools_StartPrinting.Enabled = notInTemporaryMode && printer.IsFeatureSupported(PrinterFeatureEnum.IssueStartCommand);
                            ribbonButton_Tools_StopPrinting.Enabled = notInTemporaryMode && printer.IsFeatureSupported(PrinterFeatureEnum.IssueStopCommand);
                            ribbonButton_Tools_Fill.Visible = notInTemporaryMode && printer.IsFeatureSupported(PrinterFeatureEnum.IssueFillCommand);
                            ribbonButton_Tools_Purge.Visible = notInTemporaryMode && printer.IsFeatureSupported(PrinterFeatureEnum.IssuePurgeCommand);
                            ribbonButton_Tools_FileClean.Enabled = notInTemporaryMode;
                            ribbonButton_Tools_SyncDatetime.Enabled = notInTemporaryMode;        
                        }

                        // Keyboard
                        {
                            // Keyboard customisation needs a UI-capable printer type and the
                            // feature flag; calibration and operator mode below need only the UI
                            // check.
                            ribbonButton_Tools_CustomizeKeyboard.Visible = notInTemporaryMode && !printer.PrinterType.NoUI
                                && printer.IsFeatureSupported(PrinterFeatureEnum.CustomizeKeyboard);
                        }

                        ribbonButton_Tools_ResetCalibration.Visible = notInTemporaryMode && !printer.PrinterType.NoUI;
                        ribbonButton_Tools_StartStopOperatorMode.Visible = notInTemporaryMode && !printer.PrinterType.NoUI;
                    }


                    // Status
                    {
                        // ink level
                        {
                            ribbonButton_Status_InkLevelResetToFull.Enabled = notInTemporaryMode 
                                && printer.IsFeatureSupported(PrinterFeatureEnum.ResetInkToFullLevels);
                        }

                        // production counter
                        {
                            ribbonLabel_Status_ProductionCounter.Enabled = notInTemporaryMode && connected;
                            ribbonTextBox_Status_ProductionCounter.Enabled = notInTemporaryMode && connected;
                            // The counter text is refreshed even when disconnected; the controls
                            // are then just disabled.
                            ribbonTextBox_Status_ProductionCounter.Text =
                                printer.PrinterConnection.StatusData.ProductionCounter.ToString();
                            ribbonButton_Status_ProductionCounterReset.Enabled =
                                notInTemporaryMode && printer.IsFeatureSupported(PrinterFeatureEnum.ResetProductionCounter);
                        }

                        // purge counter
                        {
                            // Purge support is read from the first printhead's type only; an empty
                            // Printheads collection throws here, and the catch ends the refresh
                            // with the remaining controls untouched.
                            bool supportPurge = printer.Printheads[0].GetPrintheadType().SupportPurgeCount;

                            // Separator, label and box are shown or hidden together; enabling the
                            // label and box also requires a connection.
                            ribbonSeparator_Status_PurgeCount.Visible = notInTemporaryMode && supportPurge;
                            ribbonLabel_Status_PurgeCount.Visible = notInTemporaryMode && supportPurge;
                            ribbonTextBox_Status_PurgeCount.Visible = notInTemporaryMode && supportPurge;
                            ribbonLabel_Status_PurgeCount.Enabled = notInTemporaryMode && connected && supportPurge;
                            ribbonTextBox_Status_PurgeCount.Enabled = notInTemporaryMode && connected && supportPurge;
                            ribbonTextBox_Status_PurgeCount.Text = printer.PrinterConnection.StatusData.PurgeCount;
                        }           


                        // updating ink level
                        float[] levels = printer.PrinterConnection.StatusData.GetInkLevels();

                        // Two layouts: non-CIJ printers get one bar, label and reset button per
                        // head, while CIJ printers always use exactly two slots, ink and solvent.
                        bool isCIJPrinter = printer.PrinterType.IsCIJPrinter();

                        if (!isCIJPrinter)
                        {
                            // The three control arrays are indexed by head, so each must hold at
                            // least printer.Heads entries.
                            for (int counter = 0; counter < printer.Heads; counter++)
                            {
                                // -1 marks a missing or out-of-range level. For example, levels
                                // {45.7, 130} with Heads = 3 give head 1 a value of 45
                                // (truncated), head 2 -1 (over 100) and head 3 -1 (no entry). Both
                                // -1 heads show 0 and are disabled.
                                int inkLevel = -1;

                                if (levels.Length > counter)
                                    if (levels[counter] >= 0 && levels[counter] <= 100)
                                    {
                                        inkLevel = (int)levels[counter];
                                    }

                                _inkLevelProgressBars[counter].Value = (inkLevel == -1) ? 0 : inkLevel;

                                // A single head uses the label without a head number; with several
                                // heads counter + 1 numbers them from 1.
                                if (printer.Heads == 1)
                                {
                                    _inkLevelStatusLabels[counter].Text = ThisUtils.GetResourceString("ORION_LABELTEXT_INKLEVEL", (inkLevel == -1) ? 0 : inkLevel);
                                }
                                else
                                {
                                    _inkLevelStatusLabels[counter].Text = ThisUtils.GetResourceString("ORION_LABELTEXT_INKLEVEL_HEAD", counter + 1, (inkLevel == -1) ? 0 : inkLevel);
                                }

                                _inkLevelStatusLabels[counter].Enabled = notInTemporaryMode && connected && (inkLevel != -1);
                                _inkLevelProgressBars[counter].Enabled = notInTemporaryMode && connected && (inkLevel != -1);
                                // The reset button ignores connection and level and needs only a
                                // non-temporary printer.
                                _inkLevelResetButtons[counter].Enabled = notInTemporaryMode;
                            }
                        }
                        else
                        {
                            // Slot 0 is ink and slot 1 is solvent, whatever printer.Heads says.
                            for (int counter = 0; counter < 2; counter++)
                            {
                                // -200 marks a slot with no reported value and shows the EMPTY
                                // text; a reported 200 shows the OK text with a full bar; 0..100
                                // shows the number; anything else leaves the bar at 0 with blank
                                // text.
                                int levelValue = -200;
                                if (levels.Length > counter)
                                {
                                    levelValue = (int)levels[counter];
                                }

                                string textValue = string.Empty;
                                if (levelValue == -200)
                                {
                                    _inkLevelProgressBars[counter].Value = 0;
                                    textValue = ThisUtils.GetResourceString("ORION_LABELTEXT_CIJ_INKSOLVENT_EMPTY");
                                }
                                else if (levelValue == 200)
                                {
                                    _inkLevelProgressBars[counter].Value = 100;
                                    textValue = ThisUtils.GetResourceString("ORION_LABELTEXT_CIJ_INKSOLVENT_OK");
                                    // For example, levels {200, 37.9} give an ink bar at 100 with
                                    // the OK text and a solvent bar at 37 with the text "37".
                                    levelValue = 100;
                                }
                                else if (levelValue >= 0 && levelValue <= 100)
                                {
                                    _inkLevelProgressBars[counter].Value = levelValue;
                                    textValue = levelValue.ToString();
                                }
                                else
                                {
                                    _inkLevelProgressBars[counter].Value = 0;
                                    textValue = string.Empty;
                                }

                                if (counter == 0)
                                    _inkLevelStatusLabels[counter].Text = ThisUtils.GetResourceString("ORION_LABELTEXT_CIJ_INK", textValue);
                                else
                                    _inkLevelStatusLabels[counter].Text = ThisUtils.GetResourceString("ORION_LABELTEXT_CIJ_SOLVENT", textValue);

                                // The enable test compares against -1, not -200, so the EMPTY case
                                // and other out-of-range values leave these controls enabled; only
                                // a value that truncates to -1 disables them.
                                _inkLevelStatusLabels[counter].Enabled = notInTemporaryMode && connected && (levelValue != -1);
                                _inkLevelProgressBars[counter].Enabled = notInTemporaryMode && connected && (levelValue != -1);
                                // CIJ reset buttons are always disabled.
                                _inkLevelResetButtons[counter].Enabled = false;
                            }
                        }


                        // enable or disable the "Status" group
                        ribbonGroup_Tools_Status.Enabled = notInTemporaryMode && connected;
                    }
                }
            }
            catch
            {
                // The exception is discarded; the finally block still restores the ribbon.
                return;
            }
            finally
            {
                mainRibbon.EndUpdate();
                mainRibbon.ResumeLayout();
            }
        }


        /// <summary>
        /// Prepares for UpdateRibbonStatusForMessageDocumentSelectionChange()
        /// We treat _ribbonDataInUpdating specially here because some members
        /// call this method directly rather than via events
        /// </summary>
        private void UpdateRibbonStatusForMessageDocumentSelectionChangeWrapper()
        {
            // The ribbon is frozen here as well, because some callers invoke this wrapper directly
            // rather than through an event.
            mainRibbon.SuspendLayout();
            mainRibbon.BeginUpdate();

            // The old value is restored afterwards instead of false, so a call nested inside
            // another update does not clear the outer caller's flag.
            bool old = _ribbonDataInUpdating;
            try
            {
                _ribbonDataInUpdating = true;
                // Any exception from the worker is swallowed by the empty catch below; the flag
                // and ribbon are still restored.
                UpdateRibbonStatusForMessageDocumentSelectionChange();
            }
            catch
            {
            }
            finally
            {
                // The flag is restored before the ribbon resumes drawing.
                _ribbonDataInUpdating = old;
                mainRibbon.EndUpdate();
                mainRibbon.ResumeLayout();
            }
        }


        /// <summary>
        /// Update the property bar according to current selected object(s)
        /// </summary>
        private void UpdateRibbonStatusForMessageDocumentSelectionChange()
        {
            // Determine if a message editor is active and/or loaded
            // Determine if there are selections and what they are
            MessageModel messageDocument = null;
            // Both stay null when no editor is active and are normalised further down.
            List<ElementModel> selectedList = null;
            MessageModel.PrintheadData ph = null;

            // The editor and the printhead data are fetched independently, so ph can be non-null
            // even without an open editor.
            MessageEditorForm m = GetCurrentMessageEditor();
            if (m != null)
            {
                messageDocument = m.GetDocument();
                selectedList = m.GetSelectedElements();
            }
            // Several later steps dereference ph without a null check when a single barcode is
            // selected, so it must be set in that case.
            ph = GetCurrentPrintheadData();


            //////////////////////////////////////////////////////////////////////////////
            // Now start changing UI          only changes here !

            // Does a message document exist and/or is it loaded?
            bool messageLoaded = (messageDocument != null);

            // Ensure selectedList is not null
            if (selectedList == null)
                selectedList = new List<ElementModel>();

            // Count items in the selected list that are unlocked
            int selectedUnlockedItems = 0;
            // The unlocked count gates align, delete and auto-space further down; locked elements
            // still count toward copy/cut and the Properties tab.
            foreach (ElementModel em in selectedList)
            {
                ElementModel element = em;
                if (!element.Locked)
                {
                    selectedUnlockedItems += 1;
                }
            }

            // Force properties ribbon if there is a selection and the ribbon is not minimized
            if (!mainRibbon.Minimized && messageLoaded)
            {
                // Exactly one selected element brings the Properties tab forward; zero or several
                // select the Message tab. This happens only while the ribbon is expanded and a
                // message is loaded.
                if (selectedList.Count == 1)
                {
                    if (!ribbonTab_Properties.Selected)
                    {
                        ribbonTab_Properties.Selected = true;
                    }
                }
                else
                {
                    ribbonTab_Message.Selected = true;
                }
            }


            // Count mixed properties in the selected list


            int mixed_Visible = 0;
            int mixed_Invert = 0;
            int mixed_Inverse = 0;
            int mixed_Lock = 0;

            bool selectedInvertable = false;
            bool selectedInversable = false;
            // Never changed below, so the do-not-print check boxes are always enabled and the
            // element group is always visible.
            bool selectedEnabledable = true;

            foreach (ElementModel em in selectedList)
            {
                ElementModel element = em;
                // Each flag ORs 1 when an element has the property set (for Visible, bit 1 means
                // hidden) and 2 when it does not, so 3 means mixed. For example, one hidden and
                // one shown element give 1|2 = 3: DoNotPrint is checked with grey text. An empty
                // selection leaves 0: unchecked, normal colour.
                mixed_Visible |= !element.Visible ? 1 : 2;
                // Invert and Inverse count as set only on elements that allow them.
                mixed_Invert |= (element.AllowInvert && element.Invert) ? 1 : 2;
                mixed_Inverse |= (element.AllowInverse && element.Inverse) ? 1 : 2;
                mixed_Lock |= element.Locked ? 1 : 2;

                if (element.AllowInvert)
                    selectedInvertable = true;

                if (element.AllowInverse)
                    selectedInversable = true;
            }


            // The flag is held true while the property and printhead controls are written, then
            // put back before the undo/redo refresh.
            bool _recoverDataInUpdating = _ribbonDataInUpdating;

            _ribbonDataInUpdating = true;

            // properties
            {
                ribbonCheckBox_DoNotPrint.Enabled = selectedEnabledable;
                ribbonCheckBox_InversePrint.Enabled = selectedInversable;
                ribbonCheckBox_InvertPrint.Enabled = selectedInvertable;
                ribbonToggleButton_Locked.Enabled = (selectedList.Count > 0);

                // The print-enable check box's current colour serves as the normal colour for the
                // four controls, which turn grey only when their flag is mixed.
                Color oldForeColorInner = ribbonCheckBox_PrintheadEnablePrint.ForeColorInner;

                ribbonCheckBox_DoNotPrint.Checked = (mixed_Visible & 1) == 1;
                ribbonCheckBox_DoNotPrint.ForeColorInner = (mixed_Visible == 3) ? SystemColors.GrayText : oldForeColorInner;

                ribbonCheckBox_InversePrint.Checked = (mixed_Inverse & 1) == 1;
                ribbonCheckBox_InversePrint.ForeColorInner = (mixed_Inverse == 3) ? SystemColors.GrayText : oldForeColorInner;

                ribbonCheckBox_InvertPrint.Checked = (mixed_Invert & 1) == 1;
                ribbonCheckBox_InvertPrint.ForeColorInner = (mixed_Invert == 3) ? SystemColors.GrayText : oldForeColorInner;

                ribbonToggleButton_Locked.Pressed = (mixed_Lock & 1) == 1;
                ribbonToggleButton_Locked.ForeColorInner = (mixed_Lock == 3) ? SystemColors.GrayText : oldForeColorInner;

                // squidcheck

                // get the selected element
                ElementModel selectedElement = null;
                // The first selected element drives squid check, tint, external verification and
                // border below, even with several selected.
                if (selectedList.Count > 0)
                    selectedElement = selectedList[0];

                // check if the selected element is barcode
                // Step 1:
                BarcodeElementModel selectedBarcode = null;
                bool printerSupportQualityVerification = false;
                bool printerSupportLighter = false;
                // Quality-verification support comes from the current printhead's printer, while
                // lighter support comes from the barcode's own printhead's printer.
                if (selectedList.Count == 1 && selectedElement is BarcodeElementModel)
                {
                    selectedBarcode = selectedElement as BarcodeElementModel;
                    printerSupportQualityVerification = ph.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.QualityVerification);
                    printerSupportLighter = selectedBarcode.PrintheadData.Printhead.Printer.SupportLighterElement;
                }

                // Step 2, enable/disable and check/uncheck it
                ribbonToggleButton_SquidCheck.Visible = printerSupportQualityVerification;
                ribbonToggleButton_SquidCheck.Pressed = (printerSupportQualityVerification && selectedBarcode != null
                    && selectedBarcode.SquidCheck);
                // Tests the first element rather than selectedBarcode, but
                // printerSupportQualityVerification is true only for a single barcode, so both
                // name the same element. Squid check is enabled only while external verification
                // is None.
                ribbonToggleButton_SquidCheck.Enabled = (printerSupportQualityVerification && selectedElement != null
                    && selectedElement.ExternalVerification == ElementModel.ExternalVerificationEnum.None);

                ribbonToggleButton_Element_PrintLighter.Visible = printerSupportLighter;
                // Shown pressed when the barcode's Tint is at most 50.
                ribbonToggleButton_Element_PrintLighter.Pressed = (printerSupportLighter && selectedBarcode != null
                    && selectedBarcode.Tint <= 50);

                // tint percentage
                {
                    bool tintVisible = false;
                    // Count == 1 guarantees selectedElement is non-null in this block.
                    if (selectedList.Count == 1 && NorleRio.Orion.Model.Host.Settings.AllowElementTint)
                    {
                        // For static non-graphic elements Tint is a percentage shown as a fraction
                        // with 0.01 steps: Tint 75 shows 0.75.
                        if(selectedElement.IsStaticElement(true) && !(selectedElement is GraphicElementModel))
                        {
                            tintVisible = true;
                            ribbonNumericBox_Element_Tint.Minimum = 0.01M;
                            ribbonNumericBox_Element_Tint.Increment = 0.01M;
                            ribbonNumericBox_Element_Tint.Value = ((decimal)selectedElement.Tint) / 100;
                        }
                        else if(selectedElement is BarcodeElementModel && printerSupportLighter)
                        {
                            // This branch snaps the value to 0.5 or 1 (Tint 60 shows 1) but leaves
                            // tintVisible false, so the box is hidden afterwards.
                            ribbonNumericBox_Element_Tint.Minimum = 0.5M;
                            ribbonNumericBox_Element_Tint.Increment = 0.5M;
                            ribbonNumericBox_Element_Tint.Value = (selectedElement.Tint > 50) ? 1 : 0.5M;
                        }
                    }
                    ribbonNumericBox_Element_Tint.Visible = tintVisible;
                }


                // External verification: user defined verification system specified by printer host
                {
                    bool external = false;
                    // Needs both a single barcode and printer support; the verification list is
                    // rebuilt on each selection change while this holds.
                    if (selectedBarcode != null && ph.PrinterData.Printer.IsFeatureSupported(PrinterFeatureEnum.ExternalVerification))
                    {
                        external = true;
                        RibbonData_Element_InitExternalVerificationList();
                    }
                    ribbonComboBox_Element_ExternalVerification.Visible = ribbonLabel_Element_ExternalVerification.Visible = external;
                    // The combo is disabled while the barcode's squid check is on; together with
                    // the squid-check rule above, the two verification modes cannot both be chosen
                    // from the ribbon.
                    ribbonLabel_Element_ExternalVerification.Enabled = ribbonComboBox_Element_ExternalVerification.Enabled
                        = (external && (selectedBarcode == null || (selectedBarcode.SquidCheck == false)));
                        
                    if(selectedElement != null)
                    {
                        // Picks the combo entry whose tag equals the element's current
                        // verification value.
                        RibbonData_SelectRibbonComboBoxItemByTag(ribbonComboBox_Element_ExternalVerification,
                            selectedElement.ExternalVerification);
                    }
                }
                
            }

            // element visibility control
            {
                ribbonCheckBox_ElementDoNotPrint.Enabled = selectedEnabledable;
                ribbonCheckBox_ElementInversePrint.Enabled = selectedInversable;
                ribbonCheckBox_ElementInvertPrint.Enabled = selectedInvertable;

                ribbonCheckBox_ElementDoNotPrint.Checked = (mixed_Visible & 1) == 1;
                ribbonCheckBox_ElementInversePrint.Checked = (mixed_Inverse & 1) == 1;
                ribbonCheckBox_ElementInvertPrint.Checked = (mixed_Invert & 1) == 1;

                // Always true, because selectedEnabledable is never cleared.
                ribbonGroup_Element.Visible = (selectedEnabledable || selectedInversable || selectedInvertable);
            }

            // update the tooltip of "do not print condition" control
            {
                // get the selected element
                ElementModel selectedElement = null;
                if (selectedList.Count > 0)
                    selectedElement = selectedList[0];

                // A null element, meaning an empty selection, gives the NONE tooltip.
                UpdateDoNotPrintConditionTooltip(selectedElement);
            }
        

            // Border
            {
                ElementModel selectedElement = null;
                if (selectedList.Count > 0)
                    selectedElement = selectedList[0];

                // With an empty selection the border controls keep their previous visibility and
                // text.
                if (selectedElement != null)
                {
                    ribbonLabel_Element_BorderWidthSpace.Visible = ribbonTextBox_Element_BorderWidth.Visible
                        = ribbonTextBox_Element_BorderSpace.Visible
                        = (selectedElement is TextElementModel)
                        && !(selectedElement is BarcodeElementModel)
                        && selectedElement.IsStaticElement(false);

                    ribbonTextBox_Element_BorderWidth.Text = selectedElement.BorderWidth;
                    ribbonTextBox_Element_BorderSpace.Text = selectedElement.BorderSpace;
                }
            }

            // Reads the DoNotPrint Checked value set above, so it must stay after that assignment.
            // It also needs both database settings and a data source on the current printer data.
            ribbonButton_ElementDoNotPrintCondition.Visible = ribbonCheckBox_DoNotPrint.Checked && NorleRio.Orion.Model.Host.Settings.DBFieldSupport
                    && NorleRio.Orion.Model.Host.Settings.EnableDBCalcField
                    && ph != null
                    && ph.PrinterData.DataSource != null;


            // Printhead properties

            ribbonTab_Insert.Visible = (ph != null && ph.CopyOfHead == 0);

            // Runs while the flag is still held true, before it is restored below.
            RibbonData_SetPrinterPrintheadProperty(ph, false);


            // Restored before the undo/redo refresh and the element-property calls below, so those
            // run with the caller's flag.
            _ribbonDataInUpdating = _recoverDataInUpdating;

            // The undo and redo history may have changed
            UpdateRibbonUndoRedoStatus();


            // Set enable / disable state of various functions menus, buttons and others...

            // applet
            ribbonButton_App_SaveSelectedAsBmp.Enabled = selectedList.Count > 0;

            // ArrangeMenu
            ribbonGroup_Message_Arrange.Visible = (selectedList.Count > 0);
            ribbonMenu_Arrange_Align.Enabled = (selectedList.Count > 0);
            ribbonButton_Align_Left.Enabled =
            ribbonButton_Align_Middle.Enabled =
            ribbonButton_Align_Right.Enabled =
            ribbonButton_Align_Top.Enabled =
            ribbonButton_Align_Center .Enabled =
            ribbonButton_Align_Bottom.Enabled = (selectedList.Count > 1 && selectedUnlockedItems > 0);

            // Flat-box moves are offered only when the editor's current substrate has a positive
            // Width2.
            ribbonButton_Moveto_Left_Most_FlatBox.Visible = (m != null && m.SelectedView.Substrate.Width2 > 0);
            ribbonButton_Moveto_Right_Most_FlatBox.Visible = (m != null && m.SelectedView.Substrate.Width2 > 0);
            ribbonButton_Moveto_Center_FlatBox.Visible = (m != null && m.SelectedView.Substrate.Width2 > 0);

            // Auto-space needs at least two unlocked elements; the two distribute commands need at
            // least three.
            ribbonMenu_Arrange_AutoSpace.Enabled = selectedUnlockedItems > 1;
            ribbonButton_AutoSpace_DistributeHorizontally.Enabled = selectedUnlockedItems > 2;
            ribbonButton_AutoSpace_DistributeVertically.Enabled = selectedUnlockedItems > 2;
            ribbonButton_AutoSpace_Horizontal.Enabled = selectedUnlockedItems > 1;
            ribbonButton_AutoSpace_Vertical.Enabled = selectedUnlockedItems > 1;
            ribbonButton_AutoSpace_VerticalTight.Enabled = selectedUnlockedItems > 1;

            // Clipboard
            ribbonButton_Clipboard_Copy.Enabled = (selectedList.Count > 0);
            ribbonButton_Clipboard_Cut.Enabled = (selectedList.Count > 0);
            ribbonButton_Clipboard_Delete.Enabled = (selectedUnlockedItems > 0);
            // Reuses the clipboard-change handler with null sender and arguments to refresh its
            // controls, so that handler must accept nulls.
            _clipboardMonitor_ClipboardChanged(null, null);


            // Element buttons
            ribbonButton_Element_Text.Enabled = messageLoaded;
            ribbonButton_Element_Counter.Enabled = messageLoaded;
            ribbonButton_Element_Date.Enabled = messageLoaded;
            ribbonButton_Element_Time.Enabled = messageLoaded;
            ribbonButton_Element_Shift.Enabled = messageLoaded;
            ribbonButton_Element_Barcode.Enabled = (messageLoaded && ph != null && ph.Printhead.Printer.PrinterType.SupportBarcode());
            ribbonButton_Element_Graphic.Enabled = messageLoaded;

            // The calculated-field buttons depend only on printer support, not on whether a
            // message is loaded.
            ribbonButton_Element_CalcField_CalcField.Enabled = (ph != null && ph.Printhead.Printer.
                IsFeatureSupported(PrinterFeatureEnum.CalcField));
            ribbonButton_Element_CalcField_VPCode.Enabled = (ph != null && ph.Printhead.Printer.
                IsFeatureSupported(PrinterFeatureEnum.VPCode));


            // properties
            if (selectedList.Count == 1)
            {
                ribbonTab_Properties.Visible = true;
                RibbonData_SetElementProperty(selectedList[0]);
            }
            else
            {
                // The Properties tab is moved off before being hidden, so a hidden tab is not left
                // selected.
                if (ribbonTab_Properties.Selected)
                {
                    ribbonTab_Message.Selected = true;
                }
                ribbonTab_Properties.Visible = false;
            }

            // Update the property container
            if (selectedList.Count > 0 && !ElementPropertyContainerIsClosed())
            {
                // The property container shows the first selected element; it is hidden when
                // nothing is selected or when the container is closed.
                ShowElementProperties(selectedList[0], m);
            }
            else
            {
                HideElementProperties();
            }

            // element status
            string id = new string(' ', 8);
            // Blank padding of 8 and 20 spaces is shown when no message is loaded.
            string path = new string(' ', 20);
            if (messageLoaded)
            {
                // An unknown print node shows as a single space. For example, node "Line1",
                // message "Label" and substrate "Front" give Line1\Label\Front. messageLoaded
                // implies an editor exists, so m is non-null here.
                PrintNodeModel node = Host.PrintNodeManagerInstance.GetItem(messageDocument.PrintNode.Id);
                string nodeName = (node == null) ? " " : node.Name;
                path = string.Format("{0}\\{1}\\{2}", nodeName, messageDocument.MessageName, messageDocument.Substrates[m.SelectedView.ViewIndex].Name);
                if (selectedList.Count > 0 && selectedList[0] != null)
                    id = selectedList[0].Id;
            }

            ribbonLabel_ElementPath.Text = path;
            ribbonLabel_ElementId.Text = id;
        }

        /// <summary>
        /// Refreshes undo/redo enablement and tooltips from the active editor's undo manager;
        /// without an editor or view both buttons are disabled and the tooltips get empty step
        /// text.
        /// </summary>
        private void UpdateRibbonUndoRedoStatus()
        {
            MessageEditorForm m = GetCurrentMessageEditor();

            string undoTooltip = string.Empty;
            string redoTooltip = string.Empty;

            if (m != null && m.SelectedView != null)
            {
                ribbonButton_Message_Undo.Enabled = m.UndoManager.CanUndo;
                ribbonButton_Message_Redo.Enabled = m.UndoManager.CanRedo;

                // Current is the number of undoable steps and Count - Current the redoable ones:
                // Count 5 and Current 3 give 3 undo and 2 redo steps.
                int canDoCount = m.UndoManager.Current;
                if (canDoCount > 0)
                {
                    // The HTML break puts the step count on its own line under the tooltip text.
                    undoTooltip = String.Format("&nbsp;<br>{0}", ThisUtils.GetResourceString("ORION_INFO_UNDOREDOSTEPS", canDoCount));
                }

                int canRedoCount = m.UndoManager.Count - m.UndoManager.Current;
                if (canRedoCount > 0)
                {
                    redoTooltip = String.Format("&nbsp;<br>{0}", ThisUtils.GetResourceString("ORION_INFO_UNDOREDOSTEPS", canRedoCount));
                }
            }
            else
            {
                ribbonButton_Message_Undo.Enabled = false;
                ribbonButton_Message_Redo.Enabled = false;
            }

            ribbonButton_Message_Undo.ToolTip = ThisUtils.GetResourceString("ORION_TOOLTIP_UNDO", undoTooltip);
            ribbonButton_Message_Redo.ToolTip = ThisUtils.GetResourceString("ORION_TOOLTIP_REDO", redoTooltip);
        }

        /// <summary>
        /// Angle brackets in the content are escaped so they cannot break the tooltip markup; the
        /// title is passed through unescaped, and a null content throws.
        /// </summary>
        private string GenerateToolTip(string title, string content)
        {
            content = content.Replace(">", "&gt;").Replace("<", "&lt;");

            return ThisUtils.GetResourceString("ORION_TOOLTIP_GENERAL", title, content);
        }

        /// <summary>
        /// Sets the condition button's tooltip to either the element's do-not-print condition or
        /// the NONE text, wrapped with the button's own caption as title.
        /// </summary>
        private void UpdateDoNotPrintConditionTooltip(ElementModel element)
        {
            // If the element is null 
            string tooltip = ThisUtils.GetResourceString("ORION_TOOLTIP_C_DNPCONDITION_NONE");

            if (element != null && !string.IsNullOrEmpty(element.DoNotPrintCondition))
            {
                tooltip = ThisUtils.GetResourceString("ORION_TOOLTIP_C_DNPCONDITION", element.DoNotPrintCondition);
            }

            ribbonButton_ElementDoNotPrintCondition.ToolTip =
                GenerateToolTip(ribbonButton_ElementDoNotPrintCondition.Text, tooltip);

        }

        /// <summary>
        /// Shows or hides the right-pane status items for the message selection; the
        /// update-available button and its separator are left as they are.
        /// </summary>
        private void UpdateRibbonStatusBar(bool messageSelected)
        {
            mainStatusBar.BeginUpdate();

            // set the visible of all items on the right
            foreach (RibbonItem item in mainStatusBar.RightPaneItems)
            {
                if (item != updateAvailableRibbonButton && item != ribbonSeparator_Status_R0)
                {
                    item.Visible = messageSelected;
                }
            }
            

            // Paired with BeginUpdate so the visibility changes are applied together.
            mainStatusBar.EndUpdate();

        }

        #endregion
    }
}

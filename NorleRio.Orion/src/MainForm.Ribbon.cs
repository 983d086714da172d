/*
 * Moves printer and printhead settings between the ribbon controls and a PrintheadData object in
 * both directions. RibbonData_SetPrinterPrintheadProperty loads a printhead into the ribbon and
 * records it in _currentPrintheadData. It enables, shows or hides each control from the printer's
 * supported features and settings, then fills the values, calling LoadRasterModeList,
 * UpdatePrintheadCopyOfHeadList, UpdateRepeatLengthData and ReloadDatabaseField along the way.
 * RibbonData_GetPrinterPrintheadProperties goes the other way: it reads the controls back into the
 * printhead and its PrinterData, turning the repeat length into a column count. Several values it
 * reads are the ones the load step forced, such as unchecked disabled boxes and the repeat length
 * box's Minimum.
 */
#region

using System;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.MessageModel;
using Model = NorleRio.Orion.Model;
using CommModel = NorleRio.Orion.Communication;
using NorleRio.Orion.UIMessageEditor;
using Host = NorleRio.Orion.Model.Host;
using Utility = NorleRio.Orion.Utility;
using UI = NorleRio.Orion.UI;
using NorleRio.Orion.Communication;
#endregion

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, System.Windows.Forms.IMessageFilter
    {
        #region Printer/Printhead Properties Area

        /// <summary>
        /// Reads the ribbon into the printhead returned by GetCurrentPrintheadData and does nothing
        /// when that is null. All repeat fields keep the defaults below unless repeat mode is
        /// checked, so unchecking it stores continuous mode off, a length of zero columns in
        /// "column", quantity zero and the photocell option off.
        /// </summary>
        private void RibbonData_GetPrinterPrintheadProperties()
        {
            PrintheadData currentPrintheadData = GetCurrentPrintheadData();
            if (currentPrintheadData == null) return;

            // message repeat
            bool repeatMode = ribbonCheckBox_RepeatMode.Checked;
            bool continuousMode = false;
            string repeatDataUnits = "column";
            int finalRepeatDateInColumns = 0;
            double repeatLengthInUnit = 0;
            int newRepeatQuantity = 0;
            bool newRepeatPrintNoPCBlocked = false;
            if (repeatMode)
            {
                continuousMode = ribbonToggleButton_ContinuousLineMode.Pressed;
                repeatLengthInUnit = (double)(double)ribbonNumericBox_RepeatLength.Value;
                // In continuous mode the typed value is ignored and the box's Minimum is used.
                // UpdateRepeatLengthData sets that Minimum to the message width plus the repeat
                // gap, expressed in the selected unit.
                if (continuousMode) repeatLengthInUnit = (double)(double)ribbonNumericBox_RepeatLength.Minimum;
                repeatDataUnits = "column";
                if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_INCH)
                    repeatDataUnits = "inch";
                else if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_CM)
                    repeatDataUnits = "cm";
                else if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_MM)
                    repeatDataUnits = "mm";

                // While repeat mode was already on in the stored data, the box value is read in
                // the stored unit. Only when it was off is the unit picked in the combo used for
                // the conversion to columns.
                string tempUnit = currentPrintheadData.PrinterData.RepeatLengthUnit.ToLowerInvariant();
                if (!currentPrintheadData.PrinterData.RepeatMode) tempUnit = repeatDataUnits;
                // A unit other than inch, cm or mm (such as "column") keeps the value truncated to
                // an integer column count.
                finalRepeatDateInColumns = (int)repeatLengthInUnit;
                // Worked example with DpiX 300 and DotScale 1: 2 inch gives 600 columns, and 5 cm
                // gives 5 / 2.54 * 300 = 590.55, rounded to 591 columns.
                if (tempUnit == "inch")
                    finalRepeatDateInColumns = (int)Math.Round(repeatLengthInUnit * currentPrintheadData.DpiX /
                                                               currentPrintheadData.DotScale);
                else if (tempUnit == "cm")
                    finalRepeatDateInColumns = (int)Math.Round(repeatLengthInUnit / 2.54 * currentPrintheadData.DpiX /
                                                               currentPrintheadData.DotScale);
                else if (tempUnit == "mm")
                    finalRepeatDateInColumns = (int)Math.Round(repeatLengthInUnit / 25.4 * currentPrintheadData.DpiX /
                                                               currentPrintheadData.DotScale);

                // The rounded column count becomes the base, and the length is converted back into
                // the combo's unit. Inch keeps 3 decimals, cm 2 and mm 1, so the stored length
                // matches a whole number of columns. Example: 591 columns in mm at 300 dpi and
                // DotScale 1 gives 591 * 25.4 / 300 = 50.038, stored as 50.0. For "column" the
                // value stays 591.
                repeatLengthInUnit = finalRepeatDateInColumns;

                if (repeatDataUnits == "inch")
                    repeatLengthInUnit = Math.Round((finalRepeatDateInColumns * currentPrintheadData.DotScale / currentPrintheadData.DpiX), 3);
                else if (repeatDataUnits == "cm")
                    repeatLengthInUnit = Math.Round(finalRepeatDateInColumns * 2.54 * currentPrintheadData.DotScale / currentPrintheadData.DpiX, 2);
                else if (repeatDataUnits == "mm")
                    repeatLengthInUnit = Math.Round(finalRepeatDateInColumns * 25.4 * currentPrintheadData.DotScale / currentPrintheadData.DpiX, 1);

                newRepeatQuantity = (int)ribbonNumericBox_RepeatQuantity.Value;
                // The no-photocell-blocked option is read only for a quantity of 2 or more and is
                // otherwise stored as false.
                if (newRepeatQuantity >= 2)
                {
                    newRepeatPrintNoPCBlocked = ribbonToggleButton_NoPhotocellBlocked.Pressed;
                }
            }

            // now update all the datas
            currentPrintheadData.PrintEnable = ribbonCheckBox_PrintheadEnablePrint.Checked;
            // The load step shows inverse and invert as unchecked whenever the printer lacks the
            // feature, so saving afterwards writes false for them.
            currentPrintheadData.InversePrint = ribbonCheckBox_PrintheadInversePrint.Checked;
            currentPrintheadData.InvertPrint = ribbonCheckBox_PrintheadInvertPrint.Checked;
            currentPrintheadData.MultipleHits = (int)ribbonNumericBox_PrintheadXHits.Value;
            // The default of 0 matches the Tag of the "none" entry that
            // UpdatePrintheadCopyOfHeadList puts first in this combo.
            currentPrintheadData.CopyOfHead = RibbonData_GetRibbonComboBoxSelectedValue(ribbonComboBox_PrintheadCopyOfHead, 0);

            currentPrintheadData.PrinterData.ShareCounters = ribbonToggleButton_ShareCounters.Pressed;
            currentPrintheadData.PrinterData.CountInkEveryPrint = ribbonToggleButton_CountInkEveryPrint.Pressed;
            // Raster items carry a RasterModeEnum in Tag (see LoadRasterModeList). With nothing
            // selected, for example a non-CIJ printer whose list stays empty, the stored raster
            // mode is left unchanged.
            if (ribbonComboBox_RasterMode.SelectedItem != null) {
                currentPrintheadData.PrinterData.RasterMode = (PrinterData.RasterModeEnum)ribbonComboBox_RasterMode.SelectedItem.Tag;
            }
            currentPrintheadData.PrinterData.AllowPrintingBeforeAutoDataReceived = ribbonCheckBox_PrinterPrintWithoutAD.Checked;
            currentPrintheadData.PrinterData.PreBuild = ribbonCheckBox_PrinterPreBuild.Checked;
            // One-shot is stored only if the box is also enabled. The load step enables it only
            // when the printer data has at least one element counted by
            // GetElementListWithAutoData.
            currentPrintheadData.PrinterData.OneShotMode = ribbonCheckBox_PrinterOneShotMode.Enabled && ribbonCheckBox_PrinterOneShotMode.Checked;
            currentPrintheadData.PrinterData.RepeatMode = repeatMode;
            currentPrintheadData.PrinterData.ContinousLineMode = continuousMode;
            // Stores the length in the display unit together with its column count and the unit
            // name, all derived above.
            currentPrintheadData.PrinterData.SetRepeatLength(repeatLengthInUnit, finalRepeatDateInColumns, repeatDataUnits);
            currentPrintheadData.PrinterData.RepeatQuantity = newRepeatQuantity;
            currentPrintheadData.PrinterData.RepeatPrintNoPCBlocked = newRepeatPrintNoPCBlocked;
        }

        /// <summary>
        /// Loads printheadData into the ribbon and makes it _currentPrintheadData. It skips the
        /// work when the same object is already current, unless forceSet is true. A null printhead
        /// just hides the printer and printhead groups. Any exception in the try block ends the
        /// remaining updates without a report, while the finally block still closes the update
        /// batch.
        /// </summary>
        private void RibbonData_SetPrinterPrintheadProperty(PrintheadData printheadData, bool forceSet)
        {
            //not necessary to update if no change
            if (_currentPrintheadData == printheadData && !forceSet) return;

            // The field is assigned before the update starts, so it holds the new printhead even
            // if loading stops partway.
            _currentPrintheadData = printheadData;
            mainRibbon.SuspendLayout();
            mainRibbon.BeginUpdate();
            try
            {
                if (printheadData != null)
                {
                    PrinterModel printer = printheadData.Printhead.Printer;
                    PrintheadTypeModel printheadType = printheadData.Printhead.GetPrintheadType();

                    // Pre-build needs both the printer feature and the configuration switch.
                    // Printhead types with PreBuildAlwaysOn instead leave the checkbox disabled
                    // below.
                    bool preBuildSupported = printer.IsFeatureSupported(PrinterFeatureEnum.PreBuildMessage) && printer.Configuration.SupportPreBuild;
                    bool preBuildAlwaysOn = printheadType.PreBuildAlwaysOn;

                    LoadRasterModeList(printer);
                    ribbonCheckBox_PrintheadEnablePrint.Visible = Host.Settings.ShowEnablePrint;
                    ribbonCheckBox_PrintheadEnablePrint.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.SetPrintEnable);

                    // This count of elements with auto data drives three rules: pre-build
                    // availability, whether one-shot can be enabled, and whether one-shot shows as
                    // checked.
                    int elementList = printheadData.PrinterData.GetElementListWithAutoData().Count;
                    // Pre-build is offered only when it is not forced on, is supported, one-shot
                    // mode is off, and either there are no auto-data elements or the
                    // AllowAutoDataPreBuild setting permits it.
                    ribbonCheckBox_PrinterPreBuild.Enabled = !preBuildAlwaysOn &&
                                                            (preBuildSupported &&
                                                             !printheadData.PrinterData.OneShotMode &&
                                                             (elementList == 0 || Host.Settings.AllowAutoDataPreBuild));

                    ribbonCheckBox_PrinterOneShotMode.Enabled = elementList > 0;

                    // Repeat mode cannot be changed while one-shot mode is on.
                    ribbonCheckBox_RepeatMode.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.RepeatLengthXX) && !printheadData.PrinterData.OneShotMode;
                    ribbonCheckBox_PrinterPrintWithoutAD.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.AllowPrintBeforeAD);
                    ribbonToggleButton_ContinuousLineMode.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.ContinuousLineMode);

                    // Sharing counters applies only to printers with more than one printhead, so
                    // the button is hidden and disabled for a single head.
                    ribbonToggleButton_ShareCounters.Visible = ribbonToggleButton_ShareCounters.Enabled = printer.Printheads.Count > 1 && printer.IsFeatureSupported(PrinterFeatureEnum.SetShareCounters);
                    ribbonToggleButton_CountInkEveryPrint.Visible = ribbonToggleButton_CountInkEveryPrint.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.SetInkCounterMode);
                    ribbonLabel_RasterMode.Visible = ribbonSeparator_RasterMode.Visible = ribbonComboBox_RasterMode.Visible = printer.IsFeatureSupported(PrinterFeatureEnum.RasterMode);
                    ribbonButton_PrinterMoreSettings.Visible = printer.PrinterType.ReloadConfigFromMessage != PrinterTypeModel.ReloadConfigFromMessageEnum.No;
                    ribbonButton_PrinterMoreSettings.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.GetAllConfiguration);

                    // check if the printhead has multiple hit capability
                    ribbonCheckBox_PrintheadInversePrint.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.InverseVertical);
                    ribbonCheckBox_PrintheadInvertPrint.Enabled = printer.IsFeatureSupported(PrinterFeatureEnum.InvertHorizontal);
                    ribbonButton_PrintheadVerticalSpace.Visible = printheadType.GetOverlayDisplay(1) > 0;
                    int xHits = printer.GetMaxXHitsSupported();
                    ribbonNumericBox_PrintheadXHits.Visible = xHits > 1;
                    // Maximum is reassigned only when it differs from the printer's maximum hit
                    // count. When xHits is 1 or less the box is hidden and its range is left
                    // alone.
                    if (xHits > 1 && ribbonNumericBox_PrintheadXHits.Maximum != xHits)
                    {
                        ribbonNumericBox_PrintheadXHits.Maximum = xHits;
                    }
                    // Rebuilding the list always adds a "none" entry, so a count above 1 means at
                    // least one other printhead can be chosen as the source.
                    UpdatePrintheadCopyOfHeadList(printheadData);
                    ribbonComboBox_PrintheadCopyOfHead.Visible = ribbonComboBox_PrintheadCopyOfHead.Items.Count > 1;

                    ribbonButton_PrintheadCopyOffset.Visible = (ribbonComboBox_PrintheadCopyOfHead.Items.Count > 1);
                    // The offset button is usable only when this head is already configured as a
                    // copy of another.
                    ribbonButton_PrintheadCopyOffset.Enabled = printheadData.IsCopyOfHead;
                    ribbonSeparator_PrintheadXHits.Visible = ribbonNumericBox_PrintheadXHits.Visible || ribbonComboBox_PrintheadCopyOfHead.Visible;

                    ribbonCheckBox_PrintheadEnablePrint.Checked = printheadData.PrintEnable;
                    // A feature the printer lacks shows as unchecked even when the stored flag is
                    // true.
                    ribbonCheckBox_PrintheadInversePrint.Checked = printheadData.InversePrint && ribbonCheckBox_PrintheadInversePrint.Enabled;
                    ribbonCheckBox_PrintheadInvertPrint.Checked = printheadData.InvertPrint && ribbonCheckBox_PrintheadInvertPrint.Enabled;
                    ribbonNumericBox_PrintheadXHits.Value = printheadData.MultipleHits;
                    // Selection is restored by tag after the rebuild above cleared it. Tag 0 picks
                    // "none", any other value picks the head with that index.
                    RibbonData_SelectRibbonComboBoxItemByTag(ribbonComboBox_PrintheadCopyOfHead, printheadData.CopyOfHead);

                    PrinterData printerData = printheadData.PrinterData;
                    //check to see if we need to show these ribbon commands
                    bool supprotPhotocell = printer.IsFeatureSupported(PrinterFeatureEnum.GetPhotoCellBlocked);
                    bool repeatMode = printerData.RepeatMode;
                    bool continuousMode = printerData.ContinousLineMode;
                    // Continuous line mode only counts within repeat mode and on printers that
                    // support it. Otherwise it is shown as off, and the next save stores it as
                    // off.
                    if (!repeatMode) continuousMode = false;
                    if (!ribbonToggleButton_ContinuousLineMode.Enabled) continuousMode = false;

                    ribbonToggleButton_ShareCounters.Pressed = printheadData.PrinterData.ShareCounters && ribbonToggleButton_ShareCounters.Enabled;
                    ribbonToggleButton_CountInkEveryPrint.Pressed = printheadData.PrinterData.CountInkEveryPrint && ribbonToggleButton_CountInkEveryPrint.Enabled;
                    // Finds the raster entry whose Tag equals the stored mode. This can only
                    // succeed once LoadRasterModeList has filled the list.
                    ribbonComboBox_RasterMode.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_RasterMode, printerData.RasterMode);
                    ribbonCheckBox_PrinterPrintWithoutAD.Checked = printerData.AllowPrintingBeforeAutoDataReceived;
                    ribbonCheckBox_PrinterPreBuild.Checked = ribbonCheckBox_PrinterPreBuild.Enabled && (printerData.PreBuild) && (preBuildAlwaysOn || preBuildSupported);
                    ribbonCheckBox_PrinterOneShotMode.Checked = ribbonCheckBox_PrinterOneShotMode.Enabled && elementList > 0 && printheadData.PrinterData.OneShotMode;
                    ribbonCheckBox_RepeatMode.Checked = repeatMode;
                    ribbonToggleButton_ContinuousLineMode.Pressed = continuousMode;
                    // Sets the unit combo and the repeat length box's range and value from the
                    // stored data. It reads RepeatMode from printerData, not from the checkbox set
                    // just above.
                    UpdateRepeatLengthData(printheadData);

                    SafeSetRibbonNumericBoxValue(ribbonNumericBox_RepeatQuantity, printerData.RepeatQuantity);
                    // The photocell toggle is pressed only in repeat mode, with a quantity above
                    // 1, on a printer reporting photocell-blocked support, and with the stored
                    // flag set.
                    ribbonToggleButton_NoPhotocellBlocked.Pressed = repeatMode && printerData.RepeatQuantity > 1 && supprotPhotocell != false && printerData.RepeatPrintNoPCBlocked;
                    ribbonNumericBox_RepeatLength.Enabled = !continuousMode;
                    ribbonComboBox_RepeatLengthUnit.Enabled = !continuousMode;
                    ribbonNumericBox_RepeatQuantity.Enabled = !continuousMode;
                    // Enabled only when not in continuous mode and the quantity is at least 2, and
                    // then only if the photocell feature is supported. Example: quantity 1 gives
                    // false; quantity 3 with support gives true.
                    ribbonToggleButton_NoPhotocellBlocked.Enabled = !(!continuousMode && printerData.RepeatQuantity >= 2) ? false : supprotPhotocell;

                    ribbonSeparator_RepeatModeSeperator.Visible = repeatMode;
                    ribbonToggleButton_ContinuousLineMode.Visible = repeatMode && ribbonToggleButton_ContinuousLineMode.Enabled;
                    // Length, quantity and unit are shown only in repeat mode without continuous
                    // line mode, where the length comes from the box's Minimum.
                    ribbonNumericBox_RepeatLength.Visible = ribbonNumericBox_RepeatQuantity.Visible = ribbonComboBox_RepeatLengthUnit.Visible = repeatMode && !continuousMode;
                    // Visibility follows the same rule as enabling, plus repeat mode must be on.
                    // For integers, > 1 is the same test as >= 2.
                    ribbonToggleButton_NoPhotocellBlocked.Visible = !(repeatMode && !continuousMode && printerData.RepeatQuantity > 1) ? false : supprotPhotocell;

                    //datetime field availablility setting
                    ribbonButton_DatabaseDataPreview.Visible = Host.Settings.DBFieldSupport && printerData.DataSource != null;
                    // The calculated-field button is always hidden by this method, whatever the
                    // settings.
                    ribbonButton_DBCalcField.Visible = false;

                    // Rebuilds the database field lists for this printer data's data source, which
                    // may be null.
                    ReloadDatabaseField(printerData);
                    ribbonGroup_MessagePrinter.Visible = true;
                    ribbonGroup_MessagePrinthead.Visible = true;
                }
                else
                {
                    // With no printhead the two groups are hidden, and no other control is
                    // touched.
                    ribbonGroup_MessagePrinter.Visible = false;
                    ribbonGroup_MessagePrinthead.Visible = false;
                }
            }
            catch
            {
            }
            finally
            {
                // Closes the update batch and layout suspension begun before the try block. This
                // runs even after an exception, so the ribbon is not left frozen.
                mainRibbon.EndUpdate();
                mainRibbon.ResumeLayout();
            }
        }

        /// <summary>
        /// Fills the raster mode combo only while it is empty and only for a CIJ printer. After the
        /// first fill it is never rebuilt, even when the printer or the AllowRasterMode9x7C setting
        /// changes later. The entry whose value casts to -1 goes first; the others follow in enum
        /// order. CIJ_9x7C is left out unless the setting allows it.
        /// </summary>
        private void LoadRasterModeList(PrinterModel printer)
        {
            if (ribbonComboBox_RasterMode.Items.Count == 0 && printer.PrinterType.IsCIJPrinter())
            {
                foreach (PrinterData.RasterModeEnum raster in Enum.GetValues(typeof(PrinterData.RasterModeEnum)))
                {
                    if (raster == PrinterData.RasterModeEnum.CIJ_9x7C && !Host.Settings.AllowRasterMode9x7C) continue;
                    string title = PrinterData.GetRasterModeDispayString(raster);
                    RibbonButton buttonRasterHD = new RibbonButton(title);
                    buttonRasterHD.Tag = raster;
                    if ((int)raster == -1)
                        ribbonComboBox_RasterMode.Items.Insert(0, buttonRasterHD);
                    else
                        ribbonComboBox_RasterMode.Items.Add(buttonRasterHD);
                }
            }
        }

        #region database columns

        /// <summary>
        /// Database fields are listed only when the DBFieldSupport setting is on, a data source
        /// exists, and its DBMS does not cast to -1. Otherwise columns stays null, the field combo
        /// ends up empty and the two split buttons hold only their "none" entries.
        /// </summary>
        private void ReloadDatabaseField(PrinterData printerData)
        {
            DataSourceModel datasource = printerData.DataSource;
            bool dataFieldSupported = (Host.Settings.DBFieldSupport && datasource != null && (int)datasource.DBMS != -1);
            XmlSetting columns = null;
            if (dataFieldSupported) columns = datasource.GetColumnsInfo(true);
            //the dataField combobox
            LoadDatabaseFieldIntoComboBox(dbDataFieldComboBox, columns, false);
            dbDataToggleButton.Enabled = dataFieldSupported;

            //the database datetime offset field
            LoadDatabaseFieldIntoRibbonToggleItems(ribbonSplitButton_Datatime_DBOffset.Items, columns, true, "offset");
            // The items were just recreated, so the change handler must be attached again. It goes
            // on the first item, the "none" button, and reports pressed-button changes within its
            // toggle group.
            if (ribbonSplitButton_Datatime_DBOffset.Items.Count > 0)
            {
                RibbonToggleButton button = ribbonSplitButton_Datatime_DBOffset.Items[0] as RibbonToggleButton;
                button.PressedButtonChanged += ribbon_DateTimeProperties_ChangeCommitted;
            }
            //the database datetime format field
            //1) load items into split button
            LoadDatabaseFieldIntoRibbonToggleItems(ribbonSplitButton_Datatime_DBFormat.Items, columns, true, "format");
            if (ribbonSplitButton_Datatime_DBFormat.Items.Count > 0)
            {
                RibbonToggleButton button = ribbonSplitButton_Datatime_DBFormat.Items[0] as RibbonToggleButton;
                button.PressedButtonChanged += ribbon_DateTimeProperties_ChangeCommitted;
            }
        }

        /// <summary>
        /// Clears ribbonItems and rebuilds it as toggle buttons in one toggle group. When
        /// addNoneItem is set, a "none" button with an empty tag comes first. Each column with a
        /// non-empty "oriontype" property follows, with the section id as both text and tag. The
        /// previously pressed tag is read only to decide whether "none" starts pressed; a pressed
        /// column button is not re-pressed here.
        /// </summary>
        private void LoadDatabaseFieldIntoRibbonToggleItems(RibbonItemCollection ribbonItems, XmlSetting columns, bool addNoneItem, string groupName)
        {
            string tag = string.Empty;
            // The foreach casts every item to RibbonToggleButton, so the collection must hold only
            // toggle buttons or the loop throws InvalidCastException.
            foreach (RibbonToggleButton toggleButton in ribbonItems)
            {
                if (toggleButton.Pressed) tag = toggleButton.Tag as string;
            }
            ribbonItems.Clear();

            if (addNoneItem)
            {
                RibbonToggleButton noneButton = new RibbonToggleButton();
                noneButton.Text = NorleRio.Orion.UI.UIFactory.GetResourceString("ALL_ITEM_NONE");
                noneButton.Tag = string.Empty;
                noneButton.ToggleGroupName = groupName;
                ribbonItems.Add(noneButton);
                if (string.IsNullOrEmpty(tag)) noneButton.Pressed = true;
            }

            if (columns != null && columns.Sections.Count > 0)
            {
                foreach (PropertyList section in columns.Sections)
                {
                    // Columns without an "oriontype" property are skipped in both this list and
                    // the combo.
                    string oriontype = section.GetProperty("oriontype");
                    if (!string.IsNullOrEmpty(oriontype))
                    {
                        RibbonToggleButton toggleButton = new RibbonToggleButton();
                        toggleButton.Text = section.Id;
                        toggleButton.Tag = section.Id;
                        toggleButton.ToggleGroupName = groupName;
                        ribbonItems.Add(toggleButton);
                    }
                }
            }
        }

        /// <summary>
        /// Presses each toggle item whose string Tag equals selectedItem, and leaves everything
        /// unchanged when none match. Passing an empty string presses the "none" button, whose tag
        /// is empty.
        /// </summary>
        private void RibbonToggleItemsSelectItem(RibbonItemCollection ribbonItems, string selectedItem)
        {
            foreach (RibbonToggleButton toggleButton in ribbonItems)
            {
                if (toggleButton.Tag as string == selectedItem) toggleButton.Pressed = true;
            }
        }

        /// <summary>
        /// Returns the Tag of the pressed button in the group of the first item. It returns an
        /// empty string when the collection is empty or nothing is pressed, which matches the
        /// "none" button's tag.
        /// </summary>
        private string RibbonToggleItemsGetSelectedItem(RibbonItemCollection ribbonItems)
        {
            if (ribbonItems.Count > 0)
            {
                // The first item must be a RibbonToggleButton. The as-cast gives null for any
                // other type, and the member access then throws.
                RibbonToggleButton toggleButton = (ribbonItems[0] as RibbonToggleButton).PressedButton;
                if (toggleButton != null) return toggleButton.Tag as string;
            }
            return string.Empty;
        }

        /// <summary>
        /// Rebuilds the combo from the column sections and keeps the user's choice by display text
        /// rather than by object. Here the Tag holds the column's "oriontype" value, whereas the
        /// toggle lists use the section id.
        /// </summary>
        private void LoadDatabaseFieldIntoComboBox(RibbonComboBox comboBox, XmlSetting columns, bool addNoneItem)
        {
            string text = string.Empty;
            if (comboBox.SelectedItem != null) text = comboBox.SelectedItem.Text;
            comboBox.Items.Clear();

            if (addNoneItem)
            {
                RibbonButton noneButton = new RibbonButton(NorleRio.Orion.UI.UIFactory.GetResourceString("ALL_ITEM_NONE"));
                noneButton.Tag = string.Empty;
                comboBox.Items.Add(noneButton);
            }
            if (columns != null && columns.Sections.Count > 0)
            {
                foreach (PropertyList section in columns.Sections)
                {
                    string oriontype = section.GetProperty("oriontype");
                    if (!string.IsNullOrEmpty(oriontype))
                    {
                        RibbonButton button = new RibbonButton(section.Id);
                        button.Tag = oriontype;
                        comboBox.Items.Add(button);
                    }
                }
            }
            // Assigning the saved text restores the previous choice, since the old item objects
            // were cleared above. With no previous selection the text is set to empty.
            comboBox.Text = text;
        }

        #endregion

        #region Printhead Copy Of Head

        /// <summary>
        /// Rebuilds the copy-of-head list as "none" (tag 0) followed by "#n" for every other
        /// printhead of the same printer, each tagged with its int index. Example: heads 1, 2 and
        /// 3, current head 2, gives None, #1, #3. The selection is cleared; the caller restores it
        /// by tag.
        /// </summary>
        private void UpdatePrintheadCopyOfHeadList(PrintheadData printheadData)
        {
            // update printhead copy of head list
            ribbonComboBox_PrintheadCopyOfHead.Items.Clear();
            RibbonButton buttonToAdd = new RibbonButton(ThisUtils.GetResourceString("BUTTONTEXT_NONE"));
            buttonToAdd.Tag = 0;
            ribbonComboBox_PrintheadCopyOfHead.Items.Add(buttonToAdd);
            foreach (PrintheadData p in printheadData.PrinterData.PrintheadData)
            {
                if (p.PrintheadIndex == printheadData.PrintheadIndex) continue;
                buttonToAdd = new RibbonButton("#" + p.PrintheadIndex.ToString());
                buttonToAdd.Tag = p.PrintheadIndex;
                ribbonComboBox_PrintheadCopyOfHead.Items.Add(buttonToAdd);
            }
            ribbonComboBox_PrintheadCopyOfHead.SelectedItem = null;
        }
        #endregion

        #region repeat length support

        /// <summary>
        /// Sets the repeat length unit combo, then the numeric box's range, step, decimals and
        /// value for that unit. It always works through a column count so the displayed value falls
        /// on whole columns.
        /// </summary>
        private void UpdateRepeatLengthData(PrintheadData printheadData)
        {
            // The stored length, in the stored unit.
            decimal displayRepeatLength = (decimal)(double)printheadData.PrinterData.RepeatLengthInUnit;

            RibbonButton lengthRepeatUnitObject = ribbonButton_RepeatLengthUnit_Column;
            if (printheadData.PrinterData.RepeatMode)
            {
                string repeatLengthUnit = printheadData.PrinterData.RepeatLengthUnit.ToLowerInvariant();
                if (repeatLengthUnit.Equals("inch", StringComparison.OrdinalIgnoreCase))
                    lengthRepeatUnitObject = ribbonButton_RepeatLengthUnit_INCH;
                else if (repeatLengthUnit.Equals("cm", StringComparison.OrdinalIgnoreCase))
                    lengthRepeatUnitObject = ribbonButton_RepeatLengthUnit_CM;
                else if (repeatLengthUnit.Equals("mm", StringComparison.OrdinalIgnoreCase))
                    lengthRepeatUnitObject = ribbonButton_RepeatLengthUnit_MM;
                else if (repeatLengthUnit.Equals("column", StringComparison.OrdinalIgnoreCase))
                    lengthRepeatUnitObject = ribbonButton_RepeatLengthUnit_Column;
            }
            else
            {
                // With repeat mode off, the unit comes from the MeasureUnit setting, and Column is
                // kept for any other value. The displayed length starts at zero.
                MeasureUnitEnum unit = Host.Settings.MeasureUnit;
                if (unit == MeasureUnitEnum.Inches) 
                    lengthRepeatUnitObject = ribbonButton_RepeatLengthUnit_INCH;
                else if (unit == MeasureUnitEnum.Centimeters) 
                    lengthRepeatUnitObject = ribbonButton_RepeatLengthUnit_CM;
                else if (unit == MeasureUnitEnum.Millimeters) 
                    lengthRepeatUnitObject = ribbonButton_RepeatLengthUnit_MM;

                displayRepeatLength = 0;
            }
            this.ribbonComboBox_RepeatLengthUnit.SelectedItem = lengthRepeatUnitObject;

            PrintheadTypeModel printheadType = printheadData.Printhead.GetPrintheadType();
            float dpi = printheadData.DpiX;
            float repeatModeGap = printheadType.RepeatModeGap;
            // The gap is at least one column wide. Example: at 300 dpi a smaller gap becomes
            // 1/300, about 0.0033 inch.
            if (repeatModeGap < 1.0 / dpi) repeatModeGap = (float)(1.0 / dpi);

            // The smallest allowed repeat length is the widest substrate width plus the gap, in
            // inches. Example: 2.0 + 0.1 = 2.1 inch, which is 630 columns at 300 dpi.
            float messageWidthInInch = printheadData.PrinterData.GetMaxSubstrateWidth() + repeatModeGap;
            int messageWidthInColumn = (int)Math.Round(messageWidthInInch * dpi);
            int displayRepeatLengthInColumn = messageWidthInColumn;

            // Converts the stored value into columns using the unit chosen above. Example at 300
            // dpi: 2.5 inch gives 750, and 50 mm gives 50 * 300 / 25.4 = 590.55, rounded to 591.
            if (lengthRepeatUnitObject == ribbonButton_RepeatLengthUnit_INCH)
            {
                displayRepeatLengthInColumn = (int)Math.Round((double)displayRepeatLength * dpi, 0);
            }
            else if (lengthRepeatUnitObject == ribbonButton_RepeatLengthUnit_CM)
            {
                displayRepeatLengthInColumn = (int)Math.Round((double)displayRepeatLength * dpi / 2.54, 0);
            }
            else if (lengthRepeatUnitObject == ribbonButton_RepeatLengthUnit_MM)
            {
                displayRepeatLengthInColumn = (int)Math.Round((double)displayRepeatLength * dpi / 25.4, 0);
            }
            else if (lengthRepeatUnitObject == ribbonButton_RepeatLengthUnit_Column)
            {
                displayRepeatLengthInColumn = (int)displayRepeatLength;
            }

            decimal minimalRepeatLength = 0;
            decimal maximumRepeatLength = 100;
            decimal incrementalStep = 1;
            int decimals = 3;
            // Columns allow integers from the message width up to 65535. The other units share a
            // 4000-inch ceiling scaled into cm or mm, and they recompute the display value from
            // the column count.
            if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_Column)
            {
                minimalRepeatLength = messageWidthInColumn;
                maximumRepeatLength = 65535;
                decimals = 0;
                incrementalStep = 1;
                displayRepeatLength = displayRepeatLengthInColumn;
            }
            else
            {
                maximumRepeatLength = 4000;
                if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_INCH)
                {
                    decimals = 3;
                    minimalRepeatLength = (decimal)messageWidthInInch;
                    incrementalStep = 0.05M;
                    // Example: 750 columns at 300 dpi shows as 2.5 inch. In the branches below,
                    // 591 columns shows as 5.004 cm, rounded to 5.00, or as 50.038 mm, rounded to
                    // 50.0.
                    displayRepeatLength = (decimal)(displayRepeatLengthInColumn * 1.0 / dpi);
                }
                else if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_CM)
                {
                    decimals = 2;
                    minimalRepeatLength = (decimal)(messageWidthInInch * 2.54);
                    maximumRepeatLength *= 2.54M;
                    incrementalStep = 0.1M;
                    displayRepeatLength = (decimal)(displayRepeatLengthInColumn * 2.54 / dpi);
                }
                else if (ribbonComboBox_RepeatLengthUnit.SelectedItem == ribbonButton_RepeatLengthUnit_MM)
                {
                    decimals = 1;
                    minimalRepeatLength = (decimal)(messageWidthInInch * 25.4);
                    maximumRepeatLength *= 25.4M;
                    incrementalStep = 0.2M;
                    displayRepeatLength = (decimal)(displayRepeatLengthInColumn * 25.4 / dpi);
                }

                // DOD printers step ten times coarser: 0.5 inch, 1 cm or 2 mm per click.
                if (printheadData.Printhead.Printer.PrinterType.IsDODPrinter()) incrementalStep *= 10;
            }

            // The limits and the value are rounded to the unit's decimals: 0 for column, 3 for
            // inch, 2 for cm and 1 for mm.
            minimalRepeatLength = Math.Round(minimalRepeatLength, decimals);
            maximumRepeatLength = Math.Round(maximumRepeatLength, decimals);
            displayRepeatLength = Math.Round(displayRepeatLength, decimals);

            // The range and step are set before the value, so the new value is applied against the
            // bounds for the newly selected unit.
            ribbonNumericBox_RepeatLength.Minimum = minimalRepeatLength;
            ribbonNumericBox_RepeatLength.Maximum = maximumRepeatLength;
            ribbonNumericBox_RepeatLength.Increment = incrementalStep;

            SafeSetRibbonNumericBoxValue(ribbonNumericBox_RepeatLength, displayRepeatLength);
        }

        #endregion

        #endregion
    }
}

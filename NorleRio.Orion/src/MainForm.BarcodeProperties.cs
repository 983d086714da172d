/*
 * Copies the barcode settings chosen on the ribbon into a barcode element model, and sets up the
 * symbology-specific ribbon groups that feed those settings. RibbonData_GetBarcodeProperty reads
 * the general combo boxes and check boxes. It applies their values inside a
 * BeginBatchSetProperties/EndBatchSetProperties pair and finishes by calling
 * RibbonData_GetBarcodeProperty_ExtendedProperties, which reads only the controls of the group
 * matching the element's symbology. RibbonData_UpdateExtendedPropertiesGroup works the other way:
 * it shows that group, sets control visibility, enabled state and numeric ranges, then fills the
 * controls from the element or from defaults. The reader depends on that state, for example the
 * Enabled flag of the Code 128 suppress check box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Neodynamic.WinControls.BarcodeProfessional;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;

namespace NorleRio.Orion {
    public partial class MainForm : C1RibbonForm, IMessageFilter {
        #region Ribbon: 20. Barcode
        /// <summary>
        /// Reads every general barcode control first and only then changes the element. The
        /// symbology falls back to Code128_Auto, the height to 64, the narrow bar to 2 and the text
        /// position to -1, which this method treats as "no human-readable text".
        /// </summary>
        void RibbonData_GetBarcodeProperty(BarcodeElementModel barcode) {
            // Barcode Symbology
            BarcodeSymbologyEnum symbology = (BarcodeSymbologyEnum)RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_Symbology, (int)BarcodeSymbologyEnum.Code128_Auto);

            // Barcode Text Position
            BarcodeTextPositionEnum textPosition = (BarcodeTextPositionEnum)RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_TextPosition, -1);

            // Barcode Height
            int barcodeHeight = RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_Height, 64);
            // The height is clamped only when the combo has items, so an empty combo keeps the
            // fallback of 64. For example, a selected height of 200 with a largest item of 128
            // becomes 128.
            if (this.ribbonComboBox_Barcode_Height.Items.Count > 0) {
                int maxBarcodeHeight = RibbonData_GetRibbonComboBoxMaxValue(this.ribbonComboBox_Barcode_Height);
                if (barcodeHeight > maxBarcodeHeight)
                    barcodeHeight = maxBarcodeHeight;
            }

            // HRText Font
            int hrTextFontHeight = 0;
            // The text height is read only when text is positioned; otherwise it stays 0.
            if (textPosition != (BarcodeTextPositionEnum)(-1)) {
                hrTextFontHeight = RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_TextHeight, hrTextFontHeight);
            }
            // A zero text height forces the position back to -1, so text is shown only with a
            // non-zero height. For example, position "below" with a text height of 0 yields hidden
            // text.
            if (hrTextFontHeight == 0)
                textPosition = (BarcodeTextPositionEnum)(-1);

            // Barcode Narrow Bar
            int narrowBar = RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_NarrowBar, 2);

            // Modify Barcode

            barcode.BeginBatchSetProperties();
            // The finally block always closes the batch, even if a setter throws, so the element
            // is never left in batch mode.
            try {
                // Symbology
                barcode.BarcodeSymbology = symbology;

                // Data
                // Do this AFTER BarcodeSymbology, BarcodeDataType has been set
                barcode.Data = RibbonData_GetTextDataControlData(barcode);
                // Runs after Data is assigned. The printer check below can still override the
                // element type this step leaves behind.
                RibbonData_GetElementProperty_DynaData_Core(barcode);

                // Printer Support
                if (!barcode.IsBarcodeSupportedByPrinter(symbology)) {
                    // When the printer cannot render the symbology itself, the element becomes
                    // static and AutoDataIndex is reset to -1. This overrides whatever the
                    // dynamic-data step above set, so the order of these two steps matters.
                    barcode.ElementType = ElementTypeEnum.Static;
                    barcode.AutoDataIndex = -1;
                }

                // Text Position
                barcode.BarcodeTextPosition = textPosition;

                // Barcode Height
                barcode.BarcodeHeight = barcodeHeight;

                // Narrow Bar
                barcode.BarcodeNarrowBar = narrowBar;

                // Barcode Ratio
                barcode.BarcodeRatio = RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_Ratio, 2.5);

                // Barcode Spread Factor
                barcode.BarcodeSpreadFactor = RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_SpreadFactor, 0);

                // Barcode Check Digit
                barcode.BarcodeCheckDigit = this.ribbonCheckBox_Barcode_CheckDigit.Checked;

                // Barcode Start Stop Character
                barcode.BarcodeDisplayStartStopChar = this.ribbonCheckBox_Barcode_StartStopChar.Checked;

                // Barcode Display Check Digit
                barcode.BarcodeDisplayCheckDigit = this.ribbonCheckBox_Barcode_DisplayCheckDigit.Checked;

                // HRText Font
                if (hrTextFontHeight > 0) {
                    // The font always uses the fixed barcode text face and the chosen height as
                    // TrueType. Only the height comes from the ribbon.
                    IFont font = Host.FontManagerInstance.GetFont(BarcodeElementModel.BarcodeHRTextFontFaceName, hrTextFontHeight, FontTypeEnum.TrueType);
                    FontData fontData = new FontData();
                    fontData.Font = font;
                    fontData.Height = hrTextFontHeight;
                    // The element's font data is replaced only when it differs, so an unchanged
                    // font leaves the element untouched.
                    if (!fontData.IsSameFont(barcode.FontData)) {
                        barcode.SetFontData(fontData);
                    }
                }

                // Bearer Bars
                BarcodeBearerBarsEnum bearerBars = (BarcodeBearerBarsEnum)RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_BearerBars, 0);
                // The multiplier stays 0 unless bearer bars are on and the element is static.
                // Static status is checked after the printer-support step, so a barcode just
                // forced to static can get a multiplier, such as the fallback of 2.
                int bearerBarsMultiplier = 0;
                if (bearerBars != BarcodeBearerBarsEnum.None && barcode.IsStaticElement(true)) {
                    bearerBarsMultiplier = RibbonData_GetRibbonComboBoxSelectedValue(this.ribbonComboBox_Barcode_BearerBarsMultiplier, 2);
                }
                barcode.BarcodeBearerBars = bearerBars;
                barcode.BarcodeBearerBarsWidthMultiplier = bearerBarsMultiplier;

                // Extended properties are read inside the batch and after BarcodeSymbology was
                // set, because that method switches on the element's new symbology.
                RibbonData_GetBarcodeProperty_ExtendedProperties(barcode);
            }
            finally {
                barcode.EndBatchSetProperties();
            }
        }

        /// <summary>
        /// Shows only the extended-property group for the setting's symbology and bounds its
        /// controls. It then fills them from the element, or from defaults when the element is
        /// null. It must run before the extended properties are read back, since the reader checks
        /// Enabled state set here.
        /// </summary>
        void RibbonData_UpdateExtendedPropertiesGroup(BarcodeSetting setting, BarcodeElementModel barcode) {
            // Initialization runs before any visibility or range is set, so the changes below are
            // not overwritten afterwards.
            RibbonData_Barcode_InitializeExtendedPropertyGroups();

            BarcodeSymbologyEnum symbology = setting.Symbology;
            // Lists all six symbology groups; each one not added to the visible list below ends up
            // hidden.
            RibbonGroup[] allExtendedPropertyGroups = new RibbonGroup[] { 
                ribbonGroup_Barcode_Code128,
                ribbonGroup_Barcode_DataMatrix,
                ribbonGroup_Barcode_QRCode,
                ribbonGroup_Barcode_PDF417,
                ribbonGroup_Barcode_GS1128,
                ribbonGroup_Barcode_GS1DBExpStacked };
            List<RibbonGroup> visibleExtendedPropertyGroups = new List<RibbonGroup>();
            // A null element counts as not static.
            bool isStaticElement = barcode != null && barcode.IsStaticElement(true);

            switch (symbology) {
                case BarcodeSymbologyEnum.Code128_Auto:
                    visibleExtendedPropertyGroups.Add(this.ribbonGroup_Barcode_Code128);
                    // The scaling box is shown for static elements, when scaling is enabled in the
                    // host settings, or when the element's printer reports barcode scaling
                    // support.
                    this.ribbonNumericBox_Barcode_Code128_Scaling.Visible = isStaticElement || Host.Settings.BarcodeScaling ||
                        barcode.PrintheadData.PrinterData.Printer.IsFeatureSupported(PrinterFeatureEnum.BarcodeScaling);
                    // Bounds are truncated to two decimals. With a narrow bar of 4, min =
                    // -(int)(100/3)/100 = -0.33 and max = (int)(100/4)/100 = 0.25. With 2, min
                    // stays 0 and max is 0.5. With 1 or less, min is 0 and max stays 0.05.
                    float minScale = 0;
                    float maxScale = 0.05f;
                    if (barcode.BarcodeNarrowBar > 2)
                        minScale = -(int)(100.0f / (barcode.BarcodeNarrowBar - 1)) / 100.0f;
                    if (barcode.BarcodeNarrowBar > 1)
                        maxScale = (int)(100.0f / barcode.BarcodeNarrowBar) / 100.0f;
                    this.ribbonNumericBox_Barcode_Code128_Scaling.Minimum = (decimal)minScale;
                    this.ribbonNumericBox_Barcode_Code128_Scaling.Maximum = (decimal)maxScale;
                    // If this box is disabled, the reader ignores its checked state and writes the
                    // full A_B_C character set.
                    this.ribbonCheckBox_Barcode_Code128_SuppressCodeC.Enabled = isStaticElement ||
                        barcode.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.BarcodeSymbologyCODE128SuppressCharC);
                    break;

                case BarcodeSymbologyEnum.QRCode:
                case BarcodeSymbologyEnum.MicroQRCode:
                case BarcodeSymbologyEnum.GS1QRCode:
                    visibleExtendedPropertyGroups.Add(this.ribbonGroup_Barcode_QRCode);
                    // Encoding is disabled for GS1 QR, and the reader writes Auto encoding for
                    // that symbology whatever the combo holds.
                    this.ribbonComboBox_Barcode_QRCode_Encoding.Enabled = symbology != BarcodeSymbologyEnum.GS1QRCode;
                    // The version and error-correction lists are rebuilt for Micro QR or for full
                    // QR. This changes which Tag values the reader can pick up.
                    RibbonData_Barcode_UpdateQRCodeVersionList(symbology == BarcodeSymbologyEnum.MicroQRCode, barcode);
                    RibbonData_Barcode_UpdateQRCodeECLevelList(symbology == BarcodeSymbologyEnum.MicroQRCode);
                    break;
                case BarcodeSymbologyEnum.GS1128:
                    visibleExtendedPropertyGroups.Add(this.ribbonGroup_Barcode_GS1128);
                    break;
                // These symbologies have no extended group, so the loop below hides all six
                // groups. A symbology matching no case at all ends the same way.
                case BarcodeSymbologyEnum.MicroPdf417:
                case BarcodeSymbologyEnum.CanadaPost:
                case BarcodeSymbologyEnum.AusPost:
                case BarcodeSymbologyEnum.Code39:
                case BarcodeSymbologyEnum.Code3Of9Extended:
                case BarcodeSymbologyEnum.Code49:
                case BarcodeSymbologyEnum.Msi:
                case BarcodeSymbologyEnum.MaxiCode:
                case BarcodeSymbologyEnum.Postnet:
                case BarcodeSymbologyEnum.Itf14:
                case BarcodeSymbologyEnum.UpcE0:
                case BarcodeSymbologyEnum.UpcE1:
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.Ean128:
                case BarcodeSymbologyEnum.UPSMaxiCode:
                case BarcodeSymbologyEnum.CodaBlockF:
                case BarcodeSymbologyEnum.Code16K:
                case BarcodeSymbologyEnum.JapanesePostnet:
                case BarcodeSymbologyEnum.KoreanPostnet:
                case BarcodeSymbologyEnum.UpuFICS:
                case BarcodeSymbologyEnum.UpcEanExtension:
                case BarcodeSymbologyEnum.GS1DBExpStackedCCA:
                case BarcodeSymbologyEnum.GS1DBExpStackedCCB:
                case BarcodeSymbologyEnum.GS1DBExpStackedCCC:
                    break;
                case BarcodeSymbologyEnum.DataMatrix:
                case BarcodeSymbologyEnum.DataMatrixImgLib:
                    visibleExtendedPropertyGroups.Add(this.ribbonGroup_Barcode_DataMatrix);
                    // The Data Matrix controls are prepared from the element, which may be null on
                    // this path.
                    RibbonData_Barcode_InitializeDataMatrix(barcode);
                    break;
                case BarcodeSymbologyEnum.Pdf417:
                case BarcodeSymbologyEnum.Pdf417Img:
                case BarcodeSymbologyEnum.Pdf417ImgLib:
                case BarcodeSymbologyEnum.MicroPdf417ImgLib:
                    visibleExtendedPropertyGroups.Add(this.ribbonGroup_Barcode_PDF417);
                    // isMacroMode covers Pdf417ImgLib and MicroPdf417ImgLib; isMicro covers
                    // Pdf417Img and MicroPdf417ImgLib. Plain Pdf417 is neither, and
                    // MicroPdf417ImgLib is both.
                    bool isMacroMode = symbology == BarcodeSymbologyEnum.Pdf417ImgLib || symbology == BarcodeSymbologyEnum.MicroPdf417ImgLib;
                    bool isMicro = symbology == BarcodeSymbologyEnum.Pdf417Img || symbology == BarcodeSymbologyEnum.MicroPdf417ImgLib;
                    // The three macro controls are hidden outside macro mode, but the reader still
                    // copies their values.
                    this.ribbonNumericBox_Barcode_PDF417_SegmentCount.Visible = isMacroMode;
                    this.ribbonNumericBox_Barcode_PDF417_SegmentIndex.Visible = isMacroMode;
                    this.ribbonTextBox_Barcode_PDF417_FileID.Visible = isMacroMode;
                    this.ribbonCheckBox_Barcode_PDF417_Truncated.Enabled = !isMicro;
                    // MicroPdf417ImgLib swaps control sets: EC level, columns and rows are
                    // disabled and only the version combo is enabled. The other three PDF417
                    // symbologies use the opposite set.
                    this.ribbonComboBox_Barcode_PDF417_ECLevel.Enabled = !(symbology == BarcodeSymbologyEnum.MicroPdf417ImgLib);
                    this.ribbonNumericBox_Barcode_PDF417_Cols.Enabled = !(symbology == BarcodeSymbologyEnum.MicroPdf417ImgLib);
                    this.ribbonNumericBox_Barcode_PDF417_Rows.Enabled = !(symbology == BarcodeSymbologyEnum.MicroPdf417ImgLib);
                    this.ribbonComboBox_Barcode_PDF417_Version.Enabled = symbology == BarcodeSymbologyEnum.MicroPdf417ImgLib;
                    // For isMicro symbologies the truncated box shows checked and disabled,
                    // matching the reader, which forces PDF417Truncated to true for them.
                    this.ribbonCheckBox_Barcode_PDF417_Truncated.Checked = isMicro;
                    break;
                case BarcodeSymbologyEnum.GS1DBOmniStacked:
                case BarcodeSymbologyEnum.GS1DBLimitedStacked:
                case BarcodeSymbologyEnum.GS1DBExpStacked:
                    visibleExtendedPropertyGroups.Add(this.ribbonGroup_Barcode_GS1DBExpStacked);
                    break;
            }

            // Visibility is set by membership in the visible list, so with no match every group is
            // hidden.
            for (int i = 0; i < allExtendedPropertyGroups.Length; i++) {
                if (visibleExtendedPropertyGroups.IndexOf(allExtendedPropertyGroups[i]) >= 0)
                    allExtendedPropertyGroups[i].Visible = true;
                else
                    allExtendedPropertyGroups[i].Visible = false;
            }

            // A null element takes the defaults path; the Code 128 case above still reads from
            // the element, so only the branches that avoid it work with null.
            if (barcode != null) {
                RibbonData_SetBarcodeProperty_ExtendedProperties(barcode);
            }
            else {
                RibbonData_SetBarcodeProperty_DefaultExtendedProperties();
            }
        }

        /// <summary>
        /// Copies only the symbology-specific controls into the element. It switches on the
        /// element's current symbology, so it must run after BarcodeSymbology is assigned. Each
        /// combo falls back to a fixed default when nothing is selected.
        /// </summary>
        void RibbonData_GetBarcodeProperty_ExtendedProperties(BarcodeElementModel barcode) {
            BarcodeSymbologyEnum symbology = barcode.BarcodeSymbology;
            switch (symbology) {
                case BarcodeSymbologyEnum.DataMatrix:	// Data Matrix
                case BarcodeSymbologyEnum.DataMatrixImgLib:	// Data Matrix
                    // Combo Tags are stored on the element as strings via ToString. With no
                    // selection the encoding becomes ASCII.
                    if (this.ribbonComboBox_Barcode_DataMatrix_Encoding.SelectedItem != null)
                        barcode.DataMatrixEncodingMode = this.ribbonComboBox_Barcode_DataMatrix_Encoding.SelectedItem.Tag.ToString();
                    else
                        barcode.DataMatrixEncodingMode = DataMatrixEncoding.ASCII.ToString();

                    if (this.ribbonComboBox_Barcode_DataMatrix_Format.SelectedItem != null)
                        barcode.DataMatrixFormat = this.ribbonComboBox_Barcode_DataMatrix_Format.SelectedItem.Tag.ToString();
                    else
                        barcode.DataMatrixFormat = DataMatrixFormat.Auto.ToString();

                    barcode.DataMatrixMirror = this.ribbonCheckBox_Barcode_DataMatrix_Mirror.Checked;

                    break;
                case BarcodeSymbologyEnum.Code128_Auto:	// Code 128 Auto
                    // Suppressing code set C needs the box both enabled and checked. A checked but
                    // disabled box still yields A_B_C.
                    if (this.ribbonCheckBox_Barcode_Code128_SuppressCodeC.Enabled && this.ribbonCheckBox_Barcode_Code128_SuppressCodeC.Checked)
                        barcode.Code128CharacterSet = Code128.CharacterSetA_C;
                    else
                        barcode.Code128CharacterSet = Code128.CharacterSetA_B_C;
                    // The value is assumed to lie in the minimum and maximum set when the group
                    // was updated.
                    barcode.Scaling = (float)this.ribbonNumericBox_Barcode_Code128_Scaling.Value;
                    break;
                case BarcodeSymbologyEnum.GS1128:	// GS1-128
                    // All three GS1-128 flags are cleared first, so at most one ends up true. With
                    // no selection, or a type outside the three checked, all stay false.
                    barcode.GS1128PIATS = false;
                    barcode.GS1128ConsSmalls = false;
                    barcode.GS1128UCC128 = false;

                    if (this.ribbonComboBox_Barcode_GS1128_Format.SelectedItem != null) {
                        // The Tag is unboxed directly, so it must hold a boxed
                        // GS1128BarcodeTypeEnum or the cast throws.
                        GS1128BarcodeTypeEnum gs1128BarcodeType = (GS1128BarcodeTypeEnum)this.ribbonComboBox_Barcode_GS1128_Format.SelectedItem.Tag;
                        if (gs1128BarcodeType == GS1128BarcodeTypeEnum.PIATS)
                            barcode.GS1128PIATS = true;
                        else if (gs1128BarcodeType == GS1128BarcodeTypeEnum.ConsSmalls)
                            barcode.GS1128ConsSmalls = true;
                        else if (gs1128BarcodeType == GS1128BarcodeTypeEnum.UCC128)
                            barcode.GS1128UCC128 = true;
                    }

                    break;
                case BarcodeSymbologyEnum.GS1DBExpStackedCCA:	// GS1 Databar Stacked, CC-A
                case BarcodeSymbologyEnum.GS1DBExpStackedCCB:	// GS1 Databar Stacked, CC-B
                case BarcodeSymbologyEnum.GS1DBExpStackedCCC:	// GS1 Databar Stacked, CC-C
                    // The composite stacked symbologies only reset the three GS1-128 flags and
                    // read no controls.
                    barcode.GS1128PIATS = false;
                    barcode.GS1128ConsSmalls = false;
                    barcode.GS1128UCC128 = false;
                    break;
                case BarcodeSymbologyEnum.Pdf417:	// PDF417
                case BarcodeSymbologyEnum.Pdf417ImgLib:	// PDF417
                case BarcodeSymbologyEnum.Pdf417Img:	// PDF417 Truncated
                case BarcodeSymbologyEnum.MicroPdf417ImgLib:	// Micro PDF417
                    // The decimal values are cast to int, so any fraction is dropped.
                    barcode.PDF417Rows = (int)this.ribbonNumericBox_Barcode_PDF417_Rows.Value;
                    barcode.PDF417Columns = (int)this.ribbonNumericBox_Barcode_PDF417_Cols.Value;
                    // Pdf417Img and MicroPdf417ImgLib always created truncated barcodes
                    if (symbology == BarcodeSymbologyEnum.Pdf417Img || symbology == BarcodeSymbologyEnum.MicroPdf417ImgLib)
                        barcode.PDF417Truncated = true;
                    else
                        barcode.PDF417Truncated = this.ribbonCheckBox_Barcode_PDF417_Truncated.Checked;

                    if (this.ribbonComboBox_Barcode_PDF417_Encoding.SelectedItem != null)
                        barcode.PDF417CompactionType = this.ribbonComboBox_Barcode_PDF417_Encoding.SelectedItem.Tag.ToString();
                    else
                        barcode.PDF417CompactionType = Pdf417CompactionType.Auto.ToString();

                    // Without a selection the EC level falls back to Level0. The Tag must unbox to
                    // int.
                    if (this.ribbonComboBox_Barcode_PDF417_ECLevel.SelectedItem != null)
                        barcode.PDF417ECLevel = (int)this.ribbonComboBox_Barcode_PDF417_ECLevel.SelectedItem.Tag;
                    else
                        barcode.PDF417ECLevel = (int)Pdf417ErrorCorrection.Level0;

                    // The version is written for every PDF417 variant, not only Micro PDF417,
                    // defaulting to V01x11.
                    if (this.ribbonComboBox_Barcode_PDF417_Version.SelectedItem != null)
                        barcode.PDF417Version = this.ribbonComboBox_Barcode_PDF417_Version.SelectedItem.Tag.ToString();
                    else
                        barcode.PDF417Version = MicroPdf417Version.V01x11.ToString();

                    // Macro mode
                    barcode.PDF417FileID = this.ribbonTextBox_Barcode_PDF417_FileID.Text.Trim();
                    // The segment count and index are copied even when their boxes are hidden
                    // outside macro mode.
                    barcode.PDF417SegmentCount = (int)this.ribbonNumericBox_Barcode_PDF417_SegmentCount.Value;
                    barcode.PDF417SegmentIndex = (int)this.ribbonNumericBox_Barcode_PDF417_SegmentIndex.Value;
                    break;
                case BarcodeSymbologyEnum.QRCode:
                case BarcodeSymbologyEnum.MicroQRCode:
                case BarcodeSymbologyEnum.GS1QRCode:
                    // With a selection, only the property for the current kind is written: Micro
                    // QR or full QR. With none, both are reset to Auto.
                    if (this.ribbonComboBox_Barcode_QRCode_Version.SelectedItem != null) {
                        if (symbology == BarcodeSymbologyEnum.MicroQRCode)
                            barcode.MicroQRCodeVersion = this.ribbonComboBox_Barcode_QRCode_Version.SelectedItem.Tag.ToString();
                        else
                            barcode.QRCodeVersion = this.ribbonComboBox_Barcode_QRCode_Version.SelectedItem.Tag.ToString();
                    }
                    else {
                        barcode.QRCodeVersion = QRCodeVersion.Auto.ToString();
                        barcode.MicroQRCodeVersion = MicroQRCodeVersion.Auto.ToString();
                    }

                    // GS1 QR always gets Auto encoding, regardless of the combo.
                    if (symbology != BarcodeSymbologyEnum.GS1QRCode && this.ribbonComboBox_Barcode_QRCode_Encoding.SelectedItem != null)
                        barcode.QRCodeEncodingMode = this.ribbonComboBox_Barcode_QRCode_Encoding.SelectedItem.Tag.ToString();
                    else
                        barcode.QRCodeEncodingMode = QRCodeEncoding.Auto.ToString();

                    // The error-correction level defaults to M when nothing is selected.
                    if (this.ribbonComboBox_Barcode_QRCode_ECLevel.SelectedItem != null)
                        barcode.QRCodeECLevel = this.ribbonComboBox_Barcode_QRCode_ECLevel.SelectedItem.Tag.ToString();
                    else
                        barcode.QRCodeECLevel = QRCodeErrorCorrectionLevel.M.ToString();

                    break;
                // These symbologies have no extended properties, so the element is left unchanged.
                case BarcodeSymbologyEnum.Code11:	// Code 11
                case BarcodeSymbologyEnum.Code39:	// Code 39
                case BarcodeSymbologyEnum.Code3Of9Extended:	// Code 3 of 9 Extended
                case BarcodeSymbologyEnum.Code49:	// Code 49
                case BarcodeSymbologyEnum.Msi:	// Msi
                case BarcodeSymbologyEnum.MaxiCode:	// MaxiCode
                case BarcodeSymbologyEnum.Postnet:	// Postnet
                case BarcodeSymbologyEnum.Itf14:	// Itf-14
                case BarcodeSymbologyEnum.UpcE0:	// UPC-E0
                case BarcodeSymbologyEnum.UpcE1:	// UPC-E1
                case BarcodeSymbologyEnum.UpcA:	// UPC
                case BarcodeSymbologyEnum.Ean128:	// EAN-128
                case BarcodeSymbologyEnum.UPSMaxiCode:	// UPS MaxiCode
                case BarcodeSymbologyEnum.CodaBlockF:
                case BarcodeSymbologyEnum.Code16K:
                case BarcodeSymbologyEnum.JapanesePostnet:	// Japanese Postnet
                case BarcodeSymbologyEnum.KoreanPostnet:	// Korean Postnet
                case BarcodeSymbologyEnum.UpuFICS:	// UPU FICS Postal
                case BarcodeSymbologyEnum.UpcEanExtension:	// UPC/EAN extension (12-18 digits)
                    // no changes to be done for these ones
                    break;
                // Segments per row falls back to 4. A selected Tag must unbox to int.
                case BarcodeSymbologyEnum.GS1DBOmniStacked:
                case BarcodeSymbologyEnum.GS1DBLimitedStacked:
                case BarcodeSymbologyEnum.GS1DBExpStacked:
                    if (this.ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.SelectedItem != null)
                        barcode.GS1DBExpStackedSegPerRow = (int)this.ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.SelectedItem.Tag;
                    else
                        barcode.GS1DBExpStackedSegPerRow = 4;
                    break;
            }

        }
        #endregion
    }
}

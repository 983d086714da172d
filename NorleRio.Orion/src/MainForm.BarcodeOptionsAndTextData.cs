/*
 * Fills and syncs the MainForm ribbon controls for barcode options and for text data. The
 * Initialize and Update methods build the option combo boxes from barcode library enums, printer
 * data and fixed lists. Each item's Tag holds an enum name, a number or a format string. The Set
 * methods then show a barcode element's settings, or the defaults, by picking items by Tag, but
 * only in option groups that are currently visible. RibbonData_GetTextProperty goes the other way:
 * it writes the ribbon's text, justification and height options back into a text element inside
 * one undo batch. A pair of static helpers converts text between element data and the multi-line
 * ribbon text box.
 */
#region Using Directives

using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Communication;

using NorleRio.Orion.Model;
using static NorleRio.Orion.Model.Host;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.IO.Compression;

using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text;

using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UIRESTApiServer;
using NorleRio.Orion.UIOperatorTablet;

#endregion

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {

        #region > menu_Barcode_Click <

        /// <summary>
        /// Copies a barcode element's extended settings into the ribbon, one symbology group at a
        /// time. Hidden groups are skipped, so their controls keep whatever they showed before.
        /// Combo selections are found by Tag, so the lists must already hold an item whose Tag
        /// matches the model value.
        /// </summary>
        private void RibbonData_SetBarcodeProperty_ExtendedProperties(BarcodeElementModel barcode)
        {
            if (ribbonGroup_Barcode_DataMatrix.Visible)
            {
                ribbonComboBox_Barcode_DataMatrix_Encoding.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_DataMatrix_Encoding, barcode.DataMatrixEncodingMode);
                ribbonComboBox_Barcode_DataMatrix_Format.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_DataMatrix_Format, barcode.DataMatrixFormat);

                // The mirror option is shown only when the element's printer supports it. It is
                // ticked only when both support and the model flag are true, so a model value of
                // true on a printer without support shows as unticked.
                var supportMirror = barcode.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.AllowMirrorDataMatrix);
                ribbonCheckBox_Barcode_DataMatrix_Mirror.Visible = supportMirror;
                ribbonCheckBox_Barcode_DataMatrix_Mirror.Checked = supportMirror && barcode.DataMatrixMirror;
            }

            // Code128 values are loaded only when the group is visible and the checkbox is
            // enabled. In every other case the checkbox is cleared and the scaling box is left as
            // it was.
            if (ribbonGroup_Barcode_Code128.Visible && ribbonCheckBox_Barcode_Code128_SuppressCodeC.Enabled)
            {
                if (barcode.Code128CharacterSet == Neodynamic.WinControls.BarcodeProfessional.Code128.SuppressCodeC)
                    ribbonCheckBox_Barcode_Code128_SuppressCodeC.Checked = true;
                else
                    ribbonCheckBox_Barcode_Code128_SuppressCodeC.Checked = false;

                ribbonNumericBox_Barcode_Code128_Scaling.Value = (decimal)barcode.Scaling;
            }
            else
                ribbonCheckBox_Barcode_Code128_SuppressCodeC.Checked = false;

            if (ribbonGroup_Barcode_GS1128.Visible)
            {
                // The model keeps separate booleans, and the first true one in the order PIATS,
                // ConsSmalls, UCC128 wins. For example, ConsSmalls and UCC128 both true selects
                // ConsSmalls. With all of them false, Standard is selected.
                GS1128BarcodeTypeEnum bt = GS1128BarcodeTypeEnum.Standard;
                if (barcode.GS1128PIATS)
                    bt = GS1128BarcodeTypeEnum.PIATS;
                else if (barcode.GS1128ConsSmalls)
                    bt = GS1128BarcodeTypeEnum.ConsSmalls;
                else if (barcode.GS1128UCC128)
                    bt = GS1128BarcodeTypeEnum.UCC128;
                else
                    bt = GS1128BarcodeTypeEnum.Standard;

                ribbonComboBox_Barcode_GS1128_Format.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_GS1128_Format, bt);
            }

            if (ribbonGroup_Barcode_PDF417.Visible)
            {
                // Columns of zero or less show as 3. Rows are shown only when they lie in 3..90
                // inclusive, otherwise as 0. So rows 2 shows 0 and rows 90 shows 90.
                ribbonNumericBox_Barcode_PDF417_Cols.Value = barcode.PDF417Columns > 0 ? barcode.PDF417Columns : 3;
                ribbonNumericBox_Barcode_PDF417_Rows.Value = barcode.PDF417Rows >= 3 && barcode.PDF417Rows <= 90 ? barcode.PDF417Rows : 0;

                // Both Micro PDF417 symbologies always show Truncated as ticked, whatever
                // PDF417Truncated holds.
                if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroPDF417 || barcode.BarcodeSymbology == BarcodeSymbologyEnum.GS1DBMicroPDF417)
                    ribbonCheckBox_Barcode_PDF417_Truncated.Checked = true;
                else
                    ribbonCheckBox_Barcode_PDF417_Truncated.Checked = barcode.PDF417Truncated;

                ribbonComboBox_Barcode_PDF417_Encoding.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_PDF417_Encoding, barcode.PDF417CompactionType);
                ribbonComboBox_Barcode_PDF417_ECLevel.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_PDF417_ECLevel, barcode.PDF417ECLevel);

                // The version list is only loaded for the GS1 DataBar Micro PDF417 symbology.
                // Other symbologies keep the previous version selection.
                if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.GS1DBMicroPDF417)
                {
                    ribbonComboBox_Barcode_PDF417_Version.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_PDF417_Version, barcode.PDF417Version);
                }
                // File ID and segment settings are only loaded for the two GS1 DataBar PDF417
                // variants.
                if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.GS1DBPDF417 || barcode.BarcodeSymbology == BarcodeSymbologyEnum.GS1DBMicroPDF417)
                {
                    ribbonTextBox_Barcode_PDF417_FileID.Text = barcode.PDF417FileID;
                    SafeSetRibbonNumericBoxValue(ribbonNumericBox_Barcode_PDF417_SegmentCount, barcode.PDF417SegmentCount);
                    // The index maximum is derived from the count just set, before the index is
                    // written, so the index is set against the new count's bound. For example, a
                    // count of 100 allows an index of 0..99.
                    ribbonNumericBox_Barcode_PDF417_SegmentIndex.Maximum = ribbonNumericBox_Barcode_PDF417_SegmentCount.Value - 1;

                    SafeSetRibbonNumericBoxValue(ribbonNumericBox_Barcode_PDF417_SegmentIndex, barcode.PDF417SegmentIndex);
                }
            }

            if (ribbonGroup_Barcode_QRCode.Visible)
            {
                var encodingMode = barcode.QRCodeEncodingMode;

                // For UCCEAN128CCA the encoding shown is always the GS1 QR encoding name, whatever
                // the model's QR encoding mode holds.
                if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.UCCEAN128CCA)
                    encodingMode = Neodynamic.WinControls.BarcodeProfessional.QRCodeEncoding.GS1.ToString();

                ribbonComboBox_Barcode_QRCode_Encoding.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_QRCode_Encoding, encodingMode);
                ribbonComboBox_Barcode_QRCode_ECLevel.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_QRCode_ECLevel, barcode.QRCodeECLevel);

                // Micro QR and standard QR keep their version in different model properties, and
                // both are looked up in the same version combo box. That box must already hold the
                // matching list, which RibbonData_Barcode_UpdateQRCodeVersionList builds.
                if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.MicroQRCode)
                    ribbonComboBox_Barcode_QRCode_Version.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_QRCode_Version, barcode.MicroQRCodeVersion);
                else
                    ribbonComboBox_Barcode_QRCode_Version.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_QRCode_Version, barcode.QRCodeVersion);
            }

            if (ribbonGroup_Barcode_GS1DBExpStacked.Visible)
            {
                ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.SelectedItem = RibbonData_GetRibbonComboBoxItemByTag(ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow, barcode.GS1DBExpStackedSegPerRow);
            }
        }

        /// <summary>
        /// Puts the visible barcode option groups back to their first entries or fixed values. The
        /// DataMatrix mirror and Code128 controls are left untouched here.
        /// </summary>
        private void RibbonData_SetBarcodeProperty_DefaultExtendedProperties()
        {
            if (ribbonGroup_Barcode_DataMatrix.Visible)
            {
                ribbonComboBox_Barcode_DataMatrix_Encoding.SelectedIndex = 0;
                ribbonComboBox_Barcode_DataMatrix_Format.SelectedIndex = 0;
            }

            if (ribbonGroup_Barcode_GS1128.Visible)
            {
                ribbonComboBox_Barcode_GS1128_Format.SelectedIndex = 0;
            }

            if (ribbonGroup_Barcode_PDF417.Visible)
            {
                ribbonNumericBox_Barcode_PDF417_Cols.Value = 3;
                ribbonNumericBox_Barcode_PDF417_Rows.Value = 0;

                ribbonComboBox_Barcode_PDF417_Encoding.SelectedIndex = 0;
                ribbonComboBox_Barcode_PDF417_ECLevel.SelectedIndex = 0;
                // Micro PDF417 version is reset even when the current symbology does not use it.
                ribbonComboBox_Barcode_PDF417_Version.SelectedIndex = 0;

                // Defaults are file ID "000" and a segment count of 100, which gives an index
                // range of 0..99 with the index at 0. The maximum is set before the index, as in
                // the Set method.
                ribbonTextBox_Barcode_PDF417_FileID.Text = "000";
                ribbonNumericBox_Barcode_PDF417_SegmentCount.Value = 100;
                ribbonNumericBox_Barcode_PDF417_SegmentIndex.Maximum = ribbonNumericBox_Barcode_PDF417_SegmentCount.Value - 1;
                ribbonNumericBox_Barcode_PDF417_SegmentIndex.Value = 0;
            }

            if (ribbonGroup_Barcode_QRCode.Visible)
            {
                ribbonComboBox_Barcode_QRCode_ECLevel.SelectedIndex = 0;
                ribbonComboBox_Barcode_QRCode_Encoding.SelectedIndex = 0;
                ribbonComboBox_Barcode_QRCode_Version.SelectedIndex = 0;
            }

            if (ribbonGroup_Barcode_GS1DBExpStacked.Visible)
            {
                // Index 1 selects the second segments-per-row item, which is 4 in the 2..20 list
                // built by RibbonData_Barcode_InitializeGS1DBExpStacked.
                ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.SelectedIndex = 1;
            }
        }

        #endregion

        #region >> Barcode data cotrols <<

        /// <summary>
        /// Builds the combo lists that do not depend on an element. The empty QR encoding list is
        /// used as the sign that nothing has been built yet, so the group runs once. The QR version
        /// list is built here with no barcode, which turns its size filter off. DataMatrix is not
        /// built here because its formats need a barcode's printer.
        /// </summary>
        private void RibbonData_Barcode_InitializeExtendedPropertyGroups()
        {
            if (ribbonComboBox_Barcode_QRCode_Encoding.Items.Count == 0)
            {
                RibbonData_Barcode_InitializeGS1128(false);
                RibbonData_Barcode_InitializeQRCode();
                RibbonData_Barcode_UpdateQRCodeVersionList(false, null);
                RibbonData_Barcode_UpdateQRCodeECLevelList(false);
                RibbonData_Barcode_InitializePDF417();
                RibbonData_Barcode_InitializeGS1DBExpStacked();
            }
        }

        /// <summary>
        /// Builds the GS1-128 format list. The enum array and the resource key array are paired by
        /// index, so both must keep the same length and order. Passing true clears the list first,
        /// for example to reload the texts. Otherwise an existing list is kept.
        /// </summary>
        private void RibbonData_Barcode_InitializeGS1128(bool reloadList)
        {
            if (reloadList)
                ribbonComboBox_Barcode_GS1128_Format.Items.Clear();

            if (ribbonComboBox_Barcode_GS1128_Format.Items.Count == 0)
            {
                GS1128BarcodeTypeEnum[] bts = new GS1128BarcodeTypeEnum[] { GS1128BarcodeTypeEnum.Standard, GS1128BarcodeTypeEnum.PIATS, GS1128BarcodeTypeEnum.ConsSmalls, GS1128BarcodeTypeEnum.UCC128 };
                string[] res = new string[] { "ORION_BARCODE_GS1128_STANDARD", "ORION_BARCODE_GS1128_PIATS", "ORION_BARCODE_GS1128_CONSSMALLS", "ORION_BARCODE_GS1128_UCC128" };

                for (int i = 0; i < bts.Length; i++)
                {
                    // The caption comes from the resource string, while the Tag holds the enum
                    // value itself. The Set method looks items up by that enum value.
                    var itemBtn = new RibbonButton(ThisUtils.GetResourceString(res[i]));
                    itemBtn.Tag = bts[i];
                    ribbonComboBox_Barcode_GS1128_Format.Items.Add(itemBtn);
                }

                ribbonComboBox_Barcode_GS1128_Format.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The encoding list is built once, from every value of the library's DataMatrix encoding
        /// enum, with the names as Tags. The format list depends on the element's printer and
        /// static state, and is regenerated on each call.
        /// </summary>
        private void RibbonData_Barcode_InitializeDataMatrix(BarcodeElementModel barcode)
        {
            Array arr = null;
            if (ribbonComboBox_Barcode_DataMatrix_Encoding.Items.Count == 0)
            {
                arr = Enum.GetValues(typeof(Neodynamic.WinControls.BarcodeProfessional.DataMatrixEncoding));

                foreach (Neodynamic.WinControls.BarcodeProfessional.DataMatrixEncoding item in arr)
                {
                    RibbonButton newButton = new RibbonButton(item.ToString());
                    newButton.Tag = item.ToString();
                    ribbonComboBox_Barcode_DataMatrix_Encoding.Items.Add(newButton);
                }

                ribbonComboBox_Barcode_DataMatrix_Encoding.SelectedIndex = 0;
            }

            bool isStaticElement = barcode != null && barcode.IsStaticElement(false);
            string[] allSupportedFormats = DataMatrixHelper.GenerateDataMatrixFormatList(isStaticElement, barcode.PrintheadData.PrinterData.Printer);
            // The format list is replaced only when its item count differs from the generated
            // list's length. When it is replaced, the selection goes back to the first format.
            if (ribbonComboBox_Barcode_DataMatrix_Format.Items.Count != allSupportedFormats.Length)
            {
                ribbonComboBox_Barcode_DataMatrix_Format.Items.Clear();
                foreach (string fm in allSupportedFormats)
                {
                    RibbonButton newButton = new RibbonButton(fm);
                    newButton.Tag = fm;
                    ribbonComboBox_Barcode_DataMatrix_Format.Items.Add(newButton);
                }
                ribbonComboBox_Barcode_DataMatrix_Format.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds the QR or Micro QR version list from the matching library enum, with the
        /// element's print height used as a size limit. Tags are the version names, so the Set
        /// method can find items by the model's version string.
        /// </summary>
        private void RibbonData_Barcode_UpdateQRCodeVersionList(bool microQRCode, BarcodeElementModel barcode)
        {
            // maxModule is the number of modules that fit in the printhead height: jets divided by
            // narrow bar width, using integer division. For example, 128 jets and a narrow bar of
            // 4 give 32. With no barcode it stays 0, and every size test below is skipped.
            int maxModule = 0;
            if (barcode != null)
                maxModule = barcode.PrintheadData.Jets / barcode.BarcodeNarrowBar;

            Array arr = Enum.GetValues(microQRCode ? typeof(Neodynamic.WinControls.BarcodeProfessional.MicroQRCodeVersion) : typeof(Neodynamic.WinControls.BarcodeProfessional.QRCodeVersion));
            var numList = Enumerable.ToList(arr.Cast<int>());
            // The loop runs backwards and stops before index 0, so the first enum entry (Auto,
            // shown as value 0 in the captions below) is never tested.
            for (int i = numList.Count - 1; i > 0; i--)
            {
                if (microQRCode)
                {
                    // 9 + 2v is the side length, in modules, of Micro QR version v. For example,
                    // version 4 is 17 modules.
                    if (((9 + numList[i] * 2) > maxModule) && maxModule > 0)
                    {
                        numList.Remove(i);
                    }
                }
                else
                {
                    // 17 + 4v is the side length, in modules, of QR version v. For example,
                    // version 4 is 33 modules, which is larger than a maxModule of 32.
                    if (((17 + numList[i] * 4) > maxModule) && maxModule > 0)
                    {
                        numList.Remove(i);
                    }
                }
            }

            // If the count has not changed, the existing items and the current selection are kept
            // and nothing is rebuilt.
            if (ribbonComboBox_Barcode_QRCode_Version.Items.Count == numList.Count)
                return;

            ribbonComboBox_Barcode_QRCode_Version.Items.Clear();

            string s = null;
            foreach (var item in numList)
            {
                if (microQRCode)
                {
                    if (item == 0)
                        s = Neodynamic.WinControls.BarcodeProfessional.MicroQRCodeVersion.Auto.ToString();
                    else
                    {
                        // The caption shows the version number and the symbol size. For example,
                        // Micro QR version 3 reads "3 - 15X15".
                        s = string.Format("{0} - {1}", item.ToString(), string.Format("{0}X{0}", 9 + item * 2));
                    }
                }
                else
                {
                    if (item == 0)
                        s = Neodynamic.WinControls.BarcodeProfessional.QRCodeVersion.Auto.ToString();
                    else
                    {
                        // For example, QR version 2 reads "2 - 25X25".
                        s = string.Format("{0} - {1}", item.ToString(), string.Format("{0}X{0}", 17 + item * 4));
                    }
                }
                RibbonButton newButton = new RibbonButton(s);
                if (microQRCode)
                    newButton.Tag = ((Neodynamic.WinControls.BarcodeProfessional.MicroQRCodeVersion)item).ToString();
                else
                    newButton.Tag = ((Neodynamic.WinControls.BarcodeProfessional.QRCodeVersion)item).ToString();
                ribbonComboBox_Barcode_QRCode_Version.Items.Add(newButton);
            }
            ribbonComboBox_Barcode_QRCode_Version.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the QR error correction list on every call and resets the selection to the
        /// first level. Level H is left out of the Micro QR list.
        /// </summary>
        private void RibbonData_Barcode_UpdateQRCodeECLevelList(bool microQRCode)
        {
            ribbonComboBox_Barcode_QRCode_ECLevel.Items.Clear();

            Array arr = Enum.GetValues(typeof(Neodynamic.WinControls.BarcodeProfessional.QRCodeErrorCorrectionLevel));

            foreach (Neodynamic.WinControls.BarcodeProfessional.QRCodeErrorCorrectionLevel item in arr)
            {
                if (item == Neodynamic.WinControls.BarcodeProfessional.QRCodeErrorCorrectionLevel.H && microQRCode)
                    continue;

                RibbonButton newButton = new RibbonButton(item.ToString());
                newButton.Tag = item.ToString();
                ribbonComboBox_Barcode_QRCode_ECLevel.Items.Add(newButton);
            }

            ribbonComboBox_Barcode_QRCode_ECLevel.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the QR encoding list once, from every value of the library enum. The Tags are the
        /// enum names.
        /// </summary>
        private void RibbonData_Barcode_InitializeQRCode()
        {
            Array arr = null;

            if (ribbonComboBox_Barcode_QRCode_Encoding.Items.Count == 0)
            {
                arr = Enum.GetValues(typeof(Neodynamic.WinControls.BarcodeProfessional.QRCodeEncoding));

                foreach (Neodynamic.WinControls.BarcodeProfessional.QRCodeEncoding item in arr)
                {
                    RibbonButton newButton = new RibbonButton(item.ToString());
                    newButton.Tag = item.ToString();
                    ribbonComboBox_Barcode_QRCode_Encoding.Items.Add(newButton);
                }

                ribbonComboBox_Barcode_QRCode_Encoding.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds the three PDF417 lists, and each list is built only if it is empty. Compaction
        /// type and Micro PDF417 version items are tagged with enum names.
        /// </summary>
        private void RibbonData_Barcode_InitializePDF417()
        {
            Array arr = null;

            if (ribbonComboBox_Barcode_PDF417_Encoding.Items.Count == 0)
            {
                arr = Enum.GetValues(typeof(Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType));

                foreach (Neodynamic.WinControls.BarcodeProfessional.Pdf417CompactionType item in arr)
                {
                    RibbonButton newButton = new RibbonButton(item.ToString());
                    newButton.Tag = item.ToString();
                    ribbonComboBox_Barcode_PDF417_Encoding.Items.Add(newButton);
                }

                ribbonComboBox_Barcode_PDF417_Encoding.SelectedIndex = 0;
            }

            if (ribbonComboBox_Barcode_PDF417_ECLevel.Items.Count == 0)
            {
                arr = Enum.GetValues(typeof(Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection));

                foreach (Neodynamic.WinControls.BarcodeProfessional.Pdf417ErrorCorrection item in arr)
                {
                    RibbonButton newButton = new RibbonButton(item.ToString());
                    // Error correction items are tagged with the level's int value instead of its
                    // name. Lookups in this list therefore use the numeric level.
                    newButton.Tag = (int)item;
                    ribbonComboBox_Barcode_PDF417_ECLevel.Items.Add(newButton);
                }

                ribbonComboBox_Barcode_PDF417_ECLevel.SelectedIndex = 0;
            }

            if (ribbonComboBox_Barcode_PDF417_Version.Items.Count == 0)
            {
                arr = Enum.GetValues(typeof(Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version));

                foreach (Neodynamic.WinControls.BarcodeProfessional.MicroPdf417Version item in arr)
                {
                    RibbonButton newButton = new RibbonButton(item.ToString());
                    newButton.Tag = item.ToString();
                    ribbonComboBox_Barcode_PDF417_Version.Items.Add(newButton);
                }

                ribbonComboBox_Barcode_PDF417_Version.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Adds the even segment counts 2 through 20, which is ten items, each tagged with its int
        /// value. This method has no emptiness check of its own; it is reached through the guarded
        /// initializer.
        /// </summary>
        private void RibbonData_Barcode_InitializeGS1DBExpStacked()
        {
            for (int i = 2; i <= 20; i += 2)
            {
                RibbonButton itemBtn = new RibbonButton(i.ToString());
                itemBtn.Tag = i;
                ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.Items.Add(itemBtn);
            }

            // Index 1 selects 4 segments per row, matching the default in
            // RibbonData_SetBarcodeProperty_DefaultExtendedProperties.
            ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.SelectedIndex = 1;
        }

        #endregion

        #region > menu_Text_Click <

        /// <summary>
        /// Writes the ribbon's text settings back into a text element. A null element does nothing.
        /// All changes are grouped into one undo record and one batch of property sets. The finally
        /// block closes both batches even if a step throws, so the undo manager and the element are
        /// not left in the middle of a batch.
        /// </summary>
        private void RibbonData_GetTextProperty(TextElementModel text)
        {
            if (text != null)
            {
                MessageEditorForm messageEditor = GetCurrentMessageEditor();

                messageEditor.UndoManager.BeginBatchRecord(ActionTypeEnum.Update, text);
                text.BeginBatchSetProperties();
                try
                {
                    // The text is read from the ribbon text box first, because the multi-line test
                    // below needs it.
                    string textData = RibbonData_GetTextDataControlData(text);

                    ElementAlignmentEnum align = ElementAlignmentEnum.TopLeft;
                    bool isMultiLine = IsMultiLineElementType(text);

                    // For paragraph text, the height and font-size options are copied first. The
                    // alignment then combines the pressed justification button with a vertical
                    // part.
                    if (text is ParaTextElementModel)
                    {
                        ParaTextElementModel paraText = text as ParaTextElementModel;
                        var oldAllowSetHeight = paraText.AllowSetHeight;
                        paraText.AllowSetHeight = ribbonCheckBox_Text_AllowSetHeight.Checked;
                        paraText.AutoFontHeight = ribbonCheckBox_Text_AutoFontSize.Checked;
                        paraText.MaxFontHeight = (int)ribbonNumericBox_Text_MaxFontSize.Value;

                        // Horizontal alignment comes from the pressed justification button. The
                        // vertical part is only added when the height can be set. With no
                        // justification pressed, alignment stays TopLeft.
                        if (ribbonToggleButton_Text_LeftJustified.Pressed)
                        {
                            align = ElementAlignmentEnum.TopLeft;
                            if (ribbonCheckBox_Text_AllowSetHeight.Checked)
                            {
                                if (ribbonToggleButton_Text_AlignMiddle.Pressed)
                                    align = ElementAlignmentEnum.MiddleLeft;
                                else if (ribbonToggleButton_Text_AlignBottom.Pressed)
                                    align = ElementAlignmentEnum.BottomLeft;
                            }
                        }
                        else if (ribbonToggleButton_Text_CenterJustified.Pressed)
                        {
                            align = ElementAlignmentEnum.TopCenter;
                            if (ribbonCheckBox_Text_AllowSetHeight.Checked)
                            {
                                if (ribbonToggleButton_Text_AlignMiddle.Pressed)
                                    align = ElementAlignmentEnum.MiddleCenter;
                                else if (ribbonToggleButton_Text_AlignBottom.Pressed)
                                    align = ElementAlignmentEnum.BottomCenter;
                            }
                        }
                        else if (ribbonToggleButton_Text_RightJustified.Pressed)
                        {
                            align = ElementAlignmentEnum.TopRight;
                            if (ribbonCheckBox_Text_AllowSetHeight.Checked)
                            {
                                if (ribbonToggleButton_Text_AlignMiddle.Pressed)
                                    align = ElementAlignmentEnum.MiddleRight;
                                else if (ribbonToggleButton_Text_AlignBottom.Pressed)
                                    align = ElementAlignmentEnum.BottomRight;
                            }
                        }
                        else if (ribbonToggleButton_Text_Justify.Pressed)
                        {
                            align = ElementAlignmentEnum.TopJustify;
                            if (ribbonCheckBox_Text_AllowSetHeight.Checked)
                            {
                                if (ribbonToggleButton_Text_AlignMiddle.Pressed)
                                    align = ElementAlignmentEnum.MiddleJustify;
                                else if (ribbonToggleButton_Text_AlignBottom.Pressed)
                                    align = ElementAlignmentEnum.BottomJustify;
                            }
                        }

                        // When AllowSetHeight goes from on to off, the element's display is
                        // refreshed so its size follows the change. Turning it on triggers nothing
                        // here.
                        if (oldAllowSetHeight && !paraText.AllowSetHeight)
                        {
                            text.UpdateDisplayToRememberSizeChange();
                        }
                    }
                    else if (isMultiLine || text.PrintheadData.IsMultilineText(textData))
                    {
                        align = ElementAlignmentEnum.TopLeft;
                        if (ribbonToggleButton_Text_CenterJustified.Pressed)
                            align = ElementAlignmentEnum.TopCenter;
                        else if (ribbonToggleButton_Text_RightJustified.Pressed)
                            align = ElementAlignmentEnum.TopRight;
                        else if (ribbonToggleButton_Text_Justify.Pressed)
                            align = ElementAlignmentEnum.TopJustify;
                    }

                    // The shared element properties are applied before Data and Alignment. The
                    // element's text and alignment are set last, still inside the batch.
                    RibbonData_GetTextElementProperty(text);

                    text.Data = textData;
                    text.Alignment = align;
                }
                finally
                {
                    text.EndBatchSetProperties();
                    messageEditor.UndoManager.EndBatchRecord();
                }
            }
        }

        #endregion

        #region > Common methods for text data control <<

        /// <summary>
        /// Shows an element's data in the ribbon text box. Only text elements that are not barcodes
        /// pass a font, so only they get character mapping and the font's right-to-left flag. When
        /// the text actually changes, it records the new text as the last user input, sets the
        /// reading direction and moves the caret to the end.
        /// </summary>
        private void RibbonData_SetTextDataControlData(string data, ElementModel element)
        {
            IFont fontObj = null;
            if (element is TextElementModel && !(element is BarcodeElementModel))
            {
                fontObj = (element as TextElementModel).FontData.Font;
            }

            var oldData = SetTextBoxText(ribbonTextBox_Data_Text.TextBox, data, fontObj);

            if (oldData != ribbonTextBox_Data_Text.Text)
            {
                _lastUserInputTextData = ribbonTextBox_Data_Text.Text;

                // && binds tighter than ||, so the box becomes right-to-left when the font is
                // right-to-left or when the text itself is detected as right-to-left.
                if (fontObj != null && fontObj.IsRightToLeft || TextBitmapGenerator.IsRightToLeftText(ribbonTextBox_Data_Text.Text))
                {
                    ribbonTextBox_Data_Text.TextBox.RightToLeft = RightToLeft.Yes;
                }
                else
                {
                    ribbonTextBox_Data_Text.TextBox.RightToLeft = RightToLeft.No;
                }

                ribbonTextBox_Data_Text.TextBox.SelectionStart = ribbonTextBox_Data_Text.TextBox.Text.Length;
                ribbonTextBox_Data_Text.TextBox.SelectionLength = 0;
            }
        }

        /// <summary>
        /// Reads the ribbon text box back as element data, using the same font choice as
        /// RibbonData_SetTextDataControlData so the character mapping is undone in the same way.
        /// </summary>
        private string RibbonData_GetTextDataControlData(ElementModel element)
        {
            IFont fontObj = null;
            if (element is TextElementModel && !(element is BarcodeElementModel))
            {
                fontObj = (element as TextElementModel).FontData.Font;
            }
            return GetTextBoxText(ribbonTextBox_Data_Text.TextBox, fontObj);
        }

        /// <summary>
        /// Turns text box content into element data. It removes every \r, so Windows line breaks
        /// become \n. It replaces the barcode new-line flag setting with \n, then applies the
        /// font's mapped-character conversion when the font has a mapper id.
        /// </summary>
        private static string GetTextBoxText(TextBox textBox, IFont font)
        {
            string text = textBox.Text.Replace("\r", string.Empty);
            text = text.Replace(Settings.BarcodeNewLineFlag, "\n");

            if (font != null && !string.IsNullOrEmpty(font.FontCharMapperId))
            {
                text = FontCharMapperSetting.UpdateTextWithMappedChars(font.FontCharMapperId, text);
            }

            return text;
        }

        /// <summary>
        /// Puts element data into the text box and returns the previous text so callers can detect
        /// a change. Line breaks are normalized to \r\n. For example, "A\nB" and "A\r\nB" both
        /// become "A\r\nB".
        /// </summary>
        private static string SetTextBoxText(TextBox textBox, string text, IFont font)
        {
            var oldText = textBox.Text;
            StringBuilder stringBuilder = new StringBuilder(text);
            stringBuilder.Replace("\r", string.Empty).Replace("\n", "\r\n");

            var maxLength = textBox.MaxLength;
            // Truncation happens after the \r\n expansion and before character mapping, so each
            // line break counts as two characters. For example, "ABCD" with a MaxLength of 3
            // becomes "ABC". A MaxLength of zero or less applies no limit.
            if (maxLength > 0 && stringBuilder.Length > maxLength)
                stringBuilder.Remove(maxLength, stringBuilder.Length - maxLength);

            string textboxContent = stringBuilder.ToString();

            if (font != null && !string.IsNullOrEmpty(font.FontCharMapperId))
            {
                textboxContent = FontCharMapperSetting.UpdateTextWithMappingChars(font.FontCharMapperId, textboxContent);
            }

            // Text is assigned only when it differs, so an unchanged value leaves the box, and its
            // caret, as they are.
            if (textBox.Text != textboxContent)
            {
                textBox.Text = textboxContent;
            }

            return oldText;
        }

        #endregion
    }
}

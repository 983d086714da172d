/*
 * Sets up the ribbon's barcode, dynamic-data, printer-tool and message controls from localized
 * resources, and wires their events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Properties;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        /// <summary>
        /// The decimal arrays hold the value plus scale bits, so Code128 scaling runs from -0.25 to
        /// 0.25 in steps of 0.010.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(MainForm));

            this.ribbonComboBox_Barcode_Ratio.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_Ratio, "ribbonComboBox_Barcode_Ratio");
            this.ribbonComboBox_Barcode_Ratio.Name = "ribbonComboBox_Barcode_Ratio";

            this.ribbonComboBox_Barcode_Ratio.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonComboBox_Barcode_NarrowBar.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_NarrowBar, "ribbonComboBox_Barcode_NarrowBar");
            this.ribbonComboBox_Barcode_NarrowBar.Name = "ribbonComboBox_Barcode_NarrowBar";

            this.ribbonComboBox_Barcode_NarrowBar.SelectedIndexChanged +=
                new System.EventHandler(this.ribbonComboBox_Barcode_NarrowBar_SelectedIndexChanged);
            this.ribbonComboBox_Barcode_SpreadFactor.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_SpreadFactor, "ribbonComboBox_Barcode_SpreadFactor");
            this.ribbonComboBox_Barcode_SpreadFactor.Name = "ribbonComboBox_Barcode_SpreadFactor";

            this.ribbonComboBox_Barcode_SpreadFactor.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);

            resources.ApplyResources(this.ribbonCheckBox_Barcode_CheckDigit, "ribbonCheckBox_Barcode_CheckDigit");
            this.ribbonCheckBox_Barcode_CheckDigit.Name = "ribbonCheckBox_Barcode_CheckDigit";
            this.ribbonCheckBox_Barcode_CheckDigit.CheckedChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonCheckBox_Barcode_DisplayCheckDigit.Name = "ribbonCheckBox_Barcode_DisplayCheckDigit";
            resources.ApplyResources(this.ribbonCheckBox_Barcode_DisplayCheckDigit,
                "ribbonCheckBox_Barcode_DisplayCheckDigit");

            this.ribbonCheckBox_Barcode_DisplayCheckDigit.CheckedChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonCheckBox_Barcode_StartStopChar.Name = "ribbonCheckBox_Barcode_StartStopChar";
            resources.ApplyResources(this.ribbonCheckBox_Barcode_StartStopChar, "ribbonCheckBox_Barcode_StartStopChar");

            this.ribbonCheckBox_Barcode_StartStopChar.CheckedChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonGroup_Barcode_DataMatrix.Items.Add(this.ribbonComboBox_Barcode_DataMatrix_Encoding);
            this.ribbonGroup_Barcode_DataMatrix.Items.Add(this.ribbonComboBox_Barcode_DataMatrix_Format);
            this.ribbonGroup_Barcode_DataMatrix.Items.Add(this.ribbonCheckBox_Barcode_DataMatrix_Mirror);
            this.ribbonGroup_Barcode_DataMatrix.Name = "ribbonGroup_Barcode_DataMatrix";
            resources.ApplyResources(this.ribbonGroup_Barcode_DataMatrix, "ribbonGroup_Barcode_DataMatrix");
            this.ribbonGroup_Barcode_DataMatrix.Visible = false;
            this.ribbonComboBox_Barcode_DataMatrix_Encoding.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_DataMatrix_Encoding,
                "ribbonComboBox_Barcode_DataMatrix_Encoding");

            this.ribbonComboBox_Barcode_DataMatrix_Encoding.Name = "ribbonComboBox_Barcode_DataMatrix_Encoding";
            this.ribbonComboBox_Barcode_DataMatrix_Encoding.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonComboBox_Barcode_DataMatrix_Format.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_DataMatrix_Format,
                "ribbonComboBox_Barcode_DataMatrix_Format");

            this.ribbonComboBox_Barcode_DataMatrix_Format.MaxDropDownItems = 32;
            this.ribbonComboBox_Barcode_DataMatrix_Format.Name = "ribbonComboBox_Barcode_DataMatrix_Format";
            this.ribbonComboBox_Barcode_DataMatrix_Format.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonCheckBox_Barcode_DataMatrix_Mirror.Name = "ribbonCheckBox_Barcode_DataMatrix_Mirror";
            resources.ApplyResources(this.ribbonCheckBox_Barcode_DataMatrix_Mirror,
                "ribbonCheckBox_Barcode_DataMatrix_Mirror");

            this.ribbonCheckBox_Barcode_DataMatrix_Mirror.CheckedChanged +=
                new System.EventHandler(this.ribbonCheckBox_Barcode_DataMatrix_Mirror_CheckedChanged);
            this.ribbonGroup_Barcode_GS1128.Items.Add(this.ribbonComboBox_Barcode_GS1128_Format);
            this.ribbonGroup_Barcode_GS1128.Name = "ribbonGroup_Barcode_GS1128";
            resources.ApplyResources(this.ribbonGroup_Barcode_GS1128, "ribbonGroup_Barcode_GS1128");
            this.ribbonGroup_Barcode_GS1128.Visible = false;
            this.ribbonComboBox_Barcode_GS1128_Format.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_GS1128_Format,
                "ribbonComboBox_Barcode_GS1128_Format");

            this.ribbonComboBox_Barcode_GS1128_Format.Name = "ribbonComboBox_Barcode_GS1128_Format";
            this.ribbonComboBox_Barcode_GS1128_Format.SelectedIndexChanged +=
                new System.EventHandler(this.ribbonComboBox_Barcode_GS1128_Format_SelectedIndexChanged);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonNumericBox_Barcode_PDF417_Cols);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonNumericBox_Barcode_PDF417_Rows);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonCheckBox_Barcode_PDF417_Truncated);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonComboBox_Barcode_PDF417_Encoding);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonComboBox_Barcode_PDF417_ECLevel);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonComboBox_Barcode_PDF417_Version);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonTextBox_Barcode_PDF417_FileID);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonNumericBox_Barcode_PDF417_SegmentCount);
            this.ribbonGroup_Barcode_PDF417.Items.Add(this.ribbonNumericBox_Barcode_PDF417_SegmentIndex);
            this.ribbonGroup_Barcode_PDF417.Name = "ribbonGroup_Barcode_PDF417";
            resources.ApplyResources(this.ribbonGroup_Barcode_PDF417, "ribbonGroup_Barcode_PDF417");
            this.ribbonGroup_Barcode_PDF417.Visible = false;
            resources.ApplyResources(this.ribbonNumericBox_Barcode_PDF417_Cols, "ribbonNumericBox_Barcode_PDF417_Cols");
            this.ribbonNumericBox_Barcode_PDF417_Cols.Maximum = new decimal(new int[]
            {
                30,
                0,
                0,
                0
            });
            this.ribbonNumericBox_Barcode_PDF417_Cols.Minimum = new decimal(new int[]
            {
                1,
                0,
                0,
                0
            });
            this.ribbonNumericBox_Barcode_PDF417_Cols.Name = "ribbonNumericBox_Barcode_PDF417_Cols";
            this.ribbonNumericBox_Barcode_PDF417_Cols.ValueChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            resources.ApplyResources(this.ribbonNumericBox_Barcode_PDF417_Rows, "ribbonNumericBox_Barcode_PDF417_Rows");
            this.ribbonNumericBox_Barcode_PDF417_Rows.Maximum = new decimal(new int[]
            {
                90,
                0,
                0,
                0
            });
            this.ribbonNumericBox_Barcode_PDF417_Rows.Name = "ribbonNumericBox_Barcode_PDF417_Rows";
            this.ribbonNumericBox_Barcode_PDF417_Rows.ValueChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonNumericBox_Barcode_PDF417_Rows.SpinButtonClick +=
                new C1.Win.C1Ribbon.SpinButtonClickEventHandler(this.ribbonNumericBox_Barcode_PDF417_Rows_SpinButtonClick);
            this.ribbonCheckBox_Barcode_PDF417_Truncated.Name = "ribbonCheckBox_Barcode_PDF417_Truncated";
            resources.ApplyResources(this.ribbonCheckBox_Barcode_PDF417_Truncated,
                "ribbonCheckBox_Barcode_PDF417_Truncated");

            this.ribbonCheckBox_Barcode_PDF417_Truncated.CheckedChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonComboBox_Barcode_PDF417_Encoding.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_PDF417_Encoding,
                "ribbonComboBox_Barcode_PDF417_Encoding");

            this.ribbonComboBox_Barcode_PDF417_Encoding.Name = "ribbonComboBox_Barcode_PDF417_Encoding";
            this.ribbonComboBox_Barcode_PDF417_Encoding.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonComboBox_Barcode_PDF417_ECLevel.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_PDF417_ECLevel,
                "ribbonComboBox_Barcode_PDF417_ECLevel");

            this.ribbonComboBox_Barcode_PDF417_ECLevel.MaxDropDownItems = 32;
            this.ribbonComboBox_Barcode_PDF417_ECLevel.Name = "ribbonComboBox_Barcode_PDF417_ECLevel";
            this.ribbonComboBox_Barcode_PDF417_ECLevel.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonComboBox_Barcode_PDF417_Version.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_PDF417_Version,
                "ribbonComboBox_Barcode_PDF417_Version");

            this.ribbonComboBox_Barcode_PDF417_Version.MaxDropDownItems = 32;
            this.ribbonComboBox_Barcode_PDF417_Version.Name = "ribbonComboBox_Barcode_PDF417_Version";
            this.ribbonComboBox_Barcode_PDF417_Version.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            resources.ApplyResources(this.ribbonTextBox_Barcode_PDF417_FileID, "ribbonTextBox_Barcode_PDF417_FileID");
            this.ribbonTextBox_Barcode_PDF417_FileID.Name = "ribbonTextBox_Barcode_PDF417_FileID";
            this.ribbonTextBox_Barcode_PDF417_FileID.ChangeCommitted +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            resources.ApplyResources(this.ribbonNumericBox_Barcode_PDF417_SegmentCount,
                "ribbonNumericBox_Barcode_PDF417_SegmentCount");

            this.ribbonNumericBox_Barcode_PDF417_SegmentCount.Maximum = new decimal(new int[]
            {
                99999,
                0,
                0,
                0
            });
            this.ribbonNumericBox_Barcode_PDF417_SegmentCount.Name = "ribbonNumericBox_Barcode_PDF417_SegmentCount";
            this.ribbonNumericBox_Barcode_PDF417_SegmentCount.KeyPress +=
                new KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.ribbonNumericBox_Barcode_PDF417_SegmentCount.ValueChanged +=
                new System.EventHandler(this.ribbonNumericBox_Barcode_PDF417_SegmentCount_ValueChanged);
            resources.ApplyResources(this.ribbonNumericBox_Barcode_PDF417_SegmentIndex,
                "ribbonNumericBox_Barcode_PDF417_SegmentIndex");

            this.ribbonNumericBox_Barcode_PDF417_SegmentIndex.Maximum = new decimal(new int[]
            {
                99998,
                0,
                0,
                0
            });
            this.ribbonNumericBox_Barcode_PDF417_SegmentIndex.Name = "ribbonNumericBox_Barcode_PDF417_SegmentIndex";
            this.ribbonNumericBox_Barcode_PDF417_SegmentIndex.KeyPress +=
                new KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.ribbonNumericBox_Barcode_PDF417_SegmentIndex.ValueChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonGroup_Barcode_QRCode.Items.Add(this.ribbonComboBox_Barcode_QRCode_Encoding);
            this.ribbonGroup_Barcode_QRCode.Items.Add(this.ribbonComboBox_Barcode_QRCode_Version);
            this.ribbonGroup_Barcode_QRCode.Items.Add(this.ribbonComboBox_Barcode_QRCode_ECLevel);
            this.ribbonGroup_Barcode_QRCode.Name = "ribbonGroup_Barcode_QRCode";
            resources.ApplyResources(this.ribbonGroup_Barcode_QRCode, "ribbonGroup_Barcode_QRCode");
            this.ribbonGroup_Barcode_QRCode.Visible = false;
            this.ribbonComboBox_Barcode_QRCode_Encoding.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_QRCode_Encoding,
                "ribbonComboBox_Barcode_QRCode_Encoding");

            this.ribbonComboBox_Barcode_QRCode_Encoding.Name = "ribbonComboBox_Barcode_QRCode_Encoding";
            this.ribbonComboBox_Barcode_QRCode_Encoding.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonComboBox_Barcode_QRCode_Version.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_QRCode_Version,
                "ribbonComboBox_Barcode_QRCode_Version");

            this.ribbonComboBox_Barcode_QRCode_Version.MaxDropDownItems = 32;
            this.ribbonComboBox_Barcode_QRCode_Version.Name = "ribbonComboBox_Barcode_QRCode_Version";
            this.ribbonComboBox_Barcode_QRCode_Version.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonComboBox_Barcode_QRCode_ECLevel.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Barcode_QRCode_ECLevel,
                "ribbonComboBox_Barcode_QRCode_ECLevel");

            this.ribbonComboBox_Barcode_QRCode_ECLevel.MaxDropDownItems = 32;
            this.ribbonComboBox_Barcode_QRCode_ECLevel.Name = "ribbonComboBox_Barcode_QRCode_ECLevel";
            this.ribbonComboBox_Barcode_QRCode_ECLevel.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonGroup_Barcode_GS1DBExpStacked.Items.Add(this.ribbonLabel_Barcode_GS1DBExpStacked_SegPerRow);
            this.ribbonGroup_Barcode_GS1DBExpStacked.Items.Add(this.ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow);
            this.ribbonGroup_Barcode_GS1DBExpStacked.Name = "ribbonGroup_Barcode_GS1DBExpStacked";
            resources.ApplyResources(this.ribbonGroup_Barcode_GS1DBExpStacked, "ribbonGroup_Barcode_GS1DBExpStacked");
            this.ribbonGroup_Barcode_GS1DBExpStacked.Visible = false;
            this.ribbonLabel_Barcode_GS1DBExpStacked_SegPerRow.Name = "ribbonLabel_Barcode_GS1DBExpStacked_SegPerRow";
            resources.ApplyResources(this.ribbonLabel_Barcode_GS1DBExpStacked_SegPerRow,
                "ribbonLabel_Barcode_GS1DBExpStacked_SegPerRow");

            this.ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.DropDownStyle =
                C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.Name =
                "ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow";
            resources.ApplyResources(this.ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow,
                "ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow");

            this.ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow.SelectedIndexChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonGroup_Barcode_Code128.Items.Add(this.ribbonCheckBox_Barcode_Code128_SuppressCodeC);
            this.ribbonGroup_Barcode_Code128.Items.Add(this.ribbonNumericBox_Barcode_Code128_Scaling);
            this.ribbonGroup_Barcode_Code128.Name = "ribbonGroup_Barcode_Code128";
            resources.ApplyResources(this.ribbonGroup_Barcode_Code128, "ribbonGroup_Barcode_Code128");
            this.ribbonGroup_Barcode_Code128.Visible = false;
            this.ribbonCheckBox_Barcode_Code128_SuppressCodeC.Name = "ribbonCheckBox_Barcode_Code128_SuppressCodeC";
            resources.ApplyResources(this.ribbonCheckBox_Barcode_Code128_SuppressCodeC,
                "ribbonCheckBox_Barcode_Code128_SuppressCodeC");

            this.ribbonCheckBox_Barcode_Code128_SuppressCodeC.CheckedChanged +=
                new System.EventHandler(this.ribbonCheckBox_Barcode_Code128_SuppressCodeC_CheckedChanged);
            resources.ApplyResources(this.ribbonNumericBox_Barcode_Code128_Scaling,
                "ribbonNumericBox_Barcode_Code128_Scaling");

            this.ribbonNumericBox_Barcode_Code128_Scaling.Increment = new decimal(new int[]
            {
                10,
                0,
                0,
                196608
            });
            this.ribbonNumericBox_Barcode_Code128_Scaling.Maximum = new decimal(new int[]
            {
                25,
                0,
                0,
                131072
            });
            this.ribbonNumericBox_Barcode_Code128_Scaling.Minimum = new decimal(new int[]
            {
                25,
                0,
                0,
                -2147352576
            });
            this.ribbonNumericBox_Barcode_Code128_Scaling.Name = "ribbonNumericBox_Barcode_Code128_Scaling";
            this.ribbonNumericBox_Barcode_Code128_Scaling.Value = new decimal(new int[]
            {
                0,
                0,
                0,
                0
            });
            this.ribbonNumericBox_Barcode_Code128_Scaling.ValueChanged +=
                new System.EventHandler(this.RibbonData_BarcodeData_ChangeCommitted);
            this.ribbonGroup_DynaData.Items.Add(this.userDataToggleButton);
            this.ribbonGroup_DynaData.Items.Add(this.autoDataToggleButton);
            this.ribbonGroup_DynaData.Items.Add(this.dbDataToggleButton);
            this.ribbonGroup_DynaData.Items.Add(this.ribbonSeparatorDynaData);
            this.ribbonGroup_DynaData.Items.Add(this.autoDataIndexTextBox);
            this.ribbonGroup_DynaData.Items.Add(this.autoDataSizeTextBox);
            this.ribbonGroup_DynaData.Items.Add(this.userDataPromptTextBox);
            this.ribbonGroup_DynaData.Items.Add(this.userDataDefaultDataTextBox);
            this.ribbonGroup_DynaData.Items.Add(this.userDataMaxCharsTextBox);
            this.ribbonGroup_DynaData.Items.Add(this.userDataPromptFromOrionCheckBox);
            this.ribbonGroup_DynaData.Items.Add(this.userDataAllowBlankDataCheckBox);
            this.ribbonGroup_DynaData.Items.Add(this.userDataNumericOnlyCheckBox);
            this.ribbonGroup_DynaData.Items.Add(this.userDataValueListRibbonButton);
            this.ribbonGroup_DynaData.Items.Add(this.dbDataFieldComboBox);
            this.ribbonGroup_DynaData.Items.Add(this.dbDataFieldTrimRibbonCheckBox);
            this.ribbonGroup_DynaData.Items.Add(this.dbDataFieldOriginalSizeRibbonCheckBox);
            this.ribbonGroup_DynaData.Items.Add(this.dbDataFieldFormatButton);
            this.ribbonGroup_DynaData.Name = "ribbonGroup_DynaData";
            resources.ApplyResources(this.ribbonGroup_DynaData, "ribbonGroup_DynaData");
            this.ribbonGroup_DynaData.Visible = false;
            resources.ApplyResources(this.userDataToggleButton, "userDataToggleButton");
            this.userDataToggleButton.Name = "userDataToggleButton";
            this.userDataToggleButton.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "userDataToggleButton.SmallImage")));
            this.userDataToggleButton.ToggleGroupName = "DynaDataToggle";
            this.userDataToggleButton.PressedButtonChanged +=
                new System.EventHandler(this.userDataToggleButton_Click);
            resources.ApplyResources(this.autoDataToggleButton, "autoDataToggleButton");
            this.autoDataToggleButton.Name = "autoDataToggleButton";
            this.autoDataToggleButton.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "autoDataToggleButton.SmallImage")));
            this.autoDataToggleButton.ToggleGroupName = "DynaDataToggle";
            resources.ApplyResources(this.dbDataToggleButton, "dbDataToggleButton");
            this.dbDataToggleButton.Name = "dbDataToggleButton";
            this.dbDataToggleButton.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "dbDataToggleButton.SmallImage")));
            this.dbDataToggleButton.ToggleGroupName = "DynaDataToggle";
            this.ribbonSeparatorDynaData.Name = "ribbonSeparatorDynaData";
            this.ribbonSeparatorDynaData.Visible = false;
            resources.ApplyResources(this.autoDataIndexTextBox, "autoDataIndexTextBox");
            this.autoDataIndexTextBox.Maximum = new decimal(new int[]
            {
                255,
                0,
                0,
                0
            });
            this.autoDataIndexTextBox.Minimum = new decimal(new int[]
            {
                1,
                0,
                0,
                0
            });
            this.autoDataIndexTextBox.Name = "autoDataIndexTextBox";
            this.autoDataIndexTextBox.Visible = false;
            this.autoDataIndexTextBox.KeyPress +=
                new KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.autoDataIndexTextBox.ValueChanged +=
                new System.EventHandler(this.RibbonData_DynamicData_ChangeCommitted);
            resources.ApplyResources(this.autoDataSizeTextBox, "autoDataSizeTextBox");
            this.autoDataSizeTextBox.Maximum = new decimal(new int[]
            {
                256,
                0,
                0,
                0
            });
            this.autoDataSizeTextBox.Minimum = new decimal(new int[]
            {
                1,
                0,
                0,
                0
            });
            this.autoDataSizeTextBox.Name = "autoDataSizeTextBox";
            this.autoDataSizeTextBox.Visible = false;
            this.autoDataSizeTextBox.KeyPress +=
                new KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.autoDataSizeTextBox.ValueChanged +=
                new System.EventHandler(this.autoDataSizeTextBox_ValueChanged);
            resources.ApplyResources(this.userDataPromptTextBox, "userDataPromptTextBox");
            this.userDataPromptTextBox.Name = "userDataPromptTextBox";
            this.userDataPromptTextBox.Visible = false;
            this.userDataPromptTextBox.ChangeCommitted +=
                new System.EventHandler(this.RibbonData_DynamicData_ChangeCommitted);
            this.userDataDefaultDataTextBox.Enabled = false;
            resources.ApplyResources(this.userDataDefaultDataTextBox, "userDataDefaultDataTextBox");
            this.userDataDefaultDataTextBox.Name = "userDataDefaultDataTextBox";
            this.userDataDefaultDataTextBox.Visible = false;
            this.userDataDefaultDataTextBox.ChangeCommitted +=
                new System.EventHandler(this.RibbonData_DynamicData_ChangeCommitted);
            this.userDataMaxCharsTextBox.Enabled = false;
            resources.ApplyResources(this.userDataMaxCharsTextBox, "userDataMaxCharsTextBox");
            this.userDataMaxCharsTextBox.Maximum = new decimal(new int[]
            {
                255,
                0,
                0,
                0
            });
            this.userDataMaxCharsTextBox.Minimum = new decimal(new int[]
            {
                1,
                0,
                0,
                0
            });
            this.userDataMaxCharsTextBox.Name = "userDataMaxCharsTextBox";
            this.userDataMaxCharsTextBox.Visible = false;
            this.userDataMaxCharsTextBox.KeyPress +=
                new KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.userDataMaxCharsTextBox.ValueChanged +=
                new System.EventHandler(this.userDataMaxCharsTextBox_ValueChanged);
            this.userDataPromptFromOrionCheckBox.Enabled = false;
            this.userDataPromptFromOrionCheckBox.Name = "userDataPromptFromOrionCheckBox";
            resources.ApplyResources(this.userDataPromptFromOrionCheckBox, "userDataPromptFromOrionCheckBox");
            this.userDataPromptFromOrionCheckBox.Visible = false;
            this.userDataPromptFromOrionCheckBox.CheckedChanged +=
                new System.EventHandler(this.RibbonData_DynamicData_ChangeCommitted);
            this.userDataAllowBlankDataCheckBox.Enabled = false;
            this.userDataAllowBlankDataCheckBox.Name = "userDataAllowBlankDataCheckBox";
            resources.ApplyResources(this.userDataAllowBlankDataCheckBox, "userDataAllowBlankDataCheckBox");
            this.userDataAllowBlankDataCheckBox.Visible = false;
            this.userDataAllowBlankDataCheckBox.CheckedChanged +=
                new System.EventHandler(this.RibbonData_DynamicData_ChangeCommitted);
            this.userDataNumericOnlyCheckBox.Enabled = false;
            this.userDataNumericOnlyCheckBox.Name = "userDataNumericOnlyCheckBox";
            resources.ApplyResources(this.userDataNumericOnlyCheckBox, "userDataNumericOnlyCheckBox");
            this.userDataNumericOnlyCheckBox.Visible = false;
            this.userDataNumericOnlyCheckBox.CheckedChanged +=
                new System.EventHandler(this.RibbonData_DynamicData_ChangeCommitted);
            this.userDataValueListRibbonButton.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "userDataValueListRibbonButton.LargeImage")));
            this.userDataValueListRibbonButton.Name = "userDataValueListRibbonButton";
            resources.ApplyResources(this.userDataValueListRibbonButton, "userDataValueListRibbonButton");
            this.userDataValueListRibbonButton.Click +=
                new System.EventHandler(this.userDataValueListRibbonButton_Click);
            this.dbDataFieldComboBox.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.dbDataFieldComboBox, "dbDataFieldComboBox");
            this.dbDataFieldComboBox.MaxDropDownItems = 20;
            this.dbDataFieldComboBox.Name = "dbDataFieldComboBox";
            this.dbDataFieldComboBox.Visible = false;
            this.dbDataFieldComboBox.SelectedIndexChanged +=
                new System.EventHandler(this.dbDataFieldComboBox_SelectedIndexChanged);
            this.dbDataFieldTrimRibbonCheckBox.Name = "dbDataFieldTrimRibbonCheckBox";
            resources.ApplyResources(this.dbDataFieldTrimRibbonCheckBox, "dbDataFieldTrimRibbonCheckBox");
            this.dbDataFieldTrimRibbonCheckBox.CheckedChanged +=
                new System.EventHandler(this.dbDataFieldTrimRibbonCheckBox_CheckedChanged);
            this.dbDataFieldOriginalSizeRibbonCheckBox.Name = "dbDataFieldOriginalSizeRibbonCheckBox";
            resources.ApplyResources(this.dbDataFieldOriginalSizeRibbonCheckBox, "dbDataFieldOriginalSizeRibbonCheckBox");
            this.dbDataFieldOriginalSizeRibbonCheckBox.CheckedChanged +=
                new System.EventHandler(this.dbDataFieldOriginalSizeRibbonCheckBox_CheckedChanged);
            this.dbDataFieldFormatButton.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "dbDataFieldFormatButton.LargeImage")));
            this.dbDataFieldFormatButton.Name = "dbDataFieldFormatButton";
            resources.ApplyResources(this.dbDataFieldFormatButton, "dbDataFieldFormatButton");
            this.dbDataFieldFormatButton.Click +=
                new System.EventHandler(this.dbDataFieldFormatButton_Click);
            this.ribbonContextualTabGroup_Printer.Name = "ribbonContextualTabGroup_Printer";
            this.ribbonContextualTabGroup_Printer.Tabs.Add(this.ribbonTab_PrinterTools);
            resources.ApplyResources(this.ribbonContextualTabGroup_Printer, "ribbonContextualTabGroup_Printer");
            this.ribbonTab_PrinterTools.Groups.Add(this.ribbonGroup_Tools_Connection);
            this.ribbonTab_PrinterTools.Groups.Add(this.ribbonGroup_Tools_Configuration);
            this.ribbonTab_PrinterTools.Groups.Add(this.ribbonGroup_Tools_Tools);
            this.ribbonTab_PrinterTools.Groups.Add(this.ribbonGroup_Tools_Status);
            resources.ApplyResources(this.ribbonTab_PrinterTools, "ribbonTab_PrinterTools");
            this.ribbonTab_PrinterTools.Name = "ribbonTab_PrinterTools";
            this.ribbonGroup_Tools_Connection.Items.Add(this.ribbonButton_Connection_Connect);
            this.ribbonGroup_Tools_Connection.Items.Add(this.ribbonButton_Connection_Disconnect);
            this.ribbonGroup_Tools_Connection.Name = "ribbonGroup_Tools_Connection";
            resources.ApplyResources(this.ribbonGroup_Tools_Connection, "ribbonGroup_Tools_Connection");
            resources.ApplyResources(this.ribbonButton_Connection_Connect, "ribbonButton_Connection_Connect");
            this.ribbonButton_Connection_Connect.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Connection_Connect.LargeImage")));
            this.ribbonButton_Connection_Connect.Name = "ribbonButton_Connection_Connect";
            this.ribbonButton_Connection_Connect.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Connection_Connect.SmallImage")));
            this.ribbonButton_Connection_Connect.Click +=
                new System.EventHandler(this.ribbonButton_Connection_Connect_Click);
            resources.ApplyResources(this.ribbonButton_Connection_Disconnect,
                "ribbonButton_Connection_Disconnect");

            this.ribbonButton_Connection_Disconnect.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Connection_Disconnect.LargeImage")));
            this.ribbonButton_Connection_Disconnect.Name = "ribbonButton_Connection_Disconnect";
            this.ribbonButton_Connection_Disconnect.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Connection_Disconnect.SmallImage")));
            this.ribbonButton_Connection_Disconnect.Click +=
                new System.EventHandler(this.ribbonButton_Connection_Disconnect_Click);
            this.ribbonGroup_Tools_Configuration.Items.Add(this.ribbonButton_Configuration_Reload);
            this.ribbonGroup_Tools_Configuration.Items.Add(this.ribbonButton_Configuration_Apply);
            this.ribbonGroup_Tools_Configuration.Items.Add(this.ribbonButton_Configuration_Save);
            this.ribbonGroup_Tools_Configuration.Items.Add(this.ribbonButton_Configuration_EmailTo);
            this.ribbonGroup_Tools_Configuration.Name = "ribbonGroup_Tools_Configuration";
            resources.ApplyResources(this.ribbonGroup_Tools_Configuration, "ribbonGroup_Tools_Configuration");
            resources.ApplyResources(this.ribbonButton_Configuration_Reload, "ribbonButton_Configuration_Reload");
            this.ribbonButton_Configuration_Reload.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Configuration_Reload.LargeImage")));
            this.ribbonButton_Configuration_Reload.Name = "ribbonButton_Configuration_Reload";
            this.ribbonButton_Configuration_Reload.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Configuration_Reload.SmallImage")));
            this.ribbonButton_Configuration_Reload.Click +=
                new System.EventHandler(this.ribbonButton_Configuration_Reload_Click);
            resources.ApplyResources(this.ribbonButton_Configuration_Apply, "ribbonButton_Configuration_Apply");
            this.ribbonButton_Configuration_Apply.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Configuration_Apply.LargeImage")));
            this.ribbonButton_Configuration_Apply.Name = "ribbonButton_Configuration_Apply";
            this.ribbonButton_Configuration_Apply.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Configuration_Apply.SmallImage")));
            this.ribbonButton_Configuration_Apply.Click +=
                new System.EventHandler(this.ribbonButton_Configuration_Apply_Click);
            resources.ApplyResources(this.ribbonButton_Configuration_Save, "ribbonButton_Configuration_Save");
            this.ribbonButton_Configuration_Save.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Configuration_Save.LargeImage")));
            this.ribbonButton_Configuration_Save.Name = "ribbonButton_Configuration_Save";
            this.ribbonButton_Configuration_Save.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Configuration_Save.SmallImage")));
            this.ribbonButton_Configuration_Save.Click +=
                new System.EventHandler(this.ribbonButton_Configuration_Save_Click);
            this.ribbonButton_Configuration_EmailTo.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Configuration_EmailTo.LargeImage")));
            this.ribbonButton_Configuration_EmailTo.Name = "ribbonButton_Configuration_EmailTo";
            this.ribbonButton_Configuration_EmailTo.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Configuration_EmailTo.SmallImage")));
            resources.ApplyResources(this.ribbonButton_Configuration_EmailTo, "ribbonButton_Configuration_EmailTo");
            this.ribbonButton_Configuration_EmailTo.Click +=
                new System.EventHandler(this.ribbonButton_Configuration_EmailTo_Click);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_StartPrinting);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_StopPrinting);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_Purge);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_Fill);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_FileClean);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_SyncDatetime);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_CustomizeKeyboard);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_UploadFile);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_StartStopOperatorMode);
            this.ribbonGroup_Tools_Tools.Items.Add(this.ribbonButton_Tools_ResetCalibration);
            this.ribbonGroup_Tools_Tools.Name = "ribbonGroup_Tools_Tools";
            resources.ApplyResources(this.ribbonGroup_Tools_Tools, "ribbonGroup_Tools_Tools");
            resources.ApplyResources(this.ribbonButton_Tools_StartPrinting, "ribbonButton_Tools_StartPrinting");
            this.ribbonButton_Tools_StartPrinting.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_StartPrinting.LargeImage")));
            this.ribbonButton_Tools_StartPrinting.Name = "ribbonButton_Tools_StartPrinting";
            this.ribbonButton_Tools_StartPrinting.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_StartPrinting.SmallImage")));
            this.ribbonButton_Tools_StartPrinting.Click +=
                new System.EventHandler(this.ribbonButton_Tools_StartPrinting_Click);
            resources.ApplyResources(this.ribbonButton_Tools_StopPrinting, "ribbonButton_Tools_StopPrinting");
            this.ribbonButton_Tools_StopPrinting.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_StopPrinting.LargeImage")));
            this.ribbonButton_Tools_StopPrinting.Name = "ribbonButton_Tools_StopPrinting";
            this.ribbonButton_Tools_StopPrinting.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_StopPrinting.SmallImage")));
            this.ribbonButton_Tools_StopPrinting.Click +=
                new System.EventHandler(this.ribbonButton_Tools_StopPrinting_Click);
            resources.ApplyResources(this.ribbonButton_Tools_Purge, "ribbonButton_Tools_Purge");
            this.ribbonButton_Tools_Purge.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_Purge.LargeImage")));
            this.ribbonButton_Tools_Purge.Name = "ribbonButton_Tools_Purge";
            this.ribbonButton_Tools_Purge.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_Purge.SmallImage")));
            this.ribbonButton_Tools_Purge.Click += new System.EventHandler(this.ribbonButton_Tools_Purge_Click);
            resources.ApplyResources(this.ribbonButton_Tools_Fill, "ribbonButton_Tools_Fill");
            this.ribbonButton_Tools_Fill.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_Fill.LargeImage")));
            this.ribbonButton_Tools_Fill.Name = "ribbonButton_Tools_Fill";
            this.ribbonButton_Tools_Fill.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_Fill.SmallImage")));
            this.ribbonButton_Tools_Fill.Click += new System.EventHandler(this.ribbonButton_Tools_Fill_Click);
            resources.ApplyResources(this.ribbonButton_Tools_FileClean, "ribbonButton_Tools_FileClean");

            this.ribbonButton_Tools_FileClean.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_FileClean.LargeImage")));
            this.ribbonButton_Tools_FileClean.Name = "ribbonButton_Tools_FileClean";
            this.ribbonButton_Tools_FileClean.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_FileClean.SmallImage")));
            this.ribbonButton_Tools_FileClean.Click +=
                new System.EventHandler(this.ribbonButton_Tools_FileClean_Click);
            resources.ApplyResources(this.ribbonButton_Tools_SyncDatetime, "ribbonButton_Tools_SyncDatetime");
            this.ribbonButton_Tools_SyncDatetime.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_SyncDatetime.LargeImage")));
            this.ribbonButton_Tools_SyncDatetime.Name = "ribbonButton_Tools_SyncDatetime";
            this.ribbonButton_Tools_SyncDatetime.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_SyncDatetime.SmallImage")));
            this.ribbonButton_Tools_SyncDatetime.Click +=
                new System.EventHandler(this.ribbonButton_Tools_SyncDatetime_Click);
            this.ribbonButton_Tools_CustomizeKeyboard.LargeImage = global::NorleRio.Orion.Properties.Resources.iconKeyboard;
            this.ribbonButton_Tools_CustomizeKeyboard.Name = "ribbonButton_Tools_CustomizeKeyboard";
            resources.ApplyResources(this.ribbonButton_Tools_CustomizeKeyboard,
                "ribbonButton_Tools_CustomizeKeyboard");

            this.ribbonButton_Tools_CustomizeKeyboard.Click +=
                new System.EventHandler(this.ribbonButton_Tools_CustomizeKeyboard_Click);
            this.ribbonButton_Tools_UploadFile.LargeImage = global::NorleRio.Orion.Properties.Resources.UploadFile;
            this.ribbonButton_Tools_UploadFile.Name = "ribbonButton_Tools_UploadFile";
            resources.ApplyResources(this.ribbonButton_Tools_UploadFile, "ribbonButton_Tools_UploadFile");
            this.ribbonButton_Tools_StartStopOperatorMode.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Tools_StartStopOperatorMode.LargeImage")));
            this.ribbonButton_Tools_StartStopOperatorMode.Name = "ribbonButton_Tools_StartStopOperatorMode";
            resources.ApplyResources(this.ribbonButton_Tools_StartStopOperatorMode,
                "ribbonButton_Tools_StartStopOperatorMode");

            this.ribbonButton_Tools_StartStopOperatorMode.Click +=
                new System.EventHandler(this.ribbonButton_Tools_StartStopOperatorMode_Click);
            this.ribbonButton_Tools_ResetCalibration.LargeImage = global::NorleRio.Orion.Properties.Resources.ResetCalibration;
            this.ribbonButton_Tools_ResetCalibration.Name = "ribbonButton_Tools_ResetCalibration";
            resources.ApplyResources(this.ribbonButton_Tools_ResetCalibration,
                "ribbonButton_Tools_ResetCalibration");

            this.ribbonButton_Tools_ResetCalibration.Click +=
                new System.EventHandler(this.ribbonButton_Tools_ResetCalibration_Click);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonLabel_Status_ProductionCounter);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonTextBox_Status_ProductionCounter);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonButton_Status_ProductionCounterReset);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonSeparator_Status_PurgeCount);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonLabel_Status_PurgeCount);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonTextBox_Status_PurgeCount);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonLabel_Status_PurgeCount_Placeholder);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonSeparator_Status_Separator);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonLabel_Status_InkLevel);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonProgressBar_Status_InkLevel);
            this.ribbonGroup_Tools_Status.Items.Add(this.ribbonButton_Status_InkLevelResetToFull);
            this.ribbonGroup_Tools_Status.Name = "ribbonGroup_Tools_Status";
            resources.ApplyResources(this.ribbonGroup_Tools_Status, "ribbonGroup_Tools_Status");
            this.ribbonLabel_Status_ProductionCounter.Name = "ribbonLabel_Status_ProductionCounter";
            resources.ApplyResources(this.ribbonLabel_Status_ProductionCounter, "ribbonLabel_Status_ProductionCounter");
            resources.ApplyResources(this.ribbonTextBox_Status_ProductionCounter,
                "ribbonTextBox_Status_ProductionCounter");

            this.ribbonTextBox_Status_ProductionCounter.Name = "ribbonTextBox_Status_ProductionCounter";
            this.ribbonTextBox_Status_ProductionCounter.ReadOnly = true;
            resources.ApplyResources(this.ribbonButton_Status_ProductionCounterReset,
                "ribbonButton_Status_ProductionCounterReset");

            this.ribbonButton_Status_ProductionCounterReset.Name = "ribbonButton_Status_ProductionCounterReset";
            this.ribbonButton_Status_ProductionCounterReset.SmallImage =
                ((System.Drawing.Image) (resources.GetObject("ribbonButton_Status_ProductionCounterReset.SmallImage")));
            this.ribbonButton_Status_ProductionCounterReset.TextImageRelation =
                C1.Win.C1Ribbon.TextImageRelation.TextBeforeImage;
            this.ribbonButton_Status_ProductionCounterReset.Click +=
                new System.EventHandler(this.ribbonButton_Status_ProductionCounterReset_Click);
            this.ribbonSeparator_Status_PurgeCount.Name = "ribbonSeparator_Status_PurgeCount";
            this.ribbonLabel_Status_PurgeCount.Name = "ribbonLabel_Status_PurgeCount";
            resources.ApplyResources(this.ribbonLabel_Status_PurgeCount, "ribbonLabel_Status_PurgeCount");
            resources.ApplyResources(this.ribbonTextBox_Status_PurgeCount, "ribbonTextBox_Status_PurgeCount");

            this.ribbonTextBox_Status_PurgeCount.Name = "ribbonTextBox_Status_PurgeCount";
            this.ribbonTextBox_Status_PurgeCount.ReadOnly = true;
            this.ribbonLabel_Status_PurgeCount_Placeholder.Name = "ribbonLabel_Status_PurgeCount_Placeholder";
            this.ribbonSeparator_Status_Separator.Name = "ribbonSeparator_Status_Separator";
            this.ribbonLabel_Status_InkLevel.Name = "ribbonLabel_Status_InkLevel";
            resources.ApplyResources(this.ribbonLabel_Status_InkLevel, "ribbonLabel_Status_InkLevel");
            resources.ApplyResources(this.ribbonProgressBar_Status_InkLevel, "ribbonProgressBar_Status_InkLevel");

            this.ribbonProgressBar_Status_InkLevel.Name = "ribbonProgressBar_Status_InkLevel";
            this.ribbonProgressBar_Status_InkLevel.Value = 25;
            resources.ApplyResources(this.ribbonButton_Status_InkLevelResetToFull,
                "ribbonButton_Status_InkLevelResetToFull");

            this.ribbonButton_Status_InkLevelResetToFull.Name = "ribbonButton_Status_InkLevelResetToFull";
            this.ribbonButton_Status_InkLevelResetToFull.SmallImage =
                ((System.Drawing.Image) (resources.GetObject("ribbonButton_Status_InkLevelResetToFull.SmallImage")));
            this.ribbonButton_Status_InkLevelResetToFull.TextImageRelation =
                C1.Win.C1Ribbon.TextImageRelation.TextBeforeImage;
            this.ribbonButton_Status_InkLevelResetToFull.Click +=
                new System.EventHandler(this.ribbonButton_Status_InkLevelResetToFull_Click);
            this.ribbonQat.Name = "ribbonQat";
            this.ribbonTab_Home.Groups.Add(this.ribbonGroup_Home_Message);
            this.ribbonTab_Home.Groups.Add(this.ribbonGroup_Home_PrintNode);
            this.ribbonTab_Home.Groups.Add(this.ribbonGroup_Home_Tools);
            resources.ApplyResources(this.ribbonTab_Home, "ribbonTab_Home");
            this.ribbonTab_Home.Name = "ribbonTab_Home";
            this.ribbonGroup_Home_Message.Items.Add(this.ribbonButton_Message_New);
            this.ribbonGroup_Home_Message.Items.Add(this.ribbonButton_Message_Open);
            this.ribbonGroup_Home_Message.Items.Add(this.ribbonButton_Message_OpenFile);
            this.ribbonGroup_Home_Message.Items.Add(this.ribbonButton_Document_Close);
            this.ribbonGroup_Home_Message.Items.Add(this.ribbonSeparator3);
            this.ribbonGroup_Home_Message.Items.Add(this.ribbonButton_Message_SendToPrinter);
            this.ribbonGroup_Home_Message.Items.Add(this.ribbonButton_Message_ExportToUSBDisk);
            this.ribbonGroup_Home_Message.Items.Add(this.ribbonButton_Message_Management);
            this.ribbonGroup_Home_Message.Name = "ribbonGroup_Home_Message";
            resources.ApplyResources(this.ribbonGroup_Home_Message, "ribbonGroup_Home_Message");
            resources.ApplyResources(this.ribbonButton_Message_New, "ribbonButton_Message_New");
            this.ribbonButton_Message_New.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Message_New.LargeImage")));
            this.ribbonButton_Message_New.Name = "ribbonButton_Message_New";
            this.ribbonButton_Message_New.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Message_New.SmallImage")));
            this.ribbonButton_Message_New.Click += new System.EventHandler(this.ribbonButton_Message_New_Click);
            resources.ApplyResources(this.ribbonButton_Message_Open, "ribbonButton_Message_Open");
            this.ribbonButton_Message_Open.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Message_Open.LargeImage")));
            this.ribbonButton_Message_Open.Name = "ribbonButton_Message_Open";
            this.ribbonButton_Message_Open.SmallImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Message_Open.SmallImage")));
            this.ribbonButton_Message_Open.Click += new System.EventHandler(this.ribbonButton_Message_Open_Click);
            resources.ApplyResources(this.ribbonButton_Message_OpenFile, "ribbonButton_Message_OpenFile");
            this.ribbonButton_Message_OpenFile.LargeImage = global::NorleRio.Orion.Properties.Resources.OpenFile;
            this.ribbonButton_Message_OpenFile.Name = "ribbonButton_Message_OpenFile";
            this.ribbonButton_Message_OpenFile.Click += new System.EventHandler(this.ribbonButton_Message_OpenFile_Click);
            resources.ApplyResources(this.ribbonButton_Document_Close, "ribbonButton_Document_Close");
            this.ribbonButton_Document_Close.LargeImage = ((System.Drawing.Image) (resources.GetObject(
                "ribbonButton_Document_Close.LargeImage")));
            this.ribbonButton_Document_Close.Name = "ribbonButton_Document_Close";
        }
    }
}

/*
 * Sets up the printer repeat controls and the Insert and Properties ribbon tabs, applying
 * localized resources and attaching event handlers. Most printhead and repeat controls share one
 * change-committed handler.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO.Compression;
using System.Windows.Forms; 

using C1.Win.C1Command;
using C1.Win.C1Ribbon;

using Neodynamic.WinControls.BarcodeProfessional;

using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UIOperatorTablet;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.UIRESTApiServer;
using NorleRio.Orion.UIDbMessageServer;
using NorleRio.Orion.UISquidCheckLog;
using NorleRio.Orion.Utility;


namespace NorleRio.Orion
{
    public partial class MainForm : C1RibbonForm, IMessageFilter
    {
        /// <summary>
        /// All four rotation buttons share the toggle group "rotation", but only Rotation0 has a
        /// PressedButtonChanged handler. Tint decimals use scale 2, so the tint runs from 0.01 to 1
        /// in steps of 0.01.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            // 
            // ribbonCheckBox_PrinterOneShotMode
            // 
            this.ribbonCheckBox_PrinterOneShotMode.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_PrinterOneShotMode_CheckedChanged);
            // 
            // ribbonCheckBox_PrinterPrintWithoutAD
            // 
            resources.ApplyResources(this.ribbonCheckBox_PrinterPrintWithoutAD, "ribbonCheckBox_PrinterPrintWithoutAD");
            this.ribbonCheckBox_PrinterPrintWithoutAD.Name = "ribbonCheckBox_PrinterPrintWithoutAD";
            this.ribbonCheckBox_PrinterPrintWithoutAD.Visible = false;
            this.ribbonCheckBox_PrinterPrintWithoutAD.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonCheckBox_RepeatMode
            // 
            resources.ApplyResources(this.ribbonCheckBox_RepeatMode, "ribbonCheckBox_RepeatMode");
            this.ribbonCheckBox_RepeatMode.Name = "ribbonCheckBox_RepeatMode";
            this.ribbonCheckBox_RepeatMode.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonSeparator_RepeatModeSeperator
            // 
            this.ribbonSeparator_RepeatModeSeperator.Name = "ribbonSeparator_RepeatModeSeperator";
            // 
            // ribbonToggleButton_ContinuousLineMode
            // 
            this.ribbonToggleButton_ContinuousLineMode.LargeImage = global::NorleRio.Orion.Properties.Resources.ContinuousLine;
            this.ribbonToggleButton_ContinuousLineMode.Name = "ribbonToggleButton_ContinuousLineMode";
            resources.ApplyResources(this.ribbonToggleButton_ContinuousLineMode, "ribbonToggleButton_ContinuousLineMode");
            this.ribbonToggleButton_ContinuousLineMode.PressedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonNumericBox_RepeatLength
            // 
            resources.ApplyResources(this.ribbonNumericBox_RepeatLength, "ribbonNumericBox_RepeatLength");
            this.ribbonNumericBox_RepeatLength.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.ribbonNumericBox_RepeatLength.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.ribbonNumericBox_RepeatLength.Name = "ribbonNumericBox_RepeatLength";
            this.ribbonNumericBox_RepeatLength.ValueChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonComboBox_RepeatLengthUnit
            // 
            this.ribbonComboBox_RepeatLengthUnit.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_RepeatLengthUnit.Items.Add(this.ribbonButton_RepeatLengthUnit_Column);
            this.ribbonComboBox_RepeatLengthUnit.Items.Add(this.ribbonButton_RepeatLengthUnit_INCH);
            this.ribbonComboBox_RepeatLengthUnit.Items.Add(this.ribbonButton_RepeatLengthUnit_CM);
            this.ribbonComboBox_RepeatLengthUnit.Items.Add(this.ribbonButton_RepeatLengthUnit_MM);
            resources.ApplyResources(this.ribbonComboBox_RepeatLengthUnit, "ribbonComboBox_RepeatLengthUnit");
            this.ribbonComboBox_RepeatLengthUnit.MaxDropDownItems = 4;
            this.ribbonComboBox_RepeatLengthUnit.Name = "ribbonComboBox_RepeatLengthUnit";
            this.ribbonComboBox_RepeatLengthUnit.SelectedIndexChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonButton_RepeatLengthUnit_Column
            // 
            this.ribbonButton_RepeatLengthUnit_Column.Name = "ribbonButton_RepeatLengthUnit_Column";
            resources.ApplyResources(this.ribbonButton_RepeatLengthUnit_Column, "ribbonButton_RepeatLengthUnit_Column");
            // 
            // ribbonButton_RepeatLengthUnit_INCH
            // 
            this.ribbonButton_RepeatLengthUnit_INCH.Name = "ribbonButton_RepeatLengthUnit_INCH";
            resources.ApplyResources(this.ribbonButton_RepeatLengthUnit_INCH, "ribbonButton_RepeatLengthUnit_INCH");
            // 
            // ribbonButton_RepeatLengthUnit_CM
            // 
            this.ribbonButton_RepeatLengthUnit_CM.Name = "ribbonButton_RepeatLengthUnit_CM";
            resources.ApplyResources(this.ribbonButton_RepeatLengthUnit_CM, "ribbonButton_RepeatLengthUnit_CM");
            // 
            // ribbonButton_RepeatLengthUnit_MM
            // 
            this.ribbonButton_RepeatLengthUnit_MM.Name = "ribbonButton_RepeatLengthUnit_MM";
            resources.ApplyResources(this.ribbonButton_RepeatLengthUnit_MM, "ribbonButton_RepeatLengthUnit_MM");
            // 
            // ribbonNumericBox_RepeatQuantity
            // 
            resources.ApplyResources(this.ribbonNumericBox_RepeatQuantity, "ribbonNumericBox_RepeatQuantity");
            this.ribbonNumericBox_RepeatQuantity.Maximum = new decimal(new int[] { 16383, 0, 0, 0 });
            this.ribbonNumericBox_RepeatQuantity.Name = "ribbonNumericBox_RepeatQuantity";
            this.ribbonNumericBox_RepeatQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.ribbonNumericBox_RepeatQuantity.ValueChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonToggleButton_NoPhotocellBlocked
            // 
            this.ribbonToggleButton_NoPhotocellBlocked.LargeImage = global::NorleRio.Orion.Properties.Resources.iconPhotocell;
            this.ribbonToggleButton_NoPhotocellBlocked.Name = "ribbonToggleButton_NoPhotocellBlocked";
            resources.ApplyResources(this.ribbonToggleButton_NoPhotocellBlocked, "ribbonToggleButton_NoPhotocellBlocked");
            this.ribbonToggleButton_NoPhotocellBlocked.PressedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonTab_Insert
            // 
            this.ribbonTab_Insert.Groups.Add(this.ribbonGroup_Insert_Element);
            this.ribbonTab_Insert.Groups.Add(this.ribbonGroup_Insert_CalcField);
            this.ribbonTab_Insert.Groups.Add(this.ribbonGroup_Insert_GraphicElement);
            resources.ApplyResources(this.ribbonTab_Insert, "ribbonTab_Insert");
            this.ribbonTab_Insert.Name = "ribbonTab_Insert";
            // 
            // ribbonGroup_Insert_Element
            // 
            this.ribbonGroup_Insert_Element.Items.Add(this.ribbonButton_Element_Text);
            this.ribbonGroup_Insert_Element.Items.Add(this.ribbonButton_Element_ParaText);
            this.ribbonGroup_Insert_Element.Items.Add(this.ribbonButton_Element_Date);
            this.ribbonGroup_Insert_Element.Items.Add(this.ribbonButton_Element_Time);
            this.ribbonGroup_Insert_Element.Items.Add(this.ribbonButton_Element_Shift);
            this.ribbonGroup_Insert_Element.Items.Add(this.ribbonButton_Element_Counter);
            this.ribbonGroup_Insert_Element.Items.Add(this.ribbonButton_Element_Barcode);
            this.ribbonGroup_Insert_Element.Name = "ribbonGroup_Insert_Element";
            resources.ApplyResources(this.ribbonGroup_Insert_Element, "ribbonGroup_Insert_Element");
            // 
            // ribbonButton_Element_Text
            // 
            resources.ApplyResources(this.ribbonButton_Element_Text, "ribbonButton_Element_Text");
            this.ribbonButton_Element_Text.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Text.LargeImage")));
            this.ribbonButton_Element_Text.Name = "ribbonButton_Element_Text";
            this.ribbonButton_Element_Text.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Text.SmallImage")));
            this.ribbonButton_Element_Text.Click += new System.EventHandler(this.ribbonButton_Element_Text_Click);
            // 
            // ribbonButton_Element_ParaText
            // 
            resources.ApplyResources(this.ribbonButton_Element_ParaText, "ribbonButton_Element_ParaText");
            this.ribbonButton_Element_ParaText.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_ParaText.LargeImage")));
            this.ribbonButton_Element_ParaText.Name = "ribbonButton_Element_ParaText";
            this.ribbonButton_Element_ParaText.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_ParaText.SmallImage")));
            this.ribbonButton_Element_ParaText.Click += new System.EventHandler(this.ribbonButton_Element_ParaText_Click);
            // 
            // ribbonButton_Element_Date
            // 
            resources.ApplyResources(this.ribbonButton_Element_Date, "ribbonButton_Element_Date");
            this.ribbonButton_Element_Date.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Date.LargeImage")));
            this.ribbonButton_Element_Date.Name = "ribbonButton_Element_Date";
            this.ribbonButton_Element_Date.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Date.SmallImage")));
            this.ribbonButton_Element_Date.Click += new System.EventHandler(this.ribbonButton_Element_Date_Click);
            // 
            // ribbonButton_Element_Time
            // 
            resources.ApplyResources(this.ribbonButton_Element_Time, "ribbonButton_Element_Time");
            this.ribbonButton_Element_Time.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Time.LargeImage")));
            this.ribbonButton_Element_Time.Name = "ribbonButton_Element_Time";
            this.ribbonButton_Element_Time.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Time.SmallImage")));
            this.ribbonButton_Element_Time.Click += new System.EventHandler(this.ribbonButton_Element_Time_Click);
            // 
            // ribbonButton_Element_Shift
            // 
            resources.ApplyResources(this.ribbonButton_Element_Shift, "ribbonButton_Element_Shift");
            this.ribbonButton_Element_Shift.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Shift.LargeImage")));
            this.ribbonButton_Element_Shift.Name = "ribbonButton_Element_Shift";
            this.ribbonButton_Element_Shift.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Shift.SmallImage")));
            this.ribbonButton_Element_Shift.Click += new System.EventHandler(this.ribbonButton_Element_Shift_Click);
            // 
            // ribbonButton_Element_Counter
            // 
            resources.ApplyResources(this.ribbonButton_Element_Counter, "ribbonButton_Element_Counter");
            this.ribbonButton_Element_Counter.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Counter.LargeImage")));
            this.ribbonButton_Element_Counter.Name = "ribbonButton_Element_Counter";
            this.ribbonButton_Element_Counter.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Counter.SmallImage")));
            this.ribbonButton_Element_Counter.Click += new System.EventHandler(this.ribbonButton_Element_Counter_Click);
            // 
            // ribbonButton_Element_Barcode
            // 
            resources.ApplyResources(this.ribbonButton_Element_Barcode, "ribbonButton_Element_Barcode");
            this.ribbonButton_Element_Barcode.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Barcode.LargeImage")));
            this.ribbonButton_Element_Barcode.Name = "ribbonButton_Element_Barcode";
            this.ribbonButton_Element_Barcode.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Barcode.SmallImage")));
            this.ribbonButton_Element_Barcode.Click += new System.EventHandler(this.ribbonButton_Element_Barcode_Click);
            // 
            // ribbonGroup_Insert_CalcField
            // 
            this.ribbonGroup_Insert_CalcField.Items.Add(this.ribbonButton_Element_CalcField_CalcField);
            this.ribbonGroup_Insert_CalcField.Items.Add(this.ribbonButton_Element_CalcField_VPCode);
            this.ribbonGroup_Insert_CalcField.Name = "ribbonGroup_Insert_CalcField";
            resources.ApplyResources(this.ribbonGroup_Insert_CalcField, "ribbonGroup_Insert_CalcField");
            // 
            // ribbonButton_Element_CalcField_CalcField
            // 
            this.ribbonButton_Element_CalcField_CalcField.LargeImage = global::NorleRio.Orion.Properties.Resources.iconCalcField32;
            this.ribbonButton_Element_CalcField_CalcField.Name = "ribbonButton_Element_CalcField_CalcField";
            this.ribbonButton_Element_CalcField_CalcField.SmallImage = global::NorleRio.Orion.Properties.Resources.iconCalcField16;
            resources.ApplyResources(this.ribbonButton_Element_CalcField_CalcField, "ribbonButton_Element_CalcField_CalcField");
            this.ribbonButton_Element_CalcField_CalcField.Click += new System.EventHandler(this.ribbonButton_Element_CalcField_CalcField_Click);
            // 
            // ribbonButton_Element_CalcField_VPCode
            // 
            this.ribbonButton_Element_CalcField_VPCode.LargeImage = global::NorleRio.Orion.Properties.Resources.iconVPCode32;
            this.ribbonButton_Element_CalcField_VPCode.Name = "ribbonButton_Element_CalcField_VPCode";
            this.ribbonButton_Element_CalcField_VPCode.SmallImage = global::NorleRio.Orion.Properties.Resources.iconVPCode16;
            resources.ApplyResources(this.ribbonButton_Element_CalcField_VPCode, "ribbonButton_Element_CalcField_VPCode");
            this.ribbonButton_Element_CalcField_VPCode.Click += new System.EventHandler(this.ribbonButton_Element_CalcField_VPCode_Click);
            // 
            // ribbonGroup_Insert_GraphicElement
            // 
            this.ribbonGroup_Insert_GraphicElement.Items.Add(this.ribbonButton_Element_Graphic_HorizontalVerticalLine);
            this.ribbonGroup_Insert_GraphicElement.Items.Add(this.ribbonButton_Element_Graphic_Line);
            this.ribbonGroup_Insert_GraphicElement.Items.Add(this.ribbonButton_Element_Graphic_Rectangle);
            this.ribbonGroup_Insert_GraphicElement.Items.Add(this.ribbonButton_Element_Graphic_Ellipse);
            this.ribbonGroup_Insert_GraphicElement.Items.Add(this.ribbonButton_Element_Graphic);
            this.ribbonGroup_Insert_GraphicElement.Items.Add(this.ribbonGallery_Element_Graphic);
            this.ribbonGroup_Insert_GraphicElement.Name = "ribbonGroup_Insert_GraphicElement";
            resources.ApplyResources(this.ribbonGroup_Insert_GraphicElement, "ribbonGroup_Insert_GraphicElement");
            // 
            // ribbonButton_Element_Graphic_HorizontalVerticalLine
            // 
            resources.ApplyResources(this.ribbonButton_Element_Graphic_HorizontalVerticalLine, "ribbonButton_Element_Graphic_HorizontalVerticalLine");
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic_HorizontalVerticalLine.LargeImage")));
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine.Name = "ribbonButton_Element_Graphic_HorizontalVerticalLine";
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_HorizontalVerticalLine_Click);
            // 
            // ribbonButton_Element_Graphic_Line
            // 
            resources.ApplyResources(this.ribbonButton_Element_Graphic_Line, "ribbonButton_Element_Graphic_Line");
            this.ribbonButton_Element_Graphic_Line.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic_Line.LargeImage")));
            this.ribbonButton_Element_Graphic_Line.Name = "ribbonButton_Element_Graphic_Line";
            this.ribbonButton_Element_Graphic_Line.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_Line_Click);
            // 
            // ribbonButton_Element_Graphic_Rectangle
            // 
            resources.ApplyResources(this.ribbonButton_Element_Graphic_Rectangle, "ribbonButton_Element_Graphic_Rectangle");
            this.ribbonButton_Element_Graphic_Rectangle.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic_Rectangle.LargeImage")));
            this.ribbonButton_Element_Graphic_Rectangle.Name = "ribbonButton_Element_Graphic_Rectangle";
            this.ribbonButton_Element_Graphic_Rectangle.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_Rectangle_Click);
            // 
            // ribbonButton_Element_Graphic_Ellipse
            // 
            resources.ApplyResources(this.ribbonButton_Element_Graphic_Ellipse, "ribbonButton_Element_Graphic_Ellipse");
            this.ribbonButton_Element_Graphic_Ellipse.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic_Ellipse.LargeImage")));
            this.ribbonButton_Element_Graphic_Ellipse.Name = "ribbonButton_Element_Graphic_Ellipse";
            this.ribbonButton_Element_Graphic_Ellipse.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_Ellipse_Click);
            // 
            // ribbonButton_Element_Graphic
            // 
            resources.ApplyResources(this.ribbonButton_Element_Graphic, "ribbonButton_Element_Graphic");
            this.ribbonButton_Element_Graphic.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic.LargeImage")));
            this.ribbonButton_Element_Graphic.Name = "ribbonButton_Element_Graphic";
            this.ribbonButton_Element_Graphic.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic.SmallImage")));
            this.ribbonButton_Element_Graphic.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_Click);
            // 
            // ribbonGallery_Element_Graphic
            // 
            resources.ApplyResources(this.ribbonGallery_Element_Graphic, "ribbonGallery_Element_Graphic");
            this.ribbonGallery_Element_Graphic.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonGallery_Element_Graphic.LargeImage")));
            this.ribbonGallery_Element_Graphic.Name = "ribbonGallery_Element_Graphic";
            // 
            // ribbonTab_Properties
            // 
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Position);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Rotation);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Element);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Font);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_DatetimeData);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_ShiftData);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_CounterData);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_GraphicData);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_TextData);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Paragraph);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Barcode);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Barcode_DataMatrix);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Barcode_GS1128);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Barcode_PDF417);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Barcode_QRCode);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Barcode_GS1DBExpStacked);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Barcode_Code128);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_DynaData);
            resources.ApplyResources(this.ribbonTab_Properties, "ribbonTab_Properties");
            this.ribbonTab_Properties.Name = "ribbonTab_Properties";
            // 
            // ribbonGroup_Position
            // 
            this.ribbonGroup_Position.Items.Add(this.ribbonTextBox_Element_Id);
            this.ribbonGroup_Position.Items.Add(this.ribbonTextBox_Element_Name);
            this.ribbonGroup_Position.Items.Add(this.ribbonTextBox_Element_Size);
            this.ribbonGroup_Position.Items.Add(this.ribbonNumericBox_Position_X);
            this.ribbonGroup_Position.Items.Add(this.ribbonNumericBox_Position_Y);
            this.ribbonGroup_Position.Items.Add(this.ribbonComboBox_Position_Unit);
            this.ribbonGroup_Position.Name = "ribbonGroup_Position";
            resources.ApplyResources(this.ribbonGroup_Position, "ribbonGroup_Position");
            // 
            // ribbonTextBox_Element_Id
            // 
            resources.ApplyResources(this.ribbonTextBox_Element_Id, "ribbonTextBox_Element_Id");
            this.ribbonTextBox_Element_Id.Name = "ribbonTextBox_Element_Id";
            this.ribbonTextBox_Element_Id.ReadOnly = true;
            // 
            // ribbonTextBox_Element_Name
            // 
            resources.ApplyResources(this.ribbonTextBox_Element_Name, "ribbonTextBox_Element_Name");
            this.ribbonTextBox_Element_Name.Name = "ribbonTextBox_Element_Name";
            this.ribbonTextBox_Element_Name.ChangeCommitted += new System.EventHandler(this.ribbonTextBox_Element_Name_ChangeCommitted);
            // 
            // ribbonTextBox_Element_Size
            // 
            resources.ApplyResources(this.ribbonTextBox_Element_Size, "ribbonTextBox_Element_Size");
            this.ribbonTextBox_Element_Size.Name = "ribbonTextBox_Element_Size";
            this.ribbonTextBox_Element_Size.ReadOnly = true;
            // 
            // ribbonNumericBox_Position_X
            // 
            resources.ApplyResources(this.ribbonNumericBox_Position_X, "ribbonNumericBox_Position_X");
            this.ribbonNumericBox_Position_X.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.ribbonNumericBox_Position_X.Name = "ribbonNumericBox_Position_X";
            this.ribbonNumericBox_Position_X.SpinButtonPressInterval = 20;
            this.ribbonNumericBox_Position_X.ValueChanged += new System.EventHandler(this.ribbonNumericBox_Position_ChangeCommitted);
            // 
            // ribbonNumericBox_Position_Y
            // 
            resources.ApplyResources(this.ribbonNumericBox_Position_Y, "ribbonNumericBox_Position_Y");
            this.ribbonNumericBox_Position_Y.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.ribbonNumericBox_Position_Y.Name = "ribbonNumericBox_Position_Y";
            this.ribbonNumericBox_Position_Y.SpinButtonPressInterval = 20;
            this.ribbonNumericBox_Position_Y.ValueChanged += new System.EventHandler(this.ribbonNumericBox_Position_ChangeCommitted);
            // 
            // ribbonComboBox_Position_Unit
            // 
            this.ribbonComboBox_Position_Unit.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_Position_Unit.Items.Add(this.ribbonButton_Position_Unit_Column);
            this.ribbonComboBox_Position_Unit.Items.Add(this.ribbonButton_Position_Unit_INCH);
            this.ribbonComboBox_Position_Unit.Items.Add(this.ribbonButton_Position_Unit_CM);
            this.ribbonComboBox_Position_Unit.Items.Add(this.ribbonButton_Position_Unit_MM);
            resources.ApplyResources(this.ribbonComboBox_Position_Unit, "ribbonComboBox_Position_Unit");
            this.ribbonComboBox_Position_Unit.MaxDropDownItems = 4;
            this.ribbonComboBox_Position_Unit.Name = "ribbonComboBox_Position_Unit";
            this.ribbonComboBox_Position_Unit.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBox_Position_Unit_SelectedIndexChanged);
            // 
            // ribbonButton_Position_Unit_Column
            // 
            this.ribbonButton_Position_Unit_Column.Name = "ribbonButton_Position_Unit_Column";
            resources.ApplyResources(this.ribbonButton_Position_Unit_Column, "ribbonButton_Position_Unit_Column");
            // 
            // ribbonButton_Position_Unit_INCH
            // 
            this.ribbonButton_Position_Unit_INCH.Name = "ribbonButton_Position_Unit_INCH";
            resources.ApplyResources(this.ribbonButton_Position_Unit_INCH, "ribbonButton_Position_Unit_INCH");
            // 
            // ribbonButton_Position_Unit_CM
            // 
            this.ribbonButton_Position_Unit_CM.Name = "ribbonButton_Position_Unit_CM";
            resources.ApplyResources(this.ribbonButton_Position_Unit_CM, "ribbonButton_Position_Unit_CM");
            // 
            // ribbonButton_Position_Unit_MM
            // 
            this.ribbonButton_Position_Unit_MM.Name = "ribbonButton_Position_Unit_MM";
            resources.ApplyResources(this.ribbonButton_Position_Unit_MM, "ribbonButton_Position_Unit_MM");
            // 
            // ribbonGroup_Rotation
            // 
            this.ribbonGroup_Rotation.Items.Add(this.ribbonToggleButton_Rotation0);
            this.ribbonGroup_Rotation.Items.Add(this.ribbonToggleButton_Rotation90);
            this.ribbonGroup_Rotation.Items.Add(this.ribbonToggleButton_Rotation180);
            this.ribbonGroup_Rotation.Items.Add(this.ribbonToggleButton_Rotation270);
            this.ribbonGroup_Rotation.Name = "ribbonGroup_Rotation";
            resources.ApplyResources(this.ribbonGroup_Rotation, "ribbonGroup_Rotation");
            // 
            // ribbonToggleButton_Rotation0
            // 
            this.ribbonToggleButton_Rotation0.CanDepress = false;
            resources.ApplyResources(this.ribbonToggleButton_Rotation0, "ribbonToggleButton_Rotation0");
            this.ribbonToggleButton_Rotation0.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation0.LargeImage")));
            this.ribbonToggleButton_Rotation0.Name = "ribbonToggleButton_Rotation0";
            this.ribbonToggleButton_Rotation0.Pressed = true;
            this.ribbonToggleButton_Rotation0.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation0.SmallImage")));
            this.ribbonToggleButton_Rotation0.ToggleGroupName = "rotation";
            this.ribbonToggleButton_Rotation0.PressedButtonChanged += new System.EventHandler(this.ribbonToggleButton_Rotation0_Click);
            // 
            // ribbonToggleButton_Rotation90
            // 
            this.ribbonToggleButton_Rotation90.CanDepress = false;
            resources.ApplyResources(this.ribbonToggleButton_Rotation90, "ribbonToggleButton_Rotation90");
            this.ribbonToggleButton_Rotation90.Name = "ribbonToggleButton_Rotation90";
            this.ribbonToggleButton_Rotation90.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation90.SmallImage")));
            this.ribbonToggleButton_Rotation90.ToggleGroupName = "rotation";
            // 
            // ribbonToggleButton_Rotation180
            // 
            this.ribbonToggleButton_Rotation180.CanDepress = false;
            resources.ApplyResources(this.ribbonToggleButton_Rotation180, "ribbonToggleButton_Rotation180");
            this.ribbonToggleButton_Rotation180.Name = "ribbonToggleButton_Rotation180";
            this.ribbonToggleButton_Rotation180.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation180.SmallImage")));
            this.ribbonToggleButton_Rotation180.ToggleGroupName = "rotation";
            // 
            // ribbonToggleButton_Rotation270
            // 
            this.ribbonToggleButton_Rotation270.CanDepress = false;
            resources.ApplyResources(this.ribbonToggleButton_Rotation270, "ribbonToggleButton_Rotation270");
            this.ribbonToggleButton_Rotation270.Name = "ribbonToggleButton_Rotation270";
            this.ribbonToggleButton_Rotation270.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation270.SmallImage")));
            this.ribbonToggleButton_Rotation270.ToggleGroupName = "rotation";
            // 
            // ribbonGroup_Element
            // 
            this.ribbonGroup_Element.Items.Add(this.ribbonCheckBox_ElementDoNotPrint);
            this.ribbonGroup_Element.Items.Add(this.ribbonCheckBox_ElementInversePrint);
            this.ribbonGroup_Element.Items.Add(this.ribbonCheckBox_ElementInvertPrint);
            this.ribbonGroup_Element.Items.Add(this.ribbonButton_ElementDoNotPrintCondition);
            this.ribbonGroup_Element.Items.Add(this.ribbonToggleButton_Element_PrintLighter);
            this.ribbonGroup_Element.Items.Add(this.ribbonToggleButton_SquidCheck);
            this.ribbonGroup_Element.Items.Add(this.ribbonNumericBox_Element_Tint);
            this.ribbonGroup_Element.Items.Add(this.ribbonLabel_Element_ExternalVerification);
            this.ribbonGroup_Element.Items.Add(this.ribbonComboBox_Element_ExternalVerification);
            this.ribbonGroup_Element.Items.Add(this.ribbonLabel_Element_BorderWidthSpace);
            this.ribbonGroup_Element.Items.Add(this.ribbonTextBox_Element_BorderWidth);
            this.ribbonGroup_Element.Items.Add(this.ribbonTextBox_Element_BorderSpace);
            this.ribbonGroup_Element.Name = "ribbonGroup_Element";
            resources.ApplyResources(this.ribbonGroup_Element, "ribbonGroup_Element");
            // 
            // ribbonCheckBox_ElementDoNotPrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_ElementDoNotPrint, "ribbonCheckBox_ElementDoNotPrint");
            this.ribbonCheckBox_ElementDoNotPrint.Name = "ribbonCheckBox_ElementDoNotPrint";
            this.ribbonCheckBox_ElementDoNotPrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_DoNotPrint_CheckedChanged);
            // 
            // ribbonCheckBox_ElementInversePrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_ElementInversePrint, "ribbonCheckBox_ElementInversePrint");
            this.ribbonCheckBox_ElementInversePrint.Name = "ribbonCheckBox_ElementInversePrint";
            this.ribbonCheckBox_ElementInversePrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_InversePrint_CheckedChanged);
            // 
            // ribbonCheckBox_ElementInvertPrint
            // 
            resources.ApplyResources(this.ribbonCheckBox_ElementInvertPrint, "ribbonCheckBox_ElementInvertPrint");
            this.ribbonCheckBox_ElementInvertPrint.Name = "ribbonCheckBox_ElementInvertPrint";
            this.ribbonCheckBox_ElementInvertPrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_InvertPrint_CheckedChanged);
            // 
            // ribbonButton_ElementDoNotPrintCondition
            // 
            this.ribbonButton_ElementDoNotPrintCondition.LargeImage = global::NorleRio.Orion.Properties.Resources.DNPFilter;
            this.ribbonButton_ElementDoNotPrintCondition.Name = "ribbonButton_ElementDoNotPrintCondition";
            resources.ApplyResources(this.ribbonButton_ElementDoNotPrintCondition, "ribbonButton_ElementDoNotPrintCondition");
            this.ribbonButton_ElementDoNotPrintCondition.Click += new System.EventHandler(this.ribbonButton_ElementDoNotPrintCondition_Click);
            // 
            // ribbonToggleButton_Element_PrintLighter
            // 
            this.ribbonToggleButton_Element_PrintLighter.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Element_PrintLighter.LargeImage")));
            this.ribbonToggleButton_Element_PrintLighter.Name = "ribbonToggleButton_Element_PrintLighter";
            resources.ApplyResources(this.ribbonToggleButton_Element_PrintLighter, "ribbonToggleButton_Element_PrintLighter");
            this.ribbonToggleButton_Element_PrintLighter.PressedChanged += new System.EventHandler(this.ribbonToggleButton_PrintLighter_PressedChanged);
            // 
            // ribbonToggleButton_SquidCheck
            // 
            this.ribbonToggleButton_SquidCheck.LargeImage = global::NorleRio.Orion.Properties.Resources.SquidCheck32;
            this.ribbonToggleButton_SquidCheck.Name = "ribbonToggleButton_SquidCheck";
            this.ribbonToggleButton_SquidCheck.SmallImage = global::NorleRio.Orion.Properties.Resources.SquidCheck16;
            resources.ApplyResources(this.ribbonToggleButton_SquidCheck, "ribbonToggleButton_SquidCheck");
            this.ribbonToggleButton_SquidCheck.PressedChanged += new System.EventHandler(this.ribbonToggleButton_SquidCheck_PressedChanged);
            // 
            // ribbonNumericBox_Element_Tint
            // 
            resources.ApplyResources(this.ribbonNumericBox_Element_Tint, "ribbonNumericBox_Element_Tint");
            this.ribbonNumericBox_Element_Tint.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.ribbonNumericBox_Element_Tint.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.ribbonNumericBox_Element_Tint.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.ribbonNumericBox_Element_Tint.Name = "ribbonNumericBox_Element_Tint";
            this.ribbonNumericBox_Element_Tint.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.ribbonNumericBox_Element_Tint.ValueChanged += new System.EventHandler(this.ribbonNumericBox_Element_Tint_ValueChanged);
            // 
            // ribbonLabel_Element_ExternalVerification
            // 
            this.ribbonLabel_Element_ExternalVerification.Name = "ribbonLabel_Element_ExternalVerification";
            resources.ApplyResources(this.ribbonLabel_Element_ExternalVerification, "ribbonLabel_Element_ExternalVerification");
            // 
            // ribbonComboBox_Element_ExternalVerification
            // 
            this.ribbonComboBox_Element_ExternalVerification.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_Element_ExternalVerification.Name = "ribbonComboBox_Element_ExternalVerification";
            resources.ApplyResources(this.ribbonComboBox_Element_ExternalVerification, "ribbonComboBox_Element_ExternalVerification");
            this.ribbonComboBox_Element_ExternalVerification.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBox_Element_ExternalVerification_SelectedIndexChanged);
            // 
            // ribbonLabel_Element_BorderWidthSpace
            // 
            this.ribbonLabel_Element_BorderWidthSpace.Name = "ribbonLabel_Element_BorderWidthSpace";
            resources.ApplyResources(this.ribbonLabel_Element_BorderWidthSpace, "ribbonLabel_Element_BorderWidthSpace");
            // 
            // ribbonGroup_Font
            // 
            this.ribbonGroup_Font.Items.Add(this.ribbonComboBox_Font);
            this.ribbonGroup_Font.Items.Add(this.ribbonComboBox_Font_Height);
            this.ribbonGroup_Font.Items.Add(this.ribbonToolBar_Font_BottomToolbar);
            this.ribbonGroup_Font.Items.Add(this.ribbonSeparator_Font);
            this.ribbonGroup_Font.Items.Add(this.ribbonNumericBox_Font_CharacterSpace);
            this.ribbonGroup_Font.Items.Add(this.ribbonNumericBox_Font_LineSpace);
            this.ribbonGroup_Font.Items.Add(this.ribbonComboBox_Font_WidthX);
            this.ribbonGroup_Font.Name = "ribbonGroup_Font";
            resources.ApplyResources(this.ribbonGroup_Font, "ribbonGroup_Font");
            this.ribbonGroup_Font.Visible = false;
            // 
            // ribbonComboBox_Font
            // 
            this.ribbonComboBox_Font.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Font, "ribbonComboBox_Font");
            this.ribbonComboBox_Font.MaxDropDownItems = 32;
            this.ribbonComboBox_Font.Name = "ribbonComboBox_Font";
            this.ribbonComboBox_Font.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBox_Font_SelectedIndexChanged);
            // 
            // ribbonComboBox_Font_Height
            // 
            resources.ApplyResources(this.ribbonComboBox_Font_Height, "ribbonComboBox_Font_Height");
            this.ribbonComboBox_Font_Height.MaxDropDownItems = 32;
            this.ribbonComboBox_Font_Height.Name = "ribbonComboBox_Font_Height";
            this.ribbonComboBox_Font_Height.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonComboBox_NumericOnly_KeyPress);
            this.ribbonComboBox_Font_Height.ChangeCommitted += new System.EventHandler(this.ribbonComboBox_Font_Height_ChangeCommitted);
            // 
            // ribbonToolBar_Font_BottomToolbar
            // 
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonButton_Font_Bold);
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonButton_Font_Italic);
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonButton_Font_Underline);
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonButton_Font_Strikeout);
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonSeparator_Font_Separator);
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonButton_Font_GrowFont);
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonButton_Font_ShrinkFont);
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonSeparator_Font_Separator2);
            this.ribbonToolBar_Font_BottomToolbar.Items.Add(this.ribbonButton_Font_Point);
            resources.ApplyResources(this.ribbonToolBar_Font_BottomToolbar, "ribbonToolBar_Font_BottomToolbar");
            this.ribbonToolBar_Font_BottomToolbar.Name = "ribbonToolBar_Font_BottomToolbar";
            // 
            // ribbonButton_Font_Bold
            // 
            this.ribbonButton_Font_Bold.Name = "ribbonButton_Font_Bold";
            resources.ApplyResources(this.ribbonButton_Font_Bold, "ribbonButton_Font_Bold");
            this.ribbonButton_Font_Bold.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_Bold.SmallImage")));
            this.ribbonButton_Font_Bold.PressedChanged += new System.EventHandler(this.ribbonButton_Font_Bold_PressedChanged);
            // 
            // ribbonButton_Font_Italic
            // 
            this.ribbonButton_Font_Italic.Name = "ribbonButton_Font_Italic";
            resources.ApplyResources(this.ribbonButton_Font_Italic, "ribbonButton_Font_Italic");
            this.ribbonButton_Font_Italic.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_Italic.SmallImage")));
            this.ribbonButton_Font_Italic.PressedChanged += new System.EventHandler(this.ribbonButton_Font_Italic_PressedChanged);
            // 
            // ribbonButton_Font_Underline
            // 
            this.ribbonButton_Font_Underline.Name = "ribbonButton_Font_Underline";
            resources.ApplyResources(this.ribbonButton_Font_Underline, "ribbonButton_Font_Underline");
            this.ribbonButton_Font_Underline.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_Underline.SmallImage")));
            this.ribbonButton_Font_Underline.PressedChanged += new System.EventHandler(this.ribbonButton_Font_Underline_PressedChanged);
            // 
            // ribbonButton_Font_Strikeout
            // 
            this.ribbonButton_Font_Strikeout.Name = "ribbonButton_Font_Strikeout";
            resources.ApplyResources(this.ribbonButton_Font_Strikeout, "ribbonButton_Font_Strikeout");
            this.ribbonButton_Font_Strikeout.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_Strikeout.SmallImage")));
            this.ribbonButton_Font_Strikeout.PressedChanged += new System.EventHandler(this.ribbonButton_Font_Strikeout_PressedChanged);
            // 
            // ribbonSeparator_Font_Separator
            // 
            this.ribbonSeparator_Font_Separator.Name = "ribbonSeparator_Font_Separator";
            // 
            // ribbonButton_Font_GrowFont
            // 
            this.ribbonButton_Font_GrowFont.Name = "ribbonButton_Font_GrowFont";
            resources.ApplyResources(this.ribbonButton_Font_GrowFont, "ribbonButton_Font_GrowFont");
            this.ribbonButton_Font_GrowFont.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_GrowFont.SmallImage")));
            this.ribbonButton_Font_GrowFont.Click += new System.EventHandler(this.ribbonButton_Font_GrowFont_Click);
            // 
            // ribbonButton_Font_ShrinkFont
            // 
            this.ribbonButton_Font_ShrinkFont.Name = "ribbonButton_Font_ShrinkFont";
            resources.ApplyResources(this.ribbonButton_Font_ShrinkFont, "ribbonButton_Font_ShrinkFont");
            this.ribbonButton_Font_ShrinkFont.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_ShrinkFont.SmallImage")));
            this.ribbonButton_Font_ShrinkFont.Click += new System.EventHandler(this.ribbonButton_Font_ShrinkFont_Click);
            // 
            // ribbonSeparator_Font_Separator2
            // 
            this.ribbonSeparator_Font_Separator2.Name = "ribbonSeparator_Font_Separator2";
            // 
            // ribbonButton_Font_Point
            // 
            this.ribbonButton_Font_Point.Name = "ribbonButton_Font_Point";
            resources.ApplyResources(this.ribbonButton_Font_Point, "ribbonButton_Font_Point");
            // 
            // ribbonSeparator_Font
            // 
            this.ribbonSeparator_Font.Name = "ribbonSeparator_Font";
            // 
            // ribbonNumericBox_Font_CharacterSpace
            // 
            resources.ApplyResources(this.ribbonNumericBox_Font_CharacterSpace, "ribbonNumericBox_Font_CharacterSpace");
            this.ribbonNumericBox_Font_CharacterSpace.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.ribbonNumericBox_Font_CharacterSpace.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.ribbonNumericBox_Font_CharacterSpace.Name = "ribbonNumericBox_Font_CharacterSpace";
            this.ribbonNumericBox_Font_CharacterSpace.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.ribbonNumericBox_Font_CharacterSpace.ValueChanged += new System.EventHandler(this.ribbonNumericBox_Font_CharacterSpace_ValueChanged);
            // 
            // ribbonNumericBox_Font_LineSpace
            // 
            resources.ApplyResources(this.ribbonNumericBox_Font_LineSpace, "ribbonNumericBox_Font_LineSpace");
            this.ribbonNumericBox_Font_LineSpace.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.ribbonNumericBox_Font_LineSpace.Minimum = new decimal(new int[] { 10, 0, 0, -2147483648 });
            this.ribbonNumericBox_Font_LineSpace.Name = "ribbonNumericBox_Font_LineSpace";
            this.ribbonNumericBox_Font_LineSpace.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.ribbonNumericBox_Font_LineSpace.ValueChanged += new System.EventHandler(this.ribbonNumericBox_Font_LineSpace_ValueChanged);
            // 
            // ribbonComboBox_Font_WidthX
            // 
            this.ribbonComboBox_Font_WidthX.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            resources.ApplyResources(this.ribbonComboBox_Font_WidthX, "ribbonComboBox_Font_WidthX");
            this.ribbonComboBox_Font_WidthX.MaxDropDownItems = 32;
            this.ribbonComboBox_Font_WidthX.Name = "ribbonComboBox_Font_WidthX";
            this.ribbonComboBox_Font_WidthX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonComboBox_NumericDecimalOnly_KeyPress);
            this.ribbonComboBox_Font_WidthX.ChangeCommitted += new System.EventHandler(this.ribbonComboBox_Font_WidthX_ChangeCommitted);
            // 
            // ribbonGroup_DatetimeData
            // 
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonToolBar_Datetime_Format);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonCheckBox_Datetime_HoldDateTime);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonSeparator_DateTime_1);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonToolBar_Datetime_MonthOffset);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonToolBar_Datetime_DayOffset);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonTimePicker_Datetime_TimeOffset);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonTimePicker_Datetime_StartofDay);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonCheckBox_Datetime_Midnight24);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonSeparator_DateTime_Customize);
            this.ribbonGroup_DatetimeData.Items.Add(this.ribbonButton_Datetime_Customize);
            this.ribbonGroup_DatetimeData.Name = "ribbonGroup_DatetimeData";
            resources.ApplyResources(this.ribbonGroup_DatetimeData, "ribbonGroup_DatetimeData");
            this.ribbonGroup_DatetimeData.Visible = false;
            // 
            // ribbonToolBar_Datetime_Format
            // 
            this.ribbonToolBar_Datetime_Format.Items.Add(this.ribbonComboBox_Datetime_Format);
            this.ribbonToolBar_Datetime_Format.Items.Add(this.ribbonSplitButton_Datatime_DBFormat);
            this.ribbonToolBar_Datetime_Format.Name = "ribbonToolBar_Datetime_Format";
            // 
            // ribbonComboBox_Datetime_Format
            // 
            resources.ApplyResources(this.ribbonComboBox_Datetime_Format, "ribbonComboBox_Datetime_Format");
            this.ribbonComboBox_Datetime_Format.MaxDropDownItems = 32;
            this.ribbonComboBox_Datetime_Format.Name = "ribbonComboBox_Datetime_Format";
            this.ribbonComboBox_Datetime_Format.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonComboBox_Datetime_Format_KeyPress);
            this.ribbonComboBox_Datetime_Format.TextChanged += new System.EventHandler(this.ribbonComboBox_Datetime_Format_TextChanged);
            this.ribbonComboBox_Datetime_Format.ChangeCommitted += new System.EventHandler(this.ribbon_DateTimeProperties_ChangeCommitted);
            // 
            // ribbonSplitButton_Datatime_DBFormat
            // 
            this.ribbonSplitButton_Datatime_DBFormat.Name = "ribbonSplitButton_Datatime_DBFormat";
            this.ribbonSplitButton_Datatime_DBFormat.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonSplitButton_Datatime_DBFormat.SmallImage")));
            // 
            // ribbonCheckBox_Datetime_HoldDateTime
            // 
            this.ribbonCheckBox_Datetime_HoldDateTime.Name = "ribbonCheckBox_Datetime_HoldDateTime";
            resources.ApplyResources(this.ribbonCheckBox_Datetime_HoldDateTime, "ribbonCheckBox_Datetime_HoldDateTime");
            this.ribbonCheckBox_Datetime_HoldDateTime.CheckedChanged += new System.EventHandler(this.ribbon_DateTimeProperties_ChangeCommitted);
            // 
            // ribbonSeparator_DateTime_1
            // 
            this.ribbonSeparator_DateTime_1.Name = "ribbonSeparator_DateTime_1";
            // 
            // ribbonToolBar_Datetime_MonthOffset
            // 
            this.ribbonToolBar_Datetime_MonthOffset.Items.Add(this.ribbonNumericBox_Datetime_MonthOffset);
            this.ribbonToolBar_Datetime_MonthOffset.Items.Add(this.ribbonButton_Datetime_MonthOffset);
            this.ribbonToolBar_Datetime_MonthOffset.Name = "ribbonToolBar_Datetime_MonthOffset";
            // 
            // ribbonNumericBox_Datetime_MonthOffset
            // 
            resources.ApplyResources(this.ribbonNumericBox_Datetime_MonthOffset, "ribbonNumericBox_Datetime_MonthOffset");
            this.ribbonNumericBox_Datetime_MonthOffset.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.ribbonNumericBox_Datetime_MonthOffset.Minimum = new decimal(new int[] { 999, 0, 0, -2147483648 });
            this.ribbonNumericBox_Datetime_MonthOffset.Name = "ribbonNumericBox_Datetime_MonthOffset";
            this.ribbonNumericBox_Datetime_MonthOffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.ribbonNumericBox_Datetime_MonthOffset.ValueChanged += new System.EventHandler(this.ribbon_DateTimeProperties_ChangeCommitted);
            // 
            // ribbonButton_Datetime_MonthOffset
            // 
            this.ribbonButton_Datetime_MonthOffset.Name = "ribbonButton_Datetime_MonthOffset";
            this.ribbonButton_Datetime_MonthOffset.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Datetime_MonthOffset.SmallImage")));
            this.ribbonButton_Datetime_MonthOffset.Click += new System.EventHandler(this.ribbonButton_Datetime_MonthOffset_Click);
            // 
            // ribbonToolBar_Datetime_DayOffset
            // 
            this.ribbonToolBar_Datetime_DayOffset.Items.Add(this.ribbonNumericBox_Datetime_DayOffset);
            this.ribbonToolBar_Datetime_DayOffset.Items.Add(this.ribbonButton_Datetime_DayOffset);
            this.ribbonToolBar_Datetime_DayOffset.Items.Add(this.ribbonSplitButton_Datatime_DBOffset);
            resources.ApplyResources(this.ribbonToolBar_Datetime_DayOffset, "ribbonToolBar_Datetime_DayOffset");
            this.ribbonToolBar_Datetime_DayOffset.Name = "ribbonToolBar_Datetime_DayOffset";
            // 
            // ribbonNumericBox_Datetime_DayOffset
            // 
            resources.ApplyResources(this.ribbonNumericBox_Datetime_DayOffset, "ribbonNumericBox_Datetime_DayOffset");
            this.ribbonNumericBox_Datetime_DayOffset.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.ribbonNumericBox_Datetime_DayOffset.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.ribbonNumericBox_Datetime_DayOffset.Name = "ribbonNumericBox_Datetime_DayOffset";
            this.ribbonNumericBox_Datetime_DayOffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ribbonNumericBox_LimitMinMax_KeyPress);
            this.ribbonNumericBox_Datetime_DayOffset.ValueChanged += new System.EventHandler(this.ribbon_DateTimeProperties_ChangeCommitted);
            // 
            // ribbonButton_Datetime_DayOffset
            // 
            this.ribbonButton_Datetime_DayOffset.Name = "ribbonButton_Datetime_DayOffset";
            this.ribbonButton_Datetime_DayOffset.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Datetime_DayOffset.SmallImage")));
            this.ribbonButton_Datetime_DayOffset.Click += new System.EventHandler(this.ribbonButton_Datetime_DayOffset_Click);
            // 
            // ribbonSplitButton_Datatime_DBOffset
            // 
            this.ribbonSplitButton_Datatime_DBOffset.Name = "ribbonSplitButton_Datatime_DBOffset";
            this.ribbonSplitButton_Datatime_DBOffset.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonSplitButton_Datatime_DBOffset.SmallImage")));
            // 
            // ribbonTimePicker_Datetime_TimeOffset
            // 
            resources.ApplyResources(this.ribbonTimePicker_Datetime_TimeOffset, "ribbonTimePicker_Datetime_TimeOffset");
            this.ribbonTimePicker_Datetime_TimeOffset.Name = "ribbonTimePicker_Datetime_TimeOffset";
        }
    }
}

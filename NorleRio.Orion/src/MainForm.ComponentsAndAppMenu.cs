/*
 * Builds the main window's ribbon by creating every ribbon, status-bar, docking and timer
 * component, pausing layout, attaching the application menu, tabs and click handlers, then calling
 * the numbered InitializeComponentPart methods.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.UIMessageEditor;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Properties;
using Neodynamic.WinControls.BarcodeProfessional;
using NorleRio.Orion.UIAutoDataServer;
using NorleRio.Orion.UIOperatorTablet;

namespace NorleRio.Orion
{
    public partial class MainForm : C1.Win.C1Ribbon.C1RibbonForm, System.Windows.Forms.IMessageFilter
    {
        #region C1Ribbon Components

        /// <summary>
        /// The later part methods run last, once every component above exists and the containers
        /// are still in BeginInit and SuspendLayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainRibbon = new C1.Win.C1Ribbon.C1Ribbon();
            this.ribbonAppMenu = new C1.Win.C1Ribbon.RibbonApplicationMenu();
            this.ribbonButton_App_Activate = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_Options = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_Exit = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_New = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_Open = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_OpenFile = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_Save = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_SaveAs = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_SaveSelectedAsBmp = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_Close = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator12 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_App_SendToPrinter = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_ExportToUSBDisk = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_App_1 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_App_Print = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_App_PrintPreview = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator10 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonMenu_App_HelpMenu = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonButton_App_Help_About = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_App_Help_Sep = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_App_Help_MoreDocumentation = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonBottomToolBar1 = new C1.Win.C1Ribbon.RibbonBottomToolBar();
            this.ribbonConfigToolBar1 = new C1.Win.C1Ribbon.RibbonConfigToolBar();
            this.logoutRibbonButton = new C1.Win.C1Ribbon.RibbonButton();
            this.quickOperatorModeRibbonButton = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSplitButton_Language = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonToggleButton_Lang_en = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Minimize = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Expand = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonContextualTabGroup_Message = new C1.Win.C1Ribbon.RibbonContextualTabGroup();
            this.ribbonTab_Message = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup_Message_File = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_File_New = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_File_Open = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_File_OpenFile = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_File_Save = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_File_SaveAs = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_File_Close = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Message_Tools = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Message_Tools_SendToPrinter = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Message_Tools_ExportToUSBDisk = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Tools_Separator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Message_Tools_InkUsage = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Message_Clipboard = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Message_Undo = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Message_Redo = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator7 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Clipboard_Paste = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Clipboard_PasteAndScale = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonToggleButton_Clipboard_PasteScaleFit = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Clipboard_PasteScaleSameWidth = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Clipboard_PasteScaleSameHeight = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Clipboard_PasteScaleSameWidthHeight = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Clipboard_Cut = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Clipboard_Copy = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Clipboard_Delete = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Message_Arrange = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonMenu_Arrange_Align = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonButton_Align_Left = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Align_Center = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Align_Right = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Align_Separator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Align_Top = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Align_Middle = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Align_Bottom = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Align_Separator2 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Moveto_Left_Most = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Moveto_Center = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Moveto_Right_Most = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Moveto_Left_Most_FlatBox = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Moveto_Center_FlatBox = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Moveto_Right_Most_FlatBox = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Align_Separator3 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Moveto_Top_Most = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Moveto_Middle = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Moveto_Middle_Substrate = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Moveto_Bottom_Most = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonMenu_Arrange_AutoSpace = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonButton_AutoSpace_DistributeHorizontally = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_AutoSpace_DistributeVertically = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_AutoSpace_Separator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_AutoSpace_Horizontal = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_AutoSpace_Vertical = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_AutoSpace_VerticalTight = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonToggleButton_Locked = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonGroup_MessageElement = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBox_DoNotPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_InversePrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_InvertPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup_MessagePrinthead = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBox_PrintheadInversePrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_PrintheadInvertPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonButton_PrintheadVerticalSpace = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_PrintheadXHits = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonNumericBox_PrintheadXHits = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonComboBox_PrintheadCopyOfHead = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_PrintheadCopyOffset = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonCheckBox_PrintheadEnablePrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup_MessagePrinter = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_PrinterDatabase = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_DatabaseDataPreview = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_DBCalcField = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Database = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonToggleButton_ShareCounters = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_CountInkEveryPrint = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonLabel_RasterMode = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonComboBox_RasterMode = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_PrinterMoreSettings = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_RasterMode = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonCheckBox_PrinterPreBuild = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_PrinterOneShotMode = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_PrinterPrintWithoutAD = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_RepeatMode = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonSeparator_RepeatModeSeperator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonToggleButton_ContinuousLineMode = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonNumericBox_RepeatLength = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonComboBox_RepeatLengthUnit = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_RepeatLengthUnit_Column = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_RepeatLengthUnit_INCH = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_RepeatLengthUnit_CM = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_RepeatLengthUnit_MM = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonNumericBox_RepeatQuantity = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonToggleButton_NoPhotocellBlocked = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonTab_Insert = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup_Insert_Element = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Element_Text = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_ParaText = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Date = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Time = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Shift = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Counter = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Barcode = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Insert_CalcField = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Element_CalcField_CalcField = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_CalcField_VPCode = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Insert_GraphicElement = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Graphic_Line = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Graphic_Rectangle = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Graphic_Ellipse = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Element_Graphic = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGallery_Element_Graphic = new C1.Win.C1Ribbon.RibbonGallery();
            this.ribbonTab_Properties = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup_Position = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonTextBox_Element_Id = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonTextBox_Element_Name = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonTextBox_Element_Size = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonNumericBox_Position_X = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Position_Y = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonComboBox_Position_Unit = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_Position_Unit_Column = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Position_Unit_INCH = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Position_Unit_CM = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Position_Unit_MM = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Rotation = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonToggleButton_Rotation0 = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Rotation90 = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Rotation180 = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Rotation270 = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonGroup_Element = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBox_ElementDoNotPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_ElementInversePrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_ElementInvertPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonButton_ElementDoNotPrintCondition = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonToggleButton_Element_PrintLighter = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_SquidCheck = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonNumericBox_Element_Tint = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonLabel_Element_ExternalVerification = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonComboBox_Element_ExternalVerification = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonLabel_Element_BorderWidthSpace = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonGroup_Font = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonComboBox_Font = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Font_Height = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonToolBar_Font_BottomToolbar = new C1.Win.C1Ribbon.RibbonToolBar();
            this.ribbonButton_Font_Bold = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Font_Italic = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Font_Underline = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Font_Strikeout = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonSeparator_Font_Separator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Font_GrowFont = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Font_ShrinkFont = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Font_Separator2 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Font_Point = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Font = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonNumericBox_Font_CharacterSpace = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Font_LineSpace = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonComboBox_Font_WidthX = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonGroup_DatetimeData = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonToolBar_Datetime_Format = new C1.Win.C1Ribbon.RibbonToolBar();
            this.ribbonComboBox_Datetime_Format = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonSplitButton_Datatime_DBFormat = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonCheckBox_Datetime_HoldDateTime = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonSeparator_DateTime_1 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonToolBar_Datetime_MonthOffset = new C1.Win.C1Ribbon.RibbonToolBar();
            this.ribbonNumericBox_Datetime_MonthOffset = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonButton_Datetime_MonthOffset = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonToolBar_Datetime_DayOffset = new C1.Win.C1Ribbon.RibbonToolBar();
            this.ribbonNumericBox_Datetime_DayOffset = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonButton_Datetime_DayOffset = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSplitButton_Datatime_DBOffset = new C1.Win.C1Ribbon.RibbonSplitButton();
            this.ribbonTimePicker_Datetime_TimeOffset = new C1.Win.C1Ribbon.RibbonTimePicker();
            this.ribbonTimePicker_Datetime_StartofDay = new C1.Win.C1Ribbon.RibbonTimePicker();
            this.ribbonCheckBox_Datetime_Midnight24 = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonSeparator_DateTime_Customize = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Datetime_Customize = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_ShiftData = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonComboBox_TotalShifts = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonTimePicker_StartTime1 = new C1.Win.C1Ribbon.RibbonTimePicker();
            this.ribbonTimePicker_StartTime2 = new C1.Win.C1Ribbon.RibbonTimePicker();
            this.ribbonLabel_ShiftSep1 = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonTextBox_Shift1 = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonTextBox_Shift2 = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonLabel31 = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonSeparator_Shift = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel_ShiftSep2 = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonTimePicker_StartTime3 = new C1.Win.C1Ribbon.RibbonTimePicker();
            this.ribbonTimePicker_StartTime4 = new C1.Win.C1Ribbon.RibbonTimePicker();
            this.ribbonButton_MoreShifts = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonLabel_ShiftSep3 = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonTextBox_Shift3 = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonTextBox_Shift4 = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonGroup_CounterData = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonComboBox_Counter_Type = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Counter_Trigger = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_Counter_PrintTrigger = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonComboBox_Counter_Direction = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_Direction_Up = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Direction_Down = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonNumericBox_Counter_Start = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Counter_Stop = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Counter_Current = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonTextBox_Counter_Start = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonTextBox_Counter_Stop = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonTextBox_Counter_Current = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonNumericBox_Counter_Step = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonComboBox_Counter_Padding = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_Padding_None = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Padding_Zero = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Padding_Space = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonComboBox_Counter_Justification = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_Counter_Justification_Left = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Counter_Justification_Center = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Counter_Justification_Right = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Counter = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonComboBox_Counter_AutoReset = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_Counter_AutoReset_No = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Counter_AutoReset_Daily = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonTimePicker_Counter_ResetTime = new C1.Win.C1Ribbon.RibbonTimePicker();
            this.ribbonCheckBox_Counter_Recall = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_Counter_Lowercase = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonToggleButton_Counter_Rollover_Signal = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonGroup_GraphicData = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Graphic_Browse = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonToggleButton_ResizeByPixel = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_ResizeByPercent = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonNumericBox_Graphic_ScaleWidth = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Graphic_ScaleHeight = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Graphic_Tint = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonCheckBox_Graphic_KeepAspectRatio = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_Graphic_Fill = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonNumericBox_Graphic_LineThickness = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonCheckBox_AutoGrayscale = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonNumericBox_GrayLevelThreshold = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonGroup_TextData = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonTextBox_Data_Text = new NorleRio.Orion.UI.RibbonMultilineTextBox();
            this.ribbonToolBar_Data_BottomToolbar = new C1.Win.C1Ribbon.RibbonToolBar();
            this.ribbonComboBox_Data_Embed = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonButton_Data_Embed = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Data_NewLine = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Data_GS1AI = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Data_More = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Paragraph = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonToggleButton_Text_LeftJustified = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Text_CenterJustified = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Text_RightJustified = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Text_Justify = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonSeparator_Text_Para = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonCheckBox_Text_AllowSetHeight = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_Text_AutoFontSize = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonNumericBox_Text_MaxFontSize = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonSeparator_Text_ParaAlign = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonToggleButton_Text_AlignTop = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Text_AlignMiddle = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Text_AlignBottom = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonGroup_Barcode = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonComboBox_Barcode_Symbology = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_TextPosition = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_BearerBars = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_Height = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_TextHeight = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_BearerBarsMultiplier = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonSeparator_Barcode = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonComboBox_Barcode_Ratio = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_NarrowBar = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_SpreadFactor = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonCheckBox_Barcode_CheckDigit = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_Barcode_DisplayCheckDigit = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_Barcode_StartStopChar = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup_Barcode_DataMatrix = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonComboBox_Barcode_DataMatrix_Encoding = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_DataMatrix_Format = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonCheckBox_Barcode_DataMatrix_Mirror = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup_Barcode_GS1128 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonComboBox_Barcode_GS1128_Format = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonGroup_Barcode_PDF417 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonNumericBox_Barcode_PDF417_Cols = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Barcode_PDF417_Rows = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonCheckBox_Barcode_PDF417_Truncated = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonComboBox_Barcode_PDF417_Encoding = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_PDF417_ECLevel = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_PDF417_Version = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonTextBox_Barcode_PDF417_FileID = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonNumericBox_Barcode_PDF417_SegmentCount = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Barcode_PDF417_SegmentIndex = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonGroup_Barcode_QRCode = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonComboBox_Barcode_QRCode_Encoding = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_QRCode_Version = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonComboBox_Barcode_QRCode_ECLevel = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonGroup_Barcode_GS1DBExpStacked = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonLabel_Barcode_GS1DBExpStacked_SegPerRow = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonComboBox_Barcode_GS1DBExpStacked_SegPerRow = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonGroup_Barcode_Code128 = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBox_Barcode_Code128_SuppressCodeC = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonNumericBox_Barcode_Code128_Scaling = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonGroup_DynaData = new C1.Win.C1Ribbon.RibbonGroup();
            this.userDataToggleButton = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.autoDataToggleButton = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.dbDataToggleButton = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonSeparatorDynaData = new C1.Win.C1Ribbon.RibbonSeparator();
            this.autoDataIndexTextBox = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.autoDataSizeTextBox = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.userDataPromptTextBox = new C1.Win.C1Ribbon.RibbonTextBox();
            this.userDataDefaultDataTextBox = new C1.Win.C1Ribbon.RibbonTextBox();
            this.userDataMaxCharsTextBox = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.userDataPromptFromOrionCheckBox = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.userDataAllowBlankDataCheckBox = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.userDataNumericOnlyCheckBox = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.userDataValueListRibbonButton = new C1.Win.C1Ribbon.RibbonButton();
            this.dbDataFieldComboBox = new C1.Win.C1Ribbon.RibbonComboBox();
            this.dbDataFieldTrimRibbonCheckBox = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.dbDataFieldOriginalSizeRibbonCheckBox = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.dbDataFieldFormatButton = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonContextualTabGroup_Printer = new C1.Win.C1Ribbon.RibbonContextualTabGroup();
            this.ribbonTab_PrinterTools = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup_Tools_Connection = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Connection_Connect = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Connection_Disconnect = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Tools_Configuration = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Configuration_Reload = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Configuration_Apply = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Configuration_Save = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Configuration_EmailTo = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Tools_Tools = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Tools_StartPrinting = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_StopPrinting = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_Purge = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_Fill = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_FileClean = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_SyncDatetime = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_CustomizeKeyboard = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_UploadFile = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_StartStopOperatorMode = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_ResetCalibration = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Tools_Status = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonLabel_Status_ProductionCounter = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonTextBox_Status_ProductionCounter = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonButton_Status_ProductionCounterReset = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Status_PurgeCount = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel_Status_PurgeCount = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonTextBox_Status_PurgeCount = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonLabel_Status_PurgeCount_Placeholder = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonSeparator_Status_Separator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel_Status_InkLevel = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonProgressBar_Status_InkLevel = new C1.Win.C1Ribbon.RibbonProgressBar();
            this.ribbonButton_Status_InkLevelResetToFull = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonQat = new C1.Win.C1Ribbon.RibbonQat();
            this.ribbonTab_Home = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup_Home_Message = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Message_New = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Message_Open = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Message_OpenFile = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Document_Close = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator3 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Message_SendToPrinter = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Message_ExportToUSBDisk = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Message_Management = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Home_PrintNode = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_PrintNode_AddPrintNode = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_PrintNode_AddSubstrate = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_PrintNode_AddPrinter = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator1 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_PrintNode_Properties = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_PrintNode_ConfigurePrinter = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator2 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_PrintNode_Delete = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Home_Tools = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Tools_OperatorMode = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Tools_DatabaseServer = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Tools_AutoDataServer = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Tools_APIServer = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Tools_SquidCheckLog = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_Tools_RandomCode = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Tools_Sep1 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Tools_UpgradePrinters = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonTab_View = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup_View_TogglePanel = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_TogglePanel_PrintNodeExplorer = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_TogglePanel_MessageExplorer = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonButton_TogglePanel_PrinterConnections = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonGroup_View_Zoom = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Zoom_ZoomIn = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Zoom_ZoomOut = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Zoom_Separator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonMenu_Zoom_ZoomTo = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonButton_ZoomTo_Scale50 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_ZoomTo_Scale100 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_ZoomTo_Scale200 = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_ZoomTo_Separator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_ZoomTo_SelectionView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_ZoomTo_MessageView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_ZoomTo_SubstrateView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_ZoomTo_PrintheadView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_ZoomTo_EntireLayoutView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_View_HideShow = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBox_HideShow_Ruler = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_HideShow_Grid = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_HideShow_Printhead = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup_View_Unit = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonToggleButton_Unit_Inches = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Unit_Millimeters = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Unit_Centimeters = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonGroup_View_DateTimeDisplay = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonToggleButton_DateTimeDisplay_WindowsCode = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_DateTimeDisplay_PrinterCode = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_DateTimeDisplay_RealData = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonCheckBox_DatetimeDisplay_DynaInfo = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup_View_Window = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonMenu_Window_SwitchWindows = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonTopToolBar1 = new C1.Win.C1Ribbon.RibbonTopToolBar();
            this.mainStatusBar = new C1.Win.C1Ribbon.C1StatusBar();
            this.ribbonButton_Status = new C1.Win.C1Ribbon.RibbonButton();
            this.updateAvailableRibbonButton = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator_Status_R0 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel_Position = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonSeparator_Status_R1 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel_Size = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonSeparator_R2 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel_ElementId = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonSeparator_R3 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel_ElementPath = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonSeparator_R4 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_SelectionView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_MessageView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_SubstrateView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_PrintheadView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_EntireLayoutView = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonLabel_ZoomFactor = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonTrackBar_ZoomFactor = new C1.Win.C1Ribbon.RibbonTrackBar();
            this.navigatorDockingPanel = new C1.Win.C1Command.C1CommandDock();
            this.navigatorDockingTab = new C1.Win.C1Command.C1DockingTab();
            this.printNodesTabPage = new C1.Win.C1Command.C1DockingTabPage();
            this.messageExplorerTabPage = new C1.Win.C1Command.C1DockingTabPage();
            this.connectionsPanel = new C1.Win.C1Command.C1CommandDock();
            this.connectionsDockingTab = new C1.Win.C1Command.C1DockingTab();
            this.connectionsTabPage = new C1.Win.C1Command.C1DockingTabPage();
            this.mdiTab = new C1.Win.C1Command.C1DockingTab();
            this.emptyElementDeleteTimer = new System.Windows.Forms.Timer(this.components);
            this.ipcFileTimer = new System.Windows.Forms.Timer(this.components);
            this.ribbonTextBox_Element_BorderWidth = new C1.Win.C1Ribbon.RibbonTextBox();
            this.ribbonTextBox_Element_BorderSpace = new C1.Win.C1Ribbon.RibbonTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.mainRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainStatusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigatorDockingPanel)).BeginInit();
            this.navigatorDockingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navigatorDockingTab)).BeginInit();
            this.navigatorDockingTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.connectionsPanel)).BeginInit();
            this.connectionsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.connectionsDockingTab)).BeginInit();
            this.connectionsDockingTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mdiTab)).BeginInit();
            this.SuspendLayout();
            // 
            // mainRibbon
            //
            this.mainRibbon.ApplicationMenuHolder = this.ribbonAppMenu;
            this.mainRibbon.BottomToolBarHolder = this.ribbonBottomToolBar1;
            this.mainRibbon.ConfigToolBarHolder = this.ribbonConfigToolBar1;
            this.mainRibbon.ContextualTabGroups.Add(this.ribbonContextualTabGroup_Message);
            this.mainRibbon.ContextualTabGroups.Add(this.ribbonContextualTabGroup_Printer);
            this.mainRibbon.FontPadding = C1.Win.C1Ribbon.FontPadding.Medium;
            this.mainRibbon.Location = new System.Drawing.Point(0, 0);
            this.mainRibbon.Name = "mainRibbon";
            this.mainRibbon.QatHolder = this.ribbonQat;
            this.mainRibbon.RestrictedGroupSizing = true;
            this.mainRibbon.Size = new System.Drawing.Size(1549, 151);
            this.mainRibbon.Tabs.Add(this.ribbonTab_Home);
            this.mainRibbon.Tabs.Add(this.ribbonTab_View);
            this.mainRibbon.TopToolBarHolder = this.ribbonTopToolBar1;
            this.mainRibbon.MinimizedChanged += new System.EventHandler(this.mainRibbon_MinimizedChanged);
            // 
            // ribbonAppMenu
            //
            this.ribbonAppMenu.BottomPaneItems.Add(this.ribbonButton_App_Activate);
            this.ribbonAppMenu.BottomPaneItems.Add(this.ribbonButton_App_Options);
            this.ribbonAppMenu.BottomPaneItems.Add(this.ribbonButton_App_Exit);
            resources.ApplyResources(this.ribbonAppMenu, "ribbonAppMenu");
            this.ribbonAppMenu.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonAppMenu.LargeImage")));
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_New);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_Open);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_OpenFile);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_Save);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_SaveAs);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_SaveSelectedAsBmp);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_Close);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonSeparator12);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_SendToPrinter);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_ExportToUSBDisk);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonSeparator_App_1);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_Print);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonButton_App_PrintPreview);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonSeparator10);
            this.ribbonAppMenu.LeftPaneItems.Add(this.ribbonMenu_App_HelpMenu);
            this.ribbonAppMenu.Name = "ribbonAppMenu";
            // 
            // ribbonButton_App_Activate
            //
            this.ribbonButton_App_Activate.CanBeAddedToQat = false;
            resources.ApplyResources(this.ribbonButton_App_Activate, "ribbonButton_App_Activate");
            this.ribbonButton_App_Activate.Name = "ribbonButton_App_Activate";
            this.ribbonButton_App_Activate.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Activate.SmallImage")));
            this.ribbonButton_App_Activate.Click += new System.EventHandler(this.ribbonButton_App_Activate_Click);
            // 
            // ribbonButton_App_Options
            //
            resources.ApplyResources(this.ribbonButton_App_Options, "ribbonButton_App_Options");
            this.ribbonButton_App_Options.Name = "ribbonButton_App_Options";
            this.ribbonButton_App_Options.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Options.SmallImage")));
            this.ribbonButton_App_Options.Click += new System.EventHandler(this.ribbonButton_App_Options_Click);
            // 
            // ribbonButton_App_Exit
            //
            resources.ApplyResources(this.ribbonButton_App_Exit, "ribbonButton_App_Exit");
            this.ribbonButton_App_Exit.Name = "ribbonButton_App_Exit";
            this.ribbonButton_App_Exit.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Exit.SmallImage")));
            this.ribbonButton_App_Exit.Click += new System.EventHandler(this.ribbonButton_App_Exit_Click);
            // 
            // ribbonButton_App_New
            //
            resources.ApplyResources(this.ribbonButton_App_New, "ribbonButton_App_New");
            this.ribbonButton_App_New.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_New.LargeImage")));
            this.ribbonButton_App_New.Name = "ribbonButton_App_New";
            this.ribbonButton_App_New.Click += new System.EventHandler(this.ribbonButton_App_New_Click);
            // 
            // ribbonButton_App_Open
            //
            resources.ApplyResources(this.ribbonButton_App_Open, "ribbonButton_App_Open");
            this.ribbonButton_App_Open.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Open.LargeImage")));
            this.ribbonButton_App_Open.Name = "ribbonButton_App_Open";
            this.ribbonButton_App_Open.Click += new System.EventHandler(this.ribbonButton_App_Open_Click);
            // 
            // ribbonButton_App_OpenFile
            //
            resources.ApplyResources(this.ribbonButton_App_OpenFile, "ribbonButton_App_OpenFile");
            this.ribbonButton_App_OpenFile.LargeImage = global::NorleRio.Orion.Properties.Resources.OpenFile;
            this.ribbonButton_App_OpenFile.Name = "ribbonButton_App_OpenFile";
            this.ribbonButton_App_OpenFile.Click += new System.EventHandler(this.ribbonButton_App_OpenFile_Click);
            // 
            // ribbonButton_App_Save
            //
            resources.ApplyResources(this.ribbonButton_App_Save, "ribbonButton_App_Save");
            this.ribbonButton_App_Save.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Save.LargeImage")));
            this.ribbonButton_App_Save.Name = "ribbonButton_App_Save";
            this.ribbonButton_App_Save.Click += new System.EventHandler(this.ribbonButton_App_Save_Click);
            // 
            // ribbonButton_App_SaveAs
            //
            resources.ApplyResources(this.ribbonButton_App_SaveAs, "ribbonButton_App_SaveAs");
            this.ribbonButton_App_SaveAs.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_SaveAs.LargeImage")));
            this.ribbonButton_App_SaveAs.Name = "ribbonButton_App_SaveAs";
            this.ribbonButton_App_SaveAs.Click += new System.EventHandler(this.ribbonButton_App_SaveAs_Click);
            // 
            // ribbonButton_App_SaveSelectedAsBmp
            //
            resources.ApplyResources(this.ribbonButton_App_SaveSelectedAsBmp, "ribbonButton_App_SaveSelectedAsBmp");
            this.ribbonButton_App_SaveSelectedAsBmp.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_SaveSelectedAsBmp.LargeImage")));
            this.ribbonButton_App_SaveSelectedAsBmp.Name = "ribbonButton_App_SaveSelectedAsBmp";
            this.ribbonButton_App_SaveSelectedAsBmp.Click += new System.EventHandler(this.ribbonButton_App_SaveSelectedAsBmp_Click);
            // 
            // ribbonButton_App_Close
            //
            resources.ApplyResources(this.ribbonButton_App_Close, "ribbonButton_App_Close");
            this.ribbonButton_App_Close.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Close.LargeImage")));
            this.ribbonButton_App_Close.Name = "ribbonButton_App_Close";
            this.ribbonButton_App_Close.Click += new System.EventHandler(this.ribbonButton_App_Close_Click);
            // 
            // ribbonSeparator12
            //
            this.ribbonSeparator12.Name = "ribbonSeparator12";
            // 
            // ribbonButton_App_SendToPrinter
            //
            resources.ApplyResources(this.ribbonButton_App_SendToPrinter, "ribbonButton_App_SendToPrinter");
            this.ribbonButton_App_SendToPrinter.LargeImage = global::NorleRio.Orion.Properties.Resources.print_go32;
            this.ribbonButton_App_SendToPrinter.Name = "ribbonButton_App_SendToPrinter";
            this.ribbonButton_App_SendToPrinter.SmallImage = global::NorleRio.Orion.Properties.Resources.print_go16;
            this.ribbonButton_App_SendToPrinter.Click += new System.EventHandler(this.ribbonButton_App_SendToPrinter_Click);
            // 
            // ribbonButton_App_ExportToUSBDisk
            //
            resources.ApplyResources(this.ribbonButton_App_ExportToUSBDisk, "ribbonButton_App_ExportToUSBDisk");
            this.ribbonButton_App_ExportToUSBDisk.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_ExportToUSBDisk.LargeImage")));
            this.ribbonButton_App_ExportToUSBDisk.Name = "ribbonButton_App_ExportToUSBDisk";
            this.ribbonButton_App_ExportToUSBDisk.Click += new System.EventHandler(this.ribbonButton_App_ExportToUSBDisk_Click);
            // 
            // ribbonSeparator_App_1
            //
            this.ribbonSeparator_App_1.Name = "ribbonSeparator_App_1";
            // 
            // ribbonButton_App_Print
            //
            resources.ApplyResources(this.ribbonButton_App_Print, "ribbonButton_App_Print");
            this.ribbonButton_App_Print.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Print.LargeImage")));
            this.ribbonButton_App_Print.Name = "ribbonButton_App_Print";
            this.ribbonButton_App_Print.Click += new System.EventHandler(this.ribbonButton_App_Print_Click);
            // 
            // ribbonButton_App_PrintPreview
            //
            resources.ApplyResources(this.ribbonButton_App_PrintPreview, "ribbonButton_App_PrintPreview");
            this.ribbonButton_App_PrintPreview.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_PrintPreview.LargeImage")));
            this.ribbonButton_App_PrintPreview.Name = "ribbonButton_App_PrintPreview";
            this.ribbonButton_App_PrintPreview.Click += new System.EventHandler(this.ribbonButton_App_PrintPreview_Click);
            // 
            // ribbonSeparator10
            //
            this.ribbonSeparator10.Name = "ribbonSeparator10";
            this.ribbonMenu_App_HelpMenu.Items.Add(this.ribbonButton_App_Help_About);
            this.ribbonMenu_App_HelpMenu.Items.Add(this.ribbonSeparator_App_Help_Sep);
            this.ribbonMenu_App_HelpMenu.Items.Add(this.ribbonButton_App_Help_MoreDocumentation);
            resources.ApplyResources(this.ribbonMenu_App_HelpMenu, "ribbonMenu_App_HelpMenu");
            this.ribbonMenu_App_HelpMenu.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_App_HelpMenu.LargeImage")));
            this.ribbonMenu_App_HelpMenu.Name = "ribbonMenu_App_HelpMenu";
            // 
            // ribbonButton_App_Help_About
            //
            resources.ApplyResources(this.ribbonButton_App_Help_About, "ribbonButton_App_Help_About");
            this.ribbonButton_App_Help_About.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Help_About.LargeImage")));
            this.ribbonButton_App_Help_About.Name = "ribbonButton_App_Help_About";
            this.ribbonButton_App_Help_About.Click += new System.EventHandler(this.ribbonButton_App_Help_About_Click);
            // 
            // ribbonSeparator_App_Help_Sep
            //
            this.ribbonSeparator_App_Help_Sep.Name = "ribbonSeparator_App_Help_Sep";
            // 
            // ribbonButton_App_Help_MoreDocumentation
            //
            this.ribbonButton_App_Help_MoreDocumentation.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_App_Help_MoreDocumentation.LargeImage")));
            this.ribbonButton_App_Help_MoreDocumentation.Name = "ribbonButton_App_Help_MoreDocumentation";
            resources.ApplyResources(this.ribbonButton_App_Help_MoreDocumentation, "ribbonButton_App_Help_MoreDocumentation");
            this.ribbonButton_App_Help_MoreDocumentation.Click += new System.EventHandler(this.ribbonButton_App_Help_MoreDocumentation_Click);
            // 
            // ribbonBottomToolBar1
            //
            this.ribbonBottomToolBar1.Name = "ribbonBottomToolBar1";
            // 
            // ribbonConfigToolBar1
            //
            this.ribbonConfigToolBar1.Items.Add(this.logoutRibbonButton);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
        }
        #endregion
    }
}

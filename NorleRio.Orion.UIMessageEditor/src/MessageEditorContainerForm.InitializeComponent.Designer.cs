namespace NorleRio.Orion.UIMessageEditor
{
    public partial class MessageEditorContainerForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageEditorContainerForm));
            this.mainRibbon = new C1.Win.C1Ribbon.C1Ribbon();
            this.mainRibbonApplicationMenu = new C1.Win.C1Ribbon.RibbonApplicationMenu();
            this.mainRibbonBottomToolBar = new C1.Win.C1Ribbon.RibbonBottomToolBar();
            this.ribbonConfigToolBar1 = new C1.Win.C1Ribbon.RibbonConfigToolBar();
            this.mainRibbonQat = new C1.Win.C1Ribbon.RibbonQat();
            this.ribbonTab_Message = new C1.Win.C1Ribbon.RibbonTab();
            this.ribbonGroup_Message_File = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_File_Save = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_File_SaveAs = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_File_SaveAndPrint = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_File_Close = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonGroup_Message_Clipboard = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_Message_Undo = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_Message_Redo = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonSeparator7 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_Clipboard_Paste = new C1.Win.C1Ribbon.RibbonButton();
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
            this.ribbonButton_Moveto_Right_Most = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonMenu_Arrange_AutoSpace = new C1.Win.C1Ribbon.RibbonMenu();
            this.ribbonButton_AutoSpace_DistributeHorizontally = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_AutoSpace_DistributeVertically = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_AutoSpace_Separator = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonButton_AutoSpace_Horizontal = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_AutoSpace_Vertical = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonButton_AutoSpace_VerticalTight = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonToggleButton_Locked = new C1.Win.C1Ribbon.RibbonToggleButton();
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
            this.ribbonSeparator_Font = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonNumericBox_Font_CharacterSpace = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Font_LineSpace = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonComboBox_Font_WidthX = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonGroup_MessageElement = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonButton_ElementProperties = new C1.Win.C1Ribbon.RibbonButton();
            this.ribbonCheckBox_DoNotPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_InversePrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_InvertPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonGroup_MessagePrinthead = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBox_PrintheadEnablePrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_PrintheadInversePrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_PrintheadInvertPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonSeparator_PrintheadXHits = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel_PrintheadXHits = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonNumericBox_PrintheadXHits = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonComboBox_PrintheadCopyOfHead = new C1.Win.C1Ribbon.RibbonComboBox();
            this.ribbonGroup_MessagePrinter = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonToggleButton_ShareCounters = new C1.Win.C1Ribbon.RibbonToggleButton();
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
            this.ribbonSeparator_IDPosition = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonNumericBox_Position_X = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonNumericBox_Position_Y = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonGroup_Rotation = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonToggleButton_Rotation0 = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Rotation90 = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Rotation180 = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_Rotation270 = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonGroup_Element = new C1.Win.C1Ribbon.RibbonGroup();
            this.ribbonCheckBox_ElementDoNotPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_ElementInversePrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonCheckBox_ElementInvertPrint = new C1.Win.C1Ribbon.RibbonCheckBox();
            this.ribbonLabel_Element_Tint = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonNumericBox_Element_Tint = new C1.Win.C1Ribbon.RibbonNumericBox();
            this.ribbonToggleButton_Element_PrintLighter = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_SquidCheck = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.mainRibbonTopToolBar = new C1.Win.C1Ribbon.RibbonTopToolBar();
            this.panelEditor = new System.Windows.Forms.Panel();
            this.mainStatusBar = new C1.Win.C1Ribbon.C1StatusBar();
            this.ribbonLabel_Status = new C1.Win.C1Ribbon.RibbonLabel();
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
            this.ribbonToggleButton_CountInkEveryPrint = new C1.Win.C1Ribbon.RibbonToggleButton();
            this.ribbonToggleButton_NoPhotocellBlocked = new C1.Win.C1Ribbon.RibbonToggleButton();
            ((System.ComponentModel.ISupportInitialize)(this.mainRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainStatusBar)).BeginInit();
            this.SuspendLayout();
            // 
            // mainRibbon
            // 
            this.mainRibbon.ApplicationMenuHolder = this.mainRibbonApplicationMenu;
            this.mainRibbon.AutoSizeElement = C1.Framework.AutoSizeElement.Width;
            this.mainRibbon.BottomToolBarHolder = this.mainRibbonBottomToolBar;
            this.mainRibbon.ConfigToolBarHolder = this.ribbonConfigToolBar1;
            this.mainRibbon.Location = new System.Drawing.Point(0, 0);
            this.mainRibbon.Name = "mainRibbon";
            this.mainRibbon.QatHolder = this.mainRibbonQat;
            this.mainRibbon.Size = new System.Drawing.Size(1376, 151);
            this.mainRibbon.Tabs.Add(this.ribbonTab_Message);
            this.mainRibbon.Tabs.Add(this.ribbonTab_Insert);
            this.mainRibbon.Tabs.Add(this.ribbonTab_Properties);
            this.mainRibbon.TopToolBarHolder = this.mainRibbonTopToolBar;
            // 
            // mainRibbonApplicationMenu
            // 
            this.mainRibbonApplicationMenu.Name = "mainRibbonApplicationMenu";
            // 
            // mainRibbonBottomToolBar
            // 
            this.mainRibbonBottomToolBar.Name = "mainRibbonBottomToolBar";
            // 
            // ribbonConfigToolBar1
            // 
            this.ribbonConfigToolBar1.Name = "ribbonConfigToolBar1";
            // 
            // mainRibbonQat
            // 
            this.mainRibbonQat.Name = "mainRibbonQat";
            // 
            // ribbonTab_Message
            // 
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_Message_File);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_Message_Clipboard);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_Message_Arrange);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_Font);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_MessageElement);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_MessagePrinthead);
            this.ribbonTab_Message.Groups.Add(this.ribbonGroup_MessagePrinter);
            this.ribbonTab_Message.Name = "ribbonTab_Message";
            this.ribbonTab_Message.Text = "Message";
            // 
            // ribbonGroup_Message_File
            // 
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_Save);
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_SaveAs);
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_SaveAndPrint);
            this.ribbonGroup_Message_File.Items.Add(this.ribbonButton_File_Close);
            this.ribbonGroup_Message_File.Name = "ribbonGroup_Message_File";
            this.ribbonGroup_Message_File.Text = "File";
            // 
            // ribbonButton_File_Save
            // 
            this.ribbonButton_File_Save.KeyTip = "FS";
            this.ribbonButton_File_Save.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Save.LargeImage")));
            this.ribbonButton_File_Save.Name = "ribbonButton_File_Save";
            this.ribbonButton_File_Save.ShortcutKeyDisplayString = "Ctrl+S";
            this.ribbonButton_File_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_File_Save.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Save.SmallImage")));
            this.ribbonButton_File_Save.Text = "Save";
            this.ribbonButton_File_Save.Click += new System.EventHandler(this.ribbonButton_File_Save_Click);
            // 
            // ribbonButton_File_SaveAs
            // 
            this.ribbonButton_File_SaveAs.KeyTip = "FA";
            this.ribbonButton_File_SaveAs.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_SaveAs.LargeImage")));
            this.ribbonButton_File_SaveAs.Name = "ribbonButton_File_SaveAs";
            this.ribbonButton_File_SaveAs.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_SaveAs.SmallImage")));
            this.ribbonButton_File_SaveAs.Text = "Save As";
            this.ribbonButton_File_SaveAs.Click += new System.EventHandler(this.ribbonButton_File_SaveAs_Click);
            // 
            // ribbonButton_File_SaveAndPrint
            // 
            this.ribbonButton_File_SaveAndPrint.LargeImage = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.print_go32;
            this.ribbonButton_File_SaveAndPrint.Name = "ribbonButton_File_SaveAndPrint";
            this.ribbonButton_File_SaveAndPrint.Text = "Save && Print";
            this.ribbonButton_File_SaveAndPrint.Click += new System.EventHandler(this.ribbonButton_File_SaveAndPrint_Click);
            // 
            // ribbonButton_File_Close
            // 
            this.ribbonButton_File_Close.KeyTip = "FC";
            this.ribbonButton_File_Close.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Close.LargeImage")));
            this.ribbonButton_File_Close.Name = "ribbonButton_File_Close";
            this.ribbonButton_File_Close.ShortcutKeyDisplayString = "Ctrl+F4";
            this.ribbonButton_File_Close.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_File_Close.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_File_Close.SmallImage")));
            this.ribbonButton_File_Close.Text = "Close";
            this.ribbonButton_File_Close.Click += new System.EventHandler(this.ribbonButton_File_Close_Click);
            // 
            // ribbonGroup_Message_Clipboard
            // 
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Message_Undo);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Message_Redo);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonSeparator7);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_Paste);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_Cut);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_Copy);
            this.ribbonGroup_Message_Clipboard.Items.Add(this.ribbonButton_Clipboard_Delete);
            this.ribbonGroup_Message_Clipboard.Name = "ribbonGroup_Message_Clipboard";
            this.ribbonGroup_Message_Clipboard.Text = "Clipboard";
            // 
            // ribbonButton_Message_Undo
            // 
            this.ribbonButton_Message_Undo.KeyTip = "U";
            this.ribbonButton_Message_Undo.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Undo.LargeImage")));
            this.ribbonButton_Message_Undo.Name = "ribbonButton_Message_Undo";
            this.ribbonButton_Message_Undo.ShortcutKeyDisplayString = "Ctrl+Z";
            this.ribbonButton_Message_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Message_Undo.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Undo.SmallImage")));
            this.ribbonButton_Message_Undo.Text = "Undo";
            this.ribbonButton_Message_Undo.Click += new System.EventHandler(this.ribbonButton_Message_Undo_Click);
            // 
            // ribbonButton_Message_Redo
            // 
            this.ribbonButton_Message_Redo.KeyTip = "R";
            this.ribbonButton_Message_Redo.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Redo.LargeImage")));
            this.ribbonButton_Message_Redo.Name = "ribbonButton_Message_Redo";
            this.ribbonButton_Message_Redo.ShortcutKeyDisplayString = "Ctrl+Y";
            this.ribbonButton_Message_Redo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Message_Redo.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Message_Redo.SmallImage")));
            this.ribbonButton_Message_Redo.Text = "Redo";
            this.ribbonButton_Message_Redo.Click += new System.EventHandler(this.ribbonButton_Message_Redo_Click);
            // 
            // ribbonSeparator7
            // 
            this.ribbonSeparator7.Name = "ribbonSeparator7";
            // 
            // ribbonButton_Clipboard_Paste
            // 
            this.ribbonButton_Clipboard_Paste.KeyTip = "V";
            this.ribbonButton_Clipboard_Paste.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Paste.LargeImage")));
            this.ribbonButton_Clipboard_Paste.Name = "ribbonButton_Clipboard_Paste";
            this.ribbonButton_Clipboard_Paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Clipboard_Paste.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Paste.SmallImage")));
            this.ribbonButton_Clipboard_Paste.Text = "Paste";
            this.ribbonButton_Clipboard_Paste.Click += new System.EventHandler(this.ribbonButton_Clipboard_Paste_Click);
            // 
            // ribbonButton_Clipboard_Cut
            // 
            this.ribbonButton_Clipboard_Cut.KeyTip = "X";
            this.ribbonButton_Clipboard_Cut.Name = "ribbonButton_Clipboard_Cut";
            this.ribbonButton_Clipboard_Cut.ShortcutKeyDisplayString = "Ctrl+X";
            this.ribbonButton_Clipboard_Cut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Clipboard_Cut.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Cut.SmallImage")));
            this.ribbonButton_Clipboard_Cut.Text = "Cut";
            this.ribbonButton_Clipboard_Cut.Click += new System.EventHandler(this.ribbonButton_Clipboard_Cut_Click);
            // 
            // ribbonButton_Clipboard_Copy
            // 
            this.ribbonButton_Clipboard_Copy.KeyTip = "C";
            this.ribbonButton_Clipboard_Copy.Name = "ribbonButton_Clipboard_Copy";
            this.ribbonButton_Clipboard_Copy.ShortcutKeyDisplayString = "Ctrl+C";
            this.ribbonButton_Clipboard_Copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Clipboard_Copy.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Copy.SmallImage")));
            this.ribbonButton_Clipboard_Copy.Text = "Copy";
            this.ribbonButton_Clipboard_Copy.Click += new System.EventHandler(this.ribbonButton_Clipboard_Copy_Click);
            // 
            // ribbonButton_Clipboard_Delete
            // 
            this.ribbonButton_Clipboard_Delete.KeyTip = "D";
            this.ribbonButton_Clipboard_Delete.Name = "ribbonButton_Clipboard_Delete";
            this.ribbonButton_Clipboard_Delete.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Clipboard_Delete.SmallImage")));
            this.ribbonButton_Clipboard_Delete.Text = "Delete";
            this.ribbonButton_Clipboard_Delete.Click += new System.EventHandler(this.ribbonButton_Clipboard_Delete_Click);
            // 
            // ribbonGroup_Message_Arrange
            // 
            this.ribbonGroup_Message_Arrange.Items.Add(this.ribbonMenu_Arrange_Align);
            this.ribbonGroup_Message_Arrange.Items.Add(this.ribbonMenu_Arrange_AutoSpace);
            this.ribbonGroup_Message_Arrange.Items.Add(this.ribbonToggleButton_Locked);
            this.ribbonGroup_Message_Arrange.Name = "ribbonGroup_Message_Arrange";
            this.ribbonGroup_Message_Arrange.Text = "Arrange";
            // 
            // ribbonMenu_Arrange_Align
            // 
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Left);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Center);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Right);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonSeparator_Align_Separator);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Top);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Middle);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Align_Bottom);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonSeparator_Align_Separator2);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Left_Most);
            this.ribbonMenu_Arrange_Align.Items.Add(this.ribbonButton_Moveto_Right_Most);
            this.ribbonMenu_Arrange_Align.KeyTip = "AA";
            this.ribbonMenu_Arrange_Align.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Arrange_Align.LargeImage")));
            this.ribbonMenu_Arrange_Align.Name = "ribbonMenu_Arrange_Align";
            this.ribbonMenu_Arrange_Align.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Arrange_Align.SmallImage")));
            this.ribbonMenu_Arrange_Align.Text = "Align && Move";
            // 
            // ribbonButton_Align_Left
            // 
            this.ribbonButton_Align_Left.KeyTip = "L";
            this.ribbonButton_Align_Left.Name = "ribbonButton_Align_Left";
            this.ribbonButton_Align_Left.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Left.SmallImage")));
            this.ribbonButton_Align_Left.Text = "Align Left";
            this.ribbonButton_Align_Left.Click += new System.EventHandler(this.ribbonButton_Align_Left_Click);
            // 
            // ribbonButton_Align_Center
            // 
            this.ribbonButton_Align_Center.KeyTip = "C";
            this.ribbonButton_Align_Center.Name = "ribbonButton_Align_Center";
            this.ribbonButton_Align_Center.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Center.SmallImage")));
            this.ribbonButton_Align_Center.Text = "Align Center";
            this.ribbonButton_Align_Center.Click += new System.EventHandler(this.ribbonButton_Align_Center_Click);
            // 
            // ribbonButton_Align_Right
            // 
            this.ribbonButton_Align_Right.KeyTip = "R";
            this.ribbonButton_Align_Right.Name = "ribbonButton_Align_Right";
            this.ribbonButton_Align_Right.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Right.SmallImage")));
            this.ribbonButton_Align_Right.Text = "Align Right";
            this.ribbonButton_Align_Right.Click += new System.EventHandler(this.ribbonButton_Align_Right_Click);
            // 
            // ribbonSeparator_Align_Separator
            // 
            this.ribbonSeparator_Align_Separator.Name = "ribbonSeparator_Align_Separator";
            // 
            // ribbonButton_Align_Top
            // 
            this.ribbonButton_Align_Top.KeyTip = "T";
            this.ribbonButton_Align_Top.Name = "ribbonButton_Align_Top";
            this.ribbonButton_Align_Top.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Top.SmallImage")));
            this.ribbonButton_Align_Top.Text = "Align Top";
            this.ribbonButton_Align_Top.Click += new System.EventHandler(this.ribbonButton_Align_Top_Click);
            // 
            // ribbonButton_Align_Middle
            // 
            this.ribbonButton_Align_Middle.KeyTip = "M";
            this.ribbonButton_Align_Middle.Name = "ribbonButton_Align_Middle";
            this.ribbonButton_Align_Middle.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Middle.SmallImage")));
            this.ribbonButton_Align_Middle.Text = "Align Middle";
            this.ribbonButton_Align_Middle.Click += new System.EventHandler(this.ribbonButton_Align_Middle_Click);
            // 
            // ribbonButton_Align_Bottom
            // 
            this.ribbonButton_Align_Bottom.KeyTip = "B";
            this.ribbonButton_Align_Bottom.Name = "ribbonButton_Align_Bottom";
            this.ribbonButton_Align_Bottom.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Align_Bottom.SmallImage")));
            this.ribbonButton_Align_Bottom.Text = "Align Bottom";
            this.ribbonButton_Align_Bottom.Click += new System.EventHandler(this.ribbonButton_Align_Bottom_Click);
            // 
            // ribbonSeparator_Align_Separator2
            // 
            this.ribbonSeparator_Align_Separator2.Name = "ribbonSeparator_Align_Separator2";
            // 
            // ribbonButton_Moveto_Left_Most
            // 
            this.ribbonButton_Moveto_Left_Most.Name = "ribbonButton_Moveto_Left_Most";
            this.ribbonButton_Moveto_Left_Most.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Moveto_Left_Most.SmallImage")));
            this.ribbonButton_Moveto_Left_Most.Text = "Move to Left Most";
            this.ribbonButton_Moveto_Left_Most.Click += new System.EventHandler(this.ribbonButton_Moveto_Left_Most_Click);
            // 
            // ribbonButton_Moveto_Right_Most
            // 
            this.ribbonButton_Moveto_Right_Most.Name = "ribbonButton_Moveto_Right_Most";
            this.ribbonButton_Moveto_Right_Most.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Moveto_Right_Most.SmallImage")));
            this.ribbonButton_Moveto_Right_Most.Text = "Move to Right Most";
            this.ribbonButton_Moveto_Right_Most.Click += new System.EventHandler(this.ribbonButton_Moveto_Right_Most_Click);
            // 
            // ribbonMenu_Arrange_AutoSpace
            // 
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_DistributeHorizontally);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_DistributeVertically);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_Separator);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_Horizontal);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_Vertical);
            this.ribbonMenu_Arrange_AutoSpace.Items.Add(this.ribbonButton_AutoSpace_VerticalTight);
            this.ribbonMenu_Arrange_AutoSpace.KeyTip = "AS";
            this.ribbonMenu_Arrange_AutoSpace.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Arrange_AutoSpace.LargeImage")));
            this.ribbonMenu_Arrange_AutoSpace.Name = "ribbonMenu_Arrange_AutoSpace";
            this.ribbonMenu_Arrange_AutoSpace.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonMenu_Arrange_AutoSpace.SmallImage")));
            this.ribbonMenu_Arrange_AutoSpace.Text = "Auto Space";
            // 
            // ribbonButton_AutoSpace_DistributeHorizontally
            // 
            this.ribbonButton_AutoSpace_DistributeHorizontally.KeyTip = "DH";
            this.ribbonButton_AutoSpace_DistributeHorizontally.Name = "ribbonButton_AutoSpace_DistributeHorizontally";
            this.ribbonButton_AutoSpace_DistributeHorizontally.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_DistributeHorizontally.SmallImage")));
            this.ribbonButton_AutoSpace_DistributeHorizontally.Text = "Distribute Horizontally";
            this.ribbonButton_AutoSpace_DistributeHorizontally.Click += new System.EventHandler(this.ribbonButton_AutoSpace_DistributeHorizontally_Click);
            // 
            // ribbonButton_AutoSpace_DistributeVertically
            // 
            this.ribbonButton_AutoSpace_DistributeVertically.KeyTip = "DV";
            this.ribbonButton_AutoSpace_DistributeVertically.Name = "ribbonButton_AutoSpace_DistributeVertically";
            this.ribbonButton_AutoSpace_DistributeVertically.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_DistributeVertically.SmallImage")));
            this.ribbonButton_AutoSpace_DistributeVertically.Text = "Distribute Vertically";
            this.ribbonButton_AutoSpace_DistributeVertically.Click += new System.EventHandler(this.ribbonButton_AutoSpace_DistributeVertically_Click);
            // 
            // ribbonButton_AutoSpace_Separator
            // 
            this.ribbonButton_AutoSpace_Separator.Name = "ribbonButton_AutoSpace_Separator";
            // 
            // ribbonButton_AutoSpace_Horizontal
            // 
            this.ribbonButton_AutoSpace_Horizontal.KeyTip = "H";
            this.ribbonButton_AutoSpace_Horizontal.Name = "ribbonButton_AutoSpace_Horizontal";
            this.ribbonButton_AutoSpace_Horizontal.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_Horizontal.SmallImage")));
            this.ribbonButton_AutoSpace_Horizontal.Text = "Auto Space Horizontally";
            this.ribbonButton_AutoSpace_Horizontal.Click += new System.EventHandler(this.ribbonButton_AutoSpace_Horizontal_Click);
            // 
            // ribbonButton_AutoSpace_Vertical
            // 
            this.ribbonButton_AutoSpace_Vertical.KeyTip = "V";
            this.ribbonButton_AutoSpace_Vertical.Name = "ribbonButton_AutoSpace_Vertical";
            this.ribbonButton_AutoSpace_Vertical.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_Vertical.SmallImage")));
            this.ribbonButton_AutoSpace_Vertical.Text = "Auto Space Vertically";
            this.ribbonButton_AutoSpace_Vertical.Click += new System.EventHandler(this.ribbonButton_AutoSpace_Vertical_Click);
            // 
            // ribbonButton_AutoSpace_VerticalTight
            // 
            this.ribbonButton_AutoSpace_VerticalTight.KeyTip = "T";
            this.ribbonButton_AutoSpace_VerticalTight.Name = "ribbonButton_AutoSpace_VerticalTight";
            this.ribbonButton_AutoSpace_VerticalTight.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_AutoSpace_VerticalTight.SmallImage")));
            this.ribbonButton_AutoSpace_VerticalTight.Text = "Auto Space Vertically (Tight)";
            this.ribbonButton_AutoSpace_VerticalTight.Click += new System.EventHandler(this.ribbonButton_AutoSpace_VerticalTight_Click);
            // 
            // ribbonToggleButton_Locked
            // 
            this.ribbonToggleButton_Locked.KeyTip = "AL";
            this.ribbonToggleButton_Locked.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Locked.LargeImage")));
            this.ribbonToggleButton_Locked.Name = "ribbonToggleButton_Locked";
            this.ribbonToggleButton_Locked.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Locked.SmallImage")));
            this.ribbonToggleButton_Locked.Text = "Lock Position";
            this.ribbonToggleButton_Locked.Click += new System.EventHandler(this.ribbonToggleButton_Locked_Click);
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
            this.ribbonGroup_Font.Text = "Font";
            // 
            // ribbonComboBox_Font
            // 
            this.ribbonComboBox_Font.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_Font.KeyTip = "FT";
            this.ribbonComboBox_Font.Label = "Type:";
            this.ribbonComboBox_Font.LabelWidth = 40;
            this.ribbonComboBox_Font.MaxDropDownItems = 32;
            this.ribbonComboBox_Font.Name = "ribbonComboBox_Font";
            this.ribbonComboBox_Font.TextAreaWidth = 90;
            this.ribbonComboBox_Font.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBox_Font_SelectedIndexChanged);
            // 
            // ribbonComboBox_Font_Height
            // 
            this.ribbonComboBox_Font_Height.KeyTip = "FH";
            this.ribbonComboBox_Font_Height.Label = "Height:";
            this.ribbonComboBox_Font_Height.LabelWidth = 40;
            this.ribbonComboBox_Font_Height.MaxDropDownItems = 32;
            this.ribbonComboBox_Font_Height.Name = "ribbonComboBox_Font_Height";
            this.ribbonComboBox_Font_Height.TextAreaWidth = 90;
            this.ribbonComboBox_Font_Height.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBox_Font_Height_SelectedIndexChanged);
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
            this.ribbonToolBar_Font_BottomToolbar.MarginBottom = 0;
            this.ribbonToolBar_Font_BottomToolbar.MarginTop = 3;
            this.ribbonToolBar_Font_BottomToolbar.Name = "ribbonToolBar_Font_BottomToolbar";
            // 
            // ribbonButton_Font_Bold
            // 
            this.ribbonButton_Font_Bold.KeyTip = "1";
            this.ribbonButton_Font_Bold.Name = "ribbonButton_Font_Bold";
            this.ribbonButton_Font_Bold.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Font_Bold.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_Bold.SmallImage")));
            this.ribbonButton_Font_Bold.Click += new System.EventHandler(this.ribbonButton_Font_Bold_Click);
            // 
            // ribbonButton_Font_Italic
            // 
            this.ribbonButton_Font_Italic.KeyTip = "2";
            this.ribbonButton_Font_Italic.Name = "ribbonButton_Font_Italic";
            this.ribbonButton_Font_Italic.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Font_Italic.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_Italic.SmallImage")));
            this.ribbonButton_Font_Italic.Click += new System.EventHandler(this.ribbonButton_Font_Italic_Click);
            // 
            // ribbonButton_Font_Underline
            // 
            this.ribbonButton_Font_Underline.KeyTip = "3";
            this.ribbonButton_Font_Underline.Name = "ribbonButton_Font_Underline";
            this.ribbonButton_Font_Underline.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Font_Underline.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_Underline.SmallImage")));
            this.ribbonButton_Font_Underline.Click += new System.EventHandler(this.ribbonButton_Font_Underline_Click);
            // 
            // ribbonButton_Font_Strikeout
            // 
            this.ribbonButton_Font_Strikeout.KeyTip = "4";
            this.ribbonButton_Font_Strikeout.Name = "ribbonButton_Font_Strikeout";
            this.ribbonButton_Font_Strikeout.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_Strikeout.SmallImage")));
            this.ribbonButton_Font_Strikeout.Click += new System.EventHandler(this.ribbonButton_Font_Strikeout_Click);
            // 
            // ribbonSeparator_Font_Separator
            // 
            this.ribbonSeparator_Font_Separator.Name = "ribbonSeparator_Font_Separator";
            // 
            // ribbonButton_Font_GrowFont
            // 
            this.ribbonButton_Font_GrowFont.KeyTip = "FI";
            this.ribbonButton_Font_GrowFont.Name = "ribbonButton_Font_GrowFont";
            this.ribbonButton_Font_GrowFont.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.F17) 
            | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Font_GrowFont.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_GrowFont.SmallImage")));
            this.ribbonButton_Font_GrowFont.Click += new System.EventHandler(this.ribbonButton_Font_GrowFont_Click);
            // 
            // ribbonButton_Font_ShrinkFont
            // 
            this.ribbonButton_Font_ShrinkFont.KeyTip = "FD";
            this.ribbonButton_Font_ShrinkFont.Name = "ribbonButton_Font_ShrinkFont";
            this.ribbonButton_Font_ShrinkFont.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.F17) 
            | System.Windows.Forms.Keys.Control)));
            this.ribbonButton_Font_ShrinkFont.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Font_ShrinkFont.SmallImage")));
            this.ribbonButton_Font_ShrinkFont.Click += new System.EventHandler(this.ribbonButton_Font_ShrinkFont_Click);
            // 
            // ribbonSeparator_Font
            // 
            this.ribbonSeparator_Font.Name = "ribbonSeparator_Font";
            // 
            // ribbonNumericBox_Font_CharacterSpace
            // 
            this.ribbonNumericBox_Font_CharacterSpace.KeyTip = "CS";
            this.ribbonNumericBox_Font_CharacterSpace.Label = "Char. Space:";
            this.ribbonNumericBox_Font_CharacterSpace.LabelWidth = 64;
            this.ribbonNumericBox_Font_CharacterSpace.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.ribbonNumericBox_Font_CharacterSpace.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.ribbonNumericBox_Font_CharacterSpace.Name = "ribbonNumericBox_Font_CharacterSpace";
            this.ribbonNumericBox_Font_CharacterSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ribbonNumericBox_Font_CharacterSpace.TextAreaWidth = 35;
            this.ribbonNumericBox_Font_CharacterSpace.ValueChanged += new System.EventHandler(this.ribbonNumericBox_Font_CharacterSpace_ValueChanged);
            // 
            // ribbonNumericBox_Font_LineSpace
            // 
            this.ribbonNumericBox_Font_LineSpace.KeyTip = "LS";
            this.ribbonNumericBox_Font_LineSpace.Label = "Line Space:";
            this.ribbonNumericBox_Font_LineSpace.LabelWidth = 64;
            this.ribbonNumericBox_Font_LineSpace.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.ribbonNumericBox_Font_LineSpace.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.ribbonNumericBox_Font_LineSpace.Name = "ribbonNumericBox_Font_LineSpace";
            this.ribbonNumericBox_Font_LineSpace.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ribbonNumericBox_Font_LineSpace.TextAreaWidth = 35;
            this.ribbonNumericBox_Font_LineSpace.ValueChanged += new System.EventHandler(this.ribbonNumericBox_Font_LineSpace_ValueChanged);
            // 
            // ribbonComboBox_Font_WidthX
            // 
            this.ribbonComboBox_Font_WidthX.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_Font_WidthX.KeyTip = "FW";
            this.ribbonComboBox_Font_WidthX.Label = "Width X:";
            this.ribbonComboBox_Font_WidthX.LabelWidth = 64;
            this.ribbonComboBox_Font_WidthX.MaxDropDownItems = 32;
            this.ribbonComboBox_Font_WidthX.Name = "ribbonComboBox_Font_WidthX";
            this.ribbonComboBox_Font_WidthX.TextAreaWidth = 40;
            this.ribbonComboBox_Font_WidthX.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBox_Font_WidthX_SelectedIndexChanged);
            // 
            // ribbonGroup_MessageElement
            // 
            this.ribbonGroup_MessageElement.Items.Add(this.ribbonButton_ElementProperties);
            this.ribbonGroup_MessageElement.Items.Add(this.ribbonCheckBox_DoNotPrint);
            this.ribbonGroup_MessageElement.Items.Add(this.ribbonCheckBox_InversePrint);
            this.ribbonGroup_MessageElement.Items.Add(this.ribbonCheckBox_InvertPrint);
            this.ribbonGroup_MessageElement.Name = "ribbonGroup_MessageElement";
            this.ribbonGroup_MessageElement.Text = "Element";
            this.ribbonGroup_MessageElement.Visible = false;
            // 
            // ribbonButton_ElementProperties
            // 
            this.ribbonButton_ElementProperties.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_ElementProperties.LargeImage")));
            this.ribbonButton_ElementProperties.Name = "ribbonButton_ElementProperties";
            this.ribbonButton_ElementProperties.Text = "Element Properties";
            this.ribbonButton_ElementProperties.Click += new System.EventHandler(this.ribbonButton_ElementProperties_Click);
            // 
            // ribbonCheckBox_DoNotPrint
            // 
            this.ribbonCheckBox_DoNotPrint.KeyTip = "ED";
            this.ribbonCheckBox_DoNotPrint.Name = "ribbonCheckBox_DoNotPrint";
            this.ribbonCheckBox_DoNotPrint.Text = "Do Not Print";
            this.ribbonCheckBox_DoNotPrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_DoNotPrint_CheckedChanged);
            // 
            // ribbonCheckBox_InversePrint
            // 
            this.ribbonCheckBox_InversePrint.KeyTip = "ES";
            this.ribbonCheckBox_InversePrint.Name = "ribbonCheckBox_InversePrint";
            this.ribbonCheckBox_InversePrint.Text = "Inverse Print";
            this.ribbonCheckBox_InversePrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_InversePrint_CheckedChanged);
            // 
            // ribbonCheckBox_InvertPrint
            // 
            this.ribbonCheckBox_InvertPrint.KeyTip = "ET";
            this.ribbonCheckBox_InvertPrint.Name = "ribbonCheckBox_InvertPrint";
            this.ribbonCheckBox_InvertPrint.Text = "Invert Print";
            this.ribbonCheckBox_InvertPrint.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_InvertPrint_CheckedChanged);
            // 
            // ribbonGroup_MessagePrinthead
            // 
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonCheckBox_PrintheadEnablePrint);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonCheckBox_PrintheadInversePrint);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonCheckBox_PrintheadInvertPrint);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonSeparator_PrintheadXHits);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonLabel_PrintheadXHits);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonNumericBox_PrintheadXHits);
            this.ribbonGroup_MessagePrinthead.Items.Add(this.ribbonComboBox_PrintheadCopyOfHead);
            this.ribbonGroup_MessagePrinthead.Name = "ribbonGroup_MessagePrinthead";
            this.ribbonGroup_MessagePrinthead.Text = "Printhead";
            this.ribbonGroup_MessagePrinthead.Visible = false;
            // 
            // ribbonCheckBox_PrintheadEnablePrint
            // 
            this.ribbonCheckBox_PrintheadEnablePrint.KeyTip = "PE";
            this.ribbonCheckBox_PrintheadEnablePrint.Name = "ribbonCheckBox_PrintheadEnablePrint";
            this.ribbonCheckBox_PrintheadEnablePrint.Text = "Enable Print";
            this.ribbonCheckBox_PrintheadEnablePrint.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonCheckBox_PrintheadInversePrint
            // 
            this.ribbonCheckBox_PrintheadInversePrint.KeyTip = "PS";
            this.ribbonCheckBox_PrintheadInversePrint.Name = "ribbonCheckBox_PrintheadInversePrint";
            this.ribbonCheckBox_PrintheadInversePrint.Text = "Inverse Print";
            this.ribbonCheckBox_PrintheadInversePrint.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonCheckBox_PrintheadInvertPrint
            // 
            this.ribbonCheckBox_PrintheadInvertPrint.KeyTip = "PT";
            this.ribbonCheckBox_PrintheadInvertPrint.Name = "ribbonCheckBox_PrintheadInvertPrint";
            this.ribbonCheckBox_PrintheadInvertPrint.Text = "Invert Print";
            this.ribbonCheckBox_PrintheadInvertPrint.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonSeparator_PrintheadXHits
            // 
            this.ribbonSeparator_PrintheadXHits.Name = "ribbonSeparator_PrintheadXHits";
            // 
            // ribbonLabel_PrintheadXHits
            // 
            this.ribbonLabel_PrintheadXHits.Name = "ribbonLabel_PrintheadXHits";
            this.ribbonLabel_PrintheadXHits.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonLabel_PrintheadXHits.SmallImage")));
            this.ribbonLabel_PrintheadXHits.Text = "X Hits:";
            // 
            // ribbonNumericBox_PrintheadXHits
            // 
            this.ribbonNumericBox_PrintheadXHits.DecimalPlaces = 0;
            this.ribbonNumericBox_PrintheadXHits.KeyTip = "H";
            this.ribbonNumericBox_PrintheadXHits.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.ribbonNumericBox_PrintheadXHits.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ribbonNumericBox_PrintheadXHits.Name = "ribbonNumericBox_PrintheadXHits";
            this.ribbonNumericBox_PrintheadXHits.TextAreaWidth = 20;
            this.ribbonNumericBox_PrintheadXHits.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ribbonNumericBox_PrintheadXHits.ValueChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonComboBox_PrintheadCopyOfHead
            // 
            this.ribbonComboBox_PrintheadCopyOfHead.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_PrintheadCopyOfHead.Label = "Copy of Head:";
            this.ribbonComboBox_PrintheadCopyOfHead.Name = "ribbonComboBox_PrintheadCopyOfHead";
            this.ribbonComboBox_PrintheadCopyOfHead.TextAreaWidth = 30;
            this.ribbonComboBox_PrintheadCopyOfHead.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBox_PrintheadCopyOfHead_SelectedIndexChanged);
            // 
            // ribbonGroup_MessagePrinter
            // 
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonToggleButton_ShareCounters);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonToggleButton_CountInkEveryPrint);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonLabel_RasterMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonComboBox_RasterMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonButton_PrinterMoreSettings);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonSeparator_RasterMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonCheckBox_PrinterPreBuild);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonCheckBox_PrinterOneShotMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonCheckBox_PrinterPrintWithoutAD);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonCheckBox_RepeatMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonSeparator_RepeatModeSeperator);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonToggleButton_ContinuousLineMode);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonNumericBox_RepeatLength);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonComboBox_RepeatLengthUnit);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonNumericBox_RepeatQuantity);
            this.ribbonGroup_MessagePrinter.Items.Add(this.ribbonToggleButton_NoPhotocellBlocked);
            this.ribbonGroup_MessagePrinter.Name = "ribbonGroup_MessagePrinter";
            this.ribbonGroup_MessagePrinter.Text = "Printer";
            // 
            // ribbonToggleButton_ShareCounters
            // 
            this.ribbonToggleButton_ShareCounters.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_ShareCounters.LargeImage")));
            this.ribbonToggleButton_ShareCounters.Name = "ribbonToggleButton_ShareCounters";
            this.ribbonToggleButton_ShareCounters.Text = "Share Counters";
            this.ribbonToggleButton_ShareCounters.Click += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonLabel_RasterMode
            // 
            this.ribbonLabel_RasterMode.Name = "ribbonLabel_RasterMode";
            this.ribbonLabel_RasterMode.Text = "Raster Mode:";
            // 
            // ribbonComboBox_RasterMode
            // 
            this.ribbonComboBox_RasterMode.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_RasterMode.MaxDropDownItems = 18;
            this.ribbonComboBox_RasterMode.Name = "ribbonComboBox_RasterMode";
            this.ribbonComboBox_RasterMode.TextAreaWidth = 90;
            this.ribbonComboBox_RasterMode.SelectedIndexChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonButton_PrinterMoreSettings
            // 
            this.ribbonButton_PrinterMoreSettings.Name = "ribbonButton_PrinterMoreSettings";
            this.ribbonButton_PrinterMoreSettings.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrinterMoreSettings.SmallImage")));
            this.ribbonButton_PrinterMoreSettings.Text = "More Settings...";
            this.ribbonButton_PrinterMoreSettings.Click += new System.EventHandler(this.ribbonButton_PrinterMoreSettings_Click);
            // 
            // ribbonSeparator_RasterMode
            // 
            this.ribbonSeparator_RasterMode.Name = "ribbonSeparator_RasterMode";
            // 
            // ribbonCheckBox_PrinterPreBuild
            // 
            this.ribbonCheckBox_PrinterPreBuild.KeyTip = "RB";
            this.ribbonCheckBox_PrinterPreBuild.Name = "ribbonCheckBox_PrinterPreBuild";
            this.ribbonCheckBox_PrinterPreBuild.Text = "Pre Build";
            this.ribbonCheckBox_PrinterPreBuild.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonCheckBox_PrinterOneShotMode
            // 
            this.ribbonCheckBox_PrinterOneShotMode.KeyTip = "RO";
            this.ribbonCheckBox_PrinterOneShotMode.Name = "ribbonCheckBox_PrinterOneShotMode";
            this.ribbonCheckBox_PrinterOneShotMode.Text = "One Shot Mode";
            this.ribbonCheckBox_PrinterOneShotMode.CheckedChanged += new System.EventHandler(this.ribbonCheckBox_PrinterOneShotMode_CheckedChanged);
            // 
            // ribbonCheckBox_PrinterPrintWithoutAD
            // 
            this.ribbonCheckBox_PrinterPrintWithoutAD.KeyTip = "RW";
            this.ribbonCheckBox_PrinterPrintWithoutAD.Name = "ribbonCheckBox_PrinterPrintWithoutAD";
            this.ribbonCheckBox_PrinterPrintWithoutAD.Text = "Print without AD";
            this.ribbonCheckBox_PrinterPrintWithoutAD.Visible = false;
            // 
            // ribbonCheckBox_RepeatMode
            // 
            this.ribbonCheckBox_RepeatMode.KeyTip = "RM";
            this.ribbonCheckBox_RepeatMode.Name = "ribbonCheckBox_RepeatMode";
            this.ribbonCheckBox_RepeatMode.Text = "Repeat Mode";
            this.ribbonCheckBox_RepeatMode.CheckedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonSeparator_RepeatModeSeperator
            // 
            this.ribbonSeparator_RepeatModeSeperator.Name = "ribbonSeparator_RepeatModeSeperator";
            // 
            // ribbonToggleButton_ContinuousLineMode
            // 
            this.ribbonToggleButton_ContinuousLineMode.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_ContinuousLineMode.LargeImage")));
            this.ribbonToggleButton_ContinuousLineMode.Name = "ribbonToggleButton_ContinuousLineMode";
            this.ribbonToggleButton_ContinuousLineMode.Text = "Continuous Line";
            this.ribbonToggleButton_ContinuousLineMode.Click += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonNumericBox_RepeatLength
            // 
            this.ribbonNumericBox_RepeatLength.DecimalPlaces = 0;
            this.ribbonNumericBox_RepeatLength.KeyTip = "L";
            this.ribbonNumericBox_RepeatLength.Label = "Length:";
            this.ribbonNumericBox_RepeatLength.LabelWidth = 50;
            this.ribbonNumericBox_RepeatLength.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.ribbonNumericBox_RepeatLength.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.ribbonNumericBox_RepeatLength.Name = "ribbonNumericBox_RepeatLength";
            this.ribbonNumericBox_RepeatLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ribbonNumericBox_RepeatLength.TextAreaWidth = 40;
            this.ribbonNumericBox_RepeatLength.ValueChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonComboBox_RepeatLengthUnit
            // 
            this.ribbonComboBox_RepeatLengthUnit.DropDownStyle = C1.Win.C1Ribbon.RibbonComboBoxStyle.DropDownList;
            this.ribbonComboBox_RepeatLengthUnit.Items.Add(this.ribbonButton_RepeatLengthUnit_Column);
            this.ribbonComboBox_RepeatLengthUnit.Items.Add(this.ribbonButton_RepeatLengthUnit_INCH);
            this.ribbonComboBox_RepeatLengthUnit.Items.Add(this.ribbonButton_RepeatLengthUnit_CM);
            this.ribbonComboBox_RepeatLengthUnit.Items.Add(this.ribbonButton_RepeatLengthUnit_MM);
            this.ribbonComboBox_RepeatLengthUnit.KeyTip = "U";
            this.ribbonComboBox_RepeatLengthUnit.Label = "Unit:";
            this.ribbonComboBox_RepeatLengthUnit.LabelWidth = 50;
            this.ribbonComboBox_RepeatLengthUnit.MaxDropDownItems = 4;
            this.ribbonComboBox_RepeatLengthUnit.Name = "ribbonComboBox_RepeatLengthUnit";
            this.ribbonComboBox_RepeatLengthUnit.TextAreaWidth = 45;
            this.ribbonComboBox_RepeatLengthUnit.SelectedIndexChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonButton_RepeatLengthUnit_Column
            // 
            this.ribbonButton_RepeatLengthUnit_Column.Name = "ribbonButton_RepeatLengthUnit_Column";
            this.ribbonButton_RepeatLengthUnit_Column.Text = "Column";
            // 
            // ribbonButton_RepeatLengthUnit_INCH
            // 
            this.ribbonButton_RepeatLengthUnit_INCH.Name = "ribbonButton_RepeatLengthUnit_INCH";
            this.ribbonButton_RepeatLengthUnit_INCH.Text = "Inches";
            // 
            // ribbonButton_RepeatLengthUnit_CM
            // 
            this.ribbonButton_RepeatLengthUnit_CM.Name = "ribbonButton_RepeatLengthUnit_CM";
            this.ribbonButton_RepeatLengthUnit_CM.Text = "CM";
            // 
            // ribbonButton_RepeatLengthUnit_MM
            // 
            this.ribbonButton_RepeatLengthUnit_MM.Name = "ribbonButton_RepeatLengthUnit_MM";
            this.ribbonButton_RepeatLengthUnit_MM.Text = "MM";
            // 
            // ribbonNumericBox_RepeatQuantity
            // 
            this.ribbonNumericBox_RepeatQuantity.DecimalPlaces = 0;
            this.ribbonNumericBox_RepeatQuantity.KeyTip = "Q";
            this.ribbonNumericBox_RepeatQuantity.Label = "QTY:";
            this.ribbonNumericBox_RepeatQuantity.LabelWidth = 50;
            this.ribbonNumericBox_RepeatQuantity.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.ribbonNumericBox_RepeatQuantity.Name = "ribbonNumericBox_RepeatQuantity";
            this.ribbonNumericBox_RepeatQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ribbonNumericBox_RepeatQuantity.TextAreaWidth = 40;
            this.ribbonNumericBox_RepeatQuantity.ValueChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonTab_Insert
            // 
            this.ribbonTab_Insert.Groups.Add(this.ribbonGroup_Insert_Element);
            this.ribbonTab_Insert.Groups.Add(this.ribbonGroup_Insert_CalcField);
            this.ribbonTab_Insert.Groups.Add(this.ribbonGroup_Insert_GraphicElement);
            this.ribbonTab_Insert.Name = "ribbonTab_Insert";
            this.ribbonTab_Insert.Text = "Insert";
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
            this.ribbonGroup_Insert_Element.Text = "Text/Barcode Element";
            // 
            // ribbonButton_Element_Text
            // 
            this.ribbonButton_Element_Text.KeyTip = "TE";
            this.ribbonButton_Element_Text.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Text.LargeImage")));
            this.ribbonButton_Element_Text.Name = "ribbonButton_Element_Text";
            this.ribbonButton_Element_Text.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Text.SmallImage")));
            this.ribbonButton_Element_Text.Text = "Text";
            this.ribbonButton_Element_Text.Click += new System.EventHandler(this.ribbonButton_Element_Text_Click);
            // 
            // ribbonButton_Element_ParaText
            // 
            this.ribbonButton_Element_ParaText.KeyTip = "TP";
            this.ribbonButton_Element_ParaText.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_ParaText.LargeImage")));
            this.ribbonButton_Element_ParaText.Name = "ribbonButton_Element_ParaText";
            this.ribbonButton_Element_ParaText.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_ParaText.SmallImage")));
            this.ribbonButton_Element_ParaText.Text = "Paragrah";
            this.ribbonButton_Element_ParaText.Click += new System.EventHandler(this.ribbonButton_Element_ParaText_Click);
            // 
            // ribbonButton_Element_Date
            // 
            this.ribbonButton_Element_Date.KeyTip = "TD";
            this.ribbonButton_Element_Date.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Date.LargeImage")));
            this.ribbonButton_Element_Date.Name = "ribbonButton_Element_Date";
            this.ribbonButton_Element_Date.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Date.SmallImage")));
            this.ribbonButton_Element_Date.Text = "Date";
            this.ribbonButton_Element_Date.Click += new System.EventHandler(this.ribbonButton_Element_Date_Click);
            // 
            // ribbonButton_Element_Time
            // 
            this.ribbonButton_Element_Time.KeyTip = "TI";
            this.ribbonButton_Element_Time.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Time.LargeImage")));
            this.ribbonButton_Element_Time.Name = "ribbonButton_Element_Time";
            this.ribbonButton_Element_Time.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Time.SmallImage")));
            this.ribbonButton_Element_Time.Text = "Time";
            this.ribbonButton_Element_Time.Click += new System.EventHandler(this.ribbonButton_Element_Time_Click);
            // 
            // ribbonButton_Element_Shift
            // 
            this.ribbonButton_Element_Shift.KeyTip = "TS";
            this.ribbonButton_Element_Shift.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Shift.LargeImage")));
            this.ribbonButton_Element_Shift.Name = "ribbonButton_Element_Shift";
            this.ribbonButton_Element_Shift.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Shift.SmallImage")));
            this.ribbonButton_Element_Shift.Text = "Shift";
            this.ribbonButton_Element_Shift.Click += new System.EventHandler(this.ribbonButton_Element_Shift_Click);
            // 
            // ribbonButton_Element_Counter
            // 
            this.ribbonButton_Element_Counter.KeyTip = "TC";
            this.ribbonButton_Element_Counter.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Counter.LargeImage")));
            this.ribbonButton_Element_Counter.Name = "ribbonButton_Element_Counter";
            this.ribbonButton_Element_Counter.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Counter.SmallImage")));
            this.ribbonButton_Element_Counter.Text = "Counter";
            this.ribbonButton_Element_Counter.Click += new System.EventHandler(this.ribbonButton_Element_Counter_Click);
            // 
            // ribbonButton_Element_Barcode
            // 
            this.ribbonButton_Element_Barcode.KeyTip = "TB";
            this.ribbonButton_Element_Barcode.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Barcode.LargeImage")));
            this.ribbonButton_Element_Barcode.Name = "ribbonButton_Element_Barcode";
            this.ribbonButton_Element_Barcode.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Barcode.SmallImage")));
            this.ribbonButton_Element_Barcode.Text = "Barcode";
            this.ribbonButton_Element_Barcode.Click += new System.EventHandler(this.ribbonButton_Element_Barcode_Click);
            // 
            // ribbonGroup_Insert_CalcField
            // 
            this.ribbonGroup_Insert_CalcField.Items.Add(this.ribbonButton_Element_CalcField_CalcField);
            this.ribbonGroup_Insert_CalcField.Items.Add(this.ribbonButton_Element_CalcField_VPCode);
            this.ribbonGroup_Insert_CalcField.Name = "ribbonGroup_Insert_CalcField";
            this.ribbonGroup_Insert_CalcField.Text = "Calculation Field";
            // 
            // ribbonButton_Element_CalcField_CalcField
            // 
            this.ribbonButton_Element_CalcField_CalcField.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_CalcField_CalcField.LargeImage")));
            this.ribbonButton_Element_CalcField_CalcField.Name = "ribbonButton_Element_CalcField_CalcField";
            this.ribbonButton_Element_CalcField_CalcField.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_CalcField_CalcField.SmallImage")));
            this.ribbonButton_Element_CalcField_CalcField.Text = "Calculation Field";
            this.ribbonButton_Element_CalcField_CalcField.Click += new System.EventHandler(this.ribbonButton_Element_CalcField_CalcField_Click);
            // 
            // ribbonButton_Element_CalcField_VPCode
            // 
            this.ribbonButton_Element_CalcField_VPCode.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_CalcField_VPCode.LargeImage")));
            this.ribbonButton_Element_CalcField_VPCode.Name = "ribbonButton_Element_CalcField_VPCode";
            this.ribbonButton_Element_CalcField_VPCode.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_CalcField_VPCode.SmallImage")));
            this.ribbonButton_Element_CalcField_VPCode.Text = "Voice Pick Code";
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
            this.ribbonGroup_Insert_GraphicElement.Text = "Graphic Element";
            // 
            // ribbonButton_Element_Graphic_HorizontalVerticalLine
            // 
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine.KeyTip = "H";
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic_HorizontalVerticalLine.LargeImage")));
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine.Name = "ribbonButton_Element_Graphic_HorizontalVerticalLine";
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine.Text = "Horiz./Vert. Line";
            this.ribbonButton_Element_Graphic_HorizontalVerticalLine.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_HorizontalVerticalLine_Click);
            // 
            // ribbonButton_Element_Graphic_Line
            // 
            this.ribbonButton_Element_Graphic_Line.KeyTip = "L";
            this.ribbonButton_Element_Graphic_Line.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic_Line.LargeImage")));
            this.ribbonButton_Element_Graphic_Line.Name = "ribbonButton_Element_Graphic_Line";
            this.ribbonButton_Element_Graphic_Line.Text = "Line";
            this.ribbonButton_Element_Graphic_Line.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_Line_Click);
            // 
            // ribbonButton_Element_Graphic_Rectangle
            // 
            this.ribbonButton_Element_Graphic_Rectangle.KeyTip = "R";
            this.ribbonButton_Element_Graphic_Rectangle.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic_Rectangle.LargeImage")));
            this.ribbonButton_Element_Graphic_Rectangle.Name = "ribbonButton_Element_Graphic_Rectangle";
            this.ribbonButton_Element_Graphic_Rectangle.Text = "Rectangle";
            this.ribbonButton_Element_Graphic_Rectangle.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_Rectangle_Click);
            // 
            // ribbonButton_Element_Graphic_Ellipse
            // 
            this.ribbonButton_Element_Graphic_Ellipse.KeyTip = "E";
            this.ribbonButton_Element_Graphic_Ellipse.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic_Ellipse.LargeImage")));
            this.ribbonButton_Element_Graphic_Ellipse.Name = "ribbonButton_Element_Graphic_Ellipse";
            this.ribbonButton_Element_Graphic_Ellipse.Text = "Ellipse";
            this.ribbonButton_Element_Graphic_Ellipse.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_Ellipse_Click);
            // 
            // ribbonButton_Element_Graphic
            // 
            this.ribbonButton_Element_Graphic.KeyTip = "I";
            this.ribbonButton_Element_Graphic.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic.LargeImage")));
            this.ribbonButton_Element_Graphic.Name = "ribbonButton_Element_Graphic";
            this.ribbonButton_Element_Graphic.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_Element_Graphic.SmallImage")));
            this.ribbonButton_Element_Graphic.Text = "Image File";
            this.ribbonButton_Element_Graphic.Click += new System.EventHandler(this.ribbonButton_Element_Graphic_Click);
            // 
            // ribbonGallery_Element_Graphic
            // 
            this.ribbonGallery_Element_Graphic.KeyTip = "P";
            this.ribbonGallery_Element_Graphic.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonGallery_Element_Graphic.LargeImage")));
            this.ribbonGallery_Element_Graphic.Name = "ribbonGallery_Element_Graphic";
            this.ribbonGallery_Element_Graphic.Text = "Gallery";
            // 
            // ribbonTab_Properties
            // 
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Position);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Rotation);
            this.ribbonTab_Properties.Groups.Add(this.ribbonGroup_Element);
            this.ribbonTab_Properties.Name = "ribbonTab_Properties";
            this.ribbonTab_Properties.Text = "Properties";
            this.ribbonTab_Properties.Visible = false;
            // 
            // ribbonGroup_Position
            // 
            this.ribbonGroup_Position.Items.Add(this.ribbonTextBox_Element_Id);
            this.ribbonGroup_Position.Items.Add(this.ribbonTextBox_Element_Name);
            this.ribbonGroup_Position.Items.Add(this.ribbonTextBox_Element_Size);
            this.ribbonGroup_Position.Items.Add(this.ribbonSeparator_IDPosition);
            this.ribbonGroup_Position.Items.Add(this.ribbonNumericBox_Position_X);
            this.ribbonGroup_Position.Items.Add(this.ribbonNumericBox_Position_Y);
            this.ribbonGroup_Position.Name = "ribbonGroup_Position";
            this.ribbonGroup_Position.Text = "ID/Position";
            // 
            // ribbonTextBox_Element_Id
            // 
            this.ribbonTextBox_Element_Id.Label = "ID";
            this.ribbonTextBox_Element_Id.LabelWidth = 40;
            this.ribbonTextBox_Element_Id.Name = "ribbonTextBox_Element_Id";
            this.ribbonTextBox_Element_Id.ReadOnly = true;
            this.ribbonTextBox_Element_Id.TextAreaWidth = 65;
            // 
            // ribbonTextBox_Element_Name
            // 
            this.ribbonTextBox_Element_Name.Label = "Name";
            this.ribbonTextBox_Element_Name.LabelWidth = 40;
            this.ribbonTextBox_Element_Name.Name = "ribbonTextBox_Element_Name";
            this.ribbonTextBox_Element_Name.TextAreaWidth = 65;
            // 
            // ribbonTextBox_Element_Size
            // 
            this.ribbonTextBox_Element_Size.Label = "Size";
            this.ribbonTextBox_Element_Size.LabelWidth = 40;
            this.ribbonTextBox_Element_Size.Name = "ribbonTextBox_Element_Size";
            this.ribbonTextBox_Element_Size.ReadOnly = true;
            this.ribbonTextBox_Element_Size.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ribbonTextBox_Element_Size.TextAreaWidth = 65;
            // 
            // ribbonSeparator_IDPosition
            // 
            this.ribbonSeparator_IDPosition.Name = "ribbonSeparator_IDPosition";
            // 
            // ribbonNumericBox_Position_X
            // 
            this.ribbonNumericBox_Position_X.KeyTip = "X";
            this.ribbonNumericBox_Position_X.Label = "X";
            this.ribbonNumericBox_Position_X.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.ribbonNumericBox_Position_X.Name = "ribbonNumericBox_Position_X";
            this.ribbonNumericBox_Position_X.SpinButtonPressInterval = 20;
            this.ribbonNumericBox_Position_X.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ribbonNumericBox_Position_X.TextAreaWidth = 40;
            // 
            // ribbonNumericBox_Position_Y
            // 
            this.ribbonNumericBox_Position_Y.KeyTip = "Y";
            this.ribbonNumericBox_Position_Y.Label = "Y";
            this.ribbonNumericBox_Position_Y.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.ribbonNumericBox_Position_Y.Name = "ribbonNumericBox_Position_Y";
            this.ribbonNumericBox_Position_Y.SpinButtonPressInterval = 20;
            this.ribbonNumericBox_Position_Y.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ribbonNumericBox_Position_Y.TextAreaWidth = 40;
            // 
            // ribbonGroup_Rotation
            // 
            this.ribbonGroup_Rotation.Items.Add(this.ribbonToggleButton_Rotation0);
            this.ribbonGroup_Rotation.Items.Add(this.ribbonToggleButton_Rotation90);
            this.ribbonGroup_Rotation.Items.Add(this.ribbonToggleButton_Rotation180);
            this.ribbonGroup_Rotation.Items.Add(this.ribbonToggleButton_Rotation270);
            this.ribbonGroup_Rotation.Name = "ribbonGroup_Rotation";
            this.ribbonGroup_Rotation.Text = "Rotation";
            // 
            // ribbonToggleButton_Rotation0
            // 
            this.ribbonToggleButton_Rotation0.CanDepress = false;
            this.ribbonToggleButton_Rotation0.KeyTip = "R0";
            this.ribbonToggleButton_Rotation0.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation0.LargeImage")));
            this.ribbonToggleButton_Rotation0.Name = "ribbonToggleButton_Rotation0";
            this.ribbonToggleButton_Rotation0.Pressed = true;
            this.ribbonToggleButton_Rotation0.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation0.SmallImage")));
            this.ribbonToggleButton_Rotation0.Text = "0°";
            this.ribbonToggleButton_Rotation0.ToggleGroupName = "rotation";
            // 
            // ribbonToggleButton_Rotation90
            // 
            this.ribbonToggleButton_Rotation90.CanDepress = false;
            this.ribbonToggleButton_Rotation90.KeyTip = "R9";
            this.ribbonToggleButton_Rotation90.Name = "ribbonToggleButton_Rotation90";
            this.ribbonToggleButton_Rotation90.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation90.SmallImage")));
            this.ribbonToggleButton_Rotation90.Text = "90°";
            this.ribbonToggleButton_Rotation90.ToggleGroupName = "rotation";
            // 
            // ribbonToggleButton_Rotation180
            // 
            this.ribbonToggleButton_Rotation180.CanDepress = false;
            this.ribbonToggleButton_Rotation180.KeyTip = "R1";
            this.ribbonToggleButton_Rotation180.Name = "ribbonToggleButton_Rotation180";
            this.ribbonToggleButton_Rotation180.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation180.SmallImage")));
            this.ribbonToggleButton_Rotation180.Text = "180°";
            this.ribbonToggleButton_Rotation180.ToggleGroupName = "rotation";
            // 
            // ribbonToggleButton_Rotation270
            // 
            this.ribbonToggleButton_Rotation270.CanDepress = false;
            this.ribbonToggleButton_Rotation270.KeyTip = "R2";
            this.ribbonToggleButton_Rotation270.Name = "ribbonToggleButton_Rotation270";
            this.ribbonToggleButton_Rotation270.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Rotation270.SmallImage")));
            this.ribbonToggleButton_Rotation270.Text = "270°";
            this.ribbonToggleButton_Rotation270.ToggleGroupName = "rotation";
            // 
            // ribbonGroup_Element
            // 
            this.ribbonGroup_Element.Items.Add(this.ribbonCheckBox_ElementDoNotPrint);
            this.ribbonGroup_Element.Items.Add(this.ribbonCheckBox_ElementInversePrint);
            this.ribbonGroup_Element.Items.Add(this.ribbonCheckBox_ElementInvertPrint);
            this.ribbonGroup_Element.Items.Add(this.ribbonLabel_Element_Tint);
            this.ribbonGroup_Element.Items.Add(this.ribbonNumericBox_Element_Tint);
            this.ribbonGroup_Element.Items.Add(this.ribbonToggleButton_Element_PrintLighter);
            this.ribbonGroup_Element.Items.Add(this.ribbonToggleButton_SquidCheck);
            this.ribbonGroup_Element.Name = "ribbonGroup_Element";
            this.ribbonGroup_Element.Text = "Element";
            // 
            // ribbonCheckBox_ElementDoNotPrint
            // 
            this.ribbonCheckBox_ElementDoNotPrint.KeyTip = "ED";
            this.ribbonCheckBox_ElementDoNotPrint.Name = "ribbonCheckBox_ElementDoNotPrint";
            this.ribbonCheckBox_ElementDoNotPrint.Text = "Do Not Print";
            // 
            // ribbonCheckBox_ElementInversePrint
            // 
            this.ribbonCheckBox_ElementInversePrint.KeyTip = "ES";
            this.ribbonCheckBox_ElementInversePrint.Name = "ribbonCheckBox_ElementInversePrint";
            this.ribbonCheckBox_ElementInversePrint.Text = "Inverse Print";
            // 
            // ribbonCheckBox_ElementInvertPrint
            // 
            this.ribbonCheckBox_ElementInvertPrint.KeyTip = "ET";
            this.ribbonCheckBox_ElementInvertPrint.Name = "ribbonCheckBox_ElementInvertPrint";
            this.ribbonCheckBox_ElementInvertPrint.Text = "Invert Print";
            // 
            // ribbonLabel_Element_Tint
            // 
            this.ribbonLabel_Element_Tint.Name = "ribbonLabel_Element_Tint";
            this.ribbonLabel_Element_Tint.Text = "Tint:";
            // 
            // ribbonNumericBox_Element_Tint
            // 
            this.ribbonNumericBox_Element_Tint.Format = "###%";
            this.ribbonNumericBox_Element_Tint.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.ribbonNumericBox_Element_Tint.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ribbonNumericBox_Element_Tint.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.ribbonNumericBox_Element_Tint.Name = "ribbonNumericBox_Element_Tint";
            this.ribbonNumericBox_Element_Tint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ribbonNumericBox_Element_Tint.TextAreaWidth = 35;
            this.ribbonNumericBox_Element_Tint.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ribbonToggleButton_Element_PrintLighter
            // 
            this.ribbonToggleButton_Element_PrintLighter.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_Element_PrintLighter.LargeImage")));
            this.ribbonToggleButton_Element_PrintLighter.Name = "ribbonToggleButton_Element_PrintLighter";
            this.ribbonToggleButton_Element_PrintLighter.Text = "Print Lighter";
            // 
            // ribbonToggleButton_SquidCheck
            // 
            this.ribbonToggleButton_SquidCheck.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_SquidCheck.LargeImage")));
            this.ribbonToggleButton_SquidCheck.Name = "ribbonToggleButton_SquidCheck";
            this.ribbonToggleButton_SquidCheck.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_SquidCheck.SmallImage")));
            this.ribbonToggleButton_SquidCheck.Text = "SquidCheck After Printing";
            // 
            // mainRibbonTopToolBar
            // 
            this.mainRibbonTopToolBar.Name = "mainRibbonTopToolBar";
            // 
            // panelEditor
            // 
            this.panelEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEditor.Location = new System.Drawing.Point(0, 151);
            this.panelEditor.Margin = new System.Windows.Forms.Padding(0);
            this.panelEditor.Name = "panelEditor";
            this.panelEditor.Size = new System.Drawing.Size(1376, 429);
            this.panelEditor.TabIndex = 1;
            // 
            // mainStatusBar
            // 
            this.mainStatusBar.AutoSizeElement = C1.Framework.AutoSizeElement.Width;
            this.mainStatusBar.LeftPaneItems.Add(this.ribbonLabel_Status);
            this.mainStatusBar.Location = new System.Drawing.Point(0, 580);
            this.mainStatusBar.Name = "mainStatusBar";
            this.mainStatusBar.RightPaneItems.Add(this.updateAvailableRibbonButton);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_Status_R0);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_Position);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_Status_R1);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_Size);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_R2);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_ElementId);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_R3);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_ElementPath);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonSeparator_R4);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_SelectionView);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_MessageView);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_SubstrateView);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_PrintheadView);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonButton_EntireLayoutView);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonLabel_ZoomFactor);
            this.mainStatusBar.RightPaneItems.Add(this.ribbonTrackBar_ZoomFactor);
            this.mainStatusBar.Size = new System.Drawing.Size(1376, 23);
            // 
            // ribbonLabel_Status
            // 
            this.ribbonLabel_Status.Name = "ribbonLabel_Status";
            // 
            // updateAvailableRibbonButton
            // 
            this.updateAvailableRibbonButton.Name = "updateAvailableRibbonButton";
            // 
            // ribbonSeparator_Status_R0
            // 
            this.ribbonSeparator_Status_R0.Name = "ribbonSeparator_Status_R0";
            // 
            // ribbonLabel_Position
            // 
            this.ribbonLabel_Position.Name = "ribbonLabel_Position";
            // 
            // ribbonSeparator_Status_R1
            // 
            this.ribbonSeparator_Status_R1.Name = "ribbonSeparator_Status_R1";
            // 
            // ribbonLabel_Size
            // 
            this.ribbonLabel_Size.Name = "ribbonLabel_Size";
            // 
            // ribbonSeparator_R2
            // 
            this.ribbonSeparator_R2.Name = "ribbonSeparator_R2";
            // 
            // ribbonLabel_ElementId
            // 
            this.ribbonLabel_ElementId.Name = "ribbonLabel_ElementId";
            // 
            // ribbonSeparator_R3
            // 
            this.ribbonSeparator_R3.Name = "ribbonSeparator_R3";
            // 
            // ribbonLabel_ElementPath
            // 
            this.ribbonLabel_ElementPath.Name = "ribbonLabel_ElementPath";
            // 
            // ribbonSeparator_R4
            // 
            this.ribbonSeparator_R4.Name = "ribbonSeparator_R4";
            // 
            // ribbonButton_SelectionView
            // 
            this.ribbonButton_SelectionView.Name = "ribbonButton_SelectionView";
            this.ribbonButton_SelectionView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_SelectionView.SmallImage")));
            this.ribbonButton_SelectionView.Click += new System.EventHandler(this.ribbonButton_SelectionView_Click);
            // 
            // ribbonButton_MessageView
            // 
            this.ribbonButton_MessageView.Name = "ribbonButton_MessageView";
            this.ribbonButton_MessageView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_MessageView.SmallImage")));
            this.ribbonButton_MessageView.Click += new System.EventHandler(this.ribbonButton_MessageView_Click);
            // 
            // ribbonButton_SubstrateView
            // 
            this.ribbonButton_SubstrateView.Name = "ribbonButton_SubstrateView";
            this.ribbonButton_SubstrateView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_SubstrateView.SmallImage")));
            this.ribbonButton_SubstrateView.Click += new System.EventHandler(this.ribbonButton_SubstrateView_Click);
            // 
            // ribbonButton_PrintheadView
            // 
            this.ribbonButton_PrintheadView.Name = "ribbonButton_PrintheadView";
            this.ribbonButton_PrintheadView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_PrintheadView.SmallImage")));
            this.ribbonButton_PrintheadView.Visible = false;
            // 
            // ribbonButton_EntireLayoutView
            // 
            this.ribbonButton_EntireLayoutView.Name = "ribbonButton_EntireLayoutView";
            this.ribbonButton_EntireLayoutView.SmallImage = ((System.Drawing.Image)(resources.GetObject("ribbonButton_EntireLayoutView.SmallImage")));
            this.ribbonButton_EntireLayoutView.Click += new System.EventHandler(this.ribbonButton_EntireLayoutView_Click);
            // 
            // ribbonLabel_ZoomFactor
            // 
            this.ribbonLabel_ZoomFactor.Name = "ribbonLabel_ZoomFactor";
            this.ribbonLabel_ZoomFactor.Text = "100%";
            // 
            // ribbonTrackBar_ZoomFactor
            // 
            this.ribbonTrackBar_ZoomFactor.Maximum = 500;
            this.ribbonTrackBar_ZoomFactor.Name = "ribbonTrackBar_ZoomFactor";
            this.ribbonTrackBar_ZoomFactor.StepFrequency = 10;
            this.ribbonTrackBar_ZoomFactor.TickFrequency = 250;
            this.ribbonTrackBar_ZoomFactor.Value = 250;
            this.ribbonTrackBar_ZoomFactor.ValueChanged += new System.EventHandler(this.ribbonTrackBar_ZoomFactor_ValueChanged);
            // 
            // ribbonToggleButton_CountInkEveryPrint
            // 
            this.ribbonToggleButton_CountInkEveryPrint.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_CountInkEveryPrint.LargeImage")));
            this.ribbonToggleButton_CountInkEveryPrint.Name = "ribbonToggleButton_CountInkEveryPrint";
            this.ribbonToggleButton_CountInkEveryPrint.Text = "Count Ink Every Print";
            this.ribbonToggleButton_CountInkEveryPrint.Click += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // ribbonToggleButton_NoPhotocellBlocked
            // 
            this.ribbonToggleButton_NoPhotocellBlocked.LargeImage = ((System.Drawing.Image)(resources.GetObject("ribbonToggleButton_NoPhotocellBlocked.LargeImage")));
            this.ribbonToggleButton_NoPhotocellBlocked.Name = "ribbonToggleButton_NoPhotocellBlocked";
            this.ribbonToggleButton_NoPhotocellBlocked.Text = "Photocell Blocked Not Required";
            this.ribbonToggleButton_NoPhotocellBlocked.PressedChanged += new System.EventHandler(this.ribbonData_PrinterPrinthead_ChangeCommitted);
            // 
            // MessageEditorContainerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1376, 603);
            this.Controls.Add(this.panelEditor);
            this.Controls.Add(this.mainStatusBar);
            this.Controls.Add(this.mainRibbon);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageEditorContainerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Printer Message Editor - {0}";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Windows7;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessageEditorContainerForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MessageEditorContainerForm_FormClosed);
            this.Load += new System.EventHandler(this.MessageEditorRibbonForm_Load);
            this.Shown += new System.EventHandler(this.MessageEditorContainerForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.mainRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainStatusBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

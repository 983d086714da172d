namespace NorleRio.Orion.UI
{
    partial class MessageViewChildForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageViewChildForm));
            this.diagramView = new MindFusion.Diagramming.WinForms.DiagramView();
            this.diagram = new MindFusion.Diagramming.Diagram();
            this.ruler = new MindFusion.Diagramming.WinForms.Ruler();
            this.substrateContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createParaTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createShiftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createCounterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createBarcodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createGraphicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createFromImageFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createGraphicFromGalleryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createGraphicSeparatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.createHVLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createRectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createEllipseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createCalculationFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createCalcFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createVPCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePasteToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.substratePasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePasteAndScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePasteScaleFitPrintheadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePasteScaleSameWidthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePasteScaleSameHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePasteScaleSameWidthHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePasteByJetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substratePropertiesToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.substratePropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.substrateConfigurePrinterToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.substrateConfigurePrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.elementDuplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToLeftMostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToCenterFlatBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToRightMostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToSepToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.elementMoveToTopMostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToMiddleOfTheHeadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToMiddleOfTheSubstrateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToBottomMostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementSendToBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementBringToFrontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementCopyCutPasteSeparatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.elementCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementPrintheadSpanSeparatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.allowPrintheadSpanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.snapToPrintheadTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.snapToPrintheadBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createSplitElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementToggleSeparatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.elementFontTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trueTypeFontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trueTypeFontSeparatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.elementFontWidthXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementFontSeparatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.elementDoNotPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementDoNotPrintConditionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementDNPConditionSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementDNPConditionSepToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.elementDNPConditionClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementInversePrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementInvertPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementInverseBgPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementLockedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementSquidCheckToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRotationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRotation0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRotation90ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRotation180ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRotation270ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRepositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRepositionNoChangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRepositionRightAlignedMarginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRepositionCenterAlignedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementRepositionScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementPropertiesSeparatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.elementChangeGraphicFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementConvertToGraphicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementConfigurePrinterToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.elementConfigurePrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printheadEnablePrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadInversePrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadInvertPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadXHitsToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printheadMultipleHitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadXHit1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadXHit2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadXHit3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadXHit4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadXHit5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadXHit6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadXHit7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printheadConfigurePrinterToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.printheadConfigurePrinterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.selectionChangeTimer = new System.Windows.Forms.Timer(this.components);
            this.elementMoveToLeftMostFlatBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elementMoveToRightMostFlatBoxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ruler.SuspendLayout();
            this.substrateContextMenu.SuspendLayout();
            this.elementContextMenu.SuspendLayout();
            this.printheadContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // diagramView
            // 
            this.diagramView.Diagram = this.diagram;
            resources.ApplyResources(this.diagramView, "diagramView");
            this.diagramView.InplaceEditFont = new System.Drawing.Font("Arial Narrow", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.diagramView.LicenseKey = null;
            this.diagramView.Name = "diagramView";
            this.diagramView.ScrollChanged += new System.EventHandler(this.diagramView_ScrollChanged);
            this.diagramView.ZoomFactorChanged += new System.EventHandler(this.diagramView_ZoomFactorChanged);
            this.diagramView.SizeChanged += new System.EventHandler(this.diagramView_SizeChanged);
            this.diagramView.DragDrop += new System.Windows.Forms.DragEventHandler(this.diagramView_DragDrop);
            this.diagramView.DragOver += new System.Windows.Forms.DragEventHandler(this.diagramView_DragOver);
            this.diagramView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.diagramView_KeyDown);
            this.diagramView.MouseEnter += new System.EventHandler(this.diagramView_MouseEnter);
            this.diagramView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.diagramView_MouseMove);
            this.diagramView.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.diagramView_PreviewKeyDown);
            // 
            // diagram
            // 
            this.diagram.TouchThreshold = 0F;
            this.diagram.Clicked += new System.EventHandler<MindFusion.Diagramming.DiagramEventArgs>(this.diagram_Clicked);
            this.diagram.DrawAdjustmentHandles += new System.EventHandler<MindFusion.Diagramming.DrawItemEventArgs>(this.diagram_DrawAdjustmentHandles);
            this.diagram.DrawNode += new System.EventHandler<MindFusion.Diagramming.DrawNodeEventArgs>(this.diagram_DrawNode);
            this.diagram.HitTestAdjustmentHandles += new System.EventHandler<MindFusion.Diagramming.HitTestEventArgs>(this.diagram_HitTestAdjustmentHandles);
            this.diagram.NodeActivated += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagram_NodeActivated);
            this.diagram.NodeClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagram_NodeClicked);
            this.diagram.NodeDeleted += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagram_NodeDeleted);
            this.diagram.NodeDeleting += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.diagram_NodeDeleting);
            this.diagram.NodeDoubleClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagram_NodeDoubleClicked);
            this.diagram.NodeModified += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.diagram_NodeModified);
            this.diagram.NodeModifying += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.diagram_NodeModifying);
            this.diagram.NodeSelecting += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.diagram_NodeSelecting);
            this.diagram.NodeStartModifying += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.diagram_NodeStartModifying);
            this.diagram.SelectionChanged += new System.EventHandler(this.diagram_SelectionChanged);
            this.diagram.SelectionModified += new System.EventHandler<MindFusion.Diagramming.SelectionEventArgs>(this.diagram_SelectionModified);
            this.diagram.SelectionModifying += new System.EventHandler<MindFusion.Diagramming.SelectionValidationEventArgs>(this.diagram_SelectionModifying);
            // 
            // ruler
            // 
            this.ruler.AllowDrop = true;
            this.ruler.Controls.Add(this.diagramView);
            resources.ApplyResources(this.ruler, "ruler");
            this.ruler.Name = "ruler";
            this.ruler.ShowIcon = false;
            this.ruler.TextColor = System.Drawing.SystemColors.WindowText;
            this.ruler.DoubleClick += new System.EventHandler(this.ruler_DoubleClick);
            // 
            // substrateContextMenu
            // 
            this.substrateContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createTextToolStripMenuItem,
            this.createParaTextToolStripMenuItem,
            this.createDateToolStripMenuItem,
            this.createTimeToolStripMenuItem,
            this.createShiftToolStripMenuItem,
            this.createCounterToolStripMenuItem,
            this.createBarcodeToolStripMenuItem,
            this.createGraphicToolStripMenuItem,
            this.createCalculationFieldToolStripMenuItem,
            this.substratePasteToolStripSeparator,
            this.substratePasteToolStripMenuItem,
            this.substratePasteAndScaleToolStripMenuItem,
            this.substratePasteByJetsToolStripMenuItem,
            this.substratePropertiesToolStripSeparator,
            this.substratePropertiesToolStripMenuItem,
            this.substrateConfigurePrinterToolStripSeparator,
            this.substrateConfigurePrinterToolStripMenuItem});
            this.substrateContextMenu.Name = "substrateCcontextMenu";
            resources.ApplyResources(this.substrateContextMenu, "substrateContextMenu");
            this.substrateContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.substrateContextMenu_Opening);
            // 
            // createTextToolStripMenuItem
            // 
            this.createTextToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Text_24;
            resources.ApplyResources(this.createTextToolStripMenuItem, "createTextToolStripMenuItem");
            this.createTextToolStripMenuItem.Name = "createTextToolStripMenuItem";
            this.createTextToolStripMenuItem.Click += new System.EventHandler(this.createTextToolStripMenuItem_Click);
            // 
            // createParaTextToolStripMenuItem
            // 
            this.createParaTextToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.ParaText_24;
            resources.ApplyResources(this.createParaTextToolStripMenuItem, "createParaTextToolStripMenuItem");
            this.createParaTextToolStripMenuItem.Name = "createParaTextToolStripMenuItem";
            this.createParaTextToolStripMenuItem.Click += new System.EventHandler(this.createParaTextToolStripMenuItem_Click);
            // 
            // createDateToolStripMenuItem
            // 
            this.createDateToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Date_24;
            resources.ApplyResources(this.createDateToolStripMenuItem, "createDateToolStripMenuItem");
            this.createDateToolStripMenuItem.Name = "createDateToolStripMenuItem";
            this.createDateToolStripMenuItem.Click += new System.EventHandler(this.createDateToolStripMenuItem_Click);
            // 
            // createTimeToolStripMenuItem
            // 
            this.createTimeToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Time_24;
            resources.ApplyResources(this.createTimeToolStripMenuItem, "createTimeToolStripMenuItem");
            this.createTimeToolStripMenuItem.Name = "createTimeToolStripMenuItem";
            this.createTimeToolStripMenuItem.Click += new System.EventHandler(this.createTimeToolStripMenuItem_Click);
            // 
            // createShiftToolStripMenuItem
            // 
            this.createShiftToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Shift_24;
            resources.ApplyResources(this.createShiftToolStripMenuItem, "createShiftToolStripMenuItem");
            this.createShiftToolStripMenuItem.Name = "createShiftToolStripMenuItem";
            this.createShiftToolStripMenuItem.Click += new System.EventHandler(this.createShiftToolStripMenuItem_Click);
            // 
            // createCounterToolStripMenuItem
            // 
            this.createCounterToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Counter_24;
            resources.ApplyResources(this.createCounterToolStripMenuItem, "createCounterToolStripMenuItem");
            this.createCounterToolStripMenuItem.Name = "createCounterToolStripMenuItem";
            this.createCounterToolStripMenuItem.Click += new System.EventHandler(this.createCounterToolStripMenuItem_Click);
            // 
            // createBarcodeToolStripMenuItem
            // 
            this.createBarcodeToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Barcode_24;
            resources.ApplyResources(this.createBarcodeToolStripMenuItem, "createBarcodeToolStripMenuItem");
            this.createBarcodeToolStripMenuItem.Name = "createBarcodeToolStripMenuItem";
            this.createBarcodeToolStripMenuItem.Click += new System.EventHandler(this.createBarcodeToolStripMenuItem_Click);
            // 
            // createGraphicToolStripMenuItem
            // 
            this.createGraphicToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createFromImageFileToolStripMenuItem,
            this.createGraphicFromGalleryToolStripMenuItem,
            this.createGraphicSeparatorToolStripMenuItem,
            this.createHVLineToolStripMenuItem,
            this.createLineToolStripMenuItem,
            this.createRectangleToolStripMenuItem,
            this.createEllipseToolStripMenuItem});
            this.createGraphicToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Graphic_24;
            resources.ApplyResources(this.createGraphicToolStripMenuItem, "createGraphicToolStripMenuItem");
            this.createGraphicToolStripMenuItem.Name = "createGraphicToolStripMenuItem";
            // 
            // createFromImageFileToolStripMenuItem
            // 
            this.createFromImageFileToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Graphic_24;
            resources.ApplyResources(this.createFromImageFileToolStripMenuItem, "createFromImageFileToolStripMenuItem");
            this.createFromImageFileToolStripMenuItem.Name = "createFromImageFileToolStripMenuItem";
            this.createFromImageFileToolStripMenuItem.Click += new System.EventHandler(this.createFromImageFileToolStripMenuItem_Click);
            // 
            // createGraphicFromGalleryToolStripMenuItem
            // 
            resources.ApplyResources(this.createGraphicFromGalleryToolStripMenuItem, "createGraphicFromGalleryToolStripMenuItem");
            this.createGraphicFromGalleryToolStripMenuItem.Name = "createGraphicFromGalleryToolStripMenuItem";
            // 
            // createGraphicSeparatorToolStripMenuItem
            // 
            this.createGraphicSeparatorToolStripMenuItem.Name = "createGraphicSeparatorToolStripMenuItem";
            resources.ApplyResources(this.createGraphicSeparatorToolStripMenuItem, "createGraphicSeparatorToolStripMenuItem");
            // 
            // createHVLineToolStripMenuItem
            // 
            this.createHVLineToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.DrawHVLine_24;
            resources.ApplyResources(this.createHVLineToolStripMenuItem, "createHVLineToolStripMenuItem");
            this.createHVLineToolStripMenuItem.Name = "createHVLineToolStripMenuItem";
            this.createHVLineToolStripMenuItem.Click += new System.EventHandler(this.createHVLineToolStripMenuItem_Click);
            // 
            // createLineToolStripMenuItem
            // 
            this.createLineToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.DrawLine_24;
            resources.ApplyResources(this.createLineToolStripMenuItem, "createLineToolStripMenuItem");
            this.createLineToolStripMenuItem.Name = "createLineToolStripMenuItem";
            this.createLineToolStripMenuItem.Click += new System.EventHandler(this.createLineToolStripMenuItem_Click);
            // 
            // createRectangleToolStripMenuItem
            // 
            this.createRectangleToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.DrawRectangle_24;
            resources.ApplyResources(this.createRectangleToolStripMenuItem, "createRectangleToolStripMenuItem");
            this.createRectangleToolStripMenuItem.Name = "createRectangleToolStripMenuItem";
            this.createRectangleToolStripMenuItem.Click += new System.EventHandler(this.createRectangleToolStripMenuItem_Click);
            // 
            // createEllipseToolStripMenuItem
            // 
            this.createEllipseToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.DrawEllipse_24;
            resources.ApplyResources(this.createEllipseToolStripMenuItem, "createEllipseToolStripMenuItem");
            this.createEllipseToolStripMenuItem.Name = "createEllipseToolStripMenuItem";
            this.createEllipseToolStripMenuItem.Click += new System.EventHandler(this.createEllipseToolStripMenuItem_Click);
            // 
            // createCalculationFieldToolStripMenuItem
            // 
            this.createCalculationFieldToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createCalcFieldToolStripMenuItem,
            this.createVPCodeToolStripMenuItem});
            resources.ApplyResources(this.createCalculationFieldToolStripMenuItem, "createCalculationFieldToolStripMenuItem");
            this.createCalculationFieldToolStripMenuItem.Name = "createCalculationFieldToolStripMenuItem";
            this.createCalculationFieldToolStripMenuItem.DropDownOpening += new System.EventHandler(this.createCalculationFieldToolStripMenuItem_DropDownOpening);
            // 
            // createCalcFieldToolStripMenuItem
            // 
            this.createCalcFieldToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.CalcField_24;
            resources.ApplyResources(this.createCalcFieldToolStripMenuItem, "createCalcFieldToolStripMenuItem");
            this.createCalcFieldToolStripMenuItem.Name = "createCalcFieldToolStripMenuItem";
            this.createCalcFieldToolStripMenuItem.Click += new System.EventHandler(this.createCalcFieldToolStripMenuItem_Click);
            // 
            // createVPCodeToolStripMenuItem
            // 
            this.createVPCodeToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.VoicePickCode_24;
            resources.ApplyResources(this.createVPCodeToolStripMenuItem, "createVPCodeToolStripMenuItem");
            this.createVPCodeToolStripMenuItem.Name = "createVPCodeToolStripMenuItem";
            this.createVPCodeToolStripMenuItem.Click += new System.EventHandler(this.createVPCodeToolStripMenuItem_Click);
            // 
            // substratePasteToolStripSeparator
            // 
            this.substratePasteToolStripSeparator.Name = "substratePasteToolStripSeparator";
            resources.ApplyResources(this.substratePasteToolStripSeparator, "substratePasteToolStripSeparator");
            // 
            // substratePasteToolStripMenuItem
            // 
            this.substratePasteToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Paste_24;
            resources.ApplyResources(this.substratePasteToolStripMenuItem, "substratePasteToolStripMenuItem");
            this.substratePasteToolStripMenuItem.Name = "substratePasteToolStripMenuItem";
            this.substratePasteToolStripMenuItem.Click += new System.EventHandler(this.substratePasteToolStripMenuItem_Click);
            // 
            // substratePasteAndScaleToolStripMenuItem
            // 
            this.substratePasteAndScaleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.substratePasteScaleFitPrintheadToolStripMenuItem,
            this.substratePasteScaleSameWidthToolStripMenuItem,
            this.substratePasteScaleSameHeightToolStripMenuItem,
            this.substratePasteScaleSameWidthHeightToolStripMenuItem});
            this.substratePasteAndScaleToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.PasteAndScale_24;
            resources.ApplyResources(this.substratePasteAndScaleToolStripMenuItem, "substratePasteAndScaleToolStripMenuItem");
            this.substratePasteAndScaleToolStripMenuItem.Name = "substratePasteAndScaleToolStripMenuItem";
            this.substratePasteAndScaleToolStripMenuItem.DropDownOpening += new System.EventHandler(this.substratePasteAndScaleToolStripMenuItem_DropDownOpening);
            // 
            // substratePasteScaleFitPrintheadToolStripMenuItem
            // 
            this.substratePasteScaleFitPrintheadToolStripMenuItem.Name = "substratePasteScaleFitPrintheadToolStripMenuItem";
            resources.ApplyResources(this.substratePasteScaleFitPrintheadToolStripMenuItem, "substratePasteScaleFitPrintheadToolStripMenuItem");
            this.substratePasteScaleFitPrintheadToolStripMenuItem.Click += new System.EventHandler(this.substratePasteScaleFitTheTargetPrintheadToolStripMenuItem_Click);
            // 
            // substratePasteScaleSameWidthToolStripMenuItem
            // 
            this.substratePasteScaleSameWidthToolStripMenuItem.Name = "substratePasteScaleSameWidthToolStripMenuItem";
            resources.ApplyResources(this.substratePasteScaleSameWidthToolStripMenuItem, "substratePasteScaleSameWidthToolStripMenuItem");
            this.substratePasteScaleSameWidthToolStripMenuItem.Click += new System.EventHandler(this.substratePasteScaleSameWidthToolStripMenuItem_Click);
            // 
            // substratePasteScaleSameHeightToolStripMenuItem
            // 
            this.substratePasteScaleSameHeightToolStripMenuItem.Name = "substratePasteScaleSameHeightToolStripMenuItem";
            resources.ApplyResources(this.substratePasteScaleSameHeightToolStripMenuItem, "substratePasteScaleSameHeightToolStripMenuItem");
            this.substratePasteScaleSameHeightToolStripMenuItem.Click += new System.EventHandler(this.substratePasteScaleSameHeightToolStripMenuItem_Click);
            // 
            // substratePasteScaleSameWidthHeightToolStripMenuItem
            // 
            this.substratePasteScaleSameWidthHeightToolStripMenuItem.Name = "substratePasteScaleSameWidthHeightToolStripMenuItem";
            resources.ApplyResources(this.substratePasteScaleSameWidthHeightToolStripMenuItem, "substratePasteScaleSameWidthHeightToolStripMenuItem");
            this.substratePasteScaleSameWidthHeightToolStripMenuItem.Click += new System.EventHandler(this.substratePasteScaleSameWidthAndHeightToolStripMenuItem_Click);
            // 
            // substratePasteByJetsToolStripMenuItem
            // 
            this.substratePasteByJetsToolStripMenuItem.Name = "substratePasteByJetsToolStripMenuItem";
            resources.ApplyResources(this.substratePasteByJetsToolStripMenuItem, "substratePasteByJetsToolStripMenuItem");
            this.substratePasteByJetsToolStripMenuItem.Click += new System.EventHandler(this.substratePasteByJetsToolStripMenuItem_Click);
            // 
            // substratePropertiesToolStripSeparator
            // 
            this.substratePropertiesToolStripSeparator.Name = "substratePropertiesToolStripSeparator";
            resources.ApplyResources(this.substratePropertiesToolStripSeparator, "substratePropertiesToolStripSeparator");
            // 
            // substratePropertiesToolStripMenuItem
            // 
            resources.ApplyResources(this.substratePropertiesToolStripMenuItem, "substratePropertiesToolStripMenuItem");
            this.substratePropertiesToolStripMenuItem.Name = "substratePropertiesToolStripMenuItem";
            this.substratePropertiesToolStripMenuItem.Click += new System.EventHandler(this.substratePropertiesToolStripMenuItem_Click);
            // 
            // substrateConfigurePrinterToolStripSeparator
            // 
            this.substrateConfigurePrinterToolStripSeparator.Name = "substrateConfigurePrinterToolStripSeparator";
            resources.ApplyResources(this.substrateConfigurePrinterToolStripSeparator, "substrateConfigurePrinterToolStripSeparator");
            // 
            // substrateConfigurePrinterToolStripMenuItem
            // 
            this.substrateConfigurePrinterToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.ConfigurePrinter_24;
            resources.ApplyResources(this.substrateConfigurePrinterToolStripMenuItem, "substrateConfigurePrinterToolStripMenuItem");
            this.substrateConfigurePrinterToolStripMenuItem.Name = "substrateConfigurePrinterToolStripMenuItem";
            this.substrateConfigurePrinterToolStripMenuItem.Click += new System.EventHandler(this.substrateConfigurePrinterToolStripMenuItem_Click);
            // 
            // elementContextMenu
            // 
            this.elementContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementDuplicateToolStripMenuItem,
            this.selectToolStripMenuItem,
            this.elementMoveToToolStripMenuItem,
            this.elementSendToBackToolStripMenuItem,
            this.elementBringToFrontToolStripMenuItem,
            this.elementCopyCutPasteSeparatorToolStripMenuItem,
            this.elementCutToolStripMenuItem,
            this.elementCopyToolStripMenuItem,
            this.elementDeleteToolStripMenuItem,
            this.elementPrintheadSpanSeparatorToolStripMenuItem,
            this.allowPrintheadSpanToolStripMenuItem,
            this.snapToPrintheadTopToolStripMenuItem,
            this.snapToPrintheadBottomToolStripMenuItem,
            this.createSplitElementToolStripMenuItem,
            this.elementToggleSeparatorToolStripMenuItem,
            this.elementFontTypeToolStripMenuItem,
            this.elementFontWidthXToolStripMenuItem,
            this.elementFontSeparatorToolStripMenuItem,
            this.elementDoNotPrintToolStripMenuItem,
            this.elementDoNotPrintConditionToolStripMenuItem,
            this.elementInversePrintToolStripMenuItem,
            this.elementInvertPrintToolStripMenuItem,
            this.elementInverseBgPrintToolStripMenuItem,
            this.elementLockedToolStripMenuItem,
            this.elementSquidCheckToolStripMenuItem,
            this.elementRotationToolStripMenuItem,
            this.elementRepositionToolStripMenuItem,
            this.elementPropertiesSeparatorToolStripMenuItem,
            this.elementChangeGraphicFileToolStripMenuItem,
            this.elementConvertToGraphicToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.elementConfigurePrinterToolStripSeparator,
            this.elementConfigurePrinterToolStripMenuItem});
            this.elementContextMenu.Name = "elementContextMenu";
            resources.ApplyResources(this.elementContextMenu, "elementContextMenu");
            this.elementContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.elementContextMenu_Opening);
            // 
            // elementDuplicateToolStripMenuItem
            // 
            this.elementDuplicateToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Duplicate_24;
            resources.ApplyResources(this.elementDuplicateToolStripMenuItem, "elementDuplicateToolStripMenuItem");
            this.elementDuplicateToolStripMenuItem.Name = "elementDuplicateToolStripMenuItem";
            this.elementDuplicateToolStripMenuItem.Click += new System.EventHandler(this.elementDuplicateToolStripMenuItem_Click);
            // 
            // selectToolStripMenuItem
            // 
            resources.ApplyResources(this.selectToolStripMenuItem, "selectToolStripMenuItem");
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            // 
            // elementMoveToToolStripMenuItem
            // 
            this.elementMoveToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementMoveToLeftMostToolStripMenuItem,
            this.elementMoveToCenterToolStripMenuItem,
            this.elementMoveToRightMostToolStripMenuItem,
            this.elementMoveToLeftMostFlatBoxToolStripMenuItem,
            this.elementMoveToCenterFlatBoxToolStripMenuItem,
            this.elementMoveToRightMostFlatBoxToolStripMenuItem,
            this.elementMoveToSepToolStripMenuItem,
            this.elementMoveToTopMostToolStripMenuItem,
            this.elementMoveToMiddleOfTheHeadToolStripMenuItem,
            this.elementMoveToMiddleOfTheSubstrateToolStripMenuItem,
            this.elementMoveToBottomMostToolStripMenuItem});
            this.elementMoveToToolStripMenuItem.Name = "elementMoveToToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToToolStripMenuItem, "elementMoveToToolStripMenuItem");
            this.elementMoveToToolStripMenuItem.DropDownOpening += new System.EventHandler(this.elementMoveToToolStripMenuItem_DropDownOpening);
            // 
            // elementMoveToLeftMostToolStripMenuItem
            // 
            resources.ApplyResources(this.elementMoveToLeftMostToolStripMenuItem, "elementMoveToLeftMostToolStripMenuItem");
            this.elementMoveToLeftMostToolStripMenuItem.Name = "elementMoveToLeftMostToolStripMenuItem";
            this.elementMoveToLeftMostToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToLeftMostToolStripMenuItem_Click);
            // 
            // elementMoveToCenterToolStripMenuItem
            // 
            this.elementMoveToCenterToolStripMenuItem.Name = "elementMoveToCenterToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToCenterToolStripMenuItem, "elementMoveToCenterToolStripMenuItem");
            this.elementMoveToCenterToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToCenterToolStripMenuItem_Click);
            // 
            // elementMoveToCenterFlatBoxToolStripMenuItem
            // 
            this.elementMoveToCenterFlatBoxToolStripMenuItem.Name = "elementMoveToCenterFlatBoxToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToCenterFlatBoxToolStripMenuItem, "elementMoveToCenterFlatBoxToolStripMenuItem");
            this.elementMoveToCenterFlatBoxToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToCenterFlatBoxToolStripMenuItem_Click);
            // 
            // elementMoveToRightMostToolStripMenuItem
            // 
            resources.ApplyResources(this.elementMoveToRightMostToolStripMenuItem, "elementMoveToRightMostToolStripMenuItem");
            this.elementMoveToRightMostToolStripMenuItem.Name = "elementMoveToRightMostToolStripMenuItem";
            this.elementMoveToRightMostToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToRightMostToolStripMenuItem_Click);
            // 
            // elementMoveToSepToolStripMenuItem
            // 
            this.elementMoveToSepToolStripMenuItem.Name = "elementMoveToSepToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToSepToolStripMenuItem, "elementMoveToSepToolStripMenuItem");
            // 
            // elementMoveToTopMostToolStripMenuItem
            // 
            this.elementMoveToTopMostToolStripMenuItem.Name = "elementMoveToTopMostToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToTopMostToolStripMenuItem, "elementMoveToTopMostToolStripMenuItem");
            this.elementMoveToTopMostToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToTopMostToolStripMenuItem_Click);
            // 
            // elementMoveToMiddleOfTheHeadToolStripMenuItem
            // 
            this.elementMoveToMiddleOfTheHeadToolStripMenuItem.Name = "elementMoveToMiddleOfTheHeadToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToMiddleOfTheHeadToolStripMenuItem, "elementMoveToMiddleOfTheHeadToolStripMenuItem");
            this.elementMoveToMiddleOfTheHeadToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToMiddleOfTheHeadToolStripMenuItem_Click);
            // 
            // elementMoveToMiddleOfTheSubstrateToolStripMenuItem
            // 
            this.elementMoveToMiddleOfTheSubstrateToolStripMenuItem.Name = "elementMoveToMiddleOfTheSubstrateToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToMiddleOfTheSubstrateToolStripMenuItem, "elementMoveToMiddleOfTheSubstrateToolStripMenuItem");
            this.elementMoveToMiddleOfTheSubstrateToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToMiddleOfTheSubstrateToolStripMenuItem_Click);
            // 
            // elementMoveToBottomMostToolStripMenuItem
            // 
            this.elementMoveToBottomMostToolStripMenuItem.Name = "elementMoveToBottomMostToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToBottomMostToolStripMenuItem, "elementMoveToBottomMostToolStripMenuItem");
            this.elementMoveToBottomMostToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToBottomMostToolStripMenuItem_Click);
            // 
            // elementSendToBackToolStripMenuItem
            // 
            this.elementSendToBackToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.SendToBack_24;
            resources.ApplyResources(this.elementSendToBackToolStripMenuItem, "elementSendToBackToolStripMenuItem");
            this.elementSendToBackToolStripMenuItem.Name = "elementSendToBackToolStripMenuItem";
            this.elementSendToBackToolStripMenuItem.Click += new System.EventHandler(this.elementSendToBackToolStripMenuItem_Click);
            // 
            // elementBringToFrontToolStripMenuItem
            // 
            this.elementBringToFrontToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.BringToTop_24;
            resources.ApplyResources(this.elementBringToFrontToolStripMenuItem, "elementBringToFrontToolStripMenuItem");
            this.elementBringToFrontToolStripMenuItem.Name = "elementBringToFrontToolStripMenuItem";
            this.elementBringToFrontToolStripMenuItem.Click += new System.EventHandler(this.elementBringToFrontToolStripMenuItem_Click);
            // 
            // elementCopyCutPasteSeparatorToolStripMenuItem
            // 
            this.elementCopyCutPasteSeparatorToolStripMenuItem.Name = "elementCopyCutPasteSeparatorToolStripMenuItem";
            resources.ApplyResources(this.elementCopyCutPasteSeparatorToolStripMenuItem, "elementCopyCutPasteSeparatorToolStripMenuItem");
            // 
            // elementCutToolStripMenuItem
            // 
            this.elementCutToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Cut_24;
            resources.ApplyResources(this.elementCutToolStripMenuItem, "elementCutToolStripMenuItem");
            this.elementCutToolStripMenuItem.Name = "elementCutToolStripMenuItem";
            this.elementCutToolStripMenuItem.Click += new System.EventHandler(this.elementCutToolStripMenuItem_Click);
            // 
            // elementCopyToolStripMenuItem
            // 
            this.elementCopyToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Copy_24;
            resources.ApplyResources(this.elementCopyToolStripMenuItem, "elementCopyToolStripMenuItem");
            this.elementCopyToolStripMenuItem.Name = "elementCopyToolStripMenuItem";
            this.elementCopyToolStripMenuItem.Click += new System.EventHandler(this.elementCopyToolStripMenuItem_Click);
            // 
            // elementDeleteToolStripMenuItem
            // 
            this.elementDeleteToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Delete_24;
            resources.ApplyResources(this.elementDeleteToolStripMenuItem, "elementDeleteToolStripMenuItem");
            this.elementDeleteToolStripMenuItem.Name = "elementDeleteToolStripMenuItem";
            this.elementDeleteToolStripMenuItem.Click += new System.EventHandler(this.elementDeleteToolStripMenuItem_Click);
            // 
            // elementPrintheadSpanSeparatorToolStripMenuItem
            // 
            this.elementPrintheadSpanSeparatorToolStripMenuItem.Name = "elementPrintheadSpanSeparatorToolStripMenuItem";
            resources.ApplyResources(this.elementPrintheadSpanSeparatorToolStripMenuItem, "elementPrintheadSpanSeparatorToolStripMenuItem");
            // 
            // allowPrintheadSpanToolStripMenuItem
            // 
            resources.ApplyResources(this.allowPrintheadSpanToolStripMenuItem, "allowPrintheadSpanToolStripMenuItem");
            this.allowPrintheadSpanToolStripMenuItem.Name = "allowPrintheadSpanToolStripMenuItem";
            this.allowPrintheadSpanToolStripMenuItem.Click += new System.EventHandler(this.allowPrintheadSpanToolStripMenuItem_Click);
            // 
            // snapToPrintheadTopToolStripMenuItem
            // 
            resources.ApplyResources(this.snapToPrintheadTopToolStripMenuItem, "snapToPrintheadTopToolStripMenuItem");
            this.snapToPrintheadTopToolStripMenuItem.Name = "snapToPrintheadTopToolStripMenuItem";
            this.snapToPrintheadTopToolStripMenuItem.Click += new System.EventHandler(this.snapToPrintheadTopToolStripMenuItem_Click);
            // 
            // snapToPrintheadBottomToolStripMenuItem
            // 
            resources.ApplyResources(this.snapToPrintheadBottomToolStripMenuItem, "snapToPrintheadBottomToolStripMenuItem");
            this.snapToPrintheadBottomToolStripMenuItem.Name = "snapToPrintheadBottomToolStripMenuItem";
            this.snapToPrintheadBottomToolStripMenuItem.Click += new System.EventHandler(this.snapToPrintheadBottomToolStripMenuItem_Click);
            // 
            // createSplitElementToolStripMenuItem
            // 
            resources.ApplyResources(this.createSplitElementToolStripMenuItem, "createSplitElementToolStripMenuItem");
            this.createSplitElementToolStripMenuItem.Name = "createSplitElementToolStripMenuItem";
            this.createSplitElementToolStripMenuItem.Click += new System.EventHandler(this.createSplitElementToolStripMenuItem_Click);
            // 
            // elementToggleSeparatorToolStripMenuItem
            // 
            this.elementToggleSeparatorToolStripMenuItem.Name = "elementToggleSeparatorToolStripMenuItem";
            resources.ApplyResources(this.elementToggleSeparatorToolStripMenuItem, "elementToggleSeparatorToolStripMenuItem");
            // 
            // elementFontTypeToolStripMenuItem
            // 
            this.elementFontTypeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trueTypeFontToolStripMenuItem,
            this.trueTypeFontSeparatorToolStripMenuItem});
            resources.ApplyResources(this.elementFontTypeToolStripMenuItem, "elementFontTypeToolStripMenuItem");
            this.elementFontTypeToolStripMenuItem.Name = "elementFontTypeToolStripMenuItem";
            // 
            // trueTypeFontToolStripMenuItem
            // 
            this.trueTypeFontToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.TrueTypeFont_24;
            resources.ApplyResources(this.trueTypeFontToolStripMenuItem, "trueTypeFontToolStripMenuItem");
            this.trueTypeFontToolStripMenuItem.Name = "trueTypeFontToolStripMenuItem";
            this.trueTypeFontToolStripMenuItem.Click += new System.EventHandler(this.trueTypeFontToolStripMenuItem_Click);
            // 
            // trueTypeFontSeparatorToolStripMenuItem
            // 
            this.trueTypeFontSeparatorToolStripMenuItem.Name = "trueTypeFontSeparatorToolStripMenuItem";
            resources.ApplyResources(this.trueTypeFontSeparatorToolStripMenuItem, "trueTypeFontSeparatorToolStripMenuItem");
            // 
            // elementFontWidthXToolStripMenuItem
            // 
            this.elementFontWidthXToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Blank_24;
            resources.ApplyResources(this.elementFontWidthXToolStripMenuItem, "elementFontWidthXToolStripMenuItem");
            this.elementFontWidthXToolStripMenuItem.Name = "elementFontWidthXToolStripMenuItem";
            // 
            // elementFontSeparatorToolStripMenuItem
            // 
            this.elementFontSeparatorToolStripMenuItem.Name = "elementFontSeparatorToolStripMenuItem";
            resources.ApplyResources(this.elementFontSeparatorToolStripMenuItem, "elementFontSeparatorToolStripMenuItem");
            // 
            // elementDoNotPrintToolStripMenuItem
            // 
            this.elementDoNotPrintToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.DoNotPrint_24;
            resources.ApplyResources(this.elementDoNotPrintToolStripMenuItem, "elementDoNotPrintToolStripMenuItem");
            this.elementDoNotPrintToolStripMenuItem.Name = "elementDoNotPrintToolStripMenuItem";
            this.elementDoNotPrintToolStripMenuItem.Click += new System.EventHandler(this.elementDoNotPrintToolStripMenuItem_Click);
            // 
            // elementDoNotPrintConditionToolStripMenuItem
            // 
            this.elementDoNotPrintConditionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementDNPConditionSetToolStripMenuItem,
            this.elementDNPConditionSepToolStripMenuItem,
            this.elementDNPConditionClearToolStripMenuItem});
            this.elementDoNotPrintConditionToolStripMenuItem.Name = "elementDoNotPrintConditionToolStripMenuItem";
            resources.ApplyResources(this.elementDoNotPrintConditionToolStripMenuItem, "elementDoNotPrintConditionToolStripMenuItem");
            // 
            // elementDNPConditionSetToolStripMenuItem
            // 
            this.elementDNPConditionSetToolStripMenuItem.Name = "elementDNPConditionSetToolStripMenuItem";
            resources.ApplyResources(this.elementDNPConditionSetToolStripMenuItem, "elementDNPConditionSetToolStripMenuItem");
            this.elementDNPConditionSetToolStripMenuItem.Click += new System.EventHandler(this.elementDNPConditionSetToolStripMenuItem_Click);
            // 
            // elementDNPConditionSepToolStripMenuItem
            // 
            this.elementDNPConditionSepToolStripMenuItem.Name = "elementDNPConditionSepToolStripMenuItem";
            resources.ApplyResources(this.elementDNPConditionSepToolStripMenuItem, "elementDNPConditionSepToolStripMenuItem");
            // 
            // elementDNPConditionClearToolStripMenuItem
            // 
            this.elementDNPConditionClearToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Delete_24;
            resources.ApplyResources(this.elementDNPConditionClearToolStripMenuItem, "elementDNPConditionClearToolStripMenuItem");
            this.elementDNPConditionClearToolStripMenuItem.Name = "elementDNPConditionClearToolStripMenuItem";
            this.elementDNPConditionClearToolStripMenuItem.Click += new System.EventHandler(this.elementDNPConditionClearToolStripMenuItem_Click);
            // 
            // elementInversePrintToolStripMenuItem
            // 
            this.elementInversePrintToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Inverse_24;
            resources.ApplyResources(this.elementInversePrintToolStripMenuItem, "elementInversePrintToolStripMenuItem");
            this.elementInversePrintToolStripMenuItem.Name = "elementInversePrintToolStripMenuItem";
            this.elementInversePrintToolStripMenuItem.Click += new System.EventHandler(this.elementInversePrintToolStripMenuItem_Click);
            // 
            // elementInvertPrintToolStripMenuItem
            // 
            this.elementInvertPrintToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Invert_24;
            resources.ApplyResources(this.elementInvertPrintToolStripMenuItem, "elementInvertPrintToolStripMenuItem");
            this.elementInvertPrintToolStripMenuItem.Name = "elementInvertPrintToolStripMenuItem";
            this.elementInvertPrintToolStripMenuItem.Click += new System.EventHandler(this.elementInvertPrintToolStripMenuItem_Click);
            // 
            // elementInverseBgPrintToolStripMenuItem
            // 
            resources.ApplyResources(this.elementInverseBgPrintToolStripMenuItem, "elementInverseBgPrintToolStripMenuItem");
            this.elementInverseBgPrintToolStripMenuItem.Name = "elementInverseBgPrintToolStripMenuItem";
            this.elementInverseBgPrintToolStripMenuItem.Click += new System.EventHandler(this.elementInverseBgPrintToolStripMenuItem_Click);
            // 
            // elementLockedToolStripMenuItem
            // 
            this.elementLockedToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Lock_24;
            resources.ApplyResources(this.elementLockedToolStripMenuItem, "elementLockedToolStripMenuItem");
            this.elementLockedToolStripMenuItem.Name = "elementLockedToolStripMenuItem";
            this.elementLockedToolStripMenuItem.Click += new System.EventHandler(this.elementLockedToolStripMenuItem_Click);
            // 
            // elementSquidCheckToolStripMenuItem
            // 
            this.elementSquidCheckToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.SquidCheck_24;
            resources.ApplyResources(this.elementSquidCheckToolStripMenuItem, "elementSquidCheckToolStripMenuItem");
            this.elementSquidCheckToolStripMenuItem.Name = "elementSquidCheckToolStripMenuItem";
            this.elementSquidCheckToolStripMenuItem.Click += new System.EventHandler(this.elementSquidCheckToolStripMenuItem_Click);
            // 
            // elementRotationToolStripMenuItem
            // 
            this.elementRotationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementRotation0ToolStripMenuItem,
            this.elementRotation90ToolStripMenuItem,
            this.elementRotation180ToolStripMenuItem,
            this.elementRotation270ToolStripMenuItem});
            this.elementRotationToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Blank_24;
            resources.ApplyResources(this.elementRotationToolStripMenuItem, "elementRotationToolStripMenuItem");
            this.elementRotationToolStripMenuItem.Name = "elementRotationToolStripMenuItem";
            // 
            // elementRotation0ToolStripMenuItem
            // 
            resources.ApplyResources(this.elementRotation0ToolStripMenuItem, "elementRotation0ToolStripMenuItem");
            this.elementRotation0ToolStripMenuItem.Name = "elementRotation0ToolStripMenuItem";
            this.elementRotation0ToolStripMenuItem.Click += new System.EventHandler(this.elementRotation0ToolStripMenuItem_Click);
            // 
            // elementRotation90ToolStripMenuItem
            // 
            resources.ApplyResources(this.elementRotation90ToolStripMenuItem, "elementRotation90ToolStripMenuItem");
            this.elementRotation90ToolStripMenuItem.Name = "elementRotation90ToolStripMenuItem";
            this.elementRotation90ToolStripMenuItem.Click += new System.EventHandler(this.elementRotation90ToolStripMenuItem_Click);
            // 
            // elementRotation180ToolStripMenuItem
            // 
            resources.ApplyResources(this.elementRotation180ToolStripMenuItem, "elementRotation180ToolStripMenuItem");
            this.elementRotation180ToolStripMenuItem.Name = "elementRotation180ToolStripMenuItem";
            this.elementRotation180ToolStripMenuItem.Click += new System.EventHandler(this.elementRotation180ToolStripMenuItem_Click);
            // 
            // elementRotation270ToolStripMenuItem
            // 
            resources.ApplyResources(this.elementRotation270ToolStripMenuItem, "elementRotation270ToolStripMenuItem");
            this.elementRotation270ToolStripMenuItem.Name = "elementRotation270ToolStripMenuItem";
            this.elementRotation270ToolStripMenuItem.Click += new System.EventHandler(this.elementRotation270ToolStripMenuItem_Click);
            // 
            // elementRepositionToolStripMenuItem
            // 
            this.elementRepositionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elementRepositionNoChangeToolStripMenuItem,
            this.elementRepositionRightAlignedMarginToolStripMenuItem,
            this.elementRepositionCenterAlignedToolStripMenuItem,
            this.elementRepositionScaleToolStripMenuItem});
            this.elementRepositionToolStripMenuItem.Name = "elementRepositionToolStripMenuItem";
            resources.ApplyResources(this.elementRepositionToolStripMenuItem, "elementRepositionToolStripMenuItem");
            this.elementRepositionToolStripMenuItem.DropDownOpening += new System.EventHandler(this.elementRepositionToolStripMenuItem_DropDownOpening);
            // 
            // elementRepositionNoChangeToolStripMenuItem
            // 
            this.elementRepositionNoChangeToolStripMenuItem.Name = "elementRepositionNoChangeToolStripMenuItem";
            resources.ApplyResources(this.elementRepositionNoChangeToolStripMenuItem, "elementRepositionNoChangeToolStripMenuItem");
            this.elementRepositionNoChangeToolStripMenuItem.Click += new System.EventHandler(this.elementRepositionNoChangeToolStripMenuItem_Click);
            // 
            // elementRepositionRightAlignedMarginToolStripMenuItem
            // 
            this.elementRepositionRightAlignedMarginToolStripMenuItem.Name = "elementRepositionRightAlignedMarginToolStripMenuItem";
            resources.ApplyResources(this.elementRepositionRightAlignedMarginToolStripMenuItem, "elementRepositionRightAlignedMarginToolStripMenuItem");
            this.elementRepositionRightAlignedMarginToolStripMenuItem.Click += new System.EventHandler(this.elementRepositionRightAlignedMarginToolStripMenuItem_Click);
            // 
            // elementRepositionCenterAlignedToolStripMenuItem
            // 
            this.elementRepositionCenterAlignedToolStripMenuItem.Name = "elementRepositionCenterAlignedToolStripMenuItem";
            resources.ApplyResources(this.elementRepositionCenterAlignedToolStripMenuItem, "elementRepositionCenterAlignedToolStripMenuItem");
            this.elementRepositionCenterAlignedToolStripMenuItem.Click += new System.EventHandler(this.elementRepositionCenterAlignedToolStripMenuItem_Click);
            // 
            // elementRepositionScaleToolStripMenuItem
            // 
            this.elementRepositionScaleToolStripMenuItem.Name = "elementRepositionScaleToolStripMenuItem";
            resources.ApplyResources(this.elementRepositionScaleToolStripMenuItem, "elementRepositionScaleToolStripMenuItem");
            this.elementRepositionScaleToolStripMenuItem.Click += new System.EventHandler(this.elementRepositionScaleToolStripMenuItem_Click);
            // 
            // elementPropertiesSeparatorToolStripMenuItem
            // 
            this.elementPropertiesSeparatorToolStripMenuItem.Name = "elementPropertiesSeparatorToolStripMenuItem";
            resources.ApplyResources(this.elementPropertiesSeparatorToolStripMenuItem, "elementPropertiesSeparatorToolStripMenuItem");
            // 
            // elementChangeGraphicFileToolStripMenuItem
            // 
            this.elementChangeGraphicFileToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Graphic_24;
            resources.ApplyResources(this.elementChangeGraphicFileToolStripMenuItem, "elementChangeGraphicFileToolStripMenuItem");
            this.elementChangeGraphicFileToolStripMenuItem.Name = "elementChangeGraphicFileToolStripMenuItem";
            this.elementChangeGraphicFileToolStripMenuItem.Click += new System.EventHandler(this.elementChangeGraphicFileToolStripMenuItem_Click);
            // 
            // elementConvertToGraphicToolStripMenuItem
            // 
            resources.ApplyResources(this.elementConvertToGraphicToolStripMenuItem, "elementConvertToGraphicToolStripMenuItem");
            this.elementConvertToGraphicToolStripMenuItem.Name = "elementConvertToGraphicToolStripMenuItem";
            this.elementConvertToGraphicToolStripMenuItem.Click += new System.EventHandler(this.elementConvertToGraphicToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Properties_24;
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // elementConfigurePrinterToolStripSeparator
            // 
            this.elementConfigurePrinterToolStripSeparator.Name = "elementConfigurePrinterToolStripSeparator";
            resources.ApplyResources(this.elementConfigurePrinterToolStripSeparator, "elementConfigurePrinterToolStripSeparator");
            // 
            // elementConfigurePrinterToolStripMenuItem
            // 
            this.elementConfigurePrinterToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.ConfigurePrinter_24;
            resources.ApplyResources(this.elementConfigurePrinterToolStripMenuItem, "elementConfigurePrinterToolStripMenuItem");
            this.elementConfigurePrinterToolStripMenuItem.Name = "elementConfigurePrinterToolStripMenuItem";
            this.elementConfigurePrinterToolStripMenuItem.Click += new System.EventHandler(this.elementConfigurePrinterToolStripMenuItem_Click);
            // 
            // printheadContextMenu
            // 
            this.printheadContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printheadEnablePrintToolStripMenuItem,
            this.printheadInversePrintToolStripMenuItem,
            this.printheadInvertPrintToolStripMenuItem,
            this.printheadXHitsToolStripSeparator,
            this.printheadMultipleHitsToolStripMenuItem,
            this.printheadConfigurePrinterToolStripSeparator,
            this.printheadConfigurePrinterToolStripMenuItem});
            this.printheadContextMenu.Name = "elementContextMenu";
            resources.ApplyResources(this.printheadContextMenu, "printheadContextMenu");
            this.printheadContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.printheadContextMenu_Opening);
            // 
            // printheadEnablePrintToolStripMenuItem
            // 
            resources.ApplyResources(this.printheadEnablePrintToolStripMenuItem, "printheadEnablePrintToolStripMenuItem");
            this.printheadEnablePrintToolStripMenuItem.Name = "printheadEnablePrintToolStripMenuItem";
            this.printheadEnablePrintToolStripMenuItem.Click += new System.EventHandler(this.printheadEnablePrintToolStripMenuItem_Click);
            // 
            // printheadInversePrintToolStripMenuItem
            // 
            this.printheadInversePrintToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Inverse;
            resources.ApplyResources(this.printheadInversePrintToolStripMenuItem, "printheadInversePrintToolStripMenuItem");
            this.printheadInversePrintToolStripMenuItem.Name = "printheadInversePrintToolStripMenuItem";
            this.printheadInversePrintToolStripMenuItem.Click += new System.EventHandler(this.printheadInversePrintToolStripMenuItem_Click);
            // 
            // printheadInvertPrintToolStripMenuItem
            // 
            this.printheadInvertPrintToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Invert;
            resources.ApplyResources(this.printheadInvertPrintToolStripMenuItem, "printheadInvertPrintToolStripMenuItem");
            this.printheadInvertPrintToolStripMenuItem.Name = "printheadInvertPrintToolStripMenuItem";
            this.printheadInvertPrintToolStripMenuItem.Click += new System.EventHandler(this.printheadInvertPrintToolStripMenuItem_Click);
            // 
            // printheadXHitsToolStripSeparator
            // 
            this.printheadXHitsToolStripSeparator.Name = "printheadXHitsToolStripSeparator";
            resources.ApplyResources(this.printheadXHitsToolStripSeparator, "printheadXHitsToolStripSeparator");
            // 
            // printheadMultipleHitsToolStripMenuItem
            // 
            this.printheadMultipleHitsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printheadXHit1ToolStripMenuItem,
            this.printheadXHit2ToolStripMenuItem,
            this.printheadXHit3ToolStripMenuItem,
            this.printheadXHit4ToolStripMenuItem,
            this.printheadXHit5ToolStripMenuItem,
            this.printheadXHit6ToolStripMenuItem,
            this.printheadXHit7ToolStripMenuItem});
            this.printheadMultipleHitsToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.Blank_24;
            resources.ApplyResources(this.printheadMultipleHitsToolStripMenuItem, "printheadMultipleHitsToolStripMenuItem");
            this.printheadMultipleHitsToolStripMenuItem.Name = "printheadMultipleHitsToolStripMenuItem";
            // 
            // printheadXHit1ToolStripMenuItem
            // 
            this.printheadXHit1ToolStripMenuItem.Name = "printheadXHit1ToolStripMenuItem";
            resources.ApplyResources(this.printheadXHit1ToolStripMenuItem, "printheadXHit1ToolStripMenuItem");
            this.printheadXHit1ToolStripMenuItem.Tag = "1";
            this.printheadXHit1ToolStripMenuItem.Click += new System.EventHandler(this.printheadXHitToolStripMenuItem_Click);
            // 
            // printheadXHit2ToolStripMenuItem
            // 
            this.printheadXHit2ToolStripMenuItem.Name = "printheadXHit2ToolStripMenuItem";
            resources.ApplyResources(this.printheadXHit2ToolStripMenuItem, "printheadXHit2ToolStripMenuItem");
            this.printheadXHit2ToolStripMenuItem.Tag = "2";
            this.printheadXHit2ToolStripMenuItem.Click += new System.EventHandler(this.printheadXHitToolStripMenuItem_Click);
            // 
            // printheadXHit3ToolStripMenuItem
            // 
            this.printheadXHit3ToolStripMenuItem.Name = "printheadXHit3ToolStripMenuItem";
            resources.ApplyResources(this.printheadXHit3ToolStripMenuItem, "printheadXHit3ToolStripMenuItem");
            this.printheadXHit3ToolStripMenuItem.Tag = "3";
            this.printheadXHit3ToolStripMenuItem.Click += new System.EventHandler(this.printheadXHitToolStripMenuItem_Click);
            // 
            // printheadXHit4ToolStripMenuItem
            // 
            this.printheadXHit4ToolStripMenuItem.Name = "printheadXHit4ToolStripMenuItem";
            resources.ApplyResources(this.printheadXHit4ToolStripMenuItem, "printheadXHit4ToolStripMenuItem");
            this.printheadXHit4ToolStripMenuItem.Tag = "4";
            this.printheadXHit4ToolStripMenuItem.Click += new System.EventHandler(this.printheadXHitToolStripMenuItem_Click);
            // 
            // printheadXHit5ToolStripMenuItem
            // 
            this.printheadXHit5ToolStripMenuItem.Name = "printheadXHit5ToolStripMenuItem";
            resources.ApplyResources(this.printheadXHit5ToolStripMenuItem, "printheadXHit5ToolStripMenuItem");
            this.printheadXHit5ToolStripMenuItem.Tag = "5";
            this.printheadXHit5ToolStripMenuItem.Click += new System.EventHandler(this.printheadXHitToolStripMenuItem_Click);
            // 
            // printheadXHit6ToolStripMenuItem
            // 
            this.printheadXHit6ToolStripMenuItem.Name = "printheadXHit6ToolStripMenuItem";
            resources.ApplyResources(this.printheadXHit6ToolStripMenuItem, "printheadXHit6ToolStripMenuItem");
            this.printheadXHit6ToolStripMenuItem.Tag = "6";
            this.printheadXHit6ToolStripMenuItem.Click += new System.EventHandler(this.printheadXHitToolStripMenuItem_Click);
            // 
            // printheadXHit7ToolStripMenuItem
            // 
            this.printheadXHit7ToolStripMenuItem.Name = "printheadXHit7ToolStripMenuItem";
            resources.ApplyResources(this.printheadXHit7ToolStripMenuItem, "printheadXHit7ToolStripMenuItem");
            this.printheadXHit7ToolStripMenuItem.Tag = "7";
            this.printheadXHit7ToolStripMenuItem.Click += new System.EventHandler(this.printheadXHitToolStripMenuItem_Click);
            // 
            // printheadConfigurePrinterToolStripSeparator
            // 
            this.printheadConfigurePrinterToolStripSeparator.Name = "printheadConfigurePrinterToolStripSeparator";
            resources.ApplyResources(this.printheadConfigurePrinterToolStripSeparator, "printheadConfigurePrinterToolStripSeparator");
            // 
            // printheadConfigurePrinterToolStripMenuItem
            // 
            this.printheadConfigurePrinterToolStripMenuItem.Image = global::NorleRio.Orion.UI.Properties.Resources.ConfigurePrinter_24;
            resources.ApplyResources(this.printheadConfigurePrinterToolStripMenuItem, "printheadConfigurePrinterToolStripMenuItem");
            this.printheadConfigurePrinterToolStripMenuItem.Name = "printheadConfigurePrinterToolStripMenuItem";
            this.printheadConfigurePrinterToolStripMenuItem.Click += new System.EventHandler(this.printheadConfigurePrinterToolStripMenuItem_Click);
            // 
            // timer
            // 
            this.timer.Interval = 500;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // selectionChangeTimer
            // 
            this.selectionChangeTimer.Enabled = true;
            this.selectionChangeTimer.Interval = 200;
            this.selectionChangeTimer.Tick += new System.EventHandler(this.selectionChangeTimer_Tick);
            // 
            // elementMoveToLeftMostFlatBoxToolStripMenuItem
            // 
            this.elementMoveToLeftMostFlatBoxToolStripMenuItem.Name = "elementMoveToLeftMostFlatBoxToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToLeftMostFlatBoxToolStripMenuItem, "elementMoveToLeftMostFlatBoxToolStripMenuItem");
            this.elementMoveToLeftMostFlatBoxToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToLeftMostFlatBoxToolStripMenuItem_Click);
            // 
            // elementMoveToRightMostFlatBoxToolStripMenuItem
            // 
            this.elementMoveToRightMostFlatBoxToolStripMenuItem.Name = "elementMoveToRightMostFlatBoxToolStripMenuItem";
            resources.ApplyResources(this.elementMoveToRightMostFlatBoxToolStripMenuItem, "elementMoveToRightMostFlatBoxToolStripMenuItem");
            this.elementMoveToRightMostFlatBoxToolStripMenuItem.Click += new System.EventHandler(this.elementMoveToRightMostFlatBoxToolStripMenuItem_Click);
            // 
            // MessageViewChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ruler);
            this.Name = "MessageViewChildForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MessageViewChildForm_FormClosed);
            this.Shown += new System.EventHandler(this.MessageViewChildForm_Shown);
            this.Resize += new System.EventHandler(this.MessageViewChildForm_Resize);
            this.ruler.ResumeLayout(false);
            this.substrateContextMenu.ResumeLayout(false);
            this.elementContextMenu.ResumeLayout(false);
            this.printheadContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

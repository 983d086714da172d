/*
 * Keeps one message view's diagram selection in step with the printhead it highlights, converts
 * positions between printhead jet dots, physical units and diagram document coordinates, and vets
 * and reacts to element and printhead changes. A selection change flows through
 * ResetSelection(List<DiagramItem>), which reads the active node's PrintheadData and hands it to
 * HighlightPrinthead. That makes this view the parent editor's selected view, switches the data
 * preview and raises NotifySelectionChangedEventHandler. Selection edits run with
 * _suspendSelectionChangedEventHandler set and then restored to its earlier value. Element change
 * events bump _elementChangedNotificationCount, which timer_Tick turns into a single date-time
 * refresh. Conversions chain jet to physical (printhead DPI, dot scale, character width
 * percentage) and physical to document (Host.ScreenDpiX/Y plus ElementOffsetY).
 */
namespace NorleRio.Orion.UI {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using NorleRio.Orion.Utility;
    using NorleRio.Orion.Model;
    using NorleRio.Orion.Communication;
    using C1.Win.C1Ribbon;
    using MindFusion.Diagramming.WinForms;
    using MindFusion.Diagramming;
    using MindFusion.Diagramming.Print;
    using System.ComponentModel;
    using MindFusion.Diagramming.Lanes;
    using C1.Win.C1SuperTooltip;
    
    #endregion

    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView {

        #region Utility

        #region RemovePint
        /// <summary>
        /// Remove nodes from diagram by PrintheadData. If param printheadData is null, remove all nodes.
        /// </summary>
        /// <param name="printheadData"></param>
        protected void RemoveElementNodesForPrinthead(MessageModel.PrintheadData printheadData)
        {
            // Counting down means removing the node at index i leaves the indices still to visit
            // (all below i) unchanged.
            for (int i = diagram.Nodes.Count - 1; i >= 0; i--) {
                DiagramNode node = diagram.Nodes[i];
                if (node is OrionElementNode)
                {
                    OrionElementNode elementNode = node as OrionElementNode;
                    // A null argument matches every element node, so the whole diagram is cleared
                    // of element nodes. Otherwise only nodes whose element belongs to the given
                    // printhead data are removed.
                    if (printheadData == null || elementNode.Element.PrintheadData == printheadData)
                    {
                        RemoveElementNode(elementNode);
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Scans every printer's printhead data in order and returns the first entry whose
        /// Printhead equals the argument. It returns null when the printhead has no data in
        /// _message.
        /// </summary>
        private MessageModel.PrintheadData GetPrintheadData(PrintheadModel printhead) {
            for (int printerIndex = 0; printerIndex < _message.PrintersData.Count; printerIndex++) {
                for (int printheadIndex = 0; printheadIndex <  _message.PrintersData[printerIndex].PrintheadData.Count; printheadIndex++) {
                    if (_message.PrintersData[printerIndex].PrintheadData[printheadIndex].Printhead == printhead) {
                        return _message.PrintersData[printerIndex].PrintheadData[printheadIndex];
                    }
                }
            }
            return null;
        }
        #endregion

        #region PrintheadData Highlight

        /// <summary>
        /// True only when the parent form is a MessageEditorForm whose SelectedViewIndex equals
        /// this view's _viewIndex. Any other parent, or none, gives false.
        /// </summary>
        private bool IsViewSelected() {
            MessageEditorForm messageEditorForm = this.ParentForm as MessageEditorForm;
            if (messageEditorForm != null && messageEditorForm.SelectedViewIndex == _viewIndex) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expects the parent form to be a MessageEditorForm, and writes SelectedViewIndex only
        /// when it differs from this view's index.
        /// </summary>
        private void MakeSureViewSelected() {
            MessageEditorForm messageEditorForm = this.ParentForm as MessageEditorForm;
            if (messageEditorForm.SelectedViewIndex != _viewIndex) {
                messageEditorForm.SelectedViewIndex = _viewIndex;
            }
        }

        /// <summary>
        /// Maps the data to its position with GetPrintheadDataIndex and delegates. An index outside
        /// _printheadDataList makes the call do nothing and return false.
        /// </summary>
        private bool HighlightPrinthead(MessageModel.PrintheadData printheadData)
        {
            int printheadDataIndex = GetPrintheadDataIndex(printheadData);
            return HighlightPrinthead(printheadDataIndex);
        }

        /// <summary>
        /// Returns true only for an in-range index where either another view was the editor's
        /// selected view or this view had a different printhead index. For example, with this view
        /// selected at index 1, a call with 1 returns false and notifies nobody, while a call with
        /// 2 returns true.
        /// </summary>
        private bool HighlightPrinthead(int index)
        {
            MessageEditorForm messageEditorForm = this.ParentForm as MessageEditorForm;
            MessageModel.PrintheadData lastHighlightedPrintheadData = null;
            // Read before MakeSureViewSelected and the SelectedPrintheadIndex assignment, so it
            // still holds the previous view's printhead data for SwitchDBDataPreview.
            if (messageEditorForm.SelectedView != null)
                lastHighlightedPrintheadData = messageEditorForm.SelectedView.SelectedPrintheadData;

            bool selectionChanged = false;
            if (index >= 0 && index < _printheadDataList.Count)
            {
                // This comparison must come before MakeSureViewSelected, because that call makes
                // the editor's selected view this one.
                if ((messageEditorForm.SelectedView != this || SelectedPrintheadIndex != index) )
                    selectionChanged = true;
                // The view is made selected and the index reassigned even when nothing changed, so
                // a repeated call still enforces the state.
                MakeSureViewSelected();
                SelectedPrintheadIndex = index;
            }

            // The preview switch and the notification happen only on a real change;
            // ResetSelection(List) supplies the notification otherwise.
            if (selectionChanged)
            {
                messageEditorForm.SwitchDBDataPreview(lastHighlightedPrintheadData, SelectedPrintheadData);
                NotifySelectionChangedEventHandler(this, true);
            }
            return selectionChanged;
        }

        /// <summary>
        /// Restyles lane headers and printhead nodes to show the selected printhead. It clears the
        /// diagram selection when this view is not the editor's selected view, then repaints.
        /// </summary>
        private void UpdateHighlightLane()
        {
           Grid lanes = diagram.LaneGrid;

            // Only titled row headers consume a printhead data index; untitled rows are excluded
            // areas. With titles "A", "", "B", rows 0 and 2 get indices 0 and 1, and row 1 gets
            // the excluded style.
            int printheadDataIndex = 0;
            for (int index = 0; index < lanes.RowHeaders.Count; index++)
            {
                bool highlight = false;
                bool exclude = false;

                if (lanes.RowHeaders[index].Title != string.Empty)
                {
                    // A lane is highlighted only when it matches the selected index and this view
                    // is the editor's selected view, so inactive views show no highlighted lane.
                    if (printheadDataIndex == _selectedPrintheadIndex && IsViewSelected())//show highlight dynamically
                    {
                        highlight = true;
                    }
                    printheadDataIndex++;
                }
                else
                {
                    exclude= true;
                }

                if (highlight)
                    lanes.RowHeaders[index].Style = MessageDrawingStyle.HightlightLaneStyle;
                else if (exclude)
                    lanes.RowHeaders[index].Style = MessageDrawingStyle.ExcludedAreaLaneStyle;
                else
                    lanes.RowHeaders[index].Style = MessageDrawingStyle.RegularAreaLaneStyle;
            }

            //Highlight the prinheadnode visually
            for (int printheadDataIndex_loop = 0; printheadDataIndex_loop < _printheadDataList.Count; printheadDataIndex_loop++)
            {
                // A printhead without a node is skipped.
                OrionPrintheadNode pn = GetPrintheadNode(_printheadDataList[printheadDataIndex_loop]);

                if (pn != null)
                {
                    if (printheadDataIndex_loop == _selectedPrintheadIndex)
                    {
                        // The selected node is highlighted only while the view is selected, and
                        // when highlighted it is brought to the top of the Z order so it draws
                        // over overlapping items.
                        pn.Highlight = IsViewSelected();    //show highlight dynamically
                        if (pn.Highlight)
                            pn.ZTop(true);
                    }
                    else
                        pn.Highlight = false;
                }
            }
            // Items in a view that is not the editor's selected view are left unselected.
            if (!IsViewSelected())
            {
                ResetSelection();
            }

            diagramView.Invalidate();

        }

        /// <summary>
        /// Clears the diagram selection with the selection-changed handler suspended. It restores
        /// the flag's previous value rather than false, so a caller that had already suspended it
        /// stays suspended. This overload raises no notification and changes no printhead
        /// highlight.
        /// </summary>
        private void ResetSelection()
        {
            bool wasSuspended = this._suspendSelectionChangedEventHandler;
            this._suspendSelectionChangedEventHandler = true;
            if (diagram.Selection != null && diagram.Selection.Items.Count > 0)
            {
                diagram.Selection.Clear();
            }
             this._suspendSelectionChangedEventHandler = wasSuspended;
        }

        /// <summary>
        /// Copies into a List&lt;DiagramItem&gt; because a List&lt;OrionElementNode&gt; cannot be
        /// passed where a List&lt;DiagramItem&gt; is expected.
        /// </summary>
        private void ResetSelection(List<OrionElementNode> newSelection)
        {
            List<DiagramItem> list = new List<DiagramItem>();
            list.AddRange(newSelection);
            ResetSelection(list);
        }

        /// <summary>
        /// Replaces the selection with the given items while suspended, then highlights the
        /// printhead of diagram.ActiveItem. Each call ends with one notification:
        /// HighlightPrinthead raises it on a change, and this method raises it when there was none.
        /// </summary>
        private void ResetSelection(List<DiagramItem> newSelection)
        {
            bool wasSuspended = this._suspendSelectionChangedEventHandler;
            this._suspendSelectionChangedEventHandler = true;
            if (diagram.Selection != null && diagram.Selection.Items.Count > 0)
            {
                diagram.Selection.Clear();
            }
            // A null or empty list leaves the selection empty.
            if (newSelection != null && newSelection.Count>0){
                foreach (DiagramItem item in newSelection)
                {
                    item.Selected = true;
                }
            }
            //as we canceld synchronization, reset now
            this._suspendSelectionChangedEventHandler = wasSuspended;

            // An active item that is neither an element node nor a printhead node leaves
            // printheadData null, so no printhead highlight is attempted.
            MessageModel.PrintheadData printheadData = null;
            if (diagram.ActiveItem is OrionElementNode)
            {
                printheadData = (diagram.ActiveItem as OrionElementNode).Element.PrintheadData;
            }
            else if (diagram.ActiveItem is OrionPrintheadNode)
            {
                printheadData = (diagram.ActiveItem as OrionPrintheadNode).PrintheadData;
            }
            bool selectionChanged = false;
            if (printheadData != null) {
                selectionChanged =  HighlightPrinthead(printheadData);
            }

            //If printheaddata highlight disabled, we notify it.
            if (!selectionChanged)
                NotifySelectionChangedEventHandler(this, true);

        }

        /// <summary>
        /// Does nothing when the item is already the only selected item. Otherwise it clears
        /// silently through the parameterless ResetSelection and selects the item; a null item just
        /// clears.
        /// </summary>
        private void SelectDiagramItem(DiagramItem item)
        {
            if (diagram.Selection.Items.Count == 1 && diagram.Selection.Items[0] == item)
            {
                return;
            }
            ResetSelection();
            
            if (item != null)
            {
                item.Selected = true;
            }
        }

        #endregion

        #region Diagram

        private void SelectElementNode(OrionElementNode elementNode)
        {
            SelectDiagramItem(elementNode);
        }

        #region jet location and document location translation
        /// <summary>
        /// Dots per unit including the dot scale; the WithoutDotScale variants divide it out. For
        /// example, DpiX 300 with DotScale 2 gives 150.
        /// </summary>
        private float GetPrintheadDpiX(MessageModel.PrintheadData printheadData) 
        {
            return printheadData.DpiX;
        }

        private float GetPrintheadDpiY(MessageModel.PrintheadData printheadData)
        {
            return printheadData.DpiY;
        }

        private float GetPrintheadDpiXWithoutDotScale(MessageModel.PrintheadData printheadData)
        {
            return printheadData.DpiX / printheadData.DotScale;
        }

        private float GetPrintheadDpiYWithoutDotScale(MessageModel.PrintheadData printheadData)
        {
            return printheadData.DpiY / printheadData.DotScale;
        }

        /// <summary>
        /// Turns a jet position into physical units by dividing dots by dots per unit. X uses
        /// dpiX2, the dot-scale-free DpiX divided by CharacterWidthPercentage. For example, DpiX
        /// 300, DotScale 1 and percentage 0.5 give dpiX2 600, a column pitch of 1/600.
        /// </summary>
        private PointF PrintheadJetLocationToPhysicalLocation(MessageModel.PrintheadData printheadData, Point jetLocation)
        {
            float dpiX = GetPrintheadDpiX(printheadData) / printheadData.DotScale;
            float dpiY = GetPrintheadDpiY(printheadData) / printheadData.DotScale;

            float dpiX2 = dpiX / printheadData.Printhead.Printer.Configuration.CharacterWidthPercentage;
            PointF location;
            //Verti-X Y Flip Solution. Not the best plan.
            if (IsPrintheadOnRight())
            {
                // On the right side, X is measured from the substrate's far edge. The columns from
                // jetLocation.X onward count as gaps at pitch 1/dpiX2 plus one full dot of 1/dpiX.
                // With width 100, X 0 and dpiX = dpiX2 = 100, this gives 99/100 + 1/100 = 1.0,
                // which is then negated to -1.0.
                location = new PointF((printheadData.GetSubstrateJetSize().Width - jetLocation.X - 1) / dpiX2 + 1/dpiX, jetLocation.Y / dpiY);
                location.X = -location.X; //As we flip the X orientation, Physical X is negative. 
            }
            else
            {
                location = new PointF(jetLocation.X/dpiX2, jetLocation.Y / dpiY);
            }
            return location;
        }

        private SizeF PrintheadJetSizeToPhysicalSize(MessageModel.PrintheadData printheadData, Size jetSize)
        {
            float dpiX = GetPrintheadDpiX(printheadData) / printheadData.DotScale;
            float dpiY = GetPrintheadDpiY(printheadData) / printheadData.DotScale;
            float dpiX2 = dpiX / printheadData.Printhead.Printer.Configuration.CharacterWidthPercentage;

            // A run of n columns is n-1 gaps at the character-width pitch plus one full dot. For
            // example, width 10, dpiX 100 and dpiX2 200 give 9/200 + 1/100 = 0.055; height is
            // plain dots over dpiY.
            return new SizeF((jetSize.Width - 1) / dpiX2 + 1 / dpiX , jetSize.Height / dpiY);
        }

        /// <summary>
        /// Inverse of PrintheadJetLocationToPhysicalLocation: it multiplies by the same DPIs and
        /// rounds to the nearest dot. On the right side the X result is replaced as shown below,
        /// while Y keeps the rounded value.
        /// </summary>
        private Point PhysicalLocationToPrintheadJetLocation(MessageModel.PrintheadData printheadData, PointF location)
        {
            float dpiX = GetPrintheadDpiX(printheadData) / printheadData.DotScale;
            float dpiY = GetPrintheadDpiY(printheadData) / printheadData.DotScale;

            float dpiX2 = dpiX / printheadData.Printhead.Printer.Configuration.CharacterWidthPercentage;
            Point jetLocation = new Point((int)Math.Round(location.X * dpiX2, 0), (int)Math.Round(location.Y * dpiY, 0));

            //Verti-X Y Flip Solution. Not the best plan.
            if (IsPrintheadOnRight())
            {
                Size substrateSize = printheadData.GetSubstrateJetSize();
                // Physical X is negative on the right side, so negating it gives the positive
                // distance that is converted to a jet width.
                SizeF absoluteSize = new SizeF(-location.X, location.Y);
                Size jetSize = printheadData.PhysicalSizeToPrintheadJetSize(absoluteSize);

                // The jet X is the substrate width minus that converted width, counting columns
                // back from the far edge.
                jetLocation.X = substrateSize.Width - jetSize.Width;
            }
            return jetLocation;
        }

        private Size PhysicalSizeToPrintheadJetSize(MessageModel.PrintheadData printheadData, SizeF size)
        {
            return printheadData.PhysicalSizeToPrintheadJetSize(size);
        }

        #region Jet Location and document locatiion tanslation

        /// <summary>
        /// Scales physical units by the screen DPI and then adds ElementOffsetY in document units.
        /// DocumentLocationToPrintheadJetLocation subtracts the same offset before dividing, so the
        /// two undo each other up to rounding.
        /// </summary>
        protected PointF PrintheadJetLocationToDocumentLocation(MessageModel.PrintheadData printheadData, Point jetLocation)
        {
            PointF physicalLoc = PrintheadJetLocationToPhysicalLocation(printheadData, jetLocation);
            PointF docLoc = new PointF(physicalLoc.X * Host.ScreenDpiX, physicalLoc.Y * Host.ScreenDpiY + printheadData.ElementOffsetY);

            return docLoc;
        }

        protected Point DocumentLocationToPrintheadJetLocation(MessageModel.PrintheadData printheadData, PointF docLocation)
        {
            PointF physicalLoc = new PointF(docLocation.X / Host.ScreenDpiX, (docLocation.Y - printheadData.ElementOffsetY) / Host.ScreenDpiY);
            return PhysicalLocationToPrintheadJetLocation(printheadData, physicalLoc);
        }

        /// <summary>
        /// Sizes carry no ElementOffsetY because that offset only shifts positions.
        /// </summary>
        protected Size DocumentSizeToPrintheadJetSize(MessageModel.PrintheadData printheadData, SizeF docSize)
        {
            SizeF physicalSize = new SizeF(docSize.Width / Host.ScreenDpiX, docSize.Height / Host.ScreenDpiY);
            return printheadData.PhysicalSizeToPrintheadJetSize(physicalSize);
        }

        protected SizeF PrintheadJetSizeToDocumentSize(MessageModel.PrintheadData printheadData, Size jetSize)
        {
            SizeF physicalSize = PrintheadJetSizeToPhysicalSize(printheadData, jetSize);
            return new SizeF(physicalSize.Width *  Host.ScreenDpiX, physicalSize.Height * Host.ScreenDpiY);
        }

        /// <summary>
        /// Maps a screen point to diagram document coordinates through the view. When no printhead
        /// data is given, it picks the printhead from the document Y with
        /// GetPrintheadDataByYPosition.
        /// </summary>
        private Point ScreenLocationToPrintheadJetLocation(MessageModel.PrintheadData printheadData, Point screenLocation)
        {
            Point clientLocation = diagramView.PointToClient(screenLocation);
            PointF docLoc = diagramView.ClientToDoc(clientLocation);
 
            if (printheadData == null) {
                printheadData = GetPrintheadDataByYPosition(docLoc.Y);
            }
            return DocumentLocationToPrintheadJetLocation(printheadData, docLoc);
        }
        #endregion
        #endregion

        /// <summary>
        /// Builds the substrate rectangle in document units from the substrate size times the
        /// screen DPI. On a right-side printhead it starts at -width, matching the negative
        /// physical X used there, and Y starts at the scaled negative ElementYOffset.
        /// </summary>
        protected RectangleF GetSubstrateBounds()
        {

            float width = (float)(_substrate.Width * Host.ScreenDpiX), height = (float)(_substrate.Height * Host.ScreenDpiY);
            float startX, startY;
            
            startX = IsPrintheadOnRight() ? -width : 0;
            startY = (float)(-_substrate.ElementYOffset * Host.ScreenDpiY);
            
            // A bitmap substrate with a nonzero photocell margin is shifted by that margin. For
            // example, with ScreenDpiX 96, width 960 and margin 0.5, a right-side start of -960
            // becomes -912, while a left-side start of 0 becomes -48.
            if (_substrate.IsBitmapSubstrate() && _substrate.SubstrateBmpPhotocellMargin != 0d) {                
                if (IsPrintheadOnRight())
                    startX += (float)_substrate.SubstrateBmpPhotocellMargin * Host.ScreenDpiX;
                else
                    startX -= (float)_substrate.SubstrateBmpPhotocellMargin * Host.ScreenDpiX;

            }
            return new RectangleF(startX, startY, width, height);
        }

        /// <summary>
        /// Converts the node's document bounds to jet coordinates using its element's printhead
        /// data for both location and size.
        /// </summary>
        private Rectangle GetElementNodeBoundInJet(OrionElementNode elementNode)
        {
            RectangleF bound = elementNode.Bounds;                      //Node Document Coordinate
            Point jetLocation = DocumentLocationToPrintheadJetLocation(elementNode.Element.PrintheadData, bound.Location); //Jet Coordinate
            Size jetSize = DocumentSizeToPrintheadJetSize(elementNode.Element.PrintheadData, bound.Size);
            return new Rectangle(jetLocation, jetSize);                 //Sub coordinate
        }
        #endregion
        
        #region Diagram private Methods
        /// <summary>
        /// Renders the substrate node area to a bitmap with the selection cleared and printhead
        /// nodes hidden, then restores both.
        /// </summary>
        public Bitmap SaveSubstrateToBitmap_Obsolete()
        {
            List<DiagramItem> list = new List<DiagramItem>();
            // The active item is appended and every other item is inserted at the front, so the
            // active item is the last one reselected by ResetSelection(list).
            foreach (DiagramItem item in diagram.Selection.Items)
            {
                if (item == diagram.ActiveItem)
                    list.Add(item);
                else
                    list.Insert(0, item);
            }
                
            ResetSelection();
            
            // The first printhead node's visibility stands for all of them; with no printhead
            // nodes nothing is hidden.
            bool isPrinterNodesVisible = false;
            if (_printheadNodes.Count > 0)
                isPrinterNodesVisible = _printheadNodes[0].Visible; 
            if (isPrinterNodesVisible)
            {
                for (int i = 0; i < _printheadNodes.Count; i++)
                    _printheadNodes[i].Visible = false;
            }


            RectangleF boundingRect = _substrateNode.Bounds;
            // Inflate(2, 2) grows the rectangle by 2 on each side, 4 in total per dimension.
            boundingRect.Inflate(2, 2);
            Bitmap image = diagram.CreateImage(boundingRect, 100);

            // Every printhead node is set back to the visibility read from the first node.
            for (int i = 0; i < _printheadNodes.Count; i++)
                _printheadNodes[i].Visible=isPrinterNodesVisible;

            // Reselecting goes through ResetSelection(List), which also re-highlights the active
            // item's printhead and raises a notification.
            ResetSelection(list);

            return image;
        }
        #endregion
        

        #region Element

        /// <summary>
        /// Moves the node only when "X Position" or "Y Position" is among the new values, but
        /// always refreshes its handler status. An element without a node is ignored.
        /// </summary>
        private void UpdateElementNodeForElementChange(ElementModel element, PropertyList newValues)
        {
            OrionElementNode elementNode = GetElementNode(element);
            if (elementNode != null)
            {
                if (newValues.Exists("X Position") || newValues.Exists("Y Position"))
                {
                    RepositionElementNode(elementNode);
                }
                UpdateElementNodeHandlersStatus(elementNode);
            }
        }

        /// <summary>
        /// Vets an element before it goes onto targetPrintheadData. A barcode on a printer type
        /// without barcode support is a hard error. Count limits and counter-trigger problems are
        /// gathered into one Yes/No prompt; font and embedded-data changes go into a second. Any
        /// refusal sets e.Cancel and stops.
        /// </summary>
        private void MessageViewChildForm_ElementDataValidatingEventHandler(object sender, MessageModel.PrintheadData targetPrintheadData, ref ElementModel element, System.ComponentModel.CancelEventArgs e)
        {
            if (element is BarcodeElementModel)
            {
                if (!targetPrintheadData.Printhead.Printer.PrinterType.SupportBarcode())
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_ERROR_BARCODEONDODPRINTHEAD"), null);
                    e.Cancel = true;
                    return;
                }
            }
            int currentCount = 0, maxCount = 0;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The out counts filled here are reused as scratch for the daily counter check below.
            if (targetPrintheadData.ElementCountReachedLimit(element, out currentCount, out maxCount))
            {
                string label = string.Empty;
                if (element is GraphicElementModel)
                    label = "MESSAGEEDITOR_GRAPHICELEMENT_COUNT";
                else if (element is BarcodeElementModel)
                    label = "MESSAGEEDITOR_BARCODEELEMENT_COUNT";
                else if (element is CalcFieldElementModel)
                    label = "MESSAGEEDITOR_CALCFIELDELEMENT_COUNT";
                else if (element is VoicePickCodeElementModel)
                    label = "MESSAGEEDITOR_VPCODEELEMENT_COUNT";
                else if (element is CounterElementModel)
                    label = "MESSAGEEDITOR_COUNTERELEMENT_COUNT";
                else if (element is DatetimeElementModel)
                    label = "MESSAGEEDITOR_DATETIMEELEMENT_COUNT";
                else if (element is ShiftElementModel)
                    label = "MESSAGEEDITOR_SHIFTELEMENT_COUNT";
                else if (element is TextElementModel)
                    label = "MESSAGEEDITOR_TEXTELEMENT_COUNT";
                // The first matching type test picks the key, so a type must be tested before any
                // type it derives from. A type with no key adds no line even when its limit is
                // reached.
                if (label != string.Empty)
                {
                    sb.Append(ThisUtils.GetResourceString(label, currentCount, maxCount));
                    sb.Append("\n");
                }
            }

            #region CounterElement Validation
            CounterElementModel counter = element as CounterElementModel;
            if (counter != null)
            {
                if (counter.DailyCounter)
                {
                    targetPrintheadData.GetDailyCounterElementCountAndLimit(counter, out currentCount, out maxCount);
                    // A maxCount of zero or less means no daily counter limit applies.
                    if (maxCount > 0 && currentCount >= maxCount)
                    {
                        sb.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_DAILYCOUNTERELEMENT_COUNT", currentCount, maxCount));
                        sb.Append("\n");
                    }
                }

                // Only when the element moves to another printhead. It lists, comma-separated, the
                // source printhead's counters that use this counter as their trigger, and warns
                // when this counter's trigger counter id does not exist on the target.
                if (targetPrintheadData != element.PrintheadData)
                {
                    List<CounterElementModel> list = element.PrintheadData.GetReferencedAsTriggerCounterList(counter);
                    if (list.Count > 0)
                    {
                        StringBuilder sb2 = new StringBuilder();
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (i > 0)
                                sb2.Append(", ");

                            sb2.Append(string.Format("{0}", list[i].Id));
                        }
                        sb.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_WARNING_COUNTERTRIGGER_RESET", counter.Id, sb2.ToString()));
                        sb.Append("\n");
                    }
                    if (counter.TriggerIsCounter && !targetPrintheadData.ElementIdExists(counter.Trigger)){
                        sb.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_WARNING_RESET_COUNTERTRIGGER", element.Id, counter.Trigger));
                        sb.Append("\n");
                    }
                }
            }
            #endregion

            if (sb.Length > 0)
            {
                // The trailing "\n" added after each line is trimmed so the joined list does not
                // end in a blank line.
                string msg = ThisUtils.GetResourceString("MESSAGEEDITOR_CONFIRM_ELEMENT_TOOMANY", sb.ToString().TrimEnd('\n'));
                if (!GeneralUtility.YesToPrompt(this, msg, false))
                {
                    e.Cancel = true;
                    return;
                }
            }


            #region Font Validation
            string warnings1 = string.Empty, warnings2 = string.Empty;
            // Barcodes skip font matching even when they are text element models.
            if (element is TextElementModel && !(element is BarcodeElementModel))
            {
                TextElementModel textElement = element as TextElementModel;
                FontData fontData = textElement.FontData;
                FontData newFontData = targetPrintheadData.GetMatchedFont(fontData, textElement);

                // GetMatchedFont returns the font the target printhead will use; any difference is
                // reported as old and new face name and height.
                if (newFontData != fontData)
                {
                    warnings1 = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_FONTCHANGE", fontData.FaceName, fontData.Height, newFontData.FaceName, newFontData.Height) + "\n";
                }
            }
            #endregion

            // When moving, any embedded items in the element data are reported as lost. When
            // staying on the same printhead, recursive and invalid embedded references are
            // repaired instead.
            if (targetPrintheadData != element.PrintheadData)
            {
                if (element.PrintheadData.GetEmbeddedItemCount(element.Data, false) > 0)
                {
                    warnings2 = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_EMBEDDEDDATALOST") + "\n";
                }
            }
            else
            {
                string embededText = element.Data;
                // Only a cheap test that both braces appear somewhere; the two Fix methods do the
                // actual parsing.
                if (embededText.Contains("{") && embededText.Contains("}"))
                {
                    List<string> invalidEmbedItemList = new List<string>();
                    embededText = element.PrintheadData.FixRecursivelyReferencedElement(embededText, element, invalidEmbedItemList);
                    embededText = element.PrintheadData.FixInvalidEmbeddedElement(embededText, element, invalidEmbedItemList);

                    // The repaired text is written back to element.Data before the prompt is
                    // shown, so it stays in place whatever the answer.
                    if (invalidEmbedItemList.Count > 0)
                    {
                        warnings2 = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_INVALIDEMBED", element.Id, GeneralUtility.ConcatMultiItems(invalidEmbedItemList, string.Empty, ", ", true)) + "\n";
                        element.Data = embededText;
                    }
                }
            }
            if (warnings2 != string.Empty || warnings1 != string.Empty)
            {
                string msg = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_ELEMENTPROPERTIESCHANGE", element.Id, "\n" + warnings1 + warnings2);
                if (!GeneralUtility.YesToPrompt(this, msg, true))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Errors take priority: if any exist, they alone are shown as "* "-prefixed lines and
        /// warnings are skipped. errors must not be null; warnings may be null or empty, and then
        /// nothing is shown. A null element gives an empty id in the warning text.
        /// </summary>
        public static void ShowElementValidatingWarningAndError(IWin32Window ownerWindow, ElementModel element, List<string> warnings, List<string> errors)
        {
            #region Error Message
            StringBuilder errorBuffer = new StringBuilder();
            foreach (string error in errors)
            {
                errorBuffer.Append("* " + error + "\n");
            }


            if (errorBuffer.Length > 0)
            {
                GeneralUtility.ShowError(ownerWindow, errorBuffer.ToString());
            }
                #region Warning Message
            else if (warnings != null)
            {
                StringBuilder warningBuffer = new StringBuilder();
                foreach (string warning in warnings)
                {
                    warningBuffer.Append("* " + warning + "\n");
                }
                if (warningBuffer.Length > 0)
                {
                    string warningMessage = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_ELEMENTPROPERTIESVALIDATION", element == null ? string.Empty : element.Id, "\n" + warningBuffer.ToString());
                    GeneralUtility.ShowWarning(ownerWindow, warningMessage);
                }
            }
                #endregion
            #endregion
        }

        /// <summary>
        /// Any error cancels the change; warnings alone only inform. A sender that is not an
        /// ElementModel is passed on as null.
        /// </summary>
        private void element_ElementValidatingWarningAndErrorHandler(object sender, List<string> warnings, List<string> errors, System.ComponentModel.CancelEventArgs e)
        {
            if (errors.Count > 0)
            {
                e.Cancel = true;
            }

            ElementModel element = sender as ElementModel;
            ShowElementValidatingWarningAndError(this, element, warnings, errors);
        }

        /// <summary>
        /// Applies an element change to the diagram. The first ExtraParam list entry must be
        /// PrintheadData or the event is ignored, and PROPERTIESCHANGE also needs a PropertyList of
        /// new values at position 2.
        /// </summary>
        private void MessageViewChildForm_ElementChangeEventHandler(object sender, DataChangeEventArgs<ElementModel> e)
        {

            ElementModel element = e.ItemAffected;
            List<object> paramList = null;
            MessageModel.PrintheadData printheadData = null;
           if (e.ExtraParam != null && e.ExtraParam is List<object>)
           {
                paramList = e.ExtraParam as List<object>;
                if (paramList.Count > 0)
                    printheadData = paramList[0] as MessageModel.PrintheadData;
           }

            if (printheadData == null)
                return;

            if (e.DataChangeFlag == DataChangeFlagEnum.ADD)
            {
                CreateElementNode(element, null);
                _message.SetModifiedFlag(true);
            }
            else if (e.DataChangeFlag == DataChangeFlagEnum.REMOVE)
            {
                RemoveElementNode(element);
                _message.SetModifiedFlag(true);
            }
            else if (e.DataChangeFlag == DataChangeFlagEnum.PROPERTIESCHANGE)
            {
                if (paramList.Count >= 3)
                {
                    PropertyList newValues = paramList[2] as PropertyList;
                    UpdateElementNodeForElementChange(element, newValues);
                    NotifySelectionChangedEventHandler(this, true);
                    _message.SetModifiedFlag(true);
                }
            }
            else if (e.DataChangeFlag == DataChangeFlagEnum.CLEAR)
            {
                // CLEAR creates nodes for every element now listed in printheadData.
                List<ElementModel> newElementList = printheadData.GetElementList();
            
                foreach (ElementModel newElement in newElementList)
                {
                    CreateElementNode(newElement, null);
                }
            }

            // Copy-of-head views of the element's printhead are refreshed for any change with an
            // affected element.
            if (element != null) 
                RefreshCopyOfHead(element.PrintheadData);

            // Counted here and consumed by timer_Tick, so a burst of changes triggers one
            // date-time refresh.
            _elementChangedNotificationCount++;
        }
        
        /// <summary>
        /// Any number of element changes between ticks collapse into one
        /// UpdateAllDatetimeElementNodes call, and the counter then resets.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (_elementChangedNotificationCount > 0)
            {
                UpdateAllDatetimeElementNodes();
                _elementChangedNotificationCount = 0;
            }
        }
        
        #endregion

        #region PrintheadData Event Handler

        /// <summary>
        /// On a printhead property change, a printhead that is not the selected one gets its node
        /// highlighted, and an active element's selection is cleared. Copy-related properties only
        /// need a repaint. A vertical space change rebuilds the printheads, relocates all element
        /// nodes, realigns split elements and refreshes that printhead's nodes.
        /// </summary>
        private void MessageViewChildForm_PrintheadDataPropertiesChangeEventHandler(object sender, object obj, PropertyList oldValues, PropertyList newValues)
        {
            MessageModel.PrintheadData printheadData = obj as MessageModel.PrintheadData;
            if (printheadData != null)
            {
                OrionPrintheadNode printheadNode = GetPrintheadNode(printheadData);
                if (printheadNode != null)
                {
                    if (SelectedPrintheadData != printheadNode.PrintheadData)
                    {
                        if (GetActiveElement() != null)
                        {
                            ResetSelection();
                        }
                        // Only the node's Highlight flag is set; SelectedPrintheadIndex is left
                        // unchanged.
                        printheadNode.Highlight = true;
                    }
                    // Copy properties are tested first, so when both they and vertical space
                    // change only the repaint runs.
                    if (newValues.Exists(MessageModel.PrintheadData.PROP_COPY_OF_HEAD) || newValues.Exists(MessageModel.PrintheadData.PROP_COPY_OFFSET) || newValues.Exists(MessageModel.PrintheadData.PROP_COPY_SQUIDCHECK))
                    {
                        diagramView.Invalidate();
                    }
                    else if (newValues.Exists(MessageModel.PrintheadData.PROP_VERTICALSPACE))
                    {
                        CreatePrintheads();
                        UpdateAllElementNodesLocation(null);
                        foreach (ElementModel element in printheadData.GetElementList())
                        {
                            if (!string.IsNullOrEmpty(element.SpanId))
                            {
                                // Elements with a non-empty SpanId are split across printheads and
                                // must be realigned after the printhead layout changes.
                                CreateOrAlignSplitElement(element, false);
                            }
                        }

                        UpdateAllElementNodesInPrinthead(printheadData);

                    }
                }

                // The message is marked modified for any PrintheadData sender, even one with no
                // node in this view.
                _message.SetModifiedFlag(true);
            }
        }
        #endregion

        #region UI & Miscellaneous
        /// <summary>
        /// The deferred handler removes itself from Application.Idle before running and skips a
        /// disposed form, retrying on later idle events until _substrateNode exists. Once loaded,
        /// it starts gallery loading and applies the zoom policy.
        /// </summary>
        private void MessageViewChildForm_Shown(object sender, EventArgs e)
        {
            // Mono raises Shown while PlugIn shows the view, before LoadMessage; .NET posts it. Run it once loaded.
            if (_substrateNode == null) { EventHandler later = null; later = (s, a) => { Application.Idle -= later; if (!IsDisposed) MessageViewChildForm_Shown(sender, e); }; Application.Idle += later; return; }
            #region graphic_gallery
            BackgrounInitialize();
            #endregion

            AutoZoomModeEnum autoZoomMode = Host.Settings.AutoZoomMode;
            float zoomLevel, xReference, yReference;
            // Returns the substrate's saved zoom level and fills the scroll references through the
            // out parameters; a level of zero or less means none was saved.
            zoomLevel = _message.FileInfo.GetSubstrateZoomLevel(_substrate.Id, out xReference, out yReference);
            if (autoZoomMode == AutoZoomModeEnum.RESTORE_PREVIOUSLY_SAVED && zoomLevel > 0)
            {
                ZoomFactor = zoomLevel;
                ScrollX = xReference;
                ScrollY = yReference;
            }
            else
            {
                // The last-used factor matters only in restore mode when no saved level was found;
                // it is applied after zooming to the default view.
                zoomLevel = (float)Host.Settings.LastInUseZoomFactor;

                MessageViewZoomEnum preferredDefZoom = Host.Settings.GetDefaultAutoZoomView();
                // In bitmap-substrate mode, a non-bitmap substrate gets no zoom call here at all.
                if (autoZoomMode == AutoZoomModeEnum.BITMAP_SUBSTRATE)
                {
                    if (_substrate.IsBitmapSubstrate())
                    {
                        ZoomTo(MessageViewZoomEnum.SubstrateView);
                    }
                }
                else
                {
                    ZoomTo(preferredDefZoom);

                    if (autoZoomMode == AutoZoomModeEnum.RESTORE_PREVIOUSLY_SAVED)
                    {
                        if (zoomLevel>0)
                        {
                            ZoomFactor = zoomLevel;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads gallery items on a BackgroundWorker only while _graphicGalleryItems is null.
        /// </summary>
        private void BackgrounInitialize()
        {
            if (_graphicGalleryItems == null)
            {
                _backgroundInitializer = new BackgroundWorker();
                _backgroundInitializer.DoWork += new DoWorkEventHandler(_backgroundInitializer_DoWork);
                _backgroundInitializer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundInitializer_RunWorkerCompleted);
                _backgroundInitializer.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Runs on the worker's thread; RunWorkerCompleted is raised back on the context that
        /// started the worker.
        /// </summary>
        private void _backgroundInitializer_DoWork(object sender, DoWorkEventArgs e)
        {
            InitializeGraphicGalleryMenuItem();
        }

        #endregion
    }
}

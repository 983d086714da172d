/*
 * Handles the diagram events of a message view: while a node is dragged or resized it checks and
 * previews the change, and when the gesture ends it writes positions and sizes back to the element
 * models, printhead data and substrate size. Element nodes, the substrate node and printhead nodes
 * each take their own branch. Several fields carry state between handlers: the resizing helper
 * lives from NodeModifying to NodeModified, a skip counter set by SelectionModified makes later
 * NodeModified calls return early, a delete counter lets a multi-node delete run once, and a
 * suspend flag mutes SelectionChanged while handlers rework the selection. The click, context menu
 * and drag-drop handlers map mouse positions to printheads and jet coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using MindFusion.Diagramming;
using DrawItemEventArgs = MindFusion.Diagramming.DrawItemEventArgs;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
        #region Diagram Event Handlers

        /// <summary>
        /// Called for each step of a drag on a node; setting e.Cancel rejects that step. Element
        /// resizes are previewed by re-rendering the element image, and substrate resizes are
        /// limited through Constraints.MinHeight and checked against the document origin.
        /// </summary>
        private void diagram_NodeModifying(object sender, NodeValidationEventArgs e)
        {
            MakeSureViewSelected();

            if (e.Node is OrionElementNode)
            {
                OrionElementNode node = e.Node as OrionElementNode;
                if (IsResizingHandle(e.AdjustmentHandle))
                {
                    // A helper is built only when none exists or the drag moved to another node,
                    // so every step of one resize reuses it; diagram_NodeModified disposes it and
                    // sets the field back to null.
                    if (_elementNodeResizingHelper == null || _elementNodeResizingHelper.ElementNode != node)
                    {
                        _elementNodeResizingHelper = new OrionElementNodeResizingHelper(node);
                        UpdateElementNodeResizingMinMax(node);
                    }
                    
                    // rectJet is the node's current bounds in jet units. nodeBound keeps the
                    // bounds from before the image fit, so the edges opposite the dragged handle
                    // can be restored afterwards.
                    Rectangle rectJet = GetElementNodeBoundInJet(node);
                    RectangleF nodeBound = node.Bounds;
                    
                    bool resizeSuccess = false;
                    // Barcodes on printheads with at least BarcodeDrawLaterJetCount jets are
                    // updated in place by the helper, which reports success itself. Other elements
                    // get a new image that is applied with UpdateElementImage(img, false). A null
                    // image leaves resizeSuccess false, so the bounds stay unchanged for this
                    // step.
                    if (node.Element is BarcodeElementModel && node.Element.PrintheadData.Jets >= Host.Settings.BarcodeDrawLaterJetCount)
                    {
                        resizeSuccess = _elementNodeResizingHelper.UpdateElementDisplayImageInRectangle(rectJet, e.AdjustmentHandle);
                    }
                    else
                    {
                        Image img = _elementNodeResizingHelper.GetElementDisplayImageInRectangle(rectJet, e.AdjustmentHandle);
                        if (img != null)
                        {
                            node.UpdateElementImage(img, false);
                            resizeSuccess = true;
                        }
                    }
                    
                    if (resizeSuccess)
                    {
                        // ResizeToFitImage sets the size from the image. For left handles the
                        // width is then grown so the right edge returns to its old place. Example:
                        // old Right 50, after the fit Left 20 and Width 25 (Right 45), so Width
                        // becomes 30 and Right is 50 again. Top handles restore the bottom edge
                        // the same way.
                        node.ResizeToFitImage();
                        RectangleF nodeBoundAfterResize = node.Bounds;

                        if ((e.AdjustmentHandle & (AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeBottomLeft | AdjustmentHandles.ResizeMiddleLeft)) != 0)
                            nodeBoundAfterResize.Width += nodeBound.Right - node.Bounds.Right;

                        if ((e.AdjustmentHandle & (AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeTopRight | AdjustmentHandles.ResizeTopCenter)) != 0)
                            nodeBoundAfterResize.Height += nodeBound.Bottom - node.Bounds.Bottom;

                        // Bounds is only assigned when one of the corrections above changed it.
                        if (nodeBoundAfterResize != node.Bounds)
                            node.Bounds = nodeBoundAfterResize;
                    }
                }
                else if (e.AdjustmentHandle == AdjustmentHandles.Move)
                {
                    // A move step to a position that IsElementNodePositionValid rejects is
                    // cancelled, so the node does not go there.
                    if (!IsElementNodePositionValid(node))
                    {
                        e.Cancel = true;
                    }
                }

                // Runs on every element step, resize or move, including steps that were cancelled.
                NotifyElementSelectionMovingByMouse(e.Node);
            }
            else if (e.Node == _substrateNode)
            {
                // boundXChanged is set for the three top handles and boundYChanged for the three
                // bottom handles. The cancel test below uses each flag to check the edge that was
                // dragged.
                bool boundXChanged = false;
                bool boundYChanged = false;
                if (e.AdjustmentHandle == AdjustmentHandles.ResizeTopLeft || e.AdjustmentHandle == AdjustmentHandles.ResizeTopCenter || e.AdjustmentHandle == AdjustmentHandles.ResizeTopRight)
                {
                    // Bound.Top++
                    boundXChanged = true;
                    // With the bottom edge fixed, a minimum height of Bottom + 1 keeps Top at -1
                    // or less. Example: Bottom 30 gives MinHeight 31, so Top can be no lower than
                    // -1.
                    e.Node.Constraints.MinHeight = e.Node.Bounds.Bottom + 1f;
                }
                else if (e.AdjustmentHandle == AdjustmentHandles.ResizeBottomLeft || e.AdjustmentHandle == AdjustmentHandles.ResizeBottomCenter || e.AdjustmentHandle == AdjustmentHandles.ResizeBottomRight)
                {
                    // Bound.Bottom++
                    boundYChanged = true;
                    // 1 - Top keeps Bottom at 1 or more. Adding the last printhead's
                    // ElementOffsetY2 makes the substrate reach past that offset. Example: Top
                    // -200 and ElementOffsetY2 150 give MinHeight 351, so Bottom must be at least
                    // 151.
                    float minMovment = -e.Node.Bounds.Top + 1f;
                    if (_substrate.Printheads.Count > 0)
                    {
                        MessageModel.PrintheadData pd = GetPrintheadData(_substrate.Printheads[_substrate.Printheads.Count - 1]);
                        if (pd != null)
                        {
                            minMovment += pd.ElementOffsetY2;
                        }
                    }
                    e.Node.Constraints.MinHeight = minMovment;
                }
                NotifyElementSelectionMovingByMouse(e.Node);

                RectangleF rectNodeBound = e.Node.Bounds;

                // A top drag is cancelled once Top is above zero, and a bottom drag once Bottom is
                // zero or less. Horizontally, the substrate must lie wholly at non-negative X when
                // the printhead is on the left, and wholly at non-positive X when it is on the
                // right.
                if ((boundXChanged && (rectNodeBound.Top > 0)) || (boundYChanged && (rectNodeBound.Bottom <= 0)))
                    e.Cancel = true;
                else if ((!IsPrintheadOnRight() && (rectNodeBound.Right < 0 || rectNodeBound.Left < 0)) ||     // this should be enough to allow the blank/padding on the printhead
                    (IsPrintheadOnRight() &&  (rectNodeBound.Left > 0 || rectNodeBound.Right > 0)))
                    e.Cancel = true;
            }
            else if (e.Node == _photocellNode)
            {
            }
        }

        /// <summary>
        /// Called once a node gesture ends. It commits the new geometry to the models, refreshes
        /// the diagram bound when needed, and sends the selection-moving notification.
        /// </summary>
        private void diagram_NodeModified(object sender, NodeEventArgs e)
        {
            // SelectionModified stores the selection count here after it has repositioned those
            // nodes. Each NodeModified call uses up one count and returns before doing anything
            // else.
            if (_nodeModifiedToSkipForSelectionMoved > 0)
            {
                _nodeModifiedToSkipForSelectionMoved--;
                return;
            }

            // Only an exact Control modifier (Control + Shift does not match) returns here, before
            // any model update and before the final notification.
            if (Control.ModifierKeys == Keys.Control)
            {
                return;
            }

            // Starts as true. The element branch recomputes it and the final else clears it, so
            // printhead and substrate changes always refresh the diagram bound.
            bool needUpdateDiagramBound = true;
            DiagramNode node = e.Node;

            if (e.Node is OrionElementNode)
            {
                OrionElementNode elementNode = e.Node as OrionElementNode;

                ElementModel element = elementNode.Element;

                // The printhead is captured before resizing so the node can be repositioned
                // against the element's original printhead.
                MessageModel.PrintheadData pdOldForElement = elementNode.Element.PrintheadData;
                if (!element.Locked)
                {
                    // Expects the helper that NodeModifying created during this drag. The resize
                    // goes through _undoManager, and its result is ignored. The node is then
                    // repositioned, re-rendered with (null, true), and the helper is disposed and
                    // cleared so the next resize builds a fresh one.
                    if (IsResizingHandle(e.AdjustmentHandle))
                    {
                        Rectangle rectJet = GetElementNodeBoundInJet(elementNode);
                        if (_elementNodeResizingHelper.ResizeElementToRectangle(rectJet, _undoManager, e.AdjustmentHandle))
                        {
                        }

                        // The node returned here replaces elementNode, and later node, so the
                        // steps below and the final notification use the returned node.
                        elementNode = UpdateElementNodePosition(elementNode, pdOldForElement);
                        elementNode.UpdateElementImage(null, true);

                        _elementNodeResizingHelper.Dispose();
                        _elementNodeResizingHelper = null;
                        node = elementNode;
                    }
                    // move 
                    else if (e.AdjustmentHandle == AdjustmentHandles.Move)
                    {
                        // Recalculation happens only when the node's bounds no longer match the
                        // element's stored jet location converted to document coordinates.
                        PointF jetLocationOld = PrintheadJetLocationToDocumentLocation(element.PrintheadData, element.Location);
                        if (jetLocationOld != elementNode.Bounds.Location)  // only recalculation the location 
                        {
                            // The target printhead is taken from the mouse Y, not from the node
                            // bounds. If it is a copy of a head, the element model is left
                            // unchanged.
                            MessageModel.PrintheadData pdNew = GetPrintheadDataByYPosition(e.MousePosition.Y);

                            // don't allow element be moved in to the blank or padding area
                            if (!pdNew.IsCopyOfHead)
                            {
                                // The selection state is recorded first and restored afterwards,
                                // because the node returned by UpdateElementNodePosition may not
                                // be selected.
                                bool nodeSelectedOld = e.Node.Selected;

                                elementNode = UpdateElementNodePosition(elementNode, pdNew);
                                PointF jetLocationnew = PrintheadJetLocationToDocumentLocation(element.PrintheadData, element.Location);
                                // element.Location is an integer jet Point, so this places the
                                // node on the jet grid of its new printhead.
                                elementNode.Move(jetLocationnew.X, jetLocationnew.Y);

                                if (nodeSelectedOld && !elementNode.Selected)
                                {
                                    elementNode.Selected = true;
                                }

                                node = elementNode;

                                // && binds before ||, so the ShowDynaElementInfo setting applies
                                // only to the UserData test; AutoData and DatabaseField elements
                                // are invalidated whatever the setting.
                                if (Host.Settings.ShowDynaElementInfo && element.ElementType == ElementTypeEnum.UserData || element.ElementType == ElementTypeEnum.AutoData || element.ElementType == ElementTypeEnum.DatabaseField)
                                {
                                    SizeF infoSizeDoc = PrintheadJetSizeToDocumentSize(elementNode.Element.PrintheadData, elementNode.Element.Bound.Size);
                                    // Repaints a strip 40 units tall directly below the element's
                                    // height, once at the old position and once at the new one.
                                    diagram.Invalidate(new RectangleF(jetLocationOld.X, jetLocationOld.Y + infoSizeDoc.Height, infoSizeDoc.Width, 40));
                                    diagram.Invalidate(new RectangleF(elementNode.Bounds.Location.X, elementNode.Bounds.Location.Y + infoSizeDoc.Height, infoSizeDoc.Width, 40));
                                }
                            }
                        }
                    }
                }

                // For element nodes the diagram bound is refreshed only when the node is wider
                // than the substrate node.
                needUpdateDiagramBound = elementNode.Bounds.Width > _substrateNode.Bounds.Width; 

                // Runs for locked elements as well, since it sits outside the lock check.
                UpdateImageOfElementsWithInverseBg(elementNode);
            }
            else if (e.Node is OrionPrintheadNode)
            {
                CalculateAndUpdatePrintheadPrintDelay(e.Node as OrionPrintheadNode);
            }
            else if (e.Node == _substrateNode)
            {
                RectangleF nodeBound = _substrateNode.Bounds;
                // Document units are divided by screen DPI and rounded to three decimals. The top
                // is negated because NodeModifying keeps it at or above the origin. Example: Top
                // -192 at 96 DPI gives an offset of 2.0, and Width 480 gives 5.0. Width2 is passed
                // through unchanged.
                double subYOffset = -Math.Round(nodeBound.Top / Host.ScreenDpiY, 3);  
                double subWidth = Math.Round(nodeBound.Width / Host.ScreenDpiX, 3);
                double subHeight = Math.Round(nodeBound.Height / Host.ScreenDpiY, 3);

                UpdateSubstrateSizeAndSyncOpposite(subWidth, _substrate.Width2, subHeight, subYOffset);
            }
            else
            {
                needUpdateDiagramBound = false;
            }

            if (needUpdateDiagramBound)
            {
                UpdateDiagramBound();
            }

            // Uses node, which the element branch may have replaced with the node returned by
            // UpdateElementNodePosition.
            NotifyElementSelectionMovingByMouse(node);
        }

        /// <summary>
        /// After an element changes, every element on the same printhead with InverseBg set is
        /// re-rendered. Elements without a diagram node are skipped.
        /// </summary>
        private void UpdateImageOfElementsWithInverseBg(OrionElementNode node)
        {
            ElementModel element = node.Element;
            Rectangle bound = element.Bound;

            foreach (ElementModel e in element.PrintheadData.GetElementList())
            {
                if (e.InverseBg)
                {
                    OrionElementNode eNode = GetElementNode(e);
                    if (eNode != null)
                        eNode.UpdateElementImage(null, true);
                }
            }
        }

        /// <summary>
        /// Always cancels the diagram's own deletion; the editor's Delete(false) removes the
        /// elements instead. On the first event the counter is set to the number of selected
        /// element nodes, minus one if the current node is among them. Example: with three
        /// selected, the first call sets 2 and the next two calls bring it to 0. A non-element node
        /// leaves the counter at 0.
        /// </summary>
        private void diagram_NodeDeleting(object sender, NodeValidationEventArgs e)
        {
            if (_nodeCountToSkipForSelectionDeleting <= 0)
            {
                // when multiple nodes are selected, NodeDeleting event will be fired several times,
                // we only want to delete all of them at once when the first node is being deleted

                _nodeCountToSkipForSelectionDeleting = 0;
                
                OrionElementNode node = e.Node as OrionElementNode;
                if (node != null)
                {
                    MessageEditorForm msgEditor = this.ParentForm as MessageEditorForm;
                    if (msgEditor != null && msgEditor.SelectedViewIndex == _viewIndex)
                    {
                        // Deletes only when this view is the editor's selected view. The
                        // selected-node count below is read after this call.
                        msgEditor.Delete(false);
                    }

                    List<OrionElementNode> selNodes = GetSelectedElementNodes(true);
                    _nodeCountToSkipForSelectionDeleting = selNodes.Count;
                    if (selNodes.IndexOf(node) >= 0)
                        _nodeCountToSkipForSelectionDeleting--;
                }
            }
            else
                _nodeCountToSkipForSelectionDeleting--;

            e.Cancel = true;
        }

        /// <summary>
        /// Once a node has been removed, an element node gets its Element cleared and any ShapeNode
        /// image is released. The two checks are independent.
        /// </summary>
        private void diagram_NodeDeleted(object sender, NodeEventArgs e)
        {
            if (e.Node != null)
            {
                OrionElementNode node = e.Node as OrionElementNode;
                if (node != null)
                    node.Element = null;

                ShapeNode shapNode = e.Node as ShapeNode;
                if (shapNode != null)
                    OrionElementNode.DisposeShapeNodeImage(shapNode);
            }
        }

        /// <summary>
        /// Tag receives the click position in jet units of the selected printhead for the menu
        /// handlers. When no printhead is selected, Tag keeps its earlier value. The menu opens at
        /// the document point converted to diagramView client coordinates.
        /// </summary>
        private void ShowContextMenu(ContextMenuStrip menu, PointF mouseDocumentPosition)
        {
            MessageModel.PrintheadData pd = SelectedPrintheadData;
            if (pd != null)
            {
                menu.Tag = DocumentLocationToPrintheadJetLocation(pd, mouseDocumentPosition);
            }
            
            Point screenPt = diagramView.DocToClient(mouseDocumentPosition);
            menu.Show(diagramView, screenPt.X, screenPt.Y);
        }

        void diagram_DrawAdjustmentHandles(object sender, DrawItemEventArgs e)
        {
            DiagramNode node = e.Item as DiagramNode;
            // The active item is drawn with ActiveItemHandlesStyle and any other item with
            // SelectedItemHandlesStyle. HandlesStyle.InvisibleMove is passed so no move handle is
            // drawn.
            HandlesVisualStyle style = (node == diagram.ActiveItem ? diagram.ActiveItemHandlesStyle : diagram.SelectedItemHandlesStyle);
            
            InternalUtils.DrawSelHandles(e.Graphics, style, diagram.DisabledHandlesStyle,
                node.Bounds, node.RotationAngle, node.EnabledHandles, true, HandlesStyle.InvisibleMove, diagram.AdjustmentHandlesSize, new RenderOptions());
        }

        /// <summary>
        /// A point inside an unlocked element's shape that hits no handle counts as a move. Locked
        /// elements and other node kinds get the library's handle result only. HandlesStyle always
        /// ends as Custom, whatever it was before.
        /// </summary>
        void diagram_HitTestAdjustmentHandles(object sender, HitTestEventArgs e)
        {
            DiagramNode node = (DiagramNode)e.Item;

            // hide adjustment handles
            node.HandlesStyle = HandlesStyle.Invisible;

            // check to see if the mouse is within the adjustment area, such as at one of the drawn adjustment handles
            AdjustmentHandle res = node.HitTestHandle(e.MousePosition);

            // See if the mouse if within the shape of the OrionElementNode and treat as a move
            if (res == null && node.ContainsPoint(e.MousePosition))
            {
                if (node is OrionElementNode && !((node as OrionElementNode).Element.Locked))
                {
                    res = new NodeAdjustmentHandle(NodeHandleType.Move);
                }
            }

            e.HitResult = res;

            // show adjustment handles
            node.HandlesStyle = HandlesStyle.Custom;
        }

        private void diagram_Clicked(object sender, DiagramEventArgs e)
        {
            PointF pointDoc = e.MousePosition;

            // Finds the last printhead whose ElementOffsetY is not below the click, so it expects
            // the list in ascending offset order. Example: offsets 0, 100, 200 and Y 150 stop at
            // index 2, which becomes 1. Y -5 clamps to 0 and Y 500 clamps to 2. An empty list ends
            // at -1.
            int i = 0;
            while (i < _printheadDataList.Count)
            {
                if (_printheadDataList[i].ElementOffsetY > pointDoc.Y)
                {
                    break;
                }
                i++;
            }

            i--;
            if (i < 0) 
                i = 0;
            if (i >= _printheadDataList.Count)
                i = _printheadDataList.Count - 1;

            HighlightPrinthead(i);

            // A right click on empty diagram space always opens the substrate menu.
            if (e.MouseButton == MouseButtons.Right)
            {
                ShowContextMenu(substrateContextMenu, pointDoc);
            }
        }

        /// <summary>
        /// Picks the context menu by node kind: element, printhead or substrate. A right click then
        /// selects and shows it, while any other button refreshes the date-time element nodes.
        /// </summary>
        private void diagram_NodeClicked(object sender, NodeEventArgs e)
        {
            if (e.Node != null)
            {
                ContextMenuStrip menu = substrateContextMenu;

                if (e.Node is OrionElementNode)
                {
                    // substrate menu shows when shift key is pressed.
                    if ((ModifierKeys & Keys.Shift) != 0 && e.MouseButton == MouseButtons.Right)
                    {
                        menu = substrateContextMenu;
                    }
                    else
                    {
                        menu = elementContextMenu;

                        // On a plain left click, if the clicked element belongs to a different
                        // printhead than the mouse Y points to, the first element under the mouse
                        // on that printhead is selected instead. GetElementUnderMouse is given
                        // screen coordinates here, as in DragOver.
                        if ((ModifierKeys & Keys.Shift) == 0 && e.MouseButton == MouseButtons.Left)
                        {
                            MessageModel.PrintheadData pdByMouse = GetPrintheadDataByYPosition(e.MousePosition.Y);
                            OrionElementNode node = e.Node as OrionElementNode;
                            if (node.Element.PrintheadData != pdByMouse)
                            {
                                List<ElementModel> elements = GetElementUnderMouse(Control.MousePosition);
                                foreach (ElementModel element in elements)
                                {
                                    if (element.PrintheadData == pdByMouse)
                                    {
                                        node = GetElementNode(element);
                                        SelectDiagramItem(node);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (e.Node == _substrateNode)
                {
                    // Clicks on the substrate node are forwarded to diagram_Clicked, so printhead
                    // highlighting and the menu follow the same rules as for empty space.
                    DiagramEventArgs de = new DiagramEventArgs(e.MouseButton, e.MousePosition);
                    diagram_Clicked(sender, de);
                }
                else if (e.Node is OrionPrintheadNode)
                {
                    // Only a locked printhead node highlights its printhead here.
                    if (e.Node.Locked)
                    {
                        OrionPrintheadNode node = e.Node as OrionPrintheadNode;
                        HighlightPrinthead(node.PrintheadData);
                    }

                    menu = printheadContextMenu;
                }
                else
                {
                    // some other node
                }

                if (e.MouseButton == System.Windows.Forms.MouseButtons.Right)
                {
                    // An unselected node becomes the selection, unless exactly one element is
                    // selected and the click lies inside its bounds; that keeps the element menu
                    // acting on the selected element.
                    if (!e.Node.Selected)
                    {
                        List<OrionElementNode> selected = GetSelectedElementNodes(true);
                        if (selected.Count != 1 || !selected[0].Bounds.Contains(e.MousePosition))
                        {
                            SelectDiagramItem(e.Node);
                        }
                    }
                    ShowContextMenu(menu, e.MousePosition);
                }
                else
                {
                    UpdateAllDatetimeElementNodes();
                }
            }
        }

        /// <summary>
        /// A selection rectangle with positive width means a rubber-band selection, which admits
        /// only element nodes. Otherwise, clicking a printhead, the substrate or the photocell
        /// clears the selection, and clicking anything else strips non-element items from the
        /// current selection.
        /// </summary>
        private void diagram_NodeSelecting(object sender, NodeValidationEventArgs e)
        {
            if (e.SelectionRectangle.Width > 0)
            {
                if (!(e.Node is OrionElementNode))
                {
                    e.Cancel = true;
                }
            }
            else
            {
                if (e.Node is OrionPrintheadNode || e.Node == _substrateNode || e.Node == _photocellNode)
                {
                    ResetSelection();
                }
                else
                {
                    // SelectionChanged is muted while items are removed, then set back to its
                    // earlier value rather than false, so an outer suspension is kept. Removing
                    // from the end keeps unvisited indexes stable.
                    bool oldValue = _suspendSelectionChangedEventHandler;
                    _suspendSelectionChangedEventHandler = true;
                    for (int i = diagram.Selection.Items.Count - 1; i >= 0; i--)
                    {
                        if (!(diagram.Selection.Items[i] is OrionElementNode))
                        {
                            diagram.Selection.Items.RemoveAt(i);
                        }
                    }
                    _suspendSelectionChangedEventHandler = oldValue;
                }
            }
        }

        /// <summary>
        /// When the selection starts with an element node, a group move step is cancelled only if
        /// no selected element node is at a valid position. The loop stops at the first valid node,
        /// so validCount is 0 or 1.
        /// </summary>
        private void diagram_SelectionModifying(object sender, SelectionValidationEventArgs e)
        {
            MakeSureViewSelected();

            if (diagram.Selection.Items.Count > 0)
            {
                DiagramItem firstItem = diagram.Selection.Items[0];
                if (firstItem is OrionElementNode)
                {
                    int validCount = 0;
                    foreach (DiagramItem s in diagram.Selection.Items)
                    {
                        OrionElementNode node = s as OrionElementNode;
                        if (node != null && IsElementNodePositionValid(node))
                        {
                            validCount++;
                            break;
                        }
                    }
                    if (validCount == 0)
                        e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Commits a group move inside one undo batch. Each element stays on its printhead if its
        /// node's vertical centre still falls there, and is otherwise repositioned with no
        /// printhead given. The batch is kept only if child actions were recorded, and cancelled
        /// otherwise.
        /// </summary>
        private void diagram_SelectionModified(object sender, SelectionEventArgs e)
        {
            // Makes the NodeModified calls that follow skip this many times, because the positions
            // are committed here.
            _nodeModifiedToSkipForSelectionMoved = diagram.Selection.Items.Count;
            
            ElementModel elementActive = GetActiveElement();
            List<ElementModel> elements = GetSelectedElements(false);
            if (elements.Count > 0)
            {
                ActionItem ai = _undoManager.BeginBatchRecord(ActionTypeEnum.MoveElements, elements, null, null);
                
                bool oldValue = _suspendSelectionChangedEventHandler;
                _suspendSelectionChangedEventHandler = true;

                Dictionary<MessageModel.PrintheadData, Point> printheadOldJetLocationDif = new Dictionary<MessageModel.PrintheadData, Point>();
                for (int i = 0; i < elements.Count; i++)
                {
                    OrionElementNode node = GetElementNode(elements[i]);
                    double elementCenterYPosition = (node.Bounds.Top + node.Bounds.Bottom) / 2;
                    MessageModel.PrintheadData pdOfElement = node.Element.PrintheadData;
                    MessageModel.PrintheadData pdFromPosition = GetPrintheadDataByYPosition(elementCenterYPosition);
                    if (pdFromPosition == pdOfElement)   // the element on the mouse is in the same printhead as his original one
                    {
                        Point jetLocationDif = Point.Empty;
                        Point jetLocation = node.Element.Location;
                        // The jet offset is computed once per printhead, from the first of its
                        // elements, and reused for the rest so they keep their spacing. Example:
                        // bounds map to jet (120, 40) and Location is (100, 40), giving an offset
                        // of (20, 0) that is added to each element on that printhead. A zero
                        // offset changes nothing.
                        if (!printheadOldJetLocationDif.TryGetValue(pdOfElement, out jetLocationDif))
                        {
                            Point pdLocation = DocumentLocationToPrintheadJetLocation(pdOfElement, node.Bounds.Location);
                            jetLocationDif = new Point(pdLocation.X - jetLocation.X, pdLocation.Y - jetLocation.Y);
                            printheadOldJetLocationDif.Add(pdOfElement, jetLocationDif);
                        }

                        if (jetLocationDif != Point.Empty)
                        {
                            jetLocation.Offset(jetLocationDif);
                            UpdateElementNodeJetLocation(node, jetLocation);
                        }
                    }
                    else
                    {
                        // An element whose centre left its printhead is repositioned only if its
                        // node no longer matches its stored location.
                        PointF jetLocationOld = PrintheadJetLocationToDocumentLocation(pdOfElement, node.Element.Location);
                        if (jetLocationOld != node.Bounds.Location)
                        {
                            node = UpdateElementNodePosition(node, null);
                        }
                    }

                    if (!node.Selected)
                    {
                        node.Selected = true;
                    }
                }

                // When the active element's node is not the diagram's ActiveItem, it is moved to
                // the end of Selection.Items.
                OrionElementNode elementNodeActive = GetElementNode(elementActive);
                if (elementNodeActive != null && elementNodeActive != diagram.ActiveItem)
                {
                    diagram.Selection.Items.Remove(elementNodeActive);
                    diagram.Selection.Items.Add(elementNodeActive);
                }

                _suspendSelectionChangedEventHandler = oldValue;

                if (ai.ChildActions.Count > 0)
                    _undoManager.EndBatchRecord();
                else
                    _undoManager.CancelBatchRecord();
            }
        }

        /// <summary>
        /// Does nothing while suspended. A printhead taken from the active element or printhead
        /// node is highlighted. The selection-changed notification is sent only when no highlight
        /// happened, and it reports an active element change only for a single selected element
        /// node.
        /// </summary>
        private void diagram_SelectionChanged(object sender, EventArgs e)
        {
            if (_suspendSelectionChangedEventHandler)
                return;

            MessageModel.PrintheadData printheadDataNew = null;
            if (diagram.ActiveItem is OrionElementNode)
            {
                OrionElementNode node = diagram.ActiveItem as OrionElementNode;
                printheadDataNew = node.Element.PrintheadData;
            }
            if (diagram.ActiveItem is OrionPrintheadNode)
            {
                printheadDataNew = (diagram.ActiveItem as OrionPrintheadNode).PrintheadData;
            }
            else if (diagram.ActiveItem == _substrateNode)
            {
            }
            else if (diagram.ActiveItem == _photocellNode)
            {
            }
            
            bool isPrintheadHighlighted = false;

            if (printheadDataNew != null)
            {
                isPrintheadHighlighted = HighlightPrinthead(printheadDataNew);
            }
            
            if (!isPrintheadHighlighted)
            {
                bool activeElementChanged = diagram.ActiveItem is OrionElementNode && diagram.Selection.Items.Count == 1;   // selection mode is not writting mode
                NotifySelectionChangedEventHandler(sender, activeElementChanged);
            }
        }

        #region Drag & Drop

        private void diagramView_DragOver(object sender, DragEventArgs e)
        {
            // Dropped files are accepted as a copy when at least one has an extension from
            // GetSupportedDragDropFileExtensions(true, true).
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] extensions = Host.GetSupportedDragDropFileExtensions(true, true);
                List<string> imageFiles = Host.GetFilesListFromFileDropData(e.Data, true, extensions);
                if (imageFiles.Count > 0)
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            else
            {
                // A data-source column is accepted only when this is the editor's selected view
                // and some element under the pointer allows it. The first such element is
                // selected, and DragDrop later applies the column to the active element, so this
                // selection picks the target.
                DataSourceColumnInfo dscInfo = e.Data.GetData(typeof(DataSourceColumnInfo)) as DataSourceColumnInfo;
                if (dscInfo != null)
                {
                    MessageEditorForm msgEditor = this.ParentForm as MessageEditorForm;
                    if (msgEditor != null && msgEditor.SelectedViewIndex == _viewIndex)
                    {
                        ElementModel element = null;
                        List<ElementModel> elementListAll = GetElementUnderMouse(new Point(e.X, e.Y));

                        foreach (ElementModel candidate in elementListAll)
                        {
                            if (msgEditor.IsDataSourceColumnAllowedOnElement(dscInfo, candidate))
                            {
                                element = candidate;
                                break;
                            }
                        }

                        if (element != null)
                        {
                            SelectElement(element);
                            e.Effect = DragDropEffects.Copy | DragDropEffects.Scroll;
                            return;
                        }
                    }
                }
            }

            e.Effect = DragDropEffects.None; 
        }
        
        private void diagramView_DragDrop(object sender, DragEventArgs e)
        {
            // If any dropped file has the message extension, the message files are passed to the
            // host and the other files are ignored. Otherwise supported image files are placed at
            // the drop point on the printhead under it, which is highlighted first.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string extensionMessages = PrintNodeManager.StorageAgent.GetMessageExtensionName();
                List<string> fileList = Host.GetFilesListFromFileDropData(e.Data, true, extensionMessages);
                
                if (fileList.Count > 0)
                {
                    Host.NotifyMessageFilesDropped(this, fileList);
                    return;
                }
                else
                {
                    string[] extensions = Host.GetSupportedDragDropFileExtensions(false, true);
                    fileList = Host.GetFilesListFromFileDropData(e.Data, true, extensions);
                    if (fileList.Count > 0)
                    {
                        MessageModel.PrintheadData pd = GetPrintheadDataByScreenPosition(e.X, e.Y);

                        HighlightPrinthead(pd);

                        Point location = ScreenLocationToPrintheadJetLocation(SelectedPrintheadData, new Point(e.X, e.Y));
                        MessageEditorForm msgEditor = this.ParentForm as MessageEditorForm;
                        if (msgEditor != null && msgEditor.SelectedViewIndex == _viewIndex)
                        {
                            foreach (string f in fileList)
                            {
                                bool isImageValid = false;
                                FileInfo fileInfo = new FileInfo(f);
                                string imagePath;
                                // A PDF is rendered to a .jpg in the temp folder named after the
                                // file. If that fails, the file is skipped without an error
                                // message.
                                if (fileInfo.Extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    string fileNewFullPath = Host.GetTempFolder() + FileIOUtility.GetFileNameWithoutExtensionFromFullPath(fileInfo.Name) + ".jpg";
                                    imagePath = MessageEditorForm.GenerateImageFromPDFPage(this, f, fileNewFullPath, pd.Printhead);
                                    isImageValid = !String.IsNullOrEmpty(imagePath);
                                    if (!isImageValid)
                                    {
                                        continue;
                                    }

                                }
                                else
                                {
                                    imagePath = f;
                                    Image monoImage = null;
                                    try
                                    {
                                        // The image is loaded only to check it can be read, and
                                        // disposed at once. An exception with a message shows that
                                        // message and skips the file; one with an empty message
                                        // falls through to the invalid-image error below.
                                        using (monoImage = MonoBitmapDotMatrixHelper.LoadGraphicFile(imagePath))
                                        {
                                            isImageValid = (monoImage != null);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        if (!string.IsNullOrEmpty(ex.Message))
                                        {
                                            GeneralUtility.ShowError(msgEditor.ParentForm, ex.Message);
                                            continue;
                                        }
                                    }
                                }

                                if (isImageValid)
                                {
                                    GraphicElementModel graphic = msgEditor.CreateGraphicElement(location, imagePath);
                                    if (graphic != null)
                                    {
                                        // Graphics are laid out left to right. Example: a start at
                                        // (10, 5) and a first graphic 40 jets wide put the next
                                        // one at (50, 5).
                                        location.X += graphic.Bound.Width;
                                    }
                                }
                                else
                                {
                                    GeneralUtility.ShowError(msgEditor.ParentForm, ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_ERROR_INVALIDIMAGEFILE", imagePath));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A column drop goes to the active element, which DragOver selected, and only if
                // that element allows the column.
                DataSourceColumnInfo dscInfo = e.Data.GetData(typeof(DataSourceColumnInfo)) as DataSourceColumnInfo;
                if (dscInfo != null)
                {
                    MessageEditorForm msgEditor = this.ParentForm as MessageEditorForm;
                    if (msgEditor != null && msgEditor.SelectedViewIndex == _viewIndex)
                    {
                        ElementModel element = GetActiveElement();
                        if (msgEditor.IsDataSourceColumnAllowedOnElement(dscInfo, element))
                        {
                            msgEditor.SetElementDBField(dscInfo, element);
                        }
                    }
                }
            }
        }

        #endregion DragDrop

        #endregion
    }
}

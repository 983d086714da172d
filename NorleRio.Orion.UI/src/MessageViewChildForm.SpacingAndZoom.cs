/*
 * Rearranges the selected element nodes, drives zoom and scroll of the diagram view, and keeps the
 * printhead data list, printer event subscriptions, background layers and document bounds in step
 * with the model and host settings. Every arrange command collects the selected nodes and sorts
 * them by one edge. It opens one undo batch, converts each new document position with
 * DocumentLocationToPrintheadJetLocation and applies it through UpdateElementNodeJetLocation. Zoom
 * commands go through the ZoomFactor setter, SetZoomFactorWithFocus or diagramView.ZoomToRect.
 * InitializePrintheadDataList calls ResetPrintheadDataList first, so subscriptions and undo
 * monitoring are removed before they are added again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming.Export;
using MindFusion.Licensing;


using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using NorleRio.Orion.MessageConverter;
using Spire.Pdf;

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
        /// <summary>
        /// distribute vertically
        /// </summary>
        public void DistributeEvenVertically()
        {
            // Passing false to GetSelectedElementNodes here and in the other arrange commands
            // differs from the true used by ZoomTo's selection view. With fewer than two nodes
            // there is nothing to space, so no undo batch is opened.
            List<OrionElementNode> nodes = GetSelectedElementNodes(false);
            if (nodes.Count < 2) return;

            // The element list is only handed to the undo batch, so it can be built before the
            // nodes are sorted.
            List<ElementModel> elements = new List<ElementModel>();
            foreach (OrionElementNode node in nodes)
            {
                elements.Add(node.Element);
            }
            
            // Sums the node heights and finds the highest top and lowest bottom, so the free space
            // between the outer edges can be shared out.
            int number = nodes.Count;
            float totalHeight = 0;
            float top = nodes[0].Bounds.Top;
            float bottom = nodes[0].Bounds.Bottom;
            foreach (OrionElementNode node in nodes)
            {
                totalHeight += node.Bounds.Height;
                if (top > node.Bounds.Top) top = node.Bounds.Top;
                if (bottom < node.Bounds.Bottom) bottom = node.Bounds.Bottom;
            }
            // Gaps are equal: for heights 10, 20 and 10 spanning top 0 to bottom 100, space is
            // (100 - 0 - 40) / 2 = 30. If the nodes overlap more than they leave free, space is
            // negative.
            float space = (bottom - top - totalHeight) / (number - 1);

            // Sorting by top keeps the nodes in their current vertical order, so the loop can
            // place them one below the next.
            nodes.Sort(delegate(OrionElementNode node1, OrionElementNode node2)
            {
                return node1.Bounds.Top.CompareTo(node2.Bounds.Top);
            });

            // All moves are grouped into one undo entry that can be undone as a single step.
            ActionItem batchAction = _undoManager.BeginBatchRecord(ActionTypeEnum.ElementChange, elements, null, null);
            // Starting one gap above the top puts the first node exactly at top. For the example
            // the nodes land at Y 0, 40 and 90, so the last bottom stays at 100.
            float current = top - space;            
            for (int i = 0; i < nodes.Count; i++)
            {
                OrionElementNode node = nodes[i];                
                PointF newBoundLocation = node.Bounds.Location;
                newBoundLocation.Y = current + space;
                current = newBoundLocation.Y + node.Bounds.Height;

                // Positions are computed in document space but stored on the element as a
                // printhead jet location, so each point is converted with the node's own printhead
                // data.
                Point newJetLocation = DocumentLocationToPrintheadJetLocation(node.Element.PrintheadData, newBoundLocation);
                UpdateElementNodeJetLocation(node, newJetLocation);
            }
            // If none of the updates produced a child action, the batch is cancelled rather than
            // ending as an empty undo entry. The other arrange commands do the same.
            if (batchAction.ChildActions.Count > 0)
                _undoManager.EndBatchRecord();
            else
                _undoManager.CancelBatchRecord();
        }

        /// <summary>
        /// Auto Space Horizontally
        /// </summary>
        public void AutoSpaceHorizontally()
        {
            List<OrionElementNode> nodes = GetSelectedElementNodes(false);
            if (nodes.Count < 2) return;
            
            List<ElementModel> elements = new List<ElementModel>();
            foreach (OrionElementNode node in nodes)
            {
                elements.Add(node.Element);
            }

            // Nodes are packed left to right in their current order. The leftmost node is the
            // anchor and does not move.
            nodes.Sort(delegate(OrionElementNode node1, OrionElementNode node2)
            {
                return node1.Bounds.Left.CompareTo(node2.Bounds.Left);
            });

            ActionItem batchAction = _undoManager.BeginBatchRecord(ActionTypeEnum.ElementChange, elements, null, null);
            // Each following node's left edge is set to the previous node's right edge, with Y
            // unchanged. For lefts 0 (width 10), 30 (width 5) and 50 (width 20), the second moves
            // to 10 and the third to 15.
            float current = nodes[0].Bounds.Right;            
            for (int i = 1; i < nodes.Count; i++)
            {
                OrionElementNode node = nodes[i];
                PointF newBoundLocation = node.Bounds.Location;
                newBoundLocation.X = current;

                Point newJetLocation = DocumentLocationToPrintheadJetLocation(node.Element.PrintheadData, newBoundLocation);
                UpdateElementNodeJetLocation(node, newJetLocation);
                // Bounds are read after the update, so the next node is placed against this node's
                // new position rather than its old one.
                current = node.Bounds.Right;
            }
            if (batchAction.ChildActions.Count > 0)
                _undoManager.EndBatchRecord();
            else
                _undoManager.CancelBatchRecord();
        }

        /// <summary>
        /// Auto Space Vertically
        /// </summary>
        public void AutoSpaceVertically()
        {
            List<OrionElementNode> nodes = GetSelectedElementNodes(false);
            if (nodes.Count < 2) return;

            List<ElementModel> elements = new List<ElementModel>();
            foreach (OrionElementNode node in nodes)
            {
                elements.Add(node.Element);
            }

            // Same packing as AutoSpaceHorizontally, but along Y: the topmost node stays put and
            // each next node's top is set to the previous node's bottom.
            nodes.Sort(delegate(OrionElementNode node1, OrionElementNode node2)
            {
                return node1.Bounds.Top.CompareTo(node2.Bounds.Top);
            });

            ActionItem batchAction = _undoManager.BeginBatchRecord(ActionTypeEnum.ElementChange, elements, null, null);
            float current = nodes[0].Bounds.Bottom;            
            for (int i = 1; i < nodes.Count; i++)
            {
                OrionElementNode node = nodes[i];
                PointF newBoundLocation = node.Bounds.Location;
                newBoundLocation.Y = current;

                Point newJetLocation = DocumentLocationToPrintheadJetLocation(node.Element.PrintheadData, newBoundLocation);
                UpdateElementNodeJetLocation(node, newJetLocation);
                // Bounds are read after the update, so the running bottom follows the moved node.
                current = node.Bounds.Bottom;
            }
            if (batchAction.ChildActions.Count > 0)
                _undoManager.EndBatchRecord();
            else
                _undoManager.CancelBatchRecord();
        }
        
        /// <summary>
        /// Measures the inked area of the node's dot-matrix image and scales it back to element
        /// units. Returns an empty rectangle at the origin when the node has no image.
        /// </summary>
        private Rectangle GetElementImageTightContentRect(OrionElementNode elementNode)
        {
            Rectangle r = new Rectangle(0, 0, 0, 0);
            if (elementNode.Image != null)
            {
                int dotScale = elementNode.Element.PrintheadData.DotScale;
                Bitmap bitmap = elementNode.Image as Bitmap;
                Rectangle dotValue = MonoBitmapDotMatrixHelper.GetBitmapContentRect(bitmap);
                // Integer division truncates. A dot rectangle of (4, 6, 20, 10) with DotScale 2
                // becomes (2, 3, 10, 5).
                r = new Rectangle(dotValue.X / dotScale, dotValue.Y / dotScale, dotValue.Width / dotScale, dotValue.Height / dotScale);  //去除缩放因子的影响
            }
            return r;
        }
        /// <summary>
        /// 自动间距(垂直,使元素布局紧凑―无间距)
        /// </summary>
        public void AutoSpaceVerticallyTight()
        {
            List<OrionElementNode> nodes = GetSelectedElementNodes(false);
            if (nodes.Count < 2) return;

            List<ElementModel> elements = new List<ElementModel>();
            foreach (OrionElementNode node in nodes)
            {
                elements.Add(node.Element);
            }

            nodes.Sort(delegate(OrionElementNode node1, OrionElementNode node2)
            {
                return node1.Bounds.Top.CompareTo(node2.Bounds.Top);
            });

            Size substrateSize = nodes[0].Element.Bound.Size;
            Rectangle contentRectangle = GetElementImageTightContentRect(nodes[0]);
            // Blank rows under the inked content of the node above, in element units. For an image
            // 40 dots high, DotScale 2 and content bottom 17, this is 40 / 2 - 17 = 3. Without an
            // image it is 0.
            int blankBottom = nodes[0].Image != null ? nodes[0].Image.Height / nodes[0].Element.PrintheadData.DotScale - contentRectangle.Bottom : 0;
            ActionItem batchAction = _undoManager.BeginBatchRecord(ActionTypeEnum.ElementChange, elements, null, null);
            // Like AutoSpaceVertically, each node first goes to the previous node's bottom, and
            // the jet Y is then pulled up by the blank margins on both sides.
            float current = nodes[0].Bounds.Bottom;
            for (int i = 1; i < nodes.Count; i++)
            {
                OrionElementNode node = nodes[i];
                PointF newBoundLocation = node.Bounds.Location;
                newBoundLocation.Y = current;
                contentRectangle = GetElementImageTightContentRect(node);
                // In the example, a content top of 2 plus the 3 blank rows above lifts the jet Y
                // by 5.
                Point newJetLocation = DocumentLocationToPrintheadJetLocation(node.Element.PrintheadData, newBoundLocation);
                // Shifting up by the blank rows above the inked content and below the content of
                // the node above lets the visible contents, rather than the bounding boxes, meet.
                newJetLocation.Y = newJetLocation.Y - contentRectangle.Top - blankBottom;
                UpdateElementNodeJetLocation(node, newJetLocation);
                // Computed from this node's own content rectangle, so the next iteration trims the
                // blank rows under this node.
                blankBottom = node.Image != null ? node.Image.Height / node.Element.PrintheadData.DotScale - contentRectangle.Bottom : 0;
                current = node.Bounds.Bottom;
            }
            if (batchAction.ChildActions.Count > 0)
                _undoManager.EndBatchRecord();
            else
                _undoManager.CancelBatchRecord();
        }
        
        /// <summary>
        /// Both accessors discard the handler, so subscribing has no effect. Changes are reported
        /// to the parent editor through NotifyZoomFactorChanged instead.
        /// </summary>
        public event EventHandler ZoomFactorChanged
        {
            add {}
            remove {}
        }

        /// <summary>
        /// Forwards the notice only when this view is the parent editor's selected view, so a
        /// background view does not report its zoom.
        /// </summary>
        private void NotifyZoomFactorChanged(object sender)
        {
            MessageEditorForm editorForm = ParentForm as MessageEditorForm;
            if (editorForm != null && editorForm.SelectedViewIndex == _viewIndex)
            {
                editorForm.NotifyZoomFactorChanged(this);
            }
        }

        /// <summary>
        /// Zoom is a percentage. The setter ignores any value outside 10 to 500 instead of clamping
        /// it.
        /// </summary>
        public float ZoomFactor
        {
            get { return diagramView.ZoomFactor; }
            set
            {
                if (value >= 10 && value <= 500)
                {
                    // The substrate's top-left corner is used as the focus point, so the substrate
                    // origin stays at the same screen position while the scale changes.
                    Point startLocation = diagramView.DocToClient(_substrateNode.Bounds.Location);
                    SetZoomFactorWithFocus(value, startLocation);

                    // scroll back to the origin if no part of the substrate node remains visible
                    RectangleF boundsOfSubstrate = _substrateNode.Bounds;
                    // Turns the visible client area into document coordinates so it can be tested
                    // against the substrate bounds.
                    RectangleF boundsOfDiagramView = diagramView.ClientToDoc(diagramView.ClientRectangle);
                    if (!boundsOfSubstrate.IntersectsWith(boundsOfDiagramView))
                    {
                        diagramView.ScrollTo(0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Steps up to the next multiple of 10. From 123 the result is (int)(133 / 10) * 10 = 130,
        /// and from 120 it is 130.
        /// </summary>
        public void ZoomIn()
        {
            if (diagramView.ZoomFactor < 500)
            {
                ZoomFactor = ((int)((diagramView.ZoomFactor + 10) / 10)) * 10;
            }
        }

        /// <summary>
        /// Steps down to the previous multiple of 10. From 123 the result is (int)(113 / 10) * 10 =
        /// 110, and from 120 it is 110.
        /// </summary>
        public void ZoomOut()
        {
            if (diagramView.ZoomFactor > 10)
            {
                ZoomFactor = ((int)((diagramView.ZoomFactor - 10) / 10)) * 10;
            }
        }

        /// <summary>
        /// Zooms while keeping the document point under focusPoint, a client pixel, at that same
        /// pixel.
        /// </summary>
        private void SetZoomFactorWithFocus(float zoomFactor, Point focusPoint)
        {
            // The clamped value is used only to decide whether the zoom changes at all.
            float limitedZoomFactor = zoomFactor;
            if (limitedZoomFactor < 10) limitedZoomFactor = 10;
            if (limitedZoomFactor > 500) limitedZoomFactor = 500;

            if (limitedZoomFactor != diagramView.ZoomFactor)
            {
                limitedZoomFactor = (zoomFactor < 10) ? 10 : zoomFactor;
                // The document point under the focus pixel is read before and after the zoom, and
                // the view is scrolled by the difference. If (100, 50) was under the pixel and
                // (80, 40) is after zooming in, scrolling by (20, 10) brings (100, 50) back.
                PointF oldFocusPoint = diagramView.ClientToDoc(focusPoint);
                diagramView.ZoomFactor = limitedZoomFactor;
                PointF newFocusPoint = diagramView.ClientToDoc(focusPoint);

                // round the scroll position so that the content in the viewport does not drift
                // because of float precision when zooming in/out.
                float deltaX = oldFocusPoint.X - newFocusPoint.X;
                float deltaY = oldFocusPoint.Y - newFocusPoint.Y;
                if (deltaX != 0 || deltaY != 0)
                {
                    float newScrollX = (float)Math.Round(diagramView.ScrollX + deltaX, 0);
                    float newScrollY = (float)Math.Round(diagramView.ScrollY + deltaY, 0);
                    diagramView.ScrollTo(newScrollX, newScrollY);
                }
            }
        }

        /// <summary>
        /// Same 10-step rounding as ZoomIn, but focused on a given client point through
        /// SetZoomFactorWithFocus.
        /// </summary>
        private void ZoomInWithFocus(Point focusPoint)
        {
            if (diagramView.ZoomFactor < 500)
            {
                float zoomFactor = ((int)((diagramView.ZoomFactor + 10) / 10)) * 10;
                SetZoomFactorWithFocus(zoomFactor, focusPoint);
            }
        }

        /// <summary>
        /// From 15 the step gives 0, which SetZoomFactorWithFocus raises to 10.
        /// </summary>
        private void ZoomOutWithFocus(Point focusPoint)
        {
            if (diagramView.ZoomFactor > 10)
            {
                float zoomFactor = ((int)((diagramView.ZoomFactor - 10) / 10)) * 10;
                SetZoomFactorWithFocus(zoomFactor, focusPoint);
            }
        }
        
        /// <summary>
        /// Fixed scales go through the ZoomFactor setter. The view modes compute a document
        /// rectangle and fit it with ZoomToRect.
        /// </summary>
        public void ZoomTo(MessageViewZoomEnum view)
        {
            if (view == MessageViewZoomEnum.Scale50)
            {
                ZoomFactor = 50;
            }
            else if (view == MessageViewZoomEnum.Scale100)
            {
                ZoomFactor = 100;
            }
            else if (view == MessageViewZoomEnum.Scale200)
            {
                ZoomFactor = 200;
            }
            else if (view == MessageViewZoomEnum.SubstrateTopLeftScale100)
            {
                // Sets 100 percent and then scrolls so the substrate's top-left corner is at the
                // view's top-left.
                ZoomFactor = 100;
                diagramView.ScrollTo(_substrateNode.Bounds.Left, _substrateNode.Bounds.Top);
            }
            else
            {
                RectangleF boundsOfContentToZoom = RectangleF.Empty;

                if (view == MessageViewZoomEnum.MessageView)
                {
                    // Fits all element nodes. With no elements the union stays empty and the
                    // substrate is used instead.
                    foreach (DiagramNode node in diagram.Nodes)
                    {
                        if (node is OrionElementNode )
                        {
                            boundsOfContentToZoom = RectangleF.Union(boundsOfContentToZoom, node.Bounds);
                        }
                    }
                    if (boundsOfContentToZoom.IsEmpty)
                        boundsOfContentToZoom = _substrateNode.Bounds;
                }
                else if (view == MessageViewZoomEnum.SubstrateView)
                {
                    boundsOfContentToZoom = _substrateNode.Bounds;
                }
                else if (view == MessageViewZoomEnum.SelectionView)
                {
                    // The first selected node's bounds start the union, so the starting empty
                    // rectangle adds nothing.
                    List<OrionElementNode> elementNodes = GetSelectedElementNodes(true);
                    if (elementNodes.Count > 0)
                    {
                        foreach (OrionElementNode elementNode in elementNodes)
                        {
                            if (boundsOfContentToZoom.IsEmpty)
                                boundsOfContentToZoom = elementNode.Bounds;
                            else
                                boundsOfContentToZoom = RectangleF.Union(boundsOfContentToZoom, elementNode.Bounds);
                        }
                    }
                    else  // none element selected, zoom to the substrate
                    {
                        boundsOfContentToZoom = _substrateNode.Bounds;
                    }
                }
                else if (view == MessageViewZoomEnum.PrintheadView)
                {
                    // Printhead view always includes the substrate together with every printhead
                    // node.
                    boundsOfContentToZoom = _substrateNode.Bounds;
                    foreach ( OrionPrintheadNode printheadNode in _printheadNodes)
                    {
                        boundsOfContentToZoom = RectangleF.Union(boundsOfContentToZoom, printheadNode.Bounds);
                    }
                }
                else if (view == MessageViewZoomEnum.WholeLayoutView)
                {
                    // The whole layout covers the substrate, all printheads, the photocell and
                    // every element node.
                    List<DiagramNode> nodesToZoom = new List<DiagramNode>();
                    nodesToZoom.AddRange(_printheadNodes);
                    nodesToZoom.Add(_photocellNode);
                    foreach (DiagramNode tempNode in diagram.Nodes)
                    {
                        if( tempNode is OrionElementNode )    // ensure all elements are seen 
                            nodesToZoom.Add(tempNode);
                    }

                    boundsOfContentToZoom = _substrateNode.Bounds;
                    foreach (DiagramNode node in nodesToZoom)
                    {
                        boundsOfContentToZoom = RectangleF.Union(boundsOfContentToZoom, node.Bounds);
                    }

                }

                // inflate the bound with a little extra room
                if (view != MessageViewZoomEnum.MessageView)
                {
                    // Every mode except the message view gets a margin of a quarter of the
                    // photocell's width and height on each side.
                    boundsOfContentToZoom.Inflate(_photocellNode.Bounds.Width / 4, _photocellNode.Bounds.Height / 4);
                }

                diagramView.ZoomToRect(boundsOfContentToZoom);

                // When scroll bars appear after fitting, they cover part of the client area, so
                // the zoom is scaled down by the larger covered share. With width 1000, height 600
                // and 17-pixel bars, the factor is min(0.983, 0.9717) = 0.9717.
                if (diagramView.VScrollBar.Visible || diagramView.HScrollBar.Visible)
                {
                    // The zoom is set on the view directly, so this bypasses the setter's 10 to
                    // 500 range check.
                    diagramView.ZoomFactor *= Math.Min(1 - (float)diagramView.VScrollBar.Width / diagramView.Width, 1 - (float)diagramView.HScrollBar.Height / diagramView.Height);
                }
            }
        }

        /// <summary>
        /// Pass-through to the diagram view's scroll position in document coordinates.
        /// </summary>
        public float ScrollX
        {
            get { return diagramView.ScrollX; }
            set { diagramView.ScrollX = value; }
        }

        public float ScrollY
        {
            get { return diagramView.ScrollY; }
            set { diagramView.ScrollY = value; }
        }

        /// <summary>
        /// Undoes everything InitializePrintheadDataList set up: undo monitoring, model and printer
        /// event handlers, and the list itself.
        /// </summary>
        protected void ResetPrintheadDataList()
        {
            if (_undoManager != null)
            {
                // The undo history is cleared first because its entries belong to the printhead
                // data about to be dropped.
                _undoManager.Clear();
                foreach (MessageModel.PrintheadData printheadData in _printheadDataList)
                {
                    _undoManager.StopMonitorPrintheadData(printheadData);
                }
            }

            foreach (MessageModel.PrintheadData printheadData in _printheadDataList)
            {
                if (printheadData != null)
                {
                    // Removing a handler with a new delegate instance works because delegates
                    // compare equal by target and method.
                    printheadData.ElementChangeEventHandler -= new EventHandler<DataChangeEventArgs<ElementModel>>(MessageViewChildForm_ElementChangeEventHandler);
                    printheadData.ElementDataValidatingEventHandler -= new MessageModel.PrintheadData.ElementDataValidatingHandler(MessageViewChildForm_ElementDataValidatingEventHandler);
                    printheadData.PrintheadDataPropertiesChangeEventHandler -= new PropertiesChangedHandler(MessageViewChildForm_PrintheadDataPropertiesChangeEventHandler);
                    printheadData.Printhead.Printer.DocumentSavedEventHander -= new EventHandler(MessageViewChildForm_PrinterDocumentSavedEventHander);
                }
            }
            if (_printheadDataList.Count > 0)
            {
                // Only the first printhead's printer carries the reload handler, matching how
                // InitializePrintheadDataList adds it.
                _printheadDataList[0].Printhead.Printer.DocumentReloadedEventHandler -= new EventHandler(MessageViewChildForm_PrinterDocumentReloadedEventHandler);
            }
            // The printhead area limits are zeroed until UpdatePrintheadDataElementOffset computes
            // them again.
            _printheadDataList.Clear();
            _printheadAreaTop = 0;
            _printheadAreaBottom = 0;
        }

        /// <summary>
        /// The area top is always reset to 0. The bottom is whatever the message computes for the
        /// current substrate.
        /// </summary>
        protected void UpdatePrintheadDataElementOffset()
        {
            _printheadAreaTop = 0;
            _printheadAreaBottom = _message.UpdatePrintheadDataElementOffset(_substrate);
        }

        /// <summary>
        /// Builds one printhead data entry per substrate printhead, in the substrate's order, then
        /// subscribes to it and puts it under undo monitoring.
        /// </summary>
        protected void InitializePrintheadDataList()
        {
            // Resetting first prevents duplicate subscriptions and duplicate undo monitoring when
            // this is called again.
            ResetPrintheadDataList();
            for (int i = 0; i < _substrate.Printheads.Count; i++)
            {
                MessageModel.PrintheadData printheadData = this.GetPrintheadData(_substrate.Printheads[i]);
                _printheadDataList.Add(printheadData);
            }

            foreach (MessageModel.PrintheadData printheadData in _printheadDataList)
            {
                if (printheadData != null)
                {
                    printheadData.ElementChangeEventHandler += new EventHandler<DataChangeEventArgs<ElementModel>>(MessageViewChildForm_ElementChangeEventHandler);
                    printheadData.ElementDataValidatingEventHandler += new MessageModel.PrintheadData.ElementDataValidatingHandler(MessageViewChildForm_ElementDataValidatingEventHandler);
                    printheadData.PrintheadDataPropertiesChangeEventHandler += new PropertiesChangedHandler(MessageViewChildForm_PrintheadDataPropertiesChangeEventHandler);
                    // Remove-then-add leaves exactly one saved handler on a printer even when
                    // several printheads share that printer.
                    printheadData.Printhead.Printer.DocumentSavedEventHander -= new EventHandler(MessageViewChildForm_PrinterDocumentSavedEventHander);
                    printheadData.Printhead.Printer.DocumentSavedEventHander += new EventHandler(MessageViewChildForm_PrinterDocumentSavedEventHander);
                }
            }
            if (_printheadDataList.Count > 0)
            {
                // The reload handler is attached only through the first printhead's printer, the
                // same printer UpdatePrintheadSide checks.
                _printheadDataList[0].Printhead.Printer.DocumentReloadedEventHandler -= new EventHandler(MessageViewChildForm_PrinterDocumentReloadedEventHandler);
                _printheadDataList[0].Printhead.Printer.DocumentReloadedEventHandler += new EventHandler(MessageViewChildForm_PrinterDocumentReloadedEventHandler);
            }

            // Monitoring starts only after the list is complete and subscribed.
            foreach (MessageModel.PrintheadData printheadData in _printheadDataList)
            {
                _undoManager.MonitorPrintheadData(printheadData);
            }
        }

        /// <summary>
        /// Returns true only when the substrate's printhead side actually changed. This happens
        /// only if the host setting allows it and the substrate's first printhead belongs to the
        /// given printer, compared by reference.
        /// </summary>
        public bool UpdatePrintheadSide(PrinterModel printer)
        {
            if (Host.Settings.UpdateSubstratePrintheadSide)
            {
                PrintheadModel curPrinthead = _substrate.Printheads[0];

                if (curPrinthead.Printer == printer)
                {
                    PrintheadSideEnum newSide = PrintheadSideEnum.Left;
                    // Left is the default when printer is null. Otherwise the side comes from the
                    // printer configuration for the first printhead's index.
                    if (printer != null)
                        newSide = printer.Configuration.GetPrintheadSide(curPrinthead.Index);

                    if (_substrate.PrintheadSide != newSide)
                    {
                        // The new side is saved into the substrate configuration and pushed to the
                        // substrate node. The modified flag is set outside the undo history, so
                        // the change cannot be undone.
                        _substrate.PrintheadSide = newSide;
                        PropertyList substrateData = _substrate.SaveConfigurationData();
                        UpdateSubstrateNodeWithNewProperties(substrateData, null);
                        _message.SetNonUndoModifiedFlag(true);
                        return true;
                    }
                }             
            }
            return false;
        }

        /// <summary>
        /// The sender must be a PrinterModel. Any other sender is ignored.
        /// </summary>
        private void MessageViewChildForm_PrinterDocumentReloadedEventHandler(object sender, EventArgs e)
        {
            PrinterModel printer = sender as PrinterModel;

            if (printer != null)
            {
                UpdatePrintheadSide(printer);
            }
        }

        /// <summary>
        /// Refreshes the printheads that belong to the printer, matched by Id ignoring case, or
        /// every printhead when printer is null. Delay and element nodes are rebuilt only when the
        /// horizontal DPI changed or forceUpdate is set.
        /// </summary>
        private void UpdateSubstratePrinthead(PrinterModel printer, bool forceUpdate)
        {
            bool needSetModifyFlag = false;
            foreach (OrionPrintheadNode node in _printheadNodes)
            {
                if (printer == null || printer.Id.Equals(node.PrintheadData.Printhead.Printer.Id, StringComparison.OrdinalIgnoreCase))
                {
                    float orgDpiX = node.PrintheadData.DpiX;
                    node.PrintheadData.UpdatePrintheadDPI();
                    float newDpiX = node.PrintheadData.DpiX;
                    // A DPI change alters how element positions map to jets, so the print delay is
                    // re-read from the printer configuration and every element node on that
                    // printhead is updated.
                    if (newDpiX != orgDpiX || forceUpdate)
                    {
                        float delay = _message.GetPrintheadDelayFromPrinterConfiguration(node.PrintheadData.Printhead);
                        UpdatePrintheadPrintDelay(node, delay);
                        UpdateAllElementNodesInPrinthead(node.PrintheadData);
                        needSetModifyFlag = true;
                    }
                }
            }
            UpdateLanePrintheadInfo();
            // Passes false when no printhead needed an update.
            _message.SetNonUndoModifiedFlag(needSetModifyFlag);
        }

        /// <summary>
        /// After a printer document is saved, the side is checked and a forced refresh rebuilds
        /// delays and element nodes for that printer even if its DPI did not change.
        /// </summary>
        private void MessageViewChildForm_PrinterDocumentSavedEventHander(object sender, EventArgs e)
        {
            PrinterModel printer = sender as PrinterModel;

            if (printer != null)
            {
                UpdatePrintheadSide(printer);
                UpdateSubstratePrinthead(printer, true);
            }
        }

        /// <summary>
        /// Layers are created before any background object. Ruler, grid and measure unit are then
        /// applied from the host settings.
        /// </summary>
        protected void CreateBackgroundObjects()
        {
            CreateLayers();
            CreatePhotocell();
            CreateSubstrate();            
            CreatePrintheads();

            ToggleRuler(Host.Settings.ShowRuler);
            ToggleGrid(Host.Settings.ShowGrid);
            ToggleMeasureUnit(Host.Settings.MeasureUnit);
        }

        protected void CreateLayers()
        {
            // Layers are added only once, so repeated calls do not duplicate them. Their draw
            // order comes from the three ZINDEX constants.
            if (diagram.Layers.Count == 0)
            {
                Layer layer = new Layer();
                layer.Title = "BACKGROUND";
                layer.ZIndex = ZINDEX_LAYER_BACKGROUND;
                diagram.Layers.Add(layer);

                layer = new Layer();
                layer.Title = "ELEMENT";
                layer.ZIndex = ZINDEX_LAYER_ELEMENT;
                diagram.Layers.Add(layer);

                layer = new Layer();
                layer.Title = "PRINTHEAD";
                layer.ZIndex = ZINDEX_LAYER_PRINTHEAD;
                diagram.Layers.Add(layer);
            }
        }

        /// <summary>
        /// Sets the diagram's document area to cover the substrate, the photocell and, if shown,
        /// the printheads, plus a margin.
        /// </summary>
        protected void UpdateDiagramBound()
        {
            RectangleF bound = _substrateNode.Bounds;

            //extend the substrate object to be the same height of photocell, 
            //or bigger if the printheads object exceed bounds of photocell
            if (Host.Settings.ExtraDocumentBound)
            {
                // The extra area is three substrate widths wide, with the substrate in the middle
                // third, and four substrate heights tall.
                bound.Width = (int)(_substrateNode.Bounds.Width * 3);
                bound.X = bound.X - (int)(_substrateNode.Bounds.Width * 1);
                bound.Height = (int)(_substrateNode.Bounds.Height * 4);
                // The top starts at twice the photocell's top, but never lower than 1.5 substrate
                // heights above zero. With height 50 and photocell top -30, -60 is raised to -75.
                bound.Y = _photocellNode.Bounds.Top * 2;
                if (bound.Y > -_substrateNode.Bounds.Height * 1.5)
                    bound.Y = -_substrateNode.Bounds.Height * 1.5f;
            }

            List<DiagramNode> nodes = new List<DiagramNode>();
            if (Host.Settings.ShowPrinthead) nodes.AddRange(_printheadNodes);
            nodes.Add(_photocellNode);
            foreach (DiagramNode node in nodes)
            {
                bound = RectangleF.Union(bound, node.Bounds);
            }

            // With the printhead on the right, the left side gets one more photocell width of
            // room.
            if (IsPrintheadOnRight())
            {
                bound.X = bound.X - _photocellNode.Bounds.Width;
                bound.Width = bound.Width + _photocellNode.Bounds.Width;
            }

            //inflate photocell bounds a little
            bound.Inflate(_photocellNode.Bounds.Width / 2 + 0.5f, _photocellNode.Bounds.Height / 2 + 0.5f);
            // After a margin of half the photocell size plus 0.5 on each side, the float bounds
            // are rounded to whole units.
            diagram.Bounds = Rectangle.Round(bound);                      
        }

        /// <summary>
        /// Detaching first keeps each handler subscribed once even if this is called repeatedly,
        /// because removing an absent handler does nothing.
        /// </summary>
        protected void AttachEventHandlers()
        {
            DetachEventHandlers();
            Host.PrinterManagerInstance.DataChangeEventHandler += new EventHandler<DataChangeEventArgs<PrinterModel>>(PrinterManagerInstance_DataChangeEventHandler);
            Host.Settings.SettingChangedEventHandler += new PropertiesChangedHandler(HostSettings_SettingChangedEventHandler);
            Host.LanguageChangedEventHandler += new EventHandler(Host_LanguageChangedEventHandler);
            Host.PaintTheme.PaintThemeChanged += new EventHandler(Host_PaintThemeChanged);
        }

        /// <summary>
        /// A theme change redraws everything built from theme colours: the diagram styles,
        /// substrate, printheads, element nodes and the highlighted lane.
        /// </summary>
        void Host_PaintThemeChanged(object sender, EventArgs e)
        {
            SetupDiagramProperties_UpdatePaintTheme();
            this.CreateSubstrate();
            this.CreatePrintheads();
            this.UpdateAllElementNodes(false);
            UpdateHighlightLane();
            // A selected view gets a fully opaque ruler in the theme's lane highlight colour.
            // Other views get light grey.
            if (IsViewSelected())
                ruler.BackColor = Color.FromArgb(255, Host.PaintTheme.HighlightPrintheadLaneColor);
            else
                ruler.BackColor = Color.FromArgb(240, 240, 240);
            this.diagram.Invalidate(true); 
        }

        /// <summary>
        /// Mirrors AttachEventHandlers handler for handler, so every subscription made there is
        /// removed here.
        /// </summary>
        protected void DetachEventHandlers()
        {
            Host.PrinterManagerInstance.DataChangeEventHandler -= new EventHandler<DataChangeEventArgs<PrinterModel>>(PrinterManagerInstance_DataChangeEventHandler);
            Host.Settings.SettingChangedEventHandler -= new PropertiesChangedHandler(HostSettings_SettingChangedEventHandler);
            Host.LanguageChangedEventHandler -= new EventHandler(Host_LanguageChangedEventHandler);
            Host.PaintTheme.PaintThemeChanged -= new EventHandler(Host_PaintThemeChanged);
        }

        /// <summary>
        /// Copies handle brushes, grid size and colour, and scroll-bar step from the current theme
        /// and drawing style onto the diagram and view.
        /// </summary>
        protected void SetupDiagramProperties_UpdatePaintTheme()
        {
            diagram.BackBrush = MessageDrawingStyle.BackgroundBrush;
            diagram.DisabledHandlesStyle.HandleBrush = MessageDrawingStyle.DisabledHandlesBrush;
            diagram.SelectedItemHandlesStyle.HandleBrush = MessageDrawingStyle.SelectedItemHandlesBrush;
            diagram.ActiveItemHandlesStyle.HandleBrush = MessageDrawingStyle.ActiveItemHandlesBrush;
                        
            diagram.GridSizeX = Host.PaintTheme.GridSizeX; 
            diagram.GridSizeY = Host.PaintTheme.GridSizeY;
            diagram.GridColor = Host.PaintTheme.WorkspaceGridColor;

            diagramView.VScrollBar.SmallChange = Host.PaintTheme.ScrollStep;
            diagramView.HScrollBar.SmallChange = Host.PaintTheme.ScrollStep;
        }     
    }
}

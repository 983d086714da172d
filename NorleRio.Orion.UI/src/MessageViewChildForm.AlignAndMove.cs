/*
 * Applies property changes and position changes to the elements selected on the message design
 * surface, recording each operation as one undo batch so a single undo reverts it for the whole
 * selection. The property setters read the selected ElementModels, open a batch on _undoManager,
 * set one property on each element, and close the batch; redrawing is left to the caller. The two
 * Align methods work on diagram nodes, line every other unlocked node up against the first
 * selected node, and then end the batch or cancel it if nothing was recorded. The MoveElementsTo
 * methods group the selection by PrintheadData, take each group's bounding box in jet units, and
 * shift the whole group by one delta, so the layout inside a group is kept.
 * DistributeEvenHorizontally spaces nodes with equal gaps between the outermost left and right
 * edges.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Drawing;
using MindFusion.Diagramming;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using C1.Win.C1Ribbon;
using C1.Win.C1SuperTooltip;

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
        #region Message Operation
        //the caller should do the redraws
        public void AllowPrintheadSpanElements(bool printheadSpan)
        {
            // The selection is read once, and the same list is passed to the batch record, so the
            // undo snapshot covers exactly the elements changed below.
            List<ElementModel> elements = GetSelectedElements(true);

            ActionItem actionItem = null;
            // A batch is opened only for a non-empty selection, so an empty selection leaves the
            // undo history untouched.
            if (elements.Count > 0)
            {
                actionItem = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);
            }

            foreach (ElementModel elementModel in elements)
            {
                // Turning span on affects only elements whose AllowPrintheadSpan is true, while
                // turning it off clears it on every selected element. For example, with A allowed
                // and B not, passing true sets only A, and passing false clears both.
                if (elementModel.AllowPrintheadSpan || !printheadSpan)
                {
                    elementModel.PrintheadSpan = printheadSpan;
                }
            }

            // EndBatchRecord is called only when BeginBatchRecord returned an item, so each opened
            // batch is closed exactly once.
            if (elements.Count > 0 && actionItem != null)
            {
                _undoManager.EndBatchRecord();
            }
        }

        //the caller should do the redraws
        public void InverseElements(bool inverse)
        {
            // Uses the same begin, set, end batch pattern as AllowPrintheadSpanElements, but with
            // no per-element condition.
            List<ElementModel> elements = GetSelectedElements(true);

            ActionItem actionItem = null;
            if (elements.Count > 0)
            {
                actionItem = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);
            }

            foreach(ElementModel elementModel in elements)
            {
                // Every selected element gets the same value, including locked elements, because
                // no Locked check is made here.
                elementModel.Inverse = inverse;
            }

            if (elements.Count > 0 && actionItem != null)
            {
                _undoManager.EndBatchRecord();
            }
        }

        //the caller should do the redraws
        public void InverseBgElements(bool inverse)
        {
            List<ElementModel> elements = GetSelectedElements(true);

            ActionItem actionItem = null;
            if (elements.Count > 0)
            {
                actionItem = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);
            }

            foreach (ElementModel elementModel in elements)
            {
                // Sets InverseBg, which is separate from the Inverse flag set by InverseElements.
                elementModel.InverseBg = inverse;
            }

            if (elements.Count > 0 && actionItem != null)
            {
                _undoManager.EndBatchRecord();
            }
        }

        //the caller should do the redraws
        public void InvertElements(bool invert)
        {
            List<ElementModel> elements = GetSelectedElements(true);

            ActionItem actionItem = null;
            if (elements.Count > 0)
            {
                actionItem = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);
            }

            foreach (ElementModel elementModel in elements)
            {
                // Sets Invert, which is separate from both Inverse and InverseBg.
                elementModel.Invert = invert;
            }

            if (elements.Count > 0 && actionItem != null)
            {
                _undoManager.EndBatchRecord();
            }
        }

        //the caller should do the redraws
        public void TintElements(short tint)
        {
            List<ElementModel> elements = GetSelectedElements(true);

            ActionItem actionItem = null;
            if (elements.Count > 0)
            {
                actionItem = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);
            }

            foreach (ElementModel elementModel in elements)
            {
                // The tint value is assigned as given, and no range is checked in this method.
                elementModel.Tint = tint;
            }

            if (elements.Count > 0 && actionItem != null)
            {
                _undoManager.EndBatchRecord();
            }
        }

        //the caller should do the redraws
        public void LockElements(bool locked)
        {
            List<ElementModel> elements = GetSelectedElements(true);

            ActionItem actionItem = null;
            if (elements.Count > 0)
            {
                actionItem = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);
            }

            foreach (ElementModel elementModel in elements)
            {
                // This Locked flag is what the Align methods read to leave a node where it is.
                elementModel.Locked = locked;
            }

            if (elements.Count > 0 && actionItem != null)
            {
                _undoManager.EndBatchRecord();
            }
        }

        /// <param name="top">true for snapping top for bottom head, vice versa</param>
        public void SnapToPrinthead(bool top)
        {
            List<ElementModel> elements = GetSelectedElements(true);

            ActionItem actionItem = null;
            if (elements.Count > 0)
            {
                actionItem = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);
            }
            foreach (ElementModel elementModel in elements)
            {
                // Each element computes its own snap, so elements on different printheads snap
                // independently within the one undo batch.
                elementModel.SnapToPrinthead(top);
            }
            if (elements.Count > 0 && actionItem != null)
            {
                _undoManager.EndBatchRecord();
            }
        }

        /// <summary>
        /// Align horizontally to the first selected element
        /// </summary>
        public void AlignElementsHorizontally(HorizontalAlignment alignment)
        {
            // The first node in the returned list is the anchor: it never moves, and every other
            // unlocked node is lined up against its bounds.
            List<OrionElementNode> nodes = GetSelectedElementNodes(true);
            if (nodes.Count < 1) return;
            OrionElementNode firstNode = nodes[0];
            // The models are gathered only so the undo batch can record their state before the
            // moves.
            List<ElementModel> elements = new List<ElementModel>();
            foreach (OrionElementNode node in nodes)
            {
                elements.Add(node.Element);
            }
            // The batch is opened unconditionally here because the early return above guarantees
            // at least one node.
            ActionItem ac = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);

            if (alignment == HorizontalAlignment.Left)
            {
                // Left: each node's left edge is set to the anchor's left edge, and its top stays
                // where it is.
                float x1 = firstNode.Bounds.Left;
                foreach (OrionElementNode node in nodes)
                {
                    if (node != firstNode && !node.Element.Locked)
                    {
                        float x = x1;
                        float y = node.Bounds.Top;
                        node.Move(x, y);
                        // Writes the node's new diagram position back to its element, passing the
                        // node's own printhead data; the vertical variants pass null instead.
                        UpdateElementNodePosition(node, node.Element.PrintheadData);
                    }
                }
            }
            else if (alignment == HorizontalAlignment.Center)
            {
                // Center: this is the anchor's centre x. With an anchor Left of 10 and Width of 40
                // it is 30, and a node of width 20 is moved to x 20, so its centre also lands on
                // 30.
                float x1 = firstNode.Bounds.Left + firstNode.Bounds.Width / 2;
                foreach (OrionElementNode node in nodes)
                {
                    if (node != firstNode && !node.Element.Locked)
                    {
                        float x = x1 - node.Bounds.Width / 2;
                        float y = node.Bounds.Top;
                        node.Move(x, y);
                        UpdateElementNodePosition(node, node.Element.PrintheadData);
                    }
                }
            }
            else if (alignment == HorizontalAlignment.Right)
            {
                float x1 = firstNode.Bounds.Right;
                foreach (OrionElementNode node in nodes)
                {
                    if (node != firstNode && !node.Element.Locked)
                    {
                        // Right: the node's right edge meets the anchor's right edge. With an
                        // anchor Right of 100, a node of width 30 goes to x 70.
                        float x = x1 - node.Bounds.Width;
                        float y = node.Bounds.Top;
                        node.Move(x, y);
                        UpdateElementNodePosition(node, node.Element.PrintheadData);
                    }
                }
            }

            // When no child action was recorded, for example when the anchor is the only node or
            // all other nodes are locked, the batch is cancelled so no empty undo step is left.
            if (ac.ChildActions.Count > 0)
                _undoManager.EndBatchRecord();
            else
                _undoManager.CancelBatchRecord();
        }

        /// <summary>
        /// Align vertically to the first selected element
        /// </summary>
        public void AlignElementsVertically(ContentAlignment alignment)
        {
            List<OrionElementNode> nodes = GetSelectedElementNodes(true);
            if (nodes.Count < 1) return;
            // The anchor's PrintheadData also supplies the vertical limits for the Top and Bottom
            // cases, even for nodes that belong to another printhead.
            OrionElementNode firstNode = nodes[0];
            List<ElementModel> elements = new List<ElementModel>();
            foreach (OrionElementNode node in nodes)
            {
                elements.Add(node.Element);
            }
            ActionItem ac = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);

            if (alignment == ContentAlignment.TopLeft)
            {
                // Top: y starts at the anchor's top and is then clamped into the anchor
                // printhead's range from ElementOffsetY to ElementOffsetY2.
                float y1 = firstNode.Bounds.Top;
                foreach (OrionElementNode node in nodes)
                {
                    if (node != firstNode && !node.Element.Locked)
                    {
                        float x = node.Bounds.Left;
                        float y = y1;

                        // If the node's vertical midpoint would reach ElementOffsetY2, y is pulled
                        // back so the midpoint sits half a unit before it. With ElementOffsetY2
                        // 100, height 40 and y 90, 90+20 >= 100, so y becomes 100-20-0.5 = 79.5.
                        if (y + node.Bounds.Height / 2 >= firstNode.Element.PrintheadData.ElementOffsetY2)
                        {
                            y = firstNode.Element.PrintheadData.ElementOffsetY2 - node.Bounds.Height / 2 - 0.5f;
                        }
                        // This check runs second, so when both limits apply, y ends no smaller
                        // than ElementOffsetY.
                        if (y < firstNode.Element.PrintheadData.ElementOffsetY)
                        {
                            y = firstNode.Element.PrintheadData.ElementOffsetY;
                        }

                        node.Move(x, y);
                        UpdateElementNodePosition(node, null);
                    }
                }
            }
            else if (alignment == ContentAlignment.MiddleLeft)
            {
                // Middle: the centres are matched with no clamping to the printhead range, unlike
                // the Top and Bottom cases.
                float y1 = firstNode.Bounds.Top + firstNode.Bounds.Height / 2;
                foreach (OrionElementNode node in nodes)
                {
                    if (node != firstNode && !node.Element.Locked)
                    {
                        float x = node.Bounds.Left;
                        // With an anchor Top of 10 and Height of 40, y1 is 30, and a node of
                        // height 20 moves to y 20.
                        float y = y1 - node.Bounds.Height / 2;
                        node.Move(x, y);
                        UpdateElementNodePosition(node, null);
                    }
                }
            }
            else if (alignment == ContentAlignment.BottomLeft)
            {
                float y1 = firstNode.Bounds.Bottom;
                foreach (OrionElementNode node in nodes)
                {
                    if (node != firstNode && !node.Element.Locked)
                    {
                        float x = node.Bounds.Left;
                        // Bottom: the node's bottom edge meets the anchor's bottom edge, for
                        // example anchor Bottom 120 and node height 30 give y 90.
                        float y = y1 - node.Bounds.Height;

                        // Here the ElementOffsetY check runs first and the ElementOffsetY2 check
                        // second, the reverse of the Top case, so the ElementOffsetY2 clamp
                        // decides when both apply.
                        if (y < firstNode.Element.PrintheadData.ElementOffsetY)
                        {
                            y = firstNode.Element.PrintheadData.ElementOffsetY;
                        }

                        if (y + node.Bounds.Height / 2 >= firstNode.Element.PrintheadData.ElementOffsetY2)
                        {
                            y = firstNode.Element.PrintheadData.ElementOffsetY2 - node.Bounds.Height / 2 - 0.5f;
                        }

                        node.Move(x, y);
                        UpdateElementNodePosition(node, null);
                    }
                }
            }

            // As in the horizontal version, an operation that moved nothing is cancelled instead
            // of recorded.
            if (ac.ChildActions.Count > 0)
                _undoManager.EndBatchRecord();
            else
                _undoManager.CancelBatchRecord();
        }

        /// <summary>
        /// Group the elements by their printhead data
        /// </summary>
        private IDictionary<MessageModel.PrintheadData, IList<ElementModel>> GroupElementsIntoPrintheadData(IList<ElementModel> elements)
        {
            // Elements are grouped by whatever equality PrintheadData uses as a dictionary key,
            // and each list keeps the elements in selection order.
            Dictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = new Dictionary<MessageModel.PrintheadData, IList<ElementModel>>();
            IList<ElementModel> elementsInDictionary = null;
            foreach (ElementModel element in elements)
            {
                elementsInDictionary = null;
                // The first element seen for a printhead creates that printhead's list, and later
                // elements are appended to it.
                if (!printheadDataAndElements.TryGetValue(element.PrintheadData, out elementsInDictionary))
                {
                    elementsInDictionary = new List<ElementModel>();
                    printheadDataAndElements.Add(element.PrintheadData, elementsInDictionary);
                }

                elementsInDictionary.Add(element);
            }

            return printheadDataAndElements;
        }

        private Rectangle GetBoundsOfElements(IList<ElementModel> elements, bool skipNotToPrint)
        {
            // Holds each element's Bound in turn; min and max start at the int extremes so the
            // first counted element sets all four.
            Rectangle rect = Rectangle.Empty;
            // Returns the smallest rectangle enclosing the element bounds. For example,
            // (0,0,10,10) and (20,5,10,10) give (0,0,30,15).
            int minLeft = int.MaxValue, maxRight = int.MinValue, minTop = int.MaxValue, maxBottom = int.MinValue;
            foreach (ElementModel element in elements)
            {
                // With skipNotToPrint, invisible elements do not count toward the bounds.
                if (skipNotToPrint && !element.Visible)
                {
                    continue;
                }

                rect = element.Bound;
                if (minLeft > rect.Left)
                    minLeft = rect.Left;
                if (maxRight < rect.Right)
                    maxRight = rect.Right;
                if (minTop > rect.Top)
                    minTop = rect.Top;
                if (maxBottom < rect.Bottom)
                    maxBottom = rect.Bottom;
            }
            // If skipping left no element counted, the method runs again over all elements, so a
            // group that is entirely invisible still gets real bounds. This recursion happens at
            // most once because the second call passes false.
            if (skipNotToPrint && minLeft == int.MaxValue)
                return GetBoundsOfElements(elements, false);
            return new Rectangle(minLeft, minTop, maxRight - minLeft, maxBottom - minTop);
        }

        public void MoveElementsToLeftMost()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            // Grouping lets each printhead's elements be placed against that printhead's own jet
            // area, independently of the other groups.
            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                // One delta is applied to the whole group, so spacing inside the group is kept.
                // For example, a group Left of 35 gives an xDelta of -35, which moves the group's
                // left edge to 0.
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                int xDelta = -rect.Left;

                // Groups already in place are skipped, so no location setter is called for them.
                if (xDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        // Locations are replaced as new Points rather than edited in place, and no
                        // Locked check is made in the move methods.
                        element.Location = new Point(element.Location.X + xDelta, element.Location.Y);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void MoveElementsToRightMost()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                // The jet width comes from the first element, since every element in the group
                // shares this PrintheadData.
                int widthForJet = pair.Value[0].PrintheadData.GetSubstrateJetSize().Width;
                // Puts the group's right edge on the jet width. With a width of 500 and a group
                // Right of 420, xDelta is 80.
                int xDelta = widthForJet - rect.Right;

                if (xDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X + xDelta, element.Location.Y);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void MoveElementsToCenter()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                int widthForJet = pair.Value[0].PrintheadData.GetSubstrateJetSize().Width;
                // Centres the group in the jet width, truncating with integer division. With a
                // width of 500, Left of 50 and Width of 100, (500-100)/2 - 50 = 150, so the new
                // Left is 200.
                int xDelta = (widthForJet - rect.Width) / 2 - rect.Left;

                if (xDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X + xDelta, element.Location.Y);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void MoveElementsToLeftMostFlatBox()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                // The substrate's Width minus Width2 is converted to jet columns; this is the
                // first region, from 0 to widthOfHead.
                SizeF substrateHead = new SizeF((float)(_substrate.Width - _substrate.Width2), 0);
                int widthOfHead = pair.Value[0].PrintheadData.PhysicalSizeToPrintheadJetSize(substrateHead).Width;
                int xDelta = -rect.Left;

                // When the group's centre lies past widthOfHead, its left edge goes to widthOfHead
                // instead of 0. With widthOfHead 300, Left 320 and Width 40, the centre 340 > 300,
                // so xDelta = -(320-300) = -20.
                if (rect.Left + rect.Width / 2 > widthOfHead)
                {
                    xDelta = -(rect.Left - widthOfHead);
                }

                if (xDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X + xDelta, element.Location.Y);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void MoveElementsToCenterFlatBox()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                SizeF substrateHead = new SizeF((float)(_substrate.Width - _substrate.Width2), 0);
                int widthOfHead = pair.Value[0].PrintheadData.PhysicalSizeToPrintheadJetSize(substrateHead).Width;
                SizeF substrateHead2 = new SizeF((float)_substrate.Width2, 0);
                int widthOfHead2 = pair.Value[0].PrintheadData.PhysicalSizeToPrintheadJetSize(substrateHead2).Width;
                // First region: the group is centred between 0 and widthOfHead. With widthOfHead
                // 300, Left 10 and Width 100, xDelta = (300-100)/2 - 10 = 90.
                int xDelta = (widthOfHead - rect.Width) / 2 - rect.Left;

                // Second region: the group is centred in a span of widthOfHead2 columns starting
                // at widthOfHead. With widthOfHead 300, widthOfHead2 200, Left 350 and Width 40,
                // xDelta = (200-40)/2 - 50 = 30, so the new Left is 380 and the centre is 400.
                if (rect.Left + rect.Width / 2 > widthOfHead)
                {
                    xDelta = (widthOfHead2 - rect.Width) / 2 - (rect.Left - widthOfHead);
                }

                if (xDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X + xDelta, element.Location.Y);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void MoveElementsToRightMostFlatBox()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                SizeF substrateHead = new SizeF((float)(_substrate.Width - _substrate.Width2), 0);
                int widthOfHead = pair.Value[0].PrintheadData.PhysicalSizeToPrintheadJetSize(substrateHead).Width;
                // First region: the right edge goes to widthOfHead. With widthOfHead 300 and Right
                // 250, xDelta is 50.
                int xDelta = widthOfHead - rect.Right;

                // The region test uses the centre computed from the first region's width, and then
                // the target is switched to the full substrate width in jets.
                if (rect.Left + rect.Width / 2 > widthOfHead)
                {
                    substrateHead = new SizeF((float)_substrate.Width, 0);
                    widthOfHead = pair.Value[0].PrintheadData.PhysicalSizeToPrintheadJetSize(substrateHead).Width;
                    xDelta = widthOfHead - rect.Right;
                }

                if (xDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X + xDelta, element.Location.Y);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void MoveElementsToTopMost()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                // Moves the group's top edge to row 0. A group Top of 12 gives a yDelta of -12.
                int yDelta = -rect.Top;

                if (yDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X, element.Location.Y + yDelta);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }
        public void MoveElementsToBottomMost()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                int heightForJet = pair.Value[0].PrintheadData.GetSubstrateJetSize().Height;
                // Puts the group's bottom edge on the jet height. With a height of 256 and Bottom
                // of 200, yDelta is 56.
                int yDelta = heightForJet - rect.Bottom;

                if (yDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X, element.Location.Y + yDelta);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void MoveElementsToMiddleOfHead()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                int heightForJet = pair.Value[0].PrintheadData.GetSubstrateJetSize().Height;
                // Centres the group in the jet height. With a height of 256, Top of 10 and Height
                // of 100, (256-100)/2 - 10 = 68.
                int yDelta = (heightForJet - rect.Height) / 2 - rect.Top;

                if (yDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X, element.Location.Y + yDelta);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void MoveElementsToMiddleOfSubstrate()
        {
            List<ElementModel> selectedElements = GetSelectedElements(true);

            if (selectedElements.Count == 0)
                return;

            IDictionary<MessageModel.PrintheadData, IList<ElementModel>> printheadDataAndElements = GroupElementsIntoPrintheadData(selectedElements);

            _undoManager.BeginBatchRecord(ActionTypeEnum.Move, GetActiveElement(), null, null);

            foreach (KeyValuePair<MessageModel.PrintheadData, IList<ElementModel>> pair in printheadDataAndElements)
            {
                Rectangle rect = GetBoundsOfElements(pair.Value, true);
                int heightOfJet = pair.Value[0].PrintheadData.GetSubstrateJetSize().Height;
                // The substrate height is converted to jet rows so it can be compared with the
                // group's bounds.
                SizeF oHeight = new SizeF(0, (float)_substrate.Height);
                int heightOfSubstrate = pair.Value[0].PrintheadData.PhysicalSizeToPrintheadJetSize(oHeight).Height;
                float startPos = (float)_substrate.GetPrintheadStartPositionInInches(pair.Key.Printhead, _message);
                // The printhead's start position in inches times DpiY gives its offset on the
                // substrate in jet rows, rounded to the nearest row.
                int startPosJet = (int)Math.Round(startPos * pair.Key.DpiY);
                // Places the group's centre at the substrate centre, measured from the printhead's
                // start. With heightOfSubstrate 1000, Height 100, startPosJet 200 and Top 50,
                // yDelta = 450-250 = 200. The new Top is 250, which is 450 on the substrate, and
                // the centre is 500.
                int yDelta = (heightOfSubstrate - rect.Height) / 2 - (startPosJet + rect.Top);

                // The result is clamped to the printhead's rows. The top is checked first and
                // pinned to 0; otherwise a bottom past heightOfJet is pinned to it.
                if (rect.Top + yDelta < 0)
                {
                    yDelta = -rect.Top;
                }
                else if (rect.Bottom + yDelta > heightOfJet)
                {
                    yDelta = heightOfJet - rect.Bottom;
                }

                if (yDelta != 0)
                {
                    foreach (ElementModel element in pair.Value)
                    {
                        element.Location = new Point(element.Location.X, element.Location.Y + yDelta);
                    }
                }
            }

            _undoManager.EndBatchRecord();
        }

        public void DistributeEvenHorizontally()
        {
            List<OrionElementNode> nodes = GetSelectedElementNodes(false);

            // At least two nodes are needed, because the gap is divided by node_count - 1.
            if (nodes.Count < 2) return;

            List<ElementModel> elements = new List<ElementModel>();
            foreach (OrionElementNode node in nodes)
            {
                elements.Add(node.Element);
            }

            int node_count = nodes.Count;
            float total_width = 0f;
            // The span is taken from the smallest Left to the largest Right; the sums do not
            // depend on the order of the list.
            float left = nodes[0].Bounds.Left;
            float right = nodes[0].Bounds.Right;
            foreach (OrionElementNode node in nodes)
            {
                total_width += node.Bounds.Width;
                if (left > node.Bounds.Left) left = node.Bounds.Left;
                if (right < node.Bounds.Right) right = node.Bounds.Right;
            }

            // Free space divided by the number of gaps. A span from 0 to 200 with widths 30, 40
            // and 50 gives (200-120)/2 = 40. The gap is negative when the nodes overlap more than
            // they leave free.
            float avgGap = (right - left - total_width) / (node_count - 1);

            // The sort runs after the totals and before placement, so nodes keep their
            // left-to-right order as they are laid out.
            nodes.Sort((OrionElementNode node1, OrionElementNode node2) =>
            {
                return node1.Bounds.Left.CompareTo(node2.Bounds.Left);
            });

            ActionItem ac = _undoManager.BeginBatchRecord(ActionTypeEnum.Update, elements, null, null);

            // Starting one gap before left places the first node exactly at left on the first
            // pass.
            float x1 = left - avgGap;

            for (int i = 0; i < nodes.Count; i++)
            {
                OrionElementNode node = nodes[i];
                PointF location = node.Bounds.Location;
                location.X = x1 + avgGap;
                // The next node starts one gap after this node's right edge. In the example above
                // the Lefts are 0, 70 and 150.
                x1 = location.X + node.Bounds.Width;
                // The document position is converted into the node's own printhead jet coordinates
                // before it is applied.
                Point point = DocumentLocationToPrintheadJetLocation(node.Element.PrintheadData, location);
                UpdateElementNodeJetLocation(node, point);
            }

            // If nothing was recorded, the batch is cancelled so no empty undo step is left.
            if (ac.ChildActions.Count > 0)
                _undoManager.EndBatchRecord();
            else
                _undoManager.CancelBatchRecord();
        }
        #endregion
    }
}

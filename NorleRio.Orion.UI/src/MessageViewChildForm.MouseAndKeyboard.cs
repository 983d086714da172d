/*
 * Turns mouse, keyboard and ruler input on the message diagram into zooming, scrolling, selection
 * changes and element edits, and handles plugging the form into and out of a panel. The wheel
 * handler picks its action by the exact modifier held: Ctrl zooms, Shift scrolls sideways, Alt
 * cycles the active element among those under the pointer, and anything else scrolls vertically.
 * Key handling cycles or collapses the selection, pastes, selects all, and then aligns, resizes or
 * moves elements, with moves recorded as one undo batch. Zoom, size and scroll changes all go
 * through UpdatePrintheadLines, which stretches the printhead lines and lane row headers across
 * the visible area. PlugIn stores the message, undo manager and substrate that the rest of the
 * form works with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using MindFusion.Diagramming.Lanes;
using MindFusion.Diagramming.Tools;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using File = System.IO.File;
using Path = System.IO.Path;
using System.Drawing.Imaging;

namespace NorleRio.Orion.UI
{
    public partial class MessageViewChildForm : Form, IPluginPanelChild, IZoomView
    {
        /// <summary>
        /// Ignores wheel events outside the view's client area, so only the diagram under the
        /// pointer reacts.
        /// </summary>
        private void diagramView_MouseWheel(object sender, MouseEventArgs e)
        {
            Rectangle clientRectangle = diagramView.ClientRectangle;
            if (!clientRectangle.Contains(e.Location)) return;
            // docBound covers the whole client area, while visibleDocBound leaves out the scroll
            // bar strips, so clamping leaves room for the last part of the diagram that would
            // otherwise sit under a bar.
            RectangleF docBound = diagramView.ClientToDoc(clientRectangle);
            clientRectangle.Width -= SystemInformation.VerticalScrollBarWidth;
            clientRectangle.Height -= SystemInformation.HorizontalScrollBarHeight;
            RectangleF visibleDocBound = diagramView.ClientToDoc(clientRectangle);

            // ModifierKeys is compared with ==, so only a single modifier matches a branch; for
            // example Ctrl+Shift falls through to the plain vertical scroll.
            if (Control.ModifierKeys == Keys.Control)
            {
                Point location = e.Location;
                if (diagramView.ClientRectangle.Contains(location))
                {
                    // A positive delta zooms in and a negative delta zooms out, both centred on
                    // the pointer.
                    if (e.Delta > 0) ZoomInWithFocus(location);
                    else ZoomOutWithFocus(location);
                }
                else
                {
                    if (e.Delta > 0) ZoomIn();
                    else ZoomOut();
                }
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                // Scrolls sideways only when the diagram reaches past the visible area on at least
                // one side.
                if (diagram.Bounds.Left < docBound.Left || diagram.Bounds.Right > docBound.Right)
                {
                    // Delta is an int, so the integer division makes one 120-unit notch move 30
                    // document units; for example ScrollX 100 with Delta 120 gives 70, which is
                    // then clamped between the diagram's left edge and its right edge minus the
                    // visible width.
                    float scrollX = diagramView.ScrollX - e.Delta / 4;
                    if (scrollX < diagram.Bounds.Left) scrollX = diagram.Bounds.Left;
                    if (scrollX > diagram.Bounds.Right - visibleDocBound.Width) scrollX = diagram.Bounds.Right - visibleDocBound.Width;
                    // Rounded so the view only ever scrolls to whole document units.
                    scrollX = (float)Math.Round(scrollX, 0);
                    diagramView.ScrollX = scrollX;
                }
            }
            else if (Control.ModifierKeys == Keys.Alt)
            {
                // Passes the screen position because GetElementUnderMouse converts from screen
                // coordinates itself.
                List<ElementModel> elements = GetElementUnderMouse(MousePosition);
                if (elements.Count > 0)
                {
                    ElementModel activeElement = GetActiveElement();
                    ElementModel nextElement = activeElement;
                    // If the active element is not under the pointer, IndexOf returns -1, so wheel
                    // up selects the first element and wheel down gives -2, which wraps to the
                    // last; with three elements and the active one at 2, wheel up gives 3, which
                    // wraps to 0.
                    int index = elements.IndexOf(activeElement);
                    if (e.Delta > 0) index++;
                    else index--;
                    if (index > elements.Count - 1) index = 0;
                    else if (index < 0) index = elements.Count - 1;

                    nextElement = elements[index];
                    // Skips the call when the cycle lands on the element that is already active,
                    // as when only one element is under the pointer.
                    if (nextElement != activeElement)
                    {
                        SetActiveElement(nextElement);
                    }
                }
            }
            else
            {
                // Vertical scroll mirrors the Shift branch: 30 units per notch, clamped between
                // the top edge and the bottom edge minus the visible height, then rounded.
                if (diagram.Bounds.Top < docBound.Top || diagram.Bounds.Bottom > docBound.Bottom)
                {
                    float scrollY = diagramView.ScrollY - e.Delta / 4;
                    if (scrollY < diagram.Bounds.Top) scrollY = diagram.Bounds.Top;
                    if (scrollY > diagram.Bounds.Bottom - visibleDocBound.Height) scrollY = diagram.Bounds.Bottom - visibleDocBound.Height;
                    scrollY = (float)Math.Round(scrollY, 0);
                    diagramView.ScrollY = scrollY;
                }
            }

            // Uses the form's client rectangle. Scroll bars are only ever turned on here, for each
            // axis on which the diagram reaches past the visible area.
            RectangleF visibleBound = diagramView.ClientToDoc(ClientRectangle);
            RectangleF diagramBound = diagram.Bounds;
            if (!visibleBound.Contains(diagramBound))
            {
                if (!diagramView.HScrollBar.Visible && (visibleBound.Left > diagramBound.Left || visibleBound.Right < diagramBound.Right))
                {
                    diagramView.HScrollBar.Visible = true;
                }
                if (!diagramView.VScrollBar.Visible && (visibleBound.Top > diagramBound.Top || visibleBound.Bottom < diagramBound.Bottom))
                {
                    diagramView.VScrollBar.Visible = true;
                }
            }
        }

        /// <summary>
        /// Reports a null selection move while nothing is active or only the substrate is active.
        /// </summary>
        private void diagramView_MouseMove(object sender, MouseEventArgs e)
        {
            if (diagram.ActiveItem == null || diagram.ActiveItem == _substrateNode)
            {
                NotifyElementSelectionMovingByMouse(null);
            }
        }

        /// <summary>
        /// On entering the view, re-reports the current active item so listeners pick it up again.
        /// </summary>
        private void diagramView_MouseEnter(object sender, EventArgs e)
        {
            if (diagram.ActiveItem != null)
            {
                NotifyElementSelectionMovingByMouse(diagram.ActiveItem);
            }
        }

        /// <summary>
        /// Marks Tab without Ctrl as an input key, so KeyDown receives it instead of focus moving
        /// to the next control; Ctrl+Tab keeps its default behaviour.
        /// </summary>
        private void diagramView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && e.Control == false)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Picks how far Ctrl+A reaches. Each press widens the selection until it reaches every
        /// element node, and one more press with everything selected across several printheads
        /// drops back to the current printhead. For example, with 2 of the current printhead's 4
        /// elements selected, the first press selects those 4, the second press selects all nodes,
        /// and the third press selects the current printhead's 4 again. Holding Shift always
        /// selects every element node.
        /// </summary>
        private void SelectAllElementNodes(bool shiftPressed)
        {
            MessageModel.PrintheadData thePrintheadData = SelectedPrintheadData;

            List<MessageModel.PrintheadData> selectedPrintheadDatas = new List<MessageModel.PrintheadData>();
            // The current printhead is counted even if none of its elements are selected, so
            // selecting a node on another printhead already makes the count 2.
            selectedPrintheadDatas.Add(thePrintheadData);

            List<OrionElementNode> selectedElementNodes = new List<OrionElementNode>();
            foreach (DiagramItem item in diagram.Selection.Items)
            {
                OrionElementNode elementNode = item as OrionElementNode;
                if (elementNode != null)
                {
                    selectedElementNodes.Add(elementNode);
                    if (selectedPrintheadDatas.IndexOf(elementNode.Element.PrintheadData) < 0)
                    {
                        selectedPrintheadDatas.Add(elementNode.Element.PrintheadData);
                    }
                }
            }

            // One pass over the nodes fills all three candidate lists; the choice below compares
            // the number of selected nodes with their sizes.
            List<OrionElementNode> elementsInCurrentPrinthead = new List<OrionElementNode>();
            List<OrionElementNode> elementsInSelectedPrintheads = new List<OrionElementNode>();
            List<OrionElementNode> allElementNodes = new List<OrionElementNode>();
            foreach (DiagramNode node in diagram.Nodes)
            {
                OrionElementNode elementNode = node as OrionElementNode;
                if (elementNode != null)
                {
                    if (elementNode.Element.PrintheadData == thePrintheadData)
                    {
                        elementsInCurrentPrinthead.Add(elementNode);
                    }
                    if (selectedPrintheadDatas.IndexOf(elementNode.Element.PrintheadData) >= 0)
                    {
                        elementsInSelectedPrintheads.Add(elementNode);
                    }

                    allElementNodes.Add(elementNode);
                }
            }

            List<OrionElementNode> elementsToSelect = allElementNodes;
            if (shiftPressed == false)
            {
                if (selectedPrintheadDatas.Count == 1)
                {
                    if (selectedElementNodes.Count < elementsInCurrentPrinthead.Count)
                        elementsToSelect = elementsInCurrentPrinthead;
                }
                else
                {
                    if (selectedElementNodes.Count < elementsInSelectedPrintheads.Count)
                        elementsToSelect = elementsInSelectedPrintheads;
                    else if (selectedElementNodes.Count == allElementNodes.Count)
                        elementsToSelect = elementsInCurrentPrinthead;
                }
            }

            // The active node is taken out and appended, so it always ends up in the new
            // selection, at the end, even if the chosen set did not hold it.
            OrionElementNode activeElementNode = diagram.ActiveItem as OrionElementNode;
            if (activeElementNode != null)
            {
                elementsToSelect.Remove(activeElementNode);
                elementsToSelect.Add(activeElementNode);
            }

            ResetSelection(elementsToSelect);
        }

        private void diagramView_KeyDown(object sender, KeyEventArgs e)
        {
            // With several items selected and an element active, Tab rotates the order of the
            // selected elements: [A,B,C] becomes [C,A,B], and with Shift it becomes [B,C,A].
            if (e.KeyCode == Keys.Tab)
            {
                if (diagram.Selection.Items.Count > 1)
                {
                    if (diagram.ActiveItem is OrionElementNode)
                    {
                        List<ElementModel> elements = GetSelectedElements(true);
                        if (e.Shift)
                        {
                            ElementModel element = elements[0];
                            elements.RemoveAt(0);
                            elements.Add(element);
                        }
                        else
                        {
                            ElementModel element = elements[elements.Count - 1];
                            elements.RemoveAt(elements.Count - 1);
                            elements.Insert(0, element);
                        }
                        SelectElements(elements);
                    }
                }
                else
                {
                    // With one item or none selected, Tab steps the active element through
                    // GetElementNodes order, wrapping at both ends. With no active element it
                    // starts at index 0. If the active element isn't found, the loop ends at Count
                    // and wraps to 0. Shift+Tab from index 0 gives -1, which wraps to the last
                    // node.
                    List<OrionElementNode> elementNodes = GetElementNodes();
                    if (elementNodes.Count > 0)
                    {
                        ElementModel activeElement = GetActiveElement();

                        int index = 0;
                        if (activeElement != null)
                        {
                            index = 0;
                            for (; index < elementNodes.Count; index++)
                            {
                                if (activeElement == elementNodes[index].Element)
                                {
                                    if (e.Shift) index--;
                                    else index++;
                                    break;
                                }
                            }
                        }

                        if (index >= elementNodes.Count) index = 0;
                        if (index < 0) index = elementNodes.Count - 1;

                        SelectElementNode(elementNodes[index]);
                    }
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape with several selected nodes collapses the selection to the active item,
                // and with one selected node clears the selection. The active item is captured
                // before Clear so it can be reselected.
                List<OrionElementNode> nodes = GetSelectedElementNodes(true);
                if (nodes.Count > 0)
                {
                    DiagramItem activeItem = diagram.ActiveItem;
                    diagram.Selection.Clear();
                    if (nodes.Count > 1) activeItem.Selected = true;
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Return collapses a multiple selection to the active item only; a single
                // selection is left as it is.
                List<OrionElementNode> nodes = GetSelectedElementNodes(true);
                if (nodes.Count > 1)
                {
                    DiagramItem activeItem = diagram.ActiveItem;
                    diagram.Selection.Clear();
                    activeItem.Selected = true;
                }
            }
            else if (e.KeyCode == Keys.V && e.Shift && e.Control)
            {
                // Ctrl+Shift+V pastes through the parent editor form, with the form's
                // undefined-location constant and the host's paste scale mode.
                MessageEditorForm form = this.ParentForm as MessageEditorForm;
                form.Paste(MessageEditorForm._UNDEFINED_LOCATION, Model.Host.Settings.PasteScaleMode, false);
            }
            else if (e.KeyCode == Keys.A && e.Control)
            {
                // Ctrl+A; Shift widens the selection straight to every element node.
                SelectAllElementNodes(e.Shift);
                NotifySelectionChangedEventHandler(this, true);
            }

            // The resize, align and move handling below needs an active item that is not the
            // substrate.
            if (diagram.ActiveItem == null || diagram.ActiveItem == _substrateNode) return;
            OrionElementNode activeElementNode = diagram.ActiveItem as OrionElementNode;

            //  Arrow Key Processing  ------------------------------
            if (e.Control && activeElementNode != null)
            {
                // With Ctrl held, Home and End send the elements to the leftmost or rightmost
                // position.
                if (e.KeyCode == Keys.Home)
                {
                    e.Handled = true;
                    MoveElementsToLeftMost();
                }
                else if (e.KeyCode == Keys.End)
                {
                    e.Handled = true;
                    MoveElementsToRightMost();
                }
                else
                {
                    ElementModel element = activeElementNode.Element;
                    // With several items selected, Ctrl+Left and Ctrl+Right align the elements
                    // horizontally, and Ctrl+Up and Ctrl+Down align them to the top or bottom.
                    if (diagram.Selection.Items.Count > 1)
                    {
                        e.Handled = true;
                        if (e.KeyCode == Keys.Left) AlignElementsHorizontally(HorizontalAlignment.Left);
                        else if (e.KeyCode == Keys.Right) AlignElementsHorizontally(HorizontalAlignment.Right);
                        else if (e.KeyCode == Keys.Up) AlignElementsVertically(ContentAlignment.TopLeft);
                        else if (e.KeyCode == Keys.Down) AlignElementsVertically(ContentAlignment.BottomLeft);
                    }
                    else if (diagram.Selection.Items.Count == 1)
                    {
                        // With one item selected, Ctrl+arrows resize a graphic by one unit: Left
                        // and Up shrink it, Right and Down grow it. At 90 or 270 degrees the width
                        // and height are swapped so the keys act on the size as it appears, then
                        // swapped back. For example, 40x20 rotated 90 becomes 20x40, Right makes
                        // it 21x40, and it is stored as 40x21.
                        GraphicElementModel graphicElement = element as GraphicElementModel;
                        if (graphicElement != null)
                        {
                            e.Handled = true;
                            Size originalSize = graphicElement.GraphicSize;
                            Size newSize = originalSize;
                            if (graphicElement.Rotation == 90 || graphicElement.Rotation == 270)
                            {
                                newSize.Width = originalSize.Height;
                                newSize.Height = originalSize.Width;
                            }

                            // Shrinking stops at the element's minimum resize size. Growing stops
                            // once the bound's right or bottom edge plus one would pass the width
                            // or height of the substrate's jet bound.
                            SizeF minSize = graphicElement.GetResizingMinSize(Size.Empty);
                            RectangleF bound = graphicElement.Bound;
                            Size maxSize = graphicElement.PrintheadData.GetSubstrateJetBound().Size;

                            if (e.KeyCode == Keys.Left)
                            {
                                if (newSize.Width - 1 >= minSize.Width) newSize.Width -= 1;
                            }
                            else if (e.KeyCode == Keys.Right)
                            {
                                if (bound.Right + 1 <= maxSize.Width) newSize.Width += 1;
                            }
                            else if (e.KeyCode == Keys.Up)
                            {
                                if (newSize.Height - 1 >= minSize.Height) newSize.Height -= 1;
                            }
                            else if (e.KeyCode == Keys.Down)
                            {
                                if (bound.Bottom + 1 <= maxSize.Height) newSize.Height += 1;
                            }

                            Size realNewSize = newSize;
                            if (graphicElement.Rotation == 90 || graphicElement.Rotation == 270)
                            {
                                realNewSize.Width = newSize.Height;
                                realNewSize.Height = newSize.Width;
                            }

                            // Writes back and notifies only when the size really changed, so a
                            // blocked key press raises no notification.
                            if (realNewSize != graphicElement.GraphicSize)
                            {
                                graphicElement.GraphicSize = realNewSize;
                                NotifySelectionChangedEventHandler(this, true);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without Ctrl, arrow keys move the selection 16 units at a time, or 1 unit with
                // Shift.
                int moveValue = 16;
                if (e.Shift) moveValue = 1;

                if (diagram.ActiveItem is OrionElementNode)
                {
                    if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up ||
                        e.KeyCode == Keys.Down || e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
                    {
                        // Marked handled for every movement key, even when there are no selected
                        // elements to move.
                        e.Handled = true;
                        List<ElementModel> elements = GetSelectedElements(false);
                        if (elements.Count > 0)
                        {
                            // All moves go into one undo batch. If the batch recorded no child
                            // actions, it is cancelled instead of ended, so no empty undo entry is
                            // left.
                            ActionItem action = _undoManager.BeginBatchRecord(ActionTypeEnum.Reposition, elements);
                            foreach (ElementModel element in elements)
                            {
                                Point location = element.Location;
                                if (e.KeyCode == Keys.Left)
                                {
                                    location.X -= moveValue;
                                }
                                else if (e.KeyCode == Keys.Right)
                                {
                                    location.X += moveValue;
                                }
                                else if (e.KeyCode == Keys.Up)
                                {
                                    location.Y -= moveValue;
                                }
                                else if (e.KeyCode == Keys.Down)
                                {
                                    location.Y += moveValue;
                                }
                                else if (e.KeyCode == Keys.Home)
                                {
                                    // Home sets X to 0 and End sets it to a fixed large value,
                                    // leaving Y unchanged.
                                    location.X = 0;
                                }
                                else if (e.KeyCode == Keys.End)
                                {
                                    location.X = 16777215;
                                }
                                // Point is a value type, so the changed copy must be assigned back
                                // to take effect.
                                element.Location = location;
                            }
                            if (action.ChildActions.Count > 0)
                                _undoManager.EndBatchRecord();
                            else
                                _undoManager.CancelBatchRecord();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls so that the active element node comes into view, and does nothing if it is
        /// already fully visible. Horizontal scrolling happens when the item starts left of the
        /// view or reaches more than a third of its own width past the right edge. A margin of
        /// max(25, width/10) is kept; for example, an item 300 wide at X 50 with the view's left
        /// edge at 100 gives a scroll X of 20. An item wider than the view is aligned to its left
        /// edge.
        /// </summary>
        private void EnsureActiveItemVisible()
        {
            DiagramItem item = diagram.ActiveItem;

            if (item == null || !(item is OrionElementNode)) return;

            RectangleF bound = item.GetBounds();
            RectangleF docBound = diagramView.ClientToDoc(diagramView.ClientRectangle);
            // Check horizontally
            float newScrollX = diagramView.ScrollX;
            float newScrollY = diagramView.ScrollY;

            RectangleF intersection = RectangleF.Intersect(bound, docBound);
            if (!docBound.Contains(bound))
            {
                // Scroll left if none of the item is visible
                // Scroll right if only small part of item is visible, the click location will be the pivot
                // This is to support snapping to nearby printhead
                if (bound.Left < docBound.Left || bound.Right > docBound.Right + bound.Width / 3)
                {
                    if (docBound.Width > bound.Width)
                    {
                        if (bound.Left < docBound.Left)
                            newScrollX = bound.Left - (float)Math.Max(25, bound.Width / 10);
                        else
                            newScrollX = bound.Right + (float)Math.Max(25, bound.Width / 10) - docBound.Width;
                    }
                    else newScrollX = bound.Left;
                }

                // Both axes are clamped to the diagram's bounds after the new position is worked
                // out.
                if (newScrollX > diagram.Bounds.Right) newScrollX = diagram.Bounds.Right;
                if (newScrollX < diagram.Bounds.Left) newScrollX = diagram.Bounds.Left;

                // Scroll up if none of the item is visible
                // Scroll down if only small part of item is visible, the click location will be the pivot
                // This is to support snapping to nearby printhead
                if (bound.Top < docBound.Top || bound.Bottom > docBound.Bottom)
                {
                    if (docBound.Height > bound.Height)
                    {
                        if (bound.Top < docBound.Top)
                            newScrollY = bound.Top - (float)Math.Max(10, bound.Height / 10);
                        else
                            newScrollY = bound.Bottom + (float)Math.Max(10, bound.Height / 10) - docBound.Height;
                    }
                    else newScrollY = bound.Top;
                }

                if (newScrollY > diagram.Bounds.Bottom) newScrollY = diagram.Bounds.Bottom;
                if (newScrollY < diagram.Bounds.Top) newScrollY = diagram.Bounds.Top;
            }

            // Positions are rounded to whole units, and ScrollTo is only called when one of them
            // changes.
            newScrollX = (float)Math.Round(newScrollX, 0);
            newScrollY = (float)Math.Round(newScrollY, 0);

            if (newScrollX != diagramView.ScrollX || newScrollY != diagramView.ScrollY)
            {
                diagramView.ScrollTo(newScrollX, newScrollY);
            }
        }

        /// <summary>
        /// Treats every link as a printhead line and moves its first and last control points so it
        /// spans the visible area plus 10 units on each side, while always covering the substrate
        /// node plus 10. For example, a visible range of 200..900 with the substrate at 0..1500
        /// gives a line from -10 to 1510. Row headers are sized to the same span minus 2.
        /// </summary>
        private void UpdatePrintheadLines()
        {
            if (_substrateNode == null) return;
            RectangleF visibleBound = diagramView.ClientToDoc(ClientRectangle);

            float printheadLineLeft = visibleBound.Left - 10;
            float printheadLineRight = visibleBound.Right + 10;
            // Keeps the line at least 10 units long if the visible bound comes out inverted.
            if (printheadLineLeft > printheadLineRight) printheadLineRight = printheadLineLeft + 10;

            if (printheadLineRight < _substrateNode.Bounds.Right)
                printheadLineRight = _substrateNode.Bounds.Right + 10;
            if (printheadLineLeft > _substrateNode.Bounds.Left)
                printheadLineLeft = _substrateNode.Bounds.Left - 10;

            for (int i = 0; i < diagram.Links.Count; i++)
            {
                DiagramLink link = diagram.Links[i];
                PointF point = link.ControlPoints[0];
                point.X = printheadLineLeft;
                link.ControlPoints.SetAt(0, point);
                point = link.ControlPoints[link.ControlPoints.Count - 1];
                point.X = printheadLineRight;
                link.ControlPoints.SetAt(link.ControlPoints.Count - 1, point);
            }

            Grid grid = diagram.LaneGrid;
            foreach (Header header in grid.RowHeaders)
            {
                header.Width = printheadLineRight - printheadLineLeft - 2;
            }
        }

        private void diagramView_ZoomFactorChanged(object sender, EventArgs e)
        {
            // The lines are redrawn before listeners hear about the new zoom factor.
            UpdatePrintheadLines();
            NotifyZoomFactorChanged(this);
        }

        /// <summary>
        /// Resizing changes the visible area, so the line span is worked out again.
        /// </summary>
        private void diagramView_SizeChanged(object sender, EventArgs e)
        {
            UpdatePrintheadLines();
        }

        /// <summary>
        /// Scrolling moves the visible area, so the lines follow it.
        /// </summary>
        private void diagramView_ScrollChanged(object sender, EventArgs e)
        {
            UpdatePrintheadLines();
        }

		private void ruler_MouseHover(object sender, EventArgs e)
		{
			// Inches is the default key; Centimeters and Millimeters pick their own keys, and any
			// other unit keeps the inches text.
			string unitString = "MEASUREUNIT_INCHES";
			switch (Model.Host.Settings.MeasureUnit)
			{
				case MeasureUnitEnum.Centimeters:
					unitString = "MEASUREUNIT_CM";
					break;
				case MeasureUnitEnum.Millimeters:
					unitString = "MEASUREUNIT_MM";
					break;
			}

			string text = String.Format(ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_RULER_TOOLTIP"), ThisUtils.GetResourceString(unitString));

			PointF location = diagramView.ClientToDoc(diagramView.PointToClient(Control.MousePosition));
			// The tooltip is placed 16 pixels right of the pointer in ruler coordinates and shown
			// for 1500 milliseconds.
			Point pt = ruler.PointToClient(Control.MousePosition);
			pt.X += 16;
			_rulerTooltip.Show(text, ruler, pt, 1500);
		}

		/// <summary>
		/// Each double click moves the host setting one step through inches, millimetres,
		/// centimetres and back to inches. Any unit other than inches or millimetres goes to
		/// inches.
		/// </summary>
		private void ruler_DoubleClick(object sender, EventArgs e)
		{
			if (ruler.Unit == InchMeasureUnit)
			{
				Model.Host.Settings.MeasureUnit = MeasureUnitEnum.Millimeters;
			}
			else if (ruler.Unit == MillimeterMeasureUnit)
			{
				Model.Host.Settings.MeasureUnit = MeasureUnitEnum.Centimeters;
			}
			else
			{
				Model.Host.Settings.MeasureUnit = MeasureUnitEnum.Inches;
			}
		}

        /// <summary>
        /// Unless selection events are suspended, activating an element node that isn't the first
        /// selected item moves the active item back to that first item.
        /// </summary>
        private void diagram_NodeActivated(object sender, NodeEventArgs e)
        {
            if (!_suspendSelectionChangedEventHandler)
            {
                OrionElementNode node = e.Node as OrionElementNode;
                if (node != null)
                {
                    if (e.Node != diagram.Selection.Items[0]) diagram.ActiveItem = diagram.Selection.Items[0];
                }
            }
        }

        /// <summary>
        /// An element node starts editing only while the parent editor shows this view.
        /// Double-clicking the substrate opens the offset dialog for a copy-of-head printhead, and
        /// the substrate properties otherwise.
        /// </summary>
        private void diagram_NodeDoubleClicked(object sender, NodeEventArgs e)
        {
            if (e.Node is OrionElementNode)
            {
                OrionElementNode node = e.Node as OrionElementNode;
                MessageEditorForm form = this.ParentForm as MessageEditorForm;

                if (form != null && form.SelectedViewIndex == _viewIndex)
                {
                    form.NotifyDocumentItemBeginEdit(node.Element, false);
                }
            }
            else if (e.Node == _substrateNode)
            {
                MessageModel.PrintheadData printheadData = SelectedPrintheadData;

                if (printheadData.IsCopyOfHead)
                {
                    SetCopyOffset(printheadData);
                }
                else
                {
                    substratePropertiesToolStripMenuItem_Click(sender, null);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the printhead is a copy of head. The dialog is disposed on exit, and
        /// its result is applied only when EditDataUI returns true; GetData gives an array whose
        /// items 0 and 1 are cast to the float offset and the bool setting.
        /// </summary>
        public void SetCopyOffset(MessageModel.PrintheadData printheadData)
        {
            if (printheadData.IsCopyOfHead)
            {
                using (MessageCopyOfHeadOffsetForm form = new MessageCopyOfHeadOffsetForm())
                {
                    form.SetData(printheadData);
                    if (form.EditDataUI(this, Model.Host.Settings.MeasureUnit))
                    {
                        object[] settings = form.GetData() as object[];
                        printheadData.SetCopyOfHeadSetting((float)settings[0], (bool)settings[1]);
                    }
                }
            }
        }

        #region IPluginPanelChild members

        /// <summary>
        /// args[0] must be the message and args[1] the undo manager; the substrate is taken by this
        /// view's index. Layout is suspended while handlers are attached and the diagram is set up.
        /// </summary>
        public void PlugIn(Control.ControlCollection controls, params object[] args)
        {
            _message = args[0] as MessageModel;
            _undoManager = args[1] as UndoManager;
            _substrate = _message.Substrates[_viewIndex];

            SuspendLayout();
            AttachEventHandlers();
            SetupDiagramProperties();

            ThisUtils.DisplayPanelChildIn(this, controls);
            ResumeLayout();
        }

        /// <summary>
        /// Removes the form from its parent, then closes and disposes it, so it can't be plugged in
        /// again.
        /// </summary>
        public void UnPlugIn()
        {
            if (Parent != null) Parent.Controls.Remove(this);
            Close(); Dispose();
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Returns the same instance when the image is null or either side is 32 or less. Otherwise
        /// it builds a new thumbnail no wider than maxWidth with the aspect ratio kept; for
        /// example, 400x100 with maxWidth 200 gives 200x50, with the height never below 1.
        /// </summary>
        private static Image GetThumbnailImage(Image image, int maxWidth)
        {
            if (image == null || image.Size.Width <= 32 || image.Size.Height <= 32)
                return image;

            int thumbWidth = image.Size.Width > maxWidth ? maxWidth : image.Size.Width;
            int thumbHeight = image.Size.Height * thumbWidth / image.Size.Width;
            if (thumbHeight < 1) thumbHeight = 1;
            return image.GetThumbnailImage(thumbWidth, thumbHeight, null, IntPtr.Zero);
        }

        private List<ElementModel> GetElementUnderMouse(Point mouseScreenPosition)
            {
            // Builds a 5x5 client square around the pointer (offset by -2 on each axis) so nodes
            // just beside the pointer still count, converts it to document units, and collects the
            // element of each intersecting node in diagram node order.
            Point clientPoint = diagramView.PointToClient(mouseScreenPosition);
            clientPoint.Offset(-2, -2);
            Rectangle clientRectange = new Rectangle(clientPoint, new Size(5, 5));
            RectangleF docRectangle = diagramView.ClientToDoc(clientRectange);
            List<ElementModel> elements = new List<ElementModel>();
            foreach (DiagramNode node in diagram.Nodes)
            {
                if (node is OrionElementNode)
                {
                    if (node.Bounds.IntersectsWith(docRectangle))
                    {
                        elements.Add((node as OrionElementNode).Element);
                    }
                }
            }
            return elements;
        }
        #endregion
    }
}

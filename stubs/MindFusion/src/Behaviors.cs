// Stand-in for MindFusion.Diagramming.WinForms.Behaviors.ModifyBehavior (MindFusion Diagramming
// for WinForms): the mouse handling of a DiagramView. A press selects the node under the mouse
// (or starts a rubber band), a drag moves or resizes it (or the whole selection) and a release
// completes the change or reports a click, raising the Diagram events on the way.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MindFusion.Diagramming.WinForms.Behaviors
{
    public class ModifyBehavior
    {
        private bool _pressed;
        private MouseButtons _button;
        private Point _downClient;
        private PointF _downDoc;
        private bool _dragging;
        private DiagramNode _pressedNode;
        private InteractionState _state;
        private Dictionary<DiagramNode, RectangleF> _original;
        private Dictionary<DiagramNode, RectangleF> _accepted;
        private Rectangle _rubberBand;
        private bool _rubberBandActive;

        public ModifyBehavior(DiagramView diagramView)
        {
            DiagramView = diagramView;
        }

        public DiagramView DiagramView { get; private set; }

        private Diagram Diagram { get { return DiagramView.Diagram; } }

        /// <summary>Whether dragging a node of a multiple selection moves the whole selection.</summary>
        public virtual bool ShouldMoveSelection(PointF point)
        {
            return true;
        }

        /// <summary>
        /// Called on a left press: selects as needed and returns what the drag will modify, or null
        /// when it modifies nothing (a click, or a rubber band on empty space).
        /// </summary>
        public virtual InteractionState StartDraw(PointF point)
        {
            Diagram diagram = Diagram;

            // handles of the selected nodes, the active one first
            List<DiagramItem> selected = new List<DiagramItem>(diagram.Selection.Items);
            if (diagram.ActiveItem != null && selected.Remove(diagram.ActiveItem)) selected.Insert(0, diagram.ActiveItem);
            foreach (DiagramItem item in selected)
            {
                DiagramNode node = item as DiagramNode;
                if (node == null || node.Locked || !node.Visible) continue;
                AdjustmentHandle handle = diagram.HitTestHandles(node, point);
                if (handle != null) return StateFor(node, handle, point);
            }

            DiagramNode hit = diagram.GetNodeAt(point);
            if (hit == null)
            {
                if (!IsSelectModifier()) diagram.ClearSelection();
                return null;
            }
            if (IsSelectModifier())
            {
                if (hit.Selected) hit.Selected = false;
                else diagram.SelectNodeByUser(hit, RectangleF.Empty, point, true);
                return null;
            }
            if (!hit.Selected && !diagram.SelectNodeByUser(hit, RectangleF.Empty, point, false)) return null;
            if (hit.Locked) return null;
            AdjustmentHandle hitHandle = diagram.HitTestHandles(hit, point);
            return hitHandle != null ? StateFor(hit, hitHandle, point) : null;
        }

        private InteractionState StateFor(DiagramNode node, AdjustmentHandle handle, PointF point)
        {
            if (handle.Flag == AdjustmentHandles.Move && node.Selected && Diagram.Selection.Items.Count > 1)
                return ShouldMoveSelection(point) ? new InteractionState(Diagram.Selection, handle, Action.Modify) : null;
            return new InteractionState(node, handle, Action.Modify);
        }

        private bool IsSelectModifier()
        {
            Keys keys = Control.ModifierKeys;
            return ((keys & Keys.Shift) != 0 && DiagramView.ModifierKeyActions.Shift == ModifierKeyAction.Select) ||
                ((keys & Keys.Control) != 0 && DiagramView.ModifierKeyActions.Control == ModifierKeyAction.Select);
        }

        protected internal virtual void OnMouseDown(Point mousePosition, MouseButtons mouseButton)
        {
            Diagram diagram = Diagram;
            _pressed = true;
            _button = mouseButton;
            _downClient = mousePosition;
            _downDoc = DiagramView.ClientToDoc(mousePosition);
            _dragging = false;
            _state = null;
            _rubberBandActive = false;
            _pressedNode = diagram.GetNodeAt(_downDoc);
            if (mouseButton != MouseButtons.Left) return;

            _state = StartDraw(_downDoc);
            if (_state != null)
            {
                diagram.Interaction = _state;
                _original = new Dictionary<DiagramNode, RectangleF>();
                foreach (DiagramNode node in AffectedNodes(_state)) _original[node] = node.Bounds;
                _accepted = new Dictionary<DiagramNode, RectangleF>(_original);
                DiagramNode single = _state.CurrentItem as DiagramNode;
                if (single != null &&
                    !diagram.RaiseNodeStartModifying(new NodeValidationEventArgs(single, _downDoc, _state.AdjustmentHandle.Flag, RectangleF.Empty)))
                {
                    _state = null;
                    diagram.Interaction = null;
                }
            }
            else if (_pressedNode == null)
            {
                _rubberBandActive = true;
                _rubberBand = new Rectangle(mousePosition, Size.Empty);
            }
        }

        protected internal virtual void OnMouseMove(Point mousePosition, MouseButtons mouseButton)
        {
            Diagram diagram = Diagram;
            if (!_pressed)
            {
                UpdateCursor(DiagramView.ClientToDoc(mousePosition));
                return;
            }
            PointF point = DiagramView.ClientToDoc(mousePosition);
            if (!_dragging)
            {
                float threshold = Math.Max(2, diagram.TouchThreshold * DiagramView.ZoomFactor / 100);
                if (Math.Abs(mousePosition.X - _downClient.X) < threshold && Math.Abs(mousePosition.Y - _downClient.Y) < threshold) return;
                _dragging = true;
            }

            if (_rubberBandActive)
            {
                DiagramView.Invalidate(Rectangle.Inflate(_rubberBand, 2, 2));
                _rubberBand = Rectangle.FromLTRB(Math.Min(_downClient.X, mousePosition.X), Math.Min(_downClient.Y, mousePosition.Y),
                    Math.Max(_downClient.X, mousePosition.X), Math.Max(_downClient.Y, mousePosition.Y));
                DiagramView.Invalidate(Rectangle.Inflate(_rubberBand, 2, 2));
                return;
            }
            if (_state == null) return;
            _state.MouseMoved = true;
            float dx = point.X - _downDoc.X, dy = point.Y - _downDoc.Y;
            AdjustmentHandles handle = _state.AdjustmentHandle.Flag;

            DiagramNode single = _state.CurrentItem as DiagramNode;
            if (single != null)
            {
                single.Bounds = NewBounds(single, _original[single], handle, dx, dy);
                if (diagram.RaiseNodeModifying(new NodeValidationEventArgs(single, point, handle, RectangleF.Empty)))
                    _accepted[single] = single.Bounds;
                else
                    single.Bounds = _accepted[single];
            }
            else
            {
                foreach (KeyValuePair<DiagramNode, RectangleF> pair in _original)
                    pair.Key.Bounds = NewBounds(pair.Key, pair.Value, AdjustmentHandles.Move, dx, dy);
                if (diagram.RaiseSelectionModifying(new SelectionValidationEventArgs(diagram.Selection, point)))
                    foreach (DiagramNode node in _original.Keys) _accepted[node] = node.Bounds;
                else
                    foreach (DiagramNode node in _original.Keys) node.Bounds = _accepted[node];
            }
        }

        protected internal virtual void OnMouseUp(Point mousePosition, MouseButtons mouseButton)
        {
            Diagram diagram = Diagram;
            if (!_pressed || mouseButton != _button) return;
            _pressed = false;
            PointF point = DiagramView.ClientToDoc(mousePosition);
            InteractionState state = _state;
            _state = null;
            diagram.Interaction = null;

            if (_rubberBandActive)
            {
                _rubberBandActive = false;
                DiagramView.Invalidate(Rectangle.Inflate(_rubberBand, 2, 2));
                if (_dragging)
                {
                    RectangleF band = DiagramView.ClientToDoc(_rubberBand);
                    foreach (DiagramNode node in diagram.Nodes.ToArray())
                        if (node.Visible && !node.Selected && band.Contains(node.Bounds))
                            diagram.SelectNodeByUser(node, band, point, true);
                    return;
                }
            }

            if (state != null && state.MouseMoved)
            {
                AdjustmentHandles handle = state.AdjustmentHandle.Flag;
                DiagramNode single = state.CurrentItem as DiagramNode;
                if (single != null)
                    diagram.RaiseNodeModified(new NodeEventArgs(single, point, mouseButton, handle));
                else
                {
                    diagram.RaiseSelectionModified(new SelectionEventArgs(diagram.Selection, point));
                    foreach (DiagramItem item in diagram.Selection.Items.ToArray())
                        if (item is DiagramNode)
                            diagram.RaiseNodeModified(new NodeEventArgs((DiagramNode)item, point, mouseButton, AdjustmentHandles.Move));
                }
            }
            if (!_dragging)
            {
                DiagramNode node = diagram.GetNodeAt(point);
                if (node != null && node == _pressedNode)
                    diagram.RaiseNodeClicked(new NodeEventArgs(node, point, mouseButton, AdjustmentHandles.None));
                else if (node == null)
                    diagram.RaiseClicked(new DiagramEventArgs(mouseButton, point));
            }
        }

        /// <summary>Draws the rubber band, in client coordinates.</summary>
        internal void DrawInteraction(Graphics graphics)
        {
            if (!_rubberBandActive || !_dragging) return;
            using (Pen pen = new Pen(Color.Black) { DashStyle = DashStyle.Dot })
                graphics.DrawRectangle(pen, _rubberBand);
        }

        private IEnumerable<DiagramNode> AffectedNodes(InteractionState state)
        {
            DiagramNode single = state.CurrentItem as DiagramNode;
            if (single != null)
            {
                yield return single;
                yield break;
            }
            foreach (DiagramItem item in Diagram.Selection.Items)
            {
                DiagramNode node = item as DiagramNode;
                if (node != null && !node.Locked && (node.EnabledHandles & AdjustmentHandles.Move) != 0) yield return node;
            }
        }

        /// <summary>The bounds after dragging the handle by (dx, dy), within the node's constraints.</summary>
        private RectangleF NewBounds(DiagramNode node, RectangleF r, AdjustmentHandles handle, float dx, float dy)
        {
            Diagram diagram = Diagram;
            NodeConstraints c = node.Constraints;
            if (handle == AdjustmentHandles.Move)
            {
                if (c.MoveDirection == DirectionConstraint.Horizontal) dy = 0;
                if (c.MoveDirection == DirectionConstraint.Vertical) dx = 0;
                float x = r.X + dx, y = r.Y + dy;
                if (diagram.AlignToGrid && diagram.GridSizeX > 0 && diagram.GridSizeY > 0)
                {
                    if (dx != 0) x = (float)Math.Round(x / diagram.GridSizeX) * diagram.GridSizeX;
                    if (dy != 0) y = (float)Math.Round(y / diagram.GridSizeY) * diagram.GridSizeY;
                }
                return new RectangleF(x, y, r.Width, r.Height);
            }

            float left = r.Left, top = r.Top, right = r.Right, bottom = r.Bottom;
            const AdjustmentHandles leftSide = AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.ResizeBottomLeft;
            const AdjustmentHandles rightSide = AdjustmentHandles.ResizeTopRight | AdjustmentHandles.ResizeMiddleRight | AdjustmentHandles.ResizeBottomRight;
            const AdjustmentHandles topSide = AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeTopRight;
            const AdjustmentHandles bottomSide = AdjustmentHandles.ResizeBottomLeft | AdjustmentHandles.ResizeBottomCenter | AdjustmentHandles.ResizeBottomRight;
            if ((handle & leftSide) != 0) left += dx;
            if ((handle & rightSide) != 0) right += dx;
            if ((handle & topSide) != 0) top += dy;
            if ((handle & bottomSide) != 0) bottom += dy;

            float width = Clamp(right - left, Math.Max(c.MinWidth, diagram.MinimumNodeSize.Width), c.MaxWidth);
            float height = Clamp(bottom - top, Math.Max(c.MinHeight, diagram.MinimumNodeSize.Height), c.MaxHeight);
            if ((handle & leftSide) != 0) left = right - width; else right = left + width;
            if ((handle & topSide) != 0) top = bottom - height; else bottom = top + height;
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        private static float Clamp(float value, float min, float max)
        {
            if (max > 0 && value > max) value = max;
            if (value < min) value = min;
            return value;
        }

        private void UpdateCursor(PointF point)
        {
            Diagram diagram = Diagram;
            Cursor cursor = Cursors.Default;
            foreach (DiagramItem item in diagram.Selection.Items)
            {
                DiagramNode node = item as DiagramNode;
                if (node == null || node.Locked) continue;
                AdjustmentHandle handle = diagram.HitTestHandles(node, point);
                if (handle == null) continue;
                cursor = CursorFor(handle.Flag);
                break;
            }
            if (DiagramView.Cursor != cursor) DiagramView.Cursor = cursor;
        }

        private static Cursor CursorFor(AdjustmentHandles handle)
        {
            switch (handle)
            {
                case AdjustmentHandles.ResizeTopLeft:
                case AdjustmentHandles.ResizeBottomRight: return Cursors.SizeNWSE;
                case AdjustmentHandles.ResizeTopRight:
                case AdjustmentHandles.ResizeBottomLeft: return Cursors.SizeNESW;
                case AdjustmentHandles.ResizeTopCenter:
                case AdjustmentHandles.ResizeBottomCenter: return Cursors.SizeNS;
                case AdjustmentHandles.ResizeMiddleLeft:
                case AdjustmentHandles.ResizeMiddleRight: return Cursors.SizeWE;
                default: return Cursors.SizeAll;
            }
        }
    }
}

// Stand-in for MindFusion.Diagramming (MindFusion Diagramming for WinForms): the diagram model.
// It holds nodes, links, layers, the selection and the lane grid, draws them through IGraphics
// (document units = MeasureUnit) and raises the events the views' mouse handling produces.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using MindFusion.Diagramming.Lanes;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    public class Diagram : Component
    {
        private DiagramItem _activeItem;
        private int _addCounter;
        private int _selectionBatch;
        private bool _selectionChangedInBatch;
        private RectangleF _bounds = new RectangleF(0, 0, 800, 600);

        public Diagram()
        {
            Nodes = new CollectionBase<DiagramNode>(OnItemAdded, OnItemRemoved);
            Links = new CollectionBase<DiagramLink>(OnItemAdded, OnItemRemoved);
            Layers = new CollectionBase<Layer>(l => Invalidate(), l => Invalidate());
            NodeEffects = new CollectionBase<NodeEffect>();
            Selection = new Selection(this);
            LaneGrid = new Grid(this);
            UndoManager = new DiagramUndoManager();
            SelectedItemHandlesStyle = new HandlesVisualStyle();
            ActiveItemHandlesStyle = new HandlesVisualStyle();
            DisabledHandlesStyle = new HandlesVisualStyle();
            MeasureUnit = MeasureUnit.Pixel;
            DefaultShape = Shape.FromId("Rectangle");
            AdjustmentHandlesSize = 6;
            GridSizeX = GridSizeY = 10;
            GridColor = Color.LightGray;
            ShadowsStyle = ShadowsStyle.ZOrder;
            EnableShadowEffects = true;
            ShapeBrush = new MindFusion.Drawing.SolidBrush(Color.White);
            ShapePen = new MindFusion.Drawing.Pen(Color.Black);
        }

        public CollectionBase<DiagramNode> Nodes { get; private set; }
        public CollectionBase<DiagramLink> Links { get; private set; }
        public CollectionBase<Layer> Layers { get; private set; }
        public CollectionBase<NodeEffect> NodeEffects { get; private set; }
        public Selection Selection { get; private set; }
        public Grid LaneGrid { get; private set; }
        public DiagramUndoManager UndoManager { get; private set; }
        public HandlesVisualStyle SelectedItemHandlesStyle { get; private set; }
        public HandlesVisualStyle ActiveItemHandlesStyle { get; private set; }
        public HandlesVisualStyle DisabledHandlesStyle { get; private set; }
        /// <summary>The interaction in progress, or null.</summary>
        public InteractionState Interaction { get; internal set; }

        /// <summary>Nodes and links, in the order they were added.</summary>
        public CollectionBase<DiagramItem> Items
        {
            get
            {
                CollectionBase<DiagramItem> items = new CollectionBase<DiagramItem>();
                foreach (DiagramNode node in Nodes) items.Add(node);
                foreach (DiagramLink link in Links) items.Add(link);
                return items;
            }
        }

        /// <summary>The document area, in document units; views scroll over it.</summary>
        public RectangleF Bounds { get { return _bounds; } set { _bounds = value; Invalidate(); } }

        public MindFusion.Drawing.Brush BackBrush { get; set; }
        public bool EnableLanes { get; set; }
        public bool ShowGrid { get; set; }
        public GridStyle GridStyle { get; set; }
        public float GridSizeX { get; set; }
        public float GridSizeY { get; set; }
        public Color GridColor { get; set; }
        /// <summary>Snaps nodes moved with the mouse to the grid.</summary>
        public bool AlignToGrid { get; set; }
        public bool AutoAlignNodes { get; set; }
        public bool AllowSelfLoops { get; set; }
        /// <summary>Side of the selection handle squares, in document units.</summary>
        public float AdjustmentHandlesSize { get; set; }
        public ShadowsStyle ShadowsStyle { get; set; }
        public bool EnableShadowEffects { get; set; }
        public Shape DefaultShape { get; set; }
        public SizeF MinimumNodeSize { get; set; }
        /// <summary>Draws the selected items above the others.</summary>
        public bool SelectionOnTop { get; set; }
        public AutoResize AutoResize { get; set; }
        public MeasureUnit MeasureUnit { get; set; }
        /// <summary>Distance in document units the mouse must move before a press becomes a drag.</summary>
        public float TouchThreshold { get; set; }

        internal MindFusion.Drawing.Brush ShapeBrush { get; private set; }
        internal MindFusion.Drawing.Pen ShapePen { get; private set; }

        public DiagramItem ActiveItem
        {
            get { return _activeItem; }
            set
            {
                if (value != null && !value.Selected)
                {
                    value.Selected = true;
                    return;
                }
                SetActiveItem(value);
            }
        }

        public event EventHandler<DiagramEventArgs> Clicked;
        public event EventHandler<DiagramEventArgs> DrawForeground;
        public event EventHandler<DrawItemEventArgs> DrawAdjustmentHandles;
        public event EventHandler<DrawNodeEventArgs> DrawNode;
        public event EventHandler<HitTestEventArgs> HitTestAdjustmentHandles;
        public event EventHandler<NodeEventArgs> NodeActivated;
        public event EventHandler<NodeEventArgs> NodeClicked;
        public event EventHandler<NodeEventArgs> NodeDoubleClicked;
        public event EventHandler<NodeEventArgs> NodeDeleted;
        public event EventHandler<NodeValidationEventArgs> NodeDeleting;
        public event EventHandler<NodeEventArgs> NodeModified;
        public event EventHandler<NodeValidationEventArgs> NodeModifying;
        public event EventHandler<NodeValidationEventArgs> NodeSelecting;
        public event EventHandler<NodeValidationEventArgs> NodeStartModifying;
        public event EventHandler SelectionChanged;
        public event EventHandler<SelectionEventArgs> SelectionModified;
        public event EventHandler<SelectionValidationEventArgs> SelectionModifying;

        /// <summary>Raised when the views must repaint; the rectangle is in document units, null for all.</summary>
        internal event Action<RectangleF?> RepaintNeeded;

        public void Invalidate()
        {
            if (RepaintNeeded != null) RepaintNeeded(null);
        }

        public void Invalidate(bool forceRedraw)
        {
            Invalidate();
        }

        public void Invalidate(RectangleF rect)
        {
            if (RepaintNeeded != null) RepaintNeeded(rect);
        }

        /// <summary>Removes all nodes and links.</summary>
        public void ClearAll()
        {
            Selection.Clear();
            Links.Clear();
            Nodes.Clear();
            Invalidate();
        }

        /// <summary>Renders the given document area at the zoom (percent) without selection handles.</summary>
        public Bitmap CreateImage(RectangleF bounds, float zoomFactor)
        {
            float scale = zoomFactor / 100f * (float)(MeasureUnit.ScreenDpi / MeasureUnit.UnitsPerInch);
            Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(bounds.Width * scale)), Math.Max(1, (int)Math.Ceiling(bounds.Height * scale)));
            bitmap.SetResolution(MeasureUnit.ScreenDpi, MeasureUnit.ScreenDpi);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.ScaleTransform(scale, scale);
                g.TranslateTransform(-bounds.X, -bounds.Y);
                Draw(new GdiGraphics(g), bounds, false, false);
            }
            return bitmap;
        }

        #region drawing

        /// <summary>Background, grid, lanes, items, foreground event and (for views) selection handles.</summary>
        internal void Draw(IGraphics graphics, RectangleF area, bool showSelection, bool printing)
        {
            RenderOptions options = new RenderOptions();
            if (BackBrush != null)
                using (System.Drawing.Brush back = BackBrush.CreateGdiBrush(area)) graphics.FillRectangle(back, area);
            if (ShowGrid) DrawGrid(graphics, area);
            if (EnableLanes) LaneGrid.Draw(graphics, Bounds.Left);

            foreach (DiagramItem item in ItemsInDrawOrder())
            {
                if (!item.Visible || (printing && !item.Printable)) continue;
                if (!area.IntersectsWith(RectangleF.Inflate(item.GetBounds(), 1, 1))) continue;
                item.Draw(graphics, options);
            }

            if (DrawForeground != null) DrawForeground(this, new DiagramEventArgs(graphics));

            if (!showSelection) return;
            foreach (DiagramItem item in Selection.Items.ToArray())
            {
                DiagramNode node = item as DiagramNode;
                if (node == null || !node.Visible || node.CustomDraw == CustomDraw.NoHandlesAndLines) continue;
                if (node.HandlesStyle == HandlesStyle.Custom)
                {
                    if (DrawAdjustmentHandles != null) DrawAdjustmentHandles(this, new DrawItemEventArgs(node, graphics));
                }
                else
                {
                    InternalUtils.DrawSelHandles(graphics, node == ActiveItem ? ActiveItemHandlesStyle : SelectedItemHandlesStyle,
                        DisabledHandlesStyle, node.Bounds, node.RotationAngle, node.EnabledHandles, false, node.HandlesStyle,
                        AdjustmentHandlesSize, options);
                }
            }
        }

        private void DrawGrid(IGraphics graphics, RectangleF area)
        {
            if (GridSizeX <= 0 || GridSizeY <= 0) return;
            float x0 = (float)Math.Floor(area.Left / GridSizeX) * GridSizeX;
            float y0 = (float)Math.Floor(area.Top / GridSizeY) * GridSizeY;
            using (System.Drawing.Pen pen = new System.Drawing.Pen(GridColor, 0))
            using (System.Drawing.Brush dot = new System.Drawing.SolidBrush(GridColor))
            {
                if (GridStyle == GridStyle.Lines)
                {
                    for (float x = x0; x <= area.Right; x += GridSizeX) graphics.DrawLine(pen, x, area.Top, x, area.Bottom);
                    for (float y = y0; y <= area.Bottom; y += GridSizeY) graphics.DrawLine(pen, area.Left, y, area.Right, y);
                }
                else
                {
                    for (float x = x0; x <= area.Right; x += GridSizeX)
                        for (float y = y0; y <= area.Bottom; y += GridSizeY) graphics.FillRectangle(dot, x, y, 1, 1);
                }
            }
        }

        private int LayerRank(DiagramItem item)
        {
            if (item.LayerIndex >= 0 && item.LayerIndex < Layers.Count) return Layers[item.LayerIndex].ZIndex;
            return item.LayerIndex;
        }

        /// <summary>By layer, then (with SelectionOnTop) selection, then ZIndex, then the order of adding.</summary>
        internal List<DiagramItem> ItemsInDrawOrder()
        {
            List<DiagramItem> items = new List<DiagramItem>(Items);
            items.Sort((a, b) =>
            {
                int c = LayerRank(a).CompareTo(LayerRank(b));
                if (c == 0 && SelectionOnTop) c = a.Selected.CompareTo(b.Selected);
                if (c == 0) c = a.ZIndex.CompareTo(b.ZIndex);
                if (c == 0) c = a.AddOrder.CompareTo(b.AddOrder);
                return c;
            });
            return items;
        }

        internal void RaiseDrawNode(DrawNodeEventArgs e)
        {
            if (DrawNode != null) DrawNode(this, e);
        }

        #endregion

        #region hit testing

        /// <summary>The topmost visible node containing the point, or null.</summary>
        internal DiagramNode GetNodeAt(PointF point)
        {
            List<DiagramItem> items = ItemsInDrawOrder();
            for (int i = items.Count - 1; i >= 0; i--)
            {
                DiagramNode node = items[i] as DiagramNode;
                if (node != null && node.Visible && node.ContainsPoint(point)) return node;
            }
            return null;
        }

        /// <summary>The handle of the node under the point; Custom handle styles ask HitTestAdjustmentHandles.</summary>
        internal AdjustmentHandle HitTestHandles(DiagramNode node, PointF point)
        {
            if (node.HandlesStyle == HandlesStyle.Custom)
            {
                HitTestEventArgs e = new HitTestEventArgs(node, point);
                if (HitTestAdjustmentHandles != null) HitTestAdjustmentHandles(this, e);
                else e.HitResult = node.HitTestHandle(point);
                return e.HitResult;
            }
            return node.HitTestHandle(point);
        }

        #endregion

        #region items and selection

        private void OnItemAdded(DiagramItem item)
        {
            item.Parent = this;
            item.AddOrder = _addCounter++;
            Invalidate();
        }

        private void OnItemRemoved(DiagramItem item)
        {
            if (item.Selected) Selection.Items.Remove(item);
            Invalidate();
        }

        internal void OnItemSelected(DiagramItem item)
        {
            SetActiveItem(item);
            OnSelectionChanged();
        }

        internal void OnItemDeselected(DiagramItem item)
        {
            if (item == _activeItem)
                SetActiveItem(Selection.Items.Count > 0 ? Selection.Items[Selection.Items.Count - 1] : null);
            OnSelectionChanged();
        }

        private void SetActiveItem(DiagramItem item)
        {
            if (item == _activeItem) return;
            _activeItem = item;
            Invalidate();
            DiagramNode node = item as DiagramNode;
            if (node != null && NodeActivated != null) NodeActivated(this, new NodeEventArgs(node));
        }

        private void OnSelectionChanged()
        {
            Invalidate();
            if (_selectionBatch > 0)
                _selectionChangedInBatch = true;
            else if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>Clears the selection with a single SelectionChanged event.</summary>
        internal void ClearSelection()
        {
            ChangeSelection(() => Selection.Items.Clear());
        }

        /// <summary>Makes the changes with at most one SelectionChanged event, raised at the end.</summary>
        private void ChangeSelection(System.Action change)
        {
            _selectionBatch++;
            try
            {
                change();
            }
            finally
            {
                _selectionBatch--;
            }
            if (_selectionBatch == 0 && _selectionChangedInBatch)
            {
                _selectionChangedInBatch = false;
                if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Selects the node as the user does, after NodeSelecting; false when refused.</summary>
        internal bool SelectNodeByUser(DiagramNode node, RectangleF selectionRectangle, PointF mousePosition, bool addToSelection)
        {
            NodeValidationEventArgs e = new NodeValidationEventArgs(node, mousePosition, AdjustmentHandles.None, selectionRectangle);
            if (NodeSelecting != null) NodeSelecting(this, e);
            if (e.Cancel || node.Parent != this || !Nodes.Contains(node)) return false;
            ChangeSelection(() =>
            {
                if (!addToSelection) Selection.Items.Clear();
                node.Selected = true;
            });
            return node.Selected;
        }

        /// <summary>Deletes the selected nodes and links, asking NodeDeleting for each node first.</summary>
        internal void DeleteSelection()
        {
            foreach (DiagramItem item in Selection.Items.ToArray())
            {
                DiagramNode node = item as DiagramNode;
                if (node != null)
                {
                    NodeValidationEventArgs e = new NodeValidationEventArgs(node, PointF.Empty, AdjustmentHandles.None, RectangleF.Empty);
                    if (NodeDeleting != null) NodeDeleting(this, e);
                    if (e.Cancel || !Nodes.Contains(node)) continue;
                    Nodes.Remove(node);
                    if (NodeDeleted != null) NodeDeleted(this, new NodeEventArgs(node));
                }
                else if (item is DiagramLink && !item.Locked)
                    Links.Remove((DiagramLink)item);
            }
        }

        #endregion

        #region events raised by the views

        internal bool RaiseNodeStartModifying(NodeValidationEventArgs e)
        {
            if (NodeStartModifying != null) NodeStartModifying(this, e);
            return !e.Cancel;
        }

        internal bool RaiseNodeModifying(NodeValidationEventArgs e)
        {
            if (NodeModifying != null) NodeModifying(this, e);
            return !e.Cancel;
        }

        internal void RaiseNodeModified(NodeEventArgs e)
        {
            if (AutoResize == AutoResize.AllDirections) _bounds = RectangleF.Union(_bounds, e.Node.Bounds);
            if (NodeModified != null) NodeModified(this, e);
        }

        internal bool RaiseSelectionModifying(SelectionValidationEventArgs e)
        {
            if (SelectionModifying != null) SelectionModifying(this, e);
            return !e.Cancel;
        }

        internal void RaiseSelectionModified(SelectionEventArgs e)
        {
            if (SelectionModified != null) SelectionModified(this, e);
        }

        internal void RaiseNodeClicked(NodeEventArgs e)
        {
            if (NodeClicked != null) NodeClicked(this, e);
        }

        internal void RaiseNodeDoubleClicked(NodeEventArgs e)
        {
            if (NodeDoubleClicked != null) NodeDoubleClicked(this, e);
        }

        internal void RaiseClicked(DiagramEventArgs e)
        {
            if (Clicked != null) Clicked(this, e);
        }

        #endregion
    }

    /// <summary>A diagram that is one page of a DiagramDocument.</summary>
    public class DiagramPage : Diagram
    {
        public string Title { get; set; }
    }

    /// <summary>A set of pages, printed by TabbedDiagramView.</summary>
    public class DiagramDocument : Component
    {
        public DiagramDocument()
        {
            Pages = new CollectionBase<DiagramPage>();
        }

        public CollectionBase<DiagramPage> Pages { get; private set; }
    }
}

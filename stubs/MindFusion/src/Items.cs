// Stand-in for MindFusion.Diagramming (MindFusion Diagramming for WinForms): diagram items. Nodes
// draw themselves through IGraphics in document units; DrawLocal works in the node's own
// coordinates (origin at the top-left corner of Bounds).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using MindFusion.Drawing;

namespace MindFusion.Diagramming
{
    public abstract class DiagramItem
    {
        private MindFusion.Drawing.Pen _pen;
        private MindFusion.Drawing.Brush _brush;
        private bool _visible = true;
        private int _zIndex;
        private int _layerIndex = -1;

        protected DiagramItem(Diagram parent)
        {
            Parent = parent;
            Printable = true;
        }

        /// <summary>The diagram the item was created for or added to.</summary>
        public Diagram Parent { get; internal set; }

        public MindFusion.Drawing.Pen Pen { get { return _pen; } set { _pen = value; Repaint(); } }
        public MindFusion.Drawing.Brush Brush { get { return _brush; } set { _brush = value; Repaint(); } }
        public bool Visible { get { return _visible; } set { _visible = value; Repaint(); } }
        /// <summary>A locked item cannot be moved or resized with the mouse.</summary>
        public bool Locked { get; set; }
        public bool Printable { get; set; }
        public string ToolTip { get; set; }

        /// <summary>Index into Diagram.Layers; -1 for none.</summary>
        public int LayerIndex { get { return _layerIndex; } set { _layerIndex = value; Repaint(); } }

        /// <summary>Draw order within the layer order: higher values are drawn later (on top).</summary>
        public int ZIndex { get { return _zIndex; } set { _zIndex = value; Repaint(); } }

        internal int AddOrder { get; set; }

        public bool Selected
        {
            get { return Parent != null && Parent.Selection.Items.Contains(this); }
            set
            {
                if (Parent == null || value == Selected) return;
                if (value) Parent.Selection.Items.Add(this);
                else Parent.Selection.Items.Remove(this);
            }
        }

        /// <summary>Moves the item above the other items of its layer.</summary>
        public void ZTop(bool keepLayer)
        {
            int max = ZIndex;
            foreach (DiagramItem item in SiblingsInLayer())
                max = Math.Max(max, item.ZIndex + 1);
            ZIndex = max;
        }

        /// <summary>Moves the item below the other items of its layer.</summary>
        public void ZBottom(bool keepLayer)
        {
            int min = ZIndex;
            foreach (DiagramItem item in SiblingsInLayer())
                min = Math.Min(min, item.ZIndex - 1);
            ZIndex = min;
        }

        private IEnumerable<DiagramItem> SiblingsInLayer()
        {
            if (Parent == null) yield break;
            foreach (DiagramItem item in Parent.Items)
                if (item != this && item.LayerIndex == LayerIndex) yield return item;
        }

        public abstract void Draw(IGraphics graphics, RenderOptions options);

        public abstract RectangleF GetBounds();

        internal void Repaint()
        {
            if (Parent != null) Parent.Invalidate();
        }
    }

    public abstract class DiagramNode : DiagramItem
    {
        private RectangleF _bounds = new RectangleF(0, 0, 30, 20);
        private CustomDraw _customDraw = CustomDraw.None;

        protected DiagramNode(Diagram parent) : base(parent)
        {
            Constraints = new NodeConstraints();
            Effects = new CollectionBase<NodeEffect>();
            EnabledHandles = AdjustmentHandles.ResizeTopLeft | AdjustmentHandles.ResizeTopRight | AdjustmentHandles.ResizeBottomRight |
                AdjustmentHandles.ResizeBottomLeft | AdjustmentHandles.ResizeTopCenter | AdjustmentHandles.ResizeMiddleRight |
                AdjustmentHandles.ResizeBottomCenter | AdjustmentHandles.ResizeMiddleLeft | AdjustmentHandles.Move;
            HandlesStyle = HandlesStyle.SquareHandles;
            AllowIncomingLinks = true;
            AllowOutgoingLinks = true;
            ShadowOffsetX = 1;
            ShadowOffsetY = 1;
        }

        public virtual RectangleF Bounds
        {
            get { return _bounds; }
            set { _bounds = value; Repaint(); }
        }

        public NodeConstraints Constraints { get; private set; }
        /// <summary>Effects drawn over this node's fill, in addition to Diagram.NodeEffects.</summary>
        public CollectionBase<NodeEffect> Effects { get; private set; }
        public AdjustmentHandles EnabledHandles { get; set; }
        public HandlesStyle HandlesStyle { get; set; }
        public CustomDraw CustomDraw { get { return _customDraw; } set { _customDraw = value; Repaint(); } }
        public bool AllowIncomingLinks { get; set; }
        public bool AllowOutgoingLinks { get; set; }
        /// <summary>Kept for the callers; nodes are always drawn unrotated.</summary>
        public float RotationAngle { get; set; }
        public float ShadowOffsetX { get; set; }
        public float ShadowOffsetY { get; set; }

        public void Move(float x, float y)
        {
            RectangleF r = Bounds;
            r.Location = new PointF(x, y);
            Bounds = r;
        }

        public virtual bool ContainsPoint(PointF point)
        {
            return Bounds.Contains(point);
        }

        /// <summary>
        /// Returns the enabled handle under the point: a resize square of Diagram.AdjustmentHandlesSize
        /// or, inside the node, the move handle; null when there is none.
        /// </summary>
        public AdjustmentHandle HitTestHandle(PointF point)
        {
            if (HandlesStyle == HandlesStyle.None) return null;
            float size = Parent != null ? Parent.AdjustmentHandlesSize : 2;
            PointF[] positions = InternalUtils.GetHandlePositions(Bounds);
            for (int i = 0; i < positions.Length; i++)
            {
                AdjustmentHandles flag = (AdjustmentHandles)(1 << i);
                if ((EnabledHandles & flag) == 0) continue;
                RectangleF r = new RectangleF(positions[i].X - size / 2, positions[i].Y - size / 2, size, size);
                if (r.Contains(point)) return new NodeAdjustmentHandle((NodeHandleType)i);
            }
            if ((EnabledHandles & AdjustmentHandles.Move) != 0 && ContainsPoint(point))
                return new NodeAdjustmentHandle(NodeHandleType.Move);
            return null;
        }

        /// <summary>Draws the node in document coordinates: its shadow and DrawLocal, then the DrawNode event.</summary>
        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(Bounds.X, Bounds.Y);
            if (CustomDraw != CustomDraw.Full)
            {
                if (Parent != null && Parent.ShadowsStyle != ShadowsStyle.None && Parent.EnableShadowEffects)
                    DrawShadowLocal(graphics, options);
                DrawLocal(graphics, options);
            }
            graphics.Restore(state);

            if (CustomDraw != CustomDraw.None && Parent != null)
            {
                state = graphics.Save();
                graphics.TranslateTransform(Bounds.X, Bounds.Y);
                Parent.RaiseDrawNode(new DrawNodeEventArgs(this, graphics, new RectangleF(PointF.Empty, Bounds.Size)));
                graphics.Restore(state);
            }
        }

        /// <summary>Draws the node's content with the origin at its top-left corner.</summary>
        public virtual void DrawLocal(IGraphics graphics, RenderOptions options)
        {
        }

        public virtual void DrawShadowLocal(IGraphics graphics, RenderOptions options)
        {
        }

        /// <summary>Called while the node is being drawn out; moves its far corner to the point.</summary>
        protected virtual void UpdateCreate(PointF current)
        {
            RectangleF r = Bounds;
            Bounds = RectangleF.FromLTRB(Math.Min(r.Left, current.X), Math.Min(r.Top, current.Y), Math.Max(r.Left, current.X), Math.Max(r.Top, current.Y));
        }

        public override RectangleF GetBounds()
        {
            return Bounds;
        }

        internal void DrawEffects(IGraphics graphics, RectangleF rect)
        {
            if (Parent != null)
                foreach (NodeEffect effect in Parent.NodeEffects) effect.Draw(graphics, rect, this);
            foreach (NodeEffect effect in Effects) effect.Draw(graphics, rect, this);
        }
    }

    public class ShapeNode : DiagramNode
    {
        private Image _image;

        public ShapeNode(Diagram diagram) : base(diagram)
        {
            if (diagram != null) Shape = diagram.DefaultShape;
        }

        public Image Image { get { return _image; } set { _image = value; Repaint(); } }
        public ImageAlign ImageAlign { get; set; }
        /// <summary>A transparent node draws neither fill nor frame nor effects, only its image.</summary>
        public bool Transparent { get; set; }
        public Shape Shape { get; set; }

        /// <summary>Sets the size to that of the image, taking the image resolution into account.</summary>
        public void ResizeToFitImage()
        {
            if (_image == null) return;
            RectangleF r = Bounds;
            r.Size = ImageSizeInDocument();
            Bounds = r;
        }

        internal SizeF ImageSizeInDocument()
        {
            MeasureUnit unit = Parent != null ? Parent.MeasureUnit : MeasureUnit.Pixel;
            float dpiX = _image.HorizontalResolution > 0 ? _image.HorizontalResolution : 96;
            float dpiY = _image.VerticalResolution > 0 ? _image.VerticalResolution : 96;
            return new SizeF((float)(_image.Width / dpiX * unit.UnitsPerInch), (float)(_image.Height / dpiY * unit.UnitsPerInch));
        }

        public override void DrawShadowLocal(IGraphics graphics, RenderOptions options)
        {
            if (Transparent) return;
            using (System.Drawing.Brush shadow = new System.Drawing.SolidBrush(Color.FromArgb(64, Color.Black)))
                graphics.FillRectangle(shadow, ShadowOffsetX, ShadowOffsetY, Bounds.Width, Bounds.Height);
        }

        /// <summary>Fill, effects, image and frame, in that order.</summary>
        public override void DrawLocal(IGraphics graphics, RenderOptions options)
        {
            RectangleF rect = new RectangleF(PointF.Empty, Bounds.Size);
            if (!Transparent)
            {
                MindFusion.Drawing.Brush brush = Brush ?? (Parent != null ? Parent.ShapeBrush : null);
                if (brush != null)
                    using (System.Drawing.Brush b = brush.CreateGdiBrush(rect)) graphics.FillRectangle(b, rect);
                DrawEffects(graphics, rect);
            }
            if (_image != null)
            {
                SizeF size = ImageSizeInDocument();
                PointF at = PointF.Empty;
                if (ImageAlign == ImageAlign.Center)
                    at = new PointF((rect.Width - size.Width) / 2, (rect.Height - size.Height) / 2);
                graphics.DrawImage(_image, at.X, at.Y, size.Width, size.Height);
            }
            if (!Transparent)
            {
                MindFusion.Drawing.Pen pen = Pen ?? (Parent != null ? Parent.ShapePen : null);
                if (pen != null)
                    using (System.Drawing.Pen p = pen.CreateGdiPen()) graphics.DrawRectangle(p, rect);
            }
        }
    }

    /// <summary>A node that groups other nodes; they keep being drawn as nodes of the diagram.</summary>
    public class ContainerNode : DiagramNode
    {
        private readonly List<DiagramNode> _children = new List<DiagramNode>();

        public ContainerNode(Diagram diagram) : base(diagram)
        {
            Expanded = true;
        }

        public bool AllowAddChildren { get; set; }
        public bool AllowRemoveChildren { get; set; }
        public float CaptionHeight { get; set; }
        public bool AutoShrink { get; set; }
        public bool Expandable { get; set; }
        public bool Expanded { get; set; }
        public bool Foldable { get; set; }
        public float Margin { get; set; }
        public bool ClipChildren { get; set; }
        public SizeF MinimumSize { get; set; }
        public SimpleShape Shape { get; set; }

        /// <summary>
        /// Only records the node for ContainsRecursively; the child's Bounds are never touched and
        /// the container never moves or fits its children, unlike MindFusion's ContainerNode, where
        /// children move with their container.
        /// </summary>
        public void Add(DiagramNode node)
        {
            if (!_children.Contains(node)) _children.Add(node);
        }

        public bool ContainsRecursively(DiagramNode node)
        {
            foreach (DiagramNode child in _children)
            {
                if (child == node) return true;
                ContainerNode container = child as ContainerNode;
                if (container != null && container.ContainsRecursively(node)) return true;
            }
            return false;
        }

        /// <summary>
        /// Draws only the frame, with no fill and no caption, so CaptionHeight, Expanded, Foldable
        /// and Shape change nothing in the picture, whereas MindFusion's ContainerNode fills its
        /// shape and draws a caption area.
        /// </summary>
        public override void DrawLocal(IGraphics graphics, RenderOptions options)
        {
            MindFusion.Drawing.Pen pen = Pen ?? (Parent != null ? Parent.ShapePen : null);
            if (pen != null)
                using (System.Drawing.Pen p = pen.CreateGdiPen()) graphics.DrawRectangle(p, new RectangleF(PointF.Empty, Bounds.Size));
        }
    }

    /// <summary>A line through its control points, drawn with its Pen.</summary>
    public class DiagramLink : DiagramItem
    {
        public DiagramLink(Diagram diagram, PointF start, PointF end) : base(diagram)
        {
            ControlPoints = new CollectionBase<PointF>(p => Repaint(), p => Repaint());
            ControlPoints.Add(start);
            ControlPoints.Add(end);
            AllowMoveStart = true;
            AllowMoveEnd = true;
        }

        public CollectionBase<PointF> ControlPoints { get; private set; }
        public bool AllowMoveStart { get; set; }
        public bool AllowMoveEnd { get; set; }
        public bool AutoSnapToNode { get; set; }
        public LinkShape Shape { get; set; }
        public Shape HeadShape { get; set; }
        public Shape BaseShape { get; set; }

        /// <summary>Number of straight segments; the inner points are spread evenly between the ends.</summary>
        public int SegmentCount
        {
            get { return ControlPoints.Count - 1; }
            set
            {
                if (value < 1 || value == SegmentCount) return;
                PointF start = ControlPoints[0];
                PointF end = ControlPoints[ControlPoints.Count - 1];
                ControlPoints.Clear();
                for (int i = 0; i <= value; i++)
                    ControlPoints.Add(new PointF(start.X + (end.X - start.X) * i / value, start.Y + (end.Y - start.Y) * i / value));
            }
        }

        /// <summary>
        /// Draws only the polyline through ControlPoints; HeadShape and BaseShape are stored but no
        /// arrowheads are drawn, unlike MindFusion, which draws them at the link's ends.
        /// </summary>
        public override void Draw(IGraphics graphics, RenderOptions options)
        {
            MindFusion.Drawing.Pen pen = Pen ?? (Parent != null ? Parent.ShapePen : null);
            if (pen == null || ControlPoints.Count < 2) return;
            using (System.Drawing.Pen p = pen.CreateGdiPen())
                graphics.DrawLines(p, ControlPoints.ToArray());
        }

        public override RectangleF GetBounds()
        {
            float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
            foreach (PointF p in ControlPoints)
            {
                l = Math.Min(l, p.X); t = Math.Min(t, p.Y); r = Math.Max(r, p.X); b = Math.Max(b, p.Y);
            }
            return ControlPoints.Count == 0 ? RectangleF.Empty : RectangleF.FromLTRB(l, t, r, b);
        }
    }

    /// <summary>A node outline, looked up by name; every shape is drawn as its bounding rectangle.</summary>
    public class Shape
    {
        private static readonly Dictionary<string, Shape> _shapes = new Dictionary<string, Shape>();

        private Shape(string id) { Id = id; }

        internal string Id { get; private set; }

        public static Shape FromId(string id)
        {
            lock (_shapes)
            {
                Shape shape;
                if (!_shapes.TryGetValue(id, out shape))
                {
                    shape = new Shape(id);
                    _shapes.Add(id, shape);
                }
                return shape;
            }
        }
    }

    /// <summary>Limits applied while a node is moved or resized with the mouse; 0 means no limit.</summary>
    public class NodeConstraints
    {
        public DirectionConstraint MoveDirection { get; set; }
        public float MinWidth { get; set; }
        public float MinHeight { get; set; }
        public float MaxWidth { get; set; }
        public float MaxHeight { get; set; }
        public bool KeepInsideParent { get; set; }
        public bool DisableMirroring { get; set; }
    }

    /// <summary>A visual effect drawn over a node's fill.</summary>
    public abstract class NodeEffect
    {
        internal abstract void Draw(IGraphics graphics, RectangleF rect, DiagramNode node);
    }

    /// <summary>A glass look: a light reflection over the upper half and a glowing outline.</summary>
    public class GlassEffect : NodeEffect
    {
        public GlassEffect()
        {
            GlowColor = Color.White;
            ReflectionColor = Color.White;
        }

        public GlassEffectType Type { get; set; }
        public Color GlowColor { get; set; }
        public Color ReflectionColor { get; set; }
        /// <summary>Takes the glow colour from the node's pen when it has one.</summary>
        public bool UsePenAsGlow { get; set; }

        internal override void Draw(IGraphics graphics, RectangleF rect, DiagramNode node)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return;
            RectangleF upper = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height / 2);
            using (LinearGradientBrush reflection = new LinearGradientBrush(new RectangleF(upper.X, upper.Y - 1, upper.Width, upper.Height + 2),
                Color.FromArgb(128, ReflectionColor), Color.FromArgb(16, ReflectionColor), LinearGradientMode.Vertical))
                graphics.FillRectangle(reflection, upper);
            Color glow = UsePenAsGlow && node.Pen != null ? node.Pen.Color : GlowColor;
            using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(160, glow), 0))
                graphics.DrawRectangle(pen, rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
        }
    }

    /// <summary>A translucent shade over the node with an inner outline; colours left empty are not drawn.</summary>
    public class AeroEffect : NodeEffect
    {
        public AeroEffect()
        {
            Opacity = 1;
        }

        public float Opacity { get; set; }
        public Color ShadeColor { get; set; }
        public Color InnerOutlineColor { get; set; }

        internal override void Draw(IGraphics graphics, RectangleF rect, DiagramNode node)
        {
            float opacity = Math.Max(0, Math.Min(1, Opacity));
            if (!ShadeColor.IsEmpty)
                using (System.Drawing.Brush shade = new System.Drawing.SolidBrush(Color.FromArgb((int)(ShadeColor.A * opacity), ShadeColor)))
                    graphics.FillRectangle(shade, rect);
            if (!InnerOutlineColor.IsEmpty && rect.Width > 2 && rect.Height > 2)
                using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb((int)(InnerOutlineColor.A * opacity), InnerOutlineColor), 0))
                    graphics.DrawRectangle(pen, rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
        }
    }

    /// <summary>A handle found by hit testing.</summary>
    public abstract class AdjustmentHandle
    {
        internal abstract AdjustmentHandles Flag { get; }
    }

    public class NodeAdjustmentHandle : AdjustmentHandle
    {
        public static readonly NodeAdjustmentHandle Move = new NodeAdjustmentHandle(NodeHandleType.Move);

        public NodeAdjustmentHandle(NodeHandleType handleType)
        {
            HandleType = handleType;
        }

        internal NodeHandleType HandleType { get; private set; }

        internal override AdjustmentHandles Flag
        {
            get { return (AdjustmentHandles)(1 << (int)HandleType); }
        }
    }

    /// <summary>Options for one drawing pass.</summary>
    public class RenderOptions
    {
    }

    public class HandlesVisualStyle
    {
        public MindFusion.Drawing.Brush HandleBrush { get; set; }
    }

    public static class InternalUtils
    {
        /// <summary>
        /// Draws the selection frame and the resize squares of a node in document coordinates;
        /// disabled handles are drawn with the disabled style when showDisabled is set. Invisible,
        /// InvisibleMove and None draw no frame; None and Invisible draw no squares either.
        /// </summary>
        public static void DrawSelHandles(IGraphics graphics, HandlesVisualStyle style, HandlesVisualStyle disabledStyle,
            RectangleF bounds, float rotationAngle, AdjustmentHandles enabledHandles, bool showDisabled,
            HandlesStyle handlesStyle, float handleSize, RenderOptions options)
        {
            if (handlesStyle == HandlesStyle.None || handlesStyle == HandlesStyle.Invisible) return;
            if (handlesStyle != HandlesStyle.InvisibleMove)
                using (System.Drawing.Pen frame = new System.Drawing.Pen(Color.Gray, 0) { DashStyle = DashStyle.Dash })
                    graphics.DrawRectangle(frame, bounds);

            PointF[] positions = GetHandlePositions(bounds);
            for (int i = 0; i < positions.Length; i++)
            {
                bool enabled = (enabledHandles & (AdjustmentHandles)(1 << i)) != 0;
                if (!enabled && !showDisabled) continue;
                HandlesVisualStyle s = enabled ? style : disabledStyle;
                RectangleF r = new RectangleF(positions[i].X - handleSize / 2, positions[i].Y - handleSize / 2, handleSize, handleSize);
                System.Drawing.Brush brush = s != null && s.HandleBrush != null ? s.HandleBrush.CreateGdiBrush(r) : new System.Drawing.SolidBrush(enabled ? Color.White : Color.LightGray);
                using (brush) graphics.FillRectangle(brush, r);
                using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black, 0)) graphics.DrawRectangle(pen, r);
            }
        }

        /// <summary>Handle centres in the order of the AdjustmentHandles resize bits.</summary>
        internal static PointF[] GetHandlePositions(RectangleF r)
        {
            float cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
            return new[]
            {
                new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom),
                new PointF(cx, r.Top), new PointF(r.Right, cy), new PointF(cx, r.Bottom), new PointF(r.Left, cy)
            };
        }
    }

    /// <summary>
    /// A length unit. Pixel is a pixel of the screen, so at zoom 100 one document unit is one
    /// screen pixel.
    /// </summary>
    public class MeasureUnit
    {
        private static float _screenDpi;
        private readonly MeasureUnit _baseUnit;
        private readonly double _inBaseUnits;
        private readonly double _unitsPerInch;

        public static readonly MeasureUnit Pixel = new MeasureUnit("Pixels", 0, 10);
        public static readonly MeasureUnit Inch = new MeasureUnit("Inches", 1, 8);
        public static readonly MeasureUnit Millimeter = new MeasureUnit("Millimeters", 25.4, 5);

        private MeasureUnit(string name, double unitsPerInch, int divisions)
        {
            Name = name;
            _unitsPerInch = unitsPerInch;
            Divisions = divisions;
        }

        /// <summary>A unit of inBaseUnits base units, marked with divisions ticks on a ruler.</summary>
        public MeasureUnit(string name, MeasureUnit baseUnit, double inBaseUnits, int divisions)
        {
            Name = name;
            _baseUnit = baseUnit;
            _inBaseUnits = inBaseUnits;
            Divisions = divisions;
        }

        internal string Name { get; private set; }
        internal int Divisions { get; private set; }

        internal double UnitsPerInch
        {
            get
            {
                if (_baseUnit != null) return _baseUnit.UnitsPerInch / _inBaseUnits;
                return _unitsPerInch > 0 ? _unitsPerInch : ScreenDpi;
            }
        }

        internal static float ScreenDpi
        {
            get
            {
                if (_screenDpi <= 0)
                {
                    try
                    {
                        using (Graphics g = Graphics.FromHwnd(IntPtr.Zero)) _screenDpi = g.DpiX;
                    }
                    catch (Exception)
                    {
                    }
                    if (_screenDpi <= 0) _screenDpi = 96;
                }
                return _screenDpi;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class Layer
    {
        public string Title { get; set; }
        /// <summary>Layers with a higher ZIndex are drawn later.</summary>
        public int ZIndex { get; set; }
    }

    /// <summary>The selected items; the active item is the one selected last unless set otherwise.</summary>
    public class Selection
    {
        private readonly Diagram _diagram;

        internal Selection(Diagram diagram)
        {
            _diagram = diagram;
            Items = new CollectionBase<DiagramItem>(diagram.OnItemSelected, diagram.OnItemDeselected);
        }

        public CollectionBase<DiagramItem> Items { get; private set; }

        public void Clear()
        {
            _diagram.ClearSelection();
        }
    }

    /// <summary>Named by the callers; they use no members of it.</summary>
    public class ItemLocator
    {
    }
}

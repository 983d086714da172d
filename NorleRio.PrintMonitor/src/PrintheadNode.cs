/*
 * Draws each printhead as a movable bar over the label and holds the head's jet position in its
 * model. A shared translucent effect and pen are created once, either by Initialize or when the
 * first node is built. The bar moves only vertically. Setting a new jet position updates the
 * model's Y and reclamps the head's zone nodes, and UpdateNodeBound reads Y back into Bounds.
 * Painting fills the bar with a half-transparent system image or a background tint, then writes
 * the head's text rotated along its height.
 */
using MindFusion.Diagramming;
using System.Drawing;
using MindFusion.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Brush = System.Drawing.Brush;
using SolidBrush = System.Drawing.SolidBrush;

namespace NorleRio.PrintMonitor
{
    public class PrintheadNode : PrintAreaNode
    {
        /// <summary>
        /// These are static, so all printhead nodes share one effect and one pen.
        /// </summary>
        private static AeroEffect _aeroEffect;
        private static MindFusion.Drawing.Pen _regularPrintheadPen;
        private bool _highlight;

        /// <summary>
        /// Each object is created only while it is still null, so repeated calls change nothing.
        /// </summary>
        public static void Initialize()
        {
            if (_aeroEffect == null)
            {
                _aeroEffect = new AeroEffect();
                _aeroEffect.Opacity = 0.5f;
                _aeroEffect.ShadeColor = Color.FromArgb(128, 64, 64, 64);
                _aeroEffect.InnerOutlineColor = Color.FromArgb(160, Color.DarkGray);
            }
            if (_regularPrintheadPen == null)
            {
                _regularPrintheadPen = new MindFusion.Drawing.Pen(PrintAreaNode.PrintheadSurfaceColor);
            }
        }

        /// <summary>
        /// InitializeData runs first because on the first node it creates the shared pen; assigning
        /// Pen before it would assign null.
        /// </summary>
        public PrintheadNode(Diagram diagram, NorleRio.PrintMonitor.Model.PrintheadInfo printheadInfo, Rectangle boundRect) : base(diagram, printheadInfo)
        {
            InitializeData(_printheadInfo.Printer.PrintheadType);
            this.Pen = _regularPrintheadPen;

            Bounds = new RectangleF(JetLocationToDocument(boundRect.Location), JetSizeToDocument(boundRect.Size));
            LayerIndex = 0;
        }

        /// <summary>
        /// Only stores the flag; the label, mask and zone nodes read it when they draw.
        /// </summary>
        public bool Highlight { get { return _highlight; } set { _highlight = value; } }

        /// <summary>
        /// Only Y comes from the model; X and size stay as they are.
        /// </summary>
        public override void UpdateNodeBound()
        {
            if (_printheadInfo != null)
            {
                RectangleF rc = this.Bounds;
                rc.Y = JetLocationToDocument(new Point(0, _printheadInfo.Y)).Y;
                this.Bounds = rc;
            }
        }

        /// <summary>
        /// Stores only Y, since the bar moves vertically, and leaves Bounds unchanged. Zone nodes
        /// are matched by the same PrintheadInfo instance and reclamped to the head's new band.
        /// </summary>
        public override void SetBoundInJets(Rectangle rc)
        {
            _printheadInfo.Y = rc.Y;
            PrintCutZoneNode cutZone;
            foreach (var node in base.Parent.Nodes)
            {
                if (node is PrintCutZoneNode)
                {
                    cutZone = node as PrintCutZoneNode;
                    if (cutZone.PrintheadInfo == _printheadInfo)
                        cutZone.ValidateBound();
                }
            }
        }

        /// <summary>
        /// Vertical-only movement with just the Move handle keeps the head in its column. The
        /// tooltip shows the serial number and head index.
        /// </summary>
        protected void InitializeData(NorleRio.PrintMonitor.Model.PrintheadTypeModel printheadType)
        {
            if (_aeroEffect == null)
                Initialize();
            Effects.Add(_aeroEffect);
            HandlesStyle = HandlesStyle.MoveHandle | HandlesStyle.RotateHandle | HandlesStyle.MouseTransform;
            EnabledHandles = AdjustmentHandles.Move;
            AllowIncomingLinks = false;
            AllowOutgoingLinks = false;
            ToolTip = string.Format("{0}\nHead #{1}", _printheadInfo.Printer.SerialNo, _printheadInfo.HeadIndex);
            Constraints.MoveDirection = DirectionConstraint.Vertical;
        }

        /// <summary>
        /// Empty override, so no shadow is drawn.
        /// </summary>
        public override void DrawShadowLocal(IGraphics graphics, RenderOptions options)
        {
        }

        public override void DrawLocal(IGraphics graphics, RenderOptions options)
        {
            base.DrawLocal(graphics, options);

            Image image = NorleRio.Orion.Model.Host.GetSystemImage(NorleRio.Orion.Model.SystemImageEnum.LabelPrinter);
            Brush brush = null;
            if (image != null)
            {
                // An identity colour matrix with the alpha factor at 0.5 draws the image at half
                // opacity.
                float[][] matrixItems ={ 
                       new float[] {1, 0, 0, 0, 0},
                       new float[] {0, 1, 0, 0, 0},
                       new float[] {0, 0, 1, 0, 0},
                       new float[] {0, 0, 0, .5f, 0},
                       new float[] {0, 0, 0, 0, 1}};

                ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(matrixItems);

                ImageAttributes imageAttributes = new ImageAttributes();
                imageAttributes.SetColorMatrix(
                    colorMatrix,
                    ColorMatrixFlag.Default,
                    ColorAdjustType.Bitmap);

                RectangleF srcRect = new RectangleF(0, 0, image.Width, image.Height);
                TextureBrush textureBrush = new TextureBrush(image, srcRect, imageAttributes);
                // Scaling by bounds over image size stretches one tile to cover the node.
                textureBrush.ScaleTransform(Bounds.Width / srcRect.Width, Bounds.Height / srcRect.Height);
                textureBrush.WrapMode = WrapMode.Tile;
                brush = textureBrush;
            }
            else
            {
                brush = new SolidBrush(BackgroundColor);
            }

            RectangleF rc = new RectangleF(PointF.Empty, Bounds.Size);
            if (brush != null)
            {
                graphics.FillRectangle(brush, rc);
                brush.Dispose();
            }
            FontFamily fontFamily;
            try
            {
                // Falls back to Arial when Arial Narrow is not installed, because FontFamily
                // throws for an unknown family name.
                fontFamily = new FontFamily("Arial Narrow");
            }
            catch
            {
                fontFamily = new FontFamily("Arial");
            }
            using (Font font = new Font(fontFamily, 8, FontStyle.Bold))
            {
                StringFormat drawFormat = new StringFormat();
                drawFormat.Alignment = StringAlignment.Center;
                drawFormat.LineAlignment = StringAlignment.Center;

                // After a 270 degree rotation, the rectangle (-Height, 0, Height, Width) maps back
                // onto the node. The text therefore runs along the bar's height, centred both
                // ways.
                graphics.RotateTransform(270);

                Color textColor = this.Highlight ? PrintheadHighlightTextColor : PrintheadTextColor;
                using (Brush textBrush = new SolidBrush(textColor))
                {
                    rc = new RectangleF(-Bounds.Height, 0, Bounds.Height, Bounds.Width);
                    graphics.DrawString(_printheadInfo.ToString(), font, textBrush, rc, drawFormat);
                }
            }
        }
    }
}

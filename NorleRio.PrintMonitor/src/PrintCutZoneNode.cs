/*
 * Represents a printhead's print zones and cut zones as diagram nodes on layer 1, between the
 * label image and its mask. The shared base keeps each zone inside the part of the head's jet band
 * that overlaps the label image. It sizes the zone between a minimum jet count and that band, and
 * converts the model zone's jet rectangle into node bounds. Jet bounds set through SetBoundInJets
 * go to the printhead model, not to Bounds, and ValidateBound reclamps a zone when called after
 * its printhead moves. The two subclasses differ only in painting: a print zone shows the label
 * image beneath it, while a cut zone is hatched.
 */
using System.Linq;
using MindFusion.Diagramming;
using System.Drawing;
using NorleRio.PrintMonitor.Model;
using MindFusion.Drawing;
using System.Drawing.Drawing2D;
using Brush = System.Drawing.Brush;
using SolidBrush = System.Drawing.SolidBrush;
using Pen = System.Drawing.Pen;
using HatchBrush = System.Drawing.Drawing2D.HatchBrush;

namespace NorleRio.PrintMonitor
{
    public class PrintCutZoneNode : PrintAreaNode
    {
        protected LabelImageNode _imageNode;
        protected PrintCutZone _printCutZone;
        protected PrintheadNode _printheadNode;

        public PrintCutZoneNode(Diagram diagram, PrintheadNode printheadNode, PrintCutZone zone, LabelImageNode imageNode)
            : base(diagram, printheadNode.PrintheadInfo)
        {
            _imageNode = imageNode;
            _printCutZone = zone;
            _printheadNode = printheadNode;

            // The minimum size is PrintCutZoneMinSize jets each way. The maximum starts as the
            // label image width by the head's full jet count and is later narrowed by
            // ValidateBound.
            SizeF sz = JetSizeToDocument(new Size(PrintAreaNode.PrintCutZoneMinSize, PrintAreaNode.PrintCutZoneMinSize));
            Constraints.MinWidth = sz.Width;
            Constraints.MinHeight = sz.Height;

            sz = JetSizeToDocument(new Size(imageNode.Image.Width, _printheadInfo.Printer.PrintheadType.Jets));
            Constraints.MaxWidth = sz.Width;
            Constraints.MaxHeight = sz.Height;
            Constraints.KeepInsideParent = true;
            // Clamps the model zone into the head's range and writes it straight to the model,
            // then derives Bounds from it. _printCutZone and _imageNode must be set before this
            // call.
            Rectangle rc = GetValidatedBound();
            _printCutZone.Bounds = rc;

            LayerIndex = 1;
            UpdateNodeBound();
        }

        public PrintheadNode PrintheadNode
        {
            get { return _printheadNode; }
        }
        public PrintCutZone Zone
        {
            get { return _printCutZone; }
            set { _printCutZone = value; }
        }

        /// <summary>
        /// Clamps the size first and the position second, so moving one side back inside the range
        /// cannot push the opposite side out. Example with a range of X 0 to 200 and Y 100 to 164:
        /// zone (190, 90, 30, 80) gets height 64, X 170 and Y 100, giving (170, 100, 30, 64).
        /// Returns Rectangle.Empty if any input is missing.
        /// </summary>
        private Rectangle GetValidatedBound()
        {
            if (_printheadInfo != null && _printCutZone != null && _imageNode != null)
            {
                Rectangle rcHead = GetLabelHeadRangeInJets();
                Rectangle rc = _printCutZone.Bounds;
                if (rc.Height > rcHead.Height)
                    rc.Height = rcHead.Height;
                if (rc.Width > rcHead.Width)
                    rc.Width = rcHead.Width;
                if (rc.Left < rcHead.Left)
                        rc.X = rcHead.Left;
                if (rc.Right > rcHead.Right)
                    rc.X = rcHead.Right - rc.Width;
                if (rc.Top < rcHead.Top)
                    rc.Y = rcHead.Top;
                if (rc.Bottom > rcHead.Bottom)
                    rc.Y = rcHead.Bottom - rc.Height;
                return rc;
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// Reclamps the zone to the head's current range. A changed rectangle goes through
        /// SetBoundInJets to the model, and the maximum size follows the current range.
        /// </summary>
        public void ValidateBound()
        {
            if (_printheadInfo == null || _printCutZone == null || _imageNode == null)
                return;

            Rectangle rcHead = GetLabelHeadRangeInJets();
            Rectangle rc = GetValidatedBound();
            // The comparison skips the model update when the clamped rectangle is unchanged.
            if (rc != _printCutZone.Bounds)
                SetBoundInJets(rc);

            SizeF sz = JetSizeToDocument(rcHead.Size);
            Constraints.MaxWidth = sz.Width;
            Constraints.MaxHeight = sz.Height;
        }

        /// <summary>
        /// Uses the image's pixel size directly as its jet size, starting at the image's jet
        /// location. The head's band spans the image width, starting at the head's Y and covering
        /// its effective jets. If the band does not touch the image, the unclipped band is
        /// returned.
        /// </summary>
        public Rectangle GetLabelHeadRangeInJets()
        {
            Point ptLoc = DocumentLocationToJet(_imageNode.Bounds.Location);
            Rectangle rcImage = new Rectangle(ptLoc, _imageNode.Image.Size);
            Rectangle rcHead = new Rectangle(rcImage.Left, _printheadInfo.Y, rcImage.Width, _printheadInfo.GetEffectiveJets());
            if (rcHead.IntersectsWith(rcImage))
            {
                rcHead = Rectangle.Intersect(rcHead, rcImage);
            }
            return rcHead;
        }

        /// <summary>
        /// Document-unit counterpart of the jet range, except the band starts at X 0 and is clipped
        /// against the image bounds.
        /// </summary>
        public RectangleF GetLabelHeadRange()
        {
            PointF ptLoc = JetLocationToDocument(new Point(0, _printheadInfo.Y));
            SizeF size = JetSizeToDocument(new Size(_imageNode.Image.Width, _printheadInfo.GetEffectiveJets()));
            RectangleF rcHead = new RectangleF(ptLoc, size);
            if (rcHead.IntersectsWith(_imageNode.Bounds))
            {
                rcHead = RectangleF.Intersect(rcHead, _imageNode.Bounds);
            }
            return rcHead;
        }

        /// <summary>
        /// Rebuilds Bounds from the model zone's jet rectangle.
        /// </summary>
        public override void UpdateNodeBound()
        {
            if (_printCutZone != null)
            {
                RectangleF rcReal = new RectangleF(
                    JetLocationToDocument(_printCutZone.Bounds.Location),
                    JetSizeToDocument(_printCutZone.Bounds.Size));
                Bounds = rcReal;
            }
        }

        /// <summary>
        /// Leaves Bounds unchanged; UpdateNodeBound reads the model back into the node.
        /// </summary>
        public override void SetBoundInJets(Rectangle rc)
        {
            if (_printheadInfo != null && _printCutZone != null)
                _printheadInfo.UpdatePrintCutZone(_printCutZone, rc);
        }

        public override string ToString()
        {
            if (_printheadInfo != null && _printCutZone != null)
                return _printheadInfo.ToString() + ": " + _printCutZone.ToString();
            return base.ToString(); 
        }
    }

    public class PrintZoneNode : PrintCutZoneNode
    {
        public PrintZoneNode(Diagram diagram, PrintheadNode printheadNode, PrintCutZone zone, LabelImageNode imageNode)
            : base(diagram, printheadNode, zone, imageNode)
        {
        }

        /// <summary>
        /// Paints the part of the label image under the zone. The node bounds are taken relative to
        /// the image and converted to jets, which serve as pixel coordinates in the image. The
        /// result is tinted with the zone colour, whitened when its head is not highlighted, and
        /// outlined one jet wide.
        /// </summary>
        public override void DrawLocal(IGraphics graphics, RenderOptions options)
        {
            RectangleF rc = new RectangleF(0, 0, Bounds.Width, Bounds.Height);
            if (_imageNode != null)
            {
                RectangleF rcLabel = this.Bounds;
                rcLabel.Offset(-_imageNode.Bounds.Left, -_imageNode.Bounds.Top);
                Rectangle rcPixel = new Rectangle(DocumentLocationToJet(rcLabel.Location), DocumentSizeToJet(rcLabel.Size));
                graphics.DrawImage(_imageNode.Image, rc, rcPixel, GraphicsUnit.Pixel);
            }

            using(Brush brushZone = new SolidBrush(PrintAreaNode.PrintZoneColor))
                graphics.FillRectangle(brushZone, rc);
            if (_printheadNode == null || !_printheadNode.Highlight)
                graphics.FillRectangle(PrintAreaNode.NonHighlightMaskBrush, rc);
            SizeF sz = JetSizeToDocument(new Size(1, 1));
            using(Pen pen = new Pen(PrintAreaNode.PrintCutZoneBorderColor, sz.Width))
                graphics.DrawRectangle(pen, rc);
        }
    }

    public class CutZoneNode : PrintCutZoneNode
    {
        public CutZoneNode(Diagram diagram, PrintheadNode printheadNode, PrintCutZone zone, LabelImageNode imageNode)
            : base(diagram, printheadNode, zone, imageNode)
        {
        }

        /// <summary>
        /// Uses a hatched fill, whitened when its head is not highlighted, with a dotted border one
        /// jet wide.
        /// </summary>
        public override void DrawLocal(IGraphics graphics, RenderOptions options)
        {
            RectangleF rc = new RectangleF(0, 0, Bounds.Width, Bounds.Height);
            using (Brush brush = new HatchBrush(HatchStyle.ForwardDiagonal, PrintAreaNode.PrintCutZoneForeColor, PrintAreaNode.PrintCutZoneBackColor))
                graphics.FillRectangle(brush, rc);
            if (_printheadNode == null || !_printheadNode.Highlight)
                graphics.FillRectangle(PrintAreaNode.NonHighlightMaskBrush, rc);
            
            SizeF sz = JetSizeToDocument(new Size(1, 1));
            Pen pen = new Pen(PrintAreaNode.PrintCutZoneBorderColor, sz.Width);
            try
            {
                pen.DashStyle = DashStyle.Dot;
                graphics.DrawRectangle(pen, rc);
            }
            finally
            {
                if (pen != null)
                    pen.Dispose();
            }
        }
    }
}

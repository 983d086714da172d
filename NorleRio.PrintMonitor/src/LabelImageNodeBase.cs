/*
 * Draws the label image layer and the mask layer that sit under and over the printhead nodes on a
 * diagram. Both node types share a base that holds the same printhead list, locks the node and
 * removes its handles and links. The image node fills the gaps between printheads with a
 * background tint, and tints the highlighted printhead's band when that head has no print zones.
 * The mask node draws each printhead's boundary lines and whitens every band not covered by the
 * highlighted printhead. Each draw pass reads the printheads sorted by their top edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MindFusion.Diagramming;
using MindFusion.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing;
using Brush = System.Drawing.Brush;
using SolidBrush = System.Drawing.SolidBrush;
using Pen = System.Drawing.Pen;

namespace NorleRio.PrintMonitor
{
    /// <summary>
    /// Base for non-interactive overlay nodes. The printhead list is kept by reference, so later
    /// changes to the caller's list show up on the next repaint.
    /// </summary>
    public class LabelImageNodeBase : ShapeNode
    {
        protected IList<PrintheadNode> _printheadNodes;

        public LabelImageNodeBase(Diagram diagram, IList<PrintheadNode> printheadNodes) : base(diagram)
        {
            _printheadNodes = printheadNodes;

            AllowIncomingLinks = false;
            AllowOutgoingLinks = false;
            HandlesStyle = HandlesStyle.None;
            EnabledHandles = AdjustmentHandles.None;
            base.Locked = true;
        }

        /// <summary>
        /// Returns the first printhead flagged as highlighted, or null when the list is null or no
        /// head is flagged.
        /// </summary>
        protected PrintheadNode GetHighlightPrintheadNode()
        {
            if (_printheadNodes != null)
            {
                foreach (var node in _printheadNodes)
                {
                    if (node.Highlight)
                        return node;
                }
            }
            return null;
        }
        /// <summary>
        /// Builds a new list ordered by top edge so drawing can walk the printheads from top to
        /// bottom. The stored list keeps its own order, and a null list gives an empty result.
        /// </summary>
        protected IList<PrintheadNode> GetPrintheadNodesList()
        {
            List<PrintheadNode> list = new List<PrintheadNode>();
            if (_printheadNodes != null)
            {
                list.AddRange(_printheadNodes);
                list.Sort((x, y) => x.Bounds.Top.CompareTo(y.Bounds.Top));
            }
            return list;
        }
    }

    public class LabelImageNode : LabelImageNodeBase
    {
        /// <summary>
        /// Layer 0 and ZBottom put the image beneath the zone nodes on layer 1 and the mask on
        /// layer 2. The 100 by 100 size is only a starting size before the node is fitted to the
        /// image.
        /// </summary>
        public LabelImageNode(Diagram diagram, Image image, PointF location, IList<PrintheadNode> printheadNodes)
            : base(diagram, printheadNodes)
        {
            Image = image;
            Bounds = new RectangleF(location, new SizeF(100, 100));
            ResizeToFitImage();
            LayerIndex = 0;
            ZBottom(true);
        }

        public override void DrawLocal(IGraphics graphics, RenderOptions options)
        {
            base.DrawLocal(graphics, options);

            // Nothing is drawn over the image unless a printhead is highlighted. The count check
            // also guarantees that the loop below runs, so nodeX is set when the tail is filled.
            if(_printheadNodes == null || _printheadNodes.Count == 0)
                return;

            PrintheadNode node = GetHighlightPrintheadNode();
            if (node == null)
                return;

            IList<PrintheadNode> list = GetPrintheadNodesList();
            using (Brush brushZone = new SolidBrush(PrintAreaNode.PrintZoneColor))
            using(Brush brushBack = new SolidBrush(PrintAreaNode.BackgroundColor))
            {
                // rcZone spans the node width and walks downward. Example with the image at Y 0,
                // 300 tall, and heads at 50 to 150 and 200 to 250: background fills 0 to 50, the
                // first head's band is left alone or tinted, background fills 150 to 200, and the
                // tail fills 250 to 300.
                RectangleF rcZone = new RectangleF(0, 0, Bounds.Width, Bounds.Height);
                RectangleF rc;
                PrintheadNode nodeX = null;
                for (int i = 0; i < list.Count; i++)
                {
                    nodeX = list[i];
                    // Only the gap between the previous head's bottom and this head's top gets the
                    // background. Touching or overlapping heads leave no gap to fill.
                    if (rcZone.Top < nodeX.Bounds.Top)
                    {
                        rc = nodeX.Bounds;
                        rcZone.Height = rc.Top - rcZone.Top;
                        //Surface not inside images
                        if (rcZone.Bottom > Bounds.Bottom)
                            rcZone.Height = rcZone.Height - (rcZone.Bottom - Bounds.Bottom);
                        graphics.FillRectangle(brushBack, rcZone);
                    }

                    rc = nodeX.Bounds;
                    rcZone.Y = rc.Top;
                    rc = nodeX.Bounds;
                    rcZone.Height = rc.Height;
                    // Heads that have print zones are left untinted here. For a head without
                    // zones, the band is clipped to the image and tinted only if that head is
                    // highlighted.
                    if (nodeX.PrintheadInfo.GetPrintZoneCount() == 0)
                    {
                        rc = nodeX.Bounds;
                        rcZone.Y = Math.Max(rc.Top, Bounds.Top);
                        rc = nodeX.Bounds;
                        rcZone.Height = Math.Min(rc.Bottom, Bounds.Bottom) - rcZone.Y;
                        if(nodeX.Highlight)
                            graphics.FillRectangle(brushZone, rcZone);
                    }
                    rc = nodeX.Bounds;
                    // The next gap starts at this head's bottom edge.
                    rcZone.Y = rc.Bottom;
                }
                // Fills whatever part of the image lies below the last head in top order.
                rc = nodeX.Bounds;
                if (rc.Bottom < Bounds.Bottom)
                {
                    rcZone.Height = Bounds.Bottom - nodeX.Bounds.Bottom;
                    graphics.FillRectangle(brushBack, rcZone);
                }
            }
        }
    }

    public class LabelMaskNode : LabelImageNodeBase
    {
        /// <summary>
        /// Layer 2 and ZTop keep the mask above the image and zone nodes.
        /// </summary>
        public LabelMaskNode(Diagram diagram, RectangleF bounds, IList<PrintheadNode> printheadNodes)
            : base(diagram, printheadNodes)
        {
            Bounds = bounds;
            LayerIndex = 2;
            ZTop(true);
        }

        public override void DrawLocal(IGraphics graphics, RenderOptions options)
        {
            if (_printheadNodes == null)
                return;

            IList<PrintheadNode> list = GetPrintheadNodesList();

            // Each printhead gets a line at its top edge and one at its bottom edge, shifted to
            // node-local Y. The highlighted head's lines are solid and the others are dotted.
            using (Pen pen = new Pen(PrintAreaNode.PrintheadBoundaryColor, 1))
            {
                foreach (var node in list)
                {
                    pen.DashStyle = node.Highlight ? DashStyle.Solid : DashStyle.Dot;
                    var y = node.Bounds.Top - Bounds.Top;
                    graphics.DrawLine(pen, 0, y, Bounds.Width, y);

                    y = node.Bounds.Bottom - Bounds.Top;
                    graphics.DrawLine(pen, 0, y, Bounds.Width, y);
                }
            }
            // Collects the bands of non-highlighted heads, clipped to the mask, and merges bands
            // that touch or overlap. Because the list is sorted by top, a band that starts below
            // the current run's bottom closes that run. Example: bands 0 to 100, 80 to 150 and 200
            // to 250 become 0 to 150 and 200 to 250.
            List<RectangleF> rcMaskList = new List<RectangleF>();
            RectangleF rcMask = RectangleF.Empty;
            RectangleF rcHighLight = RectangleF.Empty;
            foreach (var node in list)
            {
                RectangleF rc = Bounds;
                rc.Y = Math.Max(node.Bounds.Top, Bounds.Top) - Bounds.Top;
                rc.Height = Math.Min(node.Bounds.Bottom, Bounds.Bottom) - rc.Y;
                // The highlighted band is kept aside. If several heads are highlighted, the last
                // one in top order wins.
                if (node.Highlight)
                    rcHighLight = rc;
                else if (rcMask.IsEmpty)
                    rcMask = rc;
                else if (rcMask.Bottom >= rc.Top)
                    rcMask = RectangleF.Union(rcMask, rc);
                else
                {
                    rcMaskList.Add(rcMask);
                    rcMask = rc;
                }
            }
            // Adds the run that is still open after the loop.
            if (!rcMask.IsEmpty)
                rcMaskList.Add(rcMask);
            float fValue;
            // Each merged band is filled except where it lies under the highlighted band.
            // Continuing the example with the highlight at 120 to 220: in the band 0 to 150, 0 to
            // 120 is filled and the rest is dropped; the band 200 to 250 is trimmed to 220 to 250
            // and then filled.
            for (int i = 0; i < rcMaskList.Count; i++)
            {
                rcMask = rcMaskList[i];
                // A band that lies entirely under the highlight is not masked.
                if (rcHighLight.Contains(rcMask))
                    continue;

                if (rcHighLight.IntersectsWith(rcMask))
                {
                    // The part above the highlight is filled at once, then the band is cut down to
                    // start at the highlight's top.
                    if (rcHighLight.Top > rcMask.Top)
                    {
                        fValue = rcHighLight.Top - rcMask.Top;
                        RectangleF rc = rcMask;
                        rc.Height = fValue;
                        graphics.FillRectangle(PrintAreaNode.NonHighlightMaskBrush, rc);
                        rcMask.Y += fValue;
                        rcMask.Height -= fValue;
                    }
                    // Only what lies below the highlight is kept. If the highlight reaches the
                    // band's bottom, nothing is left to fill.
                    if (rcHighLight.Bottom < rcMask.Bottom)
                    {
                        fValue = rcHighLight.Bottom - rcMask.Top;
                        rcMask.Y += fValue;
                        rcMask.Height -= fValue;
                    }
                    else
                        rcMask = RectangleF.Empty;
                }
                if (!rcMask.IsEmpty)
                    graphics.FillRectangle(PrintAreaNode.NonHighlightMaskBrush, rcMask);
            }
        }
    }
}

/*
 * Supplies the colours, brushes and sizes shared by the printhead, zone and label nodes, plus a
 * base node that ties a diagram node to a printhead model. Its conversions scale between printhead
 * jets and document units using the screen DPI and the printhead type's DPI. Subclasses override
 * UpdateNodeBound and SetBoundInJets to keep node bounds and model in step.
 */
using MindFusion.Diagramming;
using MindFusion.Drawing;
using NorleRio.PrintMonitor.Model;
using System.Drawing;
using Brush = System.Drawing.Brush;
using SolidBrush = System.Drawing.SolidBrush;

namespace NorleRio.PrintMonitor
{
    public class PrintAreaNode : ShapeNode
    {
        public static Color BackgroundColor = Color.FromArgb(64,Color.DarkGray);
        public static Color PrintheadSurfaceColor = Color.FromArgb(64, 64, 64, 64);
        public static Color PrintheadBoundaryColor = Color.FromArgb(160, Color.Red);
        public static Color PrintheadTextColor = Color.FromArgb(192, 128, 128, 128);
        public static Color PrintheadHighlightTextColor = Color.FromArgb(192, Color.DarkRed);
        public static Color PrintZoneColor = Color.FromArgb(128, Color.PaleGreen);
        public static Color PrintCutZoneBorderColor = Color.DimGray;
        public static Color PrintCutZoneBackColor = Color.FromArgb(128, Color.Crimson);
        public static Color PrintCutZoneForeColor = Color.FromArgb(96, Color.White);
        public static int PrintHeadMinPrintJets = 8;
        public static int PrintCutZoneMinSize = 4;
        /// <summary>
        /// A single brush used by every node for the whitening mask. Callers use it directly and
        /// must not dispose it.
        /// </summary>
        public static Brush NonHighlightMaskBrush = new SolidBrush(Color.FromArgb(128,Color.WhiteSmoke));
        protected PrintheadInfo _printheadInfo;

        public PrintAreaNode(Diagram diagram, PrintheadInfo printheadInfo)
            : base(diagram)
        {
            _printheadInfo = printheadInfo;
        }

        public PrintheadInfo PrintheadInfo
        {
            get { return _printheadInfo; }
        }

        public override string ToString()
        {
            if (_printheadInfo == null)
                return base.ToString();
            // Appends the model's Y offset to the model's own text.
            return _printheadInfo.ToString() + " Y: " + _printheadInfo.Y;
        }

        /// <summary>
        /// Does nothing here; subclasses rebuild Bounds from their model.
        /// </summary>
        public virtual void UpdateNodeBound() { }

        /// <summary>
        /// Converts a jet rectangle to document units and applies it as the node's bounds.
        /// Subclasses may send it to the model instead.
        /// </summary>
        public virtual void SetBoundInJets(Rectangle rc) 
        {
            RectangleF rcReal = new RectangleF(JetLocationToDocument(rc.Location), JetSizeToDocument(rc.Size));
            Bounds = rcReal;
        }

        public Rectangle GetBoundInJets() 
        {
            RectangleF rcReal = this.Bounds;
            Rectangle rc = new Rectangle();
            rc.Location = DocumentLocationToJet(rcReal.Location);
            rc.Size = DocumentSizeToJet(rcReal.Size);
            return rc;
        }

        /// <summary>
        /// The result is jets times screen DPI divided by head DPI. For example, with a 600 DPI
        /// head and a 96 DPI screen, 600 jets become 96 units.
        /// </summary>
        public SizeF JetSizeToDocument(Size size)
        {
            return new SizeF(
                size.Width * Host.ScreenDpiX / _printheadInfo.Printer.PrintheadType.DpiX,
                size.Height * Host.ScreenDpiY / _printheadInfo.Printer.PrintheadType.DpiY);

        }

        public PointF JetLocationToDocument(Point loc)
        {
            return new PointF(
                loc.X * Host.ScreenDpiX / _printheadInfo.Printer.PrintheadType.DpiX,
                loc.Y * Host.ScreenDpiY / _printheadInfo.Printer.PrintheadType.DpiY);
        }

        /// <summary>
        /// This is the inverse of JetLocationToDocument, rounded to the nearest whole jet, so a
        /// round trip can shift a value by up to half a jet.
        /// </summary>
        public Point DocumentLocationToJet(PointF loc)
        {
            return Point.Round(new PointF(
                loc.X * _printheadInfo.Printer.PrintheadType.DpiX / Host.ScreenDpiX,
                loc.Y * _printheadInfo.Printer.PrintheadType.DpiY / Host.ScreenDpiY));
        }

        public Size DocumentSizeToJet(SizeF size)
        {
            return Size.Round(new SizeF(
                size.Width * _printheadInfo.Printer.PrintheadType.DpiX / Host.ScreenDpiX,
                size.Height * _printheadInfo.Printer.PrintheadType.DpiY / Host.ScreenDpiY));

        }

        /// <summary>
        /// Searches the parent's nodes for the first highlighted printhead, so it needs no
        /// printhead list of its own.
        /// </summary>
        public PrintheadNode GetHighlightPrintheadNode()
        {
            PrintheadNode node;
            foreach (var nodeX in base.Parent.Nodes)
            {
                node = nodeX as PrintheadNode;
                if (node != null && node.Highlight)
                    return node;
            }
            return null;
        }
    }
}

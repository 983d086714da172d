// Stand-in for MindFusion.Drawing (MindFusion Diagramming for WinForms): the pens, brushes and the
// IGraphics drawing surface that the diagram items draw on. IGraphics is implemented over
// System.Drawing.Graphics.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace MindFusion.Drawing
{
    /// <summary>The drawing surface handed to items; members mirror System.Drawing.Graphics.</summary>
    public interface IGraphics
    {
        SmoothingMode SmoothingMode { get; set; }
        InterpolationMode InterpolationMode { get; set; }
        PixelOffsetMode PixelOffsetMode { get; set; }
        float DpiX { get; }
        float DpiY { get; }

        GraphicsState Save();
        void Restore(GraphicsState state);
        void TranslateTransform(float dx, float dy);
        void RotateTransform(float angle);

        void DrawLine(System.Drawing.Pen pen, float x1, float y1, float x2, float y2);
        void DrawLine(System.Drawing.Pen pen, PointF pt1, PointF pt2);
        void DrawLines(System.Drawing.Pen pen, PointF[] points);
        void DrawRectangle(System.Drawing.Pen pen, RectangleF rect);
        void DrawRectangle(System.Drawing.Pen pen, float x, float y, float width, float height);
        void DrawEllipse(System.Drawing.Pen pen, RectangleF rect);
        void DrawArc(System.Drawing.Pen pen, RectangleF rect, float startAngle, float sweepAngle);
        void FillRectangle(System.Drawing.Brush brush, RectangleF rect);
        void FillRectangle(System.Drawing.Brush brush, float x, float y, float width, float height);
        void FillRectangles(System.Drawing.Brush brush, RectangleF[] rects);
        void FillEllipse(System.Drawing.Brush brush, RectangleF rect);
        void DrawString(string s, Font font, System.Drawing.Brush brush, RectangleF layoutRectangle);
        void DrawString(string s, Font font, System.Drawing.Brush brush, RectangleF layoutRectangle, StringFormat format);
        void DrawString(string s, Font font, System.Drawing.Brush brush, float x, float y);
        SizeF MeasureString(string text, Font font);
        void DrawImage(Image image, float x, float y);
        void DrawImage(Image image, float x, float y, float width, float height);
        void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit);
        void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, ImageAttributes imageAttr);
    }

    /// <summary>IGraphics over a System.Drawing.Graphics.</summary>
    internal sealed class GdiGraphics : IGraphics
    {
        private readonly Graphics _g;

        public GdiGraphics(Graphics g) { _g = g; }

        public SmoothingMode SmoothingMode { get { return _g.SmoothingMode; } set { _g.SmoothingMode = value; } }
        public InterpolationMode InterpolationMode { get { return _g.InterpolationMode; } set { _g.InterpolationMode = value; } }
        public PixelOffsetMode PixelOffsetMode { get { return _g.PixelOffsetMode; } set { _g.PixelOffsetMode = value; } }
        public float DpiX { get { return _g.DpiX; } }
        public float DpiY { get { return _g.DpiY; } }

        public GraphicsState Save() { return _g.Save(); }
        public void Restore(GraphicsState state) { _g.Restore(state); }
        public void TranslateTransform(float dx, float dy) { _g.TranslateTransform(dx, dy); }
        public void RotateTransform(float angle) { _g.RotateTransform(angle); }

        public void DrawLine(System.Drawing.Pen pen, float x1, float y1, float x2, float y2) { _g.DrawLine(pen, x1, y1, x2, y2); }
        public void DrawLine(System.Drawing.Pen pen, PointF pt1, PointF pt2) { _g.DrawLine(pen, pt1, pt2); }
        public void DrawLines(System.Drawing.Pen pen, PointF[] points) { _g.DrawLines(pen, points); }
        public void DrawRectangle(System.Drawing.Pen pen, RectangleF rect) { _g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height); }
        public void DrawRectangle(System.Drawing.Pen pen, float x, float y, float width, float height) { _g.DrawRectangle(pen, x, y, width, height); }
        public void DrawEllipse(System.Drawing.Pen pen, RectangleF rect) { _g.DrawEllipse(pen, rect); }
        public void DrawArc(System.Drawing.Pen pen, RectangleF rect, float startAngle, float sweepAngle) { _g.DrawArc(pen, rect, startAngle, sweepAngle); }
        public void FillRectangle(System.Drawing.Brush brush, RectangleF rect) { _g.FillRectangle(brush, rect); }
        public void FillRectangle(System.Drawing.Brush brush, float x, float y, float width, float height) { _g.FillRectangle(brush, x, y, width, height); }
        /// <summary>
        /// An empty array is skipped here, while System.Drawing.Graphics.FillRectangles throws for
        /// an empty array, so callers may pass one without checking.
        /// </summary>
        public void FillRectangles(System.Drawing.Brush brush, RectangleF[] rects) { if (rects.Length > 0) _g.FillRectangles(brush, rects); }
        public void FillEllipse(System.Drawing.Brush brush, RectangleF rect) { _g.FillEllipse(brush, rect); }
        public void DrawString(string s, Font font, System.Drawing.Brush brush, RectangleF layoutRectangle) { _g.DrawString(s, font, brush, layoutRectangle); }
        public void DrawString(string s, Font font, System.Drawing.Brush brush, RectangleF layoutRectangle, StringFormat format) { _g.DrawString(s, font, brush, layoutRectangle, format); }
        public void DrawString(string s, Font font, System.Drawing.Brush brush, float x, float y) { _g.DrawString(s, font, brush, x, y); }
        public SizeF MeasureString(string text, Font font) { return _g.MeasureString(text, font); }
        public void DrawImage(Image image, float x, float y) { _g.DrawImage(image, x, y); }
        public void DrawImage(Image image, float x, float y, float width, float height) { _g.DrawImage(image, x, y, width, height); }
        public void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit) { _g.DrawImage(image, destRect, srcRect, srcUnit); }
        public void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, ImageAttributes imageAttr) { _g.DrawImage(image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, imageAttr); }
    }

    /// <summary>A pen description; a GDI+ pen is made from it when drawing.</summary>
    public class Pen
    {
        public Pen(Color color) : this(color, 0) { }

        public Pen(Color color, float width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; set; }
        /// <summary>Width in document units; 0 draws one device pixel wide.</summary>
        public float Width { get; set; }
        public float[] DashPattern { get; set; }

        internal System.Drawing.Pen CreateGdiPen()
        {
            System.Drawing.Pen pen = new System.Drawing.Pen(Color, Width);
            if (DashPattern != null && DashPattern.Length > 0)
                pen.DashPattern = DashPattern;
            return pen;
        }
    }

    /// <summary>A brush description; a GDI+ brush is made from it when drawing.</summary>
    public abstract class Brush
    {
        internal abstract System.Drawing.Brush CreateGdiBrush(RectangleF bounds);
    }

    public class SolidBrush : Brush
    {
        public SolidBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        internal override System.Drawing.Brush CreateGdiBrush(RectangleF bounds)
        {
            return new System.Drawing.SolidBrush(Color);
        }
    }
}

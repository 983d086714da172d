using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// A picture on the message: a shape Orion draws (line, horizontal/vertical line, rectangle,
    /// ellipse) or a picture file. The source hint is what the user chose: a file path, or for a
    /// shape a hint "orion_line,thickness", "orion_horizontal_vertical_line",
    /// "orion_rectangle,thickness,fill", "orion_circle_or_ellipse,thickness,fill". A chosen file
    /// is kept with the message (MessageModel original graphics, SourceGraphicFileName relative to
    /// the message folder). The picture is scaled to GraphicSize and made black and white at the
    /// gray level threshold (-1: worked out from the picture). On save the printer's BMP is written
    /// beside the message ("Graphic" property).
    /// </summary>
    public class GraphicElementModel : ElementModel
    {
        public static string IdPrefix = "Graphic";

        /// <summary>
        /// Name (in the temp folder) of the bitmap an element is turned into, {0} the date.
        /// </summary>
        public const string ElementConvertGraphicFileName = "ElementToGraphic_{0}.bmp";

        /// <summary>
        /// These are property-list keys. Each must also be in GraphicPropertyList to count as a
        /// valid name for this element.
        /// </summary>
        public static string PROP_GRAPHIC_SOURCEHINT = "Source Graphic Hint";
        public static string PROP_GRAPHIC_SOURCEFILE = "Source Graphic";
        public static string PROP_GRAPHIC_WIDTH = "Graphic Width";
        public static string PROP_GRAPHIC_HEIGHT = "Graphic Height";
        public static string PROP_GRAPHIC_KEEPASPECTRATIO = "Keep Aspect Ratio";
        public static string PROP_GRAPHIC_RESIZEBYPIXEL = "Resize By Pixel";
        public static string PROP_GRAPHIC_GRAYLEVELTHRESHOLD = "Gray Level Threshold";
        public static string PROP_GRAPHIC_DBFIELDKEEPORIGINALSIZE = "DB Field Keep Original Size";

        const string ORION_LINE = "orion_line";
        const string ORION_HVLINE = "orion_horizontal_vertical_line";
        const string ORION_RECTANGLE = "orion_rectangle";
        const string ORION_ELLIPSE = "orion_circle_or_ellipse";

        /// <summary>
        /// This is declared after the PROP_ fields because static initializers run in text order.
        /// Moved above them, it would be filled with nulls.
        /// </summary>
        static string[] GraphicPropertyList =
        {
            PROP_GRAPHIC_FILENAME, PROP_GRAPHIC_SOURCEHINT, PROP_GRAPHIC_SOURCEFILE, PROP_GRAPHIC_WIDTH, PROP_GRAPHIC_HEIGHT,
            PROP_GRAPHIC_KEEPASPECTRATIO, PROP_GRAPHIC_RESIZEBYPIXEL, PROP_GRAPHIC_GRAYLEVELTHRESHOLD, PROP_GRAPHIC_DBFIELDKEEPORIGINALSIZE,
        };

        /// <summary>
        /// -1 means not worked out yet. Reset sets it back to -1.
        /// </summary>
        private int _autoGrayLevelThreshold = -1;

        protected GraphicElementModel()
        {
        }

        public GraphicElementModel(MessageModel.PrintheadData printheadData)
            : base(printheadData)
        {
        }

        #region Orion shapes

        /// <summary>
        /// Thickness below 1 becomes 1, e.g. 0 gives "orion_line,1". fill is not written, so
        /// GetOrionGraphicFill is always false for a line.
        /// </summary>
        public static string GenerateOrionGraphicType_Line(int lineThickness, bool fill = false)
        {
            return string.Format("{0},{1}", ORION_LINE, Math.Max(1, lineThickness));
        }

        /// <summary>
        /// Has no thickness or fill: this shape always fills its whole box.
        /// </summary>
        public static string GenerateOrionGraphicType_HorzVertLine()
        {
            return ORION_HVLINE;
        }

        /// <summary>
        /// E.g. (3, true) gives "orion_rectangle,3,1". Thickness below 1 is stored as 1.
        /// </summary>
        public static string GenerateOrionGraphicType_Rectangle(int lineThickness, bool fill = false)
        {
            return string.Format("{0},{1},{2}", ORION_RECTANGLE, Math.Max(1, lineThickness), fill ? 1 : 0);
        }

        public static string GenerateOrionGraphicType_Ellipse(int lineThickness, bool fill = false)
        {
            return string.Format("{0},{1},{2}", ORION_ELLIPSE, Math.Max(1, lineThickness), fill ? 1 : 0);
        }

        static string[] SplitHint(string hint)
        {
            // A null hint splits to a single empty part, so [0] always exists.
            return (hint ?? string.Empty).Split(',');
        }

        /// <summary>
        /// The hint names a shape Orion draws rather than a file.
        /// </summary>
        public static bool IsOrionGraphicData(string hint)
        {
            // Only the first part names the kind. Spaces around it are ignored, but case is not.
            string kind = SplitHint(hint)[0].Trim();
            return kind == ORION_LINE || kind == ORION_HVLINE || kind == ORION_RECTANGLE || kind == ORION_ELLIPSE;
        }

        public static bool GetOrionGraphicFill(string hint)
        {
            string[] parts = SplitHint(hint);
            // The shape is filled only when the third part is exactly "1" after trimming. A
            // missing part or any other value means no fill.
            return parts.Length > 2 && parts[2].Trim() == "1";
        }

        public static int GetOrionGraphicLineThickness(string hint)
        {
            string[] parts = SplitHint(hint);
            int thickness;
            // A missing, non-numeric, zero or negative thickness all give 1.
            if (parts.Length > 1 && GeneralUtility.TryParseStringToInt32(parts[1].Trim(), out thickness) && thickness > 0) return thickness;
            return 1;
        }

        #endregion

        #region Properties

        public override string ElementIdPrefix
        {
            get { return IdPrefix; }
        }

        public override Color ForeColor
        {
            get { return PaintTheme.GraphicElementColor; }
        }

        public override bool AllowPrintheadSpan
        {
            get { return true; }
        }

        public override bool AllowTint
        {
            get { return true; }
        }

        public override bool IsEmpty
        {
            // Empty means nothing chosen, whether file or shape.
            get { return string.IsNullOrEmpty(SourceGraphicFileNameHint); }
        }

        public bool IsOrionGraphic
        {
            get { return IsOrionGraphicData(SourceGraphicFileNameHint); }
        }

        public GraphicElementDataFormatEnum Format
        {
            get
            {
                string hint = SourceGraphicFileNameHint;
                // A shape is told by the hint's first part. Otherwise the extension decides, in
                // any case, and unknown extensions count as ordinary picture files.
                if (string.IsNullOrEmpty(hint)) return GraphicElementDataFormatEnum.UNINITIALIZED;
                if (IsOrionGraphicData(hint))
                {
                    string kind = SplitHint(hint)[0].Trim();
                    if (kind == ORION_LINE) return GraphicElementDataFormatEnum.Line;
                    if (kind == ORION_HVLINE) return GraphicElementDataFormatEnum.HorizontalVerticalLine;
                    if (kind == ORION_RECTANGLE) return GraphicElementDataFormatEnum.Rectangle;
                    return GraphicElementDataFormatEnum.Ellipse;
                }
                string ext = Path.GetExtension(hint).ToLowerInvariant();
                if (ext == ".emf") return GraphicElementDataFormatEnum.EMF;
                if (ext == ".wmf") return GraphicElementDataFormatEnum.WMF;
                return GraphicElementDataFormatEnum.GraphicFile;
            }
        }

        /// <summary>
        /// What the user chose: a picture file, or an Orion shape hint. A file is stored with the
        /// message when the element is on one.
        /// </summary>
        public string SourceGraphicFileNameHint
        {
            get { return _properties.GetProperty(PROP_GRAPHIC_SOURCEHINT, string.Empty); }
            set
            {
                PropertyList p = new PropertyList();
                p.SetProperty(PROP_GRAPHIC_SOURCEHINT, value);
                if (!string.IsNullOrEmpty(value) && !IsOrionGraphicData(value))
                {
                    p.SetProperty(PROP_GRAPHIC_SOURCEFILE, StoreSourceFile(value));
                    if (GraphicSize.IsEmpty)
                    {
                        Size size = GetSourceImageSize(value);
                        if (!size.IsEmpty)
                        {
                            p.SetProperty(PROP_GRAPHIC_WIDTH, size.Width);
                            p.SetProperty(PROP_GRAPHIC_HEIGHT, size.Height);
                        }
                    }
                }
                else
                {
                    // A shape or an empty hint clears the stored file name.
                    p.SetProperty(PROP_GRAPHIC_SOURCEFILE, string.Empty);
                    if (!string.IsNullOrEmpty(value) && GraphicSize.IsEmpty)
                    {
                        int jets = _printheadData != null ? _printheadData.Jets : 32;
                        p.SetProperty(PROP_GRAPHIC_WIDTH, jets);
                        p.SetProperty(PROP_GRAPHIC_HEIGHT, jets);
                    }
                }
                SetProperties(p);
            }
        }

        /// <summary>
        /// The stored copy of the source file, relative to the message folder.
        /// </summary>
        public string SourceGraphicFileName
        {
            get { return _properties.GetProperty(PROP_GRAPHIC_SOURCEFILE, string.Empty); }
            set { SetProperty(PROP_GRAPHIC_SOURCEFILE, value); }
        }

        /// <summary>
        /// The file the user first chose.
        /// </summary>
        public string OriginalGraphicFileName
        {
            // Empty for a shape.
            get { return IsOrionGraphic ? string.Empty : SourceGraphicFileNameHint; }
        }

        /// <summary>
        /// The printer's BMP of the element, relative to the message folder (set on save).
        /// </summary>
        public string GraphicFileName
        {
            get { return _properties.GetProperty(PROP_GRAPHIC_FILENAME, string.Empty); }
        }

        public string MessageFileFolder
        {
            get
            {
                // Empty when the element is on no message or the message has no folder. Otherwise
                // it is normalized, because callers append file names to it directly.
                if (_printheadData == null || _printheadData.PrinterData == null || _printheadData.PrinterData.Message == null) return string.Empty;
                string folder = _printheadData.PrinterData.Message.MessageFileFolder;
                return string.IsNullOrEmpty(folder) ? string.Empty : FileIOUtility.NormalizeFolderName(folder);
            }
        }

        /// <summary>
        /// Size the picture is printed at, in dots.
        /// </summary>
        public Size GraphicSize
        {
            // 0 x 0 until set. A width or height of 0 means no size has been chosen yet.
            get { return new Size(_properties.GetIntProperty(PROP_GRAPHIC_WIDTH, 0), _properties.GetIntProperty(PROP_GRAPHIC_HEIGHT, 0)); }
            set
            {
                PropertyList p = new PropertyList();
                p.SetProperty(PROP_GRAPHIC_WIDTH, value.Width);
                p.SetProperty(PROP_GRAPHIC_HEIGHT, value.Height);
                SetProperties(p);
            }
        }

        /// <summary>
        /// Size of the source picture in pixels (a shape: its size).
        /// </summary>
        public Size SourceGraphicSize
        {
            get
            {
                // A shape has no file, so its source size is its printed size.
                if (IsOrionGraphic) return GraphicSize;
                string file = GetSourceFileFullName();
                return File.Exists(file) ? GetSourceImageSize(file) : Size.Empty;
            }
        }

        public bool KeepAspectRatio
        {
            get { return _properties.GetBoolProperty(PROP_GRAPHIC_KEEPASPECTRATIO, false); }
            set { SetProperty(PROP_GRAPHIC_KEEPASPECTRATIO, value); }
        }

        public bool ResizeByPixel
        {
            get { return _properties.GetBoolProperty(PROP_GRAPHIC_RESIZEBYPIXEL, true); }
            set { SetProperty(PROP_GRAPHIC_RESIZEBYPIXEL, value); }
        }

        /// <summary>
        /// Gray level (0-255) below which a pixel prints; -1 works it out from the picture.
        /// </summary>
        public int GrayLevelThreshold
        {
            get { return _properties.GetIntProperty(PROP_GRAPHIC_GRAYLEVELTHRESHOLD, -1); }
            set { SetProperty(PROP_GRAPHIC_GRAYLEVELTHRESHOLD, value); }
        }

        /// <summary>
        /// The level worked out the last time the picture was made black and white.
        /// </summary>
        public int AutoGrayLevelThreshold
        {
            get
            {
                // Not worked out yet: render once only to run the threshold step, then drop the
                // bitmap. For a shape or a failed render it stays unset and 128 is returned.
                if (_autoGrayLevelThreshold < 0)
                {
                    using (Bitmap b = GenerateOriginalBitmap(ElementDisplayFormatEnum.RealData)) { }
                }
                return _autoGrayLevelThreshold < 0 ? 128 : _autoGrayLevelThreshold;
            }
        }

        /// <summary>
        /// A picture from a database field keeps its own size instead of the element's.
        /// </summary>
        public bool DBFieldKeepOriginalResize
        {
            get { return _properties.GetBoolProperty(PROP_GRAPHIC_DBFIELDKEEPORIGINALSIZE, false); }
            set { SetProperty(PROP_GRAPHIC_DBFIELDKEEPORIGINALSIZE, value); }
        }

        #endregion

        #region Source file

        string StoreSourceFile(string fileName)
        {
            // The file is copied into the message only when the element is on a message with a
            // folder and the file exists. Otherwise the path is kept as given.
            if (_printheadData != null && _printheadData.PrinterData != null && _printheadData.PrinterData.Message != null
                && !string.IsNullOrEmpty(MessageFileFolder) && File.Exists(fileName))
            {
                MessageModel.GraphicFileInfo info = _printheadData.PrinterData.Message.AddOriginalGraphicFile(fileName);
                return info.RelatedName;
            }
            return fileName;
        }

        /// <summary>
        /// Lookup order: the stored copy, else the hint; then a rooted path that exists; then the
        /// name under the message folder; then the name as given. Failing all of those, it returns
        /// the message-folder path even though it is missing, so callers' existence checks fail on
        /// it.
        /// </summary>
        string GetSourceFileFullName()
        {
            string file = SourceGraphicFileName;
            if (string.IsNullOrEmpty(file)) file = SourceGraphicFileNameHint;
            if (string.IsNullOrEmpty(file)) return string.Empty;
            if (Path.IsPathRooted(file) && File.Exists(file)) return file;
            string inMessage = MessageFileFolder + file;
            if (!string.IsNullOrEmpty(MessageFileFolder) && File.Exists(inMessage)) return inMessage;
            return File.Exists(file) ? file : inMessage;
        }

        /// <summary>
        /// Missing or unreadable files give Size.Empty rather than throwing.
        /// </summary>
        static Size GetSourceImageSize(string file)
        {
            try
            {
                using (Image image = MonoBitmapDotMatrixHelper.LoadGraphicFile(file))
                {
                    if (image != null) return image.Size;
                }
            }
            catch { }
            return Size.Empty;
        }

        /// <summary>
        /// An element copied from another message keeps its picture: the stored source is taken
        /// from the other message's folder into this one.
        /// </summary>
        public void PrepareSourceGraphicFileForElementCopy(string oldMessageFolder)
        {
            // Shapes and elements with no stored file have nothing to carry over. If the old file
            // is missing, the name is left as it was.
            if (IsOrionGraphic || string.IsNullOrEmpty(SourceGraphicFileName) || string.IsNullOrEmpty(oldMessageFolder)) return;
            string oldFile = FileIOUtility.NormalizeFolderName(oldMessageFolder) + SourceGraphicFileName;
            if (File.Exists(oldFile))
                SetPropertySilent(PROP_GRAPHIC_SOURCEFILE, StoreSourceFile(oldFile));
        }

        #endregion

        #region Drawing

        protected override void Reset()
        {
            base.Reset();
            // Forces AutoGrayLevelThreshold to be worked out again on next use.
            _autoGrayLevelThreshold = -1;
        }

        protected override void GetValidPropertyNameList(List<string> nameList)
        {
            base.GetValidPropertyNameList(nameList);
            nameList.AddRange(GraphicPropertyList);
        }

        protected override void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
        {
            base.NormalizeElementProperties(ref properties, includeRuntimeProperties);
            // Default values are dropped from the normalized list: a -1 threshold and a false
            // keep-size flag. Their getters give the same defaults back.
            if (properties.GetIntProperty(PROP_GRAPHIC_GRAYLEVELTHRESHOLD, -1) == -1) properties.RemoveProperty(PROP_GRAPHIC_GRAYLEVELTHRESHOLD);
            if (!properties.GetBoolProperty(PROP_GRAPHIC_DBFIELDKEEPORIGINALSIZE, false)) properties.RemoveProperty(PROP_GRAPHIC_DBFIELDKEEPORIGINALSIZE);
        }

        public override ElementModel DuplicateObject()
        {
            GraphicElementModel o = new GraphicElementModel(_printheadData);
            o.Copy(this);
            return o;
        }

        protected override Bitmap GenerateOriginalBitmap(ElementDisplayFormatEnum format)
        {
            string hint = SourceGraphicFileNameHint;
            if (string.IsNullOrEmpty(hint))
            {
                // Null bitmap, with the reason left in _renderingInfo.
                _renderingInfo = ThisUtils.GetResourceString("GRAPHIC_ERROR_SOURCEFILENOTSET");
                return null;
            }
            Size size = GraphicSize;
            if (IsOrionGraphicData(hint)) return DrawOrionGraphic(hint, size);

            string file = GetSourceFileFullName();
            if (!File.Exists(file))
            {
                _renderingInfo = ThisUtils.GetResourceString("GRAPHIC_ERROR_SOURCEFILENOTFOUND", file);
                return null;
            }
            return DrawPicture(file, size);
        }

        Bitmap DrawOrionGraphic(string hint, Size size)
        {
            // A shape with no size draws nothing and returns null.
            if (size.Width <= 0 || size.Height <= 0) return null;
            string kind = SplitHint(hint)[0].Trim();
            int thickness = GetOrionGraphicLineThickness(hint);
            bool fill = GetOrionGraphicFill(hint);
            // Drawn in 24-bit colour, then made 1 bpp at a fixed 128, so GrayLevelThreshold never
            // applies to shapes.
            Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.None;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                // A line as thick as its box in either direction, e.g. thickness 3 in a 100 x 3
                // box, fills the whole box.
                if (kind == ORION_HVLINE || (kind == ORION_LINE && (size.Width <= thickness || size.Height <= thickness)))
                {
                    // Straight line: the whole box.
                    g.FillRectangle(Brushes.Black, 0, 0, size.Width, size.Height);
                }
                else if (kind == ORION_LINE)
                {
                    using (Pen pen = new Pen(Color.Black, thickness))
                    {
                        // Inset by half the pen so the stroke ends stay inside the bitmap.
                        // Thickness 4 on 100 x 50 runs from (2,2) to (98,48).
                        float h = thickness / 2f;
                        g.DrawLine(pen, h, h, size.Width - h, size.Height - h);
                    }
                }
                else if (kind == ORION_RECTANGLE)
                {
                    // Filled when opposite borders would meet or overlap: thickness 10 in a 100 x
                    // 20 box gives 2*10 >= 20.
                    if (fill || thickness * 2 >= Math.Min(size.Width, size.Height))
                        g.FillRectangle(Brushes.Black, 0, 0, size.Width, size.Height);
                    else
                    {
                        // Drawn as four filled bands, top, bottom, left and right, each thickness
                        // wide.
                        g.FillRectangle(Brushes.Black, 0, 0, size.Width, thickness);
                        g.FillRectangle(Brushes.Black, 0, size.Height - thickness, size.Width, thickness);
                        g.FillRectangle(Brushes.Black, 0, 0, thickness, size.Height);
                        g.FillRectangle(Brushes.Black, size.Width - thickness, 0, thickness, size.Height);
                    }
                }
                else
                {
                    if (fill)
                        g.FillEllipse(Brushes.Black, 0, 0, size.Width - 1, size.Height - 1);
                    else
                    {
                        using (Pen pen = new Pen(Color.Black, thickness))
                        {
                            float h = thickness / 2f;
                            // The box is shrunk by the pen width and inset by half of it so the
                            // stroke stays inside. Thickness 4 on 100 x 60 draws at (2,2), size 96
                            // x 56.
                            g.DrawEllipse(pen, h, h, size.Width - thickness, size.Height - thickness);
                        }
                    }
                }
            }
            Bitmap mono = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(bmp, 128);
            bmp.Dispose();
            return mono;
        }

        Bitmap DrawPicture(string file, Size size)
        {
            using (Image image = MonoBitmapDotMatrixHelper.LoadGraphicFile(file))
            {
                if (image == null)
                {
                    _renderingInfo = ThisUtils.GetResourceString("GRAPHICELEMENT_FAILEDGENERATEGRAPHIC_ERROR");
                    return null;
                }
                // With no size set, the picture's own size is used.
                if (size.Width <= 0 || size.Height <= 0) size = image.Size;
                if (KeepAspectRatio && image.Width > 0 && image.Height > 0)
                {
                    // Uses the smaller scale so the result fits inside the size. A 200 x 100
                    // picture into 100 x 100 scales by 0.5 to 100 x 50. Each side is at least 1.
                    double scale = Math.Min((double)size.Width / image.Width, (double)size.Height / image.Height);
                    size = new Size(Math.Max(1, (int)Math.Round(image.Width * scale)), Math.Max(1, (int)Math.Round(image.Height * scale)));
                }
                using (Bitmap gray = MonoBitmapDotMatrixHelper.ConvertImageToGrayscale(image, size))
                {
                    int threshold = GrayLevelThreshold;
                    // threshold goes in as GrayLevelThreshold, where -1 means work it out, and
                    // comes back as the level actually used, which is cached.
                    Bitmap mono = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(gray, ref threshold);
                    _autoGrayLevelThreshold = threshold;
                    return mono;
                }
            }
        }

        /// <summary>
        /// The picture at another size (while the user drags a handle), not changing the element.
        /// </summary>
        public Bitmap GetBitmapForTemporaryDisplay(Size newSize)
        {
            // The whole property list is restored in finally, so the element keeps its real size
            // even if rendering throws.
            PropertyList saved = new PropertyList();
            saved.Copy(_properties);
            try
            {
                SetPropertySilent(PROP_GRAPHIC_WIDTH, newSize.Width);
                SetPropertySilent(PROP_GRAPHIC_HEIGHT, newSize.Height);
                return GetBitmapForDisplay(ElementDisplayFormatEnum.RealData, true);
            }
            finally
            {
                _properties.Copy(saved);
            }
        }

        /// <summary>
        /// A database field gives the picture file (in graphicFolder when not a full path).
        /// </summary>
        public override bool ApplyDBFieldDataExtraProcess(PropertyList dbFieldData, string dbFieldValue, string graphicFolder, bool printDefaultForEmtpy, PropertyList dbFieldDataInUse)
        {
            // Returns true only when the picture changed. An empty value, a missing file, or the
            // same file as now (compared ignoring case) give false and leave the element
            // unchanged.
            if (string.IsNullOrEmpty(dbFieldValue)) return false;
            string file = dbFieldValue.Trim();
            if (!Path.IsPathRooted(file) && !string.IsNullOrEmpty(graphicFolder))
                file = FileIOUtility.NormalizeFolderName(graphicFolder) + file;
            if (!File.Exists(file)) return false;
            if (file.Equals(SourceGraphicFileNameHint, StringComparison.OrdinalIgnoreCase)) return false;
            // The field's file is used in place, not copied into the message, and both names point
            // to it.
            SetPropertySilent(PROP_GRAPHIC_SOURCEHINT, file);
            SetPropertySilent(PROP_GRAPHIC_SOURCEFILE, file);
            // With DBFieldKeepOriginalResize, the picture's own pixel size replaces the element's
            // size.
            if (DBFieldKeepOriginalResize)
            {
                Size size = GetSourceImageSize(file);
                SetPropertySilent(PROP_GRAPHIC_WIDTH, size.Width);
                SetPropertySilent(PROP_GRAPHIC_HEIGHT, size.Height);
            }
            return true;
        }

        #endregion
    }
}

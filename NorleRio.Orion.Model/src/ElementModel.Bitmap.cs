using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Rendering of an element: the subclass draws the plain picture (GenerateOriginalBitmap, a
    /// 1bpp bitmap, 0 bits are dots); the base applies rotation, upside-down, negative and tint,
    /// records the size as the element's bound and hands it on for printing or display.
    /// </summary>
    public abstract partial class ElementModel
    {
        #region Subclass drawing

        /// <summary>
        /// Draws the element's plain picture (no rotation, no effects); null when nothing can be
        /// drawn, with the reason in _renderingInfo.
        /// </summary>
        protected virtual Bitmap GenerateOriginalBitmap(ElementDisplayFormatEnum format)
        {
            return null;
        }

        /// <summary>
        /// Size reserved for the element's data when it varies (empty: size to the data).
        /// </summary>
        protected virtual Size GetPreCalculatedSize(ElementDisplayFormatEnum format)
        {
            return Size.Empty;
        }

        /// <summary>
        /// The element's data as shown in the given form.
        /// </summary>
        public virtual string GetDisplayData(ElementDisplayFormatEnum format)
        {
            return Data;
        }

        #endregion

        #region Pictures

        /// <summary>
        /// The picture sent to the printer, in dots. With clipPrintheadRange the dots outside the
        /// printhead's jets are cleared (the picture keeps its size and place).
        /// </summary>
        public Bitmap GetBitmapForPrinter(bool clipPrintheadRange)
        {
            Bitmap bmp = GetElementBitmap(ElementDisplayFormatEnum.RealData);
            if (bmp != null && clipPrintheadRange && _printheadData != null && !PrintheadSpan)
            {
                Rectangle range = _printheadData.GetSubstrateJetBound();
                Rectangle bound = new Rectangle(Location, bmp.Size);
                if (!range.Contains(bound) && range.Width > 0 && range.Height > 0)
                {
                    int scanWidth, scanHeight;
                    byte[] bits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp, out scanWidth, out scanHeight, -1);
                    Rectangle inside = Rectangle.Intersect(bound, range);
                    Bitmap clipped = MonoBitmapDotMatrixHelper.GenerateBlank1bppBitmap(bmp.Width, bmp.Height, true);
                    if (inside.Width > 0 && inside.Height > 0)
                    {
                        inside.Offset(-bound.X, -bound.Y);
                        byte[] dots = MonoBitmapDotMatrixHelper.GetDotMatrixFromBitmapBits(bits, scanWidth, scanHeight, inside);
                        int cw, ch;
                        byte[] clippedBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(clipped, out cw, out ch, -1);
                        MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(dots, inside.Width, inside.Height, clippedBits, cw, ch, inside.X, inside.Y);
                        MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(clipped, clippedBits);
                    }
                    bmp.Dispose();
                    bmp = clipped;
                }
            }
            return bmp;
        }

        /// <summary>
        /// The picture shown in the editor: the printer's dots in the given data form, coloured
        /// and marked with the printhead resolution when processColorDpi.
        /// </summary>
        public Bitmap GetBitmapForDisplay(ElementDisplayFormatEnum format, bool processColorDpi)
        {
            Bitmap bmp = GetElementBitmap(format);
            if (bmp == null)
            {
                // An element with nothing to show still gets a place holder of its size.
                Size size = Bound.Size;
                if (size.Width <= 0 || size.Height <= 0) size = new Size(8, 8);
                bmp = MonoBitmapDotMatrixHelper.GenerateBlank1bppBitmap(size.Width, size.Height, true);
            }
            if (processColorDpi) ProcessElementBitmapForColorDpiForDisplay(bmp);
            return bmp;
        }

        /// <summary>
        /// Colours a 1bpp picture with the element's display colour on a transparent ground and
        /// sets its resolution to the printhead's, so it shows at its printed size.
        /// </summary>
        public void ProcessElementBitmapForColorDpiForDisplay(Bitmap bmp)
        {
            if (bmp == null) return;
            if (bmp.PixelFormat == PixelFormat.Format1bppIndexed)
                MonoBitmapDotMatrixHelper.TryChangeBitmapColor(bmp, GetDisplayForeColor(), Color.White, true);
            if (_printheadData != null && _printheadData.DpiX > 0 && _printheadData.DpiY > 0)
                bmp.SetResolution(_printheadData.DpiX, _printheadData.DpiY);
        }

        /// <summary>
        /// Draws the element and applies its effects; the size becomes the element's bound.
        /// </summary>
        protected Bitmap GetElementBitmap(ElementDisplayFormatEnum format)
        {
            _renderingInfo = string.Empty;
            Bitmap bmp = GenerateOriginalBitmap(format);
            if (bmp == null) return null;
            if (bmp.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                Bitmap rgb = MonoBitmapDotMatrixHelper.ConvertImageToBitmap(bmp);
                bmp.Dispose();
                bmp = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(rgb);
                rgb.Dispose();
            }
            int tint = Tint;
            if (tint < 100) MonoBitmapDotMatrixHelper.TintBitmap(bmp, tint);
            if (Inverse) MonoBitmapDotMatrixHelper.InverseBitmap(bmp);
            if (Invert) MonoBitmapDotMatrixHelper.RotateBitmap180NoFlip(bmp);
            int rotation = Rotation;
            if (rotation != 0) MonoBitmapDotMatrixHelper.RotateBitmap(bmp, rotation);
            UpdateBoundSize(bmp.Size);
            return bmp;
        }

        /// <summary>
        /// Records the size of the last picture as the element's bound (no change event).
        /// </summary>
        protected void UpdateBoundSize(Size size)
        {
            _properties.SetProperty(PROP_BOUND_WIDTH, size.Width);
            _properties.SetProperty(PROP_BOUND_HEIGHT, size.Height);
        }

        /// <summary>
        /// Turns a picture into the form the printers read: the dot bits set (the palette swapped
        /// so it still looks the same) and the width a multiple of 8.
        /// </summary>
        public static void ModifyBitmapForPrinter(ref Bitmap bmp)
        {
            if (bmp == null) return;
            Bitmap newBmp = MonoBitmapDotMatrixHelper.InverseBitmapColorAndAdjustSizeFor8Times(bmp);
            if (newBmp != null && newBmp != bmp)
            {
                bmp.Dispose();
                bmp = newBmp;
            }
        }

        /// <summary>
        /// Writes the element's printer picture into the message folder and names it in the
        /// "Graphic" property ("{printer graphic folder}{head}_{id}.bmp"); for elements the printer
        /// cannot draw itself.
        /// </summary>
        public void SaveGraphicBitmap()
        {
            if (_printheadData == null || _printheadData.PrinterData == null || _printheadData.PrinterData.Message == null) return;
            string messageFolder = _printheadData.PrinterData.Message.MessageFileFolder;
            if (string.IsNullOrEmpty(messageFolder)) return;
            string relatedName = string.Format("{0}{1}_{2}.bmp", GetElementGraphicFileRelatedFolderName(_printheadData.PrinterData.PrinterId),
                _printheadData.PrintheadIndex, Id);
            Bitmap bmp = GetBitmapForPrinter(false);
            if (bmp == null)
            {
                SetPropertySilent(PROP_GRAPHIC_FILENAME, string.Empty);
                return;
            }
            try
            {
                ModifyBitmapForPrinter(ref bmp);
                string fullName = FileIOUtility.NormalizeFolderName(messageFolder) + relatedName;
                FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(fullName));
                FileIOUtility.SaveBitmapFile(bmp, fullName, ImageFormat.Bmp);
            }
            finally
            {
                bmp.Dispose();
            }
            SetPropertySilent(PROP_GRAPHIC_FILENAME, relatedName);
        }

        /// <summary>
        /// Saves the element's printer picture as a BMP file (in the printers' form when
        /// forPrinter); nothing when there is no picture.
        /// </summary>
        public void SaveBitmap(string fileName, bool forPrinter)
        {
            Bitmap bmp = GetBitmapForPrinter(false);
            if (bmp == null) return;
            try
            {
                if (forPrinter) ModifyBitmapForPrinter(ref bmp);
                FileIOUtility.CreateFolder(FileIOUtility.GetPathNameFromFullPath(fileName));
                FileIOUtility.SaveBitmapFile(bmp, fileName, ImageFormat.Bmp);
            }
            finally
            {
                bmp.Dispose();
            }
        }

        #endregion

        #region Border

        public string BorderWidth
        {
            get { return _properties.GetProperty(PROP_BORDER_WIDTH, string.Empty); }
            set { SetProperty(PROP_BORDER_WIDTH, value); }
        }

        public string BorderSpace
        {
            get { return _properties.GetProperty(PROP_BORDER_SPACE, string.Empty); }
            set { SetProperty(PROP_BORDER_SPACE, value); }
        }

        /// <summary>
        /// "n" gives n on every side, "h,v" the sides and the top/bottom, "l,t,r,b" each side.
        /// </summary>
        static void ParseBorderValues(string text, out int left, out int top, out int right, out int bottom)
        {
            left = top = right = bottom = 0;
            if (string.IsNullOrEmpty(text)) return;
            int[] v = GeneralUtility.DelimitedStringToIntArray(text, ",", 0);
            for (int i = 0; i < v.Length; i++) if (v[i] < 0) v[i] = 0;
            if (v.Length == 1) left = top = right = bottom = v[0];
            else if (v.Length == 2 || v.Length == 3) { left = right = v[0]; top = bottom = v[1]; }
            else if (v.Length >= 4) { left = v[0]; top = v[1]; right = v[2]; bottom = v[3]; }
        }

        protected void GetBorderWidth(out int left, out int top, out int right, out int bottom)
        {
            ParseBorderValues(BorderWidth, out left, out top, out right, out bottom);
        }

        protected void GetBorderSpace(out int left, out int top, out int right, out int bottom)
        {
            ParseBorderValues(BorderSpace, out left, out top, out right, out bottom);
        }

        #endregion

        #region Size limits

        /// <summary>
        /// Element height allowed, in printhead heights (1: the jets of one printhead).
        /// </summary>
        public virtual double AllowedMaxElementHeightInJetsX
        {
            get { return 1.0; }
        }

        /// <summary>
        /// The largest height the element may have, from the height available.
        /// </summary>
        public int GetAllowedMaxElementHeight(int availableHeight)
        {
            if (_printheadData == null) return availableHeight;
            int max = (int)(_printheadData.Jets * AllowedMaxElementHeightInJetsX);
            if (availableHeight <= 0 || availableHeight > max) return max;
            return availableHeight;
        }

        public virtual Size GetResizingMinSize(Size canvasSize)
        {
            Size result = new Size(1, 1);
            return result;
        }

        public virtual Size GetResizingMaxSize(Size canvasSize)
        {
            return canvasSize;
        }

        /// <summary>
        /// Range the element's location may take on its printhead: from the left edge and 0 to
        /// the last place where the element still fits (a spanning element may reach below).
        /// </summary>
        public void GetMinMaxElementLocation(out Point minLocation, out Point maxLocation)
        {
            minLocation = new Point(0, 0);
            maxLocation = new Point(int.MaxValue, int.MaxValue);
            if (_printheadData == null) return;
            Size jetSize = _printheadData.GetSubstrateJetSize();
            Size size = Bound.Size;
            int maxX = jetSize.Width - size.Width;
            int maxY = PrintheadSpan ? _printheadData.Jets * 4 - size.Height : jetSize.Height - size.Height;
            if (maxX < 0) maxX = 0;
            if (maxY < 0) maxY = 0;
            maxLocation = new Point(jetSize.Width > 0 ? maxX : int.MaxValue, maxY);
        }

        #endregion

        #region Comparing and embedding

        /// <summary>
        /// The element is the other part of this element split over two printheads: same kind,
        /// type, data and looks.
        /// </summary>
        public virtual bool CheckSameSplitElement(ElementModel element)
        {
            if (element == null || element == this || element.GetType() != GetType()) return false;
            return element.ElementType == ElementType && element.Data == Data && element.Rotation == Rotation
                && element.Inverse == Inverse && element.Invert == Invert;
        }

        /// <summary>
        /// Removes an embedded element's id from this element's data.
        /// </summary>
        public virtual bool DeleteEmbeddedElement(ElementModel element)
        {
            return false;
        }

        #endregion
    }
}

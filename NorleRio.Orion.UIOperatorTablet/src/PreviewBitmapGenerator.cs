/*
 * Builds a one-bit preview image of what each printhead will print by stacking one horizontal band
 * per preview file. Initialize must be called first: it stores the printer model, a property list
 * of per-head substrate widths, margins and jet counts, the head count, and the file list that
 * GenerateBitmap later reads. GenerateBitmap turns the per-head properties into arrays and hands
 * them to MergePreviewImage. MergePreviewImage loads and rotates each file, places it at its
 * head's margin, and may enlarge the image with a dot pattern for DOD printers. It then draws
 * dotted separators between bands and an error caption for each head whose file could not be
 * loaded.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UIOperatorTablet
{
    public class PreviewBitmapGenerator
    {
        private string[] _previewImageFiles = null;
        private int _connectedHeadCount;
        private PrinterModel _printer;
        private PropertyList _printerInfo;

        public void Initialize(PrinterModel printer,
                               PropertyList printerInfo,
                               int headCount, string[] fileList)
        {
            _printer = printer;
            _printerInfo = printerInfo;
            _previewImageFiles = fileList;
            _connectedHeadCount = headCount;
        }

        /// <summary>
        /// Keys are numbered from 1, so head 0 reads "SubstrateWidth1", "Margin1" and "Jets1". A
        /// missing margin or jet count defaults to -1, which makes MergePreviewImage skip that
        /// head's file. The substrate is drawn only when the caller asks for it and the printer
        /// type does not ignore the substrate.
        /// </summary>
        public Bitmap GenerateBitmap(bool showSubstrateSize, out bool previewBmpOK)
        {
            previewBmpOK = false;
            int[] substrateWidths = new int[_connectedHeadCount];
            int[] printheadMargins = new int[_connectedHeadCount];
            int[] printheadJets = new int[_connectedHeadCount];

            for (int i = 0; i < printheadMargins.Length; i++)
            {
                substrateWidths[i] = _printerInfo.GetIntProperty(string.Format("SubstrateWidth{0}", i + 1), 0);
                printheadMargins[i] = _printerInfo.GetIntProperty(string.Format("Margin{0}", i + 1), -1);
                printheadJets[i] = _printerInfo.GetIntProperty(string.Format("Jets{0}", i + 1), -1);
            }

            bool showSubstrate = showSubstrateSize;
            if (_printer != null && _printer.PrinterType != null)
            {
                showSubstrate &= !_printer.PrinterType.IgnoreSubstrate;
            }

            return MergePreviewImage(substrateWidths, printheadMargins, printheadJets, _previewImageFiles, _printer, showSubstrate, out previewBmpOK);
        }

        /// <summary>
        /// Draws the localized failure text for the given head number in black on a white 24-bit
        /// canvas. It returns the helper's 1bpp conversion of that canvas, since the result is
        /// copied into one-bit preview data.
        /// </summary>
        private Bitmap CreatePrintPreviewFailureBitmap(int width, int height, int headNo)
        {
            Bitmap result = null;

            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb)) {
                using (Graphics g = Graphics.FromImage(bmp)) {
                    SolidBrush whiteBrush = new SolidBrush(Color.White);
                    SolidBrush blackBrush = new SolidBrush(Color.Black);
                    Rectangle rect = new Rectangle(0, 0, width, height);
                    g.FillRectangle(whiteBrush, rect);
                    string errorMessage = ThisUtils.GetResourceString("OPERATOR_INFO_PRINTPREVIEWFAILURE", headNo);
                    using (Font font = new Font("Arial", 24)) {
                        g.DrawString(errorMessage, font, blackBrush, 0, 0);
                        result = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(bmp, -1);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null with previewBmpOK false when there are no files or no printer. Each band is
        /// printer.Jets rows high, and band i starts at row totalJets * i.
        /// </summary>
        private Bitmap MergePreviewImage(int[] substrateWidths,
                                         int[] printheadMargins,
                                         int[] printheadJets,
                                         string[] imageFiles,
                                         PrinterModel printer,
                                         bool showSubstrate,
                                         out bool previewBmpOK)
        {
            previewBmpOK = false;
            if (imageFiles.Length == 0 || printer == null) return null;

            int bmpWidth = 0;
            int i;

            int totalJets = printer.Jets;

            Bitmap[] bmps = new Bitmap[imageFiles.Length];
            bool[] bmpsValid = new bool[imageFiles.Length];
            bool somePreviewNotAvailable = false;

            // Finds the smallest non-negative margin so that the leftmost head starts at x = 0.
            // For example, margins {10, 30} give minMargin 10 and x offsets 0 and 20. If no margin
            // is usable, the result falls back to 0.
            int minMargin = Int32.MaxValue;
            for (i = 0; i < printheadMargins.Length; i++) {
                if (printheadMargins[i] >= 0 && printheadMargins[i] < minMargin) {
                    minMargin = printheadMargins[i];
                }
            }

            if (minMargin == Int32.MaxValue) minMargin = 0;

            for (i = 0; i < imageFiles.Length; i++) {
                bmpsValid[i] = true;
                // A file is loaded only when it has a matching head with a usable margin and a
                // positive jet count. Other files keep a null bitmap but stay marked valid, so
                // their band is left blank and no error caption is drawn.
                if (i < printheadMargins.Length && printheadMargins[i] >= 0 && printheadJets[i] > 0) {
                    bmps[i] = FileIOUtility.LoadBitmapFromFile(imageFiles[i]);
                    if (bmps[i] != null) {
                        // The rotation turns each image so that its width runs along the band. The
                        // required width is the rotated width plus the head's shifted margin. For
                        // example, widths 200 and 180 with offsets 0 and 20 both need 200.
                        bmps[i].RotateFlip(RotateFlipType.Rotate90FlipNone);
                        if (bmpWidth < bmps[i].Width + printheadMargins[i] - minMargin)
                            bmpWidth = bmps[i].Width + printheadMargins[i] - minMargin;
                    }
                    else {
                        somePreviewNotAvailable = true;
                    }
                    bmpsValid[i] = (bmps[i] != null);
                }
            }
            
            // If nothing could be loaded, a 400-pixel-wide blank image is still produced.
            if (bmpWidth == 0) bmpWidth = 400;

            Bitmap bmpReturn = null;

            if (showSubstrate)
            {
                // With the substrate shown, margins become absolute again and the image widens to
                // the largest positive substrate width. For example, width 200 with minMargin 10
                // becomes 210, and then 500 if a substrate is 500 wide.
                bmpWidth += minMargin;
                minMargin = 0;
                foreach (int sw in substrateWidths)
                {
                    if (sw > 0 && bmpWidth < sw) bmpWidth = sw;
                }
            }
            bmpReturn = null;

            int bmpWidthEnlargeFactor = 1;
            int bmpHeightEnlargeFactor = 1;

            if (printer.PrinterType != null && printer.PrinterType.IsDODPrinter()) {
                //enlarge preview bitmap so that no blurry effect
                bmpWidthEnlargeFactor = Host.PaintTheme.DODPrinterDotPattern.Width;
                // The width factor is reduced, but never below 1, so that the enlarged width still
                // fits MAX_BITMAP_WIDTH.
                bmpHeightEnlargeFactor = Host.PaintTheme.DODPrinterDotPattern.Height;
                if (bmpWidth * bmpWidthEnlargeFactor > MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH)
                    bmpWidthEnlargeFactor = Math.Max(1, MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH / bmpWidth);
            }

            // These clamps keep the final enlarged size within the helper's maximum width and
            // height. The height limit is shared across all bands, so each band loses rows when
            // there are many files.
            if (bmpWidth > MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH / bmpWidthEnlargeFactor) {
                bmpWidth = MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH / bmpWidthEnlargeFactor;
            }

            if (totalJets > MonoBitmapDotMatrixHelper.MAX_BITMAP_HEIGHT / bmpHeightEnlargeFactor / imageFiles.Length) {
                totalJets = MonoBitmapDotMatrixHelper.MAX_BITMAP_HEIGHT / bmpHeightEnlargeFactor / imageFiles.Length;
            }

            bmpReturn = new Bitmap(bmpWidth, totalJets * imageFiles.Length, PixelFormat.Format1bppIndexed);
            int dataOffset = 0, stride = 0;
            byte[] data = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmpReturn, out dataOffset, out stride, 255);

            for (i = 0; i < bmps.Length; i++)
            {
                if (bmps[i] != null)
                {
                    int jets = printheadJets[i];
                    if (jets == 0) jets = printer.Printheads[0].Jets;
                    // Each rotated image is copied into its band at its margin offset, limited to
                    // that head's jet rows. The source bitmap is disposed right after the copy.
                    MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(bmps[i], true, data, dataOffset, stride,
                                                      printheadMargins[i] - minMargin, totalJets * i, 0,
                                                      jets);
                    bmps[i].Dispose();
                }
            }

            // The bytes are written back before the dot pattern is applied, because
            // ApplyDotPattern works on the bitmap and not on the byte array. Afterwards the byte
            // array is re-read from the enlarged bitmap, so later row positions are multiplied by
            // bmpHeightEnlargeFactor.
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmpReturn, data);
            if (printer.PrinterType != null && printer.PrinterType.IsDODPrinter()) {
                DotPattern dotPatternToDraw = Host.PaintTheme.DODPrinterDotPattern;
                // A dot pattern wider than the width factor that was actually used is replaced by
                // one matching that factor, so the dots fit the enlarged columns.
                if (dotPatternToDraw.Width > bmpWidthEnlargeFactor) dotPatternToDraw = DotPattern.GetDotPatternOfWidth(bmpWidthEnlargeFactor);
                Bitmap bmpForResult = bmpReturn;
                bmpReturn = MonoBitmapDotMatrixHelper.ApplyDotPattern(bmpForResult, dotPatternToDraw, printer.Configuration.CharacterWidthPercentage);
                bmpForResult.Dispose();
                data = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmpReturn, out dataOffset, out stride, -1);
            }

            

            if (bmps.Length > 1)
            {
                // The byte 0xAA gives alternating set and clear bits, so the separator row comes
                // out dotted. The buffer holds one extra byte so that a width that is not a
                // multiple of 8 is still fully covered.
                byte[] buffer = new byte[bmpWidth * bmpWidthEnlargeFactor / 8 + 1];
                for (i = 0; i < buffer.Length; i++) buffer[i] = 0xAA;
                for (i = 1; i < bmps.Length; i++) {
                    // The separator is drawn one row below the top of each band after the first.
                    MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(buffer, bmpWidth * bmpWidthEnlargeFactor, 1, 
                                                         data, dataOffset, stride, 
                                                         0, totalJets * i * bmpHeightEnlargeFactor + 1);
                }
            }

            if (somePreviewNotAvailable)
            {
                for (i = 0; i < bmpsValid.Length; i++)
                {
                    if (bmpsValid[i] == false)
                    {
                        using (Bitmap bmpError = CreatePrintPreviewFailureBitmap(600, 40, i + 1)) {
                            // The 600x40 caption is drawn at the left edge, two rows into the band
                            // of each head whose file failed to load.
                            MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(bmpError, false, data, dataOffset, stride,
                                                              0, totalJets * i * bmpHeightEnlargeFactor + 2, 0, 0);
                        }
                    }
                }
            }

            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmpReturn, data);

            // previewBmpOK is true only if every attempted load succeeded. Skipped heads do not
            // make it false.
            previewBmpOK = !somePreviewNotAvailable;

            return bmpReturn;
        }

        /// <summary>
        /// Does nothing when the bitmap is null, or when there is no raster data and the bitmap
        /// already fits. An over-tall bitmap keeps its middle maxHeight rows, moved to the top of
        /// the buffer. For example, height 100 and maxHeight 60 give clearHeight 20, so rows 20 to
        /// 79 move to rows 0 to 59.
        /// </summary>
        void ApplyRasterModeOnBmp(Bitmap bmp, byte[] rasterModeData, int maxHeight)
        {
            int dataOffset = 0;
            int stride = 0;
            if (bmp != null && (rasterModeData != null || bmp.Height >maxHeight)) {
                byte[] data = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp, out dataOffset, out stride, -1);
                if (bmp.Height > maxHeight) {
                    int clearHeight = (bmp.Height - maxHeight) / 2;
                    Array.Copy(data, clearHeight * stride, data, 0, maxHeight * stride);
                }
                if (rasterModeData != null) {
                    // Raster entries are applied after the shift, so entry i refers to the row now
                    // at position i. Entries beyond the bitmap height are ignored.
                    for (int i = 0; i < rasterModeData.Length; i++) {
                        if (i >= bmp.Height) break;
                        if (rasterModeData[i] == 0) //turn off
                        {
                            int idxRow = i * stride;
                            for (int j = 0; j < stride; j++) {
                                data[idxRow + j] = 0x00;
                            }
                        }
                    }
                }
                MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmp, data);
            }
        }
    }
}

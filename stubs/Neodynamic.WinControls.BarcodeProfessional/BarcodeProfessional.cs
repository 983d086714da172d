// Stand-in for Neodynamic.WinControls.BarcodeProfessional.BarcodeProfessional (no registry serves the library): only the
// members the code uses. ZXing.Net encodes the symbol; this class draws it at the sizes set (thousandths of an inch,
// as BarcodeNeoDynamicHelper computes them) and the resolution asked, with bearer bars, guard bars and the human
// readable text. Symbologies and options ZXing.Net has no writer for throw NotSupportedException saying so.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix.Encoder;
using ZXing.QrCode.Internal;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    /// <summary>
    /// Holds a barcode's settings as properties. Encode turns Code and the chosen symbology into a
    /// ZXing.Net module matrix: it adds start and stop characters, check digits or GS1 separators
    /// and picks the writer hints. GetBarcodeImage lays that matrix out as black rectangles at the
    /// requested resolution, adds quiet zones, bearer bars and the human readable text, and can
    /// convert the result to one bit per pixel. Image and IsCodeValid both go through Encode, so
    /// each call encodes Code afresh. Unlike the library's control, this class overrides no
    /// painting, so on a form it shows no barcode.
    /// </summary>
    public class BarcodeProfessional : Control
    {
        /// <summary>Licence owner and key: taken as given.</summary>
        public static string LicenseOwner { get; set; }
        public static string LicenseKey { get; set; }

        public Symbology Symbology { get; set; } = Symbology.Code128;
        public string Code { get; set; } = string.Empty;
        /// <summary>
        /// Never read by this stub: every size is taken as thousandths of an inch whatever unit is
        /// set, whereas the library reads BarWidth, BarHeight and the other sizes in this unit.
        /// </summary>
        public BarcodeUnit BarcodeUnit { get; set; }
        public bool AntiAlias { get; set; } = true;
        public bool Monochrome { get; set; }
        public bool GS1DataStrictValidation { get; set; }

        // Sizes in thousandths of an inch.
        public double BarWidth { get; set; } = 10;
        public double BarHeight { get; set; } = 1000;
        public double BarRatio { get; set; } = 2;
        public double BarWidthAdjustment { get; set; }
        public double QuietZoneWidth { get; set; } = 100;
        public double BottomMargin { get; set; }
        public BearerBarStyle BearerBarStyle { get; set; }
        public double BearerBarWidth { get; set; }
        public bool GuardBar { get; set; }
        public double GuardBarHeight { get; set; }

        public bool AddChecksum { get; set; }
        public bool DisplayChecksum { get; set; }
        public bool DisplayStartStopChar { get; set; }
        public bool DisplayCode { get; set; } = true;
        public CodeAlignment CodeAlignment { get; set; } = CodeAlignment.BelowCenter;
        public bool UseQuietZoneForText { get; set; }
        public string HumanReadableText { get; set; } = string.Empty;

        public Supplement EanUpcSupplement { get; set; }
        public string EanUpcSupplementCode { get; set; } = string.Empty;
        public double EanUpcSupplementSeparation { get; set; }
        public double EanUpcSupplementTopMargin { get; set; }

        public CodabarStartStopChar CodabarStartChar { get; set; } = CodabarStartStopChar.A;
        public CodabarStartStopChar CodabarStopChar { get; set; } = CodabarStartStopChar.B;
        public Code128 Code128CharSet { get; set; }
        public MsiChecksum MsiChecksum { get; set; }
        public int SegmentsPerRow { get; set; } = 4;
        public double Postal4StateBarsSpacing { get; set; }
        public double Postal4StateTrackerBarWidth { get; set; }
        public double Postal4StateTrackerBarHeight { get; set; }

        public double DataMatrixModuleSize { get; set; }
        public bool DataMatrixProcessTilde { get; set; }
        public string DataMatrixByteEncodingName { get; set; } = string.Empty;
        public DataMatrixEncoding DataMatrixEncoding { get; set; }
        public DataMatrixFormat DataMatrixFormat { get; set; }

        public double QRCodeModuleSize { get; set; }
        public bool QRCodeProcessTilde { get; set; }
        public string QRCodeByteEncodingName { get; set; } = string.Empty;
        public QRCodeEncoding QRCodeEncoding { get; set; }
        public QRCodeVersion QRCodeVersion { get; set; }
        public MicroQRCodeVersion MicroQRCodeVersion { get; set; }
        public QRCodeErrorCorrectionLevel QRCodeErrorCorrectionLevel { get; set; } = QRCodeErrorCorrectionLevel.M;

        public int Pdf417Columns { get; set; }
        public int Pdf417Rows { get; set; }
        public Pdf417ErrorCorrection Pdf417ErrorCorrectionLevel { get; set; } = Pdf417ErrorCorrection.Level2;
        public Pdf417CompactionType Pdf417CompactionType { get; set; }
        public bool Pdf417Truncated { get; set; }
        public string Pdf417FileId { get; set; } = "000";
        public int Pdf417SegmentCount { get; set; }
        public int Pdf417SegmentIndex { get; set; }
        public MicroPdf417Version MicroPdf417Version { get; set; }

        /// <summary>
        /// Whether Code can be encoded with the current settings. Throws NotSupportedException for what ZXing.Net
        /// cannot draw.
        /// </summary>
        public bool IsCodeValid
        {
            get
            {
                try
                {
                    Encode();
                    return true;
                }
                catch (NotSupportedException)
                {
                    throw;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>The barcode drawn at screen resolution.</summary>
        public Image Image
        {
            get { return GetBarcodeImage(96, 96); }
        }

        /// <summary>The barcode drawn at the given resolution, one pixel per dot.</summary>
        public Image GetBarcodeImage(float dpiX, float dpiY)
        {
            Symbol symbol = Encode();
            Func<double, float, int> px = (size, dpi) => (int)Math.Round(size * dpi / 1000.0);
            int quiet = Math.Max(0, px(QuietZoneWidth, dpiX));
            int bearer = BearerBarStyle == BearerBarStyle.None ? 0 : Math.Max(1, px(BearerBarWidth, dpiY));
            int frame = BearerBarStyle == BearerBarStyle.Frame ? Math.Max(1, px(BearerBarWidth, dpiX)) : 0;

            // Bars: x extents of each dark element, and the rows they take.
            var bars = new List<Rectangle>();
            int symbolWidth, symbolHeight, module;
            if (symbol.Linear)
            {
                module = Math.Max(1, px(BarWidth, dpiX));
                int adjust = px(BarWidthAdjustment, dpiX);
                symbolHeight = Math.Max(1, px(BarHeight, dpiY));
                int guardHeight = GuardBar && symbol.Guards != null ? Math.Max(symbolHeight, px(GuardBarHeight, dpiY)) : symbolHeight;
                int x = 0;
                for (int i = 0; i < symbol.Matrix.Width; )
                {
                    bool dark = symbol.Matrix[i, 0];
                    int run = 1;
                    while (i + run < symbol.Matrix.Width && symbol.Matrix[i + run, 0] == dark)
                        run++;
                    int barWidth = symbol.TwoWidths && BarRatio > 1 ? (run > 1 ? (int)Math.Round(module * BarRatio) : module) : run * module;
                    barWidth = Math.Max(1, barWidth + (dark ? adjust : -adjust));
                    if (dark)
                        bars.Add(new Rectangle(x, 0, barWidth, symbol.IsGuard(i) ? guardHeight : symbolHeight));
                    for (int k = 0; k < run; k++)
                        symbol.ModuleX[i + k] = x + k * barWidth / run;
                    x += barWidth;
                    i += run;
                }
                symbol.ModuleX[symbol.Matrix.Width] = x;
                symbolWidth = x;
            }
            else
            {
                double size = symbol.ModuleSize > 0 ? symbol.ModuleSize : BarWidth;
                module = Math.Max(1, px(size, dpiX));
                int rowHeight = Math.Max(1, symbol.RowHeight > 0 ? px(symbol.RowHeight, dpiY) : px(size, dpiY));
                for (int y = 0; y < symbol.Matrix.Height; y++)
                    for (int x = 0; x < symbol.Matrix.Width; x++)
                        if (symbol.Matrix[x, y])
                            bars.Add(new Rectangle(x * module, y * rowHeight, module, rowHeight));
                symbolWidth = symbol.Matrix.Width * module;
                symbolHeight = symbol.Matrix.Height * rowHeight;
            }

            string text = DisplayCode && CodeAlignment != CodeAlignment.None ? symbol.Text : string.Empty;
            bool textAbove = CodeAlignment >= CodeAlignment.AboveLeft && CodeAlignment <= CodeAlignment.AboveJustify;
            int textHeight = 0, gap = 0;
            if (text.Length > 0)
            {
                using (var probe = new Bitmap(1, 1))
                {
                    probe.SetResolution(dpiX, dpiY);
                    using (Graphics g = Graphics.FromImage(probe))
                        textHeight = (int)Math.Ceiling(Font.GetHeight(g));
                }
                gap = Math.Max(0, px(BottomMargin, dpiY));
                if (symbol.Guards != null && GuardBar && !textAbove)
                    quiet = Math.Max(quiet, 7 * module);
            }

            int left = frame + quiet;
            int margin = symbol.Linear ? 0 : quiet;
            int top = margin + (textAbove ? textHeight + gap : 0) + bearer;
            int barsBottom = top + symbolHeight;
            int height = barsBottom + bearer + (textAbove || text.Length == 0 ? 0 : gap + textHeight);
            height = Math.Max(height, top + bars.Select(b => b.Bottom).DefaultIfEmpty(0).Max()) + margin;
            int width = left + symbolWidth + quiet + frame;

            var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format24bppRgb);
            bitmap.SetResolution(dpiX, dpiY);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.TextRenderingHint = AntiAlias && !Monochrome ? TextRenderingHint.AntiAlias : TextRenderingHint.SingleBitPerPixelGridFit;
                foreach (Rectangle bar in bars)
                    g.FillRectangle(Brushes.Black, left + bar.X, top + bar.Y, bar.Width, bar.Height);
                if (bearer > 0)
                {
                    g.FillRectangle(Brushes.Black, 0, top - bearer, width, bearer);
                    g.FillRectangle(Brushes.Black, 0, barsBottom, width, bearer);
                    if (frame > 0)
                    {
                        g.FillRectangle(Brushes.Black, 0, top - bearer, frame, symbolHeight + 2 * bearer);
                        g.FillRectangle(Brushes.Black, width - frame, top - bearer, frame, symbolHeight + 2 * bearer);
                    }
                }
                if (text.Length > 0)
                {
                    int textTop = textAbove ? margin : barsBottom + bearer + gap;
                    if (GuardBar && symbol.Guards != null && !textAbove)
                    {
                        // EAN/UPC layout: the digits between the guard bars, the outer ones in the quiet zones.
                        foreach (int[] part in symbol.TextParts)
                        {
                            int x0 = part[2] < 0 ? left - 7 * module : left + symbol.ModuleX[part[2]];
                            int x1 = part[3] > symbol.Matrix.Width ? left + symbolWidth + 7 * module : left + symbol.ModuleX[part[3]];
                            DrawText(g, text.Substring(part[0], Math.Min(part[1], text.Length - part[0])), x0, x1, textTop, CodeAlignment.BelowJustify);
                        }
                    }
                    else if (UseQuietZoneForText)
                        DrawText(g, text, 0, width, textTop, CodeAlignment);
                    else
                        DrawText(g, text, left, left + symbolWidth, textTop, CodeAlignment);
                }
            }
            return Monochrome ? ToMonochrome(bitmap) : bitmap;
        }

        private void DrawText(Graphics g, string text, int x0, int x1, int y, CodeAlignment alignment)
        {
            if (text.Length == 0)
                return;
            if (alignment == CodeAlignment.AboveJustify || alignment == CodeAlignment.BelowJustify)
            {
                // Each character centred in an equal share of the width.
                float share = (x1 - x0) / (float)text.Length;
                for (int i = 0; i < text.Length; i++)
                    DrawText(g, text[i].ToString(), (int)(x0 + i * share), (int)(x0 + (i + 1) * share), y, CodeAlignment.BelowCenter);
                return;
            }
            var format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
            format.Alignment = alignment == CodeAlignment.AboveLeft || alignment == CodeAlignment.BelowLeft ? StringAlignment.Near
                : alignment == CodeAlignment.AboveRight || alignment == CodeAlignment.BelowRight ? StringAlignment.Far : StringAlignment.Center;
            g.DrawString(text, Font, Brushes.Black, new RectangleF(x0, y, Math.Max(1, x1 - x0), Font.GetHeight(g) + 1), format);
        }

        private static Bitmap ToMonochrome(Bitmap source)
        {
            var result = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
            result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            BitmapData from = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData to = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            var rgb = new byte[from.Stride];
            var bits = new byte[to.Stride];
            for (int y = 0; y < source.Height; y++)
            {
                Marshal.Copy(from.Scan0 + y * from.Stride, rgb, 0, rgb.Length);
                Array.Clear(bits, 0, bits.Length);
                for (int x = 0; x < source.Width; x++)
                    if (rgb[3 * x] + rgb[3 * x + 1] + rgb[3 * x + 2] >= 384)
                        bits[x >> 3] |= (byte)(0x80 >> (x & 7));
                Marshal.Copy(bits, 0, to.Scan0 + y * to.Stride, bits.Length);
            }
            source.UnlockBits(from);
            result.UnlockBits(to);
            source.Dispose();
            return result;
        }

        /// <summary>The encoded symbol: its module matrix and how it is laid out.</summary>
        private class Symbol
        {
            public BitMatrix Matrix;
            public bool Linear;
            public bool TwoWidths;
            public string Text;
            public double ModuleSize;
            public double RowHeight;
            /// <summary>Module ranges of the EAN/UPC guard bars, and the text parts: first char, count, module range.</summary>
            public int[][] Guards;
            public int[][] TextParts;
            public int[] ModuleX;

            public bool IsGuard(int module)
            {
                return Guards != null && Guards.Any(r => module >= r[0] && module < r[1]);
            }
        }

        private static NotSupportedException NotDrawn(string what)
        {
            return new NotSupportedException(what + " cannot be drawn: ZXing.Net has no writer for it.");
        }

        private Symbol Encode()
        {
            string code = Code ?? string.Empty;
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            var symbol = new Symbol { Linear = true };
            string shown = code;
            BarcodeFormat format;

            string linear = code;
            if (IsComposite(Symbology))
            {
                // The linear part renders; a 2D composite component cannot.
                if (code.Contains("|"))
                    throw NotDrawn("The 2D composite component of " + Symbology);
                shown = linear = code;
            }
            // The library draws an EAN/UPC supplement from EanUpcSupplementCode; here any
            // supplement on an EAN/UPC symbology throws instead, and EanUpcSupplementCode,
            // EanUpcSupplementSeparation and EanUpcSupplementTopMargin are never read.
            if (EanUpcSupplement != Supplement.None && IsEanUpc(Symbology))
                throw NotDrawn("An EAN/UPC supplement");

            switch (Symbology)
            {
                case Symbology.Codabar:
                    format = BarcodeFormat.CODABAR;
                    symbol.TwoWidths = true;
                    code = CodabarStartChar.ToString() + code + CodabarStopChar;
                    shown = DisplayStartStopChar ? code : shown;
                    break;
                case Symbology.Code39:
                case Symbology.Code39FullAscii:
                    format = BarcodeFormat.CODE_39;
                    symbol.TwoWidths = true;
                    if (Symbology == Symbology.Code39 && code.Any(c => Code39Chars.IndexOf(c) < 0))
                        throw new ArgumentException("Code 39 takes 0-9, A-Z and -. $/+%");
                    if (AddChecksum && Symbology == Symbology.Code39)
                    {
                        char check = Code39Chars[code.Sum(c => Code39Chars.IndexOf(c)) % 43];
                        code += check;
                        shown = DisplayChecksum ? code : shown;
                    }
                    shown = DisplayStartStopChar ? "*" + shown + "*" : shown;
                    break;
                case Symbology.Code93:
                    format = BarcodeFormat.CODE_93;
                    break;
                case Symbology.Code128:
                    format = BarcodeFormat.CODE_128;
                    code = Code128Functions(code);
                    shown = Printable(code);
                    if (Code128CharSet != Code128.Auto)
                        hints[EncodeHintType.FORCE_CODE_SET] = Code128CharSet == Code128.Code128Subset_A ? "A" : Code128CharSet == Code128.CodeSetB ? "B" : "C";
                    break;
                case Symbology.Ean128FNC1:
                case Symbology.Ean128FNC1Composite:
                case Symbology.Ean128SSCC18FNC1:
                case Symbology.Ean128SSCC18FNC1Composite:
                case Symbology.Ean128SCC14FNC1:
                case Symbology.Ean128SCC14FNC1Composite:
                case Symbology.Ean14:
                    format = BarcodeFormat.CODE_128;
                    code = Gs1Data(linear).Replace('\u001D', '\u00F1');
                    if (Symbology == Symbology.Ean14)
                        code = "01" + Digits(code, 13);
                    if (AddChecksum && (Symbology == Symbology.Ean128SSCC18FNC1 || Symbology == Symbology.Ean128SCC14FNC1 || Symbology == Symbology.Ean14))
                        code += Mod10(code.Substring(2));
                    hints[EncodeHintType.GS1_FORMAT] = true;
                    shown = Printable(code);
                    break;
                case Symbology.Interleaved2of5:
                case Symbology.Itf14:
                    format = BarcodeFormat.ITF;
                    symbol.TwoWidths = true;
                    if (Symbology == Symbology.Itf14)
                        code = Digits(code, 13) + Mod10(Digits(code, 13));
                    else if (AddChecksum)
                    {
                        code += Mod10(code);
                        shown = DisplayChecksum ? code : shown;
                    }
                    break;
                case Symbology.MSI:
                    format = BarcodeFormat.MSI;
                    if (MsiChecksum == MsiChecksum.Mod10)
                    {
                        code += Luhn(code);
                        shown = DisplayChecksum ? code : shown;
                    }
                    break;
                case Symbology.Ean8:
                case Symbology.Ean8Composite:
                    format = BarcodeFormat.EAN_8;
                    code = shown = WithCheckDigit(linear, 7);
                    symbol.Guards = new[] { new[] { 0, 3 }, new[] { 31, 36 }, new[] { 64, 67 } };
                    symbol.TextParts = new[] { new[] { 0, 4, 3, 31 }, new[] { 4, 4, 36, 64 } };
                    break;
                case Symbology.Ean13:
                case Symbology.Ean13Composite:
                case Symbology.Isbn:
                case Symbology.Ean99:
                    format = BarcodeFormat.EAN_13;
                    code = shown = WithCheckDigit(linear, 12);
                    symbol.Guards = new[] { new[] { 0, 3 }, new[] { 45, 50 }, new[] { 92, 95 } };
                    symbol.TextParts = new[] { new[] { 0, 1, -1, 0 }, new[] { 1, 6, 3, 45 }, new[] { 7, 6, 50, 92 } };
                    break;
                case Symbology.UpcACode12:
                case Symbology.UpcACode12Composite:
                    format = BarcodeFormat.UPC_A;
                    code = shown = WithCheckDigit(linear, 11);
                    symbol.Guards = new[] { new[] { 0, 10 }, new[] { 45, 50 }, new[] { 85, 95 } };
                    symbol.TextParts = new[] { new[] { 0, 1, -1, 0 }, new[] { 1, 5, 10, 45 }, new[] { 6, 5, 50, 85 }, new[] { 11, 1, 95, 96 } };
                    break;
                case Symbology.UpcE:
                case Symbology.UpcECode8:
                case Symbology.UpcECode8Composite:
                case Symbology.UpcECodeComposite:
                    format = BarcodeFormat.UPC_E;
                    code = linear.Length == 6 ? "0" + linear : linear;
                    if (!code.All(char.IsDigit) || code.Length < 7 || code.Length > 8 || code[0] > '1')
                        throw new ArgumentException("UPC-E takes 6 digits, or 7 or 8 with number system 0 or 1");
                    code = shown = code.Length == 7 ? code + UpcECheckDigit(code) : code;
                    symbol.Guards = new[] { new[] { 0, 3 }, new[] { 45, 51 } };
                    symbol.TextParts = new[] { new[] { 0, 1, -1, 0 }, new[] { 1, 6, 3, 45 }, new[] { 7, 1, 51, 52 } };
                    break;
                case Symbology.QRCode:
                case Symbology.GS1QRCode:
                    format = BarcodeFormat.QR_CODE;
                    symbol.Linear = false;
                    symbol.ModuleSize = QRCodeModuleSize;
                    code = QRCodeProcessTilde ? Tilde(code) : code;
                    if (Symbology == Symbology.GS1QRCode || QRCodeEncoding == QRCodeEncoding.GS1)
                    {
                        code = Gs1Data(code);
                        hints[EncodeHintType.GS1_FORMAT] = true;
                    }
                    hints[EncodeHintType.ERROR_CORRECTION] = ErrorCorrectionLevel.forBits(new[] { 1, 0, 3, 2 }[(int)QRCodeErrorCorrectionLevel]);
                    if (QRCodeVersion != QRCodeVersion.Auto)
                        hints[EncodeHintType.QR_VERSION] = (int)QRCodeVersion;
                    if (!string.IsNullOrEmpty(QRCodeByteEncodingName))
                        hints[EncodeHintType.CHARACTER_SET] = QRCodeByteEncodingName.ToUpperInvariant();
                    break;
                case Symbology.DataMatrix:
                case Symbology.GS1DataMatrix:
                    format = BarcodeFormat.DATA_MATRIX;
                    symbol.Linear = false;
                    symbol.ModuleSize = DataMatrixModuleSize;
                    code = DataMatrixProcessTilde ? Tilde(code) : code;
                    if (code.Any(c => c > '\u00FF'))
                        throw new ArgumentException("Data Matrix takes bytes; escape other characters with ~h");
                    if (Symbology == Symbology.GS1DataMatrix)
                    {
                        code = Gs1Data(code);
                        hints[EncodeHintType.GS1_FORMAT] = true;
                    }
                    if (DataMatrixEncoding == DataMatrixEncoding.XC40)
                        hints[EncodeHintType.FORCE_C40] = true;
                    else if (DataMatrixEncoding != DataMatrixEncoding.AutoDetection)
                        hints[EncodeHintType.DATA_MATRIX_DEFAULT_ENCODATION] = DataMatrixEncoding == DataMatrixEncoding.ASCII ? Encodation.ASCII
                            : DataMatrixEncoding == DataMatrixEncoding.C40 ? Encodation.C40 : DataMatrixEncoding == DataMatrixEncoding.Text ? Encodation.TEXT : Encodation.BASE256;
                    if (DataMatrixFormat > DataMatrixFormat.Unspecified)
                    {
                        Match size = Regex.Match(DataMatrixFormat.ToString(), @"^C(\d+)X(\d+)$");
                        if (!size.Success)
                            throw NotDrawn("Data Matrix size " + DataMatrixFormat);
                        var dimension = new Dimension(int.Parse(size.Groups[2].Value), int.Parse(size.Groups[1].Value));
                        hints[EncodeHintType.MIN_SIZE] = dimension;
                        hints[EncodeHintType.MAX_SIZE] = dimension;
                        hints[EncodeHintType.DATA_MATRIX_SHAPE] = dimension.Width == dimension.Height ? SymbolShapeHint.FORCE_SQUARE : SymbolShapeHint.FORCE_RECTANGLE;
                    }
                    break;
                case Symbology.Pdf417:
                case Symbology.MacroPdf417:
                case Symbology.CompactPdf417:
                    format = BarcodeFormat.PDF_417;
                    symbol.Linear = false;
                    symbol.RowHeight = BarHeight;
                    hints[EncodeHintType.ERROR_CORRECTION] = (int)Pdf417ErrorCorrectionLevel;
                    hints[EncodeHintType.PDF417_COMPACT] = Pdf417Truncated || Symbology == Symbology.CompactPdf417;
                    hints[EncodeHintType.PDF417_COMPACTION] = new[] { ZXing.PDF417.Internal.Compaction.AUTO, ZXing.PDF417.Internal.Compaction.TEXT,
                        ZXing.PDF417.Internal.Compaction.BYTE, ZXing.PDF417.Internal.Compaction.NUMERIC }[(int)Pdf417CompactionType];
                    hints[EncodeHintType.PDF417_ASPECT_RATIO] = ZXing.PDF417.Internal.PDF417AspectRatio.A1;
                    if (Pdf417Columns > 0 || Pdf417Rows > 0)
                        hints[EncodeHintType.PDF417_DIMENSIONS] = new ZXing.PDF417.Internal.Dimensions(
                            Pdf417Columns > 0 ? Pdf417Columns : 1, Pdf417Columns > 0 ? Pdf417Columns : 30,
                            Pdf417Rows > 0 ? Pdf417Rows : 3, Pdf417Rows > 0 ? Pdf417Rows : 90);
                    if (Symbology == Symbology.MacroPdf417)
                        hints[EncodeHintType.PDF417_MACRO_META_DATA] = new ZXing.PDF417.PDF417MacroMetadata
                        {
                            FileId = Pdf417FileId,
                            SegmentCount = Pdf417SegmentCount,
                            SegmentIndex = Pdf417SegmentIndex,
                        };
                    break;
                case Symbology.AztecCode:
                    format = BarcodeFormat.AZTEC;
                    symbol.Linear = false;
                    break;
                default:
                    throw NotDrawn(Symbology.ToString());
            }

            symbol.Matrix = new MultiFormatWriter().encode(code, format, 0, 0, hints);
            if (format == BarcodeFormat.PDF_417 && Enumerable.Range(0, symbol.Matrix.Width).All(x => symbol.Matrix[x, 0]))
                symbol.Matrix = Rotate(symbol.Matrix);
            symbol.ModuleX = new int[symbol.Matrix.Width + 1];
            symbol.Text = !string.IsNullOrEmpty(HumanReadableText) ? HumanReadableText : Printable(shown);
            return symbol;
        }

        /// <summary>ZXing's PDF417 writer turns a symbol taller than wide; its start pattern then lies in row 0.</summary>
        private static BitMatrix Rotate(BitMatrix m)
        {
            var result = new BitMatrix(m.Height, m.Width);
            for (int y = 0; y < m.Height; y++)
                for (int x = 0; x < m.Width; x++)
                    if (m[x, y])
                        result[y, m.Width - 1 - x] = true;
            return result;
        }

        private const string Code39Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        private static bool IsComposite(Symbology s)
        {
            return s.ToString().Contains("Composite");
        }

        private static bool IsEanUpc(Symbology s)
        {
            string name = s.ToString();
            return name.StartsWith("Ean") && !name.StartsWith("Ean128") || name.StartsWith("Upc") || s == Symbology.Isbn;
        }

        /// <summary>Code 128 function characters: FNC1-4 as the callers write them, to ZXing's.</summary>
        private static string Code128Functions(string code)
        {
            return code.Replace('\u00C8', '\u00F1').Replace('\u012C', '\u00F1').Replace('\u012D', '\u00F2')
                .Replace('\u012E', '\u00F3').Replace('\u012F', '\u00F4');
        }

        /// <summary>
        /// GS1 element strings: FNC1 separators become GS; AIs in parentheses lose them, and one that follows data gets
        /// a GS before it. With GS1DataStrictValidation the data must start with an AI and hold only GS1 characters.
        /// </summary>
        private string Gs1Data(string code)
        {
            string data = Code128Functions(code).Replace('\u00F1', '\u001D').TrimStart('\u001D');
            data = Regex.Replace(Regex.Replace(data, @"(?<=[^\x1D])\((\d{2,4})\)", "\u001D$1"), @"\((\d{2,4})\)", "$1");
            if (GS1DataStrictValidation && !Regex.IsMatch(data, @"^\d{2}[\x1D!""%&'()*+,\-./0-9:;<=>?A-Z_a-z]*$"))
                throw new ArgumentException("The data is no GS1 element string");
            return data;
        }

        private static string Printable(string text)
        {
            return new string(text.Where(c => c >= ' ' && c < '\u00C8' && c != '\u00F1').ToArray());
        }

        private static string Digits(string code, int count)
        {
            if (code.Length < count || !code.Take(count).All(char.IsDigit))
                throw new ArgumentException(count + " digits expected");
            return code.Substring(0, count);
        }

        private static string WithCheckDigit(string code, int length)
        {
            if (!code.All(char.IsDigit) || (code.Length != length && code.Length != length + 1))
                throw new ArgumentException(length + " digits expected, or " + (length + 1) + " with the check digit");
            return code.Length == length ? code + Mod10(code) : code;
        }

        /// <summary>GS1 modulo 10: weights 3 and 1 from the right.</summary>
        private static char Mod10(string digits)
        {
            if (!digits.All(char.IsDigit))
                throw new ArgumentException("digits expected");
            int sum = digits.Reverse().Select((c, i) => (c - '0') * (i % 2 == 0 ? 3 : 1)).Sum();
            return (char)('0' + (10 - sum % 10) % 10);
        }

        private static char Luhn(string digits)
        {
            if (!digits.All(char.IsDigit))
                throw new ArgumentException("digits expected");
            int sum = digits.Reverse().Select((c, i) => i % 2 == 0 ? (2 * (c - '0')) / 10 + (2 * (c - '0')) % 10 : c - '0').Sum();
            return (char)('0' + (10 - sum % 10) % 10);
        }

        /// <summary>UPC-E check digit: the one of the UPC-A code it stands for.</summary>
        private static char UpcECheckDigit(string upce)
        {
            return Mod10(ZXing.OneD.UPCEReader.convertUPCEtoUPCA(upce).Substring(0, 11));
        }

        /// <summary>Tilde escapes: ~hXX is the byte XX, ~~ a tilde.</summary>
        private static string Tilde(string code)
        {
            return Regex.Replace(code, @"~h([0-9A-Fa-f]{2})|~~", m => m.Value == "~~" ? "~" : ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }
    }
}

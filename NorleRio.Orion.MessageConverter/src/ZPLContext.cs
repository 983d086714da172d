using System;
using System.Collections.Generic;
using System.Drawing;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.MessageConverter
{
    public partial class ZPLMessageConverter
    {
        public partial class ZPLContext
        {
            /// <summary>
            /// Power-up state of a ZPL printer: ^ and ~ prefixes, comma delimiter, font A 9x5
            /// (^CF), ^BY2,3.0,10, no label home, orientation N, ^CI0.
            /// </summary>
            public void Reset()
            {
                _dataFileList.Clear();
                CommandCaretPrefix = '^';
                CommandTildePrefix = '~';
                CommandDelimiter = ',';
                HomeLocation = Point.Empty;
                DefaultOrionRotation = 0;
                DefaultJustification = 0;
                DefaultFontNo = "A";
                DefaultFontHeight = 9;
                DefaultFontWidth = 5;
                DefaultOrionFontData = null;
                DefaultOrionFontWidthX = 1f;
                DefaultOrionHRTextHeight = 0;
                DefaultBarcodeNB = 2;
                DefaultBarcodeRatio = 3.0f;
                DefaultBarcodeHeight = 10;
                ZplEncoding = 0;
                ZplCharMapping = new Dictionary<char, char>();
                ClockOffset = null;
                ResetFieldSettings();
            }

            /// <summary>
            /// Clears what applies to one field only (^FS): element, origin, font, rotation,
            /// justification, hex indicator and inverse background.
            /// </summary>
            public void ResetFieldSettings()
            {
                CurrentElement = null;
                Location = Point.Empty;
                LocationBottomLeft = false;
                OrionLocation = PointF.Empty;
                OrionPrintheadData = null;
                Justification = DefaultJustification;
                OrionRotation = DefaultOrionRotation;
                OrionInverseBg = false;
                HexIndicator = '\0';
                FontNo = null;
                OrionFontData = null;
                OrionFontWidthX = 1f;
            }

            /// <summary>
            /// The character encoding of field data under ^CI: 27 Windows-1252, 28 UTF-8, 29/30
            /// UTF-16 big/little endian, 31 and 33-36 Windows-1250/1251/1253-1255, 15 Shift-JIS,
            /// 16 EUC-JP; the single byte sets 0-13 and the rest read as code page 850.
            /// </summary>
            public static System.Text.Encoding ZplEncodingToOrion(int zplEncoding)
            {
                switch (zplEncoding)
                {
                    case 15: return System.Text.Encoding.GetEncoding(932);
                    case 16: return System.Text.Encoding.GetEncoding(20932);
                    case 27: return System.Text.Encoding.GetEncoding(1252);
                    case 28: return System.Text.Encoding.UTF8;
                    case 29: return System.Text.Encoding.BigEndianUnicode;
                    case 30: return System.Text.Encoding.Unicode;
                    case 31: return System.Text.Encoding.GetEncoding(1250);
                    case 33: return System.Text.Encoding.GetEncoding(1251);
                    case 34: return System.Text.Encoding.GetEncoding(1253);
                    case 35: return System.Text.Encoding.GetEncoding(1254);
                    case 36: return System.Text.Encoding.GetEncoding(1255);
                    default: return System.Text.Encoding.GetEncoding(850);
                }
            }

            /// <summary>
            /// The font of the current field: the ^A font when the field has one, else the ^CF
            /// default (made once per default).
            /// </summary>
            public FontData GetFieldFont(out float widthX)
            {
                if (OrionFontData != null)
                {
                    widthX = OrionFontWidthX;
                    return OrionFontData;
                }
                if (DefaultOrionFontData == null)
                {
                    float defaultWidthX;
                    DefaultOrionFontData = ZplFontToOrionFont(DefaultFontNo, DefaultFontHeight, DefaultFontWidth, out defaultWidthX);
                    DefaultOrionFontWidthX = defaultWidthX;
                }
                widthX = DefaultOrionFontWidthX;
                return DefaultOrionFontData;
            }

            /// <summary>
            /// A ZPL font (name, height and width in dots) as an Orion font: the native mapping of
            /// the name when there is one, else the closest TrueType font.
            /// </summary>
            public FontData ZplFontToOrionFont(string fontName, int zplHeight, int zplWidth, out float widthX)
            {
                bool isBold, isItalic;
                FontData fontData = ZplFontToOrionNativeFont(fontName, zplHeight, zplWidth, out widthX, out isBold, out isItalic);
                if (fontData == null)
                {
                    bool fontNameFound, sizeMatch;
                    fontData = ZplFontToTrueTypeFont(fontName, zplHeight, zplWidth, out widthX, out fontNameFound, out sizeMatch);
                }
                return fontData;
            }

            /// <summary>
            /// The font the ZPL font mapping (Fonts settings, per dpi) gives for this ZPL font
            /// name, at the mapped height converted to Orion dots; null when the name has no
            /// mapping.
            /// </summary>
            public FontData ZplFontToOrionNativeFont(string fontName, int zplHeight, int zplWidth, out float widthX, out bool isBold, out bool isItalic)
            {
                widthX = 1f;
                isBold = false;
                isItalic = false;
                bool fontFound = false;
                int fontHeight = 0;
                FontManager.ZPLNativeFont zplFont = null;
                try
                {
                    zplFont = Host.FontManagerInstance.GetZPLMappingFont(ZplDpiX, fontName, zplHeight, zplWidth, out fontFound, out fontHeight, out widthX);
                }
                catch (Exception)
                {
                    // no ZPL font mapping loaded at all
                    zplFont = null;
                }
                if (zplFont == null || !fontFound)
                {
                    widthX = 1f;
                    return null;
                }

                FontData fontData = Host.FontManagerInstance.CreateFontData(zplFont.Font, ZplHeightToOrion(fontHeight));
                fontData.Bold = isBold = zplFont.Bold;
                fontData.Italic = isItalic = zplFont.Italic;
                fontData.Underline = zplFont.Underline;
                widthX = GetOrionMakeupWidthX(widthX);
                return fontData;
            }

            /// <summary>
            /// The interpretation line font of a barcode: the barcode text face, nine dots high per
            /// dot of narrow bar (a ^BY1 barcode reads in a font A sized line) unless a default HR
            /// text height is set. hrHeight is in Orion dots, fontSize in points.
            /// </summary>
            public FontData GetBarcodeFieldFont(int narrowBar, out int hrHeight, out float fontSize)
            {
                hrHeight = DefaultOrionHRTextHeight > 0 ? DefaultOrionHRTextHeight : 9 * Math.Max(narrowBar, 1);
                fontSize = hrHeight * 72f / OrionDpiY;
                IFont font = Host.FontManagerInstance.GetTrueTypeFont(BarcodeElementModel.BarcodeHRTextFontFaceName);
                return Host.FontManagerInstance.CreateFontData(font, hrHeight);
            }

            /// <summary>
            /// For an element lying wholly above its printhead (locationY &lt; 0): the printhead above
            /// whose jets hold it, with newY measured from that printhead's top. The topmost
            /// printhead is the limit. The element is moved to the printhead returned.
            /// </summary>
            public MessageModel.PrintheadData GetNewPrintheadData(ElementModel element, float locationY, out float newY)
            {
                MessageModel.PrintheadData printheadData = element.PrintheadData ?? OrionPrintheadData;
                MessageModel message = printheadData.PrinterData.Message;
                List<PrintheadModel> printheads = message.GetSubstrate(printheadData.Printhead).Printheads;
                int index = printheads.IndexOf(printheadData.Printhead);
                newY = locationY;
                while (newY < 0 && index > 0)
                {
                    index--;
                    printheadData = message.GetPrintheadData(printheads[index]);
                    newY += printheadData.Jets;
                }
                element.PrintheadData = printheadData;
                return printheadData;
            }
        }
    }
}

/*
 * Models a printable text element: it keeps its font, width scale, spacing and mask format in the
 * element's property list, builds the string to show from the element data, and renders that
 * string into a bitmap. Display text is built in steps. Escape sequences are decoded, embedded
 * element ids are replaced by those elements' data, user and auto data are padded or cut to
 * length, and a mask format may be applied before the printhead's preview pass. The font is shared
 * with the printer's font list through GetFontOrAdd. Its index property is kept in step with the
 * _fontData field by the FontData setter, UpdateInternalData and ValidateElement. Static helpers
 * cover escape encoding, newline macros, sub-strings and database field formatting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using System.Data;

namespace NorleRio.Orion.Model
{
    public partial class TextElementModel : ElementModel
    {
        /// <summary>
        /// Prefix returned by ElementIdPrefix for every text element.
        /// </summary>
        static public string IdPrefix = "Text";
        /// <summary>
        /// Filler used by GetLongestDisplayData to pad non-numeric user data and auto data up to
        /// their lengths when measuring the worst-case size.
        /// </summary>
        static public char MaskCharToCalculateWidth = 'X';
        /// <summary>
        /// When false, PlaceHolderCharacter returns '\0', which turns off padding of auto and
        /// non-numeric user data in GetDisplayData.
        /// </summary>
        static public bool DisplayPlaceHolderChar = false;
        /// <summary>
        /// When true, SupportTrueTypeFont returns true for every element, the same as the host
        /// setting of the same name.
        /// </summary>
        static public bool ForceTrueTypeFontSupport = false;

        /// <summary>
        /// Bounds for WidthX: the getter reads any stored value outside them as 1, and the setter
        /// ignores values outside them.
        /// </summary>
        public const double WIDTHX_MAX = 10.0;
        public const double WIDTHX_MIN = 0.1;

        #region Property Names
        /// <summary>
        /// Keys into the element property list; these strings are what gets stored and compared, so
        /// renaming one changes the stored data.
        /// </summary>
        static public string PROP_TEXT_FONTINDEX = "Font";
        static public string PROP_TEXT_WIDTHX = "WidthX";
        static public string PROP_TEXT_CHARSPACE = "Character Space";
        static public string PROP_TEXT_LINESPACE = "Line Space";
        static public string PROP_TRIMWHITESPACE = "TrimWhitespace";
        static public string PROP_TEXT_MASKFORMAT = "MaskFormat";
        #endregion

        /// <summary>
        /// The four font-related names appended by GetValidPropertyNameList; MaskFormat and
        /// TrimWhitespace are not among them.
        /// </summary>
        static protected string[] FontPropertyList =
        {
            PROP_TEXT_FONTINDEX,
            PROP_TEXT_WIDTHX,
            PROP_TEXT_CHARSPACE,
            PROP_TEXT_LINESPACE,
        };

        #region Internal Data

        /// <summary>
        /// Font currently used for rendering. It is reassigned from the printer font list by
        /// UpdateInternalData and ValidateElement, and Copy shares the same instance between
        /// duplicates.
        /// </summary>
        private FontData _fontData = null;
        /// <summary>
        /// Display string used by the last GenerateOriginalBitmap call, which IsDisplayDataChanged
        /// compares against to see if a new bitmap is needed.
        /// </summary>
        protected string _currentDisplayData = string.Empty;
        /// <summary>
        /// Set on this element while an embedded element's GetIncludedChars runs. If that chain
        /// embeds this element again, the nested call returns empty instead of recursing without
        /// end.
        /// </summary>
        private bool _collectingIncludedChars = false;

        #endregion

        #region Constructor

        protected TextElementModel()
            : base() { }

        public TextElementModel(MessageModel.PrintheadData printheadData)
            : base(printheadData) { }

        #endregion

        #region Element Class Static Functions

        /// <summary>
        /// Case-insensitive replace done in place. The search resumes after the inserted text, so
        /// the new text is never searched again. Example: sb "abAB", id "ab", new "z" gives a match
        /// at 0, making "zAB"; the search then resumes at 1 and finds "AB", making "zz".
        /// </summary>
        public static void ReplaceEmbeddedElementId(StringBuilder sb, string embeddedElementId, string newString)
        {
            int pos = 0;
            while ((pos = sb.ToString().IndexOf(embeddedElementId, pos, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                sb.Remove(pos, embeddedElementId.Length);
                sb.Insert(pos, newString);
                pos += newString.Length;
            }
        }

        /// <summary>
        /// Evaluates an arithmetic expression by giving a DataTable string column that expression,
        /// adding one row and parsing the computed cell as a double; for example "2*3" yields 6. A
        /// null or empty expression returns 0 with ex null. Any failure returns 0 and hands the
        /// exception back through ex instead of throwing.
        /// </summary>
        static public double EvaluateExpression(string expression, out Exception ex)
        {
            ex = null;
            double result = 0.0;

            if (!string.IsNullOrEmpty(expression))
            {
                try
                {
                    DataTable t = new DataTable();
                    t.Columns.Add("e", typeof(string), expression);
                    DataRow r = t.NewRow();
                    t.Rows.Add(r);
                    result = double.Parse((string)(r["e"]));
                }
                catch (Exception wex)
                {
                    ex = wex;
                }
            }
            return result;
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// Days are added before months. "JJJ" gives the three-digit day of year. "JJ" gives the
        /// days left in the year, counting the day itself: 31 Dec in a non-leap year is 365 - 365 +
        /// 1 = 001, and 1 Jan is 365. Any other text is a .NET date format. Any exception,
        /// including a null format, yields an empty string.
        /// </summary>
        static public string FormatDBFieldDateTime(DateTime originValue, int monthOffset, int dayOffset, string format)
        {
            string result = string.Empty;
            try
            {
                DateTime t = originValue.AddDays(dayOffset).AddMonths(monthOffset);
                if (format.Equals("JJJ", StringComparison.OrdinalIgnoreCase))
                {
                    result = t.DayOfYear.ToString("000");
                }
                else if (format.Equals("JJ", StringComparison.OrdinalIgnoreCase))
                {
                    int i = t.DayOfYear;
                    if (DateTime.IsLeapYear(t.Year)) i = 366 - i + 1;
                    else i = 365 - i + 1;
                    result = i.ToString("000");
                }
                else
                {
                    result = t.ToString(format);
                }
            }
            catch { }
            return result;
        }
        #endregion

        #region Overriden Function
        /// <summary>
        /// Extends the base list so the font-related names are accepted as valid properties of this
        /// element.
        /// </summary>
        protected override void GetValidPropertyNameList(List<string> nameList)
        {
            base.GetValidPropertyNameList(nameList);
            nameList.AddRange(FontPropertyList);
        }

        #endregion

        #region Override Property

        public FontData FontData
        {
            get
            {
                return _fontData;
            }
            // The font index property is set only for a non-null font, but the printer, when
            // present, is notified either way.
            protected set
            {
                _fontData = value;
                if (_fontData != null)
                {
                    SetProperty(PROP_TEXT_FONTINDEX, _fontData.FontIndex);
                }
                if (_printheadData != null) PrintheadData.PrinterData.NotifyFontDataListChanged();
            }
        }
        #endregion

        #region New Properties

        /// <summary>
        /// Stored as the WidthX property with default 1. A stored value outside [WIDTHX_MIN,
        /// WIDTHX_MAX] is read as 1 rather than clamped.
        /// </summary>
        public double WidthX
        {
            get
            {
                double result = _properties.GetDoubleProperty(PROP_TEXT_WIDTHX, 1);
                if (result >= WIDTHX_MIN && result <= WIDTHX_MAX) return result;
                else return 1;
            }
            set
            {
                // An out-of-range value such as 12 is dropped silently and the previous value
                // stays.
                if (value >= WIDTHX_MIN && value <= WIDTHX_MAX)
                {
                    SetProperty(PROP_TEXT_WIDTHX, value);

                }
            }
        }

        public int CharacterSpace
        {
            get { return _properties.GetIntProperty(PROP_TEXT_CHARSPACE, 0); }
            set { SetProperty(PROP_TEXT_CHARSPACE, value); }
        }
        public int LineSpace
        {
            get { return _properties.GetIntProperty(PROP_TEXT_LINESPACE, 0); }
            set { SetProperty(PROP_TEXT_LINESPACE, value); }
        }

        public string MaskFormat
        {
            get { return _properties.GetProperty(PROP_TEXT_MASKFORMAT, string.Empty); }
            set
            {
                SetProperty(PROP_TEXT_MASKFORMAT, value);
            }
        }

        /// <summary>
        /// Read values below zero become 1 and values above 10 become 10, while 0 is returned as
        /// is. For example, -3 gives 1, 0 gives 0 and 15 gives 10. The setter stores any value
        /// unchecked.
        /// </summary>
        public int DotSize
        {
            get
            {
                int i = _properties.GetIntProperty("DotSize", 1);
                if (i < 0) i = 1;
                else if (i > 10) i = 10;
                return i;
            }
            set
            {
                SetProperty("DotSize", value);
            }
        }
        #endregion

        #region New Method

        /// <summary>
        /// '\0' means "no placeholder": GetDisplayData then does not pad auto or non-numeric user
        /// data.
        /// </summary>
        public virtual char PlaceHolderCharacter
        {
            get
            {
                return (TextElementModel.DisplayPlaceHolderChar) ? 'X' : '\x0';
            }
        }

        /// <summary>
        /// Returns null when no font data has been assigned.
        /// </summary>
        public IFont GetFont()
        {
            if (_fontData != null) return _fontData.Font;
            return null;
        }

        /// <summary>
        /// Ignores a null font or one without a Font. With a printhead, the printer's font list is
        /// searched or extended so the element holds the list's shared instance. The FontData
        /// setter then writes the font index property and notifies the printer.
        /// </summary>
        public virtual void SetFontData(FontData fontData)
        {
            if (fontData == null || fontData.Font == null) return;
            FontData newFont = fontData;
            if (_printheadData != null)
            {
                newFont = _printheadData.PrinterData.GetFontOrAdd(fontData);
            }
            this.FontData = newFont;
        }

        /// <summary>
        /// Writes the index through SetPropertySilent, unlike the FontData setter, which uses
        /// SetProperty. _fontData must be non-null here.
        /// </summary>
        public void UpdateFontIndex()
        {
            SetPropertySilent(PROP_TEXT_FONTINDEX, _fontData.FontIndex);
        }

        public override string ElementIdPrefix
        {
            get { return TextElementModel.IdPrefix; }
        }

        /// <summary>
        /// Either force flag or user data makes this true. Otherwise it depends on
        /// IsStaticElement(false).
        /// </summary>
        public virtual bool SupportTrueTypeFont
        {
            get
            {
                if (TextElementModel.ForceTrueTypeFontSupport || Host.Settings.ForceTrueTypeFontSupport) return true;
                else if (ElementType == ElementTypeEnum.UserData) return true;
                else return IsStaticElement(false);
            }
        }

        public virtual bool SupportMultiLine
        {
            get { return true; }
        }

        /// <summary>
        /// Trimming is offered only where TrueType is supported, and never for database field
        /// elements.
        /// </summary>
        public virtual bool SupportTrimWhitespace
        {
            get { return SupportTrueTypeFont && ElementType != ElementTypeEnum.DatabaseField; }
        }

        /// <summary>
        /// The host's maximum XML data length, raised to a floor of 1000; a setting of 500 yields
        /// 1000.
        /// </summary>
        public virtual int MaxTextLength
        {
            get
            {
                int result = Host.Settings.MaxXmlDataLength;
                if (result < 1000) result = 1000;
                return result;
            }
        }

        /// <summary>
        /// TrueType fonts get their own theme color. With no font assigned, the normal text color
        /// is used.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                if (_fontData != null && _fontData.FontType == FontTypeEnum.TrueType) return PaintTheme.TTFTextElementColor;
                else return PaintTheme.TextElementColor;
            }
        }

        #endregion

        #region Overridden

        /// <summary>
        /// Static elements, or hosts that allow automatic user data rotation, get every supported
        /// rotation. Otherwise the printer feature decides, and without it only 0 is allowed.
        /// </summary>
        public override int[] AllowedRotationValues
        {
            get
            {
                if ((ElementType == ElementTypeEnum.Static) || Host.Settings.AllowAutoUserDataRotation) return SupportedRotationValues;
                else if (_printheadData != null && _printheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.AutoUserDataRotation)) return SupportedRotationValues;
                else
                {
                    int[] result = { 0 };
                    return result;
                }
            }
        }

        public override bool AllowEmbed
        {
            get { return true; }
        }

        public override bool AllowTint
        {
            get { return IsStaticElement(false) && Host.Settings.AllowElementTint; }
        }

        /// <summary>
        /// Removes every case-insensitive occurrence of the element's embedded id string from Data.
        /// Returns false only when AllowEmbed is false.
        /// </summary>
        public override bool DeleteEmbeddedElement(ElementModel element)
        {
            if (AllowEmbed)
            {
                StringBuilder sb = new StringBuilder(Data);
                ReplaceEmbeddedElementId(sb, element.GetEmbeddedElementIdString(), string.Empty);
                Data = sb.ToString();
                return true;
            }
            else return false;
        }

        public override bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Data); }
        }

        public override bool AllowPrintheadSpan
        {
            get { return true; }
        }

        /// <summary>
        /// Spanning printheads or a rotation that is not a multiple of 180 allow four times the
        /// height. For example, 90 gives 4.0 and 180 gives 1.0.
        /// </summary>
        public override double AllowedMaxElementHeightInJetsX
        {
            get
            {
                if (PrintheadSpan || ((Rotation % 180) != 0)) return 4.0;
                else return 1.0;
            }
        }

        /// <summary>
        /// Two split parts match only if the base check passes and both use the same Font object
        /// and font height, equal character and line spacing, and WidthX values equal under
        /// DoubleValueEqual at precision 3.
        /// </summary>
        public override bool CheckSameSplitElement(ElementModel element)
        {
            if (base.CheckSameSplitElement(element))
            {
                TextElementModel o = element as TextElementModel;
                if (o != null)
                {
                    if ((o.FontData.Font == FontData.Font) && (o.FontData.Height == FontData.Height) && (o.CharacterSpace == CharacterSpace) && (o.LineSpace == LineSpace) && GeneralUtility.DoubleValueEqual(o.WidthX, WidthX, 3)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Default false. Rendering applies it only when SupportTrimWhitespace holds and the
        /// element is static.
        /// </summary>
        public virtual bool TrimWhitespace
        {
            get
            {
                return _properties.GetBoolProperty(PROP_TRIMWHITESPACE, false);
            }
            set
            {
                SetProperty(PROP_TRIMWHITESPACE, value);
            }
        }

        /// <summary>
        /// Order of steps: optional trim, then parsing of the format spec, then date or numeric
        /// conversion, then letter case, then sub-string, then prefix and postfix. Values that fail
        /// to parse as a date or number skip conversion but still get case, sub-string and affixes.
        /// Null or empty input is returned unchanged.
        /// </summary>
        public override string GetFormattedDBFieldData(string dbFieldValue)
        {
            string result = dbFieldValue;
            if (!string.IsNullOrEmpty(dbFieldValue))
            {
                if (DatabaseFieldTrim)
                {
                    result = result.Trim();
                }
                if (!string.IsNullOrEmpty(DatabaseFieldFormat))
                {
                    DBFieldFormatTypeEnum fieldFormatType = DBFieldFormatTypeEnum.General;
                    string formatFlag = string.Empty;
                    LetterCaseTypeEnum dataLetterCase = LetterCaseTypeEnum.None;
                    string prefix;
                    string postfix;
                    string expression;
                    int startPos;
                    int fieldLength;
                    int offsetMonth;
                    int offsetDay;

                    ElementModel.ParseDBFieldFormatData(DatabaseFieldFormat, out fieldFormatType, out formatFlag, out offsetMonth, out offsetDay, out expression, out dataLetterCase, out startPos, out fieldLength, out prefix, out postfix);
                    if (fieldFormatType == DBFieldFormatTypeEnum.Datetime)
                    {
                        DateTime t;
                        if (DateTime.TryParse(result, out t))
                        {
                            result = TextElementModel.FormatDBFieldDateTime(t, offsetMonth, offsetDay, formatFlag);
                        }
                    }
                    else if (fieldFormatType == DBFieldFormatTypeEnum.Numeric)
                    {
                        double d;
                        if (double.TryParse(result, out d))
                        {
                            if (!string.IsNullOrEmpty(expression))
                            {
                                // Each '?' becomes the value in invariant culture, so "?*2" with
                                // 3.5 evaluates "3.5*2" to 7. If evaluation fails, d becomes 0 and
                                // the expression is logged.
                                string exp = expression.Replace("?", d.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                Exception ex = null;
                                d = TextElementModel.EvaluateExpression(exp, out ex);
                                if (ex != null) Host.ForceLogRunningStatus(expression + "=>" + exp, true);
                            }
                            try
                            {
                                // Hex formats need an integral type, so the value is cast to long
                                // and its fraction dropped: 255.9 with "X" gives "FF". A format
                                // exception leaves result as the unconverted text.
                                if (formatFlag.StartsWith("X", StringComparison.OrdinalIgnoreCase)) result = ((long)d).ToString(formatFlag);
                                else result = d.ToString(formatFlag);
                            }
                            catch { }
                        }
                    }
                    if (dataLetterCase == LetterCaseTypeEnum.Upper) result = result.ToUpperInvariant();
                    else if (dataLetterCase == LetterCaseTypeEnum.Lower) result = result.ToLowerInvariant();
                    result = GetSubString(result, startPos, fieldLength);
                    if (!string.IsNullOrEmpty(prefix)) result = prefix + result;
                    if (!string.IsNullOrEmpty(postfix)) result += postfix;
                }
            }
            return result;
        }

        /// <summary>
        /// startPos is 1-based. A positive start beyond the length gives empty. Otherwise length
        /// chars are taken when they fit, or the rest: "ABCDEF", 2, 3 gives "BCD", and length 0
        /// gives "BCDEF". A start of 0 or less drops -startPos chars from the end and then keeps
        /// the last length chars: "ABCDEF", -2, 3 gives "BCD", and 0, 2 gives "EF".
        /// </summary>
        static public string GetSubString(string data, int startPos, int length)
        {
            string result = data;
            if (startPos >= 1)
            {
                if (startPos > result.Length) result = string.Empty;
                else
                {
                    if (length > 0 && length <= result.Length - startPos + 1) result = result.Substring(startPos - 1, length);
                    else result = result.Substring(startPos - 1);
                }
            }
            else
            {
                if (-startPos >= result.Length) result = string.Empty;
                else
                {
                    result = result.Substring(0, result.Length + startPos);
                    if (length > 0 && length < result.Length)
                    {
                        result = result.Substring(result.Length - length, length);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Restores the text defaults. Font index 0 stands for no font until one is assigned, and
        /// the mask property is removed entirely rather than set empty.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            _properties.SetProperty(PROP_TEXT_FONTINDEX, 0);
            _properties.SetProperty(PROP_TEXT_WIDTHX, 1);
            _properties.SetProperty(PROP_TEXT_LINESPACE, 0);
            _properties.SetProperty(PROP_TEXT_CHARSPACE, 0);
            _properties.RemoveProperty(PROP_TEXT_MASKFORMAT);
            
            _fontData = null;
        }

        /// <summary>
        /// A 4x4 minimum shrunk to fit a non-empty canvas; canvas 3x10 gives 3x4.
        /// </summary>
        public override Size GetResizingMinSize(Size canvasSize)
        {
            Size result = new Size(4, 4);
            if (!canvasSize.IsEmpty)
            {
                if (result.Width > canvasSize.Width) result.Width = canvasSize.Width;
                if (result.Height > canvasSize.Height) result.Height = canvasSize.Height;
            }
            return result;
        }
        /// <summary>
        /// For TrueType text that is not turned 90 or 270, the height is first limited by
        /// GetAllowedMaxElementHeight. Rotated elements get their width from a test render on a
        /// duplicate, so this element's own font is not swapped. The final size is clamped to the
        /// limit unless that limit is empty.
        /// </summary>
        public override Size GetResizingMaxSize(Size substrateJetSize)
        {
            Size result = substrateJetSize;
            if (FontData.FontType == FontTypeEnum.TrueType
                && Rotation != 90
                && Rotation != 270)
            {
                result.Height = GetAllowedMaxElementHeight(result.Height);
            }
            Size minSize = GetResizingMinSize(result);
            Size newSize = result;
            if (newSize.Width < minSize.Width) newSize.Width = minSize.Width;
            if (newSize.Height < minSize.Height) newSize.Height = minSize.Height;
            if (Rotation == 90 || Rotation == 270)
            {
                TextElementModel t = DuplicateObject() as TextElementModel;
                newSize = GetRotationElementResizingMaxSize(t, result);
            }
            if (!result.IsEmpty)
            {
                if (newSize.Width > result.Width) newSize.Width = result.Width;
                if (newSize.Height > result.Height) newSize.Height = result.Height;
            }
            return newSize;
        }

        /// <summary>
        /// Only for 90 or 270. Swaps in a test font sized for the printhead's jet count (DOD
        /// printheads use their jets, others 128), renders, and scales the bitmap width by canvas
        /// height over bitmap height: a 200x50 bitmap on a 100-high canvas gives width 400. The
        /// original font is then restored. With no bitmap the width is 0, and the height is left as
        /// given.
        /// </summary>
        static protected Size GetRotationElementResizingMaxSize(TextElementModel textElement, Size canvasSize)
        {
            Size result = canvasSize;

            if (textElement != null && (textElement.Rotation == 90 || textElement.Rotation == 270))
            {
                int widthOfRemainingSpace = 0;
                FontData savedFontData = textElement.FontData;
                PrintheadTypeModel type = textElement.PrintheadData.Printhead.GetPrintheadType();
                int jets = (type.IsDODPrinthead()) ? textElement.PrintheadData.Jets : 128;
                FontData testFontData = Host.FontManagerInstance.GetTestFontDataForPrinthead(savedFontData, jets);
                textElement.SetFontData(testFontData);
                using (Bitmap b = textElement.GetBitmapForPrinter(false))
                {
                    if (b != null)
                    {
                        widthOfRemainingSpace = b.Width * canvasSize.Height / b.Height;
                        b.Dispose();
                    }
                }
                textElement.SetFontData(savedFontData);
                result.Width = widthOfRemainingSpace;
            }
            return result;
        }

        /// <summary>
        /// Trims spaces and tabs from the end of each '\n'-separated line and keeps the line
        /// breaks, so "a \nb" becomes "a\nb". '\r' is not trimmed. When every line ends up empty,
        /// only newlines would remain, so the result is cleared: " \n\t" gives "".
        /// </summary>
        static public string RemoveWhiteSpacesFromEndOfLine(string data)
        {
            StringBuilder sb = new StringBuilder();
            string[] strArray = data.Split('\n');
            for (int i = 0; i < strArray.Length; i++)
            {
                if (i > 0) sb.Append('\n');
                sb.Append(strArray[i].TrimEnd(' ', '\t'));
            }
            if (sb.Length > 0 && sb.Length == strArray.Length - 1) sb.Clear();
            return sb.ToString();
        }

        /// <summary>
        /// Compares against the string recorded by the last GenerateOriginalBitmap call.
        /// </summary>
        public bool IsDisplayDataChanged(ElementDisplayFormatEnum format)
        {
            return GetDisplayData(format) != _currentDisplayData;
        }

        /// <summary>
        /// Needs a printhead and throws if no font is set. The display string is recorded first, so
        /// IsDisplayDataChanged works even when rendering fails. Borders and border spacing are
        /// read only for static elements, and their sum forms each bitmap margin. Non-static
        /// elements pass the pre-calculated worst-case size to the generator. Empty data yields a
        /// null bitmap and a rendering-info message.
        /// </summary>
        protected override Bitmap GenerateOriginalBitmap(ElementDisplayFormatEnum format)
        {
            Bitmap bmp = null;
            if (_printheadData != null && _printheadData.Printhead != null)
            {
                string data = GetDisplayData(format);
                _currentDisplayData = data;

                FontData fd = FontData;
                if (fd == null || fd.Font == null)
                {
                    throw new Exception("Font was not set for the text element.");
                }
                if (data != string.Empty && fd.Font != null)
                {
                    Size calculatedSize = GetPreCalculatedSize(format);
                    int borderL = 0;
                    int borderT = 0;
                    int borderR = 0;
                    int borderB = 0;
                    int spaceL = 0;
                    int spaceT = 0;
                    int spaceR = 0;
                    int spaceB = 0;
                    if (IsStaticElement(false))
                    {
                        base.GetBorderWidth(out borderL, out borderT, out borderR, out borderB);
                        base.GetBorderSpace(out spaceL, out spaceT, out spaceR, out spaceB);
                    }
                    int newMarginL = borderL + spaceL;
                    int newMarginR = borderR + spaceR;
                    int newMarginT = borderT + spaceT;
                    int newMarginB = borderB + spaceB;
                    bmp = TextBitmapGenerator.GetMultiLineTextBitmapWithWdithXHeightX(data, fd, -calculatedSize.Width, 0, Alignment, WidthX, CharacterSpace, LineSpace, newMarginL, newMarginT, newMarginR, newMarginB);
                    MonoBitmapDotMatrixHelper.DrawBorderOnBitmap(bmp, borderL, borderT, borderR, borderB);
                    if (SupportTrimWhitespace && TrimWhitespace && IsStaticElement(true))
                    {
                        bmp = MonoBitmapDotMatrixHelper.TrimBitmap(bmp, true);
                    }
                    if (bmp == null)
                        _renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_RENDERERROR", Id);
                }
                else
                {
                    if (data == string.Empty)
                        _renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_EMPTYDATA", Id);
                    else if (fd.Font == null)
                        _renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_INVALIDFONT", Id);
                }
            }
            return bmp;
        }
        /// <summary>
        /// Real data with line feeds shown as the two characters \n, so the text fits on one line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder(GetDisplayData(ElementDisplayFormatEnum.RealData));
            result.Replace("\n", "\\n");
            return result.ToString();
        }

        public override string DefaultData
        {
            get { return "DEFAULT TEXT"; }
        }

        /// <summary>
        /// The copy is bound to the same printhead data, and Copy gives it the same FontData
        /// instance.
        /// </summary>
        public override ElementModel DuplicateObject()
        {
            TextElementModel o = new TextElementModel(_printheadData);
            o.Copy(this);
            return o;
        }

        protected override void Copy(ElementModel element)
        {
            base.Copy(element);
            if (element is TextElementModel)
            {
                _fontData = (element as TextElementModel)._fontData;
            }
        }

        /// <summary>
        /// Worst-case text used for size pre-calculation, padded with MaskCharToCalculateWidth and
        /// with the mask applied.
        /// </summary>
        public virtual string GetLongestDisplayData(ElementDisplayFormatEnum format, FontData fontData)
        {
            return GetLongestDisplayData(format, fontData, MaskCharToCalculateWidth, true);
        }

        /// <summary>
        /// User data is padded to UserDataLength with '0' when numeric-only, else with the mask
        /// char. Auto data is padded to AutoDataLength - 1: length 8 with "AB" gives "AB" plus five
        /// fill chars. Database fields use preview data. Variable text replaces each embedded id,
        /// case-sensitively, with that element's longest data. Static data is only decoded.
        /// </summary>
        protected string GetLongestDisplayData(ElementDisplayFormatEnum format, FontData fontData, char maskCharToCalculateWidth, bool applyMaskFormat)
        {
            string result = DecodeEscapedData(Data);
            switch (ElementType)
            {
                case ElementTypeEnum.UserData:
                    {
                        if (result.Length < UserDataLength)
                        {
                            if (UserDataNumericOnly) result += new string('0', UserDataLength - result.Length);
                            else result += new string(maskCharToCalculateWidth, UserDataLength - result.Length);
                        }
                    }
                    break;
                case ElementTypeEnum.AutoData:
                    {
                        if (result.Length < AutoDataLength - 1)
                        {
                            result += new string(maskCharToCalculateWidth, AutoDataLength - result.Length - 1);
                        }
                    }
                    break;
                case ElementTypeEnum.DatabaseField:
                    {
                        result = PrintheadData.GetElementPreviewData(this, result, false);
                    }
                    break;
                case ElementTypeEnum.Variable:
                    {
                        List<string> l = ElementModel.GetEmbeddedElementList(result);
                        StringBuilder sb = new StringBuilder(result);
                        string s;
                        foreach (string str in l)
                        {
                            s = _printheadData.GetElementLongestDisplayData(str, format, this.FontData);
                            sb.Replace(str, s);
                        }
                        result = sb.ToString();
                    }
                    break;
            }

            if (applyMaskFormat)
            {
                result = ApplyMaskFormat(result, MaskFormat);
            }

            return result;
        }

        /// <summary>
        /// Static elements return Size.Empty, so their bitmap follows the actual data. Other types
        /// are measured on the longest display data, so their size comes from the worst case and
        /// not the current value. Empty longest data also gives Size.Empty.
        /// </summary>
        protected override Size GetPreCalculatedSize(ElementDisplayFormatEnum format)
        {
            ElementTypeEnum ty = this.ElementType;
            if (IsStaticElement(false)) return Size.Empty;
            else if (ty == ElementTypeEnum.Static) return Size.Empty;
            else
            {
                string data = GetLongestDisplayData(format, FontData);
                if (data != string.Empty) return TextBitmapGenerator.CalculateMultiLineTextSize(data, FontData, WidthX, CharacterSpace, LineSpace);
                else return Size.Empty;
            }
        }

        /// <summary>
        /// A null from GetIncludedChars passes through unchanged. Otherwise the characters are
        /// sorted by numeric char value.
        /// </summary>
        public string GetIncludedCharacters()
        {
            string result = GetIncludedChars();
            if (result != null)
            {
                StringBuilder sb = new StringBuilder(result);
                for (int i = sb.Length - 1; i > 0; i--)
                {
                    if (sb.ToString().IndexOf(sb[i], 0, i - 1) >= 0)
                    {
                        sb.Remove(i, 1);
                        break;
                    }
                }
                char[] charList = sb.ToString().ToCharArray();
                Array.Sort(charList);
                result = new string(charList);
            }
            return result;
        }


        /// <summary>
        /// Uses the host's newline flag; if it is empty, text is returned as is. When text contains
        /// LF, all CRs are dropped and each LF becomes the flag, so CRLF becomes one flag. With CRs
        /// only, each CR becomes the flag. With a flag of ~, "A\r\nB" becomes "A~B".
        /// </summary>
        static public string ConvertTextToNewLineMacro(string text)
        {
            string macroString = Host.Settings.BarcodeNewLineFlag;
            if (!string.IsNullOrEmpty(macroString))
            {
                StringBuilder sb = new StringBuilder(text);
                if (text.IndexOf(BarcodeCharacters.LF) >= 0)
                {
                    sb.Replace("\r", string.Empty);
                    sb.Replace("\n", macroString);
                }
                else if (text.IndexOf(BarcodeCharacters.CR) >= 0)
                {
                    sb.Replace("\r", macroString);
                }
                return sb.ToString();
            }
            return text;
        }


        /// <summary>
        /// Reverse mapping: each flag becomes "\n", so a CR that was converted comes back as LF.
        /// Null input is returned unchanged.
        /// </summary>
        static public string ConvertTextFromNewLineMacro(string macroText)
        {
            string macroString = Host.Settings.BarcodeNewLineFlag;
            if (!string.IsNullOrEmpty(macroString) && macroText != null)
            {
                return macroText.Replace(macroString, "\n");
            }
            return macroText;
        }

        /// <summary>
        /// In-place variant for a StringBuilder; a null builder or an empty flag does nothing.
        /// </summary>
        static public void ConvertTextFromNewLineMacro(StringBuilder sb)
        {
            string macroString = Host.Settings.BarcodeNewLineFlag;
            if (!string.IsNullOrEmpty(macroString) && sb != null)
            {
                sb.Replace(macroString, "\n");
            }
        }

        /// <summary>
        /// Turns \r, \n, \t, \b and \\ into their characters. An escaped backslash is consumed as a
        /// pair, so backslash, backslash, 'n' gives a backslash followed by a plain 'n'. Any other
        /// backslash is kept, and its next char is processed normally; a trailing lone backslash is
        /// also kept.
        /// </summary>
        static public string DecodeCommonEscapedChars(string data)
        {
            if (string.IsNullOrEmpty(data)) return data;
            else
            {
                StringBuilder sb = new StringBuilder();
                int l = 0;
                int count = data.Length;
                char ch = ' ';
                while (l < count)
                {
                    ch = data[l];
                    if (ch == '\\' && l + 1 < count)
                    {
                        l++;
                        char nextCh = data[l];
                        switch (nextCh)
                        {
                            case 'r':
                                {
                                    ch = BarcodeCharacters.CR;
                                    break;
                                }
                            case 'n':
                                {
                                    ch = BarcodeCharacters.LF;
                                    break;
                                }
                            case 't':
                                {
                                    ch = BarcodeCharacters.HT;
                                    break;
                                }
                            case 'b':
                                {
                                    ch = BarcodeCharacters.BS;
                                    break;
                                }
                            case '\\':
                                {
                                    ch = '\\';
                                    break;
                                }
                            default:
                                {
                                    // Steps back so the char after an unknown escape goes through
                                    // the loop again, and only the backslash is appended now.
                                    l--;
                                    break;
                                }
                        }
                    }
                    sb.Append(ch);
                    l++;
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Inverse of DecodeCommonEscapedChars for HT, CR, LF and BS. A literal backslash directly
        /// before one of those gets an extra backslash, so decoding does not merge them. For
        /// example, backslash then LF encodes to backslash, backslash, backslash, 'n', which
        /// decodes back to backslash then LF.
        /// </summary>
        static public string EncodeEscapeChars(string data)
        {
            if (string.IsNullOrEmpty(data)) return data;
            else
            {
                StringBuilder sb = new StringBuilder();
                int l = 0;
                int count = data.Length;
                while (l < count)
                {
                    char ch = data[l];
                    if (ch == BarcodeCharacters.HT) sb.Append("\\t");
                    else if (ch == BarcodeCharacters.CR) sb.Append("\\r");
                    else if (ch == BarcodeCharacters.LF) sb.Append("\\n");
                    else if (ch == BarcodeCharacters.BS) sb.Append("\\b");
                    else
                    {
                        sb.Append(ch);
                        if (ch == '\\' && l + 1 < count)
                        {
                            char nextCh = data[l + 1];
                            if (nextCh == BarcodeCharacters.HT || nextCh == BarcodeCharacters.CR || nextCh == BarcodeCharacters.LF || nextCh == BarcodeCharacters.BS) sb.Append("\\");
                        }
                    }
                    l++;
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Runs the common escape decoding first, then replaces "\#65;" (decimal) or "\#x41;"
        /// (lowercase x, hex) with the character, 'A' in both cases. Only values 1 to 254 are
        /// accepted. Out-of-range, unparseable or unterminated references leave the backslash as
        /// text, and the scan goes on from the next char.
        /// </summary>
        static public string DecodeEscapedData(string data)
        {
            if (string.IsNullOrEmpty(data)) return data;
            else
            {

                string s = DecodeCommonEscapedChars(data);
                int start;
                int end;
                int ch;
                StringBuilder sb = new StringBuilder();
                int l = 0;
                int count = s.Length;
                while (l < count)
                {
                    ch = -1;
                    if (s[l] == '\\' && l + 1 < count && s[l + 1] == '#')
                    {
                        start = end = l + 2;
                        while (end < count && s[end] != ';') end++;
                        if (end < count)
                        {
                            string tmpStr = s.Substring(start, end - start).Trim();
                            if (tmpStr.Length > 0)
                            {
                                ch = -1;
                                try
                                {
                                    if (tmpStr[0] == 'x') ch = Convert.ToInt32(tmpStr.Substring(1), 16);
                                    else ch = Convert.ToInt32(tmpStr);
                                    if (ch > 0 && ch < 255)
                                    {
                                        sb.Append((char)ch);
                                        // Resumes just past the ';' so the reference is consumed
                                        // as a whole.
                                        l = end + 1;
                                        continue;
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    sb.Append(s[l]);
                    l++;
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Auto and user data are limited to their configured length, padded with the placeholder
        /// and cut to fit. With UserDataLength 5, numeric-only and default "12", the result is
        /// "12000" with placeholders on and "12   " with them off. A non-numeric default of
        /// "ABCDEFG" gives "ABCDE". Database fields use raw Data with no limit. Other types resolve
        /// escapes, embedded elements and mask. All of them pass through the printhead preview.
        /// </summary>
        public override string GetDisplayData(ElementDisplayFormatEnum format)
        {
            StringBuilder result = new StringBuilder();
            int limitLen = 0; // no limit for static type elements

            char padding = PlaceHolderCharacter;
            switch (ElementType)
            {
                case ElementTypeEnum.AutoData:
                    {
                        limitLen = AutoDataLength;
                        result.Append(Data);
                        ConvertTextFromNewLineMacro(result);
                        break;
                    }
                case ElementTypeEnum.UserData:
                    {
                        limitLen = UserDataLength;
                        if (UserDataNumericOnly)
                        {
                            // A numeric-only default is used only if it is all digits; otherwise
                            // padding alone fills the field.
                            if (GeneralUtility.IsStringAllDigits(UserDataDefault, -1))
                            {
                                result.Append(UserDataDefault);
                            }
                            if (padding != '\0') padding = '0';
                            else padding = ' ';
                        }
                        else
                        {
                            result.Append(UserDataDefault);
                            if (result.Length == 0) result.Append(UserDataPrompt);
                            ConvertTextFromNewLineMacro(result);
                        }
                        break;
                    }
                case ElementTypeEnum.DatabaseField:
                    {
                        if (!string.IsNullOrEmpty(Data)) result.Append(Data);
                        break;
                    }
                default:
                    {
                        limitLen = 0;
                        padding = '\0';

                        string realData = GetDisplayData(Data, format);
                        result.Append(realData);
                        break;
                    }
            }
            if (padding != '\0' && result.Length < limitLen)
            {
                result.Append(padding, limitLen - result.Length);
            }

            if (limitLen > 0 && result.Length > limitLen)
            {
                result.Remove(limitLen, result.Length - limitLen);
            }
            return PrintheadData.GetElementPreviewData(this, result.ToString(), false);
        }

        /// <summary>
        /// Uses the element's own MaskFormat.
        /// </summary>
        public string GetDisplayData(string rawData, ElementDisplayFormatEnum format)
        {
            return GetDisplayData(rawData, format, MaskFormat);
        }

        /// <summary>
        /// Removes this element's own embedded id first, so it cannot resolve to itself. It then
        /// replaces each remaining embedded id with that element's display data in the same format
        /// and applies the given mask.
        /// </summary>
        public virtual string GetDisplayData(string rawData, ElementDisplayFormatEnum format, string maskFormat)
        {
            StringBuilder sb = new StringBuilder();
            string decodedData = DecodeEscapedData(rawData);
            string data = GeneralUtility.ReplaceStringIgnoreCase(decodedData, GetEmbeddedElementIdString(), string.Empty);
            sb.Append(data);
            List<string> l = ElementModel.GetEmbeddedElementList(data);
            string itemData;
            foreach (string str in l)
            {
                itemData = _printheadData.GetElementDisplayData(str, format);
                ReplaceEmbeddedElementId(sb, str, itemData);
            }
            return ApplyMaskFormat(sb.ToString(), maskFormat);
        }

        /// <summary>
        /// Builds a comma-separated list of embedded text elements that have their own mask format
        /// and returns a resource message naming them, or an empty string if none do.
        /// </summary>
        public string VaidateMaskFormat_MaskFormatElementEmbededError(string rawData)
        {
            StringBuilder sb = new StringBuilder();
            List<ElementModel> l = PrintheadData.GetEmbeddedElementList(rawData, null);
            TextElementModel te;
            foreach (ElementModel el in l)
            {
                te = el as TextElementModel;
                if (te != null && !string.IsNullOrEmpty(te.MaskFormat))
                {
                    if (sb.Length > 0) sb.Append(", ");
                    sb.Append(ElementModel.GetEmbeddedElementIdString(te, te.Index));
                }
            }
            if (sb.Length > 0)
            {
                return ThisUtils.GetResourceString("MODEL_ELEMMASK_CANTEMBEDMASK", sb.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Skipped, and true, under the same conditions where ApplyMaskFormat leaves data
        /// unchanged. Positions in warnings are 1-based with an excerpt of up to 10 chars. An
        /// unclosed brace ends the scan. Returns true only when the caller's list is empty, so
        /// warnings already in it also make the result false.
        /// </summary>
        public bool ValidateMaskFormat(string displayData, string mask, System.Collections.Generic.IList<string> warnings)
        {
            List<int> errorIndice = new List<int>();
            List<string> warningList = new List<string>();

            ElementTypeEnum elementType = ElementType;

            if (string.IsNullOrEmpty(mask) || elementType == ElementTypeEnum.AutoData || elementType == ElementTypeEnum.UserData || elementType == ElementTypeEnum.DatabaseField || !PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.ElementMaskFormat))
            {
                return true;
            }

            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i] == '{')
                {
                    int end;
                    end = mask.IndexOf('}', i + 1);
                    if (end < 0)
                    {
                        int len = 10;
                        if (i + len > mask.Length) len = mask.Length - i;
                        string item = ThisUtils.GetResourceString("MODEL_ELEMMASK_OPENBRACE", i + 1, mask.Substring(i, len));
                        warnings.Add(item);
                        end = mask.Length;
                    }
                    else
                    {
                        string elem = mask.Substring(i + 1, end - i - 1).Trim();
                        if (string.IsNullOrEmpty(elem))
                        {
                            int len = 10;
                            if (i + 10 > mask.Length) len = mask.Length - i;
                            string item = ThisUtils.GetResourceString("MODEL_ELEMMASK_EMPTYBRACES", i + 1, mask.Substring(i, len));
                            warnings.Add(item);
                        }
                        else
                        {
                            ValidateMaskFormat_IsValid(displayData, mask, i, end + 1, elem, warnings);
                        }
                    }
                    // Continues after the closing brace, since the loop's i++ then steps past it.
                    i = end;
                }
            }
            return warnings.Count == 0;
        }

        /// <summary>
        /// Content is upper-cased before checks. A number must lie between 1 and the data length.
        /// Otherwise only the exact texts A, H, N or "{" pass, so lowercase a and h pass too.
        /// Failure adds one warning and returns false.
        /// </summary>
        protected bool ValidateMaskFormat_IsValid(string data, string mask, int start, int end, string macroData, System.Collections.Generic.IList<string> warnings)
        {
            bool result = false;

            string upper = macroData.ToUpperInvariant();
            string warning = null;
            int index = -1;
            if (GeneralUtility.TryParseStringToInt32(upper, out index))
            {
                if (index <= 0)
                {
                    warning = ThisUtils.GetResourceString("MODEL_ELEMMASK_INDEXTOOSMALL", start + 1, mask.Substring(start, end - start));
                }
                else if (index > data.Length)
                {
                    warning = ThisUtils.GetResourceString("MODEL_ELEMMASK_INDEXTOOLARGE", start + 1, mask.Substring(start, end - start), data.Length);
                }
            }
            else if (upper != "A" && upper != "H" && upper != "N" && upper != "{")
            {
                warning = ThisUtils.GetResourceString("MODEL_ELEMMASK_INVALIDDATA", start + 1, mask.Substring(start, end - start));
            }
            if (string.IsNullOrEmpty(warning))
            {
                result = true;
            }
            else
            {
                warnings.Add(warning);
            }
            return result;
        }

        /// <summary>
        /// Mask text is copied literally, except for {key} or {key:len}. len defaults to 1, and 0
        /// or unparseable means 1. N, H or h and A or a give up to 8 random digits, hex digits or
        /// letters. An integer key copies len chars from that 1-based position, or the rest when
        /// len is negative or too long. With data "ABCDEF", mask "X{2:3}-{6}" gives "XBCD-F".
        /// Unknown keys emit their text without braces.
        /// </summary>
        public string ApplyMaskFormat(string data, string mask)
        {
            ElementTypeEnum ty = ElementType;
            if (string.IsNullOrEmpty(mask)
                || ty == ElementTypeEnum.AutoData
                || ty == ElementTypeEnum.UserData
                || ty == ElementTypeEnum.DatabaseField
                || !PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.ElementMaskFormat))
            {
                return data;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i] == '{')
                {
                    int end;
                    end = mask.IndexOf('}', i + 1);
                    if (end < 0)
                    {
                        // An unclosed brace copies the rest of the mask literally and ends the
                        // loop.
                        sb.Append(mask.Substring(i));
                        end = mask.Length;
                    }
                    else
                    {
                        string elem = mask.Substring(i + 1, end - i - 1).Trim();
                        if (!string.IsNullOrEmpty(elem))
                        {
                            int s;
                            int len;
                            string key;
                            int index = elem.IndexOf(':');
                            if (index >= 0)
                            {
                                key = elem.Substring(0, index).Trim();
                                if (!GeneralUtility.TryParseStringToInt32(elem.Substring(index + 1).Trim(), out len)) len = 1;
                                if (len == 0) len = 1;
                            }
                            else
                            {
                                key = elem;
                                len = 1;
                            }
                            if (key.Equals("N", StringComparison.OrdinalIgnoreCase))
                            {
                                if (len < 0) len = 1;
                                if (len > 8) len = 8;
                                // Two random numbers, each formatted to at least six digits, are
                                // joined, and the last len chars are taken. The joined string
                                // holds at least 12 chars, so up to 8 can always be cut from it.
                                string random = ThisUtils.GetRandomNumber(0, 0xffffff).ToString("D6") + ThisUtils.GetRandomNumber(0, 0xffffff).ToString("D6");
                                sb.Append(random.Substring(random.Length - len));
                            }
                            else if (key == "H")
                            {
                                if (len < 0) len = 1;
                                if (len > 8) len = 8;
                                string random = ThisUtils.GetRandomNumber(0, 0xffffff).ToString("X5") + ThisUtils.GetRandomNumber(0, 0xffffff).ToString("X5");
                                sb.Append(random.Substring(random.Length - len));
                            }
                            else if (key == "h")
                            {
                                if (len < 0) len = 1;
                                if (len > 8) len = 8;
                                string random = ThisUtils.GetRandomNumber(0, 0xffffff).ToString("x5") + ThisUtils.GetRandomNumber(0, 0xffffff).ToString("x5");
                                sb.Append(random.Substring(random.Length - len));
                            }
                            else if (key == "A")
                            {
                                if (len < 0) len = 1;
                                if (len > 8) len = 8;
                                for (s = 0; s < len; s++)
                                {
                                    sb.Append((char)ThisUtils.GetRandomNumber('A', 'Z'));
                                }
                            }
                            else if (key == "a")
                            {
                                if (len < 0) len = 1;
                                if (len > 8) len = 8;
                                for (s = 0; s < len; s++)
                                {
                                    sb.Append((char)ThisUtils.GetRandomNumber('a', 'z'));
                                }
                            }
                            else if (GeneralUtility.TryParseStringToInt32(key, out index))
                            {
                                // An index outside the data adds nothing for that macro.
                                if (index > 0 && index <= data.Length)
                                {
                                    if (len < 0 || len > data.Length - index + 1) len = data.Length - index + 1;
                                    for (s = 0; s < len; s++) sb.Append(data[index + s - 1]);
                                }
                            }
                            else
                            {
                                sb.Append(elem);
                            }
                        }
                    }
                    i = end;
                }
                else
                {
                    sb.Append(mask[i]);
                }
            }
            return sb.ToString();
        }

        #endregion

        #region Protected

        /// <summary>
        /// The printhead's matched font replaces the current one. If it differs, a warning names
        /// both fonts, and the old index is stored in oldValues when given. The printer's cached
        /// instance is then adopted and the index updated silently. A WidthX of 0.5 on non-static
        /// text is reset to 1 with a warning when the printer lacks that feature. result becomes
        /// true whenever this method changes the element.
        /// </summary>
        public override bool ValidateElement(PropertyList oldValues, List<string> warnings, List<string> errors)
        {
            bool result = base.ValidateElement(oldValues, warnings, errors);
            if (_printheadData != null)
            {
                string warning = string.Empty;

                if (FontData != null)
                {
                    FontData newFont = _printheadData.GetMatchedFont(FontData, this);
                    if (newFont != _fontData)
                    {
                        warning = ThisUtils.GetResourceString("TEXTELEMENT_WARNING_FONTCHANGE", _fontData.FaceName, _fontData.Height, newFont.FaceName, newFont.Height);
                        warnings.Add(warning);
                        if (oldValues != null)
                        {
                            oldValues.SetProperty(PROP_TEXT_FONTINDEX, _fontData.FontIndex);
                        }
                        result = true;
                    }
                    FontData cachedFontData = _printheadData.PrinterData.GetFontOrAdd(newFont);
                    if (_fontData != cachedFontData)
                    {
                        _fontData = cachedFontData;
                        UpdateFontIndex();
                        result = true;
                    }
                }

                if (WidthX == 0.5
                    && (!IsStaticElement(true)) && !_printheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.HalfWidthNonStaticTextElement))
                {
                    warning = ThisUtils.GetResourceString("TEXTELEMENT_WARNING_WIDTHXPOINTFIVE");
                    warnings.Add(warning);
                    SetPropertySilent(PROP_TEXT_WIDTHX, 1);
                    result = true;
                }
            }
            return result;
        }

        protected override void ValidateElementProperties(PropertyList properties)
        {
            base.ValidateElementProperties(properties);
            // The set holds all the element's values; only a font index being set is checked (a
            // new element has index 0 until it gets its font, and other values may come first).
            if (properties.GetProperty(PROP_TEXT_FONTINDEX) != _properties.GetProperty(PROP_TEXT_FONTINDEX))
            {
                // Only indexes from 1 to the size of the printer's font list pass; a missing or
                // non-numeric value reads as -1 and fails.
                int fontIndex = properties.GetIntProperty(PROP_TEXT_FONTINDEX, -1);
                if (fontIndex <= 0 || fontIndex > _printheadData.PrinterData.FontList.Count) throw new Exception("Invalid Font setting.");
            }
        }

        /// <summary>
        /// Looks up the font by its FontIndex and falls back to list position fontIndex - 1 only
        /// when _fontData is still null, so index 3 with no match uses FontList[2]. A non-positive
        /// index, or no printhead, leaves _fontData as it was.
        /// </summary>
        protected override void UpdateInternalData(PropertyList properties, PropertyList oldProperties)
        {
            int fontIndex = properties.GetIntProperty(PROP_TEXT_FONTINDEX, -1);
            if (fontIndex > 0 && _printheadData != null)
            {
                foreach (FontData fd in _printheadData.PrinterData.FontList)
                {
                    if (fontIndex == fd.FontIndex)
                    {
                        _fontData = fd;
                        break;
                    }
                }
                if (_fontData == null && fontIndex <= _printheadData.PrinterData.FontList.Count)
                {
                    _fontData = _printheadData.PrinterData.FontList[fontIndex - 1];
                }
            }
        }

        /// <summary>
        /// An unparseable type counts as Static. For every type except auto, user and database
        /// field, the type is derived from the data: no embedded items gives Static, any gives
        /// Variable, and the result is written back into properties.
        /// </summary>
        public override void UpdateElementType(PropertyList properties)
        {
            ElementTypeEnum e = ElementTypeEnum.Static;
            if (!Enum.TryParse<ElementTypeEnum>(properties.GetProperty(PROP_TYPE), out e))
            {
                e = ElementTypeEnum.Static;
            }
            if (e != ElementTypeEnum.AutoData && e != ElementTypeEnum.UserData && e != ElementTypeEnum.DatabaseField)
            {
                int count = 0;
                string data = properties.GetProperty(PROP_DATA);
                if (_printheadData != null) count = _printheadData.GetEmbeddedItemCount(data, true);
                else count = ElementModel.GetEmbeddedElementList(data).Count;
                if (count == 0)
                {
                    e = ElementTypeEnum.Static;
                }
                else
                {
                    e = ElementTypeEnum.Variable;
                }
                properties.SetProperty(PROP_TYPE, e);
            }
        }

        /// <summary>
        /// Values come from this element, not from the incoming set. Zero spacings are dropped,
        /// WidthX is rounded to 3 decimals (1.23456 becomes 1.235), the font index is taken from
        /// _fontData, an empty mask is dropped, and the graphic file name is always removed.
        /// </summary>
        protected override void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
        {
            base.NormalizeElementProperties(ref properties, includeRuntimeProperties);
            // data normalization
            if (CharacterSpace == 0) properties.RemoveProperty(PROP_TEXT_CHARSPACE);
            if (LineSpace == 0) properties.RemoveProperty(PROP_TEXT_LINESPACE);
            double widthX = (double)Math.Round(WidthX, 3);
            properties.SetProperty(PROP_TEXT_WIDTHX, widthX);
            if (_fontData != null)
            {
                properties.SetProperty(PROP_TEXT_FONTINDEX, _fontData.FontIndex);
            }
            if (string.IsNullOrEmpty(MaskFormat))
            {
                properties.RemoveProperty(PROP_TEXT_MASKFORMAT);
            }
            properties.RemoveProperty(PROP_GRAPHIC_FILENAME);
        }
        /// <summary>
        /// Starts from Data with every embedded id removed, then merges in the characters of each
        /// embedded text element without adding duplicates. Non-text embedded elements add nothing.
        /// A null from any nested element makes the whole result null.
        /// </summary>
        protected virtual string GetIncludedChars()
        {
            StringBuilder sb = new StringBuilder();
            if (_collectingIncludedChars) return string.Empty;
            string data = Data;
            sb.Append(data);
            List<string> l = ElementModel.GetEmbeddedElementList(data);
            string str;
            foreach (string s in l)
            {
                str = s;
                ReplaceEmbeddedElementId(sb, str, string.Empty);
            }
            foreach (string s in l)
            {
                str = s;
                TextElementModel el = _printheadData.GetElementByEmbeddedIdString(str) as TextElementModel;
                if (el != null)
                {
                    string chars;
                    _collectingIncludedChars = true;
                    try { chars = el.GetIncludedChars(); }
                    finally { _collectingIncludedChars = false; }
                    if (chars == null)
                    {
                        return null;
                    }
                    else
                    {
                        MergeCharToStringBuilder(sb, chars);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Line count is one more than the number of LF characters in the real display data, so
        /// empty text counts as 1 line.
        /// </summary>
        protected int GetTextLines()
        {
            string text = GetDisplayData(ElementDisplayFormatEnum.RealData);
            int result = 1;
            if (text.Length > 0)
            {
                for (int i = text.Length - 1; i >= 0; i--)
                {
                    if (text[i] == BarcodeCharacters.LF) result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Appends each char of data that the builder does not already hold. The builder is
        /// searched again for every char, so the cost grows with both lengths.
        /// </summary>
        protected void MergeCharToStringBuilder(StringBuilder sb, string data)
        {
            char ch;
            foreach (char ch2 in data)
            {
                ch = ch2;
                if (sb.ToString().IndexOf(ch) < 0) sb.Append(ch);
            }
        }
        #endregion

    }
}

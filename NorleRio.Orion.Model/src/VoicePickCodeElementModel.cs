/*
 * Models a printed element that turns a GTIN, a lot number and an optional YYMMDD date into a
 * four-digit check code. It draws the code as two small digits followed by two large digits. The
 * three inputs are stored as properties; GenerateVoicePickCode resolves them through the printhead
 * data, validates them and reduces a CRC-16 of their concatenation to four decimal digits, falling
 * back to "????". GenerateOriginalBitmap sizes the layout with GetPreCalculatedSize, places both
 * digit pairs and keeps the validation flags that ForeColor and the rendering info report.
 * UpdateInternalData and ValidateElement choose the small font, and NormalizeElementProperties
 * writes the small font index, the concatenated data and the last computed digit positions back
 * into the property list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// The combined data is the GTIN, lot number and date in that order; the first two code digits
    /// use the small font and the last two use the main font.
    /// </summary>
    public class VoicePickCodeElementModel : TextElementModel
	{
		#region Constants
		public static string IdPrefix = "VoicePickCode";

		/// <summary>
		/// Digit positions and small font index; NormalizeElementProperties writes them and Reset
		/// removes them.
		/// </summary>
		public static String PROP_VPCODE_BIGTEXTX = "VPCode Big Text X";
		public static String PROP_VPCODE_BIGTEXTY = "VPCode Big Text Y";
		public static String PROP_VPCODE_SMALLTEXTX = "VPCode Small Text X";
		public static String PROP_VPCODE_SMALLTEXTY = "VPCode Small Text Y";
		public static String PROP_VPCODE_SMALLFONTINDEX = "VPCode Small Font";

		/// <summary>
		/// Stored input fields; each setter also rewrites PROP_DATA as their concatenation.
		/// </summary>
		public static String PROP_VPCODE_GTIN = "VPCode GTIN";
		public static String PROP_VPCODE_LOTNO = "VPCode LotNo";
		public static String PROP_VPCODE_DATE = "VPCode Date";
		/// <summary>
		/// Bottom is the default and is not kept in normalized properties.
		/// </summary>
		public static String PROP_VPCODE_SMALLALIGNMENT = "VPCode Small Alignment";
		public static String PROP_VPCODE_NOTPRINTIFINVALID = "Do Not Print If Invalid";

		/// <summary>
		/// Appended by GetValidPropertyNameList so the base class accepts these names.
		/// </summary>
		protected static String[] VPCodePropertyList = 
		{
			PROP_VPCODE_SMALLFONTINDEX,
			PROP_VPCODE_BIGTEXTX,
			PROP_VPCODE_BIGTEXTY,
			PROP_VPCODE_SMALLTEXTX,
			PROP_VPCODE_SMALLTEXTY,
			PROP_VPCODE_GTIN,
			PROP_VPCODE_LOTNO,
			PROP_VPCODE_DATE,
			PROP_VPCODE_SMALLALIGNMENT,
			PROP_VPCODE_NOTPRINTIFINVALID,
		};

        #endregion

        #region VPCode Related

        /// <summary>
        /// Bit flags, so several problems can be reported at once; a bad GTIN and a bad date give 1
        /// | 4 = 5, and the rendering info then lists both fields.
        /// </summary>
        [Flags]
        enum VPCodeErrorEnum : short
        {
            NoError = 0,
            InvalidGTIN = 1,
            InvalidLotNo = 2,
            InvalidDate = 4,
            TooLong = 8,
            IsEmpty = 16
        }

        /// <summary>
        /// Table-driven reflected CRC-16 with polynomial 0xA001, starting value 0 and no final XOR.
        /// </summary>
        public static class Crc16
        {
            const ushort polynomial = 0xA001;
            static readonly ushort[] table = new ushort[256];

            /// <summary>
            /// Encoding.ASCII turns any character outside ASCII into '?' before hashing, so all
            /// such characters hash alike.
            /// </summary>
            public static ushort ComputeChecksum(string data)
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(data);
                return ComputeChecksum(bytes);
            }

            /// <summary>
            /// Each step uses the low byte of the running CRC XOR the input byte to pick a table
            /// entry, which is XORed into the CRC shifted right by 8. Empty input returns 0.
            /// </summary>
            public static ushort ComputeChecksum(byte[] bytes)
            {
                ushort crc = 0;
                for (int i = 0; i < bytes.Length; ++i)
                {
                    byte index = (byte)(crc ^ bytes[i]);
                    crc = (ushort)((crc >> 8) ^ table[index]);
                }
                return crc;
            }

            /// <summary>
            /// Runs before first use and fills all 256 entries: entry i is the bitwise CRC of the
            /// single byte i from a zero register, shifting eight times and XORing the polynomial
            /// whenever the low bits differ.
            /// </summary>
            static Crc16()
            {
                ushort value;
                ushort temp;
                for (ushort i = 0; i < table.Length; ++i)
                {
                    value = 0;
                    temp = i;
                    for (byte j = 0; j < 8; ++j)
                    {
                        if (((value ^ temp) & 0x0001) != 0)
                        {
                            value = (ushort)((value >> 1) ^ polynomial);
                        }
                        else
                        {
                            value >>= 1;
                        }
                        temp >>= 1;
                    }
                    table[i] = value;
                }
            }
        }

        /// <summary>
        /// Passes when every character is '0'..'9' and, unless length is -1, the string has exactly
        /// that length; with -1 an empty string passes.
        /// </summary>
        public static bool IsCodeAllDigits(string code, int length = -1)
        {
            if (length == -1 || length == code.Length)
            {
                for (int i = 0; i < code.Length; ++i)
                {
                    if (code[i] < '0' || code[i] > '9')
                        return false;
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same length rule; accepts ASCII digits and letters of either case, since the upper-cased
        /// copy is tested against 'A'..'Z'.
        /// </summary>
        public static bool IsCodeAlphaNumeric(string code, int length = -1)
        {
            if (length == -1 || length == code.Length)
            {
                string tmpcode = code.ToUpperInvariant();
                for (int i = 0; i < tmpcode.Length; i++)
                {
                    if ((tmpcode[i] < '0' || tmpcode[i] > '9') &&
                        (tmpcode[i] < 'A' || tmpcode[i] > 'Z'))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Weights the digits from the left 3,1,3,1,... and returns the digit that lifts the sum to
        /// a multiple of 10. For "1234567890123": 3×(1+3+5+7+9+1+3) = 87, plus 2+4+6+8+0+2 = 22,
        /// gives 109, so the result is '1'. Characters are assumed to be digits.
        /// </summary>
        public static char CalculateSscc128CheckDigit(string data)
        {
            long sum = 0;
            for (int i = 0; i < data.Length; ++i)
            {
                // if index is even
                if ((i & 1) == 0)
                    sum += (data[i] - '0') * 3;
                else
                    sum += data[i] - '0';
            }
            // The outer % 10 turns 10 into 0 when the sum already ends in 0.
            byte val = (byte)((10 - (sum % 10)) % 10);
            return (char)('0' + val);
        }

        /// <summary>
        /// A GTIN must be exactly 14 digits, and its last digit must equal the check digit of the
        /// first 13; "12345678901231" passes.
        /// </summary>
        public static bool ValidateGTIN(string gtin)
        {
            if (!IsCodeAllDigits(gtin, 14))
                return false;

            return gtin[13] == CalculateSscc128CheckDigit(gtin.Substring(0, 13));
        }

        /// <summary>
        /// A lot number has 1 to 20 letters or digits; empty, longer, or containing spaces or
        /// punctuation fails.
        /// </summary>
        public static bool ValidateLotNo(string lotNo)
        {
            if (lotNo.Length > 0 && lotNo.Length <= 20)
                return IsCodeAlphaNumeric(lotNo);
            return false;
        }

        /// <summary>
        /// The date is optional, so null or empty is valid; otherwise it is YYMMDD with the year
        /// read as 2000 to 2099.
        /// </summary>
        public static bool ValidateDate(string date)
        {
            if (string.IsNullOrEmpty(date))
                return true;
            if (!IsCodeAllDigits(date, 6))
                return false;

            int y = Int32.Parse(date.Substring(0, 2));
            int m = Int32.Parse(date.Substring(2, 2));
            int d = Int32.Parse(date.Substring(4, 2));
            if (m < 1 || m > 12)
                return false;

            // The day is checked by letting the DateTime constructor throw. "230230" (30 February)
            // and any day 00 are rejected, while "240229" is accepted as a leap day.
            try
            {
                DateTime tmpDate = new DateTime(2000 + y, m, d);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        // return an empty string if validation of the input failed
        static string CalculateVoicePickCode(string gtin, string lotNo, string date, ref VPCodeErrorEnum error)
        {
            // Flags are ORed into the caller's error, so a caller must pass NoError to get a code;
            // an empty string means at least one flag is set.
            string result = string.Empty;
            // Concatenating first sets IsEmpty only when all three inputs are empty; the per-field
            // checks are then skipped.
            if (string.IsNullOrEmpty(gtin + lotNo + date))
            {
                error |= VPCodeErrorEnum.IsEmpty;
            }
            else
            {
                if (!ValidateGTIN(gtin))
                    error |= VPCodeErrorEnum.InvalidGTIN;
                if (!ValidateLotNo(lotNo))
                    error |= VPCodeErrorEnum.InvalidLotNo;
                if (!ValidateDate(date))
                    error |= VPCodeErrorEnum.InvalidDate;
            }

            if (error == VPCodeErrorEnum.NoError)
            {
                ushort crc = Crc16.ComputeChecksum(gtin + lotNo + date);
                // Keeps the low four decimal digits of the CRC with leading zeros: a CRC of 42
                // gives "0042", and 65535 gives "5535".
                result = (crc % 10000).ToString("0000");
            }
            return result;
        }

        /// <summary>
        /// Splits one combined string. The first 14 characters are the GTIN; up to 34 characters
        /// the rest is the lot number with no date. From 35 to 40 characters the last six are the
        /// date and the lot number lies between, so 40 characters split as 14 + 20 + 6.
        /// </summary>
        static string CalculateVoicePickCode(string data, out VPCodeErrorEnum error)
        {
            error = VPCodeErrorEnum.NoError;
            string result = string.Empty;
            if (!string.IsNullOrEmpty(data))
            {
                // Under 14 characters there is no full GTIN, and under 15 there is no room for a
                // lot number of at least one character; over 40 exceeds 14 + 20 + 6.
                if (data.Length < 14)
                    error |= VPCodeErrorEnum.InvalidGTIN;
                if (data.Length < 15)
                    error |= VPCodeErrorEnum.InvalidLotNo;
                if (data.Length > 40)
                    error |= VPCodeErrorEnum.TooLong;

                if (error == VPCodeErrorEnum.NoError)
                {
                    string gtin = data.Substring(0, 14);
                    string codeData;
                    string dateData;
                    if (data.Length <= 34)
                    {
                        codeData = data.Substring(14);
                        dateData = string.Empty;
                    }
                    else
                    {
                        dateData = data.Substring(data.Length - 6);
                        codeData = data.Substring(14, data.Length - 20);
                    }
                    // The parts are validated and hashed by the other overload, which adds its own
                    // flags to error.
                    return CalculateVoicePickCode(gtin, codeData, dateData, ref error);
                }
            }
            else
            {
                error = VPCodeErrorEnum.IsEmpty;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Font for the first two digits; null until UpdateInternalData or ValidateElement assigns
        /// one.
        /// </summary>
        private FontData _smallFontData = null;
        /// <summary>
        /// Set by the last GenerateOriginalBitmap and written out by NormalizeElementProperties;
        /// Point.Empty until a bitmap has been made.
        /// </summary>
        private Point _smallTextLocation = Point.Empty;
        private Point _bigTextLocation = Point.Empty;
        /// <summary>
        /// Flags from the last bitmap generation, read by ForeColor.
        /// </summary>
        private VPCodeErrorEnum _voicePickCodeValidationError = VPCodeErrorEnum.NoError;

        #region Constructors-----------------------------------
        protected VoicePickCodeElementModel() : base() {}
        public VoicePickCodeElementModel(MessageModel.PrintheadData printheadData)
            : base(printheadData) {}
        #endregion

        #region Overrides--------------------------------------
        public override string ElementIdPrefix { get { return IdPrefix; } }

        /// <summary>
        /// Depends on the last render: valid data uses the default color, and invalid data uses the
        /// hidden color when VPNotPrintIfInvalid is set, otherwise dark red.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                if (_voicePickCodeValidationError == VPCodeErrorEnum.NoError)
                    return PaintTheme.DefaultElementColor;
                else if (VPNotPrintIfInvalid)
                    return PaintTheme.HiddenElementColor;
                else
                    return Color.DarkRed;
            }
        }

        public String VPCodeGTIN
        {
            get
            {
                // Returns the stored value, not the one GenerateVoicePickCode resolves through the
                // printhead data.
                return _properties.GetProperty(PROP_VPCODE_GTIN, String.Empty);
            }
            set
            {
                // The new GTIN and the rebuilt data go in one SetProperties call; lot number and
                // date come from their current stored values.
                PropertyList pl = new PropertyList();
                pl.SetProperty(PROP_VPCODE_GTIN, value);
                pl.SetProperty(PROP_DATA, value + VPCodeLotNo + VPCodeDate);
                SetProperties(pl);
            }
        }

        public String VPCodeLotNo
        {
            get
            {
                return _properties.GetProperty(PROP_VPCODE_LOTNO, String.Empty);
            }
            set
            {
                // Same pattern: the new lot number sits between the stored GTIN and date in
                // PROP_DATA.
                PropertyList pl = new PropertyList();
                pl.SetProperty(PROP_VPCODE_LOTNO, value);
                pl.SetProperty(PROP_DATA, VPCodeGTIN + value + VPCodeDate);
                SetProperties(pl);
            }
        }

        public String VPCodeDate
        {
            get
            {
                return _properties.GetProperty(PROP_VPCODE_DATE, String.Empty);
            }
            set
            {
                // Same pattern, with the new date appended after the stored GTIN and lot number.
                PropertyList pl = new PropertyList();
                pl.SetProperty(PROP_VPCODE_DATE, value);
                pl.SetProperty(PROP_DATA, VPCodeGTIN + VPCodeLotNo + value);
                SetProperties(pl);
            }
        }

        public VerticalAlignmentEnum VPCodeSmallAlignemnt
        {
            get
            {
                // Falls back to Bottom when nothing is stored or the text does not parse. The
                // reassignment is needed because TryParse sets its out value to the enum default
                // on failure.
                VerticalAlignmentEnum defaultValue = VerticalAlignmentEnum.Bottom;
                string enumName = _properties.GetProperty(PROP_VPCODE_SMALLALIGNMENT, defaultValue.ToString());
                if (!Enum.TryParse<VerticalAlignmentEnum>(enumName, out defaultValue))
                {
                    defaultValue = VerticalAlignmentEnum.Bottom;
                }
                return defaultValue;
            }
            set
            {
                SetProperty(PROP_VPCODE_SMALLALIGNMENT, value.ToString());
            }
        }

        public bool VPNotPrintIfInvalid
        {
            get
            {
                // Defaults to false, so invalid codes are shown in dark red rather than hidden.
                return _properties.GetBoolProperty(PROP_VPCODE_NOTPRINTIFINVALID, false);
            }
            set
            {
                SetProperty(PROP_VPCODE_NOTPRINTIFINVALID, value);
            }
        }

        protected override void GetValidPropertyNameList(List<string> nameList)
        {
            base.GetValidPropertyNameList(nameList);
            nameList.AddRange(VPCodePropertyList);
        }

        /// <summary>
        /// Builds PROP_DATA from the arguments rather than from stored values that have not been
        /// updated yet, and applies everything in one SetProperties call.
        /// </summary>
        public void SetVPCodeData(string gtinData, string lotNoData, string dateData, VerticalAlignmentEnum smallAlignment, bool notPrintIfInvalid)
        {
            PropertyList pl = new PropertyList();
            pl.SetProperty(PROP_VPCODE_GTIN, gtinData);
            pl.SetProperty(PROP_VPCODE_LOTNO, lotNoData);
            pl.SetProperty(PROP_VPCODE_DATE, dateData);
            pl.SetProperty(PROP_VPCODE_SMALLALIGNMENT, smallAlignment.ToString());
            pl.SetProperty(PROP_DATA, gtinData + lotNoData + dateData);
            pl.SetProperty(PROP_VPCODE_NOTPRINTIFINVALID, notPrintIfInvalid);
            SetProperties(pl);
        }

        /// <summary>
        /// Concatenates the stored, unresolved values, matching what the setters put in PROP_DATA.
        /// </summary>
        private string GenerateVoicePickCodeData()
        {
            return VPCodeGTIN + VPCodeLotNo + VPCodeDate;
        }

        public FontData SmallFontData
        {
            get { return _smallFontData; }
        }

        /// <summary>
        /// A single-line, never-empty element that may be embedded but may not span printheads.
        /// </summary>
        public override bool SupportMultiLine { get { return false; } }
        public override bool IsEmpty { get { return false; } }
        public override bool AllowEmbed { get { return true; } }
        public override bool AllowPrintheadSpan { get { return false; } }
        public override double AllowedMaxElementHeightInJetsX { get { return 1; } }
        /// <summary>
        /// Restores the variable type and drops layout, small font, alignment and flag properties;
        /// GTIN, lot number and date stay.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();

            _properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
            _properties.RemoveProperty(PROP_VPCODE_BIGTEXTX);
            _properties.RemoveProperty(PROP_VPCODE_BIGTEXTY);
            _properties.RemoveProperty(PROP_VPCODE_SMALLTEXTX);
            _properties.RemoveProperty(PROP_VPCODE_SMALLTEXTY);
            _properties.RemoveProperty(PROP_VPCODE_SMALLFONTINDEX);
            _properties.RemoveProperty(PROP_VPCODE_SMALLALIGNMENT);
            _properties.RemoveProperty(PROP_VPCODE_NOTPRINTIFINVALID);

            _smallFontData = null;
        }

        /// <summary>
        /// Copy brings over the properties; the small font is assigned separately, so the duplicate
        /// refers to the same FontData object.
        /// </summary>
        public override ElementModel DuplicateObject()
        {
            VoicePickCodeElementModel dup = new VoicePickCodeElementModel(_printheadData);
            dup.Copy(this);
            dup._smallFontData = _smallFontData;
            return dup;
        }

        protected override Size GetPreCalculatedSize(ElementDisplayFormatEnum format)
        {
            // Width is big pair + small pair + 15, and height is that of the main font. Each pair
            // width starts at a fifth of the ten-digit string, then grows to the widest of the
            // current pairs and the pairs "01" to "89".
            string displayData = this.GetDisplayData(format);
            Size bigSize = TextBitmapGenerator.CalculateMultiLineTextSize("0123456789", FontData, WidthX, CharacterSpace, 0);
            Size smallSize = TextBitmapGenerator.CalculateMultiLineTextSize("0123456789", this.SmallFontData, WidthX, CharacterSpace, 0);

            // set initial sizes based on widthest digit
            bigSize.Width = bigSize.Width / 5;
            smallSize.Width = smallSize.Width / 5;

            // GetDisplayData always returns four characters (four digits or "????"), so both
            // Substring calls are in range; for "4660" the big pair is "60" and the small pair is
            // "46".
            string[] testData = new string[] { displayData.Substring(2, 2), displayData.Substring(0, 2), 
                                           "01", "23", "45", "67", "89" };
            foreach (string text in testData)
            {
                Size sizeOfBig = TextBitmapGenerator.CalculateMultiLineTextSize(text, FontData, WidthX, CharacterSpace, 0);
                if (bigSize.Width < sizeOfBig.Width)
                    bigSize.Width = sizeOfBig.Width;

                Size sizeOfSmall = TextBitmapGenerator.CalculateMultiLineTextSize(text, this.SmallFontData, WidthX, CharacterSpace, 0);
                if (smallSize.Width < sizeOfSmall.Width)
                    smallSize.Width = sizeOfSmall.Width;
            }
            return new Size(bigSize.Width + smallSize.Width + 15, bigSize.Height);
        }

        protected override Bitmap GenerateOriginalBitmap(ElementDisplayFormatEnum format)
        {
            // Cleared first; without a printhead no code is generated, and the element counts as
            // valid.
            _voicePickCodeValidationError = VPCodeErrorEnum.NoError;
            Bitmap bmp = null;
            if (_printheadData != null && _printheadData.Printhead != null)
            {
                // The out argument writes the flags straight into the field that ForeColor reads.
                string vpCode = GenerateVoicePickCode(format, out _voicePickCodeValidationError);
                FontData fd = this.FontData;
                // Invalid input still renders, as "????", because GenerateVoicePickCode never
                // returns an empty string.
                if (vpCode != String.Empty && fd.Font != null)
                {
                    Size overrallSize = GetPreCalculatedSize(format);
                    // Last two characters in the main font; the nested bitmap holds the first two
                    // in the small font.
                    using (Bitmap bigDigits = TextBitmapGenerator.GetMultiLineTextBitmapWithWdithXHeightX(vpCode.Substring(2, 2), 
                                                                FontData,
                                                                0, 0,
                                                                ElementAlignmentEnum.FitContent,
                                                                WidthX,
                                                                CharacterSpace, 
                                                                LineSpace,
                                                                0, 0, 0, 0))
                    {
                        using (Bitmap smallDigits = TextBitmapGenerator.GetMultiLineTextBitmapWithWdithXHeightX(vpCode.Substring(0, 2), 
                                                                _smallFontData,
                                                                0, 0,
                                                                ElementAlignmentEnum.FitContent,
                                                                WidthX,
                                                                CharacterSpace,
                                                                LineSpace,
                                                                0, 0, 0, 0))
                        {
                            if (bigDigits != null && smallDigits != null)
                            {
                                Rectangle bigDigitsRect = MonoBitmapDotMatrixHelper.GetBitmapContentRect(bigDigits);
                                Rectangle smallDigitsRect = MonoBitmapDotMatrixHelper.GetBitmapContentRect(smallDigits);

                                // Widens each content rectangle to include its left blank columns
                                // on both sides and moves it to x = 0, capped at the bitmap width;
                                // content at Left 3 with width 20 becomes width 26.
                                bigDigitsRect.Width = bigDigitsRect.Left * 2 + bigDigitsRect.Width;
                                bigDigitsRect.X = 0;
                                if (bigDigitsRect.Width > bigDigits.Width)
                                    bigDigitsRect.Width = bigDigits.Width;
                                smallDigitsRect.Width = smallDigitsRect.Left * 2 + smallDigitsRect.Width;
                                smallDigitsRect.X = 0;
                                if (smallDigitsRect.Width > smallDigits.Width)
                                    smallDigitsRect.Width = smallDigits.Width;

                                // Splits the spare width 2:1:2 into left margin, gap and right
                                // margin. With overall 100, small 20 and big 40, the spare 40
                                // gives leftMargin 16, small at 16..36, big at 44..84 and 16
                                // columns on the right.
                                int leftMargin = (int)Math.Round((overrallSize.Width - smallDigitsRect.Width - bigDigitsRect.Width) * 1.0f / 2.5f);
                                // Centers the big content vertically; subtracting Top lands its
                                // first inked row on the margin.
                                int topMargin = (overrallSize.Height - bigDigitsRect.Height) / 2;

                                _bigTextLocation = new Point(overrallSize.Width - leftMargin - bigDigitsRect.Width, topMargin - bigDigitsRect.Top);

                                // Top aligns the small content's top with the big content's top,
                                // and Center centers it in the full height. Bottom, and any other
                                // value, aligns its bottom with the big content's bottom.
                                VerticalAlignmentEnum valignment = VPCodeSmallAlignemnt;
                                if (valignment == VerticalAlignmentEnum.Top)
                                {
                                    _smallTextLocation = new Point(leftMargin, topMargin - smallDigitsRect.Top);
                                }
                                else if (valignment == VerticalAlignmentEnum.Center)
                                {
                                    _smallTextLocation = new Point(leftMargin, (overrallSize.Height - smallDigitsRect.Height) / 2 - smallDigitsRect.Top);
                                }
                                else
                                {
                                    _smallTextLocation = new Point(leftMargin, overrallSize.Height - topMargin - smallDigitsRect.Height - smallDigitsRect.Top);
                                }

                                // Copies both digit bitmaps into the byte buffer of a blank 1bpp
                                // bitmap at the computed positions, writes the buffer back and
                                // then inverts the result.
                                bmp = MonoBitmapDotMatrixHelper.GenerateBlank1bppBitmap(overrallSize.Width, overrallSize.Height, true);
                                int bmpReceiverBits;
                                int bmpReceiverHeight;
                                Byte[] receivingBlackWhiteBits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(bmp, out bmpReceiverBits, out bmpReceiverHeight, -1);
                                MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(bigDigits, false, receivingBlackWhiteBits, bmpReceiverBits, bmpReceiverHeight, _bigTextLocation.X, _bigTextLocation.Y);
                                MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(smallDigits, false, receivingBlackWhiteBits, bmpReceiverBits, bmpReceiverHeight, _smallTextLocation.X, _smallTextLocation.Y);
                                MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(bmp, receivingBlackWhiteBits);

                                MonoBitmapDotMatrixHelper.InverseBitmap(bmp);
                            }
                        }
                    }

                    if (bmp == null)
                    {
                        _renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_RENDERERROR", Id);
                    }

                    // The validation message replaces any render-error text; IsEmpty lists all
                    // three fields because none was supplied.
                    if (_voicePickCodeValidationError != VPCodeErrorEnum.NoError)
                    {
                        System.Text.StringBuilder info = new System.Text.StringBuilder(ThisUtils.GetResourceString("VPCODE_INFO_ALL") + "\n");
                        if (_voicePickCodeValidationError.HasFlag(VPCodeErrorEnum.InvalidGTIN) || _voicePickCodeValidationError.HasFlag(VPCodeErrorEnum.IsEmpty))
                        {
                            info.Append("- " + ThisUtils.GetResourceString("VPCODE_INFO_GTIN") + "\n");
                        }
                        if (_voicePickCodeValidationError.HasFlag(VPCodeErrorEnum.InvalidLotNo) || _voicePickCodeValidationError.HasFlag(VPCodeErrorEnum.IsEmpty))
                        {
                            info.Append("- " + ThisUtils.GetResourceString("VPCODE_INFO_LOTNO") + "\n");
                        }
                        if (_voicePickCodeValidationError.HasFlag(VPCodeErrorEnum.InvalidDate) || _voicePickCodeValidationError.HasFlag(VPCodeErrorEnum.IsEmpty))
                        {
                            info.Append("- " + ThisUtils.GetResourceString("VPCODE_INFO_DATE") + "\n");
                        }
                        _renderingInfo = info.ToString();
                    }
                }
                else
                {
                    if (vpCode == String.Empty)
                    {
                        _renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_EMPTYDATA", Id);
                    }
                    else if (fd.Font == null)
                    {
                        _renderingInfo = ThisUtils.GetResourceString("ELEMENTMODEL_TEXT_INVALIDFONT", Id);
                    }
                }
            }
            return bmp;
        }

        public override string GetLongestDisplayData(ElementDisplayFormatEnum format, FontData fontData)
        {
            // The display data always has four characters, so the current code also serves as the
            // longest.
            return GetDisplayData(format);
        }

        public override String GetDisplayData(ElementDisplayFormatEnum format)
        {
            VPCodeErrorEnum error; 
            return GenerateVoicePickCode(format, out error);
        }

        // ok to return a code even if input data validation fails
        private string GenerateVoicePickCode(ElementDisplayFormatEnum format, out VPCodeErrorEnum error)
        {
            // Each stored field is resolved with RealData whatever format was requested; empty
            // fields skip the lookup and stay empty.
            error = VPCodeErrorEnum.NoError;
            string result = string.Empty;
            string gtinData = string.Empty;
            string codeData = string.Empty;
            string dateData = string.Empty;
            if (!string.IsNullOrEmpty(VPCodeGTIN))
            {
                gtinData = PrintheadData.GetElementDisplayData(VPCodeGTIN, ElementDisplayFormatEnum.RealData);
            }
            if (!string.IsNullOrEmpty(VPCodeLotNo))
            {
                codeData = PrintheadData.GetElementDisplayData(VPCodeLotNo, ElementDisplayFormatEnum.RealData);
            }
            if (!string.IsNullOrEmpty(VPCodeDate))
            {
                dateData = PrintheadData.GetElementDisplayData(VPCodeDate, ElementDisplayFormatEnum.RealData);
            }
            result = CalculateVoicePickCode(gtinData, codeData, dateData, ref error);
            // On any validation failure, returns "????" to keep the text four characters wide,
            // while error still carries the flags.
            if (string.IsNullOrEmpty(result))
            {
                result = "????";
            }
            return result;
        }

        public override bool IsStaticElement(bool shallowCheck)
        {
            return false;
        }

        public override void UpdateElementType(PropertyList properties)
        {
            // Forced to variable, as Reset and NormalizeElementProperties also do.
            properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
        }

        protected override void ValidateElementProperties(PropertyList properties)
        {
            base.ValidateElementProperties(properties);
        }

        public override bool ValidateElement(PropertyList oldValues, List<string> warnings, List<string> errors)
        {
            // First replaces the small font with the printhead's matched font, warning with old
            // and new face and height and recording the old index in oldValues. GetFontOrAdd then
            // makes sure the font object belongs to the printer font list, storing its index
            // silently. Either change makes the result true.
            bool isChanged = base.ValidateElement(oldValues, warnings, errors);
            if (_printheadData != null)
            {
                String message = String.Empty;
                FontData matchedSmallFontData = _printheadData.GetMatchedFont(SmallFontData, this);
                if (matchedSmallFontData != _smallFontData)
                {
                    message = ThisUtils.GetResourceString("TEXTELEMENT_WARNING_FONTCHANGE", _smallFontData.FaceName, _smallFontData.Height, matchedSmallFontData.FaceName, matchedSmallFontData.Height);
                    warnings.Add(message);
                    if (oldValues != null)
                    {
                        oldValues.SetProperty(PROP_VPCODE_SMALLFONTINDEX, _smallFontData.FontIndex);
                    }
                    isChanged = true;
                }


                FontData samteSmallFont = _printheadData.PrinterData.GetFontOrAdd(matchedSmallFontData);
                if (_smallFontData != samteSmallFont)
                {
                    _smallFontData = samteSmallFont;
                    SetPropertySilent(PROP_VPCODE_SMALLFONTINDEX, _smallFontData.FontIndex);
                    isChanged = true;
                }
            }
            return isChanged;
        }

        protected override void UpdateInternalData(PropertyList properties, PropertyList oldProperties)
        {
            base.UpdateInternalData(properties, oldProperties);
            // A stored index is looked up by FontIndex in the printer list. If nothing matches and
            // no small font is set yet, it is used as a 1-based position: 3 selects FontList[2]. A
            // missing or non-positive index skips both.
            int fontIndex = properties.GetIntProperty(PROP_VPCODE_SMALLFONTINDEX, -1);
            if (fontIndex > 0)
            {
                foreach (FontData faceType in _printheadData.PrinterData.FontList)
                {
                    if (fontIndex == faceType.FontIndex)
                    {
                        _smallFontData = faceType;
                        break;
                    }
                }
                if (_smallFontData == null && fontIndex <= _printheadData.PrinterData.FontList.Count)
                {
                    _smallFontData = _printheadData.PrinterData.FontList[fontIndex - 1];
                }
            }
            else if (properties.GetIntProperty(PROP_TEXT_FONTINDEX, -1) > 0)
            {
                // Without a small font index but with a main font index, the small height is the
                // main height / 2.5, rounded (32 gives 13). The closest available font is taken
                // and added to the printer list.
                int smallSize = (int)Math.Round((this.FontData.Height * 1.0 / 2.5));
                FontData smallFont = Host.FontManagerInstance.GetFontDataOfClosestSize(this.FontData, smallSize, false);
                _smallFontData = _printheadData.PrinterData.GetFontOrAdd(smallFont);
            }
        }

        protected override void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
        {
            base.NormalizeElementProperties(ref properties, includeRuntimeProperties);

            // Ensure that required properties get set during normalisation
            properties.SetProperty(PROP_VPCODE_SMALLFONTINDEX, _smallFontData.FontIndex);
            properties.SetProperty(PROP_DATA, this.GenerateVoicePickCodeData());
            // Positions come from the last GenerateOriginalBitmap and are Point.Empty if none has
            // run.
            properties.SetProperty(PROP_VPCODE_BIGTEXTX, _bigTextLocation.X);
            properties.SetProperty(PROP_VPCODE_BIGTEXTY, _bigTextLocation.Y);
            properties.SetProperty(PROP_VPCODE_SMALLTEXTX, _smallTextLocation.X);
            properties.SetProperty(PROP_VPCODE_SMALLTEXTY, _smallTextLocation.Y);
            properties.SetProperty(PROP_TYPE, ElementTypeEnum.Variable);
            // Bottom alignment and a false flag are the defaults and are removed, so only
            // non-default values are stored; alignment text that does not parse counts as Bottom
            // and is removed too.
            VerticalAlignmentEnum valignment = VerticalAlignmentEnum.Bottom;
            string enumName = properties.GetProperty(PROP_VPCODE_SMALLALIGNMENT, valignment.ToString());
            if (!Enum.TryParse<VerticalAlignmentEnum>(enumName, out valignment))
            {
                valignment = VerticalAlignmentEnum.Bottom;
            }
            if (valignment == VerticalAlignmentEnum.Bottom)
            {
                properties.RemoveProperty(PROP_VPCODE_SMALLALIGNMENT);
            }
            if (!properties.GetBoolProperty(PROP_VPCODE_NOTPRINTIFINVALID, false))
            {
                properties.RemoveProperty(PROP_VPCODE_NOTPRINTIFINVALID);
            }
        }
        #endregion 
	}
}

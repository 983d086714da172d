using Neodynamic.WinControls.BarcodeProfessional;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Drawing;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Generic barcode includes all data required to replace physical barcode element on the printing surface
    /// Can be either AUTO Barcode or STATIC Barcode 
    /// It can be used to generate barcode for preview in either printer-specific or non-printer related scenario
    /// </summary>
    public class BarcodeElementModel : TextElementModel
    {
        #region Public Constants
        /// <summary>
        /// Prefix that NormalizeElementProperties puts in front of GS1-128 data and that
        /// ValidateElementProperties strips off again; when the PIATS flag is set, both places use
        /// this prefix followed by "21".
        /// </summary>
        public const string GS1128AIPrefix = @"^!";
        /// <summary>
        /// Stored when no symbology has been chosen. It is also the display name mapped to Code128
        /// in InitializeSymbologyMapping, so an element with no stored symbology reads back as
        /// Code128.
        /// </summary>
        public const string DefaultBarcodeSymbology = "Code 128";
        #endregion


        #region Private Constants
        private const string GS1128ExcludedASCIIChars = "#$@[\\]^`{|}~";
        private const string ASCII_0_9 = "01234567890";
        private const string ASCII_a_z = "abcdefghijklmnopqrstuvwxyz";
        private const string ASCII_A_Z = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Whitelist used by ValidateBarcodeForGS1128 and by the Code 39 / Code 93 branch of
        /// ValidateBarcodeData; any character not in it is removed, so "AB#12" becomes "AB12".
        /// </summary>
        private const string GS1128SupportedChars = ASCII_0_9 + ASCII_a_z + ASCII_A_Z + " !\"%&'()*+,-./:;<=>?-";
        private const string Code39SupportedChars = ASCII_0_9 + ASCII_A_Z + ".+-/*$% ";   // DEPRECATED as not used
        #endregion


        /// <summary>
        /// File name that InitializeBarcodeSettings appends to the normalized settings folder
        /// before handing the path to the setting manager.
        /// </summary>
        public const string SETTING_FILE = "NorleRio.Orion.Barcode.Setting";

        /// <summary>
        /// Returned by the ElementIdPrefix override, so every barcode element shares it; being a
        /// static field, a change affects all instances.
        /// </summary>
        public static string IdPrefix = "Barcode";

        #region Public Barcode Property Name
        /// <summary>
        /// Keys into the inherited property list. The string values are what gets stored and looked
        /// up, so changing one changes which stored entry the matching property reads.
        /// </summary>
        public static string PROP_BARCODE_SYMBOLOGY = "Symbology";
        public static string PROP_BARCODE_TEXTPOSITION = "Text Position";
        public static string PROP_BARCODE_BEARERBARS = "Bearer Bars";
        public static string PROP_BARCODE_HEIGHT = "Height";
        public static string PROP_BARCODE_NARROWBAR = "Narrow Bar";
        public static string PROP_BARCODE_RATIO = "Ratio";
        public static string PROP_BARCODE_SPREADFACTOR = "Spread Factor";
        public static string PROP_BARCODE_QZONEWIDTH = "Quiet Zone Width";   // can not use TextWidthX because name conflict in XML file with HR text setting
        public static string PROP_BARCODE_BBARWIDTHX = "Bearer Bar Width Multiplier";

        public static string PROP_BARCODE_CHECKDIGIT = "Check Digit";
        public static string PROP_BARCODE_DISPLAYCHECKDIGIT = "Display Check Digit";
        public static string PROP_BARCODE_DISPLAYSTARTSTOPCHAR = "Display Start Stop Char";
        public static string PROP_BARCODE_SPACEINHRTEXT= "Space in Text"; // the text human read, is it wider or narrower than real barcode
        public static string PROP_BARCODE_SCALING="Scaling";

        public static string PROP_DECODEDTEXT="Decoded Text";   // the text after decode a barcode
        public static string PROP_BARCODE_TRIMQZONEWIDTH = "Trim Quiet Zone"; 
        public static string PROP_BARCODE_DPICORRECTION = "Dpi Correction"; 

        /// <summary>
        /// Properties offered for every symbology; GetValidPropertyNameList appends these after the
        /// text properties and before the group chosen for the current symbology.
        /// </summary>
        protected static  string[] BarcodePropertyList=new[]{
                PROP_BARCODE_SYMBOLOGY,
                PROP_BARCODE_TEXTPOSITION,
                PROP_BARCODE_BEARERBARS,
                PROP_BARCODE_HEIGHT,
                PROP_BARCODE_NARROWBAR,
                PROP_BARCODE_RATIO,
                PROP_BARCODE_SPREADFACTOR,
                PROP_BARCODE_QZONEWIDTH,
                PROP_BARCODE_BBARWIDTHX,
                PROP_BARCODE_CHECKDIGIT,
                PROP_BARCODE_SCALING,
                PROP_BARCODE_DISPLAYCHECKDIGIT,
                PROP_BARCODE_DISPLAYSTARTSTOPCHAR,
                PROP_BARCODE_SPACEINHRTEXT,
                PROP_DECODEDTEXT,
                PROP_BARCODE_TRIMQZONEWIDTH,
        PROP_BARCODE_DPICORRECTION,
        };
        #endregion


        #region Specific barcode properties name wich extra dynamic props
        /// <summary>
        /// Keys for settings that only some symbologies use; they are grouped into the arrays
        /// below, and each array is picked by symbology.
        /// </summary>
        public static string PROP_BARCODE_CODABAR_STARTCHAR = "CodaBar Start Character";
        public static string PROP_BARCODE_CODABAR_STOPCHAR = "CodaBar Stop Character";

        public static string PROP_BARCODE_CODE128_CHARSET = "Code 128 Character Set";

        public static string PROP_BARCODE_GS1128_CONSSMALLS = "GS1-128 Cons-Smalls";
        public static string PROP_BARCODE_GS1128_PIATS = "GS1-128 PIATS";
        public static string PROP_BARCODE_GS1128_UCC128 = "GS1-128 UCC-128";

        public static string PROP_BARCODE_MSI_CHECKSUM = "MSI Checksum";

        public static string PROP_BARCODE_DATAMATRIX_MODE = "DataMatrix Mode";
        public static string PROP_BARCODE_DATAMATRIX_FORMAT = "DataMatrix Format";
        public static string PROP_BARCODE_DATAMATRIX_MIRROR = "DataMatrix Mirror";

        public static string PROP_BARCODE_PDF417_COLUMNS = "PDF417 Columns";
        public static string PROP_BARCODE_PDF417_ROWS = "PDF417 Rows";
        public static string PROP_BARCODE_PDF417_VERSION = "PDF417 Version";
        public static string PROP_BARCODE_PDF417_ECLEVEL = "PDF417 EC Level";
        public static string PROP_BARCODE_PDF417_COMPACTION = "PDF417 Compaction";
        public static string PROP_BARCODE_PDF417_FILEID = "PDF417 File ID";
        public static string PROP_BARCODE_PDF417_SEGMENTCOUNT = "PDF417 Segment Count";
        public static string PROP_BARCODE_PDF417_SEGMENTINDEX = "PDF417 Segment Index";

        public static string PROP_BARCODE_QRCODE_ENCODING = "QR Code Encoding";
        public static string PROP_BARCODE_QRCODE_ECLEVEL = "QR Code EC Level";
        public static string PROP_BARCODE_QRCODE_VERSION = "QR Code Version";
        public static string PROP_BARCODE_QRCODE_MICROVERSION = "Micro QR Code Version";

        public static string PROP_BARCODE_EANUPC_GUARDBARS = "EAN UPC Guard Bars"; 
        public static string PROP_BARCODE_EANUPC_GUARDBARSHEIGHT = "EAN UPC Guard Bars Height"; 
        public static string PROP_BARCODE_EANUPC_SUPPLEMENT = "EAN UPC Supplement"; 
        public static string PROP_BARCODE_EANUPC_SUPPLEMENTSEPARATION = "EAN UPC Supplement Separation"; 
        public static string PROP_BARCODE_EANUPC_SUPPLEMENTTOPMARGIN = "EAN UPC Supplement Top Margin"; 

        /// <summary>
        /// Not in any of the arrays below, so GetValidPropertyNameList never lists it and
        /// RemoveUnNecessaryBarcodeProperties never strips it.
        /// </summary>
        public static string PROP_BARCODE_GS1DBEXPSTACKED_SEGPERROW = "GS1 DataBar Stacked Seg Per Row"; 

        /// <summary>
        /// Per-symbology groups. GetValidPropertyNameList and RemoveUnNecessaryBarcodeProperties
        /// pick one group through the same switch, and the latter removes every key from the other
        /// groups that the chosen group does not also contain.
        /// </summary>
        protected static string [] CodaBarProperties=new string[] {PROP_BARCODE_CODABAR_STARTCHAR, PROP_BARCODE_CODABAR_STOPCHAR };
        protected static string [] Code128Properties=new string[] { PROP_BARCODE_CODE128_CHARSET };
        protected static string [] GS1128Properties=new string[] { PROP_BARCODE_GS1128_CONSSMALLS,
                                                            PROP_BARCODE_GS1128_PIATS,
                                                            PROP_BARCODE_GS1128_UCC128,
                                                         };
        protected static string [] MSIProperties=new string[] {PROP_BARCODE_MSI_CHECKSUM };
        protected static string [] DataMatrixProperties=new string[] { PROP_BARCODE_DATAMATRIX_MODE,
                                                                PROP_BARCODE_DATAMATRIX_FORMAT,
                                                                PROP_BARCODE_DATAMATRIX_MIRROR,
                                                         };
        /// <summary>
        /// Plain and compact PDF417 share this group; the macro variant below adds the file ID and
        /// the segment count and index.
        /// </summary>
        protected static string [] PDF417Properties=new string[] {  PROP_BARCODE_PDF417_COLUMNS,
                                                             PROP_BARCODE_PDF417_ROWS,
                                                             PROP_BARCODE_PDF417_ECLEVEL,
                                                             PROP_BARCODE_PDF417_COMPACTION,
                                                         };
        protected static string [] MacroPDF417Properties=new string[] {  PROP_BARCODE_PDF417_COLUMNS,
                                                                  PROP_BARCODE_PDF417_ROWS,
                                                                  PROP_BARCODE_PDF417_ECLEVEL,
                                                                  PROP_BARCODE_PDF417_COMPACTION,
                                                                  PROP_BARCODE_PDF417_FILEID,
                                                                  PROP_BARCODE_PDF417_SEGMENTCOUNT,
                                                                  PROP_BARCODE_PDF417_SEGMENTINDEX,
                                                         };
        /// <summary>
        /// Micro PDF417 has no column, row or error-correction keys here; it uses the version key
        /// instead, plus the macro segment keys.
        /// </summary>
        protected static string [] MicroPDF417Properties=new string[] {  PROP_BARCODE_PDF417_COMPACTION,
                                                              PROP_BARCODE_PDF417_VERSION,
                                                              PROP_BARCODE_PDF417_FILEID,
                                                              PROP_BARCODE_PDF417_SEGMENTCOUNT,
                                                              PROP_BARCODE_PDF417_SEGMENTINDEX,
                                                     };
        /// <summary>
        /// QR Code and Micro QR Code share the encoding and error-correction keys and differ only
        /// in which version key they carry.
        /// </summary>
        protected static string [] QRCodeProperties=new string[] {  PROP_BARCODE_QRCODE_ENCODING,
                                                             PROP_BARCODE_QRCODE_ECLEVEL,
                                                             PROP_BARCODE_QRCODE_VERSION,
                                                         };
        protected static string [] MicroQRCodeProperties=new string[] { PROP_BARCODE_QRCODE_ENCODING,
                                                                PROP_BARCODE_QRCODE_ECLEVEL,
                                                                PROP_BARCODE_QRCODE_MICROVERSION,
                                                         };
        /// <summary>
        /// Shared by the EAN-8, EAN-13, UPC-A, UPC-E families and their composite forms, which are
        /// the cases listed in GetValidPropertyNameList.
        /// </summary>
        protected static string [] EanUPCCodeProperties=new string[] {  PROP_BARCODE_EANUPC_GUARDBARS,
                                                                PROP_BARCODE_EANUPC_GUARDBARSHEIGHT,
                                                                PROP_BARCODE_EANUPC_SUPPLEMENT,
                                                                PROP_BARCODE_EANUPC_SUPPLEMENTSEPARATION, 
                                                                PROP_BARCODE_EANUPC_SUPPLEMENTTOPMARGIN,
                                                         };
        #endregion


        /// <summary>
        /// Default that InitializeBarcodeSettings hands to the setting manager, which returns the
        /// face name actually used from then on.
        /// </summary>
        public static string BarcodeHRTextFontFaceName = "Lucida Console"; // using Lucida Console so we can tell 1 from l and 0 from O
        /// <summary>
        /// Paired by index with BarcodeHRTextFontPointTTF, and both hold 24 entries.
        /// GetBarcodeHRTextFontInternalToUse finds the validated height here and returns the float
        /// at the same index; 24 sits at index 7, so it maps to 21f.
        /// </summary>
        public static int[] BarcodeHRTextFontPoint=new int[]{5, 6, 7, 9, 12, 14, 16, 24, 32, 40, 48,56,64,80,96,112,128,160,184,224,256,296,384,500};
        /// <summary>
        /// InitializeBarcodeSettings may replace both arrays from the setting file; the pairing by
        /// index only holds if the two replacements keep the same length and order.
        /// </summary>
        public static float[] BarcodeHRTextFontPointTTF=new float[]{6.4f, 8f, 9f, 10f, 12f, 14f, 15f, 21f, 27f, 32f, 40f, 46f, 54f, 64f, 80f, 96f, 106f, 120f, 150f, 160f, 220f, 240f, 270f, 360f};

        /// <summary>
        /// Symbologies whose data length is fixed. IsLengthSensitiveBarcode checks this list, and
        /// enum names starting with "GS1" are caught by name there instead of being listed here.
        /// </summary>
        private static BarcodeSymbologyEnum[] _lengthSenstiveBarcode=new BarcodeSymbologyEnum[]{
            BarcodeSymbologyEnum.Ean13     ,
            BarcodeSymbologyEnum.Ean13CCA  ,
            BarcodeSymbologyEnum.Ean13CCB  ,
            BarcodeSymbologyEnum.Ean14     ,
            BarcodeSymbologyEnum.Ean99     ,
            BarcodeSymbologyEnum.EanVelocity  ,
            BarcodeSymbologyEnum.Ean8      ,
            BarcodeSymbologyEnum.Ean8CCA   ,
            BarcodeSymbologyEnum.Ean8CCB   ,
            BarcodeSymbologyEnum.Itf14     ,
            BarcodeSymbologyEnum.Sscc18    ,
            BarcodeSymbologyEnum.Scc14     ,
            BarcodeSymbologyEnum.UpcA      ,
            BarcodeSymbologyEnum.UpcACCA   ,
            BarcodeSymbologyEnum.UpcACCB   ,
            BarcodeSymbologyEnum.UpcE      ,
            BarcodeSymbologyEnum.UpcECCA   ,
            BarcodeSymbologyEnum.UpcECCB   ,
	    };

        #region private static Fields
        /// <summary>
        /// Created once by InitializeBarcodeSettings and shared by all instances; GetBarcodeSetting
        /// and BarcodeHRTextOrionFontFile dereference it, so both need that call to have run first.
        /// </summary>
        private static BarcodeSettingManager _barcodeSettings = null;
        /// <summary>
        /// Display-name table built once by InitializeSymbologyMapping; both symbology conversions
        /// read it, so they fail with a null reference until it exists.
        /// </summary>
        private static Dictionary<BarcodeSymbologyEnum, string> _barcodeSymbologyMapping = null; 
        #endregion


        #region Constructors

        /// <summary>
        /// Use to initialize empty barcode element model
        /// Need to manually initialize properties to validate barcode
        /// </summary>
        protected BarcodeElementModel()
        {
        }

        /// <summary>
        /// Used most of the time
        /// </summary>
        public BarcodeElementModel(MessageModel.PrintheadData printheadData)
            : base(printheadData)
        {
        }


        #endregion


        #region public static

        public static string BarcodeHRTextOrionFontFile
        {
            // Delegates to the shared setting manager, so it throws until
            // InitializeBarcodeSettings has created it.
            get { return _barcodeSettings.GetBarcodeHRTextOrionFontFile(); }
        }

        /// <summary>
        /// Lets the font manager snap displayPoint to an allowed human-readable height, then
        /// returns that height's position in BarcodeHRTextFontPoint, or -1 when the snapped height
        /// is not in the table.
        /// </summary>
        private static int GetBarcodeHRTextFontIndex(int displayPoint, bool anyHRHeight)
        {
            int actualHeight = Host.FontManagerInstance.ValidateBarcodeHRHeight(displayPoint, anyHRHeight);
            for (int i = 0; i < BarcodeHRTextFontPoint.Length; i++)
            {
                if (BarcodeHRTextFontPoint[i] == actualHeight) return i;
            }
            return -1;
        }

        /// <summary>
        /// Converts a display point into the float size at the same index of
        /// BarcodeHRTextFontPointTTF. With the default tables a point that validates to 12 gives
        /// index 4 and returns 12f.
        /// </summary>
        public static float GetBarcodeHRTextFontInternalToUse(int displayPoint, bool anyHRHeight)
        {
            int index=GetBarcodeHRTextFontIndex(displayPoint, anyHRHeight);
            // Only evaluated in debug builds; release builds go straight to the fallback below.
            Debug.Assert(index>=0);
            // Falls back to whatever height the font manager makes of 24. The method returns -1
            // only if that fallback is also missing from the table.
            if(index<0) index=GetBarcodeHRTextFontIndex(24,anyHRHeight);
            if (index >= 0) return BarcodeHRTextFontPointTTF[index];
            else return -1.0f;
        }


        # region Barcode Symbology
        /// <summary>
        /// Linear, case-insensitive search over the display names, so "code 128" and "Code 128"
        /// both give Code128. Names not in the table give Unknown, and a null str throws once the
        /// loop reaches its first entry.
        /// </summary>
        public static BarcodeSymbologyEnum BarcodeSymbologyStringToEnum(string str)
        {
            Dictionary<BarcodeSymbologyEnum, string> barcodeSymbologyMapping = GetSupportedBarcodeSymbology();
            foreach (KeyValuePair<BarcodeSymbologyEnum, string> kp in barcodeSymbologyMapping)
            {
                if (str.Equals(kp.Value, StringComparison.OrdinalIgnoreCase))
                {
                    return kp.Key;
                }
            }

            return BarcodeSymbologyEnum.Unknown;
        }

        /// <summary>
        /// Returns an empty string for any symbology missing from the table, for example Unknown or
        /// Ean14. The BarcodeSymbology setter therefore stores "", which reads back as Unknown.
        /// </summary>
        public static string BarcodeSymbologyEnumToString(BarcodeSymbologyEnum symbology)
        {
            Dictionary<BarcodeSymbologyEnum, string> barcodeSymbologyMapping = GetSupportedBarcodeSymbology();

            string labelText;
            if (!barcodeSymbologyMapping.TryGetValue(symbology, out labelText)) labelText = string.Empty;

            return labelText;
        }

        /// <summary>
        /// Decided by the enum name, so GS1128, the GS1DataBar family, GS1DataMatrix and GS1QRCode
        /// count, while Sscc18 and Ean13 do not.
        /// </summary>
        public static bool IsGS1BarcodeSymbology(BarcodeSymbologyEnum symbology)
        {
            return symbology.ToString().StartsWith("GS1");
        }
        public bool IsGS1Barcode()
        {
            return IsGS1BarcodeSymbology(BarcodeSymbology);
        }

        #endregion

        #region Barcode Bearer Bars

        /// <summary>
        /// Case-insensitive; "None" and any unrecognized string both give None. A null str throws
        /// on the first Equals call.
        /// </summary>
        public static BarcodeBearerBarsEnum BarcodeBearerBarsStringToEnum(string str)
        {
            BarcodeBearerBarsEnum bearerBars=BarcodeBearerBarsEnum.None;
            if (str.Equals("None", StringComparison.OrdinalIgnoreCase)) bearerBars=BarcodeBearerBarsEnum.None;
            else if (str.Equals("Frame", StringComparison.OrdinalIgnoreCase)) bearerBars=BarcodeBearerBarsEnum.Frame;
            else if (str.Equals("Horizontal Rules", StringComparison.OrdinalIgnoreCase)) bearerBars=BarcodeBearerBarsEnum.HorizontalRules;

            return bearerBars;
        }

        /// <summary>
        /// Produces exactly the strings the parser above accepts, so enum to string to enum gives
        /// back the same value for all three members.
        /// </summary>
        public static string BarcodeBearerBarsEnumToString(BarcodeBearerBarsEnum bearerBars)
        {
            string str=string.Empty;
            if (bearerBars == BarcodeBearerBarsEnum.None) str="None";
            else if (bearerBars == BarcodeBearerBarsEnum.Frame) str="Frame";
            else if (bearerBars == BarcodeBearerBarsEnum.HorizontalRules) str="Horizontal Rules";

            return str;
        } 
        #endregion

        #region Barcode Text Position
        /// <summary>
        /// given human-readable, cooresponding enum 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static BarcodeTextPositionEnum BarcodeTextPositionStringToEnum(string str)
        {
            BarcodeTextPositionEnum position=BarcodeTextPositionEnum.None;

            if (str.Equals("None", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.None;
            else if (str.Equals("Above Left", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.AboveLeft;
            else if (str.Equals("Above Center", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.AboveCenter;
            else if (str.Equals("Above Right", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.AboveRight;
            else if (str.Equals("Above Justify", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.AboveJustify;
            else if (str.Equals("Below Left", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.BelowLeft;
            else if (str.Equals("Below Center", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.BelowCenter;
            else if (str.Equals("Below Right", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.BelowRight;
            else if (str.Equals("Below Justify", StringComparison.OrdinalIgnoreCase)) position=BarcodeTextPositionEnum.BelowJustify;

            return position;
        }

        /// <summary>
        /// Mirror of BarcodeTextPositionStringToEnum; any enum value not listed gives an empty
        /// string, which that parser turns back into None.
        /// </summary>
        public static string BarcodeTextPositionEnumToString(BarcodeTextPositionEnum enumValue)
        {
            string str=string.Empty;
            if (enumValue == BarcodeTextPositionEnum.None) str="None";
            else if (enumValue == BarcodeTextPositionEnum.AboveLeft) str="Above Left";
            else if (enumValue == BarcodeTextPositionEnum.AboveRight) str="Above Right";
            else if (enumValue == BarcodeTextPositionEnum.AboveCenter) str="Above Center";
            else if (enumValue == BarcodeTextPositionEnum.AboveJustify) str="Above Justify";
            else if (enumValue == BarcodeTextPositionEnum.BelowLeft) str="Below Left";
            else if (enumValue == BarcodeTextPositionEnum.BelowRight) str="Below Right";
            else if (enumValue == BarcodeTextPositionEnum.BelowCenter) str="Below Center";
            else if (enumValue == BarcodeTextPositionEnum.BelowJustify) str="Below Justify";

            return str;
        } 
        #endregion


        /// <summary>
        /// Trims first. With length -1, any run of ASCII digits passes, including the empty string;
        /// otherwise the trimmed length must equal length, so "0123" passes with 4 but fails with
        /// 5. A null code throws.
        /// </summary>
        public static bool IsCodeAllDigits(string code, int length=-1)
        {
            string strToValidate=code.Trim();
            if (length == -1 || length == strToValidate.Length)
            {
                for (int i = 0; i < strToValidate.Length; i++)
                {
                    if (strToValidate[i] < '0' || strToValidate[i] > '9') return false;
                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// Decided from the enum name's suffix: CCA, CCB or CCC marks a linear code with a 2D
        /// composite part.
        /// </summary>
        public static bool SymbologyContainsCompositeBarcode(BarcodeSymbologyEnum symbology)
        {
            string str = symbology.ToString();
            return str.EndsWith("CCA") || str.EndsWith("CCB") || str.EndsWith("CCC");
        }

        /// <summary>
        /// The EAN, UPC and ISBN families that may carry a 2- or 5-digit add-on after a '~'.
        /// SplitBarcodeCode only splits at '~' for these.
        /// </summary>
        public static bool SymbologyContainsSupplementBarcode(BarcodeSymbologyEnum symbology)
        {
            switch (symbology)
            {
                case BarcodeSymbologyEnum.Ean13:
                case BarcodeSymbologyEnum.Ean13CCA:
                case BarcodeSymbologyEnum.Ean13CCB:
                case BarcodeSymbologyEnum.EanVelocity:
                case BarcodeSymbologyEnum.Ean99:
                case BarcodeSymbologyEnum.Isbn:
                case BarcodeSymbologyEnum.Ean8:
                case BarcodeSymbologyEnum.Ean8CCA:
                case BarcodeSymbologyEnum.Ean8CCB:
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.UpcACCA:
                case BarcodeSymbologyEnum.UpcACCB:
                case BarcodeSymbologyEnum.UpcE:
                case BarcodeSymbologyEnum.UpcECCA:
                case BarcodeSymbologyEnum.UpcECCB:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Cuts the supplement at the last '~' first, then the composite at the first '|' of what
        /// remains, and only when the symbology supports that part; otherwise the marker stays in
        /// the base code. For Ean13CCA, "1234|AB~12" gives supplement "12", composite "AB" and base
        /// "1234", while for Code128 the whole input stays the base and is only trimmed.
        /// </summary>
        public static void SplitBarcodeCode(BarcodeSymbologyEnum symbology, string originalCode, out string baseCode, out string compositeCode, out string supplementCode)
        {
            baseCode = originalCode;
            compositeCode = string.Empty;
            supplementCode = string.Empty;

            // The supplement is split first so that a '|' inside the supplement text is never read
            // as the composite marker.
            int i = baseCode.LastIndexOf('~');
            if (i >= 0 && SymbologyContainsSupplementBarcode(symbology))
            {
                supplementCode = baseCode.Substring(i + 1).Trim();
                baseCode = GeneralUtility.Left(baseCode, i);
            }

            int j = baseCode.IndexOf('|');
            if (j >= 0 && SymbologyContainsCompositeBarcode(symbology))
            {
                compositeCode = baseCode.Substring(j + 1).Trim();
                baseCode = GeneralUtility.Left(baseCode, j);
            }

            // Only the base is trimmed here; composite and supplement were trimmed when they were
            // cut out.
            baseCode = baseCode.Trim();
        }

        /// <summary>
        /// Inverse of SplitBarcodeCode: the '|' and '~' markers are added only for non-empty parts,
        /// so ("1234", "", "12") becomes "1234~12".
        /// </summary>
        static string GenerateBarcodeData(string baseCode, string compositeCode, string supplementCode)
        {
            return string.Format("{0}{1}{2}", baseCode, (null == compositeCode || compositeCode == string.Empty) ? string.Empty : '|' + compositeCode, (null == supplementCode || supplementCode == string.Empty) ? string.Empty : '~' + supplementCode);
        }

        /// <summary>
        /// Builds a resource key from the upper-case enum name. For composite symbologies the last
        /// three letters are cut off and looked up on their own; supplement-capable symbologies get
        /// one more paragraph. Ean13CCA looks up BARCODE_EAN13_DESC, then BARCODE_CCA_DESC, then
        /// BARCODE_SUPPLEMENT_CC_DESC.
        /// </summary>
        public static string  GenerateBarcodeSymbologyDescription(BarcodeSymbologyEnum symbology)
        {
            string strDescription=string.Empty;
            string strSymbology = symbology.ToString().ToUpperInvariant();

            // matching BarcodeSymbologyEnum_CodeName with xxx_CodeName_DESC in resource file

            int endIndex = strSymbology.Length;
            string strComposite=string.Empty;
            if (SymbologyContainsCompositeBarcode(symbology))
            {
                endIndex -= 3;
                strComposite = strSymbology.Substring(endIndex);
            }
            
            strDescription = ThisUtils.GetResourceString("BARCODE_" + GeneralUtility.Left(strSymbology, endIndex) + "_DESC");

            // Only the main lookup falls back to the raw enum name; the paragraphs added below are
            // not checked, and string concatenation treats a null result as empty.
            if (strDescription == null)
            {
                strDescription = symbology.ToString();
            }

            if (strComposite != string.Empty)
            {
                strDescription += "\r\n\r\n" + ThisUtils.GetResourceString("BARCODE_" + strComposite + "_DESC");
            }

            if (SymbologyContainsSupplementBarcode(symbology))
            {
                if (strComposite != string.Empty)
                {
                    strDescription += "\r\n\r\n" + ThisUtils.GetResourceString("BARCODE_SUPPLEMENT_CC_DESC");
                }
                else
                {
                    strDescription += "\r\n\r\n" + ThisUtils.GetResourceString("BARCODE_SUPPLEMENT_DESC");
                }
            }

            return strDescription;
        }
        /// <summary>
        /// Extended mode keeps every character code from 0 to 255; otherwise only printable ASCII,
        /// 32 to 126, survives.
        /// </summary>
        private static string ValidateBarcodeInASCII(string data, int length, bool extended)
        {
            if (extended) return ValidateBarcodeInASCII(data, length, 0, 255);
            else return ValidateBarcodeInASCII(data, length, 32, 126);
        }

        /// <summary>
        /// Walks backwards so that removing a character does not shift the positions still to be
        /// checked. Afterwards it truncates to length when length is positive, so "A\tB" with the
        /// 32–126 range becomes "AB".
        /// </summary>
        private static string ValidateBarcodeInASCII(string data, int length, int startASCII, int endASCII)
        {
            StringBuilder sb = new StringBuilder(data);
            for (int i = sb.Length - 1; i >= 0; i--)
            {
                if (sb[i] < startASCII || sb[i] > endASCII) sb.Remove(i, 1);
            }

            if (length > 0 && sb.Length > length) sb.Remove(length, sb.Length - length);
            return sb.ToString();
        }

        /// <summary>
        /// Same pattern as ValidateBarcodeInASCII, but the test is membership in
        /// GS1128SupportedChars instead of a code range.
        /// </summary>
        private static string ValidateBarcodeForGS1128(string data, int length)
        {
            StringBuilder sb = new StringBuilder(data);
            for (int i = sb.Length - 1; i >= 0; i--)
            {
                if (GS1128SupportedChars.IndexOf(sb[i]) < 0) sb.Remove(i, 1);
            }

            if (length > 0 && sb.Length > length) sb.Remove(length, sb.Length - length);
            return sb.ToString();
        }

        /// <summary>
        /// General form of the whitelist filter, with the allowed set passed in; a length of 0 or
        /// less keeps the full filtered length.
        /// </summary>
        private static string ValidateBarcodeInCharList(string data, int length, string allowedChars)
        {
            StringBuilder sb = new StringBuilder(data);
            for (int i = sb.Length - 1; i >= 0; i--)
            {
                if (allowedChars.IndexOf(sb[i]) < 0) sb.Remove(i, 1);
            }

            if (length > 0 && sb.Length > length) sb.Remove(length, sb.Length - length);
            return sb.ToString();
        }

        /// <summary>
        /// Strips non-digits, then pads with '0' at the front when leading is true and at the end
        /// otherwise, or cuts to length. "12-34" with length 6 gives "123400" or "001234";
        /// "1234567" with length 5 gives "12345"; a length of 0 or less only strips.
        /// </summary>
        private static string ValidateBarcodeInFixLengthDigits(string data, int length, bool leading)
        {
            StringBuilder sb = new StringBuilder(data);
            for (int i = sb.Length - 1; i >= 0; i--)
            {
                if (sb[i] < '0' || sb[i] > '9') sb.Remove(i, 1);
            }

            if (length > 0)
            {
                if (sb.Length < length)
                {
                    if (leading) sb.Insert(0, "0", length - sb.Length);
                    else sb.Append('0', length - sb.Length);
                }
                else if (sb.Length > length)
                {
                    sb.Remove(length, sb.Length - length);
                }
            }

            return sb.ToString();
        }

        #endregion


        #region protected

        /// <summary>
        /// Builds the property names the element exposes: the base text list, the common barcode
        /// list, and then one group chosen by the current symbology. Its switch must stay in step
        /// with RemoveUnNecessaryBarcodeProperties, or keys that are listed here would be stripped
        /// on export.
        /// </summary>
        protected override void GetValidPropertyNameList(List<string> nameList)
        {
            base.GetValidPropertyNameList(nameList);      //text property list

            nameList.AddRange(BarcodePropertyList);

            //based on different type of barcode, return different properties

            switch (BarcodeSymbology)
            {
                case BarcodeSymbologyEnum.Codabar:
                    nameList.AddRange(CodaBarProperties);
                    break;
                case BarcodeSymbologyEnum.Code128:
                    nameList.AddRange(Code128Properties);
                    break;
                case BarcodeSymbologyEnum.GS1128:
                    nameList.AddRange(GS1128Properties);
                    break;
                // These symbologies fall through to a break and get no extra group; any symbology
                // not named in the switch gets none either.
                case BarcodeSymbologyEnum.Sscc18:
                case BarcodeSymbologyEnum.GS1128CCA:
                case BarcodeSymbologyEnum.GS1128CCB:
                case BarcodeSymbologyEnum.GS1128CCC:
                    break;
                case BarcodeSymbologyEnum.Msi:
                    nameList.AddRange(MSIProperties);
                    break;
                case BarcodeSymbologyEnum.DataMatrix:
                case BarcodeSymbologyEnum.GS1DataMatrix:
                    nameList.AddRange(DataMatrixProperties);
                    break;
                case BarcodeSymbologyEnum.Pdf417:
                case BarcodeSymbologyEnum.CompactPdf417:
                    nameList.AddRange(PDF417Properties);
                    break;
                case BarcodeSymbologyEnum.MacroPdf417:
                    nameList.AddRange(MacroPDF417Properties);
                    break;
                case BarcodeSymbologyEnum.MicroPdf417:
                    nameList.AddRange(MicroPDF417Properties);
                    break;
                case BarcodeSymbologyEnum.QRCode:
                case BarcodeSymbologyEnum.GS1QRCode:
                    nameList.AddRange(QRCodeProperties);
                    break;
                case BarcodeSymbologyEnum.MicroQRCode:
                    nameList.AddRange(MicroQRCodeProperties);
                    break;
                case BarcodeSymbologyEnum.Ean8:
                case BarcodeSymbologyEnum.Ean13:
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.UpcE:
                case BarcodeSymbologyEnum.EanVelocity:
                case BarcodeSymbologyEnum.Ean99:
                case BarcodeSymbologyEnum.Ean13CCA:
                case BarcodeSymbologyEnum.Ean13CCB:
                case BarcodeSymbologyEnum.Ean8CCA:
                case BarcodeSymbologyEnum.Ean8CCB:
                case BarcodeSymbologyEnum.UpcACCA:
                case BarcodeSymbologyEnum.UpcACCB:
                case BarcodeSymbologyEnum.UpcECCA:
                case BarcodeSymbologyEnum.UpcECCB:
                    nameList.AddRange(EanUPCCodeProperties);
                    break;
            }
        }
        #endregion


        #region Public Properties

        /// <summary>
        /// Cached setting for the current symbology, assigned in UpdateInternalData; it is null
        /// until that runs, and DefaultData and SupportMultiLine read it without a check.
        /// </summary>
        public BarcodeSetting BarcodeSetting
        {
            get; private set;
        }



        /// <summary>
        /// Stored as the display name rather than the enum name, so reading and writing both go
        /// through the symbology table. A missing value reads as DefaultBarcodeSymbology, and
        /// therefore as Code128.
        /// </summary>
        public BarcodeSymbologyEnum BarcodeSymbology
        {
            get
            {
                string str = _properties.GetProperty(PROP_BARCODE_SYMBOLOGY, DefaultBarcodeSymbology);
                return BarcodeSymbologyStringToEnum(str);
            }
            set
            {
                SetProperty(PROP_BARCODE_SYMBOLOGY, BarcodeSymbologyEnumToString(value));
                // The setter passes the whole property list to UpdateElementType after storing the
                // new name, so a symbology change is always followed by that call.
                UpdateElementType(_properties);
            }
        }


        public BarcodeTextPositionEnum BarcodeTextPosition
        {
            get
            {
                string str = _properties.GetProperty(PROP_BARCODE_TEXTPOSITION, BarcodeTextPositionEnum.None.ToString());
                return BarcodeTextPositionStringToEnum(str);
            }
            set
            {
                SetProperty(PROP_BARCODE_TEXTPOSITION, BarcodeTextPositionEnumToString(value));
            }
        }

        /// <summary>
        /// From header, in $(width at ear)
        /// </summary>
        public BarcodeBearerBarsEnum BarcodeBearerBars
        {
            get
            {
                string str = _properties.GetProperty(PROP_BARCODE_BEARERBARS, "None");
                return BarcodeBearerBarsStringToEnum(str);
            }
            set
            {
                SetProperty(PROP_BARCODE_BEARERBARS, BarcodeBearerBarsEnumToString(value));
            }
        }



        /// <summary>
        /// From header, in $
        /// </summary>
        public int BarcodeHeight
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_HEIGHT, 32);
            }
            set
            {
                SetProperty(PROP_BARCODE_HEIGHT, value);
            }
        }

        /// <summary>
        /// From header, in $(px)
        /// </summary>
        public int BarcodeNarrowBar
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_NARROWBAR, 3);
            }
            set
            {
                if (BarcodeNarrowBar != value && Scaling != 0.0f)
                {
                    PropertyList properties = new PropertyList();
                    properties.SetProperty(PROP_BARCODE_SCALING, 0);
                    properties.SetProperty(PROP_BARCODE_NARROWBAR, value);
                    SetProperties(properties);
                }
                else
                {
                    SetProperty(PROP_BARCODE_NARROWBAR, value);
                }
            }
        }

        /// <summary>
        /// From header, in $(/10)
        /// </summary>
        public double BarcodeRatio
        {
            get
            {
                return _properties.GetDoubleProperty(PROP_BARCODE_RATIO, 2.5);
            }
            set
            {
                SetProperty(PROP_BARCODE_RATIO, Math.Round(value, 1));
            }
        }

        /// <summary>
        /// From header, in $
        /// </summary>
        public int BarcodeSpreadFactor
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_SPREADFACTOR, 0);
            }
            set
            {
                SetProperty(PROP_BARCODE_SPREADFACTOR, value);
            }
        }

        /// <summary>
        /// From header, in $
        /// </summary>
        public int BarcodeBearerBarsWidthMultiplier
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_BBARWIDTHX, 2);
            }
            set
            {
                SetProperty(PROP_BARCODE_BBARWIDTHX, value);
            }
        }


        /// <summary>
        /// Written with SetPropertySilent rather than SetProperty, as are the quiet zone width and
        /// the DPI correction.
        /// </summary>
        public string BarcodeDecodedText
        {
            get
            {
                return _properties.GetProperty(PROP_DECODEDTEXT, string.Empty);
            }
            set
            {
                SetPropertySilent(PROP_DECODEDTEXT, value);
            }
        }


        /// <summary>
        /// From header, in boolean
        /// </summary>
        public bool BarcodeCheckDigit
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_CHECKDIGIT, false);
            }
            set
            {
                SetProperty(PROP_BARCODE_CHECKDIGIT, value);
            }
        }

        /// <summary>
        /// From header, in boolean
        /// </summary>
        public bool BarcodeDisplayCheckDigit
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_DISPLAYCHECKDIGIT, false);
            }
            set
            {
                SetProperty(PROP_BARCODE_DISPLAYCHECKDIGIT, value);
            }
        }


        /// <summary>
        /// From header, in boolean
        /// </summary>
        public bool BarcodeDisplayStartStopChar
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_DISPLAYSTARTSTOPCHAR, true);
            }
            set
            {
                SetProperty(PROP_BARCODE_DISPLAYSTARTSTOPCHAR, value);
            }
        }

        /// <summary>
        /// From header, in $(px)
        /// </summary>
        public int BarcodeQuietZone
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_QZONEWIDTH, 0);
            }
            private set
            {
                SetPropertySilent(PROP_BARCODE_QZONEWIDTH, value);
            }
        }

        /// <summary>
        /// Read by InternalUpdateBarcodeProperties: when the barcode has no border, this flag or
        /// the printer type's trim setting zeroes the quiet zone for most symbologies.
        /// </summary>
        public bool TrimQuietZone
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_TRIMQZONEWIDTH, false);
            }
            set
            {
                SetProperty(PROP_BARCODE_TRIMQZONEWIDTH, value);
            }
        }


        /// <summary>
        /// NormalizeElementProperties removes this key when it is 0, so only non-zero corrections
        /// are kept in exported or compared property lists.
        /// </summary>
        public int DpiCorrection
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_DPICORRECTION, 0);
            }
            set
            {
                SetPropertySilent(PROP_BARCODE_DPICORRECTION, value);
            }
        } 



        /// <summary>
        /// scaling ratio of certain type of barcode ($1 = 100%)
        /// 0 means to use NarrowBar size setting
        /// </summary>
        public float Scaling
        {
            get
            {
                return (float) _properties.GetFloatProperty(PROP_BARCODE_SCALING, 0);
            }
            set
            {
                SetProperty(PROP_BARCODE_SCALING, value);
            }
        }

        #endregion


        #region Extra Dynamic Properties

        /// <summary>
        /// Both Codabar terminators default to "A" when nothing is stored.
        /// </summary>
        public string CodaBarStartCharacter
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_CODABAR_STARTCHAR, "A");
            }
            set
            {
                SetProperty(PROP_BARCODE_CODABAR_STARTCHAR, value);
            }
        }

        public string CodaBarStopCharacter
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_CODABAR_STOPCHAR, "A");
            }
            set
            {
                SetProperty(PROP_BARCODE_CODABAR_STOPCHAR, value);
            }
        }




        /// <summary>
        /// Stored as the enum name. A missing value or text that Enum.TryParse rejects (the match
        /// is case-sensitive) falls back to default(Code128), and that same default's name is the
        /// getter's default string.
        /// </summary>
        public Code128 Code128CharacterSet 
        {
            get
            {
                Code128 code128=default(Code128);
                string str = _properties.GetProperty(PROP_BARCODE_CODE128_CHARSET, code128.ToString());
                if (!Enum.TryParse<Code128>(str, out code128)) code128 = default(Code128);
                return code128;
            }
            set
            {
                SetProperty(PROP_BARCODE_CODE128_CHARSET, value.ToString());
            }
        }



        /// <summary>
        /// ValidateBarcodeData checks ConsSmalls, then PIATS, then UCC128, so if more than one of
        /// these flags is true, the first one in that order decides the data length.
        /// </summary>
        public bool GS1128ConsSmalls 
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_GS1128_CONSSMALLS, false);
            }
            set
            {
                SetProperty(PROP_BARCODE_GS1128_CONSSMALLS, value);
            }
        }

        public bool GS1128PIATS 
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_GS1128_PIATS, false);
            }
            set
            {
                SetProperty(PROP_BARCODE_GS1128_PIATS, value);
            }
        }

        public bool GS1128UCC128 
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_GS1128_UCC128, false);
            }
            set
            {
                SetProperty(PROP_BARCODE_GS1128_UCC128, value);
            }
        }


        /// <summary>
        /// Kept as free text; the default name "OneMod10" is what is read when nothing is stored.
        /// </summary>
        public string MSIChecksum 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_MSI_CHECKSUM, "OneMod10");
            }
            set
            {
                SetProperty(PROP_BARCODE_MSI_CHECKSUM, value);
            }
        }


        /// <summary>
        /// DataMatrix mode and format are free text that default to "Auto"; nothing here checks
        /// them.
        /// </summary>
        public string DataMatrixEncodingMode 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_DATAMATRIX_MODE, "Auto");
            }
            set
            {
                SetProperty(PROP_BARCODE_DATAMATRIX_MODE, value);
            }
        }
        public string DataMatrixFormat 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_DATAMATRIX_FORMAT, "Auto");
            }
            set
            {
                SetProperty(PROP_BARCODE_DATAMATRIX_FORMAT, value);
            }
        }
        /// <summary>
        /// GenerateOriginalBitmap mirrors the drawn bitmap when this is true and the symbology is
        /// DataMatrix or GS1 DataMatrix.
        /// </summary>
        public bool DataMatrixMirror 
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_DATAMATRIX_MIRROR, false);
            }
            set
            {
                SetProperty(PROP_BARCODE_DATAMATRIX_MIRROR, value);
            }
        }

        /// <summary>
        /// PDF417 columns and rows both default to 3.
        /// </summary>
        public int PDF417Columns 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_PDF417_COLUMNS, 3);
            }
            set
            {
                SetProperty(PROP_BARCODE_PDF417_COLUMNS, value);
            }
        }
        public int PDF417Rows 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_PDF417_ROWS, 3);
            }
            set
            {
                SetProperty(PROP_BARCODE_PDF417_ROWS, value);
            }
        }
        public int PDF417ECLevel 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_PDF417_ECLEVEL, 0);
            }
            set
            {
                SetProperty(PROP_BARCODE_PDF417_ECLEVEL, value);
            }
        }


        /// <summary>
        /// Compared as exact strings in ValidateBarcodeData: "Numeric", "Text" and, for Micro
        /// PDF417, "Binary" select filters and limits; any other value, including "Auto", only
        /// truncates.
        /// </summary>
        public string PDF417CompactionType 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_PDF417_COMPACTION, "Auto");
            }
            set
            {
                SetProperty(PROP_BARCODE_PDF417_COMPACTION, value);
            }
        }

        /// <summary>
        /// Uses a literal key that is in none of the property arrays, so GetValidPropertyNameList
        /// does not list it and RemoveUnNecessaryBarcodeProperties does not strip it.
        /// </summary>
        public bool PDF417Truncated
        {
            get
            {
                return _properties.GetBoolProperty("PDF417 Truncated", false);
            }
            set
            {
                SetProperty("PDF417 Truncated", value);
            }
        }


        /// <summary>
        /// min length of MacroPDF is 1(not 0) ref to Neodynamic
        /// </summary>
        public string PDF417FileID 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_PDF417_FILEID, "000");
            }
            set
            {
                SetProperty(PROP_BARCODE_PDF417_FILEID, value);
            }
        }


        /// <summary>
        /// Segment count defaults to 1 and segment index to 0.
        /// </summary>
        public int PDF417SegmentCount 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_PDF417_SEGMENTCOUNT, 1);
            }
            set
            {
                SetProperty(PROP_BARCODE_PDF417_SEGMENTCOUNT, value);
            }
        }

        public int PDF417SegmentIndex 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_PDF417_SEGMENTINDEX, 0);
            }
            set
            {
                SetProperty(PROP_BARCODE_PDF417_SEGMENTINDEX, value);
            }
        }

        public string PDF417Version 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_PDF417_VERSION, "Auto");
            }
            set
            {
                SetProperty(PROP_BARCODE_PDF417_VERSION, value);
            }
        }

        /// <summary>
        /// QR encoding mode and version default to "Auto", and the error-correction level defaults
        /// to "M".
        /// </summary>
        public string QRCodeEncodingMode 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_QRCODE_ENCODING, "Auto");
            }
            set
            {
                SetProperty(PROP_BARCODE_QRCODE_ENCODING, value);
            }
        }

        public string QRCodeECLevel 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_QRCODE_ECLEVEL, "M");
            }
            set
            {
                SetProperty(PROP_BARCODE_QRCODE_ECLEVEL, value);
            }
        }

        public string QRCodeVersion 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_QRCODE_VERSION, "Auto");
            }
            set
            {
                SetProperty(PROP_BARCODE_QRCODE_VERSION, value);
            }
        }

        public string MicroQRCodeVersion 
        {
            get
            {
                return _properties.GetProperty(PROP_BARCODE_QRCODE_MICROVERSION, "Auto");
            }
            set
            {
                SetProperty(PROP_BARCODE_QRCODE_MICROVERSION, value);
            }
        }

        /// <summary>
        /// Defaults to 4 segments per row; its key is not in any property group.
        /// </summary>
        public int GS1DBExpStackedSegPerRow 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_GS1DBEXPSTACKED_SEGPERROW, 4);
            }
            set
            {
                SetProperty(PROP_BARCODE_GS1DBEXPSTACKED_SEGPERROW, value);
            }
        }

        /// <summary>
        /// Guard bars default to on.
        /// </summary>
        public bool GuardBars 
        {
            get
            {
                return _properties.GetBoolProperty(PROP_BARCODE_EANUPC_GUARDBARS, true);
            }
            set
            {
                SetProperty(PROP_BARCODE_EANUPC_GUARDBARS, value);
            }
        }
        /// <summary>
        /// With nothing stored, the default is the current BarcodeHeight, so the guard bar height
        /// follows the bar height until it is set explicitly.
        /// </summary>
        public int GuardBarsHeight 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_EANUPC_GUARDBARSHEIGHT, BarcodeHeight);
            }
            set
            {
                SetProperty(PROP_BARCODE_EANUPC_GUARDBARSHEIGHT, value);
            }
        }
        /// <summary>
        /// Defaults to 0; separation and top margin of the supplement both default to 10.
        /// </summary>
        public int EANUPCSupplementDigits 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_EANUPC_SUPPLEMENT, 0);
            }
            set
            {
                SetProperty(PROP_BARCODE_EANUPC_SUPPLEMENT, value);
            }
        }
        public int EANUPCSupplementSeparation 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_EANUPC_SUPPLEMENTSEPARATION, 10);
            }
            set
            {
                SetProperty(PROP_BARCODE_EANUPC_SUPPLEMENTSEPARATION, value);
            }
        }
        public int EANUPCSupplementTopMargin 
        {
            get
            {
                return _properties.GetIntProperty(PROP_BARCODE_EANUPC_SUPPLEMENTTOPMARGIN, 10);
            }
            set
            {
                SetProperty(PROP_BARCODE_EANUPC_SUPPLEMENTTOPMARGIN, value);
            }
        }
  #endregion


        #region Public Methods

        /// <summary>
        /// Checks the element's current symbology.
        /// </summary>
        public bool IsBarcodeSupportedByPrinter()
        {
            return IsBarcodeSupportedByPrinter(BarcodeSymbology);
        }

        /// <summary>
        /// False when there is no printhead data; otherwise the printer configuration decides.
        /// ForeColor, AllowEmbed, IsDataValid and the quiet zone calculation all depend on this
        /// answer.
        /// </summary>
        public bool IsBarcodeSupportedByPrinter(BarcodeSymbologyEnum symbology)
        {
            bool fOK=false;
            if (_printheadData != null)
            {
                fOK=_printheadData.Printhead.Printer.Configuration.IsBarcodeSupported(symbology, this); // let Configuration to ask (in ReplyData) printer
            }
            return fOK;
        }
        #endregion


        #region 

        # region Overrides
        /// <summary>
        /// Returns the shared static IdPrefix.
        /// </summary>
        public override string ElementIdPrefix
        {
            get { return IdPrefix; }
        }


        /// <summary>
        /// Data attribute from Text Element is used to store initial barcode value, now merge with Text Alias Prop
        /// </summary>
        public override string DefaultData
        {
            // Comes from the cached BarcodeSetting, so it needs UpdateInternalData to have run at
            // least once.
            get { return BarcodeSetting.DefaultData; }
        }

        public override char PlaceHolderCharacter
        {
            get { return '\0'; }
        }

        public override bool SupportMultiLine
        {
            get
            {
                return BarcodeSetting.AllowMultipleLine;
            }
        }

        public override bool SupportTrimWhitespace
        {
            get { return false; }
        }


        /// <summary>
        /// The two theme colors let the canvas show which barcodes the printer draws itself and
        /// which are sent as bitmaps.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                // normally is black, invert should work on it
                if (IsBarcodeSupportedByPrinter()) return ElementModel.PaintTheme.BarcodeElementColor;
                else return ElementModel.PaintTheme.BitmapBarcodeElementColor;
            }
        }

        /// <summary>
        /// Static elements use the inherited rotation list. Other elements use the setting's
        /// rotations when the printer supports barcode symbols, or the inherited list if no setting
        /// is loaded yet, and only 0 otherwise. ValidateElementProperties resets any rotation not
        /// in this list to 0.
        /// </summary>
        public override int[] AllowedRotationValues
        {
            get
            {
                if (ElementType == ElementTypeEnum.Static) return SupportedRotationValues;
                if (PrintheadData != null && PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.BarcodeSymbol))
                {
                    if (BarcodeSetting == null) return SupportedRotationValues;
                    return BarcodeSetting.RotationValues;
                }
                return new int[] { 0 };
            }
        }



        /// <summary>
        /// Allowed only if the base allows it and the element is static, or the host setting for
        /// barcode invert/inverse is on.
        /// </summary>
        public override bool AllowInvert
        {
            // ~C for static barcode, mono printer only support reverse, support isbn, maybe all
            // ^FR for database barcode, Bridge not support
            get { return base.AllowInvert && (IsStaticElement(true) || Host.Settings.BarcodeInvertInverseEnabled); }
        }

        /// <summary>
        /// The printer feature check is reached only when the first two conditions are false, and
        /// it reads _printheadData without a null check.
        /// </summary>
        public override bool AllowInverse
        {
            // ~R for mono-printer, auto or static
            // ^FR for Bridge-printer, ^PR. Bridge not support statci barcode whose data are NonAscii
            get
            {
                return base.AllowInverse &&
                    (IsStaticElement(true) || Host.Settings.BarcodeInvertInverseEnabled || (_printheadData.PrinterData.Printer.IsFeatureSupported(PrinterFeatureEnum.BarcodeInverse)));
            }
        }
        /// <summary>
        /// Embedding is tied to whether the printer can draw this symbology itself.
        /// </summary>
        public override bool AllowEmbed
        {
            get
            {
                return IsBarcodeSupportedByPrinter();
            }
        }

        /// <summary>
        /// sub-module need implement, since some barcodes alwayw be hollow
        /// </summary>
        public override bool AllowTint
        {
            get
            {
                return _printheadData.Printhead.Printer.SupportLighterElement || IsStaticElement(false) && Host.Settings.AllowElementTint;
            }
        }

        /// <summary>
        /// BarcodeElementModel, ^BY,w,r,h$
        /// </summary>
        public override bool AllowPrintheadSpan
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// For now, Data Attribute of Split Barcode Element will always be the true value
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool CheckSameSplitElement(ElementModel element)
        {
            if (base.CheckSameSplitElement(element))
            {
                BarcodeElementModel barcodeElement=element as BarcodeElementModel;
                 
                return (
                        BarcodeSymbology == barcodeElement.BarcodeSymbology &&
                        BarcodeRatio == barcodeElement.BarcodeRatio &&
                        BarcodeNarrowBar == barcodeElement.BarcodeNarrowBar &&
                        BarcodeSpreadFactor == barcodeElement.BarcodeSpreadFactor &&
                        BarcodeHeight == barcodeElement.BarcodeHeight &&
                        BarcodeTextPosition == barcodeElement.BarcodeTextPosition &&
                        BarcodeBearerBars == barcodeElement.BarcodeBearerBars
                       );
            }
            else return false;
        }

        /// <summary>
        /// Writes the default symbology straight into _properties after the base reset, so it does
        /// not go through SetProperty or UpdateElementType.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            _properties.SetProperty(PROP_BARCODE_SYMBOLOGY, DefaultBarcodeSymbology);
        }

        /// <summary>
        /// The copy shares the same printhead data; Copy then brings over the element's state.
        /// </summary>
        public override ElementModel DuplicateObject()
        {
            BarcodeElementModel barcode=new BarcodeElementModel(_printheadData);
            barcode.Copy(this);

            return barcode;
        }

        /// <summary>
        /// Prefixes the base description with the symbology enum name, for example "Code128: ...".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: {1}", BarcodeSymbology, base.ToString());
        }

        /// <summary>
        /// Always true for barcodes.
        /// </summary>
        public override bool SupportTrueTypeFont
        {
            get { return true; }
        }

        #endregion         

        /// <summary>
        /// used to get the true max size for barcode, take printer's paper size and min barcode size into account
        /// override, need also canvas size
        /// </summary>
        /// <returns></returns>
        public override Size GetResizingMaxSize(Size canvasSize)
        {
            Size minSize = GetResizingMinSize(canvasSize);
            Size maxSize = canvasSize;

            if (maxSize.Width < minSize.Width) maxSize.Width = minSize.Width;
            if (maxSize.Height < minSize.Height) maxSize.Height = minSize.Height;
            if (!canvasSize.IsEmpty)
            {
                if (maxSize.Width > canvasSize.Width) maxSize.Width = canvasSize.Width;
                if (maxSize.Height > canvasSize.Height) maxSize.Height = canvasSize.Height;
            }

            BarcodeSymbologyEnum symbology = BarcodeSymbology;
            // Only the matrix symbologies listed here are squared; PDF417 and the linear codes
            // keep the rectangle.
            switch (symbology)
            {
                case BarcodeSymbologyEnum.QRCode:
                case BarcodeSymbologyEnum.MicroQRCode:
                case BarcodeSymbologyEnum.GS1QRCode:
                case BarcodeSymbologyEnum.HibcPasQRCode:
                case BarcodeSymbologyEnum.HibcLicQRCode:
                case BarcodeSymbologyEnum.DataMatrix:
                case BarcodeSymbologyEnum.GS1DataMatrix:
                case BarcodeSymbologyEnum.AztecCode:
                case BarcodeSymbologyEnum.HanXinCode:
                    if (maxSize.Height < maxSize.Width)
                        maxSize.Width = maxSize.Height;
                    else
                        maxSize.Height = maxSize.Width;
                    break;
            }
            return maxSize;
        }

        /// <summary>
        /// Gets whether the element's Data is valid, based on the Data, Start, Stop
        /// and any checked fields in the Barcode tab of the property dialog
        /// </summary>
        /// <returns></returns>
        public override bool IsDataValid
        {
            // Checks, in order: the drawing helper's support for the symbology, then embedded
            // elements in the data, then the helper's own data check. The reason for a failure, or
            // an empty string on success, is always copied into _renderingInfo.
            get
            {
                bool fOk=false;
                BarcodeSymbologyEnum symbology=BarcodeSymbology;
                string errorReason=string.Empty;

                // An unsupported symbology returns false with an empty reason, since none of the
                // checks below run.
                fOk=BarcodeNeoDynamicHelper.IsSupported(symbology);
                if (fOk)
                {
                    if (PrintheadData != null)
                    {
                        List<ElementModel> embededElements = PrintheadData.GetEmbeddedElementList(Data, null);

                        if (embededElements.Count > 0)
                        {
                            // Embedded dynamic data needs a printer-drawn barcode; a bitmap
                            // barcode cannot take it.
                            if (!IsBarcodeSupportedByPrinter(symbology))
                            {
                                fOk = false;
                                errorReason = ThisUtils.GetResourceString("BARCODE_ERROR_BITMAPBARCODECANTEMBED");
                            }
                            else if (BarcodeNeoDynamicHelper.IsPrinterSupportedFixedLengthBarcode(symbology))
                            {
                                foreach (ElementModel embededElement in embededElements)
                                {
                                    CounterElementModel counter = embededElement as CounterElementModel;
                                    // For fixed-length symbologies, an unpadded counter whose
                                    // start or stop is above 9 changes its digit count while
                                    // counting. A counter running 1 to 12 fails here, while 1 to 9
                                    // passes.
                                    if (counter != null && counter.Padding == PaddingEnum.None && (counter.Start > 9 || counter.Stop > 9))
                                    {
                                        fOk = false;
                                        errorReason = ThisUtils.GetResourceString("BARCODE_ERROR_VARLENCOUNTER_IN_FIXLENBARCODE", Id);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (fOk)
                    {
                        // The helper's data check runs only if the embedded-element checks passed,
                        // and its reason replaces any earlier value.
                        fOk=BarcodeNeoDynamicHelper.IsDataValid(this, out errorReason);
                    }
                }

                // Update rendering info, so if there's an error, we'll see it.
                _renderingInfo=errorReason;

                return fOk;
            }
        }

        /// <summary>
        /// Gets longest possible data, based on Min/Max Characters,  to fit psuedo data (i.e. date, counter, serial etc.)
        /// Try to calculate entire barcode and the width and height of barcode 
        /// </summary>
        public override string GetLongestDisplayData(ElementDisplayFormatEnum format, FontData fontData)
        {
            string preCalcData=GetLongestDisplayData(format, fontData, '0', true);   //fill the min-max limit data with 0s

            if(ElementType!=ElementTypeEnum.DatabaseField)
            {    
                // for static data, initial barocde, may contains # 
                preCalcData = preCalcData.Replace(MaskCharToCalculateWidth, '0');    
            }            

            preCalcData=PrintheadData.GetElementPreviewData(this, preCalcData, false);

            if (ElementType == ElementTypeEnum.AutoData || ElementType == ElementTypeEnum.DatabaseField || ElementType == ElementTypeEnum.UserData)
            {
                // extendedData is null here, so GS1-128 type and the Interleaved 2 of 5 check
                // digit come from the element's own properties.
                preCalcData = ValidateBarcodeData(preCalcData, BarcodeSymbology, null);
            }

            return preCalcData;
        }

        /// <summary>
        /// For a database field with preview data present, an empty preview result blanks the
        /// display. Otherwise, for symbologies without a fixed length and with no preview data, the
        /// longest possible data is used when it is longer, so layout reserves room for the widest
        /// value.
        /// </summary>
        public override string GetDisplayData(ElementDisplayFormatEnum format)
        {
            string str = base.GetDisplayData(format);
            if (!string.IsNullOrEmpty(DatabaseField) && !string.IsNullOrEmpty(PrintheadData.PrinterData.PreviewData))
            {
                string previewData = PrintheadData.GetElementPreviewData(this, string.Empty, false);
                if (string.IsNullOrEmpty(previewData))
                {
                    str = string.Empty;
                }
            }
            else if (!IsLengthSensitiveBarcode(BarcodeSymbology) && string.IsNullOrEmpty(PrintheadData.PrinterData.PreviewData))
            {
                string strLongest = GetLongestDisplayData(format, FontData);
                if (strLongest.Length > str.Length)
                {
                    str = strLongest;
                }
            }


            return str;
        }

        /// <summary>
        /// return true for GS1 barcodes and barcodes whose data length is fixed
        /// </summary>
        /// <param name="symbology"></param>
        /// <returns></returns>
        protected bool IsLengthSensitiveBarcode(BarcodeSymbologyEnum symbology)
        {
            if (symbology.ToString().StartsWith("GS1")) return true;

            return (Array.IndexOf(_lengthSenstiveBarcode, symbology) >= 0);
        }

        protected override Size GetPreCalculatedSize(ElementDisplayFormatEnum format)
        {
            return Size.Empty;   //unknown
        }

        /// <summary>
        /// Empty for barcodes.
        /// </summary>
        protected override string GetIncludedChars()
        {
            return string.Empty;
        }

        /// Called from GenerateBitmap
        /// forms a complete barcode data
        protected override Bitmap GenerateOriginalBitmap(ElementDisplayFormatEnum format)
        {
            Bitmap bitmap=null;
            string errorReason=string.Empty;

            string data = GetDisplayData(ElementDisplayFormatEnum.RealData);

            string descriptor=string.Empty;
            BarcodeSymbologyEnum symbology = BarcodeSymbology;

            if (data == string.Empty)
            {
                errorReason = ThisUtils.GetResourceString("ELEMENTMODEL_BARCODE_INVALIDDATA", Id);
            }
            else
            {
                // calculate quietzone width etc
                InternalUpdateBarcodeProperties();

                if (BarcodeNeoDynamicHelper.IsSupported(symbology))
                {
                    bitmap = BarcodeNeoDynamicHelper.GenerateBarcodeImage(this, data, out descriptor, out errorReason);
                    // Mirroring applies only to a drawn bitmap of the two DataMatrix symbologies,
                    // and only when DataMatrixMirror is set.
                    if (bitmap != null && (symbology==BarcodeSymbologyEnum.DataMatrix || symbology==BarcodeSymbologyEnum.GS1DataMatrix) &&DataMatrixMirror)
                    {
                        MonoBitmapDotMatrixHelper.MirrorBitmap(bitmap);
                    }

                    // A negative MaxHeight in the setting makes the drawn bitmap's height the
                    // stored bar height, written silently.
                    if (bitmap != null && BarcodeSetting.MaxHeight<0)
                    {
                        SetPropertySilent(PROP_BARCODE_HEIGHT,bitmap.Height);  // see TextElementTest::_22
                    }
                }
                else
                {
                    // The text includes the enum name, so it is not looked up as a resource.
                    errorReason = "Not supported barcode symbology - " + symbology.ToString();    // unknown barcode symbology
                }
            }

            // for preview
            if (errorReason != string.Empty)
            {
                _renderingInfo = errorReason;
            }
            else
            {
                _renderingInfo = descriptor + "\n\n" + GenerateBarcodeSymbologyDescription(symbology);
            }

            return bitmap;
        }

        /// <summary>
        /// only called from PrintheadData.GetElementPreviewData, so to get the actual compose data asked to validate
        /// the attribute of Text element Data be reset to the raw form if call validateBarcode on it
        /// if the string is changed due to some reason, the Data will be reset to the string
        /// </summary>
        public string ValidateBarcodeData(string rawDisplayData, BarcodeSymbologyEnum barcodeSymbology, object extendedData)
        {
            List<string> reasons = new List<string>();

            string barcodeData = rawDisplayData;

            // trim only left 2D composite code
            string baseCode, composite, supplement;
            SplitBarcodeCode(barcodeSymbology, barcodeData, out baseCode, out composite, out supplement);

            int maxLength;
            string originalBaseCode = baseCode;
            string originalComposite = composite;
            string originalSupplement = supplement;



            // based on the chars, modify in the most conservative way

            // if there's any composite code, compress it first
            if (composite != string.Empty)
            {
                // The composite limit depends on the suffix: 56 characters for CC-A, 338 for CC-B,
                // and 2361 otherwise.
                if (barcodeSymbology.ToString().EndsWith("CCA")) maxLength = 56;
                else if (barcodeSymbology.ToString().EndsWith("CCB")) maxLength = 338;
                else maxLength = 2361;

                // Gs1128 composite
                composite = ValidateBarcodeForGS1128(composite, maxLength);
                // The truncation message is added only when the original was longer than the
                // limit; the next check compares against the original cut to that limit, so only
                // removed characters are reported there.
                if (originalComposite.Length > maxLength)
                {
                    reasons.Add(string.Format("2D Composite Code truncated to {0} digits.", maxLength));
                }
                if (!(composite.Equals(GeneralUtility.Left(originalComposite, maxLength))))
                {
                    reasons.Add("Invalid character in 2D Composite Code removed.");
                }
            }

            // supplement
            if (!string.IsNullOrEmpty(supplement))
            {
                // The target length is set by the raw length, which still counts non-digits: more
                // than 2 characters gives 5 digits, otherwise 2, padded with leading zeros. "123"
                // becomes "00123", "7" becomes "07", and "123456" becomes "12345".
                supplement = BarcodeElementModel.ValidateBarcodeInFixLengthDigits(supplement, supplement.Length > 2 ? 5 : 2, true);
                if (!(supplement.Equals(originalSupplement)))
                {
                    reasons.Add(string.Format("Invalid Supplement Code \"{0}\" modified.", originalSupplement));
                }
            }


            // then modify base code
            maxLength = -1;
            // Symbologies not listed keep their base code as is, and maxLength stays -1 for those
            // that do not set it.
            switch (barcodeSymbology)
            {
                case BarcodeSymbologyEnum.Codabar:
                    // Codabar keeps only digits, with no length limit.
                    baseCode = BarcodeElementModel.ValidateBarcodeInFixLengthDigits(baseCode, -1, false);
                    break;
                case BarcodeSymbologyEnum.Code128:
                    // Code 128 keeps printable ASCII, 32 to 126, with no length limit.
                    baseCode = BarcodeElementModel.ValidateBarcodeInASCII(baseCode, -1, false);
                    break;
                case BarcodeSymbologyEnum.Code39:
                case BarcodeSymbologyEnum.Code93:   // same as Code39 just a different check sum can be used for Code93
                    // Both share the GS1-128 whitelist rather than Code39SupportedChars.
                    baseCode = BarcodeElementModel.ValidateBarcodeInCharList(baseCode, -1, GS1128SupportedChars);
                    break;
                case BarcodeSymbologyEnum.Ean8:
                case BarcodeSymbologyEnum.Ean8CCA:
                case BarcodeSymbologyEnum.Ean8CCB:
                    // Seven digits with trailing zero padding, so "123" becomes "1230000"; EAN-13
                    // below uses 12, UPC-A 11, and ITF-14 and SCC-14 13.
                    maxLength = 7;
                    baseCode = BarcodeElementModel.ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.Ean13:
                case BarcodeSymbologyEnum.Ean13CCA:
                case BarcodeSymbologyEnum.Ean13CCB:
                    maxLength = 12;
                    baseCode = BarcodeElementModel.ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.GS1128:
                    // supposed to include all choice
                    GS1128BarcodeTypeEnum GS1128Type = GS1128BarcodeTypeEnum.Standard;
                    // The flags are read only when the caller gives no type; a non-null
                    // extendedData must be a GS1128BarcodeTypeEnum, or the cast throws.
                    if (extendedData == null)
                    {
                        if (GS1128ConsSmalls) GS1128Type = GS1128BarcodeTypeEnum.ConsSmalls;
                        else if (GS1128PIATS) GS1128Type = GS1128BarcodeTypeEnum.PIATS;
                        else if (GS1128UCC128) GS1128Type = GS1128BarcodeTypeEnum.UCC128;
                    }
                    else GS1128Type = (GS1128BarcodeTypeEnum)extendedData;

                    // vaidate for different usage, the Data attribute of barcode will be replaced accordingly if changed
                    if (GS1128Type == GS1128BarcodeTypeEnum.ConsSmalls) maxLength = 21;
                    else if (GS1128Type == GS1128BarcodeTypeEnum.PIATS) maxLength = 20;
                    else if (GS1128Type == GS1128BarcodeTypeEnum.UCC128) maxLength = 17;
                    // The ConsSmalls, PIATS and UCC128 types become fixed-length digit strings of
                    // 21, 20 or 17, and any supplement is dropped. Standard keeps maxLength -1 and
                    // only filters characters.
                    if (maxLength > 0)
                    {
                        baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                        if (supplement!=string.Empty)
                        {
                            reasons.Add("Supplement not supported and removed.");
                            supplement=string.Empty;
                        }
                    }
                    else
                    {
                        baseCode = ValidateBarcodeForGS1128(baseCode, -1);
                    }
                    break;
                case BarcodeSymbologyEnum.GS1128CCA:
                case BarcodeSymbologyEnum.GS1128CCB:
                case BarcodeSymbologyEnum.GS1128CCC:
                    baseCode = ValidateBarcodeForGS1128(baseCode, -1);
                    break;
                case BarcodeSymbologyEnum.GS1DataBarOmnidirectional:
                case BarcodeSymbologyEnum.GS1DataBarTruncated:
                case BarcodeSymbologyEnum.GS1DataBarStacked:
                case BarcodeSymbologyEnum.GS1DataBarStackedOmnidirectional:
                case BarcodeSymbologyEnum.GS1DataBarLimited:
                case BarcodeSymbologyEnum.GS1DataBarOmnidirectionalCCA:
                case BarcodeSymbologyEnum.GS1DataBarOmnidirectionalCCB:
                case BarcodeSymbologyEnum.GS1DataBarTruncatedCCA:
                case BarcodeSymbologyEnum.GS1DataBarTruncatedCCB:
                case BarcodeSymbologyEnum.GS1DataBarStackedCCA:
                case BarcodeSymbologyEnum.GS1DataBarStackedCCB:
                case BarcodeSymbologyEnum.GS1DataBarStackedOmnidirectionalCCA:
                case BarcodeSymbologyEnum.GS1DataBarStackedOmnidirectionalCCB:
                case BarcodeSymbologyEnum.GS1DataBarLimitedCCA:
                case BarcodeSymbologyEnum.GS1DataBarLimitedCCB:
                    // Exactly 13 digits, padded at the front: "42" becomes "0000000000042".
                    maxLength = 13;
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, true);
                    break;
                case BarcodeSymbologyEnum.GS1DataBarExpanded:
                case BarcodeSymbologyEnum.GS1DataBarExpandedCCA:
                case BarcodeSymbologyEnum.GS1DataBarExpandedCCB:
                case BarcodeSymbologyEnum.GS1DataBarExpandedStacked:
                case BarcodeSymbologyEnum.GS1DataBarExpandedStackedCCA:
                case BarcodeSymbologyEnum.GS1DataBarExpandedStackedCCB:
                    // Expanded forms keep printable ASCII up to 41 characters instead of fixed
                    // digits.
                    maxLength = 41;
                    baseCode = ValidateBarcodeInASCII(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.Interleaved2of5:
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, -1, false);
                    // A leading '0' is added so that the digits, plus the check digit when one is
                    // added, make an even count: "123" without a check digit becomes "0123", and
                    // "1234" with one becomes "01234".
                    bool fAddCheck = BarcodeCheckDigit;
                    if (extendedData != null) fAddCheck = (bool)extendedData;
                    if ((!fAddCheck && (baseCode.Length % 2) == 1) || (fAddCheck && (baseCode.Length % 2) == 0))
                    {
                        baseCode = '0' + baseCode;
                    }
                    break;
                case BarcodeSymbologyEnum.Itf14:
                    maxLength = 13;
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.Msi:
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, -1, false);
                    break;
                case BarcodeSymbologyEnum.Scc14:
                    maxLength = 13;
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.Sscc18:
                    maxLength = 17;
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.UpcACCA:
                case BarcodeSymbologyEnum.UpcACCB:
                    maxLength = 11;
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.UpcE:
                case BarcodeSymbologyEnum.UpcECCA:
                case BarcodeSymbologyEnum.UpcECCB:
                    // The raw length decides, counting any non-digits: exactly 6 characters keeps
                    // the short form, anything else is made 11 digits, so "12345" becomes
                    // "12345000000".
                    maxLength = (baseCode.Length == 6 ? 6 : 11);
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.UspsIntelligentMail:
                    // zip 5, zip+4, zip+5... (0|20|25|26|29|31)
                    maxLength = 31;
                    // The target length is chosen from 20, 25, 29 and 31 by the raw length, and
                    // the data is then padded with trailing zeros or cut to fit. Example: 22 raw
                    // characters give 25, so three zeros are appended. 30 or more give 31, and
                    // anything longer is cut to 31.
                    if(baseCode.Length<=20) maxLength=20;
                    else if(baseCode.Length<=25) maxLength=25;
                    else if(baseCode.Length<=29) maxLength=29;
                    else maxLength=31;
                    baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    break;
                case BarcodeSymbologyEnum.DataMatrix:
                case BarcodeSymbologyEnum.GS1DataMatrix:
                    // DataMatrix and QR Code are cut to 1000 characters with no character filter.
                    maxLength = 1000;
                    baseCode = GeneralUtility.Left(baseCode, maxLength);
                    break;
                case BarcodeSymbologyEnum.Pdf417:
                case BarcodeSymbologyEnum.CompactPdf417:
                case BarcodeSymbologyEnum.MacroPdf417:
                    maxLength = 1000;
                    // The compaction type picks the filter: digits for "Numeric", printable ASCII
                    // for "Text", and a plain cut to 1000 for anything else.
                    if (PDF417CompactionType == "Numeric") baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    else if (PDF417CompactionType == "Text") baseCode = ValidateBarcodeInASCII(baseCode, maxLength, false);
                    else baseCode = GeneralUtility.Left(baseCode, maxLength);
                    break;
                case BarcodeSymbologyEnum.MicroPdf417:
                    // Micro PDF417 limits depend on compaction: 250 for "Text", 366 digits for
                    // "Numeric", 150 for "Binary", and 250 otherwise.
                    if (PDF417CompactionType == "Text")
                    {
                        maxLength = 250;
                        baseCode = ValidateBarcodeInASCII(baseCode, maxLength, false);
                    }
                    else if (PDF417CompactionType == "Numeric")
                    {
                        maxLength = 366;
                        baseCode = ValidateBarcodeInFixLengthDigits(baseCode, maxLength, false);
                    }
                    else 
                    {
                        if (PDF417CompactionType == "Binary") maxLength = 150;
                        else maxLength = 250;
                        baseCode = GeneralUtility.Left(baseCode, maxLength);
                    }
                    break;
                case BarcodeSymbologyEnum.QRCode:
                case BarcodeSymbologyEnum.GS1QRCode:
                    maxLength = 1000;
                    baseCode = GeneralUtility.Left(baseCode, maxLength);
                    break;
                case BarcodeSymbologyEnum.MicroQRCode:
                    // Micro QR Code is cut to 35 characters with no filter.
                    maxLength = 35;
                    baseCode = GeneralUtility.Left(baseCode, maxLength);
                    break;
            }


            // note if maxLength is -1, length don't really matter
            if (maxLength > 0 && originalBaseCode.Length > maxLength)
            {
                // Measured against the raw base code, before filtering, so a long string of mostly
                // invalid characters can still report truncation.
                reasons.Add(string.Format("Data truncated to {0} chars.", maxLength));
            }

            // for those not checking length, compare the difference with original base code
            if (maxLength < 0) maxLength = originalBaseCode.Length;
            // Any difference counts, including padding, so a short EAN-13 input such as "123" also
            // adds this message.
            if (!(baseCode.Equals(GeneralUtility.Left(originalBaseCode, maxLength))))
            {
                reasons.Add("Invalid character removed.");
            }



            // A supplement cleared in the GS1-128 branch is left out here.
            return GenerateBarcodeData(baseCode, composite, supplement);
        }

        /// <summary>
        /// this is validate at ElementModel level, while ValidateBarcodeData at BarcodeElementModel level
        /// though Neodynamic internally will validate before calc the size,,we still want keep data as original all the time other than internally
        /// called from textualpropwin.ok and text element.set()
        /// </summary>
        /// <param name="oldValues"></param>
        /// <param name="warnings"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        public override bool ValidateElement(PropertyList oldValues, List<string> warnings, List<string> errors)
        {
            // The base validation runs first and, as the base comment says, sizes and places the
            // barcode; everything after it needs printhead data.
            bool fOK = base.ValidateElement(oldValues, warnings, errors);   //this will calculate the size and position of barcode

            if (_printheadData != null)
            {
                // Clearing either flag sets the result to true, even when the base validation
                // returned false.
                if (!AllowInverse && Inverse)
                {
                    Inverse = false;
                    fOK = true;
                }
                if (!AllowInvert && Invert)
                {
                    Invert = false;
                    fOK = true;
                }

                BarcodeSetting setting= GetBarcodeSetting(BarcodeSymbology);
                PrinterTypeModel printerType = _printheadData.Printhead.Printer.PrinterType;


                // The minimum bar height is the larger of the printer type's and the symbology
                // setting's minimum.
                int minBarcodeHeight = printerType.MinBCHeight;
                if (minBarcodeHeight < setting.MinHeight) minBarcodeHeight = setting.MinHeight;


                int textHeight = 0;
                if (BarcodeTextPosition != BarcodeTextPositionEnum.None && FontData!=null)
                {
                    textHeight = FontData.Height;
                }

                // the Height is used for bar height, and its related text height
                if (BarcodeHeight < minBarcodeHeight || BarcodeHeight - textHeight < minBarcodeHeight)
                {
                    SetPropertySilent(PROP_BARCODE_HEIGHT, minBarcodeHeight+textHeight);
                }
            }
            return fOK;
        }

        /// <summary>
        /// Called from ElementModel.UpdateInternalData() when properties are set.
        /// Can be used to update internal data and perform validation based on the passed properties. 
        /// </summary>
        protected override void ValidateElementProperties(PropertyList properties)
        {
            // Works on the incoming property list, not on the element's current values, so the
            // symbology, height and text position below are the ones about to be applied.
            base.ValidateElementProperties(properties);        //show password, etc.... already done in Text Element

            string strSymbology = properties.GetProperty(PROP_BARCODE_SYMBOLOGY, string.Empty);
            BarcodeSymbologyEnum symbology = BarcodeSymbologyStringToEnum(strSymbology);


            // Gs1128Only remove, reinsert ^!21 on validate(called by textarea.keydown)
            switch (symbology)
            {
                case BarcodeSymbologyEnum.GS1128:
                case BarcodeSymbologyEnum.GS1128CCA:
                case BarcodeSymbologyEnum.GS1128CCB:
                case BarcodeSymbologyEnum.GS1128CCC:
                    // Repeatedly strips the prefix, or the prefix plus "21" when PIATS is set, so
                    // "^!^!123" becomes "123". With PIATS set, "^!123" is left as is because it
                    // does not start with the longer prefix.
                    string strdata = properties.GetProperty(PROP_DATA);

                    // remove leading ^! (or ^!21 for PIATS)
                    string strPIATS = GS1128AIPrefix;
                    if (properties.GetBoolProperty(PROP_BARCODE_GS1128_PIATS, false))
                    {
                        strPIATS += "21";
                    }

                    while (strdata.StartsWith(strPIATS))
                    {
                        strdata = strdata.Substring(strPIATS.Length);
                    }

                    properties.SetProperty(PROP_DATA, strdata);
                    break;
            }


            // Reset the Rotation if not supported, by Normalize in ElementModel

            // CALCULATE MIN HEIGHT
            BarcodeSetting barcodeSetting= GetBarcodeSetting(symbology);
            // There is no null check on _printheadData on this path, so it expects printhead data
            // to be present.
            PrinterTypeModel printerType = _printheadData.Printhead.Printer.PrinterType;


            int rotate=properties.GetIntProperty(PROP_ROTATION, 0);

            // AllowedRotationValues reflects the element's current type and cached setting, not
            // the incoming symbology.
            if (Array.IndexOf(AllowedRotationValues, rotate) < 0)
            {
                properties.SetProperty(PROP_ROTATION, 0);
            }



            int minBarcodeHeight = printerType.MinBCHeight;
            if (minBarcodeHeight < barcodeSetting.MinHeight) minBarcodeHeight = barcodeSetting.MinHeight;


            int height = properties.GetIntProperty(PROP_BARCODE_HEIGHT, 0);
            strSymbology = properties.GetProperty(PROP_BARCODE_TEXTPOSITION, string.Empty);
            BarcodeTextPositionEnum position=BarcodeTextPositionStringToEnum(strSymbology);

            // note text font index is separtate, they are independent
            // get the text height from new about to be sent font index
            // if for some reason, the about to set font has no height, use rather its old height, or zero
            int textHeight = 0;
            if (position != BarcodeTextPositionEnum.None)
            {
                // The text height comes from a "$hrtext_height" entry when it is positive.
                // Otherwise the font index, which is 1-based, is used against the printer font
                // list, so index 3 reads FontList[2]. The current FontData is the last choice.
                textHeight = properties.GetIntProperty("$hrtext_height", -1);
                if (textHeight <= 0)
                {
                    int fontIndex=properties.GetIntProperty(TextElementModel.PROP_TEXT_FONTINDEX,-1);
                    if(fontIndex>0 && fontIndex<=PrintheadData.PrinterData.FontList.Count)
                    {
                        textHeight=PrintheadData.PrinterData.FontList[fontIndex-1].Height;
                    }
                    else if(FontData!=null)
                    {
                        textHeight=FontData.Height;
                    }
                }
            }

            // Same rule as in ValidateElement, applied to the incoming list; a missing height
            // reads as 0 and so becomes the minimum plus the text height.
            if (height < minBarcodeHeight || height - textHeight < minBarcodeHeight)
            {
                properties.SetProperty(PROP_BARCODE_HEIGHT, minBarcodeHeight + textHeight);
            }



            // strSymbology could be empty when file fails to import
            BarcodeBearerBarsEnum barcodeBearerBars;
            strSymbology = properties.GetProperty(PROP_BARCODE_BEARERBARS, "None");
            barcodeBearerBars=BarcodeBearerBarsStringToEnum(strSymbology);

            // A bearer-bar value that the symbology setting does not allow is replaced with the
            // setting's default.
            if (barcodeSetting.BearerBarsValues.IndexOf(barcodeBearerBars) < 0)
            {
                barcodeBearerBars = barcodeSetting.DefaultBearerBars;
                properties.SetProperty(PROP_BARCODE_BEARERBARS, BarcodeBearerBarsEnumToString(barcodeBearerBars));
            }

            int multiplier = properties.GetIntProperty(PROP_BARCODE_BBARWIDTHX, 2);
            if (barcodeBearerBars != BarcodeBearerBarsEnum.None)
            {
                // Only used when bearer bars are on: 0 takes the setting's default, and the result
                // is clamped to the setting's range, so with a range of 1 to 4 a value of 7 is
                // stored as 4.
                if (multiplier==0) multiplier = barcodeSetting.DefaultBearerBarsMultiplier;
                if (multiplier < barcodeSetting.MinBearerBarsMultiplier) multiplier = barcodeSetting.MinBearerBarsMultiplier;
                if (multiplier > barcodeSetting.MaxBearerBarsMultiplier) multiplier = barcodeSetting.MaxBearerBarsMultiplier;
                properties.SetProperty(PROP_BARCODE_BBARWIDTHX, multiplier);
            }



            // TEXT POSITION
            if (barcodeSetting.TextPositionValues.IndexOf(position) < 0)
            {
                position = barcodeSetting.DefaultTextPosition;
                properties.SetProperty(PROP_BARCODE_TEXTPOSITION, BarcodeTextPositionEnumToString(position));
            }
        }

        protected override void UpdateInternalData(PropertyList properties, PropertyList oldProperties)
        {
            base.UpdateInternalData(properties, oldProperties);

            // The setting is fetched on the first call and again whenever the applied list
            // contains a symbology; BarcodeSymbology is read after the base call.
            if (BarcodeSetting == null || properties.Exists(PROP_BARCODE_SYMBOLOGY))
            {
                BarcodeSetting=GetBarcodeSetting(BarcodeSymbology);
            }
        }



        /// <summary>
        /// These properties are not common to all barcodes - likely only a few properties 
        /// should be there - We will perform some validation and clean up of barcode items 
        /// to ensure the correct properties are being saved This is part of TrimCommonAttributes
        ///  which is first called from FileHelper.ExportElement below the ApplyCommonElementFormat call
        /// The first call is from FileHelper.ImportElement to clean up the element before  import
        /// It is also called by IsSame methods to determine if 2 records are the same
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        protected override void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
        {
            base.NormalizeElementProperties(ref properties, includeRuntimeProperties);

            if (!includeRuntimeProperties)  // removed for branch and IsSame comparisons
            {
                RemoveUnNecessaryBarcodeProperties(ref properties);
            }


            if (properties.GetIntProperty(PROP_BARCODE_DPICORRECTION,0)==0)
            {
                properties.RemoveProperty(PROP_BARCODE_DPICORRECTION);
            }
            if (!properties.GetBoolProperty(PROP_BARCODE_DISPLAYCHECKDIGIT, false))
            {
                properties.RemoveProperty(PROP_BARCODE_DISPLAYCHECKDIGIT);
            }


            string strSymbology = properties.GetProperty(PROP_BARCODE_SYMBOLOGY, string.Empty);
            BarcodeSymbologyEnum symbology = BarcodeSymbologyStringToEnum(strSymbology);

            switch (symbology)
            {
                case BarcodeSymbologyEnum.GS1128:
                case BarcodeSymbologyEnum.GS1128CCA:
                case BarcodeSymbologyEnum.GS1128CCB:
                case BarcodeSymbologyEnum.GS1128CCC:
                    string strdata = properties.GetProperty(PROP_DATA);
                    StringBuilder sbData = new StringBuilder(strdata);

                    // PIATS data gets the prefix plus "21" unless it already has it or starts with
                    // "{". Standard GS1-128 data gets the bare prefix unless it already has one,
                    // starts with "{" or contains "(". ConsSmalls and UCC128 data are left
                    // unchanged.
                    string strPIATS = GS1128AIPrefix+"21";
                    if (properties.GetBoolProperty(PROP_BARCODE_GS1128_PIATS, false))
                    {
                        if (!strdata.StartsWith(strPIATS) && !strdata.StartsWith("{"))
                        {
                            sbData.Insert(0, strPIATS);
                        }
                    }
                    else if (!properties.GetBoolProperty(PROP_BARCODE_GS1128_CONSSMALLS, false) && !properties.GetBoolProperty(PROP_BARCODE_GS1128_UCC128, false))
                    {
                        if (!strdata.StartsWith(GS1128AIPrefix) && !strdata.StartsWith("{") && strdata.IndexOf("(")<0)
                        {
                            sbData.Insert(0, GS1128AIPrefix);
                        }
                    }
                    properties.SetProperty(PROP_DATA, sbData);
                    break;
            }


            ElementTypeEnum representationType=ElementTypeEnum.Static;
            if (!Enum.TryParse<ElementTypeEnum>(properties.GetProperty(PROP_TYPE), true, out representationType))
            {
                representationType=ElementTypeEnum.Static;
            }

            // A missing or non-positive bar height, or any 2D symbology, takes the bound height,
            // so for 2D codes the stored height always matches the element's bounds.
            if (properties.GetIntProperty(PROP_BARCODE_HEIGHT, -1) <= 0 || BarcodeNeoDynamicHelper.Is2DBarcode(symbology))
            {
                properties.SetProperty(PROP_BARCODE_HEIGHT, properties.GetProperty(PROP_BOUND_HEIGHT));
            }

            // Font Width from Font Tab has no relations with Barcode
            properties.RemoveProperty(PROP_TEXT_WIDTHX);
        }

        /// <summary>
        /// Public entry point for recomputing BarcodeQuietZone from the current settings.
        /// </summary>
        public void UpdateQuietZone()
        {
            InternalUpdateBarcodeProperties();
        }

        /// <summary>
        /// Update barcode properties based on min barcode size and barcode text info
        /// Will set QuietZoneWidth Property
        /// One potential risk, when call SetProperties, there's element a properties has incorrect height->error reported
        /// </summary>
        private void InternalUpdateBarcodeProperties()
        {
            BarcodeBearerBarsEnum bearerBars=BarcodeBearerBars;
            BarcodeSymbologyEnum symbology=BarcodeSymbology;
            int textHeight = ((FontData != null) ? FontData.Height : 0);
            int narrowBar = BarcodeNarrowBar;
            BarcodeTextPositionEnum position=BarcodeTextPosition;
            int width = 0;
            bool hasBorder=false;
            // Text only counts when a position is set and the font has a positive height.
            bool hasText = position != BarcodeTextPositionEnum.None && textHeight > 0;

            // determine whether has border
            switch(symbology)
            {
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.UpcACCA:
                case BarcodeSymbologyEnum.UpcACCB:
                case BarcodeSymbologyEnum.UpcE:
                case BarcodeSymbologyEnum.UpcECCA:
                case BarcodeSymbologyEnum.UpcECCB:
                case BarcodeSymbologyEnum.Isbn:
                    if (hasText) hasBorder = true;
                    break;
            }
            // bearer bars are used as left and right terminators
            if (bearerBars != BarcodeBearerBarsEnum.None) hasBorder = true;

            // EAN/UPC human readable digits are printed inside the quiet zone
            bool textInQuietZone = false;
            switch (symbology)
            {
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.UpcACCA:
                case BarcodeSymbologyEnum.UpcACCB:
                case BarcodeSymbologyEnum.UpcE:
                case BarcodeSymbologyEnum.UpcECCA:
                case BarcodeSymbologyEnum.UpcECCB:
                case BarcodeSymbologyEnum.Ean13:
                case BarcodeSymbologyEnum.Ean13CCA:
                case BarcodeSymbologyEnum.Ean13CCB:
                case BarcodeSymbologyEnum.Ean8:
                case BarcodeSymbologyEnum.Ean8CCA:
                case BarcodeSymbologyEnum.Ean8CCB:
                case BarcodeSymbologyEnum.Ean99:
                case BarcodeSymbologyEnum.EanVelocity:
                case BarcodeSymbologyEnum.Isbn:
                    textInQuietZone = hasText;
                    break;
            }

            // EAN/UPC text sits in the quiet zone, so the width is 0.8 times the font size for
            // that height: a height that resolves to 24 gives 21 × 0.8 = 16.8, rounded to 17.
            // Bearer bars are then cleared, after hasBorder has already been set from their old
            // value.
            if (textInQuietZone)
            {
                // Printer-drawn barcodes are limited to the printer's text heights, while bitmap
                // barcodes may use any height.
                bool anyHRHeight = !IsBarcodeSupportedByPrinter();
                width = (int)Math.Round(GetBarcodeHRTextFontInternalToUse(textHeight, anyHRHeight) * 0.8, 0);
                SetPropertySilent(PROP_BARCODE_BEARERBARS, BarcodeBearerBarsEnum.None);
            }
            else
            {
                int multiplier = 15;
                int minWidth = 50;
                // Interleaved 2 of 5 and the 14-digit codes use 15 narrow bars, the common 1D
                // codes 10, with a 50 minimum. With narrow bar 3, Code 128 gets 30, raised to 50.
                // MSI uses 10 with no minimum, and other symbologies get 0 unless bearer bars are
                // on, in which case the 15 and 50 defaults apply.
                switch (symbology)
                {
                    case BarcodeSymbologyEnum.Interleaved2of5:
                    case BarcodeSymbologyEnum.Itf14:
                    case BarcodeSymbologyEnum.Scc14:
                        multiplier = 15;
                        minWidth = 50;
                        break;
                    case BarcodeSymbologyEnum.Code39:
                    case BarcodeSymbologyEnum.Code93:
                    case BarcodeSymbologyEnum.Code128:
                    case BarcodeSymbologyEnum.Codabar:
                    case BarcodeSymbologyEnum.GS1128:
                    case BarcodeSymbologyEnum.Sscc18:
                        multiplier = 10;
                        minWidth = 50;
                        break;
                    case BarcodeSymbologyEnum.Msi:
                        multiplier = 10;
                        minWidth = 0;
                        break;
                    default:
                        if (bearerBars == BarcodeBearerBarsEnum.None)
                        {
                            multiplier = 0;
                            minWidth = 0;
                        }
                        break;
                }

                width = narrowBar * multiplier;
                if (width > 0 && width < minWidth) width = minWidth;
            }

            if (!hasBorder)
            {
                // Without a border, the element flag or the printer type's trim setting sets the
                // width to 0, except for EAN-14 and the EAN-13 family, which keep theirs.
                if (TrimQuietZone || PrintheadData.Printhead.Printer.PrinterType.TrimBCQuietZone)
                {
                    // any barcode trim quiet zone
                    if (BarcodeSymbology != BarcodeSymbologyEnum.Ean14 && BarcodeSymbology != BarcodeSymbologyEnum.Ean13 && BarcodeSymbology != BarcodeSymbologyEnum.Ean13CCA && BarcodeSymbology != BarcodeSymbologyEnum.Ean13CCB)
                    {
                        width = 0;
                    }
                }
            }

            BarcodeQuietZone = width;
        }

        /// <summary>
        /// some for fieldpriter module to remove doc
        /// </summary>
        /// <returns></returns>
        private void RemoveUnNecessaryBarcodeProperties(ref PropertyList properties)
        {
            List<string> supportedPropList=new List<string>();

            // "type" is handled in GetBarcodeProperty()
            switch (BarcodeSymbology)
            {
                case BarcodeSymbologyEnum.Codabar:
                    supportedPropList.AddRange(CodaBarProperties);
                    break;
                case BarcodeSymbologyEnum.Code128:
                    supportedPropList.AddRange(Code128Properties);
                    break;
                case BarcodeSymbologyEnum.GS1128:
                    supportedPropList.AddRange(GS1128Properties);
                    break;
                case BarcodeSymbologyEnum.Sscc18:
                case BarcodeSymbologyEnum.GS1128CCA:
                case BarcodeSymbologyEnum.GS1128CCB:
                case BarcodeSymbologyEnum.GS1128CCC:
                    break;
                case BarcodeSymbologyEnum.Msi:
                    supportedPropList.AddRange(MSIProperties);
                    break;
                case BarcodeSymbologyEnum.DataMatrix:
                case BarcodeSymbologyEnum.GS1DataMatrix:
                    supportedPropList.AddRange(DataMatrixProperties);
                    break;
                case BarcodeSymbologyEnum.Pdf417:
                case BarcodeSymbologyEnum.CompactPdf417:
                    supportedPropList.AddRange(PDF417Properties);
                    break;
                case BarcodeSymbologyEnum.MacroPdf417:
                    supportedPropList.AddRange(MacroPDF417Properties);
                    break;
                case BarcodeSymbologyEnum.MicroPdf417:
                    supportedPropList.AddRange(MicroPDF417Properties);
                    break;
                case BarcodeSymbologyEnum.QRCode:
                case BarcodeSymbologyEnum.GS1QRCode:
                    supportedPropList.AddRange(QRCodeProperties);
                    break;
                case BarcodeSymbologyEnum.MicroQRCode:
                    supportedPropList.AddRange(MicroQRCodeProperties);
                    break;
                case BarcodeSymbologyEnum.Ean8:
                case BarcodeSymbologyEnum.Ean13:
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.UpcE:
                case BarcodeSymbologyEnum.EanVelocity:
                case BarcodeSymbologyEnum.Ean99:
                case BarcodeSymbologyEnum.Ean13CCA:
                case BarcodeSymbologyEnum.Ean13CCB:
                case BarcodeSymbologyEnum.Ean8CCA:
                case BarcodeSymbologyEnum.Ean8CCB:
                case BarcodeSymbologyEnum.UpcACCA:
                case BarcodeSymbologyEnum.UpcACCB:
                case BarcodeSymbologyEnum.UpcECCA:
                case BarcodeSymbologyEnum.UpcECCB:
                    supportedPropList.AddRange(EanUPCCodeProperties);
                    break;
            }


            // remove unnecessary barcode properties
            List<string> allProperties = new List<string>();

            // Keys shared by several groups, such as the PDF417 ones, appear more than once here;
            // the IndexOf check below keeps one copy of each.
            string[][] arrProps=new string[][]{ 
                CodaBarProperties,
                Code128Properties, GS1128Properties, MSIProperties, DataMatrixProperties,
                PDF417Properties, MacroPDF417Properties, MicroPDF417Properties, QRCodeProperties,
                MicroQRCodeProperties,  EanUPCCodeProperties, };

            string strProp;
            foreach (string[] prop in arrProps)
            {
                foreach (string strProp2 in prop)
                {
                    strProp=strProp2;
                    //Note - the IndexOf uses an ordinal sort by default. 
                    if (allProperties.IndexOf(strProp) < 0) allProperties.Add(strProp);
                }
            }


            // remove the properties uses by current
            foreach (string strProp2 in supportedPropList)
            {
                strProp=strProp2;
                // Removing a key shared with another group keeps it, because the current symbology
                // uses it.
                allProperties.Remove(strProp);
            }

            // this mimics the call being made in ApplyCommonElementFormat
            // After this method, then ApplyCommonElementFormat's code follows which removes common properties
            foreach (string strProp2 in allProperties)
            {
                strProp=strProp2;
                properties.RemoveProperty(strProp);
            }
        }

        #endregion



        #region settings

        /// <summary>
        /// load each barcode type setting 
        /// </summary>
        /// <param name="folder"></param>
        public static void InitializeBarcodeSettings(string folder)
        {
            string settingfile = FileIOUtility.NormalizeFolderName(folder)+SETTING_FILE;

            InitializeSymbologyMapping();

            if (_barcodeSettings==null)
            {
                _barcodeSettings = new BarcodeSettingManager();
                _barcodeSettings.LoadData(settingfile, _barcodeSymbologyMapping);
            }

            BarcodeHRTextFontFaceName =_barcodeSettings.GetBarcodeHRTextFontFaceName(BarcodeHRTextFontFaceName);
            BarcodeHRTextFontPoint =_barcodeSettings.GetBarcodeHRTextFontPoint(BarcodeHRTextFontPoint);
            // The two size tables are replaced together, so they stay paired by index only if the
            // setting data keeps them the same length.
            BarcodeHRTextFontPointTTF =_barcodeSettings.GetBarcodeHRTextFontPointTTF(BarcodeHRTextFontPointTTF); // these two array are paired
        }

        /// <summary>
        /// This refers to certain barcode type has certain properties
        /// </summary>
        private static void InitializeSymbologyMapping()
        {
            if (_barcodeSymbologyMapping == null)
            {
                _barcodeSymbologyMapping = new Dictionary<BarcodeSymbologyEnum, string>();
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Codabar, "Codabar");
                // Uses DefaultBarcodeSymbology so that the default stored name always resolves to
                // Code128.
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Code128, BarcodeElementModel.DefaultBarcodeSymbology);
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Code39, "Code 39");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Code93, "Code 93");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Ean8, "EAN-8");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Ean8CCA, "EAN-8 CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Ean8CCB, "EAN-8 CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Ean13, "EAN-13");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Ean13CCA, "EAN-13 CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Ean13CCB, "EAN-13 CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1128, "GS1-128");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1128CCA, "GS1-128 CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1128CCB, "GS1-128 CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1128CCC, "GS1-128 CC-C");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarExpanded, "GS1 DataBar Expanded");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarExpandedCCA, "GS1 DataBar Expanded CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarExpandedCCB, "GS1 DataBar Expanded CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarExpandedStacked, "GS1 DataBar Expanded Stacked");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarExpandedStackedCCA, "GS1 DataBar Expanded Stacked CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarExpandedStackedCCB, "GS1 DataBar Expanded Stacked CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarLimited, "GS1 DataBar Limited");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarLimitedCCA, "GS1 DataBar Limited CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarLimitedCCB, "GS1 DataBar Limited CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarOmnidirectional, "GS1 DataBar Omnidirectional");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarOmnidirectionalCCA, "GS1 DataBar Omnidirectional CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarOmnidirectionalCCB, "GS1 DataBar Omnidirectional CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarStacked, "GS1 DataBar Stacked");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarStackedCCA, "GS1 DataBar Stacked CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarStackedCCB, "GS1 DataBar Stacked CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarStackedOmnidirectional, "GS1 DataBar Stacked Omnidirectional");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarStackedOmnidirectionalCCA, "GS1 DataBar Stacked Omnidirectional CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarStackedOmnidirectionalCCB, "GS1 DataBar Stacked Omnidirectional CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarTruncated, "GS1 DataBar Truncated");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarTruncatedCCA, "GS1 DataBar Truncated CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataBarTruncatedCCB, "GS1 DataBar Truncated CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Interleaved2of5, "Interleaved 2 of 5");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Isbn, "ISBN");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Itf14, "ITF-14");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Msi, "MSI");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Scc14, "SCC-14");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Sscc18, "SSCC-18");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.UpcA, "UPC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.UpcACCA, "UPC-A CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.UpcACCB, "UPC-A CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.UpcE, "UPC-E");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.UpcECCA, "UPC-E CC-A");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.UpcECCB, "UPC-E CC-B");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.UspsIntelligentMail, "USPS Intelligent Mail");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.DataMatrix, "DataMatrix");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1DataMatrix, "GS1 DataMatrix");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.Pdf417, "PDF417");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.CompactPdf417, "Compact PDF417");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.MacroPdf417, "Macro PDF417");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.MicroPdf417, "Micro PDF417");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.MicroQRCode, "Micro QR Code");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.QRCode, "QR Code");
                _barcodeSymbologyMapping.Add(BarcodeSymbologyEnum.GS1QRCode, "GS1 QR Code");
            }
        }

        /// <summary>
        /// human readable string to barcode symbology
        /// label used to display under Gui on barcode symbology combbox
        /// </summary>
        /// <returns></returns>
        public static Dictionary<BarcodeSymbologyEnum, string> GetSupportedBarcodeSymbology()
        {
            return _barcodeSymbologyMapping;
        }

        /// <summary>
        /// Copies the pairs into a new list before sorting, so the shared table is not reordered;
        /// the order comes from string.CompareTo on the display names, which is culture-sensitive.
        /// </summary>
        public static List<KeyValuePair<BarcodeSymbologyEnum, string>> GetSupportedBarcodeSymbologySortedByAlphabetic()
        {
            List<KeyValuePair<BarcodeSymbologyEnum, string>> sortedSymbologyList = new List<KeyValuePair<BarcodeSymbologyEnum, string>>(_barcodeSymbologyMapping);
            sortedSymbologyList.Sort(delegate(KeyValuePair<BarcodeSymbologyEnum, string> firstPair, KeyValuePair<BarcodeSymbologyEnum, string> nextPair)
            {
                return firstPair.Value.CompareTo(nextPair.Value);
            }
            );

            return sortedSymbologyList;
        }

        /// <summary>
        /// The UI shows the element setting, same as printer setting, 
        /// this is for understanding printer's needs, recover them if the UI chages then back to same element setting
        /// like change GS1Dbar to Gs1Db linear, the width, height wont restore
        /// </summary>
        /// <param name="symbology"></param>
        /// <returns></returns>
        public static BarcodeSetting GetBarcodeSetting(BarcodeSymbologyEnum symbology)
        {
            return _barcodeSettings.GetBarcodeSetting(symbology);
        }
        #endregion
    }
}

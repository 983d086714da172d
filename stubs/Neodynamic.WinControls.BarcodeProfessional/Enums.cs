// Stand-in for the enumerations of the Neodynamic.WinControls.BarcodeProfessional library (no registry serves it).
// Written from the callers: the names they use (several name one value, as their files save them), plus the members
// of the value lists they show with Enum.GetValues. What ZXing.Net cannot draw is refused by BarcodeProfessional.
namespace Neodynamic.WinControls.BarcodeProfessional
{
    /// <summary>
    /// The barcode symbologies. Values stay below 176 (BarcodeNeoDynamicHelper.IsSupported).
    /// </summary>
    public enum Symbology
    {
        Codabar = 0,
        Code11 = 1,
        Code128 = 2,
        Code39 = 3,
        Code39FullAscii = 4,
        Code93 = 5,
        Code16K = 6,
        Code49 = 7,
        CodaBlockF = 8,
        Interleaved2of5 = 9,
        Itf14 = 10,
        MSI = 11,
        Ean8 = 12,
        Ean13 = 13,
        Ean14 = 14,
        Ean99 = 15,
        EanVelocity = 16,
        Isbn = 17,
        UpcACode12 = 18,
        UpcE = 19,
        UpcECode8 = 20,
        UpcEanExtension = 21,
        /// <summary>GS1-128.</summary>
        Ean128FNC1 = 22,
        Ean128SSCC18FNC1 = 23,
        Ean128SCC14FNC1 = 24,
        PostNet = 25,
        Postal4State = 26,
        Postal4StateCustomer = 27,
        UspsIntelligentMail = 28,
        JapanesePostnet = 29,
        KoreanPostnet = 30,
        CanadaPost = 31,
        UpuFICS = 32,
        /// <summary>GS1 DataBar Omnidirectional.</summary>
        RSS14 = 33,
        GS1DatabarTruncated = 34,
        GS1DatabarStacked = 35,
        /// <summary>GS1 DataBar Stacked Omnidirectional.</summary>
        RSS14Stacked = 36,
        RSSLimited = 37,
        RSSExpanded = 38,
        RSSExpandedStacked = 39,
        /// <summary>The name BarcodeNeoDynamicHelper gives Expanded Stacked beside RSSExpandedStacked.</summary>
        GS1DatabarExpandedStacked = 40,
        Ean128FNC1Composite = 41,
        Ean128SSCC18FNC1Composite = 42,
        Ean128SCC14FNC1Composite = 43,
        Ean13Composite = 44,
        Ean8Composite = 45,
        UpcACode12Composite = 46,
        UpcECode8Composite = 47,
        UpcECodeComposite = 48,
        GTINCompositeOnly = 49,
        RSSCompositeOnly = 50,
        EanUcc128CompositeOnly = 51,
        RSS14Composite = 52,
        GS1DatabarTruncatedComposite = 53,
        GS1DatabarStackedComposite = 54,
        RSS14StackedComposite = 55,
        RSSLimitedComposite = 56,
        RSSExpandedComposite = 57,
        RSSExpandedStackedComposite = 58,
        QRCode = 59,
        MicroQRCode = 60,
        GS1QRCode = 61,
        HibcLicQRCode = 62,
        HibcPasQRCode = 63,
        DataMatrix = 64,
        GS1DataMatrix = 65,
        Pdf417 = 66,
        MacroPdf417 = 67,
        CompactPdf417 = 68,
        MicroPdf417 = 69,
        AztecCode = 70,
        AztecRune = 71,
        MaxiCode = 72,
        HanXinCode = 73,
    }

    /// <summary>Code 128 character sets. The callers name the "suppress code C" choice three ways.</summary>
    public enum Code128
    {
        Auto = 0,
        Code128Auto = Auto,
        CharacterSetA_B_C = Auto,
        Code128Subset_A = 1,
        CodeSetB = 2,
        Code128Subset_B = CodeSetB,
        SuppressCodeC = CodeSetB,
        CharacterSetA_C = CodeSetB,
        Code128Subset_C = 3,
    }

    public enum CodabarStartStopChar
    {
        A,
        B,
        C,
        D,
    }

    public enum MsiChecksum
    {
        None,
        Mod10,
    }

    public enum Supplement
    {
        None,
        Two,
        Five,
    }

    public enum BearerBarStyle
    {
        None,
        HorizontalRules,
        Frame,
    }

    /// <summary>Unit of the image GetBarcodeImage returns; bar sizes are thousandths of an inch.</summary>
    public enum BarcodeUnit
    {
        Pixel,
    }

    /// <summary>Where the human readable text stands.</summary>
    public enum CodeAlignment
    {
        None,
        AboveLeft,
        AboveCenter,
        AboveRight,
        AboveJustify,
        BelowLeft,
        BelowCenter,
        BelowRight,
        BelowJustify,
    }

    public enum DataMatrixEncoding
    {
        AutoDetection = 0,
        Auto = AutoDetection,
        ASCII,
        C40,
        /// <summary>C40 throughout the symbol.</summary>
        XC40,
        Text,
        Base256,
    }

    /// <summary>
    /// Data Matrix sizes, named C(rows)X(cols), in the order of DataMatrixHelper's capacity tables.
    /// </summary>
    public enum DataMatrixFormat
    {
        Automatic = 0,
        Auto = Automatic,
        dmfAutomatic = Automatic,
        Unspecified = 1,
        C10X10, C12X12, C8X18, C14X14, C8X32, C16X16, C12X26, C18X18, C20X20, C12X36, C22X22, C16X36, C24X24,
        C26X26, C16X48, C32X32, C36X36, C40X40, C44X44, C48X48, C52X52, C64X64, C72X72, C80X80, C88X88, C96X96,
        C104X104, C120X120, C132X132, C144X144,
        DMRE_10X10, DMRE_36X12, DMRE_8X48,
    }

    public enum QRCodeEncoding
    {
        Auto = 0,
        AutoDetection = Auto,
        QRAuto = Auto,
        QRNumeric,
        QRAlphanumeric,
        Byte,
        QRByte = Byte,
        QRKanji,
        GS1,
    }

    /// <summary>QR Code versions; the value is the version number (17 + 4v modules).</summary>
    public enum QRCodeVersion
    {
        Auto,
        V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15, V16, V17, V18, V19, V20,
        V21, V22, V23, V24, V25, V26, V27, V28, V29, V30, V31, V32, V33, V34, V35, V36, V37, V38, V39, V40,
    }

    /// <summary>Micro QR Code versions; the value is the version number (9 + 2v modules).</summary>
    public enum MicroQRCodeVersion
    {
        Auto,
        M1, M2, M3, M4,
    }

    public enum QRCodeErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H,
    }

    public enum Pdf417CompactionType
    {
        Auto,
        Text,
        Byte,
        Numeric,
    }

    /// <summary>PDF417 error correction levels; the value is the level.</summary>
    public enum Pdf417ErrorCorrection
    {
        Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8,
    }

    /// <summary>MicroPDF417 sizes, V(columns)x(rows).</summary>
    public enum MicroPdf417Version
    {
        Auto,
        V01x11, V01x14, V01x17, V01x20, V01x24, V01x28,
        V02x08, V02x11, V02x14, V02x17, V02x20, V02x23, V02x26,
        V03x06, V03x08, V03x10, V03x12, V03x15, V03x20, V03x26, V03x32, V03x38, V03x44,
        V04x04, V04x06, V04x08, V04x10, V04x12, V04x15, V04x20, V04x26, V04x32, V04x38, V04x44,
    }
}

/*
 * Validates Orion barcode element data and renders it as monochrome bitmaps through the Neodynamic
 * BarcodeProfessional component. IsDataValid and GenerateBarcodeImage both build a configured
 * library object through GenerateNeoDynamicBarcodeObject, then dispose it themselves. That method
 * converts element dot sizes into library values at the fixed 72 dpi held in _barcodeDpiX and
 * _barcodeDpiY, rewrites GS1 data, and passes symbology-specific settings and validation to
 * UpdateBarcodeObjectSettings. GenerateBarcodeImage then fits the image to the element height or,
 * for 2D codes, trims it and corrects for unequal printhead resolutions. Error text flows back
 * through out parameters rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using Neodynamic.WinControls.BarcodeProfessional;
using System.Windows.Forms;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// BarcodeNeoDynamicHelper abstracts the Neodynamic barcode library to the common interface used by Orion.
    /// </summary>
    public class BarcodeNeoDynamicHelper
    {
        /// <summary>
        /// Register the Neodynamic License
        /// </summary>
        public static void RegisterNeoDynamicLicense()
        {
            // One generated key decrypts both stored strings. The results go into static
            // BarcodeProfessional properties, so they are set on the class rather than on any
            // single instance.
            string key = GeneralUtility.GenerateEncryptionKey(null);
            string owner = "YOPiwz1/GJ9Hd4tHGSq/F2hQYVT1CGc0LSJd2gzA2+NSiUrpmRU+VR5rz9Cfo/LJpVCe9TEWB0iRQcf/qvXwMrPvDTS6xzn/";
            string license = @"q1Rjfh8UH3Q1q/U/6h+GMHuNWBPNcLxIQ7ezOtwYW5IbrbCQqtEZED0VWrF9n9831Q+EfRZvaFY=";
            BarcodeProfessional.LicenseOwner = GeneralUtility.DecryptString(owner, key);
            BarcodeProfessional.LicenseKey = GeneralUtility.DecryptString(license, key);
        }

        /// <summary>
        /// check if the barcode symbology is supported by NeoDynamic
        /// </summary>
        /// <param name="symbology"></param>
        /// <returns></returns>
        public static bool IsSupported(BarcodeSymbologyEnum symbology)
        {
            // Only numeric values 0 through 175 count as supported; -1 or 176 returns false.
            // GenerateNeoDynamicBarcodeObject casts this enum straight to the library's Symbology,
            // so the range marks values that have a library counterpart.
            return (int)symbology > -1 && (int)symbology < 176;
        }
        /// <summary>
        /// Delegates to the symbology overload, so element settings other than the symbology do not
        /// affect the answer.
        /// </summary>
        public static bool IsSupported(BarcodeElementModel barcode)
        {
            return IsSupported(barcode.BarcodeSymbology);
        }

        /// <summary>
        /// Check if the barcode contains valid data
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static bool IsDataValid(BarcodeElementModel barcode, out string errorMessage)
        {
            // RealData is the form that gets encoded, so validation checks exactly what would be
            // printed.
            string displayData = barcode.GetDisplayData(ElementDisplayFormatEnum.RealData);
            return IsDataValid(displayData,barcode, out errorMessage);
        }

        /// <summary>
        /// Check if the display data is valid for the specified barcode
        /// </summary>
        /// <param name="displayData"></param>
        /// <param name="barcode"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static bool IsDataValid(string displayData, BarcodeElementModel barcode, out string errorMessage)
        {
            // errorMessage starts empty and stays empty only when the data is valid; every false
            // return sets it.
            errorMessage = string.Empty;
            bool isValid = false;
            // Empty data fails at once with the element-specific message. No library object is
            // created.
            if (displayData == string.Empty)
            {
                errorMessage = ThisUtils.GetResourceString("ELEMENTMODEL_BARCODE_INVALIDDATA", barcode.Id);
                return isValid;
            }
            try
            {
                BarcodeProfessional neoBarcodeObj;
                // A null result means UpdateBarcodeObjectSettings rejected the data. In that case
                // errorMessage already holds the reason, and the block below is skipped.
                neoBarcodeObj = GenerateNeoDynamicBarcodeObject(barcode, displayData, true, out errorMessage);
                if (errorMessage == string.Empty && neoBarcodeObj != null)
                {
                    try
                    {
                        // The library's own check is the final word. If reading it throws, isValid
                        // stays false and the generic message below is used.
                        isValid = neoBarcodeObj.IsCodeValid;
                    }
                    catch
                    {
                    }
                    if (!isValid)
                    {
                        // The outer condition means errorMessage is still empty here, so an
                        // invalid result always gets the generic text plus the symbology
                        // description.
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = ThisUtils.GetResourceString("BARCODE_INVALIDDATA", barcode.Id)
                                + "\r\n\r\n"
                                + BarcodeElementModel.GenerateBarcodeSymbologyDescription(barcode.BarcodeSymbology);
                        }
                    }
                }
                // The object is only needed for the check, so it is released whether or not the
                // data passed.
                if (neoBarcodeObj != null)
                    neoBarcodeObj.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception from building or checking the object ends as its message. isValid
                // keeps its false value.
                errorMessage = ex.Message;
            }

            return isValid;
        }

        /// <summary>
        /// generate a barcode image 
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="displayData"></param>
        /// <param name="validatedData"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static Bitmap GenerateBarcodeImage(BarcodeElementModel barcode, string displayData, out string validatedData, out string errorMessage)
        {
            // Both out values start empty, so a null bitmap with empty errorMessage means
            // rendering failed after the object was built.
            validatedData = string.Empty;
            errorMessage = string.Empty;
            Bitmap bitmapBarcodeOut = null;
            // Only null falls back to the element's own RealData; an empty string is passed on as
            // is.
            if (displayData == null)
            {
                displayData = barcode.GetDisplayData(ElementDisplayFormatEnum.RealData);
            }
            BarcodeSetting setting = barcode.BarcodeSetting;
            BarcodeSymbologyEnum symbology = barcode.BarcodeSymbology;
            // A non-null object can still come with errorMessage set, for example "Barcode bar
            // height is too small." after the height was clamped to 2. The caller gets both the
            // image and the warning.
            BarcodeProfessional neoBarcodeObj = GenerateNeoDynamicBarcodeObject(barcode, displayData, true, out errorMessage);
            // Reset first so that a correction computed by an earlier call does not remain when
            // this call takes another branch or fails.
            barcode.DpiCorrection = 0;
            try
            {
                if (neoBarcodeObj != null)
                {
                    // Code holds the data after GS1 rewriting and symbology adjustments, such as
                    // added check digits or the 99 prefix. That can differ from displayData.
                    validatedData = neoBarcodeObj.Code;
                    // Converts output pixels back into library bar-height values: 1000 / 72 ≈
                    // 13.89 per pixel. This is the same factor CalculateBarcodeSizeFactor uses for
                    // heights.
                    double HOSTDPI = 1000.0 / _barcodeDpiY;
                    int nHeight = barcode.BarcodeHeight;
                    // Rendering at 72 dpi on both axes makes one image pixel equal one element
                    // dot.
                    Image imgTemp = neoBarcodeObj.GetBarcodeImage(_barcodeDpiX, _barcodeDpiY);

                    // Downstream helpers work on 1bpp bitmaps. An already-1bpp image is used
                    // directly; any other image is converted, and the original is released.
                    if (imgTemp.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                    {
                        bitmapBarcodeOut = imgTemp as Bitmap;
                    }
                    else
                    {
                        bitmapBarcodeOut = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(imgTemp as Bitmap);
                        imgTemp.Dispose();
                    }

                    // bitmap1 tracks the latest intermediate bitmap so it can be disposed once a
                    // later step replaces bitmapBarcodeOut.
                    Bitmap bitmap1 = bitmapBarcodeOut;

                    // A MaxHeight of -1 means the symbology's height is not taken from the
                    // element. Otherwise the image must end up exactly BarcodeHeight pixels tall.
                    if (setting.MaxHeight != -1)
                    {
                        //not allow the barcode to resize
                        if (bitmapBarcodeOut.Height > nHeight)
                        {
                            // After the bitmap is auto-resized, try to shrink it back.
                            double dStep = (bitmapBarcodeOut.Height - nHeight) * HOSTDPI;
                            // The bars may not shrink below the equivalent of 4 pixels. The step
                            // is clamped to stop there, and a warning is appended instead of
                            // failing.
                            if (neoBarcodeObj.BarHeight - dStep < 4 * HOSTDPI)
                            {
                                // Too small, just use the minimum and leave error condition
                                dStep = neoBarcodeObj.BarHeight - 4 * HOSTDPI;

                                errorMessage += "\r\n" + "Barcode height too small.";
                            }
                            neoBarcodeObj.BarHeight -= dStep;
                            // Guard bars are shortened by the same step so they keep their length
                            // relative to the main bars.
                            if (neoBarcodeObj.GuardBar)
                                neoBarcodeObj.GuardBarHeight -= dStep;
                            imgTemp = neoBarcodeObj.GetBarcodeImage(_barcodeDpiX, _barcodeDpiY);
                            bitmapBarcodeOut = imgTemp as Bitmap;
                            // The first rendering is no longer needed once the bars are
                            // re-rendered shorter.
                            bitmap1.Dispose();
                            bitmap1 = bitmapBarcodeOut;
                        }
                    	// The output barcode height must match the height required by the JobExchange spec. Fill with
                    	// white boders as necessary.
                    	if (bitmapBarcodeOut.Height != nHeight)
                        {
                            bitmapBarcodeOut = MonoBitmapDotMatrixHelper.SetBitmapMargin(bitmapBarcodeOut, 0, 0, 0,
                                nHeight - bitmapBarcodeOut.Height);
                        }
                    }
                    else if (Is2DBarcode(symbology))
                    {
                        // 2D codes without a fixed height are trimmed to their modules before any
                        // correction is measured.
                        bitmapBarcodeOut = MonoBitmapDotMatrixHelper.TrimBitmap(bitmapBarcodeOut, true);
                        float dpiCorrection = Host.Settings.DpiCorrection;

                        // Correction applies only when the host setting lies strictly between 0
                        // and 1. With any other value, the element's DpiCorrection stays 0.
                        if (dpiCorrection > 0 && dpiCorrection < 1.0f)
                        {
                            PrintheadTypeModel type = barcode.PrintheadData.Printhead.GetPrintheadType();
                            // The ratio is rounded to two places, so near-equal resolutions such
                            // as 1.04 cause no correction.
                            float dpiRatio = (float)Math.Round((double)(type.DpiY / type.DpiX), 2);
                            int correctionAmount = 0;
                            // Only square 2D codes with modules of at least 3 dots are corrected.
                            // Smaller modules have too few dots to drop.
                            if (barcode.BarcodeNarrowBar >= 3 && IsSquare2DBarcode(symbology))
                            {
                                if (dpiRatio >= 1.1)
                                {
                                    // With DpiY / DpiX evaluating to 1.5, a narrow bar of 4 and a
                                    // correction setting of 0.5, the amount is (int)(4 × 0.5 + 1 −
                                    // 0.5) = 2. The positive value selects column removal.
                                    correctionAmount = (int)(barcode.BarcodeNarrowBar * (type.DpiY / type.DpiX - 1) + 1 - dpiCorrection);
                                }
                                else if (dpiRatio <= .9)
                                {
                                    // A narrow X axis gives the mirrored formula, negated so that
                                    // rows are removed instead of columns.
                                    correctionAmount = (int)(barcode.BarcodeNarrowBar * (type.DpiX / type.DpiY - 1) + 1 - dpiCorrection);
                                    correctionAmount = -correctionAmount; ;
                                }
                                // A rotation of 90 or 270 swaps the printhead axes relative to the
                                // code, so the sign is flipped to act on the other dimension.
                                if (barcode.Rotation == 90 || barcode.Rotation == 270)
                                {
                                    correctionAmount = -correctionAmount;
                                }
                            }

                            // The amount is stored on the element even when the bitmap itself is
                            // left unchanged below.
                            barcode.DpiCorrection = correctionAmount;

                            // The bitmap is altered only for static elements, when dynamic
                            // correction is enabled, or when the printer reports the
                            // BarcodeDPICorrection feature.
                            if (correctionAmount != 0
                                && (barcode.IsStaticElement(true)
                                 || Host.Settings.DynaDpiCorrection
                                 || barcode.PrintheadData.Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.BarcodeDPICorrection)))
                            {
                                //This's a compromise solution for barcode printing with dynamic correction.
                                //dynamic correction don't export square barcode, instead use corrected DPI to preview/print barcode, that's close to exported data.
                                if (correctionAmount > 0)
                                {
                                    // A positive amount removes columns; the module width is
                                    // passed along with the amount.
                                    bitmapBarcodeOut = MonoBitmapDotMatrixHelper.RemoveColumns(bitmapBarcodeOut, barcode.BarcodeNarrowBar, correctionAmount, true);
                                }
                                else
                                {
                                    // A negative amount is turned positive and removes that many
                                    // rows.
                                    bitmapBarcodeOut = MonoBitmapDotMatrixHelper.RemoveRows(bitmapBarcodeOut, barcode.BarcodeNarrowBar, -correctionAmount, true);
                                }
                            }
                        }
                    }

                    // This releases the last intermediate bitmap only when a later helper returned
                    // a different object, so the returned bitmap is never disposed.
                    if (bitmap1 != bitmapBarcodeOut)
                        bitmap1.Dispose();
                }
            }
            catch
            {
                // Any failure while reshaping gives a null image. errorMessage keeps whatever the
                // object builder reported.
                bitmapBarcodeOut = null;
            }

            // The library object is released on every path. Only the bitmap is handed to the
            // caller, who then owns it.
            if (neoBarcodeObj != null)
                neoBarcodeObj.Dispose();
            return bitmapBarcodeOut;
        }

        /// <summary>
        /// Fourteen symbologies count as 2D. GenerateBarcodeImage uses this to trim codes and
        /// consider DPI correction when they have no fixed height.
        /// </summary>
        public static bool Is2DBarcode(BarcodeSymbologyEnum symbology)
        {
            return symbology == BarcodeSymbologyEnum.QRCode
                || symbology == BarcodeSymbologyEnum.MicroQRCode
                || symbology == BarcodeSymbologyEnum.GS1QRCode
                || symbology == BarcodeSymbologyEnum.HibcLicQRCode
                || symbology == BarcodeSymbologyEnum.HibcPasQRCode
                || symbology == BarcodeSymbologyEnum.HanXinCode
                || symbology == BarcodeSymbologyEnum.DataMatrix
                || symbology == BarcodeSymbologyEnum.GS1DataMatrix
                || symbology == BarcodeSymbologyEnum.Pdf417
                || symbology == BarcodeSymbologyEnum.MicroPdf417
                || symbology == BarcodeSymbologyEnum.MacroPdf417
                || symbology == BarcodeSymbologyEnum.CompactPdf417
                || symbology == BarcodeSymbologyEnum.MaxiCode
                || symbology == BarcodeSymbologyEnum.AztecCode;
        }

        /// <summary>
        /// This is the QR, Han Xin and Data Matrix subset of Is2DBarcode. Only these square-module
        /// codes are eligible for the row or column DPI correction.
        /// </summary>
        public static bool IsSquare2DBarcode(BarcodeSymbologyEnum symbology)
        {
            return symbology == BarcodeSymbologyEnum.QRCode
                || symbology == BarcodeSymbologyEnum.MicroQRCode
                || symbology == BarcodeSymbologyEnum.GS1QRCode
                || symbology == BarcodeSymbologyEnum.HibcLicQRCode
                || symbology == BarcodeSymbologyEnum.HibcPasQRCode
                || symbology == BarcodeSymbologyEnum.HanXinCode
                || symbology == BarcodeSymbologyEnum.DataMatrix
                || symbology == BarcodeSymbologyEnum.GS1DataMatrix;
        }

        /// <summary>
        /// Preprocess barcode contain raw data for GS1 barcode, auto-generate checkdigit
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="displayData"></param>
        /// <returns></returns>
        private static string PreProcessBarcodeDataForGS1(BarcodeSetting setting, string displayData)
        {
            // validData ends up as the text handed to the library for GS1 symbologies.
            string validData;
                // For GS1 DataBar without the AI flag, the data is treated as a bare GTIN.
                // Example: "12345" becomes "(01)00000000123457", and Substring(4, 13) returns
                // "0000000012345" without the AI or the check digit.
                if (setting.Symbology.ToString().StartsWith("GS1Databar", StringComparison.OrdinalIgnoreCase))
                {
                    if (!setting.AIFlagRequired)
                    {
                        validData = CheckAndGenerateCheckDigitForGS128("(01)" + displayData, "01");
                        return validData.Substring(4, 13);
                    }
                }
                // Other GS1 data has any AI 01, 02 and 00 fields padded and given check digits.
                validData = CheckAndGenerateCheckDigitForGS128_GTIN_SSCC18(displayData);
                     // "^!" marks field boundaries. The parts are rejoined, and the marker
                     // character is inserted between them only after a part whose leading AI is
                     // not in _aiWithoutFNC1. Example: "10ABC^!21XYZ" becomes "10ABC" + separator
                     // + "21XYZ".
                     if (validData.Contains("^!"))
                    {
                        string[] aiParts = validData.Split(new string[] { "^!" }, StringSplitOptions.RemoveEmptyEntries);
                        StringBuilder newCodeBld = new StringBuilder();
                        for (int x = 0; x < aiParts.Length; ++x)
                        {
                            newCodeBld.Append(aiParts[x]);
                            // No separator follows the last part.
                            if (x < aiParts.Length - 1)
                            {
                                bool addFNC1 = true;
                                foreach (string ai in _aiWithoutFNC1)
                                {
                                    if (aiParts[x].StartsWith(ai))
                                    {
                                        addFNC1 = false;
                                        break;
                                    }
                                }

                                if (addFNC1)
                                    newCodeBld.Append("\u00C8");
                            }
                        }

                        validData = newCodeBld.ToString();
                    }

            // if the New Line char was changed then the string has to be replaced
              string newLineSring = ThisUtils.GetNewLineString(Host.Settings.BarcodeNewLineChar);
              // Line feeds are replaced with the configured newline string only when that setting
              // differs from a plain line feed.
              if (newLineSring != "\n")
                  validData = validData.Replace("\n", newLineSring);
              return validData;
        }

        /// <summary>
        /// Both factors convert element dots into library values at 72 dpi: heightFactor is 1000 /
        /// 72 ≈ 13.89. widthFactor is the same except for Code128, where Scaling widens it; a
        /// Scaling of 0.1 gives 1000 × 1.1 / 72 ≈ 15.28.
        /// </summary>
        private static void CalculateBarcodeSizeFactor(BarcodeElementModel barcode, out double widthFactor, out double heightFactor)
        {
            float spreadFactor = 0.0f;
            if (barcode.BarcodeSymbology == BarcodeSymbologyEnum.Code128)
                spreadFactor = barcode.Scaling;
            widthFactor = 1000.0 * (1 + spreadFactor) / _barcodeDpiX;
            heightFactor = 1000.0 / _barcodeDpiY;
        }

        /// <summary>
        /// Create a Neodynamic barcode object for the barcode element.
        ///      The caller checks whether the barcode was generated correctly
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="displayData"></param>
        /// <param name="checkDataValidOnly"></param>
        /// <returns></returns>
        private static BarcodeProfessional GenerateNeoDynamicBarcodeObject(BarcodeElementModel barcode,
            string displayData, bool checkDataValidOnly, out string errorMessage)
        {
            // Despite their names, barcodeDpiX and barcodeDpiY below hold the size factors, not
            // resolutions.
            errorMessage = string.Empty;
            BarcodeSymbologyEnum symbology = barcode.BarcodeSymbology;
            // Settings come from the static per-symbology lookup, not from the element's own
            // BarcodeSetting property.
            BarcodeSetting setting = BarcodeElementModel.GetBarcodeSetting(symbology);
            BarcodeTextPositionEnum textPosition = barcode.BarcodeTextPosition;

            double barcodeDpiX;
            double barcodeDpiY;
            CalculateBarcodeSizeFactor(barcode, out barcodeDpiX, out barcodeDpiY);
            
            BarcodeProfessional bcp = new BarcodeProfessional();
            // Pixel units with anti-aliasing off and monochrome output keep the bars on whole dots
            // for the 1bpp conversion later.
            bcp.BarcodeUnit = BarcodeUnit.Pixel;
            bcp.AntiAlias = false;
            bcp.Monochrome = true;
            bcp.Text = string.Empty; // otherwise, 2D may be bypassed
            // Text may use the quiet zone only when it is centred above or below the bars.
            bcp.UseQuietZoneForText = false; 
            if (textPosition == BarcodeTextPositionEnum.BelowCenter
            || textPosition == BarcodeTextPositionEnum.AboveCenter)
            {
                bcp.UseQuietZoneForText = true;
            }


            // Strict GS1 validation follows the host setting, so the same data can pass or fail
            // depending on configuration.
            bcp.GS1DataStrictValidation = Host.Settings.GS1DataStrictValidation;
            bcp.Symbology = (Symbology)symbology;
            string barcodeCode = displayData;
            // Only GS1 elements are rewritten; other data reaches the library unchanged.
            if (barcode.IsGS1Barcode())
            {
                barcodeCode = PreProcessBarcodeDataForGS1(setting, displayData);
            }

            bcp.Code = barcodeCode;
            // Example: a 2-dot narrow bar gives BarWidth = 2 × 13.89 ≈ 27.78 (more for a scaled
            // Code128).
            bcp.BarWidth = barcode.BarcodeNarrowBar * barcodeDpiX;

            double minRatio = setting.MinRatio, maxRatio = setting.MaxRatio;
            // A positive MaxRatio equal to MinRatio means the symbology has one fixed ratio, and
            // the element's ratio is ignored.
            bool hasFixedRatio = (maxRatio > 0 && minRatio == maxRatio);
            if (hasFixedRatio)
                bcp.BarRatio = minRatio;
            else if (maxRatio > 0 && barcode.BarcodeRatio >= minRatio && barcode.BarcodeRatio <= maxRatio)
                bcp.BarRatio = barcode.BarcodeRatio;
            else
                bcp.BarRatio = (int)(minRatio + maxRatio) * 0.5f;

            // The spread factor narrows the bars (a negative adjustment), and only where the
            // symbology allows spreading.
            if (setting.MaxSpreadFactor != -1)
                bcp.BarWidthAdjustment = -barcode.BarcodeSpreadFactor * barcodeDpiX;
            else
                bcp.BarWidthAdjustment = 0;

            bcp.BearerBarStyle = (BearerBarStyle)barcode.BarcodeBearerBars;
            if (bcp.BearerBarStyle != BearerBarStyle.None)
            {
                // A multiplier of 0 means the default bearer bar width of twice the narrow bar.
                if (barcode.BarcodeBearerBarsWidthMultiplier == 0)
                    bcp.BearerBarWidth = 2 * barcode.BarcodeNarrowBar * barcodeDpiX;
                else
                    bcp.BearerBarWidth = barcode.BarcodeBearerBarsWidthMultiplier * barcode.BarcodeNarrowBar * barcodeDpiX;
            }

            if (barcode.BarcodeQuietZone > 0)
            {
                bcp.QuietZoneWidth = barcode.BarcodeQuietZone * barcodeDpiX;
            }
            else
                bcp.QuietZoneWidth = 0;

            // The library adds a checksum when the element asks for one.
            // UpdateBarcodeObjectSettings overrides this for the GS1-128 family.
            bcp.AddChecksum = barcode.BarcodeCheckDigit;
            // Auto shows the checksum exactly when one is added. User defers to the element flag.
            switch (setting.DisplayCheckDigit)
            {
                case BarcodeDisplayCheckDigitEnum.Auto:
                    bcp.DisplayChecksum = bcp.AddChecksum;
                    break;
                case BarcodeDisplayCheckDigitEnum.On:
                    bcp.DisplayChecksum = true;
                    break;
                case BarcodeDisplayCheckDigitEnum.Off:
                    bcp.DisplayChecksum = false;
                    break;
                case BarcodeDisplayCheckDigitEnum.User:
                    bcp.DisplayChecksum = barcode.BarcodeDisplayCheckDigit;
                    break;
            }

            bcp.DisplayStartStopChar = barcode.BarcodeDisplayStartStopChar;
            if (textPosition == BarcodeTextPositionEnum.None)
            {
                bcp.DisplayCode = false;
            }
            else
            {
                bcp.DisplayCode = true;
                // The text position enum is cast directly to the library's CodeAlignment.
                bcp.CodeAlignment = (CodeAlignment)textPosition;
            }
            double height = barcode.BarcodeHeight;
            float hrfontheight = 0;
            // Human-readable text is only sized when the element has a font of non-zero height and
            // shows text at all.
            if (barcode.FontData != null && textPosition != BarcodeTextPositionEnum.None && barcode.FontData.Height != 0)
            {
                // The font size depends on whether the printer can render this barcode itself.
                bool isInternal = !barcode.IsBarcodeSupportedByPrinter();

                hrfontheight = BarcodeElementModel.GetBarcodeHRTextFontInternalToUse(barcode.FontData.Height, isInternal);

                // Text consumes about 0.9 of the font height from the bar height. Example: height
                // 100 and font 20 leave 82. Bearer bars of multiplier 2 at narrow bar 2 remove a
                // further 8, leaving 74.
                height -= Math.Round(barcode.FontData.Height * 0.9);
                if (bcp.BearerBarStyle != BearerBarStyle.None)
                {
                    height -= (barcode.BarcodeNarrowBar * barcode.BarcodeBearerBarsWidthMultiplier) * 2;
                }
                // The bottom margin is one tenth of the font height, converted with the height
                // factor.
                bcp.BottomMargin = (barcode.FontData.Height / 10.0) * barcodeDpiY;
            }
            if (BarcodeElementModel.SymbologyContainsCompositeBarcode(symbology))
            {
                // Composite components are stacked on the linear bars, so their measured pixel
                // height is taken out of the bar height. GetComposite2DBarcodeHeight restores Code
                // and BarHeight after measuring.
                int compHeight = GetComposite2DBarcodeHeight(barcode, bcp);
                height -= compHeight;
            }
            // Without a fixed height, bar height is the narrow bar width times the symbology's
            // default multiplier. The element height is then ignored, and a multiplier of 0 or
            // less leaves the library default.
            if (setting.MaxHeight == -1)
            {
                int defaultNeoMultiplierHeight = setting.DefaultBarHeightMultiplier;
                if (defaultNeoMultiplierHeight > 0)
                {
                    bcp.BarHeight = bcp.BarWidth * defaultNeoMultiplierHeight;
                }
            }
            else
            {
                // Bars shorter than 2 dots are raised to 2 with a warning. The object is still
                // returned, so the warning reaches callers together with a usable object.
                if (height < 2)
                {
                    errorMessage = "Barcode bar height is too small.";
                    height = 2;
                }

                bcp.BarHeight = height * barcodeDpiY;
            }

            if (hrfontheight > 0)
            {
                // The size is in points.
                bcp.Font = new Font(BarcodeElementModel.BarcodeHRTextFontFaceName, hrfontheight, FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            }

            try
            {
                string invalidReason = string.Empty;
                // A false result is turned into an exception so that it and any library exception
                // share the handling below.
                if (!UpdateBarcodeObjectSettings(barcode, bcp, barcodeCode, out invalidReason))
                    throw new Exception(invalidReason);
            }
            catch (Exception ex)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                    errorMessage = (errorMessage + "\n" + ex.Message).TrimStart('\n');
                // A library exception with an empty message still produces the generic
                // invalid-data text.
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = ThisUtils.GetResourceString("BARCODE_INVALIDDATA", barcode.Id)
                        + "\n\n"
                        + BarcodeElementModel.GenerateBarcodeSymbologyDescription(symbology);
                }
                // The caller gets null whenever the settings were rejected, never a
                // half-configured object.
                bcp.Dispose();
                bcp = null;
            }
            return bcp;
        }

        /// <summary>
        /// True for six fixed-length symbologies only; every other value returns false.
        /// </summary>
        public static bool IsPrinterSupportedFixedLengthBarcode(BarcodeSymbologyEnum symbology)
        {
            switch (symbology)
            {
                case BarcodeSymbologyEnum.Ean8:
                case BarcodeSymbologyEnum.Ean13:
                case BarcodeSymbologyEnum.UpcA:
                case BarcodeSymbologyEnum.Sscc18:
                case BarcodeSymbologyEnum.Scc14:
                case BarcodeSymbologyEnum.GS1128:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// set the barcode object
        ///      the barcode object may can be validated
        /// </summary>
        private static bool UpdateBarcodeObjectSettings(BarcodeElementModel barcode,
            BarcodeProfessional bcp, string displayData, out string errorString)
        {
            // sbCode is a working copy that the fixed-length helpers normalise in place. bcp.Code
            // is updated only where a branch assigns it.
            StringBuilder sbCode = new StringBuilder(displayData);

            double barcodeDpiX;
            double barcodeDpiY;
            // Only the height factor is used below, for supplement and guard bar sizes.
            CalculateBarcodeSizeFactor(barcode, out barcodeDpiX, out barcodeDpiY);

            bool validCode = true;
            errorString = string.Empty;
            switch (bcp.Symbology)
            {
                case Symbology.Codabar:
                    CodabarStartStopChar ss;
                    // Start and stop characters that do not parse leave the library's current
                    // values in place.
                    if (Enum.TryParse<CodabarStartStopChar>(barcode.CodaBarStartCharacter, out ss))
                    {
                        bcp.CodabarStartChar = ss;
                    }
                    if (Enum.TryParse<CodabarStartStopChar>(barcode.CodaBarStopCharacter, out ss))
                    {
                        bcp.CodabarStopChar = ss;
                    }
                    break;
                case Symbology.Code128:
                    bcp.Code128CharSet = barcode.Code128CharacterSet;
                    bcp.Code = sbCode.ToString();
                    break;
                case Symbology.Interleaved2of5:
                    // Interleaved 2 of 5 needs only digits and an even total length, checksum
                    // included. "12345" passes with AddChecksum and fails without it (5 digits).
                    validCode = BarcodeElementModel.IsCodeAllDigits(sbCode.ToString());
                    if (validCode)
                    {
                        if (((sbCode.Length + (bcp.AddChecksum ? 1 : 0)) & 1) == 1)
                            validCode = false;
                    }
                    if (!validCode)
                    {
                        // On failure, a 0 is appended to Code, and the false result makes the
                        // caller discard the object anyway.
                        bcp.Code += "0";
                        errorString = ThisUtils.GetResourceString("BARCODE_INVALID_ITF");
                    }
                    break;
                case Symbology.PostNet:
                    break;

                case Symbology.Ean128FNC1:
                case Symbology.Ean128FNC1Composite:

                case Symbology.Ean128SSCC18FNC1:
                case Symbology.Ean128SSCC18FNC1Composite:
                case Symbology.Ean128SCC14FNC1:
                case Symbology.Ean128SCC14FNC1Composite:

                    // Each GS1-128 variant below must set validCode itself; the default is
                    // invalid.
                    validCode = false;
                    string displayCode = string.Empty;
                    string humanReadableText = string.Empty;
                    string invalidDataErrorMessageId = "BARCODE_INVALID_GS1128_GENERAL";

                    if (bcp.Symbology == Symbology.Ean128SSCC18FNC1)
                    {
                        invalidDataErrorMessageId = "BARCODE_INVALID_UCC128SSCC18";
                        // SSCC-18 takes 17 digits. Non-digits are stripped, and the data is padded
                        // or cut to that length.
                        validCode = ValidateBarcodeInFixLengthDigits(ref sbCode, 17);
                        displayCode = "00" + sbCode.ToString();

                        // The check digit is computed over "00" plus the 17 digits. It appears
                        // only in the text, because the library adds the encoded checksum itself.
                        char ch = CalculateSscc128CheckDigit(displayCode);
                        // The groups take 2, 1, 6 and 10 characters, which covers all 19
                        // characters of displayCode.
                        humanReadableText = string.Format("({0}) {1} {2} {3} {4}", displayCode.Substring(0, 2), // (00)
                        displayCode.Substring(2, 1),  // 0
                        displayCode.Substring(3, 6),  // 3456789
                        displayCode.Substring(9, 10), // 0123456789
                        ch);
                    }
                    else if (bcp.Symbology == Symbology.Ean128SCC14FNC1)
                    {
                        invalidDataErrorMessageId = "BARCODE_INVALID_SCC14";
                        // SCC-14 takes 13 digits; the check digit here is computed over those
                        // digits without the "01" prefix.
                        validCode = ValidateBarcodeInFixLengthDigits(ref sbCode, 13);
                        displayCode = "01" + sbCode.ToString();
                        char ch = CalculateSscc128CheckDigit(sbCode.ToString());
                        humanReadableText = string.Format("({0}) {1} {2} {3} {4}", displayCode.Substring(0, 2),
                             displayCode.Substring(2, 1),
                             displayCode.Substring(3, 7),
                             displayCode.Substring(10, 5),
                             ch);
                    }
                    else if (barcode.GS1128PIATS)
                    {
                        invalidDataErrorMessageId = "BARCODE_INVALID_GS1128_PIATS";
                        // A 22-character value starting with "21" already carries the AI, so it is
                        // removed before the length is normalised to 20.
                        if (sbCode.Length == 22 && sbCode.ToString().StartsWith("21"))
                        {
                            // sample print files have FNC1 + 21 at the beginning of the string
                            sbCode.Remove(0, 2);
                        }
                        validCode = ValidateBarcodeInFixLengthDigits(ref sbCode, 20);
                        displayCode = "21" + sbCode.ToString();
                        // The text shows the 20 data digits in four groups of five, without the
                        // AI.
                        humanReadableText = string.Format("{0} {1} {2} {3}",
                            displayCode.Substring(2, 5), // 01234
                            displayCode.Substring(7, 5), // 56789
                            displayCode.Substring(12, 5), // 01234
                            displayCode.Substring(17, 5)); // 56789
                    }
                    else if (barcode.GS1128ConsSmalls)
                    {
                        invalidDataErrorMessageId = "BARCODE_INVALID_GS1128_CONSSMALLS";
                        validCode = ValidateBarcodeInFixLengthDigits(ref sbCode, 21);
                        displayCode = sbCode.ToString();
                        // Consolidated smalls carry 21 digits. The check digit covers only the 14
                        // digits after the first 7 and is appended to the encoded data itself.
                        char ch = CalculateSscc128CheckDigit(displayCode.Substring(7));
                        humanReadableText = string.Format("({0}) {1} {2}{3}", displayCode.Substring(0, 7), // (7200300)
                            displayCode.Substring(7, 7), // 123-456
                            displayCode.Substring(14), // 10a-bcd-123{0}
                            ch);
                        displayCode = displayCode + ch;
                    }
                    else if (barcode.GS1128UCC128)
                    {
                        invalidDataErrorMessageId = "BARCODE_INVALID_UCC128SSCC18";
                        // This path is the same as SSCC-18 except for the five-group text. It then
                        // switches the symbology so that the checksum rule below treats it as
                        // SSCC-18.
                        validCode = ValidateBarcodeInFixLengthDigits(ref sbCode, 17);
                        displayCode = "00" + sbCode.ToString(); //remove the check digit
                        char ch = CalculateSscc128CheckDigit(displayCode);
                        humanReadableText = string.Format("({0}) {1} {2} {3} {4} {5}", displayCode.Substring(0, 2),   // (00)
                        displayCode.Substring(2, 1),   // 0
                     displayCode.Substring(3, 2),   // 05
                     displayCode.Substring(5, 5),   // 12345
                     displayCode.Substring(10, 9),  // 612345678
                     ch);
                        bcp.Symbology = Symbology.Ean128SSCC18FNC1;
                    }
                    else
                    {
                        invalidDataErrorMessageId = "BARCODE_INVALID_GS1128_GENERAL";
                        // homemade 128 barcodes may contain characters like () and -, so the raw data
                        // must not be compared with the display data because of such characters.
                        // if code is empty, return exception
                        // if not empty, let the barcode library decide whether the data can be barcoded
                        validCode = sbCode.Length > 0;
                        displayCode = sbCode.ToString();
                        humanReadableText = string.Empty;
                    }
                    // Only SCC-14 and SSCC-18 leave the check digit out of Code, so only they have
                    // the library add it. All other variants encode exactly displayCode.
                    if (bcp.Symbology == Symbology.Ean128SCC14FNC1 || bcp.Symbology == Symbology.Ean128SSCC18FNC1)
                    {
                        bcp.AddChecksum = true;
                    }
                    else
                    {
                        bcp.AddChecksum = false;
                    }
                    bcp.Code = displayCode;
                    bcp.HumanReadableText = humanReadableText;

                    // The message matches the branch, so each variant reports its own expected
                    // format.
                    if (!validCode)
                        errorString = ThisUtils.GetResourceString(invalidDataErrorMessageId);
                    break;
                case Symbology.MSI:
                    MsiChecksum msiChecksum = MsiChecksum.None;
                    // Parsing ignores case, and any unrecognised text falls back to no MSI
                    // checksum.
                    if (!Enum.TryParse<MsiChecksum>(barcode.MSIChecksum, true, out msiChecksum))
                        msiChecksum = MsiChecksum.None;
                    bcp.MsiChecksum = msiChecksum;
                    break;
                case Symbology.DataMatrix:
                case Symbology.GS1DataMatrix:
                    // Module size follows the narrow bar. Data Matrix gets no quiet zone, and
                    // tilde processing starts off so "~" is literal data.
                    bcp.DataMatrixModuleSize = bcp.BarWidth;
                    bcp.DataMatrixProcessTilde = false;
                    bcp.QuietZoneWidth = 0;
                    DataMatrixEncoding em = DataMatrixEncoding.AutoDetection;
                    if (!Enum.TryParse<DataMatrixEncoding>(barcode.DataMatrixEncodingMode, true, out em))
                        em = DataMatrixEncoding.AutoDetection;
                    bcp.DataMatrixEncoding = em;

                    DataMatrixFormat dmf = DataMatrixHelper.StringToDataMatrixFormat(barcode.DataMatrixFormat);
                    bcp.DataMatrixFormat = dmf;
                    // If the plain data is rejected, it is resent as tilde hex escapes of its
                    // UTF-8 bytes after a byte order mark. Example: "é" becomes
                    // "~hEF~hBB~hBF~hC3~hA9".
                    if (!IsCodeValid_FixBug(bcp, false))
                    {
                        bcp.DataMatrixByteEncodingName = "utf-8";
                        bcp.DataMatrixProcessTilde = true;
                        StringBuilder sbtilde = new StringBuilder();
                        sbtilde.Append("~hEF~hBB~hBF"); // UTF-8 byte order mark
                        byte[] bytes = Encoding.UTF8.GetBytes(displayData);
                        foreach( byte b in bytes)
                        {
                            sbtilde.Append("~h");
                        	sbtilde.Append(b.ToString("X2"));                        
                        }
                        bcp.Code = sbtilde.ToString();
                        // Only when the escaped form also fails is the data reported invalid.
                        if (!IsCodeValid_FixBug(bcp, false))
                        {

                        validCode = false;
                     int maxLength = DataMatrixHelper.GetMaxDataLength(dmf, false, bcp.Symbology == Symbology.GS1DataMatrix);
                     // The message depends on length: data longer than the format's maximum gets
                     // the too-long message, naming the maximum; anything else gets the generic
                     // invalid-data text.
                     if (sbCode.Length > maxLength)
                     {
                         sbCode.Remove(maxLength, sbCode.Length - maxLength);
                         errorString = ThisUtils.GetResourceString("BARCODE_INVALID_DATAMATRIX_TOOLONG",
                             bcp.Symbology.ToString(), barcode.DataMatrixFormat, maxLength);
                     }
                     else
                     {
                         errorString = ThisUtils.GetResourceString("BARCODE_INVALIDDATA", bcp.Symbology.ToString());
                     }
                }
            } break;
                case Symbology.Postal4State:
                case Symbology.Postal4StateCustomer:
                    // Bar spacing is the narrow bar scaled by the ratio, and the tracker bar is a
                    // third of the full bar height.
                    bcp.Postal4StateBarsSpacing = bcp.BarWidth * bcp.BarRatio;
                    bcp.Postal4StateTrackerBarWidth = bcp.BarWidth;
                    bcp.Postal4StateTrackerBarHeight = (bcp.BarHeight / 3);
                    break;
                case Symbology.Pdf417:
                case Symbology.MacroPdf417:
                    // PDF417 draws no quiet zone. Macro PDF417 is always truncated; plain PDF417
                    // follows the element.
                    bcp.QuietZoneWidth = 0;
                    bcp.Pdf417Columns = barcode.PDF417Columns;
                    bcp.Pdf417Rows = barcode.PDF417Rows;
                    bcp.Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)barcode.PDF417ECLevel;

                    Pdf417CompactionType pc = Pdf417CompactionType.Auto;
                    // Compaction text that does not parse, ignoring case, falls back to Auto.
                    if (!Enum.TryParse<Pdf417CompactionType>(barcode.PDF417CompactionType, true, out pc))
                        pc = Pdf417CompactionType.Auto;
                    bcp.Pdf417CompactionType = pc;

                    if (bcp.Symbology == Symbology.Pdf417)
                        bcp.Pdf417Truncated = barcode.PDF417Truncated;
                    else
                        bcp.Pdf417Truncated = true;
                    break;
                case Symbology.CompactPdf417:
                case Symbology.MicroPdf417:
                    bcp.QuietZoneWidth = 0;
                    // Compact PDF417 takes rows, columns, error correction level and truncation
                    // from the element. Micro PDF417 takes a version and is always truncated.
                    if (bcp.Symbology == Symbology.CompactPdf417)
                    {
                        bcp.Pdf417Columns = barcode.PDF417Columns;
                        bcp.Pdf417Rows = barcode.PDF417Rows;
                        bcp.Pdf417ErrorCorrectionLevel = (Pdf417ErrorCorrection)barcode.PDF417ECLevel;
                        bcp.Pdf417Truncated = barcode.PDF417Truncated;
                    }
                    else
                    {
                        MicroPdf417Version mpv = MicroPdf417Version.Auto;
                        if (!Enum.TryParse<MicroPdf417Version>(barcode.PDF417Version, true, out mpv))
                            mpv = MicroPdf417Version.Auto;
                        bcp.MicroPdf417Version = mpv;
                        bcp.Pdf417Truncated = true;
                    }

                    Pdf417CompactionType pc1 = Pdf417CompactionType.Auto;
                    if (!Enum.TryParse<Pdf417CompactionType>(barcode.PDF417CompactionType, true, out pc1))
                        pc1 = Pdf417CompactionType.Auto;
                    bcp.Pdf417CompactionType = pc1;

                    // An empty file ID becomes "000".
                    bcp.Pdf417FileId = barcode.PDF417FileID != string.Empty ? barcode.PDF417FileID : "000";
                    // Negative segment counts become 0.
                    bcp.Pdf417SegmentCount = barcode.PDF417SegmentCount >= 0 ? barcode.PDF417SegmentCount : 0;
                    // An index is kept only if it is above 0 and below the count; otherwise it is
                    // 0.
                    bcp.Pdf417SegmentIndex = (barcode.PDF417SegmentIndex > 0 && barcode.PDF417SegmentIndex < bcp.Pdf417SegmentCount) ? barcode.PDF417SegmentIndex : 0;
                    break;
                case Symbology.QRCode:
                case Symbology.MicroQRCode:
                case Symbology.GS1QRCode:
                    // QR modules follow the narrow bar. Data is encoded as UTF-8 with tilde
                    // processing off and no quiet zone.
                    bcp.QRCodeModuleSize = bcp.BarWidth;
                    bcp.QRCodeProcessTilde = false;
                    bcp.QRCodeByteEncodingName = "utf-8";
                    bcp.QuietZoneWidth = 0;
                    // Micro QR and standard QR read their version from different element fields;
                    // text that does not parse falls back to Auto.
                    if (bcp.Symbology == Symbology.MicroQRCode)
                    {
                        MicroQRCodeVersion mv = MicroQRCodeVersion.Auto;
                        if (!Enum.TryParse<MicroQRCodeVersion>(barcode.MicroQRCodeVersion, true, out mv))
                            mv = MicroQRCodeVersion.Auto;
                        bcp.MicroQRCodeVersion = mv;
                    }
                    else
                    {
                        QRCodeVersion qv = QRCodeVersion.Auto;
                        if (!Enum.TryParse<QRCodeVersion>(barcode.QRCodeVersion, true, out qv))
                            qv = QRCodeVersion.Auto;
                        bcp.QRCodeVersion = qv;
                    }

                    QRCodeEncoding qe = QRCodeEncoding.AutoDetection;
                    if (!Enum.TryParse<QRCodeEncoding>(barcode.QRCodeEncodingMode, true, out qe))
                        qe = QRCodeEncoding.AutoDetection;
                    bcp.QRCodeEncoding = qe;

                    // Error correction defaults to level M when the element text does not parse.
                    QRCodeErrorCorrectionLevel ecl = QRCodeErrorCorrectionLevel.M;
                    if (!Enum.TryParse<QRCodeErrorCorrectionLevel>(barcode.QRCodeECLevel, true, out ecl))
                        ecl = QRCodeErrorCorrectionLevel.M;
                    bcp.QRCodeErrorCorrectionLevel = ecl;
                    break;

                case Symbology.Ean8:           
                case Symbology.Ean13:               
                case Symbology.Isbn:
                case Symbology.UpcACode12:
                case Symbology.UpcECode8:
                case Symbology.UpcE:
                case Symbology.Ean99:
                    case Symbology.UpcACode12Composite:
                    case Symbology.UpcECode8Composite:
                    case Symbology.UpcECodeComposite:
                case Symbology.Ean13Composite:          
                case Symbology.Ean8Composite: 
                case Symbology.GTINCompositeOnly: 
                case Symbology.RSSCompositeOnly:
                    case Symbology.EanUcc128CompositeOnly:
                    // The helper returns the primary data, with any composite part joined by "|".
                    // It also sets the supplement and guard bars and may mark the data invalid.
                    string compositeCode = UpdateCompositeAndSupplementCode(barcode, bcp, (float)barcodeDpiY, ref validCode, ref errorString);
                    string codePrefix = string.Empty;
                    // EAN-99 data is encoded with a fixed "99" prefix.
                    if (bcp.Symbology == Symbology.Ean99)
                    {
                        codePrefix = "99";
                    }
                    else if (bcp.Symbology == Symbology.Isbn)
                    {
                        if (validCode)
                        {
                            validCode = false;
                            sbCode.Clear();
                            sbCode.Append(compositeCode);
                            // All-digit ISBNs of 12 or 13 digits are cut to 12. Those of 9 or 10
                            // are cut to 9 and prefixed with "978"; "123456789" becomes
                            // "978123456789". Any other all-digit length stays invalid.
                            if (GeneralUtility.IsStringAllDigits(sbCode.ToString(), -1))
                            {
                                if (sbCode.Length == 12 || sbCode.Length == 13)
                                {
                                    ValidateBarcodeInFixLengthDigits(ref sbCode, 12);
                                    validCode = true;
                                }
                                else if (sbCode.Length == 9 || sbCode.Length == 10)
                                {
                                    ValidateBarcodeInFixLengthDigits(ref sbCode, 9);
                                    sbCode.Insert(0, "978");
                                    validCode = true;
                                }
                            }
                            else
                            {
                                // Input with non-digits is stripped and padded or cut to 12, and
                                // is valid only if the original was all digits.
                                validCode = ValidateBarcodeInFixLengthDigits(ref sbCode, 12);
                            }
                        }
                        compositeCode = sbCode.ToString();
                    }
                    bcp.Code = codePrefix + compositeCode;
                    break;
                case Symbology.GS1DatabarExpandedStacked:
                case Symbology.RSSExpanded:
                case Symbology.RSSExpandedStacked:
                    // Expanded stacked types use a quiet zone of 100 and the element's segments
                    // per row. They override any earlier height with 34 times the narrow bar.
                    bcp.QuietZoneWidth = 100;
                    bcp.SegmentsPerRow = barcode.GS1DBExpStackedSegPerRow;
                    bcp.BarHeight = 34 * bcp.BarWidth; ; // maximum 34X
                    break;
                case Symbology.GS1DatabarTruncated:
                case Symbology.GS1DatabarStacked:
                case Symbology.RSS14Stacked:
                    bcp.QuietZoneWidth = 100;
                    // Stacked rows split the height after three separator widths. Example:
                    // BarHeight 500 and BarWidth 27.78 give (500 − 83.33) / 2 ≈ 208.3 per row,
                    // never less than one bar width.
                    double barHeight = ((bcp.BarHeight - 3 * bcp.BarWidth) / 2);
                    if (barHeight < bcp.BarWidth)
                        barHeight = bcp.BarWidth;
                    bcp.BarHeight = barHeight;
                    break;
                default:
                    break;
            } 


            // The library check runs only if the branch checks passed, so a branch error message
            // is not overwritten by a generic failure.
            if (validCode)
            {
                try
                {
                    validCode = IsCodeValid_FixBug(bcp, false);
                }
                catch (Exception ex)
                {
                    validCode = false;
                    errorString = ex.Message;
                }
            }
            return validCode;
        }

        /// <summary>
        /// Check the raw data must startwith ai, if not, add fnc1
        /// Check if the raw data contains check digits of previous ai (begin with [ai]), if not, add it.
        /// return the result string
        /// </summary>
        /// <param name="rawCode"></param>
        /// <returns></returns>
        private static string CheckAndGenerateCheckDigitForGS128(string rawCode, string ai)
        {
            // The AI is recognised in three forms: in parentheses, after the separator character,
            // or after "^!".
            string[] aiVarieties = new string[]{"(" + ai + ")", "\u00C8" + ai, "^!" + ai};
            string[] seps = new string[] { "(", "\u00C8", "^!"};

            int invalidSFN1Char = 0;
            string sourceCode = rawCode;
            // Data starting with the bare AI gets a separator character prepended so the loop can
            // find it, and it is removed at the end. Example: "0112345" becomes
            // "0100000000123457".
            if (sourceCode.StartsWith(ai))
            {
                sourceCode = "\u00C8" + rawCode;
                invalidSFN1Char = 1;
            }
            StringBuilder result = new StringBuilder();

            int nextAiPos = sourceCode.Length;
            int startPostition = 0;
            while (startPostition < sourceCode.Length )
            {
                nextAiPos = sourceCode.Length;
                string foundAiVar = null;
                // The first form in list order that occurs at or after the position is taken. This
                // is not necessarily the nearest one.
                foreach (string ai1 in aiVarieties)
                {
                    int x = sourceCode.IndexOf(ai1, startPostition);
                    if (x >= 0 && nextAiPos > x)
                    {
                        foundAiVar = ai1;
                        nextAiPos = x;
                        break;
                    }
                }
                if (foundAiVar != null)
                {
                    // Text before the AI is copied unchanged.
                    if (startPostition < nextAiPos)
                    {
                        result.Append(sourceCode.Substring(startPostition, nextAiPos - startPostition));
                    }
                    result.Append(foundAiVar);
                    nextAiPos = nextAiPos + foundAiVar.Length;
                    startPostition = -1;
                    // The field ends at the first separator kind in list order that occurs after
                    // the AI. If none occurs, it runs to the end.
                    foreach (string sep in seps)
                    {
                        startPostition = sourceCode.IndexOf(sep, nextAiPos);
                        if (startPostition >= nextAiPos)
                        {
                            break;
                        }
                    }
                    if (startPostition < 0)
                        startPostition = sourceCode.Length;
                    string aiData = sourceCode.Substring(nextAiPos, startPostition - nextAiPos);
                    // Each field found is padded and gets its check digit. Fields with other AIs
                    // are copied unchanged.
                    aiData =  NormalizeGTIN_SSCC18_Data(ai, aiData);
                    result.Append(aiData);
                }
                else
                {
                    // When no AI form remains, the rest is copied, and the position moves to the
                    // end, ending the loop.
                    result.Append(sourceCode.Substring(startPostition));
                    startPostition = nextAiPos;
                }
            }

            if (invalidSFN1Char > 0)
                result.Remove(0, invalidSFN1Char);
            return result.ToString();
        }

        /// <summary>
        /// The three passes run in sequence, each on the output of the previous one, so AI 01, 02
        /// and 00 fields are all normalised.
        /// </summary>
        private static string CheckAndGenerateCheckDigitForGS128_GTIN_SSCC18(string rawCode)
        {
            string result = rawCode;
            result = CheckAndGenerateCheckDigitForGS128(result, "01");
            result = CheckAndGenerateCheckDigitForGS128(result, "02");
            result = CheckAndGenerateCheckDigitForGS128(result, "00");
            return result;
        }

        /// <summary>
        /// Trims the data to its allowed length, pads it with leading zeros, and appends a mod-10
        /// check digit. AI 00 yields 18 digits; AI 01 and 02 yield 14.
        /// </summary>
        private static string NormalizeGTIN_SSCC18_Data(string ai, string data)
        {
            int fixedLen = 0;
            int tobeFilled = 0;
            StringBuilder aiDataBld = new StringBuilder(data.Trim());
            if (ai == "00")
            {
                tobeFilled = 17;
                fixedLen = 18;
            }
            else if (ai == "01" || ai == "02")
            {
                // For AI 01 and 02, the kept length depends on the input length. Up to 8 keeps 7,
                // so "12345670" becomes "1234567"; up to 11 keeps 11; 12 keeps 12; longer keeps
                // 13.
                if (aiDataBld.Length <= 8)
                    tobeFilled = 7;
                else if (aiDataBld.Length <= 11)
                    tobeFilled = 11;
                else if (aiDataBld.Length <= 12)
                    tobeFilled = 12;
                else
                    tobeFilled = 13;
                fixedLen = 14;
            }

            if (aiDataBld.Length > tobeFilled)
            {
                aiDataBld.Remove(tobeFilled, aiDataBld.Length - tobeFilled);
            }
            // Example: "1234567" is padded to "0000001234567", and its check digit 0 gives
            // "00000012345670".
            while (aiDataBld.Length < fixedLen - 1)
            {
                aiDataBld.Insert(0, '0');
            }
            char checkDigit = CalculateSscc128CheckDigit(aiDataBld.ToString());
            aiDataBld.Append(checkDigit);
            return aiDataBld.ToString();
        }

        private static bool ValidateBarcodeInFixLengthDigits(ref StringBuilder dataSB, int length)
        {
            // Validity is judged on the original text, before the cleanup below alters it.
            bool bRetVal = BarcodeElementModel.IsCodeAllDigits(dataSB.ToString(), length);

            // clear the non-digits
            for (int i = dataSB.Length - 1; i >= 0; --i)
            {
                // Characters outside '0' to '9' are dropped. Zeros are then appended on the right,
                // or the end is cut, to reach the length. "12-34" with length 6 becomes "123400".
                if (dataSB[i] < 48 || dataSB[i] > 57)
                    dataSB.Remove(i, 1);
            }

            // A length of 0 or less only strips non-digits.
            if (length > 0)
            {
                if (dataSB.Length < length)
                    dataSB.Append('0', length - dataSB.Length);
                if (dataSB.Length > length)
                    dataSB.Remove(length, dataSB.Length - length);
            }

            return bRetVal;
        }

        /// <summary>
        /// a shareware bug, a 0 barcode image causes an exception
        /// </summary>
        /// <param name="bcp"></param>
        /// <returns></returns>
        private static bool IsCodeValid_FixBug(BarcodeProfessional bcp, bool validateImage)
        {
            // Text is saved and restored around the IsCodeValid read, so the check leaves the
            // object's Text as it was.
            string temp = bcp.Text;
            bool bValid = bcp.IsCodeValid;
            bcp.Text = temp;
            // When asked, the image is also built, and any exception counts as invalid. Only
            // GetComposite2DBarcodeHeight asks for this.
            if (bValid && validateImage)
            {
                try
                {
                    bValid = bcp.Image != null;
                }
                catch
                {
                    bValid = false;
                }
            }
            return bValid;
        }
        /// <summary>
        /// update supplement, gs1 composite.
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="bcp"></param>
        /// <param name="heightFactor"></param>
        /// <param name="validCode"></param>
        /// <param name="errorString"></param>
        /// <returns></returns>
        public static string UpdateCompositeAndSupplementCode(BarcodeElementModel barcode, BarcodeProfessional bcp, float heightFactor,
                ref bool validCode, ref string errorString)
        {
            string barCode1, barCode2, supplementPartial;
            Supplement supplement = Supplement.None;

            // The current Code is split into primary data, composite data and supplement digits.
            BarcodeElementModel.SplitBarcodeCode(barcode.BarcodeSymbology, 
                bcp.Code, out barCode1, out barCode2, out supplementPartial);

            // A supplement is accepted only as exactly 2 or 5 digits. Anything else non-empty is
            // dropped and marks the data invalid.
            if (BarcodeElementModel.IsCodeAllDigits(supplementPartial, 2))
            {
                supplement = Supplement.Two;
            }
            else if (BarcodeElementModel.IsCodeAllDigits(supplementPartial, 5))
            {
                supplement = Supplement.Five;
            }
            else if (supplementPartial != string.Empty)
            {
                supplement = Supplement.None;
                supplementPartial = string.Empty;
                validCode = false;
                errorString = ThisUtils.GetResourceString("BARCODE_INVALID_SUPPLEMENT");
            }


            bcp.EanUpcSupplement = supplement;

            if (bcp.EanUpcSupplement != Supplement.None)
            {
                bcp.EanUpcSupplementCode = supplementPartial ;
                // The supplement gap is four narrow bars without a quiet zone, or 1.5 quiet zones
                // otherwise.
                if (bcp.QuietZoneWidth == 0)
                    bcp.EanUpcSupplementSeparation = bcp.BarWidth * 4;
                else
                    bcp.EanUpcSupplementSeparation = bcp.QuietZoneWidth * 1.5;

                // The supplement is lowered by the font height plus 2 dots, scaled with the height
                // factor.
                bcp.EanUpcSupplementTopMargin = (barcode.FontData.Height + 2) * heightFactor; 
            }
            //composite is off when composite is not set, may throw exception
            if (!string.IsNullOrEmpty(barCode2))
            {
                // Composite data is joined to the primary data with "|" only for symbologies that
                // carry a composite; others get an error.
                if (BarcodeElementModel.SymbologyContainsCompositeBarcode(barcode.BarcodeSymbology))
                    barCode1 = barCode1 + "|" + barCode2;
                else
                {
                    validCode = false;
                    errorString = ThisUtils.GetResourceString("BARCODE_INVALID_CCNOTSUPPORTED");
                }
            }

            bcp.GuardBar = (barcode.GuardBars);
            // only if HR is below, or GuardBarHeight will be <=0 which will cause NeoDynamic exception
            if (bcp.GuardBar)
            {
                // Without text, guard bars match the bars. With text, they extend by round(font
                // height × 5/7 − 2) dots; a 14-pixel font adds 8 × 13.89 ≈ 111.1.
                if (barcode.BarcodeTextPosition == BarcodeTextPositionEnum.None)
                    bcp.GuardBarHeight = bcp.BarHeight;
                else
                    bcp.GuardBarHeight = bcp.BarHeight + (int)Math.Round(bcp.Font.Height * 5f / 7f - 2f, 0) * heightFactor;
            }

            return barCode1;
        }

        /// <summary>
        /// Check the composite code's height to make it accurate.
        /// </summary>
        /// <param name="barcodeObj"></param>
        /// <param name="bcp"></param>
        /// <returns></returns>
        private static int GetComposite2DBarcodeHeight(BarcodeElementModel barcode, BarcodeProfessional bcp)
        {
            // We need to include the composite 2D barcode, if it exists.
            string barCode = bcp.Code;
            // Code and BarHeight are changed while measuring and restored before returning, so the
            // caller sees the object unchanged.
            double height = bcp.BarHeight;
            int cc2DHeight = 0;
            string componentBarcode, componentData, supplement;
            BarcodeElementModel.SplitBarcodeCode((BarcodeSymbologyEnum)bcp.Symbology, 
                barCode, out componentBarcode, out componentData, out supplement);
            // Without composite data, the height is 0 and nothing is rendered.
            if (componentData != string.Empty)
            {
                double barcodeDpiX;
                double barcodeDpiY;
                CalculateBarcodeSizeFactor(barcode, out barcodeDpiX, out barcodeDpiY);

                // Get the composite 2DBarcode height.
                bcp.BarHeight = 2 * barcodeDpiY; // current minimum height is 2 dots;
                // The linear part is rendered alone at the minimum bar height, then with its
                // composite. The pixel difference is the composite's height.
                bcp.Code = componentBarcode;

                // If the linear part alone is not valid or cannot render, the composite height
                // counts as 0.
                if (IsCodeValid_FixBug(bcp, true))
                {
                    Image image1 = bcp.GetBarcodeImage(_barcodeDpiX, _barcodeDpiY);

                    bcp.Code = componentBarcode + "|" + componentData;
                    Image image2 = bcp.GetBarcodeImage(_barcodeDpiX, _barcodeDpiY);
                    cc2DHeight = image2.Height - image1.Height;
                    image1.Dispose();
                    image2.Dispose();
                }
                

                bcp.Code = barCode;
                bcp.BarHeight = height;
            }

            return cc2DHeight;
        }

        public static char CalculateSscc128CheckDigit(string data)
        {
            // Use the MOD 10 check digit calculation algorithm.
            long iCheckDigit = 0;

            int j;
            // Weights alternate 3 and 1, starting with 3 at the rightmost digit. j is 0 there and
            // negative further left, and a bitwise test on a negative odd j still yields 1.
            for (int i = data.Length - 1; i >= 0; --i)
            {
                j = (i - data.Length + 1);

                if ( (j & 1) == 0)
                    iCheckDigit += ((data[i]) - 48) * 3;
                else
                    iCheckDigit += ((data[i]) - 48);
            }
            // Example: "0000000012345" sums 5×3 + 4 + 3×3 + 2 + 1×3 = 33, and (10 − 3) % 10 = 7
            // gives '7'. A sum ending in 0 gives '0'.
            byte bytTemp = (byte)((10 - (iCheckDigit % 10)) % 10);
            return (char)(bytTemp + 0x30);
        }

        public static char CalculateConsSmallsCheckDigit(string strData)
        {
            char chRetVal = '0';
            // Null or input shorter than 21 characters yields '0'.
            if (strData != null && strData.Length >= 21)
            {
                int iChecksum1 = 0;
                int iChecksum2 = 0;
                // Only positions 7 to 20 count. Even positions weigh 3 and odd ones 1, so the last
                // of the 21 digits gets weight 3.
                for (int i = 7; i < 21; i++)
                {
                    if ((i & 1) == 0)
                        iChecksum1 += (strData[i] - 48);
                    else
                        iChecksum2 += (strData[i] - 48);
                }
                // A remainder of 0 would give 10, which is mapped back to 0.
                byte bytTemp = (byte)(10 - (iChecksum2 + iChecksum1 * 3) % 10);
                if (bytTemp == 10)
                    bytTemp = 0;
                chRetVal = (char)(bytTemp + 0x30);
            }
            return chRetVal;
        }

        /// <summary>
        /// Dpi used by barcode generation in Orion.
        /// </summary>
        private static float _barcodeDpiX = 72;
        /// <summary>
        /// Both axes use 72 dpi, so the size factors are 1000 / 72 ≈ 13.89, and one rendered pixel
        /// equals one element dot.
        /// </summary>
        private static float _barcodeDpiY = 72;

        /// <summary>
        /// AIs listed here do not get the separator character inserted after their field when "^!"
        /// boundaries are rejoined. A field is matched by the start of its text.
        /// </summary>
        private static string[] _aiWithoutFNC1 = new string[]{
            "00", "01", "02", "03", "04",
            "11", "12", "13", "14", "15", "16", "17", "18", "19", "20",
            "31", "32", "33", "34", "35", "36",
            "41" };

    }
}

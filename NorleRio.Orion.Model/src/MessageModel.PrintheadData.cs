/*
 * Builds the printable and display images of a printhead's elements and keeps that printhead's
 * element lists and saved settings in step. For images, each element's 1bpp bitmap is read into a
 * byte array through MonoBitmapDotMatrixHelper, drawn into a shared byte buffer, and written back
 * into the target bitmap only at the end. Static-element saving runs SaveStaticElementsBitmap or
 * SaveStaticElementsExtBitmap, then SaveStaticElementsBitmap_Core, then SaveElementsBitmap, and
 * writes a .bmp file. The per-type lists such as _counterElements and _textElements are the shared
 * state that the count limits, AddElement, DeleteElement and LoadElementsData all read or change.
 * SaveConfigurationData derives margins and jet offsets into _properties before returning a copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System.Xml;
using System.Drawing.Imaging;
using System.Collections;

namespace NorleRio.Orion.Model {
    public partial class MessageModel {
        /// <summary>
        /// This class is designed to associate with a single MessageHeadModel,
        /// and store the same set of the message properties (border, speed, elements...)
        /// for a single printer head, + holding a reference of _printerData.
        /// </summary>
        public partial class PrintheadData {

            #region versions of operations

            /// <summary>
            /// Builds the display image of an inverse-background element over what lies beneath it.
            /// The pixels of other elements that overlap element.Bound inside the jet area are
            /// copied into a new bitmap of the element's size, and elementBitmp is then laid over
            /// it in inverse mode. When nothing overlaps, elementBitmp itself is returned.
            /// Otherwise the new bitmap is returned and elementBitmp is left to the caller, since
            /// it is not disposed here. Example: element at (10,0,20,8) and neighbour at
            /// (25,0,20,8) overlap in (25,0,5,8).
            /// </summary>
            public Bitmap GenerateElementBitmapInverseBackground(ElementModel element, Bitmap elementBitmp) {
                Rectangle elementBound = element.Bound;
                Bitmap overallBitmap = null;
                byte[] overallBytes = null;
                byte[] sourceArrayBytes = null;
                int overallBitmapPadding = 0, overallBitmapRowBytes = 0;
                int sourceArrayPadding, sourceArrayRowBytes;
                // The jet area has its origin at (0,0), so overlaps that fall outside the
                // substrate jet size are cut away before any pixels are copied.
                Rectangle printheadBound = new Rectangle(new Point(0, 0), GetSubstrateJetSize());
                foreach (ElementModel e in GetElementList()) {
                    // The element itself and any other inverse-background element are skipped.
                    // Only ordinary elements supply the background that gets inverted.
                    if (e == element || e.InverseBg) continue;
                    Rectangle intersection = Rectangle.Intersect(elementBound, e.Bound);
                    // Rectangle.Intersect yields a zero-size rectangle when there is no overlap,
                    // and the zero check below relies on that to skip the element.
                    intersection.Intersect(printheadBound);
                    if (intersection.Height == 0 || intersection.Width == 0) continue;
                    // The target bitmap and its byte buffer are created lazily on the first real
                    // overlap. If none occurs, overallBitmap stays null and the original bitmap is
                    // returned unchanged.
                    if (overallBitmap == null) {
                        overallBitmap = new Bitmap(elementBound.Width, elementBound.Height, PixelFormat.Format1bppIndexed);
                        overallBytes = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(overallBitmap, out overallBitmapPadding, out overallBitmapRowBytes, 255);
                    }
                    using (Bitmap eleBmp = e.GetBitmapForDisplay(ElementDisplayFormatEnum.RealData, true)) {
                        Rectangle sourceRect = intersection;
                        // Moves the overlap from message coordinates into the neighbour's own
                        // bitmap. In the example, (25,0,5,8) becomes (0,0,5,8) inside the
                        // neighbour.
                        sourceRect.Offset(-e.Bound.Left, -e.Bound.Top);
                        sourceArrayBytes = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(eleBmp, out sourceArrayPadding, out sourceArrayRowBytes, -1);
                        byte[] eleDotMatrix = MonoBitmapDotMatrixHelper.GetDotMatrixFromBitmapBits(sourceArrayBytes, sourceArrayPadding, sourceArrayRowBytes, sourceRect);
                        // The destination is the overlap relative to the element's bound. In the
                        // example, 25-10 gives column 15 and 0-0 gives row 0.
                        MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(eleDotMatrix, sourceRect.Width, sourceRect.Height, overallBytes, overallBitmapPadding, overallBitmapRowBytes, (intersection.Left - elementBound.Left), (intersection.Top - elementBound.Top));
                    }
                }
                if (overallBitmap != null) {
                    sourceArrayBytes = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(elementBitmp, out sourceArrayPadding, out sourceArrayRowBytes, -1);
                    // The element's own bits are laid on the collected background at (0,0),
                    // covering its full bound, with inverse-background handling applied.
                    MonoBitmapDotMatrixHelper.SetBitmapBitsOnBitmapBitsInverseBg(sourceArrayBytes, false, elementBound.Width, elementBound.Height, sourceArrayPadding, overallBytes, overallBitmapPadding, overallBitmapRowBytes, 0, 0, 1, 1);
                    // Changes made to overallBytes reach the bitmap only through this write-back,
                    // so it must follow every drawing step.
                    MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(overallBitmap, overallBytes);
                    element.ProcessElementBitmapForColorDpiForDisplay(overallBitmap);
                    return overallBitmap;
                }
                return elementBitmp;
            }

            /// <summary>
            /// This method returns:
            /// 1. the bitmap containing the combined image of the elements;
            /// 2. the relatively rectangle in which the bitmap image is.
            /// 
            /// For static elements, the caller should pass them all as the parameter: staticElements.
            /// Since static elements inverse-bg feature implementation was update to combine all
            /// static elements into one bitmap, it could never import any element image data from
            /// the area of other elements any more (although they can still import data from the
            /// data source).
            /// 
            /// For non-static elements, the caller should pass each element separately in a loop. Since
            /// only static elements' inverse-bg depends on the non-static elements.
            /// </summary>
            public Bitmap SaveElementsBitmap(IList<ElementModel> staticElements, bool clipPrintheadRange, bool alignYto8, ref Rectangle contentBound) {
                // Starts from the caller's contentBound rather than empty. A caller can therefore
                // force a minimum area: SaveStaticElementsExtBitmap passes a bound stretched to
                // column 0, while SaveStaticElementsBitmap passes Rectangle.Empty.
                Rectangle allElementsBound = contentBound;
                foreach (ElementModel e1 in staticElements) {
                    ElementModel e = e1;
                    if (!(e.Bound.Width != 0 && e.Bound.Height != 0 && e.IsStaticElement(true))) {
                        using (Bitmap bmp = e.GetBitmapForPrinter(clipPrintheadRange)) {}
                    }
                    // The first bound is taken as it is, because a union with the empty rectangle
                    // would pull in the origin. Union(Empty, (10,5,20,8)) would give (0,0,30,13)
                    // instead of (10,5,20,8).
                    if (allElementsBound.IsEmpty)
                        allElementsBound = e.Bound;
                    else
                        allElementsBound = Rectangle.Union(allElementsBound, e.Bound);
                }
                // Under a demo license, the bound grows to cover every element of the printhead,
                // not only the ones passed in, so the demo pattern drawn later spans the whole
                // message.
                if (Host.IsDemoLicense()) {
                    // for demo license
                    foreach (ElementModel e in GetElementList()) {
                        if (allElementsBound == Rectangle.Empty)
                            allElementsBound = e.Bound;
                        else
                            allElementsBound = Rectangle.Union(allElementsBound, e.Bound);
                    }
                }
                Rectangle printheadRange = GetSubstrateJetBound();
                // Clipping to the substrate jet bound keeps the combined bitmap within the
                // printable area. Without it, elements placed off the head would enlarge the file.
                if (clipPrintheadRange) {
                    allElementsBound = Rectangle.Intersect(allElementsBound, printheadRange);
                }
                // Aligns the bound to 8-row bands. The top is pulled up to the previous multiple
                // of 8 by a union with a one-row strip there, and the height is then rounded up to
                // a multiple of 8. Example: Y=13 and H=10 give a strip at Y=8, so the union is Y=8
                // with H=15, and 15 rounds to 16, covering rows 8 to 23.
                if (alignYto8) {
                    if ((allElementsBound.Y % 8) != 0) {
                        Rectangle topRectangle = new Rectangle(allElementsBound.Left, (allElementsBound.Top / 8) * 8, allElementsBound.Width, 1);
                        allElementsBound = Rectangle.Union(allElementsBound, topRectangle);
                    }
                    if ((allElementsBound.Height % 8) != 0) {
                        allElementsBound.Height = (allElementsBound.Height / 8 + 1) * 8;
                    }
                }
                // The final bound goes back to the caller even when it is empty or no bitmap is
                // made. Callers read its X and Y as the bitmap position.
                contentBound = allElementsBound;
                Bitmap combinedBitmap = null;
                // A bound without area yields a null bitmap, and SaveStaticElementsBitmap_Core
                // then writes no file.
                if (allElementsBound.Width > 0 && allElementsBound.Height > 0) {
                    combinedBitmap = new Bitmap(allElementsBound.Width, allElementsBound.Height, PixelFormat.Format1bppIndexed);
                    int pixelBits;
                    int bitsPerRow;
                    // pixelBits and bitsPerRow receive the padding and row-byte outputs, the same
                    // two values named overallBitmapPadding and overallBitmapRowBytes in
                    // GenerateElementBitmapInverseBackground.
                    byte[] combinedBytes = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(combinedBitmap, out pixelBits, out bitsPerRow, 255);
                    // Each element's InverseBg flag is passed to the drawing call, so the drawing
                    // order from OrderElementListInverseBgToEnd decides which already-drawn pixels
                    // an inverse element acts on.
                    IList<ElementModel> orderedElements = OrderElementListInverseBgToEnd(staticElements);
                    foreach (ElementModel e1 in orderedElements) {
                        ElementModel e = e1;
                        using (Bitmap bmp = e.GetBitmapForPrinter(clipPrintheadRange)) {
                            if (bmp != null) {
                                // Element positions are made relative to the combined bound. After
                                // the align-to-8 step, an element at Y=13 in a bound starting at
                                // Y=8 lands at row 5.
                                int x = e.Location.X - allElementsBound.X;
                                int y = e.Location.Y - allElementsBound.Y;
                                MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(bmp/*Bpp1*/, false/*Light1*/, combinedBytes, pixelBits, bitsPerRow, x, y, e.InverseBg);
                            }
                        }
                    }
                    if (Host.IsDemoLicense()) {
                        // for demo license
                        if (Printhead.Printer.PrinterType.IsDODPrinter()) { // DOD Demo image
                            // The demo dot pattern is 5x5 for heads with fewer than 8 jets and 8x8
                            // otherwise.
                            DotPattern pat = (Printhead.Jets < 8) ? DotPattern.Dot5x5 : DotPattern.Dot8x8;
                            int deltaX = 0;
                            // A bound narrower than six pattern widths gets one horizontally
                            // centred copy. A wider bound gets copies every six pattern widths
                            // from column 0. Example with an 8-wide pattern: width 40 gives deltaX
                            // 16 and a single copy, while width 100 gives copies at 0, 48 and 96.
                            if (allElementsBound.Width < pat.Width * 6) //except "<" -- to avoid double print when it is 6
                                deltaX = (allElementsBound.Width - pat.Width) / 2;
                            // deltaY is the centring offset. It is negative when the pattern is
                            // taller than the bound, and it is passed on unchanged.
                            int deltaY = (allElementsBound.Height - pat.Height) / 2;
                            while (deltaX < allElementsBound.Width) {
                                MonoBitmapDotMatrixHelper.SetDotMatrixOnBitmapBits(pat.Pattern, pat.Width, pat.Height, combinedBytes, pixelBits, bitsPerRow, deltaX, deltaY);
                                deltaX += pat.Width * 6;
                            }
                        } else {
                            // For non-DOD printers, the logo is centred vertically and repeated
                            // every two logo widths, starting at column 0.
                            Bitmap logoBmp = Host.GetSystemImage(SystemImageEnum.NorleRioLogo);
                            int deltaX = 0;
                            int deltaY = (allElementsBound.Height - logoBmp.Height) / 2;
                            while (deltaX < allElementsBound.Width) {
                                MonoBitmapDotMatrixHelper.SetBitmapOnBitmapBits(logoBmp, false, combinedBytes, pixelBits, bitsPerRow, deltaX, deltaY, false);
                                deltaX += logoBmp.Width * 2;
                            }
                        }
                    }
                    MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(combinedBitmap, combinedBytes);
                }
                return combinedBitmap;
            }

            /// <summary>
            /// Saves the bitmap of the current static elements and records where it goes.
            /// StaticElementsBitmapFile is cleared first, so it stays empty if saving throws.
            /// Passing Rectangle.Empty lets the elements alone decide the bound, whose X and Y
            /// become the stored bitmap position. StaticElements becomes the concatenated embedded
            /// id strings of those same elements, in list order, so the bitmap and the list of
            /// elements it contains are recorded together.
            /// </summary>
            public void SaveStaticElementsBitmap(string messageFolder) {
                StaticElementsBitmapFile = string.Empty;
                List<ElementModel> staticElements = GetStaticElementList(false, true);
                Rectangle allElementsBound = Rectangle.Empty;
                // When no bitmap is produced, the core returns string.Empty, and the file property
                // stays empty while the position fields still take the bound's X and Y.
                string filename = SaveStaticElementsBitmap_Core(staticElements, messageFolder, STATIC_ELEMENTS_BMP_FILENAE, ref allElementsBound);
                StaticElementsBitmapFile = filename;
                StaticElementsBitmapXPosition = allElementsBound.X;
                StaticElementsBitmapYPosition = allElementsBound.Y;
                StringBuilder builder = new StringBuilder();
                foreach (ElementModel e in staticElements) {
                    builder.Append(e.GetEmbeddedElementIdString());
                }
                StaticElements = builder.ToString();
            }

            /// <summary>
            /// Saves an extended static bitmap that also carries user-data elements with non-blank
            /// Data. Unlike the plain static bitmap, it stores only the file name and not a
            /// position.
            /// </summary>
            public void SaveStaticElementsExtBitmap(string messageFolder) {
                StaticElementsExtBitmapFile = string.Empty;
                // Unions the bound of all elements with a rectangle from column 0 and row 0 that
                // is Jets rows high, so the bitmap starts at (0,0) and covers the head height.
                // Example: bounds (30,4,50,8) with 16 jets gives rectXPos (0,0,30,16) and a union
                // of (0,0,80,16).
                Rectangle bounds = GetBoundsForAllElements(false);// whether inverse-bg element is involved
                Rectangle rectXPos = new Rectangle(0, 0, bounds.X, Printhead.Jets);
                bounds = Rectangle.Union(bounds, rectXPos);
                // When there are no elements, the width would be 0, so a fixed width of 64 columns
                // keeps a bitmap that can still be produced.
                if (bounds.Width == 0) bounds.Width = 64;
                List<ElementModel> staticElements = GetStaticElementList(false, true);
                Dictionary<ElementModel, string> elementsData = new Dictionary<ElementModel, string>();
                IList<ElementModel> userDataElements = GetUserDataElementList();
                foreach (ElementModel e in userDataElements) {
                    // A user-data element with non-blank Data is rendered with that Data as its
                    // default. The previous default is kept in elementsData and written back after
                    // the save, whether or not it succeeds.
                    if (!string.IsNullOrWhiteSpace(e.Data)) {
                        // Adding to staticElements makes these user-data elements part of the same
                        // combined bitmap as the static ones.
                        staticElements.Add(e);
                        elementsData.Add(e, e.UserDataDefault);
                        e.SetPropertySilent("User Data Default", e.Data);
                    }
                }
                try {
                    string filename = SaveStaticElementsBitmap_Core(staticElements, messageFolder, STATIC_ELEMENTS_EXT_BMP_FILENAE, ref bounds);
                    StaticElementsExtBitmapFile = filename;
                } finally {
                    foreach (KeyValuePair<ElementModel, string> pair in elementsData) {
                        pair.Key.SetPropertySilent("User Data Default", pair.Value);
                    }
                }
            }

            /// <summary>
            /// Builds the static bitmap path as the graphic-related folder name, the printhead
            /// index, an underscore, the given name and ".bmp". With folder F, index 2 and name N,
            /// it gives F2_N.bmp. A null or empty messageFolder returns this relative path.
            /// Otherwise the normalized message folder is put in front of it.
            /// </summary>
            public string GenerateStaticBitmapFileName(string messageFolder, string bmpFileName) {
                string folderName = Orion.Model.ElementModel.GetElementGraphicFileRelatedFolderName(this.PrinterData.PrinterId);
                string fileMedFileName = string.Format("{0}{1}_{2}.bmp", folderName, PrintheadIndex, bmpFileName);
                if (string.IsNullOrEmpty(messageFolder)) {
                    return fileMedFileName;
                } else {
                    messageFolder = FileIOUtility.NormalizeFolderName(messageFolder);
                    return messageFolder + fileMedFileName;
                }
            }

            /// <summary>
            /// Renders the given elements with clipping to the jets and 8-row alignment, adapts the
            /// bitmap for the printer, and writes it as a .bmp file. It returns the relative file
            /// name for the message, or string.Empty when there was nothing to draw.
            /// allElementBounds is updated to the final bound. A failed file write is rethrown with
            /// a localized message that includes the full path.
            /// </summary>
            private string SaveStaticElementsBitmap_Core(IList<ElementModel> staticElements, string messageFolder, string bmpFileName, ref Rectangle allElementBounds) {
                string retFilePathAndName = string.Empty;
                Bitmap combinedBitmap = SaveElementsBitmap(staticElements, true, true, ref allElementBounds);
                if (combinedBitmap != null) {
                    try {
                        // combinedBitmap is passed by ref and may be replaced. The finally block
                        // below disposes whatever bitmap the variable refers to by then.
                        ElementModel.ModifyBitmapForPrinter(ref combinedBitmap);
                        // content useful for message at message path, e.g. this.Filename (not fullfilename)
                        retFilePathAndName = GenerateStaticBitmapFileName(null, bmpFileName);
                        // content used for real file saving -- actually at physical message path
                        string fileFullPathAndName = GenerateStaticBitmapFileName(messageFolder, bmpFileName);
                        try {
                            FileIOUtility.SaveBitmapFile(combinedBitmap, fileFullPathAndName, ImageFormat.Bmp);
                        } catch (Exception exception) {
                            retFilePathAndName = null;
                            throw new Exception(ThisUtils.GetResourceString("MODEL_ERROR_SAVEBITMAPTOFILE", fileFullPathAndName, exception.Message));
                        }
                    } finally {
                        combinedBitmap.Dispose();
                    }
                }
                return retFilePathAndName;
            }

            #endregion

            /// <summary>
            /// Two printheads count as having the same resolution when both X and Y DPI differ by
            /// less than 0.1. For example, 300 and 300.05 match, while 300 and 300.2 do not.
            /// </summary>
            public bool IsSameDpiAsPrinthead(PrintheadData printheadData) {
                if (Math.Abs(this.DpiX - printheadData.DpiX) < 0.1f &&
                    Math.Abs(this.DpiY - printheadData.DpiY) < 0.1f) {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Returns null for printers that are not CIJ. Otherwise it returns the raster-mode
            /// bytes for this printer's RasterMode and this head's jet count.
            /// </summary>
            public byte[] GetRasterModeData() {
                byte[] byteArray = null;
                if (Printhead.Printer.PrinterType.IsCIJPrinter()) { // raster mode data is only for CIJ
                    byteArray = PrinterData.GetRasterModeData(this.PrinterData.RasterMode, this.Printhead.Jets);
                }
                return byteArray;
            }

		#region SaveState / LoadState methods
		/// <summary>
		/// Merges the given properties into the shared _properties through PropertyList.Update.
		/// </summary>
		private void LoadConfigurationData(PropertyList properties)
		{
			//橫排用 properties 替換當前的屬性
			_properties.Update(properties);
		}
		/// <summary>
		/// Refreshes the derived settings in _properties and returns a new "configuration" list
		/// holding the printhead type id together with all of _properties. Empty static-bitmap
		/// properties are removed first, and copy-of-head properties are dropped when CopyOfHead is
		/// 0. The print area height is forced to the jet count. Margins are taken from the bound of
		/// all elements, and the offset jets are added to the Y values. Example: width 200, 16 jets
		/// and elements in (10,2,150,8) give left 10, right 40, top 2 and bottom 6.
		/// </summary>
		public NorleRio.Orion.Utility.PropertyList SaveConfigurationData()
		{
			RemoveEmptyStaticElementsBitmapProperties();
			// Assigning the property to itself runs its setter with the current value.
			PrintEnable = PrintEnable;
			if (CopyOfHead == 0) {
				_properties.RemoveProperty(PROP_COPY_OF_HEAD);
				_properties.RemoveProperty(PROP_COPY_SQUIDCHECK);
			}
			// 保存 Configuration.ini 中那些需要根據畫面設定值修改其內容的項目
			Size sSizePrintAreaSize = GetSubstrateJetSize();
			sSizePrintAreaSize.Height = Printhead.Jets;
			Rectangle elementsBoundary = GetBoundsForAllElements(false);//inverse bg enabled

			_properties.SetProperty(PROP_SUBSTRATE_JET_WIDTH, sSizePrintAreaSize.Width);
			_properties.SetProperty(PROP_SUBSTRATE_JET_HEIGHT, sSizePrintAreaSize.Height);
			_properties.SetProperty(PROP_ELEMENT_LEFT_MARGIN, elementsBoundary.Left);
			_properties.SetProperty(PROP_ELEMENT_RIGHT_MARGIN, sSizePrintAreaSize.Width - elementsBoundary.Right);
			_properties.SetProperty(PROP_ELEMENT_TOP_MARGIN, elementsBoundary.Top);
			_properties.SetProperty(PROP_ELEMENT_BOTTOM_MARGIN, sSizePrintAreaSize.Height - elementsBoundary.Bottom);
			
			// A positive offset is stored. Zero or less removes the key, so only heads with an
			// offset carry it.
			int printheadOffsetJets = _printhead.GetPrintheadType().OffsetJets;
			if (printheadOffsetJets > 0) {
				_properties.SetProperty(PROP_PRINTHEAD_OFFSET_JETS, printheadOffsetJets);
			} else {
				_properties.RemoveProperty(PROP_PRINTHEAD_OFFSET_JETS);
			}
			string[] arrOffsetYNames = new string[] {
				PROP_STATIC_BMP_Y, PROP_ELEMENT_TOP_MARGIN
            };
			// Both the static bitmap Y and the top margin just computed are shifted down by the
			// offset. With offset 4 and top margin 2, the stored top margin becomes 6.
			foreach (string eachYName in arrOffsetYNames) {
				int existingValue = _properties.GetIntProperty(eachYName, 0);
				_properties.SetProperty(eachYName, existingValue + printheadOffsetJets);
			}

			//構造一個加入了修改後數據的 PropertyList 返回該 List
			PropertyList retProperies = new PropertyList("configuration");			
			PrintheadTypeModel printheadType = _printhead.GetPrintheadType();
			retProperies.SetProperty(PROP_PRINTHEAD_TYPE, printheadType.Id);
			retProperies.Update(_properties);
			return retProperies;
		}
		/// <summary>
		/// True when any of the nine per-type lists holds at least one element.
		/// </summary>
		public bool ContainsElement() {
			return (_textElements.Count > 0 || _barcodeElements.Count > 0
				 || _graphicElements.Count > 0 || _counterElements.Count > 0
				 || _datetimeElements.Count > 0 || _shiftElements.Count > 0
				 || _paraTextElements.Count > 0 || _calcFieldElements.Count > 0
				 || _voicePickCodeElements.Count > 0
				);
		}
		/// <summary>
		/// Checks only the list that belongs to the element's runtime type, testing the types in
		/// the order shown. Null returns false.
		/// </summary>
		public bool ContainsElement(ElementModel element) {
			if (element != null) {
				if (element is CounterElementModel && _counterElements.Contains(element as CounterElementModel))
					return true;
				if (element is DatetimeElementModel && _datetimeElements.Contains(element as DatetimeElementModel))
					return true;
				if (element is ShiftElementModel && _shiftElements.Contains(element as ShiftElementModel))
					return true;
				if (element is BarcodeElementModel && _barcodeElements.Contains(element as BarcodeElementModel))
					return true;
				if (element is ParaTextElementModel && _paraTextElements.Contains(element as ParaTextElementModel))
					return true;
				if (element is CalcFieldElementModel && _calcFieldElements.Contains(element as CalcFieldElementModel))
					return true;
				if (element is VoicePickCodeElementModel && _voicePickCodeElements.Contains(element as VoicePickCodeElementModel))
					return true;
				if (element is TextElementModel && _textElements.Contains(element as TextElementModel))
					return true;
				if (element is GraphicElementModel && _graphicElements.Contains(element as GraphicElementModel))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Counts graphic elements, leaving out any listed in excludedElements. A null or empty
		/// list counts them all. The limit comes from max_graphic_elements and is 0 when the key is
		/// missing, which ElementCountReachedLimit treats as no limit.
		/// </summary>
		public void GetGraphicElementCountAndLimit(List<ElementModel> excludedElements, out int currentCount, out int maximumCount) {
			if (excludedElements != null && excludedElements.Count > 0) {
				currentCount = 0;
				foreach (ElementModel element in GraphicElements) {
					if (excludedElements.IndexOf(element) < 0)
						currentCount += 1;
				}
			} else {
				currentCount = GraphicElements.Count;
			}
			maximumCount = Printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_graphic_elements", 0);
		}
		/// <summary>
		/// Same counting as for graphics, against max_barcode_elements with a default of 0.
		/// </summary>
		public void GetBarcodeElementCountAndLimit(List<ElementModel> excludedElements, out int currentCount, out int maximumCount) {
			if (excludedElements != null && excludedElements.Count > 0) {
				currentCount = 0;
				foreach (ElementModel element in BarcodeElements) {
					if (excludedElements.IndexOf(element) < 0)
						currentCount += 1;
				}
			} else {
				currentCount = BarcodeElements.Count;
			}
			maximumCount = Printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_barcode_elements", 0);
		}
		/// <summary>
		/// The excluded list is ignored for counters, datetimes, shifts, voice-pick codes and calc
		/// fields, which are always counted in full. Their limits default to 16, 16, 8, 4 and 4.
		/// </summary>
		public void GetCounterElementCountAndLimit(List<ElementModel> excludedElements, out int currentCount, out int maximumCount) {
			currentCount = CounterElements.Count;
			maximumCount = Printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_counter_elements", 16);
		}
		public void GetDatetimeElementCountAndLimit(List<ElementModel> excludedElements, out int currentCount, out int maximumCount) {
			currentCount = DatetimeElements.Count;
			maximumCount = Printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_datetime_elements", 16);
		}
		public void GetShiftElementCountAndLimit(List<ElementModel> excludedElements, out int currentCount, out int maximumCount) {
			currentCount = ShiftElements.Count;
			maximumCount = Printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_shift_elements", 8);
		}
		public void GetVoicePickCodeElementCountAndLimit(List<ElementModel> excludedElements, out int currentCount, out int maximumCount) {
			currentCount = VoicePickCodeElements.Count;
			maximumCount = Printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_voicepickcode_elements", 4);
		}
		public void GetCalcFieldElementCountAndLimit(List<ElementModel> excludedElements, out int currentCount, out int maximumCount) {
			currentCount = CalcFieldElements.Count;
			maximumCount = Printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_calcfield_elements", 4);
		}
		/// <summary>
		/// Text and paragraph-text elements share one limit, max_text_elements, so both lists are
		/// counted against it, minus any excluded elements.
		/// </summary>
		public void GetTextElementCountAndLimit(List<ElementModel> excludedElements, out int currentCount, out int maximumCount) {
			if (excludedElements != null && excludedElements.Count > 0) {
				currentCount = 0;
				foreach (TextElementModel element in TextElements) {
					ElementModel curElement = element as ElementModel;
					if (excludedElements.IndexOf(curElement) < 0)
						currentCount += 1;
				}
				foreach (ParaTextElementModel element in ParaTextElements) {
					ElementModel curElement = element as ElementModel;
					if (excludedElements.IndexOf(curElement) < 0)
						currentCount += 1;
				}
			} else {
				currentCount = TextElements.Count + ParaTextElements.Count;
			}
			maximumCount = Printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "max_text_elements", 0);
		}
		public void GetDailyCounterElementCountAndLimit(out int currentCount, out int maximumCount) {
			GetDailyCounterElementCountAndLimit(null, out currentCount, out maximumCount);
		}
		/// <summary>
		/// Counts daily counters other than excludeCounter. A null excludeCounter counts all of
		/// them. The maximum is fixed at 1 and is not read from the configuration.
		/// </summary>
		public void GetDailyCounterElementCountAndLimit(CounterElementModel excludeCounter, out int currentCount, out int maximumCount) {
			currentCount = 0;
			maximumCount = 1;
			foreach (CounterElementModel oneCounter in CounterElements){
				if (oneCounter != excludeCounter && oneCounter.DailyCounter){
					currentCount += 1;
				}
			}
		}
		/// <summary>
		/// Reports whether the element's type is already at its limit. It is true only when the
		/// limit is positive and the current count is at or above it, so with a limit of 4 and 4
		/// present it returns true. When SaveStaticElementsBitmap is set, static elements are
		/// passed as exclusions, which only the graphic, barcode and text counters use. A type not
		/// handled here leaves both counts at 0 and returns false.
		/// </summary>
		public bool ElementCountReachedLimit(ElementModel element, out int currentCount, out int maximumCount) {
			currentCount = 0;
			maximumCount = 0;
			List<ElementModel> excludedElements = new List<ElementModel>();
			if (Host.Settings.SaveStaticElementsBitmap) {
				excludedElements = GetStaticElementList(false, true);
			}
			if (element is GraphicElementModel) {
				GetGraphicElementCountAndLimit(excludedElements, out currentCount, out maximumCount);
			} else if (element is BarcodeElementModel) {
				GetBarcodeElementCountAndLimit(excludedElements, out currentCount, out maximumCount);
			} else if (element is CounterElementModel) {
				GetCounterElementCountAndLimit(excludedElements, out currentCount, out maximumCount);
			} else if (element is DatetimeElementModel) {
				GetDatetimeElementCountAndLimit(excludedElements, out currentCount, out maximumCount);
			} else if (element is ShiftElementModel) {
				GetShiftElementCountAndLimit(excludedElements, out currentCount, out maximumCount);
			} else if (element is CalcFieldElementModel) {
				GetCalcFieldElementCountAndLimit(excludedElements, out currentCount, out maximumCount);
			} else if (element is VoicePickCodeElementModel) {
				GetVoicePickCodeElementCountAndLimit(excludedElements, out currentCount, out maximumCount);
			} else if (element is TextElementModel) {
				GetTextElementCountAndLimit(excludedElements, out currentCount, out maximumCount);
			}
			return (maximumCount > 0 && currentCount >= maximumCount);
		}
		/// <summary>
		/// Maps an element to its backing list. ParaTextElementModel is tested before
		/// TextElementModel, and an unmatched type returns null.
		/// </summary>
		private IList GetInternalElementList(ElementModel element) {
			IList retList = null;
			if (element is CounterElementModel) {
				retList = _counterElements;
			} else if (element is DatetimeElementModel) {
				retList = _datetimeElements;
			} else if (element is ShiftElementModel) {
				retList = _shiftElements;
			} else if (element is CalcFieldElementModel) {
				retList = _calcFieldElements;
			} else if (element is VoicePickCodeElementModel) {
				retList = _voicePickCodeElements;
			} else if (element is BarcodeElementModel) {
				retList = _barcodeElements;
			} else if (element is ParaTextElementModel) {
				retList = _paraTextElements;
			} else if (element is TextElementModel) {
				retList = _textElements;
			} else if (element is GraphicElementModel) {
				retList = _graphicElements;
			}
			return retList;
		}
		/// <summary>
		/// Adds an element to this printhead and returns false only when a validation handler
		/// cancels. The handler receives the element by ref and may replace it. Along the way it
		/// fixes the Index, moves the element from another printhead, repairs counter references,
		/// checks auto-data and check limits, then adds it, post-processes it and raises ItemAdded.
		/// </summary>
		public bool AddElement(ElementModel element, bool validate = true) {
			if (validate && ElementDataValidatingEventHandler != null) {
				CancelEventArgs e = new CancelEventArgs();
				ElementDataValidatingEventHandler(this, this, ref element, e);
				if (e.Cancel)
					return false;
			}
			IList elementList = GetInternalElementList(element);
			// A positive Index is kept when no listed element has the same one. Otherwise the
			// element gets the largest index plus 1. Example: with indices 1, 2 and 5, an Index of
			// 3 stays 3, while an Index of 0 or 2 becomes 6. An element already in the list
			// matches its own index and is renumbered.
			bool bNewIndex = element.Index > 0;
			int iMaxIndex = 0;
			// check whether cur element is already added into message 
			foreach (ElementModel e in elementList) {
				if (iMaxIndex < e.Index)
					iMaxIndex = e.Index;
				if (element.Index == e.Index) {
					bNewIndex = false;
				}
			}
			// still need to add, then change the element.Index
			if (!bNewIndex) {
				element.Index = iMaxIndex + 1;
			}
			PrintheadData oldPrintheadData = element.PrintheadData;
			if (oldPrintheadData != this) {
				DataSourceModel mergedDataSource = null;
				if (oldPrintheadData != null) {
					// Removes the element from its previous printhead, which also unhooks its
					// property handler there and raises ItemRemoved on that side.
					element.PrintheadData.DeleteElement(element);//from old drop-downliist
					if (oldPrintheadData.PrinterData != this.PrinterData) {
						mergedDataSource = oldPrintheadData.PrinterData.DataSource;
					}
				}
				element.PrintheadData = this;
				// The source printer's data source is adopted only when this printer has none, so
				// an existing data source is never replaced.
				if (this.PrinterData.DataSource == null && mergedDataSource != null) {
					this.PrinterData.DataSource = mergedDataSource;
				}
				CounterElementModel counter = element as CounterElementModel;
				if (counter != null) {
					// Counter trigger and shift-reset references point to element ids. If those
					// ids do not exist on this printhead, they fall back to the print trigger and
					// to no auto-reset.
					if (counter.TriggerIsCounter) {
						if(!ElementIdExists(counter.Trigger))
							counter.ResetTriggerToPrintTrigger();
					}
					if (counter.ResetByShift) {
						if (!ElementIdExists(counter.ResetTime))
							counter.ResetAutoResetToNoAutoReset();
					}
				}
			}

			if (element.ElementType == ElementTypeEnum.AutoData) {
				// An empty result from CheckIfCanAddMoreAutoData means the element may remain
				// auto-data and gets the next free auto-data index. Any message turns it into a
				// static element with AutoDataIndex -1.
				if (String.IsNullOrEmpty(PrinterData.CheckIfCanAddMoreAutoData())) {
					element.AutoDataIndex = PrinterData.GetNextAutoDataIndex(element.AutoDataIndex);
				} else { // can't make it AUTODATA type any more, only when there is a demo keys and has removed all data source
					element.ElementType = ElementTypeEnum.Static;
					element.AutoDataIndex = -1;
				}
				//當有一根字為Auto Data時設定属性Pre-Build無效
				if (PrinterData.PreBuild && !Host.Settings.AllowAutoDataPreBuild) {
					PrinterData.PreBuild = false;
				}
			}

			//SquidCheck 和元素外部校驗只允許存在一個
			if (element.SquidCheck || element.ExternalVerification != ElementModel.ExternalVerificationEnum.None) {
                // Counts are taken before this element is added. With the multihead feature, the
                // squid-check count is limited to this printhead, while external verifications are
                // always counted for the whole printer.
                int SquidCheckCount = PrinterData.Message.GetSquidCheckElementList(PrinterData.Printer).Count;
                int externalCheckCount = PrinterData.Message.GetExternalVerificationElementList(PrinterData.Printer).Count;
                int temCheckCount = SquidCheckCount;
                if (PrinterData.Printer.IsFeatureSupported(PrinterFeatureEnum.multihead_count_in_squidcheck_limitation)) {
                    temCheckCount = PrinterData.Message.GetSquidCheckElementCountInPrinthead(this);
                }
				// The element's own flag is cleared when another check of the same kind already
				// exists or a check of the other kind exists, so a message keeps at most one of
				// these checks.
				if (element.SquidCheck && (temCheckCount >= 1 || externalCheckCount > 0)) {
					element.SquidCheck = false;
				}
                if (element.ExternalVerification != ElementModel.ExternalVerificationEnum.None && (externalCheckCount >= 1 || SquidCheckCount > 0)) {
                    element.ExternalVerification = ElementModel.ExternalVerificationEnum.None;
				}
			}
			elementList.Add(element);
			List<string> warningMessages = new List<string>();
			bool dataChanged = false;
			PostProcessForNewAddedElement(element, ref dataChanged, warningMessages);			
			GraphicElementModel ge = element as GraphicElementModel;
			// When a graphic comes from a different printer, its source file is prepared from the
			// old message's folder.
			if (ge != null && oldPrintheadData!=null && oldPrintheadData.Printhead.Printer != this.Printhead.Printer) {
				ge.PrepareSourceGraphicFileForElementCopy(oldPrintheadData.PrinterData.Message.MessageFileFolder);
			}
			// Elements that reference the new one are told to redraw, since their bitmaps may
			// depend on it.
			List<ElementModel> referedElementList = GetReferencedElementList(element);
			foreach (ElementModel eRefer in referedElementList) {
				eRefer.NotifyBitmapChanged(this);
			}
			NotifySingleElementDataChange(DataChangeFlagEnum.ItemAdded, element);
			return true;
		}
		/// <summary>
		/// Does nothing when the element is not in its list. References are cleared before removal:
		/// dependent elements, counter triggers that point to this counter, and auto-resets that
		/// point to this shift. Then the property handler is unhooked and ItemRemoved is raised.
		/// </summary>
		public void DeleteElement(ElementModel element) {
			IList elementList = GetInternalElementList(element);			
			if (elementList.IndexOf(element) >= 0) {
				DeleteReferencedElement(element);//刪除 counter shift等一箇主幹元素時 自動下移之前有他關聯的元素
				CounterElementModel counter = element as CounterElementModel;
				if (counter != null) {
					ResetCounterTriggerForCounterElement(counter);
				}
				ShiftElementModel shift = element as ShiftElementModel;
				if (shift != null) {
					ResetCounterAutoResetForShiftElement(shift);
				}
				elementList.Remove(element);
				element.PropertiesChangedEventHandler -= element_PropertiesChangedEventHandler;
				NotifySingleElementDataChange(DataChangeFlagEnum.ItemRemoved, element);
			}
		}
		/// <summary>
		/// Shifts the stored X and Y positions by the given offsets. A zero offset leaves the
		/// property untouched. A missing position defaults to minus the offset, so it ends at 0.
		/// Example: X Position 10 with an offset of 5 becomes 15, and a missing X with the same
		/// offset becomes 0.
		/// </summary>
		private void UpdateElementProperty_Offset(PropertyList properties, int elementXOffset, int elementYOffset) {
			if (elementXOffset != 0) {
				int x = properties.GetIntProperty("X Position", -elementXOffset) + elementXOffset;
				properties.SetProperty("X Position", x);
			}
			if (elementYOffset != 0) {
				int y = properties.GetIntProperty("Y Position", -elementYOffset) + elementYOffset;
				properties.SetProperty("Y Position", y);
			}
		}
		/// <summary>
		/// Reads element nodes by type in a fixed order: counter, datetime, shift, calcfield,
		/// voicepickcode, ptext, text, barcode, graphic. The elements go straight into the backing
		/// lists, so AddElement's validation, renumbering and limits are not applied. Positions are
		/// shifted by elementXOffset and by printheadOffsetJets on Y. After loading, every element
		/// from GetElementList is post-processed, and one DataRefreshed notification is raised. A
		/// null node throws ArgumentNullException.
		/// </summary>
		private void LoadElementsData(XmlNode elementsNode,
			int elementXOffset,
			int printheadOffsetJets,
			ref bool dataChanged, ref List<string> warningMessages) {
			if (elementsNode == null)
				throw new ArgumentNullException("elementsNode");
			string xpath;
			XmlNodeList nodeList;
			PropertyList p = new PropertyList();
			// One PropertyList is reused for every node, with the "index" attribute as the section
			// id.
			p.SectionIDAttributeName = "index";
			// counter
			xpath = "./counter";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode counterNode in nodeList) {
				CounterElementModel counter = new CounterElementModel(this);
				p.LoadXmlNode(counterNode, false);
				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);
				counter.LoadData(p);
				_counterElements.Add(counter);
			}
			// datetime
			xpath = "./datetime";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode datetimeNode in nodeList) {
				DatetimeElementModel datetime = new DatetimeElementModel(this);
				p.LoadXmlNode(datetimeNode, false);
				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);
				datetime.LoadData(p);
				_datetimeElements.Add(datetime);
			}
			// shift
			xpath = "./shift";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode shiftNode in nodeList) {
				ShiftElementModel shift = new ShiftElementModel(this);
				p.LoadXmlNode(shiftNode, false);
				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);
				shift.LoadData(p);
				_shiftElements.Add(shift);
			}
			// calcfield
			xpath = "./calcfield";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode calcfieldNode in nodeList) {
				CalcFieldElementModel calcfield = new CalcFieldElementModel(this);
				p.LoadXmlNode(calcfieldNode, false);
				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);
				calcfield.LoadData(p);
				_calcFieldElements.Add(calcfield);
			}
			// voicepickcode
			xpath = "./voicepickcode";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode voicepickcodeNode in nodeList) {
				VoicePickCodeElementModel voicepickcode = new VoicePickCodeElementModel(this);
				p.LoadXmlNode(voicepickcodeNode, false);
				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);
				voicepickcode.LoadData(p);
				_voicePickCodeElements.Add(voicepickcode);
			}
			// ptext
			xpath = "./ptext";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode ptextNode in nodeList) {
				ParaTextElementModel ptext = new ParaTextElementModel(this);
				p.LoadXmlNode(ptextNode, false);
				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);
				ptext.LoadData(p);
				_paraTextElements.Add(ptext);
			}
			// text
			xpath = "./text";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode textNode in nodeList) {
				TextElementModel text = new TextElementModel(this);
				p.LoadXmlNode(textNode, false);
				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);
				text.LoadData(p);
				_textElements.Add(text);
			}
			//barcode
			xpath = "./barcode";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode barcodeNode in nodeList) {
				BarcodeElementModel barcode = new BarcodeElementModel(this);
				p.LoadXmlNode(barcodeNode, false);
				//Library version 7.01 compatibility
				p.RemoveProperty("Bound Width");
				p.RemoveProperty("Bound Height");

				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);

				barcode.LoadData(p);

				_barcodeElements.Add(barcode);
			}
			// graphic
			xpath = "./graphic";
			nodeList = elementsNode.SelectNodes(xpath);
			foreach (XmlNode graphicNode in nodeList) {
				GraphicElementModel graphic = new GraphicElementModel(this);
				p.LoadXmlNode(graphicNode, false);
				UpdateElementProperty_Offset(p, elementXOffset, printheadOffsetJets);
				graphic.LoadData(p);
				_graphicElements.Add(graphic);
			}
			// Post-processing runs only after all types are loaded, so it can see every element on
			// the printhead.
			List<ElementModel> elementList = GetElementList();
			foreach (ElementModel element in elementList) {
				PostProcessForNewAddedElement(element, ref dataChanged, warningMessages);
			}
			NotifySingleElementDataChange(DataChangeFlagEnum.DataRefreshed, null);
		}
		#endregion

        }
	}
}

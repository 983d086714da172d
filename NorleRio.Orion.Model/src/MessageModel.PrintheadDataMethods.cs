/*
 * Gives one printhead's part of a message its element lookups, font matching, DPI setup, rescaling
 * between printheads, XML load and save, and layout bounds. Most queries walk GetElementList,
 * while GetElementById parses an id and searches only the typed list that its prefix selects. Font
 * requests go from GetMatchedFont to GetSupportedBitmapFontList and the
 * GetMatchedBitmapFontFromList overloads, and fall back to a TrueType font capped at the
 * printhead's height. LoadData must run InitializePrinthead before anything reads _printhead, Jets
 * or the DPI, because that call sets the head, dot scale, vertical space and DPI that the other
 * methods read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Xml;
using NorleRio.Orion.Utility;

#pragma warning disable 1591

namespace NorleRio.Orion.Model
{
  public partial class MessageModel : IDocument
  {
    public partial class PrintheadData
    {
      #region Properties

      /// <summary>
      /// Read straight from _printhead, so it is only usable after InitializePrinthead has assigned
      /// the head.
      /// </summary>
      [PropertyOrder(1020), DisplayName(AttMgr.NAME_Jets) /*Jets*/, Category(AttMgr.NAME_General) /*General*/, Description(AttMgr.DESC_Jets) /*Jet count of this printhead*/]
      [TypeConverter(typeof(NumberStringTypeConverter))]
      public int Jets
      {
        get { return _printhead.Jets; }
      }

      /// <summary>
      /// Filled by InitializePrinthead from the print node's stored setting, or from the printer
      /// configuration when no setting exists.
      /// </summary>
      [PropertyOrder(1130), DisplayName(AttMgr.NAME_VerticalSpace) /*Vertical Space*/, Category(AttMgr.NAME_General) /*General*/, Description(AttMgr.DESC_VerticalSpace) /*Blank jets between messages*/]
      public int VerticalSpace { get; set; }

      public PrintheadModel Printhead
      {
        get { return _printhead; }
      }

      public PrinterData PrinterData
      {
        get { return _printerData; }
        set { _printerData = value; }
      }
      #endregion

      #region Methods

      /// <summary>
      /// Returns an empty list when the substrate jet bound has zero width or height, without
      /// looking at any element.
      /// </summary>
      public List<ElementModel> GetExceedingElements()
      {
        var bound = GetSubstrateJetBound();
        var exceedingElements = new List<ElementModel>();
        if (bound.Width > 0 && bound.Height > 0)
        {
          var elements = GetElementList();
          foreach (var element in elements)
          {
            // p is the element's whole rectangle; its X and Y are the top-left corner that is
            // checked against the allowed location range.
            var p = element.Bound;
            Point minLoc, maxLoc;
            element.GetMinMaxElementLocation(out minLoc, out maxLoc);

            // An element is flagged if its corner lies outside the min/max range the element
            // reports, or, unless it spans printheads, if its full rectangle does not fit inside
            // the jet bound (Rectangle.Contains needs the whole rectangle inside).
            if (p.X < minLoc.X || p.X > maxLoc.X || p.Y < minLoc.Y || p.Y > maxLoc.Y || ((!element.PrintheadSpan) && !bound.Contains(p)))
              exceedingElements.Add(element);
          }
        }
        return exceedingElements;
      }

      /// <summary>
      /// Lists the source file of each graphic element that is not an Orion graphic and has a
      /// non-empty file name, in list order; repeated names are kept.
      /// </summary>
      public IList<string> GetGraphicElementSourceFilesList()
      {
        var fileList = new List<string>();
        foreach (var graphElement in this._graphicElements)
        {
          if (!graphElement.IsOrionGraphic && !string.IsNullOrEmpty(graphElement.SourceGraphicFileName))
          {
            fileList.Add(graphElement.SourceGraphicFileName);
          }
        }
        return fileList;
      }

      /// <summary>
      /// Returns 0 when there are no AutoData elements or none has an index above 0.
      /// </summary>
      public int GetMaxAutoDataIndex()
      {
        var elements = GetElementList();
        var maxIndex = 0;
        foreach (var element in elements)
        {
          if (element.ElementType == ElementTypeEnum.AutoData)
          {
            if (maxIndex < element.AutoDataIndex)
              maxIndex = element.AutoDataIndex;
          }
        }
        return maxIndex;
      }

      /// <summary>
      /// Returns the first element whose name matches under invariant-culture, case-insensitive
      /// comparison; a null or empty name returns null without searching.
      /// </summary>
      public ElementModel GetElementByName(string elementName)
      {
        if (string.IsNullOrEmpty(elementName))
          return null;

        var collections = GetElementList();
        foreach (var element in collections)
        {
          if (element.Name.Equals(elementName, System.StringComparison.InvariantCultureIgnoreCase))
          {
            return element;
          }
        }
        return null;
      }

      /// <summary>
      /// Builds a new list on each call, so callers can change it without touching the printhead's
      /// own collections.
      /// </summary>
      public List<ElementModel> GetElementListWithType(ElementTypeEnum type)
      {
        List<ElementModel> retList = new List<ElementModel>();
        var collections = GetElementList();
        foreach (var element in collections)
        {
          if (element.ElementType == type)
          {
            retList.Add(element);
          }
        }
        return retList;
      }
      /// <summary>
      /// Same matching as GetElementByName, but it gathers every match, and it returns an empty
      /// list rather than null for a null or empty name.
      /// </summary>
      public IList<ElementModel> GetElementListByName(string elementName)
      {
        var collections = new List<ElementModel>();
        if (!string.IsNullOrEmpty(elementName))
        {
          var allElements = GetElementList();
          foreach (var element in allElements)
          {
            if (element.Name.Equals(elementName, System.StringComparison.InvariantCultureIgnoreCase))
            {
              collections.Add(element);
            }
          }
        }
        return collections;
      }

      /// <summary>
      /// Parses ids of the form "{P n}" or "P n", where P is one of the element types' IdPrefix
      /// values and n is a number. The prefix chooses which typed list to search, and the whole
      /// trimmed id is then compared with each element's Id, ignoring case.
      /// </summary>
      public ElementModel GetElementById(string rawElementId)
      {
        var elementId = rawElementId.Trim();
        // Braces are stripped only when both are present and the trimmed text is longer than two
        // characters, so "{P 3}" becomes "P 3".
        if (!string.IsNullOrEmpty(elementId) && elementId.Length > 2)
        {
          if (elementId.StartsWith("{") && elementId.EndsWith("}"))
          {
            elementId = elementId.Substring(1, elementId.Length - 2);
          }
        }
        // The last space splits prefix and number, so a prefix that contains spaces still works;
        // an id without a space returns null.
        int spaceIndex = elementId.LastIndexOf(' ');
        if (spaceIndex >= 0)
        {
          int index = 0;
          if (GeneralUtility.TryParseStringToInt32(elementId.Substring(spaceIndex + 1), out index))
          {
            // The number is 1-based: "P 3" gives index 2, while "P 0" gives -1 and returns null.
            // The index is only checked here; the search below compares full Id strings.
            index--;
            if (index >= 0)
            {
              List<ElementModel> elements = new List<ElementModel>();
              string text = elementId.Substring(0, spaceIndex).Trim();
              // The prefix is compared ordinally, ignoring case, with the IdPrefix of each element
              // type in turn; an unknown prefix leaves the list empty and the method returns null.
              if (text.Equals(CounterElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._counterElements);
              else if (text.Equals(DatetimeElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._datetimeElements);
              else if (text.Equals(ShiftElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._shiftElements);
              else if (text.Equals(BarcodeElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._barcodeElements);
              else if (text.Equals(ParaTextElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._paraTextElements);
              else if (text.Equals(TextElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._textElements);
              else if (text.Equals(GraphicElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._graphicElements);
              else if (text.Equals(CalcFieldElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._calcFieldElements);
              else if (text.Equals(VoicePickCodeElementModel.IdPrefix, System.StringComparison.OrdinalIgnoreCase))
                elements.AddRange(this._voicePickCodeElements);

              foreach (var element in elements)
              {
                if (elementId.Equals(element.Id, System.StringComparison.OrdinalIgnoreCase))
                {
                  return element;
                }
              }
            }
          }
        }
        return null;
      }

      public bool ElementIdExists(string elementId)
      {
        return (GetElementById(elementId) != null);
      }

      /// <summary>
      /// Accepts only text wrapped in braces that contains a space, such as "{P 2}". Anything else
      /// returns null without a lookup, so plain text in a message is never read as an element id.
      /// </summary>
      public ElementModel GetElementByEmbeddedIdString(string embeddedIdString)
      {
        ElementModel foundElement = null;
        if (embeddedIdString.Length > 2 && embeddedIdString.IndexOf(' ') > 0 && embeddedIdString[0] == '{' && embeddedIdString[embeddedIdString.Length - 1] == '}')
        {
          string elementId = embeddedIdString.Substring(1, embeddedIdString.Length - 2).Trim();
          foundElement = GetElementById(elementId);
        }
        return foundElement;
      }

      /// <summary>
      /// Chooses which bitmap fonts a text element may use on this printhead, and passes the head's
      /// jet count so the font manager can limit the list to fonts that fit.
      /// </summary>
      public List<IFont> GetSupportedBitmapFontList(TextElementModel textElement)
      {
        // Non-DOD printers get both font families. A DOD printer starts with DOD fonts only and
        // adds PZ fonts only when its configuration supports TrueType.
        FontPrinterTypeEnum fontPrinterType = FontPrinterTypeEnum.DODFont | FontPrinterTypeEnum.PZFont;
        if (_printhead.Printer.PrinterType.IsDODPrinter())
        {
          fontPrinterType = FontPrinterTypeEnum.DODFont;
          if (_printhead.Printer.Configuration.SupportTrueTypeFont)
          {
            fontPrinterType |= FontPrinterTypeEnum.PZFont;
          }
        }

        bool nativeDynaOnly = false, fixedWidthDynaOnly = false;
        // The dynamic-only limits apply only to variable, non-barcode text that already belongs to
        // a printhead; they are read from that element's own printer type, not from this head.
        if (textElement != null && !(textElement is BarcodeElementModel) && !textElement.IsStaticElement(false) && textElement.PrintheadData != null)
        {
          nativeDynaOnly = textElement.PrintheadData.Printhead.Printer.PrinterType.NativeDynamicFontOnly;
          fixedWidthDynaOnly = textElement.PrintheadData.Printhead.Printer.PrinterType.FixedWidthDynamicFontOnly;
        }

        return Host.FontManagerInstance.GetBitmapFontListForPrinterType(fontPrinterType, nativeDynaOnly, fixedWidthDynaOnly, this.Printhead.Jets);
      }

      /// <summary>
      /// A known BitmapFont target is matched by face name and size first; without one, the file
      /// name, face name and height are used. A miss (-1) becomes null.
      /// </summary>
      private IFont GetMatchedBitmapFontFromList(List<IFont> fontList, BitmapFont targetFont, string fontFileName, string fontFaceName, int height)
      {
        int index = -1;
        if (targetFont != null)
        {
          index = GetMatchedBitmapFontFromList(fontList, targetFont);
        }
        else
        {
          index = GetMatchedBitmapFontFromList(fontList, fontFileName, fontFaceName, height);
        }
        if (index == -1)
          return null;
        return fontList[index];
      }


      /// <summary>
      /// Picks the font with the same face name (case-insensitive) whose pixel size is closest to
      /// the target's. On a tie the earlier font wins because the test is strictly greater.
      /// Example: target 16 with candidates 12 and 20, both 4 away, gives 12. An exact size stops
      /// the search.
      /// </summary>
      private int GetMatchedBitmapFontFromList(List<IFont> fontList, BitmapFont targetFont)
      {
        int matchedIndex = -1;
        string shortName = targetFont.FontFaceName;
        // ushort.MaxValue acts as an "infinite" starting gap, so the first candidate whose face
        // name matches always sets matchedIndex.
        int minHeightDiff = ushort.MaxValue;
        for (int i = 0; i < fontList.Count; i++)
        {
          if (shortName.Equals(fontList[i].FontFaceName, System.StringComparison.OrdinalIgnoreCase))
          {
            if (minHeightDiff > System.Math.Abs(targetFont.FontPixelSize - fontList[i].FontPixelSize))
            {
              minHeightDiff = System.Math.Abs(targetFont.FontPixelSize - fontList[i].FontPixelSize);
              matchedIndex = i;
              if (minHeightDiff == 0)
              {
                //exact match
                break;
              }
            }
          }
        }
        // When no face name matches, the looser file, prefix and height search takes over, using
        // the target's own details.
        if (matchedIndex == -1)
        {
          matchedIndex = GetMatchedBitmapFontFromList(fontList, targetFont.FontFileName, targetFont.FontFaceName, targetFont.FontPixelSize);
        }
        return matchedIndex;
      }

      /// <summary>
      /// Returns -1 only for an empty list. It works in three stages: fonts the font manager maps
      /// to a removed bitmap file, then the longest case-sensitive face-name prefix, then the
      /// closest height among the candidates. The result is always a position in fontList, not in
      /// the candidate lists.
      /// </summary>
      private int GetMatchedBitmapFontFromList(List<IFont> fontList, string fontFileName, string fontFaceName, int height)
      {
        if (fontList.Count == 0)
          return -1;

        int matchedIndex = -1;
        int minHeightDiff = ushort.MaxValue;
        // Fonts mapped from the given file name take priority; the one whose height is closest to
        // the requested height is returned by its position in fontList.
        List<IFont> mappedFonts = Host.FontManagerInstance.GetMappingFontListForRemovedBitampFont(fontList, fontFileName);
        if (mappedFonts.Count > 0)
        {
          for (int i = 0; i < mappedFonts.Count; i++)
          {
            if (minHeightDiff > System.Math.Abs(height - mappedFonts[i].FontPixelSize))
            {
              minHeightDiff = System.Math.Abs(height - mappedFonts[i].FontPixelSize);
              matchedIndex = i;
              if (minHeightDiff == 0)
              {
                //exact match
                break;
              }
            }
          }
          if (matchedIndex >= 0)
            return fontList.IndexOf(mappedFonts[matchedIndex]);
        }


        //find matched names
        int matchedChars = 0;
        // Default to the first font, so a name that shares no leading characters with any font
        // still yields a candidate.
        matchedIndex = 0;
        for (int i = 0; i < fontList.Count; i++)
        {
          // Counts matching leading characters, such as 2 for "ABCD" against "ABXY". The first
          // font to reach a new longest prefix keeps the match.
          for (int j = 0; j < fontFaceName.Length && j < fontList[i].FontFaceName.Length; j++)
          {
            if (fontFaceName[j] != fontList[i].FontFaceName[j])
              break;
            if (matchedChars < j + 1)
            {
              matchedIndex = i;
              matchedChars = j + 1;
            }
          }
        }
        List<IFont> fontList2Use = new List<IFont>();
        // With at least two shared leading characters, only fonts whose face name equals the best
        // match are considered. Otherwise the whole list is used, rotated so the best partial
        // match comes first and wins ties on height.
        if (matchedChars >= 2)
        {
          foreach (var font in fontList)
          {
            if (font.FontFaceName == fontList[matchedIndex].FontFaceName)
              fontList2Use.Add(font);
          }
        }
        else
        {
          //copy starting from match index
          for (int i = matchedIndex; i < fontList.Count; i++)
            fontList2Use.Add(fontList[i]);
          //copy the part before mathed index
          for (int i = 0; i < matchedIndex; i++)
            fontList2Use.Add(fontList[i]);
        }
        //recalculate the font based on similiar fonts
        minHeightDiff = ushort.MaxValue;
        // Reset to 0 because the loop below maps each candidate back to its position in fontList
        // through IndexOf.
        matchedIndex = 0;
        for (int i = 0; i < fontList2Use.Count; i++)
        {
          if (minHeightDiff > System.Math.Abs(height - fontList2Use[i].FontPixelSize))
          {
            minHeightDiff = System.Math.Abs(height - fontList2Use[i].FontPixelSize);
            matchedIndex = fontList.IndexOf(fontList2Use[i]);
            if (minHeightDiff == 0)
            {
              //exact match
              break;
            }
          }
        }
        return matchedIndex;
      }

      /// <summary>
      /// Returns fontData itself when it is already usable, or a new FontData. It throws when
      /// neither a bitmap nor a TrueType font can be found.
      /// </summary>
      public FontData GetMatchedFont(FontData fontData, TextElementModel textElement)
      {
        FontData matched = null;

        var font = fontData.Font;
        var fontHeight = fontData.Height;

        // TrueType is allowed unless the element disables it or the printer configuration lacks
        // TrueType support; with no element, only the printer decides.
        bool ttfSupport = true;
        if (textElement != null)
          ttfSupport = textElement.SupportTrueTypeFont;
        if (ttfSupport)
        {
          if (_printhead != null && !_printhead.Printer.Configuration.SupportTrueTypeFont)
          {
            ttfSupport = false;
          }
        }

        // Bitmap-style fonts, and TrueType on a head that cannot print it, are replaced from the
        // supported bitmap list.
        if (fontData.FontType == FontTypeEnum.Native
          || fontData.FontType == FontTypeEnum.Custom
          || fontData.FontType == FontTypeEnum.UserDefined
          || (fontData.FontType == FontTypeEnum.TrueType && !ttfSupport)
          )
        {
          var fontList = GetSupportedBitmapFontList(textElement);
          // For a TrueType font the as-cast gives null, so matching falls back to file name, face
          // name and height.
          IFont newFont = GetMatchedBitmapFontFromList(fontList, fontData.Font as BitmapFont, fontData.FileName, fontData.FaceName, fontData.Height);
          if (newFont != null)
          {
            // When the list gives back the same font object, the caller's FontData is kept as it
            // is, and no copy is made.
            if (newFont == fontData.Font)
            {
              matched = fontData;
            }
            else
            {
              matched = Host.FontManagerInstance.CreateFontData(newFont, newFont.FontPixelSize);
            }
          }
        }
        if (matched == null)
        {
          if (ttfSupport)
          {
            // Default height limit is the printer's head count plus one, in multiples of the jet
            // count. Example: 2 heads and 32 jets give 3 × 32 = 96 dots. A text element supplies
            // its own multiplier.
            var allowedMaxElementHeightInDots = this._printhead.Printer.Heads + 1d;
            if (textElement != null)
              allowedMaxElementHeightInDots = textElement.AllowedMaxElementHeightInJetsX;
            var maxFontHeight = (int)System.Math.Round(this.Printhead.Jets * allowedMaxElementHeightInDots);
            //non-bitmap font has been requested - need to create TTF data
            if (fontData.FontType == FontTypeEnum.TrueType)
            {
              if (font != null)
              {
                // A TrueType font within the limit is kept as it is. A taller one is recreated at
                // maxFontHeight; for example, 120 is capped to 96.
                if (fontHeight <= maxFontHeight)
                {
                  matched = fontData;
                }
                else if (fontHeight > maxFontHeight)
                {
                  matched = Host.FontManagerInstance.CreateFontData(fontData, maxFontHeight);
                }
              }
              else
              {
                // A TrueType request without a loaded font gets the default TrueType face at the
                // requested height, which is not capped.
                matched = Host.FontManagerInstance.CreateDefaultTrueTypeFontDataOfHeight(fontHeight);
              }
            }
          }
        }

        // Reached when no bitmap font matched and TrueType was either not allowed or not the
        // requested type.
        if (matched == null)
        {
          System.Diagnostics.Debug.Print("Can't find matched bitmap font - impossible!");
          throw new System.Exception("No bitmap font installed. Please re-install Orion.");
        }

        // A replacement font takes over the caller's FontIndex, so it keeps the same font position
        // as the data it replaces.
        if (matched != null && matched != fontData)
        {
          matched.FontIndex = fontData.FontIndex;
        }

        return matched;
      }

      /// <summary>
      /// Text that names no element, such as an embedded system ID or a product counter, is
      /// resolved by GetNonElementEmbeddedIDStringData instead.
      /// </summary>
      public string GetElementDisplayData(string embeddedIdString, ElementDisplayFormatEnum format)
      {
        var element = GetElementByEmbeddedIdString(embeddedIdString);
        if (element != null)
          return element.GetDisplayData(format);
        return GetNonElementEmbeddedIDStringData(embeddedIdString, false, false);
      }

      /// <summary>
      /// Only text elements, barcodes included, can report their longest data for a font; any other
      /// element or unmatched id uses the non-element path with longest set.
      /// </summary>
      public string GetElementLongestDisplayData(string embeddedIdString, ElementDisplayFormatEnum format, FontData fontData)
      {
        var element = GetElementByEmbeddedIdString(embeddedIdString);
        var textElement = element as TextElementModel;
        if (textElement != null)
          return textElement.GetLongestDisplayData(format, fontData);
        return GetNonElementEmbeddedIDStringData(embeddedIdString, false, true);
      }

      /// <summary>
      /// Returns the embedded id unchanged when it is neither a system ID nor a product counter, or
      /// when a system ID resolves to empty text.
      /// </summary>
      public string GetNonElementEmbeddedIDStringData(string embeddedIdString, bool forceDefault, bool longest)
      {
        string data;
        if (PrinterConfigurationHelper.IsEmbeddedSysID(embeddedIdString))
        {
          int index = PrinterConfigurationHelper.GetSysIDIndex(embeddedIdString);
          data = this.PrinterData.Printer.Configuration.GetSysID(index);
          // The printer's configured value is used unless forceDefault is set or the value is
          // empty; then the helper's default for that index applies.
          if (forceDefault || string.IsNullOrEmpty(data))
          {
            data = PrinterConfigurationHelper.GetDefaultSysIDValue(index);
          }
          // For width estimates the value is left-padded with 'W' to 16 characters; "AB" becomes
          // fourteen W's followed by "AB".
          if (longest)
            data = new string('W', 16 - data.Length) + data;
          if (!string.IsNullOrEmpty(data))
            return data;
        }
        else if (PrinterConfigurationHelper.IsEmbeddedProdCounter(embeddedIdString))
        {
          // The product counter shows a fixed eight-digit value; with longest set it is
          // zero-padded to 12 characters, "000012345678".
          data = "12345678";
          if (longest)
            data = new string('0', 12 - data.Length) + data;
          return data;
        }

        return embeddedIdString;
      }

      /// <summary>
      /// Needs PrintheadIndex and _printerData (with its message and print node) set first. It
      /// throws when the printer id is unknown or the index is outside 1 to the printer's head
      /// count.
      /// </summary>
      private void InitializePrinthead(string printerId)
      {
        var printer = Host.PrinterManagerInstance.GetItem(printerId);
        if (printer == null)
          throw new System.Exception("Printer not defined in system - " + printerId);

        if (PrintheadIndex < 1 || PrintheadIndex > printer.Heads)
          throw new System.Exception("Invalid printhead index detected - " + printerId + " Head #" + PrintheadIndex);

        // PrintheadIndex is 1-based, while the printer's Printheads list is 0-based.
        this._printhead = printer.Printheads[PrintheadIndex - 1];
        // DOD printers draw each dot as a pattern, so their DPI is multiplied by the pattern
        // width; other printers use 1.
        this._dotScale = printer.PrinterType.IsDODPrinter() ? Host.PaintTheme.DODPrinterDotPattern.Width : 1;

        string printNodeId = this._printerData.Message.PrintNode.Id;
        // int.MinValue marks "no stored setting", so any stored value, including 0 or a negative
        // number, overrides the configuration.
        int verticalSpace = Host.Settings.GetPrintNodePrinterVerticalSpace(printNodeId, printerId, int.MinValue);
        if (verticalSpace == int.MinValue)
          verticalSpace = printer.Configuration.VerticalSpace(PrintheadIndex);
        VerticalSpace = verticalSpace;
        UpdatePrintheadDPI();
      }

      /// <summary>
      /// Depends on _printhead and _dotScale from InitializePrinthead. Both DPIs come from the head
      /// type times the dot scale; for example, a type DPI of 300 and a dot scale of 2 give 600.
      /// </summary>
      public void UpdatePrintheadDPI()
      {
        var jets = _printhead.Jets;
        var headType = _printhead.GetPrintheadType();
        DpiX = headType.DpiX * _dotScale;
        DpiY = headType.DpiY * _dotScale;

        // When encoder-based DPI is enabled and the print clock source is "Encoder", DpiX is
        // recalculated from the configured encoder divider. DpiY keeps the head-type value.
        if (Host.Settings.UseEncoderDividerDpi)
        {
          string speedFrequencySetting = this._printhead.Printer.Configuration.GetProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "print_clock_source", PrinterConfigurationHelper.CoPilotSpeedDetectionValues[0]);
          if (speedFrequencySetting.Equals("Encoder", System.StringComparison.OrdinalIgnoreCase))
          {
            var encoderDividerValues = PrinterConfigurationHelper.GetCoPilotEncoderDividerValues(headType);
            var encoderDivider = this._printhead.Printer.Configuration.GetIntProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, "encoder_divider", encoderDividerValues[0]);
            var encoderDpi = PrinterConfigurationHelper.CalculateDPI(headType, encoderDivider);
            DpiX = encoderDpi * _dotScale;
          }
        }
      }

      /// <summary>
      /// DpiX and DpiY are adusted according to _dotScale, so callers must pass the Dpi read from the printer.
      /// </summary>
      public void SetDpiForZPL(float dpiX, float dpiY)
      {
        // Example: a printer that reports 300 dpi with a dot scale of 2 is stored as 600.
        DpiX = dpiX * _dotScale;
        DpiY = dpiY * _dotScale;
      }

      /// <summary>
      /// Rescales one element in place for this printhead. The bound is rebuilt from originalBound
      /// rather than from the element's current bound, so the source layout must be passed in.
      /// </summary>
      public void ScaleElementFromPrinthead(float srcDpiX, float srcDpiY, int srcJets, ElementModel element, Rectangle originalBound, MessageAutoScaleModeEnum autoScaleMode)
      {
        float xAxisScale = 1f;
        float yAxisScale = 1f;
        switch (autoScaleMode)
        {
          // Fit uses the jet ratio for both axes: 32 target jets and 16 source jets give 2. The
          // DPI modes use this head's DPI over the source DPI, and Off leaves both scales at 1.
          case MessageAutoScaleModeEnum.AutoScaleFit:
            xAxisScale = yAxisScale = (float)this.Printhead.Jets / (float)srcJets;
            break;
          case MessageAutoScaleModeEnum.AutoScaleSameHeight:
            xAxisScale = yAxisScale = this.DpiY / srcDpiY;
            break;
          case MessageAutoScaleModeEnum.AutoScaleSameWidth:
            xAxisScale = yAxisScale = this.DpiX / srcDpiX;
            break;
          case MessageAutoScaleModeEnum.AutoScaleSameWidthHeight:
            xAxisScale = this.DpiX / srcDpiX;
            yAxisScale = this.DpiY / srcDpiY;
            break;
          case MessageAutoScaleModeEnum.AutoScaleOff:
            break;
        }

        // For rotation 90 or 270 the axis scales are swapped. The element's own width then follows
        // the page's Y scale and its height the X scale.
        bool bHorizontal = element.Rotation == 90 || element.Rotation == 270;
        // These ratios size the element's own content, while positions below still use the
        // unswapped page scales.
        float elementRatioX, elementRatioY;
        if (bHorizontal)
        {
          elementRatioX = yAxisScale;
          elementRatioY = xAxisScale;
        }
        else
        {
          elementRatioX = xAxisScale;
          elementRatioY = yAxisScale;
        }

        int offsetX = (0), offsetY = 0;
        // When both scales are exactly 1 the element is left unchanged, including its bound.
        if (xAxisScale != 1f || yAxisScale != 1f)
        {
          if (element is BarcodeElementModel)
          {
            var barcodeElement = element as BarcodeElementModel;
            // Casts to int cut off the fraction, so a 25-dot barcode height scaled by 1.5 becomes
            // 37, not 38.
            barcodeElement.BarcodeHeight = (int)(barcodeElement.BarcodeHeight * elementRatioY);
            barcodeElement.BarcodeNarrowBar = (int)(barcodeElement.BarcodeNarrowBar * elementRatioX);
            if (barcodeElement.FontData != null)
            {
              int newHeight = (int)(barcodeElement.FontData.Height * elementRatioY);
              newHeight = Host.FontManagerInstance.ValidateBarcodeHRHeight(newHeight, false);
              // The human-readable font height is validated first, then the closest available font
              // size to that height is chosen.
              var newFontData = Host.FontManagerInstance.GetFontDataOfClosestSize(barcodeElement.FontData, newHeight, false);
              barcodeElement.SetFontData(newFontData);
            }
          }
          else if (element is TextElementModel)
          {
            if (element is VoicePickCodeElementModel)
            {
              // The small-font index is set to -1 without raising a change, because the old index
              // may not fit the new font size.
              element.SetPropertySilent(VoicePickCodeElementModel.PROP_VPCODE_SMALLFONTINDEX, -1);
            }
            else if (element is ParaTextElementModel)
            {
              var paraElement = element as ParaTextElementModel;
              var newParaBound = paraElement.Bound;
              newParaBound.Width = (int)(newParaBound.Width * elementRatioX);
              // Paragraph width always scales; the height scales only when the element allows its
              // height to be set.
              if (paraElement.AllowSetHeight)
                newParaBound.Height = (int)(newParaBound.Height * elementRatioY);
              paraElement.Bound = newParaBound;
              paraElement.MaxFontHeight = (int)(paraElement.MaxFontHeight * elementRatioY);
            }

            var textElement = element as TextElementModel;
            if (textElement.FontData != null)
            {
              int newFontHeight = (int)(textElement.FontData.Height * elementRatioY);
              var elementDstWidthX = textElement.WidthX;
              // In the width-based modes, a static, unrotated TrueType element has its width
              // factor divided by the X DPI ratio. For example, 1.0 at 300 to 600 dpi becomes 0.5,
              // to balance the larger font height.
              if (srcDpiX != DpiX && textElement.IsStaticElement(true) && (autoScaleMode == MessageAutoScaleModeEnum.AutoScaleSameWidth || autoScaleMode == MessageAutoScaleModeEnum.AutoScaleSameWidthHeight))
              {
                if (textElement.GetFont().FontType == FontTypeEnum.TrueType)
                {
                  if (!bHorizontal)
                  {
                    elementDstWidthX = (float)System.Math.Round(textElement.WidthX * srcDpiX / DpiX, 2);
                  }
                }
              }

              var newFontData = Host.FontManagerInstance.GetFontDataOfClosestSize(textElement.FontData, newFontHeight, false);
              textElement.SetFontData(newFontData);
              // WidthX is written after SetFontData, so the new font does not replace the adjusted
              // width factor.
              textElement.WidthX = elementDstWidthX;
            }
          }
          else if (element is GraphicElementModel)
          {
            var graphicElement = element as GraphicElementModel;
            var oldGraphicSize = graphicElement.GraphicSize;
            oldGraphicSize.Width = (int)(oldGraphicSize.Width * elementRatioX);
            oldGraphicSize.Height = (int)(oldGraphicSize.Height * elementRatioY);
            graphicElement.GraphicSize = oldGraphicSize;
          }

          var align = originalBound;
          // Position uses page scales: X 10 at scale 1.5 rounds to 15. Size uses the element
          // ratios, which are swapped for 90 and 270 degree rotation.
          align.X = offsetX + (int)System.Math.Round((float)(originalBound.X * xAxisScale));
          align.Y = offsetY + (int)System.Math.Round((float)(originalBound.Y * yAxisScale));
          align.Width = (int)System.Math.Round((float)(originalBound.Width * elementRatioX));
          align.Height = (int)System.Math.Round((float)(originalBound.Height * elementRatioY));
          element.Bound = align;
        }
      }

      /// <summary>
      /// Copies every element and the print settings from another printhead into this one,
      /// rescaling them with the same mode rules as ScaleElementFromPrinthead. The source printhead
      /// is not modified.
      /// </summary>
      public void CopyPrintheadDataFrom(PrintheadData printheadData, MessageAutoScaleModeEnum autoScaleMode)
      {
        float xAxisScale = 1f;
        float yAxisScale = 1f;
        switch (autoScaleMode)
        {
          case MessageAutoScaleModeEnum.AutoScaleFit:
            xAxisScale = yAxisScale = (float)this.Printhead.Jets / printheadData.Printhead.Jets;
            break;
          case MessageAutoScaleModeEnum.AutoScaleSameHeight:
            xAxisScale = yAxisScale = this.DpiY / printheadData.DpiY;
            break;
          case MessageAutoScaleModeEnum.AutoScaleSameWidth:
            xAxisScale = yAxisScale = this.DpiX / printheadData.DpiX;
            break;
          case MessageAutoScaleModeEnum.AutoScaleSameWidthHeight:
            xAxisScale = this.DpiX / printheadData.DpiX;
            yAxisScale = this.DpiY / printheadData.DpiY;
            break;
          case MessageAutoScaleModeEnum.AutoScaleOff:
            break;
        }

        // The source jet count scaled to this head gives the height the copied layout fills, which
        // is used below to push it down on head 1.
        int dstJets = (int)System.Math.Round((float)(printheadData.Printhead.Jets * yAxisScale));
        int jetOffset = 0;
        // On the first head, copies are shifted down by the spare jets: 32 own jets and 16 scaled
        // source jets give an offset of 16. The offset is applied only in the rescaling branch
        // below.
        if (this.Printhead.Index == 1)
        {
          jetOffset = this.Printhead.Jets - dstJets;
        }

        int offsetX = (0), offsetY = 0;
        var elementList = printheadData.GetElementList();
        foreach (var element in elementList)
        {
          // Each copy is given this printhead and the original's SpanId before scaling, so
          // spanning elements stay linked across heads.
          var dupElement = element.DuplicateObject();
          dupElement.PrintheadData = this;
          dupElement.SpanId = element.SpanId;
          offsetX = 0;
          offsetY = jetOffset;
          bool bHorizontal = element.Rotation == 90 || element.Rotation == 270;
          float elementRatioX, elementRatioY;
          if (bHorizontal)
          {
            elementRatioX = yAxisScale;
            elementRatioY = xAxisScale;
          }
          else
          {
            elementRatioX = xAxisScale;
            elementRatioY = yAxisScale;
          }
          // Nothing is rescaled when the mode is Off or both scales are 1; the copy keeps its
          // location and is added as is.
          if (autoScaleMode != MessageAutoScaleModeEnum.AutoScaleOff && (xAxisScale != 1f || yAxisScale != 1f))
          {
            if (dupElement is BarcodeElementModel)
            {
              var barcodeElement = dupElement as BarcodeElementModel;
              barcodeElement.BarcodeHeight = (int)(barcodeElement.BarcodeHeight * elementRatioY);
              barcodeElement.BarcodeNarrowBar = (int)(barcodeElement.BarcodeNarrowBar * elementRatioX);
              if (barcodeElement.FontData != null)
              {
                int newHeight = (int)(barcodeElement.FontData.Height * elementRatioY);
                newHeight = Host.FontManagerInstance.ValidateBarcodeHRHeight(newHeight, false);
                var newFontData = Host.FontManagerInstance.GetFontDataOfClosestSize(barcodeElement.FontData, newHeight, false);
                barcodeElement.SetFontData(newFontData);
              }
            }
            else if (dupElement is TextElementModel)
            {
              if (dupElement is VoicePickCodeElementModel)
              {
                dupElement.SetPropertySilent(VoicePickCodeElementModel.PROP_VPCODE_SMALLFONTINDEX, -1);
              }
              else if (dupElement is ParaTextElementModel)
              {
                var paraElement = dupElement as ParaTextElementModel;
                var newParaBound = paraElement.Bound;
                newParaBound.Width = (int)(newParaBound.Width * elementRatioX);
                if (paraElement.AllowSetHeight)
                  newParaBound.Height = (int)(newParaBound.Height * elementRatioY);
                paraElement.Bound = newParaBound;
                paraElement.MaxFontHeight = (int)(paraElement.MaxFontHeight * elementRatioY);
              }
              var textElement = dupElement as TextElementModel;
              if (textElement.FontData != null)
              {
                int newFontHeight = (int)(textElement.FontData.Height * elementRatioY);
                var elementDstWidthX = textElement.WidthX;
                if (printheadData.DpiX != DpiX && textElement.IsStaticElement(true) && (autoScaleMode == MessageAutoScaleModeEnum.AutoScaleSameWidth || autoScaleMode == MessageAutoScaleModeEnum.AutoScaleSameWidthHeight))
                {
                  if (textElement.GetFont().FontType == FontTypeEnum.TrueType)
                  {
                    if (!bHorizontal)
                    {
                      elementDstWidthX = (float)System.Math.Round(textElement.WidthX * printheadData.DpiX / DpiX, 2);
                    }
                  }

                }
                var newFontData = Host.FontManagerInstance.GetFontDataOfClosestSize(textElement.FontData, newFontHeight, false);
                textElement.SetFontData(newFontData);
                textElement.WidthX = elementDstWidthX;
              }
            }
            else if (dupElement is GraphicElementModel)
            {
              var graphicElement = dupElement as GraphicElementModel;
              var oldGraphicSize = graphicElement.GraphicSize;
              oldGraphicSize.Width = (int)(oldGraphicSize.Width * elementRatioX);
              oldGraphicSize.Height = (int)(oldGraphicSize.Height * elementRatioY);
              graphicElement.GraphicSize = oldGraphicSize;
              // Graphic bounds are rebuilt here from the current location and the new size,
              // because the graphic size alone does not update the bound.
              graphicElement.Bound = new Rectangle(graphicElement.Location, oldGraphicSize);
            }

            var offset = element.Location;
            offset.X = (int)System.Math.Round((float)(offset.X * xAxisScale));
            // Y gets the head-1 jet offset added after scaling; offsetX is always 0 here and adds
            // nothing.
            offset.Y = offsetY + offsetX + (int)System.Math.Round(offset.Y * yAxisScale);
            dupElement.Location = offset;
          }
          AddElement(dupElement, false);
        }
        this.PrintEnable = printheadData.PrintEnable;
        this.PrintDelay = printheadData.PrintDelay;
        this.InversePrint = printheadData.InversePrint;
        this.InvertPrint = printheadData.InvertPrint;
        // MultipleHits becomes 1 when this printer supports at most one hit. It is capped at this
        // printer's maximum when that maximum is lower than the source printer's; otherwise it is
        // copied unchanged.
        int dupMultiHits = printheadData.Printhead.Printer.GetMaxXHitsSupported();
        int maxXHitsSupported = this.Printhead.Printer.GetMaxXHitsSupported();
        if (maxXHitsSupported <= 1)
          MultipleHits = 1;
        else if (maxXHitsSupported < dupMultiHits)
          MultipleHits = System.Math.Min(printheadData.MultipleHits, maxXHitsSupported);
        else
          MultipleHits = printheadData.MultipleHits;
        this.CopyOfHead = printheadData.CopyOfHead;
        this.CopyOffset = printheadData.CopyOffset;
        this.CopySquidCheck = printheadData.CopySquidCheck;
      }

      /// <summary>
      /// Reset clears earlier state first. The optional index attribute must be numeric, or
      /// int.Parse throws, and it must be read before InitializePrinthead uses it.
      /// </summary>
      public void LoadData(XmlElement printheadElement, string printerId, ref bool dataChanged, ref List<string> warningMessages)
      {
        Reset();

        string nodePath;
        XmlNodeList printheadNodes = null;

        var indexVal = printheadElement.GetAttribute("index");
        if (!string.IsNullOrEmpty(indexVal))
          this.PrintheadIndex = int.Parse(indexVal);

        InitializePrinthead(printerId);

        int leftMarginPixels = 0;
        int totalSkewOffsetPixels = 0, skewOffsetInPixels = 0;
        // Configuration
        nodePath = "./configuration";
        printheadNodes = printheadElement.SelectNodes(nodePath);
        if (printheadNodes.Count > 0)
        {
          var configData = new PropertyList();
          configData.LoadXmlNode(printheadNodes[0], false);
          LoadConfigurationData(configData);
          leftMarginPixels = configData.GetIntProperty(PROP_ELEMENT_LEFT_MARGIN, 0);
          skewOffsetInPixels = configData.GetIntProperty(PROP_PRINTHEAD_OFFSET_JETS, 0);
          // The stored printhead offset is negated before it is passed to the element loader,
          // together with the left margin.
          totalSkewOffsetPixels = - skewOffsetInPixels;
        }

        // Elements are read only when CopyOfHead is 0 after the configuration has been loaded;
        // otherwise any elements node is skipped.
        if (this.CopyOfHead == 0)
        {

          nodePath = "./elements";
          printheadNodes = printheadElement.SelectNodes(nodePath);
          if (printheadNodes != null && printheadNodes.Count > 0)
          {
            LoadElementsData(printheadNodes[0], leftMarginPixels, totalSkewOffsetPixels, ref dataChanged, ref warningMessages);
          }
        }
      }

      /// <summary>
      /// Writes a "head" element with index and jets attributes, the configuration, and the
      /// elements. The default int.MaxValue for adjustedLeftMargin means no adjustment.
      /// </summary>
      public XmlElement SaveData(XmlDocument doc, int adjustedLeftMargin = int.MaxValue)
      {
        XmlElement tmpElm = null;
        XmlElement headEl = doc.CreateElement("head");
        headEl.SetAttribute("index", this._printhead.Index.ToString());
        headEl.SetAttribute("jets", this._printhead.Jets.ToString());

        // Configuration
        var configData = SaveConfigurationData();
        var leftMarginPixels = configData.GetIntProperty(PROP_ELEMENT_LEFT_MARGIN, 0);
        // The left margin can only be lowered: a margin of 40 with 25 passed is saved as 25, while
        // 60 passed leaves it at 40.
        if (adjustedLeftMargin != int.MaxValue && leftMarginPixels > adjustedLeftMargin)
        {
          leftMarginPixels = adjustedLeftMargin;
          configData.SetProperty(PROP_ELEMENT_LEFT_MARGIN, leftMarginPixels);
        }

        tmpElm = configData.SaveXmlElement(doc);
        if (tmpElm != null)
          headEl.AppendChild(tmpElm);

        // Elements are saved with the negated left margin and the configured jet offset, so their
        // positions match what LoadData reads back.
        var skewOffsetPixels = - leftMarginPixels;
        var skewOffsetInPixels = configData.GetIntProperty(PROP_PRINTHEAD_OFFSET_JETS, 0);

        tmpElm = SaveElementsData(doc, skewOffsetPixels, skewOffsetInPixels);
        if (tmpElm != null) headEl.AppendChild(tmpElm);

        return headEl;
      }

      /// <summary>
      /// Includes elements that span printheads; use GetBoundsForElements to leave those out.
      /// </summary>
      public System.Drawing.Rectangle GetBoundsForAllElements(bool skipEnlargeDynaElement)
      {
        var elements = GetElementList();
        return GetBoundsForElements(elements, skipEnlargeDynaElement, false);
      }

      /// <summary>
      /// Returns the box around visible elements, clamped to the substrate jet size. With no
      /// visible elements it returns an empty rectangle at 0,0.
      /// </summary>
      public System.Drawing.Rectangle GetBoundsForElements(IList<ElementModel> elements, bool skipEnlargeDynaElement, bool skipPrintheadSpanElement)
      {
        bool protectDynaElement = _printhead.Printer.PrinterType.MoreSpaceForDynamicElement;

        int left = int.MaxValue, right = 0;
        int top = int.MaxValue, bottom = 0;

        foreach (var element in elements)
        {
          // ignore hidden element
          if (!element.Visible)
            continue;

          if (skipPrintheadSpanElement && element.PrintheadSpan)
          {
            continue;
          }

          var elementBound = element.Bound;
          if (!skipEnlargeDynaElement)
          {
            if (element is TextElementModel && !element.IsStaticElement(true))
            {
              // Variable text is widened to leave room for longer data, either when the printer
              // type asks for it or always for barcodes. On non-DOD printers a width of 40 (half
              // 20, under 32) becomes 72; otherwise half is added, so 100 becomes 150, and 40 on
              // DOD becomes 60.
              if (protectDynaElement || element is BarcodeElementModel)
              {
                if (!this.Printhead.Printer.PrinterType.IsDODPrinter() && elementBound.Width / 2 < 32)
                  elementBound.Width += 32;
                else
                  elementBound.Width += elementBound.Width / 2;
              }
            }
          }

          if (left > elementBound.Left)
            left = elementBound.Left;
          if (right < elementBound.Right)
            right = elementBound.Right;
          if (top > elementBound.Top)
            top = elementBound.Top;
          if (bottom < elementBound.Bottom)
            bottom = elementBound.Bottom;
        }

        var jetInInchBound = GetSubstrateJetSize();

        // int.MaxValue means no element set the edge; that case and negative edges both clamp to
        // 0.
        if (left < 0 || left == int.MaxValue)
          left = 0;
        if (top < 0 || top == int.MaxValue)
          top = 0;
        if (right > jetInInchBound.Width)
          right = jetInInchBound.Width;
        if (bottom > jetInInchBound.Height)
          bottom = jetInInchBound.Height;

        return new System.Drawing.Rectangle(left, top, right - left, bottom - top);
      }

      /// <summary>
      /// Moves every element, hidden ones included, left so the leftmost visible edge is at X 0.
      /// The clamped bound never has a negative X, so elements never move right.
      /// </summary>
      public void TrimLeadingSpace()
      {
        var bound = GetBoundsForAllElements(false);
        foreach (var element in GetElementList())
        {
          var orig = element.Location;
          element.Location = new Point(orig.X - bound.X, orig.Y);
        }
      }

      /// <summary>
      /// Moves all elements vertically only. None returns at once without computing bounds.
      /// </summary>
      public void AlignLabel(LabelAlignmentEnum alignment)
      {
        if (alignment == MessageModel.LabelAlignmentEnum.None)
          return;

        var bound = GetBoundsForAllElements(false);

        int yOffset = 0;

        if (alignment == MessageModel.LabelAlignmentEnum.Top)
        {
          yOffset = -bound.Top;
        }
        else if (alignment == MessageModel.LabelAlignmentEnum.Middle)
        {
          // Middle centres the bound in the jet height: 32 jets with top 4 and height 10 give (22
          // / 2) - 4 = 7, which leaves 11 jets above and 11 below.
          yOffset = (Jets - bound.Height) / 2 - bound.Top;
        }
        else if (alignment == MessageModel.LabelAlignmentEnum.Bottom)
        {
          // Bottom puts the lowest visible edge on the last jet; the bound's bottom was already
          // clamped to the substrate height.
          yOffset = Jets - bound.Bottom;
        }

        foreach (var element in GetElementList())
        {
          var orig = element.Location;
          element.Location = new Point(orig.X, orig.Y + yOffset);
        }
      }

      #endregion
    }
  }
}
#pragma warning restore 1591

/*
 * Converts an ImageMaster text message into an Orion MessageModel placed on the first printhead of
 * a print node. The constructor loads the allowed-printer settings and, when given an existing
 * folder, opens a buffered log that LogData writes to and Cleanup closes. ConvertMessage loads and
 * validates the source file into the per-instance element lists and settings fields. It then
 * builds one Orion element per entry through the Create*Element helpers. Each helper scales the X
 * position by the product-width factor and applies user default settings, and ConvertMessage then
 * overwrites the properties it has source values for. Registry helpers read ImageMaster's install,
 * working, message and graphics folders from the 32-bit registry view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// the main class of converting ImageMaster message to Orion Message.
    /// </summary>
    public partial class MessageConverter
    {
        /// <summary>
        /// Public constant holding the file extension ".txt".
        /// </summary>
        public const string IMAGEMASTER_MESSAGE_FILE_EXTNAME = ".txt";
        private PrintNodeManager _printNodeManager;
        private string _logFolder;
        /// <summary>
        /// Filled by LoadSettingsData; each entry is the property list of one printer section
        /// enabled under AllowedPrinters.
        /// </summary>
        private List<PropertyList> _allowedPrinterList;
        /// <summary>
        /// Returns the same list instance rather than a copy, so a caller that changes it changes
        /// what this converter holds.
        /// </summary>
        public List<PropertyList> AllowedPrinterList
        {
            get
            {
                return _allowedPrinterList;
            }
        }
        /// <summary>
        /// Stays null unless the constructor received an existing log folder; LogData and Cleanup
        /// check for null before using it.
        /// </summary>
        private BufferedFileLog _fileLog = null;

        /// <summary>
        /// Per-instance lists of source elements. ConvertMessage reads the text, counter, barcode
        /// and graphic lists, so a converter keeps state between calls.
        /// </summary>
        List<AutoDataElement> autoDataList = new List<AutoDataElement>();
        List<DynamicBarcodeElement> dynamicBarcodeList = new List<DynamicBarcodeElement>();
        List<BitmapBarcodeElement> bitmapBarcodeList = new List<BitmapBarcodeElement>();
        List<BitmapTextElement> bitmapTextList = new List<BitmapTextElement>();
        List<CounterElement> counterList = new List<CounterElement>();
        List<GraphicElement> graphicList = new List<GraphicElement>();
        List<ShiftElement> shiftList = new List<ShiftElement>();
        List<TextElement> textList = new List<TextElement>();
        /// <summary>
        /// Twelve slots, one for each month of the year.
        /// </summary>
        List<PrintheadSettings> printheadSettingsList = new List<PrintheadSettings>();
        // record user defined custom month string, like "AAA","BBB".
        String[] customMonthStrings = new String[12];

        /// <summary>
        /// Read by ConvertMessage for the message name (PrettyFileName) and by every Create*Element
        /// helper for BoxRight when scaling positions.
        /// </summary>
        GlobalDataSettings globalDataSettings;
        AutoDataElement autoDataElement;
        DynamicBarcodeElement dynamicBarcodeElement;
        BitmapBarcodeElement bitmapBarcodeElement;
        BitmapTextElement bitmapTextElement;
        CounterElement counterElement;
        /// <summary>
        /// When not null, ConvertMessage converts it after all entries of counterList.
        /// </summary>
        DailyCounterElement dailyCounterElement;
        GraphicElement graphicElement;
        PrintheadSettings printheadSettings;
        ShiftElement shiftElement;
        TextElement textElement;

        /// <summary>
        /// Divisor for the position scale factor; while it stays zero, every Create*Element helper
        /// uses a fixed factor of 200 instead.
        /// </summary>
        double lineData_productWidth = 0;

        /// <summary>
        /// Four slots.
        /// </summary>
        String[] graphics_extraGraphicsHead = new String[4];
        String graphics_extraGraphicsNumber = String.Empty;

        /// <summary>
        /// Settings are loaded before the log exists, so LoadSettingsData cannot write to the log
        /// from the constructor.
        /// </summary>
        public MessageConverter(PrintNodeManager printNodeManager, string logFolder)
        {
            _printNodeManager = printNodeManager;
            _allowedPrinterList = new List<PropertyList>();
            // Appends to _allowedPrinterList, which was created just above.
            LoadSettingsData();
            //Create log file folder.
            if (logFolder != string.Empty && Directory.Exists(logFolder))
            {
                // A null logFolder passes the empty-string test, but Directory.Exists(null)
                // returns false, so no log is created in that case.
                _logFolder = FileIOUtility.NormalizeFolderName(logFolder);
                if (_fileLog == null)
                {
                    // The folder is normalized before the name is appended, so the name pattern
                    // keeps its "{0}" placeholder for BufferedFileLog. The second argument is
                    // 1,048,576.
                    _fileLog = new BufferedFileLog(_logFolder + "MessageConverter_{0}.log", 1024 * 1024);
                }
            }
        }

        /// <summary>
        /// Does nothing when no log is open. ConvertMessage passes true for its final status lines
        /// so each conversion's outcome is written out.
        /// </summary>
        public void LogData(string text, bool flushToFile = false)
        {
            if (_fileLog != null)
            {
                _fileLog.LogData(text, flushToFile);
            }
        }

        /// <summary>
        /// Sets the footer before Close so the closing text ends with a line break. Nulling the
        /// field makes later LogData and Cleanup calls no-ops.
        /// </summary>
        public void Cleanup()
        {
            if (_fileLog != null)
            {
                _fileLog.LogFooter = "\r\n";
                _fileLog.Close();
                _fileLog = null;
            }
        }

        /// <summary>
        /// return the install location of IMAGEMASTER.
        /// </summary>
        /// <returns>install location of IMAGEMASTER.</returns>
        public string GetImageMasterInstallLocation()
        {
            // Returns an empty string when the key or its "root" value is missing; only exceptions
            // are reported, wrapped in a localized message.
            string installLocation = string.Empty;
            try
            {
                // Registry32 forces the 32-bit view, so on 64-bit Windows the key is read from the
                // 32-bit application branch.
                using (Microsoft.Win32.RegistryKey localKey =
                    Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                    Microsoft.Win32.RegistryView.Registry32))
                {
                    using (Microsoft.Win32.RegistryKey key =
                        localKey.OpenSubKey(@"SOFTWARE\NorleRio\ImageMaster"))
                    {
                        if (key != null)
                        {
                            if (key.GetValue("root") != null)
                            {
                                installLocation = key.GetValue("root").ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The original exception's message is passed into the localized text; the original
                // exception object is not kept as the inner exception.
                throw new Exception(ThisUtils.GetResourceString("MESSAGECONVERTER_IMAGEMASTER_INSTALLATION_PATH_ERROR", e.Message));
            }
            return installLocation;
        }
        /// <summary>
        /// return the working path of ImageMaster.
        /// </summary>
        /// <returns>the working path of Image Master.</returns>
        public string GetImageMasterSystemDirectoryWorkingPath()
        {
            string workingPath = string.Empty;
            try
            {
                // Reads "Working Path Name" under the Global key; the other two path getters
                // combine their relative values with this result.
                using (Microsoft.Win32.RegistryKey localKey =
                    Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                    Microsoft.Win32.RegistryView.Registry32))
                {
                    using (Microsoft.Win32.RegistryKey key =
                        localKey.OpenSubKey(@"SOFTWARE\NorleRio\ImageMaster\Global"))
                    {
                        if (key != null)
                        {
                            if (key.GetValue("Working Path Name") != null)
                            {
                                workingPath = key.GetValue("Working Path Name").ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(ThisUtils.GetResourceString("MESSAGECONVERTER_IMAGEMASTER_WORKING_PATH_ERROR",e.Message));
            }
            return workingPath;
        }
        /// <summary>
        /// return the text path of ImageMaster.
        /// </summary>
        /// <returns>the text path of Image Master.</returns>
        public string GetImageMasterSystemDirectoryMessagePath()
        {
            // A missing or empty "Eagle Text File Path Name" yields an empty string, and the
            // working path is not read in that case.
            string messagePath = string.Empty;
            try
            {
                using (Microsoft.Win32.RegistryKey localKey =
                    Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                    Microsoft.Win32.RegistryView.Registry32))
                {
                    using (Microsoft.Win32.RegistryKey key =
                        localKey.OpenSubKey(@"SOFTWARE\NorleRio\ImageMaster\Global"))
                    {
                        if (key != null)
                        {
                            if (key.GetValue("Eagle Text File Path Name") != null)
                            {
                                messagePath = key.GetValue("Eagle Text File Path Name").ToString();
                                if (messagePath != string.Empty)
                                {
                                    // An exception from this nested call is wrapped a second time
                                    // by the catch below, inside the message-path error text.
                                    string workingPath = GetImageMasterSystemDirectoryWorkingPath();
                                    // Path.Combine returns messagePath alone when it is rooted.
                                    // Otherwise it joins the two, for example "Work" and "Text"
                                    // give "Work\Text".
                                    messagePath = Path.Combine(workingPath, messagePath);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(ThisUtils.GetResourceString("MESSAGECONVERTER_IMAGEMASTER_MESSAGE_PATH_ERROR",e.Message));
            }
            return messagePath;
        }
        /// <summary>
        /// return the graphic path from ImageMaster.
        /// </summary>
        /// <returns>the print graphics path of Image Master.</returns>
        public string GetImageMasterSystemDirectoryGraphicsPath()
        {
            // Same steps as the message path, but reads "Print Graphics Path Name"; a missing or
            // empty value yields an empty string.
            string messagePath = string.Empty;
            try
            {
                using (Microsoft.Win32.RegistryKey localKey =
                    Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                    Microsoft.Win32.RegistryView.Registry32))
                {
                    using (Microsoft.Win32.RegistryKey key =
                        localKey.OpenSubKey(@"SOFTWARE\NorleRio\ImageMaster\Global"))
                    {
                        if (key != null)
                        {
                            if (key.GetValue("Print Graphics Path Name") != null)
                            {
                                messagePath = key.GetValue("Print Graphics Path Name").ToString();
                                if (messagePath != string.Empty)
                                {
                                    string workingPath = GetImageMasterSystemDirectoryWorkingPath();
                                    messagePath = Path.Combine(workingPath, messagePath);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(ThisUtils.GetResourceString("MESSAGECONVERTER_IMAGEMASTER_GRAPHICS_PATH_ERROR", e.Message));
            }
            return messagePath;
        }

        /// <summary>
        /// Reads the setting file from the host's bin folder. Under AllowedPrinters, each key whose
        /// value is "true" in any letter case names another section, which is added if it has
        /// properties. Because the list is never cleared, calling this again adds the same sections
        /// again.
        /// </summary>
        public void LoadSettingsData()
        {
            XmlSetting setting = new XmlSetting();
            string fileName = Path.Combine(Host.BinFolder, "NorleRio.Orion.MessageConverter.Setting");
            try
            {
                if (File.Exists(fileName))
                {
                    // Any exception while loading or reading is swallowed by the empty catch.
                    // Sections added before the failure stay in the list, and a missing file
                    // leaves the list empty.
                    setting.Load(fileName, true);
                    //
                    // Read the Control.
                    //
                    PropertyList id = setting.GetItem("AllowedPrinters");
                    foreach (KeyValuePair<string, string> oneKey in id.Properties)
                    {
                        // ToLowerInvariant makes "True" and "TRUE" match; any other value, such as
                        // "false" or "1", skips the key.
                        string value = oneKey.Value.ToLowerInvariant();
                        if (value == "true")
                        {
                            string keyName = oneKey.Key.ToString();
                            PropertyList info = setting.GetItem(keyName);
                            // A key whose section is empty (zero properties) is ignored.
                            if (info.Properties.Count > 0)
                            {
                                _allowedPrinterList.Add(info);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts an ImageMaster message file into an Orion message for the print node. When the
        /// file cannot be converted the reasons go into errors and null is returned; a barcode
        /// type Orion has not is left out and reported in errors too. The elements' places and
        /// heads are in the heads' "Message Data" lines, which are not read, so every element goes
        /// on the print node's first printhead where the editor puts a new element (below the one
        /// before). Bitmap text, dates, shifts and auto data are not converted.
        /// </summary>
        public MessageModel ConvertMessage(string file, PrintNodeModel printNode, List<string> errors)
        {
            // Logging happens first so a failing load still leaves the file name in the log.
            LogData(String.Format(@"Converting ""{0}""", file), false);
            // Load and validation fill the converter's fields; the loops below read only what they
            // left.
            LoadImageMasterMessage(file);
            // When validation fails, nothing is created; the caller gets null and the reasons are
            // in errors.
            if (!ValidateImageMasterMessage(file, printNode, errors))
            {
                LogData(@"   Conversion canceled", true);
                return null;
            }

            // Message creation sits outside the try, so on failure there is no message to close
            // here.
            MessageModel message = CreateMessage(printNode, globalDataSettings.PrettyFileName);
            try
            {
                // printheadIndex is looked up in the printer's own printhead list, while
                // printerIndex is looked up in the node's printer list. The Create*Element helpers
                // use this same pair to find the printhead again.
                PrintheadModel printhead = printNode.Substrates[0].Printheads[0];
                List<PrinterModel> printerList = printNode.GetPrinters();
                int printerIndex = printerList.IndexOf(printhead.Printer);
                int printheadIndex = printerList[printerIndex].Printheads.IndexOf(printhead);
                MessageModel.PrintheadData printheadData = message.GetPrintheadData(printhead);

                // The validation has put the name of the matching Orion bitmap font in FontFileName.
                List<IFont> bitmapFontList = Host.FontManagerInstance.GetBitmapFontListForPrinterType(FontPrinterTypeEnum.PZFont, false, false, 1024);
                // The loops run texts, then counters, barcodes and graphics. That order sets how
                // elements stack down the printhead, since each element's location depends on the
                // bound recorded for the one before.
                foreach (TextElement item in textList)
                {
                    // CreateTextElement sets WidthX to 1.0 and default data, which the batch below
                    // replaces where source values exist.
                    TextElementModel element = CreateTextElement(message, printNode, printheadData.GetNextElementLocation(), printerIndex, printheadIndex);
                    FontData fontData = new FontData();
                    // The font file name match ignores case; Find returns null if no bitmap font
                    // in the list has that file name.
                    fontData.Font = bitmapFontList.Find(f => String.Equals(f.FontFileName, item.FontFileName, StringComparison.OrdinalIgnoreCase));
                    double widthX;
                    element.BeginBatchSetProperties();
                    element.SetFontData(fontData);
                    // Parsed with the current culture. If TextWidth does not parse, WidthX stays
                    // at the 1.0 that CreateTextElement set.
                    if (double.TryParse(item.TextWidth, out widthX)) element.WidthX = widthX;
                    element.Data = item.TextData;
                    element.EndBatchSetProperties();
                    // Records this element's bounds so the next GetNextElementLocation call places
                    // the next element after it.
                    printheadData.UpdateLastCreateElementBound(element);
                    LogData(String.Format(@"   Text #{0} converted", item.Index), false);
                }

                // The copy keeps counterList unchanged when the daily counter is appended for this
                // loop.
                List<CounterElement> counters = new List<CounterElement>(counterList);
                if (dailyCounterElement != null) counters.Add(dailyCounterElement);
                foreach (CounterElement item in counters)
                {
                    CounterElementModel element = CreateCounterElement(message, printNode, printheadData.GetNextElementLocation(), printerIndex, printheadIndex);
                    element.BeginBatchSetProperties();
                    element.Stop = item.Stop;
                    element.Start = item.Start;
                    element.Step = item.Step;
                    element.Current = item.Current;
                    // The match is exact and case-sensitive: only "DN" counts down, and any other
                    // value, including "dn" or empty, counts up.
                    element.Direction = (item.Direction == "DN") ? CounterElementDirectionEnum.Down : CounterElementDirectionEnum.Up;
                    // Only the exact string "ZERO" gives zero padding; every other value gives
                    // none.
                    element.Padding = (item.LeadingCharacter == "ZERO") ? PaddingEnum.Zero : PaddingEnum.None;
                    element.EndBatchSetProperties();
                    printheadData.UpdateLastCreateElementBound(element);
                    LogData(String.Format(@"   Counter #{0} converted", item.Index), false);
                }

                // Barcodes the printer draws and barcodes ImageMaster sent as bitmaps both become
                // Orion barcodes.
                var barcodes = dynamicBarcodeList.Select(b => new { b.Index, b.Type, b.Data, b.Height, b.NarrowBar, b.Ratio, b.SpreadFactor })
                    .Concat(bitmapBarcodeList.Select(b => new { b.Index, b.Type, b.Data, b.Height, b.NarrowBar, b.Ratio, b.SpreadFactor }));
                // Both projections build the same anonymous type, with the same member names and
                // types in the same order, which lets Concat join them. Dynamic barcodes come
                // first, then bitmap barcodes.
                foreach (var item in barcodes)
                {
                    // A Type string that maps to Unknown is logged and added to errors once each.
                    // It is then skipped before an element is created, so it takes no location.
                    BarcodeSymbologyEnum symbology = BarcodeElementModel.BarcodeSymbologyStringToEnum(item.Type);
                    if (symbology == BarcodeSymbologyEnum.Unknown)
                    {
                        LogData(String.Format(@"   Barcode #{0}: Error - {1}", item.Index, ThisUtils.GetResourceString("MESSAGECONVERTER_BARCODE_NOT_SUPPORTED", item.Type)), false);
                        errors.Add(ThisUtils.GetResourceString("MESSAGECONVERTER_BARCODE_NOT_SUPPORTED", item.Type));
                        continue;
                    }
                    BarcodeElementModel element = CreateBarcodeElement(message, printNode, printheadData.GetNextElementLocation(), printerIndex, printheadIndex);
                    double ratio;
                    element.BeginBatchSetProperties();
                    element.BarcodeSymbology = symbology;
                    element.Data = item.Data;
                    element.BarcodeHeight = item.Height;
                    element.BarcodeNarrowBar = item.NarrowBar;
                    // Parsed with the invariant culture, so "2.5" reads as 2.5 under any locale. A
                    // failed parse keeps the ratio from the user's default barcode settings.
                    if (double.TryParse(item.Ratio, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ratio)) element.BarcodeRatio = ratio;
                    element.BarcodeSpreadFactor = item.SpreadFactor;
                    element.EndBatchSetProperties();
                    printheadData.UpdateLastCreateElementBound(element);
                    LogData(String.Format(@"   Barcode #{0} converted", item.Index), false);
                }

                // The validation has put the file it found in FoundGraphic.
                foreach (GraphicElement item in graphicList)
                {
                    // Text position, bearer bars, check digit and the human-readable font are not
                    // set here, so they keep the defaults CreateBarcodeElement chose for the
                    // user's default symbology.
                    GraphicElementModel element = CreateGraphicElement(message, printNode, printheadData.GetNextElementLocation(), printerIndex, printheadIndex);
                    element.BeginBatchSetProperties();
                    // KeepAspectRatio is set before the file hint inside the same batch, so both
                    // are applied together at EndBatchSetProperties.
                    element.KeepAspectRatio = true;
                    element.SourceGraphicFileNameHint = item.FoundGraphic;
                    element.EndBatchSetProperties();
                    printheadData.UpdateLastCreateElementBound(element);
                    LogData(String.Format(@"   Graphic #{0} converted", item.Index), false);
                }
            }
            catch (Exception)
            {
                // The half-built message is closed before the exception leaves, so the caller
                // never receives it.
                message.Close();
                LogData(@"   Conversion failed", true);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
            LogData(@"   Conversion complete", true);
            return message;
        }

        /// <summary>
        /// used to create new message and make initialized as print node.
        /// </summary>
        /// <param name="printNode">PrintNodeModel used to initialize the message model.</param>
        /// <param name="messageName">message name.</param>
        private MessageModel CreateMessage(PrintNodeModel printNode, string messageName)
        {
            MessageModel newMessage = null;
            try
            {
                // If NewMessage throws, the catch closes the partly set-up model before passing
                // the exception on.
                newMessage = new MessageModel();
                newMessage.NewMessage(printNode, messageName);
            }
            catch (Exception e)
            {
                if (newMessage != null)
                {
                    newMessage.Close();
                    newMessage = null;
                }
                throw e;
            }
            return newMessage;
        }

        /// <summary>
        /// Chooses a font for a new element from the user's default text settings, depending on the
        /// printhead type. For DOD heads it uses a DOD bitmap font sized to the head's jet count.
        /// For other heads it uses a named internal bitmap font ("* " prefix) or a TrueType font at
        /// the default jet height, and sets the character width.
        /// </summary>
        private void SetDefaultFont(TextElementModel element)
        {
            MessageModel.PrintheadData printheadData = element.PrintheadData;
            FontData fontData = null;
            IFont font = null;
            float characterWidth = 1.0f;
            if (printheadData != null)
            {
                string fontFileName;
                PrintheadTypeModel printheadType = printheadData.Printhead.GetPrintheadType();

                // On the DOD branch characterWidth keeps its initial 1.0.
                if (printheadType.IsDODPrinthead())
                {
                    List<IFont> fontList = Host.FontManagerInstance.GetBitmapFontListForPrinterType(FontPrinterTypeEnum.DODFont, false, false, printheadData.Printhead.Jets);
                    // The built-in fallback name depends on whether the printhead type is also
                    // CIJ: "CIJ_6x7.DOD" if so, otherwise "7x7.DOD".
                    fontFileName = Host.Settings.GetOption("User.DefaultText", "DOD Font File", printheadType.IsCIJPrinthead() ? "CIJ_6x7.DOD" : "7x7.DOD");

                    foreach (IFont f in fontList)
                    {
                        if (fontFileName.Equals(f.FontFileName, StringComparison.OrdinalIgnoreCase))
                        {
                            font = f;
                            break;
                        }
                    }

                    // When the configured name is not in the list, the first listed font is used.
                    // An empty list leaves the font null, which leads to the exception at the end.
                    if (font == null)
                    {
                        if (fontList.Count > 0) font = fontList[0];
                    }

                    fontData = new FontData();
                    fontData.Font = font;
                }
                else
                {
                    // Defaults when unset: font "Arial", height half the printhead's jets (for
                    // example 16 for 32 jets), and width "1".
                    fontFileName = Host.Settings.GetOption("User.DefaultText", "PZ Font File", "Arial");
                    var defaultJetHeight = Host.Settings.GetIntOption("User.DefaultText", "PZ Font Height", printheadData.Printhead.Jets / 2);
                    var default_cwidth_str = Host.Settings.GetOption("User.DefaultText", "PZ Font Width", "1");
                    // float.TryParse uses the current culture here; a string that fails to parse
                    // gives 1.0.
                    if (!float.TryParse(default_cwidth_str, out characterWidth)) characterWidth = 1.0f;
                    // Clamps the width: "12" becomes 9.0, "0.5" or "0.3" become 1.0, and "2.5"
                    // stays 2.5.
                    if (characterWidth >= 10.0f) characterWidth = 9.0f;
                    if (characterWidth <= 0.5) characterWidth = 1.0f;

                    // A null or empty font name skips straight to the Arial and Courier fallback
                    // below.
                    if (fontFileName != null && fontFileName != String.Empty)
                    {
                        //
                        // Work out what font this is
                        //
                        if (fontFileName.StartsWith("* "))
                        {
                            //
                            // This is one of our internal Bitmap fonts
                            //
                            fontFileName = fontFileName.Substring(2);

                            // The prefix "* " is stripped first, so "* Name" is looked up as
                            // "Name" at the default jet height. Native lookups are tried before
                            // TrueType.
                            font = Host.FontManagerInstance.GetFont(fontFileName, defaultJetHeight, FontTypeEnum.Native);
                            if (font == null)
                            {
                                font = Host.FontManagerInstance.GetFont(fontFileName, defaultJetHeight, FontTypeEnum.Native);
                            }
                            if (font == null)
                            {
                                font = Host.FontManagerInstance.GetFont(fontFileName, defaultJetHeight, FontTypeEnum.TrueType);
                            }

                            // A font found this way is used at its own size; fontData is already
                            // set, so the jet-height adjustment below is skipped.
                            if (font != null)
                            {
                                // if it is DOD font type, we dont need to deal with character width ratio,
                                // its character height must be 8 / 12 / 16 jets, according to printhead specification, and character width is 1. 
                                fontData = new FontData();
                                fontData.Font = font;
                            }
                            else
                            {
                                // With no internal font of that name, the lookup continues as the
                                // TrueType font "Arial".
                                fontFileName = "Arial";
                            }
                        }
                        if (font == null)
                        {
                            // Also reached by a name without the "* " prefix, which is looked up
                            // directly as a TrueType font.
                            font = Host.FontManagerInstance.GetTrueTypeFont(fontFileName);
                        }
                    }

                    // if both dod and true type font cannot be used, use "Arial" true type font. 
                    if (fontData == null)
                    {
                        // Fallback order when nothing was found: "Arial", then "Courier".
                        if (font == null)
                        {
                            font = Host.FontManagerInstance.GetTrueTypeFont("Arial");

                            //taking care the scenario: no true type font loaded, but at least this standard font always loaded..
                            if (font == null)
                            {
                                font = Host.FontManagerInstance.GetTrueTypeFont("Courier");
                            }
                        }
                        // needs to take care of Jet=0.  originally Jet=0 is used to add elements in Horizontal..
                        if (defaultJetHeight < 8)
                            defaultJetHeight = printheadData.Printhead.Jets / 2;
                        // Heights under 8 jets, including 0, are replaced with half the jets
                        // before the font data is built. For example, a setting of 0 on a 32-jet
                        // head gives 16.
                        fontData = Host.FontManagerInstance.CreateFontData(font, defaultJetHeight);
                    }
                }
            }

            System.Diagnostics.Debug.Assert(!(fontData.Font == null));
            // WidthX receives the clamped width only on the non-DOD path; several Create*Element
            // helpers set WidthX to 1.0 again right after this call.
            if (fontData.Font != null)
            {
                element.SetFontData(fontData);
                element.WidthX = characterWidth;
            }
            else
            {
                // Reached when the chosen FontData has no font, for example when a DOD head's font
                // list is empty.
                throw new Exception(ThisUtils.GetResourceString("MESSAGECONVERTER_NOFONTAVAILABLE"));
            }
        }

        /// <summary>
        /// Builds a text element with default font and data on the given printer and printhead,
        /// positioned at the scaled location and added to the printhead. The result is null when
        /// the message has no data for that printhead.
        /// </summary>
        private TextElementModel CreateTextElement(MessageModel message,
            PrintNodeModel printNode, Point location, int printerIndex, int printheadIndex)
        {
            double productWidth;
            TextElementModel retElement = null;

            // The printhead is found again by index from the print node, so the indexes must come
            // from the same GetPrinters order used by ConvertMessage.
            List<PrinterModel> printerList = printNode.GetPrinters();
            MessageModel.PrinterData printerData = message.GetPrinterData(printerList[printerIndex].Id);
            MessageModel.PrintheadData printheadData = printerData.GetPrintheadData(printerList[printerIndex].Printheads[printheadIndex]);

            //
            // Work out the conversion factor product width
            //
            if (lineData_productWidth == 0)
            {
                // Fixed factor of 200 when lineData_productWidth is zero; this also avoids a
                // division by zero.
                productWidth = 200;
            }
            else
            {
                // For example, BoxRight 1000 and lineData_productWidth 5 give a factor of 200, the
                // same as the fallback.
                productWidth = globalDataSettings.BoxRight / lineData_productWidth;
            }

            // Scales only X, using the DpiX of the printhead-data entry at printheadIndex. For
            // example, X 100, DpiX 300 and factor 200 give 150. The cast to int truncates, so
            // 150.9 would become 150.
            location.X = (int)((float)(location.X) * (printerData.PrintheadData[printheadIndex].DpiX / productWidth));

            if (printheadData != null)
            {
                retElement = new TextElementModel(printheadData);
                SetDefaultFont(retElement);
                // Overrides the width SetDefaultFont set from settings, so text always starts at
                // 1.0.
                retElement.WidthX = 1.0d;   // add default value.
                // Placeholder content; ConvertMessage replaces it with the source text.
                retElement.Data = retElement.DefaultData;
                retElement.Alignment = ElementAlignmentEnum.TopRight;
                // Use pixel solution.
                retElement.Location = location;
                // The element is added with location and properties already set.
                printheadData.AddElement(retElement, true);
            }

            return retElement;
        }

        /// <summary>
        /// Same lookup and X scaling as CreateTextElement, then a numeric counter with the default
        /// font, added to the printhead.
        /// </summary>
        private CounterElementModel CreateCounterElement(MessageModel message,
            PrintNodeModel printNode, Point location, int printerIndex, int printheadIndex)
        {
            double productWidth;
            CounterElementModel retElement = null;

            List<PrinterModel> printerList = printNode.GetPrinters();
            MessageModel.PrinterData printerData = message.GetPrinterData(printerList[printerIndex].Id);
            MessageModel.PrintheadData printheadData = printerData.GetPrintheadData(printerList[printerIndex].Printheads[printheadIndex]);

            //
            // Work out the conversion factor product width
            //
            if (lineData_productWidth == 0)
            {
                productWidth = 200;
            }
            else
            {
                productWidth = globalDataSettings.BoxRight / lineData_productWidth;
            }

            location.X = (int)((float)(location.X) * (printerData.PrintheadData[printheadIndex].DpiX / productWidth));

            if (printheadData != null)
            {
                retElement = new CounterElementModel(printheadData);
                // The "Start Value" setting defaults to 1 and is cast to unsigned for Start and
                // Current.
                UInt32 startValue = (uint)Host.Settings.GetIntOption("User.DefaultCounter", "Start Value", 1);
                SetDefaultFont(retElement);
                retElement.Format = CounterElementDataFormatEnum.Numeric;
                retElement.Alignment = ElementAlignmentEnum.TopRight;
                // Start and Current begin equal; ConvertMessage then overwrites Stop, Start, Step
                // and Current from the source.
                retElement.Start = startValue;
                retElement.Current = startValue;
                // Use pixel solution.
                retElement.Location = location;
                printheadData.AddElement(retElement, true);
            }

            return retElement;
        }

        /// <summary>
        /// Builds a date/time element with the same lookup and X scaling as the other helpers. Its
        /// format is the first special date style, and the calendar and name settings the user
        /// saved are applied.
        /// </summary>
        private DatetimeElementModel CreateDateTimeElement(MessageModel message,
            PrintNodeModel printNode, Point location, int printerIndex, int printheadIndex)
        {
            double productWidth;

            DatetimeElementModel retElement = null;

            List<PrinterModel> printerList = printNode.GetPrinters();
            MessageModel.PrinterData printerData = message.GetPrinterData(printerList[printerIndex].Id);
            MessageModel.PrintheadData printheadData = printerData.GetPrintheadData(printerList[printerIndex].Printheads[printheadIndex]);

            //
            // Work out the conversion factor product width
            //
            if (lineData_productWidth == 0)
            {
                productWidth = 200;
            }
            else
            {
                productWidth = globalDataSettings.BoxRight / lineData_productWidth;
            }

            location.X = (int)((float)(location.X) * (printerData.PrintheadData[printheadIndex].DpiX / productWidth));

            if (printheadData != null)
            {
                retElement = new DatetimeElementModel(printheadData);
                SetDefaultFont(retElement);
                // Takes the first entry of SpecialNormalDateStringStyles as the initial format.
                retElement.Format = OrionConfigHelper.SpecialNormalDateStringStyles[0];
                retElement.WidthX = 1.0d;
                retElement.Alignment = ElementAlignmentEnum.TopRight;
                // Whether midnight shows as 24:00 follows the host's MidnightAs2400 setting.
                retElement.Midnight24 = Host.Settings.MidnightAs2400;
                // Use pixel solution.
                retElement.Location = location;

                //Load any user configured date/time setting
                String[] s1CharAMPM;
                String[] s2CharAMPM;
                String[] s1Char12Hours;

                String[] s1CharMonths;
                String[] s3CharMonths;
                String[] sMonths;

                String[] s1CharWeekdays;
                String[] s3CharWeekdays;
                String[] sWeekdays;
                String sCustom1CharDayString;
                int iFirstWeekOfYearNumber;
                int iFirstWeekdayNumber;
                string sFirstWeekdayName;
				
                String[] sTimeDigits;
                bool bDateDigitReplacement;
                bool bWeekDigitReplacement;
                bool bTimeDigitReplacement;

                // The values set here are always replaced, because out parameters must be assigned
                // by GetUserSavedDatetimeCustomData before it returns.
                iFirstWeekdayNumber = 1;        // 1 - Sunday
                sFirstWeekdayName = null;       // Unknown, use NorleRioSetting.ini
                iFirstWeekOfYearNumber = 0;     // ISO-8601 or true RFC-3339 standard

                // One call returns all saved AM/PM, weekday, month, week-numbering and
                // digit-replacement data; the batch below applies it to the element.
                Host.Settings.GetUserSavedDatetimeCustomData(
                    out s1CharAMPM, out s2CharAMPM, 
                    out iFirstWeekOfYearNumber, out iFirstWeekdayNumber, out sFirstWeekdayName,
                    out s1CharWeekdays, out s3CharWeekdays, out sWeekdays,
                    out s1CharMonths, out s3CharMonths, out sMonths, out sCustom1CharDayString,
                    out s1Char12Hours, out sTimeDigits, out bDateDigitReplacement, out bWeekDigitReplacement, out bTimeDigitReplacement);

                retElement.BeginBatchSetProperties();
                retElement.Set1CharAMPM(s1CharAMPM); //set start character of AM/PM format for 1 character AM/PM format.
                retElement.Set2CharAMPM(s2CharAMPM); //set start character of AM/PM format for 2 characters AM/PM format.
                retElement.Set1CharHours(s1Char12Hours); //set 1 character format for 12 hours format.
                retElement.SetMonths(sMonths);
                retElement.Set1CharMonths(s1CharMonths); //set start character of 1 character Months format.
                retElement.Set3CharMonths(s3CharMonths); //set start character of 3 characters Months format.
                retElement.SetWeekdays(sWeekdays); //set Weekdays format.
                retElement.Set1CharWeekdays(s1CharWeekdays); //set start character of 1 character Weekdays format.
                retElement.Set3CharWeekdays(s3CharWeekdays); //set start character of 3 characters Weekdays format.
                retElement.DisplayLeadingSecondsDuringPrintTime = Host.Settings.GetBoolOption(OrionConfigHelper.SectionKeyName_GlobalSetting, "DisplaySecondsDuringPrintTime", false);
                retElement.Custom1CharDayString = sCustom1CharDayString; //set custom 1 character Days format.
                retElement.FirstWeekofYearNumber = iFirstWeekOfYearNumber; //set week of year numbering style.
                retElement.FirstWeekdayName = sFirstWeekdayName; //set weekday name for ISO-8601 format.
                retElement.FirstWeekdayNumber = iFirstWeekdayNumber; //set first calendar day of week.
                retElement.SetTimeDigitReplacement(sTimeDigits, bDateDigitReplacement, bWeekDigitReplacement, bTimeDigitReplacement);
                retElement.EndBatchSetProperties();

                // Added with the single-argument AddElement overload, unlike the other helpers,
                // which pass true.
                printheadData.AddElement(retElement);
            }

            return retElement;
        }

        /// <summary>
        /// Same lookup and X scaling, then a shift element with the default font and top-right
        /// alignment, added to the printhead.
        /// </summary>
        private ShiftElementModel CreateShiftElement(MessageModel message,
            PrintNodeModel printNode, Point location, int printerIndex, int printheadIndex)
        {
            double productWidth;
            ShiftElementModel retElement = null;

            List<PrinterModel> printerList = printNode.GetPrinters();
            MessageModel.PrinterData printerData = message.GetPrinterData(printerList[printerIndex].Id);
            MessageModel.PrintheadData printheadData = printerData.GetPrintheadData(printerList[printerIndex].Printheads[printheadIndex]);

            //
            // Work out the conversion factor product width
            //
            if (lineData_productWidth == 0)
            {
                productWidth = 200;
            }
            else
            {
                productWidth = globalDataSettings.BoxRight / lineData_productWidth;
            }

            location.X = (int)((float)(location.X) * (printerData.PrintheadData[printheadIndex].DpiX / productWidth));

            if (printheadData != null)
            {
                retElement = new ShiftElementModel(printheadData);
                SetDefaultFont(retElement);
                retElement.Alignment = ElementAlignmentEnum.TopRight;
                // Replaces the width from SetDefaultFont with 1.0.
                retElement.WidthX = 1.0d;
                // Use pixel solution.
                retElement.Location = location;
                printheadData.AddElement(retElement, true);
            }

            return retElement;
        }

        /// <summary>
        /// Builds a barcode from the "User.DefaultBarcode" settings. Missing or unparsable values
        /// fall back to Code128 with text below, height 64, text height 24, narrow bar 2, spread
        /// factor 0 and ratio 2.5.
        /// </summary>
        private BarcodeElementModel CreateBarcodeElement(MessageModel message,
            PrintNodeModel printNode, Point location, int printerIndex, int printheadIndex)
        {
            double productWidth;

            BarcodeElementModel retElement = null;

            List<PrinterModel> printerList = printNode.GetPrinters();
            MessageModel.PrinterData printerData = message.GetPrinterData(printerList[printerIndex].Id);
            MessageModel.PrintheadData printheadData = printerData.GetPrintheadData(printerList[printerIndex].Printheads[printheadIndex]);

            //
            // Work out the conversion factor product width
            //
            if (lineData_productWidth == 0)
            {
                productWidth = 200;
            }
            else
            {
                productWidth = globalDataSettings.BoxRight / lineData_productWidth;
            }

            location.X = (int)((float)(location.X) * (printerData.PrintheadData[printheadIndex].DpiX / productWidth));

            if (printheadData != null)
            {
                retElement = new BarcodeElementModel(printheadData);
                BarcodeSymbologyEnum barcodeSymbologySetting;
                // Parsing ignores case; an empty setting fails to parse and selects Code128.
                if (!Enum.TryParse<BarcodeSymbologyEnum>(Host.Settings.GetOption("User.DefaultBarcode", "Symbology", ""), true, out barcodeSymbologySetting))
                    barcodeSymbologySetting = BarcodeSymbologyEnum.Code128;
                BarcodeTextPositionEnum barcodeTextPositionSetting;
                if (!Enum.TryParse<BarcodeTextPositionEnum>(Host.Settings.GetOption("User.DefaultBarcode", "Text Position", ""), true, out barcodeTextPositionSetting))
                    barcodeTextPositionSetting = BarcodeTextPositionEnum.Below;
                int barcodeHeightSetting = Host.Settings.GetIntOption("User.DefaultBarcode", "Height", 64);
                int barcodeTextHeightSetting = Host.Settings.GetIntOption("User.DefaultBarcode", "Text Height", 24);
                int barcodeNarrowBarSetting = Host.Settings.GetIntOption("User.DefaultBarcode", "Narrow Bar", 2);
                int barcodeSpreadFactorSetting = Host.Settings.GetIntOption("User.DefaultBarcode", "Spread Factor", 0);
                double barcodeRatioSetting = Host.Settings.GetDoubleOption("User.DefaultBarcode", "Ratio", 2.5);
                
                // The human-readable text font is the fixed barcode face, sized by the Text Height
                // setting rather than by SetDefaultFont.
                IFont font = Host.FontManagerInstance.GetTrueTypeFont(BarcodeElementModel.BarcodeHRTextFontFaceName);
                FontData fontData = Host.FontManagerInstance.CreateFontData(font, barcodeTextHeightSetting);
                retElement.SetFontData(fontData);
                retElement.WidthX = 1.0;

                // Default data, bearer bars and check digit come from the settings symbology. They
                // stay when ConvertMessage later sets a different symbology, while data is
                // replaced from the source.
                BarcodeSetting barcodeSetting = BarcodeElementModel.GetBarcodeSetting(barcodeSymbologySetting);
                retElement.Data = barcodeSetting.DefaultData;

                retElement.BarcodeSymbology = barcodeSymbologySetting;
                retElement.BarcodeHeight = barcodeHeightSetting;
                retElement.BarcodeTextPosition = barcodeTextPositionSetting;

                retElement.BarcodeNarrowBar = barcodeNarrowBarSetting;
                retElement.BarcodeRatio = barcodeRatioSetting;
                retElement.BarcodeSpreadFactor = barcodeSpreadFactorSetting;
                retElement.BarcodeBearerBars = barcodeSetting.DefaultBearerBars;
                retElement.BarcodeCheckDigit = barcodeSetting.DefaultCheckDigit;
                // Location is assigned after all barcode properties, just before the element is
                // added.
                retElement.Location = location;
                printheadData.AddElement(retElement, true);
            }

            return retElement;
        }

        /// <summary>
        /// Same lookup and X scaling, then an empty graphic element with top-right alignment; it
        /// gets no font, and ConvertMessage supplies the file hint.
        /// </summary>
        private GraphicElementModel CreateGraphicElement(MessageModel message,
            PrintNodeModel printNode, Point location, int printerIndex, int printheadIndex)
        {
            double productWidth;
            GraphicElementModel retElement = null;

            List<PrinterModel> printerList = printNode.GetPrinters();
            MessageModel.PrinterData printerData = message.GetPrinterData(printerList[printerIndex].Id);
            MessageModel.PrintheadData printheadData = printerData.GetPrintheadData(printerList[printerIndex].Printheads[printheadIndex]);

            //
            // Work out the conversion factor product width
            //
            if (lineData_productWidth == 0)
            {
                productWidth = 200;
            }
            else
            {
                productWidth = globalDataSettings.BoxRight / lineData_productWidth;
            }

            location.X = (int)((float)(location.X) * (printerData.PrintheadData[printheadIndex].DpiX / productWidth));

            if (printheadData != null)
            {
                // Only alignment and location are set here; graphic content comes later from
                // SourceGraphicFileNameHint.
                retElement = new GraphicElementModel(printheadData);
                retElement.Alignment = ElementAlignmentEnum.TopRight;
                // Use pixel solution.
                retElement.Location = location;
                printheadData.AddElement(retElement, true);
            }

            return retElement;
        }

    }
}

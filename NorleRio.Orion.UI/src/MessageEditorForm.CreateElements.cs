/*
 * Hosts one message view per substrate for the message being edited, keeps track of which view is
 * selected, and creates new elements (text, paragraph text, counter, date/time, shift, barcode,
 * voice pick code, calculated field and graphics) on the current printhead. The overloads without
 * a location pass _UNDEFINED_LOCATION, and the located overloads then ask the printhead data for
 * the next element location. Each located overload builds its element between
 * BeginBatchSetProperties and EndBatchSetProperties, applies defaults from Host.Settings and a
 * default font, then hands it to AddElementToCurrentPrinthead. That method wraps the add in an
 * undo batch, selects the element and can open it for editing. Graphic elements start from
 * BrowseGraphicFile, which checks that an image file can be loaded or turns a PDF page into a JPEG
 * with Spire.Pdf. Closing the form closes the database preview dialogs and then removes the views.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using System.Drawing;
using System.IO;
using C1.Win.C1Command;


namespace NorleRio.Orion.UI
{
    public partial class MessageEditorForm : Form, IPluginPanelChild, IDocumentView, IZoomView
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Position of the selected view in _messageViews. It is only changed through
        /// SelectedViewIndex, which rejects values outside the array.
        /// </summary>
        private int _selectedViewIndex = 0;
        /// <summary>
        /// Backing flag for AllowConfigurePrinter. In this file it is only stored and returned.
        /// </summary>
        private bool _allowConfigurePrinter = true;

        /// <summary>
        /// Database preview dialogs keyed by string. NotifyToActivate shows at most one of them and
        /// hides every other, and CloseDBPreviewForm runs for them when the form closes.
        /// </summary>
        private Dictionary<string, DBDataPreviewForm> _dbPreviewFormList = new Dictionary<string, DBDataPreviewForm>();

        #region Init & Exit

        public MessageEditorForm()
        {
            InitializeComponent();
        }

        #endregion

		#region Property Region (Include Get/Set)

        public Int32 SelectedViewIndex
        {
            get { return _selectedViewIndex; }
            // Out-of-range values are ignored, leaving the old selection and raising no
            // notifications. For example, with three views, setting 1 marks the view whose
            // ViewIndex is 1 as selected, clears the other two and moves the tab to that view's
            // array position. The three notifications index the array directly with the value, so
            // they reach the same view only when each view's ViewIndex equals its position.
            set
            {
                if (value >= 0 && value < _messageViews.Length)
                {
                    _selectedViewIndex = value;
                    for (int i = 0; i < _messageViews.Length; i++)
                    {
                        if (_selectedViewIndex == _messageViews[i].ViewIndex)
                        {
                            _messageViews[i].SetViewSelected(true);
                            // The tab is only reassigned when it differs, so a tab that already
                            // shows this view is left untouched.
                            if (_tabContainer != null && _tabContainer.SelectedIndex != i)
                            {
                                _tabContainer.SelectedIndex = i;
                            }
                        }
                        else
                        {
                            _messageViews[i].SetViewSelected(false);
                        }
                    }
                    // These notifications run after every view's selected flag is updated, so
                    // listeners see a single selected view.
                    NotifyDocumentInternalSelectionChanged(_messageViews[_selectedViewIndex]);
                    NotifyZoomFactorChanged(_messageViews[_selectedViewIndex]);
                    NotifyUndoBufferChanged(_messageViews[_selectedViewIndex]);
                }
            }
        }

        public MessageViewChildForm SelectedView
        {
            // Returns null when the index is out of range, for example when _messageViews is empty
            // and the index is still 0.
            get
            {
                if (SelectedViewIndex >= 0 && SelectedViewIndex < _messageViews.Length)
                    return _messageViews[SelectedViewIndex];
                else
                    return null;
            }
        }

        public Boolean AllowConfigurePrinter
        {
            get { return _allowConfigurePrinter; }
            set { _allowConfigurePrinter = value; }
        }
        #endregion

        #region Windows form land

        /// <summary>
        /// Closes the database preview dialogs first, then removes the message views.
        /// </summary>
        void MessageEditorForm_FormClosed(Object sender, FormClosedEventArgs e)
        {
            CloseDBPreviewForm();
            RemoveMessageViews();
        }

        #endregion

        #region IDocumentView Members

        public MessageModel GetDocument()
        {
            return _message; 
        }

        /// <summary>
        /// Looks up the preview dialog for the data source of the selected view's selected
        /// printhead. When activating, that dialog stays visible and every other one is hidden.
        /// When deactivating, dlg stays null, so every preview dialog is hidden.
        /// </summary>
        public void NotifyToActivate(bool activate)
        {
            DBDataPreviewForm dlg = null;
            DataSourceModel ds = SelectedView.SelectedPrintheadData.PrinterData.DataSource;
            if (activate) {
                dlg = GetDBDataPreviewDialog(ds);
            }
            foreach (KeyValuePair<String,DBDataPreviewForm> val in _dbPreviewFormList) {
                val.Value.Visible = (dlg == val.Value);
            }
        }

        #endregion

        /// <summary>
        /// Maps the printhead to its substrate through the message, then scans the views for the
        /// one holding that same substrate object. Returns null when none matches.
        /// </summary>
        public MessageViewChildForm GetMessageView(PrintheadModel printhead)
        {
			SubstrateModel substrate = _message.GetSubstrate(printhead);
			foreach (MessageViewChildForm viewForm in this._messageViews)
			{
				if (viewForm.Substrate == substrate)
				{
					return viewForm;
				}
			}
			return null;
           
        }

        /// <summary>
        /// Does nothing, and records no undo step, when there is no selected view. The undo batch
        /// is opened before the add, so a successful add can be undone as one step. A failed add
        /// cancels the batch, leaving the undo history as it was.
        /// </summary>
        private void AddElementToCurrentPrinthead(ElementModel element, Boolean selectIt = true, Boolean beginEditIt = true)
        {
            if (SelectedView != null)
            {
                UndoManager.BeginBatchRecord(ActionTypeEnum.AddElement, element, null, null);

                // An element built with its own printhead data is added there. Only an element
                // without one falls back to the selected view's selected printhead data.
                MessageModel.PrintheadData ph = element.PrintheadData;
                if (ph == null)
                    ph = SelectedView.SelectedPrintheadData;
				if (ph.AddElement(element, true))
				{
                    if (selectIt)
                    {
                        SelectedView.SelectElement(element);

                        // The batch is closed after selecting, so the selection change falls
                        // inside the same recorded step. Editing begins only after the batch is
                        // closed.
                        UndoManager.EndBatchRecord();

                        if (beginEditIt)
                        {
                            NotifyDocumentItemBeginEdit(element, true);
                        }

                    }

                    // Records the new element's bounds as the last created bound on its printhead
                    // data. This runs after every successful add, whether or not the element was
                    // selected.
                    element.PrintheadData.UpdateLastCreateElementBound(element);

                    
				}
                else // Cancel the message changed thing
                {
                    UndoManager.CancelBatchRecord();
                }
            }
		}

        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is cancelled or the file is
        /// rejected. The filter index from settings preselects the last used file type, and the new
        /// index is saved only when a file was picked. For a PDF, the returned value is whatever
        /// the conversion produced rather than the PDF path.
        /// </summary>
        public static String BrowseGraphicFile(Form parentForm, String originalFilename, PrintheadModel printhead = null)
        {
            String filename = originalFilename;

            // Now try support GDI+ supported image files plus pdf
            String filter = Host.GetSupportedImagesFilter(true, true);
            String title = ThisUtils.GetResourceString("MESSAGEEDITOR_OPENIMAGEFILE");
            Int32 index = Host.Settings.GraphicFileFilterIndex;
            filename = FileIOUtility.OpenFileDialogEx(parentForm, filter, filename, ref index, null, title);
            
            if (!String.IsNullOrEmpty(filename))
            {
                Host.Settings.GraphicFileFilterIndex = index;
                
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
                if (fileInfo.Extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The name is appended directly to the temp folder string, so "label.pdf"
                    // becomes the temp folder followed by "label.jpg". The result is a path inside
                    // that folder only when the folder string ends with a separator.
                    String imageFilename = Host.GetTempFolder() + FileIOUtility.GetFileNameWithoutExtensionFromFullPath(fileInfo.Name) + ".jpg";

                    filename = GenerateImageFromPDFPage(parentForm, filename, imageFilename, printhead);
                }
                else
                {
                    try
                    {
					    // The using block is empty on purpose: the file is loaded only to prove it
					    // decodes, and the image is disposed at once.
					    using (Image image = MonoBitmapDotMatrixHelper.LoadGraphicFile(filename))
					    {
					    }
                    }
                    catch (Exception ex)
                    {
                        // On a load failure the error message is shown with the exception text,
                        // and the empty result tells callers that no graphic should be created.
                        GeneralUtility.ShowError(parentForm, ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_INVALIDIMAGEFILE", filename) + Environment.NewLine + Environment.NewLine + ex.Message);
                        filename = String.Empty;
                    }
                }
                
            }

            return filename;
        }

        /// <summary>
        /// pdfLib is only passed on to the options dialog. The wait cursor is set on parent, and
        /// the finally block restores it on every exit, including cancel and errors. An empty
        /// return means the import was cancelled or failed.
        /// </summary>
        public static String GenerateImageFromPDFPage_Spire(String pdfLib, Form parent, String fileName, String targetFile, PrintheadModel printhead)
        {
            String filename = String.Empty;

            try
            {
                if (parent != null)
                    parent.Cursor = Cursors.WaitCursor;

                using (Spire.Pdf.PdfDocument pdf = new Spire.Pdf.PdfDocument())
                {
                    pdf.LoadFromFile(fileName);

                    // Only the first three pages can be chosen. For example, a 5-page PDF gives
                    // count 3.
                    int count = pdf.Pages.Count;
                    if (count > 3)
                        count = 3;

                    // The page index is 1-based. A saved index beyond the allowed count, such as 4
                    // when count is 3, falls back to page 1.
                    int pageIndex = Host.Settings.PdfImportPageIndex;
                    if (pageIndex > count)
                        pageIndex = 1;

                    int dpiY = Host.Settings.PdfImportDpiY;
                    Boolean dpiCorrection = Host.Settings.PdfImportDpiCorrection;
                    
                    // Query from dialog box
                    String donotShowSettingName = "PDFImportOptionsForm";
                    bool donotShowMessageDlg = Host.Settings.GetDonotShowOptionDlg(donotShowSettingName);
                    // Holding Shift inverts the saved "do not show" preference for this import. It
                    // reveals a suppressed dialog, or skips a dialog that would normally appear.
                    if (Host.IsShiftKeyPressed())
                        donotShowMessageDlg = !donotShowMessageDlg;

                    if (!donotShowMessageDlg)
                    {
                        using (PDFImportOptionsForm f = new PDFImportOptionsForm())
                        {
                            f.Initialize(pdfLib, pageIndex, dpiY, dpiCorrection, count, Host.Settings.GetDonotShowOptionDlg(donotShowSettingName), printhead);
                            // Settings are saved only on OK. Cancel returns the still-empty
                            // filename before any file is written.
                            if (f.ShowDialog(parent) == DialogResult.OK)
                            {
                                pageIndex = f.GetData(out dpiY, out dpiCorrection, out donotShowMessageDlg);
                                
                                // Save to settings
                                Host.Settings.PdfImportPageIndex = pageIndex;
                                Host.Settings.PdfImportDpiY = dpiY;
                                Host.Settings.PdfImportDpiCorrection = dpiCorrection;
                                Host.Settings.SetDonotShowOptionDlg(donotShowSettingName, donotShowMessageDlg);
                            }
                            else
                            {
                                return filename;
                            }
                        }
                    }

                    PrintheadTypeModel phType = printhead.GetPrintheadType();
                    // A DPI of 0 means the printhead type's vertical DPI is used, rounded to an
                    // integer.
                    if (dpiY == 0)
                        dpiY = (int)Math.Round(phType.DpiY);

                    // Process resolution adjustment
                    int dpiX = dpiY;
                    int resY = dpiY;
                    // Correction lowers the rendering resolution on the printhead's coarser axis.
                    // For example, DpiX 300, DpiY 150 and dpiY 150 give resY = round(150*150/300)
                    // = 75, so the page renders at 150 x 75. DpiX 150, DpiY 300 and dpiY 300 give
                    // dpiX = round(300*150/300) = 150, with resY staying 300.
                    if (dpiCorrection)
                    {
                        if (phType.DpiX > phType.DpiY) {
                            resY = (int)Math.Round(dpiY * phType.DpiY / phType.DpiX);
                        } else {
                            dpiX = (int)Math.Round(dpiY * phType.DpiX / phType.DpiY);
                        }
                    }

                    String targetFolder = FileIOUtility.GetPathNameFromFullPath(targetFile);
                    // The folder of the target file is created first, so the save below has
                    // somewhere to write.
                    FileIOUtility.CreateFolder(targetFolder);
                    filename = targetFile;

                    // SaveAsImage takes a 0-based page, which is why 1 is subtracted from the
                    // 1-based index.
                    using (Image image = pdf.SaveAsImage(pageIndex - 1, Spire.Pdf.Graphics.PdfImageType.Bitmap, dpiX, resY))
                    {
                        // With correction on an asymmetric printhead, the rendered image is also
                        // squeezed horizontally by the smaller-to-larger DPI ratio, and its height
                        // is kept. For example, a width of 1000 with 300/150 becomes 500. The
                        // result is saved beside the target with "_c" before the extension, so
                        // "label.jpg" becomes "label_c.jpg", and that path is returned.
                        if (phType.DpiX != phType.DpiY && dpiCorrection)
                        {
                            // Scale image
                            Size size = image.Size;
                            if (phType.DpiX > phType.DpiY)
                                size.Width = (int)Math.Round(image.Width * phType.DpiY / phType.DpiX);
                            else
                                size.Width = (int)Math.Round(image.Width * phType.DpiX / phType.DpiY);

                            using (Bitmap pic = new Bitmap(image, size))
                            {
                                filename = FileIOUtility.GetPathNameFromFullPath(filename) + FileIOUtility.GetFileNameWithoutExtensionFromFullPath(filename) + "_c" + FileIOUtility.GetFileExtensionName(filename);
                                pic.Save(filename, System.Drawing.Imaging.ImageFormat.Jpeg);
                            }
                        }
                        else
                            image.Save(filename, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in loading, the dialog or saving ends here. The error names the PDF
                // file, falls back to a generic text when the exception has no message, and
                // empties the result.
                String msg = ex.Message;
                if (String.IsNullOrEmpty(msg))
                    msg = "Failed to convert PDF to image.";
                msg = msg + "\n\n" + FileIOUtility.GetFileNameFromFullPath(fileName);
                GeneralUtility.ShowError(null, msg);
                filename = String.Empty;
            }
            finally
            {
                if (parent != null)
                    parent.Cursor = Cursors.Default;

                // Forces a full garbage collection after every attempt, whether it succeeded,
                // failed or was cancelled.
                GC.Collect();
            }

            return filename;
        }

        #region Message editing functions

        /// <summary>
        /// Each of these wrappers passes _UNDEFINED_LOCATION, so the located overload places the
        /// element at the printhead data's next element location.
        /// </summary>
        public void CreateTextElement()
        {
            CreateTextElement(_UNDEFINED_LOCATION);
        }

        public void CreateParaTextElement()
        {
            CreateParaTextElement(_UNDEFINED_LOCATION);
        }
        public void CreateShiftElement()
        {
            CreateShiftElement(_UNDEFINED_LOCATION);
        }

        public void CreateDateElement()
        {
            CreateDateElement(_UNDEFINED_LOCATION);
        }

        public void CreateTimeElement()
        {
            CreateTimeElement(_UNDEFINED_LOCATION);
        }

        public void CreateCounterElement()
        {
            CreateCounterElement(_UNDEFINED_LOCATION);
        }

        public void CreateGraphicElement()
        {
            CreateGraphicElement(_UNDEFINED_LOCATION);
        }
        public void CreateBarcodeElement()
        {
            CreateBarcodeElement(_UNDEFINED_LOCATION);
        }
        public void CreateCalcFieldElement()
        {
            CreateCalcFieldElement(_UNDEFINED_LOCATION);
        }

        public void CreateVoicePickCodeElement()
        {
            CreateVoicePickCodeElement(_UNDEFINED_LOCATION);
        }

        public void CreateOrionGraphicElement(GraphicElementDataFormatEnum type)
        {
            CreateOrionGraphicElement(_UNDEFINED_LOCATION, type);
        }
        public void CreateGraphicElement(String fileName)
        {
            CreateGraphicElement(_UNDEFINED_LOCATION, fileName);
        }

        /// <summary>
        /// Returns null only when there is no current printhead data. Otherwise the element is
        /// returned whether or not the add succeeded. The located overloads below follow the same
        /// order: font, type-specific properties, location, close the batch, then add.
        /// </summary>
        public TextElementModel CreateTextElement(Point location)
        {
            TextElementModel element = null;
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                element = new TextElementModel(ph);
                element.BeginBatchSetProperties();

                SetDefaultFont(element);

                // New text elements start with their type's DefaultData as content.
                element.Data = element.DefaultData;
                element.Alignment = ElementAlignmentEnum.TopLeft;

                if (location == _UNDEFINED_LOCATION)
                {
                    location = ph.GetNextElementLocation();
                }
                element.Location = location;

                element.EndBatchSetProperties();

                AddElementToCurrentPrinthead(element);
            }
            return element;
        }

        /// <summary>
        /// Produces a ParaTextElementModel, typed as a TextElementModel, with top-center alignment.
        /// </summary>
        public TextElementModel CreateParaTextElement(Point location)
        {
            TextElementModel element = null;
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                element = new ParaTextElementModel(ph);
                element.BeginBatchSetProperties();

                SetDefaultFont(element);

                element.Data = element.DefaultData;
                element.Alignment = ElementAlignmentEnum.TopCenter;

                if (location == _UNDEFINED_LOCATION)
                {
                    location = ph.GetNextElementLocation();
                }

                // set width to the part of the jet size right of the location
                var jetSize = ph.GetSubstrateJetSize();
                // The width is the jet width to the right of the location, held within 200..600.
                // For example, a jet width of 1000 at X 100 gives 900, clamped to 600. At X 900 it
                // gives 100, raised to 200. The height is 0, and setting Bound also sets the
                // location, so Location is not assigned separately.
                var w = jetSize.Width - location.X;
                if (w > 600) w = 600;
                if (w < 200) w = 200;
                element.Bound = new Rectangle(location, new Size(w, 0));

                element.EndBatchSetProperties();

                AddElementToCurrentPrinthead(element);
            }
            return element;
        }

        public CounterElementModel CreateCounterElement(Point location)
        {
            CounterElementModel element = null;
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                element = new CounterElementModel(ph);

                // The start value comes from the "User.DefaultCounter" option and defaults to 1.
                // It is assigned to both Start and Current, so the counter begins at that value.
                UInt32 start = (UInt32)Host.Settings.GetIntOption("User.DefaultCounter", "Start Value", 1);

                element.BeginBatchSetProperties();

                SetDefaultFont(element);

                element.Format = CounterElementDataFormatEnum.Numeric;
                element.Alignment = ElementAlignmentEnum.TopLeft;
                element.Start = start;
                element.Current = start;

                if (location == _UNDEFINED_LOCATION)
                {
                    location = ph.GetNextElementLocation();
                }
                element.Location = location;

                element.EndBatchSetProperties();

                AddElementToCurrentPrinthead(element);
            }
            return element;
        }

        /// <summary>
        /// Date and time elements are the same element type. They differ only in the host's default
        /// format string.
        /// </summary>
        public DatetimeElementModel CreateDateElement(Point location)
        {
            String defaultDateFormat = Host.GetDefaultDateFormat();
            return CreateDatetimeElement(location, defaultDateFormat);
        }

        public DatetimeElementModel CreateTimeElement(Point location)
        {
            String defaultTimeFormat = Host.GetDefaultTimeFormat();
            return CreateDatetimeElement(location, defaultTimeFormat);
        }

        /// <summary>
        /// Picks a font for the element from the printhead's kind and the user's settings, and
        /// throws when no font can be found. DOD printheads search the bitmap font list for the DOD
        /// font type, filtered by the printer type's native-only and fixed-width-only flags and by
        /// the jet count. Other printheads use the PZ font settings. widthX stays 1 on the DOD
        /// path.
        /// </summary>
        private void SetDefaultFont(TextElementModel element)
        {
            var ph = element.PrintheadData;

            FontData fontData = null;
            IFont font = null;
            float widthX = 1;
            if (ph != null)
            {
                String fileName;
                var type = ph.Printhead.GetPrintheadType();
                var phr = ph.Printhead.Printer.PrinterType;

                if (type.IsDODPrinthead())
                {
                    var fonts = Host.FontManagerInstance.GetBitmapFontListForPrinterType(FontPrinterTypeEnum.DODFont, phr.NativeDynamicFontOnly, phr.FixedWidthDynamicFontOnly, ph.Printhead.Jets);
                    // Inside the DOD branch, a CIJ printhead prefers the CIJ font file setting,
                    // and any other prefers the DOD setting. The file name match ignores case.
                    if (type.IsCIJPrinthead())
                    {
                        fileName = Host.Settings.CIJFontFile;
                    }
                    else
                    {
                        fileName = Host.Settings.DODFontFile;
                    }
                    foreach (var fnt in fonts)
                    {
                        if (fileName.Equals(fnt.FontFileName, StringComparison.OrdinalIgnoreCase))
                        {
                            font = fnt;
                            break;
                        }
                    }

                    // Without a match the first listed font is used. An empty list leaves the font
                    // null.
                    if (font == null)
                    {
                        if (fonts.Count > 0)
                            font = fonts[0];
                    }

                    fontData = new FontData();
                    fontData.Font = font;
                }
                else
                {
                    fileName = Host.Settings.PZFontFile;
                    int height = Host.Settings.PZFontHeight;
                    String strWidth = Host.Settings.PZFontWidthX;
                    // The width factor falls back to 1 when the setting does not parse, is capped
                    // at 9 when 10 or more, and becomes 0 when 0.5 or less. For example, "2.5"
                    // stays 2.5 and is truncated to 2 when assigned, "12" becomes 9 and "0.4"
                    // becomes 0.
                    if (!Single.TryParse(strWidth, out widthX)) widthX = 1;
                    if (widthX >= 10) widthX = 9;
                    if (widthX <= 0.5) widthX = 0;

                    if (!String.IsNullOrEmpty(fileName))
                    {
                        // A "* " prefix marks a font looked up by name among Native, Custom and
                        // UserDefined fonts, in that order. If none is found, the name becomes
                        // "Arial" and a TrueType lookup follows.
                        if (fileName.StartsWith("* "))
                        {
                            fileName = fileName.Substring(2);

                            font = Host.FontManagerInstance.GetFont(fileName, height, FontTypeEnum.Native);

                            if (font == null)
                                font = Host.FontManagerInstance.GetFont(fileName, height, FontTypeEnum.Custom);

                            if (font == null)
                                font = Host.FontManagerInstance.GetFont(fileName, height, FontTypeEnum.UserDefined);

                            if (font != null)
                            {
                                fontData = new FontData();
                                fontData.Font = font;
                            }
                            else
                            {
                                fileName = "Arial";
                            }
                        }

                        // A name without the prefix is treated as a TrueType face name.
                        if (font == null)
                        {
                            font = Host.FontManagerInstance.GetTrueTypeFont(fileName);
                        }
                    }
                    if (fontData == null)
                    {
                        // When nothing is found, Arial is tried, then Courier.
                        if (font == null)
                        {
                            font = Host.FontManagerInstance.GetTrueTypeFont("Arial");
                            if (font == null)
                            {
                                font = Host.FontManagerInstance.GetTrueTypeFont("Courier");
                            }
                        }
                        // A configured height below 8 is replaced by half the jet count. For
                        // example, 32 jets give 16.
                        if (height < 8 )
                            height = ph.Printhead.Jets / 2;
                        fontData = Host.FontManagerInstance.CreateFontData(font, height);
                    }
                }
            }

            System.Diagnostics.Debug.Assert(fontData.Font != null);

            if (fontData.Font != null)
            {
                element.SetFontData(fontData);
                element.WidthX = (int)widthX;
            }
            else
            {
                throw new Exception("No font available for this printer!");
            }
        }

        /// <summary>
        /// The default format is only used when a caller passes no format. CreateDateElement and
        /// CreateTimeElement always pass the host's defaults. Two property batches are used: the
        /// first sets the format, alignment, midnight handling and location, and the second applies
        /// the user's saved names and digit options.
        /// </summary>
        public DatetimeElementModel CreateDatetimeElement(Point location, String defaultFormat = "E/I/C Q:R:S U")
        {

            DatetimeElementModel element = null;
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                element = new DatetimeElementModel(ph);
                element.BeginBatchSetProperties();

                SetDefaultFont(element);

                element.Format = defaultFormat;
                element.Alignment = ElementAlignmentEnum.TopLeft;
                // Midnight24 follows the MidnightAs2400 setting.
                element.Midnight24 = Host.Settings.MidnightAs2400;

                if (location == _UNDEFINED_LOCATION)
                {
                    location = ph.GetNextElementLocation();
                }
                element.Location = location;

                element.EndBatchSetProperties();

                // Apply user saved preference
                String[] weekday1Char = null, weekday3Char = null, weekdayNames = null, month1Char = null, month3Char = null, monthNames = null, ampm1Char = null, ampm2Char = null, hour1Char = null, timeDigits = null;
                String custom1CharDayString = null;
                Int32 firstWeekOfYearNumber = 0;
                Int32 firstWeekdayNumber = 1;
                String firstWeekdayName = null;
                Boolean enableDateDigit = false, enableWeekDigit = false, enableTimeDigit = false;
                // Reads every saved date/time customisation in one call. The locals initialised
                // above only keep their values if the call leaves an argument unassigned.
                Host.Settings.GetUserSavedDatetimeCustomData(out ampm1Char, out ampm2Char, out firstWeekOfYearNumber, out firstWeekdayNumber, out firstWeekdayName, out weekday1Char, out weekday3Char, out weekdayNames, out month1Char, out month3Char, out monthNames, out custom1CharDayString, out hour1Char, out timeDigits, out enableDateDigit, out enableWeekDigit, out enableTimeDigit);
                element.BeginBatchSetProperties();
                element.Set1CharAMPM(ampm1Char);
                element.Set2CharAMPM(ampm2Char);
                element.Set1CharHours(hour1Char);
                element.SetMonths(monthNames);
                element.Set1CharMonths(month1Char);
                element.Set3CharMonths(month3Char);
                element.SetWeekdays(weekdayNames);
                element.Set1CharWeekdays(weekday1Char);
                element.Set3CharWeekdays(weekday3Char);
                element.Custom1CharDayString = custom1CharDayString;
                element.FirstWeekofYearNumber = firstWeekOfYearNumber;
                element.FirstWeekdayName = firstWeekdayName;
                element.FirstWeekdayNumber = firstWeekdayNumber;
                element.SetTimeDigitReplacement(timeDigits, enableDateDigit, enableWeekDigit, enableTimeDigit);

                element.EndBatchSetProperties();

                AddElementToCurrentPrinthead(element);
            }
            return element;
        }

        /// <summary>
        /// Shift elements get only a font, top-left alignment and a location here. Their other
        /// properties keep the values the constructor gives them.
        /// </summary>
        public ShiftElementModel CreateShiftElement(Point location)
        {
            ShiftElementModel element = null;
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                element = new ShiftElementModel(ph);

                element.BeginBatchSetProperties();

                SetDefaultFont(element);

                element.Alignment = ElementAlignmentEnum.TopLeft;

                if (location == _UNDEFINED_LOCATION)
                {
                    location = ph.GetNextElementLocation();
                }
                element.Location = location;

                element.EndBatchSetProperties();

                AddElementToCurrentPrinthead(element);
            }
            return element;
        }

        public BarcodeElementModel CreateBarcodeElement(Point location)
        {
            BarcodeElementModel element = null;
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                // Barcodes need the human-readable TrueType font. If it is missing, an error is
                // shown and null is returned before any element is built.
                var hrFont = Host.FontManagerInstance.GetTrueTypeFont(BarcodeElementModel.BarcodeHRTextFontFaceName);
                if (hrFont == null)
                {
                    GeneralUtility.ShowError(this, ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_HRFONT_NOTFOUND", BarcodeElementModel.BarcodeHRTextFontFaceName));
                    return null;
                }

                element = new BarcodeElementModel(ph);

                BarcodeSymbologyEnum symbology;
                // Symbology and text position are parsed from settings ignoring case. An empty or
                // unknown value falls back to Code128 and BelowLeft.
                if (!Enum.TryParse<BarcodeSymbologyEnum>(Host.Settings.GetOption("User.DefaultBarcode", "Symbology", ""), true, out symbology))
                    symbology = BarcodeSymbologyEnum.Code128;
                BarcodeTextPositionEnum textPosition;
                if (!Enum.TryParse<BarcodeTextPositionEnum>(Host.Settings.GetOption("User.DefaultBarcode", "Text Position", ""), true, out textPosition))
                    textPosition = BarcodeTextPositionEnum.BelowLeft;
                Int32 height = Host.Settings.GetIntOption("User.DefaultBarcode", "Height", 64);
                Int32 textHeight = Host.Settings.GetIntOption("User.DefaultBarcode", "Text Height", 24);
                Int32 narrow = Host.Settings.GetIntOption("User.DefaultBarcode", "Narrow Bar", 2);
                Int32 spread = Host.Settings.GetIntOption("User.DefaultBarcode", "Spread Factor", 0);
                Double ratio = Host.Settings.GetDoubleOption("User.DefaultBarcode", "Ratio", 2.5);
                // A stored ratio of 0 is replaced by the symbology default: 3 for Code128, 2.5 for
                // the others.
                if (ratio == 0)
                {
                    if (symbology == BarcodeSymbologyEnum.Code128)
                        ratio = 3;
                    else
                        ratio = 2.5;
                }

                // The bar height is capped at the jet count, and text taller than the bar is
                // halved relative to the bar. For example, 16 jets turn height 64 into 16 and text
                // height 24 into 8. With 32 jets, height becomes 32 and a text height of 24 is
                // kept.
                if (height > ph.Jets) height = ph.Jets;

                if (textHeight > height) textHeight = height / 2;

                // Checks whether the printer configuration supports this symbology on this
                // printhead. The negated result tells ValidateBarcodeHRHeight whether the text
                // will be rendered in software.
                Boolean hardwareRenderingSupported = ph.Printhead.Printer.Configuration.IsBarcodeSupported(symbology, ph.Printhead);

                textHeight = Host.FontManagerInstance.ValidateBarcodeHRHeight(textHeight, !hardwareRenderingSupported);

				element.BeginBatchSetProperties();
				
				FontData fontData = Host.FontManagerInstance.CreateFontData(hrFont, textHeight);
				element.SetFontData(fontData);
				element.WidthX = 1;

                // Default data, bearer bars and check digit come from the chosen symbology's
                // BarcodeSetting, so they match the symbology set just below.
                BarcodeSetting setting = BarcodeElementModel.GetBarcodeSetting(symbology);
                element.Data = setting.DefaultData;

				element.BarcodeSymbology = symbology;
				element.BarcodeHeight = height;
				element.BarcodeTextPosition = textPosition;
                element.BarcodeNarrowBar = narrow;
                element.BarcodeRatio = ratio;
                element.BarcodeSpreadFactor = spread;
                element.BarcodeBearerBars = setting.DefaultBearerBars;
                element.BarcodeCheckDigit = setting.DefaultCheckDigit;

				if (location == _UNDEFINED_LOCATION)
				{
					location = ph.GetNextElementLocation();
				}
				element.Location = location;

				element.EndBatchSetProperties();

				AddElementToCurrentPrinthead(element);
            }
            return element;
        }

        /// <summary>
        /// Voice pick code elements are built like shift elements: a font, top-left alignment and a
        /// location only.
        /// </summary>
        public VoicePickCodeElementModel CreateVoicePickCodeElement(Point location)
        {
            VoicePickCodeElementModel element = null;
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                element = new VoicePickCodeElementModel(ph);

                element.BeginBatchSetProperties();

                SetDefaultFont(element);

                element.Alignment = ElementAlignmentEnum.TopLeft;

                if (location == _UNDEFINED_LOCATION)
                {
                    location = ph.GetNextElementLocation();
                }
                element.Location = location;

                element.EndBatchSetProperties();

                AddElementToCurrentPrinthead(element);
            }
            return element;
        }

        /// <summary>
        /// Calculated field elements follow the same minimal setup of a font, alignment and
        /// location.
        /// </summary>
        public CalcFieldElementModel CreateCalcFieldElement(Point location)
        {
            CalcFieldElementModel element = null;
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                element = new CalcFieldElementModel(ph);

                element.BeginBatchSetProperties();

                SetDefaultFont(element);

                element.Alignment = ElementAlignmentEnum.TopLeft;

                if (location == _UNDEFINED_LOCATION)
                {
                    location = ph.GetNextElementLocation();
                }
                element.Location = location;

                element.EndBatchSetProperties();

                AddElementToCurrentPrinthead(element);
            }
            return element;
        }

        /// <summary>
        /// Nothing is created when browsing returns an empty name, which happens on cancel, an
        /// invalid image or a failed PDF import. The location, including the undefined one, is
        /// passed on unchanged.
        /// </summary>
        public void CreateGraphicElement(Point location)
        {
            var ph = GetCurrentPrintheadData();
            if (ph != null)
            {
                String filename = BrowseGraphicFile(this, String.Empty, ph.Printhead);
                if (!String.IsNullOrEmpty(filename))
                {
                    CreateGraphicElement(location, filename);
                }
            }
        }

        /// <summary>
        /// Builds generated shape data with a line width of 2 and sends it through the same
        /// fileName parameter that image paths use. The horizontal/vertical line generator takes no
        /// width. Any other type throws NotImplementedException.
        /// </summary>
        public GraphicElementModel CreateOrionGraphicElement(Point location, GraphicElementDataFormatEnum type)
        {
            String originalData = String.Empty;
            Int32 lineWidth = 2;
            if (type == GraphicElementDataFormatEnum.OrionLine)
            {
                originalData = GraphicElementModel.GenerateOrionGraphicType_Line(lineWidth);
            }
            else if (type == GraphicElementDataFormatEnum.OrionHorzVertLine)
            {
                originalData = GraphicElementModel.GenerateOrionGraphicType_HorzVertLine();
            }
            else if (type == GraphicElementDataFormatEnum.OrionRectangle)
            {
                originalData = GraphicElementModel.GenerateOrionGraphicType_Rectangle(lineWidth);
            }
            else if (type == GraphicElementDataFormatEnum.OrionEllipse)
            {
                originalData = GraphicElementModel.GenerateOrionGraphicType_Ellipse(lineWidth);
            }
            else
                throw new NotImplementedException("CreateOrionGraphicElement not supported type - " + type.ToString());

            return CreateGraphicElement(location, originalData);
        }

        /// <summary>
        /// Forwards with the current printhead data, as the located overloads above do.
        /// </summary>
        public GraphicElementModel CreateGraphicElement(Point location, String fileName)
        {
            return CreateGraphicElement(GetCurrentPrintheadData(), location, fileName);
        }

        #endregion
    }
}

/*
 * Creates, edits, prints and exports the message elements shown in the selected view, working
 * through SelectedView, GetActiveElement and the printhead data that owns each element. Edits to
 * an element's properties are wrapped in BeginBatchSetProperties and EndBatchSetProperties, and a
 * rotation change is also wrapped in an undo batch record. Printing builds a temporary diagram
 * document with one page per substrate and disposes of it once the print or preview call returns.
 * Saving to bitmap splits the selection by printhead resolution and writes one file per
 * resolution. The private sorting helpers reorder element lists, either by AutoData index or so
 * that embedded elements come before the elements that embed them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class MessageEditorForm : Form, IPluginPanelChild, IDocumentView, IZoomView
    {
        /// <summary>
        /// Returns null when printheadData is null or when any step throws. Exceptions with an
        /// empty message are dropped without an error box, so callers can use them as a silent
        /// cancel. forcePrintheadSpan makes the graphic span the printhead without loading the file
        /// first.
        /// </summary>
        public GraphicElementModel CreateGraphicElement(MessageModel.PrintheadData printheadData, Point location,
                                                        string fileName, bool forcePrintheadSpan = false)
        {
            GraphicElementModel graphicElement = null;
            if (printheadData != null)
            {
                graphicElement = new GraphicElementModel(printheadData);
                try
                {
                    bool printHeadSpan = forcePrintheadSpan;
                    // Orion graphic data skips both the size probe and the aspect-ratio lock. Only
                    // foreign image files go through that branch.
                    bool isOrionGraphicData = GraphicElementModel.IsOrionGraphicData(fileName);
                    if (!isOrionGraphicData)
                    {
                        // The file is opened only to read its pixel height, and only when the
                        // setting asks to keep the original size. For example, an image 48 pixels
                        // tall on a printhead with 32 jets turns the span on.
                        if (!printHeadSpan && Host.Settings.KeepOriginalGraphicSize)
                        {
                            using (Image graphic = MonoBitmapDotMatrixHelper.LoadGraphicFile(fileName))
                            {
                                // Metafiles are left out of the height check, so a vector image
                                // never switches the span on by this route.
                                if (graphic != null && !(graphic is Metafile))
                                {
                                    if (graphic.Height > printheadData.Jets)
                                    {
                                        printHeadSpan = true;
                                    }
                                }
                            }
                        }

                        graphicElement.KeepAspectRatio = true;
                    }

                    // All of the properties below are set inside one batch, so the element applies
                    // them together before it is added to the printhead.
                    graphicElement.BeginBatchSetProperties();
                    graphicElement.PrintheadSpan = printHeadSpan;
                    graphicElement.SourceGraphicFileNameHint = fileName;
                    // _UNDEFINED_LOCATION is the sentinel for "place it automatically". The
                    // printhead data then supplies the next free position.
                    if (location == _UNDEFINED_LOCATION)
                    {
                        location = printheadData.GetNextElementLocation();
                    }

                    graphicElement.Location = location;
                    graphicElement.EndBatchSetProperties();
                    // The last argument passes on whether the file was Orion graphic data.
                    AddElementToCurrentPrinthead(graphicElement, true, isOrionGraphicData);
                }
                catch (Exception e)
                {
                    graphicElement = null;
                    if (!string.IsNullOrEmpty(e.Message))
                    {
                        GeneralUtility.ShowError(this, e.Message);
                    }
                }
            }

            return graphicElement;
        }

        /// <summary>
        /// Only acts on a graphic element stored as a zipped original bitmap. Other formats, and a
        /// cancelled browse dialog, leave the element untouched.
        /// </summary>
        public void ChangeGraphicFile()
        {
            GraphicElementModel graphic = GetActiveElement() as GraphicElementModel;
            if (graphic != null)
            {
                GraphicElementDataFormatEnum format = graphic.Format;
                if (format == GraphicElementDataFormatEnum.OriginalBitmapZipped)
                {
                    string fileName = MessageEditorForm.BrowseGraphicFile(this, graphic.SourceGraphicFileNameHint,
                                                             graphic.PrintheadData.Printhead);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // Clearing the hint first means the next assignment is a change from
                        // empty, even when the user picks the same path again.
                        graphic.SourceGraphicFileNameHint = string.Empty;
                        graphic.SourceGraphicFileNameHint = fileName;
                    }
                }
            }
        }
        /// <summary>
        /// Checks that the rotated footprint still fits the substrate jet bound, and asks the user
        /// before allowing one that does not. For example, a 100x20 element at 0 degrees turned to
        /// 90 becomes 20x100; with a bound 64 high, the prompt appears. Answering no restores the
        /// current rotation, so nothing is recorded.
        /// </summary>
        public void ChangeElementRotation(ElementModel element, int rotation)
        {
            int currentRotation = element.Rotation;
            Size currentBound = element.Bound.Size;
            Size lockedBound = element.PrintheadData.GetSubstrateJetBound().Size;
            // Width and height swap only when the rotation moves between the 0/180 pair and the
            // 90/270 pair. Any other current value leaves the size unswapped for the check.
            if (currentRotation == 0 || currentRotation == 180)
            {
                if (rotation == 90 || rotation == 270)
                {
                    currentBound = new Size(currentBound.Height, currentBound.Width);
                }
            }
            else if (currentRotation == 90 || currentRotation == 270)
            {
                if (rotation == 0 || rotation == 180)
                {
                    currentBound = new Size(currentBound.Height, currentBound.Width);
                }
            }

            if (currentBound.Width > lockedBound.Width || currentBound.Height > lockedBound.Height)
            {
                if (
                    !GeneralUtility.YesToPrompt(this,
                                                ThisUtils.GetResourceString("MESSAGEEDITOR_WARNING_ELEMENTTOOLARGE")))
                {
                    rotation = currentRotation;
                }
            }

            // The undo record and the property batch are skipped when the rotation is unchanged,
            // including after the user declines the size prompt.
            if (rotation != currentRotation)
            {
                // The undo batch is opened before the property batch and closed after it, so the
                // whole rotation change becomes one undo step.
                UndoManager.BeginBatchRecord(ActionTypeEnum.PropertyChange, element);

                element.BeginBatchSetProperties();
                element.Rotation = rotation;
                element.EndBatchSetProperties();

                UndoManager.EndBatchRecord();
            }
        }
        /// <summary>
        /// Copies every custom date and time setting of the active date/time element into the
        /// dialog. On OK it writes them all back in one batch. Returns true whenever OK is pressed,
        /// even if no value was altered, and false when there is no such element or the dialog is
        /// cancelled.
        /// </summary>
        public bool EditCustomDateStrings()
        {
            bool changed = false;

            DatetimeElementModel element = GetActiveElement() as DatetimeElementModel;
            if (element != null)
            {
                String[] ampm1Char = element.Get1CharAMPM();
                String[] ampm2Char = element.Get2CharAMPM();

                String[] weekday1Char = element.Get1CharWeekdays();
                String[] weekday3Char = element.Get3CharWeekdays();
                String[] weekdayNames = element.GetWeekdays();

                String[] month1Char = element.Get1CharMonths();
                String[] month3Char = element.Get3CharMonths();
                String[] monthNames = element.GetMonths();

                String custom1CharDayString = element.Custom1CharDayString;

                String[] hour1Char = element.Get1CharHours();

                String[] timeDigits = null;

                int firstWeekOfYearNumber = element.FirstWeekofYearNumber;
                int firstWeekdayNumber = element.FirstWeekdayNumber;
                String firstWeekdayName = element.FirstWeekdayName;
                bool enableDateDigit=false, enableWeekDigit=false, enableTimeDigit = false;
                // The three enable flags are filled as out values together with the replacement
                // digits. The earlier initial values are overwritten here.
                timeDigits = element.GetTimeDigitReplacement(out enableDateDigit, out enableWeekDigit, out enableTimeDigit);
                using (CustomDateEditor ced = new CustomDateEditor())
                {
                    ced.SetData(ampm1Char, ampm2Char, firstWeekOfYearNumber, firstWeekdayNumber, firstWeekdayName, weekday1Char, weekday3Char, weekdayNames, month1Char, month3Char, monthNames, custom1CharDayString, hour1Char, timeDigits,
                                 enableDateDigit, enableWeekDigit, enableTimeDigit);
                    ced.ShowDialog(this);
                    if (ced.DialogResult == DialogResult.OK)
                    {
                        ced.GetData(out ampm1Char, out ampm2Char, out firstWeekOfYearNumber, out firstWeekdayNumber, out firstWeekdayName, out weekday1Char, out weekday3Char,
                                    out weekdayNames,
                                    out month1Char, out month3Char, out monthNames, out custom1CharDayString, out hour1Char, out timeDigits, out enableDateDigit, out enableWeekDigit,
                                    out enableTimeDigit);
                        // Every value returned by the dialog is written back inside a single
                        // batch, so the element sees one combined update.
                        element.BeginBatchSetProperties();
                        element.Set1CharAMPM(ampm1Char);
                        element.Set2CharAMPM(ampm2Char);
                        element.Set1CharHours(hour1Char);
                        element.FirstWeekofYearNumber = firstWeekOfYearNumber;
                        element.FirstWeekdayNumber = firstWeekdayNumber;
                        element.FirstWeekdayName = firstWeekdayName;
                        element.Set1CharWeekdays(weekday1Char);
                        element.Set3CharWeekdays(weekday3Char);
                        element.SetWeekdays(weekdayNames);
                        element.Set1CharMonths(month1Char);
                        element.Set3CharMonths(month3Char);
                        element.SetMonths(monthNames);
                        element.Custom1CharDayString = custom1CharDayString;
                        element.SetTimeDigitReplacement(timeDigits, enableDateDigit, enableWeekDigit, enableTimeDigit);
                        element.EndBatchSetProperties();
                        changed = true;
                    }
                    ced.Close();
                }
            }

            return changed;
        }


        public void MessagePrint()
        {
            MessagePrintOrPrintPreview(true);
        }
        public void MessagePrintPreview()
        {
            MessagePrintOrPrintPreview(false);
        }
        /// <summary>
        /// Builds one diagram page per substrate, holding a single shape node with the substrate
        /// bitmap. It then hands the document to a tabbed view for printing or previewing. The
        /// document, its pages and the view are disposed at the end whether printing worked or
        /// failed.
        /// </summary>
        private void MessagePrintOrPrintPreview(bool print)
        {
            DiagramDocument document = new DiagramDocument();

            DiagramPage page;
            ShapeNode node = null;
            RectangleF bounds = RectangleF.Empty;
            Bitmap bitmap;

            foreach (SubstrateModel substrate in _message.Substrates)
            {
                page = new DiagramPage();
                // Pixel units let the node take the bitmap's own size through ResizeToFitImage.
                page.MeasureUnit = MeasureUnit.Pixel;
                page.Title = substrate.Name;

                node = new ShapeNode(page);
                bitmap = null;
                try
                {
                    bitmap = _message.GenerateSubstrateBitmap(substrate, null);
                    node.Image = bitmap;
                    node.ResizeToFitImage();
                }
                catch (Exception err)
                {
                    GeneralUtility.ShowError(this, err.Message);
                    page.Title = page.Title + " - " + err.Message;
                }
                node.Transparent = true;
                // Each node is pinned to the page origin, so every substrate starts at the
                // top-left of its page.
                node.Move(0, 0);

                page.Nodes.Add(node);
                document.Pages.Add(page);
            }

            TabbedDiagramView previewControl = new TabbedDiagramView();

            previewControl.Document = document;

            // MindFusion need a ContainerControl as parent to show its PreviewDialog, it will throw exception if it's not.
            this.Controls.Add(previewControl);

            // Any print or preview failure is reported here and then falls through to the cleanup
            // below, so the form never keeps the temporary view. An empty message is not shown.
            try
            {
                previewControl.PreviewOptions.DisplayPrintDialog = true;
                previewControl.PreviewOptions.TitleBarIcon = Host.MainWindow.Icon;
                // These settings are applied before Print or PrintPreviewEx is called.
                previewControl.PrintOptions.HeaderFormat = "%D - %T";
                previewControl.PrintOptions.DocumentName = _message.MessageName;
                previewControl.PrintOptions.ScaleToPage();
                previewControl.PreviewOptions.PrintToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_PRINT");
                previewControl.PreviewOptions.ZoomToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_ZOOM");
                previewControl.PreviewOptions.ZoomAutoCmdText = ThisUtils.GetResourceString("MESSAGEPREVIEW_ZOOMAUTO");
                previewControl.PreviewOptions.OnePageToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_ONEPAGE");
                previewControl.PreviewOptions.TwoPagesToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_TWOPAGE");
                previewControl.PreviewOptions.ThreePagesToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_THREEPAGE");
                previewControl.PreviewOptions.FourPagesToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_FOURPAGE");
                previewControl.PreviewOptions.SixPagesToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_SIXPAGE");
                previewControl.PreviewOptions.FirstPageToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_FIRSTPAGE");
                previewControl.PreviewOptions.PreviousPageToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_PREVIOUSPAGE");
                previewControl.PreviewOptions.NextPageToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_NEXTPAGE");
                previewControl.PreviewOptions.LastPageToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_LASTPAGE");
                previewControl.PreviewOptions.FitToPageToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_FITTOPAGE");
                previewControl.PreviewOptions.ScaleFitToPageCmdText = ThisUtils.GetResourceString("MESSAGEPREVIEW_SCALEFITTOPAGE");
                previewControl.PreviewOptions.OriginalScaleCmdText = ThisUtils.GetResourceString("MESSAGEPREVIEW_SCALEORIGINAL");
                previewControl.PreviewOptions.DoubleScaleCmdText = ThisUtils.GetResourceString("MESSAGEPREVIEW_SCALEDOUBLE");
                previewControl.PreviewOptions.HalveScaleCmdText = ThisUtils.GetResourceString("MESSAGEPREVIEW_SCALEHALVE");
                previewControl.PreviewOptions.IncreaseScaleCmdText = ThisUtils.GetResourceString("MESSAGEPREVIEW_SCALEINCREASE");
                previewControl.PreviewOptions.DecreaseScaleCmdText = ThisUtils.GetResourceString("MESSAGEPREVIEW_SCALEDECREASE");
                previewControl.PreviewOptions.LandscapeToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_LANDCAPE");
                previewControl.PreviewOptions.PortraitToolTip = ThisUtils.GetResourceString("MESSAGEPREVIEW_PORTRAIT");

                if (print)
                    previewControl.Print();
                else
                    previewControl.PrintPreviewEx();
            }
            catch (Exception err)
            {
                if (!string.IsNullOrEmpty(err.Message))
                {
                    GeneralUtility.ShowError(this, err.Message);
                }
            }

            // Pages are removed from the end so the remaining indexes stay valid while each page
            // is disposed.
            for (int i = document.Pages.Count - 1; i >= 0; i--)
            {
                page = document.Pages[i];
                document.Pages.RemoveAt(i);
                page.Dispose();
            }

            this.Controls.Remove(previewControl);
            previewControl.Dispose();
            previewControl = null;
            document.Dispose();
            document = null;
        }

        /// <summary>
        /// Does nothing unless the selected view has an active element. The selection is saved as
        /// one bitmap per distinct printhead resolution. The first file uses the name the user
        /// chose, and later ones add a resolution suffix. A summary of saved files appears only if
        /// every file was written.
        /// </summary>
        public void SaveSelectedElementsAsBitmap(bool alignYto8x)
        {
            if (SelectedView != null && SelectedView.GetActiveElement() != null)
            {
                string allFilter = ThisUtils.GetResourceString("MESSAGEEDITOR_SAVEASBMP_FILTER");
                string title = ThisUtils.GetResourceString("MESSAGEEDITOR_SAVEASBMP_TITLE");
                string fileName = FileIOUtility.SaveAsFileDialog(this, allFilter, null, null, "bmp", title);
                if (!string.IsNullOrEmpty(fileName))
                {
                    // The chosen folder and name without extension ('/' from Mono's dialog is a separator too).
                    string fileNamePart = System.IO.Path.ChangeExtension(fileName, null);
                    List<ElementModel> elements = this.GetSelectedElements();

                    string resolutionKey;
                    List<string> resolutions = new List<string>();
                    foreach (ElementModel element in elements)
                    {
                        // The key is the DPI rounded to whole numbers, such as "300x150". The list
                        // keeps the distinct keys in the order they first appear.
                        resolutionKey = string.Format("{0}x{1}", Math.Round(element.PrintheadData.DpiX, 0),
                                                   Math.Round(element.PrintheadData.DpiY, 0));
                        if (resolutions.IndexOf(resolutionKey) < 0)
                            resolutions.Add(resolutionKey);
                    }

                    System.Text.StringBuilder filesSaved = new System.Text.StringBuilder();
                    string message = string.Empty;
                    for (int j = 0; j < resolutions.Count; j++)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        List<ElementModel> sameResolutionElements = new List<ElementModel>();
                        // The scan runs backwards so RemoveAt does not shift unvisited items. Each
                        // element is taken out once, and the group is built in reverse selection
                        // order.
                        for (int i = elements.Count - 1; i >= 0; i--)
                        {
                            resolutionKey = string.Format("{0}x{1}", Math.Round(elements[i].PrintheadData.DpiX, 0),
                                                          Math.Round(elements[i].PrintheadData.DpiY, 0));
                            if (resolutions[j] == resolutionKey)
                            {
                                sameResolutionElements.Add(elements[i]);
                                elements.RemoveAt(i);
                            }
                        }

                        // For example, with "logo" chosen and keys ["180x180", "300x300"], this
                        // yields "logo.bmp" and "logo 300x300.bmp".
                        string tempFileName = string.Format("{0}{1}.bmp", fileNamePart, j == 0 ? string.Empty : " " + resolutions[j]);
                        Bitmap alignY8xBitmap = null;
                        try
                        {
                            alignY8xBitmap = this._message.GenerateElementsBitmap(sameResolutionElements, alignYto8x);
                            if (alignY8xBitmap == null)
                            {
                                // A null bitmap is treated as a failure. It falls into the general
                                // catch, which reports the file name.
                                throw new Exception(string.Empty);
                            }

                            // Only the derived names of later groups are checked here; the first
                            // name came straight from the save dialog. Yes overwrites, No opens
                            // the dialog again, and Cancel stops the whole export.
                            if (j > 0 && System.IO.File.Exists(tempFileName))
                            {
                                message = ThisUtils.GetResourceString("MESSAGEEDITOR_CONFIRM_OVERWRITEBMPFILE", tempFileName);
                                switch (GeneralUtility.ShowYesNoCancel(this, message))
                                {
                                    case System.Windows.Forms.DialogResult.Cancel:
                                        tempFileName = string.Empty;
                                        break;
                                    case System.Windows.Forms.DialogResult.No:
                                        tempFileName = FileIOUtility.SaveAsFileDialog(this, allFilter, null, tempFileName, "bmp", title);
                                        break;
                                }
                            }
                            // An empty or null name, from Cancel or from a dismissed second
                            // dialog, ends the export without an error message.
                            if (tempFileName == null || tempFileName == string.Empty)
                                throw new OperationCanceledException(string.Empty);

                            FileIOUtility.SaveBitmapFile(alignY8xBitmap, tempFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                            // Saved names are joined with newlines for the summary message.
                            if (filesSaved.Length > 0) filesSaved.Append("\n"); filesSaved.Append(tempFileName);
                        }
                        catch (System.OperationCanceledException)
                        {
                            // A cancel or an error clears the list, so no summary appears even if
                            // files from earlier groups were already written.
                            filesSaved.Clear();
                            break;
                        }
                        catch
                        {
                            message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_SAVEBITMAPTOFILE", tempFileName);
                            Cursor.Current = Cursors.Default;
                            GeneralUtility.ShowError(this, message);
                            filesSaved.Clear();
                            break;
                        }
                        finally
                        {
                            // The bitmap is disposed and the cursor restored on success, cancel
                            // and failure alike.
                            if (alignY8xBitmap != null)
                            {
                                alignY8xBitmap.Dispose();
                                alignY8xBitmap = null;
                            }
                            Cursor.Current = Cursors.Default;
                        }
                    }

                    if (filesSaved.Length > 0)
                    {
                        message = ThisUtils.GetResourceString("MESSAGEEDITOR_INFO_SAVESELECTEDASBMP", new object[] { filesSaved.ToString() });
                        GeneralUtility.ShowInformation(this, message);
                    }
                }
            }
        }
        /// <summary>
        /// Forwards to the print node panel only when AllowConfigurePrinter is set; otherwise the
        /// call is ignored.
        /// </summary>
        public void ConfigurePrinter(PrinterModel printer)
        {
            if (AllowConfigurePrinter)
            {
                Host.PrintNodePanelInstance.ConfigurePrinter(printer);
            }
        }

        /// <summary>
        /// With no selected view, both selection checks return false.
        /// </summary>
        public bool IsSingleElementSelection()
        {
            return SelectedView != null ? SelectedView.IsSingleElementSelection() : false;
        }
        public bool IsMultipleElementSelection()
        {
            return SelectedView != null ? SelectedView.IsMultipleElementSelection() : false;
        }

        /// <summary>
        /// Looks for the view that holds the element's printhead data, switches to that view if
        /// needed, then activates the element there. Only the first matching view is used. If no
        /// view holds the printhead data, nothing changes.
        /// </summary>
        public void SetActiveElement(ElementModel element)
        {
            for (int i = 0; i < _messageViews.Length; i++)
            {
                for (int j = 0; j < _messageViews[i].GetPrintheadDataCount(); j++)
                {
                    if (_messageViews[i].GetPrintheadDataByIndex(j) == element.PrintheadData)
                    {
                        if (SelectedViewIndex != _messageViews[i].ViewIndex)
                        {
                            SelectedViewIndex = _messageViews[i].ViewIndex;
                        }

                        // The view is set again only when a different element is active, to avoid
                        // repeating the activation.
                        if (_messageViews[i].GetActiveElement() != element)
                        {
                            _messageViews[i].SetActiveElement(element);
                        }

                        return;
                    }
                }
            }
        }

        public ElementModel GetActiveElement()
        {
            return SelectedView != null ? SelectedView.GetActiveElement() : null;
        }

        public MessageModel.PrintheadData GetCurrentPrintheadData()
        {
            return SelectedView != null ? SelectedView.SelectedPrintheadData : null;
        }

        public List<ElementModel> GetSelectedElements()
        {
            // Returns null, not an empty list, when no view is selected.
            return SelectedView != null ? SelectedView.GetSelectedElements(true) : null;
        }

        public void SetVisibleForActiveElement(bool visible)
        {
            ElementModel element = GetActiveElement();

            element.Visible = visible;
        }
        /// <summary>
        /// Maps the four no-flip rotations to degrees; any flip type leaves the rotation as it is.
        /// Unlike ChangeElementRotation, this path runs no size check and makes no undo record.
        /// </summary>
        public void SetRotationForActiveElement(RotateFlipType type)
        {
            ElementModel element = GetActiveElement();
            if (type == RotateFlipType.RotateNoneFlipNone)
                element.Rotation = 0;
            else if (type == RotateFlipType.Rotate90FlipNone)
                element.Rotation = 90;
            else if (type == RotateFlipType.Rotate180FlipNone)
                element.Rotation = 180;
            else if (type == RotateFlipType.Rotate270FlipNone)
                element.Rotation = 270;
        }

        /// <summary>
        /// Returns true only when the clipboard holds the "OrionElementSelection" format as a
        /// string that is not blank. Clipboard errors are shown to the user, and the method then
        /// returns false.
        /// </summary>
        public bool IsClipboardDataAvailable()
        {
            bool dataAvailable = false;
            try
            {
                if (Clipboard.ContainsData("OrionElementSelection"))
                {
                    object data = Clipboard.GetData("OrionElementSelection");
                    if (data != null)
                    {
                        string text = data as string;
                        if (text != null && text.Trim() != string.Empty)
                            dataAvailable = true;
                    }
                }
            }
            catch (Exception e)
            {
                GeneralUtility.ShowError(this, "Clipboard operation error.\n\r\n\r" + e.Message);
            }

            return dataAvailable;
        }

        /// <summary>
        /// A maximum of zero or less skips the check. Otherwise, reaching the limit asks the user
        /// before continuing. For example, 4 of 4 counters prompts, and answering no returns false.
        /// </summary>
        public bool ConfirmOnSetDailyCounter(CounterElementModel counter)
        {
            bool confirmed = true;

            int currentCount;
            int maximumCount;
            counter.PrintheadData.GetDailyCounterElementCountAndLimit(counter, out currentCount, out maximumCount);
            if (maximumCount > 0 && currentCount >= maximumCount)
            {
                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_CONFIRM_ELEMENT_TOOMANY", 
                    new object[] { ThisUtils.GetResourceString("MESSAGEEDITOR_DAILYCOUNTERELEMENT_COUNT", new object[] { currentCount, maximumCount }) });
                if (!GeneralUtility.YesToPrompt(this, message))
                {
                    confirmed = false;
                }
            }

            return confirmed;
        }

        /// <summary>
        /// Inserts each AutoData element before the first AutoData element already placed with a
        /// larger index, and appends all other elements in their original order. Equal indexes keep
        /// their input order. For example, [A(3), T, B(1)] becomes [B, A, T].
        /// </summary>
        private List<ElementModel> SortElementsByAutoDataIndex(List<ElementModel> unSortedElements)
        {
            List<ElementModel> sortedElements = new List<ElementModel>();
            int i;
            foreach (ElementModel element in unSortedElements)
            {
                if (element.ElementType == ElementTypeEnum.AutoData)
                {
                    i = -1;
                    for (i = 0; i < sortedElements.Count; i++)
                    {
                        if (sortedElements[i].ElementType == ElementTypeEnum.AutoData &&
                            sortedElements[i].AutoDataIndex > element.AutoDataIndex)
                        {
                            break;
                        }
                    }

                    if (i < sortedElements.Count)
                        sortedElements.Insert(i, element);
                    else
                        sortedElements.Add(element);
                }
                else
                    sortedElements.Add(element);
            }

            return sortedElements;
        }
        /// <summary>
        /// Depth-first: embedded elements still in sourceList are moved first, then current. Taking
        /// each element out of sourceList keeps it from being added twice.
        /// </summary>
        private void SortElementsEmbeddedAhead_HandleElement(List<ElementModel> sourceList, List<ElementModel> targetList, ElementModel current)
        {
            List<ElementModel> inner = current.PrintheadData.GetEmbeddedElementList(current, null);
            foreach (ElementModel embedded in inner)
            {
                if (sourceList.IndexOf(embedded) >= 0)
                {
                    SortElementsEmbeddedAhead_HandleElement(sourceList, targetList, embedded);
                }
            }
            // embedded elements should be added before parent elements
            if (sourceList.IndexOf(current) >= 0)
            {
                sourceList.Remove(current);
                targetList.Add(current);
            }
        }
        /// <summary>
        /// Works on a copy so removals do not disturb the loop over the input. An element already
        /// moved during an earlier recursion is skipped. Embedded elements outside the input list
        /// are not added. For example, [P, C] with C embedded in P gives [C, P].
        /// </summary>
        private List<ElementModel> SortElementsEmbeddedAhead(List<ElementModel> unSortedElements)
        {
            List<ElementModel> sortedElements = new List<ElementModel>();
            List<ElementModel> tempList = new List<ElementModel>();
            tempList.AddRange(unSortedElements);
            foreach (ElementModel element in unSortedElements)
            {
                this.SortElementsEmbeddedAhead_HandleElement(tempList, sortedElements, element);
            }

            return sortedElements;
        }
    }
}

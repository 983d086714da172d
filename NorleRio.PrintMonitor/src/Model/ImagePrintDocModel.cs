/*
 * Reads a page-image print job from an INI file and prints it on every printer of a print station.
 * LoadPrintDoc fills the document properties and the ordered page list, and must run before
 * ProcessPrintDoc. ProcessPrintDoc turns each page into one bitmap with ConvertPage, then cuts it
 * into saved head images with SplitPage. For each printer it then connects, loads the template
 * message, and sends each page's images followed by its auto-data record. Every head image written
 * is recorded in _imageFiles, so the finally block of ProcessPrintDoc and
 * DeleteOriginalPrintDocFile can remove them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using IniParser;
using IniParser.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Print document made of page images, described by an INI file: [Document] holds its
    /// information (Name, MachineName, Copies, ...), [Pages] the page image files in order
    /// (relative names are taken from the INI file's folder). Each page is converted to one 1bpp
    /// image per print head of the station, sent to the printers' auto-data folders and printed
    /// through their template messages with one auto-data record per page.
    /// </summary>
    class ImagePrintDocModel : PrintDocModel
    {
        /// <summary>
        /// Full paths of the page images, in [Pages] key order; empty until LoadPrintDoc runs, so
        /// PageCount is 0 before that.
        /// </summary>
        private List<string> _printPages = new List<string>();
        /// <summary>
        /// Head image files written by SplitPage for the current job; DeleteImageFiles removes them
        /// with their unrotated copies and empties the list.
        /// </summary>
        private List<string> _imageFiles = new List<string>();

        public ImagePrintDocModel(string docInfoFile, PrintStationModel printStation)
            : base(PrintDocTypeEnum.ImageDoc, docInfoFile, printStation)
        {
        }

        public List<string> PrintPages
        {
            get { return _printPages; }
        }

        public override int PageCount
        {
            get { return _printPages.Count; }
        }

        /// <summary>
        /// A missing Copies defaults to 1 and values below 1 become 1, e.g. Copies=0 gives 1 and
        /// Copies=3 gives 3; the value is passed to SendAutoData with every page.
        /// </summary>
        public override int Copies
        {
            get { return Math.Max(1, _printDocInfo.GetIntProperty("Copies", 1)); }
        }

        public override void LoadPrintDoc()
        {
            FileIniDataParser parser = new FileIniDataParser();
            IniData data = parser.ReadFile(_docInfoFile);

            // Each [Document] key is stored as a document property, replacing a property of the
            // same name; a missing section leaves the properties unchanged.
            SectionData section = data.Sections.GetSectionData("Document");
            if (section != null)
            {
                foreach (KeyData key in section.Keys)
                {
                    _printDocInfo.SetProperty(key.KeyName, key.Value);
                }
            }

            // Clearing first keeps a second load from doubling the pages; relative page names are
            // resolved against the INI file's absolute folder.
            _printPages.Clear();
            section = data.Sections.GetSectionData("Pages");
            if (section != null)
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(_docInfoFile));
                foreach (KeyData key in section.Keys)
                {
                    // Key names are ignored and keys with empty values are skipped; Path.Combine
                    // keeps a rooted value as it is, so only relative names get the folder
                    // prepended.
                    if (!string.IsNullOrEmpty(key.Value))
                    {
                        _printPages.Add(Path.Combine(folder, key.Value.Trim()));
                    }
                }
            }
        }

        public override void DeleteOriginalPrintDocFile()
        {
            foreach (string page in _printPages)
            {
                FileIOUtility.TryDeleteFile(page);
            }
            // Deletes the page images and then the INI file, followed by any head images still on
            // disk.
            FileIOUtility.TryDeleteFile(_docInfoFile);
            DeleteImageFiles();
        }

        /// <summary>
        /// Progress runs from 0 to 30 while pages are converted and from 30 to 100 across the
        /// printers. nextStatus stays Printing unless a path sets it, and the finally block always
        /// reports it, even after the early return.
        /// </summary>
        public override void ProcessPrintDoc(PrintDocManager printDocManager, CancellationTokenSource tokenSource, BackgroundWorker worker)
        {
            string message;
            int progress = 0;
            PrinterModel printer = null;
            PrintStation.InPrintingDoc = true;
            PrintDocStatusEnum nextStatus = PrintDocStatusEnum.Printing;
            // Only printers whose EnsurePrintConnect returned are added, so the finally block
            // disconnects exactly those printers.
            List<PrinterModel> connectedPrinters = new List<PrinterModel>();

            try
            {
                // A document with no pages, whether never loaded or with an empty [Pages] section,
                // is reported as a load error.
                if (_printPages.Count == 0)
                {
                    throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_LOADDOC"));
                }

                // Step 1 (0% - 30%) Convert pages into head images
                List<Dictionary<PrintheadInfo, string>> pages = new List<Dictionary<PrintheadInfo, string>>();
                // Widest converted page across all pages; it is given to the template creation for
                // the AutoCreate mode.
                int imageWidth = 0;
                for (int page = 1; page <= _printPages.Count; page++)
                {
                    ThrowIfCanceled(tokenSource);
                    // Reports the share done before this page, e.g. with 4 pages the values are 0,
                    // 7, 15 and 22 through integer division.
                    progress = 30 * (page - 1) / _printPages.Count;
                    message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_CONVERTPAGE", page, _printPages.Count);
                    printDocManager.ReportProgress(worker, this, null, progress, message);

                    // The page bitmap is disposed after splitting, because SplitPage has already
                    // saved every head image to a file.
                    using (Bitmap pageImage = ConvertPage(_printPages[page - 1]))
                    {
                        imageWidth = Math.Max(imageWidth, pageImage.Width);
                        if (_printStation.SaveImageForReference)
                        {
                            SaveReferenceLabel(pageImage, page);
                        }
                        pages.Add(SplitPage(pageImage, page));
                    }
                }

                // Saving the reference label only, when the settings ask not to print it.
                if (_printStation.SaveImageForReference && Host.Settings.NotToPrintRefImage)
                {
                    // The return still runs the finally block, which reports Complete and deletes
                    // the head images without anything being printed.
                    nextStatus = PrintDocStatusEnum.Complete;
                    return;
                }

                // Step 2 (30% - 100%) each printer of the station
                IList<PrinterModel> printers = _printStation.Printers;
                for (int p = 0; p < printers.Count; p++)
                {
                    printer = printers[p];
                    // Each printer gets an equal slice of 30 to 100, e.g. with 3 printers the
                    // starts are 30, 53 and 76, each with a range of 23.
                    int printerStart = 30 + 70 * p / printers.Count;
                    int printerRange = 70 / printers.Count;

                    ThrowIfCanceled(tokenSource);
                    progress = printerStart;
                    message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_CONNECT");
                    printDocManager.ReportProgress(worker, this, printer, progress, message);
                    printer.EnsurePrintConnect(false);
                    connectedPrinters.Add(printer);

                    // This printer's head images from every page, used only for the free-space
                    // check.
                    List<string> printerFiles = new List<string>();
                    foreach (Dictionary<PrintheadInfo, string> heads in pages)
                    {
                        foreach (KeyValuePair<PrintheadInfo, string> head in heads)
                        {
                            if (head.Key.Printer == printer)
                            {
                                printerFiles.Add(head.Value);
                            }
                        }
                    }

                    if (Host.Settings.CheckSpace)
                    {
                        message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_CHECKSPACE");
                        printDocManager.ReportProgress(worker, this, printer, progress, message);
                        long spaceNeeded = 0;
                        foreach (string file in printerFiles)
                        {
                            // Sums the local file sizes of the images to be sent; the unrotated
                            // copies are not counted because they are never sent.
                            spaceNeeded += new FileInfo(file).Length;
                        }
                        printer.CheckPrinterFreeSpace(spaceNeeded);
                    }

                    // The template takes the first page's images as its placeholders.
                    message = ThisUtils.GetResourceString(
                        _printStation.GetPrinterTplMessageMode(printer) == PrintStationModel.TemplateMessageModeEnum.Printer ?
                        "PRINTDOC_PROGRESS_LOADTPL" : "PRINTDOC_PROGRESS_CREATETPL");
                    printDocManager.ReportProgress(worker, this, printer, progress, message);
                    // Every head image of page 1 for all printers of the station, in the
                    // dictionary's order, is passed as the template's graphics.
                    string[] firstPageFiles = new List<string>(pages[0].Values).ToArray();
                    ImagePrintDocAutoDataHelper.LoadTemplateMessage(_printStation, printer, imageWidth, firstPageFiles);
                    // Pauses for the configured delay in milliseconds after the message is made
                    // current; zero or a negative value skips the pause.
                    if (_printStation.GetPrinterMessageDelay(printer) > 0)
                    {
                        Thread.Sleep(_printStation.GetPrinterMessageDelay(printer));
                    }

                    // Clearing is optional; the auto-data folder is ensured in either case before
                    // any image is sent to it.
                    if (_printStation.ClearAutoDataQueue)
                    {
                        printer.ClearAutoData();
                    }
                    printer.EnsureAutoDataDirectory();

                    // Progress within the printer's slice never reaches the next printer's start,
                    // e.g. with range 23 and 2 pages it adds 7 and then 15.
                    for (int page = 1; page <= pages.Count; page++)
                    {
                        ThrowIfCanceled(tokenSource);
                        progress = printerStart + printerRange * page / (pages.Count + 1);
                        message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_SENDMSG", page, pages.Count);
                        printDocManager.ReportProgress(worker, this, printer, progress, message);

                        // A page's images must be on the printer before the record that names them
                        // is sent, and any failed send stops the whole job.
                        foreach (KeyValuePair<PrintheadInfo, string> head in pages[page - 1])
                        {
                            if (head.Key.Printer == printer)
                            {
                                if (!printer.SendFileToPrinter(head.Value, ImagePrintDocAutoDataHelper.GetPrinterImageFileName(head.Value)))
                                {
                                    throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_SENDGRAPHIC"));
                                }
                            }
                        }

                        message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_PRINT", DocName);
                        printDocManager.ReportProgress(worker, this, printer, progress, message);
                        // Builds one field per head of this printer, with empty fields for unused
                        // heads, and sends it with Copies as the second argument.
                        string[] autoData = ImagePrintDocAutoDataHelper.GenerateAutoData(printer, pages[page - 1]);
                        if (!printer.SendAutoData(autoData, Copies))
                        {
                            throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_SENDGRAPHIC"));
                        }
                    }
                }

                progress = 100;
                message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_DONE");
                printDocManager.ReportProgress(worker, this, null, progress, message);
                nextStatus = PrintDocStatusEnum.Complete;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is checked only between pages and printers, so a send already in
                // progress finishes before this branch is reached.
                nextStatus = PrintDocStatusEnum.Error;
                ErrorMessage = ThisUtils.GetResourceString("PRINTDOC_ERROR_USERCANCELED");
                LogPrintStatus("User canceled.", JobId);
            }
            catch (Exception ee)
            {
                nextStatus = PrintDocStatusEnum.Error;
                message = ThisUtils.GetResourceString("PRINTDOC_PROGRESS_PRINTERROR", ee.Message);
                // The message is prefixed with the progress reached, e.g. "45%... " followed by
                // the error; there is no prefix at 0.
                ErrorMessage = (progress > 0 ? (progress + "%... ") : "") + ee.Message;
                printDocManager.ReportProgress(worker, this, printer, progress, message);

                LogPrintStatus(string.Format("{0} Print Error [{1}%]\r\n{2}\r\n{3}",
                    printer != null ? printer.SerialNo : DocName, progress, ee.Message, ee.StackTrace), JobId);
            }
            finally
            {
                // Disconnecting, deleting the head images and clearing InPrintingDoc come before
                // the status change is reported.
                foreach (PrinterModel item in connectedPrinters)
                {
                    item.Disconnect();
                }
                DeleteImageFiles();
                PrintStation.InPrintingDoc = false;
                printDocManager.ChangePrintDocStatus(this, nextStatus);
            }
        }

        private static void ThrowIfCanceled(CancellationTokenSource tokenSource)
        {
            // A null source means the job cannot be canceled.
            if (tokenSource != null)
            {
                tokenSource.Token.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Loads a page image and turns it into a 1bpp bitmap in the printer's orientation and
        /// resolution: the page's dpi is scaled to the first printer's head dpi (the smaller of
        /// the two factors on both axes with KeepAspect), then by Scale percent (ScaleW percent
        /// for the width when set), to grayscale, to 1bpp at the gray threshold (-1 automatic),
        /// tinted, and rotated by the station's Rotation.
        /// </summary>
        private Bitmap ConvertPage(string pageFile)
        {
            // A page that cannot be loaded ends the job with the load error followed by the page's
            // path.
            Image image = FileIOUtility.LoadImageFromFile(pageFile);
            if (image == null)
            {
                throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_LOADDOC") + "\n" + pageFile);
            }

            try
            {
                // The head dpi of the station's first printer sets the resolution used for every
                // printer.
                PrintheadTypeModel headType = _printStation.GetPrinter(0).PrintheadType;
                // For example, a 1000x600 image at 100 dpi with 300 dpi heads and Rotation 90
                // gives scale 3 on both axes, a 3000x1800 bitmap, and after the turn 1800 printer
                // columns by 3000 rows.
                bool quarterTurn = (_printStation.Rotation == 90 || _printStation.Rotation == 270);
                // Printer x runs along the page's y axis after a quarter turn.
                float scaleX = headType.DpiX / (quarterTurn ? image.VerticalResolution : image.HorizontalResolution);
                float scaleY = headType.DpiY / (quarterTurn ? image.HorizontalResolution : image.VerticalResolution);
                if (_printStation.KeepAspect)
                {
                    scaleX = scaleY = Math.Min(scaleX, scaleY);
                }
                // A ScaleW of 0 or less makes the width use Scale like the height.
                scaleX *= (_printStation.ScaleW > 0 ? _printStation.ScaleW : _printStation.Scale) / 100.0f;
                scaleY *= _printStation.Scale / 100.0f;

                // Each side is at least 1 pixel, so a very small scale still yields a bitmap.
                int width = Math.Max(1, (int)Math.Round((quarterTurn ? image.Height : image.Width) * scaleX));
                int height = Math.Max(1, (int)Math.Round((quarterTurn ? image.Width : image.Height) * scaleY));
                // The size is in the page's own orientation because rotation comes last; a quarter
                // turn then swaps it into printer orientation.
                Size size = quarterTurn ? new Size(height, width) : new Size(width, height);

                Bitmap bmp;
                using (Bitmap grayscale = MonoBitmapDotMatrixHelper.ConvertImageToGrayscale(image, size))
                {
                    bmp = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(grayscale, _printStation.GraylevelThreshold);
                }
                // Only a Tint strictly between 0 and 100 is applied; any other value leaves the
                // bitmap untinted.
                if (_printStation.Tint > 0 && _printStation.Tint < 100)
                {
                    MonoBitmapDotMatrixHelper.TintBitmap(bmp, _printStation.Tint);
                }
                MonoBitmapDotMatrixHelper.RotateBitmap(bmp, _printStation.Rotation);
                return bmp;
            }
            finally
            {
                // The loaded image is disposed on success and on failure, while the returned
                // bitmap belongs to the caller.
                image.Dispose();
            }
        }

        /// <summary>
        /// Cuts a page into one image per print head: the rows from the head's Y (heads without a
        /// Y follow each other from the top) plus the station's vertical offset, as many as the
        /// head's effective jets. Outside the head's print zones (when it has any) and inside its
        /// cut zones the image is blank. Returns the saved image file of each head.
        /// </summary>
        private Dictionary<PrintheadInfo, string> SplitPage(Bitmap pageImage, int page)
        {
            Dictionary<PrintheadInfo, string> headFiles = new Dictionary<PrintheadInfo, string>();
            // Holds the row just past the previous head's stripe, e.g. heads of 128 and 256 jets
            // without Y cover rows 0 to 127 and 128 to 383; a head with a Y restarts the chain
            // from its own Y.
            int nextY = 0;
            foreach (PrintheadInfo head in _printStation.PrintheadInfoList)
            {
                int jets = head.GetEffectiveJets();
                int y = head.YPosInitialized ? head.Y : nextY;
                nextY = y + jets;

                using (Bitmap headImage = MonoBitmapDotMatrixHelper.GenerateBlank1bppBitmap(pageImage.Width, jets, true))
                {
                    // The stripe is in page coordinates and includes the vertical offset; its top
                    // row becomes row 0 of the head image.
                    Rectangle stripe = new Rectangle(0, y + _printStation.VerticalOffset, pageImage.Width, jets);
                    // A complementary head ignores its print zones and its cut zones, so it always
                    // receives the whole stripe.
                    IList<PrintCutZone> printZones = head.ComplementaryPrinthead ? new List<PrintCutZone>() : head.GetPrintZoneList();
                    if (printZones.Count == 0)
                    {
                        CopyArea(pageImage, headImage, stripe, stripe);
                    }
                    foreach (PrintCutZone zone in printZones)
                    {
                        CopyArea(pageImage, headImage, stripe, zone.Bounds);
                    }
                    if (!head.ComplementaryPrinthead)
                    {
                        foreach (PrintCutZone zone in head.GetCutZoneList())
                        {
                            // The cut zone's Y is moved into head-image rows by subtracting the
                            // stripe's top, while X is kept as it is.
                            ClearArea(headImage, new Rectangle(zone.Bounds.X, zone.Bounds.Y - stripe.Y, zone.Bounds.Width, zone.Bounds.Height));
                        }
                    }

                    string file = ImagePrintDocAutoDataHelper.GetHeadImageFileName(JobId, page, head);
                    ImagePrintDocAutoDataHelper.SaveHeadImage(headImage, file, _printStation.Rotation);
                    // The file is recorded once saved, so cleanup finds it even when a later page
                    // or printer fails.
                    _imageFiles.Add(file);
                    headFiles.Add(head, file);
                }
            }
            return headFiles;
        }

        /// <summary>
        /// Copies the part of area (page coordinates) that lies in the stripe and on the page into
        /// the head image, whose row 0 is the stripe's top.
        /// </summary>
        private static void CopyArea(Bitmap pageImage, Bitmap headImage, Rectangle stripe, Rectangle area)
        {
            // The area is clipped to the stripe and to the page, e.g. a stripe over rows 100 to
            // 227 and a zone over rows 200 to 299 copy rows 200 to 227.
            Rectangle rect = Rectangle.Intersect(Rectangle.Intersect(stripe, area), new Rectangle(0, 0, pageImage.Width, pageImage.Height));
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            // Both bitmaps are read as packed 1bpp rows of scan bytes each, with bit 7 of a byte
            // holding the leftmost pixel of its 8.
            int srcScan, srcHeight, dstScan, dstHeight;
            byte[] src = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(pageImage, out srcScan, out srcHeight, -1);
            byte[] dst = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(headImage, out dstScan, out dstHeight, -1);
            for (int y = rect.Top; y < rect.Bottom; y++)
            {
                int srcRow = y * srcScan;
                int dstRow = (y - stripe.Y) * dstScan;
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    // For example, x = 10 uses byte 1 of the row with mask 0x80 >> 2, which is
                    // 0x20.
                    byte mask = (byte)(0x80 >> (x & 7));
                    // Only 0 bits are carried over: each one clears the same bit in the head
                    // image, and 1 bits leave the head image's bit unchanged.
                    if ((src[srcRow + (x >> 3)] & mask) == 0)
                    {
                        dst[dstRow + (x >> 3)] &= (byte)~mask;
                    }
                }
            }
            // The changed bytes are written back once, after all rows have been processed.
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(headImage, dst);
        }

        private static void ClearArea(Bitmap headImage, Rectangle rect)
        {
            int scanWidth, scanHeight;
            // The rectangle is in head-image coordinates and is cleared in the byte copy, which is
            // then written back to the bitmap.
            byte[] bits = MonoBitmapDotMatrixHelper.GetBitmapDataInBytes(headImage, out scanWidth, out scanHeight, -1);
            MonoBitmapDotMatrixHelper.ClearRectangleOnBitmapBits(bits, scanWidth, scanHeight, rect, false);
            MonoBitmapDotMatrixHelper.SetBitmapDataFromBytes(headImage, bits);
        }

        /// <summary>
        /// Keeps the page and the options it was made with for the print area editor: the image
        /// as RefLabel_{page}.bmp and, with page 1, the info file of the station.
        /// </summary>
        private void SaveReferenceLabel(Bitmap pageImage, int page)
        {
            // Any failure is rethrown with a localized message and the original exception as
            // inner, which ends the job through the catch in ProcessPrintDoc.
            try
            {
                FileIOUtility.CreateFolder(_printStation.GetReferenceLabelInfoFolder());
                MonoBitmapDotMatrixHelper.Save1BppIndexedBitmap(pageImage, _printStation.GetReferenceLabelImageFile(page));
                // The info file is written only with page 1, so Width and Height record that
                // page's converted size after rotation.
                if (page == 1)
                {
                    PropertyList info = new PropertyList();
                    info.SetProperty("PrintStation", _printStation.Id);
                    info.SetProperty("Document", DocName);
                    info.SetProperty("Pages", _printPages.Count);
                    info.SetProperty("Width", pageImage.Width);
                    info.SetProperty("Height", pageImage.Height);
                    info.SetProperty("Rotation", _printStation.Rotation);
                    info.SetProperty("Scale", _printStation.Scale);
                    info.SetProperty("ScaleW", _printStation.ScaleW);
                    info.SetProperty("KeepAspect", _printStation.KeepAspect);
                    info.SaveXmlFile(_printStation.GetReferenceLabelInfoFile());
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_SAVEREFIMG", ex.Message), ex);
            }
        }

        private void DeleteImageFiles()
        {
            foreach (string file in _imageFiles)
            {
                FileIOUtility.TryDeleteFile(file);
                // GetUnRotatedImageFileName returns the image itself when no copy exists, so this
                // second call then only retries a file already deleted.
                FileIOUtility.TryDeleteFile(ImagePrintDocAutoDataHelper.GetUnRotatedImageFileName(file));
            }
            _imageFiles.Clear();
        }
    }
}

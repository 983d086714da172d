/*
 * Builds preview bitmaps of substrates, resolves paths inside a message's working folder, manages
 * printer configuration and graphic subfolders, and reads and writes the message XML. Previewing
 * first picks one bitmap resolution for a substrate, then scales each enabled printhead's rendered
 * bitmap into its band and draws red boundaries between bands. The folder helpers all resolve
 * against _messageFileFolder, or against an explicit message folder in the static variants.
 * Loading patches legacy XML in place and saves it back, then loads the print node, builds
 * printhead data and finally loads each printer node by id. Saving writes the creator, print node,
 * substrates and printers in that order, then reindexes elements before writing the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public partial class MessageModel : IDocument
    {
        #region PUBLIC MESSAGE PREVIEW FUNCTIONS

        /// <summary>
        /// Chooses one DPI for the whole substrate bitmap and falls back to twice the screen DPI
        /// when no common printhead DPI exists. For example, with a 96 DPI screen, enabled heads at
        /// 300 and 600 DPI give 192 x 192.
        /// </summary>
        private void GetSubstrateBitmapDpi(SubstrateModel substrate, string printerId, out float dpiX, out float dpiY)
        {
			// The fallback is set before any lookup, so an empty printhead list or a DPI mismatch
			// leaves these values.
			dpiX = Host.ScreenDpiX * 2f;
			dpiY = Host.ScreenDpiY * 2f;

			List<PrintheadData> printheadDataList = new List<PrintheadData>();
            foreach (PrintheadModel printhead in substrate.Printheads)
            {
                printheadDataList.Add(GetPrintheadData(printhead));
            }

            PrintheadData printheadData = null;
            // The first choice is an enabled printhead whose printer id matches printerId,
            // compared without regard to case.
            if (!string.IsNullOrEmpty(printerId))
            {
                foreach (PrintheadData printhead in printheadDataList)
                {
                    if (printhead.PrintEnable)
                    {
                        if (printerId.Equals(printhead.PrinterData.PrinterId, StringComparison.OrdinalIgnoreCase))
                        {
                            printheadData = printhead;
                            break;
                        }
                    }
                }
            }

            // With no match, the first enabled printhead is used, or else the first printhead of
            // any state.
            if (printheadData == null)
            {
                for (int i = 0; i < printheadDataList.Count; i++)
                {
                    if (printheadDataList[i].PrintEnable)
                    {
                        if (printheadData == null)
                        {
                            printheadData = printheadDataList[i];
                            break;
                        }
                    }
                }

                if (printheadData == null && printheadDataList.Count > 0)
                {
                    printheadData = printheadDataList[0];
                }
            }

            PrintheadTypeModel printheadType = null;
			// Every enabled printhead must share the chosen DpiX and DpiY. A single mismatch
			// clears the choice, so mixed resolutions fall back to the screen-based value.
			if (printheadData != null)
			{
				for (int i = 0; i < printheadDataList.Count; i++)
				{
					if (printheadDataList[i].PrintEnable)
					{
						printheadType = printheadDataList[i].Printhead.GetPrintheadType();
						if (printheadData.DpiX != printheadDataList[i].DpiX || printheadData.DpiY != printheadDataList[i].DpiY)
						{
							printheadData = null;
							break;
						}
					}
				}
			}

            if (printheadData != null)
            {
                dpiX = printheadData.DpiX;
                dpiY = printheadData.DpiY;
            }
        }

        /// <summary>
        /// Works like GetSubstrateBitmapDpi but reads DPI from each printhead's type. It has no
        /// fallback to a disabled printhead, and it multiplies the result by the dot pattern size
        /// for DOD heads.
        /// </summary>
        private void GetSubstrateBitmapDpiFromPrintheadType(SubstrateModel substrate, string printerId, out float dpiX, out float dpiY)
        {
            dpiX = Host.ScreenDpiX * 2f;
            dpiY = Host.ScreenDpiY * 2f;

            List<PrintheadData> printheadDataList = new List<PrintheadData>();
            foreach (PrintheadModel printhead in substrate.Printheads)
            {
                printheadDataList.Add(GetPrintheadData(printhead));
            }

            PrintheadTypeModel printheadType = null;
            if (!string.IsNullOrEmpty(printerId))
            {
                foreach (PrintheadData printhead in printheadDataList)
                {
                    if (printhead.PrintEnable)
                    {
                        if (printerId.Equals(printhead.PrinterData.PrinterId, StringComparison.OrdinalIgnoreCase))
                        {
                            printheadType = printhead.Printhead.GetPrintheadType();
                            break;
                        }
                    }
                }
            }

            if (printheadType == null)
            {
                for (int i = 0; i < printheadDataList.Count; i++)
                {
                    if (printheadDataList[i].PrintEnable)
                    {
                        if (printheadType == null)
                        {
                            printheadType = printheadDataList[i].Printhead.GetPrintheadType();
                            break;
                        }
                    }
                }
            }

            // Every enabled head's type must report the same DpiX and DpiY as the chosen type, or
            // the screen-based fallback stays in place.
            if (printheadType != null)
            {
                for (int i = 0; i < printheadDataList.Count; i++)
                {
                    if (printheadDataList[i].PrintEnable)
                    {
						PrintheadTypeModel pth = printheadDataList[i].Printhead.GetPrintheadType();
						if (printheadType.DpiX != pth.DpiX || printheadType.DpiY != pth.DpiY)
                        {
                            printheadType = null;
                            break;
                        }
                    }
                }
            }

            if (printheadType != null)
            {
                dpiX = printheadType.DpiX;
                dpiY = printheadType.DpiY;

                // DOD output is drawn as a dot pattern per printed dot. A 180 DPI type with a
                // 3-pixel-wide pattern, for example, yields 540 horizontal pixels per inch.
                if (printheadType.IsDODPrinthead())
                {
                    dpiX = dpiX * ElementModel.PaintTheme.DODPrinterDotPattern.Width;
                    dpiY = dpiY * ElementModel.PaintTheme.DODPrinterDotPattern.Height;
                }
            }
        }

        /// <summary>
        /// Renders a substrate preview at the resolution from GetSubstrateBitmapDpi. When printerId
        /// is empty, every enabled printhead is included; otherwise only printheads of that printer
        /// are drawn. The caller owns the returned bitmap and must dispose of it.
        /// </summary>
        public Bitmap GenerateSubstrateBitmap(SubstrateModel substrate, string printerId)
        {
            Graphics graphics = null;
            Bitmap bitmap = null;

            float dpiX = 0;
            float dpiY = 0;

            // Calculate normal DPI (printhead resolution)
            this.GetSubstrateBitmapDpi(substrate, printerId, out dpiX, out dpiY);

            try
            {
                // Substrate Width and Height are in inches, so multiplying by DPI gives pixels. A
                // 4 by 2 inch substrate at 300 DPI is 1200 by 600 pixels.
                int imgWidth = (int)Math.Round(substrate.Width * dpiX);      // width in pixel
                int imgHeight = (int)Math.Round(substrate.Height * dpiY);    // height in pixel

				Rectangle rect = new Rectangle(0, 0, imgWidth, imgHeight);

                // Resize the substrate bitmap in case we ran out of limit of the GDI graphics object
                double zoomFactor = 1;
                // Shrinks by 0.8 per step until the result fits within 5120 by 2560. A 12000-pixel
                // width needs four steps: 9600, 7680, 6144, then 4915, so zoomFactor ends at
                // 0.4096. Every later pixel position is multiplied by this factor.
                while (rect.Width > 5120 || rect.Height > 2560)
                {
                    zoomFactor *= 0.8;
                    rect.Width = (int)Math.Round(imgWidth * zoomFactor);
                    rect.Height = (int)Math.Round(imgHeight * zoomFactor);
                }

                string bmpFileName;

                if (substrate.IsBitmapSubstrate())
                {
                    bmpFileName = this.GetMessageGraphicFile(substrate.SubstrateBmpFileName);
                    if (File.Exists(bmpFileName))
                    {
                        try
                        {
                            // Copies the file into substrateBmp so that transparency is applied to
                            // the copy only. The using blocks release the file once drawing is
                            // done.
                            using (Image tmpBmp = Image.FromFile(bmpFileName))
                            {
                                using (Bitmap substrateBmp = new Bitmap(tmpBmp))
                                {
                                    if (substrate.SubstrateBmpTransparency)
                                    {
                                        MonoBitmapDotMatrixHelper.MakeBitmapTransparent(substrateBmp, substrate.SubstrateBmpTransparencyColor, substrate.SubstrateBmpTransparencyTollerance);
                                    }

                                    // The bitmap gets the zoomed size and is cleared to light
                                    // gray, so any area made transparent in substrateBmp shows
                                    // gray under the artwork.
                                    bitmap = new Bitmap(tmpBmp, rect.Size);

                                    graphics = Graphics.FromImage(bitmap);
                                    graphics.Clear(Color.LightGray);
                                    graphics.DrawImage(substrateBmp, rect);
                                }
                            }
                        }
                        catch  // Fail to update photocell bitmap content.
                        {
                        }
                    }
                }

                // Used for non-bitmap substrates or a missing image file: a 24-bit canvas of the
                // zoomed size filled with WhiteSmoke.
                if (graphics == null)
                {
                    bitmap = new Bitmap(rect.Width, rect.Height, PixelFormat.Format24bppRgb);
                    graphics = Graphics.FromImage(bitmap);
                    graphics.FillRectangle(Brushes.WhiteSmoke, rect);
                }

                int photocellOffset = 0;
                int substratePrintOffset = 0;

                if (substrate.IsBitmapSubstrate())
                {
                    // The photocell margin is a horizontal inch value and applies only to bitmap
                    // substrates. The element Y offset applies to every substrate. Both stay in
                    // unzoomed pixels until the zoom is applied below.
                    photocellOffset = (int)Math.Round(substrate.SubstrateBmpPhotocellMargin * dpiX, 0);  // translate from INCH to pixel
                }

                substratePrintOffset = (int)Math.Round(substrate.ElementYOffset * dpiY, 0);  // translate from INCH to pixel

                // Calculate PrintHeadData of each printhead
                List<PrintheadData> printheadDataList = new List<PrintheadData>();
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    printheadDataList.Add(GetPrintheadData(printhead));
                }

                // String of each data
                foreach (PrintheadData printheadData in printheadDataList)
                {
                    if (printheadData.PrintEnable)
                    {
                        if (string.IsNullOrEmpty(printerId) || printerId.Equals(printheadData.PrinterData.PrinterId, StringComparison.OrdinalIgnoreCase))
                        {
                            PrintheadData refPrinthead = printheadData;
                            // A printhead whose CopyOfHead is positive draws the bitmap of the
                            // head it copies. It keeps its own position, and if the referenced
                            // head cannot be found it falls back to its own bitmap.
                            if (printheadData.CopyOfHead > 0)
                            {
                                refPrinthead = printheadData.PrinterData.GetPrintheadData(printheadData.CopyOfHead);
                                if (refPrinthead == null) refPrinthead = printheadData;
                            }

							Rectangle containingRect;
							Bitmap img = this.GeneratePrintheadBitmap(refPrinthead.Printhead, true, false, true, out containingRect);
                            try
                            {
                                if (img != null)
                                {
                                    // White is made transparent so the substrate background and
                                    // other bands show through the printhead image.
                                    img.MakeTransparent(Color.White);   // Background color

                                    // containingRect comes back at single-dot scale and is
                                    // enlarged by DotScale to match the printhead's pixel grid.
                                    containingRect.X *= printheadData.DotScale;
                                    containingRect.Y *= printheadData.DotScale;
                                    containingRect.Width *= printheadData.DotScale;
                                    containingRect.Height *= printheadData.DotScale;

                                    Rectangle destRect = rect;
                                    destRect.X += (int)Math.Round(((photocellOffset + containingRect.Left) * zoomFactor));
                                    destRect.Width = (int)Math.Round(containingRect.Width * zoomFactor);
                                    // ElementOffsetY values are in screen-DPI units, so dividing
                                    // by ScreenDpiY and multiplying by dpiY converts them to
                                    // bitmap pixels. At a 96 DPI screen and 300 DPI, an offset of
                                    // 96 becomes 300 pixels before the print offset and zoom are
                                    // applied.
                                    destRect.Y = (int)Math.Round(((printheadData.ElementOffsetY / Host.ScreenDpiY * dpiY + substratePrintOffset) * zoomFactor));
                                    destRect.Height = (int)Math.Round((printheadData.ElementOffsetY2 - printheadData.ElementOffsetY) * dpiY / Host.ScreenDpiY * zoomFactor);

                                    graphics.DrawImage(img, destRect);
                                }
                            }
                            finally
                            {
                            	// Each rendered printhead bitmap is disposed here even when
                            	// drawing throws, because a new one is created for every
                            	// printhead.
                            	if (img != null) img.Dispose();
                            }
                        }
                    }
                }

                // Draw substrate border
                graphics.DrawRectangle(Pens.DarkGray, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);

                // Draw printhead grid boundaries
                PrintheadData lastData = null;
                foreach (PrintheadData printheadData in printheadDataList)
                {
                    // The top line of a band is skipped when it falls on the previous band's
                    // bottom, so shared boundaries are drawn once. The bottom line is always
                    // drawn.
                    if (lastData == null || lastData.ElementOffsetY2 != printheadData.ElementOffsetY)
                    {
                        int y = (int)Math.Round(((printheadData.ElementOffsetY * dpiY / Host.ScreenDpiY + substratePrintOffset) * zoomFactor));
                        graphics.DrawLine(Pens.Red, 0, y, bitmap.Width, y);
                    }

                    int y2 = (int)Math.Round(((printheadData.ElementOffsetY2 * dpiY / Host.ScreenDpiY + substratePrintOffset) * zoomFactor));
                    graphics.DrawLine(Pens.Red, 0, y2, bitmap.Width, y2);
                    lastData = printheadData;
                }
            }
            catch (Exception err)
            {
                // Wraps any failure in a plain Exception with the same message, keeping the
                // original as the inner exception. The bitmap that was partly built is not
                // returned.
                throw new Exception(err.Message, err);
            }
            finally
            {
            	if (graphics != null) graphics.Dispose();
            }

            return bitmap;
        }

        #endregion

        #region PUBLIC GENERAL FOLDER AND FILE NAME ACCESS FUNCTIONS

        /// <summary>
        /// Resolves a subfolder of the message working folder. A null, empty or single-backslash
        /// relatedPath returns the working folder itself; otherwise the concatenation is
        /// normalized.
        /// </summary>
        public string GetMessageSubFolderName(string relatedPath)
        {
            string workingFolder = _messageFileFolder;

            if (!string.IsNullOrEmpty(relatedPath) && relatedPath != @"\")
                workingFolder = FileIOUtility.NormalizeFolderName(workingFolder + relatedPath);

            return workingFolder;
        }

        public string GetGraphicFolder()
        {
            return this.GetMessageSubFolderName(GRAPHIC_FOLDER_NAME);
        }

        public string GetPrinterConfigFolder(string printerId)
        {
            // Each printer has its own folder under the printer config folder, named by printer id
            // with a trailing backslash.
            return this.GetMessageSubFolderName(string.Format("{0}{1}\\", PRINTER_CONFIG_FOLDER_NAME, printerId));
        }

        /// <summary>
        /// Copies sourceFile by name alone into the resolved subfolder, creating it if needed.
        /// Returns true only if both the folder creation and the copy succeed.
        /// </summary>
        public bool AddMessageFile(string sourceFile, string relatedPath = null)
        {
            string destFolder = this.GetMessageSubFolderName(relatedPath);
            string destFile = destFolder + FileIOUtility.GetFileNameFromFullPath(sourceFile);

            if (FileIOUtility.CreateFolder(destFolder))
            {
                if (FileIOUtility.TrySafeCopyFile(sourceFile, destFile))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only the file name part of fileName is kept, so any directory in it is dropped and the
        /// file is resolved inside the message folder.
        /// </summary>
        public string GetMessageFile(string fileName, string relatedPath = null)
        {
            string workingFolder = _messageFileFolder;

            if (!string.IsNullOrEmpty(relatedPath) && relatedPath != @"\")
                workingFolder = FileIOUtility.NormalizeFolderName(workingFolder + relatedPath);

            return workingFolder + FileIOUtility.GetFileNameFromFullPath(fileName);
        }

        public string GetMessageGraphicFile(string fileName)
        {
            return this.GetMessageFile(fileName, GRAPHIC_FOLDER_NAME);
        }

        public bool AddFileToGraphicFolder(string fileName)
        {
            return this.AddMessageFile(fileName, GRAPHIC_FOLDER_NAME);
        }

        #endregion

        #region PUBLIC MESSAGE CREATION SUPPORT

        /// <summary>
        /// A null or empty messageFolder refers to this message's working folder. The descriptor is
        /// preview.xml inside the preview graphic folder.
        /// </summary>
        public string GetMessagePreviewDescriptionFile(string messageFolder)
        {
            string folder;
            if (string.IsNullOrEmpty(messageFolder))
                folder = _messageFileFolder;
            else
                folder = FileIOUtility.NormalizeFolderName(messageFolder);

            return folder + PREVIEW_GRAPHIC_FOLDER_NAME + "preview.xml";
        }

        /// <summary>
        /// Saves the preview as a JPEG named from the one-based substrate number, so index 0
        /// becomes 1.jpg. Only the bare file name is returned, not the full path.
        /// </summary>
        public string AddMessagePreviewBitmap(Bitmap previewBitmap, int substrateIndex, string messageFolder)
        {
            string fileName = string.Empty;
            string previewFolder;
            if (string.IsNullOrEmpty(messageFolder))
                previewFolder = this.GetMessageSubFolderName(PREVIEW_GRAPHIC_FOLDER_NAME);
            else
                previewFolder = FileIOUtility.NormalizeFolderName(messageFolder) + PREVIEW_GRAPHIC_FOLDER_NAME;

            fileName = string.Format("{0}.jpg", substrateIndex + 1);
            FileIOUtility.SaveBitmapFile(previewBitmap, previewFolder + fileName, ImageFormat.Jpeg);
            return fileName;
        }
        #endregion

        #region PUBLIC MESSAGE LOADING FUNCTIONS

        /// <summary>
        /// Resolves the file exactly as GetMessageFile does and returns whether the delete
        /// succeeded.
        /// </summary>
        public bool RemoveMessageFile(string fileName, string relatedPath)
        {
            string f = GetMessageFile(fileName, relatedPath);
            if (FileIOUtility.TryDeleteFile(f))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes the whole preview folder, including its preview.xml descriptor. Any error is
        /// swallowed.
        /// </summary>
        public void RemoveMessagePreviewBitmaps(string messageFolder)
        {
            try
            {
                string filepath;
                if (string.IsNullOrEmpty(messageFolder))
                    filepath = _messageFileFolder;
                else
                    filepath = FileIOUtility.NormalizeFolderName(messageFolder);

                filepath += PREVIEW_GRAPHIC_FOLDER_NAME;
                FileIOUtility.DeleteFolder(filepath);
            }
            catch { }
        }

        /// <summary>
        /// Keeps the config folders of printers in _printersData that exist on disk and deletes
        /// every other subfolder of the printer config folder. Failures are swallowed, so the
        /// cleanup is best-effort.
        /// </summary>
        public void RemoveUnusedPrinterConfigFolders()
        {
            try
            {
                List<string> retain = new List<string>();
                string folder;
                foreach (PrinterData printerData in _printersData)
                {
                    folder = GetPrinterConfigFolder(printerData.PrinterId);
                    if (Directory.Exists(folder))
                    {
                        retain.Add(folder);
                    }
                }

                string configFolder = this.GetMessageSubFolderName(PRINTER_CONFIG_FOLDER_NAME);
                FileIOUtility.DeleteAllSubFolderExcept(configFolder, retain, null);
            }
            catch { }
        }

        /// <summary>
        /// Removes the entire element graphic folder of the working message. Errors are swallowed.
        /// </summary>
        public void RemoveElementGraphicFiles()
        {
            try
            {
                string folder = this.GetMessageSubFolderName(ElementModel.ELEMENT_GRAPHIC_FOLDER_NAME);
                FileIOUtility.DeleteFolder(folder);
            }
            catch { }
        }

        /// <summary>
        /// Static variant for a message folder given by path: deletes every printer config
        /// subfolder except the one for printerId.
        /// </summary>
        public static void RemoveUnusedPrinterConfigFolderForPrinter(string printerId, string messageFolder)
        {
            try
            {
                string configFolder = FileIOUtility.NormalizeFolderName(messageFolder) + PRINTER_CONFIG_FOLDER_NAME;
                string retain = FileIOUtility.NormalizeFolderName(configFolder + printerId);
                FileIOUtility.DeleteAllSubFolderExcept(configFolder, retain, null);
            }
            catch { }
        }

        /// <summary>
        /// The path is message folder, printer config folder, printer id, then the file name
        /// supplied by the printer type.
        /// </summary>
        public static string GetMessagePrinterConfigFile(string messageFolder, PrinterModel printer)
        {
            return FileIOUtility.NormalizeFolderName(messageFolder) + PRINTER_CONFIG_FOLDER_NAME + printer.Id + "\\" + printer.PrinterType.GetConfigurationFile(true);
        }

        /// <summary>
        /// Copies the printer's configuration only when the message has no copy yet, so an existing
        /// message copy is never overwritten here.
        /// </summary>
        public static void EnsurePrinterConfigurationFile(string messageFolder, PrinterModel printer)
        {
            string messageFile = GetMessagePrinterConfigFile(messageFolder, printer);
            if (!File.Exists(messageFile))
            {
                string printerFile = printer.GetConfigurationFile();
                FileIOUtility.TrySafeCopyFile(printerFile, messageFile);
            }
        }

        /// <summary>
        /// Copies the printer's configuration into the message on every call, overwriting any
        /// existing copy, and returns whether the copy succeeded.
        /// </summary>
        public static bool CopyPrinterConfigurationFile(string messageFolder, PrinterModel printer)
        {
            string messageFile = GetMessagePrinterConfigFile(messageFolder, printer);
            string printerFile = printer.GetConfigurationFile();
            return FileIOUtility.TrySafeCopyFile(printerFile, messageFile);
        }

        public static void EnsurePrinterConfigurationFile(PrinterData printerData)
        {
            string messageFolder = printerData.Message.MessageFileFolder;
            // The printer is taken from the first printhead of printerData, so at least one
            // printhead entry must exist.
            PrinterModel printer = printerData.PrintheadData[0].Printhead.Printer;
            EnsurePrinterConfigurationFile(messageFolder, printer);
        }

        public static bool UpdatePrinterConfigurationFile(string messageFolder, PrinterModel printer)
        {
            string messageFile = GetMessagePrinterConfigFile(messageFolder, printer);
            string printerFile = printer.GetConfigurationFile();
            return FileIOUtility.TrySafeCopyFile(printerFile, messageFile);
        }

        /// <summary>
        /// When a message is moved to a printer with a different id, renames that printer's config
        /// folder and may refresh the configuration file. Nothing happens when the ids are equal
        /// under case-sensitive comparison. Errors from Directory.Move are not caught, for example
        /// when the target folder already exists.
        /// </summary>
        void RenamePrinterConfigFolderAndUpdatePrinterConfigFileForPrinter(string printerId, string messageFolder, PrinterModel newPrinter)
        {
            if (!printerId.Equals(newPrinter.Id))
            {
                string oldFolder = FileIOUtility.NormalizeFolderName(messageFolder) + MessageModel.PRINTER_CONFIG_FOLDER_NAME + printerId;
                string newFolder = FileIOUtility.NormalizeFolderName(messageFolder) + MessageModel.PRINTER_CONFIG_FOLDER_NAME + newPrinter.Id;
                if (Directory.Exists(oldFolder))
                {
                    Directory.Move(oldFolder, newFolder);
                }

                PrinterModel oldPrinter = Host.PrinterManagerInstance.GetItem(printerId);
                // The configuration is recopied from the new printer when the old printer is
                // unknown, or its type or jet count differs. It is also recopied when the new
                // printer is neither generic nor set to reload its configuration from the message.
                if (oldPrinter == null || 
                    oldPrinter.PrinterTypeId != newPrinter.PrinterTypeId || 
                    oldPrinter.Jets != newPrinter.Jets ||
                    ((!newPrinter.IsGenericPrinter() && !newPrinter.IsReloadConfigFromMessage())))
                {
                    string printerFile = newPrinter.GetConfigurationFile();
                    string messageFile = FileIOUtility.NormalizeFolderName(newFolder) + newPrinter.PrinterType.GetConfigurationFile(true);
                    FileIOUtility.TrySafeCopyFile(printerFile, messageFile);
                }
            }
        }

        /// <summary>
        /// Moves the element graphic folder of printerId to the folder for newPrinterId when the
        /// ids differ and the old folder exists. Move errors propagate to the caller.
        /// </summary>
        void RenameElementGraphicFilesFolderForPrinter(string printerId, string messageFolder, string newPrinterId)
        {
            if (!printerId.Equals(newPrinterId))
            {
                string oldFolder = FileIOUtility.NormalizeFolderName(messageFolder) + ElementModel.GetElementGraphicFileRelatedFolderName(printerId);
                string newFolder = FileIOUtility.NormalizeFolderName(messageFolder) + ElementModel.GetElementGraphicFileRelatedFolderName(newPrinterId);

                if (Directory.Exists(oldFolder))
                {
                    Directory.Move(oldFolder, newFolder);
                }
            }
        }

        /// <summary>
        /// Best-effort cleanup for one printer: removes other element graphic subfolders, then
        /// deletes files in the original graphic folder that are not in the printer's list of
        /// graphic source files. Any failure stops the cleanup silently.
        /// </summary>
        void RemoveUnusedElementGraphicFilesForPrinter(string printerId, string messageFolder)
        {
            try
            {
                string thisFileFolder = ElementModel.GetElementGraphicFileRelatedFolderName(printerId);
                string retain = FileIOUtility.NormalizeFolderName(messageFolder) + thisFileFolder;
                string configFolder = FileIOUtility.NormalizeFolderName(messageFolder) + ElementModel.ELEMENT_GRAPHIC_FOLDER_NAME;

                // Remove all obsolete folders
                FileIOUtility.DeleteAllSubFolderExcept(configFolder, retain, null);

                // Remove unused original graphic file that are copied from the library
                PrinterData printerData = this.GetPrinterData(printerId);
                IList<string> keepFiles = printerData.GetGraphicElementSourceFilesList(messageFolder);
                string orginalfileFolder = FileIOUtility.NormalizeFolderName(messageFolder) + ORIGINAL_GRAPHIC_FOLDER_NAME;
                FileIOUtility.DeleteAllFilesInFolderExcept(orginalfileFolder, keepFiles, null);
            }
            catch { }
        }

        #endregion

        #region PRIVATE MESSAGE LOADING LOGIC

        /// <summary>
        /// Loads a message XML file into this model. The order matters: legacy fixes are applied
        /// and saved first, then the print node is loaded and possibly converted, then printhead
        /// data is built, and only then are printer nodes matched by id. dataChanged and
        /// warningMessages report upgrades and creator notices to the caller.
        /// </summary>
        void LoadData(string fileName, string miscFilesFolder, ref bool dataChanged, ref List<string> warningMessages)
        {
            int i;

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            bool upgraded = false;
            // upgraded marks that the XML was changed and must be saved.
            XmlNodeList oldPrinters = doc.SelectNodes("//printers/printer[@type='Jetline7']");
            foreach (XmlNode oldPrinter in oldPrinters)
            {
                XmlElement ePrinter = oldPrinter as XmlElement;
                if (ePrinter != null)
                {
                    // Orion 1.0 uses Jetline7 as printer type id which is now retired.
                    ePrinter.SetAttribute("type", "Jetline");
                    upgraded = true;
                }
            }

            XmlNodeList oldConfigs = doc.SelectNodes("//printer/configuration/prop[@name='Printer Type' and @value='Jetline7']");
            foreach (XmlNode oldConfig in oldConfigs)
            {
                XmlElement eConfig = oldConfig as XmlElement;
                if (eConfig != null)
                {
                    // Orion 1.0 uses Jetline7 as printer type id which is now retired.
                    eConfig.SetAttribute("value", "Jetline");
                    upgraded = true;
                }
            }

            // A missing creator id is shown as (Unknown). The check runs only when this
            // application's product name matches the literal and differs from the creator id.
            XmlElement eCreator = doc.SelectSingleNode("/message/creator") as XmlElement;
            if (eCreator != null)
            {
                string id = eCreator.GetAttribute("id");
                if (string.IsNullOrEmpty(id)) id = "(Unknown)";
                
                if (Application.ProductName.Equals("Orion", StringComparison.InvariantCultureIgnoreCase)
                    && !Application.ProductName.Equals(id, StringComparison.InvariantCultureIgnoreCase))
                {
                    id = id + " " + eCreator.GetAttribute("version");
                    if (!string.IsNullOrEmpty(eCreator.GetAttribute("LibVersion")))
                    {
                        id += string.Format(" [Orion Lib {0}]", eCreator.GetAttribute("LibVersion"));
                    }

                    // Foreign messages are rejected when settings allow only self-created messages
                    // and forced TrueType support is off; otherwise they load with a warning.
                    if (Host.Settings.OrionCreatedMessageOnly && !Host.Settings.ForceTrueTypeFontSupport)
                    {
                        throw new Exception(ThisUtils.GetResourceString("MODEL_ERROR_ORIONCREATEDMESSAGEONLY", new object[] { id }));
                    }

                    warningMessages.Add(ThisUtils.GetResourceString("MODEL_WARNING_ORIONCREATEDMESSAGEONLY", new object[] { id }));
                }
            }

            // Upgrade message for Orion V2 font mapping
            if (this.UpdateFontForOrionV1(doc))
                upgraded = true;

            // Upgraded XML is written back to the source file before parsing continues, and
            // dataChanged tells the caller the file differs from what it was.
            if (upgraded)
            {
                doc.Save(fileName);
                string msg = ThisUtils.GetResourceString("MODEL_MESSAGEMODEL_V1FONTTOV2", new object[0]);
                warningMessages.Add(msg);
                dataChanged = true;
            }

            // For messages with only one single printer, we will populate the printer id into 
            // the _singlePrinterId variable.  The single printer printnode built below will be converted
            // if the ShowSinglePrinterOnly flag is true.
            XmlNodeList printerNodes = doc.DocumentElement.SelectNodes("./printer");
            if (printerNodes.Count == 1)
            {
                _singlePrinterId = (printerNodes[0] as XmlElement).GetAttribute("id");
            }

            // Load print node first
            string path = "./printnode";
            XmlElement printnode = doc.DocumentElement.SelectSingleNode(path) as XmlElement;
            if (printnode == null)
                throw new Exception("Invalid message file - missing printNode data.");

            string printerConfigFolder = string.Empty;
            // A null or empty miscFilesFolder passes an empty config folder path to
            // PrintNode.LoadData.
            if (miscFilesFolder != null && miscFilesFolder != string.Empty)
            {
                printerConfigFolder = FileIOUtility.NormalizeFolderName(miscFilesFolder) + PRINTER_CONFIG_FOLDER_NAME;
            }
            PrintNode.LoadData(printnode, printerConfigFolder, warningMessages);

            // When ShowSinglePrinterOnly is set and the file had exactly one printer, the loaded
            // print node is replaced by its single-printer conversion.
            if (this.ShowSinglePrinterOnly && !string.IsNullOrEmpty(this._singlePrinterId))
            {
                PrintNode = this.PrintNode.ConvertToSinglePrinterPrintNode(this._singlePrinterId, this);
            }

            // A print node without an id gets a virtual id from StorageAgent, so later saves
            // always write an id attribute.
            if (PrintNode.Id == null)
                PrintNode.Id = StorageAgent.GetVirtualId();

            // Must run after the print node is final. Printer nodes below are resolved through
            // GetPrinterData, and any id without a match aborts the load with an exception.
            CreatePrintheadData();

            // Load all printers
            path = "./printer";
            XmlNodeList printers = doc.DocumentElement.SelectNodes(path);
            for (i = 0; i < printers.Count; i++)
            {
                XmlElement printerNode = printers[i] as XmlElement;

                PrinterData printerData = this.GetPrinterData(printerNode.GetAttribute("id"));
                if (printerData == null)
                    throw new Exception("Invalid message file format - invalid printer node id detected.");

                printerData.LoadData(printerNode, ref dataChanged, ref warningMessages);
            }
        }

        /// <summary>
        /// Remaps native font files in messages from older creator versions using the font
        /// manager's V1 mapper. It edits doc in place and returns true only if at least one font
        /// node was rewritten.
        /// </summary>
        bool UpdateFontForOrionV1(XmlDocument doc)
        {
            PropertyList v1Mapper = Host.FontManagerInstance.V1FontFileMapper;
            // Without a mapper, or with an empty one, no upgrade is attempted.
            if (v1Mapper == null || v1Mapper.Properties.Count == 0)
                return false;

            bool success = false;
            bool createdByOrionV1 = false;
            string lastOrionVersionWithV1 = v1Mapper.GetProperty("LastOrionVersionWithV1", "1.6.0.329");

            string path = "creator";
            XmlElement creator = doc.DocumentElement.SelectSingleNode(path) as XmlElement;
            if (creator != null)
            {
                string id = creator.GetAttribute("id");
                string version = creator.GetAttribute("version");
                if (!string.IsNullOrEmpty(version) 
                    && !string.IsNullOrEmpty(id)
                     && id.Equals("Orion", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The threshold version comes from the mapper's LastOrionVersionWithV1
                    // property, with a built-in default. A creator version that compares at or
                    // below it marks the document for remapping.
                    if (GeneralUtility.CompareVersionString(version, lastOrionVersionWithV1) <= 0)
                    {
                        createdByOrionV1 = true;
                    }
                }
            }

            if (createdByOrionV1)
            {
                path = "printer/fonts/font[prop[@name='Source' and @value='Native']]";
                XmlNodeList fontNodes = doc.DocumentElement.SelectNodes(path);
                PropertyList propList = new PropertyList("font", "index");
                FontData fontData = new FontData();
                string fontFileName;
                IFont font;
                XmlElement fontNode;
                foreach (XmlNode fontXmlNode in fontNodes)
                {
                    // Load font data
                    propList.LoadXmlNode(fontXmlNode, false);
                    fontData.LoadData(propList);
                    // Fonts with no mapping entry are left untouched. A mapped file name whose
                    // font cannot be found aborts loading with an exception.
                    fontFileName = v1Mapper.GetProperty(fontData.FileName, string.Empty);
                    if (!string.IsNullOrEmpty(fontFileName))
                    {
                        font = Host.FontManagerInstance.GetFont(fontFileName, FontTypeEnum.Native);
                        if (font != null)
                        {
                            fontData.Font = font;
                            propList = fontData.SaveData();
                            fontNode = propList.SaveXmlElement(doc);
                            // We use innerXml instead of replacing the node to prevent issues with default xml elements
                            fontXmlNode.InnerXml = fontNode.InnerXml;
                            success = true;
                        }
                        else
                        {
                            throw new Exception("Font file missing - " + fontFileName);
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Stamps the root version and the creator element with product id, product version,
        /// timestamp, library assembly version and process bitness. A new creator element is
        /// inserted as the root's first child.
        /// </summary>
        private void CreateOrUpdateMessageCreatorInfo(XmlDocument doc, PropertyList metaInfo)
        {
            XmlElement eRoot = doc.DocumentElement;

            eRoot.SetAttribute("version", "1.0");

            XmlElement eCreator = eRoot.SelectSingleNode("./creator") as XmlElement;
            if (eCreator == null)
            {
                eCreator = doc.CreateElement("creator");
                eRoot.InsertBefore(eCreator, eRoot.FirstChild);
            }

            eCreator.SetAttribute("id", Application.ProductName);
            eCreator.SetAttribute("version", Application.ProductVersion);
            eCreator.SetAttribute("timestamp", DateTime.Now.ToString("u"));   // u = universal sortable date/time pattern
            eCreator.SetAttribute("LibVersion", typeof(MessageModel).Assembly.GetName().Version.ToString());  // OrionLib assembly version
            eCreator.SetAttribute("bit", Host.Is64Bit ? "64" : "32");

            if (metaInfo != null)
            {
                // Meta info attributes are set after the standard ones, so a key such as version
                // overwrites the standard value.
                foreach (KeyValuePair<string, string> pair in metaInfo.Properties)
                {
                    eCreator.SetAttribute(pair.Key, pair.Value);
                }
            }
        }

        #endregion

        #region OTHER GLOBAL FEATURE SUPPORT

        /// <summary>
        /// Resizes each substrate to the widest right edge of its elements plus a mirrored margin.
        /// The left boundary is clamped between minRightMargin and maxRightMargin, and a bound of 0
        /// or less disables that clamp.
        /// </summary>
        public void TrimPrintNodeWidth(float minRightMargin = 0.2f, float maxRightMargin = 2.0f)
        {
            // Loop thru all substrates to trim print node width
            if (this.PrintNode == null) return;

            float maximumWidth = 0;

            foreach (SubstrateModel substrate in PrintNode.Substrates)
            {
                float mostRightBoundary = 0;
                float mostLeftBoundary = float.MaxValue;
                Rectangle printheadBounds = new Rectangle(0, 0, 0, 0);

                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    PrintheadData printheadData = GetPrintheadData(printhead);
                    Rectangle bounds = printheadData.GetBoundsForAllElements(false);

                    // Measure printing boundaries
                    float r = (float)Math.Round(((bounds.Left + bounds.Width) * 1.0f / printheadData.DpiX), 3);
                    float l = (float)Math.Round((bounds.Left * 1.0f / printheadData.DpiX), 3);

                    if (mostRightBoundary < r) mostRightBoundary = r;
                    if (mostLeftBoundary > l) mostLeftBoundary = l;
                }

                // Rendering left/right margins
                if (mostLeftBoundary < minRightMargin && minRightMargin > 0) mostLeftBoundary = minRightMargin;
                if (mostLeftBoundary > maxRightMargin && maxRightMargin > 0) mostLeftBoundary = maxRightMargin;

                // Update width of substrate
                if (mostRightBoundary > 0)
                {
                    // The left margin is reused as the right margin. In the example above, 4.2
                    // plus 0.2 gives a width of 4.4. A substrate with no elements, whose right
                    // edge stays 0, gets width 0.
                    substrate.Width = Math.Round(mostRightBoundary + mostLeftBoundary, 3);
                    if (maximumWidth < substrate.Width) maximumWidth = (float)substrate.Width;
                }
                else
                    substrate.Width = 0;
                // Runs for every substrate, including ones set to width 0, so the print node's
                // dimensions follow each updated substrate.
                this.PrintNode.SyncDimensionsFromSubstrate(substrate);
            }
        }
        
        /// <summary>
        /// Applies the alignment to every printhead's data across all substrates. The value None
        /// returns without changes.
        /// </summary>
        public void AlignLabel(LabelAlignmentEnum alignment)
        {
            if (alignment == LabelAlignmentEnum.None) return;

            foreach (SubstrateModel substrate in this.Substrates)
            {
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    PrintheadData printheadData = GetPrintheadData(printhead);
                    printheadData.AlignLabel(alignment);                    
                }
            }
        }
        #endregion

        #region PRIVATE MESSAGE SAVING LOGIC

        /// <summary>
        /// Builds a fresh message document and writes it to messageXmlFileName. The order is
        /// creator, print node with configuration and substrates, then one element per printer
        /// appended to the root. Substrates or printers whose SaveData returns null are omitted.
        /// </summary>
        void SaveData(string messageXmlFileName, string messageFileFullName, PropertyList metaInfo = null)
        {
            XmlDocument doc = XmlHelper.CreateXmlDocument(true, "message", null);
            XmlElement eRoot = doc.DocumentElement;

            CreateOrUpdateMessageCreatorInfo(doc, metaInfo);

            XmlElement eMessage = doc.CreateElement("printnode");
            eMessage.SetAttribute("id", PrintNode.Id);
            eRoot.AppendChild(eMessage);

            XmlElement eConfig = PrintNode.SaveConfigurationData(doc);
            eMessage.AppendChild(eConfig);

            XmlElement eSubstrate;
            foreach (SubstrateModel substrate in PrintNode.Substrates)
            {
                eSubstrate = substrate.SaveData(doc);

                if (eSubstrate != null)
                {
                    eMessage.AppendChild(eSubstrate);
                }
            }

            // Printers receive the message file name without its extension as the related folder
            // name, so messageFileFullName may differ from the XML path being written.
            string relatedFolderName = System.IO.Path.GetFileNameWithoutExtension(messageFileFullName);
            XmlElement ePrinter;
            foreach (PrinterData printer in _printersData)
            {
                ePrinter = printer.SaveData(doc, relatedFolderName);

                if (ePrinter != null)
                {
                    eRoot.AppendChild(ePrinter);
                }
            }

            // Element indexes are renumbered over the complete document just before it is saved.
            ReIndexElementInXmlData(doc.DocumentElement);

            doc.Save(messageXmlFileName);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    /// <summary>
    /// Auto data of an image document: the head images of a page (one 1bpp bitmap per print head,
    /// sent to the printer's auto-data folder), the printer's template message whose graphic
    /// elements take them, and the auto-data record that names them.
    /// </summary>
    internal static class ImagePrintDocAutoDataHelper
    {
        private const string UNROTATED_SUFFIX = "_unrotated";

        /// <summary>
        /// Local file of one head image: Host temp folder, the auto-data graphic prefix, job, page
        /// and head, e.g. "__PM__0007_1_S1_2.bmp".
        /// </summary>
        public static string GetHeadImageFileName(int jobId, int page, PrintheadInfo head)
        {
            return Host.TempFolder + string.Format("{0}{1:0000}_{2}_{3}_{4}.bmp",
                Host.PRINTMONITOR_ADGRAPHICFILE_PREFIX, jobId, page, head.Printer.SerialNo, head.HeadIndex);
        }

        /// <summary>
        /// The copy of a head image in the document's own orientation, written beside it when the
        /// print station rotates pages; the image itself when there is no such copy.
        /// </summary>
        public static string GetUnRotatedImageFileName(string imageFile)
        {
            string unrotated = GetUnRotatedCopyName(imageFile);
            return File.Exists(unrotated) ? unrotated : imageFile;
        }

        private static string GetUnRotatedCopyName(string imageFile)
        {
            int dot = imageFile.LastIndexOf('.');
            return dot > 0 ? imageFile.Substring(0, dot) + UNROTATED_SUFFIX + imageFile.Substring(dot) : imageFile + UNROTATED_SUFFIX;
        }

        /// <summary>
        /// Saves a head image (1bpp); with a rotation, also the copy turned back to the document's
        /// orientation for the template preview.
        /// </summary>
        public static void SaveHeadImage(Bitmap headImage, string imageFile, int rotation)
        {
            MonoBitmapDotMatrixHelper.Save1BppIndexedBitmap(headImage, imageFile);
            if (rotation != 0)
            {
                using (Bitmap unrotated = (Bitmap)headImage.Clone())
                {
                    MonoBitmapDotMatrixHelper.RotateBitmap(unrotated, 360 - rotation);
                    MonoBitmapDotMatrixHelper.Save1BppIndexedBitmap(unrotated, GetUnRotatedCopyName(imageFile));
                }
            }
        }

        /// <summary>
        /// Printer-side path of a head image: the auto-data folder and the file name.
        /// </summary>
        public static string GetPrinterImageFileName(string imageFile)
        {
            return Host.ORION_PRINTER_FTP_AUTODATA_FOLDER + FileIOUtility.GetFileNameFromFullPath(imageFile);
        }

        /// <summary>
        /// One auto-data field per head of the printer (the template's elements take index 1 to
        /// Heads): the printer path of that head's image, empty for heads the station does not use.
        /// </summary>
        public static string[] GenerateAutoData(PrinterModel printer, IDictionary<PrintheadInfo, string> headImageFiles)
        {
            string[] fields = new string[Math.Max(printer.Heads, 1)];
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i] = string.Empty;
            }
            foreach (KeyValuePair<PrintheadInfo, string> item in headImageFiles)
            {
                if (item.Key.Printer == printer && item.Key.HeadIndex >= 1 && item.Key.HeadIndex <= fields.Length)
                {
                    fields[item.Key.HeadIndex - 1] = GetPrinterImageFileName(item.Value);
                }
            }
            return fields;
        }

        /// <summary>
        /// Makes the printer's template message current, by the station's mode for that printer:
        /// Printer builds the message already on the printer (the configured name, else the
        /// default auto-data template); UserFile sends the user's message file and builds it;
        /// AutoCreate creates the default auto-data template for these head images, sends it and
        /// builds it. Returns the message name.
        /// </summary>
        public static string LoadTemplateMessage(PrintStationModel printStation, PrinterModel printer, int imageWidth, string[] imageFiles)
        {
            string messageName;
            switch (printStation.GetPrinterTplMessageMode(printer))
            {
                case PrintStationModel.TemplateMessageModeEnum.Printer:
                    messageName = printStation.GetPrinterTplMessage(printer);
                    if (string.IsNullOrEmpty(messageName))
                    {
                        messageName = Host.PRINTMONITOR_DEFAULTAD_TEMPLATE;
                    }
                    printer.EnsureMessageLoaded(messageName);
                    return messageName;

                case PrintStationModel.TemplateMessageModeEnum.UserFile:
                    string userFile = printStation.GetPrinterTplMessage(printer);
                    if (string.IsNullOrEmpty(userFile) || !File.Exists(userFile))
                    {
                        throw new Exception(ThisUtils.GetResourceString("PRINTDOC_ERROR_USERTPL_NOTFOUND", userFile));
                    }
                    messageName = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(userFile);
                    printer.SendFileToPrinter(userFile, Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageName + OrionLib.OrionMessageExtName);
                    break;

                default:
                    messageName = Host.PRINTMONITOR_DEFAULTAD_TEMPLATE;
                    string templateFile = Host.GetTempFilename(OrionLib.OrionMessageExtName);
                    try
                    {
                        OrionLib.CreateAutoDataMessage(printer, templateFile, 0, imageWidth, imageFiles);
                        printer.SendFileToPrinter(templateFile, Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageName + OrionLib.OrionMessageExtName);
                    }
                    finally
                    {
                        FileIOUtility.TryDeleteFile(templateFile);
                    }
                    break;
            }
            printer.SetAndBuildMessage(messageName);
            return messageName;
        }
    }
}

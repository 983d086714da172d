/*
 * Validates a message document just before it is saved, from a handler that receives the save's
 * CancelEventArgs and vetoes the save by setting Cancel. The checks run in a fixed order over the
 * message's printers, printheads, substrates and elements. Hard errors show a dialog, cancel and
 * return at once. Softer problems are shown as Yes/No prompts, where No cancels. Most checks
 * collect their findings in one shared StringBuilder that is emptied between stages, so each
 * dialog lists every offender of its kind. Apart from view zoom settings and shift start times
 * accepted at a prompt, the message is changed only after every check has passed: CIJ leading
 * spaces are trimmed, a speed alert may be shown and element z-order is refreshed in the first
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using PrinterData = NorleRio.Orion.Model.MessageModel.PrinterData;
using PrintheadData = NorleRio.Orion.Model.MessageModel.PrintheadData;

namespace NorleRio.Orion.UI
{
    public partial class MessageEditorForm : Form, IPluginPanelChild, IDocumentView, IZoomView
    {
        /// <summary>
        /// saving routines:
        ///     1. check for blank message
        ///     2. check max autodata, dup and skipped autodata index
        ///     3. check if elements exceed substrate or copy of head offset
        ///     4. check shift times, barcodes, database fields
        ///     5. check if too many elements or fonts
        ///     6. check embedded elements, substrate width, raster mode
        ///     7. check verification elements and speed alert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _message_DocumentSavingEventHander(object sender, CancelEventArgs e)
        {
            // An earlier subscriber may already have vetoed the save; in that case no check runs,
            // no dialog appears and nothing is written to the message.
            if (e.Cancel)
            {
                return;
            }
            // One start time is taken here and passed unchanged to every DebugInfoCheckTime call
            // below. Each call also gets a label naming the stage that just finished, so the
            // stages can be timed against the start of the handler.
            DateTime startTime = DateTime.Now;
            DebugInfoCheckTime("DocSaving Start ", startTime);

            // The zoom factor and scroll position of every open view are stored in the file info
            // for that view's substrate before any check runs, so they are recorded even when a
            // later check cancels the save. The outer loop never uses its variable; each pass
            // stores the same values again.
            foreach (var substrate in _message.Substrates)
            {
                foreach (var view in _messageViews)
                {
                    _message.FileInfo.SetSubstrateZoomLevel(view.Substrate.Id, view.ZoomFactor, view.ScrollX, view.ScrollY);
                }
            }


            // Shared buffer reused by most checks below. Each check either finds it empty or
            // clears it first, appends one line per offender, and treats a non-empty buffer as
            // failure.
            StringBuilder sb = new StringBuilder();

            // check for empty message
            bool messageIsBlank = true;
            // A message counts as blank when no printhead of any printer has even one element. The
            // break only leaves the inner loop, but the flag can never become true again.
            foreach (var printerData in _message.PrintersData)
            {
                foreach (var headData in printerData.PrintheadData)
                {
                    if (headData.GetElementList().Count > 0)
                    {
                        messageIsBlank = false;
                        break;
                    }
                }
            }

            // Saving an empty message is refused outright, with no prompt.
            if (messageIsBlank)
            {
                string error_blank_message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_SAVEBLANKMESSAGE");
                GeneralUtility.ShowError(this, error_blank_message);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("MsgBlank", startTime);

            foreach (var printerData in _message.PrintersData)
            {
                var list = printerData.GetElementListWithAutoData();
                int max = printerData.Printer.Configuration.MaxAutoDataCount;

                // A printer maximum of 0 or less disables this check. Example: 5 auto-data
                // elements against a maximum of 4 add one line naming the printer, with 5 and 4.
                if (list.Count > max && max > 0)
                {
                    sb.Append("\r\n");
                    sb.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_PRINTERAUTODATA", printerData.PrinterId, list.Count, max));
                }
            }

            // Every printer is checked before failing, so the error lists each printer that is
            // over its limit.
            if (sb.Length > 0)
            {
                string error_count = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_AUTODATATOOMANY", sb);
                GeneralUtility.ShowError(this, error_count);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("AutoDataTooMany", startTime);

            // The buffer is already empty here, because the previous stage returned when it was
            // not; clearing keeps the stage independent of that.
            sb.Clear();
            foreach (var printerData in _message.PrintersData)
            {
                // Per-printer buffer, so the printer id header is written only when that printer
                // has at least one duplicate.
                StringBuilder tempSB = new StringBuilder();
                List<ElementModel> tempList = new List<ElementModel>();
                foreach (var headData in printerData.PrintheadData)
                {
                    // Only heads whose CopyOfHead is 0 contribute; heads with any other value are
                    // left out of the duplicate search.
                    if (headData.CopyOfHead == 0)
                    {
                        tempList.AddRange(headData.GetElementListWithType(ElementTypeEnum.AutoData));
                    }
                }

                // Pairwise search: each element is compared only with the ones after it, and the
                // break reports it against just the first later element with the same index.
                // Example: three elements that share index 2 give two lines, first with second and
                // second with third.
                for (int i = 0; i < tempList.Count; i++)
                {
                    for (int j = i + 1; j < tempList.Count; j++)
                    {
                        if (tempList[i].AutoDataIndex == tempList[j].AutoDataIndex)
                        {
                            tempSB.Append("\r\n");
                            tempSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_INFO_SAMEADINDEX",
                                                                    tempList[i].PrintheadData.Printhead.DisplayName,
                                                                    tempList[i].Id,
                                                                    tempList[j].PrintheadData.Printhead.DisplayName,
                                                                    tempList[j].Id,
                                                                    tempList[j].AutoDataIndex));
                            break;
                        }
                    }
                }

                if (tempSB.Length > 0)
                {
                    // The header is the printer id in brackets on a new line, followed by that
                    // printer's duplicate lines.
                    sb.Append(string.Format("\r\n[{0}]:", printerData.PrinterId));
                    sb.Append(tempSB);
                }
            }

            // A duplicate in any printer blocks the save.
            if (sb.Length > 0)
            {
                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_INVALIDAUTODATAINDEX", sb.ToString());

                GeneralUtility.ShowError(this, message);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("AutoDataIndexDup", startTime);

            // The buffer is empty on arrival. For each printer, the indexes from 1 to the highest
            // in use are listed, and each used index is removed; whatever remains is a gap.
            // Example: indexes 1, 3 and 5 leave 2 and 4, written as "[printer]: 2, 4". A printer
            // with no auto-data elements has a highest index of 0 and an empty list. Index values
            // of 0 or below are never in the list, so removing them does nothing.
            foreach (var printerData in _message.PrintersData)
            {
                var list = printerData.GetElementListWithAutoData();
                int maxIndex = 0;
                foreach (var barcodeElement in list)
                {
                    if (maxIndex < barcodeElement.AutoDataIndex) maxIndex = barcodeElement.AutoDataIndex;
                }

                var lstIndex = new List<int>();
                for (int i = 1; i <= maxIndex; i++)
                {
                    lstIndex.Add(i);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    lstIndex.Remove(list[i].AutoDataIndex);
                }

                if (lstIndex.Count > 0)
                {
                    sb.Append(string.Format("\r\n[{0}]: ", printerData.PrinterId));
                    for (int i = 0; i < lstIndex.Count; i++)
                    {
                        // Gaps are comma-separated after the printer header.
                        if (i > 0) sb.Append(", ");
                        sb.Append(lstIndex[i].ToString());
                    }
                }
            }

            // Gaps in any printer block the save; the message carries the per-printer lists.
            if (sb.Length > 0)
            {
                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_AUTODATAINDEXSKIPPED", sb.ToString());
                GeneralUtility.ShowError(this, message);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("AutoDataIndexSkip", startTime);

            sb.Clear();
            foreach (var substrateData in _message.Substrates)
            {
                // Elements the message reports as lying outside a substrate are listed under that
                // substrate's name, with a blank line between substrates.
                List<ElementModel> exElements = _message.GetExceedingElements(substrateData);
                if (exElements.Count > 0)
                {
                    if (sb.Length > 0) sb.Append("\n");
                    sb.Append(string.Format("[{0}]\n", substrateData.Name));

                    foreach (var element in exElements)
                    {
                        // Newlines in the data become a visible backslash-n plus a space, so each
                        // element stays on one line of the dialog. Data longer than 40 characters
                        // is cut to 40 followed by "...".
                        string dataString = element.GetDisplayData(Host.Settings.ElementDisplayFormat).Replace("\n", "\\n ");
                        if (dataString.Length > 40) dataString = dataString.Substring(0, 40) + "...";
                        sb.Append(string.Format("* {0}:\t{1}", element.Id, dataString));
                        sb.Append("\n");
                    }
                }
            }

            if (sb.Length > 0)
            {
                // The trailing newline left by the last entry is dropped before the text goes into
                // the resource string. The same trimming is repeated at each later list stage.
                if (sb[sb.Length - 1] == '\n') sb.Remove(sb.Length - 1, 1);

                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_CONFIRM_ELEMENT_TOOLARGE", sb);
                // Elements outside a substrate are only a warning: Yes goes on with the remaining
                // checks, No cancels the save.
                if (!GeneralUtility.YesToPrompt(this, message, true))
                {
                    e.Cancel = true;
                    return;
                }
            }

            DebugInfoCheckTime("ElementExceedSubstrate", startTime);

            sb.Clear();
            // Checks printheads that copy another head's content. The bounding rectangle of all
            // elements on the source head is shifted right by CopyOffset times DpiX, rounded to
            // whole pixels, and must stay inside this head's jet width. Example: an offset of 0.5
            // at 300 dpi shifts by 150, so a source rectangle ending at 900 ends at 1050 and fails
            // against a width of 1000.
            foreach (SubstrateModel substrate in _message.Substrates)
            {
                foreach (var printhead in substrate.Printheads)
                {
                    var headData = _message.GetPrintheadData(printhead);

                    if (headData.IsCopyOfHead)
                    {
                        var orgData = _message.GetCopyOfHeadSourcePrintheadData(printhead);
                        // When no source head is found, the copy head is skipped.
                        if (orgData != null)
                        {
                            var elementsInOrgHead = orgData.GetElementList();
                            System.Drawing.Rectangle rect = orgData.GetBoundsForElements(elementsInOrgHead, true, true);
                            System.Drawing.Size headSize = headData.GetSubstrateJetSize();
                            rect.Offset((int)Math.Round(headData.CopyOffset * headData.DpiX), 0);

                            if (rect.Left < 0 || rect.Right > headSize.Width)
                            {
                                // The view for the failing head supplies the offset text for the
                                // message. The first failing head stops the save without checking
                                // the rest.
                                MessageViewChildForm view = GetMessageView(printhead);

                                string error_count = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_COPYOFHEAD_OFFSET", printhead.Printer.SerialNo, printhead.Index, headData.CopyOfHead, view.GetCopyOffsetString(headData));

                                GeneralUtility.ShowError(this, error_count);
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }
            }

            DebugInfoCheckTime("ElementExceedSubstrateCopyOfHead", startTime);

            foreach (var printerData in _message.PrintersData)
            {
                foreach (var head in printerData.PrintheadData)
                {
                    foreach (var shiftElement in head.ShiftElements)
                    {
                        // Each shift element's start time is validated; the failure reasons are
                        // collected in the errors list and shown as bullet lines.
                        var time = shiftElement.GetStartTime();
                        var errors = new List<string>();
                        if (!ShiftElementModel.ValidateShiftTime(time, errors))
                        {
                            sb.Clear();
                            foreach (var error in errors)
                            {
                                sb.Append("\r\n* " + error);
                            }

                            string error_count = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_INVALIDSHIFTSTARTTIME", shiftElement.Id, sb);
                            // Yes writes the validated time value back with SetStartTime and moves
                            // on to the next shift element; No cancels. Each invalid shift element
                            // therefore gets its own prompt.
                            if (GeneralUtility.YesToPrompt(this, error_count, true))
                            {
                                shiftElement.SetStartTime(time);
                            }
                            else
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }
            }

            DebugInfoCheckTime("ShiftTimeValid", startTime);

            foreach (PrinterData printerData in _message.PrintersData)
            {
                foreach (PrintheadData head in printerData.PrintheadData)
                {
                    foreach (BarcodeElementModel barcode in head.BarcodeElements)
                    {
                        // The first barcode whose data is invalid stops the save, and its
                        // RenderingInfo is shown as the reason.
                        if (!barcode.IsDataValid)
                        {
                            string data = string.Format("{0}: {1}", barcode.Id, barcode.RenderingInfo);
                            GeneralUtility.ShowError(this, data);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }

            DebugInfoCheckTime("BarcodeValid", startTime);

            sb.Clear();

            foreach (PrinterData printerData in _message.PrintersData)
            {
                foreach (PrintheadData head in printerData.PrintheadData)
                {
                    foreach (BarcodeElementModel barcode in head.BarcodeElements)
                    {
                        // Only GS1 barcodes whose setting requires AI flags and that use none of
                        // the three GS1-128 options are examined. Their printer-code data must
                        // contain "^!" or both "(" and ")". Example: "(01)0123" passes, while
                        // "01)0123" and "010123" are listed.
                        if (barcode.IsGS1Barcode())
                        {
                            if (barcode.BarcodeSetting.AIFlagRequired)
                            {
                                if (!barcode.GS1128ConsSmalls && !barcode.GS1128PIATS && !barcode.GS1128UCC128)
                                {
                                    string data = barcode.GetDisplayData(ElementDisplayFormatEnum.PrinterCode);
                                    if (!data.Contains("^!") && (!data.Contains("(") || !data.Contains(")")))
                                    {
                                        // Each line holds the localized printhead info built from
                                        // printer id and head index, then the barcode id and its
                                        // raw data.
                                        sb.Append(string.Format("* [{0}].{1} - {2}\n", ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO", printerData.PrinterId, head.Printhead.Index), barcode.Id, barcode.Data));
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == '\n') sb.Remove(sb.Length - 1, 1);

                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_WARNING_FIXGS1BARCODEAI", sb);
                // Missing AI markers are a warning; Yes saves the barcodes as they are.
                if (!GeneralUtility.YesToPrompt(this, message, true))
                {
                    e.Cancel = true;
                    return;
                }
            }

            DebugInfoCheckTime("GS1BarcodeValid", startTime);

            sb.Clear();

            foreach (PrinterData printerData in _message.PrintersData)
            {
                // Elements that use a database field but report no field in use are listed with
                // head, id and data. The user can still save by answering Yes.
                List<ElementModel> dbFields = printerData.GetElementListWithDBField();

                foreach (ElementModel element in dbFields)
                {
                    if (element.GetDatabaseFieldInUse().Count == 0)
                    {
                        sb.Append(string.Format("* [{0}].{1} - {2}\n", ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO", printerData.PrinterId, element.PrintheadData.Printhead.Index), element.Id, element.Data));
                    }
                }
            }

            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == '\n') sb.Remove(sb.Length - 1, 1);

                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_DBFIELD_NOTSET", sb);
                if (!GeneralUtility.YesToPrompt(this, message, true))
                {
                    e.Cancel = true;
                    return;
                }
            }

            DebugInfoCheckTime("DBFieldValid", startTime);

            sb.Clear();

            // All of these are out parameters filled for each head by the calls below, so their
            // initial zeros are never read.
            int barcodeCount = 0, barcodeLimit = 0, graphicCount = 0, graphicLimit = 0, counterCount = 0, counterLimit = 0,
                dailyCounterCount = 0, dailyCounterLimit = 0, dateTimeCount = 0, dateTimeLimit = 0, shiftCount = 0, shiftLimit = 0,
                voicePickCodeCount = 0, voicePickCodeLimit = 0, calcFieldCount = 0, calcFieldLimit = 0, textCount = 0, textLimit = 0;
            foreach (PrinterData printerData in _message.PrintersData)
            {
                // Indexing [0] needs every printer to have at least one printhead; the same holds
                // for the font and raster-mode checks below.
                PrinterConfigurationModel printerInfo = printerData.PrintheadData[0].Printhead.Printer.Configuration;
                System.Text.StringBuilder tmpSB = new System.Text.StringBuilder();
                foreach (PrintheadData head in printerData.PrintheadData)
                {
                    tmpSB.Clear();
                    List<ElementModel> elements = new List<ElementModel>();
                    // The list handed to the count methods stays empty unless static elements are
                    // saved as a bitmap, in which case the head's static elements are passed in.
                    // The daily-counter call takes no list.
                    if (Host.Settings.SaveStaticElementsBitmap)
                    {
                        elements = head.GetStaticElementList(false, true);
                    }
                    head.GetBarcodeElementCountAndLimit(elements, out barcodeCount, out barcodeLimit);
                    head.GetGraphicElementCountAndLimit(elements, out graphicCount, out graphicLimit);
                    head.GetCounterElementCountAndLimit(elements, out counterCount, out counterLimit);
                    head.GetDailyCounterElementCountAndLimit(out dailyCounterCount, out dailyCounterLimit);
                    head.GetDatetimeElementCountAndLimit(elements, out dateTimeCount, out dateTimeLimit);
                    head.GetShiftElementCountAndLimit(elements, out shiftCount, out shiftLimit);
                    head.GetVoicePickCodeElementCountAndLimit(elements, out voicePickCodeCount, out voicePickCodeLimit);
                    head.GetCalcFieldElementCountAndLimit(elements, out calcFieldCount, out calcFieldLimit);
                    head.GetTextElementCountAndLimit(elements, out textCount, out textLimit);

                    // A limit of 0 or less means no limit for that element type; otherwise a count
                    // above the limit adds one line. Example: 12 text elements against a limit of
                    // 10 add a line.
                    if(textLimit > 0 && textCount > textLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_TEXTELEMENT_COUNT", head.TextElements.Count + head.ParaTextElements.Count, textLimit));
                        tmpSB.Append("\n");
                    }

                    if(counterLimit > 0 && counterCount > counterLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_COUNTERELEMENT_COUNT", head.CounterElements.Count, counterLimit));
                        tmpSB.Append("\n");
                    }

                    if (dailyCounterLimit > 0 && dailyCounterCount > dailyCounterLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_DAILYCOUNTERELEMENT_COUNT", dailyCounterCount, dailyCounterLimit));
                        tmpSB.Append("\n");
                    }

                    if (dateTimeLimit > 0 && dateTimeCount > dateTimeLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_DATETIMEERELEMENT_COUNT", head.DatetimeElements.Count, dateTimeLimit));
                        tmpSB.Append("\n");
                    }
                    if (calcFieldLimit > 0 && calcFieldCount > calcFieldLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_CALCFIELDELEMENT_COUNT", calcFieldCount, calcFieldLimit));
                        tmpSB.Append("\n");
                    }

                    if (voicePickCodeLimit > 0 && voicePickCodeCount > voicePickCodeLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_VPCODEELEMENT_COUNT", voicePickCodeCount, voicePickCodeLimit));
                        tmpSB.Append("\n");
                    }

                    if (shiftLimit > 0 && shiftCount > shiftLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_SHIFTELEMENT_COUNT", head.ShiftElements.Count, shiftLimit));
                        tmpSB.Append("\n");
                    }

                    if (barcodeLimit > 0 && barcodeCount > barcodeLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_BARCODEELEMENT_COUNT", head.BarcodeElements.Count, barcodeLimit));
                        tmpSB.Append("\n");
                    }

                    if (graphicLimit > 0 && graphicCount > graphicLimit)
                    {
                        tmpSB.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_GRAPHICELEMENT_COUNT", head.GraphicElements.Count, graphicLimit));
                        tmpSB.Append("\n");
                    }

                    // Findings for each head go under a bracketed printhead header, with a blank
                    // line between headers. Heads with no findings add nothing.
                    if (tmpSB.Length > 0)
                    {
                        if (sb.Length > 0) sb.Append("\n");
                        sb.Append("[" + ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO", printerData.PrinterId, head.Printhead.Index) + "]");
                        sb.Append("\n");
                        sb.Append(tmpSB);
                    }
                }
            }

            // Too many elements of any type on any head blocks the save.
            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == '\n') sb.Remove(sb.Length - 1, 1);

                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_ELEMENT_TOOMANY", sb);
                GeneralUtility.ShowError(this, message);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("ElementCount", startTime);

            sb.Clear();
            int longTextCount = 0;
            // Maximum length of an element's data, taken from host settings and applied only to
            // printers that have at least one user-data element.
            int xmlLineMaxLength = Host.Settings.MaxXmlDataLength;

            foreach (PrinterData printerData in _message.PrintersData)
            {
                if (printerData.GetElementListWithUserData().Count > 0)
                {
                    foreach (PrintheadData head in printerData.PrintheadData)
                    {
                        foreach (ElementModel element in head.GetElementList())
                        {
                            // Each over-long element is listed with its first 50 characters,
                            // newlines removed, and its full length.
                            if (element.Data.Length > xmlLineMaxLength)
                            {
                                sb.Append(string.Format("* [{0}].{1} - {2}... ({3})\n", ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO", printerData.PrinterId, element.PrintheadData.Printhead.Index), element.Id, element.Data.Substring(0, 50).Replace("\n", string.Empty), element.Data.Length));
                                longTextCount++;
                                // After more than 15 entries, or once the text passes 1000
                                // characters, the break leaves this head's element loop; the head
                                // and printer loops carry on.
                                if (longTextCount > 15 || sb.Length > 1000)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == '\n') sb.Remove(sb.Length - 1, 1);

                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_USERDATA_XMLLINETOOLONG", xmlLineMaxLength, sb);
                GeneralUtility.ShowError(this, message);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("UserDataLine", startTime);

            sb.Clear();

            foreach (PrinterData printerData in _message.PrintersData)
            {
                var printerInfo = printerData.PrintheadData[0].Printhead.Printer.Configuration;
                // The limit comes from the max_fonts key in the configuration's font section and
                // defaults to 20 when the key is absent; 0 or less disables the check. In-use
                // fonts of every type are counted, following the static-bitmap setting.
                int maxFonts = printerInfo.GetIntProperty(PrinterConfigurationModel.FONT_INFORMATION_SECTION, "max_fonts", 20);
                List<FontData> fonts = printerData.GetInUseFontList(FontTypeEnum.Unknown, Host.Settings.SaveStaticElementsBitmap);
                if (maxFonts > 0 && fonts.Count > maxFonts)
                {
                    sb.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_PRINTER_FONT_COUNT", printerData.PrintheadData[0].Printhead.Printer.DisplayInfoName, fonts.Count, maxFonts));
                    sb.Append("\n");
                }
            }

            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == '\n') sb.Remove(sb.Length - 1, 1);

                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_FONT_TOOMANY", sb);
                GeneralUtility.ShowError(this, message);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("FontCount", startTime);

            sb.Clear();

            foreach (PrinterData printerData in _message.PrintersData)
            {
                foreach (PrintheadData head in printerData.PrintheadData)
                {
                    foreach (ElementModel element in head.GetElementList())
                    {
                        string data = element.Data;
                        // Only data containing both braces can hold embedded references. The two
                        // fix calls run in turn on the same data and add the names of problem
                        // references to the shared list. The returned string is kept only in the
                        // local variable; element.Data is not assigned here.
                        if (data.Contains("{") && data.Contains("}"))
                        {
                            var elements = new List<string>();
                            data = element.PrintheadData.FixRecursivelyReferencedElement(data, element, elements);
                            data = element.PrintheadData.FixInvalidEmbeddedElement(data, element, elements);

                            // Any collected reference blocks the save; the message names the
                            // printer serial, head index, element id and the references.
                            if (elements.Count > 0)
                            {
                                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_INVALIDEMBED", printerData.Printer.SerialNo, head.Printhead.Index, element.Id, GeneralUtility.ConcatMultiItems(elements));
                                GeneralUtility.ShowError(this, message);
                                e.Cancel = true;
                                return;
                            }
                        }

                        // An embedded text element with a mask format blocks the save, whether or
                        // not the brace check above ran.
                        var embedList = head.GetEmbeddedElementList(element);
                        foreach (var embeded in embedList)
                        {
                            if (embeded is TextElementModel)
                            {
                                if (!string.IsNullOrEmpty((embeded as TextElementModel).MaskFormat))
                                {
                                    string error = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_MASKFORMATEMBED", printerData.Printer.SerialNo, head.Printhead.Index, embeded.Id, element.Id, element.Data);
                                    GeneralUtility.ShowError(this, error);
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            DebugInfoCheckTime("EmbedNoMaskFmt", startTime);

            // embedded element with level 2 embedded element
            // turn warning into a YES/NO prompt
            sb.Clear();
            // Holds the first element found whose embedded element itself embeds another. The
            // nested breaks stop the search at that first hit, so the prompt names only one
            // element.
            ElementModel askedElement = null;
            foreach (PrinterData printerData in _message.PrintersData)
            {
                // Printers that support second-level embedding are skipped entirely.
                if (printerData.Printer.IsFeatureSupported(PrinterFeatureEnum.EmbedLevel2Support))
                {
                    continue;
                }

                foreach (PrintheadData head in printerData.PrintheadData)
                {
                    foreach (ElementModel element in head.GetElementList())
                    {
                        List<ElementModel> elements = head.GetEmbeddedElementList(element);
                        foreach (ElementModel inner in elements)
                        {
                            if (head.GetEmbeddedElementList(inner).Count > 0)
                            {
                                askedElement = element;
                                sb.Append(string.Format("{0} [{1}: {2}]", element.Data, inner.Id, inner.Data));
                                break;
                            }
                        }
                        if (askedElement != null) break;
                    }
                    if (askedElement != null) break;
                }
                if (askedElement != null) break;
            }

            if (askedElement != null)
            {
                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_LEVEL2EMBED",
                    askedElement.PrintheadData.PrinterData.Printer.SerialNo, askedElement.PrintheadData.Printhead.Index, askedElement.Id,
                    sb);
                // Second-level embedding is a warning; Yes continues.
                if (!GeneralUtility.YesToPrompt(this, message, true))
                {
                    e.Cancel = true;
                    return;
                }
            }

            DebugInfoCheckTime("Level2EmbedSupported", startTime);

            sb.Clear();
            foreach (var substrate in _message.Substrates)
            {
                // A substrate wider than its maximum calculated width fails; a calculated width of
                // 0 or less skips the check. The break stops at the first oversize substrate, so
                // the error names one substrate, with both widths to two decimals.
                double width = substrate.MaximumCalculatedWidth;
                if (substrate.Width > width && width > 0)
                {
                    sb.Append(ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_SUBSTRATE_TOOLARGE", substrate.Name, width.ToString("F2"), substrate.Width.ToString("F2")));
                    sb.Append("\n");
                    break;
                }
            }
            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == '\n') sb.Remove(sb.Length - 1, 1);

                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_SUBSTRATES_TOOLARGE", sb);
                GeneralUtility.ShowError(this, message);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("SubstrateWidth", startTime);

            sb.Clear();

            foreach (var printerData in _message.PrintersData)
            {
                var printer = printerData.PrintheadData[0].Printhead.Printer;
                // Printers that support raster mode must have one chosen. Every such printer left
                // at None is listed, and the save is blocked.
                if (printer.IsFeatureSupported(PrinterFeatureEnum.RasterModeSupport) == true)
                {
                    if (printerData.RasterMode == MessageModel.PrinterData.RasterModeEnum.None)
                    {
                        sb.Append("* " + printer.DisplayInfoName + "\n");
                    }
                }
            }

            if (sb.Length > 0)
            {
                if (sb[sb.Length - 1] == '\n') sb.Remove(sb.Length - 1, 1);

                string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_RASTERMODE_NONE", sb);
                GeneralUtility.ShowError(this, message);
                e.Cancel = true;
                return;
            }

            DebugInfoCheckTime("CIJRasterMode", startTime);

            sb.Clear();
            foreach (var printerData in _message.PrintersData)
            {
                // At most one squid-check element is allowed: per printhead when the printer
                // supports that feature, otherwise per printer. The first count above one blocks
                // the save, with 1 passed as the allowed number.
                if (printerData.Printer.IsFeatureSupported(PrinterFeatureEnum.SquidCheckPerPrinthead) == true)
                {
                    foreach (var head in printerData.PrintheadData)
                    {
                        int squidCheckCount = _message.GetSquidCheckElementListInPrinthead(head).Count;
                        if (squidCheckCount > 1)
                        {
                            string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_TOOMANYSQUIDCHECK", 1, squidCheckCount);
                            GeneralUtility.ShowError(this, message);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else
                {
                    int squidCheckCount = _message.GetSquidCheckElementList(printerData.Printer).Count;
                    if (squidCheckCount > 1)
                    {
                        string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_TOOMANYSQUIDCHECK", 1, squidCheckCount);
                        GeneralUtility.ShowError(this, message);
                        e.Cancel = true;
                        return;
                    }
                }
            }

            DebugInfoCheckTime("SquidCheck>1", startTime);

            sb.Clear();

            foreach (var printerData in _message.PrintersData)
            {
                // Likewise, at most one external verification element is allowed per printer.
                int verificationCount = _message.GetExternalVerificationElementList(printerData.Printer).Count;
                if (verificationCount > 1)
                {
                    string message = ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_TOOMANYEXTVERIFICATION", 1, verificationCount);
                    GeneralUtility.ShowError(this, message);
                    e.Cancel = true;
                    return;
                }
            }

            DebugInfoCheckTime("ExternalVerify>1", startTime);

            // automatic trim leading space for CIJ message
            if (Host.Settings.CIJAutoTrimLeadingSpace)
            {
                // Reached only when every check has passed, so the trim changes only a message
                // whose save goes ahead. Only heads of CIJ printers are trimmed.
                foreach (var substrate in _message.Substrates)
                {
                    foreach (var printhead in substrate.Printheads)
                    {
                        if (printhead.Printer.PrinterType.IsCIJPrinter()) // only CIJ printers are automatically trimmed
                        {
                            var headData = _message.GetPrintheadData(printhead);
                            headData.TrimLeadingSpace();
                        }
                    }
                }
            }

            DebugInfoCheckTime("CIJTrimLeadingSpace", startTime);

            // checking for max speed alert...
            sb.Clear();
            // The speed alert is informational: it offers only OK and never cancels. Ticking its
            // check box stores the option, so the alert is skipped on later saves.
            if (!Host.Settings.GetDonotShowOptionDlg("MaxSpeedAlert"))
            {
                string speedAlert = _message.CheckAndGeneratePrintheadMaxSpeedAlert();
                if (!string.IsNullOrEmpty(speedAlert))
                {
                    bool alertFormDoNotShowMeNextTime = false;
                    // Dialog title, body text with a trailing newline, and check-box text all come
                    // from resources.
                    UIFactory.ShowTaskDialog(this, ThisUtils.GetResourceString("BUTTONTEXT_WARNING"),
                        speedAlert + System.Environment.NewLine, ThisUtils.GetResourceString("BUTTONTEXT_NOTSHOWWARNING"),
                        C1.Win.C1Win7Pack.TaskDialogCommonButtons.OK, C1.Win.C1Win7Pack.TaskDialogCommonIcon.Warning, ref alertFormDoNotShowMeNextTime);
                    if (alertFormDoNotShowMeNextTime) Host.Settings.SetDonotShowOptionDlg("MaxSpeedAlert", true);
                }
            }

            DebugInfoCheckTime("MaxSpeedAlert", startTime);

            // Refreshes element z-order through the first message view, which requires at least
            // one view to exist.
            _messageViews[0].UpdateElementZIndex();

            DebugInfoCheckTime("UpdateZIndex", startTime);
        }
    }
}

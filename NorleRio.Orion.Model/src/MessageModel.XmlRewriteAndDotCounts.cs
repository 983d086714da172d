/*
 * Keeps a message's XML consistent with model changes, estimates ink-limited speeds and dot counts
 * from rendered head bitmaps, and gathers user data and summary details from message files.
 * ReIndexElementInXmlData walks the heads in _printersData and rewrites element indexes, graphic
 * filenames, embedded id references and counter references, then renames the image files in one
 * batch at the end. SaveDataForPrinter reloads a saved file, removes every other printer's data,
 * and calls ChangeSubstratePrinterXmlForPrinter and ChangePrinterDataXmlForPrinter when the target
 * printer's id differs. CheckAndGeneratePrintheadMaxSpeedAlert and CountDotsInMessageBitmap both
 * render each head, count black pixels for up to two running dpis, and keep the heads ordered by
 * printer and head index. In both, a copy-of-head entry reuses its source head's counts.
 * QuickGetMessageInformation extracts a .msg file to a temp folder and reads the first printer
 * that has heads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public partial class MessageModel : IDocument
    {
        /// <summary>
        /// Call this method after reIndexed image to automatically change image filenames and the references in the document.
        /// </summary>
        /// <param name="messageXmlElement">Root element of the message document.</param>
        private bool ReIndexElementInXmlData(XmlElement messageXmlElement)
        {
            string xpath, elementIndex, newElementId, oldElementIdString, newElementIdString, newElementGraphicFileName;
            ElementModel element;
            // These two lists run in parallel: the name at position i in oldFilenameList is
            // renamed to the name at position i in newFilenameList by the batch loop after all
            // heads are done.
            List<string> oldFilenameList = new List<string>(), newFilenameList = new List<string>();

            XmlElement headXmlElement, propXmlElement, elementXmlElement, propGraphicXmlElement;
            XmlNodeList nodeList;
            // This one builder is shared by all heads. It holds the current head's Static Elements
            // text while the embedded ids are replaced.
            StringBuilder staticElementsTextBuilder = new StringBuilder();
            string attributeValueString, elementGraphicFileRelatedFolderName;
            XmlElement nodeElement;

            XmlElement staticElementsXmlElement;


            // iterate elements under every head to do text \escape in static elements and ReIndex in head->element->prop[@name='Graphic']

            foreach (PrinterData printer in _printersData)
            {
                // This folder part depends only on the printer id, so it is computed once per
                // printer and used as the leading part of every new graphic filename below.
                elementGraphicFileRelatedFolderName = ElementModel.GetElementGraphicFileRelatedFolderName(printer.PrinterId);

                foreach (PrintheadData data in printer.PrintheadData)
                {
                    // iterate all elements under this head
                    xpath = string.Format("./printer[@id='{0}']/head[@index='{1}']", printer.PrinterId, data.Printhead.Index);
                    // A head with no matching printer/head node in the XML is skipped completely,
                    // so neither its static text nor its elements are rewritten.
                    headXmlElement = messageXmlElement.SelectSingleNode(xpath) as XmlElement;

                    if (headXmlElement != null)
                    {
                        xpath = "./configuration/prop[@name='Static Elements']";
                        staticElementsXmlElement = headXmlElement.SelectSingleNode(xpath) as XmlElement;
                        // The builder must be cleared here. Otherwise the previous head's text
                        // would be carried over and written into this head's Static Elements
                        // value.
                        staticElementsTextBuilder.Clear();
                        // GetAttribute gives an empty string for a missing attribute, so a prop
                        // without a value leaves the builder empty. That empty text is still
                        // written back at the end.
                        if (staticElementsXmlElement != null && staticElementsXmlElement.GetAttribute("value") != null)
                        {
                            staticElementsTextBuilder.Append(staticElementsXmlElement.GetAttribute("value"));
                        }

                        // Each pair holds an element and its new index. The element's Index
                        // property still holds the old index, which is used to find its node in
                        // the XML.
                        foreach (KeyValuePair<ElementModel, int> elementAndIndex in data.GetReIndexMapping())
                        {
                            element = elementAndIndex.Key;
                            elementIndex = elementAndIndex.Value.ToString();
                            // With prefix Text and new index 3, this gives "Text 3". That is the
                            // form written into counter trigger/reset props and into the new
                            // graphic filename.
                            newElementId = element.ElementIdPrefix + " " + elementAndIndex.Value.ToString();
                            oldElementIdString = element.GetEmbeddedElementIdString();
                            // The old embedded string comes from the element's current index and
                            // the new one from the mapped index, so each pair maps one old
                            // reference to its replacement.
                            newElementIdString = element.GetEmbeddedElementIdString(elementAndIndex.Value);

                            // StringBuilder.Replace changes every occurrence in the head's static
                            // text, and it matches case exactly.
                            staticElementsTextBuilder.Replace(oldElementIdString, newElementIdString);

                            // The node name is the lower-cased prefix and the match is on the old
                            // index attribute, for example ./elements/text[@index='2'] for an
                            // element whose Index is 2.
                            xpath = string.Format("./elements/{0}[@index='{1}']", element.ElementIdPrefix.ToLowerInvariant(), element.Index);
                            elementXmlElement = headXmlElement.SelectSingleNode(xpath) as XmlElement;

                            if (elementXmlElement != null)
                            {
                                // update index
                                elementXmlElement.SetAttribute("index", elementIndex);

                                // rename graphic file and update xml reference to it
                                xpath = "./prop[@name='Graphic' and @value!='']";
                                // The predicate skips Graphic props with an empty value, so
                                // elements without an image get no rename.
                                propGraphicXmlElement = elementXmlElement.SelectSingleNode(xpath) as XmlElement;
                                if (propGraphicXmlElement != null)
                                {
                                    // For example, with folder part F, head index 2 and new id
                                    // "Graphic 5", the new value is "F2_Graphic 5.bmp".
                                    newElementGraphicFileName = string.Format("{0}{1}_{2}.bmp", elementGraphicFileRelatedFolderName, data.Printhead.Index, newElementId);
                                    // Only the reference is changed here. The file on disk is
                                    // queued and renamed later, after every element of every head
                                    // has been processed.
                                    oldFilenameList.Add(propGraphicXmlElement.GetAttribute("value"));
                                    newFilenameList.Add(newElementGraphicFileName);
                                    propGraphicXmlElement.SetAttribute("value", newElementGraphicFileName);
                                }

                                // replace reference of text \escape of this element in all element prop with element id reference (text var too)
                                xpath = string.Format("./elements/*/prop[contains(@value, '{0}')]", oldElementIdString);
                                // The search covers every element under this head, not only the
                                // one being reindexed. XPath contains() matches case exactly,
                                // while the replacement below ignores case.
                                nodeList = headXmlElement.SelectNodes(xpath);
                                foreach (object rawNode in nodeList)
                                {
                                    nodeElement = rawNode as XmlElement;
                                    if (nodeElement != null)
                                    {
                                        // Only the value attribute of each matched prop is
                                        // rewritten; other attributes of the node are left as they
                                        // are.
                                        attributeValueString = GeneralUtility.ReplaceStringIgnoreCase(nodeElement.GetAttribute("value"), oldElementIdString, newElementIdString);
                                        nodeElement.SetAttribute("value", attributeValueString);
                                    }
                                }

                                // replace reference of all Counter Elements that trigger/reset at this element
                                foreach (string counterProp in new string[] { CounterElementModel.PROP_COUNTER_TRIGGER, CounterElementModel.PROP_COUNTER_RESET })
                                {
                                    // look for other counter elements which are triggered or reset by this item
                                    xpath = string.Format("./elements/*/prop[@name='{0}' and @value='{1}']", counterProp, element.Id);
                                    // This matches counter props whose value equals the element's
                                    // Id exactly, as the model currently holds it, among all
                                    // elements of this head.
                                    nodeList = headXmlElement.SelectNodes(xpath);

                                    foreach (object rawNode in nodeList)
                                    {
                                        // set trigger indexes
                                        nodeElement = rawNode as XmlElement;
                                        if (nodeElement != null)
                                        {
                                            // The reference is set to the prefix-and-index form
                                            // built above, for example "Text 3".
                                            nodeElement.SetAttribute("value", newElementId);
                                        }
                                    }
                                }

                            }
                        }

                        // write back staticElementsText back to xml
                        if (staticElementsXmlElement != null)
                        {
                            // The text is written back only when the Static Elements prop exists;
                            // otherwise the builder's contents are dropped.
                            staticElementsXmlElement.SetAttribute("value", staticElementsTextBuilder.ToString());
                        }
                    }
                }
            }

            // batch rename files after iterating all elements so that double replacement could be avoided
            string reindexImagesFolder = _messageFileFolder;
            // Renames run in the order they were queued. The first failure throws, leaving the
            // earlier renames done and the XML already changed.
            for (int i = 0; i < oldFilenameList.Count; i++)
            {
                // Paths are built by plain string joining, so _messageFileFolder has to end with a
                // path separator for the relative names to resolve under it.
                if (!FileIOUtility.RenameFile(reindexImagesFolder + oldFilenameList[i], reindexImagesFolder + newFilenameList[i]))
                {
                    throw new Exception("Failed to rename file name from " + oldFilenameList[i] + " to " + newFilenameList[i] + ".");
                }
            }

            // The method returns true whenever it finishes; any failure comes out as an exception
            // instead.
            return true;
        }

        /// <summary>
        /// Rewrites a saved message file so that it holds only printerId's data, retargeted to
        /// newPrinter when given. It works on the file on disk, not on the in-memory model.
        /// </summary>
        private void SaveDataForPrinter(string fileName, string printerId, PrinterModel newPrinter)
        {
            PrinterModel printer = null;
            // The printer model comes from the first head, in substrate and head order, whose
            // printer id matches printerId ignoring case. The break only leaves the inner loop, so
            // the outer loop checks printer itself.
            foreach (SubstrateModel substrate in PrintNode.Substrates)
            {
                foreach (PrintheadModel printhead in substrate.Printheads)
                {
                    if (printhead.Printer.Id.Equals(printerId, StringComparison.OrdinalIgnoreCase))
                    {
                        printer = printhead.Printer;
                        break;
                    }
                }
                if (printer != null) break;
            }

            XmlDocument document = new XmlDocument();
            // The whole file is loaded into a fresh document. The model's current state is not
            // serialized here; only the pruning and id changes below are applied.
            document.Load(fileName);

            CreateOrUpdateMessageCreatorInfo(document, null);

            XmlElement root = document.DocumentElement;

            XmlNodeList nodes;
            XmlElement element;
            // Substrate references are retargeted only when a new printer is given and its id
            // differs from the current one ignoring case.
            if (newPrinter != null && !newPrinter.Id.Equals(printer.Id, StringComparison.OrdinalIgnoreCase))
            {
                // update printer id and type in substrate printers
                nodes = root.SelectNodes("./printnode/substrate");
                foreach (object rawNode in nodes)
                {
                    element = (XmlElement)rawNode;
                    if (element != null)
                    {
                        ChangeSubstratePrinterXmlForPrinter(element, printer, newPrinter);
                    }
                }
            }

            string id;
            nodes = root.SelectNodes("./printer");
            // The node list is copied to a List first, because nodes are removed from root inside
            // this loop. A list that is still tied to the document could be disturbed by those
            // removals.
            foreach (object rawNode in nodes.Cast<XmlNode>().ToList())
            {
                element = (XmlElement)rawNode;
                if (element != null)
                {
                    id = element.GetAttribute("id");
                    // GetAttribute never returns null. A printer element without an id gives an
                    // empty string, does not match, and is removed below.
                    if (id != null && id.Equals(printerId, StringComparison.OrdinalIgnoreCase))
                    {
                        // change printer id and its heads' printhead type id
                        if (newPrinter != null && !newPrinter.Id.Equals(printer.Id, StringComparison.OrdinalIgnoreCase))
                        {
                            ChangePrinterDataXmlForPrinter(element, printer, newPrinter);
                        }
                    }
                    else
                    {
                        // remove other printer data
                        root.RemoveChild(element);
                    }
                }
            }


            // The result overwrites the same file it was read from.
            document.Save(fileName);

        }

        /// <summary>
        /// Retargets one substrate's printer entries: a printers/printer node with the old id gets
        /// the new id and type. Each of its head children gets the new printer's jets and printhead
        /// type.
        /// </summary>
        private void ChangeSubstratePrinterXmlForPrinter(XmlElement substratePrinterElement, PrinterModel printer, PrinterModel newPrinter)
        {
            string xpath = "./printers/printer";
            XmlNodeList printersNode = substratePrinterElement.SelectNodes(xpath);
            XmlElement printerElement, headElement;
            int index;

            foreach (XmlNode printerNode in printersNode)
            {
                printerElement = printerNode as XmlElement;
                // The id is compared ignoring case, so "P1" and "p1" are treated as the same
                // printer.
                if (printer.Id.Equals(printerElement.GetAttribute("id"), StringComparison.OrdinalIgnoreCase))
                {
                    printerElement.SetAttribute("id", newPrinter.Id);
                    printerElement.SetAttribute("type", newPrinter.PrinterTypeId);
                    if (!newPrinter.SerialNo.Equals(printer.SerialNo, StringComparison.OrdinalIgnoreCase))
                    {
                        printerElement.SetAttribute("sn", printer.SerialNo);    // 2.0 only record SN for clarity, don't really need the update the SN to newPrinter.SerialNo
                    }

                    // Every element child of the printer node is treated as a head and must carry
                    // a numeric index attribute.
                    foreach (XmlNode headNode in printerElement.ChildNodes)
                    {
                        if (headNode is XmlElement)
                        {
                            headElement = headNode as XmlElement;
                            // Head indexes in the XML start at 1, so index="3" becomes 2.
                            // int.Parse throws if the attribute is missing or not a number.
                            index = int.Parse(headElement.GetAttribute("index")) - 1;
                            // If the new printer has fewer heads, the extra heads take head 0's
                            // settings. For example, index="3" on a two-head printer gives 2,
                            // which is not below 2, so Printheads[0] is used.
                            if (index < newPrinter.Printheads.Count)
                            {
                                headElement.SetAttribute("jets", newPrinter.Printheads[index].Jets.ToString());
                                headElement.SetAttribute("type", newPrinter.Printheads[index].PrintheadTypeId);
                            }
                            else
                            {
                                headElement.SetAttribute("jets", newPrinter.Printheads[0].Jets.ToString());
                                headElement.SetAttribute("type", newPrinter.Printheads[0].PrintheadTypeId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retargets a top-level printer data node to newPrinter. It updates the id and serial, the
        /// printer-level type and head count, each head's jets and settings, and the graphic paths
        /// inside it.
        /// </summary>
        private void ChangePrinterDataXmlForPrinter(XmlElement printerDataElement, PrinterModel oldPrinter, PrinterModel newPrinter)
        {
            string xpath;
            XmlNodeList nodes;
            XmlElement element, headElement;
            int index;

            // update printer id, printer type and heads
            string attributeValue, oldGraphicFileName, newGraphicFileName;

            // 2.1: change Multiple Hits if necessary if new printer x hits is less than old printer
            // or new head jets is set higher than the max hits of new printer
            int newPrinterHits = newPrinter.GetMaxXHitsSupported();
            // Both maxima are read once here and used for every head's Multiple Hits prop below.
            int oldPrinterHits = oldPrinter.GetMaxXHitsSupported();

            printerDataElement.SetAttribute("id", newPrinter.Id);
            if (!newPrinter.SerialNo.Equals(oldPrinter.SerialNo, StringComparison.OrdinalIgnoreCase))
            {
                printerDataElement.SetAttribute("sn", oldPrinter.SerialNo);    // 2.0 only record SN for clarity, don't really need the update the SN to newPrinter.SerialNo
            }

            xpath = "./configuration/prop";
            nodes = printerDataElement.SelectNodes(xpath);
            // String != compares case exactly, so a type id that differs only in case still counts
            // as a change and triggers this rewrite.
            if (newPrinter.PrinterTypeId != oldPrinter.PrinterTypeId || newPrinter.Heads != oldPrinter.Heads)
            {
                foreach (XmlNode node in nodes)
                {
                    element = node as XmlElement;
                    // Only the Printer Type and Total Heads props are changed; other printer
                    // configuration props are left as they are.
                    if (element.GetAttribute("name").Equals("Printer Type", StringComparison.OrdinalIgnoreCase)) element.SetAttribute("value", newPrinter.PrinterTypeId);
                    if (element.GetAttribute("name").Equals("Total Heads", StringComparison.OrdinalIgnoreCase)) element.SetAttribute("value", newPrinter.Heads.ToString());
                }
            }

            // These two prefixes drive the static bitmap renames. A value that starts with the old
            // printer's folder part has only that leading part swapped for the new one.
            oldGraphicFileName = ElementModel.GetElementGraphicFileRelatedFolderName(oldPrinter.Id);
            newGraphicFileName = ElementModel.GetElementGraphicFileRelatedFolderName(newPrinter.Id);
            // update head jets and printhead type
            xpath = "./head";
            nodes = printerDataElement.SelectNodes(xpath);
            foreach (XmlNode node in nodes)
            {
                headElement = node as XmlElement;
                // Same 1-based to 0-based mapping as in the substrate update, with head 0 used as
                // the fallback when the new printer has fewer heads.
                index = int.Parse(headElement.GetAttribute("index")) - 1;
                if (index < newPrinter.Printheads.Count) headElement.SetAttribute("jets", newPrinter.Printheads[index].Jets.ToString());
                else headElement.SetAttribute("jets", newPrinter.Printheads[0].Jets.ToString());
                xpath = "./configuration/prop";
                // Reassigning nodes here does not disturb the outer foreach, which keeps the
                // enumerator it took from the earlier head list.
                nodes = headElement.SelectNodes(xpath);
                foreach (XmlNode snode in nodes)
                {
                    element = snode as XmlElement;
                    attributeValue = element.GetAttribute("name");
                    if (attributeValue.Equals(PrintheadData.PROP_PRINTHEAD_TYPE, StringComparison.OrdinalIgnoreCase))
                    {
                        if (index < newPrinter.Printheads.Count) element.SetAttribute("value", newPrinter.Printheads[index].PrintheadTypeId);
                        else element.SetAttribute("value", newPrinter.Printheads[0].PrintheadTypeId);
                    }
                    else if (attributeValue.Equals(PrintheadData.PROP_STATIC_BMP, StringComparison.OrdinalIgnoreCase) ||
                        attributeValue.Equals(PrintheadData.PROP_STATIC_EXT_BMP, StringComparison.OrdinalIgnoreCase))
                    {
                        // if the static elements's file name leads with printer id, change it to new printer id
                        attributeValue = element.GetAttribute("value");
                        // Prefix matching ignores case. A value not under the old printer's folder
                        // part keeps its current name.
                        if (attributeValue.StartsWith(oldGraphicFileName, StringComparison.OrdinalIgnoreCase))
                        {
                            // For example, a value of OLD + "1_static.bmp" becomes NEW +
                            // "1_static.bmp" when OLD is the old prefix and NEW the new one.
                            attributeValue = newGraphicFileName + attributeValue.Substring(oldGraphicFileName.Length);
                            element.SetAttribute("value", attributeValue);
                        }
                    }
                    else if (attributeValue.Equals(PrintheadData.PROP_MULTIPLE_HITS, StringComparison.OrdinalIgnoreCase))
                    {
                        // The setting is looked at only when the new printer supports fewer hits
                        // than the old one. Otherwise it is kept as it is.
                        if (newPrinterHits < oldPrinterHits)
                        {
                            // new printer supports fewer hits, see if x hits needed to be adjusted

                            int jets = 1;
                            // TryParse writes 0 on failure, overwriting the starting 1. An
                            // unreadable value then fails the test below and is left unchanged.
                            int.TryParse(element.GetAttribute("value"), out jets);
                            // With an old maximum of 4 and a new one of 2, a value of 3 is reset
                            // to 1, while 2 and 1 are kept. The reset goes to 1, not to the new
                            // maximum.
                            if (jets > newPrinterHits && jets > 1)
                            {
                                element.SetAttribute("value", "1");
                            }
                        }
                    }
                }
            }

            // update "Source Graphic" and "Graphic" file references

            oldGraphicFileName = ElementModel.GetElementOriginalGraphicFileRelatedFolderName(oldPrinter.Id);
            // Source Graphic values use the "original" folder prefix, while Graphic values use the
            // regular one. The two passes below therefore swap different leading parts.
            newGraphicFileName = ElementModel.GetElementOriginalGraphicFileRelatedFolderName(newPrinter.Id);
            xpath = "./head/elements/*/prop[@name='Source Graphic']";
            // These paths cover element props under every head of this printer, not only the first
            // head.
            nodes = printerDataElement.SelectNodes(xpath);
            foreach (XmlNode node in nodes)
            {
                element = node as XmlElement;
                attributeValue = element.GetAttribute("value");
                if (attributeValue.StartsWith(oldGraphicFileName, StringComparison.OrdinalIgnoreCase))
                {
                    attributeValue = newGraphicFileName + attributeValue.Substring(oldGraphicFileName.Length);
                    element.SetAttribute("value", attributeValue);
                }
            }

            oldGraphicFileName = ElementModel.GetElementGraphicFileRelatedFolderName(oldPrinter.Id);
            newGraphicFileName = ElementModel.GetElementGraphicFileRelatedFolderName(newPrinter.Id);
            xpath = "./head/elements/*/prop[@name='Graphic']";
            nodes = printerDataElement.SelectNodes(xpath);
            foreach (XmlNode node in nodes)
            {
                element = node as XmlElement;
                attributeValue = element.GetAttribute("value");
                if (attributeValue.StartsWith(oldGraphicFileName, StringComparison.OrdinalIgnoreCase))
                {
                    attributeValue = newGraphicFileName + attributeValue.Substring(oldGraphicFileName.Length);
                    element.SetAttribute("value", attributeValue);
                }
            }
        }

        /// <summary>
        /// For each printer, finds the lowest positive ink-limited speed among its heads and
        /// compares it with the printhead type's rated MaxSpeed. It returns a localized alert
        /// listing each printer that is too slow, or an empty string.
        /// </summary>
        public string CheckAndGeneratePrintheadMaxSpeedAlert()
        {
            List<PrintheadBmpDotData> allPrintheadBmpDotsDataList = new List<PrintheadBmpDotData>();
            PrintheadModel printhead;
            PrintheadTypeModel printheadType;
            PrinterTypeModel printerType;
            long bmpDots;
            int multipleHits;
            bool isCpMax150DpiSkipEven = Host.Settings.CPMax150DpiSkipEven;
            int printheadIndex, rowIndex, jetColumnIndex;
            int fillPixelsInMaxRow;
            Rectangle bmpRectangle;
            Bitmap printheadBmp;
            int[] printheadRunningDpiList;
            long[] printheadBmpDotCounts, printheadBmpDotMaxRowCounts;
            int graphicCheckDpiX;
            byte fillCheckBit;
            int[] runningJetDropsPerML;
            PrintheadBmpDotData printheadBmpDotCount, existingPrintheadBmpDotData;
            int printheadListInsertAfterIndexForSamePrinter;
            int existingPrintheadListIndex;

            foreach (SubstrateModel substrate in this.Substrates)
            {
                for (printheadIndex = 0; printheadIndex < substrate.Printheads.Count; printheadIndex++)
                {
                    printhead = substrate.Printheads[printheadIndex];
                    printheadType = printhead.GetPrintheadType();
                    printerType = printhead.Printer.PrinterType;
                    // Heads whose type turns the alert off or has no drop volume data get no entry
                    // at all. They also take no part in combined-bag groups or the per-printer
                    // minimum.
                    if (!printheadType.MaxSpeedAlert || !printheadType.InkDropsPerMLAvailable) continue;

                    multipleHits = GetPrintheadData(printhead).MultipleHits;

                    // The rendered bitmap may be null. In that case every count for the head stays
                    // 0, and later its speed becomes 0 and is ignored.
                    printheadBmp = GeneratePrintheadBitmap(printhead, false, false, true, out bmpRectangle);
                    try
                    {
                        printheadRunningDpiList = printheadType.RunningDpiXList;
                        // The arrays are sized by the running dpi list, but only positions 0 and 1
                        // are ever filled. Any further positions stay 0.
                        printheadBmpDotCounts = new long[printheadRunningDpiList.Length];
                        printheadBmpDotMaxRowCounts = new long[printheadRunningDpiList.Length];

                        if (printheadBmp != null)
                        {
                            fillPixelsInMaxRow = 0;
                            // Position 0 holds the count made with a zero check byte, together
                            // with the black pixel count of the fullest row.
                            bmpDots = MonoBitmapDotMatrixHelper.GetMonoBitmapBlackPixelCount(printheadBmp, 0, true, out fillPixelsInMaxRow);
                            printheadBmpDotCounts[0] = bmpDots;
                            printheadBmpDotMaxRowCounts[0] = fillPixelsInMaxRow;
                            if (printheadRunningDpiList.Length > 1)
                            {
                                fillCheckBit = (byte)(isCpMax150DpiSkipEven ? 0x55 : 0xAA); // for check 1bit per 2 pixels - if isCpMax150DpiSkipEven, then the even pixels will be lit, otherwise, odd pixels will be lit
                                // When the bitmap width is even and the head is on the right side,
                                // the alternating pattern is flipped. For example, 0xAA becomes
                                // 0x55.
                                if (printheadBmp.Width % 2 == 0 && printhead.Printer.Configuration.GetPrintheadSide(printhead.Index) == PrintheadSideEnum.Right)
                                {
                                    fillCheckBit = (byte)~fillCheckBit;
                                }
                                bmpDots = MonoBitmapDotMatrixHelper.GetMonoBitmapBlackPixelCount(printheadBmp, fillCheckBit, true, out fillPixelsInMaxRow);
                                printheadBmpDotCounts[1] = bmpDots;
                                printheadBmpDotMaxRowCounts[1] = fillPixelsInMaxRow;
                            }
                        }
                    }
                    finally
                    {
                        // Disposing in finally releases the bitmap even if counting throws.
                        if (printheadBmp != null) printheadBmp.Dispose();
                    }

                    // bmpDots is reused from here on to hold a drops-per-mL value, not a dot
                    // count.
                    runningJetDropsPerML = printhead.Printer.Configuration.InkDropsPerML;
                    if (runningJetDropsPerML.Length == 0 || printerType.IsDODPrinter())
                    {
                        // The printer configuration's volumes are used unless that list is empty
                        // or the printer is DOD. In either of those cases the printhead type's
                        // volumes are used.
                        runningJetDropsPerML = printheadType.InkDropsPerML;
                    }

                    jetColumnIndex = 1;
                    // The middle entry is taken by integer division: 3 volumes give index 1, and 4
                    // volumes give index 2.
                    bmpDots = runningJetDropsPerML[runningJetDropsPerML.Length / 2]; // default to the middle drop volume
                    if (printerType.IsDODPrinter() && !printerType.IsCIJPrinter())
                    {
                        // jetColumnIndex is reused here to hold the 1-based dot size. Out-of-range
                        // sizes are clamped, so with 3 volumes a size of 0 takes the first and a
                        // size of 5 takes the last.
                        jetColumnIndex = printhead.Printer.Configuration.DotSize;
                        if (jetColumnIndex >= 1 && jetColumnIndex <= runningJetDropsPerML.Length) bmpDots = runningJetDropsPerML[jetColumnIndex - 1];
                        else if (jetColumnIndex < 1) bmpDots = runningJetDropsPerML[0];
                        else bmpDots = runningJetDropsPerML[runningJetDropsPerML.Length - 1];
                    }

                    printheadBmpDotCount = new PrintheadBmpDotData();
                    printheadBmpDotCount.Printhead = printhead;
                    printheadBmpDotCount.XHits = multipleHits;
                    printheadBmpDotCount.DropsPerML = bmpDots;
                    printheadBmpDotCount.BmpDotCounts = printheadBmpDotCounts;
                    printheadBmpDotCount.BmpDotMaxRowCounts = printheadBmpDotMaxRowCounts;

                    // The check dpi starts from the type's native DpiX. It is replaced by the
                    // configured CPMaxDpiX only when the head has several running dpis and that
                    // value is one of them.
                    graphicCheckDpiX = printheadType.GetPrettyDpiX(printheadType.DpiX);
                    if (printheadRunningDpiList.Length > 1 && Array.IndexOf(printheadRunningDpiList, printhead.Printer.Configuration.CPMaxDpiX) >= 0)
                    {
                        graphicCheckDpiX = printhead.Printer.Configuration.CPMaxDpiX;
                    }
                    // DpiXIndex picks which count column gives this head's speed. A dpi not found
                    // in the list falls back to column 0.
                    printheadBmpDotCount.DpiXIndex = Array.IndexOf(printheadType.RunningDpiXList, graphicCheckDpiX);
                    if (printheadBmpDotCount.DpiXIndex < 0) printheadBmpDotCount.DpiXIndex = 0;

                    // insert into bmp list per printer and head index asc
                    printheadListInsertAfterIndexForSamePrinter = allPrintheadBmpDotsDataList.Count;
                    // The scan runs backward to the last entry of the same printer, then steps
                    // back past that printer's higher head indexes. This keeps each printer's
                    // entries together and sorted by head index.
                    for (existingPrintheadListIndex = allPrintheadBmpDotsDataList.Count - 1; existingPrintheadListIndex >= 0; existingPrintheadListIndex--)
                    {
                        if (allPrintheadBmpDotsDataList[existingPrintheadListIndex].Printhead.Printer.Id == printheadBmpDotCount.Printhead.Printer.Id)
                        {
                            while (existingPrintheadListIndex >= 0 && allPrintheadBmpDotsDataList[existingPrintheadListIndex].Printhead.Printer.Id == printheadBmpDotCount.Printhead.Printer.Id && allPrintheadBmpDotsDataList[existingPrintheadListIndex].Printhead.Index > printheadBmpDotCount.Printhead.Index)
                            {
                                existingPrintheadListIndex--;
                            }
                            // For example, with [P1h1, P1h3, P2h1] and P1h2 arriving, the scan
                            // stops at P1h3, steps back to P1h1, and inserts at position 1, giving
                            // [P1h1, P1h2, P1h3, P2h1].
                            printheadListInsertAfterIndexForSamePrinter = (existingPrintheadListIndex + 1);
                            break;
                        }
                    }
                    // Insert is used inside the list. The end position is handled by Add.
                    if (printheadListInsertAfterIndexForSamePrinter < allPrintheadBmpDotsDataList.Count)
                    {
                        allPrintheadBmpDotsDataList.Insert(printheadListInsertAfterIndexForSamePrinter, printheadBmpDotCount);
                    }
                    else
                    {
                        allPrintheadBmpDotsDataList.Add(printheadBmpDotCount);
                    }
                }
            }

            PrintheadData printheadData, existingPrintheadData;

            // assign bmp data to copy of heads first
            for (printheadIndex = 0; printheadIndex < allPrintheadBmpDotsDataList.Count; printheadIndex++)
            {
                printhead = allPrintheadBmpDotsDataList[printheadIndex].Printhead;
                printheadData = GetPrintheadData(allPrintheadBmpDotsDataList[printheadIndex].Printhead);
                if (printheadData.IsCopyOfHead)
                {
                    existingPrintheadData = GetCopyOfHeadSourcePrintheadData(printhead);
                    if (existingPrintheadData != null)
                    {
                        existingPrintheadBmpDotData = PrintheadBmpDotData.GetDataByPrinthead(allPrintheadBmpDotsDataList, existingPrintheadData.Printhead);
                        if (existingPrintheadBmpDotData != null)
                        {
                            allPrintheadBmpDotsDataList[printheadIndex].CopyDataFrom(existingPrintheadBmpDotData, false);
                        }
                    }
                }
            }

            double minSubstrateWidth;
            int existingPrintheadIndex, combinedPrintheadIndex, printsPer500ML;
            float[] runningX500MLSpeeds;

            // Each pass handles one group. A printer that combines ink bags groups all of its next
            // entries, which sit next to each other because of the ordered insert; any other entry
            // forms a group of one. The increment jumps to the entry after the group's end.
            for (rowIndex = 0; rowIndex < allPrintheadBmpDotsDataList.Count; rowIndex = existingPrintheadListIndex, rowIndex++)
            {
                printheadIndex = rowIndex;
                existingPrintheadListIndex = rowIndex;
                if (allPrintheadBmpDotsDataList[rowIndex].Printhead.Printer.Configuration.InkCombineBags)
                {
                    // Group membership here compares Printer object references, while the insert
                    // above compares printer Id strings.
                    while (existingPrintheadListIndex + 1 < allPrintheadBmpDotsDataList.Count && allPrintheadBmpDotsDataList[existingPrintheadListIndex].Printhead.Printer == allPrintheadBmpDotsDataList[existingPrintheadListIndex + 1].Printhead.Printer)
                    {
                        existingPrintheadListIndex++;
                    }
                }
                // The narrowest substrate among the group's heads is used for the whole group's
                // speed.
                minSubstrateWidth = double.MaxValue;
                for (existingPrintheadIndex = printheadIndex; existingPrintheadIndex <= existingPrintheadListIndex; existingPrintheadIndex++)
                {
                    if (GetSubstrate(allPrintheadBmpDotsDataList[existingPrintheadIndex].Printhead).Width < minSubstrateWidth)
                    {
                        minSubstrateWidth = GetSubstrate(allPrintheadBmpDotsDataList[existingPrintheadIndex].Printhead).Width;
                    }
                }

                // The speed array's length comes from the group's first entry. The same array is
                // later given to every entry in the group.
                runningX500MLSpeeds = new float[allPrintheadBmpDotsDataList[rowIndex].BmpDotCounts.Length];
                for (jetColumnIndex = 0; jetColumnIndex < allPrintheadBmpDotsDataList[rowIndex].BmpDotCounts.Length; jetColumnIndex++)
                {
                    bmpDots = 0;
                    for (combinedPrintheadIndex = printheadIndex; combinedPrintheadIndex <= existingPrintheadListIndex; combinedPrintheadIndex++)
                    {
                        // Each head's count is multiplied by its multiple hits and summed over the
                        // group. For example, 1,000 dots at 2 hits plus 500 dots at 1 hit gives
                        // 2,500.
                        bmpDots += (allPrintheadBmpDotsDataList[combinedPrintheadIndex].BmpDotCounts[jetColumnIndex] * allPrintheadBmpDotsDataList[combinedPrintheadIndex].XHits);
                    }
                    if (bmpDots > 0)
                    {
                        // The first entry's drops per mL is used for the whole group. The result
                        // is cut to a whole number: 1,000,000 drops per mL over 200,000 dots gives
                        // 500 × 5, which is 2,500.
                        printsPer500ML = (int)(500f * (float)allPrintheadBmpDotsDataList[rowIndex].DropsPerML / (float)bmpDots);
                        // The speed is computed in float as width × prints / 12 × 60 /
                        // Ink500mlTimeMin. For example, width 10, 2,500 prints and a time of 60
                        // give 25,000 / 12 × 60 / 60, about 2,083.3.
                        runningX500MLSpeeds[jetColumnIndex] = (float)(minSubstrateWidth * printsPer500ML) / 12f * 60f / Host.Settings.Ink500mlTimeMin;
                    }
                    else
                    {
                        // With no dots the speed is 0. The minimum search below ignores 0, so such
                        // a head never causes an alert.
                        runningX500MLSpeeds[jetColumnIndex] = 0;
                    }
                }
                for (existingPrintheadIndex = printheadIndex; existingPrintheadIndex <= existingPrintheadListIndex; existingPrintheadIndex++)
                {
                    // finally assign the converted speeds back
                    allPrintheadBmpDotsDataList[existingPrintheadIndex].MaxSpeed = runningX500MLSpeeds;
                }
            }

            // Keys are printer objects. Each one starts at the rated MaxSpeed of its first head's
            // type and is lowered to the smallest positive estimate among its heads.
            Dictionary<PrinterModel, float> maxSpeedAlertLowestPrintheadMaxSpeedList = new Dictionary<PrinterModel, float>();
            float probablyMaxSpeed, reportedMaxSpeed;
            PrinterModel printer;
            List<string> maxSpeedAlerts;

            foreach (PrintheadBmpDotData printheadDotCount in allPrintheadBmpDotsDataList)
            {
                printer = printheadDotCount.Printhead.Printer;
                if (!maxSpeedAlertLowestPrintheadMaxSpeedList.ContainsKey(printer))
                {
                    reportedMaxSpeed = printheadDotCount.Printhead.GetPrintheadType().MaxSpeed;
                    maxSpeedAlertLowestPrintheadMaxSpeedList.Add(printer, reportedMaxSpeed);
                }

                // Each head is judged only by the speed at its own check dpi column.
                probablyMaxSpeed = printheadDotCount.MaxSpeed[printheadDotCount.DpiXIndex];
                if (probablyMaxSpeed > 0f && probablyMaxSpeed < maxSpeedAlertLowestPrintheadMaxSpeedList[printer])
                {
                    maxSpeedAlertLowestPrintheadMaxSpeedList[printer] = probablyMaxSpeed;
                }
            }

            maxSpeedAlerts = new List<string>();
            foreach (KeyValuePair<PrinterModel, float> printerProbablyMaxSpeedEntry in maxSpeedAlertLowestPrintheadMaxSpeedList)
            {
                // The comparison uses the rated speed of the printer's first head's type. This can
                // differ from the starting value if that printer's heads have different types.
                reportedMaxSpeed = printerProbablyMaxSpeedEntry.Key.Printheads[0].GetPrintheadType().MaxSpeed;
                // An alert needs a gap of more than 0.5. With a rated speed of 100, an estimate of
                // 99.6 gives no alert, while 99.4 does and is shown rounded to one decimal.
                if (printerProbablyMaxSpeedEntry.Value < reportedMaxSpeed && reportedMaxSpeed - printerProbablyMaxSpeedEntry.Value > 0.5f)
                {
                    maxSpeedAlerts.Add(ThisUtils.GetResourceString("MODEL_MESSAGEMODEL_PRINTERMAXSPEED", printerProbablyMaxSpeedEntry.Key.SerialNo, Math.Round((double)printerProbablyMaxSpeedEntry.Value, 1)));
                }
            }

            string alerts = string.Empty;
            if (maxSpeedAlerts.Count > 0)
                alerts = ThisUtils.GetResourceString("MODEL_MESSAGEMODEL_MAXSPEEDALERT", GeneralUtility.ConcatMultiItems(maxSpeedAlerts, "* ", "\n", true));

            return alerts;
        }

        /// <summary>
        /// Clears and refills the caller's lists. Heads are ordered by printer and head index, and
        /// the three lists stay parallel by position. It returns the sum of the first dpi column,
        /// or -1 when no head qualifies.
        /// </summary>
        public long CountDotsInMessageBitmap(List<PrintheadModel> printheads, List<int[]> bmpDotCounts, List<int[]>bmpDotMaxRowCounts)
        {
            // printheads and bmpDotCounts must not be null. bmpDotMaxRowCounts may be null, and
            // then no row maxima are collected.
            printheads.Clear();
            bmpDotCounts.Clear();
            if (bmpDotMaxRowCounts != null) bmpDotMaxRowCounts.Clear();

            int fillPixels, multipleHits;
            bool isCpMax150DpiSkipEven = Host.Settings.CPMax150DpiSkipEven;
            int printheadIndex;
            PrintheadModel printhead;
            PrintheadTypeModel printheadType;
            Rectangle bmpRectangle;
            Bitmap printheadBmp;
            int[] printheadRunningDpiList;
            int[] printheadDotCounts, printheadDotMaxRowCounts;
            int bmpDotMaxRowCount;
            byte fillCheckBit;
            int i, j;

            foreach (SubstrateModel substrate in Substrates)
            {
                for (printheadIndex = 0; printheadIndex < substrate.Printheads.Count; printheadIndex++)
                {
                    printhead = substrate.Printheads[printheadIndex];
                    printheadType = printhead.GetPrintheadType();
                    // Unlike the speed alert, this only needs drop volume data. The type's
                    // MaxSpeedAlert flag does not matter here.
                    if (!printheadType.InkDropsPerMLAvailable) continue;
                    multipleHits = GetPrintheadData(printhead).MultipleHits;

                    printheadBmp = GeneratePrintheadBitmap(printhead, false, false, true, out bmpRectangle);
                    try
                    {
                        printheadRunningDpiList = printheadType.RunningDpiXList;
                        printheadDotCounts = new int[printheadRunningDpiList.Length];
                        printheadDotMaxRowCounts = new int[printheadRunningDpiList.Length];

                        if (printheadBmp != null)
                        {
                            bmpDotMaxRowCount = 0;
                            fillPixels = MonoBitmapDotMatrixHelper.GetMonoBitmapBlackPixelCount(printheadBmp, 0, true, out bmpDotMaxRowCount);
                            // Counts are stored already multiplied by multiple hits, as int. For
                            // example, 1,200 black pixels at 2 hits gives 2,400.
                            printheadDotCounts[0] = multipleHits * fillPixels;
                            printheadDotMaxRowCounts[0] = multipleHits * bmpDotMaxRowCount;
                            if (printheadRunningDpiList.Length > 1)
                            {
                                fillCheckBit = (byte)(isCpMax150DpiSkipEven ? 0x55 : 0xAA); // for check 1bit per 2 pixels - if isCpMax150DpiSkipEven, then the even pixels will be lit, otherwise, odd pixels will be lit
                                if (printheadBmp.Width % 2 == 0 && printhead.Printer.Configuration.GetPrintheadSide(printhead.Index) == PrintheadSideEnum.Right)
                                {
                                    fillCheckBit = (byte)~fillCheckBit;
                                }
                                // The same alternating-pattern count as in the speed alert,
                                // including the flip for right-side heads with an even bitmap
                                // width.
                                fillPixels = MonoBitmapDotMatrixHelper.GetMonoBitmapBlackPixelCount(printheadBmp, fillCheckBit, true, out bmpDotMaxRowCount);
                                printheadDotCounts[1] = multipleHits * fillPixels;
                                printheadDotMaxRowCounts[1] = multipleHits * bmpDotMaxRowCount;
                            }
                        }

                        // insert into bmp list per printer and head index asc
                        j = printheads.Count;
                        // The same backward scan as in the speed alert keeps each printer's heads
                        // together and sorted by head index.
                        for (i = printheads.Count - 1; i >= 0; i--)
                        {
                            if (printheads[i].Printer.Id == printhead.Printer.Id)
                            {
                                while (i >= 0 && printheads[i].Printer.Id == printhead.Printer.Id && printheads[i].Index > printhead.Index)
                                {
                                    i--;
                                }
                                j = (i + 1);
                                break;
                            }
                        }
                        // All three lists are inserted at the same position, so index k in each
                        // refers to the same head.
                        if (j < printheads.Count)
                        {
                            printheads.Insert(j, printhead);
                            bmpDotCounts.Insert(j, printheadDotCounts);
                            if (bmpDotMaxRowCounts != null) bmpDotMaxRowCounts.Insert(j, printheadDotMaxRowCounts);
                        }
                        else
                        {
                            printheads.Add(printhead);
                            bmpDotCounts.Add(printheadDotCounts);
                            if (bmpDotMaxRowCounts != null) bmpDotMaxRowCounts.Add(printheadDotMaxRowCounts);
                        }
                    }
                    finally
                    {
                        if (printheadBmp != null) printheadBmp.Dispose();
                    }
                }
            }

            PrintheadData printheadData, existingPrintheadData;
            int existingPrintheadListIndex;

            // assign bmp data to copy of heads first
            for (printheadIndex = 0; printheadIndex < printheads.Count; printheadIndex++)
            {
                printheadData = GetPrintheadData(printheads[printheadIndex]);
                if (printheadData.IsCopyOfHead)
                {
                    existingPrintheadData = GetCopyOfHeadSourcePrintheadData(printheads[printheadIndex]);
                    if (existingPrintheadData != null)
                    {
                        existingPrintheadListIndex = printheads.IndexOf(existingPrintheadData.Printhead);
                        if (existingPrintheadListIndex >= 0)
                        {
                            // The copy-of-head gets a reference to its source's array, not a copy.
                            // The two entries then share one array instance.
                            bmpDotCounts[printheadIndex] = bmpDotCounts[existingPrintheadListIndex];
                            if (bmpDotMaxRowCounts != null)
                            {
                                bmpDotMaxRowCounts[printheadIndex] = bmpDotMaxRowCounts[existingPrintheadListIndex];
                            }
                        }
                    }
                }
            }

            // -1 means no head qualified, while 0 means heads were found but no dots were counted.
            long bmpDots = -1;
            if (printheads.Count > 0)
            {
                // only count the 1st DPI for now
                bmpDots = 0;
                for (printheadIndex = 0; printheadIndex < printheads.Count; printheadIndex++)
                {
                    // Only column 0 is summed. For example, heads with counts [2400, 1100] and
                    // [600, 300] give 3,000.
                    bmpDots += bmpDotCounts[printheadIndex][0];
                }
            }
            return bmpDots;
        }

        /// <summary>
        /// Collects user data entries in substrate order, then head order, by calling
        /// GetUserDataListForPrinthead for each head.
        /// </summary>
        public List<UserData> GetUserDataList(bool promptFromOrionOnly)
        {
            List<UserData> userDataList = new List<UserData>();

            for (int i = 0; i < Substrates.Count; i++)
            {
                for (int j = 0; j < Substrates[i].Printheads.Count; j++)
                {
                    List<UserData> headUserDataList = GetUserDataListForPrinthead(Substrates[i].Printheads[j], promptFromOrionOnly);
                    userDataList.AddRange(headUserDataList);
                }
            }
            return userDataList;
        }

        private List<UserData> GetUserDataListForPrinthead(PrintheadModel printhead, bool promptFromOrionOnly)
        {
            List<UserData> userDataList = new List<UserData>();
            UserData userData;

            // A head with no print data adds nothing to the list.
            PrintheadData printheadData = GetPrintheadData(printhead);
            if (printheadData != null)
            {
                List<ElementModel> elements = printheadData.GetUserDataElementList();

                foreach (ElementModel element in elements)
                {
                    // When promptFromOrionOnly is false, every user data element is included. When
                    // it is true, only those flagged UserDataPromptFromOrion are included.
                    if (!promptFromOrionOnly || element.UserDataPromptFromOrion)
                    {
                        userData = new UserData(this, printhead, element);
                        userDataList.Add(userData);
                    }
                }
            }

            return userDataList;
        }

        /// <summary>
        /// The result follows the order of messages, and within each message the substrate and head
        /// order of GetUserDataList.
        /// </summary>
        public static List<UserData> GenerateUserDataListForMessages(IList<MessageModel> messages, bool promptFromOrionOnly)
        {
            List<UserData> userDataList = new List<UserData>();

            for (int i = 0; i < messages.Count; i++)
            {
                userDataList.AddRange(messages[i].GetUserDataList(promptFromOrionOnly));
            }

            return userDataList;
        }

        /// <summary>
        /// Quickly extract some information of a message without loading it into memory.
        /// </summary>
        /// <param name="messageFilename">File path/URL of this message.</param>
        /// <param name="printerId">Printer Id of the first printer.</param>
        /// <param name="containsUserData">Does this message contain user data?</param>
        /// <param name="printerConfiguration">Printer configuration</param>
        /// <param name="printheadConfiguration">List of printhead configurations</param>
        /// <param name="userDataList">List of user data, could be null</param>
        /// <param name="elementNameList">List of named elements, could be null</param>
        /// <returns>True if the information was read.</returns>
        public static bool QuickGetMessageInformation(string messageFilename, out string printerId, out bool containsUserData, PropertyList printerConfiguration, IList<PropertyList> printheadConfiguration, IList<PropertyList> userDataList, IList<PropertyList> elementNameList)
        {
            // Every outcome ends in the return at the bottom. Any exception in the try is logged
            // and turns into false.
            bool result = false;

            printerId = string.Empty;
            containsUserData = false;
            if (printerConfiguration != null) printerConfiguration.Reset();
            // userDataList and elementNameList are cleared, but printheadConfiguration is not, so
            // its new entries are added after anything already in it.
            if (userDataList != null) userDataList.Clear(); 
            if (elementNameList != null) elementNameList.Clear();

            try
            {
                // check and extract new format .msg file
                string filesFolder = null;
                // Extraction fills filesFolder through the ref argument. The message XML is then
                // read from that folder.
                if (!StorageAgent.ExtractMessageFiles(messageFilename, ref filesFolder))
                {
                    throw new Exception("Failed to retrieve message file into a temp folder.");
                }

                string tempFileName = filesFolder + MessageModel.MESSAGE_FILE_NAME;

                XmlDocument xmlMessageDoc = new XmlDocument();
                xmlMessageDoc.Load(tempFileName);

                // Only printer nodes with a non-empty id are looked at. Among them, the first one
                // that has at least one head is used, and the loop breaks after it.
                string xpath = "printer[@id != '']";
                XmlNodeList printerElements = xmlMessageDoc.DocumentElement.SelectNodes(xpath);
                XmlNodeList headElements, elementNodes, elementNameNodes;

                for (int i = 0; i < printerElements.Count; i++)
                {
                    XmlElement printerElement = printerElements[i] as XmlElement;

                    headElements = printerElement.SelectNodes("head");
                    if (headElements != null && headElements.Count > 0)
                    {
                        printerId = printerElement.GetAttribute("id");

                        // check if this message contains user data
                        xpath = "head/elements/*[prop[@name='Type' and @value='UserData']]";
                        elementNodes = printerElement.SelectNodes(xpath);
                        containsUserData = elementNodes.Count > 0;

                        if (userDataList != null && containsUserData)
                        {
                            for (int head = 0; head < headElements.Count; head++)
                            { 
                                XmlElement headElement = headElements[head] as XmlElement;
                                string headIndex = headElement.GetAttribute("index");

                                xpath = "elements/*[prop[@name='Type' and @value='UserData']]";
                                elementNodes = headElement.SelectNodes(xpath);

                                foreach (XmlNode node in elementNodes)
                                {
                                    XmlElement nodeElement = node as XmlElement;

                                    // Each user data entry holds the element's own props plus
                                    // added keys. For example, <text index="4"> on head 2 gets
                                    // _head_ "2", _element_ "text", _index_ "4" and _id_ "text 4".
                                    PropertyList userData = new PropertyList();
                                    userData.LoadXmlNode(nodeElement, false);
                                    userData.SetProperty("_head_", headIndex);
                                    userData.SetProperty("_element_", nodeElement.LocalName);
                                    userData.SetProperty("_index_", nodeElement.GetAttribute("index"));
                                    userData.SetProperty("_id_", nodeElement.LocalName + " " + nodeElement.GetAttribute("index"));
                                    if (nodeElement.SelectSingleNode("prop[@name='Name']") != null)
                                    {
                                        // _name_ is set only when the element has a Name prop.
                                        userData.SetProperty("_name_", nodeElement.SelectSingleNode("prop[@name='Name']").Attributes["value"].Value);
                                    }
                                    userDataList.Add(userData);
                                }
                            }
                        }

                        if (elementNameList != null)
                        {
                            for (int head = 0; head < headElements.Count; head++)
                            {
                                XmlElement headElement = headElements[head] as XmlElement;
                                string headIndex = headElement.GetAttribute("index");

                                // Only elements with a non-empty Name are listed, whatever their
                                // type.
                                xpath = "elements/*[prop[@name='Name' and @value!='']]";
                                elementNameNodes = headElement.SelectNodes(xpath);

                                foreach (XmlNode node in elementNameNodes)
                                {
                                    XmlElement nodeElement = node as XmlElement;

                                    PropertyList userData = new PropertyList();
                                    userData.SetProperty("_head_", headIndex);
                                    userData.SetProperty("_id_", nodeElement.LocalName + " " + nodeElement.GetAttribute("index"));
                                    userData.SetProperty("_name_", nodeElement.SelectSingleNode("prop[@name='Name']").Attributes["value"].Value);

                                    elementNameList.Add(userData);
                                }
                            }
                        }

                        if (printerConfiguration != null)
                        {
                            XmlElement printerConfigurationXML = printerElement.SelectSingleNode("configuration") as XmlElement;
                            printerConfiguration.LoadXmlNode(printerConfigurationXML, false);
                        }

                        if (printheadConfiguration != null)
                        {
                            for (int head = 0; head < headElements.Count; head++)
                            {
                                // Each head's entry starts empty, so a head without a
                                // configuration node still gets an entry with its id and
                                // attributes.
                                PropertyList printheadData = new PropertyList("configuration", "index");

                                XmlElement headElement = headElements[head] as XmlElement;

                                xpath = "./configuration";
                                XmlNode configurationXML = headElement.SelectSingleNode(xpath);
                                if (configurationXML != null)
                                {
                                    printheadData.LoadXmlNode(configurationXML, false);
                                }
                                printheadData.Id = headElement.GetAttribute("index");
                                foreach (XmlAttribute attr in headElement.Attributes)
                                {
                                    // Each head attribute is stored under its name with a leading
                                    // "@". For example, index="1" becomes the property "@index"
                                    // with value "1".
                                    printheadData.SetProperty("@" + attr.Name, attr.Value);
                                }

                                printheadConfiguration.Add(printheadData);
                            }
                        }

                        break;
                    }
                }
                // The temp folder is removed after reading, before the missing-printer check.
                FileIOUtility.DeleteFolder(filesFolder);

                // If no printer with heads was found, printerId stays empty. The exception sends
                // control to the catch, so the method returns false.
                if (string.IsNullOrEmpty(printerId))
                {
                    throw new Exception("No printer data found in the message.");
                }

                result = true;
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so callers see only the false result.
                // The out values keep whatever was set before the failure.
                Host.ForceLogRunningStatus(e.ToString(), true);
            }

            return result;
        }
    }
}

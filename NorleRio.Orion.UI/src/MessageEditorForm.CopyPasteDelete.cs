/*
 * Implements clipboard copy and paste of message elements, element deletion, and a few printhead
 * and print-node edits for the message editor. Copy writes the selection to the clipboard as one
 * XML document: a header of per-printhead sections with type, DPI, jets and an optional data
 * source, then one node per element, and it puts any non-Orion graphic files in the clipboard
 * folder. Paste reads that XML and picks a target printhead for each source printhead, either by
 * the same index offset or by stacking jets. It recreates each element through
 * CreateElementFromXmlElement, then rewrites embedded element ids and span ids so the copies refer
 * to each other rather than to the originals. Each change to the model is made inside an
 * UndoManager batch, which is ended when something changed and cancelled otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using C1.Win.C1FlexGrid;
using C1.Win.C1InputPanel;
using C1.Win.C1Ribbon;
using IPAddressControlLib;
using MindFusion.Diagramming;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class MessageEditorForm : Form, IPluginPanelChild, IDocumentView, IZoomView
    {
        /// <summary>
        /// Puts the selection on the clipboard in three formats: the custom "OrionElementSelection"
        /// XML, the same XML as Unicode text, and a bitmap. Any exception, including a failed
        /// graphic file copy, is caught and its message shown, and because the clipboard is only
        /// cleared near the end, a failure leaves the previous clipboard content in place.
        /// </summary>
        public void Copy()
        {
            // The wait cursor is set before the try block and reset after the catch block, so it
            // is restored whether the copy succeeds or throws.
            Cursor = Cursors.WaitCursor;
            try
            {
                List<ElementModel> elements = GetSelectedElements();
                if (elements != null && elements.Count > 0)
                {
                    // Paste remaps embedded ids only through mappings for elements it has already
                    // created, so the order written here decides which references in the pasted
                    // elements are rewritten.
                    List<ElementModel> elementsToProcess = SortElementsEmbeddedAhead(elements);
                    elementsToProcess = SortElementsByAutoDataIndex(elementsToProcess);
                    MessageViewChildForm view = SelectedView;
                    string folder = Host.ClipboardGraphicFolder;
                    // The clipboard graphic folder is emptied on every copy, so it holds only the
                    // graphics of this selection; its path is recorded in the MessageFolder
                    // attribute so that paste can find the files.
                    FileIOUtility.DeleteFolder(folder);
                    
                    // header part
                    int startPrintheadIndex = Int32.MaxValue;
                    int endPrintheadIndex = 0;
                    int printheadCount = 0;
                    foreach (ElementModel element in elementsToProcess)
                    {
                        int index = view.GetPrintheadDataIndex(element.PrintheadData);
                        if (startPrintheadIndex > index) startPrintheadIndex = index;
                        if (endPrintheadIndex < index) endPrintheadIndex = index;
                    }
                    printheadCount = endPrintheadIndex - startPrintheadIndex + 1;
                    #region header xml
                    // Build the XML data
                    // Sections for printhead data are 'printhead', 'datasource'
                    XmlSetting xmlSetting = new XmlSetting("copy", "section", "prop", "id");
                    // Each printhead in the range gets a "$Printhead.N" section with its type, DPI
                    // and jet count, which paste uses to stack elements by jets and to rescale
                    // between printhead types. A "$DataSource.N" section is added only when that
                    // printer has a data source.
                    for (int i = 0; i < printheadCount; i++)
                    {
                        PropertyList printheadSourceProp = new PropertyList();
                        printheadSourceProp.Id = "$Printhead." + (startPrintheadIndex + i).ToString();
                        
                        MessageModel.PrintheadData printheadData = view.GetPrintheadDataByIndex(startPrintheadIndex + i);

                        printheadSourceProp.SetProperty("Type", printheadData.Printhead.PrintheadTypeId);
                        printheadSourceProp.SetProperty("DpiX", printheadData.DpiX);
                        printheadSourceProp.SetProperty("DpiY", printheadData.DpiY);
                        printheadSourceProp.SetProperty("Jets", printheadData.Printhead.Jets);
                        xmlSetting.AddItem(printheadSourceProp);

                        if (printheadData.PrinterData.DataSource != null)
                        {
                            printheadSourceProp = printheadData.PrinterData.DataSource.SaveData();
                            printheadSourceProp.Id = "$DataSource." + (startPrintheadIndex + i).ToString();
                            // The tag is set to "section" so that the data source node gets the
                            // same element name that Paste's "//section[@id=...]" XPath searches
                            // for.
                            printheadSourceProp.Tag = "section";
                            xmlSetting.AddItem(printheadSourceProp);
                        }
                    }

                    // create element info xml
                    XmlDocument xd = XmlHelper.CreateXmlDocument(true, "orion.elements", null);             
                    XmlElement rootElement = xd.DocumentElement;
                    // DocId and SubstrateIndex let paste tell whether it is pasting back into the
                    // same document and view, in which case copies are offset next to the
                    // originals. The printhead range bounds paste's header loop.
                    rootElement.SetAttribute("DocId", _message.GetDocumentId());
                    rootElement.SetAttribute("SubstrateIndex", _selectedViewIndex.ToString());
                    rootElement.SetAttribute("StartPrintheadIndex", startPrintheadIndex.ToString());
                    rootElement.SetAttribute("EndPrintheadIndex", endPrintheadIndex.ToString());
                    rootElement.SetAttribute("MessageFolder", folder);
                    foreach (PropertyList sectionSourceProp in xmlSetting.Sections)
                    {
                        XmlElement node = sectionSourceProp.SaveXmlElement(xd);
                        rootElement.AppendChild(node);
                    }
                    #endregion
                    #region element info xmls
                    xmlSetting.Reset();
                    int minPrintheadIndex = 65535;
                    foreach (ElementModel element in elementsToProcess)
                    {
                        PropertyList elementSourceProp = element.SaveData(true);             
                        int printheadDataIndex = view.GetPrintheadDataIndex(element.PrintheadData);
                        if(startPrintheadIndex > printheadDataIndex) startPrintheadIndex = printheadDataIndex;
                        if(endPrintheadIndex < printheadDataIndex) endPrintheadIndex = printheadDataIndex;

                        // $select_index is the element's position in the original selection, not
                        // its place in the sorted order, and paste stores each new element at that
                        // slot so the pasted selection keeps the same order. $id is the source id
                        // that paste maps to the new element's id.
                        elementSourceProp.SetProperty("$printheaddata_index", printheadDataIndex);
                        elementSourceProp.SetProperty("$select_index", elements.IndexOf(element));
                        elementSourceProp.SetProperty("$id", element.GetEmbeddedElementIdString());

                        if (minPrintheadIndex > printheadDataIndex)
                        {
                            minPrintheadIndex = printheadDataIndex;
                        }

                        // Get the corresponding font to go with a text element
                        XmlElement xmlFontElement = null;
                        // A text element gets its font as a nested "fontdata" child node, which
                        // CreateElementFromXmlElement looks for with "./fontdata" and uses to
                        // restore the font.
                        if (element is TextElementModel)
                        {
                            FontData font = (element as TextElementModel).FontData;
                            PropertyList fontSourceProp = font.SaveData();
                            fontSourceProp.Tag = "fontdata";
                            xmlFontElement = fontSourceProp.SaveXmlElement(xd);
                        }
                        // Put the associated graphic in the clipboard folder
                        else if (element is GraphicElementModel)
                        {
                            GraphicElementModel graphic = element as GraphicElementModel;
                            // Only non-Orion graphics have a file to carry: the file is copied
                            // under its source file name into the clipboard folder. A failed copy
                            // throws, which aborts the whole copy before the clipboard is touched.
                            if (!graphic.IsOrionGraphic)
                            {
                                string sourceFile = graphic.MessageFileFolder + graphic.SourceGraphicFileName;
                                string targetFile = folder + graphic.SourceGraphicFileName;
                                if (!FileIOUtility.TrySafeCopyFile(sourceFile, targetFile))
                                {
                                    throw new Exception(ThisUtils.GetResourceString("MESSAGEEDITOR_ERROR_SAVEGRAPHICTOCLIPBOARD", graphic.Id));
                                }
                            }
                        }

                        XmlElement xmlElement = elementSourceProp.SaveXmlElement(xd);
                        if(xmlFontElement != null) xmlElement.AppendChild(xmlFontElement);
                        rootElement.AppendChild(xmlElement);
                    }
                    #endregion
                    #region Generate an image of the active element's DPI
                    ElementModel activeElement = GetActiveElement();
                    // The bitmap includes only elements whose DPI, rounded to whole numbers and
                    // formatted as text, matches the active element's. For example, 300.4 x 300
                    // and 300 x 300 both give "300x300" and go into the same image. The original
                    // selection list is used here, not the sorted one.
                    string dpiSingleValue = string.Format("{0}x{1}", Math.Round(activeElement.PrintheadData.DpiX, 0), Math.Round(activeElement.PrintheadData.DpiY, 0));
                    List<ElementModel> elementsSameDpi = new List<ElementModel>();
                    foreach (ElementModel element in elements)
                    {
                        if (dpiSingleValue == string.Format("{0}x{1}", Math.Round(element.PrintheadData.DpiX, 0), Math.Round(element.PrintheadData.DpiY, 0)))
                        {
                            elementsSameDpi.Add(element);
                        }
                    }

                    Bitmap imageBitmap = _message.GenerateElementsBitmap(elementsSameDpi, false);
                    #endregion

                    DataObject dataObject = new DataObject();
                    dataObject.SetData("OrionElementSelection", xd.OuterXml);
                    dataObject.SetData(DataFormats.UnicodeText, xd.OuterXml);
                    // A null bitmap from GenerateElementsBitmap leaves the clipboard with the two
                    // text formats only.
                    if (imageBitmap != null) dataObject.SetData(DataFormats.Bitmap, imageBitmap);

                    Clipboard.Clear();
                    // Passing false means the data object is not kept on the clipboard after the
                    // application exits.
                    Clipboard.SetDataObject(dataObject, false);

                    NotifyDocumentInternalSelectionChanged(this);
                }
            }
            catch (Exception ex)
            {
                // Exceptions with an empty message are swallowed without showing a dialog.
                if (!String.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Recreates the clipboard elements in the current view. mouseLocation is honoured only
        /// when the clipboard holds a single element node. scaleMode controls rescaling between
        /// different printhead types, and forceByJets starts in jet-stacking mode instead of
        /// mapping by index offset.
        /// </summary>
        public void Paste(Point mouseLocation, MessageAutoScaleModeEnum scaleMode, bool forceByJets)
        {
            if (IsClipboardDataAvailable())
            {
                // Only the custom format is read; the Unicode text and bitmap that Copy also
                // writes are ignored here.
                object oList = Clipboard.GetData("OrionElementSelection");
                if (oList != null)
                {
                    // Current mesage/view/Printhead/Substrate
                    MessageViewChildForm currentView = SelectedView;

                    // Get all elements in clipboard at once
                    string xmlStr = oList as string;
                    XmlDocument xsResults = new XmlDocument();
                    // With no XmlResolver, loading the clipboard text resolves no external DTDs or
                    // entities.
                    xsResults.XmlResolver = null;
                    xsResults.LoadXml(xmlStr);
                    XmlElement rootSourceElement = xsResults.DocumentElement;

                    #region header part
                    // Header part reading
                    string sourceDocId = rootSourceElement.GetAttribute("DocId");
                    int sourceSubstrateIndex = 0;
                    int startPrintheadIndex = 0;
                    int endPrintheadIndex = 0;
                    // A missing or non-numeric header attribute leaves the value at 0.
                    Int32.TryParse(rootSourceElement.GetAttribute("SubstrateIndex"), out sourceSubstrateIndex);
                    Int32.TryParse(rootSourceElement.GetAttribute("StartPrintheadIndex"), out startPrintheadIndex);
                    Int32.TryParse(rootSourceElement.GetAttribute("EndPrintheadIndex"), out endPrintheadIndex);
                    string messageFolder = rootSourceElement.GetAttribute("MessageFolder");

                    // printhead 
                    Dictionary<int, PropertyList> dicPrintheadProperties = new Dictionary<int, PropertyList>();
                    Dictionary<int, PropertyList> dicDataSourceProperties = new Dictionary<int, PropertyList>();
                    // Each header section is parsed into a PropertyList keyed by its printhead
                    // index and then removed from the root. This removal matters: the later loops
                    // over ChildNodes then see only element nodes, and the size of addedList
                    // matches them.
                    for (int i = startPrintheadIndex; i <= endPrintheadIndex; i++)
                    {
                        string xpath = string.Format("//section[@id='$Printhead.{0}']", i);
                        XmlNode xnPh = rootSourceElement.SelectSingleNode(xpath);
                        if (xnPh != null)
                        {
                            PropertyList ph = new PropertyList("section", "id", "prop");
                            ph.LoadXml(xnPh.OuterXml);
                            dicPrintheadProperties.Add(i, ph);
                            rootSourceElement.RemoveChild(xnPh);
                        }

                        xpath = string.Format("//section[@id='$DataSource.{0}']", i);
                        xnPh = rootSourceElement.SelectSingleNode(xpath);
                        if (xnPh != null)
                        {
                            PropertyList ds = new PropertyList("section", "id", "prop");
                            ds.LoadXml(xnPh.OuterXml);
                            dicDataSourceProperties.Add(i, ds);
                            rootSourceElement.RemoveChild(xnPh);
                        }
                    }

                    // Picks a target printhead and a vertical jet offset for each source
                    // printhead. In index mode, source i goes to the printhead at the same offset
                    // from the selected one; for example, source 2..4 with printhead 0 selected
                    // maps to 0, 1 and 2. When the view runs out of printheads, the last printhead
                    // is used and jet stacking takes over for the rest.
                    Dictionary<int, MessageModel.PrintheadData> dicTargetPrintheadData = new Dictionary<int, MessageModel.PrintheadData>();
                    Dictionary<int, int> dicPrintheadMoveJet = new Dictionary<int, int>();
                    bool byJets = forceByJets;
                    int targetPrintheadIndex = currentView.SelectedPrintheadIndex;
                    MessageModel.PrintheadData targetPrintheadData = currentView.SelectedPrintheadData;

                    int jetMoveStepBase = 0;
                    for (int i = startPrintheadIndex; i <= endPrintheadIndex; i++)
                    {
                        MessageModel.PrintheadData previousPhd = targetPrintheadData;
                        // The source jet count from the header; 0 when the property is absent,
                        // which also disables the overflow check below.
                        int sourceJets = dicPrintheadProperties[i].GetIntProperty("Jets", 0); 
                        if (!byJets)
                        {
                            targetPrintheadIndex = i - startPrintheadIndex + currentView.SelectedPrintheadIndex;
                            targetPrintheadData = currentView.GetPrintheadDataByIndex(targetPrintheadIndex);
                            if (targetPrintheadData == null)
                            {
                                targetPrintheadIndex = currentView.GetPrintheadDataCount() - 1;
                                targetPrintheadData = currentView.GetPrintheadDataByIndex(targetPrintheadIndex);
                                byJets = true;
                            }
                        }

                        // In jet mode, jetMoveStepBase is the sum of the jets of the earlier
                        // source printheads stacked on the same target, and the next block may
                        // overlap the one above by an eighth of its own jets. For example, with a
                        // 128-jet target and 64-jet sources: the first block gets offset 0; the
                        // second has 64+64-8=120, which fits, so it gets offset 64; the third has
                        // 128+64-8=184, which exceeds 128, so it moves to the next printhead.
                        if (byJets)
                        {
                            if (sourceJets > 0 && jetMoveStepBase > 0)
                            {
                                if (jetMoveStepBase + sourceJets - (sourceJets / 8) > targetPrintheadData.Jets)
                                {
                                    targetPrintheadIndex++;
                                    targetPrintheadData = currentView.GetPrintheadDataByIndex(targetPrintheadIndex);
                                    if (targetPrintheadData == null)
                                    {
                                        targetPrintheadIndex = currentView.GetPrintheadDataCount() - 1;
                                        targetPrintheadData = currentView.GetPrintheadDataByIndex(targetPrintheadIndex);
                                        // With no further printhead and the same target as before,
                                        // the block is pinned to the bottom of the target instead.
                                        // For example, 128 jets minus 64 source jets gives offset
                                        // 64, and the value is clamped at 0 when the source is
                                        // taller than the target.
                                        if (targetPrintheadData == previousPhd)
                                        {
                                            jetMoveStepBase = targetPrintheadData.Jets - sourceJets;
                                            if (jetMoveStepBase < 0) jetMoveStepBase = 0;
                                        }
                                    }
                                }
                            }
                        }

                        // A change of target printhead restarts the offset at the top of the new
                        // printhead.
                        if (previousPhd != targetPrintheadData)
                        {
                            jetMoveStepBase = 0;
                        }
                        dicTargetPrintheadData.Add(i, targetPrintheadData);
                        dicPrintheadMoveJet.Add(i, jetMoveStepBase);

                        // The offset accumulates after it is recorded, so it applies to the next
                        // source printhead, not to this one.
                        jetMoveStepBase = jetMoveStepBase + sourceJets;
                    }
                    #endregion

                    // All additions are recorded as one undo step together with the clipboard XML.
                    // The batch is ended only if at least one element was added, and cancelled
                    // otherwise.
                    UndoManager.BeginBatchRecord(ActionTypeEnum.AddElement, null, xmlStr, null);
                    List<ElementModel> addedList = new List<ElementModel>();
                    // One null slot per remaining child node lets each new element be stored at
                    // its $select_index. Slots that stay empty are removed afterwards.
                    foreach (XmlNode xn in rootSourceElement.ChildNodes)
                    {
                        addedList.Add(null);
                    }

                    // Mapping the element id. Source element id -> target element id
                    Dictionary<string, string> dicElementIdMapper = new Dictionary<string, string>(); 
                    Dictionary<string, string> dicSpanIdMapper = new Dictionary<string, string>();

                    // Process each element
                    foreach (XmlNode xn in rootSourceElement.ChildNodes)
                    {
                        // Non-element nodes such as whitespace are skipped.
                        if (xn is XmlElement)
                        {
                            PropertyList sourceProp = new PropertyList();
                            sourceProp.LoadXmlNode(xn, false);
                            int phIndex = sourceProp.GetIntProperty("$printheaddata_index", startPrintheadIndex);

                            targetPrintheadData = dicTargetPrintheadData[phIndex];
                            jetMoveStepBase = dicPrintheadMoveJet[phIndex];
                            // The target can be null when the view returned no printhead data for
                            // the chosen index; elements for it are skipped.
                            if (targetPrintheadData != null)
                            {
                                PropertyList printhead = null;
                                dicDataSourceProperties.TryGetValue(endPrintheadIndex, out printhead);
                                ElementModel newCreatedElement = CreateElementFromXmlElement(xn, targetPrintheadData, messageFolder, printhead);
                                // CreateElementFromXmlElement has already shown any error; the
                                // element is skipped and its slot stays null.
                                if (newCreatedElement == null)
                                {
                                    continue;
                                }

                                Point location = newCreatedElement.Location;
                                // addedList has one slot per element node, so this is true only
                                // when the clipboard holds exactly one element.
                                if (addedList.Count == 1) // Only one element to paster. mouse location is only for this case.
                                {
                                    if (mouseLocation != _UNDEFINED_LOCATION)
                                    {
                                        location = mouseLocation;
                                    }
                                }

                                // An element with no defined location gets the next free location
                                // on its target printhead.
                                if (location == _UNDEFINED_LOCATION)
                                {
                                    location = targetPrintheadData.GetNextElementLocation();
                                }
                                else
                                {
                                    // When pasting into the same document, view and printhead
                                    // index, the copy is offset diagonally so it does not cover
                                    // the original: by 1,1 when DotScale is above 1 and by 10,10
                                    // otherwise. In every other case it is shifted down by the jet
                                    // offset computed for its source printhead.
                                    if (sourceDocId == _message.GetDocumentId() && 
                                        sourceSubstrateIndex == _selectedViewIndex &&
                                        phIndex == currentView.GetPrintheadDataIndex(targetPrintheadData))
                                    {
                                        // Place the copied element right by the originals if possible.
                                        if(newCreatedElement.PrintheadData.DotScale > 1) location.Offset(1, 1);
                                        else location.Offset(10, 10);
                                    }
                                    else
                                    {
                                        location.Offset(0, jetMoveStepBase);
                                    }
                                }

                                PropertyList phProp = dicPrintheadProperties[phIndex];
                                string phType = phProp.GetProperty("Type", string.Empty);
                                PrintheadTypeModel pt = Host.PrintheadTypeManagerInstance.GetItem(phType);
                                // Rescaling happens only when scaling is on, the source printhead
                                // type is known to the manager, and it differs from the target
                                // type, ignoring case. The source DPI and jets come from the
                                // header, falling back to that type's defaults, and the new
                                // location is passed in through the bound.
                                if (scaleMode != MessageAutoScaleModeEnum.AutoScaleOff &&  pt != null && 
                                    !phType.Equals(targetPrintheadData.Printhead.PrintheadTypeId, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    float dpiX = phProp.GetFloatProperty("DpiX", pt.DpiX);
                                    float dpiY = phProp.GetFloatProperty("DpiY", pt.DpiY);
                                    int jets = phProp.GetIntProperty("Jets", pt.Jets);

                                    Rectangle bound = new Rectangle(location, newCreatedElement.Bound.Size);
                                    targetPrintheadData.ScaleElementFromPrinthead(dpiX, dpiY, jets, newCreatedElement, bound, scaleMode);
                                }
                                else
                                {
                                    // Place the new element to actual location.
                                    if(location != newCreatedElement.Location) newCreatedElement.Location = location;
                                }

                                #region embedded elements
                                // embedded element
                                string srcElementId = sourceProp.GetProperty("$id", string.Empty);
                                int addedIndex = sourceProp.GetIntProperty("$select_index", -1);

                                // Copy writes the selection position for every element; a missing
                                // value (-1) means the element is created but never added.
                                if (addedIndex >= 0)
                                {
                                    // Rewrites embedded ids in this element's data using the
                                    // mappings of elements already pasted from the same source
                                    // printhead.
                                    UpdateEmbeddedElementId(newCreatedElement, dicElementIdMapper, phIndex);
                                    #region span id
                                    string spanId = newCreatedElement.SpanId;
                                    if (!string.IsNullOrEmpty(spanId))
                                    {
                                        if (!dicSpanIdMapper.ContainsKey(spanId))
                                        {
                                            dicSpanIdMapper.Add(spanId, GeneralUtility.GenerateGUID());
                                        }
                                        newCreatedElement.SpanId = dicSpanIdMapper[spanId];
                                    }
                                    #endregion

                                    // When the target already has a split element with the same
                                    // span at the same location, the new element is not added, and
                                    // its source id maps to the existing element's id. Otherwise
                                    // it is added, and it fills its slot only if AddElement
                                    // reports success.
                                    ElementModel splitElement = targetPrintheadData.FindSplitElementBySpanId(newCreatedElement);
                                    string newId;
                                    if (splitElement == null || splitElement.Location != newCreatedElement.Location)
                                    {
                                        if (targetPrintheadData.AddElement(newCreatedElement, true))
                                        {
                                            addedList[addedIndex] = newCreatedElement;
                                        }
                                        newId = newCreatedElement.GetEmbeddedElementIdString();
                                    }
                                    else
                                    {
                                        newId = splitElement.GetEmbeddedElementIdString();
                                    }
                                    dicElementIdMapper.Add(phIndex + srcElementId, newId);
                                }
                                #endregion
                            }
                        }
                    }

                    // Remove the uncreated element
                    for (int i = addedList.Count - 1; i >= 0; i--)
                    {
                        if (addedList[i] == null) addedList.RemoveAt(i);
                    }

                    // embedded span element
                    // element without created embedded element is removed from span.
                    foreach (ElementModel em in addedList)
                    {
                        if (!string.IsNullOrEmpty(em.SpanId))
                        {
                            if (em.PrintheadData.FindSplitElementBySpanId(em) == null)
                            {
                                em.SpanId = string.Empty;
                            }
                        }
                    }

                    // The pasted elements become the new selection; when nothing was added, the
                    // undo batch is cancelled.
                    if (addedList.Count > 0)
                    {
                        UndoManager.EndBatchRecord();
                        currentView.SelectElements(addedList);
                    }
                    else
                    {
                        UndoManager.CancelBatchRecord();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each embedded id found in the element's data with its mapped new id. Ids with
        /// no mapping are left as they are. The method returns early when there are no mappings or
        /// no embedded ids.
        /// </summary>
        private void UpdateEmbeddedElementId(ElementModel element, IDictionary<string, string> elementIdMapper, int srcPrintheadIndex)
        {
            if (elementIdMapper.Count == 0) return;
            List<string> embeddedElementList = ElementModel.GetEmbeddedElementList(element.Data);
            if (embeddedElementList.Count == 0) return;

            // After sorting, an id that extends another id with the same prefix sorts after it, so
            // walking the list backwards replaces the longer id before the shorter one can match
            // inside it.
            embeddedElementList.Sort();
            string srcId, srcIdPrintheadPrefixed;
            string newData = element.Data;
            for (int i = embeddedElementList.Count - 1; i >= 0; i--)
            {
                // Update elements with unique id
                srcId = embeddedElementList[i];
                srcIdPrintheadPrefixed = srcPrintheadIndex + srcId;
                if (elementIdMapper.ContainsKey(srcIdPrintheadPrefixed))
                {
                    newData = newData.Replace(srcId, elementIdMapper[srcIdPrintheadPrefixed]);
                }
            }
            element.Data = newData;
        }

        /// <summary>
        /// Builds a new element from one clipboard node for the given printhead. The model class is
        /// chosen by comparing the node tag with each model's IdPrefix, ignoring case, and an
        /// unknown tag throws NotSupportedException. Every exception is caught and shown, and the
        /// method then returns null.
        /// </summary>
        private ElementModel CreateElementFromXmlElement(XmlNode elementXmlNode, 
            MessageModel.PrintheadData printheadData, string messageFileFolder, PropertyList srcDataSource)
        {
            PropertyList properties = new PropertyList();
            properties.SectionIDAttributeName = "index";
            properties.LoadXmlNode(elementXmlNode, false);
            // The clipboard data source is copied, with a fresh GUID, to the target printer only
            // when that printer has none, so an existing data source is never replaced.
            if (srcDataSource != null && printheadData.PrinterData.DataSource == null)
            {
                DataSourceModel ds = new DataSourceModel();
                ds.LoadData(srcDataSource);
                ds.Id = GeneralUtility.GenerateGUID();
                printheadData.PrinterData.DataSource = ds;
            }
            // The copy-only index properties are stripped before LoadData so they are not stored
            // on the new element.
            properties.RemoveProperty("$printheaddata_index");
            properties.RemoveProperty("$select_index");
            FontData fd = null;
            // The human-readable text height defaults to 32 unless the node has a fontdata child
            // with a Height; it is passed to barcode elements as $hrtext_height.
            int hrTextHeight = 32;
            XmlNode fontNode = elementXmlNode.SelectSingleNode("./fontdata");
            if (fontNode != null)
            {
                PropertyList fontSourceProp = new PropertyList();
                fontSourceProp.LoadXmlNode(fontNode, false);
                hrTextHeight = fontSourceProp.GetIntProperty("Height", hrTextHeight);
                fd = new FontData();
                fd.LoadData(fontSourceProp);
            }

            ElementModel newCreatedElement = null;
            try
            {                
                string tag = properties.Tag.ToLowerInvariant();
                if (tag.Equals(CounterElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                    newCreatedElement = new CounterElementModel(printheadData);
                else if (tag.Equals(DatetimeElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                    newCreatedElement = new DatetimeElementModel(printheadData);
                else if (tag.Equals(ShiftElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                    newCreatedElement = new ShiftElementModel(printheadData);
                else if (tag.Equals(BarcodeElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    newCreatedElement = new BarcodeElementModel(printheadData);
                    properties.SetProperty("$hrtext_height", hrTextHeight);
                }
                else if (tag.Equals(ParaTextElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                    newCreatedElement = new ParaTextElementModel(printheadData);
                else if (tag.Equals(TextElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                    newCreatedElement = new TextElementModel(printheadData);
                else if (tag.Equals(GraphicElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                    newCreatedElement = new GraphicElementModel(printheadData);
                else if (tag.Equals(VoicePickCodeElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                    newCreatedElement = new VoicePickCodeElementModel(printheadData);
                else if (tag.Equals(CalcFieldElementModel.IdPrefix, StringComparison.OrdinalIgnoreCase))
                    newCreatedElement = new CalcFieldElementModel(printheadData);
                else
                    throw new NotSupportedException("Unsupported element tag detected - " + tag);

                // Properties are loaded between BeginBatchSetProperties and EndBatchSetProperties.
                // A graphic element prepares its source file from the folder recorded by Copy, and
                // a text element gets either the default font or the copied font.
                newCreatedElement.BeginBatchSetProperties();
                newCreatedElement.LoadData(properties, true);
                if (newCreatedElement is GraphicElementModel)
                {
                    GraphicElementModel graphicElement = newCreatedElement as GraphicElementModel;
                    graphicElement.PrepareSourceGraphicFileForElementCopy(messageFileFolder);
                }
                else if (newCreatedElement is TextElementModel)
                {
                    TextElementModel textElement = newCreatedElement as TextElementModel;
                    if (fd == null) SetDefaultFont(textElement);
                    else
                    {
                        // When it failed to load mapping font at below, avoid to red warning by default font at start up.
                        textElement.ElementValidatingWarningAndErrorHandler += newCreatedElement_ElementValidatingWarningAndErrorHandler;
                        textElement.SetFontData(fd);
                        textElement.ElementValidatingWarningAndErrorHandler -= newCreatedElement_ElementValidatingWarningAndErrorHandler;
                    }
                }                               
                newCreatedElement.EndBatchSetProperties();
            }
            catch (Exception ex)
            {
                newCreatedElement = null;
                GeneralUtility.ShowError(this, ex.Message, null);
            }
            return newCreatedElement;
        }

        /// <summary>
        /// Cancels the validating change when there is at least one error, and always shows the
        /// warnings and errors for the element.
        /// </summary>
        void newCreatedElement_ElementValidatingWarningAndErrorHandler(object sender, List<string> warnings, List<string> errors, CancelEventArgs e)
        {
            if (errors.Count > 0)
            {
                e.Cancel = true;
            }
            ElementModel element = sender as ElementModel;
            MessageViewChildForm.ShowElementValidatingWarningAndError(this, element, warnings, errors);
        }

        /// <summary>
        /// Deletes the selected elements, never including locked ones, asking for confirmation
        /// unless forceNoConfirmation is set or the settings say to skip it.
        /// </summary>
        public void Delete(bool forceNoConfirmation)
        {
            List<ElementModel> elements = GetSelectedElements();
            DeleteElements(elements, false, forceNoConfirmation);
        }

        /// <summary>
        /// Sets which head this printhead copies. The head it copies has its own copy-of-head reset
        /// to 0, and every element on this printhead is deleted; all of this happens in one undo
        /// batch. Nothing happens when the value is unchanged.
        /// </summary>
        public void SetPrintheadCopyOfHead(MessageModel.PrintheadData printheadData, int copyOfHead)
        {
            int originalCopyOfHead = printheadData.CopyOfHead;
            if (originalCopyOfHead != copyOfHead)
            {
                UndoManager.BeginBatchRecord(ActionTypeEnum.UpdateElement, null, null, null);
                printheadData.CopyOfHead = copyOfHead;
                if (copyOfHead != 0)
                {
                    MessageModel.PrintheadData copyOfHeadData = printheadData.PrinterData.GetPrintheadData(copyOfHead);
                    if (copyOfHeadData.CopyOfHead != 0)
                    {
                        copyOfHeadData.CopyOfHead = 0;
                    }
                }

                List<ElementModel> elements = printheadData.GetElementList();
                if (elements.Count > 0)
                {
                    foreach (ElementModel element in elements)
                    {
                        printheadData.DeleteElement(element);
                    }
                }
                UndoManager.EndBatchRecord();
            }
        }

        public void SetVerticalSpace(MessageModel.PrintheadData printheadData)
        {
            // The dialog returns an object array holding the int space and a bool remove flag. The
            // model is changed inside an undo batch only when the space differs.
            using (MessageVerticalSpaceForm frmMVS = new MessageVerticalSpaceForm())
            {
                frmMVS.SetData(printheadData);
                if (frmMVS.EditDataUI(this, Host.Settings.MeasureUnit))
                {
                    var returnData = frmMVS.GetData() as object[];
                    int space = (int)returnData[0];
                    bool removeRequested = (bool)returnData[1];
                    if (printheadData.VerticalSpace != space)
                    {
                        UndoManager.BeginBatchRecord(ActionTypeEnum.UpdateElement, null, null, null);
                        printheadData.VerticalSpace = space;
                        UndoManager.EndBatchRecord();
                    }

                    // The stored per-printer setting is updated even when the space is unchanged,
                    // but only when the message's print node exists in the manager. The remove
                    // flag deletes the stored value instead of setting it.
                    string printNodeId = _message.PrintNode.Id;
                    // only remember the vertical sapce when print node is defined already.
                    if (Host.PrintNodeManagerInstance.GetItem(printNodeId) != null)
                    {
                        string printerId = printheadData.PrinterData.Printer.Id;
                        if (removeRequested)
                            Host.Settings.RemovePrintNodePrinterVerticalSpace(printNodeId, printerId);
                        else
                            Host.Settings.SetPrintNodePrinterVerticalSpace(printNodeId, printerId, space);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the given elements inside one undo batch. Locked elements are skipped unless
        /// includeLockedElement is set, and the call returns early when all elements are locked and
        /// that flag is off. The confirmation text is the plural one when more than one unlocked
        /// element is involved, and the batch is cancelled when nothing was deleted.
        /// </summary>
        public void DeleteElements(List<ElementModel> elements, bool includeLockedElement, bool forceNoConfirmation)
        {
            if (elements != null && elements.Count > 0)
            {
                int unlockedCount = 0;
                foreach (ElementModel element in elements)
                {
                    if (!element.Locked) unlockedCount++;
                }

                if (unlockedCount == 0 && !includeLockedElement) return;

                MessageViewChildForm view = SelectedView;
                if (view != null)
                {
                    bool skipConfirmation = Host.Settings.DeleteElementWithoutConfirmation;
                    if (forceNoConfirmation) skipConfirmation = true;

                    if (!skipConfirmation)
                    {
                        string msg;
                        if (unlockedCount > 1)
                            msg = ThisUtils.GetResourceString("MESSAGEEDITOR_CONFIRM_ON_DELETE_ELEMENTS");
                        else
                            msg = ThisUtils.GetResourceString("MESSAGEEDITOR_CONFIRM_ON_DELETE_ELEMENT");
                        if (!GeneralUtility.YesToPrompt(this, msg, true, null)) return;
                    }

                    UndoManager.BeginBatchRecord(ActionTypeEnum.DeleteElement, null, null, null);
                    int count = 0;
                    foreach (ElementModel element in elements)
                    {
                        if (includeLockedElement || !element.Locked)
                        {
                            element.PrintheadData.DeleteElement(element);
                            count++;
                        }
                    }
                    if (count > 0) UndoManager.EndBatchRecord();
                    else UndoManager.CancelBatchRecord();
                }
            }
        }

        /// <summary>
        /// Returns false without changes when the header differs from the print node. Otherwise,
        /// when substrates or print node properties differ, each view whose substrate id matches a
        /// print node substrate, ignoring case, is synced before the properties are copied. It
        /// returns true even when nothing needed updating.
        /// </summary>
        public bool SyncMessagePrintNodeProperties(PrintNodeModel printNode)
        {
            DifferentLevelEnum dl = _message.GetPrintNodeDifferentLevel(printNode);
            if (!dl.HasFlag(DifferentLevelEnum.Header))
            {
                // If there is no difference, only the property updated,
                // substrate length and number of substrates have to update
                if (dl.HasFlag(DifferentLevelEnum.Substrate) ||
                    dl.HasFlag(DifferentLevelEnum.PrintNodeProperty))
                {
                    for (int viewIndex = 0; viewIndex < _messageViews.Length; viewIndex++)
                    {
                        SubstrateModel mvs = _messageViews[viewIndex].Substrate;
                        foreach (SubstrateModel sb in printNode.Substrates)
                        {
                            if (mvs.Id.Equals(sb.Id, StringComparison.OrdinalIgnoreCase))
                            {
                                _messageViews[viewIndex].SyncPrintNodeProperties(sb);
                                break;
                            }
                        }
                    }

                    _message.PrintNode.CopyProperties(printNode);
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Finds the view whose substrate surface equals that of the opposite substrate; returns
        /// null when there is no opposite substrate or no matching view.
        /// </summary>
        public MessageViewChildForm GetOppositeSubstrateView(SubstrateModel substrate)
        {
            SubstrateModel opposite = _message.PrintNode.GetOppositeSubstrate(substrate);
            if (opposite != null)
            {
                foreach (MessageViewChildForm viewForm in _messageViews)
                {
                    if (viewForm.Substrate.Surface == opposite.Surface)
                        return viewForm;
                }
            }
            return null;
        }

        /// <summary>
        /// Every view is updated, since the loop does not stop at the first change; the result is
        /// true if any view reported a change.
        /// </summary>
        public bool UpdatePrintheadSide(PrinterModel printer)
        {
            bool changed = false;
            foreach (MessageViewChildForm viewForm in _messageViews)
            {
                if (viewForm.UpdatePrintheadSide(printer)) changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Acts only when exactly one element is selected and the active element is a barcode, and
        /// only when the flag would actually change. Turning the flag on clears it on the earlier
        /// squid-check elements: per printhead for printers with the linked-cartridge feature, per
        /// printer otherwise. It also resets the printer's external verifications. The undo batch
        /// begins only when something has to be cleared, and setting the new flag falls inside it.
        /// </summary>
        public void EnableSquidCheck(bool enabled)
        {
            ElementModel sel = GetActiveElement();
            List<ElementModel> selectedElements = SelectedView.GetSelectedElements(true);
            if (selectedElements.Count != 1 || !(sel is BarcodeElementModel)) return;
            if (sel.SquidCheck == enabled) return;

            if (enabled)
            {
                // Add a SQUID Check barcode might affect other squid check/verification elements. 
                // This action is for single element.
                PrinterModel printer = sel.PrintheadData.PrinterData.Printer;
                MessageModel.PrintheadData printheadData = sel.PrintheadData;
                IList<ElementModel> oldSquidChecks;
                // Even if the feature is on SMP level, for some linked cartridge printers, things are different. 
                if (printer.IsFeatureSupported(PrinterFeatureEnum.LinkedCartridge_PH_THEN_Message))
                {
                    oldSquidChecks = _message.GetSquidCheckElementListInPrinthead(printheadData);
                }
                else
                {
                    oldSquidChecks = _message.GetSquidCheckElementList(printer);
                }
                IList<ElementModel> oldVerifications = _message.GetExternalVerificationElementList(printer);

                ActionItem action = null;
                if (oldSquidChecks.Count > 0 || oldVerifications.Count > 0)
                {
                    action = UndoManager.BeginBatchRecord(ActionTypeEnum.UpdateElement, null, null, null);

                    foreach (ElementModel item in oldSquidChecks)
                    {
                        item.SquidCheck = false;
                    }
                    foreach (ElementModel item in oldVerifications)
                    {
                        item.ExternalVerification = ElementModel.ExternalVerificationEnum.None;
                    }
                }
                sel.SquidCheck = true;
                if (action != null)
                {
                    UndoManager.EndBatchRecord();
                }
            }
            else
            {
                sel.SquidCheck = false;
            }
        }
    }
}

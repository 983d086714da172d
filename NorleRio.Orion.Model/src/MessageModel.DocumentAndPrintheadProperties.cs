/*
 * Adds the document-facing and printhead-level parts of the message model: per-printhead property
 * storage with change notification, element repositioning when a substrate's width changes, the
 * document identity, modified-flag, save and close interface, management of original graphic
 * files, and lookups that stack printheads vertically and gather squid-check or verification
 * elements. PrintheadData keeps its settings in a string-keyed PropertyList, and the setters that
 * go through SetProperty or SetProperties raise PrintheadDataPropertiesChangeEventHandler with the
 * old and new values of only the keys that changed. Element changes are reported through
 * ElementChangeEventHandler with a context list whose first item is the PrintheadData.
 * MessageModel reaches each PrintheadData through its PrinterData, keyed by printer id and head
 * index, and creates them on demand in CreatePrintheadData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.Model
{
    public partial class MessageModel : IDocument
    {
        #region Data and Public member
        
        /// <summary>
        /// Refers to embedded content in one of two ways: by an element, or by a system id string.
        /// The constructor used fixes EmbedItemType, and the other source is left null or empty.
        /// </summary>
        public class EmbedItem
        {
            public EmbedItem(ElementModel element)
            {
                Element = element;
                SysID = string.Empty;
                EmbedItemType = EmbedItemTypeEnum.ElementItemEmbed;
            }

            public EmbedItem(string sysID)
            {
                Element = null;
                SysID = sysID;
                EmbedItemType = EmbedItemTypeEnum.SysIDEmbed;
            }
            #region Data and Public member
            public EmbedItemTypeEnum EmbedItemType { get; private set; }
            public ElementModel Element { get; private set; }
            public string SysID { get; private set; }

            #endregion
            #region Interface
            public string GetValue()
            {
                return string.Empty;
            }
            /// <summary>
            /// Returns the length of the element's real display data when an element is set, a
            /// fixed 16 for a system-id item, and 0 otherwise.
            /// </summary>
            public int GetMaxLength()
            {
                if (Element != null)
                {
                    return Element.GetDisplayData(ElementDisplayFormatEnum.RealData).Length;
                }
                else if (this.EmbedItemType == EmbedItemTypeEnum.SysIDEmbed)
                {
                    return 16;
                }
                return 0;
            }

            #endregion
        }

        public partial class PrintheadData
        {
            #region Event handler

            public event ElementDataValidatingHandler ElementDataValidatingEventHandler;

            public event EventHandler<DataChangeEventArgs<ElementModel>> ElementChangeEventHandler;
            /// <summary>
            /// Wraps a single element in a list so single and batch notifications share one path; a
            /// null element produces an empty list rather than a list holding null.
            /// </summary>
            private void NotifySingleElementDataChange(DataChangeFlagEnum flag, ElementModel itemAffected)
            {
                System.Collections.Generic.List<ElementModel> ltAffected = new System.Collections.Generic.List<ElementModel>();
                
                if (itemAffected != null)
                    ltAffected.Add(itemAffected);

                NotifyBatchElementDataChange(flag, ltAffected);
            }

            /// <summary>
            /// Only added, updated and removed flags are expected; any other flag trips
            /// Debug.Assert, which has effect only in debug builds, and the event is still raised.
            /// </summary>
            private void NotifyBatchElementDataChange(DataChangeFlagEnum flag, List<ElementModel> itemsAffected)
            {
                switch (flag)
                {
                    case DataChangeFlagEnum.ItemAdded:
                    case DataChangeFlagEnum.ItemUpdated:
                    case DataChangeFlagEnum.ItemRemoved:                        
                        break;
                    default:
                        Debug.Assert(false, "Invalid data change flag: " + flag);                        
                        break;
                }
                if (ElementChangeEventHandler != null)
                {
                    // The context list holds only this PrintheadData, unlike the update
                    // notification below, which also passes the old and new values.
                    List<object> obj = new List<object>();
                    obj.Add(this);
                    DataChangeEventArgs<ElementModel> eventArgs = new DataChangeEventArgs<ElementModel>(flag, itemsAffected, obj);
                    ElementChangeEventHandler(this, eventArgs);
                }
            }

            /// <summary>
            /// Raised by NotifyPrintheadDataPropertiesChanged with the sender, this object, and
            /// matching old and new PropertyLists holding only the changed keys.
            /// </summary>
            public event PropertiesChangedHandler PrintheadDataPropertiesChangeEventHandler;
            
            #endregion
            #region Public Members
            /// <summary>
            /// Backing store for every printhead setting; the typed properties below read from it
            /// with defaults, so a key that is absent yields the default rather than an error.
            /// </summary>
            private PropertyList _properties = new PropertyList();
            static Comparison<ElementModel> CompareElementLocationOffset_X; 
            List<CounterElementModel> _counterElements;
            List<DatetimeElementModel> _datetimeElements;
            List<ShiftElementModel> _shiftElements;
            List<TextElementModel> _textElements;
            List<ParaTextElementModel> _paraTextElements;
            List<BarcodeElementModel> _barcodeElements;
            List<CalcFieldElementModel> _calcFieldElements;
            List<VoicePickCodeElementModel> _voicePickCodeElements;
            List<GraphicElementModel> _graphicElements;
            #endregion
            #region Private Member
            PrintheadModel _printhead;
            MessageModel.PrinterData _printerData;
            /// <summary>
            /// Position of this head in its printer, assigned from the constructor argument through
            /// PrintheadIndex.
            /// </summary>
            int _headIndex = 0;
            int _jets = -1;
            int _dotScale = 1;
            /// <summary>
            /// Bounding rect of the last element created.
            /// </summary>
            private Rectangle _lastCreatedElementBound = new Rectangle(0, 0, 0, 0);
            #endregion

            #region Constructor
            /// <summary>
            /// Creates the empty per-type element lists before calling Reset, so Reset and anything
            /// it calls can rely on the lists existing.
            /// </summary>
            private PrintheadData()
            {
                //Create elements lists
                _textElements = new List<TextElementModel>();
                _paraTextElements = new List<ParaTextElementModel>();
                _shiftElements = new List<ShiftElementModel>();
                _counterElements = new List<CounterElementModel>();
                _datetimeElements = new List<DatetimeElementModel>();
                _barcodeElements = new List<BarcodeElementModel>();
                _calcFieldElements = new List<CalcFieldElementModel>();
                _voicePickCodeElements = new List<VoicePickCodeElementModel>();
                _graphicElements = new List<GraphicElementModel>();

                this.Reset();
            }

            /// <summary>
            /// Chains to the private constructor first, then stores the owning printer data and
            /// index before InitializePrinthead runs with the printer id, so that call sees both
            /// already set.
            /// </summary>
            public PrintheadData(PrinterData printerData, int headIndex)
                : this()
            {
                _printerData = printerData;
                PrintheadIndex = headIndex;

                InitializePrinthead(printerData.PrinterId);
            }
            #endregion
            #region Handler

            /// <summary>
            /// Wraps one name and old value into a PropertyList so single-property changes use the
            /// same notification path as batch updates.
            /// </summary>
            protected void NotifyPrintheadDataPropertyChanged(string name, object oldValue)
            {
                PropertyList oldValues = new PropertyList();
                oldValues.SetProperty(name, oldValue);
                NotifyPrintheadDataPropertiesChanged(oldValues);
            }

            /// <summary>
            /// Must be called after _properties has been updated, because the new values are read
            /// back from _properties for each key in oldValues; a key absent there is reported as
            /// an empty string. Nothing is raised for a null or empty list.
            /// </summary>
            protected void NotifyPrintheadDataPropertiesChanged(PropertyList oldValues)
            {
                if (oldValues == null || oldValues.Properties.Count == 0)
                    return;

                if (PrintheadDataPropertiesChangeEventHandler != null)
                {
                    PropertyList newValues = new PropertyList();
                    foreach (KeyValuePair<string, string> kv in oldValues.Properties)
                    {
                        newValues.SetProperty(kv.Key, _properties.GetProperty(kv.Key, string.Empty));
                    }

                    PrintheadDataPropertiesChangeEventHandler(this, this, oldValues, newValues);
                }
            }

            #endregion
            #region Event
            /// <summary>
            /// The context list is ordered this, oldValues, newValues, so handlers can pick each
            /// item by position.
            /// </summary>
            private void NotifyDataChange_ElementUpdate(ElementModel itemAffected, PropertyList oldValues, PropertyList newValues)
            {
                List<ElementModel> itemsAffected = new List<ElementModel>();
                itemsAffected.Add(itemAffected);
                if (ElementChangeEventHandler != null)
                {
                    List<object> obj = new List<object>();
                    obj.Add(this);
                    obj.Add(oldValues);
                    obj.Add(newValues);
                    DataChangeEventArgs<ElementModel> eventArgs = new DataChangeEventArgs<ElementModel>(DataChangeFlagEnum.ItemUpdated, itemsAffected, obj);
                    ElementChangeEventHandler(this, eventArgs);
                }
            }                       

            /// <summary>
            /// Forwards an element's own property change as an ItemUpdated notification; obj is
            /// cast with as, so a sender object that is not an ElementModel is forwarded as null.
            /// </summary>
            private void element_PropertiesChangedEventHandler(object sender, object obj, PropertyList oldValues, PropertyList newValues)
            {
                ElementModel itemAffected = obj as ElementModel;
                NotifyDataChange_ElementUpdate(itemAffected, oldValues, newValues);
            }
            #endregion
            #region Interface `
            public int PrintheadIndex
            {
                get { return _headIndex; }
                set { _headIndex = value; }
            }
            
            /// <summary>
            /// Records only keys whose incoming value differs from the stored one, returns without
            /// touching _properties if none differ, then merges the whole list and notifies.
            /// Example: stored Hits=1, incoming Hits=1 and Delay=5 with Delay absent, so only Delay
            /// with its old value is reported.
            /// </summary>
            public void SetProperties(PropertyList properties)
            {
                PropertyList oldValues = new PropertyList();
                string oldVal;
                foreach (KeyValuePair<string, string> kv in properties.Properties)
                {
                    oldVal = _properties.GetProperty(kv.Key);
                    if (kv.Value != oldVal)
                    {
                        oldValues.SetProperty(kv.Key, oldVal);
                    }
                }
                if (oldValues.Properties.Count == 0)
                    return;
                
                _properties.Update(properties);
                NotifyPrintheadDataPropertiesChanged(oldValues);
            }

            /// <summary>
            /// Compares the stored string with value.ToString(), so an unchanged value neither
            /// rewrites the list nor raises a change notification.
            /// </summary>
            private void SetProperty(string name, object value)
            {
                string oldVal = _properties.GetProperty(name);
                if (oldVal == value.ToString())
                    return;
                _properties.SetProperty(name, value);
                NotifyPrintheadDataPropertyChanged(name, oldVal);
            }

            /// <summary>
            /// Reads the stored flag leniently: empty or missing means print, then true/false, then
            /// On/Off or Yes/No in any case, then an integer where 0 disables and any other number
            /// enables. Example: "0" gives false, "2" gives true, and "abc" falls back to true.
            /// </summary>
            public bool PrintEnable
            {
                get
                {
                    bool enable = true; // default to print
                    string flag = _properties.GetProperty(PROP_PRINT_ENABLE);
                    if (!string.IsNullOrEmpty(flag))
                    {
                        if (!bool.TryParse(flag, out enable))
                        {
                            if (flag.Equals("On", StringComparison.OrdinalIgnoreCase))
                                enable = true;
                            else if (flag.Equals("Off", StringComparison.OrdinalIgnoreCase))
                                enable = false;
                            else if (flag.Equals("Yes", StringComparison.OrdinalIgnoreCase))
                                enable = true;
                            else if (flag.Equals("No", StringComparison.OrdinalIgnoreCase))
                                enable = false;
                            else
                            {
                                    int val = 1;
                                    if (int.TryParse(flag, out val))
                                        enable = (val == 0) ? false : true;
                                    else
                                        enable = true; // default to print
                            }
                        }
                    }
                    return enable;
                }
                set
                {
                    // Writes "ON" or "OFF", which the getter's case-insensitive On/Off check reads
                    // back.
                    SetProperty(PROP_PRINT_ENABLE, value ? "ON" : "OFF");
                }
            }

            public float PrintDelay
            {
                get { return (float)_properties.GetDoubleProperty(PROP_PRINT_DELAY, 0); }
                // Writes straight into _properties instead of through SetProperty, so setting the
                // delay raises no property change notification.
                set { _properties.SetProperty(PROP_PRINT_DELAY, value); }
            }

            public bool InversePrint
            {
                get { return _properties.GetBoolProperty(PROP_INVERSE_PRINT, false); }
                set { SetProperty(PROP_INVERSE_PRINT, value); }
            }

            public bool InvertPrint
            {
                get { return _properties.GetBoolProperty(PROP_INVERT_PRINT, false); }
                set { SetProperty(PROP_INVERT_PRINT, value); }
            }

            /// <summary>
            /// Defaults to 1 when unset; CreatePrintheadData seeds it from the host's last-used
            /// hits for the printhead type.
            /// </summary>
            public int MultipleHits
            {
                get { return _properties.GetIntProperty(PROP_MULTIPLE_HITS, 1); }
                set { SetProperty(PROP_MULTIPLE_HITS, value); }
            }            

            /// <summary>
            /// These static-bitmap setters write directly to _properties and raise no notification.
            /// </summary>
            protected int StaticElementsBitmapXPosition
            {
                set { _properties.SetProperty(PROP_STATIC_BMP_X, value); }
            }

            protected int StaticElementsBitmapYPosition
            {
                set { _properties.SetProperty(PROP_STATIC_BMP_Y, value); }
            }

            public int ElementLeftMargin
            {
                get { return _properties.GetIntProperty(PROP_ELEMENT_LEFT_MARGIN, 0); }
            }

            public int ElementRightMargin
            {
                get { return _properties.GetIntProperty(PROP_ELEMENT_RIGHT_MARGIN, 0); }
            }
            
            /// <summary>
            /// The setter is public while the getter is protected;
            /// RemoveEmptyStaticElementsBitmapProperties reads it to decide what to strip.
            /// </summary>
            public string StaticElementsBitmapFile
            {
                protected get { return _properties.GetProperty(PROP_STATIC_BMP, string.Empty); }
                set { _properties.SetProperty(PROP_STATIC_BMP, value); }
            }

            public string StaticElementsExtBitmapFile
            {
                protected get { return _properties.GetProperty(PROP_STATIC_EXT_BMP, string.Empty); }
                set { _properties.SetProperty(PROP_STATIC_EXT_BMP, value); }
            }

            protected string StaticElements
            {
                set { _properties.SetProperty(PROP_STATIC_ELEMENTS, value); }
            }

            /// <summary>
            /// A CopyOfHead of 0, the default, means the head is not a copy.
            /// </summary>
            public bool IsCopyOfHead
            {
                get
                {
                    return CopyOfHead > 0;
                }
            }

            /// <summary>
            /// Holds a 1-based number of the head being copied; GetCopyOfHeadSourcePrintheadData
            /// subtracts 1 to index the printer's head list.
            /// </summary>
            public int CopyOfHead
            {
                get { return _properties.GetIntProperty(PROP_COPY_OF_HEAD, 0); }
                set { SetProperty(PROP_COPY_OF_HEAD, value); }
            }

            public float CopyOffset
            {
                get { return _properties.GetFloatProperty(PROP_COPY_OFFSET, 0); }
                set { SetProperty(PROP_COPY_OFFSET, value); }
            }

            /// <summary>
            /// Both settings go through one SetProperties call, so listeners get at most one
            /// notification that lists only the keys that really changed.
            /// </summary>
            public void SetCopyOfHeadSetting(float offset, bool copySquidCheck)
            {
                PropertyList props = new PropertyList();
                
                props.SetProperty(PROP_COPY_OFFSET, offset);

                props.SetProperty(PROP_COPY_SQUIDCHECK, copySquidCheck);

                this.SetProperties(props);
            }

            public bool CopySquidCheck
            {
                get { return _properties.GetBoolProperty(PROP_COPY_SQUIDCHECK, false); }
                set { SetProperty(PROP_COPY_SQUIDCHECK, value); }
            }

            /// <summary>
            /// When no main static bitmap file is set, the element list and the bitmap's X and Y
            /// positions are removed along with it; the extended bitmap is checked on its own.
            /// </summary>
            private void RemoveEmptyStaticElementsBitmapProperties()
            {
                if (string.IsNullOrEmpty(StaticElementsBitmapFile))
                {
                    _properties.RemoveProperty(PROP_STATIC_ELEMENTS);
                    _properties.RemoveProperty(PROP_STATIC_BMP);
                    _properties.RemoveProperty(PROP_STATIC_BMP_X);
                    _properties.RemoveProperty(PROP_STATIC_BMP_Y);
                }

                if (string.IsNullOrEmpty(StaticElementsExtBitmapFile))
                {
                    _properties.RemoveProperty(PROP_STATIC_EXT_BMP);
                }
            }
            #endregion
        }

        #endregion                
        #region Handlers

        /// <summary>
        /// The old width is captured before the new one is assigned so the repositioning step can
        /// compute the change; an index outside the substrate list throws.
        /// </summary>
        public void ChangeSubstrateWidth(int substrateIndex, float newWidth)
        {
            if (substrateIndex < 0 || substrateIndex >= this.Substrates.Count)
                throw new Exception("Invalid substrate index.");

            SubstrateModel substrate = this.Substrates[substrateIndex];
            float width = (float)substrate.Width;
            substrate.Width = newWidth;

            this.RepositionElementForSubstrateSizeChange(substrate, width);
        }

        /// <summary>
        /// Shifts each element in every head of the substrate according to its Reposition mode;
        /// changes of 0.005 or less in width units are ignored. Widths are turned into dots with
        /// the head's DpiX. Example: DpiX 100, old width 2.0, new 3.0 gives origin 200 and offset
        /// 100, so right-aligned elements move 100 and centered ones move 50.
        /// </summary>
        public void RepositionElementForSubstrateSizeChange(SubstrateModel substrate, float oldWidth)
        {
            float width = (float)substrate.Width;
            float delta = width - oldWidth;
            if (Math.Abs(delta) > 0.005f)
            {
                foreach (PrintheadModel head in substrate.Printheads)
                {
                    PrintheadData printheadData = GetPrintheadData(head);
                    
                    foreach (ElementModel element in printheadData.GetElementList())
                    {
                        // Elements marked NoChange keep their place.
                        if (element.Reposition == ElementRepositionEnum.NoChange)
                            continue;

                        Point loc = element.Location;
                        int origin = (int)Math.Round(printheadData.DpiX * oldWidth);
                        int offset = (int)Math.Round(printheadData.DpiX * delta);

                        if (element.Reposition == ElementRepositionEnum.RightAligned)
                        {
                            loc.X += offset;
                        }
                        else if (element.Reposition == ElementRepositionEnum.CenterAligned)
                        {
                            // Integer division truncates toward zero, so an offset of -101 moves a
                            // centered element by -50.
                            loc.X += offset / 2;
                        }
                        else if (element.Reposition == ElementRepositionEnum.ScaleRatio)
                        {
                            // X1 is the gap left of the element and X2 the gap between its right
                            // edge and the old substrate edge; the offset is shared in proportion
                            // to the left gap. Example: X1 50 and X2 100 give scale 1/3 and a
                            // shift of 33 for an offset of 100.
                            int X1 = loc.X;
                            int X2 = origin - element.Bound.Right;
                            // Forcing X2 to 1 keeps the division defined when both gaps add up to
                            // zero, giving a scale of 0 for an element at X 0.
                            if (X1 + X2 == 0)
                                X2 = 1;
                            float scale = (1.0f * X1 / (X1 + X2));
                            float scaledOffset = scale * offset;
                            loc.X += (int)Math.Round(scaledOffset);
                        }

                        // Location is reassigned as a whole because Point is a value type;
                        // changing the local copy alone would not move the element.
                        element.Location = loc;
                    }
                }
            }
        }
        #endregion
        #region Document interface

        #region Event handler
        /// <summary>
        /// Shared by every message, and used by the static GetDocumentId to resolve a print node's
        /// message name to a file name.
        /// </summary>
        public static IPrintNodeStorageAgent StorageAgent = PrintNodeStorageAgent.GetInstance();

        /// <summary>
        /// The add and remove accessors discard handlers, so subscribing has no effect and the
        /// event is never raised.
        /// </summary>
        public event EventHandler DocumentReloadedEventHandler
        {
            add { }
            remove { }
        }
        /// <summary>
        /// Raised with null event arguments; handlers must not rely on e.
        /// </summary>
        public void NotifyDocumentModifiedFlagChanged(Object sender)
        {
            if (_documentModifiedFlagChanged != null)
            {
                _documentModifiedFlagChanged(sender, null);
            }
        }

        public event CancelEventHandler DocumentSavingEventHander
        {
            add { _documentSaving += value; }
            remove { _documentSaving -= value; }
        }

        public event EventHandler DocumentSavedEventHander
        {
            add { _documentSaved += value; }
            remove { _documentSaved -= value; }
        }
        
        public event EventHandler DocumentModifiedFlagChangedEventHandler
        {
            add { _documentModifiedFlagChanged += value; }
            remove { _documentModifiedFlagChanged -= value; }
        }

        #endregion
        #region Member interface

        public DocumentTypeEnum GetDocumentType()
        {
            return DocumentTypeEnum.MessageDocument;
        }

        public string GetTitle()
        {
            return MessageName;
        }

        /// <summary>
        /// Without a print node id the message name is used as is; otherwise the storage agent
        /// resolves it. The result is trimmed and upper-cased invariantly, so IDs differing only in
        /// case or outer spaces compare equal.
        /// </summary>
        public static string GetDocumentId(string printNodeId, string messageName)
        {
            string messageFileFullName;
            if (printNodeId == null || printNodeId == string.Empty)
                messageFileFullName = messageName;
            else
                messageFileFullName = MessageModel.StorageAgent.GetMessage(printNodeId, messageName);

            return messageFileFullName.Trim().ToUpperInvariant();
        }

        /// <summary>
        /// Normalized the same way as the static overload so IDs from either path can be compared
        /// directly.
        /// </summary>
        public string GetDocumentId()
        {
            return _messageFileFullName.Trim().ToUpperInvariant();
        }

        /// <summary>
        /// For a managed message, falls back to looking up the print node by message file name when
        /// the node's own name is empty, then formats the localized description with the node and
        /// message names; otherwise the full file name is the description.
        /// </summary>
        public String GetDescription()
        {
            if (this.IsManagedMessage())
            {
                string printNodeName = PrintNode.Name;
                if (string.IsNullOrEmpty(printNodeName))
                {
                    PrintNodeManager printNodeManager = PrintNodeManager.GetInstance();
                    PrintNodeModel pn = printNodeManager.GetPrintNodeFromMessageFileFullName(this.MessageFileFullName);
                    printNodeName = pn.Name;
                }
                return ThisUtils.GetResourceString("MODEL_MESSAGEDOCUMENT_DESCRIPTION", new object[] { printNodeName, MessageName });
            }
            else
                return _messageFileFullName;
        }

        /// <summary>
        /// A document counts as modified if either the undoable flag or the non-undo flag is set.
        /// </summary>
        public bool IsModified()
        {
            return _modified || _nonUndoModified;
        }

        /// <summary>
        /// Returns the previous value and notifies listeners only when the flag actually changes.
        /// </summary>
        public bool SetModifiedFlag(bool modified)
        {
            bool prevModified = _modified;

            _modified = modified;

            if (prevModified != modified)
            {
                NotifyDocumentModifiedFlagChanged(this);
            }

            return prevModified;
        }

        /// <summary>
        /// Setting the non-undo flag also marks the document modified, but clearing it leaves
        /// _modified as it was. The notification and return value follow only the non-undo flag, so
        /// forcing _modified true while the non-undo flag was already set raises nothing.
        /// </summary>
        public bool SetNonUndoModifiedFlag(bool modified)
        {
            bool prevModified = _nonUndoModified;

            _nonUndoModified = modified;

            if (_nonUndoModified)
                _modified = true;

            if (prevModified != modified)
            {
                NotifyDocumentModifiedFlagChanged(this);
            }

            return prevModified;
        }

        /// <summary>
        /// Save, SaveAs and SaveAsFile all call SaveMessage and differ only in the target name and
        /// the second argument, which SaveAs alone passes as false.
        /// </summary>
        public void Save()
        {
            SaveMessage(_messageFileFullName, true, true, null);
        }

        public void SaveAs(String newDocName)
        {
            SaveMessage(newDocName, false, true, null);
        }

        public void SaveAsFile(String fileName)
        {
            SaveMessage(fileName, true, true, null);
        }

        public void Close()
        {
            CloseMessage();
        }

        /// <summary>
        /// Points the manager at the message's original-graphic subfolder;
        /// RemoveUnusedOriginalGraphicFiles deletes files within that folder.
        /// </summary>
        public void InitializeOriginalGraphicFilesManager()
        {
            _originalGraphicFileManager.Folder = this.GetMessageSubFolderName(ORIGINAL_GRAPHIC_FOLDER_NAME);
        }

        /// <summary>
        /// Registers the source file of each non-Orion graphic element with the manager, and
        /// renames the element's source reference when the manager's related name differs, ignoring
        /// case.
        /// </summary>
        protected void LoadOriginalGraphicFiles()
        {
            IList<GraphicElementModel> ltGraphicElement = GetGraphicElementList();
            foreach (GraphicElementModel element in ltGraphicElement)
            {
                if (element.IsOrionGraphic)
                    continue;

                string fileName = element.MessageFileFolder + element.SourceGraphicFileName;
                GraphicFileInfo fileInfo = AddOriginalGraphicFile(fileName);
                if(!fileInfo.RelatedName.Equals(element.SourceGraphicFileName, StringComparison.OrdinalIgnoreCase))
                {
                    element.SourceGraphicFileName = fileInfo.RelatedName;
                }
            }
        }

        /// <summary>
        /// The related name is the original-graphic folder name followed by the file name part of
        /// the stored full path, so it is relative to the message folder.
        /// </summary>
        public GraphicFileInfo AddOriginalGraphicFile(string fileName)
        {
            GraphicFileInfo fileInfo = _originalGraphicFileManager.Add(fileName);
            fileInfo.RelatedName = MessageModel.ORIGINAL_GRAPHIC_FOLDER_NAME + FileIOUtility.GetFileNameFromFullPath(fileInfo.FullName);
            return fileInfo;
        }

        /// <summary>
        /// Deletes from disk every file in the manager's folder that no graphic element uses, then
        /// drops the same entries from the manager so both stay in step.
        /// </summary>
        public void RemoveUnusedOriginalGraphicFiles()
        {
            IList<string> ltFiles = GetInuseOriginalGraphicFiles();
            FileIOUtility.DeleteAllFilesInFolderExcept(_originalGraphicFileManager.Folder, ltFiles);
            _originalGraphicFileManager.ClearUnused(ltFiles);
        }

        /// <summary>
        /// Collects graphic source files from every printer, keeping first-seen order; duplicates
        /// are removed with a case-sensitive IndexOf check, so names differing only in case are
        /// both kept.
        /// </summary>
        public IList<string>  GetInuseOriginalGraphicFiles()
        {
            List<string> ltFiles = new List<string>();
            IList<string> printerFiles;
            foreach (PrinterData printerData in _printersData)
            {
                printerFiles = printerData.GetGraphicElementSourceFilesList(this.MessageFileFolder);

                foreach (string file in printerFiles)
                {
                    if (ltFiles.IndexOf(file) < 0)
                    {
                        ltFiles.Add(file);
                    }
                }
            }
            return ltFiles;
        }

        /// <summary>
        /// Walks every printer and each of its heads, casting each element from GetGraphicElements
        /// with as.
        /// </summary>
        public IList<GraphicElementModel> GetGraphicElementList()
        {
            List<GraphicElementModel> ltElements = new List<GraphicElementModel>();
            List<ElementModel> ltElement;

            foreach (PrinterData printerData in _printersData)
            {
                foreach (PrintheadData printheadData in printerData.PrintheadData)
                {
                    ltElement = printheadData.GetGraphicElements();
                    foreach (ElementModel element in ltElement)
                    {
                        ltElements.Add(element as GraphicElementModel);
                    }
                }
            }

            return ltElements;
        }


        #endregion
        #endregion Document interface

        #region Public Interface

        /// <summary>
        /// Printer data is created on first use for a printer id, so several heads of one printer
        /// share it; AddPrintheadData returns the list position of the head's data. MultipleHits is
        /// set through its notifying setter from the host's last-used value for the head type.
        /// </summary>
        PrintheadData CreatePrintheadData(PrintheadModel printhead)
        {
            // There can be several heads for a single printer
            PrinterData printerData = GetPrinterData(printhead.Printer.Id);
            if (printerData == null)
            {
                printerData = new PrinterData(this, printhead);
                _printersData.Add(printerData);
            }

            int headIndex = printerData.AddPrintheadData(printhead.Index);
            printerData.PrintheadData[headIndex].MultipleHits = Host.Settings.GetLastXHits(printhead.PrintheadTypeId);

            return printerData.PrintheadData[headIndex];
        }

        /// <summary>
        /// Returns null when the printer has no data yet or the head index is not found.
        /// </summary>
        public PrintheadData GetPrintheadData(PrintheadModel printhead)
        {
            PrintheadData printheadData = null;
            PrinterData printerData = GetPrinterData(printhead.Printer.Id);
            if (printerData != null)
            {
                printheadData = printerData.GetPrintheadData(printhead.Index);
            }
            return printheadData;
        }

        #endregion

        /// <summary>
        /// Converts the 1-based CopyOfHead to a list index, e.g. 2 selects index 1. Returns null
        /// when the head is not a copy or the index is past the printer's head count.
        /// </summary>
        public MessageModel.PrintheadData GetCopyOfHeadSourcePrintheadData(PrintheadModel printhead)
        {
            PrintheadData printheadData = GetPrintheadData(printhead);
            if (printheadData != null && printheadData.IsCopyOfHead)
            {
                int copyOfHeadIndex = printheadData.CopyOfHead - 1;
                if (copyOfHeadIndex < printhead.Printer.Printheads.Count)
                {
                    PrintheadModel copyOfHead = printheadData.Printhead.Printer.Printheads[copyOfHeadIndex];
                    return GetPrintheadData(copyOfHead);
                }
            }
            return null;
        }

        /// <summary>
        /// The path is the message's config folder for that printer followed by the printer type's
        /// configuration file name.
        /// </summary>
        public string GetMessageConfigFile(MessageModel.PrinterData printerData)
        {
            string printerConfigFolder = printerData.Message.GetPrinterConfigFolder(printerData.PrinterId);
            return printerConfigFolder + printerData.Printer.PrinterType.GetConfigurationFile(true);
        }

        /// <summary>
        /// Uses the printer's live configuration unless its type reloads configuration from the
        /// message, in which case the message's saved configuration file is loaded. CIJ printers
        /// read "print_delay", others a per-head "distance_to_trigger" name, with 10 as the
        /// default.
        /// </summary>
        public float GetPrintheadDelayFromPrinterConfiguration(PrintheadModel printhead)
        {
            PrinterConfigurationModel printerConfig = printhead.Printer.Configuration;
            if (printhead.Printer.PrinterType.ReloadConfigFromMessage != PrinterTypeModel.ReloadConfigFromMessageEnum.No)
            {
                // Load the Message's original printer configuration, if defined.
                string messageConfigFile = GetMessageConfigFile(GetPrinterData(printhead.Printer.Id));
                printerConfig = new PrinterConfigurationModel();
                printerConfig.Load(messageConfigFile);
            }

            string propertyName;
            if (printhead.Printer.PrinterType.IsCIJPrinter())
                propertyName = "print_delay";
            else
                propertyName = PrinterConfigurationHelper.GetPrintheadPropertyName("distance_to_trigger", printhead.Index);

            return (float)printerConfig.GetDoubleProperty(PrinterConfigurationModel.PRINT_CONFIGURATION_SECTION, propertyName, 10);
        }

        public int GetMaxPrintheadIndexInUse(string printerId)
        {
            return PrintNode.GetMaxPrintheadIndexInUse(printerId);
        }

        /// <summary>
        /// Stacks the substrate's heads top to bottom in screen pixels, setting each head's top and
        /// bottom element offsets and refreshing its print delay from configuration.
        /// PrintheadOffsets is indexed in step with Printheads. Example: ScreenDpiY 96, offset 0.5,
        /// DpiY 48, 32 jets and DotScale 1 put the top at 48 and the bottom at 112.
        /// </summary>
        public int UpdatePrintheadDataElementOffset(SubstrateModel substrate)
        {
            int y = 0;
            for (int i = 0; i < substrate.Printheads.Count; i++)
            {
                PrintheadData printheadData = GetPrintheadData(substrate.Printheads[i]);
                printheadData.PrintDelay = GetPrintheadDelayFromPrinterConfiguration(substrate.Printheads[i]);

                double offset = substrate.PrintheadOffsets[i];
                double height = Host.ScreenDpiY / printheadData.DpiY * printheadData.Jets * printheadData.DotScale;
                // Each head's offset is added to the running y, so it is measured from the bottom
                // of the previous head, not from the substrate top.
                y += (int)System.Math.Round(offset * Host.ScreenDpiY);
                printheadData.ElementOffsetY = y;
                y += (int)System.Math.Round(height);
                printheadData.ElementOffsetY2 = y; // element offset of the bottom element start y
            }

            // The returned y is the bottom of the last head, i.e. the total stacked height.
            return y;
        }

        /// <summary>
        /// Keeps, in element-list order, only the elements that have SquidCheck set.
        /// </summary>
        public IList<ElementModel> GetSquidCheckElementListInPrinthead(PrintheadData printheadData)
        {
            IList<ElementModel> ltElement = new List<ElementModel>();
            List<ElementModel> allElements = printheadData.GetElementList();
            foreach (ElementModel element in allElements)
            {
                if (element.SquidCheck)
                    ltElement.Add(element);
            }
            return ltElement;
        }

        public int GetSquidCheckElementCountInPrinthead(PrintheadData printheadData)
        {
            return GetSquidCheckElementListInPrinthead(printheadData).Count;
        }

        /// <summary>
        /// The printer's data is looked up by serial number, and squid-check elements from all its
        /// heads are joined in head order.
        /// </summary>
        public System.Collections.Generic.IList<ElementModel> GetSquidCheckElementList(PrinterModel printer)
        {
            List<ElementModel> ltElement = new List<ElementModel>();
            PrinterData printerData = GetPrinterData(printer.SerialNo);

            foreach (PrintheadData printheadData in printerData.PrintheadData)
            {
                ltElement.AddRange(GetSquidCheckElementListInPrinthead(printheadData));
            }
            return ltElement;
        }

        /// <summary>
        /// Keeps every element whose ExternalVerification setting is anything other than None.
        /// </summary>
        public System.Collections.Generic.IList<ElementModel> GetExternalVerificationElementListInPrinthead(PrintheadData printheadData)
        {
            IList<ElementModel> ltElement = new List<ElementModel>();
            List<ElementModel> allElements = printheadData.GetElementList();
            foreach (ElementModel element in allElements)
            {
                if (element.ExternalVerification != ElementModel.ExternalVerificationEnum.None)
                    ltElement.Add(element);
            }
            return ltElement;
        }

        /// <summary>
        /// Looks the printer up by serial number like the squid-check version, joining each head's
        /// verification elements in head order.
        /// </summary>
        public System.Collections.Generic.IList<ElementModel> GetExternalVerificationElementList(PrinterModel printer)
        {
            List<ElementModel> ltElement = new List<ElementModel>();
            PrinterData printerData = GetPrinterData(printer.SerialNo);

            foreach (PrintheadData printheadData in printerData.PrintheadData)
            {
                ltElement.AddRange(GetExternalVerificationElementListInPrinthead(printheadData));
            }
            return ltElement;
        }

        public int GetExternalVerificationElementCountInPrinthead(PrintheadData printheadData)
        {
            return GetExternalVerificationElementListInPrinthead(printheadData).Count;
        }
    }
}

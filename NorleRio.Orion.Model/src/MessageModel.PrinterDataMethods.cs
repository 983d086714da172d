/*
 * Keeps one printer's share of a message: its print-mode flags, repeat settings, data source,
 * preview data, fonts and per-head data, with most values held as named entries in the shared
 * `_properties` list. LoadData rebuilds this state from a printer XML element: it resets defaults,
 * then reads configuration, the first data source, fonts and heads in that order, and finally
 * clears flag combinations that the loaded elements no longer allow. SaveData writes the reverse.
 * After the heads are written, SaveData patches the head XML so that copied heads mirror their
 * source and, for some head types, margins match across heads. At print time,
 * CalculateConditionValue and ApplyDBFieldData use the same data source column information to
 * evaluate do-not-print conditions and fill database-field elements. The auto-data helpers keep
 * auto-data indexes unique and within the configured maximum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Drawing;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System.Reflection;
using System.Security;

namespace NorleRio.Orion.Model
{
    public partial class MessageModel : IDocument
    {
        public partial class PrinterData
        {
            /// <summary>
            /// Turning one-shot mode on also turns off pre-build and repeat mode. Those two values
            /// are written straight into `_properties` rather than through SetProperty. Turning it
            /// off leaves them as they are.
            /// </summary>
            public bool OneShotMode 
            {
                // An unset property reads as false.
                get { return _properties.GetBoolProperty(PROP_ONESHOT_MODE, false); }
                set
                {
                    SetProperty(PROP_ONESHOT_MODE, value);
                    if (value)
                    {
                        _properties.SetProperty(PROP_PRE_BUILD, false);
                        _properties.SetProperty(PROP_REPEAT_MODE, false);
                    }
                }
            }
            public bool RepeatMode
            {
                get { return _properties.GetBoolProperty(PROP_REPEAT_MODE, false); }
                set { SetProperty(PROP_REPEAT_MODE, value); }
            }
            public bool ContinousLineMode
            {
                get { return _properties.GetBoolProperty(PROP_CONTINUOUS_LINE_MODE, false); }
                set { SetProperty(PROP_CONTINUOUS_LINE_MODE, value); }
            }            
            
            /// <summary>
            /// An unset quantity reads as 0.
            /// </summary>
            public int RepeatQuantity
            {
                get { return _properties.GetIntProperty(PROP_REPEAT_QUANTITY, 0); }
                set { SetProperty(PROP_REPEAT_QUANTITY, value); }
            }
            /// <summary>
            /// Read-only; written only through SetRepeatLength. An unset value reads as 2.
            /// </summary>
            public double RepeatLengthInUnit
            {
                get { return _properties.GetDoubleProperty(PROP_REPEAT_LENGTH_IN_UNIT, 2); }
            }
            /// <summary>
            /// Read-only; written only through SetRepeatLength. An unset value reads as "column".
            /// </summary>
            public string RepeatLengthUnit
            {
                get
                {
                    return _properties.GetProperty(PROP_REPEAT_LENGTH_UNIT, "column");
                }
            }
            public bool RepeatPrintNoPCBlocked 
            {
                get { return _properties.GetBoolProperty(PROP_REPEAT_PRINT_NO_PC_BLOCKED, false); }
                set { SetProperty(PROP_REPEAT_PRINT_NO_PC_BLOCKED, value); }
            }

            /// <summary>
            /// Writes the unit length, column length and unit as one batch through SetProperties,
            /// so the three values are stored together. The unit length is rounded to three
            /// decimals first, so 12.34567 is stored as 12.346.
            /// </summary>
            public void SetRepeatLength(double repeatLengthInUnit, int repeatLengthInColumn, string unit)
            {
                NorleRio.Orion.Utility.PropertyList p = new PropertyList();
                p.SetProperty(PROP_REPEAT_LENGTH_IN_UNIT, Math.Round(repeatLengthInUnit, 3));
                p.SetProperty(PROP_REPEAT_LENGTH, repeatLengthInColumn);
                p.SetProperty(PROP_REPEAT_LENGTH_UNIT, unit);
                SetProperties(p);
            }
            /// <summary>
            /// Fills the condition cache that GetConditionValue reads. The cache is cleared first,
            /// so when there is no field data or no data source it stays empty and every lookup
            /// falls back to its default.
            /// </summary>
            public void CalculateConditionValue(NorleRio.Orion.Utility.PropertyList dbFieldData)
            {
                _conditionValue.Clear();
                if (dbFieldData != null && this.DataSource != null)
                {
                    DBConditionHelper dbConditionHelper = null;

                    string condition;
                    bool v;
                    // Each distinct condition string is evaluated once. Two elements sharing the
                    // same condition text share one cache entry.
                    foreach (var e in GetElementListWithDoNotPrintCondition())
                    {
                        condition = e.DoNotPrintCondition;
                        if (!_conditionValue.ContainsKey(condition))
                        {
                            // The helper is created lazily, so column info is fetched only when
                            // there is at least one uncached condition.
                            if (dbConditionHelper == null) dbConditionHelper = new DBConditionHelper(this.DataSource.GetColumnsInfo(true));
                            // A condition that cannot be evaluated is cached as false rather than
                            // left out.
                            if (!dbConditionHelper.EvaluateConditionValue(dbFieldData, condition, out v))
                            {
                                v = false;
                            }
                            _conditionValue.Add(condition, v);
                        }
                    }

                }
            }
            /// <summary>
            /// Returns the cached result for the exact condition string, or defaultValue when
            /// CalculateConditionValue has not stored it.
            /// </summary>
            public bool GetConditionValue(string condition, bool defaultValue)
            {
                if (_conditionValue.ContainsKey(condition)) return _conditionValue[condition];
                return defaultValue;
            }

            public string PreviewData
            {
                get { return _properties.GetProperty(PROP_PREVIEW_DATA, string.Empty); }
                // A non-empty value is parsed into `_previewDataProps` before it is stored, so if
                // LoadXml throws, the property is not written. An empty or null value drops the
                // parsed list, and PreviewDataList then returns null.
                set
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (_previewDataProps == null) _previewDataProps = new PropertyList();
                        _previewDataProps.LoadXml(value);
                    }
                    else
                    {
                        _previewDataProps = null;
                    }
                    SetProperty(PROP_PREVIEW_DATA, value);
                }
            }
            /// <summary>
            /// Exposes the list parsed by the PreviewData setter. It is null until a non-empty
            /// preview string has been set.
            /// </summary>
            public PropertyList PreviewDataList { get { return _previewDataProps; } }

            public DataSourceModel DataSource
            {
                // Each read parses the stored XML into a new DataSourceModel. Changing the
                // returned object therefore does not change the stored data until it is assigned
                // back. Callers that need it several times keep a local copy.
                get
                {
                    DataSourceModel result = null;
                    string value = _properties.GetProperty(PROP_DATA_SOURCE, string.Empty);
                    if (!string.IsNullOrEmpty(value))
                    {
                        PropertyList props = new PropertyList("datasource");
                        props.LoadXml(value);
                        result = new DataSourceModel();
                        result.LoadData(props);
                    }
                    return result;
                }
                set
                {
                    // Assigning null stores an empty string, which the getter reads back as null.
                    string xml = string.Empty;
                    if (value != null)
                    {
                        PropertyList props = value.SaveData();
                        xml = props.SaveXml();
                    }
                    SetProperty(PROP_DATA_SOURCE, xml);
                }
            }

            /// <summary>
            /// Returns the internal list itself, so callers add to or clear the same list that
            /// SaveData writes.
            /// </summary>
            public List<FontData> FontList { get { return _fontList; } }
            public List<PrintheadData> PrintheadData { get { return _printheadDataList; } }

            /// <summary>
            /// Puts the printer-level settings back to their defaults before a load.
            /// SetRepeatLength writes zero lengths with the "column" unit. The font list is
            /// cleared, but the printhead list is left as it is.
            /// </summary>
            private void Reset()
            {
                PrinterId = string.Empty;
                PrettyFileName = string.Empty;
                AllowPrintingBeforeAutoDataReceived = false;
                PreBuild = true;
                OneShotMode = false;
                RepeatMode = false;
                RepeatQuantity = 0;
                DataSource = null;
                SetRepeatLength(0, 0, "column");
                PreviewData = string.Empty;
                ReloadConfig = false;
                RasterMode = RasterModeEnum.None;

                _fontList.Clear();
            }

            /// <summary>
            /// The prefix is the element type name followed by a dot, for example "AutoData.".
            /// </summary>
            public static string GetPreviewDataIdPrefix(int printheadIndex, ElementTypeEnum elementType)
            {
                return string.Format("{0}.", elementType.ToString());
            }

            /// <summary>
            /// Orders elements by ascending auto-data index; used as the Sort comparison in
            /// GetDynamicElementList.
            /// </summary>
            private static int CompareElementByAutoDataIndex(ElementModel x, ElementModel y)
            {
                return x.AutoDataIndex.CompareTo(y.AutoDataIndex);
            }
            public bool ContainsElement()
            {
                foreach (var head in this.PrintheadData)
                {
                    if (head.ContainsElement()) return true;
                }
                return false;
            }
            /// <summary>
            /// Concatenates each head's elements of the given type, in head-list order.
            /// </summary>
            private List<ElementModel> GetElementListWithType(ElementTypeEnum type)
            {
                List<ElementModel> result = new List<ElementModel>();
                List<ElementModel> headElementList;
                
                foreach (var headData in _printheadDataList)
                {
                    headElementList = headData.GetElementListWithType(type);
                    result.AddRange(headElementList);
                }
                return result;
            }

            /// <summary>
            /// Builds one list in a fixed order: user data, then auto data sorted by index, then
            /// database fields, then variables. List.Sort is not stable, so auto-data elements with
            /// equal indexes may come out in any order.
            /// </summary>
            public IList<ElementModel> GetDynamicElementList()
            {
                List<ElementModel> autoDataList = GetElementListWithType(ElementTypeEnum.AutoData);
                autoDataList.Sort(CompareElementByAutoDataIndex);
                List<ElementModel> uDataList = GetElementListWithType(ElementTypeEnum.UserData);
                List<ElementModel> dbFieldList = GetElementListWithType(ElementTypeEnum.DatabaseField);
                List<ElementModel> varList = GetElementListWithType(ElementTypeEnum.Variable);

                List<ElementModel> result = new List<ElementModel>();
                result.AddRange(uDataList);
                result.AddRange(autoDataList);
                result.AddRange(dbFieldList);
                result.AddRange(varList);
                return result;
            }

            public List<ElementModel> GetElementListWithDBField()
            {
                return GetElementListWithType(ElementTypeEnum.DatabaseField);
            }

            /// <summary>
            /// Collects every element in every head whose do-not-print condition is non-empty, in
            /// head order.
            /// </summary>
            public List<ElementModel> GetElementListWithDoNotPrintCondition()
            {
                List<ElementModel> result = new List<ElementModel>();
                List<ElementModel> headElementList;

                foreach (var headData in _printheadDataList)
                {
                    headElementList = headData.GetElementList();
                    foreach (var e in headElementList)
                    {
                        if (!string.IsNullOrEmpty(e.DoNotPrintCondition))
                        {
                            result.Add(e);
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Works in three passes. First, each database-field element takes its value, and those
            /// whose ApplyDBFieldData returns true are collected for re-rendering. Next,
            /// do-not-print conditions are evaluated. Last, each collected element renders a
            /// printer bitmap.
            /// </summary>
            public void ApplyDBFieldData(PropertyList dbFieldData, string graphicFolder, bool printDefaultForEmtpy, PropertyList dbFieldDataInUse)
            {
                List<ElementModel> deleteList = new List<ElementModel>();
                string getString= string.Empty;
                List<ElementModel> list = GetElementListWithDBField();

                foreach (ElementModel e in list)
                {
                    if (e.ApplyDBFieldData(dbFieldData, graphicFolder, printDefaultForEmtpy, dbFieldDataInUse))
                    {
                        deleteList.Add(e);
                    }
                }
                
                // This step runs only when a data source is set and an element carries a
                // do-not-print condition.
                list = GetElementListWithDoNotPrintCondition();
                DataSourceModel ds = this.DataSource;
                if (list.Count > 0 && ds != null)
                {
                    XmlSetting columns = ds.GetColumnsInfo(true);
                    DBConditionHelper editHelper = new DBConditionHelper(columns);
                    bool notPring;
                    List<ElementModel> updateRequired = new List<ElementModel>();

                    foreach (ElementModel e in list)
                    {
                        // notPring reports whether this element's condition says it must not
                        // print. getString is filled by the call but not read afterwards.
                        e.ApplyDBFieldData_DoNotPrintCondition(editHelper, dbFieldData, dbFieldDataInUse, out getString, out notPring);
                        if (notPring)
                        {
                            //Embedded ID may be updated by another element
                            string embeddedIdString = e.GetEmbeddedElementIdString();
                            // Elements that embed this element by ID have that ID text removed
                            // from their Data. They are then queued for re-rendering, at most once
                            // each thanks to the Contains check.
                            foreach(ElementModel otherElement in e.PrintheadData.GetElementList())
                            {
                                // The casts force a reference comparison, so only the element
                                // itself is skipped, whatever equality its type defines.
                                if ((object)otherElement == (object)e) continue;
                                string data = otherElement.Data;
                                if (data.Contains(embeddedIdString))
                                {
                                    data = data.Replace(embeddedIdString, string.Empty);
                                    otherElement.Data = data;
                                    if (!deleteList.Contains(otherElement))
                                    {
                                        deleteList.Add(otherElement);
                                    }
                                }
                            }
                            // The element is removed from its head and from the render queue, so
                            // the final pass never renders a deleted element.
                            e.PrintheadData.DeleteElement(e);
                            deleteList.Remove(e);
                        }
                    }
                }

                foreach (ElementModel element in deleteList)
                {
                    // The bitmap is disposed straight away. Only the work done inside
                    // GetBitmapForPrinter is kept.
                    using (Bitmap bmp = element.GetBitmapForPrinter(false))
                    {
                    }
                }
            }

            /// <summary>
            /// Returns the sum of the counts returned by each database-field element. With no data
            /// source, both the model and the columns passed on are null.
            /// </summary>
            public int UpdateDBField()
            {
                DataSourceModel ds = this.DataSource;
                XmlSetting dsColumns = null;
                if (ds != null) dsColumns = ds.GetColumnsInfo(true);
                int result = 0;

                IList<ElementModel> list = GetElementListWithType(ElementTypeEnum.DatabaseField);
                foreach (var e in list)
                {
                    result += e.UpdateDBField(ds, dsColumns);
                }
                return result;
            }

            /// <summary>
            /// AutoData only
            /// </summary>
            /// <returns></returns>
            public List<ElementModel> GetElementListWithAutoData()
            {
                return GetElementListWithType(ElementTypeEnum.AutoData);
            }

            /// <summary>
            /// Returns a localized error message once the auto-data count has reached the
            /// configured maximum, or null when another can be added. With a maximum of 10 and 10
            /// elements present, the message is returned.
            /// </summary>
            public string CheckIfCanAddMoreAutoData()
            {
                var list = GetElementListWithAutoData();
                int maxCount = this.Printer.Configuration.MaxAutoDataCount;
                if (list.Count >= maxCount)
                {
                    return ThisUtils.GetResourceString("ELEMENT_ERROR_TOOMANYAUTODATA", maxCount);
                }
                return null;
            }

           /// <summary>
            /// UserData only
            /// </summary>
            /// <returns>UserData</returns>
            public List<ElementModel> GetElementListWithUserData()
            {
                return GetElementListWithType(ElementTypeEnum.UserData);
            }

            /// <summary>
            /// get autodata index in use, sorted in ascending order
            /// </summary>
            /// <returns>in use autodata indexs</returns>
            private int[] GetInUseAutoDataIndex()
            {
                // Several elements may share an index; each index is kept once, and the result is
                // sorted ascending.
                List<ElementModel> list = GetElementListWithAutoData();
                List<int> indexList = new List<int>();
                foreach (var e in list)
                {
                    if (indexList.IndexOf(e.AutoDataIndex) < 0) indexList.Add(e.AutoDataIndex);
                }
                int[] result = indexList.ToArray();
                Array.Sort(result);
                return result;
            }

            /// <summary>
            /// get next available autodata index
            /// </summary>
            /// <returns></returns>
            public int GetNextAutoDataIndex(int recommendIndex = 0)
            {
                int max = this.Printer.Configuration.MaxAutoDataCount;
                List<int> inUse = new List<int>();
                inUse.AddRange(GetInUseAutoDataIndex());

                if (recommendIndex > 0 && inUse.IndexOf(recommendIndex) < 0)
                {
                    return recommendIndex;
                }

                int start = 0;
                if (inUse.Count > 0) start = inUse[inUse.Count - 1];//bigest index in use
                while (start <= max)
                {
                    start++;
                    if (inUse.IndexOf(start) < 0)
                    {
                        break;
                    }
                }
                // The wrap-around scan finds the lowest free index from 1. If every index from 1
                // to max is taken, the result is clamped to max.
                if (start > max)
                {
                    start = 0;
                    while (start <= max)
                    {
                        start++;
                        if (inUse.IndexOf(start) < 0)
                        {
                            break;
                        }
                    }
                    if (start > max) start = max;
                }
                // An empty list with a maximum of 0 would otherwise end at 0, so the result is
                // never below 1.
                if (start <= 0) start = 1;
                return start;
            }

            public void LoadData(XmlElement root, ref bool dataChanged, ref List<string> warningMessages)
            {
                // Reset runs first so that values missing from the XML fall back to defaults
                // instead of keeping earlier state.
                Reset();
                // warningMessages is passed by reference, so a null list from the caller is
                // replaced with a new one that the caller then sees.
                if (warningMessages == null)
                {
                    warningMessages = new List<string>();
                }
                string xpath;
                XmlNode node = root.Attributes.GetNamedItem("id");
                if (node != null) this.PrinterId = node.Value;
                xpath = "./configuration";
                XmlNodeList nodeList = root.SelectNodes(xpath);
                // Only the first configuration child is read.
                if (nodeList.Count > 0)
                {
                    //printer group data
                    PropertyList props = new PropertyList();
                    props.LoadXmlNode(nodeList[0], false);
                    LoadConfigurationData(props);
                }

                #region datasources
                xpath = "./datasources";
                nodeList = root.SelectNodes(xpath);
                if (nodeList.Count > 0)
                {
                    XmlSetting datasources = new XmlSetting("datasource");
                    datasources.LoadXmlNode(nodeList[0], true);
                    // When no sections are found in the "datasource" layout, the older layout of
                    // "prop" items keyed by "index" is read instead. Each item gets the current ID
                    // attribute name before being added.
                    if (datasources.Sections.Count == 0)
                    {
                        XmlSetting oldWay = new XmlSetting("datasource", "prop", "index");
                        oldWay.LoadXmlNode(nodeList[0], true);
                        foreach (var p in oldWay.Sections)
                        {
                            PropertyList props = p as PropertyList;
                            props.SectionIDAttributeName = datasources.SectionIDAttributeName;
                            datasources.AddItem(props);
                        }
                    }
                    foreach (var p in datasources.Sections)
                    {
                        PropertyList props = p as PropertyList;
                        LoadDataSource(props);
                        // Only the first data source section is loaded; any others are ignored.
                        break;
                    }
                }
                #endregion datasources

                //fonts need to load before heads/elements
                xpath = "./fonts";
                nodeList = root.SelectNodes(xpath);
                if (nodeList.Count > 0)
                {
                    // Fonts are resolved against the first head's available fonts. This happens
                    // before heads load because head loading is documented to need the font list.
                    XmlSetting fonts = new XmlSetting("font", "prop", "index");
                    fonts.LoadXmlNode(nodeList[0], true);
                    //this code assumes at least printhead[0] exists.
                    PrintheadData head = this.PrintheadData[0]; 
                    PrintheadModel printheadModel = head.Printhead;
                    PrinterConfigurationModel config = printheadModel.Printer.Configuration;
                    foreach (var one in fonts.Sections)
                    {
                        PropertyList props = one as PropertyList;
                        FontData fd = new FontData();
                        fd.LoadData(props);
                        // Face name, file and height are captured as text such as
                        // "FaceA[a.ttf,16]" so that any substitution can be detected and reported.
                        string originalInfo = string.Format("{0}[{1},{2}]", fd.FaceName, fd.FileName, fd.Height);


                        FontData matchedFont = head.GetMatchedFont(fd, null);
                        // When a different font is matched, it takes the stored font index so that
                        // references to that index stay valid.
                        if (matchedFont != fd)
                        {
                            //copy over the font index of the .blf with the matched font
                            matchedFont.FontIndex = fd.FontIndex;
                            fd = matchedFont;
                        }

                        // When no usable font is found, the stored values are reloaded so that the
                        // message names the requested face, then loading stops with an exception.
                        if (fd.Font == null)
                        {
                            //restore it
                            fd.LoadData(props);
                            string msg = ThisUtils.GetResourceString("MODEL_MESSAGEMODELPRINTERDATA_NOFONTAVAILABLE", this.PrinterId, fd.FaceName);
                            throw new Exception(msg);
                        }
                        string newInfo = string.Format("{0}[{1},{2}]", fd.FaceName, fd.FileName, fd.Height);
                        // A substituted font marks the data as changed and adds a warning that
                        // gives both descriptions.
                        if (newInfo != originalInfo)
                        {
                            dataChanged = true;
                            string msg = ThisUtils.GetResourceString("MODEL_MESSAGEMODELPRINTERDATA_WARNING_FONTCHANGE", this.PrinterId, originalInfo, newInfo);
                            warningMessages.Add(msg);
                        }
                        _fontList.Add(fd);
                    }
                }
                xpath = "./head";
                nodeList = root.SelectNodes(xpath);

                //could lead to duplicates if heads are out of sequence
                foreach (XmlNode headNode in nodeList)
                {
                    XmlElement e = headNode as XmlElement;
                    int headIndex = 0;
                    // A missing or unparsable index attribute is treated as head 0. Heads whose
                    // index has no matching PrintheadData are skipped.
                    if (!GeneralUtility.TryParseStringToInt32(e.GetAttribute("index"), out headIndex)) headIndex = 0;
                    PrintheadData headData = GetPrintheadData(headIndex);
                    if (headData != null)
                    {
                        headData.LoadData(e, this.PrinterId, ref dataChanged, ref warningMessages);
                        AddPrintheadData(headData);
                    }
                }

                int autoDataCount = this.GetElementListWithAutoData().Count;
                // Pre-build is turned off when auto-data elements exist and the host settings do
                // not allow pre-building with auto data. This sets dataChanged and adds a warning.
                if (this.PreBuild && autoDataCount > 0 && !Host.Settings.AllowAutoDataPreBuild)
                {
                    this.PreBuild = false;
                    dataChanged = true;
                    string msg = ThisUtils.GetResourceString("MODEL_MESSAGEMODELPRINTERDATA_WARNING_PREBUILDAUTODATA", this.PrinterId);
                    warningMessages.Add(msg);
                }
                // One-shot mode without any auto-data element is turned off, with dataChanged set
                // and a warning added.
                if (this.OneShotMode && autoDataCount == 0)
                {
                    this.OneShotMode = false;
                    dataChanged = true;
                    string msg = ThisUtils.GetResourceString("MODEL_MESSAGEMODELPRINTERDATA_WARNING_ONESHOTNOAUTODATA", this.PrinterId);
                    warningMessages.Add(msg);

                }
            }
            /// <summary>
            /// The item's XML is stored first. If it has no "columns" entry, the message's fuller
            /// definition replaces it when one is found. Calculated fields are looked up by the
            /// item's Id and stored, or the old entry is removed when there are none.
            /// </summary>
            private void LoadDataSource(PropertyList itemInMessageXml)
            {
                _properties.SetProperty(PROP_DATA_SOURCE, itemInMessageXml.SaveXml());
                if (!itemInMessageXml.Exists("columns"))
                {
                    PropertyList col = this._message.GetDataSource(itemInMessageXml);
                    if (col != null) _properties.SetProperty(PROP_DATA_SOURCE, col.SaveXml());
                }
                PropertyList dsfields = this._message.GetDataSourceCalcFields(itemInMessageXml.Id);
                if (dsfields != null)
                {
                    _properties.SetProperty(PROP_DATA_SOURCE_CALCFIELDS, dsfields.SaveXml());
                }
                else
                {
                    _properties.RemoveProperty(PROP_DATA_SOURCE_CALCFIELDS);
                }
            }

            /// <summary>
            /// Properties are merged first. The data source is then assigned through the setter,
            /// which serializes the other instance's model again into this instance's property.
            /// </summary>
            public void CopyPrinterDataFrom(PrinterData printerData)
            {
                _properties.Update(printerData._properties);
                this.DataSource = printerData.DataSource;
            }

            public XmlElement SaveData(XmlDocument doc, string prettyFileName)
            {
                // Unused fonts are removed before anything is written, so the fonts section lists
                // only the remaining fonts.
                RemoveUnusedFont();

                XmlElement elementRoot = doc.CreateElement("printer");
                elementRoot.SetAttribute("id", this.PrinterId);
                XmlElement elementTemp;
                XmlSetting xs;
                PropertyList props = this.SaveConfigurationData();
                props.SetProperty(PrinterData.PROP_PRETTY_FILE_NAME, prettyFileName);
                // The data source and preview data are removed from the configuration section. The
                // data source is written in its own section below, and preview data is not written
                // by this method.
                props.RemoveProperty(PrinterData.PROP_DATA_SOURCE);
                props.RemoveProperty(PrinterData.PROP_PREVIEW_DATA);

                // save Properties
                elementTemp = props.SaveXmlElement(doc);
                if (elementTemp != null) elementRoot.AppendChild(elementTemp);

                //save datasource
                if (this.DataSource != null)
                {
                    PropertyList propsDS = this.DataSource.SaveData();
                    xs = new XmlSetting("datasources", "datasource", propsDS.PropertyTag, propsDS.SectionIDAttributeName);
                    //do not save colums into XML, use independant columns.xml
                    string colStr = SecurityElement.Escape(propsDS.GetProperty("columns"));
                    if (colStr.Length + 50 > Host.Settings.MaxXmlDataLength)
                    {
                        propsDS.RemoveProperty("columns");
                    }
                    xs.AddItem(propsDS);
                    elementTemp = xs.SaveXmlElement(doc);
                    if (elementTemp != null) elementRoot.AppendChild(elementTemp);
                }

                // fonts
                xs = new XmlSetting("fonts", "font", "prop", "index");
                foreach (var e in _fontList)
                {
                    PropertyList fontProps = e.SaveData();
                    xs.AddItem(fontProps);
                }
                elementTemp = xs.SaveXmlElement(doc);
                if (elementTemp != null) elementRoot.AppendChild(elementTemp);

                // save each head
                var headElementList = new Dictionary<PrintheadData, XmlElement>();
                XmlElement headElement;
                foreach (var headData in _printheadDataList)
                {
                   headElement = headData.SaveData(doc, int.MaxValue);
                  if (headElement != null) elementRoot.AppendChild(headElement);
                    headElementList.Add(headData, headElement);                 
                }
                // Copied heads are handled only after all heads are written, so the source head's
                // XML always exists. CopyOfHead holds the source head's index, and 0 means the
                // head is not a copy.
                foreach (var headData in _printheadDataList)
                {
                    if (headData.CopyOfHead != 0)
                    {
                        PrintheadData copyPD = GetPrintheadData(headData.CopyOfHead);
                        if (copyPD != null)
                        {
                            CopyPrintheadFromHead(headData,headElementList[headData], copyPD, headElementList[copyPD]);
                        }
                    }
                }

                // The margin rule is decided by the type of the first printhead only. Left margins
                // are aligned before right margins.
                if (this.Printer.Printheads[0].GetPrintheadType().SameElementMargin)
                {
                    this.MakeSameLeftMargin(headElementList);
                    this.MakeSameRightMargin(headElementList);
                }
                return elementRoot;
            }
            /// <summary>
            /// Gives every head the smallest left margin found in the written XML. A head whose
            /// margin is larger has each element's X position shifted right by the difference, so
            /// elements keep their place on the substrate. With margins 10 and 25, the second head
            /// gets 10 and each of its X values grows by 15.
            /// </summary>
            private void MakeSameLeftMargin(IDictionary<PrintheadData, XmlElement> printheadElementList)
            {
                int newLeft, headLeft;
                int left = int.MaxValue;
                string s;
                XmlNode leftNode;
                XmlElement elementTemp;
                foreach (var kp in printheadElementList)
                {                   
                    leftNode = kp.Value.SelectSingleNode("./configuration/prop[@name='Element Left Margin']");
                    if (leftNode != null && leftNode is XmlElement)
                    {
                        s = (leftNode as XmlElement).GetAttribute("value");
                        if (s != null && int.TryParse(s, out headLeft))
                        {
                            // Heads with no parsable margin are ignored. If no head has one, left
                            // stays at int.MaxValue and the second pass changes nothing.
                            if (left > headLeft) left = headLeft;
                        }
                    }
                }
                foreach (var kp in printheadElementList)
                {
                    leftNode = kp.Value.SelectSingleNode("./configuration/prop[@name='Element Left Margin']");
                    if (leftNode != null && leftNode is XmlElement)
                    {
                        elementTemp = leftNode as XmlElement;
                        s = elementTemp.GetAttribute("value");
                        if (s != null && int.TryParse(s, out headLeft) && headLeft > left)
                        {
                            newLeft = headLeft - left;
                            elementTemp.SetAttribute("value", left.ToString());

                            XmlNodeList lNode = kp.Value.SelectNodes("./elements/*/prop[@name='X Position']");
                            int xPos;
                            foreach (var v in lNode)
                            {
                                elementTemp = v as XmlElement;
                                if (elementTemp != null)
                                {
                                    s = elementTemp.GetAttribute("value");
                                    if (int.TryParse(s, out xPos))
                                    {
                                        elementTemp.SetAttribute("value", (xPos + newLeft).ToString());
                                    }
                                }
                            }
                        }
                    }
                }

            }
            /// <summary>
            /// Sets each head's right margin to the smallest right margin found. Unlike the left
            /// margin, no element positions are adjusted.
            /// </summary>
            private void MakeSameRightMargin(IDictionary<PrintheadData, XmlElement> printheadElementList)
            {
                int headRight;
                int right = int.MaxValue;
                string s;
                XmlNode rightNode;
                XmlElement elementTemp;
                foreach (var kp in printheadElementList)
                {
                    rightNode = kp.Value.SelectSingleNode("./configuration/prop[@name='Element Right Margin']");
                    if (rightNode != null && rightNode is XmlElement)
                    {
                        s = (rightNode as XmlElement).GetAttribute("value");
                        if (s != null && int.TryParse(s, out headRight))
                        {
                            if (right > headRight) right = headRight;
                        }
                    }
                }
                foreach (var kp in printheadElementList)
                {
                    rightNode = kp.Value.SelectSingleNode("./configuration/prop[@name='Element Right Margin']");
                    if (rightNode != null && rightNode is XmlElement)
                    {
                        elementTemp = rightNode as XmlElement;
                        s = elementTemp.GetAttribute("value");
                        if (s != null && int.TryParse(s, out headRight) && headRight > right)
                        {
                            elementTemp.SetAttribute("value", right.ToString());
                        }
                    }
                }
            }

            /// <summary>
            /// Rewrites the target head's XML from the source head. The geometry and static-content
            /// properties are copied, the copy offset is applied, the static bitmap files are
            /// duplicated, and the source's element list is cloned.
            /// </summary>
            private void CopyPrintheadFromHead(PrintheadData targetPrintheadData, XmlElement targetPrintheadElement,
                PrintheadData sourcePrintheadData, XmlElement sourcePrintheadElement)
            {
                string[] props = new string[]
                {
                    MessageModel.PrintheadData.PROP_STATIC_BMP_X, MessageModel.PrintheadData.PROP_STATIC_BMP_Y,
                    MessageModel.PrintheadData.PROP_STATIC_ELEMENTS, MessageModel.PrintheadData.PROP_SUBSTRATE_JET_HEIGHT,
                    MessageModel.PrintheadData.PROP_ELEMENT_LEFT_MARGIN, MessageModel.PrintheadData.PROP_ELEMENT_RIGHT_MARGIN, 
                    MessageModel.PrintheadData.PROP_ELEMENT_TOP_MARGIN, MessageModel.PrintheadData.PROP_ELEMENT_BOTTOM_MARGIN

                };                
                
                string[] bmpProps = new string[]
                {
                    MessageModel.PrintheadData.PROP_STATIC_BMP, MessageModel.PrintheadData.PROP_STATIC_EXT_BMP
                };

                string[] bmpFileNameIds = new string[]
                {
                    MessageModel.PrintheadData.STATIC_ELEMENTS_BMP_FILENAE, MessageModel.PrintheadData.STATIC_ELEMENTS_EXT_BMP_FILENAE
                };


                PropertyList sourceProps = sourcePrintheadData.SaveConfigurationData();
                PropertyList targetProps = targetPrintheadData.SaveConfigurationData();
                foreach (string prop in props)
                {
                    targetProps.SetProperty(prop, sourceProps.GetProperty(prop));
                }
                // The offset is converted to dots by multiplying by the horizontal DPI and
                // rounding. An offset of 0.5 at 300 DPI gives 150.
                int offset = (int)Math.Round(targetPrintheadData.CopyOffset * targetPrintheadData.DpiX, 0);
                int x;
                x = targetProps.GetIntProperty(MessageModel.PrintheadData.PROP_STATIC_BMP_X, 0);
                targetProps.SetProperty(MessageModel.PrintheadData.PROP_STATIC_BMP_X, x + offset);
                x = targetProps.GetIntProperty(MessageModel.PrintheadData.PROP_ELEMENT_LEFT_MARGIN, 0);
                targetProps.SetProperty(MessageModel.PrintheadData.PROP_ELEMENT_LEFT_MARGIN, x + offset);

                int sourceWidth = sourceProps.GetIntProperty(MessageModel.PrintheadData.PROP_SUBSTRATE_JET_WIDTH, 0);
                int targetWidth = targetProps.GetIntProperty(MessageModel.PrintheadData.PROP_SUBSTRATE_JET_WIDTH, 0);
                x = targetProps.GetIntProperty(MessageModel.PrintheadData.PROP_ELEMENT_RIGHT_MARGIN, 0);
                // The copied right margin is reduced by the width difference plus the offset. A
                // right margin of 20, source width 1000, target width 900 and offset 150 gives 20
                // - (100 + 150) = -230.
                x = x - (sourceWidth - targetWidth + offset);
                targetProps.SetProperty(MessageModel.PrintheadData.PROP_ELEMENT_RIGHT_MARGIN, x);

                string path = _message._messageFileFolder;
                // For each static bitmap the source has, a new file name is generated for the
                // target and the file is copied. The target property is updated only when the
                // source file exists. Paths are built by joining the message folder string and the
                // file name directly.
                for (int i = 0; i < bmpProps.Length; i++)
                {
                    if (sourceProps.Exists(bmpProps[i]))
                    {
                        string sourceFileName = sourceProps.GetProperty(bmpProps[i]);
                        string targetFileName = targetPrintheadData.GenerateStaticBitmapFileName(null, bmpFileNameIds[i]);
                        if (File.Exists(path + sourceFileName))
                        {
                            FileIOUtility.SafeCopyFile(path + sourceFileName, path + targetFileName);
                            targetProps.SetProperty(bmpProps[i], targetFileName);
                        }
                    }
                }

                string[] xsPath = new string[] 
                {
                    "./configuration", "./elements"                    
                };

                // All existing configuration and elements children are removed, including repeats,
                // before the new ones are appended.
                foreach (var s in xsPath)
                {
                    var xmlNode = targetPrintheadElement.SelectSingleNode(s);
                    while (xmlNode != null)
                    {
                        targetPrintheadElement.RemoveChild(xmlNode);
                        xmlNode = targetPrintheadElement.SelectSingleNode(s);
                    }
                }

                //make sure the child node is before the element node!!!
                var pNode = targetProps.SaveXmlElement(sourcePrintheadElement.OwnerDocument);
                targetPrintheadElement.AppendChild(pNode);

                XmlNode elementsNode = sourcePrintheadElement.SelectSingleNode("./elements");
                // The clone is detached from the source, so stripping properties below does not
                // change the source head's XML.
                XmlNode elements = elementsNode.Clone();

                var targetPrinter = targetPrintheadData.PrinterData.Printer;
                
                //strip out any incompatible elements
                List<string> removeList = new List<string>();
                int squidCheckCountSource = sourcePrintheadData.GetBarcodeElementsWithSquidCheck().Count;
                int squidCheckCountOnExternalVerification = sourcePrintheadData.GetBarcodeElementsWithExternalVerification().Count;
                // The SquidCheck property is removed from the cloned elements when the target head
                // does not copy it or the target printer lacks the feature. The External
                // Verification property is always removed when the source has any such barcode.
                if (squidCheckCountSource > 0)
                {
                    if (!targetPrintheadData.CopySquidCheck || !targetPrinter.IsFeatureSupported(PrinterFeatureEnum.UserDefinedSquidIcon))
                    {
                        removeList.Add("SquidCheck");
                    }
                }
                if (squidCheckCountOnExternalVerification > 0)
                {
                    removeList.Add("External Verification");
                }
                foreach (var s in removeList)
                {
                    // The XPath matches the named prop under each element child, so the property
                    // is removed while the element itself is kept.
                    string xpathBarcodes = "./*/prop[@name='" + s + "']";
                    XmlNodeList barcodeNodeList = elements.SelectNodes(xpathBarcodes);
                    foreach (XmlNode one in barcodeNodeList)
                    {
                        one.ParentNode.RemoveChild(one);
                    }
                }

                targetPrintheadElement.AppendChild(elements);
            }

            /// <summary>
            /// Gathers each head's graphic source file names, keeping the first occurrence of each
            /// name under case-sensitive comparison. When a root path is given, each name is
            /// prefixed with the normalized folder.
            /// </summary>
            public IList<string> GetGraphicElementSourceFilesList(string rootPathName)
            {
                List<string> result = new List<string>();
                foreach (var headData in _printheadDataList)
                {
                    foreach (var fileName in headData.GetGraphicElementSourceFilesList())
                    {
                        if (result.IndexOf(fileName) < 0)
                        {
                            result.Add(fileName);
                        }
                    }
                }

                //always use normalized full path name
                if (!string.IsNullOrEmpty(rootPathName))
                {
                    string root = FileIOUtility.NormalizeFolderName(rootPathName);
                    for (int i = 0; i < result.Count; i++)
                    {
                        result[i] = root + result[i];
                    }
                }

                return result;
            }
            /// <summary>
            /// Matches by reference and returns the first head using this printhead, or null.
            /// </summary>
            public PrintheadData GetPrintheadData(PrintheadModel printhead)
            {
                foreach (var headData in _printheadDataList)
                {
                    if (headData.Printhead == printhead) return headData;
                }
                return null;
            }

            /// <summary>
            /// Returns the first head with this index, or null when none exists.
            /// </summary>
            public PrintheadData GetPrintheadData(int headIndex)
            {
                foreach (var headData in _printheadDataList)
                {
                    if (headData.PrintheadIndex == headIndex) return headData;
                }
                return null;
            }

            /// <summary>
            /// Creates a head for the index and returns whatever the PrintheadData overload of
            /// AddPrintheadData returns.
            /// </summary>
            public int AddPrintheadData(int headIndex)
            {
                PrintheadData data = new PrintheadData(this, headIndex);
                return AddPrintheadData(data);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Where an element's data comes from, as the editors set it (ElementModel.DataSource).
    /// </summary>
    public enum DatasourceTypeEnum
    {
        Internal = -1,
        Database = 1,
    }

    public enum DataSourceEnum
    {
        NotDatabase = -1,
        Database = 1,
        DBDATA_DATASOURCE = Database,
    }

    /// <summary>
    /// Raised when a change made by an editor leaves the element with warnings or errors; setting
    /// Cancel takes the change back.
    /// </summary>
    public delegate void ElementValidatingWarningAndErrorEventHandler(object sender, List<string> warnings, List<string> errors, CancelEventArgs e);

    /// <summary>
    /// What the editors use besides the property store.
    /// </summary>
    public abstract partial class ElementModel
    {
        /// <summary>
        /// Raised after a property change when validating the element gave warnings or errors.
        /// </summary>
        public event ElementValidatingWarningAndErrorEventHandler ElementValidatingWarningAndErrorHandler;

        /// <summary>
        /// Runs the element's validation after a change when an editor listens; returns false when
        /// the editor cancelled the change.
        /// </summary>
        protected bool ValidateChangeForEditor()
        {
            if (ElementValidatingWarningAndErrorHandler == null || _printheadData == null) return true;
            List<string> warnings = new List<string>();
            List<string> errors = new List<string>();
            ValidateElement(null, warnings, errors);
            if (warnings.Count == 0 && errors.Count == 0) return true;
            CancelEventArgs e = new CancelEventArgs();
            ElementValidatingWarningAndErrorHandler(this, warnings, errors, e);
            return !e.Cancel;
        }

        /// <summary>
        /// The kind of source of the data: -1 none, 1 a database (DatasourceTypeEnum).
        /// </summary>
        public int DataSource
        {
            get { return _properties.GetIntProperty(PROP_DATA_SOURCE, -1); }
            set { SetProperty(PROP_DATA_SOURCE, value); }
        }

        /// <summary>
        /// Drawing order on the editor canvas (below 0: under the other elements).
        /// </summary>
        /// <summary>
        /// Moves the element up against the top edge of its printhead (true) or down against
        /// the bottom edge (false), so it joins the part on the neighbouring head: the bottom
        /// head's elements snap to its top, the top head's to its bottom (008 editor).
        /// </summary>
        public void SnapToPrinthead(bool top)
        {
            if (_printheadData == null || Locked) return;
            int y = top ? 0 : _printheadData.Jets - Bound.Height;
            if (y < 0) y = 0;
            if (y != Location.Y) Location = new Point(Location.X, y);
        }

        public int ZIndex
        {
            get { return _properties.GetIntProperty(PROP_ZINDEX, 0); }
            set { SetProperty(PROP_ZINDEX, value); }
        }

        /// <summary>
        /// Text a dynamic element starts with when switched to user, auto or database data: with
        /// fromCurrentData the text it shows now, otherwise its kind's default text.
        /// </summary>
        public static string GenerateDefaultData(ElementModel element, bool fromCurrentData)
        {
            if (element == null) return string.Empty;
            GraphicElementModel graphic = element as GraphicElementModel;
            if (graphic != null) return graphic.IsOrionGraphic ? string.Empty : graphic.SourceGraphicFileNameHint;
            string data = string.Empty;
            if (fromCurrentData)
            {
                try { data = element.GetDisplayData(ElementDisplayFormatEnum.RealData); }
                catch (Exception) { data = element.Data; }
            }
            if (string.IsNullOrEmpty(data)) data = element.DefaultData;
            return data ?? string.Empty;
        }
    }

    public partial class MessageModel
    {
        public partial class PrintheadData
        {
            public List<ElementModel> GetShiftElements()
            {
                return new List<ElementModel>(_shiftElements.ToArray());
            }

            public List<ElementModel> GetCounterElements()
            {
                return new List<ElementModel>(_counterElements.ToArray());
            }

            /// <summary>
            /// A size in inches in this printhead's dots.
            /// </summary>
            public Size PhysicalSizeToPrintheadJetSize(SizeF inches)
            {
                int scale = Math.Max(1, _dotScale);
                return new Size((int)Math.Round(inches.Width * DpiX / scale), (int)Math.Round(inches.Height * DpiY / scale));
            }

            /// <summary>
            /// The elements the element may embed (see GetEmbedElementList).
            /// </summary>
            public List<ElementModel> GetElementListForEmbedding(ElementModel element)
            {
                List<ElementModel> list = new List<ElementModel>();
                foreach (EmbedElementItem item in GetEmbedElementList(element, false, false))
                    if (item.Element != null) list.Add(item.Element);
                return list;
            }

            /// <summary>
            /// Fixed texts that can be embedded, key = the text embedded, value = what it is.
            /// </summary>
            public IDictionary<string, string> GetConstantListForEmbedding(ElementModel element)
            {
                Dictionary<string, string> list = new Dictionary<string, string>();
                list.Add(EmbedElementItem.ASCII, "ASCII");
                return list;
            }

            /// <summary>
            /// The printer's production counter and system ids, key = the text embedded, value =
            /// the printer's value.
            /// </summary>
            public IDictionary<string, string> GetProdCounterSysIDListForEmbedding(ElementModel element)
            {
                Dictionary<string, string> list = new Dictionary<string, string>();
                foreach (EmbedElementItem item in GetEmbedElementList(element, false, true))
                {
                    if (item.Element == null && !string.IsNullOrEmpty(item.KeyValueData.Key) && !list.ContainsKey(item.KeyValueData.Key))
                        list.Add(item.KeyValueData.Key, item.KeyValueData.Value);
                }
                return list;
            }

            /// <summary>
            /// Every element the element uses, and the ones those use, and so on (embedded data,
            /// a counter's trigger counter and reset shift).
            /// </summary>
            public List<ElementModel> GetRecursivedReferenceElementList(ElementModel element)
            {
                List<ElementModel> result = new List<ElementModel>();
                Queue<ElementModel> todo = new Queue<ElementModel>();
                todo.Enqueue(element);
                while (todo.Count > 0)
                {
                    ElementModel e = todo.Dequeue();
                    List<ElementModel> used = GetEmbeddedElementList(e.Data, null);
                    CounterElementModel counter = e as CounterElementModel;
                    if (counter != null)
                    {
                        if (counter.TriggerIsCounter)
                        {
                            ElementModel trigger = GetElementById(counter.Trigger);
                            if (trigger != null) used.Add(trigger);
                        }
                        if (counter.ResetByShift)
                        {
                            ElementModel shift = GetElementById(counter.ResetTime);
                            if (shift != null) used.Add(shift);
                        }
                    }
                    foreach (ElementModel u in used)
                    {
                        if (u == element || result.Contains(u)) continue;
                        result.Add(u);
                        todo.Enqueue(u);
                    }
                }
                return result;
            }

            /// <summary>
            /// Takes out of the data the ids of elements that embed the element (directly or
            /// through others) and the element's own id; they go to invalidReferences.
            /// </summary>
            public string FixRecursivelyReferencedElement(string data, ElementModel element, List<string> invalidReferences)
            {
                string result = data ?? string.Empty;
                foreach (string id in ElementModel.GetEmbeddedElementList(result))
                {
                    ElementModel e = GetElementByEmbeddedIdString(id);
                    if (e == null) continue;
                    if (e == element || GetRecursivedReferenceElementList(e).Contains(element))
                    {
                        result = GeneralUtility.ReplaceStringIgnoreCase(result, id, string.Empty);
                        if (invalidReferences != null && !invalidReferences.Contains(id)) invalidReferences.Add(id);
                    }
                }
                return result;
            }

            /// <summary>
            /// Takes out of the data the embedded ids that name no element of this printhead and
            /// no system id of the printer; they go to invalidReferences.
            /// </summary>
            public string FixInvalidEmbeddedElement(string data, ElementModel element, List<string> invalidReferences)
            {
                string result = data ?? string.Empty;
                foreach (string id in ElementModel.GetEmbeddedElementList(result))
                {
                    if (GetElementByEmbeddedIdString(id) != null || PrinterConfigurationHelper.IsEmbeddedProdCounterOrSysID(id)) continue;
                    result = GeneralUtility.ReplaceStringIgnoreCase(result, id, string.Empty);
                    if (invalidReferences != null && !invalidReferences.Contains(id)) invalidReferences.Add(id);
                }
                return result;
            }

            /// <summary>
            /// The other part on this printhead of an element split over printheads (same span
            /// id).
            /// </summary>
            public ElementModel FindSplitElementBySpanId(ElementModel element)
            {
                if (element == null || string.IsNullOrEmpty(element.SpanId)) return null;
                foreach (ElementModel e in GetElementList())
                {
                    if (e != element && element.SpanId.Equals(e.SpanId, StringComparison.OrdinalIgnoreCase)) return e;
                }
                return null;
            }

            /// <summary>
            /// The other part on this printhead of an element split over printheads: same span id,
            /// or else the same kind and data (CheckSameSplitElement).
            /// </summary>
            public ElementModel FindSplitElement(ElementModel element)
            {
                ElementModel found = FindSplitElementBySpanId(element);
                if (found != null) return found;
                foreach (ElementModel e in GetElementList())
                {
                    if (e != element && e.CheckSameSplitElement(element)) return e;
                }
                return null;
            }

            /// <summary>
            /// Following candidate's trigger counters leads back to counter (so counter must not be
            /// triggered by candidate).
            /// </summary>
            public bool IsCounterRecursivelyReferencedAsTrigger(CounterElementModel candidate, CounterElementModel counter)
            {
                List<CounterElementModel> seen = new List<CounterElementModel>();
                CounterElementModel c = candidate;
                while (c != null && !seen.Contains(c))
                {
                    if (c == counter) return true;
                    seen.Add(c);
                    c = c.TriggerIsCounter ? GetElementById(c.Trigger) as CounterElementModel : null;
                }
                return false;
            }

            /// <summary>
            /// The counters that count on the counter.
            /// </summary>
            public List<CounterElementModel> GetReferencedAsTriggerCounterList(CounterElementModel counter)
            {
                List<CounterElementModel> list = new List<CounterElementModel>();
                foreach (CounterElementModel c in _counterElements)
                {
                    if (c != counter && c.TriggerIsCounter && counter.Id.Equals(c.Trigger, StringComparison.OrdinalIgnoreCase)) list.Add(c);
                }
                return list;
            }

            /// <summary>
            /// The text, its embedded elements shown, has more than one line.
            /// </summary>
            public bool IsMultilineText(string data)
            {
                if (string.IsNullOrEmpty(data)) return false;
                if (data.IndexOf('\n') >= 0) return true;
                foreach (ElementModel e in GetEmbeddedElementList(data, null))
                {
                    string shown = GetElementDisplayData(e.GetEmbeddedElementIdString(), ElementDisplayFormatEnum.RealData);
                    if (shown != null && shown.IndexOf('\n') >= 0) return true;
                }
                return false;
            }

            /// <summary>
            /// The text embeds an element whose shown length varies with its value (a date with
            /// month names, a shift name), so its lines differ in length from print to print.
            /// </summary>
            public bool ContainsVariableLengthLines(string data)
            {
                foreach (ElementModel e in GetEmbeddedElementList(data, null))
                {
                    TextElementModel text = e as TextElementModel;
                    if (text == null || text.IsStaticElement(false)) continue;
                    string shown = text.GetDisplayData(ElementDisplayFormatEnum.RealData) ?? string.Empty;
                    string longest = text.GetLongestDisplayData(ElementDisplayFormatEnum.RealData, text.FontData) ?? string.Empty;
                    if (shown.Length != longest.Length) return true;
                }
                return false;
            }
        }
    }
}

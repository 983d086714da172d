using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public partial class MessageModel
    {
        // Backing fields of the events and properties declared in MessageModel.PropertiesAndMapping.cs
        // and MessageModel.DocumentAndPrintheadProperties.cs.
        private GeneralErrorEventHandler _messageOpenWarning;
        private OrionShowingInfoErrorWarningHandler _messageSaveErrorWarning;
        private CancelEventHandler _documentSaving;
        private EventHandler _documentSaved;
        private EventHandler _documentModifiedFlagChanged;
        private string _messageName = string.Empty;
        private PrintNodeModel _printNode;

        /// <summary>
        /// The elements of one printhead of a message: the typed lists, the printhead's
        /// resolution and size in dots, the element lookups and the links between elements.
        /// </summary>
        public partial class PrintheadData
        {
            #region Resolution and size

            /// <summary>
            /// Dots per inch across the substrate (times DotScale).
            /// </summary>
            public float DpiX { get; set; }

            /// <summary>
            /// Dots per inch along the jets (times DotScale).
            /// </summary>
            public float DpiY { get; set; }

            /// <summary>
            /// Screen dots one printer dot is drawn with (the dot pattern width of DOD printers).
            /// </summary>
            public int DotScale
            {
                get { return _dotScale; }
            }

            /// <summary>
            /// Top and bottom of this printhead's area in the editor, in screen pixels from the
            /// substrate top (MessageModel.UpdatePrintheadDataElementOffset).
            /// </summary>
            public int ElementOffsetY { get; set; }
            public int ElementOffsetY2 { get; set; }

            /// <summary>
            /// The substrate under this printhead in dots: its width at the printhead's resolution,
            /// the printhead's jets high.
            /// </summary>
            public Size GetSubstrateJetSize()
            {
                int width = 0;
                MessageModel message = _printerData != null ? _printerData.Message : null;
                SubstrateModel substrate = (message != null && _printhead != null) ? message.GetSubstrate(_printhead) : null;
                if (substrate != null && DpiX > 0)
                    width = (int)Math.Round(substrate.Width * DpiX / Math.Max(1, _dotScale));
                return new Size(width, _printhead != null ? _printhead.Jets : 0);
            }

            public Rectangle GetSubstrateJetBound()
            {
                return new Rectangle(new Point(0, 0), GetSubstrateJetSize());
            }

            #endregion

            #region Element lists

            public List<TextElementModel> TextElements { get { return _textElements; } }
            public List<ParaTextElementModel> ParaTextElements { get { return _paraTextElements; } }
            public List<BarcodeElementModel> BarcodeElements { get { return _barcodeElements; } }
            public List<CounterElementModel> CounterElements { get { return _counterElements; } }
            public List<DatetimeElementModel> DatetimeElements { get { return _datetimeElements; } }
            public List<ShiftElementModel> ShiftElements { get { return _shiftElements; } }
            public List<CalcFieldElementModel> CalcFieldElements { get { return _calcFieldElements; } }
            public List<VoicePickCodeElementModel> VoicePickCodeElements { get { return _voicePickCodeElements; } }
            public List<GraphicElementModel> GraphicElements { get { return _graphicElements; } }

            /// <summary>
            /// Every element of the printhead: texts, paragraphs, barcodes, counters, dates,
            /// shifts, calculations, voice pick codes, graphics.
            /// </summary>
            public List<ElementModel> GetElementList()
            {
                List<ElementModel> list = new List<ElementModel>();
                list.AddRange(_textElements);
                list.AddRange(_paraTextElements);
                list.AddRange(_barcodeElements);
                list.AddRange(_counterElements);
                list.AddRange(_datetimeElements);
                list.AddRange(_shiftElements);
                list.AddRange(_calcFieldElements);
                list.AddRange(_voicePickCodeElements);
                list.AddRange(_graphicElements);
                return list;
            }

            public List<ElementModel> GetGraphicElements()
            {
                return new List<ElementModel>(_graphicElements.ToArray());
            }

            public List<ElementModel> GetBarcodeElements()
            {
                return new List<ElementModel>(_barcodeElements.ToArray());
            }

            public List<ElementModel> GetBarcodeElementsWithSquidCheck()
            {
                List<ElementModel> list = new List<ElementModel>();
                foreach (BarcodeElementModel e in _barcodeElements) if (e.SquidCheck) list.Add(e);
                return list;
            }

            public List<ElementModel> GetBarcodeElementsWithExternalVerification()
            {
                List<ElementModel> list = new List<ElementModel>();
                foreach (BarcodeElementModel e in _barcodeElements)
                    if (e.ExternalVerification != ElementModel.ExternalVerificationEnum.None) list.Add(e);
                return list;
            }

            public List<ElementModel> GetUserDataElementList()
            {
                return GetElementListWithType(ElementTypeEnum.UserData);
            }

            /// <summary>
            /// Elements that can be drawn in advance (into the static elements bitmap).
            /// includeDisabled takes disabled elements too; shallowCheck only counts Static
            /// elements (see ElementModel.IsStaticElement).
            /// </summary>
            public List<ElementModel> GetStaticElementList(bool includeDisabled, bool shallowCheck)
            {
                List<ElementModel> list = new List<ElementModel>();
                foreach (ElementModel e in GetElementList())
                {
                    if (!includeDisabled && !e.Visible) continue;
                    if (e.IsStaticElement(shallowCheck)) list.Add(e);
                }
                return list;
            }

            /// <summary>
            /// The list in the order they are drawn: elements printed over their background
            /// (InverseBg) last.
            /// </summary>
            private IList<ElementModel> OrderElementListInverseBgToEnd(IList<ElementModel> elements)
            {
                List<ElementModel> result = new List<ElementModel>();
                foreach (ElementModel e in elements) if (!e.InverseBg) result.Add(e);
                foreach (ElementModel e in elements) if (e.InverseBg) result.Add(e);
                return result;
            }

            /// <summary>
            /// Drops every element and setting of the printhead.
            /// </summary>
            private void Reset()
            {
                foreach (ElementModel e in GetElementList())
                    e.PropertiesChangedEventHandler -= element_PropertiesChangedEventHandler;
                _textElements.Clear();
                _paraTextElements.Clear();
                _barcodeElements.Clear();
                _counterElements.Clear();
                _datetimeElements.Clear();
                _shiftElements.Clear();
                _calcFieldElements.Clear();
                _voicePickCodeElements.Clear();
                _graphicElements.Clear();
                _properties.Reset();
                _lastCreatedElementBound = Rectangle.Empty;
            }

            #endregion

            #region Embedded elements

            /// <summary>
            /// The elements embedded in an element's data (004 ZPL converter, 008 editor).
            /// </summary>
            public List<ElementModel> GetEmbeddedElementList(ElementModel element, ElementModel exclude = null)
            {
                if (element == null) return new List<ElementModel>();
                return GetEmbeddedElementList(element.Data, exclude);
            }

            /// <summary>
            /// The elements the data embeds ("{Counter 1}"), each once, without exclude.
            /// </summary>
            public List<ElementModel> GetEmbeddedElementList(string data, ElementModel exclude = null)
            {
                List<ElementModel> list = new List<ElementModel>();
                foreach (string id in ElementModel.GetEmbeddedElementList(data))
                {
                    ElementModel e = GetElementByEmbeddedIdString(id);
                    if (e != null && e != exclude && !list.Contains(e)) list.Add(e);
                }
                return list;
            }

            /// <summary>
            /// How many items the data embeds: elements of this printhead, and with
            /// includeNonElement also the printer's system ids and production counter.
            /// </summary>
            public int GetEmbeddedItemCount(string data, bool includeNonElement)
            {
                int count = 0;
                foreach (string id in ElementModel.GetEmbeddedElementList(data))
                {
                    if (GetElementByEmbeddedIdString(id) != null) count++;
                    else if (includeNonElement && PrinterConfigurationHelper.IsEmbeddedProdCounterOrSysID(id)) count++;
                }
                if (includeNonElement && !string.IsNullOrEmpty(data))
                {
                    foreach (string id in PrinterConfigurationHelper.GenerateEmbeddedSysIDStrings())
                    {
                        if (data.IndexOf(id, StringComparison.OrdinalIgnoreCase) >= 0 && ElementModel.GetEmbeddedElementList(data).IndexOf(id) < 0) count++;
                    }
                }
                return count;
            }

            /// <summary>
            /// What an element may embed: the other text elements of the printhead that do not
            /// embed it themselves, with withAsciiCode the character-code item, with withSysIDs the
            /// printer's system ids and production counter.
            /// </summary>
            public EmbedElementItem[] GetEmbedElementList(ElementModel element, bool withAsciiCode, bool withSysIDs)
            {
                List<EmbedElementItem> items = new List<EmbedElementItem>();
                foreach (ElementModel e in GetElementList())
                {
                    if (e == element || !(e is TextElementModel) || e is ParaTextElementModel) continue;
                    if (element != null && GetEmbeddedElementList(e.Data, null).Contains(element)) continue;
                    items.Add(new EmbedElementItem(e));
                }
                if (withAsciiCode)
                    items.Add(new EmbedElementItem(new KeyValuePair<string, string>(EmbedElementItem.ASCII, string.Empty)));
                if (withSysIDs && _printerData != null && _printerData.Printer != null)
                {
                    List<string> ids = PrinterConfigurationHelper.GenerateEmbeddedSysIDStrings();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        string value = GetNonElementEmbeddedIDStringData(ids[i], false, false);
                        items.Add(new EmbedElementItem(new KeyValuePair<string, string>(ids[i], value == ids[i] ? string.Empty : value)));
                    }
                    items.Add(new EmbedElementItem(new KeyValuePair<string, string>("{PROD}", string.Empty)));
                }
                return items.ToArray();
            }

            /// <summary>
            /// The elements that embed the element, or that a counter uses as its trigger or its
            /// reset shift.
            /// </summary>
            public List<ElementModel> GetReferencedElementList(ElementModel element)
            {
                List<ElementModel> list = new List<ElementModel>();
                string id = element.GetEmbeddedElementIdString();
                foreach (ElementModel e in GetElementList())
                {
                    if (e == element) continue;
                    bool refers = e.Data.IndexOf(id, StringComparison.OrdinalIgnoreCase) >= 0;
                    CounterElementModel counter = e as CounterElementModel;
                    if (!refers && counter != null)
                    {
                        refers = (counter.TriggerIsCounter && element.Id.Equals(counter.Trigger, StringComparison.OrdinalIgnoreCase))
                            || (counter.ResetByShift && element.Id.Equals(counter.ResetTime, StringComparison.OrdinalIgnoreCase));
                    }
                    if (refers) list.Add(e);
                }
                return list;
            }

            /// <summary>
            /// Takes the element's id out of the data of the elements that embed it.
            /// </summary>
            private void DeleteReferencedElement(ElementModel element)
            {
                string id = element.GetEmbeddedElementIdString();
                foreach (ElementModel e in GetElementList())
                {
                    if (e == element || e.Data.IndexOf(id, StringComparison.OrdinalIgnoreCase) < 0) continue;
                    e.DeleteEmbeddedElement(element);
                }
            }

            /// <summary>
            /// Counters counting on a deleted counter go back to counting on the print trigger.
            /// </summary>
            private void ResetCounterTriggerForCounterElement(CounterElementModel deleted)
            {
                foreach (CounterElementModel counter in _counterElements)
                {
                    if (counter != deleted && counter.TriggerIsCounter && deleted.Id.Equals(counter.Trigger, StringComparison.OrdinalIgnoreCase))
                        counter.ResetTriggerToPrintTrigger();
                }
            }

            /// <summary>
            /// Counters reset by a deleted shift are no longer reset automatically.
            /// </summary>
            private void ResetCounterAutoResetForShiftElement(ShiftElementModel deleted)
            {
                foreach (CounterElementModel counter in _counterElements)
                {
                    if (counter.ResetByShift && deleted.Id.Equals(counter.ResetTime, StringComparison.OrdinalIgnoreCase))
                        counter.ResetAutoResetToNoAutoReset();
                }
            }

            #endregion

            #region Preview data

            /// <summary>
            /// For a database field element, its field's value in the printer's preview record
            /// (formatted as the element formats it, unless raw); otherwise, or when the record
            /// lacks the field, defaultData.
            /// </summary>
            public string GetElementPreviewData(ElementModel element, string defaultData, bool raw)
            {
                if (element == null || _printerData == null) return defaultData;
                string field = element.DatabaseField;
                if (string.IsNullOrEmpty(field)) return defaultData;
                PropertyList preview = _printerData.PreviewDataList;
                if (preview == null || !preview.Exists(field)) return defaultData;
                string value = preview.GetProperty(field);
                return raw ? value : element.GetFormattedDBFieldData(value);
            }

            #endregion

            #region Placing new elements

            /// <summary>
            /// Remembers where the last new element went, so the next one goes below it.
            /// </summary>
            public void UpdateLastCreateElementBound(ElementModel element)
            {
                _lastCreatedElementBound = element != null ? element.Bound : Rectangle.Empty;
            }

            /// <summary>
            /// After an undone add: the element added by the step before, if any.
            /// </summary>
            public void UpdateLastCreateElementBound(ActionItem previousAddAction)
            {
                ElementModel element = previousAddAction != null ? previousAddAction.AffectedObject as ElementModel : null;
                if (element != null && element.PrintheadData == this) UpdateLastCreateElementBound(element);
                else _lastCreatedElementBound = Rectangle.Empty;
            }

            /// <summary>
            /// Where a new element goes: below the last new element, or back at the top (a little
            /// to the right) when that would leave the jets.
            /// </summary>
            public Point GetNextElementLocation()
            {
                if (_lastCreatedElementBound.IsEmpty) return new Point(0, 0);
                int y = _lastCreatedElementBound.Bottom;
                if (y >= Jets) return new Point(_lastCreatedElementBound.Left + 8, 0);
                return new Point(_lastCreatedElementBound.Left, y);
            }

            #endregion
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// The property store of an element: setting, validating, batching, loading and saving.
    /// </summary>
    public abstract partial class ElementModel
    {
        #region Setting properties

        /// <summary>
        /// Sets one property; see SetProperties.
        /// </summary>
        protected void SetProperty(string name, object value)
        {
            PropertyList p = new PropertyList();
            p.SetProperty(name, value);
            SetProperties(p);
        }

        protected void RemoveProperty(string name)
        {
            if (!_properties.Exists(name)) return;
            PropertyList oldValues = new PropertyList();
            oldValues.SetProperty(name, _properties.GetProperty(name));
            _properties.RemoveProperty(name);
            NotifyPropertiesChanged(oldValues);
        }

        /// <summary>
        /// Sets a property with no validation and no change event.
        /// </summary>
        public void SetPropertySilent(string name, object value)
        {
            _properties.SetProperty(name, value);
        }

        /// <summary>
        /// Applies the given values. Values equal to the current ones are skipped; if none is left
        /// nothing happens. The values are checked first (ValidateElementProperties throws on a
        /// bad one, leaving the element unchanged), the element type is worked out again from the
        /// whole set, the element's own data is brought up to date, then the change is reported.
        /// </summary>
        public void SetProperties(PropertyList properties)
        {
            if (properties == null) return;
            PropertyList changes = new PropertyList();
            PropertyList oldValues = new PropertyList();
            foreach (KeyValuePair<string, string> kv in properties.Properties)
            {
                string oldValue = _properties.Exists(kv.Key) ? _properties.GetProperty(kv.Key) : null;
                if (oldValue != kv.Value)
                {
                    changes.SetProperty(kv.Key, kv.Value);
                    oldValues.SetProperty(kv.Key, oldValue);
                }
            }
            if (changes.Properties.Count == 0) return;

            // The subclasses check the whole set (a counter's start against its format, a
            // shift's times against its total), and may normalize values in it.
            PropertyList newSet = new PropertyList();
            newSet.Copy(_properties);
            newSet.Update(changes);
            ValidateElementProperties(newSet);
            foreach (KeyValuePair<string, string> kv in newSet.Properties)
            {
                string oldValue = _properties.Exists(kv.Key) ? _properties.GetProperty(kv.Key) : null;
                if (oldValue != kv.Value && !changes.Exists(kv.Key))
                {
                    changes.SetProperty(kv.Key, kv.Value);
                    oldValues.SetProperty(kv.Key, oldValue);
                }
                else if (changes.Exists(kv.Key))
                    changes.SetProperty(kv.Key, kv.Value);
            }
            string oldType = _properties.GetProperty(PROP_TYPE, string.Empty);
            UpdateElementType(newSet);
            string newType = newSet.GetProperty(PROP_TYPE, string.Empty);
            if (oldType != newType && !oldValues.Exists(PROP_TYPE))
            {
                oldValues.SetProperty(PROP_TYPE, oldType);
                changes.SetProperty(PROP_TYPE, newType);
            }

            PropertyList oldProperties = new PropertyList();
            oldProperties.Copy(_properties);
            _properties.Copy(newSet);
            UpdateInternalData(changes, oldProperties);
            if (!ValidateChangeForEditor())
            {
                // The editor took the change back.
                _properties.Copy(oldProperties);
                UpdateInternalData(oldProperties, newSet);
                return;
            }
            if (changes.Exists(PROP_DATA)) UpdateEmbeddedElementChangeHandlers();

            NotifyPropertiesChanged(oldValues);
        }

        /// <summary>
        /// Gathers the changes made until EndBatchSetProperties into one change event. Batches
        /// nest; only the outermost end reports.
        /// </summary>
        public void BeginBatchSetProperties()
        {
            if (_batchLevel == 0)
            {
                _batchOldValues = new PropertyList();
                _batchBitmapChanged = false;
            }
            _batchLevel++;
        }

        public void EndBatchSetProperties()
        {
            if (_batchLevel == 0) return;
            _batchLevel--;
            if (_batchLevel == 0)
            {
                PropertyList oldValues = _batchOldValues;
                bool bitmapChanged = _batchBitmapChanged;
                _batchOldValues = null;
                _batchBitmapChanged = false;
                if (oldValues != null && oldValues.Properties.Count > 0)
                    RaisePropertiesChanged(oldValues);
                else if (bitmapChanged)
                    NotifyBitmapChanged(this);
            }
        }

        public bool IsInBatchSetProperties
        {
            get { return _batchLevel > 0; }
        }

        /// <summary>
        /// Reports changed properties (old values given). Inside a batch the first old value of
        /// each property is kept for the end of the batch.
        /// </summary>
        protected void NotifyPropertiesChanged(PropertyList oldValues)
        {
            if (oldValues == null || oldValues.Properties.Count == 0) return;
            if (_batchLevel > 0)
            {
                foreach (KeyValuePair<string, string> kv in oldValues.Properties)
                {
                    if (!_batchOldValues.Exists(kv.Key)) _batchOldValues.SetProperty(kv.Key, kv.Value);
                }
                return;
            }
            RaisePropertiesChanged(oldValues);
        }

        private void RaisePropertiesChanged(PropertyList oldValues)
        {
            PropertyList newValues = new PropertyList();
            PropertyList realOld = new PropertyList();
            foreach (KeyValuePair<string, string> kv in oldValues.Properties)
            {
                string newValue = _properties.Exists(kv.Key) ? _properties.GetProperty(kv.Key) : null;
                // A value changed and changed back within a batch is no change.
                if (newValue == kv.Value) continue;
                realOld.SetProperty(kv.Key, kv.Value);
                newValues.SetProperty(kv.Key, newValue);
            }
            if (realOld.Properties.Count == 0) return;
            if (PropertiesChangedEventHandler != null)
                PropertiesChangedEventHandler(this, this, realOld, newValues);
            NotifyBitmapChanged(this);
        }

        /// <summary>
        /// Tells the views that the element must be drawn again.
        /// </summary>
        public void NotifyBitmapChanged(object sender)
        {
            if (_batchLevel > 0)
            {
                _batchBitmapChanged = true;
                return;
            }
            if (BitmapChangedEventHandler != null)
                BitmapChangedEventHandler(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Follows the elements embedded in the data, so that a change of one of them redraws this
        /// element.
        /// </summary>
        public void UpdateEmbeddedElementChangeHandlers()
        {
            foreach (ElementModel e in _embeddedElementsWatched)
            {
                e.BitmapChangedEventHandler -= EmbeddedElement_BitmapChanged;
            }
            _embeddedElementsWatched.Clear();
            if (_printheadData == null || !AllowEmbed) return;
            foreach (ElementModel e in _printheadData.GetEmbeddedElementList(Data, null))
            {
                if (e == this || _embeddedElementsWatched.Contains(e)) continue;
                e.BitmapChangedEventHandler += EmbeddedElement_BitmapChanged;
                _embeddedElementsWatched.Add(e);
            }
        }

        private void EmbeddedElement_BitmapChanged(object sender, EventArgs e)
        {
            NotifyBitmapChanged(this);
        }

        #endregion

        #region Virtual steps of the property store

        /// <summary>
        /// Puts the element back to a new element's settings.
        /// </summary>
        protected virtual void Reset()
        {
            _properties.Reset();
            _properties.SetProperty(PROP_TYPE, ElementTypeEnum.Static);
            _properties.SetProperty(PROP_X, 0);
            _properties.SetProperty(PROP_Y, 0);
            _renderingInfo = string.Empty;
        }

        /// <summary>
        /// Names of the properties this kind of element has.
        /// </summary>
        protected virtual void GetValidPropertyNameList(List<string> nameList)
        {
            nameList.AddRange(ElementPropertyList);
        }

        public IList<string> GetValidPropertyNameList()
        {
            List<string> list = new List<string>();
            GetValidPropertyNameList(list);
            return list;
        }

        /// <summary>
        /// Checks values about to be set; throws when one cannot be taken.
        /// </summary>
        protected virtual void ValidateElementProperties(PropertyList properties)
        {
            if (properties.Exists(PROP_ROTATION))
            {
                int rotation = properties.GetIntProperty(PROP_ROTATION, 0);
                if (rotation % 90 != 0) throw new Exception("Invalid Rotation setting.");
            }
        }

        /// <summary>
        /// Works out the element type from a whole set of properties (and writes it there).
        /// </summary>
        /// <summary>
        /// Brings the element's own settings in line with its (just changed) ElementType, so
        /// that no value of the former type stays (001 MainForm, 003 DynaData form).
        /// </summary>
        public void UpdateElementType()
        {
            UpdateElementType(_properties);
        }

        public virtual void UpdateElementType(PropertyList properties)
        {
        }

        /// <summary>
        /// Brings data kept outside the property list (fonts, cached settings) up to date after
        /// properties changed. oldProperties is the whole set before the change, null on load.
        /// </summary>
        protected virtual void UpdateInternalData(PropertyList properties, PropertyList oldProperties)
        {
        }

        /// <summary>
        /// Puts a property set in its saved form: runtime properties out unless asked for, values
        /// that only repeat the default out.
        /// </summary>
        protected virtual void NormalizeElementProperties(ref PropertyList properties, bool includeRuntimeProperties)
        {
            if (!includeRuntimeProperties)
                properties.RemovePropertyStartWith(RUNTIME_PROPERTY_PREFIX);
            if (properties.GetIntProperty(PROP_ROTATION, 0) == 0) properties.RemoveProperty(PROP_ROTATION);
            if (properties.Exists(PROP_TINT) && properties.GetIntProperty(PROP_TINT, 100) >= 100) properties.RemoveProperty(PROP_TINT);
            string[] boolNames = { PROP_INVERT, PROP_INVERSE, PROP_INVERSEBG, PROP_LOCKED, PROP_DISABLED, PROP_PRINTHEADSPAN, PROP_SQUIDCHECK, PROP_DATABASE_FIELD_TRIM };
            foreach (string name in boolNames)
            {
                if (properties.Exists(name) && !properties.GetBoolProperty(name, false)) properties.RemoveProperty(name);
            }
            string[] textNames = { PROP_NAME, PROP_DATABASE_FIELD, PROP_DATABASE_FIELD_FORMAT, PROP_DONOTPRINT_CONDITION };
            foreach (string name in textNames)
            {
                if (properties.Exists(name) && string.IsNullOrEmpty(properties.GetProperty(name))) properties.RemoveProperty(name);
            }
            ElementTypeEnum type;
            Enum.TryParse<ElementTypeEnum>(properties.GetProperty(PROP_TYPE, string.Empty), true, out type);
            if (type != ElementTypeEnum.AutoData)
            {
                properties.RemoveProperty(PROP_AUTODATA_INDEX);
                properties.RemoveProperty(PROP_AUTODATA_LENGTH);
            }
            if (type != ElementTypeEnum.UserData)
            {
                properties.RemoveProperty(PROP_USERDATA_PROMPT);
                properties.RemoveProperty(PROP_USERDATA_DEFAULT);
                properties.RemoveProperty(PROP_USERDATA_LENGTH);
                properties.RemoveProperty(PROP_USERDATA_NUMERICONLY);
                properties.RemoveProperty(PROP_USERDATA_ALLOWBLANK);
            }
        }

        /// <summary>
        /// Copies the settings of another element of the same kind.
        /// </summary>
        protected virtual void Copy(ElementModel element)
        {
            _properties.Copy(element._properties);
            _index = element._index;
            _renderingInfo = element._renderingInfo;
        }

        public abstract ElementModel DuplicateObject();

        /// <summary>
        /// Checks the element on its printhead and adjusts what the printhead cannot take.
        /// Returns true when the element was changed. oldValues, when given, receives the values
        /// changed.
        /// </summary>
        public virtual bool ValidateElement(PropertyList oldValues, List<string> warnings, List<string> errors)
        {
            bool changed = false;
            int rotation = Rotation;
            if (Array.IndexOf(AllowedRotationValues, rotation) < 0)
            {
                warnings.Add(ThisUtils.GetResourceString("ELEMENT_WARNING_ROTATION", rotation));
                if (oldValues != null) oldValues.SetProperty(PROP_ROTATION, rotation);
                SetPropertySilent(PROP_ROTATION, 0);
                changed = true;
            }
            if (_printheadData != null && AllowEmbed)
            {
                foreach (string id in GetEmbeddedElementList(Data))
                {
                    ElementModel e = _printheadData.GetElementByEmbeddedIdString(id);
                    if (e == null && _printheadData.GetNonElementEmbeddedIDStringData(id, false, false) == null)
                    {
                        warnings.Add(ThisUtils.GetResourceString("ELEMENT_WARNING_INVALIDEMBED"));
                        break;
                    }
                }
            }
            return changed;
        }

        #endregion

        #region Load and save

        public void LoadData(PropertyList properties)
        {
            LoadData(properties, false);
        }

        /// <summary>
        /// Takes the element's settings from a saved property set (a message file node, or a copy
        /// made by SaveData). The set's id is the Index. Runtime properties are taken only when
        /// asked for.
        /// </summary>
        public void LoadData(PropertyList properties, bool includeRuntimeProperties)
        {
            Reset();
            int index;
            if (GeneralUtility.TryParseStringToInt32(properties.Id, out index)) _index = index;
            foreach (KeyValuePair<string, string> kv in properties.Properties)
            {
                if (!includeRuntimeProperties && kv.Key.StartsWith(RUNTIME_PROPERTY_PREFIX)) continue;
                _properties.SetProperty(kv.Key, kv.Value);
            }
            UpdateElementType(_properties);
            UpdateInternalData(_properties, null);
        }

        /// <summary>
        /// The element's settings as saved in the message file.
        /// </summary>
        public PropertyList SaveData(bool includeRuntimeProperties)
        {
            PropertyList result = new PropertyList(XmlTag, "index");
            foreach (KeyValuePair<string, string> kv in _properties.Properties)
            {
                result.SetProperty(kv.Key, kv.Value);
            }
            result.Id = _index.ToString();
            NormalizeElementProperties(ref result, includeRuntimeProperties);
            result.Tag = XmlTag;
            result.SectionIDAttributeName = "index";
            result.Id = _index.ToString();
            return result;
        }

        /// <summary>
        /// A copy of one property's value, or the default.
        /// </summary>
        public string GetPropertyValue(string name, string defaultValue)
        {
            return _properties.GetProperty(name, defaultValue);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Xml;

namespace NorleRio.TcpUtility.Utility
{
    /// <summary>
    /// Represents a collection of properties - think of it as in memory temporary configuration.
    /// </summary>
    public class PropertyList
    {
        private Dictionary<string, string> _properties;

        /// <summary>
        /// Gets or sets the string identification of the list.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the XML element tag in which the PropertyList is stored as.  Default is "section".
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// Gets or sets the XML element tag in which a property within the PropertyList is stored as.  Default is "prop".
        /// </summary>
        public string PropertyTag { get; set; }

        /// <summary>
        /// Gets or sets the attribute name used for a property list Id if one exists.    Default is "id".
        /// </summary>
        public string SectionIDAttributeName { get; set; }

        /// <summary>
        /// Gets the collection properties within the PropertyList.
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyList"/> class.
        /// </summary>
        public PropertyList()
        {
            // Keys compare ordinal and case-insensitive, so "Port" and "port" are one property;
            // Copy, Update and Load inherit this and never hold both.
            _properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Tag = "section";
            PropertyTag = "prop";
            SectionIDAttributeName = "id";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyList"/> class.
        /// </summary>
        /// <param name="tag">Tag name for the XML element to store the PropertyList as.</param>
        public PropertyList(string tag) : this()
        {
            Tag = tag;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyList"/> class.
        /// </summary>
        /// <param name="tag">Tag name for the XML element to store the PropertyList as.</param>
        /// <param name="idAttribute">ID attribute name for the PropertyList.</param>
        public PropertyList(string tag, string idAttribute)
            : this()
        {
            Tag = tag;
            SectionIDAttributeName = idAttribute;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyList"/> class.
        /// </summary>
        /// <param name="tag">Tag name for the XML element to store the PropertyList as.</param>
        /// <param name="idAttribute">ID attribute name for the PropertyList.</param>
        /// <param name="propertyTag">Tag name to use for properties within the PropertyList.</param>
        public PropertyList(string tag, string idAttribute, string propertyTag)
            : this()
        {
            Tag = tag;
            SectionIDAttributeName = idAttribute;
            PropertyTag = propertyTag;
        }

        /// <summary>
        /// Checks if a property exists within the PropertyList.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <returns>True if the property is found, false if it is not.</returns>
        public bool Exists(string name)
        {
            return _properties.ContainsKey(name);
        }

        /// <summary>
        /// Copies the values from another PropertyList.
        /// </summary>
        /// <param name="list">The PropertyList to copy.</param>
        public void Copy(PropertyList list)
        {
            if (list != null)
            {
                // Clearing first makes this a replace, not a merge; the Add below cannot hit a
                // duplicate because both dictionaries share the same case-insensitive rule.
                _properties.Clear();
                Id = list.Id;
                Tag = list.Tag;
                PropertyTag = list.PropertyTag;
                SectionIDAttributeName = list.SectionIDAttributeName;
                foreach (KeyValuePair<string, string> pair in list._properties)
                {
                    _properties.Add(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Returns a value indicating if all of the properties within the Source PropertyList exist within this one, and are of the same value.
        /// </summary>
        /// <param name="source">Source PropertyList that is being compared.</param>
        /// <returns>True if all properties and their values match.</returns>
        public bool ContainsSameProperties(PropertyList source)
        {
            string value;
            // Only source keys are checked, so extra properties in this list do not affect the
            // result; an empty source always returns true.
            foreach (KeyValuePair<string, string> pair in source._properties)
            {
                if (_properties.TryGetValue(pair.Key, out value))
                {
                    // Value comparison is ordinal and case-sensitive even though key lookup
                    // ignores case, so "True" and "true" differ here.
                    if (!value.Equals(pair.Value))
                    {
                        return false;
                    }
                }
                else
                {
                    // A missing key counts as equal to a source value that is null or empty, since
                    // SetProperty stores null as an empty string.
                    if (pair.Value != null && pair.Value != String.Empty)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns a value indicating if all of the properties within a subset list are matched and have the same value in the source list.
        /// </summary>
        /// <param name="source">Source PropertyList that is being compared.</param>
        /// <param name="subset">The subset PropertyList that is being tested for set containment.</param>
        /// <returns>True if all subset properties and their values match.</returns>
        public bool ContainsSameSubsetOfProperties(PropertyList source, PropertyList subset)
        {
            foreach (KeyValuePair<string, string> pair in subset._properties)
            {
                // Both sides use GetProperty, so a key absent from both lists yields null on each
                // side and matches; the string operator compares by value, not by reference.
                if (GetProperty(pair.Key) != source.GetProperty(pair.Key))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Updates this PropetyList with the values from another PropertyList.
        /// </summary>
        /// <param name="list">The PropertyList to update from.</param>
        public void Update(PropertyList list)
        {
            // Skipping self-update keeps the loop from writing into the dictionary it is
            // enumerating, which would throw.
            if (list != null && list != this)
            {
                foreach (KeyValuePair<string, string> pair in list._properties)
                {
                    SetProperty(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Gets the string value of a property within the Property List.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <returns>The propery value or null if not found.</returns>
        public string GetProperty(string name)
        {
            string value;
            if (!_properties.TryGetValue(name, out value))
            {
                value = null;
            }
            return value;
        }

        /// <summary>
        /// Gets the string value of a property within the Property List.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="defaultValue">Default value to return if the property does not exist.</param>
        /// <returns>The property value or the default value if the property could not be found.</returns>
        public string GetProperty(string name, string defaultValue)
        {
            string value;
            if (!_properties.TryGetValue(name, out value))
            {
                value = defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Gets the integer value of a property within the Property List.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="defaultValue">Default value to return if the property does not exist or cannot be converted to an integer.</param>
        /// <returns>The property value or the default value if the property could not be found.</returns>
        public int GetIntProperty(string name, int defaultValue)
        {
            // TryParse overwrites value with 0 on failure, so the default must be put back
            // explicitly below rather than relying on this initial value.
            int value = defaultValue;
            string propStrValue;
            if (_properties.TryGetValue(name, out propStrValue))
            {
                // NumberStyles.Any with the shared format accepts separators and a currency sign,
                // for example "1,024" parses to 1024; overflow makes TryParse fail and returns the
                // default.
                if (!Int32.TryParse(propStrValue, System.Globalization.NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out value))
                {
                    value = defaultValue;
                }
            }
            return value;
        }

        /// <summary>
        /// Gets the long integer value of a property within the Property List.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="defaultValue">Default value to return if the property does not exist or cannot be converted to a long integer.</param>
        /// <returns>The property value or the default value if the property could not be found.</returns>
        public long GetLongProperty(string name, long defaultValue)
        {
            long value = defaultValue;
            string propStrValue;
            if (_properties.TryGetValue(name, out propStrValue))
            {
                if (!Int64.TryParse(propStrValue, System.Globalization.NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out value))
                {
                    value = defaultValue;
                }
            }
            return value;
        }

        /// <summary>
        /// Gets the double value of a property within the Property List.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="defaultValue">Default value to return if the property does not exist or cannot be converted to a double.</param>
        /// <returns>The property value or the default value if the property could not be found.</returns>
        public double GetDoubleProperty(string name, double defaultValue)
        {
            double value = defaultValue;
            string propStrValue;
            if (_properties.TryGetValue(name, out propStrValue))
            {
                // The fixed number format keeps values written by SetProperty readable regardless
                // of the current culture's decimal separator.
                if (!Double.TryParse(propStrValue, System.Globalization.NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out value))
                {
                    value = defaultValue;
                }
            }
            return value;
        }

        /// <summary>
        /// Gets the float value of a property within the Property List.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="defaultValue">Default value to return if the property does not exist or cannot be converted to a float.</param>
        /// <returns>The property value or the default value if the property could not be found.</returns>
        public float GetFloatProperty(string name, float defaultValue)
        {
            float value = defaultValue;
            string propStrValue;
            if (_properties.TryGetValue(name, out propStrValue))
            {
                if (!Single.TryParse(propStrValue, System.Globalization.NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out value))
                {
                    value = defaultValue;
                }
            }
            return value;
        }

        /// <summary>
        /// Gets the boolean value of a property within the Property List.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="defaultValue">Default value to return if the property does not exist or cannot be converted to a boolean.</param>
        /// <returns>The property value or the default value if the property could not be found.</returns>
        public bool GetBoolProperty(string name, bool defaultValue)
        {
            bool value = defaultValue;
            string propStrValue;
            // This initial value is never read; TryParse always assigns tempInt before it is
            // tested.
            int tempInt = 1;
            if (_properties.TryGetValue(name, out propStrValue))
            {
                // Parsing is tried in order: "true"/"false", then "Yes"/"No" ignoring case, then
                // any integer, where 0 is false and any other number, such as "-1", is true.
                if (!Boolean.TryParse(propStrValue, out value))
                {
                    if (propStrValue.Equals("Yes", StringComparison.OrdinalIgnoreCase))
                    {
                        value = true;
                    }
                    else if (propStrValue.Equals("No", StringComparison.OrdinalIgnoreCase))
                    {
                        value = false;
                    }
                    else
                    {
                        // This TryParse uses the current culture, unlike the numeric getters that
                        // pass the shared format.
                        if (Int32.TryParse(propStrValue, out tempInt))
                        {
                            if (tempInt == 0)
                            {
                                value = false;
                            }
                            else
                            {
                                value = true;
                            }
                        }
                        else
                        {
                            value = defaultValue;
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Sets the value of a property.  If the property does not exist it is created, otherwise the current value is replaced.
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="value">Value to set.  The value will be converted to a string.</param>
        public void SetProperty(string name, object value)
        {
            string strValue;
            // Int16 and UInt16 are widened through Convert so they share the Int32 and UInt32
            // branches; all numeric types use the fixed format so the Get*Property readers parse
            // them back.
            if (value is Int32 || value is Int16)
            {
                strValue = Convert.ToInt32(value).ToString(GeneralUtility.EnglishUSNumberFormat);
            }
            else if (value is UInt32 || value is UInt16)
            {
                strValue = Convert.ToUInt32(value).ToString(GeneralUtility.EnglishUSNumberFormat);
            }
            else if (value is Int64)
            {
                strValue = ((Int64)value).ToString(GeneralUtility.EnglishUSNumberFormat);
            }
            else if (value is UInt64)
            {
                strValue = ((UInt64)value).ToString(GeneralUtility.EnglishUSNumberFormat);
            }
            else if (value is Single)
            {
                strValue = ((Single)value).ToString(GeneralUtility.EnglishUSNumberFormat);
            }
            else if (value is Double)
            {
                strValue = ((Double)value).ToString(GeneralUtility.EnglishUSNumberFormat);
            }
            else if (value is Decimal)
            {
                strValue = ((Decimal)value).ToString(GeneralUtility.EnglishUSNumberFormat);
            }
            else
            {
                // Null is stored as an empty string, so a property set to null still exists and
                // GetProperty returns "" rather than null; other types use their own ToString.
                strValue = (value == null ? String.Empty : value.ToString());
            }
            // Assigning through the indexer also reuses the stored key's casing when a differently
            // cased name matches.
            if (_properties.ContainsKey(name))
            {
                _properties[name] = strValue;
            }
            else
            {
                _properties.Add(name, strValue);
            }
        }

        /// <summary>
        /// Removes a property from the list if it exists.
        /// </summary>
        /// <param name="name">Name of the property</param>
        public void RemoveProperty(string name)
        {
            if (_properties.ContainsKey(name))
            {
                _properties.Remove(name);
            }
        }

        /// <summary>
        /// Loads properties from an XML file.
        /// </summary>
        /// <param name="filename">XML filename and path.</param>
        public void Load(string filename)
        {
            XmlDocument reader = new XmlDocument();
            reader.Load(filename);
            LoadXmlNode(reader.DocumentElement, false);
        }

        /// <summary>
        /// Loads properties from an XML raw string.
        /// </summary>
        /// <param name="xml">XML string.</param>
        public void LoadXml(string xml)
        {
            XmlDocument reader = new XmlDocument();
            reader.LoadXml(xml);
            LoadXmlNode(reader.DocumentElement, false);
        }

        /// <summary>
        /// Loads properties from an XmlNode.
        /// </summary>
        /// <param name="xmlNode">Parent XML Node containing properties.</param>
        /// <param name="includeAttributes">Determines if the method processes <paramref name="xmlNode"/> attributes as properties as well.</param>
        public void LoadXmlNode(XmlNode xmlNode, bool includeAttributes = false)
        {
            if (xmlNode == null)
                throw new ArgumentNullException("xmlNode");

            // The list is cleared before parsing, so Load replaces contents; on failure the catch
            // clears again, leaving an empty list rather than a partial one.
            Reset();  // Reset the values

            try
            {
                // Tag is taken from the loaded element, so a later save writes the same element
                // name that was read.
                Tag = xmlNode.Name;

                // The id being here represents the OLD config style where all properties were in one big section called Constants with an ID of NetworkAddrConfigNoID.
                // Instead, this will use the new style id attribute if the new tag property is specified in the XML.
                if (xmlNode.Attributes.GetNamedItem(SectionIDAttributeName) != null)
                {
                    Id = xmlNode.Attributes.GetNamedItem(SectionIDAttributeName).Value;
                }

                string strValue, name;
                // Attributes are applied first, so a child element with the same name overrides an
                // attribute value.
                if (includeAttributes)
                {
                    foreach (XmlAttribute attr in xmlNode.Attributes)
                    {
                        SetProperty(attr.Name, attr.Value);
                    }
                }

                // An empty or null PropertyTag falls back to "prop", matching the fallback in
                // SaveXmlElement so saved files load back.
                string xpath = (PropertyTag == null || PropertyTag.Length == 0) ? "./prop" : "./" + PropertyTag;
                XmlNodeList nodeList = xmlNode.SelectNodes(xpath);
                foreach (XmlNode node in nodeList)  // process the elements for embedded props
                {
                    XmlNode attr;

                    attr = node.Attributes.GetNamedItem("name");
                    // Elements lacking either a name or a value attribute are skipped without
                    // error.
                    if (attr != null)
                    {
                        name = attr.Value;

                        attr = node.Attributes.GetNamedItem("value");
                        if (attr != null)
                        {
                            strValue = attr.Value;
                            SetProperty(name, strValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Reset();  // Reset it if any exception occurs
                // Rethrowing with "throw ex" resets the exception's stack trace to this point.
                throw ex;
            }
        }

        /// <summary>
        /// Saves properties out to an XML File.
        /// </summary>
        /// <param name="filename">Destination XML filename and path.</param>
        public void SaveXmlFile(string filename)
        {
            XmlDocument writer = SaveXmlDoc(true);
            writer.Save(filename);
        }

        /// <summary>
        /// Saves properties out to a string.
        /// </summary>
        /// <returns>XML string containing PropertyList properties.</returns>
        public string SaveXml()
        {
            XmlDocument writer = SaveXmlDoc(false);
            return writer.OuterXml;
        }

        /// <summary>
        /// Creates an XmlDocument object of the PropertyList.
        /// </summary>
        /// <param name="xmlDeclaration">Determines whether to create an xml declaration in the document.</param>
        /// <returns>The PropertyList as an XmlDocument.</returns>
        /// <remarks>
        /// This PropertyList could potentially also be written as attributes in XML versus each
        /// prop as a child element.  This issue is that with XmlAttribute collections, 
        /// it is only a 'linked' list, and can only be iterated through.  So it is harder to
        /// mod property lists.
        /// </remarks>
        public XmlDocument SaveXmlDoc(bool xmlDeclaration)
        {
            string rootName;

            rootName = null;

            string xmlId = null;
            // An empty Id is treated as no Id, matching SaveXmlElement which also omits the
            // attribute for it.
            if (Id != null && Id != string.Empty)
                xmlId = Id;

            XmlDocument doc = XmlHelper.CreateXmlDocument(xmlDeclaration, rootName, xmlId);
            XmlElement section = SaveXmlElement(doc);
            doc.AppendChild(section);

            return doc;
        }

        /// <summary>
        /// Creates an XmlElement representation of the PropertyList.
        /// </summary>
        /// <param name="doc">Root XmlDocument parent node to create the XmlElement under.</param>
        /// <returns>Newly created XML element of <code>PropertyList</code>.</returns>
        /// <remarks>
        /// This PropertyList could potentially also be written as attributes in XML versus each
        /// prop as a child element.  This issue is that with XmlAttribute collections, 
        /// it is only a 'linked' list, and can only be iterated through.  So it is harder to
        /// mod property lists.
        /// </remarks>
        public XmlElement SaveXmlElement(XmlDocument doc)
        {
            XmlElement section = doc.CreateElement(Tag);
            // The id attribute is written only for a non-empty Id, and LoadXmlNode only reads it
            // when present, so the two round-trip.
            if (Id != null && Id != string.Empty)
            {
                section.SetAttribute(SectionIDAttributeName, Id);
            }

            string propTag;
            if (PropertyTag == null || PropertyTag.Length == 0)
            {
                propTag = "prop";
            }
            else
            {
                propTag = PropertyTag;
            }

            // Dictionary enumeration order is not defined, so element order in the output should
            // not be relied on.
            foreach (KeyValuePair<string, string> pair in _properties)
            {
                XmlElement prop = doc.CreateElement(propTag);
                prop.SetAttribute("name", pair.Key);
                prop.SetAttribute("value", pair.Value);
                section.AppendChild(prop);
            }

            return section;
        }

        /// <summary>
        /// Clears all of the properties in the list.
        /// </summary>
        public void Reset()
        {
            _properties.Clear();
        }
    }
}

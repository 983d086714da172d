using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace NorleRio.Orion.Utility
{
	/// <summary>
	/// Summary description for PropertyList.
	/// </summary>
	public class PropertyList
	{
		#region Public properties

		/// <summary>
		/// Items identifier
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// XML tag of root node
		/// </summary>
		public string Tag { get; set; }

		/// <summary>
		/// XML tag of list items
		/// </summary>
		public string PropertyTag { get; set; }

		/// <summary>
		/// XML Attribute of root tag that contains identifier
		/// </summary>
		public string SectionIDAttributeName { get; set; }

		/// <summary>
		/// Keys compare with OrdinalIgnoreCase, so "Width" and "width" name the same entry; every
		/// lookup, set and remove below follows that rule.
		/// </summary>
		private Dictionary<string, string> _properties;

		public Dictionary<string, string> Properties => _properties;


		#endregion

		#region Constructors
		public PropertyList()
		{
			// Every constructor chains here, so the case-insensitive comparer and the default tags
			// are always in place before any overrides are applied.
			_properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			Tag = "section";
			PropertyTag = "prop";
			SectionIDAttributeName = "id";
		}

		public PropertyList(string tag) : this()
		{
			Tag = tag;
		}

		public PropertyList(string tag, string idAttribute)
			: this()
		{
			Tag = tag;
			SectionIDAttributeName = idAttribute;
		}

		public PropertyList(string tag, string idAttribute, string propertyTag)
			: this()
		{
			Tag = tag;
			SectionIDAttributeName = idAttribute;
			PropertyTag = propertyTag;
		}

		#endregion

		#region Public methods and properties

		/// <summary>
		/// Determines whether the specified property exists
		/// </summary>
		public bool Exists(string name)
		{
			return _properties.ContainsKey(name);
		}

		/// <summary>
		/// Replaces all content and the XML tag settings with those of the given list; a null list
		/// leaves this one untouched.
		/// </summary>
		public void Copy(PropertyList list)
		{
			if(list != null)
			{
				_properties.Clear();

				Id = list.Id;
				Tag = list.Tag;
				PropertyTag = list.PropertyTag;
				SectionIDAttributeName = list.SectionIDAttributeName;

				foreach (KeyValuePair<string, string> kvp in list._properties)
				{
					_properties.Add(kvp.Key, kvp.Value);
				}
			}
		}


		/// <summary>
		/// Determines whether the source has the same properties and values as this one or not
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public bool ContainsSameProperties(PropertyList source)
		{
			string value;
			// Only walks the source's keys, so extra keys held only by this list do not make the
			// result false. A key missing here still matches when the source value is null or
			// empty.
			foreach (KeyValuePair<string, string> kvp in source._properties)
			{
				if (_properties.TryGetValue(kvp.Key, out value))
				{
					// Values compare case-sensitively even though keys do not, so "Yes" and "yes"
					// count as different.
					if (!value.Equals(kvp.Value))
						return false;
				}
				else
				{
					if (kvp.Value != null && kvp.Value != string.Empty)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Determines whether the source has the same subset of properties and values
		/// </summary>
		/// <param name="source"></param>
		/// <param name="subset"></param>
		/// <returns></returns>
		public bool ContainsSameSubsetOfProperties(PropertyList source, PropertyList subset)
		{
			foreach (KeyValuePair<string, string> kvp in subset._properties)
			{
				// Missing keys read as null on both sides, so a key absent from both lists counts
				// as equal. Only the keys of subset are checked; its values are ignored.
				if (GetProperty(kvp.Key) != source.GetProperty(kvp.Key))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Updates items from specified list. Only items in the list is updated. 
		/// Omitted items are not modified.
		/// </summary>
		public void Update(PropertyList list)
		{
			// Skipping this avoids changing the dictionary while enumerating it, which would
			// throw.
			if (list != null && list != this)
			{
				foreach (KeyValuePair<string, string> kvp in list._properties)
				{
					SetProperty(kvp.Key, kvp.Value);
				}
			}
		}

		/// <summary>
		/// Gets the specified property
		/// </summary>
		/// <param name="name"></param>
		/// <returns>string or null value</returns>
		public string GetProperty(string name)
		{
			string value;
			if (!_properties.TryGetValue(name, out value))
				value = null;
			return value;
		}

		/// <summary>
		/// Gets the specified property
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public string GetProperty(string name, string defaultValue)
		{
			string value;
			if (!_properties.TryGetValue(name, out value))
				value = defaultValue;
			return value;
		}

		/// <summary>
		/// Gets the specified property by ignoring case
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public float GetFloatProperty(string name, float defaultValue)
		{
			float result = defaultValue;

			if (_properties.TryGetValue(name, out var value))
			{
				// A value that is present but unparsable falls back to the default rather than
				// throwing. NumberStyles.Any with the fixed US format means "1,234.5" reads as
				// 1234.5 on any machine.
				if (!float.TryParse(value, NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out result))
					result = defaultValue;
			}

			return result;
		}

		/// <summary>
		/// Gets the specified property by ignoring case
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public double GetDoubleProperty(string name, double defaultValue)
		{
			double result = defaultValue;

			string value;
			if (_properties.TryGetValue(name, out value))
			{
				if (!double.TryParse(value, NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out result))
					result = defaultValue;
			}

			return result;
		}


		/// <summary>
		/// Gets the specified property by ignoring case
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public int GetIntProperty(string name, int defaultValue)
		{
			int result = defaultValue;

			if (_properties.TryGetValue(name, out var value))
			{
				if (!int.TryParse(value, NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out result))
					result = defaultValue;
			}

			return result;
		}

		/// <summary>
		/// As GetIntProperty(name, 0).
		/// </summary>
		public int GetIntProperty(string name)
		{
			return GetIntProperty(name, 0);
		}

		public decimal GetDecProperty(string name, decimal defaultValue)
		{
			decimal result = defaultValue;

			if (_properties.TryGetValue(name, out var value))
			{
				if (!decimal.TryParse(value, NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out result))
					result = defaultValue;
			}

			return result;
		}

		/// <summary>
		/// Gets the specified property by ignoring case
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public long GetLongProperty(string name, long defaultValue)
		{
			long result = defaultValue;

			string value;
			if (_properties.TryGetValue(name, out value))
			{
				if (!long.TryParse(value, NumberStyles.Any, GeneralUtility.EnglishUSNumberFormat, out result))
					result = defaultValue;
			}

			return result;
		}

		/// <summary>
		/// Gets the specified property by ignoring case
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public bool GetBoolProperty(string name, bool defaultValue)
		{
			// Orion Data Server configuration uses Yes/No as bool value
			bool result = defaultValue;

			string value;
			if (_properties.TryGetValue(name, out value))
			{
				// Accepts, in order: true/false, Yes/No (case-insensitive), then any integer where
				// non-zero is true. For example "-1" and "5" give true and "0" gives false;
				// anything else gives the default.
				if (!bool.TryParse(value, out result))
				{
					if (value.Equals("Yes", StringComparison.OrdinalIgnoreCase))
						result = true;
					else if (value.Equals("No", StringComparison.OrdinalIgnoreCase))
						result = false;
					else
					{
						int iResult = 1;
						// This parse uses the current culture, unlike the numeric getters above.
						if (int.TryParse(value, out iResult))
							result = iResult != 0;  // -1 in orion server is equal to TRUE, too
						else
							result = defaultValue;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// As GetBoolProperty(name, false).
		/// </summary>
		public bool GetBoolProperty(string name)
		{
			return GetBoolProperty(name, false);
		}

		/// <summary>
		/// Sets the specified property
		/// </summary>
		public void SetProperty(string name, object value)
		{
			string str;
			// Numeric types are written in the fixed US format so the getters can read them back
			// regardless of the machine culture. Byte and sbyte are not listed and fall through to
			// ToString().
			if (value is int || value is Int16)
				str = Convert.ToInt32(value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is uint || value is UInt16)
				str = Convert.ToUInt32(value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is long)
				str = ((long)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is ulong)
				str = ((ulong)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is float)
				str = ((float)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is double)
				str = ((double)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is decimal)
				str = ((decimal)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else
				str = value == null ? string.Empty : value.ToString();

			// Keeps the key's first spelling; only the value is replaced.
			if (_properties.ContainsKey(name))
			{
				_properties[name] = str;
			}
			else
			{
				_properties.Add(name, str);
			}
		}

		/// <summary>
		/// Sets the specified property
		/// </summary>
		public void SetPropertyExactName(string name, object value)
		{
			string str;
			if (value is int || value is Int16)
				str = Convert.ToInt32(value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is uint || value is UInt16)
				str = Convert.ToUInt32(value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is long)
				str = ((long)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is ulong)
				str = ((ulong)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is float)
				str = ((float)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is double)
				str = ((double)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else if (value is decimal)
				str = ((decimal)value).ToString(GeneralUtility.EnglishUSNumberFormat);
			else
				str = value == null ? string.Empty : value.ToString();

			// Removing first makes the stored key take the spelling passed in; for example setting
			// "WIDTH" replaces an existing "width" key.
			if (_properties.ContainsKey(name))
			{
				_properties.Remove(name);
			}

			_properties.Add(name, str);
		}


		/// <summary>
		/// Remove specified property
		/// </summary>
		/// <param name="name"></param>
		public void RemoveProperty(string name)
		{
			if (_properties.ContainsKey(name))
			{
				_properties.Remove(name);
			}
		}
		/// <summary>
		/// Remove all the properties that start with
		/// </summary>
		/// <param name="startWith"></param>
		public void RemovePropertyStartWith(string startWith)
		{
			List<string> listToRemove = new List<string>();
			// Keys are collected first because removing while enumerating the dictionary would
			// throw.
			foreach (var kvp in _properties)
			{
				if (kvp.Key.StartsWith(startWith,StringComparison.OrdinalIgnoreCase) )
					listToRemove.Add(kvp.Key);
			}
			foreach (var removeItem in listToRemove)
			{
				_properties.Remove(removeItem);
			}

		}

		#endregion




		/// <summary>
		/// Loads property list from a PropertyList XML file
		/// </summary>
		/// <param name="filename">File name</param>
		/// <exception cref="XmlException" />
		public void Load(string filename)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(filename);

			LoadXmlNode(xmlDoc.DocumentElement);
		}

		public void LoadXml(string xml)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xml);

			LoadXmlNode(xmlDoc.DocumentElement);
		}

		/// <summary>
		/// Loads property list from a XML section node
		/// </summary>
		/// <param name="xmlNode">XML node that must have PropertyList XML structure</param>
		/// <exception cref="XmlException" />
		/// <exception cref="ArgumentNullException">xmlNode is null reference</exception>
		public void LoadXmlNode(XmlNode xmlNode, bool includeAttributes = false)
		{
			if (xmlNode == null)
				throw new ArgumentNullException("xmlNode");

			// Clears existing properties first, so a load replaces the content rather than merging
			// into it.
			Reset();

			try
			{
				// Tag is taken from the node, but the id is looked up under the current
				// SectionIDAttributeName, which must be set before loading.
				Tag = xmlNode.Name;
				if(xmlNode.Attributes.GetNamedItem(SectionIDAttributeName)!= null)
					Id = xmlNode.Attributes.GetNamedItem(SectionIDAttributeName).Value;

				string name;
				string value;

				if (includeAttributes)
				{
					// When attributes are included, the id attribute is also stored as a property.
					foreach (XmlAttribute attrib in xmlNode.Attributes)
					{
						SetProperty(attrib.Name, attrib.Value);
					}
				}

				// An empty PropertyTag falls back to "prop", matching the rule used when saving.
				string tag = string.IsNullOrEmpty(PropertyTag) ? "prop" : PropertyTag;
				// Only direct children with the item tag are read. Items without a name or value
				// attribute are skipped. A repeated name keeps the last value.
				XmlNodeList props = xmlNode.SelectNodes(tag);
				foreach (XmlNode prop in props)
				{
					XmlNode nameNode = prop.Attributes.GetNamedItem("name");
					if (nameNode != null)
					{
						name = nameNode.Value;
						
						XmlNode valueNode = prop.Attributes.GetNamedItem("value");
						if (valueNode != null)
						{
							value = valueNode.Value;
							SetProperty(name, value);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// On any failure the list is left empty rather than half-loaded.
				Reset();
				throw ex;
			}
		}

		/// <summary>
		/// Saves property list to an XML file
		/// </summary>
		/// <param name="filename">File name</param>
		public void SaveXmlFile(string filename)
		{
			XmlDocument doc = SaveXmlDoc(true);
			doc.Save(filename);
		}

		/// <summary>
		/// Saves peroperty list into XML string
		/// </summary>
		/// <returns></returns>
		public string SaveXml()
		{
			XmlDocument doc = SaveXmlDoc(false);

			return doc.OuterXml;
		}

		/// <summary>
		/// Saves a property list into XML document
		/// </summary>
		public XmlDocument SaveXmlDoc(bool xmlDeclaration)
		{
			string id = null;
			// An empty Id is treated as no id, both here and for the root attribute below.
			if (Id != null && Id != string.Empty)
				id = Id;
			XmlDocument xmlDoc = XmlHelper.CreateXmlDocument(xmlDeclaration, null, id);

			XmlNode node = SaveXmlElement(xmlDoc);
			xmlDoc.AppendChild(node);

			return xmlDoc;
		}

		public XmlElement SaveXmlElement(XmlDocument doc)
		{
			XmlElement node = doc.CreateElement(Tag);

			if (Id != null && Id != string.Empty)
				node.SetAttribute(SectionIDAttributeName, Id);

			string tag;
			// Prop tag
			if (PropertyTag == null || PropertyTag.Length == 0)
				tag = "prop";
			else
				tag = PropertyTag;

			// Add properties
			foreach (KeyValuePair<string, string> kvp in _properties)
			{
				XmlElement prop = doc.CreateElement(tag);

				prop.SetAttribute("name", kvp.Key);
				// Order of items follows the dictionary's enumeration order, which is not
				// guaranteed to match load order.
				prop.SetAttribute("value", kvp.Value);

				node.AppendChild(prop);
			}
			return node;
		}

		/// <summary>
		/// Clears items of this property list
		/// </summary>
		public void Reset()
		{
			_properties.Clear();
		}
	}
}

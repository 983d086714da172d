/*
 * Reads and writes settings kept as XML: a root element holding section elements, each loaded into
 * and saved from a PropertyList found by its id. Loading runs Load or LoadXml, then LoadXmlDoc,
 * then LoadXmlNode, which picks the section children and either replaces or merges them into the
 * list. Saving runs Save or SaveXml, then SaveXmlDoc, then SaveXmlElement, and can be limited to
 * chosen section ids. The setting holds the tag names for sections, properties and the id
 * attribute, and pushes them onto each section it saves.
 */
using System;
namespace NorleRio.TcpUtility.Utility
{
    using System.Xml;
    using System.Collections.Generic;

    public static class XmlHelper
    {
        /// <summary>
        /// Builds an empty document, optionally with a utf-16 declaration and a root element.
        /// SaveXmlDoc passes a null root tag, so the element it appends becomes the only document
        /// element.
        /// </summary>
        public static XmlDocument CreateXmlDocument(bool xmlDeclaration, string rootTag, string id = null)
        {
            XmlDocument doc = new XmlDocument();
            if (xmlDeclaration)
            {
                XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-16", null);
                doc.AppendChild(xmldecl);
            }

            if (rootTag != null && rootTag.Length > 0)
            {
                XmlElement el = doc.CreateElement(rootTag);
                if (id != null)
                    el.SetAttribute("id", id);
                doc.AppendChild(el);
            }
            return doc;
        }
    }

    /// <summary>
    /// Holds an ordered list of sections. Ids are matched without regard to case, so GetItem,
    /// AddItem, UpdateItem and RemoveItem keep at most one section per id.
    /// </summary>
    public class XmlSetting
    {
        List<PropertyList> _sections;
        public string Tag { get; set; }
        public string Id { get; set; }
        public string SectionTag { get; set; }
        public string PropertyTag { get; set; }
        public string SectionIDAttributeName { get; set; }

        /// <summary>
        /// Defaults are "setting", "section", "prop" and "id". Each longer constructor chains to
        /// the shorter one and overrides one more value, so new XmlSetting("group", "item") keeps
        /// Tag "setting" and id attribute "id".
        /// </summary>
        public XmlSetting()
        {
            _sections = new List<PropertyList>();
            Tag = @"setting";
            SectionTag = @"section";
            PropertyTag = @"prop";
            SectionIDAttributeName = @"id";
        }

        public XmlSetting(string sectionTag)
            : this()
        {
            SectionTag = sectionTag;
        }

        public XmlSetting(string sectionTag, string propertyTag)
            : this(sectionTag)
        {
            PropertyTag = propertyTag;
        }

        public XmlSetting(string sectionTag, string propertyTag, string sectionIDAttributeName)
            : this(sectionTag, propertyTag)
        {
            SectionIDAttributeName = sectionIDAttributeName;
        }

        public XmlSetting(string tag, string sectionTag, string propertyTag, string sectionIDAttributeName)
            : this(sectionTag, propertyTag, sectionIDAttributeName)
        {
            Tag = tag;
        }

        public List<PropertyList> Sections { get { return _sections; } }

        /// <summary>
        /// Merges every section of another setting into this one. A section whose id is not present
        /// yet is added as the same object, not as a copy.
        /// </summary>
        public void Update(XmlSetting newSection)
        {
            foreach (PropertyList section in newSection._sections)
            {
                UpdateItem(section);
            }
        }

        public PropertyList GetItem(string sectionId)
        {
            // A null or empty id throws here, so every method that looks up a section id (AddItem,
            // UpdateItem, RemoveItem) throws on such ids as well.
            if (sectionId == null || sectionId.Length == 0)
            {
                throw new ArgumentNullException("id");
            }

            foreach (PropertyList section in _sections)
            {
                // compare section ids, not case sensitive
                if (sectionId.Equals(section.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return section;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the existing section with this id, or adds and returns a new empty one.
        /// </summary>
        public PropertyList AddItem(string sectionId)
        {
            PropertyList section = GetItem(sectionId);
            if (section == null)
            {
                section = new PropertyList();
                section.Id = sectionId;
                _sections.Add(section);
            }
            return section;
        }

        /// <summary>
        /// Replaces any section with the same id and puts the given one at the end of the list.
        /// </summary>
        public void AddItem(PropertyList section)
        {
            RemoveItem(section.Id);
            _sections.Add(section);
        }

        public void UpdateItem(PropertyList section)
        {
            PropertyList dest = GetItem(section.Id);
            if (dest == null)
                _sections.Add(section);
            else
            {
                // Only a different object is merged; passing the stored section itself does
                // nothing.
                if (dest != section)
                {
                    dest.Update(section);
                }
            }
        }

        public void RemoveItem(string id)
        {
            PropertyList section = GetItem(id);
            if (section != null)
            {
                _sections.Remove(section);
            }
        }

        public void Load(string filename, bool reset)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            LoadXmlDoc(doc, reset);
        }

        public void LoadXml(string xml, bool reset)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            LoadXmlDoc(doc, reset);
        }

        public void LoadXmlDoc(XmlDocument doc, bool reset)
        {
            LoadXmlNode(doc.DocumentElement, reset);
        }

        // Read the sections of an XML node into the settings
        public void LoadXmlNode(XmlNode xmlNode, bool reset)
        {
            // Tag is taken from the node's name, and Id only when the node has an id attribute, so
            // an existing Id stays otherwise.
            if (xmlNode == null)
            {
                throw new ArgumentNullException("xmlNode");
            }

            if (reset)
            {
                Reset();
            }

            try
            {
                Tag = xmlNode.Name;
                if (xmlNode.Attributes.GetNamedItem(@"id") != null)
                    Id = xmlNode.Attributes.GetNamedItem(@"id").Value;

                // An empty SectionTag selects every child element; otherwise only children with
                // that name, e.g. "./section".
                string nodeName = (SectionTag == null || SectionTag.Length == 0) ? @"./*" : @"./" + SectionTag;
                XmlNodeList sectionNodes = xmlNode.SelectNodes(nodeName);
                foreach (XmlNode sectionNode in sectionNodes)
                {
                    PropertyList section = new PropertyList(SectionTag, SectionIDAttributeName, PropertyTag);
                    section.LoadXmlNode(sectionNode, false);
                    // On reset a later section with a repeated id replaces the earlier one;
                    // without reset it is merged into the existing section.
                    if (reset)
                        AddItem(section);
                    else
                        UpdateItem(section);
                }
            }
            catch (Exception ex)
            {
                // Any failure clears all sections, including ones that were present before a
                // non-reset load, and then rethrows.
                Reset();
                throw ex;
            }
        }

        public void Reset()
        {
            _sections.Clear();
        }

        /// <summary>
        /// A null source changes nothing. Each section goes into a new PropertyList through its
        /// Copy, so the two settings do not share section objects.
        /// </summary>
        public void Copy(XmlSetting source)
        {
            if (source != null)
            {
                _sections.Clear();
                Id = source.Id;
                Tag = source.Tag;
                SectionTag = source.SectionTag;
                SectionIDAttributeName = source.SectionIDAttributeName;
                PropertyTag = source.PropertyTag;
                foreach (PropertyList section in source._sections)
                {
                    PropertyList newSection = new PropertyList();
                    newSection.Copy(section);
                    _sections.Add(newSection);
                }
            }
        }

        public void Save(string filename)
        {
            Save(filename, null);
        }
        public void Save(string filename, string[] sectionsToSave)
        {
            // The target folder is prepared before the document is written.
            string path = FileIOUtility.GetPathNameFromFullPath(filename);
            FileIOUtility.CreateFolder(path);
            XmlDocument xmlDoc = SaveXmlDoc(sectionsToSave);
            xmlDoc.Save(filename);
        }

        public string SaveXml()
        {
            return SaveXml(null);
        }

        public string SaveXml(string[] sectionsToSave)
        {
            XmlDocument xmlDoc = SaveXmlDoc(sectionsToSave);
            return xmlDoc.OuterXml;
        }

        public XmlDocument SaveXmlDoc()
        {
            return SaveXmlDoc(null);
        }

        public XmlDocument SaveXmlDoc(string[] sectionsToSave)
        {
            XmlDocument doc = XmlHelper.CreateXmlDocument(true, null);
            XmlElement xmlElement = SaveXmlElement(doc, sectionsToSave);
            doc.AppendChild(xmlElement);
            return doc;
        }

        /// <summary>
        /// Null or empty sectionsToSave saves every section; otherwise only sections whose id is in
        /// the array, ignoring case.
        /// </summary>
        public XmlElement SaveXmlElement(XmlDocument doc, params string[] sectionsToSave)
        {
            XmlElement xmlElement;
            xmlElement = doc.CreateElement(Tag);
            if (Id != null && Id != String.Empty)
            {
                xmlElement.SetAttribute(@"id", Id);
            }

            foreach (PropertyList section in _sections)
            {
                // if sectionsToSave is not specified(null or its length is 0) or
                //      the section's Id is one from the list, save it
                if (sectionsToSave == null || sectionsToSave.Length == 0 ||
                    GeneralUtility.StringArrayContains(sectionsToSave, section.Id, StringComparison.OrdinalIgnoreCase))
                {
                    // applying current tags to the section
                    section.SectionIDAttributeName = SectionIDAttributeName;
                    // These tags are written onto the section objects themselves and stay after
                    // saving. An empty SectionTag leaves each section's own tag.
                    section.PropertyTag = PropertyTag;
                    if (!string.IsNullOrEmpty(SectionTag))
                        section.Tag = SectionTag;
                    XmlElement sectionElement = section.SaveXmlElement(doc);
                    xmlElement.AppendChild(sectionElement);
                }
            }
            return xmlElement;
        }
    }
}

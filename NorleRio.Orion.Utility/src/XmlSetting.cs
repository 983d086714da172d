/*
 * Keeps an ordered list of `PropertyList` sections under one root element and moves them to and
 * from XML files, strings and nodes. The root, section, property and section-id names can be
 * changed through the constructors; the defaults are "setting", "section", "prop" and "id".
 * Sections are found by Id using a case-insensitive match. `AddItem` replaces a section with the
 * same Id, while `UpdateItem` merges into it. Loading reads the root's name and id attribute into
 * `Tag` and `Id`. Saving pushes this object's naming settings onto every section it writes.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace NorleRio.Orion.Utility
{
    /// <summary>
    /// Advance class for manage xml config files. 
    /// </summary>
    public class XmlSetting
    {
        #region Constructors & Destructors
        /// <summary>
        /// Each constructor overload chains to the previous one and changes one more name, so
        /// unspecified names keep their defaults.
        /// </summary>
        public XmlSetting()
        {
            _sections = new List<PropertyList>();

            Tag = "setting";
            SectionTag = "section";
            PropertyTag = "prop";
            SectionIDAttributeName = "id";
        }

        public XmlSetting(string sectionTag)
            :this()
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
        #endregion

        #region Private Fields
        private List<PropertyList> _sections;
        #endregion

        #region Public Properties
        public string Tag { get; set; }
        public string Id { get; set; }
        
        public string SectionTag { get; set; }
        public string PropertyTag { get; set; }
        public string SectionIDAttributeName { get; set; }        

        public List<PropertyList> Sections
        {
            get { return _sections; }
        }

        public void SortSectionsById()
        {
            // Uses `string.CompareTo`, which is culture-sensitive rather than the case-insensitive
            // ordinal match used for lookups.
            _sections.Sort(delegate(PropertyList section1, PropertyList section2) { return section1.Id.CompareTo(section2.Id); });
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sections that are new to this setting are added as the same objects, not copies, so
        /// later edits through either setting affect both.
        /// </summary>
        public void Update(XmlSetting newSection)
        { 
            foreach (PropertyList item in newSection._sections)
            {
                UpdateItem(item);
            }
        }

        /// <summary>
        /// Throws for a null or empty Id; otherwise returns the first section whose Id matches
        /// ignoring case, or null.
        /// </summary>
        public PropertyList GetItem(string sectionId)
        {
            if (string.IsNullOrEmpty(sectionId))
                throw new ArgumentNullException("id");

            foreach (PropertyList item in _sections)
            {
                if (sectionId.Equals(item.Id, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Returns the existing section when one matches, so calling it twice with "A" and "a"
        /// yields one section.
        /// </summary>
        public PropertyList AddItem(string sectionId)
        {
            PropertyList item = GetItem(sectionId);
            if (item == null)
            {
                item = new PropertyList();
                item.Id = sectionId;
                _sections.Add(item);
            }
            return item;
        }

        /// <summary>
        /// The old section with a matching Id is removed and the new one is appended, so a replaced
        /// section moves to the end of the list.
        /// </summary>
        public void AddItem(PropertyList section)
        {
            RemoveItem(section.Id);
            _sections.Add(section);
        }

        /// <summary>
        /// if an existing item already exists for the specified section then it is copied over
        /// else the item is added
        /// </summary>
        /// <param name="section"></param>
        public void UpdateItem(PropertyList section)
        {
            PropertyList existingSection = GetItem(section.Id);
            if (existingSection == null)
                _sections.Add(section);
            else if (existingSection != section)
            {
                existingSection.Update(section);
            }
        }


        /// <summary>
        /// Throws through `GetItem` when `id` is null or empty; an unknown Id is ignored.
        /// </summary>
        public void RemoveItem(string id)
        {
            PropertyList item = GetItem(id);
            if (item != null)
                _sections.Remove(item);
        }

        /// <summary>
        /// Loads the file in place of the sections held now.
        /// </summary>
        public void Load(string filename)
        {
            Load(filename, true);
        }

        /// <summary>
        /// As Load, returning false instead of throwing when the file can't be read or parsed.
        /// </summary>
        public bool TryLoad(string filename, bool reset)
        {
            try
            {
                Load(filename, reset);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The file is parsed before `LoadXmlDoc` runs, so a missing or malformed file throws
        /// before the current sections are cleared.
        /// </summary>
        public void Load(string filename, bool reset)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(filename);

            LoadXmlDoc(xmlDoc, reset);
        }

        public void LoadXml(string xml, bool reset)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            LoadXmlDoc(xmlDoc, reset);
        }

        public void LoadXmlDoc(XmlDocument doc, bool reset)
        {
            // A document with no root element passes null, which `LoadXmlNode` rejects with
            // `ArgumentNullException`.
            LoadXmlNode(doc.DocumentElement, reset);
        }

        /// <summary>
        /// Loads the sections held by a xml node.
        /// </summary>
        public void LoadXmlNode(XmlNode xmlNode, bool reset)
        {
            if (xmlNode == null)
                throw new ArgumentNullException("xmlNode");

            if (reset)
            {                
                Reset();
            }

            try
            {
                // `Tag` takes the node's own name. `Id` is read from a fixed "id" attribute, not
                // `SectionIDAttributeName`, and keeps its previous value when that attribute is
                // absent.
                Tag = xmlNode.Name;
                if (xmlNode.Attributes.GetNamedItem("id") != null)
                    Id = xmlNode.Attributes.GetNamedItem("id").Value;

                // An empty `SectionTag` selects every child element; otherwise only children named
                // `SectionTag`, for example "./section".
                string path = string.IsNullOrEmpty(SectionTag) ? "./*" : "./" + SectionTag;
                XmlNodeList itemList = xmlNode.SelectNodes(path);
                foreach (XmlNode section in itemList)
                {
                    PropertyList item = new PropertyList(SectionTag, SectionIDAttributeName, PropertyTag);
                    item.LoadXmlNode(section, false);
                    // Sections without an Id are dropped. In reset mode a later duplicate Id
                    // replaces the earlier one; otherwise the section is merged into the existing
                    // one.
                    if (!string.IsNullOrEmpty(item.Id))
                    {
                        if (reset)
                            AddItem(item);
                        else
                            UpdateItem(item);
                    }
                }
            }
            catch (Exception err)
            {
                // Any failure clears all sections, even in merge mode, before the exception is
                // rethrown.
                Reset();
                throw err;
            }
        }

        public void Reset()
        {            
            _sections.Clear();
        }

        /// <summary>
        /// clears any existing items it hold and copies all the items out of the source xml
        /// </summary>
        /// <param name="source"></param>
        public void Copy(XmlSetting source)
        {
            // A null source leaves this object unchanged. Each section is copied into a new
            // `PropertyList`, so later edits to the source's sections don't reach this one.
            if (source != null)
            {                
                _sections.Clear();
                Id = source.Id;
                Tag = source.Tag;
                SectionTag = source.SectionTag;
                SectionIDAttributeName = source.SectionIDAttributeName;
                PropertyTag = source.PropertyTag; 
                foreach (PropertyList item in source._sections)
                {
                    PropertyList newItem = new PropertyList();
                    newItem.Copy(item);
                    _sections.Add(newItem);
                }
            }
        }

        /// <summary>
        /// Save all sections to a xml file.
        /// </summary>
        /// <param name="filename"></param>
        public void Save(string filename)
        {
            Save(filename, null);
        }

        public void Save(string filename, string[] sectionsToSave)
        {
            // The target folder is created before saving; the file is always written with an XML
            // declaration.
            string folderName = FileIOUtility.GetPathNameFromFullPath(filename);
            FileIOUtility.CreateFolder(folderName);

            XmlDocument xmlDoc = SaveXmlDoc(true, sectionsToSave);
            xmlDoc.Save(filename);
        }

        public string SaveXml(bool xmlDeclaration)
        {
            return SaveXml(xmlDeclaration, null);
        }

        /// <summary>
        /// Return all sections as a xml encoded string
        /// </summary>
        /// <returns></returns>
        public string SaveXml(bool xmlDeclaration, string[] sectionsToSave)
        {
            XmlDocument doc = SaveXmlDoc(xmlDeclaration, sectionsToSave);
            return doc.OuterXml;
        }
        #endregion

        #region Private Methods
        private XmlDocument SaveXmlDoc(bool xmlDeclaration, string[] sectionsToSave)
        {
            XmlDocument doc = XmlHelper.CreateXmlDocument(xmlDeclaration, null);

            XmlElement xmlElement = SaveXmlElement(doc, sectionsToSave);
            doc.AppendChild(xmlElement);

            return doc;
        }

        public XmlElement SaveXmlElement(XmlDocument doc, params string[] sectionsToSave)
        {
            // The root element takes `Tag` as its name; the "id" attribute is written only when
            // `Id` is non-empty.
            XmlElement result = doc.CreateElement(Tag);
            if (Id != null && Id != string.Empty)
                result.SetAttribute("id", Id);

            foreach (PropertyList item in _sections)
            {
                // A null or empty filter saves every section; otherwise only sections whose Id
                // appears in the filter, matched ignoring case.
                if (sectionsToSave == null || sectionsToSave.Length == 0 || GeneralUtility.StringArrayContains(sectionsToSave, item.Id, StringComparison.OrdinalIgnoreCase))
                {
                    // Each section's tag names are overwritten with this setting's names before
                    // saving (the section tag only when SectionTag is set), which changes the
                    // section objects themselves.
                    item.SectionIDAttributeName = SectionIDAttributeName;
                    item.PropertyTag = PropertyTag;
                    if (!string.IsNullOrEmpty(SectionTag))
                        item.Tag = SectionTag;

                    XmlElement sectionElement = item.SaveXmlElement(doc);
                    result.AppendChild(sectionElement);
                }
            }

            return result;
        }
        #endregion
    }
}

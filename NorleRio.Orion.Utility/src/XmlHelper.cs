/*
 * Builds XmlDocument objects for config files and reads the root element name of an XML file on
 * disk; the two methods share no state.
 */
using System.Xml;

namespace NorleRio.Orion.Utility
{
    public static class XmlHelper
    {
        /// <summary>
        /// Creates a xmldocument for a xml config file.
        /// </summary>
        public static XmlDocument CreateXmlDocument(bool xmlDeclaration, string rootTag, string id = null)
        {
            XmlDocument doc = new XmlDocument();

            if (xmlDeclaration)
            {
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-16", null);
                doc.AppendChild(dec);
            }

            // A null or empty rootTag leaves the document without a root element, holding at most
            // the declaration.
            if (rootTag != null && rootTag.Length > 0)
            {
                XmlElement rootElement = doc.CreateElement(rootTag);
                // Only null omits the attribute; an empty id still adds an empty id attribute.
                if (id != null)
                {
                    rootElement.SetAttribute("id", id);
                }
                doc.AppendChild(rootElement);
            }

            return doc;
        }

        public static string GetXmlDocumentRootTag(string file)
        {
            string result = null;
            XmlDocument xmldoc = new XmlDocument();
            // Any exception from loading, such as a missing file or malformed XML, is swallowed,
            // so the caller gets null.
            try
            {                
                xmldoc.Load(file);
                result = xmldoc.DocumentElement.Name;
            }
            catch
            {
            }
            return result;            
        }
    }       
}

/*
 * Reads and writes a version XML file of per-product sections through an XmlSetting instance.
 * RetrieveProductItemVersionData is the one-call path: it loads the file from the updates folder
 * if it exists and wraps the section for an id, or returns null. An instance can instead be loaded
 * with a list of ids to keep, pruning other sections and optionally saving, then edited per id and
 * written with Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.PrintMonitor.Model
{
    public class ProductVersionDataModel
    {
        #region Constant
        public const string SQUID_APP_URL = "https://www.vendor-site.example/PrinterDriver/";
        public const string VERSION_XML = "Version.xml";
        public const string VERSION_XML_NEW = "Version.xml.new";

        public const string SOFTWAREID_APP = "Print Monitor";
        public const string SOFTWAREID_APPTEST = "Print Monitor Test";
        #endregion

        public static string GetVersionXmlFile()
        {
            // Plain concatenation with no separator inserted, so the result lies inside the folder
            // only if UpdatesFolder ends with one.
            return Host.UpdatesFolder + VERSION_XML;
        }

        public static ProductItemVersionDataModel RetrieveProductItemVersionData(string id)
        {
            string versionFile = GetVersionXmlFile();
            if (File.Exists(versionFile))
            {
                ProductVersionDataModel product = new ProductVersionDataModel();
                // LoadData reports failure by returning the exception, so a missing file, a failed
                // load or an unknown id all end in null here.
                if (product.LoadData(versionFile, null, false) == null)
                {
                    return product.GetProductItemVersionData(id);
                }
            }
            return null;
        }
        #region Member Variables

        private XmlSetting _data = new XmlSetting();
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Returns null on success or the caught exception instead of throwing, including one
        /// raised by Save. A null or empty productIdsToKeep keeps every section.
        /// </summary>
        public Exception LoadData(string versionFile, IList<string> productIdsToKeep, bool updateFile)
        {
            try
            {
                _data.Load(versionFile, true);
                if (productIdsToKeep != null && productIdsToKeep.Count > 0)
                {
                    // Walks from the last index down, so a removal that shifts later entries
                    // cannot skip a section not yet checked. Ids match case-insensitively, and
                    // setting id to null marks a section as kept.
                    for (int i = _data.Sections.Count - 1; i >= 0; i--)
                    {
                        string id = _data.Sections[i].Id;
                        for (int k = 0; k < productIdsToKeep.Count; k++)
                        {
                            if (id.Equals(productIdsToKeep[k], StringComparison.OrdinalIgnoreCase))
                            {
                                id = null;
                                break;
                            }
                        }
                        if (id != null)
                        {
                            _data.RemoveItem(_data.Sections[i].Id);
                        }
                    }
                }
                if (updateFile)
                {
                    Save(versionFile);
                }
            }
            catch (Exception er)
            {
                return er;
            }
            return null;
        }

        public void Save(string versionFile)
        {
            _data.Save(versionFile);
        }

        public ProductItemVersionDataModel GetProductItemVersionData(string id)
        {
            ProductItemVersionDataModel item = null;
            PropertyList data = _data.GetItem(id);
            if (data != null)
            {
                item = new ProductItemVersionDataModel(data);
            }
            return item;
        }

        /// <summary>
        /// A null item removes the section for id. Otherwise an existing section is reset and
        /// refilled from item.Properties, or a new PropertyList copied from item.Properties is
        /// added, with id used only for the lookup.
        /// </summary>
        public void UpdateProductItemVersionData(string id, ProductItemVersionDataModel item)
        {
            if (item != null)
            {
                PropertyList pl = _data.GetItem(id);
                if (pl == null)
                {
                    pl = new PropertyList();
                    pl.Copy(item.Properties);
                    _data.UpdateItem(pl);
                }
                else
                {
                    pl.Reset();
                    pl.Update(item.Properties);
                }
            }
            else
            {
                _data.RemoveItem(id);
            }
        }
        #endregion
    }
}

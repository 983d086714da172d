/*
 * Reads and edits a product version catalogue held in an XmlSetting that has one section per
 * product id, and wraps each section's PropertyList in a ProductItemVersionDataModel with typed
 * accessors. ProductVersionDataModel loads the catalogue, optionally prunes it to a list of ids
 * and writes it back. It also hands out per-product wrappers, merges edited items back, follows
 * dependency chains and picks out utility-installed items. ProductItemVersionDataModel turns raw
 * string properties into dates, URLs, local paths, install methods and version checks, including
 * whether a printer may be upgraded or downgraded. DownloadFileJob is a plain record of one
 * download.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Owns the parsed catalogue in _data; all instance methods read or change that one XmlSetting,
    /// and nothing reaches disk until Save or LoadData with updateFile set.
    /// </summary>
    public class ProductVersionDataModel
    {
        public const string VERSION_XML = "Version.xml";
        public const string VERSION_XML_NEW = "Version.xml.new";

        /// <summary>
        /// Default download location, returned by BaseURL when an entry has neither a
        /// language-specific nor a plain url key.
        /// </summary>
        public static string SQUID_ORION_URL = ReBrandHelper.SQUID_ORION_URL;
        public static string SOFTWAREID_ORION = "Orion";
        public static string SOFTWAREID_ORIONTEST = "OrionTest";
        public static string VERSION_XML_BASE_URL = SQUID_ORION_URL;

        public const string SOFTWAREID_SQUID_ORION = "Orion";
        public const string SOFTWAREID_SQUID_ORIONTEST = "OrionTest"; //<<< this is the software test ID  

        /// <summary>
        /// Host.UpdatesFolder is joined by plain concatenation, so the path is only well formed
        /// when that folder string already ends with a separator.
        /// </summary>
        public static string GetVersionXmlFile()
        {
            return Host.UpdatesFolder + VERSION_XML;
        }

        /// <summary>
        /// Returns null in three cases: the catalogue file is absent, loading it failed (LoadData
        /// reports the exception instead of throwing), or no section carries the id. The file is
        /// loaded without pruning and is not rewritten.
        /// </summary>
        public static ProductItemVersionDataModel RetrieveProductItemVersionData(string id)
        {
            ProductItemVersionDataModel versionData = null;
            string filename = GetVersionXmlFile();
            if (File.Exists(filename))
            {
                ProductVersionDataModel data = new ProductVersionDataModel();
                if (data.LoadData(filename, null, false) == null)
                {
                    versionData = data.GetProductItemVersionData(id);
                }
            }
            return versionData;
        }
        /// <summary>
        /// Unzips the ink package into the host temp folder, reads the "version" property from the
        /// printer's ink system file and returns it. Any failure, including an undefined or missing
        /// file name, is rethrown as a new exception whose resource message carries the printhead
        /// type id, the ink type, the file name and the original message.
        /// </summary>
        public static string GetInkSystemVersionForPrinter(string inkSystemFile, PrinterModel printer)
        {
            string inkFile = printer.GetInkSystemFileName();
            string tempFolder = Host.GetTempFolder();
            string inkVersion = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(inkFile))
                        throw new Exception("Ink System file name in the package not defined.");

                // The package must be unpacked before the existence check, because the ink file is
                // looked up inside the extracted folder.
                Host.UnzipPackFile(inkSystemFile, tempFolder);
                string strFilename = tempFolder + inkFile;
                if(!File.Exists(strFilename))
                    throw new Exception(inkFile + " not found in the package.");

                // read version from the ink file
                PropertyList props = new PropertyList();
                props.Load(strFilename);
                inkVersion = props.GetProperty("version", string.Empty);
            }
            catch (Exception ex)
            {
                PrintheadTypeModel printheadType = printer.Printheads[0].GetPrintheadType();
                string strMsg = string.Format("{0} {1}", printheadType.Id, printer.PrintheadInkType);
                throw new Exception(ThisUtils.GetResourceString("MODEL_ERROR_GETINKFILEVERSION", strMsg, inkFile, ex.Message));
            }
            finally
            {
                // Runs on success and on failure, so the extracted package is removed even when
                // the rethrown exception leaves the method.
                FileIOUtility.DeleteFolder(tempFolder);
            }
            return inkVersion;
        }
        /// <summary>
        /// One section per product; a section's Id is the product id that the lookup, update and
        /// removal calls match against.
        /// </summary>
        private XmlSetting _data = new XmlSetting();

        #region ====== Methods ======
        /// <summary>
        /// Returns the exception rather than throwing it, so null means success. With a non-empty
        /// keep list, every section whose Id matches no entry (case-insensitive) is removed. For
        /// example, sections Orion, PCL and FW with keep list {"orion"} leave only Orion. A null or
        /// empty list keeps everything. Exceptions from Save are returned as well.
        /// </summary>
        public Exception LoadData(string versionFile, IList<string> productIdsToKeep, bool updateFile)
        {
            try
            {
                _data.Load(versionFile, true);

                if ((productIdsToKeep != null) && (productIdsToKeep.Count > 0))
                {
                    // Walks backwards because RemoveItem shifts the indexes of later sections; a
                    // forward loop would skip the section after each removal.
                    for (int i = _data.Sections.Count - 1; i >= 0; i--)
                    {
                        string prodId = _data.Sections[i].Id;
                        for (int n = 0; n < productIdsToKeep.Count; n++)
                        {
                            if (prodId.Equals(productIdsToKeep[n], StringComparison.OrdinalIgnoreCase))
                            {
                                // Nulling prodId serves as the found flag, so only sections that
                                // matched no keep entry reach the removal below.
                                prodId = null;
                                break;
                            }
                        }
                        if (prodId != null)
                        {
                            _data.RemoveItem(_data.Sections[i].Id);
                        }
                    }
                }

                if (updateFile)
                {
                    // Writes the pruned catalogue back over the same file it was read from.
                    Save(versionFile);
                }
            }
            catch(Exception ex)
            {
                return ex;
            }
            return null;
        }

        public void Save(string versionFile)
        {
            _data.Save(versionFile);
        }

        // Gets detailed version data. 
        public ProductItemVersionDataModel GetProductItemVersionData(string id)
        {
            ProductItemVersionDataModel data = null;

            // Null when no section has this id; otherwise a fresh wrapper is filled from that
            // section's properties.
            PropertyList property = _data.GetItem(id);
            if (property != null)
            {
                data = new ProductItemVersionDataModel(property);
            }
            return data;
        }

        /// <summary>
        /// A null item deletes the section. An unknown id gets a new PropertyList filled from the
        /// item and added. An existing section is reset before the update, so keys missing from the
        /// item are dropped rather than kept. Changes stay in memory until Save is called.
        /// </summary>
        public void UpdateProductItemVersionData(string id, ProductItemVersionDataModel item)
        {
            if (item != null)
            {
                PropertyList property = _data.GetItem(id);
                if (property == null)
                {
                    property = new PropertyList();
                    property.Copy(item.Properties);
                    _data.UpdateItem(property);
                }
                else
                {
                    property.Reset();
                    property.Update(item.Properties);
                }
            }
            else
            {
                _data.RemoveItem(id);
            }
        }

        /// <summary>
        /// Appends the whole chain named by each entry's "dependent" key, nearest first: if A
        /// depends on B and B on C, the list receives B then C. It stops at an entry that is
        /// missing or has no dependent. A missing dependent adds nothing, and the recursive call
        /// then stops on it. No visited set is kept, so the chain must not lead back to an id
        /// already on it.
        /// </summary>
        public void GetDependentProductItem(string originalProdId, List<ProductItemVersionDataModel> dependentItems)
        {
            ProductItemVersionDataModel originalItem = GetProductItemVersionData(originalProdId);
            if ((originalItem != null) && !string.IsNullOrEmpty(originalItem.Dependent))
            {
                ProductItemVersionDataModel dependentItem = GetProductItemVersionData(originalItem.Dependent);
                if (dependentItem != null)
                {
                    dependentItems.Add(dependentItem);
                }
                GetDependentProductItem(originalItem.Dependent, dependentItems);
            }
        }

        /// <summary>
        /// Builds a new wrapper for every section and keeps those whose install_method parses as
        /// Utility; sections with no method or an unparsable one count as Orion and are left out.
        /// </summary>
        public IList<ProductItemVersionDataModel> GetUtilityProductItemVersionData()
        {
            List<ProductItemVersionDataModel> prodItems = new List<ProductItemVersionDataModel>();

            ProductItemVersionDataModel data;
            foreach (PropertyList prop in _data.Sections)
            {
                data = new ProductItemVersionDataModel(prop);
                if (data.InstallMethod == ProductItemVersionDataModel.ProductInstallMethodEnum.Utility)
                {
                    prodItems.Add(data);
                }
            }
            return prodItems;
        }
        #endregion
    }

    /// <summary>
    /// Typed view over one catalogue section: getters read keys from _properties with a default
    /// when the key is absent, and only Version, ReleaseDateTime and MD5 can be written.
    /// </summary>
    public class ProductItemVersionDataModel
    {
        public enum ProductInstallMethodEnum
        {
            Orion = 0,
            Utility,
            Manual
        }

        protected PropertyList _properties;

        #region ====== Constructor ======
        public ProductItemVersionDataModel()
        {
            _properties = new PropertyList();
        }

        /// <summary>
        /// Chains to the parameterless constructor so _properties exists before LoadData resets and
        /// fills it.
        /// </summary>
        public ProductItemVersionDataModel(PropertyList properties) : this()
        {
            LoadData(properties);
        }
        #endregion

        #region ====== Public properties ======
        public string Id
        {
            get { if (_properties != null) return _properties.Id; else return null; }
        }

        public string Version
        {
            get { return _properties.GetProperty("version", string.Empty); }
			set {_properties.SetProperty("version", value); }
        }

        public DateTime ReleaseDateTime
        {
            get
            {
                string versionRelDate = _properties.GetProperty("release_date", string.Empty);
                DateTime relDate = DateTime.MinValue;
                // Parsed with the en-US culture and surrounding whitespace allowed; a missing or
                // unparsable release_date gives DateTime.MinValue, which callers can treat as
                // unknown.
                if (!DateTime.TryParse(versionRelDate, GeneralUtility.EnglishUSCultureInfo, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out relDate))
                {
                    relDate = DateTime.MinValue;
                }
                return relDate;
            }
            // Private: it is only set from LoadOrionData, which stores the executable's last write
            // time in the yyyy/MM/dd HH:mm:ss pattern.
            private set { _properties.SetProperty("release_date", value.ToString("yyyy/MM/dd HH:mm:ss")); }
        }

        public string MD5
        {
            get { return _properties.GetProperty("md5", string.Empty); }
            private set { _properties.SetProperty("md5", value); }
        }

        /// <summary>
        /// Prefers a key for the host language: with Host.Language "de" and a url_de key present,
        /// url_de is read. Otherwise the plain url key is read, and the default catalogue URL is
        /// used when that is absent too.
        /// </summary>
        public string BaseURL
        {
            get
            {

                string addendum = Host.Language;
                string urlKey = "url";
                if ((!string.IsNullOrEmpty(addendum)) && _properties.Exists(urlKey + "_" + addendum))
                {
                    urlKey = "url_" + addendum;
                }
                return _properties.GetProperty(urlKey, ProductVersionDataModel.SQUID_ORION_URL);
            }
        }

        public string Filename
        {
            get
            {
                return _properties.GetProperty("filename", string.Empty);
            }
        }

        /// <summary>
        /// A filename with no backslash, slash or colon is placed under the updates folder in a
        /// subfolder named after the section id. For example, id "PCL" and "pcl.zip" give
        /// UpdatesFolder + "PCL\pcl.zip". Any other value is taken as a full path unchanged, and an
        /// empty filename gives an empty string.
        /// </summary>
        public string LocalFilename
        {
            get
            {
                string localFile = Filename;
                if (!string.IsNullOrEmpty(localFile))
                {
                    if (localFile.IndexOfAny(new char[] { '\\', '/', ':' }) < 0)
                        return Host.UpdatesFolder + string.Format(@"{0}\{1}", Id, localFile);
                    else
                        return localFile;
                }
                else
                    return string.Empty;
            }
        }

        public bool LocalFilenameExists
        {
            get
            {
                string localFile = LocalFilename;
                return (!string.IsNullOrEmpty(localFile) && File.Exists(localFile));
            }
        }

        public string SoftwareVersion
        {
            get { return _properties.GetProperty("software_version", string.Empty); }
        }

        public string FirmwareVersion
        {
            get { return _properties.GetProperty("firmware_version", string.Empty); }
        }

        public string DependentOrionVersion
        {
            get { return _properties.GetProperty("dependent_orion", string.Empty); }
        }

        /// <summary>
        /// Enum.TryParse here is case-sensitive and also accepts numeric text such as "1"; empty or
        /// unrecognised text falls back to Orion.
        /// </summary>
        public ProductInstallMethodEnum InstallMethod
        {
            get
            {
                string strEnum = _properties.GetProperty("install_method", string.Empty);
                ProductInstallMethodEnum enumValue;
                if (!Enum.TryParse<ProductInstallMethodEnum>(strEnum, out enumValue))
                {
                    enumValue = ProductInstallMethodEnum.Orion;
                }
                return enumValue;
            }
        }

        // Returns true if the product version requires an Orion version less than or equal to the current version
        public bool IsOrionVersionOKToInstall()
        {
            Version orionVersion = GeneralUtility.ConvertVersionStringToNumbers(this.DependentOrionVersion);
            return (GeneralUtility.CompareVersionString(DependentOrionVersion, Application.ProductVersion) <= 0);
        }

        public string Dependent
        {
            get { return _properties.GetProperty("dependent", string.Empty); }
        }

        // Returns the firmware version based on printheads
        public string GetFirmwareVersion(string fwVersionFlag)
        {
            string version = string.Empty;

            try
            {
                // The flag must be an integer, and it is matched against the major number of each
                // ';'-separated firmware_version entry; the first match is returned. For example,
                // flag "4" with "3.1.2;4.0.7" gives "4.0.7". A non-numeric flag, no match or a
                // conversion error gives an empty string, because the catch swallows everything.
                int iVerFlag = int.Parse(fwVersionFlag);

                string[] parms = FirmwareVersion.Split(new char[] { ';' });
                Version fwVersionFw;
                foreach (string fwVersion in parms)
                {
                    fwVersionFw = GeneralUtility.ConvertVersionStringToNumbers(fwVersion);
                    if (iVerFlag == fwVersionFw.Major)
                    {
                        version = fwVersion;
                        break;
                    }
                }
            }
            catch
            {
            }
            return version;
        }

        public string PrintheadSoftwareVersion
        {
            get { return _properties.GetProperty("printhead_software_version", string.Empty); }
        }

        public bool RebootRequired
        {
            get { return _properties.GetBoolProperty("reboot", false); }
        }

        public int UpdateTime
        {
            get { return _properties.GetIntProperty("update_time", 200); }
        }

        public int RebootTime
        {
            get { return _properties.GetIntProperty("reboot_time", 200); }
        }

        public string ExportFilename
        {
            get
            {
                string expFilename = _properties.GetProperty("export_filename", string.Empty);
                Version pkgVersion = GeneralUtility.ConvertVersionStringToNumbers(this.Version);
                return string.Format(expFilename.Trim(), pkgVersion.Major, pkgVersion.Minor, pkgVersion.Build, pkgVersion.Revision, pkgVersion.MinorRevision);
            }
        }

        /// <summary>
        /// Read by CanUpdate: '|'-separated entries, each a printhead type optionally followed by
        /// ':' and ';'-separated printer versions, parsed by IsPrinterInDowngradeList.
        /// </summary>
        public string DowngradeAllowList
        {
            get
            {
                return _properties.GetProperty("downgrade_allow_list", string.Empty);
            }
        }

        public string DowngradeExcludeList
        {
            get
            {
                return _properties.GetProperty("downgrade_exclude_list", string.Empty);
            }
        }

        public PropertyList Properties
        {
            get { return _properties; }
        }
        #endregion

        #region ====== Public methods ======
        public void Reset()
        {
            _properties.Reset();
        }

        /// <summary>
        /// Resets before copying so no key from earlier data survives; a null list leaves the item
        /// empty.
        /// </summary>
        public void LoadData(PropertyList properties)
        {
            _properties.Reset();
            if (properties != null)
            {
                _properties.Copy(properties);
            }
        }

        // Retrieves Orion's own version data - for comparison
        public void LoadOrionData(string id)
        {
            if (_properties == null)
            {
                _properties = new PropertyList();
            }
            _properties.Reset();
            _properties.Id = id;

            // Describes the running application like a catalogue entry, with its product version
            // and the entry assembly's last write time as release date, so it can be compared with
            // downloaded entries.
            Version = Application.ProductVersion;
            string curExecutablePath = System.Reflection.Assembly.GetEntryAssembly().Location;
            FileInfo fileInfo = new FileInfo(curExecutablePath);
            ReleaseDateTime = fileInfo.LastWriteTime;
        }

        public bool ContainsSameProperties(ProductItemVersionDataModel item)
        {
            return ( (Properties.Properties.Count == item.Properties.Properties.Count) && this.Properties.ContainsSameProperties(item.Properties));
        }

        public bool CanUpdate(PrinterModel printer)
        {
            bool res = false;
            string printerVersion = printer.Configuration.GetProperty(PrinterConfigurationModel.SYSTEM_INFORMATION_SECTION, "software_version", "0.0.0");
            if (GeneralUtility.CompareVersionString(printerVersion, "0.0.0.0") == 0)
            {
                printerVersion = printer.Version;
            }
            if (GeneralUtility.CompareVersionString(this.SoftwareVersion, printerVersion) > 0)
            {
                res = true; // upgrading
            }
            else if (GeneralUtility.CompareVersionString(this.SoftwareVersion, printerVersion) < 0)
            {
                // downgrading
                string printheadType = printer.Printheads[0].PrintheadTypeId;
                if (!string.IsNullOrEmpty(DowngradeAllowList))
                {
                    if (IsPrinterInDowngradeList(printheadType, printerVersion, DowngradeAllowList))
                    {
                        res = true;
                    }
                }
                else if (!string.IsNullOrEmpty(DowngradeExcludeList))
                {
                    res = true; // default to Yes if no allow list, because we don't exclude anyone
                    if (IsPrinterInDowngradeList(printheadType, printerVersion, DowngradeExcludeList))
                    {
                        res = false;
                    }
                }
            }
            return res;
        }

        public override string ToString()
        {
            return Id;
        }

        #endregion

        #region ====== Protected methods ======

        protected Version GetVersionFromProperty(string propName)
        {
            Version v = new Version(0, 0, 0, 0);
            string verStr = _properties.GetProperty(propName, string.Empty);
            return GeneralUtility.ConvertVersionStringToNumbers(verStr);
        }
        #endregion

        /// <summary>
        /// True at the first entry whose printhead type matches case-insensitively, with either no
        /// version part or a listed version equal to printerVersion. For example,
        /// "Orange-128:15.5.49375;15.4.49334" matches an Orange-128 printer only at those two
        /// versions. Only entries without a colon are trimmed, and an entry starting with ':' is
        /// compared whole as a type name.
        /// </summary>
        private static bool IsPrinterInDowngradeList(string printheadType, string printerVersion, string downgradeList)
        {
            bool allowed = false;
            string[] allowedList = downgradeList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string printer in allowedList)
            {
                string printheadStr = printer.Trim(); // e.g. Orange-128
                string[] versionList = null;
                // check for printer:version;version.. (e.g. Orange-128:15.5.49375;15.4.49334:)
                int idx = printer.IndexOf(":");
                if (idx > 0)
                {
                    printheadStr = printer.Substring(0, idx);
                    versionList = printer.Substring(idx + 1).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (printheadType.Equals(printheadStr, StringComparison.InvariantCultureIgnoreCase))
                {
                    // printer match, check printer versions
                    if (versionList == null)
                    {
                        allowed = true; // no version check, default to yes
                    }
                    else
                    {
                        foreach (string v in versionList)
                        {
                            if (GeneralUtility.CompareVersionString(printerVersion, v) == 0)
                            {
                                allowed = true;
                                break;
                            }
                        }
                    }
                }
                if (allowed)
                    break;
            }
            return allowed;
        }
    }

    /// <summary>
    /// Mutable record of one file download: an id, the remote and local locations and an integer
    /// progress value.
    /// </summary>
    public class DownloadFileJob
    {
        public string Id { get; set; }
        public string RemoteFile { get; set; }
        public string LocalFile { get; set; }
        public int Progress { get; set; }
    }
}

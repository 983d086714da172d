/*
 * Describes one version of a product item as a view over a PropertyList. Each property reads or
 * writes a named key, such as version, release_date, md5, url, filename and software_version, and
 * a missing key gives a default. Data comes either from a PropertyList handed to LoadData or the
 * constructor, or from the running program through LoadApplicationData. LocalFilename turns a
 * stored bare file name into a path under the updates folder. ContainsSameProperties compares two
 * records by their property lists.
 */
using System;

namespace NorleRio.PrintMonitor.Model
{
    using NorleRio.Orion.Utility;
    using System.Windows.Forms;
    using System.Reflection;
    using System.IO;
    using System.Globalization;
    public class ProductItemVersionDataModel
    {
        /// <summary>
        /// LoadData resets this list and calls Copy on it rather than replacing it, so the
        /// Properties reference stays the same object.
        /// </summary>
        protected PropertyList _properties;

        public ProductItemVersionDataModel()
        {
            _properties = new PropertyList();
        }

        public ProductItemVersionDataModel(PropertyList properties) : this()
        {
            LoadData(properties);
        }

        #region Properties

        /// <summary>
        /// Null only when the property list itself is null.
        /// </summary>
        public string Id
        {
            get
            {
                if (_properties != null)
                {
                    return _properties.Id;
                }

                return null;
            }
        }

        public string Version
        {
            get => _properties.GetProperty("version", string.Empty);
            set => _properties.SetProperty("version", value);
        }

        public DateTime ReleaseDateTime
        {
            get
            {
                string sdt = _properties.GetProperty("release_date", string.Empty);
                DateTime dt = DateTime.MinValue;

                // Parsed with the en-US culture and surrounding whitespace allowed; a missing or
                // unparsable value gives DateTime.MinValue.
                bool bRet = DateTime.TryParse(sdt, GeneralUtility.EnglishUSCultureInfo, DateTimeStyles.AllowWhiteSpaces, out dt);
                if (!bRet)
                {
                    dt = DateTime.MinValue;
                }

                return dt;
            }
            // The format has no culture argument, so '/' and ':' become the current culture's date
            // and time separators.
            private set => _properties.SetProperty("release_date", value.ToString("yyyy/MM/dd HH:mm:ss"));
        }

        public string MD5
        {
            get => _properties.GetProperty("md5", string.Empty);
            private set => _properties.SetProperty("md5", value);
        }

        public string BaseURL
        {
            get
            {
                // use the url for the current language (url_<language>) if it exists
                string language = Host.Language;
                // A language-specific key wins when present: with language "de" and a url_de key,
                // that value is used; otherwise the "url" key is used, and a built-in default when
                // neither exists.
                string tag = "url";
                if (!string.IsNullOrEmpty(language))
                {
                    if (_properties.Exists(tag + "_" + language))
                    {
                        tag = "url_" + language;
                    }
                }

                return _properties.GetProperty(tag, "https://updates.example/PrinterDriver/");
            }
        }

        public string Filename => _properties.GetProperty("filename", string.Empty);

        public string LocalFilename
        {
            get
            {
                string filename = Filename;
                if (!string.IsNullOrEmpty(filename))
                {
                    // If not a full path, test it in the downloads folder
                    if (filename.IndexOfAny(new char[] { '\\', '/', ':' }) < 0)
                    {
                        return Host.UpdatesFolder + string.Format(@"{0}\{1}", Id, filename);
                    }
                    else
                    {
                        return filename;
                    }
                }

                return string.Empty;
            }
        }

        public bool LocalFilenameExists
        {
            get
            {
                string filename = LocalFilename;
                // False for a missing file name; otherwise it reports whether the file is on disk.
                return !string.IsNullOrEmpty(filename) && File.Exists(filename);
            }
        }

        public string SoftwareVersion => _properties.GetProperty("software_version", string.Empty);

        public PropertyList Properties => _properties;

        #endregion

        #region Methods

        public void Reset()
        {
            _properties.Reset();
        }

        public void LoadData(PropertyList properties)
        {
            // Resets first, so a null argument leaves the record empty.
            _properties.Reset();
            if (properties != null)
            {
                _properties.Copy(properties);
            }
        }

        /// <summary>
        /// Describes the running program instead of downloaded data. The version comes from the
        /// product version, and the release time from the last write time of the entry assembly's
        /// file.
        /// </summary>
        public void LoadApplicationData(string id)
        {
            if (_properties == null)
            {
                _properties = new PropertyList();
            }

            _properties.Reset();
            _properties.Id = id;

            // The property setters store these as strings, so the release time goes through the
            // same date format as the ReleaseDateTime setter.
            Version = Application.ProductVersion;
            string binaryPath = Assembly.GetEntryAssembly().Location;
            FileInfo binaryInfo = new FileInfo(binaryPath);
            ReleaseDateTime = binaryInfo.LastWriteTime;
        }

        public bool ContainsSameProperties(ProductItemVersionDataModel item)
        {
            // Counts are compared first, so lists of different sizes are reported unequal without
            // calling PropertyList.ContainsSameProperties.
            if (this.Properties.Properties.Count == item.Properties.Properties.Count)
            {
                return this.Properties.ContainsSameProperties(item.Properties);
            }

            return false;
        }

        public override string ToString()
        {
            return Id;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Reads a version string by key and converts it with GeneralUtility; a missing key passes
        /// an empty string to the conversion.
        /// </summary>
        protected Version GetVersionFromProperty(string propName)
        {
            string strVersion = _properties.GetProperty(propName, string.Empty);
            Version v = GeneralUtility.ConvertVersionStringToNumbers(strVersion);
            
            return v;
        }

        #endregion
    }
}

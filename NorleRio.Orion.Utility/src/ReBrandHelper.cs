/*
 * Holds the program's branding settings in one instance that is created lazily and reused.
 * Initialize reads a settings file in the given folder into three property lists: general
 * settings, the short company name and the full company name. If the folder is empty or the file
 * is absent, it uses built-in names instead. The getters then build file paths by putting the
 * folder in front of values from the general section, and look up company names by the current
 * thread's UI culture name, falling back to the English entry. Initialize should run before any
 * getter, because until then the lists are null.
 */
using System;

namespace NorleRio.Orion.Utility
{
    public class ReBrandHelper
    {
        /// <summary>
        /// Created on the first GetInstance call and returned unchanged after that.
        /// </summary>
        private static ReBrandHelper _thisInstance = null;
        private string _reBrandFolder;
        public const string SETTING_FILE = "ReBrand.Setting";
        public static string SQUID_ORION_URL = "https://www.updates-server.example/Orion/";

        private PropertyList _generalSection=null;
        private PropertyList _companyName = null;
        private PropertyList _fullCompanyName = null;

        private ReBrandHelper()
        {
        }

        public static ReBrandHelper GetInstance()
        {
            if (_thisInstance == null)
                _thisInstance = new ReBrandHelper();
            return _thisInstance;
        }

        /// <summary>
        /// to set default values if rebrand folder is not specified or rebrand settings couldn't be loaded
        /// </summary>
        private void LoadDefaults()
        {
            _generalSection = new PropertyList();

            _companyName = new PropertyList();
            _companyName.SetProperty("en", "Contoso");
            _companyName.SetProperty("zh-Hans", "康托索");
            _companyName.SetProperty("zh-Hant", "康托索");

            _fullCompanyName = new PropertyList();
            _fullCompanyName.SetProperty("en", "Contoso Manufacturing");
            _fullCompanyName.SetProperty("zh-Hans", "康托索制造有限公司");
            _fullCompanyName.SetProperty("zh-Hant", "康托索製造有限公司");
        }

        bool _reBrandLoaded = false;
        public bool ReBrandLoaded
        {
            get { return _reBrandLoaded; }
            private set { _reBrandLoaded = value; }
        }

        /// <param name="reBrandFolder" >the full path of the rebrand folder including the ending backslash</param>
        public void Initialize(string reBrandFolder)
        {
            try
            {
                _reBrandFolder = FileIOUtility.NormalizeFolderName(reBrandFolder);
                string s = _reBrandFolder + ReBrandHelper.SETTING_FILE;
                // The emptiness check is on the folder as passed in, and the settings file must
                // also exist.
                if (!string.IsNullOrEmpty(reBrandFolder) && System.IO.File.Exists(s))
                {
                    XmlSetting reBrandSetting = new XmlSetting();
                    reBrandSetting.Load(s, true);
                    _generalSection = reBrandSetting.GetItem("General");
                    _companyName = reBrandSetting.GetItem("CompanyName");
                    _fullCompanyName = reBrandSetting.GetItem("FullCompanyName");
                    this.ReBrandLoaded = true;
                }
                else
                {
                    // The folder is cleared so that GetFileSetting adds no prefix to any value.
                    _reBrandFolder = string.Empty;
                    LoadDefaults();
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure, including one from normalizing the folder or parsing the
                // file, and names the folder as it stood when the failure happened.
                throw new Exception("Failed to load rebrand file - " + _reBrandFolder, ex);
            }
            finally
            {
                // Runs whether or not the load succeeds. A list that is still null, because its
                // item was missing or an exception came first, becomes an empty list so the
                // getters do not dereference null.
                if (_generalSection == null)
                    _generalSection = new PropertyList();
                if (_companyName == null)
                    _companyName = new PropertyList();
                if (_fullCompanyName == null)
                    _fullCompanyName = new PropertyList();
            }
        }

        /// <summary>
        /// Only a non-empty value gets the folder prefix. For example, Splash set to "splash.png"
        /// with the folder "C:\Brand\" gives "C:\Brand\splash.png". The result is null only if the
        /// general section is null.
        /// </summary>
        public string GetFileSetting(string propName, string defaultValue)
        {
            string fs = null;
            if (_generalSection != null)
            {
                fs = _generalSection.GetProperty(propName, defaultValue);
                if (!string.IsNullOrEmpty(fs))
                {
                    fs = _reBrandFolder + fs;
                }
            }
            return fs;
        }

        public string SplashImageFile
        {
            get { return GetFileSetting("Splash", string.Empty); }
        }

        public string AboutLogoImageFile
        {
            get { return GetFileSetting("AboutLogo", string.Empty); }
        }

        public string PrinterTypeFile
        {
            get { return GetFileSetting("PrinterType", string.Empty); }
        }

        public string PrintheadTypeFile
        {
            get { return GetFileSetting("PrintheadType", string.Empty); }
        }

        public string IconFile
        {
            get { return GetFileSetting("Icon", string.Empty); }
        }

        /// <summary>
        /// The UI language the program has set, e.g. "en" or "zh-Hans".
        /// </summary>
        private static string Language
        {
            get { return System.Threading.Thread.CurrentThread.CurrentUICulture.Name; }
        }

        public string GetCompanyName()
        {
            // The lookup key is the full culture name, such as "zh-Hans", and the English name is
            // passed as the default.
            return _companyName.GetProperty(Language, CompanyNameInEnglish);
        }

        public string GetFullCompanyName()
        {
            return _fullCompanyName.GetProperty(Language, FullCompanyNameInEnglish);
        }

        public string GetCompanyNameWithEnglish()
        {
            string s = GetCompanyName();
            // Adds the English name in parentheses only when the localized name differs from it,
            // giving a result like "Name(EnglishName)". Under an English UI, no suffix is added.
            if (s != CompanyNameInEnglish)
            {
                s += "(" + CompanyNameInEnglish + ")";
            }
            return s;
        }

        public string CompanyNameInEnglish
        {
            get { return _companyName.GetProperty("en", "Contoso"); }
        }

        public string FullCompanyNameInEnglish
        {
            get { return _fullCompanyName.GetProperty("en", "Contoso Manufactory, Inc."); }
        }

        public string VersionXmlBaseURL
        {
            get
            {
                // If the value is missing or empty, the static update URL is used instead.
                string s = _generalSection.GetProperty("VersionXmlBaseURL", string.Empty);
                if (string.IsNullOrEmpty(s))
                    s = SQUID_ORION_URL;
                return s;
            }
        }

        public string OrionSoftwareIDSuffix
        {
            get
            {
                // Unlike VersionXmlBaseURL, there is no fallback here, so an unset value is
                // returned as is.
                string s = _generalSection.GetProperty("OrionSoftwareIDSuffix", string.Empty);
                return s;
            }
        }
    }
}

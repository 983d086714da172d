/*
 * Keeps one shared licence record that binds a user name and licence key to this machine's
 * hardware id and a software id. A key is derived by encrypting the installation id with a
 * per-user encryption key and hashing the result, and validation regenerates that key and compares
 * it to the stored one. Register checks a typed key and keeps it in memory, SaveData encrypts the
 * record as XML with a product-wide key, and LoadData decrypts, restores and revalidates it.
 * SoftwareID must be set before Register, LoadData or IsLicensed, because every validation
 * compares against the current static software id.
 */
using System;
using System.Linq;
using System.Text;
using NorleRio.PrintMonitor.Utility;

namespace NorleRio.PrintMonitor
{
    public class LicenseHelper
    {
        public static string SoftwareName = "Print Monitor";

        /// <summary>
        /// Normalized software id, static so it is kept before and apart from the single instance;
        /// set only through SoftwareID.
        /// </summary>
        private static string _swid;

        private LicenseHelper()
        {
            // The hardware id is taken once here, from the product name, and every later
            // validation compares against it.
            _hdwid = UniqueHWID.GetValue(System.Windows.Forms.Application.ProductName);
        }

        private string _hdwid;

        public string InstallationId
        {
            get { return GenerateInstallationId(_hdwid, _swid); }
        }

        private static LicenseHelper _thisInstance;
        public static LicenseHelper GetInstance()
        {
            if (_thisInstance == null) { _thisInstance = new LicenseHelper(); }
            return _thisInstance;
        }


        private string _user;

        public string RegisteredUser { get { return _user; } }
        private string _id;
        private string _licenseKey;
        private string _registerTime;

        public string SoftwareID
        {
            get { return _swid; }
            set
            {
                if (value != null)
                {
                    // Braces are stripped and letters upper-cased, so "{ab12-cd}" becomes
                    // "AB12-CD"; null becomes empty.
                    _swid = value.Replace("{", "").Replace("}", "").ToUpper();
                }
                else
                {
                    _swid = String.Empty;
                }
            }
        }

        private void ResetData()
        {
            _id = String.Empty;
            _user = String.Empty;
            _licenseKey = String.Empty;
            _registerTime = String.Empty;
        }
        public string LicenseKey { get { return _licenseKey; } }
        public string SaveData()
        {
            // The id is fixed to the first save time and kept on later saves, while the timestamp
            // changes on every call.
            _registerTime = DateTime.Now.ToString("yyyyMMdd HHmmss");
            if (_id == null || _id == String.Empty)
            {
                _id = _registerTime;
            }
            PropertyList lst = new PropertyList("data", "id", "item");
            lst.Id = _id;
            lst.SetProperty("key", _licenseKey);
            lst.SetProperty("hwid", _hdwid);
            lst.SetProperty("swid", _swid);
            lst.SetProperty("user", _user);
            lst.SetProperty("updatetime", _registerTime);
            string xml = lst.SaveXml();

            // A null data id gives a key built from the product name alone, so LoadData can
            // decrypt without knowing the user.
            string encKey = GenerateEncryptionKey(null);
            string s = String.Empty;
            try
            {
                s = GeneralUtility.EncryptString(xml, encKey);
            }
            catch { }
            // An encryption failure yields an empty string rather than an exception.
            return s;
        }

        public bool LoadData(string encryptedData)
        {
            ResetData();
            // Empty input leaves every field cleared and counts as success, which means "not
            // registered" rather than an error.
            if (encryptedData == String.Empty) { return true; }

            string encKey = GenerateEncryptionKey(null);
            string xml = String.Empty;
            try
            {
                xml = GeneralUtility.DecryptString(encryptedData, encKey);
            }
            catch { }

            // Decryption that throws or yields nothing is treated as invalid data.
            if (String.IsNullOrEmpty(xml)) { return false; }

            PropertyList lst = new PropertyList("data", "id", "item");
            try
            {
                lst.LoadXml(xml);
                string hwid = lst.GetProperty("hwid", String.Empty);
                string swid = lst.GetProperty("swid", String.Empty);
                _id = lst.Id;
                _licenseKey = lst.GetProperty("key", String.Empty);
                _user = lst.GetProperty("user", String.Empty);
                _registerTime = lst.GetProperty("registertime", String.Empty);

                // The stored hardware and software ids must equal the current ones, so data copied
                // from another machine fails here.
                return ValidateData(hwid, swid, _user, _licenseKey);
            }
            catch { }
            return false;
        }

        public bool Register(string userName, string licenseKey)
        {
            if (String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(licenseKey)) { return false; }
            licenseKey = licenseKey.Replace(" ", "").Replace("-", "").ToUpper();
            // Spaces and dashes are removed first, so "abcd efgh-..." must reduce to exactly 32
            // characters.
            if (licenseKey.Length != 32) { return false; }
            StringBuilder strb = new StringBuilder();
            for (int i = 0; i < licenseKey.Length; i++)
            {
                strb.Append(licenseKey[i]);
                // A dash goes after every fourth character except the last, turning 32 characters
                // into 8 groups of 4, which is 39 characters.
                if (i < licenseKey.Length - 1 && (i + 1) % 4 == 0)
                {
                    strb.Append("-");
                }
            }
            licenseKey = strb.ToString();
            try
            {
                if (ValidateData(_hdwid, _swid, userName, licenseKey))
                {
                    // Fields change only on success; nothing is persisted until SaveData is
                    // called.
                    _user = userName;
                    _licenseKey = licenseKey;
                    return true;
                }
            }
            catch { }
            return false;
        }

        public bool IsLicensed()
        {
            return ValidateData(_hdwid, _swid, _user, _licenseKey);
        }

        public string GenerateLicenseKey(string hwid, string swid, string userName)
        {
            // Returns empty when the hardware id or user is missing or when any step throws; the
            // software id may be empty.
            if (String.IsNullOrEmpty(hwid) || String.IsNullOrEmpty(userName))
            {
                return String.Empty;
            }
            string result = String.Empty;
            try
            {
                string encKey = GenerateEncryptionKey(userName);
                string installationId = GenerateInstallationId(hwid, swid);
                string encryptedId = GeneralUtility.EncryptString(installationId, encKey);
                result = UniqueHWID.GetHash(encryptedId);
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Only equality is checked on the passed ids; the expected key is always rebuilt from this
        /// instance's own ids and the given user.
        /// </summary>
        private bool ValidateData(string hwid, string swid, string userName, string licenseKey)
        {
            if (!hwid.Equals(_hdwid)) { return false; }
            if (!swid.Equals(_swid)) { return false; }

            if (String.IsNullOrEmpty(userName)) { return false; }
            if (String.IsNullOrEmpty(licenseKey)) { return false; }

            try
            {
                string innerLk = GenerateLicenseKey(_hdwid, _swid, userName);
                return innerLk.Equals(licenseKey);
            }
            catch { }
            return false;
        }
        /// <summary>
        /// With a user name as data id the key differs per user, which makes licence keys
        /// user-specific.
        /// </summary>
        public static string GenerateEncryptionKey(string dataId = null)
        {
            string key = System.Windows.Forms.Application.ProductName;
            return GeneralUtility.GenerateEncryptionKey(dataId, key);
        }

        private static string GenerateInstallationId(string hwid, string swid)
        {
            // The hardware id wins whenever it is present; the software id is used only as a
            // fallback.
            if (!String.IsNullOrEmpty(hwid)) { return hwid; }
            return swid;
        }
    }
}

/*
 * Keeps one process-wide licence state: a hardware id read when the instance is first created, a
 * software id set by the caller, and the registered user name and licence key. A key is valid when
 * it equals the key recomputed from the installation id and the user name, so Register, IsLicensed
 * and LoadData all end in ValidateData. The installation id is the hardware id, or the software id
 * when the hardware id is empty. SaveData and LoadData turn the state into an encrypted XML string
 * and back, and the caller stores that string. SoftwareID should be set before saving, loading or
 * registering, since every check compares against it.
 */
using NorleRio.Orion.Utility;
using System.Windows.Forms;
using System;
using System.Text;

namespace NorleRio.PrintMonitor.Model
{
    public class LicenseHelper
    {
        public static string SoftwareName = "Print Monitor";

        #region Data Members
        /// <summary>
        /// Fixed for the life of the instance; empty when no hardware id can be read.
        /// </summary>
        private readonly string _hwid;                 // Hardware ID
        /// <summary>
        /// Static, so it outlives any single call to GetInstance; it stays null until SoftwareID is
        /// first set.
        /// </summary>
        private static string _swid = null;     // Software ID

        /// <summary>
        /// Created lazily by GetInstance and then reused.
        /// </summary>
        private static LicenseHelper _thisInstance = null;
        #endregion // Data Members

        #region "Properties"

        /// <summary>
        /// Record id written into the saved data; SaveData sets it to the first save time when it
        /// is empty.
        /// </summary>
        private string _id;
        private string _user;
        private string _licenseKey;

        private string _registerTime;

        #endregion

        #region Constructors
        private LicenseHelper()
        {
            // The hardware id is computed once, when the instance is first created. Without WMI
            // (Mono) there is none, and the installation id is the software id.
            try { _hwid = UniqueHWID.GetValue(Application.ProductName); }
            catch (NotImplementedException) { _hwid = string.Empty; }
        }
        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Returns the one shared instance and creates it on the first call, which is the only time
        /// the hardware id is read.
        /// </summary>
        public static LicenseHelper GetInstance()
        {
            if (_thisInstance == null)
            {
                _thisInstance = new LicenseHelper();
            }

            return _thisInstance;
        }

        public string SoftwareID
        {
            get { return _swid; }
            set
            {
                if (value != null)
                {
                    // Braces are stripped and letters upper-cased, so "{ab-12}" is stored as
                    // "AB-12" and the same id compares equal however it was written.
                    _swid = value.Replace("{", "").Replace("}", "").ToUpper();
                }
                else
                {
                    _swid = string.Empty;
                }
            }
        }

        public string InstallationId => GenerateInstallationId(_hwid, _swid);

        public string RegisteredUser => _user;

        public string LicenseKey => _licenseKey;

        /// <summary>
        /// Clears the registration so that any failed load leaves the instance unlicensed.
        /// </summary>
        private void ResetData()
        {
            _id = string.Empty;
            _user = string.Empty;
            _licenseKey = string.Empty;
            _registerTime = string.Empty;
        }

        /// <summary>
        /// Returns the encrypted xml data string to saved by the consumer
        /// </summary>
        /// <returns></returns>
        public string SaveData()
        {
            // Every save restamps the time, and the first save of a record also uses it as the id.
            _registerTime = DateTime.Now.ToString("yyyyMMdd HHmmss");

            if (_id == null || _id == string.Empty)
            {
                _id = _registerTime;
            }

            PropertyList pl = new PropertyList("data", "id", "item")
            {
                Id = _id
            };
            pl.SetProperty("key", _licenseKey);
            pl.SetProperty("hwid", _hwid);
            pl.SetProperty("swid", _swid);
            pl.SetProperty("user", _user);
            pl.SetProperty("updatetime", _registerTime);
            string sXml = pl.SaveXml();

            // No data id is passed, so the key comes from the product name alone; LoadData derives
            // it the same way to decrypt.
            string key = GenerateEncryptionKey();
            string encryptedData = string.Empty;
            // An encryption failure is swallowed and an empty string is returned.
            try
            {
                encryptedData = GeneralUtility.EncryptString(sXml, key);
            }
            catch
            {
            }

            return encryptedData;
        }

        /// <summary>
        /// Restores the license key data with an encrypted xml data string
        /// </summary>
        /// <param name="encryptedData"></param>
        /// <returns></returns>
        public bool LoadData(string encryptedData)
        {
            // Reset first, so every failure path below leaves no user or key behind.
            ResetData();
            // Empty input means nothing was stored: the instance stays unregistered, but the load
            // counts as successful.
            if (encryptedData == string.Empty)
            {
                return true;
            }

            string key = GenerateEncryptionKey();
            string sXml = string.Empty;

            try
            {
                sXml = GeneralUtility.DecryptString(encryptedData, key);
            }
            catch
            {
            }

            // Decryption errors are swallowed above, so an unreadable string ends here as false.
            if (string.IsNullOrEmpty(sXml))
            {
                return false;
            }

            PropertyList pl = new PropertyList("data", "id", "item");
            try
            {
                pl.LoadXml(sXml);

                // The stored ids are only compared, never copied in, so data saved on another
                // machine or under another software id fails ValidateData.
                string hwid = pl.GetProperty("hwid", string.Empty);
                string swid = pl.GetProperty("swid", string.Empty);

                // User and key are kept even when validation fails, so IsLicensed will then report
                // false as well.
                _id = pl.Id;
                _licenseKey = pl.GetProperty("key", string.Empty);
                _user = pl.GetProperty("user", string.Empty);
                _registerTime = pl.GetProperty("registertime", string.Empty);

                return ValidateData(hwid, swid, _user, _licenseKey);
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Registers the given user name and license key and update the registered status 
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        public bool Register(string userName, string licenseKey)
        {
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(licenseKey))
            {
                return false;
            }

            // Spaces and dashes are removed and letters upper-cased, so any grouping the user
            // typed is accepted, but exactly 32 characters must remain.
            licenseKey = licenseKey.Replace(" ", "").Replace("-", "").ToUpper();
            if (licenseKey.Length != 32)
            {
                return false;
            }

            // Regroups the key into blocks of four with a dash after every block but the last: at
            // i = 3 a dash follows the 4th character, and i = 31 is last and gets none, giving 8
            // blocks and 39 characters.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < licenseKey.Length; i++)
            {
                sb.Append(licenseKey[i]);
                if (i < (licenseKey.Length - 1) && ((i + 1) % 4) == 0)
                {
                    sb.Append('-');
                }
            }
            string key = sb.ToString();

            try
            {
                // The state changes only on a match; otherwise the previous user and key stay.
                if (ValidateData(_hwid, _swid, userName, key))
                {
                    _user = userName;
                    _licenseKey = key;
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Returns true if the license key is valid, otherwise false
        /// </summary>
        /// <returns></returns>
        public bool IsLicensed()
        {
            return ValidateData(_hwid, _swid, _user, _licenseKey);
        }

        /// <summary>
        /// Generates license key with the given hwid, swid and user name
        /// </summary>
        /// <param name="hwid"></param>
        /// <param name="swid"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public string GenerateLicenseKey(string hwid, string swid, string userName)
        {
            // Both the hardware id and the user name are required, and an empty one gives an empty
            // string.
            if (string.IsNullOrEmpty(hwid) || string.IsNullOrEmpty(userName))
            {
                return string.Empty;
            }
            string hash = string.Empty;

            try
            {
                // The encryption key mixes the user name with the product name, so one
                // installation id yields a different key for each user.
                string key = GenerateEncryptionKey(userName);
                string installationId = GenerateInstallationId(hwid, swid);
                
                // The installation id is encrypted with that key and the result is hashed; any
                // exception leaves hash empty.
                string serial = GeneralUtility.EncryptString(installationId, key);
                hash = UniqueHWID.GetHash(serial);
            }
            catch
            {
            }

            return hash;
        }

        private bool ValidateData(string hwid, string swid, string userName, string licenseKey)
        {
            // The given ids must match this instance's ids: Register and IsLicensed pass the
            // instance's own ids, and LoadData passes the stored ones.
            if (!hwid.Equals(_hwid))
            {
                return false;
            }
            if (!swid.Equals(_swid))
            {
                return false;
            }

            if (string.IsNullOrEmpty(userName))
                return false;

            if (string.IsNullOrEmpty(licenseKey))
                return false;

            // The expected key is rebuilt from the local ids and compared exactly and
            // case-sensitively; an empty generated key never matches, because licenseKey was
            // checked as non-empty above.
            try
            {

                // This will be based on the local HWID and SWID to generate the local license key
                string s2 = GenerateLicenseKey(_hwid, _swid, userName);

                //  This will compare the given license key to the generated license key
                return s2.Equals(licenseKey);
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// dataId is null for the saved data and the user name for licence keys; either is combined
        /// with the product name.
        /// </summary>
        public static string GenerateEncryptionKey(string dataId = null)
        {
            string s1 = Application.ProductName;

            return GeneralUtility.GenerateEncryptionKey(dataId, s1);
        }

        /// <summary>
        /// For example, an empty hardware id with the software id "AB-12" gives "AB-12".
        /// </summary>
        private static string GenerateInstallationId(string hwid, string swid)
        {
            if (!string.IsNullOrEmpty(hwid))
                return hwid;

            return swid;
        }

        #endregion // Methods

    }
}

using System;
using System.IO;
using System.Management;
using NorleRio.Orion.Utility;



#region License Structure
/*
<data> Root element
  <item id=yyyymmdd hhmmss (timestamp that the license was updated)>child element
    <code>license code</code>
    <updatetime>timestamp that the license was updated</updatetime>
  </item>
</data>
*/
#endregion

namespace NorleRio.Orion.OrionHelper
{
    public class LicenseData
    {

        #region NSL License Provision
        //to specify how many printers enabled in license
        private int _supportedPrinters = 0;		

        //to specity if a feature is enabled in license
        private bool[] _featureFlag = new bool[100];

        //to specify the expiry date of a trial full feature license
        private DateTime _expiryDate = DateTime.MaxValue;
        





        /// <summary>
        /// Get how many printers the license enabled
        /// </summary>
        public int SupportedPrinters	
        {							
            set 
            {
                _supportedPrinters = value;
            }
            get 
            {
                return _supportedPrinters;
            }
        }



        /// <summary>
        /// Get if a licensed feature is enabled
        /// </summary>
        /// <param name="feature"> feature</param>
        /// <return>
        /// if feature is true, means the feature is enabled
        /// otherwise, means the feature is not enabled
        /// </return>
        public bool IsFeatureSupported(LicenseFeatureEnum feature)		
        {
            int index = (int)feature;

            // Enum values outside 0 to 99 report false instead of throwing.
            if (index >= 0 && index < _featureFlag.Length)						
                return _featureFlag[index];
            else								
                return false;								
        }

        /// <summary>
        /// Set if a licensed feature is enabled
        /// </summary>
        /// <param name="feature"> feature</param>
        /// <param name="supported"> if enabled </param>
        public void SetFeatureSupported(LicenseFeatureEnum feature, bool supported)
        {
            int index = (int)feature;
            // Out-of-range feature values are silently ignored.
            if (index >= 0 && index < _featureFlag.Length)						
                _featureFlag[index] = supported;							
        }
            
        /// <summary>
        /// Reset all features supported to false.
        /// </summary>
        public void ResetFeatureSupported()
        {
            for (int index = 0; index < _featureFlag.Length; index ++)
            {
                _featureFlag[index] = false;
            }
        }

        /// <summary>
        /// Return if it is Orion demo.
        /// </summary>
        public bool IsOrionDemoLicense()
        {
            return IsFeatureSupported(LicenseFeatureEnum.OrionDemo) == true;
        }

        /// <summary>
        /// Return if it is a trial full feature version
        /// </summary>
        public bool IsFullFeatureTrialLicense()
        {
            // A trial licence is marked only by an expiry date other than DateTime.MaxValue; Reset
            // restores MaxValue.
            return _expiryDate != DateTime.MaxValue;
        }

        /// <summary>
        /// Get trial full feature version expiry date 
        /// </summary>
        public DateTime ExpiryDate
        {
            get
            {
                return _expiryDate;
            }
            set
            {
                _expiryDate = value;
            }
        }

        /// <summary>
        /// Defaults to the enum's zero value until Reset sets NoLicense.
        /// </summary>
        private LicenseStatusEnum _licenseStatus;
        public LicenseStatusEnum LicenseStatus
        {
            set
            {
                _licenseStatus = value;
            }
            get
            {
                return _licenseStatus;
            }
        }

        private string _licenseStatusDesc;
        public string LicenseStatusDesc
        {
            set
            {
                _licenseStatusDesc = value;
            }
            get
            {
                return _licenseStatusDesc;
            }
        }

        private string _licenseNumber;
        public string LicenseNumber
        {
            set
            {
                _licenseNumber = value;
                // A non-empty licence number also becomes the item id, so saving keeps one item
                // per licence.
                if(!string.IsNullOrEmpty(value))
                {
                    _id = _licenseNumber;
                }
            }
            get
            {
                return _licenseNumber;
            }
        }

        /// <summary>
        /// Get Orion Version
        /// </summary>
        public Version OrionVersion { get; protected set; }

        public bool IsLicenseDataValid()
        {
            return _licenseDataValid;
        }


        #endregion
        
        #region NSL License File IO

        //NSLLicFile related members

        private string _id; 

        private bool _licenseDataValid = false;


        /// <summary>
        /// Reset license number
        /// </summary>
        private void ResetLicenseNumber()
        {
            // Goes through the property setter; the empty value leaves _id unchanged.
            LicenseNumber = String.Empty;
            _licenseDataValid = false;
        }

        /// <summary>
        /// Reset all members to default value
        /// </summary>
        public void Reset()
        {
            _supportedPrinters = 0;
            for (int index = 0; index < _featureFlag.Length; index ++)
            {
                _featureFlag[index] = false;
            }
            _licenseStatus = LicenseStatusEnum.NoLicense;
            _expiryDate = DateTime.MaxValue;
            _licenseStatusDesc = String.Empty;

            ResetLicenseNumber();
        }

        /// <summary>
        /// Save configuration data to string
        /// </summary>
        /// <returns>encrypted configuartion data as string</returns>
        public string SaveData()
        {
            string xmlString = String.Empty;
            // Formatted as yyyyMMdd HHmmss to match the item id layout in the structure above,
            // e.g. 20240131 142501.
            string timeNow = DateTime.Now.ToString("yyyyMMdd HHmmss");

            //Generate new Item Id if it is not available (i.e. license import)
            if(String.IsNullOrEmpty(_id)) { _id = timeNow; }

            PropertyList properties = new PropertyList("data", "id", "item");            
            properties.Id = _id;  //update "id" attribute of "item" element                      
            properties.SetProperty("Code", LicenseNumber);
            properties.SetProperty("UpdateTime", timeNow);
            properties.SetProperty("OrionVersion", "1.7.2.760");
            string NSLVersion = string.Empty;
            NLSV10License.NSLGetLibVersion(ref NSLVersion);
            // Falls back to a fixed library version when the library reports none.
            if (string.IsNullOrEmpty(NSLVersion))
                NSLVersion = "3.3.107.0";
            properties.SetProperty("NSLVersion", NSLVersion);

            xmlString = properties.SaveXml();
            return EncryptData(xmlString);
        }

        /// <summary>
        /// Load configuration data from strings
        /// </summary>
        /// <param name="encryptedData"> string contains encrypted configuration data </param>
        /// <returns>true if data is loaded successfully; false otherwise</returns>
        public bool LoadData(string encryptedData)
        {
            // Clears the licence number and marks the data invalid first, so every failed load
            // below leaves no stale number behind.
            ResetLicenseNumber();

            // An empty record is accepted as valid with no licence number, so a machine that never
            // stored a licence loads cleanly.
            if (encryptedData == String.Empty)
            {
                _licenseDataValid = true;
                return true;
            }
            
            // A null string passes the empty check above and reaches decryption; only the exact
            // empty string counts as a valid, licence-free record.
            string xmlString = DecryptData(encryptedData);
            
           
            if (String.IsNullOrEmpty(xmlString)) { return false; }

            PropertyList properties = new PropertyList("data", "id", "item");
            try
            {                
                properties.LoadXml(xmlString); 
                
                // The item id is read back before LicenseNumber is set; a non-empty code then
                // overwrites _id with the licence number.
                _id = properties.Id;
                // The code is read as "code" here but written as "Code" in SaveData; both
                // spellings must keep resolving to the same property.
                LicenseNumber = properties.GetProperty("code", String.Empty); 
                
                //Add Orion Version
                string versionString = properties.GetProperty("OrionVersion", String.Empty);                
                OrionVersion = GeneralUtility.ConvertVersionStringToNumbers(versionString); //"major","minor", "revision", "build"

                _licenseDataValid = true;
            }
            catch
            {                
                // Any parse or version-conversion failure returns false with _licenseDataValid
                // still false from the reset above.
                return false;
            }
            return true;
        }
        #endregion
        #region Licnese Encryption


        /// <summary>
        /// Generate encryption key based on processor id
        /// Processor Id is assumed as a NON NULL string
        /// </summary>
        public static string GenerateEncryptionKey()
        {

            var processorId = FileIOUtility.TryGetProcessorId();
            
            return (GeneralUtility.GenerateEncryptionKey(processorId));
        }

        /// <summary>
        /// Genreate an array of possible encrption keys
        /// </summary>
        public static string[] GeneratePossibleEncryptionKeys()
        {
            var encryptKeys = new System.Collections.Generic.List<string>();
            string key;
            var processorId = FileIOUtility.TryGetProcessorId();
            // The processor-based key is added only for a non-empty id and is tried first.
            if (!string.IsNullOrEmpty(processorId))
            {
                key = GeneralUtility.GenerateEncryptionKey(processorId);
                encryptKeys.Add(key);
            }
            // The key built from null is always added last, so data can still be read when the
            // processor id is unavailable.
            key = GeneralUtility.GenerateEncryptionKey(null);
            encryptKeys.Add(key);
            return encryptKeys.ToArray();
        }

        /// <summary>
        /// Encrypt the xml data string before writing into license file
        /// </summary>
        /// <param name="data"></param>
        public static string EncryptData(string data)
        {
            string encryptionKey = GenerateEncryptionKey();
            string encryptedData = String.Empty;
            try
            {
                encryptedData = GeneralUtility.EncryptString(data, encryptionKey);
            }
            catch
            {
            }
            return encryptedData;
        }

        /// <summary>
        /// Decrypt the data string from license file into xml format string
        /// </summary>
        /// <param name="encrytedData"></param>
        public static string DecryptData(string encrytedData)
        {
            string[] encryptKeys = GeneratePossibleEncryptionKeys();
            string xmlString = null;
            // Keys are tried in the order built by GeneratePossibleEncryptionKeys; the first key
            // whose output decrypts and validates wins, otherwise null is returned.
            foreach (string key in encryptKeys)
            {
                try
                {
                    xmlString = GeneralUtility.DecryptString(encrytedData, key);
                    // Decryption alone is not enough: the text must also parse and hold a "code"
                    // property, or the next key is tried.
                    ValidateDecryptedLicenseData(xmlString);
                }
                catch
                {
                    xmlString = null;
                    continue;
                }
                // Reached only when both decryption and validation succeeded for this key.
                break;
            }
            return xmlString;
        }


        public static void ValidateDecryptedLicenseData(string data)
        {
            PropertyList properties = new PropertyList("data", "id", "item");
            properties.LoadXml(data);

            if (!properties.Exists("code")) { throw new ArgumentNullException("code"); }
        }



        #endregion

    }
}

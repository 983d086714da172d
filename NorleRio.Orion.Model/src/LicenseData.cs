/*
 * Holds a license's state in memory, including printer count, per-feature flags, trial expiry,
 * status and license number, and converts it to and from an encrypted XML string. SaveData writes
 * the license number, a timestamp and version values into a PropertyList and encrypts it with a
 * key derived from the processor ID. LoadData decrypts and parses that string, then marks the data
 * valid. Decryption tries the processor-ID key first and then a key built without an ID, accepting
 * the first result that parses and contains a code item. NLSLicenseStatusChangeArgs carries a
 * LicenseData and an activation flag to event handlers.
 */
using System;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
    public class LicenseData
    {
        private int _supportedPrinters = 0;
        /// <summary>
        /// One flag per LicenseFeatureEnum value, indexed by the enum's integer; values outside 0
        /// to 99 are ignored on set and read as unsupported.
        /// </summary>
        private bool[] _featureFlag = new bool[100];
        private string _id;
        /// <summary>
        /// DateTime.MaxValue means no trial expiry; any other value marks a full-feature trial.
        /// </summary>
        private DateTime _expiryDate = DateTime.MaxValue;        
        private LicenseStatusEnum _licenseStatus;
        private string _licenseStatusDesc;

        private string _licenseNumber;
        /// <summary>
        /// Set to true only by LoadData, on success or on an empty input, and cleared whenever the
        /// license number is reset.
        /// </summary>
        private bool _licenseDataValid = false;

        public int SupportedPrinters { get => _supportedPrinters; set => _supportedPrinters = value; }
        
        public bool IsFeatureSupported(LicenseFeatureEnum feature)
        {
            int flag = (int)feature;
            return (flag >= 0 && flag < _featureFlag.Length) ? _featureFlag[flag] : false;
        }

        public void SetFeatureSupported(LicenseFeatureEnum feature, bool supported)
        {
            int flag = (int)feature;
            if (flag >= 0 && flag < _featureFlag.Length)
                _featureFlag[flag] = supported;
        }

        public bool IsDemoLicense()
        {
            return IsFeatureSupported(LicenseFeatureEnum.OrionDemo);
        }

        /// <summary>
        /// True for any expiry other than MaxValue, whether or not that date has already passed.
        /// </summary>
        public bool IsFullFeatureTrialLicense()
        {
            return _expiryDate != DateTime.MaxValue;
        }

        //expiry date for Trial License
        public DateTime ExpiryDate { get => _expiryDate; set => _expiryDate = value; }

        public LicenseStatusEnum LicenseStatus { get => _licenseStatus; set => _licenseStatus = value; }
        public string LicenseStatusDesc { get => _licenseStatusDesc; set => _licenseStatusDesc = value; }

        /// <summary>
        /// Picks a resource text from the status and printer count, stores it in LicenseStatusDesc
        /// and returns it. For Licensed, a count of 1 uses the one-printer text, exactly 1000 the
        /// unlimited text, and 2 to 999 the limited text with the count, so 5 gives the limited
        /// text with 5. A count of 0, a negative count or one over 1000 falls back to the
        /// one-printer text. A non-empty enabledFeatureList selects the _FEATURE variant, and
        /// unlisted statuses leave an empty description.
        /// </summary>
        public string UpdateLicenseStatusDesc(string enabledFeatureList)
        {
            string statusDesc = string.Empty;
            switch (_licenseStatus)
            {
                case LicenseStatusEnum.Unknown:
                    statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_INVALIDINSTALL");
                    break;

                case LicenseStatusEnum.NoLicense:
                    statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_ONEPRINTERLICENSE");
                    break;

                case LicenseStatusEnum.Licensed:
                    if (_supportedPrinters == 1)
                    {
                        if (!string.IsNullOrEmpty(enabledFeatureList))
                            statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_ONEPRINTERLICENSE_FEATURE", enabledFeatureList);
                        else
                            statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_ONEPRINTERLICENSE");
                    }
                    else if (_supportedPrinters == 1000)
                    {
                        if (!string.IsNullOrEmpty(enabledFeatureList))
                            statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_UNLIMITEDPRINTERLICENSE_FEATURE", enabledFeatureList);
                        else
                            statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_UNLIMITEDPRINTERLICENSE");
                    }
                    else if (_supportedPrinters > 1 && _supportedPrinters < 1000)
                    {
                        if (!string.IsNullOrEmpty(enabledFeatureList))
                            statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_LIMITEDPRINTERLICENSE_FEATURE", _supportedPrinters, enabledFeatureList);
                        else
                            statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_LIMITEDPRINTERLICENSE", _supportedPrinters);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(enabledFeatureList))
                            statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_ONEPRINTERLICENSE_FEATURE", enabledFeatureList);
                        else
                            statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_ONEPRINTERLICENSE");
                    }
                    break;

                case LicenseStatusEnum.FullTrial:
                    // Days left are the difference from today truncated toward zero; an expiry of
                    // today gives 0 and a past date gives a negative number.
                    statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_TRIALLICENSE", (int)(_expiryDate - DateTime.Today).TotalDays);
                    break;

                case LicenseStatusEnum.FullTrialExpired:
                    statusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_TRIALLICENSEEXPIRED");
                    break;
            }
            _licenseStatusDesc = statusDesc;
            return statusDesc;
        }

        public string LicenseNumber
        {
            get
            {
                return _licenseNumber;
            }
            set
            {
                // An empty value leaves _id unchanged, so clearing the number keeps the previous
                // id.
                _licenseNumber = value;
                if (!string.IsNullOrEmpty(value)) // always use the license number as the unique id
                {
                    _id = _licenseNumber;
                }
            }
        }

        //Orion version assoicate with license
        private Version _orionVersion;
        /// <summary>
        /// Only this class or a subclass can set it; LoadData fills it from the saved OrionVersion
        /// string.
        /// </summary>
        public Version OrionVersion { get => _orionVersion; protected set => _orionVersion = value; }

        public bool IsLicenseDataValid()
        {
            return _licenseDataValid;
        }

        /// <summary>
        /// Clearing through the property leaves _id as it was, because the setter replaces _id only
        /// for non-empty numbers.
        /// </summary>
        private void ResetLicenseNumber()
        {
            LicenseNumber = string.Empty;
            _licenseDataValid = false;
        }

        /// <summary>
        /// Leaves an unlicensed state with zero supported printers, unlike
        /// SetToOneFreePrinterLicense, which sets one.
        /// </summary>
        public void Reset()
        {
            _supportedPrinters = 0;
            for (int ndx = 0; ndx < _featureFlag.Length; ndx++)
            {
                _featureFlag[ndx] = false;
            }
            _licenseStatus = LicenseStatusEnum.NoLicense;
            _expiryDate = DateTime.MaxValue;
            _licenseStatusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_ONEPRINTERLICENSE");

            ResetLicenseNumber();            
        }

        /// <summary>
        /// Sets one printer, NoLicense status and no expiry, and turns on TabletOperatorMode; this
        /// call leaves the other feature flags at their current values.
        /// </summary>
        public void SetToOneFreePrinterLicense()
        {            
            ResetLicenseNumber();

            _supportedPrinters = 1;
            _licenseStatus = LicenseStatusEnum.NoLicense;
            _expiryDate = DateTime.MaxValue;
            _licenseStatusDesc = ThisUtils.GetResourceString("LICENSE_STATUS_ONEPRINTERLICENSE");

            SetFeatureSupported(LicenseFeatureEnum.TabletOperatorMode, true);
        }

        public string SaveData()
        {
            string encyptedData = String.Empty;

            // The timestamp, in yyyyMMdd HHmmss form, is stored as UpdateTime and also becomes the
            // id when none is set.
            string date = DateTime.Now.ToString("yyyyMMdd HHmmss");
            //NSLicense Version (not Orion version, not another plugin version)
            string nslVersion = string.Empty;

            // Once set, _id persists across saves, so later saves keep either the first timestamp
            // or the license number.
            if (string.IsNullOrEmpty(_id))
            {
                _id = date;
            }

            PropertyList data = new PropertyList("data", "id", "item");
            data.Id = _id;

            data.SetProperty("Code", LicenseNumber);
            data.SetProperty("UpdateTime", date);
            data.SetProperty("OrionVersion", Host.GetApplicationVersion());

            nslVersion = string.Empty;
            if (!Host.SkipLicenseCheck()) //note: in testing, we don't have Orion native plugin nativeLib_norlerioorion.dll
                NLSV10License.NSLGetLibVersion(ref nslVersion); //note: Returns something like: "3.3.107.0"

            // When the native call is skipped or returns nothing, a fixed version string is
            // written instead, so NSLVersion is never empty.
            if (string.IsNullOrEmpty(nslVersion))
                nslVersion = "3.3.107.0";

            data.SetProperty("NSLVersion", nslVersion);

            string xmlData = data.SaveXml();
            // EncryptData returns an empty string if encryption throws, so the result may be
            // empty.
            encyptedData = EncryptData(xmlData);
            return encyptedData;
        }

        /// <summary>
        /// Clears the license number and validity first, so a failed load leaves the object with no
        /// number and invalid data. Only an exactly empty string counts as a valid empty license;
        /// null goes on to decryption.
        /// </summary>
        public bool LoadData(string encryptedData)
        {
            ResetLicenseNumber();
            
            if (encryptedData == string.Empty)
            {
                _licenseDataValid = true;
                return true;
            }

            // DecryptData has already checked that the XML parses and has a code item, or it
            // returns null.
            string xmlData = DecryptData(encryptedData);

            if (string.IsNullOrEmpty(xmlData))
                return false;            

            PropertyList data = new PropertyList("data", "id", "item");

            try
            {
                data.LoadXml(xmlData);

                _id = data.Id;
                // Read after _id, so a non-empty code then replaces _id through the LicenseNumber
                // setter.
                LicenseNumber = data.GetProperty("code", string.Empty);

                //All convertions must be successful to allow to LoadData. Another sign of altering files. Bad guy.
                string strVersion = data.GetProperty("OrionVersion", string.Empty);
                // A version string that fails to convert throws and is caught below, which returns
                // false with validity still cleared, though _id and LicenseNumber may already hold
                // the loaded values.
                OrionVersion = GeneralUtility.ConvertVersionStringToNumbers(strVersion);

                _licenseDataValid = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The key used for saving, built from whatever value FileIOUtility returns for the
        /// processor ID.
        /// </summary>
        public static string GenerateEncryptionKey()
        {
            string uniqueMachineId = FileIOUtility.TryGetProcessorId();
            return GeneralUtility.GenerateEncryptionKey(uniqueMachineId);
        }

        /// <summary>
        /// Lists keys in trial order: first the processor-ID key when an ID is available, then the
        /// key built from null, so one or two keys are returned.
        /// </summary>
        public static string[] GeneratePossibleEncryptionKeys()
        {
            System.Collections.Generic.List<string> possibleKeys = new System.Collections.Generic.List<string>();

            //first try the one with CPU ID
            string uniqueMachineId = FileIOUtility.TryGetProcessorId();
            if (!string.IsNullOrEmpty(uniqueMachineId))
            {
                string keyWithCpuID = GeneralUtility.GenerateEncryptionKey(uniqueMachineId);
                possibleKeys.Add(keyWithCpuID);               
            }

            //then try again with an empty ID
            string keyWithEmptyCpuID = GeneralUtility.GenerateEncryptionKey(null);
            possibleKeys.Add(keyWithEmptyCpuID);

            return possibleKeys.ToArray();
        }

        /// <summary>
        /// Any exception during encryption is swallowed and yields an empty string.
        /// </summary>
        public static string EncryptData(string data)
        {
            string encryptionKey = LicenseData.GenerateEncryptionKey();
            string encryptedData = System.String.Empty;
            try
            {
                encryptedData = GeneralUtility.EncryptString(data, encryptionKey);
            }
            catch { }
            return encryptedData;
        }

        /// <summary>
        /// Tries each key in turn and stops at the first whose output both decrypts and passes
        /// ValidateDecryptedLicenseData; if none does, it returns null.
        /// </summary>
        public static string DecryptData(string encrytedData)
        {
            string[] possibleKeys = LicenseData.GeneratePossibleEncryptionKeys();
            string decryptedData = null;

            foreach (string key in possibleKeys)
            {
                try
                {
                    decryptedData = GeneralUtility.DecryptString(encrytedData, key);
                    ValidateDecryptedLicenseData(decryptedData);
                }
                catch
                {
                    decryptedData = null;
                    continue;
                }
                break;
            }
            return decryptedData;
        }

        /// <summary>
        /// Throws if the text does not load into this layout or lacks a code item; DecryptData
        /// relies on that exception to reject a key.
        /// </summary>
        public static void ValidateDecryptedLicenseData(string data)
        {
            PropertyList decryptedData = new PropertyList("data", "id", "item");
            decryptedData.LoadXml(data);

            if (!decryptedData.Exists("code"))
                throw new ArgumentNullException("code");
        }
    }

    //event argument for license change or activation change
    public class NLSLicenseStatusChangeArgs : EventArgs
    {
        private bool _activated;
        private LicenseData _licenseData;

        /// <summary>
        /// Stores the given references as they are; the license data is not copied.
        /// </summary>
        public NLSLicenseStatusChangeArgs(LicenseData licenseData, bool activated)
        {
            _licenseData = licenseData;
            _activated = activated;
        }

        public LicenseData LicenseData { get { return _licenseData; } }

        public bool Activated { get { return _activated; } }
    }
}

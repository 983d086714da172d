/*
 * Reads a stored license string and drives license activation through an `NLSV10License` object
 * held in static state. `LoadLicenseData` collects three copies of the string: one from the
 * LocalMachine registry value, one from the CurrentUser registry value, and one encoded inside a
 * local file. It picks one copy and reports whether the copies disagree. `Initialize` creates the
 * shared `_nls` object, and every other method except `Close` dereferences `_nls` without a null
 * check, so `Initialize` has to run first. The activation, return and certificate methods turn
 * negative library codes into exceptions, catch them, and report through a bool plus an out
 * exception.
 */
using System;
using System.Text;
using NorleRio.Orion;

namespace NorleRio.Orion.OrionHelper
{
    public static class NLSV10LicenseHelper
    {
        #region Must Changed Constants

        public static int LICENSE_LENGTH = 18;
        private const string ORION_REGISTRY_KEY = "SOFTWARE\\NorleRio\\Orion";

        #endregion

        /// <summary>
        /// Also serves as the "already initialized" flag: `Initialize` does its work only while
        /// this is null.
        /// </summary>
        public static string _shaferDllLogPath = null;
        /// <summary>
        /// Null until `Initialize` runs; `Close` is the only member here that checks for null
        /// before using it.
        /// </summary>
        static NLSV10License _nls = null;
        /// <summary>
        /// Shared instance; `LoadLicenseData` uses it only to test whether the chosen string
        /// decrypts.
        /// </summary>
        public static LicenseData LicenseData = new LicenseData();

        /// <summary>
        /// `binFolder` is joined to the file name by plain concatenation, so it must already end
        /// with a separator. Returns the chosen copy even when it doesn't decrypt; `needSaveBack`
        /// is true only when the copies differ and the chosen one decrypts.
        /// </summary>
        public static string LoadLicenseData(string binFolder, out bool needSaveBack)
        {
            needSaveBack = false;

            string result = string.Empty;
            string backup1 = string.Empty;
            string backup2 = string.Empty;
            string backup3 = string.Empty;

            // Backup for Local Machine registry
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ORION_REGISTRY_KEY);
            object value = null;
            if (key != null)
            {
                // The value is read before the key is closed; any non-null value is turned to text
                // with `ToString` and trimmed.
                value = key.GetValue("data");
                key.Close();
                key.Dispose();
                if (value != null)
                    backup1 = value.ToString().Trim();
            }

            // Backup for Current User registry
            key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(ORION_REGISTRY_KEY);
            if (key != null)
            {
                value = key.GetValue("data");
                key.Close();
                key.Dispose();
                if (value != null)
                    backup2 = value.ToString().Trim();
            }

            // Backup in local file            
            string fileName = binFolder + "NorleRio.Orion.Data.Dll";
            // File layout read below: at offset 10240 there is a 4-byte little-endian character
            // count, followed by two bytes per character.
            if (System.IO.File.Exists(fileName))
            {
                try
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        // Any read or seek failure inside this try is swallowed. Because `sb` is
                        // only copied to `backup3` after the loop finishes, `backup3` then stays
                        // empty.
                        fs.Seek(10240, System.IO.SeekOrigin.Begin);
                        long length = 0;
                        byte[] buffer = new byte[4];
                        fs.Read(buffer, 0, 4);
                        // Little-endian decode. For example, bytes 0x10 0x00 0x00 0x00 give 16
                        // characters, and 0x00 0x01 0x00 0x00 give 256.
                        length = buffer[0] + buffer[1] * 256 + buffer[2] * 256 * 256 + buffer[3] * 256 * 256 * 256;
                        // Caps the count at 2048 characters, so at most 4096 bytes are read after
                        // the header.
                        if (length > 2048)
                            length = 2048;

                        for (int i = 0; i < (int)length; i++)
                        {
                            // Only the second byte of each pair is kept. It is XORed with 75 at
                            // even indexes and with 67 at odd indexes, so i=0 uses 75, i=1 uses
                            // 67, i=2 uses 75 again.
                            fs.Read(buffer, 0, 2);
                            if (i % 2 == 0)
                                buffer[1] = (byte)(buffer[1] ^ 75);
                            else
                                buffer[1] = (byte)(buffer[1] ^ 67);
                            sb.Append((char)buffer[1]);
                        }
                        fs.Close();
                    }

                    backup3 = sb.ToString();

                }
                catch { }
            }

            // Priority order: the file copy first, then LocalMachine, then CurrentUser; an empty
            // copy falls through to the next.
            result = backup3;
            if (result == string.Empty)
                result = backup1;
            if (result == string.Empty)
                result = backup2;

            // Any copy that differs from the chosen one asks for a save-back. For example, a file
            // copy with both registry values empty sets it, because the empty registry copies
            // differ.
            if (backup3 != result || backup1 != result || backup2 != result)
            {
                needSaveBack = true;
            }

            // When `DecryptData` returns null for the chosen string, no save-back is requested, so
            // unusable data is not spread to the other copies.
            if (LicenseData.DecryptData(result) == null)
            {
                needSaveBack = false;
            }
            return result;
        }

        /// <summary>
        /// Only the first call does any work; later calls keep the first log folder. The flag is
        /// set before `init` runs, so after a failed `init` later calls return without retrying.
        /// </summary>
        public static void Initialize(string logFolder)
        {
            if (_shaferDllLogPath == null)
            {
                _shaferDllLogPath = logFolder;
                _nls = new NLSV10License();
                int customerID, productID;
                uint paramX, paramY, paramZ;
                GetProductParameters(out customerID, out productID, out paramX, out paramY, out paramZ);

                // A negative return from `init` is a failure; the exception text carries the code
                // and the library's message for it.
                int ret = _nls.init(_shaferDllLogPath, customerID, productID, paramX, paramY, paramZ);
                if (ret < 0)
                {
                    throw new Exception("Failed to initialize license library - " + GetShaferErrorMessage(ret));
                }
            }
        }

        /// <summary>
        /// Ends the library session if `Initialize` created the object; does nothing otherwise.
        /// </summary>
        public static void Close()
        {
            if (_nls != null)
            {
                _nls.ApplicationEndNSL();
            }
        }

        /// <summary>
        /// Builds the five values passed to `init` from fixed constants. `paramZ` is derived from
        /// the decimal text of `paramX` and `paramY`. For example, if `paramX` were 12 and `paramY`
        /// 345, removing those digits from "1234567890" leaves "67890", which parses to 67890 and
        /// becomes 6789 after dividing by 10.
        /// </summary>
        private static void GetProductParameters(out int customerId, out int productId, out uint paramX, out uint paramY, out uint paramZ)
        {
            productId = 1563300100;
            int customerIdM = 49;

            customerId = customerIdM * 100 + 88;

            // Keeps only the last three decimal digits.
            productId = productId % 1000;
            paramX = (uint)productId;
            paramX = paramX + 23;

            paramY = (uint)(productId * 3);
            // Adds 267 one step at a time, the same as adding 267 once.
            for (int i = 0; i < 267; i++)
            {
                paramY = paramY + 1;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder("1234567890");
            string strParamX = paramX.ToString();
            string strParamY = paramY.ToString();

            // Removes every occurrence of each digit character found in `paramX`, then in
            // `paramY`, so repeated digits cost nothing extra.
            foreach (char ch in strParamX)
            {
                sb = sb.Replace(new String(ch, 1), "");
            }
            foreach (char ch in strParamY)
            {
                sb = sb.Replace(new String(ch, 1), "");
            }
            // If every digit was removed the string is empty, `TryParse` fails, and `paramZ` is 0.
            UInt32.TryParse(sb.ToString(), out paramZ);
            // Integer division drops the last remaining digit.
            paramZ = paramZ / 10;
        }

        /// <summary>
        /// Maps the library's license type 1 to 0 and type 2 to 1. Any other type, or a non-zero
        /// return from `GetLicenseInfo`, gives -1.
        /// </summary>
        public static int GetActivationMethod()
        {
            uint active = 0;
            uint type = 0;
            int result = _nls.GetLicenseInfo(ref active, ref type);
            if (result == 0)
            {
                if (type == 1)
                    return 0;
                if (type == 2)
                    return 1;
            }
            return -1;
        }

        /// <summary>
        /// A negative code from `GetLicenseStatus` throws, except -1094, where the status value is
        /// still examined. Statuses 1 and 2, and any positive value not listed, are returned. The
        /// listed negative statuses throw with their own text, and other negative statuses throw
        /// with the message for `ret`.
        /// </summary>
        public static int CheckActivationLicenseStatus()
        {
            int status = 0;

            int ret = _nls.GetLicenseStatus(ref status);
            if (ret < 0 && ret != -1094)
            {
                throw new Exception("Failed to Get license status - " + GetShaferErrorMessage(ret));
            }

            switch (status)
            {
                case 1:// valid 
                    // ok, no more validation needed
                    break;
                case 2:// activated
                    // ok, no more validation needed
                    break;
                case -114:// inactivated
                    throw new System.Exception("The license code is inactivated.");
                case -6:// deactivated
                    throw new System.Exception("The license code was deactivated.");
                case -2:// activation expire
                    throw new System.Exception("The license already expired. No use to back dated.");
                case -113:// inactive
                    throw new System.Exception("The license code is inactive.");
                case -1:// license expire
                    throw new System.Exception("The license already expired.");
                case -116:// use expired
                    throw new System.Exception("The license already expired.");
                case -115:// activation overflow
                    throw new System.Exception("Number of activation for this license code exceeded.");
                case -5:// verify failed
                    throw new System.Exception("License code doesn't verify.");
                default:
                    if (status < 0)
                    {
                        throw new Exception("Error occurs in license activation - " + GetShaferErrorMessage(ret));
                    }
                    break;
            }

            return status;
        }

        /// <summary>
        /// Steps, in order: connectivity test, `GetLicense`, then `CheckActivationLicenseStatus`. A
        /// failure at any step stores the exception, tries `ReturnLicense` to undo a partial
        /// activation (ignoring its errors), and returns false. On success `exception` stays null.
        /// </summary>
        public static bool InternetActivateLicense(string licenseNumber, out Exception exception)
        {
            exception = null;
            bool result = false;

            try
            {
                int ret = _nls.NSLTestInternetConnection();
                if (ret < 0)
                {
                    throw new Exception("No internet connection.");
                }

                ret = _nls.GetLicense(licenseNumber, null);
                if (ret < 0)
                {
                    ThrowShaferErrorException("Activate failure - ", ret);
                }

                CheckActivationLicenseStatus();

                result = true;
            }
            catch (Exception err)
            {
                exception = err;
                try
                {
                    _nls.ReturnLicense(licenseNumber);
                }
                catch { }
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Imports `unlockCode` as the activation certificate, then checks status. Failure handling
        /// is the same as in `InternetActivateLicense`, including the attempt to return the
        /// license.
        /// </summary>
        public static bool ManuallyActivateLicense(string licenseNumber, string unlockCode, out Exception exception)
        {
            exception = null;
            bool result = false;

            try
            {
                int ret = _nls.ImportActivationCert(licenseNumber, unlockCode);
                if (ret < 0)
                {
                    ThrowShaferErrorException("Mannually activate failure - ", ret);
                }

                CheckActivationLicenseStatus();

                result = true;
            }
            catch (Exception err)
            {
                exception = err;
                try
                {
                    _nls.ReturnLicense(licenseNumber);
                }
                catch { }
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Formats text as "code: message", for example "-5: " followed by the library's text for
        /// -5.
        /// </summary>
        private static string GetShaferErrorMessage(int error)
        {
            string retString = string.Empty;
            NLSV10License.GetErrorMessage(error, ref retString);
            retString = error.ToString() + ": " + retString;
            return retString;
        }

        /// <summary>
        /// A non-empty prefix is placed before the library message, separated by a blank line.
        /// </summary>
        private static void ThrowShaferErrorException(string prefix, int error)
        {
            string errorMsg = GetShaferErrorMessage(error);
            if (!string.IsNullOrEmpty(prefix))
                errorMsg = prefix + "\n\n" + errorMsg;

            throw new Exception(errorMsg);
        }

        /// <summary>
        /// Codes -1079 and -1080 are treated as success, like any non-negative code. On failure it
        /// returns false with the exception set.
        /// </summary>
        public static bool ReturnLicense(string licenseNumber, out Exception exception, bool notifyChange)
        {
            exception = null;

            try
            {
                int ret = _nls.ReturnLicense(licenseNumber);
                if (ret < 0 && ret != -1079 && ret != -1080) // ignore -1079, -1080
                {                    
                    ThrowShaferErrorException(null, ret);
                }                    
                
                return true;
            }
            catch (Exception err)
            {
                exception = err;
            }

            return false;
        }

        /// <summary>
        /// First cancels any pending certificate request; only 0 or -1114 from that step let it
        /// continue, so positive codes also fail there. Then it fills `certificateCode` from
        /// `GetDeactivationCert`. On failure it returns false and `certificateCode` may be left
        /// empty.
        /// </summary>
        public static bool ExportCertificate(string licenseNumber, out string certificateCode, out System.Exception exception, bool notifyChange)
        {
            certificateCode = string.Empty;
            exception = null;

            try
            {
                int ret = CancelCertificateRequest(licenseNumber);
                if (ret != 0 && ret != -1114)
                {
                    ThrowShaferErrorException(null, ret);
                }

                ret = _nls.GetDeactivationCert(licenseNumber, ref certificateCode);
                if (ret < 0)
                {
                    ThrowShaferErrorException(null, ret);
                }

                return true;
            }
            catch (Exception err)
            {
                exception = err;
            }

            return false;
        }

        /// <summary>
        /// Returns the certificate text only when `GetActivationCert` returns exactly 0. Any other
        /// code, or any exception, yields null.
        /// </summary>
        public static string GetActivateCertificate(string licenseNumber)
        {
            string result = string.Empty;

            try
            {                
                int ret = _nls.GetActivationCert(licenseNumber, ref result, null);                
                if (ret == 0)
                {
                    return result;
                }
            }
            catch { }
                     
            return null;
        }

        /// <summary>
        /// Passes the literal "clear" as the unlock code to `ImportActivationCert` and returns the
        /// raw library code without checking it.
        /// </summary>
        public static int CancelCertificateRequest(string licenseNumber)
        {
            int ret = _nls.ImportActivationCert(licenseNumber, "clear");
            return ret;
        }
    }
}

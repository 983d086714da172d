/*
 * Wraps a license library object held in a static field and exposes initialization, online and
 * manual activation, deactivation by returning a license or exporting a certificate, and status
 * queries. Initialize must run first: it creates the library object that most other calls use, and
 * InitializeFailed reports whether that object is null. CheckLicenseStatus maps the library's
 * numeric status codes onto LicenseStatusEnum and fills the shared static LicenseData with status,
 * printer count, expiry and features, then loads the data stored on Host into it. Activation and
 * deactivation paths end in NotifyLicenseStatusChanged, which records the license number, saves
 * LicenseData to Host and raises LicenseStatusChanged.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
	public static class NLSV10LicenseHelper
	{
        /// <summary>
        /// Name of the license data file kept in the work folder; BackupLicenseDataFile copies it
        /// under the same name.
        /// </summary>
        public const string LICENSE_FILENAME = "6fa24ac178a2beca67.lic";

        #region License status change event

        /// <summary>
        /// Raised after activation or deactivation with the refreshed LicenseData and the
        /// activation flag; the sender passed is always null.
        /// </summary>
        public static event EventHandler<NLSLicenseStatusChangeArgs> LicenseStatusChanged;

        /// <summary>
        /// Stores the license number (or an empty string when not activated) and saves the
        /// serialized LicenseData to Host before raising the event, so that handlers and later
        /// status checks see the new number.
        /// </summary>
        private static void NotifyLicenseStatusChanged(String licenseNumber, Boolean activated)
        {
            if (activated)
                LicenseData.LicenseNumber = licenseNumber;
            else
                LicenseData.LicenseNumber = String.Empty;
            Host.LicenseData = LicenseData.SaveData();

            if (LicenseStatusChanged != null)
            {
                Exception exception = null;
                // Refreshes LicenseData from the library before the event arguments are built, so
                // handlers receive current status, printers and features.
                LicenseStatusEnum licenseStatus = CheckLicenseStatus(out exception);

                try
                {
                    NLSLicenseStatusChangeArgs e = new NLSLicenseStatusChangeArgs(LicenseData, activated);
                    // Handler exceptions are caught here so a failing subscriber cannot change the
                    // activation or deactivation result the caller gets.
                    LicenseStatusChanged(null, e);
                }
                catch (Exception ex)
                {
                	// Fail silently.
                }
            }
        }

        #endregion

        #region Shafer license wrapper functionalities

        /// <summary>
        /// Work folder given to Initialize; a non-null value turns every later Initialize call into
        /// a no-op, even after a failed init, and InitializeFailed then reports that failure.
        /// </summary>
        private static String _shaferDllWorkPath = null;

        public static void Initialize(String workFolder, String backupFolder)
        {
            if (_shaferDllWorkPath != null)
                return;

            _shaferDllWorkPath = workFolder;

            _nls = new NLSV10License();

            int productId, customerId;
            uint paramX, paramY, paramZ;
            // Produces the numeric parameters that the library's init call requires.
            GetProductParameters(out productId, out customerId, out paramX, out paramY, out paramZ);

            // The work folder is passed for both folder arguments; a negative result means the
            // library could not start.
            int result = _nls.init(_shaferDllWorkPath, _shaferDllWorkPath, productId, customerId, paramX, paramY, paramZ);
            if (result < 0)
            {
                // Clearing the instance makes InitializeFailed return true and Close do nothing.
                _nls = null;
                throw new Exception("Failed to initialize license library - " + GetShaferErrorMessage(result));
            }

            // The license file is backed up from the work folder only after a successful init.
            if (!String.IsNullOrEmpty(backupFolder))
            {
                BackupLicenseDataFile(workFolder, backupFolder);
            }
        }

        public static String GetComputerID()
        {
            String computerID;
            // Returns whatever the library wrote to the out parameter.
            Int32 result = _nls.NSAGetComputerID(out computerID);
            return computerID;
        }

        public static Boolean InitializeFailed()
        {
            return (_nls == null);
        }

        public static void BackupLicenseDataFile(String targetFolder)
        {
            BackupLicenseDataFile(_shaferDllWorkPath, targetFolder);
        }

        /// <summary>
        /// Both folders are normalized before the fixed file name is appended; the copy happens
        /// only when the source exists and has content, so an empty file never replaces an earlier
        /// backup.
        /// </summary>
        public static void BackupLicenseDataFile(String sourceFolder, String targetFolder)
        {
            String sourceFile = FileIOUtility.NormalizeFolderName(sourceFolder) + LICENSE_FILENAME;
            String targetFile = FileIOUtility.NormalizeFolderName(targetFolder) + LICENSE_FILENAME;

            FileInfo fileInfo = new FileInfo(sourceFile);
            if (fileInfo.Exists && fileInfo.Length > 0)
            {
                FileIOUtility.TrySafeCopyFile(sourceFile, targetFile);
            }
        }

        /// <summary>
        /// Does nothing when initialization failed; otherwise tells the library the application is
        /// ending.
        /// </summary>
        public static void Close()
        {
            if (_nls == null)
                return;

            _nls.ApplicationEndNSL();
        }


        /// <summary>
        /// Product id starts at 0 and is reduced modulo 1000; X is that id plus 23, and Y is the id
        /// times 3 plus 267, added one step at a time in the loop. Z is built by deleting from
        /// "1234567890" every digit that appears in the decimal text of X and Y, parsing what is
        /// left and dropping its last digit by dividing by 10. If every digit were removed,
        /// TryParse would fail and Z would be 0.
        /// </summary>
        private static void GetProductParameters(out int customerId, out int productId, out uint paramX, out uint paramY, out uint paramZ)
        {
            productId = 0;
            int pidModulo = 0;
            customerId = pidModulo * 100 + 0;
            productId = productId % 1000;
            paramX = (uint)productId;
            paramX = paramX + 23;
            paramY = (uint)(productId * 3);
            for (int i = 0; i < 267; ++i)
                paramY = paramY + 1;
            StringBuilder str = new StringBuilder("1234567890");
            String strPX = paramX.ToString();
            String strPY = paramY.ToString();

            foreach (char ch in strPX)
            {
                str.Replace(new String(ch, 1), "");
            }
            foreach (char ch in strPY)
            {
                str.Replace(new String(ch, 1), "");
            }
            UInt32.TryParse(str.ToString(), out paramZ);
            paramZ = paramZ / 10;

        }

        #region Activation License

        /// <summary>
        /// Translates the library's activation method into the NLSActivationMethodEnum values: 0x01
        /// becomes 0 (Online) and 0x02 becomes 1 (Offline). Any other method, or a non-zero call
        /// result, gives -1.
        /// </summary>
        public static int GetActivationMethod()
        {
            UInt32 activeStatus = 0;
            UInt32 activeMethod = 0;
            int result = _nls.GetLicenseInfo(ref activeStatus, ref activeMethod);
            if (result == 0)
            {
                if (activeMethod == 0x01) return 0;
                else if (activeMethod == 0x02) return 1;
                else return -1;
            }
            else
                return -1;
        }

        /// <summary>
        /// Returns the status when it is 1 (valid), 2 (trial) or any other non-negative value. Each
        /// listed negative status throws with its own message, and any other negative status throws
        /// a generic one.
        /// </summary>
        public static int CheckActivationLicenseStatus()
        {
            int status = 0;
            int result = _nls.GetLicenseStatus(ref status);
            // A call result of -1094 is let through so that the status switch decides the outcome
            // instead.
            if (result < 0 && result != -1094)
            {
                throw new Exception("Failed to Get license status - " + GetShaferErrorMessage(result));
            }

            switch (status)
            {
                case 1:
                    {
                        // valid license.
                        break;
                    }
                case 2:
                    {
                        // expiry trial.
                        break;
                    }
                case -114:
                    {
                        // inactive.
                        throw new Exception("The license code is inactivated.");
                    }
                case -6:
                    {
                        // deactivated.
                        throw new Exception("The license code was deactivated.");
                    }
                case -2:
                    {
                        // back dated.
                        throw new Exception("The license already expired. No use to back dated.");
                    }
                case -113:
                    {
                        // inactive.
                        throw new Exception("The license code is inactive.");
                    }
                case -1:
                    {
                        // Expired license
                        throw new Exception("The license already expired.");
                    }
                case -116:
                    {
                        // Expired license
                        throw new Exception("The license already expired.");
                    }
                case -115:
                    {
                        // Over activation count.
                        throw new Exception("Number of activation for this license code exceeded.");
                    }
                case -5:
                    {
                        // license code doesn't verify.
                        throw new Exception("License code doesn't verify.");
                    }
                default:
                    {
                        // The message carries the call's result code, not the unlisted status
                        // value.
                        if (status < 0)
                            throw new Exception("Error occurs in license activation - " + GetShaferErrorMessage(result));
                        break;
                    }
            }
            return status;
        }

        /// <summary>
        /// Tests the connection, fetches the license and then validates it with
        /// CheckActivationLicenseStatus. On any failure the exception is stored, the license is
        /// handed back to the library and the stored license number is cleared through the
        /// notification; on success the number is stored.
        /// </summary>
        public	static Boolean InternetActivateLicense(String licenseNumber, out Exception exception)
        {
            exception = null;

            Boolean success = false;

            try
            {
                int result = _nls.NSLTestInternetConnection();
                if (result < 0)
                {
                    throw new Exception(ThisUtils.GetResourceString("LICENSE_ERROR_NOINTERNET") + " " + result);
                }

                result = _nls.GetLicense(licenseNumber, null);
                if (result < 0)
                {
                    ThrowShaferErrorException(ThisUtils.GetResourceString("LICENSE_ERROR_ACTIVATEFAILURE"), result);
                }

                CheckActivationLicenseStatus();

                success = true;
            }
            catch (Exception e)
            {
                exception = e;

                try
                {
                    // This also runs when GetLicense succeeded but the later status check threw;
                    // errors from this call are ignored so the original exception is the one
                    // reported.
                    _nls.ReturnLicense(licenseNumber);
                }
                catch { }

                success = false;
            }

            NotifyLicenseStatusChanged(licenseNumber, success);
            return success;
        }


        /// <summary>
        /// Follows the same flow as internet activation, but there is no connectivity test and the
        /// unlock code is imported as an activation certificate.
        /// </summary>
        public static Boolean ManuallyActivateLicense(String licenseNumber, String unlockCode, out Exception exception)
        {
            exception = null;

            Boolean success = false;

            try
            {
                int result = _nls.ImportActivationCert(licenseNumber, unlockCode);
                if (result < 0)
                {
                    ThrowShaferErrorException(ThisUtils.GetResourceString("LICENSE_ERROR_MANUALLYACTIVATEFAILURE"), result);
                }
                CheckActivationLicenseStatus();

                success = true;
            }
            catch (Exception e)
            {
                exception = e;

                try
                {
                    _nls.ReturnLicense(licenseNumber);
                }
                catch { }

                success = false;
            }

            NotifyLicenseStatusChanged(licenseNumber, success);
            return success;
        }

        /// <summary>
        /// Formats the text as "code: message", for example "-5: " followed by the library's text
        /// for -5.
        /// </summary>
        private static String GetShaferErrorMessage(int error)
        {
            String errorMsg = String.Empty;
            NLSV10License.GetErrorMessage(error, ref errorMsg);
            errorMsg = error + ": " + errorMsg;
            return errorMsg;
        }

        /// <summary>
        /// A non-empty prefix is separated from the library message by a blank line.
        /// </summary>
        private static void ThrowShaferErrorException(String prefix, int error)
        {
            String errorMsg = GetShaferErrorMessage(error);
            if (!String.IsNullOrEmpty(prefix))
                errorMsg = prefix + "\n\n" + errorMsg;
            throw new Exception(errorMsg);
        }

        /// <summary>
        /// Result codes -1079 and -1080 count as success, as do non-negative results. With
        /// notifyChange false, the caller deactivates without clearing the stored number or raising
        /// the event.
        /// </summary>
        public static Boolean ReturnLicense(String licenseNumber, out Exception exception, Boolean notifyChange)
        {
            exception = null;

            try
            {
                int result = _nls.ReturnLicense(licenseNumber);
                if (result < 0 && result != -1079 && result != -1080)
                {
                    ThrowShaferErrorException(null, result);
                }

                if (notifyChange)
                {
                    NotifyLicenseStatusChanged(licenseNumber, false);
                }

                return true;
            }
            catch (Exception e)
            {
                exception = e;
            }

            return false;
        }

        /// <summary>
        /// Clears any pending activation request first, then asks the library for a deactivation
        /// certificate that is returned through certificateCode; any failure returns false with the
        /// exception set.
        /// </summary>
        public static Boolean ExportCertificate(String licenseNumber, out String certificateCode, out Exception exception, Boolean notifyChange)
        {
            certificateCode = String.Empty;
            exception = null;

            try
            {
                // Here a positive result also throws; only 0 and -1114 are accepted before the
                // certificate request.
                int result = CancelCertificateRequest(licenseNumber);
                if (result != 0 && result != -1114)
                {
                    ThrowShaferErrorException(null, result);
                }

                result = _nls.GetDeactivationCert(licenseNumber, ref certificateCode);
                if (result < 0)
                {
                    ThrowShaferErrorException(null, result);
                }

                if (notifyChange)
                {
                    NotifyLicenseStatusChanged(licenseNumber, false);
                }

                return true;
            }
            catch (Exception e)
            {
                exception = e;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Public form that drops the exception; the status is recomputed from the library on every
        /// call.
        /// </summary>
        public static LicenseStatusEnum CheckLicenseStatus()
        {
            Exception exception;
            return CheckLicenseStatus(out exception);
        }

        /// <summary>
        /// Resets LicenseData and rebuilds it from the library. A failure in reading the status or
        /// in checking the expiry sets Unknown and reports the exception, while printer-count
        /// failures keep the status.
        /// </summary>
        private static LicenseStatusEnum CheckLicenseStatus(out Exception exception)
        {
            exception = null;

            // When Host says to skip the check, a one-free-printer license is set without any
            // library call, and LicenseData is neither reset nor reloaded from Host.
            if (Host.SkipLicenseCheck())
            {
                LicenseData.SetToOneFreePrinterLicense();
                return LicenseData.LicenseStatus;
            }

            LicenseData.Reset();

            LicenseStatusEnum licenseStatus = LicenseStatusEnum.NoLicense;
            int printerCount = 1;
            String featureDescription = String.Empty;
            DateTime expiryDate = DateTime.MaxValue;

            try
            {
                int result = 0;

                int status = 0;
                // A negative call result goes to the outer catch, which makes the status Unknown.
                result = _nls.GetLicenseStatus(ref status);
                if (result < 0)
                {
                    ThrowShaferErrorException(null, result);
                }
                switch (status)
                {
                    case 1:
                        licenseStatus = LicenseStatusEnum.Licensed;
                        break;
                    case 2:
                        licenseStatus = LicenseStatusEnum.FullTrial;
                        break;
                    // These codes are all reported as an expired trial.
                    case -116:
                    case -114:
                    case -113:
                    case -2:
                        licenseStatus = LicenseStatusEnum.FullTrialExpired;
                        break;
                    // These codes are all reported as no license.
                    case -115:
                    case -6:
                    case -5:
                    case -1:
                        licenseStatus = LicenseStatusEnum.NoLicense;
                        break;
                    default:
                        licenseStatus = LicenseStatusEnum.NoLicense;
                        // An unlisted negative status throws and ends as Unknown; an unlisted zero
                        // or positive status stays NoLicense.
                        if (status < 0)
                            ThrowShaferErrorException("Invalid license status.", status);
                        break;
                }

                int seconds = 0;
                // Non-zero remaining seconds set expiry to now plus that span, for example 86400
                // gives one day from now. A Licensed status that has an expiry is reported as
                // FullTrial.
                _nls.GetSubscriptionExpirySecs(ref seconds);
                if (seconds != 0)
                {
                    expiryDate = DateTime.Now + new TimeSpan(0, 0, seconds);
                    if (licenseStatus == LicenseStatusEnum.Licensed)
                    {
                        licenseStatus = LicenseStatusEnum.FullTrial;
                    }
                }
                else
                {
                    expiryDate = DateTime.MaxValue;
                }

                // Printer count and features are read only for Licensed or FullTrial; other
                // statuses keep a printer count of 1 and an empty feature description.
                if (licenseStatus == LicenseStatusEnum.Licensed || licenseStatus == LicenseStatusEnum.FullTrial)
                {
                    try
                    {
                        String strPC = String.Empty;
                        result = _nls.GetAAFieldValue("PRINTER_COUNT", ref strPC);
                        if (result < 0)
                        {
                            ThrowShaferErrorException("Failed to get data from license.", result);
                        }

                        if (!GeneralUtility.TryParseStringToInt32(strPC, out printerCount))
                        {
                            throw new Exception("Invalid printer count - " + strPC);
                        }
                        // Values 9 and 2000 are treated as 1000, which
                        // IsUnlimitedPrintersSupported takes as unlimited, and only 1 or 1000 are
                        // accepted. For example, "2000" becomes 1000, while "5" throws.
                        if (printerCount == 9 || printerCount == 2000) printerCount = 1000;

                        if (printerCount != 1 && printerCount != 1000)
                        {
                            throw new Exception("Invalid printer count - " + printerCount);
                        }
                    }
                    catch (Exception e)
                    {
                        // A count of 0 is raised to 1 when it is stored, and the exception is kept
                        // without changing the status.
                        printerCount = 0;
                        exception = e;
                    }

                    StringBuilder featureDescStr = new StringBuilder();
                    try
                    {
                        int featureStatus = 0;
                        // Queries codes made of "F" and the four-digit enum value, up to value 2;
                        // for example, value 2 is queried as "F0002".
                        for (LicenseFeatureEnum f = LicenseFeatureEnum.DbMessageServer; (int)f <= 2; ++f)
                        {
                            if (_nls.GetFeatureStatus("F" + ((int)f).ToString("0000"), ref featureStatus) == 0)
                            {
                                if (featureStatus == 1)
                                {
                                    LicenseData.SetFeatureSupported(f, true);
                                    if (featureDescStr.Length > 0)
                                        featureDescStr.Append(", ");
                                    // The resource key uses the enum name in upper case, for
                                    // example "LICENSE_FEATURE_DBMESSAGESERVER".
                                    featureDescStr.Append(ThisUtils.GetResourceString("LICENSE_FEATURE_" + f.ToString().ToUpperInvariant()));
                                }
                            }
                        }

                        // Code "F0099" enables OrionDemo but adds nothing to the feature
                        // description.
                        if (_nls.GetFeatureStatus("F" + ((int)99).ToString("0000"), ref featureStatus) == 0)
                        {
                            if (featureStatus == 1)
                            {
                                LicenseData.SetFeatureSupported(LicenseFeatureEnum.OrionDemo, true);
                            }
                        }
                    }
                    catch
                    {
                    }
                    featureDescription = featureDescStr.ToString();
                }
            }
            catch (Exception e)
            {
                licenseStatus = LicenseStatusEnum.Unknown;
                exception = e;
            }

            // Tablet operator mode is enabled whatever the license outcome.
            LicenseData.SetFeatureSupported(LicenseFeatureEnum.TabletOperatorMode, true);
            LicenseData.LicenseStatus = licenseStatus;
            // Counts below 1, such as 0 after a parse failure, are stored as 1.
            LicenseData.SupportedPrinters = (printerCount < 1) ? 1 : printerCount;
            LicenseData.ExpiryDate = expiryDate;
            LicenseData.UpdateLicenseStatusDesc(featureDescription);

            // The data saved on Host by NotifyLicenseStatusChanged is loaded after the computed
            // values are set.
            LicenseData.LoadData(Host.LicenseData);

            return licenseStatus;
        }

        /// <summary>
        /// Re-queries the library before reading the count.
        /// </summary>
        public static int GetLicenseSupportedPrinters()
        {
            Exception exception;
            CheckLicenseStatus(out exception);
            return LicenseData.SupportedPrinters;
        }

        public static Boolean IsUnlimitedPrintersSupported()
        {
            // Reads the cached count without re-querying; 1000 marks unlimited printers.
            return (LicenseData.SupportedPrinters == 1000);
        }

        public static Boolean IsFeatureSupported(LicenseFeatureEnum feature)
        {
            Exception exception;
            CheckLicenseStatus(out exception);
            return LicenseData.IsFeatureSupported(feature);
        }

        /// <summary>
        /// Returns null when the library call gives a non-zero result or throws.
        /// </summary>
        public static String GetActivateCertificate(String licenseNumber)
        {
            String certificateCode = String.Empty;
            try
            {
                if (_nls.GetActivationCert(licenseNumber, ref certificateCode, null) == 0)
                {
                    return certificateCode;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Passes "clear" as the unlock code; ExportCertificate accepts a result of 0 or -1114 from
        /// this call.
        /// </summary>
        public static int CancelCertificateRequest(String licenseNumber)
        {
            return _nls.ImportActivationCert(licenseNumber, "clear");
        }

        #endregion

		public static int LICENSE_LENGTH = 18;

        /// <summary>
        /// Shared state that every status and activation method reads and writes; it is static, so
        /// there is one instance per process.
        /// </summary>
        public static LicenseData LicenseData = new LicenseData();

		/// <summary>
		/// Library instance; it is null before Initialize and after a failed init.
		/// </summary>
		private static NLSV10License _nls = null;

    }

    /// <summary>
    /// What NLSV10LicenseHelper.GetActivationMethod returns (-1: none or unknown).
    /// </summary>
    public enum NLSActivationMethodEnum
    {
        Online = 0,
        Offline = 1
    }
}

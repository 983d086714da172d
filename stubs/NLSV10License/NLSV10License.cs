// Stands in for NLSV10License, the wrapper of the native licence library, which can't be had.
// It always refuses: every activation, deactivation, certificate, status and feature call returns
// NSL_REFUSED and leaves its out values as they were, so the callers take their failure paths.
// Only the members the callers use are here.
using System;

namespace NorleRio.Orion
{
    public class NLSV10License
    {
        /// <summary>
        /// The error every licence call returns.
        /// </summary>
        public const int NSL_REFUSED = -1;

        private const string REFUSED_MESSAGE = "The licence library stand-in refuses every licence.";

        /// <summary>
        /// The stand-in loads without a licence server, so initialising succeeds.
        /// </summary>
        public int init(string logPath, int customerId, int productId, uint paramX, uint paramY, uint paramZ)
        {
            return 0;
        }

        public int init(string workPath, string dataPath, int productId, int customerId, uint paramX, uint paramY, uint paramZ)
        {
            return 0;
        }

        public void ApplicationEndNSL()
        {
        }

        /// <summary>
        /// No licence server is needed to refuse, so the connection test passes.
        /// </summary>
        public int NSLTestInternetConnection()
        {
            return 0;
        }

        public int GetLicense(string licenseNumber, string options)
        {
            return NSL_REFUSED;
        }

        public int ReturnLicense(string licenseNumber)
        {
            return NSL_REFUSED;
        }

        public int ImportActivationCert(string licenseNumber, string unlockCode)
        {
            return NSL_REFUSED;
        }

        public int GetActivationCert(string licenseNumber, ref string certificate, string options)
        {
            return NSL_REFUSED;
        }

        public int GetDeactivationCert(string licenseNumber, ref string certificate)
        {
            return NSL_REFUSED;
        }

        public int GetLicenseStatus(ref int status)
        {
            return NSL_REFUSED;
        }

        public int GetLicenseInfo(ref uint activeStatus, ref uint activeMethod)
        {
            return NSL_REFUSED;
        }

        public int GetFeatureStatus(string feature, ref int featureStatus)
        {
            return NSL_REFUSED;
        }

        public int GetAAFieldValue(string fieldName, ref string value)
        {
            return NSL_REFUSED;
        }

        public int GetSubscriptionExpirySecs(ref int seconds)
        {
            return NSL_REFUSED;
        }

        public int NSAGetComputerID(out string computerId)
        {
            computerId = string.Empty;
            return NSL_REFUSED;
        }

        /// <summary>
        /// The stand-in is no version of the library: the version stays empty.
        /// </summary>
        public static int NSLGetLibVersion(ref string version)
        {
            return NSL_REFUSED;
        }

        public static int GetErrorMessage(int error, ref string message)
        {
            message = (error == NSL_REFUSED) ? REFUSED_MESSAGE : "Unknown licence library error.";
            return 0;
        }
    }
}

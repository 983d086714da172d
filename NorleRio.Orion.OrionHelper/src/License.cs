/*
 * Defines license states and licensable features as enums.
 */
using System.Security.Cryptography;

namespace NorleRio.Orion.OrionHelper
{
    public enum LicenseStatusEnum
    {
        /// <summary>
        /// At -1, NoLicense becomes 0 and Licensed 1.
        /// </summary>
        Unknown = -1,
        NoLicense,
        Licensed,
        FullTrial,
        FullTrialExpired
    }

    public enum LicenseFeatureEnum
    {
        /// <summary>
        /// OrionDemo is fixed at 99; the others are 0 to 2.
        /// </summary>
        TabletOperatorMode, DbMessageServer, AutoDataServer, OrionDemo = 99
    }
}

/*
 * Names licensable features and license states.
 */
namespace NorleRio.Orion.Model
{
    using NorleRio.Orion.Utility;


    public enum LicenseFeatureEnum
    {
        TabletOperatorMode,
        DbMessageServer,
        AutoDataServer,
        RESTAPIServer,
        /// <summary>
        /// Members above count from 0 by position; OrionDemo is pinned at 99, so adding features
        /// before it keeps its value.
        /// </summary>
        LicenseWithTime,

         //** KEEP THIS AT THE END **//
        OrionDemo = 99
    }

    public enum LicenseStatusEnum
    {
        Unknown = -1,
        NoLicense = 0,
        Licensed = 1,
        FullTrial = 2,
        FullTrialExpired = 3
    }
}

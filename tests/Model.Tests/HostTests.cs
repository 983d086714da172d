/*
 * Tests against the shared Host started by the "Orion host" collection fixture. They cover
 * settings saved and reloaded, case-insensitive XHits, the trial licence state when the licence
 * library refuses, and user storage with lockout. The tests change that shared state in place, and
 * some reset what they change.
 */
using System;
using System.IO;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.Model.Tests
{
    [Collection("Orion host")]
    public class HostTests
    {
        [Fact]
        public void UserSettingsSurviveSaveAndReloadWhileSystemSettingsStayAsShipped()
        {
            // LogFolder is AppFolder followed by "Log\\", with a backslash separator.
            Assert.Equal("Bin", new DirectoryInfo(Host.BinFolder).Name);
            Assert.Equal(Host.AppFolder + "Log\\", Host.LogFolder);
            Assert.Equal("English", Host.Settings.GetLanguageList().GetProperty("en"));

            string systemFile = Host.BinFolder + Host.APP_SYSSETTING_FILE;
            // A snapshot of the system settings file, compared after the save to show it was not
            // rewritten.
            string systemBefore = File.ReadAllText(systemFile);

            Host.Settings.LastLoginID = "operator1";
            Host.Settings.LogCommunication = CommunicationLogEnum.AllCommands;
            Host.Settings.ConnectTimeout = 4500;
            Host.SaveAppSettings();

            // The in-memory values are changed after the save, so the asserts can only pass if the
            // reload read them back from the file.
            Host.Settings.LastLoginID = "changed in memory";
            CommunicationTimeout.ConnectTimeout = 1;
            Host.GetInstance().LoadAppSettings();

            Assert.Equal("operator1", Host.Settings.LastLoginID);
            Assert.Equal(CommunicationLogEnum.AllCommands, Host.Settings.LogCommunication);
            Assert.Equal(4500, CommunicationTimeout.ConnectTimeout);
            Assert.Equal(systemBefore, File.ReadAllText(systemFile));
        }

        [Fact]
        public void XHitsCanBeSetBeforeAnyAreRead()
        {
            // Written under a lowercase key and read under an uppercase one, which shows the
            // lookup ignores case. The value is reset to 1 afterwards.
            Host.Settings.SetLastXHits("cp256", 3);
            Assert.Equal(3, Host.Settings.GetLastXHits("CP256"));
            Host.Settings.SetLastXHits("cp256", 1);
        }

        [Fact]
        public void RefusingLicenceLibraryLeavesTheTrialState()
        {
            Assert.False(Host.SkipLicenseCheck());
            NLSV10LicenseHelper.Initialize(Host.LogFolder, Host.BinFolder);

            LicenseStatusEnum status = NLSV10LicenseHelper.CheckLicenseStatus();

            Assert.NotEqual(LicenseStatusEnum.Licensed, status);
            // In the trial state a single printer is supported.
            Assert.Equal(1, NLSV10LicenseHelper.GetLicenseSupportedPrinters());
            Assert.False(NLSV10LicenseHelper.IsFeatureSupported(LicenseFeatureEnum.DbMessageServer));
            Assert.False(NLSV10LicenseHelper.IsFeatureSupported(LicenseFeatureEnum.RESTAPIServer));
            Assert.True(NLSV10LicenseHelper.IsFeatureSupported(LicenseFeatureEnum.TabletOperatorMode));
            Assert.False(Host.IsDemoLicense());
            // Assert.Throws matches the exact type, so a subclass of Exception would fail here.
            Assert.Throws<Exception>(() => Host.CheckTrialLicenseMode());
        }

        [Fact]
        public void UsersAreKeptWithHashedPasswordsAndLockedOutAfterFailedLogins()
        {
            UserManager users = Host.UserManagerInstance;
            Assert.True(users.GetUser(UserManager.ADMIN_LOGINID).IsAdmin);

            users.CreateUser(UserRoleEnum.User, "op", "op", "secret", new[] { UserFeatureEnum.PrintingStartStop });
            users.SetMaxRetriesAndLockoutTime(2, 300);
            // Reloading from the definition file makes the user checked below come from disk.
            users.Load(Host.PrintNodeStorageAgentInstance.GetUserDefinitionFile());

            UserModel op = users.GetUser("OP");
            Assert.DoesNotContain("secret", File.ReadAllText(Host.PrintNodeStorageAgentInstance.GetUserDefinitionFile()));
            // The PrintingStartStop feature enables OpModeStartStopPrint.
            Assert.True(op.IsFeatureEnabled(UserFeatureEnum.OpModeStartStopPrint));
            Assert.False(op.IsFeatureEnabled(UserFeatureEnum.DesignMode));
            Assert.True(users.VerifyLogin(op, "secret"));

            // With two retries allowed, two wrong passwords lock the user out, and then the right
            // one is refused as well.
            Assert.False(users.VerifyLogin(op, "wrong"));
            Assert.False(users.VerifyLogin(op, "wrong"));
            Assert.True(users.IsLockedOut(op));
            Assert.False(users.VerifyLogin(op, "secret"));

            Assert.True(users.DeleteUser("op"));
            // Deleting the admin account returns false.
            Assert.False(users.DeleteUser(UserManager.ADMIN_LOGINID));
        }
    }
}

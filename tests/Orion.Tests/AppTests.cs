using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;

namespace NorleRio.Orion.Tests
{
    [Collection("Orion")]
    public class AppTests
    {
        private readonly MainFormFixture _orion;

        public AppTests(MainFormFixture orion)
        {
            _orion = orion;
            _orion.Reset();
        }

        [Fact]
        public void Options_SavesItsSettings()
        {
            bool midnight = _orion.Run(() => Host.Settings.MidnightAs2400);
            _orion.WhenShown("ProgramOptions", f =>
            {
                MainFormFixture.Field<CheckBox>(f, "checkBox_MidnightAs2400").Checked = !midnight;
                MainFormFixture.Call(f, "button_OK_Click", null, EventArgs.Empty);
            });
            _orion.Press("ribbonButton_App_Options_Click");
            Assert.Equal(!midnight, _orion.Run(() => Host.Settings.MidnightAs2400));
        }

        [Fact]
        public void HelpAboutAndLicenceActivation_ReachTheRefusal()
        {
            bool about = false;
            _orion.WhenShown<HelpAboutForm>(f => { about = true; f.Close(); });
            _orion.Press("ribbonButton_App_Help_About_Click");
            Assert.True(about);

            _orion.WhenShown<LicenseActivationForm>(f =>
            {
                MainFormFixture.Field<TextBox>(f, "licenseNumberTextBox").Text = "123456789012345678";
                MainFormFixture.Call(f, "activateButton_Click", MainFormFixture.Field<Button>(f, "activateButton"), EventArgs.Empty);
                f.Close();
            });
            _orion.Press("ribbonButton_App_Activate_Click");
            Assert.Contains(_orion.Prompts, p => p.Contains("refuses"));
        }

        [Fact]
        public void CheckForUpdates_ReadsTheUpdateSourceOfTheSettings()
        {
            object checker = MainFormFixture.Field<object>(_orion.Main, "_appUpdateChecker");
            // The update folder's version list names no product: nothing newer than this installation.
            _orion.Run(() => MainFormFixture.Call(checker, "CheckOnlineUpdates", true, false));
            _orion.WaitUntil(() => !(bool)MainFormFixture.Property(checker, "InProcess"), "the update check");
            Assert.Equal("NoUpdates", _orion.Run(() => MainFormFixture.Property(checker, "CheckResult").ToString()));
        }
    }
}

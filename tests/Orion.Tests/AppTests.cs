/*
 * Exercises the application-menu commands of the running Orion main window through the shared
 * MainFormFixture. Each test queues dialog drivers with WhenShown, presses a ribbon handler with
 * Press, then reads host state back on the UI thread with Run. Drivers must be queued before the
 * press, because the fixture's timer hands each newly shown dialog to the first matching driver
 * and then drops that driver. Every Run clears the collected prompts, so assertions on Prompts see
 * only the message boxes of the latest step. Tests that change shared host state restore it in
 * finally blocks, because one application instance serves every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using Xunit;

namespace NorleRio.Orion.Tests
{
    /// <summary>
    /// Every test in the collection shares one MainFormFixture, so these tests drive the same
    /// application instance one after another.
    /// </summary>
    [Collection("Orion")]
    public class AppTests
    {
        private readonly MainFormFixture _orion;

        public AppTests(MainFormFixture orion)
        {
            _orion = orion;
            // Clears leftover drivers and queued answers, so a driver that an earlier test queued
            // but never used cannot capture this test's dialog.
            _orion.Reset();
        }

        [Fact]
        public void Options_SavesItsSettings()
        {
            // Reads the current value first, so the test flips it whatever state an earlier run
            // left and then expects the negation after OK.
            bool midnight = _orion.Run(() => Host.Settings.MidnightAs2400);
            // ProgramOptions is named by string and resolved as NorleRio.Orion.ProgramOptions,
            // since the test cannot reference that type directly.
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
            // The driver closes the About form; the flag proves the form was shown during the
            // press.
            _orion.WhenShown<HelpAboutForm>(f => { about = true; f.Close(); });
            _orion.Press("ribbonButton_App_Help_About_Click");
            Assert.True(about);

            // The activation handler is called with the activate button as sender; the refusal
            // appears as a message box whose text the fixture records, and the test only checks
            // that some prompt contains "refuses".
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
            // The update checker is a private field, so it is read by reflection and its method is
            // invoked on the UI thread.
            object checker = MainFormFixture.Field<object>(_orion.Main, "_appUpdateChecker");
            // The update folder's version list names no product: nothing newer than this installation.
            _orion.Run(() => MainFormFixture.Call(checker, "CheckOnlineUpdates", true, false));
            // CheckResult is read only after InProcess turns false; WaitUntil polls it through the
            // UI thread every 100 ms for up to 60 seconds.
            _orion.WaitUntil(() => !(bool)MainFormFixture.Property(checker, "InProcess"), "the update check");
            Assert.Equal("NoUpdates", _orion.Run(() => MainFormFixture.Property(checker, "CheckResult").ToString()));
        }

        [Fact]
        public void LanguageSwitch_AppliesTheChosenLanguage()
        {
            // Only English resources exist: a second language listed in the settings switches with the neutral resources.
            C1.Win.C1Ribbon.RibbonToggleButton german = _orion.Run(() =>
            {
                // Adds "de" to the settings' language list, then rebuilds the supported list and
                // the ribbon selections so a toggle button tagged "de" exists; First throws if
                // none was made.
                Host.Settings.GetLanguageList().SetProperty("de", "Deutsch");
                Host.InitializeSupportedLanguageList();
                MainFormFixture.Call(_orion.Main, "UpdateLanguageSelections");
                return MainFormFixture.Field<C1.Win.C1Ribbon.RibbonSplitButton>(_orion.Main, "ribbonSplitButton_Language").Items.OfType<C1.Win.C1Ribbon.RibbonToggleButton>().First(b => "de".Equals(b.Tag));
            });
            // Captures the tab caption before switching, so the later assertion can show it stays
            // the same under the neutral resources.
            string tab = _orion.Run(() => MainFormFixture.Field<C1.Win.C1Ribbon.RibbonTab>(_orion.Main, "ribbonTab_Properties").Text);
            try
            {
                // This Run clears Prompts, so Assert.Empty checks that the switch itself raised no
                // message box.
                _orion.Run(() => german.Pressed = true);
                Assert.Empty(_orion.Prompts);
                Assert.Equal("de", _orion.Run(() => Host.Language));
                Assert.Equal("Deutsch", _orion.Run(() => MainFormFixture.Field<C1.Win.C1Ribbon.RibbonSplitButton>(_orion.Main, "ribbonSplitButton_Language").Text));
                Assert.Equal(tab, _orion.Run(() => MainFormFixture.Field<C1.Win.C1Ribbon.RibbonTab>(_orion.Main, "ribbonTab_Properties").Text));
            }
            finally
            {
                // Switches back to English and removes "de" even when an assertion fails, so later
                // tests see the original language list and an English UI.
                _orion.Run(() => MainFormFixture.Field<C1.Win.C1Ribbon.RibbonToggleButton>(_orion.Main, "ribbonToggleButton_Lang_en").Pressed = true);
                _orion.Run(() => { Host.Settings.GetLanguageList().RemoveProperty("de"); Host.InitializeSupportedLanguageList(); });
            }
            Assert.Equal("en", _orion.Run(() => Host.Language));
        }

        [Fact]
        public void SecurityMode_UserManagement_LoginAndLogout()
        {
            // Closes open messages without saving before the security settings are changed.
            _orion.CloseAll();
            try
            {
                // Options: security on (the admin sets a password first), user management adds a user and edits her role.
                _orion.WhenShown<UserChangePasswordForm>(f => { Password(f, "newPasswordTextBox", "confirmPasswordTextBox", "admin1"); MainFormFixture.Call(f, "okButton_Click", null, EventArgs.Empty); });
                // Two UserEditorForm drivers are queued in order; the first shown editor (from
                // add) takes this one and the second (from edit) takes the role driver.
                _orion.WhenShown<UserEditorForm>(f =>
                {
                    MainFormFixture.Field<TextBox>(f, "loginIDTextBox").Text = "anna";
                    Password(f, "passwordTextBox", "confirmPasswordTextBox", "anna1");
                    MainFormFixture.Call(f, "checkAllButton_Click", null, EventArgs.Empty);
                    MainFormFixture.Call(f, "okButton_Click", null, EventArgs.Empty);
                });
                // The role is picked by index, so the combo box items must follow UserRoleEnum's
                // order.
                _orion.WhenShown<UserEditorForm>(f => { MainFormFixture.Field<ComboBox>(f, "userRoleComboBox").SelectedIndex = (int)UserRoleEnum.Administrator; MainFormFixture.Call(f, "okButton_Click", null, EventArgs.Empty); });
                _orion.WhenShown<UserManagementForm>(f =>
                {
                    MainFormFixture.Call(f, "addButton_Click", null, EventArgs.Empty);
                    MainFormFixture.Call(f, "editButton_Click", null, EventArgs.Empty);
                    f.Close();
                });
                _orion.WhenShown("ProgramOptions", f =>
                {
                    MainFormFixture.Field<CheckBox>(f, "checkBox_EnableSecurityMode").Checked = true;
                    MainFormFixture.Call(f, "button_UserMgmt_Click", null, EventArgs.Empty);
                    MainFormFixture.Call(f, "button_OK_Click", null, EventArgs.Empty);
                });
                _orion.Press("ribbonButton_App_Options_Click");
                // The joined prompts become the failure message and show which message boxes
                // appeared.
                Assert.True(UserManager.SecurityModeEnabled, string.Join(" | ", _orion.Prompts));
                Assert.Equal(UserRoleEnum.Administrator, _orion.Run(() => Host.UserManagerInstance.GetUser("anna").UserRole));
                Assert.Equal("Admin", _orion.Run(() => Host.User.LoginId));

                // Log out; the login refuses a wrong password, then logs the new user in.
                _orion.WhenShown<UserLoginForm>(f =>
                {
                    MainFormFixture.Field<TextBox>(f, "loginIDTextBox").Text = "anna";
                    MainFormFixture.Field<TextBox>(f, "passwordTextBox").Text = "wrong";
                    MainFormFixture.Call(f, "okButton_Click", null, EventArgs.Empty);
                    MainFormFixture.Field<TextBox>(f, "passwordTextBox").Text = "anna1";
                    MainFormFixture.Call(f, "okButton_Click", null, EventArgs.Empty);
                });
                _orion.Press("logoutRibbonButton_Click");
                // Exactly two message boxes are expected during the logout press, one of them the
                // refusal of the wrong password.
                Assert.Equal(2, _orion.Prompts.Count);
                Assert.Equal("anna", _orion.Run(() => Host.User.LoginId));

                // Security off again: the admin confirms with the password.
                _orion.WhenShown<UserLoginForm>(f => { MainFormFixture.Field<TextBox>(f, "passwordTextBox").Text = "admin1"; MainFormFixture.Call(f, "okButton_Click", null, EventArgs.Empty); });
                // The UserLoginForm driver queued just before supplies the admin password when
                // turning security off asks for it.
                _orion.WhenShown("ProgramOptions", f =>
                {
                    MainFormFixture.Field<CheckBox>(f, "checkBox_EnableSecurityMode").Checked = false;
                    MainFormFixture.Call(f, "button_OK_Click", null, EventArgs.Empty);
                });
                _orion.Press("ribbonButton_App_Options_Click");
                Assert.False(UserManager.SecurityModeEnabled, string.Join(" | ", _orion.Prompts));
            }
            finally
            {
                // Turns security mode off and clears the logged-in user on the UI thread even
                // after a failure, so later tests start without a login.
                _orion.Run(() => { Host.UserManagerInstance.EnableSecurityMode(false, false); Host.User = null; });
            }
        }

        private static void Password(Form f, string box, string confirm, string password)
        {
            // The chained assignment gives both boxes the same text, so they always match.
            MainFormFixture.Field<TextBox>(f, box).Text = MainFormFixture.Field<TextBox>(f, confirm).Text = password;
        }
    }
}

/*
 * Checks a security-mode logout from operator mode. The user has the return-to-design-mode
 * feature, logs out and cancels the login. Operator mode must then close with the Exit selection
 * after exactly one login prompt. Setup runs on the UI thread, drivers press the logout and cancel
 * buttons, and the dialog runs asynchronously so the test thread can time out. The finally block
 * switches security mode off again and clears the user.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.UI.Tests
{
    [Collection("Orion UI")]
    public class OperatorModeTests
    {
        private readonly UiFixture _ui;

        public OperatorModeTests(UiFixture ui)
        {
            _ui = ui;
        }

        [Fact]
        public void LogoutWithACancelledLoginReturnsToDesignModeWhenTheUserMay()
        {
            // Security mode, an operator who may return to design mode logs out and cancels the login.
            _ui.Run(() =>
            {
                // GetUser is tried first so that a later run in the same host process does not
                // create the user a second time.
                UserModel carl = Host.UserManagerInstance.GetUser("carl") ??
                    Host.UserManagerInstance.CreateUser(UserRoleEnum.User, "carl", "carl", "carl1", new[] { UserFeatureEnum.OperatorModeReturnToDesignMode });
                Host.UserManagerInstance.EnableSecurityMode(true, true);
                Host.User = carl;
            });
            int logins = 0;
            _ui.WhenShown<LogOutForm>(f => UiFixture.Field<Button>(f, "logoutButton").PerformClick());
            _ui.WhenShown<UserLoginForm>(f => { logins++; UiFixture.Field<Button>(f, "cancelButton").PerformClick(); });
            try
            {
                // BeginInvoke is used instead of Run because ShowDialog blocks until operator mode
                // closes. Waiting on the handle with a timeout lets the test fail instead of
                // hanging.
                IAsyncResult shown = _ui.MainWindow.BeginInvoke((Func<LogOutForm.LogOutUserSelectEnum>)(() =>
                {
                    using (OperatorMode mode = new OperatorMode())
                    {
                        mode.SetData(null);
                        // Once the form is shown, its private logout click handler is bound by
                        // reflection and posted, so it runs inside the dialog's message loop.
                        mode.Shown += (s, e) => mode.BeginInvoke((EventHandler)Delegate.CreateDelegate(typeof(EventHandler), mode,
                            typeof(OperatorMode).GetMethod("button_Logout_Click", BindingFlags.Instance | BindingFlags.NonPublic)), mode, EventArgs.Empty);
                        mode.ShowDialog(_ui.MainWindow);
                        return mode.UserLogoutSelection;
                    }
                }));
                // The failure message carries the login count and every prompt seen, to show where
                // the flow stopped.
                Assert.True(shown.AsyncWaitHandle.WaitOne(60000), "Operator mode is still open after " + logins + " login; " + string.Join(" | ", _ui.Prompts));
                Assert.Equal(LogOutForm.LogOutUserSelectEnum.Exit, (LogOutForm.LogOutUserSelectEnum)_ui.MainWindow.EndInvoke(shown));
                Assert.Equal(1, logins);
            }
            finally
            {
                // Restores security mode off and no current user so later tests in the shared host
                // start from the usual state.
                _ui.Run(() => { Host.UserManagerInstance.EnableSecurityMode(false, true); Host.User = null; });
            }
        }
    }
}

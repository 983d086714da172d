/*
 * Drives the user-management window from start to finish. A handler is registered with the fixture
 * so that, when the user editor appears, it fills in the editor and confirms it. Then, inside the
 * fixture's Run, the test opens the management form, sorts the list through its non-public
 * column-click handler and presses Add. Row texts are copied out before the form closes, and the
 * test checks that no prompt was recorded and that the new login's row shows its role description.
 */
using System.Linq;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.UI.Tests
{
    [Collection("Orion UI")]
    public class UserManagementTests
    {
        private readonly UiFixture _ui;

        public UserManagementTests(UiFixture ui)
        {
            _ui = ui;
        }

        [Fact]
        public void UserAddedWhileTheListIsSortedByRoleGetsItsRow()
        {
            // The handler has to be registered before Add is pressed, because that click opens the
            // editor; both password boxes get the same text so the confirmation matches.
            _ui.WhenShown<UserEditorForm>(f =>
            {
                UiFixture.Field<TextBox>(f, "loginIDTextBox").Text = "bert";
                UiFixture.Field<TextBox>(f, "passwordTextBox").Text = UiFixture.Field<TextBox>(f, "confirmPasswordTextBox").Text = "bert1";
                UiFixture.Field<Button>(f, "okButton").PerformClick();
            });
            string[][] rows = _ui.Run(() =>
            {
                using (UserManagementForm form = new UserManagementForm())
                {
                    form.Show(_ui.MainWindow);
                    ListView list = UiFixture.Field<ListView>(form, "userListView");
                    // Column index 1 is the column the final assertion reads as the role, so the
                    // list is already sorted when the new row is added.
                    typeof(UserManagementForm).GetMethod("userListView_ColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(form, new object[] { list, new ColumnClickEventArgs(1) });
                    UiFixture.Field<Button>(form, "addButton").PerformClick();
                    // The rows are copied into plain strings before Close, so the assertions do
                    // not depend on the list once the form has been closed and disposed.
                    string[][] shown = list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
                    form.Close();
                    return shown;
                }
            });

            Assert.Empty(_ui.Prompts);
            UserModel bert = Host.UserManagerInstance.GetUser("bert");
            Assert.Contains(rows, r => r[0] == "bert" && r[1] == UserModel.GetUserRoleDescription(bert.UserRole));
        }
    }
}

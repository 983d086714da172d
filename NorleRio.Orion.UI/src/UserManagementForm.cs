/*
 * Lists the users known to Host's user manager and lets an operator add, edit or delete them, or
 * change a password, through dialogs. Each list item carries its UserModel in Tag, and rows are
 * found by case-insensitive login ID. After an add, edit or delete, the list is patched in place
 * rather than reloaded, and a row is then reselected, which raises SelectedIndexChanged and
 * refreshes the buttons. Admin users can have their password changed but cannot be edited or
 * deleted. Clicking a column header sorts by that column, and repeated clicks toggle the
 * direction.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using C1.Win.C1Command;

namespace NorleRio.Orion.UI
{
    public partial class UserManagementForm : OrionFormBase
    {
        /// <summary>
        /// Holds the sort column as a 1-based index whose sign gives the direction. The initial
        /// int.MaxValue is out of range, so no sort is applied until a header is clicked.
        /// </summary>
        private int _lastClickedColumn = int.MaxValue;

        public UserManagementForm()
        {
            InitializeComponent();
        }

        private void UserManagementForm_Load(object sender, EventArgs e)
        {
            LoadUserList();
        }

        private void mainTableLayoutPanel_SizeChanged(object sender, EventArgs e)
        {
            // Column widths are refitted only while the list is shown.
            if (userListView.Visible) {
                GeneralUtility.AutoResizeListViewColumns(userListView, 2);
            }
        }


        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog. The list changes only when AddDataUI reports
            // confirmation, and the new row is then selected by login ID.
            using (UserEditorForm dlg = new UserEditorForm()) {
                UserModel user = null;
                if (dlg.AddDataUI(this)) {
                    user = dlg.GetData() as UserModel;
                    AddUserItem(user);
                    SelectUserItem(user.LoginId);
                }
            }
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            UserModel user = GetSelectedUser();
            if (user != null) {
                // Double-click also routes here, so admin users are skipped the same way as when
                // the button is disabled.
                if (user.IsAdmin == false) {
                    using (UserEditorForm dlg = new UserEditorForm()) {
                        dlg.SetData(user);
                        if (dlg.EditDataUI(this, null)) {
                            user = dlg.GetData() as UserModel;
                            UpdateUserItem(user);
                            SelectUserItem(user.LoginId);
                        }
                    }
                }
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            UserModel user = GetSelectedUser();
            if (user != null) {
                if (user.IsAdmin == false) {
                    if (GeneralUtility.YesToPrompt(this,
                            ThisUtils.GetResourceString("USERMGMT_WARNING_DELETELOGINID", user.LoginId), false, null)) {
                        try {
                            // The user is removed from the manager first, and the row goes only if
                            // that succeeds. The same position is then reselected with clamping;
                            // for example, deleting the last of 5 rows at index 4 selects index 3.
                            Host.UserManagerInstance.DeleteUser(user.LoginId);
                            int index = DeleteUserItem(user.LoginId);
                            SelectUserItem(index);
                        } catch (Exception ex) {
                            GeneralUtility.ShowError(this, ex.Message, null);
                        }
                    }
                }
            }
        }

        private void changePasswordButton_Click(object sender, EventArgs e)
        {
            UserModel user = GetSelectedUser();
            if (user != null) {
                using (UserChangePasswordForm dlg = new UserChangePasswordForm()) {
                    // Unlike edit and delete, this is allowed for admin users too.
                    dlg.SelectDataUI(this, user, true, false);
                }
            }
        }

        private void userListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }


        private void userListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Hit-testing ignores double-clicks on empty space below the rows.
            ListViewHitTestInfo info = userListView.HitTest(e.Location);
            if (info.Item != null) {
                editButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Trace: the first click on column 0 gives 1, ascending; clicking it again gives -1,
        /// descending; a third click gives 1 again; clicking column 2 then gives 3, ascending. With
        /// null args the current sort is reapplied without toggling.
        /// </summary>
        private void userListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            int newClickedColumn = -1;
            if (e != null) {
                newClickedColumn = e.Column + 1;
                if (_lastClickedColumn == newClickedColumn || _lastClickedColumn == -newClickedColumn)
                    _lastClickedColumn = -_lastClickedColumn;
                else
                    _lastClickedColumn = newClickedColumn;
            }

            newClickedColumn = Math.Abs(_lastClickedColumn);
            if (1 <= newClickedColumn && newClickedColumn <= userListView.Columns.Count) {
                bool increasing = _lastClickedColumn > 0;
                // Assigning ListViewItemSorter sorts the list at once.
                userListView.ListViewItemSorter = new UserListItemComparer(newClickedColumn - 1, increasing);

                //Update header sort order arrow image
                User32Api.SetListViewSortOrder(userListView, newClickedColumn - 1,
                    increasing ? SortOrder.Ascending : SortOrder.Descending);
            }
        }

        /// <summary>
        /// Edit and delete need a selected non-admin user; change password needs only a selection.
        /// </summary>
        private void UpdateControlStatus()
        {
            UserModel user = GetSelectedUser();

            editButton.Enabled = user != null && user.IsAdmin == false;
            deleteButton.Enabled = user != null && user.IsAdmin == false;
            changePasswordButton.Enabled = (user != null);
        }

        private void LoadUserList()
        {
            // Columns are created only once, so a second load does not duplicate them.
            if (userListView.Columns.Count == 0) {
                userListView.Columns.Add(ThisUtils.GetResourceString("USERMGMT_COL_LOGINID"));
                userListView.Columns.Add(ThisUtils.GetResourceString("USERMGMT_COL_USERROLE"));
                userListView.Columns.Add(ThisUtils.GetResourceString("USERMGMT_COL_ENABLEDFEATURES"));
            }

            foreach (UserModel user in Host.UserManagerInstance.GetUserList()) {
                // Features are loaded before display because the third column shows them.
                Host.UserManagerInstance.LoadUserFeatures(user);
                ListViewItem lvi = new ListViewItem();
                userListView.Items.Add(lvi);
                UpdateUserItemData(lvi, user);
            }

            // Selecting the first row raises SelectedIndexChanged; an empty list calls the handler
            // directly so the buttons still get disabled.
            if (userListView.Items.Count > 0)
                userListView.Items[0].Selected = true;
            else
                userListView_SelectedIndexChanged(null, null);

            GeneralUtility.AutoResizeListViewColumns(userListView, 2);
        }

        private UserModel GetSelectedUser()
        {
            UserModel user = null;
            if (userListView.SelectedItems.Count > 0) {
                user = userListView.SelectedItems[0].Tag as UserModel;
            }
            return user;
        }

        /// <summary>
        /// Returns the first row whose Tag login matches, ignoring case, or null if there is none.
        /// </summary>
        private ListViewItem GetUserItem(string loginID)
        {
            ListViewItem lvi = null;

            UserModel user2;
            foreach (ListViewItem item in userListView.Items) {
                user2 = item.Tag as UserModel;
                if (loginID.Equals(user2.LoginId, StringComparison.OrdinalIgnoreCase)) {
                    lvi = item;
                    break;
                }
            }
            return lvi;
        }

        private ListViewItem AddUserItem(UserModel user)
        {
            // An existing row with the same login is reused, so adding never duplicates a user.
            ListViewItem lvi = GetUserItem(user.LoginId);
            if (lvi == null) {
                lvi = new ListViewItem();
                UpdateUserItemData(lvi, user);
                userListView.Items.Add(lvi);
            }
            UpdateUserItemData(lvi, user);

            return lvi;
        }

        private void UpdateUserItem(UserModel user)
        {
            ListViewItem lvi = GetUserItem(user.LoginId);
            if (lvi != null) {
                UpdateUserItemData(lvi, user);
            }
        }

        /// <summary>
        /// Returns the removed row's former index, or -1 if no row matched.
        /// </summary>
        private int DeleteUserItem(string loginID)
        {
            int index = -1;

            ListViewItem lvi = GetUserItem(loginID);
            if (lvi != null) {
                index = lvi.Index;
                userListView.Items.Remove(lvi);
            }

            return index;
        }

        private void UpdateUserItemData(ListViewItem lvi, UserModel user)
        {
            lvi.Text = user.LoginId;
            // Padding to three subitems keeps indexes 1 and 2 valid for new rows and for the
            // comparer.
            while (lvi.SubItems.Count < 3) {
                lvi.SubItems.Add(string.Empty);
            }

            lvi.SubItems[1].Text = UserModel.GetUserRoleDescription(user.UserRole);
            lvi.SubItems[2].Text = UserModel.GetAllUserFeatureDescription(user.UserFeatures, ", ");
            // Tag is what GetSelectedUser and GetUserItem read back.
            lvi.Tag = user;
        }

        private void SelectUserItem(string loginID)
        {
            ListViewItem lvi = GetUserItem(loginID);
            if (lvi != null) {
                lvi.Selected = true;
                userListView.EnsureVisible(lvi.Index);
            }
        }

        private void SelectUserItem(int index)
        {
            // Out-of-range indexes are clamped to the first or last row; an empty list selects
            // nothing.
            if (userListView.Items.Count > 0) {
                if (index < 0) index = 0;
                if (index >= userListView.Items.Count) index = userListView.Items.Count - 1;

                userListView.Items[index].Selected = true;
                userListView.EnsureVisible(index);
            }
        }

        /// <summary>
        /// Compares the text in one column, ignoring case, and negates the result for descending
        /// order. A null on either side compares as equal.
        /// </summary>
        internal class UserListItemComparer : IComparer
        {
            private int col;
            private bool _increasing;

            public UserListItemComparer()
            {
                col = 0;
                _increasing = true;
            }

            public UserListItemComparer(int column, bool increasing)
            {
                col = column;
                _increasing = increasing;
            }

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                    return (0);

                int result = 0;
                result = String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text, true);

                if (!_increasing)
                    result = -result;

                return result;
            }
        }

    }
}

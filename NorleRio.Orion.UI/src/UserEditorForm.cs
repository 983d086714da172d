/*
 * Edits one user login in a modal dialog: a caller passes the user to SetData, then opens the
 * dialog through AddDataUI or EditDataUI, and reads the result from GetData. On Load the form
 * fills the role combo box, copies the user into the controls, builds the feature checklist from
 * the four setting group checkboxes, and enables controls by role and mode. Changing a group
 * checkbox rebuilds the checklist but keeps the features that were checked. Checking items keeps
 * Administration and its three sub-features consistent. On OK, GetUIData validates the input and
 * then updates or creates the user through Host.UserManagerInstance; the dialog closes only when
 * that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class UserEditorForm : OrionFormBase, IDataEditorUI
    {
        public UserEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by AddDataUI or EditDataUI before the dialog is shown. When true, the login and
        /// password fields are disabled and OK updates the user instead of creating one.
        /// </summary>
        bool _isEdit = false;
        /// <summary>
        /// SetData copies into this instance rather than replacing it. In add mode, GetUIData
        /// replaces it with the object returned by CreateUser, and GetData then returns that
        /// object.
        /// </summary>
        UserModel _user = new UserModel();

        private void UserEditorForm_Load(object sender, EventArgs e)
        {
            // The combo items must exist before SetUIData assigns SelectedIndex, or that
            // assignment would be out of range.
            InitializeUI();
            SetUIData();
        }

        private void userRoleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index is cast straight to the enum, so the order in which InitializeUI
            // adds items must follow the enum's numeric order. SetUIData's assignment of
            // SelectedIndex also raises this handler while the form loads.
            UserRoleEnum newUserRole = (UserRoleEnum)userRoleComboBox.SelectedIndex;
            SelectUserRoleDefaultFeatures(newUserRole);
            UpdateUIControlStatus();
        }

        private void coPilotCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // While code is assigning the group checkboxes, rebuilding is skipped; SetUIData
            // rebuilds once at the end.
            if (_loadingData) return;
            // LoadFeatureList clears every item, so the checked features are saved first and
            // reapplied afterwards. Features still in the list stay checked, and newly added ones
            // start unchecked.
            IList<UserFeatureEnum> selectedFeatures = GetUIData_SelectedFeatures();
            LoadFeatureList();
            SetUIData_SelectedFeatures(selectedFeatures);
        }

        private void soloPilotCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // All four group checkboxes share the same rebuild-and-restore handling.
            coPilotCheckBox_CheckedChanged(sender, e);
        }

        private void cijCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            coPilotCheckBox_CheckedChanged(sender, e);
        }

        private void jetlineCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            coPilotCheckBox_CheckedChanged(sender, e);
        }

        private void featureListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // e.Item is null when LoadFeatureList found no Administration item; only the control
            // status is refreshed then.
            if (e.Item != null)
            {
                UserFeatureEnum feature = (UserFeatureEnum)e.Item.Tag;

                // These three features depend on Administration.
                UserFeatureEnum[] subFeatures = new UserFeatureEnum[] {
                    UserFeatureEnum.ArtworkEditor,
                    UserFeatureEnum.SystemSettingEditor,
                    UserFeatureEnum.UserLoginEditor
                };
                // Unchecking Administration unchecks each sub-feature and grays it. Checking
                // Administration gives the sub-features back its own text color. The graying only
                // changes the look; the items can still be clicked.
                if (feature == UserFeatureEnum.Administration)
                {
                    foreach (ListViewItem item in featureListView.Items)
                    {
                        if (Array.IndexOf(subFeatures, (UserFeatureEnum)item.Tag) < 0)
                            continue;
                        if (e.Item.Checked)
                        {
                            item.ForeColor = e.Item.ForeColor;
                        }
                        else
                        {
                            item.Checked = false;
                            item.ForeColor = Color.Gray;
                        }
                    }
                }
                else if (Array.IndexOf(subFeatures, feature) >= 0
                    && e.Item.Checked)
                {
                    // Checking a sub-feature checks Administration, which raises this handler
                    // again for Administration and restores the sub-feature colors. Example:
                    // checking ArtworkEditor while Administration is unchecked leaves all three
                    // sub-features in normal color.
                    foreach (ListViewItem item in featureListView.Items)
                    {
                        if ((UserFeatureEnum)item.Tag == UserFeatureEnum.Administration
                            && !item.Checked)
                        {
                            item.Checked = true;
                        }
                    }
                }
            }

            UpdateUIControlStatus();
        }

        private void checkAllButton_Click(object sender, EventArgs e)
        {
            // Each assignment raises ItemChecked, so the Administration rule applies here too.
            // Checking none also unchecks Administration and grays its sub-features.
            foreach (ListViewItem item in featureListView.Items)
            {
                item.Checked = true;
            }
        }

        private void checkNoneButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in featureListView.Items)
            {
                item.Checked = false;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // On failure, GetUIData shows the error and focuses the offending field, and the
            // dialog stays open.
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Cancel, so ShowDialog returns Cancel
            // here.
            Close();
        }

        private void InitializeUI()
        {
            // The position of each item is its UserRoleEnum value wherever SelectedIndex is read
            // or set.
            userRoleComboBox.Items.Add(UserModel.GetUserRoleDescription(UserRoleEnum.EquipmentAdministrator));
            userRoleComboBox.Items.Add(UserModel.GetUserRoleDescription(UserRoleEnum.Administrator));
            userRoleComboBox.Items.Add(UserModel.GetUserRoleDescription(UserRoleEnum.User));
        }

        private void LoadFeatureList()
        {
            // Builds the union of the common features and the features of each checked group,
            // adding only features not already listed, in first-seen order. A feature found in two
            // group lists appears once.
            List<UserFeatureEnum> featureList = new List<UserFeatureEnum>();
            featureList.AddRange(UserModel.CommonFeatureList);
            if (coPilotCheckBox.Checked)
            {
                foreach (UserFeatureEnum feature in UserModel.CoPilotSettingFeatureList)
                {
                    if (featureList.IndexOf(feature) < 0)
                        featureList.Add(feature);
                }
            }
            if (soloPilotCheckBox.Checked)
            {
                foreach (UserFeatureEnum feature in UserModel.SoloPilotSettingFeatureList)
                {
                    if (featureList.IndexOf(feature) < 0)
                        featureList.Add(feature);
                }
            }
            if (cijCheckBox.Checked)
            {
                foreach (UserFeatureEnum feature in UserModel.CIJSettingFeatureList)
                {
                    if (featureList.IndexOf(feature) < 0)
                        featureList.Add(feature);
                }
            }
            if (jetlineCheckBox.Checked)
            {
                foreach (UserFeatureEnum feature in UserModel.JetlineSettingFeatureList)
                {
                    if (featureList.IndexOf(feature) < 0)
                        featureList.Add(feature);
                }
            }
            featureListView.Items.Clear();
            ListViewItem firstItem = null;
            foreach (UserFeatureEnum feature in featureList)
            {
                ListViewItem item = new ListViewItem();
                item.Text = UserModel.GetUserFeatureDescription(feature);
                item.Tag = feature;
                // After the loop, firstItem is the Administration item, or null if the list has
                // none.
                if (feature == UserFeatureEnum.Administration) firstItem = item;
                featureListView.Items.Add(item);
            }

            // Raises the check handler for Administration by hand. Because rebuilt items start
            // unchecked, this grays the sub-features until their checks are restored.
            ItemCheckedEventArgs ea = new ItemCheckedEventArgs(firstItem);
            this.featureListView_ItemChecked(null, ea);
        }

        private IList<UserFeatureEnum> GetUIData_SelectedFeatures()
        {
            List<UserFeatureEnum> features = new List<UserFeatureEnum>();
            foreach (ListViewItem item in featureListView.CheckedItems)
            {
                features.Add((UserFeatureEnum)item.Tag);
            }
            return features;
        }

        private void SetUIData_SelectedFeatures(IList<UserFeatureEnum> selectedFeatures)
        {
            try
            {
                foreach (ListViewItem item in featureListView.Items)
                {
                    // A null list checks every item; an empty list unchecks them all. Each
                    // assignment raises ItemChecked, so the Administration rule runs in list
                    // order.
                    item.Checked = selectedFeatures == null || selectedFeatures.IndexOf((UserFeatureEnum)item.Tag) >= 0;
                }
            }
            catch { }
        }

        private void UpdateUIControlStatus()
        {
            // In edit mode the login ID and password are fixed, so passwords cannot be changed in
            // this dialog.
            loginIDLabel.Enabled = !_isEdit;
            loginIDTextBox.Enabled = !_isEdit;
            passwordTextBox.Enabled = !_isEdit;
            confirmPasswordTextBox.Enabled = !_isEdit;

            // Equipment administrators get every feature, so the checklist and the group
            // checkboxes are locked for that role.
            featureListView.Enabled =
            jetlineCheckBox.Enabled =
            cijCheckBox.Enabled =
            soloPilotCheckBox.Enabled =
            coPilotCheckBox.Enabled =
                userRoleComboBox.SelectedIndex != (int)UserRoleEnum.EquipmentAdministrator;
        }

        private void SelectUserRoleDefaultFeatures(UserRoleEnum userRole)
        {
            // For an equipment administrator, all four groups are checked with _loadingData set,
            // which stops each change from rebuilding the list, and then every listed item is
            // checked. Other roles keep their current selection.
            if (userRoleComboBox.SelectedIndex == (int)UserRoleEnum.EquipmentAdministrator)
            {
                _loadingData = true;
                coPilotCheckBox.Checked = true;
                soloPilotCheckBox.Checked = true;
                cijCheckBox.Checked = true;
                jetlineCheckBox.Checked = true;
                SetUIData_SelectedFeatures(null);
                _loadingData = false;
            }
        }

        /// <summary>
        /// True while code assigns the group checkboxes, which tells the CheckedChanged handlers to
        /// skip rebuilding.
        /// </summary>
        bool _loadingData = false;
        private void SetUIData()
        {
            _loadingData = true;

            loginIDTextBox.Text = _user.LoginId;
            userRoleComboBox.SelectedIndex = (int)_user.UserRole;
            // New users start with all four groups checked; an edited user's groups come from
            // their enabled features.
            coPilotCheckBox.Checked = _isEdit ? _user.IsFeatureEnabled(UserFeatureEnum.CoPilotSetting) : true;
            soloPilotCheckBox.Checked = _isEdit ? _user.IsFeatureEnabled(UserFeatureEnum.SoloPilotSetting) : true;
            cijCheckBox.Checked = _isEdit ? _user.IsFeatureEnabled(UserFeatureEnum.CIJSetting) : true;
            jetlineCheckBox.Checked = _isEdit ? _user.IsFeatureEnabled(UserFeatureEnum.JetlineSetting) : true;
            _loadingData = false;

            // Equipment administrators get every item checked; other users get their stored
            // features.
            LoadFeatureList();
            if (_user.UserRole == UserRoleEnum.EquipmentAdministrator)
                SetUIData_SelectedFeatures(null);
            else
                SetUIData_SelectedFeatures(_user.UserFeatures);
            UpdateUIControlStatus();
        }

        private bool GetUIData(bool displayError)
        {
            Control ctlFocus = null;
            try
            {
                // The login ID is trimmed but the password is not, so spaces in a password count.
                string loginId = loginIDTextBox.Text.Trim();
                string password = passwordTextBox.Text;
                // Checks run only for new users, in this order: empty login ID, then mismatched
                // passwords, then empty password. Example: when both passwords are empty they
                // match, the blank check fails, and focus goes to the confirmation box.
                if (!_isEdit)
                {
                    if (string.IsNullOrEmpty(loginId))
                    {
                        ctlFocus = loginIDTextBox;
                        throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_LOGINID"));
                    }
                    string confirmPassword = confirmPasswordTextBox.Text;
                    if (password != confirmPassword)
                    {
                        ctlFocus = confirmPasswordTextBox;
                        throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_PWDNOTMATCH"));
                    }
                    if (string.IsNullOrEmpty(password))
                    {
                        ctlFocus = confirmPasswordTextBox;
                        throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_BLANKNEWPWD"));
                    }
                }

                // role and feature
                UserRoleEnum userRole = (UserRoleEnum)userRoleComboBox.SelectedIndex;
                List<UserFeatureEnum> features = null;
                // The feature list holds the group markers followed by the checked checklist
                // features. Example: CoPilot and CIJ checked plus two list items gives
                // CoPilotSetting, CIJSetting, item one, item two.
                if (userRole != UserRoleEnum.EquipmentAdministrator)
                {
                    features = new List<UserFeatureEnum>();
                    if (coPilotCheckBox.Checked)
                        features.Add(UserFeatureEnum.CoPilotSetting);
                    if (soloPilotCheckBox.Checked)
                        features.Add(UserFeatureEnum.SoloPilotSetting);
                    if (cijCheckBox.Checked)
                        features.Add(UserFeatureEnum.CIJSetting);
                    if (jetlineCheckBox.Checked)
                        features.Add(UserFeatureEnum.JetlineSetting);
                    features.AddRange(GetUIData_SelectedFeatures());
                    _user.UserFeatures = features.ToArray();
                }
                else
                {
                    // An equipment administrator is saved with an empty feature list.
                    features = new List<UserFeatureEnum>();
                }

                if (_isEdit)
                {
                    _user.UserRole = userRole;
                    _user.UserFeatures = features.ToArray();
                    Host.UserManagerInstance.UpdateUser(_user);
                }
                else
                {
                    // loginId is passed as both the second and third arguments of CreateUser.
                    _user = Host.UserManagerInstance.CreateUser(userRole, loginId, loginId, password, features.ToArray());
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from UpdateUser or CreateUser, is reported with its
                // message. Focus moves only for the validation failures that set ctlFocus.
                if (displayError)
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
                if (ctlFocus != null && ctlFocus.CanFocus) ctlFocus.Focus();
                return false;
            }
        }

        public void SetData(object data)
        {
            UserModel user = data as UserModel;
            // If data is null or not a UserModel, _user keeps its default values.
            if (user != null) _user.CopyDataFrom(user);
        }

        public object GetData()
        {
            return _user;
        }

        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            // Must be set before ShowDialog, because the Load handler reads it.
            _isEdit = false;
            DialogResult result = ShowDialog(parent);
            this.Close();
            return result == DialogResult.OK;
        }

        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            _isEdit = true;
            DialogResult result = ShowDialog(parent);
            this.Close();
            return result == DialogResult.OK;
        }
    }
}

/*
 * Shows a modal dialog that changes one user's password. SelectDataUI passes its arguments to
 * SetData, which stores the user and two flags. SetData must run before the form loads, because
 * the Load handler reads the user's login ID. OK runs GetUIData, which checks the entries in a
 * fixed order and stops at the first failure: it shows the error, focuses the offending box and
 * keeps the dialog open. Only when every check passes is the new password set on the user and
 * stored through the user manager, and the dialog closes with OK. GetData then returns that same
 * user object.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Change a user's password: SelectDataUI(parent, user, skip the current password, new password required).
    /// The new password is stored through the user manager; GetData gives the user.
    /// </summary>
    public partial class UserChangePasswordForm : OrionFormBase, IDataSelectorUI
    {
        /// <summary>
        /// Must hold a user before the form loads. Both Load and GetUIData use it without a null
        /// check.
        /// </summary>
        private UserModel _user = null;
        /// <summary>
        /// When true, the current password box is disabled and is neither checked nor compared with
        /// the new password.
        /// </summary>
        private bool _skipOldPassword = false;
        /// <summary>
        /// When false, a blank new password passes validation and is stored as given.
        /// </summary>
        private bool _newPasswordRequired = false;

        public UserChangePasswordForm()
        {
            InitializeComponent();
        }

        private void UserChangePasswordForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            loginIDTextBox.Text = _user.LoginId;
            // One chained assignment, so the label and the box are always enabled or disabled
            // together.
            oldPasswordLabel.Enabled = oldPasswordTextBox.Enabled = !_skipOldPassword;
            ActiveControl = _skipOldPassword ? newPasswordTextBox : oldPasswordTextBox;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// The first failing check throws its resource message and records the control to focus.
        /// The catch turns the failure into false, so nothing is stored. Confirmation is checked
        /// before blankness: a blank new password with a non-blank confirmation reports the
        /// mismatch, not the blank.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control ctlFocus = null;
            try
            {
                if (!_skipOldPassword)
                {
                    // A blank entry is only an error when the user has a password. For a user
                    // without one, the blank text goes on to VerifyPassword.
                    if (!_user.IsEmptyPassword() && string.IsNullOrEmpty(oldPasswordTextBox.Text))
                    {
                        ctlFocus = oldPasswordTextBox;
                        throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_BLANKPWD"));
                    }
                    if (!_user.VerifyPassword(oldPasswordTextBox.Text))
                    {
                        ctlFocus = oldPasswordTextBox;
                        throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_PWDNOTMATCH"));
                    }
                }

                string password = newPasswordTextBox.Text;
                if (password != confirmPasswordTextBox.Text)
                {
                    ctlFocus = confirmPasswordTextBox;
                    throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_NEWPWDNOTMATCH"));
                }
                if (_newPasswordRequired && string.IsNullOrEmpty(password))
                {
                    ctlFocus = newPasswordTextBox;
                    throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_BLANKNEWPWD"));
                }
                // Refuses a new password that already verifies as the current one. This check is
                // skipped together with the current password check.
                if (!_skipOldPassword && _user.VerifyPassword(password))
                {
                    ctlFocus = newPasswordTextBox;
                    throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_PWDNOCHANGE"));
                }

                // If UpdateUser throws, the catch reports its message and the dialog stays open.
                _user.SetPassword(password);
                Host.UserManagerInstance.UpdateUser(_user);
                return true;
            }
            catch (Exception ex)
            {
                if (displayError)
                    GeneralUtility.ShowError(this, ex.Message, null);
                // A disabled box cannot take focus, so focus is only moved when CanFocus is true.
                if (ctlFocus != null && ctlFocus.CanFocus) ctlFocus.Focus();
                return false;
            }
        }

        #region IDataSelectorUI

        public void SetData(object args)
        {
            object[] parmList = args as object[];
            // Lets a caller pass a single UserModel instead of an array.
            if (parmList == null) parmList = new object[] { args };
            _user = parmList[0] as UserModel;
            // A missing or non-bool second or third item gives false. For example, { user, true }
            // skips the current password and does not require a new one.
            _skipOldPassword = parmList.Length > 1 && parmList[1] is bool && (bool)parmList[1];
            _newPasswordRequired = parmList.Length > 2 && parmList[2] is bool && (bool)parmList[2];
        }

        public object GetData()
        {
            return _user;
        }

        /// <summary>
        /// Argument order: the user, then whether to skip the current password, then whether a new
        /// password is required. Returns true only when OK closed the dialog.
        /// </summary>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            SetData(args);
            DialogResult result = ShowDialog(parent);
            Close();
            return result == DialogResult.OK;
        }

        #endregion
    }
}

/*
 * Shows a login dialog that checks a login ID and password against the user manager. SetData takes
 * an optional user to preload, whether that login ID is locked, and operator mode, which keeps the
 * dialog on top. OK runs GetUIData. It trims the ID, looks the user up and verifies the password.
 * On success it stores the found user, which GetData returns. On failure it shows the error and
 * keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// User login: SelectDataUI(parent, user to preload, login id fixed to that user, operator mode); GetData gives the logged-in user.
    /// </summary>
    public partial class UserLoginForm : OrionFormBase, IDataSelectorUI
    {
        /// <summary>
        /// Before the dialog is shown this is the preloaded user; after a successful OK it is the
        /// verified user. After Cancel, GetData still returns the preloaded user, or null.
        /// </summary>
        private UserModel _user = null;
        /// <summary>
        /// Locks the login box only when a user was also given; see the Load handler.
        /// </summary>
        private bool _fixedUser = false;
        private bool _operatorMode = false;

        public UserLoginForm()
        {
            InitializeComponent();
        }

        private void UserLoginForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            // in operator mode the operator screen fills the display, so the login stays above it
            TopMost = _operatorMode;

            // With no preloaded user the box starts empty and the ID box keeps focus.
            loginIDTextBox.Text = (_user != null) ? _user.LoginId : string.Empty;
            loginIDTextBox.ReadOnly = _fixedUser && _user != null;
            // When an ID is already filled in, typing starts in the password box.
            if (loginIDTextBox.Text.Length > 0)
                ActiveControl = passwordTextBox;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private bool GetUIData(bool displayError)
        {
            Control ctlFocus = null;
            try
            {
                // Only the ID is trimmed; the password is passed exactly as typed.
                string loginId = loginIDTextBox.Text.Trim();
                if (string.IsNullOrEmpty(loginId))
                {
                    ctlFocus = loginIDTextBox;
                    throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_LOGINID"));
                }

                UserModel user = Host.UserManagerInstance.GetUser(loginId);
                // An unknown ID and a wrong password give the same message. In both cases the
                // password box gets focus with its text selected, so retyping replaces it.
                if (user == null || !Host.UserManagerInstance.VerifyLogin(user, passwordTextBox.Text))
                {
                    ctlFocus = passwordTextBox;
                    passwordTextBox.SelectAll();
                    throw new Exception(ThisUtils.GetResourceString("USERLOGIN_ERROR_LOGINIDORPWD"));
                }

                // Replaced only on success, so a failed attempt leaves the preloaded user in
                // place.
                _user = user;
                return true;
            }
            catch (Exception ex)
            {
                if (displayError)
                    GeneralUtility.ShowError(this, ex.Message, null);
                if (ctlFocus != null && ctlFocus.CanFocus) ctlFocus.Focus();
                return false;
            }
        }

        #region IDataSelectorUI

        public void SetData(object args)
        {
            object[] parmList = args as object[];
            if (parmList == null) parmList = new object[] { args };
            // SetData(null) becomes { null }, which leaves no preloaded user.
            _user = parmList.Length > 0 ? parmList[0] as UserModel : null;
            _fixedUser = parmList.Length > 1 && parmList[1] is bool && (bool)parmList[1];
            _operatorMode = parmList.Length > 2 && parmList[2] is bool && (bool)parmList[2];
        }

        public object GetData()
        {
            return _user;
        }

        /// <summary>
        /// Argument order: the user to preload, then whether the ID is fixed, then operator mode.
        /// Returns true only when OK closed the dialog.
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

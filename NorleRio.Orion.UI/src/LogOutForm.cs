using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	/// <summary>
	/// Form the user select the operator mode log out action.
	/// </summary>
	public class LogOutForm : OrionFormBase
	{
		/// <summary>
		/// Log out user selection Enum.
		/// </summary>
		public enum LogOutUserSelectEnum
		{
			/// <summary>
			/// User Canceled.
			/// </summary>
			Cancel,
			/// <summary>
			/// User selected application exit.
			/// </summary>
			Exit,
			/// <summary>
			/// User selected return to design mode.
			/// </summary>
			DesignMode,
			/// <summary>
			/// User selected log out.
			/// </summary>
			Logout
		};
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.Button returnButton;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button logoutButton;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Defaults to Cancel so that closing without a button press reports Cancel.
		/// </summary>
		private LogOutUserSelectEnum _userSelection = LogOutUserSelectEnum.Cancel;
		private int _touchKeyboardProcessId = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		public LogOutForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// User selection
		/// </summary>
		public LogOutUserSelectEnum UserSelection
		{
			get { return _userSelection;}
			set { _userSelection = value;}
		}

		#region Events Handling

		/// <summary>
		/// Form completed loading event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void LogOutForm_Load(object sender, System.EventArgs e)
		{
			InitializeUI();
		}

		/// <summary>
		/// Form closed event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void LogOutForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Closes any touch keyboard opened on Enter so it does not outlive the dialog; -1
			// marks that none is open.
			GeneralUtility.CloseTouchKeyboard(_touchKeyboardProcessId);
			_touchKeyboardProcessId = -1;
		}

		/// <summary>
		/// Password text change event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void passwordTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (UserManager.SecurityModeEnabled)
			{
				// In security mode the typed text is ignored and the user's feature right alone
				// decides.
				returnButton.Enabled = Host.IsUserFeatureEnabled(UserFeatureEnum.UserFeatureReturntoDesignMode);
			}
			else
			{
				// Without security mode, the button is enabled only when a password is configured
				// and some text has been typed. The password itself is checked on click. When no
				// password is configured the box is disabled, so this never fires and
				// InitializeUI's setting stands.
				returnButton.Enabled =
					(!string.IsNullOrEmpty(Host.Settings.OperatorModePassword) &&
					!string.IsNullOrEmpty(passwordTextBox.Text));
			}
		}

		/// <summary>
		/// Enter event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void passwordTextBox_Enter(object sender, System.EventArgs e)
		{
			if (Host.IsTabletPC)
			{
				// The process id is kept so that Leave or FormClosed close the same keyboard.
				_touchKeyboardProcessId = GeneralUtility.OpenTouchKeyboard();
			}
		}

		/// <summary>
		/// Leave event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void passwordTextBox_Leave(object sender, System.EventArgs e)
		{
			if (Host.IsTabletPC)
			{
				GeneralUtility.CloseTouchKeyboard(_touchKeyboardProcessId);
				_touchKeyboardProcessId = -1;
			}
		}

		/// <summary>
		/// Return to Design Mode button click event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void returnButton_Click(object sender, System.EventArgs e)
		{
			bool result = false;
			if (UserManager.SecurityModeEnabled)
			{
				result = Host.IsUserFeatureEnabled(UserFeatureEnum.UserFeatureReturntoDesignMode);
			}
			else
			{
				// Without security mode the typed password decides; a wrong one leaves the dialog
				// open.
				result = OperatorModeSetup.CheckOnReturnToDesignMode(this, passwordTextBox.Text);
			}

			// On failure nothing changes, and UserSelection keeps its previous value.
			if (result)
			{
				_userSelection = LogOutUserSelectEnum.DesignMode;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Log out button click event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void logoutButton_Click(object sender, System.EventArgs e)
		{
			_userSelection = LogOutUserSelectEnum.Logout;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Exit application button click event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void exitButton_Click(object sender, System.EventArgs e)
		{
			_userSelection = LogOutUserSelectEnum.Exit;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Cancel button click event handler.
		/// </summary>
		/// <param name="sender">Sender of this event.</param>
		/// <param name="e">Event arguments associated with this event.</param>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			if (!cancelButton.Enabled)
				return;

			_userSelection = LogOutUserSelectEnum.Cancel;
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion Events Handling

		#region Utility Functions
		/// <summary>
		/// Initialize the user interface.
		/// </summary>
		private void InitializeUI()
		{
			if (UserManager.SecurityModeEnabled)
			{
				logoutButton.Visible = true;
				passwordLabel.Visible = false;
				passwordTextBox.Visible = false;
				returnButton.Enabled = Host.IsUserFeatureEnabled(UserFeatureEnum.UserFeatureReturntoDesignMode);
				// Exit is enabled only for users with the operator mode exit right.
				exitButton.Enabled = Host.IsUserFeatureEnabled(UserFeatureEnum.UserFeatureOperatorModeExit);

				// The logout button's resource text is a format string whose {0} receives the
				// login id.
				logoutButton.Text = string.Format(logoutButton.Text, Host.User.LoginId);
			}
			else
			{
				logoutButton.Visible = false;
				passwordLabel.Visible = true;
				passwordTextBox.Visible = true;

				bool enablePassword = !String.IsNullOrEmpty(Host.Settings.OperatorModePassword);
				passwordLabel.Enabled = enablePassword;
				passwordTextBox.Enabled = enablePassword;
				// With no operator mode password, Return is enabled at once and the password box
				// is disabled. With a password, Return stays disabled until text is entered.
				returnButton.Enabled = !enablePassword;
				// Exit is disabled when settings forbid leaving operator mode.
				exitButton.Enabled = !Host.Settings.DontAllowOperatorModeExit;
			}
		}
		#endregion Utility Functions

		/// <summary>
		/// Get user selection.
		/// </summary>
		/// <param name="parent">Dialog Parent.</param>
		/// <returns></returns>
		public static LogOutUserSelectEnum GetUserSelection(IWin32Window parent)
		{
			// Any result other than OK, such as closing from the title bar, is reported as Cancel.
			LogOutUserSelectEnum result = LogOutUserSelectEnum.Cancel;
			using (LogOutForm form = new LogOutForm())
			{
				if (form.ShowDialog(parent) == DialogResult.OK)
				{
					result = form.UserSelection;
				}
				form.Close();
			}

			return result;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogOutForm));
			this.exitButton = new System.Windows.Forms.Button();
			this.returnButton = new System.Windows.Forms.Button();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.logoutButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// exitButton
			// 
			resources.ApplyResources(this.exitButton, "exitButton");
			this.exitButton.Name = "exitButton";
			this.exitButton.UseVisualStyleBackColor = true;
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// returnButton
			// 
			resources.ApplyResources(this.returnButton, "returnButton");
			this.returnButton.Name = "returnButton";
			this.returnButton.UseVisualStyleBackColor = true;
			this.returnButton.Click += new System.EventHandler(this.returnButton_Click);
			// 
			// passwordTextBox
			// 
			resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.UseSystemPasswordChar = true;
			this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
			this.passwordTextBox.Enter += new System.EventHandler(this.passwordTextBox_Enter);
			this.passwordTextBox.Leave += new System.EventHandler(this.passwordTextBox_Leave);
			// 
			// passwordLabel
			// 
			resources.ApplyResources(this.passwordLabel, "passwordLabel");
			this.passwordLabel.Name = "passwordLabel";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// logoutButton
			// 
			resources.ApplyResources(this.logoutButton, "logoutButton");
			this.logoutButton.Name = "logoutButton";
			this.logoutButton.UseVisualStyleBackColor = true;
			this.logoutButton.Click += new System.EventHandler(this.logoutButton_Click);
			// 
			// LogOutForm
			// 
			this.AcceptButton = this.returnButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.returnButton);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.logoutButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LogOutForm";
			this.ShowInTaskbar = false;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LogOutForm_FormClosed);
			this.Load += new System.EventHandler(this.LogOutForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

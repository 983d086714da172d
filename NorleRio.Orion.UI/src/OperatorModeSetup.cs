/*
 * Lets the user choose an operator mode and edit its stored settings, then reports how the dialog
 * closed. The owner may call Initialize with the enabled modes and the starting mode, then show
 * the form. On Load, InitializeUI fills the mode list and the printer list, and SetUIData copies
 * values from Host.Settings into the controls. OK and Enter Operator Mode both run SaveSettings,
 * which checks the input before it writes anything back. The static helpers check the unlock
 * password and ask whether to exit, so other screens can use them without opening this form.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class OperatorModeSetup : OrionFormBase
    {
        /// <summary>
        /// Key for the stored unlock password. SaveSettings encrypts with it and SetUIData and
        /// CheckOnReturnToDesignMode decrypt with it, so all three must use the same key.
        /// </summary>
        private const string OperatorModePasswordKey = "<password-encryption-key>";

        /// <summary>
        /// Kept in step with the items of currentOperatorModeComboBox, because
        /// GetCurrentSelectedMode maps a list index straight to this array.
        /// </summary>
        private OperatorModeEnum[] _enabledOpModes = null;
        /// <summary>
        /// Updated only by Initialize, by LoadOperatorModeList when the value is Unknown, and by
        /// SaveSettings. After Cancel, GetResult returns the mode the dialog opened with.
        /// </summary>
        private OperatorModeEnum _currentMode = OperatorModeEnum.TabletOperatorMode;
        private string _result = string.Empty;
		private List<UserFeatureEnum> _userFeatureList = new List<UserFeatureEnum>();
		/// <summary>
		/// Orders printers by SerialNo so the auto-connect list has a stable order.
		/// </summary>
		private static Comparison<PrinterModel> comparePrinters = (x, y) => x.SerialNo.CompareTo(y.SerialNo);

		public OperatorModeSetup()
        {
            InitializeComponent();
        }

        #region  Public API

        /// <summary>
        /// Initialize the input data of the screen. When this method is not called, default modes are used.
        /// </summary>
        public void Initialize(OperatorModeEnum[] enabledOpModes, OperatorModeEnum currentMode)
        {
            _enabledOpModes = enabledOpModes;
            _currentMode = currentMode;
        }

        /// <summary>
        /// Gets the dialog results
        /// </summary>
        /// <param name="opMode">Out: the chosen mode</param>
        /// <returns>One of the following strings: OK, EnterOperatorMode, Cancel</returns>
        public string GetResult(out OperatorModeEnum opMode)
        {
			// _currentMode changes only when SaveSettings succeeds. A cancelled dialog therefore
			// returns the mode it was opened with.
			opMode = _currentMode;
            return _result;
        }

        /// <summary>
        /// Checks the operator mode password before returning to design mode.
        /// </summary>
        public static bool CheckOnReturnToDesignMode(IWin32Window ownerWindow, string password)
        {
            // The check passes without comparing when no password is stored, or when
            // UserModel.IsBackdoorPassword accepts the entry.
            if (!string.IsNullOrEmpty(Host.Settings.OperatorModePassword) && !UserModel.IsBackdoorPassword(password))
            {
                // The typed text is compared with the decrypted stored value. The comparison is
                // exact and case-sensitive.
                if (password != GeneralUtility.DecryptString(Host.Settings.OperatorModePassword, OperatorModePasswordKey))
                {
                    SystemSounds.Beep.Play();
                    GeneralUtility.ShowError(ownerWindow, ThisUtils.GetResourceString("OPERATORMODE_ERROR_INVALIDPASSWORD", new object[0]), null);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Asks the user whether to exit the application.
        /// </summary>
        public static bool CheckAndExitOrion(IWin32Window ownerWindow)
        {
            return GeneralUtility.YesToPrompt(ownerWindow, ThisUtils.GetResourceString("OPERATORMODE_PROMPT_EXITORION", new object[0]), false, null);
        }

        #endregion

        #region  Event Handlers

        private void OperatorModeSetup_Load(object sender, EventArgs e)
        {
            // Order matters: SetUIData selects combo entries by index, so InitializeUI must fill
            // both lists first.
            InitializeUI();
            SetUIData();
        }

        private void autoConnectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void currentOperatorModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void enterOperatorModeButton_Click(object sender, EventArgs e)
        {
			// On a failed check SaveSettings has already shown an error. Returning here keeps the
			// dialog open and leaves _result unchanged.
			if (!SaveSettings())
				return;

			_result = "EnterOperatorMode";
			this.DialogResult = DialogResult.OK;
			this.Close();
        }

		private void settingsButton_Click(object sender, EventArgs e)
		{
			// Each mode has its own settings form. For any mode other than these two the button
			// does nothing.
			OperatorModeEnum currentSelectedMode = GetCurrentSelectedMode();
			if (currentSelectedMode == OperatorModeEnum.TabletOperatorMode)
			{
				using (OperatorModeUserFeatureForm userFeatureForm = new OperatorModeUserFeatureForm())
				{
					// The feature string is written to Host.Settings as soon as the sub-form
					// returns OK, before this dialog is confirmed. Cancelling this dialog
					// afterwards does not undo it.
					string disabledFeatures = Host.Settings.OperatorModeDisabledFeatures;
					userFeatureForm.SetData(disabledFeatures);

					if (userFeatureForm.ShowDialog(this) == DialogResult.OK)
					{
						disabledFeatures = userFeatureForm.GetData();
						Host.Settings.OperatorModeDisabledFeatures = disabledFeatures;
					}
				}
			}
			else if (currentSelectedMode == OperatorModeEnum.PrintersMonitorMode)
			{
				string[] printerSNs = Host.Settings.OpModeMonitoredPrinters;
				string title = ThisUtils.GetResourceString("ORION_TITLE_UPGRADEMULTIPRINTERS", new object[0]);
				string desc = ThisUtils.GetResourceString("ORION_DESC_UPGRADEMULTIPRINTERS", new object[0]);

				using (PrintersSelectorForm printerForm = new PrintersSelectorForm())
				{
					printerForm.SetData(printerSNs);
					object[] selectorOptions = new object[] { null, null, null, false, null, null, false, false, false, false, true };
					if (printerForm.SelectDataUI(this, selectorOptions))
					{
						// Element 0 of the returned array holds the chosen serial numbers, which
						// are stored at once, just like the tablet feature settings.
						object[] selectedData = printerForm.GetData() as object[];
						printerSNs = selectedData[0] as string[];
						Host.Settings.OpModeMonitoredPrinters = printerSNs;
					}
				}
			}
		}


        /// <summary>
        /// The OK button has been clicked
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (!SaveSettings())
                return;

			_result = "OK";
			this.DialogResult = DialogResult.OK;
			this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The designer sets this button's DialogResult to Cancel, so the form reports Cancel
            // even though the handler does not set it.
            _result = "Cancel";
            Close();
        }

        #endregion

        #region  Private Methods

        private void InitializeUI()
        {
            // The operator-mode folder is created before the lists are loaded.
            Host.PrintNodeStorageAgentInstance.EnsureOpModeFolder();

            LoadOperatorModeList();
            LoadPrinterSNList();

			// In security mode the password and exit-lock controls are hidden. The controls below
			// them are pulled up to fill the gap.
			if (UserManager.SecurityModeEnabled)
			{
				unlockPasswordLabel.Visible = false;
				unlockPasswordTextBox.Visible = false;
				confirmPasswordLabel.Visible = false;
				confirmPasswordTextBox.Visible = false;
				dontAllowExitCheckBox.Visible = false;
				// The gap is the vertical distance from the hidden checkbox to the combo. For
				// example, with the checkbox top at 120 and the combo top at 150, everything below
				// moves up 30 pixels and the form is 30 pixels shorter.
				int shiftDistance = autoConnectSNComboBox.Top - dontAllowExitCheckBox.Top;
				autoConnectToPrinterLabel.Top -= shiftDistance;
				autoConnectSNComboBox.Top -= shiftDistance;
				operatorModeSettingsGroupBox.Height -= shiftDistance;
				settingsButton.Top -= shiftDistance;
				okButton.Top -= shiftDistance;
				cancelButton.Top -= shiftDistance;
				Height -= shiftDistance;
			}
			else
			{
				unlockPasswordLabel.Visible = true;
				unlockPasswordTextBox.Visible = true;
				confirmPasswordLabel.Visible = true;
				confirmPasswordTextBox.Visible = true;
				dontAllowExitCheckBox.Visible = true;
			}
        }

        private void LoadPrinterSNList()
        {
            // The list has a fixed order: index 0 is None, index 1 is Last connected, and the
            // sorted real printers start at index 2. SetUIData and SaveSettings rely on these
            // positions.
            autoConnectSNComboBox.Items.Clear();
            autoConnectSNComboBox.Items.Add(ThisUtils.GetResourceString("ALL_ITEM_NONE", new object[0]));
			autoConnectSNComboBox.Items.Add(ThisUtils.GetResourceString("ALL_ITEM_LASTCONNECTED", new object[0]));

			List<PrinterModel> printers = new List<PrinterModel>();

			foreach (PrinterModel printer in Host.PrinterManagerInstance.Printers)
			{
				// Virtual and temporary printers are left out, so only physical printers can be
				// picked for auto-connect.
				if (!printer.IsVirtual && !printer.IsTemporary)
				{
					printers.Add(printer);
				}
			}

			printers.Sort(comparePrinters);
			autoConnectSNComboBox.Items.AddRange(printers.ToArray());
        }

        private void LoadOperatorModeList()
        {
            // Without Initialize, the enabled modes are tablet mode and scan-and-print mode, and
            // an Unknown current mode falls back to tablet mode.
            if (_enabledOpModes == null)
                _enabledOpModes = new OperatorModeEnum[] { OperatorModeEnum.TabletOperatorMode, OperatorModeEnum.ScanAndPrintMode };
            if (_currentMode == OperatorModeEnum.Unknown)
                _currentMode = OperatorModeEnum.TabletOperatorMode;

            currentOperatorModeComboBox.Items.Clear();
            foreach (var mode in _enabledOpModes)
            {
                // The label comes from the resource "OPERATORMODE_DESC_" plus the upper-cased mode
                // name. If that resource is empty, the enum name is shown instead.
                string desc = ThisUtils.GetResourceString("OPERATORMODE_DESC_" + mode.ToString().ToUpperInvariant(), new object[0]);
                if (string.IsNullOrEmpty(desc))
                    desc = mode.ToString();
                currentOperatorModeComboBox.Items.Add(desc);
                if (mode == _currentMode)
                    currentOperatorModeComboBox.SelectedItem = desc;
            }

            // With a single enabled mode the combo is shown but disabled. If the current mode is
            // not among the enabled ones, the first entry is selected. For example, with
            // {TabletOperatorMode} and a current mode of ScanAndPrintMode, index 0 is selected.
            currentOperatorModeComboBox.Enabled = (currentOperatorModeComboBox.Items.Count > 1);
            if (currentOperatorModeComboBox.Items.Count > 0 && currentOperatorModeComboBox.SelectedIndex < 0)
            {
                currentOperatorModeComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sets the UI data from the settings objects.
        /// </summary>
        private void SetUIData()
        {
            // set password
			if (UserManager.SecurityModeEnabled)
			{
				unlockPasswordTextBox.Text = string.Empty;
				confirmPasswordTextBox.Text = string.Empty;
			}
			else
			{
				// With no stored password the confirm box keeps its initial text. Otherwise the
				// decrypted password fills both boxes so they match until the user edits one.
				if (Host.Settings.OperatorModePassword == "")
					unlockPasswordTextBox.Text = string.Empty;
				else
				{
					unlockPasswordTextBox.Text = GeneralUtility.DecryptString(Host.Settings.OperatorModePassword, OperatorModePasswordKey);
					confirmPasswordTextBox.Text = unlockPasswordTextBox.Text;
				}
			}

            // set show operator mode on startup
            operatorStartupCheckBox.Checked = Host.Settings.ShowOperatorModeOnStartup;

            // An empty value selects None and "LAST" (any case) selects Last connected. Any other
            // value is looked up by serial number, ignoring case. If no printer matches, the
            // selection is left as it was and SaveSettings will then store an empty serial.
            string printerSN = Host.Settings.TabletAutoConnectPrinterSN;
            if (string.IsNullOrEmpty(printerSN))
                autoConnectSNComboBox.SelectedIndex = 0;
            else if (printerSN.ToUpper() == "LAST")
                autoConnectSNComboBox.SelectedIndex = 1;
			else
			{
				for (int i = 1; i < autoConnectSNComboBox.Items.Count; i++)
				{
					PrinterModel mod = autoConnectSNComboBox.Items[i] as PrinterModel;
					if (mod != null && printerSN.Equals(mod.SerialNo, StringComparison.OrdinalIgnoreCase))
					{
						autoConnectSNComboBox.SelectedItem = mod;
						break;
					}
				}
			}

            dontAllowExitCheckBox.Checked = Host.Settings.DontAllowOperatorModeExit;
            
            UpdateControlStatus();
        }

        /// <summary>
        /// Enables some UI controls according to the chosen values of the other UI controls
        /// </summary>
        private void UpdateControlStatus()
        {
            OperatorModeEnum mode = GetCurrentSelectedMode();
            // The auto-connect row applies only to tablet mode.
            autoConnectToPrinterLabel.Visible = autoConnectSNComboBox.Visible = (mode == OperatorModeEnum.TabletOperatorMode && autoConnectSNComboBox.Items.Count > 1);
            settingsButton.Visible = (mode == OperatorModeEnum.TabletOperatorMode || mode == OperatorModeEnum.PrintersMonitorMode);

            // The button text comes from a resource named after the mode. If that resource is
            // empty, the button keeps its previous text, which may belong to an earlier mode.
            string custText = ThisUtils.GetResourceString("OPERATORMODE_SETTINGTEXT_" + mode.ToString().ToUpperInvariant(), new object[0]);
            if (!string.IsNullOrEmpty(custText))
                settingsButton.Text = custText;
        }

        /// <summary>
        /// Returns the operator mode selected in the UI
        /// </summary>
        private OperatorModeEnum GetCurrentSelectedMode()
        {
            if (currentOperatorModeComboBox.SelectedIndex >= 0)
            {
                // The list index is also an index into _enabledOpModes, because
                // LoadOperatorModeList adds exactly one item per mode, in order.
                return _enabledOpModes[currentOperatorModeComboBox.SelectedIndex];
            }
            return OperatorModeEnum.Unknown;
        }

        private bool SaveSettings()
        {
            // Operator mode
            if (currentOperatorModeComboBox.SelectedIndex < 0)
            {
                // All checks run before any setting is written, so a failed check leaves
                // Host.Settings unchanged.
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATORMODESETUP_ERROR_OPMODENOTSELECTED", new object[0]), null);
                return false;
            }

            // Password
			if (!UserManager.SecurityModeEnabled)
			{
				// The password rules apply only outside security mode. In security mode the stored
				// password and the exit-lock flag are not touched.
				if (unlockPasswordTextBox.Text != confirmPasswordTextBox.Text)
				{
					GeneralUtility.ShowError(this, ThisUtils.GetResourceString("OPERATORMODESETUP_ERROR_PASSWORDNOTMATCH", new object[0]), null);
					return false;
				}

				// Notice No password is still allowed, if user so wants
				if (unlockPasswordTextBox.Text == "")
					Host.Settings.OperatorModePassword = "";
				else
				{
					// An empty password is stored as an empty string and is not encrypted.
					// CheckOnReturnToDesignMode treats an empty stored value as no password.
					Host.Settings.OperatorModePassword = GeneralUtility.EncryptString(unlockPasswordTextBox.Text, OperatorModePasswordKey);
				}

				Host.Settings.DontAllowOperatorModeExit = dontAllowExitCheckBox.Checked;
			}

            _currentMode = GetCurrentSelectedMode();

            // Autoconnect printer serial number
			string autoSN = string.Empty;
			// A real printer stores its serial, index 1 stores "LAST", and None or no selection
			// stores an empty string. This is the same encoding SetUIData reads.
			if (autoConnectSNComboBox.SelectedItem is PrinterModel)
			{
				autoSN = (autoConnectSNComboBox.SelectedItem as PrinterModel).SerialNo;
			}
			else if (autoConnectSNComboBox.SelectedIndex == 1)
			{
				autoSN = "LAST";
			}
            Host.Settings.TabletAutoConnectPrinterSN = autoSN;
            
            // Operator mode
            Host.Settings.CurrentOperatorMode = _currentMode;

            // show operator mode on startup
            Host.Settings.ShowOperatorModeOnStartup = operatorStartupCheckBox.Checked;

            return true;
        }

        #endregion
    }
}

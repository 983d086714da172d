/*
 * Edits one printer's operator passcode file and sends it back to the printer. SetData must run
 * before the form loads, because every file path is read from the printer. Load fills the
 * checklist from the file's true/false entries, and enables the current-code box and Clear only
 * when a passcode is already stored. OK and Export both run GetUIData, which validates the input
 * and writes it into the in-memory property list, then save that list to the same file. OK uploads
 * the file through the connection panel, Export copies it to a chosen USB drive, and Clear skips
 * the file and asks the panel to reset it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Edit a printer's operator passcode file (downloaded by the connection panel before this opens):
    /// the passcode (digits) and the settings it protects (the file's on/off entries). OK saves and uploads the file,
    /// Clear resets it on the printer, Export copies it to a USB disk. SetData(new object[] { printer, connection panel }).
    /// </summary>
    public partial class PrinterOperatorPasscodeForm : OrionFormBase
    {
        /// <summary>
        /// Key of the passcode entry; it is left out of the checklist so that only the other
        /// entries become protectable settings.
        /// </summary>
        private const string PROP_PASSCODE = "Passcode";

        private PrinterModel _printer = null;
        private IPrinterConnectionPanel _connectionPanel = null;
        /// <summary>
        /// In-memory copy of the file; it stays empty when the file does not exist, so the form
        /// then shows no settings and asks for no current code.
        /// </summary>
        private PropertyList _passcodeData = new PropertyList("passcode");
        /// <summary>
        /// Keys in the same order as the checklist items, so name i belongs to list box item i;
        /// GetUIData reads and writes the settings by that shared index.
        /// </summary>
        private List<string> _settingNames = new List<string>();

        public PrinterOperatorPasscodeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects an object array with the printer at index 0 and the connection panel at index 1;
        /// an element of the wrong type becomes null here.
        /// </summary>
        public void SetData(object data)
        {
            object[] parmList = data as object[];
            _printer = parmList[0] as PrinterModel;
            _connectionPanel = parmList[1] as IPrinterConnectionPanel;
        }

        /// <summary>
        /// Read from the printer on each use, so _printer must be set before Load, OK, Export or
        /// Clear runs.
        /// </summary>
        private string PasscodeFile
        {
            get { return _printer.GetOperatorPasscodeDefinitionFile(); }
        }

        private void PrinterOperatorPasscodeForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            printerLabel.Text = _printer.DisplayInfoName;

            // A missing file is not an error and leaves the list empty; a load failure is
            // reported, and the form still opens with whatever was read.
            try
            {
                if (File.Exists(PasscodeFile))
                    _passcodeData.Load(PasscodeFile);
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("SETPASSCODE_LOADERROR") + "\n" + ex.Message);
            }

            // every on/off entry of the file is a setting the passcode can protect
            settingsCheckedListBox.Items.Clear();
            foreach (KeyValuePair<string, string> item in _passcodeData.Properties)
            {
                bool value;
                // An entry counts as a setting only if its value parses as a bool,
                // case-insensitively: "True" and "false" are kept, "1" is skipped.
                if (item.Key != PROP_PASSCODE && bool.TryParse(item.Value, out value))
                {
                    _settingNames.Add(item.Key);
                    settingsCheckedListBox.Items.Add(item.Key, value);
                }
            }
            // The label and the list are hidden together when the file has no settings.
            settingsLabel.Visible = settingsCheckedListBox.Visible = _settingNames.Count > 0;

            // This matches GetUIData, which checks the current code only when one is stored.
            bool hasCode = !string.IsNullOrEmpty(_passcodeData.GetProperty(PROP_PASSCODE, string.Empty));
            currentCodeLabel.Enabled = currentCodeTextBox.Enabled = hasCode;
            clearButton.Enabled = hasCode;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // On success GetUIData has already copied the new values into _passcodeData, and the
            // next line writes them to the local file.
            if (!GetUIData(true))
                return;
            _passcodeData.SaveXmlFile(PasscodeFile);
            // The dialog closes only if the upload reports success; otherwise it stays open,
            // although the local file already holds the new values.
            if (_connectionPanel.UploadOperatorPasscodeDefinitionFile(_printer))
            {
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SETPASSCODE_UPDATESUCCESS"));
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Runs its checks in this order: current code, non-blank new code, digits only,
        /// confirmation match, at least one setting ticked when any exist, and some change made.
        /// The first failure throws with its message and marks a control to focus. The catch shows
        /// the message when displayError is set, and returns false. Only after every check passes
        /// are the values written into _passcodeData; the file itself is not saved here.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control ctlFocus = null;
            try
            {
                string oldCode = _passcodeData.GetProperty(PROP_PASSCODE, string.Empty);
                // The current code is compared exactly, without the trimming applied to the new
                // and confirmation codes.
                if (oldCode.Length > 0 && currentCodeTextBox.Text != oldCode)
                {
                    ctlFocus = currentCodeTextBox;
                    throw new Exception(ThisUtils.GetResourceString("SETPASSCODE_ERROR_INCORRECTCODE"));
                }
                string newCode = newCodeTextBox.Text.Trim();
                if (newCode.Length == 0)
                {
                    ctlFocus = newCodeTextBox;
                    throw new Exception(ThisUtils.GetResourceString("SETPASSCODE_ERROR_BLANKNEWCODE"));
                }
                if (!GeneralUtility.IsAllDigitChar(newCode))
                {
                    ctlFocus = newCodeTextBox;
                    throw new Exception(ThisUtils.GetResourceString("SETPASSCODE_ERROR_NOTALLDIGITS"));
                }
                if (newCode != confirmCodeTextBox.Text.Trim())
                {
                    ctlFocus = confirmCodeTextBox;
                    throw new Exception(ThisUtils.GetResourceString("SETPASSCODE_ERROR_NEWCODENOTMATCH"));
                }
                if (_settingNames.Count > 0 && settingsCheckedListBox.CheckedItems.Count == 0)
                {
                    ctlFocus = settingsCheckedListBox;
                    throw new Exception(ThisUtils.GetResourceString("SETPASSCODE_ERROR_NOSETTINGCHECKED"));
                }

                // Example: the stored code is "1234" with setting A true. Entering "1234" with A
                // still ticked leaves changed false, and the input is rejected; unticking A makes
                // it true.
                bool changed = newCode != oldCode;
                for (int i = 0; i < _settingNames.Count; i++)
                {
                    bool isChecked = settingsCheckedListBox.GetItemChecked(i);
                    changed |= isChecked != _passcodeData.GetBoolProperty(_settingNames[i], false);
                }
                if (!changed)
                {
                    ctlFocus = newCodeTextBox;
                    throw new Exception(ThisUtils.GetResourceString("SETPASSCODE_ERROR_CODENOCHANGE"));
                }

                // Writing happens only after every check, so a rejected attempt leaves the loaded
                // values untouched.
                _passcodeData.SetProperty(PROP_PASSCODE, newCode);
                for (int i = 0; i < _settingNames.Count; i++)
                    _passcodeData.SetProperty(_settingNames[i], settingsCheckedListBox.GetItemChecked(i));
                return true;
            }
            catch (Exception ex)
            {
                if (displayError)
                    GeneralUtility.ShowError(this, ex.Message, null);
                // A disabled or hidden control cannot take focus, so focus moves only when
                // CanFocus allows it.
                if (ctlFocus != null && ctlFocus.CanFocus) ctlFocus.Focus();
                return false;
            }
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            // Because of the short-circuit, the reset is requested only after the user confirms,
            // and the form closes only if the reset reports success.
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("SETPASSCODE_PROMPT_CLEARPASSCODE"), true, Text)
                && _connectionPanel.ResetOperatorPasscodeDefinitionFile(_printer))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            // Export validates and applies the input the same way OK does, so the exported file
            // carries the new code even if it was never uploaded.
            if (!GetUIData(true))
                return;
            bool isChecked = false;
            string drive = UIFactory.SelectUSBDrive(this, ThisUtils.GetResourceString("SETPASSCODE_TITLE_SELECTUSBDISK"), null, false, ref isChecked);
            // An empty result means no drive was chosen, and nothing is saved or copied.
            if (string.IsNullOrEmpty(drive))
                return;
            try
            {
                _passcodeData.SaveXmlFile(PasscodeFile);
                string target = FileIOUtility.NormalizeFolderName(drive) + FileIOUtility.GetFileNameFromFullPath(PasscodeFile);
                // The copy overwrites a file of the same name already on the drive.
                File.Copy(PasscodeFile, target, true);
                GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SETPASSCODE_INFO_EXPORTOK", target));
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowError(this, ThisUtils.GetResourceString("SETPASSCODE_ERROR_EXPORTFAIL") + "\n" + ex.Message);
            }
        }
    }
}

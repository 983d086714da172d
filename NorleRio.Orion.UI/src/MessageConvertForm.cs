/*
 * Collects a source folder, a target folder, a target print station and a sub-folder option for
 * converting message files, then passes them to a modal MessageConvertMonitorForm. The constructor
 * seeds these values from the saved host settings, Initialize can replace the station before the
 * form is shown, and the Load handler copies the values into the controls. On Convert, GetUIData
 * validates the controls back into the fields, and only after that are the values written to the
 * settings, so the next opening starts from them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class MessageConvertForm : OrionFormBase
    {
        /// <summary>
        /// These control fields are created and laid out by InitializeComponent in the designer
        /// part of the class.
        /// </summary>
        private Label sourceFolderLabel;
        private TextBox sourceFolderTextBox;
        private Button sourceFolderButton;

        private Label targetFolderLabel;
        private TextBox targetFolderTextBox;
        private Button targetFolderButton;

        private CheckBox includeSubFolderCheckBox;

        private Button convertButton;
        private Button cancelButton;
        private Label printNodeLabel;
        private ComboBox printNodeComboBox;

        /// <summary>
        /// Null when no station id was saved and Initialize was not called. GetUIData replaces it
        /// with the combo selection and rejects null.
        /// </summary>
        private PrintNodeModel _printNode = null;
        
        private string _sourceFolder = string.Empty;
        private string _targetFolder = string.Empty;

        /// <summary>
        /// The constructor overwrites this default with the saved setting.
        /// </summary>
        private bool _includeSubFolder = true;

        public MessageConvertForm()
        {
            InitializeComponent();

            _sourceFolder = Host.Settings.MessageConvertSourceFolder;
            _targetFolder = Host.Settings.MessageConvertTargetFolder;
            _includeSubFolder = Host.Settings.MessageConvertIncludeSubFolder;

            string printNodeId = Host.Settings.MessageConvertTargetPrintNode;
            if (!string.IsNullOrEmpty(printNodeId))
            {
                _printNode = Host.PrintNodeManagerInstance.GetItem(printNodeId);
            }
        }

        private void MessageConvertForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
        }

        private void sourceFolderButton_Click(object sender, EventArgs e)
        {
            string currentFolder = sourceFolderTextBox.Text.Trim();

            // The dialog starts at the typed folder. An empty result leaves the typed text
            // unchanged.
            currentFolder = FileIOUtility.BrowseFolderDialog(this, false,
                "Locate folder of source message files", currentFolder, Environment.SpecialFolder.Desktop);

            if (!string.IsNullOrEmpty(currentFolder))
            {
                sourceFolderTextBox.Text = currentFolder;
            }
        }

        private void targetFolderButton_Click(object sender, EventArgs e)
        {
            string currentFolder = targetFolderTextBox.Text.Trim();

            currentFolder = FileIOUtility.BrowseFolderDialog(this, true,
                "Locate folder to save converted message files", currentFolder, Environment.SpecialFolder.Desktop);

            if (!string.IsNullOrEmpty(currentFolder))
            {
                targetFolderTextBox.Text = currentFolder;
            }
        }

        private void convertButton_Click(object sender, EventArgs e)
        {
            if (!GetUIData(true)) return;

            // Written after validation and before the monitor opens, so the settings are kept even
            // if the monitor's Initialize fails.
            Host.Settings.MessageConvertSourceFolder = _sourceFolder;
            Host.Settings.MessageConvertTargetFolder = _targetFolder;
            Host.Settings.MessageConvertIncludeSubFolder = _includeSubFolder;
            // GetUIData returns true only with a non-null station, so _printNode is set at this
            // point.
            Host.Settings.MessageConvertTargetPrintNode = _printNode.Id;

            using (MessageConvertMonitorForm monitorForm = new MessageConvertMonitorForm())
            {
                if (monitorForm.Initialize(_sourceFolder, _targetFolder, _printNode, _includeSubFolder, true))
                {
                    monitorForm.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Must be called before the form loads to affect the first combo selection. It overrides
        /// any station that the constructor read from settings.
        /// </summary>
        public void Initialize(PrintNodeModel printNode)
        {
            _printNode = printNode;
        }

        private void InitializeUI()
        {
            List<PrintNodeModel> printNodeList = Host.PrintNodeManagerInstance.GetSortedPrintNodeList(true);
            // The list is rebuilt on each load, and clearing it also drops any earlier selection.
            printNodeComboBox.Items.Clear();
            printNodeComboBox.Items.AddRange(printNodeList.ToArray());

            sourceFolderTextBox.Text = _sourceFolder;
            targetFolderTextBox.Text = _targetFolder;

            includeSubFolderCheckBox.Checked = _includeSubFolder;

            // Matches the stored station object against the list items. If it is not among them,
            // nothing is selected and the user must pick one. With no stored station the first
            // entry is chosen, and an empty list leaves nothing selected.
            if (_printNode != null)
            {
                printNodeComboBox.SelectedItem = _printNode;
            }
            else if (printNodeComboBox.Items.Count > 0)
            {
                printNodeComboBox.SelectedIndex = 0;
            }
        }

        private bool GetUIData(bool promptError)
        {
            Control errorControl = null;

            try
            {
                // The checks run in a fixed order. The first failure sets errorControl and throws,
                // so each click reports only one problem.
                _sourceFolder = FileIOUtility.NormalizeFolderName(
                        sourceFolderTextBox.Text.Trim());
                if (string.IsNullOrEmpty(_sourceFolder))
                {
                    errorControl = sourceFolderTextBox;
                    throw new Exception("Please specify folder for source message file(s).");
                }

                if (!System.IO.Directory.Exists(_sourceFolder))
                {
                    errorControl = sourceFolderTextBox;
                    throw new Exception("Source message file folder not found.");
                }
                
                _targetFolder = FileIOUtility.NormalizeFolderName(
                        targetFolderTextBox.Text.Trim());
                if (string.IsNullOrEmpty(_targetFolder))
                {
                    errorControl = targetFolderTextBox;
                    throw new Exception("Please specify folder to save converted message file(s).");
                }

                // A missing target folder can be created after a prompt. Declining throws an empty
                // message, which the catch block treats as a silent cancel.
                if (!System.IO.Directory.Exists(_targetFolder))
                {
                    errorControl = targetFolderTextBox;

                    if (GeneralUtility.YesToPrompt(this,
                        "Target message folder does not exist. Create it now?", false, null))
                    {
                        try
                        {
                            System.IO.DirectoryInfo targetDirectoryInfo = new System.IO.DirectoryInfo(_targetFolder);
                            targetDirectoryInfo.Create();
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("Failed to create target message folder - " +
                                Environment.NewLine + Environment.NewLine + ex.Message);
                        }
                    }
                    else
                    {
                        throw new Exception(string.Empty);
                    }
                }

                // Letter case is ignored in this comparison.
                if (_sourceFolder.Equals(_targetFolder, StringComparison.CurrentCultureIgnoreCase))
                {
                    errorControl = targetFolderTextBox;
                    throw new Exception("You can't save converted message files in the same folder.");
                }

                // A source path that begins with the target path, such as source C:\Data\In with
                // target C:\Data, lies inside the target. The user must confirm this, and
                // declining cancels silently.
                if (_sourceFolder.StartsWith(_targetFolder))
                {
                    errorControl = targetFolderTextBox;

                    if (!GeneralUtility.YesToPrompt(this,
                        "Target folder contains source folder. Are you sure you want to save converted message to following folder?" +
                        Environment.NewLine + Environment.NewLine + _targetFolder, false, null))
                    {
                        throw new Exception(string.Empty);
                    }
                }

                // The as cast gives null both when nothing is selected and when the item is not a
                // PrintNodeModel.
                _printNode = printNodeComboBox.SelectedItem as PrintNodeModel;
                if (_printNode == null)
                {
                    errorControl = printNodeComboBox;
                    throw new Exception("Please select target print station.");
                }

                _includeSubFolder = includeSubFolderCheckBox.Checked;
                return true;
            }
            catch (Exception ex)
            {
                if (errorControl != null && errorControl.CanFocus)
                {
                    errorControl.Focus();
                }

                // Messages that are empty come from declined prompts and are not shown. When
                // promptError is false, the message is also suppressed, but the failing control
                // still gets focus.
                if (promptError && !string.IsNullOrEmpty(ex.Message))
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }
                return false;
            }
        }
    }
}

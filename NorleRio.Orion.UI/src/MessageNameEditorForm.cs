/*
 * Dialog that collects a print node, a message name and an optional template message, either for a
 * new message or for saving an existing one under another name. A caller first passes the node,
 * and optionally a name, through SetData. It then calls AddDataUI for the new-message mode or
 * EditDataUI for the save-as mode; each stores the manager and document container and shows the
 * form modally. On Load the print node list is filled and the node from SetData is selected. In
 * new mode the template list is then loaded and a free name is proposed. OK runs GetUIData, which
 * validates the input and stores the three strings that GetData returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Text;
using System.IO;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UI
{
	/// <summary>
	/// Dialog for entering the name of a new or saved message.
	/// </summary>
	public class MessageNameEditorForm : OrionFormBase, IDataEditorUI
	{
		private TextBox messageNameTextBox;
		private Label label2;
		private Label label1;
		private ComboBox printNodeComboBox;
		private Button cancelButton;
		private Button okButton;
		private PrintDocument printDocument1;
		private PrintDocument printDocument2;
		private Label templateMessageLabel;
		private ComboBox templateMessageComboBox;
		private Button setAsDefaultButton;

		private IContainer components = null;

		/// <summary>
		/// Set by AddDataUI or EditDataUI; while it is null, Load skips all UI setup.
		/// </summary>
		private PrintNodeManager _printNodeManager;

		// Data input argument
		private DocumentContainer _docContainer;

		// Data shared
		private PrintNodeModel _printNode;
		/// <summary>
		/// These three fields are the dialog's result, read by GetData; GetUIData overwrites them
		/// when OK succeeds.
		/// </summary>
		private string _printNodeId;
		private string _messageName;
		private string _templateMessageName;
		/// <summary>
		/// True in save-as mode; hides the template controls and stops print node changes from
		/// reloading the message list.
		/// </summary>
		private bool _isEdit;
        private bool _disablePrintNodeSelection;

		// Used for PrinterNode UI binding
		private string _lastUserInputMessageName = string.Empty;

		public MessageNameEditorForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			InitializeData();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageNameEditorForm));
			messageNameTextBox = new TextBox();
			label2 = new Label();
			label1 = new Label();
			printNodeComboBox = new ComboBox();
			cancelButton = new Button();
			okButton = new Button();
			printDocument1 = new PrintDocument();
			printDocument2 = new PrintDocument();
			templateMessageLabel = new Label();
			templateMessageComboBox = new ComboBox();
			setAsDefaultButton = new Button();
			SuspendLayout();
			//
			// messageNameTextBox
			//
			resources.ApplyResources(messageNameTextBox, "messageNameTextBox");
			messageNameTextBox.Name = "messageNameTextBox";
			messageNameTextBox.TextChanged += new EventHandler(messageNameTextBox_TextChanged);
			//
			// label2
			//
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			//
			// label1
			//
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			//
			// printNodeComboBox
			//
			printNodeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			printNodeComboBox.FormattingEnabled = true;
			resources.ApplyResources(printNodeComboBox, "printNodeComboBox");
			printNodeComboBox.Name = "printNodeComboBox";
			printNodeComboBox.SelectedIndexChanged += new EventHandler(printNodeComboBox_SelectedIndexChanged);
			//
			// cancelButton
			//
			cancelButton.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(cancelButton, "cancelButton");
			cancelButton.Name = "cancelButton";
			cancelButton.UseVisualStyleBackColor = true;
			//
			// okButton
			//
			resources.ApplyResources(okButton, "okButton");
			okButton.Name = "okButton";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new EventHandler(okButton_Click);
			//
			// templateMessageLabel
			//
			resources.ApplyResources(templateMessageLabel, "templateMessageLabel");
			templateMessageLabel.Name = "templateMessageLabel";
			//
			// templateMessageComboBox
			//
			templateMessageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			templateMessageComboBox.FormattingEnabled = true;
			resources.ApplyResources(templateMessageComboBox, "templateMessageComboBox");
			templateMessageComboBox.Name = "templateMessageComboBox";
			templateMessageComboBox.SelectedIndexChanged += new EventHandler(templateMessageComboBox_SelectedIndexChanged);
			//
			// setAsDefaultButton
			//
			resources.ApplyResources(setAsDefaultButton, "setAsDefaultButton");
			setAsDefaultButton.Name = "setAsDefaultButton";
			setAsDefaultButton.UseVisualStyleBackColor = true;
			setAsDefaultButton.Click += new EventHandler(setAsDefaultButton_Click);
			//
			// MessageNameEditorForm
			//
			AcceptButton = okButton;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			Controls.Add(setAsDefaultButton);
			Controls.Add(templateMessageLabel);
			Controls.Add(templateMessageComboBox);
			Controls.Add(messageNameTextBox);
			Controls.Add(label2);
			Controls.Add(label1);
			Controls.Add(printNodeComboBox);
			Controls.Add(cancelButton);
			Controls.Add(okButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "MessageNameEditorForm";
			ShowInTaskbar = false;
			Load += new EventHandler(MessageNameEditorForm_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		/// <summary>
		/// InitializeUI must run before UpdateUIData, because UpdateUIData selects an item from the
		/// combo that InitializeUI fills.
		/// </summary>
		private void MessageNameEditorForm_Load(object sender, EventArgs e)
		{
			// Addin Editing mode
			if (_printNodeManager == null) return;

			InitializeUI();
			UpdateUIData();
		}

		private void printNodeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The Focused check limits reloads to changes the user makes; the selection made in
			// UpdateUIData does not pass it, so UpdateUIData triggers the reload itself.
			if (printNodeComboBox.Focused && !_isEdit)
			{
				UpdatePrintNodeMessageList();
			}
		}


		private void setAsDefaultButton_Click(object sender, System.EventArgs e)
		{
			PrintNodeModel pn = printNodeComboBox.SelectedItem as PrintNodeModel;
			if (pn != null)
			{
                string templateMessageName = string.Empty;
                // Index 0 is the "none" entry, so choosing it stores an empty string as the node's
                // default.
                if (templateMessageComboBox.SelectedIndex > 0)
                {
                    templateMessageName = templateMessageComboBox.SelectedItem as string;
                }
                Host.Settings.SetDefaultTemplateMessageName(pn.Id, templateMessageName);
			}
			UpdateSetAsDefaultButtonStatus();
		}

		private void templateMessageComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateSetAsDefaultButtonStatus();
		}

		private void messageNameTextBox_TextChanged(object sender, EventArgs e)
		{
			// Only typing by the user is remembered; text set by code while the box has no focus,
			// as in LoadMessageList, is not recorded.
			if (messageNameTextBox.Focused)
			{
				_lastUserInputMessageName = messageNameTextBox.Text.Trim();
			}
		}

		private void UpdatePrintNodeMessageList()
		{
			PrintNodeModel pn = null;

			pn = printNodeComboBox.SelectedItem as PrintNodeModel;
			LoadMessageList(pn);
            UpdateMessageFileNameLength(pn);
		}

		/// <summary>
		/// Applies the smallest filename_limit of the node's printers to the text box, with 105
		/// used for a printer lacking the key; limits of 80 and 60 give 60. With no printers the
		/// limit stays 0, which empties the text and which GetUIData rejects.
		/// </summary>
		private void UpdateMessageFileNameLength(PrintNodeModel printNode)
		{
			List<PrinterModel> printerList = printNode.GetPrinters();
			int minFileLimit = 0;
		    int fileLimit = 105; //Default file limit for all printers
			foreach (PrinterModel p in printerList)
			{
				fileLimit = p.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "filename_limit", 105);
                if (minFileLimit == 0 || fileLimit < minFileLimit) minFileLimit = fileLimit;
			}
			
			// Update file name length limit
			messageNameTextBox.MaxLength = minFileLimit;
			if (messageNameTextBox.Text.Length > minFileLimit)
			{
				messageNameTextBox.Text = messageNameTextBox.Text.Substring(0, minFileLimit);
			}
		}

		/// <summary>
		/// The button is enabled only when the selected template differs, ignoring case, from the
		/// stored default; the "none" entry compares as an empty string.
		/// </summary>
		private void UpdateSetAsDefaultButtonStatus()
		{
			PrintNodeModel pn = null;
			pn = printNodeComboBox.SelectedItem as PrintNodeModel;
			string d1 = string.Empty;
			string d2 = string.Empty;
			if (pn != null) d1 = Host.Settings.GetDefaultTemplateMessageName(pn.Id);
			if (templateMessageComboBox.SelectedIndex > 0) d2 = templateMessageComboBox.SelectedItem as string;
            setAsDefaultButton.Enabled = !d2.Equals(d1, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Rebuilds the template list from the node's stored message files and skips files of zero
		/// length. It then preselects the stored default template and writes a proposed message
		/// name into the text box.
		/// </summary>
		private void LoadMessageList(PrintNodeModel printNode)
		{
			string[] msgfilelist = PrintNodeManager.StorageAgent.GetMessageList(printNode.Id);
			templateMessageComboBox.Items.Clear();
			templateMessageComboBox.Items.Add(ThisUtils.GetResourceString("NEWMESSAGE_NONETEMPLATE"));
			for (int i = 0; i < msgfilelist.Length; i++)
			{
				FileInfo info = new FileInfo(msgfilelist[i]);
				if (info.Length > 0L)
				{
					string name = Path.GetFileNameWithoutExtension(info.Name);
					templateMessageComboBox.Items.Add(name);
				}
			}

			int templateIndex = 0;
            string defaultTemplateMessageName = Host.Settings.GetDefaultTemplateMessageName(printNode.Id);
			// Starts at 1 to skip the "none" entry; when no entry matches the default, "none" at
			// index 0 stays selected.
			for (int i = 1; i < templateMessageComboBox.Items.Count; i++)
			{
                if (defaultTemplateMessageName.Equals(templateMessageComboBox.Items[i].ToString(), StringComparison.OrdinalIgnoreCase))
				{
					templateIndex = i;
					break;
				}
			}
			templateMessageComboBox.SelectedIndex = templateIndex;
			// Disabled when only the "none" entry exists.
			templateMessageComboBox.Enabled = (templateMessageComboBox.Items.Count > 1);

			// Generate a new name for the new Message
			string newMessageFileName = string.Empty;
			string lastMessageFileName = _lastUserInputMessageName;
			if (lastMessageFileName != string.Empty)
			{
				// Strips trailing digits to get a base name: "Batch12" gives "Batch" and "Box 3"
				// gives "Box". An all-digit input such as "123" finds no non-digit, so the
				// resource default name is used.
				for (int i = lastMessageFileName.Length - 1; i >= 0; i--)
				{
					if (lastMessageFileName[i] < '0' || lastMessageFileName[i] > '9')
					{
						newMessageFileName = lastMessageFileName.Substring(0, i + 1).Trim();
						break;
					}
				}
			}

			if (newMessageFileName == string.Empty)
			{
				newMessageFileName = ThisUtils.GetResourceString("MESSAGENAMEEDITOR_NEWMESSAGENAME");
			}

			// A typed name is kept unless it already exists on the node. Otherwise the first free
			// numbered name is taken: if "Batch12" exists and "Batch1" does not, the result is
			// "Batch1".
			if (_lastUserInputMessageName == string.Empty || Host.PrintNodeStorageAgentInstance.ExistsMessage(printNode.Id, _lastUserInputMessageName))
			{
				// No upper bound; the loop ends at the first name that ExistsMessage reports as
				// absent.
				for (int i = 1; ; i++)
				{
					string testMessageName = newMessageFileName + i.ToString();
					if (!Host.PrintNodeStorageAgentInstance.ExistsMessage(printNode.Id, testMessageName))
					{
						lastMessageFileName = testMessageName;
						break;
					}
				}
			}

			messageNameTextBox.Text = lastMessageFileName;
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			if (GetUIData(true))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		#region Form class helper

		private void InitializeData()
		{
			_isEdit = false;
            _disablePrintNodeSelection = false;
			_printNode = null;
			_printNodeId = string.Empty;
			_templateMessageName = string.Empty;
			_messageName = ThisUtils.GetResourceString("MESSAGENAMEEDITOR_NEWMESSAGENAME");
		}

		private void InitializeUI()
		{
			bool includeAll = !_isEdit;
			List<PrintNodeModel> printNodes = _printNodeManager.GetSortedPrintNodeList(includeAll);
			printNodeComboBox.Items.Clear();
			printNodeComboBox.Items.AddRange(printNodes.ToArray());
			printNodeComboBox.Enabled = !_disablePrintNodeSelection;

			if (_isEdit)
			{
				Text = ThisUtils.GetResourceString("MESSAGENAMEEDITOR_SAVEMESSAGEASTITLE");
				templateMessageLabel.Visible = false;
				templateMessageComboBox.Visible = false;
				setAsDefaultButton.Visible = false;
				// Shrinks the form by the vertical gap between the hidden button row and the
				// cancel button.
				Height = Height - (setAsDefaultButton.Location.Y - cancelButton.Location.Y);
			}
			else
			{
				Text = ThisUtils.GetResourceString("MESSAGENAMEEDITOR_NEWMESSAGETITLE");
			}
		}

		/// <summary>
		/// Selects the combo entry whose Id matches _printNode ignoring case; if none matches, the
		/// selection is left unchanged.
		/// </summary>
		private void UpdateUIData()
		{
			// the function UpdatePrintNodeMessageList() need this be set
			PrintNodeModel p = null;
			for (int i = 0; i < printNodeComboBox.Items.Count; i++)
			{
				p = printNodeComboBox.Items[i] as PrintNodeModel;
				// _printNode must have been set by SetData before the form is shown.
				if (_printNode.Id.Equals(p.Id, StringComparison.OrdinalIgnoreCase))
				{
					printNodeComboBox.SelectedIndex = i;
					break;
				}
			}

			if (!_isEdit)
			{
				UpdatePrintNodeMessageList();
			}
			else
			{
				// Save-as mode only shows the given name and applies the length limit of that
				// node; no template list is loaded.
				messageNameTextBox.Text = _messageName;
				UpdateMessageFileNameLength(_printNode);
			}
		}

        private static bool IsSupportedCharacter(char ch)
        {
            return ((ch >= (char)32 && ch <= (char)126) // ASCII
                || (ch >= (char)128 && ch <= (char)255) // Extended ASCII
                || (ch >= (char)256 && ch <= (char)383) // Latin Extended-A
                || (ch >= (char)1024 && ch <= (char)1116)); // Cyrillic
        }

		/// <summary>
		/// When Unicode names are disabled, each character outside IsSupportedCharacter and the
		/// allowed-characters setting is passed through ASCII encoding, which replaces it with '?'.
		/// The result then differs from the input, which ValidateMessageName rejects.
		/// </summary>
		private static string ConvertToValidMessageName(string messageName)
		{
			string validFileName = messageName;
			string allowedMessesageNameChars = Host.Settings.AllowedMessageNameChars;

			if (!Host.Settings.EnableUnicodeMessageName)
			{
				StringBuilder sb = new StringBuilder();
				try
				{
					char[] chars = messageName.ToCharArray();
    				for (int i = 0; i < chars.Length; i++)
    				{
						if (IsSupportedCharacter(chars[i])) sb.Append(chars[i]);
						else if (allowedMessesageNameChars.IndexOf(chars[i]) >= 0) sb.Append(chars[i]);
						else sb.Append(Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(chars,i,1)));
    				}
    				validFileName = sb.ToString();
				}
				catch
				{
					// If any conversion step throws, the whole name becomes "?".
					validFileName = "?";
				}
			}
			
			return validFileName;
		}

		/// <summary>
		/// Throws when the name is not a valid file name or when conversion would change it;
		/// otherwise it returns the name unchanged.
		/// </summary>
		public static string ValidateMessageName(string messageName)
		{
			string convertedName = ConvertToValidMessageName(messageName);
			if (!FileIOUtility.IsValidWindowsLinuxFileName(messageName) || convertedName != messageName)
			{
				throw new Exception(ThisUtils.GetResourceString("MESSAGENAMEEDITOR_ERROR_INVALIDMESSAGENAME"));
			}

			return convertedName;
		}

		/// <summary>
		/// Each failed check throws with a resource message, and the catch shows it. c records the
		/// control that receives focus after the error.
		/// </summary>
		private bool GetUIData(bool displayError)
		{
			Control c = null;
			try
			{
				PrintNodeModel p = printNodeComboBox.SelectedItem as PrintNodeModel;
				if (p == null)
				{
					c = printNodeComboBox;
					throw new Exception(ThisUtils.GetResourceString("MESSAGENAMEEDITOR_ERROR_PRINTNODEEMPTY"));
				}

				_printNodeId = p.Id;

                // We should also check if the Substrate is configured
                if (!p.IsConfiguredOK() || messageNameTextBox.MaxLength == 0)
                {
                    throw new Exception(ThisUtils.GetResourceString("PRINTNODEPANEL_NOTALLSUBSTRATECONFIGURED"));
                }

				// With no selection (index -1), the previous template name is kept.
				if (templateMessageComboBox.SelectedIndex == 0) // None template ( index == 0)
				{
					_templateMessageName = string.Empty;
				}
				else if (templateMessageComboBox.SelectedIndex > 0)
				{
					_templateMessageName = templateMessageComboBox.SelectedItem as string;
				}

				_messageName = messageNameTextBox.Text.Trim();
				// Trailing periods are removed, so "Job.." becomes "Job".
				while (_messageName.Length > 0 && _messageName.EndsWith("."))
				{
					_messageName = _messageName.Substring(0, _messageName.Length - 1);
				}
				
				if (_messageName.Length == 0)
				{
					messageNameTextBox.Text = string.Empty;
					c = messageNameTextBox;
					throw new Exception(ThisUtils.GetResourceString("MESSAGENAMEEDITOR_ERROR_MESSAGENAMEEMPTY"));
				}

				c = messageNameTextBox;
				ValidateMessageName(_messageName);
				c = null;

				// Truncation happens after validation, so it only shortens a name that has already
				// been accepted.
				if (_messageName.Length > messageNameTextBox.MaxLength) _messageName = _messageName.Substring(0, messageNameTextBox.MaxLength);

				string id = MessageModel.GetDocumentId(_printNodeId, _messageName);
				// A message of the same node and name that is already open as a document is
				// refused.
				if (_docContainer.IsDocumentOpen(DocumentTypeEnum.MessageDocument, id))
				{
					c = messageNameTextBox;
					string msg = ThisUtils.GetResourceString("MESSAGENAMEEDITOR_WARNING_MESSAGEALREADYOPEN", _messageName);
					throw new Exception(msg);
				}

				if (_messageName.Equals(_templateMessageName, StringComparison.OrdinalIgnoreCase))
				{
					c = messageNameTextBox;
					string msg = ThisUtils.GetResourceString("MESSAGENAMEEDITOR_WARNING_MESSAGENAMEEQUALSTEMPLATE", _messageName);
					throw new Exception(msg);
				}

				// When the name exists, the user is asked to overwrite; answering no reselects the
				// text and keeps the dialog open without an error.
				if (PrintNodeManager.StorageAgent.ExistsMessage(_printNodeId, _messageName))
				{
					string msg = ThisUtils.GetResourceString("MESSAGENAMEEDITOR_WARNING_OVERWRITEMESSAGENAME", _messageName);
					if (!GeneralUtility.YesToPrompt(this, msg, true, null))
					{
						messageNameTextBox.SelectAll();
						messageNameTextBox.Focus();
						return false;
					}
				}

				return true;
			}
			catch (Exception x)
			{
				GeneralUtility.ShowError(this, x.Message, null);
				if (c != null) c.Focus();

				return false;
			}
		}

		#endregion

		#region IDataEditorUI implementation

		public void SetData(object data)
		{
			// Only an exact object[] is accepted, holding the print node first and an optional
			// message name second.
			if (data.GetType() != typeof(object[])) throw new ArgumentException("Invalid argument type - data.");

			object[] objList = data as object[];
			_printNode = objList[0] as PrintNodeModel;
			_printNodeId = _printNode.Id;
			if (objList.Length > 1 && objList[1] != null)
			{
				_messageName = objList[1] as string;
			}
		}

		public object GetData()
		{
			// Order is node id, message name, template name; the template is empty when "none" was
			// chosen.
			return new string[]{_printNodeId, _messageName, _templateMessageName};
		}

		public bool AddDataUI(IWin32Window parent, params object[] args)
		{
			// Process addin args
			_isEdit = false;
			// args[0] is the manager and args[1] the document container; an optional third
			// argument sets whether node selection is locked.
			_printNodeManager = args[0] as PrintNodeManager;
			_docContainer = args[1] as DocumentContainer;
		    if (args.Length>2)
		    {
		        _disablePrintNodeSelection = (bool) args[2];
		    }

			// Generate a new name for the new Message
			string formatString = _messageName + "{0}";
			int idx = 1;
			while (true)
			{
				string checkMessageName = string.Format(formatString, idx);
				if (!_docContainer.ExistsDocumentTitle(DocumentTypeEnum.MessageDocument, checkMessageName))
				{
					_messageName = checkMessageName;
					break;
				}

				idx++;
			}

			DialogResult result = ShowDialog(parent);

            Close();
			return result == DialogResult.OK;
		}

		public bool EditDataUI(IWin32Window parent, params object[] args)
		{
			// Process addin args
			_isEdit = true;
			// Save-as mode always locks the print node selection, whatever args contain.
			_disablePrintNodeSelection = true;
			_printNodeManager = args[0] as PrintNodeManager;
			_docContainer = args[1] as DocumentContainer;

			DialogResult result = ShowDialog(parent);

		    Close();
			return result == DialogResult.OK;
		}

		#endregion
    }
}

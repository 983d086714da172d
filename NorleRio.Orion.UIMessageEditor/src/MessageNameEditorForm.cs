/*
 * A modal dialog that asks for a message name when a message is created or saved under a new name,
 * then checks that name before accepting it. AddDataUI or EditDataUI sets the mode and the target
 * printer and shows the dialog. Loading the form applies the title and shows the current name.
 * Pressing OK runs GetUIData, which trims and validates the name, rejects an unchanged name in
 * save-as mode, and asks the printer whether a file with that name already exists. The caller
 * reads the accepted name back through GetData.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.UI;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using System.Collections.Generic;

namespace NorleRio.Orion.UIMessageEditor
{
	public class MessageNameEditorForm : OrionFormBase, IDataEditorUI
	{

		#region Private Member Vars

		/// <summary>
		/// Printer that is asked whether the chosen name already exists; it is set from the first
		/// argument of AddDataUI or EditDataUI.
		/// </summary>
		private PrinterModel _printer;
		private string _messageName		= string.Empty; 	
		/// <summary>
		/// Picks the save-as title and turns on the check against _oldMessageName; it is set before
		/// ShowDialog, so it is already known when Load runs.
		/// </summary>
		private bool _isEdit			= false;
		/// <summary>
		/// Name the message had when EditDataUI was called; the new name must differ from it,
		/// ignoring case.
		/// </summary>
		private string _oldMessageName	= string.Empty;
		private string _lastUserInputMessageName = string.Empty;

		#endregion
		
		#region Constructor, Dispose, and Constants
		
		public MessageNameEditorForm()
		{
			// Required for Windows Form Designer support.
			InitializeComponent();

			// Default name for a new message; SetData replaces it when the caller supplies a name.
			_messageName = UIFactory.GetResourceString("MESSAGENAMEEDITOR_NEWMESSAGENAME");
		}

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

		#endregion
		
		#region Private Member Vars

		private System.Windows.Forms.TextBox messageNameTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Drawing.Printing.PrintDocument printDocument2;

		#endregion			
						
		#region Event Handler

		/// <summary>
		/// Load runs inside ShowDialog, after AddDataUI or EditDataUI has set the mode, so
		/// InitializeUI picks the right title.
		/// </summary>
		private void MessageNameEditorForm_Load(object sender, EventArgs e)
		{
			InitializeUI();
			UpdateUIData();
		}

		private void messageNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Only text typed while the box has focus is recorded, so filling the box from code
			// does not overwrite the saved user input.
			if(messageNameTextBox.Focused)
			{
				_lastUserInputMessageName = messageNameTextBox.Text.Trim();
			}
		}

		/// <summary>
		/// Updates the maximum message file name length.
		/// </summary>
		/// <param name="printNode">The print node.</param>
		/// <remarks>The maximum message file name length is the smallest limit configured 
		/// for the printers connected to the node. A node can connect to more than one 
		/// printer. A printer without a configured limit counts as 105 characters.</remarks>
		private void UpdateMessageFileNameLength(PrintNodeModel printNode)
		{
			List<PrinterModel> printerList = printNode.GetPrinters();
			int maximumMessageFileNameLength = 0;
			int maximumMessageFileNameLengthTemp;

			foreach (PrinterModel printer in printerList)
			{
				maximumMessageFileNameLengthTemp = printer.Configuration.GetIntProperty(PrinterConfigurationModel.SUPPORTED_FEATURES_SECTION, "filename_limit", 105);

				if ((maximumMessageFileNameLength == 0) || (maximumMessageFileNameLengthTemp < maximumMessageFileNameLength))
				{
					maximumMessageFileNameLength = maximumMessageFileNameLengthTemp;
				}
			}

			messageNameTextBox.MaxLength = maximumMessageFileNameLength;

			if(messageNameTextBox.Text.Length > maximumMessageFileNameLength)
			{
				messageNameTextBox.Text = messageNameTextBox.Text.Substring(0, maximumMessageFileNameLength);
			}
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// The Cancel button closes the dialog through its designer-set DialogResult, but OK
			// only closes after validation passes. Because okButton is the AcceptButton, pressing
			// Enter runs the same checks.
			if(GetUIData(true))
			{
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		#endregion
		
		#region Private Member Functions

		private void InitializeUI()
		{
			// Takes the owner's background colour, so the dialog matches the window that opened
			// it.
			if(Owner != null)
			{
				BackColor = Owner.BackColor;
			}
			
			// Shows the name in a font 1.2 times the form's size, for example 12 points on a 10
			// point form.
			messageNameTextBox.Font = new System.Drawing.Font(this.Font.FontFamily, this.Font.Size * 1.2f);

			if(_isEdit)
			{
				Text = UIFactory.GetResourceString("MESSAGENAMEEDITOR_SAVEMESSAGEASTITLE");
			}
			else
			{
				Text = UIFactory.GetResourceString("MESSAGENAMEEDITOR_NEWMESSAGETITLE");
			}

			okButton.Text			= UIFactory.GetResourceString("BUTTONTEXT_OK");
			cancelButton.Text		= UIFactory.GetResourceString("BUTTONTEXT_CANCEL");
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageNameEditorForm));
			this.messageNameTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.printDocument2 = new System.Drawing.Printing.PrintDocument();
			this.SuspendLayout();
			// 
			// messageNameTextBox
			// 
			resources.ApplyResources(this.messageNameTextBox, "messageNameTextBox");
			this.messageNameTextBox.Name = "messageNameTextBox";
			this.messageNameTextBox.TextChanged += new System.EventHandler(this.messageNameTextBox_TextChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// MessageNameEditorForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.messageNameTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageNameEditorForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.MessageNameEditorForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

				#region IDataEditorUI Members

		private void UpdateUIData()
		{
			messageNameTextBox.Text = _messageName;
		}

        private bool GetUIData(bool displayError)
        {
            Control controlWithError = null;
            string confirmMessage;

            try
            {
                // Trailing dots are removed after trimming, so " Label.. " becomes "Label", and
                // "..." becomes empty and fails the empty-name check below.
                _messageName = messageNameTextBox.Text.Trim();

                while (_messageName.Length > 0 && _messageName.EndsWith("."))
                {
                    _messageName = _messageName.Substring(0, _messageName.Length - 1);
                }

                if (_messageName.Length == 0)
                {
                    messageNameTextBox.Text = string.Empty;
                    controlWithError = messageNameTextBox;
                    throw new Exception(UIFactory.GetResourceString("MESSAGENAMEEDITOR_ERROR_MESSAGENAMEEMPTY"));
                }

                // The text box is marked before validation so that, if ValidateMessageName throws,
                // the catch block gives it focus. The mark is cleared once validation passes.
                controlWithError = messageNameTextBox;
                NorleRio.Orion.UI.MessageNameEditorForm.ValidateMessageName(_messageName);
                controlWithError = null;

                // A name longer than the box's MaxLength is cut to that length.
                if (_messageName.Length > messageNameTextBox.MaxLength)
                {
                    _messageName = _messageName.Substring(0, messageNameTextBox.MaxLength);
                }

                if (_isEdit)
                {
                    // In save-as mode, a name equal to the current one, ignoring case, is rejected
                    // with a warning rather than overwriting the open message.
                    if (_messageName.Equals(_oldMessageName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        controlWithError = messageNameTextBox;
                        messageNameTextBox.SelectAll();
                        throw new Exception(UIFactory.GetResourceString("MESSAGENAMEEDITOR_WARNING_MESSAGEALREADYOPEN", _messageName));
                    }
                }

                if (ExistMessage(_messageName))
                {
                    confirmMessage = UIFactory.GetResourceString("MESSAGENAMEEDITOR_WARNING_OVERWRITEMESSAGENAME", _messageName);

                    // If the user declines to overwrite, the method returns false without an
                    // error, so the dialog stays open with the name selected for editing.
                    if (!GeneralUtility.YesToPrompt(this, confirmMessage, true, null))
                    {
                        messageNameTextBox.SelectAll();
                        messageNameTextBox.Focus();
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exp)
            {
                // Every rejection thrown above ends here. Its message is shown and the method
                // returns false, so okButton_Click leaves the dialog open.
                GeneralUtility.ShowError(this, exp.Message, null);

                if (controlWithError != null)
                    controlWithError.Focus();

                return false;
            }
        }

        /// <summary>
        /// Checks whether a message with the given name exists on the printer.
        /// </summary>
        /// <param name="messageName">Name of the message.</param>
        private bool ExistMessage(string messageName)
        {
            const string TITLE = "Check Message Name";
            const string STATUS = "Check whether the specified message name already exists...";

            // The remote path is the printer message folder plus the name, with ".orion" appended
            // unless the name already ends with it, so "Label" becomes "Label.orion".
            string remoteFile = Host.ORION_PRINTER_FTP_MESSAGE_FOLDER + messageName;
            List<PrinterConnectionModel.PrinterJob> messageExistsCheck;
            PrinterConnectionModel.PrinterJob messageExistsPrinterJob;
            long messageExists;

            if (!remoteFile.EndsWith(".orion"))
                remoteFile += ".orion";

            messageExistsCheck = new List<PrinterConnectionModel.PrinterJob>();
            messageExistsPrinterJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CheckIfRemoteFileExists, remoteFile, null);
            messageExistsCheck.Add(messageExistsPrinterJob);

            // The check runs as a one-job batch. If the batch does not succeed, the name counts as
            // not existing and no overwrite prompt is shown.
            if (Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobsOnTablet(this, _printer, TITLE, STATUS, messageExistsCheck))
            {
                messageExists = (long)messageExistsPrinterJob.Output;

                // A job output of zero or more means the remote file was found.
                if (messageExists >= 0)
                    return true;
            }

            return false;
        }
        public void SetData(object data)
		{
			// A non-string argument leaves _messageName null.
			_messageName = data as string;
		}

		public object GetData()
		{
			return _messageName;
		}

		public bool AddDataUI(IWin32Window parent, params object[] args)
		{
			_isEdit = false;

			// The first argument, if present, is taken as the printer; anything else gives null.
			if (args.Length > 0)
			{
				_printer = args[0] as PrinterModel;
			}

			DialogResult result = ShowDialog(parent);
			// Once ShowDialog returns, the method closes the form and reports true only when the
			// user confirmed with OK.
			Close();

			return result == DialogResult.OK;
		}

		public bool EditDataUI(IWin32Window parent, params object[] args)
		{
			_isEdit				= true;

			if (args.Length > 0)
			{
				_printer = args[0] as PrinterModel;
			}

			// Must follow SetData, because the name held at this point becomes the one that
			// save-as must not repeat.
			_oldMessageName = _messageName;

			DialogResult result = ShowDialog(parent);
			Close();

			return result == DialogResult.OK;
		}

		#endregion
		
	}
}

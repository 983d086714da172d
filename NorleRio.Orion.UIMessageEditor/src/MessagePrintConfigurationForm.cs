using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UIMessageEditor
{
	/// <summary>
	/// "More settings" of a message's printer data (Printer - More Settings on the ribbon of Orion's
	/// main window and of the message editor container): whether the printer reloads the print
	/// configuration saved in the message when it loads the message, and pre-building. OK writes
	/// the changed values into the printer data (which marks the message modified).
	/// </summary>
	public partial class MessagePrintConfigurationForm : OrionFormBase
	{
		private MessageModel.PrinterData _printerData = null;

		public MessagePrintConfigurationForm()
		{
			InitializeComponent();
		}

		public void Initialize(MessageModel.PrinterData printerData)
		{
			_printerData = printerData;
		}

		private void MessagePrintConfigurationForm_Load(object sender, EventArgs e)
		{
			PrinterModel printer = _printerData.Printer;
			// The printer type decides whether the user may choose: Always and No fix the value.
			PrinterTypeModel.ReloadConfigFromMessageEnum reloadMode = printer.PrinterType.ReloadConfigFromMessage;
			reloadConfigCheckBox.Checked = _printerData.ReloadConfig;
			reloadConfigCheckBox.Enabled = reloadMode == PrinterTypeModel.ReloadConfigFromMessageEnum.UserSelectYes
				|| reloadMode == PrinterTypeModel.ReloadConfigFromMessageEnum.UserSelectNo;

			PrintheadModel printhead = _printerData.PrintheadData.Count > 0 ? _printerData.PrintheadData[0].Printhead : null;
			bool preBuildAlwaysOn = printhead != null && printhead.GetPrintheadType().PreBuildAlwaysOn;
			preBuildCheckBox.Checked = _printerData.PreBuild || preBuildAlwaysOn;
			preBuildCheckBox.Enabled = !preBuildAlwaysOn;

			this.Text = this.Text + " - " + printer.DisplayInfoName;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (reloadConfigCheckBox.Enabled) _printerData.ReloadConfig = reloadConfigCheckBox.Checked;
			if (preBuildCheckBox.Enabled) _printerData.PreBuild = preBuildCheckBox.Checked;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}

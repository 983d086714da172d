/*
 * Edits a printer record in a modal dialog. AddDataUI or EditDataUI stores the PrinterManager and
 * an optional printer list, then shows the form. Load fills the printer type list and copies _data
 * into the controls. Choosing a printer type reloads its compatible printhead types, and choosing
 * a printhead type sets the allowed head count and the jets. Typing a serial number selects both
 * types from it. In add mode with the virtual printer box checked, a serial number is generated
 * from the chosen types instead. On OK, GetUIData validates the controls and writes them back into
 * _data, which GetData returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
	public partial class PrinterEditorForm : OrionFormBase, IDataEditorUI
	{
		/// <summary>
		/// Working record that the controls are loaded from and written back to. It starts as the
		/// default from InitializeData, SetData overwrites it, and GetData returns it.
		/// </summary>
		private PrinterModel _data;
		private PrinterModel _oldData;
		private PrinterManager _printerManager;

		/// <summary>
		/// Optional second argument of AddDataUI or EditDataUI. When it is null,
		/// CreateVirtualPrinterSerialNo checks _printerManager.Printers instead.
		/// </summary>
		private List<PrinterModel> _existingPrinterList = null;

		/// <summary>
		/// Set only by EditDataUI. It makes the serial number read-only, hides the virtual printer
		/// box and limits the printer type list to types that accept the current serial number.
		/// </summary>
		private bool _isEdit = false;
		/// <summary>
		/// Mirrors the virtual printer box. When it is true in add mode, the serial number is
		/// generated from the selected types rather than typed.
		/// </summary>
		private bool _automaticallyCreateSN = false;

		public PrinterEditorForm()
		{
			// InitializeData runs after the controls exist, so _data already holds a default
			// before SetData or Load read it.
			InitializeComponent();

			InitializeData();
		}

		#region -- Event Handlers --

		private void PrinterEditorForm_Load(object sender, EventArgs e)
		{
			// This is because of running in design time
			if (_printerManager == null)
				return;

			// InitializeUI must run first, because it fills the printer type combo that
			// UpdateUIData then selects into.
			InitializeUI();
			UpdateUIData();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// On failure, GetUIData has already shown the reason and focused the offending
			// control, and the dialog stays open.
			if (GetUIData(true))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void serialNoTextBox_TextChanged(object sender, EventArgs e)
		{
			// Only user typing triggers a lookup. Text set from code, such as a generated serial
			// number, arrives while the box is unfocused and leaves the type selection alone.
			if (serialNoTextBox.Focused)
			{
				string serialNo = serialNoTextBox.Text.Trim().ToUpperInvariant();
				UpdatePrinterPrintheadTypeFromSerialNo(serialNo);
			}
		}

		/// <summary>
		/// The printer type supplies the maximum, and the printhead type overrides the minimum and
		/// maximum only with positive values. Non-positive results fall back to 1. Example: a
		/// printer max of 4 with printhead min 2 and max 0 gives 2..4, while no printer type gives
		/// 1..1.
		/// </summary>
		private void SetMaxHeadCountByPrinterPrintheadType(PrinterTypeModel printerType, PrintheadTypeModel printheadType)
		{
			int minHeadCount = 1;
			int maxHeadCount = -1;

			if (printerType != null)
			{
				maxHeadCount = printerType.MaxHeadCount;

				if (printheadType != null)
				{
					if (printheadType.MinHeadCount > 0)
						minHeadCount = printheadType.MinHeadCount;

					if (printheadType.MaxHeadCount > 0)
						maxHeadCount = printheadType.MaxHeadCount;
				}
			}
			
			if (minHeadCount <= 0)
				minHeadCount = 1;
			
			if (maxHeadCount <= 0)
				maxHeadCount = 1;

			totalHeadsUpDown.Minimum = minHeadCount;
			totalHeadsUpDown.Maximum = maxHeadCount;

			// Equal bounds leave a single possible value, so the control is disabled.
			totalHeadsUpDown.Enabled = (totalHeadsUpDown.Minimum != totalHeadsUpDown.Maximum);
		}

		private void printerTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;
			// Passing no printhead type resets the range. Selecting the first entry in the
			// reloaded printhead list raises printheadTypeCombo_SelectedIndexChanged, which
			// narrows the range again.
			SetMaxHeadCountByPrinterPrintheadType(printerType, null);

			LoadPrintheadTypeList(printerType);
		}

		private void printheadTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;
			PrintheadTypeModel printheadType = printheadTypeCombo.SelectedItem as PrintheadTypeModel;
			SetMaxHeadCountByPrinterPrintheadType(printerType, printheadType);

			if (printheadType != null)
			{
				jetsTextBox.Text = printheadType.Jets.ToString();
			}

			// In add mode with automatic serial numbers, each printhead type change regenerates
			// the serial number, unless the user is typing in the serial number box.
			if (_automaticallyCreateSN)
			{
				if (!_isEdit && !serialNoTextBox.Focused)
				{
					CreateVirtualPrinterSerialNo();
				}
			}
		}

		private void virtualPrinterCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (sender == virtualPrinterCheckBox)
			{
				// InitializeUI setting Checked also raises this event, but the box is not focused
				// then, so only a user click changes the mode.
				if (virtualPrinterCheckBox.Focused)
				{
					_automaticallyCreateSN = virtualPrinterCheckBox.Checked;

					serialNoTextBox.Enabled = (!_isEdit && !_automaticallyCreateSN);

					// Which printer types are listed, and whether the combo is enabled, depend on
					// _automaticallyCreateSN, so the list is rebuilt.
					LoadPrinterTypeList();
				}
			}
		}
		#endregion

		#region -- Private Methods --

		private void InitializeData()
		{
			_oldData = null;
			_data = new PrinterModel();
			_data.PrinterTypeId = "CoPilot";
			_data.Heads = 1;
			_data.UpdatePrinterPrintheadJetsAndType(128, "CoPilot");
		}

		private void InitializeUI()
		{
			// SN length setting
			serialNoTextBox.MaxLength = Host.PrinterTypeManagerInstance.GetMaxSNLength();

			// automatically create sn setting
			virtualPrinterCheckBox.Visible = !_isEdit;
			virtualPrinterCheckBox.Checked = _automaticallyCreateSN;

			LoadPrinterTypeList();
		}

		/// <summary>
		/// Types that accept _data.SerialNo are always listed. In add mode, enabled types, or all
		/// types when EnableAllPrinterTypes is set, are listed as well. The earlier selection is
		/// restored where possible; otherwise the first item is selected.
		/// </summary>
		private void LoadPrinterTypeList()
		{
			printerTypeCombo.BeginUpdate();

			PrinterTypeModel selectedItem = printerTypeCombo.SelectedItem as PrinterTypeModel;
			printerTypeCombo.Items.Clear();

			// Should get all printer types because some unavailable printer type
			// may be used by existing virtual printer
			foreach (PrinterTypeModel printerType in Host.PrinterTypeManagerInstance.PrinterTypes)
			{
				if (printerType.IsValidSerialNo(_data.SerialNo))
				{
					printerTypeCombo.Items.Add(printerType);
				}
				else if (!_isEdit)  // in edit mode, only add the item with the same SN
				{
					if (printerType.Enabled || Host.Settings.EnableAllPrinterTypes)
						printerTypeCombo.Items.Add(printerType);
				}
			}

			if (selectedItem != null)
				printerTypeCombo.SelectedItem = selectedItem;

			if (printerTypeCombo.SelectedItem == null && printerTypeCombo.Items.Count > 0)
				printerTypeCombo.SelectedIndex = 0;

			// Outside automatic mode, the printer type follows the typed serial number through
			// UpdatePrinterPrintheadTypeFromSerialNo, so it is never picked by hand.
			if (_automaticallyCreateSN)
			{
				// Don't allow to modify the printer type if there is only one available
				printerTypeCombo.Enabled = (printerTypeCombo.Items.Count > 1) && !_isEdit;
			}
			else
			{
				// if it is not virtual printer, just disable the printer type combo
				printerTypeCombo.Enabled = false;
			}

			printerTypeCombo.EndUpdate();
		}

		/// <summary>
		/// Printhead ids with no matching type are skipped. A type is listed if it accepts the
		/// serial number text, or, in automatic add mode, if its NewId is empty. OK is enabled only
		/// when both a printer type and a printhead type are selected, so an unmatched serial
		/// number blocks saving.
		/// </summary>
		private void LoadPrintheadTypeList(PrinterTypeModel printerType)
		{
			printheadTypeCombo.BeginUpdate();
			printheadTypeCombo.Items.Clear();
			if (printerType != null)
			{
				// get printhead type
				string serialNo = serialNoTextBox.Text.Trim();
				string[] printheadTypeIds = printerType.CompatiblePrintheadTypes;
				foreach (string printheadTypeId in printheadTypeIds)
				{
					PrintheadTypeModel printheadType = Host.PrintheadTypeManagerInstance.GetItem(printheadTypeId);
					if (printheadType != null)
					{
						if ((_automaticallyCreateSN && !_isEdit && string.IsNullOrEmpty(printheadType.NewId))
							|| printheadType.IsValidSerialNo(serialNo))
						{
							printheadTypeCombo.Items.Add(printheadType);
						}
					}
				}

				if (printheadTypeCombo.Items.Count > 0)
					printheadTypeCombo.SelectedIndex = 0;
			}

			if (printheadTypeCombo.Items.Count == 0)
				printheadTypeCombo.Text = string.Empty;

			printheadTypeCombo.Enabled = (printheadTypeCombo.Items.Count > 1);
			printheadTypeCombo.EndUpdate();

			okButton.Enabled = ((printerType != null) && (printheadTypeCombo.SelectedItem != null));
		}

		/// <summary>
		/// A serial number shorter than the minimum length, or one that matches no printer type,
		/// clears the printer type text and the printhead list.
		/// </summary>
		private void UpdatePrinterPrintheadTypeFromSerialNo(string serialNo)
		{
			PrinterTypeModel ptm = null;
			PrintheadTypeModel pthm = null;

			int minSNLength = Host.PrinterTypeManagerInstance.GetMinSNLength();
			if (serialNo.Trim().Length >= minSNLength)
			{
				ptm = Host.PrinterTypeManagerInstance.GetPrinterTypeFromSerialNo(serialNo);
				if (ptm != null)
				{
					// Assigning the already selected item raises no SelectedIndexChanged, so the
					// handler is called directly to rebuild the printhead list for the new serial
					// number.
					if (printerTypeCombo.SelectedItem != ptm)
						printerTypeCombo.SelectedItem = ptm;
					else 
						printerTypeCombo_SelectedIndexChanged(this, null);

					// get printhead type
					if (printheadTypeCombo.Items.Count > 1)
					{
						// With a single candidate, LoadPrintheadTypeList has already selected it,
						// so the serial number decides only among several.
						pthm = Host.PrinterTypeManagerInstance.GetPrintheadTypeFromSerialNo(ptm, serialNo, 0);
						if (pthm != null)
						{
							printheadTypeCombo.SelectedItem = pthm;
						}
					}
				}
			}

			if (ptm == null)
			{
				printerTypeCombo.Text = string.Empty;
				printheadTypeCombo.Items.Clear();
			}
		}

		private void CreateVirtualPrinterSerialNo()
		{
			PrintheadTypeModel printheadType = printheadTypeCombo.SelectedItem as PrintheadTypeModel;
			PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;

			if (printerType != null && printheadType != null && !serialNoTextBox.Focused)
			{
				// if the printer list from printer panel exists, it will be used 
				// when creating the serial number of the virtual printer
				// the primary purpose of this parameter is to
				// show the proposed printer addition when adding all virtual printer.
				List<PrinterModel> printerList = _existingPrinterList;
				// if it is null, all printer on the printer panel would be checked.
				if (printerList == null)
					printerList = _printerManager.Printers;

				string serialNo = PrinterTypeManager.CreateVirtualPrinterSerialNo(printerType, printheadType, printerList);
				// The text is set while the box is unfocused, so serialNoTextBox_TextChanged does
				// not derive the types from it again.
				serialNoTextBox.Text = serialNo;
			}
		}

		private void UpdateUIData()
		{
			serialNoTextBox.Text = _data.SerialNo;
			serialNoTextBox.ReadOnly = _isEdit;

			if (_data.SerialNo != string.Empty)
				UpdatePrinterPrintheadTypeFromSerialNo(_data.SerialNo);

			// The stored type ids are applied after the serial number lookup and override what it
			// chose. The printer type must be selected first, because its handler rebuilds the
			// printhead list.
			PrinterTypeModel printerType = Host.PrinterTypeManagerInstance.GetItem(_data.PrinterTypeId);
			printerTypeCombo.SelectedItem = printerType;

			PrintheadTypeModel printheadType = Host.PrintheadTypeManagerInstance.GetItem(_data.Printheads[0].PrintheadTypeId);
			printheadTypeCombo.SelectedItem = printheadType;

			// A stored head count outside the range of the current types would make assigning Value
			// throw. The range is widened first so an existing record still loads.
			if (_data.Heads > totalHeadsUpDown.Maximum)
			{
				totalHeadsUpDown.Maximum = _data.Heads;
			}
			if (_data.Heads < totalHeadsUpDown.Minimum)
			{
				totalHeadsUpDown.Minimum = _data.Heads;
			}
			totalHeadsUpDown.Value = _data.Heads;
		}

		/// <summary>
		/// Each check records the control to focus and throws its message, and the catch block
		/// shows the message. When the user declines a prompt, the exception carries an empty
		/// message, so no second error appears. The fields of _data are written as checking goes,
		/// even if a later check fails.
		/// </summary>
		private bool GetUIData(bool displayError)
		{
			string reason;
			Control control = null;

			try
			{
				_data.SerialNo = serialNoTextBox.Text.Trim().ToUpperInvariant();
				if (_data.SerialNo == string.Empty)
				{
					control = serialNoTextBox;
					reason = ThisUtils.GetResourceString("PRINTEREDITOR_NOSERIALNO");
					throw (new Exception(reason));
				}

				if (!PrinterTypeManager.IsValidSerialNo(_data.SerialNo))
				{
					control = serialNoTextBox;
					reason = ThisUtils.GetResourceString("PRINTEREDITOR_INVALIDSERIALNO");
					throw (new Exception(reason));
				}

				// MaxLength limits only typing, so a longer value set from code is cut to the same
				// length here.
				if (_data.SerialNo.Length > serialNoTextBox.MaxLength)
					_data.SerialNo = _data.SerialNo.Substring(0, serialNoTextBox.MaxLength);

				_data.Id = _data.SerialNo;

				PrinterTypeModel printerType = printerTypeCombo.SelectedItem as PrinterTypeModel;
				if (printerType == null)
				{
					control = printerTypeCombo;
					reason = ThisUtils.GetResourceString("PRINTEREDITORR_NOPRINTERTYPESELECTED");
					throw (new Exception(reason));
				}

				PrintheadTypeModel printheadType = printheadTypeCombo.SelectedItem as PrintheadTypeModel;
				if (printheadType == null)
				{
					control = printheadTypeCombo;
					reason = ThisUtils.GetResourceString("PRINTEREDITOR_NOPRINTHEADTYPESELECTED");
					throw (new Exception(reason));
				}

				_data.Heads = (int)(totalHeadsUpDown.Value);
				_data.UpdatePrinterPrintheadJetsAndType(printheadType.Jets, printheadType.Id);

				// Check whether the printer type matches the serial number
				PrinterTypeModel snPrinterType = Host.PrinterTypeManagerInstance.GetPrinterTypeFromSerialNo(_data.SerialNo);
				// A printer type that does not match the serial number is only a warning, which
				// the user may accept.
				if (snPrinterType != printerType)
				{
					control = printerTypeCombo;
					reason = ThisUtils.GetResourceString("PRINTEREDITOR_PRINTERTYPENOTMATCHSERIALNO");
					if (!GeneralUtility.YesToPrompt(this, reason, true, null))
						throw (new Exception(string.Empty));
				}

				// Check whether the printhead type matches the serial number
				IList<PrintheadTypeModel> printheadTypeList = 
					Host.PrinterTypeManagerInstance.GetPrintheadTypeListFromSerialNo(snPrinterType, _data.SerialNo, printheadType.Jets);
				// Candidates come from the serial number's printer type and the selected jet
				// count. That printer type may differ from the selected one if the previous prompt
				// was accepted.
				if (!printheadTypeList.Contains(printheadType))
				{
					control = printheadTypeCombo;
					reason = ThisUtils.GetResourceString("PRINTEREDITOR_PRINTHEADTYPENOTMATCHSERIALNO");
					if (!GeneralUtility.YesToPrompt(this, reason, true, null))
						throw (new Exception(string.Empty));
				}

				// When editing a stored, non-temporary printer, the print node panel can refuse
				// the update and give the reason shown.
				if (_isEdit)
				{
					PrinterModel existingPrinter = _printerManager.GetItem(_data.Id);
					if (existingPrinter != null && !existingPrinter.IsTemporary)
					{
						if (!Host.PrintNodePanelInstance.IsSafeToUpdatePrinterInfo(_data, out reason))
							throw (new Exception(reason));
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				if (ex.Message != null && ex.Message != string.Empty)
				{
					GeneralUtility.ShowError(this, ex.Message);
				}
				if (control != null && control.Enabled)
					control.Focus();
			}

			return false;
		}
		#endregion

		#region -- IDataEditorUI Interface -- 
		public void SetData(object data)
		{
			// Must be called before the dialog is shown, so Load displays the copied values.
			_oldData = data as PrinterModel;
			_data.CopyWithoutConfiguration(_oldData);
		}

		public object GetData()
		{
			return _data;
		}

		/// <summary>
		/// args[0] is the PrinterManager and args[1] the optional printer list. Without args[0],
		/// Load skips all setup. Returns true only when OK closed the dialog.
		/// </summary>
		public bool AddDataUI(IWin32Window parent, params object[] args)
		{
			if (args.Length > 0)
				_printerManager = args[0] as PrinterManager;

			if (args.Length > 1)
				_existingPrinterList = args[1] as List<PrinterModel>;

			DialogResult result = ShowDialog(parent);
			Close();
			return (result == DialogResult.OK);
		}

		public bool EditDataUI(IWin32Window parent, params object[] args)
		{
			if (args.Length > 0)
				_printerManager = args[0] as PrinterManager;

			if (args.Length > 1)
				_existingPrinterList = args[1] as List<PrinterModel>;

			// Both flags must be set before ShowDialog, because InitializeUI and
			// LoadPrinterTypeList read them during Load.
			_isEdit = true;
			_automaticallyCreateSN = false;

			DialogResult result = ShowDialog(parent);
			Close();
			return (result == DialogResult.OK);
		}
		#endregion
	}
}

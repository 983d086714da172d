/*
 * Edits the ink level of one printhead in a modal dialog. A caller gives starting values through
 * SetData and the args of EditDataUI, which then shows the dialog. Load sets the button texts and
 * title, and Shown copies the fields into the controls. On OK, the radio choice becomes a level
 * that GetData returns. Both radio buttons share one handler, which enables the number box only in
 * input mode.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI {
	public partial class PrinterInkLevelEditorForm : Form, IDataEditorUI {
		public PrinterInkLevelEditorForm() {
			InitializeComponent();
		}

		private string _printerSN;
		private int _printheadIndex;
		/// <summary>
		/// _inputInkLevel picks which radio button starts checked. _inkLevel is both the starting
		/// value shown and the result returned.
		/// </summary>
		private bool _inputInkLevel = false;
		private int _inkLevel = 0;

		private void PrinterInkLevelEditorForm_Load(object sender, EventArgs e) {
			InitializeUI();
		}

		private void PrinterInkLevelEditorForm_Shown(object sender, EventArgs e) {
			SetUIData();
		}

		private void resetToFullRadioButton_CheckedChanged(object sender, EventArgs e) {
			UpdateControlStatus();
		}

		private void okButton_Click(object sender, EventArgs e) {
			if (GetUIData(true)) {
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void InitializeUI() {
			okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
			cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
			// The title set in the designer serves as a format string, so EditDataUI must set the
			// serial and printhead index before Load runs.
			this.Text = string.Format(this.Text, ThisUtils.GetResourceString("GLOBAL_PRINTHEADINFO", _printerSN, _printheadIndex));
		}

		private bool GetUIData(bool displayError) {
			Control ctrl = null;
			try {
				if (resetToFullRadioButton.Checked) {
					// Reset to full ignores the number box: a box showing 40 still gives 100.
					_inkLevel = 100;
				} else {
					_inkLevel = (int)inkLevelNumericUpDown.Value;
				}
				return true;
			} catch (Exception ex) {
				if (displayError) GeneralUtility.ShowError(this, ex.Message);
				if (ctrl != null) ctrl.Focus();
				return false;
			}
		}

		private void SetUIData() {
			if (_inputInkLevel) {
				inputInkLevelRadioButton.Checked = true;
				inkLevelNumericUpDown.Focus();
			} else {
				resetToFullRadioButton.Checked = true;
			}
			// The number box gets _inkLevel even in reset mode, so switching to input mode shows
			// the earlier level.
			GeneralUtility.SetNumericUpDownIntValue(inkLevelNumericUpDown, _inkLevel);
			// Selecting all the text lets the user's first keystrokes replace the value.
			inkLevelNumericUpDown.Select(0, inkLevelNumericUpDown.Text.Length);
			UpdateControlStatus();
		}

		private void UpdateControlStatus() {
			inkLevelNumericUpDown.Enabled = inputInkLevelRadioButton.Checked;
		}

		#region IDataEditorUI Members
		public void SetData(object data) {
			// The data must be a boxed int, or the unboxing cast throws.
			_inkLevel = (int)data;
		}

		public object GetData() {
			return _inkLevel;
		}

		public bool AddDataUI(IWin32Window parent, params object[] args) {
			// Not used
			return false;
		}

		/// <summary>
		/// The args are, in order: serial string, printhead index int, input-mode bool and ink
		/// level int. Trailing ones may be left out, and a fourth arg overrides the value set by
		/// SetData.
		/// </summary>
		public bool EditDataUI(IWin32Window parent, params object[] args) {
			if (args != null) {
				if (args.Length > 0) _printerSN = args[0] as string;
				if (args.Length > 1) _printheadIndex = (int)args[1];
				if (args.Length > 2) _inputInkLevel = (bool)args[2];
				if (args.Length > 3) _inkLevel = (int)args[3];
			}
			DialogResult result = ShowDialog(parent);
			Close();
			return result == DialogResult.OK;
		}
		#endregion
	}
}

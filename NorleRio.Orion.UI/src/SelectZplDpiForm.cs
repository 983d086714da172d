/*
 * Collects settings for converting a ZPL label: print density, keeping the label's own DPI, DPI
 * correction, rotation, a fallback label size in inches, alignment and the maximum input-field
 * length. The values travel as one object array. SetData unpacks it into fields, and Load fills
 * the DPI list from host settings and copies the fields into the controls. OK validates the
 * controls and writes them back, and GetData packs the fields in the same order that SetData reads
 * them. UpdateControlStatus runs on load and whenever the rotation or the original-DPI box
 * changes, and it keeps the two DPI check boxes consistent with the rotation.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public partial class SelectZplDpiForm : OrionFormBase, IDataSelectorUI
    {
        public SelectZplDpiForm()
        {
            InitializeComponent();
        }

        private int _dpi = 300;
        private bool _originalDpi = false;
        private bool _keepAspect = false;
        private int _autoDataLength = 24;
        private int _orientation = 0;
        private float _labelWidth = 0f;
        private float _labelHeight = 0f;
        private MessageModel.LabelAlignmentEnum _labelAlignment;

        /// <summary>
        /// Gives the rotation in degrees for each orientation combo index, in the order of its
        /// items. The negative values mark the two auto-rotate choices.
        /// </summary>
        private int[] _orientationDegrees = { 0, 90, 270, 180, -90, -270 };

        /// <summary>
        /// Guards UpdateControlStatus against reentry, because changing a check box inside it
        /// raises CheckedChanged, which calls it again.
        /// </summary>
        private bool _inUpdate = false;

        public void SetData(object data)
        {
            // The array order is: dpi int, original-DPI bool, keep-aspect bool, degrees int, width
            // float, height float, alignment enum and max field length int. A shorter array keeps
            // the defaults for the missing tail, and each element must be boxed as that exact type
            // or the cast throws.
            object[] argData = data as object[];
            if (argData.Length > 0) _dpi = (int)argData[0];
            if (argData.Length > 1) _originalDpi = (bool)argData[1];
            if (argData.Length > 2) _keepAspect = (bool)argData[2];
            if (argData.Length > 3) _orientation = (int)argData[3];
            if (argData.Length > 4) _labelWidth = (float)argData[4];
            if (argData.Length > 5) _labelHeight = (float)argData[5];
            if (argData.Length > 6) _labelAlignment = (MessageModel.LabelAlignmentEnum)argData[6];
            if (argData.Length > 7) _autoDataLength = (int)argData[7];
        }

        public object GetData()
        {
            return new object[] { _dpi, _originalDpi, _keepAspect, _orientation, _labelWidth, _labelHeight, _labelAlignment, _autoDataLength };
        }

        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            // The args are not read here, so values must be preloaded with SetData.
            DialogResult result = ShowDialog(parent);
            Close();
            return result == DialogResult.OK;
        }

        private void SelectZplDpiForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            SetUIData();
            UpdateControlStatus();
        }

        private void dpiComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Blocks every typed character except digits and control keys such as Backspace.
            // Together with MaxLength 4, this keeps typed DPI to at most four digits.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void orientationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void originalDPICheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (!GetUIData(true)) return;
            
            // Setting DialogResult on a modal form closes it, so ShowDialog in SelectDataUI
            // returns OK.
            DialogResult = DialogResult.OK;
        }

        private void InitializeUI()
        {
            dpiComboBox.Items.Clear();
            // Non-positive entries are never offered as choices. A 0 entry instead switches the
            // box to free text below.
            foreach (int dpi in Host.Settings.ZplDpiList)
            {
                if (dpi > 0) dpiComboBox.Items.Add(dpi);
            }

            if (Host.Settings.ZplDpiList.Contains(0))
            {
                // If 0 is included, allow manual input of DPI.
                dpiComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
            else
            {
                dpiComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        private void UpdateControlStatus()
        {
            if (_inUpdate) return;
            _inUpdate = true;

            bool allowChangeDpi = false;
            // With a rotation chosen and ZPLAllowChangeDpi false, original-DPI ends up unchecked
            // and disabled, and keep-aspect ends up checked and disabled. When changes are allowed
            // but original-DPI is checked, keep-aspect is disabled and unchecked.
            if (orientationComboBox.SelectedIndex == 0)
            {
                /* With No rotation, allow changing DPI. */
                allowChangeDpi = true;
            }
            else
            {
                /* With rotation, allow changing DPI only if settings are enabled. */
                allowChangeDpi = Host.Settings.ZPLAllowChangeDpi;
            }

            originalDPICheckBox.Enabled = allowChangeDpi;
            if (!originalDPICheckBox.Enabled) originalDPICheckBox.Checked = false;
            keepAspectCheckBox.Enabled = allowChangeDpi && !originalDPICheckBox.Checked;
            if (!keepAspectCheckBox.Enabled)
            {
                keepAspectCheckBox.Checked = !allowChangeDpi;
            }

            _inUpdate = false;
        }

        private void SetUIData()
        {
            // A DPI that is not in the list leaves SelectedIndex at -1.
            dpiComboBox.SelectedItem = _dpi;
            if (dpiComboBox.SelectedIndex < 0)
            {
                // Each match overwrites the selection, so the loop ends on the last item not below
                // _dpi. With 203, 300, 600 and _dpi 250, it picks 600; if every item is below
                // _dpi, nothing is selected.
                for (int i = 0; i < dpiComboBox.Items.Count; i++)
                {
                    if (_dpi <= (int)dpiComboBox.Items[i]) dpiComboBox.SelectedIndex = i;
                }
            }
            originalDPICheckBox.Checked = _originalDpi;
            keepAspectCheckBox.Checked = _keepAspect;
            int orientationIndex = Array.IndexOf(_orientationDegrees, _orientation);
            // An angle that is not in the table falls back to no rotation.
            if (orientationIndex < 0) orientationIndex = 0;
            orientationComboBox.SelectedIndex = orientationIndex;

            labelWidthMeasureUnit.InchesValue = _labelWidth;
            labelHeightMeasureUnit.InchesValue = _labelHeight;
            // The enum value is used directly as the combo index, so the enum order must match the
            // four items.
            labelAlignmentComboBox.SelectedIndex = (int)_labelAlignment;
            GeneralUtility.SetNumericUpDownIntValue(maxFieldLengthNumericUpDown, _autoDataLength);
        }

        private bool GetUIData(bool displayError)
        {
            Control ctrl = null;

            try
            {
                // Typed text is read only when no list item is selected. A failed parse leaves
                // _dpi at 0, which fails the 50–2000 check just like any other out-of-range value.
                _dpi = 0;
                if (dpiComboBox.SelectedIndex < 0)
                {
                    int.TryParse(dpiComboBox.Text, out _dpi);
                    if (_dpi < 50 || _dpi > 2000)
                    {
                        ctrl = dpiComboBox;
                        throw new Exception(ThisUtils.GetResourceString("DPI_ERROR_INVALIDDPI"));
                    }
                }
                else
                {
                    _dpi = (int)dpiComboBox.SelectedItem;
                }

                _originalDpi = originalDPICheckBox.Checked;
                _keepAspect = keepAspectCheckBox.Checked;
                _orientation = 0;
                if (orientationComboBox.SelectedIndex >= 0 && orientationComboBox.SelectedIndex < _orientationDegrees.Length)
                {
                    _orientation = _orientationDegrees[orientationComboBox.SelectedIndex];
                }
                _labelWidth = (float)labelWidthMeasureUnit.InchesValue;
                _labelHeight = (float)labelHeightMeasureUnit.InchesValue;
                _labelAlignment = (MessageModel.LabelAlignmentEnum)labelAlignmentComboBox.SelectedIndex;
                _autoDataLength = (int)maxFieldLengthNumericUpDown.Value;

                return true;
            }
            catch (Exception ex)
            {
                GeneralUtility.ShowWarning(this, ex.Message);
                // Focus returns to the control that failed, if it can take focus. The dialog stays
                // open because okButton_Click returns before it sets the result.
                if (ctrl != null && ctrl.CanFocus) ctrl.Focus();
                return false;
            }
        }
    }
}

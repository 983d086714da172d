/*
 * Edits a printhead's copy offset and SquidCheck flag. SetData loads both from a PrintheadData;
 * Load pushes them into the controls and OK reads them back. The offset is always held in inches,
 * and the measure-unit control only changes how it is shown. EditDataUI takes the unit from
 * args[0] before ShowDialog, so Load already sees it. After a cancel the fields keep their SetData
 * values, so GetData returns the originals.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Edit the offset of a copy-of-head printhead and whether its SquidCheck is copied too:
    /// SetData(printheadData), EditDataUI(parent, measure unit); GetData gives { float offset, bool copySquidCheck }.
    /// </summary>
    public partial class MessageCopyOfHeadOffsetForm : OrionFormBase, IDataEditorUI
    {
        private float _offset = 0;
        private bool _copySquidCheck = false;
        private MeasureUnitEnum _measureUnit = MeasureUnitEnum.Inches;

        public MessageCopyOfHeadOffsetForm()
        {
            InitializeComponent();
        }

        private void MessageCopyOfHeadOffsetForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            // The range and unit are set before InchesValue, so the value is applied with both
            // already in place.
            offsetMeasureUnit.SetRange(-100, 100, 3);
            offsetMeasureUnit.SetCurrentMeasureUnit(_measureUnit);
            offsetMeasureUnit.InchesValue = _offset;
            copySquidCheckCheckBox.Checked = _copySquidCheck;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            _offset = (float)offsetMeasureUnit.InchesValue;
            _copySquidCheck = copySquidCheckCheckBox.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        #region IDataEditorUI

        public void SetData(object data)
        {
            // data must be a MessageModel.PrintheadData; anything else gives null here and a
            // NullReferenceException on the next line.
            MessageModel.PrintheadData printheadData = data as MessageModel.PrintheadData;
            _offset = printheadData.CopyOffset;
            _copySquidCheck = printheadData.CopySquidCheck;
        }

        public object GetData()
        {
            // Index 0 is the float offset in inches and index 1 the bool, e.g. { 0.25f, true }.
            return new object[] { _offset, _copySquidCheck };
        }

        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            return false;
        }

        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            // An args[0] that is not a MeasureUnitEnum is ignored, and the previous unit (Inches
            // at first) stays.
            if (args.Length > 0 && args[0] is MeasureUnitEnum)
                _measureUnit = (MeasureUnitEnum)args[0];
            DialogResult result = ShowDialog(parent);
            Close();
            return result == DialogResult.OK;
        }

        #endregion
    }
}

/*
 * Edits one printhead offset in inches, bounded by a minimum and a maximum. SetData must run
 * before the form loads. Load sets the measure control's range and starting value and shows the
 * range as text. OK copies the entered value back for GetData; after Cancel, GetData returns the
 * value that was passed in.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Edit the offset of a printhead on its substrate (inches), within the range the print node panel allows.
    /// </summary>
    public partial class PrintheadOffsetForm : OrionFormBase
    {
        private double _offset = 0;
        private double _minimum = 0;
        private double _maximum = 0;

        public PrintheadOffsetForm()
        {
            InitializeComponent();
        }

        public void SetData(double offset, double minimum, double maximum)
        {
            _offset = offset;
            _minimum = minimum;
            // A maximum below the minimum is raised to it; for example, minimum 2 and maximum 1
            // give the range 2 ~ 2.
            _maximum = Math.Max(minimum, maximum);
        }

        public double GetData()
        {
            return _offset;
        }

        private void PrintheadOffsetForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            offsetMeasureUnit.SetRange(_minimum, _maximum, 3);
            offsetMeasureUnit.InchesValue = _offset;
            rangeLabel.Text = string.Format("{0} ~ {1} in", GeneralUtility.DoubleToString(_minimum, 3),
                GeneralUtility.DoubleToString(_maximum, 3));
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // An empty entry is refused, the range text is shown as the error, and focus returns
            // to the field.
            if (offsetMeasureUnit.IsEmpty())
            {
                GeneralUtility.ShowError(this, rangeLabel.Text, null);
                offsetMeasureUnit.Focus();
                return;
            }
            _offset = offsetMeasureUnit.InchesValue;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

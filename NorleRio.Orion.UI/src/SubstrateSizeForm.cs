/*
 * Edits a substrate's width, optional second width, height and top margin, all in inches, as a
 * modal dialog. SetData must run first: it keeps the SubstrateModel and copies its values into
 * fields that Load uses to set ranges and fill the controls. OK validates and copies the control
 * values back into the fields. GetData returns them as a four-element array. The top-margin range
 * follows the height, and the second-width range follows the first width.
 */
#define DEBUG_ON

using System;
using System.Windows.Forms;

using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UI
{
    public partial class SubstrateSizeForm : OrionFormBase, IDataEditorUI
    {
        public SubstrateSizeForm()
        {
            InitializeComponent();
        }

        private void SubstrateSizeForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            UpdateUIData();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData(true))
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Sets the top margin to run from minus the span between the bottom and top jets of the
        /// first printhead up to the current height.
        /// </summary>
        private void heightMeasureUnit_Validated(object sender, EventArgs e)
        {
            double maximumHeight = this.heightMeasureUnit.InchesValue;
            // Needs _oldData with at least one printhead.
            PrintheadTypeModel printheadType = this._oldData.Printheads[0].GetPrintheadType();
            // assume that bottom jet is the reference
            double topMarginMinimumValue = -(printheadType.OrificeHeight / printheadType.Jets * (printheadType.Jets - 1));
            // With OrificeHeight 0.5 and 5 jets the minimum is -(0.1 × 4) = -0.4; with height 10
            // the range is -0.4 to 10.
            this.topMarginMeasureUnit.SetRange(topMarginMinimumValue, maximumHeight, 3);
        }

        private void widthMeasureUnit_Validated(object sender, EventArgs e)
        {
            if (width2MeasureUnit.Visible)
            {
                double maxSectionWidth  = widthMeasureUnit.InchesValue;
                // Clamping to 0.2 keeps the second width range valid: width 1.5 gives 0.1 to 1.4,
                // while width 0.15 gives 0.1 to 0.1.
                if (maxSectionWidth < 0.2) maxSectionWidth = 0.2;
                width2MeasureUnit.SetRange(0.1, maxSectionWidth - 0.1, 3);
            }
        }

        #region Private Methods

        private void InitializeUI()
        {
            this.Text = string.Format("{0} - {1}", this.Text, this._oldData.Name);

            widthMeasureUnit.SetRange(0.1, _oldData.MaximumCalculatedWidth, 3);
            heightMeasureUnit.SetRange(0.1, _oldData.MaximumCalculatedHeight, 3);

            // The second width is shown only when the model has a positive Width2.
            width2Label.Visible = width2MeasureUnit.Visible = (_oldData.Width2 > 0);
            if (width2MeasureUnit.Visible)
            {
                // reset the range for width
                widthMeasureUnit.SetRange(0.2, this._oldData.MaximumCalculatedWidth, 3);

                // The first width's minimum of 0.2 keeps this range at least 0.1 to 0.1.
                width2MeasureUnit.SetRange(0.1, this._oldData.Width - 0.1, 3);
            }
        }

        /// <summary>
        /// Zero width or height throws with a resource message and focuses that control, so the
        /// dialog stays open. The top margin is taken without a check here.
        /// </summary>
        private bool GetUIData(bool displayError)
        {
            Control failedControl = null;
            try
            {
                _width = widthMeasureUnit.InchesValue;
                if (_width == 0)
                {
                    failedControl = widthMeasureUnit;
                    throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_WIDTHEMPTY"));
                }

                // When hidden, _width2 keeps the value copied in SetData.
                if (width2MeasureUnit.Visible)
                {
                    _width2 = width2MeasureUnit.InchesValue;
                }

                _height = heightMeasureUnit.InchesValue;
                if (_height == 0)
                {
                    failedControl = heightMeasureUnit;
                    throw new Exception(ThisUtils.GetResourceString("SUBSTRATEEDITOR_ERROR_HEIGHTEMPTY"));
                }

                _topMargin = topMarginMeasureUnit.InchesValue;

                return true;
            }
            catch (Exception exp)
            {
                if (displayError) GeneralUtility.ShowError(this, exp.Message);
                if (failedControl != null) failedControl.Focus();
                return false;
            }
        }

        /// <summary>
        /// Working values between SetData, the controls and GetData.
        /// </summary>
        private double _width = 0;
        private double _width2 = 0;
        private double _height = 0;
        private double _topMargin = 0;
        private void UpdateUIData()
        {
            widthMeasureUnit.InchesValue = this._width;
            width2MeasureUnit.InchesValue = this._width2;
            heightMeasureUnit.InchesValue = this._height;
            topMarginMeasureUnit.InchesValue = this._topMargin;
            // Called directly with null arguments so the top-margin range matches the loaded
            // height before the user edits anything.
            this.heightMeasureUnit_Validated(this.heightMeasureUnit, null);
        }

        #endregion

        #region IDataEditorUI Members

        private SubstrateModel _oldData = null;
        /// <summary>
        /// A value that is not a SubstrateModel leaves _oldData null, and the next line throws.
        /// </summary>
        public void SetData(object data)
        {
            this._oldData = data as SubstrateModel;

            this._width = this._oldData.Width;
            this._width2 = this._oldData.Width2;
            this._height = this._oldData.Height;
            this._topMargin = this._oldData.ElementYOffset;
        }

        /// <summary>
        /// Order is width, second width, height, top margin.
        /// </summary>
        public object GetData()
        {
            return new double[]{this._width, this._width2, this._height, this._topMargin};
        }

        public bool AddDataUI(IWin32Window parent, params object[] args)
        {
            return false;
        }

        /// <summary>
        /// Returns true only when OK closed the dialog.
        /// </summary>
        public bool EditDataUI(IWin32Window parent, params object[] args)
        {
            DialogResult result = this.ShowDialog(parent);
            this.Close();
            return (result == DialogResult.OK);
        }

        #endregion
    }
}

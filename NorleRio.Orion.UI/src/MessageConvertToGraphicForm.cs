/*
 * Shows a modal dialog that asks for a rotation angle and a DPI-correction flag before message
 * elements are converted to graphics. The caller passes the elements and starting values to
 * Initialize, shows the form, then reads the result with GetData. On load SetUIData pushes the
 * fields into the controls. Only the OK path copies the controls back through GetUIData, so after
 * Cancel, GetData returns exactly what Initialize supplied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Choose rotation of text degress
    /// </summary>
    public partial class MessageConvertToGraphicForm : OrionFormBase
    {
        //------------------------------------------------------------
        //
        //  Private members
        //
        //------------------------------------------------------------
        /// <summary>
        /// message elements waiting to be converted to graphic elements
        /// </summary>
        IList<ElementModel> _elements = null;


        /// <summary>
        /// rotation degress in this message element
        /// </summary>
        private float _rotationDegrees = 360f;

        private bool _dpiCorrection = true;

        //------------------------------------------------------------
        //
        //  Constructors
        //
        //------------------------------------------------------------
        #region Constructors

        /// <summary>
        /// Ctor
        /// </summary>
        public MessageConvertToGraphicForm()
        {
            InitializeComponent();
        }
        #endregion //Constructors

        //------------------------------------------------------------
        //
        // Event Handlers
        //
        //------------------------------------------------------------
        #region Event Handlers

        private void MessageConvertToGraphicForm_Load(object sender, EventArgs e)
        {
            okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_YES");
            cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_NO");
            // The element list is read only here, to choose the plural or the single warning. A
            // null or one-item list gets the single wording.
            if (_elements != null && _elements.Count > 1)
                warningLabel.Text = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_CONVERTTOBMP_MULTI");
            else warningLabel.Text = ThisUtils.GetResourceString("MESSAGEVIEWCHILDFORM_WARNING_CONVERTTOBMP_SINGLE");
            // Runs after Initialize has filled the fields, so the controls show the caller's
            // values rather than the field defaults.
            SetUIData();
        }

        #endregion //Event Handlers

        #region Public functions
        /// <summary>
        /// Convert message elements to graphic elements
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="degrees"></param>
        /// <param name="dpiCorrection">dpi correction or not.</param>
        public void Initialize(IList<ElementModel> elements, float degrees,bool dpiCorrection)
        {
            // Must be called before the form is shown, because the Load handler reads these
            // fields.
            _elements = elements;
            _rotationDegrees = degrees;
            _dpiCorrection = dpiCorrection;
        }

        /// <summary>
        /// Get latest data from this dialog
        /// </summary>
        /// <param name="degrees"></param>
        /// <param name="dpiCorrection"></param>
        public void GetData(out float degrees,out bool dpiCorrection)
        {
            degrees = _rotationDegrees;
            dpiCorrection = _dpiCorrection;
        }
        #endregion //Public functions

        private void okButton_Click(object sender, EventArgs e)
        {
            // GetUIData always returns true and its prompt parameter is not read, so OK always
            // closes with DialogResult.OK.
            if (GetUIData())
            {
                DialogResult = DialogResult.OK;
                Close();
            }

        }

        private bool GetUIData(bool prompt = true)
        {
            _rotationDegrees = (float)rotateNumericUpDown.Value;
            _dpiCorrection = dpiCorrectionCheckBox.Checked;

            return true;
        }

        private void SetUIData()
        {
            // The angle is rounded to a whole number for the control, so 45.6 shows as 46 and OK
            // reads back 46; a fractional angle does not survive an OK. The designer caps the
            // control at 359.
            GeneralUtility.SetNumericUpDownIntValue(rotateNumericUpDown, (int)Math.Round(_rotationDegrees));
            dpiCorrectionCheckBox.Checked = _dpiCorrection;
        }

    }
}

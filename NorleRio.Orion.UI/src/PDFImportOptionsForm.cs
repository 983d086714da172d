/*
 * Collects options for importing a PDF page: the 1-based page number, the DPI, a DPI correction
 * flag and a flag to skip this dialog later. A caller passes current values to Initialize, shows
 * the form, and reads them back with GetData. Initialize and the Load handler both push the fields
 * into the controls. The OK button copies the controls back into the fields before closing, while
 * Cancel closes without that copy, so GetData then returns what Initialize received.
 */
using System;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    public class PDFImportOptionsForm : OrionFormBase
    {
        private System.Windows.Forms.NumericUpDown dpiNumericUpDown;
        private System.Windows.Forms.Label dpiLabel;
        private System.Windows.Forms.Label pageLabel;
        private System.Windows.Forms.NumericUpDown pageNumericUpDown;
        private System.Windows.Forms.CheckBox dpiCorrectionCheckBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckBox hideOptionsDialogCheckBox;

        string _pdfLib = string.Empty;
        /// <summary>
        /// The page spinner's minimum of 1 matches this 1-based index.
        /// </summary>
        int _pageIndex = 1;  // 1 based
        int _totalPages = 1;
        int _dpi = 360;
        bool _dpiCorrection = true;
        bool _hideOptionsDialog = false;
        PrintheadModel _printhead = null;

        private System.ComponentModel.IContainer components = null;

        public PDFImportOptionsForm()
        {
            InitializeComponent();
        }

        private void PDFImportOptionsForm_Load(object sender, EventArgs e)
        {
            // When a PDF library name was given, it is appended to the title in brackets.
            if (!string.IsNullOrEmpty(_pdfLib))
            {
                this.Text = this.Text + " [" + _pdfLib + "]";
            }

            this.okButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_OK");
            this.cancelButton.Text = ThisUtils.GetResourceString("BUTTONTEXT_CANCEL");
            this.hideOptionsDialogCheckBox.Text = ThisUtils.GetResourceString("CONTROL_TEXT_DONOTSHOWDLG");
            UpdateControlStatus();
            SetUIData();
        }

        /// <summary>
        /// A totalPages of zero or less means the count is unknown and allows pages up to 9999. A
        /// dpi of 0 falls back to the printhead's vertical DPI, rounded, so 600.4 gives 600, or to
        /// 360 when no printhead is given.
        /// </summary>
        public void Initialize(string pdfLib, int pageIndex, int dpi, bool dpiCorrection, int totalPages, bool hideOptionsDialog, PrintheadModel printhead = null)
        {
            _pdfLib = pdfLib;
            _pageIndex = pageIndex;
            _dpi = dpi;
            _dpiCorrection = dpiCorrection;
            _hideOptionsDialog = hideOptionsDialog;
            if (totalPages > 0) _totalPages = totalPages; else _totalPages = 9999;
            _printhead = printhead;
            if (_printhead != null)
            {
                _printhead = printhead;
                if (_dpi == 0) _dpi = (int)Math.Round(_printhead.GetPrintheadType().DpiY);
            }
            if (_dpi == 0) _dpi = 360;
            SetUIData();
            UpdateControlStatus();
        }

        /// <summary>
        /// The return value is the 1-based page index.
        /// </summary>
        public int GetData(out int dpi, out bool dpiCorrection, out bool hideOptions)
        {
            dpi = _dpi;
            dpiCorrection = _dpiCorrection;
            hideOptions = _hideOptionsDialog;
            return _pageIndex;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (GetUIData())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Copies every control into its field and always reports success, so OK closes the form
        /// every time it is pressed.
        /// </summary>
        private bool GetUIData(bool prompt = true)
        {
            _pageIndex = (int)pageNumericUpDown.Value;
            _dpi = (int)dpiNumericUpDown.Value;
            _dpiCorrection = dpiCorrectionCheckBox.Checked;
            _hideOptionsDialog = this.hideOptionsDialogCheckBox.Checked;
            return true;
        }

        private void SetUIData()
        {
            if (_totalPages > 0)
            {
                GeneralUtility.SetNumericUpDownIntValueRange(pageNumericUpDown, 1, _totalPages);
            }
            GeneralUtility.SetNumericUpDownIntValue(pageNumericUpDown, _pageIndex);
            GeneralUtility.SetNumericUpDownIntValue(dpiNumericUpDown, _dpi);
            dpiCorrectionCheckBox.Checked = _dpiCorrection;
            hideOptionsDialogCheckBox.Checked = _hideOptionsDialog;
        }

        private void UpdateControlStatus()
        {
            // Setting Maximum below the current value pulls the value down to it. A one-page PDF
            // makes Maximum equal the minimum of 1, which disables the page spinner.
            pageNumericUpDown.Maximum = _totalPages;
            pageNumericUpDown.Enabled = (pageNumericUpDown.Maximum != pageNumericUpDown.Minimum);

            // The correction checkbox is disabled only when a printhead is given and its
            // horizontal and vertical DPI are equal. Without a printhead it stays enabled.
            bool squareDPI = false;
            if (_printhead != null)
            {
                PrintheadTypeModel ptModel = _printhead.GetPrintheadType();
                squareDPI = (ptModel.DpiX == ptModel.DpiY);
            }
            dpiCorrectionCheckBox.Enabled = !squareDPI;
            hideOptionsDialogCheckBox.Checked = _hideOptionsDialog;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFImportOptionsForm));
            this.dpiNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dpiLabel = new System.Windows.Forms.Label();
            this.pageLabel = new System.Windows.Forms.Label();
            this.pageNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dpiCorrectionCheckBox = new System.Windows.Forms.CheckBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.hideOptionsDialogCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dpiNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // dpiNumericUpDown
            // 
            resources.ApplyResources(this.dpiNumericUpDown, "dpiNumericUpDown");
            this.dpiNumericUpDown.Maximum = new decimal(new int[] { 900, 0, 0, 0 });
            this.dpiNumericUpDown.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
            this.dpiNumericUpDown.Name = "dpiNumericUpDown";
            this.dpiNumericUpDown.Value = new decimal(new int[] { 300, 0, 0, 0 });
            // 
            // dpiLabel
            // 
            resources.ApplyResources(this.dpiLabel, "dpiLabel");
            this.dpiLabel.Name = "dpiLabel";
            // 
            // pageLabel
            // 
            resources.ApplyResources(this.pageLabel, "pageLabel");
            this.pageLabel.Name = "pageLabel";
            // 
            // pageNumericUpDown
            // 
            resources.ApplyResources(this.pageNumericUpDown, "pageNumericUpDown");
            this.pageNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.pageNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.pageNumericUpDown.Name = "pageNumericUpDown";
            this.pageNumericUpDown.Value = new decimal(new int[] { 300, 0, 0, 0 });
            // 
            // dpiCorrectionCheckBox
            // 
            resources.ApplyResources(this.dpiCorrectionCheckBox, "dpiCorrectionCheckBox");
            this.dpiCorrectionCheckBox.Name = "dpiCorrectionCheckBox";
            this.dpiCorrectionCheckBox.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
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
            // hideOptionsDialogCheckBox
            // 
            resources.ApplyResources(this.hideOptionsDialogCheckBox, "hideOptionsDialogCheckBox");
            this.hideOptionsDialogCheckBox.Name = "hideOptionsDialogCheckBox";
            this.hideOptionsDialogCheckBox.UseVisualStyleBackColor = true;
            // 
            // PDFImportOptionsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.hideOptionsDialogCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dpiCorrectionCheckBox);
            this.Controls.Add(this.pageNumericUpDown);
            this.Controls.Add(this.pageLabel);
            this.Controls.Add(this.dpiLabel);
            this.Controls.Add(this.dpiNumericUpDown);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PDFImportOptionsForm";
            this.Load += new System.EventHandler(this.PDFImportOptionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dpiNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

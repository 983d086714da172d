/*
 * Edits the voice pick code settings of one element: a GTIN source, a lot number source, a date
 * source, a vertical alignment and a flag for not printing when invalid. A caller goes through
 * SelectDataUI, which passes the element to SetData; SetData copies the element's values into
 * fields before the dialog is shown. The Load handler then fills the three combo boxes from the
 * printhead's embeddable elements and selects the saved values. On OK, GetUIData copies the
 * controls back into the same fields, and GetData returns them as an array in a fixed order. The
 * code here never writes to the element itself.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.UI
{
    /// <summary>
    /// Element VoicePickCode property configuration form.
    /// </summary>
    public class ElementPropVoicePickCodeForm : OrionFormBase, IDataSelectorUI
    {
        #region Designer

        private System.ComponentModel.IContainer components = null;
        private Button cancelButton;
        private Button okButton;
        private Label GTINLabel;
        /// <summary>
        /// All three source combo boxes are drop-down lists, so the user cannot type free text into
        /// them.
        /// </summary>
        private ComboBox gtinComboBox;
        private ComboBox lotNoComboBox;
        private Label lotNoLabel;
        private ComboBox dateComboBox;
        private Label dateLabel;
        private RadioButton topRadioButton;
        private GroupBox alignmentGroupBox;
        private RadioButton bottomRadioButton;
        private RadioButton centerRadioButton;
        private Label dateFormatLabel;
        private CheckBox notPrintIfInvalidCheckBox;

        #endregion Designer

        #region Fields

        /// <summary>
        /// Element being edited; SetData sets it, and the Load handler uses it to find embedding
        /// candidates and to query printer features.
        /// </summary>
        private VoicePickCodeElementModel _element = null;
        /// <summary>
        /// Working copies of the element's settings. SetData fills them, the Load handler pushes
        /// them into the controls, OK reads them back, and GetData returns them.
        /// </summary>
        private string _gtinData = string.Empty;
        private string _lotNoData = string.Empty;
        private string _dateData = string.Empty;
        private VerticalAlignmentEnum _alignment = VerticalAlignmentEnum.Bottom;
        private bool _notPrintIfInvalid = false;

        #endregion Fields

        #region Constructors

        public ElementPropVoicePickCodeForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Events Handling

        /// <summary>
        /// Form load event handler.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments associated with this event.</param>
        private void ElementPropVoicePickCodeForm_Load(object sender, EventArgs e)
        {
            // The lists must be filled first, because SetUIData selects the saved values among
            // their items.
            InitializeUI();
            SetUIData();
        }

        /// <summary>
        /// Ok button press event handler
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments associated with this event.</param>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            // GetUIData fails only by throwing inside its try block; on failure the dialog stays
            // open with no result set.
            if (GetUIData(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            } 
        }

        #endregion Events Handling

        /// <summary>
        /// Utility function to check if not print if invalid is supported.
        /// </summary>
        /// <param name="element">Element to check.</param>
        /// <returns>If not print if invalid is supported.</returns>
        private bool IsNotPrintIfInvalidSupported(ElementModel element)
        {
            // Asks the printer behind the element's printhead whether it has the feature; used
            // both when loading settings and when enabling the check box.
            return element.PrintheadData.PrinterData.Printer.IsFeatureSupported(PrinterFeatureEnum.NotPrintIfInvalid);
        }

        /// <summary>
        /// Utility function to initialize the UI.
        /// </summary>
        private void InitializeUI()
        {
            List<ElementModel> candidates = new List<ElementModel>();
            candidates = _element.PrintheadData.GetElementListForEmbedding(_element);

            foreach (ElementModel candidate in candidates) 
            {
                // One item object is shared by all three lists, so each list shows the same
                // candidates in the same order.
                EmbedElementItem item = new EmbedElementItem(candidate);
                gtinComboBox.Items.Add(item);
                lotNoComboBox.Items.Add(item);
                dateComboBox.Items.Add(item);
            }

            // An item built without an element stands for the print time. It goes first in the
            // date list only, and an empty date setting maps to it in both directions.
            EmbedElementItem printTimeItem = new EmbedElementItem();
            dateComboBox.Items.Insert(0, printTimeItem);

            // On printers without the feature the check box is disabled, and SetData has already
            // forced its value to false.
            notPrintIfInvalidCheckBox.Enabled = IsNotPrintIfInvalidSupported(_element);
        }

        /// <summary>
        /// Utilty function to initialize the UI data.
        /// </summary>
        private void SetUIData()
        {
            gtinComboBox.Text = _gtinData;
            foreach (object candidate in gtinComboBox.Items)
            {
                EmbedElementItem item = (EmbedElementItem)candidate;

                // The match ignores case and the loop does not stop at the first hit, so if two
                // candidates embed the same data the last one is selected.
                if (item.DataToEmbed.Equals(_gtinData, System.StringComparison.OrdinalIgnoreCase))
                {
                    gtinComboBox.SelectedItem = item;
                }
            }

            lotNoComboBox.Text = _lotNoData;
            foreach (object candidate in lotNoComboBox.Items)
            {
                EmbedElementItem item = (EmbedElementItem)candidate;
                if (item.DataToEmbed.Equals(_lotNoData, System.StringComparison.OrdinalIgnoreCase))
                {
                    lotNoComboBox.SelectedItem = item;
                }
            }

            dateComboBox.Text = _dateData;
            // An empty date setting selects the print-time item at index 0. For example, a saved
            // VPCodeDate of "" shows the print time and is saved back as "" on OK.
            if (string.IsNullOrEmpty(_dateData))
                dateComboBox.SelectedIndex = 0;
            else
            {
                foreach (object candidate in dateComboBox.Items)
                {
                    EmbedElementItem item = (EmbedElementItem)candidate;

                    // The print-time item is skipped here, so it is reached only through the empty
                    // case above.
                    if (item.Element != null && item.DataToEmbed.Equals(_dateData, System.StringComparison.OrdinalIgnoreCase))
                    {
                        dateComboBox.SelectedItem = item;
                    }
                }
            }

            // Any alignment other than Top or Center shows as Bottom, which is also the designer
            // default.
            if (_alignment == VerticalAlignmentEnum.Top)
                topRadioButton.Checked = true;
            else if (_alignment == VerticalAlignmentEnum.Center)
                centerRadioButton.Checked = true;
            else
                bottomRadioButton.Checked = true;
            notPrintIfInvalidCheckBox.Checked = _notPrintIfInvalid;
        }

        /// <summary>
        /// Utility function to get the UI data.
        /// </summary>
        /// <param name="displayError">If should display error.</param>
        /// <returns>If successfully retrieved UI data.</returns>
        private bool GetUIData(bool displayError)
        {
            Control focusControl = null;
            try
            {
                // The as cast gives null when nothing is selected; in that case the combo box text
                // is kept instead.
                EmbedElementItem item = gtinComboBox.SelectedItem as EmbedElementItem;
                if (item == null)
                    _gtinData = gtinComboBox.Text;
                else
                    _gtinData = item.DataToEmbed;

                item = lotNoComboBox.SelectedItem as EmbedElementItem;
                if (item == null)
                    _lotNoData = lotNoComboBox.Text;
                else
                    _lotNoData = item.DataToEmbed;

                // A date item with no element is the print-time entry and is stored as an empty
                // string, which SetUIData turns back into index 0.
                item = dateComboBox.SelectedItem as EmbedElementItem;
                if (item == null)
                    _dateData = dateComboBox.Text;
                else if (item.Element == null)
                    _dateData = string.Empty;
                else
                    _dateData = item.DataToEmbed;

                // The radio buttons share one group box, so only one can be checked; Bottom is the
                // fallback.
                if (topRadioButton.Checked)
                    _alignment = VerticalAlignmentEnum.Top;
                else if (centerRadioButton.Checked)
                    _alignment = VerticalAlignmentEnum.Center;
                else
                    _alignment = VerticalAlignmentEnum.Bottom;

                _notPrintIfInvalid = notPrintIfInvalidCheckBox.Checked;

                return true;
            }
            catch (Exception ex)
            {
                // The error is shown only when the caller asks for it and the exception carries a
                // message.
                if (displayError && ex.Message != string.Empty)
                {
                    GeneralUtility.ShowError(this, ex.Message, null);
                }

                if (focusControl != null && focusControl.CanFocus)
                {
                    focusControl.Focus();
                }
                return false;
            }
        }

        #region IDataSelectorUI Members

        /// <summary>
        ///			set data <see cref="IDataSelectorUI.SetData"/>
        /// </summary>
        /// <param name="parms">data to configure.</param>
        public void SetData(object parms)
        {
            // Anything that is not a VoicePickCodeElementModel is ignored and leaves the fields at
            // their defaults. The Load handler relies on a valid element having been set here.
            VoicePickCodeElementModel element = parms as VoicePickCodeElementModel;
            if (element != null)
            {
                _element = element;
                _gtinData = _element.VPCodeGTIN;
                _lotNoData = _element.VPCodeLotNo;
                _dateData = _element.VPCodeDate;
                _alignment = _element.VPCodeSmallAlignemnt;
                // The flag is kept only when the printer supports it, so an unsupported printer
                // always starts with it off.
                _notPrintIfInvalid = _element.VPNotPrintIfInvalid && IsNotPrintIfInvalidSupported(_element);
            }
        }
		
        /// <summary>
        ///			get data <see cref="IDataSelectorUI.GetData"/>
        /// </summary>
        /// <returns>Configured data.</returns>
        public object GetData()
        {
            // Callers reading by position depend on this order: GTIN, lot number, date, alignment,
            // then the flag.
            return new object[] { _gtinData, _lotNoData, _dateData, _alignment, _notPrintIfInvalid };
        }
		
        /// <summary>
        ///			Data selector UI <see cref="IDataSelectorUI.SelectDataUI"/>
        /// </summary>
        /// <param name="parent">Caller to invoke the UI.</param>
        /// <param name="args">data to configure.</param>
        /// <returns>Return true/false whether OK/Cancel was pressed.Return data is get by IDataSelectorUI.GetData method.</returns>
        public bool SelectDataUI(IWin32Window parent, params object[] args)
        {
            // args[0] must be the element. SetData runs before ShowDialog so the fields are ready
            // when Load fires.
            SetData(args[0]);

            DialogResult result = ShowDialog(parent);
            Close();
            // Only OK counts as success. After Cancel, GetData returns the values SetData copied
            // from the element.
            return result == DialogResult.OK;
        }

        #endregion IDataSelectorUI Members

        #region Windows Forms Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropVoicePickCodeForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.gtinComboBox = new System.Windows.Forms.ComboBox();
            this.lotNoComboBox = new System.Windows.Forms.ComboBox();
            this.dateComboBox = new System.Windows.Forms.ComboBox();
            this.GTINLabel = new System.Windows.Forms.Label();
            this.lotNoLabel = new System.Windows.Forms.Label();
            this.dateLabel = new System.Windows.Forms.Label();
            this.topRadioButton = new System.Windows.Forms.RadioButton();
            this.alignmentGroupBox = new System.Windows.Forms.GroupBox();
            this.bottomRadioButton = new System.Windows.Forms.RadioButton();
            this.centerRadioButton = new System.Windows.Forms.RadioButton();
            this.dateFormatLabel = new System.Windows.Forms.Label();
            this.notPrintIfInvalidCheckBox = new System.Windows.Forms.CheckBox();
            this.alignmentGroupBox.SuspendLayout();
            this.SuspendLayout();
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
            // GTINLabel
            // 
            resources.ApplyResources(this.GTINLabel, "GTINLabel");
            this.GTINLabel.Name = "GTINLabel";
            // 
            // gtinComboBox
            // 
            this.gtinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gtinComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.gtinComboBox, "gtinComboBox");
            this.gtinComboBox.Name = "gtinComboBox";
            // 
            // lotNoComboBox
            // 
            this.lotNoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lotNoComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.lotNoComboBox, "lotNoComboBox");
            this.lotNoComboBox.Name = "lotNoComboBox";
            // 
            // lotNoLabel
            // 
            resources.ApplyResources(this.lotNoLabel, "lotNoLabel");
            this.lotNoLabel.Name = "lotNoLabel";
            // 
            // dateComboBox
            // 
            this.dateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dateComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.dateComboBox, "dateComboBox");
            this.dateComboBox.Name = "dateComboBox";
            // 
            // dateLabel
            // 
            resources.ApplyResources(this.dateLabel, "dateLabel");
            this.dateLabel.Name = "dateLabel";
            // 
            // topRadioButton
            // 
            resources.ApplyResources(this.topRadioButton, "topRadioButton");
            this.topRadioButton.Name = "topRadioButton";
            this.topRadioButton.TabStop = true;
            this.topRadioButton.UseVisualStyleBackColor = true;
            // 
            // alignmentGroupBox
            // 
            this.alignmentGroupBox.Controls.Add(this.bottomRadioButton);
            this.alignmentGroupBox.Controls.Add(this.centerRadioButton);
            this.alignmentGroupBox.Controls.Add(this.topRadioButton);
            resources.ApplyResources(this.alignmentGroupBox, "alignmentGroupBox");
            this.alignmentGroupBox.Name = "alignmentGroupBox";
            this.alignmentGroupBox.TabStop = false;
            // 
            // bottomRadioButton
            // 
            resources.ApplyResources(this.bottomRadioButton, "bottomRadioButton");
            this.bottomRadioButton.Checked = true;
            this.bottomRadioButton.Name = "bottomRadioButton";
            this.bottomRadioButton.TabStop = true;
            this.bottomRadioButton.UseVisualStyleBackColor = true;
            // 
            // centerRadioButton
            // 
            resources.ApplyResources(this.centerRadioButton, "centerRadioButton");
            this.centerRadioButton.Name = "centerRadioButton";
            this.centerRadioButton.TabStop = true;
            this.centerRadioButton.UseVisualStyleBackColor = true;
            // 
            // dateFormatLabel
            // 
            resources.ApplyResources(this.dateFormatLabel, "dateFormatLabel");
            this.dateFormatLabel.Name = "dateFormatLabel";
            // 
            // notPrintIfInvalidCheckBox
            // 
            resources.ApplyResources(this.notPrintIfInvalidCheckBox, "notPrintIfInvalidCheckBox");
            this.notPrintIfInvalidCheckBox.Name = "notPrintIfInvalidCheckBox";
            this.notPrintIfInvalidCheckBox.UseVisualStyleBackColor = true;
            // 
            // ElementPropVoicePickCodeForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.notPrintIfInvalidCheckBox);
            this.Controls.Add(this.dateFormatLabel);
            this.Controls.Add(this.alignmentGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.lotNoLabel);
            this.Controls.Add(this.GTINLabel);
            this.Controls.Add(this.dateComboBox);
            this.Controls.Add(this.lotNoComboBox);
            this.Controls.Add(this.gtinComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElementPropVoicePickCodeForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ElementPropVoicePickCodeForm_Load);
            this.alignmentGroupBox.ResumeLayout(false);
            this.alignmentGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		
        #endregion Windows Forms Designer generated code
    }
}

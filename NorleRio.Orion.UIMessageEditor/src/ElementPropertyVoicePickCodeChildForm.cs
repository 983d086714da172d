/*
 * Property page for a voice pick code element. Three combo boxes pick embedded elements for GTIN,
 * lot number and date, radio buttons set vertical alignment, and a check box sets
 * not-print-if-invalid, which the printer must support. Values pass through private fields:
 * SetDataInternal copies the model into the fields and then into the controls through
 * SetControlData, and GetDataInternal reads the controls into the fields and then into the model.
 * Every control change calls the base UpdateElementProperties, so each edit is written to the
 * element at once unless loading is in progress. InitializeDataAndControls must run first, because
 * it sets the typed element and fills the combos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NorleRio.Orion.Communication;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;

namespace NorleRio.Orion.UIMessageEditor
{
	public class ElementPropertyVoicePickCodeChildForm : ElementPropertyChildFormBase
	{
		public ElementPropertyVoicePickCodeChildForm()
		{
			InitializeComponent();
		}

		#region responding to UI events

		/// <summary>
		/// Wired to SelectedIndexChanged on the combos and CheckedChanged on the radio buttons and
		/// the check box.
		/// </summary>
		private void generalUIDataChangedEventHandler(object sender, EventArgs e)
		{
			this.UpdateElementProperties();
		}

		#endregion

		protected override void SetDataInternal()
		{
			//Properties Settings.
			this._gtinData = this._voicePickCodeElement.VPCodeGTIN;
			this._lotNoData = this._voicePickCodeElement.VPCodeLotNo;
			this._dateData = this._voicePickCodeElement.VPCodeDate;
			this._alignment = this._voicePickCodeElement.VPCodeSmallAlignemnt;
			// Reads as true only when the printer supports the feature; for example, a stored true
			// on an unsupported printer loads unchecked, and the next GetData writes false.
			this._notPrintIfInvalid = this._voicePickCodeElement.VPNotPrintIfInvalid && IsNotPrintIfInvalidSupported(this._element);

			this.SetControlData();
		}
		protected override void GetDataInternal()
		{
			//Properties Settings.
			this.GetControlData();
			this._voicePickCodeElement.VPCodeGTIN = this._gtinData;
			this._voicePickCodeElement.VPCodeLotNo = this._lotNoData;
			this._voicePickCodeElement.VPCodeDate = this._dateData;
			this._voicePickCodeElement.VPCodeSmallAlignemnt = this._alignment;
			this._voicePickCodeElement.VPNotPrintIfInvalid = this._notPrintIfInvalid;
		}

		private bool IsNotPrintIfInvalidSupported(ElementModel element)
		{
			return element.PrintheadData.PrinterData.Printer.IsFeatureSupported(PrinterFeatureEnum.S10VoicePickCodeMultiMode);
		}
		protected override void InitializeDataAndControls()
		{
			// The `as` cast gives null for any other model type; the data overrides dereference
			// this field, so this page expects a VoicePickCodeElementModel.
			this._voicePickCodeElement = this._element as VoicePickCodeElementModel;

			//Adding Embedded elements(GTIN, Lot#, Expiry Date).
			this.gtinComboBox.Items.Clear();
			this.lotNoComboBox.Items.Clear();
			this.dateComboBox.Items.Clear();

			// The same array is added to all three combos, so they offer identical choices.
			EmbedElementItem[] elements = this._element.PrintheadData.GetEmbedElementList(this._element, false, false);
			this.gtinComboBox.Items.AddRange(elements);
			this.lotNoComboBox.Items.AddRange(elements);
			this.dateComboBox.Items.AddRange(elements);

			//Add empty string to the date combo box.
			EmbedElementItem embedElementItem = new EmbedElementItem();
			// Only the date combo gets a blank first item, which SetControlData selects when the
			// date is empty.
			this.dateComboBox.Items.Insert(0, embedElementItem);

			this.notPrintIfInvalidCheckBox.Enabled = IsNotPrintIfInvalidSupported(this._element);
		}

		protected override void UpdateUIStatus()
		{
		}

		#region Controls data import&export
		protected void GetControlData()
		{
			//Selected items
			EmbedElementItem GTINComboBox = this.gtinComboBox.SelectedItem as EmbedElementItem;
			// With no selected item, the combo's Text is stored instead.
			if (GTINComboBox == null) {
				this._gtinData = this.gtinComboBox.Text;
			}
			else {
				// GTIN stores the embedded element's id string, while lot number and date store
				// DataToEmbed.
				this._gtinData = GTINComboBox.Element.GetEmbeddedElementIdString();
			}
			EmbedElementItem lotNoComboBox = this.lotNoComboBox.SelectedItem as EmbedElementItem;
			if (lotNoComboBox == null) {
				this._lotNoData = this.lotNoComboBox.Text;
			}
			else {
				this._lotNoData = lotNoComboBox.DataToEmbed;
			}
			EmbedElementItem dateComboBox = this.dateComboBox.SelectedItem as EmbedElementItem;
			if (dateComboBox == null) {
				this._dateData = this.dateComboBox.Text;
			}
			else {
				this._dateData = dateComboBox.DataToEmbed;
			}

			//Alignment
			if (this.topRadioButton.Checked) {
				this._alignment = VerticalAlignmentEnum.Top;
			}
			else if (this.centerRadioButton.Checked) {
				this._alignment = VerticalAlignmentEnum.Center;
			}
			else {
				this._alignment = VerticalAlignmentEnum.Bottom;
			}

			this._notPrintIfInvalid = this.notPrintIfInvalidCheckBox.Checked;
		}

		protected void SetControlData()
		{
			// Nested inside the flag that SetData raises, so the selection changes below never
			// trigger GetData.
			this.BeginSettingData();

			this.gtinComboBox.Text = this._gtinData;
			foreach (EmbedElementItem item in this.gtinComboBox.Items) {
				// Case-insensitive match on DataToEmbed, and the first match wins; with no match,
				// only the Text assignment above applies.
				if (item.DataToEmbed.Equals(this._gtinData, StringComparison.OrdinalIgnoreCase)) {
					this.gtinComboBox.SelectedItem = item;
					break;
				}
			}
			this.lotNoComboBox.Text = this._lotNoData;
			foreach (EmbedElementItem item in this.lotNoComboBox.Items) {
				if (item.DataToEmbed.Equals(this._lotNoData, StringComparison.OrdinalIgnoreCase)) {
					this.lotNoComboBox.SelectedItem = item;
					break;
				}
			}
			this.dateComboBox.Text = this._dateData;
			// A null or empty date selects the blank item inserted at index 0.
			if (string.IsNullOrEmpty(this._dateData)) {
				this.dateComboBox.SelectedIndex = 0;
			}
			else {
				foreach (EmbedElementItem item in this.dateComboBox.Items) {
					if (item.DataToEmbed.Equals(this._dateData, StringComparison.OrdinalIgnoreCase)) {
						this.dateComboBox.SelectedItem = item;
						break;
					}
				}
			}

			if (this._alignment == VerticalAlignmentEnum.Top) {
				this.topRadioButton.Checked = true;
			}
			else if (this._alignment == VerticalAlignmentEnum.Center) {
				this.centerRadioButton.Checked = true;
			}
			else {
				// Any value other than Top or Center, including Bottom itself, checks the bottom
				// button.
				this.bottomRadioButton.Checked = true;
			}

			this.notPrintIfInvalidCheckBox.Checked = this._notPrintIfInvalid;

			this.EndSettingData();
		}
		#endregion

		#region Designer Generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyVoicePickCodeChildForm));
            this.alignmentGroupBox = new System.Windows.Forms.GroupBox();
            this.bottomRadioButton = new System.Windows.Forms.RadioButton();
            this.centerRadioButton = new System.Windows.Forms.RadioButton();
            this.topRadioButton = new System.Windows.Forms.RadioButton();
            this.dateComboBox = new System.Windows.Forms.ComboBox();
            this.lotNoComboBox = new System.Windows.Forms.ComboBox();
            this.gtinComboBox = new System.Windows.Forms.ComboBox();
            this.gtinLabel = new System.Windows.Forms.Label();
            this.lotNoLabel = new System.Windows.Forms.Label();
            this.dateLabel = new System.Windows.Forms.Label();
            this.dateFormatLabel = new System.Windows.Forms.Label();
            this.notPrintIfInvalidCheckBox = new System.Windows.Forms.CheckBox();
            this.alignmentGroupBox.SuspendLayout();
            this.SuspendLayout();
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
            this.bottomRadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // centerRadioButton
            // 
            resources.ApplyResources(this.centerRadioButton, "centerRadioButton");
            this.centerRadioButton.Name = "centerRadioButton";
            this.centerRadioButton.TabStop = true;
            this.centerRadioButton.UseVisualStyleBackColor = true;
            this.centerRadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // topRadioButton
            // 
            resources.ApplyResources(this.topRadioButton, "topRadioButton");
            this.topRadioButton.Name = "topRadioButton";
            this.topRadioButton.TabStop = true;
            this.topRadioButton.UseVisualStyleBackColor = true;
            this.topRadioButton.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dateComboBox
            // 
            this.dateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dateComboBox.DropDownWidth = 360;
            this.dateComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.dateComboBox, "dateComboBox");
            this.dateComboBox.Name = "dateComboBox";
            this.dateComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // lotNoComboBox
            // 
            this.lotNoComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lotNoComboBox.DropDownWidth = 360;
            this.lotNoComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.lotNoComboBox, "lotNoComboBox");
            this.lotNoComboBox.Name = "lotNoComboBox";
            this.lotNoComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // gtinComboBox
            // 
            this.gtinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gtinComboBox.DropDownWidth = 360;
            resources.ApplyResources(this.gtinComboBox, "gtinComboBox");
            this.gtinComboBox.Name = "gtinComboBox";
            this.gtinComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // gtinLabel
            // 
            resources.ApplyResources(this.gtinLabel, "gtinLabel");
            this.gtinLabel.Name = "gtinLabel";
            // 
            // lotNoLabel
            // 
            resources.ApplyResources(this.lotNoLabel, "lotNoLabel");
            this.lotNoLabel.Name = "lotNoLabel";
            // 
            // dateLabel
            // 
            resources.ApplyResources(this.dateLabel, "dateLabel");
            this.dateLabel.Name = "dateLabel";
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
            this.notPrintIfInvalidCheckBox.CheckedChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // ElementPropertyVoicePickCodeChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.notPrintIfInvalidCheckBox);
            this.Controls.Add(this.dateFormatLabel);
            this.Controls.Add(this.dateComboBox);
            this.Controls.Add(this.lotNoComboBox);
            this.Controls.Add(this.gtinComboBox);
            this.Controls.Add(this.gtinLabel);
            this.Controls.Add(this.lotNoLabel);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.alignmentGroupBox);
            this.Name = "ElementPropertyVoicePickCodeChildForm";
            this.alignmentGroupBox.ResumeLayout(false);
            this.alignmentGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		
		#endregion
		#region Class member variables

		/// <summary>
		/// Typed view of _element, set in InitializeDataAndControls.
		/// </summary>
		VoicePickCodeElementModel _voicePickCodeElement=null;

		/// <summary>
		/// Buffers between model and controls, filled by SetDataInternal or GetControlData.
		/// </summary>
		private string _gtinData = string.Empty;
		private string _lotNoData = string.Empty;
		private string _dateData = string.Empty;
		private VerticalAlignmentEnum _alignment = VerticalAlignmentEnum.Bottom;
		private bool _notPrintIfInvalid = false;

		private System.Windows.Forms.GroupBox alignmentGroupBox;
        private System.Windows.Forms.ComboBox dateComboBox;
        private System.Windows.Forms.ComboBox lotNoComboBox;
        private System.Windows.Forms.ComboBox gtinComboBox;
        private System.Windows.Forms.Label gtinLabel;
        private System.Windows.Forms.Label lotNoLabel;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.Label dateFormatLabel;
        private System.Windows.Forms.RadioButton bottomRadioButton;
        private System.Windows.Forms.RadioButton centerRadioButton;
        private System.Windows.Forms.RadioButton topRadioButton;
        private System.Windows.Forms.CheckBox notPrintIfInvalidCheckBox;

        private IContainer components = null;
		#endregion
	}
}

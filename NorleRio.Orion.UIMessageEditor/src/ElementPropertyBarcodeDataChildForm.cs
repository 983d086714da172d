/*
 * Edits the data string of a barcode element and shows a live preview of it. SetDataInternal
 * copies the model's Data into _data and then pushes it into dataTextBox. GetDataInternal reads
 * the box back into _data and then writes it to the model. Text passes through GetTextBoxText and
 * SetTextBoxText, which convert line breaks and apply the font's character mapper in each
 * direction. Typing refreshes the preview and UI state. Enter (single-line only), leaving the box,
 * and a change of embed selection call UpdateElementProperties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NorleRio.Orion.UI;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.Communication;

namespace NorleRio.Orion.UIMessageEditor
{
    public class ElementPropertyBarcodeDataChildForm : ElementPropertyChildFormBase
    {
        #region Private Fields

        /// <summary>
        /// Filled by LoadEmbedDataList from the element's printhead data; a change of selection
        /// also calls generalUIDataChangedEventHandler.
        /// </summary>
        private System.Windows.Forms.ComboBox dataToEmbedComboBox;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TextBox dataTextBox;
        private System.Windows.Forms.Button embedButton;
        private System.Windows.Forms.Label dataToEmbedLabel;
        private System.Windows.Forms.Label previewLabel;
        /// <summary>
        /// Read-only and skipped by Tab; it shows the result of UpdatePreviewData.
        /// </summary>
        private System.Windows.Forms.TextBox dataPreviewTextBox;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by InitializeDataAndControls from _element with an as-cast, so it is null when the
        /// element is not a BarcodeElementModel.
        /// </summary>
        private BarcodeElementModel _barcodeElement = null;
        /// <summary>
        /// Holds the text between the model and the text box, so SetDataInternal and
        /// GetDataInternal each fill it before using it.
        /// </summary>
        private string _data;
		
        #endregion


        #region Constructors And Destructor
        public ElementPropertyBarcodeDataChildForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
        #endregion


        #region Event Handlers

		/// <summary>
		/// Runs on every keystroke and on each programmatic Text assignment, but it only refreshes
		/// the preview and control state; nothing is written to the model here.
		/// </summary>
		private void dataTextBox_TextChanged(object sender, EventArgs e)
		{
			this.UpdatePreviewData();
			this.UpdateUIStatus();
		}
		
        private void embedButton_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when the list is empty; the button is also disabled then by
            // UpdateUIStatus.
            if (this.dataToEmbedComboBox.SelectedItem != null)
            {
                EmbedElementItem item = this.dataToEmbedComboBox.SelectedItem as EmbedElementItem;
                UIFactory.UpdateTextBoxAfterEmbedding(this.dataTextBox, item);
            }
        }

		// The UI data changed handler for textboxes, need this because Enter key up and 
		// keyboard focus events are not captured by th UI changed handlers.
		private void generalTextBoxKeyUpEventHandler(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.generalUIDataChangedEventHandler(sender, e);
			}
		}

		// The UI data changed handler.
		private void generalUIDataChangedEventHandler(object sender, EventArgs e)
		{
			this.UpdateElementProperties();
		}

        #endregion


        #region Methods
        /// <summary>
        /// _data must be loaded before SetControlData, which reads it.
        /// </summary>
        protected override void SetDataInternal()
        {
            _data = _barcodeElement.Data;
            this.SetControlData();
        }

		/// <summary>
		/// Reverse order: GetControlData fills _data from the box before it is stored on the model.
		/// </summary>
		protected override void GetDataInternal()
		{
            this.GetControlData();
            _barcodeElement.Data = _data;
		}

        /// <summary>
        /// The embed list is loaded from _element even when the as-cast leaves _barcodeElement
        /// null.
        /// </summary>
        protected override void InitializeDataAndControls()
        {
            _barcodeElement = _element as BarcodeElementModel;
            
            // Load embed list info.
            LoadEmbedDataList(_element, this.dataToEmbedComboBox);
        }

        protected override void UpdateUIStatus()
        {
            bool multipleLine = false;
            if (_barcodeElement != null)
            {
                multipleLine = _barcodeElement.BarcodeSetting.AllowMultipleLine;
            }
            this.dataTextBox.Multiline = multipleLine;
            // Removing the handler before adding it keeps at most one KeyUp subscription however
            // often this runs. In multi-line mode Enter must insert a new line, so no handler is
            // attached.
            this.dataTextBox.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.generalTextBoxKeyUpEventHandler);
            if (!multipleLine)
                this.dataTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.generalTextBoxKeyUpEventHandler);

            PrintheadModel printhead = _barcodeElement.PrintheadData.Printhead;
            bool hasDataToEmbed = this.dataToEmbedComboBox.Items.Count > 0;
            // The label, combo box and button are disabled together when there is nothing to
            // embed.
            this.dataToEmbedLabel.Enabled = this.dataToEmbedComboBox.Enabled = this.embedButton.Enabled = hasDataToEmbed;
        }

		#region Helper Methods
		protected void GetControlData()
		{
            string data = this.GetTextData();
            _data = data;
		}

        protected void SetControlData()
		{
			this.BeginSettingData();

            this.SetTextData(_data);
			// HideSelection is false, so the selection stays visible even without focus.
			this.dataTextBox.SelectAll();

			// Auto-data and database-field elements (data filled in at print time) get this tab disabled.
			switch(this._element.ElementType)
			{
                case ElementTypeEnum.AutoData:
                case ElementTypeEnum.DatabaseField:
					// The tab is identified by this form's runtime type.
					_containerForm.EnableTab(this.GetType(), false);
					break;
				default:
                    _containerForm.EnableTab(this.GetType(), true);
					break;
			}

            // Reloaded each time the data is set; LoadEmbedDataList keeps the earlier choice when
            // it still exists.
            LoadEmbedDataList(_barcodeElement, this.dataToEmbedComboBox);

			this.EndSettingData();
		}
		#endregion

		#region Private Static Methods

		// Load the EmbedDataList.
		private static void LoadEmbedDataList(ElementModel element, ComboBox comboBox)
		{
            // Captured before Clear, which discards the current selection.
            EmbedElementItem selItem = comboBox.SelectedItem as EmbedElementItem;

			comboBox.Items.Clear();
            comboBox.Text = string.Empty;
			if (element != null)
			{
				EmbedElementItem[] list = element.PrintheadData.GetEmbedElementList(element, true, true);
				comboBox.Items.AddRange(list);

				// Selecte the first item same with the previous selected info.
				if (selItem != null)
				{
					foreach (EmbedElementItem item in comboBox.Items)
					{
						// Items match on DataToEmbed with ==, and the first match wins.
						if (item.DataToEmbed == selItem.DataToEmbed)
						{
							comboBox.SelectedItem = item;
							break;
						}
					}
				}
			}
			// Select the first if nothing selected.
			if (comboBox.SelectedItem == null && comboBox.Items.Count > 0)
			{
				// Falls back to the first item when no previous choice matched or none existed.
				comboBox.SelectedIndex = 0;
			}
		}

		private string GetTextData()
		{
            string data = GetTextBoxText(this.dataTextBox, _barcodeElement.FontData.Font);

			StringBuilder sb = new StringBuilder(data);
			// When the barcode is not multi-line, trailing new lines are trimmed, e.g. "ABC\n\n"
			// becomes "ABC"; new lines inside the text are kept.
			if (_barcodeElement != null && !_barcodeElement.SupportMultiLine)
			{
				while(sb.Length > 0 && sb[sb.Length - 1] == '\n')
				{
					sb.Remove(sb.Length - 1, 1);
				}
			}
			return sb.ToString();
		}

		// Set the text to the text box.
		private void SetTextData(string data)
		{
            SetTextBoxText(this.dataTextBox, data, _barcodeElement.FontData.Font);

            // The box is set to right-to-left if either the font or the text itself is detected as
            // right-to-left.
            if (_barcodeElement.GetFont().IsRightToLeft || TextBitmapGenerator.IsRightToLeftText(this.dataTextBox.Text))
            {
                this.dataTextBox.RightToLeft = RightToLeft.Yes;
            }
            else
            {
                this.dataTextBox.RightToLeft = RightToLeft.No;
            }
		}

		/// <summary>
		/// Get the text from textbox.
		/// </summary>
		/// <param name="textBox">TextBox.</param>
		/// <param name="font">Font.</param>
        private static string GetTextBoxText(TextBox textBox, IFont font)
        {
            // New Data.
            string data = textBox.Text.Replace("\r", string.Empty);
            // After "\r" is removed, each occurrence of the host's barcode new-line flag is also
            // stored as "\n".
            data = data.Replace(Host.Settings.BarcodeNewLineFlag, "\n");

            if (font != null && !string.IsNullOrEmpty(font.FontCharMapperId))
            {
                data = FontCharMapperSetting.UpdateTextWithMappedChars(font.FontCharMapperId, data);
            }

            return data;
        }
	
		/// <summary>
		/// Set the text to a textbox.
		/// </summary>
		/// <param name="textBox">TextBox.</param>
		/// <param name="text">Text.</param>
		/// <param name="font">Font.</param>
		/// <returns>True for updated.</returns>
        private static bool SetTextBoxText(TextBox textBox, string text, IFont font)
        {
            // New Data.
            StringBuilder newText = new StringBuilder(text);
            // Removing "\r" first stops existing "\r\n" pairs from becoming "\r\r\n": "A\r\nB"
            // goes to "A\nB" and then to "A\r\nB".
            newText.Replace("\r", string.Empty).Replace("\n", "\r\n");
            int maxLength = textBox.MaxLength;
            // The text is cut to MaxLength: with a limit of 10 and 14 characters, 4 are removed
            // from index 10. A MaxLength of 0 or less means no cut.
            if (maxLength > 0 && newText.Length > maxLength)
                newText.Remove(maxLength, newText.Length - maxLength);

            string newData = newText.ToString();

            if (font != null && !string.IsNullOrEmpty(font.FontCharMapperId))
            {
                newData = FontCharMapperSetting.UpdateTextWithMappingChars(font.FontCharMapperId, newData);
            }

            // Set new data.
            if (textBox.Text != newData)
            {
                textBox.Text = newData;
                return true;
            }

            return false;
        }

		// Update the preview data.
		private void UpdatePreviewData()
        {
			string data = this.GetTextData();
			if (_barcodeElement != null)
			{
                // The preview shows the text as rendered in the RealData display format.
                string displayData = _barcodeElement.GetDisplayData(data, ElementDisplayFormatEnum.RealData, null);
				this.dataPreviewTextBox.Text = displayData;
			}
			else
			{
				this.dataPreviewTextBox.Text = string.Empty;
			}
		}

        #endregion


        #region Component Designer generated code
        /// <summary>
        /// DisposeForm resources that are being used.
        /// </summary>
        /// <param name="disposing">True - if manual code is needed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires TextChanged to the preview refresh, and Validated and the combo box's
        /// SelectedIndexChanged to generalUIDataChangedEventHandler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertyBarcodeDataChildForm));
            this.dataToEmbedComboBox = new System.Windows.Forms.ComboBox();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataPreviewTextBox = new System.Windows.Forms.TextBox();
            this.previewLabel = new System.Windows.Forms.Label();
            this.embedButton = new System.Windows.Forms.Button();
            this.dataTextBox = new System.Windows.Forms.TextBox();
            this.dataToEmbedLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataToEmbedComboBox
            // 
            resources.ApplyResources(this.dataToEmbedComboBox, "dataToEmbedComboBox");
            this.dataToEmbedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataToEmbedComboBox.DropDownWidth = 400;
            this.dataToEmbedComboBox.FormattingEnabled = true;
            this.dataToEmbedComboBox.Name = "dataToEmbedComboBox";
            this.dataToEmbedComboBox.SelectedIndexChanged += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.dataPreviewTextBox, 1, 2);
            this.mainTableLayoutPanel.Controls.Add(this.previewLabel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.embedButton, 2, 1);
            this.mainTableLayoutPanel.Controls.Add(this.dataToEmbedComboBox, 1, 1);
            this.mainTableLayoutPanel.Controls.Add(this.dataTextBox, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.dataToEmbedLabel, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // dataPreviewTextBox
            // 
            this.dataPreviewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.dataPreviewTextBox, "dataPreviewTextBox");
            this.dataPreviewTextBox.Name = "dataPreviewTextBox";
            this.dataPreviewTextBox.ReadOnly = true;
            this.dataPreviewTextBox.TabStop = false;
            // 
            // previewLabel
            // 
            resources.ApplyResources(this.previewLabel, "previewLabel");
            this.previewLabel.Name = "previewLabel";
            // 
            // embedButton
            // 
            resources.ApplyResources(this.embedButton, "embedButton");
            this.embedButton.Image = global::NorleRio.Orion.UIMessageEditor.Properties.Resources.Embed_24;
            this.embedButton.Name = "embedButton";
            this.embedButton.UseVisualStyleBackColor = true;
            this.embedButton.Click += new System.EventHandler(this.embedButton_Click);
            // 
            // dataTextBox
            // 
            this.mainTableLayoutPanel.SetColumnSpan(this.dataTextBox, 3);
            resources.ApplyResources(this.dataTextBox, "dataTextBox");
            this.dataTextBox.HideSelection = false;
            this.dataTextBox.Name = "dataTextBox";
            this.dataTextBox.TextChanged += new System.EventHandler(this.dataTextBox_TextChanged);
            this.dataTextBox.Validated += new System.EventHandler(this.generalUIDataChangedEventHandler);
            // 
            // dataToEmbedLabel
            // 
            resources.ApplyResources(this.dataToEmbedLabel, "dataToEmbedLabel");
            this.dataToEmbedLabel.Name = "dataToEmbedLabel";
            // 
            // ElementPropertyBarcodeDataChildForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "ElementPropertyBarcodeDataChildForm";
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}

namespace NorleRio.Orion.UI
{
	partial class ElementPropTextFontForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropTextFontForm));
			this.fontTypeComboBox = new System.Windows.Forms.ComboBox();
			this.fontTypeLabel = new System.Windows.Forms.Label();
			this.fontHeightComboBox = new System.Windows.Forms.ComboBox();
			this.fontHeightLabel = new System.Windows.Forms.Label();
			this.boldCheckBox = new System.Windows.Forms.CheckBox();
			this.italicCheckBox = new System.Windows.Forms.CheckBox();
			this.underlineCheckBox = new System.Windows.Forms.CheckBox();
			this.strikeoutCheckBox = new System.Windows.Forms.CheckBox();
			this.fontStyleGroupBox = new System.Windows.Forms.GroupBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.fontStyleGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// fontTypeComboBox
			// 
			this.fontTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fontTypeComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.fontTypeComboBox, "fontTypeComboBox");
			this.fontTypeComboBox.Name = "fontTypeComboBox";
			// 
			// fontTypeLabel
			// 
			resources.ApplyResources(this.fontTypeLabel, "fontTypeLabel");
			this.fontTypeLabel.Name = "fontTypeLabel";
			// 
			// fontHeightComboBox
			// 
			this.fontHeightComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.fontHeightComboBox, "fontHeightComboBox");
			this.fontHeightComboBox.Name = "fontHeightComboBox";
			// 
			// fontHeightLabel
			// 
			resources.ApplyResources(this.fontHeightLabel, "fontHeightLabel");
			this.fontHeightLabel.Name = "fontHeightLabel";
			// 
			// boldCheckBox
			// 
			resources.ApplyResources(this.boldCheckBox, "boldCheckBox");
			this.boldCheckBox.Name = "boldCheckBox";
			this.boldCheckBox.ThreeState = true;
			this.boldCheckBox.UseVisualStyleBackColor = true;
			// 
			// italicCheckBox
			// 
			resources.ApplyResources(this.italicCheckBox, "italicCheckBox");
			this.italicCheckBox.Name = "italicCheckBox";
			this.italicCheckBox.ThreeState = true;
			this.italicCheckBox.UseVisualStyleBackColor = true;
			// 
			// underlineCheckBox
			// 
			resources.ApplyResources(this.underlineCheckBox, "underlineCheckBox");
			this.underlineCheckBox.Name = "underlineCheckBox";
			this.underlineCheckBox.ThreeState = true;
			this.underlineCheckBox.UseVisualStyleBackColor = true;
			// 
			// strikeoutCheckBox
			// 
			resources.ApplyResources(this.strikeoutCheckBox, "strikeoutCheckBox");
			this.strikeoutCheckBox.Name = "strikeoutCheckBox";
			this.strikeoutCheckBox.ThreeState = true;
			this.strikeoutCheckBox.UseVisualStyleBackColor = true;
			// 
			// fontStyleGroupBox
			// 
			this.fontStyleGroupBox.Controls.Add(this.boldCheckBox);
			this.fontStyleGroupBox.Controls.Add(this.strikeoutCheckBox);
			this.fontStyleGroupBox.Controls.Add(this.italicCheckBox);
			this.fontStyleGroupBox.Controls.Add(this.underlineCheckBox);
			resources.ApplyResources(this.fontStyleGroupBox, "fontStyleGroupBox");
			this.fontStyleGroupBox.Name = "fontStyleGroupBox";
			this.fontStyleGroupBox.TabStop = false;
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
			// ElementPropTextFontForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.fontStyleGroupBox);
			this.Controls.Add(this.fontHeightLabel);
			this.Controls.Add(this.fontTypeLabel);
			this.Controls.Add(this.fontHeightComboBox);
			this.Controls.Add(this.fontTypeComboBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ElementPropTextFontForm";
			this.Load += new System.EventHandler(this.ElementPropTextFontForm_Load);
			this.fontStyleGroupBox.ResumeLayout(false);
			this.fontStyleGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ComboBox fontTypeComboBox;
		private System.Windows.Forms.Label fontTypeLabel;
		private System.Windows.Forms.ComboBox fontHeightComboBox;
		private System.Windows.Forms.Label fontHeightLabel;
		private System.Windows.Forms.CheckBox boldCheckBox;
		private System.Windows.Forms.CheckBox italicCheckBox;
		private System.Windows.Forms.CheckBox underlineCheckBox;
		private System.Windows.Forms.CheckBox strikeoutCheckBox;
		private System.Windows.Forms.GroupBox fontStyleGroupBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
	}
}

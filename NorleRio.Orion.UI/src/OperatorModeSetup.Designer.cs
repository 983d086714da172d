namespace NorleRio.Orion.UI
{
	partial class OperatorModeSetup
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox operatorModeSettingsGroupBox;
		private System.Windows.Forms.CheckBox dontAllowExitCheckBox;
		private System.Windows.Forms.CheckBox operatorStartupCheckBox;
		private System.Windows.Forms.TextBox unlockPasswordTextBox;
		private System.Windows.Forms.Label unlockPasswordLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button enterOperatorModeButton;
		private System.Windows.Forms.TextBox confirmPasswordTextBox;
		private System.Windows.Forms.Label confirmPasswordLabel;
		private System.Windows.Forms.ComboBox currentOperatorModeComboBox;
		private System.Windows.Forms.Label currentOperatorModeLabel;
		private System.Windows.Forms.ComboBox autoConnectSNComboBox;
		private System.Windows.Forms.Label autoConnectToPrinterLabel;
		private System.Windows.Forms.Button settingsButton;

		#region Windows Form Designer generated code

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperatorModeSetup));
			this.operatorModeSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.settingsButton = new System.Windows.Forms.Button();
			this.autoConnectSNComboBox = new System.Windows.Forms.ComboBox();
			this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
			this.confirmPasswordLabel = new System.Windows.Forms.Label();
			this.dontAllowExitCheckBox = new System.Windows.Forms.CheckBox();
			this.operatorStartupCheckBox = new System.Windows.Forms.CheckBox();
			this.unlockPasswordTextBox = new System.Windows.Forms.TextBox();
			this.autoConnectToPrinterLabel = new System.Windows.Forms.Label();
			this.unlockPasswordLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.enterOperatorModeButton = new System.Windows.Forms.Button();
			this.currentOperatorModeComboBox = new System.Windows.Forms.ComboBox();
			this.currentOperatorModeLabel = new System.Windows.Forms.Label();
			this.operatorModeSettingsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// operatorModeSettingsGroupBox
			// 
			this.operatorModeSettingsGroupBox.Controls.Add(this.settingsButton);
			this.operatorModeSettingsGroupBox.Controls.Add(this.autoConnectSNComboBox);
			this.operatorModeSettingsGroupBox.Controls.Add(this.confirmPasswordTextBox);
			this.operatorModeSettingsGroupBox.Controls.Add(this.confirmPasswordLabel);
			this.operatorModeSettingsGroupBox.Controls.Add(this.dontAllowExitCheckBox);
			this.operatorModeSettingsGroupBox.Controls.Add(this.operatorStartupCheckBox);
			this.operatorModeSettingsGroupBox.Controls.Add(this.unlockPasswordTextBox);
			this.operatorModeSettingsGroupBox.Controls.Add(this.autoConnectToPrinterLabel);
			this.operatorModeSettingsGroupBox.Controls.Add(this.unlockPasswordLabel);
			resources.ApplyResources(this.operatorModeSettingsGroupBox, "operatorModeSettingsGroupBox");
			this.operatorModeSettingsGroupBox.Name = "operatorModeSettingsGroupBox";
			this.operatorModeSettingsGroupBox.TabStop = false;
			// 
			// settingsButton
			// 
			resources.ApplyResources(this.settingsButton, "settingsButton");
			this.settingsButton.Name = "settingsButton";
			this.settingsButton.UseVisualStyleBackColor = true;
			this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
			// 
			// autoConnectSNComboBox
			// 
			this.autoConnectSNComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.autoConnectSNComboBox.DropDownWidth = 300;
			this.autoConnectSNComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.autoConnectSNComboBox, "autoConnectSNComboBox");
			this.autoConnectSNComboBox.Name = "autoConnectSNComboBox";
			// 
			// confirmPasswordTextBox
			// 
			resources.ApplyResources(this.confirmPasswordTextBox, "confirmPasswordTextBox");
			this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
			this.confirmPasswordTextBox.UseSystemPasswordChar = true;
			// 
			// confirmPasswordLabel
			// 
			resources.ApplyResources(this.confirmPasswordLabel, "confirmPasswordLabel");
			this.confirmPasswordLabel.Name = "confirmPasswordLabel";
			// 
			// dontAllowExitCheckBox
			// 
			resources.ApplyResources(this.dontAllowExitCheckBox, "dontAllowExitCheckBox");
			this.dontAllowExitCheckBox.Name = "dontAllowExitCheckBox";
			this.dontAllowExitCheckBox.UseVisualStyleBackColor = true;
			// 
			// operatorStartupCheckBox
			// 
			resources.ApplyResources(this.operatorStartupCheckBox, "operatorStartupCheckBox");
			this.operatorStartupCheckBox.Name = "operatorStartupCheckBox";
			this.operatorStartupCheckBox.UseVisualStyleBackColor = true;
			// 
			// unlockPasswordTextBox
			// 
			resources.ApplyResources(this.unlockPasswordTextBox, "unlockPasswordTextBox");
			this.unlockPasswordTextBox.Name = "unlockPasswordTextBox";
			this.unlockPasswordTextBox.UseSystemPasswordChar = true;
			// 
			// autoConnectToPrinterLabel
			// 
			resources.ApplyResources(this.autoConnectToPrinterLabel, "autoConnectToPrinterLabel");
			this.autoConnectToPrinterLabel.Name = "autoConnectToPrinterLabel";
			// 
			// unlockPasswordLabel
			// 
			resources.ApplyResources(this.unlockPasswordLabel, "unlockPasswordLabel");
			this.unlockPasswordLabel.Name = "unlockPasswordLabel";
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// enterOperatorModeButton
			// 
			resources.ApplyResources(this.enterOperatorModeButton, "enterOperatorModeButton");
			this.enterOperatorModeButton.Name = "enterOperatorModeButton";
			this.enterOperatorModeButton.UseVisualStyleBackColor = true;
			this.enterOperatorModeButton.Click += new System.EventHandler(this.enterOperatorModeButton_Click);
			// 
			// currentOperatorModeComboBox
			// 
			this.currentOperatorModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.currentOperatorModeComboBox, "currentOperatorModeComboBox");
			this.currentOperatorModeComboBox.FormattingEnabled = true;
			this.currentOperatorModeComboBox.Name = "currentOperatorModeComboBox";
			this.currentOperatorModeComboBox.SelectedIndexChanged += new System.EventHandler(this.currentOperatorModeComboBox_SelectedIndexChanged);
			// 
			// currentOperatorModeLabel
			// 
			resources.ApplyResources(this.currentOperatorModeLabel, "currentOperatorModeLabel");
			this.currentOperatorModeLabel.Name = "currentOperatorModeLabel";
			// 
			// OperatorModeSetup
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.currentOperatorModeLabel);
			this.Controls.Add(this.currentOperatorModeComboBox);
			this.Controls.Add(this.enterOperatorModeButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.operatorModeSettingsGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OperatorModeSetup";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.OperatorModeSetup_Load);
			this.operatorModeSettingsGroupBox.ResumeLayout(false);
			this.operatorModeSettingsGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}

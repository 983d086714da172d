namespace NorleRio.Orion.UIMessageEditor
{
	partial class MessagePrintConfigurationForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.reloadConfigCheckBox = new System.Windows.Forms.CheckBox();
			this.preBuildCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// reloadConfigCheckBox
			// 
			this.reloadConfigCheckBox.AutoSize = true;
			this.reloadConfigCheckBox.Location = new System.Drawing.Point(12, 15);
			this.reloadConfigCheckBox.Name = "reloadConfigCheckBox";
			this.reloadConfigCheckBox.TabIndex = 0;
			this.reloadConfigCheckBox.Text = "Reload the print configuration saved in the message when the printer loads it";
			// 
			// preBuildCheckBox
			// 
			this.preBuildCheckBox.AutoSize = true;
			this.preBuildCheckBox.Location = new System.Drawing.Point(12, 42);
			this.preBuildCheckBox.Name = "preBuildCheckBox";
			this.preBuildCheckBox.TabIndex = 1;
			this.preBuildCheckBox.Text = "Pre-build the message on the printer";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(300, 80);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 25);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(381, 80);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 25);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// MessagePrintConfigurationForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(468, 117);
			this.Controls.Add(this.reloadConfigCheckBox);
			this.Controls.Add(this.preBuildCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessagePrintConfigurationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Printer More Settings";
			this.Load += new System.EventHandler(this.MessagePrintConfigurationForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox reloadConfigCheckBox;
		private System.Windows.Forms.CheckBox preBuildCheckBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
	}
}

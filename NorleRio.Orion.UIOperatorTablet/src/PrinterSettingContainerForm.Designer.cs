namespace NorleRio.Orion.UIOperatorTablet
{
	partial class PrinterSettingContainerForm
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSettingContainerForm));
			this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.applyButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.touchKeyboardCheckBox = new System.Windows.Forms.CheckBox();
			this.childPanel = new System.Windows.Forms.Panel();
            this.timerCheckClose = new System.Windows.Forms.Timer(this.components);

			this.mainTableLayoutPanel.SuspendLayout();
			this.buttonTableLayoutPanel.SuspendLayout();

			this.SuspendLayout();
			// 
			// mainTableLayoutPanel
			// 
			resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
			this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 1);
			this.mainTableLayoutPanel.Controls.Add(this.childPanel, 0, 0);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			// 
			// buttonTableLayoutPanel
			// 
			resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
			this.buttonTableLayoutPanel.Controls.Add(this.applyButton, 1, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.okButton, 2, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 3, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.touchKeyboardCheckBox, 0, 0);
			this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
			// 
			// applyButton
			// 
			resources.ApplyResources(this.applyButton, "applyButton");
			this.applyButton.Name = "applyButton";
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_ok;
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// touchKeyboardCheckBox
			// 
			resources.ApplyResources(this.touchKeyboardCheckBox, "touchKeyboardCheckBox");
			this.touchKeyboardCheckBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_keyboard;
			this.touchKeyboardCheckBox.Name = "touchKeyboardCheckBox";
			this.touchKeyboardCheckBox.UseVisualStyleBackColor = true;
			this.touchKeyboardCheckBox.CheckedChanged += new System.EventHandler(this.touchKeyboardCheckBox_CheckedChanged);
			this.touchKeyboardCheckBox.GotFocus += new System.EventHandler(this.touchKeyboardCheckBox_GotFocus);
			// 
			// childPanel
			// 
			resources.ApplyResources(this.childPanel, "childPanel");
			this.childPanel.Name = "childPanel";
			this.childPanel.TabStop = true;
            // 
            // timerCheckClose
            // 
            this.timerCheckClose.Tick += new System.EventHandler(this.timerCheckClose_Tick);

			this.AcceptButton = this.okButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
			this.Controls.Add(this.mainTableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterSettingContainerForm";
			this.ShowInTaskbar = false;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterSettingContainerForm_FormClosed);
			this.Shown += new System.EventHandler(this.PrinterSettingContainerForm_Shown);
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.buttonTableLayoutPanel.ResumeLayout(false);
			this.buttonTableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel childPanel;
		private System.Windows.Forms.Timer timerCheckClose;
		private System.Windows.Forms.CheckBox touchKeyboardCheckBox;
		private System.Windows.Forms.Button applyButton;
	}
}

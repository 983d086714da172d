namespace NorleRio.Orion.UIOperatorTablet
{
	partial class PrinterSetting_Upgrade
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_Upgrade));
			this.titleLabel = new System.Windows.Forms.Label();
			this.titlePictureBox = new System.Windows.Forms.PictureBox();
			this.updateButton = new System.Windows.Forms.Button();
			this.swfwUpdateLabel = new System.Windows.Forms.Label();
			this.refreshTimer = new System.Windows.Forms.Timer(this.components);
			this.swfwUpdateTextBox = new System.Windows.Forms.TextBox();
			this.swfwUpdateBrowseButton = new System.Windows.Forms.Button();
			this.inkSystemUpdateTextBox = new System.Windows.Forms.TextBox();
			this.inkSystemUpdateBrowseButton = new System.Windows.Forms.Button();
			this.inkSystemUpdateLabel = new System.Windows.Forms.Label();
			this.currentVersionLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// titlePictureBox
			// 
			this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_upgrade;
			resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
			this.titlePictureBox.Name = "titlePictureBox";
			this.titlePictureBox.TabStop = false;
			// 
			// updateButton
			// 
			resources.ApplyResources(this.updateButton, "updateButton");
			this.updateButton.Name = "updateButton";
			this.updateButton.UseVisualStyleBackColor = true;
			this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
			// 
			// swfwUpdateLabel
			// 
			resources.ApplyResources(this.swfwUpdateLabel, "swfwUpdateLabel");
			this.swfwUpdateLabel.Name = "swfwUpdateLabel";
			// 
			// refreshTimer
			// 
			this.refreshTimer.Interval = 3000;
			// 
			// swfwUpdateTextBox
			// 
			this.swfwUpdateTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.swfwUpdateTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			resources.ApplyResources(this.swfwUpdateTextBox, "swfwUpdateTextBox");
			this.swfwUpdateTextBox.Name = "swfwUpdateTextBox";
			// 
			// swfwUpdateBrowseButton
			// 
			resources.ApplyResources(this.swfwUpdateBrowseButton, "swfwUpdateBrowseButton");
			this.swfwUpdateBrowseButton.Name = "swfwUpdateBrowseButton";
			this.swfwUpdateBrowseButton.UseVisualStyleBackColor = true;
			this.swfwUpdateBrowseButton.Click += new System.EventHandler(this.swfwUpdateBrowseButton_Click);
			// 
			// inkSystemUpdateTextBox
			// 
			this.inkSystemUpdateTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.inkSystemUpdateTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			resources.ApplyResources(this.inkSystemUpdateTextBox, "inkSystemUpdateTextBox");
			this.inkSystemUpdateTextBox.Name = "inkSystemUpdateTextBox";
			// 
			// inkSystemUpdateBrowseButton
			// 
			resources.ApplyResources(this.inkSystemUpdateBrowseButton, "inkSystemUpdateBrowseButton");
			this.inkSystemUpdateBrowseButton.Name = "inkSystemUpdateBrowseButton";
			this.inkSystemUpdateBrowseButton.UseVisualStyleBackColor = true;
			this.inkSystemUpdateBrowseButton.Click += new System.EventHandler(this.inkSystemUpdateBrowseButton_Click);
			// 
			// inkSystemUpdateLabel
			// 
			resources.ApplyResources(this.inkSystemUpdateLabel, "inkSystemUpdateLabel");
			this.inkSystemUpdateLabel.Name = "inkSystemUpdateLabel";
			// 
			// currentVersionLabel
			// 
			resources.ApplyResources(this.currentVersionLabel, "currentVersionLabel");
			this.currentVersionLabel.Name = "currentVersionLabel";
			// 
			// PrinterSetting_Upgrade
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.currentVersionLabel);
			this.Controls.Add(this.inkSystemUpdateLabel);
			this.Controls.Add(this.inkSystemUpdateTextBox);
			this.Controls.Add(this.inkSystemUpdateBrowseButton);
			this.Controls.Add(this.swfwUpdateTextBox);
			this.Controls.Add(this.swfwUpdateBrowseButton);
			this.Controls.Add(this.updateButton);
			this.Controls.Add(this.swfwUpdateLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.titlePictureBox);
			this.Name = "PrinterSetting_Upgrade";
			this.Load += new System.EventHandler(this.PrinterSetting_Upgrade_Load);
			((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.PictureBox titlePictureBox;
		private System.Windows.Forms.Button updateButton;
		private System.Windows.Forms.Label swfwUpdateLabel;
		private System.Windows.Forms.Timer refreshTimer;
		private System.Windows.Forms.TextBox swfwUpdateTextBox;
		private System.Windows.Forms.Button swfwUpdateBrowseButton;
		private System.Windows.Forms.TextBox inkSystemUpdateTextBox;
		private System.Windows.Forms.Button inkSystemUpdateBrowseButton;
		private System.Windows.Forms.Label inkSystemUpdateLabel;
		private System.Windows.Forms.Label currentVersionLabel;
	}
}

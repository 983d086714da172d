namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_PrintheadEnable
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_PrintheadEnable));
            this.head1Label = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.disabledRadioButton = new System.Windows.Forms.RadioButton();
            this.enabledRadioButton = new System.Windows.Forms.RadioButton();
            this.head1Panel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.head1Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // head1Label
            // 
            resources.ApplyResources(this.head1Label, "head1Label");
            this.head1Label.Name = "head1Label";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_headenable;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // disabledRadioButton
            // 
            resources.ApplyResources(this.disabledRadioButton, "disabledRadioButton");
            this.disabledRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_headdisable;
            this.disabledRadioButton.Name = "disabledRadioButton";
            this.disabledRadioButton.UseVisualStyleBackColor = true;
            this.disabledRadioButton.CheckedChanged += new System.EventHandler(this.disabledRadioButton_CheckedChanged);
            // 
            // enabledRadioButton
            // 
            resources.ApplyResources(this.enabledRadioButton, "enabledRadioButton");
            this.enabledRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_headenable;
            this.enabledRadioButton.Name = "enabledRadioButton";
            this.enabledRadioButton.UseVisualStyleBackColor = true;
            this.enabledRadioButton.CheckedChanged += new System.EventHandler(this.enabledRadioButton_CheckedChanged);
            // 
            // head1Panel
            // 
            this.head1Panel.Controls.Add(this.enabledRadioButton);
            this.head1Panel.Controls.Add(this.disabledRadioButton);
            this.head1Panel.Controls.Add(this.head1Label);
            resources.ApplyResources(this.head1Panel, "head1Panel");
            this.head1Panel.Name = "head1Panel";
            // 
            // PrinterSetting_PrintheadEnable
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.head1Panel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSetting_PrintheadDisable";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.head1Panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label head1Label;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.RadioButton disabledRadioButton;
        private System.Windows.Forms.RadioButton enabledRadioButton;
        private System.Windows.Forms.Panel head1Panel;
    }
}

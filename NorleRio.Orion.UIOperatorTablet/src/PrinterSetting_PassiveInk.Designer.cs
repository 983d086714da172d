namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_PassiveInk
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_PassiveInk));
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.countDropsPanel = new System.Windows.Forms.Panel();
            this.countDropsLabel = new System.Windows.Forms.Label();
            this.countDropsOnRadioButton = new System.Windows.Forms.RadioButton();
            this.countDropsOffRadioButton = new System.Windows.Forms.RadioButton();
            this.combineBagsPanel = new System.Windows.Forms.Panel();
            this.combineBagsLabel = new System.Windows.Forms.Label();
            this.combineBagsOnRadioButton = new System.Windows.Forms.RadioButton();
            this.combineBagsOffRadioButton = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.countDropsPanel.SuspendLayout();
            this.combineBagsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_passiveink;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // countDropsPanel
            // 
            this.countDropsPanel.Controls.Add(this.countDropsLabel);
            this.countDropsPanel.Controls.Add(this.countDropsOnRadioButton);
            this.countDropsPanel.Controls.Add(this.countDropsOffRadioButton);
            resources.ApplyResources(this.countDropsPanel, "countDropsPanel");
            this.countDropsPanel.Name = "countDropsPanel";
            // 
            // countDropsLabel
            // 
            resources.ApplyResources(this.countDropsLabel, "countDropsLabel");
            this.countDropsLabel.Name = "countDropsLabel";
            // 
            // countDropsOnRadioButton
            // 
            resources.ApplyResources(this.countDropsOnRadioButton, "countDropsOnRadioButton");
            this.countDropsOnRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_count_drops_off;
            this.countDropsOnRadioButton.Name = "countDropsOnRadioButton";
            this.countDropsOnRadioButton.UseVisualStyleBackColor = true;
            this.countDropsOnRadioButton.CheckedChanged += new System.EventHandler(this.countDropsRadioButton_CheckedChanged);
            // 
            // countDropsOffRadioButton
            // 
            resources.ApplyResources(this.countDropsOffRadioButton, "countDropsOffRadioButton");
            this.countDropsOffRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_float_only_off;
            this.countDropsOffRadioButton.Name = "countDropsOffRadioButton";
            this.countDropsOffRadioButton.UseVisualStyleBackColor = true;
            this.countDropsOffRadioButton.CheckedChanged += new System.EventHandler(this.countDropsRadioButton_CheckedChanged);
            // 
            // combineBagsPanel
            // 
            this.combineBagsPanel.Controls.Add(this.combineBagsLabel);
            this.combineBagsPanel.Controls.Add(this.combineBagsOnRadioButton);
            this.combineBagsPanel.Controls.Add(this.combineBagsOffRadioButton);
            resources.ApplyResources(this.combineBagsPanel, "combineBagsPanel");
            this.combineBagsPanel.Name = "combineBagsPanel";
            // 
            // combineBagsLabel
            // 
            resources.ApplyResources(this.combineBagsLabel, "combineBagsLabel");
            this.combineBagsLabel.Name = "combineBagsLabel";
            // 
            // combineBagsOnRadioButton
            // 
            resources.ApplyResources(this.combineBagsOnRadioButton, "combineBagsOnRadioButton");
            this.combineBagsOnRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_combine_bags_off;
            this.combineBagsOnRadioButton.Name = "combineBagsOnRadioButton";
            this.combineBagsOnRadioButton.UseVisualStyleBackColor = true;
            this.combineBagsOnRadioButton.CheckedChanged += new System.EventHandler(this.combineBagsRadioButton_CheckedChanged);
            // 
            // combineBagsOffRadioButton
            // 
            resources.ApplyResources(this.combineBagsOffRadioButton, "combineBagsOffRadioButton");
            this.combineBagsOffRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_combine_bags_false_off;
            this.combineBagsOffRadioButton.Name = "combineBagsOffRadioButton";
            this.combineBagsOffRadioButton.UseVisualStyleBackColor = true;
            this.combineBagsOffRadioButton.CheckedChanged += new System.EventHandler(this.combineBagsRadioButton_CheckedChanged);
            // 
            // PrinterSetting_PassiveInk
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.combineBagsPanel);
            this.Controls.Add(this.countDropsPanel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Name = "PrinterSetting_PassiveInk";
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.countDropsPanel.ResumeLayout(false);
            this.combineBagsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.Panel countDropsPanel;
        private System.Windows.Forms.RadioButton countDropsOnRadioButton;
        private System.Windows.Forms.RadioButton countDropsOffRadioButton;
        private System.Windows.Forms.Label countDropsLabel;
        private System.Windows.Forms.Panel combineBagsPanel;
        private System.Windows.Forms.Label combineBagsLabel;
        private System.Windows.Forms.RadioButton combineBagsOnRadioButton;
        private System.Windows.Forms.RadioButton combineBagsOffRadioButton;
    }
}

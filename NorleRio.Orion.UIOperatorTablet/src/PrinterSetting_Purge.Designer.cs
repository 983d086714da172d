namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_Purge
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_Purge));
            this.nozzleComboBox = new System.Windows.Forms.ComboBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.startButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.purgingLabel = new System.Windows.Forms.Label();
            this.purgingTimer = new System.Windows.Forms.Timer(this.components);
            this.headComboBox = new System.Windows.Forms.ComboBox();
            this.headLabel = new System.Windows.Forms.Label();
            this.nozzelLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // nozzleComboBox
            // 
            this.nozzleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.nozzleComboBox, "nozzleComboBox");
            this.nozzleComboBox.FormattingEnabled = true;
            this.nozzleComboBox.Name = "nozzleComboBox";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_purge;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;
            // 
            // startButton
            // 
            resources.ApplyResources(this.startButton, "startButton");
            this.startButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_start;
            this.startButton.Name = "startButton";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // stopButton
            // 
            resources.ApplyResources(this.stopButton, "stopButton");
            this.stopButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_stop;
            this.stopButton.Name = "stopButton";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // purgingLabel
            // 
            this.purgingLabel.ForeColor = System.Drawing.Color.Blue;
            resources.ApplyResources(this.purgingLabel, "purgingLabel");
            this.purgingLabel.Name = "purgingLabel";
            // 
            // purgingTimer
            // 
            this.purgingTimer.Interval = 500;
            this.purgingTimer.Tick += new System.EventHandler(this.purgingTimer_Tick);
            // 
            // headComboBox
            // 
            this.headComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.headComboBox, "headComboBox");
            this.headComboBox.FormattingEnabled = true;
            this.headComboBox.Name = "headComboBox";
            // 
            // headLabel
            // 
            resources.ApplyResources(this.headLabel, "headLabel");
            this.headLabel.Name = "headLabel";
            // 
            // nozzelLabel
            // 
            resources.ApplyResources(this.nozzelLabel, "nozzelLabel");
            this.nozzelLabel.Name = "nozzelLabel";
            // 
            // PrinterSetting_Purge
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.nozzelLabel);
            this.Controls.Add(this.headLabel);
            this.Controls.Add(this.purgingLabel);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);
            this.Controls.Add(this.headComboBox);
            this.Controls.Add(this.nozzleComboBox);
            this.Name = "PrinterSetting_Purge";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterSetting_Purge_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox nozzleComboBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.Label purgingLabel;
        private System.Windows.Forms.Timer purgingTimer;
        private System.Windows.Forms.ComboBox headComboBox;
        private System.Windows.Forms.Label headLabel;
        private System.Windows.Forms.Label nozzelLabel;
    }
}

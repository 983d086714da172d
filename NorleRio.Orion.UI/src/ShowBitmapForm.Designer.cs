namespace NorleRio.Orion.UI
{
    partial class ShowBitmapForm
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowBitmapForm));
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.zoomOutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomOriginalToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomFitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomInToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomToToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.zoomToToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.saveBmpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printBmpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.bitmapPanel = new MouseWheelPanel();
            this.bitmapPictureBox = new System.Windows.Forms.PictureBox();
            this.mainToolStrip.SuspendLayout();
            this.bitmapPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bitmapPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomOutToolStripButton,
            this.zoomOriginalToolStripButton,
            this.zoomFitToolStripButton,
            this.zoomInToolStripButton,
            this.zoomToToolStripComboBox,
            this.zoomToToolStripLabel,
            this.saveBmpToolStripButton,
            this.printBmpToolStripButton});
            resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
            this.mainToolStrip.Name = "mainToolStrip";
            // 
            // zoomOutToolStripButton
            // 
            this.zoomOutToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomOutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOutToolStripButton.Image = Properties.Resources.L_ZoomOut32;
            resources.ApplyResources(this.zoomOutToolStripButton, "zoomOutToolStripButton");
            this.zoomOutToolStripButton.Name = "zoomOutToolStripButton";
            this.zoomOutToolStripButton.Click += new System.EventHandler(this.zoomOutToolStripButton_Click);
            // 
            // zoomOriginalToolStripButton
            // 
            this.zoomOriginalToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomOriginalToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOriginalToolStripButton.Image = Properties.Resources.L_ZoomOrig32;
            resources.ApplyResources(this.zoomOriginalToolStripButton, "zoomOriginalToolStripButton");
            this.zoomOriginalToolStripButton.Name = "zoomOriginalToolStripButton";
            this.zoomOriginalToolStripButton.Click += new System.EventHandler(this.zoomOriginalToolStripButton_Click);
            // 
            // zoomFitToolStripButton
            // 
            this.zoomFitToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomFitToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomFitToolStripButton.Image = Properties.Resources.L_ZoomFit;
            resources.ApplyResources(this.zoomFitToolStripButton, "zoomFitToolStripButton");
            this.zoomFitToolStripButton.Name = "zoomFitToolStripButton";
            this.zoomFitToolStripButton.Click += new System.EventHandler(this.zoomFitButton_Click);
            // 
            // zoomInToolStripButton
            // 
            this.zoomInToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomInToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomInToolStripButton.Image = Properties.Resources.L_ZoomIn32;
            resources.ApplyResources(this.zoomInToolStripButton, "zoomInToolStripButton");
            this.zoomInToolStripButton.Name = "zoomInToolStripButton";
            this.zoomInToolStripButton.Click += new System.EventHandler(this.zoomInToolStripButton_Click);
            // 
            // zoomToToolStripComboBox
            // 
            this.zoomToToolStripComboBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomToToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zoomToToolStripComboBox.Margin = new System.Windows.Forms.Padding(3);
            this.zoomToToolStripComboBox.Name = "zoomToToolStripComboBox";
            resources.ApplyResources(this.zoomToToolStripComboBox, "zoomToToolStripComboBox");
            this.zoomToToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.zoomToToolStripComboBox_SelectedIndexChanged);
            // 
            // zoomToToolStripLabel
            // 
            this.zoomToToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomToToolStripLabel.Name = "zoomToToolStripLabel";
            resources.ApplyResources(this.zoomToToolStripLabel, "zoomToToolStripLabel");
            // 
            // saveBmpToolStripButton
            // 
            this.saveBmpToolStripButton.Image = Properties.Resources.MenuDownloadBmp;
            resources.ApplyResources(this.saveBmpToolStripButton, "saveBmpToolStripButton");
            this.saveBmpToolStripButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
            this.saveBmpToolStripButton.Name = "saveBmpToolStripButton";
            this.saveBmpToolStripButton.Click += new System.EventHandler(this.saveBmpToolStripButton_Click);
            // 
            // printBmpToolStripButton
            // 
            this.printBmpToolStripButton.Image = Properties.Resources.MenuPrintBmp;
            resources.ApplyResources(this.printBmpToolStripButton, "printBmpToolStripButton");
            this.printBmpToolStripButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
            this.printBmpToolStripButton.Name = "printBmpToolStripButton";
            this.printBmpToolStripButton.Click += new System.EventHandler(this.printBmpToolStripButton_Click);
            // 
            // bitmapPanel
            // 
            resources.ApplyResources(this.bitmapPanel, "bitmapPanel");
            this.bitmapPanel.BackColor = System.Drawing.Color.Transparent;
            this.bitmapPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bitmapPanel.Controls.Add(this.bitmapPictureBox);
            this.bitmapPanel.MaxZoomFactor = 2F;
            this.bitmapPanel.MinZoomFactor = 0.01F;
            this.bitmapPanel.Name = "bitmapPanel";
            this.bitmapPanel.ZoomFactor = 1F;
            this.bitmapPanel.ZoomStep = 0.1F;
            this.bitmapPanel.ZoomFactorChanged += new System.EventHandler(this.bitmapPanel_ZoomFactorChanged);
            this.bitmapPanel.ClientSizeChanged += new System.EventHandler(this.bitmapPanel_ClientSizeChanged);
            // 
            // bitmapPictureBox
            // 
            this.bitmapPictureBox.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.bitmapPictureBox, "bitmapPictureBox");
            this.bitmapPictureBox.Name = "bitmapPictureBox";
            this.bitmapPictureBox.TabStop = false;
            // 
            // ShowBitmapForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bitmapPanel);
            this.Controls.Add(this.mainToolStrip);
            this.MinimizeBox = false;
            this.Name = "ShowBitmapForm";
            this.Load += new System.EventHandler(this.ShowBitmapForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ShowBitmapForm_KeyDown);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.bitmapPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bitmapPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripButton zoomOriginalToolStripButton;
        private System.Windows.Forms.ToolStripButton zoomOutToolStripButton;
        private System.Windows.Forms.ToolStripButton zoomInToolStripButton;
        private System.Windows.Forms.ToolStripComboBox zoomToToolStripComboBox;
        private MouseWheelPanel bitmapPanel;
        private System.Windows.Forms.PictureBox bitmapPictureBox;
        private System.Windows.Forms.ToolStripLabel zoomToToolStripLabel;
        private System.Windows.Forms.ToolStripButton zoomFitToolStripButton;
        private System.Windows.Forms.ToolStripButton saveBmpToolStripButton;
        private System.Windows.Forms.ToolStripButton printBmpToolStripButton;
    }
}

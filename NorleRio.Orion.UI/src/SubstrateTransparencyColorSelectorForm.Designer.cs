using System;

namespace NorleRio.Orion.UI
{
    partial class SubstrateTransparencyColorSelectorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubstrateTransparencyColorSelectorForm));
            this.originalPanel = new System.Windows.Forms.Panel();
            this.originalPictureBox = new System.Windows.Forms.PictureBox();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.toleranceTrackBar = new System.Windows.Forms.TrackBar();
            this.originalLabel = new System.Windows.Forms.Label();
            this.previewLabel = new System.Windows.Forms.Label();
            this.currentColorLabel = new System.Windows.Forms.Label();
            this.currentColorValueLabel = new System.Windows.Forms.Label();
            this.selectedColorValueLabel = new System.Windows.Forms.Label();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.promptLabel = new System.Windows.Forms.Label();
            this.toleranceLabel = new System.Windows.Forms.Label();
            this.tolerancePercentLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.selectedColorButton = new System.Windows.Forms.Button();
            this.originalPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.originalPictureBox)).BeginInit();
            this.previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toleranceTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // originalPanel
            // 
            resources.ApplyResources(this.originalPanel, "originalPanel");
            this.originalPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.originalPanel.Controls.Add(this.originalPictureBox);
            this.originalPanel.Name = "originalPanel";
            this.originalPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.originalPanel_Scroll);
            // 
            // originalPictureBox
            // 
            resources.ApplyResources(this.originalPictureBox, "originalPictureBox");
            this.originalPictureBox.Cursor = System.Windows.Forms.Cursors.Cross;
            this.originalPictureBox.Name = "originalPictureBox";
            this.originalPictureBox.TabStop = false;
            this.originalPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.originalPictureBox_MouseClick);
            this.originalPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.originalPictureBox_MouseMove);
            // 
            // previewPanel
            // 
            resources.ApplyResources(this.previewPanel, "previewPanel");
            this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewPanel.Controls.Add(this.previewPictureBox);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.previewPanel_Scroll);
            // 
            // previewPictureBox
            // 
            resources.ApplyResources(this.previewPictureBox, "previewPictureBox");
            this.previewPictureBox.Name = "previewPictureBox";
            this.previewPictureBox.TabStop = false;
            // 
            // toleranceTrackBar
            // 
            resources.ApplyResources(this.toleranceTrackBar, "toleranceTrackBar");
            this.toleranceTrackBar.LargeChange = 10;
            this.toleranceTrackBar.Maximum = 100;
            this.toleranceTrackBar.Name = "toleranceTrackBar";
            this.toleranceTrackBar.SmallChange = 5;
            this.toleranceTrackBar.TickFrequency = 10;
            this.toleranceTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.toleranceTrackBar.Value = 10;
            this.toleranceTrackBar.ValueChanged += new System.EventHandler(this.tolleranceTrackBar_ValueChanged);
            // 
            // originalLabel
            // 
            resources.ApplyResources(this.originalLabel, "originalLabel");
            this.originalLabel.Name = "originalLabel";
            // 
            // previewLabel
            // 
            resources.ApplyResources(this.previewLabel, "previewLabel");
            this.previewLabel.Name = "previewLabel";
            // 
            // currentColorLabel
            // 
            resources.ApplyResources(this.currentColorLabel, "currentColorLabel");
            this.currentColorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.currentColorLabel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.currentColorLabel.Name = "currentColorLabel";
            // 
            // currentColorValueLabel
            // 
            resources.ApplyResources(this.currentColorValueLabel, "currentColorValueLabel");
            this.currentColorValueLabel.Name = "currentColorValueLabel";
            // 
            // selectedColorValueLabel
            // 
            resources.ApplyResources(this.selectedColorValueLabel, "selectedColorValueLabel");
            this.selectedColorValueLabel.Name = "selectedColorValueLabel";
            // 
            // promptLabel
            // 
            resources.ApplyResources(this.promptLabel, "promptLabel");
            this.promptLabel.Name = "promptLabel";
            // 
            // toleranceLabel
            // 
            resources.ApplyResources(this.toleranceLabel, "toleranceLabel");
            this.toleranceLabel.Name = "toleranceLabel";
            // 
            // tolerancePercentLabel
            // 
            resources.ApplyResources(this.tolerancePercentLabel, "tolerancePercentLabel");
            this.tolerancePercentLabel.Name = "tolerancePercentLabel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            // selectedColorButton
            // 
            resources.ApplyResources(this.selectedColorButton, "selectedColorButton");
            this.selectedColorButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.selectedColorButton.Name = "selectedColorButton";
            this.selectedColorButton.UseVisualStyleBackColor = false;
            this.selectedColorButton.Click += new System.EventHandler(this.selectedColorButton_Click);
            // 
            // SubstrateTransparencyColorSelectorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.selectedColorButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.tolerancePercentLabel);
            this.Controls.Add(this.toleranceLabel);
            this.Controls.Add(this.selectedColorValueLabel);
            this.Controls.Add(this.currentColorValueLabel);
            this.Controls.Add(this.currentColorLabel);
            this.Controls.Add(this.previewLabel);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.originalLabel);
            this.Controls.Add(this.toleranceTrackBar);
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.originalPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubstrateTransparencyColorSelectorForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SubstrateTransparencyColorSelectorForm_Load);
            this.originalPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.originalPictureBox)).EndInit();
            this.previewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toleranceTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel originalPanel;
        private System.Windows.Forms.Panel previewPanel;
        private System.Windows.Forms.PictureBox originalPictureBox;
        private System.Windows.Forms.PictureBox previewPictureBox;
        private System.Windows.Forms.TrackBar toleranceTrackBar;
        private System.Windows.Forms.Label originalLabel;
        private System.Windows.Forms.Label previewLabel;
        private System.Windows.Forms.Label currentColorLabel;
        private System.Windows.Forms.Label currentColorValueLabel;
        private System.Windows.Forms.Label selectedColorValueLabel;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.Label promptLabel;
        private System.Windows.Forms.Label toleranceLabel;
        private System.Windows.Forms.Label tolerancePercentLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button selectedColorButton;


    }
}

using System;
namespace NorleRio.Orion.UIOperatorTablet
{
  partial class PrinterSetting_EncoderDivider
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_EncoderDivider));
      encoderDividerNumericUpDown = new System.Windows.Forms.NumericUpDown();
      encoderDividerLabel = new System.Windows.Forms.Label();
      titlePictureBox = new System.Windows.Forms.PictureBox();
      dpiLabel = new System.Windows.Forms.Label();
      dpiValueLabel = new System.Windows.Forms.Label();
      resetButton = new System.Windows.Forms.Button();
      encoderDirectionLabel = new System.Windows.Forms.Label();
      encoderDirectionOffRadioButton = new System.Windows.Forms.RadioButton();
      encoderDirectionCCWRadioButton = new System.Windows.Forms.RadioButton();
      encoderDirectionCWRadioButton = new System.Windows.Forms.RadioButton();
      ((System.ComponentModel.ISupportInitialize)encoderDividerNumericUpDown).BeginInit();
      ((System.ComponentModel.ISupportInitialize)titlePictureBox).BeginInit();
      this.SuspendLayout();
      // 
      // encoderDividerNumericUpDown
      // 
      resources.ApplyResources(encoderDividerNumericUpDown, "encoderDividerNumericUpDown");
      encoderDividerNumericUpDown.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
      encoderDividerNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      encoderDividerNumericUpDown.Name = "encoderDividerNumericUpDown";
      encoderDividerNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      encoderDividerNumericUpDown.ValueChanged += new EventHandler(encoderDividerNumericUpDown_ValueChanged);
      // 
      // encoderDividerLabel
      // 
      resources.ApplyResources(encoderDividerLabel, "encoderDividerLabel");
      encoderDividerLabel.Name = "encoderDividerLabel";
      // 
      // titlePictureBox
      // 
      titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_divider;
      resources.ApplyResources(titlePictureBox, "titlePictureBox");
      titlePictureBox.Name = "titlePictureBox";
      titlePictureBox.TabStop = false;
      // 
      // dpiLabel
      // 
      resources.ApplyResources(dpiLabel, "dpiLabel");
      dpiLabel.Name = "dpiLabel";
      // 
      // dpiValueLabel
      // 
      resources.ApplyResources(dpiValueLabel, "dpiValueLabel");
      dpiValueLabel.Name = "dpiValueLabel";
      // 
      // resetButton
      // 
      resetButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_peak_encoder_reset;
      resources.ApplyResources(resetButton, "resetButton");
      resetButton.Name = "resetButton";
      resetButton.UseVisualStyleBackColor = true;
      resetButton.Click += new EventHandler(resetButton_Click);
      // 
      // encoderDirectionLabel
      // 
      resources.ApplyResources(encoderDirectionLabel, "encoderDirectionLabel");
      encoderDirectionLabel.Name = "encoderDirectionLabel";
      // 
      // encoderDirectionOffRadioButton
      // 
      resources.ApplyResources(encoderDirectionOffRadioButton, "encoderDirectionOffRadioButton");
      encoderDirectionOffRadioButton.Checked = true;
      encoderDirectionOffRadioButton.Name = "encoderDirectionOffRadioButton";
      encoderDirectionOffRadioButton.TabStop = true;
      encoderDirectionOffRadioButton.UseVisualStyleBackColor = true;
      encoderDirectionOffRadioButton.CheckedChanged += new EventHandler(encoderDirectionRadioButton_CheckedChanged);
      // 
      // encoderDirectionCCWRadioButton
      // 
      resources.ApplyResources(encoderDirectionCCWRadioButton, "encoderDirectionCCWRadioButton");
      encoderDirectionCCWRadioButton.Name = "encoderDirectionCCWRadioButton";
      encoderDirectionCCWRadioButton.UseVisualStyleBackColor = true;
      encoderDirectionCCWRadioButton.CheckedChanged += new EventHandler(encoderDirectionRadioButton_CheckedChanged);
      // 
      // encoderDirectionCWRadioButton
      // 
      resources.ApplyResources(encoderDirectionCWRadioButton, "encoderDirectionCWRadioButton");
      encoderDirectionCWRadioButton.Name = "encoderDirectionCWRadioButton";
      encoderDirectionCWRadioButton.UseVisualStyleBackColor = true;
      encoderDirectionCWRadioButton.CheckedChanged += new EventHandler(encoderDirectionRadioButton_CheckedChanged);
      // 
      // PrinterSetting_EncoderDivider
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.ControlBox = false;
      this.Controls.Add(encoderDirectionCWRadioButton);
      this.Controls.Add(encoderDirectionOffRadioButton);
      this.Controls.Add(encoderDirectionCCWRadioButton);
      this.Controls.Add(encoderDirectionLabel);
      this.Controls.Add(resetButton);
      this.Controls.Add(dpiValueLabel);
      this.Controls.Add(dpiLabel);
      this.Controls.Add(encoderDividerNumericUpDown);
      this.Controls.Add(encoderDividerLabel);
      this.Controls.Add(titlePictureBox);
      this.Name = "PrinterSetting_EncoderDivider";
      this.Load += new EventHandler(PrinterSetting_EncoderDivider_Load);
      ((System.ComponentModel.ISupportInitialize)encoderDividerNumericUpDown).EndInit();
      ((System.ComponentModel.ISupportInitialize)titlePictureBox).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    private System.Windows.Forms.NumericUpDown encoderDividerNumericUpDown;
    private System.Windows.Forms.Label encoderDividerLabel;
    private System.Windows.Forms.PictureBox titlePictureBox;
    #endregion
    private System.Windows.Forms.Label dpiLabel;
    private System.Windows.Forms.Label dpiValueLabel;
    private System.Windows.Forms.Button resetButton;
    private System.Windows.Forms.Label encoderDirectionLabel;
    private System.Windows.Forms.RadioButton encoderDirectionOffRadioButton;
    private System.Windows.Forms.RadioButton encoderDirectionCCWRadioButton;
    private System.Windows.Forms.RadioButton encoderDirectionCWRadioButton;
  }
}

using System;
using System.Windows.Forms;
using System.Resources;
namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_CpMax_InkCartridgeSwap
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CpMax_InkCartridgeSwap));
            this.inkSwapPictureBox = new System.Windows.Forms.PictureBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.inkSwapLabel = new System.Windows.Forms.Label();
            this.doneButton = new System.Windows.Forms.Button();
            this.inkSwapTimer = new System.Windows.Forms.Timer(this.components);
            this.timeLeftLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.inkSwapPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // inkSwapPictureBox
            // 
            this.inkSwapPictureBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(179)))), ((int)(((byte)(76)))));
            this.inkSwapPictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.ink_swap_wait;
            resources.ApplyResources(this.inkSwapPictureBox, "inkSwapPictureBox");
            this.inkSwapPictureBox.Name = "inkSwapPictureBox";
            this.inkSwapPictureBox.TabStop = false;
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // inkSwapLabel
            // 
            resources.ApplyResources(this.inkSwapLabel, "inkSwapLabel");
            this.inkSwapLabel.Name = "inkSwapLabel";
            // 
            // doneButton
            // 
            this.doneButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.doneButton, "doneButton");
            this.doneButton.Name = "doneButton";
            this.doneButton.UseVisualStyleBackColor = true;
            // 
            // inkSwapTimer
            // 
            this.inkSwapTimer.Interval = 500;
            this.inkSwapTimer.Tick += new System.EventHandler(this.inkSwapTimer_Tick);
            // 
            // timeLeftLabel
            // 
            this.timeLeftLabel.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.timeLeftLabel, "timeLeftLabel");
            this.timeLeftLabel.Name = "timeLeftLabel";
            // 
            // PrinterSetting_CpMax_InkCartridgeSwap
            // 
            this.AcceptButton = this.doneButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.doneButton;
            this.Controls.Add(this.timeLeftLabel);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.inkSwapLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.inkSwapPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSetting_CpMax_InkCartridgeSwap";
            this.Load += new System.EventHandler(this.PrinterSetting_CpMax_InkCartridgeSwap_Load);
            ((System.ComponentModel.ISupportInitialize)(this.inkSwapPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private PictureBox inkSwapPictureBox;

        private ProgressBar progressBar;

        private Label inkSwapLabel;

        private Button doneButton;

        private Timer inkSwapTimer;

        private Label timeLeftLabel;
    }
}

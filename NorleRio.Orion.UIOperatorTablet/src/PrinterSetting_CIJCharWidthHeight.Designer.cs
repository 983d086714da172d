namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_CIJCharWidthHeight
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox titlePictureBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.NumericUpDown charHeightNumericUpDown;
        private System.Windows.Forms.Label charHeightLabel;
        private System.Windows.Forms.NumericUpDown charWidthNumericUpDown;
        private System.Windows.Forms.Label charWidthLabel;
        private System.Windows.Forms.Button resetCharHeightButton;
        private System.Windows.Forms.Button resetCharWidthButton;
        private System.Windows.Forms.ComboBox printDotMatrixComboBox;
        private System.Windows.Forms.Label printDotMatrixLabel;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJCharWidthHeight));
            this.titlePictureBox = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.charHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.charHeightLabel = new System.Windows.Forms.Label();
            this.charWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.charWidthLabel = new System.Windows.Forms.Label();            
            this.resetCharHeightButton = new System.Windows.Forms.Button();
            this.resetCharWidthButton = new System.Windows.Forms.Button();
            this.printDotMatrixComboBox = new System.Windows.Forms.ComboBox();
            this.printDotMatrixLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.charHeightNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.charWidthNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // titlePictureBox
            // 
            this.titlePictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cijcharwidth;
            resources.ApplyResources(this.titlePictureBox, "titlePictureBox");
            this.titlePictureBox.Name = "titlePictureBox";
            this.titlePictureBox.TabStop = false;            
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // charHeightNumericUpDown
            // 
            resources.ApplyResources(this.charHeightNumericUpDown, "charHeightNumericUpDown");
            this.charHeightNumericUpDown.Name = "charHeightNumericUpDown";
            // 
            // charHeightLabel
            // 
            resources.ApplyResources(this.charHeightLabel, "charHeightLabel");
            this.charHeightLabel.Name = "charHeightLabel";            
            // 
            // charWidthNumericUpDown
            // 
            resources.ApplyResources(this.charWidthNumericUpDown, "charWidthNumericUpDown");
            this.charWidthNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.charWidthNumericUpDown.Name = "charWidthNumericUpDown";
            this.charWidthNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});            
            // 
            // charWidthLabel
            // 
            resources.ApplyResources(this.charWidthLabel, "charWidthLabel");
            this.charWidthLabel.Name = "charWidthLabel";            
            // 
            // resetCharHeightButton
            // 
            this.resetCharHeightButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_peak_encoder_reset;
            resources.ApplyResources(this.resetCharHeightButton, "resetCharHeightButton");
            this.resetCharHeightButton.Name = "resetCharHeightButton";
            this.resetCharHeightButton.UseVisualStyleBackColor = true;
            this.resetCharHeightButton.Click += new System.EventHandler(this.resetCharHeightButton_Click);
            // 
            // resetCharWidthButton
            // 
            this.resetCharWidthButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_peak_encoder_reset;
            resources.ApplyResources(this.resetCharWidthButton, "resetCharWidthButton");
            this.resetCharWidthButton.Name = "resetCharWidthButton";
            this.resetCharWidthButton.UseVisualStyleBackColor = true;
            this.resetCharWidthButton.Click += new System.EventHandler(this.resetCharWidthButton_Click);
            // 
            // printDotMatrixComboBox
            // 
            this.printDotMatrixComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.printDotMatrixComboBox, "printDotMatrixComboBox");
            this.printDotMatrixComboBox.FormattingEnabled = true;
            this.printDotMatrixComboBox.Name = "printDotMatrixComboBox";            
            // 
            // printDotMatrixLabel
            // 
            resources.ApplyResources(this.printDotMatrixLabel, "printDotMatrixLabel");
            this.printDotMatrixLabel.Name = "printDotMatrixLabel";            
            // 
            // PrinterSetting_CIJCharWidthHeight
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");            
            this.ControlBox = false;
            this.Controls.Add(this.printDotMatrixComboBox);
            this.Controls.Add(this.printDotMatrixLabel);
            this.Controls.Add(this.resetCharWidthButton);
            this.Controls.Add(this.resetCharHeightButton);
            this.Controls.Add(this.charHeightNumericUpDown);
            this.Controls.Add(this.charHeightLabel);
            this.Controls.Add(this.charWidthNumericUpDown);
            this.Controls.Add(this.charWidthLabel);            
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titlePictureBox);            
            this.Name = "PrinterSetting_CIJCharWidthHeight";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJCharWidthHeight_Load);
            ((System.ComponentModel.ISupportInitialize)(this.titlePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.charHeightNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.charWidthNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }    
}

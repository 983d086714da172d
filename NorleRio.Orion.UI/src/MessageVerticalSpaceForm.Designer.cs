namespace NorleRio.Orion.UI
{
    public partial class MessageVerticalSpaceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageVerticalSpaceForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.verticalSpaceNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.usePrinterSettingRadioButton = new System.Windows.Forms.RadioButton();
            this.inputValueRadioButton = new System.Windows.Forms.RadioButton();
            this.printerValueTextBox = new System.Windows.Forms.TextBox();
            this.retrieveButton = new System.Windows.Forms.Button();

            ((System.ComponentModel.ISupportInitialize)(this.verticalSpaceNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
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
            // verticalSpaceNumericUpDown
            // 
            resources.ApplyResources(this.verticalSpaceNumericUpDown, "verticalSpaceNumericUpDown");
            this.verticalSpaceNumericUpDown.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.verticalSpaceNumericUpDown.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.verticalSpaceNumericUpDown.Name = "verticalSpaceNumericUpDown";
            // 
            // printerValueTextBox
            // 
            resources.ApplyResources(this.printerValueTextBox, "printerValueTextBox");
            this.printerValueTextBox.Name = "printerValueTextBox";
            this.printerValueTextBox.ReadOnly = true;
            // 
            // usePrinterSettingRadioButton
            // 
            resources.ApplyResources(this.usePrinterSettingRadioButton, "usePrinterSettingRadioButton");
            this.usePrinterSettingRadioButton.Name = "usePrinterSettingRadioButton";
            this.usePrinterSettingRadioButton.TabStop = true;
            this.usePrinterSettingRadioButton.UseVisualStyleBackColor = true;
            this.usePrinterSettingRadioButton.CheckedChanged += new System.EventHandler(this.usePrinterSettingRadioButton_CheckedChanged);
            // 
            // inputValueRadioButton
            // 
            resources.ApplyResources(this.inputValueRadioButton, "inputValueRadioButton");
            this.inputValueRadioButton.Name = "inputValueRadioButton";
            this.inputValueRadioButton.TabStop = true;
            this.inputValueRadioButton.UseVisualStyleBackColor = true;
            this.inputValueRadioButton.CheckedChanged += new System.EventHandler(this.inputValueRadioButton_CheckedChanged);
            // 
            // retrieveButton
            // 
            resources.ApplyResources(this.retrieveButton, "retrieveButton");
            this.retrieveButton.Name = "retrieveButton";
            this.retrieveButton.UseVisualStyleBackColor = true;
            this.retrieveButton.Click += new System.EventHandler(this.retrieveButton_Click);
            // 
            // MessageVerticalSpaceForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.retrieveButton);
            this.Controls.Add(this.printerValueTextBox);
            this.Controls.Add(this.inputValueRadioButton);
            this.Controls.Add(this.usePrinterSettingRadioButton);
            this.Controls.Add(this.verticalSpaceNumericUpDown);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageVerticalSpaceForm";
            this.Load += new System.EventHandler(this.MessageVerticalSpaceForm_Load);
            this.Shown += new System.EventHandler(this.MessageVerticalSpaceForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.verticalSpaceNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.NumericUpDown verticalSpaceNumericUpDown;
        private System.Windows.Forms.RadioButton usePrinterSettingRadioButton;
        private System.Windows.Forms.RadioButton inputValueRadioButton;
        private System.Windows.Forms.TextBox printerValueTextBox;
        private System.Windows.Forms.Button retrieveButton;
    }
}

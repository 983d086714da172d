namespace NorleRio.Orion.UI {
    partial class PrinterInkLevelEditorForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterInkLevelEditorForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.inkLevelNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.resetToFullRadioButton = new System.Windows.Forms.RadioButton();
            this.inputInkLevelRadioButton = new System.Windows.Forms.RadioButton();
            this.percentLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.inkLevelNumericUpDown)).BeginInit();
            this.SuspendLayout();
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
            // inkLevelNumericUpDown
            // 
            resources.ApplyResources(this.inkLevelNumericUpDown, "inkLevelNumericUpDown");
            this.inkLevelNumericUpDown.Name = "inkLevelNumericUpDown";
            // 
            // resetToFullRadioButton
            // 
            resources.ApplyResources(this.resetToFullRadioButton, "resetToFullRadioButton");
            this.resetToFullRadioButton.Checked = true;
            this.resetToFullRadioButton.Name = "resetToFullRadioButton";
            this.resetToFullRadioButton.TabStop = true;
            this.resetToFullRadioButton.UseVisualStyleBackColor = true;
            this.resetToFullRadioButton.CheckedChanged += new System.EventHandler(this.resetToFullRadioButton_CheckedChanged);
            // 
            // inputInkLevelRadioButton
            // 
            resources.ApplyResources(this.inputInkLevelRadioButton, "inputInkLevelRadioButton");
            this.inputInkLevelRadioButton.Name = "inputInkLevelRadioButton";
            this.inputInkLevelRadioButton.UseVisualStyleBackColor = true;
            this.inputInkLevelRadioButton.CheckedChanged += new System.EventHandler(this.resetToFullRadioButton_CheckedChanged);
            // 
            // percentLabel
            // 
            resources.ApplyResources(this.percentLabel, "percentLabel");
            this.percentLabel.Name = "percentLabel";
            // 
            // PrinterInkLevelEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.percentLabel);
            this.Controls.Add(this.inputInkLevelRadioButton);
            this.Controls.Add(this.resetToFullRadioButton);
            this.Controls.Add(this.inkLevelNumericUpDown);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterInkLevelEditorForm";
            this.Load += new System.EventHandler(this.PrinterInkLevelEditorForm_Load);
            this.Shown += new System.EventHandler(this.PrinterInkLevelEditorForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.inkLevelNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.NumericUpDown inkLevelNumericUpDown;
        private System.Windows.Forms.RadioButton resetToFullRadioButton;
        private System.Windows.Forms.RadioButton inputInkLevelRadioButton;
        private System.Windows.Forms.Label percentLabel;
    }
}

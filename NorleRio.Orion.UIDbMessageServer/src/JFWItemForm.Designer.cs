namespace NorleRio.Orion.UIDbMessageServer
{
    partial class JFWItemForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JFWItemForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.enabledCheckBox = new System.Windows.Forms.CheckBox();
            this.selectPrinterButton = new System.Windows.Forms.Button();
            this.printerTextBox = new System.Windows.Forms.TextBox();
            this.jobFileFolderBrowseButton = new System.Windows.Forms.Button();
            this.fileNamePatternTextBox = new System.Windows.Forms.TextBox();
            this.jobFileFolderTextBox = new System.Windows.Forms.TextBox();
            this.fileNamePatternLabel = new System.Windows.Forms.Label();
            this.jobFileFolderlabel = new System.Windows.Forms.Label();
            this.printerLabel = new System.Windows.Forms.Label();
            this.exampleLabel = new System.Windows.Forms.Label();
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
            // enabledCheckBox
            // 
            resources.ApplyResources(this.enabledCheckBox, "enabledCheckBox");
            this.enabledCheckBox.Name = "enabledCheckBox";
            this.enabledCheckBox.UseVisualStyleBackColor = true;
            // 
            // selectPrinterButton
            // 
            resources.ApplyResources(this.selectPrinterButton, "selectPrinterButton");
            this.selectPrinterButton.Name = "selectPrinterButton";
            this.selectPrinterButton.UseVisualStyleBackColor = true;
            this.selectPrinterButton.Click += new System.EventHandler(this.selectPrinterButton_Click);
            // 
            // printerTextBox
            // 
            resources.ApplyResources(this.printerTextBox, "printerTextBox");
            this.printerTextBox.Name = "printerTextBox";
            // 
            // jobFileFolderBrowseButton
            // 
            resources.ApplyResources(this.jobFileFolderBrowseButton, "jobFileFolderBrowseButton");
            this.jobFileFolderBrowseButton.Name = "jobFileFolderBrowseButton";
            this.jobFileFolderBrowseButton.UseVisualStyleBackColor = true;
            this.jobFileFolderBrowseButton.Click += new System.EventHandler(this.jobFileFolderBrowseButton_Click);
            // 
            // fileNamePatternTextBox
            // 
            resources.ApplyResources(this.fileNamePatternTextBox, "fileNamePatternTextBox");
            this.fileNamePatternTextBox.Name = "fileNamePatternTextBox";
            // 
            // jobFileFolderTextBox
            // 
            resources.ApplyResources(this.jobFileFolderTextBox, "jobFileFolderTextBox");
            this.jobFileFolderTextBox.Name = "jobFileFolderTextBox";
            // 
            // fileNamePatternLabel
            // 
            resources.ApplyResources(this.fileNamePatternLabel, "fileNamePatternLabel");
            this.fileNamePatternLabel.Name = "fileNamePatternLabel";
            // 
            // jobFileFolderlabel
            // 
            resources.ApplyResources(this.jobFileFolderlabel, "jobFileFolderlabel");
            this.jobFileFolderlabel.Name = "jobFileFolderlabel";
            // 
            // printerLabel
            // 
            resources.ApplyResources(this.printerLabel, "printerLabel");
            this.printerLabel.Name = "printerLabel";
            // 
            // exampleLabel
            // 
            resources.ApplyResources(this.exampleLabel, "exampleLabel");
            this.exampleLabel.Name = "exampleLabel";
            // 
            // JFWItemForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.selectPrinterButton);
            this.Controls.Add(this.printerTextBox);
            this.Controls.Add(this.jobFileFolderBrowseButton);
            this.Controls.Add(this.fileNamePatternTextBox);
            this.Controls.Add(this.jobFileFolderTextBox);
            this.Controls.Add(this.printerLabel);
            this.Controls.Add(this.exampleLabel);
            this.Controls.Add(this.fileNamePatternLabel);
            this.Controls.Add(this.jobFileFolderlabel);
            this.Controls.Add(this.enabledCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JFWItemForm";
            this.Load += new System.EventHandler(this.JFWItemForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.CheckBox enabledCheckBox;
        private System.Windows.Forms.Button selectPrinterButton;
        private System.Windows.Forms.TextBox printerTextBox;
        private System.Windows.Forms.Button jobFileFolderBrowseButton;
        private System.Windows.Forms.TextBox fileNamePatternTextBox;
        private System.Windows.Forms.TextBox jobFileFolderTextBox;
        private System.Windows.Forms.Label fileNamePatternLabel;
        private System.Windows.Forms.Label jobFileFolderlabel;
        private System.Windows.Forms.Label printerLabel;
        private System.Windows.Forms.Label exampleLabel;
    }
}

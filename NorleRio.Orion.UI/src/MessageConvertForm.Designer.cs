namespace NorleRio.Orion.UI
{
    partial class MessageConvertForm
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sourceFolderLabel = new System.Windows.Forms.Label();
            this.sourceFolderTextBox = new System.Windows.Forms.TextBox();
            this.sourceFolderButton = new System.Windows.Forms.Button();
            this.targetFolderLabel = new System.Windows.Forms.Label();
            this.targetFolderTextBox = new System.Windows.Forms.TextBox();
            this.targetFolderButton = new System.Windows.Forms.Button();
            this.includeSubFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.convertButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.printNodeLabel = new System.Windows.Forms.Label();
            this.printNodeComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // sourceFolderLabel
            // 
            this.sourceFolderLabel.AutoSize = true;
            this.sourceFolderLabel.Location = new System.Drawing.Point(15, 20);
            this.sourceFolderLabel.Name = "sourceFolderLabel";
            this.sourceFolderLabel.Size = new System.Drawing.Size(169, 13);
            this.sourceFolderLabel.TabIndex = 0;
            this.sourceFolderLabel.Text = "Folder of source message files(s):";
            // 
            // sourceFolderTextBox
            // 
            this.sourceFolderTextBox.Location = new System.Drawing.Point(15, 41);
            this.sourceFolderTextBox.MaxLength = 1024;
            this.sourceFolderTextBox.Name = "sourceFolderTextBox";
            this.sourceFolderTextBox.Size = new System.Drawing.Size(298, 21);
            this.sourceFolderTextBox.TabIndex = 1;
            // 
            // sourceFolderButton
            // 
            this.sourceFolderButton.Location = new System.Drawing.Point(320, 38);
            this.sourceFolderButton.Name = "sourceFolderButton";
            this.sourceFolderButton.Size = new System.Drawing.Size(90, 28);
            this.sourceFolderButton.TabIndex = 2;
            this.sourceFolderButton.Text = "Browse";
            this.sourceFolderButton.UseVisualStyleBackColor = true;
            this.sourceFolderButton.Click += new System.EventHandler(this.sourceFolderButton_Click);
            // 
            // targetFolderLabel
            // 
            this.targetFolderLabel.AutoSize = true;
            this.targetFolderLabel.Location = new System.Drawing.Point(15, 75);
            this.targetFolderLabel.Name = "targetFolderLabel";
            this.targetFolderLabel.Size = new System.Drawing.Size(173, 13);
            this.targetFolderLabel.TabIndex = 3;
            this.targetFolderLabel.Text = "Save converted message file(s) in:";
            // 
            // targetFolderTextBox
            // 
            this.targetFolderTextBox.Location = new System.Drawing.Point(15, 96);
            this.targetFolderTextBox.MaxLength = 1024;
            this.targetFolderTextBox.Name = "targetFolderTextBox";
            this.targetFolderTextBox.Size = new System.Drawing.Size(298, 21);
            this.targetFolderTextBox.TabIndex = 4;
            // 
            // targetFolderButton
            // 
            this.targetFolderButton.Location = new System.Drawing.Point(320, 93);
            this.targetFolderButton.Name = "targetFolderButton";
            this.targetFolderButton.Size = new System.Drawing.Size(90, 28);
            this.targetFolderButton.TabIndex = 5;
            this.targetFolderButton.Text = "Browse";
            this.targetFolderButton.UseVisualStyleBackColor = true;
            this.targetFolderButton.Click += new System.EventHandler(this.targetFolderButton_Click);
            // 
            // includeSubFolderCheckBox
            // 
            this.includeSubFolderCheckBox.AutoSize = true;
            this.includeSubFolderCheckBox.Location = new System.Drawing.Point(15, 185);
            this.includeSubFolderCheckBox.Name = "includeSubFolderCheckBox";
            this.includeSubFolderCheckBox.Size = new System.Drawing.Size(113, 17);
            this.includeSubFolderCheckBox.TabIndex = 8;
            this.includeSubFolderCheckBox.Text = "Include sub-folder";
            this.includeSubFolderCheckBox.UseVisualStyleBackColor = true;
            // 
            // convertButton
            // 
            this.convertButton.Location = new System.Drawing.Point(220, 210);
            this.convertButton.Name = "convertButton";
            this.convertButton.Size = new System.Drawing.Size(90, 28);
            this.convertButton.TabIndex = 9;
            this.convertButton.Text = "Convert";
            this.convertButton.UseVisualStyleBackColor = true;
            this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(320, 210);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(90, 28);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // printNodeLabel
            // 
            this.printNodeLabel.AutoSize = true;
            this.printNodeLabel.Location = new System.Drawing.Point(15, 130);
            this.printNodeLabel.Name = "printNodeLabel";
            this.printNodeLabel.Size = new System.Drawing.Size(125, 13);
            this.printNodeLabel.TabIndex = 6;
            this.printNodeLabel.Text = "Convert to Print Station:";
            // 
            // printNodeComboBox
            // 
            this.printNodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printNodeComboBox.FormattingEnabled = true;
            this.printNodeComboBox.Location = new System.Drawing.Point(15, 150);
            this.printNodeComboBox.Name = "printNodeComboBox";
            this.printNodeComboBox.Size = new System.Drawing.Size(395, 21);
            this.printNodeComboBox.TabIndex = 7;
            // 
            // MessageConvertForm
            // 
            this.AcceptButton = this.convertButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(424, 255);
            this.Controls.Add(this.printNodeComboBox);
            this.Controls.Add(this.printNodeLabel);
            this.Controls.Add(this.includeSubFolderCheckBox);
            this.Controls.Add(this.targetFolderButton);
            this.Controls.Add(this.targetFolderTextBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.convertButton);
            this.Controls.Add(this.sourceFolderButton);
            this.Controls.Add(this.targetFolderLabel);
            this.Controls.Add(this.sourceFolderTextBox);
            this.Controls.Add(this.sourceFolderLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageConvertForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert Message File";
            this.Load += new System.EventHandler(this.MessageConvertForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

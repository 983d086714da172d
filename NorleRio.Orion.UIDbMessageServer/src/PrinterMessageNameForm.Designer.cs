namespace NorleRio.Orion.UIDbMessageServer
{
    partial class PrinterMessageNameForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterMessageNameForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.messageNameGroupBox = new System.Windows.Forms.GroupBox();
            this.dbColumnComboBox = new System.Windows.Forms.ComboBox();
            this.customNameTextBox = new System.Windows.Forms.TextBox();
            this.customNameRadioButton = new System.Windows.Forms.RadioButton();
            this.dbColumnRadioButton = new System.Windows.Forms.RadioButton();
            this.templateNameRadioButton = new System.Windows.Forms.RadioButton();
            this.dataIdRadioButton = new System.Windows.Forms.RadioButton();
            this.messageNameGroupBox.SuspendLayout();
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
            // messageNameGroupBox
            // 
            this.messageNameGroupBox.Controls.Add(this.dbColumnComboBox);
            this.messageNameGroupBox.Controls.Add(this.customNameTextBox);
            this.messageNameGroupBox.Controls.Add(this.customNameRadioButton);
            this.messageNameGroupBox.Controls.Add(this.dbColumnRadioButton);
            this.messageNameGroupBox.Controls.Add(this.templateNameRadioButton);
            this.messageNameGroupBox.Controls.Add(this.dataIdRadioButton);
            resources.ApplyResources(this.messageNameGroupBox, "messageNameGroupBox");
            this.messageNameGroupBox.Name = "messageNameGroupBox";
            this.messageNameGroupBox.TabStop = false;
            // 
            // dbColumnComboBox
            // 
            this.dbColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dbColumnComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.dbColumnComboBox, "dbColumnComboBox");
            this.dbColumnComboBox.Name = "dbColumnComboBox";
            // 
            // customNameTextBox
            // 
            resources.ApplyResources(this.customNameTextBox, "customNameTextBox");
            this.customNameTextBox.Name = "customNameTextBox";
            // 
            // customNameRadioButton
            // 
            resources.ApplyResources(this.customNameRadioButton, "customNameRadioButton");
            this.customNameRadioButton.Name = "customNameRadioButton";
            this.customNameRadioButton.TabStop = true;
            this.customNameRadioButton.UseVisualStyleBackColor = true;
            this.customNameRadioButton.CheckedChanged += new System.EventHandler(this.messageNameRadioButton_CheckedChanged);
            // 
            // dbColumnRadioButton
            // 
            resources.ApplyResources(this.dbColumnRadioButton, "dbColumnRadioButton");
            this.dbColumnRadioButton.Name = "dbColumnRadioButton";
            this.dbColumnRadioButton.TabStop = true;
            this.dbColumnRadioButton.UseVisualStyleBackColor = true;
            this.dbColumnRadioButton.CheckedChanged += new System.EventHandler(this.messageNameRadioButton_CheckedChanged);
            // 
            // templateNameRadioButton
            // 
            resources.ApplyResources(this.templateNameRadioButton, "templateNameRadioButton");
            this.templateNameRadioButton.Name = "templateNameRadioButton";
            this.templateNameRadioButton.TabStop = true;
            this.templateNameRadioButton.UseVisualStyleBackColor = true;
            this.templateNameRadioButton.CheckedChanged += new System.EventHandler(this.messageNameRadioButton_CheckedChanged);
            // 
            // dataIdRadioButton
            // 
            resources.ApplyResources(this.dataIdRadioButton, "dataIdRadioButton");
            this.dataIdRadioButton.Name = "dataIdRadioButton";
            this.dataIdRadioButton.TabStop = true;
            this.dataIdRadioButton.UseVisualStyleBackColor = true;
            this.dataIdRadioButton.CheckedChanged += new System.EventHandler(this.messageNameRadioButton_CheckedChanged);
            // 
            // PrinterMessageNameForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.messageNameGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterMessageNameForm";
            this.Load += new System.EventHandler(this.PrinterMessageNameForm_Load);
            this.messageNameGroupBox.ResumeLayout(false);
            this.messageNameGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.GroupBox messageNameGroupBox;
        private System.Windows.Forms.TextBox customNameTextBox;
        private System.Windows.Forms.RadioButton customNameRadioButton;
        private System.Windows.Forms.RadioButton dbColumnRadioButton;
        private System.Windows.Forms.RadioButton templateNameRadioButton;
        private System.Windows.Forms.RadioButton dataIdRadioButton;
        private System.Windows.Forms.ComboBox dbColumnComboBox;
    }
}

namespace NorleRio.Orion.UI
{
    partial class DBConditionForm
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
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.columnLabel = new System.Windows.Forms.Label();
            this.columnComboBox = new System.Windows.Forms.ComboBox();
            this.opCodeLabel = new System.Windows.Forms.Label();
            this.opCodeComboBox = new System.Windows.Forms.ComboBox();
            this.valueLabel = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.optionCheckBox = new System.Windows.Forms.CheckBox();
            this.conditionTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 12);
            this.descriptionLabel.Size = new System.Drawing.Size(410, 30);
            this.descriptionLabel.Text = "";
            this.descriptionLabel.Name = "descriptionLabel";
            // 
            // columnLabel
            // 
            this.columnLabel.AutoSize = true;
            this.columnLabel.Location = new System.Drawing.Point(12, 52);
            this.columnLabel.Text = "Column:";
            this.columnLabel.Name = "columnLabel";
            // 
            // columnComboBox
            // 
            this.columnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.columnComboBox.Location = new System.Drawing.Point(100, 49);
            this.columnComboBox.Size = new System.Drawing.Size(322, 21);
            this.columnComboBox.SelectedIndexChanged += new System.EventHandler(this.conditionChanged);
            this.columnComboBox.Name = "columnComboBox";
            this.columnComboBox.TabIndex = 0;
            // 
            // opCodeLabel
            // 
            this.opCodeLabel.AutoSize = true;
            this.opCodeLabel.Location = new System.Drawing.Point(12, 82);
            this.opCodeLabel.Text = "Condition:";
            this.opCodeLabel.Name = "opCodeLabel";
            // 
            // opCodeComboBox
            // 
            this.opCodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.opCodeComboBox.Location = new System.Drawing.Point(100, 79);
            this.opCodeComboBox.Size = new System.Drawing.Size(322, 21);
            this.opCodeComboBox.SelectedIndexChanged += new System.EventHandler(this.conditionChanged);
            this.opCodeComboBox.Name = "opCodeComboBox";
            this.opCodeComboBox.TabIndex = 1;
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new System.Drawing.Point(12, 112);
            this.valueLabel.Text = "Value:";
            this.valueLabel.Name = "valueLabel";
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point(100, 109);
            this.valueTextBox.Size = new System.Drawing.Size(322, 21);
            this.valueTextBox.TextChanged += new System.EventHandler(this.conditionChanged);
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.TabIndex = 2;
            // 
            // optionCheckBox
            // 
            this.optionCheckBox.AutoSize = true;
            this.optionCheckBox.Location = new System.Drawing.Point(100, 140);
            this.optionCheckBox.Text = "";
            this.optionCheckBox.UseVisualStyleBackColor = true;
            this.optionCheckBox.CheckedChanged += new System.EventHandler(this.conditionChanged);
            this.optionCheckBox.Name = "optionCheckBox";
            this.optionCheckBox.TabIndex = 3;
            // 
            // conditionTextBox
            // 
            this.conditionTextBox.Location = new System.Drawing.Point(12, 168);
            this.conditionTextBox.Size = new System.Drawing.Size(410, 21);
            this.conditionTextBox.ReadOnly = true;
            this.conditionTextBox.Name = "conditionTextBox";
            this.conditionTextBox.TabIndex = 4;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(264, 204);
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 5;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(347, 204);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 6;
            // 
            // DBConditionForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(434, 240);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.columnLabel);
            this.Controls.Add(this.columnComboBox);
            this.Controls.Add(this.opCodeLabel);
            this.Controls.Add(this.opCodeComboBox);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.optionCheckBox);
            this.Controls.Add(this.conditionTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBConditionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Condition";
            this.Load += new System.EventHandler(this.DBConditionForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label descriptionLabel;
        private System.Windows.Forms.Label columnLabel;
        private System.Windows.Forms.ComboBox columnComboBox;
        private System.Windows.Forms.Label opCodeLabel;
        private System.Windows.Forms.ComboBox opCodeComboBox;
        private System.Windows.Forms.Label valueLabel;
        private System.Windows.Forms.TextBox valueTextBox;
        private System.Windows.Forms.CheckBox optionCheckBox;
        private System.Windows.Forms.TextBox conditionTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}

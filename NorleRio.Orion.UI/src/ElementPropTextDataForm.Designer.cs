namespace NorleRio.Orion.UI
{
    partial class ElementPropTextDataForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropTextDataForm));
            this.dataToEmbedComboBox = new System.Windows.Forms.ComboBox();
            this.dataToEmbedLabel = new System.Windows.Forms.Label();
            this.textJustifyGroupBox = new System.Windows.Forms.GroupBox();
            this.textJustifyRadioButton = new System.Windows.Forms.RadioButton();
            this.rightJustifiedRadioButton = new System.Windows.Forms.RadioButton();
            this.centerJustifiedRadioButton = new System.Windows.Forms.RadioButton();
            this.leftJustifiedRadioButton = new System.Windows.Forms.RadioButton();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.embedButton = new System.Windows.Forms.Button();
            this.formTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataPreviewLabel = new System.Windows.Forms.Label();
            this.originalDataTextBox = new System.Windows.Forms.TextBox();
            this.dataPreviewTextBox = new System.Windows.Forms.TextBox();
            this.maskFormatButton = new System.Windows.Forms.Button();
            this.maskFormatLabel = new System.Windows.Forms.Label();
            this.dataLabel = new System.Windows.Forms.Label();
            this.dataTextBox = new System.Windows.Forms.TextBox();
            this.maskFormatTextBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.errorLabel = new System.Windows.Forms.Label();
            this.textJustifyGroupBox.SuspendLayout();
            this.formTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataToEmbedComboBox
            // 
            resources.ApplyResources(this.dataToEmbedComboBox, "dataToEmbedComboBox");
            this.dataToEmbedComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataToEmbedComboBox.Name = "dataToEmbedComboBox";
            // 
            // dataToEmbedLabel
            // 
            resources.ApplyResources(this.dataToEmbedLabel, "dataToEmbedLabel");
            this.dataToEmbedLabel.Name = "dataToEmbedLabel";
            // 
            // textJustifyGroupBox
            // 
            this.formTableLayoutPanel.SetColumnSpan(this.textJustifyGroupBox, 4);
            this.textJustifyGroupBox.Controls.Add(this.textJustifyRadioButton);
            this.textJustifyGroupBox.Controls.Add(this.rightJustifiedRadioButton);
            this.textJustifyGroupBox.Controls.Add(this.centerJustifiedRadioButton);
            this.textJustifyGroupBox.Controls.Add(this.leftJustifiedRadioButton);
            resources.ApplyResources(this.textJustifyGroupBox, "textJustifyGroupBox");
            this.textJustifyGroupBox.Name = "textJustifyGroupBox";
            this.textJustifyGroupBox.TabStop = false;
            // 
            // textJustifyRadioButton
            // 
            resources.ApplyResources(this.textJustifyRadioButton, "textJustifyRadioButton");
            this.textJustifyRadioButton.Name = "textJustifyRadioButton";
            this.textJustifyRadioButton.TabStop = true;
            this.textJustifyRadioButton.UseVisualStyleBackColor = true;
            // 
            // rightJustifiedRadioButton
            // 
            resources.ApplyResources(this.rightJustifiedRadioButton, "rightJustifiedRadioButton");
            this.rightJustifiedRadioButton.Name = "rightJustifiedRadioButton";
            this.rightJustifiedRadioButton.TabStop = true;
            this.rightJustifiedRadioButton.UseVisualStyleBackColor = true;
            this.rightJustifiedRadioButton.CheckedChanged += new System.EventHandler(this.textJustifiedRadioButton_CheckedChanged);
            // 
            // centerJustifiedRadioButton
            // 
            resources.ApplyResources(this.centerJustifiedRadioButton, "centerJustifiedRadioButton");
            this.centerJustifiedRadioButton.Name = "centerJustifiedRadioButton";
            this.centerJustifiedRadioButton.TabStop = true;
            this.centerJustifiedRadioButton.UseVisualStyleBackColor = true;
            this.centerJustifiedRadioButton.CheckedChanged += new System.EventHandler(this.textJustifiedRadioButton_CheckedChanged);
            // 
            // leftJustifiedRadioButton
            // 
            resources.ApplyResources(this.leftJustifiedRadioButton, "leftJustifiedRadioButton");
            this.leftJustifiedRadioButton.Name = "leftJustifiedRadioButton";
            this.leftJustifiedRadioButton.TabStop = true;
            this.leftJustifiedRadioButton.UseVisualStyleBackColor = true;
            this.leftJustifiedRadioButton.CheckedChanged += new System.EventHandler(this.textJustifiedRadioButton_CheckedChanged);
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
            // embedButton
            // 
            resources.ApplyResources(this.embedButton, "embedButton");
            this.embedButton.Name = "embedButton";
            this.embedButton.UseVisualStyleBackColor = true;
            this.embedButton.Click += new System.EventHandler(this.embedButton_Click);
            // 
            // formTableLayoutPanel
            // 
            resources.ApplyResources(this.formTableLayoutPanel, "formTableLayoutPanel");
            this.formTableLayoutPanel.Controls.Add(this.dataPreviewLabel, 0, 6);
            this.formTableLayoutPanel.Controls.Add(this.originalDataTextBox, 1, 5);
            this.formTableLayoutPanel.Controls.Add(this.dataPreviewTextBox, 1, 6);
            this.formTableLayoutPanel.Controls.Add(this.maskFormatButton, 3, 4);
            this.formTableLayoutPanel.Controls.Add(this.maskFormatLabel, 0, 4);
            this.formTableLayoutPanel.Controls.Add(this.dataLabel, 0, 0);
            this.formTableLayoutPanel.Controls.Add(this.okButton, 2, 7);
            this.formTableLayoutPanel.Controls.Add(this.cancelButton, 3, 7);
            this.formTableLayoutPanel.Controls.Add(this.textJustifyGroupBox, 0, 3);
            this.formTableLayoutPanel.Controls.Add(this.dataToEmbedLabel, 0, 2);
            this.formTableLayoutPanel.Controls.Add(this.dataToEmbedComboBox, 1, 2);
            this.formTableLayoutPanel.Controls.Add(this.embedButton, 3, 2);
            this.formTableLayoutPanel.Controls.Add(this.dataTextBox, 0, 1);
            this.formTableLayoutPanel.Controls.Add(this.maskFormatTextBox, 1, 4);
            this.formTableLayoutPanel.Controls.Add(this.panel1, 1, 7);
            this.formTableLayoutPanel.Controls.Add(this.errorLabel, 1, 0);
            this.formTableLayoutPanel.Name = "formTableLayoutPanel";
            // 
            // dataPreviewLabel
            // 
            resources.ApplyResources(this.dataPreviewLabel, "dataPreviewLabel");
            this.dataPreviewLabel.Name = "dataPreviewLabel";
            // 
            // originalDataTextBox
            // 
            this.originalDataTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.originalDataTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.formTableLayoutPanel.SetColumnSpan(this.originalDataTextBox, 3);
            resources.ApplyResources(this.originalDataTextBox, "originalDataTextBox");
            this.originalDataTextBox.Name = "originalDataTextBox";
            this.originalDataTextBox.ReadOnly = true;
            // 
            // dataPreviewTextBox
            // 
            this.dataPreviewTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.dataPreviewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.formTableLayoutPanel.SetColumnSpan(this.dataPreviewTextBox, 3);
            resources.ApplyResources(this.dataPreviewTextBox, "dataPreviewTextBox");
            this.dataPreviewTextBox.ForeColor = System.Drawing.SystemColors.Highlight;
            this.dataPreviewTextBox.Name = "dataPreviewTextBox";
            this.dataPreviewTextBox.ReadOnly = true;
            // 
            // maskFormatButton
            // 
            resources.ApplyResources(this.maskFormatButton, "maskFormatButton");
            this.maskFormatButton.Name = "maskFormatButton";
            this.maskFormatButton.UseVisualStyleBackColor = true;
            this.maskFormatButton.Click += new System.EventHandler(this.maskFormatButton_Click);
            // 
            // maskFormatLabel
            // 
            resources.ApplyResources(this.maskFormatLabel, "maskFormatLabel");
            this.maskFormatLabel.Name = "maskFormatLabel";
            // 
            // dataLabel
            // 
            resources.ApplyResources(this.dataLabel, "dataLabel");
            this.dataLabel.Name = "dataLabel";
            // 
            // dataTextBox
            // 
            this.formTableLayoutPanel.SetColumnSpan(this.dataTextBox, 4);
            resources.ApplyResources(this.dataTextBox, "dataTextBox");
            this.dataTextBox.HideSelection = false;
            this.dataTextBox.Name = "dataTextBox";
            this.dataTextBox.TextChanged += new System.EventHandler(this.dataTextBox_TextChanged);
            this.dataTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataTextBox_KeyPress);
            this.dataTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.dataTextBox_Validating);
            // 
            // maskFormatTextBox
            // 
            this.formTableLayoutPanel.SetColumnSpan(this.maskFormatTextBox, 2);
            resources.ApplyResources(this.maskFormatTextBox, "maskFormatTextBox");
            this.maskFormatTextBox.Name = "maskFormatTextBox";
            this.maskFormatTextBox.TextChanged += new System.EventHandler(this.maskFormatTextBox_TextChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // errorLabel
            // 
            this.formTableLayoutPanel.SetColumnSpan(this.errorLabel, 3);
            resources.ApplyResources(this.errorLabel, "errorLabel");
            this.errorLabel.ForeColor = System.Drawing.Color.Red;
            this.errorLabel.Name = "errorLabel";
            // 
            // ElementPropTextDataForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.formTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElementPropTextDataForm";
            this.Load += new System.EventHandler(this.ElementPropTextFontForm_Load);
            this.textJustifyGroupBox.ResumeLayout(false);
            this.textJustifyGroupBox.PerformLayout();
            this.formTableLayoutPanel.ResumeLayout(false);
            this.formTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox dataToEmbedComboBox;
        private System.Windows.Forms.Label dataToEmbedLabel;
        private System.Windows.Forms.GroupBox textJustifyGroupBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.RadioButton leftJustifiedRadioButton;
        private System.Windows.Forms.RadioButton rightJustifiedRadioButton;
        private System.Windows.Forms.RadioButton centerJustifiedRadioButton;
        private System.Windows.Forms.Button embedButton;
        private System.Windows.Forms.TableLayoutPanel formTableLayoutPanel;
        private System.Windows.Forms.Label dataLabel;
        private System.Windows.Forms.TextBox dataTextBox;
        private System.Windows.Forms.Label maskFormatLabel;
        private System.Windows.Forms.Button maskFormatButton;
        private System.Windows.Forms.TextBox maskFormatTextBox;
        private System.Windows.Forms.TextBox dataPreviewTextBox;
        private System.Windows.Forms.TextBox originalDataTextBox;
        private System.Windows.Forms.Label dataPreviewLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton textJustifyRadioButton;
        private System.Windows.Forms.Label errorLabel;

    }
}

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterAutoDataForm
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
            this.printQtyNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.promptLabel = new System.Windows.Forms.Label();
            this.inputTextBox = new System.Windows.Forms.TextBox();
            this.clearADQCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.qtyInfoLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.printQtyNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // printQtyNumericUpDown
            // 
            this.printQtyNumericUpDown.Location = new System.Drawing.Point(15, 104);
            this.printQtyNumericUpDown.Margin = new System.Windows.Forms.Padding(0, 16, 10, 0);
            this.printQtyNumericUpDown.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.printQtyNumericUpDown.Name = "printQtyNumericUpDown";
            this.printQtyNumericUpDown.Size = new System.Drawing.Size(116, 21);
            this.printQtyNumericUpDown.TabIndex = 3;
            this.printQtyNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // promptLabel
            // 
            this.promptLabel.AutoSize = true;
            this.promptLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.promptLabel.Location = new System.Drawing.Point(15, 14);
            this.promptLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(60, 13);
            this.promptLabel.TabIndex = 0;
            this.promptLabel.Text = "Auto Data:";
            this.promptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // inputTextBox
            // 
            this.inputTextBox.Location = new System.Drawing.Point(15, 33);
            this.inputTextBox.Margin = new System.Windows.Forms.Padding(10, 6, 0, 0);
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new System.Drawing.Size(399, 21);
            this.inputTextBox.TabIndex = 1;
            this.inputTextBox.TextChanged += new System.EventHandler(this.inputTextBox_TextChanged);
            // 
            // clearADQCheckBox
            // 
            this.clearADQCheckBox.AutoSize = true;
            this.clearADQCheckBox.Location = new System.Drawing.Point(15, 137);
            this.clearADQCheckBox.Name = "clearADQCheckBox";
            this.clearADQCheckBox.Size = new System.Drawing.Size(160, 17);
            this.clearADQCheckBox.TabIndex = 5;
            this.clearADQCheckBox.Text = "Clear Auto Data Queue first";
            this.clearADQCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.okButton.Location = new System.Drawing.Point(203, 175);
            this.okButton.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 28);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(314, 175);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 28);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // qtyInfoLabel
            // 
            this.qtyInfoLabel.AutoSize = true;
            this.qtyInfoLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.qtyInfoLabel.Location = new System.Drawing.Point(141, 106);
            this.qtyInfoLabel.Margin = new System.Windows.Forms.Padding(0);
            this.qtyInfoLabel.Name = "qtyInfoLabel";
            this.qtyInfoLabel.Size = new System.Drawing.Size(210, 13);
            this.qtyInfoLabel.TabIndex = 4;
            this.qtyInfoLabel.Text = "(Input 0 to print infinitely until next input.)";
            this.qtyInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Print QTY:";
            // 
            // PrinterAutoDataForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(434, 221);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.qtyInfoLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.clearADQCheckBox);
            this.Controls.Add(this.printQtyNumericUpDown);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.inputTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterAutoDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send Auto Data to Printer(s)";
            this.Load += new System.EventHandler(this.PrinterAutoDataForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.printQtyNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown printQtyNumericUpDown;
        private System.Windows.Forms.Label promptLabel;
        private System.Windows.Forms.TextBox inputTextBox;
        private System.Windows.Forms.CheckBox clearADQCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label qtyInfoLabel;
        private System.Windows.Forms.Label label1;
    }
}

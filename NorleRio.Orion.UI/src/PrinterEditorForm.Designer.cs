namespace NorleRio.Orion.UI
{
	partial class PrinterEditorForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterEditorForm));
			this.serialNoTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.jetsTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.totalHeadsUpDown = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.printheadTypeCombo = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.printerTypeCombo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.serialNoInfoLabel = new System.Windows.Forms.Label();
			this.virtualPrinterCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.totalHeadsUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// serialNoTextBox
			// 
			resources.ApplyResources(this.serialNoTextBox, "serialNoTextBox");
			this.serialNoTextBox.Name = "serialNoTextBox";
			this.serialNoTextBox.TextChanged += new System.EventHandler(this.serialNoTextBox_TextChanged);
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.jetsTextBox);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.totalHeadsUpDown);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.printheadTypeCombo);
			this.groupBox1.Controls.Add(this.label2);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// jetsTextBox
			// 
			resources.ApplyResources(this.jetsTextBox, "jetsTextBox");
			this.jetsTextBox.Name = "jetsTextBox";
			this.jetsTextBox.ReadOnly = true;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// totalHeadsUpDown
			// 
			resources.ApplyResources(this.totalHeadsUpDown, "totalHeadsUpDown");
			this.totalHeadsUpDown.Maximum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.totalHeadsUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.totalHeadsUpDown.Name = "totalHeadsUpDown";
			this.totalHeadsUpDown.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// printheadTypeCombo
			// 
			this.printheadTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printheadTypeCombo.FormattingEnabled = true;
			resources.ApplyResources(this.printheadTypeCombo, "printheadTypeCombo");
			this.printheadTypeCombo.Name = "printheadTypeCombo";
			this.printheadTypeCombo.Sorted = true;
			this.printheadTypeCombo.SelectedIndexChanged += new System.EventHandler(this.printheadTypeCombo_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// printerTypeCombo
			// 
			this.printerTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printerTypeCombo.FormattingEnabled = true;
			resources.ApplyResources(this.printerTypeCombo, "printerTypeCombo");
			this.printerTypeCombo.Name = "printerTypeCombo";
			this.printerTypeCombo.Sorted = true;
			this.printerTypeCombo.SelectedIndexChanged += new System.EventHandler(this.printerTypeCombo_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// serialNoInfoLabel
			// 
			this.serialNoInfoLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.serialNoInfoLabel, "serialNoInfoLabel");
			this.serialNoInfoLabel.Name = "serialNoInfoLabel";
			// 
			// virtualPrinterCheckBox
			// 
			resources.ApplyResources(this.virtualPrinterCheckBox, "virtualPrinterCheckBox");
			this.virtualPrinterCheckBox.Name = "virtualPrinterCheckBox";
			this.virtualPrinterCheckBox.UseVisualStyleBackColor = true;
			this.virtualPrinterCheckBox.CheckedChanged += new System.EventHandler(this.virtualPrinterCheckBox_CheckedChanged);
			// 
			// PrinterEditorForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.virtualPrinterCheckBox);
			this.Controls.Add(this.serialNoInfoLabel);
			this.Controls.Add(this.serialNoTextBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.printerTypeCombo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterEditorForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.PrinterEditorForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.totalHeadsUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TextBox serialNoTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox jetsTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown totalHeadsUpDown;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox printheadTypeCombo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox printerTypeCombo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label serialNoInfoLabel;
		private System.Windows.Forms.CheckBox virtualPrinterCheckBox;
	}
}

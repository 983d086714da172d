namespace NorleRio.Orion.UI
{
	partial class SubstrateEditorForm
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
			if(disposing && (components != null))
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubstrateEditorForm));
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.surfaceComboBox = new System.Windows.Forms.ComboBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.printAreaGroupBox = new System.Windows.Forms.GroupBox();
			this.photocellMarginMeasureUnit = new UcMeasureUnit();
			this.topMarginMeasureUnit = new UcMeasureUnit();
			this.photocellMarginLabel = new System.Windows.Forms.Label();
			this.photocellMarginCommentLabel = new System.Windows.Forms.Label();
			this.topMarginCommentLabel = new System.Windows.Forms.Label();
			this.topMarginLabel = new System.Windows.Forms.Label();
			this.substrateSizeGroupBox = new System.Windows.Forms.GroupBox();
			this.transparencyColorButton = new System.Windows.Forms.Button();
			this.widthMeasureUnit = new UcMeasureUnit();
			this.heightMeasureUnit = new UcMeasureUnit();
			this.browseButton = new System.Windows.Forms.Button();
			this.bitmapTextBox = new System.Windows.Forms.TextBox();
			this.transparencyColorCheckBox = new System.Windows.Forms.CheckBox();
			this.bitmapCheckBox = new System.Windows.Forms.CheckBox();
			this.heightLabel = new System.Windows.Forms.Label();
			this.widthLabel = new System.Windows.Forms.Label();
			this.surfaceLabel = new System.Windows.Forms.Label();
			this.substrateSurfaceNameLabel = new System.Windows.Forms.Label();
			this.printDirectionComboBox = new System.Windows.Forms.ComboBox();
			this.printDirectionLabel = new System.Windows.Forms.Label();
			this.printAreaGroupBox.SuspendLayout();
			this.substrateSizeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			resources.ApplyResources(this.nameTextBox, "nameTextBox");
			this.nameTextBox.Name = "nameTextBox";
			// 
			// surfaceComboBox
			// 
			this.surfaceComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.surfaceComboBox.DropDownHeight = 150;
			this.surfaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.surfaceComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.surfaceComboBox, "surfaceComboBox");
			this.surfaceComboBox.Items.AddRange(new object[] {
			resources.GetString("surfaceComboBox.Items"),
			resources.GetString("surfaceComboBox.Items1"),
			resources.GetString("surfaceComboBox.Items2"),
			resources.GetString("surfaceComboBox.Items3"),
			resources.GetString("surfaceComboBox.Items4"),
			resources.GetString("surfaceComboBox.Items5"),
			resources.GetString("surfaceComboBox.Items6"),
			resources.GetString("surfaceComboBox.Items7"),
			resources.GetString("surfaceComboBox.Items8"),
			resources.GetString("surfaceComboBox.Items9"),
			resources.GetString("surfaceComboBox.Items10"),
			resources.GetString("surfaceComboBox.Items11")});
			this.surfaceComboBox.Name = "surfaceComboBox";
			this.surfaceComboBox.SelectedIndexChanged += new System.EventHandler(this.surfaceComboBox_SelectedIndexChanged);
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
			// printAreaGroupBox
			// 
			this.printAreaGroupBox.Controls.Add(this.photocellMarginMeasureUnit);
			this.printAreaGroupBox.Controls.Add(this.topMarginMeasureUnit);
			this.printAreaGroupBox.Controls.Add(this.photocellMarginLabel);
			this.printAreaGroupBox.Controls.Add(this.photocellMarginCommentLabel);
			this.printAreaGroupBox.Controls.Add(this.topMarginCommentLabel);
			this.printAreaGroupBox.Controls.Add(this.topMarginLabel);
			resources.ApplyResources(this.printAreaGroupBox, "printAreaGroupBox");
			this.printAreaGroupBox.Name = "printAreaGroupBox";
			this.printAreaGroupBox.TabStop = false;
			// 
			// photocellMarginMeasureUnit
			// 
			resources.ApplyResources(this.photocellMarginMeasureUnit, "photocellMarginMeasureUnit");
			this.photocellMarginMeasureUnit.InchesValue = 0D;
			this.photocellMarginMeasureUnit.Name = "photocellMarginMeasureUnit";
			// 
			// topMarginMeasureUnit
			// 
			resources.ApplyResources(this.topMarginMeasureUnit, "topMarginMeasureUnit");
			this.topMarginMeasureUnit.InchesValue = 0D;
			this.topMarginMeasureUnit.Name = "topMarginMeasureUnit";
			// 
			// photocellMarginLabel
			// 
			this.photocellMarginLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.photocellMarginLabel, "photocellMarginLabel");
			this.photocellMarginLabel.Name = "photocellMarginLabel";
			// 
			// photocellMarginCommentLabel
			// 
			resources.ApplyResources(this.photocellMarginCommentLabel, "photocellMarginCommentLabel");
			this.photocellMarginCommentLabel.BackColor = System.Drawing.Color.Transparent;
			this.photocellMarginCommentLabel.Name = "photocellMarginCommentLabel";
			// 
			// topMarginCommentLabel
			// 
			resources.ApplyResources(this.topMarginCommentLabel, "topMarginCommentLabel");
			this.topMarginCommentLabel.BackColor = System.Drawing.Color.Transparent;
			this.topMarginCommentLabel.Name = "topMarginCommentLabel";
			// 
			// topMarginLabel
			// 
			this.topMarginLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.topMarginLabel, "topMarginLabel");
			this.topMarginLabel.Name = "topMarginLabel";
			// 
			// substrateSizeGroupBox
			// 
			this.substrateSizeGroupBox.Controls.Add(this.transparencyColorButton);
			this.substrateSizeGroupBox.Controls.Add(this.widthMeasureUnit);
			this.substrateSizeGroupBox.Controls.Add(this.heightMeasureUnit);
			this.substrateSizeGroupBox.Controls.Add(this.browseButton);
			this.substrateSizeGroupBox.Controls.Add(this.bitmapTextBox);
			this.substrateSizeGroupBox.Controls.Add(this.transparencyColorCheckBox);
			this.substrateSizeGroupBox.Controls.Add(this.bitmapCheckBox);
			this.substrateSizeGroupBox.Controls.Add(this.heightLabel);
			this.substrateSizeGroupBox.Controls.Add(this.widthLabel);
			resources.ApplyResources(this.substrateSizeGroupBox, "substrateSizeGroupBox");
			this.substrateSizeGroupBox.Name = "substrateSizeGroupBox";
			this.substrateSizeGroupBox.TabStop = false;
			// 
			// transparencyColorButton
			// 
			this.transparencyColorButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			resources.ApplyResources(this.transparencyColorButton, "transparencyColorButton");
			this.transparencyColorButton.Name = "transparencyColorButton";
			this.transparencyColorButton.UseVisualStyleBackColor = false;
			this.transparencyColorButton.Click += new System.EventHandler(this.transparencyColorButton_Click);
			// 
			// widthMeasureUnit
			// 
			resources.ApplyResources(this.widthMeasureUnit, "widthMeasureUnit");
			this.widthMeasureUnit.InchesValue = 0D;
			this.widthMeasureUnit.Name = "widthMeasureUnit";
			this.widthMeasureUnit.Validated += new System.EventHandler(this.widthMeasureUnit_Validated);
			// 
			// heightMeasureUnit
			// 
			resources.ApplyResources(this.heightMeasureUnit, "heightMeasureUnit");
			this.heightMeasureUnit.InchesValue = 0D;
			this.heightMeasureUnit.Name = "heightMeasureUnit";
			this.heightMeasureUnit.Validated += new System.EventHandler(this.heightMeasureUnit_Validated);
			// 
			// browseButton
			// 
			resources.ApplyResources(this.browseButton, "browseButton");
			this.browseButton.Name = "browseButton";
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// bitmapTextBox
			// 
			resources.ApplyResources(this.bitmapTextBox, "bitmapTextBox");
			this.bitmapTextBox.Name = "bitmapTextBox";
			// 
			// transparencyColorCheckBox
			// 
			resources.ApplyResources(this.transparencyColorCheckBox, "transparencyColorCheckBox");
			this.transparencyColorCheckBox.Name = "transparencyColorCheckBox";
			this.transparencyColorCheckBox.UseVisualStyleBackColor = true;
			this.transparencyColorCheckBox.CheckedChanged += new System.EventHandler(this.transparencyColorCheckBox_CheckedChanged);
			// 
			// bitmapCheckBox
			// 
			resources.ApplyResources(this.bitmapCheckBox, "bitmapCheckBox");
			this.bitmapCheckBox.Name = "bitmapCheckBox";
			this.bitmapCheckBox.UseVisualStyleBackColor = true;
			this.bitmapCheckBox.CheckedChanged += new System.EventHandler(this.bitmapCheckBox_CheckedChanged);
			// 
			// heightLabel
			// 
			this.heightLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.heightLabel, "heightLabel");
			this.heightLabel.Name = "heightLabel";
			// 
			// widthLabel
			// 
			this.widthLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.widthLabel, "widthLabel");
			this.widthLabel.Name = "widthLabel";
			// 
			// surfaceLabel
			// 
			resources.ApplyResources(this.surfaceLabel, "surfaceLabel");
			this.surfaceLabel.BackColor = System.Drawing.Color.Transparent;
			this.surfaceLabel.Name = "surfaceLabel";
			// 
			// substrateSurfaceNameLabel
			// 
			resources.ApplyResources(this.substrateSurfaceNameLabel, "substrateSurfaceNameLabel");
			this.substrateSurfaceNameLabel.BackColor = System.Drawing.Color.Transparent;
			this.substrateSurfaceNameLabel.Name = "substrateSurfaceNameLabel";
			// 
			// printDirectionComboBox
			// 
			this.printDirectionComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.printDirectionComboBox.DropDownHeight = 150;
			this.printDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printDirectionComboBox.FormattingEnabled = true;
			resources.ApplyResources(this.printDirectionComboBox, "printDirectionComboBox");
			this.printDirectionComboBox.Items.AddRange(new object[] {
			resources.GetString("printDirectionComboBox.Items"),
			resources.GetString("printDirectionComboBox.Items1")});
			this.printDirectionComboBox.Name = "printDirectionComboBox";
			// 
			// printDirectionLabel
			// 
			resources.ApplyResources(this.printDirectionLabel, "printDirectionLabel");
			this.printDirectionLabel.BackColor = System.Drawing.Color.Transparent;
			this.printDirectionLabel.Name = "printDirectionLabel";
			// 
			// SubstrateEditorForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.printDirectionComboBox);
			this.Controls.Add(this.printDirectionLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.surfaceComboBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.printAreaGroupBox);
			this.Controls.Add(this.substrateSizeGroupBox);
			this.Controls.Add(this.surfaceLabel);
			this.Controls.Add(this.substrateSurfaceNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubstrateEditorForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.SubstrateEditorForm_Load);
			this.printAreaGroupBox.ResumeLayout(false);
			this.printAreaGroupBox.PerformLayout();
			this.substrateSizeGroupBox.ResumeLayout(false);
			this.substrateSizeGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.ComboBox surfaceComboBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.GroupBox printAreaGroupBox;
		private System.Windows.Forms.Label photocellMarginLabel;
		private System.Windows.Forms.Label photocellMarginCommentLabel;
		private System.Windows.Forms.Label topMarginCommentLabel;
		private System.Windows.Forms.Label topMarginLabel;
		private System.Windows.Forms.GroupBox substrateSizeGroupBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.TextBox bitmapTextBox;
		private System.Windows.Forms.CheckBox bitmapCheckBox;
		private System.Windows.Forms.Label heightLabel;
		private System.Windows.Forms.Label widthLabel;
		private System.Windows.Forms.Label surfaceLabel;
		private System.Windows.Forms.Label substrateSurfaceNameLabel;
		private UcMeasureUnit widthMeasureUnit;
		private UcMeasureUnit heightMeasureUnit;
		private UcMeasureUnit photocellMarginMeasureUnit;
		private UcMeasureUnit topMarginMeasureUnit;
		private System.Windows.Forms.ComboBox printDirectionComboBox;
		private System.Windows.Forms.Label printDirectionLabel;
		private System.Windows.Forms.CheckBox transparencyColorCheckBox;
		private System.Windows.Forms.Button transparencyColorButton;
	}
}

namespace NorleRio.Orion.UIDbMessageServer
{
    partial class DataIDMatchesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataIDMatchesForm));
            this.cancelButton = new System.Windows.Forms.Button();
            this.partDataIdRadioButton = new System.Windows.Forms.RadioButton();
            this.wholeDataIdRadioButton = new System.Windows.Forms.RadioButton();
            this.dataIDMatchesGroupBox = new System.Windows.Forms.GroupBox();
            this.lengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.startPositionNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.lengthLabel = new System.Windows.Forms.Label();
            this.startPosLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.dataIDMatchesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lengthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startPositionNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // partDataIdRadioButton
            // 
            resources.ApplyResources(this.partDataIdRadioButton, "partDataIdRadioButton");
            this.partDataIdRadioButton.Name = "partDataIdRadioButton";
            this.partDataIdRadioButton.TabStop = true;
            this.partDataIdRadioButton.UseVisualStyleBackColor = true;
            this.partDataIdRadioButton.CheckedChanged += new System.EventHandler(this.matchesRadioButton_CheckedChanged);
            // 
            // wholeDataIdRadioButton
            // 
            resources.ApplyResources(this.wholeDataIdRadioButton, "wholeDataIdRadioButton");
            this.wholeDataIdRadioButton.Name = "wholeDataIdRadioButton";
            this.wholeDataIdRadioButton.TabStop = true;
            this.wholeDataIdRadioButton.UseVisualStyleBackColor = true;
            this.wholeDataIdRadioButton.CheckedChanged += new System.EventHandler(this.matchesRadioButton_CheckedChanged);
            // 
            // dataIDMatchesGroupBox
            // 
            this.dataIDMatchesGroupBox.Controls.Add(this.lengthNumericUpDown);
            this.dataIDMatchesGroupBox.Controls.Add(this.startPositionNumericUpDown);
            this.dataIDMatchesGroupBox.Controls.Add(this.lengthLabel);
            this.dataIDMatchesGroupBox.Controls.Add(this.startPosLabel);
            this.dataIDMatchesGroupBox.Controls.Add(this.partDataIdRadioButton);
            this.dataIDMatchesGroupBox.Controls.Add(this.wholeDataIdRadioButton);
            resources.ApplyResources(this.dataIDMatchesGroupBox, "dataIDMatchesGroupBox");
            this.dataIDMatchesGroupBox.Name = "dataIDMatchesGroupBox";
            this.dataIDMatchesGroupBox.TabStop = false;
            // 
            // lengthNumericUpDown
            // 
            resources.ApplyResources(this.lengthNumericUpDown, "lengthNumericUpDown");
            this.lengthNumericUpDown.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.lengthNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lengthNumericUpDown.Name = "lengthNumericUpDown";
            this.lengthNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // startPositionNumericUpDown
            // 
            resources.ApplyResources(this.startPositionNumericUpDown, "startPositionNumericUpDown");
            this.startPositionNumericUpDown.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.startPositionNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.startPositionNumericUpDown.Name = "startPositionNumericUpDown";
            this.startPositionNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lengthLabel
            // 
            resources.ApplyResources(this.lengthLabel, "lengthLabel");
            this.lengthLabel.Name = "lengthLabel";
            // 
            // startPosLabel
            // 
            resources.ApplyResources(this.startPosLabel, "startPosLabel");
            this.startPosLabel.Name = "startPosLabel";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // DataIDMatchesForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.dataIDMatchesGroupBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataIDMatchesForm";
            this.Load += new System.EventHandler(this.DataIDMatchesForm_Load);
            this.dataIDMatchesGroupBox.ResumeLayout(false);
            this.dataIDMatchesGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lengthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startPositionNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.RadioButton partDataIdRadioButton;
        private System.Windows.Forms.RadioButton wholeDataIdRadioButton;
        private System.Windows.Forms.GroupBox dataIDMatchesGroupBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label lengthLabel;
        private System.Windows.Forms.Label startPosLabel;
        private System.Windows.Forms.NumericUpDown startPositionNumericUpDown;
        private System.Windows.Forms.NumericUpDown lengthNumericUpDown;
    }
}

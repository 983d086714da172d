namespace NorleRio.PrintMonitor
{
    partial class PrintStationSelector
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintStationSelector));
            this.printStationLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.printDocNameTextBox = new System.Windows.Forms.TextBox();
            this.printStationComboBox = new System.Windows.Forms.ComboBox();
            this.printStationImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // printStationLabel
            // 
            resources.ApplyResources(this.printStationLabel, "printStationLabel");
            this.printStationLabel.Name = "printStationLabel";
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
            // printDocNameTextBox
            // 
            this.printDocNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.printDocNameTextBox, "printDocNameTextBox");
            this.printDocNameTextBox.Name = "printDocNameTextBox";
            this.printDocNameTextBox.ReadOnly = true;
            // 
            // printStationComboBox
            // 
            this.printStationComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.printStationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printStationComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.printStationComboBox, "printStationComboBox");
            this.printStationComboBox.Name = "printStationComboBox";
            this.printStationComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.printStationComboBox_DrawItem);
            // 
            // printStationImageList
            // 
            this.printStationImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printStationImageList.ImageStream")));
            this.printStationImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.printStationImageList.Images.SetKeyName(0, "PrinterOn");
            this.printStationImageList.Images.SetKeyName(1, "PrinterOff");
            this.printStationImageList.Images.SetKeyName(2, "PrintersOn");
            this.printStationImageList.Images.SetKeyName(3, "PrintersOff");
            this.printStationImageList.Images.SetKeyName(4, "PrintersOnOff");
            this.printStationImageList.Images.SetKeyName(5, "VirtualPrinter");
            this.printStationImageList.Images.SetKeyName(6, "PrinterOnDefault");
            this.printStationImageList.Images.SetKeyName(7, "PrinterOffDefault");
            this.printStationImageList.Images.SetKeyName(8, "PrintersOnDefault");
            this.printStationImageList.Images.SetKeyName(9, "PrintersOffDefault");
            this.printStationImageList.Images.SetKeyName(10, "PrintersOnOffDefault");
            this.printStationImageList.Images.SetKeyName(11, "VirtualPrinterDefault");
            // 
            // PrintStationSelector
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.printStationComboBox);
            this.Controls.Add(this.printDocNameTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.printStationLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintStationSelector";
            this.Load += new System.EventHandler(this.PrintStationSelector_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region form local control
        private System.Windows.Forms.Label printStationLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox printDocNameTextBox;
        private System.Windows.Forms.ComboBox printStationComboBox;
        #endregion

        private global::System.Windows.Forms.ImageList printStationImageList;
    }
}

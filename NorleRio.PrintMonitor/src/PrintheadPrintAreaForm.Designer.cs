namespace NorleRio.PrintMonitor
{
    partial class PrintheadPrintAreaForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintheadPrintAreaForm));
            this.diagram = new MindFusion.Diagramming.Diagram();
            this.diagramView = new MindFusion.Diagramming.WinForms.DiagramView();
            this.printheadLabel = new System.Windows.Forms.Label();
            this.printheadListBox = new System.Windows.Forms.ListBox();
            this.complementaryCheckBox = new System.Windows.Forms.CheckBox();
            this.addPrintZoneButton = new System.Windows.Forms.Button();
            this.addCutZoneButton = new System.Windows.Forms.Button();
            this.deleteZoneButton = new System.Windows.Forms.Button();
            this.resetButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // diagram
            // 
            this.diagram.SelectionChanged += new System.EventHandler(this.diagram_SelectionChanged);
            // 
            // diagramView
            // 
            resources.ApplyResources(this.diagramView, "diagramView");
            this.diagramView.Name = "diagramView";
            // 
            // printheadLabel
            // 
            resources.ApplyResources(this.printheadLabel, "printheadLabel");
            this.printheadLabel.Name = "printheadLabel";
            // 
            // printheadListBox
            // 
            this.printheadListBox.FormattingEnabled = true;
            resources.ApplyResources(this.printheadListBox, "printheadListBox");
            this.printheadListBox.Name = "printheadListBox";
            this.printheadListBox.SelectedIndexChanged += new System.EventHandler(this.printheadListBox_SelectedIndexChanged);
            // 
            // complementaryCheckBox
            // 
            resources.ApplyResources(this.complementaryCheckBox, "complementaryCheckBox");
            this.complementaryCheckBox.Name = "complementaryCheckBox";
            this.complementaryCheckBox.UseVisualStyleBackColor = true;
            this.complementaryCheckBox.CheckedChanged += new System.EventHandler(this.complementaryCheckBox_CheckedChanged);
            // 
            // addPrintZoneButton
            // 
            resources.ApplyResources(this.addPrintZoneButton, "addPrintZoneButton");
            this.addPrintZoneButton.Name = "addPrintZoneButton";
            this.addPrintZoneButton.UseVisualStyleBackColor = true;
            this.addPrintZoneButton.Click += new System.EventHandler(this.addPrintZoneButton_Click);
            // 
            // addCutZoneButton
            // 
            resources.ApplyResources(this.addCutZoneButton, "addCutZoneButton");
            this.addCutZoneButton.Name = "addCutZoneButton";
            this.addCutZoneButton.UseVisualStyleBackColor = true;
            this.addCutZoneButton.Click += new System.EventHandler(this.addCutZoneButton_Click);
            // 
            // deleteZoneButton
            // 
            resources.ApplyResources(this.deleteZoneButton, "deleteZoneButton");
            this.deleteZoneButton.Name = "deleteZoneButton";
            this.deleteZoneButton.UseVisualStyleBackColor = true;
            this.deleteZoneButton.Click += new System.EventHandler(this.deleteZoneButton_Click);
            // 
            // resetButton
            // 
            resources.ApplyResources(this.resetButton, "resetButton");
            this.resetButton.Name = "resetButton";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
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
            // PrintheadPrintAreaForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.diagramView);
            this.Controls.Add(this.printheadLabel);
            this.Controls.Add(this.printheadListBox);
            this.Controls.Add(this.complementaryCheckBox);
            this.Controls.Add(this.addPrintZoneButton);
            this.Controls.Add(this.addCutZoneButton);
            this.Controls.Add(this.deleteZoneButton);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.Name = "PrintheadPrintAreaForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintheadPrintAreaForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintheadPrintAreaForm_FormClosed);
            this.Load += new System.EventHandler(this.PrintheadPrintAreaForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MindFusion.Diagramming.Diagram diagram;
        private MindFusion.Diagramming.WinForms.DiagramView diagramView;
        private System.Windows.Forms.Label printheadLabel;
        private System.Windows.Forms.ListBox printheadListBox;
        private System.Windows.Forms.CheckBox complementaryCheckBox;
        private System.Windows.Forms.Button addPrintZoneButton;
        private System.Windows.Forms.Button addCutZoneButton;
        private System.Windows.Forms.Button deleteZoneButton;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}

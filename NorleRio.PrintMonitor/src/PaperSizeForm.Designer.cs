namespace NorleRio.PrintMonitor
{
    partial class PaperSizeForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaperSizeForm));
            this.labelListView = new System.Windows.Forms.ListView();
            this.labelNameColumn = new System.Windows.Forms.ColumnHeader();
            this.labelSizeColumn = new System.Windows.Forms.ColumnHeader();
            this.labelNameLabel = new System.Windows.Forms.Label();
            this.labelNameTextBox = new System.Windows.Forms.TextBox();
            this.widthLabel = new System.Windows.Forms.Label();
            this.widthMeasureUnit = new NorleRio.PrintMonitor.UcMeasureUnit();
            this.heightLabel = new System.Windows.Forms.Label();
            this.heightMeasureUnit = new NorleRio.PrintMonitor.UcMeasureUnit();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelListView
            // 
            this.labelListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.labelNameColumn,
            this.labelSizeColumn});
            this.labelListView.FullRowSelect = true;
            this.labelListView.HideSelection = false;
            this.labelListView.MultiSelect = false;
            resources.ApplyResources(this.labelListView, "labelListView");
            this.labelListView.Name = "labelListView";
            this.labelListView.UseCompatibleStateImageBehavior = false;
            this.labelListView.View = System.Windows.Forms.View.Details;
            this.labelListView.SelectedIndexChanged += new System.EventHandler(this.labelListView_SelectedIndexChanged);
            // 
            // labelNameColumn
            // 
            resources.ApplyResources(this.labelNameColumn, "labelNameColumn");
            // 
            // labelSizeColumn
            // 
            resources.ApplyResources(this.labelSizeColumn, "labelSizeColumn");
            // 
            // labelNameLabel
            // 
            resources.ApplyResources(this.labelNameLabel, "labelNameLabel");
            this.labelNameLabel.Name = "labelNameLabel";
            // 
            // labelNameTextBox
            // 
            resources.ApplyResources(this.labelNameTextBox, "labelNameTextBox");
            this.labelNameTextBox.Name = "labelNameTextBox";
            // 
            // widthLabel
            // 
            resources.ApplyResources(this.widthLabel, "widthLabel");
            this.widthLabel.Name = "widthLabel";
            // 
            // widthMeasureUnit
            // 
            resources.ApplyResources(this.widthMeasureUnit, "widthMeasureUnit");
            this.widthMeasureUnit.Name = "widthMeasureUnit";
            // 
            // heightLabel
            // 
            resources.ApplyResources(this.heightLabel, "heightLabel");
            this.heightLabel.Name = "heightLabel";
            // 
            // heightMeasureUnit
            // 
            resources.ApplyResources(this.heightMeasureUnit, "heightMeasureUnit");
            this.heightMeasureUnit.Name = "heightMeasureUnit";
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // PaperSizeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.labelListView);
            this.Controls.Add(this.labelNameLabel);
            this.Controls.Add(this.labelNameTextBox);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.widthMeasureUnit);
            this.Controls.Add(this.heightLabel);
            this.Controls.Add(this.heightMeasureUnit);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.closeButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaperSizeForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PaperSizeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView labelListView;
        private System.Windows.Forms.ColumnHeader labelNameColumn;
        private System.Windows.Forms.ColumnHeader labelSizeColumn;
        private System.Windows.Forms.Label labelNameLabel;
        private System.Windows.Forms.TextBox labelNameTextBox;
        private System.Windows.Forms.Label widthLabel;
        private UcMeasureUnit widthMeasureUnit;
        private System.Windows.Forms.Label heightLabel;
        private UcMeasureUnit heightMeasureUnit;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button closeButton;
    }
}

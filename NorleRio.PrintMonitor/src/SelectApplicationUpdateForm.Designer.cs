namespace NorleRio.PrintMonitor
{
    partial class SelectApplicationUpdateForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectApplicationUpdateForm));
            this.selectUpdateLabel = new System.Windows.Forms.Label();
            this.updatesListView = new System.Windows.Forms.ListView();
            this.productColumn = new System.Windows.Forms.ColumnHeader();
            this.versionColumn = new System.Windows.Forms.ColumnHeader();
            this.releaseDateColumn = new System.Windows.Forms.ColumnHeader();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // selectUpdateLabel
            // 
            resources.ApplyResources(this.selectUpdateLabel, "selectUpdateLabel");
            this.selectUpdateLabel.Name = "selectUpdateLabel";
            // 
            // updatesListView
            // 
            this.updatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.productColumn,
            this.versionColumn,
            this.releaseDateColumn});
            this.updatesListView.FullRowSelect = true;
            this.updatesListView.HideSelection = false;
            this.updatesListView.MultiSelect = false;
            resources.ApplyResources(this.updatesListView, "updatesListView");
            this.updatesListView.Name = "updatesListView";
            this.updatesListView.UseCompatibleStateImageBehavior = false;
            this.updatesListView.View = System.Windows.Forms.View.Details;
            // 
            // productColumn
            // 
            resources.ApplyResources(this.productColumn, "productColumn");
            // 
            // versionColumn
            // 
            resources.ApplyResources(this.versionColumn, "versionColumn");
            // 
            // releaseDateColumn
            // 
            resources.ApplyResources(this.releaseDateColumn, "releaseDateColumn");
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
            // SelectApplicationUpdateForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.selectUpdateLabel);
            this.Controls.Add(this.updatesListView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectApplicationUpdateForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SelectApplicationUpdateForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label selectUpdateLabel;
        private System.Windows.Forms.ListView updatesListView;
        private System.Windows.Forms.ColumnHeader productColumn;
        private System.Windows.Forms.ColumnHeader versionColumn;
        private System.Windows.Forms.ColumnHeader releaseDateColumn;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}

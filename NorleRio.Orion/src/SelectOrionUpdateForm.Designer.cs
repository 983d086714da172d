namespace NorleRio.Orion
{
    partial class SelectOrionUpdateForm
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
            this.selectLabel = new System.Windows.Forms.Label();
            this.updatesListView = new System.Windows.Forms.ListView();
            this.itemColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.versionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.releaseDateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // selectLabel
            // 
            this.selectLabel.AutoSize = true;
            this.selectLabel.Location = new System.Drawing.Point(12, 12);
            this.selectLabel.Name = "selectLabel";
            this.selectLabel.Text = "Select the update to install:";
            // 
            // updatesListView
            // 
            this.updatesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.updatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.itemColumnHeader,
            this.versionColumnHeader,
            this.releaseDateColumnHeader});
            this.updatesListView.FullRowSelect = true;
            this.updatesListView.HideSelection = false;
            this.updatesListView.Location = new System.Drawing.Point(12, 32);
            this.updatesListView.MultiSelect = false;
            this.updatesListView.Name = "updatesListView";
            this.updatesListView.Size = new System.Drawing.Size(456, 150);
            this.updatesListView.TabIndex = 0;
            this.updatesListView.UseCompatibleStateImageBehavior = false;
            this.updatesListView.View = System.Windows.Forms.View.Details;
            this.updatesListView.DoubleClick += new System.EventHandler(this.okButton_Click);
            // 
            // column headers
            // 
            this.itemColumnHeader.Text = "Update";
            this.versionColumnHeader.Text = "Version";
            this.releaseDateColumnHeader.Text = "Release date";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(312, 192);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(393, 192);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // SelectOrionUpdateForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(480, 229);
            this.Controls.Add(this.selectLabel);
            this.Controls.Add(this.updatesListView);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectOrionUpdateForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Orion Update";
            this.Load += new System.EventHandler(this.SelectOrionUpdateForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label selectLabel;
        private System.Windows.Forms.ListView updatesListView;
        private System.Windows.Forms.ColumnHeader itemColumnHeader;
        private System.Windows.Forms.ColumnHeader versionColumnHeader;
        private System.Windows.Forms.ColumnHeader releaseDateColumnHeader;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}

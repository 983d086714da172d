namespace NorleRio.Orion
{
    partial class CheckForUpdatesForm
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
            this.statusLabel = new System.Windows.Forms.Label();
            this.updatesListView = new System.Windows.Forms.ListView();
            this.itemColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.versionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.progressColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(12, 12);
            this.statusLabel.Name = "statusLabel";
            // 
            // updatesListView
            // 
            this.updatesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.updatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.itemColumnHeader,
            this.versionColumnHeader,
            this.progressColumnHeader});
            this.updatesListView.FullRowSelect = true;
            this.updatesListView.Location = new System.Drawing.Point(12, 32);
            this.updatesListView.Name = "updatesListView";
            this.updatesListView.Size = new System.Drawing.Size(496, 180);
            this.updatesListView.TabIndex = 0;
            this.updatesListView.UseCompatibleStateImageBehavior = false;
            this.updatesListView.View = System.Windows.Forms.View.Details;
            // 
            // column headers
            // 
            this.itemColumnHeader.Text = "Update";
            this.versionColumnHeader.Text = "Version";
            this.progressColumnHeader.Text = "Status";
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(433, 222);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 25);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // CheckForUpdatesForm
            // 
            this.AcceptButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(520, 259);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.updatesListView);
            this.Controls.Add(this.closeButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckForUpdatesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check for Updates";
            this.Shown += new System.EventHandler(this.CheckForUpdatesForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckForUpdatesForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.ListView updatesListView;
        private System.Windows.Forms.ColumnHeader itemColumnHeader;
        private System.Windows.Forms.ColumnHeader versionColumnHeader;
        private System.Windows.Forms.ColumnHeader progressColumnHeader;
        private System.Windows.Forms.Button closeButton;
    }
}

namespace NorleRio.Orion.UI
{
    partial class DBDataPreviewForm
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
            this.filterButton = new System.Windows.Forms.Button();
            this.refreshButton = new System.Windows.Forms.Button();
            this.filterLabel = new System.Windows.Forms.Label();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.rowCountLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // filterButton
            // 
            this.filterButton.Location = new System.Drawing.Point(8, 8);
            this.filterButton.Size = new System.Drawing.Size(90, 25);
            this.filterButton.Text = "Filter...";
            this.filterButton.UseVisualStyleBackColor = true;
            this.filterButton.Click += new System.EventHandler(this.filterButton_Click);
            this.filterButton.Name = "filterButton";
            this.filterButton.TabIndex = 0;
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(104, 8);
            this.refreshButton.Size = new System.Drawing.Size(90, 25);
            this.refreshButton.Text = "Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.TabIndex = 1;
            // 
            // filterLabel
            // 
            this.filterLabel.Location = new System.Drawing.Point(204, 13);
            this.filterLabel.Size = new System.Drawing.Size(380, 15);
            this.filterLabel.Text = "";
            this.filterLabel.Name = "filterLabel";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ReadOnly = true;
            this.dataGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataGridView.MultiSelect = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Location = new System.Drawing.Point(8, 40);
            this.dataGridView.Size = new System.Drawing.Size(584, 320);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.TabIndex = 2;
            // 
            // rowCountLabel
            // 
            this.rowCountLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.rowCountLabel.AutoSize = true;
            this.rowCountLabel.Location = new System.Drawing.Point(8, 368);
            this.rowCountLabel.Name = "rowCountLabel";
            // 
            // DBDataPreviewForm
            // 
            this.ClientSize = new System.Drawing.Size(600, 390);
            this.Controls.Add(this.filterButton);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.filterLabel);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.rowCountLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "DBDataPreviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Preview";
            this.Load += new System.EventHandler(this.DBDataPreviewForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button filterButton;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.Label filterLabel;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Label rowCountLabel;
    }
}

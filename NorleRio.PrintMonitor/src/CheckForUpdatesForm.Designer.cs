namespace NorleRio.PrintMonitor
{
    partial class CheckForUpdatesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckForUpdatesForm));
            this.updatesListView = new System.Windows.Forms.ListView();
            this.productColumn = new System.Windows.Forms.ColumnHeader();
            this.installedVersionColumn = new System.Windows.Forms.ColumnHeader();
            this.availableVersionColumn = new System.Windows.Forms.ColumnHeader();
            this.statusColumn = new System.Windows.Forms.ColumnHeader();
            this.currentStatusLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.checkButton = new System.Windows.Forms.Button();
            this.downloadButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // updatesListView
            // 
            this.updatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.productColumn,
            this.installedVersionColumn,
            this.availableVersionColumn,
            this.statusColumn});
            this.updatesListView.FullRowSelect = true;
            resources.ApplyResources(this.updatesListView, "updatesListView");
            this.updatesListView.Name = "updatesListView";
            this.updatesListView.UseCompatibleStateImageBehavior = false;
            this.updatesListView.View = System.Windows.Forms.View.Details;
            // 
            // productColumn
            // 
            resources.ApplyResources(this.productColumn, "productColumn");
            // 
            // installedVersionColumn
            // 
            resources.ApplyResources(this.installedVersionColumn, "installedVersionColumn");
            // 
            // availableVersionColumn
            // 
            resources.ApplyResources(this.availableVersionColumn, "availableVersionColumn");
            // 
            // statusColumn
            // 
            resources.ApplyResources(this.statusColumn, "statusColumn");
            // 
            // currentStatusLabel
            // 
            resources.ApplyResources(this.currentStatusLabel, "currentStatusLabel");
            this.currentStatusLabel.Name = "currentStatusLabel";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // checkButton
            // 
            resources.ApplyResources(this.checkButton, "checkButton");
            this.checkButton.Name = "checkButton";
            this.checkButton.UseVisualStyleBackColor = true;
            this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
            // 
            // downloadButton
            // 
            resources.ApplyResources(this.downloadButton, "downloadButton");
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.UseVisualStyleBackColor = true;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // CheckForUpdatesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.updatesListView);
            this.Controls.Add(this.currentStatusLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.checkButton);
            this.Controls.Add(this.downloadButton);
            this.Controls.Add(this.closeButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckForUpdatesForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckForUpdatesForm_FormClosing);
            this.Load += new System.EventHandler(this.CheckForUpdatesForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView updatesListView;
        private System.Windows.Forms.ColumnHeader productColumn;
        private System.Windows.Forms.ColumnHeader installedVersionColumn;
        private System.Windows.Forms.ColumnHeader availableVersionColumn;
        private System.Windows.Forms.ColumnHeader statusColumn;
        private System.Windows.Forms.Label currentStatusLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button checkButton;
        private System.Windows.Forms.Button downloadButton;
        private System.Windows.Forms.Button closeButton;
    }
}

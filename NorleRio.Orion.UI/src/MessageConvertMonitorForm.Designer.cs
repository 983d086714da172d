namespace NorleRio.Orion.UI
{
	partial class MessageConvertMonitorForm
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
		    System.ComponentModel.ComponentResourceManager resources =
		        new System.ComponentModel.ComponentResourceManager(typeof (MessageConvertMonitorForm));
		    this.cancelButton = new System.Windows.Forms.Button();
		    this.failedLabel = new System.Windows.Forms.Label();
		    this.successLabel = new System.Windows.Forms.Label();
		    this.successCountLabel = new System.Windows.Forms.Label();
		    this.progressBar = new System.Windows.Forms.ProgressBar();
		    this.failedCountLabel = new System.Windows.Forms.Label();
		    this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
		    this.retryButton = new System.Windows.Forms.Button();
		    this.percentLabel = new System.Windows.Forms.Label();
		    this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
		    this.statusTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
		    this.statusLabel = new System.Windows.Forms.Label();
		    this.filesListView = new System.Windows.Forms.ListView();
		    this.statusColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.fileNameColumnHeader = new System.Windows.Forms.ColumnHeader();
		    this.imageList = new System.Windows.Forms.ImageList(this.components);
		    this.buttonTableLayoutPanel.SuspendLayout();
		    this.mainTableLayoutPanel.SuspendLayout();
		    this.statusTableLayoutPanel.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // cancelButton
		    // 
		    this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this.cancelButton.Dock = System.Windows.Forms.DockStyle.Right;
		    this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.cancelButton.Location = new System.Drawing.Point(548, 3);
		    this.cancelButton.Name = "cancelButton";
		    this.cancelButton.Size = new System.Drawing.Size(90, 26);
		    this.cancelButton.TabIndex = 33;
		    this.cancelButton.Text = "Cancel";
		    this.cancelButton.UseVisualStyleBackColor = true;
		    this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
		    // 
		    // failedLabel
		    // 
		    this.failedLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.failedLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.failedLabel.Location = new System.Drawing.Point(133, 0);
		    this.failedLabel.Name = "failedLabel";
		    this.failedLabel.Size = new System.Drawing.Size(84, 32);
		    this.failedLabel.TabIndex = 34;
		    this.failedLabel.Text = "Failed Files:";
		    // 
		    // successLabel
		    // 
		    this.successLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.successLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.successLabel.Location = new System.Drawing.Point(3, 0);
		    this.successLabel.Name = "successLabel";
		    this.successLabel.Size = new System.Drawing.Size(84, 32);
		    this.successLabel.TabIndex = 34;
		    this.successLabel.Text = "Success Files:";
		    // 
		    // successCountLabel
		    // 
		    this.successCountLabel.AutoSize = true;
		    this.successCountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.successCountLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.successCountLabel.Location = new System.Drawing.Point(93, 0);
		    this.successCountLabel.Name = "successCountLabel";
		    this.successCountLabel.Size = new System.Drawing.Size(34, 32);
		    this.successCountLabel.TabIndex = 34;
		    this.successCountLabel.Text = "0";
		    // 
		    // progressBar
		    // 
		    this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.progressBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.progressBar.Location = new System.Drawing.Point(13, 383);
		    this.progressBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		    this.progressBar.Name = "progressBar";
		    this.progressBar.Size = new System.Drawing.Size(635, 24);
		    this.progressBar.TabIndex = 30;
		    // 
		    // failedCountLabel
		    // 
		    this.failedCountLabel.AutoSize = true;
		    this.failedCountLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.failedCountLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.failedCountLabel.Location = new System.Drawing.Point(223, 0);
		    this.failedCountLabel.Name = "failedCountLabel";
		    this.failedCountLabel.Size = new System.Drawing.Size(34, 32);
		    this.failedCountLabel.TabIndex = 34;
		    this.failedCountLabel.Text = "0";
		    // 
		    // buttonTableLayoutPanel
		    // 
		    this.buttonTableLayoutPanel.ColumnCount = 8;
		    this.buttonTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
		    this.buttonTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
		    this.buttonTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
		    this.buttonTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
		    this.buttonTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		    this.buttonTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
		    this.buttonTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
		    this.buttonTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
		    this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 7, 0);
		    this.buttonTableLayoutPanel.Controls.Add(this.failedLabel, 2, 0);
		    this.buttonTableLayoutPanel.Controls.Add(this.successLabel, 0, 0);
		    this.buttonTableLayoutPanel.Controls.Add(this.successCountLabel, 1, 0);
		    this.buttonTableLayoutPanel.Controls.Add(this.failedCountLabel, 3, 0);
		    this.buttonTableLayoutPanel.Controls.Add(this.retryButton, 5, 0);
		    this.buttonTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.buttonTableLayoutPanel.Location = new System.Drawing.Point(10, 417);
		    this.buttonTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
		    this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
		    this.buttonTableLayoutPanel.RowCount = 1;
		    this.buttonTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		    this.buttonTableLayoutPanel.Size = new System.Drawing.Size(641, 32);
		    this.buttonTableLayoutPanel.TabIndex = 35;
		    // 
		    // retryButton
		    // 
		    this.retryButton.Dock = System.Windows.Forms.DockStyle.Right;
		    this.retryButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.retryButton.Location = new System.Drawing.Point(443, 3);
		    this.retryButton.Name = "retryButton";
		    this.retryButton.Size = new System.Drawing.Size(90, 26);
		    this.retryButton.TabIndex = 35;
		    this.retryButton.Text = "&Retry";
		    this.retryButton.UseVisualStyleBackColor = true;
		    this.retryButton.Visible = false;
		    this.retryButton.Click += new System.EventHandler(this.retryButton_Click);
		    // 
		    // percentLabel
		    // 
		    this.percentLabel.AutoSize = true;
		    this.percentLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.percentLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.percentLabel.Location = new System.Drawing.Point(504, 0);
		    this.percentLabel.Name = "percentLabel";
		    this.percentLabel.Size = new System.Drawing.Size(128, 14);
		    this.percentLabel.TabIndex = 25;
		    this.percentLabel.Text = "{0}% completed";
		    this.percentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		    // 
		    // mainTableLayoutPanel
		    // 
		    this.mainTableLayoutPanel.ColumnCount = 1;
		    this.mainTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		    this.mainTableLayoutPanel.Controls.Add(this.progressBar, 0, 3);
		    this.mainTableLayoutPanel.Controls.Add(this.statusTableLayoutPanel, 0, 2);
		    this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 5);
		    this.mainTableLayoutPanel.Controls.Add(this.filesListView, 0, 0);
		    this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
		    this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
		    this.mainTableLayoutPanel.Padding = new System.Windows.Forms.Padding(10);
		    this.mainTableLayoutPanel.RowCount = 6;
		    this.mainTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		    this.mainTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
		    this.mainTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		    this.mainTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
		    this.mainTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
		    this.mainTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
		    this.mainTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		    this.mainTableLayoutPanel.Size = new System.Drawing.Size(661, 459);
		    this.mainTableLayoutPanel.TabIndex = 30;
		    // 
		    // statusTableLayoutPanel
		    // 
		    this.statusTableLayoutPanel.ColumnCount = 2;
		    this.statusTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		    this.statusTableLayoutPanel.ColumnStyles.Add(
		        new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 134F));
		    this.statusTableLayoutPanel.Controls.Add(this.percentLabel, 1, 0);
		    this.statusTableLayoutPanel.Controls.Add(this.statusLabel, 0, 0);
		    this.statusTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.statusTableLayoutPanel.Location = new System.Drawing.Point(13, 362);
		    this.statusTableLayoutPanel.Name = "statusTableLayoutPanel";
		    this.statusTableLayoutPanel.RowCount = 1;
		    this.statusTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		    this.statusTableLayoutPanel.RowStyles.Add(
		        new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
		    this.statusTableLayoutPanel.Size = new System.Drawing.Size(635, 14);
		    this.statusTableLayoutPanel.TabIndex = 34;
		    // 
		    // statusLabel
		    // 
		    this.statusLabel.AutoSize = true;
		    this.statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.statusLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		    this.statusLabel.Location = new System.Drawing.Point(3, 0);
		    this.statusLabel.Name = "statusLabel";
		    this.statusLabel.Size = new System.Drawing.Size(495, 14);
		    this.statusLabel.TabIndex = 26;
		    this.statusLabel.Text = "Initialzing...";
		    // 
		    // filesListView
		    // 
		    this.filesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
		        {this.statusColumnHeader, this.fileNameColumnHeader});
		    this.filesListView.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.filesListView.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular,
		        System.Drawing.GraphicsUnit.Point, ((byte) (0)));
		    this.filesListView.FullRowSelect = true;
		    this.filesListView.HideSelection = false;
		    this.filesListView.Location = new System.Drawing.Point(13, 13);
		    this.filesListView.MultiSelect = false;
		    this.filesListView.Name = "filesListView";
		    this.filesListView.Size = new System.Drawing.Size(635, 333);
		    this.filesListView.SmallImageList = this.imageList;
		    this.filesListView.TabIndex = 36;
		    this.filesListView.UseCompatibleStateImageBehavior = false;
		    this.filesListView.View = System.Windows.Forms.View.Details;
		    // 
		    // statusColumnHeader
		    // 
		    this.statusColumnHeader.Text = "Status";
		    this.statusColumnHeader.Width = 85;
		    // 
		    // fileNameColumnHeader
		    // 
		    this.fileNameColumnHeader.Text = "Message File";
		    this.fileNameColumnHeader.Width = 300;
		    // 
		    // imageList
		    // 
		    this.imageList.ImageStream =
		        ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList.ImageStream")));
		    this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		    this.imageList.Images.SetKeyName(0, IMAGEKEY_EXECUTING);
		    this.imageList.Images.SetKeyName(1, IMAGEKEY_SUCCESS);
		    this.imageList.Images.SetKeyName(2, IMAGEKEY_FAILURE);
		    this.imageList.Images.SetKeyName(3, IMAGEKEY_SKIPPED);
		    this.imageList.Images.SetKeyName(4, IMAGEKEY_CANCELED);
		    this.imageList.Images.SetKeyName(5, "Item");
		    // 
		    // MessageConvertMonitorForm
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.CancelButton = this.cancelButton;
		    this.ClientSize = new System.Drawing.Size(661, 459);
		    this.Controls.Add(this.mainTableLayoutPanel);
		    this.MinimizeBox = false;
		    this.Name = "MessageConvertMonitorForm";
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		    this.Text = "Convert Message Files";
		    this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessageConvertForm_FormClosing);
		    this.Load += new System.EventHandler(this.MessageConvertForm_Load);
		    this.Shown += new System.EventHandler(this.MessageConvertForm_Shown);
		    this.buttonTableLayoutPanel.ResumeLayout(false);
		    this.buttonTableLayoutPanel.PerformLayout();
		    this.mainTableLayoutPanel.ResumeLayout(false);
		    this.statusTableLayoutPanel.ResumeLayout(false);
		    this.statusTableLayoutPanel.PerformLayout();
		    this.ResumeLayout(false);
		}
		#endregion

	    private global::System.Windows.Forms.Button cancelButton;
	    private global::System.Windows.Forms.Label failedLabel;
	    private global::System.Windows.Forms.Label successLabel;
	    private global::System.Windows.Forms.Label successCountLabel;
	    private global::System.Windows.Forms.ProgressBar progressBar;
	    private global::System.Windows.Forms.Label failedCountLabel;
	    private global::System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
	    private global::System.Windows.Forms.Button retryButton;
	    private global::System.Windows.Forms.Label percentLabel;
	    private global::System.Windows.Forms.ColumnHeader fileNameColumnHeader;
	    private global::System.Windows.Forms.ListView filesListView;
	    private global::System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
	    private global::System.Windows.Forms.ImageList imageList;
	    private global::System.Windows.Forms.Label statusLabel;
	    private global::System.Windows.Forms.TableLayoutPanel statusTableLayoutPanel;
	    private global::System.Windows.Forms.ColumnHeader statusColumnHeader;
	}
}

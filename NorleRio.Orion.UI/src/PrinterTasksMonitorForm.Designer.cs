namespace NorleRio.Orion.UI
{
	partial class PrinterTasksMonitorForm
	{
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterTasksMonitorForm));
			this.statusLabel = new System.Windows.Forms.Label();
			this.percentLabel = new System.Windows.Forms.Label();
			this.treeNodeImageList = new System.Windows.Forms.ImageList(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.jobsFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.failedLabel = new System.Windows.Forms.Label();
			this.successLabel = new System.Windows.Forms.Label();
			this.successCountLabel = new System.Windows.Forms.Label();
			this.failedCountLabel = new System.Windows.Forms.Label();
			this.retryButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.jobsFlexGrid)).BeginInit();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusLabel
			// 
			resources.ApplyResources(this.statusLabel, "statusLabel");
			this.statusLabel.Name = "statusLabel";
			// 
			// percentLabel
			// 
			resources.ApplyResources(this.percentLabel, "percentLabel");
			this.percentLabel.Name = "percentLabel";
			// 
			// treeNodeImageList
			// 
			this.treeNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeNodeImageList.ImageStream")));
			this.treeNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.treeNodeImageList.Images.SetKeyName(0, "Printer");
			this.treeNodeImageList.Images.SetKeyName(1, "Executing");
			this.treeNodeImageList.Images.SetKeyName(2, "Success");
			this.treeNodeImageList.Images.SetKeyName(3, "Failure");
			this.treeNodeImageList.Images.SetKeyName(4, "NotSupported");
			this.treeNodeImageList.Images.SetKeyName(5, "Failure2");
			this.treeNodeImageList.Images.SetKeyName(6, "Canceled");
			this.treeNodeImageList.Images.SetKeyName(7, "Item");
			this.treeNodeImageList.Images.SetKeyName(8, "Executing1");
			this.treeNodeImageList.Images.SetKeyName(9, "Success1");
			this.treeNodeImageList.Images.SetKeyName(10, "Canceled1");
			this.treeNodeImageList.Images.SetKeyName(11, "Canceled2");
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.progressBar, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.jobsFlexGrid, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// jobsFlexGrid
			// 
			resources.ApplyResources(this.jobsFlexGrid, "jobsFlexGrid");
			this.jobsFlexGrid.Name = "jobsFlexGrid";
			this.jobsFlexGrid.Rows.DefaultSize = 20;
			this.jobsFlexGrid.StyleInfo = resources.GetString("jobsFlexGrid.StyleInfo");
			this.jobsFlexGrid.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.System;
			this.jobsFlexGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.jobsFlexGrid_OwnerDrawCell);
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.percentLabel, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.statusLabel, 0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.cancelButton, 7, 0);
			this.tableLayoutPanel3.Controls.Add(this.failedLabel, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.successLabel, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.successCountLabel, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.failedCountLabel, 3, 0);
			this.tableLayoutPanel3.Controls.Add(this.retryButton, 5, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// failedLabel
			// 
			resources.ApplyResources(this.failedLabel, "failedLabel");
			this.failedLabel.Name = "failedLabel";
			// 
			// successLabel
			// 
			resources.ApplyResources(this.successLabel, "successLabel");
			this.successLabel.Name = "successLabel";
			// 
			// successCountLabel
			// 
			resources.ApplyResources(this.successCountLabel, "successCountLabel");
			this.successCountLabel.Name = "successCountLabel";
			// 
			// failedCountLabel
			// 
			resources.ApplyResources(this.failedCountLabel, "failedCountLabel");
			this.failedCountLabel.Name = "failedCountLabel";
			// 
			// retryButton
			// 
			resources.ApplyResources(this.retryButton, "retryButton");
			this.retryButton.Name = "retryButton";
			this.retryButton.UseVisualStyleBackColor = true;
			this.retryButton.Click += new System.EventHandler(this.retryButton_Click);
			// 
			// PrinterTasksMonitorForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.tableLayoutPanel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterTasksMonitorForm";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrinterTasksMonitorForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterTasksMonitorForm_FormClosed);
			this.Load += new System.EventHandler(this.PrinterTasksMonitorForm_Load);
			this.Shown += new System.EventHandler(this.PrinterTasksMonitorForm_Shown);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.jobsFlexGrid)).EndInit();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Label percentLabel;
		private System.Windows.Forms.ImageList treeNodeImageList;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ProgressBar progressBar;
		private C1.Win.C1FlexGrid.C1FlexGrid jobsFlexGrid;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Label failedLabel;
		private System.Windows.Forms.Label successLabel;
		private System.Windows.Forms.Label successCountLabel;
		private System.Windows.Forms.Label failedCountLabel;
		private System.Windows.Forms.Button retryButton;
	}
}

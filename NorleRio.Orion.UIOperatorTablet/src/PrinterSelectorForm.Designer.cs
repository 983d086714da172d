namespace NorleRio.Orion.UIOperatorTablet
{
	partial class PrinterSelectorForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSelectorForm));
			this.printersListView = new System.Windows.Forms.ListView();
			this.Result = new System.Windows.Forms.ColumnHeader();
			this.Printer = new System.Windows.Forms.ColumnHeader();
			this.Type = new System.Windows.Forms.ColumnHeader();
			this.SerialNo = new System.Windows.Forms.ColumnHeader();
			this.IP = new System.Windows.Forms.ColumnHeader();
			this.OptMode = new System.Windows.Forms.ColumnHeader();
			this.printerStatusImageList = new System.Windows.Forms.ImageList(this.components);
			this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.stopOperatorModeButton = new System.Windows.Forms.Button();
			this.startOperatorModeButton = new System.Windows.Forms.Button();
			this.refreshButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.promptLabel = new System.Windows.Forms.Label();
			this.mainTableLayoutPanel.SuspendLayout();
			this.buttonTableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// printersListView
			// 
			this.printersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.Result,
			this.Printer,
			this.Type,
			this.SerialNo,
			this.IP,
			this.OptMode});
			resources.ApplyResources(this.printersListView, "printersListView");
			this.printersListView.FullRowSelect = true;
			this.printersListView.HideSelection = false;
			this.printersListView.Name = "printersListView";
			this.printersListView.SmallImageList = this.printerStatusImageList;
			this.printersListView.UseCompatibleStateImageBehavior = false;
			this.printersListView.View = System.Windows.Forms.View.Details;
			this.printersListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.printersListView_ColumnClick);
			this.printersListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.printersListView_ItemSelectionChanged);
			this.printersListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.printersListView_MouseDoubleClick);
			// 
			// Result
			// 
			resources.ApplyResources(this.Result, "Result");
			// 
			// Printer
			// 
			resources.ApplyResources(this.Printer, "Printer");
			// 
			// Type
			// 
			resources.ApplyResources(this.Type, "Type");
			// 
			// SerialNo
			// 
			resources.ApplyResources(this.SerialNo, "SerialNo");
			// 
			// IP
			// 
			resources.ApplyResources(this.IP, "IP");
			// 
			// OptMode
			// 
			resources.ApplyResources(this.OptMode, "OptMode");
			// 
			// printerStatusImageList
			// 
			this.printerStatusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printerStatusImageList.ImageStream")));
			this.printerStatusImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.printerStatusImageList.Images.SetKeyName(0, "virtualPrinter");
			this.printerStatusImageList.Images.SetKeyName(1, "connectedPrinter");
			this.printerStatusImageList.Images.SetKeyName(2, "offlinePrinter");
			this.printerStatusImageList.Images.SetKeyName(3, "onlinePrinter");
			// 
			// mainTableLayoutPanel
			// 
			resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
			this.mainTableLayoutPanel.Controls.Add(this.printersListView, 0, 1);
			this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 2);
			this.mainTableLayoutPanel.Controls.Add(this.promptLabel, 0, 0);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.SizeChanged += new System.EventHandler(this.mainTableLayoutPanel_SizeChanged);
			// 
			// buttonTableLayoutPanel
			// 
			resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
			this.buttonTableLayoutPanel.Controls.Add(this.stopOperatorModeButton, 3, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.startOperatorModeButton, 2, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.refreshButton, 0, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.okButton, 4, 0);
			this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 5, 0);
			this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
			// 
			// stopOperatorModeButton
			// 
			resources.ApplyResources(this.stopOperatorModeButton, "stopOperatorModeButton");
			this.stopOperatorModeButton.Name = "stopOperatorModeButton";
			this.stopOperatorModeButton.UseVisualStyleBackColor = true;
			this.stopOperatorModeButton.Click += new System.EventHandler(this.stopOperatorModeButton_Click);
			// 
			// startOperatorModeButton
			// 
			resources.ApplyResources(this.startOperatorModeButton, "startOperatorModeButton");
			this.startOperatorModeButton.Name = "startOperatorModeButton";
			this.startOperatorModeButton.UseVisualStyleBackColor = true;
			this.startOperatorModeButton.Click += new System.EventHandler(this.startOperatorModeButton_Click);
			// 
			// refreshButton
			// 
			resources.ApplyResources(this.refreshButton, "refreshButton");
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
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
			// promptLabel
			// 
			resources.ApplyResources(this.promptLabel, "promptLabel");
			this.promptLabel.Name = "promptLabel";
			// 
			// PrinterSelectorForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cancelButton;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.mainTableLayoutPanel);
			this.MinimizeBox = false;
			this.Name = "PrinterSelectorForm";
			this.Load += new System.EventHandler(this.PrinterSelectorForm_Load);
			this.Shown += new System.EventHandler(this.PrinterSelectorForm_Shown);
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.buttonTableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ListView printersListView;
		private System.Windows.Forms.ColumnHeader Result;
		private System.Windows.Forms.ColumnHeader Printer;
		private System.Windows.Forms.ColumnHeader Type;
		private System.Windows.Forms.ColumnHeader SerialNo;
		private System.Windows.Forms.ColumnHeader IP;
		private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.ImageList printerStatusImageList;
		private System.Windows.Forms.Button startOperatorModeButton;
		private System.Windows.Forms.Button stopOperatorModeButton;
		private System.Windows.Forms.ColumnHeader OptMode;
		private System.Windows.Forms.Label promptLabel;
	}
}

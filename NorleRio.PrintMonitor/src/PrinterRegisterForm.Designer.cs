namespace NorleRio.PrintMonitor
{
	partial class PrinterRegisterForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterRegisterForm));
			this.locatePrinterButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.printersListView = new System.Windows.Forms.ListView();
			this.statusIconColumn = new System.Windows.Forms.ColumnHeader();
			this.printerColumn = new System.Windows.Forms.ColumnHeader();
			this.typeColumn = new System.Windows.Forms.ColumnHeader();
			this.serialNoColumn = new System.Windows.Forms.ColumnHeader();
			this.headsColumn = new System.Windows.Forms.ColumnHeader();
			this.jetsColumn = new System.Windows.Forms.ColumnHeader();
			this.ipColumn = new System.Windows.Forms.ColumnHeader();
			this.macColumn = new System.Windows.Forms.ColumnHeader();
			this.printerStatusImageList = new System.Windows.Forms.ImageList(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// locatePrinterButton
			// 
			resources.ApplyResources(this.locatePrinterButton, "locatePrinterButton");
			this.locatePrinterButton.Name = "locatePrinterButton";
			this.locatePrinterButton.UseVisualStyleBackColor = true;
			this.locatePrinterButton.Click += new System.EventHandler(this.locatePrinterButton_Click);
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
			// printersListView
			// 
			this.printersListView.CheckBoxes = true;
			this.printersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.statusIconColumn,
			this.printerColumn,
			this.typeColumn,
			this.serialNoColumn,
			this.headsColumn,
			this.jetsColumn,
			this.ipColumn,
			this.macColumn});
			resources.ApplyResources(this.printersListView, "printersListView");
			this.printersListView.FullRowSelect = true;
			this.printersListView.Name = "printersListView";
			this.printersListView.SmallImageList = this.printerStatusImageList;
			this.printersListView.UseCompatibleStateImageBehavior = false;
			this.printersListView.View = System.Windows.Forms.View.Details;
			this.printersListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.printersListView_ColumnClick);
			this.printersListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.printersListView_ItemChecked);
			// 
			// statusIconColumn
			// 
			resources.ApplyResources(this.statusIconColumn, "statusIconColumn");
			// 
			// printerColumn
			// 
			resources.ApplyResources(this.printerColumn, "printerColumn");
			// 
			// typeColumn
			// 
			resources.ApplyResources(this.typeColumn, "typeColumn");
			// 
			// serialNoColumn
			// 
			resources.ApplyResources(this.serialNoColumn, "serialNoColumn");
			// 
			// headsColumn
			// 
			resources.ApplyResources(this.headsColumn, "headsColumn");
			// 
			// jetsColumn
			// 
			resources.ApplyResources(this.jetsColumn, "jetsColumn");
			// 
			// ipColumn
			// 
			resources.ApplyResources(this.ipColumn, "ipColumn");
			// 
			// macColumn
			// 
			resources.ApplyResources(this.macColumn, "macColumn");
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
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.printersListView, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.locatePrinterButton, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.okButton, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.cancelButton, 3, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// PrinterRegisterForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.tableLayoutPanel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrinterRegisterForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.PrinterRegisterForm_Load);
			this.ClientSizeChanged += new System.EventHandler(this.PrinterRegisterForm_ClientSizeChanged);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button locatePrinterButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ListView printersListView;
		private System.Windows.Forms.ColumnHeader printerColumn;
		private System.Windows.Forms.ColumnHeader typeColumn;
		private System.Windows.Forms.ColumnHeader serialNoColumn;
		private System.Windows.Forms.ColumnHeader headsColumn;
		private System.Windows.Forms.ColumnHeader jetsColumn;
		private System.Windows.Forms.ColumnHeader ipColumn;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ColumnHeader macColumn;
		private System.Windows.Forms.ColumnHeader statusIconColumn;
		private System.Windows.Forms.ImageList printerStatusImageList;
	}
}

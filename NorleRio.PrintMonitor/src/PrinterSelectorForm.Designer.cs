namespace NorleRio.PrintMonitor
{
    partial class PrinterSelectorForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSelectorForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.printersListView = new System.Windows.Forms.ListView();
            this.statusIconColumn = new System.Windows.Forms.ColumnHeader();
            this.printerColumn = new System.Windows.Forms.ColumnHeader();
            this.serialNoColumn = new System.Windows.Forms.ColumnHeader();
            this.typeColumn = new System.Windows.Forms.ColumnHeader();
            this.dpiColumn = new System.Windows.Forms.ColumnHeader();
            this.headsColumn = new System.Windows.Forms.ColumnHeader();
            this.jetsColumn = new System.Windows.Forms.ColumnHeader();
            this.ipColumn = new System.Windows.Forms.ColumnHeader();
            this.macColumn = new System.Windows.Forms.ColumnHeader();
            this.printerStatusImageList = new System.Windows.Forms.ImageList(this.components);
            this.titleLabel = new System.Windows.Forms.Label();
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.printersListView, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.titleLabel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 3, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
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
            this.serialNoColumn,
            this.typeColumn,
            this.dpiColumn,
            this.headsColumn,
            this.jetsColumn,
            this.ipColumn,
            this.macColumn});
            resources.ApplyResources(this.printersListView, "printersListView");
            this.printersListView.FullRowSelect = true;
            this.printersListView.MultiSelect = false;
            this.printersListView.Name = "printersListView";
            this.printersListView.SmallImageList = this.printerStatusImageList;
            this.printersListView.UseCompatibleStateImageBehavior = false;
            this.printersListView.View = System.Windows.Forms.View.Details;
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
            // serialNoColumn
            // 
            resources.ApplyResources(this.serialNoColumn, "serialNoColumn");
            // 
            // typeColumn
            // 
            resources.ApplyResources(this.typeColumn, "typeColumn");
            // 
            // dpiColumn
            // 
            resources.ApplyResources(this.dpiColumn, "dpiColumn");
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
            this.printerStatusImageList.Images.SetKeyName(0, "offline");
            this.printerStatusImageList.Images.SetKeyName(1, "connected");
            this.printerStatusImageList.Images.SetKeyName(2, "virtual");
            this.printerStatusImageList.Images.SetKeyName(3, "online");
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // PrinterSelectorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSelectorForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PrinterSelectorForm_Load);
            this.ClientSizeChanged += new System.EventHandler(this.PrinterSelectorForm_ClientSizeChanged);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ListView printersListView;
        private System.Windows.Forms.ColumnHeader statusIconColumn;
        private System.Windows.Forms.ColumnHeader printerColumn;
        private System.Windows.Forms.ColumnHeader typeColumn;
        private System.Windows.Forms.ColumnHeader serialNoColumn;
        private System.Windows.Forms.ColumnHeader headsColumn;
        private System.Windows.Forms.ColumnHeader jetsColumn;
        private System.Windows.Forms.ColumnHeader ipColumn;
        private System.Windows.Forms.ColumnHeader macColumn;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.ImageList printerStatusImageList;
        private System.Windows.Forms.ColumnHeader dpiColumn;
    }
}

namespace NorleRio.Orion.UIDbMessageServer
{
    partial class DBDataIdSelectorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBDataIdSelectorForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataIdLabel = new System.Windows.Forms.Label();
            this.dataIdListView = new System.Windows.Forms.ListView();
            this.dataIdImageList = new System.Windows.Forms.ImageList(this.components);
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printerMessageOperationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printerMessageOperationLabel = new System.Windows.Forms.Label();
            this.printerMessageOperationComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.printDataIDTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printDataIDLabel = new System.Windows.Forms.Label();
            this.selectedDataIdsComboBox = new System.Windows.Forms.ComboBox();
            this.filterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.filterColumnComboBox = new System.Windows.Forms.ComboBox();
            this.applyFilterButton = new System.Windows.Forms.Button();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.selectNoneButton = new System.Windows.Forms.Button();
            this.filterTextBox = new System.Windows.Forms.TextBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.printerMessageOperationTableLayoutPanel.SuspendLayout();
            this.printDataIDTableLayoutPanel.SuspendLayout();
            this.filterTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.dataIdLabel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.dataIdListView, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.filterTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // dataIdLabel
            // 
            resources.ApplyResources(this.dataIdLabel, "dataIdLabel");
            this.dataIdLabel.Name = "dataIdLabel";
            // 
            // dataIdListView
            // 
            resources.ApplyResources(this.dataIdListView, "dataIdListView");
            this.dataIdListView.FullRowSelect = true;
            this.dataIdListView.HideSelection = false;
            this.dataIdListView.Name = "dataIdListView";
            this.dataIdListView.SmallImageList = this.dataIdImageList;
            this.dataIdListView.UseCompatibleStateImageBehavior = false;
            this.dataIdListView.View = System.Windows.Forms.View.Details;
            this.dataIdListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.dataIdListView_ColumnClick);
            this.dataIdListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.dataIdListView_ItemSelectionChanged);
            // 
            // dataIdImageList
            // 
            this.dataIdImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dataIdImageList.ImageStream")));
            this.dataIdImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.dataIdImageList.Images.SetKeyName(0, "selected");
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.printerMessageOperationTableLayoutPanel, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 3, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.printDataIDTableLayoutPanel, 0, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // printerMessageOperationTableLayoutPanel
            // 
            resources.ApplyResources(this.printerMessageOperationTableLayoutPanel, "printerMessageOperationTableLayoutPanel");
            this.printerMessageOperationTableLayoutPanel.Controls.Add(this.printerMessageOperationLabel, 0, 0);
            this.printerMessageOperationTableLayoutPanel.Controls.Add(this.printerMessageOperationComboBox, 0, 1);
            this.printerMessageOperationTableLayoutPanel.Name = "printerMessageOperationTableLayoutPanel";
            // 
            // printerMessageOperationLabel
            // 
            resources.ApplyResources(this.printerMessageOperationLabel, "printerMessageOperationLabel");
            this.printerMessageOperationLabel.Name = "printerMessageOperationLabel";
            // 
            // printerMessageOperationComboBox
            // 
            resources.ApplyResources(this.printerMessageOperationComboBox, "printerMessageOperationComboBox");
            this.printerMessageOperationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printerMessageOperationComboBox.DropDownWidth = 420;
            this.printerMessageOperationComboBox.FormattingEnabled = true;
            this.printerMessageOperationComboBox.Items.AddRange(new object[] {
            resources.GetString("printerMessageOperationComboBox.Items"),
            resources.GetString("printerMessageOperationComboBox.Items1")});
            this.printerMessageOperationComboBox.Name = "printerMessageOperationComboBox";
            this.printerMessageOperationComboBox.Sorted = true;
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
            // printDataIDTableLayoutPanel
            // 
            resources.ApplyResources(this.printDataIDTableLayoutPanel, "printDataIDTableLayoutPanel");
            this.printDataIDTableLayoutPanel.Controls.Add(this.printDataIDLabel, 0, 0);
            this.printDataIDTableLayoutPanel.Controls.Add(this.selectedDataIdsComboBox, 0, 1);
            this.printDataIDTableLayoutPanel.Name = "printDataIDTableLayoutPanel";
            // 
            // printDataIDLabel
            // 
            resources.ApplyResources(this.printDataIDLabel, "printDataIDLabel");
            this.printDataIDLabel.Name = "printDataIDLabel";
            // 
            // selectedDataIdsComboBox
            // 
            resources.ApplyResources(this.selectedDataIdsComboBox, "selectedDataIdsComboBox");
            this.selectedDataIdsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectedDataIdsComboBox.FormattingEnabled = true;
            this.selectedDataIdsComboBox.Name = "selectedDataIdsComboBox";
            // 
            // filterTableLayoutPanel
            // 
            resources.ApplyResources(this.filterTableLayoutPanel, "filterTableLayoutPanel");
            this.filterTableLayoutPanel.Controls.Add(this.filterColumnComboBox, 0, 0);
            this.filterTableLayoutPanel.Controls.Add(this.applyFilterButton, 2, 0);
            this.filterTableLayoutPanel.Controls.Add(this.selectAllButton, 3, 0);
            this.filterTableLayoutPanel.Controls.Add(this.selectNoneButton, 4, 0);
            this.filterTableLayoutPanel.Controls.Add(this.filterTextBox, 1, 0);
            this.filterTableLayoutPanel.Name = "filterTableLayoutPanel";
            // 
            // filterColumnComboBox
            // 
            resources.ApplyResources(this.filterColumnComboBox, "filterColumnComboBox");
            this.filterColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterColumnComboBox.DropDownWidth = 120;
            this.filterColumnComboBox.FormattingEnabled = true;
            this.filterColumnComboBox.Name = "filterColumnComboBox";
            this.filterColumnComboBox.SelectedIndexChanged += new System.EventHandler(this.filterColumnComboBox_SelectedIndexChanged);
            // 
            // applyFilterButton
            // 
            resources.ApplyResources(this.applyFilterButton, "applyFilterButton");
            this.applyFilterButton.Name = "applyFilterButton";
            this.applyFilterButton.UseVisualStyleBackColor = true;
            this.applyFilterButton.Click += new System.EventHandler(this.applyFilterButton_Click);
            // 
            // selectAllButton
            // 
            resources.ApplyResources(this.selectAllButton, "selectAllButton");
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // selectNoneButton
            // 
            resources.ApplyResources(this.selectNoneButton, "selectNoneButton");
            this.selectNoneButton.Name = "selectNoneButton";
            this.selectNoneButton.UseVisualStyleBackColor = true;
            this.selectNoneButton.Click += new System.EventHandler(this.selectNoneButton_Click);
            // 
            // filterTextBox
            // 
            resources.ApplyResources(this.filterTextBox, "filterTextBox");
            this.filterTextBox.Name = "filterTextBox";
            this.filterTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.filterTextBox_KeyPress);
            // 
            // DBDataIdSelectorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DBDataIdSelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DBDataIdSelectorForm_Load);
            this.Shown += new System.EventHandler(this.DBDataIdSelectorForm_Shown);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.printerMessageOperationTableLayoutPanel.ResumeLayout(false);
            this.printDataIDTableLayoutPanel.ResumeLayout(false);
            this.filterTableLayoutPanel.ResumeLayout(false);
            this.filterTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.Label dataIdLabel;
        private System.Windows.Forms.ListView dataIdListView;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ImageList dataIdImageList;
        private System.Windows.Forms.Label printDataIDLabel;
        private System.Windows.Forms.ComboBox selectedDataIdsComboBox;
        private System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.Button selectNoneButton;
        private System.Windows.Forms.TableLayoutPanel printDataIDTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel filterTableLayoutPanel;
        private System.Windows.Forms.Button applyFilterButton;
        private System.Windows.Forms.TextBox filterTextBox;
        private System.Windows.Forms.TableLayoutPanel printerMessageOperationTableLayoutPanel;
        private System.Windows.Forms.Label printerMessageOperationLabel;
        private System.Windows.Forms.ComboBox printerMessageOperationComboBox;
        private System.Windows.Forms.ComboBox filterColumnComboBox;
    }
}

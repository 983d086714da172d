namespace NorleRio.Orion.UIDbMessageServer
{
    partial class JFWListForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JFWListForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.jfwListLabel = new System.Windows.Forms.Label();
            this.jfwListView = new System.Windows.Forms.ListView();
            this.enabledColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.printerColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.folderColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.jfwImageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.editButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.optionPanel = new System.Windows.Forms.Panel();
            this.retriesLabel = new System.Windows.Forms.Label();
            this.retriesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.threadCountLabel = new System.Windows.Forms.Label();
            this.threadCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.checkExistingFileCheckBox = new System.Windows.Forms.CheckBox();
            this.printerInFileCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.optionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.threadCountNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.jfwListLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.jfwListView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.optionPanel, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // jfwListLabel
            // 
            resources.ApplyResources(this.jfwListLabel, "jfwListLabel");
            this.jfwListLabel.Name = "jfwListLabel";
            // 
            // jfwListView
            // 
            this.jfwListView.CheckBoxes = true;
            this.jfwListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.enabledColumnHeader,
            this.printerColumnHeader,
            this.folderColumnHeader});
            resources.ApplyResources(this.jfwListView, "jfwListView");
            this.jfwListView.FullRowSelect = true;
            this.jfwListView.HideSelection = false;
            this.jfwListView.MultiSelect = false;
            this.jfwListView.Name = "jfwListView";
            this.jfwListView.StateImageList = this.jfwImageList;
            this.jfwListView.UseCompatibleStateImageBehavior = false;
            this.jfwListView.View = System.Windows.Forms.View.Details;
            this.jfwListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.jfwListView_ItemChecked);
            this.jfwListView.SelectedIndexChanged += new System.EventHandler(this.jfwListView_SelectedIndexChanged);
            // 
            // enabledColumnHeader
            // 
            resources.ApplyResources(this.enabledColumnHeader, "enabledColumnHeader");
            // 
            // printerColumnHeader
            // 
            resources.ApplyResources(this.printerColumnHeader, "printerColumnHeader");
            // 
            // folderColumnHeader
            // 
            resources.ApplyResources(this.folderColumnHeader, "folderColumnHeader");
            // 
            // jfwImageList
            // 
            this.jfwImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("jfwImageList.ImageStream")));
            this.jfwImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.jfwImageList.Images.SetKeyName(0, "uncheckedbox.png");
            this.jfwImageList.Images.SetKeyName(1, "checked");
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.editButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cancelButton, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.okButton, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.deleteButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.addButton, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // editButton
            // 
            resources.ApplyResources(this.editButton, "editButton");
            this.editButton.Name = "editButton";
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // optionPanel
            // 
            this.optionPanel.Controls.Add(this.retriesLabel);
            this.optionPanel.Controls.Add(this.retriesNumericUpDown);
            this.optionPanel.Controls.Add(this.threadCountLabel);
            this.optionPanel.Controls.Add(this.threadCountNumericUpDown);
            this.optionPanel.Controls.Add(this.checkExistingFileCheckBox);
            this.optionPanel.Controls.Add(this.printerInFileCheckBox);
            resources.ApplyResources(this.optionPanel, "optionPanel");
            this.optionPanel.Name = "optionPanel";
            // 
            // retriesLabel
            // 
            resources.ApplyResources(this.retriesLabel, "retriesLabel");
            this.retriesLabel.Name = "retriesLabel";
            // 
            // retriesNumericUpDown
            // 
            resources.ApplyResources(this.retriesNumericUpDown, "retriesNumericUpDown");
            this.retriesNumericUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.retriesNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.retriesNumericUpDown.Name = "retriesNumericUpDown";
            this.retriesNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // threadCountLabel
            // 
            resources.ApplyResources(this.threadCountLabel, "threadCountLabel");
            this.threadCountLabel.Name = "threadCountLabel";
            // 
            // threadCountNumericUpDown
            // 
            resources.ApplyResources(this.threadCountNumericUpDown, "threadCountNumericUpDown");
            this.threadCountNumericUpDown.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.threadCountNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.threadCountNumericUpDown.Name = "threadCountNumericUpDown";
            this.threadCountNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkExistingFileCheckBox
            // 
            resources.ApplyResources(this.checkExistingFileCheckBox, "checkExistingFileCheckBox");
            this.checkExistingFileCheckBox.Name = "checkExistingFileCheckBox";
            this.checkExistingFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // printerInFileCheckBox
            // 
            resources.ApplyResources(this.printerInFileCheckBox, "printerInFileCheckBox");
            this.printerInFileCheckBox.Name = "printerInFileCheckBox";
            this.printerInFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // JFWListForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JFWListForm";
            this.Load += new System.EventHandler(this.JFWListForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.optionPanel.ResumeLayout(false);
            this.optionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.threadCountNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label jfwListLabel;
        private System.Windows.Forms.ListView jfwListView;
        private System.Windows.Forms.CheckBox printerInFileCheckBox;
        private System.Windows.Forms.ColumnHeader enabledColumnHeader;
        private System.Windows.Forms.ColumnHeader folderColumnHeader;
        private System.Windows.Forms.ColumnHeader printerColumnHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.CheckBox checkExistingFileCheckBox;
        private System.Windows.Forms.Panel optionPanel;
        private System.Windows.Forms.ImageList jfwImageList;
        private System.Windows.Forms.Button editButton;
        private System.Windows.Forms.Label threadCountLabel;
        private System.Windows.Forms.NumericUpDown threadCountNumericUpDown;
        private System.Windows.Forms.Label retriesLabel;
        private System.Windows.Forms.NumericUpDown retriesNumericUpDown;
    }
}

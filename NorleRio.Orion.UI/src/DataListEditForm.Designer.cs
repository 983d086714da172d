namespace NorleRio.Orion.UI
{
    partial class DataListEditForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataListEditForm));
            this.dataListBox = new System.Windows.Forms.ListBox();
            this.dataTextBox = new System.Windows.Forms.TextBox();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.clearAllButton = new System.Windows.Forms.Button();
            this.allowInputCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.valueAddedLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.sortAscButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.sortDesButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataListBox
            // 
            resources.ApplyResources(this.dataListBox, "dataListBox");
            this.dataListBox.Name = "dataListBox";
            this.tableLayoutPanel1.SetRowSpan(this.dataListBox, 8);
            this.dataListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.dataListBox.SelectedIndexChanged += new System.EventHandler(this.dataListBox_SelectedIndexChanged);
            // 
            // dataTextBox
            // 
            resources.ApplyResources(this.dataTextBox, "dataTextBox");
            this.dataTextBox.Name = "dataTextBox";
            this.dataTextBox.TextChanged += new System.EventHandler(this.dataTextBox_TextChanged);
            this.dataTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataTextBox_KeyPress);
            // 
            // moveUpButton
            // 
            resources.ApplyResources(this.moveUpButton, "moveUpButton");
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // moveDownButton
            // 
            resources.ApplyResources(this.moveDownButton, "moveDownButton");
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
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
            // importButton
            // 
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // clearAllButton
            // 
            resources.ApplyResources(this.clearAllButton, "clearAllButton");
            this.clearAllButton.Name = "clearAllButton";
            this.clearAllButton.UseVisualStyleBackColor = true;
            this.clearAllButton.Click += new System.EventHandler(this.clearAllButton_Click);
            // 
            // allowInputCheckBox
            // 
            resources.ApplyResources(this.allowInputCheckBox, "allowInputCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this.allowInputCheckBox, 2);
            this.allowInputCheckBox.Name = "allowInputCheckBox";
            this.allowInputCheckBox.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.valueAddedLabel, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.cancelButton, 1, 11);
            this.tableLayoutPanel1.Controls.Add(this.addButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.dataListBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.allowInputCheckBox, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.deleteButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.moveDownButton, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.importButton, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.moveUpButton, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.dataTextBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.clearAllButton, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.sortAscButton, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.okButton, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.sortDesButton, 1, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // valueAddedLabel
            // 
            resources.ApplyResources(this.valueAddedLabel, "valueAddedLabel");
            this.valueAddedLabel.Name = "valueAddedLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // sortAscButton
            // 
            resources.ApplyResources(this.sortAscButton, "sortAscButton");
            this.sortAscButton.Name = "sortAscButton";
            this.sortAscButton.UseVisualStyleBackColor = true;
            this.sortAscButton.Click += new System.EventHandler(this.sortAscButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // sortDesButton
            // 
            resources.ApplyResources(this.sortDesButton, "sortDesButton");
            this.sortDesButton.Name = "sortDesButton";
            this.sortDesButton.UseVisualStyleBackColor = true;
            this.sortDesButton.Click += new System.EventHandler(this.sortDesButton_Click);
            // 
            // DataListEditForm
            // 
            this.AcceptButton = this.addButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataListEditForm";
            this.Load += new System.EventHandler(this.DataListEditForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox dataListBox;
        private System.Windows.Forms.TextBox dataTextBox;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.Button clearAllButton;
        private System.Windows.Forms.CheckBox allowInputCheckBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button sortAscButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button sortDesButton;
        private System.Windows.Forms.Label valueAddedLabel;
    }
}

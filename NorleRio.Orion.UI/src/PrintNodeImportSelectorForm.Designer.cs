namespace NorleRio.Orion.UI
{
    partial class PrintNodeImportSelectorForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintNodeImportSelectorForm));
            this.mainTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.printNodeTreeView = new System.Windows.Forms.TreeView();
            this.selectPrintNodeLabel = new System.Windows.Forms.Label();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.optionPanel = new System.Windows.Forms.Panel();
            this.clearCheckBox = new System.Windows.Forms.CheckBox();
            this.printerCheckBox = new System.Windows.Forms.CheckBox();
            this.mainTableLayout.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.optionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            resources.ApplyResources(this.mainTableLayout, "mainTableLayout");
            this.mainTableLayout.Controls.Add(this.printNodeTreeView, 0, 1);
            this.mainTableLayout.Controls.Add(this.selectPrintNodeLabel, 0, 0);
            this.mainTableLayout.Controls.Add(this.buttonTableLayoutPanel, 0, 3);
            this.mainTableLayout.Controls.Add(this.optionPanel, 0, 2);
            this.mainTableLayout.Name = "mainTableLayout";
            // 
            // printNodeTreeView
            // 
            this.printNodeTreeView.CheckBoxes = true;
            resources.ApplyResources(this.printNodeTreeView, "printNodeTreeView");
            this.printNodeTreeView.FullRowSelect = true;
            this.printNodeTreeView.ItemHeight = 20;
            this.printNodeTreeView.Name = "printNodeTreeView";
            this.printNodeTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.printNodeTreeView_AfterCheck);
            // 
            // selectPrintNodeLabel
            // 
            resources.ApplyResources(this.selectPrintNodeLabel, "selectPrintNodeLabel");
            this.selectPrintNodeLabel.Name = "selectPrintNodeLabel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 2, 0);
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
            // optionPanel
            // 
            this.optionPanel.Controls.Add(this.clearCheckBox);
            this.optionPanel.Controls.Add(this.printerCheckBox);
            resources.ApplyResources(this.optionPanel, "optionPanel");
            this.optionPanel.Name = "optionPanel";
            // 
            // clearCheckBox
            // 
            resources.ApplyResources(this.clearCheckBox, "clearCheckBox");
            this.clearCheckBox.Name = "clearCheckBox";
            this.clearCheckBox.UseVisualStyleBackColor = true;
            // 
            // printerCheckBox
            // 
            resources.ApplyResources(this.printerCheckBox, "printerCheckBox");
            this.printerCheckBox.Name = "printerCheckBox";
            this.printerCheckBox.UseVisualStyleBackColor = true;
            // 
            // PrintNodeImportSelectorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayout);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintNodeImportSelectorForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PrintNodeImportSelectorForm_Load);
            this.mainTableLayout.ResumeLayout(false);
            this.mainTableLayout.PerformLayout();
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.optionPanel.ResumeLayout(false);
            this.optionPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayout;
        private System.Windows.Forms.TreeView printNodeTreeView;
        private System.Windows.Forms.Label selectPrintNodeLabel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Panel optionPanel;
        private System.Windows.Forms.CheckBox printerCheckBox;
        private System.Windows.Forms.CheckBox clearCheckBox;
    }
}

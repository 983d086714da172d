namespace NorleRio.Orion.UI
{
    partial class PrinterSysIDEditorForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSysIDEditorForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.sysID4TextBox = new System.Windows.Forms.TextBox();
            this.sysID3TextBox = new System.Windows.Forms.TextBox();
            this.sysID2TextBox = new System.Windows.Forms.TextBox();
            this.sysID4Label = new System.Windows.Forms.Label();
            this.sysID2Label = new System.Windows.Forms.Label();
            this.sysID3Label = new System.Windows.Forms.Label();
            this.sysID1TextBox = new System.Windows.Forms.TextBox();
            this.sysID1Label = new System.Windows.Forms.Label();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.mainTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.sysID4TextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.sysID3TextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.sysID2TextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.sysID4Label, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.sysID2Label, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.sysID3Label, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.sysID1TextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.sysID1Label, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // sysID4TextBox
            // 
            resources.ApplyResources(this.sysID4TextBox, "sysID4TextBox");
            this.sysID4TextBox.Name = "sysID4TextBox";
            // 
            // sysID3TextBox
            // 
            resources.ApplyResources(this.sysID3TextBox, "sysID3TextBox");
            this.sysID3TextBox.Name = "sysID3TextBox";
            // 
            // sysID2TextBox
            // 
            resources.ApplyResources(this.sysID2TextBox, "sysID2TextBox");
            this.sysID2TextBox.Name = "sysID2TextBox";
            // 
            // sysID4Label
            // 
            this.sysID4Label.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sysID4Label, "sysID4Label");
            this.sysID4Label.Name = "sysID4Label";
            // 
            // sysID2Label
            // 
            this.sysID2Label.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sysID2Label, "sysID2Label");
            this.sysID2Label.Name = "sysID2Label";
            // 
            // sysID3Label
            // 
            this.sysID3Label.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sysID3Label, "sysID3Label");
            this.sysID3Label.Name = "sysID3Label";
            // 
            // sysID1TextBox
            // 
            resources.ApplyResources(this.sysID1TextBox, "sysID1TextBox");
            this.sysID1TextBox.Name = "sysID1TextBox";
            // 
            // sysID1Label
            // 
            this.sysID1Label.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.sysID1Label, "sysID1Label");
            this.sysID1Label.Name = "sysID1Label";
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
            // PrinterSysIDEditorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSysIDEditorForm";
            this.Load += new System.EventHandler(this.PrinterSysIDEditorForm_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox sysID1TextBox;
        private System.Windows.Forms.Label sysID1Label;
        private System.Windows.Forms.TextBox sysID4TextBox;
        private System.Windows.Forms.TextBox sysID3TextBox;
        private System.Windows.Forms.TextBox sysID2TextBox;
        private System.Windows.Forms.Label sysID4Label;
        private System.Windows.Forms.Label sysID2Label;
        private System.Windows.Forms.Label sysID3Label;
    }
}

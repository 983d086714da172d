namespace NorleRio.Orion.UI {
    partial class DataSourceVoicePickCodeGeneratorChildForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceVoicePickCodeGeneratorChildForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBox_BatchLotCode = new System.Windows.Forms.TextBox();
            this.textBox_Date = new System.Windows.Forms.TextBox();
            this.label_GTINNumber = new System.Windows.Forms.Label();
            this.textBox_GTINNumber = new System.Windows.Forms.TextBox();
            this.label_Date = new System.Windows.Forms.Label();
            this.label_VoicePickCode = new System.Windows.Forms.Label();
            this.label_BatchLotCode = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label_VoicePickCodeSmall = new System.Windows.Forms.Label();
            this.label_VoicePickCodeLarge = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.textBox_BatchLotCode, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.textBox_Date, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.label_GTINNumber, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.textBox_GTINNumber, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.label_Date, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.label_VoicePickCode, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.label_BatchLotCode, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 1, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // textBox_BatchLotCode
            // 
            resources.ApplyResources(this.textBox_BatchLotCode, "textBox_BatchLotCode");
            this.textBox_BatchLotCode.Name = "textBox_BatchLotCode";
            // 
            // textBox_Date
            // 
            resources.ApplyResources(this.textBox_Date, "textBox_Date");
            this.textBox_Date.Name = "textBox_Date";
            // 
            // label_GTINNumber
            // 
            resources.ApplyResources(this.label_GTINNumber, "label_GTINNumber");
            this.label_GTINNumber.Name = "label_GTINNumber";
            // 
            // textBox_GTINNumber
            // 
            resources.ApplyResources(this.textBox_GTINNumber, "textBox_GTINNumber");
            this.textBox_GTINNumber.Name = "textBox_GTINNumber";
            // 
            // label_Date
            // 
            resources.ApplyResources(this.label_Date, "label_Date");
            this.label_Date.Name = "label_Date";
            // 
            // label_VoicePickCode
            // 
            resources.ApplyResources(this.label_VoicePickCode, "label_VoicePickCode");
            this.label_VoicePickCode.Name = "label_VoicePickCode";
            // 
            // label_BatchLotCode
            // 
            resources.ApplyResources(this.label_BatchLotCode, "label_BatchLotCode");
            this.label_BatchLotCode.Name = "label_BatchLotCode";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label_VoicePickCodeSmall, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label_VoicePickCodeLarge, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label_VoicePickCodeSmall
            // 
            resources.ApplyResources(this.label_VoicePickCodeSmall, "label_VoicePickCodeSmall");
            this.label_VoicePickCodeSmall.Name = "label_VoicePickCodeSmall";
            // 
            // label_VoicePickCodeLarge
            // 
            resources.ApplyResources(this.label_VoicePickCodeLarge, "label_VoicePickCodeLarge");
            this.label_VoicePickCodeLarge.Name = "label_VoicePickCodeLarge";
            // 
            // DataSourceVoicePickCodeGeneratorChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DataSourceVoicePickCodeGeneratorChildForm";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TextBox textBox_BatchLotCode;
        private System.Windows.Forms.TextBox textBox_Date;
        private System.Windows.Forms.Label label_GTINNumber;
        private System.Windows.Forms.TextBox textBox_GTINNumber;
        private System.Windows.Forms.Label label_Date;
        private System.Windows.Forms.Label label_VoicePickCode;
        private System.Windows.Forms.Label label_BatchLotCode;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label_VoicePickCodeSmall;
        private System.Windows.Forms.Label label_VoicePickCodeLarge;
    }
}

namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterSetting_CIJMaintenance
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSetting_CIJMaintenance));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.longTermShutDownCleanButton = new System.Windows.Forms.Button();
            this.emptyTubesButton = new System.Windows.Forms.Button();
            this.addSolventButton = new System.Windows.Forms.Button();
            this.detectViscosityButton = new System.Windows.Forms.Button();
            this.shortTermShutDownCleanButton = new System.Windows.Forms.Button();
            this.consumptionInfoButton = new System.Windows.Forms.Button();
            this.statusPanel = new System.Windows.Forms.Panel();
            this.getstatusTimer = new System.Windows.Forms.Timer(this.components);
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.buttonTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.statusPanel, 0, 1);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.longTermShutDownCleanButton, 0, 2);
            this.buttonTableLayoutPanel.Controls.Add(this.emptyTubesButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.addSolventButton, 1, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.detectViscosityButton, 0, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.shortTermShutDownCleanButton, 1, 1);
            this.buttonTableLayoutPanel.Controls.Add(this.consumptionInfoButton, 2, 2);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // longTermShutDownCleanButton
            // 
            this.buttonTableLayoutPanel.SetColumnSpan(this.longTermShutDownCleanButton, 2);
            resources.ApplyResources(this.longTermShutDownCleanButton, "longTermShutDownCleanButton");
            this.longTermShutDownCleanButton.Name = "longTermShutDownCleanButton";
            this.longTermShutDownCleanButton.UseVisualStyleBackColor = true;
            this.longTermShutDownCleanButton.Click += new System.EventHandler(this.longTermShutDownCleanButton_Click);
            // 
            // emptyTubesButton
            // 
            resources.ApplyResources(this.emptyTubesButton, "emptyTubesButton");
            this.emptyTubesButton.Name = "emptyTubesButton";
            this.emptyTubesButton.UseVisualStyleBackColor = true;
            this.emptyTubesButton.Click += new System.EventHandler(this.emptyTubesButton_Click);
            // 
            // addSolventButton
            // 
            resources.ApplyResources(this.addSolventButton, "addSolventButton");
            this.addSolventButton.Name = "addSolventButton";
            this.addSolventButton.UseVisualStyleBackColor = true;
            this.addSolventButton.Click += new System.EventHandler(this.addSolventButton_Click);
            // 
            // detectViscosityButton
            // 
            resources.ApplyResources(this.detectViscosityButton, "detectViscosityButton");
            this.detectViscosityButton.Name = "detectViscosityButton";
            this.detectViscosityButton.UseVisualStyleBackColor = true;
            this.detectViscosityButton.Click += new System.EventHandler(this.detectViscosityButton_Click);
            // 
            // shortTermShutDownCleanButton
            // 
            resources.ApplyResources(this.shortTermShutDownCleanButton, "shortTermShutDownCleanButton");
            this.shortTermShutDownCleanButton.Name = "shortTermShutDownCleanButton";
            this.shortTermShutDownCleanButton.UseVisualStyleBackColor = true;
            this.shortTermShutDownCleanButton.Click += new System.EventHandler(this.shortTermShutDownCleanButton_Click);
            // 
            // consumptionInfoButton
            // 
            resources.ApplyResources(this.consumptionInfoButton, "consumptionInfoButton");
            this.consumptionInfoButton.Name = "consumptionInfoButton";
            this.consumptionInfoButton.UseVisualStyleBackColor = true;
            this.consumptionInfoButton.Click += new System.EventHandler(this.consumptionInfoButton_Click);
            // 
            // statusPanel
            // 
            resources.ApplyResources(this.statusPanel, "statusPanel");
            this.statusPanel.Name = "statusPanel";
            // 
            // getstatusTimer
            // 
            this.getstatusTimer.Interval = 3000;
            this.getstatusTimer.Tick += new System.EventHandler(this.getstatusTimer_Tick);
            // 
            // PrinterSetting_CIJMaintenance
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "PrinterSetting_CIJMaintenance";
            this.Load += new System.EventHandler(this.PrinterSetting_CIJMaintenance_Load);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.Button emptyTubesButton;
        private System.Windows.Forms.Button consumptionInfoButton;
        private System.Windows.Forms.Button addSolventButton;
        private System.Windows.Forms.Button detectViscosityButton;
        private System.Windows.Forms.Panel statusPanel;
        private System.Windows.Forms.Timer getstatusTimer;
        private System.Windows.Forms.Button shortTermShutDownCleanButton;
        private System.Windows.Forms.Button longTermShutDownCleanButton;
    }
}

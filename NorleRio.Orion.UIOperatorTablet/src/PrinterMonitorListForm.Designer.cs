namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterMonitorListForm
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
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.setOpModetoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.syncDateTimeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.startPrintToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.stopPrintToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomOutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomOriginalToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.autoDataToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomInToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.selectAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.selectNoneToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printersFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.mainTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mainToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(40, 40);
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripButton,
            this.toolStripSeparator1,
            this.setOpModetoolStripButton,
            this.syncDateTimeToolStripButton,
            this.startPrintToolStripButton,
            this.stopPrintToolStripButton,
            this.autoDataToolStripButton,
            this.toolStripSeparator2,
            this.selectAllToolStripButton,
            this.selectNoneToolStripButton,
            this.zoomOutToolStripButton,
            this.zoomOriginalToolStripButton,
            this.zoomInToolStripButton,
            this.toolStripSeparator3});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(784, 47);
            this.mainToolStrip.TabIndex = 0;
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_refresh;
            this.refreshToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.refreshToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Size = new System.Drawing.Size(44, 44);
            this.refreshToolStripButton.Text = "Refresh All";
            this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 47);
            // 
            // setOpModetoolStripButton
            // 
            this.setOpModetoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setOpModetoolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_opmode;
            this.setOpModetoolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.setOpModetoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setOpModetoolStripButton.Name = "setOpModetoolStripButton";
            this.setOpModetoolStripButton.Size = new System.Drawing.Size(44, 44);
            this.setOpModetoolStripButton.Text = "Turn On/Off Printer Operator Mode";
            this.setOpModetoolStripButton.Click += new System.EventHandler(this.setOpModetoolStripButton_Click);
            // 
            // syncDateTimeToolStripButton
            // 
            this.syncDateTimeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.syncDateTimeToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_datetime;
            this.syncDateTimeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.syncDateTimeToolStripButton.Name = "syncDateTimeToolStripButton";
            this.syncDateTimeToolStripButton.Size = new System.Drawing.Size(44, 44);
            this.syncDateTimeToolStripButton.Text = "Sync. Printer Date/Time";
            this.syncDateTimeToolStripButton.Click += new System.EventHandler(this.syncDateTimeToolStripButton_Click);
            // 
            // startPrintToolStripButton
            // 
            this.startPrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.startPrintToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_start;
            this.startPrintToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.startPrintToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.startPrintToolStripButton.Name = "startPrintToolStripButton";
            this.startPrintToolStripButton.Size = new System.Drawing.Size(44, 44);
            this.startPrintToolStripButton.Text = "Start Printing";
            this.startPrintToolStripButton.Click += new System.EventHandler(this.startPrintToolStripButton_Click);
            // 
            // stopPrintToolStripButton
            // 
            this.stopPrintToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stopPrintToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_stop;
            this.stopPrintToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.stopPrintToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stopPrintToolStripButton.Name = "stopPrintToolStripButton";
            this.stopPrintToolStripButton.Size = new System.Drawing.Size(44, 44);
            this.stopPrintToolStripButton.Text = "Stop Printing";
            this.stopPrintToolStripButton.Click += new System.EventHandler(this.stopPrintToolStripButton_Click);
            // 
            // zoomOutToolStripButton
            // 
            this.zoomOutToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomOutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOutToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.L_ZoomOut32;
            this.zoomOutToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.zoomOutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomOutToolStripButton.Name = "zoomOutToolStripButton";
            this.zoomOutToolStripButton.Size = new System.Drawing.Size(36, 44);
            this.zoomOutToolStripButton.Text = "Zoom Out";
            this.zoomOutToolStripButton.Click += new System.EventHandler(this.zoomOutToolStripButton_Click);
            // 
            // zoomOriginalToolStripButton
            // 
            this.zoomOriginalToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomOriginalToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOriginalToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.L_ZoomOrig32;
            this.zoomOriginalToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.zoomOriginalToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomOriginalToolStripButton.Name = "zoomOriginalToolStripButton";
            this.zoomOriginalToolStripButton.Size = new System.Drawing.Size(36, 44);
            this.zoomOriginalToolStripButton.Text = "Reset Zoom Level";
            this.zoomOriginalToolStripButton.Click += new System.EventHandler(this.zoomOriginalToolStripButton_Click);
            // 
            // autoDataToolStripButton
            // 
            this.autoDataToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.autoDataToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_autodata;
            this.autoDataToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.autoDataToolStripButton.Name = "autoDataToolStripButton";
            this.autoDataToolStripButton.Size = new System.Drawing.Size(44, 44);
            this.autoDataToolStripButton.Text = "Send Auto Data";
            this.autoDataToolStripButton.Click += new System.EventHandler(this.autoDataToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 47);
            // 
            // zoomInToolStripButton
            // 
            this.zoomInToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.zoomInToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomInToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.L_ZoomIn32;
            this.zoomInToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.zoomInToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomInToolStripButton.Name = "zoomInToolStripButton";
            this.zoomInToolStripButton.Size = new System.Drawing.Size(36, 44);
            this.zoomInToolStripButton.Text = "Zoom In";
            this.zoomInToolStripButton.Click += new System.EventHandler(this.zoomInToolStripButton_Click);
            // 
            // selectAllToolStripButton
            // 
            this.selectAllToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.SelectAll_24;
            this.selectAllToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectAllToolStripButton.Margin = new System.Windows.Forms.Padding(5);
            this.selectAllToolStripButton.Name = "selectAllToolStripButton";
            this.selectAllToolStripButton.Size = new System.Drawing.Size(83, 37);
            this.selectAllToolStripButton.Text = "Select All";
            this.selectAllToolStripButton.ToolTipText = "Select All Printers";
            this.selectAllToolStripButton.Click += new System.EventHandler(this.selectAllToolStripButton_Click);
            // 
            // selectNoneToolStripButton
            // 
            this.selectNoneToolStripButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.SelectNone_24;
            this.selectNoneToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectNoneToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectNoneToolStripButton.Margin = new System.Windows.Forms.Padding(5);
            this.selectNoneToolStripButton.Name = "selectNoneToolStripButton";
            this.selectNoneToolStripButton.Size = new System.Drawing.Size(98, 37);
            this.selectNoneToolStripButton.Text = "Select None";
            this.selectNoneToolStripButton.Click += new System.EventHandler(this.selectNoneToolStripButton_Click);
            // 
            // printersFlowLayoutPanel
            // 
            this.printersFlowLayoutPanel.AutoScroll = true;
            this.printersFlowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.printersFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printersFlowLayoutPanel.Location = new System.Drawing.Point(0, 47);
            this.printersFlowLayoutPanel.Name = "printersFlowLayoutPanel";
            this.printersFlowLayoutPanel.Size = new System.Drawing.Size(784, 427);
            this.printersFlowLayoutPanel.TabIndex = 1;
            // 
            // mainTimer
            // 
            this.mainTimer.Interval = 2000;
            this.mainTimer.Tick += new System.EventHandler(this.mainTimer_Tick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 47);
            // 
            // PrinterMonitorListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 474);
            this.Controls.Add(this.printersFlowLayoutPanel);
            this.Controls.Add(this.mainToolStrip);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "PrinterMonitorListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Printers Status Monitor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterMonitorListForm_FormClosed);
            this.Load += new System.EventHandler(this.PrinterMonitorListForm_Load);
            this.Shown += new System.EventHandler(this.PrinterMonitorListForm_Shown);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.FlowLayoutPanel printersFlowLayoutPanel;
        private System.Windows.Forms.Timer mainTimer;
        private System.Windows.Forms.ToolStripButton startPrintToolStripButton;
        private System.Windows.Forms.ToolStripButton stopPrintToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton refreshToolStripButton;
        private System.Windows.Forms.ToolStripButton zoomOutToolStripButton;
        private System.Windows.Forms.ToolStripButton zoomInToolStripButton;
        private System.Windows.Forms.ToolStripButton selectAllToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton selectNoneToolStripButton;
        private System.Windows.Forms.ToolStripButton zoomOriginalToolStripButton;
        private System.Windows.Forms.ToolStripButton syncDateTimeToolStripButton;
        private System.Windows.Forms.ToolStripButton autoDataToolStripButton;
        private System.Windows.Forms.ToolStripButton setOpModetoolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    }
}

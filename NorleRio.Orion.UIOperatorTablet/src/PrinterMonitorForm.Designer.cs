namespace NorleRio.Orion.UIOperatorTablet
{
    partial class PrinterMonitorForm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterMonitorForm));
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.headTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.inkLevelHead1Label = new System.Windows.Forms.Label();
            this.head1TempLabel = new System.Windows.Forms.Label();
            this.inkLevelPercent1Label = new System.Windows.Forms.Label();
            this.inkLevel1ProgressBar = new System.Windows.Forms.ProgressBar();
            this.statusTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.commStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.printerStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.printingStatusLabel = new System.Windows.Forms.Label();
            this.datetimeLabel = new System.Windows.Forms.Label();
            this.opModePictureBox = new System.Windows.Forms.PictureBox();
            this.topTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.productionCounterLabel = new System.Windows.Forms.Label();
            this.messageNameLabel = new System.Windows.Forms.Label();
            this.printerIPLabel = new System.Windows.Forms.Label();
            this.snLabel = new System.Windows.Forms.Label();
            this.monitorCheckBox = new System.Windows.Forms.CheckBox();
            this.picturePanel = new System.Windows.Forms.Panel();
            this.userDataPictureBox = new System.Windows.Forms.PictureBox();
            this.printerStatusImageList = new System.Windows.Forms.ImageList(this.components);
            this.printerContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.seperator1ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.informationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.seperator2ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.startPrintingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopPrintingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncDateTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cpMaxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetInkLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setPrinterOperatorModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.seperator3ToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.startTabletOperatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pullDBServerMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainTableLayoutPanel.SuspendLayout();
            this.headTableLayoutPanel.SuspendLayout();
            this.statusTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opModePictureBox)).BeginInit();
            this.topTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userDataPictureBox)).BeginInit();
            this.printerContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(this.mainTableLayoutPanel, "mainTableLayoutPanel");
            this.mainTableLayoutPanel.Controls.Add(this.headTableLayoutPanel, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.statusTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.topTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // headTableLayoutPanel
            // 
            resources.ApplyResources(this.headTableLayoutPanel, "headTableLayoutPanel");
            this.headTableLayoutPanel.Controls.Add(this.inkLevelHead1Label, 0, 0);
            this.headTableLayoutPanel.Controls.Add(this.head1TempLabel, 3, 0);
            this.headTableLayoutPanel.Controls.Add(this.inkLevelPercent1Label, 2, 0);
            this.headTableLayoutPanel.Controls.Add(this.inkLevel1ProgressBar, 1, 0);
            this.headTableLayoutPanel.Name = "headTableLayoutPanel";
            // 
            // inkLevelHead1Label
            // 
            resources.ApplyResources(this.inkLevelHead1Label, "inkLevelHead1Label");
            this.inkLevelHead1Label.Name = "inkLevelHead1Label";
            // 
            // head1TempLabel
            // 
            resources.ApplyResources(this.head1TempLabel, "head1TempLabel");
            this.head1TempLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.head1TempLabel.Name = "head1TempLabel";
            // 
            // inkLevelPercent1Label
            // 
            resources.ApplyResources(this.inkLevelPercent1Label, "inkLevelPercent1Label");
            this.inkLevelPercent1Label.Name = "inkLevelPercent1Label";
            // 
            // inkLevel1ProgressBar
            // 
            resources.ApplyResources(this.inkLevel1ProgressBar, "inkLevel1ProgressBar");
            this.inkLevel1ProgressBar.Name = "inkLevel1ProgressBar";
            // 
            // statusTableLayoutPanel
            // 
            resources.ApplyResources(this.statusTableLayoutPanel, "statusTableLayoutPanel");
            this.statusTableLayoutPanel.Controls.Add(this.commStatusPictureBox, 0, 0);
            this.statusTableLayoutPanel.Controls.Add(this.printerStatusPictureBox, 0, 0);
            this.statusTableLayoutPanel.Controls.Add(this.printingStatusLabel, 4, 0);
            this.statusTableLayoutPanel.Controls.Add(this.datetimeLabel, 2, 0);
            this.statusTableLayoutPanel.Controls.Add(this.opModePictureBox, 3, 0);
            this.statusTableLayoutPanel.Name = "statusTableLayoutPanel";
            // 
            // commStatusPictureBox
            // 
            resources.ApplyResources(this.commStatusPictureBox, "commStatusPictureBox");
            this.commStatusPictureBox.Name = "commStatusPictureBox";
            this.commStatusPictureBox.TabStop = false;
            this.commStatusPictureBox.Click += new System.EventHandler(this.commStatusPictureBox_Click);
            // 
            // printerStatusPictureBox
            // 
            resources.ApplyResources(this.printerStatusPictureBox, "printerStatusPictureBox");
            this.printerStatusPictureBox.Name = "printerStatusPictureBox";
            this.printerStatusPictureBox.TabStop = false;
            this.printerStatusPictureBox.Click += new System.EventHandler(this.printerStatusPictureBox_Click);
            // 
            // printingStatusLabel
            // 
            resources.ApplyResources(this.printingStatusLabel, "printingStatusLabel");
            this.printingStatusLabel.ForeColor = System.Drawing.Color.White;
            this.printingStatusLabel.Name = "printingStatusLabel";
            this.printingStatusLabel.Click += new System.EventHandler(this.printingStatusLabel_Click);
            this.printingStatusLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.printingStatusLabel_Paint);
            // 
            // datetimeLabel
            // 
            resources.ApplyResources(this.datetimeLabel, "datetimeLabel");
            this.datetimeLabel.Name = "datetimeLabel";
            this.datetimeLabel.Click += new System.EventHandler(this.datetimeLabel_Click);
            // 
            // opModePictureBox
            // 
            resources.ApplyResources(this.opModePictureBox, "opModePictureBox");
            this.opModePictureBox.Name = "opModePictureBox";
            this.opModePictureBox.TabStop = false;
            this.opModePictureBox.Click += new System.EventHandler(this.opModePictureBox_Click);
            // 
            // topTableLayoutPanel
            // 
            resources.ApplyResources(this.topTableLayoutPanel, "topTableLayoutPanel");
            this.topTableLayoutPanel.Controls.Add(this.productionCounterLabel, 3, 2);
            this.topTableLayoutPanel.Controls.Add(this.messageNameLabel, 0, 2);
            this.topTableLayoutPanel.Controls.Add(this.printerIPLabel, 3, 0);
            this.topTableLayoutPanel.Controls.Add(this.snLabel, 1, 0);
            this.topTableLayoutPanel.Controls.Add(this.monitorCheckBox, 0, 0);
            this.topTableLayoutPanel.Controls.Add(this.picturePanel, 0, 1);
            this.topTableLayoutPanel.Controls.Add(this.userDataPictureBox, 2, 2);
            this.topTableLayoutPanel.Name = "topTableLayoutPanel";
            // 
            // productionCounterLabel
            // 
            resources.ApplyResources(this.productionCounterLabel, "productionCounterLabel");
            this.productionCounterLabel.Name = "productionCounterLabel";
            // 
            // messageNameLabel
            // 
            this.messageNameLabel.AutoEllipsis = true;
            this.topTableLayoutPanel.SetColumnSpan(this.messageNameLabel, 2);
            resources.ApplyResources(this.messageNameLabel, "messageNameLabel");
            this.messageNameLabel.Name = "messageNameLabel";
            this.messageNameLabel.Click += new System.EventHandler(this.messageNameLabel_Click);
            // 
            // printerIPLabel
            // 
            resources.ApplyResources(this.printerIPLabel, "printerIPLabel");
            this.printerIPLabel.Name = "printerIPLabel";
            this.printerIPLabel.Click += new System.EventHandler(this.printerIPLabel_Click);
            // 
            // snLabel
            // 
            this.snLabel.AutoEllipsis = true;
            resources.ApplyResources(this.snLabel, "snLabel");
            this.topTableLayoutPanel.SetColumnSpan(this.snLabel, 2);
            this.snLabel.Name = "snLabel";
            this.snLabel.Click += new System.EventHandler(this.snLabel_Click);
            // 
            // monitorCheckBox
            // 
            resources.ApplyResources(this.monitorCheckBox, "monitorCheckBox");
            this.monitorCheckBox.Name = "monitorCheckBox";
            this.monitorCheckBox.UseVisualStyleBackColor = true;
            this.monitorCheckBox.CheckedChanged += new System.EventHandler(this.monitorCheckBox_CheckedChanged);
            // 
            // picturePanel
            // 
            resources.ApplyResources(this.picturePanel, "picturePanel");
            this.topTableLayoutPanel.SetColumnSpan(this.picturePanel, 4);
            this.picturePanel.Name = "picturePanel";
            this.picturePanel.Click += new System.EventHandler(this.picturePanel_Click);
            this.picturePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.picturePanel_Paint);
            // 
            // userDataPictureBox
            // 
            resources.ApplyResources(this.userDataPictureBox, "userDataPictureBox");
            this.userDataPictureBox.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_user_data;
            this.userDataPictureBox.Name = "userDataPictureBox";
            this.userDataPictureBox.TabStop = false;
            this.userDataPictureBox.Click += new System.EventHandler(this.userDataPictureBox_Click);
            // 
            // printerStatusImageList
            // 
            this.printerStatusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("printerStatusImageList.ImageStream")));
            this.printerStatusImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.printerStatusImageList.Images.SetKeyName(0, "virtualPrinter");
            this.printerStatusImageList.Images.SetKeyName(1, "connected");
            this.printerStatusImageList.Images.SetKeyName(2, "offline");
            this.printerStatusImageList.Images.SetKeyName(3, "online");
            this.printerStatusImageList.Images.SetKeyName(4, "requesting");
            // 
            // printerContextMenuStrip
            // 
            this.printerContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.printerContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.seperator1ToolStripMenuItem,
            this.informationToolStripMenuItem,
            this.seperator2ToolStripMenuItem,
            this.startPrintingToolStripMenuItem,
            this.stopPrintingToolStripMenuItem,
            this.syncDateTimeToolStripMenuItem,
            this.resetInkLevelToolStripMenuItem,
            this.cpMaxToolStripMenuItem,
            this.setPrinterOperatorModeToolStripMenuItem,
            this.seperator3ToolStripMenuItem,
            this.startTabletOperatorToolStripMenuItem,
            this.pullDBServerMessageToolStripMenuItem,
            this.userDataToolStripMenuItem});
            this.printerContextMenuStrip.Name = "printerContextMenuStrip";
            resources.ApplyResources(this.printerContextMenuStrip, "printerContextMenuStrip");
            this.printerContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.printerContextMenuStrip_Opening);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_refresh;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // seperator1ToolStripMenuItem
            // 
            this.seperator1ToolStripMenuItem.Name = "seperator1ToolStripMenuItem";
            resources.ApplyResources(this.seperator1ToolStripMenuItem, "seperator1ToolStripMenuItem");
            // 
            // informationToolStripMenuItem
            // 
            this.informationToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_info;
            this.informationToolStripMenuItem.Name = "informationToolStripMenuItem";
            resources.ApplyResources(this.informationToolStripMenuItem, "informationToolStripMenuItem");
            this.informationToolStripMenuItem.Click += new System.EventHandler(this.informationToolStripMenuItem_Click);
            // 
            // seperator2ToolStripMenuItem
            // 
            this.seperator2ToolStripMenuItem.Name = "seperator2ToolStripMenuItem";
            resources.ApplyResources(this.seperator2ToolStripMenuItem, "seperator2ToolStripMenuItem");
            // 
            // startPrintingToolStripMenuItem
            // 
            this.startPrintingToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_start;
            this.startPrintingToolStripMenuItem.Name = "startPrintingToolStripMenuItem";
            resources.ApplyResources(this.startPrintingToolStripMenuItem, "startPrintingToolStripMenuItem");
            this.startPrintingToolStripMenuItem.Click += new System.EventHandler(this.startPrintingToolStripMenuItem_Click);
            // 
            // stopPrintingToolStripMenuItem
            // 
            this.stopPrintingToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_stop;
            this.stopPrintingToolStripMenuItem.Name = "stopPrintingToolStripMenuItem";
            resources.ApplyResources(this.stopPrintingToolStripMenuItem, "stopPrintingToolStripMenuItem");
            this.stopPrintingToolStripMenuItem.Click += new System.EventHandler(this.stopPrintingToolStripMenuItem_Click);
            // 
            // syncDateTimeToolStripMenuItem
            // 
            this.syncDateTimeToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_datetime;
            this.syncDateTimeToolStripMenuItem.Name = "syncDateTimeToolStripMenuItem";
            resources.ApplyResources(this.syncDateTimeToolStripMenuItem, "syncDateTimeToolStripMenuItem");
            this.syncDateTimeToolStripMenuItem.Click += new System.EventHandler(this.syncDateTimeToolStripMenuItem_Click);
            // 
            // cpMaxToolStripMenuItem
            // 
            this.cpMaxToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_cpmax;
            this.cpMaxToolStripMenuItem.Name = "cpMaxToolStripMenuItem";
            resources.ApplyResources(this.cpMaxToolStripMenuItem, "cpMaxToolStripMenuItem");
            this.cpMaxToolStripMenuItem.Click += new System.EventHandler(this.cpMaxToolStripMenuItem_Click);
            // 
            // resetInkLevelToolStripMenuItem
            // 
            this.resetInkLevelToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.settingicon_resetinklevelp;
            this.resetInkLevelToolStripMenuItem.Name = "resetInkLevelToolStripMenuItem";
            resources.ApplyResources(this.resetInkLevelToolStripMenuItem, "resetInkLevelToolStripMenuItem");
            this.resetInkLevelToolStripMenuItem.Click += new System.EventHandler(this.resetInkLevelToolStripMenuItem_Click);
            // 
            // setPrinterOperatorModeToolStripMenuItem
            // 
            this.setPrinterOperatorModeToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_opmode;
            this.setPrinterOperatorModeToolStripMenuItem.Name = "setPrinterOperatorModeToolStripMenuItem";
            resources.ApplyResources(this.setPrinterOperatorModeToolStripMenuItem, "setPrinterOperatorModeToolStripMenuItem");
            this.setPrinterOperatorModeToolStripMenuItem.Click += new System.EventHandler(this.setPrinterOperatorModeToolStripMenuItem_Click);
            // 
            // seperator3ToolStripMenuItem
            // 
            this.seperator3ToolStripMenuItem.Name = "seperator3ToolStripMenuItem";
            resources.ApplyResources(this.seperator3ToolStripMenuItem, "seperator3ToolStripMenuItem");
            // 
            // startTabletOperatorToolStripMenuItem
            // 
            this.startTabletOperatorToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.L_OperatorMode_32;
            this.startTabletOperatorToolStripMenuItem.Name = "startTabletOperatorToolStripMenuItem";
            resources.ApplyResources(this.startTabletOperatorToolStripMenuItem, "startTabletOperatorToolStripMenuItem");
            this.startTabletOperatorToolStripMenuItem.Click += new System.EventHandler(this.startTabletOperatorToolStripMenuItem_Click);
            // 
            // pullDBServerMessageToolStripMenuItem
            // 
            this.pullDBServerMessageToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_dbmessage;
            this.pullDBServerMessageToolStripMenuItem.Name = "pullDBServerMessageToolStripMenuItem";
            resources.ApplyResources(this.pullDBServerMessageToolStripMenuItem, "pullDBServerMessageToolStripMenuItem");
            this.pullDBServerMessageToolStripMenuItem.Click += new System.EventHandler(this.pullDBServerMessageToolStripMenuItem_Click);
            // 
            // userDataToolStripMenuItem
            // 
            this.userDataToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_user_data;
            this.userDataToolStripMenuItem.Name = "userDataToolStripMenuItem";
            resources.ApplyResources(this.userDataToolStripMenuItem, "userDataToolStripMenuItem");
            this.userDataToolStripMenuItem.Click += new System.EventHandler(this.userDataToolStripMenuItem_Click);
            // 
            // PrinterMonitorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.printerContextMenuStrip;
            this.ControlBox = false;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PrinterMonitorForm";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrinterMonitorForm_FormClosed);
            this.Load += new System.EventHandler(this.PrinterMonitorForm_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GrayBorderControl_Paint);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.headTableLayoutPanel.ResumeLayout(false);
            this.statusTableLayoutPanel.ResumeLayout(false);
            this.statusTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opModePictureBox)).EndInit();
            this.topTableLayoutPanel.ResumeLayout(false);
            this.topTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userDataPictureBox)).EndInit();
            this.printerContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel headTableLayoutPanel;
        private System.Windows.Forms.Label head1TempLabel;
        private System.Windows.Forms.Label inkLevelPercent1Label;
        private System.Windows.Forms.ProgressBar inkLevel1ProgressBar;
        private System.Windows.Forms.TableLayoutPanel statusTableLayoutPanel;
        private System.Windows.Forms.Label printingStatusLabel;
        private System.Windows.Forms.Label datetimeLabel;
        private System.Windows.Forms.TableLayoutPanel topTableLayoutPanel;
        private System.Windows.Forms.Label productionCounterLabel;
        private System.Windows.Forms.Label messageNameLabel;
        private System.Windows.Forms.Label printerIPLabel;
        private System.Windows.Forms.Label snLabel;
        private System.Windows.Forms.CheckBox monitorCheckBox;
        private System.Windows.Forms.Panel picturePanel;
        private System.Windows.Forms.PictureBox commStatusPictureBox;
        private System.Windows.Forms.PictureBox printerStatusPictureBox;
        private System.Windows.Forms.ImageList printerStatusImageList;
        private System.Windows.Forms.ContextMenuStrip printerContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem startPrintingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopPrintingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem informationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator seperator1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startTabletOperatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator seperator2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem syncDateTimeToolStripMenuItem;
        private System.Windows.Forms.PictureBox opModePictureBox;
        private System.Windows.Forms.ToolStripMenuItem setPrinterOperatorModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator seperator3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pullDBServerMessageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userDataToolStripMenuItem;
        private System.Windows.Forms.PictureBox userDataPictureBox;
        private System.Windows.Forms.Label inkLevelHead1Label;
        private System.Windows.Forms.ToolStripMenuItem cpMaxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetInkLevelToolStripMenuItem;



    }
}

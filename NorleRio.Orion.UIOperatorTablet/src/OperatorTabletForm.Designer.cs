namespace NorleRio.Orion.UIOperatorTablet
{
    partial class OperatorTabletForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                typeof(OperatorTabletForm)
            );
            mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            mainTabControl = new NorleRio.Orion.Utility.WizardPageTabControl();
            homeTabPage = new System.Windows.Forms.TabPage();
            homeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            messageInfoButtonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            alarmLogButton = new System.Windows.Forms.Button();
            jettingButtonPanel = new System.Windows.Forms.Panel();
            startJettingButton = new System.Windows.Forms.Button();
            stopJettingButton = new System.Windows.Forms.Button();
            messageInfoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            prodCounterLabel = new System.Windows.Forms.Label();
            messageLabel = new System.Windows.Forms.Label();
            printButtonPanel = new System.Windows.Forms.Panel();
            startPrintButton = new System.Windows.Forms.Button();
            startRepeatButton = new System.Windows.Forms.Button();
            stopPrintButton = new System.Windows.Forms.Button();
            stopRepeatButton = new System.Windows.Forms.Button();
            previewPanel = new NorleRio.Orion.UI.MouseWheelPanel();
            previewPictureBox = new System.Windows.Forms.PictureBox();
            previewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(
                this.components
            );
            saveBitmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            printBitmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            printerInfoLabel = new System.Windows.Forms.Label();
            inkLevelPanel = new System.Windows.Forms.Panel();
            zoomPanel = new System.Windows.Forms.Panel();
            substrateSizeCheckBox = new System.Windows.Forms.CheckBox();
            zoomFactorComboBox = new System.Windows.Forms.ComboBox();
            zoomOutButton = new System.Windows.Forms.Button();
            zoomFitButton = new System.Windows.Forms.Button();
            zoom100Button = new System.Windows.Forms.Button();
            zoomInButton = new System.Windows.Forms.Button();
            messageTabPage = new System.Windows.Forms.TabPage();
            messageTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            messageListView = new System.Windows.Forms.ListView();
            FileName = new System.Windows.Forms.ColumnHeader();
            UpdateTime = new System.Windows.Forms.ColumnHeader();
            FileSize = new System.Windows.Forms.ColumnHeader();
            messageImageList = new System.Windows.Forms.ImageList(this.components);
            messageButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            counterInfoButton = new System.Windows.Forms.Button();
            deleteMessageButton = new System.Windows.Forms.Button();
            updateConfigButton = new System.Windows.Forms.Button();
            exportMessageButton = new System.Windows.Forms.Button();
            importMessageButton = new System.Windows.Forms.Button();
            previewMessageButton = new System.Windows.Forms.Button();
            printMessageButton = new System.Windows.Forms.Button();
            filterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            filterTextBox = new System.Windows.Forms.TextBox();
            filterLabel = new System.Windows.Forms.Label();
            settingTabPage = new System.Windows.Forms.TabPage();
            settingListView = new System.Windows.Forms.ListView();
            settingImageList = new System.Windows.Forms.ImageList(this.components);
            buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            tabButtonPanel = new System.Windows.Forms.Panel();
            homeRadioButton = new System.Windows.Forms.RadioButton();
            messageRadioButton = new System.Windows.Forms.RadioButton();
            settingRadioButton = new System.Windows.Forms.RadioButton();
            commonButtonPanel = new System.Windows.Forms.Panel();
            selectPrinterButton = new System.Windows.Forms.Button();
            userDataButton = new System.Windows.Forms.Button();
            refreshButton = new System.Windows.Forms.Button();
            logoutButton = new System.Windows.Forms.Button();
            statusStrip = new System.Windows.Forms.StatusStrip();
            printerStatusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            communicationStatusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            communicationInfoToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            confirmOnFixToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            printerSNStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            datetimeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            operatorModeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            networkToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            spitModeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            languageDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            printingToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            printerStatusImageList = new System.Windows.Forms.ImageList(this.components);
            mainTimer = new System.Windows.Forms.Timer(this.components);
            halfSecondTimer = new System.Windows.Forms.Timer(this.components);
            messageContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(
                this.components
            );
            newMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            editMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            printMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            previewMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            deleteMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            messageSepToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            exportMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            importMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            mainTableLayoutPanel.SuspendLayout();
            mainTabControl.SuspendLayout();
            homeTabPage.SuspendLayout();
            homeTableLayoutPanel.SuspendLayout();
            messageInfoButtonTableLayoutPanel.SuspendLayout();
            jettingButtonPanel.SuspendLayout();
            messageInfoTableLayoutPanel.SuspendLayout();
            printButtonPanel.SuspendLayout();
            previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(previewPictureBox)).BeginInit();
            previewContextMenuStrip.SuspendLayout();
            inkLevelPanel.SuspendLayout();
            zoomPanel.SuspendLayout();
            messageTabPage.SuspendLayout();
            messageTableLayoutPanel.SuspendLayout();
            messageButtonsTableLayoutPanel.SuspendLayout();
            filterTableLayoutPanel.SuspendLayout();
            settingTabPage.SuspendLayout();
            buttonTableLayoutPanel.SuspendLayout();
            tabButtonPanel.SuspendLayout();
            commonButtonPanel.SuspendLayout();
            statusStrip.SuspendLayout();
            messageContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            resources.ApplyResources(mainTableLayoutPanel, "mainTableLayoutPanel");
            mainTableLayoutPanel.Controls.Add(mainTabControl, 0, 0);
            mainTableLayoutPanel.Controls.Add(buttonTableLayoutPanel, 1, 0);
            mainTableLayoutPanel.Controls.Add(statusStrip, 0, 1);
            mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            // 
            // mainTabControl
            // 
            resources.ApplyResources(mainTabControl, "mainTabControl");
            mainTabControl.Controls.Add(homeTabPage);
            mainTabControl.Controls.Add(messageTabPage);
            mainTabControl.Controls.Add(settingTabPage);
            mainTabControl.Name = "mainTabControl";
            mainTabControl.SelectedIndex = 0;
            // 
            // homeTabPage
            // 
            resources.ApplyResources(homeTabPage, "homeTabPage");
            homeTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            homeTabPage.Controls.Add(homeTableLayoutPanel);
            homeTabPage.Name = "homeTabPage";
            homeTabPage.UseVisualStyleBackColor = true;
            // 
            // homeTableLayoutPanel
            // 
            resources.ApplyResources(homeTableLayoutPanel, "homeTableLayoutPanel");
            homeTableLayoutPanel.Controls.Add(messageInfoButtonTableLayoutPanel, 0, 2);
            homeTableLayoutPanel.Controls.Add(previewPanel, 0, 0);
            homeTableLayoutPanel.Controls.Add(inkLevelPanel, 0, 1);
            homeTableLayoutPanel.Name = "homeTableLayoutPanel";
            // 
            // messageInfoButtonTableLayoutPanel
            // 
            resources.ApplyResources(messageInfoButtonTableLayoutPanel, "messageInfoButtonTableLayoutPanel");
            messageInfoButtonTableLayoutPanel.Controls.Add(alarmLogButton, 1, 0);
            messageInfoButtonTableLayoutPanel.Controls.Add(jettingButtonPanel, 2, 0);
            messageInfoButtonTableLayoutPanel.Controls.Add(messageInfoTableLayoutPanel, 0, 0);
            messageInfoButtonTableLayoutPanel.Controls.Add(printButtonPanel, 3, 0);
            messageInfoButtonTableLayoutPanel.Name = "messageInfoButtonTableLayoutPanel";
            // 
            // alarmLogButton
            // 
            resources.ApplyResources(alarmLogButton, "alarmLogButton");
            alarmLogButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_alarmlog;
            alarmLogButton.Name = "alarmLogButton";
            alarmLogButton.UseVisualStyleBackColor = true;
            alarmLogButton.Click += new System.EventHandler(alarmLogButton_Click);
            // 
            // jettingButtonPanel
            // 
            jettingButtonPanel.Controls.Add(startJettingButton);
            jettingButtonPanel.Controls.Add(stopJettingButton);
            resources.ApplyResources(jettingButtonPanel, "jettingButtonPanel");
            jettingButtonPanel.Name = "jettingButtonPanel";
            // 
            // startJettingButton
            // 
            resources.ApplyResources(startJettingButton, "startJettingButton");
            startJettingButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_start_jetting;
            startJettingButton.Name = "startJettingButton";
            startJettingButton.UseVisualStyleBackColor = true;
            startJettingButton.Click += new System.EventHandler(startJettingButton_Click);
            // 
            // stopJettingButton
            // 
            resources.ApplyResources(stopJettingButton, "stopJettingButton");
            stopJettingButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_stop_jetting;
            stopJettingButton.Name = "stopJettingButton";
            stopJettingButton.UseVisualStyleBackColor = true;
            stopJettingButton.Click += new System.EventHandler(stopJettingButton_Click);
            // 
            // messageInfoTableLayoutPanel
            // 
            resources.ApplyResources(messageInfoTableLayoutPanel, "messageInfoTableLayoutPanel");
            messageInfoTableLayoutPanel.Controls.Add(prodCounterLabel, 0, 1);
            messageInfoTableLayoutPanel.Controls.Add(messageLabel, 0, 0);
            messageInfoTableLayoutPanel.Name = "messageInfoTableLayoutPanel";
            // 
            // prodCounterLabel
            // 
            prodCounterLabel.AutoEllipsis = true;
            resources.ApplyResources(prodCounterLabel, "prodCounterLabel");
            prodCounterLabel.BackColor = System.Drawing.Color.Transparent;
            prodCounterLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            prodCounterLabel.Name = "prodCounterLabel";
            prodCounterLabel.Click += new System.EventHandler(prodCounterLabel_Click);
            // 
            // messageLabel
            // 
            messageLabel.AutoEllipsis = true;
            resources.ApplyResources(messageLabel, "messageLabel");
            messageLabel.Name = "messageLabel";
            // 
            // printButtonPanel
            // 
            printButtonPanel.Controls.Add(startPrintButton);
            printButtonPanel.Controls.Add(startRepeatButton);
            printButtonPanel.Controls.Add(stopPrintButton);
            printButtonPanel.Controls.Add(stopRepeatButton);
            resources.ApplyResources(printButtonPanel, "printButtonPanel");
            printButtonPanel.Name = "printButtonPanel";
            // 
            // startPrintButton
            // 
            resources.ApplyResources(startPrintButton, "startPrintButton");
            startPrintButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_start;
            startPrintButton.Name = "startPrintButton";
            startPrintButton.UseVisualStyleBackColor = true;
            startPrintButton.Click += new System.EventHandler(startPrintButton_Click);
            // 
            // startRepeatButton
            // 
            resources.ApplyResources(startRepeatButton, "startRepeatButton");
            startRepeatButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_start_repeat;
            startRepeatButton.Name = "startRepeatButton";
            startRepeatButton.UseVisualStyleBackColor = true;
            startRepeatButton.Click += new System.EventHandler(startRepeatPrintButton_Click);
            // 
            // stopPrintButton
            // 
            resources.ApplyResources(stopPrintButton, "stopPrintButton");
            stopPrintButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_stop;
            stopPrintButton.Name = "stopPrintButton";
            stopPrintButton.UseVisualStyleBackColor = true;
            stopPrintButton.Click += new System.EventHandler(stopPrintButton_Click);
            // 
            // stopRepeatButton
            // 
            resources.ApplyResources(stopRepeatButton, "stopRepeatButton");
            stopRepeatButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_stop_repeat;
            stopRepeatButton.Name = "stopRepeatButton";
            stopRepeatButton.UseVisualStyleBackColor = true;
            stopRepeatButton.Click += new System.EventHandler(stopRepeatPrintButton_Click);
            // 
            // previewPanel
            // 
            resources.ApplyResources(previewPanel, "previewPanel");
            previewPanel.BackColor = System.Drawing.Color.Transparent;
            previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            previewPanel.Controls.Add(previewPictureBox);
            previewPanel.Controls.Add(printerInfoLabel);
            previewPanel.MaxZoomFactor = 2F;
            previewPanel.MinZoomFactor = 0.01F;
            previewPanel.Name = "previewPanel";
            previewPanel.ZoomFactor = 1F;
            previewPanel.ZoomStep = 0.1F;
            // 
            // previewPictureBox
            // 
            previewPictureBox.BackColor = System.Drawing.Color.White;
            previewPictureBox.ContextMenuStrip = previewContextMenuStrip;
            resources.ApplyResources(previewPictureBox, "previewPictureBox");
            previewPictureBox.Name = "previewPictureBox";
            previewPictureBox.TabStop = false;
            // 
            // previewContextMenuStrip
            // 
            previewContextMenuStrip.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[]
                {
                    saveBitmapToolStripMenuItem,
                    printBitmapToolStripMenuItem
                }
            );
            previewContextMenuStrip.Name = "previewContextMenuStrip";
            resources.ApplyResources(previewContextMenuStrip, "previewContextMenuStrip");
            previewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(
                previewContextMenuStrip_Opening
            );
            // 
            // saveBitmapToolStripMenuItem
            // 
            saveBitmapToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuDownloadBmp;
            resources.ApplyResources(saveBitmapToolStripMenuItem, "saveBitmapToolStripMenuItem");
            saveBitmapToolStripMenuItem.Name = "saveBitmapToolStripMenuItem";
            saveBitmapToolStripMenuItem.Click += new System.EventHandler(saveBitmapToolStripMenuItem_Click);
            // 
            // printBitmapToolStripMenuItem
            // 
            printBitmapToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuPrintBmp;
            resources.ApplyResources(printBitmapToolStripMenuItem, "printBitmapToolStripMenuItem");
            printBitmapToolStripMenuItem.Name = "printBitmapToolStripMenuItem";
            printBitmapToolStripMenuItem.Click += new System.EventHandler(printBitmapToolStripMenuItem_Click);
            // 
            // printerInfoLabel
            // 
            resources.ApplyResources(printerInfoLabel, "printerInfoLabel");
            printerInfoLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            printerInfoLabel.Name = "printerInfoLabel";
            // 
            // inkLevelPanel
            // 
            inkLevelPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            inkLevelPanel.Controls.Add(zoomPanel);
            resources.ApplyResources(inkLevelPanel, "inkLevelPanel");
            inkLevelPanel.Name = "inkLevelPanel";
            // 
            // zoomPanel
            // 
            zoomPanel.Controls.Add(substrateSizeCheckBox);
            zoomPanel.Controls.Add(zoomFactorComboBox);
            zoomPanel.Controls.Add(zoomOutButton);
            zoomPanel.Controls.Add(zoomFitButton);
            zoomPanel.Controls.Add(zoom100Button);
            zoomPanel.Controls.Add(zoomInButton);
            resources.ApplyResources(zoomPanel, "zoomPanel");
            zoomPanel.Name = "zoomPanel";
            // 
            // substrateSizeCheckBox
            // 
            resources.ApplyResources(substrateSizeCheckBox, "substrateSizeCheckBox");
            substrateSizeCheckBox.Name = "substrateSizeCheckBox";
            substrateSizeCheckBox.UseVisualStyleBackColor = true;
            substrateSizeCheckBox.CheckedChanged += new System.EventHandler(substrateSizeCheckBox_CheckedChanged);
            // 
            // zoomFactorComboBox
            // 
            zoomFactorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            zoomFactorComboBox.DropDownWidth = 300;
            resources.ApplyResources(zoomFactorComboBox, "zoomFactorComboBox");
            zoomFactorComboBox.FormattingEnabled = true;
            zoomFactorComboBox.Items.AddRange(
                new object[]
                {
                    resources.GetString("zoomFactorComboBox.Items"),
                    resources.GetString("zoomFactorComboBox.Items1"),
                    resources.GetString("zoomFactorComboBox.Items2"),
                    resources.GetString("zoomFactorComboBox.Items3"),
                    resources.GetString("zoomFactorComboBox.Items4"),
                    resources.GetString("zoomFactorComboBox.Items5"),
                    resources.GetString("zoomFactorComboBox.Items6"),
                    resources.GetString("zoomFactorComboBox.Items7")
                }
            );
            zoomFactorComboBox.Name = "zoomFactorComboBox";
            zoomFactorComboBox.SelectedIndexChanged += new System.EventHandler(zoomFactorComboBox_SelectedIndexChanged);
            // 
            // zoomOutButton
            // 
            zoomOutButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_zoom_out;
            resources.ApplyResources(zoomOutButton, "zoomOutButton");
            zoomOutButton.Name = "zoomOutButton";
            zoomOutButton.UseVisualStyleBackColor = true;
            zoomOutButton.Click += new System.EventHandler(zoomOutButton_Click);
            // 
            // zoomFitButton
            // 
            zoomFitButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_zoom_fit;
            resources.ApplyResources(zoomFitButton, "zoomFitButton");
            zoomFitButton.Name = "zoomFitButton";
            zoomFitButton.UseVisualStyleBackColor = true;
            zoomFitButton.Click += new System.EventHandler(zoomFitButton_Click);
            // 
            // zoom100Button
            // 
            zoom100Button.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_zoom_original;
            resources.ApplyResources(zoom100Button, "zoom100Button");
            zoom100Button.Name = "zoom100Button";
            zoom100Button.UseVisualStyleBackColor = true;
            zoom100Button.Click += new System.EventHandler(zoom100Button_Click);
            // 
            // zoomInButton
            // 
            zoomInButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_zoom_in;
            resources.ApplyResources(zoomInButton, "zoomInButton");
            zoomInButton.Name = "zoomInButton";
            zoomInButton.UseVisualStyleBackColor = true;
            zoomInButton.Click += new System.EventHandler(zoomInButton_Click);
            // 
            // messageTabPage
            // 
            messageTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            messageTabPage.Controls.Add(messageTableLayoutPanel);
            resources.ApplyResources(messageTabPage, "messageTabPage");
            messageTabPage.Name = "messageTabPage";
            messageTabPage.UseVisualStyleBackColor = true;
            // 
            // messageTableLayoutPanel
            // 
            resources.ApplyResources(messageTableLayoutPanel, "messageTableLayoutPanel");
            messageTableLayoutPanel.Controls.Add(messageListView, 0, 1);
            messageTableLayoutPanel.Controls.Add(messageButtonsTableLayoutPanel, 0, 2);
            messageTableLayoutPanel.Controls.Add(filterTableLayoutPanel, 0, 0);
            messageTableLayoutPanel.Name = "messageTableLayoutPanel";
            // 
            // messageListView
            // 
            messageListView.Columns.AddRange(
                new System.Windows.Forms.ColumnHeader[] { FileName, UpdateTime, FileSize }
            );
            resources.ApplyResources(messageListView, "messageListView");
            messageListView.FullRowSelect = true;
            messageListView.HideSelection = false;
            messageListView.MultiSelect = false;
            messageListView.Name = "messageListView";
            messageListView.ShowGroups = false;
            messageListView.SmallImageList = messageImageList;
            messageListView.UseCompatibleStateImageBehavior = false;
            messageListView.View = System.Windows.Forms.View.Details;
            messageListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(
                messageListView_ColumnClick
            );
            messageListView.SelectedIndexChanged += new System.EventHandler(
                messageListView_SelectedIndexChanged
            );
            messageListView.SizeChanged += new System.EventHandler(messageListView_SizeChanged);
            messageListView.DoubleClick += new System.EventHandler(messageListView_DoubleClick);
            messageListView.MouseUp += new System.Windows.Forms.MouseEventHandler(
                messageListView_MouseUp
            );
            // 
            // FileName
            // 
            resources.ApplyResources(FileName, "FileName");
            // 
            // UpdateTime
            // 
            resources.ApplyResources(UpdateTime, "UpdateTime");
            // 
            // FileSize
            // 
            resources.ApplyResources(FileSize, "FileSize");
            // 
            // messageImageList
            // 
            messageImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject(
                "messageImageList.ImageStream"
            );
            messageImageList.TransparentColor = System.Drawing.Color.Transparent;
            messageImageList.Images.SetKeyName(0, "printing");
            // 
            // messageButtonsTableLayoutPanel
            // 
            resources.ApplyResources(messageButtonsTableLayoutPanel, "messageButtonsTableLayoutPanel");
            messageButtonsTableLayoutPanel.Controls.Add(counterInfoButton, 4, 0);
            messageButtonsTableLayoutPanel.Controls.Add(deleteMessageButton, 3, 0);
            messageButtonsTableLayoutPanel.Controls.Add(updateConfigButton, 5, 0);
            messageButtonsTableLayoutPanel.Controls.Add(exportMessageButton, 0, 0);
            messageButtonsTableLayoutPanel.Controls.Add(importMessageButton, 1, 0);
            messageButtonsTableLayoutPanel.Controls.Add(previewMessageButton, 2, 0);
            messageButtonsTableLayoutPanel.Controls.Add(printMessageButton, 6, 0);
            messageButtonsTableLayoutPanel.Name = "messageButtonsTableLayoutPanel";
            // 
            // counterInfoButton
            // 
            resources.ApplyResources(counterInfoButton, "counterInfoButton");
            counterInfoButton.Name = "counterInfoButton";
            counterInfoButton.UseVisualStyleBackColor = true;
            counterInfoButton.Click += new System.EventHandler(counterInfoButton_Click);
            // 
            // deleteMessageButton
            // 
            resources.ApplyResources(deleteMessageButton, "deleteMessageButton");
            deleteMessageButton.Name = "deleteMessageButton";
            deleteMessageButton.UseVisualStyleBackColor = true;
            deleteMessageButton.Click += new System.EventHandler(deleteMessageButton_Click);
            // 
            // updateConfigButton
            // 
            resources.ApplyResources(updateConfigButton, "updateConfigButton");
            updateConfigButton.Name = "updateConfigButton";
            updateConfigButton.UseVisualStyleBackColor = true;
            updateConfigButton.Click += new System.EventHandler(updateConfigButton_Click);
            // 
            // exportMessageButton
            // 
            resources.ApplyResources(exportMessageButton, "exportMessageButton");
            exportMessageButton.Name = "exportMessageButton";
            exportMessageButton.UseVisualStyleBackColor = true;
            exportMessageButton.Click += new System.EventHandler(exportMessageButton_Click);
            // 
            // importMessageButton
            // 
            resources.ApplyResources(importMessageButton, "importMessageButton");
            importMessageButton.Name = "importMessageButton";
            importMessageButton.UseVisualStyleBackColor = true;
            importMessageButton.Click += new System.EventHandler(importMessageButton_Click);
            // 
            // previewMessageButton
            // 
            resources.ApplyResources(previewMessageButton, "previewMessageButton");
            previewMessageButton.Name = "previewMessageButton";
            previewMessageButton.UseVisualStyleBackColor = true;
            previewMessageButton.Click += new System.EventHandler(previewMessageButton_Click);
            // 
            // printMessageButton
            // 
            resources.ApplyResources(printMessageButton, "printMessageButton");
            printMessageButton.ImageList = messageImageList;
            printMessageButton.Name = "printMessageButton";
            printMessageButton.UseVisualStyleBackColor = true;
            printMessageButton.Click += new System.EventHandler(printMessageButton_Click);
            // 
            // filterTableLayoutPanel
            // 
            resources.ApplyResources(filterTableLayoutPanel, "filterTableLayoutPanel");
            filterTableLayoutPanel.Controls.Add(filterTextBox, 1, 0);
            filterTableLayoutPanel.Controls.Add(filterLabel, 0, 0);
            filterTableLayoutPanel.Name = "filterTableLayoutPanel";
            // 
            // filterTextBox
            // 
            resources.ApplyResources(filterTextBox, "filterTextBox");
            filterTextBox.Name = "filterTextBox";
            filterTextBox.TextChanged += new System.EventHandler(filterTextBox_TextChanged);
            // 
            // filterLabel
            // 
            resources.ApplyResources(filterLabel, "filterLabel");
            filterLabel.Name = "filterLabel";
            // 
            // settingTabPage
            // 
            settingTabPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            settingTabPage.Controls.Add(settingListView);
            resources.ApplyResources(settingTabPage, "settingTabPage");
            settingTabPage.Name = "settingTabPage";
            settingTabPage.UseVisualStyleBackColor = true;
            // 
            // settingListView
            // 
            settingListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            settingListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(settingListView, "settingListView");
            settingListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            settingListView.HideSelection = false;
            settingListView.LargeImageList = settingImageList;
            settingListView.MultiSelect = false;
            settingListView.Name = "settingListView";
            settingListView.TileSize = new System.Drawing.Size(120, 120);
            settingListView.UseCompatibleStateImageBehavior = false;
            settingListView.ItemActivate += new System.EventHandler(settingListView_ItemActivate);
            // 
            // settingImageList
            // 
            settingImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(settingImageList, "settingImageList");
            settingImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buttonTableLayoutPanel
            // 
            resources.ApplyResources(buttonTableLayoutPanel, "buttonTableLayoutPanel");
            buttonTableLayoutPanel.Controls.Add(tabButtonPanel, 0, 0);
            buttonTableLayoutPanel.Controls.Add(commonButtonPanel, 0, 2);
            buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // tabButtonPanel
            // 
            tabButtonPanel.Controls.Add(homeRadioButton);
            tabButtonPanel.Controls.Add(messageRadioButton);
            tabButtonPanel.Controls.Add(settingRadioButton);
            resources.ApplyResources(tabButtonPanel, "tabButtonPanel");
            tabButtonPanel.Name = "tabButtonPanel";
            // 
            // homeRadioButton
            // 
            resources.ApplyResources(homeRadioButton, "homeRadioButton");
            homeRadioButton.AutoCheck = false;
            homeRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_home;
            homeRadioButton.Name = "homeRadioButton";
            homeRadioButton.UseVisualStyleBackColor = true;
            homeRadioButton.Click += new System.EventHandler(navigatorRadioButton_Clicked);
            // 
            // messageRadioButton
            // 
            resources.ApplyResources(messageRadioButton, "messageRadioButton");
            messageRadioButton.AutoCheck = false;
            messageRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_message;
            messageRadioButton.Name = "messageRadioButton";
            messageRadioButton.UseVisualStyleBackColor = true;
            messageRadioButton.Click += new System.EventHandler(navigatorRadioButton_Clicked);
            // 
            // settingRadioButton
            // 
            resources.ApplyResources(settingRadioButton, "settingRadioButton");
            settingRadioButton.AutoCheck = false;
            settingRadioButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_setting;
            settingRadioButton.Name = "settingRadioButton";
            settingRadioButton.UseVisualStyleBackColor = true;
            settingRadioButton.Click += new System.EventHandler(navigatorRadioButton_Clicked);
            // 
            // commonButtonPanel
            // 
            commonButtonPanel.Controls.Add(selectPrinterButton);
            commonButtonPanel.Controls.Add(userDataButton);
            commonButtonPanel.Controls.Add(refreshButton);
            commonButtonPanel.Controls.Add(logoutButton);
            resources.ApplyResources(commonButtonPanel, "commonButtonPanel");
            commonButtonPanel.Name = "commonButtonPanel";
            // 
            // selectPrinterButton
            // 
            resources.ApplyResources(selectPrinterButton, "selectPrinterButton");
            selectPrinterButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_select_printer;
            selectPrinterButton.Name = "selectPrinterButton";
            selectPrinterButton.UseVisualStyleBackColor = true;
            selectPrinterButton.Click += new System.EventHandler(selectPrinterButton_Click);
            // 
            // userDataButton
            // 
            resources.ApplyResources(userDataButton, "userDataButton");
            userDataButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_user_data;
            userDataButton.Name = "userDataButton";
            userDataButton.UseVisualStyleBackColor = true;
            userDataButton.Click += new System.EventHandler(userDataButton_Click);
            // 
            // refreshButton
            // 
            resources.ApplyResources(refreshButton, "refreshButton");
            refreshButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_refresh;
            refreshButton.Name = "refreshButton";
            refreshButton.UseVisualStyleBackColor = true;
            refreshButton.Click += new System.EventHandler(refreshButton_Click);
            // 
            // logoutButton
            // 
            resources.ApplyResources(logoutButton, "logoutButton");
            logoutButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.button_logoff;
            logoutButton.Name = "logoutButton";
            logoutButton.UseVisualStyleBackColor = true;
            logoutButton.Click += new System.EventHandler(logoutButton_Click);
            // 
            // statusStrip
            // 
            resources.ApplyResources(statusStrip, "statusStrip");
            mainTableLayoutPanel.SetColumnSpan(statusStrip, 2);
            statusStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            statusStrip.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[]
                {
                    printerStatusToolStripStatusLabel,
                    communicationStatusToolStripStatusLabel,
                    communicationInfoToolStripStatusLabel,
                    confirmOnFixToolStripSplitButton,
                    printerSNStripStatusLabel,
                    datetimeToolStripStatusLabel,
                    operatorModeToolStripStatusLabel,
                    networkToolStripStatusLabel,
                    spitModeToolStripStatusLabel,
                    languageDropDownButton,
                    printingToolStripStatusLabel
                }
            );
            statusStrip.Name = "statusStrip";
            statusStrip.SizingGrip = false;
            // 
            // printerStatusToolStripStatusLabel
            // 
            resources.ApplyResources(printerStatusToolStripStatusLabel, "printerStatusToolStripStatusLabel");
            printerStatusToolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            printerStatusToolStripStatusLabel.Name = "printerStatusToolStripStatusLabel";
            printerStatusToolStripStatusLabel.Click += new System.EventHandler(printerStatusToolStripStatusLabel_Click);
            // 
            // communicationStatusToolStripStatusLabel
            // 
            resources.ApplyResources(communicationStatusToolStripStatusLabel, "communicationStatusToolStripStatusLabel");
            communicationStatusToolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            communicationStatusToolStripStatusLabel.Name = "communicationStatusToolStripStatusLabel";
            communicationStatusToolStripStatusLabel.Click += new System.EventHandler(communicationStatusToolStripStatusLabel_Click);
            // 
            // communicationInfoToolStripStatusLabel
            // 
            communicationInfoToolStripStatusLabel.AutoToolTip = true;
            communicationInfoToolStripStatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(communicationInfoToolStripStatusLabel, "communicationInfoToolStripStatusLabel");
            communicationInfoToolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            communicationInfoToolStripStatusLabel.Name = "communicationInfoToolStripStatusLabel";
            communicationInfoToolStripStatusLabel.Spring = true;
            // 
            // confirmOnFixToolStripSplitButton
            // 
            confirmOnFixToolStripSplitButton.ForeColor = System.Drawing.SystemColors.ControlText;
            confirmOnFixToolStripSplitButton.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.printer_repair;
            resources.ApplyResources(confirmOnFixToolStripSplitButton, "confirmOnFixToolStripSplitButton");
            confirmOnFixToolStripSplitButton.Name = "confirmOnFixToolStripSplitButton";
            confirmOnFixToolStripSplitButton.ButtonClick += new System.EventHandler(confirmOnFixToolStripSplitButton_ButtonClick);
            confirmOnFixToolStripSplitButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(confirmOnFixToolStripSplitButton_DropDownItemClicked);
            // 
            // printerSNStripStatusLabel
            // 
            printerSNStripStatusLabel.BorderSides =
                System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            printerSNStripStatusLabel.DisplayStyle =
                System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(printerSNStripStatusLabel, "printerSNStripStatusLabel");
            printerSNStripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            printerSNStripStatusLabel.Name = "printerSNStripStatusLabel";
            printerSNStripStatusLabel.Click += new System.EventHandler(printerSNStripStatusLabel_Click);
            // 
            // datetimeToolStripStatusLabel
            // 
            datetimeToolStripStatusLabel.BorderSides =
                System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            datetimeToolStripStatusLabel.DisplayStyle =
                System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(datetimeToolStripStatusLabel, "datetimeToolStripStatusLabel");
            datetimeToolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            datetimeToolStripStatusLabel.Name = "datetimeToolStripStatusLabel";
            datetimeToolStripStatusLabel.Click += new System.EventHandler(datetimeToolStripStatusLabel_Click);
            // 
            // operatorModeToolStripStatusLabel
            // 
            resources.ApplyResources(operatorModeToolStripStatusLabel, "operatorModeToolStripStatusLabel");
            operatorModeToolStripStatusLabel.BorderSides =
                System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            operatorModeToolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            operatorModeToolStripStatusLabel.Name = "operatorModeToolStripStatusLabel";
            operatorModeToolStripStatusLabel.Click += new System.EventHandler(operatorModeToolStripStatusLabel_Click);
            // 
            // networkToolStripStatusLabel
            // 
            resources.ApplyResources(networkToolStripStatusLabel, "networkToolStripStatusLabel");
            networkToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            networkToolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            networkToolStripStatusLabel.Name = "networkToolStripStatusLabel";
            // 
            // spitModeToolStripStatusLabel
            // 
            resources.ApplyResources(spitModeToolStripStatusLabel, "spitModeToolStripStatusLabel");
            spitModeToolStripStatusLabel.BorderSides =
                System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            spitModeToolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            spitModeToolStripStatusLabel.Name = "spitModeToolStripStatusLabel";
            // 
            // languageDropDownButton
            // 
            languageDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(languageDropDownButton, "languageDropDownButton");
            languageDropDownButton.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            languageDropDownButton.Name = "languageDropDownButton";
            languageDropDownButton.ShowDropDownArrow = false;
            languageDropDownButton.DropDownItemClicked +=
                new System.Windows.Forms.ToolStripItemClickedEventHandler(
                    languageDropDownButton_DropDownItemClicked
            );
            // 
            // printingToolStripStatusLabel
            // 
            resources.ApplyResources(printingToolStripStatusLabel, "printingToolStripStatusLabel");
            printingToolStripStatusLabel.BackColor = System.Drawing.Color.Green;
            printingToolStripStatusLabel.BorderSides =
                System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            printingToolStripStatusLabel.BorderStyle =
                System.Windows.Forms.Border3DStyle.SunkenInner;
            printingToolStripStatusLabel.ForeColor = System.Drawing.Color.White;
            printingToolStripStatusLabel.Margin = new System.Windows.Forms.Padding(0);
            printingToolStripStatusLabel.Name = "printingToolStripStatusLabel";
            // 
            // printerStatusImageList
            // 
            printerStatusImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject(
                "printerStatusImageList.ImageStream"
            );
            printerStatusImageList.TransparentColor = System.Drawing.Color.Transparent;
            printerStatusImageList.Images.SetKeyName(0, IMGKEY_CONNECTED);
            printerStatusImageList.Images.SetKeyName(1, IMGKEY_CONNECTING);
            printerStatusImageList.Images.SetKeyName(2, IMGKEY_DISCONNECTED);
            printerStatusImageList.Images.SetKeyName(3, "request_idle");
            printerStatusImageList.Images.SetKeyName(4, IMGKEY_REQUESTING);
            printerStatusImageList.Images.SetKeyName(5, IMGKEY_REQUEST_ERROR);
            printerStatusImageList.Images.SetKeyName(6, IMGKEY_REQUEST_INFO);
            printerStatusImageList.Images.SetKeyName(7, "alarmdata");
            // 
            // mainTimer
            // 
            mainTimer.Tick += new System.EventHandler(mainTimer_Tick);
            // 
            // halfSecondTimer
            // 
            halfSecondTimer.Interval = 500;
            halfSecondTimer.Tick += new System.EventHandler(halfSecondTimer_Tick);
            // 
            // messageContextMenuStrip
            // 
            messageContextMenuStrip.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[]
                {
                    newMessageToolStripMenuItem,
                    editMessageToolStripMenuItem,
                    printMessageToolStripMenuItem,
                    previewMessageToolStripMenuItem,
                    deleteMessageToolStripMenuItem,
                    messageSepToolStripMenuItem,
                    exportMessageToolStripMenuItem,
                    importMessageToolStripMenuItem
                }
            );
            messageContextMenuStrip.Name = "messageContextMenuStrip";
            resources.ApplyResources(messageContextMenuStrip, "messageContextMenuStrip");
            // 
            // newMessageToolStripMenuItem
            // 
            newMessageToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuNewMessage;
            resources.ApplyResources(newMessageToolStripMenuItem, "newMessageToolStripMenuItem");
            newMessageToolStripMenuItem.Name = "newMessageToolStripMenuItem";
            newMessageToolStripMenuItem.Click += new System.EventHandler(newMessageToolStripMenuItem_Click);
            // 
            // editMessageToolStripMenuItem
            // 
            editMessageToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuEditMessage;
            resources.ApplyResources(editMessageToolStripMenuItem, "editMessageToolStripMenuItem");
            editMessageToolStripMenuItem.Name = "editMessageToolStripMenuItem";
            editMessageToolStripMenuItem.Click += new System.EventHandler(editMesageToolStripMenuItem_Click);
            // 
            // printMessageToolStripMenuItem
            // 
            printMessageToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuPrintBmp;
            resources.ApplyResources(printMessageToolStripMenuItem, "printMessageToolStripMenuItem");
            printMessageToolStripMenuItem.Name = "printMessageToolStripMenuItem";
            printMessageToolStripMenuItem.Click += new System.EventHandler(printMessageToolStripMenuItem_Click);
            // 
            // previewMessageToolStripMenuItem
            // 
            previewMessageToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuPreviewMessage;
            resources.ApplyResources(previewMessageToolStripMenuItem, "previewMessageToolStripMenuItem");
            previewMessageToolStripMenuItem.Name = "previewMessageToolStripMenuItem";
            previewMessageToolStripMenuItem.Click += new System.EventHandler(previewMessageToolStripMenuItem_Click);
            // 
            // deleteMessageToolStripMenuItem
            // 
            deleteMessageToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuDeleteMessage;
            resources.ApplyResources(deleteMessageToolStripMenuItem, "deleteMessageToolStripMenuItem");
            deleteMessageToolStripMenuItem.Name = "deleteMessageToolStripMenuItem";
            deleteMessageToolStripMenuItem.Click += new System.EventHandler(deleteMessageToolStripMenuItem_Click);
            // 
            // messageSepToolStripMenuItem
            // 
            messageSepToolStripMenuItem.Name = "messageSepToolStripMenuItem";
            resources.ApplyResources(messageSepToolStripMenuItem, "messageSepToolStripMenuItem");
            // 
            // exportMessageToolStripMenuItem
            // 
            exportMessageToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuExportMessage;
            resources.ApplyResources(exportMessageToolStripMenuItem, "exportMessageToolStripMenuItem");
            exportMessageToolStripMenuItem.Name = "exportMessageToolStripMenuItem";
            exportMessageToolStripMenuItem.Click += new System.EventHandler(exportMessageToolStripMenuItem_Click);
            // 
            // importMessageToolStripMenuItem
            // 
            importMessageToolStripMenuItem.Image = global::NorleRio.Orion.UIOperatorTablet.Properties.Resources.MenuImportMessage;
            resources.ApplyResources(importMessageToolStripMenuItem, "importMessageToolStripMenuItem");
            importMessageToolStripMenuItem.Name = "importMessageToolStripMenuItem";
            importMessageToolStripMenuItem.Click += new System.EventHandler(importMessageToolStripMenuItem_Click);
            // 
            // OperatorTabletForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(mainTableLayoutPanel);
            base.DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "OperatorTabletForm";
            base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(
                OperatorTabletForm_FormClosing
            );
            base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(
                OperatorTabletForm_FormClosed
            );
            Load += new System.EventHandler(OperatorTabletForm_Load);
            base.Shown += new System.EventHandler(OperatorTabletForm_Shown);
            ClientSizeChanged += new System.EventHandler(OperatorTabletForm_ClientSizeChanged);
            SizeChanged += new System.EventHandler(OperatorTabletForm_SizeChanged);
            mainTableLayoutPanel.ResumeLayout(false);
            mainTabControl.ResumeLayout(false);
            homeTabPage.ResumeLayout(false);
            homeTableLayoutPanel.ResumeLayout(false);
            messageInfoButtonTableLayoutPanel.ResumeLayout(false);
            jettingButtonPanel.ResumeLayout(false);
            messageInfoTableLayoutPanel.ResumeLayout(false);
            messageInfoTableLayoutPanel.PerformLayout();
            printButtonPanel.ResumeLayout(false);
            previewPanel.ResumeLayout(false);
            previewPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(previewPictureBox)).EndInit();
            previewContextMenuStrip.ResumeLayout(false);
            inkLevelPanel.ResumeLayout(false);
            zoomPanel.ResumeLayout(false);
            messageTabPage.ResumeLayout(false);
            messageTableLayoutPanel.ResumeLayout(false);
            messageButtonsTableLayoutPanel.ResumeLayout(false);
            filterTableLayoutPanel.ResumeLayout(false);
            filterTableLayoutPanel.PerformLayout();
            settingTabPage.ResumeLayout(false);
            buttonTableLayoutPanel.ResumeLayout(false);
            tabButtonPanel.ResumeLayout(false);
            commonButtonPanel.ResumeLayout(false);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            messageContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

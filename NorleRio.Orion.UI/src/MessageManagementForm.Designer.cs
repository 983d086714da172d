namespace NorleRio.Orion.UI
{
    partial class MessageManagementForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageManagementForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.messageTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.messageListView = new System.Windows.Forms.ListView();
            this.FileName = new System.Windows.Forms.ColumnHeader();
            this.UpdateTime = new System.Windows.Forms.ColumnHeader();
            this.FileSize = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.copyToButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.emailButton = new System.Windows.Forms.Button();
            this.printStationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.printNodeComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.previewTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.exportToUSBButton = new System.Windows.Forms.Button();
            this.sendToPrinterButton = new System.Windows.Forms.Button();
            this.substrateTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.substrateComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.selectionTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.messageTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.printStationTableLayoutPanel.SuspendLayout();
            this.previewTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.substrateTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.messageTableLayoutPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.previewTableLayoutPanel);
            // 
            // messageTableLayoutPanel
            // 
            resources.ApplyResources(this.messageTableLayoutPanel, "messageTableLayoutPanel");
            this.messageTableLayoutPanel.Controls.Add(this.messageListView, 0, 1);
            this.messageTableLayoutPanel.Controls.Add(this.tableLayoutPanel5, 0, 2);
            this.messageTableLayoutPanel.Controls.Add(this.printStationTableLayoutPanel, 0, 0);
            this.messageTableLayoutPanel.Name = "messageTableLayoutPanel";
            this.messageTableLayoutPanel.Resize += new System.EventHandler(this.messageTableLayoutPanel_Resize);
            // 
            // messageListView
            // 
            this.messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileName,
            this.UpdateTime,
            this.FileSize});
            resources.ApplyResources(this.messageListView, "messageListView");
            this.messageListView.FullRowSelect = true;
            this.messageListView.HideSelection = false;
            this.messageListView.LabelEdit = true;
            this.messageListView.Name = "messageListView";
            this.messageListView.ShowGroups = false;
            this.messageListView.UseCompatibleStateImageBehavior = false;
            this.messageListView.View = System.Windows.Forms.View.Details;
            this.messageListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.messageListView_AfterLabelEdit);
            this.messageListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.messageListView_ColumnClick);
            this.messageListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.messageListView_ItemSelectionChanged);
            this.messageListView.SelectedIndexChanged += new System.EventHandler(this.messageListView_SelectedIndexChanged);
            this.messageListView.SizeChanged += new System.EventHandler(this.messageListView_SizeChanged);
            this.messageListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.messageListView_KeyUp);
            this.messageListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.messageListView_MouseDoubleClick);
            // 
            // FileName
            // 
            resources.ApplyResources(this.FileName, "FileName");
            // 
            // UpdateTime
            // 
            resources.ApplyResources(this.UpdateTime, "UpdateTime");
            // 
            // FileSize
            // 
            resources.ApplyResources(this.FileSize, "FileSize");
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.copyToButton, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.deleteButton, 5, 0);
            this.tableLayoutPanel5.Controls.Add(this.importButton, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.exportButton, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.emailButton, 3, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // copyToButton
            // 
            resources.ApplyResources(this.copyToButton, "copyToButton");
            this.copyToButton.Name = "copyToButton";
            this.copyToButton.UseVisualStyleBackColor = true;
            this.copyToButton.Click += new System.EventHandler(this.copyToButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // importButton
            // 
            resources.ApplyResources(this.importButton, "importButton");
            this.importButton.Name = "importButton";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // exportButton
            // 
            resources.ApplyResources(this.exportButton, "exportButton");
            this.exportButton.Name = "exportButton";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // emailButton
            // 
            resources.ApplyResources(this.emailButton, "emailButton");
            this.emailButton.Name = "emailButton";
            this.emailButton.UseVisualStyleBackColor = true;
            this.emailButton.Click += new System.EventHandler(this.emailButton_Click);
            // 
            // printStationTableLayoutPanel
            // 
            resources.ApplyResources(this.printStationTableLayoutPanel, "printStationTableLayoutPanel");
            this.printStationTableLayoutPanel.Controls.Add(this.printNodeComboBox, 1, 0);
            this.printStationTableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.printStationTableLayoutPanel.Name = "printStationTableLayoutPanel";
            // 
            // printNodeComboBox
            // 
            resources.ApplyResources(this.printNodeComboBox, "printNodeComboBox");
            this.printNodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printNodeComboBox.FormattingEnabled = true;
            this.printNodeComboBox.Name = "printNodeComboBox";
            this.printNodeComboBox.SelectedIndexChanged += new System.EventHandler(this.printNodeComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // previewTableLayoutPanel
            // 
            resources.ApplyResources(this.previewTableLayoutPanel, "previewTableLayoutPanel");
            this.previewTableLayoutPanel.Controls.Add(this.previewPictureBox, 0, 1);
            this.previewTableLayoutPanel.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.previewTableLayoutPanel.Controls.Add(this.substrateTableLayoutPanel, 0, 0);
            this.previewTableLayoutPanel.Name = "previewTableLayoutPanel";
            // 
            // previewPictureBox
            // 
            this.previewPictureBox.BackColor = System.Drawing.Color.White;
            this.previewPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.previewPictureBox, "previewPictureBox");
            this.previewPictureBox.Name = "previewPictureBox";
            this.previewPictureBox.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.cancelButton, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.exportToUSBButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.sendToPrinterButton, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // exportToUSBButton
            // 
            resources.ApplyResources(this.exportToUSBButton, "exportToUSBButton");
            this.exportToUSBButton.Name = "exportToUSBButton";
            this.exportToUSBButton.UseVisualStyleBackColor = true;
            this.exportToUSBButton.Click += new System.EventHandler(this.exportToUSBButton_Click);
            // 
            // sendToPrinterButton
            // 
            resources.ApplyResources(this.sendToPrinterButton, "sendToPrinterButton");
            this.sendToPrinterButton.Name = "sendToPrinterButton";
            this.sendToPrinterButton.UseVisualStyleBackColor = true;
            this.sendToPrinterButton.Click += new System.EventHandler(this.sendToPrinterButton_Click);
            // 
            // substrateTableLayoutPanel
            // 
            resources.ApplyResources(this.substrateTableLayoutPanel, "substrateTableLayoutPanel");
            this.substrateTableLayoutPanel.Controls.Add(this.substrateComboBox, 1, 0);
            this.substrateTableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this.substrateTableLayoutPanel.Name = "substrateTableLayoutPanel";
            // 
            // substrateComboBox
            // 
            resources.ApplyResources(this.substrateComboBox, "substrateComboBox");
            this.substrateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.substrateComboBox.FormattingEnabled = true;
            this.substrateComboBox.Name = "substrateComboBox";
            this.substrateComboBox.SelectedIndexChanged += new System.EventHandler(this.substrateComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // selectionTimer
            // 
            this.selectionTimer.Interval = 50;
            this.selectionTimer.Tick += new System.EventHandler(this.selectionTimer_Tick);
            // 
            // MessageManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.Name = "MessageManagementForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MessageManagementForm_FormClosed);
            this.Load += new System.EventHandler(this.MessageManagementForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.messageTableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.printStationTableLayoutPanel.ResumeLayout(false);
            this.previewTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.substrateTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel previewTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel printStationTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel substrateTableLayoutPanel; 
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel messageTableLayoutPanel;               
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox printNodeComboBox;
        private System.Windows.Forms.ListView messageListView;
        private System.Windows.Forms.ColumnHeader FileName;
        private System.Windows.Forms.ColumnHeader UpdateTime;
        private System.Windows.Forms.ColumnHeader FileSize;
        private System.Windows.Forms.PictureBox previewPictureBox;
        private System.Windows.Forms.ComboBox substrateComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button sendToPrinterButton;
        private System.Windows.Forms.Button exportToUSBButton;
        private System.Windows.Forms.Button emailButton;
        private System.Windows.Forms.Timer selectionTimer;
        private System.Windows.Forms.Button copyToButton;
    }
}

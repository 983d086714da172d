namespace NorleRio.Orion.UIAutoDataServer
{
   partial class AutoDataServerSettingsForm
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoDataServerSettingsForm));
         this.groupBox_DataSource = new System.Windows.Forms.GroupBox();
         this.tcpDataRadioButton = new System.Windows.Forms.RadioButton();
         this.voicePickCodeRadioButton = new System.Windows.Forms.RadioButton();
         this.databaseTableRadioButton = new System.Windows.Forms.RadioButton();
         this.dataSourceTextBox = new System.Windows.Forms.TextBox();
         this.browseDataSourceButton = new System.Windows.Forms.Button();
         this.button_SelectAllRecords = new System.Windows.Forms.Button();
         this.button_BrowseForRecords = new System.Windows.Forms.Button();
         this.textBox_Records = new System.Windows.Forms.TextBox();
         this.label_Records = new System.Windows.Forms.Label();
         this.label_TemplateMessage = new System.Windows.Forms.Label();
         this.textBox_TemplateMessage = new System.Windows.Forms.TextBox();
         this.button_BrowseForTemplateMessage = new System.Windows.Forms.Button();
         this.groupBox_PrintMode = new System.Windows.Forms.GroupBox();
         this.label_Milliseconds = new System.Windows.Forms.Label();
         this.numericUpDown_DelayAfterSendingRecord = new System.Windows.Forms.NumericUpDown();
         this.checkBox_DelayAfterSendingRecord = new System.Windows.Forms.CheckBox();
         this.radioButton_PrintMode3 = new System.Windows.Forms.RadioButton();
         this.radioButton_PrintMode2 = new System.Windows.Forms.RadioButton();
         this.radioButton_PrintMode1 = new System.Windows.Forms.RadioButton();
         this.label_DataAssignments = new System.Windows.Forms.Label();
         this.groupBox_PrintQuantity = new System.Windows.Forms.GroupBox();
         this.numericUpDown_PrintQuantity = new System.Windows.Forms.NumericUpDown();
         this.comboBox_PrintQuantityField = new System.Windows.Forms.ComboBox();
         this.radioButton_PrintQuantityUseField = new System.Windows.Forms.RadioButton();
         this.radioButton_PrintQuantityMultiple = new System.Windows.Forms.RadioButton();
         this.radioButton_PrintQuantityOnce = new System.Windows.Forms.RadioButton();
         this.label_PrintStatusFrequency = new System.Windows.Forms.Label();
         this.button_OK = new System.Windows.Forms.Button();
         this.button_Cancel = new System.Windows.Forms.Button();
         this.c1FlexGrid_DataAssignments = new C1.Win.C1FlexGrid.C1FlexGrid();
         this.button_DeleteExistingGraphicFiles = new System.Windows.Forms.Button();
         this.button_ProcessAndCopyGraphicFilesToPrinter = new System.Windows.Forms.Button();
         this.checkBox_DoNotSendMessage = new System.Windows.Forms.CheckBox();
         this.numericUpDown_PrinterStatusFrequency = new System.Windows.Forms.NumericUpDown();
         this.label_Seconds = new System.Windows.Forms.Label();
         this.checkBox_ClearAutoDataQueueBeforeSendingData = new System.Windows.Forms.CheckBox();
         this.groupBox_Logging = new System.Windows.Forms.GroupBox();
         this.checkBox_DoNotPrintDuplicateRecords = new System.Windows.Forms.CheckBox();
         this.checkBox_LogAllPrintedRecords = new System.Windows.Forms.CheckBox();
         this.checkBox_WaitForAckBeforeSendingNextRecord = new System.Windows.Forms.CheckBox();
         this.button_BrowseForAutoDataLogFolder = new System.Windows.Forms.Button();
         this.textBox_AutoDataLogFolder = new System.Windows.Forms.TextBox();
         this.checkBox_LogAutoDataActivity = new System.Windows.Forms.CheckBox();
         this.groupBox_DataSource.SuspendLayout();
         this.groupBox_PrintMode.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DelayAfterSendingRecord)).BeginInit();
         this.groupBox_PrintQuantity.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PrintQuantity)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_DataAssignments)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PrinterStatusFrequency)).BeginInit();
         this.groupBox_Logging.SuspendLayout();
         this.SuspendLayout();
         // 
         // groupBox_DataSource
         // 
         this.groupBox_DataSource.Controls.Add(this.tcpDataRadioButton);
         this.groupBox_DataSource.Controls.Add(this.voicePickCodeRadioButton);
         this.groupBox_DataSource.Controls.Add(this.databaseTableRadioButton);
         this.groupBox_DataSource.Controls.Add(this.dataSourceTextBox);
         this.groupBox_DataSource.Controls.Add(this.browseDataSourceButton);
         this.groupBox_DataSource.Controls.Add(this.button_SelectAllRecords);
         this.groupBox_DataSource.Controls.Add(this.button_BrowseForRecords);
         this.groupBox_DataSource.Controls.Add(this.textBox_Records);
         this.groupBox_DataSource.Controls.Add(this.label_Records);
         resources.ApplyResources(this.groupBox_DataSource, "groupBox_DataSource");
         this.groupBox_DataSource.Name = "groupBox_DataSource";
         this.groupBox_DataSource.TabStop = false;
         // 
         // tcpDataRadioButton
         // 
         resources.ApplyResources(this.tcpDataRadioButton, "tcpDataRadioButton");
         this.tcpDataRadioButton.Name = "tcpDataRadioButton";
         this.tcpDataRadioButton.TabStop = true;
         this.tcpDataRadioButton.UseVisualStyleBackColor = true;
         // 
         // voicePickCodeRadioButton
         // 
         resources.ApplyResources(this.voicePickCodeRadioButton, "voicePickCodeRadioButton");
         this.voicePickCodeRadioButton.Name = "voicePickCodeRadioButton";
         this.voicePickCodeRadioButton.TabStop = true;
         this.voicePickCodeRadioButton.UseVisualStyleBackColor = true;
         // 
         // databaseTableRadioButton
         // 
         resources.ApplyResources(this.databaseTableRadioButton, "databaseTableRadioButton");
         this.databaseTableRadioButton.Checked = true;
         this.databaseTableRadioButton.Name = "databaseTableRadioButton";
         this.databaseTableRadioButton.TabStop = true;
         this.databaseTableRadioButton.UseVisualStyleBackColor = true;
         // 
         // dataSourceTextBox
         // 
         resources.ApplyResources(this.dataSourceTextBox, "dataSourceTextBox");
         this.dataSourceTextBox.Name = "dataSourceTextBox";
         this.dataSourceTextBox.ReadOnly = true;
         // 
         // browseDataSourceButton
         // 
         resources.ApplyResources(this.browseDataSourceButton, "browseDataSourceButton");
         this.browseDataSourceButton.Name = "browseDataSourceButton";
         this.browseDataSourceButton.UseVisualStyleBackColor = true;
         this.browseDataSourceButton.Click += new System.EventHandler(this.browseDataSourceButton_Click);
         // 
         // button_SelectAllRecords
         // 
         resources.ApplyResources(this.button_SelectAllRecords, "button_SelectAllRecords");
         this.button_SelectAllRecords.Name = "button_SelectAllRecords";
         this.button_SelectAllRecords.UseVisualStyleBackColor = true;
         this.button_SelectAllRecords.Click += new System.EventHandler(this.button_SelectAllRecords_Click);
         // 
         // button_BrowseForRecords
         // 
         resources.ApplyResources(this.button_BrowseForRecords, "button_BrowseForRecords");
         this.button_BrowseForRecords.Name = "button_BrowseForRecords";
         this.button_BrowseForRecords.UseVisualStyleBackColor = true;
         this.button_BrowseForRecords.Click += new System.EventHandler(this.button_BrowseForRecords_Click);
         // 
         // textBox_Records
         // 
         resources.ApplyResources(this.textBox_Records, "textBox_Records");
         this.textBox_Records.Name = "textBox_Records";
         this.textBox_Records.Leave += new System.EventHandler(this.textBox_Records_Leave);
         // 
         // label_Records
         // 
         resources.ApplyResources(this.label_Records, "label_Records");
         this.label_Records.Name = "label_Records";
         // 
         // label_TemplateMessage
         // 
         resources.ApplyResources(this.label_TemplateMessage, "label_TemplateMessage");
         this.label_TemplateMessage.Name = "label_TemplateMessage";
         // 
         // textBox_TemplateMessage
         // 
         resources.ApplyResources(this.textBox_TemplateMessage, "textBox_TemplateMessage");
         this.textBox_TemplateMessage.Name = "textBox_TemplateMessage";
         this.textBox_TemplateMessage.ReadOnly = true;
         // 
         // button_BrowseForTemplateMessage
         // 
         resources.ApplyResources(this.button_BrowseForTemplateMessage, "button_BrowseForTemplateMessage");
         this.button_BrowseForTemplateMessage.Name = "button_BrowseForTemplateMessage";
         this.button_BrowseForTemplateMessage.UseVisualStyleBackColor = true;
         this.button_BrowseForTemplateMessage.Click += new System.EventHandler(this.button_BrowseForTemplateMessage_Click);
         // 
         // groupBox_PrintMode
         // 
         this.groupBox_PrintMode.Controls.Add(this.label_Milliseconds);
         this.groupBox_PrintMode.Controls.Add(this.numericUpDown_DelayAfterSendingRecord);
         this.groupBox_PrintMode.Controls.Add(this.checkBox_DelayAfterSendingRecord);
         this.groupBox_PrintMode.Controls.Add(this.radioButton_PrintMode3);
         this.groupBox_PrintMode.Controls.Add(this.radioButton_PrintMode2);
         this.groupBox_PrintMode.Controls.Add(this.radioButton_PrintMode1);
         resources.ApplyResources(this.groupBox_PrintMode, "groupBox_PrintMode");
         this.groupBox_PrintMode.Name = "groupBox_PrintMode";
         this.groupBox_PrintMode.TabStop = false;
         // 
         // label_Milliseconds
         // 
         resources.ApplyResources(this.label_Milliseconds, "label_Milliseconds");
         this.label_Milliseconds.Name = "label_Milliseconds";
         // 
         // numericUpDown_DelayAfterSendingRecord
         // 
         this.numericUpDown_DelayAfterSendingRecord.Increment = new decimal(new int[] { 100, 0, 0, 0 });
         resources.ApplyResources(this.numericUpDown_DelayAfterSendingRecord, "numericUpDown_DelayAfterSendingRecord");
         this.numericUpDown_DelayAfterSendingRecord.Maximum = new decimal(new int[] { 30000, 0, 0, 0 });
         this.numericUpDown_DelayAfterSendingRecord.Name = "numericUpDown_DelayAfterSendingRecord";
         this.numericUpDown_DelayAfterSendingRecord.ValueChanged += new System.EventHandler(this.numericUpDown_DelayAfterSendingRecord_ValueChanged);
         // 
         // checkBox_DelayAfterSendingRecord
         // 
         resources.ApplyResources(this.checkBox_DelayAfterSendingRecord, "checkBox_DelayAfterSendingRecord");
         this.checkBox_DelayAfterSendingRecord.Name = "checkBox_DelayAfterSendingRecord";
         this.checkBox_DelayAfterSendingRecord.UseVisualStyleBackColor = true;
         this.checkBox_DelayAfterSendingRecord.CheckedChanged += new System.EventHandler(this.checkBox_DelayAfterSendingRecord_CheckedChanged);
         // 
         // radioButton_PrintMode3
         // 
         resources.ApplyResources(this.radioButton_PrintMode3, "radioButton_PrintMode3");
         this.radioButton_PrintMode3.Name = "radioButton_PrintMode3";
         this.radioButton_PrintMode3.UseVisualStyleBackColor = true;
         this.radioButton_PrintMode3.CheckedChanged += new System.EventHandler(this.radioButton_PrintMode3_CheckedChanged);
         // 
         // radioButton_PrintMode2
         // 
         resources.ApplyResources(this.radioButton_PrintMode2, "radioButton_PrintMode2");
         this.radioButton_PrintMode2.Name = "radioButton_PrintMode2";
         this.radioButton_PrintMode2.UseVisualStyleBackColor = true;
         this.radioButton_PrintMode2.CheckedChanged += new System.EventHandler(this.radioButton_PrintMode2_CheckedChanged);
         // 
         // radioButton_PrintMode1
         // 
         resources.ApplyResources(this.radioButton_PrintMode1, "radioButton_PrintMode1");
         this.radioButton_PrintMode1.Name = "radioButton_PrintMode1";
         this.radioButton_PrintMode1.UseVisualStyleBackColor = true;
         this.radioButton_PrintMode1.CheckedChanged += new System.EventHandler(this.radioButton_PrintMode1_CheckedChanged);
         // 
         // label_DataAssignments
         // 
         resources.ApplyResources(this.label_DataAssignments, "label_DataAssignments");
         this.label_DataAssignments.Name = "label_DataAssignments";
         // 
         // groupBox_PrintQuantity
         // 
         this.groupBox_PrintQuantity.Controls.Add(this.numericUpDown_PrintQuantity);
         this.groupBox_PrintQuantity.Controls.Add(this.comboBox_PrintQuantityField);
         this.groupBox_PrintQuantity.Controls.Add(this.radioButton_PrintQuantityUseField);
         this.groupBox_PrintQuantity.Controls.Add(this.radioButton_PrintQuantityMultiple);
         this.groupBox_PrintQuantity.Controls.Add(this.radioButton_PrintQuantityOnce);
         resources.ApplyResources(this.groupBox_PrintQuantity, "groupBox_PrintQuantity");
         this.groupBox_PrintQuantity.Name = "groupBox_PrintQuantity";
         this.groupBox_PrintQuantity.TabStop = false;
         // 
         // numericUpDown_PrintQuantity
         // 
         resources.ApplyResources(this.numericUpDown_PrintQuantity, "numericUpDown_PrintQuantity");
         this.numericUpDown_PrintQuantity.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
         this.numericUpDown_PrintQuantity.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
         this.numericUpDown_PrintQuantity.Name = "numericUpDown_PrintQuantity";
         this.numericUpDown_PrintQuantity.Value = new decimal(new int[] { 2, 0, 0, 0 });
         this.numericUpDown_PrintQuantity.ValueChanged += new System.EventHandler(this.numericUpDown_PrintQuantity_ValueChanged);
         // 
         // comboBox_PrintQuantityField
         // 
         this.comboBox_PrintQuantityField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBox_PrintQuantityField.FormattingEnabled = true;
         resources.ApplyResources(this.comboBox_PrintQuantityField, "comboBox_PrintQuantityField");
         this.comboBox_PrintQuantityField.Name = "comboBox_PrintQuantityField";
         this.comboBox_PrintQuantityField.Sorted = true;
         this.comboBox_PrintQuantityField.SelectedIndexChanged += new System.EventHandler(this.comboBox_PrintQuantityField_SelectedIndexChanged);
         // 
         // radioButton_PrintQuantityUseField
         // 
         resources.ApplyResources(this.radioButton_PrintQuantityUseField, "radioButton_PrintQuantityUseField");
         this.radioButton_PrintQuantityUseField.Name = "radioButton_PrintQuantityUseField";
         this.radioButton_PrintQuantityUseField.UseVisualStyleBackColor = true;
         this.radioButton_PrintQuantityUseField.CheckedChanged += new System.EventHandler(this.radioButton_PrintQuantityUseField_CheckedChanged);
         // 
         // radioButton_PrintQuantityMultiple
         // 
         resources.ApplyResources(this.radioButton_PrintQuantityMultiple, "radioButton_PrintQuantityMultiple");
         this.radioButton_PrintQuantityMultiple.Name = "radioButton_PrintQuantityMultiple";
         this.radioButton_PrintQuantityMultiple.UseVisualStyleBackColor = true;
         this.radioButton_PrintQuantityMultiple.CheckedChanged += new System.EventHandler(this.radioButton_PrintQuantityMultiple_CheckedChanged);
         // 
         // radioButton_PrintQuantityOnce
         // 
         resources.ApplyResources(this.radioButton_PrintQuantityOnce, "radioButton_PrintQuantityOnce");
         this.radioButton_PrintQuantityOnce.Name = "radioButton_PrintQuantityOnce";
         this.radioButton_PrintQuantityOnce.UseVisualStyleBackColor = true;
         this.radioButton_PrintQuantityOnce.CheckedChanged += new System.EventHandler(this.radioButton_PrintQuantityOnce_CheckedChanged);
         // 
         // label_PrintStatusFrequency
         // 
         resources.ApplyResources(this.label_PrintStatusFrequency, "label_PrintStatusFrequency");
         this.label_PrintStatusFrequency.Name = "label_PrintStatusFrequency";
         // 
         // button_OK
         // 
         resources.ApplyResources(this.button_OK, "button_OK");
         this.button_OK.Name = "button_OK";
         this.button_OK.UseVisualStyleBackColor = true;
         this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
         // 
         // button_Cancel
         // 
         this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         resources.ApplyResources(this.button_Cancel, "button_Cancel");
         this.button_Cancel.Name = "button_Cancel";
         this.button_Cancel.UseVisualStyleBackColor = true;
         // 
         // c1FlexGrid_DataAssignments
         // 
         this.c1FlexGrid_DataAssignments.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
         this.c1FlexGrid_DataAssignments.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
         resources.ApplyResources(this.c1FlexGrid_DataAssignments, "c1FlexGrid_DataAssignments");
         this.c1FlexGrid_DataAssignments.Name = "c1FlexGrid_DataAssignments";
         this.c1FlexGrid_DataAssignments.Rows.DefaultSize = 21;
         this.c1FlexGrid_DataAssignments.StyleInfo = resources.GetString("c1FlexGrid_DataAssignments.StyleInfo");
         this.c1FlexGrid_DataAssignments.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;
         // 
         // button_DeleteExistingGraphicFiles
         // 
         resources.ApplyResources(this.button_DeleteExistingGraphicFiles, "button_DeleteExistingGraphicFiles");
         this.button_DeleteExistingGraphicFiles.Name = "button_DeleteExistingGraphicFiles";
         this.button_DeleteExistingGraphicFiles.UseVisualStyleBackColor = true;
         this.button_DeleteExistingGraphicFiles.Click += new System.EventHandler(this.button_DeleteExistingGraphicFiles_Click);
         // 
         // button_ProcessAndCopyGraphicFilesToPrinter
         // 
         resources.ApplyResources(this.button_ProcessAndCopyGraphicFilesToPrinter, "button_ProcessAndCopyGraphicFilesToPrinter");
         this.button_ProcessAndCopyGraphicFilesToPrinter.Name = "button_ProcessAndCopyGraphicFilesToPrinter";
         this.button_ProcessAndCopyGraphicFilesToPrinter.UseVisualStyleBackColor = true;
         this.button_ProcessAndCopyGraphicFilesToPrinter.Click += new System.EventHandler(this.button_ProcessAndCopyGraphicFilesToPrinter_Click);
         // 
         // checkBox_DoNotSendMessage
         // 
         resources.ApplyResources(this.checkBox_DoNotSendMessage, "checkBox_DoNotSendMessage");
         this.checkBox_DoNotSendMessage.Name = "checkBox_DoNotSendMessage";
         this.checkBox_DoNotSendMessage.UseVisualStyleBackColor = true;
         this.checkBox_DoNotSendMessage.CheckedChanged += new System.EventHandler(this.checkBox_DoNotSendMessage_CheckedChanged);
         // 
         // numericUpDown_PrinterStatusFrequency
         // 
         resources.ApplyResources(this.numericUpDown_PrinterStatusFrequency, "numericUpDown_PrinterStatusFrequency");
         this.numericUpDown_PrinterStatusFrequency.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
         this.numericUpDown_PrinterStatusFrequency.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
         this.numericUpDown_PrinterStatusFrequency.Name = "numericUpDown_PrinterStatusFrequency";
         this.numericUpDown_PrinterStatusFrequency.Value = new decimal(new int[] { 1, 0, 0, 0 });
         this.numericUpDown_PrinterStatusFrequency.ValueChanged += new System.EventHandler(this.numericUpDown_PrinterStatusFrequency_ValueChanged);
         // 
         // label_Seconds
         // 
         resources.ApplyResources(this.label_Seconds, "label_Seconds");
         this.label_Seconds.Name = "label_Seconds";
         // 
         // checkBox_ClearAutoDataQueueBeforeSendingData
         // 
         resources.ApplyResources(this.checkBox_ClearAutoDataQueueBeforeSendingData, "checkBox_ClearAutoDataQueueBeforeSendingData");
         this.checkBox_ClearAutoDataQueueBeforeSendingData.Name = "checkBox_ClearAutoDataQueueBeforeSendingData";
         this.checkBox_ClearAutoDataQueueBeforeSendingData.UseVisualStyleBackColor = true;
         // 
         // groupBox_Logging
         // 
         this.groupBox_Logging.Controls.Add(this.checkBox_DoNotPrintDuplicateRecords);
         this.groupBox_Logging.Controls.Add(this.checkBox_LogAllPrintedRecords);
         this.groupBox_Logging.Controls.Add(this.checkBox_WaitForAckBeforeSendingNextRecord);
         this.groupBox_Logging.Controls.Add(this.button_BrowseForAutoDataLogFolder);
         this.groupBox_Logging.Controls.Add(this.textBox_AutoDataLogFolder);
         this.groupBox_Logging.Controls.Add(this.checkBox_LogAutoDataActivity);
         resources.ApplyResources(this.groupBox_Logging, "groupBox_Logging");
         this.groupBox_Logging.Name = "groupBox_Logging";
         this.groupBox_Logging.TabStop = false;
         // 
         // checkBox_DoNotPrintDuplicateRecords
         // 
         resources.ApplyResources(this.checkBox_DoNotPrintDuplicateRecords, "checkBox_DoNotPrintDuplicateRecords");
         this.checkBox_DoNotPrintDuplicateRecords.Name = "checkBox_DoNotPrintDuplicateRecords";
         this.checkBox_DoNotPrintDuplicateRecords.UseVisualStyleBackColor = true;
         // 
         // checkBox_LogAllPrintedRecords
         // 
         resources.ApplyResources(this.checkBox_LogAllPrintedRecords, "checkBox_LogAllPrintedRecords");
         this.checkBox_LogAllPrintedRecords.Name = "checkBox_LogAllPrintedRecords";
         this.checkBox_LogAllPrintedRecords.UseVisualStyleBackColor = true;
         this.checkBox_LogAllPrintedRecords.CheckedChanged += new System.EventHandler(this.checkBox_LogAllPrintedRecords_CheckedChanged);
         // 
         // checkBox_WaitForAckBeforeSendingNextRecord
         // 
         resources.ApplyResources(this.checkBox_WaitForAckBeforeSendingNextRecord, "checkBox_WaitForAckBeforeSendingNextRecord");
         this.checkBox_WaitForAckBeforeSendingNextRecord.Name = "checkBox_WaitForAckBeforeSendingNextRecord";
         this.checkBox_WaitForAckBeforeSendingNextRecord.UseVisualStyleBackColor = true;
         this.checkBox_WaitForAckBeforeSendingNextRecord.CheckedChanged += new System.EventHandler(this.checkBox_WaitForAckBeforeSendingNextRecord_CheckedChanged);
         // 
         // button_BrowseForAutoDataLogFolder
         // 
         resources.ApplyResources(this.button_BrowseForAutoDataLogFolder, "button_BrowseForAutoDataLogFolder");
         this.button_BrowseForAutoDataLogFolder.Name = "button_BrowseForAutoDataLogFolder";
         this.button_BrowseForAutoDataLogFolder.UseVisualStyleBackColor = true;
         this.button_BrowseForAutoDataLogFolder.Click += new System.EventHandler(this.button_BrowseForAutoDataLogFolder_Click);
         // 
         // textBox_AutoDataLogFolder
         // 
         resources.ApplyResources(this.textBox_AutoDataLogFolder, "textBox_AutoDataLogFolder");
         this.textBox_AutoDataLogFolder.Name = "textBox_AutoDataLogFolder";
         this.textBox_AutoDataLogFolder.TextChanged += new System.EventHandler(this.textBox_AutoDataLogFolder_TextChanged);
         // 
         // checkBox_LogAutoDataActivity
         // 
         resources.ApplyResources(this.checkBox_LogAutoDataActivity, "checkBox_LogAutoDataActivity");
         this.checkBox_LogAutoDataActivity.Name = "checkBox_LogAutoDataActivity";
         this.checkBox_LogAutoDataActivity.UseVisualStyleBackColor = true;
         this.checkBox_LogAutoDataActivity.CheckedChanged += new System.EventHandler(this.checkBox_LogAutoDataActivity_CheckedChanged);
         // 
         // AutoDataServerSettingsForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.button_Cancel;
         this.Controls.Add(this.groupBox_Logging);
         this.Controls.Add(this.checkBox_ClearAutoDataQueueBeforeSendingData);
         this.Controls.Add(this.label_Seconds);
         this.Controls.Add(this.numericUpDown_PrinterStatusFrequency);
         this.Controls.Add(this.checkBox_DoNotSendMessage);
         this.Controls.Add(this.c1FlexGrid_DataAssignments);
         this.Controls.Add(this.button_Cancel);
         this.Controls.Add(this.button_OK);
         this.Controls.Add(this.button_ProcessAndCopyGraphicFilesToPrinter);
         this.Controls.Add(this.button_DeleteExistingGraphicFiles);
         this.Controls.Add(this.label_PrintStatusFrequency);
         this.Controls.Add(this.groupBox_PrintQuantity);
         this.Controls.Add(this.label_DataAssignments);
         this.Controls.Add(this.groupBox_PrintMode);
         this.Controls.Add(this.button_BrowseForTemplateMessage);
         this.Controls.Add(this.textBox_TemplateMessage);
         this.Controls.Add(this.label_TemplateMessage);
         this.Controls.Add(this.groupBox_DataSource);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AutoDataServerSettingsForm";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.Load += new System.EventHandler(this.AutoDataServerSettingsForm_Load);
         this.Shown += new System.EventHandler(this.AutoDataServerSettingsForm_Shown);
         this.groupBox_DataSource.ResumeLayout(false);
         this.groupBox_DataSource.PerformLayout();
         this.groupBox_PrintMode.ResumeLayout(false);
         this.groupBox_PrintMode.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DelayAfterSendingRecord)).EndInit();
         this.groupBox_PrintQuantity.ResumeLayout(false);
         this.groupBox_PrintQuantity.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PrintQuantity)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid_DataAssignments)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PrinterStatusFrequency)).EndInit();
         this.groupBox_Logging.ResumeLayout(false);
         this.groupBox_Logging.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      #endregion

      private System.Windows.Forms.GroupBox groupBox_DataSource;
      private System.Windows.Forms.Button button_BrowseForRecords;
      private System.Windows.Forms.TextBox textBox_Records;
      private System.Windows.Forms.Label label_Records;
      private System.Windows.Forms.Label label_TemplateMessage;
      private System.Windows.Forms.TextBox textBox_TemplateMessage;
      private System.Windows.Forms.Button button_BrowseForTemplateMessage;
      private System.Windows.Forms.GroupBox groupBox_PrintMode;
      private System.Windows.Forms.RadioButton radioButton_PrintMode3;
      private System.Windows.Forms.RadioButton radioButton_PrintMode2;
      private System.Windows.Forms.RadioButton radioButton_PrintMode1;
      private System.Windows.Forms.Label label_DataAssignments;
      private System.Windows.Forms.GroupBox groupBox_PrintQuantity;
      private System.Windows.Forms.ComboBox comboBox_PrintQuantityField;
      private System.Windows.Forms.RadioButton radioButton_PrintQuantityUseField;
      private System.Windows.Forms.RadioButton radioButton_PrintQuantityMultiple;
      private System.Windows.Forms.RadioButton radioButton_PrintQuantityOnce;
      private System.Windows.Forms.Label label_PrintStatusFrequency;
      private System.Windows.Forms.Button button_OK;
      private System.Windows.Forms.Button button_Cancel;
      private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid_DataAssignments;
      private System.Windows.Forms.Button button_SelectAllRecords;
      private System.Windows.Forms.TextBox dataSourceTextBox;
      private System.Windows.Forms.Button browseDataSourceButton;
      private System.Windows.Forms.RadioButton databaseTableRadioButton;
      private System.Windows.Forms.RadioButton voicePickCodeRadioButton;
      private System.Windows.Forms.RadioButton tcpDataRadioButton;
      private System.Windows.Forms.Button button_DeleteExistingGraphicFiles;
      private System.Windows.Forms.Button button_ProcessAndCopyGraphicFilesToPrinter;
      private System.Windows.Forms.CheckBox checkBox_DoNotSendMessage;
      private System.Windows.Forms.CheckBox checkBox_DelayAfterSendingRecord;
      private System.Windows.Forms.NumericUpDown numericUpDown_PrintQuantity;
      private System.Windows.Forms.NumericUpDown numericUpDown_DelayAfterSendingRecord;
      private System.Windows.Forms.NumericUpDown numericUpDown_PrinterStatusFrequency;
      private System.Windows.Forms.Label label_Milliseconds;
      private System.Windows.Forms.Label label_Seconds;
      private System.Windows.Forms.CheckBox checkBox_ClearAutoDataQueueBeforeSendingData;
      private System.Windows.Forms.GroupBox groupBox_Logging;
      private System.Windows.Forms.CheckBox checkBox_DoNotPrintDuplicateRecords;
      private System.Windows.Forms.CheckBox checkBox_LogAllPrintedRecords;
      private System.Windows.Forms.CheckBox checkBox_WaitForAckBeforeSendingNextRecord;
      private System.Windows.Forms.Button button_BrowseForAutoDataLogFolder;
      private System.Windows.Forms.TextBox textBox_AutoDataLogFolder;
      private System.Windows.Forms.CheckBox checkBox_LogAutoDataActivity;
   }
}

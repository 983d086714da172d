/*
 * Edits an auto-data server setting in a dialog: where records come from (data source and record
 * ranges), which template message receives them, which data source column feeds each auto-data
 * element, how often and how many times to print, and logging. The Load handler builds the grid,
 * opens the template and restores saved values into the controls. Control handlers keep dependent
 * options enabled or cleared as the user edits. OK runs GetUIData, which checks every field and
 * writes it into the working setting returned by GetSettingsData. Two extra buttons convert image
 * files to printer bitmaps and copy them to, or delete them from, the template's printers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using NorleRio.Orion.Communication;
using C1.Win.C1FlexGrid;
using System.Diagnostics;
using System.ComponentModel;
using System.Text;

namespace NorleRio.Orion.UIAutoDataServer
{
   public partial class AutoDataServerSettingsForm : OrionFormBase
   {
#region Constructor
      public AutoDataServerSettingsForm()
      {
         InitializeComponent();
      }
#endregion //Constructor

#region Members
      /// <summary>
      /// True only while SetUIData runs from the Load handler. The log-activity and log-folder
      /// handlers and the log section of SetUIData_MessageTemplate check it, so that restoring
      /// saved values one control at a time does not apply the enable/clear rules against controls
      /// that are not yet restored, such as wait-for-ack, which is set later.
      /// </summary>
      private bool bLoadingUIData = false;
      /// <summary>
      /// Working setting that the form edits. GetUIData writes validated values into it field by
      /// field, and GetSettingsData returns this same instance.
      /// </summary>
      private AutoDataServerSetting _setting = new AutoDataServerSetting();
      /// <summary>
      /// Pipe-separated names of data source columns whose oriontype is I, N, S or D. It is
      /// assigned as the grid's ComboList so that column 1 of each element row offers these names,
      /// and it is rebuilt when the data source changes.
      /// </summary>
      private string _columnsComboList = string.Empty;
      /// <summary>
      /// Template message that is currently open, or null until one is loaded.
      /// LoadMessageTemplateFile closes the old one before replacing it. The graphic-file buttons,
      /// the grid and the template check in GetUIData all depend on it.
      /// </summary>
      private MessageModel _message = null;
      /// <summary>
      /// One dictionary per entry of _message.PrintersData, in the same order, mapping an element's
      /// AutoDataIndex to the chosen column name, or an empty string when none is chosen. The
      /// position is found by comparing PrinterData references.
      /// </summary>
      private List<Dictionary<int, string>> _printerElementColumnMappingList = new List<Dictionary<int, string>>();
      /// <summary>
      /// Maps each auto-data element shown in the grid to its row index, so that GetUIData can read
      /// column 1 of that row back. Cleared whenever the grid is rebuilt.
      /// </summary>
      private Dictionary<ElementModel, int> _elementRowList = new Dictionary<ElementModel, int>();
      private AutoDataServerSetting _oldSetting;
      /// <summary>
      /// True when any printer in the template runs in one-shot mode. It forces print mode 1 with a
      /// single record and a quantity of once, and disables the looping modes and Select All.
      /// </summary>
      private bool _bTemplateOneShotMode = false;
      private bool _bTemplateAutoDataGraphics = false;
      /// <summary>
      /// Stays true unless at least one template printer reports PrintACk support. When true, the
      /// wait-for-ack option is unchecked and disabled, and it is saved as false.
      /// </summary>
      private bool _bNoPrinterSupportPrintACK = true;
      /// <summary>
      /// Cached row count of the data source, or -1 when unknown. It is reset when the data source
      /// changes and filled in by GetTotalRecords. ValidateSelectedRecords clips ranges to it only
      /// when it is positive.
      /// </summary>
      private int _totalRecords = -1;
#endregion //Members

#region Public Methods
      /// <summary>
      /// Keeps the caller's object in _oldSetting and copies its values into _setting through Copy.
      /// It must run before the form loads, because the Load handler reads _setting. args is not
      /// read.
      /// </summary>
      public void SetData(AutoDataServerSetting setting, params object[] args)
      {
         _oldSetting = setting;
         _setting.Copy(setting);
      } //SetData()

      /// <summary>
      /// Returns the working instance. Its fields reflect the last GetUIData run, including values
      /// written before a failed check.
      /// </summary>
      public AutoDataServerSetting GetSettingsData()
      {
         return _setting;
      } //GetSettingsData()
#endregion //Public Methods

#region Base Implementations
#region Events
      #region Form Load
      /// <summary>
      /// The order matters. InitializeUI sets up the grid header, LoadData opens the template and
      /// builds the mappings and combo list, and SetUIData then pushes everything into the controls
      /// with bLoadingUIData raised.
      /// </summary>
      private void AutoDataServerSettingsForm_Load(object sender, EventArgs e)
      {
         InitializeUI();
         LoadData();

         bLoadingUIData = true;
         SetUIData();
         bLoadingUIData = false;
      } //AutoDataServerSettingsForm_Load()
      #endregion //Form Load

      #region Form Shown
      /// <summary>
      /// Runs after the form is visible, so the message box is owned by the dialog. When the
      /// template is one-shot and more than one record is selected, the user is told to pick a
      /// single record and the selection is cleared.
      /// </summary>
      private void AutoDataServerSettingsForm_Shown(object sender, EventArgs e)
      {
         this.Cursor = Cursors.Default;
         Update();
         if (_message != null && _message.PrintersData.Count > 0) {
            if (!string.IsNullOrEmpty(_setting.TemplateMessage)) {
               int selectedRecordCount = 0;
               // Tag holds the selected-record count either as a string or as an int, depending on
               // which code set it. ToString with TryParse accepts both and leaves 0 when the tag
               // is empty.
               int.TryParse(textBox_Records.Tag.ToString(), out selectedRecordCount);
               if (_bTemplateOneShotMode && selectedRecordCount > 1) {
                  string strMsg = string.Empty;
                  string strTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_A_RECORD");
                  if (_message.PrintersData.Count == 1) {
                     strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_SINGLE_RECORD_SINGLE");
                  } else {
                     strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_SINGLE_RECORD_MULTI");
                  }
                  MessageBox.Show(this, strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                  textBox_Records.Text = string.Empty;
                  textBox_Records.Tag = string.Empty;
                  textBox_Records.Focus();
               }
            }
         }
      } //AutoDataServerSettingsForm_Shown()
      #endregion //Form Shown

      #region dataSource
      /// <summary>
      /// Opens the data source selector seeded with the current source. On OK, a newly created
      /// source is registered with the manager, the row-count cache is dropped, and the column
      /// list, data source controls and grid are rebuilt. Afterwards, whether or not OK was
      /// pressed, the history file is loaded and any pending selection is restored.
      /// </summary>
      private void browseDataSourceButton_Click(object sender, EventArgs e)
      {
         DataSourceModel dataSource = _setting.DataSource;
         using (var form = new DataSourceSelectorForm()) {
            form.SetData(new DataSourceModel[] { dataSource });

            if (form.SelectDataUI(this, Host.DatasourceManagerInstance)) {
               object[] resultData = form.GetData() as object[];
               dataSource = resultData[0] as DataSourceModel;
               // resultData[1] tells whether the user created a new source. Only a source with a
               // known DBMS type is added to the manager.
               bool addNew = (bool)resultData[1];
               if (dataSource != null && dataSource.DBMS != DBMSTypeEnum.Unknown) {
                  if (addNew) {
                     Host.DatasourceManagerInstance.AddItem(dataSource);
                  }
               }
               _setting.DataSource = dataSource;
               // The new source may hold a different number of rows, so the cache is dropped;
               // GetUIData recounts before it validates.
               _totalRecords = -1;
               _columnsComboList = GenerateComboList(dataSource.GetColumnsInfo(true));
               SetUIData_DataSource();
               // The grid is rebuilt so that its ComboList uses the new columns, and
               // GetElementMappingColumn blanks mappings to columns the new source lacks.
               SetUIData_MessageTemplate();
            }

         }
         // Reloads the setting's database history. When records are still waiting to be printed,
         // they are put back into the records box, and print mode 1 is allowed only if a single
         // record remains.
         _setting.LoadDatabaseHistoryFile();
         if (_setting.TotalRemainingSelectedRecords > 0) {
            textBox_Records.Text = _setting.SelectedRecords;
            textBox_Records.Tag = _setting.TotalSelectedRecords;
            radioButton_PrintMode1.Enabled = (_setting.TotalSelectedRecords == 1);
            if (_setting.TotalSelectedRecords > 1 && radioButton_PrintMode1.Checked) {
               radioButton_PrintMode1.Checked = false;
               GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_PRINT_MODE"));
            }
         }
         // Refreshes the controls that depend on having a data source or template, because the
         // source may now be set.
         UpdateControlStatus();
      } //browseDataSourceButton_Click()

      /// <summary>
      /// Counts rows by loading the table returned by GetDataSourceDataTable(null, 0) and reading
      /// its row count, under a wait cursor. On any exception an error is shown, and -1 is both
      /// cached and returned, so callers stop on a negative value.
      /// </summary>
      private int GetTotalRecords()
      {
         int totalRecords = -1;
         try {
            this.Cursor = Cursors.WaitCursor;
            using (DataSourceDBHelper dbhelper = _setting.DataSource.GetDBHelper()) {
               totalRecords = dbhelper.GetDataSourceDataTable(null, 0).Rows.Count;
            }
         } catch (Exception ex) {
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("AUTODATA_SERVER_ERROR_GETDATA", new object[] {ex.Message}));
         } finally {
            this.Cursor = Cursors.Default;
         }
         _totalRecords = totalRecords;
         return totalRecords;
      } //GetTotalRecords()

      /// <summary>
      /// Selects every row as the range "1-N"; for example, 250 rows give the text "1-250" with a
      /// Tag of "250". Print mode 1 is disabled, and if it was checked it is unchecked with a
      /// notice.
      /// </summary>
      private void button_SelectAllRecords_Click(object sender, EventArgs e)
      {
         // Nothing happens without a data source that is ready to connect.
         if (_setting.DataSource == null || !_setting.DataSource.IsReadyToConnect()) {
            return;
         }

         int totalRecords = GetTotalRecords();
         if (totalRecords < 0) {
            return;
         }

         textBox_Records.Text = string.Format("1-{0}", totalRecords);
         textBox_Records.Tag = totalRecords.ToString();
         radioButton_PrintMode1.Enabled = false;
         if (radioButton_PrintMode1.Checked) {
            radioButton_PrintMode1.Checked = false;
            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_PRINT_MODE"));
         }
      } //button_SelectAllRecords_Click()

      /// <summary>
      /// Normalises what the user typed when the box loses focus. A positive count replaces both
      /// text and Tag with the canonical form, so "5-3,1-2,4" becomes "1-5" with Tag 5. On -1 (bad
      /// syntax) or 0 (every range outside the table) the text is left as typed. Print mode 1 stays
      /// enabled only for exactly one record.
      /// </summary>
      private void textBox_Records_Leave(object sender, EventArgs e)
      {
         string validRecordString;
         int totalValidRecords = ValidateSelectedRecords(textBox_Records.Text, _totalRecords, out validRecordString);
         if (totalValidRecords > 0) {
            textBox_Records.Tag = totalValidRecords;
            textBox_Records.Text = validRecordString;
         }
         radioButton_PrintMode1.Enabled = (totalValidRecords == 1);
         if (totalValidRecords != 1 && radioButton_PrintMode1.Checked) {
            radioButton_PrintMode1.Checked = false;
            GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_PRINT_MODE"));
         }
      } //textBox_Records_Leave()

      /// <summary>
      /// Counts rows and columns before opening the record picker. When rows times columns exceed
      /// 100000 the user must confirm first; for example, 5000 rows with 25 columns give 125000
      /// cells. The one-shot flag is passed to the picker together with the data source.
      /// </summary>
      private void button_BrowseForRecords_Click(object sender, EventArgs e)
      {
         if (_setting.DataSource == null || !_setting.DataSource.IsReadyToConnect()) {
            return;
         }

         int totalRecords = GetTotalRecords();
         if (totalRecords < 0) return;

         int tableColumns = 0;
         bool yes = true;
         try {
            this.Cursor = Cursors.WaitCursor;
            using (DataSourceDBHelper dbhelper = _setting.DataSource.GetDBHelper()) {
               tableColumns = dbhelper.GetTableColumns().Sections.Count;
            }
         } catch (Exception ex) {
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("AUTODATA_SERVER_ERROR_GETDATA", new object[] { ex.Message }));
            return;
         } finally {
            this.Cursor = Cursors.Default;
         }
         // Repaints the form after the wait cursor so that any prompt is drawn over current
         // content.
         Update();

         if ((totalRecords * tableColumns) > 100000) {
            yes = GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("AUTODATA_SERVER_LARGE_TABLE_PROMPT", new object[] { _setting.DataSource.Table }), false);
         }
         if (yes) {
            AutoDataServerRecordSelector recordForm = new AutoDataServerRecordSelector();
            recordForm.SetData(_setting.DataSource, _bTemplateOneShotMode);
            // Only OK copies the picker's selection and count into the records box. Print mode 1
            // is then allowed only for a single record.
            if ((recordForm.ShowDialog(this) == DialogResult.OK)) {
               textBox_Records.Text = recordForm.GetSelectedRecords();
               textBox_Records.Tag = recordForm.GetTotalSelectedRecords().ToString();
               radioButton_PrintMode1.Enabled = (recordForm.GetTotalSelectedRecords() == 1);
               if (recordForm.GetTotalSelectedRecords() > 1 && radioButton_PrintMode1.Checked) {
                  radioButton_PrintMode1.Checked = false;
                  GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_PRINT_MODE"));
               }
            }
         }
      } //button_BrowseForRecords_Click()

      /// <summary>
      /// Once uses neither a fixed count nor a field, so both inputs are disabled.
      /// </summary>
      private void radioButton_PrintQuantityOnce_CheckedChanged(object sender, EventArgs e)
      {
         numericUpDown_PrintQuantity.Enabled = false;
         comboBox_PrintQuantityField.Enabled = false;
      } //radioButton_PrintQuantityOnce_CheckedChanged()

      /// <summary>
      /// Multiple uses the spinner count (2 to 65535) and no field.
      /// </summary>
      private void radioButton_PrintQuantityMultiple_CheckedChanged(object sender, EventArgs e)
      {
         numericUpDown_PrintQuantity.Enabled = true;
         comboBox_PrintQuantityField.Enabled = false;
      } //radioButton_PrintQuantityMultiple_CheckedChanged()

      /// <summary>
      /// Rebuilds the field list from the data source columns each time the option is toggled, and
      /// keeps the previous choice if its name still exists. Only columns whose oriontype is I, N
      /// or S are offered here, whereas the grid combo list and LoadDataSourceColumns also accept
      /// D.
      /// </summary>
      private void radioButton_PrintQuantityUseField_CheckedChanged(object sender, EventArgs e)
      {
         string strColumn = string.Empty;
         numericUpDown_PrintQuantity.Enabled = false;
         comboBox_PrintQuantityField.Enabled = true;
         this.Cursor = Cursors.WaitCursor;
         Update();
         // The selection is read before Items.Clear wipes it.
         if (comboBox_PrintQuantityField.SelectedIndex > -1) {
            strColumn = comboBox_PrintQuantityField.SelectedItem.ToString();
         }

         comboBox_PrintQuantityField.Items.Clear();
         XmlSetting columnsInfo = _setting.DataSource.GetColumnsInfo(true);
         if (columnsInfo != null) {
            string type;
            foreach (PropertyList pl in columnsInfo.Sections) { 
               if (!string.IsNullOrEmpty(pl.Id)) {
                  type = pl.GetProperty("oriontype");
                  if (type == "I" || type == "N" || type == "S") {
                     comboBox_PrintQuantityField.Items.Add(pl.Id);
                  }
               }
            }
         }
         if (!string.IsNullOrEmpty(strColumn) && comboBox_PrintQuantityField.Items.Contains(strColumn)) {
            comboBox_PrintQuantityField.SelectedIndex = comboBox_PrintQuantityField.FindStringExact(strColumn);
         }
         this.Cursor = Cursors.Default;
         Update();
      } //radioButton_PrintQuantityUseField_CheckedChanged()

      private void comboBox_PrintQuantityField_SelectedIndexChanged(object sender, EventArgs e)
      {
      } //comboBox_PrintQuantityField_SelectedIndexChanged()
      #endregion //dataSource

      #region logOptions
      /// <summary>
      /// Turning logging off clears Log All Printed Records. That option is enabled only when
      /// wait-for-ack and logging are both on and the folder exists. When it is disabled, it and Do
      /// Not Print Duplicates are cleared, and the duplicates box is enabled only while log-all is
      /// checked.
      /// </summary>
      private void checkBox_LogAutoDataActivity_CheckedChanged(object sender, EventArgs e)
      {
         if (bLoadingUIData)
            return;

         textBox_AutoDataLogFolder.Enabled = checkBox_LogAutoDataActivity.Checked;
         button_BrowseForAutoDataLogFolder.Enabled = checkBox_LogAutoDataActivity.Checked;
         if (!checkBox_LogAutoDataActivity.Checked) {
            checkBox_LogAllPrintedRecords.Checked = false;
         }
         checkBox_LogAllPrintedRecords.Enabled = checkBox_WaitForAckBeforeSendingNextRecord.Checked && checkBox_LogAutoDataActivity.Checked && !string.IsNullOrEmpty(textBox_AutoDataLogFolder.Text) && Directory.Exists(textBox_AutoDataLogFolder.Text);
         if (!checkBox_LogAllPrintedRecords.Enabled) {
            checkBox_LogAllPrintedRecords.Checked = false;
            checkBox_DoNotPrintDuplicateRecords.Checked = false;
         }
         checkBox_DoNotPrintDuplicateRecords.Enabled = checkBox_LogAllPrintedRecords.Checked;
      } //checkBox_LogAutoDataActivity_CheckedChanged()

      /// <summary>
      /// Re-evaluates the same chain as the logging checkbox, because a folder that does not exist
      /// disables Log All Printed Records and clears Do Not Print Duplicates.
      /// </summary>
      private void textBox_AutoDataLogFolder_TextChanged(object sender, EventArgs e)
      {
         if (bLoadingUIData)
            return;

         checkBox_LogAllPrintedRecords.Enabled = checkBox_WaitForAckBeforeSendingNextRecord.Checked && checkBox_LogAutoDataActivity.Checked && !string.IsNullOrEmpty(textBox_AutoDataLogFolder.Text) && Directory.Exists(textBox_AutoDataLogFolder.Text);
         if (!checkBox_LogAllPrintedRecords.Enabled) {
            checkBox_LogAllPrintedRecords.Checked = false;
            checkBox_DoNotPrintDuplicateRecords.Checked = false;
         }
         checkBox_DoNotPrintDuplicateRecords.Enabled = checkBox_LogAllPrintedRecords.Checked;
      } //textBox_AutoDataLogFolder_TextChanged()

      /// <summary>
      /// Browsing starts at the current folder when it exists. The text box changes only when the
      /// dialog returns an existing folder, so cancelling keeps the old value.
      /// </summary>
      private void button_BrowseForAutoDataLogFolder_Click(object sender, EventArgs e)
      {
         string folder = string.Empty;
         if (!string.IsNullOrEmpty(textBox_AutoDataLogFolder.Text) && Directory.Exists(textBox_AutoDataLogFolder.Text)) {
            folder = textBox_AutoDataLogFolder.Text;
         } else {
            folder = Environment.SpecialFolder.Desktop.ToString();
         }
         folder = FileIOUtility.BrowseFolderDialog(this, true, ThisUtils.GetResourceString("AUTODATA_SERVER_BROWSE_LOG_FOLDER"), folder, Environment.SpecialFolder.Desktop);
         if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder)) {
            textBox_AutoDataLogFolder.Text = folder;
         }
      } //button_BrowseForAutoDataLogFolder_Click()
      #endregion //logOptions

      #region TemplateMessage
      /// <summary>
      /// Converts user-chosen images into 1 bpp bitmaps sized for each printer's jet count and
      /// copies them into the printers' auto-data folder. The steps run in order: find the template
      /// printers, pick files, optionally pick target printers, convert in the background, check
      /// free space per printer, send through a job monitor, then delete the temporary files. A
      /// step that fails or is cancelled returns before the later steps run.
      /// </summary>
      private void button_ProcessAndCopyGraphicFilesToPrinter_Click(object sender, EventArgs e)
      {
         string strMsg = string.Empty;
         // Holding exactly Ctrl+Shift while clicking lets the user choose the target printers
         // instead of using every printer in the template.
         bool selectTarget = ((Control.ModifierKeys == (Keys.Control | Keys.Shift)));
#region Check Printers
         List<PrinterModel> printers = GetMessageReferencedPrinters();
         if ((printers == null) || (printers.Count == 0)) return;

#endregion //Check Printers

#region Load Graphic Files
         string supportedFormats = Host.GetSupportedImagesFilter(false, true);
         string myTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_GRAPHIC_FILES_TITLE");
         int iFilterIndex = 1;
         string[] selectedFiles = FileIOUtility.OpenFileDialogMultiSelect(this, supportedFormats, null, null, ref iFilterIndex, myTitle, null);
         // A null result means the file dialog was cancelled.
         if (selectedFiles == null) return;
#endregion //Load Graphic Files

#region Select Target if necessary
         if (selectTarget) {
            myTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_TARGET_PRINTER");
            string description = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_TARGET_PRINTER_DESC");
            string optionText = string.Empty;
            string[] printerIds = new string[printers.Count];
            bool selectContinuousPrinters = false;
            for (int i = 0; i < printers.Count; i++) {
               printerIds[i] = printers[i].Id;
            }

            using (PrintersSelectorForm frm = new PrintersSelectorForm()) {
               // The selector starts with the template printers' ids. On OK the printers list is
               // replaced by the chosen ids looked up in the printer manager; on cancel the method
               // returns.
               frm.SetData(new object[] { printerIds, selectContinuousPrinters });
               if (frm.SelectDataUI(this, myTitle, description, optionText, false, null, null, false, false, true, false, true)) {
                  object[] resultData = frm.GetData() as object[];
                  printerIds = resultData[0] as string[];
                  selectContinuousPrinters = (bool)resultData[1];
                  printers.Clear();
                  foreach (string id in printerIds) {
                     printers.Add(Host.PrinterManagerInstance.GetItem(id));
                  }
               } else {
                  return;
               }
            }
         }
#endregion //Select Target if necessary

#region Process Graphic Files
         // Collects the distinct jet counts across the target printers; each source file is
         // converted once per distinct value. Two printers with 16 jets and one with 32 give [16,
         // 32], so each image produces temporary files ending in .16 and .32.
         List<int> jets = new List<int>();
         foreach (PrinterModel printer in printers) {
            if (jets.IndexOf(printer.Jets) < 0) jets.Add(printer.Jets);
         }
         string[] tempOutputFiles = ProcessGraphicFilesUI(selectedFiles, jets.ToArray());
         if (tempOutputFiles == null) return;

         StringBuilder sbErr = new StringBuilder();
         int iSuccessed = 0;
         // ProcessGraphicFiles marks a failure with the prefix "Error:", and Substring(6) strips
         // those six characters to leave the reason. Failed entries are set to null in both
         // arrays, so the later loops skip them through their IsNullOrEmpty checks while both
         // arrays stay aligned by index.
         for (int i = 0; i < tempOutputFiles.Length; i++) {
            if (tempOutputFiles[i].StartsWith("Error:")) {
               string strOut = string.Format("* {0}  \t{1}", FileIOUtility.GetFileNameFromFullPath(selectedFiles[i]), tempOutputFiles[i].Substring(6).Trim());
               if (sbErr.Length > 0) sbErr.Append("\n");
               sbErr.Append(strOut);
               selectedFiles[i] = null;
               tempOutputFiles[i] = null;
            } else {
               iSuccessed++;
            }
         }
         // Conversion failures are listed in one error message. The process goes on with the
         // converted files, unless none of them succeeded.
         if (iSuccessed < selectedFiles.Length) {
            myTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_GRAPHIC_FILE_CONVERT_ERROR", new object[] { sbErr.ToString() });
            strMsg = myTitle;
            if (iSuccessed == 0) {
               strMsg += "\n\n";
               strMsg += ThisUtils.GetResourceString("AUTODATA_SERVER_NO_GRAPHIC_FILE");
            }

            GeneralUtility.ShowError(this, strMsg);
            if (iSuccessed == 0) return;
         }

#endregion //Process Graphic Files

#region Verify printer storage sizes
         // For each printer, sums the sizes of the converted files for its jet count and asks the
         // printer for product info. The difference of the first two returned values is scaled by
         // 1024*1024 and compared with the byte total. When space is short or the query fails, the
         // user is asked: Yes repeats the check and No cancels the whole copy.
         bool bCancel = false;
         long fileSizeTotal = 0;
         long fileSizeAvailable = 0;
         List<PrinterConnectionModel.PrinterJob> verifyJobs = new List<PrinterConnectionModel.PrinterJob>();
          foreach (PrinterModel printer in printers) {
            PrinterModel mPrinter = printer;
            string strExtension = "." + mPrinter.Jets;
            for (int i = 0; i < tempOutputFiles.Length; i++) {
               if (!string.IsNullOrEmpty(tempOutputFiles[i])) {
                  FileInfo info = new FileInfo(tempOutputFiles[i] + strExtension);
                  if (info.Exists) fileSizeTotal += info.Length;
               }
            }
            PrinterConnectionModel.PrinterJob verifyJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.ProductInfo);
            verifyJobs.Clear();
            verifyJobs.Add(verifyJob);
            IPrinterConnectionPanel printerConnectionPanel = Host.PrinterConnectionPanelInstance;
            while(bCancel == false) {
               myTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_CHECK_SPACE_TITLE", new object[]{ mPrinter.DisplayInfoName });
               strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CHECK_SPACE_DESC");
               if (printerConnectionPanel.ExecuteSimplePrinterJobs(this, mPrinter, myTitle, strMsg, verifyJobs)) {
                  double[] pos = verifyJob.Output as double[];
                  // Example: outputs of 12.5 and 10.0 give (12.5 - 10.0) * 1048576 = 2621440, and
                  // the loop leaves only when the file total is below that.
                  fileSizeAvailable = (long)((pos[0] - pos[1]) *1024 *1024);
                  if (fileSizeTotal < fileSizeAvailable) {
                     break;
                  } else {
                     strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CHECK_SPACE_NOSPACE", new object[] { mPrinter.DisplayInfoName, GeneralUtility.GetFileSizeString(fileSizeTotal), GeneralUtility.GetFileSizeString(fileSizeAvailable)});
                     if (!GeneralUtility.YesToPrompt(this, strMsg, false)) {
                        bCancel = true;
                        break;
                     }
                  }
               } else { //verify space failure
                  strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_CHECK_SPACE_FAILURE", new object[]{ mPrinter.DisplayInfoName});
                  if (!GeneralUtility.YesToPrompt(this, strMsg, false)){
                     bCancel = true;
                     break;
                  }
               }
            }
            if (bCancel) {
               break;
            }
         }

         if (bCancel) return;
#endregion //Verify printer storage sizes

#region Send Graphic files to printers

         // Builds one copy list per printer. The source is the temporary file with that printer's
         // jet extension, and the target is the original file name with a .bmp extension inside
         // the auto-data folder. SkipIfExists is false, so a file of the same name is sent again.
         List<PrinterCopyingFilesList> sendFiles = new List<PrinterCopyingFilesList>();
         foreach (PrinterModel printer in printers) {
            PrinterModel mPrinter = printer;
            string strExtension = "." + mPrinter.Jets;
            PrinterCopyingFilesList filesList = new PrinterCopyingFilesList(mPrinter);
            filesList.FileCleanFirst = false;
            for (int i = 0; i < tempOutputFiles.Length; i++) {
               if (!string.IsNullOrEmpty(tempOutputFiles[i])) {
                  string shortfn = FileIOUtility.GetFileNameWithoutExtensionFromFullPath(selectedFiles[i]) + ".bmp";
                  PrinterCopyingFilesList.PrinterFileData item = new PrinterCopyingFilesList.PrinterFileData();
                  item.SourceFile = tempOutputFiles[i] + strExtension;
                  item.TargetFile = Host.ORION_PRINTER_FTP_AUTODATA_FOLDER + shortfn;
                  item.PrettyName = shortfn;
                  item.SkipIfExists = false;
                  filesList.Files.Add(item);
               }
            }
            sendFiles.Add(filesList);
         }

         SendMessagePrinterJobMonitorForm jobMonitorForm = new SendMessagePrinterJobMonitorForm();

         verifyJobs.Clear();
         // A recursive create-directory job is handed to the monitor together with the file lists,
         // so that the auto-data folder can be created on the printer.
         PrinterConnectionModel.PrinterJob createDirJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.CreateDirectoryRecursive);
         createDirJob.JobData = Host.ORION_PRINTER_FTP_AUTODATA_FOLDER;
         createDirJob.Title = ThisUtils.GetResourceString("AUTODATA_SERVER_CREATE_FOLDER");
         verifyJobs.Add(createDirJob);
         myTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_SEND_MESSAGE_TITLE");
         // When Initialize fails, the monitor form is closed and disposed here; otherwise it is
         // shown modally by ShowUI.
         if (jobMonitorForm.Initialize(sendFiles, null, myTitle, verifyJobs, false)) {
            jobMonitorForm.ShowUI(this);
         } else {
            jobMonitorForm.Close();
            jobMonitorForm.Dispose();
         }
#endregion //Send Graphic files to printers

#region Delete processed files
         // Deletes the temporary output for every jet value produced, whether the send succeeded
         // or not.
         for (int i = 0; i < jets.Count; i++) {
            string strExtension = "." + jets[i];
            for (int j = 0; j < tempOutputFiles.Length; j++) {
               if (!string.IsNullOrEmpty(tempOutputFiles[j])) {
                  FileIOUtility.TryDeleteFile(tempOutputFiles[j] + strExtension);
               }
            }
         }
#endregion //Delete processed files
      } //button_ProcessAndCopyGraphicFilesToPrinter_Click()

      /// <summary>
      /// Deletes all .bmp files from the auto-data folder of every template printer, after one
      /// overall confirmation that lists the printers. For each printer the folder is listed first,
      /// then one delete job is queued per .bmp name. When there are several printers, each gets
      /// its own confirmation showing the file count.
      /// </summary>
      private void button_DeleteExistingGraphicFiles_Click(object sender, EventArgs e)
      {
#region Check Printers
         List<PrinterModel> printers = GetMessageReferencedPrinters();
         if ((printers == null) || (printers.Count == 0)) return;
#endregion //Check Printers

#region Confirm deletion
         string confirmMsg;
         StringBuilder sbPrinters = new StringBuilder();
         foreach (PrinterModel referencedPrinter in printers) {
            if (sbPrinters.Length > 0) sbPrinters.Append("\n");
            sbPrinters.Append("* " + referencedPrinter.DisplayInfoName);
         }

         confirmMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DELETE_GRAPHIC_FILES", new object[] { sbPrinters.ToString() });
         if (!GeneralUtility.YesToPrompt(this, confirmMsg, true)) return;
#endregion //Confirm deletion

#region Delete graphic files on each printer
         string title;
         string desc;
         string ftpPath;
         MessageModel.MessageFileInfo fileInfo = new MessageModel.MessageFileInfo();
         PrinterModel printer;
         List<PrinterConnectionModel.PrinterJob> printerJobs = new List<PrinterConnectionModel.PrinterJob>();
         List<string> shortfns = new List<string>();
         bool cancel = false;

         // cancel ends the loop. It is set when listing or deleting fails or is cancelled, and it
         // is cleared again when the user chooses to go on with the remaining printers.
         for (int i = 0; i < printers.Count && !cancel; i++) {
            printer = printers[i];
            shortfns.Clear();
            printerJobs.Clear();
            ftpPath = Host.ORION_PRINTER_FTP_AUTODATA_FOLDER;
            PrinterConnectionModel.PrinterJob enumJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.EnumeratesFileByFileSystemData);
            enumJob.JobData = ftpPath;
            printerJobs.Add(enumJob);
            title = ThisUtils.GetResourceString("AUTODATA_SERVER_CHECK_GRAPHIC_FILES_TITLE");
            desc = ThisUtils.GetResourceString("AUTODATA_SERVER_CHECK_GRAPHIC_FILES_DESC");
            if (Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobs(this, printer, title, desc, printerJobs)) {
               string[] fileInfoStrings = enumJob.Output as string[];
               if (fileInfoStrings != null && fileInfoStrings.Length > 0) {
                  foreach (string fileInfoString in fileInfoStrings) {
                     if(!string.IsNullOrEmpty(fileInfoString)) {
                        if (fileInfo.Parse(fileInfoString)) {
                           // Only names ending in .bmp, compared without regard to case, are
                           // collected, which matches the names written by the copy button.
                           if (fileInfo.FileName.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase)) {
                              shortfns.Add(fileInfo.FileName);
                           }
                        }
                     }
                  }
               }
            } else {
               cancel = true;
            }
            if(!cancel) {
               printerJobs.Clear();
               foreach (string shortfn in shortfns) {
                  PrinterConnectionModel.PrinterJob deleteJob = new PrinterConnectionModel.PrinterJob(PrinterConnectionModel.PrinterJobTypeEnum.DeleteFileOrEmptyDirectory);
                  deleteJob.JobData = ftpPath + shortfn;
                  deleteJob.Title = shortfn;
                  printerJobs.Add(deleteJob);
               }
               // An empty folder produces a notice instead of a delete run.
               if (printerJobs.Count == 0) {
                  confirmMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_NO_GRAPHIC_FILE_FOUND", new object[] { printer.DisplayInfoName });
                  GeneralUtility.ShowInformation(this, confirmMsg);
               } else {
                  confirmMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DELETE_GRAPHIC_FILES_CONFIRM", new object[] { printer.DisplayInfoName, shortfns.Count});
                  // A single printer skips the per-printer confirmation, because the first prompt
                  // already named it.
                  if (printers.Count == 1 || GeneralUtility.YesToPrompt(this, confirmMsg, false)) {
                     title = ThisUtils.GetResourceString("AUTODATA_SERVER_DELETE_GRAPHIC_FILES_TITLE", new object[] { printer.DisplayInfoName });
                     desc = ThisUtils.GetResourceString("AUTODATA_SERVER_DELETE_GRAPHIC_FILES_DESC");
                     if (!Host.PrinterConnectionPanelInstance.ExecuteCancellableSimplePrinterJobs(this, printer, title, desc, printerJobs)) {
                        cancel = true;
                     }
                  }
               }
            }
            // The prompt to continue appears only when printers remain after the current one.
            if (cancel && i < printers.Count - 1) {
               confirmMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_DELETE_GRAPHIC_FILES_FAILURE", new object[] { printer.DisplayInfoName});
               if (GeneralUtility.YesToPrompt(this, confirmMsg, true)) {
                  cancel = false;
               }
            }
         }
#endregion //Delete graphic files on each printer
      } //button_DeleteExistingGraphicFiles_Click()

      /// <summary>
      /// Lets the user pick a template message from a print node, starting at the current
      /// template's node and excluding its name. A different file, compared by path without regard
      /// to case, is opened, and the grid is rebuilt either way. Errors raised while fetching or
      /// opening the message are shown in a message box.
      /// </summary>
      private void button_BrowseForTemplateMessage_Click(object sender, EventArgs e)
      {
         if (Host.PrintNodeManagerInstance.PrintNodes.Count == 0) {
            return;
         }

         PrintNodeModel printNodeSource = null;
         string excludedMessage = string.Empty;
         string selectedPrintNodeId = string.Empty;
         List<string> messages = null;
         if (_message != null) {
            printNodeSource = _message.PrintNode;
            excludedMessage = _message.MessageName;
         }

         if (Host.PrintNodePanelInstance.SelectMessage(printNodeSource, ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_TEMPLATE_MESSAGE_TITLE"), false, false, excludedMessage, out selectedPrintNodeId, out messages)) {
            string selectedMessageFullName = string.Empty;

            try {
               // Only the first selected message is used.
               selectedMessageFullName = Host.PrintNodeStorageAgentInstance.GetMessage(selectedPrintNodeId, messages[0]);
               if (_message == null || !selectedMessageFullName.Equals(_message.MessageFileFullName, StringComparison.OrdinalIgnoreCase)) {
                  LoadMessageTemplateFile(selectedMessageFullName);
               }
               SetUIData_MessageTemplate();
            } catch (Exception exp) {
               GeneralUtility.ShowError(this, exp.Message);
            } finally {
            }
         }
         // Refreshes the controls that depend on having a data source or template, because the
         // template text may have changed.
         UpdateControlStatus();
      } //button_BrowseForTemplateMessage_Click()
      #endregion //TemplateMessage

      #region PrintMode
      /// <summary>
      /// Mode 1 works on a single record, so the quantity group and wait-for-ack are disabled.
      /// </summary>
      private void radioButton_PrintMode1_CheckedChanged(object sender, EventArgs e)
      {
         groupBox_PrintQuantity.Enabled = false;
         checkBox_WaitForAckBeforeSendingNextRecord.Enabled = false;
      } //radioButton_PrintMode1_CheckedChanged()

      /// <summary>
      /// Loop mode enables the quantity group. Wait-for-ack is offered only for templates that are
      /// not one-shot and that have at least one printer with ACK support.
      /// </summary>
      private void radioButton_PrintMode2_CheckedChanged(object sender, EventArgs e)
      {
         groupBox_PrintQuantity.Enabled = true;
         checkBox_WaitForAckBeforeSendingNextRecord.Enabled = !_bTemplateOneShotMode && !_bNoPrinterSupportPrintACK;
      } //radioButton_PrintMode2_CheckedChanged()

      /// <summary>
      /// Sequential repeat uses the same enable rules as loop mode.
      /// </summary>
      private void radioButton_PrintMode3_CheckedChanged(object sender, EventArgs e)
      {
         groupBox_PrintQuantity.Enabled = true;
         checkBox_WaitForAckBeforeSendingNextRecord.Enabled = !_bTemplateOneShotMode && !_bNoPrinterSupportPrintACK;
      } //radioButton_PrintMode3_CheckedChanged()
      #endregion //PrintMode

      #region Save and cleanup
      /// <summary>
      /// The form closes with OK only when GetUIData accepts every field; otherwise it stays open
      /// with the offending control focused.
      /// </summary>
      private void button_OK_Click(object sender, EventArgs e)
      {
         if (!GetUIData()) return;

         this.DialogResult = DialogResult.OK;
         this.Close();
      } //button_OK_Click()
      #endregion //Save and cleanup
      #endregion //Events
#endregion //Base Implementations

#region Local Implementations.

#region GraphicFiles
      /// <summary>
      /// Looks up each template printer id in the printer manager and skips ids it does not know.
      /// An empty result shows an error asking for a template, so callers only need to return.
      /// </summary>
      private List<PrinterModel> GetMessageReferencedPrinters()
      {
         List<PrinterModel> printers = new List<PrinterModel>();
         if (_message != null) {
            PrinterModel printer;
            foreach (MessageModel.PrinterData printerData in _message.PrintersData) {
               printer = Host.PrinterManagerInstance.GetItem(printerData.PrinterId);
               if(printer != null) printers.Add(printer);
            }
         }
         if (printers.Count == 0) {
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_TEMPLATE"));
         }
         return printers;
      } //GetMessageReferencedPrinters()
      #region processGraphicFiles
      /// <summary>
      /// Runs ProcessGraphicFiles on a background worker under a progress monitor that supports
      /// cancelling. Returns null when cancelled; otherwise it returns one entry per source file,
      /// holding either a temporary base path or an "Error:" text.
      /// </summary>
      private string[] ProcessGraphicFilesUI(string[] sourceFiles, int[] jets)
      {
         string title = ThisUtils.GetResourceString("AUTODATA_SERVER_CONVERT_GRAPHIC_FILE_TITLE");
         string desc = ThisUtils.GetResourceString("AUTODATA_SERVER_CONVERT_GRAPHIC_FILE_DESC");
         BackgroundWorker worker = new BackgroundWorker();
         object workerData = new object[] { sourceFiles, jets };
         worker.WorkerReportsProgress = true;
         worker.WorkerSupportsCancellation = true;
         worker.DoWork += new DoWorkEventHandler(processGraphicFilesBackgroundWorker_DoWork);
         RunWorkerCompletedEventArgs result = UIFactory.SimpleProcessMonitorUI(this, -1, title, desc, worker, workerData);
         if (result.Cancelled) return null;
         return result.Result as string[];
      } //ProcessGraphicFilesUI()
      /// <summary>
      /// e.Cancel is set when ProcessGraphicFiles returned null after a cancel request, so the
      /// monitor result reports Cancelled.
      /// </summary>
      private void processGraphicFilesBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
      {
         object[] workerData = e.Argument as object[];
         string[] sourceFiles = workerData[0] as string[];
         int[] jets = workerData[1] as int[];

         string[] tempOutputFiles = ProcessGraphicFiles(sender as BackgroundWorker, sourceFiles, jets);
         e.Cancel = (tempOutputFiles == null);
         e.Result = tempOutputFiles;
      } //processGraphicFilesBackgroundWorker_DoWork()
      /// <summary>
      /// Converts the files one by one and checks for cancellation before each one. Each file gets
      /// a fresh temporary name, and ProcessGraphicFile writes base.N for every jet count N. A
      /// failure on one file is stored as "Error:" plus the message and does not stop the rest.
      /// </summary>
      private string[] ProcessGraphicFiles(BackgroundWorker worker, string[] sourceFiles, int[] jets)
      {
         int percent = 0;
         string[] tempOutputFiles = new string[sourceFiles.Length];
         
         string sourcefn;
         string tempFile;
         string displayName;
         
         for (int i = 0; i < sourceFiles.Length; i++) {
            if (worker.CancellationPending) {
               return null;
            }
            // Progress is reported before and after each file; with 4 files, index 1 reports 25
            // and then 50.
            percent = (int)Math.Round((double)(i * 100f / sourceFiles.Length), 0);
            sourcefn = FileIOUtility.GetFileNameFromFullPath(sourceFiles[i]);
            displayName = string.Format("[{0} / {1}]  {2}", i + 1, sourceFiles.Length, sourcefn);
            worker.ReportProgress(0, new object[] { percent, displayName, string.Empty, null });
            tempOutputFiles[i] = null;
            tempFile = Host.GetTempFilename();
            try {
               ProcessGraphicFile(worker, sourceFiles[i], tempFile, jets, true);
               tempOutputFiles[i] = tempFile;
            } catch (Exception exp) {
               tempOutputFiles[i] = "Error:" + exp.Message;
            }
            percent = (int)Math.Round((double)((i + 1) * 100f / sourceFiles.Length), 0);
            worker.ReportProgress(0, new object[] { percent, displayName, string.Empty, null });
         }

         return tempOutputFiles;
      } //processGraphicFiles()

      /// <summary>
      /// Pipeline for each jet count: scale into a grayscale bitmap, reduce to 1 bpp (with
      /// Floyd-Steinberg dithering when floydDither is true), rotate 90 degrees, invert the colours
      /// and pad the width to a multiple of 8, then save as the base path plus ".N". errMessage is
      /// set before each stage, so an exception is rethrown with a message naming that stage and
      /// jet count, keeping the original as the inner exception.
      /// </summary>
      private void ProcessGraphicFile(BackgroundWorker worker, string sourceFile, string targetFile, int[] jets, bool floydDither)
      {
         Bitmap sourceBitmap = null;
         Bitmap grayScaleBitmap = null;
         Bitmap monoBitmap = null;
         Bitmap invertedBitmap = null;
         string errMessage = string.Empty;
         try {
            errMessage = ThisUtils.GetResourceString("AUTODATA_SERVER_CONVERT_ERROR_INVALID_FORMAT");
            sourceBitmap = FileIOUtility.LoadBitmapFromFile(sourceFile);
            int grayScaleThreshold = -1;
            Size grayscaleBitmapSize;
            for (int i = 0; i < jets.Length; i++) {
               grayscaleBitmapSize = sourceBitmap.Size;
               // Images taller than the jet count are scaled to exactly that height, keeping the
               // aspect ratio; shorter images keep their size. For 400x100 with 16 jets the width
               // is round(400*16/100) = 64, giving 64x16. A 2x1000 image with 7 jets rounds to
               // width 0, which is raised to 1.
               if (sourceBitmap.Height > jets[i] && jets[i] > 0) {
                  grayscaleBitmapSize = new Size((int)Math.Round((double)sourceBitmap.Width * jets[i] / sourceBitmap.Height), jets[i]);
                  if (grayscaleBitmapSize.Width == 0) grayscaleBitmapSize.Width = 1; //need at least a column of pixel
               }
               errMessage = ThisUtils.GetResourceString("AUTODATA_SERVER_CONVERT_ERROR_GRAYSCALE", new object[] { jets[i] });
               grayScaleBitmap = MonoBitmapDotMatrixHelper.ConvertImageToGrayscale(sourceBitmap, grayscaleBitmapSize);
               errMessage = ThisUtils.GetResourceString("AUTODATA_SERVER_CONVERT_ERROR_MONO", new object[] { jets[i] });
               // The threshold is reset for each jet value because it is passed by ref and may be
               // set by the conversion.
               grayScaleThreshold = -1;
               if (floydDither)
                  monoBitmap = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp_FloydSteinbergDither(grayScaleBitmap, ref grayScaleThreshold);
               else
                  monoBitmap = MonoBitmapDotMatrixHelper.ConvertGrayscaleBitmapToBitmap1bpp(grayScaleBitmap, ref grayScaleThreshold);
               grayScaleBitmap.Dispose(); //dereference gray scale bitmap as soon as possible.
               grayScaleBitmap = null;
               errMessage = ThisUtils.GetResourceString("AUTODATA_SERVER_CONVERT_ERROR_ROTATE", new object[] { jets[i] });
               MonoBitmapDotMatrixHelper.RotateBitmap(monoBitmap, 90);
               errMessage = ThisUtils.GetResourceString("AUTODATA_SERVER_CONVERT_ERROR_INVERSE_8X_WIDTH_ALIGN", new object[] { jets[i] });
               invertedBitmap = MonoBitmapDotMatrixHelper.InverseBitmapColorAndAdjustSizeFor8Times(monoBitmap);
               // The helper may return the very same bitmap. In that case it is not disposed here,
               // because invertedBitmap still uses it.
               if (invertedBitmap != monoBitmap) monoBitmap.Dispose(); //dereference non-inverted bitmap as soon as possible.
               monoBitmap = null;
               errMessage = ThisUtils.GetResourceString("AUTODATA_SERVER_CONVERT_ERROR_SAVE", new object[] { jets[i] });
               MonoBitmapDotMatrixHelper.Save1BppIndexedBitmap(invertedBitmap, targetFile + string.Format(".{0}", jets[i]));
               invertedBitmap.Dispose();
               invertedBitmap = null;
               errMessage = null;
            }
            sourceBitmap.Dispose(); //dereference source bitmap as soon as possible.
            sourceBitmap = null;
         } catch (Exception exp) {
            // The finally block disposes whichever bitmaps were still alive when the failure
            // happened.
            throw new Exception(errMessage, exp);
         } finally {
            if (sourceBitmap != null) sourceBitmap.Dispose();
            if (grayScaleBitmap != null) grayScaleBitmap.Dispose();
            if (monoBitmap != null) monoBitmap.Dispose();
            if (invertedBitmap != null) invertedBitmap.Dispose();
         }
      } //ProcessGraphicFile()
      #endregion //processGraphicFiles
#endregion //GraphicFiles

#region TemplateMessage
      /// <summary>
      /// Rebuilds the per-printer mappings from the template, then overlays saved columns that
      /// match by printer position and index. Indexes the saved setting has but the template lacks
      /// are dropped, and new indexes stay empty. Example: template printer 0 has indexes 1 and 2,
      /// the saved map is {1:"Name", 3:"Qty"}, and the result is {1:"Name", 2:""}. It always
      /// returns true.
      /// </summary>
      private bool LoadData()
      {
         _printerElementColumnMappingList.Clear();

         if (!string.IsNullOrEmpty(_setting.TemplateMessage)) {
            LoadMessageTemplateFile(_setting.TemplateMessage);
         }
         if (_setting.AutoDataIndexToDatabaseFieldList != null && _setting.AutoDataIndexToDatabaseFieldList.Count > 0) {
            int[] printerIndexes;
            // When the saved list and the template differ in length, only the positions present in
            // both are merged.
            for (int i = 0; i < _printerElementColumnMappingList.Count; i++) {
               if (i < _setting.AutoDataIndexToDatabaseFieldList.Count) {
                  printerIndexes = _printerElementColumnMappingList[i].Keys.ToArray();
                  foreach (int printerIndex in printerIndexes) {
                     if (_setting.AutoDataIndexToDatabaseFieldList[i].ContainsKey(printerIndex)) {
                        _printerElementColumnMappingList[i][printerIndex] = _setting.AutoDataIndexToDatabaseFieldList[i][printerIndex];
                     }
                  }
               }
            }
         }

         _columnsComboList = string.Empty;
         // The combo list comes from the saved data source's columns and stays empty without a
         // source.
         if (_setting.DataSource != null) {
            _columnsComboList = GenerateComboList(_setting.DataSource.GetColumnsInfo(true));
         }
         return true;
      } //LoadData()
      /// <summary>
      /// Does nothing when the same file, compared without regard to case, is already open.
      /// Otherwise the previous message is closed, the new one is opened, the template flags are
      /// recomputed and an empty mapping is created per printer, keyed by each auto-data element's
      /// index.
      /// </summary>
      private void LoadMessageTemplateFile(string messageFileFullName)
      {
         if (_message != null && messageFileFullName.Equals(_message.MessageFileFullName, StringComparison.OrdinalIgnoreCase)) return;

         if (_message != null) {
            _message.Close();
            _message = null;
         }

         _message = new MessageModel();
         _message.OpenMessage(null, messageFileFullName);
         _bTemplateOneShotMode = false;
         // The template counts as one-shot if any of its printers has OneShotMode.
         foreach (var message in _message.PrintersData) {
            MessageModel.PrinterData printer = message as MessageModel.PrinterData;
            if (printer.OneShotMode) {
               _bTemplateOneShotMode = true;
               break;
            }
         }
         _bTemplateAutoDataGraphics = false;
         foreach (var templatePrinter in _message.PrintersData) {
            MessageModel.PrinterData printer = templatePrinter;
            foreach (var elem in printer.GetElementListWithAutoData()) {
               ElementModel element = elem as ElementModel;
               if (element is GraphicElementModel) {
                  _bTemplateAutoDataGraphics = true;
                  break;
               }
            }
            if (_bTemplateAutoDataGraphics) {
               break;
            }
         }

         _bNoPrinterSupportPrintACK = true;
         // ACK support is read from the printer of each entry's first printhead; one supporting
         // printer is enough to clear the flag.
         foreach (var ackPrinter in _message.PrintersData) {
            MessageModel.PrinterData printer = ackPrinter;
            if (printer.PrintheadData[0].Printhead.Printer.IsFeatureSupported(PrinterFeatureEnum.PrintACk)) {
               _bNoPrinterSupportPrintACK = false;
               break;
            }
         }

         _printerElementColumnMappingList.Clear();
         ElementModel autoDataElement;
         Dictionary<int, string> map;
         // Elements of one printer that share an AutoDataIndex share one map entry, so a single
         // column feeds all of them.
         for (int i = 0; i < _message.PrintersData.Count; i++) {
            map = new Dictionary<int, string>();
            foreach (var autoDataElem in _message.PrintersData[i].GetElementListWithAutoData()) {
               autoDataElement = autoDataElem as ElementModel;
               map[autoDataElement.AutoDataIndex] = string.Empty;
            }
            _printerElementColumnMappingList.Add(map);
         }
      } //LoadMessageTemplateFile()
      /// <summary>
      /// Returns the saved column for the element's printer and index. It returns an empty string
      /// when there is no message, the index is not positive, the printer is not in the template,
      /// or the column is not in the current data source.
      /// </summary>
      private string GetElementMappingColumn(ElementModel element)
      {
         string mappingColumn = string.Empty;
         if (_message != null && _printerElementColumnMappingList != null && element.AutoDataIndex > 0) {
            int printerIndex = -1;
            for (int i = 0; i < _message.PrintersData.Count; i++) {
               if (element.PrintheadData.PrinterData == _message.PrintersData[i]) {
                  printerIndex = i;
                  break;
               }
            }
            if (printerIndex >= 0) {
               if (_printerElementColumnMappingList[printerIndex].ContainsKey(element.AutoDataIndex)) {
                  mappingColumn = _printerElementColumnMappingList[printerIndex][element.AutoDataIndex];
                  if (!IsColumnValid(mappingColumn)) mappingColumn = string.Empty;
               }
            }
         }
         return mappingColumn;
      } //GetElementMappingColumn()
      /// <summary>
      /// Checks the name against the data source's column list without regard to case; returns
      /// false when there is no data source.
      /// </summary>
      private bool IsColumnValid(string column)
      {
         bool ret = false;
         if (!string.IsNullOrEmpty(column) && _setting.DataSource != null) {
            foreach (PropertyList pl in _setting.DataSource.GetColumnsInfo(true).Sections) {
               if (column.Equals(pl.Id, StringComparison.OrdinalIgnoreCase)) {
                  ret = true;
                  break;
               }
            }
         }
         return ret;
      } //IsColumnValid()
      /// <summary>
      /// Stores the column for the element's printer and index. Returns false when the index is not
      /// positive or the element's printer is not in the template. GetUIData ignores the return
      /// value.
      /// </summary>
      private bool SetElementMappingColumn(ElementModel element, string column)
      {
         if (_message != null && _printerElementColumnMappingList != null && element.AutoDataIndex > 0) {
            int printerIndex = -1;
            for (int i = 0; i < _message.PrintersData.Count; i++) {
               if (element.PrintheadData.PrinterData == _message.PrintersData[i]) {
                  printerIndex = i;
                  break;
               }
            }
            if (printerIndex >= 0) {
               _printerElementColumnMappingList[printerIndex][element.AutoDataIndex] = column;
               return true;
            }
         }
         return false;
      } //SetElementMappingColumn()
      /// <summary>
      /// Clears and refills the assignment grid as a tree: the message at level 0, each substrate
      /// at level 1, each printhead at level 2, and at level 3 one editable row per auto-data
      /// element of that printhead, or a placeholder row. It then applies the one-shot and ACK
      /// rules to the print mode and quantity controls. It runs on load, on template change and on
      /// data source change.
      /// </summary>
      private void SetUIData_MessageTemplate()
      {
         textBox_TemplateMessage.Text = string.Empty;
         // Keeps only the fixed header rows.
         c1FlexGrid_DataAssignments.Rows.Count = c1FlexGrid_DataAssignments.Rows.Fixed;
         _elementRowList.Clear();
         if (_message == null) {
            return;
         }
         
         // The template is shown as the print node name and the message name; the node name is
         // empty when the manager no longer knows that node.
         PrintNodeModel printNode = Host.PrintNodeManagerInstance.GetItem(_message.PrintNode.Id);
         string printNodeName = string.Empty;
         if (printNode != null) {
            printNodeName = printNode.Name;
         }
         textBox_TemplateMessage.Text = printNodeName + "\\" + _message.MessageName;

         c1FlexGrid_DataAssignments.ComboList = _columnsComboList;
         AddRowNode(_message.MessageName, 0, true);

         Dictionary<int, int> graphicFiles = new Dictionary<int,int>();

         foreach (SubstrateModel substrate in _message.PrintNode.Substrates) {
            AddRowNode(substrate.Name, 1, true);
            graphicFiles = new Dictionary<int, int>();

            //1. loop substrate
            int orionLabelsGraphicFileMax = 0;
            for (int i = 0; i < substrate.Printheads.Count; i++)
            {
               MessageModel.PrintheadData printheadData = _message.GetPrintheadData(substrate.Printheads[i]);
               MessageModel.PrinterData printerData = printheadData.PrinterData;
               List<ElementModel> elementList = printerData.GetElementListWithAutoData();
               // Example label: type "X", id "123" and printhead index 2 give "X [S/N: 123] #2".
               string prettyPrinterName = printerData.PrinterTypeId + " [S/N: " + printerData.PrinterId + "] #" + printheadData.Printhead.Index;
               AddRowNode(prettyPrinterName, 2, true);

               orionLabelsGraphicFileMax = 0;
               foreach (var item in elementList) {
                  ElementModel element = item as ElementModel;
                  // The element list covers the whole printer, so only the elements on this
                  // printhead are listed under it.
                  if (element.PrintheadData == printheadData) {
                     orionLabelsGraphicFileMax++;
                     // Element rows show the element data followed by its index in brackets, such
                     // as "ABC [2]".
                     string data = element.Data + " [" + element.AutoDataIndex.ToString() + "]";
                     int nodeId = AddRowNode(data, 3, false);
                     _elementRowList.Add(element, nodeId);
                     // Pre-fills column 1 with the saved mapping, which is blank when the current
                     // source lacks that column.
                     c1FlexGrid_DataAssignments[nodeId, 1] = GetElementMappingColumn(element);
                  }
               } //orionLabels loop

               if (orionLabelsGraphicFileMax == 0) {
                  AddRowNode(ThisUtils.GetResourceString("AUTODATA_SERVER_NO_ADELEMENT"), 3, true);
               }
            } // printheadList loop
         }  // substrateList loop
         c1FlexGrid_DataAssignments.AutoSizeCols();

         //Set print mode UI
         button_SelectAllRecords.Enabled = !_bTemplateOneShotMode;
         // A one-shot template forces a quantity of once and disables the other quantity options
         // and the looping modes.
         if (_bTemplateOneShotMode && !radioButton_PrintQuantityOnce.Checked) {
            radioButton_PrintQuantityOnce.Checked = true;
         }
         radioButton_PrintQuantityMultiple.Enabled = !_bTemplateOneShotMode;
         radioButton_PrintQuantityUseField.Enabled = !_bTemplateOneShotMode;
         radioButton_PrintMode2.Enabled = !_bTemplateOneShotMode;
         radioButton_PrintMode3.Enabled = !_bTemplateOneShotMode;
         checkBox_WaitForAckBeforeSendingNextRecord.Enabled = !_bTemplateOneShotMode && !_bNoPrinterSupportPrintACK;
         if (_bNoPrinterSupportPrintACK) checkBox_WaitForAckBeforeSendingNextRecord.Checked = false;
         // Skipped while loading, because SetUIData sets the log boxes itself from the saved
         // values.
         if (!bLoadingUIData) {
            checkBox_LogAllPrintedRecords.Enabled = checkBox_WaitForAckBeforeSendingNextRecord.Checked && checkBox_LogAutoDataActivity.Checked && !string.IsNullOrEmpty(textBox_AutoDataLogFolder.Text) && Directory.Exists(textBox_AutoDataLogFolder.Text);
            if (!checkBox_LogAllPrintedRecords.Enabled) {
               checkBox_LogAllPrintedRecords.Checked = false;
               checkBox_DoNotPrintDuplicateRecords.Checked = false;
            }
         }
         checkBox_DoNotPrintDuplicateRecords.Enabled = checkBox_LogAllPrintedRecords.Checked;

         // A one-shot template forces mode 1 and gives it the print-once label. When more than one
         // record is selected, a notice is shown, but the selection is left in place here.
         if (_bTemplateOneShotMode) {
            radioButton_PrintMode2.Checked = false;
            radioButton_PrintMode3.Checked = false;
            checkBox_WaitForAckBeforeSendingNextRecord.Enabled = false;
            radioButton_PrintMode1.Checked = true;
            radioButton_PrintMode1.Text = ThisUtils.GetResourceString("AUTODATA_SERVER_PRINT_ONCE_THEN_STOP");
            radioButton_PrintMode1.Enabled = true;
            int selectedRecordCount = 0;
            int.TryParse(textBox_Records.Tag.ToString(), out selectedRecordCount);
            if (selectedRecordCount > 1) {
               string strMsg = string.Empty;
               string strTitle = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_A_RECORD");
               if (_message.PrintersData.Count == 1) {
                  strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_SINGLE_RECORD_SINGLE");
               } else {
                  strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_SINGLE_RECORD_MULTI");
               }
               MessageBox.Show(this, strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
         } else {
            // For other templates mode 1 keeps its single-record-repeat label.
            radioButton_PrintMode1.Text = ThisUtils.GetResourceString("AUTODATA_SERVER_SINGLE_RECORD_REPEAT");
         }
      } //SetUIData_MessageTemplate()
#endregion //TemplateMessage

#region Databinding
      /// <summary>
      /// One header row and two columns (element and field), with no fixed columns. Column 0 holds
      /// the tree and is read-only; column 1 is editable. Custom merging lets AddRowNode merge
      /// label rows across both columns.
      /// </summary>
      private void InitializeUI()
      {
         this.c1FlexGrid_DataAssignments.Rows.Count = 1;
         this.c1FlexGrid_DataAssignments.Cols.Count = 2;
         this.c1FlexGrid_DataAssignments.Cols.Fixed = 0;
         this.c1FlexGrid_DataAssignments.ExtendLastCol = true;
         this.c1FlexGrid_DataAssignments[0, 0] = ThisUtils.GetResourceString("AUTODATA_SERVER_ELEMENT");
         this.c1FlexGrid_DataAssignments[0, 1] = ThisUtils.GetResourceString("AUTODATA_SERVER_FIELD");
         this.c1FlexGrid_DataAssignments.Cols[0].Width = (int)(this.c1FlexGrid_DataAssignments.Width * 0.6);
         this.c1FlexGrid_DataAssignments.Cols[0].AllowMerging = true;
         this.c1FlexGrid_DataAssignments.Cols[0].AllowEditing = false;
         this.c1FlexGrid_DataAssignments.Cols[1].AllowMerging = true;
         this.c1FlexGrid_DataAssignments.Cols[1].AllowEditing = true;
         this.c1FlexGrid_DataAssignments.AllowSorting = AllowSortingEnum.None;
         this.c1FlexGrid_DataAssignments.AllowDragging = AllowDraggingEnum.None;
         this.c1FlexGrid_DataAssignments.Tree.Column = 0;
         this.c1FlexGrid_DataAssignments.Tree.Style = TreeStyleFlags.Leaf;
         this.c1FlexGrid_DataAssignments.AllowMerging = AllowMergingEnum.Custom;
         this.c1FlexGrid_DataAssignments.AllowResizing = AllowResizingEnum.None;
         this.c1FlexGrid_DataAssignments.SelectionMode = SelectionModeEnum.Row;
      } //InitializeUI()
      /// <summary>
      /// Appends a tree node row and returns its index, which is the row count before the add.
      /// Label rows are merged across both columns; element rows are unmerged, so column 1 stays a
      /// separate editable cell.
      /// </summary>
      private int AddRowNode(string text, int level, bool merge) {
         int nodeId = c1FlexGrid_DataAssignments.Rows.Count;
         c1FlexGrid_DataAssignments.Rows.Add();
         c1FlexGrid_DataAssignments[nodeId, 0] = text;
         c1FlexGrid_DataAssignments.Rows[nodeId].IsNode = true;
         c1FlexGrid_DataAssignments.Rows[nodeId].Node.Level = level;
         if (merge) {
            CellRange range = c1FlexGrid_DataAssignments.GetCellRange(nodeId, 0, nodeId, 1);
            c1FlexGrid_DataAssignments.MergedRanges.Add(range);
         } else {
            CellRange range = c1FlexGrid_DataAssignments.GetCellRange(nodeId, 0, nodeId, 1);
            c1FlexGrid_DataAssignments.MergedRanges.Remove(range);
         }
         return nodeId;
      } //AddRowNode()

      private void RefreshTableColumnList()
      {
         if (_setting.DataSource == null || !_setting.DataSource.IsReadyToConnect()) {
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("AUTODATA_SERVER_DBSETTING_ERROR_NODB"));
            return;
         }
         try {
            this.Cursor = Cursors.WaitCursor;
            _setting.DataSource.RetrieveColumnsInfo();
            LoadDataSourceColumns(comboBox_PrintQuantityField, _setting.DataSource.GetColumnsInfo(true), _setting.IdColumn);
         } catch (Exception ex) {
            GeneralUtility.ShowError(this, ThisUtils.GetResourceString("AUTODATA_SERVER_ERROR_RETRIEVECOLUMNFAIL", new object[] { ex.Message }));
         } finally {
            this.Cursor = Cursors.Default;
         }
      } //RefreshTableColumnList

      /// <summary>
      /// Refills the combo with I, N, S and D columns, then reselects the current text, or
      /// selectedColumn when the text is blank. When column info exists, the record selection text
      /// and Tag are also cleared.
      /// </summary>
      private void LoadDataSourceColumns(ComboBox comboBox, XmlSetting columnsInfo, string selectedColumn)
      {
         string strColumn = comboBox.Text.Trim();
         if (string.IsNullOrEmpty(strColumn)) strColumn = selectedColumn;
         comboBox.Items.Clear();
         if (columnsInfo != null) {
            string type;
            foreach (PropertyList pl in columnsInfo.Sections) {
               if (!string.IsNullOrEmpty(pl.Id)) {
                  type = pl.GetProperty("oriontype");
                  if (type == "I" || type == "N" || type == "S" || type == "D") {
                     comboBox.Items.Add(pl.Id);
                  }
               }
            }
            comboBox.SelectedItem = strColumn;
            textBox_Records.Text = string.Empty;
            textBox_Records.Tag = string.Empty;
         }
      } //LoadDataSourceColumns()

      /// <summary>
      /// Validates the controls and writes them into _setting in two phases: first the data source,
      /// records and run options, then the template, mappings and print mode. Each check throws
      /// with a user message after setting control, which the catch then focuses. Values written
      /// before a failure stay in _setting. Returns true only when both phases pass.
      /// </summary>
      private bool GetUIData()
      {
         bool ret = false;
         Control control = null;

#region Check and get Data source
         try {
            // The data source must exist and be ready to connect before records can be counted.
            if (_setting.DataSource == null || !_setting.DataSource.IsReadyToConnect()) {
               control = browseDataSourceButton;
               throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_DBSETTING_ERROR_NODB"));
            }

            if (string.IsNullOrEmpty(textBox_Records.Text)) {
               control = textBox_Records;
               throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_THE_RECORDS"));
            }
            // A cache of -1 forces a count. A failed count has already shown its own error, so the
            // exception message is empty and no second dialog appears.
            if (_totalRecords == -1) {
               if (GetTotalRecords() < 0) {
                  control = browseDataSourceButton;
                  throw new Exception(string.Empty);
               }
            }
            string validRecordString;
            // Normalises the record string against the row count and stores both the canonical
            // text and the count.
            int totalValidRecords = ValidateSelectedRecords(textBox_Records.Text, _totalRecords, out validRecordString);
            if (totalValidRecords < 0) {
               control = textBox_Records;
               throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_ERROR_INVALID_RECORDS_FORMAT"));
            }
            textBox_Records.Tag = totalValidRecords;
            textBox_Records.Text = validRecordString;
            _setting.SelectedRecords = textBox_Records.Text;
            _setting.TotalSelectedRecords = Convert.ToInt32(textBox_Records.Tag);

            if (radioButton_PrintQuantityMultiple.Checked) {
               _setting.PrintQuantityOption = (int)AutoDataServerSetting.PrintQuantityOptions.Multiple;
               if (string.IsNullOrEmpty(numericUpDown_PrintQuantity.Text)) {
                  control = numericUpDown_PrintQuantity;
                  throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_PRINT_QUANTITY"));
               }
               // Clamped to 2..65535, the same limits as the spinner.
               _setting.PrintQuantityUserValue = Convert.ToInt32(numericUpDown_PrintQuantity.Text);
               if (_setting.PrintQuantityUserValue < 2) {
                  _setting.PrintQuantityUserValue = 2;
               } else if (_setting.PrintQuantityUserValue > 65535) {
                  _setting.PrintQuantityUserValue = 65535;
               }
            } else if (radioButton_PrintQuantityUseField.Checked) {
               _setting.PrintQuantityOption = (int)AutoDataServerSetting.PrintQuantityOptions.Field;
               if (comboBox_PrintQuantityField.SelectedItem == null) {
                  control = comboBox_PrintQuantityField;
                  throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_QUANTITY_FIELD"));
               }
               _setting.PrintQuantityFieldValue = comboBox_PrintQuantityField.SelectedItem.ToString();
            } else {
               _setting.PrintQuantityOption = (int)AutoDataServerSetting.PrintQuantityOptions.Once;
            }

            if (string.IsNullOrEmpty(numericUpDown_PrinterStatusFrequency.Text)) {
               control = numericUpDown_PrinterStatusFrequency;
               throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SET_STATUS_FREQUENCY"));
            }
            // The status interval is clamped to 1..300 seconds.
            _setting.StatusUpdateInterval = Convert.ToInt16(numericUpDown_PrinterStatusFrequency.Text);
            if (_setting.StatusUpdateInterval < 1) {
               _setting.StatusUpdateInterval = 1;
            } else if (_setting.StatusUpdateInterval > 300) {
               _setting.StatusUpdateInterval = 300;
            }

            _setting.LogOperation = checkBox_LogAutoDataActivity.Checked;
            // Logging needs an existing folder; otherwise logging is turned off in the setting and
            // the user is sent to the folder box.
            if (checkBox_LogAutoDataActivity.Checked) {
               if (Directory.Exists(textBox_AutoDataLogFolder.Text)) {
                  _setting.LogFolder = FileIOUtility.NormalizeFolderName(textBox_AutoDataLogFolder.Text);
               } else {
                  _setting.LogOperation = false;
                  _setting.LogFolder = string.Empty;
                  control = textBox_AutoDataLogFolder;
                  throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_LOG_FOLDER_EMPTY"));
               }
            }
            
            _setting.LogAllPrintedRecords = checkBox_LogAllPrintedRecords.Checked;
            _setting.DoNotPrintDuplicateRecords = checkBox_DoNotPrintDuplicateRecords.Checked;

            _setting.DoNotSendMessage = checkBox_DoNotSendMessage.Checked;
            _setting.ClearAutoDataQueueBeforeSendingDataToPrinter = checkBox_ClearAutoDataQueueBeforeSendingData.Checked;

            // Enforces the dependencies whatever the checkboxes show: duplicate suppression needs
            // log-all, and log-all needs logging.
            if (!_setting.LogOperation) {
               _setting.LogAllPrintedRecords = false;
            }
            if (!_setting.LogAllPrintedRecords) {
               _setting.DoNotPrintDuplicateRecords = false;
            }

         } catch (Exception exp) {
            // An empty message means the error was already shown; only the focus moves.
            if (!string.IsNullOrEmpty(exp.Message)) {
               GeneralUtility.ShowError(this, exp.Message);
            }
            if (control != null && control.CanFocus) {
               control.Focus();
            }
            this.Cursor = Cursors.Default;
            return ret;
         }
#endregion //Check and get Data source

#region Check and get TemplateMessage
         try {
            string msgFull = string.Empty;
            if (_message != null) {
               msgFull = _message.MessageFileFullName;
            }
            // The template file must still exist on disk.
            if (!string.IsNullOrEmpty(msgFull) && File.Exists(msgFull)) {
               _setting.TemplateMessage = msgFull;
            } else {
               control = textBox_TemplateMessage;
               throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_TEMPLATE_MESSAGE_PROMPT"));
            }

            //save AutoDataIndex to DatabaseField map
            string column;
            // Every element row must have a field; the first blank row is selected and focused.
            foreach (var item in _elementRowList) {
               column = string.Empty;
               if (c1FlexGrid_DataAssignments[item.Value, 1] != null) {
                  column = c1FlexGrid_DataAssignments[item.Value, 1].ToString();
                  SetElementMappingColumn(item.Key, column);
               }
               if (string.IsNullOrEmpty(column)) {
                  c1FlexGrid_DataAssignments.Row = item.Value;
                  control = c1FlexGrid_DataAssignments;
                  throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_DATABASE_FIELD"));
               }
            }
            // Stores a new list holding the same per-printer dictionaries. An empty mapping list
            // means no template printers were loaded, which is rejected.
            if (_printerElementColumnMappingList.Count > 0) {
               List<Dictionary<int, string>> list;
               list = new List<Dictionary<int, string>>();
               list.AddRange(_printerElementColumnMappingList);
               _setting.AutoDataIndexToDatabaseFieldList = list;
            } else {
               control = textBox_TemplateMessage;
               throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_VALID_TEMPLATE_MESSAGE"));
            }

            //Set print mode
            if (radioButton_PrintMode2.Checked) {
               _setting.PrintModeOption = (int)AutoDataServerSetting.PrintModeOptions.Loop;
            } else if (radioButton_PrintMode3.Checked) {
               _setting.PrintModeOption = (int)AutoDataServerSetting.PrintModeOptions.SequentialRepeat;
            } else {
               _setting.PrintModeOption = (int)AutoDataServerSetting.PrintModeOptions.SingleRecordRepeat;
               // A one-shot template accepts only a single record in mode 1.
               if (_bTemplateOneShotMode && _setting.TotalSelectedRecords > 1) {
                  control = textBox_Records;
                  string strMsg = string.Empty;
                  if (_message.PrintersData.Count == 1) {
                     strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_SINGLE_RECORD_SINGLE");
                  }
                  else {
                     strMsg = ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_SINGLE_RECORD_MULTI");
                  }
                  throw new Exception(strMsg);
               }
            }
            // Wait-for-ack is saved only when some template printer supports ACK.
            _setting.WaitForAckBeforeSendingNextRecord = checkBox_WaitForAckBeforeSendingNextRecord.Checked && !_bNoPrinterSupportPrintACK;
            _setting.DelayAfterSendingRecordStatus = checkBox_DelayAfterSendingRecord.Checked;

            if (string.IsNullOrEmpty(numericUpDown_DelayAfterSendingRecord.Text)) {
               control = numericUpDown_DelayAfterSendingRecord;
               throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SET_WAIT_PERIOD"));
            }
            // The delay is clamped to 0..30000 milliseconds.
            _setting.DelayAfterSendingRecordValue = Convert.ToInt16(numericUpDown_DelayAfterSendingRecord.Text);
            if (_setting.DelayAfterSendingRecordValue < 0) {
               _setting.DelayAfterSendingRecordValue = 0;
            } else if (_setting.DelayAfterSendingRecordValue > 30000) {
               _setting.DelayAfterSendingRecordValue = 30000;
            }
            
            // Mode 1 never waits for ACK.
            if (_setting.PrintModeOption == (int)AutoDataServerSetting.PrintModeOptions.SingleRecordRepeat) {
               _setting.WaitForAckBeforeSendingNextRecord = false;
            }

            // Saving clears the remaining-record progress held in the setting.
            _setting.RemainingSelectedRecords = "";
            _setting.TotalRemainingSelectedRecords = 0;

            // Sequential repeat cannot be combined with skipping duplicate records.
            if (_setting.PrintModeOption == (int)AutoDataServerSetting.PrintModeOptions.SequentialRepeat && _setting.DoNotPrintDuplicateRecords) {
               throw new Exception(ThisUtils.GetResourceString("AUTODATA_SERVER_SEQUENTIAL_REPEAT_DO_NOT_PRINT_ISSUE"));
            }
            ret = true;
         } catch (Exception exp) {
            if (!string.IsNullOrEmpty(exp.Message)) {
               GeneralUtility.ShowError(this, exp.Message);
            }
            if (control != null && control.CanFocus) {
               control.Focus();
            }
         }
#endregion //Check and get TemplateMessage
         this.Cursor = Cursors.Default;
         return ret;
      } //GetUIData()

      /// <summary>
      /// Shows the data source and reloads the field combo; Tag receives the saved count. Without a
      /// source, the text, combo and Tag are cleared.
      /// </summary>
      private void SetUIData_DataSource()
      {
         if (_setting.DataSource == null) {
            dataSourceTextBox.Text = string.Empty;
            comboBox_PrintQuantityField.Items.Clear();
            comboBox_PrintQuantityField.Text = string.Empty;
            textBox_Records.Tag = string.Empty;
         } else {
            dataSourceTextBox.Text = _setting.DataSource.ToString();
            LoadDataSourceColumns(comboBox_PrintQuantityField, _setting.DataSource.GetColumnsInfo(true), _setting.IdColumn);
            textBox_Records.Tag = _setting.TotalSelectedRecords.ToString();
         }
      } //SetUIData_DataSource()
      /// <summary>
      /// Parses comma-separated numbers and ranges into sorted, merged, 1-based ranges, clipped to
      /// maxIndex when it is positive. Returns the number of records covered and the canonical
      /// string. Returns -1 for empty text, for characters other than digits, commas, hyphens and
      /// spaces, or for a part that is zero or cannot be parsed. Returns 0 when every range lies
      /// beyond maxIndex.
      /// </summary>
      private int ValidateSelectedRecords(string selectedRecordString, int maxIndex, out string resultRecordString)
      {
         resultRecordString = null;
         int ret = -1;
         if (string.IsNullOrEmpty(selectedRecordString)) {
            return -1;
         }
         
         StringBuilder sb;
         sb = new StringBuilder(selectedRecordString);
         // Only digits may remain once the separators are removed; "1;3" returns -1.
         sb.Replace(",", "");
         sb.Replace("-", "");
         sb.Replace(" ", "");
         char c;
         foreach (var item in sb.ToString()) {
            c = item as char? ?? default(char);
            if (c < '0' || c > '9') {
               return -1;
            }
         } //check missing
         string[] recordSegments = selectedRecordString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
         if (recordSegments == null || recordSegments.Length == 0) {
            return -1;
         }

         List<int[]> ranges = new List<int[]>();
         foreach (var item in recordSegments) {
            string recordString = item as string;
            // "3-" and "-3" both split into one part and act as "3"; "1-2-3" has three parts and
            // fails.
            string[] range = recordString.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (range == null || range.Length == 0 || range.Length > 2) {
               return -1;
            }
            int min = -1;
            if (!int.TryParse(range[0], out min)) {
               return -1;
            }
            if (!(min > 0)) {
               return -1;
            }
            int max = min;
            if (range.Length > 1) {
               if (!int.TryParse(range[1], out max)) {
                  return -1;
               }
               if (!(max > 0)) {
                  return -1;
               }
            }
            // Reversed ranges are accepted, so "9-4" becomes 4..9.
            if (max < min) {
               int tmp = min;
               min = max;
               max = tmp;
            }

            //ignore out-range value because may check some restrictions here
            if (maxIndex > 0 && max > maxIndex) {
               // With maxIndex 100, "90-120" becomes 90..100 and "150-160" is skipped.
               if (min > maxIndex) {
                  continue;
               } else {
                  max = maxIndex;
               }
            }

            // Ranges stay sorted and do not overlap. The new range is appended after the last one,
            // inserted before the first, replaces all of them when it covers them, or is merged
            // with the ranges it overlaps.
            int iRangeCount = ranges.Count;
            // Ranges past the end, such as 5..6 after [1,2], are appended; touching ones, such as
            // 3..4 after [1,2], are joined later by the adjacency pass.
            if (ranges.Count == 0 || min > ranges[iRangeCount - 1][1]) {
               ranges.Add(new int[] { min, max });
            } else if (max < ranges[0][0]) {
               if (max > 0) {
                  ranges.Insert(0, new int[] { min, max });
               }
            } else if(min <= ranges[0][0] && max >= ranges[iRangeCount - 1][1]) {
               ranges.Clear();
               ranges.Add(new int[] { min, max });
            }else {
               // startIndex is the first range ending at or after min, and endIndex the last range
               // starting at or before max. startIndex > endIndex means the new range fits in a
               // gap: [1,2],[8,9] with 4..5 give start 1 and end 0, so it is inserted at 1.
               int startIndex = -1;
               for (int i = 0; i < ranges.Count; i++) {
                  if (min <= ranges[i][1]) {
                     startIndex = i;
                     break;
                  }
               }
               int endIndex = -1;
               for (int i = ranges.Count - 1; i >= 0; i--) {
                  if (max >= ranges[i][0]) {
                     endIndex = i;
                     break;
                  }
               }
               if (startIndex > endIndex) { //no conflict
                  ranges.Insert(startIndex, new int[] { min, max });
               } else if (startIndex == endIndex) {
                  if (max > ranges[endIndex][1]) {
                     ranges[endIndex][1] = max;
                  }
                  if (min < ranges[startIndex][0]) {
                     ranges[startIndex][0] = min;
                  }
               } else {
                  // Spans several ranges: the start range is widened through the end range and the
                  // ranges after it are removed. [1,2],[4,5],[8,9] with 3..8 give start 1 and end
                  // 2, and the list becomes [1,2],[3,9].
                  if (max > ranges[endIndex][1]) {
                     ranges[endIndex][1] = max;
                  }
                  if (min < ranges[startIndex][0]) {
                     ranges[startIndex][0] = min;
                  }
                  ranges[startIndex][1] = ranges[endIndex][1];
                  ranges.RemoveRange(startIndex + 1, endIndex - startIndex);
               }
            }

         } //check ranges
         //consider adjacent ranges
         for (int i = ranges.Count - 1; i >= 1; i--) {
            // Joins touching ranges, so [1,2] and [3,9] become [1,9]. The loop runs backwards so
            // that RemoveAt does not shift entries not yet visited.
            if (ranges[i][0] - ranges[i - 1][1] <= 1) {
               ranges[i - 1][1] = ranges[i][1];
               ranges.RemoveAt(i);
            }
         }

         // Example: "5-3, 10, 1-2, 4" with maxIndex 8 gives "1-5" and returns 5; 10 lies beyond
         // the table and is dropped.
         sb.Clear();
         ret = 0;
         foreach (var item in ranges) {
            if (sb.Length > 0) {
               sb.Append(",");
            }
            if (item[0] == item[1]) {
               sb.Append(item[0]);
            } else {
               sb.Append(item[0].ToString() + "-" + item[1].ToString());
            }
            // Each range adds its length; [4,9] adds 6.
            ret += (item[1] - item[0] + 1);
         }
         resultRecordString = sb.ToString();

         return ret;
      } //ValidateSelectedRecords()

      /// <summary>
      /// Pushes _setting into the controls in dependency order: data source and records, quantity,
      /// status interval, the logging chain, the template grid, then print mode and timing. It ends
      /// with the single-record and one-shot rules. Any exception is shown, and the control status
      /// is refreshed either way.
      /// </summary>
      private void SetUIData()
      {
         UpdateControlStatus();
         ((TextBox)numericUpDown_PrintQuantity.Controls[1]).MaxLength = 5;
         ((TextBox)numericUpDown_DelayAfterSendingRecord.Controls[1]).MaxLength = 5;
         ((TextBox)numericUpDown_PrinterStatusFrequency.Controls[1]).MaxLength = 3;
         try {
            this.Cursor = Cursors.WaitCursor;
            Update();
            SetUIData_DataSource();
            textBox_Records.Text = _setting.SelectedRecords;
            textBox_Records.Tag = _setting.TotalSelectedRecords.ToString();
            this.Cursor = Cursors.Default;
            Update();
            numericUpDown_PrintQuantity.Text = _setting.PrintQuantityUserValue.ToString();
            // FindStringExact returns -1 for a missing name, which leaves nothing selected.
            comboBox_PrintQuantityField.SelectedIndex = comboBox_PrintQuantityField.FindStringExact(_setting.PrintQuantityFieldValue);
            if (_setting.PrintQuantityOption == (int)AutoDataServerSetting.PrintQuantityOptions.Multiple) {
               radioButton_PrintQuantityMultiple.Checked = true;
            } else if (_setting.PrintQuantityOption == (int)AutoDataServerSetting.PrintQuantityOptions.Field) {
               radioButton_PrintQuantityUseField.Checked = true;
            } else {
               radioButton_PrintQuantityOnce.Checked = true;
            }
            numericUpDown_PrinterStatusFrequency.Text = _setting.StatusUpdateInterval.ToString();
            checkBox_LogAutoDataActivity.Checked = _setting.LogOperation;
            textBox_AutoDataLogFolder.Enabled = checkBox_LogAutoDataActivity.Checked;
            if (Directory.Exists(_setting.LogFolder)) {
               textBox_AutoDataLogFolder.Text = _setting.LogFolder;
            }
            textBox_AutoDataLogFolder.Text = _setting.LogFolder;
            button_BrowseForAutoDataLogFolder.Enabled = checkBox_LogAutoDataActivity.Checked;
            if (checkBox_LogAutoDataActivity.Checked) {
               // Log All Printed Records is restored under the same rule as the handlers, because
               // the handlers are silenced while loading.
               checkBox_LogAllPrintedRecords.Enabled = _setting.WaitForAckBeforeSendingNextRecord && _setting.LogOperation && !string.IsNullOrEmpty(_setting.LogFolder) && Directory.Exists(_setting.LogFolder);
               checkBox_LogAllPrintedRecords.Checked = _setting.LogAllPrintedRecords;
               if (!checkBox_LogAllPrintedRecords.Enabled) {
                  checkBox_LogAllPrintedRecords.Checked = false;
                  checkBox_DoNotPrintDuplicateRecords.Checked = false;
               }
            } else {
               checkBox_LogAllPrintedRecords.Checked = false;
               checkBox_LogAllPrintedRecords.Enabled = false;
            }
            if (checkBox_LogAllPrintedRecords.Checked) {
               checkBox_DoNotPrintDuplicateRecords.Enabled = true;
               checkBox_DoNotPrintDuplicateRecords.Checked = _setting.DoNotPrintDuplicateRecords;
            } else {
               checkBox_DoNotPrintDuplicateRecords.Checked = false;
               checkBox_DoNotPrintDuplicateRecords.Enabled = false;
            }
            
            // The grid and the one-shot rules run before print mode is restored below.
            SetUIData_MessageTemplate();
            checkBox_DoNotSendMessage.Checked = _setting.DoNotSendMessage;
            // Clearing the auto-data queue is offered only when Do Not Send Message is set.
            if (checkBox_DoNotSendMessage.Checked) {
               checkBox_ClearAutoDataQueueBeforeSendingData.Enabled = true;
               checkBox_ClearAutoDataQueueBeforeSendingData.Checked = _setting.ClearAutoDataQueueBeforeSendingDataToPrinter;
            } else {
               checkBox_ClearAutoDataQueueBeforeSendingData.Checked = false;
               checkBox_ClearAutoDataQueueBeforeSendingData.Enabled = false;
            }

            if (_setting.PrintModeOption == (int)AutoDataServerSetting.PrintModeOptions.Loop) {
               radioButton_PrintMode2.Checked = true;
            } else if (_setting.PrintModeOption == (int)AutoDataServerSetting.PrintModeOptions.SequentialRepeat) {
               radioButton_PrintMode3.Checked = true;
            } else {
               radioButton_PrintMode1.Checked = true;
            }
            checkBox_WaitForAckBeforeSendingNextRecord.Checked = _setting.WaitForAckBeforeSendingNextRecord;
            checkBox_DelayAfterSendingRecord.Checked = _setting.DelayAfterSendingRecordStatus;
            numericUpDown_DelayAfterSendingRecord.Text = _setting.DelayAfterSendingRecordValue.ToString();
            numericUpDown_DelayAfterSendingRecord.Enabled = checkBox_DelayAfterSendingRecord.Checked;
            int selectedRecordCount = 0;
            int.TryParse(textBox_Records.Tag.ToString(), out selectedRecordCount);
            // Mode 1 applies to one record only, so a saved mode 1 with several records is
            // unchecked with a notice.
            radioButton_PrintMode1.Enabled = (selectedRecordCount == 1);
            if (selectedRecordCount > 1 && radioButton_PrintMode1.Checked) {
               radioButton_PrintMode1.Checked = false;
               MessageBox.Show(this, ThisUtils.GetResourceString("AUTODATA_SERVER_SELECT_PRINT_MODE"), "Orion", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // The one-shot restrictions are applied again after the saved quantity option was
            // restored above.
            if (_bTemplateOneShotMode && !radioButton_PrintQuantityOnce.Checked) {
               radioButton_PrintQuantityOnce.Checked = true;
            }
            radioButton_PrintQuantityMultiple.Enabled = !_bTemplateOneShotMode;
            radioButton_PrintQuantityUseField.Enabled = !_bTemplateOneShotMode;
            button_SelectAllRecords.Enabled = !_bTemplateOneShotMode;
         } catch (Exception exp) {
            GeneralUtility.ShowError(this, exp.Message);
         }
         UpdateControlStatus();
      } //SetUIData()

      /// <summary>
      /// Joins the names of I, N, S and D columns with "|" for the grid's ComboList, and returns an
      /// empty string when there are no columns. Columns A (I), B (X) and C (S) give "A|C".
      /// </summary>
      private string GenerateComboList(XmlSetting columnsInfo) {
         StringBuilder sb = new StringBuilder();
         if (columnsInfo != null) {
            string type;
            foreach (PropertyList pl in columnsInfo.Sections) { 
               if (!string.IsNullOrEmpty(pl.Id)) {
                  type = pl.GetProperty("oriontype");
                  if (type == "I" || type == "N" || type == "S" || type == "D") {
                     if (sb.Length > 0) {
                        sb.Append("|");
                     }
                     sb.Append(pl.Id);
                  }
               }
            }
         }
         return sb.ToString();
      } //GenerateComboList()

      /// <summary>
      /// OK, record browsing, quantity by field and the grid all need a data source, and the grid
      /// also needs a template text. Select All is also disabled for one-shot templates.
      /// </summary>
      private void UpdateControlStatus()
      {
         bool bValidDataSource = (_setting.DataSource != null);
         bool bValidTemplateMessage = !string.IsNullOrEmpty(textBox_TemplateMessage.Text);
         button_OK.Enabled = bValidDataSource;
         button_BrowseForRecords.Enabled = bValidDataSource;
         button_SelectAllRecords.Enabled = (bValidDataSource && !_bTemplateOneShotMode);
         radioButton_PrintQuantityUseField.Enabled = bValidDataSource;
         c1FlexGrid_DataAssignments.Enabled = (!bValidDataSource ? false : bValidTemplateMessage);
      } //UpdateControlStatus()

      /// <summary>
      /// Duplicate suppression depends on logging all printed records.
      /// </summary>
      private void checkBox_LogAllPrintedRecords_CheckedChanged(object sender, EventArgs e)
      {
         if (!checkBox_LogAllPrintedRecords.Checked) {
            checkBox_DoNotPrintDuplicateRecords.Checked = false;
         }
         checkBox_DoNotPrintDuplicateRecords.Enabled = checkBox_LogAllPrintedRecords.Checked;
      } //checkBox_LogAllPrintedRecords_CheckedChanged()

      /// <summary>
      /// Log All Printed Records needs wait-for-ack, logging and an existing folder.
      /// </summary>
      private void checkBox_WaitForAckBeforeSendingNextRecord_CheckedChanged(object sender, EventArgs e)
      {
         checkBox_LogAllPrintedRecords.Enabled = checkBox_WaitForAckBeforeSendingNextRecord.Checked && checkBox_LogAutoDataActivity.Checked && !string.IsNullOrEmpty(textBox_AutoDataLogFolder.Text) && Directory.Exists(textBox_AutoDataLogFolder.Text);
         if (!checkBox_LogAllPrintedRecords.Enabled) {
            checkBox_LogAllPrintedRecords.Checked = false;
         }
      } //checkBox_WaitForAckBeforeSendingNextRecord_CheckedChanged()

      /// <summary>
      /// The delay spinner is editable only while the delay is on.
      /// </summary>
      private void checkBox_DelayAfterSendingRecord_CheckedChanged(object sender, EventArgs e)
      {
         numericUpDown_DelayAfterSendingRecord.Enabled = checkBox_DelayAfterSendingRecord.Checked;
      } //checkBox_DelayAfterSendingRecord_CheckedChanged()

      /// <summary>
      /// Keeps the value within the designer limits of 2..65535.
      /// </summary>
      private void numericUpDown_PrintQuantity_ValueChanged(object sender, EventArgs e)
      {
         //ATTENTION: workaround to avoid invalid value.
         if (numericUpDown_PrintQuantity.Value < numericUpDown_PrintQuantity.Minimum) {
            numericUpDown_PrintQuantity.Value = numericUpDown_PrintQuantity.Minimum;
         }
         if (numericUpDown_PrintQuantity.Value > numericUpDown_PrintQuantity.Maximum) {
            numericUpDown_PrintQuantity.Value = numericUpDown_PrintQuantity.Maximum; 
         }
      } //numericUpDown_PrintQuantity_ValueChanged()

      /// <summary>
      /// Keeps the value within the designer limits of 0..30000 milliseconds.
      /// </summary>
      private void numericUpDown_DelayAfterSendingRecord_ValueChanged(object sender, EventArgs e)
      {
         //ATTENTION: workaround to avoid invalid value.
         if (numericUpDown_DelayAfterSendingRecord.Value < numericUpDown_DelayAfterSendingRecord.Minimum) {
            numericUpDown_DelayAfterSendingRecord.Value = numericUpDown_DelayAfterSendingRecord.Minimum;
         }
         if (numericUpDown_DelayAfterSendingRecord.Value > numericUpDown_DelayAfterSendingRecord.Maximum) {
            numericUpDown_DelayAfterSendingRecord.Value = numericUpDown_DelayAfterSendingRecord.Maximum; 
         }
      } //numericUpDown_DelayAfterSendingRecord_ValueChanged()

      /// <summary>
      /// Keeps the value within the designer limits of 1..300 seconds.
      /// </summary>
      private void numericUpDown_PrinterStatusFrequency_ValueChanged(object sender, EventArgs e)
      {
         //ATTENTION: workaround to avoid invalid value.
         if (numericUpDown_PrinterStatusFrequency.Value < numericUpDown_PrinterStatusFrequency.Minimum) {
            numericUpDown_PrinterStatusFrequency.Value = numericUpDown_PrinterStatusFrequency.Minimum;
         }
         if (numericUpDown_PrinterStatusFrequency.Value > numericUpDown_PrinterStatusFrequency.Maximum) {
            numericUpDown_PrinterStatusFrequency.Value = numericUpDown_PrinterStatusFrequency.Maximum; 
         }
      } //numericUpDown_PrinterStatusFrequency_ValueChanged()

      /// <summary>
      /// Unchecking Do Not Send Message also clears and disables the option to clear the queue.
      /// </summary>
      private void checkBox_DoNotSendMessage_CheckedChanged(object sender, EventArgs e)
      {
         if (!checkBox_DoNotSendMessage.Checked) {
            checkBox_ClearAutoDataQueueBeforeSendingData.Checked = false;
         }
         checkBox_ClearAutoDataQueueBeforeSendingData.Enabled = checkBox_DoNotSendMessage.Checked;
      } //checkBox_DoNotSendMessage_CheckedChanged()
#endregion //Databinding
#endregion //LocalImplementations
   } //Class_AutoDataServerSettingsForm
} //Namespace_NorleRio.Orion.UIAutoDataServer

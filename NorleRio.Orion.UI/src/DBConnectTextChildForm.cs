/*
 * Collects the settings for a text-file data source in a borderless child form: the file path,
 * fixed-length or delimited columns, the column lengths or delimiter, a skip-line marker, and the
 * header-row, trim and quote-removal options. SetData copies a DataSourceModel's properties into
 * private fields and then into the controls. GetUIData validates the controls and copies them back
 * into those fields. GetData builds a new model from the fields only, so GetUIData must succeed
 * first for edits to reach it. Browsing for a file or generating one raises
 * DataChangedEventHandler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using System.IO;
using System.Linq;
using System.Text;
using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;


namespace NorleRio.Orion.UI
{
    public class DBConnectTextChildForm : System.Windows.Forms.Form, IDbConnectStringCollector
    {

		#region Fields (4) 

        /// <summary>
        /// These limits only trigger a yes/no prompt in browseButton_Click; a file over them can
        /// still be accepted.
        /// </summary>
        public static int MAX_NUM_LINES = 500000;
        /// <summary>
        /// Divided by 1024 twice for the prompt text, this gives 50.
        /// </summary>
        public static int MAX_FILE_LENGTH = 52428800;    // 50 MB
		
        private IContainer components = null;
        
        /// <summary>
        /// The fields hold the values last loaded by SetData or accepted by GetUIData, and GetData
        /// reads nothing else; SetData's fallbacks differ from these initial values, giving true
        /// for header row and trim.
        /// </summary>
        private string _fileName = string.Empty;
        private bool _columnFixedLength = false;
        /// <summary>
        /// The delimiter and skip-line flag are stored decoded, while their text boxes show them
        /// through EncodeEscapeChars.
        /// </summary>
        private string _columnDelimiter = ",";
        private string _columnLengthList = string.Empty;
        private string _skipLineFlag = string.Empty;
        private bool _headerRow = false;
        private bool _trimSpace = false;
        private bool _removeQuotationMarks = false;

        private TableLayoutPanel tableLayoutPanel;
        private Label fileNameLabel;
        private Button browseButton;
        private TextBox fileNameTextBox;
        private GroupBox formatGroupBox;
        private RadioButton fixedLengthRadioButton;
        private RadioButton delimitedCharRadioButton;
        private TextBox delimitedCharTextBox;
        private Label fixedLengthLabel;
        private TextBox fixedLengthTextBox;
        private Label skipLineFlagLabel;
        private TextBox skipLineFlagTextBox;
        private Button genRandomCodeButton;
        private CheckBox headerRowCheckBox;
        private CheckBox trimSpaceCheckBox;
        private CheckBox removeQuotationMarksCheckBox;

		#endregion Fields 

		#region Public Events (1) 

        /// <summary>
        /// NotifyDataChanged raises this with null EventArgs, and only when browsing or generating
        /// puts a new path in the box, not when the user types.
        /// </summary>
        public event EventHandler DataChangedEventHandler;

		#endregion Public Events 

		#region Constructors (1) 

        public DBConnectTextChildForm() 
        {
            this.InitializeComponent();
        }

		#endregion Constructors 

		#region Public Methods (4) 

        public DBMSTypeEnum GetDBMSType()
        {
            return DBMSTypeEnum.TEXT;
        }


        /// <summary>
        /// Each property falls back to a default when absent, and the method returns true whatever
        /// it loads.
        /// </summary>
        public bool SetData(DataSourceModel dataSource) 
        {
            _fileName = dataSource.DataSourceName;
            _columnFixedLength = dataSource.Properties.GetBoolProperty("ColumnFixedLength", false);
            _columnDelimiter = dataSource.Properties.GetProperty("ColumnDelimiter", ",");
            _columnLengthList = dataSource.Properties.GetProperty("ColumnLengthList", string.Empty);
            _skipLineFlag = dataSource.Properties.GetProperty("SkipLineFlag", string.Empty);
            _headerRow = dataSource.Properties.GetBoolProperty("HeaderRow", true);
            _trimSpace = dataSource.Properties.GetBoolProperty("TrimSpace", true);
            _removeQuotationMarks = dataSource.Properties.GetBoolProperty("RemoveQuotationMarks", false);
            SetUIData();
            return true;
        }


        /// <summary>
        /// Each check throws an exception with a localized message and records the control to
        /// focus; the catch shows the message when prompt is set and returns false. The fields are
        /// assigned before the column-length and delimiter checks, so a failure there leaves them
        /// partly updated.
        /// </summary>
        public bool GetUIData(bool prompt) 
        {
            bool bSucceed = false;
            Control ctlFocus = null;

            try
            {
                if (string.IsNullOrEmpty(fileNameTextBox.Text.Trim())) 
                {
                    ctlFocus = fileNameTextBox;
                    throw new System.Exception(ThisUtils.GetResourceString("DBCONN_TEXT_NODB"));
                }

                if(!File.Exists(fileNameTextBox.Text)) 
                {
                    ctlFocus = fileNameTextBox;
                    throw new System.Exception(ThisUtils.GetResourceString("DBCONN_TEXT_DBNOTFOUND"));
                }

                _fileName = fileNameTextBox.Text.Trim();
                _columnFixedLength = this.fixedLengthRadioButton.Checked;
                _columnLengthList = this.fixedLengthTextBox.Text.Trim();
                // DecodeCommonEscapedChars is the counterpart of the EncodeEscapeChars call in
                // SetUIData that fills this box.
                _columnDelimiter = TextElementModel.DecodeCommonEscapedChars(this.delimitedCharTextBox.Text);
                _skipLineFlag = TextElementModel.DecodeCommonEscapedChars(this.skipLineFlagTextBox.Text);
                _headerRow = this.headerRowCheckBox.Checked;
                _trimSpace = this.trimSpaceCheckBox.Checked;
                _removeQuotationMarks = this.removeQuotationMarksCheckBox.Checked;

                if (_columnFixedLength) 
                {
                    if (string.IsNullOrEmpty(_columnLengthList)) 
                    {
                        ctlFocus = fixedLengthTextBox;
                        throw new System.Exception(ThisUtils.GetResourceString("DBCONN_TEXT_NOCOLLENGH"));
                    }
                    
                    int[] lenList = TextDBHelper.ParseColumnLengthList(_columnLengthList);
                    // A null result means the list could not be parsed.
                    if (lenList == null) 
                    {
                        ctlFocus = fixedLengthTextBox;
                        throw new System.Exception(ThisUtils.GetResourceString("DBCONN_TEXT_INVALIDCOLLENGH"));
                    }
                    
                    // Rebuilds the parsed lengths as a plain comma list and writes it to both the
                    // field and the box, so lengths parsed as 10, 5 and 8 are stored as "10,5,8".
                    StringBuilder builder = new StringBuilder();
                    foreach (int len in lenList) 
                    {
                        if (builder.Length > 0) builder.Append(',');
                        builder.Append(len.ToString());
                    }
                    _columnLengthList = builder.ToString();
                    this.fixedLengthTextBox.Text = _columnLengthList;
                } 
                else 
                {
					// Delimited mode needs a non-empty delimiter after decoding.
					if (string.IsNullOrEmpty(_columnDelimiter)) 
                    {
                        ctlFocus = delimitedCharTextBox;
						throw new System.Exception(ThisUtils.GetResourceString("DBCONN_TEXT_NODELIMITER"));
					}
                }
     
                bSucceed = true;

            }
            catch (System.Exception excep)
            {
                // An exception with an empty message produces no dialog but still yields false.
                if (prompt && !string.IsNullOrEmpty(excep.Message))
                {
                    GeneralUtility.ShowError(this, excep.Message, null);
                }
                
                // Focus is set only when the control can take it; a disabled or hidden control is
                // skipped.
                if (ctlFocus != null && ctlFocus.CanFocus) 
                {
                    ctlFocus.Focus();
                }
            }
			
			return bSucceed;
		}


        /// <summary>
        /// Returns a fresh model on each call, built from the fields and not from the controls.
        /// </summary>
        public DataSourceModel GetData() 
        {
            DataSourceModel dataSource = new DataSourceModel();
            dataSource.DBMS = this.GetDBMSType();
            dataSource.DataSourceName = _fileName;
            dataSource.Properties.SetProperty("ColumnFixedLength", _columnFixedLength);
            dataSource.Properties.SetProperty("ColumnDelimiter", _columnDelimiter);
            dataSource.Properties.SetProperty("ColumnLengthList", _columnLengthList);
            dataSource.Properties.SetProperty("SkipLineFlag", _skipLineFlag);
            dataSource.Properties.SetProperty("HeaderRow", _headerRow);
            dataSource.Properties.SetProperty("TrimSpace", _trimSpace);
            dataSource.Properties.SetProperty("RemoveQuotationMarks", _removeQuotationMarks);
            return dataSource;
        }


		#endregion Public Methods 

		#region Protected Methods (1) 

        protected override void Dispose(bool disposing) 
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


		#endregion Protected Methods 

		#region Private Methods (10) 

        /// <summary>
        /// Designer layout; text and positions come from the form's resources. Only browse,
        /// generate, the column-length key filter and the two radio buttons have handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DBConnectTextChildForm));
            this.tableLayoutPanel = new TableLayoutPanel();
            this.headerRowCheckBox = new CheckBox();
            this.genRandomCodeButton = new Button();
            this.skipLineFlagTextBox = new TextBox();
            this.skipLineFlagLabel = new Label();
            this.fileNameLabel = new Label();
            this.browseButton = new Button();
            this.fileNameTextBox = new TextBox();
            this.formatGroupBox = new GroupBox();
            this.removeQuotationMarksCheckBox = new CheckBox();
            this.fixedLengthLabel = new Label();
            this.fixedLengthTextBox = new TextBox();
            this.delimitedCharTextBox = new TextBox();
            this.fixedLengthRadioButton = new RadioButton();
            this.delimitedCharRadioButton = new RadioButton();
            this.trimSpaceCheckBox = new CheckBox();
            this.tableLayoutPanel.SuspendLayout();
            this.formatGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.headerRowCheckBox, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.genRandomCodeButton, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.skipLineFlagTextBox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.skipLineFlagLabel, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.fileNameLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.browseButton, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.fileNameTextBox, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.formatGroupBox, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.trimSpaceCheckBox, 2, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // headerRowCheckBox
            // 
            resources.ApplyResources(this.headerRowCheckBox, "headerRowCheckBox");
            this.headerRowCheckBox.Name = "headerRowCheckBox";
            this.headerRowCheckBox.UseVisualStyleBackColor = true;
            // 
            // genRandomCodeButton
            // 
            this.tableLayoutPanel.SetColumnSpan(this.genRandomCodeButton, 2);
            resources.ApplyResources(this.genRandomCodeButton, "genRandomCodeButton");
            this.genRandomCodeButton.Name = "genRandomCodeButton";
            this.genRandomCodeButton.UseVisualStyleBackColor = true;
            this.genRandomCodeButton.Click += new EventHandler(this.genRandomCodeButton_Click);
            // 
            // skipLineFlagTextBox
            // 
            resources.ApplyResources(this.skipLineFlagTextBox, "skipLineFlagTextBox");
            this.skipLineFlagTextBox.Name = "skipLineFlagTextBox";
            // 
            // skipLineFlagLabel
            // 
            resources.ApplyResources(this.skipLineFlagLabel, "skipLineFlagLabel");
            this.skipLineFlagLabel.Name = "skipLineFlagLabel";
            // 
            // fileNameLabel
            // 
            resources.ApplyResources(this.fileNameLabel, "fileNameLabel");
            this.fileNameLabel.Name = "fileNameLabel";
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            // 
            // fileNameTextBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.fileNameTextBox, 2);
            resources.ApplyResources(this.fileNameTextBox, "fileNameTextBox");
            this.fileNameTextBox.Name = "fileNameTextBox";
            // 
            // formatGroupBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.formatGroupBox, 3);
            this.formatGroupBox.Controls.Add(this.removeQuotationMarksCheckBox);
            this.formatGroupBox.Controls.Add(this.fixedLengthLabel);
            this.formatGroupBox.Controls.Add(this.fixedLengthTextBox);
            this.formatGroupBox.Controls.Add(this.delimitedCharTextBox);
            this.formatGroupBox.Controls.Add(this.fixedLengthRadioButton);
            this.formatGroupBox.Controls.Add(this.delimitedCharRadioButton);
            resources.ApplyResources(this.formatGroupBox, "formatGroupBox");
            this.formatGroupBox.Name = "formatGroupBox";
            this.formatGroupBox.TabStop = false;
            // 
            // removeQuotationMarksCheckBox
            // 
            resources.ApplyResources(this.removeQuotationMarksCheckBox, "removeQuotationMarksCheckBox");
            this.removeQuotationMarksCheckBox.Name = "removeQuotationMarksCheckBox";
            this.removeQuotationMarksCheckBox.UseVisualStyleBackColor = true;
            // 
            // fixedLengthLabel
            // 
            resources.ApplyResources(this.fixedLengthLabel, "fixedLengthLabel");
            this.fixedLengthLabel.Name = "fixedLengthLabel";
            // 
            // fixedLengthTextBox
            // 
            resources.ApplyResources(this.fixedLengthTextBox, "fixedLengthTextBox");
            this.fixedLengthTextBox.Name = "fixedLengthTextBox";
            this.fixedLengthTextBox.KeyPress += new KeyPressEventHandler(this.fixedLengthTextBox_KeyPress);
            // 
            // delimitedCharTextBox
            // 
            resources.ApplyResources(this.delimitedCharTextBox, "delimitedCharTextBox");
            this.delimitedCharTextBox.Name = "delimitedCharTextBox";
            // 
            // fixedLengthRadioButton
            // 
            resources.ApplyResources(this.fixedLengthRadioButton, "fixedLengthRadioButton");
            this.fixedLengthRadioButton.Name = "fixedLengthRadioButton";
            this.fixedLengthRadioButton.UseVisualStyleBackColor = true;
            this.fixedLengthRadioButton.CheckedChanged += new EventHandler(this.fixedLengthRadioButton_CheckedChanged);
            // 
            // delimitedCharRadioButton
            // 
            resources.ApplyResources(this.delimitedCharRadioButton, "delimitedCharRadioButton");
            this.delimitedCharRadioButton.Checked = true;
            this.delimitedCharRadioButton.Name = "delimitedCharRadioButton";
            this.delimitedCharRadioButton.TabStop = true;
            this.delimitedCharRadioButton.UseVisualStyleBackColor = true;
            this.delimitedCharRadioButton.CheckedChanged += new EventHandler(this.delimitedCharRadioButton_CheckedChanged);
            // 
            // trimSpaceCheckBox
            // 
            resources.ApplyResources(this.trimSpaceCheckBox, "trimSpaceCheckBox");
            this.tableLayoutPanel.SetColumnSpan(this.trimSpaceCheckBox, 2);
            this.trimSpaceCheckBox.Name = "trimSpaceCheckBox";
            this.trimSpaceCheckBox.UseVisualStyleBackColor = true;
            // 
            // DBConnectTextChildForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DBConnectTextChildForm";
            this.ShowInTaskbar = false;
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.formatGroupBox.ResumeLayout(false);
            this.formatGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }


        private void DBConnectExcelChildForm_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Opens a file dialog seeded with the current path. For a chosen file it checks the size
        /// and then the line count, and asks the user whenever a limit is exceeded. Declining
        /// throws an empty-message exception that is caught with no dialog, leaving the path box
        /// unchanged.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            string filename = this.fileNameTextBox.Text.Trim();
            filename = FileIOUtility.OpenFileDialog(this, ThisUtils.GetResourceString("DBCONN_TEXT_DBFILTER"),
                filename, null, null);
            if (!string.IsNullOrEmpty(filename))
            {
                // Both errors and limit prompts use this title and message.
                string strTitle = ThisUtils.GetResourceString("DBCONN_TEXT_FILETOOLARGE");
                string strMessage = ThisUtils.GetResourceString("DBCONN_TEXT_FILETOOLARGEMESSAGE", 
                    DBConnectTextChildForm.MAX_FILE_LENGTH / 1024 / 1024, DBConnectTextChildForm.MAX_NUM_LINES);
                try
                {
                    // check the file size before it's open with File.ReadLines
                    FileInfo fileInfo = new FileInfo(filename);
                    // Checked first so an oversized file can be refused before its lines are read.
                    if (fileInfo.Length > DBConnectTextChildForm.MAX_FILE_LENGTH)
                    {
                        if (!GeneralUtility.YesToPrompt(this, strMessage, true, null)) 
                        {
                            throw new System.Exception(string.Empty);
                        }
                    }

                    // check the number of lines before load
                    Application.UseWaitCursor = true;
                    // DoEvents lets the wait cursor show before the blocking line count.
                    Application.DoEvents();
                    // Reads the whole file once just to count its lines.
                    int linesCount = System.IO.File.ReadLines(filename).Count();
                    Application.UseWaitCursor = false;
                    Application.DoEvents();
                    // Up to MAX_NUM_LINES + 1 lines pass without asking: 500001 lines are
                    // accepted, 500002 prompt.
                    if (linesCount > DBConnectTextChildForm.MAX_NUM_LINES + 1)
                    {
                        if (!GeneralUtility.YesToPrompt(this, strMessage, true, null)) 
                        {
                            throw new System.Exception(string.Empty);
                        }
                    }

                    // Only a file that passed or was confirmed reaches the box and notifies
                    // listeners.
                    this.fileNameTextBox.Text = filename;
                    NotifyDataChanged();
                }
                catch (System.OutOfMemoryException exp)
                {
                    if (!string.IsNullOrEmpty(exp.Message))
                    {
                        GeneralUtility.ShowError(this, exp.Message, strTitle);
                    }
                }
                catch (System.Exception exp)
                {
                    if (!string.IsNullOrEmpty(exp.Message))
                    {
                        GeneralUtility.ShowError(this, exp.Message, strTitle);
                    }
                }
                finally
                {
                    // Resets the cursor even when counting throws or the user declines.
                    Application.UseWaitCursor = false;
                    Application.DoEvents();
                }

            }
        }


        private void delimitedCharRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUIStatus();
        }


        private void fixedLengthRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUIStatus();
        }


        /// <summary>
        /// Filters typed characters only, allowing digits, commas and whatever else the helper
        /// accepts, so GetUIData still parses and validates the list.
        /// </summary>
        private void fixedLengthTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!GeneralUtility.IsNumericKeyCharOrShortcutChar(e.KeyChar, ","))
            {
                e.Handled = true;
            }
        }


        private void genRandomCodeButton_Click(object sender, EventArgs e)
        {
            string strFilename = this.fileNameTextBox.Text.Trim();
            // An empty result means nothing was generated and the form is left unchanged.
            string strGenFilename = UIFactory.GenerateRandomCodeUI(this, strFilename);
			if (!string.IsNullOrEmpty(strGenFilename)) {
				this.fileNameTextBox.Text = strGenFilename;
                // The header-row option is cleared for a generated file.
                this.headerRowCheckBox.Checked = false;
				NotifyDataChanged();
			}
        }


        /// <summary>
        /// Sets both radio buttons explicitly and shows escape sequences for special characters,
        /// then refreshes which controls are enabled.
        /// </summary>
        private void SetUIData() 
        {
            fileNameTextBox.Text = _fileName;
            fixedLengthRadioButton.Checked = _columnFixedLength;
            delimitedCharRadioButton.Checked = !_columnFixedLength;
            fixedLengthTextBox.Text = _columnLengthList;
            delimitedCharTextBox.Text = TextElementModel.EncodeEscapeChars(_columnDelimiter);
            skipLineFlagTextBox.Text = TextElementModel.EncodeEscapeChars(_skipLineFlag);
            headerRowCheckBox.Checked = _headerRow;
            trimSpaceCheckBox.Checked = _trimSpace;
            removeQuotationMarksCheckBox.Checked = _removeQuotationMarks;
            UpdateUIStatus();
        }


        /// <summary>
        /// Enables only the controls for the chosen format; quote removal belongs to delimited
        /// mode. Disabled boxes keep their text, and GetUIData still reads them all.
        /// </summary>
        private void UpdateUIStatus()
        {
            bool bFixedLength = fixedLengthRadioButton.Checked;
            delimitedCharTextBox.Enabled = !bFixedLength;
            removeQuotationMarksCheckBox.Enabled = !bFixedLength;
            fixedLengthLabel.Enabled = bFixedLength;
            fixedLengthTextBox.Enabled = bFixedLength;
        }


        private void NotifyDataChanged() 
        {
            // No subscribers means nothing is raised.
            if (DataChangedEventHandler != null) 
            {
                DataChangedEventHandler(this, null);
            }
        }


		#endregion Private Methods 
    }

}

/*
 * Shows one editable row for each auto data definition, plus a print count, and sends them to the
 * printer as one text in which the values are joined by '~' and the count comes last. The
 * definitions are sorted by index when the panel is built; on Load the panel asks its parent to
 * close if there are none, or else builds the rows. The text reaches the printer in two ways:
 * GetUIData builds _autoData and PrepareApplyDataJobList wraps it in a job, or a scanned "data:"
 * command fills the boxes and writes at once. Each path has its own completion handler, which
 * moves to the UI thread and shows the result in resultLabel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using System.Xml.Serialization;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.Orion.Communication;


namespace NorleRio.Orion.UIOperatorTablet
{
    public partial class PrinterSetting_AutoData : PrinterSettingPanelBaseFormWithScanner
    {
        /// <summary>
        /// Builds the designer controls only; the public constructor chains here so that the
        /// controls exist before the definitions are stored.
        /// </summary>
        protected PrinterSetting_AutoData()
        {
            InitializeComponent();
        }

        public PrinterSetting_AutoData(IList<PropertyList> autoDataList)
            : this()
        {
            _autoDataDefintionList.Clear();
            _autoDataDefintionList.AddRange(autoDataList);
            // Rows and the '~' fields follow "Auto Data Index", and a missing index counts as 0;
            // for example, indexes 3, 1, 2 become rows 1, 2, 3. List.Sort is unstable, so
            // definitions with equal indexes may end up in any order.
            _autoDataDefintionList.Sort((x, y) =>
                                    {
                                        int i = x.GetIntProperty("Auto Data Index", 0);
                                        int k = y.GetIntProperty("Auto Data Index", 0);
                                        return i.CompareTo(k);
                                    });
        }
        
        /// <summary>
        /// With no definitions there is nothing to edit, so the parent is asked to close; the cast
        /// needs ParentForm to implement IPrinterSettingParent.
        /// </summary>
        private void PrinterSetting_AutoData_Load(object sender, EventArgs e)
        {
            if (_autoDataDefintionList.Count == 0)
            {
                ((IPrinterSettingParent)(ParentForm)).NotifyToClose();
            }
            else
                InitializeUI();
        }

        /// <summary>
        /// Refits the auto data table to the current client width of childPanel.
        /// </summary>
        private void childPanel_ClientSizeChanged(object sender, EventArgs e)
        {
            RepositionUserDataPanel();
        }

        #region Input Text Entry Interactions

        /// <summary>
        /// Enter on the count box moves focus: Shift+Enter goes backward within this panel, and
        /// plain Enter goes forward on the parent form, or on this panel when there is no parent. A
        /// disabled or hidden sender is ignored.
        /// </summary>
        private void printQtyNumericUpDown_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Control control = sender as Control;
                if (control == null || !control.Enabled || !control.Visible)
                    return;
                if (e.Shift)
                    SelectNextControl(ActiveControl, false, true, true, true);
                else
                {
                    Form form = ParentForm == null ? this : ParentForm;
                    form.SelectNextControl(form.ActiveControl, true, true, true, true);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Button path for clearing the printer's auto data queue: after a confirmation, a
        /// write-auto-data job carrying "_CLEAR_ADQ_" is run through the host's connection panel,
        /// and the success message is shown only when that call returns true, not through a
        /// completion event.
        /// </summary>
        private void clearADQButton_Click(object sender, EventArgs e)
        {
            if (GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("OPERATOR_PROMPT_CLEARADQ"), false, null))
            {
                List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
                PrinterConnectionModel.PrinterJob paJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PrinterCmd_WriteAutoDataText,
                    "_CLEAR_ADQ_",
                    null);
                jobList.Add(paJob);
                if (Host.PrinterConnectionPanelInstance.ExecuteSimplePrinterJobsOnTablet(this, _printer,
                    ThisUtils.GetResourceString("OPERATOR_TITLE_CLEARADQ"),
                    ThisUtils.GetResourceString("OPERATOR_DESC_CLEARADQ"), jobList))
                {
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("OPERATOR_INFO_CLEARADQ_OK"), null);
                }
            }
        }

        /// <summary>
        /// Scanner path for the same clear: the job is queued on the printer connection and then
        /// executed, and its result arrives in ClearAutoDataQueueJob_JobCompletedEvent.
        /// </summary>
        private void ClearAutoDataQueue()
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob clrJob = new PrinterConnectionModel.PrinterJob(
                        PrinterConnectionModel.PrinterJobTypeEnum.PrinterCmd_WriteAutoDataText, "_CLEAR_ADQ_", null);
            clrJob.JobCompletedEvent += new EventHandler(ClearAutoDataQueueJob_JobCompletedEvent);
            jobList.Add(clrJob);
            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        /// <summary>
        /// Writes the given text at once, without waiting for OK or Apply.
        /// DirectWriteAutoDataJob_JobCompletedEvent reports the result on the label only, without a
        /// message box.
        /// </summary>
        private void DirectWriteAutoData(string autoData)
        {
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob wrJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PrinterCmd_WriteAutoDataText, autoData, null);
            wrJob.JobCompletedEvent += new EventHandler(DirectWriteAutoDataJob_JobCompletedEvent);
            jobList.Add(wrJob);
            _printer.PrinterConnection.AddJobs(jobList);
            _printer.PrinterConnection.ExecutePrinterJob(null, false);
        }

        /// <summary>
        /// Handles one scan and returns true when it was used, or false when it is an unknown
        /// command or there is no focused TextBox to fill. Once the prefix is non-empty it is
        /// cached; while it is empty, it is read again from the host settings on each scan.
        /// </summary>
        protected override bool ProcessBarcodeScannedData(string scannedData)
        {
            if (string.IsNullOrEmpty(_barcodeCommandPrefix))
            {
                _barcodeCommandPrefix = Host.Settings.BarcodeCommandPrefix;
            }
            bool processed = true;
            // An empty prefix setting means no scan is handled as a command.
            if (!string.IsNullOrEmpty(_barcodeCommandPrefix) && scannedData.StartsWith(_barcodeCommandPrefix))
            {
                // The whole configured prefix is skipped here, whatever its length.
                string cmd = scannedData.Substring(_barcodeCommandPrefix.Length).Trim();
                // The rest of the text uses the layout that GetUIData builds: the values are
                // separated by '~' and the last part is the count. The "data:" keyword is matched
                // without regard to case.
                if (cmd.StartsWith("data:", StringComparison.InvariantCultureIgnoreCase))
                {
                    _autoData = cmd.Substring(5).Trim();
                    int qty = 1;
                    // Normalizes the ending so that the last part is a count: "A~B^" becomes
                    // "A~B~0" with a count of 0, "A~B~" becomes "A~B~1", and "A^" becomes "A~0".
                    // Text that ends in neither character is left as it is.
                    if (_autoData.EndsWith("^"))
                    {
                        qty = 0;
                        _autoData = _autoData.Substring(0, _autoData.Length - 1);
                        if (_autoData.EndsWith("~"))
                            _autoData += "0";
                        else
                            _autoData += "~0";
                    }
                    else if (_autoData.EndsWith("~"))
                    {
                        _autoData += "1";
                    }

                    // Each box takes the part at its own position, and boxes with no matching part
                    // are cleared; with two boxes and "A~B~0", they get "A" and "B".
                    string[] strArr = _autoData.Split('~');
                    for (int i = 0; i < _inputTextBoxes.Count; i++)
                    {
                        if (strArr.Length > i)
                            _inputTextBoxes[i].Text = strArr[i];
                        else
                            _inputTextBoxes[i].Text = string.Empty;
                    }
                    // The last part is read as the count only when there are at least as many
                    // parts as boxes, as with "A~B~5" and two boxes, which gives 5. A non-numeric
                    // last part gives 0, because TryParse outputs 0 when it fails.
                    if (strArr.Length >= _inputTextBoxes.Count)
                    {
                        int.TryParse(strArr[strArr.Length - 1], out qty);
                    }
                    // A count outside the range of the control is clamped first, as the qty=
                    // command below does, because the assignment would throw otherwise.
                    if (qty > printQtyNumericUpDown.Maximum)
                        qty = (int)printQtyNumericUpDown.Maximum;
                    else if (qty < printQtyNumericUpDown.Minimum)
                        qty = (int)printQtyNumericUpDown.Minimum;
                    printQtyNumericUpDown.Value = qty;
                    // The normalized text is sent as scanned; it is not read back from the boxes.
                    DirectWriteAutoData(_autoData);
                }
                else if (cmd.ToLowerInvariant().Contains("clear_adq"))
                {
                    // Matches any command that contains "clear_adq" anywhere, in any case.
                    ClearAutoDataQueue();
                }
                else if (cmd.Equals("ok", StringComparison.OrdinalIgnoreCase))
                {
                    ((IPrinterSettingParent)(ParentForm)).InvokeOKButton(this, null);
                }
                else if (cmd.Equals("apply", StringComparison.OrdinalIgnoreCase))
                {
                    ((IPrinterSettingParent)(ParentForm)).InvokeApplyButton(this, null);
                }
                else if (cmd.Equals("cancel", StringComparison.OrdinalIgnoreCase) ||
                    cmd.Equals("close", StringComparison.OrdinalIgnoreCase))
                {
                    ((IPrinterSettingParent)(ParentForm)).NotifyToClose();
                }
                else if (cmd.Equals("next", StringComparison.OrdinalIgnoreCase))
                {
                    // Moves forward in tab order with wrap-around and selects the text of a
                    // TextBox, so typing replaces it.
                    SelectNextControl(ActiveControl, true, true, true, true);
                    if (ActiveControl is TextBox)
                        ((TextBox)ActiveControl).SelectAll();
                }
                else if (cmd.Equals("prev", StringComparison.OrdinalIgnoreCase))
                {
                    // Moves backward in the same way.
                    SelectNextControl(ActiveControl, false, true, true, true);
                    if (ActiveControl is TextBox)
                        ((TextBox)ActiveControl).SelectAll();
                }
                else if (cmd.StartsWith("qty=", StringComparison.OrdinalIgnoreCase)) //qty=XX | qty=Infinite
                {
                    // Takes a number, or "infinite", which maps to 0 (the value GetUIData writes
                    // as '^'); any other text maps to 1. The result is then clamped to the range
                    // of the control, so "qty=99999" becomes its Maximum.
                    int amount = 0;
                    if (!int.TryParse(cmd.Substring(4), out amount))
                    {
                        if (cmd.Substring(4).Equals("infinite", StringComparison.OrdinalIgnoreCase))
                            amount = 0;
                        else
                            amount = 1; //default value for non-integer parameter
                    }
                    if (amount > printQtyNumericUpDown.Maximum)
                        amount = (int)printQtyNumericUpDown.Maximum;
                    else if (amount < printQtyNumericUpDown.Minimum)
                        amount = (int)printQtyNumericUpDown.Minimum;
                    printQtyNumericUpDown.Value = amount;
                }
                else
                {
                    // An unknown command after the prefix is left for the caller to handle.
                    processed = false;
                }
            }
            else
            {
                // Plain scans lose CR/LF and surrounding whitespace, and then fill the focused
                // TextBox.
                string str = scannedData.Trim(new char[] { '\r', '\n' }).Trim();

                if (ActiveControl is TextBox)
                {
                    TextBox tb = (TextBox)ActiveControl;
                    // A MaxLength of 0 means no cut here; otherwise, a 14-character scan into a
                    // box with a limit of 10 keeps the first 10 characters.
                    if (tb.MaxLength > 0)
                    {
                        if (str.Length > tb.MaxLength)
                            tb.Text = str.Substring(0, tb.MaxLength);
                        else
                            tb.Text = str;
                    }
                    else
                        tb.Text = str;
                    // Sends Enter to the focused box, so inputTextBox_KeyUp moves focus on to the
                    // next row.
                    SendKeys.Send("{Enter}");
                }
                else
                {
                    processed = false;
                }
            }
            return processed;
        }

        /// <summary>
        /// Enter in a row's box moves focus to the same column one row down, and Shift+Enter moves
        /// it one row up. Going past the last row moves to the next control on the panel, and going
        /// above row 0 moves to the previous one; with 3 rows, Enter on row 2 gives r = 3 and
        /// leaves the table.
        /// </summary>
        private void inputTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Control control = sender as Control;
                if (control == null || !control.Enabled || !control.Visible)
                    return;
                TableLayoutPanelCellPosition pos = autoDataTableLayoutPanel.GetPositionFromControl(control);
                int r = pos.Row;
                if (e.Shift)
                    r--;
                else
                    r++;
                if (r >= 0 && r < autoDataTableLayoutPanel.RowCount)
                {
                    Control lc = autoDataTableLayoutPanel.GetControlFromPosition(pos.Column, r);
                    if (lc != null && lc.CanFocus)
                    {
                        lc.Focus();
                    }
                }
                else if (r >= autoDataTableLayoutPanel.RowCount)
                {
                    SelectNextControl(ActiveControl, true, true, true, true);
                }
                else if (r < 0)
                {
                    SelectNextControl(ActiveControl, false, true, true, true);
                }
                e.Handled = true;
            }
        }

        #endregion

        #region PrinterSettingPanelBaseForm Overides
        /// <summary>
        /// Sets these host options in props; the printer and args are not read here.
        /// </summary>
        public override void InitializeInternal(PrinterModel printer, PropertyList props, params object[] args)
        {
            props.SetProperty("Resizable", true);
            props.SetProperty("Maximized", true);
            props.SetProperty("NoDefaultButton", true);
        }

        /// <summary>
        /// Returns null: nothing is read from the printer, and the fields start from the values
        /// stored in the definitions.
        /// </summary>
        public override IList<PrinterConnectionModel.PrinterJob> PrepareRetrieveDataJobList()
        {
            return null;
        }

        /// <summary>
        /// Sends whatever _autoData holds at this point, which GetUIData or the last "data:" scan
        /// set; when it is empty, no job is returned.
        /// </summary>
        public override IList<PrinterConnectionModel.PrinterJob> PrepareApplyDataJobList()
        {
            if (string.IsNullOrEmpty(_autoData))
                return null;
            List<PrinterConnectionModel.PrinterJob> jobList = new List<PrinterConnectionModel.PrinterJob>();
            PrinterConnectionModel.PrinterJob wrJob = new PrinterConnectionModel.PrinterJob(
                    PrinterConnectionModel.PrinterJobTypeEnum.PrinterCmd_WriteAutoDataText, _autoData, null);
            wrJob.JobCompletedEvent += new EventHandler(WriteAutoDataJob_JobCompletedEvent);
            jobList.Add(wrJob);
            return jobList;
        }

        /// <summary>
        /// Builds each box value followed by '~', then the count, or '^' when the count is 0. For
        /// example, "AB" and "12" with count 3 give "AB~12~3", and with count 0 they give
        /// "AB~12~^". Each value is also stored in its definition's "Data" so that the rows show it
        /// again when rebuilt, and the count becomes the default that InitializeUI loads next time.
        /// </summary>
        public override bool GetUIData(bool prompt)
        {
            Control ctrlFocus = null;
            try
            {
                _autoData = string.Empty;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < _autoDataDefintionList.Count; i++)
                {
                    // Relies on the boxes having been built one per definition, in the same order.
                    string val = _inputTextBoxes[i].Text;
                    _autoDataDefintionList[i].SetProperty("Data", val);
                    sb.Append(val);
                    sb.Append("~");
                }
                int qty = (int)printQtyNumericUpDown.Value;
                if (qty == 0)
                    sb.Append('^');
                else
                    sb.Append(qty.ToString());
                _autoData = sb.ToString();

                Host.Settings.OpModeAutoDataCount = qty;

                resultLabel.Text = string.Empty;
                return true;
            }
            catch (Exception exp)
            {
                if (ctrlFocus != null && ctrlFocus.CanFocus)
                {
                    ctrlFocus.Focus();
                }
                // Shows the exception message only when prompt is true.
                if (prompt && !string.IsNullOrEmpty(exp.Message))
                {
                    GeneralUtility.ShowError(this, exp.Message, null);
                }
            }
            return true;
        }

        /// <summary>
        /// The job may complete on another thread, so the handler re-invokes itself on the UI
        /// thread and then detaches itself from the job. Success requires both Succeeded and a
        /// Normal completion; it gives a green label and a message box, and failure shows the job's
        /// message in red.
        /// </summary>
        private void WriteAutoDataJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(WriteAutoDataJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(WriteAutoDataJob_JobCompletedEvent);
                if (job.Succeeded && job.CompleteType == ProcessCompleteTypeEnum.Normal)
                {
                    resultLabel.Text = ThisUtils.GetResourceString("SETTING_AUTODATA_INFO_INPUTOK");
                    resultLabel.ForeColor = Color.Green;
                    GeneralUtility.ShowInformation(this, ThisUtils.GetResourceString("SETTING_AUTODATA_INFO_INPUTOK"), null);
                    try
                    {
                        // Returns focus to the first row and reactivates the window; errors in
                        // these focus steps are swallowed.
                        ActiveControl = _inputTextBoxes[0];
                        if (ParentForm != null)
                            ParentForm.Activate();
                        else
                            Activate();
                    }
                    catch { }
                }
                else
                {
                    resultLabel.Text = job.CommandResultUIMessage;
                    resultLabel.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Same flow as the apply handler, but success is shown on the label only, with no message
        /// box.
        /// </summary>
        private void DirectWriteAutoDataJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(DirectWriteAutoDataJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(DirectWriteAutoDataJob_JobCompletedEvent);
                if (job.Succeeded && job.CompleteType == ProcessCompleteTypeEnum.Normal)
                {
                    resultLabel.Text = ThisUtils.GetResourceString("SETTING_AUTODATA_INFO_INPUTOK");
                    resultLabel.ForeColor = Color.Green;
                    try
                    {
                        ActiveControl = _inputTextBoxes[0];
                        if (ParentForm != null)
                            ParentForm.Activate();
                        else
                            Activate();
                    }
                    catch { }
                }
                else
                {
                    resultLabel.Text = job.CommandResultUIMessage;
                    resultLabel.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Same flow for the queue clear job, using the clear-OK text on success.
        /// </summary>
        private void ClearAutoDataQueueJob_JobCompletedEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ClearAutoDataQueueJob_JobCompletedEvent), sender, e);
                return;
            }

            PrinterConnectionModel.PrinterJob job = sender as PrinterConnectionModel.PrinterJob;
            if (job != null)
            {
                job.JobCompletedEvent -= new EventHandler(ClearAutoDataQueueJob_JobCompletedEvent);
                if (job.Succeeded && job.CompleteType == ProcessCompleteTypeEnum.Normal)
                {
                    resultLabel.Text = ThisUtils.GetResourceString("OPERATOR_INFO_CLEARADQ_OK");
                    resultLabel.ForeColor = Color.Green;
                    try
                    {
                        ActiveControl = _inputTextBoxes[0];
                        if (ParentForm != null)
                            ParentForm.Activate();
                        else
                            Activate();
                    }
                    catch { }
                }
                else
                {
                    resultLabel.Text = job.CommandResultUIMessage;
                    resultLabel.ForeColor = Color.Red;
                }
            }
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Restores the count saved by GetUIData. NumericUpDown throws if the value is outside its
        /// Minimum and Maximum.
        /// </summary>
        private void InitializeUI()
        {
            printQtyNumericUpDown.Value = Host.Settings.OpModeAutoDataCount;
            CreateAutoDataEntries();
        }

        /// <summary>
        /// Each row has the index label, prompt, input box and tip in columns 0 to 3. Row 0 reuses
        /// the designer controls, and later rows copy their layout from those controls.
        /// </summary>
        private void CreateAutoDataEntries()
        {
            List<PropertyList> userDataItemList = new List<PropertyList>();
            userDataItemList.AddRange(_autoDataDefintionList);

            autoDataTableLayoutPanel.RowCount = userDataItemList.Count;
            // The row height is the box height plus 16; for example, a 23-pixel box gives 39-pixel
            // rows. The box margins are then set to 9 at the top and bottom.
            int rh = inputTextBox1.Height + 2 * 8;
            Padding padding = inputTextBox1.Margin;
            padding.Top = 9;
            padding.Bottom = 9;
            inputTextBox1.Margin = padding;

            for (int i = 0; i < userDataItemList.Count; i++)
            {
                // Existing row styles are reused and made absolute, and more are added as needed.
                if (i < autoDataTableLayoutPanel.RowStyles.Count)
                {
                    autoDataTableLayoutPanel.RowStyles[i].SizeType = SizeType.Absolute;
                    autoDataTableLayoutPanel.RowStyles[i].Height = rh;
                }
                else
                {
                    autoDataTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, rh));
                }
            }
            
            int ml = 0;
            Label pl, il, lt = null;
            TextBox tf = null;
            PropertyList dd;
            for (int i = 0; i < userDataItemList.Count; i++)
            {
                dd = userDataItemList[i];
                // The box limit is "Auto Data Length" (default 256) minus one, clamped so that a
                // negative result becomes 1 and anything over 255 becomes 255. For example, 21
                // gives 20, 0 gives 1, and 300 gives 255.
                ml = dd.GetIntProperty("Auto Data Length", 256) - 1;
                if (ml < 0) ml = 1;
                else if (ml > 255) ml = 255;

                if (i == 0)
                {//reuse the controls created in Designer
                    il = indexLabel1; pl = promptLabel1; tf = inputTextBox1; lt = tipLabel1;
                }
                else
                {
                    il = new Label();
                    autoDataTableLayoutPanel.Controls.Add(il, 0, i);
                    il.Dock = indexLabel1.Dock;
                    il.TextAlign = indexLabel1.TextAlign;
                    il.Margin = indexLabel1.Margin;
                    il.Padding = indexLabel1.Padding;
                    il.Font = indexLabel1.Font;

                    pl = new Label();
                    autoDataTableLayoutPanel.Controls.Add(pl, 1, i);
                    pl.Dock = promptLabel1.Dock;
                    pl.TextAlign = promptLabel1.TextAlign;
                    pl.Margin = promptLabel1.Margin;
                    pl.Padding = promptLabel1.Padding;
                    pl.Font = promptLabel1.Font;

                    // Only TextAlign is copied when the box is created; the settings that apply to
                    // every row come after.
                    tf = new TextBox(){ TextAlign = inputTextBox1.TextAlign, };
                    autoDataTableLayoutPanel.Controls.Add(tf, 2, i);

                    lt = new Label();
                    autoDataTableLayoutPanel.Controls.Add(lt, 3, i);
                    lt.Dock = tipLabel1.Dock;
                    lt.TextAlign = tipLabel1.TextAlign;
                    lt.Margin = tipLabel1.Margin;
                    lt.Padding = tipLabel1.Padding;
                    lt.Font = tipLabel1.Font;
                }

                // Applied to both reused and new boxes. Tag keeps the definition that the box
                // edits.
                tf.Dock = inputTextBox1.Dock;
                tf.Margin = inputTextBox1.Margin;
                tf.Padding = inputTextBox1.Padding;
                tf.Font = inputTextBox1.Font;

                tf.Tag = dd;
                tf.MaxLength = ml;
                tf.KeyUp += new KeyEventHandler(inputTextBox_KeyUp);

                // The starting text is the stored "Data", or else "User Data Default", or else
                // empty, cut to the limit; for example, "ABCDEFG" with a limit of 5 becomes
                // "ABCDE".
                string val = dd.GetProperty("Data");
                if (string.IsNullOrEmpty(val))
                    val = dd.GetProperty("User Data Default");
                if (string.IsNullOrEmpty(val))
                    val = string.Empty;
                if (val.Length > ml)
                    val = val.Substring(0, ml);
                il.Text = dd.GetProperty("Auto Data Index", string.Empty);
                pl.Text = GetUserDataPromptString(dd);
                tf.Text = val;
                // The tip is a resource string formatted with the length limit.
                lt.Text = ThisUtils.GetResourceString("USERDATA_ALPHANUMERIC", ml);

                // A box's position in this list is the index that GetUIData and the "data:" scan
                // use.
                _inputTextBoxes.Add(tf);
            }
            // The table must be sized before the form's height is measured from it.
            RepositionUserDataPanel();

            Screen screen = Screen.FromControl(this);
            // off is the form height outside childPanel's client area, plus 16.
            int off = Height - childPanel.ClientRectangle.Height + 16;
            // The width is the working area minus 240, clamped to 720–1500: a 1920-pixel screen
            // gives 1500, and an 800-pixel screen gives 720.
            int nw = screen.WorkingArea.Width - 240;
            int nh = autoDataTableLayoutPanel.Height + off;
            if (nw < 720)
                nw = 720;
            if (nw > 1500)
                nw = 1500;
            // The height is capped at three quarters of the working height; for example, 1040
            // gives at most 780.
            if (nh > (screen.WorkingArea.Height * 3 / 4))
                nh = screen.WorkingArea.Height * 3 / 4;
            Size = new Size(nw, nh);
        }

        /// <summary>
        /// Places the table at (0, 8) across the full client width of childPanel. Its height is the
        /// sum of the row heights, so 3 rows of 39 give 117.
        /// </summary>
        private void RepositionUserDataPanel()
        {
            autoDataTableLayoutPanel.SuspendLayout();
            int nh = 0;
            foreach (RowStyle rs in autoDataTableLayoutPanel.RowStyles)
            {
                nh += (int)rs.Height;
            }
            autoDataTableLayoutPanel.Location = new Point(0, 8);
            autoDataTableLayoutPanel.Size = new Size(childPanel.ClientSize.Width, nh);
            autoDataTableLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Returns the prompt message of user data field
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        private string GetUserDataPromptString(PropertyList properties)
        {
            // Uses "_name_", falls back to "_id_", and gives an empty string when both are
            // missing.
            string prpt = properties.GetProperty("_name_", string.Empty);
            if (string.IsNullOrEmpty(prpt))
            {
                prpt = properties.GetProperty("_id_", string.Empty);
            }
            return prpt;
        }



        #endregion
    }
}

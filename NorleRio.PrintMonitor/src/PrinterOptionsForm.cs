/*
 * Edits a print station, or a single printer, as a modal dialog that works on a private copy of
 * the caller's model. The caller passes its model to Initialize, may set DefaultPrintStation, and
 * then shows the form. On Load, InitializeUI builds one tab per printer, each holding a
 * PrinterInfoChildForm, and removes tabs that do not apply; SetUIData then fills every control
 * from the copy. While the user edits, the toggle handlers route through UpdateControlStatus,
 * which keeps dependent controls enabled, disabled or pinned consistently. OK runs
 * GetUIData(true), which validates and writes the controls back into the copy; the caller then
 * reads DialogResult and pulls the result with GetData. The print-area button hands the same copy
 * to a child dialog and restores a snapshot if that dialog is cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using NorleRio.Orion.Model;
using NorleRio.Orion.Utility;
using NorleRio.PrintMonitor.Model;
using Host = NorleRio.PrintMonitor.Model.Host;
using PrinterModel = NorleRio.PrintMonitor.Model.PrinterModel;

namespace NorleRio.PrintMonitor 
{
    /// <summary>
    /// Initialize must be called before the form is shown: the Load handler reads _printStation
    /// right away, and it is null until Initialize assigns it.
    /// </summary>
    public class PrinterOptionsForm : FormBase
    {
        /// <summary>
        /// The dialog's working copy, created in Initialize. Every handler, the child forms and
        /// PrintheadPrintAreaForm read and write this object, never the caller's model.
        /// </summary>
        private Model.PrintStationModel _printStation;
        /// <summary>
        /// One child form per printer, in the same order as the station's printers and the first
        /// tabs. InitializeUI rebuilds the list, SetUIData and GetUIData walk it in order, and
        /// UpdateControlStatus reads element 0 for a single printer.
        /// </summary>
        private List<PrinterInfoChildForm> _printerInfoList = new List<PrinterInfoChildForm>();
        /// <summary>
        /// On entry, whether this station is already the default; SetUIData shows it in
        /// defaultPrinterCheckBox. GetUIData overwrites it with the box's state, so after OK it
        /// holds the user's choice. If it is true on entry, the box is disabled and stays ticked,
        /// so it comes back true.
        /// </summary>
        private bool _defaultPrinter = false;
        /// <summary>
        /// Each index matches the item at the same position in zplOrientationComboBox, so both
        /// lists must keep the same order and length (six). Index 0 is 0 degrees, which
        /// UpdateControlStatus treats as portrait. SetUIData maps a saved value back through
        /// Array.IndexOf, and an unknown value such as 45 falls back to index 0.
        /// </summary>
        private int[] _orientationDegrees = new int[] { 0, 90, 270, 180, -90, -270 };
        /// <summary>
        /// Stays false until Load has finished. Only the keep-print-label handler reads it.
        /// </summary>
        private bool _formLoadOK = false;
        /// <summary>
        /// True only while UpdateControlStatus is running, from its guard to its last statement.
        /// </summary>
        private bool _inUpdate = false;
        /// <summary>
        /// Builds the designer controls only. No model is attached until Initialize runs.
        /// </summary>
        public PrinterOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copying at entry means handlers can change _printStation freely. That includes the
        /// silent GetUIData(false) in the print-area handler, and none of it reaches the caller
        /// unless GetData is called.
        /// </summary>
        public void Initialize(PrintStationModel printStation) 
        {
            // All edits go to this private copy. The caller's model changes only when GetData
            // copies the values back, so a cancelled dialog leaves it untouched.
            _printStation = new PrintStationModel();
            _printStation.CopyData(printStation, true);      
        }

        public void GetData(PrintStationModel printStation)
        {
            // Copies the edited values into the caller's model. Call it only after the dialog
            // returned OK.
            printStation.CopyData(_printStation, false);
        }

        /// <summary>
        /// The caller sets this before showing the dialog and reads it after OK. Between those two
        /// points only SetUIData, UpdateControlStatus and GetUIData touch the backing field.
        /// </summary>
        public bool DefaultPrintStation 
        {
            get { return _defaultPrinter; }
            set { _defaultPrinter = value; }
        }

        /// <summary>
        /// InitializeUI must run first: it creates the child forms and removes unused tabs, which
        /// SetUIData then fills and GetUIData later tests for presence.
        /// </summary>
        private void PrinterOptionsForm_Load(object sender, EventArgs e)
        {
            InitializeUI();
            SetUIData();
            // The flag is set only after SetUIData, so loading a saved checked "keep print label"
            // value does not trigger its warning prompt.
            _formLoadOK = true;
        }

        #region Button & Combobox Event Handlers
        /// <summary>
        /// The folder is created first if needed, so opening it through the shell does not fail on
        /// a missing directory. The click does nothing for a non-virtual printer.
        /// </summary>
        void printerOpenVirtualFolderButton_Click(object sender, EventArgs e)
        {
            // Only the first printer of the station is checked for a virtual folder.
            PrinterModel printer = _printStation.GetPrinter(0);
            if (printer.IsVirtual)
            {
                string folderPath = printer.LocalPrinterFolder;
                FileIOUtility.CreateFolder(folderPath);
                System.Diagnostics.Process.Start(folderPath);
            }
        }

        /// <summary>
        /// Opens the reference-label folder through the shell. A missing folder gets the same
        /// warning that adjustPrintAreaButton_Click shows.
        /// </summary>
        private void openRefLabelFolderButton_Click(object sender, EventArgs e)
        {
            string refLabelFolder = _printStation.GetReferenceLabelInfoFolder();
            if (Directory.Exists(refLabelFolder))
            {
                System.Diagnostics.Process.Start(refLabelFolder);
            }
            else
            {
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("PRINTEROPTIONS_ERROR_NOREFLABEL"));
            }
        }

        /// <summary>
        /// Needs both the saved reference-label property list and reference image 1 from the
        /// working copy. Without either one, the user is warned and the area editor is not opened.
        /// </summary>
        private void adjustPrintAreaButton_Click(object sender, EventArgs e)
        {
            PropertyList printAreaInfo = _printStation.GetReferenceLabelInfo();
            string imageFile = _printStation.GetReferenceLabelImageFile(1);

            // Check if a reference label related information has been saved
            if (printAreaInfo == null || !File.Exists(imageFile))
            {
                GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("PRINTEROPTIONS_ERROR_NOREFLABEL"));
                return;
            }

            // This pushes the current, unsaved UI values into the model without messages, so the
            // comparison below sees the user's edits. The result is ignored. If a check throws
            // before rotation and scale are read, the comparison uses the values already in the
            // model.
            GetUIData(false);

            // If any of the 4 key options changed since the last time print testing is run,
            // popup an warning and ask whether the user wants to run the test again to get correct print area matching
            //
            if (_printStation.Rotation != printAreaInfo.GetIntProperty("Rotation", 0) ||
                _printStation.Scale != printAreaInfo.GetIntProperty("Scale", 100) ||
                _printStation.ScaleW != printAreaInfo.GetIntProperty("ScaleW", 0) ||
                _printStation.KeepAspect != printAreaInfo.GetBoolProperty("KeepAspect", true)) 
            {
                // The default arguments mean a property list without these keys counts as Rotation
                // 0, Scale 100, ScaleW 0 and KeepAspect true. Example: after switching to
                // scale-to-printhead, Scale is -1, which differs from 100, so the prompt appears;
                // declining it aborts before the editor opens.
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PRINTEROPTIONS_PROMPT_REFLABELOPTIONCHANGED")))
                {
                    return;
                }
            }

            // PrintheadPrintAreaForm edits _printStation directly, so the print area is
            // snapshotted first to allow a rollback on Cancel.
            PropertyList currentPrintArea = new PropertyList();
            // The snapshot is taken after GetUIData(false), so a rollback keeps the user's pending
            // edits of rotation and scale and restores only the print-area data.
            _printStation.SavePrintAreaData(currentPrintArea);
            using (PrintheadPrintAreaForm printHeadForm = new PrintheadPrintAreaForm())
            {
                // When Initialize returns false, no dialog appears and the click ends without a
                // message.
                if (printHeadForm.Initialize(_printStation))
                {
                    // On OK the child's changes stay in the private copy. They reach the caller
                    // only through GetData.
                    if (printHeadForm.ShowDialog(this) != DialogResult.OK)
                    {
                        // Restore print area in case the user hit Cancel button
                        _printStation.LoadPrintAreaData(currentPrintArea);
                    }
                }
            }
        }

        /// <summary>
        /// Also reached by pressing Enter, because the designer sets this button as AcceptButton.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // On false, GetUIData has already shown the error and focused the field, and the
            // dialog stays open for correction.
            if (GetUIData(true))
            {
                // The caller checks this result before calling GetData. Nothing is saved when
                // validation fails.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel and makes it the form's CancelButton,
        /// so Esc lands here too and the dialog returns Cancel; the working copy is then discarded.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Example: with custom off, changing Scale to 150 sets the width box to 150. With custom
        /// on, the width keeps its own value.
        /// </summary>
        private void scaleNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!customScaleCheckBox.Checked)
            {
                // While custom scale is off, the width scale mirrors the main scale, so turning
                // custom on starts from the same value.
                scaleWNumericUpDown.Value = scaleNumericUpDown.Value;
            }
        }

        /// <summary>
        /// Switching between the two scale radio buttons raises CheckedChanged on both, so the
        /// update runs twice. Each pass derives its state only from the current controls.
        /// </summary>
        private void scalePercentageRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// Same handler body as the percentage button; either one firing is enough to refresh the
        /// scale controls.
        /// </summary>
        private void scaleToPrintheadRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void customScaleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
            // Re-syncs the width with the main scale when custom is turned off. The handler
            // ignores its arguments.
            scaleNumericUpDown_ValueChanged(null, null);
        }

        private void autoGrayscaleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// Only turning the box on is guarded. Turning it off never prompts.
        /// </summary>
        private void keepPrintLabelCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The prompt appears only for user changes after load. Declining unchecks the box,
            // which re-enters this handler with Checked false and so does not prompt again.
            if (_formLoadOK && keepPrintLabelCheckBox.Checked)
            {
                if (!GeneralUtility.YesToPrompt(this, ThisUtils.GetResourceString("PRINTEROPTIONS_WARNING_KEEPPRINTLABEL"), false))
                {
                    keepPrintLabelCheckBox.Checked = false;
                }
            }
        }

        private void zplAutoGrayscaleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        #region ZPL
        private void zplOriginalDpiCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void zplOrientationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        /// <summary>
        /// Both measure-unit controls write the same single host setting, so whichever unit was
        /// changed last wins.
        /// </summary>
        private void zplLabelWidthMeasureUnit_MeasureUnitChanged(object sender, EventArgs e)
        {
            // The unit choice is written to the shared host settings at once, even if this dialog
            // is later cancelled.
            Model.Host.Settings.MeasureUnit = zplLabelWidthMeasureUnit.GetCurrentMeasureUnit();
        }

        /// <summary>
        /// Mirrors zplLabelWidthMeasureUnit_MeasureUnitChanged for the height control.
        /// </summary>
        private void zplLabelHeightMeasureUnit_MeasureUnitChanged(object sender, EventArgs e)
        {
            Model.Host.Settings.MeasureUnit = zplLabelHeightMeasureUnit.GetCurrentMeasureUnit();
        }

        /// <summary>
        /// The picked path is stored as returned. The saved value is trimmed later in GetUIData.
        /// </summary>
        private void zplFolderBrowseButton_Click(object sender, EventArgs e)
        {
            // The current text seeds the browser. An empty result, such as after Cancel, leaves
            // the text unchanged.
            string str = zplFileFolderTextBox.Text.Trim();
            str = FileIOUtility.BrowseFolderDialog(this, true, ThisUtils.GetResourceString("PRINTEROPTIONS_TITLE_ZPLFOLDER"), str, Environment.SpecialFolder.Desktop);
            if (!string.IsNullOrEmpty(str))
            {
                zplFileFolderTextBox.Text = str;
            }
        }

        private void templateRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void enableZPLFilePrintCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        private void zplKeepOrionFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();   
        }

        /// <summary>
        /// Same pattern as zplFolderBrowseButton_Click, for zplOrionFileFolderTextBox.
        /// </summary>
        private void zplOrionFileFolderBrowseButton_Click(object sender, EventArgs e)
        {
            string str = zplOrionFileFolderTextBox.Text.Trim();
            str = FileIOUtility.BrowseFolderDialog(this, true, ThisUtils.GetResourceString("PRINTEROPTIONS_TITLE_ZPLORIONFILEFOLDER"), str, Environment.SpecialFolder.Desktop);
            if (!string.IsNullOrEmpty(str))
            {
                zplOrionFileFolderTextBox.Text = str;
            }   
        }
        #endregion ZPL

        private void tcpPrintCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlStatus();
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Runs once, from Load. It builds one tab and child form per printer, trims the layout and
        /// tabs to the kind of station, and fills the DPI list.
        /// </summary>
        private void InitializeUI() 
        {
            // Initialize printer tabs.
            // 
            int tabPageCount = _printStation.Printers.Count;
            _printerInfoList = new List<PrinterInfoChildForm>();
            for (int i = 0; i < tabPageCount; i++)
            {
                // The first printer reuses the designer's printerTabPage. Each further printer
                // gets a new page at index i, so all printer tabs stay ahead of the general tab.
                if (i > 0)
                {
                    // TabPages.Insert with a string creates a new page with that title. For more
                    // than one printer, the title is replaced a few lines below.
                    this.tabControl.TabPages.Insert(i, printerTabPage.Text);
                }

                TabPage tabPage = tabControl.TabPages[i];
                // With a single printer, the designer's tab title is kept.
                if (tabPageCount > 1)
                {
                    // Example: with three printers, pages 0, 1 and 2 get the resource string
                    // formatted with 1, 2 and 3.
                    tabPage.Text = ThisUtils.GetResourceString("PRINTEROPTIONS_TITLE_PRINTER", i + 1);
                }

                PrinterInfoChildForm tcForm = new PrinterInfoChildForm();
                _printerInfoList.Add(tcForm);
                // A Form must stop being top-level before it can be added to a Controls
                // collection. The transparency key makes the child blend with the tab page.
                tcForm.TopLevel = false;
                tcForm.TransparencyKey = tabPage.BackColor;
                tcForm.Location = new Point(0, 0);
                // The child is sized once to the page's client area. Nothing here resizes it
                // later.
                tcForm.Size = tabPage.ClientSize;
                tcForm.Visible = true;
                tabPage.Controls.Add(tcForm);

                // This gives the same result on every loop pass. When the box is hidden,
                // keep-aspect moves into its slot.
                if (Host.Settings.ZPLAllowOriginalDpi)
                {
                    zplOriginalDpiCheckBox.Visible = true;
                }
                else
                {
                    zplOriginalDpiCheckBox.Visible = false;
                    zplKeepAspectCheckBox.Left = zplOriginalDpiCheckBox.Left;
                }
            }

            // A single printer needs no station name row, so the layout is compacted and the name
            // controls hidden. A print station instead loses the ZPL and TCP tabs.
            if (_printStation.IsPrinter)
            {
                // Move up several buttons to save some space on screen
                // 
                int diff = tabControl.Top - tabControl.Left;
                Control[] controlsToMove = new Control[] { tabControl, okButton, cancelButton, defaultPrinterCheckBox };
                foreach (Control ctrl in controlsToMove)
                {
                    ctrl.Location = new Point(ctrl.Left, ctrl.Top - diff);
                }
                this.Size = new Size(this.Width, this.Height - diff);

                // Hide unnecessary PrintStation parts
                // 
                printStationNameLabel.Visible = printStationNameTextBox.Visible = false;

                // The DPI list is filled only for single printers. For stations the ZPL tab is
                // removed below.
                zplDpiComboBox.Items.Clear();
                // The items are boxed ints in list order. SetUIData selects by value, so a stored
                // DPI that is not in this list leaves nothing selected; with ZPL printing on,
                // GetUIData then stops on the DPI check.
                foreach (int dpi in OrionLib.ZplDpiList)
                {
                    zplDpiComboBox.Items.Add(dpi);
                }

                // A virtual printer keeps the ZPL tab but not TCP printing. GetUIData then saves
                // EnableTcpPrint as false.
                if (_printStation.IsVirtualPrinter)
                {
                    // Remove TCP print tabpage
                    // 
                    tabControl.TabPages.Remove(tcpPrintTabPage);
                }
            }
            else
            {
                // Remove ZPL label file print & TCP print tabpages
                // 
                tabControl.TabPages.Remove(zplLabelFileTabPage);
                tabControl.TabPages.Remove(tcpPrintTabPage);
            }

            GeneralUtility.SetNumericUpDownMaxLength(grayLevelThresholdNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(scaleNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(scaleWNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(tcpPrintPortNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(tintNumericUpDown);
            GeneralUtility.SetNumericUpDownMaxLength(zplWaitTimeNumericUpDown);
        }

        /// <summary>
        /// Runs after every toggle and once at the end of SetUIData. Beyond Enabled flags, it can
        /// also force zplOriginalDpiCheckBox and zplKeepAspectCheckBox to fixed values, which
        /// GetUIData then saves.
        /// </summary>
        private void UpdateControlStatus()
        {
            // Setting Checked further down raises CheckedChanged, whose handlers call back into
            // this method. The flag stops that re-entry, so one pass decides every control's
            // state.
            if (_inUpdate) return;
            _inUpdate = true;

            // Once this is the default station, the box is locked so it cannot be unticked here.
            defaultPrinterCheckBox.Enabled = !_defaultPrinter;

            // Scale value and custom checkbox are editable only in percentage mode. The width is
            // editable only when custom is also ticked.
            scaleLabel.Enabled = scaleNumericUpDown.Enabled = customScaleCheckBox.Enabled = scalePercentageRadioButton.Checked;
            scaleWLabel.Enabled = scaleWNumericUpDown.Enabled = (scalePercentageRadioButton.Checked && customScaleCheckBox.Checked);
            // A manual threshold is editable only while automatic grayscale is off.
            grayLevelThresholdLabel.Enabled = grayLevelThresholdNumericUpDown.Enabled = !autoGrayscaleCheckBox.Checked;
            // ZPL file printing is the master switch for almost every control on the ZPL tab.
            bool checkd = enableZPLFilePrintCheckBox.Checked;
            zplFileFolderlabel.Enabled = zplFileFolderTextBox.Enabled = zplFolderBrowseButton.Enabled = 
                zplFileNamePatternLabel.Enabled = zplFileNamePatternTextBox.Enabled = 
                zplWaitTimeLabel.Enabled = zplWaitTimeNumericUpDown.Enabled = zplWaitTimeUnitLabel.Enabled = 
                zplGrayscaleGroupBox.Enabled = 
                zplOrientationLabel.Enabled = zplOrientationComboBox.Enabled = 
                zplOriginalDpiCheckBox.Enabled = 
                zplLabelWidthLabel.Enabled = zplLabelWidthMeasureUnit.Enabled = 
                zplLabelHeightLabel.Enabled = zplLabelHeightMeasureUnit.Enabled = 
                zplDpiLabel.Enabled = zplDpiComboBox.Enabled = 
                zplKeepOrionFileCheckBox.Enabled = checkd;
            // The label position group needs a printer with exactly one head. For a print station,
            // IsPrinter is false and short-circuits the check, so _printerInfoList[0] is never
            // read there.
            zplLabelPosGroupBox.Enabled = checkd && (_printStation.IsPrinter && _printerInfoList[0].GetHeadCount() == 1);
            // The ZPL threshold needs ZPL printing on and ZPL automatic grayscale off.
            zplGrayLevelThresholdLabel.Enabled = zplGrayLevelThresholdNumericUpDown.Enabled = checkd && !zplAutoGrayscaleCheckBox.Checked;
            bool isPortrait = false;
            // Index 0 is 0 degrees in _orientationDegrees. Every other index counts as rotated,
            // and so does -1 when nothing is selected.
            if (zplOrientationComboBox.SelectedIndex == 0)
            {
                isPortrait = true;
            }
            // This overrides the Enabled value set for the same box in the chain above. That is
            // why it must come after the chain.
            zplOriginalDpiCheckBox.Enabled = checkd && isPortrait && Host.Settings.ZPLAllowOriginalDpi;
            if (!zplOriginalDpiCheckBox.Enabled)
            {
                // A disabled original-DPI box is cleared so that GetUIData never saves it as on
                // while it cannot be edited.
                zplOriginalDpiCheckBox.Checked = false;
            }
            // Keep-aspect is editable only for portrait with original DPI off. When it is forced
            // off and ZPL printing is on, its value is pinned to !isPortrait: any rotated
            // orientation saves true, and portrait with original DPI saves false. With ZPL
            // printing off, the stored value is left alone.
            zplKeepAspectCheckBox.Enabled = checkd && isPortrait != false && !zplOriginalDpiCheckBox.Checked;
            if (!zplKeepAspectCheckBox.Enabled)
            {
                if (checkd)
                {
                    zplKeepAspectCheckBox.Checked = !isPortrait;
                }
            }
            // The folder field matters only when the extra file is kept, so it needs both
            // checkboxes ticked.
            zplOrionFileFolderTextBox.Enabled = zplOrionFileFolderBrowseButton.Enabled = checkd && zplKeepOrionFileCheckBox.Checked;

            // The port is editable only while TCP printing is enabled.
            tcpPrintPortLabel.Enabled = tcpPrintPortNumericUpDown.Enabled = tcpPrintCheckBox.Checked;

            // Cleared last, so toggles made by the user after this call refresh the state again.
            _inUpdate = false;
        }

        /// <summary>
        /// Validation reports failures by throwing. `control` records which field to focus. With
        /// prompt false no message is shown, which is how adjustPrintAreaButton_Click uses it.
        /// Returns true only when every value was copied into the model.
        /// </summary>
        private bool GetUIData(bool prompt) 
        {
            // Stays null for failures with no single field to focus, such as errors thrown from
            // child forms.
            Control control = null;            
            try
            {
                // Only stations have a visible name box. A single printer takes its name from the
                // printer further down.
                if (!_printStation.IsPrinter && string.IsNullOrEmpty(printStationNameTextBox.Text))
                {
                    control = printStationNameTextBox;
                    throw new Exception(ThisUtils.GetResourceString("PRINTEROPTIONS_WARNING_PRINTSTATIONNAME"));
                }

                // Exceptions thrown by a child form also land in the catch below. In that case
                // `control` is still null, so nothing gets focus.
                foreach (PrinterInfoChildForm form in _printerInfoList)
                {
                    form.GetUIData(prompt);
                }

                if (enableZPLFilePrintCheckBox.Checked)
                {
                    // The folder must already exist. It is not created here.
                    if (string.IsNullOrEmpty(zplFileFolderTextBox.Text) || !Directory.Exists(zplFileFolderTextBox.Text))
                    {
                        control = zplFileFolderTextBox;
                        throw new Exception(ThisUtils.GetResourceString("PRINTEROPTIONS_WARNING_ZPLFOLDER"));
                    }
                    // An empty pattern is not fatal: the user is warned, the default is filled in,
                    // and saving continues.
                    if (string.IsNullOrEmpty(zplFileNamePatternTextBox.Text))
                    {
                        GeneralUtility.ShowWarning(this, ThisUtils.GetResourceString("PRINTEROPTIONS_WARNING_ZPLFILEPATTERN"));
                        // Writing into the box means the default is both saved now and shown when
                        // the dialog next opens.
                        zplFileNamePatternTextBox.Text = "*.ZPL";
                    }
                    // Text is checked rather than Value because a cleared box still keeps its last
                    // Value.
                    if (string.IsNullOrEmpty(zplWaitTimeNumericUpDown.Text))
                    {
                        control = zplWaitTimeNumericUpDown;
                        throw new Exception(ThisUtils.GetResourceString("PRINTEROPTIONS_WARNING_ZPLWAITTIME"));
                    }
                    // With ZPL on, a DPI must be chosen before anything is saved, because the DPI
                    // assignment below skips a null selection.
                    if (zplDpiComboBox.SelectedItem == null) 
                    {
                        control = zplDpiComboBox;
                        throw new Exception(ThisUtils.GetResourceString("PRINTEROPTIONS_WARNING_ZPLDPI"));
                    }
                    if (zplKeepOrionFileCheckBox.Checked) 
                    {
                        if (string.IsNullOrEmpty(zplOrionFileFolderTextBox.Text) || !Directory.Exists(zplOrionFileFolderTextBox.Text)) 
                        {
                            control = zplOrionFileFolderTextBox;
                            throw new Exception(ThisUtils.GetResourceString("PRINTEROPTIONS_WARNING_ZPLORIONFILEFOLDER"));
                        }
                    }
                }

                // For a single printer the name comes from the printer itself, because the name
                // box is hidden.
                if (_printStation.IsPrinter)
                {
                    // All validation throws happen above, so a failed check leaves this form's
                    // model fields unchanged; writing starts only here.
                    _printStation.PrettyName = _printStation.Printer.PrettyName;
                }
                else
                {
                    _printStation.PrettyName = printStationNameTextBox.Text;
                }

                _printStation.OverlappingPrint = overlappingPrintCheckBox.Checked;
                // The four radio buttons map to 0, 90, 180 and 270 degrees, matching the cases
                // SetUIData switches on.
                if (rotation0RadioButton.Checked)
                {
                    _printStation.Rotation = 0;
                }
                else if (rotation90RadioButton.Checked)
                {
                    _printStation.Rotation = 90;
                }
                else if (rotation180RadioButton.Checked)
                {
                    _printStation.Rotation = 180;
                }
                else if (rotation270RadioButton.Checked)
                {
                    _printStation.Rotation = 270;
                }
                else 
                {
                    // This is reached when no rotation radio button is checked.
                    _printStation.Rotation = 0;
                }

                if (scaleToPrintheadRadioButton.Checked) 
                {
                    // -1 selects scale-to-printhead (SetUIData treats Scale <= 0 as that mode).
                    // ScaleW 0 means the width follows Scale.
                    _printStation.Scale = -1;
                    _printStation.ScaleW = 0;
                }
                else
                {
                    // The designer limits Scale to 1 through 500, so a percentage saved here is
                    // always positive, which makes SetUIData reopen the dialog in percentage mode.
                    _printStation.Scale = (int)scaleNumericUpDown.Value;
                    if (customScaleCheckBox.Checked)
                    {
                        // Example: Scale 120 with custom width 80 saves 120 and 80, and on reload
                        // custom is ticked because 80 is non-zero and differs from 120.
                        _printStation.ScaleW = (int)scaleWNumericUpDown.Value;
                    }
                    else
                    {
                        _printStation.ScaleW = 0;
                    }
                }
                _printStation.KeepAspect = keepAspectCheckBox.Checked;

                if (autoGrayscaleCheckBox.Checked)
                {
                    // -1 means automatic. SetUIData treats any negative value as automatic and
                    // shows 128 for 0. A saved threshold of 0 therefore reloads as manual 128.
                    _printStation.GraylevelThreshold = -1;
                }
                else
                {
                    _printStation.GraylevelThreshold = (int)grayLevelThresholdNumericUpDown.Value;
                }

                _printStation.Tint = (int)tintNumericUpDown.Value;
                _printStation.KeepPrintLabel = keepPrintLabelCheckBox.Checked;
                _printStation.ClearAutoDataQueue = clearAutoDataQueueCheckBox.Checked;
                // The caller sees this through DefaultPrintStation after OK.
                _defaultPrinter = defaultPrinterCheckBox.Checked;
                _printStation.SaveImageForReference = saveForReferenceCheckBox.Checked;

                // The ZPL and TCP fields are read only when their tab is present. Otherwise only
                // the enable flag is cleared, and the other stored ZPL values stay unchanged.
                if (tabControl.TabPages.Contains(zplLabelFileTabPage))
                {
                    // These fields are saved even when ZPL printing is off, so the user's settings
                    // survive a later re-enable.
                    _printStation.EnableZplFilePrint = enableZPLFilePrintCheckBox.Checked;
                    _printStation.ZplFileFolder = zplFileFolderTextBox.Text.Trim();
                    _printStation.ZplFileNamePattern = zplFileNamePatternTextBox.Text;
                    // Bounded by the designer to 100 through 30000, in steps of 100.
                    _printStation.ZplFileWaitMS = (int)zplWaitTimeNumericUpDown.Value;

                    if (zplAutoGrayscaleCheckBox.Checked)
                    {
                        _printStation.ZplGraylevelThreshold = -1;
                    }
                    else
                    {
                        _printStation.ZplGraylevelThreshold = (int)zplGrayLevelThresholdNumericUpDown.Value;
                    }
                    _printStation.ZplTint = (int)zplTintNumericUpDown.Value;

                    int selIdx = zplOrientationComboBox.SelectedIndex;
                    // SelectedIndex is -1 when nothing is selected. That would index outside the
                    // array, so it maps to 0 degrees.
                    if (selIdx < 0)
                    {
                        selIdx = 0;
                    }
                    // Example: the fifth item, index 4, saves -90.
                    _printStation.ZplOrientation = _orientationDegrees[selIdx];

                    // One DPI is used for both axes. The items are the ints added from
                    // OrionLib.ZplDpiList in InitializeUI.
                    // With no item selected, the stored DPI is kept.
                    if (zplDpiComboBox.SelectedItem != null)
                    {
                        // Both axes get the same value, and SetUIData reads back only ZplHDpi.
                        _printStation.ZplHDpi = _printStation.ZplVDpi = (int)zplDpiComboBox.SelectedItem;
                    }
                    _printStation.ZPLOriginalDpi = zplOriginalDpiCheckBox.Checked;
                    _printStation.ZplKeepAspect = zplKeepAspectCheckBox.Checked;

                    // The label size is always stored in inches, whatever unit the control
                    // displays.
                    _printStation.ZplLabelWidth = (float)zplLabelWidthMeasureUnit.InchesValue;
                    // Both sizes are converted to float from the controls' inch values.
                    _printStation.ZplLabelHeight = (float)zplLabelHeightMeasureUnit.InchesValue;
                    // The combo index is cast straight to the enum, so its four items must stay in
                    // the enum's order.
                    _printStation.ZplLabelAlignment = (MessageModel.LabelAlignmentEnum)zplLabelPosComboBox.SelectedIndex;
                    _printStation.ZplKeepOrionFile = zplKeepOrionFileCheckBox.Checked;
                    _printStation.ZplOrionFileFolder = zplOrionFileFolderTextBox.Text.Trim();
                }
                else
                {
                    _printStation.EnableZplFilePrint = false;
                }

                if (tabControl.TabPages.Contains(tcpPrintTabPage))
                {
                    _printStation.EnableTcpPrint = tcpPrintCheckBox.Checked;
                    // Bounded by the designer to 1 through 65535.
                    _printStation.TcpPrintPort = (int)tcpPrintPortNumericUpDown.Value;
                }
                else
                {
                    _printStation.EnableTcpPrint = false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures are reported only when prompting, and an empty message is skipped.
                if (prompt)
                {
                    // Exception messages come from the resource strings above, or from a child
                    // form.
                    if (!string.IsNullOrEmpty(ex.Message)) 
                    {
                        GeneralUtility.ShowError(this, ex.Message);
                    }
                    if (control != null && control.CanFocus)
                    {
                        control.Focus();
                    }
                }
            }
            // This is reached only through the catch.
            return false;
        }

        /// <summary>
        /// Copies the working copy into the controls. Many assignments raise change handlers, which
        /// call UpdateControlStatus on partly loaded data until the final pass below.
        /// </summary>
        private void SetUIData() 
        {
            if (_printStation.IsPrinter) 
            {
                // The title resource is formatted with the name, and it differs for a single
                // printer and a station.
                this.Text = ThisUtils.GetResourceString("PRINTERSELECTOR_TITLE_PRINTER", _printStation.PrettyName);
            }
            else
            {
                this.Text = ThisUtils.GetResourceString("PRINTERSELECTOR_TITLE_PRINTSTATION", _printStation.PrettyName);
            }
            printStationNameTextBox.Text = _printStation.PrettyName;

            for (int i = 0; i < _printerInfoList.Count; i++)
            {
                // Each child receives the whole station and its printer's index, so child i shows
                // printer i.
                _printerInfoList[i].SetUIData(_printStation, i);
            }

            overlappingPrintCheckBox.Checked = _printStation.OverlappingPrint;
            // Any other angle, for example 45, selects 0 degrees, and the next OK then saves 0.
            switch (_printStation.Rotation)
            {
                case 0:
                    rotation0RadioButton.Checked = true;
                    break;
                case 90:
                    rotation90RadioButton.Checked = true;
                    break;
                case 180:
                    rotation180RadioButton.Checked = true;
                    break;
                case 270:
                    rotation270RadioButton.Checked = true;
                    break;
                default:
                    rotation0RadioButton.Checked = true;
                    break;
            }

            // In scale-to-printhead mode the percentage boxes keep their designer values, 100
            // unless changed earlier.
            if (_printStation.Scale <= 0)
            {
                scaleToPrintheadRadioButton.Checked = true;
                customScaleCheckBox.Checked = false;
            }
            else 
            {
                scalePercentageRadioButton.Checked = true;
                GeneralUtility.SetNumericUpDownIntValue(scaleNumericUpDown, _printStation.Scale);
                // Custom is ticked only when ScaleW is set and differs from Scale. For example,
                // Scale 120 with ScaleW 120 loads unticked.
                customScaleCheckBox.Checked = (_printStation.ScaleW != 0 && _printStation.ScaleW != _printStation.Scale);
                // This runs after the checkbox is set because its handler copies Scale into the
                // width box. The explicit value here must win.
                if (_printStation.ScaleW > 0)
                {
                    GeneralUtility.SetNumericUpDownIntValue(scaleWNumericUpDown, _printStation.ScaleW);
                }
                else
                {
                    scaleWNumericUpDown.Value = scaleNumericUpDown.Value;
                }
            }
            keepAspectCheckBox.Checked = _printStation.KeepAspect;
            // Example: a stored -1 ticks automatic and shows 128 in the disabled box. A stored 200
            // leaves automatic off and shows 200.
            autoGrayscaleCheckBox.Checked = (_printStation.GraylevelThreshold < 0);
            if (_printStation.GraylevelThreshold > 0)
            {
                GeneralUtility.SetNumericUpDownIntValue(grayLevelThresholdNumericUpDown, _printStation.GraylevelThreshold);
            }
            else
            {
                GeneralUtility.SetNumericUpDownIntValue(grayLevelThresholdNumericUpDown, 128);
            }
            GeneralUtility.SetNumericUpDownIntValue(tintNumericUpDown, _printStation.Tint);
            keepPrintLabelCheckBox.Checked = _printStation.KeepPrintLabel;
            clearAutoDataQueueCheckBox.Checked = _printStation.ClearAutoDataQueue;
            defaultPrinterCheckBox.Checked = _defaultPrinter;
            saveForReferenceCheckBox.Checked = _printStation.SaveImageForReference;

            // The ZPL and TCP values are loaded even when their tabs were removed. GetUIData then
            // ignores them and saves both enable flags as false.
            enableZPLFilePrintCheckBox.Checked = _printStation.EnableZplFilePrint;
            zplFileFolderTextBox.Text = _printStation.ZplFileFolder;
            zplFileNamePatternTextBox.Text = _printStation.ZplFileNamePattern;
            GeneralUtility.SetNumericUpDownIntValue(zplWaitTimeNumericUpDown, _printStation.ZplFileWaitMS);
            zplAutoGrayscaleCheckBox.Checked = (_printStation.ZplGraylevelThreshold < 0);
            if (_printStation.ZplGraylevelThreshold > 0)
            {
                GeneralUtility.SetNumericUpDownIntValue(zplGrayLevelThresholdNumericUpDown, _printStation.ZplGraylevelThreshold);
            }
            else
            {
                GeneralUtility.SetNumericUpDownIntValue(zplGrayLevelThresholdNumericUpDown, 128);
            }
            GeneralUtility.SetNumericUpDownIntValue(zplTintNumericUpDown, _printStation.ZplTint);
            // An orientation not in the table selects index 0.
            int selIdx = Array.IndexOf<int>(_orientationDegrees, _printStation.ZplOrientation);
            if (selIdx < 0)
            {
                selIdx = 0;
            }
            // Setting the index raises SelectedIndexChanged, which runs UpdateControlStatus with
            // the new orientation.
            this.zplOrientationComboBox.SelectedIndex = selIdx;
            // The final UpdateControlStatus clears this again when the box is disabled. A saved
            // true survives only for portrait, with ZPL printing on and the host setting allowing
            // it.
            zplOriginalDpiCheckBox.Checked = _printStation.ZPLOriginalDpi;
            // The item is matched by boxed int value. A value that is not in the list leaves no
            // selection.
            zplDpiComboBox.SelectedItem = _printStation.ZplHDpi;
            // For a rotated orientation with ZPL printing on, the final update overrides this with
            // true.
            zplKeepAspectCheckBox.Checked = _printStation.ZplKeepAspect;
            // The controls take inches and display them in their own current unit.
            zplLabelWidthMeasureUnit.InchesValue = _printStation.ZplLabelWidth;
            zplLabelHeightMeasureUnit.InchesValue = _printStation.ZplLabelHeight;
            zplKeepOrionFileCheckBox.Checked = _printStation.ZplKeepOrionFile;
            zplOrionFileFolderTextBox.Text = _printStation.ZplOrionFileFolder;
            // The enum value is used directly as the index, so it has to fall within the combo's
            // four items.
            zplLabelPosComboBox.SelectedIndex = (int)_printStation.ZplLabelAlignment;
            tcpPrintCheckBox.Checked = _printStation.EnableTcpPrint;
            GeneralUtility.SetNumericUpDownIntValue(tcpPrintPortNumericUpDown, _printStation.TcpPrintPort);

            // Handlers fired while the fields above were being set saw partly loaded state.
            // Setting a value equal to the current one raises no event. This final pass sets every
            // control's enabled state from the complete data.
            UpdateControlStatus();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose only calls the base
        /// class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The first printer's page. Its Text is also the initial title for the pages InitializeUI
        /// inserts.
        /// </summary>
        private System.Windows.Forms.TabPage printerTabPage;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TabPage generalPrintTabPage;
        private System.Windows.Forms.CheckBox keepAspectCheckBox;
        private System.Windows.Forms.GroupBox rotationGroupBox;
        private System.Windows.Forms.RadioButton rotation270RadioButton;
        private System.Windows.Forms.RadioButton rotation180RadioButton;
        private System.Windows.Forms.RadioButton rotation90RadioButton;
        private System.Windows.Forms.RadioButton rotation0RadioButton;
        private System.Windows.Forms.NumericUpDown scaleNumericUpDown;
        private System.Windows.Forms.CheckBox defaultPrinterCheckBox;
        private System.Windows.Forms.CheckBox keepPrintLabelCheckBox;
        /// <summary>
        /// Removed for print stations. GetUIData saves the ZPL fields only while this page is still
        /// in the tab control.
        /// </summary>
        private System.Windows.Forms.TabPage zplLabelFileTabPage;
        private System.Windows.Forms.Button zplFolderBrowseButton;
        private System.Windows.Forms.TextBox zplFileNamePatternTextBox;
        private System.Windows.Forms.TextBox zplFileFolderTextBox;
        private System.Windows.Forms.Label zplFileNamePatternLabel;
        private System.Windows.Forms.Label zplFileFolderlabel;
        private System.Windows.Forms.CheckBox enableZPLFilePrintCheckBox;
        private System.Windows.Forms.NumericUpDown zplWaitTimeNumericUpDown;
        private System.Windows.Forms.Label zplWaitTimeLabel;
        /// <summary>
        /// Has no designer items. InitializeUI fills it only for single printers.
        /// </summary>
        private System.Windows.Forms.ComboBox zplDpiComboBox;
        private System.Windows.Forms.Label zplDpiLabel;
        private System.Windows.Forms.CheckBox clearAutoDataQueueCheckBox;
        private System.Windows.Forms.CheckBox zplKeepOrionFileCheckBox;
        private System.Windows.Forms.Button zplOrionFileFolderBrowseButton;
        private System.Windows.Forms.TextBox zplOrionFileFolderTextBox;
        /// <summary>
        /// Removed for print stations and virtual printers.
        /// </summary>
        private System.Windows.Forms.TabPage tcpPrintTabPage;
        private System.Windows.Forms.NumericUpDown tcpPrintPortNumericUpDown;
        private System.Windows.Forms.Label tcpPrintPortLabel;
        private System.Windows.Forms.CheckBox tcpPrintCheckBox;
        /// <summary>
        /// Hidden for a single printer, and then not checked by GetUIData.
        /// </summary>
        private System.Windows.Forms.TextBox printStationNameTextBox;
        private System.Windows.Forms.Label printStationNameLabel;
        /// <summary>
        /// Its Click event is wired to adjustPrintAreaButton_Click.
        /// </summary>
        private System.Windows.Forms.Button setPrintAreaButton;
        private System.Windows.Forms.CheckBox saveForReferenceCheckBox;
        private System.Windows.Forms.GroupBox scaleGroupBox;
        private System.Windows.Forms.RadioButton scalePercentageRadioButton;
        private System.Windows.Forms.RadioButton scaleToPrintheadRadioButton;
        private System.Windows.Forms.NumericUpDown tintNumericUpDown;
        private System.Windows.Forms.Label tintLabel;
        private System.Windows.Forms.NumericUpDown grayLevelThresholdNumericUpDown;
        private System.Windows.Forms.GroupBox grayscaleGroupBox;
        private System.Windows.Forms.CheckBox autoGrayscaleCheckBox;
        private System.Windows.Forms.Label grayLevelThresholdLabel;
        private System.Windows.Forms.GroupBox printAreaGroupBox;
        private System.Windows.Forms.CheckBox overlappingPrintCheckBox;
        private System.Windows.Forms.Button openRefLabelFolderButton;
        private System.Windows.Forms.CheckBox zplKeepAspectCheckBox;
        private System.Windows.Forms.Label scaleWLabel;
        private System.Windows.Forms.NumericUpDown scaleWNumericUpDown;
        private System.Windows.Forms.CheckBox customScaleCheckBox;
        private System.Windows.Forms.Label scaleLabel;
        private System.Windows.Forms.Label zplNoteLabel;
        private System.Windows.Forms.Label zplNoteDescLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Six designer items, matched by position to _orientationDegrees.
        /// </summary>
        private System.Windows.Forms.ComboBox zplOrientationComboBox;
        private System.Windows.Forms.Label zplOrientationLabel;
        /// <summary>
        /// Hidden when the host setting disallows original DPI. UpdateControlStatus then also keeps
        /// it disabled and unticked.
        /// </summary>
        private System.Windows.Forms.CheckBox zplOriginalDpiCheckBox;
        /// <summary>
        /// Holds its value in inches through InchesValue and raises MeasureUnitChanged when the
        /// displayed unit changes.
        /// </summary>
        private UcMeasureUnit zplLabelHeightMeasureUnit;
        private UcMeasureUnit zplLabelWidthMeasureUnit;
        private System.Windows.Forms.Label zplLabelHeightLabel;
        private System.Windows.Forms.Label zplLabelWidthLabel;
        private System.Windows.Forms.Label zplWaitTimeUnitLabel;
        private System.Windows.Forms.GroupBox zplGrayscaleGroupBox;
        private System.Windows.Forms.CheckBox zplAutoGrayscaleCheckBox;
        private System.Windows.Forms.NumericUpDown zplGrayLevelThresholdNumericUpDown;
        private System.Windows.Forms.Label zplGrayLevelThresholdLabel;
        private System.Windows.Forms.NumericUpDown zplTintNumericUpDown;
        private System.Windows.Forms.Label zplTintLabel;
        private System.Windows.Forms.GroupBox zplLabelPosGroupBox;
        /// <summary>
        /// Four designer items whose index is cast directly to LabelAlignmentEnum.
        /// </summary>
        private System.Windows.Forms.ComboBox zplLabelPosComboBox;

        /// <summary>
        /// Disposing the form also disposes the child forms, since they were added as controls of
        /// its tab pages.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resources are applied before the explicit ranges and defaults, so the designer lines win
        /// for Maximum, Minimum and Value. Events are wired here, and the form's AcceptButton and
        /// CancelButton are set to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterOptionsForm));
            this.printerTabPage = new System.Windows.Forms.TabPage();
            this.defaultPrinterCheckBox = new System.Windows.Forms.CheckBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.generalPrintTabPage = new System.Windows.Forms.TabPage();
            this.overlappingPrintCheckBox = new System.Windows.Forms.CheckBox();
            this.grayscaleGroupBox = new System.Windows.Forms.GroupBox();
            this.autoGrayscaleCheckBox = new System.Windows.Forms.CheckBox();
            this.grayLevelThresholdNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.grayLevelThresholdLabel = new System.Windows.Forms.Label();
            this.tintNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tintLabel = new System.Windows.Forms.Label();
            this.scaleGroupBox = new System.Windows.Forms.GroupBox();
            this.customScaleCheckBox = new System.Windows.Forms.CheckBox();
            this.scaleLabel = new System.Windows.Forms.Label();
            this.scaleWLabel = new System.Windows.Forms.Label();
            this.scaleWNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.scalePercentageRadioButton = new System.Windows.Forms.RadioButton();
            this.scaleToPrintheadRadioButton = new System.Windows.Forms.RadioButton();
            this.scaleNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.keepAspectCheckBox = new System.Windows.Forms.CheckBox();
            this.printAreaGroupBox = new System.Windows.Forms.GroupBox();
            this.openRefLabelFolderButton = new System.Windows.Forms.Button();
            this.saveForReferenceCheckBox = new System.Windows.Forms.CheckBox();
            this.setPrintAreaButton = new System.Windows.Forms.Button();
            this.clearAutoDataQueueCheckBox = new System.Windows.Forms.CheckBox();
            this.keepPrintLabelCheckBox = new System.Windows.Forms.CheckBox();
            this.rotationGroupBox = new System.Windows.Forms.GroupBox();
            this.rotation270RadioButton = new System.Windows.Forms.RadioButton();
            this.rotation180RadioButton = new System.Windows.Forms.RadioButton();
            this.rotation90RadioButton = new System.Windows.Forms.RadioButton();
            this.rotation0RadioButton = new System.Windows.Forms.RadioButton();
            this.zplLabelFileTabPage = new System.Windows.Forms.TabPage();
            this.zplLabelPosGroupBox = new System.Windows.Forms.GroupBox();
            this.zplLabelPosComboBox = new System.Windows.Forms.ComboBox();
            this.zplGrayscaleGroupBox = new System.Windows.Forms.GroupBox();
            this.zplAutoGrayscaleCheckBox = new System.Windows.Forms.CheckBox();
            this.zplGrayLevelThresholdNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.zplGrayLevelThresholdLabel = new System.Windows.Forms.Label();
            this.zplTintNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.zplTintLabel = new System.Windows.Forms.Label();
            this.zplLabelHeightMeasureUnit = new UcMeasureUnit();
            this.zplLabelWidthMeasureUnit = new UcMeasureUnit();
            this.zplLabelHeightLabel = new System.Windows.Forms.Label();
            this.zplLabelWidthLabel = new System.Windows.Forms.Label();
            this.zplOrientationComboBox = new System.Windows.Forms.ComboBox();
            this.zplOrientationLabel = new System.Windows.Forms.Label();
            this.zplOriginalDpiCheckBox = new System.Windows.Forms.CheckBox();
            this.zplNoteLabel = new System.Windows.Forms.Label();
            this.zplNoteDescLabel = new System.Windows.Forms.Label();
            this.zplKeepAspectCheckBox = new System.Windows.Forms.CheckBox();
            this.zplKeepOrionFileCheckBox = new System.Windows.Forms.CheckBox();
            this.zplOrionFileFolderBrowseButton = new System.Windows.Forms.Button();
            this.zplOrionFileFolderTextBox = new System.Windows.Forms.TextBox();
            this.zplDpiComboBox = new System.Windows.Forms.ComboBox();
            this.zplDpiLabel = new System.Windows.Forms.Label();
            this.zplWaitTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.zplWaitTimeUnitLabel = new System.Windows.Forms.Label();
            this.zplWaitTimeLabel = new System.Windows.Forms.Label();
            this.zplFolderBrowseButton = new System.Windows.Forms.Button();
            this.zplFileNamePatternTextBox = new System.Windows.Forms.TextBox();
            this.zplFileFolderTextBox = new System.Windows.Forms.TextBox();
            this.zplFileNamePatternLabel = new System.Windows.Forms.Label();
            this.zplFileFolderlabel = new System.Windows.Forms.Label();
            this.enableZPLFilePrintCheckBox = new System.Windows.Forms.CheckBox();
            this.tcpPrintTabPage = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tcpPrintPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.tcpPrintPortLabel = new System.Windows.Forms.Label();
            this.tcpPrintCheckBox = new System.Windows.Forms.CheckBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.printStationNameTextBox = new System.Windows.Forms.TextBox();
            this.printStationNameLabel = new System.Windows.Forms.Label();
            this.tabControl.SuspendLayout();
            this.generalPrintTabPage.SuspendLayout();
            this.grayscaleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grayLevelThresholdNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tintNumericUpDown)).BeginInit();
            this.scaleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scaleWNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleNumericUpDown)).BeginInit();
            this.printAreaGroupBox.SuspendLayout();
            this.rotationGroupBox.SuspendLayout();
            this.zplLabelFileTabPage.SuspendLayout();
            this.zplLabelPosGroupBox.SuspendLayout();
            this.zplGrayscaleGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zplGrayLevelThresholdNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zplTintNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zplWaitTimeNumericUpDown)).BeginInit();
            this.tcpPrintTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcpPrintPortNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // printerTabPage
            // 
            resources.ApplyResources(this.printerTabPage, "printerTabPage");
            this.printerTabPage.Name = "printerTabPage";
            this.printerTabPage.UseVisualStyleBackColor = true;
            // 
            // defaultPrinterCheckBox
            // 
            resources.ApplyResources(this.defaultPrinterCheckBox, "defaultPrinterCheckBox");
            this.defaultPrinterCheckBox.Name = "defaultPrinterCheckBox";
            this.defaultPrinterCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.printerTabPage);
            this.tabControl.Controls.Add(this.generalPrintTabPage);
            this.tabControl.Controls.Add(this.zplLabelFileTabPage);
            this.tabControl.Controls.Add(this.tcpPrintTabPage);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // generalPrintTabPage
            // 
            this.generalPrintTabPage.Controls.Add(this.overlappingPrintCheckBox);
            this.generalPrintTabPage.Controls.Add(this.grayscaleGroupBox);
            this.generalPrintTabPage.Controls.Add(this.scaleGroupBox);
            this.generalPrintTabPage.Controls.Add(this.printAreaGroupBox);
            this.generalPrintTabPage.Controls.Add(this.clearAutoDataQueueCheckBox);
            this.generalPrintTabPage.Controls.Add(this.keepPrintLabelCheckBox);
            this.generalPrintTabPage.Controls.Add(this.rotationGroupBox);
            resources.ApplyResources(this.generalPrintTabPage, "generalPrintTabPage");
            this.generalPrintTabPage.Name = "generalPrintTabPage";
            this.generalPrintTabPage.UseVisualStyleBackColor = true;
            // 
            // overlappingPrintCheckBox
            // 
            resources.ApplyResources(this.overlappingPrintCheckBox, "overlappingPrintCheckBox");
            this.overlappingPrintCheckBox.Name = "overlappingPrintCheckBox";
            this.overlappingPrintCheckBox.UseVisualStyleBackColor = true;
            // 
            // grayscaleGroupBox
            // 
            this.grayscaleGroupBox.Controls.Add(this.autoGrayscaleCheckBox);
            this.grayscaleGroupBox.Controls.Add(this.grayLevelThresholdNumericUpDown);
            this.grayscaleGroupBox.Controls.Add(this.grayLevelThresholdLabel);
            this.grayscaleGroupBox.Controls.Add(this.tintNumericUpDown);
            this.grayscaleGroupBox.Controls.Add(this.tintLabel);
            resources.ApplyResources(this.grayscaleGroupBox, "grayscaleGroupBox");
            this.grayscaleGroupBox.Name = "grayscaleGroupBox";
            this.grayscaleGroupBox.TabStop = false;
            // 
            // autoGrayscaleCheckBox
            // 
            resources.ApplyResources(this.autoGrayscaleCheckBox, "autoGrayscaleCheckBox");
            this.autoGrayscaleCheckBox.Checked = true;
            this.autoGrayscaleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoGrayscaleCheckBox.Name = "autoGrayscaleCheckBox";
            this.autoGrayscaleCheckBox.UseVisualStyleBackColor = true;
            this.autoGrayscaleCheckBox.CheckedChanged += new System.EventHandler(this.autoGrayscaleCheckBox_CheckedChanged);
            // 
            // grayLevelThresholdNumericUpDown
            // 
            resources.ApplyResources(this.grayLevelThresholdNumericUpDown, "grayLevelThresholdNumericUpDown");
            this.grayLevelThresholdNumericUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.grayLevelThresholdNumericUpDown.Name = "grayLevelThresholdNumericUpDown";
            // 
            // grayLevelThresholdLabel
            // 
            resources.ApplyResources(this.grayLevelThresholdLabel, "grayLevelThresholdLabel");
            this.grayLevelThresholdLabel.Name = "grayLevelThresholdLabel";
            // 
            // tintNumericUpDown
            // 
            resources.ApplyResources(this.tintNumericUpDown, "tintNumericUpDown");
            this.tintNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.tintNumericUpDown.Name = "tintNumericUpDown";
            this.tintNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // tintLabel
            // 
            resources.ApplyResources(this.tintLabel, "tintLabel");
            this.tintLabel.Name = "tintLabel";
            // 
            // scaleGroupBox
            // 
            this.scaleGroupBox.Controls.Add(this.customScaleCheckBox);
            this.scaleGroupBox.Controls.Add(this.scaleLabel);
            this.scaleGroupBox.Controls.Add(this.scaleWLabel);
            this.scaleGroupBox.Controls.Add(this.scaleWNumericUpDown);
            this.scaleGroupBox.Controls.Add(this.scalePercentageRadioButton);
            this.scaleGroupBox.Controls.Add(this.scaleToPrintheadRadioButton);
            this.scaleGroupBox.Controls.Add(this.scaleNumericUpDown);
            this.scaleGroupBox.Controls.Add(this.keepAspectCheckBox);
            resources.ApplyResources(this.scaleGroupBox, "scaleGroupBox");
            this.scaleGroupBox.Name = "scaleGroupBox";
            this.scaleGroupBox.TabStop = false;
            // 
            // customScaleCheckBox
            // 
            resources.ApplyResources(this.customScaleCheckBox, "customScaleCheckBox");
            this.customScaleCheckBox.Name = "customScaleCheckBox";
            this.customScaleCheckBox.UseVisualStyleBackColor = true;
            this.customScaleCheckBox.CheckedChanged += new System.EventHandler(this.customScaleCheckBox_CheckedChanged);
            // 
            // scaleLabel
            // 
            resources.ApplyResources(this.scaleLabel, "scaleLabel");
            this.scaleLabel.Name = "scaleLabel";
            // 
            // scaleWLabel
            // 
            resources.ApplyResources(this.scaleWLabel, "scaleWLabel");
            this.scaleWLabel.Name = "scaleWLabel";
            // 
            // scaleWNumericUpDown
            // 
            resources.ApplyResources(this.scaleWNumericUpDown, "scaleWNumericUpDown");
            this.scaleWNumericUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.scaleWNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.scaleWNumericUpDown.Name = "scaleWNumericUpDown";
            this.scaleWNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // scalePercentageRadioButton
            // 
            resources.ApplyResources(this.scalePercentageRadioButton, "scalePercentageRadioButton");
            this.scalePercentageRadioButton.Checked = true;
            this.scalePercentageRadioButton.Name = "scalePercentageRadioButton";
            this.scalePercentageRadioButton.TabStop = true;
            this.scalePercentageRadioButton.UseVisualStyleBackColor = true;
            this.scalePercentageRadioButton.CheckedChanged += new System.EventHandler(this.scalePercentageRadioButton_CheckedChanged);
            // 
            // scaleToPrintheadRadioButton
            // 
            resources.ApplyResources(this.scaleToPrintheadRadioButton, "scaleToPrintheadRadioButton");
            this.scaleToPrintheadRadioButton.Name = "scaleToPrintheadRadioButton";
            this.scaleToPrintheadRadioButton.TabStop = true;
            this.scaleToPrintheadRadioButton.UseVisualStyleBackColor = true;
            this.scaleToPrintheadRadioButton.CheckedChanged += new System.EventHandler(this.scaleToPrintheadRadioButton_CheckedChanged);
            // 
            // scaleNumericUpDown
            // 
            resources.ApplyResources(this.scaleNumericUpDown, "scaleNumericUpDown");
            this.scaleNumericUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.scaleNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.scaleNumericUpDown.Name = "scaleNumericUpDown";
            this.scaleNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.scaleNumericUpDown.ValueChanged += new System.EventHandler(this.scaleNumericUpDown_ValueChanged);
            // 
            // keepAspectCheckBox
            // 
            resources.ApplyResources(this.keepAspectCheckBox, "keepAspectCheckBox");
            this.keepAspectCheckBox.Name = "keepAspectCheckBox";
            this.keepAspectCheckBox.UseVisualStyleBackColor = true;
            // 
            // printAreaGroupBox
            // 
            this.printAreaGroupBox.Controls.Add(this.openRefLabelFolderButton);
            this.printAreaGroupBox.Controls.Add(this.saveForReferenceCheckBox);
            this.printAreaGroupBox.Controls.Add(this.setPrintAreaButton);
            resources.ApplyResources(this.printAreaGroupBox, "printAreaGroupBox");
            this.printAreaGroupBox.Name = "printAreaGroupBox";
            this.printAreaGroupBox.TabStop = false;
            // 
            // openRefLabelFolderButton
            // 
            resources.ApplyResources(this.openRefLabelFolderButton, "openRefLabelFolderButton");
            this.openRefLabelFolderButton.Name = "openRefLabelFolderButton";
            this.openRefLabelFolderButton.UseVisualStyleBackColor = true;
            this.openRefLabelFolderButton.Click += new System.EventHandler(this.openRefLabelFolderButton_Click);
            // 
            // saveForReferenceCheckBox
            // 
            resources.ApplyResources(this.saveForReferenceCheckBox, "saveForReferenceCheckBox");
            this.saveForReferenceCheckBox.Name = "saveForReferenceCheckBox";
            this.saveForReferenceCheckBox.UseVisualStyleBackColor = true;
            // 
            // setPrintAreaButton
            // 
            resources.ApplyResources(this.setPrintAreaButton, "setPrintAreaButton");
            this.setPrintAreaButton.Name = "setPrintAreaButton";
            this.setPrintAreaButton.UseVisualStyleBackColor = true;
            this.setPrintAreaButton.Click += new System.EventHandler(this.adjustPrintAreaButton_Click);
            // 
            // clearAutoDataQueueCheckBox
            // 
            resources.ApplyResources(this.clearAutoDataQueueCheckBox, "clearAutoDataQueueCheckBox");
            this.clearAutoDataQueueCheckBox.Name = "clearAutoDataQueueCheckBox";
            this.clearAutoDataQueueCheckBox.UseVisualStyleBackColor = true;
            // 
            // keepPrintLabelCheckBox
            // 
            resources.ApplyResources(this.keepPrintLabelCheckBox, "keepPrintLabelCheckBox");
            this.keepPrintLabelCheckBox.Name = "keepPrintLabelCheckBox";
            this.keepPrintLabelCheckBox.UseVisualStyleBackColor = true;
            this.keepPrintLabelCheckBox.CheckedChanged += new System.EventHandler(this.keepPrintLabelCheckBox_CheckedChanged);
            // 
            // rotationGroupBox
            // 
            this.rotationGroupBox.Controls.Add(this.rotation270RadioButton);
            this.rotationGroupBox.Controls.Add(this.rotation180RadioButton);
            this.rotationGroupBox.Controls.Add(this.rotation90RadioButton);
            this.rotationGroupBox.Controls.Add(this.rotation0RadioButton);
            resources.ApplyResources(this.rotationGroupBox, "rotationGroupBox");
            this.rotationGroupBox.Name = "rotationGroupBox";
            this.rotationGroupBox.TabStop = false;
            // 
            // rotation270RadioButton
            // 
            resources.ApplyResources(this.rotation270RadioButton, "rotation270RadioButton");
            this.rotation270RadioButton.Name = "rotation270RadioButton";
            this.rotation270RadioButton.TabStop = true;
            this.rotation270RadioButton.UseVisualStyleBackColor = true;
            // 
            // rotation180RadioButton
            // 
            resources.ApplyResources(this.rotation180RadioButton, "rotation180RadioButton");
            this.rotation180RadioButton.Name = "rotation180RadioButton";
            this.rotation180RadioButton.TabStop = true;
            this.rotation180RadioButton.UseVisualStyleBackColor = true;
            // 
            // rotation90RadioButton
            // 
            resources.ApplyResources(this.rotation90RadioButton, "rotation90RadioButton");
            this.rotation90RadioButton.Name = "rotation90RadioButton";
            this.rotation90RadioButton.TabStop = true;
            this.rotation90RadioButton.UseVisualStyleBackColor = true;
            // 
            // rotation0RadioButton
            // 
            resources.ApplyResources(this.rotation0RadioButton, "rotation0RadioButton");
            this.rotation0RadioButton.Checked = true;
            this.rotation0RadioButton.Name = "rotation0RadioButton";
            this.rotation0RadioButton.TabStop = true;
            this.rotation0RadioButton.UseVisualStyleBackColor = true;
            // 
            // zplLabelFileTabPage
            // 
            this.zplLabelFileTabPage.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.zplLabelFileTabPage.Controls.Add(this.zplLabelPosGroupBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplGrayscaleGroupBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplLabelHeightMeasureUnit);
            this.zplLabelFileTabPage.Controls.Add(this.zplLabelWidthMeasureUnit);
            this.zplLabelFileTabPage.Controls.Add(this.zplLabelHeightLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplLabelWidthLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplOrientationComboBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplOrientationLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplOriginalDpiCheckBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplNoteLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplNoteDescLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplKeepAspectCheckBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplKeepOrionFileCheckBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplOrionFileFolderBrowseButton);
            this.zplLabelFileTabPage.Controls.Add(this.zplOrionFileFolderTextBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplDpiComboBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplDpiLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplWaitTimeNumericUpDown);
            this.zplLabelFileTabPage.Controls.Add(this.zplWaitTimeUnitLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplWaitTimeLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplFolderBrowseButton);
            this.zplLabelFileTabPage.Controls.Add(this.zplFileNamePatternTextBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplFileFolderTextBox);
            this.zplLabelFileTabPage.Controls.Add(this.zplFileNamePatternLabel);
            this.zplLabelFileTabPage.Controls.Add(this.zplFileFolderlabel);
            this.zplLabelFileTabPage.Controls.Add(this.enableZPLFilePrintCheckBox);
            resources.ApplyResources(this.zplLabelFileTabPage, "zplLabelFileTabPage");
            this.zplLabelFileTabPage.Name = "zplLabelFileTabPage";
            this.zplLabelFileTabPage.UseVisualStyleBackColor = true;
            // 
            // zplLabelPosGroupBox
            // 
            this.zplLabelPosGroupBox.Controls.Add(this.zplLabelPosComboBox);
            resources.ApplyResources(this.zplLabelPosGroupBox, "zplLabelPosGroupBox");
            this.zplLabelPosGroupBox.Name = "zplLabelPosGroupBox";
            this.zplLabelPosGroupBox.TabStop = false;
            // 
            // zplLabelPosComboBox
            // 
            this.zplLabelPosComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zplLabelPosComboBox.FormattingEnabled = true;
            this.zplLabelPosComboBox.Items.AddRange(new object[] {
                resources.GetString("zplLabelPosComboBox.Items"),
                resources.GetString("zplLabelPosComboBox.Items1"),
                resources.GetString("zplLabelPosComboBox.Items2"),
                resources.GetString("zplLabelPosComboBox.Items3")});
            resources.ApplyResources(this.zplLabelPosComboBox, "zplLabelPosComboBox");
            this.zplLabelPosComboBox.Name = "zplLabelPosComboBox";
            // 
            // zplGrayscaleGroupBox
            // 
            this.zplGrayscaleGroupBox.Controls.Add(this.zplAutoGrayscaleCheckBox);
            this.zplGrayscaleGroupBox.Controls.Add(this.zplGrayLevelThresholdNumericUpDown);
            this.zplGrayscaleGroupBox.Controls.Add(this.zplGrayLevelThresholdLabel);
            this.zplGrayscaleGroupBox.Controls.Add(this.zplTintNumericUpDown);
            this.zplGrayscaleGroupBox.Controls.Add(this.zplTintLabel);
            resources.ApplyResources(this.zplGrayscaleGroupBox, "zplGrayscaleGroupBox");
            this.zplGrayscaleGroupBox.Name = "zplGrayscaleGroupBox";
            this.zplGrayscaleGroupBox.TabStop = false;
            // 
            // zplAutoGrayscaleCheckBox
            // 
            resources.ApplyResources(this.zplAutoGrayscaleCheckBox, "zplAutoGrayscaleCheckBox");
            this.zplAutoGrayscaleCheckBox.Checked = true;
            this.zplAutoGrayscaleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.zplAutoGrayscaleCheckBox.Name = "zplAutoGrayscaleCheckBox";
            this.zplAutoGrayscaleCheckBox.UseVisualStyleBackColor = true;
            this.zplAutoGrayscaleCheckBox.CheckedChanged += new System.EventHandler(this.zplAutoGrayscaleCheckBox_CheckedChanged);
            // 
            // zplGrayLevelThresholdNumericUpDown
            // 
            resources.ApplyResources(this.zplGrayLevelThresholdNumericUpDown, "zplGrayLevelThresholdNumericUpDown");
            this.zplGrayLevelThresholdNumericUpDown.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.zplGrayLevelThresholdNumericUpDown.Name = "zplGrayLevelThresholdNumericUpDown";
            // 
            // zplGrayLevelThresholdLabel
            // 
            resources.ApplyResources(this.zplGrayLevelThresholdLabel, "zplGrayLevelThresholdLabel");
            this.zplGrayLevelThresholdLabel.Name = "zplGrayLevelThresholdLabel";
            // 
            // zplTintNumericUpDown
            // 
            resources.ApplyResources(this.zplTintNumericUpDown, "zplTintNumericUpDown");
            this.zplTintNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.zplTintNumericUpDown.Name = "zplTintNumericUpDown";
            this.zplTintNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // zplTintLabel
            // 
            resources.ApplyResources(this.zplTintLabel, "zplTintLabel");
            this.zplTintLabel.Name = "zplTintLabel";
            // 
            // zplLabelHeightMeasureUnit
            // 
            resources.ApplyResources(this.zplLabelHeightMeasureUnit, "zplLabelHeightMeasureUnit");
            this.zplLabelHeightMeasureUnit.InchesValue = 0D;
            this.zplLabelHeightMeasureUnit.Name = "zplLabelHeightMeasureUnit";
            this.zplLabelHeightMeasureUnit.MeasureUnitChanged += new System.EventHandler(this.zplLabelHeightMeasureUnit_MeasureUnitChanged);
            // 
            // zplLabelWidthMeasureUnit
            // 
            resources.ApplyResources(this.zplLabelWidthMeasureUnit, "zplLabelWidthMeasureUnit");
            this.zplLabelWidthMeasureUnit.InchesValue = 0D;
            this.zplLabelWidthMeasureUnit.Name = "zplLabelWidthMeasureUnit";
            this.zplLabelWidthMeasureUnit.MeasureUnitChanged += new System.EventHandler(this.zplLabelWidthMeasureUnit_MeasureUnitChanged);
            // 
            // zplLabelHeightLabel
            // 
            resources.ApplyResources(this.zplLabelHeightLabel, "zplLabelHeightLabel");
            this.zplLabelHeightLabel.BackColor = System.Drawing.Color.Transparent;
            this.zplLabelHeightLabel.Name = "zplLabelHeightLabel";
            // 
            // zplLabelWidthLabel
            // 
            resources.ApplyResources(this.zplLabelWidthLabel, "zplLabelWidthLabel");
            this.zplLabelWidthLabel.BackColor = System.Drawing.Color.Transparent;
            this.zplLabelWidthLabel.Name = "zplLabelWidthLabel";
            // 
            // zplOrientationComboBox
            // 
            this.zplOrientationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zplOrientationComboBox.FormattingEnabled = true;
            this.zplOrientationComboBox.Items.AddRange(new object[] {
                resources.GetString("zplOrientationComboBox.Items"),
                resources.GetString("zplOrientationComboBox.Items1"),
                resources.GetString("zplOrientationComboBox.Items2"),
                resources.GetString("zplOrientationComboBox.Items3"),
                resources.GetString("zplOrientationComboBox.Items4"),
                resources.GetString("zplOrientationComboBox.Items5")});
            resources.ApplyResources(this.zplOrientationComboBox, "zplOrientationComboBox");
            this.zplOrientationComboBox.Name = "zplOrientationComboBox";
            this.zplOrientationComboBox.SelectedIndexChanged += new System.EventHandler(this.zplOrientationComboBox_SelectedIndexChanged);
            // 
            // zplOrientationLabel
            // 
            resources.ApplyResources(this.zplOrientationLabel, "zplOrientationLabel");
            this.zplOrientationLabel.Name = "zplOrientationLabel";
            // 
            // zplOriginalDpiCheckBox
            // 
            resources.ApplyResources(this.zplOriginalDpiCheckBox, "zplOriginalDpiCheckBox");
            this.zplOriginalDpiCheckBox.Name = "zplOriginalDpiCheckBox";
            this.zplOriginalDpiCheckBox.UseVisualStyleBackColor = true;
            this.zplOriginalDpiCheckBox.CheckedChanged += new System.EventHandler(this.zplOriginalDpiCheckBox_CheckedChanged);
            // 
            // zplNoteLabel
            // 
            resources.ApplyResources(this.zplNoteLabel, "zplNoteLabel");
            this.zplNoteLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.zplNoteLabel.Name = "zplNoteLabel";
            // 
            // zplNoteDescLabel
            // 
            resources.ApplyResources(this.zplNoteDescLabel, "zplNoteDescLabel");
            this.zplNoteDescLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.zplNoteDescLabel.Name = "zplNoteDescLabel";
            // 
            // zplKeepAspectCheckBox
            // 
            resources.ApplyResources(this.zplKeepAspectCheckBox, "zplKeepAspectCheckBox");
            this.zplKeepAspectCheckBox.Name = "zplKeepAspectCheckBox";
            this.zplKeepAspectCheckBox.UseVisualStyleBackColor = true;
            // 
            // zplKeepOrionFileCheckBox
            // 
            resources.ApplyResources(this.zplKeepOrionFileCheckBox, "zplKeepOrionFileCheckBox");
            this.zplKeepOrionFileCheckBox.Name = "zplKeepOrionFileCheckBox";
            this.zplKeepOrionFileCheckBox.UseVisualStyleBackColor = true;
            this.zplKeepOrionFileCheckBox.CheckedChanged += new System.EventHandler(this.zplKeepOrionFileCheckBox_CheckedChanged);
            // 
            // zplOrionFileFolderBrowseButton
            // 
            resources.ApplyResources(this.zplOrionFileFolderBrowseButton, "zplOrionFileFolderBrowseButton");
            this.zplOrionFileFolderBrowseButton.Name = "zplOrionFileFolderBrowseButton";
            this.zplOrionFileFolderBrowseButton.UseVisualStyleBackColor = true;
            this.zplOrionFileFolderBrowseButton.Click += new System.EventHandler(this.zplOrionFileFolderBrowseButton_Click);
            // 
            // zplOrionFileFolderTextBox
            // 
            resources.ApplyResources(this.zplOrionFileFolderTextBox, "zplOrionFileFolderTextBox");
            this.zplOrionFileFolderTextBox.Name = "zplOrionFileFolderTextBox";
            // 
            // zplDpiComboBox
            // 
            this.zplDpiComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zplDpiComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.zplDpiComboBox, "zplDpiComboBox");
            this.zplDpiComboBox.Name = "zplDpiComboBox";
            // 
            // zplDpiLabel
            // 
            resources.ApplyResources(this.zplDpiLabel, "zplDpiLabel");
            this.zplDpiLabel.Name = "zplDpiLabel";
            // 
            // zplWaitTimeNumericUpDown
            // 
            this.zplWaitTimeNumericUpDown.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            resources.ApplyResources(this.zplWaitTimeNumericUpDown, "zplWaitTimeNumericUpDown");
            this.zplWaitTimeNumericUpDown.Maximum = new decimal(new int[] { 30000, 0, 0, 0 });
            this.zplWaitTimeNumericUpDown.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.zplWaitTimeNumericUpDown.Name = "zplWaitTimeNumericUpDown";
            this.zplWaitTimeNumericUpDown.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // zplWaitTimeUnitLabel
            // 
            resources.ApplyResources(this.zplWaitTimeUnitLabel, "zplWaitTimeUnitLabel");
            this.zplWaitTimeUnitLabel.Name = "zplWaitTimeUnitLabel";
            // 
            // zplWaitTimeLabel
            // 
            resources.ApplyResources(this.zplWaitTimeLabel, "zplWaitTimeLabel");
            this.zplWaitTimeLabel.Name = "zplWaitTimeLabel";
            // 
            // zplFolderBrowseButton
            // 
            resources.ApplyResources(this.zplFolderBrowseButton, "zplFolderBrowseButton");
            this.zplFolderBrowseButton.Name = "zplFolderBrowseButton";
            this.zplFolderBrowseButton.UseVisualStyleBackColor = true;
            this.zplFolderBrowseButton.Click += new System.EventHandler(this.zplFolderBrowseButton_Click);
            // 
            // zplFileNamePatternTextBox
            // 
            resources.ApplyResources(this.zplFileNamePatternTextBox, "zplFileNamePatternTextBox");
            this.zplFileNamePatternTextBox.Name = "zplFileNamePatternTextBox";
            // 
            // zplFileFolderTextBox
            // 
            resources.ApplyResources(this.zplFileFolderTextBox, "zplFileFolderTextBox");
            this.zplFileFolderTextBox.Name = "zplFileFolderTextBox";
            // 
            // zplFileNamePatternLabel
            // 
            resources.ApplyResources(this.zplFileNamePatternLabel, "zplFileNamePatternLabel");
            this.zplFileNamePatternLabel.Name = "zplFileNamePatternLabel";
            // 
            // zplFileFolderlabel
            // 
            resources.ApplyResources(this.zplFileFolderlabel, "zplFileFolderlabel");
            this.zplFileFolderlabel.Name = "zplFileFolderlabel";
            // 
            // enableZPLFilePrintCheckBox
            // 
            resources.ApplyResources(this.enableZPLFilePrintCheckBox, "enableZPLFilePrintCheckBox");
            this.enableZPLFilePrintCheckBox.Name = "enableZPLFilePrintCheckBox";
            this.enableZPLFilePrintCheckBox.UseVisualStyleBackColor = true;
            this.enableZPLFilePrintCheckBox.CheckedChanged += new System.EventHandler(this.enableZPLFilePrintCheckBox_CheckedChanged);
            // 
            // tcpPrintTabPage
            // 
            this.tcpPrintTabPage.Controls.Add(this.label3);
            this.tcpPrintTabPage.Controls.Add(this.label4);
            this.tcpPrintTabPage.Controls.Add(this.tcpPrintPortNumericUpDown);
            this.tcpPrintTabPage.Controls.Add(this.tcpPrintPortLabel);
            this.tcpPrintTabPage.Controls.Add(this.tcpPrintCheckBox);
            resources.ApplyResources(this.tcpPrintTabPage, "tcpPrintTabPage");
            this.tcpPrintTabPage.Name = "tcpPrintTabPage";
            this.tcpPrintTabPage.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.Name = "label4";
            // 
            // tcpPrintPortNumericUpDown
            // 
            resources.ApplyResources(this.tcpPrintPortNumericUpDown, "tcpPrintPortNumericUpDown");
            this.tcpPrintPortNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.tcpPrintPortNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.tcpPrintPortNumericUpDown.Name = "tcpPrintPortNumericUpDown";
            this.tcpPrintPortNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // tcpPrintPortLabel
            // 
            resources.ApplyResources(this.tcpPrintPortLabel, "tcpPrintPortLabel");
            this.tcpPrintPortLabel.Name = "tcpPrintPortLabel";
            // 
            // tcpPrintCheckBox
            // 
            resources.ApplyResources(this.tcpPrintCheckBox, "tcpPrintCheckBox");
            this.tcpPrintCheckBox.Name = "tcpPrintCheckBox";
            this.tcpPrintCheckBox.UseVisualStyleBackColor = true;
            this.tcpPrintCheckBox.CheckedChanged += new System.EventHandler(this.tcpPrintCheckBox_CheckedChanged);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // printStationNameTextBox
            // 
            resources.ApplyResources(this.printStationNameTextBox, "printStationNameTextBox");
            this.printStationNameTextBox.Name = "printStationNameTextBox";
            // 
            // printStationNameLabel
            // 
            resources.ApplyResources(this.printStationNameLabel, "printStationNameLabel");
            this.printStationNameLabel.Name = "printStationNameLabel";
            // 
            // PrinterOptionsForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.printStationNameTextBox);
            this.Controls.Add(this.printStationNameLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.defaultPrinterCheckBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterOptionsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PrinterOptionsForm_Load);
            this.tabControl.ResumeLayout(false);
            this.generalPrintTabPage.ResumeLayout(false);
            this.generalPrintTabPage.PerformLayout();
            this.grayscaleGroupBox.ResumeLayout(false);
            this.grayscaleGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grayLevelThresholdNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tintNumericUpDown)).EndInit();
            this.scaleGroupBox.ResumeLayout(false);
            this.scaleGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scaleWNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleNumericUpDown)).EndInit();
            this.printAreaGroupBox.ResumeLayout(false);
            this.printAreaGroupBox.PerformLayout();
            this.rotationGroupBox.ResumeLayout(false);
            this.rotationGroupBox.PerformLayout();
            this.zplLabelFileTabPage.ResumeLayout(false);
            this.zplLabelFileTabPage.PerformLayout();
            this.zplLabelPosGroupBox.ResumeLayout(false);
            this.zplGrayscaleGroupBox.ResumeLayout(false);
            this.zplGrayscaleGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zplGrayLevelThresholdNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zplTintNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zplWaitTimeNumericUpDown)).EndInit();
            this.tcpPrintTabPage.ResumeLayout(false);
            this.tcpPrintTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcpPrintPortNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
